/*
 * Draws a grid of ScrElement cells held in the parent MyScrollableControl's Elements array. Mouse,
 * key and click input goes to the cell under the pointer, or back to the parent when there is no
 * cell. Painting uses two offscreen bitmaps: a normal paint redraws the clipped cells into
 * m_bmpOffscreen and copies it out. A ScrollUp/Down/Left/Right call sets ScrollEvent, so the next
 * paint shifts the previous frame by one cell, redraws only the exposed strip and swaps the
 * bitmaps. Every coordinate conversion reads the parent's bmpSize, RailWidth and
 * AutoScrollPosition, the last used in cell units. Mouse-down arguments are kept so later click
 * and double-click events act on the cell first pressed.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using MelbeDor.Elements;

namespace ScrollableControl
{
    public class ScrClientArea : Control
    {
        /// <summary>
        /// Shared by all instances for clearing cells and the area past the grid. StaticDispose
        /// releases it and sets it to null, and StaticInit creates a new one only when it is null.
        /// </summary>
        public static SolidBrush whiteBrush = new SolidBrush(Color.White);

        /// <summary>
        /// Holds the last full frame. OnPaint copies it out, and during a scroll it is the image
        /// that gets shifted. It is created lazily in OnPaint or OnResize.
        /// </summary>
        Bitmap m_bmpOffscreen = null;
        /// <summary>
        /// Scratch frame for scroll painting. After a scroll paint it swaps roles with
        /// m_bmpOffscreen, so the newest frame always ends up in m_bmpOffscreen.
        /// </summary>
        Bitmap m_scrollOffScreen = null;
        /// <summary>
        /// Last mouse-down arguments. OnClick, OnDoubleClick and MouseDownItem find their cell from
        /// these, not from the click event itself.
        /// </summary>
        MouseEventArgs fMouseDownArg = null;
        /// <summary>
        /// Set in WndProc for each mouse message from the message extra info, and written only to
        /// the debug log.
        /// </summary>
        bool bMouseFromTouch = false;

        private enum eScrollEvent
        {
            None,
            Up,
            Down,
            Left,
            Right
        }

        /// <summary>
        /// Set by the Scroll methods and reset to None at the end of every OnPaint, so only the one
        /// paint right after a scroll call takes the shifting path.
        /// </summary>
        eScrollEvent ScrollEvent;

        /// <summary>
        /// Left empty so the background is never erased before OnPaint, which covers the control by
        /// copying a whole bitmap.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent) { }
        /// <summary>
        /// Turns a pixel offset into a cell count rounded up, offset by the parent's RailWidth.
        /// With bmpSize 16, pixel 40 gives 2 + 1 + RailWidth and pixel 32 gives 2 + RailWidth.
        /// </summary>
        private int ConvertToIndexRoundUp(int pixel)
        {
            MyScrollableControl par = (MyScrollableControl)Parent;
            if (pixel % par.bmpSize != 0)
                return (pixel / par.bmpSize) + 1 + par.RailWidth;
            return (pixel / par.bmpSize) + par.RailWidth;
        }
        private int Min(int a, int b, int c)
        {
            return Math.Min(a, Math.Min(b, c));
        }

        public static void StaticDispose()
        {
            whiteBrush.Dispose();
            whiteBrush = null;
        }
        public static void StaticInit()
        {
            if (whiteBrush == null)
                whiteBrush = new SolidBrush(Color.White);
        }
        /// <summary>
        /// Clears to white the strips right of the last column and below the last row, then paints
        /// the cells that meet clipRect. Example: 10 columns, scroll X 4 and bmpSize 16 put the
        /// column edge at (10 - 4) * 16 = 96, so with width 200 the strip 96..200 is cleared.
        /// </summary>
        private void PaintWithoutDoubleBuffering(Graphics g, Rectangle clipRect)
        {
            MyScrollableControl par = (MyScrollableControl)Parent;
            Point LeftUpIndex = GetLeftUpIndex(ref clipRect);
            Point mSize = ArraySize;
            Point RightDownIndex = GetRightDownIndex(ref clipRect, ref LeftUpIndex, mSize);
            int hittablePosX = (mSize.X - par.AutoScrollPosition.X) * par.bmpSize;
            if (hittablePosX < this.Size.Width)
            {
                g.FillRectangle(whiteBrush,
                    new Rectangle(hittablePosX, 0, this.Size.Width - hittablePosX, this.Size.Height));
            }
            int hittablePosY = (mSize.Y - par.AutoScrollPosition.Y) * par.bmpSize;
            if (hittablePosY < this.Size.Height)
            {
                g.FillRectangle(whiteBrush,
                    new Rectangle(0, hittablePosY, this.Size.Width, this.Size.Height - hittablePosY));
            }

            PaintAllElementOnScreen(g, ref LeftUpIndex, ref RightDownIndex);
        }
        /// <summary>
        /// Column and row counts of the parent's Elements array, with X from dimension 0 and Y from
        /// dimension 1.
        /// </summary>
        private Point ArraySize
        {
            get
            {
                MyScrollableControl par = (MyScrollableControl)Parent;
                return new Point(par.Elements.GetUpperBound(0) + 1, par.Elements.GetUpperBound(1) + 1);
            }
        }
        /// <summary>
        /// Exclusive end cell of the range to paint. It is the smallest of three values: the clip
        /// size in cells plus one, the array size, and the rounded-up clip edge; the first and last
        /// are offset by LeftUpIndex. Example: width 100, bmpSize 16, LeftUpIndex.X 5 and 10
        /// columns give at most min(6 + 1 + 5, 10) = 10.
        /// </summary>
        private Point GetRightDownIndex(ref Rectangle clipRect, ref Point LeftUpIndex, Point mSize)
        {
            MyScrollableControl par = (MyScrollableControl)Parent;
            Point RightDownIndex = new Point(
                Min((clipRect.Width  / par.bmpSize) + 1 + LeftUpIndex.X, mSize.X, ConvertToIndexRoundUp(clipRect.Right) + LeftUpIndex.X),
                Min((clipRect.Height / par.bmpSize) + 1 + LeftUpIndex.Y, mSize.Y, ConvertToIndexRoundUp(clipRect.Bottom) + LeftUpIndex.Y));
            // Keeps the end from falling before the start, so an empty or past-the-end clip yields
            // an empty range and the paint loops do nothing.
            if (RightDownIndex.Y < LeftUpIndex.Y) RightDownIndex.Y = LeftUpIndex.Y;
            if (RightDownIndex.X < LeftUpIndex.X) RightDownIndex.X = LeftUpIndex.X;
            return RightDownIndex;
        }
        /// <summary>
        /// First cell touched by the clip, in array indices: the clip offset divided down to cells
        /// plus the scroll position. Example: clip X 40, bmpSize 16 and scroll X 3 give column 5.
        /// </summary>
        private Point GetLeftUpIndex(ref Rectangle clipRect)
        {
            MyScrollableControl par = (MyScrollableControl)Parent;
            return new Point(par.AutoScrollPosition.X + (clipRect.X / par.bmpSize), par.AutoScrollPosition.Y + (clipRect.Y / par.bmpSize));
        }
        /// <summary>
        /// Paints the half-open range from LeftUpIndex to RightDownIndex in three full passes. The
        /// first fills white any cell that is null or past the array, the second calls each
        /// element's Paint, and the third calls PaintBubble, so bubbles lie above every
        /// neighbouring element. Passing current (-1,0) makes elements place themselves from the
        /// scroll position.
        /// </summary>
        protected virtual void PaintAllElementOnScreen(Graphics g, ref Point LeftUpIndex, ref Point RightDownIndex)
        {
            MyScrollableControl par = (MyScrollableControl)Parent;
            Point mSize = ArraySize;
            // Here cy walks columns (X) and cx walks rows (Y), from the last cell back to the
            // first.
            for (int cy = RightDownIndex.X - 1; cy >= LeftUpIndex.X; cy--)
            {
                for (int cx = RightDownIndex.Y - 1; cx >= LeftUpIndex.Y; cx--)
                {
                    if ((cy >= mSize.X) || (cx >= mSize.Y) || (par.Elements[cy, cx] == null))
                    {
                        g.FillRectangle(whiteBrush,
                            new Rectangle((cy - par.AutoScrollPosition.X) * par.bmpSize, (cx - par.AutoScrollPosition.Y) * par.bmpSize, par.bmpSize, par.bmpSize));
                    }
                }
            }
            for (int cy = RightDownIndex.X-1; cy >= LeftUpIndex.X; cy--)
            {
                for (int cx = RightDownIndex.Y-1; cx >= LeftUpIndex.Y; cx--)
                {
                    if ((cy < mSize.X) && (cx < mSize.Y) && (par.Elements[cy, cx] != null))
                    {
                        par.Elements[cy, cx].Paint(g, new Point(-1,0));
                    }
                }
            }
            for (int cy = RightDownIndex.X-1; cy >= LeftUpIndex.X; cy--)
            {
                for (int cx = RightDownIndex.Y-1; cx >= LeftUpIndex.Y; cx--)
                {
                    if ((cy < mSize.X) && (cx < mSize.Y) && (par.Elements[cy, cx] != null))
                    {
                        par.Elements[cy, cx].PaintBubble(g, new Point(-1,0));
                    }
                }
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            MyScrollableControl par = (MyScrollableControl)Parent;
            // Bitmaps are created on first paint if OnResize has not yet made them.
            if (m_bmpOffscreen == null)
            {
                m_bmpOffscreen = new Bitmap(this.Size.Width, this.Size.Height);
            }
            if (m_scrollOffScreen == null)
            {
                m_scrollOffScreen = new Bitmap(this.Size.Width, this.Size.Height);
            }
            
            Graphics g;
            // Normal path: redraws only the clip area into the kept frame, then copies the whole
            // frame out. Parts outside the clip keep their previous contents.
            if (ScrollEvent == eScrollEvent.None)
            {
                g = Graphics.FromImage(m_bmpOffscreen);
                PaintWithoutDoubleBuffering(g, e.ClipRectangle);
                e.Graphics.DrawImage(m_bmpOffscreen, 0, 0);

            }
            else
            {
                // Scroll path: builds the new frame in the scratch bitmap from the previous frame
                // moved by one cell, plus a strip painted from the current scroll position.
                g = Graphics.FromImage(m_scrollOffScreen);

                switch (ScrollEvent)
                {
                    case eScrollEvent.Down:
                        // The exposed strip is the bottom cell row of the clip. It is painted
                        // first, and the old frame moved up one cell is then drawn over the area
                        // above it.
                        Rectangle newClip = new Rectangle(e.ClipRectangle.X, e.ClipRectangle.Bottom - par.bmpSize, e.ClipRectangle.Width, par.bmpSize);
                        Point LeftUpIndex = GetLeftUpIndex(ref newClip);
                        Point RightDownIndex = GetRightDownIndex(ref newClip, ref LeftUpIndex, ArraySize);
                        // Widens the range to two rows, starting from the strip's first row.
                        RightDownIndex.Y = LeftUpIndex.Y + 2;
                        PaintAllElementOnScreen(g, ref LeftUpIndex, ref RightDownIndex);
                        g.DrawImage(m_bmpOffscreen, 0, -1 * par.bmpSize);
                        break;
                    case eScrollEvent.Up:
                        g.DrawImage(m_bmpOffscreen, 0, par.bmpSize);
                        PaintWithoutDoubleBuffering(g, new Rectangle(e.ClipRectangle.X, e.ClipRectangle.Y, e.ClipRectangle.Width, par.bmpSize));
                        break;
                    case eScrollEvent.Right:
                        g.DrawImage(m_bmpOffscreen, -1 * par.bmpSize, 0);
                        PaintWithoutDoubleBuffering(g, new Rectangle(e.ClipRectangle.Right - par.bmpSize, e.ClipRectangle.Y, par.bmpSize, e.ClipRectangle.Height));
                        break;
                    case eScrollEvent.Left:
                        g.DrawImage(m_bmpOffscreen, par.bmpSize, 0);
                        PaintWithoutDoubleBuffering(g, new Rectangle(e.ClipRectangle.X, e.ClipRectangle.Y, par.bmpSize, e.ClipRectangle.Height));
                        break;
                }

                // After the new frame is shown, the swap puts it in m_bmpOffscreen for the next
                // partial repaint or scroll.
                e.Graphics.DrawImage(m_scrollOffScreen, 0, 0);
                Bitmap swapTmp = m_scrollOffScreen;
                m_scrollOffScreen = m_bmpOffscreen;
                m_bmpOffscreen = swapTmp;
            }
            ScrollEvent = eScrollEvent.None;
            g.Dispose();
        }

        /// <summary>
        /// Rebuilds both bitmaps when the size changes. A zero width or height is skipped because a
        /// Bitmap cannot have a zero dimension. Refresh then repaints at once into the new bitmaps.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if ((this.Size.Width > 0) && (this.Size.Height > 0))
            {
                if (m_bmpOffscreen == null)
                {
                    m_bmpOffscreen = new Bitmap(this.Size.Width, this.Size.Height);
                    m_scrollOffScreen = new Bitmap(this.Size.Width, this.Size.Height);
                }
                else if ((m_bmpOffscreen.Width != this.Width) ||
                    (m_bmpOffscreen.Height != this.Height))
                {
                    m_bmpOffscreen.Dispose();
                    m_scrollOffScreen.Dispose();

                    m_bmpOffscreen = new Bitmap(this.Size.Width, this.Size.Height);
                    m_scrollOffScreen = new Bitmap(this.Size.Width, this.Size.Height);
                }
            }
            this.Refresh();
            base.OnResize(e);
        }
       
        protected override void Dispose(bool disposing)
        {
            // Dispose of resources.
            if (disposing)
            {
                if (m_bmpOffscreen != null) m_bmpOffscreen.Dispose();
                if (m_scrollOffScreen != null) m_scrollOffScreen.Dispose();
            }
            base.Dispose(disposing);
        }
       
        /// <summary>
        /// Gives the visible cell range from the whole control size instead of a clip. It starts at
        /// the scroll position and ends two cells past the count that fits, clamped to the array.
        /// Example: height 100, bmpSize 16, scroll Y 3 and 20 rows give an end of min(6 + 2 + 3,
        /// 20) = 11.
        /// </summary>
        public void GetItemsToOnDisplay(out Point mSize, out Point LeftUpIndex, out Point RightDownIndex)
        {
            MyScrollableControl par = (MyScrollableControl)Parent;
            mSize = new Point(par.Elements.GetUpperBound(0) + 1, par.Elements.GetUpperBound(1) + 1);
            LeftUpIndex = new Point(par.AutoScrollPosition.X, par.AutoScrollPosition.Y);
            RightDownIndex = new Point(
                    Math.Min((Size.Width / par.bmpSize) + 2 + LeftUpIndex.X, mSize.X),
                    Math.Min((Size.Height / par.bmpSize) + 2 + LeftUpIndex.Y, mSize.Y));
        }

        /// <summary>
        /// Maps a pointer position to the element in the cell under it, using the current scroll
        /// position. It returns null outside the array or when the cell is empty.
        /// </summary>
        protected ScrElement GetItem(MouseEventArgs e)
        {
            MyScrollableControl par = (MyScrollableControl)Parent;
            int cx = (e.X / par.bmpSize) + par.AutoScrollPosition.X;
            int cy = (e.Y / par.bmpSize) + par.AutoScrollPosition.Y;
            if ((cx < par.Elements.GetUpperBound(0) + 1) &&
                (cy < par.Elements.GetUpperBound(1) + 1) &&
                (cx >= 0) && (cy >= 0))
            {
                return par.Elements[cx, cy];
            }
            return null;
        }
        /// <summary>
        /// Worked out again on every read, so it reflects the current scroll position rather than
        /// the one at mouse-down.
        /// </summary>
        public ScrElement MouseDownItem
        {
            get
            {
                if (fMouseDownArg == null) return null;
                else return GetItem(fMouseDownArg);
            }
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (Parent is MyScrollableControl)
                ((MyScrollableControl)Parent).FireOnKeyDown(e);
        }
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (Parent is MyScrollableControl)
                ((MyScrollableControl)Parent).FireOnKeyUp(e);
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            TelmeDor.Config.Debug.Write("MyScrollableControl OnMouseDown " + DateTime.Now.ToString("mm:ss.ffff ") + "Touch:" + bMouseFromTouch.ToString() + " Focused:" + Focused.ToString());
            // Takes focus so key events reach this control and are passed on to the parent.
            this.Focus();
            fMouseDownArg = e;
            ScrElement item = GetItem(e);
            // EmptyElement cells take only the right button. A left press on them, like a press on
            // no cell, goes to the parent.
            if ((item != null) && ((!(item is EmptyElement)) || (e.Button == MouseButtons.Right)))
            {
                if (e.Button == MouseButtons.Right)
                    item.OnMouseRightDown();
                else
                    item.OnMouseDown();
            }
            else
            {
                ((MyScrollableControl)Parent).FireMouseDown(e);
            }

            base.OnMouseDown(e);
        }
        /// <summary>
        /// Moves go to any element under the pointer, EmptyElement included, and otherwise to the
        /// parent; OnMouseUp routes releases the same way.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            ScrElement item = GetItem(e);
            if (item != null)
            {
                item.OnMouseMove();
            }
            else
            {
                ((MyScrollableControl)Parent).FireMouseMove(e);
            }
            base.OnMouseMove(e);
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            TelmeDor.Config.Debug.Write("MyScrollableControl OnMouseUp " + DateTime.Now.ToString("mm:ss.ffff ") + "Touch:" + bMouseFromTouch.ToString() + " Focused:" + Focused.ToString());
            ScrElement item = GetItem(e);
            if (item != null)
            {
                item.OnMouseUp();
            }
            else
            {
                ((MyScrollableControl)Parent).FireMouseUp(e);
            }

            base.OnMouseUp(e);
        }
        /// <summary>
        /// True when the press lies in the left half of its cell. Example: bmpSize 16 and X 37 give
        /// 37 % 16 = 5 &lt; 8, so the left half. GetClickTop does the same vertically.
        /// </summary>
        protected bool GetClickLeft(MouseEventArgs e)
        {
            MyScrollableControl par = (MyScrollableControl)Parent;
            return (e.X % par.bmpSize < (par.bmpSize / 2));
        }
        protected bool GetClickTop(MouseEventArgs e)
        {
            MyScrollableControl par = (MyScrollableControl)Parent;
            return (e.Y % par.bmpSize < (par.bmpSize / 2));
        }
        /// <summary>
        /// Uses the stored mouse-down position because Click carries no coordinates. A press in the
        /// left half of a cell first raises OnClickTop or OnClickBottom, chosen by its vertical
        /// half. Every hit then raises OnClick.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (fMouseDownArg == null)
                TelmeDor.Config.Debug.Write("MyScrollableControl OnClick " + DateTime.Now.ToString("mm:ss.ffff") + " NULL");
            else
                TelmeDor.Config.Debug.Write("MyScrollableControl OnClick " + DateTime.Now.ToString("mm:ss.ffff ") + bMouseFromTouch.ToString() + " " + fMouseDownArg.Button + " " + fMouseDownArg.Location + " " + fMouseDownArg.Delta + " " + fMouseDownArg.Clicks);
            if (fMouseDownArg != null)
            {
                ScrElement item = GetItem(fMouseDownArg);
                if (item != null)
                {
                    if (GetClickLeft(fMouseDownArg))
                    {
                        if (GetClickTop(fMouseDownArg))
                            item.OnClickTop();
                        else
                            item.OnClickBottom();
                    }
                    item.OnClick();
                }
                else
                {
                    ((MyScrollableControl)Parent).FireClick(e);
                }
            }
        }
        /// <summary>
        /// Pointer messages are only logged, and mouse messages update bMouseFromTouch. Every
        /// message still reaches base.WndProc, so the normal mouse events follow.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            switch(m.Msg)
            {
                case 0x246: // WM_POINTERDOWN
                    TelmeDor.PointerEventArgs ee246 = new TelmeDor.PointerEventArgs(m.LParam, m.WParam);
                    TelmeDor.Config.Debug.Write("MyScrollableControl WM_POINTERDOWN");
                    break;
                case 0x247: // WM_POINTERUP
                    TelmeDor.PointerEventArgs ee247 = new TelmeDor.PointerEventArgs(m.LParam, m.WParam);
                    TelmeDor.Config.Debug.Write("MyScrollableControl WM_POINTERUP");
                    break;
                case 0x200: // WM_MOUSEMOVE:
                case 0x201: // WM_LBUTTONDOWN:
                case 0x202: // WM_LBUTTONUP:
                case 0x204: // WM_RBUTTONDOWN:
                case 0x205: // WM_RBUTTONUP:
                    bMouseFromTouch = false;
                    IntPtr i = TelmeDor.WinCEAPI.GetMessageExtraInfo();

                    // IntPtr.Size picks a 64- or 32-bit reading of the extra info. The test passes
                    // only when every bit of the mask is set.
                    if (IntPtr.Size == 8)   // 64bit
                    {
                        if ((i.ToInt64() & (long)0xff515700) == 0xff515700)  // magic ff515700 means this mouse event has been generated by Pen Input
                                                                             // http://msdn.microsoft.com/en-us/library/windows/desktop/ms703320%28v=vs.85%29.aspx
                            bMouseFromTouch = true;
                    }
                    else
                    {
                        if ((i.ToInt32() & (long)0xff515700) == 0xff515700)  // magic ff515700 means this mouse event has been generated by Pen Input
                                                                             // http://msdn.microsoft.com/en-us/library/windows/desktop/ms703320%28v=vs.85%29.aspx
                            bMouseFromTouch = true;
                    }
                    break;
                case 0x203: //    WM_LBUTTONDBLCLK
                    break;
            }
            base.WndProc(ref m);
        }
        /// <summary>
        /// The parent is notified first on every double-click. Then the cell under the stored
        /// mouse-down position gets OnDoubleClick, or the parent's FireDoubleClick runs if there is
        /// no cell.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            TelmeDor.Config.Debug.Write("MyScrollableControl OnDoubleClick " + DateTime.Now.ToString("mm:ss.ffff"));
            ((MyScrollableControl)Parent).OnClientAreaDoubleClick();
            if (fMouseDownArg != null)
            {
                TelmeDor.Config.Debug.Write("MyScrollableControl fMouseDownArg " + fMouseDownArg.Location + " " + fMouseDownArg.Button + " " + fMouseDownArg.Clicks + " " + fMouseDownArg.Delta);
                ScrElement item = GetItem(fMouseDownArg);
                if (item != null)
                {
                    TelmeDor.Config.Debug.Write("se.OnDoubleClick " + item);
                    item.OnDoubleClick();
                }
                else
                {
                    ((MyScrollableControl)Parent).FireDoubleClick(e);
                }
            }
        }

        /// <summary>
        /// Refresh paints synchronously, so OnPaint sees the ScrollEvent set here and shifts the
        /// previous frame by one cell in the named direction.
        /// </summary>
        public void ScrollUp()
        {
            ScrollEvent = eScrollEvent.Up;
            this.Refresh();
        }

        public void ScrollDown()
        {
            ScrollEvent = eScrollEvent.Down;
            this.Refresh();
        }

        public void ScrollLeft()
        {
            ScrollEvent = eScrollEvent.Left;
            this.Refresh();
        }

        public void ScrollRight()
        {
            ScrollEvent = eScrollEvent.Right;
            this.Refresh();
        }
    } 
}
