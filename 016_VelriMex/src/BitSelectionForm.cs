/*
 * A dialog that edits bits 0 to 5 of a tool-row info byte, one pair of radio buttons per bit. The
 * constructor decodes the incoming byte so that one button of each pair is checked, sets localized
 * texts, and locks or hides the bit 5 row. OK rebuilds the byte from the checked buttons, writes
 * it to the tool table when a row id is given, shows any range or write-protect error, and closes
 * with DialogResult.OK. Cancel or Escape only closes. Callers read the result through newData once
 * the dialog returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CalraDor;

using AlnoTo;

namespace VelriMex
{
	public class BitSelectionForm : TouchRealForm
	{
		/// <summary>
		/// Result byte built by OK_button_Click. It starts at zero and only bits 0 to 5 are ORed
		/// in, so bits 6 and 7 are always zero, and it stays zero if the dialog is cancelled.
		/// </summary>
		private byte outData;
		/// <summary>
		/// Tool-table row that OK writes to. A value of -1 skips the write.
		/// </summary>
		private int CurrentRowId;

		private System.ComponentModel.IContainer components;
		private Btn OK_button;
		private Btn Cancel_button;
		private Panel Bit5;
		private RadioButton Bit5_State0;
		private RadioButton Bit5_State1;
		private Panel Bit4;
		private RadioButton Bit4_State0;
		private RadioButton Bit4_State1;
		private Panel Bit3;
		private RadioButton Bit3_State0;
		private RadioButton Bit3_State1;
		private Panel Bit2;
		private RadioButton Bit2_State0;
		private RadioButton Bit2_State1;
		private Panel Bit1;
		private RadioButton Bit1_State0;
		private RadioButton Bit1_State1;
		private Panel Bit0;
		private RadioButton Bit0_State0;
		private RadioButton Bit0_State1;
		private Label Bit5_label;
		private Label Bit4_label;
		private Label Bit3_label;
		private Label Bit2_label;
		private Label Bit1_label;
		private Label Bit0_label;

		public BitSelectionForm(byte currentData, int iRowId)
		{
			((TelmeDor.VELRETORFormBase)this).ChannelIndex = -1;

			InitializeComponent();

			SetMultiChannel = false;
			MultiChannel = false;

			#region set Caption
			AutoDrawCaption = false;
			captionBar.MoveBtnVisible = false;

			CloseReally = true;

			VelriMex_Language.Culture = TelmeDor.Language.Culture;

			Bit0_label.Text = VelriMex_Language.tool_info_bit0;
			Bit0_State0.Text = "[I] " + VelriMex_Language.tool_info_bit0_valid_0;
			Bit0_State1.Text = "[V] " + VelriMex_Language.tool_info_bit0_valid_1;
			Bit1_label.Text = VelriMex_Language.tool_info_bit1;
			Bit1_State0.Text = "[C] " + VelriMex_Language.tool_info_bit1_count_0;
			Bit1_State1.Text = "[T] " + VelriMex_Language.tool_info_bit1_count_1;
			Bit2_label.Text = VelriMex_Language.tool_info_bit2;
			Bit2_State0.Text = "[N] " + VelriMex_Language.tool_info_bit2_width_0;
			Bit2_State1.Text = "[L] " + VelriMex_Language.tool_info_bit2_width_1;
			Bit3_label.Text = VelriMex_Language.tool_info_bit3;
			Bit3_State0.Text = "[E] " + VelriMex_Language.tool_info_bit3_dataaccess_0;
			Bit3_State1.Text = "[D] " + VelriMex_Language.tool_info_bit3_dataaccess_1;
			Bit4_label.Text = VelriMex_Language.tool_info_bit4;
			Bit4_State0.Text = "[U] " + VelriMex_Language.tool_info_bit4_search_0;
			Bit4_State1.Text = "[S] " + VelriMex_Language.tool_info_bit4_search_1;
			Bit5_label.Text = VelriMex_Language.tool_info_bit5;
			Bit5_State0.Text = "[A] " + VelriMex_Language.tool_info_bit5_manual_0;
			Bit5_State1.Text = "[M] " + VelriMex_Language.tool_info_bit5_manual_1;

			Location = CalraDor.Display.Center(this);
			Caption = VelriMex_Language.tool_info_dialog_title;
			Text = Caption;
			#endregion

			// Clear every button first, so that the branches below leave exactly one button of
			// each pair checked.
			Bit0_State0.Checked = false;
			Bit0_State1.Checked = false;
			Bit1_State0.Checked = false;
			Bit1_State1.Checked = false;
			Bit2_State0.Checked = false;
			Bit2_State1.Checked = false;
			Bit3_State0.Checked = false;
			Bit3_State1.Checked = false;
			Bit4_State0.Checked = false;
			Bit4_State1.Checked = false;
			Bit5_State0.Checked = false;
			Bit5_State1.Checked = false;

			CurrentRowId = iRowId;

			// Each test masks one bit. For example, currentData 0x05 checks State1 for bits 0 and
			// 2 and State0 for bits 1, 3, 4 and 5.
			if (Convert.ToBoolean(Convert.ToInt32(currentData) & 0x01))
				Bit0_State1.Checked = true;
			else
				Bit0_State0.Checked = true;

			if (Convert.ToBoolean(Convert.ToInt32(currentData) & 0x02))
				Bit1_State1.Checked = true;
			else
				Bit1_State0.Checked = true;

			if (Convert.ToBoolean(Convert.ToInt32(currentData) & 0x04))
				Bit2_State1.Checked = true;
			else
				Bit2_State0.Checked = true;

			if (Convert.ToBoolean(Convert.ToInt32(currentData) & 0x08))
				Bit3_State1.Checked = true;
			else
				Bit3_State0.Checked = true;

			if (Convert.ToBoolean(Convert.ToInt32(currentData) & 0x10))
				Bit4_State1.Checked = true;
			else
				Bit4_State0.Checked = true;

			if (Convert.ToBoolean(Convert.ToInt32(currentData) & 0x20))
				Bit5_State1.Checked = true;
			else
				Bit5_State0.Checked = true;

			// Rows whose cartridge id is between 0 and 9 get the bit 5 row locked.
			// ToolChangeTypeEnable can change this afterwards.
			int CartId = AlnoTo.Direct.ToolManagement.ToolTable.getToolRow_CartridgeId(iRowId);
			if (0 <= CartId && CartId <= 9)
			{
				Bit5.Enabled = false;
			}

			// Visibility of the bit 5 row and its label follows the global setting, separately
			// from whether the row is enabled.
			Bit5_label.Visible = Bit5.Visible = ToolGlobal.ParNMM_CH0;

			SetMyFormStyle();
			EnabledTopMost = true;
		}

		public byte newData { get { return outData; } }

		public bool ToolChangeTypeEnable
		{
			get { return Bit5.Enabled; }
			set { Bit5.Enabled = value; }
		}

		/// <summary>
		/// Reapplies the button colors and images after the base style, so a style change does not
		/// leave the base look on them.
		/// </summary>
		public override void SetFormStyle()
		{
			base.SetFormStyle();

			SetMyFormStyle();
		}

		private void SetMyFormStyle()
		{
			SuspendLayout();

			OK_button.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, Display.ColorActiveText,
				Display.ColorActiveBack, Display.ColorActiveBorder, Display.ColorInactiveText, Display.ColorInactiveBack,
				Display.ColorInactiveBorder);

			Cancel_button.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, Display.ColorActiveText,
				Display.ColorActiveBack, Display.ColorActiveBorder, Display.ColorInactiveText, Display.ColorInactiveBack,
				Display.ColorInactiveBorder);

			OK_button.ButtonImage = Display.ButtonEnterBmp;
			Cancel_button.ButtonImage = Display.ButtonEscBmp;

			ResumeLayout();
		}

		/// <summary>
		/// Return and Escape without Ctrl act as OK and Cancel. The key is still passed on to the
		/// base class.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (!e.Control)
			{
				if (e.KeyCode == Keys.Return)
					OK_button_Click(OK_button, null);
				if (e.KeyCode == Keys.Escape)
					Cancel_button_Click(Cancel_button, null);
			}
			base.OnKeyDown(e);
		}

		private void OK_button_Click(object sender, EventArgs e)
		{
			// Because the buttons sit in one panel per bit, they are mutually exclusive. For
			// example, State1 checked for bits 1 and 4 gives 0x12.
			if (Bit0_State1.Checked && !Bit0_State0.Checked)
				outData |= 0x01;

			if (Bit1_State1.Checked && !Bit1_State0.Checked)
				outData |= 0x02;

			if (Bit2_State1.Checked && !Bit2_State0.Checked)
				outData |= 0x04;

			if (Bit3_State1.Checked && !Bit3_State0.Checked)
				outData |= 0x08;

			if (Bit4_State1.Checked && !Bit4_State0.Checked)
				outData |= 0x10;

			if (Bit5_State1.Checked && !Bit5_State0.Checked)
				outData |= 0x20;
			
            int tRetValue = 0;

            // With no row id nothing is written, and the result counts as success (0).
            if (CurrentRowId != -1)
			{
				tRetValue = AlnoTo.Direct.ToolManagement.ToolTable.setToolRow_Info(CurrentRowId, (int)outData, true);
			}
            else
			{
				tRetValue = 0;
			}
            
			// 범위 아님.
            if (tRetValue == -1 || tRetValue == -8)
            {
                // Return codes -1 and -8 both show the out-of-range message, and -3 shows the
                // write-protect message. Any other value shows nothing.
                TelmeDor.VELRETORMessageBox.Show(this, VelriMex_Language.data_outofrange);
            }
			else if (tRetValue == -3)
            {
                TelmeDor.VELRETORMessageBox.Show(this, VelriMex_Language.data_writeprotect);
            }

			// The dialog returns OK even after an error message, so the caller still receives
			// newData.
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Leaves DialogResult unset and writes nothing.
		/// </summary>
		private void Cancel_button_Click(object sender, EventArgs e)
		{
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Each bit row is a label on the left and a panel on the right, placed 40 pixels apart
		/// from y 13 to y 213. Putting each pair in its own panel makes that pair one radio group.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			OK_button = new Btn(components);
			Cancel_button = new Btn(components);
			Bit0 = new Panel();
			Bit0_State0 = new RadioButton();
			Bit0_State1 = new RadioButton();
			Bit1 = new Panel();
			Bit1_State0 = new RadioButton();
			Bit1_State1 = new RadioButton();
			Bit2 = new Panel();
			Bit2_State0 = new RadioButton();
			Bit2_State1 = new RadioButton();
			Bit3 = new Panel();
			Bit3_State1 = new RadioButton();
			Bit3_State0 = new RadioButton();
			Bit4 = new Panel();
			Bit4_State0 = new RadioButton();
			Bit4_State1 = new RadioButton();
			Bit5 = new Panel();
			Bit5_State0 = new RadioButton();
			Bit5_State1 = new RadioButton();
			Bit0_label = new Label();
			Bit1_label = new Label();
			Bit2_label = new Label();
			Bit3_label = new Label();
			Bit4_label = new Label();
			Bit5_label = new Label();
			ClientPanel.SuspendLayout();
			Bit0.SuspendLayout();
			Bit1.SuspendLayout();
			Bit2.SuspendLayout();
			Bit3.SuspendLayout();
			Bit4.SuspendLayout();
			Bit5.SuspendLayout();
			SuspendLayout();
			// 
			// captionBar
			// 
			captionBar.Font = new Font("Arial", 10F);
			captionBar.InactiveBorderColor = Color.LightSkyBlue;
			captionBar.Size = new Size(454, 22);
			captionBar.Text = "BitSelectionForm";
			// 
			// ClientPanel
			// 
			ClientPanel.Controls.Add(Bit5_label);
			ClientPanel.Controls.Add(Bit4_label);
			ClientPanel.Controls.Add(Bit3_label);
			ClientPanel.Controls.Add(Bit2_label);
			ClientPanel.Controls.Add(Bit1_label);
			ClientPanel.Controls.Add(Bit0_label);
			ClientPanel.Controls.Add(Bit0);
			ClientPanel.Controls.Add(Bit1);
			ClientPanel.Controls.Add(Bit2);
			ClientPanel.Controls.Add(Bit3);
			ClientPanel.Controls.Add(Bit4);
			ClientPanel.Controls.Add(Bit5);
			ClientPanel.Controls.Add(OK_button);
			ClientPanel.Controls.Add(Cancel_button);
			ClientPanel.Size = new Size(454, 304);
			// 
			// OK_button
			// 
			OK_button.BorderColor = SystemColors.ControlLight;
			OK_button.BorderRounded = true;
			OK_button.BorderStyle = Btn.tBorderStyle.Single;
			OK_button.ButtonImage = null;
			OK_button.ButtonImageFit = true;
			OK_button.ButtonSecondImage = null;
			OK_button.Font = new Font("Tahoma", 10F, FontStyle.Bold);
			OK_button.InactiveBackColor = SystemColors.ControlLight;
			OK_button.InactiveBorderColor = SystemColors.ControlLight;
			OK_button.InactiveForeColor = SystemColors.GrayText;
			OK_button.Location = new Point(160, 250);
			OK_button.Name = "OK_button";
			OK_button.SelectedBackColor = SystemColors.Highlight;
			OK_button.SelectedForeColor = SystemColors.HighlightText;
			OK_button.Size = new Size(60, 40);
			OK_button.StayDown = false;
			OK_button.TabIndex = 5;
			OK_button.TransparentImage = false;
			OK_button.Click += new EventHandler(OK_button_Click);
			// 
			// Cancel_button
			// 
			Cancel_button.BorderColor = SystemColors.ControlLight;
			Cancel_button.BorderRounded = true;
			Cancel_button.BorderStyle = Btn.tBorderStyle.Single;
			Cancel_button.ButtonImage = null;
			Cancel_button.ButtonImageFit = true;
			Cancel_button.ButtonSecondImage = null;
			Cancel_button.Font = new Font("Tahoma", 10F, FontStyle.Bold);
			Cancel_button.InactiveBackColor = SystemColors.ControlLight;
			Cancel_button.InactiveBorderColor = SystemColors.ControlLight;
			Cancel_button.InactiveForeColor = SystemColors.GrayText;
			Cancel_button.Location = new Point(280, 250);
			Cancel_button.Name = "Cancel_button";
			Cancel_button.SelectedBackColor = SystemColors.Highlight;
			Cancel_button.SelectedForeColor = SystemColors.HighlightText;
			Cancel_button.Size = new Size(60, 40);
			Cancel_button.StayDown = false;
			Cancel_button.TabIndex = 6;
			Cancel_button.TransparentImage = false;
			Cancel_button.Click += new EventHandler(Cancel_button_Click);
			// 
			// Bit0
			// 
			Bit0.BackColor = ClientPanel.BackColor;
			Bit0.Controls.Add(Bit0_State0);
			Bit0.Controls.Add(Bit0_State1);
			Bit0.Location = new Point(196, 13);
			Bit0.Name = "Bit0";
			Bit0.Size = new Size(245, 25);
			// 
			// Bit0_State0
			// 
			Bit0_State0.Location = new Point(3, 3);
			Bit0_State0.Name = "Bit0_State0";
			Bit0_State0.Size = new Size(115, 20);
			Bit0_State0.TabIndex = 0;
			// 
			// Bit0_State1
			// 
			Bit0_State1.Location = new Point(125, 3);
			Bit0_State1.Name = "Bit0_State1";
			Bit0_State1.Size = new Size(115, 20);
			Bit0_State1.TabIndex = 1;
			// 
			// Bit1
			// 
			Bit1.BackColor = ClientPanel.BackColor;
			Bit1.Controls.Add(Bit1_State0);
			Bit1.Controls.Add(Bit1_State1);
			Bit1.Location = new Point(196, 53);
			Bit1.Name = "Bit1";
			Bit1.Size = new Size(245, 25);
			// 
			// Bit1_State0
			// 
			Bit1_State0.Location = new Point(3, 3);
			Bit1_State0.Name = "Bit1_State0";
			Bit1_State0.Size = new Size(115, 20);
			Bit1_State0.TabIndex = 1;
			// 
			// Bit1_State1
			// 
			Bit1_State1.Location = new Point(125, 3);
			Bit1_State1.Name = "Bit1_State1";
			Bit1_State1.Size = new Size(115, 20);
			Bit1_State1.TabIndex = 0;
			// 
			// Bit2
			// 
			Bit2.BackColor = ClientPanel.BackColor;
			Bit2.Controls.Add(Bit2_State0);
			Bit2.Controls.Add(Bit2_State1);
			Bit2.Location = new Point(196, 93);
			Bit2.Name = "Bit2";
			Bit2.Size = new Size(245, 25);
			// 
			// Bit2_State0
			// 
			Bit2_State0.Location = new Point(3, 3);
			Bit2_State0.Name = "Bit2_State0";
			Bit2_State0.Size = new Size(115, 20);
			Bit2_State0.TabIndex = 0;
			// 
			// Bit2_State1
			// 
			Bit2_State1.Location = new Point(125, 3);
			Bit2_State1.Name = "Bit2_State1";
			Bit2_State1.Size = new Size(115, 20);
			Bit2_State1.TabIndex = 1;
			// 
			// Bit3
			// 
			Bit3.BackColor = ClientPanel.BackColor;
			Bit3.Controls.Add(Bit3_State1);
			Bit3.Controls.Add(Bit3_State0);
			Bit3.Location = new Point(196, 133);
			Bit3.Name = "Bit3";
			Bit3.Size = new Size(245, 25);
			// 
			// Bit3_State1
			// 
			Bit3_State1.Location = new Point(125, 3);
			Bit3_State1.Name = "Bit3_State1";
			Bit3_State1.Size = new Size(115, 20);
			Bit3_State1.TabIndex = 1;
			// 
			// Bit3_State0
			// 
			Bit3_State0.Location = new Point(3, 3);
			Bit3_State0.Name = "Bit3_State0";
			Bit3_State0.Size = new Size(115, 20);
			Bit3_State0.TabIndex = 0;
			// 
			// Bit4
			// 
			Bit4.BackColor = ClientPanel.BackColor;
			Bit4.Controls.Add(Bit4_State0);
			Bit4.Controls.Add(Bit4_State1);
			Bit4.Location = new Point(196, 173);
			Bit4.Name = "Bit4";
			Bit4.Size = new Size(245, 25);
			// 
			// Bit4_State0
			// 
			Bit4_State0.Location = new Point(3, 3);
			Bit4_State0.Name = "Bit4_State0";
			Bit4_State0.Size = new Size(115, 20);
			Bit4_State0.TabIndex = 0;
			// 
			// Bit4_State1
			// 
			Bit4_State1.Location = new Point(125, 3);
			Bit4_State1.Name = "Bit4_State1";
			Bit4_State1.Size = new Size(115, 20);
			Bit4_State1.TabIndex = 0;
			// 
			// Bit5
			// 
			Bit5.BackColor = ClientPanel.BackColor;
			Bit5.Controls.Add(Bit5_State0);
			Bit5.Controls.Add(Bit5_State1);
			Bit5.Location = new Point(196, 213);
			Bit5.Name = "Bit5";
			Bit5.Size = new Size(245, 25);
			// 
			// Bit5_State0
			// 
			Bit5_State0.Location = new Point(3, 3);
			Bit5_State0.Name = "Bit5_State0";
			Bit5_State0.Size = new Size(115, 20);
			Bit5_State0.TabIndex = 0;
			// 
			// Bit5_State1
			// 
			Bit5_State1.Location = new Point(125, 3);
			Bit5_State1.Name = "Bit5_State1";
			Bit5_State1.Size = new Size(115, 20);
			Bit5_State1.TabIndex = 0;
			// 
			// Bit0_label
			// 
			Bit0_label.Font = new Font("Tahoma", 10F, FontStyle.Bold);
			Bit0_label.Location = new Point(10, 16);
			Bit0_label.Name = "Bit0_label";
			Bit0_label.Size = new Size(180, 20);
			Bit0_label.TextAlign = ContentAlignment.TopRight;
			// 
			// Bit1_label
			// 
			Bit1_label.Font = new Font("Tahoma", 10F, FontStyle.Bold);
			Bit1_label.Location = new Point(10, 56);
			Bit1_label.Name = "Bit1_label";
			Bit1_label.Size = new Size(180, 20);
			Bit1_label.TextAlign = ContentAlignment.TopRight;
			// 
			// Bit2_label
			// 
			Bit2_label.Font = new Font("Tahoma", 10F, FontStyle.Bold);
			Bit2_label.Location = new Point(10, 96);
			Bit2_label.Name = "Bit2_label";
			Bit2_label.Size = new Size(180, 20);
			Bit2_label.TextAlign = ContentAlignment.TopRight;
			// 
			// Bit3_label
			// 
			Bit3_label.Font = new Font("Tahoma", 10F, FontStyle.Bold);
			Bit3_label.Location = new Point(10, 136);
			Bit3_label.Name = "Bit3_label";
			Bit3_label.Size = new Size(180, 20);
			Bit3_label.TextAlign = ContentAlignment.TopRight;
			// 
			// Bit4_label
			// 
			Bit4_label.Font = new Font("Tahoma", 10F, FontStyle.Bold);
			Bit4_label.Location = new Point(10, 176);
			Bit4_label.Name = "Bit4_label";
			Bit4_label.Size = new Size(180, 20);
			Bit4_label.TextAlign = ContentAlignment.TopRight;
			// 
			// Bit5_label
			// 
			Bit5_label.Font = new Font("Tahoma", 10F, FontStyle.Bold);
			Bit5_label.Location = new Point(10, 216);
			Bit5_label.Name = "Bit5_label";
			Bit5_label.Size = new Size(180, 20);
			Bit5_label.TextAlign = ContentAlignment.TopRight;
			// 
			// BitSelectionForm
			// 
			AutoScaleDimensions = new SizeF(96F, 96F);
			AutoScaleMode = AutoScaleMode.Dpi;
			ClientSize = new Size(458, 330);
			ClientSizeMain = new Size(454, 304);
			Location = new Point(0, 0);
			Name = "BitSelectionForm";
			ClientPanel.ResumeLayout(false);
			Bit0.ResumeLayout(false);
			Bit1.ResumeLayout(false);
			Bit2.ResumeLayout(false);
			Bit3.ResumeLayout(false);
			Bit4.ResumeLayout(false);
			Bit5.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
