/*
 * Moves a Splitter by a multi-touch drag delta. It uses the vertical delta for top or bottom
 * docking and the horizontal delta otherwise.
 */
using System.Windows.Forms;

namespace  TelmeDor
{
    public class TouchSplitter : Splitter
    {
        public TouchSplitter()
        {
        }

        public void MultiTouchMove(Control control, byte type, int movex, int movey)
        {
            // A type of 0 is ignored.
            if (type < 1) { return; }

            if (Dock == DockStyle.Top || Dock == DockStyle.Bottom)
            {
                // SplitPosition is the size of the docked control. For Bottom or Right that
                // control lies on the far side, so a drag toward it shrinks it.
                if (Dock == DockStyle.Bottom)
                {
                    SplitPosition -= movey;
                }
                else
                {
                    SplitPosition += movey;
                }
            }
            else
            {
                if (Dock == DockStyle.Right)
                {
                    SplitPosition -= movex;
                }
                else
                {
                    SplitPosition += movex;
                }
            }
        }
    }
}
