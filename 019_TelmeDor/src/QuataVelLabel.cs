/*
 * Draws an axis position readout as a Windows Forms control. From left to right it shows an
 * optional common-value icon, status glyphs, a diameter mark, the axis name, the channel digits,
 * the sign, the value right-aligned in a fixed-width field and the unit, plus an optional limit
 * bar with a marker for the actual position. Property setters store state, call MeasureWidth with
 * a selector that recomputes the cached pixel widths of the parts they affect, and then
 * Invalidate. OnPaint hands off to DrawText, which lays the parts out from those cached widths.
 * DrawText also records the bar start, length and marker offset, which the pointer and mouse
 * handlers later read to hit-test the marker and turn a drag into values raised through
 * EventChangeMachPos. Pressing certain areas swaps the value for an H-correction, rotation, slant
 * or common value until release.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.ComponentModel;

namespace TelmeDor
{
    /// <summary>
    /// All sizing is cached by MeasureWidth and all drawing happens in DrawText, so any new visual
    /// part needs both a width term there and a draw step here.
    /// </summary>
    public class QuataVelLabel : TouchEventControl
    {
        #region Constant / Readonly

        /// <summary>
        /// Mehr Fett für Achsname
        /// </summary>
        private static bool ShowBigAxisName = false;

        #endregion

        #region Var

        /// <summary>
        /// Shared by every instance: the first constructor loads the icon and its natural size,
        /// which MeasureWidth later scales down to the control height.
        /// </summary>
        private static Image imCmn = null;
        private static Size sizeCmn = new Size(0,0);

        /// <summary>
        /// Chooses in DrawText whether the limit bar starts at the axis name (true) or at the start
        /// of the value field (false).
        /// </summary>
        private bool bnewlimit = true;

        // Mach Limit Stuff
        private bool bEnChangePosByMouse = false;
        /// <summary>
        /// Set on press when the press lands on the limit marker; while it is true, OnMouseMove
        /// keeps converting x into new values, and release clears it after firing the end event.
        /// </summary>
        private bool bclickLimit = false;
        /// <summary>
        /// Set by a press on a rotary axis that has no limits; while set, DrawText widens the bar
        /// range to plus and minus twice RollAmountValue.
        /// </summary>
        private bool bChangeMach = false;
        /// <summary>
        /// Marker x offset relative to the bar start from the last paint, or NaN when no marker was
        /// drawn; the press hit test compares against it.
        /// </summary>
        private float fLimitVisPos = 0.0f;
        /// <summary>
        /// Last pointer x seen during a drag; ChangeMouseLocation raises an event only when x
        /// differs from it.
        /// </summary>
        private int lastLimitpos = 0;

        /// <summary>
        /// Common-value feature switch, its press-to-show flag and the value whose non-zero state
        /// makes the icon appear.
        /// </summary>
        private bool bCommonEn = false;
        private bool bVisibleCommValue = false;
        private double dCommonVal = 0.0;

        private SolidBrush brushPoint = new SolidBrush(Color.Gold);

        /// <summary>
        /// Off-screen target used when double buffering is off; with double buffering it stays 1x1
        /// because graphicsBuffer is then used only to measure text.
        /// </summary>
        private Bitmap bitmapBuffer = null;
        private Graphics graphicsBuffer = null;

        /// <summary>
        /// Last formatted value text, kept so the Value setter can skip repaints when the visible
        /// digits do not change.
        /// </summary>
        private string strValue = "";
        private string strValueOld = "";
        private string chAxis = "X";
        private string strAxisName = "X";
        /// <summary>
        /// Formatted actual position from SetLimitMinMax; null until the first change is formatted.
        /// </summary>
        private string strMach = null;
        private string strMachOld = null;
        private string strCh = "1";
        private string strUnit = "mm";
        /// <summary>
        /// Magnitude of dbValue, recomputed in every DrawText before formatting.
        /// </summary>
        private double dbValue = 0.0;
        private double dbValueAbs = 0.0;
        private bool bDiamIs = false;
        private bool bVisDiam = false;
        private int iHcorrNr = 0;
        private bool bVisibleHValue = false;
        private bool bVisibleRotValue = false;
        private bool bVisibleRealValue = false;
        private bool bNeedRealVisible = false;
        private bool bNeedRealVisibleClick = false;
        /// <summary>
        /// Number of characters of chAxis that are shown (0 to 3), and the number of "W" widths
        /// reserved for the name column.
        /// </summary>
        private int iLengthAxisName = 1;
        /// <summary>
        /// -1 means the name column uses the measured width; any other value is a fixed width in
        /// pixels.
        /// </summary>
        private int iWidthMaxAxisName = -1;
        /// <summary>
        /// Decimal places used by every numeric format in this control.
        /// </summary>
        private int iLengthFrac = 3;
        /// <summary>
        /// Minimum character count the formatted value is padded to on the left.
        /// </summary>
        private int iLengthReal = 6;
        private int iLengthCh = 1;
        private float iWidthDiam = 0f;
        private float iHeightDiam = 0f;
        /// <summary>
        /// Scale applied to measured glyph widths; the constructor lowers it to 0.6472, while
        /// fHeight becomes 0.9.
        /// </summary>
        private float fWidth = (1.0f);
        private float fHeight = 1.0f;
        private bool bGraphEnabled = false;

        private bool bSignEnabled = true;
        private bool bRefIs = false;
        private bool bNoloop = false;
        private bool bAny = false;
        private byte bBraked = 0;

        private System.Drawing.Font fontUnit = null;
        private System.Drawing.Font fontGraph = null;
        private System.Drawing.Font fontDiam = null;
        private System.Drawing.Font fontName = null;

        private System.Drawing.SolidBrush fTextBrush = new System.Drawing.SolidBrush(System.Drawing.SystemColors.GrayText);

        private System.Drawing.Pen fPenLimit = new System.Drawing.Pen(System.Drawing.SystemColors.ControlText, 3);     // für Achsenrahmen
        private System.Drawing.Pen fPen = new System.Drawing.Pen(System.Drawing.SystemColors.ControlText);             // Für PositionsShowRahmen

        /// <summary>
        /// Left shifts of a quarter of the respective font size, applied at draw time to the big,
        /// graph and unit fonts.
        /// </summary>
        private float offsetB = 0.0f;    // Für mit BigName
        private float offsetG = 0.0f;    // Für mit Graph
        private float offset = 0.0f;     // Ohne Add
        /// <summary>
        /// Value field rectangle relative to the control, rebuilt in MeasureWidth and exposed
        /// through the TextBox properties and the rotation or slant hit test.
        /// </summary>
        private Point pLoc = new Point(0, 0);
        private Size sizeText = new Size(0, 0);
        private float fullWidth = 0.0f;
        private float fullHeight = 0.0f;
        private float iHeight = 0.0f;
        private float iWidthCh = 0.0f;
        private float iWidthAxis = 0.0f;
        private float iWidthSgn = 0.0f;
        private float iWidthAxisReal = 0.0f;
        private float ifontsize = 0.0f;
        private float ifontYdif = 0.0f;
        private float ifontYcor = 0.0f;
        private float iWidthReal = 0.0f;
        private float iWidthComma = 0.0f;
        private float iWidthUnit = 0.0f;
        private float iSub = 0.0f;
        private float iWidthGraph = 0.0f;
        private float iHeightGraph = 0.0f;
        private float iWidthCmn = 0.0f;
        private float iHeightCmn = 0.0f;
        private float iWidthRot = 0.0f;
        private float iHeightRot = 0.0f;
        /// <summary>
        /// Last applied size, so OnResize does its work only when the size actually changes.
        /// </summary>
        private int oldWidth = 0;
        private int oldHeight = 0;
        private int heightDif = 0;

        // Speichern von Max,Min,Act
        private double MachMin = 0.0;
        private double MachMax = 0.0;
        private double MachAct = 0.0;
        /// <summary>
        /// Tolerance for limit comparisons, rebuilt by LengthFrac as ten to the power of minus
        /// (decimals + 1); the default matches 3 decimals.
        /// </summary>
        private double MachminStep = 0.0001;
        /// <summary>
        /// Far alignment makes DrawText treat the x it passes as the right end of the value text.
        /// </summary>
        private StringFormat stringF = new StringFormat();

        /// <summary>
        /// Pixel start and width of the limit bar, rewritten on each paint and read by
        /// ChangeMouseLocation to map x to a value.
        /// </summary>
        private float limitstart = 0.0f;
        private float limitlength = 0.0f;
        private bool bVisibleLimit = false;

        /// <summary>
        /// Axis index passed unchanged to EventChangeMachPos handlers.
        /// </summary>
        private int localAxisNr = -1;

        /// <summary>
        /// Set when new limits are stored; a later call with unset limits (-10, -10) and an
        /// unchanged actual clears it with one repaint.
        /// </summary>
        private bool bneedrefresh = false;
        
        public bool PropertyRotary = false;

        /// <summary>
        /// For a rotary axis without limits, the drag range spans minus to plus twice this value,
        /// so 360 gives -720 to 720.
        /// </summary>
        public double RollAmountValue = 360.0;

        /// <summary>
        /// Shown in place of the value while VisibleHValue is set; the rotation and slant values
        /// play the same part for their modes.
        /// </summary>
        public double ValueHCorr = 0.0;

        public double ValueRotate = 0.0;
        private byte vRotateAxis = 0;

        public double ValueSlant = 0.0;
        private byte vSlantAxis = 0;

        private bool bVisibleSlantValue = false;

        /// <summary>
        /// Backing delegate for EventChangeMachPos; null while nothing is subscribed.
        /// </summary>
        private EventChangeMachPosDelegate _rMachChange;

        private IContainer components = null;

        #endregion

        /// <summary>
        /// Order matters: graphicsBuffer must exist before InitializeComponent resizes the control
        /// and before MeasureWidth measures, and the fonts must exist before the final
        /// MeasureWidth(0).
        /// </summary>
        public QuataVelLabel()
        {
            DoubleBuffered = Config.DoubleBuffered;
            if (Height < 10) Height = 10;
            if (Width < 10) Width = 10;

            // With double buffering the control paints straight onto e.Graphics, so the bitmap
            // only backs a measuring Graphics.
            if (DoubleBuffered) bitmapBuffer = new Bitmap(1, 1);
            else bitmapBuffer = new Bitmap(Width, Height);
            graphicsBuffer = System.Drawing.Graphics.FromImage(bitmapBuffer);
            graphicsBuffer.TextRenderingHint = TextRenderingHint.AntiAlias;

            InitializeComponent();

            // Loads the icon once per process; later instances reuse the static image and size.
            if (imCmn == null)
            {
                imCmn = ResourceBitmap.TransOffs;
                sizeCmn = imCmn.Size;
            }

            // 1.0 - 0.3528 leaves a width scale of 0.6472.
            fWidth -= 0.3528f;
            fHeight = 0.9f;

            if (ShowBigAxisName) fontName = new System.Drawing.Font(Font.Name, Font.Size, System.Drawing.FontStyle.Bold);
            else fontName = new System.Drawing.Font(Font.Name, Font.Size, System.Drawing.FontStyle.Regular);
            // Derived fonts in the constructor: unit and channel at 0.4 times the size, a
            // monospace glyph font at half size and the diameter mark at 0.6 times the size; the
            // Font setter rebuilds all of them.
            fontUnit = new System.Drawing.Font(Font.Name, Font.Size * 0.4f, System.Drawing.FontStyle.Regular);
            fontGraph = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, Font.Size / 2.0f, Font.Style);
            fontDiam = new System.Drawing.Font(Font.Name, Font.Size * 0.6f, Font.Style);

            stringF.Alignment = StringAlignment.Far;
            // Selector 0 fills every cached width and the layout totals.
            MeasureWidth(0);
        }

        /// <summary>
        /// Releases designer components first, then the buffer, its Graphics and the fonts, brushes
        /// and pens this control created.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            if (disposing)
            {
                if (bitmapBuffer != null) bitmapBuffer.Dispose(); bitmapBuffer = null;
                if (graphicsBuffer != null) graphicsBuffer.Dispose(); graphicsBuffer = null;
                if (stringF != null) stringF.Dispose(); stringF = null;

                if (fontUnit != null) fontUnit.Dispose(); fontUnit = null;
                if (fontGraph != null) fontGraph.Dispose(); fontGraph = null;
                if (fontDiam != null) fontDiam.Dispose(); fontDiam = null;
                if (fontName != null) fontName.Dispose(); fontName = null;

                if (fTextBrush != null) fTextBrush.Dispose(); fTextBrush = null;
                if (fPen != null) fPen.Dispose(); fPen = null;
                if (fPenLimit != null) fPenLimit.Dispose(); fPenLimit = null;
                if (brushPoint != null) brushPoint.Dispose(); brushPoint = null;

                // Resetting the strings after disposal makes later reads see empty text instead of
                // stale content.
                strValue = string.Empty;
                strValueOld = string.Empty;
                chAxis = string.Empty;
                strAxisName = string.Empty;
                strMach = null;
                strMachOld = null;
                strCh = string.Empty;
                strUnit = string.Empty;
            }
        }

        #region Property Rel

        /// <summary>
        /// Stores the value and formats it with iLengthFrac decimals, padded to iLengthReal
        /// characters; with 3 and 6, 1.5 becomes " 1.500". It invalidates only when that text
        /// changes, or always in real-value mode, where digits beyond the rounded ones are shown.
        /// </summary>
        public double Value
        {
            get
            {
                return dbValue;
            }
            set
            {
                if (dbValue == value) return;
                dbValue = value;
                strValue = dbValue.ToString("F" + iLengthFrac).PadLeft(iLengthReal);
                if ((strValue != strValueOld) || bNeedRealVisible)
                {
                    strValueOld = strValue;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Setting this does not remeasure, so the extra 8 pixels in FullHeight appear only after
        /// the next MeasureWidth call.
        /// </summary>
        public bool VisibleLimit
        {
            get { return bVisibleLimit; }
            set { bVisibleLimit = value; }
        }

        /// <summary>
        /// act = +Infinity means no new actual position, and min = max = -10 means limits were
        /// never set. When act is infinite and the limits are unchanged, the method returns at
        /// once.
        /// </summary>
        public void SetLimitMinMax(double act, double min, double max)
        {
            if ((act == double.PositiveInfinity) && (MachMin == min) && (MachMax == max)) return;

            Boolean NeverSet = (min == max) && (min == -10.0);
            Boolean ActNo = (act == MachAct);

            // With limits unset, a pending refresh from earlier limits and no new actual, one
            // repaint removes the old bar.
            if (NeverSet && bneedrefresh && ActNo)
            {
                bneedrefresh = false;       // nicht weitermachen für alte Sachen
                Invalidate();
            }

            // Continues only when the actual position or a real (set) limit differs from the
            // stored one.
            if (!ActNo || ((min != MachMin) && !NeverSet) || ((max != MachMax) && !NeverSet))
            {
                // An infinite act leaves MachAct as it is and counts as no new actual.
                if (act != double.PositiveInfinity) MachAct = act;
                else ActNo = true;

                // This condition is the negation of NeverSet, so the placeholder pair is never
                // stored as real limits.
                if ((min != max) || (min != -10.0))
                {
                    // neue Werte
                    MachMin = min;
                    MachMax = max;
                    bneedrefresh = true;
                    ActNo = true;
                }

                // Nur wenn nicht nötig schon einen neuen Wert malen (Bei 0 - 0 isch immer einer nötig)
                if (!ActNo)
                {
                    // Starts from "no repaint needed" only when the bar is hidden; with the bar
                    // visible, a changed formatted position forces a repaint, while identical text
                    // sets ActNo back to true.
                    ActNo = !bVisibleLimit;  // Man ja net rausfallen
                    strMach = MachAct.ToString("F" + iLengthFrac).PadLeft(iLengthReal);
                    if (strMach != strMachOld) strMachOld = strMach;
                    else ActNo = true;
                }

                // Skips the repaint when nothing forces one and the actual is inside the limits by
                // more than MachminStep; with 0..100 and actual 50 it returns, while at 100 it
                // repaints so the marker can turn red.
                if (((MachAct - MachminStep) > MachMin) && ((MachAct + MachminStep) < MachMax) && ActNo) return;
                Invalidate();
            }
        }

        /// <summary>
        /// Enables dragging the limit marker in CheckMouseLocation; drag only starts on a press
        /// inside the bar band while VisibleLimit is set.
        /// </summary>
        public bool ChangeMachPosByMouse
        {
            get { return bEnChangePosByMouse; }
            set
            {
                if (bEnChangePosByMouse == value) return;
                bEnChangePosByMouse = value;
            }
        }

        /// <summary>
        /// Selector 6 remeasures the unit width and the rotation glyph.
        /// </summary>
        public string TextUnit
        {
            get { return strUnit; }
            set
            {
                if (strUnit == value) return;
                strUnit = value;
                MeasureWidth(6);
                Invalidate();
            }
        }

        public string TextChannel
        {
            get { return strCh; }
            set
            {
                if (strCh == value) return;
                strCh = value;
                MeasureWidth(2);
                Invalidate();
            }
        }

        /// <summary>
        /// Keeps at most 3 characters; the displayed name is then cut to LengthAxisName, so "XYZW"
        /// is stored as "XYZ" and shown as "X" when the length is 1.
        /// </summary>
        public string TextAxis
        {
            get { return chAxis; }
            set
            {
                if (chAxis == value) return;
                if (value.Length > 3) chAxis = value.Remove(3, value.Length - 3);
                else chAxis = value;
                strAxisName = chAxis;
                if (chAxis.Length > iLengthAxisName) strAxisName = chAxis.Remove(iLengthAxisName, chAxis.Length - iLengthAxisName);
                MeasureWidth(1);
                Invalidate();
            }
        }

        public int LocalAxisIndex
        {
            get { return localAxisNr; }
            set { localAxisNr = value; }
        }

        /// <summary>
        /// Value field position in parent coordinates, built by adding Left and Top to the local
        /// pLoc.
        /// </summary>
        public Point TextBoxLocation
        {
            get { return new Point(pLoc.X + Left, pLoc.Y + Top); }
        }

        public Size TextBoxSize
        {
            get { return sizeText; }
        }

        public Rectangle TextBoxBounds
        {
            get { return new Rectangle(pLoc.X + Left, pLoc.Y + Top, sizeText.Width, sizeText.Height); }
        }

        /// <summary>
        /// Last limit bar start rounded to an integer; it is rewritten at every paint.
        /// </summary>
        public int LimitStartLoc
        {
            get { return Convert.ToInt32(limitstart); }
        }

        public bool SignEnabled
        {
            get { return bSignEnabled; }
            set
            {
                if (bSignEnabled == value) return;
                bSignEnabled = value;
                MeasureWidth(3);
                Invalidate();
            }
        }

        public bool EnabledGraph
        {
            get { return bGraphEnabled; }
            set
            {
                if (bGraphEnabled == value) return;
                bGraphEnabled = value;
                MeasureWidth(7);
                Invalidate();
            }
        }

        /// <summary>
        /// Toggling resets the press flag and remeasures the icon column; no repaint is requested
        /// here.
        /// </summary>
        public bool CommonEnabled
        {
            get
            {
                return bCommonEn;
            }
            set
            {
                if (bCommonEn != value)
                {
                    bCommonEn = value;
                    bVisibleCommValue = false;
                    MeasureWidth(10);
                }
            }
        }

        public double CommonValue
        {
            get
            {
                return dCommonVal;
            }
            set
            {
                if (dCommonVal == value) return;

                dCommonVal = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Write-only, and ignored while the common feature is disabled; presses set it and
        /// releases clear it.
        /// </summary>
        public bool VisibleCommValue
        {
            set
            {
                if (!bCommonEn) return;
                if (bVisibleCommValue == value) return;
                bVisibleCommValue = value;
                Invalidate();
            }
        }

        public bool PropertyRefOK
        {
            get { return bRefIs; }
            set
            {
                if (bRefIs == value) return;
                bRefIs = value;
                Invalidate();
            }
        }

        /// <summary>
        /// DrawText shows 1 as ►, 2 as ◄ and any other non-zero value as ▼ in the graph column.
        /// </summary>
        public byte PropertyBraked
        {
            get { return bBraked; }
            set
            {
                if (bBraked == value) return;
                bBraked = value;
                Invalidate();
            }
        }

        public bool PropertyNoloop
        {
            get { return bNoloop; }
            set
            {
                if (bNoloop == value) return;
                bNoloop = value;
                Invalidate();
            }
        }

        public bool PropertyAny
        {
            get { return bAny; }
            set
            {
                if (bAny == value) return;
                bAny = value;
                Invalidate();
            }
        }

        public bool PropertyDiam
        {
            get { return bDiamIs; }
            set
            {
                if (bDiamIs == value) return;
                bDiamIs = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Selector 9 sets the diameter column width to zero when hidden, so the axis name moves
        /// left.
        /// </summary>
        public bool VisibleDiam
        {
            get { return bVisDiam; }
            set
            {
                if (bVisDiam == value) return;
                bVisDiam = value;
                MeasureWidth(9);
                Invalidate();
            }
        }

        /// <summary>
        /// Repaints on every assignment, even an unchanged one; while set, the value field shows
        /// "H&lt;nr&gt;=" and the unit and limit marker are hidden.
        /// </summary>
        public bool VisibleHValue
        {
            set
            {
                bVisibleHValue = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Non-zero draws a frame around the axis name and makes a press on the name show the H
        /// value.
        /// </summary>
        public int ValueHcorrNr
        {
            get { return iHcorrNr; }
            set
            {
                if (iHcorrNr == value) return;
                iHcorrNr = value;
                Invalidate();
            }
        }

        public byte ValueRotateAxis
        {
            get { return vRotateAxis; }
            set
            {
                if (vRotateAxis == value) return;
                vRotateAxis = value;
                Invalidate();
            }
        }

        public bool VisibleRotValue
        {
            set
            {
                bVisibleRotValue = value;
                Invalidate();
            }
        }

        public byte ValueSlantAxis
        {
            get { return vSlantAxis; }
            set
            {
                if (vSlantAxis == value) return;
                vSlantAxis = value;
                Invalidate();
            }
        }

        public bool VisibleSlantValue
        {
            set
            {
                bVisibleSlantValue = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Only enables the press-to-show toggle of the unrounded value; nothing is repainted here.
        /// </summary>
        public bool VisibleRealValue
        {
            set
            {
                bVisibleRealValue = value;
            }
        }

        /// <summary>
        /// Turns the unrounded value display on or off directly, repainting only on change.
        /// </summary>
        public bool VisibleRealValueWithoutClick
        {
            set
            {
                // Wenn Änderung
                if (bNeedRealVisible != value)
                {
                    bNeedRealVisible = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Negative lengths are ignored; selector 4 remeasures the digit width used for the field
        /// size.
        /// </summary>
        public int LengthReal
        {
            get { return iLengthReal; }
            set
            {
                if (iLengthReal == value || value < 0) return;
                iLengthReal = value;
                MeasureWidth(4);
                Invalidate();
            }
        }

        /// <summary>
        /// Remeasures the digit and decimal point widths; with 0 decimals MeasureWidth drops the
        /// decimal point width.
        /// </summary>
        public int LengthFrac
        {
            get { return iLengthFrac; }
            set
            {
                if (iLengthFrac == value || value < 0) return;
                iLengthFrac = value;
                MeasureWidth(4);
                MeasureWidth(5);

                // 3 decimals give 0.0001; 0 decimals would give 0.1, and 8 decimals would give
                // 1e-9, which is raised to the 1e-7 floor.
                MachminStep = Math.Pow(10, -value - 1);     // Wenn LengthFrac 3 dann 3 Kommsstellen z.B.
                if (MachminStep > 0.1) MachminStep = 0.1;
                else if (MachminStep < 0.0000001) MachminStep = 0.0000001;

                Invalidate();
            }
        }

        public int LengthChannel
        {
            get { return iLengthCh; }
            set
            {
                if (iLengthCh == value || value < 0) return;
                iLengthCh = value;
                MeasureWidth(2);
                Invalidate();
            }
        }

        /// <summary>
        /// Accepts only 0 to 3, matching the 3-character cap in TextAxis.
        /// </summary>
        public int LengthAxisName
        {
            get { return iLengthAxisName; }
            set
            {
                if (iLengthAxisName == value || value <= -1 || value >= 4) return;
                iLengthAxisName = value;
                strAxisName = chAxis;
                if (chAxis.Length > iLengthAxisName) strAxisName = chAxis.Remove(iLengthAxisName, chAxis.Length - iLengthAxisName);
                MeasureWidth(1);
                Invalidate();
            }
        }

        /// <summary>
        /// Negative values, including -1, are rejected, so this setter can only change a fixed
        /// column width.
        /// </summary>
        public int WidthFullAxisName
        {
            get { return iWidthMaxAxisName; }
            set
            {
                if ((iWidthMaxAxisName == value) || (value < 0)) return;
                iWidthMaxAxisName = value;
                MeasureWidth(8);
                Invalidate();
            }
        }

        /// <summary>
        /// Selector: 0 all, 1 axis name, 2 channel, 3 sign, 4 digit, 5 decimal point, 6 unit, 7
        /// graph glyphs, 9 diameter, 10 icon; the layout totals at the end are rebuilt on every
        /// call.
        /// </summary>
        private void MeasureWidth(int what)
        {
            // Because the range check stops at 9, a request for 10 becomes 0 and remeasures every
            // part; 8 matches no block and only refreshes the totals.
            if ((what < 0) || (what > 9)) what = 0;
            SizeF msSize;
            

            // Reserves the name column as the first "W" scaled by fWidth plus the rest of the
            // string unscaled; if one W measures 20 and three measure 50, the width is 0.6472*20 +
            // 30 ≈ 42.9.
            if ((what == 1) || (what == 0))
            {
                msSize = new SizeF(0, 0);
                String strX = "";
                float msLeft = 0;
                for (int iT = 0; iT < iLengthAxisName; iT++) strX += "W";
                if (strX.Length >= 1) msSize = graphicsBuffer.MeasureString(strX.Substring(0, 1), Font);
                msLeft = msSize.Width;
                msSize = graphicsBuffer.MeasureString(strX, Font);
                // Letztes Zeichen ist Leerzeichen oder \n
                msSize.Width -= msLeft;
                iWidthAxis = fWidth * msLeft + msSize.Width;
                ifontsize = Font.Size;
                // An empty reserve string (length 0) measures with zero height, so a single "W"
                // supplies the line height instead.
                if (msSize.Height == 0)
                {
                    msSize = graphicsBuffer.MeasureString("W", Font);
                    iHeight = fHeight * msSize.Height;
                    // ifontYdif is the vertical gap between the line cell and the font size;
                    // Windows CE takes 40% of it, other platforms take half.
                    if (Config.GetPlatformCE)// Wince
                    {
                        ifontYdif = (iHeight - ifontsize) * 0.4f;
                    }
                    else
                    {
                        ifontYdif = (iHeight - ifontsize) / 2;
                    }
                }
                else
                {
                    iHeight = fHeight * msSize.Height;
                    if (Config.GetPlatformCE)// Wince
                    {
                        ifontYdif = (iHeight - ifontsize) * 0.4f;
                    }
                    else
                    {
                        ifontYdif = (iHeight - ifontsize) / 2;
                    }
                }

                // Frame padding for the H-correction box: 1 to 3 pixels by gap size, so a gap of
                // 2.5 gives 2.
                if (ifontYdif > 0)
                {
                    if (ifontYdif > 3) ifontYcor = +3;
                    else if (ifontYdif > 2) ifontYcor = +2;
                    else ifontYcor = +1;
                }
                else ifontYcor = 0;
                

                // Same measurement as above, but for the name actually shown; DrawText uses it to
                // place the channel digits.
                msSize = new SizeF(0, 0);
                if (strAxisName.Length >= 1) msSize = graphicsBuffer.MeasureString(strAxisName.Substring(0, 1), Font);

                // Letztes Zeichen ist Leerzeichen oder \n
                msLeft = msSize.Width;
                msSize = graphicsBuffer.MeasureString(strAxisName, Font);
                msSize.Width -= msLeft;

                iWidthAxisReal = fWidth * msLeft + msSize.Width;
            }

            // Channel digits use the small font; iSub pushes them down by 80% of the height
            // difference so they sit low beside the name.
            if ((what == 2) || (what == 0))
            {
                msSize = graphicsBuffer.MeasureString("0", fontUnit);
                iWidthCh = fWidth * msSize.Width;
                iSub = (iHeight - fHeight * msSize.Height) * 0.8f;
            }

            if ((what == 3) || (what == 0))
            {
                msSize = graphicsBuffer.MeasureString("+", Font);
                iWidthSgn = fWidth * msSize.Width;
            }

            if ((what == 4) || (what == 0))
            {
                msSize = graphicsBuffer.MeasureString("0", Font);
                iWidthReal = fWidth * msSize.Width;
            }

            if ((what == 5) || (what == 0))
            {
                msSize = graphicsBuffer.MeasureString(".", Font);
                iWidthComma = fWidth * msSize.Width;
            }

            if ((what == 6) || (what == 0))
            {
                msSize = new SizeF(0, 0);
                if (strUnit.Length >= 1) msSize = graphicsBuffer.MeasureString(strUnit.Substring(0, 1), fontUnit);
                float msLeft = msSize.Width;
                msSize = graphicsBuffer.MeasureString(strUnit, fontUnit);
                msSize.Width -= msLeft;
                // Adds 3 pixels of spacing after the unit; an empty unit gets width 0, and
                // fullWidth later drops that spacing too.
                iWidthUnit = fWidth * msLeft + msSize.Width + 3;
                if ((msLeft == 0) && (msSize.Width == 0)) iWidthUnit = 0;

                // Width of the rotation mark, used unscaled to place the slant arrow to the right
                // of it.
                msSize = graphicsBuffer.MeasureString("®", fontGraph);
                iWidthRot = msSize.Width;
                iHeightRot = msSize.Height;
            }

            if ((what == 7) || (what == 0))
            {
                // Reserves width only while the graph column is on; height stays from the last
                // measurement.
                if (bGraphEnabled)
                {
                    msSize = graphicsBuffer.MeasureString("‼", fontGraph);
                    iWidthGraph = fWidth * msSize.Width;
                    iHeightGraph = fHeight * msSize.Height;
                }
                else iWidthGraph = 0;
            }

            if ((what == 9) || (what == 0))
            {
                if (bVisDiam)
                {
                    msSize = graphicsBuffer.MeasureString("Ø", fontDiam);
                    iWidthDiam = fWidth * msSize.Width;
                    iHeightDiam = fHeight * msSize.Height;
                }
                else iWidthDiam = 0;
            }

            if ((what == 10) || (what == 0))
            {
                iWidthCmn = 0;
                iHeightCmn = 0;
                if (bCommonEn)
                {
                    // Shrinks the icon to the control height while keeping its aspect ratio; a
                    // 32x32 icon in a 20-pixel control becomes 20x20.
                    iHeightCmn = sizeCmn.Height;
                    iWidthCmn = sizeCmn.Width;
                    if (iHeightCmn > Height)
                    {
                        if (iHeightCmn > 0) iWidthCmn = iWidthCmn * Height / iHeightCmn;
                        iHeightCmn = Height;
                    }
                }
            }

            // These zero widths override the measured values above, so hidden decimal points and
            // signs take no space in any total.
            if (iLengthFrac == 0) iWidthComma = 0;
            if (!bSignEnabled) iWidthSgn = 0;

            fullHeight = iHeight;
            // Adds room for the limit bar below the text.
            if (bVisibleLimit)  fullHeight += 8;

            float minsize = iWidthAxis;
            if (iWidthMaxAxisName != -1) minsize = iWidthMaxAxisName;
            // Total width: icon, two graph columns, diameter, name column (measured or fixed),
            // channel digits, fixed gaps, sign, one digit width per integer and decimal place,
            // decimal point, unit and a trailing gap.
            fullWidth = iWidthCmn + 2 * iWidthGraph + iWidthDiam + 2	// NewChar & Diam width
                + minsize + (iWidthCh * iLengthCh)					// Axis Width min or fix
                + 2 + 3 + iWidthSgn	+ iWidthReal * (iLengthReal + iLengthFrac)
                + iWidthComma + iWidthUnit + 2; // width ref or brake
            if (iWidthUnit == 0) fullWidth -= 3;

            heightDif = Convert.ToInt32((Height - iHeight) / 2);
            if (heightDif < 0) heightDif = 0;

            // Value field start; DrawText computes the same sum, so the value column lines up with
            // this rectangle.
            pLoc = new Point(Convert.ToInt32(iWidthCmn + 2 * iWidthGraph + iWidthDiam + minsize + (iWidthCh * iLengthCh)), 0);
            sizeText = new Size(Convert.ToInt32((iWidthSgn + iWidthReal * (iLengthReal + iLengthFrac) + iWidthComma + 3 + 2)),
                Convert.ToInt32(iHeight));

            // Quarter-size shifts; with a 12-point font, offsetB is -3.
            offsetB = -0.25f * (Font.Size);
            offsetG = -0.25f * (fontGraph.Size);
            offset = -0.25f * (fontUnit.Size);
            // TextAlign für randoffset
            CalcLimitStart();
        }

        /// <summary>
        /// Provisional bar start used before any paint; DrawText replaces limitstart with the drawn
        /// position each time.
        /// </summary>
        private void CalcLimitStart()
        {
            limitstart = 0.0f;

            if (bGraphEnabled) limitstart += 2 * iWidthGraph + 2;
            if (bVisDiam) limitstart += iWidthDiam;
            if (strAxisName.Length > 0)
            {
                limitstart += offsetB;
            }

            limitstart -= 3.0f;
        }

        public int FullWidth
        {
            get
            {
                return Convert.ToInt32(fullWidth);
            }
        }

        public int FullHeight
        {
            get
            {
                return Convert.ToInt32(fullHeight);
            }
        }

        /// <summary>
        /// Rebuilds every derived font when the name, size or style changes, or when the unit font
        /// is not at 0.6 times the new size, then remeasures everything.
        /// </summary>
        public override System.Drawing.Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                if ((Font.Name != value.Name) || (Font.Size != value.Size) || (Font.Style != value.Style) || (fontUnit.Size != (value.Size * 0.6f)))
                {
                    base.Font = value;
                    if (fontUnit != null) fontUnit.Dispose();
                    if (fontGraph != null) fontGraph.Dispose();
                    if (fontDiam != null) fontDiam.Dispose();
                    if (fontName != null) fontName.Dispose();

                    if (ShowBigAxisName) fontName = new System.Drawing.Font(value.Name, value.Size, System.Drawing.FontStyle.Bold);
                    else fontName = new System.Drawing.Font(value.Name, value.Size, System.Drawing.FontStyle.Regular);
                    // Derived sizes below 1 point are raised to 1, so a 1.5-point base font gives
                    // a 1-point unit font instead of 0.9.
                    if ((value.Size * 0.6f) <= 1) fontUnit = new System.Drawing.Font(value.Name, 1, System.Drawing.FontStyle.Regular);
                    else fontUnit = new System.Drawing.Font(value.Name, value.Size * 0.6f, System.Drawing.FontStyle.Regular);
                    if ((value.Size * 0.5f) <= 1) fontGraph = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 1, System.Drawing.FontStyle.Bold);
                    else fontGraph = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, value.Size / 2.0f, System.Drawing.FontStyle.Bold);
                    if ((value.Size * 0.6f) <= 1) fontDiam = new System.Drawing.Font(value.Name, 1, value.Style); // Falls Stil bleibt ?!
                    else fontDiam = new System.Drawing.Font(value.Name, value.Size * 0.6f, value.Style);

                    MeasureWidth(0);
                    Invalidate();
                }
            }
        }

        public int FontDifY
        {
            get { return Convert.ToInt32(ifontYdif); }
        }

        #endregion //Property

        #region Service function

        /// <summary>
        /// Rounds up: Convert.ToInt32 rounds to the nearest integer with ties to even, and one is
        /// added when that fell below; 2.3 gives 3, 2.5 gives 3 and 2.7 gives 3.
        /// </summary>
        private int Rounding(float value)
        {
            int ret = Convert.ToInt32(value);
            if (Convert.ToSingle(ret) < value) ret++;
            return ret;
        }

        /// <summary>
        /// Uses WidthNow as a left-to-right cursor: each optional part draws at the cursor and
        /// advances it by its cached width.
        /// </summary>
        private void DrawText(System.Drawing.Graphics gr)
        {
            if (gr.TextRenderingHint != TextRenderingHint.AntiAlias)
                gr.TextRenderingHint = TextRenderingHint.AntiAlias;

            string strV = "";
            float WidthNow = 0;
            float fValSt = 0;
            float fUnitStart = 0;
            float minsize = iWidthAxis;
            if (iWidthMaxAxisName != -1) minsize = iWidthMaxAxisName;

            // The disabled state greys text, frame and limit pens; enabled, the limit bar is dark
            // blue.
            if (Enabled)
            {
                fTextBrush.Color = ForeColor;
                fPen.Color = ForeColor;
                fPenLimit.Color = Color.DarkBlue;
            }
            else
            {
                fTextBrush.Color = SystemColors.GrayText;
                fPen.Color = SystemColors.GrayText;
                fPenLimit.Color = SystemColors.GrayText;
            }

            float yPosi = 0;

            // MACRO
            if (bCommonEn)
            {
                // The icon is centred vertically and drawn only for a non-zero common value, but
                // its width is always reserved while the feature is on.
                yPosi = (Height - iHeightCmn) / 2;
                if (yPosi < 0) yPosi = 0;
                if (dCommonVal != 0) gr.DrawImage(imCmn, WidthNow, yPosi, iWidthCmn, iHeightCmn);

                WidthNow = iWidthCmn;
            }

            // The text is centred vertically, except when the limit bar is visible; then it is
            // pinned to the top so the bar fits below.
            yPosi = (Height - iHeight) / 2;
            if (VisibleLimit) yPosi = 0;
            if (yPosi < 0) yPosi = 0;

            // Graph Stuff / Diam Stuff
            if (bGraphEnabled)
            {
                // The first graph column shows ‼ while not referenced and • when PropertyAny is
                // set; the second shows the brake arrow and the no-loop mark.
                float yG = iHeightGraph * 0.2f;
                if (!bRefIs) gr.DrawString("‼", fontGraph, fTextBrush, WidthNow + offsetG, yPosi + yG);
                if (bAny) gr.DrawString("•", fontGraph, fTextBrush, WidthNow + offsetG, yPosi + iHeightGraph);
                WidthNow += iWidthGraph;

                if (bBraked > 0)
                {
                    if (bBraked == 1) gr.DrawString("►", fontGraph, fTextBrush, WidthNow + offsetG, yPosi + yG);
                    else if (bBraked == 2) gr.DrawString("◄", fontGraph, fTextBrush, WidthNow + offsetG, yPosi + yG);
                    else gr.DrawString("▼", fontGraph, fTextBrush, WidthNow + offsetG, yPosi + yG);
                }

                if (bNoloop)
                {
                    if (Config.EnablePosNewChar) gr.DrawString("Ө", fontGraph, fTextBrush, WidthNow + offsetG, yPosi + iHeightGraph);
                    else gr.DrawString("▲", fontGraph, fTextBrush, WidthNow + offsetG, yPosi + iHeightGraph);
                }

                WidthNow = WidthNow + iWidthGraph + 2;
            }

            if (bVisDiam)
            {
                // The H-correction frame surrounds the diameter mark (when shown), the name and
                // the channel digits; without the mark it starts after the diameter column.
                if (iHcorrNr != 0)
                {
                    float HcorrDif = WidthNow - 2;
                    if (!bDiamIs) HcorrDif = WidthNow + iWidthDiam - 2;
                    if (HcorrDif < 0) HcorrDif = 0;

                    if (bDiamIs) gr.DrawRectangle(fPen, HcorrDif, yPosi + ifontYdif - ifontYcor, iWidthDiam + iWidthAxisReal + (iWidthCh * iLengthCh) + 2, ifontsize + 2 * ifontYcor);
                    else gr.DrawRectangle(fPen, HcorrDif, yPosi + ifontYdif - ifontYcor, iWidthAxisReal + (iWidthCh * iLengthCh) + 2, ifontsize + 2 * ifontYcor);
                }

                if (bDiamIs) gr.DrawString("Ø", fontDiam, fTextBrush, WidthNow + offsetG, yPosi + ((iHeight - iHeightDiam) / 2));

                WidthNow += iWidthDiam;
            }
            else
            {
                if (iHcorrNr != 0)
                {
                    float HcorrDif = WidthNow - 2;
                    if (HcorrDif < 0) HcorrDif = 0;

                    gr.DrawRectangle(fPen, HcorrDif, yPosi + ifontYdif - ifontYcor, iWidthAxisReal + (iWidthCh * iLengthCh) + 2, ifontsize + 2 * ifontYcor);
                }
            }

            // The name's x becomes the limit bar's left anchor when bnewlimit is set.
            if (strAxisName.Length > 0) fValSt = WidthNow + offsetB;

            if (strAxisName.Length > 0) gr.DrawString(strAxisName, fontName, fTextBrush, WidthNow + offsetB, yPosi);
            WidthNow += iWidthAxisReal;

            strV = strCh;
            // The channel text is cut to LengthChannel characters, so "12" with length 1 draws
            // "1".
            if (strCh.Length > iLengthCh) strV = strCh.Remove(iLengthCh, strCh.Length - iLengthCh);
            if (strV.Length > 0) gr.DrawString(strV, fontUnit, fTextBrush, WidthNow + offset, yPosi + iSub);

            // Braucht man net so Komisch formatiert
            dbValueAbs = dbValue;
            if (dbValue < 0)
            {
                strV = "-";
                dbValueAbs = dbValue * -1;
            }
            else
            {
                strV = "+";
            }

            // Jumps to the fixed value field start instead of continuing from the actual name
            // width, matching pLoc so values align even when names differ in width.
            WidthNow = iWidthCmn + 2 * iWidthGraph + iWidthDiam + minsize + (iWidthCh * iLengthCh);
            if (bSignEnabled)
            {
                // The separate sign column is used only when the sign is not prefixed to the value
                // and no H, rotation or common override is showing.
                if(!Config.SignBeforValue && !bVisibleHValue && !bVisibleRotValue && !bVisibleCommValue)// + - Position bei Normaler Positionsanzeige
                    gr.DrawString(strV, Font, fTextBrush, WidthNow + offsetB, yPosi);
            }

            // Override text takes precedence in this order: common value, rotation, slant, then H
            // correction.
            if (bVisibleHValue || bVisibleRotValue || bVisibleCommValue || bVisibleSlantValue)
            {
                if (bVisibleCommValue)        // Macro Anzeigen
                {
                    strV = "=" + dCommonVal.ToString("F" + iLengthFrac).PadLeft(iLengthReal);
                }
                else if (bVisibleRotValue)    // Rot Value Anzeigen
                {
                    if (vRotateAxis == 0) strV = "";
                    else
                    {
                        // Codes 17, 18 and 19 get their named labels; any other non-zero code
                        // shows as "R" plus the number.
                        if (vRotateAxis == 17) strV = "3Dz";
                        else if (vRotateAxis == 18) strV = "3Dy";
                        else if (vRotateAxis == 19) strV = "3Dx";
                        else strV = "R" + vRotateAxis;
                        strV += "=" + ValueRotate.ToString("F" + iLengthFrac).PadLeft(iLengthReal);             // Rotationswert (Unnütz)
                    }
                }
                else if (bVisibleSlantValue)
                {
                    if (vSlantAxis == 0) strV = "";
                    else
                    {
                        if (vSlantAxis == 3) strV = "S1+";
                        else if (vSlantAxis == 4) strV = "S2+";
                        else strV = "S" + vSlantAxis;
                        strV += "=" + ValueSlant.ToString("F" + iLengthFrac).PadLeft(iLengthReal);             // Slantwert (Unnütz)
                    }
                }
                else strV = "H" + iHcorrNr + "=" + ValueHCorr.ToString("F" + iLengthFrac).PadLeft(iLengthReal);
                
            }
            else
            {
                // Real-value mode trims the unrounded text to about LengthReal + LengthFrac
                // characters; with 6 and 3, 1.23456789012 keeps 8 digits after its point and gives
                // "1.23456789". Text without a decimal point leaves part empty and stays
                // unchanged, and any exception keeps the untrimmed string.
                if (bVisibleRealValue && bNeedRealVisible)
                {
                    // Get Rounded Version of value for real value range
                    // Error if wrong string result
                    try
                    {
                        strV = dbValueAbs.ToString();
                        strV = strV.Replace(",", ".");
                        int index = strV.IndexOf("E");     // E Zahl
                        int indexP = strV.IndexOf(".");    // Zahl am Pezial
                        int length = LengthReal + LengthFrac;
                        if (index > -1)
                            length -= strV.Length - index;
                        if (indexP > -1)
                        {
                            length -= indexP;
                            if (indexP + 1 + length > strV.Length)
                                length = strV.Length - (indexP + 1);
                        }
                        if (length < 0) length = 0;
                        String part = "";
                        if (indexP > -1) part = strV.Substring(0, indexP + 1 + length);
                        if (index > -1) part += strV.Substring(index, strV.Length - index);
                        // Only change if any number follow
                        if (part.Length > 0) strV = part;
                    }
                    catch
                    {
                    }
                }
                else strV = dbValueAbs.ToString("F" + iLengthFrac).PadLeft(iLengthReal);

                // The prefixed sign is added only for negative values, or for positives when
                // SignPlusVisible is set.
                if (Config.SignBeforValue && bSignEnabled && !bVisibleHValue && !bVisibleRotValue && !bVisibleCommValue)
                {
                    if (dbValue < 0) strV = "-" + strV;
                    else if (Config.SignPlusVisible) strV = "+" + strV;
                }
            }
            // ToString uses the current culture, so a comma decimal separator is normalised to a
            // point here.
            strV = strV.Replace(",", ".");

            // Skips the gap and the sign column to reach the digits.
            WidthNow += 3 + iWidthSgn;

            // The digit area width; the value is right-aligned to its end, and the unit starts
            // right after it.
            fUnitStart = iWidthReal * (iLengthReal + iLengthFrac) + iWidthComma;
            
            gr.DrawString(strV, Font, fTextBrush, WidthNow + fUnitStart - offsetB, yPosi, stringF);

            if (Config.EnabledDebugger)
            {
                gr.DrawRectangle(fPen, WidthNow, yPosi, fUnitStart - offsetB, iHeight);
                gr.DrawRectangle(fPen, WidthNow, yPosi, fUnitStart - offsetB, iHeight - ifontYdif);
            }

            // Zeichen für Limit
            float iLimCorr = 0;
            // With bnewlimit the bar length grows by the distance from the name to the value
            // field, so the bar spans name and value.
            if (bnewlimit) iLimCorr = WidthNow - fValSt;
            else fValSt = WidthNow;

            limitstart = fValSt - 3.0f;
            limitlength = fUnitStart + iLimCorr;

            double MaxPos = MachMax;
            double MinPos = MachMin;
            // During a drag on a rotary axis without limits, the bar maps the range minus to plus
            // twice RollAmountValue.
            if ((PropertyRotary) && (MachMin == MachMax) && bChangeMach)
            {
                MaxPos = 2.0 * RollAmountValue;
                MinPos = -2.0 * RollAmountValue;
            }


            // Equal limits mean no range and no bar; the bar is also hidden while the H or
            // rotation override is shown.
            if (MinPos != MaxPos)
            {
                if (!bVisibleHValue && !bVisibleRotValue)     // Wenn H-Wert gezeigt wird muss das Limit Zeichen nicht gezeichnet werden
                {
                    // Da der StiftFarbe auf fPen.Color schaut der ja alle sind muss der originale eine änderung erfahren
                    Color savecol = fPen.Color;
                    try
                    {
                        // Bar thickness scales with the height in integer steps: 40 pixels give 2,
                        // and anything under 20 gives 1.
                        int mwidth = Height / 20;
                        if (mwidth < 1) mwidth = 1;
                        fPenLimit.Width = mwidth;
                        float position = 0;
                        // At or below the minimum the marker sits at -1, at or above the maximum
                        // at the bar's end, and otherwise linearly in between; with a 101-pixel
                        // bar, limits 0..100 and actual 25, it lands at 25.
                        if ((MachAct - MachminStep) <= MinPos) position = -1.0f;
                        else if((MachAct + MachminStep) >= MaxPos) position = fUnitStart + iLimCorr;
                        else if( !Double.IsNaN(MachAct))
                            position = Convert.ToSingle((fUnitStart + iLimCorr - 1) * (MachAct - MinPos) / (MaxPos - MinPos));

                        // The bar line is drawn along the bottom edge of the control, centred on
                        // its own thickness.
                        gr.DrawLine(fPenLimit, fValSt - 3.0f, Height - mwidth + mwidth / 2 , fValSt + fUnitStart + iLimCorr, Height - mwidth + mwidth / 2);
                        // The marker is drawn only for a referenced axis and turns red when the
                        // position falls outside the bar; otherwise its offset is cleared to NaN,
                        // which disables the press hit test.
                        if (!position.Equals(float.NaN) && bRefIs)
                        {
                            fLimitVisPos = position;
                            if ((position < 0) || (position > fUnitStart + iLimCorr -1))  fPen.Color = Color.Red;
                            else fPen.Color = Color.Black;
                            fPen.Width = 1;
                            gr.DrawLine(fPen, fValSt - 2.0f + position, Height - mwidth * 2 - 1, fValSt - 2.0f + position, Height - mwidth / 2);

                            // Marker height comes from the vertical font gap, limited to 4 to 10
                            // pixels.
                            float height = ifontYdif - 2;       // Höhe des Zeichens
                            if (height > 10) height = 10;
                            if (height < 4) height = 4;

                            
                            float anzweiter = Convert.ToInt32(height / 2.0f) + 1;
                            int rlocY = 0;

                            // Draws horizontal lines from the top down, narrowing every second
                            // row, so the shape points down at the bar; height 4 gives half-widths
                            // 2, 2, 1, 1.
                            for (int hI = Convert.ToInt32(height); hI > 0; hI--)
                            {
                                if (hI % 2 == 0) anzweiter--;
                                rlocY = Height - mwidth - hI - 1;
                                gr.DrawLine(fPen, fValSt - 2.0f + position - anzweiter, rlocY,
                                    fValSt - 2.0f + position + anzweiter, rlocY);
                            }
                        }
                        else fLimitVisPos = Single.NaN;
                    }
                    catch { }

                    if (fPen.Width > 1) fPen.Color = savecol;
                    fPen.Width = 1;
                }
            }

            // The unit is hidden while the H or rotation override text occupies the field.
            if (strUnit.Length > 0 && !bVisibleHValue && !bVisibleRotValue)
                gr.DrawString(strUnit, fontUnit, fTextBrush, WidthNow + fUnitStart + offset + 2, yPosi + iSub);

            // The ® mark after the value shows that a rotation is active, unless the common value
            // is being shown.
            if (!bVisibleCommValue && vRotateAxis != 0 && ValueRotate != 0)
            {
                float yG = iHeightGraph * 0.2f;
                gr.DrawString("®", fontGraph, fTextBrush, WidthNow + fUnitStart + offset + 2, yPosi + yG);
            }

            // Slanted
            if (!bVisibleSlantValue && vSlantAxis != 0 && strUnit.Length > 0)
            {
                // The slant mark is a diagonal arrow in a square of side min(sizeX, sizeY),
                // centred in the space right of the rotation mark, with its head at the top right.
                float yG = iHeightGraph * 0.2f;
                float fOldLineWidth = fPenLimit.Width;
                fPenLimit.Width = 1;
                int startX = Convert.ToInt32(WidthNow + fUnitStart + offset + 2 + iWidthRot);
                int startY = Convert.ToInt32(yPosi + yG);
                int sizeX = (int)fullWidth - startX;
                int sizeY = Convert.ToInt32(iSub - yG);
                // The arrowhead leg length is half the square height, capped at 10; above 5 the
                // shaft is thickened with two side lines.
                int slewX = sizeY / 2;
                if (slewX > 10) slewX = 10;
                int sizeXR = sizeX;
                if (sizeX > sizeY) sizeXR = sizeY;
                gr.DrawLine(fPenLimit, startX + (sizeX - sizeXR) / 2, startY + sizeY, startX + (sizeX - sizeXR) / 2 + sizeXR, startY);
                if (slewX > 5)
                {
                    gr.DrawLine(fPenLimit, startX + (sizeX - sizeXR) / 2, startY + sizeY - 1, startX + (sizeX - sizeXR) / 2 + sizeXR - 1, startY);
                    gr.DrawLine(fPenLimit, startX + (sizeX - sizeXR) / 2 + 1, startY + sizeY, startX + (sizeX - sizeXR) / 2 + sizeXR, startY + 1);
                }
                gr.DrawLine(fPenLimit, startX + (sizeX - sizeXR) / 2 + sizeXR - slewX, startY, startX + (sizeX - sizeXR) / 2 + sizeXR, startY);
                gr.DrawLine(fPenLimit, startX + (sizeX - sizeXR) / 2 + sizeXR, startY, startX + (sizeX - sizeXR) / 2 + sizeXR, startY + slewX);
                // Fills the arrowhead with lines from leg length 3 up to slewX.
                for (int i = 3; i <= slewX; i++)
                {
                    gr.DrawLine(fPenLimit, startX + (sizeX - sizeXR) / 2 + sizeXR - i, startY,
                        startX + (sizeX - sizeXR) / 2 + sizeXR, startY + i);
                }
                if (fOldLineWidth != 1) fPenLimit.Width = fOldLineWidth;
            }
        }

        #endregion 

        #region Component-Designer invoked

        /// <summary>
        /// Double buffered, DrawText paints straight to e.Graphics. Otherwise it clears the private
        /// bitmap to BackColor, draws into it and copies it in one step.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (DoubleBuffered)             // If Double Buffer enabled
            {
                // Wenn Double Buffer dadrin passiert normaler weise nix
                // Was auch gewollt ist bzw so sein SOLLTE
                DrawText(e.Graphics);
            }
            else
            {
                graphicsBuffer.Clear(BackColor);
                if (Config.EnabledDebugger) graphicsBuffer.DrawRectangle(Config.PenRed, 0, 0, Width - 1, Height - 1);
                DrawText(graphicsBuffer);
                e.Graphics.DrawImage(bitmapBuffer, 0, 0);
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// Without double buffering the background is skipped, because the bitmap cleared to
        /// BackColor covers the whole client area.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (DoubleBuffered)
            {
                // Nur mit Double Buffer der Hintergrund 
                base.OnPaintBackground(e);
            }
        }

        /// <summary>
        /// Recreates the private bitmap at the new size; a later Width or Height below 10 is raised
        /// back to 10.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (oldWidth!=Width || oldHeight!= Height)
            {
                oldWidth = Width;
                oldHeight = Height;
                if (!DoubleBuffered)
                {
                    if (bitmapBuffer != null) { bitmapBuffer.Dispose(); bitmapBuffer = null; }
                    if (graphicsBuffer != null) { graphicsBuffer.Dispose(); graphicsBuffer = null; }
                }

                heightDif = Convert.ToInt32((Height - iHeight) / 2);
                if (heightDif < 0) heightDif = 0;

                if (Width < 10) Width = 10;
                if (Height < 10) Height = 10;

                CalcLimitStart();

                if (!DoubleBuffered)
                {
                    bitmapBuffer = new Bitmap(Width, Height);
                    graphicsBuffer = System.Drawing.Graphics.FromImage(bitmapBuffer);
                    graphicsBuffer.TextRenderingHint = TextRenderingHint.AntiAlias;
                }
                base.OnResize(e);
                // InitializeComponent sets the size before the constructor creates the fonts, so
                // this guard skips measuring during that first resize; selector 10 remeasures
                // everything here.
                if (fontGraph != null) MeasureWidth(10);
                Invalidate();
            }
        }

        protected override void OnTouchDown(TouchEventArgs e)
        {
            base.OnTouchDown(e);
        }

        protected override void OnTouchUp(TouchEventArgs e)
        {
            base.OnTouchUp(e);
        }

        /// <summary>
        /// Focuses the control, then runs the press hit test in client coordinates with touch
        /// tolerances.
        /// </summary>
        protected override void OnPointerDown(PointerEventArgs eventData)
        {
            if (Enabled && !Focused) Focus();
            CheckMouseLocation(PointToClient(eventData.Location), true, true);
            base.OnPointerDown(eventData);
        }

        protected override void OnPointerUp(PointerEventArgs eventData)
        {
            CheckMouseLocation(PointToClient(eventData.Location), true, false);
            base.OnPointerUp(eventData);
        }

        public override void MultiTouchMove(Control control, byte type, int movex, int movey)
        {
            base.MultiTouchMove(control, type, movex, movey);
        }

        

        /// <summary>
        /// On press, x picks the area: left of the icon width for the common value, the diameter,
        /// name and channel span for the H value or real-value toggle, and right of the value field
        /// for rotation or slant. A limit-bar grab is then tested. Release clears every override
        /// and ends a drag.
        /// </summary>
        private void CheckMouseLocation(System.Drawing.Point e, bool touch, bool down)
        {
            if (down)
            {
                if (bCommonEn && e.X < iWidthCmn) { VisibleCommValue = true; }
                else if ((e.X > iWidthCmn + 2 * iWidthGraph) && (e.X < iWidthCmn + 2 * iWidthGraph + iWidthDiam + iWidthAxisReal + (iWidthCh * iLengthCh)))
                {
                    if (iHcorrNr != 0)
                    {
                        VisibleHValue = true;
                    } else if (bVisibleRealValue) // Test for RealVal
                    {
                        // Remembers whether this press turned real-value mode on, so release only
                        // turns it off if the press enabled it.
                        bNeedRealVisibleClick = !bNeedRealVisible;
                        bNeedRealVisible = true;
                        Invalidate();
                    }
                }
                else if (vRotateAxis != 0 && ValueRotate != 0 && e.X > pLoc.X + sizeText.Width)
                {
                    VisibleRotValue = true;
                }
                else if (vSlantAxis != 0 && e.X > pLoc.X + sizeText.Width)
                {
                    VisibleSlantValue = true;
                }
                bclickLimit = false;
                if (bVisibleLimit)
                {
                    float height = ifontYdif - 2;       // Höhe des Zeichens
                    if (height > 10) height = 10;
                    if (height < 4) height = 4;
                    
                    int mwidth = Height / 20;           // Vertikaleabstand vom Zeichen zum Zeichen
                    if (mwidth < 1) mwidth = 1;
                    // Top of the grab band above the bar, derived from the marker height and the
                    // text's lower gap, and never negative.
                    float locY = Height - mwidth - height - 1 - (iHeight - ifontYdif);
                    if (locY < 0) locY = 0;

                    int Above = 5;
                    int YAbove = -2;
                    // Touch widens the horizontal grab tolerance from 5 to 12 pixels and shifts
                    // the y test by -7 when the press is over the marker.
                    if (touch)
                    {
                        Above = 12;
                        if ((e.X >= limitstart + fLimitVisPos - Above) && (e.X <= limitstart + fLimitVisPos + Above)) YAbove = -7;
                        else YAbove = 0;
                    }

                    // A drag starts only in the band near the bottom; it grabs the marker when x
                    // is within the tolerance of its last drawn position.
                    if (bEnChangePosByMouse && bVisibleLimit && (e.Y + YAbove > Height - mwidth - height - 1 - locY / 2))
                    {
                        lastLimitpos = e.X;
                        if ((e.X >= limitstart + fLimitVisPos - Above) && (e.X <= limitstart + fLimitVisPos + Above)) bclickLimit = true;

                        // Wenn Limits nicht gesetzt sind und kein VerfahrSoft (Leicht)
                        if (PropertyRotary && MachMin == MachMax && PropertyNoloop)
                        {
                            bclickLimit = true;
                            bChangeMach = true;
                            return;
                        }
                    }
                }
            }
            else
            {
                VisibleCommValue = false;
                if (bVisibleHValue) VisibleHValue = false;
                if (bVisibleRotValue) VisibleRotValue = false;
                if (bVisibleSlantValue) VisibleSlantValue = false;

                if (bNeedRealVisible && bNeedRealVisibleClick)       // Aufheben RealValue
                {
                    bNeedRealVisible = false;
                    Invalidate();
                }
                bNeedRealVisibleClick = false;

                // Mach Limit
                if (bclickLimit)
                {
                    bclickLimit = false;
                    // Signals the end of the drag with change false and a NaN value.
                    EventChangeMachPosFire(false, double.NaN);
                }
                bclickLimit = false;
                if (bChangeMach)
                {
                    bChangeMach = false;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Mouse events synthesised from touch are skipped because the pointer handlers already ran
        /// the hit test.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (!MouseEventFromTouch) CheckMouseLocation(e.Location, false, true);

            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (!MouseEventFromTouch) CheckMouseLocation(e.Location, false, false);
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Only an active marker grab turns mouse moves into value changes.
        /// </summary>
        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            if (bclickLimit)
            {
                ChangeMouseLocation(e.Location);
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// Maps x linearly from the bar to the limits, clamped at both ends; with bar start 20,
        /// length 100 and limits 0..50, x = 70 gives 25. A rotary axis without limits maps
        /// unclamped over four RollAmountValue around zero, so x = 70 with 360 gives 0.
        /// </summary>
        private void ChangeMouseLocation(Point newpoint)
        {
            if (newpoint.X != lastLimitpos)
            {
                lastLimitpos = newpoint.X;
                double Newval = 0.0;

                if ((PropertyRotary) && (MachMin == MachMax))
                {
                    Newval = ((lastLimitpos - limitstart) / limitlength) * (4 * RollAmountValue) - (2 * RollAmountValue);
                }
                else if (lastLimitpos - limitstart <= 0) Newval = MachMin;
                else if (lastLimitpos - limitstart >= limitlength - 1) Newval = MachMax;
                else Newval = ((lastLimitpos - limitstart) / limitlength) * (MachMax - MachMin) + MachMin;
                EventChangeMachPosFire(true, Newval);
                
            }
        }

        /// <summary>
        /// change is true with the new value during a drag and false with NaN on release; localAxis
        /// carries LocalAxisIndex.
        /// </summary>
        public delegate void EventChangeMachPosDelegate(bool change, int localAxis, double newVal, object sender, EventArgs e);
        public event EventChangeMachPosDelegate EventChangeMachPos
        {
            add { _rMachChange += value; }
            remove { _rMachChange -= value; }
        }
        
        /// <summary>
        /// Raises the event only when a handler is attached.
        /// </summary>
        private void EventChangeMachPosFire(bool start, double Value)
        {
            if (_rMachChange != null)
            {
                _rMachChange(start, localAxisNr, Value, this, new EventArgs());
            }
        }

        /// <summary>
        /// Sets DPI-based auto scaling and a 50x20 starting size; the size change triggers OnResize
        /// before the constructor builds the fonts.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // QuataVelLabel
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "QuataVelLabel";
            this.Size = new System.Drawing.Size(50, 20);
            this.ResumeLayout(false);

        }

        #endregion //PublicDesigner
    }
}
