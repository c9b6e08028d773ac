/*
 * Three menu commands drive the recording: START and STOP only pass the call on, and Read rebuilds
 * the list from the stored records, one tab-separated line of time, name and two values each.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AlnoTo.Direct.Development;
using CalraDor;
using TelmeDor;

namespace ZentaDex
{
    /// <summary>
    /// Trace (Form1, menu "Trace"): starts and stops the kernel's internal recording (Trace.Start/Stop)
    /// and lists the records of its ring buffer (Trace.GetRec up to Trace.GetIndex).
    /// </summary>
    public class TraceWatch : TouchForm
    {
        private VelretorMenuItem mStart;
        private VelretorMenuItem mStop;
        private VelretorMenuItem mRead;
        private ListBox lbRecords;

        public TraceWatch()
        {
            InitializeComponent();
        }

        private void mStart_Command()
        {
            Trace.Start();
        }

        private void mStop_Command()
        {
            Trace.Stop();
        }

        private void mRead_Command()
        {
            // Clearing first makes each Read replace the list rather than add to it.
            lbRecords.Items.Clear();
            // The count is capped at the buffer size: an index of 1200 with a buffer of 1000 reads
            // records 0 to 999.
            Int32 count = Math.Min(Trace.GetIndex(), Trace.GetBuffSize());
            for (Int32 i = 0; i < count; i++)
            {
                Int32 time = 0;
                String name = "";
                Double p1 = 0;
                Double p2 = 0;
                // A record for which GetRec returns 0 is left out of the list.
                if (Trace.GetRec(i, ref time, ref name, ref p1, ref p2) != 0)
                    lbRecords.Items.Add(time + "\t" + name + "\t" + p1 + "\t" + p2);
            }
        }

        private void InitializeComponent()
        {
            this.mStart = new TelmeDor.VelretorMenuItem();
            this.mStop = new TelmeDor.VelretorMenuItem();
            this.mRead = new TelmeDor.VelretorMenuItem();
            this.lbRecords = new ListBox();
            this.SuspendLayout();
            this.mainMenuVELRETOR.MenuItems.Add(mStart);
            this.mainMenuVELRETOR.MenuItems.Add(mStop);
            this.mainMenuVELRETOR.MenuItems.Add(mRead);
            this.mStart.Text = "START";
            this.mStart.Command += new VelretorMenuItem.tCommand(this.mStart_Command);
            this.mStop.Text = "STOP";
            this.mStop.Command += new VelretorMenuItem.tCommand(this.mStop_Command);
            this.mRead.Text = "Read";
            this.mRead.Command += new VelretorMenuItem.tCommand(this.mRead_Command);
            this.lbRecords.Dock = DockStyle.Fill;
            this.ClientPanel.Controls.Add(this.lbRecords);
            this.ClientSize = new Size(453, 317);
            this.Name = "TraceWatch";
            this.Text = "Trace";
            this.ResumeLayout(false);
        }
    }
}
