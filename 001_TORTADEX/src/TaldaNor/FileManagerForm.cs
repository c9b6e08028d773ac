/*
 * The shell's file manager screen: CalraDor's two file panes (DirectoryWnd) side by side, left and right,
 * each knowing the other as the target of copy and move.
 */
using System.Windows.Forms;

using CalraDor;

namespace TaldaNor
{
    public class FileManagerForm : TouchForm
    {
        private readonly DirectoryWnd left = new DirectoryWnd();
        private readonly DirectoryWnd right = new DirectoryWnd();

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
            }
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            left.InitFillListView("");
            right.InitFillListView("");
        }
    }
}
