using System;
using System.Drawing;
using System.Windows.Forms;

namespace ScrollableControl
{
    /// <summary>
    /// A grid of elements (cells of bmpSize pixels) drawn by its client area and scrolled by whole cells
    /// with two scroll bars. AutoScrollPosition is the cell in the upper left corner. Mouse and key events
    /// that no element takes come back through the Fire* methods as the control's own events.
    /// </summary>
    public class MyScrollableControl : UserControl
    {
        public int bmpSize = 32;
        /// <summary>Columns of the rails beside the grid (added to the cell index of a pixel).</summary>
        public int RailWidth = 0;
        public ScrClientArea ClientArea = new ScrClientArea();
        private HScrollBar hScroll = new HScrollBar();
        private VScrollBar vScroll = new VScrollBar();
        private Point scrollPosition;

        public MyScrollableControl()
        {
            Elements = new ScrElement[1, 1];
            hScroll.Dock = DockStyle.Bottom;
            vScroll.Dock = DockStyle.Right;
            ClientArea.Dock = DockStyle.Fill;
            hScroll.SmallChange = vScroll.SmallChange = 1;
            hScroll.LargeChange = vScroll.LargeChange = 1;
            hScroll.ValueChanged += delegate { AutoScrollPosition = new Point(hScroll.Value, scrollPosition.Y); };
            vScroll.ValueChanged += delegate { AutoScrollPosition = new Point(scrollPosition.X, vScroll.Value); };
            Controls.Add(ClientArea);
            Controls.Add(hScroll);
            Controls.Add(vScroll);
        }

        /// <summary>The cells: [column, line].</summary>
        public ScrElement[,] Elements { get; protected set; }

        /// <summary>The cell (column, line) shown in the upper left corner.</summary>
        public new Point AutoScrollPosition
        {
            get { return scrollPosition; }
            set
            {
                Point p = new Point(Math.Max(0, Math.Min(value.X, Elements.GetUpperBound(0))),
                                    Math.Max(0, Math.Min(value.Y, Elements.GetUpperBound(1))));
                if (p == scrollPosition)
                    return;
                scrollPosition = p;
                hScroll.Maximum = Math.Max(hScroll.Maximum, p.X);
                vScroll.Maximum = Math.Max(vScroll.Maximum, p.Y);
                hScroll.Value = p.X;
                vScroll.Value = p.Y;
                ClientArea.Invalidate();
            }
        }

        /// <summary>Lets the vertical scroll bar reach the line (an element was placed there).</summary>
        public void SetScroll(int line)
        {
            if (line > vScroll.Maximum)
                vScroll.Maximum = line;
        }

        /// <summary>The client area was double clicked.</summary>
        public virtual void OnClientAreaDoubleClick() { }

        public void FireMouseDown(MouseEventArgs e) { OnMouseDown(e); }
        public void FireMouseMove(MouseEventArgs e) { OnMouseMove(e); }
        public void FireMouseUp(MouseEventArgs e) { OnMouseUp(e); }
        public void FireClick(EventArgs e) { OnClick(e); }
        public void FireDoubleClick(EventArgs e) { OnDoubleClick(e); }
        public void FireOnKeyDown(KeyEventArgs e) { OnKeyDown(e); }
        public void FireOnKeyUp(KeyEventArgs e) { OnKeyUp(e); }
    }
}
