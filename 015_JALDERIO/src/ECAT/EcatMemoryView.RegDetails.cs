using System;
using System.Windows.Forms;
using TelmeDor;

namespace JALDERIO.ECAT
{
    public partial class EcatMemoryView : UserControl
    {
        /// <summary>
        /// Register details of the selected ESC memory row: the register's value, then one row per bit
        /// (iRows = the value row and the 16 bits of an ESC register).
        /// </summary>
        private void fillRegDetails_ESC(int iRows)
        {
            string offset = dataListVMem.Items[dataListVMem.CurrentRowIndex].SubItems[0].Text;
            offset = offset.Remove(offset.Length - 1, 1); //Remove the ":" as the last char.
            int regOffset = Convert.ToInt32(offset, 16);
            int value = Convert.ToInt32(dataListVMem.Items[dataListVMem.CurrentRowIndex].SubItems[1].Text);

            for (int i = 0; i < iRows; i++)
            {
                this.dataListVRegDetails.Items.Add(new DataListViewItem());
                for (int j = 0; j < this.dataListVRegDetails.Columns.Count; j++)
                {
                    this.dataListVRegDetails.Items[i].SubItems.Add("");
                }
                if (i == 0)
                {
                    this.dataListVRegDetails.Items[i].SubItems[0].Text = "0x" + value.ToString("X4");
                    this.dataListVRegDetails.Items[i].SubItems[1].Text = "0x" + regOffset.ToString("X4");
                }
                else
                {
                    this.dataListVRegDetails.Items[i].SubItems[0].Text = ((value >> (i - 1)) & 1).ToString();
                    this.dataListVRegDetails.Items[i].SubItems[1].Text = "Bit " + (i - 1);
                }
            }
            this.dataListVRegDetails.InvalidateAll();
        }
    }
}
