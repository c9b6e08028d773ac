/*
 * Shows a scrollable stack of spindle rows inside one WinForms user control. Each visible row slot
 * combines a large value label, an optional tool label above it, eight small labels, three
 * position labels, and optional current and temperature bar controls. Per-spindle state is kept in
 * QuataVelLabelList, keyed by local spindle index. Each public Set* method takes its entry out
 * through CheckProperties, changes one field, stores it back, and updates only the row slot that
 * CalcControlIndex maps to. ViewControlList plus the scroll bar value decide which spindle each
 * slot shows. RefreshAll recomputes font, sizes, row count, scroll range and positions in a fixed
 * order, then repaints every slot from stored state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace TelmeDor
{
    /// <summary>
    /// Row slots are numbered from 0 and limited by Config.NumberOfSpindles. A slot's child
    /// controls are created lazily, the first time that slot is needed. LastControlNumber counts
    /// the slots currently placed in Controls. Slots above that count keep their objects in the
    /// arrays, so growing again re-adds them instead of creating new ones.
    /// </summary>
    public class NCTSpindleControl : UserControl
    {
        /// <summary>
        /// Pixel pitch of one row. CheckControlNumber stores the sum of one row's component heights
        /// here. SetControlLocation then overwrites it with the bottom edge of row 0. OnPaint uses
        /// it to place the separator lines, and MultiTouchMove divides drag distance by it, so it
        /// must be non-zero before a touch move arrives.
        /// </summary>
        private int oneControlHeight;
        /// <summary>
        /// Vertical gap that SetControlLocation spreads between rows, clamped at zero when the rows
        /// do not fit. OnPaint adds it to each separator line position.
        /// </summary>
        private int offset;
        /// <summary>
        /// Reentrancy guard for RefreshAll. While a refresh runs, nested calls return at once, for
        /// example when CalcControlFont assigns Font and the Font setter calls RefreshAll again.
        /// ControlNumber reads this flag to choose between a full refresh and a font-only update.
        /// </summary>
        private bool bRefreshAll;
        /// <summary>
        /// When true, SetCtrlTempProperties gives the temperature bar a real-valued scale and
        /// centres the numeric value. When false, MaxValueReal is set to 0, which selects the
        /// integer Position path. The change takes effect the next time the bar's properties are
        /// applied.
        /// </summary>
        public bool TemperatureValueShow;
        /// <summary>
        /// When true, SetCtrlCurrentProperties sets MaxValueReal to 200 and shows the number at the
        /// top, aligned by CurrentValueAlignH. When false, MaxValueReal is 0 and values go through
        /// the integer Position property.
        /// </summary>
        public bool CurrentValueShow;
        public bool CurrentValueBorder;
        public TelmeDor.TextAlignH CurrentValueAlignH;
        private char Decimal
        {
            get
            {
                return NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0];
            }
        }
        /// <summary>
        /// When true, the unit is drawn by the separate small label Llabel[,7], placed right after
        /// the main label's text, and the main label's own TextUnit is set to "". FontSizeCalc
        /// measures with that unit text so that the computed width still includes it.
        /// </summary>
        private bool SameLabelUnit = true;
        /// <summary>
        /// Chooses the layout where position labels overlay the second line, on top of Llabel
        /// columns 2 to 4. When false, CheckControlNumber and SetControlLocation give the position
        /// labels a line of their own, which adds height to every row.
        /// </summary>
        private bool disp2line = true;
        /// <summary>
        /// Selects the layout in which the width of Llabel[,3] and the spacing of columns 5 and 6
        /// are derived from the main label's TextBoxBounds instead of from measured template
        /// strings.
        /// </summary>
        private bool bNewLoc = true;
        /// <summary>
        /// Sum of all row heights plus one pixel per row. SetControlLocation recomputes it, and
        /// MinimumHeight exposes it.
        /// </summary>
        private int minHeight;
        /// <summary>
        /// Ratio of small-label font size to the main font size. For example, a 20 pt main font
        /// gives 9 pt small labels, before SetControlFont applies its 6 pt floor and its column 0
        /// rule.
        /// </summary>
        private double dscale = 0.45;
        /// <summary>
        /// Pixel cap on the height of the current and temperature bars. Bar fonts are capped at two
        /// thirds of it, which is 20 pt with the value 30.
        /// </summary>
        private int maxCurrentHeight = 30;
        /// <summary>
        /// Reused for the row separator lines in OnPaint. OnHandleDestroyed disposes it.
        /// </summary>
        private Pen penBorder = new Pen(System.Drawing.Color.Gray);
        /// <summary>
        /// Width reserved at the right edge for the vertical scroll bar. Layout code subtracts
        /// scrollsize + 1 when the scroll bar is allowed, and 1 when it is not.
        /// </summary>
        private readonly int scrollsize = Config.SizeScroll;
        /// <summary>
        /// Full-scale value of the temperature bars. It is truncated to int for MaxValue and kept
        /// as double for MaxValueReal.
        /// </summary>
        public double TemperatureMaxValue = 150;
        /// <summary>
        /// Set to false by the first key pressed in the editor and set back to true by
        /// CloseTextBox. While it is false, SetValue does not overwrite the editor text with live
        /// values, so text the user is typing is kept.
        /// </summary>
        private bool Valuerefresh = true;
        /// <summary>
        /// Rebuilt by CalcViewControlList with the name and the global and local indices of each
        /// enabled spindle, in the same order as ViewControlList.
        /// </summary>
        private List<ViewSpindleListProp> ViewSpindleList = new List<ViewSpindleListProp>();
        /// <summary>
        /// When true, the main font is derived from the control width by CalcControlFont, and
        /// SetTextFont is ignored. When false, SetTextFont sets the font directly, and
        /// SetLSpindlelabelproperties copies this.Font onto each main label.
        /// </summary>
        public bool CalcFontEnabled = true;
        /// <summary>
        /// Local spindle indices of all enabled entries, in ascending key order. Row slot i shows
        /// the spindle at ViewControlList[i + vScroll.Value].
        /// </summary>
        private List<int> ViewControlList = new List<int>();
        /// <summary>
        /// Last size that OnResize acted on. It starts at 1x1 so that the first real size counts as
        /// a change in both width and height.
        /// </summary>
        private Size ControlSize = new Size(1, 1);
        /// <summary>
        /// Snapshot of the open editor: the slot and spindle it belongs to, its text, its
        /// selection, and whether it is visible. vScroll_ValueChanged uses it to rebuild the editor
        /// on the same spindle after scrolling.
        /// </summary>
        private NCTSpindleControl.STextBoxProperties TextBoxProperties;
        public int ChannelIndex = -1;
        /// <summary>
        /// Control width in pixels per point of font size. FontSizeCalc uses it for its first guess
        /// and stores the final ratio back, so the next resize starts close to the answer. For
        /// example, 220 usable pixels divided by 11 gives a first guess of 20 pt.
        /// </summary>
        private float FontRatio = 11;
        /// <summary>
        /// Whether the scroll bar may appear at all. When false, CalcVScroll hides it and layout
        /// reserves 1 pixel instead of scrollsize + 1.
        /// </summary>
        private bool iVscrollVisible = true;
        /// <summary>
        /// The overlay editor. It is created on the first double-click or scroll restore and reused
        /// after that. CloseTextBox removes it from Controls without disposing it.
        /// </summary>
        private NumericTextBox textBox1;
        /// <summary>
        /// Length of the longest TextSpindle among the enabled entries. CalcViewControlList
        /// computes it.
        /// </summary>
        private int SpindleNameNumber;
        /// <summary>
        /// A non-zero value adds a tool label line above every main label.
        /// SetLSpindlelabelproperties also tests bit (channel number − 1) of it, and when that bit
        /// is set the tool label shows the spindle text instead of the channel text.
        /// </summary>
        private int visibleTool;
        private IContainer components;
        private VScrollBar vScroll;

        /// <summary>
        /// One main value label per row slot. Index 0 serves as the size template in FontSizeCalc,
        /// CheckControlNumber and SetControlLocation.
        /// </summary>
        private QuataVelLabel[] LSpindlelabel = new QuataVelLabel[Config.NumberOfSpindles];
        /// <summary>
        /// One tool label per row slot. These exist only while visibleTool is non-zero, or once
        /// they have been created, so every use of them checks for null.
        /// </summary>
        private QuataVelLabel[] LSpindleTool = new QuataVelLabel[Config.NumberOfSpindles];

        /// <summary>
        /// One current bar per row slot. It is created in AddNewControl and added to Controls only
        /// while current bars are enabled.
        /// </summary>
        private dB_DisplayCtrl[] ctrlSpindleCurrent = new dB_DisplayCtrl[Config.NumberOfSpindles];
        /// <summary>
        /// One temperature bar per row slot. A slot stays null until temperature bars have been
        /// enabled, so every access checks for null.
        /// </summary>
        private dB_DisplayCtrl[] ctrlSpindleTemp = new dB_DisplayCtrl[Config.NumberOfSpindles];

        /// <summary>
        /// Number of small labels per row. It must match the second dimension of Llabel. The
        /// columns hold: 0 the override value, 1 a fixed "%", 2 the spindle text (kept hidden), 3
        /// the programmed value, 4 the unit, 5 and 6 "M"-prefixed state numbers, and 7 the separate
        /// unit label.
        /// </summary>
        private readonly int nrLlabel = 8;
        private VELRETORLabel[,] Llabel = new VELRETORLabel[Config.NumberOfSpindles, 8];
        /// <summary>
        /// Three position labels per row: 0 the name, 1 the value (three decimals unless
        /// SetPosValue passes a digit count), and 2 the type.
        /// </summary>
        private VELRETORLabel[,] LClabel = new VELRETORLabel[Config.NumberOfSpindles, 3];

        /// <summary>
        /// Master per-spindle state, keyed by local spindle index. The entries are structs, so
        /// every setter removes an entry and adds a changed copy. The sorted keys give
        /// ViewControlList its order.
        /// </summary>
        private SortedList<int, QuataVelLabelProperties> QuataVelLabelList = new SortedList<int, QuataVelLabelProperties>();

        /// <summary>
        /// The setter does nothing unless the name, size or style actually differs. This stops
        /// CalcControlFont from triggering repeated refreshes when it computes the same size again.
        /// A real change fires EventFontReSize and then RefreshAll, which resizes and relocates
        /// every row.
        /// </summary>
        public override Font Font
        {
            get => base.Font;
            set
            {

                if (this.Font.Name != value.Name || this.Font.Size != value.Size || this.Font.Style != value.Style)
                {
                    base.Font = value;
                    EventFontReSizeFire(this.Font);
                    this.RefreshAll();
                }
            }
        }

        /// <summary>
        /// Returns the font of the first small label, or null before row slot 0 has been created.
        /// </summary>
        public Font FontControl
        {
            get
            {
                if (Llabel.Length > 0 && Llabel[0, 0] != null)
                {
                    return Llabel[0, 0].Font;
                }
                return null;
            }
        }

        /// <summary>
        /// The scroll bar is positioned before the font is assigned. The Font assignment runs
        /// RefreshAll through the Font setter, and while no row exists yet, its per-slot loops run
        /// zero times. VScrollValue = 0 goes through the guarded setter, so it has no effect when
        /// the value is already 0.
        /// </summary>
        public NCTSpindleControl()
        {
            this.DoubleBuffered = Config.DoubleBuffered;

            // This call is required by the Windows Form Designer.
            InitializeComponent();
            this.vScroll.Bounds = new Rectangle(this.Width - scrollsize, 0, scrollsize, this.Height - scrollsize);
            Font = new Font(Config.FontNameOnlyNr, 12f, Config.FontStyleForNumber);
            this.VScrollValue = 0;
        }

        public int MinimumHeight
        {
            get
            {
                return minHeight;
            }
        }

        /// <summary>
        /// The setter ignores values equal to the current one and values outside vScroll.Minimum to
        /// vScroll.Maximum − 9. An accepted value assigns vScroll.Value, which raises ValueChanged
        /// and repaints every slot.
        /// </summary>
        public int VScrollValue
        {
            set
            {
                if (vScroll != null && vScroll.Value != value && value >= vScroll.Minimum && value <= (vScroll.Maximum - 9))
                {
                    vScroll.Value = value;
                }
            }
        }

        /// <summary>
        /// Returns 0 once OnHandleDestroyed has cleared the scroll bar reference. MultiTouchMove
        /// reads it when a touch starts.
        /// </summary>
        private int vScrollValue
        {
            get
            {
                if (vScroll != null)
                    return vScroll.Value;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Changing the value runs RefreshAll, because the reserved width affects font size, row
        /// widths and scroll bar visibility.
        /// </summary>
        public bool VscrollVisible
        {
            set
            {
                if (iVscrollVisible != value)
                {
                    iVscrollVisible = value;
                    RefreshAll();
                }
            }
        }

        /// <summary>
        /// Called when the tool display is switched. Adding creates missing tool labels for the
        /// current slots, with the same forwarding handlers and colours as the other child
        /// controls, and puts them in Controls. Removing takes them out of Controls but keeps the
        /// objects, so a later add reuses them.
        /// </summary>
        private void AddRemoveControl(bool add)
        {
            if (add)
            {
                for (int i = 0; i < LastControlNumber; i++)
                {
                    if (LSpindleTool[i] == null)
                    {
                        LSpindleTool[i] = new QuataVelLabel();
                        LSpindleTool[i].Click += this.NCTSpindleControl_Click;
                        LSpindleTool[i].KeyDown += this.NCTSpindleControl_KeyDown;
                        LSpindleTool[i].KeyUp += this.NCTSpindleControl_KeyUp;
                        LSpindleTool[i].MouseDown += this.NCTSpindleControl_MouseDown;
                        LSpindleTool[i].MouseUp += this.NCTSpindleControl_MouseUp;
                        LSpindleTool[i].MouseMove += this.NCTSpindleControl_MouseMove;
                        LSpindleTool[i].BackColor = base.BackColor;
                        LSpindleTool[i].ForeColor = base.ForeColor;
                    }
                    if (!this.Controls.Contains(LSpindleTool[i]) && LastControlNumber > i)
                    {
                        this.Controls.Add(LSpindleTool[i]);
                    }
                }
            }
            else
            {
                for (int i = 0; i < LastControlNumber; i++)
                {
                    if (LSpindleTool[i] != null && this.Controls.Contains(LSpindleTool[i]) && LastControlNumber > i)
                    {
                        this.Controls.Remove(LSpindleTool[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Builds or reuses every child control of one row slot. Handlers are attached only inside
        /// the null checks, so repeated calls never attach a handler twice. Fonts are re-applied on
        /// every call. A child is added to Controls only when the slot index is below
        /// LastControlNumber, so CalcViewControlList can prepare objects for slots that are not
        /// shown yet.
        /// </summary>
        private void AddNewControl(int LocalControlIndex)
        {
            if (visibleTool > 0)
            {
                if (LSpindleTool[LocalControlIndex] == null)
                {
                    LSpindleTool[LocalControlIndex] = new QuataVelLabel();
                    LSpindleTool[LocalControlIndex].Click += this.NCTSpindleControl_Click;
                    LSpindleTool[LocalControlIndex].KeyDown += this.NCTSpindleControl_KeyDown;
                    LSpindleTool[LocalControlIndex].KeyUp += this.NCTSpindleControl_KeyUp;
                    LSpindleTool[LocalControlIndex].MouseDown += this.NCTSpindleControl_MouseDown;
                    LSpindleTool[LocalControlIndex].MouseUp += this.NCTSpindleControl_MouseUp;
                    LSpindleTool[LocalControlIndex].MouseMove += this.NCTSpindleControl_MouseMove;
                    LSpindleTool[LocalControlIndex].BackColor = base.BackColor;
                    LSpindleTool[LocalControlIndex].ForeColor = base.ForeColor;
                }
                // The tool label uses the full control font, the same as the main label.
                LSpindleTool[LocalControlIndex].Font = base.Font;
                if (!this.Controls.Contains(LSpindleTool[LocalControlIndex]) && LastControlNumber > LocalControlIndex)
                {
                    this.Controls.Add(LSpindleTool[LocalControlIndex]);
                }
            }
            // The main label is the only child that forwards DoubleClick, which opens the value
            // editor.
            if (LSpindlelabel[LocalControlIndex] == null)
            {
                LSpindlelabel[LocalControlIndex] = new QuataVelLabel();
                LSpindlelabel[LocalControlIndex].DoubleClick += this.NCTSpindleControl_DoubleClick;
                LSpindlelabel[LocalControlIndex].Click += this.NCTSpindleControl_Click;
                LSpindlelabel[LocalControlIndex].KeyDown += this.NCTSpindleControl_KeyDown;
                LSpindlelabel[LocalControlIndex].KeyUp += this.NCTSpindleControl_KeyUp;
                LSpindlelabel[LocalControlIndex].MouseDown += this.NCTSpindleControl_MouseDown;
                LSpindlelabel[LocalControlIndex].MouseUp += this.NCTSpindleControl_MouseUp;
                LSpindlelabel[LocalControlIndex].MouseMove += this.NCTSpindleControl_MouseMove;
                LSpindlelabel[LocalControlIndex].BackColor = base.BackColor;
                LSpindlelabel[LocalControlIndex].ForeColor = base.ForeColor;
            }
            LSpindlelabel[LocalControlIndex].Font = base.Font;
            if (!this.Controls.Contains(LSpindlelabel[LocalControlIndex]) && LastControlNumber > LocalControlIndex)
            {
                this.Controls.Add(LSpindlelabel[LocalControlIndex]);
            }

            // A small label gets the scaled font only when that size is at least 1 pt. Otherwise
            // it takes the control font itself. For example, 12 pt × 0.45 gives 5.4 pt.
            for (int i = 0; i < nrLlabel; i++)
            {
                if (Llabel[LocalControlIndex, i] == null)
                {
                    Llabel[LocalControlIndex, i] = new VELRETORLabel();
                    Llabel[LocalControlIndex, i].Click += this.NCTSpindleControl_Click;
                    Llabel[LocalControlIndex, i].KeyDown += this.NCTSpindleControl_KeyDown;
                    Llabel[LocalControlIndex, i].KeyUp += this.NCTSpindleControl_KeyUp;
                    Llabel[LocalControlIndex, i].MouseDown += this.NCTSpindleControl_MouseDown;
                    Llabel[LocalControlIndex, i].MouseUp += this.NCTSpindleControl_MouseUp;
                    Llabel[LocalControlIndex, i].MouseMove += this.NCTSpindleControl_MouseMove;
                    Llabel[LocalControlIndex, i].BackColor = base.BackColor;
                    Llabel[LocalControlIndex, i].ForeColor = base.ForeColor;
                }
                if (this.Font.Size * dscale >= 1)
                {
                    Llabel[LocalControlIndex, i].Font = new Font(this.Font.Name, (float)(this.Font.Size * dscale), this.Font.Style);
                }
                else
                {
                    Llabel[LocalControlIndex, i].Font = this.Font;
                }
                if (!this.Controls.Contains(Llabel[LocalControlIndex, i]) && LastControlNumber > LocalControlIndex)
                {
                    this.Controls.Add(Llabel[LocalControlIndex, i]);
                }
            }
            // The separate unit label is visible only in the SameLabelUnit layout.
            Llabel[LocalControlIndex, 7].Visible = SameLabelUnit;

            // Column 0 is right-aligned and column 1 left-aligned, so that the override number and
            // its "%" meet in the middle. Column 3 is right-aligned for the same reason with its
            // unit in column 4.
            Llabel[LocalControlIndex, 0].TextAlign = VELRETORLabel.tTextAlign.MiddleRight;
            Llabel[LocalControlIndex, 1].TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
            Llabel[LocalControlIndex, 2].TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
            Llabel[LocalControlIndex, 3].TextAlign = VELRETORLabel.tTextAlign.MiddleRight;
            Llabel[LocalControlIndex, 4].TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
            Llabel[LocalControlIndex, 7].TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;

            // Column 1 always shows the fixed percent sign after the override value.
            Llabel[LocalControlIndex, 1].Text = "%";

            //Create Pos Labels
            for (int i = 0; i < 3; i++)
            {
                // Position labels are created for every slot, but they are added to Controls only
                // when the slot's bit in iPosControlEnabled is set.
                if (LClabel[LocalControlIndex, i] == null)
                {
                    LClabel[LocalControlIndex, i] = new VELRETORLabel();
                    LClabel[LocalControlIndex, i].Click += this.NCTSpindleControl_Click;
                    LClabel[LocalControlIndex, i].KeyDown += this.NCTSpindleControl_KeyDown;
                    LClabel[LocalControlIndex, i].KeyUp += this.NCTSpindleControl_KeyUp;
                    LClabel[LocalControlIndex, i].MouseDown += this.NCTSpindleControl_MouseDown;
                    LClabel[LocalControlIndex, i].MouseUp += this.NCTSpindleControl_MouseUp;
                    LClabel[LocalControlIndex, i].MouseMove += this.NCTSpindleControl_MouseMove;
                    LClabel[LocalControlIndex, i].BackColor = base.BackColor;
                    LClabel[LocalControlIndex, i].ForeColor = base.ForeColor;
                }
                if (this.Font.Size * dscale >= 1)
                {
                    LClabel[LocalControlIndex, i].Font = new Font(this.Font.Name, (float)(this.Font.Size * dscale), this.Font.Style);
                }
                else
                {
                    LClabel[LocalControlIndex, i].Font = this.Font;
                }
                if (this.iPosControlEnabled[LocalControlIndex] && !this.Controls.Contains(LClabel[LocalControlIndex, i]) && LastControlNumber > LocalControlIndex)
                {
                    this.Controls.Add(LClabel[LocalControlIndex, i]);
                }
            }
            LClabel[LocalControlIndex, 0].TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
            LClabel[LocalControlIndex, 1].TextAlign = VELRETORLabel.tTextAlign.MiddleRight;

            //Create Current Control
            if (ctrlSpindleCurrent[LocalControlIndex] == null)
            {
                // A new current bar starts hidden. SetLSpindlelabelproperties shows it later,
                // depending on the spindle's Visible flag. Transparency is turned off only in
                // debug configuration.
                ctrlSpindleCurrent[LocalControlIndex] = new dB_DisplayCtrl();
                ctrlSpindleCurrent[LocalControlIndex].Click += this.NCTSpindleControl_Click;
                ctrlSpindleCurrent[LocalControlIndex].KeyDown += this.NCTSpindleControl_KeyDown;
                ctrlSpindleCurrent[LocalControlIndex].KeyUp += this.NCTSpindleControl_KeyUp;
                ctrlSpindleCurrent[LocalControlIndex].MouseDown += this.NCTSpindleControl_MouseDown;
                ctrlSpindleCurrent[LocalControlIndex].MouseUp += this.NCTSpindleControl_MouseUp;
                ctrlSpindleCurrent[LocalControlIndex].MouseMove += this.NCTSpindleControl_MouseMove;
                ctrlSpindleCurrent[LocalControlIndex].BackColor = base.BackColor;
                ctrlSpindleCurrent[LocalControlIndex].ForeColor = base.ForeColor;
                ctrlSpindleCurrent[LocalControlIndex].Visible = false;
                ctrlSpindleCurrent[LocalControlIndex].Transparent = !Config.GetDebug;
                ctrlSpindleCurrent[LocalControlIndex].ShowMaxValue = true;
            }
            // The bar font is the scaled size capped at two thirds of maxCurrentHeight. For
            // example, a 50 pt main font gives 22.5 pt, which is capped to 20 pt.
            if (this.Font.Size * dscale >= 1)
            {
                var size = (float)(this.Font.Size * dscale);
                if (size > maxCurrentHeight * 2 / 3f) size = maxCurrentHeight * 2 / 3f;
                ctrlSpindleCurrent[LocalControlIndex].Font = new Font(this.Font.Name, size, Config.FontStyleForNumber);
            }
            else
            {
                ctrlSpindleCurrent[LocalControlIndex].Font = this.Font;
            }
            // The bar joins Controls only while current bars are enabled. CurrentControlEnabled
            // adds it or removes it later.
            if (!this.Controls.Contains(ctrlSpindleCurrent[LocalControlIndex]) && iCurrentControlEnabled && LastControlNumber > LocalControlIndex)
            {
                this.Controls.Add(ctrlSpindleCurrent[LocalControlIndex]);
            }

            // Stored state is applied to the main label first, because the bar heights that follow
            // are computed from LSpindlelabel[..].FullHeight.
            SetLSpindlelabelproperties(LocalControlIndex);
            SetCtrlCurrentProperties(LocalControlIndex);

            CheckCtrlTemp(LocalControlIndex);
            SetCtrlTempProperties(LocalControlIndex);
        }

        /// <summary>
        /// Does anything only while temperature bars are enabled. It creates the slot's bar if it
        /// is missing, gives it the same capped font rule as the current bar, and adds it when the
        /// slot is shown.
        /// </summary>
        private void CheckCtrlTemp(int index)
        {
            if (iControlTempEnabled)
            {
                CtrlTempCreateDispose(index, true);
                if (this.Font.Size * dscale >= 1)
                {
                    var size = (float)(this.Font.Size * dscale);
                    if (size > maxCurrentHeight * 2 / 3f) size = maxCurrentHeight * 2 / 3f;
                    ctrlSpindleTemp[index].Font = new Font(this.Font.Name, size, Config.FontStyleForNumber);
                }
                else
                {
                    ctrlSpindleTemp[index].Font = this.Font;
                }
                if (!this.Controls.Contains(ctrlSpindleTemp[index]) && iControlTempEnabled && LastControlNumber > index)
                {
                    this.Controls.Add(ctrlSpindleTemp[index]);
                }
            }
        }
        /// <summary>
        /// The create path builds a bar only for an empty slot, so no handler is attached twice.
        /// The other path detaches the six forwarding handlers and clears the array slot.
        /// OnHandleDestroyed uses that path for every slot.
        /// </summary>
        private void CtrlTempCreateDispose(int index, bool create)
        {
            if (create)
            {
                if (ctrlSpindleTemp[index] == null)
                {
                    ctrlSpindleTemp[index] = new dB_DisplayCtrl();
                    ctrlSpindleTemp[index].Click += this.NCTSpindleControl_Click;
                    ctrlSpindleTemp[index].KeyDown += this.NCTSpindleControl_KeyDown;
                    ctrlSpindleTemp[index].KeyUp += this.NCTSpindleControl_KeyUp;
                    ctrlSpindleTemp[index].MouseDown += this.NCTSpindleControl_MouseDown;
                    ctrlSpindleTemp[index].MouseUp += this.NCTSpindleControl_MouseUp;
                    ctrlSpindleTemp[index].MouseMove += this.NCTSpindleControl_MouseMove;
                    ctrlSpindleTemp[index].BackColor = base.BackColor;
                    ctrlSpindleTemp[index].ForeColor = base.ForeColor;
                    ctrlSpindleTemp[index].Visible = false;
                    ctrlSpindleTemp[index].Transparent = !Config.GetDebug;
                    ctrlSpindleTemp[index].ShowMaxValue = true;
                }
            }
            else
            {
                if (ctrlSpindleTemp[index] != null)
                {
                    ctrlSpindleTemp[index].Click -= this.NCTSpindleControl_Click;
                    ctrlSpindleTemp[index].KeyDown -= this.NCTSpindleControl_KeyDown;
                    ctrlSpindleTemp[index].KeyUp -= this.NCTSpindleControl_KeyUp;
                    ctrlSpindleTemp[index].MouseDown -= this.NCTSpindleControl_MouseDown;
                    ctrlSpindleTemp[index].MouseUp -= this.NCTSpindleControl_MouseUp;
                    ctrlSpindleTemp[index].MouseMove -= this.NCTSpindleControl_MouseMove;
                }
                ctrlSpindleTemp[index] = null;
            }
        }

        /// <summary>
        /// Configures a temperature bar in this order: scale, colours, limits (yellow 80, green 40,
        /// independent of TemperatureMaxValue), size, then value. The width reserve is scrollsize +
        /// 1, or 1 when scrolling is disabled, or exactly scrollsize while the bar is visible. The
        /// height is half the main label's FullHeight, capped at maxCurrentHeight. For example,
        /// FullHeight 50 gives 25, and 80 gives 40, capped to 30.
        /// </summary>
        private void SetCtrlTempProperties(int index)
        {
            if (ctrlSpindleTemp[index] != null)
            {
                ctrlSpindleTemp[index].MaxValue = (int)TemperatureMaxValue;
                ctrlSpindleTemp[index].TextPercentChar = '°';
                ctrlSpindleTemp[index].VisibleLengthFrac = 1;
                if (TemperatureValueShow)
                {
                    ctrlSpindleTemp[index].MaxValueReal = TemperatureMaxValue;
                    ctrlSpindleTemp[index].AlignmentValue = VerticalAlignment.Center;
                    ctrlSpindleTemp[index].AlignmentHValue = TextAlignH.Center;
                    ctrlSpindleTemp[index].VisibleValueBorder = CurrentValueBorder;
                }
                else
                {
                    ctrlSpindleTemp[index].MaxValueReal = 0;
                }
                ctrlSpindleTemp[index].SetColorRYG(Color.Red, Color.Yellow, Color.Blue);
                ctrlSpindleTemp[index].MaxValueLimiteYellow = 80;
                ctrlSpindleTemp[index].MaxValueLimitGreen = 40;
                ctrlSpindleTemp[index].MinValue = 0;

                ctrlSpindleTemp[index].TextI = "°C";

                int offsetSize = scrollsize + 1;
                if (!iVscrollVisible) offsetSize = 1;
                if (vScroll.Visible) offsetSize = scrollsize;
                int ctrlHeight = Convert.ToInt32(LSpindlelabel[index].FullHeight * 0.5);
                if (ctrlHeight > maxCurrentHeight) ctrlHeight = maxCurrentHeight;
                ctrlSpindleTemp[index].Size = new Size(this.ClientRectangle.Width - offsetSize - 10, ctrlHeight);
                // Maps the slot to its spindle through the scroll offset. A slot past the end of
                // ViewControlList keeps its previous value.
                if (index + vScroll.Value < ViewControlList.Count)
                {
                    int listIndex = ViewControlList[index + vScroll.Value];
                    if (QuataVelLabelList.ContainsKey(listIndex))
                    {
                        ctrlSpindleTemp[index].TextIName = "";
                        ctrlSpindleTemp[index].ForeColor = QuataVelLabelList[listIndex].ForeColor;
                        // MaxValueReal was set above from TemperatureValueShow, so that flag
                        // decides between the float and the truncated int position.
                        if (ctrlSpindleTemp[index].MaxValueReal != 0)
                        {
                            ctrlSpindleTemp[index].PositionReal = QuataVelLabelList[listIndex].TemperatureValue;
                        }
                        else
                        {
                            ctrlSpindleTemp[index].Position = (int)QuataVelLabelList[listIndex].TemperatureValue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Re-raises a child's mouse event on this control, in this control's coordinates, by
        /// adding the child's Left and Top. For example, a press at (5, 3) inside a label at (10,
        /// 40) arrives as (15, 43). The click count is fixed at 1 and the wheel delta at 0.
        /// </summary>
        private void NCTSpindleControl_MouseMove(object sender, MouseEventArgs e)
        {
            this.OnMouseMove(new MouseEventArgs(e.Button, 1, e.X + ((Control)sender).Left, e.Y + ((Control)sender).Top, 0));
        }

        private void NCTSpindleControl_MouseUp(object sender, MouseEventArgs e)
        {
            this.OnMouseUp(new MouseEventArgs(e.Button, 1, e.X + ((Control)sender).Left, e.Y + ((Control)sender).Top, 0));
        }

        private void NCTSpindleControl_MouseDown(object sender, MouseEventArgs e)
        {
            this.OnMouseDown(new MouseEventArgs(e.Button, 1, e.X + ((Control)sender).Left, e.Y + ((Control)sender).Top, 0));
        }

        /// <summary>
        /// Forwards a child's key event as this control's own event. The sender check keeps the
        /// control from re-raising its own events.
        /// </summary>
        private void NCTSpindleControl_KeyUp(object sender, KeyEventArgs e)
        {
            if (sender != this)
                base.OnKeyUp(e);
        }

        private void NCTSpindleControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (sender != this)
                base.OnKeyDown(e);
        }

        /// <summary>
        /// Any click on a child closes the editor first and discards its state, then raises Click
        /// on this control.
        /// </summary>
        private void NCTSpindleControl_Click(object sender, EventArgs e)
        {
            this.CloseTextBox(false);
            if (sender != this)
                base.OnClick(e);
        }

        /// <summary>
        /// Expects the sender to be a main label whose LocalAxisIndex is a key in
        /// QuataVelLabelList. If that spindle is editable, the editor is created once,
        /// EventOpenTextBox is fired so listeners can prepare, and the editor is placed over the
        /// label's text box area with the label's font.
        /// </summary>
        private void NCTSpindleControl_DoubleClick(object sender, EventArgs e)
        {
            if (QuataVelLabelList[((QuataVelLabel)sender).LocalAxisIndex].TextBoxEnabled)
            {
                if (textBox1 == null)
                {
                    textBox1 = new NumericTextBox();
                    textBox1.Name = "nctSpindleCtrlTextbox";
                    textBox1.TextAlign = HorizontalAlignment.Right;
                    textBox1.BorderStyle = BorderStyle.None;
                    textBox1.KeyDown += new KeyEventHandler(textBox1_KeyDown);
                    textBox1.KeyUp += new KeyEventHandler(textBox1_KeyUp);
                    textBox1.LostFocus += new EventHandler(textBox1_LostFocus);
                    textBox1.Leave += new EventHandler(textBox1_Leave);
                    textBox1.TextChanged += new EventHandler(TextBox1_TextChanged);
                }
                EventOpenTextBoxFire(((QuataVelLabel)sender).LocalAxisIndex);
                TextBoxProperties.Edited = false;
                textBox1.Location = ((QuataVelLabel)sender).TextBoxLocation;
                this.textBox1.Font = ((QuataVelLabel)sender).Font;
                textBox1.Size = ((QuataVelLabel)sender).TextBoxSize;
                if (!this.Controls.Contains(textBox1)) this.Controls.Add(textBox1);
                textBox1.Visible = true;
                textBox1.BringToFront();
                // The editor starts with the absolute value, using the label's LengthFrac decimals
                // and '.' as separator. For example, −7.5 with LengthFrac 2 becomes "7.50".
                string format = "{0:F" + ((QuataVelLabel)sender).LengthFrac + "}";
                double value = ((QuataVelLabel)sender).Value;
                if (value < 0) value *= -1;
                textBox1.Text = string.Format(format, value).Replace(',', '.');
                textBox1.Focus();
                // A second add, show and focus is attempted in case the first attempt left the
                // editor hidden or detached.
                if (!textBox1.Visible || !this.Controls.Contains(textBox1))
                {
                    if (!this.Controls.Contains(textBox1)) this.Controls.Add(textBox1);
                    textBox1.Visible = true;
                    textBox1.BringToFront();
                    textBox1.Focus();
                }
                // Selecting all the text lets the first keystroke replace it. SetTextBoxProperties
                // then records which slot and spindle the editor belongs to, matching them by the
                // editor's Top.
                textBox1.SelectAll();
                SetTextBoxProperties();
            }
            else
            {
                // When the spindle is not editable, a debug build shows font and height
                // diagnostics, and any open editor is closed.
                if (Config.EnabledDebugger)
                    MessageBox.Show(":" + Llabel[0, 0].Font + " h:" + Height + " " + LSpindlelabel[0].Font);
                this.CloseTextBox(false);
            }
            if (sender != this)
                base.OnDoubleClick(e);
        }
        /// <summary>
        /// Finds the spindle's position in ViewControlList and scrolls as little as needed to show
        /// it. A position above the window becomes the first row. A position below becomes the last
        /// row: with 3 rows, scroll 0 and position 5, the scroll becomes 5 − 3 + 1 = 3, so the
        /// spindle sits in slot 2. It then simulates a click followed by a double-click on that
        /// slot.
        /// </summary>
        public bool OpenTextBox(int LocalSpindleIndex)
        {
            var open = false;
            if (QuataVelLabelList.ContainsKey(LocalSpindleIndex) && QuataVelLabelList[LocalSpindleIndex].TextBoxEnabled)
            {
                for (int i = 0; i < ViewControlList.Count; i++)
                {
                    if (ViewControlList[i] == LocalSpindleIndex)
                    {
                        if (i < vScroll.Value)
                            VScrollValue = i;
                        if ((vScroll.Value + LastControlNumber) <= i)
                            VScrollValue = i - LastControlNumber + 1;
                        int lIndex = i - vScroll.Value;
                        // Returns false without opening when the scroll bar setter rejected the
                        // value and the spindle is still outside the visible slots.
                        if (0 <= lIndex && lIndex < LastControlNumber)
                        {
                            open = true;
                            NCTSpindleControl_Click(LSpindlelabel[lIndex], new EventArgs());
                            NCTSpindleControl_DoubleClick(LSpindlelabel[lIndex], new EventArgs());
                            break;
                        }
                    }
                }
            }
            return open;
        }

        /// <summary>
        /// Works only while the editor is open. It first tries the view list entries with a larger
        /// spindle index than the current one, in view order. Then it wraps around and tries
        /// indices from 0 up to the current one. The first spindle that opens ends the search.
        /// </summary>
        public bool OpenNextTextBox()
        {
            bool open = false;
            if (TextBoxProperties.Visible)
            {
                for (int v = 0; v < ViewControlList.Count; v++)
                {
                    int i = ViewControlList[v];
                    if (i > TextBoxProperties.LocalSpindleIndex && OpenTextBox(i))
                    {
                        open = true;
                        break;
                    }
                }
                if (!open)
                {
                    for (int i = 0; i < TextBoxProperties.LocalSpindleIndex; i++)
                    {
                        if (OpenTextBox(i))
                        {
                            open = true;
                            break;
                        }
                    }
                }
            }
            return open;
        }

        /// <summary>
        /// Works only while the editor is open. It first tries spindle indices below the current
        /// one, counting down. Then it scans the view list from its end and tries the entries whose
        /// index is greater than the current one.
        /// </summary>
        public bool OpenPreviousTextBox()
        {
            bool open = false;
            if (TextBoxProperties.Visible)
            {
                for (int i = TextBoxProperties.LocalSpindleIndex - 1; i >= 0; i--)
                {
                    if (OpenTextBox(i))
                    {
                        open = true;
                        break;
                    }
                }
                if (!open)
                {
                    for (int v = ViewControlList.Count - 1; v >= 0; v--)
                    {
                        int i = ViewControlList[v];
                        if (i > TextBoxProperties.LocalSpindleIndex && OpenTextBox(i))
                        {
                            open = true;
                            break;
                        }
                    }
                }
            }
            return open;
        }

        private void textBox1_LostFocus(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Leaving the editor closes it and clears TextBoxProperties.Visible, so scrolling will not
        /// bring it back.
        /// </summary>
        private void textBox1_Leave(object sender, EventArgs e)
        {
            this.CloseTextBox(false);
        }

        private void TextBox1_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Return and Escape are handled by the editor itself. All other key releases are forwarded
        /// as this control's KeyUp.
        /// </summary>
        private void textBox1_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return && e.KeyCode != Keys.Escape)
                this.OnKeyUp(e);
        }

        /// <summary>
        /// Any key press sets Valuerefresh to false, which stops SetValue from overwriting the
        /// user's text.
        /// </summary>
        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            Valuerefresh = false;
            switch (e.KeyCode)
            {
                case Keys.Return:
                    {
                        try
                        {
                            double i = 0;
                            // The text is upper-cased, and '.' and ',' are both turned into the
                            // culture's separator. A leading "I" makes the input relative: with a
                            // stored value of 10, "I2.5" sends 12.5.
                            string val = textBox1.Text.ToUpper();
                            if (Decimal != '.')
                            {
                                val = val.Replace('.', Decimal);
                            }
                            if (Decimal != ',')
                            {
                                val = val.Replace(',', Decimal);
                            }
                            if (val[0] == 'I')
                            {
                                val = val.Substring(1);
                                i = QuataVelLabelList[TextBoxProperties.LocalSpindleIndex].Value;
                            }
                            // A handler that sets Cancel rejects the value. The editor then turns
                            // ErrorColor and stays open. An accepted value restores the edit
                            // colour and closes the editor.
                            if (EventTextBoxEnterFire(TextBoxProperties.LocalSpindleIndex, Convert.ToDouble(val) + i))
                            {
                                textBox1.BackColor = VELRETORColors.EditBackColor;
                                this.CloseTextBox(false);
                            }
                            else
                            {
                                textBox1.BackColor = VELRETORColors.ErrorColor;
                            }
                        }
                        catch
                        {
                            // Empty text, which fails at val[0], and unparsable text both end
                            // here. Listeners receive index −1 with value 0, and the editor
                            // closes.
                            EventTextBoxEnterFire(-1, 0);
                            this.CloseTextBox(false);
                            break;
                        }
                        break;
                    }
                case Keys.Escape:
                    {
                        this.CloseTextBox(false);
                        break;
                    }
                default:
                    {
                        this.OnKeyDown(e);
                        break;
                    }
            }
        }

        /// <summary>
        /// Same sizing and mapping rules as SetCtrlTempProperties. The scale is fixed at 200, with
        /// a yellow limit of 150 and a green limit of 100. CurrentValueShow decides whether the
        /// value goes through PositionReal or through the integer Position.
        /// </summary>
        private void SetCtrlCurrentProperties(int LocalControlIndex)
        {
            if (ctrlSpindleCurrent[LocalControlIndex] != null)
            {
                ctrlSpindleCurrent[LocalControlIndex].MaxValue = 200;
                if (CurrentValueShow)
                {
                    ctrlSpindleCurrent[LocalControlIndex].MaxValueReal = 200;
                    ctrlSpindleCurrent[LocalControlIndex].AlignmentValue = VerticalAlignment.Top;
                    ctrlSpindleCurrent[LocalControlIndex].AlignmentHValue = CurrentValueAlignH;
                    ctrlSpindleCurrent[LocalControlIndex].VisibleValueBorder = CurrentValueBorder;
                }
                else
                {
                    ctrlSpindleCurrent[LocalControlIndex].MaxValueReal = 0;
                }
                ctrlSpindleCurrent[LocalControlIndex].MaxValueLimiteYellow = 150;
                ctrlSpindleCurrent[LocalControlIndex].MaxValueLimitGreen = 100;
                ctrlSpindleCurrent[LocalControlIndex].MinValue = 0;

                ctrlSpindleCurrent[LocalControlIndex].TextI = "";

                int offsetSize = scrollsize + 1;
                if (!iVscrollVisible) offsetSize = 1;
                if (vScroll.Visible) offsetSize = scrollsize;
                int ctrlHeight = Convert.ToInt32(LSpindlelabel[LocalControlIndex].FullHeight * 0.5);
                if (ctrlHeight > maxCurrentHeight) ctrlHeight = maxCurrentHeight;
                ctrlSpindleCurrent[LocalControlIndex].Size = new Size(this.ClientRectangle.Width - offsetSize - 10, ctrlHeight);
                if (LocalControlIndex + vScroll.Value < ViewControlList.Count)
                {
                    int listIndex = ViewControlList[LocalControlIndex + vScroll.Value];
                    if (QuataVelLabelList.ContainsKey(listIndex))
                    {
                        ctrlSpindleCurrent[LocalControlIndex].TextIName = "";
                        ctrlSpindleCurrent[LocalControlIndex].ForeColor = QuataVelLabelList[listIndex].ForeColor;
                        if (ctrlSpindleCurrent[LocalControlIndex].MaxValueReal != 0)
                        {
                            ctrlSpindleCurrent[LocalControlIndex].PositionReal = QuataVelLabelList[listIndex].CurrentValue;
                        }
                        else
                        {
                            ctrlSpindleCurrent[LocalControlIndex].Position = QuataVelLabelList[listIndex].CurrentValue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Template for a spindle that has not been seen before. It is disabled, invisible and not
        /// editable, so it stays out of ViewControlList until SetEnabled(true) is called.
        /// CheckProperties replaces the −1 local index with the real key.
        /// </summary>
        private QuataVelLabelProperties DefaultProperty()
        {
            return new QuataVelLabelProperties
            {
                CurrentValue = 0,
                Enabled = false,
                EnabledGraph = false,
                ForeColor = VELRETORColors.ErrorColor,
                GearState = 11,
                GlobalSpindleIndex = 0,
                LengthSpindleName = 1,
                LengthChannel = 1,
                LengthFrac = 0,
                LengthReal = 6,
                LocalSpindleIndex = -1,
                Overridevalue = 0,
                ProgValue = 0,
                PropertyAny = false,
                PropertyBraked = 0,
                PropertyNoloop = false,
                PropertyRefOK = false,
                RotatedState = 5,
                SignEnabled = false,
                TextSpindle = "S",
                TextBoxEnabled = false,
                TextChannel = "1",
                TextUnit = "/perc",
                Value = 0,
                Visible = false,
                WidthFullSpindleName = -1,
                PosValue = 0d,
                PosName = "SC" + 1,
                PosType = "fok",
                PosVisible = false,
                ToolValue = 0
            };
        }

        /// <summary>
        /// Lays out every slot from the top. The tool line comes first, then the main label, then
        /// the small-label line, an optional position line, and then the current and temperature
        /// bars. Each row starts where the previous one ended. It reads sizes from slot 0,
        /// including ctrlSpindleTemp[0] while temperatures are enabled, so those objects must
        /// exist. SetControlSize runs first so that every measured size is current.
        /// </summary>
        private void SetControlLocation()
        {
            int offsetSize = scrollsize + 1;
            if (!iVscrollVisible) offsetSize = 1;

            int DeltaX = 0;
            int DeltaY = 0;
            int offy = 0;
            SetControlSize();

            minHeight = 0;
            int toolH = 0;
            int startX = 0;
            for (int i = 0; i < LastControlNumber; i++)
            {
                // Row height = main label + one small-label line + the bars that are enabled or
                // reserved + the position line when it has its own line + the tool line.
                int deltaH = LSpindlelabel[0].FullHeight + Llabel[i, 3].Height;
                if (iCurrentControlPlaceEnabled || iCurrentControlEnabled) deltaH += ctrlSpindleCurrent[0].Height;
                if (iControlTempPlaceEnabled || iControlTempEnabled) deltaH += ctrlSpindleTemp[0].Height;
                if (!disp2line)
                {
                    if (iPosControlPlaceEnabled || iPosControlEnabled.IntNumber > 0)
                    {
                        deltaH += LClabel[i, 0].Height;
                    }
                }
                if (visibleTool > 0)
                {
                    deltaH += LSpindlelabel[0].FullHeight;
                    toolH = LSpindlelabel[0].FullHeight;
                }
                minHeight += deltaH + 1;
                int plus = 0;
                if (!disp2line && iPosControlPlaceEnabled)
                {
                    plus = 1;
                }
                // Free height divided by the number of gaps: two per row, plus one per reserved
                // bar or own position line, plus one overall. For example, height 300, row height
                // 80, 3 rows and no extras give (300 − 240) / (3·2 + 1) = 8 pixels.
                offset = (this.ClientRectangle.Height - deltaH * LastControlNumber) / (LastControlNumber * (2 + Convert.ToInt32(iCurrentControlPlaceEnabled) + Convert.ToInt32(iControlTempPlaceEnabled) + plus) + 1);
                if (offset <= 0) offset = 0;
                offy = offset;
                // Left margin: a third of the width left over after the main label and the
                // override column, clamped to between 1 and 10 pixels. It also becomes startX for
                // the lower lines.
                DeltaX = (this.ClientSize.Width - offsetSize - LSpindlelabel[i].FullWidth - Llabel[i, 0].Width - Llabel[i, 1].Width) / (3);
                if (DeltaX < 1) DeltaX = 1;
                if (DeltaX > 10) DeltaX = 10;
                startX = DeltaX;
                if (LSpindleTool[i] != null)
                {
                    LSpindleTool[i].Location = new Point(DeltaX, DeltaY + offy);
                }
                LSpindlelabel[i].Location = new Point(DeltaX, DeltaY + offy + toolH);

                // PlusHeight corrects for a main label whose real Height differs from FullHeight,
                // so the unit label stays on the text baseline.
                int PlusHeight = 0;
                if (LSpindlelabel[i].Height != LSpindlelabel[i].FullHeight)
                {
                    PlusHeight = LSpindlelabel[i].Height - LSpindlelabel[i].FullHeight;
                }
                // The separate unit label starts one pixel inside the main label's right edge and
                // is bottom-aligned, lifted by half the label's FontDifY.
                Llabel[i, 7].Location = new Point(LSpindlelabel[i].Left + LSpindlelabel[i].FullWidth - 1,
                    LSpindlelabel[i].Top + LSpindlelabel[i].FullHeight - Llabel[i, 7].Height - LSpindlelabel[i].FontDifY / 2 + PlusHeight);
                // The override value is pinned to the right edge, just left of the "%" label, and
                // aligned near the bottom of the main label.
                int removeOffset = LSpindlelabel[i].FontDifY;
                // labels over high font text from main lable
                Llabel[i, 0].Location = new Point(this.ClientSize.Width - offsetSize - Llabel[i, 1].Width - Llabel[i, 0].Width,
                    LSpindlelabel[i].Top + (LSpindlelabel[i].FullHeight - Llabel[i, 0].Height - removeOffset / 2));
                // Half the difference in padding between the two fonts, used to align the "%"
                // baseline with the number. For example, (22 − 12) − (16 − 10) = 4, which becomes
                // 2.
                int plus2 = Convert.ToInt32((Llabel[i, 0].Height - Llabel[i, 0].Font.Size) - (Llabel[i, 1].Height - Llabel[i, 1].Font.Size));
                if (plus2 < 0) plus2 = 0;
                plus2 /= 2;
                Llabel[i, 1].Location = new Point(this.ClientSize.Width - offsetSize - Llabel[i, 1].Width,
                    Llabel[i, 0].Top + (Llabel[i, 0].Height - Llabel[i, 1].Height) - plus2);

                // The second line starts one gap below the main label.
                int offy2 = LSpindlelabel[i].Top + LSpindlelabel[i].FullHeight + offy;
                // Own-line layout for the position labels: the name sits at the left margin and
                // the value and type follow with 4-pixel gaps. The line below moves down by one
                // label height plus a gap.
                if (iPosControlPlaceEnabled && !disp2line)
                {
                    DeltaX = (this.ClientSize.Width - offsetSize - LClabel[i, 0].Width - LClabel[i, 1].Width - LClabel[i, 2].Width) / 2;
                    LClabel[i, 0].Location = new Point(DeltaX - 4, offy2);
                    LClabel[i, 1].Location = new Point(LClabel[i, 0].Left + LClabel[i, 0].Width + 4, LClabel[i, 0].Top);
                    LClabel[i, 2].Location = new Point(LClabel[i, 1].Left + LClabel[i, 1].Width + 4, LClabel[i, 1].Top);
                    LClabel[i, 0].Location = new Point(startX, offy2);
                    offy2 = LClabel[i, 0].Top + LClabel[i, 0].Height + offy;
                }
                // DeltaX is the spacing that columns 5 and 6 use further down. Hidden column 2 is
                // left out of the subtraction.
                if (Llabel[i, 2].Visible)
                {
                    DeltaX = (this.ClientSize.Width - startX - offsetSize - Llabel[i, 2].Width - Llabel[i, 3].Width - Llabel[i, 4].Width - Llabel[i, 5].Width - Llabel[i, 6].Width) / 2;
                }
                else
                {
                    DeltaX = (this.ClientSize.Width - startX - offsetSize - Llabel[i, 3].Width - Llabel[i, 4].Width - Llabel[i, 5].Width - Llabel[i, 6].Width) / 2;
                }
                // Column 2 starts at the left margin. Column 3 either follows it or, when column 2
                // is hidden, takes its place.
                Llabel[i, 2].Location = new Point(startX, offy2);
                if (bNewLoc)
                {
                    // With bNewLoc, the spacing comes from the width remaining to the right of the
                    // main label's text box, and is not allowed below 0.
                    DeltaX = (this.ClientSize.Width - LSpindlelabel[i].TextBoxBounds.Left - LSpindlelabel[i].TextBoxBounds.Width - offsetSize - Llabel[i, 4].Width - Llabel[i, 5].Width - Llabel[i, 6].Width) / 2;
                    if (DeltaX < 0) DeltaX = 0;
                    if (Llabel[i, 2].Visible)
                        Llabel[i, 3].Location = new Point(Llabel[i, 2].Left + Llabel[i, 2].Width, Llabel[i, 2].Top);
                    else
                        Llabel[i, 3].Location = new Point(Llabel[i, 2].Left, Llabel[i, 2].Top);
                }
                else
                {
                    if (Llabel[i, 2].Visible)
                        Llabel[i, 3].Location = new Point(Llabel[i, 2].Left + Llabel[i, 2].Width, Llabel[i, 2].Top);
                    else
                        Llabel[i, 3].Location = new Point(Llabel[i, 2].Left, Llabel[i, 2].Top);
                }
                Llabel[i, 4].Location = new Point(Llabel[i, 3].Left + Llabel[i, 3].Width, Llabel[i, 3].Top);
                // Two-line layout: the position name overlays column 2, the value is right-aligned
                // to end where column 3 ends, and the type overlays column 4.
                if (disp2line && iPosControlPlaceEnabled)
                {
                    LClabel[i, 0].Location = Llabel[i, 2].Location;
                    LClabel[i, 1].Location = new Point(Llabel[i, 2].Left + Llabel[i, 2].Width, Llabel[i, 2].Top);

                    if (bNewLoc)
                    {
                        // If the right-aligned value leaves a gap after the name, the value label
                        // is moved left to touch the name and widened by the gap, so its right
                        // edge stays put.
                        LClabel[i, 1].Left = Llabel[i, 3].Left + Llabel[i, 3].Width - LClabel[i, 1].Width;
                        if (LClabel[i, 1].Left != LClabel[i, 0].Left + LClabel[i, 0].Width)
                        {
                            int delta = LClabel[i, 1].Left - (LClabel[i, 0].Left + LClabel[i, 0].Width);
                            if (delta > 0)
                            {
                                LClabel[i, 1].Left = LClabel[i, 0].Left + LClabel[i, 0].Width;
                                LClabel[i, 1].Width += delta;
                            }
                        }
                    }
                    LClabel[i, 2].Location = Llabel[i, 4].Location;
                }
                // Columns 5 and 6 follow the unit, each separated by DeltaX.
                Llabel[i, 5].Location = new Point(Llabel[i, 4].Left + Llabel[i, 4].Width + DeltaX, Llabel[i, 4].Top);
                Llabel[i, 6].Location = new Point(Llabel[i, 5].Left + Llabel[i, 5].Width + DeltaX, Llabel[i, 5].Top);

                // The bars stack below the second line, each one gap lower. offy2 ends at the
                // bottom of the lowest element.
                offy2 = Llabel[i, 2].Top + Llabel[i, 2].Height;
                if (iCurrentControlEnabled)
                {
                    ctrlSpindleCurrent[i].Location = new Point(startX, offy2 + offy);
                    offy2 = ctrlSpindleCurrent[i].Top + ctrlSpindleCurrent[i].Height;
                }
                if (iControlTempEnabled)
                {
                    ctrlSpindleTemp[i].Location = new Point(startX, offy2 + offy);
                    offy2 = ctrlSpindleTemp[i].Top + ctrlSpindleTemp[i].Height;
                }

                // The next row starts at this row's bottom. Row 0's bottom becomes the row pitch,
                // and the control is stretched to it when its height is less than that bottom plus
                // 5.
                DeltaY = offy2;
                if (i == 0)
                    this.oneControlHeight = offy2;
                if (i == 0 && this.Height < DeltaY + 5)
                    this.Height = DeltaY;
            }
            this.Invalidate();
        }

        /// <summary>
        /// Sizes each slot by measuring fixed template strings with each label's own font and
        /// adding 4 pixels of padding. The main and tool labels take the main label's FullWidth and
        /// FullHeight. Every slot below LastControlNumber must have its Llabel, LClabel and current
        /// bar objects. The Graphics object is disposed at the end.
        /// </summary>
        private void SetControlSize()
        {
            Graphics g = this.CreateGraphics();
            for (int i = 0; i < LastControlNumber; i++)
            {
                if (LSpindleTool[i] != null)
                {
                    LSpindleTool[i].Size = new Size(LSpindlelabel[i].FullWidth, LSpindlelabel[i].FullHeight);
                }
                LSpindlelabel[i].Size = new Size(LSpindlelabel[i].FullWidth, LSpindlelabel[i].FullHeight);

                SizeF size = g.MeasureString("CSC", LClabel[i, 0].Font);
                LClabel[i, 0].Size = new Size((int)size.Width + 4, (int)size.Height);
                size = g.MeasureString("360.000", LClabel[i, 1].Font);
                LClabel[i, 1].Size = new Size((int)size.Width + 4, (int)size.Height);
                size = g.MeasureString(ResourceDirectory.UnitDeg, LClabel[i, 2].Font);
                LClabel[i, 2].Size = new Size((int)size.Width + 4, (int)size.Height);

                size = g.MeasureString("000", Llabel[i, 0].Font);
                Llabel[i, 0].Size = new Size((int)size.Width + 4, (int)size.Height);
                size = g.MeasureString("%", Llabel[i, 1].Font);
                Llabel[i, 1].Size = new Size((int)size.Width + 4, (int)size.Height);

                size = g.MeasureString("SWW", Llabel[i, 2].Font);
                Llabel[i, 2].Size = new Size((int)size.Width + 4, (int)size.Height);
                size = g.MeasureString("000000", Llabel[i, 3].Font);
                Llabel[i, 3].Size = new Size((int)size.Width + 4, (int)size.Height);
                // The unit column is measured with the column 2 font, and the separate unit label
                // copies its size.
                size = g.MeasureString(Llabel[i, 4].Text, Llabel[i, 2].Font);
                Llabel[i, 4].Size = new Size((int)size.Width + 4, (int)size.Height);
                Llabel[i, 7].Size = Llabel[i, 4].Size;
                // In the two-line layout the position type label is at least as wide as the unit
                // column that it overlays.
                if (disp2line)// Pos Label 2. line
                {
                    if (LClabel[i, 2].Width < Llabel[i, 4].Width)
                    {
                        LClabel[i, 2].Width = Llabel[i, 4].Width;
                    }
                }
                size = g.MeasureString("M24", Llabel[i, 5].Font);
                Llabel[i, 5].Size = new Size((int)size.Width + 4, (int)size.Height);
                size = g.MeasureString("M18", Llabel[i, 6].Font);
                Llabel[i, 6].Size = new Size((int)size.Width + 4, (int)size.Height);

                // When column 2 is hidden, column 3 absorbs its width, or with bNewLoc spans up to
                // 10 pixels before the right edge of the main label's text box.
                if (!Llabel[i, 2].Visible)
                {
                    if (bNewLoc)
                    {
                        Llabel[i, 3].Width = LSpindlelabel[i].TextBoxBounds.Left + LSpindlelabel[i].TextBoxBounds.Width - 10;
                    }
                    else
                    {
                        Llabel[i, 3].Width += Llabel[i, 2].Width;
                    }
                }

                // The current bar height is the measured line height of "S", capped at
                // maxCurrentHeight, and the temperature bar copies it. vScroll_ValueChanged later
                // calls SetCtrlCurrentProperties, which resizes the current bar from the main
                // label height.
                size = g.MeasureString("S", ctrlSpindleCurrent[i].Font);
                int offsetSize = scrollsize + 1;
                if (!iVscrollVisible) offsetSize = 1;

                if (size.Height > maxCurrentHeight)
                {
                    ctrlSpindleCurrent[i].Size = new Size(this.ClientRectangle.Width - offsetSize - 10, maxCurrentHeight);
                }
                else
                {
                    ctrlSpindleCurrent[i].Size = new Size(this.ClientRectangle.Width - offsetSize - 10, (int)size.Height);
                }
                if (ctrlSpindleTemp[i] != null)
                {
                    ctrlSpindleTemp[i].Size = ctrlSpindleCurrent[i].Size;
                }
            }
            g.Dispose();
        }

        /// <summary>
        /// Rebuilds ViewControlList and ViewSpindleList from the enabled entries, in sorted key
        /// order. It creates slot objects for new positions through AddNewControl.
        /// ViewSpindleListProp is a struct, so each Add stores a copy and reusing TempSpindleList
        /// is harmless. When the number of enabled entries changes, it runs RefreshAll and returns
        /// true.
        /// </summary>
        private bool CalcViewControlList()
        {
            int vCLC = 0;
            if (ViewControlList != null) vCLC = ViewControlList.Count;
            this.SpindleNameNumber = 0;
            if (ViewControlList != null)
                ViewControlList.Clear();
            else
                ViewControlList = new List<int>();

            ViewSpindleListProp TempSpindleList = new ViewSpindleListProp();
            if (ViewSpindleList != null)
                ViewSpindleList.Clear();
            else
                ViewSpindleList = new List<ViewSpindleListProp>();

            var enumerator = QuataVelLabelList.GetEnumerator();
            for (int i = 0; i < QuataVelLabelList.Count; i++)
            {
                if (enumerator.MoveNext())
                {
                    var val = enumerator.Current.Value;
                    if (val.Enabled && val.LocalSpindleIndex >= 0)
                    {
                        ViewControlList.Add(val.LocalSpindleIndex);
                        if (LSpindlelabel[ViewControlList.Count - 1] == null)
                        {
                            AddNewControl(ViewControlList.Count - 1);
                        }
                        TempSpindleList.SpindleName = QuataVelLabelList[val.LocalSpindleIndex].TextSpindle;
                        TempSpindleList.GlobalSpindleIndex = QuataVelLabelList[val.LocalSpindleIndex].GlobalSpindleIndex;
                        TempSpindleList.LocalSpindleIndex = val.LocalSpindleIndex;
                        ViewSpindleList.Add(TempSpindleList);

                        if (val.TextSpindle.Length > this.SpindleNameNumber)
                            this.SpindleNameNumber = val.TextSpindle.Length;
                    }
                }
            }

            if (vCLC != ViewControlList.Count)
            {
                RefreshAll();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Fits the row count to the available height, then sets up the scroll bar. Maximum is
        /// Count − rows + LargeChange − 1, so the highest reachable Value is Count − rows. For
        /// example, 7 spindles, 3 rows and LargeChange 10 give Maximum 13 and a last window showing
        /// entries 4 to 6. Value is clamped to that limit, but not below Minimum, before Maximum is
        /// lowered.
        /// </summary>
        private void CalcVScroll()
        {
            if (LastControlNumber != CheckControlNumber(ViewControlList.Count))
            {
                ControlNumber = CheckControlNumber(ViewControlList.Count);
            }
            if (ViewControlList.Count <= LastControlNumber || !iVscrollVisible || LastControlNumber < 1)
            {
                vScroll.Visible = false;
                if (ViewControlList.Count == LastControlNumber)
                    VScrollValue = 0;
            }
            else
            {
                vScroll.Visible = true;
            }
            vScroll.Minimum = 0;
            int vsMax = ViewControlList.Count - LastControlNumber + vScroll.LargeChange - 1;
            if (vScroll.Value > (ViewControlList.Count - LastControlNumber))
            {
                int vsVal = ViewControlList.Count - LastControlNumber;
                if (vsVal < vScroll.Minimum)
                    vsVal = vScroll.Minimum;
                vScroll.Value = vsVal;
            }
            vScroll.Maximum = vsMax;
        }

        /// <summary>
        /// Finds the main font size at which a copy of slot 0's main label fills 75 % of the usable
        /// width. It starts from width / FontRatio rounded to one decimal (28.37 gives 28.4). It
        /// then steps down 1 pt while the label is too wide, up 1 pt while it is narrower, and down
        /// 0.1 pt until it fits, with a floor of 2 pt. It returns 1 while slot 0 does not exist.
        /// </summary>
        private float FontSizeCalc()
        {
            float fontSize = 1;
            if (LSpindlelabel[0] != null)
            {
                int offsetSize = scrollsize + 1;
                if (!iVscrollVisible) offsetSize = 1;
                var TempMBPLabel = QuataVelLabelProp.CopyQuataVelLabelProp(LSpindlelabel[0]);
                var sharedFont = TempMBPLabel.Font;
                if (SameLabelUnit)
                {
                    TempMBPLabel.TextUnit = Llabel[0, 7].Text;
                }
                //Set Font new size
                fontSize = (float)(this.ClientSize.Width - offsetSize) / FontRatio;
                fontSize = Convert.ToInt32(fontSize * 10) / 10f;
                if (fontSize < 2) fontSize = 2;
                TempMBPLabel.Font = new Font(this.Font.Name, (float)fontSize, Config.FontStyleForNumber);
                // GDI+ may store a slightly different size than the one requested, so the actual
                // Font.Size is read back to keep the loop in step.
                if (TempMBPLabel.Font.Size != fontSize)
                {
                    fontSize = TempMBPLabel.Font.Size;
                }
                while (TempMBPLabel.FullWidth > (this.Width - offsetSize) * 0.75f)
                {
                    fontSize--;
                    if (fontSize < 2)
                    {
                        fontSize = 2;
                        break;
                    }
                    QuataVelLabelProp.SetTempFont(TempMBPLabel, new Font(this.Font.Name, (float)fontSize, Config.FontStyleForNumber), sharedFont);
                }
                while (TempMBPLabel.FullWidth < (this.Width - offsetSize) * 0.75f)
                {
                    fontSize++;
                    QuataVelLabelProp.SetTempFont(TempMBPLabel, new Font(this.Font.Name, (float)fontSize, Config.FontStyleForNumber), sharedFont);
                }
                while (TempMBPLabel.FullWidth > (this.Width - offsetSize) * 0.75f)
                {
                    fontSize -= 0.1f;
                    if (fontSize < 2)
                    {
                        fontSize = 2;
                        break;
                    }
                    QuataVelLabelProp.SetTempFont(TempMBPLabel, new Font(this.Font.Name, (float)fontSize, Config.FontStyleForNumber), sharedFont);
                    if (TempMBPLabel.Font.Size != fontSize)
                    {
                        fontSize = TempMBPLabel.Font.Size;
                    }
                }

                if (fontSize < 2) fontSize = 2;
                // The ratio is stored for the next call's first guess. The temporary label is
                // disposed, and so is its last font unless that font is still the shared original.
                FontRatio = (this.ClientSize.Width - offsetSize) / fontSize;
                var lastFont = TempMBPLabel.Font;
                TempMBPLabel.Dispose();
                if (lastFont != sharedFont) lastFont.Dispose();
            }
            return fontSize;
        }

        /// <summary>
        /// Returns how many rows fit: client height divided by one row's summed height, capped at
        /// Value. For example, height 300 with a 50-pixel label, a 14-pixel small line and a
        /// 20-pixel bar gives 84 pixels per row, so 3 rows. Missing slot-0 objects count as 1
        /// pixel, or 0 for the temperature bar, so the division never divides by zero. An own-line
        /// position row is counted with the current bar's height.
        /// </summary>
        private int CheckControlNumber(int Value)
        {
            int cnctrl = 0;
            int spindlelabelH = 1;
            int labelH = 1;
            int ctrlsH = 1;
            int ctrlTempH = 0;
            if (LSpindlelabel[0] != null)
            {
                spindlelabelH = LSpindlelabel[0].FullHeight;
            }
            if (Llabel[0, 0] != null)
            {
                labelH = Llabel[0, 0].Height;
            }
            if (ctrlSpindleCurrent[0] != null)
            {
                ctrlsH = ctrlSpindleCurrent[0].Height;
            }
            if (ctrlSpindleTemp[0] != null)
            {
                ctrlTempH = ctrlSpindleTemp[0].Height;
            }
            int oneControlHeight = spindlelabelH + labelH;
            if (iCurrentControlPlaceEnabled || iCurrentControlEnabled)
            {
                oneControlHeight += ctrlsH;
            }
            if (!disp2line)
            {
                if (iPosControlPlaceEnabled || iPosControlEnabled.IntNumber > 0)
                {
                    oneControlHeight += ctrlsH;
                }
            }
            if (iControlTempPlaceEnabled || iControlTempEnabled)
            {
                oneControlHeight += ctrlTempH;
            }
            if (visibleTool > 0)
            {
                oneControlHeight += spindlelabelH;
            }
            this.oneControlHeight = oneControlHeight;
            cnctrl = this.ClientRectangle.Height / oneControlHeight;
            if (cnctrl < Value)
                Value = cnctrl;
            return Value;
        }

        /// <summary>
        /// When the handle is being recreated, everything is kept. On a real teardown it disposes
        /// the pen, the editor and the scroll bar, detaches every forwarding handler, disposes
        /// every child label and current bar, clears the temperature bars and the lists, and sets
        /// the references to null.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (RecreatingHandle)
            {
                base.OnHandleDestroyed(e);
                return;
            }
            if (penBorder != null)
                penBorder.Dispose();
            penBorder = null;
            if (textBox1 != null)
            {
                textBox1.KeyDown -= new KeyEventHandler(textBox1_KeyDown);
                textBox1.KeyUp -= new KeyEventHandler(textBox1_KeyUp);
                textBox1.LostFocus -= new EventHandler(textBox1_LostFocus);
                textBox1.Leave -= new EventHandler(textBox1_Leave);
                textBox1.TextChanged -= new EventHandler(TextBox1_TextChanged);
                textBox1.Dispose();
            }
            textBox1 = null;
            if (ViewControlList != null)
                ViewControlList.Clear();
            ViewControlList = null;
            if (ViewSpindleList != null)
                ViewSpindleList.Clear();
            ViewSpindleList = null;
            if (QuataVelLabelList != null)
                QuataVelLabelList.Clear();
            QuataVelLabelList = null;
            if (vScroll != null)
            {
                vScroll.ValueChanged -= this.vScroll_ValueChanged;
                vScroll.Dispose();
            }
            vScroll = null;

            for (int i = 0; i < LSpindlelabel.Length; i++)
            {
                if (LSpindlelabel[i] != null)
                {
                    LSpindlelabel[i].DoubleClick -= this.NCTSpindleControl_DoubleClick;
                    LSpindlelabel[i].Click -= this.NCTSpindleControl_Click;
                    LSpindlelabel[i].KeyDown -= this.NCTSpindleControl_KeyDown;
                    LSpindlelabel[i].KeyUp -= this.NCTSpindleControl_KeyUp;
                    LSpindlelabel[i].MouseDown -= this.NCTSpindleControl_MouseDown;
                    LSpindlelabel[i].MouseUp -= this.NCTSpindleControl_MouseUp;
                    LSpindlelabel[i].MouseMove -= this.NCTSpindleControl_MouseMove;
                    LSpindlelabel[i].Dispose();
                }
                LSpindlelabel[i] = null;
            }
            for (int i = 0; i < LSpindleTool.Length; i++)
            {
                if (LSpindleTool[i] != null)
                {
                    LSpindleTool[i].Click -= this.NCTSpindleControl_Click;
                    LSpindleTool[i].KeyDown -= this.NCTSpindleControl_KeyDown;
                    LSpindleTool[i].KeyUp -= this.NCTSpindleControl_KeyUp;
                    LSpindleTool[i].MouseDown -= this.NCTSpindleControl_MouseDown;
                    LSpindleTool[i].MouseUp -= this.NCTSpindleControl_MouseUp;
                    LSpindleTool[i].MouseMove -= this.NCTSpindleControl_MouseMove;
                    LSpindleTool[i].Dispose();
                }
                LSpindleTool[i] = null;
            }
            for (int i = 0; i < ctrlSpindleCurrent.Length; i++)
            {
                if (ctrlSpindleCurrent[i] != null)
                {
                    ctrlSpindleCurrent[i].Click -= this.NCTSpindleControl_Click;
                    ctrlSpindleCurrent[i].KeyDown -= this.NCTSpindleControl_KeyDown;
                    ctrlSpindleCurrent[i].KeyUp -= this.NCTSpindleControl_KeyUp;
                    ctrlSpindleCurrent[i].MouseDown -= this.NCTSpindleControl_MouseDown;
                    ctrlSpindleCurrent[i].MouseUp -= this.NCTSpindleControl_MouseUp;
                    ctrlSpindleCurrent[i].MouseMove -= this.NCTSpindleControl_MouseMove;
                    ctrlSpindleCurrent[i].Dispose();
                }
                ctrlSpindleCurrent[i] = null;
            }
            for (int i = 0; i < ctrlSpindleTemp.Length; i++)
            {
                CtrlTempCreateDispose(i, false);
            }
            // Length divided by the number of rows gives the second dimension: 8 for Llabel here
            // and 3 for LClabel below.
            int len = Llabel.Length / Config.NumberOfSpindles;
            for (int i = 0; i < Config.NumberOfSpindles; i++)
                for (int j = 0; j < len; j++)
                {
                    if (Llabel[i, j] != null)
                    {
                        Llabel[i, j].Click -= this.NCTSpindleControl_Click;
                        Llabel[i, j].KeyDown -= this.NCTSpindleControl_KeyDown;
                        Llabel[i, j].KeyUp -= this.NCTSpindleControl_KeyUp;
                        Llabel[i, j].MouseDown -= this.NCTSpindleControl_MouseDown;
                        Llabel[i, j].MouseUp -= this.NCTSpindleControl_MouseUp;
                        Llabel[i, j].MouseMove -= this.NCTSpindleControl_MouseMove;
                        Llabel[i, j].Dispose();
                    }
                    Llabel[i, j] = null;
                }
            len = LClabel.Length / Config.NumberOfSpindles;
            for (int i = 0; i < Config.NumberOfSpindles; i++)
                for (int j = 0; j < len; j++)
                {
                    if (LClabel[i, j] != null)
                    {
                        LClabel[i, j].Click -= this.NCTSpindleControl_Click;
                        LClabel[i, j].KeyDown -= this.NCTSpindleControl_KeyDown;
                        LClabel[i, j].KeyUp -= this.NCTSpindleControl_KeyUp;
                        LClabel[i, j].MouseDown -= this.NCTSpindleControl_MouseDown;
                        LClabel[i, j].MouseUp -= this.NCTSpindleControl_MouseUp;
                        LClabel[i, j].MouseMove -= this.NCTSpindleControl_MouseMove;
                        LClabel[i, j].Dispose();
                    }
                    LClabel[i, j] = null;
                }

            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// Separator lines are drawn only when more than one row is shown, one under each row at (i
        /// + 1) · pitch + offset − 1. For example, a pitch of 90 and an offset of 8 give lines at
        /// 97, 187 and 277.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (LastControlNumber > 1)
            {
                penBorder.Color = VELRETORColors.InActiveBorderColor;
                for (int i = 0; i < LastControlNumber; i++)
                {
                    e.Graphics.DrawLine(penBorder, 0, (i + 1) * oneControlHeight + offset - 1, this.Width, (i + 1) * oneControlHeight + offset - 1);
                }
            }

            base.OnPaint(e);
        }

        /// <summary>
        /// A click on the control itself also closes the editor and discards its state.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            this.CloseTextBox(false);
            base.OnClick(e);
        }

        /// <summary>
        /// Acts only when the size really changed. It moves the scroll bar to the right edge. A
        /// width change recalculates the font, which refreshes through the Font setter when the
        /// size differs. A height change runs RefreshAll to recount the rows. Nothing is
        /// recalculated while no row slot is shown.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (ControlSize.Width != this.Width || ControlSize.Height != this.Height)
            {
                vScroll.Bounds = new Rectangle(this.ClientSize.Width - scrollsize, 0, scrollsize, this.ClientRectangle.Height - scrollsize);
                if (LastControlNumber > 0)
                {
                    if (ControlSize.Width != this.Width)
                    {
                        this.CalcControlFont();
                    }
                    if (ControlSize.Height != this.Height)
                    {
                        this.RefreshAll();
                        vScroll.Size = new Size(scrollsize, this.ClientRectangle.Height - scrollsize);
                    }
                }
                ControlSize = this.Size;
            }
            base.OnResize(e);
        }

        /// <summary>
        /// Applies the width-derived font only when CalcFontEnabled is set. Assigning Font runs
        /// RefreshAll through the setter when the size differs.
        /// </summary>
        private void CalcControlFont()
        {
            if (CalcFontEnabled)
            {
                float val = 1;
                val = FontSizeCalc();
                if (this.Font.Size != val)
                {
                    Font = new Font(this.Font.Name, (float)val, Config.FontStyleForNumber);
                }
            }
        }

        /// <summary>
        /// The order matters. The font comes first because every measurement depends on it. Sizes
        /// are measured before CalcVScroll, which divides the height by row height. Locations are
        /// set after the row count is known. Finally, the ValueChanged handler is called with null
        /// EventArgs, which pushes stored state into every slot without moving focus.
        /// </summary>
        public void RefreshAll()
        {
            if (!bRefreshAll)
            {
                bRefreshAll = true;
                this.SuspendLayout();
                this.CalcControlFont();
                this.SetControlFont();
                this.SetControlSize();
                this.CalcVScroll();
                this.SetControlLocation();
                vScroll_ValueChanged(this.VScroll, null);
                this.ResumeLayout(false);
                bRefreshAll = false;
            }
        }

        /// <summary>
        /// Copies the stored state of the spindle shown in this slot into the slot's main label,
        /// tool label, small labels, position labels and bar visibility. Slots past the end of
        /// ViewControlList and spindles without an entry are left unchanged.
        /// </summary>
        private void SetLSpindlelabelproperties(int LocalControlIndex)
        {
            if (LocalControlIndex + vScroll.Value < ViewControlList.Count)
            {
                var LCI = ViewControlList[LocalControlIndex + vScroll.Value];
                if (QuataVelLabelList.ContainsKey(LCI))
                {
                    QuataVelLabelProperties NCTLabelProp = QuataVelLabelList[LCI];
                    LSpindlelabel[LocalControlIndex].EnabledGraph = NCTLabelProp.EnabledGraph;
                    if (!this.CalcFontEnabled)
                        LSpindlelabel[LocalControlIndex].Font = new Font(this.Font.Name, this.Font.Size, Config.FontStyleForNumber);
                    LSpindlelabel[LocalControlIndex].ForeColor = NCTLabelProp.ForeColor;
                    LSpindlelabel[LocalControlIndex].LengthAxisName = NCTLabelProp.LengthSpindleName;
                    LSpindlelabel[LocalControlIndex].LengthChannel = NCTLabelProp.LengthChannel;
                    LSpindlelabel[LocalControlIndex].LengthFrac = NCTLabelProp.LengthFrac;
                    LSpindlelabel[LocalControlIndex].LengthReal = NCTLabelProp.LengthReal;
                    LSpindlelabel[LocalControlIndex].LocalAxisIndex = NCTLabelProp.LocalSpindleIndex;
                    LSpindlelabel[LocalControlIndex].PropertyAny = NCTLabelProp.PropertyAny;
                    LSpindlelabel[LocalControlIndex].PropertyBraked = NCTLabelProp.PropertyBraked;
                    LSpindlelabel[LocalControlIndex].PropertyNoloop = NCTLabelProp.PropertyNoloop;
                    LSpindlelabel[LocalControlIndex].PropertyRefOK = NCTLabelProp.PropertyRefOK;
                    LSpindlelabel[LocalControlIndex].SignEnabled = NCTLabelProp.SignEnabled;
                    LSpindlelabel[LocalControlIndex].TextAxis = NCTLabelProp.TextSpindle;
                    LSpindlelabel[LocalControlIndex].TextChannel = NCTLabelProp.TextChannel;
                    if (SameLabelUnit)
                        LSpindlelabel[LocalControlIndex].TextUnit = "";
                    else
                        LSpindlelabel[LocalControlIndex].TextUnit = NCTLabelProp.TextUnit;
                    Llabel[LocalControlIndex, 7].Text = NCTLabelProp.TextUnit;
                    LSpindlelabel[LocalControlIndex].Value = NCTLabelProp.Value;
                    LSpindlelabel[LocalControlIndex].Visible = NCTLabelProp.Visible;
                    if (LSpindleTool[LocalControlIndex] != null)
                    {
                        LSpindleTool[LocalControlIndex].Visible = NCTLabelProp.Visible;
                        LSpindleTool[LocalControlIndex].TextAxis = "T";
                        LSpindleTool[LocalControlIndex].SignEnabled = false;
                        int ch = 0;
                        // TextChannel is read as a 1-based channel number. For example, "2" gives
                        // ch = 1, and when visibleTool has bit 1 set, the tool label shows the
                        // spindle text. Text that does not parse leaves ch at 0.
                        try
                        {
                            if (NCTLabelProp.TextChannel.Length > 0)
                                ch = (Convert.ToInt32(NCTLabelProp.TextChannel)) - 1;
                        }
                        catch { }
                        if (ch >= 0 && ch < Config.NumberOfChannels && ((visibleTool & (1 << ch)) != 0))
                        {
                            LSpindleTool[LocalControlIndex].TextChannel = NCTLabelProp.TextSpindle;
                            LSpindleTool[LocalControlIndex].LengthChannel = NCTLabelProp.TextSpindle.Length;
                        }
                        else
                        {
                            LSpindleTool[LocalControlIndex].TextChannel = NCTLabelProp.TextChannel;
                            LSpindleTool[LocalControlIndex].LengthChannel = NCTLabelProp.TextChannel.Length;
                        }
                        int toolLenght = 4;
                        try
                        {
                            // The digit count is the integer part of log10 plus 1: 1234 gives 4
                            // and 5 gives 1. Results below 1 are raised to 1.
                            toolLenght = (int)Math.Log10(NCTLabelProp.ToolValue) + 1;
                        }
                        catch { }
                        if (toolLenght < 1) toolLenght = 1;
                        LSpindleTool[LocalControlIndex].LengthFrac = 0;
                        LSpindleTool[LocalControlIndex].LengthReal = toolLenght;
                        LSpindleTool[LocalControlIndex].TextUnit = "";
                        LSpindleTool[LocalControlIndex].ForeColor = NCTLabelProp.ForeColor;
                        LSpindleTool[LocalControlIndex].LocalAxisIndex = NCTLabelProp.LocalSpindleIndex;
                        LSpindleTool[LocalControlIndex].Value = NCTLabelProp.ToolValue;
                    }
                    for (int i = 0; i < nrLlabel; i++)
                    {
                        Llabel[LocalControlIndex, i].Visible = NCTLabelProp.Visible;
                        Llabel[LocalControlIndex, i].ForeColor = NCTLabelProp.ForeColor;
                    }
                    Llabel[LocalControlIndex, 7].Visible = SameLabelUnit;
                    for (int i = 0; i < 3; i++)
                    {
                        LClabel[LocalControlIndex, i].Visible = NCTLabelProp.PosVisible;
                        LClabel[LocalControlIndex, i].ForeColor = NCTLabelProp.ForeColor;
                    }
                    // The override colours are applied after the loop above, so that they replace
                    // the spindle colour on columns 0 and 1.
                    SetOvrColor(NCTLabelProp.OverrideDisable, LocalControlIndex);
                    ctrlSpindleCurrent[LocalControlIndex].Visible = NCTLabelProp.Visible;
                    if (ctrlSpindleTemp[LocalControlIndex] != null)
                    {
                        ctrlSpindleTemp[LocalControlIndex].Visible = NCTLabelProp.Visible && iControlTempEnabled;
                    }

                    LSpindlelabel[LocalControlIndex].WidthFullAxisName = NCTLabelProp.WidthFullSpindleName;
                    Llabel[LocalControlIndex, 0].Text = string.Format("{0:F0}", NCTLabelProp.Overridevalue);
                    Llabel[LocalControlIndex, 2].Text = NCTLabelProp.TextSpindle;
                    // Column 2 always gets the spindle text but is always hidden here. Layout then
                    // lets column 3 take its space.
                    Llabel[LocalControlIndex, 2].Visible = false;
                    int Increment = 0;
                    // The spindle's Increment parameter sets the number of decimals of the
                    // programmed value. For example, Increment 2 turns 1200 into "1200.00". An
                    // out-of-range global index uses 0 decimals.
                    if (NCTLabelProp.GlobalSpindleIndex > -1 && NCTLabelProp.GlobalSpindleIndex < AlnoTo.Parameters.Params.Spindle.Length)
                    {
                        Increment = AlnoTo.Parameters.Params.Spindle[NCTLabelProp.GlobalSpindleIndex].Increment;
                    }
                    Llabel[LocalControlIndex, 3].Text = string.Format("{0:F" + Increment + "}", NCTLabelProp.ProgValue);
                    if (Increment > 0)
                    {
                        Llabel[LocalControlIndex, 3].Text = Llabel[LocalControlIndex, 3].Text.Replace(",", ".");
                    }
                    Llabel[LocalControlIndex, 4].Text = NCTLabelProp.TextUnit;
                    Llabel[LocalControlIndex, 5].Text = string.Format("M{0:F0}", NCTLabelProp.RotatedState);
                    Llabel[LocalControlIndex, 6].Text = string.Format("M{0:F0}", NCTLabelProp.GearState);


                    LClabel[LocalControlIndex, 0].Text = NCTLabelProp.PosName;
                    LClabel[LocalControlIndex, 1].Text = string.Format("{0:F3}", NCTLabelProp.PosValue).Replace(",", ".");
                    LClabel[LocalControlIndex, 2].Text = NCTLabelProp.PosType;
                }
            }
        }

        #region VScrollValue Event
        /// <summary>
        /// Raised after every scroll change with the new scroll value.
        /// </summary>
        public delegate void EventVScrollValueDelegate(int vscrollvalue, object sender, EventArgs e);
        public event EventVScrollValueDelegate EventVScrollValue;

        private void EventVScrollValueFire(int vscrollvalue)
        {
            if (EventVScrollValue != null)
                EventVScrollValue(vscrollvalue, this, new EventArgs());
        }
        #endregion

        #region "Event OpenTextBox"
        /// <summary>
        /// Raised just before the editor is shown for a spindle, both on double-click and when the
        /// editor is rebuilt after scrolling.
        /// </summary>
        public delegate void EventOpenTextBoxDelegate(int LocalSpindleNumber, object sender, EventArgs e);
        public event EventOpenTextBoxDelegate EventOpenTextBox;

        private void EventOpenTextBoxFire(int LocalSpindleNumber)
        {
            if (EventOpenTextBox != null)
                EventOpenTextBox(LocalSpindleNumber, this, new EventArgs());
        }
        #endregion

        #region "Font Events"
        /// <summary>
        /// Raised when the Font setter accepts a new font.
        /// </summary>
        public delegate void EventFontReSizeDelegate(Font FontSize, object sender);
        public event EventFontReSizeDelegate EventFontReSize;

        private void EventFontReSizeFire(Font FontSize)
        {
            if (EventFontReSize != null)
                EventFontReSize(FontSize, this);
        }
        #endregion

        #region TextBox
        /// <summary>
        /// Hides the editor and removes it from Controls, moving focus to this control first when
        /// the editor had it. Hide = true keeps TextBoxProperties.Visible, so vScroll_ValueChanged
        /// can rebuild the editor once its spindle is scrolled back into view. Hide = false ends
        /// editing. Either way Valuerefresh is restored.
        /// </summary>
        public void CloseTextBox(bool Hide)
        {
            Valuerefresh = true;
            if (textBox1 != null)
            {
                if (textBox1.Focused)
                {
                    this.Focus();
                }
                textBox1.Visible = false;
                if (this.Controls.Contains(textBox1)) this.Controls.Remove(textBox1);
            }
            if (!Hide)
            {
                TextBoxProperties.Visible = false;
            }
        }

        /// <summary>
        /// Records the editor's text and selection. It finds the owning slot by matching the
        /// editor's Top with each main label's TextBoxLocation.Y, so slots must have distinct row
        /// positions. The view index is looked up only among the first LastControlNumber entries of
        /// ViewControlList.
        /// </summary>
        private void SetTextBoxProperties()
        {
            TextBoxProperties.EditBoxText = textBox1.Text;
            TextBoxProperties.SelectionStart = textBox1.SelectionStart;
            TextBoxProperties.SelectionLength = textBox1.SelectionLength;
            for (int i = 0; i < LastControlNumber; i++)
            {
                if (LSpindlelabel[i].TextBoxLocation.Y == textBox1.Top)
                {
                    TextBoxProperties.ControlIndex = i;
                    TextBoxProperties.LocalSpindleIndex = LSpindlelabel[i].LocalAxisIndex;
                }
            }
            for (int i = 0; i < LastControlNumber; i++)
            {
                if (ViewControlList[i] == TextBoxProperties.LocalSpindleIndex)
                    TextBoxProperties.ViewControlListIndex = i;
            }
            TextBoxProperties.Visible = textBox1.Visible;
        }

        /// <summary>
        /// Edited is reset when the editor opens. SetValue refreshes the editor text only while
        /// Edited is false.
        /// </summary>
        private struct STextBoxProperties
        {
            public int ControlIndex;
            public int LocalSpindleIndex;
            public int ViewControlListIndex;
            public string EditBoxText;
            public int SelectionStart;
            public int SelectionLength;
            public bool Visible;
            public bool Edited;
        }
        #endregion

        /// <summary>
        /// Handlers receive the parsed value and may set Cancel to reject it. With no handler
        /// attached, every value counts as accepted.
        /// </summary>
        public delegate void EventTextBoxEnterDelegate(int LocalSpindleIndex, double Value, CancelEventArgs e);
        public event EventTextBoxEnterDelegate EventTextBoxEnter;

        private bool EventTextBoxEnterFire(int LocalSpindleIndex, double Value)
        {
            CancelEventArgs e = new CancelEventArgs();
            if (EventTextBoxEnter != null)
            {
                EventTextBoxEnter(LocalSpindleIndex, Value, e);
            }
            return !e.Cancel;
        }

        #region ControlNumberChange Event
        public delegate void EventControlNumberChangedDelegate(int iConrolNumber, EventArgs e);
        public event EventControlNumberChangedDelegate EventControlNumberChanged;

        private void EventControlNumberChangedFire(int iConrolNumber)
        {
            if (EventControlNumberChanged != null)
                EventControlNumberChanged(iConrolNumber, new EventArgs());
        }
        #endregion

        /// <summary>
        /// When the control receives focus while the editor is open, focus moves on into the editor
        /// with all its text selected.
        /// </summary>
        private void NCTSpindleControl_GotFocus(object sender, EventArgs e)
        {
            if (textBox1 != null && this.Controls.Contains(textBox1) && textBox1.Visible)
            {
                textBox1.Focus();
                textBox1.SelectAll();
            }
        }

        /// <summary>
        /// Empties the per-spindle state only. ViewControlList and the row slots keep their
        /// contents until the next rebuild or refresh.
        /// </summary>
        public void QuataVelLabelListClearAll()
        {
            if (QuataVelLabelList != null)
                QuataVelLabelList.Clear();
            else
                QuataVelLabelList = new SortedList<int, QuataVelLabelProperties>();
        }

        /// <summary>
        /// Gives the main and tool labels the control font. Small labels get the scaled size with a
        /// 6 pt floor. Column 0, for main fonts under 25 pt, uses size × (10 − 6·(size −
        /// 15)/10)/10: 20 pt gives 0.7 × 20 = 14 pt, and 15 pt keeps 15 pt. The position type label
        /// uses the regular style and the value labels the number style. Bar fonts are capped at
        /// two thirds of maxCurrentHeight.
        /// </summary>
        private void SetControlFont()
        {
            for (int i = 0; i < LastControlNumber; i++)
            {
                LSpindlelabel[i].Font = Font;
                if (LSpindleTool[i] != null)
                {
                    LSpindleTool[i].Font = LSpindlelabel[i].Font;
                }

                float LabelFontSize = (float)(this.Font.Size * dscale);
                LabelFontSize = LabelFontSize * 10 / 10;
                if (LabelFontSize < 6) LabelFontSize = 6;
                if (LabelFontSize >= 1)
                {
                    for (int j = 0; j < nrLlabel; j++)
                    {
                        if (j == 0)
                        {
                            float FontSize = LabelFontSize;
                            if (this.Font.Size < 25)
                            {
                                if (LabelFontSize < 6)
                                {
                                    FontSize = this.Font.Size;
                                }
                                else
                                {
                                    float endCalc = 10;
                                    float resultCalc = (10 - 6 * (this.Font.Size - 15) / endCalc) / 10;
                                    FontSize = this.Font.Size * resultCalc;
                                }
                            }
                            Llabel[i, j].Font = new Font(this.Font.Name, FontSize, FontStyle.Regular);
                        }
                        else
                        {
                            Llabel[i, j].Font = new Font(this.Font.Name, LabelFontSize, FontStyle.Regular);
                        }
                    }
                    for (int j = 0; j < 3; j++)
                    {
                        if (j == 2)
                            LClabel[i, j].Font = new Font(this.Font.Name, LabelFontSize, FontStyle.Regular);
                        else
                            LClabel[i, j].Font = new Font(this.Font.Name, LabelFontSize, Config.FontStyleForNumber);
                    }

                    if (LabelFontSize > maxCurrentHeight * 2 / 3f) LabelFontSize = maxCurrentHeight * 2 / 3f;
                    ctrlSpindleCurrent[i].Font = new Font(this.Font.Name, LabelFontSize, Config.FontStyleText);
                }
                else
                {
                    ctrlSpindleCurrent[i].Font = new Font(this.Font.Name, this.Font.Size, Config.FontStyleText);
                    for (int j = 0; j < nrLlabel; j++)
                    {
                        Llabel[i, j].Font = new Font(this.Font.Name, this.Font.Size, FontStyle.Regular);
                    }
                    for (int j = 0; j < 3; j++)
                    {
                        if (j == 2)
                            LClabel[i, j].Font = Llabel[i, 0].Font;
                        else
                            LClabel[i, j].Font = Font;
                    }
                }
                // The temperature bar always copies the current bar's font, so both bars render at
                // the same size.
                if (ctrlSpindleTemp[i] != null)
                {
                    ctrlSpindleTemp[i].Font = ctrlSpindleCurrent[i].Font;
                }
            }
        }

        /// <summary>
        /// Scrolls by exactly one row per call, whatever the wheel magnitude. The sign is inverted,
        /// so Delta 120 gives −1, which moves toward the first row. A target outside the range is
        /// clamped to Minimum or to the highest reachable value. Clicks is not used.
        /// </summary>
        public void ScrollWheel(int Clicks, int Delta)
        {
            if (vScroll != null)
            {
                if (Delta != 0) Delta = -1 * Delta / Math.Abs(Delta);
                int newValue = vScroll.Value + Delta;
                if (newValue >= vScroll.Minimum && newValue < (vScroll.Maximum - vScroll.LargeChange + 1))
                {
                    vScroll.Value = vScroll.Value + Delta;
                }
                else
                {
                    if (newValue < 0)
                    {
                        vScroll.Value = vScroll.Minimum;
                    }
                    else
                    {
                        if ((vScroll.Maximum - vScroll.LargeChange + 1) > vScroll.Minimum)
                            vScroll.Value = vScroll.Maximum - vScroll.LargeChange + 1;
                        else
                            vScroll.Value = vScroll.Minimum;
                    }
                }
            }
        }

        /// <summary>
        /// Drag state kept between MultiTouchMove calls: whether a press is active, the summed
        /// movement, and the scroll value at the press.
        /// </summary>
        bool bDown = false;
        int sumX = 0, sumY = 0, saveV;
        int startX, startY;
        /// <summary>
        /// Type 0 starts a drag and takes focus. Any later type adds its movement and scrolls to
        /// saved value + summed Y / row pitch, using integer division, so the view moves one row
        /// per full row height dragged. For example, a pitch of 90 and 200 pixels dragged gives +2.
        /// The result is clamped to the scroll range. Type 255 also ends the drag.
        /// </summary>
        public void MultiTouchMove(Control control, byte type, int movex, int movey)
        {
            if (type == 0) // Down
            {
                bDown = true;
                sumX = 0; sumY = 0;
                saveV = this.vScrollValue;
                Point ptOne = new Point(movex, movey);
                startX = ptOne.X;
                startY = ptOne.Y;
                if (this.Enabled && !this.Focused)
                {
                    this.Focus();
                }
            }
            else if (type > 0 && bDown) // Move
            {
                sumX += movex;
                sumY += movey;
                int vValue = saveV + sumY / oneControlHeight;
                if (vScroll != null)
                {
                    int vMax = vScroll.Maximum - vScroll.LargeChange + 1;
                    if (vValue > vMax) vValue = vMax;
                    if (vValue < vScroll.Minimum) vValue = vScroll.Minimum;
                }
                if (vScroll != null && vScroll.Value != vValue)
                {
                    vScroll.Value = vValue;
                }
                if (type == 255) // Up
                {
                    bDown = false;
                    startX = -1;
                    startY = -1;
                }
            }
        }

        /// <summary>
        /// Runs for user scrolling and, with null EventArgs, from RefreshAll and SetEnabled. Only
        /// the user path takes focus. It reapplies label and current bar state to every slot and
        /// fires EventVScrollValue. Then it rebuilds the editor on whichever slot now shows the
        /// edited spindle, restoring its saved text and selection. When that spindle is scrolled
        /// out of view, it hides the editor but keeps its state.
        /// </summary>
        private void vScroll_ValueChanged(object sender, EventArgs e)
        {
            if (e != null && !this.Focused)
            {
                this.Focus();
            }
            this.VScrollValue = vScroll.Value;
            for (int i = 0; i < LastControlNumber; i++)
            {
                this.SetLSpindlelabelproperties(i);
                this.SetCtrlCurrentProperties(i);
            }
            EventVScrollValueFire(vScroll.Value);
            if (TextBoxProperties.Visible)
            {
                bool found = false;
                for (int i = 0; i < LastControlNumber; i++)
                {
                    if (LSpindlelabel[i].LocalAxisIndex == TextBoxProperties.LocalSpindleIndex)
                    {
                        CloseTextBox(false);
                        if (textBox1 == null)
                        {
                            textBox1 = new NumericTextBox();
                            textBox1.TextAlign = HorizontalAlignment.Right;
                            textBox1.KeyDown += new KeyEventHandler(textBox1_KeyDown);
                            textBox1.KeyUp += new KeyEventHandler(textBox1_KeyUp);
                            textBox1.LostFocus += new EventHandler(textBox1_LostFocus);
                            textBox1.Leave += new EventHandler(textBox1_Leave);
                            textBox1.TextChanged += new EventHandler(TextBox1_TextChanged);
                            textBox1.BorderStyle = BorderStyle.None;
                        }
                        EventOpenTextBoxFire(LSpindlelabel[i].LocalAxisIndex);
                        textBox1.Location = LSpindlelabel[i].TextBoxLocation;
                        this.textBox1.Font = LSpindlelabel[i].Font;
                        textBox1.Size = LSpindlelabel[i].TextBoxSize;
                        if (!this.Controls.Contains(textBox1)) this.Controls.Add(textBox1);
                        textBox1.Visible = true;
                        textBox1.BringToFront();
                        string format = "{0:F" + LSpindlelabel[i].LengthFrac + "}";
                        textBox1.Text = TextBoxProperties.EditBoxText;
                        textBox1.Focus();
                        if (!textBox1.Visible)
                        {
                            textBox1.Visible = true;
                            textBox1.Focus();
                        }
                        textBox1.SelectionStart = TextBoxProperties.SelectionStart;
                        textBox1.SelectionLength = TextBoxProperties.SelectionLength;
                        SetTextBoxProperties();
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    CloseTextBox(true);
                }
            }
        }

        /// <summary>
        /// Follows the pattern of every per-spindle setter: take the entry out, compare, store the
        /// changed copy back, and rebuild the view list when the entry is new. The bar is updated
        /// directly only when the value changed and current bars are enabled, using PositionReal or
        /// Position according to MaxValueReal.
        /// </summary>
        public void SetCurrentValue(int localSpindleIndex, int iCurrentValue)
        {
            var tempProp = new QuataVelLabelProperties();
            bool mustResetViewControlList = CheckProperties(localSpindleIndex, out tempProp);
            var newVal = true;
            if (tempProp.CurrentValue == iCurrentValue)
                newVal = false;
            tempProp.CurrentValue = iCurrentValue;
            QuataVelLabelList.Add(localSpindleIndex, tempProp);
            if (mustResetViewControlList)
            {
                CalcViewControlList();
            }
            if (newVal && iCurrentControlEnabled)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && ctrlSpindleCurrent[LocalControlIndex] != null)
                {
                    if (ctrlSpindleCurrent[LocalControlIndex].MaxValueReal != 0)
                    {
                        ctrlSpindleCurrent[LocalControlIndex].PositionReal = iCurrentValue;
                    }
                    else
                    {
                        ctrlSpindleCurrent[LocalControlIndex].Position = iCurrentValue;
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as SetCurrentValue for temperatures. The comparison is on floats, and the
        /// integer path truncates, so 45.7 shows as 45.
        /// </summary>
        public void SetTemperatureValueReal(int localSpindleIndex, float iCurrentValue)
        {
            var tempProp = new QuataVelLabelProperties();
            bool mustResetViewControlList = CheckProperties(localSpindleIndex, out tempProp);
            var newVal = true;
            if (tempProp.TemperatureValue == iCurrentValue)
                newVal = false;
            tempProp.TemperatureValue = iCurrentValue;
            QuataVelLabelList.Add(localSpindleIndex, tempProp);
            if (mustResetViewControlList)
            {
                CalcViewControlList();
            }
            if (newVal && iControlTempEnabled)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && ctrlSpindleTemp[LocalControlIndex] != null)
                {
                    if (ctrlSpindleTemp[LocalControlIndex].MaxValueReal != 0)
                    {
                        ctrlSpindleTemp[LocalControlIndex].PositionReal = iCurrentValue;
                    }
                    else
                    {
                        ctrlSpindleTemp[LocalControlIndex].Position = (int)iCurrentValue;
                    }
                }
            }
        }

        /// <summary>
        /// One bit per local spindle index that decides whether that spindle's position labels are
        /// shown.
        /// </summary>
        CMath.IntBits iPosControlEnabled;
        /// <summary>
        /// Applies a changed mask to every visible slot. Each bit is looked up by the spindle index
        /// the slot shows, or by the slot index when the view list is shorter. Any non-zero mask
        /// also sets iPosControlPlaceEnabled. Labels are added to Controls and brought to the front
        /// when they are first needed, then RefreshAll re-lays out the rows.
        /// </summary>
        public void SetPosControlEnabled(CMath.IntBits PosEnabled)
        {
            if (this.iPosControlEnabled.IntNumber != PosEnabled.IntNumber)
            {
                if (PosEnabled.IntNumber > 0)
                    iPosControlPlaceEnabled = true;
                iPosControlEnabled.IntNumber = PosEnabled.IntNumber;
                for (int i = 0; i < LastControlNumber; i++)
                {
                    int ix = i;
                    if (ViewControlList.Count > i + vScroll.Value)
                    {
                        ix = ViewControlList[i + vScroll.Value];
                    }
                    if (PosEnabled[ix])
                    {
                        LClabel[i, 0].Visible = true;
                        LClabel[i, 1].Visible = true;
                        LClabel[i, 2].Visible = true;
                        if (!this.Controls.Contains(LClabel[i, 0]))
                        {
                            this.Controls.Add(LClabel[i, 0]);
                            LClabel[i, 0].BringToFront();
                        }
                        if (!this.Controls.Contains(LClabel[i, 1]))
                        {
                            this.Controls.Add(LClabel[i, 1]);
                            LClabel[i, 1].BringToFront();
                        }
                        if (!this.Controls.Contains(LClabel[i, 2]))
                        {
                            this.Controls.Add(LClabel[i, 2]);
                            LClabel[i, 2].BringToFront();
                        }
                    }
                    else
                    {
                        LClabel[i, 0].Visible = false;
                        LClabel[i, 1].Visible = false;
                        LClabel[i, 2].Visible = false;
                    }
                }
                this.RefreshAll();
            }
        }

        /// <summary>
        /// Sets the enabled flag and the place flag together. It adds or removes the bars of the
        /// visible slots, then runs RefreshAll, because bar height is part of the row height and
        /// changes how many rows fit.
        /// </summary>
        public bool CurrentControlEnabled
        {
            set
            {
                if (iCurrentControlEnabled != value)
                {
                    iCurrentControlEnabled = value;
                    iCurrentControlPlaceEnabled = value;
                    if (value)
                    {
                        for (int i = 0; i < LastControlNumber; i++)
                        {
                            if (!this.Controls.Contains(ctrlSpindleCurrent[i]))
                            {
                                this.Controls.Add(ctrlSpindleCurrent[i]);
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < LastControlNumber; i++)
                        {
                            if (this.Controls.Contains(ctrlSpindleCurrent[i]))
                            {
                                this.Controls.Remove(ctrlSpindleCurrent[i]);
                            }
                        }
                    }
                    this.RefreshAll();
                }
            }
        }

        private bool iCurrentControlEnabled;
        private bool iControlTempEnabled;

        /// <summary>
        /// Enabling creates and configures a temperature bar for each visible slot before adding
        /// it. Disabling only removes the bars from Controls, and the objects stay in the array.
        /// </summary>
        public bool ControlTemperatureEnabled
        {
            set
            {
                if (iControlTempEnabled != value)
                {
                    iControlTempEnabled = value;
                    iControlTempPlaceEnabled = value;
                    if (value)
                    {
                        for (int i = 0; i < LastControlNumber; i++)
                        {
                            CtrlTempCreateDispose(i, true);
                            SetCtrlTempProperties(i);
                            if (!this.Controls.Contains(ctrlSpindleTemp[i]))
                            {
                                this.Controls.Add(ctrlSpindleTemp[i]);
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < LastControlNumber; i++)
                        {
                            if (this.Controls.Contains(ctrlSpindleTemp[i]))
                            {
                                this.Controls.Remove(ctrlSpindleTemp[i]);
                            }
                        }
                    }
                    this.RefreshAll();
                }
            }
        }

        private bool iControlTempPlaceEnabled;
        /// <summary>
        /// Reserves row height and gap space for a current bar without showing one. It also feeds
        /// CheckControlNumber and the offset formula in SetControlLocation.
        /// </summary>
        public bool CurrentControlPlaceEnabled
        {
            set
            {
                if (iCurrentControlPlaceEnabled != value)
                {
                    iCurrentControlPlaceEnabled = value;
                    this.RefreshAll();
                }
            }
        }
        private bool iCurrentControlPlaceEnabled;
        bool iPosControlPlaceEnabled;
        /// <summary>
        /// Reserves a position line for each row and turns on the position label layout branches in
        /// SetControlLocation.
        /// </summary>
        public bool PosControlPlaceEnabled
        {
            set
            {
                if (iPosControlPlaceEnabled != value)
                {
                    iPosControlPlaceEnabled = value;
                    this.RefreshAll();
                }
            }
        }

        /// <summary>
        /// Private row-count setter, with a minimum of 1. LastControlNumber is updated before
        /// AddNewControl runs, because AddNewControl adds children only for slot indices below it.
        /// Shrinking takes the children of the dropped slots out of Controls but keeps the objects.
        /// When rows first appear, a full refresh runs. Inside RefreshAll only fonts are set,
        /// because RefreshAll goes on to measure and place them.
        /// </summary>
        private int ControlNumber
        {
            set
            {
                if (value < 1)
                    value = 1;
                if (LastControlNumber != value)
                {
                    int oldCount = LastControlNumber;
                    LastControlNumber = value;
                    if (value > oldCount)
                    {
                        for (int i = oldCount; i < value; i++)
                        {
                            AddNewControl(i);
                        }
                    }
                    else
                    {
                        for (int i = value; i < oldCount; i++)
                        {
                            this.Controls.Remove(LSpindlelabel[i]);
                            for (int j = 0; j < nrLlabel; j++)
                            {
                                this.Controls.Remove(Llabel[i, j]);
                            }
                            for (int j = 0; j < 3; j++)
                            {
                                this.Controls.Remove(LClabel[i, j]);
                            }
                            if (ctrlSpindleCurrent[i] != null && this.Controls.Contains(ctrlSpindleCurrent[i]))
                            {
                                this.Controls.Remove(ctrlSpindleCurrent[i]);
                            }
                            if (ctrlSpindleTemp[i] != null && this.Controls.Contains(ctrlSpindleTemp[i]))
                            {
                                this.Controls.Remove(ctrlSpindleTemp[i]);
                            }
                            if (LSpindleTool[i] != null && this.Controls.Contains(LSpindleTool[i]))
                            {
                                this.Controls.Remove(LSpindleTool[i]);
                            }
                        }
                    }
                    LastControlNumber = value;
                    if (oldCount == 0)
                    {
                        if (!this.bRefreshAll)
                        {
                            this.RefreshAll();
                        }
                        else
                        {
                            this.SetControlFont();
                        }
                    }
                }
            }
        }
        private int LastControlNumber;

        /// <summary>
        /// Pushes the colour to the main, small and position labels and to the bars of every
        /// created slot. Tool labels and the editor keep the colour they had when they were
        /// created.
        /// </summary>
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
                for (int i = 0; i < LSpindlelabel.Length; i++)
                {
                    if (LSpindlelabel[i] != null)
                    {
                        LSpindlelabel[i].BackColor = value;
                        for (int j = 0; j < nrLlabel; j++)
                        {
                            if (Llabel[i, j] != null)
                            {
                                Llabel[i, j].BackColor = value;
                            }
                        }
                        for (int j = 0; j < 3; j++)
                        {
                            if (LClabel[i, j] != null)
                            {
                                LClabel[i, j].BackColor = value;
                            }
                        }
                    }
                    if (ctrlSpindleCurrent[i] != null)
                    {
                        ctrlSpindleCurrent[i].BackColor = value;
                    }
                    if (ctrlSpindleTemp[i] != null)
                    {
                        ctrlSpindleTemp[i].BackColor = value;
                    }
                }
            }
        }

        /// <summary>
        /// Only the control's own colour changes. Row colours come from the per-spindle
        /// SetForeColor.
        /// </summary>
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
            }
        }

        /// <summary>
        /// Enabling or disabling changes view list membership. The list is rebuilt only when the
        /// flag changed. If that changed the number of entries, CalcViewControlList has already
        /// refreshed and the rows are then laid out again. The final call repaints every slot from
        /// stored state.
        /// </summary>
        public void SetEnabled(int localSpindleIndex, bool iEnabled)
        {
            var tempProp = new QuataVelLabelProperties();
            bool mustResetViewControlList = CheckProperties(localSpindleIndex, out tempProp);
            var newVal = true;
            if (tempProp.Enabled == iEnabled)
                newVal = false;
            tempProp.Enabled = iEnabled;
            QuataVelLabelList.Add(localSpindleIndex, tempProp);
            if (newVal)
            {
                if (CalcViewControlList())
                {
                    SetControlLocation();
                }
                vScroll_ValueChanged(this.VScroll, null);
            }
        }

        /// <summary>
        /// Updates the visible main label and runs RefreshAll.
        /// </summary>
        public void SetEnabledGraph(int localSpindleIndex, bool iEnabledGraph)
        {
            var tempProp = new QuataVelLabelProperties();
            bool mustResetViewControlList = CheckProperties(localSpindleIndex, out tempProp);
            var newVal = true;
            if (tempProp.EnabledGraph == iEnabledGraph)
                newVal = false;
            tempProp.EnabledGraph = iEnabledGraph;
            QuataVelLabelList.Add(localSpindleIndex, tempProp);
            if (mustResetViewControlList)
            {
                CalcViewControlList();
            }
            if (newVal)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && LocalControlIndex < LastControlNumber)
                {
                    LSpindlelabel[LocalControlIndex].EnabledGraph = iEnabledGraph;
                }
                RefreshAll();
            }
        }

        /// <summary>
        /// Recolours every child of the visible row. Columns 0 and 1 take this colour until the
        /// next SetLSpindlelabelproperties pass applies SetOvrColor again.
        /// </summary>
        public void SetForeColor(int localSpindleIndex, Color iForeColor)
        {
            var tempProp = new QuataVelLabelProperties();
            bool mustResetViewControlList = CheckProperties(localSpindleIndex, out tempProp);
            var newVal = true;
            if (tempProp.ForeColor == iForeColor)
                newVal = false;
            tempProp.ForeColor = iForeColor;
            QuataVelLabelList.Add(localSpindleIndex, tempProp);
            if (mustResetViewControlList)
            {
                CalcViewControlList();
            }
            if (newVal)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && LocalControlIndex < LastControlNumber)
                {
                    LSpindlelabel[LocalControlIndex].ForeColor = iForeColor;
                    for (int i = 0; i < nrLlabel; i++)
                    {
                        Llabel[LocalControlIndex, i].ForeColor = iForeColor;
                    }
                    for (int i = 0; i < 3; i++)
                    {
                        LClabel[LocalControlIndex, i].ForeColor = iForeColor;
                    }
                    if (ctrlSpindleCurrent[LocalControlIndex] != null)
                    {
                        ctrlSpindleCurrent[LocalControlIndex].ForeColor = iForeColor;
                    }
                    if (ctrlSpindleTemp[LocalControlIndex] != null)
                    {
                        ctrlSpindleTemp[LocalControlIndex].ForeColor = iForeColor;
                    }
                }
            }
        }

        /// <summary>
        /// Only stores the index. SetLSpindlelabelproperties and SetProgvalue use it later to look
        /// up the spindle's Increment decimals.
        /// </summary>
        public void SetGlobalSpindleIndex(int localSpindleIndex, int iGlobalSpindleIndex)
        {
            var tempProp = new QuataVelLabelProperties();
            bool mustResetViewControlList = CheckProperties(localSpindleIndex, out tempProp);
            tempProp.GlobalSpindleIndex = iGlobalSpindleIndex;
            QuataVelLabelList.Add(localSpindleIndex, tempProp);
            if (mustResetViewControlList)
            {
                CalcViewControlList();
            }
        }

        /// <summary>
        /// Updates the visible main label and runs RefreshAll so that sizes and positions follow
        /// the new name length.
        /// </summary>
        public void SetLengthSpindleName(int localSpindleIndex, int iLengthSpindleName)
        {
            var tempProp = new QuataVelLabelProperties();
            bool mustResetViewControlList = CheckProperties(localSpindleIndex, out tempProp);
            var newVal = true;
            if (tempProp.LengthSpindleName == iLengthSpindleName)
                newVal = false;
            tempProp.LengthSpindleName = iLengthSpindleName;
            QuataVelLabelList.Add(localSpindleIndex, tempProp);
            if (mustResetViewControlList)
            {
                CalcViewControlList();
            }
            if (newVal)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && LocalControlIndex < LastControlNumber)
                {
                    LSpindlelabel[LocalControlIndex].LengthAxisName = iLengthSpindleName;
                }
                RefreshAll();
            }
        }

        /// <summary>
        /// Same pattern as SetLengthSpindleName, for the channel field length.
        /// </summary>
        public void SetLengthChannel(int localSpindleIndex, int iLengthChannel)
        {
            var tempProp = new QuataVelLabelProperties();
            bool mustResetViewControlList = CheckProperties(localSpindleIndex, out tempProp);
            var newVal = true;
            if (tempProp.LengthChannel == iLengthChannel)
                newVal = false;
            tempProp.LengthChannel = iLengthChannel;
            QuataVelLabelList.Add(localSpindleIndex, tempProp);
            if (mustResetViewControlList)
            {
                CalcViewControlList();
            }
            if (newVal)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && LocalControlIndex < LastControlNumber)
                {
                    LSpindlelabel[LocalControlIndex].LengthChannel = iLengthChannel;
                }
                RefreshAll();
            }
        }

        /// <summary>
        /// Same pattern for the decimal count, which the editor also uses to format its starting
        /// text.
        /// </summary>
        public void SetLengthFrac(int localSpindleIndex, int iLengthFrac)
        {
            var tempProp = new QuataVelLabelProperties();
            bool mustResetViewControlList = CheckProperties(localSpindleIndex, out tempProp);
            var newVal = true;
            if (tempProp.LengthFrac == iLengthFrac)
                newVal = false;
            tempProp.LengthFrac = iLengthFrac;
            QuataVelLabelList.Add(localSpindleIndex, tempProp);
            if (mustResetViewControlList)
            {
                CalcViewControlList();
            }
            if (newVal)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && LocalControlIndex < LastControlNumber)
                {
                    LSpindlelabel[LocalControlIndex].LengthFrac = iLengthFrac;
                }
                RefreshAll();
            }
        }

        /// <summary>
        /// Same pattern for the integer digit count of the main value.
        /// </summary>
        public void SetLengthReal(int localSpindleIndex, int iLengthReal)
        {
            var tempProp = new QuataVelLabelProperties();
            bool mustResetViewControlList = CheckProperties(localSpindleIndex, out tempProp);
            var newVal = true;
            if (tempProp.LengthReal == iLengthReal)
                newVal = false;
            tempProp.LengthReal = iLengthReal;
            QuataVelLabelList.Add(localSpindleIndex, tempProp);
            if (mustResetViewControlList)
            {
                CalcViewControlList();
            }
            if (newVal)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && LocalControlIndex < LastControlNumber)
                {
                    LSpindlelabel[LocalControlIndex].LengthReal = iLengthReal;
                }
                RefreshAll();
            }
        }

        /// <summary>
        /// The text is compared as well as the number. When the value is unchanged, the label is
        /// rewritten only if prefix + formatted value differs from what it shows, for example after
        /// strVc changes. When the value changed, the text is formatted again. For example,
        /// Increment 0 and value 1500 with an empty prefix give "1500".
        /// </summary>
        public void SetProgvalue(int localSpindleIndex, double iProgvalue, string strVc = "")
        {
            var tempProp = new QuataVelLabelProperties();
            bool mustResetViewControlList = CheckProperties(localSpindleIndex, out tempProp);
            var newVal = true;
            if (tempProp.ProgValue == iProgvalue)
                newVal = false;
            var ignoreSpindleRotationCalc = newVal;
            string TempValue = "";
            int LocalControlIndex = -1;
            // ignoreSpindleRotationCalc holds the result of the numeric comparison, because newVal
            // is overwritten below by the text comparison.
            if (!newVal)
            {
                LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && Llabel[LocalControlIndex, 3] != null)
                {
                    int Increment = 0;
                    if (tempProp.GlobalSpindleIndex > -1)
                    {
                        Increment = AlnoTo.Parameters.Params.Spindle[tempProp.GlobalSpindleIndex].Increment;
                    }
                    TempValue = strVc + string.Format("{0:F" + Increment + "}", iProgvalue).Replace(",", ".");
                    newVal = (Llabel[LocalControlIndex, 3].Text != TempValue);
                }
            }
            tempProp.ProgValue = iProgvalue;
            QuataVelLabelList.Add(localSpindleIndex, tempProp);
            if (mustResetViewControlList)
            {
                CalcViewControlList();
            }
            if (newVal)
            {
                if (ignoreSpindleRotationCalc)
                {
                    LocalControlIndex = CalcControlIndex(localSpindleIndex);
                    if (LocalControlIndex >= 0 && Llabel[LocalControlIndex, 3] != null)
                    {
                        int Increment = 0;
                        if (tempProp.GlobalSpindleIndex > -1)
                        {
                            Increment = AlnoTo.Parameters.Params.Spindle[tempProp.GlobalSpindleIndex].Increment;
                        }
                        TempValue = strVc + string.Format("{0:F" + Increment + "}", iProgvalue).Replace(",", ".");
                    }
                    else
                    {
                        TempValue = "";
                    }
                }
                if (LocalControlIndex >= 0 && Llabel[LocalControlIndex, 3] != null)
                {
                    Llabel[LocalControlIndex, 3].Text = TempValue;
                }
            }
        }

        /// <summary>
        /// The gear column shows "M" followed by the integer, so 3 becomes "M3".
        /// </summary>
        public void SetGearState(int localSpindleIndex, int iGearState)
        {
            var tempProp = new QuataVelLabelProperties();
            bool mustResetViewControlList = CheckProperties(localSpindleIndex, out tempProp);
            var newVal = true;
            if (tempProp.GearState == iGearState)
                newVal = false;
            tempProp.GearState = iGearState;
            QuataVelLabelList.Add(localSpindleIndex, tempProp);
            if (mustResetViewControlList)
            {
                CalcViewControlList();
            }
            if (newVal)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && Llabel[LocalControlIndex, 6] != null)
                {
                    Llabel[LocalControlIndex, 6].Text = string.Format("M{0:F0}", iGearState);
                }
            }
        }

        /// <summary>
        /// Changes only the override text. The colour stays with SetOverrideDisable.
        /// </summary>
        public void SetOverridevalue(int localSpindleIndex, int iOverridevalue)
        {
            var tempProp = new QuataVelLabelProperties();
            bool mustResetViewControlList = CheckProperties(localSpindleIndex, out tempProp);
            var newVal = true;
            if (tempProp.Overridevalue == iOverridevalue)
                newVal = false;
            tempProp.Overridevalue = iOverridevalue;
            QuataVelLabelList.Add(localSpindleIndex, tempProp);
            if (mustResetViewControlList)
            {
                CalcViewControlList();
            }
            if (newVal)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && Llabel[LocalControlIndex, 0] != null)
                {
                    Llabel[LocalControlIndex, 0].Text = string.Format("{0:F0}", iOverridevalue);
                }
            }
        }

        /// <summary>
        /// Same formatting as SetGearState, written into column 5.
        /// </summary>
        public void SetRotatedState(int localSpindleIndex, int iRotatedState)
        {
            var tempProp = new QuataVelLabelProperties();
            bool mustResetViewControlList = CheckProperties(localSpindleIndex, out tempProp);
            var newVal = true;
            if (tempProp.RotatedState == iRotatedState)
                newVal = false;
            tempProp.RotatedState = iRotatedState;
            QuataVelLabelList.Add(localSpindleIndex, tempProp);
            if (mustResetViewControlList)
            {
                CalcViewControlList();
            }
            if (newVal)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && Llabel[LocalControlIndex, 5] != null)
                {
                    Llabel[LocalControlIndex, 5].Text = string.Format("M{0:F0}", iRotatedState);
                }
            }
        }

        /// <summary>
        /// Zeros the four state fields and writes "0" or "M0" straight into the labels, without the
        /// Increment formatting that SetProgvalue applies.
        /// </summary>
        public void SetInitDefault(int localSpindleIndex)
        {
            var tempProp = new QuataVelLabelProperties();
            bool mustResetViewControlList = CheckProperties(localSpindleIndex, out tempProp);
            var newVal = true;
            if (
                 tempProp.RotatedState == 0 &&
                 tempProp.ProgValue == 0 &&
                 tempProp.GearState == 0 &&
                 tempProp.Overridevalue == 0
                )
                newVal = false;
            tempProp.RotatedState = 0;
            tempProp.ProgValue = 0;
            tempProp.GearState = 0;
            tempProp.Overridevalue = 0;
            QuataVelLabelList.Add(localSpindleIndex, tempProp);
            if (mustResetViewControlList)
            {
                CalcViewControlList();
            }
            if (newVal)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0)
                {
                    if (Llabel[LocalControlIndex, 0] != null)
                        Llabel[LocalControlIndex, 0].Text = "0";
                    if (Llabel[LocalControlIndex, 3] != null)
                        Llabel[LocalControlIndex, 3].Text = "0";
                    if (Llabel[LocalControlIndex, 5] != null)
                        Llabel[LocalControlIndex, 5].Text = "M0";
                    if (Llabel[LocalControlIndex, 6] != null)
                        Llabel[LocalControlIndex, 6].Text = "M0";
                }
            }
        }

        /// <summary>
        /// Registers the spindle, creating a default entry when it is new, and copies the index
        /// into the slot's main and tool labels. The double-click handler and SetTextBoxProperties
        /// identify the spindle by that LocalAxisIndex.
        /// </summary>
        public void SetLocalSpindleIndex(int localSpindleIndex)
        {
            var tempProp = new QuataVelLabelProperties();
            bool mustResetViewControlList = CheckProperties(localSpindleIndex, out tempProp);
            tempProp.LocalSpindleIndex = localSpindleIndex;
            QuataVelLabelList.Add(localSpindleIndex, tempProp);
            if (mustResetViewControlList)
            {
                CalcViewControlList();
            }

            int LocalControlIndex = CalcControlIndex(localSpindleIndex);
            if (LocalControlIndex >= 0 && LocalControlIndex < LastControlNumber)
            {
                LSpindlelabel[LocalControlIndex].LocalAxisIndex = localSpindleIndex;
                if (LSpindleTool[LocalControlIndex] != null)
                {
                    LSpindleTool[LocalControlIndex].LocalAxisIndex = localSpindleIndex;
                }
            }
        }

        /// <summary>
        /// Like the other flag setters, it changes only the main label of the visible row and
        /// causes no relayout.
        /// </summary>
        public void SetPropertyAny(int localSpindleIndex, bool iPropertyAny)
        {
            var tempProp = new QuataVelLabelProperties();
            bool mustResetViewControlList = CheckProperties(localSpindleIndex, out tempProp);
            var newVal = true;
            if (tempProp.PropertyAny == iPropertyAny)
                newVal = false;
            tempProp.PropertyAny = iPropertyAny;
            QuataVelLabelList.Add(localSpindleIndex, tempProp);
            if (mustResetViewControlList)
            {
                CalcViewControlList();
            }
            if (newVal)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && LocalControlIndex < LastControlNumber)
                {
                    LSpindlelabel[LocalControlIndex].PropertyAny = iPropertyAny;
                }
            }
        }

        public void SetPropertyBraked(int localSpindleIndex, byte iPropertyBraked)
        {
            var tempProp = new QuataVelLabelProperties();
            bool mustResetViewControlList = CheckProperties(localSpindleIndex, out tempProp);
            var newVal = true;
            if (tempProp.PropertyBraked == iPropertyBraked)
                newVal = false;
            tempProp.PropertyBraked = iPropertyBraked;
            QuataVelLabelList.Add(localSpindleIndex, tempProp);
            if (mustResetViewControlList)
            {
                CalcViewControlList();
            }
            if (newVal)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && LocalControlIndex < LastControlNumber)
                {
                    LSpindlelabel[LocalControlIndex].PropertyBraked = iPropertyBraked;
                }
            }
        }

        public void SetPropertyNoloop(int localSpindleIndex, bool iPropertyNoloop)
        {
            var tempProp = new QuataVelLabelProperties();
            bool mustResetViewControlList = CheckProperties(localSpindleIndex, out tempProp);
            var newVal = true;
            if (tempProp.PropertyNoloop == iPropertyNoloop)
                newVal = false;
            tempProp.PropertyNoloop = iPropertyNoloop;
            QuataVelLabelList.Add(localSpindleIndex, tempProp);
            if (mustResetViewControlList)
            {
                CalcViewControlList();
            }
            if (newVal)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && LocalControlIndex < LastControlNumber)
                {
                    LSpindlelabel[LocalControlIndex].PropertyNoloop = iPropertyNoloop;
                }
            }
        }

        /// <summary>
        /// Writes three decimals when digit is −1 or less, otherwise digit decimals, with '.' as
        /// separator. For example, 90.5 with digit 1 gives "90.5". The label is updated only while
        /// it is part of Controls, meaning position display has been switched on for that slot.
        /// </summary>
        public void SetPosValue(int localSpindleIndex, double iPosValue, int digit)
        {
            var tempProp = new QuataVelLabelProperties();
            bool mustResetViewControlList = CheckProperties(localSpindleIndex, out tempProp);
            var newVal = true;
            if (tempProp.PosValue == iPosValue)
                newVal = false;
            tempProp.PosValue = iPosValue;
            QuataVelLabelList.Add(localSpindleIndex, tempProp);
            if (mustResetViewControlList)
            {
                CalcViewControlList();
            }
            if (newVal)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                string format = "{0:F3}";
                if (digit > -1)
                {
                    format = "{0:F" + digit + "}";
                }
                if (LocalControlIndex >= 0 && LocalControlIndex < LastControlNumber && this.Controls.Contains(LClabel[LocalControlIndex, 1]))
                {
                    LClabel[LocalControlIndex, 1].Text = string.Format(format, iPosValue).Replace(",", ".");
                }
            }
        }

        /// <summary>
        /// A change in either the name or the type counts as new. An empty type clears PosVisible,
        /// which hides the position labels the next time the row is repainted.
        /// </summary>
        public void SetPosName(int localSpindleIndex, string iPosName, string iPosType)
        {
            var tempProp = new QuataVelLabelProperties();
            bool mustResetViewControlList = CheckProperties(localSpindleIndex, out tempProp);
            var newVal = true;
            if (tempProp.PosName == iPosName)
                newVal = false;
            tempProp.PosName = iPosName;
            if (tempProp.PosType != iPosType)
            {
                if (!newVal) newVal = true;
            }
            tempProp.PosType = iPosType;
            if (iPosType == "")
            {
                tempProp.PosVisible = false;
            }
            else
            {
                tempProp.PosVisible = true;
            }
            QuataVelLabelList.Add(localSpindleIndex, tempProp);
            if (mustResetViewControlList)
            {
                CalcViewControlList();
            }
            if (newVal)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && LocalControlIndex < LastControlNumber && this.Controls.Contains(LClabel[LocalControlIndex, 0]))
                {
                    LClabel[LocalControlIndex, 0].Text = iPosName;
                    LClabel[LocalControlIndex, 2].Text = iPosType;
                }
            }
        }

        public void SetPropertyRefOK(int localSpindleIndex, bool iPropertyRefOK)
        {
            var tempProp = new QuataVelLabelProperties();
            bool mustResetViewControlList = CheckProperties(localSpindleIndex, out tempProp);
            var newVal = true;
            if (tempProp.PropertyRefOK == iPropertyRefOK)
                newVal = false;
            tempProp.PropertyRefOK = iPropertyRefOK;
            QuataVelLabelList.Add(localSpindleIndex, tempProp);
            if (mustResetViewControlList)
            {
                CalcViewControlList();
            }
            if (newVal)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && LocalControlIndex < LastControlNumber)
                {
                    LSpindlelabel[LocalControlIndex].PropertyRefOK = iPropertyRefOK;
                }
            }
        }

        /// <summary>
        /// Updates the visible main label and runs RefreshAll, since the sign changes the label's
        /// width.
        /// </summary>
        public void SetSignEnabled(int localSpindleIndex, bool iSignEnabled)
        {
            var tempProp = new QuataVelLabelProperties();
            bool mustResetViewControlList = CheckProperties(localSpindleIndex, out tempProp);
            var newVal = true;
            if (tempProp.SignEnabled == iSignEnabled)
                newVal = false;
            tempProp.SignEnabled = iSignEnabled;
            QuataVelLabelList.Add(localSpindleIndex, tempProp);
            if (mustResetViewControlList)
            {
                CalcViewControlList();
            }
            if (newVal)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && LocalControlIndex < LastControlNumber)
                {
                    LSpindlelabel[LocalControlIndex].SignEnabled = iSignEnabled;
                }
                RefreshAll();
            }
        }

        /// <summary>
        /// A null name is treated as "". RefreshAll runs only when the new text length differs from
        /// LengthSpindleName. For example, LengthSpindleName 1 with "S1" triggers a refresh. The
        /// bars' name text is blanked either way.
        /// </summary>
        public void SetTextSpindle(int localSpindleIndex, string iTextSpindle)
        {
            if (iTextSpindle == null)
                iTextSpindle = "";
            var tempProp = new QuataVelLabelProperties();
            bool mustResetViewControlList = CheckProperties(localSpindleIndex, out tempProp);
            var newVal = true;
            if (tempProp.TextSpindle == iTextSpindle)
                newVal = false;
            var mustRefreshAll = true;
            if (tempProp.LengthSpindleName == iTextSpindle.Length)
                mustRefreshAll = false;
            tempProp.TextSpindle = iTextSpindle;
            QuataVelLabelList.Add(localSpindleIndex, tempProp);
            if (mustResetViewControlList)
            {
                CalcViewControlList();
            }
            if (newVal)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && LocalControlIndex < LastControlNumber)
                {
                    LSpindlelabel[LocalControlIndex].TextAxis = iTextSpindle;
                    Llabel[LocalControlIndex, 2].Text = iTextSpindle;

                    ctrlSpindleCurrent[LocalControlIndex].TextIName = "";
                    if (ctrlSpindleTemp[LocalControlIndex] != null)
                    {
                        ctrlSpindleTemp[LocalControlIndex].TextIName = "";
                    }
                }
            }
            if (mustRefreshAll)
            {
                RefreshAll();
            }
        }

        /// <summary>
        /// Turning editing off while the editor is open on this spindle closes it and discards its
        /// state.
        /// </summary>
        public void SetTextBoxEnable(int localSpindleIndex, bool iTextBoxEnable)
        {
            var tempProp = new QuataVelLabelProperties();
            bool mustResetViewControlList = CheckProperties(localSpindleIndex, out tempProp);
            tempProp.TextBoxEnabled = iTextBoxEnable;
            QuataVelLabelList.Add(localSpindleIndex, tempProp);
            if (mustResetViewControlList)
            {
                CalcViewControlList();
            }
            if (tempProp.TextBoxEnabled == false && TextBoxProperties.Visible && TextBoxProperties.LocalSpindleIndex == localSpindleIndex)
            {
                CloseTextBox(false);
            }
        }

        /// <summary>
        /// Updates the visible channel text and runs RefreshAll to re-lay out the row.
        /// </summary>
        public void SetTextChannel(int localSpindleIndex, string iTextChannel)
        {
            var tempProp = new QuataVelLabelProperties();
            bool mustResetViewControlList = CheckProperties(localSpindleIndex, out tempProp);
            var newVal = true;
            if (tempProp.TextChannel == iTextChannel)
                newVal = false;
            tempProp.TextChannel = iTextChannel;
            QuataVelLabelList.Add(localSpindleIndex, tempProp);
            if (mustResetViewControlList)
            {
                CalcViewControlList();
            }
            if (newVal)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && LocalControlIndex < LastControlNumber)
                {
                    LSpindlelabel[LocalControlIndex].TextChannel = iTextChannel;
                }
                RefreshAll();
            }
        }

        /// <summary>
        /// Applies the font only when automatic font sizing is off. Otherwise the next width
        /// calculation would replace it.
        /// </summary>
        public void SetTextFont(Font iTextFont)
        {
            if (!this.CalcFontEnabled)
                this.Font = iTextFont;
        }

        /// <summary>
        /// The unit always goes to the separate label Llabel[,7], and to the main label only when
        /// SameLabelUnit is off. RefreshAll then re-measures the unit column.
        /// </summary>
        public void SetTextUnit(int localSpindleIndex, string iTextUnit)
        {
            var tempProp = new QuataVelLabelProperties();
            bool mustResetViewControlList = CheckProperties(localSpindleIndex, out tempProp);
            var newVal = true;
            if (tempProp.TextUnit == iTextUnit)
                newVal = false;
            tempProp.TextUnit = iTextUnit;
            QuataVelLabelList.Add(localSpindleIndex, tempProp);
            if (mustResetViewControlList)
            {
                CalcViewControlList();
            }
            if (newVal)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && LocalControlIndex < LastControlNumber)
                {
                    if (!SameLabelUnit)
                        LSpindlelabel[LocalControlIndex].TextUnit = iTextUnit;
                    Llabel[LocalControlIndex, 7].Text = iTextUnit;
                }
                RefreshAll();
            }
        }

        /// <summary>
        /// Updates the visible label. When the editor is open over this row, has not been edited,
        /// and no key has been pressed since it opened, it also replaces the editor text. The
        /// formatting is the same as when the editor opens, so unchanged values leave the text and
        /// selection alone.
        /// </summary>
        public void SetValue(int localSpindleIndex, double iValue)
        {
            var tempProp = new QuataVelLabelProperties();
            bool mustResetViewControlList = CheckProperties(localSpindleIndex, out tempProp);
            var newVal = true;
            if (tempProp.Value == iValue)
                newVal = false;
            tempProp.Value = iValue;
            QuataVelLabelList.Add(localSpindleIndex, tempProp);
            if (mustResetViewControlList)
            {
                CalcViewControlList();
            }
            if (newVal)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                // Textbox edit
                if (LocalControlIndex >= 0 && LocalControlIndex < LastControlNumber)
                {
                    LSpindlelabel[LocalControlIndex].Value = iValue;
                    if (this.Controls.Contains(textBox1) && !TextBoxProperties.Edited)
                    {
                        if (textBox1.Visible)
                        {
                            int nClick2EditTestBox = LSpindlelabel[LocalControlIndex].TextBoxLocation.Y;
                            if (textBox1.Top == nClick2EditTestBox)
                            {
                                string format = "{0:F" + LSpindlelabel[LocalControlIndex].LengthFrac + "}";
                                iValue = LSpindlelabel[LocalControlIndex].Value;
                                if (iValue < 0) iValue *= -1;
                                string text = string.Format(format, iValue).Replace(',', '.');
                                if (textBox1.Text != text)
                                {
                                    if (Valuerefresh)
                                    {
                                        textBox1.Text = text;
                                        textBox1.SelectAll();
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows or hides every child of the visible row. Position labels also need PosVisible, and
        /// the unit label follows SameLabelUnit rather than this flag.
        /// </summary>
        public void SetVisible(int localSpindleIndex, bool iVisible)
        {
            var tempProp = new QuataVelLabelProperties();
            bool mustResetViewControlList = CheckProperties(localSpindleIndex, out tempProp);
            var newVal = true;
            if (tempProp.Visible == iVisible)
                newVal = false;
            tempProp.Visible = iVisible;
            QuataVelLabelList.Add(localSpindleIndex, tempProp);
            if (mustResetViewControlList)
            {
                CalcViewControlList();
            }
            if (newVal)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && LocalControlIndex < LastControlNumber)
                {
                    LSpindlelabel[LocalControlIndex].Visible = iVisible;
                    for (int i = 0; i < nrLlabel; i++)
                    {
                        Llabel[LocalControlIndex, i].Visible = iVisible;
                    }
                    Llabel[LocalControlIndex, 7].Visible = SameLabelUnit;
                    for (int i = 0; i < 3; i++)
                    {
                        LClabel[LocalControlIndex, i].Visible = iVisible && tempProp.PosVisible;
                    }
                    ctrlSpindleCurrent[LocalControlIndex].Visible = iVisible;
                    if (ctrlSpindleTemp[LocalControlIndex] != null)
                    {
                        ctrlSpindleTemp[LocalControlIndex].Visible = iVisible;
                    }
                    if (LSpindleTool[LocalControlIndex] != null)
                    {
                        LSpindleTool[LocalControlIndex].Visible = iVisible;
                    }
                }
            }
        }
        /// <summary>
        /// Adds or removes the tool labels and runs RefreshAll, because the tool line adds a
        /// main-label height to every row and changes how many rows fit.
        /// </summary>
        public int SetToolVisible
        {
            set
            {
                if (visibleTool != value)
                {
                    visibleTool = value;
                    AddRemoveControl(value > 0);
                    RefreshAll();
                }
            }
        }

        /// <summary>
        /// Uses the same digit rule as SetLSpindlelabelproperties, so 1234 gives 4 digits. It
        /// updates the label only while the tool label is in Controls.
        /// </summary>
        public void SetToolValue(int localSpindleIndex, double iPosValue)
        {
            var tempProp = new QuataVelLabelProperties();
            bool mustResetViewControlList = CheckProperties(localSpindleIndex, out tempProp);
            var newVal = true;
            if (tempProp.ToolValue == iPosValue)
                newVal = false;
            tempProp.ToolValue = iPosValue;
            QuataVelLabelList.Add(localSpindleIndex, tempProp);
            if (mustResetViewControlList)
            {
                CalcViewControlList();
            }
            if (newVal)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && LocalControlIndex < LastControlNumber && this.Controls.Contains(LSpindleTool[LocalControlIndex]))
                {
                    int toolLenght = 4;
                    try
                    {
                        toolLenght = (int)Math.Log10(iPosValue) + 1;
                    }
                    catch { }
                    if (toolLenght < 1) toolLenght = 1;
                    LSpindleTool[LocalControlIndex].LengthReal = toolLenght;
                    LSpindleTool[LocalControlIndex].Value = iPosValue;
                }
            }
        }

        /// <summary>
        /// Updates the visible main label and runs RefreshAll, because the name width feeds the
        /// label's FullWidth and the font fit.
        /// </summary>
        public void SetWidthFullSpindleName(int localSpindleIndex, int iWidthFullSpindleName)
        {
            var tempProp = new QuataVelLabelProperties();
            bool mustResetViewControlList = CheckProperties(localSpindleIndex, out tempProp);
            var newVal = true;
            if (tempProp.WidthFullSpindleName == iWidthFullSpindleName)
                newVal = false;
            tempProp.WidthFullSpindleName = iWidthFullSpindleName;
            QuataVelLabelList.Add(localSpindleIndex, tempProp);
            if (mustResetViewControlList)
            {
                CalcViewControlList();
            }
            if (newVal)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && LocalControlIndex < LastControlNumber)
                {
                    LSpindlelabel[LocalControlIndex].WidthFullAxisName = iWidthFullSpindleName;
                }
                RefreshAll();
            }
        }

        /// <summary>
        /// Stores the flag and recolours the override columns of the visible row at once.
        /// </summary>
        public void SetOverrideDisable(int localSpindleIndex, bool OvrDis)
        {
            var tempProp = new QuataVelLabelProperties();
            bool mustResetViewControlList = CheckProperties(localSpindleIndex, out tempProp);
            var newVal = true;
            if (tempProp.OverrideDisable == OvrDis)
                newVal = false;
            tempProp.OverrideDisable = OvrDis;
            QuataVelLabelList.Add(localSpindleIndex, tempProp);
            if (mustResetViewControlList)
            {
                CalcViewControlList();
            }
            if (newVal)
            {
                int LocalControlIndex = CalcControlIndex(localSpindleIndex);
                if (LocalControlIndex >= 0 && Llabel[LocalControlIndex, 0] != null)
                {
                    SetOvrColor(OvrDis, LocalControlIndex);
                }
            }
        }

        /// <summary>
        /// Colours override columns 0 and 1 with the inactive caption colour when the override is
        /// disabled, and with the active text colour otherwise.
        /// </summary>
        private void SetOvrColor(bool OvrDis, int ControlIndex)
        {
            if (OvrDis)
            {
                Llabel[ControlIndex, 0].ForeColor = VELRETORColors.InActiveCaptionColor;
                Llabel[ControlIndex, 1].ForeColor = VELRETORColors.InActiveCaptionColor;
            }
            else
            {
                Llabel[ControlIndex, 0].ForeColor = VELRETORColors.ActiveTextColor;
                Llabel[ControlIndex, 1].ForeColor = VELRETORColors.ActiveTextColor;
            }
        }

        #region Help

        /// <summary>
        /// Returns the slot for a spindle: its view list position minus the scroll value. For
        /// example, with list [0, 2, 5] and scroll 1, spindle 5 maps to slot 1 and spindle 0 to −1.
        /// A spindle not in the list gives −1 − scroll. Callers must treat negative results and
        /// results of LastControlNumber or more as not visible.
        /// </summary>
        private int CalcControlIndex(int localSpindleIndex)
        {
            int LocalControlIndex = -1;
            for (int i = 0; i < ViewControlList.Count; i++)
            {
                if (ViewControlList[i] == localSpindleIndex)
                {
                    LocalControlIndex = i;
                    break;
                }
            }
            LocalControlIndex -= vScroll.Value;
            return LocalControlIndex;
        }

        /// <summary>
        /// Removes an existing entry so that the caller's later Add cannot fail on a duplicate key.
        /// The caller must therefore always add the entry back. A missing entry is created from
        /// DefaultProperty with its index set. The return value is true only in that case, which
        /// tells the caller to rebuild the view list.
        /// </summary>
        private bool CheckProperties(int localSpindleIndex, out QuataVelLabelProperties TempProperties)
        {
            bool mustResetViewControlList = false;
            if (QuataVelLabelList.ContainsKey(localSpindleIndex))
            {
                TempProperties = QuataVelLabelList[localSpindleIndex];
                QuataVelLabelList.Remove(localSpindleIndex);
                mustResetViewControlList = false;
            }
            else
            {
                TempProperties = this.DefaultProperty();
                TempProperties.LocalSpindleIndex = localSpindleIndex;
                mustResetViewControlList = true;
            }
            return mustResetViewControlList;
        }

        /// <summary>
        /// Value type: the copy returned by CheckProperties must be stored back into
        /// QuataVelLabelList for any change to take effect.
        /// </summary>
        private struct QuataVelLabelProperties
        {
            public int CurrentValue;
            public float TemperatureValue;
            public bool Enabled;
            public bool EnabledGraph;
            public Color ForeColor;
            public int GlobalSpindleIndex;
            public int LengthSpindleName;
            public int LengthChannel;
            public int LengthFrac;
            public int LengthReal;
            public double ProgValue;
            public int RotatedState;
            public int GearState;
            public int Overridevalue;
            public int LocalSpindleIndex;
            public bool PropertyAny;
            public byte PropertyBraked;
            public bool PropertyNoloop;
            public bool PropertyRefOK;
            public bool SignEnabled;
            public string TextSpindle;
            public bool TextBoxEnabled;
            public string TextChannel;
            public string TextUnit;
            public double Value;
            public bool Visible;
            public int WidthFullSpindleName;
            public double PosValue;
            public string PosName;
            public string PosType;
            public bool PosVisible;
            public bool OverrideDisable;
            public double ToolValue;
        }

        #endregion

        #region MBP Fullwidth
        /// <summary>
        /// Row of ViewSpindleList, holding the name and the two indices of one enabled spindle.
        /// </summary>
        public struct ViewSpindleListProp
        {
            public int LocalSpindleIndex;
            public int GlobalSpindleIndex;
            public string SpindleName;
        }
        #endregion MBP Fullwidth

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the scroll bar and wires its ValueChanged, which repaints the rows. It also
        /// wires GotFocus, which hands focus on to an open editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.vScroll = new VScrollBar();
            this.SuspendLayout();
            // 
            // vScroll
            // 
            this.vScroll.Location = new Point(131, 0);
            this.vScroll.Name = "vScroll";
            this.vScroll.Size = new Size(18, 150);
            this.vScroll.TabIndex = 0;
            this.vScroll.ValueChanged += new EventHandler(this.vScroll_ValueChanged);
            // 
            // NCTSpindleControl
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.vScroll);
            this.Name = "NCTSpindleControl";
            this.GotFocus += new EventHandler(this.NCTSpindleControl_GotFocus);
            this.ResumeLayout(false);
        }
    }
}
