/*
 * Runs a step-by-step editing wizard for the selected tree node. CreateMenus builds a fixed graph
 * of menu pages once, linked through ChildItem references and ButtonData targets, and hooks this
 * control to every page's OpRequest event. Next and Back, from the buttons or from pages raising
 * OperationRequest, move ActiveUI along that graph and keep MenuProgress (page IDs, newest first)
 * and PathHistory (the chosen paths) in step. Finished steps pass through SetActivePath and
 * FinishSequence, which tell Funcs.Ask to affirm or cancel changes, and selection changes or
 * ForceRefresh return to the root menu. Funcs and RootElement are only set by Init, so Init has to
 * run first.
 */
using Microsoft.Win32;
using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.DataHandling;
using GarviNia.ModelTree.ItemManipulation;
using GarviNia.ModelTree.TreeViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;


namespace GarviNia.ModelTree.ItemManipulationWizard
{
    /// <summary>
    /// Interaction logic for EditorPath.xaml
    /// </summary>
    public partial class EditorPath: IEditorControl, IDisposable
    {
        public EditorPath()
        {
            // Builds only the XAML visual tree; the wizard pages themselves are created later,
            // when Init calls CreateMenus.
            InitializeComponent();
        }

        #region PUBLIC
        /// <summary>
        /// Values are page IDs handed to each page's Init and compared with IMenuItem.ID and
        /// OpEventArgs.SenderID. STLSource and RefSelect are each given to two different pages, so
        /// an ID can match more than one page: BtnSelected and RefreshTree treat both pages alike.
        /// </summary>
        public enum eUIPage
        {
            MeasElementPath,
            NewAdd,  // geometry, joint element
            STLSource, // STL file open or no source
            STLGen, // primitive element
            FileOpen,
            RefSelect, // reference point host
            RefSetter, //  reference point position
            MeasSetter, // measurement input
            Measure, // execute measurement
            ReplaceFile, // for primitive swap
            MainMenu, // main ui, lets you select path
            MeasSelectST, // measuring for subtree
            MeasSubtreePath,
            JointAxis,
            JointCenter,
            JointLimits,
            JCenterDefine,
            JCenterElem,
            FileSaveSTL,
            SelectMeasMethod
        };

        /// <summary>
        /// Default 12 pairs with the MinimumHeights default of 22, matching the +10 rule in the
        /// FontSizeM setter.
        /// </summary>
        public static readonly DependencyProperty FontSizeMProperty = DependencyProperty.Register(nameof(FontSizeM), typeof(double), typeof(EditorPath),
         new PropertyMetadata(12.0));

        public double FontSizeM
        {
            get => (double)GetValue(FontSizeMProperty);
            // Setting through this CLR setter also sets MinimumHeights to size + 10, e.g. 14 gives
            // 24; a binding or direct SetValue on FontSizeMProperty bypasses this setter, so
            // MinimumHeights would not follow.
            set { SetValue(FontSizeMProperty, value); SetValue(MinimumHeightsProperty, value + 10); }
        }
        #endregion

        #region UIELEMENTS
        // root visual element
        public static readonly DependencyProperty ActiveUIProperty = DependencyProperty.Register(nameof(ActiveUI), typeof(UIElement), typeof(EditorPath),
            new PropertyMetadata(default(UIElement)));

        public UIElement ActiveUI
        {
            get => (UIElement)GetValue(ActiveUIProperty);
            // Only IMenuItem values are stored; anything else, including null, is ignored and the
            // current page stays. Any exception from the page's ToString or from SetCtrlVisible is
            // shown in a message box instead of propagating to the caller.
            set
            {
                try
                {
                    if (value is IMenuItem)
                    {
                        SetValue(ActiveUIProperty, value);
                        PageTitle = value.ToString();
                        // Recomputes button visibility for the new page, which depends on
                        // SelectedNode being set already.
                        SetCtrlVisible();
                    }
                    else
                    { }
                }
                catch (Exception e)
                {
                    System.Windows.MessageBox.Show(e.Message);
                }
            }
        }
        #endregion

        #region CONTROLS COMMON
        /// <summary>
        /// Switched between "Next" and "Finish" by SetNextText depending on whether the active page
        /// has a following page.
        /// </summary>
        public static readonly DependencyProperty NextTextProperty = DependencyProperty.Register(nameof(NextText), typeof(string), typeof(EditorPath),
            new PropertyMetadata("Next"));

        public string NextText
        {
            get => (string)GetValue(NextTextProperty);
            set => SetValue(NextTextProperty, value);
        }

        public static readonly DependencyProperty NextEnabledProperty = DependencyProperty.Register(nameof(NextEnabled), typeof(bool), typeof(EditorPath),
            new PropertyMetadata(true));

        public bool NextEnabled
        {
            get => (bool)GetValue(NextEnabledProperty);
            set => SetValue(NextEnabledProperty, value);
        }

        /// <summary>
        /// Next and Back stay collapsed until SetCtrlVisible finds a selected, editable node.
        /// </summary>
        public static readonly DependencyProperty NextVisibleProperty = DependencyProperty.Register(nameof(NextVisible), typeof(Visibility), typeof(EditorPath),
            new PropertyMetadata(Visibility.Collapsed));

        public Visibility NextVisible
        {
            get => (Visibility)GetValue(NextVisibleProperty);
            set => SetValue(NextVisibleProperty, value);
        }

        public static readonly DependencyProperty BackEnabledProperty = DependencyProperty.Register(nameof(BackEnabled), typeof(bool), typeof(EditorPath),
            new PropertyMetadata(true));

        public bool BackEnabled
        {
            get => (bool)GetValue(BackEnabledProperty);
            set => SetValue(BackEnabledProperty, value);
        }

        public static readonly DependencyProperty BackVisibleProperty = DependencyProperty.Register(nameof(BackVisible), typeof(Visibility), typeof(EditorPath),
            new PropertyMetadata(Visibility.Collapsed));

        public Visibility BackVisible
        {
            get => (Visibility)GetValue(BackVisibleProperty);
            set => SetValue(BackVisibleProperty, value);
        }

        public static readonly DependencyProperty PageTitleProperty = DependencyProperty.Register(nameof(PageTitle), typeof(string), typeof(EditorPath),
            new PropertyMetadata(""));

        public string PageTitle
        {
            get => (string)GetValue(PageTitleProperty);
            set => SetValue(PageTitleProperty, value);
        }

        public static readonly DependencyProperty SelectedNameProperty = DependencyProperty.Register(nameof(SelectedName), typeof(string), typeof(EditorPath),
            new PropertyMetadata(""));

        public string SelectedName
        {
            get => (string)GetValue(SelectedNameProperty);
            set => SetValue(SelectedNameProperty, value);
        }

        public static readonly DependencyProperty SelectedIconPathProperty = DependencyProperty.Register(nameof(SelectedIconPath), typeof(string), typeof(EditorPath),
            new PropertyMetadata(""));

        public string SelectedIconPath
        {
            get => (string)GetValue(SelectedIconPathProperty);
            set => SetValue(SelectedIconPathProperty, value);
        }

        public static readonly DependencyProperty MinimumHeightsProperty = DependencyProperty.Register(nameof(MinimumHeights), typeof(double), typeof(EditorPath),
            new PropertyMetadata(22.0));

        public double MinimumHeights
        {
            get => (double)GetValue(MinimumHeightsProperty);
            set => SetValue(MinimumHeightsProperty, value);
        }
        #endregion

        /// <summary>
        /// Path of the last completed sequence step; it is what pCancelChanges and pAffirmChanges
        /// receive, and it is not reset when a step is abandoned.
        /// </summary>
        ePath ActivePath = ePath.None;
        NodeView SelectedNode;
        EditorMethods Funcs;
        /// <summary>
        /// Pushed by SetActivePath, popped when Back returns to a sequence page or a nested step
        /// finishes, cleared on return to the root; ToList hands it to Funcs newest first, as Stack
        /// enumerates from the top.
        /// </summary>
        Stack<ePath> PathHistory { get; set; } = new Stack<ePath>();
        /// <summary>
        /// Page IDs with the newest at index 0; Init seeds it with the root ID so the root is
        /// always the last entry, which FinishSequence and ResetMenuProgress rely on.
        /// </summary>
        List<int> MenuProgress = new List<int>();
        UIElement RootElement;
        /// <summary>
        /// Lets FinishSequence, BtnSelected and Dispose reach specific pages by ID after
        /// CreateMenus has returned.
        /// </summary>
        Dictionary<int, UIElement> UIControls = new Dictionary<int, UIElement>();

        #region CONTROLS EVENT FUNCS
        /// <summary>
        /// Both buttons share the same handlers that pages reach through OperationRequest, so
        /// clicks and page requests behave identically.
        /// </summary>
        private void Back_Click(object sender, System.Windows.RoutedEventArgs e) => PerformBackClick();

        private void Next_Click(object sender, System.Windows.RoutedEventArgs e) => PerformNextClick();
        #endregion

        // receive operation request from menu item UIs
        void OperationRequest(object sender, EventArgs e)
        {
            // Event arguments of any other type are ignored.
            if (e is OpEventArgs)
            {
                OpEventArgs iOpE = e as OpEventArgs;

                switch (iOpE.OpType)
                {
                    case eOperation.None:
                        break;
                    case eOperation.ChangeEnabled:
                        // The page dictates both button states; the Next text is then recomputed
                        // because a branching page may have gained or lost its selection.
                        NextEnabled = iOpE.NextEnabled;
                        BackEnabled = iOpE.BackEnabled;
                        SetNextText();
                        break;
                    case eOperation.Next:
                        PerformNextClick();
                        break;
                    case eOperation.Back:
                        PerformBackClick();
                        break;
                    case eOperation.ItemSelected:
                        BtnSelected(iOpE);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Funcs must be stored before CreateMenus, since every page's Init receives it.
        /// </summary>
        public void Init(EditorMethods iEdM)
        {
            Funcs = iEdM;

            // invoke element that triggers presenting next ui element
            CreateMenus();

            // present
            ActiveUI = RootElement;
            // Seeds MenuProgress with the root ID; at this point SelectedNode is still null, so
            // the ActiveUI setter has left Next and Back collapsed.
            MenuProgress.Add((RootElement as IMenuItem).ID);
            (ActiveUI as IMenuItem).Show();
        }

        public void SelectedItemChanged(object iNode)
        {
            //delete generated sensors when selecting element
            Funcs.Ask.pCancelChanges(ActivePath);

            // Anything that is not a NodeView clears the selection, which hides the navigation
            // buttons.
            if (iNode is NodeView)
                SelectedNode = iNode as NodeView;
            else
                SelectedNode = null;

            // ActiveUI must be the root before ResetMenuProgress, which trims entries until the
            // front matches the active page's ID.
            ActiveUI = RootElement;

            ResetMenuProgress();
            PathHistory.Clear();

            ShowSelectedName();

            SetCtrlVisible();
            UpdateStatusList();

            (ActiveUI as IMenuItem).Show();
        }

        /// <summary>
        /// A size of 0 or less leaves FontSizeM unchanged and only pushes the current value to the
        /// active page and the progress control, which is how page changes pass the size to a newly
        /// shown page.
        /// </summary>
        public void SetFontSize(double size = 0)
        {
            if (size > 0)
                if (FontSizeM != size)
                    FontSizeM = size; // dependency property will change all sub ui elements

            // this part is just for editing when not showing anything
            if (ActiveUI is IEditorControl)
                (ActiveUI as IEditorControl).FontSizeM = FontSizeM;

            // progress control handle separately
            pathProgress.FontSizeM = FontSizeM;
        }

        // presenter initiated refresh
        public void ForceRefresh()
        {
            // Before Init RootElement is null, so nothing happens; unlike SelectedItemChanged this
            // neither cancels pending changes nor touches the selection.
            if (RootElement is IMenuItem)
            {
                ActiveUI = RootElement;
                UpdateStatusList();
                ResetMenuProgress();
                PathHistory.Clear();

                (ActiveUI as IMenuItem).Show();
            }
        }

        /// <summary>
        /// Pages are built bottom-up in tiers, because each ButtonData and ChildItem needs its
        /// target page to exist already. Several pages are shared: iSTLSource is the target of
        /// three element types, iAddPrimCmd of both STL sources, and iMeasSrcSel and iMeasScr are
        /// steps of both measurement sequences.
        /// </summary>
        void CreateMenus()
        {
            // element selector UI
            ExternalMenuItem iFileOpenBtn = new ExternalMenuItem();
            ExternalMenuItem iFileSingleOpenBtn = new ExternalMenuItem();
            ExternalMenuItem iFileSaveBtn = new ExternalMenuItem();

            // creation primitives source selection
            SimpleSTL iAddPrimCmd = new SimpleSTL();
            var iSTLSource = new ButtonSelector();
            var iPrimSource = new ButtonSelector();

            // geometry selection
            var iNewAddition = new ButtonSelector();

            #region TIER1
            // Each page is set up in two calls: the first gives ID, title and Funcs, the second
            // the page-specific data, here the dialog to show.
            iFileOpenBtn.Init((int)eUIPage.FileOpen, "Select file to open", Funcs);
            iFileOpenBtn.Init(new OpenFileDialog());

            iFileSingleOpenBtn.Init((int)eUIPage.ReplaceFile, "Select STL file to replace current STL", Funcs);
            iFileSingleOpenBtn.Init(new OpenFileDialog());

            iFileSaveBtn.Init((int)eUIPage.FileSaveSTL, "Save as new or overwrite existing file", Funcs);
            iFileSaveBtn.Init(new SaveFileDialog());

            iAddPrimCmd.Init((int)eUIPage.STLGen, "Generate primitive STL geometry", Funcs);
            // After a primitive is generated, Next leads on to the save page.
            iAddPrimCmd.ChildItem = iFileSaveBtn;

            var list = new List<object>
            {
                new ButtonData(iAddPrimCmd, null, TreeEditorInterface.ePermission.User, "Primitive", ""),
                new ButtonData(iFileOpenBtn, null, TreeEditorInterface.ePermission.User, "From file", ""),
                new ButtonData(null, null, TreeEditorInterface.ePermission.User, "Without STL", "")
            };

            iSTLSource.Init((int)eUIPage.STLSource, "Select source of STL model", Funcs);
            iSTLSource.Init(list);

            // This source list omits the no-STL choice and opens the replace-file page instead of
            // the general file-open page; it serves STL nodes and the STL swap step.
            list = new List<object>
            {
                new ButtonData(iAddPrimCmd, null, TreeEditorInterface.ePermission.User, "Primitive", ""),
                new ButtonData(iFileSingleOpenBtn, null, TreeEditorInterface.ePermission.User, "From file", "")
            };

            iPrimSource.Init((int)eUIPage.STLSource, "Select source of STL model", Funcs);
            iPrimSource.Init(list);

            // present progress choices here
            list = new List<object>
            {
                new ButtonData(iSTLSource, eNodeType.RelativeFixedJoint, TreeEditorInterface.ePermission.User, "Normal element", ""),
                new ButtonData(iSTLSource, eNodeType.TranslationalJoint, TreeEditorInterface.ePermission.User, "Translational element", ""),
                new ButtonData(iSTLSource, eNodeType.RotationalJoint, TreeEditorInterface.ePermission.User, "Rotational element", ""),
                new ButtonData(iPrimSource, eNodeType.STLGeometry, TreeEditorInterface.ePermission.User, "STL", ""),
                new ButtonData(iFileOpenBtn, eNodeType.SubTreeJoint, TreeEditorInterface.ePermission.User, "Subtree", "")
            };

            iNewAddition.Init((int)eUIPage.NewAdd, "Select element type to add", Funcs);
            iNewAddition.Init(list);
            #endregion

            #region TIER2
            var iFrameSetter = new FrameSetter();
            var iRefElementSelector = new TreeViewLight();
            var iMeasToolSelector = new TreeViewLight();
            var iMeasMethodSelector = new ButtonSelector();

            iFrameSetter.Init((int)eUIPage.RefSetter, "Set reference point position", Funcs);

            iRefElementSelector.Init((int)eUIPage.RefSelect, "Select reference element that will host reference point (measure origin)", Funcs);
            iRefElementSelector.Init(null);
            iRefElementSelector.SetMode(TreeViewLight.eLightTreeMode.ReferenceSelect, iFrameSetter);
            iRefElementSelector.SetCustomChild(eNodeType.Tool, null);

            iMeasToolSelector.Init((int)eUIPage.RefSelect, "Select tool for executing measurement", Funcs);
            iMeasToolSelector.Init(null);
            iMeasToolSelector.SetMode(TreeViewLight.eLightTreeMode.ToolNodeSelect, null);

            // The first three methods start without a target page; BtnSelected attaches the tool
            // selector to them when there is more than one tool. Manual measurement always
            // continues to reference selection.
            list = new List<object>
            {
                new ButtonData(null, EditorData.eMeasMethod.TouchProbe, TreeEditorInterface.ePermission.User, "Touch probe", ""),
                new ButtonData(null, EditorData.eMeasMethod.UniversalSensor, TreeEditorInterface.ePermission.User, "Universal sensor", ""),
                new ButtonData(null, EditorData.eMeasMethod.Tool, TreeEditorInterface.ePermission.User, "Tool", ""),
                new ButtonData(iRefElementSelector, EditorData.eMeasMethod.MeasTape, TreeEditorInterface.ePermission.User, "Manual measurement", "")
            };

            iMeasMethodSelector.Init((int)eUIPage.SelectMeasMethod, "Select measurement method", Funcs);
            iMeasMethodSelector.Init(list);
            #endregion

            #region TIER3
            var iPointSetter = new FrameSetter();
            var iMeasGen = new CoordinateSetter();
            var iMeasSelector = new SequentialSelector();
            var iMeasSelectSubtree = new TreeViewLight();
            var iMeasSelector1 = new SequentialSelector();

            iPointSetter.Init((int)eUIPage.MeasSetter, "Set measuring point position", Funcs);
            iMeasGen.Init((int)eUIPage.Measure, "Provide measuring values", Funcs);

            // Each SequencerData pairs a step's button with the ePath that identifies the step
            // once it completes.
            SequencerData iMeasSrcSel = new SequencerData(new ButtonData(iMeasMethodSelector, ePath.Reference, TreeEditorInterface.ePermission.User, "Select measurement method", ""), ePath.Reference);
            SequencerData iFrameSetSel = new SequencerData(new ButtonData(iPointSetter, ePath.SetFrame, TreeEditorInterface.ePermission.User, "Set measured point", ""), ePath.SetFrame);
            SequencerData iMeasScr = new SequencerData(new ButtonData(iMeasGen, ePath.Measure, TreeEditorInterface.ePermission.User, "Measure", ""), ePath.Measure);

            list = new List<object>
            {
                iMeasSrcSel,
                iFrameSetSel,
                iMeasScr
            };
            iMeasSelector.Init((int)eUIPage.MeasElementPath, "Progress through tasks to measure element", Funcs);
            iMeasSelector.Init(list);

            iMeasSelectSubtree.Init((int)eUIPage.MeasSelectST, "Select element that will host measured point", Funcs);
            iMeasSelectSubtree.Init(null);
            iMeasSelectSubtree.SetMode(TreeViewLight.eLightTreeMode.SubtreeMeasureSelect, iPointSetter);

            // The subtree sequence reuses the method and measure steps and replaces the set-point
            // step with choosing a host element from the tree.
            SequencerData iSelMeasSubtreeElem = new SequencerData(new ButtonData(iMeasSelectSubtree, ePath.SetFrame, TreeEditorInterface.ePermission.User, "Select measured point", ""), ePath.SetFrame);
            list = new List<object>
            {
                iMeasSrcSel,
                iSelMeasSubtreeElem,
                iMeasScr
            };
            iMeasSelector1.Init((int)eUIPage.MeasSubtreePath, "Progress through tasks to measure element", Funcs);
            iMeasSelector1.Init(list);

            var iJointAxis = new JointSetter();
            iJointAxis.Init((int)eUIPage.JointAxis, "Set axis of movement", Funcs);
            iJointAxis.SetMode(JointSetter.eJointMode.DirectionSet);

            var iJointCenter = new JointSetter();
            iJointCenter.Init((int)eUIPage.JointCenter, "Set center point of rotation", Funcs);
            iJointCenter.SetMode(JointSetter.eJointMode.RotCenterSet);

            var iJointLimits = new JointSetter();
            iJointLimits.Init((int)eUIPage.JointLimits, "Set axis limits", Funcs);
            iJointLimits.SetMode(JointSetter.eJointMode.LimitSet);

            var iJCenterDefine = new ButtonSelector();
            list = new List<object>
            {
                new ButtonData(iJointCenter, null, TreeEditorInterface.ePermission.User, "Set directly", "")
            };

            iJCenterDefine.Init((int)eUIPage.JCenterDefine, "Select rotation center definition method", Funcs);
            iJCenterDefine.Init(list);

            // The four root steps are marked Available here; the three joint steps keep their
            // default state.
            SequencerData iReplSTLSel = new SequencerData(new ButtonData(iPrimSource, ePath.SwapSTL, TreeEditorInterface.ePermission.User, "Replace STL", ""), ePath.SwapSTL) { State = eSeqState.Available };
            SequencerData iAddElem = new SequencerData(new ButtonData(iNewAddition, ePath.AddElement, TreeEditorInterface.ePermission.User, "Add element", ""), ePath.AddElement) { State = eSeqState.Available };
            SequencerData iMeasElemSeq = new SequencerData(new ButtonData(iMeasSelector, ePath.ExecuteMeasurement, TreeEditorInterface.ePermission.User, "Measure", ""), ePath.ExecuteMeasurement) { State = eSeqState.Available };
            SequencerData iMeasStrSeq = new SequencerData(new ButtonData(iMeasSelector1, ePath.SubtreeMeasurement, TreeEditorInterface.ePermission.User, "Measure", ""), ePath.SubtreeMeasurement) { State = eSeqState.Available };
            // Joint axis and limit steps both use ePath.JointSetGen, so they cannot be told apart
            // by path alone.
            SequencerData isJointAxis = new SequencerData(new ButtonData(iJointAxis, ePath.JointSetGen, TreeEditorInterface.ePermission.User, "Set joint axis", ""), ePath.JointSetGen);
            SequencerData isJCenter = new SequencerData(new ButtonData(iJCenterDefine, ePath.JointSetRot, TreeEditorInterface.ePermission.User, "Set rotation center", ""), ePath.JointSetRot);
            SequencerData isJLimits = new SequencerData(new ButtonData(iJointLimits, ePath.JointSetGen, TreeEditorInterface.ePermission.User, "Set limits", ""), ePath.JointSetGen);

            list = new List<object>
            {
                iReplSTLSel,
                iAddElem,
                iMeasElemSeq,
                iMeasStrSeq,
                isJointAxis,
                isJCenter,
                isJLimits
            };

            var iRootMenu = new SequentialSelector();
            iRootMenu.Init((int)eUIPage.MainMenu, "Select task to perform", Funcs);
            iRootMenu.Init(list);
            #endregion

            // Subscribe recurses through children and ChildItem links, so this one call covers
            // every page reachable from the root.
            Subscribe(iRootMenu);
            // The tool selector is only linked in later by BtnSelected, so it is hooked directly.
            Subscribe(iMeasToolSelector);

            // store UI controls for programatic access
            UIControls.Add((int)eUIPage.MeasElementPath, iMeasSelector);
            UIControls.Add((int)eUIPage.MeasSubtreePath, iMeasSelector1);
            // The RefSelect key holds the tool selector, not the reference selector that shares
            // the same ID.
            UIControls.Add((int)eUIPage.RefSelect, iMeasToolSelector);

            RootElement = iRootMenu;
        }

        void PerformBackClick()
        {
            if (ActiveUI is IMenuItem)
            {
                IMenuItem iMItem = ActiveUI as IMenuItem;

                // The root has no parent, so Back does nothing on the root page.
                if (iMItem.ParentItem is IMenuItem)
                {
                    // Drops the newest ID, i.e. the page being left.
                    MenuProgress.RemoveAt(0);

                    // The page forgets its selection or steps back before leaving, so returning to
                    // it later starts clean.
                    if (iMItem is IBranchingItem)
                        (iMItem as IBranchingItem).ForgetSelected();
                    else if (iMItem is INormalItem)
                        (iMItem as INormalItem).Retreat();

                    IMenuItem iPrevMenu = iMItem.ParentItem as IMenuItem;
                    ActiveUI = iPrevMenu as UIElement;

                    // Going back to the root or to a measurement sequence abandons the step that
                    // ActivePath names, so its changes are cancelled and its path is popped.
                    if (iPrevMenu.ID == (int)eUIPage.MainMenu || iPrevMenu.ID == (int)eUIPage.MeasElementPath || iPrevMenu.ID == (int)eUIPage.MeasSubtreePath)
                    {
                        Funcs.Ask.pCancelChanges(ActivePath);
                        PathHistory.Pop();
                    }

                    UpdateStatusList();
                    (iMItem.ProgressStatus as ProgressData).Status = eProgressState.Inactive;

                    // Called without a size, so only the current FontSizeM is reapplied to the
                    // page now active.
                    SetFontSize(); // this will reold fontsize
                    iPrevMenu.Show();
                }
            }
        }

        /// <summary>
        /// A page that fails Validate is marked Invalid and stays active; nothing else changes.
        /// </summary>
        void PerformNextClick()
        {
            if (ActiveUI is IMenuItem)
            {
                IMenuItem iMItem = ActiveUI as IMenuItem;

                // validate or release
                if (iMItem.Validate())
                {
                    (iMItem.ProgressStatus as ProgressData).Status = eProgressState.Valid;

                    // path progress requirement
                    SetActivePath(iMItem.ID);

                    // A page without a following page ends the chain and FinishSequence commits
                    // the work.
                    if (iMItem.ChildItem == null)
                        FinishSequence();
                    else if (iMItem.ChildItem is IMenuItem)
                    {
                        IMenuItem iNextItem = iMItem.ChildItem as IMenuItem;
                        // The parent is set at navigation time, so Back returns to whichever page
                        // led here; this matters for pages reached from several places, such as
                        // iSTLSource or the shared measurement steps.
                        iNextItem.ParentItem = ActiveUI;
                        ActiveUI = iNextItem as UIElement;

                        // Newest ID goes to the front, matching RemoveAt(0) in PerformBackClick.
                        MenuProgress.Insert(0, iNextItem.ID);
                        // Must run after ActiveUI changes, since it checks the new page's ID to
                        // decide whether to reload its tree.
                        RefreshTree();
                        UpdateStatusList();

                        // Pushes the current font size to the page that just became active.
                        SetFontSize(); // will automatically reset size

                        iNextItem.Show();
                    }
                }
                else
                {
                    (iMItem.ProgressStatus as ProgressData).Status = eProgressState.Invalid;
                }
            }
        }

        void ShowSelectedName()
        {
            if (SelectedNode != null)
            {
                SelectedName = SelectedNode.CustomName;
                SelectedIconPath = SelectedNode.ImgPath;
            }
            else
            {
                SelectedName = "";
                SelectedIconPath = "";
            }
        }

        void SetCtrlVisible()
        {
            // The buttons appear only when a node is selected and GetAnyVisible finds it or its
            // pair editable and of a relevant type.
            if (SelectedNode != null && GetAnyVisible())
            {
                IMenuItem iMItem = ActiveUI as IMenuItem;

                BackVisible = iMItem.ParentItem != null ? Visibility.Visible : Visibility.Collapsed;
                NextEnabled = true;
                BackEnabled = true;
                NextVisible = Visibility.Visible;

                SetNextText();
            }
            else
            {
                BackVisible = Visibility.Collapsed;
                NextVisible = Visibility.Collapsed;
                // Also clears the title that the ActiveUI setter had just set from the page.
                PageTitle = "";
            }
        }

        void SetNextText()
        {
            if (ActiveUI is IMenuItem)
            {
                IMenuItem m = ActiveUI as IMenuItem;

                // "Finish" shows when no page follows and the page either isn't branching or
                // already has a selection; a branching page with nothing selected shows "Next",
                // since its following page depends on the choice.
                if (m.ChildItem == null && (!(m is IBranchingItem) || (m is IBranchingItem && (m as IBranchingItem).HasSelected)))
                    NextText = "Finish";
                else
                    NextText = "Next";
            }
        }

        void RefreshTree()
        {
            if (ActiveUI is IMenuItem)
            {

                // Covers both pages with the RefSelect ID and the subtree host selector; the cast
                // below requires them to be branching items.
                if ((ActiveUI as IMenuItem).ID == (int)eUIPage.RefSelect ||
                    (ActiveUI as IMenuItem).ID == (int)eUIPage.MeasSelectST)
                {
                    // refresh tree presented in selection correctly
                    var _root = Funcs.Ask.pGetVisualTree(false);

                    // The tree is fetched fresh and wrapped as a single-root list so the selector
                    // shows the current state of the model.
                    var _listroot = new List<object>();
                    _listroot.Add(_root);

                    (ActiveUI as IBranchingItem).ChangeSource(_listroot);
                }
            }
        }

        void UpdateStatusList()
        {
            if (ActiveUI is IMenuItem)
            {
                // Sequence pages clear the progress display; any other page is shown as the
                // current progress.
                if (ActiveUI is SequentialSelector)
                    pathProgress.Clear();
                else
                    pathProgress.Update(ActiveUI);
            }
        }

        void FinishSequence()
        {
            if (RootElement is IMenuItem)
            {
                // Commits the changes of the step that just finished before any navigation.
                Funcs.Ask.pAffirmChanges(ActivePath);

                if (MenuProgress.Count > 1)
                {
                    // Index Count - 2 is the page chosen from the root. Example: finishing the
                    // set-point step gives MenuProgress [MeasSetter, MeasElementPath, MainMenu]
                    // and ActivePath SetFrame, so the wizard returns to the measurement sequence
                    // and pops only SetFrame. Finishing the Measure step has ActivePath Measure,
                    // falls through to the root and clears PathHistory.
                    if (MenuProgress[MenuProgress.Count - 2] == (int)eUIPage.MeasElementPath &&
                        ((ActivePath == ePath.Reference) || (ActivePath == ePath.SetFrame)))
                    {
                        ActiveUI = UIControls[(int)eUIPage.MeasElementPath];
                        PathHistory.Pop();
                    }
                    else if (MenuProgress[MenuProgress.Count - 2] == (int)eUIPage.MeasSubtreePath &&
                    ((ActivePath == ePath.Reference) || (ActivePath == ePath.SetFrame)))
                    {
                        ActiveUI = UIControls[(int)eUIPage.MeasSubtreePath];
                        PathHistory.Pop();
                    }
                    else
                    {
                        ActiveUI = RootElement;
                        PathHistory.Clear();
                    }
                }
                else
                    ActiveUI = RootElement;

                UpdateStatusList();
                // Must follow the ActiveUI change so the trimming stops at the page now shown.
                ResetMenuProgress();

                // Runs after the changes were affirmed and the page chosen.
                Funcs.Ask.pResetVirtual();

                (ActiveUI as IMenuItem).Show();
            }
        }

        /// <summary>
        /// The Subscribed flag prevents removing a handler twice and stops endless recursion
        /// through pages shared in the graph; branching items walk all children, others follow
        /// their ChildItem link, and null children are skipped.
        /// </summary>
        void Unsubscribe(IMenuItem item)
        {
            if (item.Subscribed)
            {
                if (item is IBranchingItem)
                {
                    item.OpRequest -= OperationRequest;
                    item.Subscribed = false;

                    foreach (IMenuItem ui in (item as IBranchingItem).AllChildren)
                        if (ui != null)
                            Unsubscribe(ui);
                }
                else
                {
                    item.OpRequest -= OperationRequest;
                    item.Subscribed = false;

                    if (item.ChildItem is IMenuItem)
                        Unsubscribe(item.ChildItem as IMenuItem);
                }
            }
        }

        /// <summary>
        /// Mirrors Unsubscribe: the Subscribed flag keeps a page shared by several parents from
        /// getting the handler twice and ends recursion on pages already visited.
        /// </summary>
        void Subscribe(IMenuItem item)
        {
            if (!item.Subscribed)
            {
                if (item is IBranchingItem)
                {
                    item.OpRequest += OperationRequest;
                    item.Subscribed = true;

                    foreach (IMenuItem ui in (item as IBranchingItem).AllChildren)
                        if (ui != null)
                            Subscribe(ui);
                }
                else
                {
                    item.OpRequest += OperationRequest;
                    item.Subscribed = true;

                    if (item.ChildItem is IMenuItem)
                        Subscribe(item.ChildItem as IMenuItem);
                }
            }
        }

        /// <summary>
        /// Dispatches a page's selection by its SenderID; returns true when the sender is one of
        /// the handled pages, which also refreshes the progress display. STLSource needs no action
        /// besides that refresh.
        /// </summary>
        private bool BtnSelected(OpEventArgs iOpE)
        {
            bool retval = false;

            if (iOpE.SenderID == (int)eUIPage.NewAdd)
            {
                if (iOpE.Data is ButtonData && (iOpE.Data as ButtonData).ResembledData is eNodeType)
                {
                    // The node type carried by the pressed button becomes the element kind Funcs
                    // will add.
                    Funcs.Ask.pSetAdditionData(new EditorData.ElementAdditionData((eNodeType)(iOpE.Data as ButtonData).ResembledData));
                    retval = true;
                }
            }
            else if (iOpE.SenderID == (int)eUIPage.RefSelect)
            {
                if (iOpE.Data is NodeView)
                {
                    // Any selection that isn't a NodeView is passed on as null, which lets the
                    // preview be cleared.
                    Funcs.Ask.pPreviewSelectReference(iOpE.Data as NodeView);
                }
                else
                    Funcs.Ask.pPreviewSelectReference(null);

                retval = true;
            }
            else if (iOpE.SenderID == (int)eUIPage.MeasSelectST)
            {
                if (iOpE.Data is NodeView)
                {
                    Funcs.Ask.pPreviewSelectSubtreeMeasPoint(iOpE.Data as NodeView);
                }
                else
                    Funcs.Ask.pPreviewSelectSubtreeMeasPoint(null);

                retval = true;
            }
            else if (iOpE.SenderID == (int)eUIPage.STLSource)
            {
                retval = true;
            }
            else if (iOpE.SenderID == (int)eUIPage.SelectMeasMethod)
            {
                if (iOpE.Data is ButtonData && (iOpE.Data as ButtonData).ResembledData is EditorData.eMeasMethod)
                {
                    ButtonData iBData = (iOpE.Data as ButtonData);
                    EditorData.eMeasMethod iMethod = (EditorData.eMeasMethod)iBData.ResembledData;

                    if (iMethod == EditorData.eMeasMethod.TouchProbe ||
                        iMethod == EditorData.eMeasMethod.UniversalSensor ||
                        iMethod == EditorData.eMeasMethod.Tool)
                    {
                        // With more than one tool, the tool selector becomes this button's next
                        // page; with one or no tools the button gets no next page, e.g. a single
                        // tool finishes the method step directly.
                        if (Funcs.Ask.pGetNumOfTools() > 1)
                        {
                            var iToolSel = UIControls[(int)eUIPage.RefSelect] as TreeViewLight;
                            iBData.ChangeChild(iToolSel);
                        }
                        else
                            iBData.ChangeChild(null);
                    }

                    retval = true;
                }
            }

            if (retval)
                UpdateStatusList();

            return retval;
        }

        void SetActivePath(int uiID)
        {
            // The main menu and the element measurement sequence push the chosen path and send
            // Funcs the whole history, newest first.
            if (uiID == (int)eUIPage.MeasElementPath || uiID == (int)eUIPage.MainMenu)
            {
                ActivePath = (ActiveUI as SequentialSelector).SelectedPath;
                PathHistory.Push(ActivePath);

                Funcs.Ask.pSetNodeForPath(PathHistory.ToList<ePath>());

                if (ActivePath == ePath.SetFrame)
                {
                    // A measure point is added only when none exists, so entering the set-point
                    // step again does not add a second one.
                    if (Funcs.Ask.pGetMeasFrame() == null)
                        Funcs.Do.pAddMeasurePoint();
                }
                else if (ActivePath == ePath.SwapSTL)
                    Funcs.Ask.pSetAdditionData(new EditorData.ElementAdditionData(eNodeType.STLGeometry));
            }
            else if (uiID == (int)eUIPage.MeasSubtreePath)
            {
                // The subtree measurement sequence records its path like the others but has no
                // set-point or swap special cases.
                ActivePath = (ActiveUI as SequentialSelector).SelectedPath;
                PathHistory.Push(ActivePath);

                Funcs.Ask.pSetNodeForPath(PathHistory.ToList<ePath>());
            }
        }

        void ResetMenuProgress()
        {
            // get to the first match
            if (MenuProgress.Count > 0)
            {
                // Drops newest entries until the front matches the active page, e.g. [MeasSetter,
                // MeasElementPath, MainMenu] with MeasElementPath active becomes [MeasElementPath,
                // MainMenu].
                int lastUI = MenuProgress.First();

                while (lastUI != (ActiveUI as IMenuItem).ID)
                {
                    MenuProgress.RemoveAt(0);
                    lastUI = MenuProgress.First();
                }
            }
        }

        bool GetAnyVisible()
        {
            // The selected node and its complex pair are judged together: at least one must be
            // writable and at least one of a visible type.
            NodeView comPair = SelectedNode.GetComplexPair();

            bool csSelected = SelectedNode.IsReadOnly;
            bool csComPair = comPair.IsReadOnly;

            bool vSelected = SelectedNode != null ? GetVisibleByType(SelectedNode.NType) : false;
            // When the pair is the selected node itself, only the selected node's type counts.
            // Example: a read-only STL node paired with a writable fixed joint gives writable true
            // and visible true.
            bool vComPair = comPair != SelectedNode ? GetVisibleByType(comPair.NType) : false;

            return (!csSelected || !csComPair) && (vSelected | vComPair);
        }

        /// <summary>
        /// Joints, links, machine root and STL geometry are visible; fixed joints and None are not;
        /// Tool and Stock need at least MachEditor permission; any other type is hidden.
        /// </summary>
        bool GetVisibleByType(eNodeType iType)
        {
            switch (iType)
            {
                case eNodeType.None:
                    break;
                case eNodeType.MachineRoot:
                case eNodeType.SubTreeJoint:
                case eNodeType.TranslationalJoint:
                case eNodeType.RotationalJoint:
                case eNodeType.RigidBodyLink:
                case eNodeType.RigidBodyLinkNoSTL:
                    return true;
                case eNodeType.RelativeFixedJoint:
                case eNodeType.FixedJoint:
                    break;
                case eNodeType.STLGeometry:
                    return true;
                case eNodeType.Tool:
                case eNodeType.Stock:
                    return (int)Funcs.Ask.pGetPermissionLevel() >= (int)TreeEditorInterface.ePermission.MachEditor;
                default:
                    return false;
            }
            return false;
        }

        public void Dispose()
        {
            // Mirrors the two Subscribe calls in CreateMenus: the root walk reaches the linked
            // pages, and the tool selector is removed separately.
            Unsubscribe((IMenuItem)RootElement);
            Unsubscribe((IMenuItem)UIControls[(int)eUIPage.RefSelect]);
        }
    }
}
