/*
 * Base for cells in the MyScrollableControl grid. Each element keeps its cell index in myIndex and
 * turns it into pixel positions from the parent's bmpSize and AutoScrollPosition. ScrClientArea
 * calls the empty virtual mouse and click handlers on the element under the pointer, for
 * subclasses to override. Invalidate and Update redraw the element's area, which is realSize cells
 * wide and NumberOfPins cells tall.
 */
using System.Drawing;

namespace ScrollableControl
{
    public class ScrElement : ScrElementBase
    {
        private MyScrollableControl msc = null;
        private Point fmyIndex = new Point(0,0);

        protected int NumberOfPins = 1;
        public int realSize = 1;

        public ScrElement(MyScrollableControl par) : base(par)
        {
            msc = par;
        }

        /// <summary>
        /// Each assignment also passes the new row to ParentDiagram.SetScroll.
        /// </summary>
        public Point myIndex
        {
            get { return fmyIndex; }
            set
            {
                fmyIndex = value;
                ParentDiagram.SetScroll(value.Y);
            }
        }

        public virtual void OnMouseRightDown()
        {
        }
        public virtual void OnMouseDown()
        {
        }
        public virtual void OnClick()
        {
        }
        public virtual void OnClickTop()
        {
        }
        public virtual void OnClickBottom()
        {
        }
        public virtual void OnDoubleClick()
        {
        }
        public virtual void OnMouseUp()
        {
        }
        public virtual void OnMouseMove()
        {
        }
        
        public Point DispPaintLocation
        {
            get
            {
                return PaintLocation(new Point(-1, 0));
            }
        }
        /// <summary>
        /// A negative current.X places the element relative to the scroll position; any other value
        /// places it relative to the given cell. Example: myIndex (7,3), scroll (2,1) and bmpSize
        /// 16 give (80,32).
        /// </summary>
        public Point PaintLocation(Point current)
        {
            if (current.X < 0)
                return new Point((myIndex.X - ParentDiagram.AutoScrollPosition.X) * msc.bmpSize,
                    (myIndex.Y - ParentDiagram.AutoScrollPosition.Y) * msc.bmpSize);

            return new Point((myIndex.X - current.X) * msc.bmpSize, (myIndex.Y - current.Y) * msc.bmpSize);
        }
        
        /// <summary>
        /// Example: bmpSize 16, realSize 2 and NumberOfPins 3 give a 32×48 rectangle at
        /// DispPaintLocation.
        /// </summary>
        protected Rectangle InvalidateRectangle
        {
            get
            {
                return new Rectangle( DispPaintLocation.X, DispPaintLocation.Y,
                    (msc.bmpSize* realSize), (msc.bmpSize * NumberOfPins));
            }
        }
        /// <summary>
        /// True when that rectangle overlaps the client area at all, even partly.
        /// </summary>
        protected bool IsInsideClientArea
        {
            get
            {
                Rectangle ir = this.InvalidateRectangle;
                return ((ir.Top < ParentDiagram.ClientArea.Height) && (0 < ir.Bottom) &&
                    (ir.Left < ParentDiagram.ClientArea.Width) && (0 < ir.Right));

            }
        }

        public bool Invalidate()
        {
            ParentDiagram.ClientArea.Invalidate(this.InvalidateRectangle);
            return true;
        }
        /// <summary>
        /// Invalidates the element's area, then Update paints the invalid region at once. It does
        /// nothing when there is no parent.
        /// </summary>
        public void Update()
        {
            if (ParentDiagram == null) return;
            this.Invalidate();
            ParentDiagram.ClientArea.Update();
        }
        public int GetNumberOfPins()
        {
            return NumberOfPins;
        }
    }
}
