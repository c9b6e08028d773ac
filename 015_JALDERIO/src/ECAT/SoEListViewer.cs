/*
 * Shows a list of strings, one per line, in a 400 by 500 window titled with the text tIDN gives
 * for the IDN; the list box fills the form.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace JALDERIO.ECAT
{
    /// <summary>Shows the elements of an SoE list parameter (one line each).</summary>
    public class SoEListViewer : Form
    {
        private readonly ListBox listValues = new ListBox();

        public SoEListViewer(ushort iIdn, List<string> iData)
        {
            Text = new tIDN(iIdn).IDN_txt;
            Width = 400; Height = 500;
            listValues.Dock = DockStyle.Fill;
            // A null list leaves the box empty.
            if (iData != null)
                foreach (string s in iData)
                    listValues.Items.Add(s);
            Controls.Add(listValues);
        }
    }
}
