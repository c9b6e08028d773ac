/*
 * Partial form class for a graph window that shows one machine channel at a time, with optional
 * split panes. Setting ChannelIndex moves the main graph control and any split panes to the new
 * channel, then refreshes the buffers, the graph and the channel menu, and marks the real-time
 * graph data of the old and new channel as closed or opened. PerformDrawing invalidates the
 * controls and writes a status line built from the control's pointers and the channel's real-time
 * data. Many settings live in static fields, so every instance of the form shares them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Numerics;
using System.Threading;
using System.Windows.Forms;
using CalraDor;
using AlnoTo;
using static AlnoTo.Direct.Channel.GraphicsLine;
using AlnoTo.Parameters;
using TelmeDor;
using static TelmeDor.CMath;
using CalvoLio;
using Debug = TelmeDor.Config.Debug;
#pragma warning disable 168,659

namespace PelnoZo
{
    public partial class FGrap : TouchForm
    {
        /// <summary>
        /// The setter acts only when the value changes. Setting the same channel again does
        /// nothing, so no redraw or menu update happens.
        /// </summary>
        public override int ChannelIndex { get => base.ChannelIndex;
            set
            {
                if (base.ChannelIndex != value)
                {
                    // The old index must be read before base.ChannelIndex is assigned. After that,
                    // ChannelIndex returns the new value and the type comparison and the read-flag
                    // handoff below could not reach the previous channel.
                    int oldchannel = ChannelIndex;
                    base.ChannelIndex = value;
                    // The second argument is true only when the two channels have different Params
                    // types. SetChannel uses it to reset the orientations of the split panes.
                    SetChannel(
                        value, Params.Channel[oldchannel].Type != Params.Channel[value].Type);
                    SetPV();
                    SetBuffers();
                    InitGraphVar();
                    RedrawAll();
                    //kanaly
                    for (int i = 0; i < migraphchs.MenuItems.Count; i++)
                    {
                        // Each channel menu item is cast to VelretorMenuItem to read its
                        // ItemIndex, so every item in migraphchs must be of that type or the cast
                        // throws. The current channel is checked and disabled, and the others are
                        // unchecked and enabled. The graph control's checked-channel bits are kept
                        // in step.
                        int ch = ((VelretorMenuItem)migraphchs.MenuItems[i]).ItemIndex;
                        if (ch == value)
                        {
                            migraphchs.MenuItems[i].Checked = true;
                            migraphchs.MenuItems[i].Enabled = false;
                            graphControl.SetChannelsChecked(ch, true);
                        }
                        else
                        {
                            migraphchs.MenuItems[i].Checked = false;
                            migraphchs.MenuItems[i].Enabled = true;
                            graphControl.SetChannelsChecked(ch, false);
                        }

                        // This runs after the if/else, so it overrides the enable from the else
                        // branch. For example, with channel 2 selected and channel 3 unused, item
                        // 3 ends up unchecked and disabled.
                        if (!Params.ArrayChannelsUsed[ch])
                            migraphchs.MenuItems[i].Enabled = false;
                    }

                    // The softkey text is refreshed only when the softkey form exists and Activ is
                    // set.
                    if (softkeyForm != null && Activ)
                        softkeyForm.softkey.ChangeText();

                    // Stores the checked-channel bitmask's IntNumber as text under property 8,
                    // after the loop has updated those bits.
                    SetFormProperties(8, graphControl.ChannelsChecked.IntNumber.ToString());

                    //close reading of channel
                    if (Opened)
                        try
                        {
                            // Clears IsGraphWinOpened on the old channel's data and sets it on the
                            // new one, skipping channels whose GetGraphData returns null. Any
                            // exception is swallowed, so a failed lookup cannot abort a channel
                            // switch that has already been applied.
                            GraphReadFromRt.GraphData oldchannel0 =
                                GraphReadFromRt.GetGraphData(oldchannel);
                            GraphReadFromRt.GraphData newchannel0 =
                                GraphReadFromRt.GetGraphData(value);
                            if (oldchannel0 != null) oldchannel0.IsGraphWinOpened = false;
                            if (newchannel0 != null) newchannel0.IsGraphWinOpened = true;
                        }
                        catch
                        {
                        }
                }
            }
        }

        /// <summary>
        /// The main control always gets the new index. Split panes are touched only when bSplit is
        /// set. The code indexes graphSplit[0] to [2] directly, so it needs at least three panes
        /// when change is true.
        /// </summary>
        private void SetChannel(int newvalue, bool change)
        {
            graphControl.SetChannelIndex(newvalue);
            if (bSplit)
            {
                for (int i = 0; i < graphSplit.Length; i++)
                    graphSplit[i].SetChannelIndex(newvalue);
                if (change)
                {
                    // Makro forms get a different pane layout and view arguments from other form
                    // types. The values are passed through unchanged.
                    if (FormType == Params.FormTypeEnum.Makro)
                    {
                        graphSplit[0].SetViewYZ(7);
                        graphSplit[1].SetViewXZ(7);
                        graphSplit[2].SetViewXY(6);
                    }
                    else
                    {
                        graphSplit[0].SetViewXY(1);
                        graphSplit[1].SetViewYZ(1);
                        graphSplit[2].SetViewXZ(4);
                    }
                }

                // The isometric view of the main control is reset on every call while split, even
                // when the channel type did not change.
                if (FormType == Params.FormTypeEnum.Makro) graphControl.SetViewIso(9);
                else graphControl.SetViewIso(1);
            }
        }

        /// <summary>
        /// Repaints are requested through Invalidate, not drawn here. The method then builds the
        /// status text. The whole body sits in a try, so drawing or formatting errors end in the
        /// catch and do not propagate to the caller.
        /// </summary>
        private void PerformDrawing(bool wasbreak)
        {
            try
            {
                if (!DisposedForm && graphControl != null)
                {
                    graphControl.Invalidate();
                    if (bSplit)
                        for (int i = 0; i < graphSplit.Length; i++)
                            graphSplit[i].Invalidate();

                    // fitTime stays empty unless the current time has passed lStartFitTime. The
                    // difference in ticks is wrapped in a DateTime and formatted as "ss.ffff",
                    // which shows seconds within the minute. For example, 15,000,000 ticks (1.5 s)
                    // gives " 01.5000", and 75 s gives " 15.0000" because the minutes are dropped.
                    string fitTime = "";
                    GraphReadFromRt.GraphData data = GraphReadFromRt.GetGraphData(ChannelIndex);
                    if (DateTime.Now.Ticks > graphControl.lStartFitTime)
                        fitTime = " " + new DateTime(DateTime.Now.Ticks - graphControl.lStartFitTime).ToString("ss.ffff");

                    if (graphsetcontrol1 == null)
                        Debug.Write("graphsetcontrol1 null");

                    // With no real-time data for the channel, the status shows "Ct: error" instead
                    // of counters.
                    if (data != null)
                    {
                        // With wasbreak set, the shorter text leaves out the dr, np and lost
                        // counters and ends with "cont:". Otherwise the full set is shown, ending
                        // with "end:".
                        if (wasbreak)
                            graphsetcontrol1.TextInfo = "Ct:" + graphControl.Pointer[ChannelIndex] + "/" +
                                                        graphControl.PointerPlotted(ChannelIndex) + " " +
                                                        data.CountNr + " " + data.NumberOfAllVectors + " rt:" +
                                                        AlnoTo.Channel.GraphicsLine.GrapFullPushIndex[ChannelIndex] +
                                                        " cont: " + fitTime;
                        else
                            graphsetcontrol1.TextInfo = "Ct:" + graphControl.Pointer[ChannelIndex] + "/" +
                                                        graphControl.PointerPlotted(ChannelIndex) + " dr:" +
                                                        graphControl.GetDrawPointEndNr() + " " +
                                                        data.CountNr + " " + data.NumberOfAllVectors + " rt:" +
                                                        AlnoTo.Channel.GraphicsLine.GrapFullPushIndex[ChannelIndex] +
                                                        " np:" + graphControl.NrWorkChanged[ChannelIndex] +
                                                        " lost:" + graphControl.NrLostPointCount[ChannelIndex] +
                                                        " end: " + fitTime;
                    }
                    else
                        graphsetcontrol1.TextInfo = "Ct: error";
                }
            }
            catch (Exception ex)
            {
                // The exception message replaces the status text. The inner try swallows any
                // failure there, so the error path cannot throw either.
                try
                {
                    if (graphsetcontrol1 != null)
                        graphsetcontrol1.TextInfo = ex.Message;
                }
                catch
                {
                }
            }
        }

        // contains color values of denied area
        public static Color ColorDeniedArea = Color.Pink;

        /// <summary>
        /// Only ParamDeniedXmin is set explicitly. The other bounds take the uint default of 0
        /// until assigned. All of them are static, so every graph window shares one denied area.
        /// </summary>
        public static uint ParamDeniedPlane = 0x11;
        public static uint ParamDeniedXmin = 0, ParamDeniedXmax, ParamDeniedZmin, ParamDeniedYmin, ParamDeniedYmax,
            ParamDeniedZmax;

        private bool stopPainting = false;

        private CGraphVector getcrosspoint;

        #region normal

        /// <summary>
        /// These switches and file settings are static. Changing one from any FGrap instance
        /// changes it for all open graph windows.
        /// </summary>
        public static bool bAutoPlane = false;
        public static bool TestDifColor = true;
        public static bool FitWithG0 = true;
        private bool bNeedScopePos = false, bNeedScopeCom = false;

        private static bool FirstLangCall = true;
        public static uint refreshNumberOfItems = 4999;

        public static bool EnabledDataSave = true;

        public static bool boldcall = false;
        public static bool EnabledCLDataSave = false;
        public static bool EnabledCLDataCallRes = true;
        public static bool EnabledStlOpen = true;
        public static string EnabledCLDataCallConfig = "";
        public static string EnabledCLDataCall = "";
        public static string EnabledCLDataCallExe = "";

        public static bool VisibleStock = true;

        private static string pathStlFile = "";
        private FileDialogOpenNew openFile; //new

        #endregion

        #region parola variables

        private int iGrChange;
        private bool bG12_1, bG7_1;
        private double dCyclSize;
        private byte retCyc;
        private IntBits ChannelsEnabled;
        private bool AfterLoad;
        private Size clientSize;

        #endregion

        #region redraw variables

        //v4 split
        private GraphSetControl graphsetcontrol1;

        private System.Windows.Forms.ProgressBar progressCt;

        private int iprogsVal = 0;
        private bool bVisProgress = false;

        //soft max/min tool
        private double lengthX = 0, lengthY = 0, lengthZ = 0;

        private Thread ThRedraw;

        //path T21P21
        // path Kernels parameters
        private ParamClass pClass;

        private int lastOffsetVal;

        #endregion

        /// <summary>
        /// bSplit decides whether SetChannel and PerformDrawing also update the graphSplit panes.
        /// </summary>
        private bool bSplit, bSplitCreate;

        private int saveView;

        #region miParallell

        /// <summary>
        /// These arrays hold one entry per configured channel and are shared by all instances. Each
        /// index is a channel number.
        /// </summary>
        private static int[] axisX = new int[TelmeDor.Config.NumberOfChannels];
        private static int[] axisY = new int[TelmeDor.Config.NumberOfChannels];
        private static int[] axisZ = new int[TelmeDor.Config.NumberOfChannels];

        /// <summary>
        /// Unlike axisX, axisY and axisZ, this table is not filled by the static constructor, so
        /// its entries start at 0.
        /// </summary>
        private static int[,] listAxisParallel = new int[TelmeDor.Config.NumberOfChannels, 3];

        /// <summary>
        /// The runtime calls the static constructor once, before the first instance is created or
        /// any static member is used. It fills all three axis arrays with -1 in place of the
        /// default 0.
        /// </summary>
        static FGrap()
        {
            for (int i = 0; i < axisX.Length; i++)
            {
                axisX[i] = -1;
            }
            for (int i = 0; i < axisY.Length; i++)
            {
                axisY[i] = -1;
            }
            for (int i = 0; i < axisZ.Length; i++)
            {
                axisZ[i] = -1;
            }
        }

        //parallel
        private TelmeDor.CMath.IntBits bitsXpar, bitsYpar, bitsZpar;
        private bool bShowParallel;
        /// <summary>
        /// This flag is static, unlike the per-instance parallel bit sets above it, so its value
        /// carries over between graph windows.
        /// </summary>
        private static bool bOldParallel = false;
        TelmeDor.CMath.IntBits bitsGraphState;
        #endregion
        private System.ComponentModel.IContainer components;
        private VelretorMenuItem
            migrapnew,
            migraphview,
            migraphviewIso,
            migraphviewCar,
            migraphviewXY,
            migraphviewZX,
            migraphviewZY,
            migraphXYset,
            migraphYZset,
            migraphXZset,
            migraphviewSet,
            migraphviewFKR,
            migraphzoom,
            migraphzoomfit,
            migraphzoomIn,
            migraphzoomOut,
            migraphzoomwin,
            migraphzoomwinRight,
            migraphzoomwinLeft,
            migraphzoomwinDown,
            migraphzoomwinUp,
            migraphzoomwinIn,
            migraphzoomwinOut,
            migraphzoomwinSet,
            migraphzoomwin8,
            migraphzoomwin9,
            migraphzoomwin0,
            migraphsplit,
            migraphzoom5,
            migraphzoomWithG0,
            migraphzoom7,
            migraphzoom8,
            migraphzoom9,
            migraphzoom0,
            migraphmove,
            migraphmoveRight,
            migraphmoveLeft,
            migraphmoveDown,
            migraphmoveUp,
            migraphmove5,
            migraphmove6,
            migraphmove7,
            migraphmove8,
            migraphmove9,
            migraphmove0,
            migraphrot,
            migraphrotRight,
            migraphrotLeft,
            migraphrotDown,
            migraphrotUp,
            migraphrot5,
            migraphrot6,
            migraphrot7,
            migraphrot8,
            migraphrot9,
            migraphrot0,
            migraphgraph,
            migraphgraphClear,
            migraphgraphRedraw,
            migraphgraphSketch,
            migraphgraphsave,
            migraphsaveCl,
            migraphExport,
            migraphImport,
            migraphStockOpen,
            migraphStockSet,
            migraphStockChange,
            migraphStockFit,
            migraphStockShow,
            migraphStockSave,
            migraphStockDel,
            migraphAutoClear,
            migraphG40, migraphG53, migraphParallel,
            migraphParallelEnabled,
            miParallelX,
            miParallelY,
            miParallelZ,
            migraphG0,
            migraphUndo,
            migraphRedo,
            misubgraphsave,
            migraphVisTool,
            misubScopePos,
            misubScopeCom,
            misubVisToolLength,
            misubScopeDual,
            misubgraph7,
            misubTestDifColor,
            misubgraph9,
            misubgraph0,
            migraphgraphline;

        private FileDialogSaveNew saveFileDialog1; //new File
        private VelretorMenuItem miviewxz1;
        private VelretorMenuItem miviewxz2;
        private VelretorMenuItem miviewzx1;
        private VelretorMenuItem miviewzx2;
        /// <summary>
        /// This is the channel submenu that the ChannelIndex setter walks. Each item's ItemIndex
        /// gives the channel it selects.
        /// </summary>
        private VelretorMenuItem migraphchs;
        private VelretorMenuItem miviewXY1;
        private VelretorMenuItem miviewXY2;
        private VelretorMenuItem miviewYX1;
        private VelretorMenuItem miviewYX2;
        private VelretorMenuItem miviewYZ1;
        private VelretorMenuItem miviewYZ2;
        private VelretorMenuItem miviewZY1;
        private VelretorMenuItem miviewZY2;
        private VelretorMenuItem miviewXYnone;
        private VelretorMenuItem miviewXY3;
        private VelretorMenuItem miviewXY4;
        private VelretorMenuItem miviewYX3;
        private VelretorMenuItem miviewYX4;
        private VelretorMenuItem miviewYZnone;
        private VelretorMenuItem miviewYZ3;
        private VelretorMenuItem miviewYZ4;
        private VelretorMenuItem miviewZY3;
        private VelretorMenuItem miviewZY4;
        private VelretorMenuItem miviewxznone;
        private VelretorMenuItem miviewxz3;
        private VelretorMenuItem miviewxz4;
        private VelretorMenuItem miviewzx3;
        private VelretorMenuItem miviewzx4;
        /// <summary>
        /// This is the main graph view. PerformDrawing checks it for null before use, and the
        /// ChannelIndex setter calls it directly.
        /// </summary>
        private GraphControl graphControl;
        private VelretorMenuItem migraphtrans;
        private VelretorMenuItem migraphLimitShow;
        private VelretorMenuItem migraphLimitNo;
        private VelretorMenuItem migraphColor;
        private VelretorMenuItem migraphAutoPlane;
        private VelretorMenuItem misubIntErr;
        private VelretorMenuItem misubUnwrap;

    }
}
