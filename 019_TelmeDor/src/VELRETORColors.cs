/*
 * The color scheme of the panel: screen, edit, caption, menu (soft-key) and state colors, and
 * bStyleFlat (flat drawing without 3D borders).
 */
using System.Drawing;

namespace TelmeDor
{
    /// <summary>
    /// Static, writable fields shared by every control that reads them, so a change shows in any
    /// drawing done afterwards. Because Color is a value type, a copy taken earlier keeps the old
    /// value.
    /// </summary>
    public static class VELRETORColors
    {
        /// <summary>
        /// Starts false, so controls draw with 3D borders until it is set.
        /// </summary>
        public static bool bStyleFlat = false;

        /// <summary>
        /// Screen, border, caption, edit, selection and state colors.
        /// </summary>
        public static Color ActiveBackColor = Color.FromArgb(230, 230, 230);
        public static Color ActiveTextColor = Color.Black;
        public static Color ActiveBorderColor = Color.FromArgb(64, 64, 64);
        public static Color ActiveFormColor = Color.FromArgb(0, 84, 147);
        public static Color InActiveBorderColor = Color.Gray;
        public static Color InActiveCaptionColor = Color.FromArgb(128, 128, 128);
        public static Color InActiveTextColor = Color.FromArgb(96, 96, 96);
        public static Color EditBackColor = Color.White;
        public static Color EditTextColor = Color.Black;
        public static Color SelectedBackColor = Color.FromArgb(0, 120, 215);
        public static Color SelectedTextColor = Color.White;
        public static Color ErrorColor = Color.FromArgb(255, 96, 96);
        public static Color WarningColor = Color.FromArgb(255, 200, 64);
        public static Color GraphNormColor = Color.FromArgb(0, 160, 0);

        /// <summary>
        /// Colors of the soft-key menu bar.
        /// </summary>
        public static Color MenuBackColor = Color.FromArgb(210, 210, 210);
        public static Color MenuTextColor = Color.Black;
        public static Color MenuBorderColor = Color.FromArgb(64, 64, 64);
        public static Color MenuSelectColor = Color.FromArgb(255, 200, 64);
        /// <summary>
        /// A second, separate menu set, the MenuF12 colors, each with its own back, fore, border
        /// and selection values.
        /// </summary>
        public static Color MenuF12BackColor = Color.FromArgb(0, 84, 147);
        public static Color MenuF12ForeColor = Color.White;
        public static Color MenuF12BorderColor = Color.FromArgb(0, 40, 80);
        public static Color MenuF12SelColor = Color.FromArgb(255, 200, 64);
        public static Color MenuF12SelBackColor = Color.FromArgb(0, 120, 215);
    }
}
