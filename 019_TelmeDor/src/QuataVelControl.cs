/*
 * A scrollable user control that shows one QuataVelLabel row per visible axis, optionally a
 * dB_DisplayCtrl bar under each row, and an in-place NumericTextBox for entering a value. Per-axis
 * settings live in QuataVelLabelList, keyed by local axis index. Each Set... method copies an
 * entry out through CheckProperties, changes it, adds it back, and pushes the change to a label
 * only if that axis is on screen. ViewControlList holds the visible axes in key order, and the
 * scroll value picks which of them map onto the LastControlNumber rows. Resizing drives
 * CalcFontSize, CalcVScroll and SetControlLocation, which fit the font, the row count and the row
 * positions.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using TelmeDor;

namespace TelmeDor
{
    public partial class QuataVelControl : UserControl
    {
        /// <summary>
        /// Floor for the automatic font fit in CalcFontSize and for the clamps inside its loops; no
        /// fitted size goes below 2 points.
        /// </summary>
        private static readonly int minFontSize = 2;
        /// <summary>
        /// Static, so one setting covers every instance. When true, an accepted Enter, Down, Up or
        /// ValueHalf closes the edit box instead of raising EventTextBoxMove. Left and Right always
        /// raise the move event.
        /// </summary>
        public static bool DisableNextControl = false;
        /// <summary>
        /// Style used for every row label and dB display font created in this class. It is read
        /// once from Config when the class is first used.
        /// </summary>
        private static FontStyle boldNormalstyle = Config.FontStyleForNumber;

        /// <summary>
        /// Touch-drag state for MultiTouchMove. sumX and sumY add up the movement since the drag
        /// began, and saveV holds the scroll value at the start of the drag.
        /// </summary>
        private int sumX, sumY, saveV;
        /// <summary>
        /// True between a type 0 call and a type 0xff call to MultiTouchMove. Move calls that
        /// arrive while it is false are ignored.
        /// </summary>
        private bool bDown;
        /// <summary>
        /// Last state passed to SetMachineNoEmg. Rows get ChangeMachPosByMouse set to its inverse.
        /// </summary>
        private bool machineOn = false;
        /// <summary>
        /// Set once SetMachineNoEmg has run while VisibleLimit was on. Only after that do rows
        /// created in AddNewControl copy machineOn.
        /// </summary>
        private bool machineSetOnOff = false;
        private int startX, startY;
        /// <summary>
        /// Per-axis lower limits from SetLimit, keyed by local axis index. It stays null until the
        /// first SetLimit call that stores a pair, and LimitPosMax is created in the same call.
        /// </summary>
        private SortedList<int, double> LimitPosMin = null;
        private SortedList<int, double> LimitPosMax = null;

        /// <summary>
        /// Read only when AddNewControl creates a dB display. CurrentValueShow selects a 200
        /// real-value scale with top-aligned text, CurrentValueBorder sets its value border and
        /// CurrentValueAlignH its horizontal text alignment.
        /// </summary>
        public bool CurrentValueShow = false;
        public bool CurrentValueBorder = false;
        public TextAlignH CurrentValueAlignH;
        /// <summary>
        /// Left offset in pixels of every row. SetControlLocation and SetControlLocationList use
        /// it, and CalcFontSize subtracts it from the usable width.
        /// </summary>
        public int InitLeft = 0;
        /// <summary>
        /// Write permission of the open edit box. It is copied from the axis entry each time the
        /// box opens, and textBox1_KeyPress reapplies it as ReadOnly on every key.
        /// </summary>
        private bool WriteEnable = false;
        /// <summary>
        /// Set when the user types into a writable edit box. While it is true, SetValue stops
        /// overwriting the box with live values. Reopening the box through a double-click clears
        /// it.
        /// </summary>
        private bool stopRefresh = false;
        /// <summary>
        /// Nonzero while ClearControls holds the child controls for that sender. During that time
        /// AddNewControl does not add labels to Controls, and only DrawControls with the same index
        /// sets it back to 0.
        /// </summary>
        private int SenderIndex = 0;
        /// <summary>
        /// Length in characters of the longest axis name, as last found by CalcWidthFullAxisName.
        /// It is copied to each row's LengthAxisName and used for new entries in DefaultProperty.
        /// </summary>
        private int WidthChar = 0;
        private int LengthChannel = 0;
        /// <summary>
        /// Control-wide graph and common flags. SetEnabledGraph and SetCommonEnabled apply them to
        /// every entry, and DefaultProperty uses them for new axes.
        /// </summary>
        private bool EnabledGraph = false;
        private bool EnabledCommon = false;
        public bool VisibleHashMark = false;
        /// <summary>
        /// Remembered state of the edit box: text, selection, row and axis. vScroll_ValueChanged
        /// and CheckTextboxBounds use it to put the box back when the edited axis scrolls into view
        /// again.
        /// </summary>
        private STextBoxProperties TextBoxProperties;
        /// <summary>
        /// True while the dB displays are attached and shown. Only SetCurrentControlEnable changes
        /// it.
        /// </summary>
        private bool CurrentControlEnable = false;
        /// <summary>
        /// Public switch read in AddNewControl. dB displays are created only for row slots that are
        /// added while it is true.
        /// </summary>
        public bool CurrentControlNeeded = false;
        /// <summary>
        /// When true, each row reserves room for its dB display in CheckControlNumber and
        /// SetControlLocation. Enabling the displays also turns this on, but disabling them leaves
        /// it as it was.
        /// </summary>
        private bool CurrentControlSpaceEnable = false;
        /// <summary>
        /// Number of rows in use. LPoslabel[0] to LPoslabel[LastControlNumber - 1] are the
        /// on-screen rows. Only the ControlNumber setter changes this count.
        /// </summary>
        private int LastControlNumber = 0;

        /// <summary>
        /// Row controls, sized to Config.NumberOfAxes. Slot i shows ViewControlList[i + scroll
        /// value]. Slots past LastControlNumber may still hold a label left from an earlier, larger
        /// row count, and AddNewControl reuses it.
        /// </summary>
        private QuataVelLabel[] LPoslabel = new QuataVelLabel[Config.NumberOfAxes];
        /// <summary>
        /// One optional dB display per row slot, in the same order as LPoslabel. A slot stays null
        /// unless CurrentControlNeeded was true when AddNewControl filled it.
        /// </summary>
        private dB_DisplayCtrl[] dB_DisplayCtrl = new dB_DisplayCtrl[Config.NumberOfAxes];
        /// <summary>
        /// Stored settings of every axis, keyed and sorted by local axis index. Labels only show
        /// these entries; vScroll_ValueChanged repaints the rows from here.
        /// </summary>
        private SortedList<int, QuataVelLabelProperties> QuataVelLabelList = new SortedList<int, QuataVelLabelProperties>();

        /// <summary>
        /// Height of one row in pixels: the label, plus the display when that space is reserved.
        /// CheckControlNumber sets it, and MultiTouchMove divides a drag distance by it to get
        /// whole rows.
        /// </summary>
        private int OneHeight = 1;

        #region Constructor
        /// <summary>
        /// Double buffering is set before the designer code runs. The scroll bar is then placed at
        /// the right edge, ValueChanged is hooked so scrolling rebinds the rows, and CalcVScroll
        /// builds the first layout while no axes are stored.
        /// </summary>
        public QuataVelControl()
        {
            this.DoubleBuffered = Config.DoubleBuffered;
            InitializeComponent();
            vScroll.Bounds = new Rectangle(this.Width - scrollsize, 0, scrollsize, this.Height - scrollsize);
            // This assignment goes through the Font override, which clamps the size to MaxFontSize
            // and recalculates name widths and the scroll range.
            this.Font = new Font(Config.FontNameOnlyNr, 12F, Config.FontStyleForNumber);
            vScroll.ValueChanged += new EventHandler(vScroll_ValueChanged);
            VScrollValue = 0;
            CalcVScroll();
        }
        #endregion
        #region Public
        /// <summary>
        /// Row height from the last CheckControlNumber call; 1 until that call.
        /// </summary>
        public int GetOneItemHeight
        {
            get { return OneHeight; }
        }
        #region SetHValueVisible
        private bool bSetHValueVisible = false;
        /// <summary>
        /// Stores the flag and pushes it to the rows in use. The try/catch swallows any exception
        /// raised by a row setter, so the stored flag is kept either way.
        /// </summary>
        public bool SetHValueVisible
        {
            get
            {
                return bSetHValueVisible;
            }
            set
            {
                bSetHValueVisible = value;
                try
                {
                    for (int i = 0; i < LastControlNumber; i++)
                    {
                        LPoslabel[i].VisibleHValue = value;
                    }
                }
                catch
                {
                }
            }
        }
        #endregion
        #region SetRotValueVisible
        private bool bSetRotValueVisible = false;
        /// <summary>
        /// Same pattern as SetHValueVisible, for the rotation value of each row in use.
        /// </summary>
        public bool SetRotValueVisible
        {
            get
            {
                return bSetRotValueVisible;
            }
            set
            {
                bSetRotValueVisible = value;
                try
                {
                    for (int i = 0; i < LastControlNumber; i++)
                    {
                        LPoslabel[i].VisibleRotValue = value;
                    }
                }
                catch
                {
                }
            }
        }
        #endregion
        #region VScrollMaximum
        /// <summary>
        /// Highest scroll value a user can reach. With the scroll bar's default LargeChange of 10,
        /// Maximum - 9 equals Maximum - LargeChange + 1, the same bound that ScrollWheel and
        /// MultiTouchMove use. It returns 0 once the bar is gone, for example after
        /// OnHandleDestroyed.
        /// </summary>
        public int VScrollMaximum
        {
            get
            {
                try
                {
                    if (vScroll != null) return vScroll.Maximum - 9;
                    else return 0;
                }
                catch
                {
                    return 0;
                }
            }
        }
        #endregion
        #region VScrollMinimum
        /// <summary>
        /// Lower scroll bound, which CalcVScroll keeps at 0. It returns 0 when the bar is gone.
        /// </summary>
        public int VScrollMinimum
        {
            get
            {
                try
                {
                    if (vScroll != null) return vScroll.Minimum;
                    else return 0;
                }
                catch
                {
                    return 0;
                }
            }
        }
        #endregion
        #region Font
        /// <summary>
        /// Gets or sets the font of the text displayed by the control.
        /// </summary>
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                // On the CE platform, a font equal in name, size and style to the current one is
                // ignored. On other platforms every assignment reruns the width and scroll
                // calculation.
                if (!Config.GetPlatformCE || base.Font.Name != value.Name || base.Font.Size != value.Size || base.Font.Style != value.Style)
                {
                    float TempSize = this.Font.Size;
                    // Clamps to MaxFontSize when SetMaxFontSize has set a positive limit. For
                    // example, 30 pt with a limit of 24 becomes 24 pt with the same name and
                    // style.
                    if (value.Size > MaxFontSize && MaxFontSize > 0) value = new Font(value.Name, MaxFontSize, value.Style);
                    base.Font = value;
                    // The widest axis name is measured at the new size before the rows get the new
                    // font. SetWidthPixelChar then writes the result into all entries and resizes
                    // the rows.
                    int[] widthChars = CalcWidthFullAxisName(this.Font.Size, true);

                    for (int i = 0; i < LastControlNumber; i++)
                    {
                        SetControlFont(i);
                    }

                    SetWidthPixelChar(widthChars[0], widthChars[1], true);
                    CalcVScroll();

                    // EventFontReSize fires only when the size actually changed, compared with the
                    // size saved before the clamp.
                    if (TempSize != this.Font.Size) EventFontReSizeFire(this.Font);
                }
            }
        }
        #endregion
        #region VisibleRealValue
        private bool bVisibleRealValue = false;
        /// <summary>
        /// Applied to every allocated row slot, not only the rows in use. The value is also stored,
        /// so AddNewControl gives new rows the same setting.
        /// </summary>
        public bool VisibleRealValue
        {
            get
            {
                return bVisibleRealValue;
            }
            set
            {
                bVisibleRealValue = value;
                if (LPoslabel != null)
                {
                    for (int i = 0; i < LPoslabel.Length; i++)
                    {
                        if (LPoslabel[i] != null)
                        {
                            LPoslabel[i].VisibleRealValue = bVisibleRealValue;
                            LPoslabel[i].VisibleRealValueWithoutClick = bVisibleRealValue;
                        }
                    }
                }
            }
        } 
        #endregion
        #endregion
        #region Private
        private char Decimal
        {
            get
            {
                return System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0];
            }
        }
        /// <summary>
        /// Setting the value does nothing when the bar is gone, the value is unchanged, or
        /// SetVisible(false) was called. bSetSVal is cleared so the ValueChanged that follows does
        /// not grab focus. An out-of-range value wraps. Above the last reachable position (Maximum
        /// - 9) it becomes Minimum. Below Minimum it becomes the last position, if that is above
        /// Minimum. Example: with Maximum 12, a value of 5 gives 0 and a value of -1 gives 3.
        /// </summary>
        public int VScrollValue
        {
            get
            {
                return vScroll.Value;
            }
            set
            {
                if (vScroll != null && vScroll.Value != value && InVisible)
                {
                    bSetSVal = false;
                    if (value >= vScroll.Minimum) if (value <= (vScroll.Maximum - 9)) vScroll.Value = value;
                            else vScroll.Value = vScroll.Minimum;
                    else if (vScroll.Maximum - 9 > vScroll.Minimum) vScroll.Value = vScroll.Maximum - 9;
                    else vScroll.Value = vScroll.Minimum;
                    bSetSVal = true;
                }
            }
        }
        /// <summary>
        /// Scroll bar width from Config. It is both the bar's own width and the space rows leave
        /// for it.
        /// </summary>
        private readonly int scrollsize = Config.SizeScroll;
        /// <summary>
        /// Width subtracted from the client width for each row. It is scrollsize while the bar may
        /// show and 1 when VscrollVisible is false; CalcFontSize uses 0 in that case.
        /// </summary>
        private int Scrollwidth = 1;
        /// <summary>
        /// Layout mode for SetControlLocation, which is never changed in this class. It puts half a
        /// gap above the first row and divides the leftover space by the row count rather than by
        /// the count plus one.
        /// </summary>
        private bool enNewLoc = true;
        /// <summary>
        /// Cleared around scroll-bar changes made by VScrollValue, ControlNumber, CalcVScroll and
        /// ScrollWheel. vScroll_ValueChanged takes focus only while it is true, so those changes do
        /// not move focus.
        /// </summary>
        private bool bSetSVal = true;


        /// <summary>
        /// Upper font size limit from SetMaxFontSize. The initial value of -1, or any value of 0 or
        /// below, means no limit.
        /// </summary>
        private float MaxFontSize = -1;
        #region TextboxSize
        /// <summary>
        /// Bounds of the first row's text box, or an empty rectangle before any row exists.
        /// </summary>
        public Rectangle TextBoxSize
        {
            get
            {
                if (LPoslabel.Length > 0 && LPoslabel[0] != null)
                {
                    return LPoslabel[0].TextBoxBounds;
                }
                else
                {
                    return new Rectangle();
                }
            }
        } 
        #endregion
        #region VscrollVisible (+ Scrollwidth)
        private bool iVscrollVisible = true;
        /// <summary>
        /// A change resizes the rows for the new Scrollwidth and reruns CalcVScroll. While the flag
        /// is false, CalcVScroll keeps the bar hidden even when the axes do not fit.
        /// </summary>
        public bool VscrollVisible
        {
            get
            {
                return iVscrollVisible;
            }
            set
            {
                if (iVscrollVisible != value)
                {
                    iVscrollVisible = value;
                    if (!iVscrollVisible) Scrollwidth = 1;
                    else Scrollwidth = scrollsize;
                    SetControlWidth();
                    CalcVScroll();
                }
            }
        }
        #endregion
        #region ControlNumber
        /// <summary>
        /// Growing the count calls AddNewControl for each new slot, in ascending order. Shrinking
        /// only removes the surplus labels and displays from Controls and keeps them in the arrays
        /// for reuse. Afterwards the scroll maximum becomes axes - rows + 9. For example, 8 axes on
        /// 5 rows gives 12, so the top row can reach list position 3. The bar hides when all axes
        /// fit or scrolling is switched off.
        /// </summary>
        private int ControlNumber
        {
            set
            {
                if (LastControlNumber != value)
                {
                    if (value > LastControlNumber)
                        for (int i = LastControlNumber; i < value; i++)
                            AddNewControl(i);
                    else
                    {
                        for (int i = value; i < LastControlNumber; i++)
                        {
                            this.Controls.Remove(LPoslabel[i]);
                            if (this.dB_DisplayCtrl[i] != null && this.Controls.Contains(this.dB_DisplayCtrl[i]))
                            {
                                this.Controls.Remove(this.dB_DisplayCtrl[i]);
                            }
                        }
                    }
                    LastControlNumber = value;
                    // bSetSVal is cleared so that a ValueChanged caused by changing Maximum does
                    // not move focus.
                    bSetSVal = false;
                    vScroll.Maximum = ViewControlList.Count - LastControlNumber + 9;
                    bSetSVal = true;
                    if (ViewControlList.Count <= LastControlNumber || !iVscrollVisible)
                    {
                        vScroll.Visible = false;
                        // Only an exact fit resets the scroll value to 0; with fewer axes than
                        // rows the current value is kept.
                        if (ViewControlList.Count == LastControlNumber) VScrollValue = 0;
                    }
                    else
                        vScroll.Visible = true;
                }
            }
        }
        #endregion
        #region VisibleLimit
        /// <summary>
        /// Read when rows are created and by SetMachineNoEmg, which changes rows only while this is
        /// true.
        /// </summary>
        public bool VisibleLimit = false;
        #endregion
        #region RectCurrent

        /// <summary>
        /// Size and x offset shared by all dB displays, taken from row 0. It starts at the row's
        /// LimitStartLoc and ends at the right edge of its text box. Its height is 0.3 of the row
        /// height, capped at maxCurrentHeight.
        /// </summary>
        private Rectangle rectCurrent;

        /// <summary>
        /// Cap for the dB display height. Two thirds of it, 16 by integer division, also caps the
        /// display font size.
        /// </summary>
        private int maxCurrentHeight = 25;
        #endregion
        #region MiddleBorder
        /// <summary>
        /// When true, OnPaint draws a line at each locationsMiddle entry, and layout changes
        /// invalidate the control so the lines follow.
        /// </summary>
        public bool MiddleBorder = false;
        #endregion
        #region BackColor
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                // The new colour is pushed to every allocated label and display, not only to the
                // rows in use. The border pen is reset to VELRETORColors.InActiveBorderColor on
                // each change.
                base.BackColor = value;
                for (int i = 0; i < this.LPoslabel.Length; i++)
                {
                    if (this.LPoslabel[i] != null) this.LPoslabel[i].BackColor = value;
                }
                for (int i = 0; i < this.dB_DisplayCtrl.Length; ++i)
                {
                    if (this.dB_DisplayCtrl[i] != null) this.dB_DisplayCtrl[i].BackColor = value;
                }
                if (this.penBorder != null) this.penBorder.Color = VELRETORColors.InActiveBorderColor;
            }
        }
        #endregion

        /// <summary>
        /// Pen for the MiddleBorder lines. OnHandleDestroyed disposes it and sets it to null.
        /// </summary>
        private System.Drawing.Pen penBorder = new System.Drawing.Pen(System.Drawing.Color.Red);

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
        /// Ratio of the dB display's height and font to the row's height and font. For example, a
        /// 60 px row gets an 18 px display, and a 24 pt font gives a 7.2 pt display font.
        /// </summary>
        private double dscale = 0.3;
        #region SetCurrentValue
        /// <summary>
        /// Stores the current and limit values of the axis. The bar is updated only when a value
        /// changed, the displays are enabled and the axis has a display on screen. A display whose
        /// MaxValueReal is 0 takes the raw Position; otherwise it takes PositionReal.
        /// </summary>
        public void SetCurrentValue(int localAxisIndex, int iCurrentValue, float limitValue)
        {
            QuataVelLabelProperties TempProperties = new QuataVelLabelProperties();
            // CheckProperties copies the entry out and removes it, or builds a default one. The
            // struct is a value type, so changes count only once it is added back below, and the
            // axis is missing from the list until then. It returns true only for a new axis, which
            // needs CalcViewControlList to rebuild the visible list.
            bool controlneedcalc = CheckProperties(localAxisIndex, ref TempProperties);
            bool dochange = true;
            if (TempProperties.CurrentValue == iCurrentValue && TempProperties.CurrentLimit == limitValue)
                dochange = false;
            TempProperties.CurrentValue = iCurrentValue;
            TempProperties.CurrentLimit = limitValue;
            // Adding under the same key works because CheckProperties removed the old entry;
            // SortedList.Add throws on a duplicate key.
            QuataVelLabelList.Add(localAxisIndex, TempProperties);
            if (controlneedcalc) CalcViewControlList();
            if (dochange && CurrentControlEnable)
            {
                int ControlIndex = CalcControlIndex(localAxisIndex);
                if (ControlIndex >= 0 && this.dB_DisplayCtrl[ControlIndex] != null)
                {
                    this.dB_DisplayCtrl[ControlIndex].SetValueCurrentLimitReal(limitValue);
                    if (this.dB_DisplayCtrl[ControlIndex].MaxValueReal != 0)
                        this.dB_DisplayCtrl[ControlIndex].PositionReal = iCurrentValue;
                    else this.dB_DisplayCtrl[ControlIndex].Position = iCurrentValue;
                }
            }
        } 
        #endregion
        #region SetEnabled
        /// <summary>
        /// Stores the flag. If it changed and the axis is on screen, it enables or disables that
        /// row's label.
        /// </summary>
        public void SetEnabled(int localAxisIndex, bool iEnabled)
        {
            String cname = this.Name;
            QuataVelLabelProperties TempProperties = new QuataVelLabelProperties();
            bool controlneedcalc = CheckProperties(localAxisIndex, ref TempProperties);
            bool dochange = true;
            if (TempProperties.Enabled == iEnabled)
                dochange = false;
            TempProperties.Enabled = iEnabled;
            QuataVelLabelList.Add(localAxisIndex, TempProperties);
            if (controlneedcalc) CalcViewControlList();
            if (dochange)
            {
                int ControlIndex = CalcControlIndex(localAxisIndex);
                if (ControlIndex >= 0 && ControlIndex < LastControlNumber && InVisible)
                    LPoslabel[ControlIndex].Enabled = iEnabled;
            }
        }
        #endregion
        #region SetEnabledGraph
        /// <summary>
        /// Applies the flag to every stored axis and to its row when on screen, then records it as
        /// the default for new axes. The axis indices are copied to a list first because
        /// CheckProperties and Add change QuataVelLabelList, and changing a SortedList makes a live
        /// enumerator throw.
        /// </summary>
        public void SetEnabledGraph(bool iEnabledGraph)
        {
            if (EnabledGraph != iEnabledGraph)
            {
                IEnumerator<KeyValuePair<int, QuataVelLabelProperties>> QuataVelLabelListEnum = QuataVelLabelList.GetEnumerator();
                List<int> ChangeLocalAxisIndex = new List<int>();
                for (int i = 0; i < QuataVelLabelList.Count; i++)
                {
                    if (QuataVelLabelListEnum.MoveNext())
                    {
                        int newLAI = QuataVelLabelListEnum.Current.Value.LocalAxisIndex;
                        ChangeLocalAxisIndex.Add(newLAI);
                    }
                }

                for (int i = 0; i < ChangeLocalAxisIndex.Count; i++)
                {
                    int LocalAxisIndex = ChangeLocalAxisIndex[i];
                    QuataVelLabelProperties TempProperties = new QuataVelLabelProperties();
                    bool controlneedcalc = CheckProperties(LocalAxisIndex, ref TempProperties);
                    TempProperties.EnabledGraph = iEnabledGraph;
                    QuataVelLabelList.Add(LocalAxisIndex, TempProperties);
                    int ControlIndex = CalcControlIndex(LocalAxisIndex);
                    if (ControlIndex >= 0 && ControlIndex < LastControlNumber && InVisible)
                        LPoslabel[ControlIndex].EnabledGraph = iEnabledGraph;
                }
                ChangeLocalAxisIndex.Clear();

                EnabledGraph = iEnabledGraph;
            }
        }
        #endregion
        #region SetCommonEnabled
        /// <summary>
        /// Same collect-then-update pattern as SetEnabledGraph, for the common flag.
        /// </summary>
        public void SetCommonEnabled(bool iEnabledCommon)
        {
            if (EnabledCommon != iEnabledCommon)
            {
                IEnumerator<KeyValuePair<int, QuataVelLabelProperties>> QuataVelLabelListEnum = QuataVelLabelList.GetEnumerator();
                List<int> ChangeLocalAxisIndex = new List<int>();
                for (int i = 0; i < QuataVelLabelList.Count; i++)
                {
                    if (QuataVelLabelListEnum.MoveNext())
                    {
                        int newLAI = QuataVelLabelListEnum.Current.Value.LocalAxisIndex;
                        ChangeLocalAxisIndex.Add(newLAI);
                    }
                }

                for (int i = 0; i < ChangeLocalAxisIndex.Count; i++)
                {
                    int LocalAxisIndex = ChangeLocalAxisIndex[i];
                    QuataVelLabelProperties TempProperties = new QuataVelLabelProperties();
                    bool controlneedcalc = CheckProperties(LocalAxisIndex, ref TempProperties);
                    TempProperties.CommonEnabled = iEnabledCommon;
                    QuataVelLabelList.Add(LocalAxisIndex, TempProperties);
                    int ControlIndex = CalcControlIndex(LocalAxisIndex);
                    if (ControlIndex >= 0 && ControlIndex < LastControlNumber && InVisible)
                        LPoslabel[ControlIndex].CommonEnabled = iEnabledCommon;
                }
                ChangeLocalAxisIndex.Clear();

                EnabledCommon = iEnabledCommon;
            }
        }
        #endregion
        #region SetCommonValue
        /// <summary>
        /// Stores the common value and, if it changed, shows it on the axis's row when that row is
        /// on screen.
        /// </summary>
        public void SetCommonValue(int localAxisIndex, double iValue)
        {
            QuataVelLabelProperties TempProperties = new QuataVelLabelProperties();
            bool controlneedcalc = CheckProperties(localAxisIndex, ref TempProperties);
            bool dochange = true;
            if (TempProperties.CommonValue == iValue)
                dochange = false;
            TempProperties.CommonValue = iValue;
            QuataVelLabelList.Add(localAxisIndex, TempProperties);
            if (controlneedcalc) CalcViewControlList();
            if (dochange)
            {
                int ControlIndex = CalcControlIndex(localAxisIndex);
                if (ControlIndex >= 0 && ControlIndex < LastControlNumber && InVisible)
                    LPoslabel[ControlIndex].CommonValue = iValue;
            }
        }
        #endregion
        #region SetForeColor
        /// <summary>
        /// The dB display in the same row takes the same foreground colour, if the row has one.
        /// </summary>
        public void SetForeColor(int localAxisIndex, Color iForeColor)
        {
            QuataVelLabelProperties TempProperties = new QuataVelLabelProperties();
            bool controlneedcalc = CheckProperties(localAxisIndex, ref TempProperties);
            bool dochange = true;
            if (TempProperties.ForeColor == iForeColor)
                dochange = false;
            TempProperties.ForeColor = iForeColor;
            QuataVelLabelList.Add(localAxisIndex, TempProperties);
            if (controlneedcalc) CalcViewControlList();
            if (dochange)
            {
                int ControlIndex = CalcControlIndex(localAxisIndex);
                if (ControlIndex >= 0 && ControlIndex < LastControlNumber && InVisible)
                {
                    LPoslabel[ControlIndex].ForeColor = iForeColor;
                    if (this.dB_DisplayCtrl[ControlIndex] != null)
                    {
                        this.dB_DisplayCtrl[ControlIndex].ForeColor = iForeColor;
                    }
                }
            }
        }
        #endregion
        #region SetBackColor
        public void SetBackColor(int localAxisIndex, Color cBackColor)
        {
            // Color.Empty stands for the control's own background, so passing it resets the axis
            // colour.
            if (cBackColor.Equals(Color.Empty)) cBackColor = this.BackColor;
            QuataVelLabelProperties TempProperties = new QuataVelLabelProperties();
            bool controlneedcalc = CheckProperties(localAxisIndex, ref TempProperties);
            bool dochange = true;
            if (TempProperties.BackColor == cBackColor)
                dochange = false;
            TempProperties.BackColor = cBackColor;
            QuataVelLabelList.Add(localAxisIndex, TempProperties);
            if (controlneedcalc) CalcViewControlList();
            if (dochange)
            {
                int ControlIndex = CalcControlIndex(localAxisIndex);
                if (ControlIndex >= 0 && ControlIndex < LastControlNumber && InVisible)
                    LPoslabel[ControlIndex].BackColor = cBackColor;
            }
        }
        #endregion
        #region SetGlobalAxisIndex
        /// <summary>
        /// Only stored in the entry; no row is updated here.
        /// </summary>
        public void SetGlobalAxisIndex(int localAxisIndex, int iGlobalAxisIndex)
        {
            QuataVelLabelProperties TempProperties = new QuataVelLabelProperties();
            bool controlneedcalc = CheckProperties(localAxisIndex, ref TempProperties);
            TempProperties.GlobalAxisIndex = iGlobalAxisIndex;
            QuataVelLabelList.Add(localAxisIndex, TempProperties);
            if (controlneedcalc) CalcViewControlList();
        }
        #endregion
        #region SetHide
        /// <summary>
        /// Compatibility with old property
        /// </summary>
        /// <param name="localAxisIndex"></param>
        /// <param name="iHide"></param>
        public void SetHide(int localAxisIndex, bool iHide)
        {
            QuataVelLabelProperties TempProperties = new QuataVelLabelProperties();
            bool controlneedcalc = CheckProperties(localAxisIndex, ref TempProperties);
            bool dochange = true;
            // Unlike SetControlVisible, a hidden axis keeps its place in ViewControlList, which
            // filters on Visible only. Its row stays allocated but the label is not shown, and
            // OpenTextBox refuses it.
            if (TempProperties.Hide == iHide) dochange = false;
            TempProperties.Hide = iHide;
            QuataVelLabelList.Add(localAxisIndex, TempProperties);
            if (controlneedcalc || dochange) CalcViewControlList();
            if (dochange)
            {
                int ControlIndex = CalcControlIndex(localAxisIndex);
                if (ControlIndex >= 0 && ControlIndex < LastControlNumber && InVisible)
                {
                    // A row shows only when the axis is Visible and not Hidden. The entry is read
                    // back from the list because TempProperties was copied into it.
                    bool vis = QuataVelLabelList[localAxisIndex].Visible && !QuataVelLabelList[localAxisIndex].Hide;
                    LPoslabel[ControlIndex].Visible = vis;
                }
            }
        }
        #endregion
        #region Places of Components on the form
        #region LengthChannel
        /// <summary>
        /// Applies the channel-number width to every stored axis and to its row when on screen.
        /// SetChannelIndex calls it with the digit count of ChannelIndex + 1.
        /// </summary>
        private void SetLengthChannel(int iLengthChannel)
        {
            if (LengthChannel != iLengthChannel)
            {
                IEnumerator<KeyValuePair<int, QuataVelLabelProperties>> QuataVelLabelListEnum = QuataVelLabelList.GetEnumerator();
                List<int> ChangeLocalAxisIndex = new List<int>();
                for (int i = 0; i < QuataVelLabelList.Count; i++)
                {
                    if (QuataVelLabelListEnum.MoveNext())
                    {
                        int newLAI = QuataVelLabelListEnum.Current.Value.LocalAxisIndex;
                        ChangeLocalAxisIndex.Add(newLAI);
                    }
                }

                for (int i = 0; i < ChangeLocalAxisIndex.Count; i++)
                {
                    int LocalAxisIndex = ChangeLocalAxisIndex[i];
                    QuataVelLabelProperties TempProperties = new QuataVelLabelProperties();
                    bool controlneedcalc = CheckProperties(LocalAxisIndex, ref TempProperties);
                    TempProperties.LengthChannel = iLengthChannel;
                    QuataVelLabelList.Add(LocalAxisIndex, TempProperties);
                    int ControlIndex = CalcControlIndex(LocalAxisIndex);
                    if (ControlIndex >= 0 && ControlIndex < LastControlNumber && InVisible)
                        LPoslabel[ControlIndex].LengthChannel = iLengthChannel;
                }
                ChangeLocalAxisIndex.Clear();

                LengthChannel = iLengthChannel;
            }
        }
        #endregion
        #region LengthFrac (+ Precision)
        public void SetLengthFrac(int localAxisIndex, int iLengthFrac)
        {
            // A negative axis index only changes the default decimal count given to axes created
            // later; existing entries keep their own.
            if (localAxisIndex < 0)
            {
                LengthFrac = iLengthFrac; ;
            }
            else
            {
                QuataVelLabelProperties TempProperties = new QuataVelLabelProperties();
                bool controlneedcalc = CheckProperties(localAxisIndex, ref TempProperties);
                bool dochange = true;
                if (TempProperties.LengthFrac == iLengthFrac)
                    dochange = false;
                TempProperties.LengthFrac = iLengthFrac;
                QuataVelLabelList.Add(localAxisIndex, TempProperties);
                if (controlneedcalc) CalcViewControlList();
                if (dochange)
                {
                    int ControlIndex = CalcControlIndex(localAxisIndex);
                    if (ControlIndex >= 0 && ControlIndex < LastControlNumber && InVisible)
                    {
                        LPoslabel[ControlIndex].LengthFrac = iLengthFrac;
                        // RefreshAll reruns OnResize as if both width and height had changed, so
                        // the font fit and layout are redone for the new digit count.
                        RefreshAll();
                    }
                }
            }
        } 
        #endregion
        #region SetVisibeDiam
        /// <summary>
        /// A change in either flag counts. Both flags are pushed to the row, and the layout is
        /// refit.
        /// </summary>
        public void SetVisibleDiam(int localAxisIndex, bool bDiam, bool bVisDiam)
        {
            QuataVelLabelProperties TempProperties = new QuataVelLabelProperties();
            bool controlneedcalc = CheckProperties(localAxisIndex, ref TempProperties);
            bool dochange = true;
            if (TempProperties.PropertyDiam == bDiam) dochange = false;
            TempProperties.PropertyDiam = bDiam;
            if (!dochange && TempProperties.VisibleDiam != bVisDiam) dochange = true;
            TempProperties.VisibleDiam = bVisDiam;
            QuataVelLabelList.Add(localAxisIndex, TempProperties);
            if (controlneedcalc) CalcViewControlList();
            if (dochange)
            {
                int ControlIndex = CalcControlIndex(localAxisIndex);
                if (ControlIndex >= 0 && ControlIndex < LastControlNumber && InVisible)
                {
                    LPoslabel[ControlIndex].VisibleDiam = bVisDiam;
                    LPoslabel[ControlIndex].PropertyDiam = bDiam;
                    RefreshAll();
                }
            }
        }
        #endregion
        #region LengthReal (+ MaxPosValue)
        /// <summary>
        /// Control-wide default digit count for the integer part, given to new axes by
        /// DefaultProperty.
        /// </summary>
        private int LengthReal = 6;
        public void SetLengthReal(int localAxisIndex, int iLengthReal)
        {
            // The control-wide LengthReal is overwritten too, so it becomes the default for axes
            // created later. The test lets the call through for an unknown axis even when the
            // value matches the default.
            if (LengthReal != iLengthReal || !QuataVelLabelList.ContainsKey(localAxisIndex) || QuataVelLabelList[localAxisIndex].LengthReal != iLengthReal)
            {
                LengthReal = iLengthReal;
                QuataVelLabelProperties TempProperties = new QuataVelLabelProperties();
                bool controlneedcalc = CheckProperties(localAxisIndex, ref TempProperties);
                bool dochange = true;
                if (TempProperties.LengthReal == iLengthReal)
                    dochange = false;
                TempProperties.LengthReal = iLengthReal;
                QuataVelLabelList.Add(localAxisIndex, TempProperties);
                if (controlneedcalc) CalcViewControlList();
                if (dochange)
                {
                    int ControlIndex = CalcControlIndex(localAxisIndex);
                    if (ControlIndex >= 0 && ControlIndex < LastControlNumber && InVisible)
                    {
                        LPoslabel[ControlIndex].LengthReal = iLengthReal;
                        RefreshAll();
                    }
                }
            }
        } 
        #endregion
        #region SetLinear
        /// <summary>
        /// Always pushes the setting to a row on screen, as PropertyRotary = !Linear, whether or
        /// not it changed.
        /// </summary>
        public void SetLinear(int localAxisIndex, bool iLinear)
        {
            QuataVelLabelProperties TempProperties = new QuataVelLabelProperties();
            bool controlneedcalc = CheckProperties(localAxisIndex, ref TempProperties);
            TempProperties.Linear = iLinear;
            QuataVelLabelList.Add(localAxisIndex, TempProperties);
            if (controlneedcalc) CalcViewControlList();
            int ControlIndex = CalcControlIndex(localAxisIndex);
            if (ControlIndex >= 0 && ControlIndex < LastControlNumber && InVisible)
                LPoslabel[ControlIndex].PropertyRotary = !iLinear;
        } 
        #endregion
        #region SetLocalAxisIndex
        /// <summary>
        /// Creates the entry with defaults if needed. CheckProperties already tags a new entry with
        /// the key, so setting LocalAxisIndex again keeps the property equal to the key.
        /// </summary>
        public void SetLocalAxisIndex(int localAxisIndex)
        {
            QuataVelLabelProperties TempProperties = new QuataVelLabelProperties();
            bool controlneedcalc = CheckProperties(localAxisIndex, ref TempProperties);
            TempProperties.LocalAxisIndex = localAxisIndex;
            QuataVelLabelList.Add(localAxisIndex, TempProperties);
            if (controlneedcalc) CalcViewControlList();
            int ControlIndex = CalcControlIndex(localAxisIndex);
            if (ControlIndex >= 0 && ControlIndex < LastControlNumber && InVisible)
                LPoslabel[ControlIndex].LocalAxisIndex = localAxisIndex;
        }
        #endregion
        #region SetPropertyAny
        /// <summary>
        /// Stores the flag and, if it changed, pushes it to the axis's row when on screen.
        /// </summary>
        public void SetPropertyAny(int localAxisIndex, bool iPropertyAny)
        {
            QuataVelLabelProperties TempProperties = new QuataVelLabelProperties();
            bool controlneedcalc = CheckProperties(localAxisIndex, ref TempProperties);
            bool dochange = true;
            if (TempProperties.PropertyAny == iPropertyAny)
                dochange = false;
            TempProperties.PropertyAny = iPropertyAny;
            QuataVelLabelList.Add(localAxisIndex, TempProperties);
            if (controlneedcalc) CalcViewControlList();
            if (dochange)
            {
                int ControlIndex = CalcControlIndex(localAxisIndex);
                if (ControlIndex >= 0 && ControlIndex < LastControlNumber && InVisible)
                {
                    LPoslabel[ControlIndex].PropertyAny = iPropertyAny;
                }
            }
        } 
        #endregion
        #region SetPropertyBraked
        /// <summary>
        /// Same pattern as SetPropertyAny, for the byte value PropertyBraked.
        /// </summary>
        public void SetPropertyBraked(int localAxisIndex, Byte iPropertyBraked)
        {
            QuataVelLabelProperties TempProperties = new QuataVelLabelProperties();
            bool controlneedcalc = CheckProperties(localAxisIndex, ref TempProperties);
            bool dochange = true;
            if (TempProperties.PropertyBraked == iPropertyBraked)
                dochange = false;
            TempProperties.PropertyBraked = iPropertyBraked;
            QuataVelLabelList.Add(localAxisIndex, TempProperties);
            if (controlneedcalc) CalcViewControlList();
            if (dochange)
            {
                int ControlIndex = CalcControlIndex(localAxisIndex);
                if (ControlIndex >= 0 && ControlIndex < LastControlNumber && InVisible)
                {
                    LPoslabel[ControlIndex].PropertyBraked = iPropertyBraked;
                }
            }
        } 
        #endregion
        #region SetPropertyNoloop
        /// <summary>
        /// Same pattern as SetPropertyAny, for PropertyNoloop.
        /// </summary>
        public void SetPropertyNoloop(int localAxisIndex, bool iPropertyNoloop)
        {
            QuataVelLabelProperties TempProperties = new QuataVelLabelProperties();
            bool controlneedcalc = CheckProperties(localAxisIndex, ref TempProperties);
            bool dochange = true;
            if (TempProperties.PropertyNoloop == iPropertyNoloop)
                dochange = false;
            TempProperties.PropertyNoloop = iPropertyNoloop;
            QuataVelLabelList.Add(localAxisIndex, TempProperties);
            if (controlneedcalc) CalcViewControlList();
            if (dochange)
            {
                int ControlIndex = CalcControlIndex(localAxisIndex);
                if (ControlIndex >= 0 && ControlIndex < LastControlNumber && InVisible)
                {
                    LPoslabel[ControlIndex].PropertyNoloop = iPropertyNoloop;
                }
            }
        } 
        #endregion
        #region SetPropertyRefOK
        /// <summary>
        /// Same pattern as SetPropertyAny, for PropertyRefOK.
        /// </summary>
        public void SetPropertyRefOK(int localAxisIndex, bool iPropertyRefOK)
        {
            QuataVelLabelProperties TempProperties = new QuataVelLabelProperties();
            bool controlneedcalc = CheckProperties(localAxisIndex, ref TempProperties);
            bool dochange = true;
            if (TempProperties.PropertyRefOK == iPropertyRefOK)
                dochange = false;
            TempProperties.PropertyRefOK = iPropertyRefOK;
            QuataVelLabelList.Add(localAxisIndex, TempProperties);
            if (controlneedcalc) CalcViewControlList();
            if (dochange)
            {
                int ControlIndex = CalcControlIndex(localAxisIndex);
                if (ControlIndex >= 0 && ControlIndex < LastControlNumber && InVisible)
                {
                    LPoslabel[ControlIndex].PropertyRefOK = iPropertyRefOK;
                }
            }
        } 
        #endregion
        #region SetSignEnabled
        /// <summary>
        /// Same pattern, but a visible change also refits the layout, since the row's width needs
        /// depend on the sign column.
        /// </summary>
        public void SetSignEnabled(int localAxisIndex, bool iSignEnabled)
        {
            QuataVelLabelProperties TempProperties = new QuataVelLabelProperties();
            bool controlneedcalc = CheckProperties(localAxisIndex, ref TempProperties);
            bool dochange = true;
            if (TempProperties.SignEnabled == iSignEnabled)
                dochange = false;
            TempProperties.SignEnabled = iSignEnabled;
            QuataVelLabelList.Add(localAxisIndex, TempProperties);
            if (controlneedcalc) CalcViewControlList();
            if (dochange)
            {
                int ControlIndex = CalcControlIndex(localAxisIndex);
                if (ControlIndex >= 0 && ControlIndex < LastControlNumber && InVisible)
                {
                    LPoslabel[ControlIndex].SignEnabled = iSignEnabled;
                    RefreshAll();
                }
            }
        } 
        #endregion
        #region SetTextAxis (+ WidthChar, WidthPixel, VisibleAxisName)
        public void SetTextAxis(int localAxisIndex, String iTextAxis)
        {
            // A null name is stored as an empty string.
            if (iTextAxis == null) iTextAxis = "";
            QuataVelLabelProperties TempProperties = new QuataVelLabelProperties();
            bool controlneedcalc = CheckProperties(localAxisIndex, ref TempProperties);
            bool dochange = true;
            if (TempProperties.TextAxis == iTextAxis)
                dochange = false;
            TempProperties.TextAxis = iTextAxis;
            QuataVelLabelList.Add(localAxisIndex, TempProperties);
            // A new axis goes through CalcViewControlList, which remeasures all names itself. A
            // changed name of a known axis updates its row and remeasures the widest name here. In
            // both cases the layout is refit only while the control is marked visible.
            if (controlneedcalc)
            {
                CalcViewControlList();
                if (InVisible) RefreshAll();
            }
            else if (dochange)
            {
                int ControlIndex = CalcControlIndex(localAxisIndex);
                if (ControlIndex >= 0 && ControlIndex < LastControlNumber && InVisible)
                    LPoslabel[ControlIndex].TextAxis = iTextAxis;
                int[] widthChars = CalcWidthFullAxisName(this.Font.Size, true);
                SetWidthPixelChar(widthChars[0], widthChars[1], true);
                if (InVisible) RefreshAll();
            }
        }
        #endregion
        #region SetTextBoxWriteEnable
        /// <summary>
        /// Any call, true or false, sets TextBoxEnabled, so the axis can then be opened by
        /// double-click; false opens it read-only. If the box is already open on this axis, the
        /// write flag takes effect at once.
        /// </summary>
        public void SetTextBoxWriteEnable(int localAxisIndex, bool iTextBoxWriteEnable)
        {
            QuataVelLabelProperties TempProperties = new QuataVelLabelProperties();
            bool controlneedcalc = CheckProperties(localAxisIndex, ref TempProperties);
            TempProperties.TextBoxEnabled = true;
            TempProperties.TextBoxWriteEnabled = iTextBoxWriteEnable;
            QuataVelLabelList.Add(localAxisIndex, TempProperties);
            if (controlneedcalc) CalcViewControlList();
            if (TextBoxProperties.Visible && TextBoxProperties.LocalAxisIndex == localAxisIndex)
            {
                this.WriteEnable = iTextBoxWriteEnable;
            }
        }
        public bool GetTextBoxWriteEnable(int localAxisIndex)
        {
            // False for an axis that has never been stored.
            return QuataVelLabelList.ContainsKey(localAxisIndex) && QuataVelLabelList[localAxisIndex].TextBoxWriteEnabled;
        }

        #region CheckTextboxBounds
        /// <summary>
        /// Places the edit box over the row that now shows the remembered axis, restoring its text
        /// and selection. If that axis is not on screen, CloseTextBox(true) hides the box but keeps
        /// TextBoxProperties.Visible for a later scroll. Does nothing when no box is open, and
        /// returns false only if an exception was caught.
        /// </summary>
        public bool CheckTextboxBounds()
        {
            bool funcRes = false;
            try
            {
                if (TextBoxProperties.Visible)
                {
                    bool textboxNeeded = false;
                    for (int i = 0; i < LastControlNumber; i++)
                    {
                        if (LPoslabel[i].LocalAxisIndex == TextBoxProperties.LocalAxisIndex)
                        {
                            // EventTextBoxOpened(false) is raised first. The box is built lazily
                            // with the same handlers as in QuataVelControl_DoubleClick.
                            EventTextBoxOpenedFire(false);
                            if (textBox1 == null)
                            {
                                textBox1 = new NumericTextBox();
                                textBox1.VisibleIncrement = true;
                                textBox1.TextAlign = HorizontalAlignment.Right;
                                textBox1.KeyDown += new KeyEventHandler(textBox1_KeyDown);
                                textBox1.KeyUp += new KeyEventHandler(textBox1_KeyUp);
                                textBox1.BorderStyle = BorderStyle.None;
                                textBox1.KeyPress += new KeyPressEventHandler(textBox1_KeyPress);
                                textBox1.LostFocus += textBox1_LostFocus;
                                textBox1.Leave += textBox1_Leave;
                                textBox1.Enter += textBox1_Enter;
                                textBox1.EventSendCalc += textBox1_EventSendCalc;
                            }
                            textBox1.SuspendLayout();
                            // EventOpenTextBox fires before WriteEnable is read, so a handler that
                            // calls SetTextBoxWriteEnable for this axis changes the mode of the
                            // box being opened.
                            EventOpenTextBoxFire(LPoslabel[i].LocalAxisIndex);
                            WriteEnable = QuataVelLabelList[LPoslabel[i].LocalAxisIndex].TextBoxWriteEnabled;
                            textBox1.Font = LPoslabel[i].Font;
                            textBox1.Bounds = LPoslabel[i].TextBoxBounds;
                            if (!this.Controls.Contains(textBox1)) this.Controls.Add(textBox1);
                            textBox1.Visible = true;
                            textBox1.BringToFront();
                            textBox1.Text = TextBoxProperties.EditBoxText;
                            textBox1.SelectionStart = TextBoxProperties.SelectionStart;
                            textBox1.SelectionLength = TextBoxProperties.SelectionLength;
                            textBox1.ResumeLayout();
                            // SetTextBoxProperties works out the row and axis again from the box's
                            // new Top.
                            SetTextBoxProperties();
                            textboxNeeded = true;
                            break;
                        }
                    }
                    if (!textboxNeeded)
                    {
                        CloseTextBox(true);
                    }
                }
                funcRes = true;
            }
            catch (Exception e)
            {
                string strError = e.Message;
            }
            return funcRes;
        }
        #endregion
        #endregion
        #region SetTextChannel (+ LengthChannel)
        /// <summary>
        /// Stores the channel text and, if it changed and the axis is on screen, updates the row
        /// and refits the layout.
        /// </summary>
        public void SetTextChannel(int localAxisIndex, String iTextChannel)
        {
            QuataVelLabelProperties TempProperties = new QuataVelLabelProperties();
            bool controlneedcalc = CheckProperties(localAxisIndex, ref TempProperties);
            bool dochange = true;
            if (TempProperties.TextChannel == iTextChannel)
                dochange = false;
            TempProperties.TextChannel = iTextChannel;
            QuataVelLabelList.Add(localAxisIndex, TempProperties);
            if (controlneedcalc) CalcViewControlList();
            if (dochange)
            {
                int ControlIndex = CalcControlIndex(localAxisIndex);
                if (ControlIndex >= 0 && ControlIndex < LastControlNumber && InVisible)
                {
                    LPoslabel[ControlIndex].TextChannel = iTextChannel;
                    RefreshAll();
                }
            }
        }
        #endregion
        #region TextFont
        public void SetTextFont(Font iTextFont)
        {
            // Ignored while automatic sizing is on, because CalcFontSize sets the font then.
            // Otherwise only a change of name or size is applied; style is not compared.
            if (!CalcFontEnabled)
            {
                if (this.Font.Name != iTextFont.Name || this.Font.Size != iTextFont.Size)
                {
                    this.Font = iTextFont;
                    CalcVScroll();
                }
            }
        }
        #endregion
        #region SetTextUnit
        /// <summary>
        /// Stores the unit text and, if it changed and the axis is on screen, updates the row and
        /// refits the layout.
        /// </summary>
        public void SetTextUnit(int localAxisIndex, String iTextUnit)
        {
            QuataVelLabelProperties TempProperties = new QuataVelLabelProperties();
            bool controlneedcalc = CheckProperties(localAxisIndex, ref TempProperties);
            bool dochange = true;
            if (TempProperties.TextUnit == iTextUnit)
                dochange = false;
            TempProperties.TextUnit = iTextUnit;
            QuataVelLabelList.Add(localAxisIndex, TempProperties);
            if (controlneedcalc) CalcViewControlList();
            if (dochange)
            {
                int ControlIndex = CalcControlIndex(localAxisIndex);
                if (ControlIndex >= 0 && ControlIndex < LastControlNumber && InVisible)
                {
                    LPoslabel[ControlIndex].TextUnit = iTextUnit;
                    RefreshAll();
                }
            }
        }
        #endregion
        #endregion
        #region Value
        /// <summary>
        /// Reads from the row label. It returns false, leaving iValue unchanged, for an axis that
        /// is unknown, scrolled out of view, or while the control is marked invisible.
        /// </summary>
        public bool GetValue(int localAxisIndex, ref double iValue)
        {
            int ControlIndex = CalcControlIndex(localAxisIndex);
            if (ControlIndex >= 0 && ControlIndex < LastControlNumber && InVisible)
            {
                iValue = LPoslabel[ControlIndex].Value;
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Stores the live value and shows it on the axis's row when on screen.
        /// </summary>
        public void SetValue(int localAxisIndex, double iValue)
        {
            QuataVelLabelProperties TempProperties = new QuataVelLabelProperties();
            bool controlneedcalc = CheckProperties(localAxisIndex, ref TempProperties);
            bool dochange = true;
            if (TempProperties.Value == iValue)
                dochange = false;
            TempProperties.Value = iValue;
            QuataVelLabelList.Add(localAxisIndex, TempProperties);
            if (controlneedcalc) CalcViewControlList();
            if (dochange)
            {
                int ControlIndex = CalcControlIndex(localAxisIndex);
                if (ControlIndex >= 0 && ControlIndex < LastControlNumber && InVisible)
                {
                    LPoslabel[ControlIndex].Value = iValue;
                    // The open edit box follows the live value only when it sits on this axis's
                    // row, has not been edited, and the user has not typed (stopRefresh).
                    if (this.Controls.Contains(textBox1) && !TextBoxProperties.Edited && textBox1.Visible)
                    {
                        if (textBox1.Top == LPoslabel[ControlIndex].TextBoxLocation.Y && !stopRefresh)
                        {
                            // Formats with the row's decimal count and replaces ',' with '.'. For
                            // example, LengthFrac 3 and 12.3456 give "12.346". The text is
                            // rewritten and selected only when it differs.
                            string valueText = string.Format("{0:F" + LPoslabel[ControlIndex].LengthFrac.ToString() + "}", LPoslabel[ControlIndex].Value).Replace(",", ".");
                            if (textBox1.Text != valueText)
                            {
                                textBox1.Text = valueText;
                                textBox1.SelectAll();
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #region SetHValue
        public void SetHValue(int localAxisIndex, int iCellNr, double dValue, bool setvis)
        {
            QuataVelLabelProperties TempProperties = new QuataVelLabelProperties();
            bool controlneedcalc = CheckProperties(localAxisIndex, ref TempProperties);
            // With setvis false, both the cell number and the value are stored as 0.
            if (!setvis)
            {
                dValue = 0;
                iCellNr = 0;
            }
            bool dochange = true;
            if (TempProperties.HValueNr == iCellNr && TempProperties.HValue == dValue)
                dochange = false;
            TempProperties.HValueNr = iCellNr;
            TempProperties.HValue = dValue;
            QuataVelLabelList.Add(localAxisIndex, TempProperties);
            if (controlneedcalc) CalcViewControlList();
            if (dochange)
            {
                int ControlIndex = CalcControlIndex(localAxisIndex);
                if (ControlIndex >= 0 && ControlIndex < LastControlNumber && InVisible)
                {
                    LPoslabel[ControlIndex].ValueHcorrNr = iCellNr;
                    LPoslabel[ControlIndex].ValueHCorr = dValue;
                }
            }
        }
        #endregion
        #region Visible
        /// <summary>
        /// Gets Visible property for specific axis
        /// </summary>
        /// <param name="localAxisIndex"></param>
        public bool GetControlVisible(int localAxisIndex)
        {
            // False for an axis that has never been stored.
            return QuataVelLabelList.ContainsKey(localAxisIndex) && QuataVelLabelList[localAxisIndex].Visible;
        }

        /// <summary>
        /// Visible false drops the axis from ViewControlList, so the axes below it move up a row;
        /// compare SetHide, which keeps the place.
        /// </summary>
        public void SetControlVisible(int localAxisIndex, bool iVisible)
        {
            QuataVelLabelProperties TempProperties = new QuataVelLabelProperties();
            bool controlneedcalc = CheckProperties(localAxisIndex, ref TempProperties);
            bool dochange = true;
            if (TempProperties.Visible == iVisible) dochange = false;
            TempProperties.Visible = iVisible;
            QuataVelLabelList.Add(localAxisIndex, TempProperties);
            if (controlneedcalc || dochange) CalcViewControlList();
            if (dochange)
            {
                int ControlIndex = CalcControlIndex(localAxisIndex);
                if (ControlIndex >= 0 && ControlIndex < LastControlNumber && InVisible)
                {
                    bool vis = QuataVelLabelList[localAxisIndex].Visible && !QuataVelLabelList[localAxisIndex].Hide;
                    LPoslabel[ControlIndex].Visible = vis;
                }
            }
        }
        #endregion
        #region WidthPixelChar (+ WidthFullAxisName)
        /// <summary>
        /// Last pixel width of the widest axis name passed to SetWidthPixelChar.
        /// </summary>
        private int WidthPixel = 1;
        /// <summary>
        /// Writes the name width in characters into every entry and into its row when on screen,
        /// using the same collect-then-update pattern as SetEnabledGraph.
        /// </summary>
        private void SetLengthAxisName(int iLengthAxisName)
        {
            IEnumerator<KeyValuePair<int, QuataVelLabelProperties>> QuataVelLabelListEnum = QuataVelLabelList.GetEnumerator();
            List<int> ChangeLocalAxisIndex = new List<int>();
            for (int i = 0; i < QuataVelLabelList.Count; i++)
            {
                if (QuataVelLabelListEnum.MoveNext())
                {
                    int newLAI = QuataVelLabelListEnum.Current.Value.LocalAxisIndex;
                    ChangeLocalAxisIndex.Add(newLAI);
                }
            }

            for (int i = 0; i < ChangeLocalAxisIndex.Count; i++)
            {
                int LocalAxisIndex = ChangeLocalAxisIndex[i];
                QuataVelLabelProperties TempProperties = new QuataVelLabelProperties();
                bool controlneedcalc = CheckProperties(LocalAxisIndex, ref TempProperties);
                TempProperties.LengthAxisName = iLengthAxisName;
                QuataVelLabelList.Add(LocalAxisIndex, TempProperties);
                int ControlIndex = CalcControlIndex(LocalAxisIndex);
                if (ControlIndex >= 0 && ControlIndex < LastControlNumber && InVisible)
                    LPoslabel[ControlIndex].LengthAxisName = iLengthAxisName;
            }
            ChangeLocalAxisIndex.Clear();
        }

        /// <summary>
        /// Bildschirmbreite für den Achsnamen
        /// </summary>
        /// <param name="iWidthFullAxisName"></param>
        private void SetWidthFullAxisName(int iWidthFullAxisName)
        {
            IEnumerator<KeyValuePair<int, QuataVelLabelProperties>> QuataVelLabelListEnum = QuataVelLabelList.GetEnumerator();
            List<int> ChangeLocalAxisIndex = new List<int>();
            for (int i = 0; i < QuataVelLabelList.Count; i++)
            {
                if (QuataVelLabelListEnum.MoveNext())
                {
                    int newLAI = QuataVelLabelListEnum.Current.Value.LocalAxisIndex;
                    ChangeLocalAxisIndex.Add(newLAI);
                }
            }

            for (int i = 0; i < ChangeLocalAxisIndex.Count; i++)
            {
                int LocalAxisIndex = ChangeLocalAxisIndex[i];
                QuataVelLabelProperties TempProperties = new QuataVelLabelProperties();
                bool controlneedcalc = CheckProperties(LocalAxisIndex, ref TempProperties);

                // Entries are added back unchanged; the only visible effect is a Refresh of each
                // on-screen row.
                QuataVelLabelList.Add(LocalAxisIndex, TempProperties);
                int ControlIndex = CalcControlIndex(LocalAxisIndex);
                if (ControlIndex >= 0 && ControlIndex < LastControlNumber && InVisible)
                {
                    LPoslabel[ControlIndex].Refresh();
                }
            }
            ChangeLocalAxisIndex.Clear();
        }
        #endregion
        #region Private Variables

        /// <summary>
        /// Mirror of SetVisible. While it is false, setters only store into QuataVelLabelList and
        /// skip the rows, GetValue returns false and VScrollValue ignores writes.
        /// </summary>
        private bool InVisible = true;

        /// <summary>
        /// When false, CalcVScroll no longer recounts rows from the height. SetControlNumber turns
        /// it off.
        /// </summary>
        private bool CalcControlNumberEnable = true;
        /// <summary>
        /// When false, SetControlLocation does nothing. SetControlLocationList turns it off so
        /// external row positions are kept.
        /// </summary>
        private bool CalcControlLocationEnable = true;
        /// <summary>
        /// Whether rows show the channel number ChannelIndex + 1. Config.PosCHannelIndexHidden
        /// forces it off in SetChannelIndex.
        /// </summary>
        private bool TextChannelEnable = true;

        /// <summary>
        /// Default decimal count for new axes, set by SetLengthFrac with a negative axis index.
        /// </summary>
        private int LengthFrac = 3;


        /// <summary>
        /// While true, width changes refit the font in CalcFontSize and SetTextFont is ignored.
        /// </summary>
        private bool CalcFontEnabled = true;

        /// <summary>
        /// Last width and height seen by OnResize. RefreshAll resets it to 1×1 so the next OnResize
        /// treats both as changed.
        /// </summary>
        private Size ControlSize = new Size(1, 1);
        /// <summary>
        /// -1 by default, which gives the channel text "0" with width 1.
        /// </summary>
        private int ChannelIndex = -1;
        /// <summary>
        /// Usable width divided by font size from the last fit. The next CalcFontSize starts from
        /// width / FontRatio; for example, 330 px / 11 gives 30 pt.
        /// </summary>
        private float FontRatio = 11;

        /// <summary>
        /// Local axis indices of the Visible axes in ascending order, rebuilt by
        /// CalcViewControlList. An axis's list position minus the scroll value is its row.
        /// </summary>
        private List<int> ViewControlList = new List<int>();
        /// <summary>
        /// Centre Y of each row from SetControlLocation, reported through EventChangeLocation.
        /// </summary>
        private List<int> locations = new List<int>();
        /// <summary>
        /// Y of the separator above each row. OnPaint draws these when MiddleBorder is set, and
        /// GetMiddleLineList returns the list.
        /// </summary>
        private List<int> locationsMiddle = new List<int>();
        #endregion
        #region Private Methodes

        /// <summary>
        /// Row index of an axis: its position in ViewControlList minus the scroll value. Example:
        /// list [0, 2, 3, 5], scroll 1, axis 3 gives 2 - 1 = 1. An axis missing from the list gives
        /// -1 - scroll, which is always negative. Rows above the window are negative and rows below
        /// are at least LastControlNumber, so callers check both ends.
        /// </summary>
        private int CalcControlIndex(int localAxisIndex)
        {
            int ControlIndex = -1;
            for (int i = 0; i < ViewControlList.Count; i++)
            {
                if (ViewControlList[i] == localAxisIndex)
                {
                    ControlIndex = i;
                    break;
                }
            }
            ControlIndex -= vScroll.Value;
            return ControlIndex;
        }
        #region CheckProperties
        /// <summary>
        /// Returns the existing entry and removes it from the list, or a fresh DefaultProperty
        /// tagged with the key. Every caller must add TempProperties back under the same key, or
        /// the axis is lost. The result is true only for an axis seen for the first time.
        /// </summary>
        private bool CheckProperties(int localAxisIndex, ref QuataVelLabelProperties TempProperties)
        {
            bool newctrl = false;
            if (QuataVelLabelList.ContainsKey(localAxisIndex))
            {
                TempProperties = QuataVelLabelList[localAxisIndex];
                QuataVelLabelList.Remove(localAxisIndex);
            }
            else
            {
                TempProperties = DefaultProperty();
                TempProperties.LocalAxisIndex = localAxisIndex;
                newctrl = true;
            }
            return newctrl;
        }
        #endregion
        #region AddNewControl
        /// <summary>
        /// Creates the label for a slot on first use and routes its input events through this
        /// control; a reused slot only gets a fresh font. Row 0 must exist before any other, since
        /// sizes and rectCurrent come from LPoslabel[0]. The ControlNumber setter adds slots in
        /// ascending order, which keeps that true.
        /// </summary>
        private void AddNewControl(int LocalControlIndex)
        {
            float currentFontSize = 1;
            if (LPoslabel[LocalControlIndex] == null)
            {
                QuataVelLabel NewPosLabel = new QuataVelLabel();
                LPoslabel[LocalControlIndex] = NewPosLabel;
                NewPosLabel.SuspendLayout();
                NewPosLabel.GotFocus += LPoslabels_GotFocus;
                NewPosLabel.DoubleClick += QuataVelControl_DoubleClick;
                NewPosLabel.Click += new EventHandler(QuataVelControl_Click);
                NewPosLabel.KeyDown += new KeyEventHandler(QuataVelControl_KeyDown);
                NewPosLabel.KeyUp += new KeyEventHandler(QuataVelControl_KeyUp);
                NewPosLabel.MouseDown += new MouseEventHandler(QuataVelControl_MouseDown);
                NewPosLabel.MouseMove += new MouseEventHandler(QuataVelControl_MouseMove);
                NewPosLabel.MouseUp += new MouseEventHandler(QuataVelControl_MouseUp);
                NewPosLabel.EventChangeMachPos += QuataVelLabel_EventChangeMachPos;
                NewPosLabel.BackColor = this.BackColor;
                NewPosLabel.ForeColor = this.ForeColor;
                NewPosLabel.Font = new Font(this.Font.Name, this.Font.Size, boldNormalstyle);
                // New rows copy the machine state only after SetMachineNoEmg has run with limits
                // shown.
                if (machineSetOnOff) NewPosLabel.ChangeMachPosByMouse = !machineOn;
                if (TextChannelEnable)
                {
                    // The channel text is ChannelIndex + 1 and its width is the digit count; for
                    // example, index 9 gives "10" with width 2.
                    NewPosLabel.LengthChannel = (ChannelIndex + 1).ToString().Length;
                    NewPosLabel.TextChannel = (ChannelIndex + 1).ToString();
                }
                else
                {
                    NewPosLabel.LengthChannel = 0;
                    NewPosLabel.TextChannel = "";
                }
                NewPosLabel.ResumeLayout();
            }
            else
            {
                LPoslabel[LocalControlIndex].Font = new Font(this.Font.Name, this.Font.Size, boldNormalstyle);
            }
            QuataVelLabel PosLabel = LPoslabel[LocalControlIndex];
            PosLabel.VisibleRealValue = bVisibleRealValue;
            PosLabel.VisibleRealValueWithoutClick = bVisibleRealValue;
            PosLabel.VisibleLimit = VisibleLimit;
            // While ClearControls holds the control (SenderIndex not 0), new rows are prepared but
            // not added to Controls; DrawControls adds them later.
            if (SenderIndex == 0 && !this.Controls.Contains(PosLabel)) this.Controls.Add(PosLabel);
            PosLabel.EnabledGraph = EnabledGraph;
            PosLabel.CommonEnabled = EnabledCommon;
            SetControlFont(LocalControlIndex);
            int currentHeight = 20;
            // Every row is as wide as the client area minus the scroll bar space and as high as
            // row 0.
            PosLabel.Size = new Size(this.ClientSize.Width - Scrollwidth, LPoslabel[0].FullHeight);
            // Before ViewControlList covers this slot, the slot index itself is used as the axis
            // key.
            if (ViewControlList != null && ViewControlList.Count > LocalControlIndex)
                SetLposLabelproperties(PosLabel, ViewControlList[LocalControlIndex]);
            else
                SetLposLabelproperties(PosLabel, LocalControlIndex);

            // rectCurrent runs from row 0's limit start to the right edge of its text box: width =
            // TextBoxSize.Width + TextBoxBounds.Left - LimitStartLoc. Its height is 0.3 of the row
            // height, capped at 25; for example, 60 px gives 18 and 100 px gives 25.
            rectCurrent.Location = new Point(LPoslabel[0].LimitStartLoc, 0);
            rectCurrent.Size = LPoslabel[0].TextBoxSize;
            rectCurrent.Width += LPoslabel[0].TextBoxBounds.Left - rectCurrent.Left;
            if (LPoslabel.Length > 0 && LPoslabel[0] != null) currentHeight = (int)(LPoslabel[0].FullHeight * dscale);
            if (currentHeight > maxCurrentHeight) currentHeight = maxCurrentHeight;
            rectCurrent.Height = currentHeight;

            // Displays are created only for slots filled while CurrentControlNeeded is true. Their
            // mouse, key and focus events go through this control like the labels'.
            if (this.dB_DisplayCtrl[LocalControlIndex] == null && CurrentControlNeeded)
            {
                this.dB_DisplayCtrl[LocalControlIndex] = new dB_DisplayCtrl();
                this.dB_DisplayCtrl[LocalControlIndex].SuspendLayout();
                this.dB_DisplayCtrl[LocalControlIndex].GotFocus += LPoslabels_GotFocus;
                this.dB_DisplayCtrl[LocalControlIndex].KeyDown += new KeyEventHandler(QuataVelControl_KeyDown);
                this.dB_DisplayCtrl[LocalControlIndex].KeyUp += new KeyEventHandler(QuataVelControl_KeyUp);
                this.dB_DisplayCtrl[LocalControlIndex].MouseDown += new MouseEventHandler(QuataVelControl_MouseDown);
                this.dB_DisplayCtrl[LocalControlIndex].MouseMove += new MouseEventHandler(QuataVelControl_MouseMove);
                this.dB_DisplayCtrl[LocalControlIndex].MouseUp += new MouseEventHandler(QuataVelControl_MouseUp);
                this.dB_DisplayCtrl[LocalControlIndex].BackColor = this.BackColor;
                this.dB_DisplayCtrl[LocalControlIndex].ForeColor = this.ForeColor;
                this.dB_DisplayCtrl[LocalControlIndex].Transparent = !Config.GetDebug;
                this.dB_DisplayCtrl[LocalControlIndex].ShowMaxValue = true;
                // The display font is 0.3 of the control font, kept between 1 and 16 pt; for
                // example, 24 pt gives 7.2 pt.
                currentFontSize = (float)(this.Font.Size * dscale);
                if (currentFontSize < 1) currentFontSize = 1;
                if (currentFontSize > (maxCurrentHeight * 2 / 3)) currentFontSize = (maxCurrentHeight * 2 / 3);
                this.dB_DisplayCtrl[LocalControlIndex].Font = new Font(this.Font.Name, currentFontSize, boldNormalstyle);
                // MaxValueReal decides how later values are applied. A nonzero value (200) makes
                // SetCurrentValue and SetdB_DisplayCtrlProperties set PositionReal; 0 makes them
                // set Position.
                if (Config.EnabledDebugger)
                {
                    this.dB_DisplayCtrl[LocalControlIndex].EnableChangeValue = !Config.GetPlatformCE;
                    if (!Config.GetPlatformCE) this.dB_DisplayCtrl[LocalControlIndex].MaxValueReal = 200;
                    this.dB_DisplayCtrl[LocalControlIndex].AlignmentHValue = CurrentValueAlignH;
                }
                else if (CurrentValueShow)
                {
                    this.dB_DisplayCtrl[LocalControlIndex].MaxValueReal = 200;
                    this.dB_DisplayCtrl[LocalControlIndex].AlignmentValue = VerticalAlignment.Top;
                    this.dB_DisplayCtrl[LocalControlIndex].AlignmentHValue = CurrentValueAlignH;
                    this.dB_DisplayCtrl[LocalControlIndex].VisibleValueBorder = CurrentValueBorder;
                }
                else
                {
                    this.dB_DisplayCtrl[LocalControlIndex].MaxValueReal = 0;
                }
                this.dB_DisplayCtrl[LocalControlIndex].Size = rectCurrent.Size;
                this.dB_DisplayCtrl[LocalControlIndex].ResumeLayout();
            }

            // Applies to new and reused displays alike. A display joins Controls only when
            // displays are enabled and no sender holds the control.
            currentFontSize = (float)(this.Font.Size * dscale);
            if (currentFontSize < 0.9) currentFontSize = 1;
            if (currentFontSize > (maxCurrentHeight * 2 / 3)) currentFontSize = (maxCurrentHeight * 2 / 3);
            if (this.dB_DisplayCtrl[LocalControlIndex] != null)
            {
                this.dB_DisplayCtrl[LocalControlIndex].SuspendLayout();
                this.dB_DisplayCtrl[LocalControlIndex].Font = new Font(this.Font.Name, currentFontSize, boldNormalstyle);
                this.dB_DisplayCtrl[LocalControlIndex].Size = rectCurrent.Size;
                this.dB_DisplayCtrl[LocalControlIndex].ResumeLayout();
                if (SenderIndex == 0 && !this.Controls.Contains(this.dB_DisplayCtrl[LocalControlIndex]) && CurrentControlEnable)
                    this.Controls.Add(this.dB_DisplayCtrl[LocalControlIndex]);
            }
            SetdB_DisplayCtrlProperties(LocalControlIndex);
        }
        #endregion
        #region SetCurrentControlEnable
        /// <summary>
        /// Adds or removes the displays of the rows in use, then reruns CalcVScroll, since reserved
        /// space changes how many rows fit. Enabling also reserves the space; disabling leaves the
        /// space setting as it was.
        /// </summary>
        public void SetCurrentControlEnable(bool iCurrentControlEnable)
        {
            if (iCurrentControlEnable != CurrentControlEnable)
            {
                CurrentControlEnable = iCurrentControlEnable;

                for (int i = 0; i < LastControlNumber; i++)
                {
                    if (CurrentControlEnable)
                    {
                        if (!this.Controls.Contains(this.dB_DisplayCtrl[i]))
                            this.Controls.Add(this.dB_DisplayCtrl[i]);
                    }
                    else if (this.Controls.Contains(this.dB_DisplayCtrl[i]))
                    {
                        this.Controls.Remove(this.dB_DisplayCtrl[i]);
                    }
                }
                if (iCurrentControlEnable) CurrentControlSpaceEnable = CurrentControlEnable;
                CalcVScroll();
            }
        }
        #endregion
        #region SetCurrentControlSpaceEnable
        /// <summary>
        /// Changes only the reserved space; CalcVScroll then recounts and repositions the rows.
        /// </summary>
        public void SetCurrentControlSpaceEnable(bool iCurrentControlSpaceEnable)
        {
            if (iCurrentControlSpaceEnable != CurrentControlSpaceEnable)
            {
                CurrentControlSpaceEnable = iCurrentControlSpaceEnable;
                CalcVScroll();
            }
        }
        #endregion

        #region SetWidthPixelChar
        /// <summary>
        /// Writes the new name widths into every entry when they change or ApplyAll is set. Then it
        /// resizes the rows in use and recomputes rectCurrent from row 0 so the displays match.
        /// Every caller in this class passes ApplyAll as true.
        /// </summary>
        private void SetWidthPixelChar(int iWidthChar, int iWidthPixel, bool ApplyAll)
        {
            bool changed = false;
            if ((iWidthChar != WidthChar) | ApplyAll)
            {
                SetLengthAxisName(iWidthChar);
                WidthChar = iWidthChar;
                changed = true;
            }
            if ((iWidthPixel != WidthPixel) | ApplyAll)
            {
                SetWidthFullAxisName(iWidthPixel);
                WidthPixel = iWidthPixel;
                changed = true;
            }
            if (changed)
            {
                int height = 0;
                for (int i = 0; i < LastControlNumber; i++)
                {
                    if (LPoslabel[i] != null)
                    {
                        LPoslabel[i].Size = new Size(this.ClientRectangle.Width - Scrollwidth, LPoslabel[0].FullHeight);
                    }
                    if (i == 0)
                    {
                        rectCurrent.Location = new Point(LPoslabel[0].LimitStartLoc, 0);
                        rectCurrent.Size = LPoslabel[0].TextBoxSize;
                        rectCurrent.Width += LPoslabel[0].TextBoxBounds.Left - rectCurrent.Left;
                        height = (int)(LPoslabel[0].FullHeight * dscale);
                        if (height > maxCurrentHeight) height = maxCurrentHeight;
                        rectCurrent.Height = height;
                    }
                    if (this.dB_DisplayCtrl[i] != null && this.Controls.Contains(this.dB_DisplayCtrl[i]))
                    {
                        this.dB_DisplayCtrl[i].Size = rectCurrent.Size;
                    }
                }
            }
        }
        #endregion

        #region DefaultProperty
        /// <summary>
        /// Settings for an axis seen for the first time: enabled, visible, not hidden, linear, sign
        /// shown, no edit box, plus the control-wide defaults for colours, flags, name width,
        /// channel text and digit counts. LocalAxisIndex is -1 here and is set to the key by
        /// CheckProperties; CalcViewControlList skips entries still at -1.
        /// </summary>
        private QuataVelLabelProperties DefaultProperty()
        {
            QuataVelLabelProperties TempProperties = new QuataVelLabelProperties();
            TempProperties.CurrentValue = 0;
            TempProperties.CurrentLimit = 0;
            TempProperties.Enabled = true;
            TempProperties.EnabledGraph = this.EnabledGraph;
            TempProperties.CommonEnabled = this.EnabledCommon;
            TempProperties.BackColor = this.BackColor;
            TempProperties.ForeColor = VELRETORColors.ActiveTextColor;
            TempProperties.GlobalAxisIndex = 0;
            TempProperties.Hide = false;
            TempProperties.LengthAxisName = WidthChar;
            if (TextChannelEnable)
            {
                TempProperties.LengthChannel = (ChannelIndex + 1).ToString().Length;
                TempProperties.TextChannel = (ChannelIndex + 1).ToString();
            }
            else
            {
                TempProperties.LengthChannel = 0;
                TempProperties.TextChannel = "";
            }
            TempProperties.LengthFrac = LengthFrac;
            TempProperties.LengthReal = LengthReal;
            TempProperties.Linear = true;
            TempProperties.LocalAxisIndex = -1;
            TempProperties.PropertyAny = false;
            TempProperties.PropertyBraked = 0;
            TempProperties.PropertyNoloop = false;
            TempProperties.PropertyRefOK = false;
            TempProperties.SignEnabled = true;
            TempProperties.PropertyDiam = false;
            TempProperties.VisibleDiam = false;
            TempProperties.TextAxis = "";
            TempProperties.TextBoxEnabled = false;
            TempProperties.TextBoxWriteEnabled = false;
            TempProperties.TextUnit = "";
            TempProperties.Value = 0;
            TempProperties.Visible = true;
            TempProperties.HValue = 0;
            TempProperties.HValueNr = 0;
            TempProperties.PropertySlantAxis = 0;
            TempProperties.SlantValue = 0;
            TempProperties.PropertyRotateAxis = 0;
            TempProperties.RotateValue = 0;
            return TempProperties;
        }
        #endregion
        #region SetControlLocation
        /// <summary>
        /// Spreads the rows evenly down the client height. Space is the height left after all rows
        /// (and displays, when space is reserved), divided among them. The first row starts half a
        /// gap down, and each later row sits one gap plus 1 px below the one before. Example
        /// without displays: height 200 and 4 rows of 40 give Space 40 / 4 = 10 and tops at 5, 56,
        /// 107 and 158.
        /// </summary>
        private void SetControlLocation()
        {
            if (CalcControlLocationEnable)
            {
                locations.Clear();
                locationsMiddle.Clear();
                if (LPoslabel[0] != null)
                {
                    Scrollwidth = scrollsize;
                    if (!iVscrollVisible) Scrollwidth = 1;
                    // Space goes negative when the rows do not fit. The first row then starts at y
                    // = 1, and rows step by less than their height.
                    int Space = (this.ClientRectangle.Height) - (LastControlNumber * LPoslabel[0].FullHeight);
                    int left = 0;
                    // With display space, each row gets two gaps, one above and one below its
                    // display, so Space is divided by twice the row count.
                    if (CurrentControlSpaceEnable)
                    {
                        if (this.dB_DisplayCtrl.Length > 0 && this.dB_DisplayCtrl[0] != null)
                        {
                            Space -= LastControlNumber * this.dB_DisplayCtrl[0].Height;
                        }
                        if (LastControlNumber > 0)
                        {
                            if (enNewLoc)
                                Space = Space / (2 * LastControlNumber);
                            else
                                Space = Space / ((2 * LastControlNumber) + 1);
                        }
                    }
                    else if (LastControlNumber > 0)
                    {
                        if (enNewLoc)
                            Space = Space / LastControlNumber;
                        else Space = Space / (LastControlNumber + 1);
                    }
                    left = InitLeft;
                    Point TempPoint = new Point(left, Space);
                    if (enNewLoc)
                    {
                        if (Space < 2) TempPoint = new Point(left, 1);
                        else TempPoint = new Point(left, Space / 2);
                    }
                    for (int i = 0; i < LastControlNumber; i++)
                    {
                        LPoslabel[i].Location = TempPoint;
                        // Centre of the row, which is the value SetControlLocationList expects
                        // back.
                        locations.Add(TempPoint.Y + LPoslabel[i].Height / 2);
                        TempPoint = new Point(LPoslabel[i].Left, (LPoslabel[i].Top + LPoslabel[i].Height) + Space + 1);
                        if (CurrentControlSpaceEnable)
                        {
                            // Separator lines. With display space, a line sits one gap above each
                            // row after the first; without it, the line is halfway between
                            // neighbouring row centres. OnPaint draws the first entry at 0
                            // whatever its value.
                            if (i == 0) locationsMiddle.Add(0);
                            else locationsMiddle.Add(LPoslabel[i].Top - Space - 1);
                            if (this.dB_DisplayCtrl[i] != null && CurrentControlEnable)
                            {
                                this.dB_DisplayCtrl[i].Visible = true;
                                if (!this.Controls.Contains(this.dB_DisplayCtrl[i])) this.Controls.Add(this.dB_DisplayCtrl[i]);
                            }
                            if (this.dB_DisplayCtrl[i] != null)
                            {
                                if (enNewLoc)
                                {
                                    // The display sits under its row at rectCurrent's x offset.
                                    // The next row then starts below the display plus a gap and
                                    // three quarters.
                                    this.dB_DisplayCtrl[i].Location = new Point(TempPoint.X + rectCurrent.Left, TempPoint.Y - Space * 3 / 4 - 1);
                                }
                                else this.dB_DisplayCtrl[i].Location = TempPoint;

                                if (enNewLoc)
                                    TempPoint = new Point(TempPoint.X, this.dB_DisplayCtrl[i].Top + this.dB_DisplayCtrl[i].Height + Space + (Space * 3 / 4) + 1);
                                else
                                    TempPoint = new Point(TempPoint.X, this.dB_DisplayCtrl[i].Top + this.dB_DisplayCtrl[i].Height + Space + 1);
                            }
                        }
                        else
                        {
                            if (i == 0) locationsMiddle.Add(Space);
                            else locationsMiddle.Add((locations[i] + locations[i - 1]) / 2);
                            if (this.dB_DisplayCtrl[i] != null)
                            {
                                // Without reserved space, the displays are hidden and removed from
                                // Controls even when enabled.
                                this.dB_DisplayCtrl[i].Visible = false;
                                if (this.Controls.Contains(this.dB_DisplayCtrl[i])) this.Controls.Remove(this.dB_DisplayCtrl[i]);
                            }
                        }
                    }
                    // Listeners get the live locations list, which is cleared and refilled on the
                    // next layout.
                    EventChangeLocationFire(locations);
                    if (MiddleBorder)
                    {
                        this.Invalidate();
                    }
                }
            }
        }
        /// <summary>
        /// Returns the live list, not a copy. It changes with the next layout and is null after
        /// OnHandleDestroyed.
        /// </summary>
        public List<int> GetMiddleLineList()
        {
            return locationsMiddle;
        }
        #endregion
        #region SetControlLocationList
        /// <summary>
        /// Lays out rows at given centre Ys, for example the list from another control's
        /// EventChangeLocation. It switches off automatic placement until
        /// SetCalcControlLocationEnable(true). The row count follows Locations.Count; a centre of
        /// 100 with a 40 px row puts the row's top at 80. Displays are not moved here.
        /// </summary>
        public void SetControlLocationList(List<int> Locations, List<int> LocationsMid)
        {
            CalcControlLocationEnable = false;
            ControlNumber = Locations.Count;
            locationsMiddle.Clear();
            if (LocationsMid != null)
            {
                for (int i = 0; i < LocationsMid.Count; i++)
                {
                    locationsMiddle.Add(LocationsMid[i]);
                }
            }
            Scrollwidth = scrollsize;
            if (!iVscrollVisible) Scrollwidth = 1;
            int left = InitLeft;
            for (int i = 0; i < Locations.Count; i++)
            {
                LPoslabel[i].Location = new Point(left, Locations[i] - LPoslabel[i].Height / 2);
            }
            if (MiddleBorder)
            {
                this.Invalidate();
            }
        }
        #endregion
        #region CalcViewControlList
        /// <summary>
        /// Rebuilds the visible-axis list in key order and remeasures the axis names. It reruns
        /// CalcVScroll only when the list length or the scroll maximum it implies changed.
        /// </summary>
        private void CalcViewControlList()
        {
            int iOldListCount = ViewControlList.Count;
            if (ViewControlList == null) ViewControlList = new List<int>();
            else ViewControlList.Clear();
            IEnumerator<KeyValuePair<int, QuataVelLabelProperties>> QuataVelLabelListEnum = QuataVelLabelList.GetEnumerator();
            for (int j = 0; j < QuataVelLabelList.Count; j++)
            {
                if (QuataVelLabelListEnum.MoveNext())
                {
                    QuataVelLabelProperties TempProperties = QuataVelLabelListEnum.Current.Value;
                    if (TempProperties.Visible && TempProperties.LocalAxisIndex >= 0)
                        ViewControlList.Add(TempProperties.LocalAxisIndex);
                }
            }
            int[] widthChars = CalcWidthFullAxisName(this.Font.Size, true);
            SetWidthPixelChar(widthChars[0], widthChars[1], true);
            // Same maximum formula as CalcVScroll: visible axes - rows + LargeChange - 1.
            int MaximumValue = ViewControlList.Count - LastControlNumber + vScroll.LargeChange - 1;
            if (iOldListCount != ViewControlList.Count || MaximumValue != vScroll.Maximum)
                CalcVScroll();
        }
        #endregion
        #region SetVscroll
        /// <summary>
        /// Recounts rows from the height unless SetControlNumber froze the count, and shows the bar
        /// only when axes outnumber rows. It pulls the scroll value back if the list shrank, sets
        /// Maximum, lays out the rows and rebinds them through vScroll_ValueChanged. Example: 8
        /// axes, 5 rows and LargeChange 10 give Maximum 12, so values 0 to 3 can be reached.
        /// </summary>
        private void CalcVScroll()
        {
            if (CalcControlNumberEnable && LastControlNumber != CheckControlNumber())
            {
                ControlNumber = CheckControlNumber();
            }
            if (ViewControlList.Count <= LastControlNumber || !iVscrollVisible)
            {
                vScroll.Visible = false;
                if (ViewControlList.Count == LastControlNumber)
                    VScrollValue = 0;
            }
            else
                vScroll.Visible = true;
            vScroll.Minimum = 0;
            bSetSVal = false;
            int MaximumValue = ViewControlList.Count - LastControlNumber + vScroll.LargeChange - 1;
            // If fewer axes remain below the current top than there are rows, scroll up so the
            // last axis fills the bottom row, but never below Minimum.
            if (vScroll.Value > ViewControlList.Count - LastControlNumber)
            {
                int iMinValue = ViewControlList.Count - LastControlNumber;
                if (iMinValue < vScroll.Minimum) iMinValue = vScroll.Minimum;
                vScroll.Value = iMinValue;
            }
            // A negative maximum, possible when SetControlNumber set more rows than there are
            // axes, is raised to Minimum.
            if (MaximumValue < vScroll.Minimum) MaximumValue = vScroll.Minimum;
            vScroll.Maximum = MaximumValue;
            bSetSVal = true;
            SetControlLocation();
            // Passing null args keeps vScroll_ValueChanged from taking focus during this
            // programmatic rebind.
            vScroll_ValueChanged(this.VScroll, null);
        }
        #endregion
        /// <summary>
        /// Fits the font so a sample row fills the usable width: client width minus scroll bar and
        /// InitLeft. It starts at width / FontRatio rounded to 0.1, steps down 1 pt until the row
        /// fits, up 1 pt until it reaches the width, then down 0.1 pt until it fits again.
        /// FontRatio is saved for the next start. Example: 330 px with a ratio of 11 starts at 30
        /// pt.
        /// </summary>
        private void CalcFontSize()
        {
            if (CalcFontEnabled && QuataVelLabelList.Count > 0)
            {
                QuataVelLabel TmpLabel = null;
                if (LPoslabel[0] != null)
                    TmpLabel = QuataVelLabelProp.CopyQuataVelLabelProp(LPoslabel[0]);
                else TmpLabel = new QuataVelLabel();
                // The sample may share row 0's font. That font is remembered so only a different
                // final font object is disposed at the end.
                Font sharedFont = TmpLabel.Font;

                int ctrllength;
                Scrollwidth = scrollsize;
                if (!iVscrollVisible) Scrollwidth = 0;
                float iTempFontSize = minFontSize;
                ctrllength = ((this.ClientSize.Width) - Scrollwidth) - this.InitLeft;
                if (FontRatio > 0)
                {
                    if (this.ClientSize.Width > 0)
                    {
                        iTempFontSize = (float)(ctrllength / FontRatio);
                    }
                }
                // Rounds to one decimal, for example 30.27 becomes 30.3.
                iTempFontSize = System.Convert.ToInt32(iTempFontSize * 10) / 10.0f;

                if (iTempFontSize < minFontSize) iTempFontSize = minFontSize;
                TmpLabel.Font = new Font(this.Font.Name, iTempFontSize, boldNormalstyle);

                // The font may not keep the exact fractional size requested, so the loops continue
                // from the size it actually has.
                if (TmpLabel.Font.Size != iTempFontSize) iTempFontSize = TmpLabel.Font.Size;
                while (TmpLabel.FullWidth > ctrllength)
                {
                    iTempFontSize--;
                    if (iTempFontSize < minFontSize)
                    {
                        iTempFontSize = minFontSize;
                        break;
                    }
                    QuataVelLabelProp.SetTempFont(TmpLabel, new Font(this.Font.Name, iTempFontSize, boldNormalstyle), sharedFont);
                    // Name widths are recalculated at each trial size without measuring pixels
                    // (needsize false), so only the character count feeds LengthAxisName.
                    int[] widthChars = CalcWidthFullAxisName(iTempFontSize, false);
                    TmpLabel.LengthAxisName = widthChars[0];
                }
                while (TmpLabel.FullWidth < ctrllength)
                {
                    iTempFontSize++;
                    QuataVelLabelProp.SetTempFont(TmpLabel, new Font(this.Font.Name, iTempFontSize, boldNormalstyle), sharedFont);
                    int[] widthChars = CalcWidthFullAxisName(iTempFontSize, false);
                    TmpLabel.LengthAxisName = widthChars[0];
                }

                // Final fine step: 0.1 pt at a time until the sample fits again, or until the 2 pt
                // floor.
                while (TmpLabel.FullWidth > ctrllength)
                {
                    iTempFontSize -= 0.1f;
                    if (iTempFontSize < minFontSize)
                    {
                        iTempFontSize = minFontSize;
                        break;
                    }
                    QuataVelLabelProp.SetTempFont(TmpLabel, new Font(this.Font.Name, iTempFontSize, boldNormalstyle), sharedFont);
                    if (TmpLabel.Font.Size != iTempFontSize)
                        iTempFontSize = TmpLabel.Font.Size;
                    int[] widthChars = CalcWidthFullAxisName(iTempFontSize, false);
                    TmpLabel.LengthAxisName = widthChars[0];
                }

                if (iTempFontSize < minFontSize) iTempFontSize = minFontSize;
                // The result goes through the Font override, which may clamp it to MaxFontSize and
                // then updates every row.
                this.Font = new Font(this.Font.Name, iTempFontSize, this.Font.Style);
                // The ratio is saved so the next fit starts close to the answer; for example, 330
                // px at 28.5 pt stores about 11.58.
                FontRatio = ctrllength / iTempFontSize;
                Font lastFont = TmpLabel.Font;
                TmpLabel.Dispose();
                if (lastFont != sharedFont) lastFont.Dispose();
            }
            // Runs even when automatic sizing is off or no axes exist, so resizing still updates
            // the row count and layout.
            CalcVScroll();
        }
        /// <summary>
        /// Returns how many rows fit in the client height, capped at the number of visible axes,
        /// and also stores OneHeight. Example: height 200, 40 px rows and 25 px displays with space
        /// reserved give 200 / (40 + 26) = 3 rows. Before row 0 exists, the row height counts as 1.
        /// </summary>
        private int CheckControlNumber()
        {
            int numberofcontrols = 0;
            int resultheight = 1;
            int currentheight = 1;
            if (LPoslabel[0] != null)
                resultheight = LPoslabel[0].FullHeight;
            if (this.dB_DisplayCtrl[0] != null)
            {
                currentheight = this.dB_DisplayCtrl[0].Height + 1;
            }
            if (CurrentControlSpaceEnable)
            {
                OneHeight = resultheight + currentheight;
                numberofcontrols = this.ClientRectangle.Height / (resultheight + currentheight);
            }
            else
            {
                OneHeight = resultheight;
                numberofcontrols = this.ClientRectangle.Height / resultheight;
            }
            if (numberofcontrols > ViewControlList.Count) numberofcontrols = ViewControlList.Count;
            return numberofcontrols;
        }
        #region OnResize
        /// <summary>
        /// A width change moves the bar and refits the font, and CalcFontSize ends in CalcVScroll.
        /// A height-only change resizes the bar and calls CalcVScroll directly, so one resize lays
        /// out once. An open edit box is then moved to its row's new text box bounds.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            this.SuspendLayout();
            bool widthChanged = false;
            if (ControlSize.Width != this.Width)
            {
                ControlSize.Width = this.Width;
                widthChanged = true;
                vScroll.Location = new Point(this.Width - scrollsize, 0);
            }
            if (ControlSize.Height != this.Height)
            {
                ControlSize.Height = this.Height;
                vScroll.Size = new Size(scrollsize, this.Height - 10);
                if (!widthChanged) CalcVScroll();
            }
            if (widthChanged) CalcFontSize();
            base.OnResize(e);
            // TextBoxProperties.ControlIndex is the row last found by SetTextBoxProperties.
            if (textBox1 != null && textBox1.Visible) textBox1.Bounds = LPoslabel[TextBoxProperties.ControlIndex].TextBoxBounds;
            this.ResumeLayout(false);
        }
        #endregion
        #region OnHandleDestroyed
        /// <summary>
        /// A handle recreation keeps everything. Otherwise the edit box, pen, rows, displays and
        /// scroll bar are unhooked and disposed, and the lists are set to null. Methods that read
        /// those lists hit a null reference after this.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (this.RecreatingHandle)
            {
                base.OnHandleDestroyed(e);
                return;
            }
            if (textBox1 != null)
            {
                textBox1.KeyDown -= new KeyEventHandler(textBox1_KeyDown);
                textBox1.KeyUp -= new KeyEventHandler(textBox1_KeyUp);
                textBox1.KeyPress -= textBox1_KeyPress;
                textBox1.LostFocus -= textBox1_LostFocus;
                textBox1.Leave -= textBox1_Leave;
                textBox1.Enter -= textBox1_Enter;
                textBox1.EventSendCalc -= textBox1_EventSendCalc;
                textBox1.Dispose();
            }
            textBox1 = null;
            if (locations != null) locations.Clear();
            locations = null;
            if (locationsMiddle != null) locationsMiddle.Clear();
            locationsMiddle = null;
            if (ViewControlList != null) ViewControlList.Clear();
            ViewControlList = null;
            if (QuataVelLabelList != null) QuataVelLabelList.Clear();
            QuataVelLabelList = null;
            if (penBorder != null) penBorder.Dispose();
            penBorder = null;

            for (int i = 0; i < LPoslabel.Length; ++i)
            {
                if (LPoslabel[i] != null)
                {
                    LPoslabel[i].GotFocus -= LPoslabels_GotFocus;
                    LPoslabel[i].DoubleClick -= QuataVelControl_DoubleClick;
                    LPoslabel[i].Click -= new EventHandler(QuataVelControl_Click);
                    LPoslabel[i].KeyDown -= new KeyEventHandler(QuataVelControl_KeyDown);
                    LPoslabel[i].KeyUp -= new KeyEventHandler(QuataVelControl_KeyUp);
                    LPoslabel[i].MouseDown -= new MouseEventHandler(QuataVelControl_MouseDown);
                    LPoslabel[i].MouseMove -= new MouseEventHandler(QuataVelControl_MouseMove);
                    LPoslabel[i].MouseUp -= new MouseEventHandler(QuataVelControl_MouseUp);
                    LPoslabel[i].EventChangeMachPos -= QuataVelLabel_EventChangeMachPos;
                    LPoslabel[i].Dispose();
                    LPoslabel[i] = null;
                }
            }

            for (int i = 0; i < this.dB_DisplayCtrl.Length; ++i)
            {
                if (this.dB_DisplayCtrl[i] != null)
                {
                    this.dB_DisplayCtrl[i].GotFocus -= LPoslabels_GotFocus;
                    this.dB_DisplayCtrl[i].KeyDown -= new KeyEventHandler(QuataVelControl_KeyDown);
                    this.dB_DisplayCtrl[i].KeyUp -= new KeyEventHandler(QuataVelControl_KeyUp);
                    this.dB_DisplayCtrl[i].MouseDown -= new MouseEventHandler(QuataVelControl_MouseDown);
                    this.dB_DisplayCtrl[i].MouseMove -= new MouseEventHandler(QuataVelControl_MouseMove);
                    this.dB_DisplayCtrl[i].MouseUp -= new MouseEventHandler(QuataVelControl_MouseUp);
                    this.dB_DisplayCtrl[i].Dispose();
                    this.dB_DisplayCtrl[i] = null;
                }
            }
            if (vScroll != null)
            {
                vScroll.ValueChanged -= new EventHandler(vScroll_ValueChanged);
                vScroll.Dispose();
                vScroll = null;
            }
            if (LimitPosMin != null) LimitPosMin.Clear();
            LimitPosMin = null;
            if (LimitPosMax != null) LimitPosMax.Clear();
            LimitPosMax = null;
            base.OnHandleDestroyed(e);
        }
        #endregion
        #region OnPaint
        /// <summary>
        /// Draws a full-width separator at each locationsMiddle entry, the first always at y = 0,
        /// and stops once an entry lies below the control. Any exception, such as a null list after
        /// OnHandleDestroyed, is swallowed so the base painting still runs.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                if (MiddleBorder)
                {
                    int value = 0;
                    for (int i = 0; i < locationsMiddle.Count; i++)
                    {
                        if (i != 0) value = this.locationsMiddle[i];
                        else value = 0;
                        if (value >= 0 && value < this.Height)
                            e.Graphics.DrawLine(penBorder, 0, value, this.Width, value);
                        if (value > this.Height) break;
                    }
                }
            }
            catch (Exception message)
            {
                string m = message.Message;
            }
            base.OnPaint(e);
        }
        #endregion
        #region WndProc
        /// <summary>
        /// For messages 33 and 587, the control takes focus if it is enabled and does not have it,
        /// then normal processing continues. While neither the control nor a child has focus,
        /// messages 276 and 277 go to DefWndProc with result 1 and skip base.WndProc.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case 33:
                case 587:
                    {
                        if (this.Enabled && !this.Focused)
                            this.Focus();
                        break;
                    }
                case 276:
                    {
                        if (!this.Focused && !this.ContainsFocus)
                        {
                            m.Result = new IntPtr(1);
                            this.DefWndProc(ref m);
                            return;
                        }
                        break;
                    }
                case 277:
                    {
                        if (!this.Focused && !this.ContainsFocus)
                        {
                            m.Result = new IntPtr(1);
                            this.DefWndProc(ref m);
                            return;
                        }
                        break;
                    }
            }
            base.WndProc(ref m);
        }
        #endregion
        #region OnMouseWheel
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
        }
        #endregion
        #region RefreshAll()
        /// <summary>
        /// Forces a full relayout. Resetting ControlSize to 1×1 makes OnResize see both width and
        /// height as changed, so the font is refit and the rows are recounted and repositioned.
        /// </summary>
        public void RefreshAll()
        {
            ControlSize = new Size(1, 1);
            OnResize(new EventArgs());
        }
        #endregion
        #region Public
        #region MultiTouchMove
        /// <summary>
        /// Type 0 starts a drag and focuses the control. Calls with a type above 0 add movex and
        /// movey to the running sums and set the scroll value to the start value plus whole rows
        /// dragged, sumY / OneHeight, clamped to the reachable range. Example: OneHeight 50, start
        /// 2 and a sum of 120 px give 2 + 2 = 4. Type 0xff applies its move and then ends the drag.
        /// </summary>
        public void MultiTouchMove(Control control, byte type, int movex, int movey)
        {
            if (type == 0)
            {
                bDown = true;
                sumX = 0;
                sumY = 0;
                saveV = VScrollValue;
                Point actTouch = new Point(movex, movey);
                startX = actTouch.X;
                startY = actTouch.Y;
                if (this.Enabled && !this.Focused)
                    this.Focus();
            }
            if (type > 0 && bDown)
            {
                sumX += movex;
                sumY += movey;
                int act = saveV + (sumY / OneHeight);
                if (vScroll != null)
                {
                    act = Math.Max(vScroll.Minimum, Math.Min(act, vScroll.Maximum - vScroll.LargeChange + 1));
                    if (vScroll.Value != act) vScroll.Value = act;
                }
                if (type == 0xff)
                {
                    bDown = false;
                    startX = -1;
                    startY = -1;
                }
            }
        }
        #endregion
        #region ScrollWheel
        /// <summary>
        /// Moves one row per call whatever the size of Delta, against its sign: a positive Delta
        /// scrolls up and a negative one scrolls down. A result out of range is clamped to the
        /// first or last reachable value.
        /// </summary>
        public void ScrollWheel(int Clicks, int Delta)
        {
            if (vScroll != null)
            {
                if (Delta != 0) Delta = (-1 * Delta) / Math.Abs(Delta);
                int newValue = vScroll.Value + Delta;
                bSetSVal = false;
                if ((newValue >= vScroll.Minimum) && (newValue < (vScroll.Maximum - vScroll.LargeChange + 1))) vScroll.Value += Delta;
                else if (newValue < 0) vScroll.Value = vScroll.Minimum;
                else if (vScroll.Maximum - vScroll.LargeChange + 1 > vScroll.Minimum) vScroll.Value = vScroll.Maximum - vScroll.LargeChange + 1;
                else vScroll.Value = vScroll.Minimum;
                bSetSVal = true;
            }
        } 
        #endregion
        #region VScroll_ValueChanged
        /// <summary>
        /// Binds each row to ViewControlList[row + scroll], or to axis 0 when the list runs out. It
        /// then reapplies that axis's stored settings, display values and limits, raises
        /// EventVScrollValue, and moves or hides the edit box to follow its axis. Focus is taken
        /// only for a visible bar, real event args, and bSetSVal set.
        /// </summary>
        private void vScroll_ValueChanged(object sender, EventArgs e)
        {
            if (vScroll.Visible && e != null && !this.Focused && bSetSVal) this.Focus();
            VScrollValue = vScroll.Value;
            double lowerPos = -10;
            double upperPos = -10;
            for (int i = 0; i < LastControlNumber; i++)
            {
                if (ViewControlList.Count > (i + vScroll.Value))
                    LPoslabel[i].LocalAxisIndex = ViewControlList[i + VScrollValue];
                else LPoslabel[i].LocalAxisIndex = 0;
                SetLposLabelproperties(LPoslabel[i], -1);
                SetdB_DisplayCtrlProperties(i);
                try
                {
                    if (LimitPosMin != null)
                    {
                        // TryGetValue overwrites the -10 starting values, with 0 when the axis has
                        // no stored limit, and the row gets PositiveInfinity as its actual value.
                        // Any exception falls back to the limits 0, 100, 100.
                        LimitPosMin.TryGetValue(LPoslabel[i].LocalAxisIndex, out lowerPos);
                        LimitPosMax.TryGetValue(LPoslabel[i].LocalAxisIndex, out upperPos);
                        LPoslabel[i].SetLimitMinMax(double.PositiveInfinity, lowerPos, upperPos);
                    }
                }
                catch
                {
                    LPoslabel[i].SetLimitMinMax(0, 100, 100);
                }
            }

            // Fired before the edit box is restored, so handlers see the new scroll value while
            // the box is still at its old place.
            EventVScrollValueFire(VScrollValue);
            if (TextBoxProperties.Visible)
            {
                bool textboxNeeded = false;
                for (int i = 0; i < LastControlNumber; i++)
                {
                    if (LPoslabel[i].LocalAxisIndex == TextBoxProperties.LocalAxisIndex)
                    {
                        EventTextBoxOpenedFire(false);
                        if (textBox1 == null)
                        {
                            textBox1 = new NumericTextBox();
                            textBox1.VisibleIncrement = true;
                            textBox1.TextAlign = HorizontalAlignment.Right;
                            textBox1.KeyDown += new KeyEventHandler(textBox1_KeyDown);
                            textBox1.KeyUp += new KeyEventHandler(textBox1_KeyUp);
                            textBox1.BorderStyle = BorderStyle.None;
                            textBox1.KeyPress += new KeyPressEventHandler(textBox1_KeyPress);
                            textBox1.LostFocus += textBox1_LostFocus;
                            textBox1.Leave += textBox1_Leave;
                            textBox1.Enter += textBox1_Enter;
                            textBox1.EventSendCalc += textBox1_EventSendCalc;
                        }
                        textBox1.SuspendLayout();
                        EventOpenTextBoxFire(LPoslabel[i].LocalAxisIndex);
                        // Indexing QuataVelLabelList here needs the remembered axis to still be
                        // stored.
                        WriteEnable = QuataVelLabelList[LPoslabel[i].LocalAxisIndex].TextBoxWriteEnabled;
                        textBox1.Font = LPoslabel[i].Font;
                        textBox1.Bounds = LPoslabel[i].TextBoxBounds;
                        if (!this.Controls.Contains(textBox1)) this.Controls.Add(textBox1);
                        textBox1.Visible = true;
                        textBox1.BringToFront();
                        textBox1.Text = TextBoxProperties.EditBoxText;
                        textBox1.SelectionStart = TextBoxProperties.SelectionStart;
                        textBox1.SelectionLength = TextBoxProperties.SelectionLength;
                        textBox1.ResumeLayout();
                        SetTextBoxProperties();
                        textboxNeeded = true;
                        break;
                    }
                }
                // The edited axis scrolled out of view. The box is hidden, but
                // TextBoxProperties.Visible is kept so the box returns when the axis scrolls back.
                if (!textboxNeeded)
                {
                    CloseTextBox(true);
                }
            }
        }
        #endregion
        #region SetLposLabelproperties
        /// <summary>
        /// Copies the stored settings of an axis onto a label; localAx -1 means the axis the label
        /// already shows. Each property is written only when it differs, except the H correction
        /// values, which are always written. The channel text, its width and the name width come
        /// from control-wide state, not from the entry. An axis with no entry leaves the label as
        /// it is.
        /// </summary>
        private void SetLposLabelproperties(QuataVelLabel TempPosLabel, int localAx)
        {
            TempPosLabel.SuspendLayout();
            int localAxisIndex = TempPosLabel.LocalAxisIndex;
            if (localAx > -1) localAxisIndex = localAx;
            if (QuataVelLabelList.ContainsKey(localAxisIndex))
            {
                QuataVelLabelProperties Tempproperties = QuataVelLabelList[localAxisIndex];
                if (TempPosLabel.EnabledGraph != Tempproperties.EnabledGraph)
                    TempPosLabel.EnabledGraph = Tempproperties.EnabledGraph;
                if (TempPosLabel.Font.Name != this.Font.Name || TempPosLabel.Font.Size != this.Font.Size)
                    TempPosLabel.Font = new Font(this.Font.Name, this.Font.Size, boldNormalstyle);
                if (TempPosLabel.ForeColor != Tempproperties.ForeColor)
                    TempPosLabel.ForeColor = Tempproperties.ForeColor;
                if (TempPosLabel.BackColor != Tempproperties.BackColor)
                    TempPosLabel.BackColor = Tempproperties.BackColor;
                if (TempPosLabel.LengthAxisName != WidthChar)
                    TempPosLabel.LengthAxisName = WidthChar;
                if (TextChannelEnable)
                {
                    if (TempPosLabel.LengthChannel != (ChannelIndex + 1).ToString().Length)
                        TempPosLabel.LengthChannel = (ChannelIndex + 1).ToString().Length;
                }
                else if (TempPosLabel.LengthChannel != 0)
                    TempPosLabel.LengthChannel = 0;
                if (TempPosLabel.LengthFrac != Tempproperties.LengthFrac)
                    TempPosLabel.LengthFrac = Tempproperties.LengthFrac;
                if (TempPosLabel.LengthReal != Tempproperties.LengthReal)
                    TempPosLabel.LengthReal = Tempproperties.LengthReal;
                if (TempPosLabel.LocalAxisIndex != Tempproperties.LocalAxisIndex)
                    TempPosLabel.LocalAxisIndex = Tempproperties.LocalAxisIndex;
                if (TempPosLabel.PropertyAny != Tempproperties.PropertyAny)
                    TempPosLabel.PropertyAny = Tempproperties.PropertyAny;
                if (TempPosLabel.PropertyBraked != Tempproperties.PropertyBraked)
                    TempPosLabel.PropertyBraked = Tempproperties.PropertyBraked;
                if (TempPosLabel.PropertyNoloop != Tempproperties.PropertyNoloop)
                    TempPosLabel.PropertyNoloop = Tempproperties.PropertyNoloop;
                if (TempPosLabel.PropertyRefOK != Tempproperties.PropertyRefOK)
                    TempPosLabel.PropertyRefOK = Tempproperties.PropertyRefOK;
                if (TempPosLabel.PropertyRotary != !Tempproperties.Linear)
                    TempPosLabel.PropertyRotary = !Tempproperties.Linear;
                if (TempPosLabel.SignEnabled != Tempproperties.SignEnabled)
                    TempPosLabel.SignEnabled = Tempproperties.SignEnabled;
                if (TempPosLabel.PropertyDiam != Tempproperties.PropertyDiam)
                    TempPosLabel.PropertyDiam = Tempproperties.PropertyDiam;
                if (TempPosLabel.VisibleDiam != Tempproperties.VisibleDiam)
                    TempPosLabel.VisibleDiam = Tempproperties.VisibleDiam;
                if (TempPosLabel.TextAxis != Tempproperties.TextAxis)
                    TempPosLabel.TextAxis = Tempproperties.TextAxis;
                if (TextChannelEnable)
                {
                    if (TempPosLabel.TextChannel != (ChannelIndex + 1).ToString())
                        TempPosLabel.TextChannel = (ChannelIndex + 1).ToString();
                }
                else if (TempPosLabel.TextChannel != "")
                    TempPosLabel.TextChannel = "";
                if (TempPosLabel.TextUnit != Tempproperties.TextUnit)
                    TempPosLabel.TextUnit = Tempproperties.TextUnit;
                if (TempPosLabel.Value != Tempproperties.Value)
                    TempPosLabel.Value = Tempproperties.Value;
                if (TempPosLabel.ValueRotateAxis != Tempproperties.PropertyRotateAxis)
                    TempPosLabel.ValueRotateAxis = Tempproperties.PropertyRotateAxis;
                if (TempPosLabel.ValueRotate != Tempproperties.RotateValue)
                    TempPosLabel.ValueRotate = Tempproperties.RotateValue;
                if (TempPosLabel.CommonEnabled != Tempproperties.CommonEnabled)
                    TempPosLabel.CommonEnabled = Tempproperties.CommonEnabled;
                if (TempPosLabel.CommonValue != Tempproperties.CommonValue)
                    TempPosLabel.CommonValue = Tempproperties.CommonValue;
                if (TempPosLabel.ValueSlantAxis != Tempproperties.PropertySlantAxis)
                    TempPosLabel.ValueSlantAxis = Tempproperties.PropertySlantAxis;
                if (TempPosLabel.ValueSlant != Tempproperties.SlantValue)
                    TempPosLabel.ValueSlant = Tempproperties.SlantValue;
                TempPosLabel.ValueHcorrNr = Tempproperties.HValueNr;
                TempPosLabel.ValueHCorr = Tempproperties.HValue;
                // A label is shown only for an axis that is Visible and not Hidden.
                bool vis = Tempproperties.Visible && !Tempproperties.Hide;
                if (TempPosLabel.Visible != vis)
                    TempPosLabel.Visible = vis;
            }
            TempPosLabel.ResumeLayout();
        }
        #endregion
        #region BD EventVScrollValue
        /// <summary>
        /// Custom add/remove over a private event. It is fired with the new scroll value after the
        /// rows have been rebound.
        /// </summary>
        public delegate void EventVScrollValueDelegate(int vscrollvalue, object sender, EventArgs e);
        /// <summary>
        /// Occurs wenn vScrollValue sich geändert hat.
        /// </summary>
        public event EventVScrollValueDelegate EventVScrollValue
        {
            add { _rVScrollValue += value; }
            remove { _rVScrollValue -= value; }
        }
        private event EventVScrollValueDelegate _rVScrollValue = null;
        private void EventVScrollValueFire(int vscrollvalue)
        {
            if (_rVScrollValue != null)
                _rVScrollValue(vscrollvalue, this, new EventArgs());
        }
        #endregion
        #region BD EventOpenTextBox
        /// <summary>
        /// Fired with the local axis index each time the edit box is placed over a row, before the
        /// box reads the axis's write permission.
        /// </summary>
        public delegate void EventOpenTextBoxDelegate(int LocalAxisNumber, object sender, EventArgs e);
        /// <summary>
        /// Occurs wenn der TextBox geöffnet wird
        /// </summary>
        public event EventOpenTextBoxDelegate EventOpenTextBox
        {
            add { _rOpenTextBox += value; }
            remove { _rOpenTextBox -= value; }
        }
        private event EventOpenTextBoxDelegate _rOpenTextBox = null;
        private void EventOpenTextBoxFire(int LocalAxisNumber)
        {
            if (_rOpenTextBox != null)
                _rOpenTextBox(LocalAxisNumber, this, new EventArgs());
        }
        #endregion
        #region BD EventFontReSize
        /// <summary>
        /// Fired by the Font setter only when the size changed.
        /// </summary>
        public delegate void EventFontReSizeDelegate(Font FontSize, object sender);
        /// <summary>
        /// Occurs wenn FontSize automatisch angepasst wird.
        /// </summary>
        public event EventFontReSizeDelegate EventFontReSize
        {
            add { _rFontReSize += value; }
            remove { _rFontReSize -= value; }
        }
        private event EventFontReSizeDelegate _rFontReSize;
        private void EventFontReSizeFire(Font FontSize)
        {
            if (_rFontReSize != null)
                _rFontReSize(FontSize, this);
        }
        #endregion
        #region BD EventChangeLocation
        /// <summary>
        /// Fired at the end of each automatic layout with the centre Y of each row.
        /// </summary>
        public delegate void EventChangeLocationDelegate(List<int> Locations, object sender);
        /// <summary>
        /// Occurs wenn die Positionen der Anzeigen neu berechnet wurden.
        /// </summary>
        public event EventChangeLocationDelegate
            EventChangeLocation
        {
            add { _rChangeLocation += value; }
            remove { _rChangeLocation -= value; }
        }

        private event EventChangeLocationDelegate _rChangeLocation;
        private void EventChangeLocationFire(List<int> Locations)
        {
            if (_rChangeLocation != null)
                _rChangeLocation(Locations, this);
        }

        #endregion
        #region BD QuataVelLabel_EventChangeMachPos
        private event QuataVelLabel.EventChangeMachPosDelegate _rMachChange;

        public event QuataVelLabel.EventChangeMachPosDelegate EventChangeMachPos
        {
            add { _rMachChange += value; }
            remove { _rMachChange -= value; }
        }
        /// <summary>
        /// Passes on a row label's EventChangeMachPos unchanged, with the label as sender.
        /// </summary>
        private void QuataVelLabel_EventChangeMachPos(bool change, int localAxis, double newVal, object sender, EventArgs e)
        {
            if (_rMachChange != null)
                _rMachChange(change, localAxis, newVal, sender, e);
        } 
        #endregion

        /// <summary>
        /// Child mouse events are raised again as this control's own, shifted by the child's Left
        /// and Top into this control's client space, with a click count of 1. With
        /// Config.EnabledDebugger set, a release within 30 px of a child's left edge also shows its
        /// height and font.
        /// </summary>
        private void QuataVelControl_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.X < 30 && Config.EnabledDebugger) MessageBox.Show("Size:" + ((Control)sender).Height + " " + ((Control)sender).Font);
            this.OnMouseUp(new MouseEventArgs(e.Button, 1, e.X + ((Control)sender).Left, e.Y + ((Control)sender).Top, 0));
        }

        private void QuataVelControl_MouseMove(object sender, MouseEventArgs e)
        {
            this.OnMouseMove(new MouseEventArgs(e.Button, 1, e.X + ((Control)sender).Left, e.Y + ((Control)sender).Top, 0));
        }

        private void QuataVelControl_MouseDown(object sender, MouseEventArgs e)
        {
            this.OnMouseDown(new MouseEventArgs(e.Button, 1, e.X + ((Control)sender).Left, e.Y + ((Control)sender).Top, 0));
        }
        #region SetControlFont
        /// <summary>
        /// Gives a row the control's font and the name width of its axis, or of axis 0 when its
        /// axis has no entry. It then resizes the row and recomputes rectCurrent and the row's
        /// display font the same way AddNewControl does.
        /// </summary>
        private void SetControlFont(int LocalControlIndex)
        {
            if (LPoslabel[LocalControlIndex] != null)
            {
                int localAxisIndex = LPoslabel[LocalControlIndex].LocalAxisIndex;
                LPoslabel[LocalControlIndex].Font = new Font(this.Font.Name, this.Font.Size, boldNormalstyle);
                if (QuataVelLabelList.ContainsKey(localAxisIndex))
                {
                    LPoslabel[LocalControlIndex].LengthAxisName = QuataVelLabelList[localAxisIndex].LengthAxisName;
                }
                else if (QuataVelLabelList.ContainsKey(0))
                {
                    LPoslabel[LocalControlIndex].LengthAxisName = QuataVelLabelList[0].LengthAxisName;
                }
                LPoslabel[LocalControlIndex].Size = new Size(this.ClientRectangle.Width - Scrollwidth, LPoslabel[0].FullHeight);

                rectCurrent.Location = new Point(LPoslabel[0].LimitStartLoc, 0);
                rectCurrent.Size = LPoslabel[0].TextBoxSize;
                rectCurrent.Width += LPoslabel[0].TextBoxBounds.Left - rectCurrent.Left;
                rectCurrent.Height = (int)(LPoslabel[0].FullHeight * dscale);
                if (rectCurrent.Height > maxCurrentHeight) rectCurrent.Height = maxCurrentHeight;
                if (this.dB_DisplayCtrl[LocalControlIndex] != null)
                {
                    float t = (float)(this.Font.Size * dscale);
                    if (t > (maxCurrentHeight * 2 / 3)) t = (maxCurrentHeight * 2 / 3);
                    if (t < 0.9)
                        t = 1;
                    this.dB_DisplayCtrl[LocalControlIndex].Font = new Font(this.Font.Name, t, boldNormalstyle);
                    this.dB_DisplayCtrl[LocalControlIndex].Size = rectCurrent.Size;
                }
            }
        } 
        #endregion
        #region SetControlWidth
        /// <summary>
        /// Resizes rows for a new Scrollwidth and resizes their displays to match. The loop runs
        /// over the number of stored axes and skips empty slots.
        /// </summary>
        private void SetControlWidth()
        {
            for (int i = 0; i < QuataVelLabelList.Count; i++)
            {
                if (LPoslabel[i] != null)
                {
                    LPoslabel[i].Size = new Size(this.ClientRectangle.Width - Scrollwidth, LPoslabel[0].FullHeight);
                    if (i == 0)
                    {
                        rectCurrent.Location = new Point(LPoslabel[0].LimitStartLoc, 0);
                        rectCurrent.Size = LPoslabel[0].TextBoxSize;
                        rectCurrent.Width += LPoslabel[0].TextBoxBounds.Left - rectCurrent.Left;
                        rectCurrent.Height = (int)(LPoslabel[0].FullHeight * dscale);
                        if (rectCurrent.Height > maxCurrentHeight) rectCurrent.Height = maxCurrentHeight;
                    }
                    if (this.dB_DisplayCtrl[i] != null)
                    {
                        this.dB_DisplayCtrl[i].Size = rectCurrent.Size;
                    }
                }
            }
        } 
        #endregion

        /// <summary>
        /// Keys from a row or display are raised again as this control's KeyUp.
        /// </summary>
        private void QuataVelControl_KeyUp(object sender, KeyEventArgs e)
        {
            if (sender != this) base.OnKeyUp(e);
        }

        /// <summary>
        /// Keys from a row or display are raised again as this control's KeyDown.
        /// </summary>
        private void QuataVelControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (sender != this) base.OnKeyDown(e);
        }

        /// <summary>
        /// A click on any row closes the edit box fully, unless a calculator send is pending,
        /// before the click is raised again.
        /// </summary>
        private void QuataVelControl_Click(object sender, EventArgs e)
        {
            CloseTextBox(false);
            if (sender != this)  base.OnClick(e);
        }
        #region QuataVelControl_DblClick
        /// <summary>
        /// When the clicked row's axis has TextBoxEnabled, opens the edit box over its text box.
        /// The box shows the value with the row's decimal count and '.' as separator, selected for
        /// overwriting, and read-only axes get the Control background. Otherwise any open box is
        /// closed. The sender must be a QuataVelLabel whose axis is stored.
        /// </summary>
        private void QuataVelControl_DoubleClick(object sender, EventArgs e)
        {
            QuataVelLabel TempPosLabel = (QuataVelLabel)sender;
            if (QuataVelLabelList[TempPosLabel.LocalAxisIndex].TextBoxEnabled)
            {
                if (textBox1 == null)
                {
                    textBox1 = new NumericTextBox();
                    textBox1.Name = "Textbox_QuataVelControl";
                    textBox1.VisibleIncrement = true;
                    textBox1.TextAlign = HorizontalAlignment.Right;
                    textBox1.KeyDown += new KeyEventHandler(textBox1_KeyDown);
                    textBox1.KeyUp += new KeyEventHandler(textBox1_KeyUp);
                    textBox1.KeyPress += new KeyPressEventHandler(textBox1_KeyPress);
                    textBox1.LostFocus += textBox1_LostFocus;
                    textBox1.Leave += textBox1_Leave;
                    textBox1.Enter += textBox1_Enter;
                    textBox1.EventSendCalc += textBox1_EventSendCalc;
                    textBox1.BorderStyle = BorderStyle.None;
                }
                textBox1.VisibleHashMark = VisibleHashMark;
                textBox1.SuspendLayout();
                EventOpenTextBoxFire(TempPosLabel.LocalAxisIndex);
                // WriteEnable is read after EventOpenTextBox, so its handlers can change this
                // axis's write permission first.
                WriteEnable = QuataVelLabelList[TempPosLabel.LocalAxisIndex].TextBoxWriteEnabled;
                TextBoxProperties.Edited = false;
                textBox1.Font = TempPosLabel.Font;
                textBox1.Bounds = TempPosLabel.TextBoxBounds;
                textBox1.ReadOnly = !WriteEnable;
                // Reopening clears stopRefresh, so live values update the box again until the user
                // types.
                stopRefresh = false;
                if (textBox1.ReadOnly)
                {
                    textBox1.BackColor = SystemColors.Control;
                }
                else
                {
                    textBox1.BackColor = SystemColors.Window;
                }
                if (!this.Controls.Contains(textBox1)) this.Controls.Add(textBox1);
                textBox1.Visible = true;
                textBox1.BringToFront();
                string format = "{0:F" + TempPosLabel.LengthFrac.ToString() + "}";
                textBox1.Text = String.Format(format, TempPosLabel.Value).Replace(",", ".");
                textBox1.ResumeLayout();
                // Focus is tried once more if the box is not visible after the first attempt.
                textBox1.Focus();
                if (!textBox1.Visible)
                {
                    textBox1.Visible = true;
                    textBox1.Focus();
                }
                try
                {
                    textBox1.SelectAll();
                    textBox1.Font = TempPosLabel.Font;
                    textBox1.Bounds = TempPosLabel.TextBoxBounds;



                    // Records the box's row, axis, text and selection so scrolling can restore
                    // them.
                    SetTextBoxProperties();
                    EventTextBoxOpenedFire(true);
                }
                catch
                {

                }
            }
            else
            {
                CloseTextBox(false);
            }
        }
        #endregion
        #region textBox1_EventSendCalc
        private void textBox1_EventSendCalc(object sender, EventArgs e)
        {
            // Marks that the box may lose focus without closing; textBox1_Enter clears the mark
            // when focus returns.
            bNoHideTextbox = true;
        }
        #endregion
        #region textBox1_LostFocus
        private void textBox1_LostFocus(object sender, EventArgs e)
        {
        }
        #endregion
        #region textBox1_Leave
        private void textBox1_Leave(object sender, EventArgs e)
        {
            // Leaving the box closes it unless EventSendCalc set bNoHideTextbox.
            if (!bNoHideTextbox) CloseTextBox(false);
        }
        #endregion
        #region textBox1_Enter
        private void textBox1_Enter(object sender, EventArgs e)
        {
            bNoHideTextbox = false;
        }
        #endregion

        #region textBox1_KeyPress
        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Reapplies the axis's write permission on every key. In a writable box, any key
            // except Enter stops live updates from SetValue.
            textBox1.ReadOnly = !WriteEnable;
            if (WriteEnable && e.KeyChar != '\r')
            {
                stopRefresh = true;
            }
        }
        #endregion


        #region OpenTextBox
        /// <summary>
        /// Scrolls the axis into view if needed and opens its box through the double-click path.
        /// Example: axis at list position 7, scroll 2, 4 rows; 2 + 4 ≤ 7, so the scroll becomes 7 -
        /// 4 + 1 = 4 and the row is 3. Returns false for an unknown, hidden, invisible or
        /// box-disabled axis, or when SetVisible(false) stopped the scroll.
        /// </summary>
        public bool OpenTextBox(int LocalAxisIndex)
        {
            bool funcRes = false;
            if (QuataVelLabelList.ContainsKey(LocalAxisIndex) && QuataVelLabelList[LocalAxisIndex].TextBoxEnabled
                    && !QuataVelLabelList[LocalAxisIndex].Hide)
            {
                for (int i = 0; i < ViewControlList.Count; i++)
                {
                    if (ViewControlList[i] == LocalAxisIndex)
                    {
                        if (i < vScroll.Value) VScrollValue = i;
                        if (vScroll.Value + LastControlNumber <= i)
                            VScrollValue = i - LastControlNumber + 1;
                        int CtrlNr = i - vScroll.Value;
                        if (0 <= CtrlNr && CtrlNr < LastControlNumber)
                        {
                            funcRes = true;
                            EventTextBoxOpenedFire(false);
                            QuataVelControl_DoubleClick(LPoslabel[CtrlNr], new EventArgs());
                            EventTextBoxOpenedFire(true);
                            break;
                        }

                    }
                }
            }
            return funcRes;
        }
        #endregion
        #region OpenNextTextBox()
        /// <summary>
        /// Tries each local index after the open one up to Count - 1, then wraps from 0 up to the
        /// open one. If none can open, the box is closed. Local indices are treated as running from
        /// 0 to Count - 1.
        /// </summary>
        public bool OpenNextTextBox()
        {
            bool funcRes = false;
            if (TextBoxProperties.Visible)
            {
                for (int i = TextBoxProperties.LocalAxisIndex + 1; i < QuataVelLabelList.Count; i++)
                {
                    if (this.OpenTextBox(i))
                    {
                        funcRes = true;
                        break;
                    }
                }
                if (!funcRes)
                {
                    for (int i = 0; i < TextBoxProperties.LocalAxisIndex; i++)
                    {
                        if (this.OpenTextBox(i))
                        {
                            funcRes = true;
                            break;
                        }
                    }
                }
                if (!funcRes && textBox1 != null && textBox1.Visible) CloseTextBox(false);
            }
            return funcRes;
        }
        #endregion
        #region OpenPreviousTextBox()
        /// <summary>
        /// Same search as OpenNextTextBox, but downward, wrapping from Count - 1.
        /// </summary>
        public bool OpenPreviousTextBox()
        {
            bool funcRes = false;
            if (TextBoxProperties.Visible)
            {
                for (int i = TextBoxProperties.LocalAxisIndex - 1; i >= 0; i--)
                {
                    if (this.OpenTextBox(i))
                    {
                        funcRes = true;
                        break;
                    }
                }
                if (!funcRes)
                {
                    for (int i = QuataVelLabelList.Count - 1; i > TextBoxProperties.LocalAxisIndex; i--)
                    {
                        if (this.OpenTextBox(i))
                        {
                            funcRes = true;
                            break;
                        }
                    }
                }
                if (!funcRes && textBox1 != null && textBox1.Visible) CloseTextBox(false);
            }
            return funcRes;
        }
        #endregion
        #region CloseTextBox
        /// <summary>
        /// Hide true only hides the box and keeps TextBoxProperties.Visible, so scrolling can
        /// restore it. Hide false also clears the open state and raises EventTextBoxOpened(false).
        /// While bNoHideTextbox is set, the box stays visible and the call is treated as Hide true,
        /// so the state is left untouched.
        /// </summary>
        public void CloseTextBox(bool Hide)
        {
            if (textBox1 != null)
            {
                if (!this.bNoHideTextbox) textBox1.Visible = false;
                else Hide = true;
            }
            if (!Hide)
            {
                TextBoxProperties.Visible = false;
                EventTextBoxOpenedFire(false);
            }

        }
        #endregion
        #region SetTextBoxProperties
        /// <summary>
        /// Finds the row whose text box Top equals the edit box's Top. With no match, ControlIndex
        /// and LocalAxisIndex stay -1.
        /// </summary>
        private void SetTextBoxProperties()
        {
            TextBoxProperties.EditBoxText = textBox1.Text;
            TextBoxProperties.SelectionStart = textBox1.SelectionStart;
            TextBoxProperties.SelectionLength = textBox1.SelectionLength;
            TextBoxProperties.ControlIndex = -1;
            TextBoxProperties.LocalAxisIndex = -1;
            for (int i = 0; i < LastControlNumber; i++)
            {
                if (LPoslabel[i].TextBoxLocation.Y == textBox1.Top)
                {
                    TextBoxProperties.ControlIndex = i;
                    TextBoxProperties.LocalAxisIndex = LPoslabel[i].LocalAxisIndex;
                }
            }
            for (int i = 0; i < LastControlNumber; i++)
            {
                if (ViewControlList.Count > i && ViewControlList[i] == TextBoxProperties.LocalAxisIndex)
                {
                    TextBoxProperties.ViewControlListIndex = i;
                }
            }
            TextBoxProperties.Visible = textBox1.Visible;
        }
        #endregion
        #region textBox1_KeyUp
        private void textBox1_KeyUp(object sender, KeyEventArgs e)
        {
            // Escape is not passed on; textBox1_KeyDown closes the box on it.
            if (e.KeyCode != Keys.Escape) this.OnKeyUp(e);
        }

        #endregion
        #region textBox1_KeyDown
        /// <summary>
        /// Enter, Down, Up, Left and Right commit the typed value. EventTextBoxEnter may cancel it,
        /// which marks the box with ErrorColor. Otherwise EventTextBoxMove reports a direction: 1
        /// right, 2 up, 3 left, 4 Enter or Down. For Enter, Down and Up, DisableNextControl closes
        /// the box instead. Read-only boxes ignore these keys, and other keys go to OnKeyDown.
        /// </summary>
        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    {
                        CloseTextBox(false);
                        break;
                    }
                case Keys.Enter:
                case Keys.Down:
                    {
                        try
                        {
                            if (!textBox1.ReadOnly)
                            {
                                // A parse failure or empty text throws here; the catch fires both
                                // events with axis -1.
                                double tmpValue = CalcTextBoxValue();
                                if (EventTextBoxEnterFire(TextBoxProperties.LocalAxisIndex, tmpValue, textBox1.Text))
                                {
                                    if (QuataVelControl.DisableNextControl)
                                    {
                                        CloseTextBox(false);
                                    }
                                    else
                                    {
                                        EventTextBoxMoveFire(TextBoxProperties.LocalAxisIndex, 4, tmpValue);
                                    }
                                }
                                else
                                {
                                    textBox1.BackColor = VELRETORColors.ErrorColor;
                                }
                            }
                        }
                        catch
                        {
                            EventTextBoxEnterFire(-1, 0, null);
                            EventTextBoxMoveFire(-1, 4, 0);
                        }
                        break;
                    }
                case Keys.Up:
                    {
                        try
                        {
                            if (!textBox1.ReadOnly)
                            {
                                double tmpValue = CalcTextBoxValue();
                                if (EventTextBoxEnterFire(TextBoxProperties.LocalAxisIndex, tmpValue, textBox1.Text))
                                {
                                    if (QuataVelControl.DisableNextControl)
                                    {
                                        CloseTextBox(false);
                                    }
                                    else
                                    {
                                        EventTextBoxMoveFire(TextBoxProperties.LocalAxisIndex, 2, tmpValue);
                                    }
                                }
                                else
                                {
                                    textBox1.BackColor = VELRETORColors.ErrorColor;
                                }
                            }
                        }
                        catch
                        {
                            EventTextBoxEnterFire(-1, 0, null);
                            EventTextBoxMoveFire(-1, 2, 0);
                        }
                        break;
                    }
                case Keys.Left:
                    {
                        try
                        {
                            if (!textBox1.ReadOnly)
                            {
                                // Left commits only when the caret is at the very start with
                                // nothing selected; otherwise it moves the caret as usual.
                                if (textBox1.SelectionStart + textBox1.SelectionLength > 0) break;
                                double tmpValue = CalcTextBoxValue();
                                if (EventTextBoxEnterFire(TextBoxProperties.LocalAxisIndex, tmpValue, textBox1.Text))
                                {
                                    EventTextBoxMoveFire(TextBoxProperties.LocalAxisIndex, 3, tmpValue);
                                }
                                else
                                {
                                    textBox1.BackColor = VELRETORColors.ErrorColor;
                                }
                            }
                        }
                        catch
                        {
                            EventTextBoxEnterFire(-1, 0, null);
                            EventTextBoxMoveFire(-1, 3, 0);
                        }
                        break;
                    }
                case Keys.Right:
                    {
                        try
                        {
                            if (!textBox1.ReadOnly)
                            {
                                // Right commits only when the selection ends at the last
                                // character.
                                if (textBox1.SelectionStart + textBox1.SelectionLength < textBox1.Text.Length) break;
                                double tmpValue = CalcTextBoxValue();
                                if (EventTextBoxEnterFire(TextBoxProperties.LocalAxisIndex, tmpValue, textBox1.Text))
                                {
                                    EventTextBoxMoveFire(TextBoxProperties.LocalAxisIndex, 1, tmpValue);
                                }
                                else
                                {
                                    textBox1.BackColor = VELRETORColors.ErrorColor;
                                }
                            }
                        }
                        catch
                        {
                            EventTextBoxEnterFire(-1, 0, null);
                            EventTextBoxMoveFire(-1, 1, 0);
                        }
                        break;
                    }
                default:
                    {
                        this.OnKeyDown(e);
                        break;
                    }
            }
        }
        #endregion
        #region ValueHalf()
        /// <summary>
        /// Halves the typed value and commits it like Enter, reporting the text with "/2" appended.
        /// For example, "10" sends 5 with the text "10/2".
        /// </summary>
        public void ValueHalf()
        {
            if (textBox1 != null && !textBox1.ReadOnly)
            {
                try
                {
                    double tmpValue = CalcTextBoxValue();
                    tmpValue /= 2.0;
                    if (EventTextBoxEnterFire(TextBoxProperties.LocalAxisIndex, tmpValue, textBox1.Text + "/2"))
                    {
                        if (QuataVelControl.DisableNextControl)
                        {
                            CloseTextBox(false);
                        }
                        else
                        {
                            EventTextBoxMoveFire(TextBoxProperties.LocalAxisIndex, 4, tmpValue);
                        }
                    }
                    else
                    {
                        textBox1.BackColor = VELRETORColors.ErrorColor;
                    }
                }
                catch
                {
                    EventTextBoxEnterFire(-1, 0, null);
                    EventTextBoxMoveFire(-1, 4, 0);
                }
            }
        }

        /// <summary>
        /// Parses the box text in the current culture after mapping both '.' and ',' to its decimal
        /// separator. A leading 'I', in either case, makes the entry relative by adding the stored
        /// value; for example, stored 10.5 and "i2.5" give 13. Text containing '#' returns 0. Empty
        /// text throws on newS[0].
        /// </summary>
        private double CalcTextBoxValue()
        {
            double CurrVal = 0;
            double newVal = 0;
            string newS = textBox1.Text.ToUpper();
            if (Decimal != '.')
                newS = newS.Replace('.', Decimal);
            if (Decimal != ',')
                newS = newS.Replace(',', Decimal);
            if (newS[0] == 'I')
            {
                newS = newS.Substring(1);
                CurrVal = QuataVelLabelList[TextBoxProperties.LocalAxisIndex].Value;
            }
            if (newS.IndexOf("#") == -1) newVal = Convert.ToDouble(newS) + CurrVal;
            return newVal;
        } 
        #endregion
        #region SetdB_DisplayCtrlProperties
        /// <summary>
        /// Resets a display to a 0 to 200 scale with thresholds at 100 and 150 and sizes it to
        /// rectCurrent. When its row shows a stored axis, it also loads that axis's colour, limit
        /// and current value.
        /// </summary>
        private void SetdB_DisplayCtrlProperties(int LocalControlIndex)
        {
            if (this.dB_DisplayCtrl[LocalControlIndex] != null)
            {
                this.dB_DisplayCtrl[LocalControlIndex].SuspendLayout();
                this.dB_DisplayCtrl[LocalControlIndex].MaxValue = 200;
                this.dB_DisplayCtrl[LocalControlIndex].MaxValueLimiteYellow = 150;
                this.dB_DisplayCtrl[LocalControlIndex].MaxValueLimitGreen = 100; 
                this.dB_DisplayCtrl[LocalControlIndex].MinValue = 0;
                this.dB_DisplayCtrl[LocalControlIndex].TextI = "";
                this.dB_DisplayCtrl[LocalControlIndex].Size = rectCurrent.Size;
                if (LocalControlIndex + vScroll.Value < ViewControlList.Count)
                {
                    int localAxisIndex = ViewControlList[LocalControlIndex + vScroll.Value];
                    if (QuataVelLabelList.ContainsKey(localAxisIndex))
                    {
                        this.dB_DisplayCtrl[LocalControlIndex].TextIName = "";
                        this.dB_DisplayCtrl[LocalControlIndex].ForeColor = QuataVelLabelList[localAxisIndex].ForeColor;
                        this.dB_DisplayCtrl[LocalControlIndex].SetValueCurrentLimitReal(QuataVelLabelList[localAxisIndex].CurrentLimit);
                        if (this.dB_DisplayCtrl[LocalControlIndex].MaxValueReal != 0)
                            this.dB_DisplayCtrl[LocalControlIndex].PositionReal = QuataVelLabelList[localAxisIndex].CurrentValue;
                        else this.dB_DisplayCtrl[LocalControlIndex].Position = QuataVelLabelList[localAxisIndex].CurrentValue;
                    }
                }
                this.dB_DisplayCtrl[LocalControlIndex].ResumeLayout();
            }
        } 
        #endregion
        #region CalcWidthFullAxisName
        /// <summary>
        /// Returns two values: the longest axis name in characters, and the widest name in pixels
        /// at TempFontSize plus 10%. The pixel width is measured with a screen Graphics only when
        /// needsize is true; otherwise it stays 0. Example: names "X" and "C1" give 2 characters.
        /// Both values are 0 when no axes are stored.
        /// </summary>
        private int[] CalcWidthFullAxisName(float TempFontSize, bool needsize)
        {
            int[] funcRes = { 0, 0 };
            if (QuataVelLabelList.Count > 0)
            {
                Graphics gTmp = null;
                if (needsize) gTmp = Graphics.FromHwnd(IntPtr.Zero);
                IEnumerator<KeyValuePair<int, QuataVelLabelProperties>> QuataVelLabelListEnum = QuataVelLabelList.GetEnumerator();
                for (int i = 0; i < QuataVelLabelList.Count; i++)
                {
                    if (QuataVelLabelListEnum.MoveNext())
                    {
                        int localAxisIndex = QuataVelLabelListEnum.Current.Value.LocalAxisIndex;
                        if (QuataVelLabelList[localAxisIndex].TextAxis.Length > 0)
                        {
                            funcRes[0] = Math.Max(funcRes[0], QuataVelLabelList[localAxisIndex].TextAxis.Length);
                            if (gTmp != null)
                                using (Font measureFont = new Font(this.Font.Name, TempFontSize, boldNormalstyle))
                                    funcRes[1] = Math.Max(funcRes[1], (int)(gTmp.MeasureString(QuataVelLabelList[localAxisIndex].TextAxis, measureFont).Width * 1.1));
                        }
                        else
                        {
                            funcRes[0] = Math.Max(funcRes[0], 0);
                            funcRes[1] = Math.Max(funcRes[1], 0);
                        }
                    }
                }
                if (gTmp != null)
                    gTmp.Dispose();
            }
            return funcRes;
        }
        #endregion
        #endregion
        #region TextBox
        /// <summary>
        /// Created on first open and reused afterwards. It stays in Controls once shown, and
        /// OnHandleDestroyed disposes it.
        /// </summary>
        private NumericTextBox textBox1;
        /// <summary>
        /// Set by the box's EventSendCalc. While it is true, leaving or closing the box keeps it
        /// visible.
        /// </summary>
        private bool bNoHideTextbox = false;
        #endregion
        #region BD EventTextBoxEnter
        public delegate void EventTextBoxEnterDelegate(int LocalAxisIndex, double ValueSet, string strVal, CancelEventArgs e);
        /// <summary>
        /// Occurs wenn EnterKey in der Sollwerteingabe gedrückt wird.
        /// </summary>
        public event EventTextBoxEnterDelegate EventTextBoxEnter
        {
            add { _rEventTextBoxEnter += value; }
            remove { _rEventTextBoxEnter -= value; }
        }
        private event EventTextBoxEnterDelegate _rEventTextBoxEnter = null;

        /// <summary>
        /// Returns true unless a handler sets Cancel; with no handlers, a value is always accepted.
        /// </summary>
        private bool EventTextBoxEnterFire(int LocalAxisIndex, double Value, string textVal)
        {
            CancelEventArgs e = new CancelEventArgs();
            if (_rEventTextBoxEnter != null)
            {
                _rEventTextBoxEnter(LocalAxisIndex, Value, textVal, e);
            }
            return !e.Cancel;
        }
        #endregion
        #region BD EventTextBoxMove
        public delegate void EventTextBoxMoveDelegate(QuataVelControl sender, int LocalAxisIndex, int Direction, double Value, EventArgs e);

        /// <summary>
        /// Occurs wenn eine Richtungstaste gedrückt wird und der curser am rand des TextBoxes ist.
        /// </summary>
        public event EventTextBoxMoveDelegate EventTextBoxMove
        {
            add { _rEventTextBoxMove += value; }
            remove { _rEventTextBoxMove -= value; }
        }
        private event EventTextBoxMoveDelegate _rEventTextBoxMove;
        /// <summary>
        /// Sends this control, the axis, the direction code from textBox1_KeyDown and the committed
        /// value.
        /// </summary>
        private void EventTextBoxMoveFire(int LocalAxisIndex, int Direction, double Value)
        {
            if (_rEventTextBoxMove != null)
            {
                _rEventTextBoxMove(this, LocalAxisIndex, Direction, Value, new EventArgs());
            }
        }
        #endregion
        /// <summary>
        /// When focus reaches the control, or a row through LPoslabels_GotFocus, it is passed to an
        /// open edit box with its text selected.
        /// </summary>
        private void QuataVelControl_GotFocus(object sender, EventArgs e)
        {
            if (textBox1 != null && this.Controls.Contains(textBox1) && textBox1.Visible)
            {
                textBox1.Focus();
                textBox1.SelectAll();
            }
        }

        /// <summary>
        /// Focus on a row or display is raised as this control's GotFocus.
        /// </summary>
        private void LPoslabels_GotFocus(object sender, EventArgs e)
        {
            this.OnGotFocus(e);
        }
        #region SetCalcFontEnabled
        /// <summary>
        /// Turning it on refits the font at once.
        /// </summary>
        public void SetCalcFontEnabled(bool iCalcFontEnabled)
        {
            CalcFontEnabled = iCalcFontEnabled;
            if (iCalcFontEnabled) CalcFontSize();
        }
        #endregion

        #region SetChannelIndex
        /// <summary>
        /// Sets the channel text of every axis to ChannelIndex + 1, or clears it, then sets the
        /// channel width to that number's digit count. Config.PosCHannelIndexHidden forces the text
        /// off. The fields are set before the loop because the refresh that SetTextChannel triggers
        /// rebinds rows from them.
        /// </summary>
        public void SetChannelIndex(int iChannelIndex, bool iTextChannelEnable)
        {
            if (Config.PosCHannelIndexHidden) iTextChannelEnable = false;
            if (ChannelIndex != iChannelIndex || TextChannelEnable != iTextChannelEnable)
            {
                ChannelIndex = iChannelIndex;
                TextChannelEnable = iTextChannelEnable;
                IEnumerator<KeyValuePair<int, QuataVelLabelProperties>> QuataVelLabelListEnum = QuataVelLabelList.GetEnumerator();
                List<int> ChangeLocalAxisIndex = new List<int>();
                for (int i = 0; i < QuataVelLabelList.Count; i++)
                {
                    if (QuataVelLabelListEnum.MoveNext())
                    {
                        int newLAI = QuataVelLabelListEnum.Current.Value.LocalAxisIndex;
                        ChangeLocalAxisIndex.Add(newLAI);
                    }
                }

                for (int i = 0; i < ChangeLocalAxisIndex.Count; i++)
                {
                    int LocalAxisIndex = ChangeLocalAxisIndex[i];
                    if (iTextChannelEnable)
                        SetTextChannel(LocalAxisIndex, (ChannelIndex + 1).ToString());
                    else
                    {
                        SetTextChannel(LocalAxisIndex, "");
                    }
                }
                ChangeLocalAxisIndex.Clear();

                SetLengthChannel((ChannelIndex + 1).ToString().Length);

                ChannelIndex = iChannelIndex;
                TextChannelEnable = iTextChannelEnable;
            }
        }
        #endregion

        #region SetControlnumber
        /// <summary>
        /// Fixes the row count and stops CalcVScroll from recounting rows from the height.
        /// </summary>
        public void SetControlNumber(int iControlNumber)
        {
            CalcControlNumberEnable = false;
            ControlNumber = iControlNumber;
        }
        #endregion
        #region Perform AutomaticCalc
        /// <summary>
        /// Turning either flag back on takes effect at the next CalcVScroll or layout; nothing is
        /// recalculated here.
        /// </summary>
        public void SetCalcControlLocationEnable(bool iCalcControlLocationEnable)
        {
            CalcControlLocationEnable = iCalcControlLocationEnable;
        }
        public void SetCalcControlNumberEnable(bool iCalcControlNumberEnable)
        {
            CalcControlNumberEnable = iCalcControlNumberEnable;
        }
        #endregion
        #region Remove
        /// <summary>
        /// Removes an axis's settings. The visible-axis list is rebuilt only if the axis was
        /// Visible, since only then was it in that list.
        /// </summary>
        public void ClearFromList(int LocalAxisIndex)
        {
            if (QuataVelLabelList.ContainsKey(LocalAxisIndex))
            {
                bool vis = false;
                if (QuataVelLabelList[LocalAxisIndex].Visible) vis = true;
                QuataVelLabelList.Remove(LocalAxisIndex);
                if (vis) CalcViewControlList();
            }
        }
        #endregion
        #region ClearControls
        /// <summary>
        /// Detaches rows, displays and the scroll bar from Controls while keeping them alive. The
        /// first caller with a nonzero index takes hold, and later calls do nothing until
        /// DrawControls with the same index releases it. A call with 0 detaches without taking
        /// hold.
        /// </summary>
        public void ClearControls(int iSenderIndex)
        {
            if (SenderIndex == 0)
            {
                SenderIndex = iSenderIndex;
                for (int i = 0; i < LastControlNumber; i++)
                {
                    if (LPoslabel[i] != null && this.Controls.Contains(LPoslabel[i]))
                        this.Controls.Remove(LPoslabel[i]);
                    if (this.dB_DisplayCtrl[i] != null && this.Controls.Contains(this.dB_DisplayCtrl[i]))
                    {
                        this.Controls.Remove(this.dB_DisplayCtrl[i]);
                    }
                }
                if (vScroll != null && this.Controls.Contains(vScroll))
                {
                    this.Controls.Remove(vScroll);
                }
            }
        }
        #endregion
        #region DrawControls
        /// <summary>
        /// Reattaches the rows, the enabled displays and, if allowed, the scroll bar, then releases
        /// the hold. A different sender index does nothing.
        /// </summary>
        public void DrawControls(int iSenderIndex)
        {
            if (iSenderIndex == SenderIndex)
            {
                for (int i = 0; i < LastControlNumber; i++)
                {
                    if (LPoslabel[i] != null && !this.Controls.Contains(LPoslabel[i]))
                        this.Controls.Add(LPoslabel[i]);
                    if (this.dB_DisplayCtrl[i] != null && !this.Controls.Contains(this.dB_DisplayCtrl[i]) && CurrentControlEnable)
                    {
                        this.Controls.Add(this.dB_DisplayCtrl[i]);
                    }
                }
                if (vScroll != null && !this.Controls.Contains(vScroll) && VscrollVisible)
                {
                    this.Controls.Add(vScroll);
                }
                SenderIndex = 0;
            }
        }
        #endregion
        #region SetMaxFontSize
        /// <summary>
        /// Also shrinks the current font at once when it is above a positive limit; a limit of 0 or
        /// below removes the limit.
        /// </summary>
        public void SetMaxFontSize(float iMaxFontSize)
        {
            MaxFontSize = iMaxFontSize;
            if (this.Font.Size > iMaxFontSize && iMaxFontSize > 0) this.Font = new Font(this.Font.Name, iMaxFontSize, this.Font.Style);
        }
        #endregion
        #region SetVisible
        /// <summary>
        /// Besides Visible, sets InVisible, which stops setters from touching the rows; the stored
        /// settings reach the rows on the next rebind.
        /// </summary>
        public void SetVisible(bool iVisible)
        {
            this.Visible = iVisible;
            InVisible = iVisible;
        }
        #endregion
        #region SetMachineNoEmg
        /// <summary>
        /// Rows in use get ChangeMachPosByMouse set to the inverse of machOn, and rows created
        /// later copy it, but only while VisibleLimit is set; otherwise only the state is stored.
        /// </summary>
        public void SetMachineNoEmg(bool machOn)
        {
            machineOn = machOn;
            if (this.VisibleLimit)
            {
                machineSetOnOff = true;
                for (int i = 0; i < this.LastControlNumber; ++i)
                {
                    if (LPoslabel[i] != null)
                    {
                        LPoslabel[i].ChangeMachPosByMouse = !machineOn;
                    }
                }
            }
        }
        #endregion
        #region GetcontrolNumber
        public int GetcontrolNumber()
        {
            // Number of rows in use.
            return LastControlNumber;
        }
        #endregion
        #region BD EventTextBoxOpened
        /// <summary>
        /// Fired with true when the box has opened, and with false when it closes or is about to be
        /// placed again.
        /// </summary>
        public delegate void EventTextBoxOpenedDelegate(bool Value, EventArgs e);
        /// <summary>
        /// Occurs wenn Textbox geöffnet wurde.
        /// </summary>
        public event EventTextBoxOpenedDelegate EventTextBoxOpened
        {
            add { _rEventTextBoxOpened += value; }
            remove { _rEventTextBoxOpened -= value; }
        }
        private event EventTextBoxOpenedDelegate _rEventTextBoxOpened = null;
        private void EventTextBoxOpenedFire(bool Value)
        {
            if (_rEventTextBoxOpened != null)
                _rEventTextBoxOpened(Value, new EventArgs());
        }
        #endregion
        #region TexboxOpened()
        public bool TextboxOpened()
        {
            // Reports the remembered open state, which stays true while scrolling has only hidden
            // the box.
            return TextBoxProperties.Visible;
        }
        #endregion
        #region TexboxFocused()
        public void TextboxFocused()
        {
            if (textBox1 != null)
            {
                textBox1.Focus();
            }
        }
        #endregion
        #region SetRotValue
        /// <summary>
        /// A change in either the axis number or the value counts. Rows show them as
        /// ValueRotateAxis and ValueRotate.
        /// </summary>
        public void SetRotValue(int localAxisIndex, byte axisNr, double dRotVal)
        {
            QuataVelLabelProperties TempProperties = new QuataVelLabelProperties();
            bool controlneedcalc = CheckProperties(localAxisIndex, ref TempProperties);
            bool dochange = true;
            if (TempProperties.PropertyRotateAxis == axisNr && TempProperties.RotateValue == dRotVal)
                dochange = false;
            TempProperties.PropertyRotateAxis = axisNr;
            TempProperties.RotateValue = dRotVal;
            QuataVelLabelList.Add(localAxisIndex, TempProperties);
            if (controlneedcalc) CalcViewControlList();
            if (dochange)
            {
                int ControlIndex = CalcControlIndex(localAxisIndex);
                if (ControlIndex >= 0 && ControlIndex < LastControlNumber && InVisible)
                {
                    LPoslabel[ControlIndex].ValueRotateAxis = axisNr;
                    LPoslabel[ControlIndex].ValueRotate = dRotVal;
                }
            }
        }
        #endregion
        #region SetSlantValue
        /// <summary>
        /// Same pattern as SetRotValue, for the slant axis number and value.
        /// </summary>
        public void SetSlantValue(int localAxisIndex, byte axisNr, double dSlantVal)
        {
            QuataVelLabelProperties TempProperties = new QuataVelLabelProperties();
            bool controlneedcalc = CheckProperties(localAxisIndex, ref TempProperties);
            bool dochange = true;
            if (TempProperties.PropertySlantAxis == axisNr && TempProperties.SlantValue == dSlantVal)
                dochange = false;
            TempProperties.PropertySlantAxis = axisNr;
            TempProperties.SlantValue = dSlantVal;
            QuataVelLabelList.Add(localAxisIndex, TempProperties);
            if (controlneedcalc) CalcViewControlList();
            if (dochange)
            {
                int ControlIndex = CalcControlIndex(localAxisIndex);
                if (ControlIndex >= 0 && ControlIndex < LastControlNumber && InVisible)
                {
                    LPoslabel[ControlIndex].ValueSlantAxis = axisNr;
                    LPoslabel[ControlIndex].ValueSlant = dSlantVal;
                }
            }
        } 
        #endregion
        #region Dispose
        /// <summary>
        /// Unhooks and disposes every row slot, display slot and the scroll bar, then disposes the
        /// control itself.
        /// </summary>
        public void DisposeControls()
        {
            for (int i = 0; i < Config.NumberOfAxes; ++i)
            {
                if (LPoslabel[i] != null)
                {
                    LPoslabel[i].GotFocus -= LPoslabels_GotFocus;
                    LPoslabel[i].DoubleClick -= QuataVelControl_DoubleClick;
                    LPoslabel[i].Click -= new EventHandler(QuataVelControl_Click);
                    LPoslabel[i].KeyDown -= new KeyEventHandler(QuataVelControl_KeyDown);
                    LPoslabel[i].KeyUp -= new KeyEventHandler(QuataVelControl_KeyUp);
                    LPoslabel[i].MouseDown -= new MouseEventHandler(QuataVelControl_MouseDown);
                    LPoslabel[i].MouseMove -= new MouseEventHandler(QuataVelControl_MouseMove);
                    LPoslabel[i].MouseUp -= new MouseEventHandler(QuataVelControl_MouseUp);
                    LPoslabel[i].EventChangeMachPos -= QuataVelLabel_EventChangeMachPos;
                    LPoslabel[i].Dispose();
                }
                LPoslabel[i] = null;
                if (this.dB_DisplayCtrl[i] != null)
                {
                    this.dB_DisplayCtrl[i].GotFocus -= LPoslabels_GotFocus;
                    this.dB_DisplayCtrl[i].KeyDown -= new KeyEventHandler(QuataVelControl_KeyDown);
                    this.dB_DisplayCtrl[i].KeyUp -= new KeyEventHandler(QuataVelControl_KeyUp);
                    this.dB_DisplayCtrl[i].MouseDown -= new MouseEventHandler(QuataVelControl_MouseDown);
                    this.dB_DisplayCtrl[i].MouseMove -= new MouseEventHandler(QuataVelControl_MouseMove);
                    this.dB_DisplayCtrl[i].MouseUp -= new MouseEventHandler(QuataVelControl_MouseUp);
                    this.dB_DisplayCtrl[i].Dispose();
                }
                this.dB_DisplayCtrl[i] = null;
            }
            if (vScroll != null)
            {
                vScroll.ValueChanged -= new EventHandler(vScroll_ValueChanged);
                vScroll.Dispose();
                vScroll = null;
            }
            base.Dispose();
        }
        #endregion
        #region SetLimit
        /// <summary>
        /// Stores the min and max for the axis unless both equal -10, replacing an existing value
        /// only when it differs. All three values are passed to the row if it is on screen, and
        /// vScroll_ValueChanged applies the stored pair again when the row is rebound.
        /// </summary>
        public void SetLimit(int localAxisIndex, double dAct, double dMin, double dMax)
        {
            if (dMin != -10 || dMax != -10)
            {
                if (LimitPosMin == null) LimitPosMin = new SortedList<int, double>();
                if (LimitPosMax == null) LimitPosMax = new SortedList<int, double>();
                int limInd = LimitPosMin.Keys.IndexOf(localAxisIndex);
                int limInd2 = LimitPosMax.Keys.IndexOf(localAxisIndex);
                if (limInd < 0) LimitPosMin.Add(localAxisIndex, dMin);
                else if (LimitPosMin.Values[limInd] != dMin)
                {
                    LimitPosMin.Remove(localAxisIndex);
                    LimitPosMin.Add(localAxisIndex, dMin);
                }
                if (limInd2 < 0) LimitPosMax.Add(localAxisIndex, dMax);
                else if (LimitPosMax.Values[limInd2] != dMax)
                {
                    LimitPosMax.Remove(localAxisIndex);
                    LimitPosMax.Add(localAxisIndex, dMax);
                }
            }
            int ControlIndex = CalcControlIndex(localAxisIndex);
            if (ControlIndex >= 0 && ControlIndex < LastControlNumber && InVisible)
            {
                LPoslabel[ControlIndex].SetLimitMinMax(dAct, dMin, dMax);
            }
        } 
        #endregion
        #endregion
        #endregion
        #region Structs
        /// <summary>
        /// Per-axis settings. As a value type, an entry read from QuataVelLabelList is a copy, so
        /// changes count only after it is added back, as every CheckProperties caller does.
        /// </summary>
        private struct QuataVelLabelProperties
        {
            public int CurrentValue;
            public bool Enabled;
            public bool EnabledGraph;
            public Color ForeColor;
            public Color BackColor;
            public int GlobalAxisIndex;
            public bool Hide;
            public int LengthAxisName;
            public int LengthChannel;
            public int LengthFrac;
            public int LengthReal;
            public bool Linear;
            public int LocalAxisIndex;
            public bool PropertyAny;
            public byte PropertyBraked;
            public bool PropertyNoloop;
            public bool PropertyRefOK;
            public bool SignEnabled;
            public string TextAxis;
            public bool TextBoxEnabled;
            public string TextChannel;
            public string TextUnit;
            public double Value;
            public double HValue;
            public int HValueNr;
            public bool Visible;
            public bool TextBoxWriteEnabled;
            public bool PropertyDiam;
            public bool VisibleDiam;
            public byte PropertyRotateAxis;
            public double RotateValue;
            public bool CommonEnabled;
            public double CommonValue;
            public float CurrentLimit;
            public byte PropertySlantAxis;
            public double SlantValue;
        }

        /// <summary>
        /// Snapshot of the edit box: the row and axis it covered, its text and selection, whether
        /// it was edited, and whether it counts as open.
        /// </summary>
        private struct STextBoxProperties
        {
            public int ControlIndex;
            public string EditBoxText;
            public bool Edited;
            public int LocalAxisIndex;
            public int SelectionLength;
            public int SelectionStart;
            public int ViewControlListIndex;
            public bool Visible;
        }
        #endregion
    }
}
