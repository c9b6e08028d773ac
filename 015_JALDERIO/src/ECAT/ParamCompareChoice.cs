/*
 * Confirmation dialog for copying parameters and settings. The caller enables or disables each of
 * six copy items through the EnaCopy methods, shows the form, and afterwards reads DialogResult
 * and the getCopy properties. The form opens compact, showing only the question and the OK, Cancel
 * and Advanced buttons. Advanced toggles a taller size that reveals the item check boxes, and OK
 * and Cancel set DialogResult and close the form.
 */
using JALDERIO.ECAT;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CalraDor;
using TelmeDor;

namespace JALDERIO.ECAT
{
	public class ParamCompareChoice : TouchRealForm
	{
		private IContainer components = null;

		private VELRETORButton velretorButton_CopyCancel;

		private VELRETORButton velretorButton_CopyOK;

		private CheckBox checkBox_DCSync;

		private CheckBox checkBox_Timeouts;

		private VELRETORLabel velretorLabel_CopyFollow;

		private CheckBox checkBox_ActualParam;

		private CheckBox checkBox_Startup;

		private CheckBox checkBox_PdoSettings;

		private CheckBox checkBox_PlcMapping;

		private VELRETORButton velretorButton_Advanced;

		private VELRETORLabel velretorLabel_Question;

		/// <summary>
		/// Each getter needs the box both enabled and checked, so an item disabled through its
		/// EnaCopy method reads false.
		/// </summary>
		public bool getCopyParams => checkBox_ActualParam.Enabled && checkBox_ActualParam.Checked;

		public bool getCopyStartup => checkBox_Startup.Enabled && checkBox_Startup.Checked;

		public bool getCopyPdo => checkBox_PdoSettings.Enabled && checkBox_PdoSettings.Checked;

		public bool getCopyPlcMap => checkBox_PlcMapping.Enabled && checkBox_PlcMapping.Checked;

		public bool getCopyTimeout => checkBox_Timeouts.Enabled && checkBox_Timeouts.Checked;

		public bool getCopyDcSync => checkBox_DCSync.Enabled && checkBox_DCSync.Checked;

		public ParamCompareChoice()
		{
			InitializeComponent();
			base.CloseReally = true;
			TopMost = true;
			Text = CommonText.Copy;
			velretorLabel_Question.Text = "Biztos átmásolja a paramétereket\nés a beállításokat?";
			velretorLabel_CopyFollow.Text = "Copy following items:";
			// Setting StayDown and then calling the click handler runs its collapse branch, which
			// sets the height to 115, the client panel to 85 and the state back to Up. The check
			// boxes start at y=116 in the panel, so they stay hidden until Advanced is pressed.
			velretorButton_Advanced.ButtonState = VELRETORButton.tButtonState.StayDown;
			velretorButton_Advanced_Click(null,null);
			SetMyFormStyle();
		}

		public void Init()
		{
		}

		/// <summary>
		/// Runs after InitializeComponent so every child control exists, and copies the form's
		/// colours onto each label, check box and button.
		/// </summary>
		private void SetMyFormStyle()
		{
			velretorLabel_CopyFollow.ForeColor = ForeColor;
			velretorLabel_CopyFollow.BackColor = BackColor;
			velretorLabel_Question.ForeColor = ForeColor;
			velretorLabel_Question.BackColor = BackColor;
			checkBox_ActualParam.ForeColor = ForeColor;
			checkBox_ActualParam.BackColor = BackColor;
			checkBox_Startup.ForeColor = ForeColor;
			checkBox_Startup.BackColor = BackColor;
			checkBox_PdoSettings.ForeColor = ForeColor;
			checkBox_PdoSettings.BackColor = BackColor;
			checkBox_PlcMapping.ForeColor = ForeColor;
			checkBox_PlcMapping.BackColor = BackColor;
			checkBox_DCSync.ForeColor = ForeColor;
			checkBox_DCSync.BackColor = BackColor;
			checkBox_Timeouts.ForeColor = ForeColor;
			checkBox_Timeouts.BackColor = BackColor;
			velretorButton_CopyOK.ForeColor = ForeColor;
			velretorButton_CopyOK.BackColor = BackColor;
			velretorButton_CopyCancel.ForeColor = ForeColor;
			velretorButton_CopyCancel.BackColor = BackColor;
			velretorButton_Advanced.ForeColor = ForeColor;
			velretorButton_Advanced.BackColor = BackColor;
		}

		private void velretorButton_CopyOK_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.OK;
			Close();
		}

		private void velretorButton_CopyCancel_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Enabling also pre-checks the box, while disabling unchecks it and appends the cause; for
		/// example, ena false with cause "offline" gives "Parameters (offline)".
		/// </summary>
		public void EnaCopyParam(bool ena, string cause)
		{
			checkBox_ActualParam.Enabled = ena;
			checkBox_ActualParam.Checked = ena;
			checkBox_ActualParam.Text = "Parameters" + (ena ? "" : " (" + cause + ")");
		}

		public void EnaCopyStartup(bool ena, string cause)
		{
			checkBox_Startup.Enabled = ena;
			checkBox_Startup.Checked = ena;
			checkBox_Startup.Text = "Startup" + (ena ? "" : " (" + cause + ")");
		}

		/// <summary>
		/// Unlike parameters and startup, this box is left unchecked either way, so copying PDO
		/// settings needs an explicit tick. PLC mapping, DC settings and timeouts behave the same.
		/// </summary>
		public void EnaCopyPdo(bool ena, string cause)
		{
			checkBox_PdoSettings.Enabled = ena;
			checkBox_PdoSettings.Checked = false;
			checkBox_PdoSettings.Text = "PDO settings" + (ena ? "" : " (" + cause + ")");
		}

		public void EnaCopyPlcMap(bool ena, string cause)
		{
			checkBox_PlcMapping.Enabled = ena;
			checkBox_PlcMapping.Checked = false;
			checkBox_PlcMapping.Text = "PLC mapping" + (ena ? "" : " (" + cause + ")");
		}

		public void EnaCopyDcSync(bool ena, string cause)
		{
			checkBox_DCSync.Enabled = ena;
			checkBox_DCSync.Checked = false;
			checkBox_DCSync.Text = "DC settings" + (ena ? "" : " (" + cause + ")");
		}

		public void EnaCopyTimeouts(bool ena, string cause)
		{
			checkBox_Timeouts.Enabled = ena;
			checkBox_Timeouts.Checked = false;
			checkBox_Timeouts.Text = "Timeouts" + (ena ? "" : " (" + cause + ")");
		}

		private void velretorButton_Advanced_Click(object sender, EventArgs e)
		{
			// The expanded size (270, panel 240) fits the lowest check box, which ends at y=236.
			// The collapsed size (115, panel 85) keeps only the three buttons, which end at y=77.
			if (velretorButton_Advanced.ButtonState == VELRETORButton.tButtonState.Up)
			{
				Size = new System.Drawing.Size(Width, 270);
				ClientPanel.Size = new System.Drawing.Size(ClientPanel.Size.Width, 240);
				velretorButton_Advanced.ButtonState = VELRETORButton.tButtonState.StayDown;
			}
			else if (velretorButton_Advanced.ButtonState == VELRETORButton.tButtonState.StayDown)
			{
				Size = new System.Drawing.Size(Width, 115);
				ClientPanel.Size = new System.Drawing.Size(ClientPanel.Size.Width, 85);
				velretorButton_Advanced.ButtonState = VELRETORButton.tButtonState.Up;
			}
		}

		/// <summary>
		/// Does not call the base, so no inherited resize handling runs and the Resize event is not
		/// raised.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.velretorButton_CopyOK = new TelmeDor.VELRETORButton();
			this.velretorButton_CopyCancel = new TelmeDor.VELRETORButton();
			this.checkBox_PdoSettings = new System.Windows.Forms.CheckBox();
			this.checkBox_PlcMapping = new System.Windows.Forms.CheckBox();
			this.checkBox_Startup = new System.Windows.Forms.CheckBox();
			this.checkBox_ActualParam = new System.Windows.Forms.CheckBox();
			this.velretorLabel_CopyFollow = new TelmeDor.VELRETORLabel();
			this.checkBox_Timeouts = new System.Windows.Forms.CheckBox();
			this.checkBox_DCSync = new System.Windows.Forms.CheckBox();
			this.velretorButton_Advanced = new TelmeDor.VELRETORButton();
			this.velretorLabel_Question = new TelmeDor.VELRETORLabel();
			this.ClientPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// captionBar
			// 
			this.captionBar.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular);
			this.captionBar.Size = new System.Drawing.Size(318, 22);
			// 
			// ClientPanel
			// 
			this.ClientPanel.Controls.Add(this.velretorLabel_Question);
			this.ClientPanel.Controls.Add(this.velretorButton_Advanced);
			this.ClientPanel.Controls.Add(this.checkBox_DCSync);
			this.ClientPanel.Controls.Add(this.checkBox_Timeouts);
			this.ClientPanel.Controls.Add(this.velretorButton_CopyCancel);
			this.ClientPanel.Controls.Add(this.velretorLabel_CopyFollow);
			this.ClientPanel.Controls.Add(this.velretorButton_CopyOK);
			this.ClientPanel.Controls.Add(this.checkBox_ActualParam);
			this.ClientPanel.Controls.Add(this.checkBox_Startup);
			this.ClientPanel.Controls.Add(this.checkBox_PdoSettings);
			this.ClientPanel.Controls.Add(this.checkBox_PlcMapping);
			this.ClientPanel.Size = new System.Drawing.Size(318, 245);
			// 
			// velretorButton_CopyOK
			// 
			this.velretorButton_CopyOK.BorderColor = System.Drawing.SystemColors.GrayText;
			this.velretorButton_CopyOK.BorderRounded = true;
			this.velretorButton_CopyOK.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Single;
			this.velretorButton_CopyOK.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
			this.velretorButton_CopyOK.CaptureFocus = true;
			this.velretorButton_CopyOK.EnableBeepByDown = false;
			this.velretorButton_CopyOK.EnableStay = false;
			this.velretorButton_CopyOK.GlyphImage = null;
			this.velretorButton_CopyOK.ImageChangeClick = true;
			this.velretorButton_CopyOK.ImageChecked = false;
			this.velretorButton_CopyOK.ImageFromTwoBitmap = false;
			this.velretorButton_CopyOK.ImageMiddle = false;
			this.velretorButton_CopyOK.ImageNextText = false;
			this.velretorButton_CopyOK.ImageTransparent = false;
			this.velretorButton_CopyOK.ImageZoomFit = false;
			this.velretorButton_CopyOK.Inactiv = false;
			this.velretorButton_CopyOK.InactivVisible = false;
			this.velretorButton_CopyOK.Location = new System.Drawing.Point(10, 47);
			this.velretorButton_CopyOK.Multiline = false;
			this.velretorButton_CopyOK.Name = "velretorButton_CopyOK";
			this.velretorButton_CopyOK.SelectedColor = System.Drawing.SystemColors.Highlight;
			this.velretorButton_CopyOK.Size = new System.Drawing.Size(96, 30);
			this.velretorButton_CopyOK.TabIndex = 5;
			this.velretorButton_CopyOK.Text = "OK";
			this.velretorButton_CopyOK.VisibleFocus = true;
			this.velretorButton_CopyOK.Click += new System.EventHandler(this.velretorButton_CopyOK_Click);
			// 
			// velretorButton_CopyCancel
			// 
			this.velretorButton_CopyCancel.BorderColor = System.Drawing.SystemColors.GrayText;
			this.velretorButton_CopyCancel.BorderRounded = true;
			this.velretorButton_CopyCancel.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Single;
			this.velretorButton_CopyCancel.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
			this.velretorButton_CopyCancel.CaptureFocus = true;
			this.velretorButton_CopyCancel.EnableBeepByDown = false;
			this.velretorButton_CopyCancel.EnableStay = false;
			this.velretorButton_CopyCancel.GlyphImage = null;
			this.velretorButton_CopyCancel.ImageChangeClick = true;
			this.velretorButton_CopyCancel.ImageChecked = false;
			this.velretorButton_CopyCancel.ImageFromTwoBitmap = false;
			this.velretorButton_CopyCancel.ImageMiddle = false;
			this.velretorButton_CopyCancel.ImageNextText = false;
			this.velretorButton_CopyCancel.ImageTransparent = false;
			this.velretorButton_CopyCancel.ImageZoomFit = false;
			this.velretorButton_CopyCancel.Inactiv = false;
			this.velretorButton_CopyCancel.InactivVisible = false;
			this.velretorButton_CopyCancel.Location = new System.Drawing.Point(112, 47);
			this.velretorButton_CopyCancel.Multiline = false;
			this.velretorButton_CopyCancel.Name = "velretorButton_CopyCancel";
			this.velretorButton_CopyCancel.SelectedColor = System.Drawing.SystemColors.Highlight;
			this.velretorButton_CopyCancel.Size = new System.Drawing.Size(96, 30);
			this.velretorButton_CopyCancel.TabIndex = 6;
			this.velretorButton_CopyCancel.Text = "Cancel";
			this.velretorButton_CopyCancel.VisibleFocus = true;
			this.velretorButton_CopyCancel.Click += new System.EventHandler(this.velretorButton_CopyCancel_Click);
			// 
			// checkBox_PdoSettings
			// 
			this.checkBox_PdoSettings.Location = new System.Drawing.Point(15, 156);
			this.checkBox_PdoSettings.Name = "checkBox_PdoSettings";
			this.checkBox_PdoSettings.Size = new System.Drawing.Size(300, 20);
			this.checkBox_PdoSettings.TabIndex = 2;
			this.checkBox_PdoSettings.Text = "PDO settings";
			// 
			// checkBox_PlcMapping
			// 
			this.checkBox_PlcMapping.Location = new System.Drawing.Point(15, 176);
			this.checkBox_PlcMapping.Name = "checkBox_PlcMapping";
			this.checkBox_PlcMapping.Size = new System.Drawing.Size(300, 20);
			this.checkBox_PlcMapping.TabIndex = 7;
			this.checkBox_PlcMapping.Text = "PLC Mapping";
			// 
			// checkBox_Startup
			// 
			this.checkBox_Startup.Location = new System.Drawing.Point(15, 136);
			this.checkBox_Startup.Name = "checkBox_Startup";
			this.checkBox_Startup.Size = new System.Drawing.Size(300, 20);
			this.checkBox_Startup.TabIndex = 8;
			this.checkBox_Startup.Text = "Startup";
			// 
			// checkBox_ActualParam
			// 
			this.checkBox_ActualParam.Location = new System.Drawing.Point(15, 116);
			this.checkBox_ActualParam.Name = "checkBox_ActualParam";
			this.checkBox_ActualParam.Size = new System.Drawing.Size(300, 20);
			this.checkBox_ActualParam.TabIndex = 0;
			this.checkBox_ActualParam.Text = "Actual parameters";
			// 
			// velretorLabel_CopyFollow
			// 
			this.velretorLabel_CopyFollow.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
			this.velretorLabel_CopyFollow.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
			this.velretorLabel_CopyFollow.Location = new System.Drawing.Point(7, 92);
			this.velretorLabel_CopyFollow.MultiLine = false;
			this.velretorLabel_CopyFollow.Name = "velretorLabel_CopyFollow";
			this.velretorLabel_CopyFollow.ScrollEnable = false;
			this.velretorLabel_CopyFollow.Size = new System.Drawing.Size(306, 20);
			this.velretorLabel_CopyFollow.TabIndex = 4;
			this.velretorLabel_CopyFollow.Text = "Copy following items:";
			this.velretorLabel_CopyFollow.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
			this.velretorLabel_CopyFollow.VisibleAllText = true;
			// 
			// checkBox_Timeouts
			// 
			this.checkBox_Timeouts.Location = new System.Drawing.Point(15, 196);
			this.checkBox_Timeouts.Name = "checkBox_Timeouts";
			this.checkBox_Timeouts.Size = new System.Drawing.Size(300, 20);
			this.checkBox_Timeouts.TabIndex = 9;
			this.checkBox_Timeouts.Text = "Timeouts";
			// 
			// checkBox_DCSync
			// 
			this.checkBox_DCSync.Location = new System.Drawing.Point(15, 216);
			this.checkBox_DCSync.Name = "checkBox_DCSync";
			this.checkBox_DCSync.Size = new System.Drawing.Size(300, 20);
			this.checkBox_DCSync.TabIndex = 10;
			this.checkBox_DCSync.Text = "DC settings";
			// 
			// velretorButton_Advanced
			// 
			this.velretorButton_Advanced.BorderColor = System.Drawing.SystemColors.GrayText;
			this.velretorButton_Advanced.BorderRounded = true;
			this.velretorButton_Advanced.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Single;
			this.velretorButton_Advanced.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
			this.velretorButton_Advanced.CaptureFocus = true;
			this.velretorButton_Advanced.EnableBeepByDown = false;
			this.velretorButton_Advanced.EnableStay = false;
			this.velretorButton_Advanced.GlyphImage = null;
			this.velretorButton_Advanced.ImageChangeClick = true;
			this.velretorButton_Advanced.ImageChecked = false;
			this.velretorButton_Advanced.ImageFromTwoBitmap = false;
			this.velretorButton_Advanced.ImageMiddle = false;
			this.velretorButton_Advanced.ImageNextText = false;
			this.velretorButton_Advanced.ImageTransparent = false;
			this.velretorButton_Advanced.ImageZoomFit = false;
			this.velretorButton_Advanced.Inactiv = false;
			this.velretorButton_Advanced.InactivVisible = false;
			this.velretorButton_Advanced.Location = new System.Drawing.Point(214, 47);
			this.velretorButton_Advanced.Multiline = false;
			this.velretorButton_Advanced.Name = "velretorButton_Advanced";
			this.velretorButton_Advanced.SelectedColor = System.Drawing.SystemColors.Highlight;
			this.velretorButton_Advanced.Size = new System.Drawing.Size(96, 30);
			this.velretorButton_Advanced.TabIndex = 11;
			this.velretorButton_Advanced.Text = "Advanced";
			this.velretorButton_Advanced.VisibleFocus = true;
			this.velretorButton_Advanced.Click += new System.EventHandler(this.velretorButton_Advanced_Click);
			// 
			// velretorLabel_Question
			// 
			this.velretorLabel_Question.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
			this.velretorLabel_Question.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
			this.velretorLabel_Question.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.velretorLabel_Question.Location = new System.Drawing.Point(6, 1);
			this.velretorLabel_Question.MultiLine = true;
			this.velretorLabel_Question.Name = "velretorLabel_Question";
			this.velretorLabel_Question.ScrollEnable = false;
			this.velretorLabel_Question.Size = new System.Drawing.Size(307, 37);
			this.velretorLabel_Question.TabIndex = 12;
			this.velretorLabel_Question.Text = "Are you sure to copy parameters?";
			this.velretorLabel_Question.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleCenter;
			this.velretorLabel_Question.VisibleAllText = true;
			// 
			// ParamCompareChoice
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(322, 271);
			this.ClientSizeMain = new System.Drawing.Size(318, 245);
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "ParamCompareChoice";
			this.ClientPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
