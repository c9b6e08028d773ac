using System.Collections.Generic;
using System.Windows.Forms;

namespace JALDERIO.ECAT
{
    /// <summary>
    /// Tab "analog": the SoE parameters of an analog/temperature slave (product code 8) with their values,
    /// read through the slave's SoE mailbox; the window calls ToDo from its mailbox timer.
    /// </summary>
    public class AnalogTempView : UserControl
    {
        private EtherCat parentForm;
        private Slave sl;
        private readonly ListView listValues = new ListView();

        public AnalogTempView()
        {
            listValues.Dock = DockStyle.Fill;
            listValues.View = View.Details;
            foreach (string col in new[] { "IDN", "Name", "Value" })
                listValues.Columns.Add(col, 120);
            Controls.Add(listValues);
        }

        /// <summary>True while values are being saved; nothing is saved from this view.</summary>
        public bool SaveIsRunning
        {
            get { return false; }
        }

        public void SetParentForm(EtherCat iParent)
        {
            parentForm = iParent;
        }

        public void Init(Slave iSl, int iNumSlave)
        {
            sl = iSl;
            ToDo();
        }

        /// <summary>Shows the values the SoE mailbox has read so far.</summary>
        public void ToDo()
        {
            listValues.BeginUpdate();
            listValues.Items.Clear();
            List<ushort> idns = (sl != null && sl.mailSoE != null) ? sl.mailSoE.GetIDNList() : null;
            if (idns != null)
            {
                foreach (ushort idn in idns)
                {
                    tSoEParam par = null;
                    if (!sl.mailSoE.GetSoEPar(idn, ref par) || par == null)
                        continue;
                    List<string> data = par.GetData();
                    listValues.Items.Add(new ListViewItem(new[] { new tIDN(idn).IDN_txt, par.Name, (data == null || data.Count == 0) ? "" : data[0] }));
                }
            }
            listValues.EndUpdate();
        }
    }
}
