using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using TelmeDor;
using CGraphVector = AlnoTo.Direct.Channel.GraphicsLine.CGraphVector;

namespace PelnoZo
{
    // The fields, constructor and small members of GraphControl that its other partial files use but none declares.
    public partial class GraphControl : TouchEventControl
    {
        /// <summary>A view as it was (for undo/redo of view changes).</summary>
        public class PreviousView
        {
            public double PreviousFi, PreviousTheta, PreviousOX, PreviousOY, PreviousScaling;
            public bool PreviousMirrorX, PreviousMirrorY, PreviousAxChange;
            public int PreviousWidth, PreviousHeight;
        }

        /// <summary>Colours under the arms of the tool cross, to put back when it moves.</summary>
        struct CrossPixels { public Color Xp, Xn, Yp, Yn; }

        /// <summary>The zoom window: centre and half sizes in pixels.</summary>
        struct ZoomWindow { public int Xcen, Xdis, Ycen, Ydis; }

        public event EventHandler EventClickClear;

        // view angles of the preset views (degrees)
        const double FiXZ = 0, FiIso = 315, ThetaIso = 300, FiCar = 0, ThetaCar = 270;
        const int CrossLength = 10;
        const int BaseVectorLength = 20;
        const int maxListCount = 100000;
        const int imZoomPixel = 40;
        const int iBmpoff = 4;

        readonly object graphLock = new object();
        Bitmap theBitmap;
        Graphics theGraphics;
        int oldWidth = -1, oldHeight = -1;
        int chIndex;
        public bool start = true;
        bool AfterLoad;
        bool bGraph = true, bGraphLine, bline, bFKR, b5D, bMill;
        bool balwayscalc;
        bool bSetG0, bSetG40, bSetG53, bSetParallel, bSetAutoClear, bNeedScope;
        bool bClickItemNextPrev;
        CMath.IntBits bitsGraph = new CMath.IntBits();
        int drawPlane;
        int drawPointLineNr;
        int minDigit = 4, iUnit = 3;
        int stepMove = 10;
        long lastsenderr;
        int[] changeView = new int[6];
        public uint[] Pointer;
        int[] iPointerPlotted;
        CMath.IntBits channelsChecked;
        bool[] channelsReal { get { return realChannels; } }
        GraphicProjectPhase.cPoint[] lastCrossPoint;
        CrossPixels[,] CrossColor;
        GraphicTestVector pointActCross;
        List<uint> drawIdList = new List<uint>();
        List<GraphicProjectPhase.cPoint> RectangleCoordsList = new List<GraphicProjectPhase.cPoint>();
        List<PreviousView> UndoList = new List<PreviousView>(), RedoList = new List<PreviousView>();
        PreviousView CurrentPv = new PreviousView();
        ZoomWindow ZW;
        int foundIndex = -1;
        CGraphVector foundItemAct, foundItemBefore;
        FGraphSave FGS;

        // limits, stock, denied area, work offsets (set by the graph window)
        public bool ShowLimits, StockShow;
        public double LimitXmin, LimitXmax, LimitYmin, LimitYmax, LimitZmin, LimitZmax;
        public double StockXmin, StockXmax, StockYmin, StockYmax, StockZmin, StockZmax;
        public int StockDir;
        public int StockWPindex = -1, ActWPindex = -1;
        public double StockWPX, StockWPY, StockWPZ, StockWPI, StockWPJ, StockWPK, ActWPX, ActWPY, ActWPZ;
        double dStockOffX, dStockOffY, dStockOffZ;
        public int DeniedAreaPlane;
        public double DeniedAreaXmin, DeniedAreaXmax, DeniedAreaYmin, DeniedAreaYmax, DeniedAreaZmin, DeniedAreaZmax;
        public Color ColorDrawArea = Color.Orange;
        int drawArea1x, drawArea1y, drawArea2x, drawArea2y, drawArea3x, drawArea3y, drawArea4x, drawArea4y;
        int drawLimCornDn1x, drawLimCornDn1y, drawLimCornDn2x, drawLimCornDn2y, drawLimCornDn3x, drawLimCornDn3y, drawLimCornDn4x, drawLimCornDn4y;
        int drawLimCornUp1x, drawLimCornUp1y, drawLimCornUp2x, drawLimCornUp2y, drawLimCornUp3x, drawLimCornUp3y, drawLimCornUp4x, drawLimCornUp4y;
        int drawStCornDn1x, drawStCornDn1y, drawStCornDn2x, drawStCornDn2y, drawStCornDn3x, drawStCornDn3y, drawStCornDn4x, drawStCornDn4y;
        int drawStCornUp1x, drawStCornUp1y, drawStCornUp2x, drawStCornUp2y, drawStCornUp3x, drawStCornUp3y, drawStCornUp4x, drawStCornUp4y;

        // tool
        public bool ToolEnable, ToolLengthEnable;
        int toolQ;
        double toolRval, toolLval, toolLengthX, toolLengthY, toolLengthZ;
        int toolSize, toolSizeL, toolSizeX, toolSizeY, toolSizepx, toolSizepy;
        Point ToolLoc, ToolLocLength, PBVOrigo;

        // measuring
        string strDiamX = "X", strDiamY = "Y", strDiamZ = "Z";
        double measDiamX = 1, measDiamY = 1, measDiamZ = 1;

        // drawing tools
        Pen myPen = new Pen(Color.Green), redPen = new Pen(Color.Red), greenPen = new Pen(Color.Green), bluePen = new Pen(Color.Blue);
        Pen penTool = new Pen(Color.White), penMeas = new Pen(Color.Yellow);
        SolidBrush brushRed = new SolidBrush(Color.Red), brushGreen = new SolidBrush(Color.Green), brushBlue = new SolidBrush(Color.Blue);
        SolidBrush brushtool = new SolidBrush(Color.FromArgb(128, Color.Gray));
        StringFormat sf = new StringFormat(), sf2 = new StringFormat();
        Bitmap imZoom = new Bitmap(imZoomPixel, imZoomPixel);
        Image bmpZoom, bmpMove, bmpSelect, bmpClear;
        Rectangle rectZ, rectS, rectM;
        ImageAttributes imageAttrZ = new ImageAttributes(), imageAttrS = new ImageAttributes(), imageAttrM = new ImageAttributes();

        public GraphControl()
        {
            int n = Math.Max(1, Config.NumberOfChannels);
            Pointer = new uint[n];
            iPointerPlotted = new int[n];

            if (realChannels == null || realChannels.Length < n)
                SetRealChannels();
            lastCrossPoint = new GraphicProjectPhase.cPoint[n];
            CrossColor = new CrossPixels[CrossLength, n];
            MouseCoordsList = new List<GraphicProjectPhase.cPoint>();
            MinMax = new int[4];
            CrossPen = new Pen(Color.White);
            Trans = new GraphTrans();
            Trans.Scaling = 1.0;
            Trans.Clear(true);
            Trans.GetRefresh();
            iBmpsize = 32;
            minPixel = 2;
            DoubleBuffered = true;
            // the bitmap the path is plotted into, renewed at each resize
            oldWidth = Width; oldHeight = Height;
            sizeSave = Size;
            theBitmap = new Bitmap(Math.Max(1, Width), Math.Max(1, Height));
            theGraphics = Graphics.FromImage(theBitmap);
            NrWorkChanged = new int[n];
            NrLostPointCount = new int[n];
            percentOf = new int[n];
            Trans.Changed += (t, f, ox, oy, sc, mx, my, ax) => EventTransValueChange?.Invoke(this, t, f, ox, oy, sc, mx, my, ax, EventArgs.Empty);
        }

        public delegate void EventTransValueChangeDelegate(Control sender, bool Theta, bool Fi, bool OX, bool OY, bool Scaling, bool MirrorX, bool MirrorY, bool AxChange, EventArgs e);
        /// <summary>The view (angles, shift, scale, mirror, axis swap) changed: the window plots the path again.</summary>
        public event EventTransValueChangeDelegate EventTransValueChange;

        /// <summary>Channels whose path this view draws (a bit a channel).</summary>
        public CMath.IntBits ChannelsChecked { get { return channelsChecked; } set { channelsChecked = value; } }
        public void SetChannelsChecked(int ch, bool set) { channelsChecked[ch] = set; }

        /// <summary>Counts of the window's reading: work offset changes (G54..G59) and lost vectors, a channel each.</summary>
        public int[] NrWorkChanged, NrLostPointCount;
        int[] percentOf;
        /// <summary>Diameter of the stock (lathe), set by the window from the tool and work stock.</summary>
        public double StockDmin;
        /// <summary>false: a click does not step through the views.</summary>
        public bool EnableChangeView = true;

        /// <summary>Marks the channels that are in use (the graph draws only those).</summary>
        public static void SetRealChannels()
        {
            realChannels = new bool[Math.Max(1, Config.NumberOfChannels)];
            for (int i = 0; i < realChannels.Length; i++)
                realChannels[i] = AlnoTo.Parameters.Params.ArrayChannelsUsed != null && i < AlnoTo.Parameters.Params.ArrayChannelsUsed.Length
                                  && AlnoTo.Parameters.Params.ArrayChannelsUsed[i];
        }
        static bool[] realChannels;

        /// <summary>Vectors of the channel that are plotted.</summary>
        public int PointerPlotted(int ch) { return iPointerPlotted[ch]; }
        public int GetDrawPointEndNr() { return drawPointLineNr; }

        /// <summary>Progress of the reading over all drawn channels, from the percent of channel ch.</summary>
        public int CalcPercent(int ch, int percent)
        {
            percentOf[ch] = percent;
            int sum = 0, n = 0;
            for (int i = 0; i < percentOf.Length; i++)
                if (i == ch || (channelsChecked[i] && channelsReal[i]))
                {
                    sum += percentOf[i];
                    n++;
                }
            return sum / n;
        }

        public void SetAfterLoad(bool set) { AfterLoad = set; }
        public void SetGraphAutoClear(bool set) { bSetAutoClear = set; }
        public void SetGraphG0(bool set) { bSetG0 = set; }
        public void SetGraphG40(bool set) { bSetG40 = set; }
        public void SetGraphG53(bool set) { bSetG53 = set; }
        public void SetGraphParallel(bool set) { bSetParallel = set; }

        /// <summary>A state of the kernel's graph (enumGraphState) that changes the drawing; the scope modes draw in machine coordinates.</summary>
        public void SetGraphMode(AlnoTo.Direct.Channel.GraphicsLine.enumGraphState state, bool set)
        {
            bitsGraph[(int)state] = set;
            if (state == AlnoTo.Direct.Channel.GraphicsLine.enumGraphState.GrScopeMode)
                bNeedScope = set;
        }

        /// <summary>Diameter axes show their values doubled, named D.</summary>
        public void SetDiamProp(bool x, bool y, bool z)
        {
            measDiamX = x ? 2 : 1; strDiamX = x ? "DX" : "X";
            measDiamY = y ? 2 : 1; strDiamY = y ? "DY" : "Y";
            measDiamZ = z ? 2 : 1; strDiamZ = z ? "DZ" : "Z";
        }

        /// <summary>Tool of a channel: plane (G17..G19), radius, length and its Q (cutting edge) position.</summary>
        public void SetTooldata(int ch, int plane, double radius, double length, int q)
        {
            if (ch != chIndex) return;
            toolRval = radius;
            toolLval = length;
            toolQ = q;
            CalcToolDataToPixel(Trans.ActNVector);
        }

        /// <summary>Tool direction (length vector) of a channel.</summary>
        public void SetToolLength(int ch, double x, double y, double z)
        {
            if (ch != chIndex) return;
            toolLengthX = x; toolLengthY = y; toolLengthZ = z;
        }

        // the item a click found
        public int GetClickItemIndex { get { return foundIndex; } }
        public bool GetClickItemNextPrev { get { return bClickItemNextPrev; } }
        /// <summary>The found vector (act) or the one before it, as text; mode 10: stepped to by next/previous.</summary>
        public string GetClickItemInfo(bool act, int mode)
        {
            return (mode == 10 ? "next/prev " : "") + (act ? foundItemAct : foundItemBefore).ToString();
        }

        // undo and redo of view changes
        PreviousView TakeView()
        {
            return new PreviousView
            {
                PreviousFi = Trans.Fi, PreviousTheta = Trans.Theta, PreviousOX = Trans.OX, PreviousOY = Trans.OY, PreviousScaling = Trans.Scaling,
                PreviousMirrorX = Trans.MirrorX, PreviousMirrorY = Trans.MirrorY, PreviousAxChange = Trans.AxChange, PreviousWidth = Width, PreviousHeight = Height
            };
        }

        static bool SameView(PreviousView a, PreviousView b)
        {
            return a.PreviousFi == b.PreviousFi && a.PreviousTheta == b.PreviousTheta && a.PreviousOX == b.PreviousOX && a.PreviousOY == b.PreviousOY
                   && a.PreviousScaling == b.PreviousScaling && a.PreviousMirrorX == b.PreviousMirrorX && a.PreviousMirrorY == b.PreviousMirrorY
                   && a.PreviousAxChange == b.PreviousAxChange;
        }

        void ApplyView(PreviousView p)
        {
            Trans.SetEventStartStop(true);
            Trans.Fi = p.PreviousFi; Trans.Theta = p.PreviousTheta; Trans.OX = p.PreviousOX; Trans.OY = p.PreviousOY;
            Trans.Scaling = p.PreviousScaling; Trans.MirrorX = p.PreviousMirrorX; Trans.MirrorY = p.PreviousMirrorY; Trans.AxChange = p.PreviousAxChange;
            Trans.GetRefresh();
            Trans.SetEventStartStop(false);
        }

        /// <summary>Keeps the view shown now for undo (after the path was drawn in it).</summary>
        public void SetUndoRedo()
        {
            PreviousView p = TakeView();
            if (UndoList.Count > 0 && SameView(UndoList[UndoList.Count - 1], p))
                return;
            UndoList.Add(p);
            if (UndoList.Count > 20) UndoList.RemoveAt(0);
            RedoList.Clear();
        }

        /// <summary>Back to the view before; false if there is none.</summary>
        public bool UndoView()
        {
            if (UndoList.Count < 2) return false;
            RedoList.Add(UndoList[UndoList.Count - 1]);
            UndoList.RemoveAt(UndoList.Count - 1);
            ApplyView(UndoList[UndoList.Count - 1]);
            return true;
        }

        public bool RedoView()
        {
            if (RedoList.Count == 0) return false;
            PreviousView p = RedoList[RedoList.Count - 1];
            RedoList.RemoveAt(RedoList.Count - 1);
            UndoList.Add(p);
            ApplyView(p);
            return true;
        }

        // the zoom window: smaller, larger, and zooming the view onto it
        public void ZoomWinIn()
        {
            if (ZW.Xdis > 10 && ZW.Ydis > 10) { ZW.Xdis = ZW.Xdis * 4 / 5; ZW.Ydis = ZW.Ydis * 4 / 5; }
            Rectangle();
        }

        public void ZoomWinOut()
        {
            if (ZW.Xdis * 5 / 4 < sizeSave.Width / 2 && ZW.Ydis * 5 / 4 < sizeSave.Height / 2) { ZW.Xdis = ZW.Xdis * 5 / 4; ZW.Ydis = ZW.Ydis * 5 / 4; }
            Rectangle();
        }

        public void ZoomWinSet()
        {
            ClearRectangle();
            if (ZW.Xdis <= 0 || ZW.Ydis <= 0 || sizeSave.Width <= 0 || sizeSave.Height <= 0) return;
            double scale = Math.Min(sizeSave.Width / (2.0 * ZW.Xdis), sizeSave.Height / (2.0 * ZW.Ydis));
            Zoom(scale, (short)(ZW.Xcen * 100 / sizeSave.Width), (short)(ZW.Ycen * 100 / sizeSave.Height));
        }

        /// <summary>Ends a drag whose release never came (the pointer is up again).</summary>
        public void CheckTouchMoveTick()
        {
            if ((bDown || bDownTouch) && Control.MouseButtons == MouseButtons.None)
            {
                bDown = bDownTouch = false;
                Invalidate();
            }
        }

        EventHandler _eGraphClick;
        /// <summary>A click found (or did not find) a path item: GetClickItemIndex, GetClickItemInfo.</summary>
        public event EventHandler EventGraphClickItem { add { _eGraphClick += value; } remove { _eGraphClick -= value; } }

        /// <summary>Searches the graph item under the last click (runs in its own thread).</summary>
        void StartClickFirstGraphItem()
        {
            SetClickPoint(stX, stY, bstEnd, dsX, dsY, dsZ, areaSize);
        }

        /// <summary>Steps to the next variant (mirror/axis swap or quadrant) of the view kind shown now.</summary>
        void ChangeView()
        {
            if (!EnableChangeView) return;
            int kind = changeView[0];
            int max = kind < 2 ? 4 : 8;
            int next = changeView[kind + 1] % max + 1;
            switch (kind)
            {
                case 0: SetViewIso(next); break;
                case 1: SetViewCar(next); break;
                case 2: SetViewXY(next); break;
                case 3: SetViewXZ(next); break;
                case 4: SetViewYZ(next); break;
            }
            changeView[kind + 1] = next;
        }

        // the view, as the graph window's settings panel reads and sets it
        public double TransFi { get { return Trans.Fi; } set { Trans.Fi = value; Invalidate(); } }
        public double TransTheta { get { return Trans.Theta; } set { Trans.Theta = value; Invalidate(); } }
        public double TransOX { get { return Trans.OX; } set { Trans.OX = value; Invalidate(); } }
        public double TransOY { get { return Trans.OY; } set { Trans.OY = value; Invalidate(); } }
        public double TransScaling { get { return Trans.Scaling; } set { Trans.Scaling = value; Invalidate(); } }
        public bool TransMirrorX { get { return Trans.MirrorX; } set { Trans.MirrorX = value; Invalidate(); } }
        public bool TransMirrorY { get { return Trans.MirrorY; } set { Trans.MirrorY = value; Invalidate(); } }
        public bool TransAxChange { get { return Trans.AxChange; } set { Trans.AxChange = value; Invalidate(); } }

        /// <summary>Tool radius and length in pixels at the current scale.</summary>
        void CalcToolDataToPixel(GraphicProjectPhase.NVector n)
        {
            GraphicTestVector p = GraphicProjectPhase.ProjectPhaseI(new GraphicTestVector(toolRval, toolRval, 0), Trans.Trans, n);
            toolSizepx = (int)Math.Min(10000, Math.Abs(p.X * Trans.Scaling));
            toolSizepy = (int)Math.Min(10000, Math.Abs(p.Y * Trans.Scaling));
        }
    }
}
