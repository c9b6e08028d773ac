/*
 * Draws a grid text column whose odd-numbered rows get a light gray background, giving alternating
 * row shading.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalvoLio
{
    public class DataGridTextBoxColumn : System.Windows.Forms.DataGridTextBoxColumn
    {
        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
        {
            // Row 3 gives 1, so it is shaded; even rows give 0 and keep their brush.
            if (Convert.ToBoolean(rowNum % 2))
            {
                int backArgb = ((SolidBrush)backBrush).Color.ToArgb();
                // Backgrounds matching either caption color are left as passed in.
                if (backArgb != SystemColors.ActiveCaption.ToArgb())
                    if (backArgb != SystemColors.InactiveCaption.ToArgb())
                        backBrush = Brushes.LightGray;
            }
            base.Paint(g, bounds, source, rowNum, backBrush, foreBrush, alignToRight);
        }
    }
}
