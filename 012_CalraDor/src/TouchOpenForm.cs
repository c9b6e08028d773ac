using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TelmeDor;

namespace CalraDor
{
    /// <summary>
    /// Touch open/save/folder dialog behind FileDialogOpenNew, FileDialogSaveNew and
    /// FolderBrowserDialogNew: folder line, list of folders and files (filtered), file type
    /// list, name line, OK / Cancel and, for folders, a create button.
    /// </summary>
    public class TouchOpenForm : TouchRealForm
    {
        private VELRETORFormBase parentForm;
        private VELRETORFormPanelBase parentPanel;
        private string filter = "";
        private int filterIndex = 1;
        private string initialDirectory = "";
        private string fileName = "";
        private string selectedName = "";
        private bool windowOpen = true;
        private bool windowOnlyDir;
        private bool windowCreateBtn;

        internal TextBox textDir = new TextBox();
        internal ListBox listItems = new ListBox();
        internal ComboBox comboFilter = new ComboBox();
        internal TextBox textName = new TextBox();
        internal Btn btnOk = new Btn();
        internal Btn btnCancel = new Btn();
        internal Btn btnCreate = new Btn();

        public TouchOpenForm(VELRETORFormBase parentForm) : this()
        {
            this.parentForm = parentForm;
        }

        public TouchOpenForm(VELRETORFormPanelBase parentPanel) : this()
        {
            this.parentPanel = parentPanel;
        }

        private TouchOpenForm()
        {
            Size = new Size(480, 360);
            textDir.ReadOnly = true;
            comboFilter.DropDownStyle = ComboBoxStyle.DropDownList;
            btnOk.Text = ResourceMain.miOK;
            btnCancel.Text = ResourceMain.miCancel;
            btnCreate.Text = "+";
            textDir.Dock = DockStyle.Top;
            comboFilter.Dock = DockStyle.Bottom;
            textName.Dock = DockStyle.Bottom;
            listItems.Dock = DockStyle.Fill;
            Panel buttons = new Panel();
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 36;
            btnOk.Bounds = new Rectangle(4, 2, 100, 32);
            btnCancel.Bounds = new Rectangle(108, 2, 100, 32);
            btnCreate.Bounds = new Rectangle(212, 2, 100, 32);
            buttons.Controls.AddRange(new Control[] { btnOk, btnCancel, btnCreate });
            ClientPanel.Controls.AddRange(new Control[] { listItems, textDir, textName, comboFilter, buttons });
            listItems.DoubleClick += new EventHandler(listItems_DoubleClick);
            listItems.SelectedIndexChanged += new EventHandler(listItems_SelectedIndexChanged);
            comboFilter.SelectedIndexChanged += new EventHandler(comboFilter_SelectedIndexChanged);
            btnOk.Click += new EventHandler(btnOk_Click);
            btnCancel.Click += new EventHandler(btnCancel_Click);
            btnCreate.Click += new EventHandler(btnCreate_Click);
        }

        /// <summary>"Text|*.txt|All|*.*" as in the Windows dialogs.</summary>
        public string Filter { get { return filter; } set { filter = value ?? ""; } }
        /// <summary>1-based index of the chosen filter.</summary>
        public int FilterIndex { get { return filterIndex; } set { filterIndex = value; } }
        public string InitialDirectory { get { return initialDirectory; } set { initialDirectory = value ?? ""; } }
        /// <summary>The chosen (open) or typed (save) file with its path.</summary>
        public string FileName { get { return fileName; } set { fileName = value ?? ""; } }
        /// <summary>The chosen folder (folder dialog).</summary>
        public string SelectedName { get { return selectedName; } set { selectedName = value ?? ""; } }
        /// <summary>True: open dialog (the file must exist); false: save dialog.</summary>
        public bool WindowOpen { get { return windowOpen; } set { windowOpen = value; } }
        /// <summary>Only folders are listed and chosen.</summary>
        public bool WindowOnlyDir { get { return windowOnlyDir; } set { windowOnlyDir = value; } }
        /// <summary>The create-folder button is shown.</summary>
        public bool WindowCreateBtn { get { return windowCreateBtn; } set { windowCreateBtn = value; } }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (parentForm != null)
                Location = new Point(parentForm.Left + (parentForm.Width - Width) / 2, parentForm.Top + (parentForm.Height - Height) / 2);
            else
                Location = Display.Center(Size);
            Text = windowOpen ? ResourceMain.FileDialogOpen : ResourceMain.FileDialogSave;
            btnCreate.Visible = windowOnlyDir && windowCreateBtn;
            comboFilter.Visible = !windowOnlyDir;
            comboFilter.Items.Clear();
            string[] parts = filter.Split('|');
            for (int i = 0; i + 1 < parts.Length; i += 2)
                comboFilter.Items.Add(parts[i]);
            if (comboFilter.Items.Count > 0)
                comboFilter.SelectedIndex = Math.Max(0, Math.Min(filterIndex - 1, comboFilter.Items.Count - 1));
            string dir = initialDirectory;
            if (Path.IsPathRooted(fileName) && Directory.Exists(Path.GetDirectoryName(fileName)))
                dir = Path.GetDirectoryName(fileName);
            if (!windowOnlyDir)
                textName.Text = Path.GetFileName(fileName);
            else
                textName.Text = selectedName;
            FillList(Directory.Exists(dir) ? dir : Directory.GetCurrentDirectory());
        }

        /// <summary>Lists the folders (with ".." above them) and the files that match the chosen filter.</summary>
        internal void FillList(string dir)
        {
            initialDirectory = dir;
            textDir.Text = dir;
            listItems.BeginUpdate();
            listItems.Items.Clear();
            if (Directory.GetParent(dir) != null)
                listItems.Items.Add("..");
            foreach (string d in Directory.GetDirectories(dir))
                listItems.Items.Add("[" + Path.GetFileName(d) + "]");
            if (!windowOnlyDir)
            {
                List<string> files = new List<string>();
                foreach (string pattern in GetPatterns())
                    foreach (string f in Directory.GetFiles(dir, pattern))
                        if (!files.Contains(f))
                            files.Add(f);
                files.Sort(StringComparer.OrdinalIgnoreCase);
                foreach (string f in files)
                    listItems.Items.Add(Path.GetFileName(f));
            }
            listItems.EndUpdate();
        }

        private string[] GetPatterns()
        {
            string[] parts = filter.Split('|');
            int i = comboFilter.SelectedIndex;
            if (i < 0 || 2 * i + 1 >= parts.Length)
                return new string[] { "*" };
            return parts[2 * i + 1].Split(';');
        }

        private static bool IsDirItem(string item)
        {
            return item == ".." || (item.StartsWith("[") && item.EndsWith("]"));
        }

        private void listItems_SelectedIndexChanged(object sender, EventArgs e)
        {
            string item = listItems.SelectedItem as string;
            if (item != null && !IsDirItem(item))
                textName.Text = item;
            else if (item != null && windowOnlyDir && item != "..")
                textName.Text = item.Substring(1, item.Length - 2);
        }

        private void listItems_DoubleClick(object sender, EventArgs e)
        {
            string item = listItems.SelectedItem as string;
            if (item == null)
                return;
            if (item == "..")
                FillList(Directory.GetParent(initialDirectory).FullName);
            else if (IsDirItem(item))
                FillList(Path.Combine(initialDirectory, item.Substring(1, item.Length - 2)));
            else
                btnOk_Click(sender, e);
        }

        private void comboFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            filterIndex = comboFilter.SelectedIndex + 1;
            if (textDir.Text.Length > 0)
                FillList(initialDirectory);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string name = textName.Text.Trim();
            if (windowOnlyDir)
            {
                selectedName = name.Length == 0 ? initialDirectory : Path.Combine(initialDirectory, name);
                if (!Directory.Exists(selectedName))
                    return;
            }
            else
            {
                if (name.Length == 0)
                    return;
                string full = Path.Combine(initialDirectory, name);
                string type = Path.GetExtension(GetPatterns()[0]);
                if (!windowOpen && type != ".*" && !full.EndsWith(type, StringComparison.OrdinalIgnoreCase))
                    full += type;      // the chosen type's extension, as the Windows save dialog adds it ("PART.V2" is PART.V2.prg)
                if (windowOpen && !File.Exists(full))
                    return;
                if (!windowOpen && File.Exists(full) && VELRETORMessageBox.Show(this, Path.GetFileName(full) + "\r\n" + CommonText.TextOverwrite + "?", Text, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning) != VELRETORDialogResult.Yes)
                    return;
                fileName = full;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            string name = textName.Text.Trim();
            if (name.Length == 0)
                return;
            Directory.CreateDirectory(Path.Combine(initialDirectory, name));
            FillList(initialDirectory);
        }
    }
}
