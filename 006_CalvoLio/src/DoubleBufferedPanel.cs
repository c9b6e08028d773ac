/*
 * A Panel that paints through an off-screen buffer to reduce flicker on repaint.
 */
using System.Windows.Forms;

namespace CalvoLio
{
    class DoubleBufferedPanel : Panel
    {
        public DoubleBufferedPanel()
        {
            this.DoubleBuffered = true;
        }
    }
}
