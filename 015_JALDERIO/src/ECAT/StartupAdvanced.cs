/*
 * A dialog that lets the user pick one operation on a device's startup init-command list. On OK it
 * either sends the matching mailbox request for that device or only records the choice for the
 * caller. Init must run before the dialog is shown, because the OK handler and the request methods
 * read the Slave it stores (physNum, mailSoE). Picking an entry in the operation list shows the
 * one option panel whose controls OK then reads. After the dialog closes, the caller reads
 * DialogResult, SelectedOperation and ReloadRequest.
 */
using CalraDor;
using TelmeDor;
using static AlnoTo.Direct.EtherCAT.MailBox;
using MiriRel;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlnoTo;

namespace JALDERIO.ECAT
{
	public class StartupAdvanced : TouchRealForm
	{
		#region Local Var.
		private IContainer components;
		private VELRETORPanel nctPanel_Base;
		private VELRETORButton nctButton_Cancel;
		private VELRETORButton nctButton_OK;
		private ComboBox comboBoxListOperations;
		private VELRETORPanel nctPanel_OptionsXmlInitCmd;
		private VELRETORPanel nctPanel_OptionsChangeTransition;
		private VELRETORLabel nctLabel_NewTransiton;
		private ComboBox comboBox_Transition;
		private CheckBox checkBox_IfNotExist;
		private VELRETORPanel nctPanel_S18S19;
		private int selectedOperation = -1;
		private bool reloadRequest;
		private VELRETORPanel nctPanel_EraseInitCmds;
		private CheckBox checkBox_DelAllSoEChnInitCmd;
		private CheckBox checkBox_DelAllUserInitCmd;
		private CheckBox checkBox_DelAllFixedInitCmd;
		private ComboBox comboBox_DelSoEChannel;
		private Slave sl;
		#endregion

		public StartupAdvanced()
		{
			this.InitializeComponent();
			this.ChannelIndex = -1;
			this.Text = ZentaDex_Resource.STARTUP_LISTOP;
			base.CloseReally = true;
			base.Location = CalraDor.Display.Center(base.Size);
			this.comboBoxListOperations.DropDownStyle = ComboBoxStyle.DropDownList;
			// The order of these five items fixes the indexes 0–4 that both nctButton_OK_Click and
			// comboBoxListOperations_SelectedIndexChanged switch on; reordering them changes which
			// operation runs.
			this.comboBoxListOperations.Items.Add(ZentaDex_Resource.STARTUP_LISTOP_ADDS18S19);
			this.comboBoxListOperations.Items.Add(ZentaDex_Resource.STARTUP_LISTOP_CHECKS18S19);
			this.comboBoxListOperations.Items.Add(ZentaDex_Resource.STARTUP_LISTOP_DELALL);
			this.comboBoxListOperations.Items.Add(ZentaDex_Resource.STARTUP_LISTOP_CHANGEPROPERTIES);
			this.comboBoxListOperations.Items.Add(ZentaDex_Resource.STARTUP_LISTOP_INITCMDFROMXML);
			// The SelectedIndexChanged handler is already wired by InitializeComponent, so moving
			// from -1 to 0 here raises it and nctPanel_S18S19 is the panel shown at start.
			this.comboBoxListOperations.SelectedIndex = 0;
			this.checkBox_IfNotExist.Text = string.Format(ZentaDex_Resource.STARTUP_LISTOP_ADDIFNOTEXIST, " ");
			this.nctLabel_NewTransiton.Text = "New state transition: ";
			// Each transition gets a leading space for display; ListOp_ChangeTranInitCmd trims the
			// text before tranFromStr, so the space never reaches the lookup.
			foreach (string temp in StartupView.generateTransitionList())
			{
				this.comboBox_Transition.Items.Add(" " + temp);
			}

			// Needs generateTransitionList to return at least one entry, or setting index 0
			// throws.
			this.comboBox_Transition.SelectedIndex = 0;
			checkBox_DelAllFixedInitCmd.Text = ZentaDex_Resource.STARTUP_LISTOP_DELALLFIXED;
			checkBox_DelAllUserInitCmd.Text = ZentaDex_Resource.STARTUP_LISTOP_DELALLUSER;
			checkBox_DelAllSoEChnInitCmd.Text = ZentaDex_Resource.STARTUP_LISTOP_DELFROMSOECHANNEL;
			this.SetMyFormStyle();
		}

		/// <summary>
		/// Copies the form's colours onto every option panel and its controls, and the display's
		/// edit colours onto the operation list, inside SuspendLayout/ResumeLayout so layout runs
		/// once.
		/// </summary>
		private void SetMyFormStyle()
		{
			this.SuspendLayout();

			ForeColor = ForeColor;
			BackColor = BackColor;

			this.nctButton_Cancel.SetColors(CalraDor.Display.ColorActiveBack, CalraDor.Display.ColorActiveText, CalraDor.Display.ColorActiveBorder, CalraDor.Display.ColorSelectedText);
			this.nctButton_OK.SetColors(CalraDor.Display.ColorActiveBack, CalraDor.Display.ColorActiveText, CalraDor.Display.ColorActiveBorder, CalraDor.Display.ColorSelectedText);
			this.comboBoxListOperations.ForeColor = CalraDor.Display.ColorEditText;
			this.comboBoxListOperations.BackColor = CalraDor.Display.ColorEditBack;
			this.nctPanel_Base.ForeColor = this.ForeColor;
			this.nctPanel_Base.BackColor = this.BackColor;
			this.nctPanel_OptionsChangeTransition.ForeColor = this.ForeColor;
			this.nctPanel_OptionsChangeTransition.BackColor = this.BackColor;
			this.nctLabel_NewTransiton.ForeColor = this.ForeColor;
			this.nctLabel_NewTransiton.BackColor = this.BackColor;
			this.comboBox_Transition.ForeColor = this.ForeColor;
			this.comboBox_Transition.BackColor = this.BackColor;
			this.nctPanel_EraseInitCmds.ForeColor = this.ForeColor;
			this.nctPanel_EraseInitCmds.BackColor = this.BackColor;
			this.checkBox_DelAllFixedInitCmd.ForeColor = this.ForeColor;
			this.checkBox_DelAllFixedInitCmd.BackColor = this.BackColor;
			this.checkBox_DelAllUserInitCmd.ForeColor = this.ForeColor;
			this.checkBox_DelAllUserInitCmd.BackColor = this.BackColor;
			this.checkBox_DelAllSoEChnInitCmd.ForeColor = this.ForeColor;
			this.checkBox_DelAllSoEChnInitCmd.BackColor = this.BackColor;
			this.comboBox_DelSoEChannel.ForeColor = this.ForeColor;
			this.comboBox_DelSoEChannel.BackColor = this.BackColor;

			this.nctPanel_OptionsXmlInitCmd.ForeColor = this.ForeColor;
			this.nctPanel_OptionsXmlInitCmd.BackColor = this.BackColor;
			this.checkBox_IfNotExist.ForeColor = this.ForeColor;
			this.checkBox_IfNotExist.BackColor = this.BackColor;
			this.nctPanel_S18S19.ForeColor = this.ForeColor;
			this.nctPanel_S18S19.BackColor = this.BackColor;
			this.ResumeLayout();
		}

		/// <summary>
		/// Applies the base style first so the form colours copied by SetMyFormStyle are the new
		/// ones.
		/// </summary>
		public override void SetFormStyle()
		{
			base.SetFormStyle();
			this.SetMyFormStyle();
		}

		/// <summary>
		/// Stores the device every later request is addressed to and resets the per-run options.
		/// </summary>
		public void Init(Slave pSlave)
		{
			this.sl = pSlave;
			reloadRequest = false;
			checkBox_IfNotExist.Checked = false;
			if (this.sl.mailSoE != null)
			{
				// The bound is inclusive: GetMaxDriveNo 1 gives two items, "A" and "B", so an
				// item's index equals the channel number later passed to
				// ListOp_DelAllSoEChnInitCmd.
				for (int i = 0; i <= this.sl.mailSoE.GetMaxDriveNo; i++)
					comboBox_DelSoEChannel.Items.Add(ZentaDex_Resource.SOE_TXT_CHANNEL + " " + ((char)('A' + i)).ToString());
				comboBox_DelSoEChannel.SelectedIndex = 0;
			}
			else
			{				
				// Without an SoE mailbox the channel controls are disabled, and the checkbox is
				// left unchecked below, so OK cannot reach the SoE channel delete.
				comboBox_DelSoEChannel.Enabled = false;
				checkBox_DelAllSoEChnInitCmd.Enabled = false;
			}
			// Both boxes checked is the default, which sends the single combined delete request in
			// OK.
			checkBox_DelAllFixedInitCmd.Checked = true;
			checkBox_DelAllUserInitCmd.Checked = true;			
			checkBox_DelAllSoEChnInitCmd.Checked = false;
		}

		private void nctButton_OK_Click(object sender, EventArgs e)
		{
			#region Log startup operations
			// Logging failures are swallowed so they never block the operation; the device number
			// is shown 1-based, e.g. physNum 0 logs "(1)".
			try
			{
				CMessages.SetMsgFromCSharp(0, 9, 167, sl.physNum+1, 0, 0, 0, "STARTUP, ("+ (sl.physNum + 1).ToString() + ") " + ZentaDex_Resource.DEVICE + ", " + ZentaDex_Resource.STARTUP_LISTOP + ": "+ (string)comboBoxListOperations.SelectedItem);
			}
			catch
			{
			}
			#endregion
			switch (this.comboBoxListOperations.SelectedIndex)
			{
				case 0:
				case 1:
					// Operations 0 and 1 send nothing here; they only store the index, which the
					// caller reads through SelectedOperation once the dialog closes with OK.
					if (sl.mailSoE != null)
						selectedOperation = comboBoxListOperations.SelectedIndex;
					else
					{
						// Non-SoE devices close the dialog as Cancel, so SelectedOperation stays
						// -1.
						VELRETORMessageBox.Show("This function is only supported for SoE devices!");
						DialogResult = DialogResult.Cancel;
						base.CloseItReally();
						return;
					}
					;
					break;
				case 2:					
					// If the user re-checks both boxes after ticking the SoE one, this branch runs
					// and the SoE channel option is not sent.
					if (checkBox_DelAllFixedInitCmd.Checked && checkBox_DelAllUserInitCmd.Checked)
						ListOp_DelAllInitCmd();
					else
					{
						if (checkBox_DelAllFixedInitCmd.Checked)
							ListOp_DelAllFixedInitCmd();
						if (checkBox_DelAllUserInitCmd.Checked)
							ListOp_DelAllUserInitCmd();
						if (checkBox_DelAllSoEChnInitCmd.Checked)
							ListOp_DelAllSoEChnInitCmd(comboBox_DelSoEChannel.SelectedIndex);
					}
					break;
				case 3:					
					ListOp_ChangeTranInitCmd();
					break;
				// Returns before DialogResult is set, so the dialog stays open.
				case 4:
					VELRETORMessageBox.Show("Not implemented!");
					return;
				default:
					VELRETORMessageBox.Show("Not implemented!");
					return;
			}
			// Reached only for indexes 0–3.
			this.DialogResult = DialogResult.OK;
			base.CloseItReally();
		}

		/// <summary>
		/// Sends a CoE mailbox header with Index 0x1000 and ExtraFlag holding the transition code
		/// from tranFromStr. Unlike the delete methods there is no try/catch, so an exception from
		/// AskReq reaches the OK handler.
		/// </summary>
		private void ListOp_ChangeTranInitCmd()
		{
			MBDataHeader header = new MBDataHeader();
			header.MailType = (byte)MailTypes.ECT_MBXPROT_COE;
			header.Index = 0x1000;
			header.ExtraFlag = (byte)StartupView.tranFromStr(this.comboBox_Transition.Text.Trim());
			if (!AlnoTo.EtherCAT.MailBox.AskReq(header, null, 0, sl.physNum, MailTypes.ECT_MBXPROT_COE, MailRequest.MailReq_LoadInitCmd))
			{
				VELRETORMessageBox.Show(null, "Error during execution!", CommonText.TextError, VELRETORMessageBoxButtons.OK,  VELRETORMessageBoxIcon.Stop,  VELRETORMessageBoxDefaultButton.Button1);
			}
			// Set even when AskReq returned false, so the caller reloads either way.
			this.reloadRequest = true;
		}

		/// <summary>
		/// The header carries only the mail type, with no payload and length 0; an exception is
		/// swallowed without a message, and reloadRequest is still set.
		/// </summary>
		private void ListOp_DelAllFixedInitCmd()
		{
			try
			{
				MBDataHeader header = new MBDataHeader();
				header.MailType = (byte)MailTypes.ECT_MBXPROT_COE;
				if (!AlnoTo.EtherCAT.MailBox.AskReq(header, null, 0, sl.physNum, MailTypes.ECT_MBXPROT_COE, MailRequest.MailReq_DellAllFixInitCmd))
				{
					VELRETORMessageBox.Show(null, "Error during execution!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Stop, VELRETORMessageBoxDefaultButton.Button1);
				}
			}
			catch { }
			this.reloadRequest = true;
		}

		/// <summary>
		/// Same pattern as the fixed delete, with the user-command request code.
		/// </summary>
		private void ListOp_DelAllUserInitCmd()
		{
			try
			{
				MBDataHeader header = new MBDataHeader();
				header.MailType = (byte)MailTypes.ECT_MBXPROT_COE;
				if (!AlnoTo.EtherCAT.MailBox.AskReq(header, null, 0, sl.physNum, MailTypes.ECT_MBXPROT_COE, MailRequest.MailReq_DelAllUserInitCmd))
				{
					VELRETORMessageBox.Show(null, "Error during execution!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Stop, VELRETORMessageBoxDefaultButton.Button1);
				}
			}
			catch { }
			this.reloadRequest = true;
		}

		/// <summary>
		/// Combined delete: passes an empty array rather than null, still with length 0.
		/// </summary>
		private void ListOp_DelAllInitCmd()
		{
			try
			{
				MBDataHeader header = new MBDataHeader();
				header.MailType = (byte)MailTypes.ECT_MBXPROT_COE;
				byte[] rData = new byte[0];
				if (!AlnoTo.EtherCAT.MailBox.AskReq(header, rData, 0, sl.physNum, MailTypes.ECT_MBXPROT_COE, MailRequest.MailReq_DellAllInitCmd))
				{
					VELRETORMessageBox.Show(null, "Error during execution!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Stop, VELRETORMessageBoxDefaultButton.Button1);
				}
			}
			catch { }
			this.reloadRequest = true;
		}

		/// <summary>
		/// The channel travels in SubIndex. Only 0..GetMaxDriveNo is sent, so an empty channel list
		/// (SelectedIndex -1) sends nothing; reloadRequest is set regardless.
		/// </summary>
		private void ListOp_DelAllSoEChnInitCmd(int ch)
		{
			try
			{				
				if ((ch <= sl.mailSoE.GetMaxDriveNo) && (0 <= ch))
				{					
					MBDataHeader header = new MBDataHeader();
					header.SubIndex = (byte)ch;
					header.MailType = (byte)MailTypes.ECT_MBXPROT_COE;
					byte[] rData = new byte[0];
					if (!AlnoTo.EtherCAT.MailBox.AskReq(header, rData, 0, sl.physNum, MailTypes.ECT_MBXPROT_COE, MailRequest.MailReq_DelAllSoEChInitCmd))
					{
						VELRETORMessageBox.Show(null, "Error during execution!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Stop, VELRETORMessageBoxDefaultButton.Button1);
					}
				}
			}
			catch { }
			this.reloadRequest = true;
		}		

		/// <summary>
		/// Closes without sending anything; SelectedOperation and ReloadRequest keep their values.
		/// </summary>
		private void nctButton_Cancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			base.CloseItReally();
		}

		/// <summary>
		/// -1 unless OK was pressed with operation 0 or 1 on an SoE device.
		/// </summary>
		public int SelectedOperation
		{
			get
			{
				return selectedOperation;
			}
		}

		/// <summary>
		/// True after any delete or transition change was attempted, whether or not it succeeded.
		/// </summary>
		public bool ReloadRequest
		{
			get
			{
				return reloadRequest;
			}
		}

		/// <summary>
		/// The option panels share one spot inside nctPanel_Base, so every direct child panel is
		/// hidden first and then only the one for the selected index is shown; the buttons and list
		/// are not panels and stay visible.
		/// </summary>
		private void comboBoxListOperations_SelectedIndexChanged(object sender, EventArgs e)
		{
			foreach (Control c in this.nctPanel_Base.Controls)
				if (c is VELRETORPanel)
					c.Visible = false;
			switch (this.comboBoxListOperations.SelectedIndex)
			{
				case 0:
				case 1:
					nctPanel_S18S19.Visible = true;
					break;
				case 2:
					nctPanel_EraseInitCmds.Visible = true;
					break;
				case 3:
					nctPanel_OptionsChangeTransition.Visible = true;
					break;
				case 4:
					nctPanel_OptionsXmlInitCmd.Visible = true;
					break;
			}
		}
					
		/// <summary>
		/// One-way exclusion: ticking the SoE box clears the fixed and user boxes, but unticking it
		/// restores nothing.
		/// </summary>
		private void checkBox_DelAllSoEChnInitCmd_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBox_DelAllSoEChnInitCmd.Checked)
			{
				checkBox_DelAllUserInitCmd.Checked = false;
				checkBox_DelAllFixedInitCmd.Checked = false;
			}
		}

		#region Methods
		/// <summary>
		/// Disposes the designer container, which owns the option panels created with it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = (System.ComponentModel.IContainer)new System.ComponentModel.Container();
			this.nctPanel_Base = new TelmeDor.VELRETORPanel(this.components);
			this.nctButton_Cancel = new VELRETORButton();
			this.nctButton_OK = new VELRETORButton();
			this.comboBoxListOperations = new ComboBox();
			this.nctPanel_EraseInitCmds = new VELRETORPanel(components);
			this.comboBox_DelSoEChannel = new ComboBox();
			this.checkBox_DelAllSoEChnInitCmd = new CheckBox();
			this.checkBox_DelAllUserInitCmd = new CheckBox();
			this.checkBox_DelAllFixedInitCmd = new CheckBox();
			this.nctPanel_OptionsXmlInitCmd = new VELRETORPanel(components);
			this.checkBox_IfNotExist = new CheckBox();
			this.nctPanel_OptionsChangeTransition = new VELRETORPanel(components);
			this.nctLabel_NewTransiton = new VELRETORLabel();
			this.comboBox_Transition = new ComboBox();
			this.nctPanel_S18S19 = new VELRETORPanel(components);			
			this.ClientPanel.SuspendLayout();
			this.nctPanel_Base.SuspendLayout();
			this.nctPanel_EraseInitCmds.SuspendLayout();
			this.nctPanel_OptionsXmlInitCmd.SuspendLayout();
			this.nctPanel_OptionsChangeTransition.SuspendLayout();
			this.SuspendLayout();
			// 
			// captionBar
			// 
			this.captionBar.Size = new Size(339, 22);
			// 
			// ClientPanel
			// 
			this.ClientPanel.Controls.Add((Control)this.nctPanel_Base);
			this.ClientPanel.Size = new Size(339, 140);
			// 
			// nctPanel_Base
			// 
			this.nctPanel_Base.BorderColor = SystemColors.GrayText;
			this.nctPanel_Base.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.None;
			this.nctPanel_Base.Controls.Add((Control)this.nctButton_Cancel);
			this.nctPanel_Base.Controls.Add((Control)this.nctButton_OK);
			this.nctPanel_Base.Controls.Add((Control)this.comboBoxListOperations);
			this.nctPanel_Base.Controls.Add((Control)this.nctPanel_EraseInitCmds);
			this.nctPanel_Base.Controls.Add((Control)this.nctPanel_OptionsXmlInitCmd);
			this.nctPanel_Base.Controls.Add((Control)this.nctPanel_OptionsChangeTransition);
			this.nctPanel_Base.Controls.Add((Control)this.nctPanel_S18S19);
			this.nctPanel_Base.Dock = DockStyle.Fill;
			this.nctPanel_Base.Location = new Point(0, 0);
			this.nctPanel_Base.Name = "nctPanel_Base";
			this.nctPanel_Base.Size = new Size(339, 140);
			this.nctPanel_Base.TabIndex = 0;
			// 
			// nctButton_Cancel
			// 
			this.nctButton_Cancel.BorderColor = SystemColors.GrayText;
			this.nctButton_Cancel.BorderRounded = true;
			this.nctButton_Cancel.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.bsFlat;
			this.nctButton_Cancel.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
			this.nctButton_Cancel.CaptureFocus = true;
			this.nctButton_Cancel.EnableBeepByDown = false;
			this.nctButton_Cancel.EnableStay = false;
			this.nctButton_Cancel.GlyphImage = (Image)null;
			this.nctButton_Cancel.ImageChangeClick = true;
			this.nctButton_Cancel.ImageChecked = false;
			this.nctButton_Cancel.ImageFromTwoBitmap = false;
			this.nctButton_Cancel.ImageMiddle = false;
			this.nctButton_Cancel.ImageNextText = false;
			this.nctButton_Cancel.ImageTransparent = false;
			this.nctButton_Cancel.ImageZoomFit = false;
			this.nctButton_Cancel.Inactiv = false;
			this.nctButton_Cancel.InactivVisible = false;
			this.nctButton_Cancel.Location = new Point(173, 105);
			this.nctButton_Cancel.Multiline = false;
			this.nctButton_Cancel.Name = "nctButton_Cancel";
			this.nctButton_Cancel.SelectedColor = SystemColors.Highlight;
			this.nctButton_Cancel.Size = new Size(156, 30);
			this.nctButton_Cancel.TabIndex = 2;
			this.nctButton_Cancel.Text = "Cancel";
			this.nctButton_Cancel.VisibleFocus = true;
			this.nctButton_Cancel.Click += new EventHandler(this.nctButton_Cancel_Click);
			// 
			// nctButton_OK
			// 
			this.nctButton_OK.BorderColor = SystemColors.GrayText;
			this.nctButton_OK.BorderRounded = true;
			this.nctButton_OK.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.bsFlat;
			this.nctButton_OK.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
			this.nctButton_OK.CaptureFocus = true;
			this.nctButton_OK.EnableBeepByDown = false;
			this.nctButton_OK.EnableStay = false;
			this.nctButton_OK.GlyphImage = (Image)null;
			this.nctButton_OK.ImageChangeClick = true;
			this.nctButton_OK.ImageChecked = false;
			this.nctButton_OK.ImageFromTwoBitmap = false;
			this.nctButton_OK.ImageMiddle = false;
			this.nctButton_OK.ImageNextText = false;
			this.nctButton_OK.ImageTransparent = false;
			this.nctButton_OK.ImageZoomFit = false;
			this.nctButton_OK.Inactiv = false;
			this.nctButton_OK.InactivVisible = false;
			this.nctButton_OK.Location = new Point(9, 105);
			this.nctButton_OK.Multiline = false;
			this.nctButton_OK.Name = "nctButton_OK";
			this.nctButton_OK.SelectedColor = SystemColors.Highlight;
			this.nctButton_OK.Size = new Size(155, 30);
			this.nctButton_OK.TabIndex = 1;
			this.nctButton_OK.Text = "OK";
			this.nctButton_OK.VisibleFocus = true;
			this.nctButton_OK.Click += new EventHandler(this.nctButton_OK_Click);
			// 
			// comboBoxListOperations
			// 
			this.comboBoxListOperations.Location = new Point(9, 5);
			this.comboBoxListOperations.Name = "comboBoxListOperations";
			this.comboBoxListOperations.Size = new Size(320, 21);
			this.comboBoxListOperations.TabIndex = 0;
			this.comboBoxListOperations.SelectedIndexChanged += new EventHandler(this.comboBoxListOperations_SelectedIndexChanged);
			// 
			// nctPanel_EraseInitCmds
			// 
			this.nctPanel_EraseInitCmds.BorderColor = SystemColors.GrayText;
			this.nctPanel_EraseInitCmds.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.None;
			this.nctPanel_EraseInitCmds.Controls.Add((Control)this.comboBox_DelSoEChannel);
			this.nctPanel_EraseInitCmds.Controls.Add((Control)this.checkBox_DelAllSoEChnInitCmd);
			this.nctPanel_EraseInitCmds.Controls.Add((Control)this.checkBox_DelAllUserInitCmd);
			this.nctPanel_EraseInitCmds.Controls.Add((Control)this.checkBox_DelAllFixedInitCmd);
			this.nctPanel_EraseInitCmds.Location = new Point(10, 31);
			this.nctPanel_EraseInitCmds.Name = "nctPanel_EraseInitCmds";
			this.nctPanel_EraseInitCmds.Size = new Size(318, 72);
			this.nctPanel_EraseInitCmds.TabIndex = 3;
			// 
			// comboBox_DelSoEChannel
			// 
			this.comboBox_DelSoEChannel.Location = new Point(231, 44);
			this.comboBox_DelSoEChannel.Name = "comboBox_DelSoEChannel";
			this.comboBox_DelSoEChannel.Size = new Size(87, 21);
			this.comboBox_DelSoEChannel.TabIndex = 3;
			// 
			// checkBox_DelAllSoEChnInitCmd
			// 
			this.checkBox_DelAllSoEChnInitCmd.Location = new Point(14, 46);
			this.checkBox_DelAllSoEChnInitCmd.Name = "checkBox_DelAllSoEChnInitCmd";
			this.checkBox_DelAllSoEChnInitCmd.Size = new Size(296, 20);
			this.checkBox_DelAllSoEChnInitCmd.TabIndex = 2;
			this.checkBox_DelAllSoEChnInitCmd.Text = "Delete SoE Channel";
			this.checkBox_DelAllSoEChnInitCmd.CheckedChanged += new EventHandler(this.checkBox_DelAllSoEChnInitCmd_CheckedChanged);
			// 
			// checkBox_DelAllUserInitCmd
			// 
			this.checkBox_DelAllUserInitCmd.Location = new Point(14, 22);
			this.checkBox_DelAllUserInitCmd.Name = "checkBox_DelAllUserInitCmd";
			this.checkBox_DelAllUserInitCmd.Size = new Size(296, 20);
			this.checkBox_DelAllUserInitCmd.TabIndex = 1;
			this.checkBox_DelAllUserInitCmd.Text = "Delete all user defined InitCmds";
			// 
			// checkBox_DelAllFixedInitCmd
			// 
			this.checkBox_DelAllFixedInitCmd.Location = new Point(14, -1);
			this.checkBox_DelAllFixedInitCmd.Name = "checkBox_DelAllFixedInitCmd";
			this.checkBox_DelAllFixedInitCmd.Size = new Size(296, 20);
			this.checkBox_DelAllFixedInitCmd.TabIndex = 0;
			this.checkBox_DelAllFixedInitCmd.Text = "Delete all FIXED InitCmds";
			// 
			// nctPanel_OptionsXmlInitCmd
			// 
			this.nctPanel_OptionsXmlInitCmd.BorderColor = SystemColors.GrayText;
			this.nctPanel_OptionsXmlInitCmd.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.None;
			this.nctPanel_OptionsXmlInitCmd.Controls.Add((Control)this.checkBox_IfNotExist);
			this.nctPanel_OptionsXmlInitCmd.Location = new Point(10, 31);
			this.nctPanel_OptionsXmlInitCmd.Name = "nctPanel_OptionsXmlInitCmd";
			this.nctPanel_OptionsXmlInitCmd.Size = new Size(318, 72);
			this.nctPanel_OptionsXmlInitCmd.TabIndex = 4;
			// 
			// checkBox_IfNotExist
			// 
			this.checkBox_IfNotExist.Location = new Point(14, 2);
			this.checkBox_IfNotExist.Name = "checkBox_IfNotExist";
			this.checkBox_IfNotExist.Size = new Size(301, 20);
			this.checkBox_IfNotExist.TabIndex = 0;
			this.checkBox_IfNotExist.Text = "Add to the list only if it is not on{0:S}the list yet";
			// 
			// nctPanel_OptionsChangeTransition
			// 
			this.nctPanel_OptionsChangeTransition.BorderColor = SystemColors.GrayText;
			this.nctPanel_OptionsChangeTransition.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.None;
			this.nctPanel_OptionsChangeTransition.Controls.Add((Control)this.nctLabel_NewTransiton);
			this.nctPanel_OptionsChangeTransition.Controls.Add((Control)this.comboBox_Transition);
			this.nctPanel_OptionsChangeTransition.Location = new Point(11, 31);
			this.nctPanel_OptionsChangeTransition.Name = "nctPanel_OptionsChangeTransition";
			this.nctPanel_OptionsChangeTransition.Size = new Size(318, 72);
			this.nctPanel_OptionsChangeTransition.TabIndex = 5;
			// 
			// nctLabel_NewTransiton
			// 
			this.nctLabel_NewTransiton.BorderColor = SystemColors.ControlDarkDark;
			this.nctLabel_NewTransiton.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
			this.nctLabel_NewTransiton.Location = new Point(15, 3);
			this.nctLabel_NewTransiton.MultiLine = false;
			this.nctLabel_NewTransiton.Name = "nctLabel_NewTransiton";
			this.nctLabel_NewTransiton.ScrollEnable = false;
			this.nctLabel_NewTransiton.Size = new Size(138, 22);
			this.nctLabel_NewTransiton.TabIndex = 1;
			this.nctLabel_NewTransiton.Text = "New state transiton:";
			this.nctLabel_NewTransiton.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleRight;
			this.nctLabel_NewTransiton.VisibleAllText = true;
			// 
			// comboBox_Transition
			// 
			this.comboBox_Transition.Location = new Point(174, 3);
			this.comboBox_Transition.Name = "comboBox_Transition";
			this.comboBox_Transition.Size = new Size(89, 21);
			this.comboBox_Transition.TabIndex = 0;
			// 
			// nctPanel_S18S19
			// 
			this.nctPanel_S18S19.BorderColor = SystemColors.GrayText;
			this.nctPanel_S18S19.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.None;
			this.nctPanel_S18S19.Location = new Point(10, 31);
			this.nctPanel_S18S19.Name = "nctPanel_S18S19";
			this.nctPanel_S18S19.Size = new Size(318, 72);
			this.nctPanel_S18S19.TabIndex = 6;
			// 
			// StartupAdvanced
			// 
			AutoScaleDimensions = new SizeF(96f, 96f);
			AutoScaleMode = AutoScaleMode.Dpi;
			ClientSize = new Size(343, 166);
			this.ClientSizeMain = new Size(339, 140);
			this.Location = new Point(0, 0);
			this.Name = "StartupAdvanced";
			this.ClientPanel.ResumeLayout(false);
			this.nctPanel_Base.ResumeLayout(false);
			this.nctPanel_EraseInitCmds.ResumeLayout(false);
			this.nctPanel_OptionsXmlInitCmd.ResumeLayout(false);
			this.nctPanel_OptionsChangeTransition.ResumeLayout(false);
            this.ResumeLayout(false);
		}

		#endregion
	}
}
