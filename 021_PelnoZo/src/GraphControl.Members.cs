using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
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
        bool start = true;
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
        bool[] channelsReal;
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
        Color ColorDrawArea = Color.Orange;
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

            channelsReal = new bool[n];
            for (int i = 0; i < n; i++)
                channelsReal[i] = AlnoTo.Parameters.Params.ArrayChannelsUsed != null && i < AlnoTo.Parameters.Params.ArrayChannelsUsed.Length
                                  && AlnoTo.Parameters.Params.ArrayChannelsUsed[i];
            lastCrossPoint = new GraphicProjectPhase.cPoint[n];
            CrossColor = new CrossPixels[CrossLength, n];
            MouseCoordsList = new List<GraphicProjectPhase.cPoint>();
            CrossPen = new Pen(Color.White);
            Trans.Scaling = 1.0;
            Trans.Clear(true);
            Trans.GetRefresh();
            iBmpsize = 32;
            minPixel = 2;
            DoubleBuffered = true;
        }

        public event EventHandler _eGraphClick;

        /// <summary>Searches the graph item under the last click (runs in its own thread).</summary>
        void StartClickFirstGraphItem()
        {
            SetClickPoint(stX, stY, bstEnd, dsX, dsY, dsZ, areaSize);
        }

        /// <summary>Steps to the next variant (mirror/axis swap or quadrant) of the view kind shown now.</summary>
        void ChangeView()
        {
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
