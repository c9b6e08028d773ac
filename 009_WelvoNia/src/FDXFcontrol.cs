/*
 * Implements a touch-aware control that shows DXF drawings, with a status panel docked at the
 * bottom that holds a status label and a position, rotation and unit label. The constructor builds
 * that panel, loads each toolbar bitmap with its active variant, sets up the timers, points the
 * ready delegates at their Perform handlers and reads one machine parameter. The drawing area,
 * ClientSizeMain, is the control size less the optional fixed button bar and the status bar
 * height. The setters recompute it, and they rebuild the graph and repaint only once bAfterPaint
 * is set. Events use custom add/remove accessors over private delegate fields, and private Fire
 * helpers raise them only when someone has subscribed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using TelmeDor;
using static TelmeDor.DxfConverter;
using AlnoTo;

namespace WelvoNia
{
    public partial class FDXFcontrol : TouchEventControl

    {

        #region Private Declarations ####################################################
        private System.Drawing.StringFormat sf = new System.Drawing.StringFormat();

        /// <summary>
        /// Starts true and is cleared at the end of the constructor's setup, so DisposedForm
        /// reports true for an instance whose constructor has not got that far.
        /// </summary>
        private bool bDisposed = true;
        /// <summary>
        /// The extents start as NaN, and every comparison with NaN is false, so any code comparing
        /// against them has to treat the unset state on its own.
        /// </summary>
        private double maxX = double.NaN;
        private double minX = double.NaN;
        private double maxY = double.NaN;
        private double minY = double.NaN;

        #region Selected Color Properties
        private bool bSelChain = true;
        private bool bSelChainPoly = true;

        private bool bLastPolyBtn = false;

        /// <summary>
        /// Acts as a gate: EnabledClickRotation, VisibleFixButtonBar, VisibleStatusBar and
        /// VisibleFreehandMenu only apply layout or repaint when this is set, and otherwise just
        /// store their flag.
        /// </summary>
        private bool bAfterPaint = false;
        private bool bDrawFromList = false;
        private bool bWasShowChange = false;
        /// <summary>
        /// labelStatus_MouseDown clears both flags whenever it leaves one of the two work-point
        /// change modes.
        /// </summary>
        public bool DxfWPSet = false;
        public bool DxfWPSetArc = false;
        public bool TypeModeMill = true;
        public bool TypeNoZmove = true;

        /// <summary>
        /// The constructor sets both timers to 500 ms; timerZoom is explicitly disabled, and
        /// timerMain is not started there.
        /// </summary>
        private System.Windows.Forms.Timer timerMain = new System.Windows.Forms.Timer();
        private System.Windows.Forms.Timer timerZoom = new System.Windows.Forms.Timer();
        /// <summary>
        /// Each tool has a normal and an active bitmap, both taken from ResourceImage in the
        /// constructor and left null until then.
        /// </summary>
        private System.Drawing.Bitmap bmpZoom = null;
        private System.Drawing.Bitmap bmpZoomActive = null;
        private System.Drawing.Bitmap bmpMove = null;
        private System.Drawing.Bitmap bmpMoveActive = null;
        private System.Drawing.Bitmap bmpChange = null;
        private System.Drawing.Bitmap bmpChangeActive = null;
        private System.Drawing.Bitmap bmpChangeCircle = null;
        private System.Drawing.Bitmap bmpChangeCircleActive = null;
        private System.Drawing.Bitmap bmpChangeReset = null;
        private System.Drawing.Bitmap bmpChangeResetActive = null;
        private System.Drawing.Bitmap bmpHand = null;
        private System.Drawing.Bitmap bmpHandActive = null;
        private System.Drawing.Bitmap bmpHandCircle = null;
        private System.Drawing.Bitmap bmpHandCircleActive = null;
        private System.Drawing.Bitmap bmpHandPoints = null;
        private System.Drawing.Bitmap bmpHandPointsActive = null;
        private System.Drawing.Bitmap bmpSelChain = null;
        private System.Drawing.Bitmap bmpSelChainActive = null;
        private System.Drawing.Bitmap bmpSelMulti = null;
        private System.Drawing.Bitmap bmpSelMultiActive = null;
        private System.Drawing.Bitmap bmpSelCancel = null;
        private System.Drawing.Bitmap bmpSelCancelActive = null;
        private System.Drawing.Bitmap bmpSelDir = null;
        private System.Drawing.Bitmap bmpSelDirActive = null;
        private System.Drawing.Bitmap bmpSelNext = null;
        private System.Drawing.Bitmap bmpSelNextActive = null;
        private System.Drawing.Bitmap bmpSelPrev = null;
        private System.Drawing.Bitmap bmpSelPrevActive = null;
        private System.Drawing.Bitmap bmpSelWay = null;
        private System.Drawing.Bitmap bmpSelWayActive = null;
        private System.Drawing.Bitmap bmpFreeHand = null;
        private System.Drawing.Bitmap bmpFreeHandActive = null;
        /// <summary>
        /// Only one size is kept per tool; sizeSel comes from the chain-select bitmap and serves
        /// all selection bitmaps.
        /// </summary>
        private System.Drawing.Size sizeZoom;
        private System.Drawing.Size sizeMove;
        private System.Drawing.Size sizeChange;
        private System.Drawing.Size sizeChangeCircle;
        private System.Drawing.Size sizeChangeReset;
        private System.Drawing.Size sizeHand;
        private System.Drawing.Size sizeHandCircle;
        private System.Drawing.Size sizeHandPoints;
        private System.Drawing.Size sizeSel;
        private System.Drawing.Size sizeFreeHand;

        /// <summary>
        /// SetColors updates brushBack and penBorder after the constructor has created them.
        /// </summary>
        private System.Drawing.SolidBrush brushBack = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
        private System.Drawing.SolidBrush brushRed = new System.Drawing.SolidBrush(System.Drawing.Color.Red);
        private System.Drawing.SolidBrush brushSel = new System.Drawing.SolidBrush(System.Drawing.Color.Magenta);
        private System.Drawing.Pen penBorder = new System.Drawing.Pen(System.Drawing.Color.Gray);
        private System.Drawing.Pen penCross = new System.Drawing.Pen(System.Drawing.SystemColors.ControlDarkDark, 1);

        /// <summary>
        /// Base unit of the fixed button bar. With 32, topFix is 32/4 = 8, and topFixHeight is 32 +
        /// 10 + (10 - 8) = 44 in integer arithmetic.
        /// </summary>
        private int widthZ = 32;

        /// <summary>
        /// Each gets a color key from the top-left pixel of bmpZoom or bmpFreeHand, so that pixel's
        /// color is drawn transparent with these attributes.
        /// </summary>
        private System.Drawing.Imaging.ImageAttributes imageAttrZ = new System.Drawing.Imaging.ImageAttributes();
        private System.Drawing.Imaging.ImageAttributes imageAttrZ1 = new System.Drawing.Imaging.ImageAttributes();

        private int foundIndex = -1;
        private double fZoom = (double)1;

        /// <summary>
        /// Current interaction mode; it starts at Select, and clicking the status label returns it
        /// to Select.
        /// </summary>
        private SelectTypeProperty typeMod = SelectTypeProperty.Select;
        private SelectTypeProperty typeModDown;

        private bool bDown = false;
        private bool bDownMouse = false;
        private bool bEnSelAll = false;
        private bool bEnChange = false;
        private bool bDrawChange = false;
        private bool bDrawChangeLast = false;
        private bool bTipTextAppeared = false;

        private System.Drawing.SolidBrush myGridText;
        private System.Drawing.Font fontGrid;
        private System.Drawing.Pen gridPen;
        private DoublePoint OrigoChange;
        private int stX;
        private int stY;
        private int stendX;
        private int stendY;
        private double dsX;
        private double dsY;
        private System.Drawing.Point pointerSave;
        private System.Drawing.Size sizeSave;
        private int topFix;
        private int topFixHeight;
        private System.Drawing.Point ptStart;
        private System.Drawing.Point ptAct;
        private bool bCtrl;
        private long lStartOpen;
        private double transX1;
        private double transY1;
        /// <summary>
        /// Bit flags for frozen axes: value 1 is X and value 2 is Y. GetPosStopX/Y read them,
        /// LabelPosStatus_MouseClick toggles them and LabelPosStatus_Paint highlights them.
        /// </summary>
        private ushort posStop;
        /// <summary>
        /// Graphics of labelPosStatus used for text measuring; CalcPosLabelWidth disposes any
        /// previous one before creating a new one.
        /// </summary>
        private System.Drawing.Graphics grPos;
        /// <summary>
        /// Set by GetNCParamValue from the bit with value 4 of the machine parameter it reads.
        /// </summary>
        private bool bCCabsValue;
        private int saveZCenterX;
        private int saveZCenterY;
        private System.IO.FileInfo DXFfile;
        private bool bDxfMultiSel;
        private bool bStartClick;
        private bool bStartDxf;
        private IEnumerator<KeyValuePair<string, LayerProperties>> EnumLayerList;
        private bool GraphObjectListOk;
        private System.Drawing.Bitmap bitmapBuffer0;
        private System.Drawing.Graphics graphicsBuffer0;
        private System.Threading.Thread tDxfTextGraph;
        private FDxfTextGraph fDxfTextGraph;
        /// <summary>
        /// Size of the drawing area: the control size less topFixHeight when the fixed bar shows,
        /// and less the status bar height.
        /// </summary>
        internal System.Drawing.Size ClientSizeMain;
        private FDxfLoad fDxfLoad;
        private System.Threading.Thread tDxfLoad;
        private bool bStopUnderResizing;
        private bool bFixButtonBar;
        private bool bVisFreehand;
        private bool bCuttingMode;
        private System.ComponentModel.IContainer components;

        private List<Point> mousePoint = new List<Point>();
        private int[] MinMax = new int[4];

        private System.Windows.Forms.Panel panelStatus = new System.Windows.Forms.Panel();
        private System.Windows.Forms.Label labelStatus = new System.Windows.Forms.Label();
        private System.Windows.Forms.Label labelPosStatus = new System.Windows.Forms.Label();

        private int incSys = 3;
        internal string strAx1 = "X";
        internal string strAx2 = "Y";
        internal double ddiam1 = 1.0;
        internal double ddiam2 = 1.0;
        /// <summary>
        /// Status bar height taken off ClientSizeMain; the constructor sets it to 22 while the
        /// status bar is visible.
        /// </summary>
        private int iHeightStBar = 20;
        /// <summary>
        /// These widths are defaults until CalcPosLabelWidth measures them with the label font. The
        /// click and paint code measures from the label's right edge.
        /// </summary>
        private float iWidthNr = 10f;
        private float iWidthUnit = 30f;
        private float iWidthAngleUnit = 60f;
        /// <summary>
        /// The constructor replaces this with the localized ready text, and labelStatus gets it
        /// back when a work-point mode ends.
        /// </summary>
        private String strReady = "Ready";
        private String strPosStatus = "";
        private bool bUnitMM = true;
        private System.Text.Encoding ActualDxfEncoding = Config.EncodingDefault;

        private double dDefScale = 1.0;
        /// <summary>
        /// In the work-point modes these are the two rightmost zones of the position label. Example
        /// with width 200: a click at X=185 gives 15 &lt; 30 and toggles X, and X=150 gives 50,
        /// within 30..60, and toggles Y.
        /// </summary>
        private int iWidthPos1 = 30;
        private int iWidthPos2 = 30;

        private double minTolAngleStep = 0.1;
        private double minToleranceValue = 0.0001;
        #endregion Selected Color Properties

        private bool bfirstzoom = true;
        /// <summary>
        /// labelStatus_MouseDown clears this when it ends a work-point mode. A position-label click
        /// in ChangeWP sets it again and shows the first-point prompt.
        /// </summary>
        private bool FirstClickToWP = true;
        private bool bChangeWProt = true;
        #endregion Private Declarations #################################################

        #region Public Declarations #####################################################
        private int iLastFound = -1;

        /// <summary>
        /// Keyed and sorted by layer name; LayerListCount and LayerList_IndexOfKey tolerate it
        /// being null.
        /// </summary>
        internal SortedList<string, LayerProperties> LayerList
            = new SortedList<string, LayerProperties>();

        private bool bEnabledClickRotation = true;
        private bool bVisGridLines = true;
        private bool bStatusBar = true;
        private bool bVisItemCount = true;
        private bool bVisSelChange = true;




        private DxfConverterVersion bdxfVersion = DxfConverterVersion.DxfConverterVersionDr;
        private DiamProperty iIndexDiam = DiamProperty.None;
        private PlaneProperty iIndexPlane = PlaneProperty.None;


        public string GetTextOffsetI = "";
        public string GetTextOffsetII = "";
        public string GetTextScaleI = "";
        public string GetTextScaleII = "";
        public string GetTextRotate = "";

        public bool GetCheckedMirror;
        public ValuesOfToolsStruckt ValueDefTool;

        #endregion Public Declarations ##################################################

        public List<List<ValuesOfToolsStruckt>> ValuesOfTools = new List<List<ValuesOfToolsStruckt>>();

        public bool DisposedForm { get { return bDisposed; } }


        /// <summary>
        /// Each getter tests a single bit of posStop, so the two axes freeze independently.
        /// </summary>
        public bool GetPosStopX() { return (posStop & 1) != 0; }
        public bool GetPosStopY() { return (posStop & 2) != 0; }

        /// <summary>
        /// Gives 0 instead of throwing while no layer list exists.
        /// </summary>
        public int LayerListCount
        {
            get
            {
                if(LayerList == null)
                    return 0;
                else
                    return LayerList.Count;
            }
        }

        /// <summary>
        /// Gives -1 when the list is null, and SortedList.IndexOfKey also gives -1 for a name that
        /// is not in it.
        /// </summary>
        public int LayerList_IndexOfKey(string LayerName)
        {
            if(LayerList == null)
                return -1;
            else
                return LayerList.IndexOfKey(LayerName);
        }

        public SortedList<string, LayerProperties> GetLayerList
        {
            get { return LayerList; }
        }

        public bool GetGraphObjectListOk
        {
            get { return GraphObjectListOk; }
        }

        /// <summary>
        /// Only a change counts: switching back to false rebuilds the graph list, while switching
        /// to true just stores the flag.
        /// </summary>
        public bool StopDrawingUnderResizing
        {
            get { return bStopUnderResizing; }
            set
            {
                if(bStopUnderResizing != value) {
                    bStopUnderResizing = value;
                    if(!bStopUnderResizing)
                        CalcGraphObjectListOnlyGraph();
                }
            }
        }

        #region EventMenuEnabledCheckedChange Event

        private EventMenuEnabledCheckedChangeDelegate _eMenuEnCheck;

        /// <summary>
        /// The custom accessors combine handlers into the private delegate that
        /// EnabledCheckedChangeFire invokes.
        /// </summary>
        public event EventMenuEnabledCheckedChangeDelegate EventMenuEnabledCheckedChange
        {
            add { _eMenuEnCheck += value; }
            remove { _eMenuEnCheck -= value; }
        }

        /// <summary>
        /// Raises the menu event only when at least one handler is attached, and passes the
        /// arguments unchanged.
        /// </summary>
        private void EnabledCheckedChangeFire(bool EnabledChange,
            int miItemIndex, bool set)
        {
            if(_eMenuEnCheck != null)
                _eMenuEnCheck(EnabledChange, miItemIndex, set);
        }

        /// <summary>
        /// The position label's Enabled follows this only after the first paint; before that the
        /// constructor copies the field once.
        /// </summary>
        public bool EnabledClickRotation
        {
            get { return bEnabledClickRotation; }
            set
            {
                if(bEnabledClickRotation != value) {
                    bEnabledClickRotation = value;
                    if(bAfterPaint && labelPosStatus != null) {
                        labelPosStatus.Enabled = bEnabledClickRotation;
                    }
                }
            }
        }
        #endregion EventMenuEnabledCheckedChange Event

        #region EventLoadDxfFile Event


        private EventLoadDxfFileDelegate _eLoadDxf;

        public event EventLoadDxfFileDelegate EventLoadDxfFile
        {
            add { _eLoadDxf += value; }
            remove { _eLoadDxf -= value; }
        }

        /// <summary>
        /// Appends this control as the last argument so that handlers can tell which control is
        /// loading.
        /// </summary>
        private void EventLoadDxfFileFire(ChangeIndex LoadIndex, bool LoadStart, bool Finished)
        {
            if(_eLoadDxf != null)
                _eLoadDxf(LoadIndex, LoadStart, Finished, this);
        }
        #endregion EventLoadDxfFile Event

        #region EventPositionFreezing Event

        private System.EventHandler _eZP;
        /// <summary>
        /// Whether the mode was one of the two work-point change modes when
        /// EventPositionFreezingFire last checked it.
        /// </summary>
        private bool lastZPstate;
        private System.EventHandler _eZPstop;

        public event System.EventHandler EventZeroPointChange
        {
            add { _eZP += value; }
            remove { _eZP -= value; }
        }

        public event System.EventHandler EventPositionFreezing
        {
            add { _eZPstop += value; }
            remove { _eZPstop -= value; }
        }

        /// <summary>
        /// With bchangeWas false, the event fires only if the work-point mode state flipped since
        /// the last check. For example, going from ChangeWP to Select fires once, and a second call
        /// fires nothing. With true, it fires at once and leaves lastZPstate as it was.
        /// </summary>
        private void EventPositionFreezingFire(bool bchangeWas)
        {
            if(!bchangeWas) {
                bool t = (typeMod == SelectTypeProperty.ChangeWP ||
                    typeMod == SelectTypeProperty.ChangeCircleWP);
                bchangeWas = (t != lastZPstate);
                lastZPstate = t;
            }

            if(bchangeWas && _eZPstop != null)
                _eZPstop(this, new EventArgs());
        }
        #endregion EventPositionFreezing Event

        #region EventTextGraphReady Event


        private EventTextGraphReadyDelegate _eGraphReady;

        public event EventTextGraphReadyDelegate EventTextGraphReady
        {
            add { _eGraphReady += value; }
            remove { _eGraphReady -= value; }
        }

        private void EventTextGraphReadyFire(bool Finished, List<string> iProgramList)
        {
            if(_eGraphReady != null)
                _eGraphReady(Finished, iProgramList, this);
        }
        #endregion EventTextGraphReady Event

        #region EventTextGraphSelectReady Event


        private EventTextGraphSelectReadyDelegate _eGraphSelReady;

        public event EventTextGraphSelectReadyDelegate EventTextGraphSelectReady
        {
            add { _eGraphSelReady += value; }
            remove { _eGraphSelReady -= value; }
        }

        /// <summary>
        /// Unlike EventTextGraphReady, this event passes the control as its first argument, ahead
        /// of the lists.
        /// </summary>
        private void EventTextGraphSelectReadyFire(bool Finished, List<string> iProgramList,
            List<GraphObject> iSelectList, List<int> iIndexList)
        {
            if(_eGraphSelReady != null)
                _eGraphSelReady(this, Finished, iProgramList, iSelectList, iIndexList);
        }
        #endregion EventTextGraphSelectReady Event

        #region TextGraphReady Event

        /// <summary>
        /// A public field that the constructor points at PerformTextGraphReady; callers may assign
        /// another delegate.
        /// </summary>
        public FDxfTextGraphReadyDelegate TextGraphReady;
        #endregion TextGraphReady Event

        #region LoadReady Event

        public FDxfLoadReadyDelegate LoadReady;
        #endregion LoadReady Event

        /// <summary>
        /// The workers hand their results (LoadReady, TextGraphReady) to the window thread: through this control,
        /// or while it has no window yet (hidden in its screen) through its first parent that has one.
        /// </summary>
        internal object InvokeReady(Delegate method, params object[] args)
        {
            // Climbs the parent chain until it finds a control with a handle. If none has one, it
            // uses the topmost control it reached.
            Control marshal = this;
            while (!marshal.IsHandleCreated && marshal.Parent != null)
                marshal = marshal.Parent;
            // Control.Invoke runs the delegate on the window thread and blocks the worker until it
            // returns, then hands back its result.
            return marshal.Invoke(method, args);
        }

        #region EventClickFinished Event

        /// <summary>
        /// The constructor assigns PerformClickFinished; as a plain field it can be replaced or
        /// invoked from outside.
        /// </summary>
        public ClickFinishedDelegate ClickFinished;
        #endregion EventClickFinished Event

        #region EventClickDxfItems Event


        private EventClickDxfItemsDelegate _eClickDxf;

        public event EventClickDxfItemsDelegate EventClickDxfItems
        {
            add { _eClickDxf += value; }
            remove { _eClickDxf -= value; }
        }
        #endregion EventClickDxfItems Event

        #region EventDxfRotationChange Event

        private System.EventHandler _eRotChange;

        public event System.EventHandler EventDxfRotationChange
        {
            add { _eRotChange += value; }
            remove { _eRotChange -= value; }
        }

        private void EventDxfRotationChangeFire()
        {
            if(_eRotChange != null)
                _eRotChange(this, new EventArgs());
        }
        #endregion EventDxfRotationChange

        #region EventAddNewDxfPoint Event


        private EventAddNewDxfPointDelegate _eNewPoint;

        public event EventAddNewDxfPointDelegate EventAddNewDxfPoint
        {
            add { _eNewPoint += value; }
            remove { _eNewPoint -= value; }
        }
        #endregion EventAddNewDxfPoint Event

        /// <summary>
        /// False when no text graph object exists or its WorkRun flag is false, and true only while
        /// that work runs.
        /// </summary>
        public bool GetGraphWorkRun
        {
            get {
                bool val = true;
                if(fDxfTextGraph == null || fDxfTextGraph.WorkRun == false)
                    val = false;
                return val;
            }
        }

        /// <summary>
        /// Repaints only on an actual change, so setting the same value twice costs nothing.
        /// </summary>
        public bool VisibleItemCount
        {
            set
            {
                if(bVisItemCount != value) {
                    bVisItemCount = value;
                    this.Invalidate();
                }
            }
        }


        public bool VisibleSelectChange
        {
            set
            {
                if(bVisSelChange != value) {
                    bVisSelChange = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// The range check looks at the current mode, not the new value. If the current mode lies
        /// outside Select..FreeHand, the mode becomes Select; otherwise it takes the value.
        /// </summary>
        public SelectTypeProperty SetSelectChangeDefault
        {
            set
            {
                if(typeMod != value) {
                    if(typeMod < SelectTypeProperty.Select || typeMod > SelectTypeProperty.FreeHand) {
                        typeMod = SelectTypeProperty.Select;
                    } else {
                        typeMod = value;
                    }
                    if(bVisSelChange)
                        this.Invalidate();
                }
            }
        }

        /// <summary>
        /// With widthZ 32 this is 32*17 + 64/3 + 32 = 544 + 21 + 32 = 597 pixels.
        /// </summary>
        public int GetFixButtonBarMaxWidth
        {
            get { return widthZ * 17 + widthZ * 2 / 3 + widthZ; }
        }

        /// <summary>
        /// The fixed bar takes room only when the selection change buttons are visible too.
        /// Example: for an 800x600 control with a 22-pixel status bar, ClientSizeMain becomes
        /// 800x534, that is 600 - 44 - 22.
        /// </summary>
        public bool VisibleFixButtonBar
        {
            get { return bFixButtonBar; }
            set
            {
                if(bFixButtonBar != value) {
                    bFixButtonBar = value;
                    // Any change mark in progress is dropped, because the drawing area is about to
                    // move.
                    bDrawChange = false;

                    if(bStatusBar)
                        iHeightStBar = labelStatus.Height;
                    else
                        iHeightStBar = 0;

                    if(bFixButtonBar && bVisSelChange) {
                        topFix = widthZ / 4;
                        topFixHeight = widthZ + widthZ / 3 +
                              (widthZ / 3 - widthZ / 4);
                        ClientSizeMain.Width = this.Width;
                        ClientSizeMain.Height = this.Height - topFixHeight
                           - iHeightStBar;
                    } else {
                        topFix = 0;
                        topFixHeight = 0;
                        ClientSizeMain = this.Size;
                        if(iHeightStBar > 0)
                            ClientSizeMain.Height -= iHeightStBar;
                    }
                    // Before the first paint only the sizes are stored, and the graph is rebuilt
                    // later.
                    if(bAfterPaint) {
                        CalcGraphObjectListOnlyGraph();
                        this.Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Before the first paint only the flag changes. Afterwards the panel is shown or hidden
        /// and the drawing area recomputed, with 20 pixels used when labelStatus is null.
        /// </summary>
        public bool VisibleStatusBar
        {
            get { return bStatusBar; }
            set
            {
                if(bStatusBar != value) {
                    bStatusBar = value;
                    if(bAfterPaint) {
                        int iH = 0;
                        if(bStatusBar) {
                            if(labelStatus != null)
                                iH = labelStatus.Height;
                            else
                                iH = 20;
                        }

                        panelStatus.Visible = bStatusBar;

                        if(bFixButtonBar && bVisSelChange) {
                            topFix = widthZ / 4;
                            topFixHeight = widthZ + widthZ / 3 +
                                  (widthZ / 3 - widthZ / 4);
                            ClientSizeMain.Width = this.Width;
                            ClientSizeMain.Height = this.Height - topFixHeight - iH;
                        } else {
                            topFix = 0;
                            topFixHeight = 0;
                            ClientSizeMain = this.Size;
                            if(iH > 0)
                                ClientSizeMain.Height -= iH;
                        }
                        CalcGraphObjectListOnlyGraph();
                        this.Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the other setters it stores without a change check, and it uses Refresh, which
        /// repaints at once.
        /// </summary>
        public bool VisibleFreehandMenu
        {
            get { return bVisFreehand; }
            set
            {
                bVisFreehand = value;
                if(bAfterPaint) {
                    this.Refresh();
                }
            }
        }

        /// <summary>
        /// The value reaches the text graph only while its work is not running; otherwise only the
        /// local field changes.
        /// </summary>
        public bool VisibleGridLines
        {
            get { return bVisGridLines; }
            set
            {
                bVisGridLines = value;
                if(fDxfTextGraph != null && fDxfTextGraph.WorkRun == false)
                    fDxfTextGraph.VisibleGridLines = value;
            }
        }

        /// <summary>
        /// Reads and writes DrawHatch on FDxfTextGraph directly and starts no repaint here.
        /// </summary>
        public bool VisibleHatch
        {
            get { return FDxfTextGraph.DrawHatch; }
            set
            {
               FDxfTextGraph.DrawHatch = value;
            }
        }

        /// <summary>
        /// Returns a new value on each call, built with the arguments true and false.
        /// </summary>
        public static ValuesOfToolsStruckt GetDefaultValue()
        {
            return new ValuesOfToolsStruckt(true, false);
        }

        #region Paint
        #region Constructor and Destructor
        public FDXFcontrol() {
            InitializeComponent();

            // Double buffering draws each frame off screen first, which avoids flicker while the
            // drawing repaints.
            this.DoubleBuffered = true;

            bDisposed = false;

            FDXFConvert_Language.Culture = TelmeDor.Language.Culture;

            // Scales the panel height only when ScaleDPI is below 1. For example, 0.75 gives 16.5,
            // which Convert.ToInt32 rounds to the even value 16.
            if(Config.ScaleDPI < 1f)
                panelStatus.Height = Convert.ToInt32(22f * Config.ScaleDPI);
            else
                panelStatus.Height = 22;

            panelStatus.Dock = DockStyle.Bottom;
            panelStatus.Visible = bStatusBar;
            this.Controls.Add(panelStatus);

            // The resize handler places the position label at the right end each time the panel
            // changes size.
            panelStatus.Resize += new EventHandler(this.PanelStatus_Resize);

            labelStatus.Height = panelStatus.Height;
            // These bounds are only a start, because docking to the bottom then sets the width
            // from the panel.
            labelStatus.Bounds = new Rectangle(0, 0,
                this.Width, panelStatus.Height);
            labelStatus.Dock = DockStyle.Bottom;
            strReady = FDXFConvert_Language.TextReady;
            labelStatus.Text = strReady;
            labelStatus.Visible = true;
            panelStatus.Controls.Add(labelStatus);

            labelPosStatus.Height = panelStatus.Height;
            labelPosStatus.Bounds = new Rectangle(this.Width / 2, 0,
                this.Width / 2, panelStatus.Height);

            // Initial text that shows until the real position is written into the label.
            labelPosStatus.Text = "X0.0 Y0.0 |  0°  |  mm  ";
            
            labelPosStatus.TextAlign = ContentAlignment.MiddleRight;
            labelPosStatus.Visible = true;
            labelPosStatus.Enabled = bEnabledClickRotation;
            panelStatus.Controls.Add(labelPosStatus);
            // Brought in front so it stays on top of the full-width status label docked beneath
            // it.
            labelPosStatus.BringToFront();

            // Measures the digit, unit and angle widths once, so the click zones have real values
            // before the first resize.
            CalcPosLabelWidth();

            labelStatus.MouseDown += new MouseEventHandler(this.labelStatus_MouseDown);
            labelPosStatus.MouseClick += new MouseEventHandler(this.LabelPosStatus_MouseClick);
            labelPosStatus.FontChanged += new EventHandler(this.LabelPosStatus_FontChanged);

            labelPosStatus.Paint += new PaintEventHandler(this.LabelPosStatus_Paint);

            if(bStatusBar)
                iHeightStBar = 22;

            // bFixButtonBar is still false at this point, so ClientSizeMain starts as the full
            // control size less the status height.
            if(bFixButtonBar && bVisSelChange) {
                topFix = widthZ / 4;
                topFixHeight = widthZ + widthZ / 3 +
                      (widthZ / 3 - widthZ / 4);
                ClientSizeMain.Width = this.Width;
                ClientSizeMain.Height = this.Height - topFixHeight;
            } else {
                ClientSizeMain = this.Size;
            }
            ClientSizeMain.Height -= iHeightStBar;

            timerZoom.Enabled = false;
            timerZoom.Interval = 500;
            timerZoom.Tick += new EventHandler(this.timerZoom_Tick);

            // Each size is read from the bitmap just loaded, so a resource must not be null at
            // this point.
            bmpZoom = ResourceImage.zoom;
            sizeZoom = bmpZoom.Size;
            bmpMove = ResourceImage.move;
            sizeMove = bmpMove.Size;
            bmpChange = ResourceImage.change;
            sizeChange = bmpChange.Size;
            bmpChangeCircle = ResourceImage.changeCircle;
            sizeChangeCircle = bmpChangeCircle.Size;
            bmpChangeReset = ResourceImage.changeReset;
            sizeChangeReset = bmpChangeReset.Size;
            bmpHand = ResourceImage.hand;
            sizeHand = bmpHand.Size;
            bmpHandCircle = ResourceImage.handCircle;
            sizeHandCircle = bmpHandCircle.Size;
            bmpHandPoints = ResourceImage.handPoints;
            sizeHandPoints = bmpHandPoints.Size;
            bmpSelChain = ResourceImage.selchain;
            sizeSel = bmpSelChain.Size;
            bmpSelMulti = ResourceImage.selmulti;
            bmpSelNext = ResourceImage.selnext;
            bmpSelPrev = ResourceImage.selprev;
            bmpSelCancel = ResourceImage.OLD_selcancel;
            bmpSelDir = ResourceImage.seldir;
            bmpSelWay = ResourceImage.selway;
            // The free-hand active bitmap is the same image as the normal one, so that button
            // looks the same in both states.
            bmpFreeHand = ResourceImage.OLD_freehand;

            bmpZoomActive = ResourceImage.zoom_active;
            bmpMoveActive = ResourceImage.move_active;
            bmpChangeActive = ResourceImage.change_active;
            bmpChangeCircleActive = ResourceImage.changeCircle_active;
            bmpChangeResetActive = ResourceImage.changeReset_active;
            bmpHandActive = ResourceImage.hand_active;
            bmpHandCircleActive = ResourceImage.handCircle_active;
            bmpHandPointsActive = ResourceImage.handPoints_active;
            bmpSelChainActive = ResourceImage.selchain_active;
            bmpSelMultiActive = ResourceImage.selmulti_active;
            bmpSelDirActive = ResourceImage.seldir_active;
            bmpSelNextActive = ResourceImage.selnext_active;
            bmpSelPrevActive = ResourceImage.selprev_active;
            bmpSelWayActive = ResourceImage.selway_active;
            bmpFreeHandActive = ResourceImage.OLD_freehand;
            sizeFreeHand = bmpFreeHand.Size;

            // Uses the top-left pixel as the transparent color. Any failure here is ignored, which
            // leaves the attributes without a color key.
            try {
                Color keycolor = bmpZoom.GetPixel(0, 0);
                imageAttrZ.SetColorKey(keycolor, keycolor);
                keycolor = bmpFreeHand.GetPixel(0, 0);
                imageAttrZ1.SetColorKey(keycolor, keycolor);
            } catch {
            }

            timerMain.Interval = 500;
            timerMain.Tick += new EventHandler(this.timerMain_Tick);

            // Bind the ready and click delegates to this instance's handlers.
            TextGraphReady = new FDxfTextGraphReadyDelegate(this.PerformTextGraphReady);
            LoadReady = new FDxfLoadReadyDelegate(this.PerformLoadReady);
            ClickFinished = new ClickFinishedDelegate(this.PerformClickFinished);

            // Grid pen, brush and font are created only when GridLinesDrawAfterPaint is true, and
            // otherwise stay null.
            if(GridLinesDrawAfterPaint) {
                gridPen = new Pen(SystemColors.Control);
                myGridText = new SolidBrush(SystemColors.WindowText);
                fontGrid = new Font("Arial", 8, FontStyle.Regular);
            }

            GetNCParamValue(0);
        }

        /// <summary>
        /// Returns without change when the channel is out of range or unused. When the read reports
        /// success (&gt;= 0), it sets bCCabsValue from the bit with value 4, and any exception
        /// leaves the earlier value in place.
        /// </summary>
        public void GetNCParamValue(uint channel = 0)
        {
            try
            {
                long param = 0L;
                TypeCode vtype = TypeCode.Empty;
                if (channel >= AlnoTo.Parameters.Params.Channel.Length || !AlnoTo.Parameters.Params.Channel[(int)channel].Used)
                    return;

                if (AlnoTo.Direct.Parameters.Params.GetInt64(1337, channel,
                        AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref param, ref vtype) >= 0)
                {
                    bCCabsValue = ((param & 4L) != 0);
                }
            }
            catch(System.Exception)
            {
            }
        }

        #endregion Constructor and Destructor
        #region Paint Functions
        /// <summary>
        /// Clicking the status text ends any mode and returns to Select. Leaving a work-point mode
        /// also clears the work-point flags and restores the ready text, and the freezing event
        /// fires only if that state flipped.
        /// </summary>
        void labelStatus_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            typeModDown = SelectTypeProperty.None;

            if(typeMod != SelectTypeProperty.Select) {
                if(typeMod == SelectTypeProperty.ChangeWP ||
                  typeMod == SelectTypeProperty.ChangeCircleWP) {
                    typeMod = SelectTypeProperty.Select;
                    DxfWPSet = false;
                    DxfWPSetArc = false;
                    FirstClickToWP = false;
                    labelStatus.Text = strReady;
                }
                typeMod = SelectTypeProperty.Select;
                this.Invalidate();
                EventPositionFreezingFire(false);
            }
        }

        /// <summary>
        /// Hit testing measures ix from the label's right edge. Outside the work-point modes, the
        /// angle zone rotates the drawing by 90 degrees: left click adds 90 and right click
        /// subtracts it. For example, right click at 0 gives 270, and left click at 270 gives 360,
        /// which wraps to 0.
        /// </summary>
        void LabelPosStatus_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int ix = labelPosStatus.Width - e.X;

            if((typeMod < SelectTypeProperty.ChangeWP) ||
              (typeMod > SelectTypeProperty.ChangeWPback)) {
                if(ix < iWidthAngleUnit) {
                    if(fDxfTextGraph == null)
                        return;
                    try {
                        if(bEnabledClickRotation && ix > iWidthUnit) {
                            double d = fDxfTextGraph.RotationValue;
                            if(e.Button == System.Windows.Forms.MouseButtons.Right) {
                                if(d == 0.0)
                                    fDxfTextGraph.RotationValue = 270.0;
                                else
                                    fDxfTextGraph.RotationValue -= 90.0;
                            } else
                                fDxfTextGraph.RotationValue += 90.0;

                            if(fDxfTextGraph.RotationValue >= 360.0 ||
                              fDxfTextGraph.RotationValue <= -360.0)
                                fDxfTextGraph.RotationValue = 0.0;

                            // Only a real change of rotation fires the event, refreshes the label
                            // and rebuilds the graph list, and exceptions in this path are
                            // ignored.
                            if(d != fDxfTextGraph.RotationValue) {
                                EventDxfRotationChangeFire();
                                LabelPosStatusRefresh(false);
                                CalcGraphObjectList(true, true, false);
                            }
                        }
                    } catch {
                    }
                }
            } else {
                // Clicks left of the label start give a negative ix and do nothing. In ChangeWP a
                // toggle also restarts the point entry with the first-point prompt.
                if(ix >= 0) {
                    if(ix < iWidthPos2) {
                        if(typeMod == SelectTypeProperty.ChangeWP && !FirstClickToWP) {
                            FirstClickToWP = true;
                            labelStatus.Text = FDXFConvert_Language.TextFirstPoint;
                            this.Invalidate();
                        }
                        // Masking with 6 clears X and keeps the other bits, and masking with 5
                        // does the same for Y.
                        if((posStop & 1) != 0)
                            posStop &= 6;
                        else
                            posStop |= 1;
                        EventPositionFreezingFire(true);
                        labelPosStatus.Invalidate();
                    } else if(ix < (iWidthPos1 + iWidthPos2)) {
                        if(typeMod == SelectTypeProperty.ChangeWP && !FirstClickToWP) {
                            FirstClickToWP = true;
                            labelStatus.Text = FDXFConvert_Language.TextFirstPoint;
                            this.Invalidate();
                        }
                        if((posStop & 2) == 2)
                            posStop &= 5;
                        else
                            posStop |= 2;
                        EventPositionFreezingFire(true);
                        labelPosStatus.Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Forwards the mode to the text graph only when one exists; otherwise it only stores the
        /// flag.
        /// </summary>
        public bool CuttingModeEnabled
        {
            set
            {
                if(bCuttingMode != value) {
                    bCuttingMode = value;
                    if(fDxfTextGraph != null)
                        fDxfTextGraph.CuttingMode = bCuttingMode;
                }
            }
        }

        /// <summary>
        /// Measures a digit, the unit segment and the rotation plus unit segment with the label
        /// font. It recreates its Graphics on each call and ignores failures, so the previous
        /// widths stay.
        /// </summary>
        private void CalcPosLabelWidth()
        {
            try {
                if(grPos != null)
                    grPos.Dispose();
                grPos = labelPosStatus.CreateGraphics();
                iWidthNr = grPos.MeasureString("0", labelPosStatus.Font).Width;

                String s = " | ";
                if(fDxfTextGraph != null)
                    this.bUnitMM = fDxfTextGraph.GetVersionMmInfo;

                if(bUnitMM) {
                    s = s + " " + CommonText.TextUnitMm + "  ";
                } else {
                    s += CommonText.TextUnitInch;
                }
                iWidthUnit = grPos.MeasureString(s, labelPosStatus.Font).Width;

                // A non-zero rotation is written out, so for 90 the text is "| 90°" followed by
                // the unit segment. Otherwise a fixed placeholder of the same form is measured.
                if(fDxfTextGraph != null && fDxfTextGraph.RotationValue != 0.0)
                    s = "| " + fDxfTextGraph.RotationValue + "°" + s;
                else
                    s = "|   0°  " + s;

                iWidthAngleUnit = grPos.MeasureString(s, labelPosStatus.Font).Width;

            } catch {
            }
        }

        /// <summary>
        /// In the work-point modes, paints a yellow band behind each frozen axis zone, reaching 2
        /// pixels further left than the zone itself.
        /// </summary>
        private void LabelPosStatus_Paint(object sender,
           System.Windows.Forms.PaintEventArgs e)
        {
            if((typeMod >= SelectTypeProperty.ChangeWP) &&
              (typeMod <= SelectTypeProperty.ChangeWPback)) {
                if((posStop & 1) != 0)
                    e.Graphics.FillRectangle(Brushes.Yellow,
                          new RectangleF(labelPosStatus.Width - iWidthPos2 - 2,
                               0,
                               iWidthPos2 + 2,
                               labelPosStatus.Height));
                if((posStop & 2) != 0)
                    e.Graphics.FillRectangle(Brushes.Yellow,
                          new RectangleF(labelPosStatus.Width - iWidthPos1 - iWidthPos2 - 2,
                               0,
                               iWidthPos1 + 2,
                               labelPosStatus.Height));
            }
        }

        private void LabelPosStatus_FontChanged(object sender,
           System.EventArgs e)
        {
            CalcPosLabelWidth();
        }

        /// <summary>
        /// The position label takes half the control width, capped at 20 digit widths, and sits at
        /// the right end. For example, width 800 with 7-pixel digits gives min(400, 140) = 140.
        /// </summary>
        private void PanelStatus_Resize(object sender, System.EventArgs e)
        {
            try {
                if(bStatusBar)
                    iHeightStBar = labelStatus.Height;

                int iW = this.Width / 2;

                if(iW > (iWidthNr * 20)) {
                    iW = Convert.ToInt32(iWidthNr * 20);
                }
                labelPosStatus.Bounds = new Rectangle(this.Width - iW, 0,
                    iW, 22);
            } catch { }
        }

        public DxfConverterVersion SettingsDxfConverterVersion
        {
            get { return bdxfVersion; }
            set { bdxfVersion = value; }
        }

        /// <summary>
        /// If brushBack is null, only BackColor and ForeColor change, and the brush and border pen
        /// are left as they are.
        /// </summary>
        public void SetColors(Color cback, Color cfore, Color cborder)
        {
            this.BackColor = cback;
            this.ForeColor = cfore;
            if(brushBack == null)
                return;
            brushBack.Color = cback;
            penBorder.Color = cborder;
        }

        /// <summary>
        /// Forwards to the four-argument overload with -1 as the last argument.
        /// </summary>
        public void SetMillLatheType(bool bLathe, PlaneProperty iPlane,
           DiamProperty iDiam)
        {
            SetMillLatheType(bLathe, iPlane, iDiam, -1);
        }
        #endregion Paint Functions
        #endregion Paint
    }
}
