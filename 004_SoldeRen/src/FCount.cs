/*
 * Shows one channel's time meters and part counters, read from
 * TimersCounters.ChTimersCounters[ChannelIndex], and lets the user edit some of them. A single
 * floating NumericTextBox is moved over the editable counter labels; moving it to another label or
 * hiding it commits the typed value through ParamClass.ModifyParam. Edited time controls write
 * through the same ParamClass. Live data comes in from three places: a parts-count event, a
 * parameter-modified event and the form timer. Two check menu items, micount7 and micount8, show
 * or hide the timer and counter panels. Their state is saved as form properties 0 and 1 and
 * encoded as bits in ViewParam, and every layout is computed from ClientSizeMain in OnResize and
 * SetControlLocation.
 */
namespace SoldeRen
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using CalraDor;
    using CalvoLio;
    using AlnoTo;
    using Common = AlnoTo.Common;
    using AlnoTo.Channel;
    using AlnoTo.Direct.Parameters;
    using AlnoTo.Parameters;
    using TelmeDor;

    /// <summary>
    /// Beschreibung für FCount.
    /// </summary>
    public class FCount : TouchForm
    {
        /// <summary>
        /// Upper font size limit, applied only when Display.FullScreen.Width is 1024 or less; used
        /// by both the Font setter and OnResize.
        /// </summary>
        private float maxDrawFSize = 31.3f;
        /// <summary>
        /// Parameter writer handed in by the constructor and used for every counter and time write.
        /// DisposeAll sets it to null, so no write may happen after disposal.
        /// </summary>
        private ParamClass pClass;
        /// <summary>
        /// Shared by all FCount instances. micount6 sets it, and each instance compares it with its
        /// own bShowDayHours in OnActivated, so a change made in one window is applied to the
        /// others when they are next activated.
        /// </summary>
        public static bool ShowDayHours;
        /// <summary>
        /// Style for every font this form builds. It is read once from Config when the type is
        /// initialised, so later Config changes are not picked up.
        /// </summary>
        private static FontStyle fontstyle = Config.FontStyleText;
        /// <summary>
        /// Starts true while the static ShowDayHours defaults to false, so the first activation
        /// sees a difference and calls SetTimeDayHours(false) once.
        /// </summary>
        private bool bShowDayHours = true;


        /// <summary>
        /// Selects the four-row counter layout in SetControlSize and SetControlLocation, and the
        /// divisor 5 instead of 4 for the timer-panel height in OnResize. Nothing in this class
        /// assigns it after initialisation.
        /// </summary>
        private bool bNewMode = true;
        /// <summary>
        /// Set by any key press in the editor and cleared whenever the focused label changes. While
        /// it is true, PartsCountReading stops copying live counter values into the editor, so
        /// incoming data cannot overwrite what the user is typing.
        /// </summary>
        private bool EditBoxWrite;
        /// <summary>
        /// Position in LabelList of the label the editor sits over; -1 means the editor is hidden.
        /// Read it directly, not through FocusIndex, wherever a side-effect-free value is needed.
        /// </summary>
        private int iFocusIndex = -1;
        /// <summary>
        /// False while InitializeComponent runs. It keeps the Font setter and OnResize from scaling
        /// to a client size that is not final yet; the constructor sets it just after the lists are
        /// built.
        /// </summary>
        private bool AfterInit;
        /// <summary>
        /// Labels that can be edited through textBox1, in FocusIndex order: 0 is TbPartsCount and 1
        /// is TbPartsRequ. FocusIndex wraps against this count.
        /// </summary>
        private List<VELRETORLabel> LabelList = new List<VELRETORLabel>();
        /// <summary>
        /// Time controls in row order, matching TimerLabelList one to one. SetControlSize sizes the
        /// timer labels from TsBoxList[0], so the first entry must stay present.
        /// </summary>
        private List<VELRETORTimeSpanControl> TsBoxList = new List<VELRETORTimeSpanControl>();
        /// <summary>
        /// Caption and value labels of the counter panel. They share one capped font and the
        /// editor's height, set in SetControlFont.
        /// </summary>
        private List<VELRETORLabel> CounterLabelList = new List<VELRETORLabel>();
        /// <summary>
        /// Caption labels of the timer rows, in the same order as TsBoxList.
        /// </summary>
        private List<VELRETORLabel> TimerLabelList = new List<VELRETORLabel>();
        /// <summary>
        /// Height of the timer panel when both panels are visible. OnResize computes it, and the
        /// menu commands and SetViewState reuse it.
        /// </summary>
        private int saveTimerSize;
        /// <summary>
        /// Last client size OnResize acted on. It starts at 1x1, so the first real resize always
        /// differs and runs the full layout.
        /// </summary>
        private Size WindowsSize = new Size(1, 1);

        /// <summary>
        /// Setting this commits the editor's text to the label it is leaving, and to the matching
        /// parameter, before moving the editor over the new label. Any value of -1 or less hides
        /// the editor.
        /// </summary>
        private int FocusIndex
        {
            get
            {
                return this.iFocusIndex;
            }
            set
            {
                // Wraps the index at both ends. With two labels, Down from index 1 gives 2, which
                // becomes 0. Up from -1 gives -2, which becomes 1. Up from 0 gives -1, which hides
                // the editor.
                if (value >= this.LabelList.Count) value = 0;
                if (value < -1) value = LabelList.Count - 1;
                // Commits only when the index really changes. Assigning the current index again,
                // as OnResize does, only repositions the editor.
                if (value != this.iFocusIndex)
                {
                    // ändern in alten Label:
                    if (this.textBox1.Text != "")
                    {
                        // Becomes true when the write must be skipped: either counter access is
                        // protected, or no label was focused before, in which case there is
                        // nothing to commit.
                        bool err = false;
                        if (this.iFocusIndex > -1)
                        {
                            // Under access protection the message appears only if the text was
                            // actually changed, but the write is blocked either way.
                            if (Common.State.NCAccessProtect[(int)State._access.scount])
                            {
                                if (this.LabelList[this.FocusIndex].Text != this.textBox1.Text)
                                {
                                    VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc07_TRCTR);
                                }
                                err = true;
                            }
                            // The label shows the new text before the parameter write. If the
                            // conversion below fails, SetAllCurrentValue puts the machine values
                            // back.
                            if (!err) this.LabelList[this.FocusIndex].Text = this.textBox1.Text;
                        }
                        else
                        {
                            err = true;
                        }
                        // The editor is recognised by its location: it is always placed on a
                        // label's bounds, so its Location equals that label's Location.
                        if (this.textBox1.Location == this.TbPartsCount.Location)
                        {
                            try
                            {
                                // The parameter index is ChannelIndex + 1. The text is parsed as
                                // UInt32 and formatted again, so "007" is written as "7". Empty
                                // text, signs, letters or values above 4294967295 throw and end in
                                // the catch.
                                if (!err)
                                    pClass.ModifyParam((uint)ParamDefines.GRP_COUNTS_INDEX, this.ChannelIndex + 1,
                                        Convert.ToUInt32(this.TbPartsCount.Text).ToString());
                            }
                            catch
                            {
                                // Reports the bad input and reloads every displayed value from the
                                // counters, which also undoes the label text set above.
                                VELRETORMessageBox.Show(this, SoldeRen_Language.FCount_Invalid_Value);
                                this.SetAllCurrentValue();
                            }
                        }
                        // Same commit for the required-parts label under GRP_COUNTS_REQU.
                        if (this.textBox1.Location == this.TbPartsRequ.Location)
                        {
                            try
                            {
                                if (!err)
                                    pClass.ModifyParam((uint)ParamDefines.GRP_COUNTS_REQU, this.ChannelIndex + 1,
                                        Convert.ToUInt32(this.TbPartsRequ.Text).ToString());
                            }
                            catch
                            {
                                VELRETORMessageBox.Show(this, SoldeRen_Language.FCount_Invalid_Value);
                                this.SetAllCurrentValue();
                            }
                        }
                        // Same commit pattern for the total-parts label under GRP_COUNTS_TOTAL.
                        if (this.textBox1.Location == this.TbPartsTotal.Location)
                        {
                            try
                            {
                                if (!err)
                                    pClass.ModifyParam((uint)ParamDefines.GRP_COUNTS_TOTAL, this.ChannelIndex + 1,
                                        Convert.ToUInt32(this.TbPartsTotal.Text).ToString());
                            }
                            catch
                            {
                                VELRETORMessageBox.Show(this, SoldeRen_Language.FCount_Invalid_Value);
                                this.SetAllCurrentValue();
                            }
                        }
                    }
                    // A new label starts with no typing recorded, so live updates may fill the
                    // editor again.
                    this.EditBoxWrite = false;
                    // The constructor removes textBox1 from the panel. It is added back here on
                    // the first focus change, and AddControlEventToForm wires it to the form's
                    // events at the same time.
                    if (!this.panelCounters.Controls.Contains(this.textBox1))
                    {
                        this.panelCounters.Controls.Add(this.textBox1);
                        this.AddControlEventToForm(this.textBox1);
                    }
                    // Loads the newly focused label's value into the editor.
                    if (value > -1) this.textBox1.Text = this.LabelList[value].Text;
                }
                if (value > -1)
                {
                    // When the editor comes back from hidden, its text is refreshed from the label
                    // even if the index did not change.
                    if (!this.textBox1.Visible)
                    {
                        this.EditBoxWrite = false;
                        this.textBox1.Visible = true;
                        this.textBox1.Text = this.LabelList[value].Text;
                    }
                    this.textBox1.BringToFront();
                    // The editor covers the label exactly and uses the full form font, not the
                    // capped label font.
                    this.textBox1.Bounds = this.LabelList[value].Bounds;
                    this.textBox1.Font = this.Font;
                    // Focus is taken only when the form is active and shown, so a resize or live
                    // update does not take focus from another window.
                    if (this.Activ && this.OpenedAndVisible)
                    {
                        this.textBox1.Focus();
                    }
                    // Selects all only when the index changes, so repositioning on resize leaves
                    // the caret where it was.
                    if (value != this.iFocusIndex)
                    {
                        this.textBox1.SelectAll();
                    }
                }
                else
                {
                    // Hiding does not commit by itself. The commit happened above, because -1
                    // differs from the old index.
                    this.textBox1.Visible = false;
                }
                // Stored last, because the commit above must still see the index of the label
                // being left.
                iFocusIndex = value;
            }
        }

        /// <summary>
        /// Any character typed marks the editor as user-edited until the focus changes.
        /// </summary>
        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            this.EditBoxWrite = true;
        }

        /// <summary>
        /// Escape puts back the label's text and moves focus to the form. The label stays focused,
        /// so a later commit writes the unchanged value. Handled stops the key from being processed
        /// further.
        /// </summary>
        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                if (this.iFocusIndex >= 0 && this.iFocusIndex < this.LabelList.Count)
                {
                    this.textBox1.Text = this.LabelList[this.iFocusIndex].Text;
                }
                else
                {
                    this.textBox1.Text = "";
                }
                this.Focus();
                e.Handled = true;
            }
        }

        /// <summary>
        /// The width-based size overrides any size a caller asks for; only the font name and the
        /// shared style are kept.
        /// </summary>
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                if (this.AfterInit)
                {
                    // Size is client width / 25.5 * ScaleDPI, cut to one decimal place, with a
                    // minimum of 2. For example, width 566 at scale 1 gives 22.196, which becomes
                    // 22.1. Width 900 gives 35.2, which is capped to 31.3 on screens up to 1024
                    // wide.
                    float _size = ((float)this.ClientSizeMain.Width / 25.5f) * Config.ScaleDPI;
                    _size = (int)(_size * 10f) / 10f;
                    if (_size < 2) _size = 2;
                    if (Display.FullScreen.Width <= 1024)
                    {
                        if (_size > this.maxDrawFSize) _size = this.maxDrawFSize;
                    }
                    value = new System.Drawing.Font(value.Name, _size, fontstyle);
                }
                base.Font = value;
                // Pushes the font to the child controls. This also runs during
                // InitializeComponent, when the control lists are still empty.
                SetControlFont();
            }
        }

        /// <summary>
        /// The order matters here. The lists are filled right after InitializeComponent. The editor
        /// is taken out of the panel so that it stays hidden until FocusIndex places it. AfterInit
        /// is set before the channel and events are assigned, so later font changes scale.
        /// </summary>
        public FCount(int initIndex, int initChIndex, FormClassEnum initFormclass, string initComment,
            ParamClass ipClass)
        {
            // Set before InitializeComponent and replaced by initFormclass further down.
            this.FormClass = FormClassEnum.FCount;
            this.InitializeComponent();
            this.SuspendLayout();
            AddControlsToLists();
            if (this.panelCounters.Controls.Contains(this.textBox1))
            {
                this.panelCounters.Controls.Remove(this.textBox1);
            }
            this.AfterInit = true;
            this.AutoScroll = false;
            this.captionBar.MoveBtnVisible = true;
            this.SendShowKeyboardVisible = true;
            this.Index = initIndex;
            this.FormClass = initFormclass;
            // Through the overridden setter this reads the channel's counters and refreshes the
            // M-code header, but only if the value differs from the base default.
            this.ChannelIndex = initChIndex;
            this.pClass = ipClass;
            this.HelpId = "590";
            // Four subscriptions follow. Three are on shared or static sources and are removed
            // again in OnClosed.
            TimersCounters.EventPartsCount += RtInterface_EventPartsCount;
            AlnoTo.Parameters.Params.EventParModified += NCTEventClass_EventParModified;
            this.TimerTick += FCount_TimerTick;
            TelmeDor.VELRETOREventClass.EventUserWinVisibleModified += NCTEventClass_EventUserWinVisibleModified;
            this.SetLanguageModified();
            // micount5 gets its handler here; InitializeComponent wires the other command items.
            micount5.Command += new VelretorMenuItem.tCommand(this.Micount5_Command);
            this.labelCounters.DoubleClick += new System.EventHandler(this.LabelCounters_DoubleClick);
            this.ResumeLayout(false);
            // Colors are applied after layout resumes, using the form's current BackColor and
            // ForeColor.
            this.SetMyFormStyle();
        }

        /// <summary>
        /// Applies the user level. Above 2 the editor becomes read-only and all six time controls
        /// are disabled; at 2 or below they are enabled. OnLoad calls this once with null
        /// arguments.
        /// </summary>
        void NCTEventClass_EventUserWinVisibleModified(object sender, EventArgs e)
        {
            byte securityLevel = Config.SecurityLevel;
            this.textBox1.ReadOnly = securityLevel > 2;
            // TsUserTime.Enabled is computed once and copied to the other five time controls.
            this.TsUserTime.Enabled = securityLevel <= 2;
            this.TsOpTime.Enabled = this.TsUserTime.Enabled;
            this.TsMainTime.Enabled = this.TsUserTime.Enabled;
            this.TsCutTime.Enabled = this.TsUserTime.Enabled;
            this.TsPartTime.Enabled = this.TsUserTime.Enabled;
            this.TsPartTimeLast.Enabled = this.TsUserTime.Enabled;
        }

        /// <summary>
        /// Not used with autoresize == true.
        /// Situation: controls resizable without functionality; see Resize event.
        /// </summary>
        public override void DoResizeControls()
        {
        }

        /// <summary>
        /// Left empty: this form does not record original sizes, because OnResize recomputes the
        /// whole layout from the client size.
        /// </summary>
        public override void StoreOriginalSizes()
        {
        }

        /// <summary>
        /// Applies the shared style first, then this form's own colors on top of it.
        /// </summary>
        public override void SetFormStyle()
        {
            base.SetFormStyle();
            this.SetMyFormStyle();
        }

        /// <summary>
        /// Editable time controls (cut, operating, user) get the edit colors. Read-only displays
        /// take the form colors, and both section headers use the alternate background.
        /// </summary>
        private void SetMyFormStyle()
        {
            this.SuspendLayout();
            this.panelCounters.SetColors(this.BackColor, this.ForeColor, Display.ColorActiveBorder);
            this.panelTime.SetColors(this.BackColor, this.ForeColor, Display.ColorActiveBorder);
            this.ClientPanel.BackColor = this.BackColor;
            this.TsMainTime.BackColor = this.BackColor;
            this.TsMainTime.ForeColor = this.ForeColor;
            this.TbPartsToday.BackColor = this.BackColor;
            this.TbPartsToday.ForeColor = this.ForeColor;
            this.TbPartsTotal.BackColor = this.BackColor;
            this.TbPartsTotal.ForeColor = this.ForeColor;
            this.LPartsToday.SetColors(this.BackColor, this.ForeColor, Display.ColorActiveBorder);
            this.LCutTime.SetColors(this.BackColor, this.ForeColor, Display.ColorActiveBorder);
            this.LPartsCount.SetColors(this.BackColor, this.ForeColor, Display.ColorActiveBorder);
            this.LPartsRequ.SetColors(this.BackColor, this.ForeColor, Display.ColorActiveBorder);
            this.LPartsTotal.SetColors(this.BackColor, this.ForeColor, Display.ColorActiveBorder);
            this.LPartTime.SetColors(this.BackColor, this.ForeColor, Display.ColorActiveBorder);
            this.LPartTimeLast.SetColors(this.BackColor, this.ForeColor, Display.ColorActiveBorder);
            this.LUserTime.SetColors(this.BackColor, this.ForeColor, Display.ColorActiveBorder);
            this.LOpTime.SetColors(this.BackColor, this.ForeColor, Display.ColorActiveBorder);
            this.LMainTime.SetColors(this.BackColor, this.ForeColor, Display.ColorActiveBorder);
            this.TbPartsCount.ForeColor = this.ForeColor;
            this.TbPartsCount.BorderColor = Display.ColorActiveBorder;
            this.TbPartsToday.BackColor = this.BackColor;
            this.TbPartsToday.ForeColor = this.ForeColor;
            this.TbPartsToday.BorderColor = Display.ColorActiveBorder;
            this.TbPartsTotal.BackColor = this.BackColor;
            this.TbPartsTotal.ForeColor = this.ForeColor;
            this.TbPartsTotal.BorderColor = Display.ColorActiveBorder;
            this.TbPartsRequ.ForeColor = this.ForeColor;
            this.TbPartsRequ.BorderColor = Display.ColorActiveBorder;
            // Both section headers use ColorAlternateBack so they stand out from the rows below.
            this.labelCounters.SetColors(Display.ColorAlternateBack, this.ForeColor, Display.ColorActiveBorder);
            this.labelTimers.SetColors(Display.ColorAlternateBack, this.ForeColor, Display.ColorActiveBorder);
            // Only the three time controls that can be edited get the edit colors.
            this.TsCutTime.ForeColor = Display.ColorEditText;
            this.TsCutTime.BackColor = Display.ColorEditBack;
            this.TsOpTime.ForeColor = Display.ColorEditText;
            this.TsOpTime.BackColor = Display.ColorEditBack;
            this.TsUserTime.ForeColor = Display.ColorEditText;
            this.TsUserTime.BackColor = Display.ColorEditBack;
            this.TsPartTime.ForeColor = this.ForeColor;
            this.TsPartTime.BackColor = this.BackColor;
            this.TsPartTimeLast.ForeColor = this.ForeColor;
            this.TsPartTimeLast.BackColor = this.BackColor;
            this.TsPartTimeLast.BorderStyle = BorderStyle.FixedSingle;
            this.ResumeLayout();
        }

        /// <summary>
        /// Changing the channel reloads the counters and the counter header for the new channel.
        /// Assigning the same value again does nothing.
        /// </summary>
        public override int ChannelIndex
        {
            get
            {
                return base.ChannelIndex;
            }
            set
            {
                if (base.ChannelIndex != value)
                {
                    base.ChannelIndex = value;
                    this.PartsCountReading();
                    // A list index of -1 makes the handler treat this as a full refresh and
                    // re-read the M-code.
                    this.NCTEventClass_EventParModified(-1, -1);
                }
            }
        }

        /// <summary>
        /// Only the list index is checked; valueindex is ignored. If GetInt64 returns a negative
        /// value, the header keeps its current text. Note that this read uses ChannelIndex
        /// directly, while ModifyParam calls use ChannelIndex + 1.
        /// </summary>
        void NCTEventClass_EventParModified(int listindex, int valueindex)
        {
            if (listindex == -1 || listindex == (int)ParamDefines.GRP_COUNTS_MCODE)
            {
                Int64 mc = 0;
                TypeCode tc = TypeCode.Empty;
                if (AlnoTo.Direct.Parameters.Params.GetInt64((uint)ParamDefines.GRP_COUNTS_MCODE,
                    (uint)this.ChannelIndex, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref mc, ref tc) >= 0)
                {
                    // A stored 0 shows the fixed text "(M2, M30)". Any other value is shown as it
                    // is: 6 gives "(M6)".
                    if (mc == 0)
                    {
                        this.labelCounters.Text = SoldeRen_Language.Text_Counters + " (M2, M30)";
                    }
                    else
                    {
                        this.labelCounters.Text = SoldeRen_Language.Text_Counters + " (M" + mc + ")";
                    }
                }
            }
        }

        /// <summary>
        /// Double-clicking the counter header opens the same M-code editor as the micount5 menu
        /// command.
        /// </summary>
        private void LabelCounters_DoubleClick(object sender, EventArgs e)
        {
            this.SetMcodeValueToParam();
        }

        private void Micount5_Command()
        {
            this.SetMcodeValueToParam();
        }

        /// <summary>
        /// Set m-code from lower panel to parameter Counter_MCode
        /// </summary>
        private void SetMcodeValueToParam()
        {
            // Shows the channel's M-code in a number-only popup and writes it back on OK. If
            // reading fails, the popup is pre-filled with -1.
            try
            {
                Int64 mc = 0;
                TypeCode tc = TypeCode.Empty;
                if (AlnoTo.Direct.Parameters.Params.GetInt64((uint)ParamDefines.GRP_COUNTS_MCODE,
                    (uint)this.ChannelIndex, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref mc, ref tc) < 0)
                {
                    mc = -1;
                }
                VELRETORPopUpForm PopUp = new VELRETORPopUpForm(this);
                PopUp.TextCaption = SoldeRen_Language.CountTextPart;
                PopUp.TextTitle = SoldeRen_Language.CountMcode + ":";
                PopUp.OnlyNumber = true;
                PopUp.TextValue = mc.ToString();
                if (PopUp.ShowDialog() == DialogResult.OK)
                {
                    mc = 0;
                    // Confirming an empty field writes 0, which the header then shows as M2, M30.
                    // Text that is not a valid Int64 throws and ends in the catch.
                    if (PopUp.TextValue.Length > 0)
                    {
                        mc = Convert.ToInt64(PopUp.TextValue);
                    }
                    // The value is written with TypeCode.UInt32 for the same channel index that
                    // was read.
                    if (AlnoTo.Direct.Parameters.Params.SetInt64((uint)ParamDefines.GRP_COUNTS_MCODE,
                        (uint)this.ChannelIndex, TypeCode.UInt32, AlnoTo.Direct.Parameters.Params.ePrmCaller.HMI, mc) < 0)
                    {
                        mc = -1;
                    }
                    else
                    {
                        // core fires event only for active channel, else
                        AlnoTo.Parameters.Params.EventParModifiedFire((int)ParamDefines.GRP_COUNTS_MCODE, this.ChannelIndex);
                    }
                }
                PopUp.Dispose();
            }
            catch (Exception ex)
            {
                // Reports the failure on the message channel with codes 20, 9 and 902 and a
                // "Count: " prefix, then shows a box. A failure of the box itself is ignored.
                string exstr = Config.GetMemoryException(ex);
                VELRETOREventClass.EventSetMsgFromCSharpFire(20, 9, 902,
                    "Count: " + exstr);
                try
                {
                    VELRETORMessageBox.Show(this, SoldeRen_Language.FCount_Invalid_Value + "\r\n" + exstr);
                }
                catch
                {
                }
            }

        }



        /// <summary>
        /// Runs on the form timer, which FCount_Load enables, and only while the form is open. Each
        /// value is milliseconds multiplied by TicksPerMillisecond (10,000), so 90,000 ms becomes
        /// 900,000,000 ticks, which is 1.5 minutes.
        /// </summary>
        void FCount_TimerTick(object sender, EventArgs e)
        {
            if (this.Opened)
            {
                TimeSpan ts = new TimeSpan(0);
                // Each value is read in its own try. An exception shows zero for that value only,
                // and the others still update.
                try
                {
                    ts = new TimeSpan(TimersCounters.ChTimersCounters[this.ChannelIndex].PwrOnTime * TimeSpan.TicksPerMillisecond);
                }
                catch
                {
                    ts = new TimeSpan(0);
                }
                // Writes TimeValueTicks directly, without the DateTime clamping used in
                // SetAllCurrentValue.
                this.TsMainTime.TimeValueTicks = ts.Ticks;
                try
                {
                    ts = new TimeSpan(TimersCounters.ChTimersCounters[this.ChannelIndex].OprtTime * TimeSpan.TicksPerMillisecond);
                }
                catch
                {
                    ts = new TimeSpan(0);
                }
                this.TsOpTime.TimeValueTicks = ts.Ticks;
                try
                {
                    ts = new TimeSpan(TimersCounters.ChTimersCounters[this.ChannelIndex].CuttigTime * TimeSpan.TicksPerMillisecond);
                }
                catch
                {
                    ts = new TimeSpan(0);
                }
                this.TsCutTime.TimeValueTicks = ts.Ticks;
                try
                {
                    ts = new TimeSpan(TimersCounters.ChTimersCounters[this.ChannelIndex].IntervalMeter * TimeSpan.TicksPerMillisecond);
                }
                catch
                {
                    ts = new TimeSpan(0);
                }
                this.TsUserTime.TimeValueTicks = ts.Ticks;
                try
                {
                    ts = new TimeSpan(TimersCounters.ChTimersCounters[this.ChannelIndex].PartTime * TimeSpan.TicksPerMillisecond);
                }
                catch
                {
                    ts = new TimeSpan(0);
                }
                this.TsPartTime.TimeValueTicks = ts.Ticks;
                try
                {
                    ts = new TimeSpan(TimersCounters.ChTimersCounters[this.ChannelIndex].LastPartTime * TimeSpan.TicksPerMillisecond);
                }
                catch
                {
                    ts = new TimeSpan(0);
                }
                this.TsPartTimeLast.TimeValueTicks = ts.Ticks;
            }
        }

        /// <summary>
        /// Ignores parts-count events for other channels and events that arrive before the form is
        /// open.
        /// </summary>
        private void RtInterface_EventPartsCount(int chIndex, EventArgs e)
        {
            if (this.Opened && this.ChannelIndex == chIndex)
            {
                this.PartsCountReading();
            }
        }

        /// <summary>
        /// Copies the four counters into their labels. The editor mirrors the label it covers only
        /// while the user has not typed. For example, with the editor over TbPartsRequ and no key
        /// pressed, a new required count of 50 also appears in the editor.
        /// </summary>
        private void PartsCountReading()
        {
            this.TbPartsCount.Text = TimersCounters.ChTimersCounters[this.ChannelIndex].MachndParts.ToString();
            if (!this.EditBoxWrite && this.textBox1.Location == this.TbPartsCount.Location)
            {
                this.textBox1.Text = this.TbPartsCount.Text;
            }
            this.TbPartsRequ.Text = TimersCounters.ChTimersCounters[this.ChannelIndex].ReqrdParts.ToString();
            if (!this.EditBoxWrite && this.textBox1.Location == this.TbPartsRequ.Location)
            {
                this.textBox1.Text = this.TbPartsRequ.Text;
            }
            this.TbPartsToday.Text = TimersCounters.ChTimersCounters[this.ChannelIndex].TodayParts.ToString();
            if (!this.EditBoxWrite && this.textBox1.Location == this.TbPartsToday.Location)
            {
                this.textBox1.Text = this.TbPartsToday.Text;
            }
            this.TbPartsTotal.Text = TimersCounters.ChTimersCounters[this.ChannelIndex].TotalParts.ToString();
            if (!this.EditBoxWrite && this.textBox1.Location == this.TbPartsTotal.Location)
            {
                this.textBox1.Text = this.TbPartsTotal.Text;
            }
        }

        /// <summary>
        /// Applies the current culture, then reloads every caption. The counter header is reset
        /// without its M-code suffix, which only NCTEventClass_EventParModified adds.
        /// </summary>
        protected override void SetLanguageModified()
        {
            SoldeRen_Language.Culture = TelmeDor.Language.Culture;
            this.micounttimTool.Text = SoldeRen_Language.Main_subtimes;
            this.LCutTime.Text = SoldeRen_Language.Text_LCutTime;
            this.LMainTime.Text = SoldeRen_Language.Text_LMainTime;
            this.LOpTime.Text = SoldeRen_Language.Text_LOpTime;
            this.LPartsCount.Text = SoldeRen_Language.Text_LPartsCount;
            this.LPartsRequ.Text = SoldeRen_Language.Text_LPartsRequ;
            this.LPartsToday.Text = SoldeRen_Language.Text_LPartsToday;
            this.LPartsTotal.Text = SoldeRen_Language.Text_LPartsTotal;
            this.LPartTime.Text = SoldeRen_Language.Text_LPartTime;
            this.LPartTimeLast.Text = SoldeRen_Language.Text_LPartTimeLast;
            this.LUserTime.Text = SoldeRen_Language.Text_LUserTime;
            this.micountcttrs.Text = SoldeRen_Language.CountCttrs;
            this.micountinmrs.Text = SoldeRen_Language.CountInmrs;
            this.micountnew.Text = SoldeRen_Language.Countnew;
            this.micountoptrs.Text = SoldeRen_Language.CountOptrs;
            this.labelCounters.Text = SoldeRen_Language.Text_Counters;
            this.labelTimers.Text = SoldeRen_Language.Text_Timers;
            this.micount7.Text = SoldeRen_Language.CountVisTim;
            this.micount8.Text = SoldeRen_Language.CountVisCt;
            this.micount6.Text = SoldeRen_Language.CountDays;
            micount5.Text = SoldeRen_Language.CountTextPart;
            base.SetLanguageModified();
        }

        /// <summary>
        /// Drops the parameter writer and empties the control lists before the base disposal runs;
        /// the lists are not set to null.
        /// </summary>
        protected override void DisposeAll()
        {
            this.pClass = null;
            if (this.LabelList != null) this.LabelList.Clear();
            if (this.TsBoxList != null) this.TsBoxList.Clear();
            if (this.CounterLabelList != null) this.CounterLabelList.Clear();
            if (this.TimerLabelList != null) this.TimerLabelList.Clear();
            base.DisposeAll();
        }

        /// <summary>
        /// Before the first open and outside initialisation, the counters are read once. The shared
        /// day/hour setting is then synced if another window changed it. Exceptions are swallowed
        /// so that base.OnActivated always runs.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            try
            {
                if (!this.GetInitializeRunning)
                {
                    if (!this.Opened)
                    {
                        // once before activeted, else next one is overdone in OnLoad
                        this.PartsCountReading();
                    }
                }
                if (FCount.ShowDayHours != this.bShowDayHours)
                {
                    this.bShowDayHours = FCount.ShowDayHours;
                    this.micount6.Checked = FCount.ShowDayHours;
                    this.SetTimeDayHours(FCount.ShowDayHours);
                }
            }
            catch
            {
            }
            base.OnActivated(e);
        }

        /// <summary>
        /// Static events keep a reference to their subscribers. Without these removals, a closed
        /// form would stay alive and its handlers would keep firing.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            TimersCounters.EventPartsCount -= RtInterface_EventPartsCount;
            AlnoTo.Parameters.Params.EventParModified -= NCTEventClass_EventParModified;
            TelmeDor.VELRETOREventClass.EventUserWinVisibleModified -= NCTEventClass_EventUserWinVisibleModified;
            // Casting to object compares the reference itself, bypassing any overloaded equality
            // operator.
            if (((object)labelCounters) != null)
            {
                this.labelCounters.DoubleClick -= new System.EventHandler(this.LabelCounters_DoubleClick);
            }
            base.OnClosed(e);
        }

        /// <summary>
        /// Form properties 0 and 1 hold "True" or "False" for micount7 (timers) and micount8
        /// (counters). Missing properties mean both panels are shown. A value that cannot be parsed
        /// resets both to true and rewrites them.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            try
            {
                this.micount6.Checked = FCount.ShowDayHours;
                if (this.GetFormPropCount() > 0)
                {
                    string property = this.GetFormProperties(0);
                    this.micount7.Checked = Convert.ToBoolean(property);
                    if (this.GetFormPropCount() > 1)
                    {
                        property = this.GetFormProperties(1);
                        this.micount8.Checked = Convert.ToBoolean(property);
                    }
                }
                else
                {
                    this.micount7.Checked = true;
                    this.micount8.Checked = true;
                    this.micount6.Checked = FCount.ShowDayHours;
                }
            }
            catch
            {
                this.micount7.Checked = true;
                this.micount8.Checked = true;
                this.micount6.Checked = FCount.ShowDayHours;
                this.SetFormProperties(0, this.micount7.Checked.ToString());
                this.SetFormProperties(1, this.micount8.Checked.ToString());
            }
            // Hidden timers give the timer panel zero height and the counter panel the full
            // height. Visible timers with hidden counters give the timer panel the full height.
            if (!this.micount7.Checked)
            {
                this.panelTime.Height = 0;
                this.panelCounters.Height = this.ClientSizeMain.Height;
            }
            this.panelTime.Visible = this.micount7.Checked;
            if (this.micount7.Checked && !this.micount8.Checked)
            {
                this.panelTime.Height = this.ClientSizeMain.Height;
            }
            this.panelCounters.Visible = this.micount8.Checked;
            // Lays out the controls for the chosen visibility, then applies the user level to the
            // editor and the time controls.
            this.SetControlLocation();
            this.NCTEventClass_EventUserWinVisibleModified(null, null);
            base.OnLoad(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Down and Return move to the next editable label and Up moves to the previous one,
        /// wrapping as FocusIndex does. Only a single Alt, Control or Shift modifier is excluded,
        /// so a combination such as Control+Shift still moves.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down && e.Modifiers != Keys.Alt && e.Modifiers != Keys.Control && e.Modifiers != Keys.Shift)
            {
                this.FocusIndex++;
            }
            if (e.KeyCode == Keys.Up && e.Modifiers != Keys.Alt && e.Modifiers != Keys.Control && e.Modifiers != Keys.Shift)
            {
                this.FocusIndex--;
            }
            if (e.KeyCode == Keys.Return && e.Modifiers != Keys.Alt && e.Modifiers != Keys.Control && e.Modifiers != Keys.Shift)
            {
                this.FocusIndex++;
            }
            base.OnKeyUp(e);
        }

        /// <summary>
        /// Runs the layout only when the client size changed and construction has finished.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (this.WindowsSize.Width != this.ClientSizeMain.Width || this.WindowsSize.Height != this.ClientSizeMain.Height)
            {
                if (this.AfterInit)
                {
                    this.SuspendLayout();
                    int val3 = 4;
                    if (this.bNewMode) val3 = 5;
                    // Timer-panel height is ((H - 2*header) * 3) / val3 + header. With H=261,
                    // header 20 and val3 5 this gives 663/5 = 132, plus 20, which is 152.
                    this.saveTimerSize = (((int)(this.ClientSizeMain.Height - (this.labelTimers.Height * 2))) * 3) / val3 + this.labelTimers.Height;
                    if (this.micount7.Checked)
                    {
                        if (this.micount8.Checked)
                        {
                            this.panelTime.Height = this.saveTimerSize;
                        }
                        else
                        {
                            this.panelTime.Height = this.ClientSizeMain.Height;
                        }
                    }
                    // A width change rebuilds the fonts and sizes. The Font setter recomputes this
                    // same size from the width and passes it on to the children.
                    if (this.WindowsSize.Width != this.ClientSizeMain.Width)
                    {
                        this.labelCounters.Width = this.ClientSizeMain.Width - 2;
                        this.WindowsSize.Width = this.ClientSizeMain.Width;
                        float _size = ((float)this.ClientSizeMain.Width / 25.5f) * Config.ScaleDPI;
                        _size = (int)(_size * 10f) / 10f;
                        if (_size < 2) _size = 2;
                        if (Display.FullScreen.Width <= 1024)
                        {
                            if (_size > this.maxDrawFSize) _size = this.maxDrawFSize;
                        }
                        this.Font = new System.Drawing.Font(this.Font.Name, _size, fontstyle);
                        this.SetControlSize();
                    }
                    this.SetControlLocation();
                    // Assigning the current index again moves the editor onto its label's new
                    // bounds without committing anything.
                    this.FocusIndex = this.iFocusIndex;
                    base.OnResize(e);
                    // Recomputed after base.OnResize, in case the base changed ClientSizeMain.
                    this.saveTimerSize = (((int)(this.ClientSizeMain.Height - (this.labelTimers.Height * 2))) * 3) / val3 + this.labelTimers.Height;
                    if (this.micount7.Checked)
                    {
                        if (this.micount8.Checked)
                        {
                            this.panelTime.Height = this.saveTimerSize;
                        }
                        else
                        {
                            this.panelTime.Height = this.ClientSizeMain.Height;
                        }
                    }
                    // Runs again only if base.OnResize changed the width once more, because
                    // WindowsSize.Width was already updated above.
                    if (this.WindowsSize.Width != this.ClientSizeMain.Width)
                    {
                        this.labelCounters.Width = this.ClientSizeMain.Width - 2;
                        this.WindowsSize.Width = this.ClientSizeMain.Width;
                        float _size = ((float)this.ClientSizeMain.Width / 25.5f) * Config.ScaleDPI;
                        _size = (int)(_size * 10f) / 10f;
                        if (_size < 2) _size = 2;
                        if (Display.FullScreen.Width <= 1024)
                        {
                            if (_size > this.maxDrawFSize) _size = this.maxDrawFSize;
                        }
                        this.Font = new System.Drawing.Font(this.Font.Name, _size, fontstyle);
                        this.SetControlSize();
                        this.SetControlLocation();
                        this.FocusIndex = this.iFocusIndex;
                    }
                    this.saveTimerSize = (((int)(this.ClientSizeMain.Height - (this.labelTimers.Height * 2))) * 3) / val3 + this.labelTimers.Height;
                    if (this.micount7.Checked)
                    {
                        if (this.micount8.Checked)
                        {
                            this.panelTime.Height = this.saveTimerSize;
                        }
                        else
                        {
                            this.panelTime.Height = this.ClientSizeMain.Height;
                        }
                    }
                    // Stores the size that was handled, so the next event with the same size is
                    // skipped.
                    this.WindowsSize = this.ClientSizeMain;
                    this.ResumeLayout(false);
                }
            }
        }


        /// <summary>
        /// The order in each list matters. TimerLabelList and TsBoxList pair up row by row, and
        /// LabelList order sets the FocusIndex values.
        /// </summary>
        private void AddControlsToLists()
        {
            this.TimerLabelList.Add(this.LMainTime);
            this.TimerLabelList.Add(this.LOpTime);
            this.TimerLabelList.Add(this.LCutTime);
            this.TimerLabelList.Add(this.LUserTime);
            this.TimerLabelList.Add(this.LPartTime);
            this.TimerLabelList.Add(this.LPartTimeLast);
            this.CounterLabelList.Add(this.LPartsCount);
            this.CounterLabelList.Add(this.LPartsRequ);
            this.CounterLabelList.Add(this.LPartsToday);
            this.CounterLabelList.Add(this.LPartsTotal);
            this.CounterLabelList.Add(this.TbPartsCount);
            this.CounterLabelList.Add(this.TbPartsRequ);
            this.CounterLabelList.Add(this.TbPartsToday);
            this.CounterLabelList.Add(this.TbPartsTotal);
            this.LabelList.Add(this.TbPartsCount);
            this.LabelList.Add(this.TbPartsRequ);
            this.TsBoxList.Add(this.TsMainTime);
            this.TsBoxList.Add(this.TsOpTime);
            this.TsBoxList.Add(this.TsCutTime);
            this.TsBoxList.Add(this.TsUserTime);
            this.TsBoxList.Add(this.TsPartTime);
            this.TsBoxList.Add(this.TsPartTimeLast);
            // Click and double-click on an editable label move the editor onto it.
            for (int i = 0; i < this.LabelList.Count; i++)
            {
                this.LabelList[i].Click += new System.EventHandler(this.FCount_Click);
                this.LabelList[i].DoubleClick += new System.EventHandler(this.FCount_Click);
            }
            // Clicks on the time controls, the panels, or the today and total labels fall through
            // to FocusIndex = -1, which commits and hides the editor.
            for (int i = 0; i < this.TsBoxList.Count; i++)
            {
                this.TsBoxList[i].Click += new System.EventHandler(this.FCount_Click);
                this.TsBoxList[i].DoubleClick += new System.EventHandler(this.FCount_Click);
            }
            this.panelCounters.Click += new System.EventHandler(this.FCount_Click);
            this.panelTime.Click += new System.EventHandler(this.FCount_Click);
            this.TbPartsToday.Click += new System.EventHandler(this.FCount_Click);
            this.TbPartsTotal.Click += new System.EventHandler(this.FCount_Click);
        }

        /// <summary>
        /// Finds the sender by reference in LabelList. A click on anything else hides the editor.
        /// </summary>
        private void FCount_Click(object sender, EventArgs e)
        {
            bool set = false;
            for (int i = 0; i < this.LabelList.Count; i++)
            {
                if (this.LabelList[i] == sender)
                {
                    this.FocusIndex = i;
                    set = true;
                }
            }
            if (!set)
            {
                this.FocusIndex = -1;
            }
        }

        /// <summary>
        /// Bit 0 of viewIndex shows the timer panel and bit 1 the counter panel; 0 is treated as 3,
        /// both visible. For example, 1 shows the timers only and 2 the counters only. Negative
        /// values change nothing and return true.
        /// </summary>
        public override bool SetViewState(int viewIndex)
        {
            try
            {
                if (viewIndex > -1)
                {
                    if (viewIndex == 0)
                    {
                        viewIndex = 3;
                    }
                    CMath.IntBits b = new CMath.IntBits(viewIndex);
                    bool ch = false;
                    if (b[0] != this.micount7.Checked)
                    {
                        ch = true;
                        this.micount7.Checked = b[0];
                    }
                    if (b[1] != this.micount8.Checked)
                    {
                        ch = true;
                        this.micount8.Checked = b[1];
                    }
                    // When a flag changes, the panel heights, visibility and saved properties are
                    // updated the same way as in the menu commands.
                    if (ch)
                    {
                        if (this.micount7.Checked)
                        {
                            if (this.micount8.Checked)
                            {
                                this.panelTime.Height = this.saveTimerSize;
                            }
                            else
                            {
                                this.panelTime.Height = this.ClientSizeMain.Height;
                            }
                        }
                        else
                        {
                            this.panelTime.Height = 0;
                            this.panelCounters.Height = this.ClientSizeMain.Height;
                        }
                        this.panelTime.Visible = this.micount7.Checked;
                        this.panelCounters.Visible = this.micount8.Checked;
                        this.SetFormProperties(0, this.micount7.Checked.ToString());
                        this.SetFormProperties(1, this.micount8.Checked.ToString());
                        this.SetControlLocation();
                    }
                    this.GetMenuVal();
                }
            }
            catch
            {
                // On any exception the base implementation handles the request.
                return base.SetViewState(viewIndex);
            }
            return true;
        }

        /// <summary>
        /// Inverse of SetViewState: both panels visible give ViewParam 3, and timers only give 1.
        /// </summary>
        private void GetMenuVal()
        {
            CMath.IntBits b = new CMath.IntBits();
            b[0] = this.micount7.Checked;
            b[1] = this.micount8.Checked;
            this.ViewParam = b.IntNumber;
        }

        /// <summary>
        /// Requests a new window with the code -2 - ChannelIndex, so channel 0 gives -2 and channel
        /// 1 gives -3.
        /// </summary>
        private void micountnew_Command() // benennbar spezialisiertes Ereignis
        {
            this.EventNewWindowFire(-2 - this.ChannelIndex);
        }

        /// <summary>
        /// Loads every value and the counter header first, then enables the timer, so ticks start
        /// from filled controls.
        /// </summary>
        private void FCount_Load(object sender, EventArgs e)
        {
            this.SuspendLayout();
            this.SetAllCurrentValue();
            this.NCTEventClass_EventParModified(-1, -1);
            this.ResumeLayout(false);
            this.TimerEnabled = true;
        }

        /// <summary>
        /// Loads all six times and four counters at once. A duration at or above
        /// DateTime.MaxValue.Ticks is shown as MaxValue. A negative duration makes the DateTime
        /// constructor throw, which skips the remaining values and logs with code 902.
        /// </summary>
        private void SetAllCurrentValue()
        {
            try
            {
                TimeSpan ts = new TimeSpan(TimersCounters.ChTimersCounters[this.ChannelIndex].PwrOnTime * TimeSpan.TicksPerMillisecond);
                if (ts.Ticks < DateTime.MaxValue.Ticks)
                {
                    this.TsMainTime.TimeValue = new DateTime(ts.Ticks);
                }
                else
                {
                    this.TsMainTime.TimeValue = DateTime.MaxValue;
                }
                ts = new TimeSpan(TimersCounters.ChTimersCounters[this.ChannelIndex].OprtTime * TimeSpan.TicksPerMillisecond);
                if (ts.Ticks < DateTime.MaxValue.Ticks)
                {
                    this.TsOpTime.TimeValue = new DateTime(ts.Ticks);
                }
                else
                {
                    this.TsOpTime.TimeValue = DateTime.MaxValue;
                }
                ts = new TimeSpan(TimersCounters.ChTimersCounters[this.ChannelIndex].CuttigTime * TimeSpan.TicksPerMillisecond);
                if (ts.Ticks < DateTime.MaxValue.Ticks)
                {
                    this.TsCutTime.TimeValue = new DateTime(ts.Ticks);
                }
                else
                {
                    this.TsCutTime.TimeValue = DateTime.MaxValue;
                }
                ts = new TimeSpan(TimersCounters.ChTimersCounters[this.ChannelIndex].IntervalMeter * TimeSpan.TicksPerMillisecond);
                if (ts.Ticks < DateTime.MaxValue.Ticks)
                {
                    this.TsUserTime.TimeValue = new DateTime(ts.Ticks);
                }
                else
                {
                    this.TsUserTime.TimeValue = DateTime.MaxValue;
                }
                ts = new TimeSpan(TimersCounters.ChTimersCounters[this.ChannelIndex].PartTime * TimeSpan.TicksPerMillisecond);
                if (ts.Ticks < DateTime.MaxValue.Ticks)
                {
                    this.TsPartTime.TimeValue = new DateTime(ts.Ticks);
                }
                else
                {
                    this.TsPartTime.TimeValue = DateTime.MaxValue;
                }
                ts = new TimeSpan(TimersCounters.ChTimersCounters[this.ChannelIndex].LastPartTime * TimeSpan.TicksPerMillisecond);
                if (ts.Ticks < DateTime.MaxValue.Ticks)
                {
                    this.TsPartTimeLast.TimeValue = new DateTime(ts.Ticks);
                }
                else
                {
                    this.TsPartTimeLast.TimeValue = DateTime.MaxValue;
                }
                this.TbPartsCount.Text = TimersCounters.ChTimersCounters[this.ChannelIndex].MachndParts.ToString();
                this.TbPartsRequ.Text = TimersCounters.ChTimersCounters[this.ChannelIndex].ReqrdParts.ToString();
                this.TbPartsToday.Text = TimersCounters.ChTimersCounters[this.ChannelIndex].TodayParts.ToString();
                this.TbPartsTotal.Text = TimersCounters.ChTimersCounters[this.ChannelIndex].TotalParts.ToString();
            }
            catch (Exception ex)
            {
                string exstr = Config.GetMemoryException(ex);
                VELRETOREventClass.EventSetMsgFromCSharpFire(20, 9, 902,
                    "Count SetAllCurrentValue: " + exstr);
            }
        }

        /// <summary>
        /// TbWidth is the width of "9999" in the counter font plus 6 pixels and is used only when
        /// bNewMode is false. Time controls take their FullWidth and the editor's height.
        /// </summary>
        private void SetControlSize()
        {
            int TbWidth = 40;
            // CounterLabelList[0] is LPartsCount, which is added in AddControlsToLists.
            if (this.CounterLabelList[0] != null)
            {
                Graphics g = CreateGraphics();
                TbWidth = (int)g.MeasureString("9999", this.CounterLabelList[0].Font).Width + 6;
                g.Dispose();
            }
            int hMax = this.textBox1.Height;
            for (int i = 0; i < this.TsBoxList.Count; i++)
            {
                this.TsBoxList[i].Size = new Size(this.TsBoxList[i].FullWidth, hMax);
            }
            for (int i = 0; i < this.TimerLabelList.Count; i++)
            {
                // Timer captions fill the width the time controls leave. Client width 566 with a
                // 150-pixel time control gives 414.
                this.TimerLabelList[i].Size = new Size(this.ClientSizeMain.Width - 2 - this.TsBoxList[0].Width, hMax);
            }
            // In this layout the counter columns line up with the timer columns above them.
            if (this.bNewMode)
            {
                this.TbPartsCount.Width = this.TsMainTime.Width;
                this.TbPartsRequ.Width = this.TbPartsCount.Width;
                this.TbPartsToday.Width = this.TbPartsCount.Width;
                this.TbPartsTotal.Width = this.TbPartsCount.Width;
                this.LPartsCount.Width = this.LPartTime.Width;
                this.LPartsRequ.Width = this.LPartsCount.Width;
                this.LPartsToday.Width = this.LPartsCount.Width;
                this.LPartsTotal.Width = this.LPartsCount.Width;
            }
            else
            {
                this.TbPartsCount.Width = TbWidth;
                this.TbPartsRequ.Width = this.TbPartsCount.Width;
                this.TbPartsToday.Width = this.TbPartsCount.Width;
                this.TbPartsTotal.Width = this.TbPartsCount.Width;
                // Two label/value pairs share each row: each caption gets half of the width that
                // is left after two value labels.
                this.LPartsCount.Width = (this.ClientSizeMain.Width - 2 - this.TbPartsCount.Width * 2) / 2;
                this.LPartsRequ.Width = this.LPartsCount.Width;
                this.LPartsToday.Width = this.LPartsCount.Width;
                this.LPartsTotal.Width = this.LPartsCount.Width;
            }
        }

        /// <summary>
        /// Change Font in all Elements without resize
        /// </summary>
        private void SetControlFont()
        {
            Font tmp = this.Font;
            if (tmp.Size > 20f)
            {
                tmp = new Font(tmp.Name, 20f, tmp.Style);
            }
            this.textBox1.Font = this.Font;
            for (int i = 0; i < this.CounterLabelList.Count; i++)
            {
                this.CounterLabelList[i].Font = tmp;
            }
            for (int i = 0; i < this.TimerLabelList.Count; i++)
            {
                this.TimerLabelList[i].Font = tmp;
            }
            for (int i = 0; i < this.TsBoxList.Count; i++)
            {
                this.TsBoxList[i].Font = this.Font;
            }
            int hMax = this.textBox1.Height;
            // Counter labels take the editor's height, so the editor covers them exactly.
            for (int i = 0; i < this.CounterLabelList.Count; i++)
            {
                this.CounterLabelList[i].Height = hMax;
            }
        }

        /// <summary>
        /// Locate all Control
        /// </summary>
        private void SetControlLocation()
        {
            int buttomLineCount = 2;
            if (this.bNewMode) buttomLineCount = 4;
            // Spreads the leftover height over 10 gaps. For example, with H=261, four counter rows
            // of 20, two headers of 20 and six timer rows of 20: 261-80-40-120 = 21, and 21/10 =
            // 2. With counters hidden, 7 gaps are used instead.
            int lineSep = ((this.ClientSizeMain.Height - this.LPartsTotal.Height * buttomLineCount - this.labelTimers.Height * 2 - 6 * this.LMainTime.Height) / 10);
            if (!this.micount8.Checked) lineSep = (this.ClientSizeMain.Height - this.labelTimers.Height - 6 * this.LMainTime.Height) / 7;
            if (lineSep < 0) lineSep = 0;
            // A third of the leftover width is used as the left margin and as the gap between
            // caption and time control.
            int partsep = (this.ClientSizeMain.Width - 2 - this.LMainTime.Width - this.TsMainTime.Width) / 3;
            int bigsep = partsep;
            // When there is no width to spare, the time control overlaps its caption by one pixel.
            if (partsep < 1)
            {
                partsep = 1;
                bigsep = -1;
            }
            // Once the gaps drop to zero, the timer panel scrolls instead of squeezing rows
            // together.
            this.panelTime.AutoScroll = lineSep < 1;

            this.LMainTime.Location = new System.Drawing.Point(partsep, labelTimers.Top + labelTimers.Height + lineSep);
            this.TsMainTime.Location = new System.Drawing.Point(this.LMainTime.Left + this.LMainTime.Width + bigsep, labelTimers.Top + labelTimers.Height + lineSep);
            this.LOpTime.Location = new System.Drawing.Point(partsep, this.LMainTime.Top + this.LMainTime.Height + lineSep);
            this.TsOpTime.Location = new System.Drawing.Point(this.LOpTime.Left + this.LOpTime.Width + bigsep, this.LOpTime.Top);
            this.LCutTime.Location = new System.Drawing.Point(partsep, this.LOpTime.Top + this.LOpTime.Height + lineSep);
            this.TsCutTime.Location = new System.Drawing.Point(this.LCutTime.Left + this.LCutTime.Width + bigsep, this.LCutTime.Top);
            this.LUserTime.Location = new System.Drawing.Point(partsep, this.LCutTime.Top + this.LCutTime.Height + lineSep);
            this.TsUserTime.Location = new System.Drawing.Point(this.LUserTime.Left + this.LUserTime.Width + bigsep, this.LUserTime.Top);
            this.LPartTime.Location = new System.Drawing.Point(partsep, this.LUserTime.Top + this.LUserTime.Height + lineSep);
            this.TsPartTime.Location = new System.Drawing.Point(this.LPartTime.Left + this.LPartTime.Width + bigsep, this.LPartTime.Top);
            this.LPartTimeLast.Location = new System.Drawing.Point(partsep, this.LPartTime.Top + this.LPartTime.Height + lineSep);
            this.TsPartTimeLast.Location = new System.Drawing.Point(this.LPartTimeLast.Left + this.LPartTimeLast.Width + bigsep, this.LPartTimeLast.Top);
            // Without a horizontal scrollbar, the last row is pulled up so it ends inside the
            // panel.
            if (!this.panelTime.HorizontalScroll.Visible)
            {
                if ((this.LPartTimeLast.Top + this.LPartTimeLast.Height) >= (this.panelTime.Height))
                {
                    this.LPartTimeLast.Top = this.panelTime.Height - this.LPartTimeLast.Height - 1;
                }
            }
            // This gap is used only in the two-column layout; bNewMode sets it to 0 below.
            partsep = (this.TsOpTime.Left + this.TsOpTime.Width - this.LOpTime.Left - 2 * (this.LPartsCount.Width + this.TbPartsCount.Width)) / 3;
            if (partsep < 0) partsep = 0;
            if (this.bNewMode)
            {
                partsep = 0;
                // The counter panel's height (client height minus timer panel) is split into 5
                // gaps around 4 rows. The rows start a header height below labelTimers.Top.
                lineSep = ((this.ClientSizeMain.Height - this.panelTime.Height - this.LPartsTotal.Height * 4 - this.labelTimers.Height) / 5);
                if (lineSep < 0) lineSep = 0;
                this.LPartsCount.Location = new System.Drawing.Point(this.LOpTime.Left, this.labelTimers.Top + this.labelTimers.Height + lineSep);
                this.TbPartsCount.Location = new System.Drawing.Point(this.LPartsCount.Left + this.LPartsCount.Width + partsep, this.LPartsCount.Top);
                this.LPartsRequ.Location = new System.Drawing.Point(this.LOpTime.Left, this.LPartsCount.Top + this.LPartsCount.Height + lineSep);
                this.TbPartsRequ.Location = new System.Drawing.Point(this.LPartsRequ.Left + this.LPartsRequ.Width + partsep, this.LPartsRequ.Top);
                this.LPartsTotal.Location = new System.Drawing.Point(this.LOpTime.Left, this.LPartsRequ.Top + this.LPartsRequ.Height + lineSep);
                this.TbPartsTotal.Location = new System.Drawing.Point(this.LPartsTotal.Left + this.LPartsTotal.Width + partsep, this.LPartsTotal.Top);
                // In this layout the today row comes last, after total.
                this.LPartsToday.Location = new System.Drawing.Point(this.LOpTime.Left, this.LPartsTotal.Top + this.LPartsTotal.Height + lineSep);
                this.TbPartsToday.Location = new System.Drawing.Point(this.LPartsToday.Left + this.LPartsToday.Width + partsep, this.LPartsToday.Top);
            }
            else
            {
                // Two rows of two pairs: count and required in the first row, total and today in
                // the second.
                lineSep = ((this.ClientSizeMain.Height - this.panelTime.Height - this.LPartsTotal.Height * 2 - this.labelTimers.Height) / 3);
                if (lineSep < 0) lineSep = 0;
                this.LPartsCount.Location = new System.Drawing.Point(LOpTime.Location.X, labelTimers.Top + labelTimers.Height + lineSep);
                this.TbPartsCount.Location = new System.Drawing.Point(LPartsCount.Location.X + LPartsCount.Width + partsep, LPartsCount.Location.Y);
                this.LPartsRequ.Location = new System.Drawing.Point(TbPartsCount.Location.X + TbPartsCount.Width + partsep, TbPartsCount.Location.Y);
                this.TbPartsRequ.Location = new System.Drawing.Point(LPartsRequ.Location.X + LPartsRequ.Width + partsep, LPartsRequ.Location.Y);
                this.LPartsTotal.Location = new System.Drawing.Point(LOpTime.Location.X, TbPartsRequ.Location.Y + TbPartsRequ.Height + lineSep);
                this.TbPartsTotal.Location = new System.Drawing.Point(LPartsTotal.Location.X + LPartsTotal.Width + partsep, LPartsTotal.Location.Y);
                this.LPartsToday.Location = new System.Drawing.Point(TbPartsTotal.Location.X + TbPartsTotal.Width + partsep, TbPartsTotal.Location.Y);
                this.TbPartsToday.Location = new System.Drawing.Point(LPartsToday.Location.X + LPartsToday.Width + partsep, LPartsToday.Location.Y);
            }
            // Keeps the editor on its label after the label moves.
            if (this.iFocusIndex > -1 && this.iFocusIndex < this.LabelList.Count)
            {
                this.textBox1.Bounds = this.LabelList[this.iFocusIndex].Bounds;
            }
        }


        /// <summary>
        /// Shared by all six time controls. Under counter access protection only a message is
        /// shown. Values are written in milliseconds, so one hour becomes 3,600,000.
        /// </summary>
        private void TsMainTime_EventTimeValueChange(object sender, TimeSpan neuvalue)
        {
            try
            {
                if (Common.State.NCAccessProtect[(int)State._access.scount])
                {
                    VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc07_TRCTR);
                    return;
                }
                if (((VELRETORTimeSpanControl)sender) == this.TsMainTime)
                {
                    // The main time is written with index 1; the other controls use ChannelIndex +
                    // 1.
                    pClass.ModifyParam((uint)ParamDefines.GRP_COUNTS_PWRON, 1, (neuvalue.Ticks / TimeSpan.TicksPerMillisecond).ToString());
                }
                if (((VELRETORTimeSpanControl)sender) == this.TsOpTime)
                {
                    pClass.ModifyParam((uint)ParamDefines.GRP_COUNTS_OPRT, this.ChannelIndex + 1, (neuvalue.Ticks / TimeSpan.TicksPerMillisecond).ToString());
                }
                if (((VELRETORTimeSpanControl)sender) == this.TsCutTime)
                {
                    pClass.ModifyParam((uint)ParamDefines.GRP_COUNTS_CUTT, this.ChannelIndex + 1, (neuvalue.Ticks / TimeSpan.TicksPerMillisecond).ToString());
                }
                if (((VELRETORTimeSpanControl)sender) == this.TsUserTime)
                {
                    pClass.ModifyParam((uint)ParamDefines.GRP_COUNTS_IMET, this.ChannelIndex + 1, (neuvalue.Ticks / TimeSpan.TicksPerMillisecond).ToString());
                }
                // TsPartTimeLast has no branch, so changes to it write nothing.
                if (((VELRETORTimeSpanControl)sender) == this.TsPartTime)
                {
                    pClass.ModifyParam((uint)ParamDefines.GRP_COUNTS_PTIM, this.ChannelIndex + 1, (neuvalue.Ticks / TimeSpan.TicksPerMillisecond).ToString());
                }
            }
            catch
            {
                // A failed write is reported and all displayed values are reloaded from the
                // counters.
                VELRETORMessageBox.Show(this, SoldeRen_Language.FCount_Invalid_Value);
                this.SetAllCurrentValue();
            }
        }

        /// <summary>
        /// These three menu commands each clear one editable time control (operating, cutting,
        /// user) through SetValueNull.
        /// </summary>
        private void micountoptrs_Command()
        {
            this.TsOpTime.SetValueNull();
        }

        private void micountcttrs_Command()
        {
            this.TsCutTime.SetValueNull();
        }

        private void micountinmrs_Command()
        {
            this.TsUserTime.SetValueNull();
        }

        /// <summary>
        /// Opens the tool-timer window for this channel, passing the current ViewParam and this
        /// form.
        /// </summary>
        private void micounttimTool_Command()
        {
            this.EventNewWindowFire(TelmeDor.FormClassEnum.FToolTimer, "FToolTimer", this.ChannelIndex, this.ViewParam, this, true);
        }

        /// <summary>
        /// Storing the setting in the static field lets the other FCount windows pick it up in
        /// OnActivated.
        /// </summary>
        private void micount6_Command()
        {
            FCount.ShowDayHours = this.micount6.Checked;
            this.SetTimeDayHours(this.micount6.Checked);
        }

        /// <summary>
        /// True selects DayHourMinSec with a day length of 4; false selects DayHourMin with a day
        /// length of 5. Both are applied to all six time controls.
        /// </summary>
        void SetTimeDayHours(bool bset)
        {
            VELRETORTimeSpanControl.TimeValueType timeType = VELRETORTimeSpanControl.TimeValueType.DayHourMin;
            int timeDayLength = 5;
            if (bset)
            {
                timeType = VELRETORTimeSpanControl.TimeValueType.DayHourMinSec;
                timeDayLength = 4;
            }
            this.TsMainTime.TimeType = timeType;
            this.TsOpTime.TimeType = timeType;
            this.TsCutTime.TimeType = timeType;
            this.TsUserTime.TimeType = timeType;
            this.TsPartTime.TimeType = timeType;
            this.TsPartTimeLast.TimeType = timeType;
            this.TsMainTime.TimeDayLength = timeDayLength;
            this.TsOpTime.TimeDayLength = timeDayLength;
            this.TsCutTime.TimeDayLength = timeDayLength;
            this.TsUserTime.TimeDayLength = timeDayLength;
            this.TsPartTime.TimeDayLength = timeDayLength;
            this.TsPartTimeLast.TimeDayLength = timeDayLength;
        }

        /// <summary>
        /// Shows or hides the timer panel, saves the choice as property 0, lays out again and
        /// updates ViewParam.
        /// </summary>
        private void micount7_Command()
        {
            if (this.micount7.Checked)
            {
                // With both panels visible the stored split height is used; with counters hidden
                // the timers take the full height.
                this.panelTime.Height = this.micount8.Checked ? this.saveTimerSize : this.ClientSizeMain.Height;
            }
            else
            {
                this.panelTime.Height = 0;
                this.panelCounters.Height = this.ClientSizeMain.Height;
            }
            this.panelTime.Visible = this.micount7.Checked;
            this.SetFormProperties(0, this.micount7.Checked.ToString());
            this.SetControlLocation();
            this.GetMenuVal();
        }

        /// <summary>
        /// Shows or hides the counter panel and saves the choice as property 1. The timer-panel
        /// height is adjusted only while the timers are visible.
        /// </summary>
        private void micount8_Command()
        {
            if (this.micount7.Checked)
            {
                if (this.micount8.Checked)
                {
                    this.panelTime.Height = this.saveTimerSize;
                }
                else
                {
                    this.panelTime.Height = this.ClientSizeMain.Height;
                }
            }
            this.panelCounters.Visible = this.micount8.Checked;
            this.SetFormProperties(1, this.micount8.Checked.ToString());
            this.SetControlLocation();
            this.GetMenuVal();
        }



        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Menu items: micount6, micount7 and micount8 are check items whose Checked state drives
        /// the day/hour format and panel visibility; the others are commands.
        /// </summary>
        private TelmeDor.VelretorMenuItem micountnew;
        private TelmeDor.VelretorMenuItem micountoptrs;
        private TelmeDor.VelretorMenuItem micountcttrs;
        private TelmeDor.VelretorMenuItem micountinmrs;

        private TelmeDor.VelretorMenuItem micount5;
        private TelmeDor.VelretorMenuItem micount6;
        private TelmeDor.VelretorMenuItem micount7;
        private TelmeDor.VelretorMenuItem micount8;
        private TelmeDor.VelretorMenuItem micounttimTool;

        /// <summary>
        /// Caption labels start with L. The Tb labels show the counter values, and the first two of
        /// them can be edited through textBox1.
        /// </summary>
        private VELRETORLabel LMainTime;
        private VELRETORLabel LOpTime;
        private VELRETORLabel LCutTime;
        private VELRETORLabel LUserTime;
        private VELRETORLabel LPartTime;
        private VELRETORLabel LPartTimeLast;
        private VELRETORLabel LPartsToday;
        private VELRETORLabel TbPartsCount;
        private VELRETORLabel TbPartsToday;
        private VELRETORLabel LPartsCount;
        private VELRETORLabel LPartsRequ;
        private VELRETORLabel TbPartsTotal;
        private VELRETORLabel TbPartsRequ;
        private VELRETORLabel LPartsTotal;
        /// <summary>
        /// The single floating editor, with decimal, increment and negative input hidden.
        /// </summary>
        private NumericTextBox textBox1;
        /// <summary>
        /// TsMainTime, TsPartTime and TsPartTimeLast are read-only; the other three can be edited
        /// and raise TsMainTime_EventTimeValueChange.
        /// </summary>
        private VELRETORTimeSpanControl TsMainTime;
        private VELRETORTimeSpanControl TsOpTime;
        private VELRETORTimeSpanControl TsCutTime;
        private VELRETORTimeSpanControl TsUserTime;
        private VELRETORTimeSpanControl TsPartTime;
        private VELRETORTimeSpanControl TsPartTimeLast;
        /// <summary>
        /// The timer section sits in panelTime and the counter section in panelCounters; their
        /// heights are set by the visibility logic.
        /// </summary>
        private VELRETORPanel panelTime;
        private VELRETORPanel panelCounters;
        private VELRETORLabel labelCounters;
        private VELRETORLabel labelTimers;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on an explicit Dispose call, before the base cleans up
            // the form.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FCount));
            this.micountnew = new TelmeDor.VelretorMenuItem();
            this.micountoptrs = new TelmeDor.VelretorMenuItem();
            this.micountcttrs = new TelmeDor.VelretorMenuItem();
            this.micountinmrs = new TelmeDor.VelretorMenuItem();
            this.micount5 = new TelmeDor.VelretorMenuItem();
            this.micount6 = new TelmeDor.VelretorMenuItem();
            this.micount7 = new TelmeDor.VelretorMenuItem();
            this.micount8 = new TelmeDor.VelretorMenuItem();
            this.micounttimTool = new TelmeDor.VelretorMenuItem();
            this.LMainTime = new TelmeDor.VELRETORLabel();
            this.LOpTime = new TelmeDor.VELRETORLabel();
            this.LCutTime = new TelmeDor.VELRETORLabel();
            this.LUserTime = new TelmeDor.VELRETORLabel();
            this.LPartTime = new TelmeDor.VELRETORLabel();
            this.LPartTimeLast = new TelmeDor.VELRETORLabel();
            this.LPartsToday = new TelmeDor.VELRETORLabel();
            this.TbPartsCount = new TelmeDor.VELRETORLabel();
            this.TbPartsToday = new TelmeDor.VELRETORLabel();
            this.LPartsCount = new TelmeDor.VELRETORLabel();
            this.LPartsRequ = new TelmeDor.VELRETORLabel();
            this.TbPartsTotal = new TelmeDor.VELRETORLabel();
            this.TbPartsRequ = new TelmeDor.VELRETORLabel();
            this.LPartsTotal = new TelmeDor.VELRETORLabel();
            this.textBox1 = new TelmeDor.NumericTextBox();
            this.TsMainTime = new TelmeDor.VELRETORTimeSpanControl();
            this.TsOpTime = new TelmeDor.VELRETORTimeSpanControl();
            this.TsCutTime = new TelmeDor.VELRETORTimeSpanControl();
            this.TsUserTime = new TelmeDor.VELRETORTimeSpanControl();
            this.TsPartTime = new TelmeDor.VELRETORTimeSpanControl();
            this.TsPartTimeLast = new TelmeDor.VELRETORTimeSpanControl();
            this.panelTime = new TelmeDor.VELRETORPanel();
            this.labelTimers = new TelmeDor.VELRETORLabel();
            this.panelCounters = new TelmeDor.VELRETORPanel();
            this.labelCounters = new TelmeDor.VELRETORLabel();
            this.ClientPanel.SuspendLayout();
            this.panelTime.SuspendLayout();
            this.panelCounters.SuspendLayout();
            this.SuspendLayout();
            // 
            // captionBar
            // 
            resources.ApplyResources(this.captionBar, "captionBar");
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.panelCounters);
            this.ClientPanel.Controls.Add(this.panelTime);
            resources.ApplyResources(this.ClientPanel, "ClientPanel");
            // 
            // mainMenuNCT
            // 
            this.mainMenuVELRETOR.MenuItems.Add(this.micountnew);
            this.mainMenuVELRETOR.MenuItems.Add(this.micountoptrs);
            this.mainMenuVELRETOR.MenuItems.Add(this.micountcttrs);
            this.mainMenuVELRETOR.MenuItems.Add(this.micountinmrs);
            this.mainMenuVELRETOR.MenuItems.Add(this.micount5);
            this.mainMenuVELRETOR.MenuItems.Add(this.micounttimTool);
            this.mainMenuVELRETOR.MenuItems.Add(this.micount6);
            this.mainMenuVELRETOR.MenuItems.Add(this.micount7);
            this.mainMenuVELRETOR.MenuItems.Add(this.micount8);
            // 
            // micountnew
            // 
            this.micountnew.MenuImage = null;
            resources.ApplyResources(this.micountnew, "micountnew");
            this.micountnew.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            this.micountnew.Command += new TelmeDor.VelretorMenuItem.tCommand(this.micountnew_Command);
            // 
            // micountoptrs
            // 
            this.micountoptrs.MenuImage = null;
            resources.ApplyResources(this.micountoptrs, "micountoptrs");
            this.micountoptrs.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            this.micountoptrs.Command += new TelmeDor.VelretorMenuItem.tCommand(this.micountoptrs_Command);
            // 
            // micountcttrs
            // 
            this.micountcttrs.MenuImage = null;
            resources.ApplyResources(this.micountcttrs, "micountcttrs");
            this.micountcttrs.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            this.micountcttrs.Command += new TelmeDor.VelretorMenuItem.tCommand(this.micountcttrs_Command);
            // 
            // micountinmrs
            // 
            this.micountinmrs.MenuImage = null;
            resources.ApplyResources(this.micountinmrs, "micountinmrs");
            this.micountinmrs.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            this.micountinmrs.Command += new TelmeDor.VelretorMenuItem.tCommand(this.micountinmrs_Command);
            // 
            // micount5
            // 
            this.micount5.MenuImage = null;
            resources.ApplyResources(this.micount5, "micount5");
            this.micount5.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            // 
            // micount6
            // 
            this.micount6.MenuImage = null;
            resources.ApplyResources(this.micount6, "micount6");
            this.micount6.Text = "Days + hours";
            this.micount6.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
            this.micount6.Command += new TelmeDor.VelretorMenuItem.tCommand(this.micount6_Command);
            // 
            // micount7
            // 
            this.micount7.MenuImage = null;
            resources.ApplyResources(this.micount7, "micount7");
            this.micount7.Text = "Timers visible";
            this.micount7.Checked = true;
            this.micount7.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
            this.micount7.Command += new TelmeDor.VelretorMenuItem.tCommand(this.micount7_Command);
            // 
            // micount8
            // 
            this.micount8.MenuImage = null;
            resources.ApplyResources(this.micount8, "micount8");
            this.micount8.Text = "Counters visible";
            this.micount8.Checked = true;
            this.micount8.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
            this.micount8.Command += new TelmeDor.VelretorMenuItem.tCommand(this.micount8_Command);
            // 
            // micounttimTool
            // 
            this.micounttimTool.MenuImage = null;
            resources.ApplyResources(this.micounttimTool, "micounttimTool");
            this.micounttimTool.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            this.micounttimTool.Command += new TelmeDor.VelretorMenuItem.tCommand(this.micounttimTool_Command);
            // 
            // LMainTime
            // 
            this.LMainTime.BorderColor = System.Drawing.SystemColors.GrayText;
            this.LMainTime.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.LMainTime, "LMainTime");
            this.LMainTime.MultiLine = false;
            this.LMainTime.Name = "LMainTime";
            this.LMainTime.ScrollEnable = false;
            this.LMainTime.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.LMainTime.VisibleAllText = true;
            // 
            // LOpTime
            // 
            this.LOpTime.BorderColor = System.Drawing.SystemColors.GrayText;
            this.LOpTime.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.LOpTime, "LOpTime");
            this.LOpTime.MultiLine = false;
            this.LOpTime.Name = "LOpTime";
            this.LOpTime.ScrollEnable = false;
            this.LOpTime.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.LOpTime.VisibleAllText = true;
            // 
            // LCutTime
            // 
            this.LCutTime.BorderColor = System.Drawing.SystemColors.GrayText;
            this.LCutTime.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.LCutTime, "LCutTime");
            this.LCutTime.MultiLine = false;
            this.LCutTime.Name = "LCutTime";
            this.LCutTime.ScrollEnable = false;
            this.LCutTime.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.LCutTime.VisibleAllText = true;
            // 
            // LUserTime
            // 
            this.LUserTime.BorderColor = System.Drawing.SystemColors.GrayText;
            this.LUserTime.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.LUserTime, "LUserTime");
            this.LUserTime.MultiLine = false;
            this.LUserTime.Name = "LUserTime";
            this.LUserTime.ScrollEnable = false;
            this.LUserTime.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.LUserTime.VisibleAllText = true;
            // 
            // LPartTime
            // 
            this.LPartTime.BorderColor = System.Drawing.SystemColors.GrayText;
            this.LPartTime.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.LPartTime, "LPartTime");
            this.LPartTime.MultiLine = false;
            this.LPartTime.Name = "LPartTime";
            this.LPartTime.ScrollEnable = false;
            this.LPartTime.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.LPartTime.VisibleAllText = true;
            // 
            // LPartTimeLast
            // 
            this.LPartTimeLast.BorderColor = System.Drawing.SystemColors.GrayText;
            this.LPartTimeLast.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.LPartTimeLast, "LPartTimeLast");
            this.LPartTimeLast.MultiLine = false;
            this.LPartTimeLast.Name = "LPartTimeLast";
            this.LPartTimeLast.ScrollEnable = false;
            this.LPartTimeLast.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.LPartTimeLast.VisibleAllText = true;
            // 
            // LPartsToday
            // 
            this.LPartsToday.BorderColor = System.Drawing.SystemColors.GrayText;
            this.LPartsToday.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.LPartsToday, "LPartsToday");
            this.LPartsToday.MultiLine = false;
            this.LPartsToday.Name = "LPartsToday";
            this.LPartsToday.ScrollEnable = false;
            this.LPartsToday.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.LPartsToday.VisibleAllText = true;
            // 
            // TbPartsCount
            // 
            this.TbPartsCount.BackColor = System.Drawing.SystemColors.Window;
            this.TbPartsCount.BorderColor = System.Drawing.SystemColors.WindowText;
            this.TbPartsCount.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.Single;
            resources.ApplyResources(this.TbPartsCount, "TbPartsCount");
            this.TbPartsCount.MultiLine = false;
            this.TbPartsCount.Name = "TbPartsCount";
            this.TbPartsCount.ScrollEnable = false;
            this.TbPartsCount.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleCenter;
            this.TbPartsCount.VisibleAllText = true;
            // 
            // TbPartsToday
            // 
            this.TbPartsToday.BackColor = System.Drawing.SystemColors.Window;
            this.TbPartsToday.BorderColor = System.Drawing.SystemColors.WindowText;
            this.TbPartsToday.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.Single;
            resources.ApplyResources(this.TbPartsToday, "TbPartsToday");
            this.TbPartsToday.MultiLine = false;
            this.TbPartsToday.Name = "TbPartsToday";
            this.TbPartsToday.ScrollEnable = false;
            this.TbPartsToday.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleCenter;
            this.TbPartsToday.VisibleAllText = true;
            // 
            // LPartsCount
            // 
            this.LPartsCount.BorderColor = System.Drawing.SystemColors.GrayText;
            this.LPartsCount.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.LPartsCount, "LPartsCount");
            this.LPartsCount.MultiLine = false;
            this.LPartsCount.Name = "LPartsCount";
            this.LPartsCount.ScrollEnable = false;
            this.LPartsCount.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.LPartsCount.VisibleAllText = true;
            // 
            // LPartsRequ
            // 
            this.LPartsRequ.BorderColor = System.Drawing.SystemColors.GrayText;
            this.LPartsRequ.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.LPartsRequ, "LPartsRequ");
            this.LPartsRequ.MultiLine = false;
            this.LPartsRequ.Name = "LPartsRequ";
            this.LPartsRequ.ScrollEnable = false;
            this.LPartsRequ.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.LPartsRequ.VisibleAllText = true;
            // 
            // TbPartsTotal
            // 
            this.TbPartsTotal.BackColor = System.Drawing.SystemColors.Window;
            this.TbPartsTotal.BorderColor = System.Drawing.SystemColors.WindowText;
            this.TbPartsTotal.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.Single;
            resources.ApplyResources(this.TbPartsTotal, "TbPartsTotal");
            this.TbPartsTotal.MultiLine = false;
            this.TbPartsTotal.Name = "TbPartsTotal";
            this.TbPartsTotal.ScrollEnable = false;
            this.TbPartsTotal.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleCenter;
            this.TbPartsTotal.VisibleAllText = true;
            // 
            // TbPartsRequ
            // 
            this.TbPartsRequ.BackColor = System.Drawing.SystemColors.Window;
            this.TbPartsRequ.BorderColor = System.Drawing.SystemColors.WindowText;
            this.TbPartsRequ.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.Single;
            resources.ApplyResources(this.TbPartsRequ, "TbPartsRequ");
            this.TbPartsRequ.MultiLine = false;
            this.TbPartsRequ.Name = "TbPartsRequ";
            this.TbPartsRequ.ScrollEnable = false;
            this.TbPartsRequ.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleCenter;
            this.TbPartsRequ.VisibleAllText = true;
            // 
            // LPartsTotal
            // 
            this.LPartsTotal.BorderColor = System.Drawing.SystemColors.GrayText;
            this.LPartsTotal.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.LPartsTotal, "LPartsTotal");
            this.LPartsTotal.MultiLine = false;
            this.LPartsTotal.Name = "LPartsTotal";
            this.LPartsTotal.ScrollEnable = false;
            this.LPartsTotal.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.LPartsTotal.VisibleAllText = true;
            // 
            // textBox1
            // 
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.Name = "textBox1";
            this.textBox1.VisibleDecimal = false;
            this.textBox1.VisibleIncrement = false;
            this.textBox1.VisibleNegative = false;
            this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
            this.textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
            // 
            // TsMainTime
            // 
            this.TsMainTime.BackColor = System.Drawing.Color.White;
            this.TsMainTime.EnableOneClickToEdit = false;
            resources.ApplyResources(this.TsMainTime, "TsMainTime");
            this.TsMainTime.Name = "TsMainTime";
            this.TsMainTime.ReadOnly = true;
            this.TsMainTime.TimeType = TelmeDor.VELRETORTimeSpanControl.TimeValueType.DayHourMinSec;
            this.TsMainTime.TimeValue = new System.DateTime(((long)(0)));
            this.TsMainTime.EventTimeValueChange += new TelmeDor.VELRETORTimeSpanControl.EventTimeValueChangeDelegate(this.TsMainTime_EventTimeValueChange);
            // 
            // TsOpTime
            // 
            this.TsOpTime.BackColor = System.Drawing.Color.White;
            this.TsOpTime.EnableOneClickToEdit = false;
            resources.ApplyResources(this.TsOpTime, "TsOpTime");
            this.TsOpTime.Name = "TsOpTime";
            this.TsOpTime.ReadOnly = false;
            this.TsOpTime.TimeType = TelmeDor.VELRETORTimeSpanControl.TimeValueType.DayHourMinSec;
            this.TsOpTime.TimeValue = new System.DateTime(((long)(0)));
            this.TsOpTime.EventTimeValueChange += new TelmeDor.VELRETORTimeSpanControl.EventTimeValueChangeDelegate(this.TsMainTime_EventTimeValueChange);
            // 
            // TsCutTime
            // 
            this.TsCutTime.BackColor = System.Drawing.Color.White;
            this.TsCutTime.EnableOneClickToEdit = false;
            resources.ApplyResources(this.TsCutTime, "TsCutTime");
            this.TsCutTime.Name = "TsCutTime";
            this.TsCutTime.ReadOnly = false;
            this.TsCutTime.TimeType = TelmeDor.VELRETORTimeSpanControl.TimeValueType.DayHourMinSec;
            this.TsCutTime.TimeValue = new System.DateTime(((long)(0)));
            this.TsCutTime.EventTimeValueChange += new TelmeDor.VELRETORTimeSpanControl.EventTimeValueChangeDelegate(this.TsMainTime_EventTimeValueChange);
            // 
            // TsUserTime
            // 
            this.TsUserTime.BackColor = System.Drawing.Color.White;
            this.TsUserTime.EnableOneClickToEdit = false;
            resources.ApplyResources(this.TsUserTime, "TsUserTime");
            this.TsUserTime.Name = "TsUserTime";
            this.TsUserTime.ReadOnly = false;
            this.TsUserTime.TimeType = TelmeDor.VELRETORTimeSpanControl.TimeValueType.DayHourMinSec;
            this.TsUserTime.TimeValue = new System.DateTime(((long)(0)));
            this.TsUserTime.EventTimeValueChange += new TelmeDor.VELRETORTimeSpanControl.EventTimeValueChangeDelegate(this.TsMainTime_EventTimeValueChange);
            // 
            // TsPartTime
            // 
            this.TsPartTime.BackColor = System.Drawing.Color.White;
            this.TsPartTime.EnableOneClickToEdit = false;
            resources.ApplyResources(this.TsPartTime, "TsPartTime");
            this.TsPartTime.Name = "TsPartTime";
            this.TsPartTime.ReadOnly = true;
            this.TsPartTime.TimeType = TelmeDor.VELRETORTimeSpanControl.TimeValueType.DayHourMinSec;
            this.TsPartTime.TimeValue = new System.DateTime(((long)(0)));
            this.TsPartTime.EventTimeValueChange += new TelmeDor.VELRETORTimeSpanControl.EventTimeValueChangeDelegate(this.TsMainTime_EventTimeValueChange);
            // 
            // TsPartTimeLast
            // 
            this.TsPartTimeLast.BackColor = System.Drawing.Color.White;
            this.TsPartTimeLast.EnableOneClickToEdit = false;
            resources.ApplyResources(this.TsPartTimeLast, "TsPartTimeLast");
            this.TsPartTimeLast.Name = "TsPartTimeLast";
            this.TsPartTimeLast.ReadOnly = true;
            this.TsPartTimeLast.TimeType = TelmeDor.VELRETORTimeSpanControl.TimeValueType.DayHourMinSec;
            this.TsPartTimeLast.TimeValue = new System.DateTime(((long)(0)));
            this.TsPartTimeLast.EventTimeValueChange += new TelmeDor.VELRETORTimeSpanControl.EventTimeValueChangeDelegate(this.TsMainTime_EventTimeValueChange);
            // 
            // panelTime
            // 
            resources.ApplyResources(this.panelTime, "panelTime");
            this.panelTime.BorderColor = System.Drawing.SystemColors.GrayText;
            this.panelTime.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.Single;
            this.panelTime.Controls.Add(this.labelTimers);
            this.panelTime.Controls.Add(this.LMainTime);
            this.panelTime.Controls.Add(this.TsPartTime);
            this.panelTime.Controls.Add(this.TsPartTimeLast);
            this.panelTime.Controls.Add(this.LOpTime);
            this.panelTime.Controls.Add(this.TsUserTime);
            this.panelTime.Controls.Add(this.LCutTime);
            this.panelTime.Controls.Add(this.TsCutTime);
            this.panelTime.Controls.Add(this.LUserTime);
            this.panelTime.Controls.Add(this.TsOpTime);
            this.panelTime.Controls.Add(this.LPartTime);
            this.panelTime.Controls.Add(this.LPartTimeLast);
            this.panelTime.Controls.Add(this.TsMainTime);
            this.panelTime.Name = "panelTime";
            // 
            // labelTimers
            // 
            this.labelTimers.BorderColor = System.Drawing.SystemColors.GrayText;
            this.labelTimers.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.labelTimers, "labelTimers");
            this.labelTimers.MultiLine = false;
            this.labelTimers.Name = "labelTimers";
            this.labelTimers.ScrollEnable = false;
            this.labelTimers.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.labelTimers.VisibleAllText = true;
            // 
            // panelCounters
            // 
            resources.ApplyResources(this.panelCounters, "panelCounters");
            this.panelCounters.BorderColor = System.Drawing.SystemColors.GrayText;
            this.panelCounters.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.None;
            this.panelCounters.Controls.Add(this.labelCounters);
            this.panelCounters.Controls.Add(this.LPartsCount);
            this.panelCounters.Controls.Add(this.LPartsToday);
            this.panelCounters.Controls.Add(this.textBox1);
            this.panelCounters.Controls.Add(this.TbPartsTotal);
            this.panelCounters.Controls.Add(this.TbPartsToday);
            this.panelCounters.Controls.Add(this.TbPartsRequ);
            this.panelCounters.Controls.Add(this.TbPartsCount);
            this.panelCounters.Controls.Add(this.LPartsTotal);
            this.panelCounters.Controls.Add(this.LPartsRequ);
            this.panelCounters.Name = "panelCounters";
            // 
            // labelCounters
            // 
            this.labelCounters.BorderColor = System.Drawing.SystemColors.GrayText;
            this.labelCounters.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.labelCounters, "labelCounters");
            this.labelCounters.MultiLine = false;
            this.labelCounters.Name = "labelCounters";
            this.labelCounters.ScrollEnable = false;
            this.labelCounters.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.labelCounters.VisibleAllText = true;
            // 
            // FCount
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Caption = "Time / Counters";
            this.ClientSizeMain = new System.Drawing.Size(566, 261);
            this.Name = "FCount";
            this.Load += new System.EventHandler(this.FCount_Load);
            this.ClientPanel.ResumeLayout(false);
            this.panelTime.ResumeLayout(false);
            this.panelCounters.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
    #endregion
}
