using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TelmeDor;

namespace CynoNex
{
    public partial class FWoff
    {
        // The screen's state that its parts read and write (declared nowhere else).
        private System.ComponentModel.IContainer components;
        private const double PIvalue = System.Math.PI;

        // offsets shown: work offset (G54 = 0, G54.1 P1 = 6, ...), tool offset geometry / wear (local numbers)
        private int workoffsetnumber, workoffsetnumberT, workoffsetnumberWP, saveWorkT = -10;
        private int tooloffsetnumber, tooloffsetnumberwear;
        private int nrSubWork = AlnoTo.Direct.Config.NumberOfSubWorkOffset;
        private AlnoTo.Parameters.Params.FormTypeEnum formTypeActive = AlnoTo.Parameters.Params.FormTypeEnum.Mill;

        // axes of the channel: global X/Y/Z, local X/Y/Z, the pair shown, the reference (tool length) axis
        private int axX = -1, axY = -1, axZ = -1, axLocX = -1, axLocY = -1, axLocZ = -1;
        private int ax1 = -1, ax2 = -1, axLoc1 = -1, axLoc2 = -1, RefAxis = -1, axToolDir = -1;
        private List<int> axXparallel = new List<int>(), axYparallel = new List<int>(), axZparallel = new List<int>();
        private List<int> listID = new List<int>();
        private bool bRefAxisNeg, bZaxAll;

        // 5-axis: rotary axes, their directions and fixed angles, rotation matrices
        private int axRotFirst = -1, axRotSec = -1, axRotDirFirst, axRotDirSec;
        private bool IA1, IA2, RD1, RD2, bRTL, bRTM, bRotZEn;
        private char c5DTyp = '0';
        private double dRot, dRot1Angle, dRot2Angle, dRot1FixAngle, dRot2FixAngle, dRotRoundingValue;
        private double dRot1X, dRot1Y, dRot1Z, dRot2X, dRot2Y, dRot2Z;
        private CMatrix matrix1 = new CMatrix(), matrix2 = new CMatrix();
        private CMatrixVector vectorOffs5D = new CMatrixVector();

        // positions shown per local axis
        private SortedList<int, double> AbsPos = new SortedList<int, double>(), MachPos = new SortedList<int, double>(), WoffPos = new SortedList<int, double>();
        private SortedList<int, double> ToffgPos = new SortedList<int, double>(), ToffwPos = new SortedList<int, double>();

        // modes of the screen
        private bool bStateWork = true, bTouchT, bTouchWP, bWorkEdit, bWorkP, bEditComment, bEnOffsetNr, bEnWorkNr = true;
        private bool bLathe, bLoad, bNeedRQ, bSendCalR, bDiam, bDiamR, WorkNrSeparated;
        private int typeRQ = -1, typeTextbox, iMessIndex;
        private double LimitWearMax = Config.LimitWearValueMax, LimitWearMin = Config.LimitWearValueMin;

        // layout
        private Size clientSize, WindowsSize;
        private Point locToolNr, locWorkNr;
        private Rectangle rectRQ;
        private int heightBmp, heightRQ, initleft, scrollSize = SystemInformation.VerticalScrollBarWidth, sizeComPict = 4;
        private double ControlRatio = 1;
        private float DefaultFontSize = 12f;
        private string FontType = "Tahoma";
        private FontStyle fontstyleNr = FontStyle.Bold;
        private Font Newfont1, Newfont2;
        private Color colorbackWork = Color.White;
        private Image[] imQs = new Image[10];
        private Rectangle RWorkoffsetTb;
        private string strActText = "", strCommDef = "", strNotEqual = "";
    }
}
