/*
 * Init stores the slave, mailbox header and row, and fills the boxes from the header and data
 * bytes. The OK handler parses the boxes back into the header and a byte array, then passes both
 * to AlnoTo.EtherCAT.MailBox.AskReq. The form closes with DialogResult.OK only when that call
 * succeeds; a parse error or a failed request shows an error box and leaves the form open.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using AlnoTo.Direct.EtherCAT;

namespace JALDERIO.ECAT
{
    /// <summary>
    /// Edits one start-up command (init command) of a slave: index, sub-index, transition and its data bytes (hex).
    /// OK sends it to the kernel's start-up list: a new command (row -1) or a change of the command in that row.
    /// </summary>
    public class StartupCmdEditor : Form
    {
        /// <summary>
        /// Target slave; while it is null, OK shows the error and sends nothing.
        /// </summary>
        private Slave sl;
        private MailBox.MBDataHeader header;
        /// <summary>
        /// A negative row asks for a new command; any other value asks for a change of the command
        /// in that row.
        /// </summary>
        private int row;
        private readonly TextBox textIndex = new TextBox();
        private readonly TextBox textSubIndex = new TextBox();
        private readonly ComboBox comboTransition = new ComboBox();
        private readonly TextBox textData = new TextBox();
        private readonly Button buttonOk = new Button();
        private readonly Button buttonCancel = new Button();

        public StartupCmdEditor()
        {
            Text = "Start-up command";
            Width = 420; Height = 260;
            foreach (Control c in new Control[] { textIndex, textSubIndex, comboTransition, textData })
                c.Dock = DockStyle.Top;
            comboTransition.DropDownStyle = ComboBoxStyle.DropDownList;
            comboTransition.Items.AddRange(StartupView.generateTransitionList().ToArray());
            buttonOk.Text = "OK"; buttonOk.Dock = DockStyle.Bottom; buttonOk.Click += buttonOk_Click;
            buttonCancel.Text = "Cancel"; buttonCancel.DialogResult = DialogResult.Cancel; buttonCancel.Dock = DockStyle.Bottom;
            // Docked controls are laid out from the last added to the first, so this order stacks
            // index, sub-index, transition and data from the top down, with OK above Cancel at the
            // bottom.
            Controls.AddRange(new Control[] { textData, comboTransition, textSubIndex, textIndex, buttonOk, buttonCancel });
            CancelButton = buttonCancel;
        }

        public void Init(Slave iSl, MailBox.MBDataHeader iHeader, byte[] iData, int iRow)
        {
            sl = iSl;
            header = iHeader;
            row = iRow;
            // The index is shown as four hex digits, e.g. 7186 as "0x1C12", a form the OK handler
            // reads back.
            textIndex.Text = "0x" + iHeader.Index.ToString("X4");
            textSubIndex.Text = iHeader.SubIndex.ToString();
            comboTransition.SelectedItem = StartupView.strFromTran((ExtraFlags)iHeader.ExtraFlag);
            // Bytes 1, 2, 10 show as "01 02 0A", a form the OK handler splits again.
            textData.Text = iData == null ? "" : BitConverter.ToString(iData).Replace("-", " ");
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            try
            {
                string idx = textIndex.Text.Trim();
                // With a 0x prefix in any case the rest is read as hex, otherwise as decimal:
                // "0x1C12" and "7186" give the same index.
                header.Index = idx.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                    ? ushort.Parse(idx.Substring(2), NumberStyles.HexNumber) : ushort.Parse(idx);
                header.SubIndex = byte.Parse(textSubIndex.Text.Trim());
                if (comboTransition.SelectedItem != null)
                    header.ExtraFlag = (byte)((header.ExtraFlag & 0x01) | (byte)StartupView.tranFromStr((string)comboTransition.SelectedItem));
                // Space, comma and hyphen all separate bytes and empty parts drop out, so "01-02,
                // 0A" gives three bytes and an empty box gives none.
                string[] hex = textData.Text.Split(new[] { ' ', ',', '-' }, StringSplitOptions.RemoveEmptyEntries);
                byte[] data = new byte[hex.Length];
                for (int i = 0; i < hex.Length; i++)
                    data[i] = byte.Parse(hex[i], NumberStyles.HexNumber);
                if (sl == null || !AlnoTo.EtherCAT.MailBox.AskReq(header, data, (uint)data.Length, sl.physNum, (MailBox.MailTypes)header.MailType,
                    row < 0 ? MailBox.MailRequest.MailReq_NewAlwaysInitCmd : MailBox.MailRequest.MailReq_ModExistInitCmd))
                {
                    TelmeDor.VELRETORMessageBox.Show(this, "InitCmd error!");
                    return;
                }
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (FormatException)
            {
                TelmeDor.VELRETORMessageBox.Show(this, "InitCmd error!");
            }
        }
    }
}
