/*
 * A text box for a number: the user types it, or steps it with the up and down keys by ValueStep
 * (never under ValueMinimum); ToRed shows a value that was rejected in red.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace TelmeDor
{
    public class PlusMinusText : TextBox
    {
        public double ValueMinimum { get; set; }
        public double ValueStep { get; set; }

        /// <summary>The value was rejected: the text shows red.</summary>
        public bool ToRed
        {
            set { ForeColor = value ? Color.Red : SystemColors.WindowText; }
        }

        /// <summary>The number in a text, with '.' or ',' as decimal separator; 0 for a text that is none.</summary>
        public static double ToDouble(string s)
        {
            double d;
            if (s != null && double.TryParse(s.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                return d;
            return 0;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) && ValueStep > 0)
            {
                double v = ToDouble(Text) + (e.KeyCode == Keys.Up ? ValueStep : -ValueStep);
                Text = Math.Max(v, ValueMinimum).ToString(CultureInfo.InvariantCulture);
                Modified = true;
                e.Handled = true;
            }
            base.OnKeyDown(e);
        }
    }
}
