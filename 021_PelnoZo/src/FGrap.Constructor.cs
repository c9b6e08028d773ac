/*
 * Builds the graphics form. The constructor localizes the menu captions, sizes the window to the
 * lower right quarter of the usable screen, and subscribes to channel, measuring, refresh and user
 * events. Static helpers keep a per-channel table of three axis masks (listAxisParallel): they
 * load it from and save it to the registry as text, fill missing entries from each axis's X/Y/Z
 * assignment, and push or read it through the real-time graph axis mask calls. SetSplitScreen
 * switches between one full-size graph view and a 2x2 grid of four views. SetMyFormStyle reapplies
 * colours and, once loading is done, starts the redraw timer.
 */
using Channel = AlnoTo.Channel;
using Direct = AlnoTo.Direct;
using System;
using System.Drawing;
using System.Windows.Forms;
using TelmeDor;
using AlnoTo;
using AlnoTo.Channel;
using System.Threading;
using CalraDor;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using MiriRel;
using GalveNia;

namespace PelnoZo
{
    public partial class FGrap : TouchForm
    {
        #region Variables

        private bool CommonOffsetWith = true;
        #region Colors Area

        private Brush myBrush = new SolidBrush(VELRETORColors.GraphNormColor);
        private Color colorTestG0 = Color.Orange;
        private Color colorTestG1 = Color.FromArgb(134, 049, 199);

        #endregion Colors Area

        /// <summary>
        /// Per-channel state: every array here has one slot per configured channel and is indexed
        /// by the channel index.
        /// </summary>
        private GraphicTestVector[] lastVector = new GraphicTestVector[Config.NumberOfChannels];
        private GraphicTestVector[] lastVectorCom = new GraphicTestVector[Config.NumberOfChannels];
        private bool[] lastValid = new bool[Config.NumberOfChannels];
        private uint[] lastReadID = new uint[Config.NumberOfChannels];
        private double minStepValue = 0.001;
        private int iGrIso = 1;
        private int iGrCar = 1;

        private int ax1 = -1, ax2 = -1;
        private int iPlane = 17;

        private bool killed = true;
        private AutoResetEvent RefreshAllEvent = new AutoResetEvent(false);
        /// <summary>
        /// A Windows Forms timer, so its Tick handler runs on the UI thread. The constructor sets
        /// its interval to 500 ms, and SetMyFormStyle enables it only after AfterLoad.
        /// </summary>
        private System.Windows.Forms.Timer RedrawAllTimer = new System.Windows.Forms.Timer();
        private int fixheightclear = 30;

        private struct DescartesAxisStruct {
            public int iCarX, iCarY, iCarZ;
            public int iJanet, iSpindle;
            public int iTool;
            public int iDrAxX, iDrAxY, iDrAxZ;
            public List<int> X, Y, Z;   // the channel axes that move along X, Y and Z (first: the one drawn)

        }
        /// <summary>
        /// One axis description per channel, indexed like the other per-channel arrays.
        /// </summary>
        private DescartesAxisStruct[] DescartesAxis = new DescartesAxisStruct[Config.NumberOfChannels];
        private GraphicTestVector[] lastCrossVector = new GraphicTestVector[Config.NumberOfChannels];
        private GraphicTestVector[] lastCrossLength = new GraphicTestVector[Config.NumberOfChannels];
        private Size WindowSize = new Size(0, 0);

        /// <summary>
        /// Defaults only: the constructor replaces the XYZ filter with the localized CommonText
        /// filter, and the STL filter only when EnabledStlOpen is set.
        /// </summary>
        private string strFilterXyz = "XYZ files (*.xyz)|*.xyz";
        private string strFilterStl = "Stl files (*.stl)|*.stl";
        #endregion

        public FGrap(int initIndex, int initChIndex, FormClassEnum initFormclass, string initComment, CalvoLio.ParamClass ipClass) {
            // FormClass is set before InitializeComponent and then overwritten with initFormclass
            // further down, so the caller's value is the one that stays.
            FormClass = FormClassEnum.Graphic;
            InitializeComponent();
            base.EnableChWinAuto = true;
            captionBar.MoveBtnVisible = true;
            // Only the first construction copies the application culture into Graphic_Language;
            // every caption assignment below reads from Graphic_Language after this point.
            if (FirstLangCall) {
                FirstLangCall = false;
                Graphic_Language.Culture = AlnoTo.Language.Culture;
            }
            saveFileDialog1.SetParentForm(this);
            // A file dialog filter is a '|'-separated list of description/pattern pairs, so each
            // of the four CommonText image filters is joined with another '|'.
            saveFileDialog1.Filter = CommonText.TextFilesFilterBmp + "|" + CommonText.TextFilesFilterJpg + "|" + CommonText.TextFilesFilterGif + "|" + CommonText.TextFilesFilterPng;
            strFilterXyz = CommonText.TextFilesFilterXyz;
            graphsetcontrol1 = new GraphSetControl(this);
            progressCt = new ProgressBar();
            // Uses the form's Width and Height as they are before the Size assignment further
            // down, so the bar is placed against the designer size.
            progressCt.Bounds = new Rectangle(Width - 120, Height - 16, 94, 12);
            pClass = ipClass;
            AutoScroll = false;
            Index = initIndex;
            FormClass = initFormclass;
            ChannelIndex = initChIndex;
            Comment = initComment;
            HelpId = "520";
            SetBuffers();
            graphControl.SetChannelIndex(initChIndex);
            RedrawAllTimer.Interval = 500;
            RedrawAllTimer.Tick += new EventHandler(RedrawAllTimer_Tick);
            base.Deactivate += new EventHandler(FGrap_Deactivate);
            // Usable height is the screen minus the status and softkey bars. The form takes half
            // of each dimension and is anchored to the lower right quarter. Example: screen
            // 1280x1024 with offsets 40 and 80 gives clientHeight 904, Size 640x452 and Location
            // (640, 492).
            int clientHeight = DisplayScreen.ScreenSize.Height - base.OffsetStatusHeight - base.OffsetSoftkeyHeight;
            Size = new Size(DisplayScreen.ScreenSize.Width / 2, clientHeight / 2);
            Location = new Point(DisplayScreen.ScreenSize.Width / 2, base.OffsetStatusHeight + clientHeight / 2);
            base.EventFirstActivated += new VELRETORFormPanel.EventFirstActivatedDelegate(FGrap_EventFirstActivated);
            base.HideEventTick += new VELRETORFormPanel.HideEvent(FGrap_HideEventTick);
            base.Closed += new EventHandler(FGrap_Closed);
            // These are static events reached through the type names, so each subscription keeps
            // this form reachable until the handler is removed again.
            Channel.State.EventOperationTest += new Channel.State.EventOperationTestDelegate(RtInterface_EventOperationTest);
            Channel.Programs.EventProgramRun += new Channel.Programs.EventProgramRunDelegate(RtInterface_EventProgramRun);
            Channel.ModalInfo.EventGCode += new Channel.ModalInfo.EventGCodeDelegate(RtInterface_EventGCode);
            Channel.Positions.EventAxisChange += new Channel.Positions.EventAxisChangeDelegate(RtInterface_EventAxisChange);
            Channel.GraphicsLine.EventGraphData += new Channel.GraphicsLine.EventGraphDataDelegate(RtInterface_EventGraphData);
            AlnoTo.Measure.Axes.EventAxisDiam += new AlnoTo.Measure.Axes.EventAxisDiamDelegate(RtInterface_EventAxisDiam);
            AlnoTo.AutoRefresh.EventFirstRefreshDataRun += new EventHandler(AutoRefresh_EventFirstRefreshRun);
            GetSetRegistry.EventUserNameChange += new GetSetRegistry.EventUserNameChangeDelegate(GetSetRegistry_EventUserNameChange);
            graphControl.EventTransValueChange += new GraphControl.EventTransValueChangeDelegate(graphControl_EventTransValueChange);
            graphControl.EventClickClear += new EventHandler(graphControl_EventClickClear);
            graphControl.EventGraphClickItem += new EventHandler(graphControl_EventGraphClickItem);
            graphsetcontrol1.EventNewSetValue += new GraphSetControl.EventNewSetValueDelegate(graphsetcontrol1_EventNewSetValue);
            base.TimerTick += new VELRETORFormPanel.TimerEvent(FGrap_TimerTick);
            Caption = Graphic_Language.GraphCaption;
            migraphAutoClear.Text = Graphic_Language.migraphAutoClear;
            migraphchs.Text = Graphic_Language.migraphchs;
            migraphG0.Text = Graphic_Language.migraphG0;
            migraphG40.Text = Graphic_Language.migraphG40;
            migraphG53.Text = Graphic_Language.migraphG53;
            migraphgraph.Text = Graphic_Language.migraphgraph;
            migraphgraphClear.Text = Graphic_Language.migraphgraphClear;
            migraphgraphline.Text = Graphic_Language.migraphgraphline;
            migraphgraphRedraw.Text = Graphic_Language.migraphgraphRedraw;
            migraphgraphsave.Text = Graphic_Language.migraphgraphsave;
            migraphgraphSketch.Text = Graphic_Language.migraphgraphSketch;
            migraphmove.Text = Graphic_Language.migraphmove;
            migraphmove5.Text = Graphic_Language.migraphmove5;
            migraphmove6.Text = Graphic_Language.migraphmove6;
            migraphmove7.Text = Graphic_Language.migraphmove7;
            migraphmove8.Text = Graphic_Language.migraphmove8;
            migraphmoveDown.Text = Graphic_Language.migraphmoveDown;
            migraphmoveLeft.Text = Graphic_Language.migraphmoveLeft;
            migraphmoveRight.Text = Graphic_Language.migraphmoveRight;
            migraphmoveUp.Text = Graphic_Language.migraphmoveUp;
            migraphParallel.Text = Graphic_Language.migraphParallel;
            migraphParallelEnabled.Text = Graphic_Language.migraphenabled;
            miParallelX.Text = "X " + Graphic_Language.migraphParallel;
            miParallelY.Text = "Y " + Graphic_Language.migraphParallel;
            miParallelZ.Text = "Z " + Graphic_Language.migraphParallel;
            migraphRedo.Text = Graphic_Language.migraphRedo;
            migraphrot.Text = Graphic_Language.migraphrot;
            migraphrotDown.Text = Graphic_Language.migraphrotDown;
            migraphrotLeft.Text = Graphic_Language.migraphrotLeft;
            migraphrotRight.Text = Graphic_Language.migraphrotRight;
            migraphrotUp.Text = Graphic_Language.migraphrotUp;
            migraphsplit.Text = Graphic_Language.migraphsplit;
            migraphUndo.Text = Graphic_Language.migraphUndo;
            migraphview.Text = Graphic_Language.migraphview;
            migraphviewCar.Text = Graphic_Language.migraphviewCar;
            migraphviewFKR.Text = Graphic_Language.migraphviewFKR;
            migraphviewIso.Text = Graphic_Language.migraphviewIso;
            migraphviewSet.Text = Graphic_Language.migraphviewSet;
            migraphviewXY.Text = Graphic_Language.migraphviewXY;
            migraphviewZX.Text = Graphic_Language.migraphviewZX;
            migraphviewZY.Text = Graphic_Language.migraphviewZY;
            migraphXYset.Text = Graphic_Language.migraphXYset;
            migraphXZset.Text = Graphic_Language.migraphXZset;
            migraphYZset.Text = Graphic_Language.migraphYZset;
            migraphzoom.Text = Graphic_Language.migraphzoom;
            migraphzoomfit.Text = Graphic_Language.migraphzoomfit;
            migraphzoomIn.Text = Graphic_Language.migraphzoomIn;
            migraphzoomOut.Text = Graphic_Language.migraphzoomOut;
            migraphzoomwin.Text = Graphic_Language.migraphzoomwin;
            migraphzoomwinDown.Text = Graphic_Language.migraphzoomwinDown;
            migraphzoomwinIn.Text = Graphic_Language.migraphzoomwinIn;
            migraphzoomwinLeft.Text = Graphic_Language.migraphzoomwinLeft;
            migraphzoomwinOut.Text = Graphic_Language.migraphzoomwinOut;
            migraphzoomwinRight.Text = Graphic_Language.migraphzoomwinRight;
            migraphzoomwinSet.Text = Graphic_Language.migraphzoomwinSet;
            migraphzoomwinUp.Text = Graphic_Language.migraphzoomwinUp;
            migrapnew.Text = Graphic_Language.migrapnew;
            misubgraph0.Text = Graphic_Language.misubgraph0;
            misubgraph9.Text = Graphic_Language.misubgraph9;
            misubgraphsave.Text = Graphic_Language.misubgraphsave;
            migraphtrans.Text = Graphic_Language.migraphtrans;
            migraphLimitNo.Text = Graphic_Language.migraphLimitNo;
            migraphLimitShow.Text = Graphic_Language.migraphLimitShow;
            migraphVisTool.Text = Graphic_Language.migraphToolRadius;
            migraphColor.Text = Graphic_Language.migraphToolColor;
            migraphExport.Text = Graphic_Language.migraphgraphsave;
            migraphImport.Text = CommonText.MenuImport;
            migraphAutoPlane.Text = Graphic_Language.migraphAutoPlane;
            migraphzoomWithG0.Text = Graphic_Language.migraphzoomWithG0;
            // Tool radius and tool length drawing start switched on; stock visibility follows
            // VisibleStock and is passed straight to the graph control.
            migraphVisTool.Checked = true;
            misubVisToolLength.Text = Graphic_Language.migraphToolLength;
            misubVisToolLength.Checked = true;
            migraphStockShow.Checked = VisibleStock;
            graphControl.StockShow = migraphStockShow.Checked;
            misubgraph7.Text = "";
            // The menu item misubgraph7 becomes a separator with no text.
            misubgraph7.Type = VelretorMenuItem.tItemMode.Separator;
            misubTestDifColor.Text = Graphic_Language.migraphTestColor;
            misubTestDifColor.Checked = true;
            misubgraph9.Enabled = false;
            // These fixed texts replace the localized G53 and G40 captions assigned earlier,
            // because the later assignment wins.
            migraphG53.Text = "G53";
            migraphG40.Text = "G40";
            misubIntErr.Text = "IEN " + CommonText.MenuSkip;
            misubUnwrap.Text = Graphic_Language.migraphUnwrap + " (G7.1)";
            // Screens taller than 768 pixels get the longer "mode" labels for the two scope items.
            if (Display.FullScreen.Height > 768) {
                misubScopePos.Text = Graphic_Language.migraphScope + " mode ActPos";
                misubScopeCom.Text = Graphic_Language.migraphScope + " mode ComPos";
            } else {
                misubScopePos.Text = Graphic_Language.migraphScope + " ActPos";
                misubScopeCom.Text = Graphic_Language.migraphScope + " ComPos";
            }
            misubScopeDual.Text = Graphic_Language.migraphScope + " Dual";
            // This overwrites the migraphExport caption set earlier, so the item shows both import
            // and export.
            migraphExport.Text = CommonText.MenuImport + " /" + CommonText.MenuExport;
            if (EnabledCLDataSave) {
                migraphsaveCl.Text = Graphic_Language.migraphgraphsave + " CL";
            }
            migraphStockSet.Text = Graphic_Language.StockSet;
            migraphStockFit.Text = Graphic_Language.StockFit;
            migraphStockChange.Text = Graphic_Language.StockChange;
            migraphStockShow.Text = Graphic_Language.StockShow;
            migraphStockChange.Enabled = false;
            migraphStockSave.Text = Graphic_Language.StockExport;
            migraphStockDel.Text = Graphic_Language.StockDelete;
            strFilterXyz = CommonText.TextFilesFilterXyz;
            // openFile is created here only when EnabledStlOpen is set; otherwise it is not
            // assigned in this constructor.
            if (EnabledStlOpen) {
                migraphStockOpen.Text = Graphic_Language.StockOpen;
                openFile = new FileDialogOpenNew(this);
                strFilterStl = CommonText.TextFilesFilterStl;
                openFile.Filter = strFilterStl;
            }
            // Applied last, after all controls and captions exist, so the colours reach every
            // control.
            SetMyFormStyle();
        }

        #region
        /// <summary>
        /// Runs when AutoRefresh raises its first refresh event, and loads the denied area through
        /// GetDeniedAreaValue.
        /// </summary>
        private void AutoRefresh_EventFirstRefreshRun(object sender, EventArgs e)
        {
            GetDeniedAreaValue();
        }
        /// <summary>
        /// For each channel, reads the string value GraphParallelNN (NN = channel number from 01)
        /// under the Programs subkey. The value holds three integers, each ended by ';'. A missing
        /// or non-numeric field gives -1. An absent or empty value gives -1 for all three and sets
        /// bOldParallel. Returns false only when an exception escapes the registry access.
        /// </summary>
        public static bool GetParallelFromRegistry() {
            bool ok = false;
            try {
                Microsoft.Win32.RegistryKey rkeyPrograms;
                using (Microsoft.Win32.RegistryKey rkeyPath = Config.RkeyMain.CreateSubKey(Config.RegistryPathName))
                {
                    rkeyPath.OpenSubKey(Config.RegistryPathName, false)?.Close();
                    rkeyPrograms = rkeyPath.OpenSubKey("Programs", false);
                }
                string rkStr = "GraphParallel";
                string channelNr = "";
                string axesText = "";
                for(int i = 0; i < Config.NumberOfChannels; i++) {
                    channelNr = string.Format("{0:D2}", i + 1);
                    if (rkeyPrograms != null) axesText = rkeyPrograms.GetValue(rkStr + channelNr, "").ToString();
                    else axesText = "";
                    if (axesText.Length > 0) {
                        int axisMask = 0;
                        string field = "";
                        int sepIndex = 0;
                        // Example: "3;4" gives field 0 = 3. The remaining text "4" has no ';', so
                        // fields 1 and 2 become -1; "3;-1;12;" gives 3, -1, 12.
                        for (int iax = 0; iax < 3; iax++) {
                            sepIndex = axesText.IndexOf(";");
                            if (sepIndex == -1) {
                                axisMask = -1;
                            } else {
                                field = axesText.Substring(0, sepIndex);
                                axesText = axesText.Remove(0, sepIndex + 1);
                                try {
                                    axisMask = Convert.ToInt32(field);
                                } catch {
                                    axisMask = -1;
                                }
                            }
                            listAxisParallel[i, iax] = axisMask;
                        }
                    } else {
                        // bOldParallel is only ever set here, never cleared, so one channel
                        // without a stored value is enough. SetParallelToRT then derives defaults
                        // for every channel whose entries are negative.
                        bOldParallel = true;
                        listAxisParallel[i, 0] = -1;
                        listAxisParallel[i, 1] = -1;
                        listAxisParallel[i, 2] = -1;
                    }

                }
                if (rkeyPrograms != null) rkeyPrograms.Close();
                ok = true;
            } catch { }
            return ok;
        }
        public static bool SetParallelToRegistry() {
            bool rb = false;
            // With CurrentPermis set or in demo mode, nothing is written and false is returned.
            if (GalveNia.CUser.CurrentPermis || Config.DemoMode) return rb;
            try {
                Microsoft.Win32.RegistryKey rkeyPrograms;
                using (Microsoft.Win32.RegistryKey rkeyPath = Config.RkeyMain.CreateSubKey(Config.RegistryPathName))
                {
                    rkeyPath.OpenSubKey(Config.RegistryPathName, true)?.Close();
                    rkeyPrograms = rkeyPath.OpenSubKey("Programs", true);
                }
                string rkStr = "GraphParallel";
                string nr = "";
                string rp = "";
                for (int i = 0; i < Config.NumberOfChannels; i++) {
                    nr = string.Format("{0:D2}", i + 1);
                    // Writes the same format that GetParallelFromRegistry parses. The trailing ';'
                    // is needed so the third field parses; without it the reader would return -1.
                    // Example: masks 1, 2, 4 become "1;2;4;".
                    rp = listAxisParallel[i, 0] + ";" + listAxisParallel[i, 1] + ";" + listAxisParallel[i, 2] + ";";
                    // If the Programs subkey cannot be opened, nothing is written, but the method
                    // still returns true.
                    if (rkeyPrograms != null) rkeyPrograms.SetValue(rkStr + nr, rp);
                }
                if (rkeyPrograms != null) rkeyPrograms.Close();
                rb = true;
            } catch { }
            return rb;
        }
        /// <summary>
        /// For each used channel, finds which global axis is assigned to X, Y and Z. Parameter 103
        /// of the axis holds 1, 2 or 3 for X, Y or Z. Then SetParallelToRT is called for that
        /// channel.
        /// </summary>
        public static void SetParallelToRTinit() {
            for (int ich = 0; ich < Direct.Config.NumberOfChannels; ich++) {
                if (AlnoTo.Parameters.Params.ArrayChannelsUsed[ich]) {
                    axisX[ich] = -1;
                    axisY[ich] = -1;
                    axisZ[ich] = -1;
                    long ftm = 0;
                    TypeCode otct = TypeCode.Empty;
                    for (int iax = 0; iax < Channel.Positions.ChannelAxisList[ich].Count; iax++) {
                        int iga = Channel.Positions.CalGlobalAxisIndex(iax, ich);
                        if (Direct.Parameters.Params.GetInt64(103, (uint)iga, AlnoTo.Direct.Parameters.Params.ePrmSrc.DEF, ref ftm, ref otct) >= 0) {
                            long c_u = ftm - 1;
                            // Values above 3 are skipped. Values below 1 make c_u negative and
                            // match no case, so they are ignored too. If two axes report the same
                            // value, the later axis wins.
                            if (c_u > 2) continue;
                            switch (c_u) {
                                case 0:
                                    axisX[ich] = iga;
                                    break;
                                case 1:
                                    axisY[ich] = iga;
                                    break;
                                case 2:
                                    axisZ[ich] = iga;
                                    break;
                            }
                        }
                    }
                    SetParallelToRT(ich);
                }
            }
        }
        /// <summary>
        /// Only when bOldParallel is set and the real-time side is up, each negative mask whose
        /// channel has a zero Paralell entry in GraphicValueList is replaced by a mask with just
        /// that channel's X, Y or Z axis bit set. If no such axis was found, the entry stays
        /// negative. The three masks are sent to SetGraphAxisMask in every case, and its result is
        /// returned.
        /// </summary>
        public static byte SetParallelToRT(int setch) {
            if (bOldParallel && Direct.Config.RT_OK) {
                CMath.IntBits rp = new CMath.IntBits();
                if (listAxisParallel[setch, 0] < 0 && Config.GraphicValueList[setch][(int)VelretorGraphPosition.Paralell] == 0) {
                    rp.IntNumber = 0;
                    if (axisX[setch] > -1) {
                        rp[axisX[setch]] = true;
                        listAxisParallel[setch, 0] = rp.IntNumber;
                    }
                }
                if (listAxisParallel[setch, 1] < 0 && Config.GraphicValueList[setch][(int)VelretorGraphPosition.Paralell] == 0) {
                    rp.IntNumber = 0;
                    if (axisY[setch] > -1) {
                        rp[axisY[setch]] = true;
                        listAxisParallel[setch, 1] = rp.IntNumber;
                    }
                }
                if (listAxisParallel[setch, 2] < 0 && Config.GraphicValueList[setch][(int)VelretorGraphPosition.Paralell] == 0) {
                    rp.IntNumber = 0;
                    if (axisZ[setch] > -1) {
                        rp[axisZ[setch]] = true;
                        listAxisParallel[setch, 2] = rp.IntNumber;
                    }
                }
            }
            return Direct.Channel.GraphicsLine.SetGraphAxisMask(setch, listAxisParallel[setch, 0], listAxisParallel[setch, 1], listAxisParallel[setch, 2]);
        }
        public static byte GetParallelToRT(int getch) {
            int lp = -1;
            int yp = -1;
            int zp = -1;
            // The masks are copied into listAxisParallel only when the call returns a positive
            // result; otherwise the table keeps its previous entries.
            byte oo = Direct.Channel.GraphicsLine.GetGraphAxisMask(getch, ref lp, ref yp, ref zp);
            if (oo > 0) {
                listAxisParallel[getch, 0] = lp;
                listAxisParallel[getch, 1] = yp;
                listAxisParallel[getch, 2] = zp;
            }
            return oo;
        }

        /// <summary>
        /// The three extra views for split mode. They are created on first use and kept afterwards,
        /// so leaving split mode only detaches them from the panel.
        /// </summary>
        private GraphControl[] graphSplit = new GraphControl[3];
        private void SetSplitScreen(bool split) {
            // Does nothing when the requested state equals the current one, so repeated calls do
            // not rebuild the layout.
            if (bSplit != split) {
                bSplit = split;
                if (bSplit) {
                    // The current view is saved so that leaving split mode can restore it.
                    saveView = graphControl.GetView();
                    // The menu check states go into the main control first, because each split
                    // view copies ToolEnable and ToolLengthEnable from it below.
                    graphControl.ToolEnable = migraphVisTool.Checked;
                    graphControl.ToolLengthEnable = misubVisToolLength.Checked;
                    for (int i = 0; i < graphSplit.Length; i++) {
                        if (graphSplit[i] == null) {
                            graphSplit[i] = new GraphControl();
                            graphSplit[i].Name = "graphControl" + (i + 1);
                            graphSplit[i].EventTransValueChange += new GraphControl.EventTransValueChangeDelegate(graphControl_EventTransValueChange);
                            graphSplit[i].EventGraphClickItem += new EventHandler(graphControl_EventGraphClickItem);
                            // DoubleBuffered is a protected member of Control, so it is set
                            // through reflection to turn on double buffering for the new view.
                            graphSplit[i].GetType().InvokeMember("DoubleBuffered",
                              System.Reflection.BindingFlags.SetProperty |
                              System.Reflection.BindingFlags.Instance |
                              System.Reflection.BindingFlags.NonPublic,
                              null,
                              graphSplit[i],
                              new object[] { true }
                            );
                            // Ends up true only when the last slot is created during this pass.
                            bSplitCreate = i == (graphSplit.Length - 1);
                        }
                        graphSplit[i].SetAfterLoad(AfterLoad);
                        graphSplit[i].ChannelsChecked = graphControl.ChannelsChecked;
                        // Fills a 2x2 grid left to right, then top to bottom: i = 0 top left, 1
                        // top right, 2 bottom left. The main control takes the bottom right
                        // quarter. Example: ClientSizeMain 800x600 gives 400x300 cells, and i = 2
                        // sits at (0, 300).
                        graphSplit[i].Bounds = new Rectangle(((i % 2) * (ClientSizeMain.Width / 2)), ((i / 2) * (ClientSizeMain.Height / 2)), ClientSizeMain.Width / 2, ClientSizeMain.Height / 2);
                        graphSplit[i].ToolEnable = graphControl.ToolEnable;
                        graphSplit[i].ToolLengthEnable = graphControl.ToolLengthEnable;
                        graphSplit[i].SetGraphLine(graphControl.GetGraphLine());
                        graphSplit[i].SetFkr(graphControl.GetFkr());
                        graphSplit[i].SetViewZoom(graphControl.GetViewZoom());
                        graphSplit[i].LimitXmax = graphControl.LimitXmax;
                        graphSplit[i].LimitYmax = graphControl.LimitYmax;
                        graphSplit[i].LimitZmax = graphControl.LimitZmax;
                        graphSplit[i].LimitXmin = graphControl.LimitXmin;
                        graphSplit[i].LimitYmin = graphControl.LimitYmin;
                        graphSplit[i].LimitZmin = graphControl.LimitZmin;
                        graphSplit[i].DeniedAreaXmax = graphControl.DeniedAreaXmax;
                        graphSplit[i].DeniedAreaXmin = graphControl.DeniedAreaXmin;
                        graphSplit[i].DeniedAreaYmax = graphControl.DeniedAreaYmax;
                        graphSplit[i].DeniedAreaYmin = graphControl.DeniedAreaYmin;
                        graphSplit[i].DeniedAreaZmax = graphControl.DeniedAreaZmax;
                        graphSplit[i].DeniedAreaZmin = graphControl.DeniedAreaZmin;
                        graphSplit[i].DeniedAreaPlane = graphControl.DeniedAreaPlane;
                        graphSplit[i].ColorDrawArea = ColorDeniedArea;
                        graphSplit[i].StockShow = graphControl.StockShow;
                        graphSplit[i].StockDir = graphControl.StockDir;
                        graphSplit[i].StockWPindex = graphControl.StockWPindex;
                        graphSplit[i].StockWPX = graphControl.StockWPX;
                        graphSplit[i].StockWPY = graphControl.StockWPY;
                        graphSplit[i].StockWPZ = graphControl.StockWPZ;
                        graphSplit[i].StockXmax = graphControl.StockXmax;
                        graphSplit[i].StockXmin = graphControl.StockXmin;
                        graphSplit[i].StockYmax = graphControl.StockYmax;
                        graphSplit[i].StockYmin = graphControl.StockYmin;
                        graphSplit[i].StockZmax = graphControl.StockZmax;
                        graphSplit[i].StockZmin = graphControl.StockZmin;
                        graphSplit[i].StockDmin = graphControl.StockDmin;
                        graphSplit[i].ActWPindex = graphControl.ActWPindex;
                        graphSplit[i].ActWPX = graphControl.ActWPX;
                        graphSplit[i].ActWPY = graphControl.ActWPY;
                        graphSplit[i].ActWPZ = graphControl.ActWPZ;
                        graphSplit[i].StockWPI = graphControl.StockWPI;
                        graphSplit[i].StockWPJ = graphControl.StockWPJ;
                        graphSplit[i].StockWPK = graphControl.StockWPK;
                        // The stock limits are computed before ShowLimits is set, and only when
                        // limit display is switched on.
                        if (migraphLimitShow.Checked) graphSplit[i].CalcLimitStock(true);
                        graphSplit[i].ShowLimits = migraphLimitShow.Checked;
                        // The Contains check stops a view from being added, or getting its form
                        // events registered, a second time.
                        if (!(ClientPanel).Controls.Contains(graphSplit[i])) {
                            (ClientPanel).Controls.Add(graphSplit[i]);
                            base.AddControlEventToForm(graphSplit[i]);
                        }
                    }
                    graphControl.Dock = DockStyle.None;
                    graphControl.Bounds = new Rectangle(ClientSizeMain.Width / 2, ClientSizeMain.Height / 2, ClientSizeMain.Width / 2, ClientSizeMain.Height / 2);
                    SetChannel(ChannelIndex, true);
                    // In split mode none of the four views may change its own view.
                    graphControl.EnableChangeView = false;
                    for (int i = 0; i < graphSplit.Length; i++) graphSplit[i].EnableChangeView = false;
                } else {
                    graphControl.Dock = DockStyle.Fill;
                    graphControl.EnableChangeView = true;
                    for (int i = 0; i < graphSplit.Length; i++) {
                        if ((ClientPanel).Controls.Contains(graphSplit[i])) {
                            (ClientPanel).Controls.Remove(graphSplit[i]);
                            base.RemoveControlEventToForm(graphSplit[i]);
                        }
                    }
                    // saveView encodes a view group in its tens digit and the argument in its
                    // units digit. Example: 23 calls SetViewXY(3). Groups other than 1 to 4 leave
                    // the view as it is before Fit.
                    int viewGroup = saveView / 10;
                    switch (viewGroup) {
                        case 1:
                            graphControl.SetViewCar(saveView % 10);
                            break;
                        case 2:
                            graphControl.SetViewXY(saveView % 10);
                            break;
                        case 3:
                            graphControl.SetViewXZ(saveView % 10);
                            break;
                        case 4:
                            graphControl.SetViewYZ(saveView % 10);
                            break;
                        default:
                            break;
                    }

                    graphControl.Fit();
                }
            }
        }
        private void migraphsplit_Command() {
            SetSplitScreen(migraphsplit.Checked);
        }


        #endregion
        public override void DoResizeControls() {
        }
        public override void StoreOriginalSizes() {
        }
        /// <summary>
        /// Base styling runs first, then this form's own colours are applied on top.
        /// </summary>
        public override void SetFormStyle() {
            base.SetFormStyle();
            SetMyFormStyle();
        }
        private void SetMyFormStyle() {
            // Layout is suspended so that the colour changes are applied in one layout pass.
            SuspendLayout();
            GetTestColor();
            graphsetcontrol1.SetColors(BackColor, ForeColor, Display.ColorActiveBorder, Display.ColorEditBack, Display.ColorEditText);
            graphControl.BackColor = Display.ColorGraphBack;
            // The split views are recoloured only while split mode is on; the slots stay null
            // until split mode is first entered.
            if (bSplit) {
                for (int i = 0; i < graphSplit.Length; i++) graphSplit[i].BackColor = Display.ColorGraphBack;
            }
            // The redraw timer starts only after AfterLoad; its Tick handler, RedrawAllTimer_Tick,
            // was attached in the constructor with a 500 ms interval.
            if (AfterLoad) RedrawAllTimer.Enabled = true;
            ResumeLayout();
        }

    }
}
