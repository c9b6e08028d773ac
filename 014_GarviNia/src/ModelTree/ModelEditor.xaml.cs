/*
 * Hosts the model tree, item editor, path view, message view and custom page, and wires them
 * together through one TreeEditorInterface. Init must run before any other member. It stores the
 * scene objects, builds the child views, subscribes to edI events and starts a 50 ms dispatcher
 * timer that drains Feedback requests. Events from edI may arrive on other threads, so
 * InvokeAction moves them onto the UI thread before they reach the path view or the editor. Open
 * and SaveAs work in two steps: the Begin call shows a custom page and sets CmdProcessing, which
 * keeps the tree disabled until the finishing call or CancelCommand sets it back to Unknown.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using WinForms = System.Windows.Forms;

using GarviNia.ModelHandling;
using System.Collections.Generic;
using Wd = System.Windows;
using GarviNia.ModelTree.ItemManipulation;
using GarviNia.ModelTree.DataHandling;
using GarviNia.ModelTree.TreeViewModel.Nodes;
using GarviNia.ModelTree.ItemManipulation.Panels;
using GarviNia.ModelTree.ItemManipulationWizard;
using GarviNia.ModelTree.ItemManipulationWizard.MenuItems;
using GarviNia.ModelTree.ItemManipulationWizard.ActionItems.SelectItems;
using GarviNia.ModelTree.TreeViewModel;
using GarviNia.ModelTree.Command;
using GLVisualizerNET;
using GarviNia.ModelTree.ItemManipulationWizard.ActionItems.GetItems;
using static GarviNia.ModelTree.ItemManipulationWizard.ActionItems.SelectItems.TreeItemSelect;
using System.Windows.Threading;
using System.Linq;

namespace GarviNia.ModelTree
{
    public partial class ModelEditor : System.Windows.Controls.UserControl, INotifyPropertyChanged, IFeedbackCtrl
    {
        /// <summary>
        /// These are registered without metadata, so each starts as null and has no change
        /// callback. Init assigns every one of them.
        /// </summary>
        public static readonly DependencyProperty MTreeViewProperty = DependencyProperty.Register("MTreeView", typeof(ModelTreeView), typeof(ModelEditor));
        public static readonly DependencyProperty EditorViewProperty = DependencyProperty.Register("EditorView", typeof(ItemEditor), typeof(ModelEditor));
        public static readonly DependencyProperty EditorPathViewProperty = DependencyProperty.Register("EditorPathView", typeof(EditorPath), typeof(ModelEditor));
        public static readonly DependencyProperty CustomViewProperty = DependencyProperty.Register("CustomView", typeof(CustomPage), typeof(ModelEditor));
        public static readonly DependencyProperty MsgViewProperty = DependencyProperty.Register("MsgView", typeof(InfoTextView), typeof(ModelEditor));

        /// <summary>
        /// Scene objects passed in by Init. They stay null until then, which is why Reload and
        /// Update test vHandler.
        /// </summary>
        private SceneHandler vHandler = null;
        private SceneLoaderNET vLoader = null;
        private TempNodeHandler vNode = null;

        AsyncCMD aCMD = null;
        /// <summary>
        /// Created in Init and used by nearly every command below. Methods that test it for null
        /// can be called before Init without doing anything.
        /// </summary>
        TreeEditorInterface edI = null;
        /// <summary>
        /// Built by plain concatenation, so WorkingDirectory must already end with a path separator
        /// for the result to be a valid path.
        /// </summary>
        string DefaultUserSubtreePath = "";

        /// <summary>
        /// Holds the OpenFileItem or SaveFileItem created by BeginOpen or BeginSaveAs. Open and
        /// SaveAs read the chosen path from it.
        /// </summary>
        public ItemManipulationWizard.MenuItems.MenuItemBase _customView = null;

        /// <summary>
        /// Unknown means no two-step command is pending. Open and SaveAs mark a command started by
        /// the matching Begin call.
        /// </summary>
        ModelCMDHandler.eCmdType _cmdProc = ModelCMDHandler.eCmdType.Unknown;
        public ModelCMDHandler.eCmdType CmdProcessing
        {
            get
            {
                return _cmdProc;
            }
            // Any value other than Unknown disables the tree, and Unknown enables it again. Before
            // Init, MTreeView is null and only the field changes.
            private set
            {
                _cmdProc = value;
                if (MTreeView != null)
                {
                    if (_cmdProc == ModelCMDHandler.eCmdType.Unknown)
                        MTreeView.IsEnabled = true;
                    else
                        MTreeView.IsEnabled = false;
                }
            }
        }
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
        public CustomPage CustomView
        {
            get { return (CustomPage)GetValue(CustomViewProperty); }
            set { SetValue(CustomViewProperty, value); }
        }
        public InfoTextView MsgView
        {
            get { return (InfoTextView)GetValue(MsgViewProperty); }
            set { SetValue(MsgViewProperty, value); }
        }

        Visibility fTabItemVis = Visibility.Collapsed;
        public Visibility TabItemVis
        {
            get
            {
                return fTabItemVis;
            }
            set
            {
                // The equality guard stops repeat notifications. When the extra tabs are hidden,
                // the selection is moved back to the Modelling tab so that a hidden tab is never
                // left selected.
                if (fTabItemVis != value)
                {
                    fTabItemVis = value;
                    OnPropertyChanged("TabItemVis");

                    if (fTabItemVis == Visibility.Collapsed)
                        SelectedTabIndex = (int)eTab.Modelling;
                }
            }
        }

        string fWizEditorName;
        public string WizEditorName
        {
            get
            {
                return fWizEditorName;
            }
            set
            {
                fWizEditorName = value;
                OnPropertyChanged("WizEditorName");
            }
        }

        string fDetEditorName;
        public string DetEditorName
        {
            get
            {
                return fDetEditorName;
            }
            set
            {
                fDetEditorName = value;
                OnPropertyChanged("DetEditorName");
            }
        }

        bool fHorizontalLayout = false;
        public bool HorizontalLayout
        {
            get
            {
                return fHorizontalLayout;
            }
            set
            {
                // Only a real change moves the tab strip: true docks it to the right and false
                // docks it to the top.
                if (fHorizontalLayout != value)
                {
                    fHorizontalLayout = value;
                    OnPropertyChanged("HorizontalLayout");

                    if (fHorizontalLayout)
                        TabPlace = Dock.Right;
                    else
                        TabPlace = Dock.Top;
                }
            }
        }

        Dock fTabPlace = Dock.Top;
        public Dock TabPlace
        {
            get
            {
                return fTabPlace;
            }
            set
            {
                fTabPlace = value;
                OnPropertyChanged("TabPlace");
            }
        }

        int fSelectedTabIndex = 0;
        public int SelectedTabIndex
        {
            get
            {
                return fSelectedTabIndex;
            }
            set
            {
                // There is no equality guard. Every assignment of the Editor index calls
                // UpdateAll, even when that tab is already selected.
                fSelectedTabIndex = value;

                if (fSelectedTabIndex == (int)eTab.Editor)
                {
                    if (EditorView != null)
                        EditorView.UpdateAll();
                }

                OnPropertyChanged("SelectedTabIndex");
            }
        }

        public bool InvokeRequired
        {
            get
            {
                // True when the caller is not on this control's dispatcher thread.
                return !this.CheckAccess();
            }
        }

        readonly string WizardEdName = "Normal";
        readonly string DetailedEdName = "Detailed";
        /// <summary>
        /// Exclusive upper bound that ChangeFontSize checks against.
        /// </summary>
        readonly double MaxFont = 28;

        Feedback fb = null;
        /// <summary>
        /// These delegates point at this control's own message methods and are handed to Feedback
        /// in Init.
        /// </summary>
        Feedback.tSetMessage pSetMessage = null;
        Feedback.tSetMessage pSetAlarm = null;
        Feedback.tMsgBoxShow pMsgBoxShow = null;

        public ModelEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A DispatcherTimer raises Tick on the UI thread, at background priority, so queued
        /// feedback is processed there.
        /// </summary>
        DispatcherTimer reqProcTimer = new DispatcherTimer(DispatcherPriority.Background);
        /// <summary>
        /// The order of steps matters. fb is created before ModellingData, which takes it. The
        /// views are created before edI, which needs the tree and the editor. The views are
        /// initialised only after edI.Init, so edI.EMeths exists. Subscribe runs before LoadModel
        /// so that events raised during loading are handled.
        /// </summary>
        public void Init(SceneHandler iHandler, SceneLoaderNET iLoader, TempNodeHandler iNode, AsyncCMD iCMD)
        {
            vHandler = iHandler;
            vLoader = iLoader;
            vNode = iNode;
            aCMD = iCMD;

            pSetMessage = SetMessage;
            pSetAlarm = SetAlarm;
            pMsgBoxShow = MsgBoxShow;

            fb = new Feedback(this);
            fb.Init(pMsgBoxShow, pSetMessage, pSetAlarm);

            DefaultUserSubtreePath = vHandler.WorkingDirectory + Properties.Resources.CustomSubtreeFileName;

            //UI element setting
            EditorView = new ItemEditor();
            MTreeView = new ModelTreeView();
            EditorPathView = new EditorPath();
            MsgView = new InfoTextView();
            CustomView = new CustomPage();

            //Interface & Data set
            edI = new TreeEditorInterface(aCMD, MTreeView, EditorView);
            ModellingData data = new ModellingData(vHandler, vLoader, vNode, fb);
            edI.Init(data);

            MTreeView.Init(data, edI.EMeths);
            EditorView.Init(vHandler, vLoader, vNode, edI.EMeths);
            EditorPathView.Init(data, edI.EMeths);

            Subscribe();
            StartTimer();

            TemporaryNodeVisuals.SetNodeSize(TemporaryNodeVisuals.eNodeSize.Medium);
            // This switches the tree only if edI is not already in Developed mode.
            ChangeTreeView(TreeHandler.eTree.Developed);
            edI.LoadModel();
            EditorView.DefaultAppearance();

            //Tab view setting
            SetTextSize(fFontSize);

            SetVisuals();

            WizEditorName = WizardEdName;
            DetEditorName = DetailedEdName;
        }

        void StartTimer()
        {
            // 50 ms gives at most about twenty ProcessRequests calls per second.
            reqProcTimer.Interval = TimeSpan.FromMilliseconds(50);
            reqProcTimer.Tick += ReqProcTimer_Tick;
            reqProcTimer.Start();
        }

        void Subscribe()
        {
            edI.SelectedNodeChanged += Tree_SelectedNodeChanged;
            edI.VirtualSelectedChanged += Tree_VirtualSelectedChanged;
            edI.UpdateTreeReq += UpdateTreeReq;
            edI.RefreshSlidersReq += RefreshSlidersReq;
            edI.UndoActionExecuted += UndoExecuted;
        }
        /// <summary>
        /// Detaches exactly the five handlers that Subscribe attached. Dispose calls it.
        /// </summary>
        void Unsubscribe()
        {
            edI.RefreshSlidersReq -= RefreshSlidersReq;
            edI.UpdateTreeReq -= UpdateTreeReq;
            edI.VirtualSelectedChanged -= Tree_VirtualSelectedChanged;
            edI.SelectedNodeChanged -= Tree_SelectedNodeChanged;
            edI.UndoActionExecuted -= UndoExecuted;
        }

        void SetTextSize(double fontSize)
        {
            MTreeView.FontSizeM = fontSize;
            EditorPathView.SetFontSize(fontSize);
            EditorView.SetFontSize(fontSize);
            MsgView.FontSizeM = fontSize;
            CustomView.SetFontSize(fontSize);
        }

        void SetVisuals()
        {
            // The comparison relies on the enum order, so Service and every level with a higher
            // value show the extra tabs.
            if (aCMD.PrmLvl >= TreeEditorInterface.ePermission.Service)
            {
                TabItemVis = Visibility.Visible;
            }
            else
            {
                TabItemVis = Visibility.Collapsed;
            }
        }

        void SetMessage(string iMessage, string iDetails, bool iForceRefresh = false)
        {
            // Messages appear in the embedded MsgView and not in a popup. SetAlarm differs only by
            // using the Error type.
            MsgView.Set(eFeedbackType.NotDefined, iMessage, iDetails, false);
        }
        void SetAlarm(string iAlarmMessage, string iDetails, bool iForceRefresh = false)
        {
            MsgView.Set(eFeedbackType.Error, iAlarmMessage, iDetails, false);
        }

        /// <summary>
        /// WPF has no equivalent of AbortRetryIgnore or RetryCancel, so those two use the WinForms
        /// box. The other cases cast between enums whose shared members have the same numbers: for
        /// example, WinForms YesNo (4) becomes WPF YesNo (4), and the WPF result No (7) comes back
        /// as DialogResult.No (7).
        /// </summary>
        WinForms.DialogResult MsgBoxShow(string text, string caption, WinForms.MessageBoxButtons buttons, WinForms.MessageBoxIcon icon, WinForms.MessageBoxDefaultButton defaultButton)
        {
            if (buttons == WinForms.MessageBoxButtons.AbortRetryIgnore || buttons == WinForms.MessageBoxButtons.RetryCancel)
                return WinForms.MessageBox.Show(text, caption, buttons, icon, defaultButton);

            MessageBoxButton btn = (MessageBoxButton)buttons;
            MessageBoxImage img = (MessageBoxImage)icon;
            MessageBoxResult result = DefaultResult(btn, defaultButton);

            MessageBoxResult res = System.Windows.MessageBox.Show(text, caption, btn, img, result);
            return (WinForms.DialogResult)res;
        }

        /// <summary>
        /// Maps the WinForms default-button position onto the WPF result shown by that button.
        /// YesNoCancel with Button3 gives index 2, which is Cancel. YesNo with Button3 also gives
        /// index 2, which is out of range, so it falls back to Yes. A box with only OK always
        /// returns OK.
        /// </summary>
        private static MessageBoxResult DefaultResult(MessageBoxButton btn, WinForms.MessageBoxDefaultButton defaultButton)
        {
            MessageBoxResult[] order;
            switch (btn)
            {
                case MessageBoxButton.OKCancel: order = new[] { MessageBoxResult.OK, MessageBoxResult.Cancel }; break;
                case MessageBoxButton.YesNoCancel: order = new[] { MessageBoxResult.Yes, MessageBoxResult.No, MessageBoxResult.Cancel }; break;
                case MessageBoxButton.YesNo: order = new[] { MessageBoxResult.Yes, MessageBoxResult.No }; break;
                default: order = new[] { MessageBoxResult.OK }; break;
            }
            int idx = defaultButton == WinForms.MessageBoxDefaultButton.Button2 ? 1 : defaultButton == WinForms.MessageBoxDefaultButton.Button3 ? 2 : 0;
            return idx < order.Length ? order[idx] : order[0];
        }

        #region Event Handling on ModelDataControl side

        void Tree_SelectedNodeChanged(NodeBase selectedNode)
        {
            // edI can raise this on any thread, so the work is handed to InvokeAction.
            InvokeAction(() => SelectedNodeCmd(selectedNode));
        }

        void Tree_VirtualSelectedChanged(NodeView iNewVirtual)
        {
            InvokeAction(() => SelectedNodeCmd(iNewVirtual));
        }

        void RefreshSlidersReq(List<int> iPrevAxIDs = null)
        {
            // The previous axis list is not passed on. Every axis slider in the editor is
            // refreshed.
            InvokeAction(RefreshSliders);
        }

        void UpdateTreeReq(TreeHandler.NodeTreeSource iSource)
        {
            InvokeAction(() => UpdateTree(iSource));
        }

        void UndoExecuted(UndoActionArgs iArgs)
        {
            InvokeAction(() => UndoExecutedCmd(iArgs));
        }

        void ReqProcTimer_Tick(object sender, EventArgs e)
        {
            // Runs on the UI thread, so Feedback can update MsgView directly.
            fb.ProcessRequests();
        }

        #endregion

        #region Action delegates called from other threads (preferably from CMD thread)

        /// <summary>
        /// Invoke custom action, works with threads other than main UI thread, preffered for use in CMD method (another thread).
        /// </summary>
        /// <param name="iAction">Action to be invoked.</param>
        private void InvokeAction(Action iAction)
        {
            if (!(this.Dispatcher.CheckAccess())) // CheckAccess returns true if you're on the dispatcher thread
            {
                // Dispatcher.Invoke is synchronous: the calling thread waits until the action has
                // finished on the UI thread.
                this.Dispatcher.Invoke(iAction);
                return;
            }
            iAction();
        }

        void UpdateTree(TreeHandler.NodeTreeSource iSource)
        {
            MTreeView.UpdateTree(iSource);
        }

        /// <summary>
        /// A null value sets t to false, so it takes the first branch and clears the path view. A
        /// NodeBase goes only to the path view. A NodeView that is not a NodeBase updates the
        /// editor, refreshes the machine model and raises SelectedItemChanged with fresh command
        /// states. Any other type is ignored.
        /// </summary>
        void SelectedNodeCmd(object selectedNode)
        {
            bool t = true;
            if (selectedNode == null) t = false;

            if (selectedNode is NodeBase || !t)
            {
                EditorPathView.SelectedItemChanged(selectedNode);
            }
            else if (selectedNode is NodeView || !t)
            {
                EditorView.SelectedItemChanged(selectedNode);
                EditorView.Refresh_MachineModel();

                EventSelectedItemChangedFire();
            }
        }

        void RefreshSliders()
        {
            EditorView.RefreshAxisSliders();
        }

        void UndoExecutedCmd(UndoActionArgs iArgs)
        {
            // The path view is forced to refresh only for Undo and Redo, but the event is passed
            // on for every action type.
            if (iArgs.CmdType == UndoActionArgs.eActionType.Undo || iArgs.CmdType == UndoActionArgs.eActionType.Redo)
                EditorPathView.ForceRefresh();

            FireUndoActionExecutedEvent(iArgs);
        }

        #endregion

        #region INotifyProperty Pattern

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) // If there are subscribers
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region Functions called from Parent

        /// <summary>
        /// Refused while a two-step command is pending. Otherwise it calls OpenFile with no file,
        /// so edI.Open receives null.
        /// </summary>
        public bool New()
        {
            if (CmdProcessing == ModelCMDHandler.eCmdType.Unknown)
                return OpenFile();
            else
                return false;
        }

        /// <summary>
        /// Returns false without changes if a command is already pending. CmdProcessing becomes
        /// Open only when the custom page accepts the Show call. The parent must then call Open or
        /// CancelCommand to leave that state.
        /// </summary>
        public bool BeginOpen(Action<bool> iCallback)
        {
            if (CmdProcessing == ModelCMDHandler.eCmdType.Unknown)
            {
                _customView = new OpenFileItem();
                _customView.Init((int)TreeItemSelect.ActionType.onlySelect, "Select file to open", edI.EMeths);
                (_customView as OpenFileItem).CustomExtension = "*.xml";

                SelectedTabIndex = (int)eTab.Custom;

                bool res = CustomView.Show(_customView, new CustomPage.BtnStartState("Cancel", true, Visibility.Visible), new CustomPage.BtnStartState("Open", false, Visibility.Visible), iCallback);
                if (res)
                    CmdProcessing = ModelCMDHandler.eCmdType.Open;
                return res;
            }
            else
                return false;
        }
        /// <summary>
        /// Only valid after a successful BeginOpen. CancelCommand runs after every attempt, whether
        /// it succeeds or fails, so the pending state and the custom tab are always cleared.
        /// </summary>
        public bool Open()
        {
            if (CmdProcessing == ModelCMDHandler.eCmdType.Open)
            {
                if (_customView is OpenFileItem)
                {
                    string path = (_customView as OpenFileItem).GetResult();
                    bool res = OpenFile(new System.IO.FileInfo(path));

                    CancelCommand();
                    return res;
                }
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// A plain save to the current file. It is refused while Open or SaveAs is pending.
        /// </summary>
        public bool Save()
        {
            if (CmdProcessing == ModelCMDHandler.eCmdType.Unknown)
            {
                return SaveFile();
            }
            else
                return false;
        }

        /// <summary>
        /// Same two-step pattern as BeginOpen, but it sets CmdProcessing to SaveAs and uses a Save
        /// button.
        /// </summary>
        public bool BeginSaveAs(Action<bool> iCallback)
        {
            if (CmdProcessing == ModelCMDHandler.eCmdType.Unknown)
            {
                _customView = new SaveFileItem();
                _customView.Init((int)TreeItemSelect.ActionType.onlySelect, "Save file", edI.EMeths);
                (_customView as SaveFileItem).CustomExtension = "*.xml";

                SelectedTabIndex = (int)eTab.Custom;

                bool res = CustomView.Show(_customView, new CustomPage.BtnStartState("Cancel", true, Visibility.Visible), new CustomPage.BtnStartState("Save", true, Visibility.Visible), iCallback);
                if (res)
                    CmdProcessing = ModelCMDHandler.eCmdType.SaveAs;
                return res;
            }
            else
                return false;
        }
        /// <summary>
        /// If CheckForExisting returns false, the method returns false and leaves CmdProcessing at
        /// SaveAs. The page stays open so another name can be chosen or the command cancelled.
        /// </summary>
        public bool SaveAs()
        {
            if (CmdProcessing == ModelCMDHandler.eCmdType.SaveAs)
            {
                if (_customView is SaveFileItem)
                {
                    if ((_customView as SaveFileItem).CheckForExisting())
                    {
                        string path = (_customView as SaveFileItem).GetResult();

                        bool res = SaveFile(path);
                        CancelCommand();
                        return res;
                    }
                }
                return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Returns to idle, which re-enables the tree, and selects the first tab (index 0).
        /// </summary>
        public void CancelCommand()
        {
            CmdProcessing = ModelCMDHandler.eCmdType.Unknown;
            SelectedTabIndex = 0;
        }

        /// <summary>
        /// An empty path saves to the current file through edI.Save. Any exception is reported in
        /// MsgView and returned as false.
        /// </summary>
        private bool SaveFile(string path = "")
        {
            try
            {
                if (path == "")
                    return edI.Save(msgOn:false);
                else
                {
                    bool res = edI.SaveAs(path, msgOn:false);
                    return res;
                }
            }
            catch (Exception e)
            {
                SetMessage("File save error!", e.Message);
                return false;
            }
        }
        /// <summary>
        /// The tree is cleared before edI.Open runs. If the open fails or throws, the tree stays
        /// cleared. On success, Reload resets the editor.
        /// </summary>
        private bool OpenFile(System.IO.FileInfo fi = null)
        {
            try
            {
                MTreeView.Clear();

                if (edI.Open(fi))
                {
                    Reload();
                    return true;
                }
                else
                    return false;
            }
            catch (Exception e)
            {
                SetMessage("File open error!", e.Message);
                return false;
            }
        }

        /// <summary>
        /// An STL needs a path, and success means AddSTL returned an id of 0 or more. For other
        /// types, a path is used only by the five joint types. Any other type given a path keeps id
        /// -1 and returns false. Without a path, AddElement is used for every type.
        /// </summary>
        public bool Add(DataHandling.eAddType type, string path = "")
        {
            try
            {
                bool res = false;

                if (type == DataHandling.eAddType.STLGeometry)
                {
                    if (path != "")
                        res = edI.AddSTL(path) > -1;
                    else
                        SetMessage("No STL selected!", "");
                }
                else
                {
                    if (path != "")
                    {
                        int id = -1;
                        switch (type)
                        {
                            case DataHandling.eAddType.SubTreeJoint:
                            case DataHandling.eAddType.TranslationalJoint:
                            case DataHandling.eAddType.RotationalJoint:
                            case DataHandling.eAddType.RelativeFixedJoint:
                            case DataHandling.eAddType.FixedJoint:
                                id = edI.AddComplexElement(type, path);
                                break;
                        }

                        res = id > -1;
                    }
                    else
                    {
                        int id = edI.AddElement(type);
                        res = id > -1;
                    }
                }

                return res;
            }
            catch (Exception e)
            {
                SetMessage("Element addition error!", e.Message);
                return false;
            }
        }

        public bool Insert(DataHandling.eAddType type, string pathSTL = "")
        {
            try
            {
                int id = -1;
                // Any non-empty path selects InsertComplexElement, whatever the type.
                if (pathSTL != "")
                {
                    id = edI.InsertComplexElement(type, pathSTL);
                }
                else
                    id = edI.InsertElement(type);

                if (id > -1)
                    return true;
                else
                    return false;
            }
            catch (Exception e)
            {
                SetMessage("Element insertion error!", e.Message);
                return false;
            }
        }

        public bool Delete()
        {
            try
            {
                if (edI.DeleteElement())
                    return true;
                else
                    return false;
            }
            catch (Exception e)
            {
                SetMessage("Element removal error!", e.Message);
                return false;
            }
        }

        /// <summary>
        /// Undo and Redo have no try/catch, so exceptions from edI reach the caller.
        /// </summary>
        public void Undo()
        {
            edI.Undo();
        }

        public void Redo()
        {
            edI.Redo();
        }

        /// <summary>
        /// Starting font size, applied in Init and changed step by step by ChangeFontSize.
        /// </summary>
        double fFontSize = 15;
        public void ChangeLayout()
        {
            HorizontalLayout = !HorizontalLayout;
        }
        /// <summary>
        /// Both bounds are exclusive. From 15, a step of +12 gives 27 and is applied, +13 would
        /// reach 28 and is ignored, and -15 would reach 0 and is ignored.
        /// </summary>
        public void ChangeFontSize(double val)
        {
            if (fFontSize + val > 0 && fFontSize + val < MaxFont)
            {
                fFontSize += val;
                SetTextSize(fFontSize);
            }
        }
        /// <summary>
        /// Ignored before Init, when the mode is already active, and for any mode other than
        /// Developed or Full.
        /// </summary>
        public void ChangeTreeView(TreeHandler.eTree iMode)
        {
            if (edI != null)
                if (iMode != edI.GetTreeType())
                {
                    if (iMode == TreeHandler.eTree.Developed || iMode == TreeHandler.eTree.Full)
                        edI.ChangeTree(iMode);
                }
        }

        /// <summary>
        /// The timer is stopped first so that ProcessRequests no longer runs while the parts are
        /// being torn down. edI is disposed last, after its handlers are removed.
        /// </summary>
        public void Dispose()
        {
            reqProcTimer.Stop();
            reqProcTimer.Tick -= ReqProcTimer_Tick;

            MTreeView.Dispose();
            EditorView.Dispose();
            EditorPathView.Dispose();

            Unsubscribe();

            vHandler.ClearSelectedLinkNodes();
            edI.Dispose();
        }
        /// <summary>
        /// Function updates node link with toolNodeXFrameIDs.
        /// </summary>
        /// <param name="toolNodeXFrameIDs">Contains Node ID as Key and xFrame ID as Value</param>
        public void SetToolIDs(SortedList<int, int> toolNodeXFrameIDs)
        {
            // Ignored before Init. The key is a node ID and the value is an xFrame ID.
            if (edI != null)
                edI.LoadTools(toolNodeXFrameIDs);
        }

        /// <summary>
        /// Resets only the item editor and the tab visibility. Update is the method that reloads
        /// the tree.
        /// </summary>
        public void Reload()
        {
            if (vHandler != null)
            {
                EditorView.Reset();
                EditorView.DefaultAppearance();

                SetVisuals();
            }
        }
        /// <summary>
        /// Function reloads tree.
        /// </summary>
        public void Update()
        {
            if (vHandler != null)
            {
                edI.ReloadTree();
                SetVisuals();
            }
        }

        /// <summary>
        /// When the level drops to User, the tree is forced to Developed. Update then reloads the
        /// tree and applies the tab visibility again.
        /// </summary>
        public void PrmChanged()
        {
            if (aCMD.PrmLvl == TreeEditorInterface.ePermission.User)
                ChangeTreeView(TreeHandler.eTree.Developed);

            Update();

            if (EditorPathView != null)
                EditorPathView.PrmChanged();
        }

        public ModelCMDHandler.EnabledCMDs GetEnabledCMDs()
        {
            // Before Init, a new EnabledCMDs built with true is returned.
            if (edI != null)
                return edI.GetEnabledCMDs();
            else
                return new ModelCMDHandler.EnabledCMDs(true);
        }

        public TreeEditorInterface GetEditor()
        {
            return edI;
        }

        #endregion

        #region Event Handling

        public delegate void tSelectedItemChanged(ModelCMDHandler.EnabledCMDs cmdEn);
        public event tSelectedItemChanged SelectedItemChanged;
        /// <summary>
        /// The command states are read from edI again each time the event is raised.
        /// </summary>
        private void EventSelectedItemChangedFire()
        {
            if (SelectedItemChanged != null)
                SelectedItemChanged(edI.GetEnabledCMDs());
        }

        public event UndoMotor.tActionExecuted UndoActionExecuted;
        private void FireUndoActionExecutedEvent(UndoActionArgs iArgs)
        {
            if (UndoActionExecuted != null)
                UndoActionExecuted(iArgs);
        }

        #endregion
    }
}
