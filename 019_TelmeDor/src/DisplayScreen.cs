/*
 * Screen geometry of the panel: the whole screen (ScreenSizeReal), the part that the program uses
 * (ScreenSize), the client area of the screens below the caption and above the soft-key bar
 * (ClientRectangle) and the area of the main window (ClientRectangleMain).
 */
using System.Drawing;
using System.Windows.Forms;

namespace TelmeDor
{
    public static class DisplayScreen
    {
        public static Rectangle ScreenSizeReal
        {
            get { return Screen.PrimaryScreen != null ? Screen.PrimaryScreen.Bounds : new Rectangle(0, 0, 1024, 768); }
        }

        public static Rectangle ScreenSize
        {
            get { return Screen.PrimaryScreen != null ? Screen.PrimaryScreen.WorkingArea : new Rectangle(0, 0, 1024, 768); }
        }

        /// <summary>Area of the screens; the main window sets it when its layout changes.</summary>
        public static Rectangle ClientRectangle = ScreenSize;

        public static Rectangle ClientRectangleMain
        {
            get { return ScreenSize; }
        }
    }
}
