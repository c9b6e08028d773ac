/*
 * One touch contact of a WM_TOUCH message. TOUCHINPUT gives the position in hundredths of a
 * screen pixel; it is turned into pixels and then into client coordinates of the control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TelmeDor
{
    public class TouchEventArgs : EventArgs
    {
        /// <summary>
        /// TOUCHEVENTF bits tested by the Is properties below; one contact can have several set at
        /// once, such as down and primary.
        /// </summary>
        private const int TOUCHEVENTF_MOVE = 0x0001;
        private const int TOUCHEVENTF_DOWN = 0x0002;
        private const int TOUCHEVENTF_UP = 0x0004;
        private const int TOUCHEVENTF_INRANGE = 0x0008;
        private const int TOUCHEVENTF_PRIMARY = 0x0010;
        private const int TOUCHEVENTF_NOCOALESCE = 0x0020;
        /// <summary>
        /// Mask bit saying that cxContact and cyContact hold a valid contact area.
        /// </summary>
        private const int TOUCHINPUTMASKF_CONTACTAREA = 0x0004;

        public TouchEventArgs(Control control, float dpiX, float dpiY, ref WinCEAPI.TOUCHINPUT input)
        {
            // Hundredths of a pixel become whole pixels, truncated: an x of 12345 gives 123.
            Point screen = new Point(input.x / 100, input.y / 100);
            // Without a control, the location stays in screen coordinates.
            Location = control != null ? control.PointToClient(screen) : screen;
            Id = input.dwID;
            Flags = input.dwFlags;
            Mask = input.dwMask;
            Time = input.dwTime;
            // ContactSize stays null unless the mask marks the contact area as valid.
            if ((input.dwMask & TOUCHINPUTMASKF_CONTACTAREA) != 0)
            {
                ContactSize = new Size(AdjustDpi(input.cxContact, dpiX), AdjustDpi(input.cyContact, dpiY));
            }
        }

        private static int AdjustDpi(int value, float dpi)
        {
            // value / 100 is integer division, so the hundredths are truncated before the dpi/96
            // scaling; a dpi of 0 or less counts as 96. A value of 1250 at dpi 144 gives 12 * 144
            // / 96 = 18.
            return (int)(value / 100 * (dpi > 0 ? dpi : 96f) / 96f);
        }

        public Point Location { get; private set; }
        public int X { get { return Location.X; } }
        public int Y { get { return Location.Y; } }
        public int Id { get; private set; }
        public int Flags { get; private set; }
        public int Mask { get; private set; }
        public int Time { get; private set; }
        public Size? ContactSize { get; private set; }

        public bool IsTouchMove { get { return (Flags & TOUCHEVENTF_MOVE) != 0; } }
        public bool IsTouchDown { get { return (Flags & TOUCHEVENTF_DOWN) != 0; } }
        public bool IsTouchUp { get { return (Flags & TOUCHEVENTF_UP) != 0; } }
        public bool IsTouchInRange { get { return (Flags & TOUCHEVENTF_INRANGE) != 0; } }
        public bool IsPrimaryContact { get { return (Flags & TOUCHEVENTF_PRIMARY) != 0; } }
        public bool IsTouchNoCoalesce { get { return (Flags & TOUCHEVENTF_NOCOALESCE) != 0; } }
    }
}
