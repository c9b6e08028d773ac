namespace SyroNex {
    using System.Windows.Forms;
    using TelmeDor;

    /// <summary>
    /// Undo/redo list window of the variable pages: CVariable fills ListView1 with the entries
    /// (no, channel, variable, kind, old, new, comment), mifirst (or Enter / activating an item)
    /// undoes or redoes the selected ones; Comment says which list is shown ("Undo" / "Redo").
    /// </summary>
    public class FVarUndoRedo : CalraDor.TouchForm {
        public ListView ListView1;
        public VelretorMenuItem mifirst;
        public string Comment = "";
        private CVariable parent;

        public FVarUndoRedo(CVariable parent) {
            this.parent = parent;
            this.ListView1 = new ListView();
            this.mifirst = new VelretorMenuItem();
            this.ListView1.Dock = DockStyle.Fill;
            this.ListView1.View = View.Details;
            this.ListView1.FullRowSelect = true;
            this.ListView1.HideSelection = false;
            this.ListView1.Columns.Add("", 40);
            this.ListView1.Columns.Add(FVarCommon_Language.Variables, 60);
            this.ListView1.Columns.Add("#", 70);
            this.ListView1.Columns.Add("", 90);
            this.ListView1.Columns.Add(FVarCommon_Language.Value, 120);
            this.ListView1.Columns.Add(FVarCommon_Language.Modify, 120);
            this.ListView1.Columns.Add(FVarCommon_Language.Comment, 200);
            this.ListView1.KeyUp += (s, e) => this.OnKeyUp(e);
            this.ClientPanel.Controls.Add(this.ListView1);
            this.mainMenuVELRETOR.MenuItems.Add(this.mifirst);
        }
    }
}
