/*
 * Holds global display defaults: an 800 by 600 base screen, margins and widths for the user
 * screen, side bar and menu bar, touch thresholds, and layout switches. They are mutable static
 * fields, so any code can change them at run time.
 */
namespace CalraDor
{
    public static class DisplayConfig
    {
        public static int DefaultScreenWidth = 800;
        public static int DefaultScreenHeight = 600;
        public static int UserScreenTopMargin = 50;
        public static int UserScreenBottomMargin = 40;
        public static int UserSideBarWidth = 48;
        public static int UserSideFormWidth = 142;
        public static int UserMenuBarHeight = 22;

        public static int Touch_move_threshold = 1;
        public static int Touch_time_threshold = 1;

        public static bool FullHeightEnabled = false;

        public static bool SidebarVertical = false;
        public static bool SidebarTall = true;

        public static bool DisplayWide = true;
        public static bool DisplayVerticalNotFill = true;
        public static bool DisplayMOPvisible = true;

    }
}
