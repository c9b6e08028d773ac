/*
 * Edits a slave's advanced SoE or CoE settings in a dialog. The caller sets the Selected…
 * properties and ShowParamListSorted, calls Init with the slave, then shows the form. On Shown,
 * showValues copies those values and the slave's comment list into the controls. Only when the
 * dialog closes with OK does AdvancedSoE_FormClosing write the controls back into the properties
 * and set CopyRequest and CommentChanged for the caller to act on.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace JALDERIO.ECAT
{
    /// <summary>
    /// "Advanced" dialog of the SoE and CoE configuration tabs: the setting flags, the parameter filters,
    /// a parameter-set copy request and the slave's comments.
    /// </summary>
    public class AdvancedSoE : Form
    {
        private Slave sl;
        private readonly CheckedListBox listFlags = new CheckedListBox();
        private readonly CheckBox checkSorted = new CheckBox();
        private readonly CheckBox checkCopy = new CheckBox();
        private readonly NumericUpDown numSource = new NumericUpDown();
        private readonly NumericUpDown numDest = new NumericUpDown();
        private readonly CheckBox checkCopyStartup = new CheckBox();
        private readonly TextBox textComments = new TextBox();
        private readonly Button buttonOk = new Button();
        private readonly Button buttonCancel = new Button();
        /// <summary>
        /// Holds the comment text as it was shown, so the close handler can tell whether it was
        /// edited.
        /// </summary>
        private string commentsAtStart = "";

        /// <summary>
        /// A bit mask: each SettingFlags value checked in the list adds its bits.
        /// </summary>
        public uint SelectedSettingFlag { get; set; }
        public int SelectedChannel { get; set; }
        public ConfigurationView.ParamFilter_Set SelectedParamSet { get; set; }
        public ConfigurationView.ParamFilter_Type SelectedParamType { get; set; }
        public int SelectedParamGroup { get; set; }
        public bool ShowParamListSorted { get; set; }
        /// <summary>The user asked to copy parameter set ParSetSource to ParSetDest.</summary>
        public bool CopyRequest { get; private set; }
        /// <summary>
        /// Both come from boxes limited to 0..7 and are written on every OK close, even when
        /// CopyRequest is false.
        /// </summary>
        public int ParSetSource { get; private set; }
        public int ParSetDest { get; private set; }
        /// <summary>The copy also changes the start-up list.</summary>
        public bool copyParSetStartup { get; private set; }
        public bool CommentChanged { get; private set; }

        public AdvancedSoE()
        {
            Text = "Advanced";
            Width = 520; Height = 560;
            listFlags.Dock = DockStyle.Top; listFlags.Height = 300; listFlags.CheckOnClick = true;
            // The items are the enum values themselves, so showValues and the close handler can
            // cast them back to SettingFlags.
            foreach (SettingFlags f in Enum.GetValues(typeof(SettingFlags)))
                listFlags.Items.Add(f);
            checkSorted.Text = "Sorted by IDN"; checkSorted.Dock = DockStyle.Top;
            checkCopy.Text = "Copy parameter set (source, destination)"; checkCopy.Dock = DockStyle.Top;
            numSource.Dock = DockStyle.Top; numSource.Maximum = 7;
            numDest.Dock = DockStyle.Top; numDest.Maximum = 7;
            checkCopyStartup.Text = "Copy into the start-up list"; checkCopyStartup.Dock = DockStyle.Top;
            textComments.Multiline = true; textComments.Dock = DockStyle.Fill;
            buttonOk.Text = "OK"; buttonOk.DialogResult = DialogResult.OK; buttonOk.Dock = DockStyle.Bottom;
            buttonCancel.Text = "Cancel"; buttonCancel.DialogResult = DialogResult.Cancel; buttonCancel.Dock = DockStyle.Bottom;
            Controls.Add(textComments);
            Controls.AddRange(new Control[] { checkCopyStartup, numDest, numSource, checkCopy, checkSorted, listFlags, buttonOk, buttonCancel });
            AcceptButton = buttonOk; CancelButton = buttonCancel;
            // Filling the controls on Shown, not in the constructor, lets the caller set the
            // properties and call Init after construction.
            Shown += delegate { showValues(); };
            FormClosing += AdvancedSoE_FormClosing;
        }

        /// <summary>The slave whose comments are edited.</summary>
        public void Init(Slave iSl)
        {
            sl = iSl;
        }

        /// <summary>The comments as edited (null when there is no slave).</summary>
        public List<string> CommentList()
        {
            // Callers get null when Init was not called or was given null.
            if (sl == null)
                return null;
            return new List<string>(textComments.Lines);
        }

        private void showValues()
        {
            for (int i = 0; i < listFlags.Items.Count; i++)
                listFlags.SetItemChecked(i, (SelectedSettingFlag & (uint)(SettingFlags)listFlags.Items[i]) != 0);
            checkSorted.Checked = ShowParamListSorted;
            // The lines are joined with line breaks; a missing slave or comment list shows an
            // empty box.
            commentsAtStart = (sl == null || sl.commentList == null) ? "" : string.Join(Environment.NewLine, sl.commentList);
            textComments.Text = commentsAtStart;
        }

        private void AdvancedSoE_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancel or closing the window leaves every property as the caller set it.
            if (DialogResult != DialogResult.OK)
                return;
            // The mask is rebuilt from the checked items alone, so any bits of the old value that
            // belong to no listed flag are cleared.
            uint flags = 0;
            foreach (object f in listFlags.CheckedItems)
                flags |= (uint)(SettingFlags)f;
            SelectedSettingFlag = flags;
            ShowParamListSorted = checkSorted.Checked;
            // A copy onto the same set is not requested: source 2 and destination 2 give false
            // even with the box checked.
            CopyRequest = checkCopy.Checked && numSource.Value != numDest.Value;
            ParSetSource = (int)numSource.Value;
            ParSetDest = (int)numDest.Value;
            copyParSetStartup = checkCopyStartup.Checked;
            // A plain text comparison: text changed and then typed back to the original counts as
            // unchanged.
            CommentChanged = textComments.Text != commentsAtStart;
        }
    }
}
