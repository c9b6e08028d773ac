/*
 * Runs a step-by-step editing wizard for the selected tree node as a WPF control: CreateMenus
 * builds a graph of linked menu pages, with a main menu leading to sequencers, selectors and value
 * pages, and subscribes to each page's operation requests. Next and Back, whether from the buttons
 * or requested by a page, move ActiveItem along ChildItem and ParentItem links, record visited
 * page IDs in MenuProgress and started paths in PathHistory, and call EditorMethods to start,
 * cancel or affirm changes for the ActivePath. Init must run before navigation because it sets the
 * feedback sink and EditorMethods that the later steps use. A change of tree selection or view
 * sends the wizard back to the main menu.
 */
using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.ItemManipulationWizard.UserControlButtons;
using GarviNia.ModelTree.TreeViewModel.Nodes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace GarviNia.ModelTree.ItemManipulationWizard
{
    /// <summary>
    /// Interaction logic for EditorPath.xaml
    /// </summary>
    public partial class EditorPath : UserControl, ModelTree.ItemManipulation.IEditorControl, IDisposable
    {
        /// <summary>
        /// Page IDs follow declaration order, so MeasElementPath is 0, RefSelect 5, RefSetter 6,
        /// MeasSetter 7, Measure 8, MainMenu 10, MeasSelectST 11, MeasSubtreePath 12 and so on up
        /// to SetAxisName at 21; CreateMenus passes several of these as bare numbers, so reordering
        /// the enum changes which page those numbers denote.
        /// </summary>
        public enum eUIPage { MeasElementPath, NewAdd, STLSource, STLGen, FileOpen, RefSelect, RefSetter, MeasSetter, Measure, ReplaceFile, MainMenu,
            MeasSelectST, MeasSubtreePath, JointAxis, JointCenter, JointLimits, JCenterDefine, JCenterElem, FileSaveSTL, SelectMeasMethod,
            SetJointProp, SetAxisName }

        public delegate void tOpRequestUI(eOperation iRequestedOp, object iData = null);

        #region Fields
        /// <summary>
        /// Tree node the wizard currently edits; null when the last selection was not a NodeBase,
        /// which hides Back and Next in SetCtrlVisible.
        /// </summary>
        private NodeBase SelectedNode = null;
        /// <summary>
        /// Paths started from sequencer pages, newest on top: SetActivePath pushes one, going Back
        /// onto a sequencer or finishing a measurement step pops one, and returning to the main
        /// menu clears them all.
        /// </summary>
        System.Collections.Generic.Stack<ePath> PathHistory { get; set; } = new System.Collections.Generic.Stack<ePath>();
        /// <summary>
        /// Path most recently chosen on a sequencer page; it is the key passed to the start, cancel
        /// and affirm calls, so it must be set before FinishSequence affirms changes.
        /// </summary>
        private ePath ActivePath = ePath.None;
        /// <summary>
        /// Source of the Ask and Do calls to the data side; null until Init, so CreateMenus and
        /// navigation cannot run before Init.
        /// </summary>
        private EditorMethods Funcs;
        //UI elements
        private List<int> MenuProgress = new List<int>(); //which pages were shown
        /// <summary>
        /// Feedback sink taken from the model data in Init; Next and Back clear it and a failed
        /// validation writes to it.
        /// </summary>
        private Feedback fb = null;
        private MenuItems.MenuItemBase RootElement; //Main menu
        //Dictionary which holds the descriptions of UIPages with an ID
        private Dictionary<int,IMenuItem> UIControls = new Dictionary<int, IMenuItem>();
        /// <summary>
        /// Backing field; assign through ActiveItem so the bound UI, title and buttons stay in step
        /// with it.
        /// </summary>
        private IMenuItem _activeItem = null;
        private IMenuItem ActiveItem //stores what is the displayed UIPage(which is an UserControl) at the moment
        {
            get { return _activeItem; }
            // Assigning null stores the value but leaves the shown page, title and buttons as they
            // were.
            set
            {
                _activeItem = value;
                if (value != null)
                {
                    // ActiveUI is a computed property with no setter, so its dependency property
                    // is pushed here whenever the page changes so that bindings see the new page.
                    SetValue(ActiveUIProperty, ActiveUI);
                    PageTitle = value.ToString();
                    SetCtrlVisible();
                }

            }
        }

        //Dependecvy properties for EditorControls
        public static readonly DependencyProperty FontSizeMProperty = DependencyProperty.Register("FontSizeM", typeof(double), typeof(EditorPath), new PropertyMetadata(12.0d));

        /// <summary>
        /// Page font size; the property default of 12 gives the MinimumHeights default of 22 (12 +
        /// 10).
        /// </summary>
        public double FontSizeM
        {
            get { return (double)GetValue(FontSizeMProperty); }
            // MinimumHeights follows only when this CLR setter is used; a binding or style that
            // sets FontSizeMProperty directly goes through SetValue and skips this line.
            set { SetValue(FontSizeMProperty, value);
                  SetValue(MinimumHeightsProperty, value + 10.0d);
            }
        }

        public static readonly DependencyProperty ActiveUIProperty = DependencyProperty.Register("ActiveUI", typeof(UIElement), typeof(EditorPath));
        /// <summary>
        /// Only MenuItemBase pages carry a UI element; any other IMenuItem, or no active page,
        /// yields null and so shows nothing.
        /// </summary>
        public UIElement ActiveUI { get { return (ActiveItem is MenuItems.MenuItemBase) ? ((MenuItems.MenuItemBase)ActiveItem).UI : null; } }
        
        //NextText/Back text; bool if back/next is enabled; visibility of back/next
        public static readonly DependencyProperty NextTextProperty = DependencyProperty.Register("NextText", typeof(string), typeof(EditorPath),new PropertyMetadata("Next"));
        public string NextText {get { return (string)GetValue(NextTextProperty); } set { SetValue(NextTextProperty, value); }}
        public static readonly DependencyProperty NextEnabledProperty = DependencyProperty.Register("NextEnabled", typeof(bool), typeof(EditorPath), new PropertyMetadata(true));
        public bool NextEnabled {get { return (bool)GetValue(NextEnabledProperty); } set { SetValue(NextEnabledProperty, value); }}
        public static readonly DependencyProperty NextVisibleProperty = DependencyProperty.Register("NextVisible", typeof(Visibility), typeof(EditorPath), new PropertyMetadata(Visibility.Collapsed));
        public Visibility NextVisible { get { return (Visibility)GetValue(NextVisibleProperty); } set { SetValue(NextVisibleProperty, value); } }
        public static readonly DependencyProperty BackEnabledProperty = DependencyProperty.Register("BackEnabled", typeof(bool), typeof(EditorPath), new PropertyMetadata(true));
        public bool BackEnabled {get { return (bool)GetValue(BackEnabledProperty); } set { SetValue(BackEnabledProperty, value); }}
        public static readonly DependencyProperty BackVisibleProperty = DependencyProperty.Register("BackVisible", typeof(Visibility), typeof(EditorPath), new PropertyMetadata(Visibility.Collapsed));
        public Visibility BackVisible { get { return (Visibility)GetValue(BackVisibleProperty); } set { SetValue(BackVisibleProperty, value); } }

        public static readonly DependencyProperty PageTitleProperty = DependencyProperty.Register("PageTitle", typeof(string), typeof(EditorPath), new PropertyMetadata(""));
        public string PageTitle
        {
            get { return (string)GetValue(PageTitleProperty); }
            set { SetValue(PageTitleProperty, value); }
        }

        public static readonly DependencyProperty SelectedNameProperty = DependencyProperty.Register("SelectedName", typeof(string), typeof(EditorPath), new PropertyMetadata(""));
        public string SelectedName
        {
            get { return (string)GetValue(SelectedNameProperty); }
            set { SetValue(SelectedNameProperty, value); }
        }

        public static readonly DependencyProperty SelectedIconPathProperty = DependencyProperty.Register("SelectedIconPath", typeof(string), typeof(EditorPath), new PropertyMetadata(""));
        public string SelectedIconPath
        {
            get { return (string)GetValue(SelectedIconPathProperty); }
            set { SetValue(SelectedIconPathProperty, value); }
        }

        public static readonly DependencyProperty MinimumHeightsProperty = DependencyProperty.Register("MinimumHeights", typeof(double), typeof(EditorPath), new PropertyMetadata(22.0d));
        public double MinimumHeights
        {
            get { return (double)GetValue(MinimumHeightsProperty); }
            set { SetValue(MinimumHeightsProperty, value); }
        }
        #endregion

        #region CommonMethods
            public EditorPath()
            {
                InitializeComponent();
            }
            //Catch button requests coming
            private void Back_Click(object sender, RoutedEventArgs e)
            {
                PerformBackClick();
            }
        
            private void Next_Click(object sender, RoutedEventArgs e)
            {
                PerformNextClick();
            }

            /// <summary>
            /// Handler attached to each page's OpRequest by Subscribe; events that are not
            /// OpEventArgs, and operations not listed, are ignored.
            /// </summary>
            private void OperationRequest(object sender, EventArgs e)
            {
                if (e is OpEventArgs)
                {
                    var _args = e as OpEventArgs;
                    switch (_args.OpType) {
                        case eOperation.None:
                            break;
                        // A page reports whether its input allows moving on; the Next label is
                        // recomputed because a branching page may have just gained a selection.
                        case eOperation.ChangeEnabled:
                            NextEnabled = _args.NextEnabled;
                            BackEnabled = _args.BackEnabled;
                            SetNextText();
                            break;
                        case eOperation.Next:
                            PerformNextClick();
                            break;
                        case eOperation.Back:
                            PerformBackClick();
                            break;
                        case eOperation.ItemSelected:
                            UpdateStatusList();
                            break;
                        default:
                            break;
                    }
                }
            }        

        //init instance. UIControls gets filled.
            public void Init(GarviNia.ModelHandling.ModellingData iModelData, EditorMethods iEdM)
            {
                // Feedback and EditorMethods are stored before CreateMenus, which asks
                // EditorMethods for the permission level.
                fb = iModelData.ModelFeedback;
                Funcs = iEdM;
                CreateMenus();
                ActiveItem = RootElement;
                // MenuProgress holds page IDs with the newest first, so the root ID goes in first
                // and ends up as the last entry as pages are added in front of it.
                MenuProgress.Add(RootElement.ID);
                ActiveItem.ShowNext();
            }
            //called when view is switched, so parameters may change
            public void PrmChanged()
            {
                // Dispose unsubscribes the old page graph and empties MenuProgress and
                // PathHistory, so the rebuilt menus start with only the root ID recorded.
                Dispose();
                CreateMenus();
                ActiveItem = RootElement;
                MenuProgress.Add(RootElement.ID);
                ActiveItem.ShowNext();
        }
            //got a message from Editor, that current TreeNode changed
            public void SelectedItemChanged(object iNode)
            {
                // Any change begun on the current path is cancelled before the new node is taken,
                // because the wizard returns to the main menu below.
                Funcs.Ask.pCancelChanges(ActivePath);
                
                if (iNode is NodeBase)
                {
                    SelectedNode = iNode as NodeBase;
                    SetVisibleOps(); //set the operation requests now visible for the selected node
                }
                else SelectedNode = null;

                // Returning to the root before ResetMenuProgress matters: the trim keeps dropping
                // entries until it reaches the active page's ID, which for the root is the last
                // entry.
                ActiveItem = RootElement;
                ResetMenuProgress();
                PathHistory.Clear();
                ShowSelectedName();
                SetCtrlVisible();
                UpdateStatusList();
                ActiveItem.ShowNext();
            }

            //a font size meter comes and sets the sizes. Also used by EditorPath.
            public void SetFontSize(double size = 0)
            {
                // A size of 0 (the default) or the current size keeps FontSizeM and only
                // re-applies it to the controls below, which is how the navigation methods use it
                // after a page change.
                if (size > 0 && FontSizeM != size)
                    FontSizeM = size;
                //apply the font sizes (meters) for ALL menu pages (there may be different controls on different pages whoose sizes should be set accordingly
                if (ActiveUI is ModelTree.ItemManipulation.IEditorControl) ((ModelTree.ItemManipulation.IEditorControl)ActiveUI).FontSizeM = FontSizeM;
                // pathProgress is the progress list element of this control's XAML layout; it gets
                // the same size as the page.
                pathProgress.FontSizeM = FontSizeM;
            }
            //take current status of the path and set every page accordingly
            public void ForceRefresh()
            {
                // Before Init or PrmChanged has built the menus there is no root, and the refresh
                // does nothing.
                if (RootElement != null)
                {
                    ActiveItem = RootElement;
                    UpdateStatusList();
                    ResetMenuProgress();
                    PathHistory.Clear();
                    ActiveItem.ShowNext();
                }
            }

        #endregion
        //Create all of the MenuItems visible throughout the paths
        private void CreateMenus()
        {
            //Creates the pages and specific sub-functions for them.
            //Create the file and ext access exceptions (hard logic)
            MenuItems.MenuItemBase _Open; MenuItems.MenuItemBase _Replace; MenuItems.MenuItemBase _Save;
            // Master level and above get the extended file pages for open, replace and save; lower
            // levels get the plain STL file pages.
            if (Funcs.Ask.pGetPermissionLevel() >= UserPrivilege.Master) //master can access the extended store
            {
                _Open = new MenuItems.OpenFileExt(); _Replace = new MenuItems.ReplaceSTLExt(); _Save = new MenuItems.SaveSTLExt();
            }
            else //others just the normal .stl location
            {
                _Open = new MenuItems.OpenFileItem(); _Replace = new MenuItems.ReplaceSTLFileItem(); _Save = new MenuItems.SaveFileItem();
            }
            //create the selection items
            var _GenSTL = new MenuItems.GenerateSTLItem(); 
            // Three separate STL source selectors exist because each offers a different set of
            // buttons: SA (used when adding joints or plain elements) adds a Without STL choice,
            // ST (swap STL) leads to the replace page, NC (adding STL geometry) leads to the open
            // page.
            var _STLSelctNC = new MenuItems.STLSourceSelect(); var _STLSelctST = new MenuItems.STLSourceSelect(); var _STLSelctSA = new MenuItems.STLSourceSelect(); 
            var _ElemTypeSelect = new MenuItems.ElemTypeSelect();  var _MeasMethSelct = new MenuItems.MeasMethodSelect(); var _RefSelct = new MenuItems.RefTreeItemSelect(); var _ToolMeasSelct = new MenuItems.ToolTreeItemSelect();
            // One GenerateSTLItem and one set of file pages are shared by several selectors, so a
            // page can be reached from more than one parent; PerformNextClick sets ParentItem on
            // each forward move for that reason.
            var _SelMObj = new MenuItems.SubtreeMeasTreeItemSelect(); //special selector for measuring subtree. Does not have it's own set methods, only opens dialogue
            var _GetSetREF = new MenuItems.RefFrameSetItem(); var _GetSetMeas = new MenuItems.MeasFrameSetItem(); var _GetMeas = new MenuItems.MeasCoordSetItem();
            var _GetJntAx = new MenuItems.JointDirSetItem(); var _GetJntRot = new MenuItems.JointRotCenterSetItem(); var _GetJntLim = new MenuItems.JointLimitSetItem(); var _GetJntRotSel = new MenuItems.RotCenterSelect();
            var _GetAxisName = new MenuItems.AxisPropItem();
            //Selection for Branching paths
            var _Sel = new MenuItems.SequenceSelect(); var _MeasSel = new MenuItems.SequenceSelect(); var _MOSel = new MenuItems.SequenceSelect(); var _MainSel = new MenuItems.MainMenuWiz();

            //init UIs, textboxed (type of menu, explanation text)
            //default
            _Open.Init((int)eUIPage.FileOpen, "Select file to open", Funcs); _Replace.Init((int)eUIPage.ReplaceFile, "Select STL file to replace current STL", Funcs); _Save.Init((int)eUIPage.FileSaveSTL, "Save as new or overwrite existing file", Funcs);
            //init item choice for STL insertion
            _GenSTL.Init((int)eUIPage.STLGen, "Generate primitive STL geometry", Funcs); _GenSTL.ChildItem = _Save;
            // First Init sets the page ID and explanation text, second supplies the choices; each
            // ButtonData names the page it leads to, a payload and a label.
            _STLSelctSA.Init((int)eUIPage.STLSource, "Select source of STL model", Funcs); _STLSelctSA.Init(new List<ISelectable> { new ModelTree.ItemManipulationWizard.UserControlButtons.ButtonData(_GenSTL, null, "Primitive"), new ModelTree.ItemManipulationWizard.UserControlButtons.ButtonData(_Open, null, "From file"), new ModelTree.ItemManipulationWizard.UserControlButtons.ButtonData(null, null, "Without STL") });
            _STLSelctST.Init((int)eUIPage.STLSource, "Select source of STL model", Funcs); _STLSelctST.Init(new List<ISelectable> { new ModelTree.ItemManipulationWizard.UserControlButtons.ButtonData(_GenSTL, null, "Primitive"), new ModelTree.ItemManipulationWizard.UserControlButtons.ButtonData(_Replace, null, "From file") });
            _STLSelctNC.Init((int)eUIPage.STLSource, "Select source of STL model", Funcs); _STLSelctNC.Init(new List<ISelectable> { new ModelTree.ItemManipulationWizard.UserControlButtons.ButtonData(_GenSTL, null, "Primitive"), new ModelTree.ItemManipulationWizard.UserControlButtons.ButtonData(_Open, null, "From file") });
            //choice for element type
            _ElemTypeSelect.Init((int)eUIPage.NewAdd,"Select element type to add", Funcs); _ElemTypeSelect.Init(
                new List<ISelectable> {
                    new ModelTree.ItemManipulationWizard.UserControlButtons.ButtonData(_STLSelctSA, ModelTree.DataHandling.eAddType.RelativeFixedJoint, "Normal element"),
                    new ModelTree.ItemManipulationWizard.UserControlButtons.ButtonData(_STLSelctSA, ModelTree.DataHandling.eAddType.TranslationalJoint, "Translational element"),
                    new ModelTree.ItemManipulationWizard.UserControlButtons.ButtonData(_STLSelctSA, ModelTree.DataHandling.eAddType.RotationalJoint, "Rotational element"),
                    new ModelTree.ItemManipulationWizard.UserControlButtons.ButtonData(_STLSelctNC, ModelTree.DataHandling.eAddType.STLGeometry, "STL"),
                    new ModelTree.ItemManipulationWizard.UserControlButtons.ButtonData(_Open, ModelTree.DataHandling.eAddType.SubTreeJoint, "Subtree"),
                    new ModelTree.ItemManipulationWizard.UserControlButtons.ButtonData(null, ModelTree.DataHandling.eAddType.LinearAxis, "Linear axis"),
                    new ModelTree.ItemManipulationWizard.UserControlButtons.ButtonData(null, ModelTree.DataHandling.eAddType.RotaryAxis, "Rotary axis")
                }                
            );
            // The numbers follow eUIPage order: 6 is RefSetter and 5 is RefSelect.
            _GetSetREF.Init(6, "Set reference point position", Funcs); _RefSelct.Init(5, "Select reference element that will host reference point (measure origin)", Funcs); _RefSelct.InitChildren(_GetSetREF);
            // The tool selector also gets 5, the RefSelect value, and has no child page after it.
            _ToolMeasSelct.Init(5, "Select tool for executing measurement", Funcs); _ToolMeasSelct.InitChildren(null);
            // 19 is SelectMeasMethod; only the manual measurement choice names a following page,
            // the reference selector.
            _MeasMethSelct.Init(19, "Select measurement method", Funcs); _MeasMethSelct.Init(new List<ISelectable>{ 
                new ModelTree.ItemManipulationWizard.UserControlButtons.ButtonData(null, ModelTree.DataHandling.EditorData.eMeasMethod.TouchProbe, "Touch probe"),
                new ModelTree.ItemManipulationWizard.UserControlButtons.ButtonData(null, ModelTree.DataHandling.EditorData.eMeasMethod.UniversalSensor, "Universal sensor"),
                new ModelTree.ItemManipulationWizard.UserControlButtons.ButtonData(null, ModelTree.DataHandling.EditorData.eMeasMethod.Tool, "Tool"),
                new ModelTree.ItemManipulationWizard.UserControlButtons.ButtonData(_RefSelct, ModelTree.DataHandling.EditorData.eMeasMethod.MeasTape, "Manual measurement")
            });
            // The tool selector is attached as an optional child of the method selector instead of
            // through a button.
            _MeasMethSelct.InitOptionalChildren(_ToolMeasSelct);
            _GetSetMeas.Init(7, "Set measuring point position", Funcs);
            _GetMeas.Init(8, "Provide measuring values", Funcs);
            //fill in the measurement selection for elements.
            ModelTree.ItemManipulationWizard.UserControlButtons.SequencerData _MSelS = new ModelTree.ItemManipulationWizard.UserControlButtons.SequencerData(new ModelTree.ItemManipulationWizard.UserControlButtons.ButtonData(_MeasMethSelct, ePath.Reference, "Select measurement method"), ePath.Reference);
            // 7 (MeasSetter) and 8 (Measure) follow; each SequencerData wraps a step button and
            // the ePath it starts.
            ModelTree.ItemManipulationWizard.UserControlButtons.SequencerData _MSelSF = new ModelTree.ItemManipulationWizard.UserControlButtons.SequencerData(new ModelTree.ItemManipulationWizard.UserControlButtons.ButtonData(_GetSetMeas, ePath.SetFrame, "Set measured point"), ePath.SetFrame);
            ModelTree.ItemManipulationWizard.UserControlButtons.SequencerData _MSelM = new ModelTree.ItemManipulationWizard.UserControlButtons.SequencerData(new ModelTree.ItemManipulationWizard.UserControlButtons.ButtonData(_GetMeas, ePath.Measure, "Measure"), ePath.Measure);
            // 0 is MeasElementPath, the element measurement sequencer; FinishSequence looks up
            // UIControls[0] to return here after a reference or set-frame step.
            _MeasSel.Init(0,"Progress through tasks to measure element", Funcs); 
            _MeasSel.Init(new List<ISelectable> { _MSelS, _MSelSF, _MSelM });
            //fill in the selection tree for subelements
            _SelMObj.Init(11, "Select element that will host measured point", Funcs); _SelMObj.InitChildren(_GetSetMeas);
            // The assembly measurement differs only in its frame step, which first opens the
            // subtree element selector (11, MeasSelectST) whose child is the same measuring-point
            // page.
            ModelTree.ItemManipulationWizard.UserControlButtons.SequencerData _MSelSF1 = new ModelTree.ItemManipulationWizard.UserControlButtons.SequencerData(new ModelTree.ItemManipulationWizard.UserControlButtons.ButtonData(_SelMObj, ePath.SetFrame, "Select measured point"), ePath.SetFrame);
            // 12 is MeasSubtreePath; the reference and measure steps reuse the SequencerData
            // objects of the element measurement sequencer, so both sequencers share those two
            // entries.
            _MOSel.Init( 12, "Progress through tasks to measure element", Funcs);
            _MOSel.Init(new List<ISelectable> { _MSelS, _MSelSF1, _MSelM });
            //create the axis adding sequence
            _GetJntAx.Init(13, "Set axis of movement", Funcs); _GetJntRot.Init(14, "Set center point of rotation", Funcs); _GetJntLim.Init(15, "Set axis limits", Funcs);
            // 13 to 16 are JointAxis, JointCenter, JointLimits and JCenterDefine; the rotation
            // center selector offers one choice, the direct center page.
            _GetJntRotSel.Init(16, "Select rotation center definition method", Funcs); _GetJntRotSel.Init(new List<ISelectable> { new ModelTree.ItemManipulationWizard.UserControlButtons.ButtonData(_GetJntRot, null, "Set directly") });
            _GetAxisName.Init(21, "Set axis' physical attributes", Funcs);
            // 20 is SetJointProp and the axis properties page above uses 21, SetAxisName; this
            // sequencer has four joint property steps.
            _Sel.Init(20, "Select property to modify", Funcs);
            _Sel.Init(new List<ISelectable> { 
                new ModelTree.ItemManipulationWizard.UserControlButtons.SequencerData(new ModelTree.ItemManipulationWizard.UserControlButtons.ButtonData(_GetJntAx,ePath.JointSetDir,"Set movement axis"),ePath.JointSetDir),
                new ModelTree.ItemManipulationWizard.UserControlButtons.SequencerData(new ModelTree.ItemManipulationWizard.UserControlButtons.ButtonData(_GetJntRotSel,ePath.JointSetRot,"Set rotation center"),ePath.JointSetRot),
                new ModelTree.ItemManipulationWizard.UserControlButtons.SequencerData(new ModelTree.ItemManipulationWizard.UserControlButtons.ButtonData(_GetJntLim,ePath.JointSetLim,"Set limits"),ePath.JointSetLim),
                new ModelTree.ItemManipulationWizard.UserControlButtons.SequencerData(new ModelTree.ItemManipulationWizard.UserControlButtons.ButtonData(_GetAxisName,ePath.SetAxisName,"Set real properties"),ePath.SetAxisName)
            });


            //Special UI definition . Includes the UI template of submenu with specific children items. Here are created the "paths" loadable by it
            //List of prefedined items shown
            List<ISelectable> PathSel = new List<ISelectable>
            {
                new ModelTree.ItemManipulationWizard.UserControlButtons.SequencerData(new ModelTree.ItemManipulationWizard.UserControlButtons.ButtonData(_STLSelctST,ePath.SwapSTL,"Replace STL"),ePath.SwapSTL) { State = eSeqState.Available},
                new ModelTree.ItemManipulationWizard.UserControlButtons.SequencerData(new ModelTree.ItemManipulationWizard.UserControlButtons.ButtonData(_ElemTypeSelect,ePath.AddElement,"Add element"),ePath.AddElement) { State = eSeqState.Available},
                new ModelTree.ItemManipulationWizard.UserControlButtons.SequencerData(new ModelTree.ItemManipulationWizard.UserControlButtons.ButtonData(_MeasSel, ePath.ExecuteMeasurement, "Measure"), ePath.ExecuteMeasurement) { State = eSeqState.Available},
                new ModelTree.ItemManipulationWizard.UserControlButtons.SequencerData(new ModelTree.ItemManipulationWizard.UserControlButtons.ButtonData(_MOSel,ePath.SubtreeMeasurement,"Measure assembly"),ePath.SubtreeMeasurement) { State = eSeqState.Available},
                new ModelTree.ItemManipulationWizard.UserControlButtons.SequencerData(new ModelTree.ItemManipulationWizard.UserControlButtons.ButtonData(_Sel,ePath.SetJointProps,"Set movement properties"),ePath.SetJointProps)
            };
            //Main Menu Definition
            _MainSel.Init((int)eUIPage.MainMenu, "Select task to perform", Funcs); _MainSel.Init(PathSel); //select submenu that will host the path
            //paths that can be loaded
            List<MenuItems.MainMenuWiz.MainMenuPath> _paths = new List<MenuItems.MainMenuWiz.MainMenuPath> { 
                new MenuItems.MainMenuWiz.MainMenuPath( ePath.SwapSTL, _STLSelctST ), new MenuItems.MainMenuWiz.MainMenuPath( ePath.AddElement, _ElemTypeSelect), 
                new MenuItems.MainMenuWiz.MainMenuPath(ePath.ExecuteMeasurement,_MeasSel), new MenuItems.MainMenuWiz.MainMenuPath( ePath.SubtreeMeasurement, _MOSel), new MenuItems.MainMenuWiz.MainMenuPath(ePath.SetJointProps, _Sel) };
            // Links each ePath offered on the main menu to the page that hosts that path, matching
            // the five PathSel entries; the fifth PathSel entry leaves State at its default.
            _MainSel.Init(_paths);

            // Subscribing the root walks the whole reachable page graph, so every page's operation
            // requests reach OperationRequest.
            Subscribe(_MainSel);
            // Only the two measurement sequencers and the tool selector are kept by ID;
            // FinishSequence looks up 0 and 12, the IDs given to the two sequencers.
            UIControls.Add(_MeasSel.ID, _MeasSel); UIControls.Add(_MOSel.ID, _MOSel); UIControls.Add(_ToolMeasSelct.ID, _ToolMeasSelct);
            RootElement = _MainSel;
        }
        #region Navigation Stuff
            //someone pressed back control
            private void PerformBackClick()
            {
                // On the root page ParentItem is not an IMenuItem, so Back does nothing there.
                if (ActiveItem != null)
                {
                    var _item = ActiveItem; fb.ClearMessage();
                    if (_item.ParentItem is IMenuItem)
                    {
                        // Drops the newest recorded page ID, undoing the Insert at the front made
                        // by PerformNextClick.
                        MenuProgress.RemoveAt(0);
                        //if it is a branching control, let it know that it is relevant to forget the selected parameter
                        if (_item is IBranchingItem) ((IBranchingItem)_item).ForgetSelected(); 
                        // Reset before leaving lets a branching page be offered fresh the next
                        // time it is reached.
                        var _prev = _item.ParentItem as IMenuItem;
                        ActiveItem = _prev;
                        // Leaving a step and landing on a sequencer abandons that step's path, so
                        // its pending changes are cancelled and its PathHistory entry removed.
                        if (_prev is MenuItems.SequenceSelect) //if the origin is a sequencer, fire the event for cancelling any changes that may have been started.
                        {
                            Funcs.Ask.pCancelChanges(ActivePath);
                            PathHistory.Pop();
                        }
                        // ActiveItem already points at the previous page, so the progress list
                        // shows that page; the page being left is marked Inactive afterwards.
                        UpdateStatusList();
                        ((ProgressData)_item.ProgressStatus).Status = eProgressState.Inactive;
                        SetFontSize(); //re - set control sizes since there may be different controls present on different pages.
                        _prev.ShowPrev();
                    }
                }
            }

            //UIPage requested to go to the next item
            private void PerformNextClick()
            {
                if (ActiveItem != null)
                {
                    // Clearing feedback first means a message left after this click comes from
                    // this click's validation.
                    var _item = ActiveItem; fb.ClearMessage();
                    if (_item.Validate()) //if the UIPage has valid contents
                    {
                        ((ProgressData)_item.ProgressStatus).Status = eProgressState.Valid; //mark progress in a path as valid
                        // Must run before ActiveItem moves, since SetActivePath only acts when the
                        // page being left is a sequencer and reads its SelectedPath.
                        SetActivePath(_item.ID); //set the path of the ActivePath. Needed to know which path was executed (in case more paths start from one level, and therefore use the same menu pages)
                        // A page with no child ends the path, and FinishSequence affirms the
                        // changes.
                        if (_item.ChildItem == null)  FinishSequence(); //no child UIPage, path ended
                        else
                        {
                            if (_item.ChildItem is IMenuItem)
                            {
                                IMenuItem _next = _item.ChildItem as IMenuItem;
                                // Parent is set on each forward move because shared pages have
                                // several possible parents; Back follows this link.
                                _next.ParentItem = ActiveItem;
                                ActiveItem = _next;
                                // The new ID goes in front, so index 0 is always the newest page,
                                // e.g. [8, 0, 10] after main menu (10), element measurement (0)
                                // and measure (8).
                                MenuProgress.Insert(0, _next.ID); //write down the path that was used
                                UpdateStatusList();
                                SetFontSize(); //re-set fonts in case different controls are displayed throughout the phases
                                _next.ShowNext();
                            }
                        }
                    }
                    else
                    {
                        ((ProgressData)_item.ProgressStatus).Status = eProgressState.Invalid;
                        // An invalid page keeps the wizard where it is and shows the page's own
                        // message.
                        fb.SetMessage("Cannot move to next step!", _item.Msg, false);
                    }

                }
            }

            //write down name of the selected node, might be used for more things at least now
            private void ShowSelectedName()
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

            //get what OPs are available for selected node, and inform them
            private void SetVisibleOps()
            {
                bool _QuickFold = false;
                var _enabled = Funcs.Ask.pGetEnabledCMDs();
                // Quick fold is requested if any of the three add commands is enabled.
                if (_enabled.AddJointEnabled || _enabled.AddSTLEnabled || _enabled.AddStockToolEnabled) _QuickFold = true;
                // Requires SelectedNode to be non-null; SelectedItemChanged only calls this after
                // assigning a NodeBase.
                SelectedNode.SetOpAvailability(Funcs.Ask.pGetAllMenuStates, _QuickFold);
            }

            //set the elements of current page visible (back/next)
            private void SetCtrlVisible()
            {
                // Buttons appear only with a selected node that offers at least one operation;
                // otherwise both collapse and the title set by the ActiveItem setter is cleared.
                if (SelectedNode != null && GetAnyVisible())
                {
                    var _item = ActiveItem;
                    // Back is shown only when the page has a parent, so it stays hidden on the
                    // root.
                    BackVisible = (_item.ParentItem != null) ? Visibility.Visible : Visibility.Collapsed;
                    NextEnabled = true; BackEnabled = true;
                    NextVisible = Visibility.Visible;
                    SetNextText();
                }
                else
                {
                    BackVisible = Visibility.Collapsed;
                    NextVisible = Visibility.Collapsed;
                    PageTitle = "";
                }
            }
            //sets the Next text (and edits function if it is at the end of the current sequence
            private void SetNextText()
            {
                if (ActiveItem != null)
                {
                    var _item = ActiveItem;

                    // Finish appears on a page with no child, unless it is a branching page that
                    // has no selection yet, which may still lead on; for example a branching page
                    // with nothing chosen still reads Next.
                    if (_item.ChildItem == null && (!(_item is IBranchingItem) || ((IBranchingItem)_item).HasSelected)) NextText = "Finish";
                    else NextText = "Next";
                }
            }

            //got selected new things, or progress. Push it to the list.
            private void UpdateStatusList()
            {
                if (ActiveItem != null)
                {
                    // A sequencer page clears the progress list; any other page is reported to it.
                    if (ActiveItem is MenuItems.SequenceSelect) pathProgress.Clear();
                    else pathProgress.Update(ActiveItem);
                }
            }

            private void FinishSequence()
            {
                if (RootElement != null)
                {
                    // Changes made under the current path are committed before moving away.
                    Funcs.Ask.pAffirmChanges(ActivePath);
                    // Count above 1 means the wizard went deeper than the root; as IDs are added
                    // at the front, index Count - 2 is the first page chosen from the main menu.
                    if (MenuProgress.Count>1) //case where branching happened, we need to go back to the parent branch menu
                    {
                        // Worked case: with [8, 0, 10], index 1 holds 0, the element measurement
                        // sequencer, so a finished reference or set-frame step returns there and
                        // pops its path; any other case goes to the root and clears PathHistory.
                        if (MenuProgress[MenuProgress.Count - 2] == 0 && (ActivePath == ePath.Reference || ActivePath == ePath.SetFrame )) { ActiveItem = UIControls[0]; PathHistory.Pop(); } //If we did "measure element->Set Frame/reference", we get back to measurement
                        else if (MenuProgress[MenuProgress.Count - 2] == 12 && (ActivePath == ePath.Reference || ActivePath == ePath.SetFrame)) { ActiveItem = UIControls[12]; PathHistory.Pop(); }//same goes for subtree measurement
                        else { ActiveItem = RootElement; PathHistory.Clear(); }
                    }
                    else ActiveItem = RootElement;
                    UpdateStatusList();
                    // Trims the front of MenuProgress until it starts at the page now active, e.g.
                    // [8, 0, 10] becomes [0, 10] after returning to the measurement sequencer.
                    ResetMenuProgress();
                    ActiveItem.ShowNext();
                }
            }

            //Unsubscribe from requests of all control items for changing the states
            private void Unsubscribe(IMenuItem item)
            {
                // The Subscribed flag stops the walk at pages already handled, which matters
                // because pages and sequencer entries are shared across branches.
                if (item.Subscribed)
                {
                    // Branching pages are followed through all their children, null ones skipped;
                    // plain pages through their single child.
                    if (item is IBranchingItem) //branching controls, se go deeper
                    {
                        item.OpRequest -= OperationRequest;
                        item.Subscribed = false;
                        foreach (IMenuItem _child in ((IBranchingItem)item).AllChildren)
                            if (_child != null) Unsubscribe(_child);
                    }
                    else
                    {
                        item.OpRequest -= OperationRequest;
                        item.Subscribed = false;
                        if (item.ChildItem is IMenuItem) Unsubscribe(item.ChildItem as IMenuItem);
                    }
                }
            }
            //Subscribe to requests of child items for changing the state of current item
            private void Subscribe(IMenuItem item)
            {
                // The flag check keeps a shared page from getting the handler twice, so each
                // request is handled once, and ends the recursion where branches rejoin.
                if (!item.Subscribed)
                {
                    if (item is IBranchingItem) //branching controls, se go deeper
                    {
                        item.OpRequest += OperationRequest;
                        item.Subscribed = true;
                        foreach (IMenuItem _child in ((IBranchingItem)item).AllChildren)
                            if (_child != null) Subscribe(_child);
                    }
                    else //not a brancher
                    {
                        item.OpRequest += OperationRequest;
                        item.Subscribed = true;
                        if (item.ChildItem is IMenuItem) Subscribe(item.ChildItem as IMenuItem);
                    }
                }
            }

            /// <summary>
            /// Does nothing unless the page being left is a sequencer; uiID is that page's ID.
            /// </summary>
            private void SetActivePath(int uiID)
            {
                //only do measurements if the last displayed type of UI was a sequenceSelect (and therefore the data handler path is set accordingly)
                if (ActiveItem is MenuItems.SequenceSelect)
                {
                    // The sequencer's choice becomes the active path and is recorded so Back and
                    // FinishSequence can pop it.
                    ActivePath = ((MenuItems.SequenceSelect)ActiveItem).SelectedPath;
                    PathHistory.Push(ActivePath);

                    Funcs.Ask.pStartMenuPath();
                    // 0 is the element measurement sequencer and 10 the main menu; these two get
                    // extra setup because no page of their own does it.
                    if (uiID == (int)eUIPage.MeasElementPath || uiID == (int)eUIPage.MainMenu) //add measurement point, since it does not have an option for that
                    {
                        if (ActivePath == ePath.SetFrame)
                        {
                            // A measurement frame is added only when none exists, so repeating the
                            // set-frame step does not add a second one.
                            if (Funcs.Ask.pGetMeasFrame() == null) Funcs.Do.pAddMeasurePoint(); //add the new frame if it is not already present
                        }
                        else if (ActivePath == ePath.SwapSTL)
                            Funcs.Ask.pSetAdditionData(new ModelTree.DataHandling.EditorData.ElementAdditionData(ModelTree.DataHandling.eAddType.STLGeometry));
                    }
                }
            }

            //make sure the current progress through menu updates according to current path
            private void ResetMenuProgress()
            {
                // An empty list is left alone.
                if (MenuProgress.Count > 0)
                {
                    int _ChkID = MenuProgress.First(); //read the first one
                    // Each pass drops the newest entry; the loop relies on the active page's ID
                    // being somewhere in the list.
                    while (_ChkID != ActiveItem.ID) //seek until you find the item matching the current state
                    {
                        MenuProgress.RemoveAt(0);
                        _ChkID = MenuProgress.First();
                    }
                }
            }
            //returns whether any operation requests are seen to the UI
            private bool GetAnyVisible()
            {
                bool _Visible = false;
                if (SelectedNode != null)
                {
                    // A null or empty operation list counts as nothing visible, as does having no
                    // selected node.
                    _Visible =  (SelectedNode.OpAvailability != null && SelectedNode.OpAvailability.Count > 0);
                }
                return _Visible;
            }

            //returns whether specific requests are seen to the UI
            private bool GetVisibleByType(ModelTree.DataHandling.eNodeType iType)
            {
                // Maps node types to whether requests are shown for them: Tool and Stock depend on
                // Master privilege, and types not listed fall through to false.
                switch (iType) { 
                    case ModelTree.DataHandling.eNodeType.None:
                    case ModelTree.DataHandling.eNodeType.RelativeFixedJoint:
                    case ModelTree.DataHandling.eNodeType.FixedJoint:
                        return false;
                    case ModelTree.DataHandling.eNodeType.MachineRoot:
                    case ModelTree.DataHandling.eNodeType.SubTreeJoint:
                    case ModelTree.DataHandling.eNodeType.TranslationalJoint:
                    case ModelTree.DataHandling.eNodeType.RotationalJoint:
                    case ModelTree.DataHandling.eNodeType.RigidBodyLink:
                    case ModelTree.DataHandling.eNodeType.RigidBodyLinkNoSTL:
                    case ModelTree.DataHandling.eNodeType.STLGeometry:
                        return true;
                    case ModelTree.DataHandling.eNodeType.Tool:
                    case ModelTree.DataHandling.eNodeType.Stock:
                        return (Funcs.Ask.pGetPermissionLevel() >= UserPrivilege.Master);
                }
                return false;
            }
        #endregion

        //Discards the editor
        public void Dispose()
        {
            // Unsubscribing from the root walks the whole graph and resets each Subscribed flag,
            // so a later Subscribe can attach again.
            Unsubscribe(RootElement);
            UIControls.Clear();
            // Both navigation records are emptied so a rebuilt menu starts with no stale path or
            // page IDs.
            PathHistory.Clear();
            MenuProgress.Clear();
        }
    }
}
