using System.Collections.Generic;
using System.Windows.Forms;

namespace JALDERIO
{
    /// <summary>
    /// Tab "diagnosis": AL state, AL status code and the error counters of the ESC ports of every slave.
    /// The window reads the counters from the kernel (getSlInfo) and calls ToDo while the counters are shown.
    /// </summary>
    public class EcatDiagnosticView : UserControl
    {
        private Slave actSl;
        private List<Slave> slaves;
        private readonly CheckBox checkShowCounters = new CheckBox();
        private readonly ListView listDiag = new ListView();

        public EcatDiagnosticView()
        {
            checkShowCounters.Text = "Error counters";
            checkShowCounters.Checked = true;
            checkShowCounters.Dock = DockStyle.Top;
            listDiag.Dock = DockStyle.Fill;
            listDiag.View = View.Details;
            listDiag.FullRowSelect = true;
            foreach (string col in new[] { "Slave", "AL state", "AL status code", "Invalid frames", "RX errors", "Lost links", "PDI errors" })
                listDiag.Columns.Add(col, 90);
            Controls.Add(listDiag);
            Controls.Add(checkShowCounters);
        }

        /// <summary>True while the error counters are shown (the window then reads them each cycle).</summary>
        public bool ErrorCountersAreShown
        {
            get { return checkShowCounters.Checked; }
        }

        public void Init(Slave iSl, List<Slave> iSlaves, ImageList iImages)
        {
            actSl = iSl;
            slaves = iSlaves;
            listDiag.SmallImageList = iImages;
            ToDo();
        }

        /// <summary>Fills the list with the slaves' current states and counters.</summary>
        public void ToDo()
        {
            listDiag.BeginUpdate();
            listDiag.Items.Clear();
            if (slaves != null)
            {
                foreach (Slave sl in slaves)
                {
                    if (sl == null || sl.Deleted)
                        continue;
                    tCrcErr c = sl.CrcErr;
                    ListViewItem item = new ListViewItem(new[] {
                        (sl.physNum + 1) + ": " + sl.name,
                        (sl.ALstate & tALStatus.AllStates).ToString() + (((sl.ALstate & tALStatus.Error) == tALStatus.Error) ? " (error)" : ""),
                        "0x" + ((ushort)sl.ALStCode).ToString("X4"),
                        (c.FrameErrCountPort0 + c.FrameErrCountPort1 + c.FrameErrCountPort2 + c.FrameErrCountPort3).ToString(),
                        (c.PhyErrCountPort0 + c.PhyErrCountPort1 + c.PhyErrCountPort2 + c.PhyErrCountPort3).ToString(),
                        (c.LostLinkCountPort0 + c.LostLinkCountPort1 + c.LostLinkCountPort2 + c.LostLinkCountPort3).ToString(),
                        c.PDIErrorCounter.ToString() });
                    if (sl == actSl)
                        item.Selected = true;
                    listDiag.Items.Add(item);
                }
            }
            listDiag.EndUpdate();
        }
    }
}
