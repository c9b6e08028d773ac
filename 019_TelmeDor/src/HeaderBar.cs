/*
 * Draws a two-row header above a list view and holds its column header buttons, plus two scroll
 * bars that refuse focus. The top row shows disk space text, or a process label while ReadProcess
 * is set, on the left and file and folder counts, or a progress count, on the right. The lower row
 * holds NCTColumnHeader buttons laid end to end. Keys, clicks and drags on the bar or its buttons
 * are forwarded to the parent's item area, and resizing re-lays the buttons and moves the item
 * area to sit just below the bar. Disk strings are rebuilt whenever the total or free byte counts
 * change, and repainting picks up the new text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace TelmeDor
{
    /// <summary>A ListView Header with buttons</summary>
    public class HeaderBar : UserControl
    {
        /// <summary>
        /// Denominator of the "numberFile/NumberMax" progress text drawn while bReadProcess is
        /// true.
        /// </summary>
        public int NumberMax;
        string strFileDir = "";
        /// <summary>
        /// Measured width of the right-hand counts text plus 2 pixels, used to clear its background
        /// before drawing it.
        /// </summary>
        int iDirwidth = 0;
        /// <summary>
        /// Last size seen by OnResize, so layout only reruns when width or height really changes.
        /// </summary>
        int oldWidth = 0;
        int oldHeight = 0;
        bool fAll = true;
        SolidBrush brushBack = new SolidBrush(SystemColors.Control);
        public List<NCTColumnHeader> buttons = new List<NCTColumnHeader>();
        /// <summary>
        /// Both disk strings are kept so that either byte-count setter can rebuild strAllSpace with
        /// the other value's last text; both start at "0".
        /// </summary>
        string strFreeSpace = "0"; // Free Bytes Free on Disk, string
        string strTotalSpace = "0"; // Total Bytes on Disk, string
        private SolidBrush brush;
        private MultiListView theParent;
        /// <summary>
        /// Running x position where AddButton places the next button; it grows by each button's
        /// width.
        /// </summary>
        private int buttonPos = 0;
        private const int offset = 4;
        /// <summary>
        /// Height of a measured "W" in the current font, used as the height of the text row and as
        /// the y offset of the button row.
        /// </summary>
        private int lineHeight;
        private StringFormat sFormat = new StringFormat();
        string strProcess = "";
        private UInt64 freeBytesAvail;           // Free for user
        private UInt64 totalNumOfBytes;          // All
        private UInt64 totalNumOfFreeBytes;      // All Free
        private string strAllSpace;
        private int numberFile;
        private int numberFolder;
        private bool bReadProcess;
        /// <summary>
        /// Set on the first paint; afterwards ReCalculateItems gives spare width to the first
        /// button instead of the last.
        /// </summary>
        bool bPaint;
        /// <summary>
        /// Set by a drag that ends on a button, read and cleared by ReCalculateItems.
        /// </summary>
        bool setbymouse;
        /// <summary>
        /// Button-local x of the mouse press, subtracted from later move positions to get the drag
        /// distance.
        /// </summary>
        int startMouseX = 0;
        bool bdown;
        /// <summary>Construcotr</summary>
        public HeaderBar()
        {
            // The brush must exist before anything reads ForeColor through it; the overridden
            // ForeColor setter keeps its colour in step afterwards.
            brush = new SolidBrush(ForeColor);
            InitializeComponent();
            sFormat.Alignment = StringAlignment.Far;
            // A temporary Graphics measures one line of text; it is disposed at once because only
            // the height is kept.
            Graphics g = CreateGraphics();
            lineHeight = Convert.ToInt32(g.MeasureString("W", this.Font).Height);
            g.Dispose();
            // Two rows (text line and button row) plus offset padding above and below; this
            // replaces the 25-pixel height from InitializeComponent.
            Height = lineHeight * 2 + TelmeDor.HeaderBar.offset * 2;
            // With no byte counts yet, the disk text shows the resource template filled with "0"
            // and "0".
            strAllSpace = DiskFreeSpace(strFreeSpace, strTotalSpace);
            strProcess = ResourceDirectory.ReadProcess;
            Click += new EventHandler(HeaderBar_Click);
            TabStop = true;
        }

        /// <summary>Construcotr</summary>
        /// <param name="Parent">The ListView</param>
        public HeaderBar(MultiListView Parent)
        {
            brush = new SolidBrush(ForeColor);
            InitializeComponent();
            theParent = Parent;
            sFormat.Alignment = StringAlignment.Far;
            Graphics g = CreateGraphics();
            lineHeight = Convert.ToInt32(g.MeasureString("W", this.Font).Height);
            g.Dispose();
            Height = lineHeight * 2 + TelmeDor.HeaderBar.offset * 2;
            strAllSpace = DiskFreeSpace(strFreeSpace, strTotalSpace);
            strProcess = ResourceDirectory.ReadProcess;
            Click += new EventHandler(HeaderBar_Click);
        }

        /// <summary>Set colours of headers</summary>
        public void SetColors(Color HeaderBack, Color HeaderText, Color HeaderBorder)
        {
            BackColor = HeaderBack;
            ForeColor = HeaderText;
            brush.Color = HeaderText;
            // Every child control is cast to NCTColumnHeader here, so any other kind of child
            // would throw InvalidCastException.
            foreach (NCTColumnHeader ncth in this.Controls)
            {
                ncth.SetColors(HeaderBack, HeaderText, HeaderBorder);
            }
        }

        /// <summary>
        /// Takes focus on click so that later key presses arrive at OnKeyDown and OnKeyUp and are
        /// passed on.
        /// </summary>
        private void HeaderBar_Click(object sender, EventArgs e)
        {
            Focus();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (theParent != null && theParent.theItemArea != null)
            {
                theParent.theItemArea.OnKeyDownFromOutside(e);
            }
            base.OnKeyDown(e);
        }
        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (theParent != null && theParent.theItemArea != null)
            {
                theParent.theItemArea.OnKeyUpFromOutside(e);
            }
            // Up and Down move the parent's focused item only when no modifier is held; the item
            // area still receives every key first.
            if (!e.Alt && !e.Control && !e.Shift)
            {
                if (e.KeyCode == Keys.Up && theParent != null)
                {
                    theParent.FocusedItemUp();
                }
                if (e.KeyCode == Keys.Down && theParent != null)
                {
                    theParent.FocusedItemDown();
                }
            }
            base.OnKeyUp(e);
        }


        protected override void OnHandleDestroyed(EventArgs e)
        {
            // When the handle is only being recreated, the brushes, format and buttons must
            // survive, so cleanup is skipped.
            if (RecreatingHandle)
            {
                base.OnHandleDestroyed(e);
                return;
            }
            if (sFormat != null) sFormat.Dispose();
            sFormat = null;
            if (brush != null) brush.Dispose();
            brush = null;
            if (brushBack != null) brushBack.Dispose();
            brushBack = null;
            // Every handler attached in AddButton is detached before each button is disposed;
            // afterwards buttons and theParent are null, so this instance is not meant to lay out
            // again.
            if (buttons != null)
            {
                foreach (NCTColumnHeader ncth in buttons)
                {
                    ncth.MouseUp -= newButton_MouseUp;
                    ncth.MouseMove -= newButton_MouseMove;
                    ncth.MouseDown -= newButton_MouseDown;
                    ncth.KeyDown -= NewButton_KeyDown;
                    ncth.KeyUp -= NewButton_KeyUp;
                    ncth.Click -= newButton_Click;
                    ncth.GotFocus -= NewButton_GotFocus;
                    ncth.Dispose();
                }
                buttons.Clear();
            }
            buttons = null;
            theParent = null;
            base.OnHandleDestroyed(e);
        }

        /// <summary>Sets Free bytes, or total free space on disk, in a form of string</summary>
        private string FromByteToKByte(UInt64 number)
        {
            // Integer division drops any remainder, then digits are copied from the right with a
            // space before each complete group of three. For example, 5000000 bytes gives "4882",
            // built as "2", "82", "882", " 882", "4 882"; 0 gives "0".
            string prestr = (number / 1024).ToString(); string k = "";
            int g = 0;
            for (int i = prestr.Length; i > 0; i--)
            {
                g++;
                k = prestr[i - 1].ToString() + k;
                if (g % 3 == 0 && i > 1) k = " " + k;
            }
            return k;
        }

        /// <summary>Returns the string "xx / yy" from Resources 'free' and 'all'</summary>
        private string DiskFreeSpace(string free, string all)
        {
            // Fills the resource format string with free as argument 0 and all as argument 1.
            return string.Format(ResourceDirectory.DiskSizeFree, free, all);
        }
        public UInt64 NumberOfBytesFreeAvail
        {
            get
            {
                return this.freeBytesAvail;
            }
            // Only stores the value; unlike the other two byte setters it does not rebuild any
            // display string.
            set
            {
                if (this.freeBytesAvail != value)
                {
                    this.freeBytesAvail = value;
                }
            }
        }
        public UInt64 NumberOfBytesTotal
        {
            get
            {
                return this.totalNumOfBytes;
            }
            set
            {
                // The equality check avoids reformatting when the same total is set again; nothing
                // is repainted here, so the new text appears on the next paint.
                if (this.totalNumOfBytes != value)
                {
                    this.totalNumOfBytes = value;
                    this.strTotalSpace = FromByteToKByte(value);
                    this.strAllSpace = DiskFreeSpace(strFreeSpace, strTotalSpace);
                }
            }
        }
        public int NumberFile
        {
            get
            {
                return numberFile;
            }
            set
            {
                numberFile = value;
            }
        }
        public int NumberFolder
        {
            get
            {
                return numberFolder;
            }
            set
            {
                numberFolder = value;
            }
        }

        public UInt64 NumberOfBytesTotalFree
        {
            get
            {
                return this.totalNumOfFreeBytes;
            }
            set
            {
                if (this.totalNumOfFreeBytes != value)
                {
                    this.totalNumOfFreeBytes = value;
                    this.strFreeSpace = FromByteToKByte(value);
                    this.strAllSpace = DiskFreeSpace(strFreeSpace, strTotalSpace);
                }
            }
        }

        public bool All
        {
            get
            {
                return fAll;
            }
            set
            {
                // When false, every child is hidden and only the first button is shown again, if
                // one exists.
                fAll = value;
                if (fAll)
                {
                    foreach (Control c in Controls) c.Visible = true;
                }
                else
                {
                    foreach (Control c in Controls) c.Visible = false;
                    if (buttons != null && buttons.Count > 0 && buttons[0] != null) buttons[0].Visible = true;
                }
            }
        }

        public bool ReadProcess
        {
            get
            {
                return bReadProcess;
            }
            set
            {
                // Turning it on repaints so OnPaint switches to the process label and the
                // numberFile/NumberMax text; any exception from Invalidate is discarded.
                bReadProcess = value;
                try
                {
                    if (bReadProcess)
                        this.Invalidate();
                }
                catch { }
            }
        }
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
                // The null check covers calls made before the constructor creates the brush or
                // after OnHandleDestroyed clears it.
                if (brush != null) brush.Color = value;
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
                // Off the CE platform the font is always applied; on CE it is applied only when
                // name, size or style differ from the current font.
                if (!Config.GetPlatformCE || base.Font.Name != value.Name || base.Font.Size != value.Size ||
                    base.Font.Style != value.Style)
                {
                    base.Font = value;
                    Graphics g = CreateGraphics();
                    lineHeight = Convert.ToInt32(g.MeasureString("W", value).Height);
                    g.Dispose();

                    foreach (Control c in Controls)
                    {
                        c.Font = value;
                        // Each button is one line tall plus offset padding on both sides, and the
                        // bar height is recomputed from the new lineHeight to match.
                        c.Height = lineHeight + offset * 2;
                    }
                    Height = lineHeight * 2 + TelmeDor.HeaderBar.offset * 2;
                }
            }
        }

        protected override void OnResize(EventArgs e)
        {
            if (oldWidth != Width || oldHeight != Height)
            {
                oldWidth = Width;
                oldHeight = Height;
                base.OnResize(e);
                ReCalculateItems();
                if (theParent != null && theParent.theItemArea != null)
                {
                    // Keeps the item area's top edge equal to this bar's height so the list starts
                    // right under the header.
                    if (theParent.theItemArea.Location.Y != Height)
                    {
                        theParent.theItemArea.Location = new System.Drawing.Point(0, Height);
                    }
                }
                this.Invalidate();
            }
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            bPaint = true;
            if (bReadProcess)
            {
                // Progress form, for example 12/40, replaces the file and folder counts while a
                // read is running.
                strFileDir = numberFile + "/" + NumberMax;
            }
            else
            {
                strFileDir = string.Format(ResourceDirectory.DiskNumberFileDir, numberFile, numberFolder);
            }
            iDirwidth = Convert.ToInt32(e.Graphics.MeasureString(strFileDir, this.Font).Width) + 2;
            if (bReadProcess)
            {
                e.Graphics.DrawString(strProcess, this.Font, brush, 5F, 0);
            }
            else
            {
                e.Graphics.DrawString(strAllSpace, this.Font, brush, 5F, 0);
            }
            brushBack.Color = BackColor;
            // The rectangle behind the right-hand text is painted with the back colour first, so
            // shorter new text does not leave traces of wider old text.
            e.Graphics.FillRectangle(brushBack, this.Width - iDirwidth, 0, iDirwidth, lineHeight);
            // Far alignment with x at the client width right-aligns the counts against the bar's
            // right edge.
            e.Graphics.DrawString(strFileDir, this.Font, brush, this.ClientSize.Width, 0, sFormat);
            base.OnPaint(e);
        }

        void RelocateButtons()
        {
            if (theParent != null)
            {
                Graphics g = CreateGraphics();
                int iposX = 0;
                int j;

                // Columns map to child controls by index: index 0 measures each item's Text,
                // higher indexes measure SubItems at the same index, and items without that
                // sub-item are ignored.
                foreach (Control nh in Controls)
                {
                    int maxWidth = 0;
                    //calculate max. width of SubItems in asscociated Column
                    foreach (MultiListViewItem mvi in theParent.Items)
                    {
                        string mviText = "";
                        int indOfNh = this.Controls.IndexOf(nh);
                        bool bIsShow = true;
                        if (indOfNh == 0)
                        {
                            mviText = mvi.Text;
                        }
                        else
                        {
                            if (indOfNh < mvi.SubItems.Count) mviText = mvi.SubItems[this.Controls.IndexOf(nh)];
                            else bIsShow = false;
                        }
                        if (bIsShow)
                        {
                            j = (int)g.MeasureString(mviText, this.Font).Width;
                            if (j > maxWidth)
                            {
                                maxWidth = j;
                            }
                        }
                    }
                    //add extra 4 pixel free space around text
                    maxWidth += 4;

                    // Buttons only grow to fit their widest content plus 4 pixels and never
                    // shrink; each is then placed on the lower row right after the previous one.
                    if (maxWidth > nh.Width)
                    {
                        nh.Size = new System.Drawing.Size(maxWidth, nh.Height);
                    }
                    nh.Location = new System.Drawing.Point(iposX, lineHeight);
                    iposX += nh.Width;
                }
                g.Dispose();
            }
        }

        /// <summary>Adds a button to headerbar</summary>
        public void AddButton(string s)
        {
            // Create buttons
            NCTColumnHeader newButton = new NCTColumnHeader();
            newButton.TabStop = true;
            newButton.Text = s;
            newButton.MouseUp += new MouseEventHandler(newButton_MouseUp);
            newButton.MouseMove += new MouseEventHandler(newButton_MouseMove);
            newButton.MouseDown += new MouseEventHandler(newButton_MouseDown);
            newButton.KeyDown += new KeyEventHandler(NewButton_KeyDown);
            newButton.KeyUp += new KeyEventHandler(NewButton_KeyUp);
            newButton.Click += new EventHandler(newButton_Click);
            newButton.GotFocus += new EventHandler(NewButton_GotFocus);
            // New buttons take the bar's current back and text colours, so SetColors must be
            // called again to restyle them later.
            newButton.SetColors(BackColor, ForeColor, VELRETORColors.ActiveBorderColor);
            buttons.Add(newButton);

            Graphics g = CreateGraphics();
            SizeF size = g.MeasureString(s, this.Font);
            g.Dispose();
            // Width and height are the measured text plus offset padding on each side.
            newButton.Size = new System.Drawing.Size((int)size.Width + 2 * offset, (int)size.Height + 2 * offset);
            newButton.Location = new System.Drawing.Point(buttonPos, 0);
            buttonPos += newButton.Width;
            Controls.Add(newButton);

            // Setting Size to the summed button width raises OnResize, which re-lays all buttons
            // with ReCalculateItems on the lower row.
            Size = new System.Drawing.Size(buttonPos, newButton.Height + lineHeight);

            // theItemArea is used here without a null check, unlike the other parent calls.
            if (theParent != null)
                theParent.theItemArea.Location = new System.Drawing.Point(0, Height);
        }

        /// <summary>
        /// Repeats the bar's own key-up behaviour so keys act the same whether a button or the bar
        /// has focus.
        /// </summary>
        private void NewButton_KeyUp(object sender, KeyEventArgs e)
        {
            if (theParent != null && theParent.theItemArea != null)
            {
                theParent.theItemArea.OnKeyUpFromOutside(e);
            }
            if (!e.Alt && !e.Control && !e.Shift)
            {
                if (e.KeyCode == Keys.Up && theParent != null)
                {
                    theParent.FocusedItemUp();
                }
                if (e.KeyCode == Keys.Down && theParent != null)
                {
                    theParent.FocusedItemDown();
                }
            }
        }

        private void NewButton_KeyDown(object sender, KeyEventArgs e)
        {
            if (theParent != null && theParent.theItemArea != null)
            {
                theParent.theItemArea.OnKeyDownFromOutside(e);
            }
        }
        private void NewButton_GotFocus(object sender, EventArgs e)
        {

        }
        private void newButton_Click(object sender, EventArgs e)
        {
            // Click fires ButtonClickEventValue only when the button reports MoveMousePos false,
            // so a press that ended as a drag does not also count as a click.
            if (!((NCTColumnHeader)sender).MoveMousePos)
                ButtonClickFire(sender, e);
        }

        private void newButton_MouseUp(object sender, MouseEventArgs e)
        {
            bdown = false;
            if (theParent != null && theParent.theItemArea != null)
            {
                theParent.theItemArea.bMouseMove = false;
                theParent.theItemArea.Invalidate();
            }
            // After a drag, setbymouse makes ReCalculateItems stretch the last button to fill and
            // clamp its overflow, then the whole item area repaints with the new widths.
            if (((NCTColumnHeader)sender).MoveMousePos)
            {
                setbymouse = true;
                this.ReCalculateItems();
                if (theParent != null) theParent.theItemArea.InvalidateAll();
            }
            this.Focus();
        }

        private void newButton_MouseMove(object sender, MouseEventArgs e)
        {
            // Mouse positions are moved from button coordinates into bar coordinates by adding the
            // button's location before raising the bar's own event.
            this.OnMouseMove(new MouseEventArgs(e.Button, 1, e.X + ((Control)sender).Location.X, e.Y + ((Control)sender).Location.Y, 0));
            if (theParent != null && theParent.theItemArea != null)
            {
                theParent.theItemArea.bMouseMove = ((NCTColumnHeader)sender).MoveMousePos;
                if (theParent.theItemArea.bMouseMove && bdown)
                {
                    // While the button is held and moving, the item area gets the drag distance
                    // since the press, for example 130 - 100 = 30 pixels, and repaints; otherwise
                    // the distance resets to 0.
                    theParent.theItemArea.mouseMovePos = e.X - startMouseX;
                    theParent.theItemArea.Invalidate();
                }
                else
                {
                    theParent.theItemArea.mouseMovePos = 0;
                }
            }
        }

        private void newButton_MouseDown(object sender, MouseEventArgs e)
        {
            bdown = true;
            // The press is forwarded in bar coordinates, while startMouseX keeps the button-local
            // x used by later move events.
            this.OnMouseDown(new MouseEventArgs(e.Button, 1, e.X + ((Control)sender).Location.X, e.Y + ((Control)sender).Location.Y, 0));
            startMouseX = e.X;
            if (theParent != null && theParent.theItemArea != null)
            {
                theParent.theItemArea.SetMousePoint(e.X + ((Control)sender).Left, e.Y + ((Control)sender).Top);
            }
        }

        /// <summary>Resizes buttons and put them to ok locations</summary>
        public void ReCalculateItems()
        {
            SuspendLayout();

            NCTColumnHeader nch;
            bool grow = false;
            for (int i = 0; i < buttons.Count; i++)
            {
                nch = buttons[i];
                // GetItemLocation reads the previous button's position, so buttons must be placed
                // in ascending index order, as this loop does.
                nch.Location = GetItemLocation(i);
                if (i == buttons.Count - 1)
                {
                    if (nch.Location.X < Width)
                    {
                        if (nch.Location.X + nch.Width < Width)
                        {
                            // Spare width goes to the last button before the first paint or after
                            // a drag; otherwise it goes to the first button. Example with width
                            // 300 and buttons 100, 80, 60: the last grows to 120, or the first
                            // grows by 60 to 160 and the rest shift to 160 and 240.
                            if (!bPaint || setbymouse)
                            {
                                //size last button to fit header width
                                nch.Width = Width - nch.Location.X;
                            }
                            else
                            {
                                grow = true;
                                //resize first button to compensate
                                buttons[0].Width += Width - (nch.Location.X + nch.Width);
                            }
                        }
                    }
                }
            }
            if (grow)
            {
                //rearrange buttons
                for (int i = 0; i < buttons.Count; i++)
                {
                    nch = buttons[i];
                    nch.Location = GetItemLocation(i);
                }
            }
            if (setbymouse)
            {
                // Only with three or more buttons: an overflowing visible last button is cut to at
                // most 50 pixels, or widened to reach the right edge if that is shorter. A width
                // under 50 is left unchanged; for example, left 280, width 100 and bar width 300
                // gives width 50.
                int lastitemind = buttons.Count - 1;
                if (lastitemind > 1)
                {
                    if (buttons[lastitemind].Visible)
                    {
                        if ((buttons[lastitemind].Left + buttons[lastitemind].Width) > Width)
                        {
                            int rz = buttons[lastitemind].Width;
                            if (rz > 50)
                            {
                                rz = 50;
                            }
                            if ((buttons[lastitemind].Left + rz) < Width)
                            {
                                rz = Width - buttons[lastitemind].Left;
                            }
                            if (rz > 49)
                            {
                                buttons[lastitemind].Width = rz;
                            }
                        }
                    }
                }
            }
            setbymouse = false;
            // Layout stays suspended during all of the moves above and resumes without forcing an
            // immediate layout pass.
            ResumeLayout(false);
        }
        /// <summary>Return a location depending last button</summary>
        private Point GetItemLocation(int index)
        {
            // Index 0 starts at x 0 on the button row below the text line; every other button
            // starts at the previous one's right edge.
            Point to = new Point(0, lineHeight);
            if (index != 0)
            {
                to.X = buttons[index - 1].Location.X;
                to.X += buttons[index - 1].Size.Width;
            }
            return to;
        }

        public delegate void ButtonClickEvent(object sender, EventArgs e);
        public event ButtonClickEvent ButtonClickEventValue;
        /// <summary>
        /// Raised only for non-drag button clicks, with the clicked button as sender.
        /// </summary>
        private void ButtonClickFire(object sender, EventArgs e)
        {
            if (ButtonClickEventValue != null)
            {
                ButtonClickEventValue(sender, e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Frees the designer container; the brushes and buttons are released in
            // OnHandleDestroyed instead.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "HeaderBar";
            this.Size = new System.Drawing.Size(150, 25);
            this.ResumeLayout(false);

        }

    }

    public class NCTVScrollBar : VScrollBar
    {
        /// <summary>
        /// Not selectable, so tabbing and clicks do not give this scroll bar focus.
        /// </summary>
        public NCTVScrollBar()
        {
            SetStyle(ControlStyles.Selectable, false);
        }
        protected override void DefWndProc(ref Message m)
        {
            // Both messages are answered with result 3 before the base class sees them, so their
            // default processing never runs; the same checks are repeated in WndProc below.
            if (m.Msg == 0x21)
            { // WM_MOUSEACTIVATE
                m.Result = (IntPtr)3;
                return;
            }
            if (m.Msg == 0x7)
            { // WM_SETFOCUS 
                m.Result = (IntPtr)3;
                return;
            }

            base.DefWndProc(ref m);
        }
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x21)
            { // WM_MOUSEACTIVATE
                m.Result = (IntPtr)3;
                return;
            }
            if (m.Msg == 0x7)
            { // WM_SETFOCUS 
                m.Result = (IntPtr)3;
                return;
            }

            base.WndProc(ref m);
        }
    }

    public class NCTHScrollBar : HScrollBar
    {
        public NCTHScrollBar()
        {
            // Same focus refusal as the vertical bar: not selectable, and the mouse-activate and
            // set-focus messages are answered before default handling in both overrides.
            SetStyle(ControlStyles.Selectable, false);
        }
        protected override void DefWndProc(ref Message m)
        {
            if (m.Msg == 0x21)
            { // WM_MOUSEACTIVATE
                m.Result = (IntPtr)3;
                return;
            }
            if (m.Msg == 0x7)
            { // WM_SETFOCUS 
                m.Result = (IntPtr)3;
                return;
            }

            base.DefWndProc(ref m);
        }
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x21)
            { // WM_MOUSEACTIVATE
                m.Result = (IntPtr)3;
                return;
            }
            if (m.Msg == 0x7)
            { // WM_SETFOCUS 
                m.Result = (IntPtr)3;
                return;
            }

            base.WndProc(ref m);
        }
    }
}
