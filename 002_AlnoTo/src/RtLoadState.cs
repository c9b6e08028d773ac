/*
 * The window SystemStart shows (ShowRtLoadProcessState) while the kernel is loaded: a progress bar
 * and the text of the step, both read from SystemStart.GetRtLoadState. It closes itself once loading ends.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlnoTo
{
    public class RtLoadState : Form
    {
        private ProgressBar progressBar1;
        private Label label1;
        private Timer timer1;

        public RtLoadState()
        {
            progressBar1 = new ProgressBar();
            label1 = new Label();
            timer1 = new Timer();

            label1.Dock = DockStyle.Top;
            label1.Height = 40;
            label1.TextAlign = ContentAlignment.MiddleCenter;
            progressBar1.Dock = DockStyle.Bottom;

            Text = "AlnoTo";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 80);
            Controls.Add(label1);
            Controls.Add(progressBar1);

            // The timer polls the load state every 100 ms on the UI thread, so the controls can be
            // updated directly without a worker thread.
            timer1.Interval = 100;
            timer1.Tick += timer1_Tick;
            timer1.Start();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            bool marquee = false;
            int val = 0, max = 0;
            string text = "";
            // GetRtLoadState fills all four values by reference, and its return value tells
            // whether loading is still running.
            bool loading = Common.SystemStart.GetRtLoadState(ref marquee, ref val, ref max, ref text);

            progressBar1.Style = marquee ? ProgressBarStyle.Marquee : ProgressBarStyle.Blocks;
            // The bar is set only in block mode with a positive maximum. Maximum is set before
            // Value because a Value outside the range would throw. val is clamped, so val 120 with
            // max 100 shows 100.
            if (!marquee && max > 0)
            {
                progressBar1.Maximum = max;
                progressBar1.Value = Math.Max(0, Math.Min(val, max));
            }
            label1.Text = text;

            // The timer is stopped before Close so no further tick reaches the closing form.
            if (!loading || Common.SystemStart.RtLoaded)
            {
                timer1.Stop();
                Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The timer is not in a components container, so it is released here.
            if (disposing)
                timer1.Dispose();
            base.Dispose(disposing);
        }
    }
}
