/*
 * The option tree of SSelect: a TreeView with check boxes in which a group follows its options.
 * Checking a group by hand checks or clears all its options; a group is checked while all its
 * options are.
 */
using System.Windows.Forms;

namespace AlnoTo
{
    public class TriStateTreeView : TreeView
    {
        private bool Updating;

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);
            if (Updating || e.Node == null)
                return;
            Updating = true;
            try
            {
                if (e.Action == TreeViewAction.ByKeyboard || e.Action == TreeViewAction.ByMouse)
                    foreach (TreeNode child in e.Node.Nodes)
                        child.Checked = e.Node.Checked;
                for (TreeNode parent = e.Node.Parent; parent != null; parent = parent.Parent)
                {
                    bool all = parent.Nodes.Count > 0;
                    foreach (TreeNode child in parent.Nodes)
                        all &= child.Checked;
                    parent.Checked = all;
                }
            }
            finally
            {
                Updating = false;
            }
        }
    }
}
