using System.Windows.Forms;

namespace CalraDor
{
    /// <summary>
    /// Panel of the touch windows, drawn double buffered.
    /// </summary>
    public class TouchPanel : Panel
    {
        public TouchPanel()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        }
    }
}
