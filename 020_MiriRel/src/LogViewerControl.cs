/*
 * A Windows Forms user control that shows log content either as lines in an inner viewer
 * (velretorViewer1) or as a time diagram (timeLogDiagram), with ten toggle buttons whose down
 * states are mirrored into the bit set bitsBut. A month calendar opened by SetDateFrom or
 * SetDateTo picks one end of a date range; a second call or a false argument commits it through
 * SetDate, clears the viewer and restores the normal view. Each toggle goes through btn_Click.
 * That method re-imports strLogFile when one is set, and otherwise reruns the query chosen by
 * iLastMode. Events from the inner viewer and the diagram reach outside subscribers through
 * private delegate fields behind custom event accessors.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Globalization;
using TelmeDor;
using CalraDor;

namespace MiriRel
{
    public partial class LogViewerControl : UserControl
    {
        /// <summary>
        /// Handlers are kept in _eventSetcLine rather than in a compiler-generated field, so only
        /// code that invokes that field reaches them.
        /// </summary>
        public event EventHandler	EventSetCurrentLine  
        {
            add { _eventSetcLine  += value; }
            remove  {   _eventSetcLine  -= value; }
        }
        /// <summary>
        /// Handlers go into _eventClick; timeLogDiagram_DoubleClick raises it with the arguments 3
        /// and true just before the viewer jumps to the diagram's row.
        /// </summary>
        public event EventItemsClickDelegate EventItemsClick
        {
            add { _eventClick  += value; }
            remove  {   _eventClick  -= value; }
        }
        /// <summary>
        /// Handlers go into _changeLine; velretorViewer_EventSelectLineChange passes every line
        /// change of the inner viewer on unchanged.
        /// </summary>
        public event EventSelectLineChangedDelegate EventSelectLineChanged
        {
            add { _changeLine  += value; }
            remove  {   _changeLine  -= value; }
        }
        /// <summary>
        /// Write-only. It stores the flag and applies it at once to the date labels and the
        /// day/week/month/refresh buttons.
        /// </summary>
        public bool DateLabelEnabled
        {
            set
            {
                bDateLabelEn = value;
                SetLabelEnabledToCalendar();
            }
        }
        /// <summary>
        /// Each control is null-checked so this can run before InitializeComponent has created
        /// them. btnRefresh is hidden rather than disabled, and any exception is swallowed.
        /// </summary>
        void SetLabelEnabledToCalendar()
        {
            try
            {
                if (LDateFrom != null) LDateFrom.Enabled = bDateLabelEn;
                if (LDateTo != null) LDateTo.Enabled = bDateLabelEn;
                if (LDateText != null) LDateText.Enabled = bDateLabelEn;
                if (btnRefresh != null) btnRefresh.Visible = bDateLabelEn;
                if (btnDay != null) btnDay.Enabled = bDateLabelEn;
                if (btnWeek != null) btnWeek.Enabled = bDateLabelEn;
                if (btnMonth != null) btnMonth.Enabled = bDateLabelEn;
            }
            catch { }
        }
        private bool bDateLabelEn=true;
        private string strLogFile = null;
        private bool bStayJog = false;
    

        /// <summary>
        /// Both lists are sorted ascending by their long key; the enumerators declared below walk
        /// them in that order.
        /// </summary>
        public SortedList<long, string> LogFilesByTime = new SortedList<long, string>();
        public SortedList<long, string> LogBinFilesByTime = new SortedList<long, string>();

        TextBox editbox = new TextBox();
        /// <summary>
        /// The constructor gives labelbox the control's font, AutoSize and a fixed sample date
        /// text.
        /// </summary>
        Label labelbox = new Label();
        
        /// <summary>
        /// Height in pixels of btnSetDate when it is placed under the calendar.
        /// </summary>
        int iBtnHeight =32;
        private Control parentControl=null;
        private VELRETORFormBase parentForm = null;
        private VELRETORFormPanelBase parentPanel = null;
        private EventHandler _eventSetcLine = null;
        private DateTime lastActualDate=new DateTime(0);
        private EventItemsClickDelegate _eventClick = null;
        private EventSelectLineChangedDelegate _changeLine = null;

        string texttimeVal = "";
        string texttimeMes = "";
        int lastPartscount = -1;

        bool bDateOrder = false;
        bool bDateFrom = false;
        bool bAllRead = false;
        public bool SetrefreshLine = false;

        /// <summary>
        /// Both arrays have one slot more than Config.NumberOfChannels.
        /// </summary>
        DateTime[] timeAct=new DateTime[Config.NumberOfChannels + 1];
        TimeLogDiagram.TimeLogState[] lastState = new TimeLogDiagram.TimeLogState[Config.NumberOfChannels + 1];
        IEnumerator<KeyValuePair<long, string>> EnumLogFilesByTime;
        IEnumerator<KeyValuePair<long, string>> EnumLogBinFilesByTime;

        System.Globalization.NumberFormatInfo nfi = new System.Globalization.NumberFormatInfo();

        bool resizeable = false;
        ViewerStruct VS = new ViewerStruct();
        DateTime TickFrom;
        DateTime TickTo;

        /// <summary>
        /// Initialisation order matters. The viewer event is hooked and the diagram hidden before
        /// the ten filter buttons are all set down. btn_Click(null, null) then copies their states
        /// into bitsBut. At that point strLogFile is null and iLastMode is 0, so no reload is
        /// triggered.
        /// </summary>
        public LogViewerControl()
        {
            InitializeComponent();
            velretorViewer1.StatusVisible = true;
            velretorViewer1.EventSelectLineChange += velretorViewer_EventSelectLineChange;
            timeLogDiagram.Visible = false;
            timeLogDiagram.DoubleClick += timeLogDiagram_DoubleClick;
            bitsBut.IntNumber = 0;
            btn0.StayDown = true;
            btn1.StayDown = true;
            btn2.StayDown = true;
            btn3.StayDown = true;
            btn4.StayDown = true;
            btn5.StayDown = true;
            btn6.StayDown = true;
            btn7.StayDown = true;
            btn8.StayDown = true;
            btn9.StayDown = true;
            btn_Click(null, null);
            // Button font size scales with Display.GetHeightForFont and Config.ScaleDPI, with a
            // floor of 10; a computed 8 becomes 10.
            float size = 12;
            size = Display.GetHeightForFont/85* Config.ScaleDPI;
            if (size < 10) size = 10;
            btn0.Font = new System.Drawing.Font(Font.Name, size, System.Drawing.FontStyle.Regular);
            btn1.Font = new System.Drawing.Font(Font.Name, size, System.Drawing.FontStyle.Regular);
            btn2.Font = new System.Drawing.Font(Font.Name, size, System.Drawing.FontStyle.Regular);
            btn3.Font = new System.Drawing.Font(Font.Name, size, System.Drawing.FontStyle.Regular);
            btn4.Font = new System.Drawing.Font(Font.Name, size, System.Drawing.FontStyle.Regular);
            btn5.Font = new System.Drawing.Font(Font.Name, size, System.Drawing.FontStyle.Regular);
            btn6.Font = new System.Drawing.Font(Font.Name, size, System.Drawing.FontStyle.Regular);
            btn7.Font = new System.Drawing.Font(Font.Name, size, System.Drawing.FontStyle.Regular);
            btn8.Font = new System.Drawing.Font(Font.Name, size, System.Drawing.FontStyle.Regular);
            btn9.Font = new System.Drawing.Font(Font.Name, size, System.Drawing.FontStyle.Regular);
            LViewer.Font = new System.Drawing.Font(Font.Name, 10, System.Drawing.FontStyle.Regular);
            btnRefresh.Font = new System.Drawing.Font(btnRefresh.Font.Name, btnRefresh.Font.Size, System.Drawing.FontStyle.Regular);
            labelbox.Font = Font;
            labelbox.Text = "2019.12.24";
            labelbox.AutoSize = true;
            SetLanguageModified();
            // The period buttons show symbols instead of translated text.
            btnDay.Text = "o";
            btnWeek.Text = "<";
            btnMonth.Text = "<<";
            // btnSetDate stays hidden until SetDateFrom or SetDateTo opens the calendar, which
            // places and shows it.
            btnSetDate.Visible = false;
            btnSetDate.Text=CommonText.TextMenuApply;
            monthCalendar1.FirstDayOfWeek = Day.Monday;
        }

        /// <summary>
        /// Applies the Display palette to every child control between SuspendLayout and
        /// ResumeLayout so the layout runs once. The back and forward buttons fall back to the text
        /// "&lt;" and "&gt;" when Display supplies no bitmap.
        /// </summary>
        public void SetMyFormStyle(System.Drawing.Color back, System.Drawing.Color fore)
        {
            this.SuspendLayout();

            this.ForeColor=fore;
            this.BackColor = back;
            velretorViewer1.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,Display.ColorInactiveBack, 
                Display.ColorEditText, Display.ColorActiveForm, Display.ColorActiveBack,
                Display.ColorError, Display.ColorComment,Display.ColorCommentSelect);
            LDateFrom.SetColors(this.BackColor, Display.ColorActiveText, Display.ColorInactiveBorder);
            LDateTo.SetColors(this.BackColor, Display.ColorActiveText, Display.ColorInactiveBorder);
            LDateText.SetColors(this.BackColor, Display.ColorActiveText, Display.ColorInactiveBorder);
            LViewer.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorInactiveBorder);
            btnBack.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, this.ForeColor, Display.ColorAlternateBack, Display.ColorActiveBorder, 
                               Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
            btnFore.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, this.ForeColor, Display.ColorAlternateBack, Display.ColorActiveBorder, 
                               Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
            btnBack.ButtonImage = Display.ButtonBackBmp;
            btnFore.ButtonImage = Display.ButtonForwardBmp;
            if (btnBack.ButtonImage == null) btnBack.Text = "<";
            else btnBack.Text = "";
            if (btnFore.ButtonImage == null) btnFore.Text = ">";
            else btnFore.Text = "";

            btn0.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, this.ForeColor, Display.ColorAlternateBack, Display.ColorActiveBorder,
                               Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
            btn1.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, this.ForeColor, Display.ColorAlternateBack, Display.ColorActiveBorder,
                               Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
            btn2.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, this.ForeColor, Display.ColorAlternateBack, Display.ColorActiveBorder,
                               Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
            btn3.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, this.ForeColor, Display.ColorAlternateBack, Display.ColorActiveBorder,
                               Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
            btn4.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, this.ForeColor, Display.ColorAlternateBack, Display.ColorActiveBorder,
                               Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
            btn5.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, this.ForeColor, Display.ColorAlternateBack, Display.ColorActiveBorder,
                               Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
            btn6.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, this.ForeColor, Display.ColorAlternateBack, Display.ColorActiveBorder,
                               Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
            btn7.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, this.ForeColor, Display.ColorAlternateBack, Display.ColorActiveBorder,
                               Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
            btn8.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, this.ForeColor, Display.ColorAlternateBack, Display.ColorActiveBorder,
                               Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
            btn9.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, this.ForeColor, Display.ColorAlternateBack, Display.ColorActiveBorder,
                               Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
            btnRefresh.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, this.ForeColor, Display.ColorAlternateBack, Display.ColorActiveBorder,
                               Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
            btnDay.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, this.ForeColor, Display.ColorAlternateBack, Display.ColorActiveBorder,
                               Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
            btnWeek.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, this.ForeColor, Display.ColorAlternateBack, Display.ColorActiveBorder,
                               Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
            btnMonth.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, this.ForeColor, Display.ColorAlternateBack, Display.ColorActiveBorder,
                               Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
            btnSetDate.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, this.ForeColor, Display.ColorAlternateBack, Display.ColorActiveBorder,
                               Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
            if (timeLogDiagram != null)
                timeLogDiagram.SetColors(this.BackColor, Display.ColorActiveText, Display.ColorActiveBack); 
            this.ResumeLayout();
        }

        /// <summary>
        /// Setting Font also sets the inner viewer's font; the null check covers assignments made
        /// before velretorViewer1 exists.
        /// </summary>
        public override System.Drawing.Font Font
        {
            get {
                return base.Font;
            }

            set
            {
                
                base.Font = value;
                if (velretorViewer1 != null)
                {
                        velretorViewer1.Font = value;
                }
            }
        }

        /// <summary>
        /// GetParentRect uses these references in a fixed order: form first, then panel, then
        /// control.
        /// </summary>
        public void SetParentForm(VELRETORFormBase setparent)
        {
            parentForm = setparent;
        }
        public void SetParentForm(VELRETORFormPanelBase setparent)
        {
            parentPanel = setparent;
        }
        public void SetParentForm(Control setparent)
        {
            parentControl = setparent;
        }

        bool blogNCside;
        bool blogStartMess;
        bool blogNCready;
        int readch;
        int readindex;
        


        System.Version readVerNr=null;


        DateTime timeVal;
        DateTime timeValLast = new DateTime();

        DateTime timeActstart;
        DateTime timeActfirst;
        DateTime timeActNextDaystart;
        float powerVal;
        float powerValBack;
        int errorDayNr;
        string strErrDay="";

        CMath.IntBits bitStartSave = new CMath.IntBits(0);

        Size saveSize;

        /// <summary>
        /// The diagram's channel is taken from Config.KeyboardChSelNr each time before the
        /// visibility is applied.
        /// </summary>
        public bool SetVisibleDiagram
        {
            set
            {
                timeLogDiagram.ChannelIndex = Config.KeyboardChSelNr;
                timeLogDiagram.Visible = value;
            }
        }


        /// <summary>
        /// The diagram is redrawn only while its circle view is visible; otherwise only the flag is
        /// stored.
        /// </summary>
        public bool DrawCircleAllHours
        {
            set
            {
                if (timeLogDiagram != null)
                {
                    timeLogDiagram.DrawAllHours = value;
                    if (timeLogDiagram.VisibleCircle) timeLogDiagram.InvalidateAll();
                }
            }
        }


        public Bitmap GetBitmapCircle()
        {
            if (timeLogDiagram != null)
                return timeLogDiagram.GetBitmapCircle();
            return null;
        }
        /// <summary>
        /// With true, the first call hides the viewer and opens the calendar centred in the
        /// control, with a caption above it and btnSetDate below it, preselecting TickFrom. A
        /// second call with true while the calendar is visible commits through SetDate(true),
        /// clears the viewer and shows it again. With false it commits at once.
        /// </summary>
        public void SetDateFrom(bool setfrom)
        {
            bDateFrom = setfrom;
            if (setfrom)
            {
                if (monthCalendar1.Visible)
                {
                    SetDate(true);
                    velretorViewer1.ClearAllItems(true);
                    SetViewBasicControl(true);
                    return;
                }
                SetViewBasicControl(false);
                // Centring example: a control 600 wide and a calendar 220 wide give a left edge of
                // (600-220)/2 = 190.
                monthCalendar1.Location = new System.Drawing.Point((this.Width-monthCalendar1.Width)/2, (this.Height-monthCalendar1.Height)/2);
                monthCalendar1.Visible = true;
                LDateText.Visible = true;
                // The caption sits 10 pixels above the calendar and uses LDateFrom's height;
                // btnSetDate sits 10 pixels below the calendar.
                LDateText.Bounds = new System.Drawing.Rectangle(monthCalendar1.Left, monthCalendar1.Top - LDateFrom.Height - 10, monthCalendar1.Width, LDateFrom.Height);
                LDateText.Text = MiriRel_Language.LogDateFrom;
                btnSetDate.Bounds = new System.Drawing.Rectangle(monthCalendar1.Left, monthCalendar1.Top + monthCalendar1.Height + 10, monthCalendar1.Width, iBtnHeight);
                btnSetDate.Visible = true;
                monthCalendar1.TodayDate = DateTime.Now;
                monthCalendar1.SelectionStart = TickFrom;
                monthCalendar1.SelectionEnd = TickFrom;
                monthCalendar1.Focus();
            }
            else
            {
                SetDate(true);
                velretorViewer1.ClearAllItems(true);
                SetViewBasicControl(true);
            }
        }


        /// <summary>
        /// Mirrors SetDateFrom for the end date, using TickTo and SetDate(false). bDateFrom is set
        /// to the negation of the argument, so a false argument sets it true.
        /// </summary>
        public void SetDateTo(bool setto)
        {
            bDateFrom = !setto;
            if (setto)
            {
                if (monthCalendar1.Visible)
                {
                    SetDate(false);
                    velretorViewer1.ClearAllItems(true);
                    SetViewBasicControl(true);
                    return;
                }
                SetViewBasicControl(false);
                monthCalendar1.Location = new System.Drawing.Point((this.Width - monthCalendar1.Width) / 2, (this.Height - monthCalendar1.Height) / 2);
                monthCalendar1.Visible = true;
                LDateText.Visible = true;
                LDateText.Bounds = new System.Drawing.Rectangle(monthCalendar1.Left, monthCalendar1.Top - LDateFrom.Height - 10, monthCalendar1.Width, LDateFrom.Height);
                LDateText.Text = MiriRel_Language.LogDateTo;
                btnSetDate.Bounds = new System.Drawing.Rectangle(monthCalendar1.Left, monthCalendar1.Top + monthCalendar1.Height + 10, monthCalendar1.Width, iBtnHeight);
                btnSetDate.Visible = true;
                monthCalendar1.TodayDate = DateTime.Now;
                monthCalendar1.SelectionStart = TickTo;
                monthCalendar1.SelectionEnd = TickTo;
                monthCalendar1.Focus();
            }
            else
            {
                SetDate(false);
                velretorViewer1.ClearAllItems(true);
                SetViewBasicControl(true);
            }
        }



        public bool VisibleViewer
        {
            get
            {
                if (velretorViewer1 != null)
                    return velretorViewer1.Visible;
                return false;
            }
        }

        public bool VisibleDiagram
        {
            get
            {
                if (timeLogDiagram != null)
                    return timeLogDiagram.Visible;
                return false;
            }
        }

        /// <summary>
        /// Walks up to the topmost ancestor and returns it only if it is a VELRETORForm. The
        /// control must already have a parent, because this.Parent is dereferenced without a check.
        /// </summary>
        private VELRETORForm GetParentForm
        {
            get
            {
                Control test = this.Parent;
                while (test.Parent != null)
                {
                    test = test.Parent;
                }
                if (test is VELRETORForm)
                    return (VELRETORForm)test;
                return null;
            }
        }

        /// <summary>
        /// The panel case adds only the top-level control's offset. The control case adds Left and
        /// Top of every ancestor, so a control at (10,20) inside a panel at (5,5) inside a form at
        /// (100,50) yields (115,75). Without any parent reference it returns its own bounds.
        /// </summary>
        private Rectangle GetParentRect()
        {
            Rectangle rect;
            if (parentForm != null)
                return parentForm.Bounds;
            if (parentPanel != null)
            {
                rect = parentPanel.Bounds;
                if (parentPanel.Parent != null && parentPanel.TopLevelControl != null)
                {
                    rect.X += parentPanel.TopLevelControl.Left;
                    rect.Y += parentPanel.TopLevelControl.Top;
                }
                return rect;
            }
            if (parentControl != null)
            {
                rect = parentControl.Bounds;
                if (parentControl.Parent != null)
                {
                    Control parent = parentControl.Parent;
                    while (parent != null)
                    {
                        rect.X += parent.Left;
                        rect.Y += parent.Top;
                        parent = parent.Parent;
                    }
                }
                return rect;
            }
            return new Rectangle(Left, Top, Width, Height);
        }
        /// <summary>
        /// Returns the gap between LDateFrom and LDateTo, or between LDateTo and btnBack when
        /// DateToFront is set, inset by offs on both sides. Example: LDateFrom at 10 wide 100, offs
        /// 5, LDateTo at 400 gives left 115 and width 280. Negative values are clamped to 0, and
        /// needthis adds this control's and its direct parent's position.
        /// </summary>
        public Rectangle GetBoundsForCenter(int offs, bool needthis)
        {
            int left = LDateFrom.Left + LDateFrom.Width + offs;
            int top = LDateFrom.Top;
            int width = LDateTo.Left - offs - left;
            int height = LDateTo.Height;
            if (DateToFront)
            {
                left = LDateTo.Left + LDateTo.Width + offs;
                width = btnBack.Left - offs - left;
            }
            if (left < 0) left = 0;
            if (top < 0) top = 0;
            if (width < 0) width = 0;
            if (height < 0) height = 0;
            if (needthis)
            {
                left += this.Left;
                top += this.Top;
                if (this.Parent != null)
                {
                    left += this.Parent.Left;
                    top += this.Parent.Top;
                }
                
            }
            return new Rectangle(left, top, width, height);
        }


        /// <summary>
        /// The diagram and its circle are hidden in both cases; only the viewer and its label
        /// follow the argument.
        /// </summary>
        public void SetViewBasicControl(bool reset)
        {
            velretorViewer1.Visible = reset;
            LViewer.Visible = reset;
            timeLogDiagram.Visible = false;
            timeLogDiagram.VisibleCircle = false;
        }

        /// <summary>
        /// Moves the selection one line. It does nothing when the viewer is hidden or has no lines,
        /// or when the step would leave 0 to Count-1, as from the first line backwards.
        /// </summary>
        public void SetLineNext(bool forward)
        {
            if (velretorViewer1 != null)
            {
                if (velretorViewer1.Visible && velretorViewer1.Lines != null)
                {
                    int ln = velretorViewer1.GetLine();
                    if(forward)
                        ln++;
                    else
                        ln--;
                    if (ln >= 0 && ln < velretorViewer1.Lines.Count)
                        velretorViewer1.SetLine(ln, true, -1, -1, 0);
                }
            }
        }




        /// <summary>
        /// A non-null sender toggles its own StayDown and writes the new state into bitsBut at that
        /// button's index. A null sender copies all ten button states into bitsBut. Either way the
        /// data is then reloaded with the new filter.
        /// </summary>
        private void btn_Click(object sender, EventArgs e)
        {
            if (sender != null)
            {
                int ind = ((Btn)sender).IndexItemNr;
                ((Btn)sender).StayDown = !((Btn)sender).StayDown;
                if (ind < 0)
                {
                    // Without an IndexItemNr the index comes from the fourth character of the
                    // name, so "btn7" gives 7. A shorter name makes Substring throw, and a
                    // non-digit makes Convert.ToInt32 throw.
                    string name=((Btn)sender).Name;
                    name = name.Substring(3, 1);
                    if (name.Length > 0)
                        ind = Convert.ToInt32(name);
                }
                if (ind >= 0)
                    bitsBut[ind] = ((Btn)sender).StayDown;
            }
            else
            {
                bitsBut[0] = btn0.StayDown;
                bitsBut[1] = btn1.StayDown;
                bitsBut[2] = btn2.StayDown;
                bitsBut[3] = btn3.StayDown;
                bitsBut[4] = btn4.StayDown;
                bitsBut[5] = btn5.StayDown;
                bitsBut[6] = btn6.StayDown;
                bitsBut[7] = btn7.StayDown;
                bitsBut[8] = btn8.StayDown;
                bitsBut[9] = btn9.StayDown;
            }
            // A loaded file takes precedence over the query mode. The extension test is
            // case-insensitive, and a name of five characters or fewer always goes to FileImport.
            if (strLogFile != null)
            {
                if (strLogFile.Length > 5 && 
                    strLogFile.Substring(strLogFile.Length - 5).ToLower() == ".blog")
                    FileImportBinLog(strLogFile);
                else
                    FileImport(strLogFile, false);
                return;
            }
            // Reruns the query last used. Any other value, including the initial 0, reloads
            // nothing.
            switch (iLastMode)
            {
                case 1:
                    GetStateFromTo();
                    break;
                case 2:
                    GetStateAll();
                    break;
                case 3:
                    GetStateCurrentBin();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Acts only when the diagram reports a row to jump to (RowIndexJump of 0 or more). The
        /// viewer is made visible and subscribers are told before it is moved to that row.
        /// </summary>
        void timeLogDiagram_DoubleClick(object sender, EventArgs e)
        {
            if (timeLogDiagram.RowIndexJump >= 0)
            {
                timeLogDiagram.Visible = false;
                velretorViewer1.Visible = true;
                if (_eventClick != null)
                    _eventClick(3, true, new EventArgs());
                velretorViewer1.SetLine(timeLogDiagram.RowIndexJump, true, -1, -1, 0);
            }
        }
        private void velretorViewer_EventSelectLineChange(int line,bool changescroll)
        {
            if (_changeLine != null)
                _changeLine(line, changescroll);
        }

        /// <summary>
        /// iLastMode selects the reload path in btn_Click; bitsBut holds one bit per filter button,
        /// indexes 0 to 9.
        /// </summary>
        int iLastMode;
        CMath.IntBits bitsBut = new CMath.IntBits();


        public string GetActLine()
        {
            return velretorViewer1.GetActLine();
        }

        /// <summary>
        /// Designer-created controls; they are null until InitializeComponent runs, which is why
        /// several members check them before use.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private VELRETORLabel LDateFrom;
        private VELRETORLabel LDateTo;
        private MonthCalendar monthCalendar1;
        private NCTViewer velretorViewer1;
        private VELRETORLabel LDateText;
        private Btn btnSetDate;
        private Btn btn0;
        private Btn btn1;
        private Btn btn9;
        private Btn btn8;
        private Btn btn7;
        private Btn btn6;
        private Btn btn5;
        private Btn btn4;
        private Btn btn3;
        private Btn btn2;
        private VELRETORLabel LViewer;
        private TimeLogDiagram timeLogDiagram;
        private Btn btnBack;
        private Btn btnFore;
        private Btn btnDay;
        private Btn btnWeek;
        private Btn btnMonth;
        private Btn btnRefresh;
    }
}
