/*
 * Hosts one NCTViewer that fills the client panel and displays a program file, adding little logic
 * of its own. Most properties and methods pass straight through to the viewer. Comment holds the
 * file name: assigning it opens that file in the viewer, and the viewer's open-change event writes
 * a new name back only when it differs. A global file-modified event reloads the listing when the
 * changed file matches Comment, ignoring case. Viewer and global event handlers are attached in
 * the constructor and detached in OnClosed. Virtual hooks for search and messages do nothing, or
 * return -1, until a subclass overrides them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using TelmeDor;

namespace CalraDor
{
    //=================================================================================
    /// <summary>
    /// Viewer for control elements of the axis.
    /// </summary>
    //=================================================================================
    public class ViewerWnd : CalraDor.TouchForm
    {
        /// <summary>
        /// Viewer for control elements of the axis.
        /// </summary>
        private TelmeDor.NCTViewer velretorViewer;
        /// <summary>
        /// Static, so it is read from Config once for the type and shared by all instances; the
        /// constructor uses it for the 13-point form font.
        /// </summary>
        protected static System.Drawing.FontStyle fontstyle = TelmeDor.Config.FontStyleText;
        /// <summary>
        /// InitializeComponent first creates this dialog inside components, and the constructor
        /// then replaces it with one built from this form. DisposeAll disposes whichever instance
        /// the field holds at that point.
        /// </summary>
        public TelmeDor.VELRETORFontDialog velretorFontDialog;
        /// <summary>
        /// Designer container; Dispose releases it when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Cleared each time Comment is assigned.
        /// </summary>
        protected bool CommentReadAnycase;

        //=================================================================================
        public delegate void EventScrollAutoChangedDelegate(object sender, EventArgs e);
        /// <summary>
        /// Backing delegate for the explicit add and remove accessors below.
        /// </summary>
        private EventScrollAutoChangedDelegate _scroll;
        public event EventScrollAutoChangedDelegate EventScrollAutoChanged
        {
            add
            {
                _scroll += value;
            }
            remove
            {
                _scroll -= value;
            }
        }
        /// <summary>
        /// Re-raises the viewer's auto-scroll change with this form as sender, not the viewer.
        /// Nothing happens when no handler is attached.
        /// </summary>
        private void EventScrollAutoChangedFire(EventArgs e)
        {
            if (_scroll != null)
                _scroll(this, e);
        }

        //=================================================================================
        public ViewerWnd()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Runs after InitializeComponent, so these values override the designer's captionBar
            // and viewer settings.
            captionBar.MoveBtnVisible = true;
            velretorViewer.StatusVisible = true;

            // The caption starts as a resource prefix followed by ": ".
            Caption = ResourceMain.TextViewRead + ": ";

            //Default position, locations. 
            velretorFontDialog = new VELRETORFontDialog(this);

            // The caption is not drawn automatically.
            this.AutoDrawCaption = false;
            velretorViewer.Location = new Point(0, 0);
            AutoScroll = false;
            // Goes through the overridden Font setter, so the same 13-point font is also applied
            // to the viewer.
            Font = new Font(Config.FontNameForm, 13, fontstyle);

            // Every handler attached here is detached again in OnClosed.
            velretorViewer.EventErrorText += new TelmeDor.NCTViewer.EventErrorTextDelegate(velretorViewer_EventErrorText);
            velretorViewer.DoubleClick += new EventHandler(velretorViewer_DoubleClick);
            // EventFileModified is a static event, so it holds a reference to this form until
            // OnClosed removes the handler.
            VELRETOREventClass.EventFileModified += new TelmeDor.VELRETOREventClass.EventFileModifiedDelegate(VELRETOREventClass_EventFileModified);
            velretorViewer.EventScrollAutoChanged += new NCTViewer.EventScrollAutoChangedDelegate(velretorViewer_EventScrollAutoChanged);
            velretorViewer.EventOpenChange += new NCTViewer.EventOpenChangeDelegate(velretorViewer_EventOpenChange);
            velretorViewer.EventDataButtonStateChange += new TelmeDor.DataButtons.EventDataButtonStateChangeDelegate(DataButtonStateChangeEvent);
            // Applies the viewer colors at construction; SetFormStyle applies them again when the
            // style changes.
            SetMyFormStyle();
        }

        //=================================================================================
        public override void DoResizeControls()
        {
        }
        /// <summary>
        /// Also empty, so ResizeToDisplay-style callers store no sizes for this form.
        /// </summary>
        public override void StoreOriginalSizes()
        {
        }
        //=================================================================================
        /// <summary>
        /// Set the style of the window.
        /// </summary>
        public override void SetFormStyle()
        {
            // The base style runs first, then the viewer's own colors are applied on top.
            base.SetFormStyle();
            SetMyFormStyle();
        }

        private void SetMyFormStyle()
        {
            // Layout is suspended while the nine viewer colors are set and resumed once at the
            // end.
            this.SuspendLayout();
            velretorViewer.SetColors(
                Display.ColorSelectedText,
                Display.ColorSelectedBack,
                Display.ColorInactiveBack,
                Display.ColorEditText,
                Display.ColorActiveForm,
                Display.ColorActiveBack,
                Display.ColorError,
                Display.ColorComment,
                Display.ColorCommentSelect
                );
            this.ResumeLayout();
        }
        /// <summary>
        /// Attached to the viewer's data button state event in the constructor; the base version
        /// ignores it, and subclasses receive the row and sub-column there.
        /// </summary>
        public virtual void DataButtonStateChangeEvent(object sender, int rowitem, int colSub, EventArgs e)
        {
        }
        //=================================================================================
        protected void SetChIndexToControl(int chIndex)
        {
            // Null check, so this can be called before or after the viewer exists.
            if (velretorViewer != null)
                velretorViewer.CHindex = chIndex;
        }
        //=================================================================================
        // Mouse wheel event.
        public override void MouseWheelEvent(MouseEventArgs e, int Clicks, int Delta)
        {
            //Scroll
            velretorViewer.ScrollWheel(Clicks, Delta);
            // The viewer scrolls by the wheel clicks and delta first; the base form then gets the
            // same event.
            base.MouseWheelEvent(e, Clicks, Delta);
        }

        //=================================================================================
        /// <summary>
        /// Double-click event for the viewer.
        /// </summary>
        public virtual void velretorViewer_DoubleClick(object sender, System.EventArgs e)
        {
        }
        //=================================================================================
        private void velretorViewer_EventErrorText(string errorText, EventArgs e)
        {
            // The error text from the viewer is shown in a message box owned by this form.
            TelmeDor.VELRETORMessageBox.Show(this, errorText);
        }
        //=================================================================================
        private void VELRETOREventClass_EventFileModified(string filename, bool existedFront)
        {
            //Refresh the viewer listing.
            if (Comment.Length == filename.Length && Comment.ToLower() == filename.ToLower())
            {
                // Calls OpenFile directly instead of the Comment setter, so base.Comment and
                // CommentReadAnycase are left as they are.
                OpenFile(filename);
            }
        }

        //=================================================================================
        private void velretorViewer_EventScrollAutoChanged(object sender, EventArgs e)
        {
            // Passes the viewer's event on to this form's own subscribers.
            EventScrollAutoChangedFire(e);

        }
        //=================================================================================
        private void velretorViewer_EventOpenChange(string openFilename)
        {
            // Assigning Comment reopens the file through its setter. The inequality test, which is
            // case-sensitive here, stops a repeat open if the viewer reports the same name again.
            if (Comment != openFilename)
                Comment = openFilename;
        }

        //=================================================================================
        /// <summary>
        /// Show for text "Program".
        /// </summary>
        public string TextProgList
        {
            get
            {
                // Read-only pass-through of a resource string.
                return ResourceMain.TextProgList;
            }
        }
        //=================================================================================
        /// <summary>
        /// The font of the viewer.
        /// </summary>
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                // The base font is set first and then copied to the viewer, so both always show
                // the same font.
                base.Font = value;
                velretorViewer.Font = value;
            }
        }

        //=================================================================================
        /// <summary>
        /// File name for the program to be viewed.
        /// </summary>
        public override string Comment
        {
            get
            {
                return base.Comment;
            }

            set
            {
                // The name is stored and the flag cleared before the file is opened. OpenFile's
                // result is discarded, so Comment keeps the new name even when the open fails.
                base.Comment = value;
                CommentReadAnycase = false;
                OpenFile(value);
            }
        }
        //=================================================================================
        /// <summary>
        /// The program time from the control unit.
        /// </summary>
        public string TextTime
        {
            set
            {
                // Pass-through to the viewer's time text.
                velretorViewer.TextTime = value;
            }
            get
            {
                return velretorViewer.TextTime;
            }
        }
        /// <summary>
        /// Show sublist. For dispaly without sublist.
        /// </summary>
        public bool ProgramDisableList
        {
            set
            {
                // Pass-through to the viewer's sub-list switch.
                velretorViewer.DisableListSub = value;
            }
            get
            {
                return velretorViewer.DisableListSub;
            }
        }

        public bool ProgramListMD8
        {
            set
            {
                // Pass-through to the viewer flag of the same name.
                velretorViewer.ListMD8 = value;
            }
            get
            {
                return velretorViewer.ListMD8;
            }
        }
        public bool ProgramListMD9
        {
            set
            {
                // Pass-through to the viewer flag of the same name.
                velretorViewer.ListMD9 = value;
            }
            get
            {
                return velretorViewer.ListMD9;
            }
        }

        /// <summary>
        /// Max program level.
        /// </summary>
        public int ProgramLevelMax
        {
            set
            {
                // Write-only; the maximum level can be set here but not read back.
                velretorViewer.ProgramLevelMax = value;
            }
        }
        /// <summary>
        /// The current subprogram depth+1 (Starts at 1).
        /// </summary>
        public int ProgramLevel
        {
            get
            {
                // Reads the viewer's current level, which the summary above says starts at 1.
                return velretorViewer.ProgramLevel;
            }
            set
            {
                velretorViewer.ProgramLevel = value;
            }
        }
        /// <summary>
        /// Repeat count.
        /// </summary>
        public int ProgramRepeat
        {
            get
            {
                return velretorViewer.ProgramRepeat;
            }
            set
            {
                // Pass-through to the viewer's repeat count.
                velretorViewer.ProgramRepeat = value;
            }
        }
        /// <summary>
        /// Refresh the state of the control.
        /// </summary>
        public void ProgramStatusRefresh()
        {
            // Asks the viewer to refresh its status display.
            velretorViewer.RefreshStatusControl();
        }
        //=================================================================================
        /// <summary>
        /// Return the current linenumber of the active program in viewer.
        /// </summary>
        public int Getline
        {
            get
            {
                // Each of these read-only properties calls a viewer method every time it is read,
                // so the values are never cached here.
                return velretorViewer.GetLine();
            }
        }
        /// <summary>
        /// Retrun the char position on the current program line.
        /// </summary>
        public int GetLineChar
        {
            get
            {
                return velretorViewer.GetLineChar();
            }
        }
        /// <summary>
        /// Retrun the char length. To Clipboard.
        /// </summary>
        public int GetLineActLength
        {
            get
            {
                return velretorViewer.GetLineActLength();
            }
        }
        /// <summary>
        /// Retrun the char position on the current program line.
        /// </summary>
        public int GetLineCharByClick
        {
            get
            {
                return velretorViewer.GetLineCharByClick();
            }
        }
        /// <summary>
        /// List of previous open programs.
        /// </summary>
        public System.Collections.Generic.List<OpenList> GetOpenListItems
        {
            get
            {
                // Reading and writing the open list use two separate properties: this one only
                // reads.
                return velretorViewer.GetOpenListItems;
            }
        }
        /// <summary>
        /// List of previous open programs.
        /// </summary>
        public System.Collections.Generic.List<OpenList> SetOpenListItems
        {
            set
            {
                // Write-only counterpart of GetOpenListItems.
                velretorViewer.SetOpenListItems = value;
            }
        }
        //=================================================================================
        /// <summary>
        /// Used when there is a need to show a message in the program window.
        /// </summary>
        public void Settextbox(string sz)
        {
            // Passes the message text to the viewer.
            velretorViewer.Settextbox(sz);
        }
        /// <summary>
        /// Sets the errormessage
        /// </summary>
        public void SetErrorMessage(string error)
        {
            // Passes the error text to the viewer.
            velretorViewer.SetErrorMessage(error);
        }
        //=================================================================================
        /// <summary>
        /// Data buttons enables.
        /// </summary>
        public bool DataButtonsShow
        {
            get
            {
                return velretorViewer.DataButtonsShow;
            }
            set
            {
                // Pass-through to the viewer's data button visibility.
                velretorViewer.DataButtonsShow = value;
            }
        }
        /// <summary>
        /// Data buttons.
        /// </summary>
        public TelmeDor.DataButtons.DataButtonsItemCollection DataButtonsItems
        {
            get
            {
                return velretorViewer.DataButtonsItems;
            }
            set
            {
                // Replaces the viewer's data button collection with the one given.
                velretorViewer.DataButtonsItems = value;
            }
        }
        /// <summary>
        /// Enable Data buttons.
        /// </summary>
        public bool DataButtonsEnabled
        {
            get { return velretorViewer.DataButtonsEnabled; }
            set { velretorViewer.DataButtonsEnabled = value; }
        }
        /// <summary>
        /// Refresh DataButtons.
        /// </summary>
        public void DataButtonsRefresh()
        {
            // Asks the viewer to redraw its data buttons.
            velretorViewer.DataButtonsRefresh();
        }
        protected void GetSearchMessText()
        {
            // Asks the viewer for its search message; nothing is returned to the caller.
            velretorViewer.GetSearchMessage();
        }
        /// <summary>
        /// Hook called by EnableSearch when searching is switched off; the base version does
        /// nothing.
        /// </summary>
        public virtual void SetInitProgramAndLevel(bool readany)
        {
        }
        public virtual int SetRtProgramSearch(string name, int charnr, int linelength, int internr)
        {
            // Default result is -1 unless a subclass overrides the search.
            return -1;
        }
        public virtual int SetRtProgramSearchState(AlnoTo.Direct.Channel.BlockSearch.BlockSearchState state)
        {
            // Default result is -1 unless a subclass handles the block search state.
            return -1;
        }
        public virtual void SetMsgFromWnd(string MsgPs)
        {
        }
        //=================================================================================
        /// <summary>
        /// Opens the current program for the active channel, TextEdit, for reading into the viewer.
        /// </summary>
        /// <param name="filename">File name for file to open.</param>
        /// <returns>True if the file opened successfully, else false.</returns>
        private bool OpenFile(string filename)
        {
            // Returns exactly what the viewer's OpenText reports for this file name and the fixed
            // arguments true and -2.
            if (velretorViewer.OpenText(filename, true, -2))
                return true;
            return false;
        }
        public bool SearchString(bool bFront)
        {
            // Searches forward or backward as bFront says, always passing false as the second
            // argument.
            return velretorViewer.SearchString(bFront, false);
        }

        //=================================================================================
        /// <summary>
        /// The BlueBar is over the view selected line when is scrolling.
        /// </summary>
        public bool EnableScrollSelectline
        {
            get
            {
                return velretorViewer.EnableScrollSelectline;
            }
            set
            {
                // Pass-through to the viewer flag.
                velretorViewer.EnableScrollSelectline = value;
            }
        }
        /// <summary>
        /// The BlueBar is auto scrolling.
        /// </summary>
        public bool ScrollAutoEnabled
        {
            get
            {
                return velretorViewer.ScrollAutoEnabled;
            }
            set
            {
                // Pass-through to the viewer's auto-scroll flag; a change reported by the viewer
                // comes back through EventScrollAutoChanged.
                velretorViewer.ScrollAutoEnabled = value;
            }
        }
        /// <summary>
        /// Show the program on the first screen row.
        /// </summary>
        public bool StatusOnlyRow
        {
            get
            {
                return velretorViewer.StatusOnlyRow;
            }
            set
            {
                // Pass-through; EnableView also sets this flag and reports it back.
                velretorViewer.StatusOnlyRow = value;
            }
        }
        /// <summary>
        /// Show the SearchBar.
        /// </summary>
        public bool StatusSearchVisible
        {
            get
            {
                return velretorViewer.StatusSearchVisible;
            }
            set
            {
                // Pass-through to the search bar visibility.
                velretorViewer.StatusSearchVisible = value;
            }
        }
        /// <summary>
        /// Search.
        /// </summary>
        public bool StatusSearchRowNumber
        {
            get
            {
                return velretorViewer.StatusSearchRowNumber;
            }
            set
            {
                // Pass-through to the viewer's search row-number flag.
                velretorViewer.StatusSearchRowNumber = value;
            }
        }
        /// <summary>
        /// Search, lower/upper case.
        /// </summary>
        public bool StatusSearchLower
        {
            get
            {
                return velretorViewer.StatusSearchLower;
            }
            set
            {
                // Pass-through to the viewer's search case flag.
                velretorViewer.StatusSearchLower = value;
            }
        }
        /// <summary>
        /// Scroll at start (for Lister).
        /// </summary>
        public void SetFirstChar(int charNumber)
        {
            // Stored on the viewer as the character to scroll to first.
            velretorViewer.FirstScrollChar = charNumber;
        }
        /// <summary>
        /// Scroll for active char number.
        /// </summary>
        /// <param name="charNumber"></param>
        /// <param name="brLevel"></param>
        /// <param name="iterNr"></param>
        public void SetActlineCharBeforeRead(int charNumber, int brLevel, int iterNr)
        {
            // Passes true as the second argument together with the level and iteration values.
            velretorViewer.SetActLineCharNr(charNumber, true, brLevel, iterNr);
        }
        /// <summary>
        /// Convert charnumber to a line.
        /// </summary>
        /// <returns></returns>
        public int CharToLineNumber(int charNr)
        {
            // The viewer maps the character offset to a line number.
            return velretorViewer.CharToLineNumber(charNr);
        }
        /// <summary>
        /// Select and focus to program line.
        /// </summary>
        /// <returns></returns>
        public void SetLine(int rowNumber, bool scrollto, int charNr, int brLevel, int iterNr)
        {
            // The char number is widened to long for the viewer's SetLine.
            velretorViewer.SetLine(rowNumber, scrollto, (long)charNr, brLevel, iterNr);
        }
        public void DeleteSearchState()
        {
            // Asks the viewer to delete its search state.
            velretorViewer.DeleteSearchState();
        }

        //=================================================================================
        /// <summary>
        /// Search program. brLevel.
        /// </summary>
        public bool EnableSearch
        {
            get
            {
                return velretorViewer.StatusSearchEnable;
            }
            set
            {
                // Acts only on a real change, so assigning the current value does not call the
                // hook again. Switching from true to false also calls
                // SetInitProgramAndLevel(false).
                if (velretorViewer.StatusSearchEnable != value)
                {
                    velretorViewer.StatusSearchEnable = value;
                    if (value == false)
                    {
                        SetInitProgramAndLevel(false);
                    }
                }
            }
        }
        /// <summary>
        /// View programs. Use function only if EnableSearch + ProgramLevel is selected.
        /// </summary>
        public bool EnableView
        {
            get
            {
                // The getter reflects only StatusOnlyRow, so it reads true whenever that flag was
                // set, even through StatusOnlyRow directly, whatever the other three flags hold.
                return velretorViewer.StatusOnlyRow;
            }
            set
            {
                if (value)
                {
                    // The setter switches four viewer flags together. Unlike EnableSearch, this
                    // path writes StatusSearchEnable directly, so SetInitProgramAndLevel is not
                    // called when it turns off.
                    velretorViewer.StatusOnlyRow = true;
                    velretorViewer.StatusSearchVisible = true;
                    velretorViewer.EnableScrollSelectline = true;
                    velretorViewer.StatusSearchEnable = true;
                }
                else
                {
                    velretorViewer.StatusOnlyRow = false;
                    velretorViewer.StatusSearchVisible = false;
                    velretorViewer.EnableScrollSelectline = false;
                    velretorViewer.StatusSearchEnable = false;
                }
            }
        }
        /// <summary>
        /// Color focus from char. For VELRETOR Search.
        /// </summary>
        /// <param name="charPos"></param>
        protected void SetCharPosToSearch(int charPos)
        {
            // Null-guarded, like the other protected helpers that touch the viewer.
            if (velretorViewer != null)
                velretorViewer.SetCharPosToSearch(charPos);
        }
        /// <summary>
        /// Color focus from char. For VELRETOR Search.
        /// </summary>
        /// <param name="charPos"></param>
        protected void SetCharPosToError(int charPosLine, int charPos, int charLength)
        {
            // Passes the line, position and length so the viewer can mark the error span.
            if (velretorViewer != null)
                velretorViewer.SetCharPosToError(charPosLine, charPos, charLength);


        }

        /// <summary>
        /// Sets the SBL.
        /// </summary>
        protected void SetSblInfo(bool enabled, string sblock)
        {
            // The flag is set before the sentence text.
            velretorViewer.EnabledSBL = enabled;
            velretorViewer.SBLsentence = sblock;
        }
        /// <summary>
        /// Sets the Nc-actual-block text.
        /// </summary>
        protected void SetMsgToUpperStatus(int nr, string text)
        {
            // Passes the slot number and text to the viewer's upper status area.
            velretorViewer.SetMsgToUpperStatus(nr, text);
        }
        protected void SetMsgToUpperStatusVisible(bool set)
        {
            // Shows or hides that upper status area.
            velretorViewer.StatusUpperVisible = set;
        }
        protected void SetWordWrap(bool set)
        {
            // Pass-through to the viewer's word wrap.
            velretorViewer.WordWrap = set;
        }
        protected void SetEnableInfo(bool set)
        {
            // Pass-through to the viewer's info display switch.
            velretorViewer.EnableInfo = set;
        }
        /// <summary>
        /// Sets the textchannel index. Used only la lathis.
        /// </summary>
        /// <param name="value"></param>
        protected void SetChIndex(int value)
        {
            // Calls the viewer's SetChIndex method, whereas SetChIndexToControl assigns its
            // CHindex property.
            velretorViewer.SetChIndex(value);
        }
        protected void GetChangeViewText()
        {
            // Null-guarded; OnActivated calls this inside a try block.
            if (velretorViewer != null)
                velretorViewer.GetChangeViewText();
        }

        /// <summary>
        /// Empty handler that InitializeComponent attaches to Resize.
        /// </summary>
        private void ViewerWnd_Resize(object sender, EventArgs e)
        {
        }

        //=================================================================================
        protected override void DisposeAll()
        {
            // The dialog is disposed and the field cleared before the base cleanup runs, so a
            // second call finds null and skips it.
            if (velretorFontDialog != null)
                velretorFontDialog.Dispose();
            velretorFontDialog = null;

            base.DisposeAll();
        }
        //=================================================================================
        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            // Copies the form's resize-by-mouse state to the viewer on every move, before the base
            // handler runs.
            velretorViewer.bMouseToResize = GetFormResizesWithMouse;
            base.OnMouseMove(e);
        }
        //=================================================================================
        protected override void OnClosed(EventArgs e)
        {
            // A new delegate for the same method and target matches the one added in the
            // constructor, so this removes the static subscription.
            TelmeDor.VELRETOREventClass.EventFileModified -= new TelmeDor.VELRETOREventClass.EventFileModifiedDelegate(VELRETOREventClass_EventFileModified);
            if (velretorViewer != null)
            {
                // Detaches the five viewer handlers attached in the constructor, only when the
                // viewer exists.
                velretorViewer.EventErrorText -= new TelmeDor.NCTViewer.EventErrorTextDelegate(velretorViewer_EventErrorText);
                velretorViewer.DoubleClick -= new EventHandler(velretorViewer_DoubleClick);
                velretorViewer.EventScrollAutoChanged -= new NCTViewer.EventScrollAutoChangedDelegate(velretorViewer_EventScrollAutoChanged);
                velretorViewer.EventOpenChange -= new NCTViewer.EventOpenChangeDelegate(velretorViewer_EventOpenChange);
                velretorViewer.EventDataButtonStateChange -= new TelmeDor.DataButtons.EventDataButtonStateChangeDelegate(DataButtonStateChangeEvent);
            }
            // Runs after all handlers are detached.
            base.OnClosed(e);
        }

        protected override void OnActivated(System.EventArgs e)
        {
            // The viewer is marked active before the base activation runs.
            if (velretorViewer != null)
                velretorViewer.Active = true;
            base.OnActivated(e);
            // Any exception from refreshing the view text is swallowed, so it cannot break
            // activation.
            try { GetChangeViewText(); }
            catch { }
        }

        protected override void OnDeactivate(System.EventArgs e)
        {
            // Mirrors OnActivated: the viewer is marked inactive first.
            if (velretorViewer != null)
                velretorViewer.Active = false;
            base.OnDeactivate(e);
        }
        //=================================================================================
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only when disposing is true.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        //=================================================================================
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify        
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.velretorViewer = new TelmeDor.NCTViewer();
            this.velretorFontDialog = new VELRETORFontDialog(this.components);
            this.ClientPanel.SuspendLayout();
            this.SuspendLayout();
            //
            // captionBar
            //
            this.captionBar.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, System.Drawing.FontStyle.Regular);
            this.captionBar.Size = new System.Drawing.Size(334, 32);
            this.captionBar.Text = "ViewerWnd";
            //
            // ClientPanel
            //
            this.ClientPanel.Controls.Add(this.velretorViewer);
            this.ClientPanel.Size = new System.Drawing.Size(334, 179);
            //
            // velretorViewer
            //
            this.velretorViewer.BackColor = System.Drawing.Color.White;
            this.velretorViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.velretorViewer.EnableScrollSelectline = true;
            this.velretorViewer.Location = new System.Drawing.Point(0, 0);
            this.velretorViewer.Name = "velretorViewer";
            this.velretorViewer.SelectColor = System.Drawing.SystemColors.ActiveCaption;
            this.velretorViewer.Size = new System.Drawing.Size(334, 179);
            this.velretorViewer.TabIndex = 0;
            //
            // ViewerWnd
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(338, 215);
            this.ClientSizeMain = new System.Drawing.Size(334, 179);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "ViewerWnd";
            this.Text = "ViewerWnd";
            this.Resize += new System.EventHandler(this.ViewerWnd_Resize);
            this.ClientPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
