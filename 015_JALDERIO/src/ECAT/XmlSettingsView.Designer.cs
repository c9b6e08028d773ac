namespace JALDERIO.ECAT
{
  partial class XmlSettingsView
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.groupBox_XmlBehavior = new System.Windows.Forms.GroupBox();
      this.checkBox_ReadXmlDiagnostic = new System.Windows.Forms.CheckBox();
      this.checkBox_SkipSoEDictionary = new System.Windows.Forms.CheckBox();
      this.radioButton_NeverValidate = new System.Windows.Forms.RadioButton();
      this.radioButton_NecessaryValidation = new System.Windows.Forms.RadioButton();
      this.radioButton_AlwaysValidate = new System.Windows.Forms.RadioButton();
      this.checkBox_UseExternalXsd = new System.Windows.Forms.CheckBox();
      this.listBox_XmlDirectory = new System.Windows.Forms.ListBox();
      this.groupBox_CheckSettings = new System.Windows.Forms.GroupBox();
      this.checkBox_CheckWithValidation = new System.Windows.Forms.CheckBox();
      this.checkBox_CheckXmlDictionary = new System.Windows.Forms.CheckBox();
      this.label_FileContent = new System.Windows.Forms.Label();
      this.checkBox_ShowXmlFilesOnly = new System.Windows.Forms.CheckBox();
      this.treeView_XmlDevices = new System.Windows.Forms.TreeView();
      this.label_XmlErrors = new System.Windows.Forms.Label();
      this.textBox_XmlErrors = new System.Windows.Forms.TextBox();
      this.velretorButton_OpenXmlDirectory = new TelmeDor.VELRETORButton();
      this.velretorButton_ShowDevicesFromFile = new TelmeDor.VELRETORButton();
      this.velretorButton_OpenFile = new TelmeDor.VELRETORButton();
      this.velretorButton_ShowAllDevices = new TelmeDor.VELRETORButton();
      this.velretorButton_CheckXmlFile = new TelmeDor.VELRETORButton();
      this.velretorButton_ShowDeviceFiles = new TelmeDor.VELRETORButton();
      this.velretorButton_Import = new TelmeDor.VELRETORButton();
      this.velretorButton_Rename = new TelmeDor.VELRETORButton();
      this.panelRename = new System.Windows.Forms.Panel();
      this.label_RenameHeader = new System.Windows.Forms.Label();
      this.button_RenameClose = new System.Windows.Forms.Button();
      this.button_RenameOK = new System.Windows.Forms.Button();
      this.textBox_FileName = new System.Windows.Forms.TextBox();
      this.groupBox_Open = new System.Windows.Forms.GroupBox();
      this.groupBox_Show = new System.Windows.Forms.GroupBox();
      this.groupBox_Files = new System.Windows.Forms.GroupBox();
      this.groupBox_XmlBehavior.SuspendLayout();
      this.groupBox_CheckSettings.SuspendLayout();
      this.panelRename.SuspendLayout();
      this.groupBox_Open.SuspendLayout();
      this.groupBox_Show.SuspendLayout();
      this.groupBox_Files.SuspendLayout();
      this.SuspendLayout();
      // 
      // groupBox_XmlBehavior
      // 
      this.groupBox_XmlBehavior.Controls.Add(this.checkBox_ReadXmlDiagnostic);
      this.groupBox_XmlBehavior.Controls.Add(this.checkBox_SkipSoEDictionary);
      this.groupBox_XmlBehavior.Controls.Add(this.radioButton_NeverValidate);
      this.groupBox_XmlBehavior.Controls.Add(this.radioButton_NecessaryValidation);
      this.groupBox_XmlBehavior.Controls.Add(this.radioButton_AlwaysValidate);
      this.groupBox_XmlBehavior.Location = new System.Drawing.Point(7, 4);
      this.groupBox_XmlBehavior.Name = "groupBox_XmlBehavior";
      this.groupBox_XmlBehavior.Size = new System.Drawing.Size(424, 90);
      this.groupBox_XmlBehavior.TabIndex = 3;
      this.groupBox_XmlBehavior.TabStop = false;
      this.groupBox_XmlBehavior.Text = "XML Handling and Validation Settings";
      // 
      // checkBox_ReadXmlDiagnostic
      // 
      this.checkBox_ReadXmlDiagnostic.AutoSize = true;
      this.checkBox_ReadXmlDiagnostic.Location = new System.Drawing.Point(251, 42);
      this.checkBox_ReadXmlDiagnostic.Name = "checkBox_ReadXmlDiagnostic";
      this.checkBox_ReadXmlDiagnostic.Size = new System.Drawing.Size(152, 17);
      this.checkBox_ReadXmlDiagnostic.TabIndex = 4;
      this.checkBox_ReadXmlDiagnostic.Text = "Read XML diagnostic data";
      this.checkBox_ReadXmlDiagnostic.UseVisualStyleBackColor = true;
      this.checkBox_ReadXmlDiagnostic.CheckedChanged += new System.EventHandler(this.checkBox_ReadXmlDiagnostic_CheckedChanged);
      // 
      // checkBox_SkipSoEDictionary
      // 
      this.checkBox_SkipSoEDictionary.AutoSize = true;
      this.checkBox_SkipSoEDictionary.Location = new System.Drawing.Point(251, 20);
      this.checkBox_SkipSoEDictionary.Name = "checkBox_SkipSoEDictionary";
      this.checkBox_SkipSoEDictionary.Size = new System.Drawing.Size(118, 17);
      this.checkBox_SkipSoEDictionary.TabIndex = 3;
      this.checkBox_SkipSoEDictionary.Text = "Skip SoE dictionary";
      this.checkBox_SkipSoEDictionary.UseVisualStyleBackColor = true;
      // 
      // radioButton_NeverValidate
      // 
      this.radioButton_NeverValidate.AutoSize = true;
      this.radioButton_NeverValidate.Location = new System.Drawing.Point(28, 61);
      this.radioButton_NeverValidate.Name = "radioButton_NeverValidate";
      this.radioButton_NeverValidate.Size = new System.Drawing.Size(140, 17);
      this.radioButton_NeverValidate.TabIndex = 2;
      this.radioButton_NeverValidate.TabStop = true;
      this.radioButton_NeverValidate.Text = "Never validate XML files";
      this.radioButton_NeverValidate.UseVisualStyleBackColor = true;
      this.radioButton_NeverValidate.CheckedChanged += new System.EventHandler(this.radioButton_ValidationCheckedChanged);
      // 
      // radioButton_NecessaryValidation
      // 
      this.radioButton_NecessaryValidation.AutoSize = true;
      this.radioButton_NecessaryValidation.Location = new System.Drawing.Point(28, 40);
      this.radioButton_NecessaryValidation.Name = "radioButton_NecessaryValidation";
      this.radioButton_NecessaryValidation.Size = new System.Drawing.Size(180, 17);
      this.radioButton_NecessaryValidation.TabIndex = 1;
      this.radioButton_NecessaryValidation.TabStop = true;
      this.radioButton_NecessaryValidation.Text = "Validate if XML files are changed";
      this.radioButton_NecessaryValidation.UseVisualStyleBackColor = true;
      this.radioButton_NecessaryValidation.CheckedChanged += new System.EventHandler(this.radioButton_ValidationCheckedChanged);
      // 
      // radioButton_AlwaysValidate
      // 
      this.radioButton_AlwaysValidate.AutoSize = true;
      this.radioButton_AlwaysValidate.Location = new System.Drawing.Point(28, 19);
      this.radioButton_AlwaysValidate.Name = "radioButton_AlwaysValidate";
      this.radioButton_AlwaysValidate.Size = new System.Drawing.Size(144, 17);
      this.radioButton_AlwaysValidate.TabIndex = 0;
      this.radioButton_AlwaysValidate.TabStop = true;
      this.radioButton_AlwaysValidate.Text = "Always validate XML files";
      this.radioButton_AlwaysValidate.UseVisualStyleBackColor = true;
      this.radioButton_AlwaysValidate.CheckedChanged += new System.EventHandler(this.radioButton_ValidationCheckedChanged);
      // 
      // checkBox_UseExternalXsd
      // 
      this.checkBox_UseExternalXsd.AutoSize = true;
      this.checkBox_UseExternalXsd.Location = new System.Drawing.Point(11, 66);
      this.checkBox_UseExternalXsd.Name = "checkBox_UseExternalXsd";
      this.checkBox_UseExternalXsd.Size = new System.Drawing.Size(115, 17);
      this.checkBox_UseExternalXsd.TabIndex = 5;
      this.checkBox_UseExternalXsd.Text = "Use external XSDs";
      this.checkBox_UseExternalXsd.UseVisualStyleBackColor = true;
      this.checkBox_UseExternalXsd.CheckedChanged += new System.EventHandler(this.checkBox_UseExternalXsd_CheckedChanged);
      // 
      // listBox_XmlDirectory
      // 
      this.listBox_XmlDirectory.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.listBox_XmlDirectory.FormattingEnabled = true;
      this.listBox_XmlDirectory.ItemHeight = 15;
      this.listBox_XmlDirectory.Location = new System.Drawing.Point(7, 117);
      this.listBox_XmlDirectory.Name = "listBox_XmlDirectory";
      this.listBox_XmlDirectory.Size = new System.Drawing.Size(424, 394);
      this.listBox_XmlDirectory.TabIndex = 14;
      this.listBox_XmlDirectory.SelectedIndexChanged += new System.EventHandler(this.listBox_XmlDirectory_SelectedIndexChanged);
      // 
      // groupBox_CheckSettings
      // 
      this.groupBox_CheckSettings.Controls.Add(this.checkBox_UseExternalXsd);
      this.groupBox_CheckSettings.Controls.Add(this.checkBox_CheckWithValidation);
      this.groupBox_CheckSettings.Controls.Add(this.checkBox_CheckXmlDictionary);
      this.groupBox_CheckSettings.Location = new System.Drawing.Point(445, 4);
      this.groupBox_CheckSettings.Name = "groupBox_CheckSettings";
      this.groupBox_CheckSettings.Size = new System.Drawing.Size(151, 90);
      this.groupBox_CheckSettings.TabIndex = 15;
      this.groupBox_CheckSettings.TabStop = false;
      this.groupBox_CheckSettings.Text = "XML Check Settings";
      // 
      // checkBox_CheckWithValidation
      // 
      this.checkBox_CheckWithValidation.AutoSize = true;
      this.checkBox_CheckWithValidation.Location = new System.Drawing.Point(11, 43);
      this.checkBox_CheckWithValidation.Name = "checkBox_CheckWithValidation";
      this.checkBox_CheckWithValidation.Size = new System.Drawing.Size(127, 17);
      this.checkBox_CheckWithValidation.TabIndex = 7;
      this.checkBox_CheckWithValidation.Text = "Check with validation";
      this.checkBox_CheckWithValidation.UseVisualStyleBackColor = true;
      // 
      // checkBox_CheckXmlDictionary
      // 
      this.checkBox_CheckXmlDictionary.AutoSize = true;
      this.checkBox_CheckXmlDictionary.Location = new System.Drawing.Point(11, 20);
      this.checkBox_CheckXmlDictionary.Name = "checkBox_CheckXmlDictionary";
      this.checkBox_CheckXmlDictionary.Size = new System.Drawing.Size(130, 17);
      this.checkBox_CheckXmlDictionary.TabIndex = 6;
      this.checkBox_CheckXmlDictionary.Text = "Check XML dictionary";
      this.checkBox_CheckXmlDictionary.UseVisualStyleBackColor = true;
      // 
      // label_FileContent
      // 
      this.label_FileContent.AutoSize = true;
      this.label_FileContent.Location = new System.Drawing.Point(4, 99);
      this.label_FileContent.Name = "label_FileContent";
      this.label_FileContent.Size = new System.Drawing.Size(138, 13);
      this.label_FileContent.TabIndex = 18;
      this.label_FileContent.Text = "Content of the xml directory:";
      // 
      // checkBox_ShowXmlFilesOnly
      // 
      this.checkBox_ShowXmlFilesOnly.AutoSize = true;
      this.checkBox_ShowXmlFilesOnly.Location = new System.Drawing.Point(455, 492);
      this.checkBox_ShowXmlFilesOnly.Name = "checkBox_ShowXmlFilesOnly";
      this.checkBox_ShowXmlFilesOnly.Size = new System.Drawing.Size(121, 17);
      this.checkBox_ShowXmlFilesOnly.TabIndex = 5;
      this.checkBox_ShowXmlFilesOnly.Text = "Show XML files only";
      this.checkBox_ShowXmlFilesOnly.UseVisualStyleBackColor = true;
      this.checkBox_ShowXmlFilesOnly.CheckedChanged += new System.EventHandler(this.checkBox_ShowXmlFilesOnly_CheckedChanged);
      // 
      // treeView_XmlDevices
      // 
      this.treeView_XmlDevices.Location = new System.Drawing.Point(7, 117);
      this.treeView_XmlDevices.Name = "treeView_XmlDevices";
      this.treeView_XmlDevices.Size = new System.Drawing.Size(424, 403);
      this.treeView_XmlDevices.TabIndex = 20;
      // 
      // label_XmlErrors
      // 
      this.label_XmlErrors.AutoSize = true;
      this.label_XmlErrors.Location = new System.Drawing.Point(4, 528);
      this.label_XmlErrors.Name = "label_XmlErrors";
      this.label_XmlErrors.Size = new System.Drawing.Size(37, 13);
      this.label_XmlErrors.TabIndex = 22;
      this.label_XmlErrors.Text = "Errors:";
      // 
      // textBox_XmlErrors
      // 
      this.textBox_XmlErrors.Location = new System.Drawing.Point(7, 549);
      this.textBox_XmlErrors.Multiline = true;
      this.textBox_XmlErrors.Name = "textBox_XmlErrors";
      this.textBox_XmlErrors.Size = new System.Drawing.Size(579, 20);
      this.textBox_XmlErrors.TabIndex = 23;
      // 
      // velretorButton_OpenXmlDirectory
      // 
      this.velretorButton_OpenXmlDirectory.BorderColor = System.Drawing.SystemColors.GrayText;
      this.velretorButton_OpenXmlDirectory.BorderRounded = true;
      this.velretorButton_OpenXmlDirectory.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
      this.velretorButton_OpenXmlDirectory.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
      this.velretorButton_OpenXmlDirectory.CaptureFocus = true;
      this.velretorButton_OpenXmlDirectory.EnableBeepByDown = false;
      this.velretorButton_OpenXmlDirectory.EnableStay = false;
      this.velretorButton_OpenXmlDirectory.GlyphImage = null;
      this.velretorButton_OpenXmlDirectory.ImageChangeClick = true;
      this.velretorButton_OpenXmlDirectory.ImageChecked = false;
      this.velretorButton_OpenXmlDirectory.ImageFromTwoBitmap = false;
      this.velretorButton_OpenXmlDirectory.ImageMiddle = false;
      this.velretorButton_OpenXmlDirectory.ImageNextText = false;
      this.velretorButton_OpenXmlDirectory.ImageTransparent = false;
      this.velretorButton_OpenXmlDirectory.ImageZoomFit = false;
      this.velretorButton_OpenXmlDirectory.Inactiv = false;
      this.velretorButton_OpenXmlDirectory.InactivVisible = false;
      this.velretorButton_OpenXmlDirectory.Location = new System.Drawing.Point(11, 19);
      this.velretorButton_OpenXmlDirectory.Multiline = true;
      this.velretorButton_OpenXmlDirectory.Name = "velretorButton_OpenXmlDirectory";
      this.velretorButton_OpenXmlDirectory.SelectedColor = System.Drawing.SystemColors.Highlight;
      this.velretorButton_OpenXmlDirectory.Size = new System.Drawing.Size(125, 30);
      this.velretorButton_OpenXmlDirectory.TabIndex = 19;
      this.velretorButton_OpenXmlDirectory.Text = "Open XML directory";
      this.velretorButton_OpenXmlDirectory.VisibleFocus = true;
      this.velretorButton_OpenXmlDirectory.Click += new System.EventHandler(this.velretorButton_OpenXmlDirectory_Click);
      // 
      // velretorButton_ShowDevicesFromFile
      // 
      this.velretorButton_ShowDevicesFromFile.BorderColor = System.Drawing.SystemColors.GrayText;
      this.velretorButton_ShowDevicesFromFile.BorderRounded = true;
      this.velretorButton_ShowDevicesFromFile.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
      this.velretorButton_ShowDevicesFromFile.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
      this.velretorButton_ShowDevicesFromFile.CaptureFocus = true;
      this.velretorButton_ShowDevicesFromFile.EnableBeepByDown = false;
      this.velretorButton_ShowDevicesFromFile.EnableStay = false;
      this.velretorButton_ShowDevicesFromFile.GlyphImage = null;
      this.velretorButton_ShowDevicesFromFile.ImageChangeClick = true;
      this.velretorButton_ShowDevicesFromFile.ImageChecked = false;
      this.velretorButton_ShowDevicesFromFile.ImageFromTwoBitmap = false;
      this.velretorButton_ShowDevicesFromFile.ImageMiddle = false;
      this.velretorButton_ShowDevicesFromFile.ImageNextText = false;
      this.velretorButton_ShowDevicesFromFile.ImageTransparent = false;
      this.velretorButton_ShowDevicesFromFile.ImageZoomFit = false;
      this.velretorButton_ShowDevicesFromFile.Inactiv = false;
      this.velretorButton_ShowDevicesFromFile.InactivVisible = false;
      this.velretorButton_ShowDevicesFromFile.Location = new System.Drawing.Point(14, 19);
      this.velretorButton_ShowDevicesFromFile.Multiline = true;
      this.velretorButton_ShowDevicesFromFile.Name = "velretorButton_ShowDevicesFromFile";
      this.velretorButton_ShowDevicesFromFile.SelectedColor = System.Drawing.SystemColors.Highlight;
      this.velretorButton_ShowDevicesFromFile.Size = new System.Drawing.Size(125, 30);
      this.velretorButton_ShowDevicesFromFile.TabIndex = 17;
      this.velretorButton_ShowDevicesFromFile.Text = "Show file devices";
      this.velretorButton_ShowDevicesFromFile.VisibleFocus = true;
      this.velretorButton_ShowDevicesFromFile.Click += new System.EventHandler(this.velretorButton_ShowDevicesFromFile_Click);
      // 
      // velretorButton_OpenFile
      // 
      this.velretorButton_OpenFile.BorderColor = System.Drawing.SystemColors.GrayText;
      this.velretorButton_OpenFile.BorderRounded = true;
      this.velretorButton_OpenFile.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
      this.velretorButton_OpenFile.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
      this.velretorButton_OpenFile.CaptureFocus = true;
      this.velretorButton_OpenFile.EnableBeepByDown = false;
      this.velretorButton_OpenFile.EnableStay = false;
      this.velretorButton_OpenFile.GlyphImage = null;
      this.velretorButton_OpenFile.ImageChangeClick = true;
      this.velretorButton_OpenFile.ImageChecked = false;
      this.velretorButton_OpenFile.ImageFromTwoBitmap = false;
      this.velretorButton_OpenFile.ImageMiddle = false;
      this.velretorButton_OpenFile.ImageNextText = false;
      this.velretorButton_OpenFile.ImageTransparent = false;
      this.velretorButton_OpenFile.ImageZoomFit = false;
      this.velretorButton_OpenFile.Inactiv = false;
      this.velretorButton_OpenFile.InactivVisible = false;
      this.velretorButton_OpenFile.Location = new System.Drawing.Point(11, 55);
      this.velretorButton_OpenFile.Multiline = true;
      this.velretorButton_OpenFile.Name = "velretorButton_OpenFile";
      this.velretorButton_OpenFile.SelectedColor = System.Drawing.SystemColors.Highlight;
      this.velretorButton_OpenFile.Size = new System.Drawing.Size(125, 30);
      this.velretorButton_OpenFile.TabIndex = 16;
      this.velretorButton_OpenFile.Text = "Open XML file";
      this.velretorButton_OpenFile.VisibleFocus = true;
      this.velretorButton_OpenFile.Click += new System.EventHandler(this.velretorButton_Open_Click);
      // 
      // velretorButton_ShowAllDevices
      // 
      this.velretorButton_ShowAllDevices.BorderColor = System.Drawing.SystemColors.GrayText;
      this.velretorButton_ShowAllDevices.BorderRounded = true;
      this.velretorButton_ShowAllDevices.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
      this.velretorButton_ShowAllDevices.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
      this.velretorButton_ShowAllDevices.CaptureFocus = true;
      this.velretorButton_ShowAllDevices.EnableBeepByDown = false;
      this.velretorButton_ShowAllDevices.EnableStay = false;
      this.velretorButton_ShowAllDevices.GlyphImage = null;
      this.velretorButton_ShowAllDevices.ImageChangeClick = true;
      this.velretorButton_ShowAllDevices.ImageChecked = false;
      this.velretorButton_ShowAllDevices.ImageFromTwoBitmap = false;
      this.velretorButton_ShowAllDevices.ImageMiddle = false;
      this.velretorButton_ShowAllDevices.ImageNextText = false;
      this.velretorButton_ShowAllDevices.ImageTransparent = false;
      this.velretorButton_ShowAllDevices.ImageZoomFit = false;
      this.velretorButton_ShowAllDevices.Inactiv = false;
      this.velretorButton_ShowAllDevices.InactivVisible = false;
      this.velretorButton_ShowAllDevices.Location = new System.Drawing.Point(14, 91);
      this.velretorButton_ShowAllDevices.Multiline = true;
      this.velretorButton_ShowAllDevices.Name = "velretorButton_ShowAllDevices";
      this.velretorButton_ShowAllDevices.SelectedColor = System.Drawing.SystemColors.Highlight;
      this.velretorButton_ShowAllDevices.Size = new System.Drawing.Size(125, 30);
      this.velretorButton_ShowAllDevices.TabIndex = 13;
      this.velretorButton_ShowAllDevices.Text = "Show all devices";
      this.velretorButton_ShowAllDevices.VisibleFocus = true;
      this.velretorButton_ShowAllDevices.Click += new System.EventHandler(this.velretorButton_ShowAllDevices_Click);
      // 
      // velretorButton_CheckXmlFile
      // 
      this.velretorButton_CheckXmlFile.BorderColor = System.Drawing.SystemColors.GrayText;
      this.velretorButton_CheckXmlFile.BorderRounded = true;
      this.velretorButton_CheckXmlFile.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
      this.velretorButton_CheckXmlFile.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
      this.velretorButton_CheckXmlFile.CaptureFocus = true;
      this.velretorButton_CheckXmlFile.EnableBeepByDown = false;
      this.velretorButton_CheckXmlFile.EnableStay = false;
      this.velretorButton_CheckXmlFile.GlyphImage = null;
      this.velretorButton_CheckXmlFile.ImageChangeClick = true;
      this.velretorButton_CheckXmlFile.ImageChecked = false;
      this.velretorButton_CheckXmlFile.ImageFromTwoBitmap = false;
      this.velretorButton_CheckXmlFile.ImageMiddle = false;
      this.velretorButton_CheckXmlFile.ImageNextText = false;
      this.velretorButton_CheckXmlFile.ImageTransparent = false;
      this.velretorButton_CheckXmlFile.ImageZoomFit = false;
      this.velretorButton_CheckXmlFile.Inactiv = false;
      this.velretorButton_CheckXmlFile.InactivVisible = false;
      this.velretorButton_CheckXmlFile.Location = new System.Drawing.Point(13, 55);
      this.velretorButton_CheckXmlFile.Multiline = true;
      this.velretorButton_CheckXmlFile.Name = "velretorButton_CheckXmlFile";
      this.velretorButton_CheckXmlFile.SelectedColor = System.Drawing.SystemColors.Highlight;
      this.velretorButton_CheckXmlFile.Size = new System.Drawing.Size(125, 30);
      this.velretorButton_CheckXmlFile.TabIndex = 11;
      this.velretorButton_CheckXmlFile.Text = "Check XML file";
      this.velretorButton_CheckXmlFile.VisibleFocus = true;
      this.velretorButton_CheckXmlFile.Click += new System.EventHandler(this.velretorButton_CheckXmlFile_Click);
      // 
      // velretorButton_ShowDeviceFiles
      // 
      this.velretorButton_ShowDeviceFiles.BorderColor = System.Drawing.SystemColors.GrayText;
      this.velretorButton_ShowDeviceFiles.BorderRounded = true;
      this.velretorButton_ShowDeviceFiles.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
      this.velretorButton_ShowDeviceFiles.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
      this.velretorButton_ShowDeviceFiles.CaptureFocus = true;
      this.velretorButton_ShowDeviceFiles.EnableBeepByDown = false;
      this.velretorButton_ShowDeviceFiles.EnableStay = false;
      this.velretorButton_ShowDeviceFiles.GlyphImage = null;
      this.velretorButton_ShowDeviceFiles.ImageChangeClick = true;
      this.velretorButton_ShowDeviceFiles.ImageChecked = false;
      this.velretorButton_ShowDeviceFiles.ImageFromTwoBitmap = false;
      this.velretorButton_ShowDeviceFiles.ImageMiddle = false;
      this.velretorButton_ShowDeviceFiles.ImageNextText = false;
      this.velretorButton_ShowDeviceFiles.ImageTransparent = false;
      this.velretorButton_ShowDeviceFiles.ImageZoomFit = false;
      this.velretorButton_ShowDeviceFiles.Inactiv = false;
      this.velretorButton_ShowDeviceFiles.InactivVisible = false;
      this.velretorButton_ShowDeviceFiles.Location = new System.Drawing.Point(14, 55);
      this.velretorButton_ShowDeviceFiles.Multiline = false;
      this.velretorButton_ShowDeviceFiles.Name = "velretorButton_ShowDeviceFiles";
      this.velretorButton_ShowDeviceFiles.SelectedColor = System.Drawing.SystemColors.Highlight;
      this.velretorButton_ShowDeviceFiles.Size = new System.Drawing.Size(125, 30);
      this.velretorButton_ShowDeviceFiles.TabIndex = 10;
      this.velretorButton_ShowDeviceFiles.Text = "Show device files";
      this.velretorButton_ShowDeviceFiles.VisibleFocus = true;
      this.velretorButton_ShowDeviceFiles.Click += new System.EventHandler(this.velretorButton_ShowDeviceFiles_Click);
      // 
      // velretorButton_Import
      // 
      this.velretorButton_Import.BorderColor = System.Drawing.SystemColors.GrayText;
      this.velretorButton_Import.BorderRounded = true;
      this.velretorButton_Import.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
      this.velretorButton_Import.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
      this.velretorButton_Import.CaptureFocus = true;
      this.velretorButton_Import.EnableBeepByDown = false;
      this.velretorButton_Import.EnableStay = false;
      this.velretorButton_Import.GlyphImage = null;
      this.velretorButton_Import.ImageChangeClick = true;
      this.velretorButton_Import.ImageChecked = false;
      this.velretorButton_Import.ImageFromTwoBitmap = false;
      this.velretorButton_Import.ImageMiddle = false;
      this.velretorButton_Import.ImageNextText = false;
      this.velretorButton_Import.ImageTransparent = false;
      this.velretorButton_Import.ImageZoomFit = false;
      this.velretorButton_Import.Inactiv = false;
      this.velretorButton_Import.InactivVisible = false;
      this.velretorButton_Import.Location = new System.Drawing.Point(13, 19);
      this.velretorButton_Import.Multiline = false;
      this.velretorButton_Import.Name = "velretorButton_Import";
      this.velretorButton_Import.SelectedColor = System.Drawing.SystemColors.Highlight;
      this.velretorButton_Import.Size = new System.Drawing.Size(125, 30);
      this.velretorButton_Import.TabIndex = 9;
      this.velretorButton_Import.Text = "Import XML file";
      this.velretorButton_Import.VisibleFocus = true;
      this.velretorButton_Import.Click += new System.EventHandler(this.velretorButton_Import_Click);
      // 
      // velretorButton_Rename
      // 
      this.velretorButton_Rename.BorderColor = System.Drawing.SystemColors.GrayText;
      this.velretorButton_Rename.BorderRounded = true;
      this.velretorButton_Rename.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
      this.velretorButton_Rename.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
      this.velretorButton_Rename.CaptureFocus = true;
      this.velretorButton_Rename.EnableBeepByDown = false;
      this.velretorButton_Rename.EnableStay = false;
      this.velretorButton_Rename.GlyphImage = null;
      this.velretorButton_Rename.ImageChangeClick = true;
      this.velretorButton_Rename.ImageChecked = false;
      this.velretorButton_Rename.ImageFromTwoBitmap = false;
      this.velretorButton_Rename.ImageMiddle = false;
      this.velretorButton_Rename.ImageNextText = false;
      this.velretorButton_Rename.ImageTransparent = false;
      this.velretorButton_Rename.ImageZoomFit = false;
      this.velretorButton_Rename.Inactiv = false;
      this.velretorButton_Rename.InactivVisible = false;
      this.velretorButton_Rename.Location = new System.Drawing.Point(13, 91);
      this.velretorButton_Rename.Multiline = false;
      this.velretorButton_Rename.Name = "velretorButton_Rename";
      this.velretorButton_Rename.SelectedColor = System.Drawing.SystemColors.Highlight;
      this.velretorButton_Rename.Size = new System.Drawing.Size(125, 30);
      this.velretorButton_Rename.TabIndex = 8;
      this.velretorButton_Rename.Text = "Rename XML file";
      this.velretorButton_Rename.VisibleFocus = true;
      this.velretorButton_Rename.Click += new System.EventHandler(this.velretorButton_Rename_Click);
      // 
      // panelRename
      // 
      this.panelRename.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.panelRename.Controls.Add(this.label_RenameHeader);
      this.panelRename.Controls.Add(this.button_RenameClose);
      this.panelRename.Controls.Add(this.button_RenameOK);
      this.panelRename.Controls.Add(this.textBox_FileName);
      this.panelRename.Location = new System.Drawing.Point(19, 241);
      this.panelRename.Name = "panelRename";
      this.panelRename.Size = new System.Drawing.Size(399, 107);
      this.panelRename.TabIndex = 24;
      // 
      // label_RenameHeader
      // 
      this.label_RenameHeader.AutoSize = true;
      this.label_RenameHeader.Location = new System.Drawing.Point(3, 5);
      this.label_RenameHeader.Name = "label_RenameHeader";
      this.label_RenameHeader.Size = new System.Drawing.Size(275, 13);
      this.label_RenameHeader.TabIndex = 3;
      this.label_RenameHeader.Text = "Rename file: (change extension to exclude file, e.g. x_ml)";
      // 
      // button_RenameClose
      // 
      this.button_RenameClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.button_RenameClose.Location = new System.Drawing.Point(357, 5);
      this.button_RenameClose.Name = "button_RenameClose";
      this.button_RenameClose.Size = new System.Drawing.Size(35, 25);
      this.button_RenameClose.TabIndex = 2;
      this.button_RenameClose.Text = "X";
      this.button_RenameClose.UseVisualStyleBackColor = true;
      this.button_RenameClose.Click += new System.EventHandler(this.button_RenameClose_Click);
      // 
      // button_RenameOK
      // 
      this.button_RenameOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.button_RenameOK.Location = new System.Drawing.Point(161, 72);
      this.button_RenameOK.Name = "button_RenameOK";
      this.button_RenameOK.Size = new System.Drawing.Size(75, 25);
      this.button_RenameOK.TabIndex = 1;
      this.button_RenameOK.Text = "OK";
      this.button_RenameOK.UseVisualStyleBackColor = true;
      this.button_RenameOK.Click += new System.EventHandler(this.button_RenameOK_Click);
      // 
      // textBox_FileName
      // 
      this.textBox_FileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.textBox_FileName.Location = new System.Drawing.Point(19, 43);
      this.textBox_FileName.Name = "textBox_FileName";
      this.textBox_FileName.Size = new System.Drawing.Size(360, 20);
      this.textBox_FileName.TabIndex = 0;
      // 
      // groupBox_Open
      // 
      this.groupBox_Open.Controls.Add(this.velretorButton_OpenXmlDirectory);
      this.groupBox_Open.Controls.Add(this.velretorButton_OpenFile);
      this.groupBox_Open.Location = new System.Drawing.Point(444, 389);
      this.groupBox_Open.Name = "groupBox_Open";
      this.groupBox_Open.Size = new System.Drawing.Size(152, 94);
      this.groupBox_Open.TabIndex = 25;
      this.groupBox_Open.TabStop = false;
      this.groupBox_Open.Text = "Open";
      // 
      // groupBox_Show
      // 
      this.groupBox_Show.Controls.Add(this.velretorButton_ShowDeviceFiles);
      this.groupBox_Show.Controls.Add(this.velretorButton_ShowDevicesFromFile);
      this.groupBox_Show.Controls.Add(this.velretorButton_ShowAllDevices);
      this.groupBox_Show.Location = new System.Drawing.Point(443, 249);
      this.groupBox_Show.Name = "groupBox_Show";
      this.groupBox_Show.Size = new System.Drawing.Size(153, 134);
      this.groupBox_Show.TabIndex = 26;
      this.groupBox_Show.TabStop = false;
      this.groupBox_Show.Text = "Show";
      // 
      // groupBox_Files
      // 
      this.groupBox_Files.Controls.Add(this.velretorButton_Rename);
      this.groupBox_Files.Controls.Add(this.velretorButton_CheckXmlFile);
      this.groupBox_Files.Controls.Add(this.velretorButton_Import);
      this.groupBox_Files.Location = new System.Drawing.Point(444, 111);
      this.groupBox_Files.Name = "groupBox_Files";
      this.groupBox_Files.Size = new System.Drawing.Size(151, 132);
      this.groupBox_Files.TabIndex = 27;
      this.groupBox_Files.TabStop = false;
      this.groupBox_Files.Text = "Files";
      // 
      // XmlSettingsView
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.groupBox_Files);
      this.Controls.Add(this.groupBox_Show);
      this.Controls.Add(this.groupBox_Open);
      this.Controls.Add(this.panelRename);
      this.Controls.Add(this.textBox_XmlErrors);
      this.Controls.Add(this.label_XmlErrors);
      this.Controls.Add(this.checkBox_ShowXmlFilesOnly);
      this.Controls.Add(this.label_FileContent);
      this.Controls.Add(this.groupBox_CheckSettings);
      this.Controls.Add(this.listBox_XmlDirectory);
      this.Controls.Add(this.groupBox_XmlBehavior);
      this.Controls.Add(this.treeView_XmlDevices);
      this.Name = "XmlSettingsView";
      this.Size = new System.Drawing.Size(614, 577);
      this.groupBox_XmlBehavior.ResumeLayout(false);
      this.groupBox_XmlBehavior.PerformLayout();
      this.groupBox_CheckSettings.ResumeLayout(false);
      this.groupBox_CheckSettings.PerformLayout();
      this.panelRename.ResumeLayout(false);
      this.panelRename.PerformLayout();
      this.groupBox_Open.ResumeLayout(false);
      this.groupBox_Show.ResumeLayout(false);
      this.groupBox_Files.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.GroupBox groupBox_XmlBehavior;
    private System.Windows.Forms.CheckBox checkBox_ReadXmlDiagnostic;
    private System.Windows.Forms.CheckBox checkBox_SkipSoEDictionary;
    private System.Windows.Forms.RadioButton radioButton_NeverValidate;
    private System.Windows.Forms.RadioButton radioButton_NecessaryValidation;
    private System.Windows.Forms.RadioButton radioButton_AlwaysValidate;
    private TelmeDor.VELRETORButton velretorButton_Rename;
    private TelmeDor.VELRETORButton velretorButton_Import;
    private TelmeDor.VELRETORButton velretorButton_ShowDeviceFiles;
    private TelmeDor.VELRETORButton velretorButton_CheckXmlFile;
    private TelmeDor.VELRETORButton velretorButton_ShowAllDevices;
    private System.Windows.Forms.ListBox listBox_XmlDirectory;
    private System.Windows.Forms.GroupBox groupBox_CheckSettings;
    private TelmeDor.VELRETORButton velretorButton_OpenFile;
    private TelmeDor.VELRETORButton velretorButton_ShowDevicesFromFile;
    private System.Windows.Forms.Label label_FileContent;
    private TelmeDor.VELRETORButton velretorButton_OpenXmlDirectory;
    private System.Windows.Forms.CheckBox checkBox_UseExternalXsd;
    private System.Windows.Forms.CheckBox checkBox_ShowXmlFilesOnly;
    private System.Windows.Forms.TreeView treeView_XmlDevices;
    private System.Windows.Forms.Label label_XmlErrors;
    private System.Windows.Forms.TextBox textBox_XmlErrors;
    private System.Windows.Forms.CheckBox checkBox_CheckWithValidation;
    private System.Windows.Forms.CheckBox checkBox_CheckXmlDictionary;
    private System.Windows.Forms.Panel panelRename;
    private System.Windows.Forms.TextBox textBox_FileName;
    private System.Windows.Forms.Label label_RenameHeader;
    private System.Windows.Forms.Button button_RenameClose;
    private System.Windows.Forms.Button button_RenameOK;
    private System.Windows.Forms.GroupBox groupBox_Open;
    private System.Windows.Forms.GroupBox groupBox_Show;
    private System.Windows.Forms.GroupBox groupBox_Files;
  }
}
