/*
 * The progress box of a long job (reading logs, saving variables): one small window over the screen
 * that started the job, with its text, a bar and a button that aborts the job. The job calls Show once,
 * then SetValue with its percentage; SetValue answers true when the operator has aborted, and the box
 * closes at 100 % or on abort.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TelmeDor
{
    public static class NCTProgressBarBox
    {
        private static Form box = null;
        private static ProgressBar bar = null;
        private static bool bAborted = false;

        /// <summary>Shows the box in the middle of the form (the screen when null).</summary>
        public static void Show(VELRETORFormBase form, string text)
        {
            Show(form == null || form.IsDisposed ? Screen.PrimaryScreen.WorkingArea : form.RectangleToScreen(form.ClientRectangle), text);
        }

        /// <summary>Shows the box in the middle of the rectangle (screen co-ordinates).</summary>
        public static void Show(Rectangle rect, string text)
        {
            Close();
            bAborted = false;
            box = new Form();
            box.FormBorderStyle = FormBorderStyle.None;
            box.ShowInTaskbar = false;
            box.TopMost = true;
            box.StartPosition = FormStartPosition.Manual;
            box.BackColor = VELRETORColors.MenuBackColor;
            box.Size = new Size(320, 110);
            box.Location = new Point(rect.X + (rect.Width - box.Width) / 2, rect.Y + (rect.Height - box.Height) / 2);
            Label label = new Label();
            label.Text = text;
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.Bounds = new Rectangle(10, 5, 300, 30);
            bar = new ProgressBar();
            bar.Bounds = new Rectangle(10, 40, 300, 20);
            Button abort = new Button();
            abort.Text = CommonText.TextMenuCancel;
            abort.Bounds = new Rectangle(110, 70, 100, 30);
            abort.Click += delegate { bAborted = true; };
            box.Controls.AddRange(new Control[] { label, bar, abort });
            box.Show();
            Application.DoEvents();
        }

        /// <summary>Sets the bar (percent); true when the job was aborted. The box closes at 100 or on abort.</summary>
        public static bool SetValue(int value)
        {
            if (box == null)
                return false;
            bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, value));
            Application.DoEvents();
            bool aborted = bAborted;
            if (aborted || value >= 100)
                Close();
            return aborted;
        }

        private static void Close()
        {
            if (box != null && !box.IsDisposed)
                box.Dispose();
            box = null;
            bar = null;
        }
    }
}
