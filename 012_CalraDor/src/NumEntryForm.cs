/*
 * A small number-entry popup: a prompt, a number box, OK and Cancel. Ask shows it at a place; OK (or Return)
 * hands the number to the callback as valid, Cancel (or Escape) hands back nothing.
 */
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using TelmeDor;

namespace CalraDor
{
    public class NumEntryForm : TouchRealForm
    {
        private readonly Label labelPrompt = new Label();
        private readonly NumericTextBox box = new NumericTextBox();
        private readonly Btn btnOk = new Btn();
        private readonly Btn btnCancel = new Btn();
        private NumEntryDelegate callback;
        private int decimals;

        public NumEntryForm()
        {
            StartPosition = FormStartPosition.Manual;
            ClientSizeMain = new Size(260, 96);
            labelPrompt.SetBounds(8, 6, 244, 20);
            box.SetBounds(8, 30, 244, 24);
            btnOk.SetBounds(8, 62, 118, 28);
            btnOk.Text = "OK";
            btnCancel.SetBounds(134, 62, 118, 28);
            btnCancel.Text = ResourceMain.FindCancel;
            btnOk.Click += delegate { Answer(true); };
            btnCancel.Click += delegate { Answer(false); };
            box.KeyDown += delegate (object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Return)
                    Answer(true);
                else if (e.KeyCode == Keys.Escape)
                    Answer(false);
            };
            ClientPanel.Controls.AddRange(new Control[] { labelPrompt, box, btnOk, btnCancel });
        }

        /// <summary>
        /// Shows the popup at location with its title and prompt. boLimExt: the extended range, negative numbers too;
        /// boDec: the number may be typed as an increment ('+' or '-' before it: the callback's inc); decimals: the places kept.
        /// </summary>
        public void Ask(Point location, string title, string prompt, bool boLimExt, bool boDec, int decimals, NumEntryDelegate callback)
        {
            this.callback = callback;
            this.decimals = decimals;
            Text = title;
            labelPrompt.Text = prompt;
            box.VisibleNegative = boLimExt || boDec;
            box.VisibleIncrement = boDec;
            box.VisibleDecimal = decimals > 0;
            box.Text = "";
            Location = location;
            Show();
            box.Focus();
        }

        private void Answer(bool ok)
        {
            NumEntryDelegate cb = callback;
            callback = null;
            Hide();
            if (cb == null)
                return;
            string t = box.Text.Trim();
            double val;
            if (ok && double.TryParse(t.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out val))
                cb(true, System.Math.Round(val, decimals), box.VisibleIncrement && (t.StartsWith("+") || t.StartsWith("-")));
            else
                cb(false, 0, false);
        }
    }
}
