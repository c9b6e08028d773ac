namespace JALDERIO.ECAT
{
    partial class EcatEepromHexView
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
            this.dListViewEeprom = new TelmeDor.DataListView();
            this.nctButton_SaveToFile = new TelmeDor.VELRETORButton();
            this.nctButton_DownloadFromBIN = new TelmeDor.VELRETORButton();
            this.nctButton_DownloadFromXML = new TelmeDor.VELRETORButton();
            this.comboBoxEepromSize = new System.Windows.Forms.ComboBox();
            this.dataListView1 = new TelmeDor.DataListView();
            this.chkBox_WriteEnable = new System.Windows.Forms.CheckBox();
            this.nctLabel1 = new TelmeDor.VELRETORLabel();
            this.progressBarEeprom = new System.Windows.Forms.ProgressBar();
            this.nctLabel_Size = new TelmeDor.VELRETORLabel();
            this.nctButton1 = new TelmeDor.VELRETORButton();
            this.nctButton_Download = new TelmeDor.VELRETORButton();
            this.nctButton2 = new TelmeDor.VELRETORButton();
            this.nctButton_SmartView = new TelmeDor.VELRETORButton();
            this.checkBox_ReloadAfterWrite = new System.Windows.Forms.CheckBox();
            this.nctButton_EnablePDIAccess = new TelmeDor.VELRETORButton();
            this.nctButton_DisablePDIAccess = new TelmeDor.VELRETORButton();
            this.nctButton_CreatenBinFile = new TelmeDor.VELRETORButton();
            this.nctButton_EepromFullErase = new TelmeDor.VELRETORButton();
            this.panel_NewSerialNumber = new System.Windows.Forms.Panel();
            this.button_SerialCancel = new System.Windows.Forms.Button();
            this.checkBox_KeepSerialNumber = new System.Windows.Forms.CheckBox();
            this.textBox_NewSerialNumber = new System.Windows.Forms.TextBox();
            this.label_NewSerial = new System.Windows.Forms.Label();
            this.label_NewSerialHeader = new System.Windows.Forms.Label();
            this.button_SerialOK = new System.Windows.Forms.Button();
            this.button_NewSerialNumberClose = new System.Windows.Forms.Button();
            this.panel_NewSerialNumber.SuspendLayout();
            this.SuspendLayout();
            // 
            // dListViewEeprom
            // 
            this.dListViewEeprom.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dListViewEeprom.AutoScroll = true;
            this.dListViewEeprom.BackColor = System.Drawing.SystemColors.Window;
            this.dListViewEeprom.BackColorAlternating = System.Drawing.SystemColors.ControlLight;
            this.dListViewEeprom.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
            this.dListViewEeprom.CaptionBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.dListViewEeprom.CaptionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.dListViewEeprom.CaptionText = "";
            this.dListViewEeprom.CaptionTextUnit = "";
            this.dListViewEeprom.CaptionVisible = true;
            this.dListViewEeprom.CurrentRowIndex = -1;
            this.dListViewEeprom.DataSource = null;
            this.dListViewEeprom.DataSourceIDIndexToFixText = 0;
            this.dListViewEeprom.EnabledThickColumn = false;
            this.dListViewEeprom.EnabledThickFrame = false;
            this.dListViewEeprom.EnableRowGoto = false;
            this.dListViewEeprom.EnableVisibleAllItem = true;
            this.dListViewEeprom.EnterToNext = true;
            this.dListViewEeprom.Location = new System.Drawing.Point(0, 110);
            this.dListViewEeprom.Name = "dListViewEeprom";
            this.dListViewEeprom.ReadOnly = false;
            this.dListViewEeprom.RowGotoText = "";
            this.dListViewEeprom.RowHeadersCommon = 0;
            this.dListViewEeprom.RowHeadersImageVisible = false;
            this.dListViewEeprom.RowHeadersText = "";
            this.dListViewEeprom.RowHeadersTextMax = "";
            this.dListViewEeprom.RowHeadersVisible = true;
            this.dListViewEeprom.SearchNextNoLabel = false;
            this.dListViewEeprom.SelectFullRow = false;
            this.dListViewEeprom.SelectFullRowSameColor = false;
            this.dListViewEeprom.Size = new System.Drawing.Size(570, 259);
            this.dListViewEeprom.TabIndex = 0;
            this.dListViewEeprom.EventVScrollChanged += new System.EventHandler(this.dListViewEeprom_EventVScrollChanged);
            this.dListViewEeprom.ValidatingData += new TelmeDor.DataListView.CancelDataEventHandler(this.dListViewEeprom_ValidatingData);
            this.dListViewEeprom.Click += new System.EventHandler(this.dListViewEeprom_Click);
            // 
            // nctButton_SaveToFile
            // 
            this.nctButton_SaveToFile.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_SaveToFile.BorderRounded = true;
            this.nctButton_SaveToFile.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.nctButton_SaveToFile.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctButton_SaveToFile.CaptureFocus = true;
            this.nctButton_SaveToFile.EnableBeepByDown = false;
            this.nctButton_SaveToFile.EnableStay = false;
            this.nctButton_SaveToFile.GlyphImage = null;
            this.nctButton_SaveToFile.ImageChangeClick = true;
            this.nctButton_SaveToFile.ImageChecked = false;
            this.nctButton_SaveToFile.ImageFromTwoBitmap = false;
            this.nctButton_SaveToFile.ImageMiddle = false;
            this.nctButton_SaveToFile.ImageNextText = false;
            this.nctButton_SaveToFile.ImageTransparent = false;
            this.nctButton_SaveToFile.ImageZoomFit = false;
            this.nctButton_SaveToFile.Inactiv = false;
            this.nctButton_SaveToFile.InactivVisible = false;
            this.nctButton_SaveToFile.Location = new System.Drawing.Point(275, 10);
            this.nctButton_SaveToFile.Multiline = false;
            this.nctButton_SaveToFile.Name = "nctButton_SaveToFile";
            this.nctButton_SaveToFile.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_SaveToFile.Size = new System.Drawing.Size(127, 25);
            this.nctButton_SaveToFile.TabIndex = 4;
            this.nctButton_SaveToFile.Text = "Save to file";
            this.nctButton_SaveToFile.VisibleFocus = true;
            this.nctButton_SaveToFile.Click += new System.EventHandler(this.nctButton_SaveToFile_Click);
            // 
            // nctButton_DownloadFromBIN
            // 
            this.nctButton_DownloadFromBIN.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_DownloadFromBIN.BorderRounded = true;
            this.nctButton_DownloadFromBIN.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.nctButton_DownloadFromBIN.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctButton_DownloadFromBIN.CaptureFocus = true;
            this.nctButton_DownloadFromBIN.EnableBeepByDown = false;
            this.nctButton_DownloadFromBIN.EnableStay = false;
            this.nctButton_DownloadFromBIN.GlyphImage = null;
            this.nctButton_DownloadFromBIN.ImageChangeClick = true;
            this.nctButton_DownloadFromBIN.ImageChecked = false;
            this.nctButton_DownloadFromBIN.ImageFromTwoBitmap = false;
            this.nctButton_DownloadFromBIN.ImageMiddle = false;
            this.nctButton_DownloadFromBIN.ImageNextText = false;
            this.nctButton_DownloadFromBIN.ImageTransparent = false;
            this.nctButton_DownloadFromBIN.ImageZoomFit = false;
            this.nctButton_DownloadFromBIN.Inactiv = false;
            this.nctButton_DownloadFromBIN.InactivVisible = false;
            this.nctButton_DownloadFromBIN.Location = new System.Drawing.Point(7, 74);
            this.nctButton_DownloadFromBIN.Multiline = false;
            this.nctButton_DownloadFromBIN.Name = "nctButton_DownloadFromBIN";
            this.nctButton_DownloadFromBIN.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_DownloadFromBIN.Size = new System.Drawing.Size(127, 25);
            this.nctButton_DownloadFromBIN.TabIndex = 5;
            this.nctButton_DownloadFromBIN.Text = "Download from BIN";
            this.nctButton_DownloadFromBIN.VisibleFocus = true;
            this.nctButton_DownloadFromBIN.Click += new System.EventHandler(this.nctButton_DownloadFromBIN_Click);
            // 
            // nctButton_DownloadFromXML
            // 
            this.nctButton_DownloadFromXML.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_DownloadFromXML.BorderRounded = true;
            this.nctButton_DownloadFromXML.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.nctButton_DownloadFromXML.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctButton_DownloadFromXML.CaptureFocus = true;
            this.nctButton_DownloadFromXML.EnableBeepByDown = false;
            this.nctButton_DownloadFromXML.EnableStay = false;
            this.nctButton_DownloadFromXML.GlyphImage = null;
            this.nctButton_DownloadFromXML.ImageChangeClick = true;
            this.nctButton_DownloadFromXML.ImageChecked = false;
            this.nctButton_DownloadFromXML.ImageFromTwoBitmap = false;
            this.nctButton_DownloadFromXML.ImageMiddle = false;
            this.nctButton_DownloadFromXML.ImageNextText = false;
            this.nctButton_DownloadFromXML.ImageTransparent = false;
            this.nctButton_DownloadFromXML.ImageZoomFit = false;
            this.nctButton_DownloadFromXML.Inactiv = false;
            this.nctButton_DownloadFromXML.InactivVisible = false;
            this.nctButton_DownloadFromXML.Location = new System.Drawing.Point(7, 42);
            this.nctButton_DownloadFromXML.Multiline = false;
            this.nctButton_DownloadFromXML.Name = "nctButton_DownloadFromXML";
            this.nctButton_DownloadFromXML.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_DownloadFromXML.Size = new System.Drawing.Size(127, 25);
            this.nctButton_DownloadFromXML.TabIndex = 10;
            this.nctButton_DownloadFromXML.Text = "Download from XML";
            this.nctButton_DownloadFromXML.VisibleFocus = true;
            this.nctButton_DownloadFromXML.Click += new System.EventHandler(this.nctButton_DownloadFromXML_Click);
            // 
            // comboBoxEepromSize
            // 
            this.comboBoxEepromSize.Location = new System.Drawing.Point(458, 13);
            this.comboBoxEepromSize.Name = "comboBoxEepromSize";
            this.comboBoxEepromSize.Size = new System.Drawing.Size(76, 21);
            this.comboBoxEepromSize.TabIndex = 11;
            // 
            // dataListView1
            // 
            this.dataListView1.BackColor = System.Drawing.SystemColors.Window;
            this.dataListView1.BackColorAlternating = System.Drawing.SystemColors.ControlLight;
            this.dataListView1.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
            this.dataListView1.CaptionBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.dataListView1.CaptionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.dataListView1.CaptionText = "";
            this.dataListView1.CaptionTextUnit = "";
            this.dataListView1.CaptionVisible = true;
            this.dataListView1.CurrentRowIndex = -1;
            this.dataListView1.DataSource = null;
            this.dataListView1.DataSourceIDIndexToFixText = 0;
            this.dataListView1.EnabledThickColumn = false;
            this.dataListView1.EnabledThickFrame = false;
            this.dataListView1.EnableRowGoto = false;
            this.dataListView1.EnableVisibleAllItem = true;
            this.dataListView1.EnterToNext = true;
            this.dataListView1.Location = new System.Drawing.Point(0, 176);
            this.dataListView1.Name = "dataListView1";
            this.dataListView1.ReadOnly = false;
            this.dataListView1.RowGotoText = "";
            this.dataListView1.RowHeadersCommon = 0;
            this.dataListView1.RowHeadersImageVisible = false;
            this.dataListView1.RowHeadersText = "";
            this.dataListView1.RowHeadersTextMax = "";
            this.dataListView1.RowHeadersVisible = true;
            this.dataListView1.SearchNextNoLabel = false;
            this.dataListView1.SelectFullRow = false;
            this.dataListView1.SelectFullRowSameColor = false;
            this.dataListView1.Size = new System.Drawing.Size(445, 196);
            this.dataListView1.TabIndex = 0;
            // 
            // chkBox_WriteEnable
            // 
            this.chkBox_WriteEnable.Location = new System.Drawing.Point(419, 45);
            this.chkBox_WriteEnable.Name = "chkBox_WriteEnable";
            this.chkBox_WriteEnable.Size = new System.Drawing.Size(148, 20);
            this.chkBox_WriteEnable.TabIndex = 13;
            this.chkBox_WriteEnable.Text = "Enable EEPROM write";
            this.chkBox_WriteEnable.CheckStateChanged += new System.EventHandler(this.chkBox_WriteEnable_CheckStateChanged);
            // 
            // nctLabel1
            // 
            this.nctLabel1.AutoEllipsis = TelmeDor.VELRETORLabel.EllipsisFormat.None;
            this.nctLabel1.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel1.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel1.EnableWrapText = false;
            this.nctLabel1.Location = new System.Drawing.Point(296, 8);
            this.nctLabel1.MultiLine = false;
            this.nctLabel1.Name = "nctLabel1";
            this.nctLabel1.ScrollEnable = false;
            this.nctLabel1.Size = new System.Drawing.Size(82, 20);
            this.nctLabel1.TabIndex = 6;
            this.nctLabel1.Text = "Vendor:";
            this.nctLabel1.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel1.TextImage = null;
            this.nctLabel1.TextMarquee = false;
            this.nctLabel1.VisibleAllText = true;
            // 
            // progressBarEeprom
            // 
            this.progressBarEeprom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBarEeprom.Location = new System.Drawing.Point(40, 225);
            this.progressBarEeprom.Maximum = 1000;
            this.progressBarEeprom.Name = "progressBarEeprom";
            this.progressBarEeprom.Size = new System.Drawing.Size(486, 20);
            this.progressBarEeprom.TabIndex = 21;
            // 
            // nctLabel_Size
            // 
            this.nctLabel_Size.AutoEllipsis = TelmeDor.VELRETORLabel.EllipsisFormat.None;
            this.nctLabel_Size.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_Size.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_Size.EnableWrapText = false;
            this.nctLabel_Size.Location = new System.Drawing.Point(410, 11);
            this.nctLabel_Size.MultiLine = false;
            this.nctLabel_Size.Name = "nctLabel_Size";
            this.nctLabel_Size.ScrollEnable = false;
            this.nctLabel_Size.Size = new System.Drawing.Size(47, 25);
            this.nctLabel_Size.TabIndex = 16;
            this.nctLabel_Size.Text = "Size:";
            this.nctLabel_Size.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_Size.TextImage = null;
            this.nctLabel_Size.TextMarquee = false;
            this.nctLabel_Size.VisibleAllText = true;
            // 
            // nctButton1
            // 
            this.nctButton1.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton1.BorderRounded = true;
            this.nctButton1.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.nctButton1.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctButton1.CaptureFocus = true;
            this.nctButton1.EnableBeepByDown = false;
            this.nctButton1.EnableStay = false;
            this.nctButton1.GlyphImage = null;
            this.nctButton1.ImageChangeClick = true;
            this.nctButton1.ImageChecked = false;
            this.nctButton1.ImageFromTwoBitmap = false;
            this.nctButton1.ImageMiddle = false;
            this.nctButton1.ImageNextText = false;
            this.nctButton1.ImageTransparent = false;
            this.nctButton1.ImageZoomFit = false;
            this.nctButton1.Inactiv = false;
            this.nctButton1.InactivVisible = false;
            this.nctButton1.Location = new System.Drawing.Point(11, 13);
            this.nctButton1.Multiline = false;
            this.nctButton1.Name = "nctButton1";
            this.nctButton1.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton1.Size = new System.Drawing.Size(127, 25);
            this.nctButton1.TabIndex = 4;
            this.nctButton1.Text = "Save to file";
            this.nctButton1.VisibleFocus = true;
            // 
            // nctButton_Download
            // 
            this.nctButton_Download.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_Download.BorderRounded = true;
            this.nctButton_Download.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.nctButton_Download.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctButton_Download.CaptureFocus = true;
            this.nctButton_Download.EnableBeepByDown = false;
            this.nctButton_Download.EnableStay = false;
            this.nctButton_Download.GlyphImage = null;
            this.nctButton_Download.ImageChangeClick = true;
            this.nctButton_Download.ImageChecked = false;
            this.nctButton_Download.ImageFromTwoBitmap = false;
            this.nctButton_Download.ImageMiddle = false;
            this.nctButton_Download.ImageNextText = false;
            this.nctButton_Download.ImageTransparent = false;
            this.nctButton_Download.ImageZoomFit = false;
            this.nctButton_Download.Inactiv = false;
            this.nctButton_Download.InactivVisible = false;
            this.nctButton_Download.Location = new System.Drawing.Point(11, 45);
            this.nctButton_Download.Multiline = false;
            this.nctButton_Download.Name = "nctButton_Download";
            this.nctButton_Download.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_Download.Size = new System.Drawing.Size(127, 25);
            this.nctButton_Download.TabIndex = 10;
            this.nctButton_Download.Text = "Download from XML";
            this.nctButton_Download.VisibleFocus = true;
            // 
            // nctButton2
            // 
            this.nctButton2.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton2.BorderRounded = true;
            this.nctButton2.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.nctButton2.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctButton2.CaptureFocus = true;
            this.nctButton2.EnableBeepByDown = false;
            this.nctButton2.EnableStay = false;
            this.nctButton2.GlyphImage = null;
            this.nctButton2.ImageChangeClick = true;
            this.nctButton2.ImageChecked = false;
            this.nctButton2.ImageFromTwoBitmap = false;
            this.nctButton2.ImageMiddle = false;
            this.nctButton2.ImageNextText = false;
            this.nctButton2.ImageTransparent = false;
            this.nctButton2.ImageZoomFit = false;
            this.nctButton2.Inactiv = false;
            this.nctButton2.InactivVisible = false;
            this.nctButton2.Location = new System.Drawing.Point(11, 78);
            this.nctButton2.Multiline = false;
            this.nctButton2.Name = "nctButton2";
            this.nctButton2.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton2.Size = new System.Drawing.Size(127, 25);
            this.nctButton2.TabIndex = 5;
            this.nctButton2.Text = "Download from BIN";
            this.nctButton2.VisibleFocus = true;
            // 
            // nctButton_SmartView
            // 
            this.nctButton_SmartView.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_SmartView.BorderRounded = true;
            this.nctButton_SmartView.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.nctButton_SmartView.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctButton_SmartView.CaptureFocus = true;
            this.nctButton_SmartView.EnableBeepByDown = false;
            this.nctButton_SmartView.EnableStay = false;
            this.nctButton_SmartView.GlyphImage = null;
            this.nctButton_SmartView.ImageChangeClick = true;
            this.nctButton_SmartView.ImageChecked = false;
            this.nctButton_SmartView.ImageFromTwoBitmap = false;
            this.nctButton_SmartView.ImageMiddle = false;
            this.nctButton_SmartView.ImageNextText = false;
            this.nctButton_SmartView.ImageTransparent = false;
            this.nctButton_SmartView.ImageZoomFit = false;
            this.nctButton_SmartView.Inactiv = false;
            this.nctButton_SmartView.InactivVisible = false;
            this.nctButton_SmartView.Location = new System.Drawing.Point(7, 10);
            this.nctButton_SmartView.Multiline = false;
            this.nctButton_SmartView.Name = "nctButton_SmartView";
            this.nctButton_SmartView.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_SmartView.Size = new System.Drawing.Size(127, 25);
            this.nctButton_SmartView.TabIndex = 18;
            this.nctButton_SmartView.Text = "Smart View";
            this.nctButton_SmartView.VisibleFocus = true;
            this.nctButton_SmartView.Click += new System.EventHandler(this.nctButton_SmartView_Click);
            // 
            // checkBox_ReloadAfterWrite
            // 
            this.checkBox_ReloadAfterWrite.Location = new System.Drawing.Point(419, 77);
            this.checkBox_ReloadAfterWrite.Name = "checkBox_ReloadAfterWrite";
            this.checkBox_ReloadAfterWrite.Size = new System.Drawing.Size(148, 20);
            this.checkBox_ReloadAfterWrite.TabIndex = 20;
            this.checkBox_ReloadAfterWrite.Text = "Reload after write";
            // 
            // nctButton_EnablePDIAccess
            // 
            this.nctButton_EnablePDIAccess.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_EnablePDIAccess.BorderRounded = true;
            this.nctButton_EnablePDIAccess.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.nctButton_EnablePDIAccess.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctButton_EnablePDIAccess.CaptureFocus = true;
            this.nctButton_EnablePDIAccess.EnableBeepByDown = false;
            this.nctButton_EnablePDIAccess.EnableStay = false;
            this.nctButton_EnablePDIAccess.GlyphImage = null;
            this.nctButton_EnablePDIAccess.ImageChangeClick = true;
            this.nctButton_EnablePDIAccess.ImageChecked = false;
            this.nctButton_EnablePDIAccess.ImageFromTwoBitmap = false;
            this.nctButton_EnablePDIAccess.ImageMiddle = false;
            this.nctButton_EnablePDIAccess.ImageNextText = false;
            this.nctButton_EnablePDIAccess.ImageTransparent = false;
            this.nctButton_EnablePDIAccess.ImageZoomFit = false;
            this.nctButton_EnablePDIAccess.Inactiv = false;
            this.nctButton_EnablePDIAccess.InactivVisible = false;
            this.nctButton_EnablePDIAccess.Location = new System.Drawing.Point(141, 42);
            this.nctButton_EnablePDIAccess.Multiline = false;
            this.nctButton_EnablePDIAccess.Name = "nctButton_EnablePDIAccess";
            this.nctButton_EnablePDIAccess.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_EnablePDIAccess.Size = new System.Drawing.Size(127, 25);
            this.nctButton_EnablePDIAccess.TabIndex = 22;
            this.nctButton_EnablePDIAccess.Text = "Enable PDI access";
            this.nctButton_EnablePDIAccess.VisibleFocus = true;
            this.nctButton_EnablePDIAccess.Click += new System.EventHandler(this.nctButton_EnablePDIAccess_Click);
            // 
            // nctButton_DisablePDIAccess
            // 
            this.nctButton_DisablePDIAccess.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_DisablePDIAccess.BorderRounded = true;
            this.nctButton_DisablePDIAccess.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.nctButton_DisablePDIAccess.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctButton_DisablePDIAccess.CaptureFocus = true;
            this.nctButton_DisablePDIAccess.EnableBeepByDown = false;
            this.nctButton_DisablePDIAccess.EnableStay = false;
            this.nctButton_DisablePDIAccess.GlyphImage = null;
            this.nctButton_DisablePDIAccess.ImageChangeClick = true;
            this.nctButton_DisablePDIAccess.ImageChecked = false;
            this.nctButton_DisablePDIAccess.ImageFromTwoBitmap = false;
            this.nctButton_DisablePDIAccess.ImageMiddle = false;
            this.nctButton_DisablePDIAccess.ImageNextText = false;
            this.nctButton_DisablePDIAccess.ImageTransparent = false;
            this.nctButton_DisablePDIAccess.ImageZoomFit = false;
            this.nctButton_DisablePDIAccess.Inactiv = false;
            this.nctButton_DisablePDIAccess.InactivVisible = false;
            this.nctButton_DisablePDIAccess.Location = new System.Drawing.Point(141, 74);
            this.nctButton_DisablePDIAccess.Multiline = false;
            this.nctButton_DisablePDIAccess.Name = "nctButton_DisablePDIAccess";
            this.nctButton_DisablePDIAccess.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_DisablePDIAccess.Size = new System.Drawing.Size(127, 25);
            this.nctButton_DisablePDIAccess.TabIndex = 23;
            this.nctButton_DisablePDIAccess.Text = "Disable PDI access";
            this.nctButton_DisablePDIAccess.VisibleFocus = true;
            this.nctButton_DisablePDIAccess.Click += new System.EventHandler(this.nctButton_DisablePDIAccess_Click);
            // 
            // nctButton_CreatenBinFile
            // 
            this.nctButton_CreatenBinFile.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_CreatenBinFile.BorderRounded = true;
            this.nctButton_CreatenBinFile.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.nctButton_CreatenBinFile.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctButton_CreatenBinFile.CaptureFocus = true;
            this.nctButton_CreatenBinFile.EnableBeepByDown = false;
            this.nctButton_CreatenBinFile.EnableStay = false;
            this.nctButton_CreatenBinFile.GlyphImage = null;
            this.nctButton_CreatenBinFile.ImageChangeClick = true;
            this.nctButton_CreatenBinFile.ImageChecked = false;
            this.nctButton_CreatenBinFile.ImageFromTwoBitmap = false;
            this.nctButton_CreatenBinFile.ImageMiddle = false;
            this.nctButton_CreatenBinFile.ImageNextText = false;
            this.nctButton_CreatenBinFile.ImageTransparent = false;
            this.nctButton_CreatenBinFile.ImageZoomFit = false;
            this.nctButton_CreatenBinFile.Inactiv = false;
            this.nctButton_CreatenBinFile.InactivVisible = false;
            this.nctButton_CreatenBinFile.Location = new System.Drawing.Point(141, 10);
            this.nctButton_CreatenBinFile.Multiline = false;
            this.nctButton_CreatenBinFile.Name = "nctButton_CreatenBinFile";
            this.nctButton_CreatenBinFile.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_CreatenBinFile.Size = new System.Drawing.Size(127, 25);
            this.nctButton_CreatenBinFile.TabIndex = 24;
            this.nctButton_CreatenBinFile.Text = "Create BIN file";
            this.nctButton_CreatenBinFile.VisibleFocus = true;
            this.nctButton_CreatenBinFile.Click += new System.EventHandler(this.nctButton_DownloadFromXML_Click);
            // 
            // nctButton_EepromFullErase
            // 
            this.nctButton_EepromFullErase.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_EepromFullErase.BorderRounded = true;
            this.nctButton_EepromFullErase.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.nctButton_EepromFullErase.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctButton_EepromFullErase.CaptureFocus = true;
            this.nctButton_EepromFullErase.EnableBeepByDown = false;
            this.nctButton_EepromFullErase.EnableStay = false;
            this.nctButton_EepromFullErase.GlyphImage = null;
            this.nctButton_EepromFullErase.ImageChangeClick = true;
            this.nctButton_EepromFullErase.ImageChecked = false;
            this.nctButton_EepromFullErase.ImageFromTwoBitmap = false;
            this.nctButton_EepromFullErase.ImageMiddle = false;
            this.nctButton_EepromFullErase.ImageNextText = false;
            this.nctButton_EepromFullErase.ImageTransparent = false;
            this.nctButton_EepromFullErase.ImageZoomFit = false;
            this.nctButton_EepromFullErase.Inactiv = false;
            this.nctButton_EepromFullErase.InactivVisible = false;
            this.nctButton_EepromFullErase.Location = new System.Drawing.Point(275, 42);
            this.nctButton_EepromFullErase.Multiline = false;
            this.nctButton_EepromFullErase.Name = "nctButton_EepromFullErase";
            this.nctButton_EepromFullErase.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_EepromFullErase.Size = new System.Drawing.Size(127, 25);
            this.nctButton_EepromFullErase.TabIndex = 25;
            this.nctButton_EepromFullErase.Text = "Full erase";
            this.nctButton_EepromFullErase.VisibleFocus = true;
            this.nctButton_EepromFullErase.Click += new System.EventHandler(this.nctButton_EepromFullErase_Click);
            // 
            // panel_NewSerialNumber
            // 
            this.panel_NewSerialNumber.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_NewSerialNumber.Controls.Add(this.button_SerialCancel);
            this.panel_NewSerialNumber.Controls.Add(this.checkBox_KeepSerialNumber);
            this.panel_NewSerialNumber.Controls.Add(this.textBox_NewSerialNumber);
            this.panel_NewSerialNumber.Controls.Add(this.label_NewSerial);
            this.panel_NewSerialNumber.Controls.Add(this.label_NewSerialHeader);
            this.panel_NewSerialNumber.Controls.Add(this.button_SerialOK);
            this.panel_NewSerialNumber.Controls.Add(this.button_NewSerialNumberClose);
            this.panel_NewSerialNumber.Location = new System.Drawing.Point(135, 178);
            this.panel_NewSerialNumber.Name = "panel_NewSerialNumber";
            this.panel_NewSerialNumber.Size = new System.Drawing.Size(286, 140);
            this.panel_NewSerialNumber.TabIndex = 13;
            // 
            // button_SerialCancel
            // 
            this.button_SerialCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_SerialCancel.Location = new System.Drawing.Point(152, 97);
            this.button_SerialCancel.Name = "button_SerialCancel";
            this.button_SerialCancel.Size = new System.Drawing.Size(60, 25);
            this.button_SerialCancel.TabIndex = 47;
            this.button_SerialCancel.Text = "Cancel";
            this.button_SerialCancel.UseVisualStyleBackColor = true;
            this.button_SerialCancel.Click += new System.EventHandler(this.button_SerialCancel_Click);
            // 
            // checkBox_KeepSerialNumber
            // 
            this.checkBox_KeepSerialNumber.AutoSize = true;
            this.checkBox_KeepSerialNumber.Location = new System.Drawing.Point(56, 71);
            this.checkBox_KeepSerialNumber.Name = "checkBox_KeepSerialNumber";
            this.checkBox_KeepSerialNumber.Size = new System.Drawing.Size(175, 17);
            this.checkBox_KeepSerialNumber.TabIndex = 46;
            this.checkBox_KeepSerialNumber.Text = "Eredeti sorozatszám megtartása";
            this.checkBox_KeepSerialNumber.UseVisualStyleBackColor = true;
            this.checkBox_KeepSerialNumber.CheckedChanged += new System.EventHandler(this.checkBox_KeepSerialNumber_CheckedChanged);
            // 
            // textBox_NewSerialNumber
            // 
            this.textBox_NewSerialNumber.Location = new System.Drawing.Point(129, 42);
            this.textBox_NewSerialNumber.Name = "textBox_NewSerialNumber";
            this.textBox_NewSerialNumber.Size = new System.Drawing.Size(100, 20);
            this.textBox_NewSerialNumber.TabIndex = 45;
            this.textBox_NewSerialNumber.Text = "0xFFFFFFFF";
            // 
            // label_NewSerial
            // 
            this.label_NewSerial.AutoSize = true;
            this.label_NewSerial.Location = new System.Drawing.Point(54, 45);
            this.label_NewSerial.Name = "label_NewSerial";
            this.label_NewSerial.Size = new System.Drawing.Size(70, 13);
            this.label_NewSerial.TabIndex = 43;
            this.label_NewSerial.Text = "Sorozatszám:";
            // 
            // label_NewSerialHeader
            // 
            this.label_NewSerialHeader.AutoSize = true;
            this.label_NewSerialHeader.Location = new System.Drawing.Point(5, 7);
            this.label_NewSerialHeader.Name = "label_NewSerialHeader";
            this.label_NewSerialHeader.Size = new System.Drawing.Size(178, 13);
            this.label_NewSerialHeader.TabIndex = 42;
            this.label_NewSerialHeader.Text = "Eszköz sorozatszámának megadása";
            // 
            // button_SerialOK
            // 
            this.button_SerialOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_SerialOK.Location = new System.Drawing.Point(74, 97);
            this.button_SerialOK.Name = "button_SerialOK";
            this.button_SerialOK.Size = new System.Drawing.Size(60, 25);
            this.button_SerialOK.TabIndex = 24;
            this.button_SerialOK.Text = "OK";
            this.button_SerialOK.UseVisualStyleBackColor = true;
            this.button_SerialOK.Click += new System.EventHandler(this.button_SerialOK_Click);
            // 
            // button_NewSerialNumberClose
            // 
            this.button_NewSerialNumberClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_NewSerialNumberClose.Location = new System.Drawing.Point(241, 7);
            this.button_NewSerialNumberClose.Name = "button_NewSerialNumberClose";
            this.button_NewSerialNumberClose.Size = new System.Drawing.Size(35, 23);
            this.button_NewSerialNumberClose.TabIndex = 40;
            this.button_NewSerialNumberClose.Text = "X";
            this.button_NewSerialNumberClose.UseVisualStyleBackColor = true;
            this.button_NewSerialNumberClose.Click += new System.EventHandler(this.button_NewSerialNumberClose_Click);
            // 
            // EcatEepromHexView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panel_NewSerialNumber);
            this.Controls.Add(this.nctButton_EepromFullErase);
            this.Controls.Add(this.nctButton_CreatenBinFile);
            this.Controls.Add(this.nctButton_DisablePDIAccess);
            this.Controls.Add(this.nctButton_EnablePDIAccess);
            this.Controls.Add(this.checkBox_ReloadAfterWrite);
            this.Controls.Add(this.nctButton_SmartView);
            this.Controls.Add(this.nctLabel_Size);
            this.Controls.Add(this.progressBarEeprom);
            this.Controls.Add(this.chkBox_WriteEnable);
            this.Controls.Add(this.comboBoxEepromSize);
            this.Controls.Add(this.nctButton_DownloadFromXML);
            this.Controls.Add(this.nctButton_DownloadFromBIN);
            this.Controls.Add(this.nctButton_SaveToFile);
            this.Controls.Add(this.dListViewEeprom);
            this.Name = "EcatEepromHexView";
            this.Size = new System.Drawing.Size(570, 372);
            this.panel_NewSerialNumber.ResumeLayout(false);
            this.panel_NewSerialNumber.PerformLayout();
            this.ResumeLayout(false);
        }

        private TelmeDor.DataListView dListViewEeprom;
        private TelmeDor.VELRETORButton nctButton_SaveToFile;
        private TelmeDor.VELRETORButton nctButton_DownloadFromBIN;
        private TelmeDor.VELRETORButton nctButton_DownloadFromXML;
        private System.Windows.Forms.ComboBox comboBoxEepromSize;
        private TelmeDor.DataListView dataListView1;
        private System.Windows.Forms.CheckBox chkBox_WriteEnable;
        private TelmeDor.VELRETORLabel nctLabel1;
        private System.Windows.Forms.ProgressBar progressBarEeprom;
        private TelmeDor.VELRETORLabel nctLabel_Size;
        private TelmeDor.VELRETORButton nctButton1;
        private TelmeDor.VELRETORButton nctButton_Download;
        private TelmeDor.VELRETORButton nctButton2;
        private TelmeDor.VELRETORButton nctButton_SmartView;
        private System.Windows.Forms.CheckBox checkBox_ReloadAfterWrite;
        private TelmeDor.VELRETORButton nctButton_EnablePDIAccess;
        private TelmeDor.VELRETORButton nctButton_DisablePDIAccess;
        private TelmeDor.VELRETORButton nctButton_CreatenBinFile;
        private TelmeDor.VELRETORButton nctButton_EepromFullErase;
        private System.Windows.Forms.Panel panel_NewSerialNumber;
        private System.Windows.Forms.Button button_SerialCancel;
        private System.Windows.Forms.CheckBox checkBox_KeepSerialNumber;
        private System.Windows.Forms.TextBox textBox_NewSerialNumber;
        private System.Windows.Forms.Label label_NewSerial;
        private System.Windows.Forms.Label label_NewSerialHeader;
        private System.Windows.Forms.Button button_SerialOK;
        private System.Windows.Forms.Button button_NewSerialNumberClose;
    }
}
