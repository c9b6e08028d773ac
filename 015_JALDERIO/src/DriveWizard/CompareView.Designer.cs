namespace JALDERIO.DriveWizard
{
    partial class CompareView
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.velretorButton_Settings = new TelmeDor.VELRETORButton();
            this.velretorPanel_Settings = new TelmeDor.VELRETORPanel(this.components);
            this.checkBox_ExportS15S16S24 = new System.Windows.Forms.CheckBox();
            this.velretorLabel_Settings = new TelmeDor.VELRETORLabel();
            this.checkBox_ExportTwinCATFormat = new System.Windows.Forms.CheckBox();
            this.checkBox_ExportSoEOldFormat = new System.Windows.Forms.CheckBox();
            this.checkBox_ParDiffOnly = new System.Windows.Forms.CheckBox();
            this.checkBox_ValueOnly = new System.Windows.Forms.CheckBox();
            this.pBar_Upload = new System.Windows.Forms.ProgressBar();
            this.velretorButton_Copy_B_to_A = new TelmeDor.VELRETORButton();
            this.velretorButton_Copy_A_to_B = new TelmeDor.VELRETORButton();
            this.velretorButton_Export_A = new TelmeDor.VELRETORButton();
            this.velretorButton_Export_B = new TelmeDor.VELRETORButton();
            this.velretorButton_OpenB = new TelmeDor.VELRETORButton();
            this.velretorButton_ParFromDeviceB = new TelmeDor.VELRETORButton();
            this.velretorButton_Compare = new TelmeDor.VELRETORButton();
            this.velretorButton_ParFromDeviceA = new TelmeDor.VELRETORButton();
            this.velretorButton_OpenA = new TelmeDor.VELRETORButton();
            this.treeView_A = new System.Windows.Forms.TreeView();
            this.treeView_B = new System.Windows.Forms.TreeView();
            this.velretorPanel_Settings.SuspendLayout();
            this.SuspendLayout();
            // 
            // velretorButton_Settings
            // 
            this.velretorButton_Settings.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorButton_Settings.BorderRounded = true;
            this.velretorButton_Settings.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.velretorButton_Settings.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.velretorButton_Settings.CaptureFocus = true;
            this.velretorButton_Settings.EnableBeepByDown = false;
            this.velretorButton_Settings.EnableStay = false;
            this.velretorButton_Settings.GlyphImage = null;
            this.velretorButton_Settings.ImageChangeClick = true;
            this.velretorButton_Settings.ImageChecked = false;
            this.velretorButton_Settings.ImageFromTwoBitmap = false;
            this.velretorButton_Settings.ImageMiddle = false;
            this.velretorButton_Settings.ImageNextText = false;
            this.velretorButton_Settings.ImageTransparent = false;
            this.velretorButton_Settings.ImageZoomFit = false;
            this.velretorButton_Settings.Inactiv = false;
            this.velretorButton_Settings.InactivVisible = false;
            this.velretorButton_Settings.Location = new System.Drawing.Point(95, 6);
            this.velretorButton_Settings.Multiline = false;
            this.velretorButton_Settings.Name = "velretorButton_Settings";
            this.velretorButton_Settings.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorButton_Settings.Size = new System.Drawing.Size(87, 29);
            this.velretorButton_Settings.TabIndex = 28;
            this.velretorButton_Settings.Text = "Settings";
            this.velretorButton_Settings.VisibleFocus = true;
            // 
            // velretorPanel_Settings
            // 
            this.velretorPanel_Settings.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorPanel_Settings.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.Single;
            this.velretorPanel_Settings.Controls.Add(this.checkBox_ExportS15S16S24);
            this.velretorPanel_Settings.Controls.Add(this.velretorLabel_Settings);
            this.velretorPanel_Settings.Controls.Add(this.checkBox_ExportTwinCATFormat);
            this.velretorPanel_Settings.Controls.Add(this.checkBox_ExportSoEOldFormat);
            this.velretorPanel_Settings.Controls.Add(this.checkBox_ParDiffOnly);
            this.velretorPanel_Settings.Controls.Add(this.checkBox_ValueOnly);
            this.velretorPanel_Settings.Location = new System.Drawing.Point(88, 96);
            this.velretorPanel_Settings.Name = "velretorPanel_Settings";
            this.velretorPanel_Settings.Size = new System.Drawing.Size(402, 155);
            this.velretorPanel_Settings.TabIndex = 27;
            // 
            // checkBox_ExportS15S16S24
            // 
            this.checkBox_ExportS15S16S24.Location = new System.Drawing.Point(53, 103);
            this.checkBox_ExportS15S16S24.Name = "checkBox_ExportS15S16S24";
            this.checkBox_ExportS15S16S24.Size = new System.Drawing.Size(338, 20);
            this.checkBox_ExportS15S16S24.TabIndex = 16;
            this.checkBox_ExportS15S16S24.Text = "Export S15/S16/S24 in case of TwinCAT format";
            // 
            // velretorLabel_Settings
            // 
            this.velretorLabel_Settings.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.velretorLabel_Settings.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.velretorLabel_Settings.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.velretorLabel_Settings.Location = new System.Drawing.Point(117, 4);
            this.velretorLabel_Settings.MultiLine = false;
            this.velretorLabel_Settings.Name = "velretorLabel_Settings";
            this.velretorLabel_Settings.ScrollEnable = false;
            this.velretorLabel_Settings.Size = new System.Drawing.Size(166, 16);
            this.velretorLabel_Settings.TabIndex = 15;
            this.velretorLabel_Settings.Text = "Settings";
            this.velretorLabel_Settings.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.TopCenter;
            this.velretorLabel_Settings.TextImage = null;
            this.velretorLabel_Settings.TextMarquee = false;
            this.velretorLabel_Settings.VisibleAllText = true;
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
            this.pBar_Upload.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pBar_Upload.Location = new System.Drawing.Point(19, 168);
            this.pBar_Upload.Name = "pBar_Upload";
            this.pBar_Upload.Size = new System.Drawing.Size(532, 20);
            this.pBar_Upload.TabIndex = 15;
            this.pBar_Upload.Visible = false;
            // 
            // velretorButton_Copy_B_to_A
            // 
            this.velretorButton_Copy_B_to_A.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.velretorButton_Copy_B_to_A.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorButton_Copy_B_to_A.BorderRounded = true;
            this.velretorButton_Copy_B_to_A.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.velretorButton_Copy_B_to_A.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.velretorButton_Copy_B_to_A.CaptureFocus = true;
            this.velretorButton_Copy_B_to_A.EnableBeepByDown = false;
            this.velretorButton_Copy_B_to_A.EnableStay = false;
            this.velretorButton_Copy_B_to_A.GlyphImage = null;
            this.velretorButton_Copy_B_to_A.ImageChangeClick = true;
            this.velretorButton_Copy_B_to_A.ImageChecked = false;
            this.velretorButton_Copy_B_to_A.ImageFromTwoBitmap = false;
            this.velretorButton_Copy_B_to_A.ImageMiddle = false;
            this.velretorButton_Copy_B_to_A.ImageNextText = false;
            this.velretorButton_Copy_B_to_A.ImageTransparent = false;
            this.velretorButton_Copy_B_to_A.ImageZoomFit = false;
            this.velretorButton_Copy_B_to_A.Inactiv = false;
            this.velretorButton_Copy_B_to_A.InactivVisible = false;
            this.velretorButton_Copy_B_to_A.Location = new System.Drawing.Point(485, 6);
            this.velretorButton_Copy_B_to_A.Multiline = false;
            this.velretorButton_Copy_B_to_A.Name = "velretorButton_Copy_B_to_A";
            this.velretorButton_Copy_B_to_A.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorButton_Copy_B_to_A.Size = new System.Drawing.Size(89, 29);
            this.velretorButton_Copy_B_to_A.TabIndex = 26;
            this.velretorButton_Copy_B_to_A.Text = "A << B";
            this.velretorButton_Copy_B_to_A.VisibleFocus = true;
            // 
            // velretorButton_Copy_A_to_B
            // 
            this.velretorButton_Copy_A_to_B.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.velretorButton_Copy_A_to_B.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorButton_Copy_A_to_B.BorderRounded = true;
            this.velretorButton_Copy_A_to_B.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.velretorButton_Copy_A_to_B.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.velretorButton_Copy_A_to_B.CaptureFocus = true;
            this.velretorButton_Copy_A_to_B.EnableBeepByDown = false;
            this.velretorButton_Copy_A_to_B.EnableStay = false;
            this.velretorButton_Copy_A_to_B.GlyphImage = null;
            this.velretorButton_Copy_A_to_B.ImageChangeClick = true;
            this.velretorButton_Copy_A_to_B.ImageChecked = false;
            this.velretorButton_Copy_A_to_B.ImageFromTwoBitmap = false;
            this.velretorButton_Copy_A_to_B.ImageMiddle = false;
            this.velretorButton_Copy_A_to_B.ImageNextText = false;
            this.velretorButton_Copy_A_to_B.ImageTransparent = false;
            this.velretorButton_Copy_A_to_B.ImageZoomFit = false;
            this.velretorButton_Copy_A_to_B.Inactiv = false;
            this.velretorButton_Copy_A_to_B.InactivVisible = false;
            this.velretorButton_Copy_A_to_B.Location = new System.Drawing.Point(390, 6);
            this.velretorButton_Copy_A_to_B.Multiline = false;
            this.velretorButton_Copy_A_to_B.Name = "velretorButton_Copy_A_to_B";
            this.velretorButton_Copy_A_to_B.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorButton_Copy_A_to_B.Size = new System.Drawing.Size(89, 29);
            this.velretorButton_Copy_A_to_B.TabIndex = 25;
            this.velretorButton_Copy_A_to_B.Text = "A >> B";
            this.velretorButton_Copy_A_to_B.VisibleFocus = true;
            // 
            // velretorButton_Export_A
            // 
            this.velretorButton_Export_A.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.velretorButton_Export_A.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorButton_Export_A.BorderRounded = true;
            this.velretorButton_Export_A.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.velretorButton_Export_A.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.velretorButton_Export_A.CaptureFocus = true;
            this.velretorButton_Export_A.EnableBeepByDown = false;
            this.velretorButton_Export_A.EnableStay = false;
            this.velretorButton_Export_A.GlyphImage = null;
            this.velretorButton_Export_A.ImageChangeClick = true;
            this.velretorButton_Export_A.ImageChecked = false;
            this.velretorButton_Export_A.ImageFromTwoBitmap = false;
            this.velretorButton_Export_A.ImageMiddle = false;
            this.velretorButton_Export_A.ImageNextText = false;
            this.velretorButton_Export_A.ImageTransparent = false;
            this.velretorButton_Export_A.ImageZoomFit = false;
            this.velretorButton_Export_A.Inactiv = false;
            this.velretorButton_Export_A.InactivVisible = false;
            this.velretorButton_Export_A.Location = new System.Drawing.Point(193, 330);
            this.velretorButton_Export_A.Multiline = false;
            this.velretorButton_Export_A.Name = "velretorButton_Export_A";
            this.velretorButton_Export_A.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorButton_Export_A.Size = new System.Drawing.Size(89, 29);
            this.velretorButton_Export_A.TabIndex = 24;
            this.velretorButton_Export_A.Text = "Export";
            this.velretorButton_Export_A.VisibleFocus = true;
            // 
            // velretorButton_Export_B
            // 
            this.velretorButton_Export_B.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.velretorButton_Export_B.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorButton_Export_B.BorderRounded = true;
            this.velretorButton_Export_B.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.velretorButton_Export_B.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.velretorButton_Export_B.CaptureFocus = true;
            this.velretorButton_Export_B.EnableBeepByDown = false;
            this.velretorButton_Export_B.EnableStay = false;
            this.velretorButton_Export_B.GlyphImage = null;
            this.velretorButton_Export_B.ImageChangeClick = true;
            this.velretorButton_Export_B.ImageChecked = false;
            this.velretorButton_Export_B.ImageFromTwoBitmap = false;
            this.velretorButton_Export_B.ImageMiddle = false;
            this.velretorButton_Export_B.ImageNextText = false;
            this.velretorButton_Export_B.ImageTransparent = false;
            this.velretorButton_Export_B.ImageZoomFit = false;
            this.velretorButton_Export_B.Inactiv = false;
            this.velretorButton_Export_B.InactivVisible = false;
            this.velretorButton_Export_B.Location = new System.Drawing.Point(485, 330);
            this.velretorButton_Export_B.Multiline = false;
            this.velretorButton_Export_B.Name = "velretorButton_Export_B";
            this.velretorButton_Export_B.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorButton_Export_B.Size = new System.Drawing.Size(89, 29);
            this.velretorButton_Export_B.TabIndex = 23;
            this.velretorButton_Export_B.Text = "Export";
            this.velretorButton_Export_B.VisibleFocus = true;
            // 
            // velretorButton_OpenB
            // 
            this.velretorButton_OpenB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.velretorButton_OpenB.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorButton_OpenB.BorderRounded = true;
            this.velretorButton_OpenB.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.velretorButton_OpenB.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.velretorButton_OpenB.CaptureFocus = true;
            this.velretorButton_OpenB.EnableBeepByDown = false;
            this.velretorButton_OpenB.EnableStay = false;
            this.velretorButton_OpenB.GlyphImage = null;
            this.velretorButton_OpenB.ImageChangeClick = true;
            this.velretorButton_OpenB.ImageChecked = false;
            this.velretorButton_OpenB.ImageFromTwoBitmap = false;
            this.velretorButton_OpenB.ImageMiddle = false;
            this.velretorButton_OpenB.ImageNextText = false;
            this.velretorButton_OpenB.ImageTransparent = false;
            this.velretorButton_OpenB.ImageZoomFit = false;
            this.velretorButton_OpenB.Inactiv = false;
            this.velretorButton_OpenB.InactivVisible = false;
            this.velretorButton_OpenB.Location = new System.Drawing.Point(296, 330);
            this.velretorButton_OpenB.Multiline = false;
            this.velretorButton_OpenB.Name = "velretorButton_OpenB";
            this.velretorButton_OpenB.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorButton_OpenB.Size = new System.Drawing.Size(89, 29);
            this.velretorButton_OpenB.TabIndex = 22;
            this.velretorButton_OpenB.Text = "Open file";
            this.velretorButton_OpenB.VisibleFocus = true;
            // 
            // velretorButton_ParFromDeviceB
            // 
            this.velretorButton_ParFromDeviceB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.velretorButton_ParFromDeviceB.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorButton_ParFromDeviceB.BorderRounded = true;
            this.velretorButton_ParFromDeviceB.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.velretorButton_ParFromDeviceB.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.velretorButton_ParFromDeviceB.CaptureFocus = true;
            this.velretorButton_ParFromDeviceB.EnableBeepByDown = false;
            this.velretorButton_ParFromDeviceB.EnableStay = false;
            this.velretorButton_ParFromDeviceB.GlyphImage = null;
            this.velretorButton_ParFromDeviceB.ImageChangeClick = true;
            this.velretorButton_ParFromDeviceB.ImageChecked = false;
            this.velretorButton_ParFromDeviceB.ImageFromTwoBitmap = false;
            this.velretorButton_ParFromDeviceB.ImageMiddle = false;
            this.velretorButton_ParFromDeviceB.ImageNextText = false;
            this.velretorButton_ParFromDeviceB.ImageTransparent = false;
            this.velretorButton_ParFromDeviceB.ImageZoomFit = false;
            this.velretorButton_ParFromDeviceB.Inactiv = false;
            this.velretorButton_ParFromDeviceB.InactivVisible = false;
            this.velretorButton_ParFromDeviceB.Location = new System.Drawing.Point(390, 330);
            this.velretorButton_ParFromDeviceB.Multiline = false;
            this.velretorButton_ParFromDeviceB.Name = "velretorButton_ParFromDeviceB";
            this.velretorButton_ParFromDeviceB.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorButton_ParFromDeviceB.Size = new System.Drawing.Size(89, 29);
            this.velretorButton_ParFromDeviceB.TabIndex = 21;
            this.velretorButton_ParFromDeviceB.Text = "From device";
            this.velretorButton_ParFromDeviceB.VisibleFocus = true;
            // 
            // velretorButton_Compare
            // 
            this.velretorButton_Compare.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorButton_Compare.BorderRounded = true;
            this.velretorButton_Compare.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.velretorButton_Compare.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.velretorButton_Compare.CaptureFocus = true;
            this.velretorButton_Compare.EnableBeepByDown = false;
            this.velretorButton_Compare.EnableStay = false;
            this.velretorButton_Compare.GlyphImage = null;
            this.velretorButton_Compare.ImageChangeClick = true;
            this.velretorButton_Compare.ImageChecked = false;
            this.velretorButton_Compare.ImageFromTwoBitmap = false;
            this.velretorButton_Compare.ImageMiddle = false;
            this.velretorButton_Compare.ImageNextText = false;
            this.velretorButton_Compare.ImageTransparent = false;
            this.velretorButton_Compare.ImageZoomFit = false;
            this.velretorButton_Compare.Inactiv = false;
            this.velretorButton_Compare.InactivVisible = false;
            this.velretorButton_Compare.Location = new System.Drawing.Point(2, 6);
            this.velretorButton_Compare.Multiline = false;
            this.velretorButton_Compare.Name = "velretorButton_Compare";
            this.velretorButton_Compare.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorButton_Compare.Size = new System.Drawing.Size(87, 29);
            this.velretorButton_Compare.TabIndex = 20;
            this.velretorButton_Compare.Text = "Compare";
            this.velretorButton_Compare.VisibleFocus = true;
            // 
            // velretorButton_ParFromDeviceA
            // 
            this.velretorButton_ParFromDeviceA.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.velretorButton_ParFromDeviceA.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorButton_ParFromDeviceA.BorderRounded = true;
            this.velretorButton_ParFromDeviceA.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.velretorButton_ParFromDeviceA.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.velretorButton_ParFromDeviceA.CaptureFocus = true;
            this.velretorButton_ParFromDeviceA.EnableBeepByDown = false;
            this.velretorButton_ParFromDeviceA.EnableStay = false;
            this.velretorButton_ParFromDeviceA.GlyphImage = null;
            this.velretorButton_ParFromDeviceA.ImageChangeClick = true;
            this.velretorButton_ParFromDeviceA.ImageChecked = false;
            this.velretorButton_ParFromDeviceA.ImageFromTwoBitmap = false;
            this.velretorButton_ParFromDeviceA.ImageMiddle = false;
            this.velretorButton_ParFromDeviceA.ImageNextText = false;
            this.velretorButton_ParFromDeviceA.ImageTransparent = false;
            this.velretorButton_ParFromDeviceA.ImageZoomFit = false;
            this.velretorButton_ParFromDeviceA.Inactiv = false;
            this.velretorButton_ParFromDeviceA.InactivVisible = false;
            this.velretorButton_ParFromDeviceA.Location = new System.Drawing.Point(98, 330);
            this.velretorButton_ParFromDeviceA.Multiline = false;
            this.velretorButton_ParFromDeviceA.Name = "velretorButton_ParFromDeviceA";
            this.velretorButton_ParFromDeviceA.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorButton_ParFromDeviceA.Size = new System.Drawing.Size(89, 29);
            this.velretorButton_ParFromDeviceA.TabIndex = 19;
            this.velretorButton_ParFromDeviceA.Text = "From device";
            this.velretorButton_ParFromDeviceA.VisibleFocus = true;
            // 
            // velretorButton_OpenA
            // 
            this.velretorButton_OpenA.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.velretorButton_OpenA.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorButton_OpenA.BorderRounded = true;
            this.velretorButton_OpenA.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.velretorButton_OpenA.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.velretorButton_OpenA.CaptureFocus = true;
            this.velretorButton_OpenA.EnableBeepByDown = false;
            this.velretorButton_OpenA.EnableStay = false;
            this.velretorButton_OpenA.GlyphImage = null;
            this.velretorButton_OpenA.ImageChangeClick = true;
            this.velretorButton_OpenA.ImageChecked = false;
            this.velretorButton_OpenA.ImageFromTwoBitmap = false;
            this.velretorButton_OpenA.ImageMiddle = false;
            this.velretorButton_OpenA.ImageNextText = false;
            this.velretorButton_OpenA.ImageTransparent = false;
            this.velretorButton_OpenA.ImageZoomFit = false;
            this.velretorButton_OpenA.Inactiv = false;
            this.velretorButton_OpenA.InactivVisible = false;
            this.velretorButton_OpenA.Location = new System.Drawing.Point(3, 330);
            this.velretorButton_OpenA.Multiline = false;
            this.velretorButton_OpenA.Name = "velretorButton_OpenA";
            this.velretorButton_OpenA.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorButton_OpenA.Size = new System.Drawing.Size(89, 29);
            this.velretorButton_OpenA.TabIndex = 18;
            this.velretorButton_OpenA.Text = "Open file";
            this.velretorButton_OpenA.VisibleFocus = true;
            // 
            // treeView_A
            // 
            this.treeView_A.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.treeView_A.Location = new System.Drawing.Point(2, 44);
            this.treeView_A.Name = "treeView_A";
            this.treeView_A.Size = new System.Drawing.Size(284, 280);
            this.treeView_A.TabIndex = 17;
            // 
            // treeView_B
            // 
            this.treeView_B.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeView_B.Location = new System.Drawing.Point(292, 44);
            this.treeView_B.Name = "treeView_B";
            this.treeView_B.Size = new System.Drawing.Size(284, 280);
            this.treeView_B.TabIndex = 16;
            // 
            // CompareView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.velretorButton_Settings);
            this.Controls.Add(this.velretorPanel_Settings);
            this.Controls.Add(this.pBar_Upload);
            this.Controls.Add(this.velretorButton_Copy_B_to_A);
            this.Controls.Add(this.velretorButton_Copy_A_to_B);
            this.Controls.Add(this.velretorButton_Export_A);
            this.Controls.Add(this.velretorButton_Export_B);
            this.Controls.Add(this.velretorButton_OpenB);
            this.Controls.Add(this.velretorButton_ParFromDeviceB);
            this.Controls.Add(this.velretorButton_Compare);
            this.Controls.Add(this.velretorButton_ParFromDeviceA);
            this.Controls.Add(this.velretorButton_OpenA);
            this.Controls.Add(this.treeView_A);
            this.Controls.Add(this.treeView_B);
            this.Name = "CompareView";
            this.Size = new System.Drawing.Size(578, 365);
            this.velretorPanel_Settings.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private TelmeDor.VELRETORButton velretorButton_Settings;
        private TelmeDor.VELRETORPanel velretorPanel_Settings;
        private System.Windows.Forms.CheckBox checkBox_ExportS15S16S24;
        private TelmeDor.VELRETORLabel velretorLabel_Settings;
        private System.Windows.Forms.CheckBox checkBox_ExportTwinCATFormat;
        private System.Windows.Forms.CheckBox checkBox_ExportSoEOldFormat;
        private System.Windows.Forms.CheckBox checkBox_ParDiffOnly;
        private System.Windows.Forms.CheckBox checkBox_ValueOnly;
        private System.Windows.Forms.ProgressBar pBar_Upload;
        private TelmeDor.VELRETORButton velretorButton_Copy_B_to_A;
        private TelmeDor.VELRETORButton velretorButton_Copy_A_to_B;
        private TelmeDor.VELRETORButton velretorButton_Export_A;
        private TelmeDor.VELRETORButton velretorButton_Export_B;
        private TelmeDor.VELRETORButton velretorButton_OpenB;
        private TelmeDor.VELRETORButton velretorButton_ParFromDeviceB;
        private TelmeDor.VELRETORButton velretorButton_Compare;
        private TelmeDor.VELRETORButton velretorButton_ParFromDeviceA;
        private TelmeDor.VELRETORButton velretorButton_OpenA;
        private System.Windows.Forms.TreeView treeView_A;
        private System.Windows.Forms.TreeView treeView_B;
    }
}
