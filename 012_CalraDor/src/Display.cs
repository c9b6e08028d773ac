using System.Drawing;
using System.Windows.Forms;

namespace CalraDor
{
    /// <summary>
    /// The current display style (colours, button images) and the screen geometry that the touch
    /// windows are placed by: full screen, user area beside the side bar, side form and menu sizes.
    /// </summary>
    public static class Display
    {
        private static TStyle currentStyle = DefaultStyle();

        /// <summary>Plain grey style used until StyleForm sets one.</summary>
        private static TStyle DefaultStyle()
        {
            TStyle t = new TStyle();
            foreach (System.Reflection.FieldInfo f in typeof(TStyle).GetFields())
                if (f.FieldType == typeof(Color))
                    f.SetValue(t, f.Name.Contains("Text") || f.Name.Contains("Fore") ? Color.Black : f.Name.Contains("Border") ? Color.Gray : Color.Gainsboro);
            return t;
        }

        public static TStyle CurrentStyle
        {
            get { return currentStyle; }
        }

        /// <summary>Makes the style the current one.</summary>
        public static void SetStyle(TStyle style)
        {
            currentStyle = style;
        }

        public static Color ColorActiveBack { get { return currentStyle.ColorActiveBack; } }
        public static Color ColorActiveBorder { get { return currentStyle.ColorActiveBorder; } }
        public static Color ColorActiveCaption { get { return currentStyle.ColorActiveCaption; } }
        public static Color ColorActiveCaptionText { get { return currentStyle.ColorActiveCaptionText; } }
        public static Color ColorActiveForm { get { return currentStyle.ColorActiveForm; } }
        public static Color ColorActiveText { get { return currentStyle.ColorActiveText; } }
        public static Color ColorAltHeaderBack { get { return currentStyle.ColorAltHeaderBack; } }
        public static Color ColorAlternateBack { get { return currentStyle.ColorAlternateBack; } }
        public static Color ColorComment { get { return currentStyle.ColorComment; } }
        public static Color ColorCommentSelect { get { return currentStyle.ColorCommentSelect; } }
        public static Color ColorEditBack { get { return currentStyle.ColorEditBack; } }
        public static Color ColorEditText { get { return currentStyle.ColorEditText; } }
        public static Color ColorGraphBack { get { return currentStyle.ColorGraphBack; } }
        public static Color ColorGraphNorm { get { return currentStyle.ColorGraphNorm; } }
        public static Color ColorGraphRapid { get { return currentStyle.ColorGraphRapid; } }
        public static Color ColorGraphThread { get { return currentStyle.ColorGraphThread; } }
        public static Color ColorHeaderBack { get { return currentStyle.ColorHeaderBack; } }
        public static Color ColorHeaderBorder { get { return currentStyle.ColorHeaderBorder; } }
        public static Color ColorHeaderText { get { return currentStyle.ColorHeaderText; } }
        public static Color ColorInactiveBack { get { return currentStyle.ColorInactiveBack; } }
        public static Color ColorInactiveBorder { get { return currentStyle.ColorInactiveBorder; } }
        public static Color ColorInactiveCaption { get { return currentStyle.ColorInactiveCaption; } }
        public static Color ColorInactiveCaptionText { get { return currentStyle.ColorInactiveCaptionText; } }
        public static Color ColorInactiveText { get { return currentStyle.ColorInactiveText; } }
        public static Color ColorMenuBack { get { return currentStyle.ColorMenuBack; } }
        public static Color ColorMenuBorder { get { return currentStyle.ColorMenuBorder; } }
        public static Color ColorMenuFore { get { return currentStyle.ColorMenuFore; } }
        public static Color ColorMenuSelect { get { return currentStyle.ColorMenuSelect; } }
        public static Color ColorSelectedBack { get { return currentStyle.ColorSelectedBack; } }
        public static Color ColorSelectedText { get { return currentStyle.ColorSelectedText; } }
        public static Color ColorSideBack { get { return currentStyle.ColorSideBack; } }
        public static Color ColorSideBorder { get { return currentStyle.ColorSideBorder; } }
        public static Color ColorSideButtonFore { get { return currentStyle.ColorSideButtonFore; } }
        public static Color ColorError = Color.Red;
        public static Color ColorWarning = Color.Orange;

        public static Bitmap ButtonEnterBmp { get { return currentStyle.BmpButtonEnter; } }
        public static Bitmap ButtonEscBmp { get { return currentStyle.BmpButtonEsc; } }
        public static Bitmap ButtonBackBmp { get { return currentStyle.BmpButtonBack; } }
        public static Bitmap ButtonBack2Bmp { get { return currentStyle.BmpButtonBack2; } }
        public static Bitmap ButtonForwardBmp { get { return currentStyle.BmpButtonForward; } }
        public static Bitmap ButtonForward2Bmp { get { return currentStyle.BmpButtonForward2; } }

        /// <summary>The whole screen of the program.</summary>
        public static Rectangle FullScreen = new Rectangle(0, 0, DisplayConfig.DefaultScreenWidth, DisplayConfig.DefaultScreenHeight);
        /// <summary>Offset of the program screen on the desktop.</summary>
        public static int FullScreenDifX = 0;
        public static int FullScreenDifY = 0;
        public static bool Lefthand = false;
        public static int SideBarWidth = DisplayConfig.UserSideBarWidth;
        public static int SideBarHeight = 0;
        public static int SideBarHeightPlus = 0;
        public static int SideFormWidth = DisplayConfig.UserSideFormWidth;
        public static int MenuBarHeight = DisplayConfig.UserMenuBarHeight;
        public static int scrollsize = SystemInformation.VerticalScrollBarWidth;

        /// <summary>The area of the user windows (between status and soft keys, beside the side bar).</summary>
        public static Rectangle UserScreen
        {
            get
            {
                int top = DisplayConfig.UserScreenTopMargin;
                return new Rectangle(Lefthand ? SideBarWidth : 0, top, FullScreen.Width - SideBarWidth,
                    FullScreen.Height - top - DisplayConfig.UserScreenBottomMargin);
            }
        }

        /// <summary>The user area when the side form is closed too.</summary>
        public static Rectangle UserScreenClosedSideForm
        {
            get
            {
                Rectangle r = UserScreen;
                return new Rectangle(Lefthand ? r.X + SideFormWidth : r.X, r.Y, r.Width - SideFormWidth, r.Height);
            }
        }

        /// <summary>Left edge of the side form when the side bar is on the left.</summary>
        public static int UserScreenLeft
        {
            get { return Lefthand ? SideBarWidth : 0; }
        }

        public static int FullScreenDifXwithLeft
        {
            get { return FullScreenDifX + UserScreenLeft; }
        }

        /// <summary>Font height (pixels) that fits a row of the current screen.</summary>
        public static int GetHeightForFont
        {
            get { return MenuBarHeight * 4; }
        }

        /// <summary>Location that centres a window of this size in the user area.</summary>
        public static Point Center(Size size)
        {
            Rectangle r = UserScreen;
            return new Point(FullScreen.Left + FullScreenDifX + r.X + (r.Width - size.Width) / 2,
                FullScreen.Top + FullScreenDifY + r.Y + (r.Height - size.Height) / 2);
        }

        public static Point Center(Control control)
        {
            return Center(control.Size);
        }

        /// <summary>Location of a window of this size in the upper left corner of the user area.</summary>
        public static Point LeftUp(Size size)
        {
            Rectangle r = UserScreen;
            return new Point(FullScreen.Left + FullScreenDifX + r.X, FullScreen.Top + FullScreenDifY + r.Y);
        }

        /// <summary>Location of a window of this size in the upper right corner of the user area.</summary>
        public static Point RightUp(Size size)
        {
            Rectangle r = UserScreen;
            return new Point(FullScreen.Left + FullScreenDifX + r.Right - size.Width, FullScreen.Top + FullScreenDifY + r.Y);
        }
    }
}
