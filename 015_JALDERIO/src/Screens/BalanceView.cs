/*
 * Counts the slave's process data from its description PDO list, split by direction, and shows the
 * totals as an Inputs row and an Outputs row. Init does all the work and clears the list first, so
 * calling it again replaces the rows.
 */
using System.Windows.Forms;

namespace JALDERIO.ECAT
{
    /// <summary>
    /// Tab "balance": the process data of the slave, inputs against outputs (PDOs, entries and bytes of each side).
    /// </summary>
    public class BalanceView : UserControl
    {
        private readonly ListView listBalance = new ListView();

        public BalanceView()
        {
            listBalance.Dock = DockStyle.Fill;
            listBalance.View = View.Details;
            foreach (string col in new[] { "", "PDOs", "Entries", "Bytes" })
                listBalance.Columns.Add(col, 90);
            Controls.Add(listBalance);
        }

        public void Init(Slave iSl)
        {
            int[] pdos = new int[2], entries = new int[2], bits = new int[2];
            if (iSl != null && iSl.xmlPDOList != null)
            {
                foreach (PDO p in iSl.xmlPDOList)
                {
                    // Slot 0 collects input PDOs and slot 1 output PDOs, so the three arrays map
                    // straight onto the two rows written below.
                    int side = p.input ? 0 : 1;
                    pdos[side]++;
                    if (p.entries != null)
                        foreach (Entry e in p.entries)
                        {
                            entries[side]++;
                            bits[side] += (int)e.bitlen;
                        }
                }
            }
            listBalance.Items.Clear();
            // Bits are rounded up to whole bytes: 12 bits give (12 + 7) / 8 = 2 bytes. A null
            // slave or PDO list shows zeros.
            listBalance.Items.Add(new ListViewItem(new[] { "Inputs", pdos[0].ToString(), entries[0].ToString(), ((bits[0] + 7) / 8).ToString() }));
            listBalance.Items.Add(new ListViewItem(new[] { "Outputs", pdos[1].ToString(), entries[1].ToString(), ((bits[1] + 7) / 8).ToString() }));
        }
    }
}
