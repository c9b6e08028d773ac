/*
 * Holds the owning MyScrollableControl and declares empty Paint and PaintBubble hooks, which
 * ScrClientArea calls in separate passes so bubbles draw above all elements.
 */
using System.Windows.Forms;
using System.Drawing;

namespace ScrollableControl
{
    public class ScrElementBase
    {
        MyScrollableControl fParentDiagram = null;
        protected MyScrollableControl ParentDiagram
        {
            get{return fParentDiagram;}
            set{fParentDiagram=value;}
        }
        public ScrElementBase( MyScrollableControl par)
        {
            ParentDiagram = par;
        }
        public virtual void Paint(System.Drawing.Graphics g, Point current) { }
        public virtual void PaintBubble(System.Drawing.Graphics g, Point current) { }
    }
}
