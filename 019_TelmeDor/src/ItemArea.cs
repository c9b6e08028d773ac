using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TelmeDor
{
    public class ItemArea : TouchEventControl
    {
        /// <summary>
        /// Shared by every ItemArea; when true, a non-right press inside the icon column arms
        /// bClickAtIcon so that the following click toggles the row's Selected state as well as
        /// focusing it.
        /// </summary>
        public static bool EnableSelectClickIcon = true;

        private bool bLeftSide = true;
        /// <summary>
        /// Set on press when X lies in [0, iIco); a move out of that column clears it and nothing
        /// re-arms it before the next press, so sliding off the icon cancels the toggle.
        /// </summary>
        private bool bClickAtIcon = false;
        /// <summary>
        /// Index of the row that the last qualifying click focused; OnClick sets it to -1 when the
        /// click lands below the last item.
        /// </summary>
        private int indexFocused = -1;
        /// <summary>
        /// Row index under the current press, or -1 when the press was below the items, after mouse
        /// up or once a touch copy gesture starts; a click only changes focus when its row equals
        /// this.
        /// </summary>
        private int indexDown = -1;
        /// <summary>
        /// Side length in pixels of the icon column and of the drawn icon: 16, 32 with big icons, 0
        /// with icons off; it is also the left offset of the first text column.
        /// </summary>
        private int iIco = 16;
        /// <summary>
        /// Lines scrolled since the last press (current value minus iVscrollAtDown); any nonzero
        /// value makes OnClick and OnDoubleClick skip the focus change, so a drag that scrolled is
        /// not taken as a click on a row.
        /// </summary>
        private int iscrollchangeAtDown = 0;
        private int iVscrollAtDown = 0;
        /// <summary>
        /// Vertical touch movement summed in pixels since touchdown; the scroll position is
        /// recomputed from it and saveSValue, which keeps sub-line movement from being lost between
        /// events.
        /// </summary>
        private int moveSumY = 0;
        private int saveSValue = 0;
        /// <summary>
        /// True from touchdown until the first vertical movement; only while it holds can a
        /// horizontal movement start the copy gesture.
        /// </summary>
        private bool bstarttouch = false;
        private bool bTouchMoved = false;
        /// <summary>
        /// bCopyGesture blocks touch scrolling for the rest of the gesture; bIsSendCopy makes
        /// FireEventMouseDrag fire once per gesture; both are cleared when the finger lifts.
        /// </summary>
        private bool bCopyGesture = false;
        private bool bIsSendCopy = false;
        /// <summary>
        /// Modifier state from the most recent KeyDown or KeyUp; OnClick, OnMouseDown and
        /// OnPointerDown read these instead of Control.ModifierKeys.
        /// </summary>
        private bool bshift = false;
        private bool bctrl = false;


        private bool bIcons = true;
        /// <summary>
        /// Width of the vertical scroll bar, read from Config once when the control is created.
        /// </summary>
        readonly private int scrollsize = Config.SizeScroll;
        /// <summary>
        /// Row computed by the last OnClick; OnDoubleClick activates an item only when its row
        /// equals this, then resets it to -1.
        /// </summary>
        private int clickIndex = -1;

        private Color colorSelect = Color.Blue;
        private Color colorInSelect = Color.CadetBlue;

        /// <summary>
        /// Cached scroll bar value, kept in step by vScrollBar_ValueChanged, reset to 0 when the
        /// list fits or the handle is destroyed; drawing and hit-testing add it to the visible slot
        /// index.
        /// </summary>
        private int vscrollValue=0;
        private bool bDown=false;
        /// <summary>
        /// Raised while ScrollBarOptions changes the scroll bar, so that the ValueChanged it
        /// triggers is not counted as user scrolling and does not move focus.
        /// </summary>
        private bool bset = false;
        /// <summary>
        /// True when CalculateLineNumber rounded the visible line count up, i.e. lineNumber
        /// includes a partly visible last row.
        /// </summary>
        private bool bPlusLine=false;
        public List<MultiListViewItem> Items = new List<MultiListViewItem>();

        /// <summary>
        /// Anchor row for range selection and drag scrolling: the pressed row, or the focused row
        /// when Shift is held; ScrollMove moves it to the row under the pointer.
        /// </summary>
        private int oldIndex = -1;
        private bool bIconBig = false;
        private int oldWidth = -1;
        private int oldHeight = -1;
        private Bitmap bitmapBuffer = null;
        private Graphics graphicsBuffer = null;

        /// <summary>
        /// Row pitch in pixels: measured text height, raised to at least 16, or 32 with big icons,
        /// while icons are shown so an icon fits in a row.
        /// </summary>
        private int lineHeight = 16;
        /// <summary>
        /// Unclamped text height; the gap between it and lineHeight is used to centre the text
        /// vertically in its row.
        /// </summary>
        private int lineHeightReal = 16;
        /// <summary>
        /// Number of row slots drawn and scrolled per page, from the rounded quotient of control
        /// height and lineHeight.
        /// </summary>
        private int lineNumber = 10;
        private NCTVScrollBar vScrollBar =null;

        /// <summary>
        /// textBrush draws normal text, whiteBrush the focused row's text, selectBrush the focused
        /// row's background and focusBrush the text of selected rows; SetColors fills all four.
        /// </summary>
        private SolidBrush textBrush = new SolidBrush(Color.Black);
        private SolidBrush whiteBrush = new SolidBrush(Color.White);
        private SolidBrush selectBrush = new SolidBrush(Color.Blue);
        private SolidBrush focusBrush = new SolidBrush(Color.Red);
        /// <summary>
        /// Colour-keys out the top-left pixel colour of ResourceBitmap.Folder in every icon drawn,
        /// set in the constructor.
        /// </summary>
        private System.Drawing.Imaging.ImageAttributes imageAttr = new System.Drawing.Imaging.ImageAttributes();

        private MultiListView theParent = null;

        /// <summary>
        /// Last pointer position in client coordinates; OnClick and OnDoubleClick derive the
        /// clicked row from it, and OnPaint uses its X for the drag line.
        /// </summary>
        private Point mousePoint = new Point(0, 0);
        /// <summary>
        /// Position at press; OnMouseUp measures the release distance from it to detect a
        /// horizontal swipe.
        /// </summary>
        private Point savePoint = new Point(0, 0);

        /// <summary>
        /// Active state of the list; DrawItem uses it to pick colorSelect or colorInSelect for the
        /// focused row's background.
        /// </summary>
        private bool bActiv = false;

        public bool GetTouchMoved
        {
            get { return bTouchMoved; }
        }

        /// <summary>
        /// Recomputes the scroll range from Items.Count and then redraws the whole buffer; needed
        /// after Items changes because neither step happens on its own.
        /// </summary>
        public void RefreshItemControl()
        {
            ScrollBarOptions();
            InvalidateAll();
        }

        public bool Active
        {
            get { return bActiv; }
            // Only the focused row's background colour depends on this flag, so only that row is
            // redrawn, and only when the value actually changes.
            set
            {
                if (bActiv != value)
                {
                    bActiv = value;
                    if (theParent != null)                                      
                    {
                        if (theParent.FocusedItem != null)
                        {
                            InvalidateItem(theParent.FocusedItem);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// When set and mouseMovePos is nonzero, OnPaint draws a vertical black line at
        /// mousePoint.X + mouseMovePos over the full height.
        /// </summary>
        public bool bMouseMove = false;

        public int mouseMovePos = 0;

        /// <summary>
        /// Count of fully visible rows: one less than lineNumber when the last slot is only partly
        /// shown.
        /// </summary>
        public int GetLineMax()
        {
            if (bPlusLine) return lineNumber - 1;
            else return lineNumber;
        }
        public int GetLineHeight
        {
            get { return lineHeight; }
        }

        public int GetIndexFocused
        {get {return indexFocused;}}

        /// <summary>
        /// Range selection with start as anchor: start equal to end toggles that item, otherwise
        /// every item between them takes the anchor's Selected state. For Select(2, 5) items 3, 4
        /// and 5 copy item 2; for Select(5, 2) items 2, 3 and 4 copy item 5, the anchor itself
        /// unchanged. Any index out of range returns without change, and exceptions are reported
        /// through VELRETOREventClass rather than thrown.
        /// </summary>
        public void Select(int start, int end)
        {
            if (start < 0 || end < 0 || start >= Items.Count || end >= Items.Count) return;
            try
            {
                if (start == end) Items[start].Selected = !Items[start].Selected;
                if (start < end)
                {
                    for (int i = start + 1; i <= end; i++)
                    {
                        Items[i].Selected = Items[start].Selected;
                    }
                }
                else
                {
                    for (int i = end; i < start; i++)
                    {
                        Items[i].Selected = Items[start].Selected;
                    }
                }
            }
            catch (System.Exception err)
            {
                VELRETOREventClass.EventSetMsgFromCSharpFire(9, 9, 902, "Dir:" + start + "/" + end + " " + err.Message);
            }
        }

        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                // On CE the font is only replaced when name, size or style differ; elsewhere every
                // assignment is applied. Each applied change remeasures the row height and
                // redraws.
                if (!Config.GetPlatformCE || base.Font.Name != value.Name || base.Font.Size != value.Size || base.Font.Style != value.Style)
                {
                    base.Font = value;
                    SetLineNumber();
                }
            }

        }

        private void SetLineNumber()
        {
            // "Wy" covers ascender and descender to get a full line height; this needs
            // graphicsBuffer, which the constructor creates before any font can be set.
            lineHeight = (int)graphicsBuffer.MeasureString("Wy",Font).Height;
            lineHeightReal = lineHeight;
            // Example: text height 13 with small icons gives lineHeight 16 and lineHeightReal 13,
            // so text is drawn (16 - 13) / 2 = 1 pixel below each row's top.
            if (bIcons)
            {
                if (lineHeight < 16) lineHeight = 16;
                if (bIconBig && lineHeight < 32) lineHeight = 32;
            }
            CalculateLineNumber();
            RefreshItemControl();           
        }
        /// <summary>
        /// Compares truncating division with Convert.ToInt32, which rounds to nearest with ties to
        /// even. Height 100 and lineHeight 16 give 6 and 6.25 → 6, no extra line; height 120 gives
        /// 7 and 7.5 → 8, so bPlusLine becomes true. A zero lineHeight leaves both values
        /// unchanged.
        /// </summary>
        private void CalculateLineNumber()
        {
            if (lineHeight != 0)
            {
                int l1 = this.Height / lineHeight;
                lineNumber = Convert.ToInt32((float)this.Height / (float)lineHeight);
                if (l1 != lineNumber)
                {
                    bPlusLine = true;
                }
                else
                {
                    bPlusLine = false;
                }
            }
        }
        public bool EnableIcons
        {
            get { return bIcons; }
            set
            {
                // iIco follows the icon flags (0, 16 or 32), then SetLineNumber re-derives
                // lineHeight since the minimum row height depends on the icon size.
                if (bIcons != value)
                {
                    bIcons = value;
                    if (value) 
                    {
                        iIco = 16;
                        if (bIconBig) iIco = 32;
                    }
                    else iIco = 0;
                    SetLineNumber();
                }
            }
        }
        public bool EnableIconsBig
        {
            get { return bIconBig; }
            set
            {
                // Same recomputation as EnableIcons; with icons off, switching to big icons
                // changes nothing visible but is remembered for when icons are switched on.
                if (bIconBig != value)
                {
                    bIconBig = value;
                    if (bIcons)
                    {
                        iIco = 16;
                        if (bIconBig) iIco = 32;
                    }
                    else iIco = 0;
                    SetLineNumber();
                }
            }
        }

        protected override void OnResize(EventArgs e)
        {
            // Only acts on a real size change; the off-screen bitmap must match the client size,
            // so the old bitmap and its Graphics are disposed and rebuilt.
            if (oldWidth != this.Width || oldHeight != this.Height)
            {
                oldWidth = this.Width;
                oldHeight = this.Height;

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
                // Keeps the control at least 10×10 so the bitmap is never created with zero size.
                if (this.Width < 10) { this.Width = 10; }
                if (this.Height < 10) { this.Height = 10; }

                bitmapBuffer = new Bitmap(this.Width, this.Height);
                graphicsBuffer = Graphics.FromImage(bitmapBuffer);

                // Line count and scroll range depend on the new height, so they are recomputed
                // before the full redraw into the new buffer.
                CalculateLineNumber();

                if (vScrollBar != null)
                {
                    // The scroll bar is pinned to the right edge at full height; it overlaps the
                    // rows rather than narrowing them.
                    vScrollBar.Bounds = new Rectangle(this.Width - scrollsize, 0, scrollsize, this.Height);
                    ScrollBarOptions();
                }
                base.OnResize(e);
                InvalidateAll();
            }
        }

        /// <summary>
        /// Shows the scroll bar only when maxlineNr rows would be taller than the control, and sets
        /// the scroll bar's Maximum directly to maxlineNr without the page adjustments done in
        /// ScrollBarOptions.
        /// </summary>
        public void SetScrollMax(int maxlineNr)            // Scrollbereich verändern
        {
            if (maxlineNr >= 0)
            {
                if (maxlineNr * lineHeight > this.Height)
                {
                    if (!this.Controls.Contains(vScrollBar)) this.Controls.Add(vScrollBar);
                }
                else
                {
                    if (this.Controls.Contains(vScrollBar)) this.Controls.Remove(vScrollBar);
                }
                vScrollBar.Maximum = maxlineNr;
            }
        }

        /// <summary>
        /// Scroll range for the current item count. The highest top row the code allows is Maximum
        /// - LargeChange + 1. Example: 50 items, lineNumber 10, no partial line: pageLines 9,
        /// maxOffset 9 - 10 - 1 = -2, iMax 48, highest top row 48 - 9 + 1 = 40, so rows 40–49 fill
        /// the view. With a partial line and lineNumber 8, iMax is 49 and the highest top row 43,
        /// leaving the seven full rows on the last items.
        /// </summary>
        private void ScrollBarOptions()                     // ScrollbalkenOptionen ändern
        {
            if (Items.Count * lineHeight > this.Height)
            {
                bset = true;
                vScrollBar.Minimum = 0;
                int pageLines = 1;
                if (lineNumber > 1) pageLines = lineNumber - 1;
                int maxOffset = pageLines - lineNumber - 1;
                int iMax = vScrollBar.Maximum;
                if (Items.Count + maxOffset > 0)
                {
                    iMax = Items.Count + maxOffset;
                    if (bPlusLine) iMax++;
                }
                else
                {
                    iMax = 0;
                }
                vScrollBar.LargeChange = pageLines;
                vscrollValue = vScrollBar.Value;
                // The old value is clamped before Maximum shrinks so the top row never lies beyond
                // the last page; vscrollValue was read before the clamp, and ValueChanged updates
                // it again if the clamp fires.
                if (vScrollBar.Value > iMax - vScrollBar.LargeChange + 1)
                {
                    vScrollBar.Value = iMax - vScrollBar.LargeChange + 1;
                }
                vScrollBar.Maximum = iMax;
                bset = false;
                
                if (!this.Controls.Contains(vScrollBar)) this.Controls.Add(vScrollBar);
            }
            else
            {
                // Everything fits: the scroll bar is removed and focus taken back, since the
                // removed scroll bar may have held it; the view is reset to start at row 0.
                bset = true;
                if (this.Controls.Contains(vScrollBar))
                {
                    this.Controls.Remove(vScrollBar);
                    this.Focus();
                }
                vScrollBar.Minimum = 0;
                vScrollBar.Maximum = 0;
                vscrollValue = 0;
                bset = false;
                
            }
        
        }

        public ItemArea(MultiListView parent)
        {
            // The constructor runs before any resize, so a 10×10 placeholder buffer is made here
            // to allow MeasureString; OnResize replaces it with a full-size one. Icons default on,
            // so the row height starts at no less than 16.
            DoubleBuffered = Config.DoubleBuffered;

            
            InitializeComponent();

            theParent = parent;

            this.BackColor = Color.White;
            
            if (this.Height < 10) { this.Height = 10; }
            if (this.Width < 10) { this.Width = 10; }

            if (bitmapBuffer == null) 
            {
                bitmapBuffer = new Bitmap(10, 10);
            }
            if (graphicsBuffer == null) 
            {
                graphicsBuffer = Graphics.FromImage(bitmapBuffer);
            }
            lineHeight = (int)graphicsBuffer.MeasureString("Wy",Font).Height;
            lineHeightReal = lineHeight;
            if (lineHeight < 16) lineHeight = 16;
        
            // The scroll bar's key and focus events are wired back to this control so keyboard
            // input keeps updating bshift, bctrl and the parent's key handlers.
            vScrollBar = new NCTVScrollBar();
            vScrollBar.TabStop = true;

            vScrollBar.Bounds = new Rectangle(this.Width - scrollsize, 0, scrollsize, this.Height);         //Scrollbar setzen
            vScrollBar.ValueChanged += new System.EventHandler(this.vScrollBar_ValueChanged);
            vScrollBar.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.VScrollBar_PreviewKeyDown);
            vScrollBar.KeyDown += new System.Windows.Forms.KeyEventHandler(this.VScrollBar_KeyDown);
            vScrollBar.KeyUp += new System.Windows.Forms.KeyEventHandler(this.VScrollBar_KeyUp);
            vScrollBar.GotFocus += new EventHandler(this.VScrollBar_GotFocus);
            this.Controls.Add(vScrollBar);                                      //    --------------> wichtig
            // The top-left pixel of the folder bitmap is taken as the transparent colour for all
            // icons.
            Color transparencyKey = ResourceBitmap.Folder.GetPixel(0, 0);
            imageAttr.SetColorKey(transparencyKey, transparencyKey);
            // Computes the initial scroll range and draws the empty list into the buffer.
            RefreshItemControl();
        }

        /// <summary>
        /// SelectedText colours the focused row's text, SelectedBack and InactiveBack its
        /// background when active or inactive, cText normal text, Back the control background, and
        /// Insert the text of selected rows.
        /// </summary>
        public void SetColors(Color SelectedText, Color SelectedBack, Color InactiveBack, Color cText, Color Back,Color Insert)
        {
            base.BackColor = Back;
            colorSelect = SelectedBack;
            colorInSelect = InactiveBack;
            textBrush.Color = cText;
            whiteBrush.Color = SelectedText;
            selectBrush.Color = SelectedBack;
            focusBrush.Color = Insert;
            InvalidateAll();
        }

        protected override bool IsInputKey(System.Windows.Forms.Keys keyData)
        {
            // Arrow keys are claimed as input so they reach OnKeyDown instead of moving focus to
            // another control.
            if (keyData == Keys.Up || keyData == Keys.Down || keyData == Keys.Left || keyData == Keys.Right) //leftright
            {
                return true;
            }
            return base.IsInputKey(keyData);
        }
        private void VScrollBar_GotFocus(Object sender, EventArgs e)
        {
            // Focus is passed straight back to the list whenever the scroll bar receives it.
            this.Focus();
        }

        private void VScrollBar_KeyUp(Object sender, KeyEventArgs e)
        {
        }

        private void VScrollBar_KeyDown(Object sender, KeyEventArgs e)
        {
            // Keys pressed while the scroll bar had focus are marked handled there and replayed
            // through this control's OnKeyDown, so modifier flags and key handlers still see them.
            e.Handled = true;
            this.Focus();
            this.OnKeyDown(e);
        }
        private void VScrollBar_PreviewKeyDown(Object sender, PreviewKeyDownEventArgs e)
        {
            this.Focus();
        }
       
        /// <summary>
        /// If a press is still pending, a click is synthesized so that focus and selection from the
        /// press are applied; bDown is cleared either way.
        /// </summary>
        public void ResetMouseDown()
        {
            if (bDown)
            {
                OnClick(new System.EventArgs());
            }
            bDown = false;         
        }

        /// <summary>
        /// Touch handler: type 0 is touchdown, 255 finger up, other values movement. Touchdown only
        /// records the start scroll value. A horizontal move of type 2 before any vertical move
        /// starts a copy gesture: indexDown is cleared so no click focuses a row, and the parent's
        /// drag event fires once. Otherwise movement scrolls relative to the touchdown position.
        /// Exceptions are reported, and base.MultiTouchMove runs for every type except touchdown,
        /// which returns early.
        /// </summary>
        public override void MultiTouchMove(Control control, Byte type, int movex, int movey)
        {
            try
            {
                if (this.Enabled && !this.Focused)
                {
                    this.Focus();
                }

                if (type == 0) //Touchdown
                {
                    bTouchMoved = false;
                    bstarttouch = true;
                    moveSumY = 0;
                    if (vScrollBar != null)
                    {
                        saveSValue = vScrollBar.Value;
                    }
                    else
                    {
                        saveSValue = 0;
                    }
                    return;
                }
                if (!bTouchMoved)
                {
                    // bTouchMoved latches on the first nonzero movement and is only cleared at
                    // touchdown and finger up.
                    if (movex != 0 || movey != 0) bTouchMoved = true;
                }
                if (type == 2 && bstarttouch && movex != 0)
                {
                    indexDown = -1;
                    bCopyGesture = true;
                    if (!bIsSendCopy)
                    {
                        bIsSendCopy = true;
                        theParent.FireEventMouseDrag();
                    }
                }

                // Scrolling is skipped during a copy gesture; any vertical movement ends the
                // window in which a copy gesture can start.
                if (!bCopyGesture && type > 0 && bTouchMoved)
                {
                    moveSumY += movey;
                    if (movey != 0) bstarttouch = false;
                    if (vScrollBar != null)
                    {
                        if (lineHeight != 0)
                        {
                            // Content follows the finger: saveSValue 10, lineHeight 20 and a
                            // 65-pixel drag downward give 65 / 20 = 3, so the top row becomes 7;
                            // integer division keeps partial lines pending in moveSumY.
                            int ivalue = saveSValue - moveSumY / lineHeight;
                            // With a scroll range the value is capped at the highest top row
                            // Maximum - LargeChange + 1; without one it is capped at Maximum, then
                            // floored at Minimum.
                            if (vScrollBar.Maximum > 0)
                            {
                                if (ivalue > vScrollBar.Maximum - vScrollBar.LargeChange + 1)
                                    ivalue = vScrollBar.Maximum - vScrollBar.LargeChange + 1;
                            }
                            else
                            {
                                if (ivalue > vScrollBar.Maximum) ivalue = vScrollBar.Maximum;
                            }
                            if (ivalue < vScrollBar.Minimum) ivalue = vScrollBar.Minimum;
                            
                            // Assigning only on change avoids a ValueChanged event and a full
                            // redraw for movement under one line.
                            if (ivalue != vScrollBar.Value)
                            {
                                vScrollBar.Value = ivalue;
                            }
                        }
                    }
                }
                // Finger up ends the touch and clears the copy gesture so the next touch can start
                // another one.
                if (type == 255) //Einzelfinger Ende
                {
                    bTouchMoved = false;
                    bstarttouch = false;
                    if (bCopyGesture)
                    {
                        bCopyGesture = false;
                        bIsSendCopy = false;
                    }
                }
            }            
            catch (System.Exception err){VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, "ItemArea multitouch: " + err.Message);}
            
            base.MultiTouchMove(control, type, movex,movey);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            // Redraws the buffer whenever Enabled changes.
            InvalidateAll();

            base.OnEnabledChanged(e);
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            mousePoint = new Point(e.X, e.Y);
            // Mouse messages synthesized from touch are ignored here; touch and pointer input go
            // through MultiTouchMove and OnPointerDown instead. base.OnMouseDown is also skipped
            // for them.
            if (!MouseEventFromTouch)
            {
                bDown = true;
                iscrollchangeAtDown = 0;
                iVscrollAtDown = vscrollValue;

                bLeftSide = true;
                mousePoint = new Point(e.X, e.Y);
                savePoint = mousePoint;
                // A right-button press never arms the icon toggle.
                if (EnableSelectClickIcon && e.Button != MouseButtons.Right)
                {
                    if (mousePoint.X >= 0 && mousePoint.X < iIco) bClickAtIcon = true;
                    else bClickAtIcon = false;
                }
                else bClickAtIcon = false;

                // Example: Y 45, lineHeight 16 and top row 20 give row 2 + 20 = 22; with Shift
                // held, the anchor becomes the focused row so the click extends a range from it.
                int iposY = mousePoint.Y / lineHeight;
                iposY += vscrollValue;
                oldIndex = iposY;
                if (bshift)
                    oldIndex = indexFocused;

                // indexDown is only set when the pressed row holds an item; pressing below the
                // list leaves -1, so the following click focuses nothing.
                if (Items.Count > iposY) //clicking
                {
                    indexDown = iposY;
                }
                else
                {
                    indexDown = -1;
                }
                base.OnMouseDown(e);
            }
        }

        /// <summary>
        /// Lets the owner set the position OnClick and OnDoubleClick will hit-test, in client
        /// coordinates.
        /// </summary>
        public void SetMousePoint(Int32 x, Int32 y)
        {
            mousePoint = new Point(x, y);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (!MouseEventFromTouch)
            {
                mousePoint = new Point(e.X, e.Y);
                if (bClickAtIcon)
                {
                    if (mousePoint.X >= 0 && mousePoint.X < iIco) bClickAtIcon = true;
                    else bClickAtIcon = false;
                }
                // While pressed, moving onto another row scrolls by the row difference: moving up
                // by two rows from the anchor scrolls the content two rows down the list;
                // ScrollMove then moves the anchor to the row now under the pointer.
                if (bLeftSide)
                {
                    int mouseIndex = e.Y / lineHeight + vscrollValue;
                    if (oldIndex != mouseIndex && bDown)                                //        Mausbewegung gedrückt
                    {
                        ScrollMove(oldIndex - mouseIndex);
                    }
                }
                base.OnMouseMove(e);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Not filtered by MouseEventFromTouch, so a touch release also clears the press. A
            // release more horizontal than vertical and wider than half the control raises the
            // parent's drag event: width 200, dx 120, dy 10 fires it.
            bDown = false;
            indexDown = -1;
            int dx = Math.Abs(e.X - savePoint.X);
            int dy = Math.Abs(e.Y - savePoint.Y);
            if (dx > dy && dx > Width / 2)
            {
                theParent.FireEventMouseDrag();
            }
            indexDown = -1;
            base.OnMouseUp(e);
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
        /// Same bookkeeping as OnMouseDown for the primary pointer only, converting the screen
        /// location to client coordinates, with no right-button check; a press below the last item
        /// also tells the parent the window was activated.
        /// </summary>
        protected override void OnPointerDown(PointerEventArgs eventData)
        {
            if (eventData.IsPointerPrimary)
            {
                bDown = true;
                iscrollchangeAtDown = 0;
                iVscrollAtDown = vscrollValue;

                bLeftSide = true;
                mousePoint = PointToClient(eventData.Location);
                savePoint = mousePoint;
                if (EnableSelectClickIcon)
                {
                    if (mousePoint.X >= 0 && mousePoint.X < iIco) bClickAtIcon = true;
                    else bClickAtIcon = false;
                }
                else bClickAtIcon = false;

                int iposY = mousePoint.Y / lineHeight;
                iposY += vscrollValue;
                oldIndex = iposY;
                if (bshift)
                    oldIndex = indexFocused;

                if (Items.Count > iposY) //clicking
                {
                    indexDown = iposY;
                }
                else
                {
                    indexDown = -1;
                    //Activated Event to Parent
                    if (theParent != null)
                    {
                        theParent.FireWindowActivated(true);
                    }
                }
            }
            base.OnPointerDown(eventData);
        }
        protected override void OnPointerUp(PointerEventArgs eventData)
        {
            // Clears the press and takes the release position, which OnClick then hit-tests;
            // indexDown stays set so the click can match it.
            if (eventData.IsPointerPrimary)
            {
                bDown = false;
                mousePoint = PointToClient(eventData.Location);
            }
            base.OnPointerUp(eventData);
        }
        protected override void OnPointerMove(PointerEventArgs eventData)
        {
            if (eventData.IsPointerPrimary)
            {
                // Same icon-column and drag-scroll logic as OnMouseMove, driven by the primary
                // pointer position.
                mousePoint = PointToClient(eventData.Location);
                if (bClickAtIcon)
                {
                    if (mousePoint.X >= 0 && mousePoint.X < iIco) bClickAtIcon = true;
                    else bClickAtIcon = false;
                }
                if (bLeftSide)
                {
                    int i = mousePoint.Y / lineHeight + vscrollValue;
                    if (oldIndex != i && bDown)                                //        Mausbewegung gedrückt
                    {
                        ScrollMove(oldIndex - i);
                    }
                }
            }

            base.OnPointerMove(eventData);
        }
        /// <summary>
        /// Applies a click in three steps on the row under mousePoint: Ctrl toggles that row, a row
        /// different from the anchor fills the range between them, and finally the row is focused
        /// only if it is also the pressed row and nothing scrolled since the press. Exceptions are
        /// reported with the row, anchor and item count rather than thrown.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            int iposclick = 0;
            try
            {
                iposclick = mousePoint.Y / lineHeight;
                iposclick += vscrollValue;                                                    // Index auf scroll anpassen
                clickIndex = iposclick;
                // The Ctrl toggle runs before the range step, so a Ctrl click whose anchor differs
                // can have the range fill overwrite the toggled row.
                if (Items.Count > iposclick && iposclick > -1 && bctrl)
                {
                    Items[iposclick].Selected = !Items[iposclick].Selected;
                }
                // The whole range, both ends included, takes the anchor's Selected state, or true
                // with Shift. Example: anchor 3 unselected, click on 6 without Shift: rows 3–6
                // become unselected.
                if (Items.Count > iposclick && oldIndex != iposclick && Items.Count > oldIndex && oldIndex > -1)
                {
                    bool bi = Items[oldIndex].Selected;
                    if (bshift)
                        bi = true;
                    if (oldIndex < iposclick)
                    {
                        for (int i = oldIndex; i <= iposclick; i++)
                        {
                            Items[i].Selected = bi;
                        }
                    }
                    else
                    {
                        for (int i = iposclick; i <= oldIndex; i++)
                        {
                            Items[i].Selected = bi;
                        }
                    }
                }
                // A click below the last item clears indexFocused but leaves the parent's
                // FocusedItem unchanged.
                if (Items.Count > iposclick && iposclick > -1)
                {
				    if (clickIndex == indexDown && iscrollchangeAtDown == 0)
				        {
				            indexFocused = iposclick;
                            theParent.FocusedItem = Items[iposclick];
            
                            // Only with the icon armed at press and the pointer still in the icon
                            // column does the click also flip the row's selection.
                            if (bClickAtIcon) Items[iposclick].Selected = !Items[iposclick].Selected;
                        }
                }
                else { indexFocused = -1; }
                
            }
            catch (System.Exception err)
            {
                int itemCount = -1;
                if (Items != null) itemCount = Items.Count;
                VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, "ItemArea click: " + iposclick+" o:"+oldIndex+" c:"+itemCount+" " + err.Message);
            }
            base.OnClick(e);
        }

        /// <summary>
        /// A double-click on the same row as the preceding click raises the parent's item
        /// double-click, item activate and window-activated(false), in that order; stype records
        /// how far this got for the error message. On a different row it only focuses, under the
        /// same pressed-row and no-scroll rule as OnClick.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e)                      // Double Click Event started
        {
            int iposclick = 0;
            int itemCount = -1;
            short stype = 0;
            try
            {
                iposclick = mousePoint.Y / lineHeight;
                iposclick += vscrollValue;                 // Index auf scroll anpassen
                itemCount = Items.Count;
                if (itemCount > iposclick)
                {
                    MultiListViewItem item = Items[iposclick];

                    if (iposclick == clickIndex)
                    {
					    stype = 1;
                        theParent.FireItemDoubleClick(item);
                        
                        stype = 2;
                        theParent.FireItemActivate(item);
                        
                        stype = 3;
                        theParent.FireWindowActivated(false);
                    }
                    else if (indexDown == iposclick && indexDown > -1 && iscrollchangeAtDown == 0)
                    {
                        indexFocused = iposclick;
                        stype = 4;
                        theParent.FocusedItem = Items[iposclick];
                    }
                }
            }
            catch (System.Exception err)
            {
                int countAtError = -1;
                if (Items != null) countAtError = Items.Count;
                VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, "ItemArea dclick: " + iposclick+"("+stype+") ci:"+clickIndex+" c:"+countAtError+"/"+itemCount+" " + err.Message);
            }
            // Cleared so a later double-click cannot match a click from an earlier sequence.
            clickIndex = -1;

            base.OnDoubleClick(e);
        }
            
        protected override void OnHandleCreated(EventArgs e)
        {
            // OnHandleDestroyed nulls Items, so a newly created handle starts with an empty list.
            if (Items == null) Items = new List<MultiListViewItem>();
            base.OnHandleCreated(e);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // During handle recreation all resources are kept, since the control lives on with a
            // new handle.
            if (RecreatingHandle)
            {
                base.OnHandleDestroyed(e);
                return;
            }
            // A real destroy releases the buffer, the scroll bar with its event handlers, all
            // brushes, the item list and the parent reference; drawing code relies on these fields
            // afterwards.
            if (bitmapBuffer != null) bitmapBuffer.Dispose();
            bitmapBuffer = null;
            if (graphicsBuffer != null) graphicsBuffer.Dispose();
            graphicsBuffer = null;

            if (vScrollBar != null)
            {
                vScrollBar.Dispose();
                vScrollBar.ValueChanged -= new System.EventHandler(this.vScrollBar_ValueChanged);
                vScrollBar.PreviewKeyDown -= new System.Windows.Forms.PreviewKeyDownEventHandler(this.VScrollBar_PreviewKeyDown);
                vScrollBar.KeyDown -= new System.Windows.Forms.KeyEventHandler(this.VScrollBar_KeyDown);
                vScrollBar.KeyUp -= new System.Windows.Forms.KeyEventHandler(this.VScrollBar_KeyUp);
                vScrollBar.GotFocus -= new EventHandler(this.VScrollBar_GotFocus);
            }
            vScrollBar = null;
            vscrollValue = 0;

            if (textBrush != null) textBrush.Dispose();
            textBrush = null;
            if (whiteBrush != null) whiteBrush.Dispose();
            whiteBrush = null;
            if (selectBrush != null) selectBrush.Dispose();
            selectBrush = null;
            if (focusBrush != null) focusBrush.Dispose();
            focusBrush = null;

            if (Items != null) Items.Clear();
            Items = null;
            theParent = null;
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// Scrolls just enough to show mItem on a fully visible line. Example: 10 full lines, top
        /// row 20, item 35: 20 + 10 &lt; 36, so the top row becomes 26 and the item sits on the
        /// last full line; item 15 makes it the top row. Items not in the list are ignored.
        /// </summary>
        public void ScrollAuto(MultiListViewItem mItem)            // Focus Scrollt
        {
            int iselect = Items.IndexOf(mItem);
            if (iselect != -1)
            {
                int visibleLines = lineNumber;
                if (bPlusLine && lineNumber > 0) visibleLines--;

                int iVScroll = vScrollBar.Value;
                if (iVScroll + visibleLines < iselect + 1) { iVScroll = iselect + 1 - visibleLines; }
                if (iVScroll > iselect) { iVScroll = iselect; }

                // This clamp uses Maximum itself, not Maximum - LargeChange + 1 as the other
                // scroll paths do.
                if (iVScroll > vScrollBar.Maximum) { iVScroll = vScrollBar.Maximum; }
                if (iVScroll < vScrollBar.Minimum) { iVScroll = vScrollBar.Minimum; }
                vScrollBar.Value = iVScroll;
            }
        }

        public void ScrollWheel(int Clicks, int Delta)                      //  Radbewegung des Scrollrads
        {
            if (vScrollBar != null)
            {
                // A wheel delta of 120 per notch gives 3 lines, negative for wheel up, i.e. toward
                // the top; the step is capped at lineNumber - 1 lines (at least 1), so Delta -480
                // with lineNumber 10 moves 9 lines, not 12.
                Delta = Delta / -40;
                int maxStep = lineNumber - 1;
                if (maxStep < 1) { maxStep = 1; }
                if (Math.Abs(Delta) > maxStep)
                {
                    Delta = Delta / Math.Abs(Delta) * maxStep;
                }
                int iSaveValue = vScrollBar.Value + Delta;
                // Inside the range the step is applied; below zero the view goes to the top, and
                // otherwise to the highest top row Maximum - LargeChange + 1.
                if (iSaveValue >= vScrollBar.Minimum && iSaveValue < vScrollBar.Maximum - vScrollBar.LargeChange + 1)
                {

                    vScrollBar.Value = vScrollBar.Value + Delta;
                }
                else if (iSaveValue < 0)
                {
                    vScrollBar.Value = vScrollBar.Minimum;
                }
                else
                {
                    vScrollBar.Value = vScrollBar.Maximum - vScrollBar.LargeChange + 1;
                }
            }
        }

        /// <summary>
        /// Scrolls by dif lines within the allowed range, then moves the anchor to the row now
        /// under the pointer. Example: value 38, highest top row 40, dif 5: only 2 lines scroll, so
        /// oldIndex drops by 5 - 2 = 3, matching the pointer row and stopping further scrolls until
        /// it moves again. A full scroll leaves oldIndex unchanged, which already equals the new
        /// pointer row.
        /// </summary>
        private void ScrollMove(int dif)                // MouseMove
        {
            int iVScroll = vScrollBar.Value + dif;
            if (iVScroll > vScrollBar.Maximum - vScrollBar.LargeChange + 1) { iVScroll = vScrollBar.Maximum - vScrollBar.LargeChange + 1; }
            if (iVScroll < vScrollBar.Minimum) { iVScroll = vScrollBar.Minimum; }
            if (iVScroll != vScrollBar.Value)
            {
                int isaveV = vScrollBar.Value;
                vScrollBar.Value = iVScroll;
                oldIndex -= dif - (iVScroll - isaveV);
                if (oldIndex < 0) { oldIndex = 0; }
                // Keeps the anchor a valid item index for range selection in OnClick.
                if (oldIndex > Items.Count - 1) { oldIndex = Items.Count - 1; }
            }
        }
        private void vScrollBar_ValueChanged(object sender, EventArgs e)
        {
            // User scrolls count against the press so that a scrolled drag is not taken as a
            // click; if the list is inactive the scroll takes focus.
            if (!bset) { iscrollchangeAtDown = vScrollBar.Value - iVscrollAtDown; }
            if (!bset && !Active && sender != null)
            {
                this.Focus();
            }
            // Every value change redraws the whole buffer, because all visible rows shift.
            vscrollValue = vScrollBar.Value;
            if (graphicsBuffer != null) InvalidateAll();
        }

        /// <summary>
        /// Lets the parent pass key events on so modifier flags and key handlers update while focus
        /// is elsewhere.
        /// </summary>
        public void OnKeyDownFromOutside(KeyEventArgs e)
        {
            OnKeyDown(e);
        }

        public void OnKeyUpFromOutside(KeyEventArgs e)
        {
            OnKeyUp(e);
        }

        protected override void OnGotFocus(System.EventArgs e)
        {
            base.OnGotFocus(e);
        }
        protected override void OnLostFocus(System.EventArgs e)
        {
            base.OnLostFocus(e);
        }

        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            // Both down and up events overwrite the flags, so releasing Shift clears bshift on its
            // KeyUp.
            bshift = e.Shift;
            bctrl = e.Control;
            base.OnKeyDown(e);
        }

        protected override void OnKeyUp(System.Windows.Forms.KeyEventArgs e)
        {
            bshift = e.Shift;
            bctrl = e.Control;
            base.OnKeyUp(e);
        }

        /// <summary>
        /// Takes an item index; only an item in the visible slot range invalidates a screen region
        /// starting at its row's top.
        /// </summary>
        private void RefreshItem(int iItem)
        {
            if (iItem > -1 && iItem >= vscrollValue && iItem < vscrollValue + lineNumber)
            {
                int ivc = iItem - vscrollValue;
                this.Invalidate(new Rectangle(0, ivc * lineHeight, this.Width, (ivc + 1) * lineHeight));
            }
        }
        /// <summary>
        /// Takes a visible slot index, not an item index: clears that band of the buffer to the
        /// background colour and redraws the row into it without invalidating the screen; callers
        /// follow with RefreshItem or Invalidate.
        /// </summary>
        public void InvalidateItem(int iItem)
        {
            SolidBrush bgcolor = new SolidBrush(this.BackColor);
            graphicsBuffer.FillRectangle(bgcolor, 0, iItem * lineHeight, this.Bounds.Width, lineHeight);
            bgcolor.Dispose();

            DrawItem(graphicsBuffer, iItem);
        }
        public void InvalidateItem(MultiListViewItem miItem)
        {
            int idex = Items.IndexOf(miItem);
            if (idex != -1)
            {
                // Only visible items are redrawn; the item index is turned into a slot for the
                // buffer and kept as an item index for the screen invalidation.
                if(idex>=vscrollValue&&idex<vscrollValue+lineNumber)
                {
                    InvalidateItem(idex-vscrollValue);
                    RefreshItem(idex);
                }
            }
        }
        /// <summary>
        /// Left empty because OnPaint covers the whole client area from the buffer; erasing first
        /// would only cause flicker.
        /// </summary>
        protected override void OnPaintBackground (PaintEventArgs e)
        {
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.DrawImage(this.bitmapBuffer, 0, 0);
            // Drag indicator: a vertical line offset from the pointer by mouseMovePos, drawn over
            // the copied buffer and not into it.
            if (bMouseMove)
            {
                if (mouseMovePos != 0)
                    e.Graphics.DrawLine(Pens.Black, mousePoint.X + mouseMovePos, 1, mousePoint.X + mouseMovePos, this.ClientSize.Height);
            }

            base.OnPaint(e);
        }

        /// <summary>
        /// Clears and redraws the complete buffer and then invalidates the screen; with no buffer
        /// nothing happens.
        /// </summary>
        public void InvalidateAll()
        {
            if (graphicsBuffer != null)
            {
                graphicsBuffer.Clear(this.BackColor);
                DrawItems(graphicsBuffer);
                this.Invalidate();
            }
        }

        private void DrawItems(Graphics gr)
        {
            // Draws slots 0 to lineNumber - 1, stopping at the end of the list; slot i shows item
            // i + vscrollValue.
            for (int i = 0; i < lineNumber; i++)
            {
                if (Items.Count <= i + vscrollValue) break;
                DrawItem(gr, i);
            }
        }

        /// <summary>
        /// Draws visible slot i: the focus highlight, an icon chosen from the item's text and
        /// sub-items, then the text columns. Text colour is the selected colour if selected,
        /// otherwise the focused colour if focused, otherwise normal.
        /// </summary>
        private void DrawItem(Graphics gr, int i)
        {
            if (Items.Count > i + vscrollValue)
            {
                bool bunders,bdir=false; 
                MultiListViewItem viewItem = Items[i + vscrollValue];

                SolidBrush selfcolour;
                if (viewItem.Focused)
                {
                    if (bActiv) selectBrush.Color = colorSelect;
                    else selectBrush.Color = colorInSelect;
                    // The highlight starts at iIco, so the icon column keeps the background
                    // colour.
                    gr.FillRectangle(selectBrush, new Rectangle(iIco, i * lineHeight, this.Bounds.Width, lineHeight));

                    selfcolour = whiteBrush;
                }
                else selfcolour = textBrush;

                // A row counts as a directory when its text is "[..]" or its third sub-item is
                // "<DIR>" or "<DIR2>"; empty text never does.
                if (viewItem.Text.Length > 0 && (viewItem.Text == "[..]" || viewItem.SubItems.Count > 2 && (viewItem.SubItems[2] == "<DIR>" || viewItem.SubItems[2] == "<DIR2>"))) bdir = true;

                if (viewItem.Selected) selfcolour = focusBrush;

                int iwi = iIco;
                int iy = 0;
                if (iIco > 0)
                {
                    // Centres the icon in the row: lineHeight 20 and a 16-pixel icon give a
                    // 2-pixel offset.
                    iy = (lineHeight - iIco) / 2;
                    
                    bunders = true;
                    // bunders means "no icon drawn yet": each match clears it, so later tests are
                    // skipped and only the final fallback draws a generic icon.
                    if (bunders)                                                                // Icon einfügen
                    {
                        if (bdir)
                        {
                            if (viewItem.Text == "[..]")
                            {
                                // Big icons copy an iIco-sized (32) source region, small ones the
                                // top-left 16×16, into the iIco square.
                                if (bIconBig)   
                                    gr.DrawImage(ResourceBitmap.BBack, new Rectangle(0, i * lineHeight + iy, iIco, iIco), 0, 0, iIco, iIco, GraphicsUnit.Pixel, imageAttr);
                                else
                                    gr.DrawImage(ResourceBitmap.Back, new Rectangle(0, i * lineHeight + iy, iIco, iIco), 0, 0, 16, 16, GraphicsUnit.Pixel, imageAttr);
                            }
                            else
                            {
                                // For directories the fourth sub-item selects a drive icon (USB,
                                // network, fixed disc, CD-ROM); any other value, or fewer
                                // sub-items, gives the folder icon.
                                if (viewItem.SubItems.Count > 3)
                                {
                                    if (bunders && (viewItem.SubItems[3] == "USB-DISC" || viewItem.SubItems[3] == "REMOVABLE"))
                                    {
                                        bunders = false;
                                        if (bIconBig)
                                            gr.DrawImage(ResourceBitmap.BUSB, new Rectangle(0, i * lineHeight + iy, iIco, iIco), 0, 0, iIco, iIco, GraphicsUnit.Pixel, imageAttr);
                                        else
                                            gr.DrawImage(ResourceBitmap.USB, new Rectangle(0, i * lineHeight + iy, iIco, iIco), 0, 0, 16, 16, GraphicsUnit.Pixel, imageAttr);
                                    }
                                    if (bunders && viewItem.SubItems[3] == "NETWORK")
                                    {
                                        bunders = false;
                                        if (bIconBig)
                                            gr.DrawImage(ResourceBitmap.BNetwork, new Rectangle(0, i * lineHeight + iy, iIco, iIco), 0, 0, iIco, iIco, GraphicsUnit.Pixel, imageAttr);
                                        else
                                            gr.DrawImage(ResourceBitmap.Network, new Rectangle(0, i * lineHeight + iy, iIco, iIco), 0, 0, 16, 16, GraphicsUnit.Pixel, imageAttr);
                                    }
                                    if (bunders && viewItem.SubItems[3] == "FIXED")
                                    {
                                        bunders = false;
                                        if (bIconBig)
                                            gr.DrawImage(ResourceBitmap.BDisc, new Rectangle(0, i * lineHeight + iy, iIco, iIco), 0, 0, iIco, iIco, GraphicsUnit.Pixel, imageAttr);
                                        else
                                            gr.DrawImage(ResourceBitmap.Disc, new Rectangle(0, i * lineHeight + iy, iIco, iIco), 0, 0, 16, 16, GraphicsUnit.Pixel, imageAttr);
                                    }
                                    if (bunders && viewItem.SubItems[3] == "CD-ROM")
                                    {
                                        bunders = false;
                                        if (bIconBig)
                                            gr.DrawImage(ResourceBitmap.BCDrom, new Rectangle(0, i * lineHeight + iy, iIco, iIco), 0, 0, iIco, iIco, GraphicsUnit.Pixel, imageAttr);
                                        else
                                            gr.DrawImage(ResourceBitmap.CDrom, new Rectangle(0, i * lineHeight + iy, iIco, iIco), 0, 0, 16, 16, GraphicsUnit.Pixel, imageAttr);
                                    }
                                }
                                if (bunders)
                                {
                                    if (bIconBig)
                                        gr.DrawImage(ResourceBitmap.BFolder, new Rectangle(0, i * lineHeight + iy, iIco, iIco), 0, 0, iIco, iIco, GraphicsUnit.Pixel, imageAttr);
                                    else
                                        gr.DrawImage(ResourceBitmap.Folder, new Rectangle(0, i * lineHeight + iy, iIco, iIco), 0, 0, 16, 16, GraphicsUnit.Pixel, imageAttr);
                                 }
                            }
                        }
                        else
                        {
                            string extension = "";
                            // The second sub-item is taken as the file extension, compared in
                            // lower case; a missing one yields an empty string and the generic
                            // file icon.
                            if(viewItem.SubItems.Count>1)extension=viewItem.SubItems[1].ToLower();
                            if (extension == ".exe") 
                            {
                                bunders = false;
                                if (bIconBig) 
                                    gr.DrawImage(ResourceBitmap.BFileExe, new Rectangle(0, i * lineHeight + iy, iIco, iIco), 0, 0, iIco, iIco, GraphicsUnit.Pixel, imageAttr);
                                else
                                    gr.DrawImage(ResourceBitmap.FileExe, new Rectangle(0, i * lineHeight + iy, iIco, iIco), 0, 0, 16, 16, GraphicsUnit.Pixel, imageAttr);
                            }
                            if (bunders && extension == ".dll")
                            {
                                bunders = false;
                                if (bIconBig)
                                    gr.DrawImage(ResourceBitmap.BFileDll, new Rectangle(0, i * lineHeight + iy, iIco, iIco), 0, 0, iIco, iIco, GraphicsUnit.Pixel, imageAttr);
                                else
                                    gr.DrawImage(ResourceBitmap.FileDll, new Rectangle(0, i * lineHeight + iy, iIco, iIco), 0, 0, 16, 16, GraphicsUnit.Pixel, imageAttr);
                            }
                            if (bunders)
                            {
                                if (extension == ".bmp" || extension == ".jpg" || extension == ".gif" || extension == ".jpeg" || extension == ".tif" || extension == ".png") 
                                {
                                    bunders = false;
                                    if (bIconBig)
                                        gr.DrawImage(ResourceBitmap.BFileBmp, new Rectangle(0, i * lineHeight + iy, iIco, iIco), 0, 0, iIco, iIco, GraphicsUnit.Pixel, imageAttr);
                                    else
                                        gr.DrawImage(ResourceBitmap.FileBmp, new Rectangle(0, i * lineHeight + iy, iIco, iIco), 0, 0, 16, 16, GraphicsUnit.Pixel, imageAttr);
                                }
                            }
                            if (bunders && extension == ".txt") 
                            {
                                bunders = false;
                                if (bIconBig)
                                    gr.DrawImage(ResourceBitmap.BFileTxt, new Rectangle(0, i * lineHeight + iy, iIco, iIco), 0, 0, iIco, iIco, GraphicsUnit.Pixel, imageAttr);
                                else
                                    gr.DrawImage(ResourceBitmap.FileTxt, new Rectangle(0, i * lineHeight + iy, iIco, iIco), 0, 0, 16, 16, GraphicsUnit.Pixel, imageAttr);
                            }
                            if (bunders && extension == ".par")
                            {
                                bunders = false;
                                if (bIconBig)
                                    gr.DrawImage(ResourceBitmap.BFilePar, new Rectangle(0, i * lineHeight + iy, iIco, iIco), 0, 0, iIco, iIco, GraphicsUnit.Pixel, imageAttr);
                                else
                                    gr.DrawImage(ResourceBitmap.FilePar, new Rectangle(0, i * lineHeight + iy, iIco, iIco), 0, 0, 16, 16, GraphicsUnit.Pixel, imageAttr);
                            }
                            if (bunders && extension == ".plc")
                            {
                                bunders = false;
                                if (bIconBig)
                                    gr.DrawImage(ResourceBitmap.BFilePlc, new Rectangle(0, i * lineHeight + iy, iIco, iIco), 0, 0, iIco, iIco, GraphicsUnit.Pixel, imageAttr);
                                else
                                    gr.DrawImage(ResourceBitmap.FilePlc, new Rectangle(0, i * lineHeight + iy, iIco, iIco), 0, 0, 16, 16, GraphicsUnit.Pixel, imageAttr);
                            }
                            if (bunders && extension == ".zip") 
                            {
                                bunders = false;
                                if (bIconBig)
                                    gr.DrawImage(ResourceBitmap.BFileZip, new Rectangle(0, i * lineHeight + iy, iIco, iIco), 0, 0, iIco, iIco, GraphicsUnit.Pixel, imageAttr);
                                else
                                    gr.DrawImage(ResourceBitmap.FileZip, new Rectangle(0, i * lineHeight + iy, iIco, iIco), 0, 0, 16, 16, GraphicsUnit.Pixel, imageAttr);
                            }
                            if (bunders)
                            {
                                if (extension == ".velretor" || extension == ".nc" || extension == ".prg") 
                                {
                                    bunders = false;
                                    if (bIconBig)
                                        gr.DrawImage(ResourceBitmap.BFileNc, new Rectangle(0, i * lineHeight + iy, iIco, iIco), 0, 0, iIco, iIco, GraphicsUnit.Pixel, imageAttr);
                                    else
                                        gr.DrawImage(ResourceBitmap.FileNc, new Rectangle(0, i * lineHeight + iy, iIco, iIco), 0, 0, 16, 16, GraphicsUnit.Pixel, imageAttr);
                                }
                            }
                            if (bunders && extension == ".pdf")
                            {
                                bunders = false;
                                if (bIconBig)
                                    gr.DrawImage(ResourceBitmap.BFilePdf, new Rectangle(0, i * lineHeight + iy, iIco, iIco), 0, 0, iIco, iIco, GraphicsUnit.Pixel, imageAttr);
                                else
                                    gr.DrawImage(ResourceBitmap.FilePdf, new Rectangle(0, i * lineHeight + iy, iIco, iIco), 0, 0, 16, 16, GraphicsUnit.Pixel, imageAttr);
                            }
                            if (bunders && extension == ".dxf") 
                            {
                                bunders = false;
                                if (bIconBig)
                                    gr.DrawImage(ResourceBitmap.BFileDxf, new Rectangle(0, i * lineHeight + iy, iIco, iIco), 0, 0, iIco, iIco, GraphicsUnit.Pixel, imageAttr);
                                else
                                    gr.DrawImage(ResourceBitmap.FileDxf, new Rectangle(0, i * lineHeight + iy, iIco, iIco), 0, 0, 16, 16, GraphicsUnit.Pixel, imageAttr);
                            }
                            if (bunders)
                            {
                                if (bIconBig)
                                    gr.DrawImage(ResourceBitmap.BFile, new Rectangle(0, i * lineHeight + iy, iIco, iIco), 0, 0, iIco, iIco, GraphicsUnit.Pixel, imageAttr);
                                else
                                    gr.DrawImage(ResourceBitmap.File, new Rectangle(0, i * lineHeight + iy, iIco, iIco), 0, 0, 16, 16, GraphicsUnit.Pixel, imageAttr);
                            }
                        }
                    }
                    
                }
                // Text is centred with the unclamped height: lineHeight 32 and lineHeightReal 14
                // put it 9 pixels below the row's top.
                iy = (lineHeight - lineHeightReal) / 2; 
                if (viewItem.All)
                {
                    int columnNr = 0;
                    int ipos = 0;
                    Rectangle rec;
                    // Each sub-item is drawn in the bounds of the header button at the same
                    // position; drawing stops as soon as there are more sub-items than header
                    // buttons.
                    foreach (string s in viewItem.SubItems)
                    {
                        columnNr++;
                        if (columnNr > theParent.theHeaderBar.buttons.Count)
                        {
                            return;
                        }
                        rec = theParent.theHeaderBar.buttons[columnNr - 1].Bounds;
                        // Only the first column is shifted right by the icon width.
                        if (columnNr > 1) iwi = 0;

                        // Column 1 and columns 6 onward are cut with "...", columns 2 and 3 are
                        // never cut, columns 4 and 5 are cut without a marker.
                        switch(columnNr)
                        {
                            case 2:
                            case 3:
                                ipos = 0;
                                break;
                            case 4:
                            case 5:
                                ipos = 1;
                                break;
                            default:
                                ipos = 2;
                                break;
                        }

                        string sw = Trim(s, rec.Width - 1 - iwi,ipos);
                        // Column 3 is right-aligned against its right edge minus 4 pixels; all
                        // others start 1 pixel right of their left edge.
                        if (columnNr != 3)
                            gr.DrawString(sw, Font, selfcolour, rec.Left + 1 + iwi, i * lineHeight + iy);  
                        else
                        {
                            StringFormat sf = new StringFormat();
                            sf.Alignment = StringAlignment.Far;
                            gr.DrawString(sw, Font, selfcolour, rec.Left+rec.Width-4 + iwi, i * lineHeight + iy, sf); 
                            sf.Dispose();
                        }
                    }
                }
                else
                {
                    // Single-column mode draws only the first sub-item, not Text, cut with "..."
                    // to the control width minus the icon column.
                    string sw = Trim(viewItem.SubItems[0], this.Width - iwi,2);
                    gr.DrawString(sw, Font, selfcolour, 1 + iwi, i * lineHeight + iy);
                }
            }
        }

        /// <summary>
        /// Fits text into buttonWidth pixels. Type 0 returns it unchanged, as does text already
        /// narrower than the width. Otherwise characters are added one at a time while the measured
        /// width stays within the budget; type 2 first reserves the width of "..." and appends it.
        /// Example: budget 50, "..." 10 wide: characters are kept up to 40 pixels, then "..." is
        /// added; type 1 returns the cut text alone, while any other type appends "..." without
        /// reserving room for it.
        /// </summary>
        private string Trim(string inputText, int buttonWidth, int type)
        {
            if (type == 0) { return inputText; }
            // Falls back to a screen Graphics for measuring when no buffer exists.
            if (graphicsBuffer == null) graphicsBuffer = this.CreateGraphics();
            if ((int)(graphicsBuffer.MeasureString(inputText, Font).Width) < buttonWidth)
            {
                return inputText;
            }
            if (type == 2)
            {
                buttonWidth -= (int)(graphicsBuffer.MeasureString("...", Font).Width);
            }
            string returnString = "";

            foreach (char ch in inputText)
            {
                if ((int)(graphicsBuffer.MeasureString(returnString + ch, Font).Width) > buttonWidth)
                {
                    break;
                }
                returnString += ch;
            }
            if (type == 1)
            {
                return returnString;
            }
            return returnString + "...";
        }
        
        /// <summary>
        /// Disposes the designer container; buffers, brushes and the scroll bar are released in
        /// OnHandleDestroyed instead.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;

        #region Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        }
        #endregion
    }
}
