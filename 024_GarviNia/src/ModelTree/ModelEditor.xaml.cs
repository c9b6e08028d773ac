/*
 * Hosts a model tree editor that combines a tree view, an item editor, a path view and a message
 * view, and drives them all through one TreeEditorInterface. Init wires everything in a set order:
 * feedback delegates, then the child views, then the editor interface and its shared
 * ModellingData, then the event subscriptions and the request timer, and finally the first model
 * load. The public commands (open, save, add, insert, delete, undo, redo) forward to the editor
 * interface and turn any exception into a message plus a false result. Events from the interface
 * flow back here to refresh the child views and are re-raised to outside listeners. Feedback
 * requests are queued by AddRequest and run later on the dispatcher by a timer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Threading;
using GarviNia.ModelHandling;
using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.DataHandling;
using GarviNia.ModelTree.ItemManipulation;
using GarviNia.ModelTree.ItemManipulation.Panels;
using GarviNia.ModelTree.ItemManipulationWizard;
using GarviNia.ModelTree.TreeViewModel;
using GLVisualizerNET;
using GarviNia.Properties;
using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;
using UserControl = System.Windows.Controls.UserControl;

namespace GarviNia.ModelTree
{
    public partial class ModelEditor : UserControl, INotifyPropertyChanged, IFeedbackCtrl
    {
        /// <summary>
        /// Scene collaborators stay null until Init runs; Reload and Update use a null vHandler to
        /// tell that Init has not happened yet.
        /// </summary>
        private SceneHandler vHandler = null;
        private SceneLoaderNET vLoader = null;
        private TempNodeHandler vNode = null;
        private AsyncCMD aCMD = null;

        /// <summary>
        /// The child views are dependency properties, so the XAML can bind to the instances created
        /// in Init rather than to fixed children.
        /// </summary>
        public static readonly DependencyProperty MTreeViewProperty =
            DependencyProperty.Register("MTreeView", typeof(ModelTreeView), typeof(ModelEditor));

        public static readonly DependencyProperty EditorViewProperty =
            DependencyProperty.Register("EditorView", typeof(ItemEditor), typeof(ModelEditor));

        public static readonly DependencyProperty EditorPathViewProperty =
            DependencyProperty.Register("EditorPathView", typeof(EditorPath), typeof(ModelEditor));

        public static readonly DependencyProperty MsgViewProperty =
            DependencyProperty.Register("MsgView", typeof(InfoTextView), typeof(ModelEditor));

        public ModelTreeView MTreeView
        {
            get { return (ModelTreeView)GetValue(MTreeViewProperty); }
            set { SetValue(MTreeViewProperty, value); }
        }

        public ItemEditor EditorView
        {
            get { return (ItemEditor)GetValue(EditorViewProperty); }
            set { SetValue(EditorViewProperty, value); }
        }

        public EditorPath EditorPathView
        {
            get { return (EditorPath)GetValue(EditorPathViewProperty); }
            set { SetValue(EditorPathViewProperty, value); }
        }

        public InfoTextView MsgView
        {
            get { return (InfoTextView)GetValue(MsgViewProperty); }
            set { SetValue(MsgViewProperty, value); }
        }

        private System.Windows.Visibility fTabItemVis = System.Windows.Visibility.Collapsed;

        public System.Windows.Visibility TabItemVis
        {
            get { return fTabItemVis; }
            set
            {
                if (fTabItemVis != value)
                {
                    fTabItemVis = value;
                    OnPropertyChanged("TabItemVis");

                    // Collapsing the tab strip moves the selection back to tab 0, so a hidden tab
                    // is never left selected.
                    if (fTabItemVis == System.Windows.Visibility.Collapsed)
                        SelectedTabIndex = 0;
                }
            }
        }

        private string fWizEditorName;

        public string WizEditorName
        {
            get { return fWizEditorName; }
            set
            {
                fWizEditorName = value;
                OnPropertyChanged("WizEditorName");
            }
        }

        private string fDetEditorName;

        public string DetEditorName
        {
            get { return fDetEditorName; }
            set
            {
                fDetEditorName = value;
                OnPropertyChanged("DetEditorName");
            }
        }

        private bool fHorizontalLayout = false;

        public bool HorizontalLayout
        {
            get { return fHorizontalLayout; }
            set
            {
                if (fHorizontalLayout != value)
                {
                    fHorizontalLayout = value;
                    OnPropertyChanged("HorizontalLayout");

                    // The layout flag only chooses where the tabs dock: Right for horizontal and
                    // Top for vertical.
                    if (fHorizontalLayout)
                        TabPlace = System.Windows.Controls.Dock.Right;
                    else
                        TabPlace = System.Windows.Controls.Dock.Top;
                }
            }
        }

        private Dock fTabPlace = Dock.Top;

        public Dock TabPlace
        {
            get { return fTabPlace; }
            set
            {
                fTabPlace = value;
                OnPropertyChanged("TabPlace");
            }
        }

        private int fSelectedTabIndex = 0;

        public int SelectedTabIndex
        {
            get { return fSelectedTabIndex; }
            set
            {
                // There is no equality check here, so every assignment of 1 runs UpdateAll again.
                // The null guard covers a selection that arrives before Init has created
                // EditorView.
                fSelectedTabIndex = value;

                if (fSelectedTabIndex == 1)
                    if (EditorView != null)
                        EditorView.UpdateAll();

                OnPropertyChanged("SelectedTabIndex");
            }
        }

        //Delegate events
        #region delegate events

        private Feedback fb = null;

        /// <summary>
        /// These delegates wrap this control's own message methods and are handed to Feedback.Init.
        /// </summary>
        private Feedback.tSetMessage pSetMessage = null;
        private Feedback.tSetMessage pSetAlarm = null;
        private Feedback.tMsgBoxShow pMsgBoxShow = null;
        private List<Feedback.Request> reqQueue = new List<Feedback.Request>();
        /// <summary>
        /// Background priority lets queued feedback requests run only after more urgent dispatcher
        /// work is done.
        /// </summary>
        private DispatcherTimer reqProcTimer = new DispatcherTimer(DispatcherPriority.Background);

        #endregion

        private TreeEditorInterface edI = null;

        /// <summary>
        /// This is the starting font size, which ChangeFontSize keeps strictly between 0 and
        /// MaxFont.
        /// </summary>
        private double fFontSize = 15;

        private string DefaultUserSubtreePath = "";
        private readonly string WizardEdName = "Normal";
        private readonly string DetailedEdName = "Detailed";
        private readonly double MaxFont = 28d;

        public ModelEditor()
        {
            InitializeComponent();
        }

        public void Init(SceneHandler iHandler, SceneLoaderNET iLoader, TempNodeHandler iNode, AsyncCMD iCMD)
        {
            vHandler = iHandler;
            vLoader = iLoader;
            vNode = iNode;
            aCMD = iCMD;
            
            //Delegate events
            #region  Delegate events
            pSetMessage = new Feedback.tSetMessage(SetMessage);
            pSetAlarm = new Feedback.tSetMessage(SetAlarm);
            pMsgBoxShow = new Feedback.tMsgBoxShow(MsgBoxShow);

            // Feedback must exist before ModellingData is built, because ModellingData receives
            // it.
            fb = new Feedback(this);
            fb.Init(pMsgBoxShow, pSetMessage, pSetAlarm);
            #endregion

            // The path is a plain string concatenation, so any separator has to come from the
            // working directory or the resource value.
            DefaultUserSubtreePath = vHandler.WorkingDirectory + GarviNia.Properties.Resources.CustomSubtreeFileName;
            EditorView = new ItemEditor();
            MTreeView = new ModelTreeView();
            EditorPathView = new EditorPath();
            MsgView = new InfoTextView();
            // The views must be created before this call, because the interface takes the tree and
            // editor instances directly.
            edI = new TreeEditorInterface(aCMD, MTreeView, EditorView);

            ModellingData mData = new ModellingData(vHandler, vLoader, vNode, fb);
            // edI.Init must run before the views are initialised, because they receive edI.EMeths.
            edI.Init(mData);
            MTreeView.Init(mData, edI.EMeths);
            EditorView.Init(vHandler, vLoader, vNode, edI.EMeths);
            EditorPathView.Init(edI.EMeths);

            // Subscribing before the first LoadModel means that tree updates and selection changes
            // raised during the load already reach the views.
            Subscribe();
            StartTimer();
            
            // ChangeTreeView does nothing when the requested mode is already the current one.
            ChangeTreeView(TreeHandler.eTree.JointGeom);
            edI.LoadModel();
            EditorView.DefaultAppearance();

            TemporaryNodeVisuals.SetNodeSize(TemporaryNodeVisuals.eNodeSize.Medium);
            SetTextSize(fFontSize);
            SetVisuals();

            WizEditorName = WizardEdName;
            DetEditorName = DetailedEdName;
        }                

        public void Reload()
        {
            if (vHandler != null)
            {
                EditorView.Reset();
                edI.LoadModel();
                EditorView.DefaultAppearance();
                SetVisuals();
            }
        }

        public void Update()
        {
            if (vHandler != null)
            {
                edI.ReloadTree();
                SetVisuals();
            }
        }

        public bool Open(System.IO.FileInfo fi)
        {
            try
            {
                // The tree is cleared before the open is attempted. Only a successful open calls
                // Reload to rebuild the tree.
                MTreeView.Clear();

                if (edI.Open(fi))
                {
                    Reload();
                    return true;
                }

                return false;
            }
            catch (Exception er)
            {
                SetMessage("File open error!", er.Message);
                return false;
            }
        }

        public bool Save(string path = "")
        {
            try
            {
                // An empty path saves to the current file. A given path goes through SaveAs, and
                // after a successful SaveAs the model is reloaded.
                if (path == "")
                    return edI.Save(false);

                bool done = edI.SaveAs(path, false);
                if (done) Reload();
                return done;
            }
            catch (Exception er)
            {
                SetMessage("File save error!", er.Message);
                return false;
            }
        }

        public bool Add(eNodeType type, string path = "")
        {
            try
            {
                bool result = false;

                // STL geometry always needs a file path. Without one, a message is shown and the
                // method returns false.
                if (type == eNodeType.STLGeometry)
                {
                    if (path != "")
                        result = edI.AddSTL(path) > -1;
                    else
                        SetMessage("No STL selected!", "");
                }
                else
                {
                    if (path != "")
                    {
                        int addedIndex = -1;

                        // With a path, only the joint types create an element. RigidBodyLink, Tool
                        // and Stock leave addedIndex at -1, so those calls return false.
                        switch (type)
                        {
                            case eNodeType.SubTreeJoint:
                            case eNodeType.TranslationalJoint:
                            case eNodeType.RotationalJoint:
                            case eNodeType.RelativeFixedJoint:
                            case eNodeType.FixedJoint:
                                addedIndex = edI.AddComplexElement(type, path);
                                break;
                            case eNodeType.RigidBodyLink:
                                break;
                            case eNodeType.Tool:
                                break;
                            case eNodeType.Stock:
                                break;
                        }

                        result = addedIndex > -1;
                    }
                    else
                    {
                        // Without a path, a plain element of the given type is added. Any index of
                        // 0 or more counts as success.
                        int addedIndex = edI.AddElement(type);
                        result = addedIndex > -1;
                    }
                }

                return result;
            }
            catch (Exception er)
            {
                SetMessage("Element addition error!", er.Message);
                return false;
            }
        }

        public bool Insert(eNodeType type, string pathSTL = "")
        {
            try
            {
                int insertedIndex = -1;

                // A non-empty STL path selects the complex insertion; otherwise a plain element of
                // the type is inserted.
                if (pathSTL != "")
                {
                    insertedIndex = edI.InsertComplexElement(type, pathSTL);
                }
                else
                    insertedIndex = edI.InsertElement(type);

                if (insertedIndex > -1)
                    return true;
                
                return false;
            }
            catch (Exception er)
            {
                SetMessage("Element insertion error!", er.Message);
                return false;
            }
        }

        public bool Delete()
        {
            try
            {
                if (edI.DeleteElement())
                    return true;
                
                return false;
            }
            catch (Exception er)
            {
                SetMessage("Element removal error!", er.Message);
                return false;
            }
        }

        public void Undo()
        {
            edI.Undo();
        }

        public void Redo()
        {
            edI.Redo();
        }

        public void ChangeLayout()
        {
            HorizontalLayout = !HorizontalLayout;
        }

        public void ChangeFontSize(double val)
        {
            // Both bounds are exclusive. For example, from 15 a step of +2 gives 17, which is
            // accepted. From 27 a step of +1 gives 28, which is rejected because it is not below
            // MaxFont. From 1 a step of -1 gives 0, which is also rejected.
            if (fFontSize + val > 0 && fFontSize + val < MaxFont)
            {
                fFontSize += val;
                SetTextSize(fFontSize);
            }
        }

        public void ChangeTreeView(TreeHandler.eTree iMode)
        {
            // Before Init, or when the mode is already active, nothing happens. Only JointGeom and
            // LinkJoint are accepted; any other mode is ignored.
            if (edI != null && iMode != edI.GetTreeType())
            {
                if (iMode == TreeHandler.eTree.JointGeom ||
                    iMode == TreeHandler.eTree.LinkJoint)
                    edI.ChangeTree(iMode);
                else
                    return;
            }
        }

        public void Dispose()
        {
            // The timer is stopped first, so no queued request runs against views that are being
            // disposed.
            reqProcTimer.Stop();
            reqProcTimer.Tick -= ReqProcTimer_Tick;

            MTreeView.Dispose();
            EditorView.Dispose();
            EditorPathView.Dispose();

            // The handlers are detached before edI is disposed, so late events from it no longer
            // reach the disposed views.
            Unsubscribe();
            vHandler.ClearSelectedLinkNodes();
            edI.Dispose();
        }

        public void SetToolIDs(SortedList<int, int> toolNodeXFrameIDs)
        {
            if (edI != null)
                edI.LoadTools(toolNodeXFrameIDs);
        }


        public ModelCMDHandler.EnabledCMDs GetEnabledCMDs()
        {
            // Before Init there is no editor, so a fresh EnabledCMDs built with true is returned
            // instead.
            if (edI != null)
                return edI.GetEnabledCMDs();
            else
                return new ModelCMDHandler.EnabledCMDs(true);
        }

        public TreeEditorInterface GetEditor()
        {
            return edI;
        }
        
        private void StartTimer()
        {
            // Every 50 ms the tick drains all requests queued since the last tick.
            reqProcTimer.Interval = TimeSpan.FromMilliseconds(50);
            reqProcTimer.Tick += ReqProcTimer_Tick;
            reqProcTimer.Start();
        }

        #region Events subscribe

        private void Subscribe()
        {
            // Each handler attached here is detached in Unsubscribe; the two lists must stay in
            // step.
            edI.SelectedNodeChanged += Tree_SelectedNodeChanged;
            edI.UpdateTreeReq += UpdateTreeReq;
            edI.RefreshSlidersReq += RefreshSlidersReq;
            
            edI.UndoActionExecuted += UndoExecuted;
        }

        private void Unsubscribe()
        {
            edI.RefreshSlidersReq -= RefreshSlidersReq;
            edI.UpdateTreeReq -= UpdateTreeReq;
            edI.SelectedNodeChanged -= Tree_SelectedNodeChanged;
            edI.UndoActionExecuted -= UndoExecuted;
        }
        #endregion

        #region Interface

        public delegate void tSelectedItemChanged(ModelCMDHandler.EnabledCMDs cmdEn);
        public event tSelectedItemChanged SelectedItemChanged;
        void EventSelectedItemChangedFire()
        {
            // Subscribers receive the enabled-command set computed at the time of firing.
            if (SelectedItemChanged != null)
                SelectedItemChanged(edI.GetEnabledCMDs());
        }

        public event UndoMotor.tActionExecuted UndoActionExecuted;
        void FireUndoActionExecutedEvent(UndoActionArgs iArgs)
        {
            if (UndoActionExecuted != null)
                UndoActionExecuted(iArgs);
        }

        #endregion

        /// <summary>
        /// This applies one size to all four child views, so they stay in step.
        /// </summary>
        private void SetTextSize(double fontSize)
        {
            MTreeView.FontSizeM = fontSize;
            EditorPathView.SetFontSize(fontSize);
            EditorView.SetFontSize(fontSize);
            MsgView.FontSizeM = fontSize;
        }

        private void SetVisuals()
        {
            // The comparison relies on the enum order: FullAccess or any higher level shows the
            // extra tab.
            if (aCMD.PrmLvl >= TreeEditorInterface.ePermission.FullAccess)
                TabItemVis = System.Windows.Visibility.Visible;
            else
            {
                TabItemVis = System.Windows.Visibility.Collapsed;
            }
        }

        #region Feedback

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public void AddRequest(Feedback.Request iRequest)
        {
            reqQueue.Add(iRequest);
        }

        #endregion

        #region internal methods
        
        private void SetMessage(string iMessage, string iDetails)
        {
            // Plain messages and alarms differ only in the feedback type they pass, NotDefined
            // versus Error.
            MsgView.Set(eFeedbackType.NotDefined, iMessage, iDetails, false);
        }

        private void SetAlarm(string iAlarmMessage, string iDetails)
        {
            MsgView.Set(eFeedbackType.Error, iAlarmMessage, iDetails, false);
        }

        private DialogResult MsgBoxShow(string text, string caption,
            MessageBoxButtons buttons, MessageBoxIcon icon,
            MessageBoxDefaultButton defaultButton)
        {
            // The WPF message box has no Abort/Retry/Ignore buttons; those sets stay with Windows
            // Forms.
            if (buttons == MessageBoxButtons.AbortRetryIgnore || buttons == MessageBoxButtons.RetryCancel)
                return System.Windows.Forms.MessageBox.Show(text, caption, buttons, icon, defaultButton);

            // Buttons, icons and results share their values in both sets of enums; the default
            // button is a position (Button1..3), which names a result only in its button set.
            System.Windows.MessageBoxButton wMbb = (System.Windows.MessageBoxButton)buttons;
            System.Windows.MessageBoxImage wMbi = (System.Windows.MessageBoxImage)icon;
            System.Windows.MessageBoxResult wMrr = DefaultResult(wMbb, defaultButton);
            System.Windows.MessageBoxResult wMr = MessageBox.Show(text, caption, wMbb, wMbi, wMrr);
            // The result maps back to a DialogResult by value, the same way the buttons and icon
            // were mapped.
            return (DialogResult)wMr;
        }

        private static System.Windows.MessageBoxResult DefaultResult(System.Windows.MessageBoxButton buttons, MessageBoxDefaultButton defaultButton)
        {
            // Each array lists the results in the order the buttons appear, so the position of the
            // default button indexes straight into it.
            System.Windows.MessageBoxResult[] order;
            switch (buttons)
            {
                case System.Windows.MessageBoxButton.OKCancel: order = new[] { System.Windows.MessageBoxResult.OK, System.Windows.MessageBoxResult.Cancel }; break;
                case System.Windows.MessageBoxButton.YesNoCancel: order = new[] { System.Windows.MessageBoxResult.Yes, System.Windows.MessageBoxResult.No, System.Windows.MessageBoxResult.Cancel }; break;
                case System.Windows.MessageBoxButton.YesNo: order = new[] { System.Windows.MessageBoxResult.Yes, System.Windows.MessageBoxResult.No }; break;
                // Any other button set, in practice OK, offers only OK.
                default: order = new[] { System.Windows.MessageBoxResult.OK }; break;
            }
            int idx = defaultButton == MessageBoxDefaultButton.Button2 ? 1 : defaultButton == MessageBoxDefaultButton.Button3 ? 2 : 0;
            // A position past the end falls back to the first button. For example, OKCancel with
            // Button3 gives idx 2, which is not below 2, so the result is OK. YesNoCancel with
            // Button3 gives Cancel.
            return idx < order.Length ? order[idx] : order[0];
        }

        #endregion

        #region  event handlers
        private void Tree_SelectedNodeChanged(object selectedNode)
        {
            // The editor and path views update before the event fires, so listeners that ask for
            // the enabled commands see the new selection.
            EditorView.SelectedItemChanged(selectedNode);
            EditorPathView.SelectedItemChanged(selectedNode);
            EditorView.Refresh_MachineModel();

            //Fire event
            EventSelectedItemChangedFire();
        }

        //just updates sliders
        private void RefreshSlidersReq(List<int> iPrevAxIDs = null)
        {
            // The list of previous axis IDs is ignored; all axis sliders are refreshed.
            EditorView.RefreshAxisSliders();
        }

        private void UpdateTreeReq(TreeHandler.NodeTreeSource iSource)
        {
            // The tree is rebuilt first, then the editor refreshes its model using the source's
            // reference choice.
            MTreeView.UpdateTree(iSource);
            EditorView.RefreshModelOnTreeReload(iSource.ReferenceChoice);
        }

        private void UndoExecuted(UndoActionArgs iArgs)
        {
            // Only Undo and Redo force a refresh of the path view, but every action's arguments
            // are passed on to outside listeners.
            if (iArgs.CmdType == UndoActionArgs.eActionType.Undo ||
                iArgs.CmdType == UndoActionArgs.eActionType.Redo)
                EditorPathView.ForceRefresh();

            FireUndoActionExecutedEvent(iArgs);
        }

        #endregion

        #region Request Handling Events

        private void ReqProcTimer_Tick(object sender, EventArgs e)
        {
            // Each request is removed before it runs. If running it queues further requests, the
            // loop picks them up in the same tick, in first-in-first-out order.
            while(reqQueue.Count > 0)
            {
                Feedback.Request current = reqQueue[0];
                reqQueue.RemoveAt(0);
                // DynamicInvoke binds Args to the delegate's parameters at run time, so any
                // mismatch shows up only here.
                current.Method.DynamicInvoke(current.Args);
            }
        }

        #endregion
    }
}
