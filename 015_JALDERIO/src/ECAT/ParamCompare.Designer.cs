namespace JALDERIO.ECAT
{
	using System.Drawing;
	using System.Windows.Forms;
	using CalraDor;
	using TelmeDor;

	public partial class ParamCompare : TouchRealForm
	{
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			nctPanel_Comp = new VELRETORPanel(components);
			comboBox_ParSetB = new System.Windows.Forms.ComboBox();
			comboBox_ParSetA = new System.Windows.Forms.ComboBox();
			nctButton_Settings = new VELRETORButton();
			nctPanel_Settings = new VELRETORPanel(components);
			checkBox_ExportS15S16S24 = new System.Windows.Forms.CheckBox();
			nctLabel_Settings = new VELRETORLabel();
			checkBox_ExportTwinCATFormat = new System.Windows.Forms.CheckBox();
			checkBox_ExportSoEOldFormat = new System.Windows.Forms.CheckBox();
			checkBox_ParDiffOnly = new System.Windows.Forms.CheckBox();
			checkBox_ValueOnly = new System.Windows.Forms.CheckBox();
			pBar_Upload = new System.Windows.Forms.ProgressBar();
			nctButton_Copy_B_to_A = new VELRETORButton();
			nctButton_Copy_A_to_B = new VELRETORButton();
			nctButton_Export_A = new VELRETORButton();
			nctButton_Export_B = new VELRETORButton();
			nctButton_OpenB = new VELRETORButton();
			nctButton_ParFromDeviceB = new VELRETORButton();
			nctButton_Compare = new VELRETORButton();
			nctButton_ParFromDeviceA = new VELRETORButton();
			nctButton_OpenA = new VELRETORButton();
			treeView_A = new System.Windows.Forms.TreeView();
			treeView_B = new System.Windows.Forms.TreeView();
			this.ClientPanel.SuspendLayout();
			this.nctPanel_Comp.SuspendLayout();
			this.nctPanel_Settings.SuspendLayout();
			this.SuspendLayout();
			//
			// captionBar
			//
			this.captionBar.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.captionBar.Size = new System.Drawing.Size(585, 22);
			//
			// ClientPanel
			//
			this.ClientPanel.Controls.Add(this.nctPanel_Comp);
			this.ClientPanel.Size = new System.Drawing.Size(585, 367);
			//
			// nctPanel_Comp
			//
			this.nctPanel_Comp.AutoScroll = true;
			this.nctPanel_Comp.BorderColor = System.Drawing.SystemColors.GrayText;
			this.nctPanel_Comp.BorderStyle = VELRETORPanel.tBorderStyle.None;
			this.nctPanel_Comp.Controls.Add(this.comboBox_ParSetB);
			this.nctPanel_Comp.Controls.Add(this.comboBox_ParSetA);
			this.nctPanel_Comp.Controls.Add(this.nctButton_Settings);
			this.nctPanel_Comp.Controls.Add(this.nctPanel_Settings);
			this.nctPanel_Comp.Controls.Add(this.pBar_Upload);
			this.nctPanel_Comp.Controls.Add(this.nctButton_Copy_B_to_A);
			this.nctPanel_Comp.Controls.Add(this.nctButton_Copy_A_to_B);
			this.nctPanel_Comp.Controls.Add(this.nctButton_Export_A);
			this.nctPanel_Comp.Controls.Add(this.nctButton_Export_B);
			this.nctPanel_Comp.Controls.Add(this.nctButton_OpenB);
			this.nctPanel_Comp.Controls.Add(this.nctButton_ParFromDeviceB);
			this.nctPanel_Comp.Controls.Add(this.nctButton_Compare);
			this.nctPanel_Comp.Controls.Add(this.nctButton_ParFromDeviceA);
			this.nctPanel_Comp.Controls.Add(this.nctButton_OpenA);
			this.nctPanel_Comp.Controls.Add(this.treeView_A);
			this.nctPanel_Comp.Controls.Add(this.treeView_B);
			this.nctPanel_Comp.Dock = System.Windows.Forms.DockStyle.Fill;
			this.nctPanel_Comp.Location = new System.Drawing.Point(0, 0);
			this.nctPanel_Comp.Name = "nctPanel_Comp";
			this.nctPanel_Comp.Size = new System.Drawing.Size(585, 367);
			this.nctPanel_Comp.TabIndex = 0;
			//
			// comboBox_ParSetB
			//
			this.comboBox_ParSetB.FormattingEnabled = true;
			this.comboBox_ParSetB.Location = new System.Drawing.Point(271, 12);
			this.comboBox_ParSetB.Name = "comboBox_ParSetB";
			this.comboBox_ParSetB.Size = new System.Drawing.Size(65, 21);
			this.comboBox_ParSetB.TabIndex = 16;
			this.comboBox_ParSetB.SelectedIndexChanged += new System.EventHandler(this.comboBox_ParSet_SelectedIndexChanged);
			//
			// comboBox_ParSetA
			//
			this.comboBox_ParSetA.FormattingEnabled = true;
			this.comboBox_ParSetA.Location = new System.Drawing.Point(196, 12);
			this.comboBox_ParSetA.Name = "comboBox_ParSetA";
			this.comboBox_ParSetA.Size = new System.Drawing.Size(65, 21);
			this.comboBox_ParSetA.TabIndex = 15;
			this.comboBox_ParSetA.SelectedIndexChanged += new System.EventHandler(this.comboBox_ParSet_SelectedIndexChanged);
			//
			// nctButton_Settings
			//
			this.nctButton_Settings.BorderColor = System.Drawing.SystemColors.GrayText;
			this.nctButton_Settings.BorderRounded = true;
			this.nctButton_Settings.BorderStyle = VELRETORButton.tBorderStyle.Raised;
			this.nctButton_Settings.ButtonState = VELRETORButton.tButtonState.StayDown;
			this.nctButton_Settings.CaptureFocus = true;
			this.nctButton_Settings.EnableBeepByDown = false;
			this.nctButton_Settings.EnableStay = false;
			this.nctButton_Settings.GlyphImage = null;
			this.nctButton_Settings.ImageChangeClick = true;
			this.nctButton_Settings.ImageChecked = false;
			this.nctButton_Settings.ImageFromTwoBitmap = false;
			this.nctButton_Settings.ImageMiddle = false;
			this.nctButton_Settings.ImageNextText = false;
			this.nctButton_Settings.ImageTransparent = false;
			this.nctButton_Settings.ImageZoomFit = false;
			this.nctButton_Settings.Inactiv = false;
			this.nctButton_Settings.InactivVisible = false;
			this.nctButton_Settings.Location = new System.Drawing.Point(99, 7);
			this.nctButton_Settings.Multiline = false;
			this.nctButton_Settings.Name = "nctButton_Settings";
			this.nctButton_Settings.SelectedColor = System.Drawing.SystemColors.Highlight;
			this.nctButton_Settings.Size = new System.Drawing.Size(87, 29);
			this.nctButton_Settings.TabIndex = 14;
			this.nctButton_Settings.Text = "Settings";
			this.nctButton_Settings.VisibleFocus = true;
			this.nctButton_Settings.Click += new System.EventHandler(this.velretorButton_Settings_Click);
			//
			// nctPanel_Settings
			//
			this.nctPanel_Settings.BorderColor = System.Drawing.SystemColors.GrayText;
			this.nctPanel_Settings.BorderStyle = VELRETORPanel.tBorderStyle.Single;
			this.nctPanel_Settings.Controls.Add(this.checkBox_ExportS15S16S24);
			this.nctPanel_Settings.Controls.Add(this.nctLabel_Settings);
			this.nctPanel_Settings.Controls.Add(this.checkBox_ExportTwinCATFormat);
			this.nctPanel_Settings.Controls.Add(this.checkBox_ExportSoEOldFormat);
			this.nctPanel_Settings.Controls.Add(this.checkBox_ParDiffOnly);
			this.nctPanel_Settings.Controls.Add(this.checkBox_ValueOnly);
			this.nctPanel_Settings.Location = new System.Drawing.Point(92, 97);
			this.nctPanel_Settings.Name = "nctPanel_Settings";
			this.nctPanel_Settings.Size = new System.Drawing.Size(402, 155);
			this.nctPanel_Settings.TabIndex = 13;
			//
			// checkBox_ExportS15S16S24
			//
			this.checkBox_ExportS15S16S24.Location = new System.Drawing.Point(53, 103);
			this.checkBox_ExportS15S16S24.Name = "checkBox_ExportS15S16S24";
			this.checkBox_ExportS15S16S24.Size = new System.Drawing.Size(338, 20);
			this.checkBox_ExportS15S16S24.TabIndex = 16;
			this.checkBox_ExportS15S16S24.Text = "Export S15/S16/S24 in case of TwinCAT format";
			//
			// nctLabel_Settings
			//
			this.nctLabel_Settings.AutoEllipsis = VELRETORLabel.EllipsisFormat.None;
			this.nctLabel_Settings.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
			this.nctLabel_Settings.BorderStyle = VELRETORLabel.tBorderStyle.None;
			this.nctLabel_Settings.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (238)));
			this.nctLabel_Settings.Location = new System.Drawing.Point(117, 4);
			this.nctLabel_Settings.MultiLine = false;
			this.nctLabel_Settings.Name = "nctLabel_Settings";
			this.nctLabel_Settings.ScrollEnable = false;
			this.nctLabel_Settings.Size = new System.Drawing.Size(166, 16);
			this.nctLabel_Settings.TabIndex = 15;
			this.nctLabel_Settings.Text = "Settings";
			this.nctLabel_Settings.TextAlign = VELRETORLabel.tTextAlign.MiddleCenter;
			this.nctLabel_Settings.TextImage = null;
			this.nctLabel_Settings.TextMarquee = false;
			this.nctLabel_Settings.VisibleAllText = true;
			//
			// checkBox_ExportTwinCATFormat
			//
			this.checkBox_ExportTwinCATFormat.Location = new System.Drawing.Point(15, 78);
			this.checkBox_ExportTwinCATFormat.Name = "checkBox_ExportTwinCATFormat";
			this.checkBox_ExportTwinCATFormat.Size = new System.Drawing.Size(384, 20);
			this.checkBox_ExportTwinCATFormat.TabIndex = 14;
			this.checkBox_ExportTwinCATFormat.Text = "SoE export in TwinCAT startup format";
			//
			// checkBox_ExportSoEOldFormat
			//
			this.checkBox_ExportSoEOldFormat.Location = new System.Drawing.Point(15, 52);
			this.checkBox_ExportSoEOldFormat.Name = "checkBox_ExportSoEOldFormat";
			this.checkBox_ExportSoEOldFormat.Size = new System.Drawing.Size(384, 20);
			this.checkBox_ExportSoEOldFormat.TabIndex = 13;
			this.checkBox_ExportSoEOldFormat.Text = "SoE export in old SoE file format";
			//
			// checkBox_ParDiffOnly
			//
			this.checkBox_ParDiffOnly.Location = new System.Drawing.Point(15, 26);
			this.checkBox_ParDiffOnly.Name = "checkBox_ParDiffOnly";
			this.checkBox_ParDiffOnly.Size = new System.Drawing.Size(384, 20);
			this.checkBox_ParDiffOnly.TabIndex = 9;
			this.checkBox_ParDiffOnly.Text = "Show different parameters only";
			//
			// checkBox_ValueOnly
			//
			this.checkBox_ValueOnly.Location = new System.Drawing.Point(15, 129);
			this.checkBox_ValueOnly.Name = "checkBox_ValueOnly";
			this.checkBox_ValueOnly.Size = new System.Drawing.Size(384, 20);
			this.checkBox_ValueOnly.TabIndex = 12;
			this.checkBox_ValueOnly.Text = "Do not compare the startup order";
			//
			// pBar_Upload
			//
			this.pBar_Upload.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.pBar_Upload.Location = new System.Drawing.Point(23, 169);
			this.pBar_Upload.Name = "pBar_Upload";
			this.pBar_Upload.Size = new System.Drawing.Size(532, 20);
			this.pBar_Upload.TabIndex = 0;
			this.pBar_Upload.Visible = false;
			//
			// nctButton_Copy_B_to_A
			//
			this.nctButton_Copy_B_to_A.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.nctButton_Copy_B_to_A.BorderColor = System.Drawing.SystemColors.GrayText;
			this.nctButton_Copy_B_to_A.BorderRounded = true;
			this.nctButton_Copy_B_to_A.BorderStyle = VELRETORButton.tBorderStyle.Raised;
			this.nctButton_Copy_B_to_A.ButtonState = VELRETORButton.tButtonState.StayDown;
			this.nctButton_Copy_B_to_A.CaptureFocus = true;
			this.nctButton_Copy_B_to_A.EnableBeepByDown = false;
			this.nctButton_Copy_B_to_A.EnableStay = false;
			this.nctButton_Copy_B_to_A.GlyphImage = null;
			this.nctButton_Copy_B_to_A.ImageChangeClick = true;
			this.nctButton_Copy_B_to_A.ImageChecked = false;
			this.nctButton_Copy_B_to_A.ImageFromTwoBitmap = false;
			this.nctButton_Copy_B_to_A.ImageMiddle = false;
			this.nctButton_Copy_B_to_A.ImageNextText = false;
			this.nctButton_Copy_B_to_A.ImageTransparent = false;
			this.nctButton_Copy_B_to_A.ImageZoomFit = false;
			this.nctButton_Copy_B_to_A.Inactiv = false;
			this.nctButton_Copy_B_to_A.InactivVisible = false;
			this.nctButton_Copy_B_to_A.Location = new System.Drawing.Point(489, 7);
			this.nctButton_Copy_B_to_A.Multiline = false;
			this.nctButton_Copy_B_to_A.Name = "nctButton_Copy_B_to_A";
			this.nctButton_Copy_B_to_A.SelectedColor = System.Drawing.SystemColors.Highlight;
			this.nctButton_Copy_B_to_A.Size = new System.Drawing.Size(89, 29);
			this.nctButton_Copy_B_to_A.TabIndex = 11;
			this.nctButton_Copy_B_to_A.Text = "A << B";
			this.nctButton_Copy_B_to_A.VisibleFocus = true;
			this.nctButton_Copy_B_to_A.Click += new System.EventHandler(this.nctButton_Copy_Click);
			//
			// nctButton_Copy_A_to_B
			//
			this.nctButton_Copy_A_to_B.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.nctButton_Copy_A_to_B.BorderColor = System.Drawing.SystemColors.GrayText;
			this.nctButton_Copy_A_to_B.BorderRounded = true;
			this.nctButton_Copy_A_to_B.BorderStyle = VELRETORButton.tBorderStyle.Raised;
			this.nctButton_Copy_A_to_B.ButtonState = VELRETORButton.tButtonState.StayDown;
			this.nctButton_Copy_A_to_B.CaptureFocus = true;
			this.nctButton_Copy_A_to_B.EnableBeepByDown = false;
			this.nctButton_Copy_A_to_B.EnableStay = false;
			this.nctButton_Copy_A_to_B.GlyphImage = null;
			this.nctButton_Copy_A_to_B.ImageChangeClick = true;
			this.nctButton_Copy_A_to_B.ImageChecked = false;
			this.nctButton_Copy_A_to_B.ImageFromTwoBitmap = false;
			this.nctButton_Copy_A_to_B.ImageMiddle = false;
			this.nctButton_Copy_A_to_B.ImageNextText = false;
			this.nctButton_Copy_A_to_B.ImageTransparent = false;
			this.nctButton_Copy_A_to_B.ImageZoomFit = false;
			this.nctButton_Copy_A_to_B.Inactiv = false;
			this.nctButton_Copy_A_to_B.InactivVisible = false;
			this.nctButton_Copy_A_to_B.Location = new System.Drawing.Point(394, 7);
			this.nctButton_Copy_A_to_B.Multiline = false;
			this.nctButton_Copy_A_to_B.Name = "nctButton_Copy_A_to_B";
			this.nctButton_Copy_A_to_B.SelectedColor = System.Drawing.SystemColors.Highlight;
			this.nctButton_Copy_A_to_B.Size = new System.Drawing.Size(89, 29);
			this.nctButton_Copy_A_to_B.TabIndex = 10;
			this.nctButton_Copy_A_to_B.Text = "A >> B";
			this.nctButton_Copy_A_to_B.VisibleFocus = true;
			this.nctButton_Copy_A_to_B.Click += new System.EventHandler(this.nctButton_Copy_Click);
			//
			// nctButton_Export_A
			//
			this.nctButton_Export_A.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.nctButton_Export_A.BorderColor = System.Drawing.SystemColors.GrayText;
			this.nctButton_Export_A.BorderRounded = true;
			this.nctButton_Export_A.BorderStyle = VELRETORButton.tBorderStyle.Raised;
			this.nctButton_Export_A.ButtonState = VELRETORButton.tButtonState.StayDown;
			this.nctButton_Export_A.CaptureFocus = true;
			this.nctButton_Export_A.EnableBeepByDown = false;
			this.nctButton_Export_A.EnableStay = false;
			this.nctButton_Export_A.GlyphImage = null;
			this.nctButton_Export_A.ImageChangeClick = true;
			this.nctButton_Export_A.ImageChecked = false;
			this.nctButton_Export_A.ImageFromTwoBitmap = false;
			this.nctButton_Export_A.ImageMiddle = false;
			this.nctButton_Export_A.ImageNextText = false;
			this.nctButton_Export_A.ImageTransparent = false;
			this.nctButton_Export_A.ImageZoomFit = false;
			this.nctButton_Export_A.Inactiv = false;
			this.nctButton_Export_A.InactivVisible = false;
			this.nctButton_Export_A.Location = new System.Drawing.Point(197, 331);
			this.nctButton_Export_A.Multiline = false;
			this.nctButton_Export_A.Name = "nctButton_Export_A";
			this.nctButton_Export_A.SelectedColor = System.Drawing.SystemColors.Highlight;
			this.nctButton_Export_A.Size = new System.Drawing.Size(89, 29);
			this.nctButton_Export_A.TabIndex = 8;
			this.nctButton_Export_A.Text = "Export";
			this.nctButton_Export_A.VisibleFocus = true;
			this.nctButton_Export_A.Click += new System.EventHandler(this.nctButton_Export_A_Click);
			//
			// nctButton_Export_B
			//
			this.nctButton_Export_B.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.nctButton_Export_B.BorderColor = System.Drawing.SystemColors.GrayText;
			this.nctButton_Export_B.BorderRounded = true;
			this.nctButton_Export_B.BorderStyle = VELRETORButton.tBorderStyle.Raised;
			this.nctButton_Export_B.ButtonState = VELRETORButton.tButtonState.StayDown;
			this.nctButton_Export_B.CaptureFocus = true;
			this.nctButton_Export_B.EnableBeepByDown = false;
			this.nctButton_Export_B.EnableStay = false;
			this.nctButton_Export_B.GlyphImage = null;
			this.nctButton_Export_B.ImageChangeClick = true;
			this.nctButton_Export_B.ImageChecked = false;
			this.nctButton_Export_B.ImageFromTwoBitmap = false;
			this.nctButton_Export_B.ImageMiddle = false;
			this.nctButton_Export_B.ImageNextText = false;
			this.nctButton_Export_B.ImageTransparent = false;
			this.nctButton_Export_B.ImageZoomFit = false;
			this.nctButton_Export_B.Inactiv = false;
			this.nctButton_Export_B.InactivVisible = false;
			this.nctButton_Export_B.Location = new System.Drawing.Point(489, 331);
			this.nctButton_Export_B.Multiline = false;
			this.nctButton_Export_B.Name = "nctButton_Export_B";
			this.nctButton_Export_B.SelectedColor = System.Drawing.SystemColors.Highlight;
			this.nctButton_Export_B.Size = new System.Drawing.Size(89, 29);
			this.nctButton_Export_B.TabIndex = 7;
			this.nctButton_Export_B.Text = "Export";
			this.nctButton_Export_B.VisibleFocus = true;
			this.nctButton_Export_B.Click += new System.EventHandler(this.nctButton_Export_B_Click);
			//
			// nctButton_OpenB
			//
			this.nctButton_OpenB.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.nctButton_OpenB.BorderColor = System.Drawing.SystemColors.GrayText;
			this.nctButton_OpenB.BorderRounded = true;
			this.nctButton_OpenB.BorderStyle = VELRETORButton.tBorderStyle.Raised;
			this.nctButton_OpenB.ButtonState = VELRETORButton.tButtonState.StayDown;
			this.nctButton_OpenB.CaptureFocus = true;
			this.nctButton_OpenB.EnableBeepByDown = false;
			this.nctButton_OpenB.EnableStay = false;
			this.nctButton_OpenB.GlyphImage = null;
			this.nctButton_OpenB.ImageChangeClick = true;
			this.nctButton_OpenB.ImageChecked = false;
			this.nctButton_OpenB.ImageFromTwoBitmap = false;
			this.nctButton_OpenB.ImageMiddle = false;
			this.nctButton_OpenB.ImageNextText = false;
			this.nctButton_OpenB.ImageTransparent = false;
			this.nctButton_OpenB.ImageZoomFit = false;
			this.nctButton_OpenB.Inactiv = false;
			this.nctButton_OpenB.InactivVisible = false;
			this.nctButton_OpenB.Location = new System.Drawing.Point(300, 331);
			this.nctButton_OpenB.Multiline = false;
			this.nctButton_OpenB.Name = "nctButton_OpenB";
			this.nctButton_OpenB.SelectedColor = System.Drawing.SystemColors.Highlight;
			this.nctButton_OpenB.Size = new System.Drawing.Size(89, 29);
			this.nctButton_OpenB.TabIndex = 6;
			this.nctButton_OpenB.Text = "Open file";
			this.nctButton_OpenB.VisibleFocus = true;
			this.nctButton_OpenB.Click += new System.EventHandler(this.nctButton_OpenB_Click);
			//
			// nctButton_ParFromDeviceB
			//
			this.nctButton_ParFromDeviceB.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.nctButton_ParFromDeviceB.BorderColor = System.Drawing.SystemColors.GrayText;
			this.nctButton_ParFromDeviceB.BorderRounded = true;
			this.nctButton_ParFromDeviceB.BorderStyle = VELRETORButton.tBorderStyle.Raised;
			this.nctButton_ParFromDeviceB.ButtonState = VELRETORButton.tButtonState.StayDown;
			this.nctButton_ParFromDeviceB.CaptureFocus = true;
			this.nctButton_ParFromDeviceB.EnableBeepByDown = false;
			this.nctButton_ParFromDeviceB.EnableStay = false;
			this.nctButton_ParFromDeviceB.GlyphImage = null;
			this.nctButton_ParFromDeviceB.ImageChangeClick = true;
			this.nctButton_ParFromDeviceB.ImageChecked = false;
			this.nctButton_ParFromDeviceB.ImageFromTwoBitmap = false;
			this.nctButton_ParFromDeviceB.ImageMiddle = false;
			this.nctButton_ParFromDeviceB.ImageNextText = false;
			this.nctButton_ParFromDeviceB.ImageTransparent = false;
			this.nctButton_ParFromDeviceB.ImageZoomFit = false;
			this.nctButton_ParFromDeviceB.Inactiv = false;
			this.nctButton_ParFromDeviceB.InactivVisible = false;
			this.nctButton_ParFromDeviceB.Location = new System.Drawing.Point(394, 331);
			this.nctButton_ParFromDeviceB.Multiline = false;
			this.nctButton_ParFromDeviceB.Name = "nctButton_ParFromDeviceB";
			this.nctButton_ParFromDeviceB.SelectedColor = System.Drawing.SystemColors.Highlight;
			this.nctButton_ParFromDeviceB.Size = new System.Drawing.Size(89, 29);
			this.nctButton_ParFromDeviceB.TabIndex = 5;
			this.nctButton_ParFromDeviceB.Text = "From device";
			this.nctButton_ParFromDeviceB.VisibleFocus = true;
			this.nctButton_ParFromDeviceB.Click += new System.EventHandler(this.nctButton_GetParFromDevice_Click);
			//
			// nctButton_Compare
			//
			this.nctButton_Compare.BorderColor = System.Drawing.SystemColors.GrayText;
			this.nctButton_Compare.BorderRounded = true;
			this.nctButton_Compare.BorderStyle = VELRETORButton.tBorderStyle.Raised;
			this.nctButton_Compare.ButtonState = VELRETORButton.tButtonState.StayDown;
			this.nctButton_Compare.CaptureFocus = true;
			this.nctButton_Compare.EnableBeepByDown = false;
			this.nctButton_Compare.EnableStay = false;
			this.nctButton_Compare.GlyphImage = null;
			this.nctButton_Compare.ImageChangeClick = true;
			this.nctButton_Compare.ImageChecked = false;
			this.nctButton_Compare.ImageFromTwoBitmap = false;
			this.nctButton_Compare.ImageMiddle = false;
			this.nctButton_Compare.ImageNextText = false;
			this.nctButton_Compare.ImageTransparent = false;
			this.nctButton_Compare.ImageZoomFit = false;
			this.nctButton_Compare.Inactiv = false;
			this.nctButton_Compare.InactivVisible = false;
			this.nctButton_Compare.Location = new System.Drawing.Point(6, 7);
			this.nctButton_Compare.Multiline = false;
			this.nctButton_Compare.Name = "nctButton_Compare";
			this.nctButton_Compare.SelectedColor = System.Drawing.SystemColors.Highlight;
			this.nctButton_Compare.Size = new System.Drawing.Size(87, 29);
			this.nctButton_Compare.TabIndex = 4;
			this.nctButton_Compare.Text = "Compare";
			this.nctButton_Compare.VisibleFocus = true;
			this.nctButton_Compare.Click += new System.EventHandler(this.velretorButton_Compare_Click);
			//
			// nctButton_ParFromDeviceA
			//
			this.nctButton_ParFromDeviceA.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.nctButton_ParFromDeviceA.BorderColor = System.Drawing.SystemColors.GrayText;
			this.nctButton_ParFromDeviceA.BorderRounded = true;
			this.nctButton_ParFromDeviceA.BorderStyle = VELRETORButton.tBorderStyle.Raised;
			this.nctButton_ParFromDeviceA.ButtonState = VELRETORButton.tButtonState.StayDown;
			this.nctButton_ParFromDeviceA.CaptureFocus = true;
			this.nctButton_ParFromDeviceA.EnableBeepByDown = false;
			this.nctButton_ParFromDeviceA.EnableStay = false;
			this.nctButton_ParFromDeviceA.GlyphImage = null;
			this.nctButton_ParFromDeviceA.ImageChangeClick = true;
			this.nctButton_ParFromDeviceA.ImageChecked = false;
			this.nctButton_ParFromDeviceA.ImageFromTwoBitmap = false;
			this.nctButton_ParFromDeviceA.ImageMiddle = false;
			this.nctButton_ParFromDeviceA.ImageNextText = false;
			this.nctButton_ParFromDeviceA.ImageTransparent = false;
			this.nctButton_ParFromDeviceA.ImageZoomFit = false;
			this.nctButton_ParFromDeviceA.Inactiv = false;
			this.nctButton_ParFromDeviceA.InactivVisible = false;
			this.nctButton_ParFromDeviceA.Location = new System.Drawing.Point(102, 331);
			this.nctButton_ParFromDeviceA.Multiline = false;
			this.nctButton_ParFromDeviceA.Name = "nctButton_ParFromDeviceA";
			this.nctButton_ParFromDeviceA.SelectedColor = System.Drawing.SystemColors.Highlight;
			this.nctButton_ParFromDeviceA.Size = new System.Drawing.Size(89, 29);
			this.nctButton_ParFromDeviceA.TabIndex = 3;
			this.nctButton_ParFromDeviceA.Text = "From device";
			this.nctButton_ParFromDeviceA.VisibleFocus = true;
			this.nctButton_ParFromDeviceA.Click += new System.EventHandler(this.nctButton_GetParFromDevice_Click);
			//
			// nctButton_OpenA
			//
			this.nctButton_OpenA.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.nctButton_OpenA.BorderColor = System.Drawing.SystemColors.GrayText;
			this.nctButton_OpenA.BorderRounded = true;
			this.nctButton_OpenA.BorderStyle = VELRETORButton.tBorderStyle.Raised;
			this.nctButton_OpenA.ButtonState = VELRETORButton.tButtonState.StayDown;
			this.nctButton_OpenA.CaptureFocus = true;
			this.nctButton_OpenA.EnableBeepByDown = false;
			this.nctButton_OpenA.EnableStay = false;
			this.nctButton_OpenA.GlyphImage = null;
			this.nctButton_OpenA.ImageChangeClick = true;
			this.nctButton_OpenA.ImageChecked = false;
			this.nctButton_OpenA.ImageFromTwoBitmap = false;
			this.nctButton_OpenA.ImageMiddle = false;
			this.nctButton_OpenA.ImageNextText = false;
			this.nctButton_OpenA.ImageTransparent = false;
			this.nctButton_OpenA.ImageZoomFit = false;
			this.nctButton_OpenA.Inactiv = false;
			this.nctButton_OpenA.InactivVisible = false;
			this.nctButton_OpenA.Location = new System.Drawing.Point(7, 331);
			this.nctButton_OpenA.Multiline = false;
			this.nctButton_OpenA.Name = "nctButton_OpenA";
			this.nctButton_OpenA.SelectedColor = System.Drawing.SystemColors.Highlight;
			this.nctButton_OpenA.Size = new System.Drawing.Size(89, 29);
			this.nctButton_OpenA.TabIndex = 2;
			this.nctButton_OpenA.Text = "Open file";
			this.nctButton_OpenA.VisibleFocus = true;
			this.nctButton_OpenA.Click += new System.EventHandler(this.nctButton_OpenA_Click);
			//
			// treeView_A
			//
			this.treeView_A.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
			this.treeView_A.Location = new System.Drawing.Point(6, 45);
			this.treeView_A.Name = "treeView_A";
			this.treeView_A.Size = new System.Drawing.Size(284, 280);
			this.treeView_A.TabIndex = 1;
			this.treeView_A.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView_A_AfterCheck);
			this.treeView_A.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_A_AfterSelect);
			//
			// treeView_B
			//
			this.treeView_B.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
			this.treeView_B.Location = new System.Drawing.Point(296, 45);
			this.treeView_B.Name = "treeView_B";
			this.treeView_B.Size = new System.Drawing.Size(284, 280);
			this.treeView_B.TabIndex = 0;
			this.treeView_B.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView_B_AfterCheck);
			this.treeView_B.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_B_AfterSelect);
			//
			// ParamCompare
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(589, 393);
			this.ClientSizeMain = new System.Drawing.Size(585, 367);
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "ParamCompare";
			this.ClientPanel.ResumeLayout(false);
			this.nctPanel_Comp.ResumeLayout(false);
			this.nctPanel_Settings.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
