namespace JALDERIO.ECAT
{
  partial class DriveTabOld
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.label35 = new System.Windows.Forms.Label();
      this.label36 = new System.Windows.Forms.Label();
      this.label34 = new System.Windows.Forms.Label();
      this.label33 = new System.Windows.Forms.Label();
      this.panel_DrvOffLine = new System.Windows.Forms.Panel();
      this.drv_buttChannel = new TelmeDor.VELRETORButton();
      this.nctB_DrvDown = new TelmeDor.VELRETORButton();
      this.label7 = new System.Windows.Forms.Label();
      this.label6 = new System.Windows.Forms.Label();
      this.label5 = new System.Windows.Forms.Label();
      this.drv_accTxt = new TelmeDor.NumericTextBox();
      this.label14 = new System.Windows.Forms.Label();
      this.nctB_ErrClr = new TelmeDor.VELRETORButton();
      this.nctB_DrvEna = new TelmeDor.VELRETORButton();
      this.nctB_DrvUp = new TelmeDor.VELRETORButton();
      this.label26 = new System.Windows.Forms.Label();
      this.label25 = new System.Windows.Forms.Label();
      this.numericTB_drvSet = new TelmeDor.NumericTextBox();
      this.label30 = new System.Windows.Forms.Label();
      this.label31 = new System.Windows.Forms.Label();
      this.label18 = new System.Windows.Forms.Label();
      this.label19 = new System.Windows.Forms.Label();
      this.label16 = new System.Windows.Forms.Label();
      this.label17 = new System.Windows.Forms.Label();
      this.label15 = new System.Windows.Forms.Label();
      this.label13 = new System.Windows.Forms.Label();
      this.label12 = new System.Windows.Forms.Label();
      this.groupBox_Error = new System.Windows.Forms.GroupBox();
      this.checkBox_error_bit31 = new System.Windows.Forms.CheckBox();
      this.checkBox_error_bit30 = new System.Windows.Forms.CheckBox();
      this.checkBox_error_bit29 = new System.Windows.Forms.CheckBox();
      this.checkBox_error_bit28 = new System.Windows.Forms.CheckBox();
      this.checkBox_error_bit27 = new System.Windows.Forms.CheckBox();
      this.checkBox_error_bit26 = new System.Windows.Forms.CheckBox();
      this.checkBox_error_bit25 = new System.Windows.Forms.CheckBox();
      this.checkBox_error_bit24 = new System.Windows.Forms.CheckBox();
      this.checkBox_error_bit23 = new System.Windows.Forms.CheckBox();
      this.checkBox_error_bit12 = new System.Windows.Forms.CheckBox();
      this.checkBox_error_bit8 = new System.Windows.Forms.CheckBox();
      this.checkBox_error_bit7 = new System.Windows.Forms.CheckBox();
      this.checkBox_error_bit21 = new System.Windows.Forms.CheckBox();
      this.checkBox_error_bit20 = new System.Windows.Forms.CheckBox();
      this.checkBox_error_bit19 = new System.Windows.Forms.CheckBox();
      this.checkBox_error_bit17 = new System.Windows.Forms.CheckBox();
      this.checkBox_error_bit16 = new System.Windows.Forms.CheckBox();
      this.checkBox_error_bit15 = new System.Windows.Forms.CheckBox();
      this.checkBox_error_bit6 = new System.Windows.Forms.CheckBox();
      this.checkBox_error_bit5 = new System.Windows.Forms.CheckBox();
      this.checkBox_error_bit4 = new System.Windows.Forms.CheckBox();
      this.checkBox_error_bit3 = new System.Windows.Forms.CheckBox();
      this.checkBox_error_bit2 = new System.Windows.Forms.CheckBox();
      this.checkBox_error_bit1 = new System.Windows.Forms.CheckBox();
      this.checkBox_error_bit0 = new System.Windows.Forms.CheckBox();
      this.groupBox_Status = new System.Windows.Forms.GroupBox();
      this.checkBox_status_bit26 = new System.Windows.Forms.CheckBox();
      this.checkBox_status_bit25 = new System.Windows.Forms.CheckBox();
      this.label_ActiveParameterTable = new System.Windows.Forms.Label();
      this.checkBox_status_bit24 = new System.Windows.Forms.CheckBox();
      this.checkBox_status_bit21 = new System.Windows.Forms.CheckBox();
      this.checkBox_status_bit20 = new System.Windows.Forms.CheckBox();
      this.checkBox_status_bit19 = new System.Windows.Forms.CheckBox();
      this.checkBox_status_bit18 = new System.Windows.Forms.CheckBox();
      this.checkBox_status_bit17 = new System.Windows.Forms.CheckBox();
      this.checkBox_status_bit16 = new System.Windows.Forms.CheckBox();
      this.checkBox_status_bit15 = new System.Windows.Forms.CheckBox();
      this.checkBox_status_bit14 = new System.Windows.Forms.CheckBox();
      this.checkBox_status_bit13 = new System.Windows.Forms.CheckBox();
      this.textBox_ActiveParameterTable = new System.Windows.Forms.TextBox();
      this.checkBox_status_bit12 = new System.Windows.Forms.CheckBox();
      this.checkBox_status_bit11 = new System.Windows.Forms.CheckBox();
      this.checkBox_status_bit10 = new System.Windows.Forms.CheckBox();
      this.checkBox_status_bit7 = new System.Windows.Forms.CheckBox();
      this.checkBox_status_bit6 = new System.Windows.Forms.CheckBox();
      this.checkBox_status_bit5 = new System.Windows.Forms.CheckBox();
      this.checkBox_status_bit4 = new System.Windows.Forms.CheckBox();
      this.checkBox_status_bit3 = new System.Windows.Forms.CheckBox();
      this.checkBox_status_bit2 = new System.Windows.Forms.CheckBox();
      this.checkBox_status_bit1 = new System.Windows.Forms.CheckBox();
      this.checkBox_status_bit0 = new System.Windows.Forms.CheckBox();
      this.panel_ExtraDataSelection = new System.Windows.Forms.Panel();
      this.splitContainerExtraData = new System.Windows.Forms.SplitContainer();
      this.listBox_ExtraDataList = new System.Windows.Forms.ListBox();
      this.textBox_ExtraDataDescription = new System.Windows.Forms.TextBox();
      this.button_ExtraDataOK = new System.Windows.Forms.Button();
      this.label_ExtraDataSelection = new System.Windows.Forms.Label();
      this.button_CloseExtraData = new System.Windows.Forms.Button();
      this.checkBox_AdvancedExtraData = new System.Windows.Forms.CheckBox();
      this.panel_DriveSettings = new System.Windows.Forms.Panel();
      this.groupBox_DriveType = new System.Windows.Forms.GroupBox();
      this.radioButton_Synchronous = new System.Windows.Forms.RadioButton();
      this.radioButton_Asynchronous = new System.Windows.Forms.RadioButton();
      this.radioButton_Inverter = new System.Windows.Forms.RadioButton();
      this.button_CloseDriveSettings = new System.Windows.Forms.Button();
      this.button_DriveSettingsOK = new System.Windows.Forms.Button();
      this.label_DriveSettings = new System.Windows.Forms.Label();
      this.nctButton_ShowErrorStatus = new TelmeDor.VELRETORButton();
      this.drv_CurStatBar = new TelmeDor.dB_DisplayCtrl();
      this.drv_textExtData4 = new TelmeDor.NumericTextBox();
      this.drv_textExtData3 = new TelmeDor.NumericTextBox();
      this.drv_TextExtData2 = new TelmeDor.NumericTextBox();
      this.drv_textExtData1 = new TelmeDor.NumericTextBox();
      this.drv_textPower = new TelmeDor.NumericTextBox();
      this.drv_textVoltage = new TelmeDor.NumericTextBox();
      this.drv_textTemper = new TelmeDor.NumericTextBox();
      this.drv_textCurrent = new TelmeDor.NumericTextBox();
      this.drv_textSpeed = new TelmeDor.NumericTextBox();
      this.nctButton_SelectExtraData = new TelmeDor.VELRETORButton();
      this.nctButton_DriveSettings = new TelmeDor.VELRETORButton();
      this.checkBox_error_bit14 = new System.Windows.Forms.CheckBox();
      this.panel_DrvOffLine.SuspendLayout();
      this.groupBox_Error.SuspendLayout();
      this.groupBox_Status.SuspendLayout();
      this.panel_ExtraDataSelection.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainerExtraData)).BeginInit();
      this.splitContainerExtraData.Panel1.SuspendLayout();
      this.splitContainerExtraData.Panel2.SuspendLayout();
      this.splitContainerExtraData.SuspendLayout();
      this.panel_DriveSettings.SuspendLayout();
      this.groupBox_DriveType.SuspendLayout();
      this.SuspendLayout();
      // 
      // label35
      // 
      this.label35.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.label35.Location = new System.Drawing.Point(226, 126);
      this.label35.Name = "label35";
      this.label35.Size = new System.Drawing.Size(67, 20);
      this.label35.TabIndex = 128;
      this.label35.Text = "Ext Data4";
      // 
      // label36
      // 
      this.label36.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.label36.Location = new System.Drawing.Point(226, 101);
      this.label36.Name = "label36";
      this.label36.Size = new System.Drawing.Size(67, 20);
      this.label36.TabIndex = 129;
      this.label36.Text = "Ext Data3";
      // 
      // label34
      // 
      this.label34.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.label34.Location = new System.Drawing.Point(226, 76);
      this.label34.Name = "label34";
      this.label34.Size = new System.Drawing.Size(67, 20);
      this.label34.TabIndex = 130;
      this.label34.Text = "Ext Data2";
      // 
      // label33
      // 
      this.label33.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.label33.Location = new System.Drawing.Point(226, 50);
      this.label33.Name = "label33";
      this.label33.Size = new System.Drawing.Size(67, 20);
      this.label33.TabIndex = 131;
      this.label33.Text = "Ext Data1";
      // 
      // panel_DrvOffLine
      // 
      this.panel_DrvOffLine.Controls.Add(this.drv_buttChannel);
      this.panel_DrvOffLine.Controls.Add(this.nctB_DrvDown);
      this.panel_DrvOffLine.Controls.Add(this.label7);
      this.panel_DrvOffLine.Controls.Add(this.label6);
      this.panel_DrvOffLine.Controls.Add(this.label5);
      this.panel_DrvOffLine.Controls.Add(this.drv_accTxt);
      this.panel_DrvOffLine.Controls.Add(this.label14);
      this.panel_DrvOffLine.Controls.Add(this.nctB_ErrClr);
      this.panel_DrvOffLine.Controls.Add(this.nctB_DrvEna);
      this.panel_DrvOffLine.Controls.Add(this.nctB_DrvUp);
      this.panel_DrvOffLine.Controls.Add(this.label26);
      this.panel_DrvOffLine.Controls.Add(this.label25);
      this.panel_DrvOffLine.Controls.Add(this.numericTB_drvSet);
      this.panel_DrvOffLine.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.panel_DrvOffLine.Enabled = false;
      this.panel_DrvOffLine.Location = new System.Drawing.Point(0, 471);
      this.panel_DrvOffLine.Name = "panel_DrvOffLine";
      this.panel_DrvOffLine.Size = new System.Drawing.Size(1182, 123);
      this.panel_DrvOffLine.TabIndex = 133;
      // 
      // drv_buttChannel
      // 
      this.drv_buttChannel.BorderColor = System.Drawing.SystemColors.GrayText;
      this.drv_buttChannel.BorderRounded = true;
      this.drv_buttChannel.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
      this.drv_buttChannel.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
      this.drv_buttChannel.CaptureFocus = true;
      this.drv_buttChannel.EnableBeepByDown = false;
      this.drv_buttChannel.EnableStay = false;
      this.drv_buttChannel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.drv_buttChannel.GlyphImage = null;
      this.drv_buttChannel.ImageChangeClick = true;
      this.drv_buttChannel.ImageChecked = false;
      this.drv_buttChannel.ImageFromTwoBitmap = false;
      this.drv_buttChannel.ImageMiddle = false;
      this.drv_buttChannel.ImageNextText = false;
      this.drv_buttChannel.ImageTransparent = false;
      this.drv_buttChannel.ImageZoomFit = false;
      this.drv_buttChannel.Inactiv = false;
      this.drv_buttChannel.InactivVisible = false;
      this.drv_buttChannel.Location = new System.Drawing.Point(403, 22);
      this.drv_buttChannel.Multiline = false;
      this.drv_buttChannel.Name = "drv_buttChannel";
      this.drv_buttChannel.SelectedColor = System.Drawing.SystemColors.Highlight;
      this.drv_buttChannel.Size = new System.Drawing.Size(47, 87);
      this.drv_buttChannel.TabIndex = 73;
      this.drv_buttChannel.Text = "Ch.";
      this.drv_buttChannel.VisibleFocus = true;
      // 
      // nctB_DrvDown
      // 
      this.nctB_DrvDown.BorderColor = System.Drawing.SystemColors.GrayText;
      this.nctB_DrvDown.BorderRounded = true;
      this.nctB_DrvDown.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
      this.nctB_DrvDown.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
      this.nctB_DrvDown.CaptureFocus = true;
      this.nctB_DrvDown.EnableBeepByDown = false;
      this.nctB_DrvDown.EnableStay = false;
      this.nctB_DrvDown.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold);
      this.nctB_DrvDown.GlyphImage = null;
      this.nctB_DrvDown.ImageChangeClick = true;
      this.nctB_DrvDown.ImageChecked = false;
      this.nctB_DrvDown.ImageFromTwoBitmap = false;
      this.nctB_DrvDown.ImageMiddle = false;
      this.nctB_DrvDown.ImageNextText = false;
      this.nctB_DrvDown.ImageTransparent = false;
      this.nctB_DrvDown.ImageZoomFit = false;
      this.nctB_DrvDown.Inactiv = false;
      this.nctB_DrvDown.InactivVisible = false;
      this.nctB_DrvDown.Location = new System.Drawing.Point(346, 73);
      this.nctB_DrvDown.Multiline = false;
      this.nctB_DrvDown.Name = "nctB_DrvDown";
      this.nctB_DrvDown.SelectedColor = System.Drawing.SystemColors.Highlight;
      this.nctB_DrvDown.Size = new System.Drawing.Size(37, 37);
      this.nctB_DrvDown.TabIndex = 4;
      this.nctB_DrvDown.Text = "-";
      this.nctB_DrvDown.VisibleFocus = true;
      this.nctB_DrvDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.nctB_DrvDown_MouseDown);
      this.nctB_DrvDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.nctB_DrvDown_MouseUp);
      // 
      // label7
      // 
      this.label7.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.label7.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.label7.Location = new System.Drawing.Point(321, 76);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(91, 43);
      this.label7.TabIndex = 168;
      this.label7.Text = "2";
      // 
      // label6
      // 
      this.label6.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.label6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.label6.Location = new System.Drawing.Point(306, 76);
      this.label6.Margin = new System.Windows.Forms.Padding(0);
      this.label6.Name = "label6";
      this.label6.Padding = new System.Windows.Forms.Padding(0, 1, 1, 1);
      this.label6.Size = new System.Drawing.Size(57, 35);
      this.label6.TabIndex = 167;
      this.label6.Text = "s";
      // 
      // label5
      // 
      this.label5.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.label5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.label5.Location = new System.Drawing.Point(258, 77);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(91, 43);
      this.label5.TabIndex = 166;
      this.label5.Text = "mm/";
      // 
      // drv_accTxt
      // 
      this.drv_accTxt.AllEnabled = true;
      this.drv_accTxt.AutoBackColor = false;
      this.drv_accTxt.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.drv_accTxt.LimitValEnable = false;
      this.drv_accTxt.Location = new System.Drawing.Point(163, 76);
      this.drv_accTxt.MaxVal = 0D;
      this.drv_accTxt.MinVal = 0D;
      this.drv_accTxt.Name = "drv_accTxt";
      this.drv_accTxt.Size = new System.Drawing.Size(87, 29);
      this.drv_accTxt.TabIndex = 69;
      this.drv_accTxt.Text = "1000000";
      this.drv_accTxt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.drv_accTxt.ToleranceInput = false;
      this.drv_accTxt.VisibleDecimal = true;
      this.drv_accTxt.VisibleHashMark = false;
      this.drv_accTxt.VisibleIncrement = false;
      this.drv_accTxt.VisibleNegative = true;
      // 
      // label14
      // 
      this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.label14.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.label14.Location = new System.Drawing.Point(108, 81);
      this.label14.Name = "label14";
      this.label14.Size = new System.Drawing.Size(51, 27);
      this.label14.TabIndex = 70;
      this.label14.Text = "Acc.";
      // 
      // nctB_ErrClr
      // 
      this.nctB_ErrClr.BorderColor = System.Drawing.SystemColors.GrayText;
      this.nctB_ErrClr.BorderRounded = true;
      this.nctB_ErrClr.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
      this.nctB_ErrClr.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
      this.nctB_ErrClr.CaptureFocus = true;
      this.nctB_ErrClr.EnableBeepByDown = false;
      this.nctB_ErrClr.EnableStay = false;
      this.nctB_ErrClr.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
      this.nctB_ErrClr.GlyphImage = null;
      this.nctB_ErrClr.ImageChangeClick = true;
      this.nctB_ErrClr.ImageChecked = false;
      this.nctB_ErrClr.ImageFromTwoBitmap = false;
      this.nctB_ErrClr.ImageMiddle = false;
      this.nctB_ErrClr.ImageNextText = false;
      this.nctB_ErrClr.ImageTransparent = false;
      this.nctB_ErrClr.ImageZoomFit = false;
      this.nctB_ErrClr.Inactiv = false;
      this.nctB_ErrClr.InactivVisible = false;
      this.nctB_ErrClr.Location = new System.Drawing.Point(6, 72);
      this.nctB_ErrClr.Multiline = false;
      this.nctB_ErrClr.Name = "nctB_ErrClr";
      this.nctB_ErrClr.SelectedColor = System.Drawing.SystemColors.Highlight;
      this.nctB_ErrClr.Size = new System.Drawing.Size(93, 35);
      this.nctB_ErrClr.TabIndex = 6;
      this.nctB_ErrClr.Text = "Error CLR";
      this.nctB_ErrClr.VisibleFocus = true;
      this.nctB_ErrClr.Click += new System.EventHandler(this.nctB_ErrClr_Click);
      this.nctB_ErrClr.MouseDown += new System.Windows.Forms.MouseEventHandler(this.nctB_ErrClr_MouseDown);
      this.nctB_ErrClr.MouseUp += new System.Windows.Forms.MouseEventHandler(this.nctB_ErrClr_MouseUp);
      // 
      // nctB_DrvEna
      // 
      this.nctB_DrvEna.BorderColor = System.Drawing.SystemColors.GrayText;
      this.nctB_DrvEna.BorderRounded = true;
      this.nctB_DrvEna.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
      this.nctB_DrvEna.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
      this.nctB_DrvEna.CaptureFocus = true;
      this.nctB_DrvEna.EnableBeepByDown = false;
      this.nctB_DrvEna.EnableStay = false;
      this.nctB_DrvEna.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
      this.nctB_DrvEna.GlyphImage = null;
      this.nctB_DrvEna.ImageChangeClick = true;
      this.nctB_DrvEna.ImageChecked = false;
      this.nctB_DrvEna.ImageFromTwoBitmap = false;
      this.nctB_DrvEna.ImageMiddle = false;
      this.nctB_DrvEna.ImageNextText = false;
      this.nctB_DrvEna.ImageTransparent = false;
      this.nctB_DrvEna.ImageZoomFit = false;
      this.nctB_DrvEna.Inactiv = false;
      this.nctB_DrvEna.InactivVisible = false;
      this.nctB_DrvEna.Location = new System.Drawing.Point(6, 24);
      this.nctB_DrvEna.Multiline = false;
      this.nctB_DrvEna.Name = "nctB_DrvEna";
      this.nctB_DrvEna.SelectedColor = System.Drawing.SystemColors.Highlight;
      this.nctB_DrvEna.Size = new System.Drawing.Size(93, 35);
      this.nctB_DrvEna.TabIndex = 5;
      this.nctB_DrvEna.Text = "Enable";
      this.nctB_DrvEna.VisibleFocus = true;
      this.nctB_DrvEna.Click += new System.EventHandler(this.nctB_DrvEna_Click);
      // 
      // nctB_DrvUp
      // 
      this.nctB_DrvUp.BorderColor = System.Drawing.SystemColors.GrayText;
      this.nctB_DrvUp.BorderRounded = true;
      this.nctB_DrvUp.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
      this.nctB_DrvUp.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
      this.nctB_DrvUp.CaptureFocus = true;
      this.nctB_DrvUp.EnableBeepByDown = false;
      this.nctB_DrvUp.EnableStay = false;
      this.nctB_DrvUp.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.nctB_DrvUp.GlyphImage = null;
      this.nctB_DrvUp.ImageChangeClick = true;
      this.nctB_DrvUp.ImageChecked = false;
      this.nctB_DrvUp.ImageFromTwoBitmap = false;
      this.nctB_DrvUp.ImageMiddle = false;
      this.nctB_DrvUp.ImageNextText = false;
      this.nctB_DrvUp.ImageTransparent = false;
      this.nctB_DrvUp.ImageZoomFit = false;
      this.nctB_DrvUp.Inactiv = false;
      this.nctB_DrvUp.InactivVisible = false;
      this.nctB_DrvUp.Location = new System.Drawing.Point(346, 24);
      this.nctB_DrvUp.Multiline = false;
      this.nctB_DrvUp.Name = "nctB_DrvUp";
      this.nctB_DrvUp.SelectedColor = System.Drawing.SystemColors.Highlight;
      this.nctB_DrvUp.Size = new System.Drawing.Size(37, 37);
      this.nctB_DrvUp.TabIndex = 3;
      this.nctB_DrvUp.Text = "+";
      this.nctB_DrvUp.VisibleFocus = true;
      this.nctB_DrvUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.nctB_DrvUp_MouseDown);
      this.nctB_DrvUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.nctB_DrvUp_MouseUp);
      // 
      // label26
      // 
      this.label26.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.label26.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.label26.Location = new System.Drawing.Point(279, 30);
      this.label26.Name = "label26";
      this.label26.Size = new System.Drawing.Size(32, 40);
      this.label26.TabIndex = 71;
      this.label26.Text = "%";
      // 
      // label25
      // 
      this.label25.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.label25.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.label25.Location = new System.Drawing.Point(108, 32);
      this.label25.Name = "label25";
      this.label25.Size = new System.Drawing.Size(51, 31);
      this.label25.TabIndex = 72;
      this.label25.Text = "Ref.";
      // 
      // numericTB_drvSet
      // 
      this.numericTB_drvSet.AllEnabled = false;
      this.numericTB_drvSet.AutoBackColor = false;
      this.numericTB_drvSet.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.numericTB_drvSet.LimitValEnable = false;
      this.numericTB_drvSet.Location = new System.Drawing.Point(163, 28);
      this.numericTB_drvSet.MaxVal = 0D;
      this.numericTB_drvSet.MinVal = 0D;
      this.numericTB_drvSet.Name = "numericTB_drvSet";
      this.numericTB_drvSet.Size = new System.Drawing.Size(87, 30);
      this.numericTB_drvSet.TabIndex = 0;
      this.numericTB_drvSet.Text = "0";
      this.numericTB_drvSet.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.numericTB_drvSet.ToleranceInput = false;
      this.numericTB_drvSet.VisibleDecimal = true;
      this.numericTB_drvSet.VisibleHashMark = false;
      this.numericTB_drvSet.VisibleIncrement = false;
      this.numericTB_drvSet.VisibleNegative = true;
      this.numericTB_drvSet.Validating += new System.ComponentModel.CancelEventHandler(this.numericTB_drvSet_Validating);
      // 
      // label30
      // 
      this.label30.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.label30.Location = new System.Drawing.Point(5, 125);
      this.label30.Name = "label30";
      this.label30.Size = new System.Drawing.Size(127, 20);
      this.label30.TabIndex = 134;
      this.label30.Text = "Motor Power";
      // 
      // label31
      // 
      this.label31.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.label31.Location = new System.Drawing.Point(186, 128);
      this.label31.Name = "label31";
      this.label31.Size = new System.Drawing.Size(36, 20);
      this.label31.TabIndex = 135;
      this.label31.Text = "kW";
      // 
      // label18
      // 
      this.label18.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.label18.Location = new System.Drawing.Point(5, 100);
      this.label18.Name = "label18";
      this.label18.Size = new System.Drawing.Size(127, 20);
      this.label18.TabIndex = 136;
      this.label18.Text = "Supply Voltage";
      // 
      // label19
      // 
      this.label19.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.label19.Location = new System.Drawing.Point(186, 104);
      this.label19.Name = "label19";
      this.label19.Size = new System.Drawing.Size(36, 20);
      this.label19.TabIndex = 137;
      this.label19.Text = "V";
      // 
      // label16
      // 
      this.label16.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.label16.Location = new System.Drawing.Point(5, 74);
      this.label16.Name = "label16";
      this.label16.Size = new System.Drawing.Size(127, 20);
      this.label16.TabIndex = 138;
      this.label16.Text = "Motor Temperature";
      // 
      // label17
      // 
      this.label17.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.label17.Location = new System.Drawing.Point(184, 79);
      this.label17.Name = "label17";
      this.label17.Size = new System.Drawing.Size(36, 20);
      this.label17.TabIndex = 139;
      this.label17.Text = "°C";
      // 
      // label15
      // 
      this.label15.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.label15.Location = new System.Drawing.Point(347, 18);
      this.label15.Name = "label15";
      this.label15.Size = new System.Drawing.Size(16, 20);
      this.label15.TabIndex = 140;
      this.label15.Text = "A";
      // 
      // label13
      // 
      this.label13.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.label13.Location = new System.Drawing.Point(5, 47);
      this.label13.Name = "label13";
      this.label13.Size = new System.Drawing.Size(127, 20);
      this.label13.TabIndex = 141;
      this.label13.Text = "Motor Speed";
      // 
      // label12
      // 
      this.label12.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.label12.Location = new System.Drawing.Point(184, 53);
      this.label12.Name = "label12";
      this.label12.Size = new System.Drawing.Size(36, 20);
      this.label12.TabIndex = 142;
      this.label12.Text = "RPM";
      // 
      // groupBox_Error
      // 
      this.groupBox_Error.Controls.Add(this.checkBox_error_bit14);
      this.groupBox_Error.Controls.Add(this.checkBox_error_bit31);
      this.groupBox_Error.Controls.Add(this.checkBox_error_bit30);
      this.groupBox_Error.Controls.Add(this.checkBox_error_bit29);
      this.groupBox_Error.Controls.Add(this.checkBox_error_bit28);
      this.groupBox_Error.Controls.Add(this.checkBox_error_bit27);
      this.groupBox_Error.Controls.Add(this.checkBox_error_bit26);
      this.groupBox_Error.Controls.Add(this.checkBox_error_bit25);
      this.groupBox_Error.Controls.Add(this.checkBox_error_bit24);
      this.groupBox_Error.Controls.Add(this.checkBox_error_bit23);
      this.groupBox_Error.Controls.Add(this.checkBox_error_bit12);
      this.groupBox_Error.Controls.Add(this.checkBox_error_bit8);
      this.groupBox_Error.Controls.Add(this.checkBox_error_bit7);
      this.groupBox_Error.Controls.Add(this.checkBox_error_bit21);
      this.groupBox_Error.Controls.Add(this.checkBox_error_bit20);
      this.groupBox_Error.Controls.Add(this.checkBox_error_bit19);
      this.groupBox_Error.Controls.Add(this.checkBox_error_bit17);
      this.groupBox_Error.Controls.Add(this.checkBox_error_bit16);
      this.groupBox_Error.Controls.Add(this.checkBox_error_bit15);
      this.groupBox_Error.Controls.Add(this.checkBox_error_bit6);
      this.groupBox_Error.Controls.Add(this.checkBox_error_bit5);
      this.groupBox_Error.Controls.Add(this.checkBox_error_bit4);
      this.groupBox_Error.Controls.Add(this.checkBox_error_bit3);
      this.groupBox_Error.Controls.Add(this.checkBox_error_bit2);
      this.groupBox_Error.Controls.Add(this.checkBox_error_bit1);
      this.groupBox_Error.Controls.Add(this.checkBox_error_bit0);
      this.groupBox_Error.Location = new System.Drawing.Point(7, 195);
      this.groupBox_Error.Name = "groupBox_Error";
      this.groupBox_Error.Size = new System.Drawing.Size(300, 240);
      this.groupBox_Error.TabIndex = 149;
      this.groupBox_Error.TabStop = false;
      this.groupBox_Error.Text = "Error";
      // 
      // checkBox_error_bit31
      // 
      this.checkBox_error_bit31.AutoSize = true;
      this.checkBox_error_bit31.Location = new System.Drawing.Point(152, 212);
      this.checkBox_error_bit31.Name = "checkBox_error_bit31";
      this.checkBox_error_bit31.Size = new System.Drawing.Size(133, 17);
      this.checkBox_error_bit31.TabIndex = 24;
      this.checkBox_error_bit31.Text = "Transistor Enable Error";
      this.checkBox_error_bit31.UseVisualStyleBackColor = true;
      // 
      // checkBox_error_bit30
      // 
      this.checkBox_error_bit30.AutoSize = true;
      this.checkBox_error_bit30.Location = new System.Drawing.Point(152, 196);
      this.checkBox_error_bit30.Name = "checkBox_error_bit30";
      this.checkBox_error_bit30.Size = new System.Drawing.Size(133, 17);
      this.checkBox_error_bit30.TabIndex = 23;
      this.checkBox_error_bit30.Text = "Drive Overtemperature";
      this.checkBox_error_bit30.UseVisualStyleBackColor = true;
      // 
      // checkBox_error_bit29
      // 
      this.checkBox_error_bit29.AutoSize = true;
      this.checkBox_error_bit29.Location = new System.Drawing.Point(152, 180);
      this.checkBox_error_bit29.Name = "checkBox_error_bit29";
      this.checkBox_error_bit29.Size = new System.Drawing.Size(91, 17);
      this.checkBox_error_bit29.TabIndex = 22;
      this.checkBox_error_bit29.Text = "Phase B Error";
      this.checkBox_error_bit29.UseVisualStyleBackColor = true;
      // 
      // checkBox_error_bit28
      // 
      this.checkBox_error_bit28.AutoSize = true;
      this.checkBox_error_bit28.Location = new System.Drawing.Point(152, 164);
      this.checkBox_error_bit28.Name = "checkBox_error_bit28";
      this.checkBox_error_bit28.Size = new System.Drawing.Size(91, 17);
      this.checkBox_error_bit28.TabIndex = 21;
      this.checkBox_error_bit28.Text = "Phase A Error";
      this.checkBox_error_bit28.UseVisualStyleBackColor = true;
      // 
      // checkBox_error_bit27
      // 
      this.checkBox_error_bit27.AutoSize = true;
      this.checkBox_error_bit27.Location = new System.Drawing.Point(152, 148);
      this.checkBox_error_bit27.Name = "checkBox_error_bit27";
      this.checkBox_error_bit27.Size = new System.Drawing.Size(127, 17);
      this.checkBox_error_bit27.TabIndex = 20;
      this.checkBox_error_bit27.Text = "Encoder Battery Error";
      this.checkBox_error_bit27.UseVisualStyleBackColor = true;
      // 
      // checkBox_error_bit26
      // 
      this.checkBox_error_bit26.AutoSize = true;
      this.checkBox_error_bit26.Location = new System.Drawing.Point(152, 132);
      this.checkBox_error_bit26.Name = "checkBox_error_bit26";
      this.checkBox_error_bit26.Size = new System.Drawing.Size(84, 17);
      this.checkBox_error_bit26.TabIndex = 19;
      this.checkBox_error_bit26.Text = "Enable Error";
      this.checkBox_error_bit26.UseVisualStyleBackColor = true;
      // 
      // checkBox_error_bit25
      // 
      this.checkBox_error_bit25.AutoSize = true;
      this.checkBox_error_bit25.Location = new System.Drawing.Point(152, 116);
      this.checkBox_error_bit25.Name = "checkBox_error_bit25";
      this.checkBox_error_bit25.Size = new System.Drawing.Size(141, 17);
      this.checkBox_error_bit25.TabIndex = 18;
      this.checkBox_error_bit25.Text = "ECAT Disable Mode Err.";
      this.checkBox_error_bit25.UseVisualStyleBackColor = true;
      // 
      // checkBox_error_bit24
      // 
      this.checkBox_error_bit24.AutoSize = true;
      this.checkBox_error_bit24.Location = new System.Drawing.Point(152, 100);
      this.checkBox_error_bit24.Name = "checkBox_error_bit24";
      this.checkBox_error_bit24.Size = new System.Drawing.Size(137, 17);
      this.checkBox_error_bit24.TabIndex = 17;
      this.checkBox_error_bit24.Text = "Current Difference Error";
      this.checkBox_error_bit24.UseVisualStyleBackColor = true;
      // 
      // checkBox_error_bit23
      // 
      this.checkBox_error_bit23.AutoSize = true;
      this.checkBox_error_bit23.Location = new System.Drawing.Point(152, 84);
      this.checkBox_error_bit23.Name = "checkBox_error_bit23";
      this.checkBox_error_bit23.Size = new System.Drawing.Size(105, 17);
      this.checkBox_error_bit23.TabIndex = 16;
      this.checkBox_error_bit23.Text = "OverSpeed Error";
      this.checkBox_error_bit23.UseVisualStyleBackColor = true;
      // 
      // checkBox_error_bit12
      // 
      this.checkBox_error_bit12.AutoSize = true;
      this.checkBox_error_bit12.Location = new System.Drawing.Point(7, 164);
      this.checkBox_error_bit12.Name = "checkBox_error_bit12";
      this.checkBox_error_bit12.Size = new System.Drawing.Size(122, 17);
      this.checkBox_error_bit12.TabIndex = 15;
      this.checkBox_error_bit12.Text = "Encoder Low Temp.";
      this.checkBox_error_bit12.UseVisualStyleBackColor = true;
      // 
      // checkBox_error_bit8
      // 
      this.checkBox_error_bit8.AutoSize = true;
      this.checkBox_error_bit8.Location = new System.Drawing.Point(7, 148);
      this.checkBox_error_bit8.Name = "checkBox_error_bit8";
      this.checkBox_error_bit8.Size = new System.Drawing.Size(78, 17);
      this.checkBox_error_bit8.TabIndex = 14;
      this.checkBox_error_bit8.Text = "HALL Error";
      this.checkBox_error_bit8.UseVisualStyleBackColor = true;
      // 
      // checkBox_error_bit7
      // 
      this.checkBox_error_bit7.AutoSize = true;
      this.checkBox_error_bit7.Location = new System.Drawing.Point(7, 132);
      this.checkBox_error_bit7.Name = "checkBox_error_bit7";
      this.checkBox_error_bit7.Size = new System.Drawing.Size(116, 17);
      this.checkBox_error_bit7.TabIndex = 13;
      this.checkBox_error_bit7.Text = "Current Offset Error";
      this.checkBox_error_bit7.UseVisualStyleBackColor = true;
      // 
      // checkBox_error_bit21
      // 
      this.checkBox_error_bit21.AutoSize = true;
      this.checkBox_error_bit21.Location = new System.Drawing.Point(152, 68);
      this.checkBox_error_bit21.Name = "checkBox_error_bit21";
      this.checkBox_error_bit21.Size = new System.Drawing.Size(137, 17);
      this.checkBox_error_bit21.TabIndex = 12;
      this.checkBox_error_bit21.Text = "Serial Flash Access Err.";
      this.checkBox_error_bit21.UseVisualStyleBackColor = true;
      // 
      // checkBox_error_bit20
      // 
      this.checkBox_error_bit20.AutoSize = true;
      this.checkBox_error_bit20.Location = new System.Drawing.Point(152, 52);
      this.checkBox_error_bit20.Name = "checkBox_error_bit20";
      this.checkBox_error_bit20.Size = new System.Drawing.Size(124, 17);
      this.checkBox_error_bit20.TabIndex = 11;
      this.checkBox_error_bit20.Text = "Motor Overload (I2T)";
      this.checkBox_error_bit20.UseVisualStyleBackColor = true;
      // 
      // checkBox_error_bit19
      // 
      this.checkBox_error_bit19.AutoSize = true;
      this.checkBox_error_bit19.Location = new System.Drawing.Point(152, 36);
      this.checkBox_error_bit19.Name = "checkBox_error_bit19";
      this.checkBox_error_bit19.Size = new System.Drawing.Size(81, 17);
      this.checkBox_error_bit19.TabIndex = 10;
      this.checkBox_error_bit19.Text = "Follow Error";
      this.checkBox_error_bit19.UseVisualStyleBackColor = true;
      // 
      // checkBox_error_bit17
      // 
      this.checkBox_error_bit17.AutoSize = true;
      this.checkBox_error_bit17.Location = new System.Drawing.Point(152, 20);
      this.checkBox_error_bit17.Name = "checkBox_error_bit17";
      this.checkBox_error_bit17.Size = new System.Drawing.Size(122, 17);
      this.checkBox_error_bit17.TabIndex = 9;
      this.checkBox_error_bit17.Text = "ParTable Checksum";
      this.checkBox_error_bit17.UseVisualStyleBackColor = true;
      // 
      // checkBox_error_bit16
      // 
      this.checkBox_error_bit16.AutoSize = true;
      this.checkBox_error_bit16.Location = new System.Drawing.Point(7, 212);
      this.checkBox_error_bit16.Name = "checkBox_error_bit16";
      this.checkBox_error_bit16.Size = new System.Drawing.Size(91, 17);
      this.checkBox_error_bit16.TabIndex = 8;
      this.checkBox_error_bit16.Text = "PDPINT Error";
      this.checkBox_error_bit16.UseVisualStyleBackColor = true;
      // 
      // checkBox_error_bit15
      // 
      this.checkBox_error_bit15.AutoSize = true;
      this.checkBox_error_bit15.Location = new System.Drawing.Point(7, 196);
      this.checkBox_error_bit15.Name = "checkBox_error_bit15";
      this.checkBox_error_bit15.Size = new System.Drawing.Size(125, 17);
      this.checkBox_error_bit15.TabIndex = 7;
      this.checkBox_error_bit15.Text = "ECAT RunTime Error";
      this.checkBox_error_bit15.UseVisualStyleBackColor = true;
      // 
      // checkBox_error_bit6
      // 
      this.checkBox_error_bit6.AutoSize = true;
      this.checkBox_error_bit6.Location = new System.Drawing.Point(7, 116);
      this.checkBox_error_bit6.Name = "checkBox_error_bit6";
      this.checkBox_error_bit6.Size = new System.Drawing.Size(85, 17);
      this.checkBox_error_bit6.TabIndex = 6;
      this.checkBox_error_bit6.Text = "Current Error";
      this.checkBox_error_bit6.UseVisualStyleBackColor = true;
      // 
      // checkBox_error_bit5
      // 
      this.checkBox_error_bit5.AutoSize = true;
      this.checkBox_error_bit5.Location = new System.Drawing.Point(7, 100);
      this.checkBox_error_bit5.Name = "checkBox_error_bit5";
      this.checkBox_error_bit5.Size = new System.Drawing.Size(108, 17);
      this.checkBox_error_bit5.TabIndex = 5;
      this.checkBox_error_bit5.Text = "Bus Voltage Error";
      this.checkBox_error_bit5.UseVisualStyleBackColor = true;
      // 
      // checkBox_error_bit4
      // 
      this.checkBox_error_bit4.AutoSize = true;
      this.checkBox_error_bit4.Location = new System.Drawing.Point(7, 84);
      this.checkBox_error_bit4.Name = "checkBox_error_bit4";
      this.checkBox_error_bit4.Size = new System.Drawing.Size(96, 17);
      this.checkBox_error_bit4.TabIndex = 4;
      this.checkBox_error_bit4.Text = "Zero Imp. Error";
      this.checkBox_error_bit4.UseVisualStyleBackColor = true;
      // 
      // checkBox_error_bit3
      // 
      this.checkBox_error_bit3.AutoSize = true;
      this.checkBox_error_bit3.Location = new System.Drawing.Point(7, 68);
      this.checkBox_error_bit3.Name = "checkBox_error_bit3";
      this.checkBox_error_bit3.Size = new System.Drawing.Size(81, 17);
      this.checkBox_error_bit3.TabIndex = 3;
      this.checkBox_error_bit3.Text = "Config Error";
      this.checkBox_error_bit3.UseVisualStyleBackColor = true;
      // 
      // checkBox_error_bit2
      // 
      this.checkBox_error_bit2.AutoSize = true;
      this.checkBox_error_bit2.Location = new System.Drawing.Point(7, 52);
      this.checkBox_error_bit2.Name = "checkBox_error_bit2";
      this.checkBox_error_bit2.Size = new System.Drawing.Size(138, 17);
      this.checkBox_error_bit2.TabIndex = 2;
      this.checkBox_error_bit2.Text = "Motor Overtemperature ";
      this.checkBox_error_bit2.UseVisualStyleBackColor = true;
      // 
      // checkBox_error_bit1
      // 
      this.checkBox_error_bit1.AutoSize = true;
      this.checkBox_error_bit1.Location = new System.Drawing.Point(7, 36);
      this.checkBox_error_bit1.Name = "checkBox_error_bit1";
      this.checkBox_error_bit1.Size = new System.Drawing.Size(91, 17);
      this.checkBox_error_bit1.TabIndex = 1;
      this.checkBox_error_bit1.Text = "Encoder Error";
      this.checkBox_error_bit1.UseVisualStyleBackColor = true;
      // 
      // checkBox_error_bit0
      // 
      this.checkBox_error_bit0.AutoSize = true;
      this.checkBox_error_bit0.Checked = true;
      this.checkBox_error_bit0.CheckState = System.Windows.Forms.CheckState.Indeterminate;
      this.checkBox_error_bit0.Location = new System.Drawing.Point(7, 20);
      this.checkBox_error_bit0.Name = "checkBox_error_bit0";
      this.checkBox_error_bit0.Size = new System.Drawing.Size(79, 17);
      this.checkBox_error_bit0.TabIndex = 0;
      this.checkBox_error_bit0.Text = "Servo Error";
      this.checkBox_error_bit0.UseVisualStyleBackColor = true;
      // 
      // groupBox_Status
      // 
      this.groupBox_Status.Controls.Add(this.checkBox_status_bit26);
      this.groupBox_Status.Controls.Add(this.checkBox_status_bit25);
      this.groupBox_Status.Controls.Add(this.label_ActiveParameterTable);
      this.groupBox_Status.Controls.Add(this.checkBox_status_bit24);
      this.groupBox_Status.Controls.Add(this.checkBox_status_bit21);
      this.groupBox_Status.Controls.Add(this.checkBox_status_bit20);
      this.groupBox_Status.Controls.Add(this.checkBox_status_bit19);
      this.groupBox_Status.Controls.Add(this.checkBox_status_bit18);
      this.groupBox_Status.Controls.Add(this.checkBox_status_bit17);
      this.groupBox_Status.Controls.Add(this.checkBox_status_bit16);
      this.groupBox_Status.Controls.Add(this.checkBox_status_bit15);
      this.groupBox_Status.Controls.Add(this.checkBox_status_bit14);
      this.groupBox_Status.Controls.Add(this.checkBox_status_bit13);
      this.groupBox_Status.Controls.Add(this.textBox_ActiveParameterTable);
      this.groupBox_Status.Controls.Add(this.checkBox_status_bit12);
      this.groupBox_Status.Controls.Add(this.checkBox_status_bit11);
      this.groupBox_Status.Controls.Add(this.checkBox_status_bit10);
      this.groupBox_Status.Controls.Add(this.checkBox_status_bit7);
      this.groupBox_Status.Controls.Add(this.checkBox_status_bit6);
      this.groupBox_Status.Controls.Add(this.checkBox_status_bit5);
      this.groupBox_Status.Controls.Add(this.checkBox_status_bit4);
      this.groupBox_Status.Controls.Add(this.checkBox_status_bit3);
      this.groupBox_Status.Controls.Add(this.checkBox_status_bit2);
      this.groupBox_Status.Controls.Add(this.checkBox_status_bit1);
      this.groupBox_Status.Controls.Add(this.checkBox_status_bit0);
      this.groupBox_Status.Location = new System.Drawing.Point(317, 195);
      this.groupBox_Status.Name = "groupBox_Status";
      this.groupBox_Status.Size = new System.Drawing.Size(300, 240);
      this.groupBox_Status.TabIndex = 150;
      this.groupBox_Status.TabStop = false;
      this.groupBox_Status.Text = "Status";
      // 
      // checkBox_status_bit26
      // 
      this.checkBox_status_bit26.AutoSize = true;
      this.checkBox_status_bit26.Location = new System.Drawing.Point(149, 181);
      this.checkBox_status_bit26.Name = "checkBox_status_bit26";
      this.checkBox_status_bit26.Size = new System.Drawing.Size(126, 17);
      this.checkBox_status_bit26.TabIndex = 137;
      this.checkBox_status_bit26.Text = "Pending Param Write";
      this.checkBox_status_bit26.UseVisualStyleBackColor = true;
      // 
      // checkBox_status_bit25
      // 
      this.checkBox_status_bit25.AutoSize = true;
      this.checkBox_status_bit25.Location = new System.Drawing.Point(149, 165);
      this.checkBox_status_bit25.Name = "checkBox_status_bit25";
      this.checkBox_status_bit25.Size = new System.Drawing.Size(147, 17);
      this.checkBox_status_bit25.TabIndex = 136;
      this.checkBox_status_bit25.Text = "Table Change in progress";
      this.checkBox_status_bit25.UseVisualStyleBackColor = true;
      // 
      // label_ActiveParameterTable
      // 
      this.label_ActiveParameterTable.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.label_ActiveParameterTable.Location = new System.Drawing.Point(5, 217);
      this.label_ActiveParameterTable.Name = "label_ActiveParameterTable";
      this.label_ActiveParameterTable.Size = new System.Drawing.Size(127, 20);
      this.label_ActiveParameterTable.TabIndex = 135;
      this.label_ActiveParameterTable.Text = "Active Parameter Table:";
      // 
      // checkBox_status_bit24
      // 
      this.checkBox_status_bit24.AutoSize = true;
      this.checkBox_status_bit24.Location = new System.Drawing.Point(149, 148);
      this.checkBox_status_bit24.Name = "checkBox_status_bit24";
      this.checkBox_status_bit24.Size = new System.Drawing.Size(127, 17);
      this.checkBox_status_bit24.TabIndex = 44;
      this.checkBox_status_bit24.Text = "Command in progress";
      this.checkBox_status_bit24.UseVisualStyleBackColor = true;
      // 
      // checkBox_status_bit21
      // 
      this.checkBox_status_bit21.AutoSize = true;
      this.checkBox_status_bit21.Location = new System.Drawing.Point(149, 132);
      this.checkBox_status_bit21.Name = "checkBox_status_bit21";
      this.checkBox_status_bit21.Size = new System.Drawing.Size(135, 17);
      this.checkBox_status_bit21.TabIndex = 43;
      this.checkBox_status_bit21.Text = "Torque Limit Exceeded";
      this.checkBox_status_bit21.UseVisualStyleBackColor = true;
      // 
      // checkBox_status_bit20
      // 
      this.checkBox_status_bit20.AutoSize = true;
      this.checkBox_status_bit20.Location = new System.Drawing.Point(149, 116);
      this.checkBox_status_bit20.Name = "checkBox_status_bit20";
      this.checkBox_status_bit20.Size = new System.Drawing.Size(125, 17);
      this.checkBox_status_bit20.TabIndex = 42;
      this.checkBox_status_bit20.Text = "Ready To Switch On";
      this.checkBox_status_bit20.UseVisualStyleBackColor = true;
      // 
      // checkBox_status_bit19
      // 
      this.checkBox_status_bit19.AutoSize = true;
      this.checkBox_status_bit19.Location = new System.Drawing.Point(149, 100);
      this.checkBox_status_bit19.Name = "checkBox_status_bit19";
      this.checkBox_status_bit19.Size = new System.Drawing.Size(132, 17);
      this.checkBox_status_bit19.TabIndex = 41;
      this.checkBox_status_bit19.Text = "Drive Cooling Warning";
      this.checkBox_status_bit19.UseVisualStyleBackColor = true;
      // 
      // checkBox_status_bit18
      // 
      this.checkBox_status_bit18.AutoSize = true;
      this.checkBox_status_bit18.Location = new System.Drawing.Point(149, 84);
      this.checkBox_status_bit18.Name = "checkBox_status_bit18";
      this.checkBox_status_bit18.Size = new System.Drawing.Size(127, 17);
      this.checkBox_status_bit18.TabIndex = 40;
      this.checkBox_status_bit18.Text = "Drive Temp. Warning";
      this.checkBox_status_bit18.UseVisualStyleBackColor = true;
      // 
      // checkBox_status_bit17
      // 
      this.checkBox_status_bit17.AutoSize = true;
      this.checkBox_status_bit17.Location = new System.Drawing.Point(149, 68);
      this.checkBox_status_bit17.Name = "checkBox_status_bit17";
      this.checkBox_status_bit17.Size = new System.Drawing.Size(141, 17);
      this.checkBox_status_bit17.TabIndex = 39;
      this.checkBox_status_bit17.Text = "Transistor Enable Active";
      this.checkBox_status_bit17.UseVisualStyleBackColor = true;
      // 
      // checkBox_status_bit16
      // 
      this.checkBox_status_bit16.AutoSize = true;
      this.checkBox_status_bit16.Location = new System.Drawing.Point(149, 52);
      this.checkBox_status_bit16.Name = "checkBox_status_bit16";
      this.checkBox_status_bit16.Size = new System.Drawing.Size(145, 17);
      this.checkBox_status_bit16.TabIndex = 38;
      this.checkBox_status_bit16.Text = "Encoder Battery Warning";
      this.checkBox_status_bit16.UseVisualStyleBackColor = true;
      // 
      // checkBox_status_bit15
      // 
      this.checkBox_status_bit15.AutoSize = true;
      this.checkBox_status_bit15.Location = new System.Drawing.Point(149, 36);
      this.checkBox_status_bit15.Name = "checkBox_status_bit15";
      this.checkBox_status_bit15.Size = new System.Drawing.Size(114, 17);
      this.checkBox_status_bit15.TabIndex = 37;
      this.checkBox_status_bit15.Text = "Integrator Stopped";
      this.checkBox_status_bit15.UseVisualStyleBackColor = true;
      // 
      // checkBox_status_bit14
      // 
      this.checkBox_status_bit14.AutoSize = true;
      this.checkBox_status_bit14.Location = new System.Drawing.Point(149, 20);
      this.checkBox_status_bit14.Name = "checkBox_status_bit14";
      this.checkBox_status_bit14.Size = new System.Drawing.Size(124, 17);
      this.checkBox_status_bit14.TabIndex = 36;
      this.checkBox_status_bit14.Text = "Emergency Stopping";
      this.checkBox_status_bit14.UseVisualStyleBackColor = true;
      // 
      // checkBox_status_bit13
      // 
      this.checkBox_status_bit13.AutoSize = true;
      this.checkBox_status_bit13.Location = new System.Drawing.Point(6, 196);
      this.checkBox_status_bit13.Name = "checkBox_status_bit13";
      this.checkBox_status_bit13.Size = new System.Drawing.Size(111, 17);
      this.checkBox_status_bit13.TabIndex = 35;
      this.checkBox_status_bit13.Text = "Timestamp Ready";
      this.checkBox_status_bit13.UseVisualStyleBackColor = true;
      // 
      // textBox_ActiveParameterTable
      // 
      this.textBox_ActiveParameterTable.Location = new System.Drawing.Point(149, 214);
      this.textBox_ActiveParameterTable.Multiline = true;
      this.textBox_ActiveParameterTable.Name = "textBox_ActiveParameterTable";
      this.textBox_ActiveParameterTable.Size = new System.Drawing.Size(13, 16);
      this.textBox_ActiveParameterTable.TabIndex = 34;
      this.textBox_ActiveParameterTable.Text = "3";
      // 
      // checkBox_status_bit12
      // 
      this.checkBox_status_bit12.AutoSize = true;
      this.checkBox_status_bit12.Location = new System.Drawing.Point(6, 180);
      this.checkBox_status_bit12.Name = "checkBox_status_bit12";
      this.checkBox_status_bit12.Size = new System.Drawing.Size(96, 17);
      this.checkBox_status_bit12.TabIndex = 33;
      this.checkBox_status_bit12.Text = "Extra ParTable";
      this.checkBox_status_bit12.UseVisualStyleBackColor = true;
      // 
      // checkBox_status_bit11
      // 
      this.checkBox_status_bit11.AutoSize = true;
      this.checkBox_status_bit11.Location = new System.Drawing.Point(6, 164);
      this.checkBox_status_bit11.Name = "checkBox_status_bit11";
      this.checkBox_status_bit11.Size = new System.Drawing.Size(129, 17);
      this.checkBox_status_bit11.TabIndex = 32;
      this.checkBox_status_bit11.Text = "Motor Temp. Warning";
      this.checkBox_status_bit11.UseVisualStyleBackColor = true;
      // 
      // checkBox_status_bit10
      // 
      this.checkBox_status_bit10.AutoSize = true;
      this.checkBox_status_bit10.Location = new System.Drawing.Point(6, 148);
      this.checkBox_status_bit10.Name = "checkBox_status_bit10";
      this.checkBox_status_bit10.Size = new System.Drawing.Size(83, 17);
      this.checkBox_status_bit10.TabIndex = 31;
      this.checkBox_status_bit10.Text = "No Encoder";
      this.checkBox_status_bit10.UseVisualStyleBackColor = true;
      // 
      // checkBox_status_bit7
      // 
      this.checkBox_status_bit7.AutoSize = true;
      this.checkBox_status_bit7.Location = new System.Drawing.Point(6, 132);
      this.checkBox_status_bit7.Name = "checkBox_status_bit7";
      this.checkBox_status_bit7.Size = new System.Drawing.Size(87, 17);
      this.checkBox_status_bit7.TabIndex = 30;
      this.checkBox_status_bit7.Text = "Brake Active";
      this.checkBox_status_bit7.UseVisualStyleBackColor = true;
      // 
      // checkBox_status_bit6
      // 
      this.checkBox_status_bit6.AutoSize = true;
      this.checkBox_status_bit6.Location = new System.Drawing.Point(6, 116);
      this.checkBox_status_bit6.Name = "checkBox_status_bit6";
      this.checkBox_status_bit6.Size = new System.Drawing.Size(59, 17);
      this.checkBox_status_bit6.TabIndex = 29;
      this.checkBox_status_bit6.Text = "N = Ns";
      this.checkBox_status_bit6.UseVisualStyleBackColor = true;
      // 
      // checkBox_status_bit5
      // 
      this.checkBox_status_bit5.AutoSize = true;
      this.checkBox_status_bit5.Location = new System.Drawing.Point(6, 100);
      this.checkBox_status_bit5.Name = "checkBox_status_bit5";
      this.checkBox_status_bit5.Size = new System.Drawing.Size(52, 17);
      this.checkBox_status_bit5.TabIndex = 28;
      this.checkBox_status_bit5.Text = "N = 0";
      this.checkBox_status_bit5.UseVisualStyleBackColor = true;
      // 
      // checkBox_status_bit4
      // 
      this.checkBox_status_bit4.AutoSize = true;
      this.checkBox_status_bit4.Location = new System.Drawing.Point(6, 84);
      this.checkBox_status_bit4.Name = "checkBox_status_bit4";
      this.checkBox_status_bit4.Size = new System.Drawing.Size(100, 17);
      this.checkBox_status_bit4.TabIndex = 27;
      this.checkBox_status_bit4.Text = "Error Clear Ack.";
      this.checkBox_status_bit4.UseVisualStyleBackColor = true;
      // 
      // checkBox_status_bit3
      // 
      this.checkBox_status_bit3.AutoSize = true;
      this.checkBox_status_bit3.Location = new System.Drawing.Point(6, 68);
      this.checkBox_status_bit3.Name = "checkBox_status_bit3";
      this.checkBox_status_bit3.Size = new System.Drawing.Size(115, 17);
      this.checkBox_status_bit3.TabIndex = 26;
      this.checkBox_status_bit3.Text = "Null Pulse Latched";
      this.checkBox_status_bit3.UseVisualStyleBackColor = true;
      // 
      // checkBox_status_bit2
      // 
      this.checkBox_status_bit2.AutoSize = true;
      this.checkBox_status_bit2.Location = new System.Drawing.Point(6, 52);
      this.checkBox_status_bit2.Name = "checkBox_status_bit2";
      this.checkBox_status_bit2.Size = new System.Drawing.Size(81, 17);
      this.checkBox_status_bit2.TabIndex = 25;
      this.checkBox_status_bit2.Text = "Incremental";
      this.checkBox_status_bit2.UseVisualStyleBackColor = true;
      // 
      // checkBox_status_bit1
      // 
      this.checkBox_status_bit1.AutoSize = true;
      this.checkBox_status_bit1.Location = new System.Drawing.Point(6, 36);
      this.checkBox_status_bit1.Name = "checkBox_status_bit1";
      this.checkBox_status_bit1.Size = new System.Drawing.Size(85, 17);
      this.checkBox_status_bit1.TabIndex = 24;
      this.checkBox_status_bit1.Text = "Drive Ready";
      this.checkBox_status_bit1.UseVisualStyleBackColor = true;
      // 
      // checkBox_status_bit0
      // 
      this.checkBox_status_bit0.AutoSize = true;
      this.checkBox_status_bit0.Location = new System.Drawing.Point(6, 20);
      this.checkBox_status_bit0.Name = "checkBox_status_bit0";
      this.checkBox_status_bit0.Size = new System.Drawing.Size(93, 17);
      this.checkBox_status_bit0.TabIndex = 23;
      this.checkBox_status_bit0.Text = "Drive Enabled";
      this.checkBox_status_bit0.UseVisualStyleBackColor = true;
      // 
      // panel_ExtraDataSelection
      // 
      this.panel_ExtraDataSelection.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.panel_ExtraDataSelection.Controls.Add(this.splitContainerExtraData);
      this.panel_ExtraDataSelection.Controls.Add(this.button_ExtraDataOK);
      this.panel_ExtraDataSelection.Controls.Add(this.label_ExtraDataSelection);
      this.panel_ExtraDataSelection.Controls.Add(this.button_CloseExtraData);
      this.panel_ExtraDataSelection.Controls.Add(this.checkBox_AdvancedExtraData);
      this.panel_ExtraDataSelection.Location = new System.Drawing.Point(671, 15);
      this.panel_ExtraDataSelection.Name = "panel_ExtraDataSelection";
      this.panel_ExtraDataSelection.Size = new System.Drawing.Size(498, 192);
      this.panel_ExtraDataSelection.TabIndex = 153;
      // 
      // splitContainerExtraData
      // 
      this.splitContainerExtraData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.splitContainerExtraData.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
      this.splitContainerExtraData.Location = new System.Drawing.Point(11, 37);
      this.splitContainerExtraData.Name = "splitContainerExtraData";
      this.splitContainerExtraData.Orientation = System.Windows.Forms.Orientation.Horizontal;
      // 
      // splitContainerExtraData.Panel1
      // 
      this.splitContainerExtraData.Panel1.Controls.Add(this.listBox_ExtraDataList);
      // 
      // splitContainerExtraData.Panel2
      // 
      this.splitContainerExtraData.Panel2.Controls.Add(this.textBox_ExtraDataDescription);
      this.splitContainerExtraData.Size = new System.Drawing.Size(477, 116);
      this.splitContainerExtraData.SplitterDistance = 25;
      this.splitContainerExtraData.SplitterWidth = 10;
      this.splitContainerExtraData.TabIndex = 6;
      // 
      // listBox_ExtraDataList
      // 
      this.listBox_ExtraDataList.Dock = System.Windows.Forms.DockStyle.Fill;
      this.listBox_ExtraDataList.FormattingEnabled = true;
      this.listBox_ExtraDataList.Location = new System.Drawing.Point(0, 0);
      this.listBox_ExtraDataList.Name = "listBox_ExtraDataList";
      this.listBox_ExtraDataList.Size = new System.Drawing.Size(477, 25);
      this.listBox_ExtraDataList.TabIndex = 0;
      this.listBox_ExtraDataList.SelectedIndexChanged += new System.EventHandler(this.listBox_ExtraDataList_SelectedIndexChanged);
      // 
      // textBox_ExtraDataDescription
      // 
      this.textBox_ExtraDataDescription.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.textBox_ExtraDataDescription.Dock = System.Windows.Forms.DockStyle.Fill;
      this.textBox_ExtraDataDescription.Location = new System.Drawing.Point(0, 0);
      this.textBox_ExtraDataDescription.Multiline = true;
      this.textBox_ExtraDataDescription.Name = "textBox_ExtraDataDescription";
      this.textBox_ExtraDataDescription.Size = new System.Drawing.Size(477, 81);
      this.textBox_ExtraDataDescription.TabIndex = 4;
      // 
      // button_ExtraDataOK
      // 
      this.button_ExtraDataOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.button_ExtraDataOK.Location = new System.Drawing.Point(458, 156);
      this.button_ExtraDataOK.Name = "button_ExtraDataOK";
      this.button_ExtraDataOK.Size = new System.Drawing.Size(30, 30);
      this.button_ExtraDataOK.TabIndex = 5;
      this.button_ExtraDataOK.Text = "OK";
      this.button_ExtraDataOK.UseVisualStyleBackColor = true;
      this.button_ExtraDataOK.Click += new System.EventHandler(this.button_ExtraDataOK_Click);
      // 
      // label_ExtraDataSelection
      // 
      this.label_ExtraDataSelection.AutoSize = true;
      this.label_ExtraDataSelection.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.label_ExtraDataSelection.Location = new System.Drawing.Point(7, 9);
      this.label_ExtraDataSelection.Name = "label_ExtraDataSelection";
      this.label_ExtraDataSelection.Size = new System.Drawing.Size(132, 15);
      this.label_ExtraDataSelection.TabIndex = 3;
      this.label_ExtraDataSelection.Text = "ExtraData selection";
      // 
      // button_CloseExtraData
      // 
      this.button_CloseExtraData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.button_CloseExtraData.Location = new System.Drawing.Point(458, 3);
      this.button_CloseExtraData.Name = "button_CloseExtraData";
      this.button_CloseExtraData.Size = new System.Drawing.Size(30, 30);
      this.button_CloseExtraData.TabIndex = 2;
      this.button_CloseExtraData.Text = "X";
      this.button_CloseExtraData.UseVisualStyleBackColor = true;
      this.button_CloseExtraData.Click += new System.EventHandler(this.button_CloseExtraData_Click);
      // 
      // checkBox_AdvancedExtraData
      // 
      this.checkBox_AdvancedExtraData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.checkBox_AdvancedExtraData.AutoSize = true;
      this.checkBox_AdvancedExtraData.Location = new System.Drawing.Point(11, 162);
      this.checkBox_AdvancedExtraData.Name = "checkBox_AdvancedExtraData";
      this.checkBox_AdvancedExtraData.Size = new System.Drawing.Size(75, 17);
      this.checkBox_AdvancedExtraData.TabIndex = 1;
      this.checkBox_AdvancedExtraData.Text = "Advanced";
      this.checkBox_AdvancedExtraData.UseVisualStyleBackColor = true;
      this.checkBox_AdvancedExtraData.CheckedChanged += new System.EventHandler(this.checkBox_AdvancedExtraData_CheckedChanged);
      // 
      // panel_DriveSettings
      // 
      this.panel_DriveSettings.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.panel_DriveSettings.Controls.Add(this.groupBox_DriveType);
      this.panel_DriveSettings.Controls.Add(this.button_CloseDriveSettings);
      this.panel_DriveSettings.Controls.Add(this.button_DriveSettingsOK);
      this.panel_DriveSettings.Controls.Add(this.label_DriveSettings);
      this.panel_DriveSettings.Location = new System.Drawing.Point(919, 221);
      this.panel_DriveSettings.Name = "panel_DriveSettings";
      this.panel_DriveSettings.Size = new System.Drawing.Size(250, 172);
      this.panel_DriveSettings.TabIndex = 155;
      // 
      // groupBox_DriveType
      // 
      this.groupBox_DriveType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBox_DriveType.Controls.Add(this.radioButton_Synchronous);
      this.groupBox_DriveType.Controls.Add(this.radioButton_Asynchronous);
      this.groupBox_DriveType.Controls.Add(this.radioButton_Inverter);
      this.groupBox_DriveType.Location = new System.Drawing.Point(9, 37);
      this.groupBox_DriveType.Name = "groupBox_DriveType";
      this.groupBox_DriveType.Size = new System.Drawing.Size(231, 93);
      this.groupBox_DriveType.TabIndex = 7;
      this.groupBox_DriveType.TabStop = false;
      this.groupBox_DriveType.Text = "DxC drive type";
      // 
      // radioButton_Synchronous
      // 
      this.radioButton_Synchronous.AutoSize = true;
      this.radioButton_Synchronous.Location = new System.Drawing.Point(15, 43);
      this.radioButton_Synchronous.Name = "radioButton_Synchronous";
      this.radioButton_Synchronous.Size = new System.Drawing.Size(87, 17);
      this.radioButton_Synchronous.TabIndex = 1;
      this.radioButton_Synchronous.TabStop = true;
      this.radioButton_Synchronous.Text = "Synchronous";
      this.radioButton_Synchronous.UseVisualStyleBackColor = true;
      // 
      // radioButton_Asynchronous
      // 
      this.radioButton_Asynchronous.AutoSize = true;
      this.radioButton_Asynchronous.Location = new System.Drawing.Point(15, 20);
      this.radioButton_Asynchronous.Name = "radioButton_Asynchronous";
      this.radioButton_Asynchronous.Size = new System.Drawing.Size(92, 17);
      this.radioButton_Asynchronous.TabIndex = 0;
      this.radioButton_Asynchronous.TabStop = true;
      this.radioButton_Asynchronous.Text = "Asynchronous";
      this.radioButton_Asynchronous.UseVisualStyleBackColor = true;
      // 
      // radioButton_Inverter
      // 
      this.radioButton_Inverter.AutoSize = true;
      this.radioButton_Inverter.Location = new System.Drawing.Point(15, 66);
      this.radioButton_Inverter.Name = "radioButton_Inverter";
      this.radioButton_Inverter.Size = new System.Drawing.Size(61, 17);
      this.radioButton_Inverter.TabIndex = 2;
      this.radioButton_Inverter.TabStop = true;
      this.radioButton_Inverter.Text = "Inverter";
      this.radioButton_Inverter.UseVisualStyleBackColor = true;
      // 
      // button_CloseDriveSettings
      // 
      this.button_CloseDriveSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.button_CloseDriveSettings.Location = new System.Drawing.Point(211, 6);
      this.button_CloseDriveSettings.Name = "button_CloseDriveSettings";
      this.button_CloseDriveSettings.Size = new System.Drawing.Size(30, 30);
      this.button_CloseDriveSettings.TabIndex = 6;
      this.button_CloseDriveSettings.Text = "X";
      this.button_CloseDriveSettings.UseVisualStyleBackColor = true;
      this.button_CloseDriveSettings.Click += new System.EventHandler(this.button_CloseDriveSettings_Click);
      // 
      // button_DriveSettingsOK
      // 
      this.button_DriveSettingsOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.button_DriveSettingsOK.Location = new System.Drawing.Point(211, 134);
      this.button_DriveSettingsOK.Name = "button_DriveSettingsOK";
      this.button_DriveSettingsOK.Size = new System.Drawing.Size(30, 30);
      this.button_DriveSettingsOK.TabIndex = 6;
      this.button_DriveSettingsOK.Text = "OK";
      this.button_DriveSettingsOK.UseVisualStyleBackColor = true;
      this.button_DriveSettingsOK.Click += new System.EventHandler(this.button_DriveSettingsOK_Click);
      // 
      // label_DriveSettings
      // 
      this.label_DriveSettings.AutoSize = true;
      this.label_DriveSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.label_DriveSettings.Location = new System.Drawing.Point(7, 9);
      this.label_DriveSettings.Name = "label_DriveSettings";
      this.label_DriveSettings.Size = new System.Drawing.Size(94, 15);
      this.label_DriveSettings.TabIndex = 4;
      this.label_DriveSettings.Text = "Drive settings";
      // 
      // nctButton_ShowErrorStatus
      // 
      this.nctButton_ShowErrorStatus.BorderColor = System.Drawing.SystemColors.GrayText;
      this.nctButton_ShowErrorStatus.BorderRounded = true;
      this.nctButton_ShowErrorStatus.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
      this.nctButton_ShowErrorStatus.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
      this.nctButton_ShowErrorStatus.CaptureFocus = true;
      this.nctButton_ShowErrorStatus.EnableBeepByDown = false;
      this.nctButton_ShowErrorStatus.EnableStay = false;
      this.nctButton_ShowErrorStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.nctButton_ShowErrorStatus.GlyphImage = null;
      this.nctButton_ShowErrorStatus.ImageChangeClick = true;
      this.nctButton_ShowErrorStatus.ImageChecked = false;
      this.nctButton_ShowErrorStatus.ImageFromTwoBitmap = false;
      this.nctButton_ShowErrorStatus.ImageMiddle = false;
      this.nctButton_ShowErrorStatus.ImageNextText = false;
      this.nctButton_ShowErrorStatus.ImageTransparent = false;
      this.nctButton_ShowErrorStatus.ImageZoomFit = false;
      this.nctButton_ShowErrorStatus.Inactiv = false;
      this.nctButton_ShowErrorStatus.InactivVisible = false;
      this.nctButton_ShowErrorStatus.Location = new System.Drawing.Point(6, 154);
      this.nctButton_ShowErrorStatus.Multiline = false;
      this.nctButton_ShowErrorStatus.Name = "nctButton_ShowErrorStatus";
      this.nctButton_ShowErrorStatus.SelectedColor = System.Drawing.SystemColors.Highlight;
      this.nctButton_ShowErrorStatus.Size = new System.Drawing.Size(95, 33);
      this.nctButton_ShowErrorStatus.TabIndex = 151;
      this.nctButton_ShowErrorStatus.Text = "Error and Status";
      this.nctButton_ShowErrorStatus.VisibleFocus = true;
      this.nctButton_ShowErrorStatus.Click += new System.EventHandler(this.nctButton_ShowErrorStatus_Click);
      // 
      // drv_CurStatBar
      // 
      this.drv_CurStatBar.AlignmentHValue = TelmeDor.TextAlignH.Right;
      this.drv_CurStatBar.AlignmentText = TelmeDor.VerticalAlignment.Center;
      this.drv_CurStatBar.AlignmentValue = TelmeDor.VerticalAlignment.Center;
      this.drv_CurStatBar.CaptureFocus = true;
      this.drv_CurStatBar.EnableChangeValue = false;
      this.drv_CurStatBar.GreenColor = System.Drawing.Color.Green;
      this.drv_CurStatBar.Inactiv = false;
      this.drv_CurStatBar.InactivVisible = false;
      this.drv_CurStatBar.Location = new System.Drawing.Point(6, 9);
      this.drv_CurStatBar.MaxValue = 150;
      this.drv_CurStatBar.MaxValueLimiteYellow = 101;
      this.drv_CurStatBar.MaxValueLimitGreen = 100;
      this.drv_CurStatBar.MaxValueReal = 150D;
      this.drv_CurStatBar.MinValue = 0;
      this.drv_CurStatBar.Name = "drv_CurStatBar";
      this.drv_CurStatBar.Position = 0;
      this.drv_CurStatBar.PositionReal = 0D;
      this.drv_CurStatBar.RedColor = System.Drawing.Color.Red;
      this.drv_CurStatBar.ReplaceGreenYellow = false;
      this.drv_CurStatBar.Rotated = false;
      this.drv_CurStatBar.ShowMaxValue = false;
      this.drv_CurStatBar.Size = new System.Drawing.Size(279, 26);
      this.drv_CurStatBar.TabIndex = 145;
      this.drv_CurStatBar.TextI = "Motor Current";
      this.drv_CurStatBar.TextIName = "%";
      this.drv_CurStatBar.Transparent = false;
      this.drv_CurStatBar.ValueCurrentLimit = 0;
      this.drv_CurStatBar.VisibleLengthFrac = 0;
      this.drv_CurStatBar.VisibleLengthReal = 3;
      this.drv_CurStatBar.YellowColor = System.Drawing.Color.Yellow;
      // 
      // drv_textExtData4
      // 
      this.drv_textExtData4.AllEnabled = true;
      this.drv_textExtData4.AutoBackColor = false;
      this.drv_textExtData4.Enabled = false;
      this.drv_textExtData4.LimitValEnable = false;
      this.drv_textExtData4.Location = new System.Drawing.Point(291, 123);
      this.drv_textExtData4.MaxVal = 0D;
      this.drv_textExtData4.MinVal = 0D;
      this.drv_textExtData4.Name = "drv_textExtData4";
      this.drv_textExtData4.ReadOnly = true;
      this.drv_textExtData4.Size = new System.Drawing.Size(50, 20);
      this.drv_textExtData4.TabIndex = 127;
      this.drv_textExtData4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.drv_textExtData4.ToleranceInput = false;
      this.drv_textExtData4.VisibleDecimal = true;
      this.drv_textExtData4.VisibleHashMark = false;
      this.drv_textExtData4.VisibleIncrement = false;
      this.drv_textExtData4.VisibleNegative = true;
      // 
      // drv_textExtData3
      // 
      this.drv_textExtData3.AllEnabled = true;
      this.drv_textExtData3.AutoBackColor = false;
      this.drv_textExtData3.Enabled = false;
      this.drv_textExtData3.LimitValEnable = false;
      this.drv_textExtData3.Location = new System.Drawing.Point(291, 98);
      this.drv_textExtData3.MaxVal = 0D;
      this.drv_textExtData3.MinVal = 0D;
      this.drv_textExtData3.Name = "drv_textExtData3";
      this.drv_textExtData3.ReadOnly = true;
      this.drv_textExtData3.Size = new System.Drawing.Size(50, 20);
      this.drv_textExtData3.TabIndex = 126;
      this.drv_textExtData3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.drv_textExtData3.ToleranceInput = false;
      this.drv_textExtData3.VisibleDecimal = true;
      this.drv_textExtData3.VisibleHashMark = false;
      this.drv_textExtData3.VisibleIncrement = false;
      this.drv_textExtData3.VisibleNegative = true;
      // 
      // drv_TextExtData2
      // 
      this.drv_TextExtData2.AllEnabled = true;
      this.drv_TextExtData2.AutoBackColor = false;
      this.drv_TextExtData2.Enabled = false;
      this.drv_TextExtData2.LimitValEnable = false;
      this.drv_TextExtData2.Location = new System.Drawing.Point(291, 73);
      this.drv_TextExtData2.MaxVal = 0D;
      this.drv_TextExtData2.MinVal = 0D;
      this.drv_TextExtData2.Name = "drv_TextExtData2";
      this.drv_TextExtData2.ReadOnly = true;
      this.drv_TextExtData2.Size = new System.Drawing.Size(50, 20);
      this.drv_TextExtData2.TabIndex = 125;
      this.drv_TextExtData2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.drv_TextExtData2.ToleranceInput = false;
      this.drv_TextExtData2.VisibleDecimal = true;
      this.drv_TextExtData2.VisibleHashMark = false;
      this.drv_TextExtData2.VisibleIncrement = false;
      this.drv_TextExtData2.VisibleNegative = true;
      // 
      // drv_textExtData1
      // 
      this.drv_textExtData1.AllEnabled = true;
      this.drv_textExtData1.AutoBackColor = false;
      this.drv_textExtData1.Enabled = false;
      this.drv_textExtData1.LimitValEnable = false;
      this.drv_textExtData1.Location = new System.Drawing.Point(291, 48);
      this.drv_textExtData1.MaxVal = 0D;
      this.drv_textExtData1.MinVal = 0D;
      this.drv_textExtData1.Name = "drv_textExtData1";
      this.drv_textExtData1.ReadOnly = true;
      this.drv_textExtData1.Size = new System.Drawing.Size(50, 20);
      this.drv_textExtData1.TabIndex = 124;
      this.drv_textExtData1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.drv_textExtData1.ToleranceInput = false;
      this.drv_textExtData1.VisibleDecimal = true;
      this.drv_textExtData1.VisibleHashMark = false;
      this.drv_textExtData1.VisibleIncrement = false;
      this.drv_textExtData1.VisibleNegative = true;
      // 
      // drv_textPower
      // 
      this.drv_textPower.AllEnabled = true;
      this.drv_textPower.AutoBackColor = false;
      this.drv_textPower.Enabled = false;
      this.drv_textPower.LimitValEnable = false;
      this.drv_textPower.Location = new System.Drawing.Point(129, 125);
      this.drv_textPower.MaxVal = 0D;
      this.drv_textPower.MinVal = 0D;
      this.drv_textPower.Name = "drv_textPower";
      this.drv_textPower.ReadOnly = true;
      this.drv_textPower.Size = new System.Drawing.Size(50, 20);
      this.drv_textPower.TabIndex = 123;
      this.drv_textPower.Text = "power";
      this.drv_textPower.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.drv_textPower.ToleranceInput = false;
      this.drv_textPower.VisibleDecimal = true;
      this.drv_textPower.VisibleHashMark = false;
      this.drv_textPower.VisibleIncrement = false;
      this.drv_textPower.VisibleNegative = true;
      // 
      // drv_textVoltage
      // 
      this.drv_textVoltage.AllEnabled = true;
      this.drv_textVoltage.AutoBackColor = false;
      this.drv_textVoltage.Enabled = false;
      this.drv_textVoltage.LimitValEnable = false;
      this.drv_textVoltage.Location = new System.Drawing.Point(129, 100);
      this.drv_textVoltage.MaxVal = 0D;
      this.drv_textVoltage.MinVal = 0D;
      this.drv_textVoltage.Name = "drv_textVoltage";
      this.drv_textVoltage.ReadOnly = true;
      this.drv_textVoltage.Size = new System.Drawing.Size(50, 20);
      this.drv_textVoltage.TabIndex = 122;
      this.drv_textVoltage.Text = "supply";
      this.drv_textVoltage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.drv_textVoltage.ToleranceInput = false;
      this.drv_textVoltage.VisibleDecimal = true;
      this.drv_textVoltage.VisibleHashMark = false;
      this.drv_textVoltage.VisibleIncrement = false;
      this.drv_textVoltage.VisibleNegative = true;
      // 
      // drv_textTemper
      // 
      this.drv_textTemper.AllEnabled = true;
      this.drv_textTemper.AutoBackColor = false;
      this.drv_textTemper.Enabled = false;
      this.drv_textTemper.LimitValEnable = false;
      this.drv_textTemper.Location = new System.Drawing.Point(129, 74);
      this.drv_textTemper.MaxVal = 0D;
      this.drv_textTemper.MinVal = 0D;
      this.drv_textTemper.Name = "drv_textTemper";
      this.drv_textTemper.ReadOnly = true;
      this.drv_textTemper.Size = new System.Drawing.Size(50, 20);
      this.drv_textTemper.TabIndex = 121;
      this.drv_textTemper.Text = "temp";
      this.drv_textTemper.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.drv_textTemper.ToleranceInput = false;
      this.drv_textTemper.VisibleDecimal = true;
      this.drv_textTemper.VisibleHashMark = false;
      this.drv_textTemper.VisibleIncrement = false;
      this.drv_textTemper.VisibleNegative = true;
      // 
      // drv_textCurrent
      // 
      this.drv_textCurrent.AllEnabled = true;
      this.drv_textCurrent.AutoBackColor = false;
      this.drv_textCurrent.Enabled = false;
      this.drv_textCurrent.LimitValEnable = false;
      this.drv_textCurrent.Location = new System.Drawing.Point(291, 15);
      this.drv_textCurrent.MaxVal = 0D;
      this.drv_textCurrent.MinVal = 0D;
      this.drv_textCurrent.Name = "drv_textCurrent";
      this.drv_textCurrent.ReadOnly = true;
      this.drv_textCurrent.Size = new System.Drawing.Size(50, 20);
      this.drv_textCurrent.TabIndex = 120;
      this.drv_textCurrent.Text = "Current";
      this.drv_textCurrent.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.drv_textCurrent.ToleranceInput = false;
      this.drv_textCurrent.VisibleDecimal = true;
      this.drv_textCurrent.VisibleHashMark = false;
      this.drv_textCurrent.VisibleIncrement = false;
      this.drv_textCurrent.VisibleNegative = true;
      // 
      // drv_textSpeed
      // 
      this.drv_textSpeed.AllEnabled = true;
      this.drv_textSpeed.AutoBackColor = false;
      this.drv_textSpeed.Enabled = false;
      this.drv_textSpeed.LimitValEnable = false;
      this.drv_textSpeed.Location = new System.Drawing.Point(129, 48);
      this.drv_textSpeed.MaxVal = 0D;
      this.drv_textSpeed.MinVal = 0D;
      this.drv_textSpeed.Name = "drv_textSpeed";
      this.drv_textSpeed.ReadOnly = true;
      this.drv_textSpeed.Size = new System.Drawing.Size(50, 20);
      this.drv_textSpeed.TabIndex = 119;
      this.drv_textSpeed.Text = "speed";
      this.drv_textSpeed.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.drv_textSpeed.ToleranceInput = false;
      this.drv_textSpeed.VisibleDecimal = true;
      this.drv_textSpeed.VisibleHashMark = false;
      this.drv_textSpeed.VisibleIncrement = false;
      this.drv_textSpeed.VisibleNegative = true;
      // 
      // nctButton_SelectExtraData
      // 
      this.nctButton_SelectExtraData.BorderColor = System.Drawing.SystemColors.GrayText;
      this.nctButton_SelectExtraData.BorderRounded = true;
      this.nctButton_SelectExtraData.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
      this.nctButton_SelectExtraData.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
      this.nctButton_SelectExtraData.CaptureFocus = true;
      this.nctButton_SelectExtraData.EnableBeepByDown = false;
      this.nctButton_SelectExtraData.EnableStay = false;
      this.nctButton_SelectExtraData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.nctButton_SelectExtraData.GlyphImage = null;
      this.nctButton_SelectExtraData.ImageChangeClick = true;
      this.nctButton_SelectExtraData.ImageChecked = false;
      this.nctButton_SelectExtraData.ImageFromTwoBitmap = false;
      this.nctButton_SelectExtraData.ImageMiddle = false;
      this.nctButton_SelectExtraData.ImageNextText = false;
      this.nctButton_SelectExtraData.ImageTransparent = false;
      this.nctButton_SelectExtraData.ImageZoomFit = false;
      this.nctButton_SelectExtraData.Inactiv = false;
      this.nctButton_SelectExtraData.InactivVisible = false;
      this.nctButton_SelectExtraData.Location = new System.Drawing.Point(218, 154);
      this.nctButton_SelectExtraData.Multiline = false;
      this.nctButton_SelectExtraData.Name = "nctButton_SelectExtraData";
      this.nctButton_SelectExtraData.SelectedColor = System.Drawing.SystemColors.Highlight;
      this.nctButton_SelectExtraData.Size = new System.Drawing.Size(95, 33);
      this.nctButton_SelectExtraData.TabIndex = 152;
      this.nctButton_SelectExtraData.Text = "Select Ext. Data";
      this.nctButton_SelectExtraData.VisibleFocus = true;
      this.nctButton_SelectExtraData.Click += new System.EventHandler(this.nctButton_SelectExtraData_Click);
      // 
      // nctButton_DriveSettings
      // 
      this.nctButton_DriveSettings.BorderColor = System.Drawing.SystemColors.GrayText;
      this.nctButton_DriveSettings.BorderRounded = true;
      this.nctButton_DriveSettings.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
      this.nctButton_DriveSettings.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
      this.nctButton_DriveSettings.CaptureFocus = true;
      this.nctButton_DriveSettings.EnableBeepByDown = false;
      this.nctButton_DriveSettings.EnableStay = false;
      this.nctButton_DriveSettings.GlyphImage = null;
      this.nctButton_DriveSettings.ImageChangeClick = true;
      this.nctButton_DriveSettings.ImageChecked = false;
      this.nctButton_DriveSettings.ImageFromTwoBitmap = false;
      this.nctButton_DriveSettings.ImageMiddle = false;
      this.nctButton_DriveSettings.ImageNextText = false;
      this.nctButton_DriveSettings.ImageTransparent = false;
      this.nctButton_DriveSettings.ImageZoomFit = false;
      this.nctButton_DriveSettings.Inactiv = false;
      this.nctButton_DriveSettings.InactivVisible = false;
      this.nctButton_DriveSettings.Location = new System.Drawing.Point(112, 154);
      this.nctButton_DriveSettings.Multiline = false;
      this.nctButton_DriveSettings.Name = "nctButton_DriveSettings";
      this.nctButton_DriveSettings.SelectedColor = System.Drawing.SystemColors.Highlight;
      this.nctButton_DriveSettings.Size = new System.Drawing.Size(95, 33);
      this.nctButton_DriveSettings.TabIndex = 154;
      this.nctButton_DriveSettings.Text = "Drive Settings";
      this.nctButton_DriveSettings.VisibleFocus = true;
      this.nctButton_DriveSettings.Click += new System.EventHandler(this.nctButton_DriveSettings_Click);
      // 
      // checkBox_error_bit14
      // 
      this.checkBox_error_bit14.AutoSize = true;
      this.checkBox_error_bit14.Location = new System.Drawing.Point(7, 180);
      this.checkBox_error_bit14.Name = "checkBox_error_bit14";
      this.checkBox_error_bit14.Size = new System.Drawing.Size(106, 17);
      this.checkBox_error_bit14.TabIndex = 25;
      this.checkBox_error_bit14.Text = "Bus Voltage Low";
      this.checkBox_error_bit14.UseVisualStyleBackColor = true;
      // 
      // DriveTabOld
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.panel_DriveSettings);
      this.Controls.Add(this.panel_ExtraDataSelection);
      this.Controls.Add(this.nctButton_ShowErrorStatus);
      this.Controls.Add(this.groupBox_Status);
      this.Controls.Add(this.groupBox_Error);
      this.Controls.Add(this.drv_CurStatBar);
      this.Controls.Add(this.drv_textExtData4);
      this.Controls.Add(this.drv_textExtData3);
      this.Controls.Add(this.label35);
      this.Controls.Add(this.label36);
      this.Controls.Add(this.drv_TextExtData2);
      this.Controls.Add(this.drv_textExtData1);
      this.Controls.Add(this.label34);
      this.Controls.Add(this.label33);
      this.Controls.Add(this.panel_DrvOffLine);
      this.Controls.Add(this.drv_textPower);
      this.Controls.Add(this.label30);
      this.Controls.Add(this.label31);
      this.Controls.Add(this.drv_textVoltage);
      this.Controls.Add(this.label18);
      this.Controls.Add(this.label19);
      this.Controls.Add(this.drv_textTemper);
      this.Controls.Add(this.label16);
      this.Controls.Add(this.label17);
      this.Controls.Add(this.drv_textCurrent);
      this.Controls.Add(this.label15);
      this.Controls.Add(this.drv_textSpeed);
      this.Controls.Add(this.label13);
      this.Controls.Add(this.label12);
      this.Controls.Add(this.nctButton_SelectExtraData);
      this.Controls.Add(this.nctButton_DriveSettings);
      this.Name = "DriveTabOld";
      this.Size = new System.Drawing.Size(1182, 594);
      this.panel_DrvOffLine.ResumeLayout(false);
      this.panel_DrvOffLine.PerformLayout();
      this.groupBox_Error.ResumeLayout(false);
      this.groupBox_Error.PerformLayout();
      this.groupBox_Status.ResumeLayout(false);
      this.groupBox_Status.PerformLayout();
      this.panel_ExtraDataSelection.ResumeLayout(false);
      this.panel_ExtraDataSelection.PerformLayout();
      this.splitContainerExtraData.Panel1.ResumeLayout(false);
      this.splitContainerExtraData.Panel2.ResumeLayout(false);
      this.splitContainerExtraData.Panel2.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainerExtraData)).EndInit();
      this.splitContainerExtraData.ResumeLayout(false);
      this.panel_DriveSettings.ResumeLayout(false);
      this.panel_DriveSettings.PerformLayout();
      this.groupBox_DriveType.ResumeLayout(false);
      this.groupBox_DriveType.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private TelmeDor.NumericTextBox drv_textExtData4;
    private TelmeDor.NumericTextBox drv_textExtData3;
    private System.Windows.Forms.Label label35;
    private System.Windows.Forms.Label label36;
    private TelmeDor.NumericTextBox drv_TextExtData2;
    private TelmeDor.NumericTextBox drv_textExtData1;
    private System.Windows.Forms.Label label34;
    private System.Windows.Forms.Label label33;
    private System.Windows.Forms.Panel panel_DrvOffLine;
    private TelmeDor.NumericTextBox drv_accTxt;
    private System.Windows.Forms.Label label14;
    private TelmeDor.VELRETORButton nctB_ErrClr;
    private TelmeDor.VELRETORButton nctB_DrvEna;
    private TelmeDor.VELRETORButton nctB_DrvDown;
    private TelmeDor.VELRETORButton nctB_DrvUp;
    private System.Windows.Forms.Label label26;
    private System.Windows.Forms.Label label25;
    private TelmeDor.NumericTextBox numericTB_drvSet;
    private TelmeDor.NumericTextBox drv_textPower;
    private System.Windows.Forms.Label label30;
    private System.Windows.Forms.Label label31;
    private TelmeDor.NumericTextBox drv_textVoltage;
    private System.Windows.Forms.Label label18;
    private System.Windows.Forms.Label label19;
    private TelmeDor.NumericTextBox drv_textTemper;
    private System.Windows.Forms.Label label16;
    private System.Windows.Forms.Label label17;
    private TelmeDor.NumericTextBox drv_textCurrent;
    private System.Windows.Forms.Label label15;
    private TelmeDor.NumericTextBox drv_textSpeed;
    private System.Windows.Forms.Label label13;
    private System.Windows.Forms.Label label12;
    private TelmeDor.dB_DisplayCtrl drv_CurStatBar;
    private TelmeDor.VELRETORButton drv_buttChannel;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.GroupBox groupBox_Error;
    private System.Windows.Forms.CheckBox checkBox_error_bit29;
    private System.Windows.Forms.CheckBox checkBox_error_bit28;
    private System.Windows.Forms.CheckBox checkBox_error_bit27;
    private System.Windows.Forms.CheckBox checkBox_error_bit26;
    private System.Windows.Forms.CheckBox checkBox_error_bit25;
    private System.Windows.Forms.CheckBox checkBox_error_bit24;
    private System.Windows.Forms.CheckBox checkBox_error_bit23;
    private System.Windows.Forms.CheckBox checkBox_error_bit12;
    private System.Windows.Forms.CheckBox checkBox_error_bit8;
    private System.Windows.Forms.CheckBox checkBox_error_bit7;
    private System.Windows.Forms.CheckBox checkBox_error_bit21;
    private System.Windows.Forms.CheckBox checkBox_error_bit20;
    private System.Windows.Forms.CheckBox checkBox_error_bit19;
    private System.Windows.Forms.CheckBox checkBox_error_bit17;
    private System.Windows.Forms.CheckBox checkBox_error_bit16;
    private System.Windows.Forms.CheckBox checkBox_error_bit15;
    private System.Windows.Forms.CheckBox checkBox_error_bit6;
    private System.Windows.Forms.CheckBox checkBox_error_bit5;
    private System.Windows.Forms.CheckBox checkBox_error_bit4;
    private System.Windows.Forms.CheckBox checkBox_error_bit3;
    private System.Windows.Forms.CheckBox checkBox_error_bit2;
    private System.Windows.Forms.CheckBox checkBox_error_bit1;
    private System.Windows.Forms.CheckBox checkBox_error_bit0;
    private System.Windows.Forms.GroupBox groupBox_Status;
    private System.Windows.Forms.CheckBox checkBox_status_bit24;
    private System.Windows.Forms.CheckBox checkBox_status_bit21;
    private System.Windows.Forms.CheckBox checkBox_status_bit20;
    private System.Windows.Forms.CheckBox checkBox_status_bit19;
    private System.Windows.Forms.CheckBox checkBox_status_bit18;
    private System.Windows.Forms.CheckBox checkBox_status_bit17;
    private System.Windows.Forms.CheckBox checkBox_status_bit16;
    private System.Windows.Forms.CheckBox checkBox_status_bit15;
    private System.Windows.Forms.CheckBox checkBox_status_bit14;
    private System.Windows.Forms.CheckBox checkBox_status_bit13;
    private System.Windows.Forms.TextBox textBox_ActiveParameterTable;
    private System.Windows.Forms.CheckBox checkBox_status_bit12;
    private System.Windows.Forms.CheckBox checkBox_status_bit11;
    private System.Windows.Forms.CheckBox checkBox_status_bit10;
    private System.Windows.Forms.CheckBox checkBox_status_bit7;
    private System.Windows.Forms.CheckBox checkBox_status_bit6;
    private System.Windows.Forms.CheckBox checkBox_status_bit5;
    private System.Windows.Forms.CheckBox checkBox_status_bit4;
    private System.Windows.Forms.CheckBox checkBox_status_bit3;
    private System.Windows.Forms.CheckBox checkBox_status_bit2;
    private System.Windows.Forms.CheckBox checkBox_status_bit1;
    private System.Windows.Forms.CheckBox checkBox_status_bit0;
    private System.Windows.Forms.Label label_ActiveParameterTable;
    private System.Windows.Forms.CheckBox checkBox_status_bit26;
    private System.Windows.Forms.CheckBox checkBox_status_bit25;
    private System.Windows.Forms.CheckBox checkBox_error_bit31;
    private System.Windows.Forms.CheckBox checkBox_error_bit30;
    private TelmeDor.VELRETORButton nctButton_ShowErrorStatus;
    private TelmeDor.VELRETORButton nctButton_SelectExtraData;
    private System.Windows.Forms.Panel panel_ExtraDataSelection;
    private System.Windows.Forms.Label label_ExtraDataSelection;
    private System.Windows.Forms.Button button_CloseExtraData;
    private System.Windows.Forms.CheckBox checkBox_AdvancedExtraData;
    private System.Windows.Forms.ListBox listBox_ExtraDataList;
    private System.Windows.Forms.TextBox textBox_ExtraDataDescription;
    private System.Windows.Forms.Button button_ExtraDataOK;
    private TelmeDor.VELRETORButton nctButton_DriveSettings;
    private System.Windows.Forms.Panel panel_DriveSettings;
    private System.Windows.Forms.RadioButton radioButton_Inverter;
    private System.Windows.Forms.RadioButton radioButton_Synchronous;
    private System.Windows.Forms.RadioButton radioButton_Asynchronous;
    private System.Windows.Forms.GroupBox groupBox_DriveType;
    private System.Windows.Forms.Button button_CloseDriveSettings;
    private System.Windows.Forms.Button button_DriveSettingsOK;
    private System.Windows.Forms.Label label_DriveSettings;
    private System.Windows.Forms.SplitContainer splitContainerExtraData;
    private System.Windows.Forms.CheckBox checkBox_error_bit14;
  }
}
