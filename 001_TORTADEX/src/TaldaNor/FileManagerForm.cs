/*
 * The shell's file manager screen: CalraDor's two file panes (DirectoryWnd) side by side, left and right,
 * each knowing the other as the target of copy and move. Its keys copy or move what is selected in the
 * active pane (the one last clicked) to the other pane, or delete it into the recycle folder. A click on a
 * column header sorts that pane; each pane follows its folder, so a file that another program writes there shows.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using CalraDor;
using TelmeDor;

namespace TaldaNor
{
    public class FileManagerForm : TouchForm
    {
        private readonly DirectoryWnd left = new DirectoryWnd();
        private readonly DirectoryWnd right = new DirectoryWnd();
        private DirectoryWnd active;

        public FileManagerForm()
        {
            Text = "Files";
            SplitContainer split = new SplitContainer();
            split.Dock = DockStyle.Fill;
            left.Dock = DockStyle.Fill;
            right.Dock = DockStyle.Fill;
            split.Panel1.Controls.Add(left);
            split.Panel2.Controls.Add(right);
            ClientPanel.Controls.Add(split);
            left.Index = 0;
            right.Index = 1;
            foreach (DirectoryWnd pane in new DirectoryWnd[] { left, right })
            {
                pane.GetThisPanel = this;
                pane.MainWndLeft = left;
                pane.MainWndRight = right;
                DirectoryWnd selected = pane;
                pane.TheListView.ItemSelected += delegate { SetActivePane(selected); };
                pane.EventActivatedChange += delegate { SetActivePane(selected); };   // a press on the pane, also on its marked row
                pane.ButtonClickEventValue += SortByColumn;
            }
            left.HandleCreated += delegate { SetActivePane(left); };   // the left pane starts active, once it has its handle
            SoftKeyForm.AddSoftKey(mainMenuVELRETOR, "Copy", delegate { CopyToOther(false); });
            SoftKeyForm.AddSoftKey(mainMenuVELRETOR, "Move", delegate { CopyToOther(true); });
            SoftKeyForm.AddSoftKey(mainMenuVELRETOR, "Delete", delegate { Delete(); });
        }

        /// <summary>A click on a pane's column header sorts the pane by that column; a second click on it turns the order.</summary>
        private void SortByColumn(object sender, Control wnd)
        {
            DirectoryWnd pane = (DirectoryWnd)wnd;
            SortByClass.SortBy column = (SortByClass.SortBy)pane.TheListView.theHeaderBar.buttons.IndexOf((NCTColumnHeader)sender);
            if (pane.SortBy == column)
                pane.Increase = !pane.Increase;
            else
                pane.SortBy = column;
        }

        private void SetActivePane(DirectoryWnd pane)
        {
            if (active == pane)
                return;
            if (active != null)
                active.SetActiveDeactivate(false);
            active = pane;
            active.SetActiveDeactivate(true);
        }

        /// <summary>The names of the files and folders selected in the active pane, else of the one clicked (not its parent entry).</summary>
        private string[] SelectedNames()
        {
            List<string> names = new List<string>();
            List<MultiListViewItem> items = active.TheListView.SelectedItems;
            if (items.Count == 0 && active.TheListView.FocusedItem != null)
                items.Add(active.TheListView.FocusedItem);
            foreach (MultiListViewItem item in items)
                if (item.Text != active.TextFolderStr)
                    names.Add(active.Trim(item));
            return names.ToArray();
        }

        private void CopyToOther(bool move)
        {
            string[] names = SelectedNames();
            if (names.Length == 0)
                return;
            DirectoryWnd other = active.OtherWindow;
            active.CopyBreakable(active.Folder, other.Folder, move, names);
            active.RefreshListView();
            other.RefreshListView();
        }

        private void Delete()
        {
            string[] names = SelectedNames();
            if (names.Length == 0)
                return;
            active.DelBreakable(active.Folder, null, true, names);
            active.RefreshListView();
            active.OtherWindow.RefreshListView();   // the other pane may show the same folder
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // both start in the NC programs' folder
            Config.DirCreate(Config.PathProgramPrimaryName);
            left.InitFillListView(Config.PathProgramPrimaryName);
            right.InitFillListView(Config.PathProgramPrimaryName);
            left.Comment = left.Folder;     // the folder that the pane's watcher follows
            right.Comment = right.Folder;
            left.RefreshListView();
            right.RefreshListView();
        }
    }
}
