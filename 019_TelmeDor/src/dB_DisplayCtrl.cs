/*
 * Draws a bar gauge, either horizontal or rotated upright, whose fill is coloured green, yellow
 * and red by two thresholds. Around the bar it can show a caption with smaller index text, a
 * framed numeric readout, a blue strip from a limit value to the top of the scale, a peak-hold
 * marker and scale ticks. The integer Position in MinValue..MaxValue drives the bar, while
 * PositionReal maps a fractional value in 0..MaxValueReal onto it and feeds the readout; a
 * MaxValueReal of zero turns the readout off and makes stepping work on integers. OnPaint calls
 * DrawText, DrawFillRect and DrawValue in that order, and DrawFillRect stores the bar geometry and
 * fill length that DrawValue and the hit-testing and drag handlers read later. With
 * EnableChangeValue on, mouse, pointer, wheel and multi-touch input step or drag the value and
 * raise EventPositionChange, and a timer repeats a held step.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TelmeDor
{
    /// <summary>
    /// Paints itself from fields filled by the measuring methods and by DrawFillRect, so text and
    /// font changes go through MeasureWidth before the next paint; touch input arrives through the
    /// TouchEventControl overrides at the end of the class.
    /// </summary>
    public class dB_DisplayCtrl : TouchEventControl
    {


        /// <summary>
        /// Set only through EnabledMouseWheel; OnMouseWheel steps the value only while this is
        /// true.
        /// </summary>
        bool bEnabledWheel;
        /// <summary>
        /// Peak value drawn as a marker line when bShowMax is set; it rises with Position at once
        /// and falls back only after iLastRepeat passes 50.
        /// </summary>
        int iLastMaxVal = 0;
        /// <summary>
        /// Counts Position updates below the peak while Config.MachON is true; reset to zero
        /// whenever the peak moves.
        /// </summary>
        int iLastRepeat = 0;

        /// <summary>
        /// Appended to the readout text only in centre horizontal alignment.
        /// </summary>
        char charPercent = '%';

        /// <summary>
        /// When false, OnGotFocus skips the base call, so focus handlers attached to this control
        /// are not notified.
        /// </summary>
        bool bCaptureFocus = true;

        /// <summary>
        /// With InactivVisible on, a true value paints a white area crossed by two red lines
        /// instead of the gauge; presses then toggle it in FunctionDown.
        /// </summary>
        bool    bInactiv    = false;
        bool    bInactivVis = false;

        /// <summary>
        /// When true, DrawFillRect skips the bar frame and corner pixels, and the tick lines take
        /// BackColor instead of the white brush colour.
        /// </summary>
        bool bTransp = false;
        bool bShowMax = true;

        /// <summary>
        /// Step for StepUp and StepDown in Position units; dStep is the same step rescaled to
        /// 0..MaxValueReal by the MaxValue and MaxValueReal setters.
        /// </summary>
        int iStep = 10;
        double dStep = 10;
        /// <summary>
        /// Exists only while EnableChangeValue is true; each tick repeats the direction stored in
        /// bUp.
        /// </summary>
        Timer timer;
        /// <summary>
        /// Last mouse position from OnMouseMove; OnDoubleClick uses it to tell whether the double
        /// click landed on the readout.
        /// </summary>
        int saveMX, saveMY;
        /// <summary>
        /// bUp is the direction the timer repeats; bTDown is true between touch down and up and
        /// keeps OnPointerMove from dragging meanwhile.
        /// </summary>
        bool bUp, bTDown;
        bool bRotated;

        /// <summary>
        /// Fill of the bar frame interior and colour of the tick lines; SetColors replaces its
        /// colour.
        /// </summary>
        SolidBrush fWhiteBrush = new SolidBrush(Color.White);            // цвет фона контрола
        /// <summary>
        /// Readout box fill, kept at the channel average of BackColor and fWhiteBrush by the
        /// BackColor setter and SetColors.
        /// </summary>
        SolidBrush fValueBrush = new SolidBrush(Color.White);            // цвет фона контрола
        /// <summary>
        /// Colour of the 4-pixel marker drawn at the drag position while the fill edge is being
        /// dragged.
        /// </summary>
        SolidBrush fTrackBrush = new SolidBrush(SystemColors.HotTrack);
        /// <summary>
        /// Stays null until AlignmentHValue is first set to Center; DrawValue paints it behind
        /// centred readout text.
        /// </summary>
        SolidBrush fBackBrush;  // цвет фона контрола

        SolidBrush fTextBrush = new SolidBrush(SystemColors.GrayText);   // цвет текста
        Pen fTextPen = new Pen(SystemColors.GrayText);   // цвет текста

        /// <summary>
        /// Off-screen image drawn into when DoubleBuffered is false; MeasureWidth also measures
        /// text with graphicsBuffer, so both must exist before any measuring.
        /// </summary>
        Bitmap bitmapBuffer;
        Graphics graphicsBuffer;

        /// <summary>
        /// Index text font at half the main font size; the Font setter floors it at 1 point.
        /// </summary>
        Font indexFont;

        /// <summary>
        /// Last value given to SetValueCurrentLimitReal, kept to skip repeated calls with the same
        /// value.
        /// </summary>
        float fLimitIVal;           // ограничивающее значение (предельный ток)
        int iMaxValue = 100;    // максимальное значение
        int iMinValue;

        /// <summary>
        /// Thresholds in Position units: values above iLimitGreen add the yellow band and values
        /// above iLimitYellow add the red band; the setters keep iMinValue &lt;= iLimitGreen &lt;=
        /// iLimitYellow &lt;= iMaxValue.
        /// </summary>
        int iLimitGreen = 60;    // начало перекрасски в жёлтый
        int iLimitYellow = 80;   // начало  перекрасски в красный
        int iActValue;             // текущее значение
        /// <summary>
        /// Position-unit value from which a blue strip runs toward the top of the scale; zero or
        /// less hides the strip.
        /// </summary>
        int iLimitI;             // предельное значение

        Brush brushGreen = new SolidBrush(Color.Green);
        Brush brushYellow = new SolidBrush(Color.Yellow);
        Brush brushRed = new SolidBrush(Color.Red);
        Brush brushLimitI = new SolidBrush(Color.FromArgb(0, 162, 232));


        /// <summary>
        /// Swaps the green and yellow brushes for the lower two bands in DrawFillRect.
        /// </summary>
        bool bReplace;

        /// <summary>
        /// Negative shifts of a quarter of the font size applied to the caption and index x
        /// positions in DrawText; offsetB also bounds how far above the top the caption may start.
        /// </summary>
        float offsetB = 0;
        float offset = 0;


        /// <summary>
        /// iHeight is the main text line height scaled by fHeight; iWidthIndex and iWidthName are
        /// measured widths of the index and caption; iSub lowers the index below the caption line.
        /// </summary>
        int iHeight;
        int iWidthIndex;
        int iWidthName;
        int iSub;

        /// <summary>
        /// Size seen by the last handled OnResize, so resize calls with an unchanged size do no
        /// work.
        /// </summary>
        int oldWidth;
        int oldHeight;

        /// <summary>
        /// Bar rectangle written by DrawFillRect on each paint and read by DrawValue, FunctionDown,
        /// the drag handlers and MultiTouchMove, so those handlers work with the layout of the last
        /// paint.
        /// </summary>
        int iCtrlLeft;
        int iCtrlTop;
        int iCtrlWidth;
        int iCtrlHeight;

        /// <summary>
        /// Width factor applied to digit, dot and first-letter widths; the constructor lowers it to
        /// 0.6472, and fHeight to 0.9 for line heights.
        /// </summary>
        float fWidth = 1;
        float fHeight = 1;

        /// <summary>
        /// Total length of the readout string that PadLeft fills with spaces, counting the decimal
        /// point and fraction digits.
        /// </summary>
        int iLengthReal = 3;         // количество знаков до запятой (всего)
        int iLengthFrac;         // количество знаков после запятой

        /// <summary>
        /// Measured with fWidth applied; MeasureNumber sums them into iValueWidth, the readout box
        /// width.
        /// </summary>
        int iWidthNumb;            // ширина цифры
        int iWidthDot;           // ширина точки
        int iValueWidth;

        /// <summary>
        /// Value shown in the readout; dMaxValue is its full-scale value, and zero there disables
        /// the readout and real-valued stepping.
        /// </summary>
        double dActValue;     // текущее значение при дроби
        double dMaxValue;     // максимальное значение при дроби

        /// <summary>
        /// dbAct is the fill length in pixels from the last DrawFillRect; dbActNew is the dragged
        /// length, shown by the track marker and committed on release.
        /// </summary>
        double dbAct;
        double dbActNew;

        /// <summary>
        /// Default caption and index texts; both become null when the handle is finally destroyed.
        /// </summary>
        string strText = "I";
        string strTextIndex = "F1";

        VerticalAlignment alignText = VerticalAlignment.Center;
        VerticalAlignment alignValue = VerticalAlignment.Center;
        TextAlignH alignHValue = TextAlignH.Right;
        /// <summary>
        /// Far alignment makes the x given to DrawString the right edge of the text;
        /// AlignmentHValue switches it to Near for Left and Center.
        /// </summary>
        StringFormat sf = new StringFormat();

        /// <summary>
        /// Backing field of EnableChangeValue; gates stepping, dragging, double-click toggling and
        /// ScrollWheel.
        /// </summary>
        bool bChangeValue;

        private System.ComponentModel.IContainer components;

        public delegate void EventPositionChangeDelegate(EventArgs e);
        public event EventPositionChangeDelegate EventPositionChange;

        /// <summary>
        /// Called after each change made by user input; setting Position or PositionReal from code
        /// does not raise it.
        /// </summary>
        private void EventPositionChangeFire()
        {
            if (EventPositionChange != null)
                EventPositionChange(new EventArgs());
        }

        /// <summary>
        /// Repaints only when InactivVisible is on, because the inactive state is drawn only then.
        /// </summary>
        public bool Inactiv { get { return bInactiv; } set { if (bInactiv != value) { bInactiv = value; if (bInactivVis) Invalidate(); } } }
        /// <summary>
        /// Any assignment, true or false, also sets iStep and dStep to 5; dStep is rescaled only
        /// when MaxValue or MaxValueReal is next set to a different value.
        /// </summary>
        public bool EnabledMouseWheel { set { bEnabledWheel = value; iStep = 5; dStep = iStep; } }


        /// <summary>
        /// Turning it on forces Enabled true so presses reach FunctionDown and toggle Inactiv;
        /// turning it off leaves the control enabled only when Inactiv is false.
        /// </summary>
        public bool InactivVisible { get { return bInactivVis; } set { if (bInactivVis != value) { bInactivVis = value; if (!value) Enabled = !bInactiv; else Enabled = true; Invalidate(); } } }

        /// <summary>
        /// Neither alignment setter repaints; the new alignment shows at the next paint.
        /// </summary>
        public VerticalAlignment AlignmentText { get { return alignText; } set { if (alignText != value) alignText = value; }  }
        public VerticalAlignment AlignmentValue { get { return alignValue; } set { if (alignValue != value) alignValue = value; }  }
        public TextAlignH AlignmentHValue
        {
            get { return alignHValue; }
            set
            {
                if (alignHValue != value)
                {
                    // The centred readout needs fBackBrush; it starts as BackColor and takes the
                    // white brush colour unless Transparent is set. It is created once and later
                    // kept in step by SetColors.
                    if (value == TextAlignH.Center && fBackBrush == null)
                    {
                        fBackBrush = new SolidBrush(this.BackColor);
                        if (!bTransp)
                        {
                            if (fWhiteBrush != null) fBackBrush.Color = fWhiteBrush.Color;
                        }
                    }

                    alignHValue = value;
                    // Right keeps Far alignment; Left and Center both use Near, so the text starts
                    // at the x passed to DrawString.
                    sf.Alignment = StringAlignment.Far;
                    if (alignHValue != TextAlignH.Right)
                        sf.Alignment = StringAlignment.Near;
                }
            }
        }

        public bool CaptureFocus { get { return bCaptureFocus; } set { bCaptureFocus = value; } }

        public bool EnableChangeValue
        {
            get { return bChangeValue; }

            set
            {
                // Enabling creates a fresh timer with a 200 ms repeat; disabling stops, unhooks
                // and disposes it, so the timer exists only while the flag is true.
                if (bChangeValue != value)
                {
                    bChangeValue = value;
                    if (value)
                    {
                        timer = new Timer();
                        timer.Interval = 200;
                        timer.Tick += new System.EventHandler(this.timer_Tick);
                    }
                    else
                    {
                        if (timer != null && timer.Enabled) timer.Enabled = false;
                        if (timer != null)
                        {
                            timer.Tick -= new System.EventHandler(this.timer_Tick);
                            timer.Dispose();
                        }
                        timer = null;
                    }
                }
            }
        }

        public bool Rotated
        {
            get { return bRotated; }

            set
            {
                // Upright mode fills from the bottom, with the caption row above and the readout
                // strip below; DrawFillRect works out the new layout on the repaint.
                if (bRotated != value)
                {
                    bRotated = value;
                    Invalidate();
                }
            }
        }


        /// <summary>
        /// Auto-repeat of a held press: FunctionDown makes the first step, sets bUp and starts the
        /// timer; mouse and pointer release stop it.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            if (bUp)
                StepUp();
            else
                StepDown();

        }


        /// <summary>
        /// With a real scale it adds dStep to PositionReal, else iStep to Position. Example: range
        /// 0..100, iStep 10 and MaxValueReal 10 give dStep 1; from 9.5 a step would reach 10.5, so
        /// the value is clamped to 10 and one event fires.
        /// </summary>
        private void StepUp()
        {
            if (dMaxValue != 0)
            {
                if (dActValue + dStep <= dMaxValue)
                {
                    PositionReal = dActValue + dStep;
                    EventPositionChangeFire();
                }
                else
                {
                    // Once Position sits at iMaxValue further steps change nothing and raise no
                    // event, so a held press at the top stays quiet.
                    if (iActValue != iMaxValue)
                    {
                        PositionReal = dMaxValue;
                        EventPositionChangeFire();
                    }
                }
            }
            else
            {
                if (iActValue + iStep <= iMaxValue)
                {
                    Position = iActValue + iStep;
                    EventPositionChangeFire();
                }
                else
                {
                    if (iActValue != iMaxValue)
                    {
                        Position = iMaxValue;
                        EventPositionChangeFire();
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of StepUp: the real scale floors at 0 and the integer scale at iMinValue, each
        /// clamp raising one event and further steps at the bottom none.
        /// </summary>
        private void StepDown()
        {
            if (dMaxValue != 0)
            {
                if (dActValue - dStep >= 0)
                {
                    PositionReal = dActValue - dStep;
                    EventPositionChangeFire();
                }
                else
                {
                    if (iActValue != iMinValue)
                    {
                        PositionReal = 0;
                        EventPositionChangeFire();
                    }
                }
            }
            else
            {
                if (iActValue - iStep >= iMinValue)
                {
                    Position = iActValue - iStep;
                    EventPositionChangeFire();
                }
                else
                {
                    if (iActValue != iMinValue)
                    {
                        PositionReal = iMinValue;
                        EventPositionChangeFire();
                    }
                }
            }
         }



        /// <summary>
        /// A new minimum is accepted only when it is below iLimitGreen, and it also moves the
        /// current value to it directly, bypassing the clamping and peak logic of Position. The
        /// repaint is requested even when the value is rejected.
        /// </summary>
        public int MinValue
        {
            get { return iMinValue; }

            set
            {
                if (iMinValue != value)
                {
                    if (iLimitGreen > value)
                    {
                        iMinValue = value;
                        iActValue = value;
                    }
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// максимальное значение
        /// </summary>
        public int MaxValue
        {
            get { return iMaxValue; }

            // A new maximum is accepted only above iLimitYellow. With a real scale dStep is
            // recomputed from the current range even if the value was rejected; e.g. iStep 10,
            // range 0..100 and MaxValueReal 25 give 10/100*25 = 2.5.
            set
            {
                if (iMaxValue != value)
                {
                    if (iLimitYellow < value)
                        iMaxValue = value;
                    if (dMaxValue != 0)
                        dStep = (double)iStep / (double)(iMaxValue - iMinValue) * dMaxValue;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// предельное значение
        /// </summary>
        public int ValueCurrentLimit
        {
            get { return iLimitI; }

            // Stored in Position units without clamping; DrawFillRect maps it to pixels on the
            // next paint.
            set
            {
                if (iLimitI != value)
                {
                    iLimitI = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Out-of-range values map to iMinValue, which hides the strip when the minimum is zero or
        /// less; in range the cast truncates toward zero, so 37.8 gives 37.
        /// </summary>
        public void SetValueCurrentLimitReal(float setval)
        {
            if (fLimitIVal != setval)
            {
                fLimitIVal = setval;

                if (setval < iMinValue || setval > iMaxValue)
                    ValueCurrentLimit = iMinValue;
                else
                    ValueCurrentLimit = (int)setval;
            }
        }


        /// <summary>
        /// лимит начала перекрасски в жёлтый
        /// </summary>
        public int MaxValueLimitGreen
        {
            get { return iLimitGreen; }
            // Accepted only between iMinValue and iLimitYellow inclusive; otherwise the old value
            // stays, but a repaint still happens.
            set
            {
                if (iMinValue <= value && iLimitYellow >= value)
                {
                    iLimitGreen = value;
                }
                Invalidate();
            }
        }

        /// <summary>
        ///  лимит начала перекрасски в красный
        /// </summary>
        public int MaxValueLimiteYellow
        {
            get { return iLimitYellow; }
            // Accepted only between iLimitGreen and iMaxValue inclusive, keeping the three
            // thresholds in order.
            set
            {
                if (iLimitGreen <= value && iMaxValue >= value)
                {
                    iLimitYellow = value;
                }

                Invalidate();
            }
        }

        public bool ShowMaxValue
        {
            // No repaint here; the marker shows or vanishes at the next paint, and peak tracking
            // in Position runs only while this is true.
            get { return bShowMax; }
            set { bShowMax = value; }
        }

        public char TextPercentChar
        {
            // Write-only and without repaint; used at the next paint of a centred readout.
            set
            {
                charPercent = value;
            }
        }

        /// <summary>
        /// текущее значение
        /// </summary>
        public int Position
        {
            get { return iActValue; }
            // Clamps to MinValue..MaxValue and repaints only on a real change. The peak rises with
            // the value at once; below it, each update while Config.MachON holds counts in
            // iLastRepeat, and the 51st such update drops the peak to the current value.
            set
            {
                if (iActValue != value)
                {
                    iActValue = value;

                    if (iActValue > iMaxValue) iActValue = iMaxValue;
                    if (iActValue < iMinValue) iActValue = iMinValue;

                    if (bShowMax)
                    {
                        if (iLastMaxVal < iActValue)
                        {
                            iLastMaxVal = iActValue;
                            iLastRepeat = 0;
                        }
                        else
                            if (Config.MachON)
                        {
                            // A changed value below the peak counts toward the 50-update hold.
                            iLastRepeat++;
                            if (iLastRepeat > 50)
                            {
                                iLastMaxVal = iActValue;
                                iLastRepeat = 0;
                            }
                        }
                    }

                    Invalidate();
                }
                else
                {
                    // An unchanged value also counts toward the hold, so a steady reading below
                    // the peak still lets it decay; the repaint happens only when the peak
                    // actually drops.
                    if (bShowMax && Config.MachON)
                        if (iLastMaxVal != iActValue)
                        {
                            iLastRepeat++;
                            if (iLastRepeat > 50)
                            {
                                iLastMaxVal = iActValue;
                                iLastRepeat = 0;
                                Invalidate();
                            }
                        }
                }
            }
        }

        /// <summary>
        /// текущее значение при дроби
        /// </summary>
        public double PositionReal
        {
            get { return dActValue; }
            // Stores the value unclamped for the readout and maps it onto Position by linear
            // scaling, where Convert.ToInt32 rounds to nearest. Example: range 0..100,
            // MaxValueReal 25 and value 12.5 give 12.5*100/25 + 0 = 50. With MaxValueReal zero
            // Position goes to MinValue.
            set
            {
                dActValue = value;
                if (dMaxValue != 0)
                    Position = Convert.ToInt32(dActValue * (iMaxValue - iMinValue) / dMaxValue) + iMinValue;
                else
                    Position = iMinValue;

            }
        }

        /// <summary>
        /// максимальное значение при дроби
        /// </summary>
        public double MaxValueReal
        {
            get { return dMaxValue; }

            // Zero turns the readout and real stepping off; otherwise dStep is rescaled so one
            // step covers iStep position units. No repaint is requested.
            set
            {
                if (dMaxValue != value)
                {
                    dMaxValue = value;
                    if (dMaxValue != 0)
                        dStep = (double)iStep / (double)(iMaxValue - iMinValue) * dMaxValue;
                }
            }
        }

        /// <summary>
        /// количество цифр до запятой
        /// </summary>
        public int VisibleLengthReal
        {
            get { return iLengthReal; }

            // Only the readout width is recomputed; the new width shows at the next paint.
            set
            {
                if (iLengthReal != value)
                {
                    iLengthReal = value;
                    MeasureNumber();
                }
            }
        }

        /// <summary>
        /// значение после запятой
        /// </summary>
        public int VisibleLengthFrac
        {
            get { return iLengthFrac; }

            set
            {
                if (iLengthFrac != value)
                {
                    iLengthFrac = value;
                    MeasureNumber();
                }
            }
        }

        /// <summary>
        /// Plain fields read by DrawValue: the backing strip behind centred text, the frame around
        /// the right-aligned readout, and whether the text is drawn at all.
        /// </summary>
        public bool VisibleValueBackground = true;
        public bool VisibleValueBorder = true;
        public bool VisibleValue = true;

        /// <summary>
        /// менять местами зелёный и жёлтый
        /// </summary>
        public bool ReplaceGreenYellow
        {
            get { return bReplace; }

            set
            {
                if (bReplace != value)
                {
                    bReplace = value;
                    Invalidate();
                }
            }
        }

        [
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never)
        ]
        public Color RedColor
        {
            get
            {
                // The cast holds because every assignment in this class stores a SolidBrush in
                // these band brushes.
                return ((SolidBrush)brushRed).Color;
            }
            set
            {
                // Disposes and replaces the brush instead of recolouring it, then repaints;
                // YellowColor and GreenColor below work the same way.
                if (RedColor != value)
                {
                    SuspendLayout();
                    brushRed.Dispose();
                    brushRed = null;
                    brushRed = new SolidBrush(value);
                    ResumeLayout();
                    Invalidate();
                }
            }
        }

        [
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never)
        ]
        public Color YellowColor
        {
            get
            {
                return ((SolidBrush)brushYellow).Color;
            }
            set
            {
                if (YellowColor != value)
                {
                    SuspendLayout();
                    brushYellow.Dispose();
                    brushYellow = null;
                    brushYellow = new SolidBrush(value);
                    ResumeLayout();
                    Invalidate();
                }
            }
        }

        [
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never)
        ]
        public Color GreenColor
        {
            get
            {
                return ((SolidBrush)brushGreen).Color;
            }
            set
            {
                if (GreenColor != value)
                {
                    SuspendLayout();
                    brushGreen.Dispose();
                    brushGreen = null;
                    brushGreen = new SolidBrush(value);
                    ResumeLayout();
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// Replaces all three band brushes at once without requesting a repaint; the new colours
        /// appear at the next paint.
        /// </summary>
        public void SetColorRYG(Color redColor, Color yellowColor, Color greenColor)
        {
            if (brushGreen != null) brushGreen.Dispose();
            if (brushYellow != null) brushYellow.Dispose();
            if (brushRed != null) brushRed.Dispose();
            brushGreen = new SolidBrush(greenColor);
            brushYellow = new SolidBrush(yellowColor);
            brushRed = new SolidBrush(redColor);
        }

        /// <summary>
        /// цвет фона (переопределено)
        /// </summary>
        public override System.Drawing.Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            // Keeps the readout fill at the channel average of the new back colour and the white
            // brush. Example: black with white gives (0+255)/2 = 127 per channel, since integer
            // division drops the half.
            set
            {
                base.BackColor = value;
                if (fValueBrush != null && fWhiteBrush != null)
                {
                    Color newCol = Color.FromArgb((value.R + fWhiteBrush.Color.R) / 2, (value.G + fWhiteBrush.Color.G) / 2, (value.B + fWhiteBrush.Color.B) / 2);
                    fValueBrush.Color = newCol;
                }
            }
        }

        /// <summary>
        /// Read by DrawFillRect, SetColors and the centre-alignment setup; no repaint here.
        /// </summary>
        public bool Transparent { get { return bTransp; } set { bTransp = value; } }


        public string TextI
        {
            get { return strText; }

            set
            {
                // Re-measures only the caption with MeasureWidth(1), which also refreshes iHeight
                // used by the index offset.
                if (strText != value)
                {
                    strText = value;
                    MeasureWidth(1);
                    Invalidate();
                }
            }
        }

        public string TextIName
        {
            get { return strTextIndex; }

            set
            {
                // Re-measures only the index; its offset iSub uses the iHeight from the last
                // caption measurement.
                if (strTextIndex != value)
                {
                    strTextIndex = value;
                    MeasureWidth(2);
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// BackColor is set first and averages with the old white colour; the readout fill is then
        /// recomputed from the new white so the final value uses both new colours. fBackBrush is
        /// updated only if centred alignment created it.
        /// </summary>
        public void SetColors(Color back, Color fore, Color whitec, Color valueback)
        {
            BackColor = back;
            ForeColor = fore;

            if (fWhiteBrush != null)
                fWhiteBrush.Color = whitec;
            else
                fWhiteBrush = new SolidBrush(whitec);

            Color newcolor = Color.FromArgb((back.R + whitec.R) / 2, (back.G + whitec.G) / 2, (back.B + whitec.B) / 2);

            if (fValueBrush != null)
                fValueBrush.Color = newcolor;
            else
                fValueBrush = new SolidBrush(newcolor);

            if (fBackBrush != null)
            {
                if (bTransp)
                    fBackBrush.Color = BackColor;
                else
                    fBackBrush.Color = fWhiteBrush.Color;
            }
            
            Invalidate();
        }

        public override Font Font
        {
            get
            {
                return base.Font; 
            }
            set
            {
                // When Config.GetPlatformCE is true a font equal in name, size and style is
                // ignored; otherwise every assignment rebuilds. The index font is half size with a
                // floor of 1 point, e.g. 8 pt gives 4 pt and 1.5 pt gives 1 pt, and then all
                // widths are re-measured.
                if (!Config.GetPlatformCE || (base.Font.Name != value.Name) || base.Font.Size != value.Size || base.Font.Style != value.Style)
                {

                    base.Font = value;
                    if (indexFont != null) indexFont.Dispose();
                    if (value.Size * 0.5f <= 1f)
                        indexFont = new System.Drawing.Font(value.Name, 1, value.Style);
                    else
                        indexFont = new System.Drawing.Font(value.Name, value.Size * 0.5f, value.Style);
                    MeasureWidth(0);
                    Invalidate();
                }

            }
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region конструктор
        public dB_DisplayCtrl()
        {
            // A minimum size of 10 keeps the first buffer bitmap non-empty.
            if (Height < 10) Height = 10;
            if (Width < 10) Width = 10;

            if (bitmapBuffer != null) bitmapBuffer.Dispose();
            if (graphicsBuffer != null) graphicsBuffer.Dispose();

            // A 1x1 bitmap suffices when double buffered, because painting then goes straight to
            // the paint surface and the bitmap only backs MeasureString.
            if (DoubleBuffered)
                bitmapBuffer = new Bitmap(1, 1);
            else
                bitmapBuffer = new Bitmap(Width, Height);

            graphicsBuffer = Graphics.FromImage(bitmapBuffer);

            sf.Alignment = StringAlignment.Far;

            InitializeComponent();
            // fWidth becomes 0.6472, narrowing measured glyph widths; fHeight of 0.9 trims line
            // heights.
            fWidth -= 0.3528f;
            fHeight = 0.9f;

            // Created before MeasureWidth because the index measurement needs it.
            indexFont = new System.Drawing.Font(Font.Name, Font.Size * 0.5f, Font.Style);

            MeasureWidth(0);

        }
        #endregion

        /// <summary>
        /// what selects the work: 1 the caption, 2 the index, 0 or any out-of-range value both.
        /// Digit and dot widths and the readout width are refreshed on every call.
        /// </summary>
        private void MeasureWidth(int what)
        {
            SizeF size = new SizeF(0, 0);

            if (what < 0 || what > 2) what = 0;

            size = graphicsBuffer.MeasureString("0", Font);
            iWidthNumb = Convert.ToInt32(fWidth * size.Width);
            size = graphicsBuffer.MeasureString(".", Font);
            iWidthDot = Convert.ToInt32(fWidth * size.Width);
            
            MeasureNumber();
            float fSymWidth;

            if (what == 1 || what == 0)
            {
                // The caption width counts the first character scaled by fWidth, the rest at full
                // width and a 2-pixel gap. Example: a 10 px first letter in 30 px of text gives
                // 0.6472*10 + 20 + 2 = 28.47, rounded to 28.
                if (strText.Length > 0)
                {
                    if (strText.Length >= 1)
                        size = graphicsBuffer.MeasureString(strText.Substring(0, 1), Font);
                    fSymWidth = size.Width;
                    size = graphicsBuffer.MeasureString(strText, Font);
                    size.Width -= fSymWidth;
                    iWidthName = Convert.ToInt32(fWidth * fSymWidth + size.Width + 2);
                    iHeight = Convert.ToInt32(fHeight * size.Height);
                }
                else
                {
                    // An empty caption takes no width, but "W" still supplies the line height that
                    // the index offset and the layout need.
                    size = graphicsBuffer.MeasureString("W", Font);
                    iWidthName = 0;
                    iHeight = Convert.ToInt32(fHeight * size.Height);
                }
            }

            if (what == 2 || what == 0)
            {
                size = new SizeF(0, 0);
                if (strTextIndex.Length > 0)
                {
                    if (strTextIndex.Length >= 1)
                        size = graphicsBuffer.MeasureString(strTextIndex.Substring(0, 1), indexFont);
                    fSymWidth = size.Width;

                    size = graphicsBuffer.MeasureString(strTextIndex, indexFont);
                    size.Width -= fSymWidth;
                    iWidthIndex = Convert.ToInt32(fWidth * fSymWidth + size.Width);
                    // Lowers the index by 80% of the gap between the caption height and the scaled
                    // index height, so the smaller text sits low like a subscript. Example:
                    // iHeight 18 and index height 10 give (18 - 9)*0.8 = 7.2, rounded to 7.
                    iSub = Convert.ToInt32((iHeight - fHeight * size.Height) * 0.8f);
                }
                else
                {
                    size = graphicsBuffer.MeasureString("W", indexFont);
                    iWidthIndex = 0;
                    iSub = Convert.ToInt32((iHeight - fHeight *  size.Height)*0.8f);
                }
            }
            // Quarter-size negative shifts that DrawText applies to the caption and index x
            // positions.
            offsetB = -0.25f * (Font.Size);
            offset = -0.25f * (indexFont.Size);
            
        }

        private void MeasureNumber()
        {
            // Readout box width: integer digits, a 6-pixel margin, a dot only when fractional
            // digits are shown, then those digits. Example: 3 and 1 digits with a 7 px digit and 3
            // px dot give 21 + 6 + 3 + 7 = 37.
            iValueWidth = iLengthReal * iWidthNumb + 6;
            if (iLengthFrac != 0)
                iValueWidth += iWidthDot;
            iValueWidth += iLengthFrac * iWidthNumb;
        }

        /// <summary>
        ///  нарисовать текущее значение
        /// </summary>
        private void DrawValue(Graphics gr)
        {
            // Nothing is drawn without a real scale. The text gets iLengthFrac decimals and is
            // padded to iLengthReal characters, e.g. 7 with no decimals and length 3 becomes "
            // 7".
            if (dMaxValue != 0)
            {
                string text = dActValue.ToString("F" + iLengthFrac).PadLeft(iLengthReal);

                // Cultures with a comma decimal separator would give a comma here; the readout
                // always shows a point.
                text = text.Replace(",", ".");

                // The default is a full-height box at the right edge; Left moves it to x 0 and
                // Center halfway between the bar start and the right edge.
                Rectangle rect = new Rectangle(ClientSize.Width - iValueWidth - 1, 0, iValueWidth, ClientSize.Height);
                if (alignHValue == TextAlignH.Left)
                    rect.X = 0;
                if (alignHValue == TextAlignH.Center)
                    rect.X = (iCtrlLeft + ClientSize.Width - iValueWidth) / 2;

                // Real value at which the fill roughly reaches the left edge of a readout centred
                // on the bar. Example: MaxValueReal 100, a 200 px bar and a 40 px box give
                // 100/200*40/2 = 10, so dmax = 50 - 10 = 40. iCtrlWidth comes from DrawFillRect,
                // which OnPaint runs just before.
                double dmax = dMaxValue / iCtrlWidth * iValueWidth / 2;
                dmax = dMaxValue * 0.5f - dmax;

                // Top and Bottom give a box one text line plus 2 px high at that edge; Center
                // keeps the full height inset by 3 px at top and bottom.
                if (alignValue == VerticalAlignment.Top)
                {
                    rect.Y = 0;
                    rect.Height = iHeight + 2;
                    if (rect.Height > ClientSize.Height - 1)
                        rect.Height = ClientSize.Height - 1;
                }
                else
                if (alignValue == VerticalAlignment.Bottom)
                {
                    rect.Y = (ClientSize.Height - iHeight - 2) - 1;
                    rect.Height = iHeight + 2;
                }
                else
                {
                    rect.Y += 3;
                    rect.Height -= 6;
                }

                // An upright bar puts the readout in a strip across the bottom of the control,
                // replacing any alignment result.
                if (bRotated)
                    rect = new Rectangle(0, Height - iHeight - 4, Width - 1, iHeight + 3);

                // Only the right-aligned readout gets a frame and the value fill from
                // DrawRectangle.
                if (VisibleValueBorder && alignHValue == TextAlignH.Right)
                    DrawRectangle(gr, fTextPen, rect, true);

                if (VisibleValue)
                    if (text.Length > 0)
                    {
                        switch (alignHValue)
                        {
                            case TextAlignH.Left:
                                gr.DrawString(text, Font, fTextBrush, rect.X, rect.Y + (rect.Height - iHeight) / 2, sf);
                                break;

                            case TextAlignH.Center:
                                // The backing strip is painted only once the value passes dmax,
                                // when coloured fill may lie under the text.
                                if (VisibleValueBackground && dActValue > dmax)
                                    gr.FillRectangle(fBackBrush, rect.X, rect.Y + ((rect.Height - iHeight / 2) / 2) - 1, iValueWidth, iHeight / 2 + 3);

                                gr.DrawString(text + charPercent, Font, fTextBrush, rect.X, rect.Y + (rect.Height - iHeight) / 2, sf);
                                break;
                            default:
                                // With Far alignment the text ends at Width - 2, whatever rect.X
                                // holds.
                                gr.DrawString(text, Font, fTextBrush, Width - 2, rect.Y + (rect.Height - iHeight) / 2, sf);
                                break;

                        }
                    }
            }
        }

        /// <summary>
        /// нарисовать фоны увеличивающегося
        /// </summary>
        private void DrawFillRect(Graphics gr)
        {
            int x = 0;
            int i = 0;
            Point p1, p2;
            Rectangle rectI, rectG, rectY, rectR;
            double j, m;
            
            // The bar starts after the caption and index plus a 2-pixel gap; with neither text it
            // starts at 0.
            iCtrlLeft = iWidthName + iWidthIndex;
            if (iCtrlLeft != 0) iCtrlLeft += 2; 
            iCtrlTop = 0;
            iCtrlWidth = ClientSize.Width - iCtrlLeft - 1;
            
            // With a real scale and the readout beside the bar, its width is taken from the bar,
            // and a left readout also pushes the bar right. A centred readout overlays the bar and
            // takes no room.
            if (dMaxValue != 0)
            {
                if (alignHValue != TextAlignH.Center)
                {
                    iCtrlWidth = iCtrlWidth - iValueWidth - 1;
                    if (alignHValue == TextAlignH.Left)
                        iCtrlLeft += iValueWidth;
                }
            }
            iCtrlHeight = ClientSize.Height - iCtrlTop - 1;

            VerticalAlignment alignB = VerticalAlignment.Center;
            // A caption on the top or bottom line frees its horizontal room, so the bar spans from
            // x 2, and the caption height is taken from the bar instead.
            if (strText.Length > 0)
            {
                if (alignText == VerticalAlignment.Top)
                {
                    alignB = VerticalAlignment.Top;
                    iCtrlTop = iHeight + 3;
                    iCtrlHeight -= iCtrlTop;
                    iCtrlWidth += iCtrlLeft - 2;
                    iCtrlLeft = 2;
                    if (iCtrlHeight < 0) iCtrlHeight = 0;
                }
                if (alignText == VerticalAlignment.Bottom)
                {
                    alignB = VerticalAlignment.Bottom;
                    iCtrlHeight -= iHeight;
                    iCtrlWidth += iCtrlLeft - 2;
                    iCtrlLeft = 2;
                    if (iCtrlHeight < 0) iCtrlHeight = 0;
                }
            }

            // A readout on the top or bottom line gives its reserved width back to the bar and
            // shifts or shortens it vertically when the caption is also above or below. Heights
            // are floored at 0.
            if (dMaxValue != 0)
            {
                if (alignValue == VerticalAlignment.Top)
                {
                    if (alignB == VerticalAlignment.Top)
                    {
                        iCtrlTop = iHeight + 2 + 3;
                        iCtrlHeight -= 2;
                    }
                    else
                        if (alignB == VerticalAlignment.Bottom)
                    {
                        iCtrlTop = iHeight + 2 + 3;
                        iCtrlHeight -= iCtrlTop;
                    }
                    if (alignB != VerticalAlignment.Center)
                        iCtrlWidth += iValueWidth + 1;
                    if (iCtrlHeight < 0) iCtrlHeight = 0;
                }
                if (alignValue == VerticalAlignment.Bottom)
                {
                    if (alignB != VerticalAlignment.Center)
                    {
                        if (alignB == VerticalAlignment.Top)
                        {
                            iCtrlHeight -= iHeight;
                        }
                        else
                            if (alignB == VerticalAlignment.Bottom)
                        {
                            iCtrlHeight -= 3;
                        }
                        iCtrlWidth += iValueWidth + 1;
                    }
                    if (iCtrlHeight < 0) iCtrlHeight = 0;
                }
            }


            // The upright layout replaces everything above: full width, starting below the caption
            // row, and shortened by one row each for the caption and the readout.
            if (bRotated)
            {
                iCtrlLeft = 0;
                iCtrlTop = iHeight + 4;
                iCtrlWidth = Width - 1;
                iCtrlHeight = Height - 2;
                if (strText.Length > 0)
                    iCtrlHeight -= iHeight + 4;
                if (dMaxValue != 0)
                    iCtrlHeight -= iHeight + 4;
                if (iCtrlHeight < 0) iCtrlHeight = 0;
            }


            Rectangle rect = new Rectangle(iCtrlLeft, iCtrlTop, iCtrlWidth, iCtrlHeight);
            
            // Frame and white interior are drawn before the bands, which then cover part of the
            // interior.
            if (!bTransp)
            {
                DrawRectangle(gr, fTextPen, rect, false);
            }

            if (bRotated)
            {
                // Strip length is (range - limit)/range of the bar height, placed at the top in
                // the left half; with MinValue 0 that is the part from the limit to the maximum.
                // When the limit exceeds the range, x turns negative and the strip takes the whole
                // height.
                x = Convert.ToInt32((double)((double)iCtrlHeight * (double)(iMaxValue - iMinValue - iLimitI) / (float)(iMaxValue - iMinValue)));
                if (x < 0) x = iCtrlHeight;
                rectI = new Rectangle(iCtrlLeft + 1, iCtrlTop + 1, (iCtrlWidth - 1) / 2, x);

                // Band ends in pixels from the bottom of the bar; rectR starts one pixel lower
                // than the green and yellow rectangles.
                j = (double)iCtrlHeight * (double)(iLimitGreen - iMinValue) / (double)(iMaxValue - iMinValue);
                m = (double)iCtrlHeight * (double)(iLimitYellow - iMinValue) / (double)(iMaxValue - iMinValue);
                dbAct = (double)iCtrlHeight * (float)(iActValue - iMinValue) / (float)(iMaxValue - iMinValue);

                // определяем области и закрашиваем
                // зелёная область
                rectG = new Rectangle(iCtrlLeft + 1, iCtrlTop + iCtrlHeight - System.Convert.ToInt32(j), iCtrlWidth - 1, System.Convert.ToInt32(j));
                // жёлтая область
                rectY = new Rectangle(iCtrlLeft + 1, iCtrlTop + iCtrlHeight - System.Convert.ToInt32(m), iCtrlWidth - 1, System.Convert.ToInt32(m) - System.Convert.ToInt32(j));
                // красная область
                //рассчитываем значение в пикселях
                rectR = new Rectangle(iCtrlLeft + 1, iCtrlTop + 1 + iCtrlHeight - System.Convert.ToInt32(dbAct), iCtrlWidth - 1, System.Convert.ToInt32(dbAct) - System.Convert.ToInt32(m));
            }
            else
            {

                // Horizontal strip: right end of the bar, upper half of its height. Example: 200
                // px, range 0..100 and limit 70 give x = 200*30/100 = 60, covering the last 60 px.
                x = Convert.ToInt32((double)((double)iCtrlWidth * (double)(iMaxValue - iMinValue - iLimitI) / (float)(iMaxValue - iMinValue)));
                if (x < 0) x = iCtrlWidth;
                rectI = new Rectangle(iCtrlLeft + iCtrlWidth - x, iCtrlTop + 1, x, (iCtrlHeight - 1) / 2);

                // Example: 200 px, range 0..100, green 60, yellow 80 and value 90 give j 120, m
                // 160 and dbAct 180, so 120 px green, 40 yellow and 20 red.
                j = (double)iCtrlWidth * (double)(iLimitGreen - iMinValue) / (double)(iMaxValue - iMinValue);
                m = (double)iCtrlWidth * (double)(iLimitYellow - iMinValue) / (double)(iMaxValue - iMinValue);
                dbAct = (double)iCtrlWidth * (float)(iActValue - iMinValue) / (float)(iMaxValue - iMinValue);

                // определяем области и закрашиваем
                // зелёная область
                rectG = new Rectangle(iCtrlLeft + 1, iCtrlTop + 1, System.Convert.ToInt32(j), iCtrlHeight - 1);
                // жёлтая область
                rectY = new Rectangle(iCtrlLeft + System.Convert.ToInt32(j), iCtrlTop + 1, System.Convert.ToInt32(m) - System.Convert.ToInt32(j), iCtrlHeight - 1);
                // красная область
                rectR = new Rectangle(iCtrlLeft + System.Convert.ToInt32(m), iCtrlTop + 1, System.Convert.ToInt32(dbAct) - System.Convert.ToInt32(m), iCtrlHeight - 1);
            }

            // Above the yellow threshold all three bands show, the red one reaching to the value.
            if (iActValue > iLimitYellow)
            {
                if (bReplace)
                {
                    gr.FillRectangle((SolidBrush)brushYellow, rectG);
                    gr.FillRectangle((SolidBrush)brushGreen, rectY);
                }
                else
                {
                    gr.FillRectangle(brushGreen, rectG);
                    gr.FillRectangle(brushYellow, rectY);
                }
                gr.FillRectangle(brushRed, rectR);
            }
            else
            if (iActValue > iLimitGreen)
            {
                // Between the thresholds the yellow band is cut at the value instead of at the
                // yellow threshold.
                if (bRotated)
                {
                    rectY = new Rectangle(iCtrlLeft + 1, iCtrlTop + iCtrlHeight - System.Convert.ToInt32(dbAct), iCtrlWidth - 1, System.Convert.ToInt32(dbAct) - System.Convert.ToInt32(j));
                }
                else
                {
                    rectY = new Rectangle(iCtrlLeft + System.Convert.ToInt32(j), iCtrlTop + 1, System.Convert.ToInt32(dbAct) - System.Convert.ToInt32(j), iCtrlHeight - 1);
                }
                if (bReplace)
                {
                    gr.FillRectangle((SolidBrush)brushYellow, rectG);
                    gr.FillRectangle((SolidBrush)brushGreen, rectY);
                }
                else
                {
                    gr.FillRectangle((SolidBrush)brushGreen, rectG);
                    gr.FillRectangle((SolidBrush)brushYellow, rectY);
                }

            }
            else
            {
                // At or below the green threshold a single band runs up to the value;
                // ReplaceGreenYellow paints it yellow.
                if (bRotated)
                {
                    rectG = new Rectangle(iCtrlLeft + 1, iCtrlTop + iCtrlHeight - System.Convert.ToInt32(dbAct), iCtrlWidth - 1, System.Convert.ToInt32(dbAct));
                }
                else
                {
                    rectG = new Rectangle(iCtrlLeft + 1, iCtrlTop + 1, System.Convert.ToInt32(dbAct), iCtrlHeight - 1);
                }
                if (bReplace)
                    gr.FillRectangle((SolidBrush)brushYellow, rectG);
                else
                    gr.FillRectangle((SolidBrush)brushGreen, rectG);
            }

            // Drawn over the bands; skipped for a non-positive limit or an empty rectangle.
            if (iLimitI > 0 && rectI.Width > 0 && rectI.Height > 0)
                gr.FillRectangle(brushLimitI, rectI);

            // The peak marker is a line across the bar at the iLastMaxVal position, computed on a
            // bar one pixel shorter.
            if (bShowMax)
            {
                if (bRotated)
                {
                    // максимум
                    j = ((double)(iCtrlHeight - 1) * (double)(iLastMaxVal - iMinValue) / (double)(iMaxValue - iMinValue));
                    rectG = new Rectangle(iCtrlLeft + 1, iCtrlTop + iCtrlHeight - System.Convert.ToInt32(j), iCtrlWidth - 1, System.Convert.ToInt32(j));
                    gr.DrawLine(fTextPen, rectG.Left, rectG.Top, rectG.Left + rectG.Width, rectG.Top);
                }
                else
                {
                    // максимум
                    j = ((double)(iCtrlWidth - 1) * (double)(iLastMaxVal - iMinValue) / (double)(iMaxValue - iMinValue));
                    rectG = new Rectangle(iCtrlLeft + 1, iCtrlTop + 1, System.Convert.ToInt32(j), iCtrlHeight - 1);
                    // черта максимума
                    gr.DrawLine(fTextPen, rectG.Left + rectG.Width, rectG.Top, rectG.Left + rectG.Width, rectG.Top + rectG.Height);
                }
            }

            // Corner pixels are drawn again over the bands so the cut corners stay visible.
            if (!bTransp)
            {
                gr.DrawLine(fTextPen, rect.Left + 1, rect.Top + 1, rect.Left + 2, rect.Top);
                gr.DrawLine(fTextPen, rect.Left + 1, rect.Top + rect.Height - 1, rect.Left + 2, rect.Top + rect.Height);
                gr.DrawLine(fTextPen, rect.Left + rect.Width - 1, rect.Top + 1, rect.Left + rect.Width - 2, rect.Top);
                gr.DrawLine(fTextPen, rect.Left + rect.Width - 1, rect.Top + rect.Height - 1, rect.Left + rect.Width - 2, rect.Top + rect.Height);
            }

            // While dragging, a 4-pixel track marker is centred on dbActNew; otherwise dbActNew
            // follows dbAct, so the next drag and the release check start from the current fill.
            if (bLeft)
            {
                if (bChangeValue)
                {
                    if (bRotated)
                        gr.FillRectangle(fTrackBrush, new Rectangle(iCtrlLeft + 1, iCtrlTop + 1 + iCtrlHeight - Convert.ToInt32(dbActNew) - 2, iCtrlWidth - 2, 4));
                    else
                        gr.FillRectangle(fTrackBrush, new Rectangle(iCtrlLeft + 1 + Convert.ToInt32(dbActNew) - 2, iCtrlTop + 1, 4, iCtrlHeight - 1));
                }
            }
            else
                dbActNew = dbAct;


            #region Отметки значений
            // Ticks mark every tenth of the range, with g1 from integer division: range 100 gives
            // 9 lines, range 25 gives g1 2 and one middle line, and any range below 20 gives none.
            double g1 = (iMaxValue - iMinValue) / 10;

            // Ticks use the frame interior colour, or BackColor when transparent, so they look
            // like gaps; sub of -1 insets each line by 1 px at both ends.
            Pen pen = new Pen(fWhiteBrush.Color, 1);
            if (bTransp)
                pen.Color = BackColor;
            int sub = -1;
            for (int step = 1; step < g1; step++)
            {
                if (bRotated)
                {
                    i = Convert.ToInt32((double)((double)iCtrlHeight * (double)step / (float)g1));
                    p1 = new Point(iCtrlLeft - sub, iCtrlTop + i);
                    p2 = new Point(iCtrlLeft + iCtrlWidth + sub, iCtrlTop + i);

                }
                else
                {
                    i = Convert.ToInt32((double)((double)iCtrlWidth * (double)step / (float)g1));
                    p1 = new Point(iCtrlLeft + i, iCtrlTop - sub);
                    p2 = new Point(iCtrlLeft + i, iCtrlTop + iCtrlHeight + sub);
                }
                gr.DrawLine(pen, p1.X, p1.Y, p2.X, p2.Y);                
            }
            pen.Dispose();
            #endregion
        }

        /// <summary>
        /// Outline with cut corners: sides stop 2 px short and single diagonal pixels close the
        /// corners after the fill. drawVal chooses the readout fill over the white fill; a disabled
        /// control inside a parent is filled with the parent's back colour. The pen parameter hides
        /// the field of the same name.
        /// </summary>
        private void DrawRectangle(Graphics gr, Pen fTextPen, Rectangle rect, bool drawVal)
        {
            gr.DrawLine(fTextPen, rect.Left + 2, rect.Top, rect.Right - 2, rect.Top);
            gr.DrawLine(fTextPen, rect.Left + 2, rect.Bottom, rect.Right - 2, rect.Bottom);
            gr.DrawLine(fTextPen, rect.Left, rect.Top + 2, rect.Left, rect.Bottom - 2);
            gr.DrawLine(fTextPen, rect.Right, rect.Top + 2, rect.Right, rect.Bottom - 2);

            if (Enabled || Parent == null)
            {
                if (drawVal)
                    gr.FillRectangle(fValueBrush, rect.Left + 1, rect.Top + 1, rect.Width - 1, rect.Height - 1);
                else
                    gr.FillRectangle(fWhiteBrush, rect.Left + 1, rect.Top + 1, rect.Width - 1, rect.Height - 1);

            }
            else
            {
                SolidBrush bk = new SolidBrush(Parent.BackColor);
                gr.FillRectangle(bk, rect.Left + 1, rect.Top + 1, rect.Width - 1, rect.Height - 1);
                bk.Dispose();
            }

            gr.DrawLine(fTextPen, rect.Left + 1, rect.Top + 1, rect.Left + 2, rect.Top);
            gr.DrawLine(fTextPen, rect.Left + 1, rect.Bottom - 1, rect.Left + 2, rect.Bottom);
            gr.DrawLine(fTextPen, rect.Right - 1, rect.Top + 1, rect.Right - 2, rect.Top);
            gr.DrawLine(fTextPen, rect.Right - 1, rect.Bottom - 1, rect.Right - 2, rect.Bottom);
        }

        /// <summary>
        /// рисование названий
        /// </summary>
        private void DrawText(Graphics gr)
        {
            // The caption starts after a left-aligned readout.
            int x = 0;
            int y;
            if (dMaxValue != 0)
            {
                if (alignHValue == TextAlignH.Left)
                    x = iValueWidth;
            }

            // Vertical position follows AlignmentText; a y below offsetB, as on a control shorter
            // than one line, is reset to 0. Example: a 12 pt font gives offsetB -3, so y -5
            // becomes 0 while y -2 stays.
            if (alignText == VerticalAlignment.Top)
                y = 0;
            else
            if (alignText == VerticalAlignment.Bottom)
                y = Height - iHeight - 1;
            else
                y = (Height - iHeight) / 2;
            
            // выравнивание текста с боку
            if (y < offsetB)
                y = 0;

            // Upright layout puts the caption in the top row, with x from AlignmentText (Top left,
            // Bottom right, Center middle); y moves down by the readout width when that is
            // left-aligned.
            if (bRotated)
            {
                y = 0;
                if (dMaxValue != 0)
                {
                    if (alignHValue == TextAlignH.Left)
                        y = iValueWidth;
                }

                if (alignText == VerticalAlignment.Top)
                    x = 0;
                else
                    if (alignText == VerticalAlignment.Bottom)
                    x = Width - iWidthName - 1;
                else
                    x = (Width - iWidthName) / 2;
            }

            // offsetB moves the caption left by a quarter of the font size.
            if (strText.Length > 0)
                gr.DrawString(strText, Font, fTextBrush, x + offsetB, y);
            // The index follows the caption width and is lowered by iSub.
            x += iWidthName;
            if (strTextIndex.Length > 0)
                gr.DrawString(strTextIndex, indexFont, fTextBrush, x + offset, y + iSub);
        }


        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // A handle recreation keeps the control alive, so resources are kept; only a final
            // destroy releases brushes, pens, fonts, bitmap, string format, timer and texts and
            // sets them to null.
            if (RecreatingHandle)
            {
                base.OnHandleDestroyed(e);
                return;
            }

            if (fTextBrush != null) fTextBrush.Dispose();
            fTextBrush = null;

            if (fTextPen != null) fTextPen.Dispose();
            fTextPen = null;

            if (bitmapBuffer != null) bitmapBuffer.Dispose();
            bitmapBuffer = null;

            if (graphicsBuffer != null) graphicsBuffer.Dispose();
            graphicsBuffer = null;

            if (indexFont != null) indexFont.Dispose();
            indexFont = null;

            if (brushGreen != null) brushGreen.Dispose();
            brushGreen = null;

            if (brushYellow != null) brushYellow.Dispose();
            brushYellow = null;

            if (brushRed != null) brushRed.Dispose();
            brushRed = null;

            if (brushLimitI != null) brushLimitI.Dispose();
            brushLimitI = null;

            if (fWhiteBrush != null) fWhiteBrush.Dispose();
            fWhiteBrush = null;

            if (fBackBrush != null) fBackBrush.Dispose();
            fBackBrush = null;

            if (fValueBrush != null) fValueBrush.Dispose();
            fValueBrush = null;

            if (fTrackBrush != null) fTrackBrush.Dispose();
            fTrackBrush = null;

            if (sf != null) sf.Dispose();
            sf = null;

            strTextIndex = null;
            strText = null;

            if (timer != null)
            {
                timer.Enabled = false;
                timer.Tick -= new System.EventHandler(this.timer_Tick);
                timer.Dispose();
                timer = null;
            }
            timer = null;

            base.OnHandleDestroyed(e);
        }

        #region
        protected override void OnPaint(PaintEventArgs pe)
        {
            // Double buffered, drawing goes straight to the paint surface; otherwise everything is
            // drawn on bitmapBuffer, cleared to BackColor, and copied in one DrawImage.
            // DrawFillRect must stay before DrawValue in both paths because DrawValue reads the
            // bar width it stores.
            if (DoubleBuffered)
            {
                // Inactive display: white with a red cross from corner to corner.
                if (bInactivVis && bInactiv)
                {
                    pe.Graphics.Clear(Color.White);
                    pe.Graphics.DrawLine(Config.PenRed, 0, 0, Width, Height);
                    pe.Graphics.DrawLine(Config.PenRed, 0, Height, Width, 0);
                }
                else
                {
                    // Text and frame colour follow ForeColor, grey when disabled.
                    if (Enabled)
                    {
                        fTextBrush.Color = ForeColor;
                        fTextPen.Color = ForeColor;
                    }
                    else
                    {
                        fTextBrush.Color = SystemColors.GrayText;
                        fTextPen.Color = SystemColors.GrayText;
                    }

                    // рисуем названия
                    DrawText(pe.Graphics);

                    // рисуем увеличивающиеся
                    DrawFillRect(pe.Graphics);

                    // рисуем выделенные рамкой значения
                    DrawValue(pe.Graphics);
                }
            }
            else
            {
                if (bInactivVis && bInactiv)
                {
                    graphicsBuffer.Clear(Color.White);
                    graphicsBuffer.DrawLine(Config.PenRed, 0, 0, Width, Height);
                    graphicsBuffer.DrawLine(Config.PenRed, 0, Height, Width, 0);
                }
                else
                {
                    graphicsBuffer.Clear(BackColor);
                    if (Enabled)
                    {
                        fTextBrush.Color = ForeColor;
                        fTextPen.Color = ForeColor;
                    }
                    else
                    {
                        fTextBrush.Color = SystemColors.GrayText;
                        fTextPen.Color = SystemColors.GrayText;
                    }

                    // рисуем названия
                    DrawText(graphicsBuffer);

                    // рисуем увеличивающиеся
                    DrawFillRect(graphicsBuffer);

                    // рисуем выделенные рамкой значения
                    DrawValue(graphicsBuffer);
                }
                pe.Graphics.DrawImage(bitmapBuffer, 0, 0);
            }

            // Debug overlay of the peak-hold counter and Position, plus a red border.
            if (Config.EnabledDebugger)
                pe.Graphics.DrawString(iLastRepeat + " " + Position, Font, fTextBrush, 0, 0);

            if (Config.EnabledDebugger)
                pe.Graphics.DrawRectangle(Config.PenRed, 0, 0, Width - 1, Height - 1);

            base.OnPaint(pe);
        }
        #endregion

        /// <summary>
        /// Left empty so the background is not erased before painting; the buffered path clears its
        /// own bitmap.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnResize(EventArgs e)
        {
            // Calls with an unchanged size are skipped.
            if (oldWidth != Width || oldHeight != Height)
            {
                oldWidth = Width;
                oldHeight = Height;
                #region
                // The old buffer is released before the size floor may change the size, and a new
                // one is built at the final size.
                if (!DoubleBuffered)
                {
                    if (bitmapBuffer != null)
                    {
                        bitmapBuffer.Dispose();
                        bitmapBuffer = null;
                    }
                    if (graphicsBuffer != null)
                    {
                        graphicsBuffer.Dispose();
                        graphicsBuffer = null;
                    }
                }

                // Floor of 5 px; setting Width or Height here raises OnResize again.
                if (Width < 5) Width = 5;
                if (Height < 5) Height = 5;

                if (!DoubleBuffered)
                {
                    bitmapBuffer = new Bitmap(Width, Height);
                    graphicsBuffer = Graphics.FromImage(bitmapBuffer);
                }
                #endregion
                base.OnResize(e);
                Invalidate();
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // dB_DisplayCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "dB_DisplayCtrl";
            this.Size = new System.Drawing.Size(100, 60);
            this.ResumeLayout(false);

        }

        protected override void OnDoubleClick(EventArgs e)
        {
            // Any running repeat stops first. With editing on and InactivVisible off, a double
            // click on the readout (bottom strip when upright, right box otherwise, judged from
            // the last mouse position) goes to 0 when Position is non-zero and to MaxValueReal
            // otherwise.
            if (timer != null && timer.Enabled) timer.Enabled = false;
            if (!InactivVisible && bChangeValue)
            {
                if (bRotated)
                {
                    if (dMaxValue != 0 && saveMY >= Height - iHeight - 4)
                    {
                        if (iActValue != 0)
                        {
                            PositionReal = 0;
                            EventPositionChangeFire();
                        }
                        else
                        {
                            PositionReal = dMaxValue;
                            EventPositionChangeFire();
                        }
                    }
                }
                else
                {
                    if (dMaxValue != 0 && saveMX >= Width - iValueWidth - 1)
                    {
                        if (iActValue != 0)
                        {
                            PositionReal = 0;
                            EventPositionChangeFire();
                        }
                        else
                        {
                            PositionReal = dMaxValue;
                            EventPositionChangeFire();
                        }
                    }

                }
            }

            base.OnDoubleClick(e);
        }
        /// <summary>
        /// True from a press on the fill edge until release; while true, moves update dbActNew.
        /// </summary>
        bool bLeft;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Mouse events made from touch are skipped; touch goes through the pointer and
            // multi-touch overrides.
            if (MouseEventFromTouch)
                return;

            FunctionDown(e.Button == MouseButtons.Left, e.X, e.Y);
            base.OnMouseDown(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            if (bCaptureFocus)
                base.OnGotFocus(e);
        }

        private void FunctionDown(bool bleftbtn, int eX, int eY)
        {
            // With InactivVisible on, a press only toggles Inactiv. Otherwise a left press with
            // editing on, outside the readout, within 3 px of the fill edge starts a drag;
            // elsewhere it steps toward the press and starts the timer. Example, horizontal: bar
            // left 30 and dbAct 100 put the edge at 131; 128..134 drags, 140 steps up, 50 steps
            // down and 20 is ignored.
            if (bInactivVis)
            {
                bInactiv = !bInactiv;
                Invalidate();
            }
            else
            {
                if (bChangeValue && bleftbtn)
                {
                    if (bRotated)
                    {
                        if (dMaxValue == 0 || eY < Height - iHeight - 4)
                        {
                            if (eY >= iCtrlTop + 1 + iCtrlHeight - System.Convert.ToInt32(dbAct) - 3 && eY <= iCtrlTop + 1 + iCtrlHeight - System.Convert.ToInt32(dbAct) + 3)
                            {
                                bLeft = true;
                                return;
                            }
                            else
                            {
                                // Upright, a larger Y is lower, so a press under the edge steps
                                // down and one above the bar top is ignored.
                                if (eY > iCtrlTop + 1 + iCtrlHeight - System.Convert.ToInt32(dbAct))
                                {
                                    StepDown();
                                    bUp = false;
                                }
                                else
                                {
                                    if (eY < iCtrlTop) return;
                                    StepUp();
                                    bUp = true;
                                }

                                if (timer != null)
                                    timer.Enabled = true;
                            }
                        }

                    }
                    else
                    {
                        if (dMaxValue == 0 || eX < Width - iValueWidth - 1)
                        {
                            if (eX >= iCtrlLeft + 1 + System.Convert.ToInt32(dbAct) - 3 && eX <= iCtrlLeft + 1 + System.Convert.ToInt32(dbAct) + 3)
                            {
                                bLeft = true;
                                return;
                            }
                            else
                            {
                                if (eX > iCtrlLeft + 1 + System.Convert.ToInt32(dbAct))
                                {
                                    StepUp();
                                    bUp = true;
                                }
                                else
                                {
                                    if (eX < iCtrlLeft) return;
                                    StepDown();
                                    bUp = false;
                                }

                                if (timer != null)
                                    timer.Enabled = true;
                            }
                        }
                    }
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // bTDown is cleared before the touch check, so it resets even for mouse-up events made
            // from touch.
            bTDown = false;

            if (MouseEventFromTouch)
                return;

            if (timer != null) timer.Enabled = false;
            // A drag commits on release only if the length moved: pixel length over bar size gives
            // a fraction, scaled by MaxValueReal. Example: 50 px on a 200 px bar with MaxValueReal
            // 25 gives 0.25*25 = 6.25.
            if (bLeft)
            {
                bLeft = false;
                if (dbActNew != dbAct)
                {
                    double val = dbActNew / (float)iCtrlWidth;
                    if (bRotated)
                        val = dbActNew / (float)iCtrlHeight;
                    if (dMaxValue != 0)
                        val = val * dMaxValue;
                    PositionReal = val;
                    EventPositionChangeFire();
                    Invalidate();
                }
            }
            base.OnMouseUp(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (MouseEventFromTouch)
                return;

            // Saved on every move, dragging or not, for OnDoubleClick.
            saveMX = e.X;
            saveMY = e.Y;

            // Length is measured from the bar start, or from the bottom when upright, and clamped
            // to the bar. dActValue changes at once so the readout follows, while Position and the
            // coloured fill wait for release.
            if (bLeft)
            {
                dbActNew = (float)e.X - iCtrlLeft;
                if (bRotated)
                    dbActNew = (float)(iCtrlTop + iCtrlHeight) - e.Y;
                if (dbActNew < 0) dbActNew = 0;
                if (bRotated)
                {
                    if (dbActNew > iCtrlHeight) dbActNew = iCtrlHeight;
                    if (dMaxValue != 0)
                        dActValue = dMaxValue * dbActNew / (float)iCtrlHeight;
                }
                else
                {
                    if (dbActNew > iCtrlWidth) dbActNew = iCtrlWidth;
                    if (dMaxValue != 0)
                        dActValue = dMaxValue * dbActNew / (float)iCtrlWidth;
                }
                Invalidate();
            }

            base.OnMouseMove(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {

            // Only bEnabledWheel and Enabled gate the wheel here; EnableChangeValue is not
            // checked.
            if (bEnabledWheel && Enabled)
            {
                if (e.Delta > 0)
                    StepUp();
                else
                    StepDown();
            }

            base.OnMouseWheel(e);
        }

        public void ScrollWheel(int Clicks, int Delta)
        {
            // Works only on a real scale with editing on and InactivVisible off. Delta is divided
            // by -40, so a delta of 120 lowers Position by 3 units. Example: range 0..100,
            // MaxValueReal 25, Position 50 and Delta -120 give 53 and PositionReal 53*25/100 =
            // 13.25.
            if (!bInactivVis && bChangeValue)
            {
                Delta /= -40;
                int newD = iActValue + Delta;
                if (newD > iMaxValue) newD = iMaxValue;
                if (newD < iMinValue) newD = iMinValue;

                if (dMaxValue != 0 && iActValue != newD)
                {
                    PositionReal = (double)(newD - iMinValue) * dMaxValue / (iMaxValue - iMinValue);
                    EventPositionChangeFire();
                }
            }
        }

        #region TouchScreen
        public override void MultiTouchMove(Control control, byte type, int movex, int movey)
        {
            // Types below 1 are ignored.
            if (type < 1) return;

            // A move stops any repeat and, with editing on, shifts the fill by the move distance
            // from dbAct, the fill of the last paint; upright subtracts movey because screen Y
            // grows downward. Each move commits and raises the event at once, unlike the mouse
            // drag.
            if (timer != null && timer.Enabled) timer.Enabled = false;
            if (bChangeValue)
            {
                double e = 0;
                if (bRotated)
                    e = dbAct - movey;
                else
                    e = dbAct + movex;

                if (e < 0) e = 0;

                if (bRotated)
                {
                    if (e > iCtrlHeight) e = iCtrlHeight;
                }
                else
                {
                    if (e > iCtrlWidth) e = iCtrlWidth;
                }
                dbActNew = e;
                if (dbActNew != dbAct)
                {
                    double val = dbActNew / (float)iCtrlWidth;
                    if (bRotated)
                        val = dbActNew / (float)iCtrlHeight;
                    if (dMaxValue != 0)
                        val = val * dMaxValue;
                    PositionReal = val;
                    EventPositionChangeFire();
                    Invalidate();
                }
            }
            base.MultiTouchMove(control, type, movex, movey);
        }

        protected override void OnTouchDown(TouchEventArgs e)
        {
            // Marks a touch in progress so OnPointerMove leaves dragging to MultiTouchMove.
            bTDown = true; base.OnTouchDown(e);
        }

        protected override void OnTouchUp(TouchEventArgs e)
        {
            bTDown = false; base.OnTouchUp(e);
        }

        protected override void OnTouchMove(TouchEventArgs e)
        {
            base.OnTouchMove(e);
        }

        protected override void OnPointerDown(PointerEventArgs eventData)
        {
            // Pointer positions are in screen coordinates; they are converted to client ones and
            // treated as a left press.
            Point p = PointToClient(eventData.Location);
            FunctionDown(true, p.X, p.Y);
            base.OnPointerDown(eventData);
        }

        protected override void OnPointerUp(PointerEventArgs eventData)
        {
            // Same release logic as OnMouseUp, for pointer input.
            if (timer != null) timer.Enabled = false;
            if (bLeft)
            {
                bLeft = false;
                if (dbActNew != dbAct)
                {
                    double val = dbActNew / (float)iCtrlWidth;
                    if (bRotated)
                        val = dbActNew / (float)iCtrlHeight;
                    if (dMaxValue != 0)
                        val = val * dMaxValue;
                    PositionReal = val;
                    EventPositionChangeFire();
                    Invalidate();
                }
            }
            base.OnPointerUp(eventData);
        }

        protected override void OnPointerMove(PointerEventArgs eventData)
        {
            // Pointer drag works like the mouse drag in OnMouseMove, but not while a touch is
            // down.
            if (!bTDown && bLeft)
            {
                Point p = PointToClient(eventData.Location);
                dbActNew = (float)p.X - iCtrlLeft;
                if (bRotated)
                    dbActNew = (float)(iCtrlTop + iCtrlHeight) - p.Y;
                if (dbActNew < 0) dbActNew = 0;
                if (bRotated)
                {
                    if (dbActNew > iCtrlHeight) dbActNew = iCtrlHeight;
                    if (dMaxValue != 0)
                        dActValue = dMaxValue * dbActNew / (float)iCtrlHeight;
                }
                else
                {
                    if (dbActNew > iCtrlWidth) dbActNew = iCtrlWidth;
                    if (dMaxValue != 0)
                        dActValue = dMaxValue * dbActNew / (float)iCtrlWidth;

                }

                Invalidate();
            }
            base.OnPointerMove(eventData);
        }
        #endregion

    }
}
