using System.Windows.Forms;
using TelmeDor;

namespace JALDERIO.DriveWizard
{
    /// <summary>
    /// The drive wizard window (menu "config view"): the drives of the slave tree, the selected one first.
    /// </summary>
    public class DriveWizardWindow : VELRETORForm
    {
        private readonly ListBox listDrives = new ListBox();

        public DriveWizardWindow()
        {
            Text = "Drive wizard";
            listDrives.Dock = DockStyle.Fill;
            Controls.Add(listDrives);
        }

        /// <summary>Lists the drive slaves of the tree (null: none).</summary>
        public void Init(TreeView iSlaves)
        {
            listDrives.Items.Clear();
            if (iSlaves == null)
                return;
            foreach (TreeNode n in iSlaves.Nodes)
                addDrives(n);
            if (iSlaves.SelectedNode != null && iSlaves.SelectedNode.Tag is Slave sel)
                listDrives.SelectedIndex = listDrives.Items.IndexOf((sel.physNum + 1) + ": " + sel.name);
        }

        private void addDrives(TreeNode iNode)
        {
            if (iNode.Tag is Slave sl && sl.type == SlType.DRIVE)
                listDrives.Items.Add((sl.physNum + 1) + ": " + sl.name);
            foreach (TreeNode child in iNode.Nodes)
                addDrives(child);
        }
    }
}
