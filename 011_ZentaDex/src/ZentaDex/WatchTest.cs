/*
 * Toggles time measurement from a check menu item and shows the measure flag and the minimum and
 * maximum times in a label on each timer tick.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CalraDor;
using TelmeDor;
using VELRETORInternal;

namespace ZentaDex
{
    /// <summary>
    /// Watch (Form1, menu "Watch"): the transfer times of the kernel interface (Interface.TimMinVal /
    /// TimMaxVal), measured while "Measure" is on (Interface.MeasureEnable), refreshed while shown.
    /// </summary>
    public class WatchTest : TouchForm
    {
        private VelretorMenuItem mMeasure;
        private Label lTimes;

        public WatchTest()
        {
            InitializeComponent();
            TimerTick += new VELRETORFormPanel.TimerEvent(this.WatchTest_TimerTick);
        }

        private void WatchTest_TimerTick(object sender, EventArgs e)
        {
            // F3 prints each time with three decimals.
            lTimes.Text = "Measure: " + Interface.MeasureEnable + "\r\nMin: " + Interface.TimMinVal.ToString("F3") +
                "\r\nMax: " + Interface.TimMaxVal.ToString("F3");
        }

        private void mMeasure_Command()
        {
            // The flag is read back on the next tick, so the label shows the change at the
            // following refresh.
            Interface.MeasureEnable = !Interface.MeasureEnable;
        }

        private void InitializeComponent()
        {
            this.mMeasure = new TelmeDor.VelretorMenuItem();
            this.lTimes = new Label();
            this.SuspendLayout();
            this.mainMenuVELRETOR.MenuItems.Add(mMeasure);
            this.mMeasure.Text = "Measure";
            this.mMeasure.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
            this.mMeasure.Command += new VelretorMenuItem.tCommand(this.mMeasure_Command);
            this.lTimes.Dock = DockStyle.Fill;
            this.ClientPanel.Controls.Add(this.lTimes);
            this.ClientSize = new Size(300, 120);
            this.Name = "WatchTest";
            this.Text = "Watch";
            this.TimerInterval = 500;
            this.ResumeLayout(false);
        }
    }
}
