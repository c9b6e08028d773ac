/*
 * Shows a text file line by line in a double-buffered, touch-aware control, or shows an image file
 * that can be zoomed, panned and rotated. Opening a file starts a ViewClass worker thread that
 * fills Lines. Its results come back through the ReadReady, ReadNextScroll and SetErrorMess
 * delegates, and results from older requests are dropped by comparing the openCt and openCtSub
 * tags. Files larger than Config.FileSizeLimit switch on DNCmode: Lines then holds only a window
 * of the file starting at offset lPosRead, and scrolling rereads that window through
 * ReadFileFromPos. Drawing goes into bitmapBuffer, mostly through native GDI calls wrapped by
 * GDIStart and GDIEnd, and OnPaint copies the buffer to the screen.
 */
using AlnoTo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace TelmeDor
{
    public class NCTViewer : TouchEventControl
    {
        /// <summary>
        /// Signature of EventErrorText; PerformReadReady raises it with the worker's error text
        /// whenever that text is not empty.
        /// </summary>
        public delegate void EventErrorTextDelegate(string errorText, EventArgs e);

        /// <summary>
        /// Signature of EventOpenChange; OpenText raises it with the opened file name once the
        /// reader thread has been set up.
        /// </summary>
        public delegate void EventOpenChangeDelegate(string openFilename);

        public delegate void EventScrollAutoChangedDelegate(object sender, EventArgs e);

        /// <summary>
        /// Signature of EventSelectLineChange; line is an index into Lines, or -1 when nothing is
        /// selected, and every call in this class passes true for changescroll.
        /// </summary>
        public delegate void EventSelectLineChangeDelegate(int line, bool changescroll);

        /// <summary>
        /// Signature of the partial-read callback: refrInd is a line index to bring into view, or
        /// -1 for none. finNr and finNrSub have the same names as the tags that PerformReadReady
        /// compares with openCt and openCtSub, but PerformReadNextScroll does not check them.
        /// </summary>
        public delegate void ReadNextScrollDelegate(int refrInd, long selactchar, int finNr, int finNrSub);

        /// <summary>
        /// Signature of the read-finished callback. indexMax is the index of the widest line, with
        /// -1 marking a failed read. readpos and readposEnd are the file offsets of the loaded
        /// window, finNr and finNrSub are the openCt and openCtSub values of the request, and the
        /// length of fname decides whether those tags are checked.
        /// </summary>
        public delegate void ReadReadyDelegate(string errorText, int indexMax, long readpos, long readposEnd, int itype, int finNr, int finNrSub, string fname);

        /// <summary>
        /// Signature of the search-finished callback: index is the hit column, or -1 when nothing
        /// was found. In DNCmode the hit's file offset is the search start offset plus index.
        /// indexline is the line that holds the hit.
        /// </summary>
        public delegate void SearchReadyDelegate(int index, int indexline);


        /// <summary>
        /// Right-click menu with a single item that copies the selected line to the clipboard.
        /// </summary>
        private ContextMenu menuright;

        /// <summary>
        /// Rotation in degrees collected from MultiTouchRotate. DrawBitmap applies it around the
        /// control centre, and it is reset to 0 by OpenText, by Enter on an image and by a
        /// double-click.
        /// </summary>
        private double dsaverot;

        /// <summary>
        /// Vertical finger movement summed since the current touch gesture started; it is converted
        /// to whole lines in MultiTouchMove.
        /// </summary>
        private int moveSumY;

        /// <summary>
        /// vScrollBar.Value at the start of a gesture or mouse press. MultiTouchMove scrolls
        /// relative to it, and OnClick compares it with scrollVValue to detect that the view moved
        /// during the press.
        /// </summary>
        private int saveVValue;

        /// <summary>
        /// Horizontal finger movement summed since the gesture started, in pixels.
        /// </summary>
        private int moveSumX;

        /// <summary>
        /// hScrollBar.Value at the start of the gesture; the horizontal drag target is this value
        /// minus moveSumX.
        /// </summary>
        private int saveHValue;

        /// <summary>
        /// Pinch centre from the previous MultiTouchZoom call; the change between calls pans the
        /// image.
        /// </summary>
        private int saveZCenterX;

        private int saveZCenterY;

        /// <summary>
        /// Channel index used when building the system macro path in EnterPressed; -1 until a
        /// caller sets it.
        /// </summary>
        public int CHindex = -1;

        private Point controlLocGl = new Point(0, 0);

        /// <summary>
        /// True until the first zoom step of a pinch, which records the starting centre; the last
        /// step sets it back to true.
        /// </summary>
        private bool bfirstzoom = true;

        private bool bfirstzoom2 = true;

        /// <summary>
        /// Text handed to ViewClass.SetSblock in OpenText, but only while EnabledSBL is set and the
        /// top-level program is shown (ProgramLevel 0).
        /// </summary>
        public string SBLsentence = "";

        public bool EnabledSBL;

        /// <summary>
        /// Sharing mode for every stream this class opens, including the short-lived one in
        /// ReadFromFile. It is static, so SetFileShare affects all viewers.
        /// </summary>
        private static FileShare fShare = FileShare.Read | FileShare.Write | FileShare.Delete;

        /// <summary>
        /// Divisor for the scroll margin: with 30 visible rows, 30 / 3 = 10 rows are kept between
        /// the target line and the edge when auto scroll is on, and the reader preloads 10 rows.
        /// </summary>
        private const int viewRatio = 3;

        /// <summary>
        /// Nesting level handed to ViewClass.SetReadBrLevel together with the selected offset, and
        /// restored from openList on return from a subprogram.
        /// </summary>
        private int bracketLevel;

        /// <summary>
        /// Counter shown as "Lx" in the status line when it is above 1.
        /// </summary>
        private int iG8xLnr;

        /// <summary>
        /// Value of iG8xLnr at the last status draw; SetLine compares it with the new value to
        /// decide whether the status must be redrawn.
        /// </summary>
        private int drawG8xLnr;

        /// <summary>
        /// Number of extra screen rows that the info text occupies below the selected line when
        /// bInfoEn is set. DrawItem sets it and DrawItems uses it to push the following rows down.
        /// </summary>
        private int rowSelPlusLine = 1;

        private bool bInfoEn;

        private bool bWordWrap;

        /// <summary>
        /// Channel value passed to Config.MainForm.GetGCodeText when the info text under the
        /// selected line is built.
        /// </summary>
        private int chvalue;

        /// <summary>
        /// Tag of the current open request. It is incremented by each OpenText and wraps to 0 after
        /// 400000, and PerformReadReady ignores results that carry a different tag.
        /// </summary>
        private int openCt;

        /// <summary>
        /// Tag of the current window reread. It is incremented by SetLine and ReadFileFromPos with
        /// the same wrap, so only the latest reread is accepted.
        /// </summary>
        private int openCtSub;

        /// <summary>
        /// Message number shown in the upper status line as "MSG" plus this number; -1 together
        /// with an empty text hides the line's content.
        /// </summary>
        private int iMsgNr = -1;

        private string strUpperText = "";

        /// <summary>
        /// Cleared by textSearch_KeyDown when the key was taken as an image zoom key, so
        /// textSearch_KeyPress drops the character that follows.
        /// </summary>
        private bool bWrite = true;

        /// <summary>
        /// User zoom factor for images. The scale on screen is fScore * fRatio, so 1 means fitted
        /// to the window.
        /// </summary>
        private float fScore = 1f;

        /// <summary>
        /// Fit factor of the image, at most 1: the smaller of window width / image width and window
        /// height / image height when the image is larger than the window, otherwise 1.
        /// </summary>
        private float fRatio = 1f;

        /// <summary>
        /// Horizontal pan of the image in pixels, relative to the centred position.
        /// </summary>
        private float ofsX;

        /// <summary>
        /// Vertical pan of the image in pixels, relative to the centred position.
        /// </summary>
        private float ofsY;

        /// <summary>
        /// Left edge of the centred image, stored by DrawBitmap and used as the anchor when zooming
        /// around a point.
        /// </summary>
        private float oldx;

        /// <summary>
        /// Top edge of the centred image, stored by DrawBitmap for the same zoom anchor.
        /// </summary>
        private float oldy;

        /// <summary>
        /// Screen row under the pointer, counted from the top of the text area below the upper
        /// status line; -1 when unknown or over the status strip.
        /// </summary>
        private int line = -1;

        /// <summary>
        /// Lines moved per timer tick during kinetic scrolling, derived from the flick speed in
        /// OnMouseUp and at least 1.
        /// </summary>
        private int iStep = 1;

        /// <summary>
        /// Stream of the open file. It is handed to ViewClass and SearchTextClass, closed after a
        /// full read outside DNCmode and kept open in DNCmode for window rereads.
        /// </summary>
        private FileStream fStream;

        /// <summary>
        /// Reader over fStream using the encoding from Config.DetectUTF8; its lifetime matches
        /// fStream.
        /// </summary>
        private StreamReader readStream;

        /// <summary>
        /// Image loaded when the file extension is a known picture type; null for text files.
        /// </summary>
        private Image im;

        /// <summary>
        /// True while an image is shown; mouse, touch, key and paint handling branch on it.
        /// </summary>
        private bool bBmp;

        private bool bButtonsShow;

        private DataButtons dataButtons;

        /// <summary>
        /// Native device context of graphicsBuffer, valid only between GDIStart and GDIEnd.
        /// </summary>
        private nint hdc=System.IntPtr.Zero;

        /// <summary>
        /// Value returned when actfnt was selected into hdc.
        /// </summary>
        private nint oldfnt = System.IntPtr.Zero;

        /// <summary>
        /// Native font handle created from Font in GDIStart and deleted in GDIEnd.
        /// </summary>
        private nint actfnt = System.IntPtr.Zero;

        /// <summary>
        /// Drives kinetic scrolling every 100 ms until mousewheelY reaches 0.
        /// </summary>
        private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

        private int buttonHeight;

        /// <summary>
        /// Clock icon drawn before strTime; the constructor makes its top-left pixel colour
        /// transparent through imageAttr.
        /// </summary>
        private Bitmap bmpTimer;

        /// <summary>
        /// Time text shown in the status line when no read progress or message is pending; TrimText
        /// formats it to three decimals.
        /// </summary>
        private string strTime = "";

        /// <summary>
        /// Absolute line index under the pointer at press time. A tap selects only if the release
        /// lands on the same line, and ScrollMove keeps it in step with the drag.
        /// </summary>
        private int oldLine;

        /// <summary>
        /// Absolute line index at the last DNCmode drag step; each step scrolls by the change since
        /// then because the window is reloaded.
        /// </summary>
        private int lastScrollLine;

        /// <summary>
        /// True while a mouse button or primary pointer is down. It enables drag scrolling and
        /// switches off the pan limits in ScrollBmp and DrawBitmap.
        /// </summary>
        private bool bDown;

        /// <summary>
        /// Remaining kinetic scroll amount in lines: positive moves toward the end, negative toward
        /// the start, and 0 stops the timer.
        /// </summary>
        private int mousewheelY;

        /// <summary>
        /// Mouse press position: the anchor for image panning, the first corner of the zoom
        /// rectangle, and the start point of a text flick.
        /// </summary>
        private MouseEventArgs eSave;

        /// <summary>
        /// Second corner of the right-button zoom rectangle on an image; OnPaint outlines the
        /// rectangle while both corners are set.
        /// </summary>
        private MouseEventArgs eSave2;

        /// <summary>
        /// Measures how long a mouse press lasted so that OnMouseUp can compute the flick speed.
        /// </summary>
        private MicroTimer micTimer;

        public bool bMouseToResize;

        /// <summary>
        /// Set while this class moves vScrollBar itself, so vScrollBar_ValueChanged does not treat
        /// the change as user scrolling, which would clear the search highlight, turn off auto
        /// scroll or reread the file.
        /// </summary>
        private bool bsetline;

        /// <summary>
        /// Same guard for hScrollBar; it also stops hScrollBar_ValueChanged from taking focus.
        /// </summary>
        private bool bsetlineH;

        /// <summary>
        /// True when SetLineNumber counted a partly visible last row in lineNumber. Scroll ranges,
        /// visible-row counts and taps on that last row are adjusted for it.
        /// </summary>
        private bool bPlusLine;

        /// <summary>
        /// Set by InvalidateAll before redrawing and cleared at the start of DrawItems; DrawItems
        /// stops its row loop when it finds it set.
        /// </summary>
        private bool fBreakDraw;

        /// <summary>
        /// Stack of caller positions pushed by EnterPressed when a subprogram is opened and popped
        /// by LevelDownStep; null when empty.
        /// </summary>
        private List<OpenList> openList;

        private string strFileName = "";

        /// <summary>
        /// Column of the search or position hit inside the selected line, or -1 for no highlight.
        /// </summary>
        private int iSearchStart = -1;

        /// <summary>
        /// Column of the error mark inside iErrorLine after SetCharPosToError has converted it from
        /// a file offset.
        /// </summary>
        private int iErrorStart = -1;

        /// <summary>
        /// Index into Lines of the line that carries the error mark, or -1.
        /// </summary>
        private int iErrorLine = -1;

        private int iErrorLength;

        /// <summary>
        /// Number of characters highlighted from iSearchStart: the search text length for text
        /// search and 1 for a position search.
        /// </summary>
        private int iSearchLenght;

        /// <summary>
        /// Absolute character position of the last position or DNCmode hit. PerformReadReady uses
        /// it to place the highlight after a window reread.
        /// </summary>
        private int iSearchPos = -1;

        /// <summary>
        /// Whether the status strip holds the search box and arrow buttons.
        /// </summary>
        private bool bStatusSearch = true;

        private NumericTextBox textSearch;

        private VELRETORButton buttonNext;

        private VELRETORButton buttonPrev;

        /// <summary>
        /// When true the status line shows only the row or position; when false it also shows
        /// Level, L and Lx. The inverted value is passed to ViewClass.MyNCTread.
        /// </summary>
        private bool bStatusOnlyRow = true;

        /// <summary>
        /// Height of the status text strip: 20 pixels divided by Config.ScaleDPI, so a scale of
        /// 1.25 gives 16.
        /// </summary>
        private readonly int fixHeight = Convert.ToInt32(20f / Config.ScaleDPI);

        private bool bStatusVisible;

        private bool bUStatusVisible;

        /// <summary>
        /// Total height reserved at the bottom for the status line and the search box; 0 when
        /// hidden.
        /// </summary>
        private int iStatusHeight;

        /// <summary>
        /// Height reserved at the top for the message line: one lineHeight when visible, otherwise
        /// 0.
        /// </summary>
        private int iUStatusHeight;

        public int ProgramLevel;

        public int ProgramLevelMax;

        /// <summary>
        /// Repeat count shown as "L" in the status line; EnterPressed sets it from the L word of
        /// the call line.
        /// </summary>
        public int ProgramRepeat = 1;

        /// <summary>
        /// Repeat count of the currently open program, saved into the caller entry when a further
        /// subprogram is opened.
        /// </summary>
        private int iProgRepeatSave = 1;

        /// <summary>
        /// When true the control acts as a browser with search and subprogram navigation. When
        /// false, user scrolling turns ScrollAutoEnabled off, Pause toggles it, and the &gt;
        /// markers are drawn in the select or stop colour.
        /// </summary>
        private bool bSearchEnable = true;

        /// <summary>
        /// Message shown at the left of the status line unless a read is in progress.
        /// </summary>
        private string strMessage = "";

        /// <summary>
        /// Set once the window handle exists; reader threads are started only after that.
        /// </summary>
        private bool bCreate;

        /// <summary>
        /// Set by OpenText so that OnHandleCreated can start a reader thread that was created
        /// before the handle existed.
        /// </summary>
        private bool bFirstRun;

        private bool bActive;

        /// <summary>
        /// Width at the last handled resize, so OnResize rebuilds the buffer only when the size
        /// really changes.
        /// </summary>
        private int oldWidth;

        private int oldHeight;

        /// <summary>
        /// Off-screen image of the whole control. All drawing goes here and OnPaint copies it to
        /// the screen.
        /// </summary>
        private Bitmap bitmapBuffer;

        /// <summary>
        /// Graphics over bitmapBuffer; its device context is borrowed by GDIStart for native text
        /// drawing.
        /// </summary>
        private Graphics graphicsBuffer;

        /// <summary>
        /// Right-aligned, vertically centred format used to draw the status text so that it ends 2
        /// pixels from the right edge.
        /// </summary>
        private StringFormat sf = new StringFormat();

        /// <summary>
        /// Font of the status strip and the search controls, kept separate from Font, which is used
        /// for the file text.
        /// </summary>
        private Font drawFont = new Font(Config.FontNameForm, 10f, FontStyle.Regular);

        /// <summary>
        /// Colour of normal text and of the gutter markers while search is enabled.
        /// </summary>
        private SolidBrush textBrush = new SolidBrush(Color.Black);

        private SolidBrush controlBrush = new SolidBrush(SystemColors.Control);

        /// <summary>
        /// Text colour on the selected line and in the search controls.
        /// </summary>
        private SolidBrush whiteBrush = new SolidBrush(Color.White);

        private SolidBrush selectBrush = new SolidBrush(SystemColors.ActiveCaption);

        private SolidBrush selectInBrush = new SolidBrush(Color.CadetBlue);

        /// <summary>
        /// Colour of error and search highlights and of the markers while auto scroll is off.
        /// </summary>
        private SolidBrush stopBrush = new SolidBrush(VELRETORColors.ErrorColor);

        /// <summary>
        /// Colour of text inside bracket ranges and of the upper status message.
        /// </summary>
        private SolidBrush commentBrush = new SolidBrush(Color.Green);

        private SolidBrush commentSelBrush = new SolidBrush(Color.GreenYellow);

        private Color controlColor = SystemColors.Control;

        private Color selectColor = SystemColors.ActiveCaption;

        /// <summary>
        /// Colour key used to draw bmpTimer with its background colour left out.
        /// </summary>
        private ImageAttributes imageAttr = new ImageAttributes();

        /// <summary>
        /// Reader for the current file or window; a new one is made per open and, depending on
        /// CreateAllwaysNew, per reread.
        /// </summary>
        private ViewClass viewClass;

        private Thread tView;

        /// <summary>
        /// Text search worker; setting its WorkBreak asks a running search to stop before a new one
        /// starts.
        /// </summary>
        private SearchTextClass searchClass;

        private Thread tSearch;

        /// <summary>
        /// Line-number search worker used only in DNCmode, where the line count is not known from
        /// Lines.
        /// </summary>
        private SearchNrTextClass searchNrClass;

        private Thread tSearchNr;

        /// <summary>
        /// Whether the view follows the selected line with a margin; turned off by user scrolling
        /// when bSearchEnable is false.
        /// </summary>
        private bool bScrollAutoEnable = true;

        /// <summary>
        /// When true, scrolling by key or jump also moves the selection; when false, only
        /// scrollLine moves and a click records clickLine.
        /// </summary>
        private bool bScrollSelectline = true;

        public bool DisableListSub;

        /// <summary>
        /// Allows opening subprograms whose number starts with 8 from EnterPressed.
        /// </summary>
        public bool ListMD8;

        /// <summary>
        /// Allows opening subprograms whose number starts with 9 from EnterPressed.
        /// </summary>
        public bool ListMD9;

        /// <summary>
        /// Line that ScrollAuto brings into view. -2 means the end of the list, and -1 leaves the
        /// view unchanged.
        /// </summary>
        private int scrollLine;

        /// <summary>
        /// Character offset of the current position. In DNCmode it is the start offset for the next
        /// open, and while a read is running CharToLineNumber stores the requested offset here.
        /// </summary>
        private int firstScrollChar = -1;

        /// <summary>
        /// vScrollBar.Value at the previous change; a difference of exactly 1 marks a single-step
        /// scroll in DNCmode.
        /// </summary>
        private int oldscrollValue = -1;

        /// <summary>
        /// Line index of the last click, whether or not that click changed the selection.
        /// </summary>
        private int clickLine;

        /// <summary>
        /// Index into Lines of the selected line, or -1.
        /// </summary>
        private int selectLine;

        /// <summary>
        /// Row height in pixels, measured from the text "Wy" so that ascenders and descenders fit.
        /// </summary>
        private int lineHeight;

        /// <summary>
        /// Width of the left gutter for the &gt; marker: the width of "&gt;" plus 2 pixels; text
        /// starts one pixel to the right of it.
        /// </summary>
        private int lineWidth;

        /// <summary>
        /// Number of text rows that fit, including a partial last row when bPlusLine is set.
        /// </summary>
        private int lineNumber;

        /// <summary>
        /// lineNumber at the time the last reader was started. If the view later grows beyond it,
        /// SetLine and SetLineNumber reread so that the new rows get filled.
        /// </summary>
        private int lastlineNr;

        /// <summary>
        /// True until the first partial result after an open, which triggers a full redraw.
        /// </summary>
        private bool bFirstScroll;

        /// <summary>
        /// True from OpenText until the read finishes; the status line then shows read progress
        /// instead of a message.
        /// </summary>
        private bool bFileReadingRuns;

        private VScrollBar vScrollBar;

        private HScrollBar hScrollBar;

        /// <summary>
        /// Horizontal scroll position in pixels, subtracted from every text x coordinate.
        /// </summary>
        private int scrollHValue;

        /// <summary>
        /// Index of the first visible line. In DNCmode it stays 0 because Lines holds only the
        /// visible window.
        /// </summary>
        private int scrollVValue;

        /// <summary>
        /// Character step for a single-line scroll in DNCmode, set in vScrollBar_ValueChanged.
        /// </summary>
        private int iscrollstep;

        /// <summary>
        /// True when the last vScrollBar change was a single step, set only for changes the user
        /// made.
        /// </summary>
        private bool bScrollOne;

        private readonly int scrollsize = Config.SizeScroll;

        /// <summary>
        /// Width taken by the vertical scroll bar: scrollsize when shown, otherwise 0.
        /// </summary>
        private int scrollWidth;

        /// <summary>
        /// Height taken by the horizontal scroll bar: scrollsize when shown, otherwise 0.
        /// </summary>
        private int scrollHeight;

        /// <summary>
        /// Pixel width of the widest line, which sizes the horizontal scroll range; -1 or 0 after a
        /// reset.
        /// </summary>
        private int hmaxLength;

        /// <summary>
        /// Index of the widest line, so CalculateMeasure can measure it again after a font change;
        /// -1 when unknown.
        /// </summary>
        private int indexHMax;

        /// <summary>
        /// Loaded lines: the whole file, or only the current window in DNCmode. Each entry has its
        /// text, or null when the text must be read back from the file, and its character count.
        /// </summary>
        public List<ViewerStruct> Lines = new List<ViewerStruct>();

        /// <summary>
        /// File character offset of the selected line; in DNCmode this is what SetLine and the
        /// reader use to find the selection.
        /// </summary>
        private long lPosSelect;

        /// <summary>
        /// File offset of the first character in Lines. It is 0 outside DNCmode, and
        /// CharToLineNumber, GetLineChar and ScrollAuto add or compare against it.
        /// </summary>
        private long lPosRead;

        /// <summary>
        /// File offset at the end of the loaded window; together with lPosRead it tells whether
        /// lPosSelect is on screen.
        /// </summary>
        private long lPosReadEnd;

        /// <summary>
        /// Length of the file at open time; -1 if it could not be read. It chooses DNCmode and
        /// scales the DNCmode scroll bar.
        /// </summary>
        private long lFileLength;

        /// <summary>
        /// Last write time in ticks, compared by GetChangeViewText; -1 turns that check off.
        /// </summary>
        private long lFileDate;

        /// <summary>
        /// Set when the file is larger than Config.FileSizeLimit: only a window of it is loaded,
        /// and all scrolling is done by rereading from a file offset.
        /// </summary>
        private bool DNCmode;

        /// <summary>
        /// Called with the result of a text search; the constructor points it at
        /// PerformSearchReady.
        /// </summary>
        public SearchReadyDelegate SearchReady;

        /// <summary>
        /// Called with the result of a DNCmode line-number search; points at PerformSearchNrReady.
        /// </summary>
        public SearchReadyDelegate SearchNrReady;

        /// <summary>
        /// Called when a read finishes; points at PerformReadReady.
        /// </summary>
        public ReadReadyDelegate ReadReady;

        /// <summary>
        /// Called with read errors or progress counts; points at PerformSetErrorMess.
        /// </summary>
        public ReadReadyDelegate SetErrorMess;

        /// <summary>
        /// Called for partial read results; points at PerformReadNextScroll.
        /// </summary>
        public ReadNextScrollDelegate ReadNextScroll;

        private EventErrorTextDelegate _r;

        private EventScrollAutoChangedDelegate _scroll;

        private EventOpenChangeDelegate _open;

        private DataButtons.EventDataButtonStateChangeDelegate _state;

        private EventSelectLineChangeDelegate _changeLine;

        /// <summary>
        /// When true the search box takes a row number, or "c" plus a decimal or "x" plus a hex
        /// character position, instead of text.
        /// </summary>
        private bool bRowNumber;

        /// <summary>
        /// Passed to SearchTextClass.WorkLower for text searches.
        /// </summary>
        private bool bStrLower;

        /// <summary>
        /// Receives the text extent from GetTextExtentPoint in GDIMeasureString.
        /// </summary>
        private Size lpSize;

        /// <summary>
        /// True while hdc is borrowed from graphicsBuffer; it stops GDIStart from borrowing twice
        /// and tells InvalidateAll and Font to release first.
        /// </summary>
        private bool bGDI;

        private IContainer components;

        /// <summary>
        /// The Synchronized attribute on add and remove locks on the instance, so subscribing from
        /// other threads does not lose handlers when combining delegates.
        /// </summary>
        public event EventErrorTextDelegate EventErrorText
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _r = (EventErrorTextDelegate)System.Delegate.Combine(_r, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _r = (EventErrorTextDelegate)System.Delegate.Remove(_r, value);
            }
        }

        /// <summary>
        /// Raised from PerformReadReady when the finished read reported an error text.
        /// </summary>
        private void EventErrorTextFire(string errorText)
        {
            if (this._r != null)
            {
                this._r(errorText, new EventArgs());
            }
        }

        /// <summary>
        /// Raised whenever auto scroll changes; handlers get EventArgs for a change through
        /// ScrollAutoEnabled and null for an internal switch after a search.
        /// </summary>
        public event EventScrollAutoChangedDelegate EventScrollAutoChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _scroll = (EventScrollAutoChangedDelegate)System.Delegate.Combine(_scroll, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _scroll = (EventScrollAutoChangedDelegate)System.Delegate.Remove(_scroll, value);
            }
        }

        /// <summary>
        /// bsend false passes null instead of EventArgs, so handlers can tell an internal switch
        /// made by the search-ready paths from a change made through ScrollAutoEnabled.
        /// </summary>
        private void EventScrollAutoChangedFire(bool bsend = true)
        {
            if (this._scroll != null)
            {
                if (bsend)
                {
                    this._scroll(this, new EventArgs());
                }
                else
                {
                    this._scroll(this, null);
                }
            }
        }

        /// <summary>
        /// Raised by OpenText after each open that reaches the reader setup.
        /// </summary>
        public event EventOpenChangeDelegate EventOpenChange
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _open = (EventOpenChangeDelegate)System.Delegate.Combine(_open, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _open = (EventOpenChangeDelegate)System.Delegate.Remove(_open, value);
            }
        }

        private void EventOpenChangeFire(string openFilename)
        {
            if (this._open != null)
            {
                this._open(openFilename);
            }
        }

        /// <summary>
        /// Forwards state changes of the embedded DataButtons control through
        /// dataButtons_EventDataButtonStateChange.
        /// </summary>
        public event DataButtons.EventDataButtonStateChangeDelegate EventDataButtonStateChange
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _state = (DataButtons.EventDataButtonStateChangeDelegate)System.Delegate.Combine(_state, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _state = (DataButtons.EventDataButtonStateChangeDelegate)System.Delegate.Remove(_state, value);
            }
        }

        /// <summary>
        /// Raised whenever the selected line changes, including to -1; the handler gets the index
        /// into Lines.
        /// </summary>
        public event EventSelectLineChangeDelegate EventSelectLineChange
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _changeLine = (EventSelectLineChangeDelegate)System.Delegate.Combine(_changeLine, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _changeLine = (EventSelectLineChangeDelegate)System.Delegate.Remove(_changeLine, value);
            }
        }

        /// <summary>
        /// Maps 0 to 8 onto the FileShare values below; any other number leaves the current mode as
        /// it is. Only streams opened afterwards use the new mode.
        /// </summary>
        public static void SetFileShare(int type)
        {
            switch (type)
            {
                case 0:
                    fShare = FileShare.None;
                    break;
                case 1:
                    fShare = FileShare.Read;
                    break;
                case 2:
                    fShare = FileShare.Write;
                    break;
                case 3:
                    fShare = FileShare.ReadWrite;
                    break;
                case 4:
                    fShare = FileShare.Delete;
                    break;
                case 5:
                    fShare = FileShare.Inheritable;
                    break;
                case 6:
                    fShare = FileShare.Read | FileShare.Delete;
                    break;
                case 7:
                    fShare = FileShare.Write | FileShare.Delete;
                    break;
                case 8:
                    fShare = FileShare.Read | FileShare.Write | FileShare.Delete;
                    break;
            }
        }

        /// <summary>
        /// Switching activity redraws only the selected row, because only its background depends on
        /// bActive: selectBrush when active, selectInBrush when not.
        /// </summary>
        public bool Active
        {
            get
            {
                return bActive;
            }
            set
            {
                if (this.bActive != value)
                {
                    this.bActive = value;
                    if (this.graphicsBuffer != null)
                    {
                        GDIStart();
                        this.DrawItem(this.graphicsBuffer, this.selectLine - this.scrollVValue);
                        GDIEnd();
                        this.Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Setting a different time redraws only the status strip; the same text causes no redraw.
        /// </summary>
        public string TextTime
        {
            get
            {
                return strTime;
            }
            set
            {
                if (this.strTime != value)
                {
                    this.strTime = value;
                    this.DrawStatus();
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Borrows the native device context of graphicsBuffer and selects a font handle made from
        /// Font into it. While it is borrowed, GDI+ calls on graphicsBuffer fail, so managed
        /// drawing must wait until GDIEnd; bGDI makes repeated calls harmless.
        /// </summary>
        private void GDIStart()
        {
            try
            {
                if (!(bGDI) && this.graphicsBuffer != null)
                {
                    bGDI = true;
                    hdc = this.graphicsBuffer.GetHdc();
                    actfnt = Font.ToHfont();
                    oldfnt = WinCEAPI.SelectObject(hdc, actfnt);
                }
            }
            catch
            {
                // If borrowing fails, bGDI stays false so the next call tries again; the GDI
                // helpers then work with whatever is left in hdc.
                bGDI = false;
            }
        }

        /// <summary>
        /// Releases the device context and deletes the font handles, then clears bGDI so the next
        /// GDIStart borrows afresh and graphicsBuffer can be used for managed drawing again.
        /// </summary>
        private void GDIEnd()
        {
            if (bGDI)
            {
                if (((System.IntPtr)hdc).ToInt32() != 0 && this.graphicsBuffer != null)
                {
                    this.graphicsBuffer.ReleaseHdc(hdc);
                }
                if (actfnt != System.IntPtr.Zero)
                {
                    WinCEAPI.DeleteObject(actfnt);
                }
                if (oldfnt != System.IntPtr.Zero)
                {
                    WinCEAPI.DeleteObject(oldfnt);
                }
                bGDI = false;
            }
        }

        /// <summary>
        /// Sets the background and text colours of hdc for the following TextOut calls.
        /// </summary>
        private void GDISetColor(Color colorText, Color colorBack)
        {
            WinCEAPI.SetBkColor(hdc, WinCEAPI.TranslatorColorToInt(colorBack));
            WinCEAPI.SetTextColor(hdc, WinCEAPI.TranslatorColorToInt(colorText));
        }

        /// <summary>
        /// Selects background mode 1 when bOn is set and mode 2 otherwise. DrawItem selects 1
        /// before drawing text on a highlighted row and 2 after it.
        /// </summary>
        private void GDISetBkMode(bool bOn)
        {
            if (bOn)
            {
                WinCEAPI.SetBkMode(hdc, 1);
            }
            else
            {
                WinCEAPI.SetBkMode(hdc, 2);
            }
        }

        /// <summary>
        /// Empty or null input gives a zero size without a native call. The size comes from the
        /// font selected into hdc by GDIStart, so it is meaningful only between GDIStart and
        /// GDIEnd; measFont is not consulted.
        /// </summary>
        private SizeF GDIMeasureString(string measString, Font measFont)
        {
            if (measString == null || measString.Length == 0)
            {
                return new SizeF(0f, 0f);
            }
            WinCEAPI.GetTextExtentPoint(hdc, measString, measString.Length, ref lpSize);
            return new SizeF(lpSize.Width, lpSize.Height);
        }

        /// <summary>
        /// Creates a brush and a rectangular region for each call and deletes both afterwards, so
        /// no native handle outlives the fill. The rectangle runs from (x, y) to (x + width, y +
        /// height).
        /// </summary>
        private void GDIFillRectangle(SolidBrush slb, int x, int y, int width, int height)
        {
            nint hbrush = WinCEAPI.CreateSolidBrush(unchecked((uint)WinCEAPI.TranslatorColorToInt(slb.Color)));
            nint hrgn = WinCEAPI.CreateRectRgn(x, y, x + width, y + height);
            WinCEAPI.FillRgn(hdc, hrgn, hbrush);
            WinCEAPI.DeleteObject(hbrush);
            WinCEAPI.DeleteObject(hrgn);
        }

        /// <summary>
        /// Removes line endings and replaces control characters with visible symbols before
        /// drawing, so an unusual byte in the file shows as a mark instead of being dropped or
        /// moving the text.
        /// </summary>
        private void GDIDrawString(string sDraw, Font font, System.Drawing.Brush brush, float x, float y)
        {
            if (sDraw == null || sDraw.Length == 0)
            {
                return;
            }
            // "\r\n" is removed first so that a normal line ending disappears completely, while a
            // lone "\r" found later is shown as a box.
            sDraw = sDraw.Replace("\r\n", "");
            if (sDraw.Length == 0)
            {
                return;
            }
            if (sDraw.Length > 0)
            {
                sDraw = sDraw.Replace("\n", "");
            }
            if (sDraw.Length > 0)
            {
                sDraw = sDraw.Replace("\r", "□");
            }
            if (sDraw.IndexOf("\u0081") > -1)
            {
                sDraw = sDraw.Replace("\u0081", "◙");
            }
            if (sDraw.IndexOf("\u001F") > -1)
            {
                sDraw = sDraw.Replace("\u001F", "◙");
            }
            // A NUL character in the text is shown as a bullet, so it stays visible in the drawn
            // line.
            if (sDraw.IndexOf("\0") > -1)
            {
                sDraw = sDraw.Replace("\0", "•");
            }
            if (!(sDraw == "\r" && sDraw.Length > 0))
            {
                WinCEAPI.TextOut(hdc, (int)x, (int)y, sDraw, sDraw.Length);
            }
        }

        /// <summary>
        /// The order matters: graphicsBuffer must exist before GDIStart measures lineHeight and
        /// lineWidth, and Font must be set before that measurement. The 30 x 40 buffer is a
        /// placeholder that the first OnResize replaces.
        /// </summary>
        public NCTViewer()
        {
            DoubleBuffered = Config.DoubleBuffered;

            InitializeComponent();
            this.SuspendLayout();

            // The kinetic-scroll timer stays off until OnMouseUp detects a flick.
            timer.Enabled = false;
            timer.Interval = 100;
            timer.Tick += new System.EventHandler(timer_Tick);

            // The search box and both buttons are created here but added to Controls only when
            // StatusVisible and StatusSearchVisible are on.
            this.textSearch = new NumericTextBox();
            textSearch.AllEnabled = true;
            this.textSearch.TabIndex = 1;
            this.textSearch.Font = this.drawFont;
            this.textSearch.GotFocus += new EventHandler(textSearch_GotFocus);
            this.textSearch.TextChanged += new EventHandler(textSearch_TextChanged);
            this.textSearch.KeyPress += new KeyPressEventHandler(textSearch_KeyPress);
            this.textSearch.KeyDown += new KeyEventHandler(textSearch_KeyDown);
            this.textSearch.KeyUp += new KeyEventHandler(textSearch_KeyUp);

            this.buttonNext = new VELRETORButton();
            this.buttonNext.Text = ">>";
            this.buttonNext.Font = this.drawFont;
            this.buttonNext.TabIndex = 1;
            this.buttonNext.Capture = false;
            this.buttonNext.CaptureFocus = false;
            // Both arrow buttons share the same handlers, and buttonNext_MouseDown uses the sender
            // to decide the search direction.
            this.buttonNext.MouseDown += buttonNext_MouseDown;
            this.buttonNext.Click += new EventHandler(buttonNext_Click);
            this.buttonNext.DoubleClick += new EventHandler(buttonNext_DoubleClick);
            this.buttonNext.GotFocus += new EventHandler(buttonNext_GotFocus);

            this.buttonPrev = new VELRETORButton();
            this.buttonPrev.Text = "<<";
            this.buttonPrev.Font = this.drawFont;
            this.buttonPrev.TabIndex = 2;
            this.buttonPrev.Capture = false;
            this.buttonPrev.CaptureFocus = false;
            this.buttonPrev.MouseDown += buttonNext_MouseDown;
            this.buttonPrev.Click += new EventHandler(buttonNext_Click);
            this.buttonPrev.DoubleClick += new EventHandler(buttonNext_DoubleClick);
            this.buttonPrev.GotFocus += new EventHandler(buttonNext_GotFocus);

            this.sf.LineAlignment = StringAlignment.Center;
            this.sf.Alignment = StringAlignment.Far;
            // The callback delegates are pointed at this instance's handlers; OnHandleDestroyed
            // sets them to null.
            this.SearchReady = PerformSearchReady;
            this.SearchNrReady = PerformSearchNrReady;
            this.ReadReady = PerformReadReady;
            this.ReadNextScroll = PerformReadNextScroll;
            this.SetErrorMess = PerformSetErrorMess;
            this.BackColor = Color.White;
            // Keeps a minimum size of 40 x 30 so that the status strip and at least one row fit.
            if (this.Height < 30)
            {
                base.Height = 30;
            }
            if (this.Width < 40)
            {
                base.Width = 40;
            }
            if (this.bitmapBuffer == null)
            {
                this.bitmapBuffer = new Bitmap(30, 40);
            }
            if (this.graphicsBuffer == null)
            {
                this.graphicsBuffer = Graphics.FromImage(this.bitmapBuffer);
            }
            if (VELRETORColors.bStyleFlat)
            {
                this.bmpTimer = ResourceBitmap.time;
            }
            else
            {
                this.bmpTimer = ResourceBitmap.Timer;
            }
            // The top-left pixel of the clock icon is used as its transparent colour.
            Color transparentPixel = this.bmpTimer.GetPixel(0, 0);
            this.imageAttr.SetColorKey(transparentPixel, transparentPixel);
            this.vScrollBar = new VScrollBar();
            base.Controls.Add(this.vScrollBar);
            this.Font = new Font(Config.FontNameForm, 16f, Config.FontStyleText);
            // Measuring needs the borrowed device context, because GDIMeasureString asks the
            // native font selected into hdc.
            this.GDIStart();
            this.lineHeight = Convert.ToInt32(this.GDIMeasureString("Wy", this.Font).Height);
            this.lineWidth = Convert.ToInt32(this.GDIMeasureString(">", this.Font).Width) + 2;
            this.GDIEnd();
            this.vScrollBar.ValueChanged += new EventHandler(vScrollBar_ValueChanged);
            menuright = new ContextMenu();
            MenuItem menuitem0 = new MenuItem();
            menuitem0.Text = ResourceDirectory.CopyForm;
            menuitem0.Click += new System.EventHandler(menu0_Click);
            menuright.MenuItems.Add(menuitem0);

            // Lays out the scroll bars for the empty list and draws the first frame into the
            // buffer.
            RefreshItemControl();
            this.ResumeLayout();
        }

        /// <summary>
        /// Runs the search typed in textSearch. It returns true only when a row or position jump
        /// was done at once on the loaded lines; it returns false when the work was handed to a
        /// thread or nothing could be done. Images are not searched.
        /// </summary>
        public bool SearchString(bool bFront, bool bFirst)
        {
            if (bBmp)
            {
                return false;
            }
            string str = this.textSearch.Text;
            // Emptying the box removes the old highlight by redrawing the selected row.
            if (str.Length == 0 && this.iSearchStart != -1)
            {
                this.iSearchStart = -1;
                GDIStart();
                this.DrawItem(this.graphicsBuffer, this.selectLine - this.scrollVValue);
                GDIEnd();
                this.Invalidate();
            }
            if (str.Length == 0 || this.Lines != null && this.Lines.Count == 0)
            {
                return false;
            }
            // Row-number mode: a leading c or C means a decimal character position, x or X a hex
            // one, and anything else a one-based row number.
            if (this.bRowNumber)
            {
                try
                {
                    int row = -1;
                    if (str.Length > 0)
                    {
                        if (str[0] == 'c' || str[0] == 'C' || str[0] == 'x' || str[0] == 'X')
                        {
                            // "x1F" is read in base 16 as position 31, while "c31" is read in base
                            // 10 as the same position.
                            bool isHex = str[0] == 'x' || str[0] == 'X';
                            int numbersys = 10;
                            if (isHex)
                            {
                                numbersys = 16;
                            }
                            str = str.Remove(0, 1);
                            // In DNCmode the position is not inside Lines, so the window is reread
                            // around it with one line of preload. PerformReadReady then finds
                            // iSearchPos in the new window and sets the highlight.
                            if (DNCmode)
                            {
                                long position = System.Convert.ToInt64(str, numbersys);
                                if (position <= lFileLength)
                                {
                                    iSearchPos = (int)position;
                                }
                                else
                                {
                                    iSearchPos = -1;
                                }
                                iSearchLenght = 1;
                                ReadFileFromPos(position, 1);
                                return true;
                            }
                            if (str.Length > 0)
                            {
                                this.iSearchPos = Convert.ToInt32(str, numbersys);
                            }
                            else
                            {
                                iSearchPos = 0;
                            }
                            int charPos = 0;
                            // Finds the line holding the position by adding up line lengths. With
                            // lines of 10 and 12 characters, position 15 lands on row 1 at column
                            // 15 - 10 = 5.
                            for (int i = 0; i < this.Lines.Count; i++)
                            {
                                if (charPos >= iSearchPos || charPos + this.Lines[i].iCharNumber > iSearchPos)
                                {
                                    row = i;
                                    iSearchLenght = 1;
                                    iSearchStart = iSearchPos - charPos;
                                    break;
                                }
                                charPos += this.Lines[i].iCharNumber;
                            }
                            if (row < 0)
                            {
                                this.iSearchStart = -1;
                                this.iSearchLenght = 0;
                            }
                        }
                        else
                        {
                            // A plain number is one-based, so "1" selects row 0; numbers of 0 or
                            // below fall back to row 0 further on.
                            this.iSearchLenght = 0;
                            row = Convert.ToInt32(str) - 1;
                        }
                    }
                    if (row < 0)
                    {
                        row = 0;
                    }
                    // In DNCmode the row number cannot be mapped through Lines, so a
                    // SearchNrTextClass thread walks the file and reports through
                    // PerformSearchNrReady. Any earlier worker is asked to stop first.
                    if (DNCmode)
                    {
                        if (searchNrClass != null)
                        {
                            searchNrClass.WorkBreak = true;
                        }
                        searchNrClass = new SearchNrTextClass(this, row, openCt);
                        if (tSearchNr != null)
                        {
                            tSearchNr.Abort();
                            tSearchNr = new Thread(searchNrClass.DoWork);
                        }
                        else
                        {
                            tSearchNr = new Thread(searchNrClass.DoWork);
                        }
                        tSearchNr.Priority = System.Threading.ThreadPriority.BelowNormal;
                        tSearchNr.Name = "ViewSearchThread2";
                        DrawStatusMessage(ResourceDirectory.ViewSearchRun);
                        tSearchNr.Start();
                        return false;
                    }
                    // Outside DNCmode the row is clamped to the last line.
                    if (row >= this.Lines.Count)
                    {
                        row = this.Lines.Count - 1;
                    }
                    if (this.selectLine != row)
                    {
                        this.scrollLine = row;
                        if (this.bScrollSelectline)
                        {
                            this.selectLine = row;
                        }
                        // Listeners are told about the new line before scrolling. bsetline is set
                        // while ScrollAuto moves the scroll bar so the move does not count as a
                        // user scroll.
                        if (this._changeLine != null)
                        {
                            this._changeLine(selectLine, true);
                        }
                        this.bsetline = true;
                        // ScrollAuto returns true when it moved the scroll bar, whose handler then
                        // redraws; otherwise the redraw is done here.
                        if (!this.ScrollAuto(false))
                        {
                            this.InvalidateAll();
                        }
                        this.bsetline = false;
                    }
                    return true;
                }
                catch
                {
                }
            }
            else
            {
                // The old text search is told to stop. The new SearchTextClass starts from the
                // current hit column, so pressing again finds the next hit.
                if (searchClass != null)
                {
                    searchClass.WorkBreak = true;
                }
                else
                {
                    tSearch = null;
                }
                searchClass = new SearchTextClass(this, str, this.iSearchStart, openCt, fStream, readStream);
                searchClass.WorkFront = bFront;
                searchClass.WorkFirst = bFirst;
                searchClass.WorkLower = bStrLower;
                searchClass.Dncmode = DNCmode;
                // In DNCmode the search starts at the file offset of the loaded window;
                // PerformSearchReady adds this offset to the hit column.
                searchClass.filePos = (int)lPosRead;

                // Any previous thread object is aborted and replaced, so only one text search
                // thread is tracked.
                if (tSearch != null)
                {
                    tSearch.Abort();
                    tSearch = new Thread(searchClass.DoWork);
                }
                else
                {
                    tSearch = new Thread(searchClass.DoWork);
                }
                tSearch.Priority = System.Threading.ThreadPriority.BelowNormal;
                tSearch.Name = "ViewSearchThread";
                DrawStatusMessage(ResourceDirectory.ViewSearchRun);
                tSearch.Start();
            }
            return false;
        }

        /// <summary>
        /// Both arrow buttons come here: the &gt;&gt; button searches forward and &lt;&lt;
        /// backward, each continuing from the current hit.
        /// </summary>
        private void buttonNext_MouseDown(object sender, MouseEventArgs e)
        {
            SearchString(sender == buttonNext, false);
        }

        private void buttonNext_DoubleClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The buttons hand focus straight back to the search box and raise the show event for it,
        /// so typing continues in the box.
        /// </summary>
        private void buttonNext_GotFocus(object sender, EventArgs e)
        {
            VELRETOREventClass.EventShowHideTextboxFire(textSearch, true, !this.textSearch.AllEnabled);
            this.textSearch.Focus();
        }

        private void buttonNext_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Context menu item: copies the selected line.
        /// </summary>
        private void menu0_Click(object sender, System.EventArgs e)
        {
            CopyActLineToClipboard();
        }

        /// <summary>
        /// Error coloring in text
        /// </summary>
        /// <param name="charPosLine"></param>
        /// <param name="charPos"></param>
        /// <param name="charLength"></param>
        public void SetCharPosToError(int charPosLine, int charPos, int charLength)
        {
            // changeOnly marks a new error position or length. It is not set when both the old and
            // new positions are negative, so clearing an error that is already cleared causes no
            // redraw.
            bool changeOnly = false;
            if (this.iErrorStart != (charPosLine + charPos) || this.iErrorLength != charLength)
            {
                changeOnly = true;
                if (this.iErrorStart < 0 && (charPosLine + charPos) < 0)
                {
                    changeOnly = false;
                }
            }
            int row = -1;
            // The error is first kept as an absolute offset; the loop below turns it into a line
            // index and a column inside that line.
            this.iErrorStart = charPosLine + charPos;
            this.iErrorLength = charLength;
            if (this.iErrorStart >= 0)
            {
                long charPosAll = 0;
                // In DNCmode counting starts at lPosRead, because Lines begins at that file
                // offset.
                if (DNCmode)
                {
                    charPosAll = this.lPosRead;
                }
                // Example: lines of 8 and 20 characters and an error at offset 12 give row 1 and
                // column 12 - 8 = 4.
                for (int i = 0; i < this.Lines.Count; i++)
                {
                    if (charPosAll >= iErrorStart || charPosAll + this.Lines[i].iCharNumber > iErrorStart)
                    {
                        row = i;
                        this.iErrorStart -= (int)charPosAll;
                        break;
                    }
                    charPosAll += this.Lines[i].iCharNumber;
                }
                this.iErrorLine = row;
                if (row > -1)
                {
                    scrollLine = row;
                    // In DNCmode the window is reread starting at the error line, so that line is
                    // loaded at the top.
                    if (DNCmode)
                    {
                        ReadFileFromPos(charPosLine, 0);
                    }
                    else
                    {
                        // Outside DNCmode the scroll bar is moved so that the error line is in
                        // view, using the same margin rule as ScrollAuto.
                        int visibleLines = lineNumber;
                        if (bPlusLine && lineNumber > 0)
                        {
                            visibleLines--;
                        }
                        int visibleLinesDown = lineNumber;
                        int visibleLinesUp = 0;

                        int vscrollValue = vScrollBar.Value;
                        if (vScrollBar.Value + visibleLinesDown < scrollLine + 1)
                        {
                            vscrollValue = scrollLine + 1 - visibleLines / viewRatio;
                        }
                        if (vscrollValue + visibleLinesUp > scrollLine)
                        {
                            vscrollValue = scrollLine - visibleLines / viewRatio;
                        }
                        // The top row is limited to Maximum - LargeChange + 1, the highest value
                        // the scroll bar offers, and to Minimum.
                        if (vscrollValue > vScrollBar.Maximum - vScrollBar.LargeChange + 1)
                        {
                            vscrollValue = vScrollBar.Maximum - vScrollBar.LargeChange + 1;
                        }
                        if (vscrollValue < vScrollBar.Minimum)
                        {
                            vscrollValue = vScrollBar.Minimum;
                        }
                        // When the scroll bar moves, its change handler redraws the whole view, so
                        // changeOnly is cleared to avoid a second redraw. bsetline is restored
                        // only if it was not set before.
                        if (vscrollValue != vScrollBar.Value)
                        {
                            changeOnly = false;
                            bool bsetlineSave = bsetline;
                            this.bsetline = true;
                            vScrollBar.Value = vscrollValue;
                            if (!bsetlineSave)
                            {
                                this.bsetline = false;
                            }
                        }
                    }
                }
            }
            else
            {
                iErrorLine = -1;
            }
            // Without a scroll, a changed mark still needs a full redraw to move the highlight.
            if (changeOnly)
            {
                InvalidateAll();
            }
        }

        /// <summary>
        /// Switches the box to row-number mode and writes "c" plus the position; the TextChanged
        /// handler then performs the jump.
        /// </summary>
        public void SetCharPosToSearch(int charPos)
        {
            if (bSearchEnable)
            {
                bRowNumber = true;
                textSearch.Text = "c" + charPos;
            }
        }

        /// <summary>
        /// Search allowed char
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void textSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Characters are suppressed when the key before them was used for image zoom.
            if (this.bWrite)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Auto numeric search
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void textSearch_TextChanged(object sender, EventArgs e)
        {
            // Reacts to every edit of the search box. A raised TextChanged passes non-null e,
            // which means a forward search, while Shift+Enter calls this with null to search
            // backward.
            if (bSearchEnable)
            {
                if (this.bRowNumber)
                {
                    int row;
                    string str = "";
                    if (textSearch.Text.Length > 0)
                    {
                        row = 0;
                        bool search = true;
                        try
                        {
                            // A c or x prefix gives a character position that is converted to a
                            // one-based row here, so it can share the clamping with plain row
                            // numbers.
                            if (textSearch.Text[0] == 'c' || textSearch.Text[0] == 'C' || textSearch.Text[0] == 'x' || textSearch.Text[0] == 'X')
                            {
                                bool isHex = textSearch.Text[0] == 'x' || textSearch.Text[0] == 'X';
                                if (textSearch.Text.Length > 1)
                                {
                                    if (isHex)
                                    {
                                        row = Convert.ToInt32(textSearch.Text.Remove(0, 1), 16);
                                    }
                                    else
                                    {
                                        row = Convert.ToInt32(textSearch.Text.Remove(0, 1));
                                    }
                                }
                                else
                                {
                                    row = 0;
                                }
                                // In DNCmode the lines are not all loaded, so SearchString handles
                                // the position with a window reread.
                                if (DNCmode)
                                {
                                    SearchString(e != null, true);
                                    return;
                                }
                                this.iSearchPos = row;
                                int charPos = 0;
                                for (int i = 0; i < this.Lines.Count; i++)
                                {
                                    // Same walk as in SearchString, except that row is one-based
                                    // here: lines of 10 and 12 characters with position 15 give
                                    // row 2 and column 5.
                                    if (charPos >= this.iSearchPos || charPos + this.Lines[i].iCharNumber > this.iSearchPos)
                                    {
                                        row = i + 1;
                                        iSearchLenght = 1;
                                        iSearchStart = iSearchPos - charPos;
                                        break;
                                    }
                                    charPos += this.Lines[i].iCharNumber;
                                }
                            }
                            else
                            {
                                row = Convert.ToInt32(textSearch.Text);
                            }
                            str = "";
                        }
                        catch
                        {
                            search = false;
                            str = ResourceDirectory.ViewSearchNotNumber;
                        }
                        if (DNCmode && search)
                        {
                            SearchString(e != null, true);
                            return;
                        }
                        // Rows beyond the end are clamped to the last line; 0 or empty input
                        // leaves the selection where it is.
                        if (row > this.Lines.Count)
                        {
                            row = this.Lines.Count;
                        }
                        if (row > 0)
                        {
                            this.selectLine = row - 1;
                            this.scrollLine = row - 1;
                            if (this._changeLine != null)
                            {
                                this._changeLine(selectLine, true);
                            }
                            this.bsetline = true;
                            if (!this.ScrollAuto(false))
                            {
                                this.InvalidateAll();
                            }
                            this.bsetline = false;
                        }
                    }
                    else
                    {
                        str = "";
                    }
                    this.DrawStatusMessage(str);
                }
                else
                {
                    this.SearchString(e != null, true);
                }
            }
        }

        private void textSearch_GotFocus(object sender, EventArgs e)
        {
            this.OnGotFocus(e);
        }

        /// <summary>
        /// Zoom keys for an image are handled first and stop the character from being typed.
        /// Otherwise Home and Left reach the viewer only when the caret is at the start of the
        /// text, and End and Right only when it is at the end, so they move the caret inside the
        /// box first.
        /// </summary>
        private void textSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (KeyDownforBmp(e))
            {
                this.bWrite = false;
                return;
            }
            this.bWrite = true;
            int noupkeys = 0;
            switch (e.KeyCode)
            {
                case Keys.Home:
                case Keys.Left: noupkeys = 1; break;
                case Keys.End:
                case Keys.Right: noupkeys = 2; break;
                // Enter repeats the search: Shift+Enter passes null so the search runs backward,
                // and plain Enter searches forward.
                case Keys.Return:
                    if (e.Shift)
                    {
                        textSearch_TextChanged(textSearch, null);
                        return;
                    }
                    else
                    {
                        textSearch_TextChanged(textSearch, new EventArgs());
                        return;
                    }
                // Up and Down are marked handled so that the text box does not act on them, and
                // they are still passed on to OnKeyDown for line scrolling.
                case Keys.Up:
                case Keys.Down:
                    e.Handled = true;
                    break;
            }
            if (noupkeys == 0 || (noupkeys == 1 && textSearch.SelectionStart == 0) || (noupkeys == 2 && textSearch.SelectionStart == textSearch.Text.Length))
            {
                this.OnKeyDown(e);
            }
        }

        private void textSearch_KeyUp(object sender, KeyEventArgs e)
        {
            this.OnKeyUp(e);
        }

        /// <summary>
        /// Also updates the brush used for the selected-line background and redraws.
        /// </summary>
        public Color SelectColor
        {
            get
            {
                return selectColor;
            }
            set
            {
                selectColor = value;
                selectBrush.Color = value;
                this.InvalidateAll();
            }
        }

        /// <summary>
        /// Keeps textBrush in step with ForeColor.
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
                textBrush.Color = value;
            }
        }

        /// <summary>
        /// Turning auto scroll on clears any drag or flick state and snaps the view back to the
        /// selected line. lastlineNr is reset so the next DNCmode SetLine rereads. DrawRow redraws
        /// the markers in the new colour, and the event reports the change.
        /// </summary>
        public bool ScrollAutoEnabled
        {
            get
            {
                return bScrollAutoEnable;
            }
            set
            {
                if (this.bScrollAutoEnable != value)
                {
                    this.bScrollAutoEnable = value;
                    if (value)
                    {
                        bDown = false;
                        this.eSave = null;
                        this.eSave2 = null;
                        this.scrollLine = selectLine;
                        bsetline = true;
                        // lastlineNr -1 is below any lineNumber, so the next SetLine in DNCmode
                        // rereads the window.
                        if (lastlineNr == lineNumber)
                        {
                            lastlineNr = -1;
                        }
                    }
                    this.DrawRow();
                    ScrollAuto(value);
                    if (value)
                    {
                        this.bsetline = false;
                    }
                    EventScrollAutoChangedFire();
                }
            }
        }

        public bool EnableScrollSelectline
        {
            get
            {
                return bScrollSelectline;
            }
            set
            {
                if (this.bScrollSelectline != value)
                {
                    this.bScrollSelectline = value;
                }
            }
        }

        /// <summary>
        /// Also controls whether scrolling moves the selection. Turning search off drops the
        /// subprogram stack and resets the saved repeat count.
        /// </summary>
        public bool StatusSearchEnable
        {
            get
            {
                return bSearchEnable;
            }
            set
            {
                if (bSearchEnable != value)
                {
                    bSearchEnable = value;
                    bScrollSelectline = value;
                    this.iSearchStart = -1;
                    this.DrawRow();
                    if (!value)
                    {
                        this.openList = null;
                        this.iProgRepeatSave = 1;
                    }
                }
            }
        }

        /// <summary>
        /// The button panel is created once and reused; showing it takes half of the height left
        /// above the status strip and clears its items.
        /// </summary>
        public bool DataButtonsShow
        {
            get
            {
                return bButtonsShow;
            }
            set
            {
                if (this.bButtonsShow != value)
                {
                    this.bButtonsShow = value;
                    if (value)
                    {
                        if (this.dataButtons == null)
                        {
                            this.dataButtons = new DataButtons();
                            // TextMax is handed to DataButtons as the sample text for its item
                            // width.
                            this.dataButtons.TextMax = "X2345.123";
                            this.dataButtons.EventDataButtonStateChange += new DataButtons.EventDataButtonStateChangeDelegate(dataButtons_EventDataButtonStateChange);
                            this.dataButtons.MouseDown += new MouseEventHandler(dataButtons_MouseDown);
                        }
                        this.dataButtons.Items.Clear();
                        this.SetButtonHeight();
                        if (!base.Controls.Contains(this.dataButtons))
                        {
                            base.Controls.Add(this.dataButtons);
                            this.dataButtons.Font = this.Font;
                            this.dataButtons.SetColors(controlColor, VELRETORColors.ActiveTextColor, VELRETORColors.InActiveTextColor, whiteBrush.Color, selectBrush.Color, VELRETORColors.ActiveBorderColor, VELRETORColors.InActiveBorderColor, System.Drawing.Color.Green, System.Drawing.Color.Gold, System.Drawing.Color.Red);
                        }
                        ScrollBarOptions();
                        this.InvalidateAll();
                    }
                    else
                    {
                        // Hiding the panel gives the space back to text rows. In DNCmode the
                        // window is reread so the extra rows get filled.
                        if (this.dataButtons != null)
                        {
                            this.dataButtons.Items.Clear();
                            this.buttonHeight = 0;
                            this.SetLineNumber();
                            if (base.Controls.Contains(this.dataButtons))
                            {
                                base.Controls.Remove(this.dataButtons);
                            }
                            if (this.DNCmode)
                            {
                                this.SetLine(this.selectLine, true, this.lPosSelect, this.bracketLevel, this.iG8xLnr);
                            }
                            this.ScrollBarOptions();
                            this.InvalidateAll();
                        }
                    }
                }
            }
        }

        private void dataButtons_MouseDown(object sender, MouseEventArgs e)
        {
            this.OnMouseDown(e);
        }

        /// <summary>
        /// Returns null until the button panel has been created once.
        /// </summary>
        public DataButtons.DataButtonsItemCollection DataButtonsItems
        {
            get
            {
                if (this.dataButtons == null)
                {
                    return null;
                }
                return this.dataButtons.Items;
            }
            set
            {
                if (this.dataButtons != null)
                {
                    this.dataButtons.Items = value;
                }
            }
        }

        /// <summary>
        /// Set mousedown\mouseup enable\disable in DataButtons control
        /// </summary>

        public bool DataButtonsEnabled
        {
            get
            {
                return this.dataButtons != null && this.dataButtons.Enabled;
            }
            set
            {
                if (this.dataButtons != null)
                {
                    this.dataButtons.Enabled = value;
                }
            }
        }

        /// <summary>
        /// Update width of buttons if the buttons are different
        /// after change this.dataButtons.Items
        /// </summary>

        public void DataButtonsRefresh()
        {
            if (this.dataButtons != null)
            {
                this.dataButtons.ScrollBarOptions(true);
            }
        }

        /// <summary>
        /// Passes button state changes on to this control's subscribers when a sender is given.
        /// </summary>
        private void dataButtons_EventDataButtonStateChange(object sender, int rowitem, int colSub, EventArgs e)
        {
            if (sender != null && this._state != null)
            {
                this._state(sender, rowitem, colSub, e);
            }
        }

        public void SetChIndex(int value)
        {
            this.chvalue = value;
        }

        /// <summary>
        /// Turning info on or off redraws everything, because info rows shift every row below the
        /// selected line.
        /// </summary>
        public bool EnableInfo
        {
            get
            {
                return bInfoEn;
            }
            set
            {
                if (bInfoEn != value)
                {
                    this.bInfoEn = value;
                    InvalidateAll();
                }
            }
        }

        public bool WordWrap
        {
            get
            {
                return bWordWrap;
            }
            set
            {
            }
        }

        /// <summary>
        /// The upper line takes exactly one text row, so the number of rows, the button height and
        /// the scroll bars are recalculated in that order.
        /// </summary>
        public bool StatusUpperVisible
        {
            get
            {
                return this.bUStatusVisible;
            }
            set
            {
                if (this.bUStatusVisible != value)
                {
                    this.bUStatusVisible = value;
                    if (value)
                    {
                        this.iUStatusHeight = this.lineHeight;
                    }
                    else
                    {
                        this.iUStatusHeight = 0;
                    }
                    this.SetLineNumber();
                    this.SetButtonHeight();
                    this.ScrollBarOptions();
                    this.InvalidateAll();
                }
            }
        }

        /// <summary>
        /// The strip is fixHeight high for the message line, plus the search box height when the
        /// box is taller than fixHeight, otherwise twice fixHeight. With fixHeight 20 and a
        /// 24-pixel box it is 44, with an 18-pixel box 40.
        /// </summary>
        public bool StatusVisible
        {
            get
            {
                return this.bStatusVisible;
            }
            set
            {
                if (this.bStatusVisible != value)
                {
                    this.bStatusVisible = value;
                    if (value)
                    {
                        this.iStatusHeight = fixHeight;
                        if (bStatusSearch)
                        {
                            if (textSearch != null)
                            {
                                if (textSearch.Height > fixHeight)
                                {
                                    this.iStatusHeight += this.textSearch.Height;
                                }
                                else
                                {
                                    this.iStatusHeight = fixHeight * 2;
                                }
                            }
                            else
                            {
                                this.iStatusHeight = fixHeight * 2;
                            }
                        }
                        // The search box and buttons are added or removed so that they match
                        // bStatusSearch.
                        if (base.Controls.Contains(this.textSearch) != bStatusSearch)
                        {
                            if (bStatusSearch)
                            {
                                base.Controls.Add(this.textSearch);
                            }
                            else
                            {
                                base.Controls.Remove(this.textSearch);
                            }
                        }
                        if (base.Controls.Contains(this.buttonNext) != bStatusSearch)
                        {
                            if (bStatusSearch)
                            {
                                base.Controls.Add(this.buttonNext);
                            }
                            else
                            {
                                base.Controls.Remove(this.buttonNext);
                            }
                        }
                        if (base.Controls.Contains(this.buttonPrev) != bStatusSearch)
                        {
                            if (bStatusSearch)
                            {
                                base.Controls.Add(this.buttonPrev);
                            }
                            else
                            {
                                base.Controls.Remove(this.buttonPrev);
                            }
                        }
                    }
                    else
                    {
                        this.iStatusHeight = 0;
                        base.Controls.Remove(this.textSearch);
                        base.Controls.Remove(this.buttonNext);
                        base.Controls.Remove(this.buttonPrev);
                    }
                    // The button panel and the scroll bars are laid out again for the new strip
                    // height.
                    this.SetButtonHeight();
                    this.ScrollBarOptions();
                }
            }
        }

        /// <summary>
        /// Same height rule as StatusVisible. The layout changes only take effect while the strip
        /// is visible, and the box gets focus only when the control is active.
        /// </summary>
        public bool StatusSearchVisible
        {
            get
            {
                return this.bStatusSearch;
            }
            set
            {
                if (this.bStatusSearch != value)
                {
                    this.bStatusSearch = value;
                    if (this.bStatusVisible)
                    {
                        this.iStatusHeight = fixHeight;
                        if (value)
                        {
                            if (textSearch != null)
                            {
                                if (textSearch.Height > fixHeight)
                                {
                                    this.iStatusHeight += this.textSearch.Height;
                                }
                                else
                                {
                                    this.iStatusHeight = fixHeight * 2;
                                }
                            }
                            else
                            {
                                this.iStatusHeight = fixHeight * 2;
                            }
                        }
                        if (base.Controls.Contains(this.textSearch) != value)
                        {
                            if (value)
                            {
                                base.Controls.Add(this.textSearch);
                            }
                            else
                            {
                                base.Controls.Remove(this.textSearch);
                            }
                        }
                        if (base.Controls.Contains(this.buttonNext) != value)
                        {
                            if (value)
                            {
                                base.Controls.Add(this.buttonNext);
                            }
                            else
                            {
                                base.Controls.Remove(this.buttonNext);
                            }
                        }
                        if (base.Controls.Contains(this.buttonPrev) != value)
                        {
                            if (value)
                            {
                                base.Controls.Add(this.buttonPrev);
                            }
                            else
                            {
                                base.Controls.Remove(this.buttonPrev);
                            }
                        }
                    }
                    else
                    {
                        this.iStatusHeight = 0;
                    }
                    this.SetButtonHeight();
                    if (this.bStatusVisible)
                    {
                        this.ScrollBarOptions();
                        this.InvalidateAll();
                        if (value && bActive)
                        {
                            this.textSearch.Focus();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Status for only in.nc file write line number to row, but not Level, B, etc.
        ///  - in case of big file
        /// </summary>

        public bool StatusOnlyRow
        {
            // Takes effect for the next status draw and the next reader that is created.
            get
            {
                return bStatusOnlyRow;
            }
            set
            {
                this.bStatusOnlyRow = value;
            }
        }

        /// <summary>
        /// Switching to row numbers removes the text highlight and redraws the status label.
        /// </summary>
        public bool StatusSearchRowNumber
        {
            get
            {
                return bRowNumber;
            }
            set
            {
                if (this.bRowNumber != value)
                {
                    this.bRowNumber = value;
                    if (value)
                    {
                        iSearchStart = -1;
                    }
                    this.DrawStatus();
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Used by the next text search through SearchTextClass.WorkLower.
        /// </summary>
        public bool StatusSearchLower
        {
            get
            {
                return bStrLower;
            }
            set
            {
                if (bStrLower != value)
                {
                    bStrLower = value;
                }
            }
        }

        /// <summary>
        /// Redraws the upper line only when the number or the text has changed.
        /// </summary>
        public void SetMsgToUpperStatus(int nr, string text)
        {
            if (iMsgNr != nr || strUpperText.Length != text.Length || strUpperText != text)
            {
                strUpperText = text;
                iMsgNr = nr;
                DrawStatusUpper(true);
            }
        }

        /// <summary>
        /// Stores the position without any redraw; FirstScrollChar is the setter that also moves
        /// the view.
        /// </summary>
        public void SetActLineCharNr(int actNr, bool setEn, int brLevel, int iterNr)
        {
            this.firstScrollChar = actNr;
            this.lPosSelect = actNr;
            this.bracketLevel = brLevel;
            this.iG8xLnr = iterNr;
        }

        public int ActLineCharNr
        {
            get
            {
                return firstScrollChar;
            }
        }

        /// <summary>
        /// In DNCmode the window is set from the offset. While a reader is running, the offset is
        /// handed to it so that it selects the line when done. Otherwise the line is found in
        /// Lines. Errors are ignored.
        /// </summary>
        public int FirstScrollChar
        {
            set
            {
                this.firstScrollChar = value;
                try
                {
                    if (DNCmode)
                    {
                        SetLine(this.selectLine, true, value, bracketLevel, iG8xLnr);
                    }
                    else
                    {
                        if (this.viewClass != null && viewClass.WorkRun)
                        {
                            viewClass.SetReadPosSelect = value;
                        }
                        else
                        {
                            int charLine = CharToLineNumber(value);
                            SetLine(charLine, true, value, bracketLevel, iG8xLnr);
                        }
                    }
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Milliseconds OpenText waits before retrying after an IOException, for example a file
        /// held by another process; 0 retries at once.
        /// </summary>
        public static int WaitDelayRetry = 2000;

        /// <summary>
        /// When true, SetLine builds a fresh ViewClass for each reread, and PerformReadReady takes
        /// the window bounds from its arguments instead of from the reader.
        /// </summary>
        public static bool CreateAllwaysNew = true;

        public static bool SearchNew = true;

        /// <summary>
        /// Allows the DNCmode scroll bar to read from the file. When false, the bar is disabled in
        /// DNCmode.
        /// </summary>
        public static bool FromFileScrollEnabled = true;

        /// <summary>
        /// Opens a file. It stops the running workers, closes the old streams, decides on DNCmode
        /// from the file length, opens a new stream and prepares a ViewClass thread. It returns
        /// false when the file is missing and bopen is false, or when an error occurs.
        /// </summary>
        public bool OpenText(string filename, bool bopen, int actcharnr)
        {
            try
            {
                string extension = "";
                // The new tag makes results from any earlier read be ignored; the value wraps
                // after 400000 so it stays small.
                this.openCt++;
                if (this.openCt > 400000)
                {
                    this.openCt = 0;
                }
                dsaverot = 0;
                if (filename.Length > 0)
                {
                    FileInfo fi = new FileInfo(filename);
                    // For a missing file: without bopen the caller gets false and reports it, as
                    // EnterPressed does. With bopen a one-line "not found" text is shown and
                    // PerformReadReady runs directly; its fname "-" is one character long, so the
                    // tag check is skipped.
                    if (!fi.Exists)
                    {
                        if (!bopen)
                        {
                            return false;
                        }
                        DNCmode = false;
                        this.Lines.Clear();
                        ViewerStruct vstr = default(ViewerStruct);
                        vstr.strLine = ResourceDirectory.ExceptionFileNotFound;
                        vstr.iCharNumber = vstr.strLine.Length;
                        vstr.iLineLength = Convert.ToInt32(this.graphicsBuffer.MeasureString(vstr.strLine, this.Font).Width);
                        this.Lines.Add(vstr);
                        PerformReadReady("", 0, 0L, 0L, 0, this.openCt, this.openCtSub, "-");
                        return true;
                    }
                    else
                    {
                        extension = fi.Extension.ToLower();
                    }
                }
                // Both workers are told to stop through WorkBreak; the search thread is not waited
                // for, while the reader is joined below.
                if (searchClass != null)
                {
                    searchClass.WorkBreak = true;
                }
                else
                {
                    tSearch = null;
                }
                if (viewClass != null)
                {
                    viewClass.WorkBreak = true;
                    if (tView != null && tView.IsAlive)
                    {
                        tView.Join();   // the reader stops at its WorkBreak before its stream is closed below (closed under it, the close failed: "Invalid handle")
                    }
                }
                else
                {
                    tView = null;
                }
                // Length and write time are kept for GetChangeViewText; -1 after a failure turns
                // that check off.
                if (filename.Length > 0)
                {
                    try
                    {
                        FileInfo fin = new FileInfo(filename);
                        this.lFileLength = fin.Length;
                        this.lFileDate = fin.LastWriteTime.Ticks;
                    }
                    catch
                    {
                        lFileLength = -1;
                        lFileDate = -1;
                    }
                }
                else
                {
                    this.lFileLength = 0;
                    this.lFileDate = 0;
                }
                // Above the size limit only a window of lines is kept in memory.
                if (this.lFileLength > Config.FileSizeLimit)
                {
                    this.DNCmode = true;
                }
                else
                {
                    this.DNCmode = false;
                }
                // actcharnr picks the selected offset: a value inside the file is used as it is.
                // -2 keeps the previous position, which is firstScrollChar outside DNCmode and
                // lPosSelect in DNCmode, reset to 0 if it is out of range. Anything else starts at
                // 0.
                if (actcharnr >= 0 && actcharnr < lFileLength)
                {
                    lPosSelect = actcharnr;
                }
                else if (actcharnr == -2)
                {
                    if (!DNCmode)
                    {
                        this.lPosSelect = firstScrollChar;
                    }
                    if (lPosSelect > lFileLength || lPosSelect < 0)
                    {
                        lPosSelect = 0;
                    }
                }
                else
                {
                    lPosSelect = 0;
                }
                // The old reader has stopped at this point, so its streams can be closed.
                if (readStream != null)
                {
                    readStream.Close();
                    readStream = null;
                }
                if (fStream != null)
                {
                    fStream.Close();
                    fStream = null;
                }
                try
                {
                    if (filename.Length > 0)
                    {
                        // Opened read-only with the configured sharing mode and a 512-byte buffer.
                        fStream = new FileStream(filename, FileMode.Open, FileAccess.Read, fShare, 512);
                    }
                    else
                    {
                        fStream = null;
                    }
                }
                catch (Exception ex)
                {
                    try
                    {
                        string exmess = ex.Message;
                        if (ex.InnerException != null)
                        {
                            exmess += " - " + ex.InnerException.Message;
                        }
                        VELRETOREventClass.EventSetMsgFromCSharpFire(11, 9, 902, "Viewer opentext1: " + exmess);
                    }
                    catch
                    {

                    }
                    // For an IOException the open is tried once more after WaitDelayRetry
                    // milliseconds. If the second try fails, the outer handler logs it and
                    // OpenText returns false.
                    if (ex.GetType() == typeof(System.IO.IOException))
                    {
                        lFileDate = 0;
                        strFileName = filename;
                        if (WaitDelayRetry > 0)
                        {
                            System.Threading.Thread.Sleep(WaitDelayRetry);
                        }
                        if (filename.Length > 0)
                        {
                            fStream = new FileStream(filename, FileMode.Open, FileAccess.Read, fShare, 512);
                            lFileDate = new System.IO.FileInfo(filename).LastWriteTime.Ticks;
                        }
                        else
                        {
                            fStream = null;
                        }
                    }
                }

                // DetectUTF8 chooses the encoding; Config.EncodingDefault is only the starting
                // value of the out variable.
                Encoding enc = Config.EncodingDefault;
                Config.DetectUTF8(filename, out enc);
                if (fStream != null)
                {
                    readStream = new StreamReader(fStream, enc);
                }
                else
                {
                    readStream = null;
                }

                // The reader gets the same stream and reader objects as this control. Its preload
                // is a third of the visible rows and at least 1 when more than one row is visible:
                // 2 rows give 2 / 3 = 0, raised to 1.
                this.viewClass = new ViewClass(this, filename, DNCmode, lPosSelect, fStream, readStream, openCt);
                if (EnabledSBL && ProgramLevel == 0)
                {
                    viewClass.SetSblock = SBLsentence;
                }
                else
                {
                    viewClass.SetSblock = "";
                }
                viewClass.MyNCTread = !bStatusOnlyRow;
                viewClass.SetReadCallNr = openCtSub;
                viewClass.RowNumber = lineNumber;
                viewClass.SetReadBrLevel = bracketLevel;
                viewClass.SetPreloadIndex = lineNumber / viewRatio;
                if (lineNumber / viewRatio == 0 && lineNumber > 1)
                {
                    viewClass.SetPreloadIndex = 1;
                }
                // Records the row count this read was started for, so later growth of the view
                // triggers a reread.
                lastlineNr = lineNumber;
                bFirstScroll = true;
                // The thread is created here but started only once the handle exists; without a
                // handle, OnHandleCreated starts it because bFirstRun is set.
                if (tView != null)
                {
                    if (ViewClass.bViewEnCatch)
                    {
                        this.tView.Abort();
                    }
                    this.tView = new Thread(viewClass.DoWork);
                }
                else
                {
                    this.tView = new Thread(viewClass.DoWork);
                }
                tView.Priority = System.Threading.ThreadPriority.BelowNormal;
                tView.Name = "ViewThread";
                strFileName = filename;
                // Picture extensions show the file as an image. A picture never uses DNCmode, and
                // a load failure falls back to the text view.
                if (extension == ".bmp" || extension == ".jpg" || extension == ".jpeg" || extension == ".gif" || extension == ".png" || extension == ".tif")
                {
                    bBmp = true;
                    try
                    {
                        if (this.im != null)
                        {
                            this.im.Dispose();
                            this.im = null;
                        }
                        this.im = new Bitmap(strFileName);
                        ofsX = 0;
                        ofsY = 0;
                        if (DNCmode)
                        {
                            DNCmode = false;
                        }
                    }
                    catch
                    {
                        im = null;
                        bBmp = false;
                    }
                }
                else
                {
                    this.im = null;
                    bBmp = false;
                }

                bFirstRun = true;
                DrawStatusMessage("");
                // Starts reading only when the handle exists; otherwise OnHandleCreated does it.
                if (bCreate)
                {
                    tView.Start();
                }
                EventOpenChangeFire(filename);
                // In DNCmode the requested offset, limited to the file, becomes the start
                // position; outside DNCmode firstScrollChar is cleared.
                if (DNCmode)
                {
                    if (actcharnr < 0 || actcharnr > lFileLength)
                    {
                        actcharnr = 0;
                    }
                    this.firstScrollChar = actcharnr;
                }
                else
                {
                    this.firstScrollChar = -1;
                }
                // Clears highlights and selection for the new file. scrollLine -2 makes ScrollAuto
                // go to the end, unless search mode with selection following is on, which starts
                // at the top. A start offset of 0 selects the first line.
                this.iSearchStart = -1;
                this.iErrorLine = -1;
                this.iErrorStart = -1;
                this.iErrorLength = 0;
                this.bFileReadingRuns = true;
                this.selectLine = -1;
                this.scrollLine = -2;
                if (this.bScrollSelectline && this.bSearchEnable)
                {
                    this.scrollLine = 0;
                }
                if (this.lPosSelect == 0)
                {
                    this.selectLine = 0;
                    this.scrollLine = 0;
                    this.clickLine = 0;
                }
                if (this._changeLine != null)
                {
                    this._changeLine(selectLine, true);
                }
                // bsetline and bsetlineH keep the scroll bar resets from being handled as user
                // scrolling.
                this.bsetline = true;
                this.scrollVValue = 0;
                this.vScrollBar.Value = 0;
                this.scrollHValue = 0;
                this.oldscrollValue = 0;
                this.bsetlineH = true;
                if (this.hScrollBar != null)
                {
                    this.hScrollBar.Value = 0;
                }
                this.bsetlineH = false;
                this.bsetline = false;
                return true;
            }
            catch (Exception ex)
            {
                try
                {
                    string exmess = ex.Message;
                    if (ex.InnerException != null)
                    {
                        exmess += " - " + ex.InnerException.Message;
                    }
                    VELRETOREventClass.EventSetMsgFromCSharpFire(11, 9, 902, "Viewer opentext: " + exmess);
                }
                catch
                {

                }
            }
            return false;
        }

        public string GetFileName()
        {
            return this.strFileName;
        }

        public long GetFileLength()
        {
            return this.lFileLength;
        }

        /// <summary>
        /// Set message by user search in dncmode
        /// </summary>

        public void GetSearchMessage()
        {
            // Shows search progress in DNCmode. For a text search the percentage is the current
            // search offset over the file length, for example 250000 of 1000000 gives "25.0% ",
            // with a dot as decimal separator in every culture.
            if (searchClass != null)
            {
                if (!searchClass.WorkRunFinish && lFileLength != 0)
                {
                    DrawStatusMessage(ResourceDirectory.ViewSearchRun + ((float)searchClass.SearchPos / (float)lFileLength * 100f).ToString("F1").Replace(",", ".") + "% ");
                }
            }
            else if (searchNrClass != null)
            {
                if (!searchNrClass.WorkRunFinish)
                {
                    DrawStatusMessage(ResourceDirectory.ViewSearchRun + "Nr %");
                }
            }
        }

        /// <summary>
        /// With indexMax below 1 the text goes to the global message channel; otherwise the status
        /// line shows the text, or a progress count when the text is null.
        /// </summary>
        private void PerformSetErrorMess(string errorText, int indexMax, long readpos, long readposEnd, int itype, int finNr, int finNrSub, string fname)
        {
            if (indexMax < 1)
            {
                VELRETOREventClass.EventSetMsgFromCSharpFire(11, 9, 902, errorText);
            }
            else
            {
                if (errorText == null)
                {
                    DrawStatusMessage(ResourceDirectory.ViewSearchRun + indexMax);
                }
                else
                {
                    DrawStatusMessage(errorText);
                }
            }
        }

        /// <summary>
        /// Applies a finished read: it checks the request tags, closes the streams outside DNCmode,
        /// updates the window bounds, scroll bars and widest-line width, restores the selection and
        /// reports errors.
        /// </summary>
        private void PerformReadReady(string errorText, int indexMax, long readpos, long readposEnd, int itype, int finNr, int finNrSub, string fname)
        {
            try
            {
                // Results from an older open or reread are ignored. An fname of one character or
                // less skips the check, which is how OpenText reports a missing file directly.
                if (fname.Length > 1)
                {
                    if (!(finNr == this.openCt && finNrSub == this.openCtSub))
                    {
                        return;
                    }
                }
                // Outside DNCmode the whole file is now in Lines, so the streams are closed; in
                // DNCmode they stay open for later window rereads.
                if (!DNCmode)
                {
                    if (readStream != null)
                    {
                        this.readStream.DiscardBufferedData();
                        this.readStream.Close();
                    }
                    if (fStream != null)
                    {
                        this.fStream.Close();
                    }
                    readStream = null;
                    fStream = null;
                }
                if (CreateAllwaysNew)
                {
                    this.lPosRead = readpos;
                    this.lPosReadEnd = readposEnd;
                }
                else
                {
                    if (viewClass != null)
                        this.lPosRead = viewClass.GetReadPos;
                    else
                    {
                        this.lPosRead = 0;
                    }
                    this.lPosReadEnd = lPosRead;
                }
                bool scrollbarSetValue = false;
                // The DNCmode scroll bar uses a scale from 0 to about 1000. Offset 250000 of
                // 1000000 gives 250000 * 1000 / 1000000 + 1 = 251. Value 0 is kept for the start
                // of the file, and vScrollBar_ValueChanged maps back with (Value - 1) / 1000.
                if (DNCmode)
                {
                    if (lFileLength > 0)
                    {
                        scrollbarSetValue = true;
                        this.ScrollBarOptions();
                        bsetline = true;
                        if (vScrollBar.Maximum > 0)
                        {
                            vScrollBar.SuspendLayout();
                            if (lPosRead == 0)
                            {
                                this.vScrollBar.Value = 0;
                            }
                            else
                            {
                                this.vScrollBar.Value = Convert.ToInt32(lPosRead * 1000f / lFileLength) + 1;
                            }
                            vScrollBar.ResumeLayout();
                        }
                        bsetline = false;
                        if (this.iSearchPos > -1)
                        {
                            int charPos = (int)(this.iSearchPos - lPosRead);
                            if (charPos > -1)
                            {
                                for (int i = 0; i < this.Lines.Count; i++)
                                {
                                    if (charPos - this.Lines[i].iCharNumber < 0)
                                    {
                                        this.scrollLine = i;
                                        if (this.bScrollSelectline)
                                        {
                                            selectLine = i;
                                            lPosSelect = iSearchPos;
                                            if (this._changeLine != null)
                                            {
                                                this._changeLine(selectLine, true);
                                            }
                                        }
                                        this.iSearchStart = charPos;
                                        if (textSearch != null)
                                        {
                                            if (bRowNumber)
                                            {
                                                iSearchLenght = 1;
                                            }
                                            else
                                            {
                                                iSearchLenght = this.textSearch.Text.Length;
                                            }
                                        }
                                        break;
                                    }
                                    charPos -= this.Lines[i].iCharNumber;
                                }
                            }
                        }
                    }
                }
                // -1 reports a failed read: reading stops and the error text is shown.
                if (indexMax == -1)
                {
                    this.bFileReadingRuns = false;
                    this.DrawStatusMessage(errorText);
                    return;
                }
                // indexMax names the widest line, which is measured in pixels to size the
                // horizontal scroll range. Lines of 32000 characters or more are not measured and
                // count as 1000000 pixels. In DNCmode the width only grows across windows.
                if (indexMax >= 0 && indexMax < this.Lines.Count)
                {
                    this.indexHMax = indexMax;
                    int length = this.hmaxLength;
                    if (!this.DNCmode)
                    {
                        length = 0;
                    }
                    string str = "";
                    if (indexMax >= 0 && indexMax < this.Lines.Count)
                    {
                        str = this.Lines[indexMax].strLine;
                    }
                    if (str == null)
                    {
                        str = this.ReadFromFile(indexMax, this.Lines[indexMax].iCharNumber);
                    }
                    if (str.Length < 32000)
                    {
                        this.hmaxLength = Convert.ToInt32(this.GDIMeasureString(str, this.Font).Width);
                    }
                    else
                    {
                        this.hmaxLength = 1000000;
                    }
                    if (length > this.hmaxLength)
                    {
                        this.hmaxLength = length;
                    }
                }
                else
                {
                    this.indexHMax = -1;
                    if (indexMax < 0)
                    {
                        this.hmaxLength = 0;
                    }
                }
                if (!scrollbarSetValue)
                {
                    ScrollBarOptions();
                }
                bFileReadingRuns = false;
                // The selection is placed from lPosSelect, the offset the read was asked to
                // select; outside DNCmode the view also scrolls to it.
                if (bScrollSelectline || !bSearchEnable)
                {
                    if (lPosSelect >= 0)
                    {
                        bsetline = true;
                        scrollLine = CharToLineNumber((int)lPosSelect);
                        selectLine = scrollLine;
                        if (this._changeLine!=null)
                        {
                            _changeLine(selectLine, true);
                        }
                        if (!DNCmode)
                        {
                            ScrollAuto(false);
                        }
                        bsetline = false;
                    }
                }
                RefreshItemControl();
                if (errorText.Length > 0)
                {
                    EventErrorTextFire(errorText);
                }
                // Once the current request has finished, the thread reference is dropped so later
                // calls start a new one.
                if (finNr == this.openCt && finNrSub == this.openCtSub)
                {
                    this.tView = null;
                }
            }
            catch (Exception ex)
            {
                string exmess = ex.Message;
                if (ex.InnerException != null)
                {
                    exmess += " - " + ex.InnerException.Message;
                }
                VELRETOREventClass.EventSetMsgFromCSharpFire(11, 9, 902, "Viewer ready: " + exmess);
                try
                {
                    VELRETORMessageBox.Show(exmess);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// On the first partial result, or when the reader names a line, the scroll bars are
        /// updated. The named line is scrolled into view with a margin of a third of the visible
        /// rows, and the selection follows it when search is off and a start offset was given.
        /// </summary>
        private void PerformReadNextScroll(int refrInd, long selactchar, int finNr, int finNrSub)
        {
            if (bFirstScroll || refrInd > -1)
            {
                ScrollBarOptions();
                if (bFirstScroll)
                {
                    InvalidateAll();
                }
                if (refrInd > -1)
                {
                    scrollLine = refrInd;
                    if (!bSearchEnable && firstScrollChar >= 0)
                    {
                        selectLine = scrollLine;
                        if (this._changeLine != null)
                        {
                            _changeLine(selectLine, true);
                        }
                    }

                    int vscrollvalue = scrollVValue;
                    int visibleLines = lineNumber;
                    if (bPlusLine && lineNumber > 0)
                    {
                        visibleLines--;
                    }
                    if (vScrollBar.Value + (visibleLines / viewRatio) < refrInd + 1)
                    {
                        vscrollvalue = refrInd + 1 - visibleLines / viewRatio;
                    }
                    if (vscrollvalue + (visibleLines / viewRatio) > refrInd)
                    {
                        vscrollvalue = refrInd - visibleLines / viewRatio;
                    }
                    if (vscrollvalue > vScrollBar.Maximum - vScrollBar.LargeChange + 1)
                    {
                        vscrollvalue = vScrollBar.Maximum - vScrollBar.LargeChange + 1;
                    }
                    if (vscrollvalue < vScrollBar.Minimum)
                    {
                        vscrollvalue = vScrollBar.Minimum;
                    }
                    if (vscrollvalue != vScrollBar.Value)
                    {
                        this.bsetline = true;
                        // In DNCmode the window itself scrolls by rereading, so the scroll bar is
                        // left alone here.
                        if (!DNCmode)
                        {
                            vScrollBar.Value = vscrollvalue;
                        }
                        this.bsetline = false;
                    }
                }
                this.bFirstScroll = false;
            }
            else
            {
                ScrollBarOptions();
                DrawStatus();
                this.Invalidate();
            }
        }

        /// <summary>
        /// index -1 means not found. A negative index that is not -1 sends the view to the top.
        /// Otherwise the window is reread from the found line's offset and auto scroll is switched
        /// on without raising a user change.
        /// </summary>
        private void PerformSearchNrReady(int index, int indexLine)
        {
            if (index != -1)
            {
                DrawStatusMessage("");
                if (index < 0)
                {
                    iSearchPos = 0;
                    SetLine(0, true, 0, 0, 0);
                }
                else
                {
                    if (DNCmode && !bScrollAutoEnable)
                    {
                        bScrollAutoEnable = true;
                        EventScrollAutoChangedFire(false);
                    }
                    // iSearchPos is placed one character after index + indexLine, so
                    // PerformReadReady can find the hit inside the new window.
                    iSearchPos = index + indexLine + 1;
                    SetLine(1, true, index, 0, 0);
                }
                return;
            }
            GDIStart();
            this.DrawItem(this.graphicsBuffer, this.selectLine - this.scrollVValue);
            GDIEnd();
            this.Invalidate();
            DrawStatusMessage(ResourceDirectory.ViewSearchNotfound);
        }

        /// <summary>
        /// Places a text search hit. Outside DNCmode index is the hit column and indexLine the
        /// line. In DNCmode index is added to the search start offset to get an absolute hit.
        /// </summary>
        private void PerformSearchReady(int index, int indexLine)
        {
            iSearchLenght = 0;
            iSearchStart = index;
            if (index != -1)
            {
                iSearchLenght = textSearch.Text.Length;
                DrawStatusMessage("");
                if (DNCmode)
                {
                    iSearchPos = searchClass.filePos + index;
                    int relativeposition = 0;
                    if (iSearchPos > -1)
                    {
                        relativeposition = (int)(iSearchPos - lPosRead);
                    }
                    int visibleLines = lineNumber;
                    if (bPlusLine && lineNumber > 0)
                    {
                        visibleLines--;
                    }
                    // If the hit lies before the loaded window or below the visible rows, the
                    // window is reread from the search start offset, and PerformReadReady then
                    // places the highlight.
                    if (relativeposition<0 || indexLine >= visibleLines)
                    {
                        if (!bScrollAutoEnable)
                        {
                            bScrollAutoEnable = true;
                            EventScrollAutoChangedFire(false);
                        }
                        indexLine = 0;
                        SetLine(indexLine, true, searchClass.filePos, searchClass.brLevel, 0);
                    }
                    else if (iSearchPos > -1 && relativeposition > -1)
                    {
                        // Otherwise the hit is located in the loaded window by subtracting line
                        // lengths until the remainder falls inside a line.
                        for (int i = 0; i < this.Lines.Count; i++)
                        {
                            if (relativeposition - this.Lines[i].iCharNumber < 0)
                            {
                                indexLine = i;
                                iSearchStart = relativeposition;
                                break;
                            }
                            relativeposition -= this.Lines[i].iCharNumber;
                        }
                    }

                }
                else
                {
                    iSearchPos = -1;
                }
                this.scrollLine = indexLine;
                if (this.bScrollSelectline)
                {
                    selectLine = indexLine;
                    if (_changeLine != null)
                    {
                        _changeLine(selectLine, true);
                    }
                }
                // The hit line is scrolled into view; the redraw comes from the scroll bar, or
                // from here if nothing moved.
                this.bsetline = true;
                if (!ScrollAuto(false))
                {
                    this.InvalidateAll();
                }
                this.bsetline = false;
            }
            else
            {
                GDIStart();
                this.DrawItem(this.graphicsBuffer, this.selectLine - this.scrollVValue);
                GDIEnd();
                this.Invalidate();
                DrawStatusMessage(ResourceDirectory.ViewSearchNotfound);
            }
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }

            set
            {
                base.Text = value;
            }
        }

        /// <summary>
        /// On Windows CE an assignment of the same font is skipped. Otherwise the row height and
        /// gutter width are measured again under a borrowed device context, because
        /// GDIMeasureString uses the native font in hdc. The search box keeps drawFont.
        /// </summary>
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                if (!(Config.GetPlatformCE) || !(base.Font.Name == value.Name && base.Font.Size == value.Size && base.Font.Style == value.Style))
                {
                    base.Font = value;
                    if (bGDI)
                    {
                        this.GDIEnd();
                    }
                    this.GDIStart();
                    this.CalculateMeasure();
                    this.GDIEnd();
                    this.SetLineNumber();
                    this.SetScrollBar();
                }
                if (this.textSearch != null)
                {
                    textSearch.Font = this.drawFont;
                }
            }
        }

        /// <summary>
        /// The brushes are created anew only if controlBrush is null; otherwise the existing
        /// brushes get the new colours in place. The button panel and search controls take matching
        /// colours.
        /// </summary>
        public void SetColors(Color SelectFore, Color SelectBack, Color InactivSelectBack, Color Fore, Color Back, Color ControlBack, Color StopFore, Color CommentFore, Color CommentSelectFore)
        {
            base.BackColor = Back;
            this.controlColor = ControlBack;
            if (this.controlBrush == null)
            {
                this.controlBrush = new SolidBrush(ControlBack);
                this.textBrush = new SolidBrush(Fore);
                this.whiteBrush = new SolidBrush(SelectFore);
                this.selectBrush = new SolidBrush(SelectBack);
                this.selectInBrush = new SolidBrush(InactivSelectBack);
                this.stopBrush = new SolidBrush(StopFore);
                this.commentBrush = new SolidBrush(CommentFore);
                this.commentSelBrush = new SolidBrush(CommentSelectFore);
            }
            else
            {
                controlBrush.Color = ControlBack;
                textBrush.Color = Fore;
                whiteBrush.Color = SelectFore;
                selectBrush.Color = SelectBack;
                selectInBrush.Color = InactivSelectBack;
                stopBrush.Color = StopFore;
                commentBrush.Color = CommentFore;
                commentSelBrush.Color = CommentSelectFore;
            }
            this.selectColor = SelectBack;
            if (this.dataButtons != null)
            {
                this.dataButtons.SetColors(this.controlColor, VELRETORColors.ActiveTextColor, VELRETORColors.InActiveTextColor, SelectFore, SelectBack, VELRETORColors.ActiveBorderColor, VELRETORColors.InActiveBorderColor, System.Drawing.Color.Green, System.Drawing.Color.Gold, System.Drawing.Color.Red);
            }
            if (this.textSearch != null)
            {
                this.textSearch.BackColor = VELRETORColors.EditBackColor;
                this.textSearch.ForeColor = VELRETORColors.EditTextColor;
            }
            if (this.buttonNext != null)
            {
                this.buttonNext.SetColors(VELRETORColors.ActiveBackColor, Fore, VELRETORColors.ActiveBorderColor, SelectFore);
            }
            if (this.buttonPrev != null)
            {
                this.buttonPrev.SetColors(VELRETORColors.ActiveBackColor, Fore, VELRETORColors.ActiveBorderColor, SelectFore);
            }
            this.InvalidateAll();
        }

        public void Settextbox(string settext)
        {
            this.textSearch.Text = settext;
        }

        /// <summary>
        /// Shows a message in the status line as long as no read is in progress.
        /// </summary>
        public void SetErrorMessage(string errorText)
        {
            DrawStatusMessage(errorText);
        }

        /// <summary>
        /// Must run between GDIStart and GDIEnd because it measures with the native font. The
        /// widest line is measured again so the horizontal range follows a new font size.
        /// </summary>
        private void CalculateMeasure()
        {
            this.lineHeight = Convert.ToInt32(this.GDIMeasureString("Wy", this.Font).Height);
            this.lineWidth = Convert.ToInt32(this.GDIMeasureString(">", this.Font).Width) + 2;
            if (this.bUStatusVisible)
            {
                iUStatusHeight = lineHeight;
            }
            if (this.indexHMax >= 0 && this.indexHMax < this.Lines.Count)
            {
                string str = this.Lines[this.indexHMax].strLine;
                if (str == null)
                {
                    str = this.ReadFromFile(this.indexHMax, this.Lines[this.indexHMax].iCharNumber);
                }
                this.hmaxLength = Convert.ToInt32(this.GDIMeasureString(str, this.Font).Width);
            }
        }

        /// <summary>
        /// Counts the rows that fit in the text area. A leftover part of a row larger than 0.2 row
        /// heights counts as one more row, marked by bPlusLine. With 400 pixels free and rows of
        /// 24, 16.67 rows give 17 with bPlusLine set; 16.15 rows give 16 without it.
        /// </summary>
        private void SetLineNumber()
        {
            if (this.lineHeight != 0)
            {
                float exactlines = (float)(this.Height - this.buttonHeight - this.iStatusHeight - this.scrollHeight - this.iUStatusHeight) / (float)this.lineHeight;

                this.lineNumber = (this.Height - this.buttonHeight - this.iStatusHeight - this.scrollHeight - this.iUStatusHeight) / this.lineHeight;
                if (exactlines - Convert.ToInt32(exactlines) > 0.2)
                {
                    exactlines += 0.3f;
                }
                int linenrplus = Convert.ToInt32(exactlines);
                bPlusLine = !(linenrplus == this.lineNumber);
                if (bPlusLine)
                {
                    this.lineNumber = linenrplus;
                }
                // In DNCmode more visible rows than the reader was started for need a reread to
                // fill them.
                if (DNCmode && this.Visible && this.lastlineNr < this.lineNumber)
                {
                    SetLine(selectLine, true, lPosSelect, bracketLevel, iG8xLnr);
                }
            }
        }

        /// <summary>
        /// The button panel takes half of the height above the status strip, and the text rows are
        /// recounted for the space that is left.
        /// </summary>
        private void SetButtonHeight()
        {
            if (this.bButtonsShow)
            {
                this.buttonHeight = (this.Height - this.iStatusHeight) / 2;
                this.dataButtons.Bounds = new Rectangle(0, this.Height - this.buttonHeight - this.iStatusHeight, this.Width, this.buttonHeight);
            }
            else
            {
                this.buttonHeight = 0;
            }
            this.SetLineNumber();
        }

        /// <summary>
        /// Converts a file offset into an index into Lines by adding up line lengths. With lines of
        /// 10, 12 and 8 characters, offset 21 gives row 1. It returns -1 if the offset is before
        /// the DNCmode window or past the loaded lines.
        /// </summary>
        public int CharToLineNumber(int charNr)
        {
            int rowNr = 0;
            long charNrAll = 0;
            // While a read is running, the requested offset is also stored as firstScrollChar.
            if (bFileReadingRuns)
            {
                firstScrollChar = charNr;
            }
            if (DNCmode)
            {
                charNrAll = lPosRead;
                if (charNrAll > charNr)
                {
                    return -1;
                }
            }
            if (this.Lines != null)
            {
                rowNr = 0;
                for (; rowNr <= this.Lines.Count - 1; rowNr++)
                {
                    charNrAll += this.Lines[rowNr].iCharNumber;
                    if (charNrAll > charNr)
                    {
                        break;
                    }
                }
                if (rowNr > this.Lines.Count - 1)
                {
                    rowNr = -1;
                }
            }
            return rowNr;
        }

        /// <summary>
        /// Moves the selection to a file offset. In DNCmode it either only moves the selection
        /// inside the current window (auto scroll off) or rereads a window at the offset (auto
        /// scroll on). Outside DNCmode it selects rowNumber and scrolls if needed.
        /// </summary>
        public void SetLine(int rowNumber, bool scrollto, long charNr, int brLevel, int iterNr)
        {
            try
            {
                this.iSearchStart = -1;
                this.iSearchLenght = 0;
                if (this.DNCmode)
                {
                    // With auto scroll off the window stays where it is; the selection moves only
                    // if the offset changed, and may become -1 when the offset is outside the
                    // window.
                    if (!this.ScrollAutoEnabled)
                    {
                        if (this.lPosSelect != charNr)
                        {
                            this.lPosSelect = charNr;
                            this.bracketLevel = brLevel;
                            this.iG8xLnr = iterNr;
                            bool firstDraw = this.selectLine > -1;
                            this.selectLine = CharToLineNumber((int)charNr);
                            if (this._changeLine != null)
                            {
                                _changeLine(selectLine, true);
                            }
                            if (!(this.selectLine == -1) || firstDraw)
                            {
                                this.InvalidateAll();
                            }
                            else
                            {
                                this.DrawStatus();
                                this.Invalidate();
                            }
                        }
                    }
                    else
                    {
                        // With auto scroll on, rowNumber is limited to the visible rows.
                        if (rowNumber < 0 || rowNumber > lineNumber)
                        {
                            rowNumber = 0;
                        }
                        selectLine = rowNumber;
                        if (this._changeLine != null)
                        {
                            _changeLine(selectLine, true);
                        }
                        // A reread is needed when the offset changed or the selected offset lies
                        // outside the window, as long as the offset is not negative, or when more
                        // rows are visible than the last reader filled.
                        if ((charNr != this.lPosSelect || this.lPosRead > this.lPosSelect || this.lPosReadEnd < this.lPosSelect) && charNr >= 0 || lastlineNr < lineNumber)
                        {
                            this.openCtSub++;
                            if (this.openCtSub > 400000)
                            {
                                this.openCtSub = 0;
                            }
                            this.lPosSelect = charNr;
                            this.bracketLevel = brLevel;
                            this.iG8xLnr = iterNr;
                            if (this.bCreate)
                            {
                                if (searchNrClass != null)
                                {
                                    searchNrClass.WorkBreak = true;
                                }
                                else
                                {
                                    tSearchNr = null;
                                }
                                // The running reader is asked to stop and gets 4 ms before it is
                                // replaced with a new request.
                                if (this.tView != null && viewClass != null)
                                {
                                    this.viewClass.WorkBreak = true;
                                    if (viewClass.WorkRun)
                                    {
                                        System.Threading.Thread.Sleep(4);
                                    }
                                }
                                if (this.tView != null && viewClass != null && viewClass.WorkRun)
                                {
                                    if (ViewClass.bViewEnCatch)
                                    {
                                        this.tView.Abort();
                                    }
                                    this.tView = null;
                                }
                                else
                                {
                                    this.tView = null;
                                }
                                // With CreateAllwaysNew a fresh ViewClass is built for each
                                // reread; otherwise the existing one is reused after its stop flag
                                // is cleared.
                                if (CreateAllwaysNew || viewClass == null)
                                {
                                    this.viewClass = new ViewClass(this, strFileName, DNCmode, lPosSelect, fStream, readStream, openCt);
                                }
                                else
                                {
                                    viewClass.WorkBreak = false;
                                }
                                this.viewClass.MyNCTread = !bStatusOnlyRow;
                                this.viewClass.SetReadCallNr = this.openCtSub;
                                this.viewClass.SetReadPosStart = this.lPosSelect;
                                this.viewClass.SetReadPosSelect = this.lPosSelect;
                                this.viewClass.SetReadBrLevel = this.bracketLevel;
                                this.viewClass.RowNumber = this.lineNumber;
                                // The preload rule is the same as in OpenText: a third of the
                                // rows, at least 1 when more than one row is visible.
                                this.viewClass.SetPreloadIndex = lineNumber/viewRatio;
                                if (lineNumber / viewRatio == 0 && lineNumber > 1)
                                {
                                    viewClass.SetPreloadIndex = 1;
                                }
                                lastlineNr = lineNumber;

                                this.tView = new Thread(this.viewClass.DoWork);
                                this.tView.Name = "ViewThread2";
                                this.tView.Priority = System.Threading.ThreadPriority.Normal;
                                this.tView.Start();
                            }
                        }
                        else
                        {
                            // A negative offset with no reread resets the selected offset to the
                            // file start.
                            if (charNr != this.lPosSelect && charNr < 0)
                            {
                                this.lPosSelect = 0;
                            }
                        }
                    }
                }
                else
                {
                    // Outside DNCmode all lines are loaded, so selecting is done on Lines
                    // directly. A reader that is still running gets the position so that its final
                    // selection matches.
                    this.lPosSelect = charNr;
                    this.bracketLevel = brLevel;
                    if (this.selectLine != rowNumber)
                    {
                        this.iG8xLnr = iterNr;
                        if (this.viewClass != null && viewClass.WorkRun)
                        {
                            viewClass.SetReadBrLevel = this.bracketLevel;
                            viewClass.SetReadPosSelect = this.lPosSelect;
                        }
                        this.bsetline = true;
                        this.lPosSelect = charNr;
                        this.selectLine = rowNumber;
                        // With auto scroll on, or when scrollto is requested, the view follows the
                        // new selection.
                        if (this.bScrollAutoEnable | scrollto)
                        {
                            this.scrollLine = this.selectLine;
                        }
                        if (this._changeLine != null)
                        {
                            _changeLine(selectLine, true);
                        }
                        if (!this.ScrollAuto(false))
                        {
                            this.InvalidateAll();
                        }
                        this.bsetline = false;
                    }
                    // The status line shows the counter, so it is redrawn when the shown value is
                    // out of date.
                    if (this.drawG8xLnr != iterNr)
                    {
                        this.iG8xLnr = iterNr;
                        this.DrawStatus();
                        this.Invalidate();
                    }
                }
            }
            catch (Exception ex)
            {
                string exmess = ex.Message;
                if (ex.InnerException != null)
                {
                    exmess += " - " + ex.InnerException.Message;
                }
                exmess = rowNumber + " " + scrollto.ToString() + " " + charNr + " " + brLevel + " " + exmess;
                VELRETOREventClass.EventSetMsgFromCSharpFire(11, 9, 902, "ViewerSetLine: " + exmess);
            }
        }

        public long GetReadPosStart()
        {
            return lPosSelect;
        }

        public int GetLine()
        {
            return selectLine;
        }

        /// <summary>
        /// Absolute file offset of the start of clickLine: lPosRead plus the lengths of the lines
        /// before it; just lPosRead when clickLine is past the list.
        /// </summary>
        public int GetLineCharByClick()
        {
            int charNr = 0;
            if (this.DNCmode)
            {
                charNr = (int)this.lPosRead;
            }
            if (clickLine < Lines.Count)
            {
                for (int i = 0; i < clickLine; i++)
                {
                    charNr += Lines[i].iCharNumber;
                }
            }
            return charNr;
        }

        /// <summary>
        /// Absolute file offset of the selected line's start, plus the error column when the error
        /// mark is on this line.
        /// </summary>
        public int GetLineChar()
        {
            int charNr = 0;
            if (this.DNCmode)
            {
                charNr = (int)this.lPosRead;
            }
            if (selectLine < this.Lines.Count)
            {
                for (int i = 0; i < selectLine; i++)
                {
                    charNr += this.Lines[i].iCharNumber;
                }
            }
            if (selectLine == this.iErrorLine)
            {
                charNr += this.iErrorStart;
            }
            return charNr;
        }

        /// <summary>
        /// Character count of the selected line, or 0 when nothing is selected.
        /// </summary>
        public int GetLineActLength()
        {
            int charsAct = 0;
            if (selectLine < this.Lines.Count && selectLine > -1)
            {
                charsAct = this.Lines[selectLine].iCharNumber;
            }
            return charsAct;
        }

        /// <summary>
        /// Text of the selected line; may be null when the reader stored only its length.
        /// </summary>
        public string GetActLine()
        {
            string actLineStr = "";
            if (selectLine < this.Lines.Count && selectLine > -1)
            {
                actLineStr = this.Lines[selectLine].strLine;
            }
            return actLineStr;
        }

        public bool GetDNCmode()
        {
            return DNCmode;
        }

        /// <summary>
        /// Reread file if changed
        /// </summary>
        /// <returns>true - reread, false - without reread</returns>

        public bool GetChangeViewText()
        {
            // Compares the file's current write time and length with those stored at open. On a
            // difference it stores the new values, or -1 when the file is gone, sends a modified
            // or deleted message and raises the file-modified event. It returns true so the caller
            // can reload.
            bool fileChanged = false;
            try
            {
                if (strFileName.Length > 0)
                {
                    // Stored date -1 means the state was unreadable or the file was gone at the
                    // last check, so nothing is compared until a new open.
                    if (lFileDate > -1)
                    {
                        FileInfo fin = new FileInfo(strFileName);
                        if ((fin.LastWriteTime.Ticks != lFileDate || fin.Length != this.lFileLength))
                        {
                            if (fin.Exists)
                            {
                                lFileDate = fin.LastWriteTime.Ticks;
                                lFileLength = fin.Length;
                            }
                            else
                            {
                                lFileDate = -1;
                            }
                            fileChanged = true;
                            if (fin.Exists)
                                VELRETOREventClass.EventSetMsgFromCSharpFire(11, 9, 125, ResourceDirectory.EditorModified + " -» '" + this.strFileName + "'");
                            else
                                VELRETOREventClass.EventSetMsgFromCSharpFire(11, 9, 125, ResourceDirectory.Delete + " -» '" + this.strFileName + "'");
                            VELRETOREventClass.EventFileModifiedFire(strFileName, true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string exmess = ex.Message;
                if (ex.InnerException != null)
                {
                    exmess += " - " + ex.InnerException.Message;
                }
                VELRETOREventClass.EventSetMsgFromCSharpFire(11, 9, 902, "Viewer GetView: " + exmess);
            }
            return fileChanged;
        }

        public List<OpenList> GetOpenListItems
        {
            get
            {
                return this.openList;
            }
        }

        public List<OpenList> SetOpenListItems
        {
            set
            {
                this.openList = value;
            }
        }

        public void SetScrollBar()
        {
            this.ScrollBarOptions();
            this.InvalidateAll();
        }

        /// <summary>
        /// max -1 resets the widest-line record; otherwise max replaces the record only when it is
        /// wider. Negative row numbers are kept as -1.
        /// </summary>
        public void SetHmax(int max, int maxrow)
        {
            if (max == -1)
            {
                this.hmaxLength = -1;
                this.indexHMax = -1;
            }
            if (maxrow < 0)
            {
                maxrow = -1;
            }
            if (this.hmaxLength < max)
            {
                this.hmaxLength = max;
                this.indexHMax = maxrow;
            }
        }

        /// <summary>
        /// Stops both search workers, aborting those that have not finished, and removes all lines
        /// and highlights. With refresh the selection goes to 0 and the view is redrawn.
        /// </summary>
        public void ClearAllItems(bool refresh)
        {
            if (searchClass != null)
            {
                searchClass.WorkBreak = true;
            }
            if (searchNrClass != null)
            {
                searchNrClass.WorkBreak = true;
            }
            if (this.tSearch != null && searchClass!=null)
            {
                if (!searchClass.WorkRunFinish)
                {
                    tSearch.Abort();
                }
            }
            if (this.tSearchNr != null && searchNrClass != null)
            {
                if (!searchNrClass.WorkRunFinish)
                {
                    tSearchNr.Abort();
                }
            }
            this.strMessage = "";
            this.iSearchStart = -1;
            this.iSearchLenght = 0;
            this.iErrorStart = -1;
            this.iErrorLength = 0;
            if (Lines != null)
            {
                Lines.Clear();
            }
            else
            {
                Lines = new List<ViewerStruct>();
            }
            if (refresh)
            {
                this.hmaxLength = -1;
                this.scrollLine = this.selectLine = 0;
                this.clickLine = 0;
                if (this._changeLine != null)
                {
                    _changeLine(selectLine, true);
                }
                this.ScrollBarOptions();
                this.InvalidateAll();
            }
        }

        /// <summary>
        /// Decides which scroll bars are needed and sets their ranges and positions. In DNCmode the
        /// vertical bar uses a fixed virtual length of 1000 lines, 999 with a partial row, because
        /// the real line count is unknown.
        /// </summary>
        private void ScrollBarOptions()
        {
            int listcount = 0;
            if (Lines != null)
            {
                listcount = this.Lines.Count;
            }
            if (this.DNCmode)
            {
                listcount = 1000;
                if (this.bPlusLine)
                {
                    listcount = 999;
                }
            }
            // When both the widest line and all lines fit, both bars are removed, the offsets are
            // reset and the row count is recomputed.
            if (this.hmaxLength < this.ClientSize.Width - this.lineWidth && listcount * this.lineHeight < this.Height - this.buttonHeight - this.iStatusHeight - this.iUStatusHeight)
            {
                if (base.Controls.Contains(this.vScrollBar))
                {
                    this.scrollVValue = 0;
                    base.Controls.Remove(this.vScrollBar);
                    bsetline = true;
                    vScrollBar.Minimum = 0;
                    vScrollBar.Maximum = 0;
                    bsetline = false;
                    this.scrollWidth = 0;
                }
                if (this.hScrollBar != null)
                {
                    this.scrollHValue = 0;
                    if (base.Controls.Contains(this.hScrollBar))
                    {
                        base.Controls.Remove(this.hScrollBar);
                    }
                    bsetlineH = true;
                    this.hScrollBar.Minimum = 0;
                    this.hScrollBar.Value = 0;
                    this.hScrollBar.Maximum = 0;
                    this.bsetlineH = false;
                    this.hScrollBar.ValueChanged -= new EventHandler(this.hScrollBar_ValueChanged);
                    this.hScrollBar = null;
                    this.scrollHeight = 0;
                }
                this.SetLineNumber();
                return;
            }
            // Each bar takes space from the other direction, so the need for each is checked again
            // with the other's size included. The horizontal bar is always shown in DNCmode.
            this.scrollHeight = 0;
            if (this.hmaxLength > this.ClientSize.Width - this.lineWidth)
            {
                this.scrollHeight = this.scrollsize;
            }
            this.scrollWidth = 0;
            if (listcount * this.lineHeight > this.Height - this.buttonHeight - this.iStatusHeight - this.iUStatusHeight)
            {
                this.scrollWidth = this.scrollsize;
            }
            if (this.DNCmode || this.hmaxLength > this.ClientSize.Width - this.lineWidth - this.scrollWidth)
            {
                this.scrollHeight = this.scrollsize;
            }
            if (listcount * this.lineHeight > this.Height - this.scrollHeight - this.buttonHeight - this.iStatusHeight - this.iUStatusHeight)
            {
                this.scrollWidth = this.scrollsize;
            }
            if (listcount * this.lineHeight > this.Height - this.scrollHeight - this.buttonHeight - this.iStatusHeight - this.iUStatusHeight)
            {
                this.SetLineNumber();
                bsetline = true;

                vScrollBar.Minimum = 0;
                int max = 1;
                if (this.lineNumber > 1)
                {
                    max = this.lineNumber - 1;
                }
                int comax = max - this.lineNumber - 1;
                // In DNCmode the range extends a little beyond the 1000 scale, so the proportional
                // mapping in vScrollBar_ValueChanged can reach the file end.
                if (DNCmode)
                {
                    comax = max - 1;
                }
                if (FromFileScrollEnabled)
                {
                    this.vScrollBar.Enabled = true;
                }
                else if (DNCmode)
                {
                    this.vScrollBar.Enabled = false;
                }
                else
                {
                    this.vScrollBar.Enabled = true;
                }
                if (listcount + comax > 0)
                {
                    int dnck = 0;
                    if (DNCmode)
                    {
                        dnck = 2;
                    }
                    if (bPlusLine)
                    {
                        vScrollBar.Maximum = (listcount + comax + 1) + dnck;
                    }
                    else
                    {
                        vScrollBar.Maximum = listcount + comax + dnck;
                    }
                }
                else
                {
                    vScrollBar.Maximum = 0;
                }
                vScrollBar.LargeChange = max;
                // With the new range, ScrollAuto brings the target line back into view; bsetline
                // keeps that from counting as a user scroll.
                ScrollAuto(false);
                bsetline = false;
                // The bar fills the height between the upper line and the horizontal bar, button
                // panel or status strip, at the right edge.
                if (vScrollBar.Height != this.Height - this.scrollHeight - this.buttonHeight - this.iStatusHeight - this.iUStatusHeight)
                {
                    vScrollBar.Size = new System.Drawing.Size(scrollsize, this.Height - this.scrollHeight - this.buttonHeight - this.iStatusHeight - this.iUStatusHeight);
                }
                if (vScrollBar.Top != iUStatusHeight)
                {
                    vScrollBar.Top = iUStatusHeight;
                }
                if (vScrollBar.Left != this.Width - scrollsize)
                {
                    vScrollBar.Left = this.Width - scrollsize;
                }
                if (!(base.Controls.Contains(this.vScrollBar)))
                {
                    base.Controls.Add(this.vScrollBar);
                }
            }
            else if (this.vScrollBar != null)
            {
                if (base.Controls.Contains(this.vScrollBar))
                {
                    base.Controls.Remove(this.vScrollBar);
                }
                this.bsetline = true;
                this.scrollVValue = 0;
                this.vScrollBar.Minimum = 0;
                this.vScrollBar.Maximum = 0;
                this.bsetline = false;
            }
            this.SetLineNumber();
            // The horizontal range is the widest line minus the visible text width plus 10 pixels.
            // For 900 pixels, width 500, gutter 12 and bar 17 it is 900 - 471 + 10 = 439.
            if (this.DNCmode || this.hmaxLength > this.ClientSize.Width - this.lineWidth - this.scrollWidth)
            {
                if (this.hScrollBar == null)
                {
                    this.hScrollBar = new HScrollBar();
                    this.hScrollBar.ValueChanged += new EventHandler(this.hScrollBar_ValueChanged);
                }
                this.bsetlineH = true;
                this.hScrollBar.Minimum = 0;
                if (this.hmaxLength - (this.Width - this.lineWidth - this.scrollWidth) + 10 > 0)
                {
                    this.hScrollBar.Maximum = this.hmaxLength - (this.Width - this.lineWidth - this.scrollWidth) + 10;
                }
                else
                {
                    this.hScrollBar.Maximum = 0;
                }
                this.bsetlineH = false;
                this.hScrollBar.Bounds = new Rectangle(0, this.Height - this.scrollsize - this.buttonHeight - this.iStatusHeight, this.Width - this.scrollWidth, this.scrollsize);
                if (!(base.Controls.Contains(this.hScrollBar)))
                {
                    base.Controls.Add(this.hScrollBar);
                }
                return;
            }
            // When no longer needed, the horizontal bar is removed, reset and released with its
            // handler detached; it is created anew when needed again.
            if (this.hScrollBar != null)
            {
                this.scrollHValue = 0;
                if (base.Controls.Contains(this.hScrollBar))
                {
                    base.Controls.Remove(this.hScrollBar);
                }
                this.bsetlineH = true;
                this.hScrollBar.Minimum = 0;
                this.hScrollBar.Value = 0;
                this.hScrollBar.Maximum = 0;
                this.bsetlineH = false;
                this.hScrollBar.ValueChanged -= new EventHandler(this.hScrollBar_ValueChanged);
                this.hScrollBar = null;
            }
        }

        /// <summary>
        /// Block Scrollauto if false from selectline
        /// </summary>
        /// <returns>True - scrolled</returns>

        bool ScrollAuto(bool hscrollauto)
        {
            // Brings scrollLine into view and returns true if it moved the scroll bar, whose
            // handler then redraws; with false the caller redraws itself. In DNCmode it only
            // reports whether the selected offset lies outside the loaded window.
            int scrollLineTo;
            if (DNCmode)
            {
                long charAll = 0;
                for (int i = 0; i < Lines.Count; i++)
                {
                    charAll += Lines[i].iCharNumber;
                }
                if ((lPosRead > lPosSelect || (lPosRead + charAll) < lPosSelect))
                {
                    return true;
                }
                return false;
            }
            scrollLineTo = scrollLine;
            // -2 is the request to scroll to the end of the list.
            if (scrollLineTo == -2)
            {
                scrollLineTo = vScrollBar.Maximum;
            }
            // When selection follows scrolling, the target line is selected as well.
            if (this.bScrollSelectline)
            {
                this.selectLine = scrollLine;
                if (_changeLine != null)
                {
                    _changeLine(selectLine, true);
                }
            }
            if (scrollLineTo != -1)
            {

                int vscrollvalue = 0;
                vscrollvalue = scrollVValue;
                int visibleLines = lineNumber;
                if (bPlusLine && lineNumber > 0)
                {
                    visibleLines--;
                }
                int visibleLinesDown = lineNumber;
                int visibleLinesUp = 0;
                if (bScrollAutoEnable)
                {
                    visibleLinesDown = visibleLines / viewRatio;
                    visibleLinesUp = visibleLinesDown;
                }
                if (vScrollBar.Value + visibleLinesDown < scrollLineTo+1)
                {
                    vscrollvalue = scrollLineTo+1 - visibleLines/viewRatio;
                }
                if (vscrollvalue + visibleLinesUp > scrollLineTo)
                {
                    vscrollvalue = scrollLineTo - visibleLines / viewRatio;
                }
                // The result is limited to the scroll bar's reachable range.
                if (vscrollvalue > vScrollBar.Maximum - vScrollBar.LargeChange + 1)
                {
                    vscrollvalue = vScrollBar.Maximum - vScrollBar.LargeChange + 1;
                }
                if (vscrollvalue < vScrollBar.Minimum)
                {
                    vscrollvalue = vScrollBar.Minimum;
                }
                if (vscrollvalue != vScrollBar.Value)
                {
                    // hscrollauto also returns the view to the left edge when a vertical move is
                    // made.
                    if (hscrollauto)
                    {
                        scrollHValue = 0;
                        bsetlineH = true;
                        if (hScrollBar != null)
                        {
                            hScrollBar.Value = 0;
                        }
                        bsetlineH = false;
                    }
                    vScrollBar.Value = vscrollvalue;
                    return true;
                }
                // Nothing moved, so scrollVValue is only brought in line with the bar.
                scrollVValue = vScrollBar.Value;
            }
            if (hscrollauto && scrollHValue>0)
            {
                bsetlineH = true;
                hScrollBar.Value = 0;
                bsetlineH = false;
            }
            return false;
        }

        /// <summary>
        /// Scroll to position
        /// -1 - middle,0 - start,vscrollbar.max - end,false,scrollLine = vscrollbar.max-end
        /// </summary>
        public void ScrollSetPos(int pos)
        {
            // pos -1 toggles: from the top it jumps to the middle; from below the middle to the
            // top; from above the middle to the end. Other values are applied only when they are
            // inside the reachable range.
            if (vScrollBar != null)
            {
                int vscrollbarmaxDiff = vScrollBar.Maximum - vScrollBar.LargeChange + 1;
                if (vscrollbarmaxDiff < 0)
                {
                    vscrollbarmaxDiff = 0;
                }
                if (pos == -1)
                {
                    int diff = (vscrollbarmaxDiff - vScrollBar.Minimum) / 2;
                    if (vScrollBar.Value == vScrollBar.Minimum)
                    {
                        vScrollBar.Value = diff;
                    }
                    else
                    {
                        if (vScrollBar.Value > diff)
                        {
                            vScrollBar.Value = vScrollBar.Minimum;
                        }
                        else
                        {
                            vScrollBar.Value = vscrollbarmaxDiff;
                        }
                    }
                }
                else
                {
                    if (pos >= 0 && pos <= vscrollbarmaxDiff)
                    {
                        vScrollBar.Value = pos;
                    }
                }
            }
        }

        public void ScrollWheel(int Clicks, int Delta)
        {
        }

        /// <summary>
        /// Scrolls by dif lines, positive toward the end. In DNCmode it rereads the window;
        /// otherwise it moves the scroll bar. It returns true when something was started or moved.
        /// </summary>
        private bool ScrollMove(int dif)
        {
            int newvalue;
            if (DNCmode)
            {
                // User scrolling in DNCmode removes the search highlight and, when search is off,
                // turns auto scroll off.
                if (!bsetline)
                {
                    this.iSearchStart = -1;
                    if (!bSearchEnable)
                    {
                        ScrollAutoEnabled = false;
                    }
                }
                // Backwards: the window is reread at its current start with -dif lines of preload
                // above it; within 40 characters of the file start it reads from 0.
                if (dif < 0)
                {
                    if (lPosRead > 40)
                    {
                        ReadFileFromPos(lPosRead, -dif);
                    }
                    else
                    {
                        ReadFileFromPos(0, 0);
                    }
                }
                else
                {
                    // Forwards: the new start is the current start plus the lengths of the first
                    // dif lines. dif 3 with lines of 10, 11 and 12 characters advances 33
                    // characters.
                    int charNr = 0;
                    for (int i = 0; i < Lines.Count; i++)
                    {
                        if (i >= dif)
                        {
                            break;
                        }
                        charNr += Lines[i].iCharNumber;
                    }
                    if (Lines.Count > 0)
                    {
                        ReadFileFromPos(lPosRead + charNr, 0);
                    }
                    else
                    {
                        return false;
                    }
                }
                return true;
            }
            // Outside DNCmode the new top row is limited to the reachable range.
            newvalue = vScrollBar.Value + dif;
            if (newvalue > vScrollBar.Maximum - vScrollBar.LargeChange + 1)
            {
                newvalue = vScrollBar.Maximum - vScrollBar.LargeChange + 1;
            }
            if (newvalue < vScrollBar.Minimum)
            {
                newvalue = vScrollBar.Minimum;
            }
            if (newvalue != vScrollBar.Value)
            {
                int valueSave = vScrollBar.Value;
                vScrollBar.Value = newvalue;
                // The part of dif that could not be scrolled is taken off the drag anchor, so the
                // line under the pointer stays the same. If 5 were asked for and 3 applied,
                // oldLine goes down by 2.
                oldLine -= dif - (newvalue - valueSave);
                if (oldLine < 0)
                {
                    oldLine = 0;
                }
                if (oldLine > Lines.Count - 1)
                {
                    oldLine = Lines.Count - 1;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Pans the image by the given pixels. When not dragging, the pan is limited so the image
        /// cannot move past its own edges. The image is redrawn only if the offset changed.
        /// </summary>
        private void ScrollBmp(int xdif, int ydif)
        {
            float newx = ofsX;
            float newy = ofsY;
            newx += xdif;
            newy += ydif;
            int widthTo = this.ClientSize.Width;
            int heightTo = this.ClientSize.Height - this.iStatusHeight;
            float widthRatio = (float)widthTo / im.Width;
            float heightRatio = (float)heightTo / im.Height;
            // The fit factor is recomputed for the current size in the same way as in DrawBitmap.
            if (widthRatio < 1 || heightRatio < 1)
            {
                if (heightRatio < widthRatio)
                {
                    widthRatio = heightRatio;
                }
                this.fRatio = widthRatio;
            }
            else
            {
                this.fRatio = 1f;
            }
            widthTo = (int)(im.Width * fScore * fRatio);
            heightTo = (int)(im.Height * fScore * fRatio);
            bool erasebackground = true;
            // While the button is held the pan is free; on release ScrollBmp(0, 0) applies the
            // limits again.
            if (this.bDown == false)
            {
                // If the drawn image is wider than the window by D pixels, the offset stays within
                // ±D/2 of centre: 1200 pixels in an 800-pixel window allow -200 to 200. A narrower
                // image stays centred.
                if (widthTo > this.ClientSize.Width)
                {
                    if (newx > (widthTo - this.ClientSize.Width) / 2)
                    {
                        newx = (widthTo - this.ClientSize.Width) / 2;
                    }
                    if (newx < (this.ClientSize.Width - widthTo) / 2)
                    {
                        newx = (this.ClientSize.Width - widthTo) / 2;
                    }
                }
                else
                {
                    newx = 0;
                }

                if (heightTo > this.ClientSize.Height - iStatusHeight)
                {
                    if (newy > (heightTo - (this.ClientSize.Height - iStatusHeight)) / 2)
                    {
                        newy = (heightTo - (this.ClientSize.Height - iStatusHeight)) / 2;
                    }
                    if (newy < (this.ClientSize.Height - iStatusHeight - heightTo) / 2)
                    {
                        newy = (this.ClientSize.Height - iStatusHeight - heightTo) / 2;
                    }
                }
                else
                {
                    newy = 0;
                }
            }
            if (ofsX != newx || ofsY != newy)
            {
                ofsX = newx;
                ofsY = newy;
                if (erasebackground)
                {
                    graphicsBuffer.Clear(controlColor);
                }
                this.DrawBitmap();
                // Refresh paints at once, so the image follows the pointer without waiting for a
                // paint message.
                this.Refresh();
            }
        }

        /// <summary>
        /// Reacts to every scroll bar change. Changes made with bsetline set only update positions.
        /// User changes remove the highlight, may turn auto scroll off, and in DNCmode reread the
        /// window at the matching file position.
        /// </summary>
        private void vScrollBar_ValueChanged(object sender, EventArgs e)
        {
            if (DNCmode)
            {
                // In DNCmode Lines holds only the window, so the first visible line index stays 0.
                bScrollOne = false;
                scrollVValue = 0;
                if (!bsetline)
                {
                    iscrollstep = 1;
                    // A step of exactly 1 is a single-line scroll; its direction decides between a
                    // one-line read backward and forward.
                    bScrollOne = (Math.Abs(oldscrollValue - vScrollBar.Value) == 1);
                    if (bScrollOne && oldscrollValue > vScrollBar.Value)
                    {
                        iscrollstep = -1;
                    }
                }
            }
            else
            {
                scrollVValue = vScrollBar.Value;
            }
            oldscrollValue = vScrollBar.Value;
            if (this.graphicsBuffer != null)
            {
                if (!this.bsetline)
                {
                    if (!this.Active)
                    {
                        this.Focus();
                    }
                    this.iSearchStart = -1;
                    if (!bSearchEnable)
                    {
                        ScrollAutoEnabled = false;
                    }
                    if (DNCmode)
                    {
                        int visibleLines = this.lineNumber;
                        if (this.bPlusLine && this.lineNumber > 0)
                        {
                            visibleLines--;
                        }
                        if (FromFileScrollEnabled)
                        {
                            // For a single step down the window start moves by the length of its
                            // first line. For a single step up it stays at lPosRead with one line
                            // of preload above.
                            if (bScrollOne)
                            {
                                int dif = visibleLines / 2;
                                if (dif < 1)
                                {
                                    dif = 1;
                                }
                                dif = 1;
                                try
                                {
                                    if (iscrollstep < 0)
                                    {
                                        iscrollstep = 0;
                                    }
                                    else
                                    {
                                        iscrollstep = 0;
                                        for (int i = 0; i < dif; i++)
                                        {
                                            iscrollstep += this.Lines[i].iCharNumber;
                                        }
                                        dif = 0;
                                    }
                                }
                                catch
                                {
                                }
                                ReadFileFromPos(this.lPosRead + iscrollstep, dif);
                            }
                            else
                            {
                                // Larger jumps map the bar value onto the file: with a
                                // 1000000-character file, Value 251 reads from 1000000 * 250 /
                                // 1000 = 250000 with a screenful of preload.
                                if (vScrollBar.Value == 0)
                                {
                                    ReadFileFromPos(0, visibleLines);
                                }
                                else
                                {
                                    ReadFileFromPos(this.lFileLength * (vScrollBar.Value - 1) / 1000, visibleLines);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Outside DNCmode, a target line pushed out of view by the bar is moved to
                        // a third of the rows below the new top.
                        int i = vScrollBar.Value + lineNumber / viewRatio;
                        if (scrollLine < vScrollBar.Value || scrollLine >= vScrollBar.Value + lineNumber)
                        {
                            this.scrollLine = i;
                        }
                    }
                }
                // Outside DNCmode the view is redrawn here; in DNCmode the redraw follows the
                // reread.
                if (!this.DNCmode)
                {
                    this.InvalidateAll();
                }
            }
        }

        /// <summary>
        /// Takes focus on a user change only, and redraws when the offset really changed.
        /// </summary>
        private void hScrollBar_ValueChanged(object sender, EventArgs e)
        {
            if (this.graphicsBuffer != null)
            {
                if (!this.Active && !this.bsetlineH)
                {
                    this.Focus();
                }
                if (this.scrollHValue != this.hScrollBar.Value)
                {
                    this.scrollHValue = this.hScrollBar.Value;
                    this.InvalidateAll();
                }
            }

        }

        /// <summary>
        /// On a real size change the buffer is rebuilt at the new size and the button panel, search
        /// controls and scroll bars are laid out again. The size is kept at least 30 wide and 40
        /// high.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (this.oldWidth != this.Width || this.oldHeight != this.Height)
            {
                this.oldWidth = this.Width;
                this.oldHeight = this.Height;
                if (this.Width < 30)
                {
                    base.Width = 30;
                }
                if (this.Height < 40)
                {
                    base.Height = 40;
                }
                if (this.bitmapBuffer != null)
                {
                    this.bitmapBuffer.Dispose();
                }
                this.bitmapBuffer = null;
                if (this.graphicsBuffer != null)
                {
                    this.graphicsBuffer.Dispose();
                }
                this.graphicsBuffer = null;
                this.bitmapBuffer = new Bitmap(base.Width, base.Height);
                this.graphicsBuffer = Graphics.FromImage(this.bitmapBuffer);
                this.SetButtonHeight();
                if (this.textSearch != null)
                {
                    // Each arrow button is a sixteenth of the width, at least 25 pixels: 640
                    // pixels give 40. The text box starts 80 pixels divided by ScaleDPI from the
                    // left and fills the space up to the buttons.
                    int buttonWidth = this.Width / 16;
                    if (buttonWidth < 25)
                    {
                        buttonWidth = 25;
                    }
                    int searchLeft = Convert.ToInt32(80f / Config.ScaleDPI);
                    this.textSearch.Bounds = new Rectangle(searchLeft, this.Height - this.fixHeight - this.textSearch.Height, base.Width - searchLeft - 2 * buttonWidth, this.fixHeight);
                    this.buttonNext.Bounds = new Rectangle(base.Width - buttonWidth, this.Height - this.fixHeight - this.textSearch.Height, buttonWidth, this.textSearch.Height);
                    this.buttonPrev.Bounds = new Rectangle(base.Width - 2 * buttonWidth, this.Height - this.fixHeight - this.textSearch.Height, buttonWidth, this.textSearch.Height);
                }
                ScrollBarOptions();
                base.OnResize(e);
                this.InvalidateAll();
            }
        }

        /// <summary>
        /// Recomputes the scroll bars and redraws everything, for example after Lines were filled
        /// from outside.
        /// </summary>
        public void RefreshItemControl()
        {
            ScrollBarOptions();
            this.InvalidateAll();
        }

        public void RefreshStatusControl()
        {
            this.DrawStatus();
            this.Invalidate();
        }

        /// <summary>
        /// Draws the bottom strip into the buffer: a label for the search box, then read progress,
        /// a message or the time, and at the right the position: image size and zoom, program level
        /// and repeat, and the row or the DNCmode offset.
        /// </summary>
        private void DrawStatus()
        {
            if (this.graphicsBuffer != null && bStatusVisible)
            {
                this.graphicsBuffer.FillRectangle(controlBrush, 0, base.Height - this.iStatusHeight, base.Width, this.iStatusHeight);
                string text = "";
                if (bStatusSearch)
                {
                    if (this.bRowNumber)
                    {
                        this.graphicsBuffer.DrawString(ResourceDirectory.EditorRowNumber + ":", this.drawFont, this.textBrush, 5f, (float)(base.Height - (this.iStatusHeight - 3)));
                    }
                    else
                    {
                        this.graphicsBuffer.DrawString(ResourceDirectory.FindWhat, this.drawFont, this.textBrush, 5f, (float)(base.Height - (this.iStatusHeight - 3)));
                    }
                }
                // Read progress has priority over a message, and a message over the time.
                if (this.bFileReadingRuns)
                {
                    this.graphicsBuffer.DrawString(ResourceDirectory.ReadProcess, this.drawFont, this.textBrush, 5f, (float)(base.Height - (this.fixHeight - 3)));
                }
                else if (this.strMessage.Length > 0)
                {
                    this.graphicsBuffer.DrawString(this.strMessage, this.drawFont, this.textBrush, 5f, (float)(base.Height - (this.fixHeight - 3)));
                }
                else if (this.strTime.Length > 0)
                {
                    int w = this.fixHeight;
                    this.graphicsBuffer.DrawImage(this.bmpTimer, new Rectangle(0, base.Height - this.fixHeight, this.fixHeight, this.fixHeight), 0, 0, 20, 20, GraphicsUnit.Pixel, this.imageAttr);
                    this.graphicsBuffer.DrawString(TrimText(this.strTime), this.drawFont, this.textBrush, (float)(w + 2), (float)(base.Height - (this.fixHeight - 3)));
                }
                if (this.bBmp)
                {
                    this.graphicsBuffer.DrawString(this.im.Width + "x" + this.im.Height + " " + (this.fScore * this.fRatio * 100f).ToString("F2").Replace(",", ".") + "%", this.drawFont, this.textBrush, 5f, (float)(base.Height - (this.fixHeight - 3)));
                }
                else
                {
                    if (!this.bStatusOnlyRow)
                    {
                        string aFile = "";
                        if (this.ProgramLevelMax > 0)
                        {
                            aFile = "/" + this.ProgramLevelMax;
                        }
                        this.drawG8xLnr = this.iG8xLnr;
                        if (this.iG8xLnr > 1)
                        {
                            text = ResourceDirectory.ViewLevel + " " + this.ProgramLevel + aFile + " | L" + this.ProgramRepeat + " | Lx" + this.iG8xLnr + " | ";
                        }
                        else
                        {
                            text = ResourceDirectory.ViewLevel + " " + this.ProgramLevel + aFile + " | L" + this.ProgramRepeat + " | ";
                        }
                    }
                    // In DNCmode the position is a percentage of the file. Values between 99.9 and
                    // 100 are shown as 99.9, so 999950 of 1000000 reads 99.9 rather than 100.0
                    // before the end.
                    if (this.DNCmode)
                    {
                        float pos = (float)this.lPosSelect / (float)this.lFileLength * 100f;
                        if (pos > 99.9 && pos < 100)
                        {
                            pos = 99.9f;
                        }
                        text = text + "C:" + this.lPosSelect + "/" + pos.ToString("F1").Replace(",", ".") + "%";
                        // The percentage in brackets is the end of the loaded window.
                        if (bSearchEnable || !bScrollAutoEnable)
                        {
                            pos = (float)this.lPosReadEnd / (float)this.lFileLength * 100f;
                            if (pos > 99.9 && pos < 100)
                            {
                                pos = 99.9f;
                            }
                            text = text + "(" + pos.ToString("F1").Replace(",", ".") + "%)";
                        }
                    }
                    else
                    {
                        text = text + ResourceDirectory.ViewRow + " " + (selectLine + 1) + "/" + this.Lines.Count;
                    }
                    // The area behind the text is cleared first so that a shorter text leaves
                    // nothing behind.
                    int width = Convert.ToInt32(this.graphicsBuffer.MeasureString(text, this.drawFont).Width);
                    this.graphicsBuffer.FillRectangle(this.controlBrush, base.Width - 2 - width, base.Height - this.fixHeight, width + 1, this.fixHeight);
                    this.graphicsBuffer.DrawString(text, this.drawFont, this.textBrush, (float)(base.Width - 2), (float)(base.Height - this.fixHeight / 2), this.sf);
                }
            }
        }

        /// <summary>
        /// Same layout as DrawStatus but drawn onto the paint Graphics, which OnPaint uses for
        /// images. It adds the debug offsets and the rotation angle. The text width is still
        /// measured with graphicsBuffer.
        /// </summary>
        private void DrawStatus(Graphics gr)
        {
            if (gr != null && bStatusVisible)
            {
                gr.FillRectangle(controlBrush, 0, base.Height - this.iStatusHeight, base.Width, this.iStatusHeight);
                string text = "";
                if (bStatusSearch)
                {
                    if (this.bRowNumber)
                    {
                        gr.DrawString(ResourceDirectory.EditorRowNumber + ":", this.drawFont, this.textBrush, 5f, (float)(base.Height - (this.iStatusHeight - 3)));
                    }
                    else
                    {
                        gr.DrawString(ResourceDirectory.FindWhat, this.drawFont, this.textBrush, 5f, (float)(base.Height - (this.iStatusHeight - 3)));
                    }
                }
                if (this.bFileReadingRuns)
                {
                    gr.DrawString(ResourceDirectory.ReadProcess, this.drawFont, this.textBrush, 5f, (float)(base.Height - (this.fixHeight - 3)));
                }
                else if (this.strMessage.Length > 0)
                {
                    gr.DrawString(this.strMessage, this.drawFont, this.textBrush, 5f, (float)(base.Height - (this.fixHeight - 3)));
                }
                else if (this.strTime.Length > 0)
                {
                    int w = this.fixHeight;
                    gr.DrawImage(this.bmpTimer, new Rectangle(0, base.Height - this.fixHeight, this.fixHeight, this.fixHeight), 0, 0, 20, 20, GraphicsUnit.Pixel, this.imageAttr);
                    gr.DrawString(TrimText(this.strTime), this.drawFont, this.textBrush, (float)(w + 2), (float)(base.Height - (this.fixHeight - 3)));
                }
                if (this.bBmp)
                {
                    string backText= this.im.Width + "x" + this.im.Height + " " + (this.fScore * this.fRatio * 100f).ToString("F2").Replace(",", ".") + "% ";
                    if (Config.Debug.DebugTouch)
                    {
                        backText += this.oldx + " " + ofsX + " " + this.oldy + " " + ofsY;
                    }
                    if (dsaverot != 0)
                    {
                        backText += " " + dsaverot.ToString("F2").Replace(",", ".") + "°";
                    }
                    gr.DrawString(backText, this.drawFont, this.textBrush, 5f, (float)(base.Height - (this.fixHeight - 3)));
                }
                else
                {
                    if (!this.bStatusOnlyRow)
                    {
                        string aFile = "";
                        if (this.ProgramLevelMax > 0)
                        {
                            aFile = "/" + this.ProgramLevelMax;
                        }
                        this.drawG8xLnr = this.iG8xLnr;
                        if (this.iG8xLnr > 1)
                        {
                            text = ResourceDirectory.ViewLevel + " " + this.ProgramLevel + aFile + " | L" + this.ProgramRepeat + " | Lx" + this.iG8xLnr + " | ";
                        }
                        else
                        {
                            text = ResourceDirectory.ViewLevel + " " + this.ProgramLevel + aFile + " | L" + this.ProgramRepeat + " | ";
                        }
                    }
                    if (this.DNCmode)
                    {
                        float pos = (float)this.lPosSelect / (float)this.lFileLength * 100f;
                        if (pos > 99.9 && pos < 100)
                        {
                            pos = 99.9f;
                        }
                        text = text + "C:" + this.lPosSelect + "/" + pos.ToString("F1").Replace(",", ".") + "%";
                        if (bSearchEnable || !bScrollAutoEnable)
                        {
                            pos = (float)this.lPosReadEnd / (float)this.lFileLength * 100f;
                            if (pos > 99.9 && pos < 100)
                            {
                                pos = 99.9f;
                            }
                            text = text + "(" + pos.ToString("F1").Replace(",", ".") + "%)";
                        }
                    }
                    else
                    {
                        text = text + ResourceDirectory.ViewRow + " " + (selectLine + 1) + "/" + this.Lines.Count;
                    }
                    int width = Convert.ToInt32(this.graphicsBuffer.MeasureString(text, this.drawFont).Width);
                    gr.FillRectangle(this.controlBrush, base.Width - 2 - width, base.Height - this.fixHeight, width + 1, this.fixHeight);
                    gr.DrawString(text, this.drawFont, this.textBrush, (float)(base.Width - 2), (float)(base.Height - this.fixHeight / 2), this.sf);
                }
            }
        }

        /// <summary>
        /// Keeps at most three decimals and adds ".000" when there is no dot: "12.34567" becomes
        /// "12.345", "12" becomes "12.000", and "12.5" stays "12.5".
        /// </summary>
        private string TrimText(string strTimeVal)
        {
            int posDec = strTimeVal.LastIndexOf(".");
            if (posDec != -1)
            {
                if (strTimeVal.Length - posDec > 4)
                {
                    strTimeVal = strTimeVal.Remove(posDec + 4, strTimeVal.Length - posDec - 4);
                }
            }
            else
            {
                strTimeVal += ".000";
            }
            return strTimeVal;
        }

        /// <summary>
        /// Redraws the strip only when the message changes. With a partial last row it is redrawn
        /// anyway, because that row can reach into the strip.
        /// </summary>
        private void DrawStatusMessage(string strText)
        {
            if (strText.Length != strMessage.Length || strText != this.strMessage)
            {
                this.strMessage = strText;
                DrawStatus();
                this.Invalidate();
            }
            else
            {
                if (bPlusLine)
                {
                    DrawStatus();
                }
            }
        }

        /// <summary>
        /// Redraws only the gutter markers, in the colour of the current mode: text colour in
        /// search mode, select colour with auto scroll, stop colour without. It stops at the end of
        /// the list.
        /// </summary>
        private void DrawRow()
        {
            int listcount = 0;
            if (this.Lines != null)
            {
                listcount = this.Lines.Count;
            }
            this.graphicsBuffer.FillRectangle(this.controlBrush, 0, iUStatusHeight, lineWidth, this.Height - this.iStatusHeight - this.iUStatusHeight);
            GDIStart();
            SolidBrush curBack;
            if (bSearchEnable)
            {
                this.GDISetColor(this.textBrush.Color, this.controlColor);
                curBack = this.textBrush;
            }
            else
            {
                if (bScrollAutoEnable)
                {
                    this.GDISetColor(this.selectBrush.Color, this.controlColor);
                    curBack = this.selectBrush;
                }
                else
                {
                    this.GDISetColor(this.stopBrush.Color, this.controlColor);
                    curBack = this.stopBrush;
                }
            }
            {
                for (int i = 0; i < lineNumber; i++)
                {
                    if (listcount <= i + scrollVValue)
                    {
                        break;
                    }
                    GDIDrawString(">", this.Font, curBack, 1, i * lineHeight + iUStatusHeight);
                }
            }
            GDIEnd();
            DrawStatusMessage("");
            this.Invalidate();
        }

        /// <summary>
        /// Redraws the whole buffer and then asks for a paint. The device context is released
        /// first, because Clear and the other GDI+ calls fail while it is borrowed.
        /// </summary>
        public void InvalidateAll()
        {
            if (this.graphicsBuffer != null)
            {
                this.fBreakDraw = true;
                if (this.bGDI)
                {
                    this.GDIEnd();
                }
                this.graphicsBuffer.Clear(controlColor);
                if (this.bBmp)
                {
                    this.DrawBitmap();
                }
                else
                {
                    // Text view order: upper line, background of the text area, rows under a
                    // borrowed device context, then the status strip in GDI+ after it is released.
                    this.DrawStatusUpper(false);
                    SolidBrush back = new SolidBrush(base.BackColor);
                    this.graphicsBuffer.FillRectangle(back, lineWidth, iUStatusHeight, base.Width - lineWidth, base.Height - iStatusHeight - iUStatusHeight - scrollHeight);
                    back.Dispose();
                    this.GDIStart();
                    this.DrawItems(this.graphicsBuffer);
                    this.GDIEnd();
                    this.DrawStatus();
                }
                this.Invalidate();
            }
        }

        /// <summary>
        /// needclear erases the line first and repaints only that part of the control;
        /// InvalidateAll passes false because it has just cleared everything.
        /// </summary>
        private void DrawStatusUpper(bool needclear)
        {
            if (this.bUStatusVisible)
            {
                if (needclear)
                {
                    SolidBrush backc = new SolidBrush(controlColor);
                    this.graphicsBuffer.FillRectangle(backc, 0, 0, base.Width, iUStatusHeight);
                    backc.Dispose();
                }
                if (this.strUpperText != null && this.strUpperText.Length > 0 || iMsgNr > -1)
                {
                    this.graphicsBuffer.DrawString("MSG" + iMsgNr + ": " + this.strUpperText, this.Font, this.commentBrush, 5f, 0f);
                }

                if (needclear)
                {
                    this.Invalidate(new Rectangle(0, 0, base.Width, iUStatusHeight));
                }
            }
        }

        /// <summary>
        /// Fits the image into the area above the status strip, centres it, applies zoom, pan
        /// limits and rotation, and draws it. Errors during drawing are ignored, so a broken image
        /// leaves the background.
        /// </summary>
        private void DrawBitmap()
        {
            try
            {
                float lastImW = 0;
                float lastImH = 0;
                float widthTo = this.ClientSize.Width;
                float heightTo = this.ClientSize.Height - this.iStatusHeight;
                float widthRatio = widthTo / im.Width;
                float heightRatio = heightTo / im.Height;
                if (widthRatio < 1 || heightRatio < 1)
                {
                    if (heightRatio < widthRatio)
                    {
                        widthRatio = heightRatio;
                    }
                    this.fRatio = widthRatio;
                }
                else
                {
                    this.fRatio = 1f;
                }
                widthTo = im.Width * fScore * fRatio;
                heightTo = im.Height * fScore * fRatio;
                // lastImW and lastImH are the top-left corner of the centred image; the pan offset
                // is added to them and they are kept as the zoom anchor.
                lastImW = (this.ClientSize.Width - widthTo) / 2;
                lastImH = (this.ClientSize.Height - iStatusHeight - heightTo) / 2;
                oldx = lastImW;
                oldy = lastImH;
                if (this.bDown == false)
                {
                    if (widthTo > this.ClientSize.Width)
                    {
                        if (ofsX > (widthTo - this.ClientSize.Width) / 2)
                        {
                            ofsX = (widthTo - this.ClientSize.Width) / 2;
                        }
                        if (ofsX < (this.ClientSize.Width - widthTo) / 2)
                        {
                            ofsX = (this.ClientSize.Width - widthTo) / 2;
                        }
                    }
                    else
                    {
                        ofsX = 0;
                    }

                    if (heightTo > this.ClientSize.Height - iStatusHeight)
                    {
                        if (ofsY > (heightTo - (this.ClientSize.Height - iStatusHeight)) / 2)
                        {
                            ofsY = (heightTo - (this.ClientSize.Height - iStatusHeight)) / 2;
                        }
                        if (ofsY < (this.ClientSize.Height - iStatusHeight - heightTo) / 2)
                        {
                            ofsY = (this.ClientSize.Height - iStatusHeight - heightTo) / 2;
                        }
                    }
                    else
                    {
                        ofsY = 0;
                    }
                }
                // Rotation turns the drawing around the control centre; without rotation the
                // transform is reset so older angles do not stay.
                if (dsaverot != 0)
                {
                    graphicsBuffer.ResetTransform();
                    this.graphicsBuffer.TranslateTransform(this.Width / 2f, this.Height / 2f);
                    this.graphicsBuffer.RotateTransform((float)(-dsaverot));
                    this.graphicsBuffer.TranslateTransform(-(float)this.Width / 2, -(float)this.Height / 2);
                }
                else
                {
                    graphicsBuffer.ResetTransform();
                }
                this.graphicsBuffer.DrawImage(im, new Rectangle((int)(lastImW + ofsX), (int)(lastImH + ofsY), (int)widthTo, (int)heightTo), new Rectangle(0, 0, im.Width, im.Height), GraphicsUnit.Pixel);
                // If the image ends inside the strip area, that part is filled with the control
                // colour so the status stays readable.
                float restw = this.ClientSize.Height - (lastImH + ofsY + heightTo);
                if (restw > 0 && restw < iStatusHeight + scrollHeight)
                {
                    this.graphicsBuffer.FillRectangle(controlBrush, 0, this.ClientSize.Height - restw, this.Width, iStatusHeight + scrollHeight);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Draws visible rows from the top. Rows taken by info text under the selected line are
        /// counted, so the list runs out at the right row. The loop ends early when InvalidateAll
        /// sets fBreakDraw again.
        /// </summary>
        private void DrawItems(Graphics gr)
        {
            int listcount = 0;
            this.fBreakDraw = false;
            if (this.Lines != null)
            {
                listcount = this.Lines.Count;
            }
            int rowSelPlusLinesum = 0;
            for (int i = 0; i < this.lineNumber; i++)
            {
                if (this.fBreakDraw == true || listcount <= rowSelPlusLinesum + scrollVValue)
                {
                    break;
                }
                if (this.DrawItem(gr, i))
                {
                    if (bInfoEn)
                    {
                        rowSelPlusLinesum += rowSelPlusLine;
                    }
                }
                rowSelPlusLinesum++;
            }
        }

        /// <summary>
        /// Draws screen row i, which shows line i + scrollVValue. It handles the selection
        /// background, search or error highlight, bracket colouring, info text and the gutter
        /// marker. It returns true when the row is the selected line.
        /// </summary>
        private bool DrawItem(Graphics gr, int i)
        {
            bool isSelected = false;
            bool drawSearch = false;
            int listcount = 0;
            int bracketCount = 0;
            int bracketNr = 0;
            if (i < 0 || gr == null)
            {
                return isSelected;
            }
            if (this.Lines != null)
            {
                listcount = this.Lines.Count;
            }
            bracketNr = 1;
            try
            {
                if (listcount > i + scrollVValue)
                {
                    int itemTop = i * lineHeight + iUStatusHeight;
                    // With info on, rows below the selected line move down by rowSelPlusLine rows.
                    if (bInfoEn)
                    {
                        if (i + scrollVValue > selectLine)
                        {
                            itemTop = (i + rowSelPlusLine) * lineHeight + iUStatusHeight;
                        }
                    }
                    string curStr = "";
                    string lineStr = this.Lines[i + scrollVValue].strLine;
                    // A line stored without text is read back from the file for drawing.
                    if (lineStr == null)
                    {
                        lineStr = this.ReadFromFile(i + scrollVValue, this.Lines[i + scrollVValue].iCharNumber);
                    }
                    bool bracket = this.Lines[i + scrollVValue].IsBracket;
                    bracketNr = 3;
                    System.Drawing.SolidBrush curBack = this.textBrush;
                    SolidBrush curComBrush = this.commentBrush;
                    Color BackColor = base.BackColor;
                    // The selection background is drawn in the active or inactive colour.
                    if (this.selectLine == i + scrollVValue)
                    {
                        isSelected = true;
                        curComBrush = commentSelBrush;
                        if (bActive)
                        {
                            this.GDIFillRectangle(this.selectBrush, lineWidth, itemTop, Bounds.Width, lineHeight);
                        }
                        else
                        {
                            this.GDIFillRectangle(this.selectInBrush, lineWidth, itemTop, Bounds.Width, lineHeight);
                        }
                        bracketNr = 4;
                        // On the selected line, the search hit, or the error mark when the error
                        // is on this line, is drawn as a filled rectangle behind the text.
                        if (bSearchEnable || iErrorLine == i + scrollVValue)
                        {
                            // Draw search rectangles
                            int startCh = iSearchStart;
                            // The highlight is cut so that it stops before the last character of
                            // the line.
                            int drawCharLength = iSearchLenght;
                            if (iErrorLine == i + scrollVValue)
                            {
                                startCh = iErrorStart;
                                drawCharLength = iErrorLength;
                            }
                            if (startCh > -1 && lineStr.Length > startCh)
                            {
                                if (startCh + drawCharLength >= lineStr.Length)
                                {
                                    drawCharLength = lineStr.Length - 1 - startCh;
                                }
                                // Start and end are measured as the pixel widths of the text
                                // before the hit and up to its end. In a font of 8 pixels per
                                // character, column 5 with length 3 gives 40 and 65 pixels.
                                int lengthStart = Convert.ToInt32(this.GDIMeasureString(lineStr.Remove(startCh, lineStr.Length - startCh), this.Font).Width);
                                int lengthEnd = Convert.ToInt32(this.GDIMeasureString(lineStr.Remove(startCh + drawCharLength, lineStr.Length - startCh - drawCharLength), this.Font).Width) + 1;
                                bracketNr = 5;
                                // If the hit is outside the horizontal view, the bar is moved so
                                // that it shows and the method returns. Moving the bar triggers a
                                // full redraw through hScrollBar_ValueChanged, which draws this
                                // row again in the new position.
                                if (hScrollBar != null)
                                {
                                    if (lengthStart < hScrollBar.Value && lengthEnd - lengthStart < this.Width - lineWidth - scrollWidth)
                                    {
                                        this.bsetlineH = true;
                                        this.hScrollBar.Value = lengthStart;
                                        this.bsetlineH = false;
                                        return isSelected;
                                    }
                                    bracketNr = 6;
                                    if (lengthEnd > hScrollBar.Value + this.Width - lineWidth - scrollWidth
                                        && lengthStart > lengthEnd - this.Width + lineWidth + scrollWidth)
                                    {
                                        this.bsetlineH = true;
                                        hScrollBar.Value = lengthEnd - this.Width + lineWidth + scrollWidth;
                                        bsetlineH = false;
                                        return isSelected;
                                    }
                                }
                                lengthEnd -= lengthStart;
                                lengthStart += lineWidth;

                                this.GDIFillRectangle(stopBrush, lengthStart - scrollHValue, itemTop, lengthEnd, lineHeight);
                            }
                        }
                        else
                        {
                            // drawSearch lets the info text be built only for a selected row in
                            // search mode that has no error mark.
                            drawSearch = true;
                        }
                        GDISetBkMode(true);
                        curBack = whiteBrush;
                    }
                    else if (iErrorLine == i + scrollVValue)
                    {
                        int startCh = iErrorStart;
                        int drawCharLength = iErrorLength;
                        if (startCh > -1 && lineStr.Length > startCh)
                        {
                            if (startCh + drawCharLength >= lineStr.Length)
                            {
                                drawCharLength = lineStr.Length - 1 - startCh;
                            }
                            int lengthStart = Convert.ToInt32(this.GDIMeasureString(lineStr.Remove(startCh, lineStr.Length - startCh), this.Font).Width);
                            int lengthEnd = Convert.ToInt32(this.GDIMeasureString(lineStr.Remove(startCh + drawCharLength, lineStr.Length - startCh - drawCharLength), this.Font).Width) + 1;
                            bracketNr = 5;
                            if (hScrollBar != null)
                            {
                                if (lengthStart < hScrollBar.Value && lengthEnd - lengthStart < this.Width - lineWidth - scrollWidth)
                                {
                                    this.bsetlineH = true;
                                    hScrollBar.Value = lengthStart;
                                    this.bsetlineH = false;
                                    return true;
                                }
                                    bracketNr = 6;
                                    if (lengthEnd > hScrollBar.Value + this.Width - lineWidth - scrollWidth && lengthStart > lengthEnd - this.Width + lineWidth + scrollWidth)
                                    {
                                        this.bsetlineH = true;
                                        this.hScrollBar.Value = lengthEnd - this.Width + lineWidth + scrollWidth;
                                        this.bsetlineH = false;
                                        return true;
                                    }
                                }
                            lengthEnd -= lengthStart;
                            lengthStart += lineWidth;
                            GDISetBkMode(true);
                            // An error mark on a row that is not selected is drawn in the same way
                            // with the stop colour.
                            GDIFillRectangle(this.stopBrush, lengthStart  - scrollHValue, itemTop, lengthEnd, lineHeight);
                        }
                    }
                    // Lines with bracket ranges are split at the boundary positions. Text before
                    // an open boundary is drawn in the normal colour and text before a close
                    // boundary in the comment colour; a line without a boundary list is drawn
                    // fully in the comment colour.
                    if (bracket)
                    {
                        bracketNr = 10;
                        List<BracketList> bracketStr = null;
                        if (this.Lines != null)
                        {
                            if (this.Lines.Count > i + scrollVValue)
                            {
                                bracketStr = this.Lines[i + scrollVValue].BracketList;
                            }
                        }
                        if (bracketStr == null)
                        {
                            if (lineStr != null)
                            {
                                lineStr = lineStr.Replace("\t", "   ");
                            }
                            GDISetColor(curComBrush.Color, BackColor);
                            GDIDrawString(lineStr, this.Font, curComBrush, (float)(lineWidth + 1) - scrollHValue, (float)itemTop);
                        }
                        else
                        {
                            int lastSearchPos = 0;
                            int lastSearchPosOld = 0;
                            if (lineStr != null)
                            {
                                lastSearchPos = lineStr.Length;

                            }
                            bracketCount = bracketStr.Count;
                            float lastEnd = 0;
                            string drawStr = "";
                            bracketNr = 11;
                            for (int j = 0; j < bracketStr.Count; j++)
                            {
                                if (bracketStr[j].iCharNumber > lineStr.Length)
                                {
                                    break;
                                }
                                if (bracketStr[j].iCharNumber > 0)
                                {
                                    if (lineStr != null)
                                    {
                                        // Each piece is cut from the start of the line up to the
                                        // boundary, measured for its x end, and then stripped of
                                        // the part already drawn. Pieces therefore line up at the
                                        // measured widths, with tabs counted as three spaces.
                                        drawStr = lineStr.Remove(bracketStr[j].iCharNumber, lastSearchPos - bracketStr[j].iCharNumber);
                                    }
                                    bracketNr = 12;
                                    float drawwidth = this.GDIMeasureString(drawStr.Replace("\t", "   "), this.Font).Width;
                                    if (lastSearchPosOld != 0 && lineStr != null)
                                    {
                                        drawStr = drawStr.Remove(0, lastSearchPosOld);
                                    }
                                    drawStr = drawStr.Replace("\t", "   ");
                                    if (bracketStr[j].OpenBracket)
                                    {
                                        curStr += drawStr;
                                        GDISetColor(curBack.Color, BackColor);
                                        GDIDrawString(drawStr, this.Font, curBack, lastEnd + lineWidth + 1 - scrollHValue, (float)itemTop);
                                    }
                                    else
                                    {
                                        GDISetColor(curComBrush.Color, BackColor);
                                        GDIDrawString(drawStr, this.Font, curComBrush, lastEnd + lineWidth + 1 - scrollHValue, (float)itemTop);
                                    }
                                    lastSearchPosOld = bracketStr[j].iCharNumber;
                                    lastEnd = drawwidth;
                                }
                            }
                            // The rest after the last boundary is drawn in the comment colour when
                            // that boundary opened a range, otherwise in the normal colour.
                            if (lastSearchPosOld < lastSearchPos)
                            {
                                bracketNr = 15;
                                if (lineStr != null)
                                {
                                    drawStr = lineStr.Remove(0, lastSearchPosOld);
                                }
                                else
                                {
                                    drawStr = "";
                                }
                                drawStr = drawStr.Replace("\t", "   ");
                                bracketNr = 16;
                                if (bracketStr[bracketStr.Count - 1].OpenBracket)
                                {
                                    GDISetColor(curComBrush.Color, BackColor);
                                    GDIDrawString(drawStr, this.Font, curComBrush, lastEnd + lineWidth + 1 - scrollHValue, (float)itemTop);
                                }
                                else
                                {
                                    curStr += drawStr;
                                    GDISetColor(curBack.Color, BackColor);
                                    GDIDrawString(drawStr, this.Font, curBack, lastEnd + lineWidth + 1 - scrollHValue, (float)itemTop);
                                }
                            }
                        }
                    }
                    else
                    {
                        bracketNr = 20;
                        if (lineStr != null)
                        {
                            lineStr = lineStr.Replace("\t", "   ");
                        }
                        curStr = lineStr;
                        GDISetColor(curBack.Color, BackColor);
                        GDIDrawString(lineStr, this.Font, curBack, lineWidth + 1 - scrollHValue, (float)itemTop);
                    }
                    // With info on, the text outside brackets is passed to
                    // Config.MainForm.GetGCodeText. The returned line, and up to a third of the
                    // rows of word parts, are drawn under the selected line, and rowSelPlusLine
                    // records how many rows they take.
                    if (drawSearch && bInfoEn && Config.MainForm != null)
                    {
                        bracketNr = 21;
                        if (curStr.Length > 0)
                        {
                            curStr = curStr.Replace("\n", "");
                            curStr = curStr.Replace("\r", "");
                        }
                        if (curStr.Length > 0)
                        {
                            string[] subStrar = curStr.Split(' ');
                            // The G word is read from a G up to index 6 of the line, taking digits
                            // and dots: "G01 X5" gives "G01". Without a G, null is passed.
                            int gPos = curStr.IndexOf("G");
                            string gStr = "G";
                            if (gPos > -1)
                            {
                                char gC = ' ';
                                for (int ig = gPos + 1; ig < 7 && ig < curStr.Length; ig++)
                                {
                                    gC = curStr[ig];
                                    if ((gC < '0' || gC > '9') && gC != '.')
                                    {
                                        break;
                                    }
                                    gStr += curStr[ig];
                                }
                            }
                            else
                            {
                                gStr = null;
                            }
                            string infoStr = Config.MainForm.GetGCodeText(this.chvalue, gStr, curStr, ref subStrar);
                            if (infoStr != null && infoStr.Length > 0)
                            {
                                rowSelPlusLine = 1;
                                if (bActive)
                                {
                                    this.GDIFillRectangle(selectBrush, this.lineWidth, itemTop + lineHeight, Bounds.Width, lineHeight);
                                }
                                else
                                {
                                    this.GDIFillRectangle(selectInBrush, this.lineWidth, itemTop + lineHeight, Bounds.Width, lineHeight);
                                }
                                GDIDrawString(infoStr, this.Font, curComBrush, lineWidth + 1 - scrollHValue, (float)(itemTop + this.lineHeight));
                                if (subStrar != null)
                                {
                                    int j = subStrar.Length - this.lineNumber / viewRatio;
                                    j = 0;
                                    for (int k = 0; k < this.lineNumber / viewRatio; k++)
                                    {
                                        if (k >= subStrar.Length)
                                        {
                                            break;
                                        }
                                        if (bActive)
                                        {
                                            this.GDIFillRectangle(selectBrush, this.lineWidth, itemTop + this.lineHeight + this.lineHeight * (k + 1), base.Bounds.Width, this.lineHeight);
                                        }
                                        else
                                        {

                                            this.GDIFillRectangle(selectInBrush, this.lineWidth, itemTop + this.lineHeight + this.lineHeight * (k + 1), base.Bounds.Width, this.lineHeight);
                                        }
                                        GDIDrawString(subStrar[j], this.Font, curComBrush, lineWidth + 1 - scrollHValue, (float)(itemTop + this.lineHeight + this.lineHeight * (k + 1)));
                                        j++;
                                        rowSelPlusLine++;
                                    }
                                }
                            }
                            else
                            {
                                rowSelPlusLine = 0;
                            }
                        }
                        else
                        {
                            rowSelPlusLine = 0;
                        }
                    }
                    // The background mode set for highlighted rows is switched back after their
                    // text is drawn.
                    if (this.selectLine == i + scrollVValue || this.iErrorLine == i + scrollVValue)
                    {
                        GDISetBkMode(false);
                    }

                    // When scrolled sideways, the gutter is cleared again so that shifted text
                    // does not cover the marker.
                    if (scrollHValue != 0)
                    {
                        GDIFillRectangle(controlBrush, 0, itemTop, lineWidth, lineHeight);
                    }
                    if (bSearchEnable)
                    {
                        this.GDISetColor(this.textBrush.Color, this.controlColor);
                        GDIDrawString(">", this.Font, this.textBrush, 1, itemTop);

                    }
                    else
                    {
                        if (bScrollAutoEnable)
                        {
                            this.GDISetColor(this.selectBrush.Color, this.controlColor);
                            GDIDrawString(">", this.Font, selectBrush, 1, itemTop);
                        }
                        else
                        {
                            this.GDISetColor(this.stopBrush.Color, this.controlColor);
                            GDIDrawString(">", this.Font, this.stopBrush, 1, itemTop);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string exmess = ex.Message;
                if (ex.InnerException != null)
                {
                    exmess += " - " + ex.InnerException.Message;
                }
                string exmess2 = "";
                try
                {
                    exmess2 = i + "/";
                    if (Lines != null)
                    {
                        exmess2 += Lines.Count;
                    }
                    exmess2 += "/" + listcount + " " + bracketNr + "(" + iSearchStart + "/" + bracketCount + "/" + scrollVValue + "/" + lineNumber + ") " + Width + "x" + Height;
                }
                catch
                {
                }
                VELRETOREventClass.EventSetMsgFromCSharpFire(11, 9, 902, "Viewer draw: " + exmess2 + " " + exmess);
            }
            return isSelected;
        }

        /// <summary>
        /// Starts a window read at file offset pos, with needPreload lines above it. Callers that
        /// move backward pass a positive count, 1 for Up and a screenful for Page Up. Nothing is
        /// done when the window already starts at pos and no preload is asked for.
        /// </summary>
        private void ReadFileFromPos(long pos, int needPreload)
        {
            try
            {
                if (this.lPosRead != pos || needPreload > 0)
                {
                    this.openCtSub++;
                    if (this.openCtSub > 400000)
                    {
                        this.openCtSub = 0;
                    }
                    // A running line-number search is stopped, because its result would refer to
                    // the old window.
                    if (searchNrClass != null)
                    {
                        searchNrClass.WorkBreak = true;
                    }

                    if (this.tView != null && viewClass != null)
                    {
                        this.viewClass.WorkBreak = true;
                        if (this.viewClass.WorkRun)
                        {
                            System.Threading.Thread.Sleep(1);
                        }
                    }
                    if (this.tView != null && viewClass != null && viewClass.WorkRun)
                    {
                        if (ViewClass.bViewEnCatch)
                        {
                            this.tView.Abort();
                        }
                    }
                    // Unlike SetLine, the existing ViewClass is reused here, with its stop flag
                    // cleared and its parent set again.
                    if (viewClass == null)
                    {
                        this.viewClass = new ViewClass(this, strFileName, DNCmode, lPosSelect, fStream, readStream, openCt);
                    }
                    else
                    {
                        viewClass.WorkBreak = false;
                        viewClass.SetParent(this);
                    }
                    this.viewClass.MyNCTread = !bStatusOnlyRow;
                    this.viewClass.SetReadCallNr = this.openCtSub;
                    this.viewClass.RowNumber = this.lineNumber;
                    this.viewClass.SetPreloadIndex = needPreload;
                    this.viewClass.SetReadPosStart = pos;
                    this.viewClass.SetReadPosSelect = this.lPosSelect;
                    this.viewClass.SetReadBrLevel = this.bracketLevel;
                    lastlineNr = lineNumber;
                    this.tView = new Thread(this.viewClass.DoWork);
                    this.tView.Name = "ViewThread2";
                    this.tView.Start();
                }
            }
            catch (Exception ex)
            {
                try
                {
                    string exmess = ex.Message;
                    if (ex.InnerException != null)
                    {
                        exmess += " - " + ex.InnerException.Message;
                    }
                    VELRETOREventClass.EventSetMsgFromCSharpFire(11, 9, 902, "Viewer read: " + exmess);
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// backup of read TextLine if ViewClass is not runnig (only draw)
        /// </summary>
        /// <param name="rownr"></param>
        /// <param name="charcount"></param>
        /// <returns></returns>

        private string ReadFromFile(int rownr, int charcount)
        {
            // Reads the text of one line straight from the file for drawing when Lines stores only
            // its length. The start is the sum of the lengths before rownr, beginning at lPosRead
            // in DNCmode. It returns null on any error.
            long charStart = DNCmode ? lPosRead : 0;
            for (int i = 0; i < rownr; i++)
            {
                charStart += Lines[i].iCharNumber;
            }
            try
            {
                // A separate stream is opened so that the reader's shared stream position is not
                // disturbed.
                char[] tChar = new char[charcount];
                FileStream fStreamR = new FileStream(strFileName, FileMode.Open, FileAccess.Read, fShare, 512);
                Encoding enc;

                Config.DetectUTF8(strFileName,out enc);
                
                StreamReader sRead = new StreamReader(fStreamR, enc);
                sRead.BaseStream.Position = charStart;
                sRead.Read(tChar, 0, charcount);
                sRead.Close();
                fStreamR.Close();
                return new string(tChar, 0, charcount);
            }
            catch
            {
            }
            return null;
        }

        #region base strip functions

        /// <summary>
        /// Removes the search highlight and the message before a key action.
        /// </summary>
        private void ClearSearchStatus()
        {
            this.iSearchStart = -1;
            DrawStatusMessage("");
        }

        /// <summary>
        /// Drops the subprogram call stack without reopening anything.
        /// </summary>
        public void DeleteSearchState()
        {
            this.openList = null;
            this.iProgRepeatSave = 1;
        }

        /// <summary>
        /// Only in search mode, and only when a line is selected; the stored text is copied as it
        /// is.
        /// </summary>
        private void CopyActLineToClipboard()
        {
            try
            {
                if (bSearchEnable && this.Lines != null)
                {
                    if (this.Lines.Count > 0)
                    {
                        if (this.selectLine >= 0 && this.selectLine < this.Lines.Count)
                        {
                            System.Windows.Forms.Clipboard.SetDataObject(Lines[this.selectLine].strLine);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, "viewer CopyAct: " + ex.Message);
            }
        }

        /// <summary>
        /// Follows a subprogram call on the selected line. If the line has a call, the named file
        /// is opened and the caller is pushed onto openList. If it has none, the viewer returns to
        /// the caller through LevelDownStep.
        /// </summary>
        private void EnterPressed()
        {
            try
            {
                if (this.bSearchEnable && this.Lines != null)
                {
                    if (this.Lines.Count > 0)
                    {
                        string actLine = "";
                        if (selectLine >= 0 && selectLine < Lines.Count)
                        {
                            // Text inside bracket ranges is removed first so that call words in
                            // comments are ignored. With an open boundary at 3 and a close
                            // boundary at 8, characters 3 to 7 are removed, and later boundaries
                            // move 5 to the left through removeAll.
                            if (Lines[selectLine].IsBracket)
                            {
                                if (Lines[selectLine].BracketList == null)
                                {
                                    actLine = "";
                                }
                                else
                                {
                                    actLine = Lines[selectLine].strLine;
                                    if (actLine == null)
                                    {
                                        actLine = ReadFromFile(selectLine, Lines[selectLine].iCharNumber);
                                    }
                                    int openBraket = 0;
                                    int closeBraket = 0;
                                    int removeAll = 0;
                                    for (int i = 0; i < Lines[selectLine].BracketList.Count; i++)
                                    {
                                        if (Lines[selectLine].BracketList[i].iCharNumber > 0)
                                        {
                                            if (Lines[selectLine].BracketList[i].OpenBracket)
                                            {
                                                openBraket = Lines[selectLine].BracketList[i].iCharNumber;
                                            }
                                            else
                                            {
                                                closeBraket = Lines[selectLine].BracketList[i].iCharNumber;
                                            }
                                        }

                                        if (closeBraket > openBraket)
                                        {
                                            actLine = actLine.Remove(openBraket - removeAll, closeBraket - openBraket);
                                            removeAll = removeAll + closeBraket - openBraket;
                                        }
                                        else
                                        {
                                            // An open range that is still open at the last
                                            // boundary is cut off to the end of the line.
                                            if (i == Lines[selectLine].BracketList.Count - 1)
                                            {
                                                closeBraket = actLine.Length;
                                                openBraket = openBraket - removeAll;
                                                actLine = actLine.Remove(openBraket, closeBraket - openBraket);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                actLine = Lines[selectLine].strLine;
                                if (actLine == null)
                                {
                                    actLine = ReadFromFile(selectLine, Lines[selectLine].iCharNumber);
                                }
                            }
                        }

                        int pos = -1;
                        int length = 3;
                        string chPath = "";
                        if (actLine.Length != 0)
                        {
                            // Call words are looked for in this order: M98, G66.1, G66, G65, M96.
                            // length is the number of characters to skip after the word.
                            actLine = actLine.ToUpper();
                            pos = actLine.IndexOf("M98");
                            if (pos == -1)
                            {
                                pos = actLine.IndexOf("G66.1");
                                if (pos != -1)
                                {
                                    length = 5;
                                }
                                if (pos == -1)
                                {
                                    pos = actLine.IndexOf("G66");
                                }
                                if (pos == -1)
                                {
                                    pos = actLine.IndexOf("G65");
                                }
                                if (pos == -1)
                                {
                                    pos = actLine.IndexOf("M96");
                                }
                                if (pos == -1)
                                {
                                    // Without one of those words, the first G number is looked up
                                    // as a macro. If Config.MainForm names a subprogram, the file
                                    // is Channel plus CHindex + 1 under the system macro folder,
                                    // with the extension .nct.
                                    int posG = actLine.IndexOf("G");
                                    if (posG != -1)
                                    {
                                        char chact = ' ';
                                        string actLineLast = "";
                                        for (int i = 0; i < actLine.Length - posG - 1; i++)
                                        {
                                            chact = actLine[1 + i + posG];
                                            if ((chact < '0' || chact > '9') && chact != '.')
                                            {
                                                break;
                                            }
                                            else
                                            {
                                                actLineLast += chact;
                                            }
                                        }
                                        if (actLineLast.Length > 0 && Config.MainForm != null)
                                        {
                                            bool bSubProg = false;
                                            string subprognr = "";
                                            if (Config.MainForm.GetGMacroSubProgName(this.CHindex, actLineLast, ref subprognr,ref bSubProg) && subprognr.Length > 0)
                                            {
                                                pos = posG;
                                                length = actLineLast.Length + 1;
                                                chPath = AlnoTo.Common.Path.SystemMacros;
                                                if (chPath.LastIndexOf("\\") != chPath.Length - 1)
                                                {
                                                    chPath += "\\";
                                                }
                                                chPath = chPath + "Channel" + (this.CHindex + 1) + "\\" + subprognr + ".nct";
                                            }
                                        }
                                    }

                                }
                            }
                        }
                        if (pos >= 0)
                        {
                            int noSub = 1;
                            // What follows the call word must have at least two characters, unless
                            // the macro lookup already gave a path.
                            string subLine = actLine.Remove(0, pos + length);
                            subLine = subLine.Trim();
                            subLine = subLine.Trim(new char[] { ' ' });
                            if (subLine.Length < 2 && chPath.Length==0)
                            {
                                return;
                            }
                            string subStr = "";
                            string subDir = "";
                            char ch = ' ';
                            // The repeat count is read from the digits after the last L: "M98
                            // P1234 L3" gives 3. Without digits it stays 1.
                            int chpos = actLine.LastIndexOf("L");
                            if (chpos != -1)
                            {
                                for (int i = 0; i < actLine.Length - chpos; i++)
                                {
                                    if (subLine.Length <= i + 1 || 1 + i + chpos >= actLine.Length)
                                    {
                                        break;
                                    }
                                    ch = actLine[1 + i + chpos];
                                    if (ch < '0' || ch > '9')
                                    {
                                        break;
                                    }
                                    subStr = subStr + ch.ToString();
                                }
                            }


                            if (subStr.Length > 0)
                            {
                                noSub = Convert.ToInt32(subStr);
                            }
                            subStr = chPath;
                            // A name in angle brackets is a file path relative to the current
                            // file's folder. The current extension is added when the name has no
                            // dot within its last four characters. A name starting with a dot is
                            // resolved to a full path.
                            chpos = subLine.IndexOf("<");
                            if (chpos != -1)
                            {
                                try
                                {
                                    int startch = chpos;
                                    subStr = subLine.Substring(chpos + 1);
                                    chpos = subStr.IndexOf(">");
                                    if (chpos != -1)
                                    {
                                        subStr = subStr.Substring(0, chpos);
                                        subLine = subLine.Remove(startch, chpos + 1 + 1);
                                    }
                                    chpos = subStr.LastIndexOf("\\");
                                    if (chpos < 0)
                                    {
                                        subDir = "";
                                    }
                                    else
                                    {
                                        subDir = subStr.Substring(0, chpos + 1);
                                    }
                                    FileInfo file = new FileInfo(strFileName);
                                    string addBackSlash = "\\";
                                    if (file.DirectoryName.Length > 0)
                                    {
                                        if (file.DirectoryName[file.DirectoryName.Length - 1] == '\\')
                                        {
                                            addBackSlash = "";
                                        }
                                    }
                                    chpos = subStr.LastIndexOf(".");
                                    if (chpos == -1 || chpos < subStr.Length - 4)
                                    {
                                        subStr += file.Extension;
                                    }
                                    chpos = subStr.IndexOf(".");
                                    if (chpos == 0)
                                    {
                                        file = new System.IO.FileInfo(file.DirectoryName + addBackSlash + subStr);
                                        subStr = file.FullName;
                                    }
                                    else
                                    {
                                        subStr = file.DirectoryName + addBackSlash + subStr;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    DrawStatusMessage("Error in name of subprogram");
                                    VELRETOREventClass.EventSetMsgFromCSharpFire(11, 9, 902, "Error in name of subprogram: " + ex.Message);

                                    return;
                                }
                            }
                            // Otherwise the number comes from the P word.
                            chpos = subLine.IndexOf("P");
                            if (chpos != -1)
                            {
                                subLine = subLine.Substring(chpos, subLine.Length - chpos);
                            }

                            if (subLine.Length > 0)
                            {
                                ch = subLine[0];
                            }


                            if (subStr.Length > 0 || ch == 'P')
                            {
                                bool listsub = true;
                                if (subLine.Length > 1)
                                {
                                    ch = subLine[1];
                                }
                                if (subStr.Length <= 0)
                                {
                                    bool importask = false;
                                    Control parQ = null;
                                    // "P#n" takes the subprogram number from macro variable n of
                                    // the channel of the nearest form panel or form above this
                                    // control. A name found this way needs confirmation before it
                                    // is opened.
                                    if (subLine.Length > 1 && subLine[1] == '#')
                                    {
                                        subStr = "";
                                        try
                                        {
                                            for (int i = 2; i < subLine.Length; i++)
                                            {
                                                if (subLine.Length <= i)
                                                {
                                                    break;
                                                }
                                                ch = subLine[i];
                                                if (ch < '0' || ch > '9')
                                                {
                                                    break;
                                                }
                                                subStr = subStr + ch.ToString();
                                            }
                                            int iFinalValue = Convert.ToInt32(subStr);
                                            int iChIndex = this.CHindex;
                                            Control cParent = this.Parent;
                                            while (cParent != null)
                                            {
                                                if (cParent is VELRETORFormPanelBase)
                                                {
                                                    iChIndex = ((VELRETORFormPanelBase)cParent).ChannelIndex;
                                                    parQ = cParent;
                                                    break;
                                                }
                                                else if (cParent is VELRETORFormBase)
                                                {
                                                    iChIndex = ((VELRETORFormBase)cParent).ChannelIndex;
                                                    parQ = cParent;
                                                    break;
                                                }
                                                cParent = cParent.Parent;
                                            }

                                            if (Config.MainForm != null && !Config.MainForm.GetMacroVariableValue(iChIndex, iFinalValue, ref subStr))
                                            {
                                                subStr = "";
                                            }
                                            else
                                            {
                                                importask = true;
                                            }
                                        }
                                        catch
                                        {
                                            subStr = "";
                                        }
                                    }

                                    if (subStr.Length <= 0)
                                    {
                                        // A direct number takes up to 8 digits after P.
                                        for (int i = 0; i < 8; i++)
                                        {
                                            if (subLine.Length <= i + 1)
                                            {
                                                break;
                                            }
                                            ch = subLine[1 + i];
                                            if (ch < '0' || ch > '9')
                                            {
                                                break;
                                            }
                                            subStr = subStr + ch.ToString();
                                        }
                                    }
                                    if (subStr.Length > 0)
                                    {
                                        int noLenthFormat = 4;
                                        // Leading zeros are dropped and the number is padded to 4
                                        // digits, or 8 when it is longer: "P12" becomes "0012" and
                                        // then "O0012" plus the current extension in the current
                                        // folder.
                                        subStr = Convert.ToInt32(subStr).ToString();
                                        if (subStr.Length > 4)
                                        {
                                            noLenthFormat = 8;
                                        }
                                        for (int i = subStr.Length; i < noLenthFormat; i++)
                                        {
                                            subStr = "0" + subStr;
                                        }
                                        // Numbers starting with 8 or 9 are not opened unless
                                        // ListMD8 or ListMD9 allows it.
                                        if (subStr[0] == '8' && !this.ListMD8)
                                        {
                                            listsub = false;
                                        }

                                        if (subStr[0] == '9' && !this.ListMD9)
                                        {
                                            listsub = false;
                                        }

                                        subStr = "O" + subStr;
                                        FileInfo fi = new System.IO.FileInfo(this.strFileName);
                                        if (fi.DirectoryName.LastIndexOf("\\") != fi.DirectoryName.Length - 1)
                                        {
                                            subStr = "\\" + subStr;
                                        }
                                        subStr = fi.DirectoryName + subStr + fi.Extension;
                                        if (importask)
                                        {
                                            if (VELRETORMessageBox.Show(parQ, ResourceDirectory.ImportThisFileOpen + "\r\n" + subStr, ResourceDirectory.FileDialogOpen, VELRETORMessageBoxButtons.YesNo) == VELRETORDialogResult.No)
                                            {
                                                return;
                                            }
                                        }
                                    }
                                }
                                if (subStr.Length > 0)
                                {
                                    string currentfilename = this.strFileName;
                                    long charposition = 0;
                                    int subchr = 0;
                                    int bracketLevelSave = 0;

                                    // The caller's position is its absolute start offset, the
                                    // window start plus the lengths before the selected line,
                                    // together with the length of the call line.
                                    if (this.DNCmode)
                                    {
                                        charposition = this.lPosRead;
                                        bracketLevelSave = 0;
                                    }
                                    chpos = selectLine;
                                    for (int j = 0; j < chpos; j++)
                                    {
                                        charposition += this.Lines[j].iCharNumber;
                                    }
                                    subchr = this.Lines[chpos].iCharNumber;
                                    if (!listsub)
                                    {
                                        DrawStatusMessage(ResourceDirectory.FileDisableList);
                                        return;
                                    }
                                    else
                                    {
                                        this.iSearchStart = -1;
                                        // OpenText with bopen false returns false for a missing
                                        // file, which here shows "not found" without leaving the
                                        // current file.
                                        if (!this.OpenText(subStr, false, 0))
                                        {
                                            DrawStatusMessage(ResourceDirectory.ViewSearchFileNotfound);
                                        }
                                        else
                                        {
                                            // The caller entry keeps the file, row, offset and
                                            // repeat count, so LevelDownStep can restore them; the
                                            // level goes up by one.
                                            this.ProgramRepeat = noSub;
                                            OpenList openeItem = new OpenList();
                                            openeItem.fileName = currentfilename;
                                            openeItem.subDir = subDir;
                                            openeItem.rowNumber = chpos;
                                            openeItem.repeatNumber = this.iProgRepeatSave;
                                            openeItem.charNumber = (int)charposition;
                                            openeItem.charNumberCall = subchr;
                                            openeItem.bracketLevel = bracketLevelSave;
                                            iProgRepeatSave = noSub;
                                            if (this.openList == null)
                                            {
                                                this.openList = new List<OpenList>();
                                            }
                                            this.openList.Add(openeItem);
                                            this.ProgramLevel++;
                                            this.ProgramLevelMax = ProgramLevel;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Enter on a line without a call returns to the calling program.
                            LevelDownStep();
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reopens the last caller at its saved offset, restores its repeat count and selects the
        /// call line. Then it removes the entry and lowers the level; an empty stack becomes null.
        /// </summary>
        private void LevelDownStep()
        {
            if (this.openList != null)
            {
                if (this.openList.Count > 0)
                {
                    this.OpenText(this.openList[this.openList.Count - 1].fileName, true, this.openList[this.openList.Count - 1].charNumber);
                    this.ProgramRepeat = this.openList[this.openList.Count - 1].repeatNumber;
                    this.iProgRepeatSave = this.ProgramRepeat;
                    this.selectLine = this.openList[this.openList.Count - 1].rowNumber;
                    this.scrollLine = selectLine;
                    if (_changeLine != null)
                    {
                        _changeLine(selectLine, true);
                    }
                    this.SetLine(this.selectLine, true, this.openList[this.openList.Count - 1].charNumber, this.openList[this.openList.Count - 1].bracketLevel, 0);
                    this.openList.RemoveAt(this.openList.Count - 1);
                    if (this.openList.Count == 0)
                    {
                        this.openList = null;
                    }
                    if (this.ProgramLevel > 0)
                    {
                        this.ProgramLevel--;
                    }
                    this.ProgramLevelMax = this.ProgramLevel;
                }
            }
        }
        #endregion

        /// <summary>
        /// One step of kinetic scrolling every 100 ms: mousewheelY moves iStep toward 0 per tick,
        /// and the timer stops at 0 or at either end of the list.
        /// </summary>
        private void timer_Tick(object sender, System.EventArgs e)
        {
            if (this.mousewheelY != 0)
            {
                if (this.mousewheelY > 0)
                {
                    // In DNCmode each forward tick moves the window by its whole loaded length, as
                    // long as that stays inside the file.
                    if (this.DNCmode)
                    {
                        int charLength = 0;
                        for (int i = 0; i < this.Lines.Count; i++)
                        {
                            charLength += this.Lines[i].iCharNumber;
                        }
                        if (lPosRead + charLength < lFileLength)
                        {
                            this.ReadFileFromPos(lPosRead + charLength, 0);
                            this.mousewheelY -= iStep;
                            if (this.mousewheelY < 0)
                            {
                                this.mousewheelY = 0;
                            }
                        }
                        else
                        {
                            this.mousewheelY = 0;
                        }
                    }
                    else
                    {
                        // Outside DNCmode the bar moves by iStep rows; at the end it lands on the
                        // last page and stops.
                        if (this.vScrollBar.Value + iStep < this.vScrollBar.Maximum - this.vScrollBar.LargeChange + 1)
                        {
                            this.vScrollBar.Value += iStep;
                            this.mousewheelY -= iStep;
                            if (this.mousewheelY < 0)
                            {
                                this.mousewheelY = 0;
                            }
                        }
                        else
                        {
                            if (this.vScrollBar.Maximum != this.vScrollBar.Minimum && this.vScrollBar.Maximum - this.vScrollBar.LargeChange + 1 > vScrollBar.Minimum)
                            {
                                this.vScrollBar.Value = this.vScrollBar.Maximum - this.vScrollBar.LargeChange + 1;
                            }
                            this.mousewheelY = 0;
                            this.timer.Enabled = false;
                        }
                    }
                }
                else
                {
                    // Backward ticks in DNCmode reread 120 characters earlier with one line of
                    // preload, or from the start when closer than that.
                    if (this.DNCmode)
                    {
                        if (lPosRead > 0)
                        {
                            if (lPosRead > 120)
                            {
                                this.ReadFileFromPos(lPosRead - 120, 1);
                            }
                            else
                            {
                                this.ReadFileFromPos(0, 0);
                            }
                            this.mousewheelY += iStep;
                            if (this.mousewheelY > 0)
                            {
                                this.mousewheelY = 0;
                            }
                        }
                        else
                        {
                            this.mousewheelY = 0;
                        }
                    }
                    else
                    {
                        if (this.vScrollBar.Value - iStep > this.vScrollBar.Minimum)
                        {
                            this.vScrollBar.Value -= iStep;
                            this.mousewheelY += iStep;
                            if (this.mousewheelY > 0)
                            {
                                this.mousewheelY = 0;
                            }
                        }
                        else
                        {
                            this.vScrollBar.Value = this.vScrollBar.Minimum;
                            this.mousewheelY = 0;
                            this.timer.Enabled = false;
                        }
                    }
                }
            }
            else
            {
                this.timer.Enabled = false;
            }
        }

        /// <summary>
        /// Keyboard navigation. Image zoom keys come first, and combinations with Alt or Shift skip
        /// navigation. In DNCmode moves reread the window, otherwise scrollLine changes. When
        /// search is off, user moves turn auto scroll off.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (KeyDownforBmp(e))
            {
                return;
            }
            if (!e.Alt && !e.Shift)
            {
                int listcount = 0;
                if (this.Lines != null)
                {
                    listcount = this.Lines.Count;
                }
                switch (e.KeyCode)
                {
                    // Enter follows a subprogram call, Backspace returns from one in search mode,
                    // and Pause toggles auto scroll when search is off.
                    case Keys.Return:
                        this.ClearSearchStatus();
                        this.EnterPressed();
                        break;
                    case Keys.Back:
                        if (this.bSearchEnable)
                        {
                            this.LevelDownStep();
                        }
                        break;
                    case Keys.Pause:
                        if (!this.bSearchEnable)
                        {
                            this.ScrollAutoEnabled = !this.ScrollAutoEnabled;
                        }
                        break;
                    case Keys.Up:
                        // In DNCmode Up rereads one line above the window; at the file start it
                        // moves inside the window instead.
                        if (this.DNCmode)
                        {
                            if (this.lPosRead > 0)
                            {
                                this.ClearSearchStatus();
                                if (!this.bSearchEnable)
                                {
                                    this.ScrollAutoEnabled = false;
                                }
                                this.ReadFileFromPos(this.lPosRead, 1);
                            }
                            else
                            {
                                if (this.scrollLine > 0)
                                {
                                    this.ClearSearchStatus();
                                    if (!this.bSearchEnable)
                                    {
                                        this.ScrollAutoEnabled = false;
                                    }
                                    this.scrollLine--;
                                    if (!this.ScrollAuto(false))
                                    {
                                        this.InvalidateAll();
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (this.scrollLine > 0)
                            {
                                this.ClearSearchStatus();
                                if (!this.bSearchEnable)
                                {
                                    this.ScrollAutoEnabled = false;
                                }
                                // When selection does not follow, scrollLine may be below the last
                                // page; it is pulled back first so the first Up press moves the
                                // view.
                                if (!bScrollSelectline)
                                {
                                    if (this.scrollLine > listcount - this.lineNumber / viewRatio)
                                    {
                                        this.scrollLine = listcount - this.lineNumber / viewRatio;
                                    }
                                }

                                this.scrollLine--;
                                if (!this.ScrollAuto(false))
                                {
                                    this.InvalidateAll();
                                }
                            }
                        }
                        break;
                    case Keys.Down:
                        // In DNCmode Down advances the window by its first line, as long as the
                        // rows on screen do not already reach the end of the file.
                        if (this.DNCmode)
                        {
                            this.ClearSearchStatus();
                            if (!this.bSearchEnable)
                            {
                                this.ScrollAutoEnabled = false;
                            }
                            int visibleLines = this.lineNumber;
                            if (this.bPlusLine && this.lineNumber > 0)
                            {
                                visibleLines--;
                            }
                            int charLength = 0;
                            for (int i = 0; i < this.Lines.Count; i++)
                            {
                                if (i >= visibleLines - 1)
                                {
                                    break;
                                }
                                charLength += this.Lines[i].iCharNumber;
                            }
                            if (lPosRead + charLength < lFileLength)
                            {
                                this.ReadFileFromPos(this.lPosRead + this.Lines[0].iCharNumber, 0);
                            }
                        }
                        else
                        {
                            if (this.scrollLine < listcount - 1)
                            {
                                this.ClearSearchStatus();
                                if (!this.bSearchEnable)
                                {
                                    this.ScrollAutoEnabled = false;
                                }
                                // When selection does not follow, scrollLine is raised to the
                                // margin first so the first Down press moves the view.
                                if (!bScrollSelectline)
                                {
                                    if (this.scrollLine < this.lineNumber / viewRatio)
                                    {
                                        this.scrollLine = this.lineNumber / viewRatio;
                                    }
                                }
                                this.scrollLine++;
                                if (!this.ScrollAuto(false))
                                {
                                    this.InvalidateAll();
                                }
                            }
                        }
                        break;
                    // Left and Right move 10 pixels. The right end is Maximum - 9, the highest
                    // value for the default LargeChange of 10.
                    case Keys.Left:
                        if (this.hScrollBar != null)
                        {
                            if (this.hScrollBar.Value > 0)
                            {
                                this.bsetlineH = true;
                                if (this.hScrollBar.Value > 10)
                                {
                                    this.hScrollBar.Value -= 10;
                                }
                                else
                                {
                                    this.hScrollBar.Value = 0;
                                }
                                this.bsetlineH = false;
                            }
                        }
                        break;
                    case Keys.Right:
                        if (this.hScrollBar != null)
                        {
                            if (this.hScrollBar.Value < this.hScrollBar.Maximum - 9)
                            {
                                this.bsetlineH = true;
                                if (this.hScrollBar.Value < this.hScrollBar.Maximum - 10)
                                {
                                    this.hScrollBar.Value += 10;
                                }
                                else
                                {
                                    this.hScrollBar.Value = this.hScrollBar.Maximum - 9;
                                }
                                this.bsetlineH = false;
                            }
                        }
                        break;
                    // Page Down moves by one screen less one row, so the old last row stays
                    // visible. In DNCmode the window advances by the lengths of those rows.
                    case Keys.Next:
                        if (!e.Control)
                        {
                            if (this.DNCmode)
                            {
                                int visibleLines = this.lineNumber;
                                if (this.bPlusLine && this.lineNumber > 0)
                                {
                                    visibleLines--;
                                }
                                int charLength = 0;
                                for (int i = 0; i < this.Lines.Count; i++)
                                {
                                    if (i >= visibleLines - 1)
                                    {
                                        break;
                                    }
                                    charLength += this.Lines[i].iCharNumber;
                                }
                                if (lPosRead + charLength < lFileLength)
                                {
                                    this.ClearSearchStatus();
                                    if (!this.bSearchEnable)
                                    {
                                        this.ScrollAutoEnabled = false;
                                    }
                                    this.ReadFileFromPos(this.lPosRead + charLength, 0);
                                }
                            }
                            else
                            {
                                if (scrollLine != listcount - 1)
                                {
                                    this.ClearSearchStatus();
                                    if (!this.bSearchEnable)
                                    {
                                        this.ScrollAutoEnabled = false;
                                    }
                                    int visibleLines = this.lineNumber;
                                    if (this.bPlusLine && this.lineNumber > 0)
                                    {
                                        visibleLines--;
                                    }
                                    if (this.scrollLine + visibleLines - 1 < listcount - 1)
                                    {
                                        this.scrollLine = this.scrollLine + visibleLines - 1;
                                    }
                                    else
                                    {
                                        this.scrollLine = listcount - 1;
                                    }
                                    if (!this.ScrollAuto(false))
                                    {
                                        this.InvalidateAll();
                                    }
                                }
                            }

                        }
                        break;
                    // Page Up in DNCmode rereads at the window start with a screenful of preload
                    // above it; otherwise it moves up by one screen less one row.
                    case Keys.Prior:
                        if (!e.Control)
                        {
                            if (this.DNCmode)
                            {
                                if (this.lPosRead > 0)
                                {
                                    int visibleLines = this.lineNumber;
                                    if (this.bPlusLine && this.lineNumber > 0)
                                    {
                                        visibleLines--;
                                    }
                                    this.ClearSearchStatus();
                                    if (!this.bSearchEnable)
                                    {
                                        this.ScrollAutoEnabled = false;
                                    }
                                    this.ReadFileFromPos(this.lPosRead, visibleLines);
                                }
                            }
                            else
                            {
                                if (this.scrollLine != 0)
                                {
                                    this.ClearSearchStatus();
                                    if (!this.bSearchEnable)
                                    {
                                        this.ScrollAutoEnabled = false;
                                    }
                                    int visibleLines = this.lineNumber;
                                    if (this.bPlusLine && this.lineNumber > 0)
                                    {
                                        visibleLines--;
                                    }
                                    if (this.scrollLine - visibleLines + 1 > 0)
                                    {
                                        this.scrollLine = this.scrollLine - visibleLines + 1;
                                    }
                                    else
                                    {
                                        this.scrollLine = 0;
                                    }
                                    if (!this.ScrollAuto(false))
                                    {
                                        this.InvalidateAll();
                                    }
                                }
                            }
                        }
                        break;
                    // Ctrl+Home goes to the first line or file offset 0; Home alone goes to the
                    // left edge.
                    case Keys.Home:
                        if (e.Control)
                        {
                            if (this.DNCmode)
                            {
                                if (this.lPosRead != 0)
                                {
                                    this.ClearSearchStatus();
                                    if (!this.bSearchEnable)
                                    {
                                        this.ScrollAutoEnabled = false;
                                    }
                                    this.ReadFileFromPos(0, 0);
                                }
                            }
                            else
                            {
                                if (listcount > 0 && this.scrollLine != 0)
                                {
                                    this.ClearSearchStatus();
                                    if (!this.bSearchEnable)
                                    {
                                        this.ScrollAutoEnabled = false;
                                    }
                                    this.scrollLine = 0;
                                    if (!this.ScrollAuto(false))
                                    {
                                        this.InvalidateAll();
                                    }
                                }
                            }

                        }
                        else
                        {
                            this.bsetlineH = true;
                            if (hScrollBar != null)
                            {
                                this.hScrollBar.Value = 0;
                            }
                            this.bsetlineH = false;
                        }
                        break;
                    // Ctrl+End goes to the last line, or in DNCmode reads at the file end with a
                    // screenful of preload; End alone goes to the right edge.
                    case Keys.End:
                        if (e.Control)
                        {

                            if (this.DNCmode)
                            {
                                int visibleLines = this.lineNumber;
                                if (this.bPlusLine && this.lineNumber > 0)
                                {
                                    visibleLines--;
                                }
                                int charLength = 0;
                                for (int i = 0; i < this.Lines.Count; i++)
                                {
                                    if (i >= visibleLines)
                                    {
                                        break;
                                    }
                                    charLength += this.Lines[i].iCharNumber;
                                }
                                if (lPosRead + charLength < lFileLength)
                                {
                                    this.ClearSearchStatus();
                                    if (!this.bSearchEnable)
                                    {
                                        this.ScrollAutoEnabled = false;
                                    }
                                    this.ReadFileFromPos(lFileLength, visibleLines);
                                }
                            }
                            else
                            {
                                if (listcount > 0 && this.scrollLine != listcount - 1)
                                {
                                    this.ClearSearchStatus();
                                    if (!this.bSearchEnable)
                                    {
                                        this.ScrollAutoEnabled = false;
                                    }
                                    this.scrollLine = listcount - 1;
                                    if (!this.ScrollAuto(false))
                                    {
                                        this.InvalidateAll();
                                    }
                                }
                            }
                        }
                        else
                        {
                            this.bsetlineH = true;
                            if (hScrollBar != null)
                            {
                                this.hScrollBar.Value = this.hScrollBar.Maximum - 9;
                            }
                            this.bsetlineH = false;
                        }
                        break;
                }
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Zoom keys and Enter for a shown image
        /// </summary>
        /// <returns>true - key handled for the image, false - not handled</returns>

        private bool KeyDownforBmp(KeyEventArgs e)
        {
            // Image keys: + and * zoom in by 1.2, - and / zoom out, with the pan scaled by the
            // same factor so the view centre stays. Enter sets the zoom. It returns true when the
            // key was used.
            if (bBmp)
            {
                if (e.KeyCode == Keys.Add || e.KeyCode == Keys.Multiply)
                {
                    this.fScore *= 1.2f;
                    this.ofsX = Convert.ToInt32(ofsX * 1.2f);
                    this.ofsY = Convert.ToInt32(ofsY * 1.2f);
                    this.InvalidateAll();
                    return true;
                }
                if (e.KeyCode == Keys.Subtract || e.KeyCode == Keys.Divide)
                {
                    this.fScore /= 1.2f;
                    this.ofsX = Convert.ToInt32(ofsX / 1.2f);
                    this.ofsY = Convert.ToInt32(ofsY / 1.2f);
                    this.InvalidateAll();
                    return true;
                }
                // A number in the search box is a percentage of the original size: 200 with fRatio
                // 0.5 gives fScore 200 / 100 / 0.5 = 4, and 4 * 0.5 = 2 shows 200 %. Without a
                // number, Ctrl+Enter shows 100 % and Enter fits the window.
                if (e.KeyCode == Keys.Return)
                {
                    if (this.textSearch.Text.Length > 0)
                    {
                        try
                        {
                            int percent = Convert.ToInt32(textSearch.Text);
                            fScore = percent / 100f / fRatio;
                            this.ofsX = 0;
                            this.ofsY = 0;
                            InvalidateAll();
                            return true;
                        }
                        catch { ;}
                    }
                    if (e.Control)
                    {
                        this.fScore = 1 / fRatio;
                    }
                    else
                    {
                        this.fScore = 1;
                    }
                    dsaverot = 0;
                    this.ofsX = 0;
                    this.ofsY = 0;
                    this.InvalidateAll();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Touch drag. type below 1 starts a gesture and stores the scroll positions. Later calls
        /// pan an image, or scroll the text relative to those positions by the total movement.
        /// Moves that start on the button panel are ignored.
        /// </summary>
        public override void MultiTouchMove(Control control, byte type, int movex, int movey)
        {
            try
            {
                if (type < 1)
                {
                    this.moveSumY = 0;
                    if (vScrollBar != null)
                    {
                        this.saveVValue = this.vScrollBar.Value;
                    }
                    else
                    {
                        this.saveVValue = 0;
                    }
                    this.moveSumX = 0;
                    if (hScrollBar != null)
                    {
                        this.saveHValue = this.hScrollBar.Value;
                    }
                    else
                    {
                        this.saveHValue = 0;
                    }
                    return;
                }
                else
                {
                    if (dataButtons != null)
                    {
                        if (control == dataButtons)
                        {
                            return;
                        }
                    }
                    if (movex != 0 || movey != 0)
                    {
                        if (bBmp)
                        {
                            this.ScrollBmp(movex, movey);
                        }
                        else
                        {
                            this.moveSumX += movex;
                            this.moveSumY += movey;
                            // Once the finger has moved more than one row outside DNCmode, oldLine
                            // is cleared so that lifting the finger does not select a line.
                            if (this.oldLine > -1 && Math.Abs(moveSumY) > this.lineHeight)
                            {
                                if (!DNCmode)
                                {
                                    this.oldLine = -1;
                                }
                            }
                            if (this.vScrollBar != null)
                            {
                                if (lineHeight != 0)
                                {
                                    // Vertical text scrolling uses whole rows: with 20-pixel rows
                                    // a 65-pixel drag moves 3 rows. In DNCmode vertical touch
                                    // scrolling is turned off here.
                                    int vr = this.moveSumY / this.lineHeight;
                                    if (DNCmode)
                                    {
                                        vr = 0;
                                    }
                                    int scr = this.saveVValue - vr;
                                    // The target is limited to the reachable range; a bar with
                                    // Maximum 0 is limited to 0.
                                    if (vScrollBar.Maximum > 0)
                                    {
                                        if (scr > vScrollBar.Maximum - vScrollBar.LargeChange + 1)
                                        {
                                            scr = this.vScrollBar.Maximum - this.vScrollBar.LargeChange + 1;
                                        }
                                    }
                                    else
                                    {
                                        if (scr > vScrollBar.Maximum)
                                        {
                                            scr = this.vScrollBar.Maximum;
                                        }
                                    }
                                    if (scr < vScrollBar.Minimum)
                                    {
                                        scr = vScrollBar.Minimum;
                                    }
                                    if (scr != this.vScrollBar.Value && !DNCmode)
                                    {
                                        this.vScrollBar.Value = scr;
                                    }
                                }
                            }
                            if (this.hScrollBar != null)
                            {
                                int scr = this.saveHValue - moveSumX;
                                if (hScrollBar.Maximum > 0)
                                {
                                    if (scr > hScrollBar.Maximum - hScrollBar.LargeChange + 1)
                                    {
                                        scr = hScrollBar.Maximum - hScrollBar.LargeChange + 1;
                                    }
                                }
                                else
                                {
                                    if (scr > hScrollBar.Maximum)
                                    {
                                        scr = hScrollBar.Maximum;
                                    }
                                }
                                if (scr < hScrollBar.Minimum)
                                {
                                    scr = hScrollBar.Minimum;
                                }
                                if (scr != this.hScrollBar.Value)
                                {
                                    this.hScrollBar.Value = scr;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, "viewer multitouch: " + ex.Message);
            }
            base.MultiTouchMove(control, type, movex, movey);
        }

        /// <summary>
        /// Pinch zoom. Zoom is cut to two decimals, so 1.237 becomes 1.23. For an image the scale
        /// changes around the pinch centre, and movement of the centre between calls pans the
        /// image.
        /// </summary>
        public override void MultiTouchZoom(Control control, double zoom, int centerX, int centerY, bool lastzoom)
        {
            if (bfirstzoom)
            {
                bfirstzoom = false;
                saveZCenterX = centerX;
                saveZCenterY = centerY;
            }
            else
            {
                if (lastzoom)
                {
                    bfirstzoom = true;
                }
            }
            if (zoom != 1)
            {
                zoom = (int)(zoom * 100) / 100d;
            }
            int cenXDiff = centerX - saveZCenterX;
            int cenYDiff = centerY - saveZCenterY;
            saveZCenterX = centerX;
            saveZCenterY = centerY;
            if (bBmp)
            {
                bool invalidate = false;
                if (zoom != 1)
                {
                    invalidate = true;
                    if (zoom > 1)
                    {
                        // Zooming in multiplies scale and offset by the factor, adds the change of
                        // the centring position, and moves the image so the point under the
                        // fingers stays put.
                        float imScore = (float)zoom;
                        float scorediff = imScore - 1;
                        fScore *= imScore;
                        ofsX *= imScore;
                        ofsY *= imScore;
                        ofsX += (Width - im.Width * fScore * fRatio / imScore) / 2 - (Width - im.Width * fScore * fRatio) / 2;
                        ofsY += (Height - iStatusHeight - im.Height * fScore * fRatio / imScore) / 2 - (Height - iStatusHeight - im.Height * fScore * fRatio) / 2;
                        ofsX += (oldx - centerX) * (scorediff) + cenXDiff;
                        ofsY += (oldy - centerY) * (scorediff) + cenYDiff;
                    }
                    else
                    {
                        // Zooming out is the same with the inverse factor.
                        float imScore = 1 / (float)zoom;
                        float scorediff = imScore - 1;
                        fScore /= imScore;
                        ofsX /= imScore;
                        ofsY /= imScore;
                        ofsX += (Width - im.Width * fScore * fRatio * imScore) / 2 - (Width - im.Width * fScore * fRatio) / 2;
                        ofsY += (Height - iStatusHeight - im.Height * fScore * fRatio * imScore) / 2 - (Height - iStatusHeight - im.Height * fScore * fRatio) / 2;
                        ofsX -= (oldx - centerX) * (scorediff) / imScore + cenXDiff;
                        ofsY -= (oldy - centerY) * (scorediff) / imScore + cenYDiff;
                    }
                }
                else
                {
                    invalidate = cenXDiff != 0 || cenYDiff != 0;
                    ofsX += cenXDiff;
                    ofsY += cenYDiff;
                }
                if (invalidate)
                {
                    this.InvalidateAll();
                    this.Refresh();
                }
            }
            base.MultiTouchZoom(control, zoom, centerX, centerY, lastzoom);
        }

        /// <summary>
        /// Adds each rotation step to dsaverot and redraws; NaN or zero steps are ignored.
        /// </summary>
        public override void MultiTouchRotate(Control control, double drot, double drotdif, int centerX, int centerY)
        {
            if (!drotdif.Equals(Double.NaN) && drotdif != 0)
            {
                this.dsaverot += drotdif;
                this.InvalidateAll();
                this.Refresh();
            }
            base.MultiTouchRotate(control, drot, drotdif, centerX, centerY);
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
        /// Primary pointer press: records the row under the pointer and, unless a data button is
        /// being pressed, starts a drag. Text keeps the pressed absolute line as the drag anchor;
        /// an image moves the stored press point here.
        /// </summary>
        protected override void OnPointerDown(PointerEventArgs eventData)
        {
            try
            {
                if (eventData.IsPointerPrimary)
                {
                    Point p = this.PointToClient(eventData.Location);
                    if (!bBmp)
                    {
                        if (lineHeight != 0)
                        {
                            this.line = (p.Y - iUStatusHeight) / lineHeight;
                        }
                        else
                        {
                            this.line = -1;
                        }
                    }
                    if (!this.bButtonsShow || this.dataButtons == null || !this.dataButtons.GetIsMouseDown)
                    {
                        this.bDown = true;
                        if (bBmp)       // rectangle zoom
                        {
                            this.eSave2 = null;
                            if (this.eSave != null)
                            {
                                this.eSave = new MouseEventArgs(this.eSave.Button, this.eSave.Clicks, p.X, p.Y, this.eSave.Delta);
                            }
                        }
                        else
                        {
                            this.oldLine = this.line + this.scrollVValue;
                            this.lastScrollLine = this.oldLine;
                        }
                    }

                }
            }
            catch
            {

            }
            base.OnPointerDown(eventData);
        }

        /// <summary>
        /// Primary pointer release. A tap selects the line only if it lands on the line that was
        /// pressed. In DNCmode the selected offset is computed, and a tap on the partial last row
        /// scrolls it into full view.
        /// </summary>
        protected override void OnPointerUp(PointerEventArgs eventData)
        {
            try
            {
                if (eventData.IsPointerPrimary)
                {
                    this.bDown = false;
                    Point p = this.PointToClient(eventData.Location);
                    if (!bBmp)
                    {
                        if (lineHeight != 0)
                        {
                            this.line = (p.Y - iUStatusHeight) / lineHeight;
                        }
                        else
                        {
                            this.line = -1;
                        }
                    }
                    if (!this.Focused && this.Enabled && textSearch != null)
                    {
                        if (!textSearch.Focused)
                        {
                            this.Focus();
                        }
                    }
                    if (mousewheelY == 0 && bScrollSelectline)
                    {
                        if (this.line > -1 && this.line < this.Lines.Count)
                        {
                            if (this.selectLine != this.line + this.scrollVValue)
                            {
                                this.iSearchStart = -1;
                                this.scrollLine = this.line + this.scrollVValue;
                                // oldLine equal to scrollLine means no drag took place between
                                // press and release.
                                if (this.oldLine == this.scrollLine)
                                {
                                    this.selectLine = this.scrollLine;
                                }
                                if (bSearchEnable && strMessage.Length > 0)
                                {
                                    strMessage = "";
                                }
                                if (this.DNCmode)
                                {
                                    lPosSelect = lPosRead;
                                    for (int i = 0; i < selectLine; i++)
                                    {
                                        lPosSelect += Lines[i].iCharNumber;
                                    }
                                    // In DNCmode the window moves forward one row for a tap on the
                                    // partial last row, so the selected index is moved one row up
                                    // to keep the same file offset.
                                    if (bPlusLine)
                                    {
                                        if (line >= lineNumber - 1 && scrollLine > 0)
                                        {
                                            scrollLine--;
                                            selectLine = scrollLine;
                                        }
                                    }
                                }
                                if (_changeLine != null)
                                {
                                    _changeLine(selectLine, true);
                                }
                                // A tap on the partial last row scrolls by line - (lineNumber -
                                // 2): with 17 rows, a tap on row 16 scrolls one row.
                                if (bPlusLine)
                                {
                                    if (line >= lineNumber - 1)
                                    {
                                        if (ScrollMove(line - (lineNumber - 2)))
                                        {
                                            scrollLine = selectLine;
                                        }
                                    }
                                }
                                clickLine = scrollLine;
                                this.InvalidateAll();
                            }
                        }
                    }
                    else if (mousewheelY == 0 && !bScrollSelectline)
                    {
                        if (this.line > -1 && this.line < this.Lines.Count)
                        {
                            this.clickLine = line + this.scrollVValue;
                        }
                        else
                        {
                            this.clickLine = -1;
                            if (this.line >= this.Lines.Count)
                            {
                                this.clickLine = this.Lines.Count - 1;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            base.OnPointerUp(eventData);
        }

        /// <summary>
        /// Primary pointer move: pans an image from the stored point, or scrolls text while the
        /// pointer is down. Over the status strip the row is set to -1.
        /// </summary>
        protected override void OnPointerMove(PointerEventArgs eventData)
        {
            Point p = this.PointToClient(eventData.Location);
            if (eventData.IsPointerPrimary)
            {
                if (bBmp)
                {
                    if (eSave != null && (!(eSave.Equals(p))))
                    {
                        ScrollBmp(p.X - eSave.X, p.Y - eSave.Y);
                        this.eSave = new MouseEventArgs(eSave.Button, eSave.Clicks, p.X, p.Y, eSave.Delta);
                    }
                }
                else
                {
                    if (lineHeight != 0)
                    {
                        this.line = (p.Y - iUStatusHeight) / lineHeight;
                    }
                    else
                    {
                        this.line = -1;
                    }
                    if (this.bDown == true && !this.bMouseToResize && lastScrollLine != this.line + this.scrollVValue)
                    {
                        if (oldLine > -1 && line > -1)
                        {
                            // DNCmode scrolls by the change since the last step because the window
                            // is reloaded. Otherwise it scrolls relative to the anchor oldLine,
                            // which ScrollMove keeps in step.
                            if (DNCmode && !bBmp)
                            {
                                ScrollMove(lastScrollLine - (this.line + this.scrollVValue));
                                lastScrollLine = this.line + this.scrollVValue;
                            }
                            else
                            {
                                ScrollMove(oldLine - (this.line + this.scrollVValue));
                            }
                        }
                    }
                    else
                    {
                        if (p.Y >= base.Height - this.iStatusHeight)
                        {
                            this.line = -1;
                        }
                    }
                }
            }
            base.OnPointerMove(eventData);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            InvalidateAll();
            base.OnEnabledChanged(e);
        }

        /// <summary>
        /// Worker threads may only start with a handle, so a read requested before this point is
        /// started now.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            this.bCreate = true;
            if (this.bFirstRun)
            {
                this.bFirstRun = false;
                if (this.tView != null && (this.tView.ThreadState & ThreadState.Unstarted) != 0)
                {
                    this.tView.Start();
                }
            }
            base.OnHandleCreated(e);
        }

        /// <summary>
        /// The workers are told to stop and then aborted before the buffers, brushes, controls and
        /// streams they may still use are released. The callback delegates are cleared so late
        /// results find nothing to call.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (this.viewClass != null)
            {
                this.viewClass.WorkBreak = true;
            }
            if(this.searchClass!=null)
            {
                searchClass.WorkBreak = true;
            }
            if (this.tView != null && viewClass != null && viewClass.WorkRun)
            {
                this.tView.Abort();
            }
            if (this.tSearch != null)
            {
                this.tSearch.Abort();
            }
            if (this.tSearchNr != null)
            {
                this.tSearchNr.Abort();
            }
            if (this.bitmapBuffer != null)
            {
                this.bitmapBuffer.Dispose();
            }
            this.bitmapBuffer = null;
            if (this.graphicsBuffer != null)
            {
                this.graphicsBuffer.Dispose();
            }
            this.graphicsBuffer = null;
            if (this.openList != null)
            {
                this.openList.Clear();
            }
            this.openList = null;
            if (this.Lines != null)
            {
                this.Lines.Clear();
            }
            this.Lines = null;
            this.eSave = null;
            this.eSave2 = null;
            this.SearchReady = null;
            this.SearchNrReady = null;
            this.ReadReady = null;
            this.ReadNextScroll = null;
            this.SetErrorMess = null;
            if (this.timer != null)
            {
                this.timer.Dispose();
            }
            this.timer = null;
            if (this.textSearch != null)
            {
                this.textSearch.Dispose();
            }
            this.textSearch = null;
            if (this.buttonNext != null)
            {
                this.buttonNext.Dispose();
            }
            this.buttonNext = null;
            if (this.buttonPrev != null)
            {
                this.buttonPrev.Dispose();
            }
            this.buttonPrev = null;
            if (this.sf != null)
            {
                this.sf.Dispose();
            }
            this.sf = null;
            this.drawFont.Dispose();
            this.drawFont = null;
            this.textBrush.Dispose();
            this.textBrush = null;
            this.whiteBrush.Dispose();
            this.whiteBrush = null;
            this.selectBrush.Dispose();
            this.selectBrush = null;
            this.selectInBrush.Dispose();
            this.selectInBrush = null;
            this.stopBrush.Dispose();
            this.stopBrush = null;
            this.commentBrush.Dispose();
            this.commentBrush = null;
            this.commentSelBrush.Dispose();
            this.commentSelBrush = null;
            this.controlBrush.Dispose();
            this.controlBrush = null;
            if (this.vScrollBar != null)
            {
                this.vScrollBar.Dispose();
            }
            this.vScrollBar = null;
            if (this.hScrollBar != null)
            {
                this.hScrollBar.Dispose();
            }
            this.hScrollBar = null;
            if (this.im != null)
            {
                this.im.Dispose();
            }
            this.im = null;
            this.bmpTimer = null;
            if (this.readStream != null)
            {
                this.readStream.Close();
                this.readStream = null;
            }
            if (this.fStream != null)
            {
                this.fStream.Close();
                this.fStream = null;
            }
            base.OnHandleDestroyed(e);
            GC.Collect();
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
        }

        /// <summary>
        /// Mouse click with the same selection rules as OnPointerUp. A click selects the line only
        /// when the view did not scroll during the press and the release is on the pressed line.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            try
            {
                if (!this.Focused && this.Enabled && textSearch != null)
                {
                    if (!textSearch.Focused)
                    {
                        this.Focus();
                    }
                }
                if (mousewheelY == 0 && this.bScrollSelectline)
                {
                    if (this.line > -1 && this.line < this.Lines.Count)
                    {
                        if (this.selectLine != this.line + this.scrollVValue)
                        {
                            this.iSearchStart = -1;
                            this.scrollLine = this.line + this.scrollVValue;
                            // saveVValue holds the scroll position at press time, so a difference
                            // means the press was a drag.
                            if (this.saveVValue != this.scrollVValue)
                            {
                                this.oldLine = -1;
                            }
                            if (this.oldLine == this.scrollLine && this.scrollLine > -1)
                            {
                                this.selectLine = this.scrollLine;
                            }
                            if (bSearchEnable && this.strMessage.Length > 0)
                            {
                                strMessage = "";
                            }
                            if (this.DNCmode)
                            {
                                this.lPosSelect = this.lPosRead;
                                for (int i = 0; i < this.selectLine; i++)
                                {
                                    this.lPosSelect += this.Lines[i].iCharNumber;
                                }
                                if (bPlusLine)
                                {
                                    if (line >= lineNumber - 1)
                                    {
                                        if (scrollLine > 0)
                                        {
                                            scrollLine--;
                                            selectLine = scrollLine;
                                        }
                                    }
                                }
                            }
                            if (this._changeLine != null)
                            {
                                _changeLine(selectLine, true);
                            }
                            if (bPlusLine)
                            {
                                if (line >= lineNumber - 1)
                                {
                                    if (ScrollMove(line - (lineNumber - 2)))
                                    {
                                        scrollLine = selectLine;
                                    }
                                }
                            }
                            this.clickLine = this.scrollLine;
                            this.InvalidateAll();
                        }
                    }
                }
                else if (mousewheelY == 0 && !bScrollSelectline)
                {
                    if (this.line > -1 && this.line < this.Lines.Count)
                    {
                        this.clickLine = this.line + this.scrollVValue;
                    }
                    else
                    {
                        this.clickLine = -1;
                        if (this.line >= this.Lines.Count)
                        {
                            this.clickLine = this.Lines.Count - 1;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Config.Debug.Write("ViewClass Onclick error: " + this.selectLine + "/" + this.scrollLine + "/" + this.oldLine + " " + ex.Message);
            }
            base.OnClick(e);
        }

        /// <summary>
        /// Double-click follows a subprogram call like Enter. On an image it first clears any
        /// rotation; otherwise it centres the image and shows it fitted to the window, or at 100 %
        /// for a button other than the left.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            this.EnterPressed();
            if (dsaverot != 0)
            {
                this.dsaverot = 0;
                if (bBmp)
                {
                    this.InvalidateAll();
                }
            }
            else if (bBmp)
            {
                this.ofsX = 0;
                this.ofsY = 0;
                if (e != null && e is System.Windows.Forms.MouseEventArgs && ((System.Windows.Forms.MouseEventArgs)e).Button != System.Windows.Forms.MouseButtons.Left)
                {
                    this.fScore = 1 / fRatio;
                }
                else
                {
                    this.fScore = 1;
                }
                this.InvalidateAll();
            }
            base.OnDoubleClick(e);
        }

        /// <summary>
        /// Mouse release. On an image, a right-button rectangle zooms, and afterwards the pan
        /// limits are applied. On text, a fast vertical flick starts kinetic scrolling and a
        /// sideways drag scrolls horizontally.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            this.bDown = false;
            if (bBmp)
            {
                if (e.Button == MouseButtons.Right && this.eSave != null && this.eSave2 != null)
                {
                    // zoom in rectangle
                    int wMove = (eSave.X + eSave2.X) / 2;
                    int hMove = (eSave.Y + eSave2.Y) / 2;
                    int minDif = 5;
                    int xmax = this.eSave.X;
                    int xmin = this.eSave2.X;
                    if (this.eSave.X < this.eSave2.X)
                    {
                        xmax = eSave2.X;
                        xmin = eSave.X;
                    }
                    int ymax = this.eSave.Y;
                    int ymin = this.eSave2.Y;
                    if (this.eSave.Y < this.eSave2.Y)
                    {
                        ymax = this.eSave2.Y;
                        ymin = this.eSave.Y;
                    }
                    double w = this.ClientSize.Width;
                    if (xmax > xmin)
                    {
                        w = (double)this.ClientSize.Width / (xmax - xmin);
                    }
                    int cheight = this.ClientSize.Height - this.iUStatusHeight - this.iStatusHeight;
                    double h = cheight;
                    if (ymax > ymin)
                    {
                        h = (double)(this.ClientSize.Height - this.iUStatusHeight - this.iStatusHeight) / (ymax - ymin);
                    }
                    float ofscore = (float)Math.Min(w, h);
                    if (Math.Abs(this.eSave.X - this.eSave2.X) > minDif || Math.Abs(this.eSave.Y - this.eSave2.Y) > minDif)
                    {
                        if (ofscore > 1)
                        {
                            this.fScore *= ofscore;
                            this.ofsX *= ofscore;
                            this.ofsY *= ofscore;
                            this.ofsX += im.Width * this.fScore * fRatio * (1 - 1 / ofscore) / 2;
                            this.ofsY += im.Height * this.fScore * fRatio * (1 - 1 / ofscore) / 2;
                            this.ofsX += (this.oldx - wMove) * (ofscore - 1) + (this.ClientSize.Width / 2 - wMove);
                            this.ofsY += (this.oldy - hMove) * (ofscore - 1) + (cheight / 2 - hMove);
                        }
                        else
                        {
                            this.fScore /= 1.2f;
                            this.ofsX /= 1.2f;
                            this.ofsY /= 1.2f;
                            this.ofsX -= im.Width * this.fScore * this.fRatio * 0.2f / 2;
                            this.ofsY -= im.Height * this.fScore * this.fRatio * 0.2f / 2;
                            this.ofsX -= (this.oldx - wMove) * 0.2f / 1.2f - (this.ClientSize.Width / 2 - wMove);
                            this.ofsY -= (this.oldy - hMove) * 0.2f / 1.2f - (cheight / 2 - hMove);
                        }
                    }
                    this.InvalidateAll();
                }
                this.eSave = null;
                this.eSave2 = null;
                ScrollBmp(0, 0);
            }
            if (!this.MouseEventFromTouch && eSave != null && !bMouseToResize)
            {
                micTimer.Stop();
                int difx = eSave.X - e.X;
                int dify = eSave.Y - e.Y;
                // The flick speed is the vertical distance over the squared press duration. Above
                // 6 it sets iStep, and mousewheelY becomes ten steps in the drag direction, so the
                // timer scrolls for ten ticks.
                double td = dify * 10000000000 / (micTimer.Duration() * micTimer.Duration());
                if (Math.Abs(difx) > Math.Abs(dify) && hScrollBar != null)
                {
                    int scr = this.scrollHValue + difx;
                    if (scr > hScrollBar.Maximum - 9)
                    {
                        scr = hScrollBar.Maximum - 9;
                    }
                    if (scr < hScrollBar.Minimum)
                    {
                        scr = hScrollBar.Minimum;
                    }
                    this.bsetlineH = true;
                    hScrollBar.Value = scr;
                    this.bsetlineH = false;
                }
                else if (Math.Abs(dify) >= this.lineHeight && Math.Abs(td) > 6)
                {
                    if (Math.Abs(td) >= 2.147483647E+09)
                    {
                        this.iStep = 2147483647;
                    }
                    else
                    {
                        this.iStep = Convert.ToInt32(Math.Abs(td));
                    }
                    this.mousewheelY = dify / Math.Abs(dify) * iStep * 10;
                    if (this.iStep < 1)
                    {
                        this.iStep = 1;
                    }
                    if (!this.timer.Enabled)
                    {
                        this.timer.Enabled = true;
                    } 
                }
                this.eSave = null;
            }
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Mouse press. Mouse events produced by touch are ignored here because the pointer
        /// handlers take care of them. On text the press becomes the drag anchor and the flick
        /// start; on an image it becomes the pan or rectangle start.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            this.line = -1;
            if (this.MouseEventFromTouch)
            {
                return;
            }
            if (!bBmp)
            {
                if (lineHeight != 0)
                {
                    this.line = (e.Y - iUStatusHeight) / lineHeight;
                }
                else
                {
                    this.line = -1;
                }
            }
            if (!this.bButtonsShow || this.dataButtons == null || !this.dataButtons.GetIsMouseDown)
            {
                this.bDown = true;
                if (bBmp)       // rectangle zoom
                {
                    this.eSave = e;
                }
                else
                {
                    this.saveVValue = this.scrollVValue;
                    this.oldLine = this.line + this.scrollVValue;
                    this.lastScrollLine = oldLine;
                    if (!this.MouseEventFromTouch)
                    {
                        if (this.micTimer == null)
                        {
                            this.micTimer = new MicroTimer();
                        }
                        // A press during kinetic scrolling only stops it and does not start a new
                        // flick.
                        if (this.mousewheelY != 0)
                        {
                            this.mousewheelY = 0;
                        }
                        else
                        {
                            if (this.eSave == null)
                            {
                                this.eSave = e;
                            }
                            // Flick timing starts only when the text can scroll; otherwise the
                            // start point is dropped.
                            if (this.Controls.Contains(this.vScrollBar) || DNCmode)
                            {
                                micTimer.Start();
                            }
                            else
                            {
                                eSave = null;
                            }
                        }
                    }
                }
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Mouse move. On an image the right button sets the second rectangle corner and the left
        /// pans. On text a held button scrolls with the same rules as OnPointerMove.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (this.MouseEventFromTouch)
            {
                return;
            }
            if (bBmp)
            {
                if (e.Button == MouseButtons.Right)
                {
                    this.eSave2 = e;
                    this.Invalidate();
                }
                else
                {
                    if (this.eSave != null && (!(this.eSave.Equals(e))))
                    {
                        ScrollBmp(e.X - this.eSave.X, e.Y - this.eSave.Y);
                        this.eSave = e;
                    }
                }
            }
            else
            {
                if (lineHeight != 0)
                {
                    this.line = (e.Y - iUStatusHeight) / lineHeight;
                }
                else
                {
                    this.line = -1;
                }
                if (this.bDown == true && !this.bMouseToResize && lastScrollLine != this.line + this.scrollVValue)
                {
                    if (line > -1)
                    {
                        if (DNCmode && !bBmp)
                        {
                            ScrollMove(lastScrollLine - (this.line + this.scrollVValue));
                            lastScrollLine = this.line + this.scrollVValue;
                        }
                        else
                        {
                            ScrollMove(oldLine - (this.line + this.scrollVValue));
                        }

                    }
                }
                else
                {
                    if (e.Y >= base.Height - this.iStatusHeight)
                    {
                        this.line = -1;
                    }
                }
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// Mouse wheel. On an image it zooms by 1.2 around the cursor; over the button panel it
        /// scrolls the panel. On text one wheel notch of 120 moves 3 rows up, at most lineNumber -
        /// 1 rows per event, and stays inside the range.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            try
            {
                int wheel = e.Delta;
                if (bBmp)
                {
                    if (wheel > 0)
                    {
                        this.fScore *= 1.2f;
                        this.ofsX *= 1.2f;
                        this.ofsY *= 1.2f;
                        this.ofsX += im.Width * this.fScore * this.fRatio * (1f - 1f / 1.2f) / 2f;
                        this.ofsY += im.Height * this.fScore * this.fRatio * (1f - 1f / 1.2f) / 2f;
                        this.ofsX += (this.oldx - e.X) * 0.2f;
                        this.ofsY += (this.oldy - e.Y) * 0.2f;
                    }
                    else
                    {
                        this.fScore /= 1.2f;
                        this.ofsX /= 1.2f;
                        this.ofsY /= 1.2f;
                        this.ofsX -= im.Width * this.fScore * this.fRatio * 0.2f / 2f;
                        this.ofsY -= im.Height * this.fScore * this.fRatio * 0.2f / 2f;
                        this.ofsX -= (this.oldx - e.X) * 0.2f / 1.2f;
                        this.ofsY -= (this.oldy - e.Y) * 0.2f / 1.2f;
                    }
                    this.InvalidateAll();
                }
                else
                {
                    if (this.bButtonsShow && this.dataButtons != null && e.Y > this.dataButtons.Top)
                    {
                        this.dataButtons.ScrollWheel(e.Clicks, e.Delta);
                    }
                    else
                    {
                        if (this.vScrollBar != null)
                        {
                            wheel /= -40;
                            int wheelmax = this.lineNumber - 1;
                            if (wheelmax < 1)
                            {
                                wheelmax = 1;
                            }
                            if (Math.Abs(wheel) > wheelmax)
                            {
                                wheel = wheel / Math.Abs(wheel) * wheelmax;
                            }
                            int all = this.vScrollBar.Value + wheel;
                            if (all >= this.vScrollBar.Minimum && all < this.vScrollBar.Maximum - this.vScrollBar.LargeChange + 1)
                            {
                                this.vScrollBar.Value += wheel;
                            }
                            else
                            {
                                if (all < 0)
                                {
                                    this.vScrollBar.Value = this.vScrollBar.Minimum;
                                }
                                else
                                {
                                    this.vScrollBar.Value = this.vScrollBar.Maximum - this.vScrollBar.LargeChange + 1;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            base.OnMouseWheel(e);
        }

        /// <summary>
        /// Copies the buffer to the screen. For an image the zoom rectangle and the status strip
        /// are drawn straight onto the screen, because InvalidateAll draws no status into the
        /// buffer in image mode.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.DrawImage(this.bitmapBuffer, 0, 0);
            if (this.bBmp)
            {
                if (this.eSave2 != null && this.eSave != null)
                {
                    int posX = this.eSave.X;
                    int posY = this.eSave.Y;
                    int iWidth = this.eSave2.X - this.eSave.X;
                    int iHeight = this.eSave2.Y - this.eSave.Y;
                    if (iWidth < 0)
                    {
                        iWidth = -1 * iWidth;
                        posX -= iWidth;
                    }
                    if (iHeight < 0)
                    {
                        iHeight = -1 * iHeight;
                        posY -= iHeight;
                    }
                    e.Graphics.DrawRectangle(Pens.Black, posX, posY, iWidth, iHeight);
                }
                DrawStatus(e.Graphics);
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// Left empty, so the background is not erased before OnPaint covers the whole control from
        /// bitmapBuffer.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the component container released in Dispose and sets DPI-based scaling.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            base.AutoScaleMode = AutoScaleMode.Dpi;
        }
    }
}
