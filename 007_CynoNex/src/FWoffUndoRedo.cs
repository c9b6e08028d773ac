using System.Windows.Forms;
using CalraDor;
using TelmeDor;

namespace CynoNex
{
    /// <summary>
    /// The undo/redo list window of the offsets: one row per recorded change (Nr, channel, offset, item,
    /// old value, new value, comment). COffset fills ListView1 and handles its activation, Enter and the
    /// soft key mifirst (undo or redo the selected rows).
    /// </summary>
    public class FWoffUndoRedo : TouchForm
    {
        public ListView ListView1;
        public VelretorMenuItem mifirst;

        public FWoffUndoRedo()
        {
            ListView1 = new ListView();
            ListView1.View = View.Details;
            ListView1.FullRowSelect = true;
            ListView1.HideSelection = false;
            ListView1.MultiSelect = true;
            ListView1.Dock = DockStyle.Fill;
            ListView1.Columns.Add("Nr", 50);
            ListView1.Columns.Add("Ch", 40);
            ListView1.Columns.Add(COffset_Language.offset, 110);
            ListView1.Columns.Add(COffset_Language.Axis, 140);
            ListView1.Columns.Add("Old", 120);
            ListView1.Columns.Add("New", 120);
            ListView1.Columns.Add(COffset_Language.Comment, 200);
            ClientPanel.Controls.Add(ListView1);

            mifirst = new VelretorMenuItem();
            mifirst.Type = VelretorMenuItem.tItemMode.Command;
            mainMenuVELRETOR.MenuItems.Add(mifirst);
        }
    }
}
