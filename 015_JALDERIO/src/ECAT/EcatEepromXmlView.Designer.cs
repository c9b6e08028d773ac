namespace JALDERIO.ECAT
{
    partial class EcatEepromXmlView
    {
        private System.ComponentModel.IContainer components;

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
            this.components = new System.ComponentModel.Container();
            this.nctButton_OK = new TelmeDor.VELRETORButton();
            this.listBox_HexView = new System.Windows.Forms.ListBox();
            this.nctButton_CategoryUp = new TelmeDor.VELRETORButton();
            this.nctButton_CategoryDown = new TelmeDor.VELRETORButton();
            this.nctLabel_SiiContent = new TelmeDor.VELRETORLabel();
            this.checkBox_CloseFFFF = new System.Windows.Forms.CheckBox();
            this.checkBox_PaddingSize = new System.Windows.Forms.CheckBox();
            this.listBox_SelectedCatContent = new System.Windows.Forms.ListBox();
            this.nctPanel_Protocols = new TelmeDor.VELRETORPanel(this.components);
            this.checkBox_AoE = new System.Windows.Forms.CheckBox();
            this.checkBox_EoE = new System.Windows.Forms.CheckBox();
            this.checkBox_VoE = new System.Windows.Forms.CheckBox();
            this.checkBox_FoE = new System.Windows.Forms.CheckBox();
            this.checkBox_CoE = new System.Windows.Forms.CheckBox();
            this.checkBox_SoE = new System.Windows.Forms.CheckBox();
            this.nctLabel_SelCatContent = new TelmeDor.VELRETORLabel();
            this.dataListViewCategory = new TelmeDor.DataListView();
            this.nctPanel_Category = new TelmeDor.VELRETORPanel(this.components);
            this.nctPanel_Details = new TelmeDor.VELRETORPanel(this.components);
            this.checkBox_TwinCATCompatibility = new System.Windows.Forms.CheckBox();
            this.checkBox_SoEChannel = new System.Windows.Forms.CheckBox();
            this.nctPanel_Language = new TelmeDor.VELRETORPanel(this.components);
            this.checkBox_DcDescription = new System.Windows.Forms.CheckBox();
            this.comboBox_Language = new System.Windows.Forms.ComboBox();
            this.nctLabel_Language = new TelmeDor.VELRETORLabel();
            this.nctLabel_Encoding = new TelmeDor.VELRETORLabel();
            this.comboBox_Encoding = new System.Windows.Forms.ComboBox();
            this.nctPanel_Closing = new TelmeDor.VELRETORPanel(this.components);
            this.comboBox_PaddigSize = new System.Windows.Forms.ComboBox();
            this.nctPanel_Version = new TelmeDor.VELRETORPanel(this.components);
            this.nctLabel_PhysicalSize = new TelmeDor.VELRETORLabel();
            this.nctLabel_GeneratedSize = new TelmeDor.VELRETORLabel();
            this.nctLabel_EepromVersion = new TelmeDor.VELRETORLabel();
            this.nctLabel_FileSize = new TelmeDor.VELRETORLabel();
            this.numTextBox_EepromVersion = new TelmeDor.NumericTextBox();
            this.numTextBox_PhysicalSize = new TelmeDor.NumericTextBox();
            this.numTextBox_GeneratedSize = new TelmeDor.NumericTextBox();
            this.numTextBox_FileSize = new TelmeDor.NumericTextBox();
            this.checkBox_OverWriteXmlCat = new System.Windows.Forms.CheckBox();
            this.nctButton_Close = new TelmeDor.VELRETORButton();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.nctLabel_Protocols = new TelmeDor.VELRETORLabel();
            this.ClientPanel.SuspendLayout();
            this.nctPanel_Protocols.SuspendLayout();
            this.nctPanel_Category.SuspendLayout();
            this.nctPanel_Details.SuspendLayout();
            this.nctPanel_Language.SuspendLayout();
            this.nctPanel_Closing.SuspendLayout();
            this.nctPanel_Version.SuspendLayout();
            this.SuspendLayout();
            // 
            // captionBar
            // 
            this.captionBar.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular);
            this.captionBar.Size = new System.Drawing.Size(539, 22);
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.nctPanel_Details);
            this.ClientPanel.Controls.Add(this.nctPanel_Protocols);
            this.ClientPanel.Controls.Add(this.nctPanel_Category);
            this.ClientPanel.Controls.Add(this.listBox_SelectedCatContent);
            this.ClientPanel.Controls.Add(this.nctButton_CategoryDown);
            this.ClientPanel.Controls.Add(this.nctButton_CategoryUp);
            this.ClientPanel.Controls.Add(this.listBox_HexView);
            this.ClientPanel.Controls.Add(this.nctButton_OK);
            this.ClientPanel.Controls.Add(this.nctLabel_SiiContent);
            this.ClientPanel.Controls.Add(this.nctLabel_SelCatContent);
            this.ClientPanel.Controls.Add(this.nctLabel_Protocols);
            this.ClientPanel.Size = new System.Drawing.Size(539, 601);
            // 
            // nctButton_OK
            // 
            this.nctButton_OK.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_OK.BorderRounded = true;
            this.nctButton_OK.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.nctButton_OK.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctButton_OK.CaptureFocus = true;
            this.nctButton_OK.EnableBeepByDown = false;
            this.nctButton_OK.EnableStay = false;
            this.nctButton_OK.ImageChangeClick = true;
            this.nctButton_OK.ImageChecked = false;
            this.nctButton_OK.ImageFromTwoBitmap = false;
            this.nctButton_OK.ImageMiddle = false;
            this.nctButton_OK.ImageNextText = false;
            this.nctButton_OK.ImageTransparent = false;
            this.nctButton_OK.ImageZoomFit = false;
            this.nctButton_OK.Inactiv = false;
            this.nctButton_OK.InactivVisible = false;
            this.nctButton_OK.Location = new System.Drawing.Point(419, 564);
            this.nctButton_OK.Multiline = false;
            this.nctButton_OK.Name = "nctButton_OK";
            this.nctButton_OK.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_OK.Size = new System.Drawing.Size(117, 30);
            this.nctButton_OK.TabIndex = 2;
            this.nctButton_OK.Text = "OK";
            this.nctButton_OK.VisibleFocus = true;
            this.nctButton_OK.Click += new System.EventHandler(this.nctButton_OK_Click);
            // 
            // listBox_HexView
            // 
            this.listBox_HexView.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular);
            this.listBox_HexView.Location = new System.Drawing.Point(3, 17);
            this.listBox_HexView.Name = "listBox_HexView";
            this.listBox_HexView.Size = new System.Drawing.Size(533, 142);
            this.listBox_HexView.TabIndex = 3;
            // 
            // nctButton_CategoryUp
            // 
            this.nctButton_CategoryUp.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_CategoryUp.BorderRounded = true;
            this.nctButton_CategoryUp.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.nctButton_CategoryUp.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctButton_CategoryUp.CaptureFocus = true;
            this.nctButton_CategoryUp.EnableBeepByDown = false;
            this.nctButton_CategoryUp.EnableStay = false;
            this.nctButton_CategoryUp.ImageChangeClick = true;
            this.nctButton_CategoryUp.ImageChecked = false;
            this.nctButton_CategoryUp.ImageFromTwoBitmap = false;
            this.nctButton_CategoryUp.ImageMiddle = false;
            this.nctButton_CategoryUp.ImageNextText = false;
            this.nctButton_CategoryUp.ImageTransparent = false;
            this.nctButton_CategoryUp.ImageZoomFit = false;
            this.nctButton_CategoryUp.Inactiv = false;
            this.nctButton_CategoryUp.InactivVisible = false;
            this.nctButton_CategoryUp.Location = new System.Drawing.Point(132, 211);
            this.nctButton_CategoryUp.Multiline = false;
            this.nctButton_CategoryUp.Name = "nctButton_CategoryUp";
            this.nctButton_CategoryUp.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_CategoryUp.Size = new System.Drawing.Size(32, 32);
            this.nctButton_CategoryUp.TabIndex = 5;
            this.nctButton_CategoryUp.Text = "/\\";
            this.nctButton_CategoryUp.VisibleFocus = true;
            this.nctButton_CategoryUp.Click += new System.EventHandler(this.nctButton_CategoryUp_Click);
            // 
            // nctButton_CategoryDown
            // 
            this.nctButton_CategoryDown.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_CategoryDown.BorderRounded = true;
            this.nctButton_CategoryDown.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.nctButton_CategoryDown.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctButton_CategoryDown.CaptureFocus = true;
            this.nctButton_CategoryDown.EnableBeepByDown = false;
            this.nctButton_CategoryDown.EnableStay = false;
            this.nctButton_CategoryDown.ImageChangeClick = true;
            this.nctButton_CategoryDown.ImageChecked = false;
            this.nctButton_CategoryDown.ImageFromTwoBitmap = false;
            this.nctButton_CategoryDown.ImageMiddle = false;
            this.nctButton_CategoryDown.ImageNextText = false;
            this.nctButton_CategoryDown.ImageTransparent = false;
            this.nctButton_CategoryDown.ImageZoomFit = false;
            this.nctButton_CategoryDown.Inactiv = false;
            this.nctButton_CategoryDown.InactivVisible = false;
            this.nctButton_CategoryDown.Location = new System.Drawing.Point(132, 364);
            this.nctButton_CategoryDown.Multiline = false;
            this.nctButton_CategoryDown.Name = "nctButton_CategoryDown";
            this.nctButton_CategoryDown.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_CategoryDown.Size = new System.Drawing.Size(32, 32);
            this.nctButton_CategoryDown.TabIndex = 6;
            this.nctButton_CategoryDown.Text = "\\/";
            this.nctButton_CategoryDown.VisibleFocus = true;
            this.nctButton_CategoryDown.Click += new System.EventHandler(this.nctButton_CategoryDown_Click);
            // 
            // nctLabel_SiiContent
            // 
            this.nctLabel_SiiContent.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_SiiContent.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_SiiContent.Location = new System.Drawing.Point(5, -1);
            this.nctLabel_SiiContent.MultiLine = false;
            this.nctLabel_SiiContent.Name = "nctLabel_SiiContent";
            this.nctLabel_SiiContent.ScrollEnable = false;
            this.nctLabel_SiiContent.Size = new System.Drawing.Size(226, 20);
            this.nctLabel_SiiContent.TabIndex = 7;
            this.nctLabel_SiiContent.Text = "Generated EEPROM content:";
            this.nctLabel_SiiContent.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.BottomLeft;
            this.nctLabel_SiiContent.VisibleAllText = true;
            // 
            // checkBox_CloseFFFF
            // 
            this.checkBox_CloseFFFF.Location = new System.Drawing.Point(6, 30);
            this.checkBox_CloseFFFF.Name = "checkBox_CloseFFFF";
            this.checkBox_CloseFFFF.Size = new System.Drawing.Size(270, 20);
            this.checkBox_CloseFFFF.TabIndex = 8;
            this.checkBox_CloseFFFF.Text = "Close EEPROM content with 0xFFFF";
            this.checkBox_CloseFFFF.CheckStateChanged += new System.EventHandler(this.checkBox_CloseFFFF_CheckStateChanged);
            // 
            // checkBox_PaddingSize
            // 
            this.checkBox_PaddingSize.Location = new System.Drawing.Point(6, 5);
            this.checkBox_PaddingSize.Name = "checkBox_PaddingSize";
            this.checkBox_PaddingSize.Size = new System.Drawing.Size(220, 20);
            this.checkBox_PaddingSize.TabIndex = 9;
            this.checkBox_PaddingSize.Text = "Padding size to power of two";
            this.checkBox_PaddingSize.CheckStateChanged += new System.EventHandler(this.checkBox_PaddingSize_CheckStateChanged);
            // 
            // listBox_SelectedCatContent
            // 
            this.listBox_SelectedCatContent.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular);
            this.listBox_SelectedCatContent.Location = new System.Drawing.Point(169, 482);
            this.listBox_SelectedCatContent.Name = "listBox_SelectedCatContent";
            this.listBox_SelectedCatContent.Size = new System.Drawing.Size(366, 86);
            this.listBox_SelectedCatContent.TabIndex = 10;
            // 
            // nctPanel_Protocols
            // 
            this.nctPanel_Protocols.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctPanel_Protocols.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.Single;
            this.nctPanel_Protocols.Controls.Add(this.checkBox_AoE);
            this.nctPanel_Protocols.Controls.Add(this.checkBox_EoE);
            this.nctPanel_Protocols.Controls.Add(this.checkBox_VoE);
            this.nctPanel_Protocols.Controls.Add(this.checkBox_FoE);
            this.nctPanel_Protocols.Controls.Add(this.checkBox_CoE);
            this.nctPanel_Protocols.Controls.Add(this.checkBox_SoE);
            this.nctPanel_Protocols.Location = new System.Drawing.Point(6, 482);
            this.nctPanel_Protocols.Name = "nctPanel_Protocols";
            this.nctPanel_Protocols.Size = new System.Drawing.Size(119, 78);
            // 
            // checkBox_AoE
            // 
            this.checkBox_AoE.Location = new System.Drawing.Point(65, 53);
            this.checkBox_AoE.Name = "checkBox_AoE";
            this.checkBox_AoE.Size = new System.Drawing.Size(51, 20);
            this.checkBox_AoE.TabIndex = 12;
            this.checkBox_AoE.Text = "AoE";
            // 
            // checkBox_EoE
            // 
            this.checkBox_EoE.Location = new System.Drawing.Point(8, 53);
            this.checkBox_EoE.Name = "checkBox_EoE";
            this.checkBox_EoE.Size = new System.Drawing.Size(51, 20);
            this.checkBox_EoE.TabIndex = 12;
            this.checkBox_EoE.Text = "EoE";
            // 
            // checkBox_VoE
            // 
            this.checkBox_VoE.Location = new System.Drawing.Point(65, 30);
            this.checkBox_VoE.Name = "checkBox_VoE";
            this.checkBox_VoE.Size = new System.Drawing.Size(51, 20);
            this.checkBox_VoE.TabIndex = 12;
            this.checkBox_VoE.Text = "VoE";
            // 
            // checkBox_FoE
            // 
            this.checkBox_FoE.Location = new System.Drawing.Point(8, 30);
            this.checkBox_FoE.Name = "checkBox_FoE";
            this.checkBox_FoE.Size = new System.Drawing.Size(51, 20);
            this.checkBox_FoE.TabIndex = 12;
            this.checkBox_FoE.Text = "FoE";
            // 
            // checkBox_CoE
            // 
            this.checkBox_CoE.Location = new System.Drawing.Point(65, 7);
            this.checkBox_CoE.Name = "checkBox_CoE";
            this.checkBox_CoE.Size = new System.Drawing.Size(51, 20);
            this.checkBox_CoE.TabIndex = 1;
            this.checkBox_CoE.Text = "CoE";
            this.checkBox_CoE.CheckStateChanged += new System.EventHandler(this.checkBox_CoE_CheckStateChanged);
            // 
            // checkBox_SoE
            // 
            this.checkBox_SoE.Location = new System.Drawing.Point(8, 7);
            this.checkBox_SoE.Name = "checkBox_SoE";
            this.checkBox_SoE.Size = new System.Drawing.Size(51, 20);
            this.checkBox_SoE.TabIndex = 0;
            this.checkBox_SoE.Text = "SoE";
            // 
            // nctLabel_SelCatContent
            // 
            this.nctLabel_SelCatContent.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_SelCatContent.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_SelCatContent.Location = new System.Drawing.Point(169, 458);
            this.nctLabel_SelCatContent.MultiLine = false;
            this.nctLabel_SelCatContent.Name = "nctLabel_SelCatContent";
            this.nctLabel_SelCatContent.ScrollEnable = false;
            this.nctLabel_SelCatContent.Size = new System.Drawing.Size(366, 24);
            this.nctLabel_SelCatContent.TabIndex = 12;
            this.nctLabel_SelCatContent.Text = "Selected category content:";
            this.nctLabel_SelCatContent.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.BottomLeft;
            this.nctLabel_SelCatContent.VisibleAllText = true;
            // 
            // dataListViewCategory
            // 
            this.dataListViewCategory.Location = new System.Drawing.Point(3, 3);
            this.dataListViewCategory.Name = "dataListViewCategory";
            this.dataListViewCategory.Size = new System.Drawing.Size(116, 293);
            this.dataListViewCategory.TabIndex = 14;
            this.dataListViewCategory.Click += new System.EventHandler(this.dataListViewCategory_Click);
            this.dataListViewCategory.Validating += new System.ComponentModel.CancelEventHandler(this.dataListViewCategory_Validating);
            this.dataListViewCategory.Validated += new System.EventHandler(this.dataListViewCategory_Validated);
            this.dataListViewCategory.ValidatingData += new TelmeDor.DataListView.CancelDataEventHandler(this.dataListViewCategory_ValidatingData);
            // 
            // nctPanel_Category
            // 
            this.nctPanel_Category.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctPanel_Category.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.Single;
            this.nctPanel_Category.Controls.Add(this.dataListViewCategory);
            this.nctPanel_Category.Location = new System.Drawing.Point(3, 161);
            this.nctPanel_Category.Name = "nctPanel_Category";
            this.nctPanel_Category.Size = new System.Drawing.Size(122, 300);
            // 
            // nctPanel_Details
            // 
            this.nctPanel_Details.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctPanel_Details.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.Single;
            this.nctPanel_Details.Controls.Add(this.checkBox_TwinCATCompatibility);
            this.nctPanel_Details.Controls.Add(this.checkBox_SoEChannel);
            this.nctPanel_Details.Controls.Add(this.nctPanel_Language);
            this.nctPanel_Details.Controls.Add(this.nctPanel_Closing);
            this.nctPanel_Details.Controls.Add(this.nctPanel_Version);
            this.nctPanel_Details.Controls.Add(this.checkBox_OverWriteXmlCat);
            this.nctPanel_Details.Location = new System.Drawing.Point(169, 161);
            this.nctPanel_Details.Name = "nctPanel_Details";
            this.nctPanel_Details.Size = new System.Drawing.Size(366, 300);
            // 
            // checkBox_TwinCATCompatibility
            // 
            this.checkBox_TwinCATCompatibility.Location = new System.Drawing.Point(10, 276);
            this.checkBox_TwinCATCompatibility.Name = "checkBox_TwinCATCompatibility";
            this.checkBox_TwinCATCompatibility.Size = new System.Drawing.Size(202, 20);
            this.checkBox_TwinCATCompatibility.TabIndex = 32;
            this.checkBox_TwinCATCompatibility.Text = "TwinCAT compatibility";
            this.checkBox_TwinCATCompatibility.CheckStateChanged += new System.EventHandler(this.checkBox_TwinCATCompatibility_CheckStateChanged);
            // 
            // checkBox_SoEChannel
            // 
            this.checkBox_SoEChannel.Location = new System.Drawing.Point(209, 251);
            this.checkBox_SoEChannel.Name = "checkBox_SoEChannel";
            this.checkBox_SoEChannel.Size = new System.Drawing.Size(152, 20);
            this.checkBox_SoEChannel.TabIndex = 28;
            this.checkBox_SoEChannel.Text = "Save SoE Channel Nr.";
            this.checkBox_SoEChannel.CheckStateChanged += new System.EventHandler(this.checkBox_SoEChannel_CheckStateChanged);
            // 
            // nctPanel_Language
            // 
            this.nctPanel_Language.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctPanel_Language.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.Single;
            this.nctPanel_Language.Controls.Add(this.checkBox_DcDescription);
            this.nctPanel_Language.Controls.Add(this.comboBox_Language);
            this.nctPanel_Language.Controls.Add(this.nctLabel_Language);
            this.nctPanel_Language.Controls.Add(this.nctLabel_Encoding);
            this.nctPanel_Language.Controls.Add(this.comboBox_Encoding);
            this.nctPanel_Language.Location = new System.Drawing.Point(4, 180);
            this.nctPanel_Language.Name = "nctPanel_Language";
            this.nctPanel_Language.Size = new System.Drawing.Size(357, 65);
            // 
            // checkBox_DcDescription
            // 
            this.checkBox_DcDescription.Location = new System.Drawing.Point(205, 8);
            this.checkBox_DcDescription.Name = "checkBox_DcDescription";
            this.checkBox_DcDescription.Size = new System.Drawing.Size(150, 20);
            this.checkBox_DcDescription.TabIndex = 28;
            this.checkBox_DcDescription.Text = "Save DC Desc. texts";
            // 
            // comboBox_Language
            // 
            this.comboBox_Language.Location = new System.Drawing.Point(78, 35);
            this.comboBox_Language.Name = "comboBox_Language";
            this.comboBox_Language.Size = new System.Drawing.Size(274, 23);
            this.comboBox_Language.TabIndex = 25;
            this.comboBox_Language.SelectedIndexChanged += new System.EventHandler(this.comboBox_Language_SelectedIndexChanged);
            // 
            // nctLabel_Language
            // 
            this.nctLabel_Language.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_Language.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_Language.Location = new System.Drawing.Point(6, 36);
            this.nctLabel_Language.MultiLine = false;
            this.nctLabel_Language.Name = "nctLabel_Language";
            this.nctLabel_Language.ScrollEnable = false;
            this.nctLabel_Language.Size = new System.Drawing.Size(66, 20);
            this.nctLabel_Language.TabIndex = 23;
            this.nctLabel_Language.Text = "Language:";
            this.nctLabel_Language.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_Language.VisibleAllText = true;
            // 
            // nctLabel_Encoding
            // 
            this.nctLabel_Encoding.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_Encoding.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_Encoding.Location = new System.Drawing.Point(5, 9);
            this.nctLabel_Encoding.MultiLine = false;
            this.nctLabel_Encoding.Name = "nctLabel_Encoding";
            this.nctLabel_Encoding.ScrollEnable = false;
            this.nctLabel_Encoding.Size = new System.Drawing.Size(67, 20);
            this.nctLabel_Encoding.TabIndex = 24;
            this.nctLabel_Encoding.Text = "Encoding:";
            this.nctLabel_Encoding.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_Encoding.VisibleAllText = true;
            // 
            // comboBox_Encoding
            // 
            this.comboBox_Encoding.Location = new System.Drawing.Point(78, 6);
            this.comboBox_Encoding.Name = "comboBox_Encoding";
            this.comboBox_Encoding.Size = new System.Drawing.Size(121, 23);
            this.comboBox_Encoding.TabIndex = 26;
            this.comboBox_Encoding.SelectedIndexChanged += new System.EventHandler(this.comboBox_Encoding_SelectedIndexChanged);
            // 
            // nctPanel_Closing
            // 
            this.nctPanel_Closing.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctPanel_Closing.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.Single;
            this.nctPanel_Closing.Controls.Add(this.checkBox_CloseFFFF);
            this.nctPanel_Closing.Controls.Add(this.checkBox_PaddingSize);
            this.nctPanel_Closing.Controls.Add(this.comboBox_PaddigSize);
            this.nctPanel_Closing.Location = new System.Drawing.Point(4, 120);
            this.nctPanel_Closing.Name = "nctPanel_Closing";
            this.nctPanel_Closing.Size = new System.Drawing.Size(357, 55);
            // 
            // comboBox_PaddigSize
            // 
            this.comboBox_PaddigSize.Location = new System.Drawing.Point(297, 6);
            this.comboBox_PaddigSize.Name = "comboBox_PaddigSize";
            this.comboBox_PaddigSize.Size = new System.Drawing.Size(55, 23);
            this.comboBox_PaddigSize.TabIndex = 22;
            this.comboBox_PaddigSize.SelectedIndexChanged += new System.EventHandler(this.comboBox_PaddigSize_SelectedIndexChanged);
            // 
            // nctPanel_Version
            // 
            this.nctPanel_Version.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctPanel_Version.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.Single;
            this.nctPanel_Version.Controls.Add(this.nctLabel_PhysicalSize);
            this.nctPanel_Version.Controls.Add(this.nctLabel_GeneratedSize);
            this.nctPanel_Version.Controls.Add(this.nctLabel_EepromVersion);
            this.nctPanel_Version.Controls.Add(this.nctLabel_FileSize);
            this.nctPanel_Version.Controls.Add(this.numTextBox_EepromVersion);
            this.nctPanel_Version.Controls.Add(this.numTextBox_PhysicalSize);
            this.nctPanel_Version.Controls.Add(this.numTextBox_GeneratedSize);
            this.nctPanel_Version.Controls.Add(this.numTextBox_FileSize);
            this.nctPanel_Version.Location = new System.Drawing.Point(4, 5);
            this.nctPanel_Version.Name = "nctPanel_Version";
            this.nctPanel_Version.Size = new System.Drawing.Size(357, 110);
            // 
            // nctLabel_PhysicalSize
            // 
            this.nctLabel_PhysicalSize.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_PhysicalSize.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_PhysicalSize.Location = new System.Drawing.Point(6, 56);
            this.nctLabel_PhysicalSize.MultiLine = false;
            this.nctLabel_PhysicalSize.Name = "nctLabel_PhysicalSize";
            this.nctLabel_PhysicalSize.ScrollEnable = false;
            this.nctLabel_PhysicalSize.Size = new System.Drawing.Size(258, 20);
            this.nctLabel_PhysicalSize.TabIndex = 17;
            this.nctLabel_PhysicalSize.Text = "EEPROM physical size from xml (byte)";
            this.nctLabel_PhysicalSize.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_PhysicalSize.VisibleAllText = true;
            // 
            // nctLabel_GeneratedSize
            // 
            this.nctLabel_GeneratedSize.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_GeneratedSize.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_GeneratedSize.Location = new System.Drawing.Point(6, 6);
            this.nctLabel_GeneratedSize.MultiLine = false;
            this.nctLabel_GeneratedSize.Name = "nctLabel_GeneratedSize";
            this.nctLabel_GeneratedSize.ScrollEnable = false;
            this.nctLabel_GeneratedSize.Size = new System.Drawing.Size(214, 20);
            this.nctLabel_GeneratedSize.TabIndex = 12;
            this.nctLabel_GeneratedSize.Text = "Generált EEPROM méret (byte)";
            this.nctLabel_GeneratedSize.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_GeneratedSize.VisibleAllText = true;
            // 
            // nctLabel_EepromVersion
            // 
            this.nctLabel_EepromVersion.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_EepromVersion.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_EepromVersion.Location = new System.Drawing.Point(6, 81);
            this.nctLabel_EepromVersion.MultiLine = false;
            this.nctLabel_EepromVersion.Name = "nctLabel_EepromVersion";
            this.nctLabel_EepromVersion.ScrollEnable = false;
            this.nctLabel_EepromVersion.Size = new System.Drawing.Size(214, 20);
            this.nctLabel_EepromVersion.TabIndex = 13;
            this.nctLabel_EepromVersion.Text = "SII EEPROM version:";
            this.nctLabel_EepromVersion.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_EepromVersion.VisibleAllText = true;
            // 
            // nctLabel_FileSize
            // 
            this.nctLabel_FileSize.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_FileSize.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_FileSize.Location = new System.Drawing.Point(6, 31);
            this.nctLabel_FileSize.MultiLine = false;
            this.nctLabel_FileSize.Name = "nctLabel_FileSize";
            this.nctLabel_FileSize.ScrollEnable = false;
            this.nctLabel_FileSize.Size = new System.Drawing.Size(214, 20);
            this.nctLabel_FileSize.TabIndex = 15;
            this.nctLabel_FileSize.Text = "Generated FILE size (byte)";
            this.nctLabel_FileSize.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_FileSize.VisibleAllText = true;
            // 
            // numTextBox_EepromVersion
            // 
            this.numTextBox_EepromVersion.AllEnabled = true;
            this.numTextBox_EepromVersion.Location = new System.Drawing.Point(296, 82);
            this.numTextBox_EepromVersion.Multiline = true;
            this.numTextBox_EepromVersion.Name = "numTextBox_EepromVersion";
            this.numTextBox_EepromVersion.Size = new System.Drawing.Size(55, 20);
            this.numTextBox_EepromVersion.TabIndex = 18;
            this.numTextBox_EepromVersion.Text = "0x0001";
            // 
            // numTextBox_PhysicalSize
            // 
            this.numTextBox_PhysicalSize.AllEnabled = true;
            this.numTextBox_PhysicalSize.Location = new System.Drawing.Point(296, 57);
            this.numTextBox_PhysicalSize.Multiline = true;
            this.numTextBox_PhysicalSize.Name = "numTextBox_PhysicalSize";
            this.numTextBox_PhysicalSize.Size = new System.Drawing.Size(55, 20);
            this.numTextBox_PhysicalSize.TabIndex = 19;
            this.numTextBox_PhysicalSize.Text = "4096";
            // 
            // numTextBox_GeneratedSize
            // 
            this.numTextBox_GeneratedSize.AllEnabled = true;
            this.numTextBox_GeneratedSize.Location = new System.Drawing.Point(296, 7);
            this.numTextBox_GeneratedSize.Multiline = true;
            this.numTextBox_GeneratedSize.Name = "numTextBox_GeneratedSize";
            this.numTextBox_GeneratedSize.Size = new System.Drawing.Size(55, 20);
            this.numTextBox_GeneratedSize.TabIndex = 21;
            this.numTextBox_GeneratedSize.Text = "4096";
            // 
            // numTextBox_FileSize
            // 
            this.numTextBox_FileSize.AllEnabled = true;
            this.numTextBox_FileSize.Location = new System.Drawing.Point(296, 32);
            this.numTextBox_FileSize.Multiline = true;
            this.numTextBox_FileSize.Name = "numTextBox_FileSize";
            this.numTextBox_FileSize.Size = new System.Drawing.Size(55, 20);
            this.numTextBox_FileSize.TabIndex = 20;
            this.numTextBox_FileSize.Text = "4096";
            // 
            // checkBox_OverWriteXmlCat
            // 
            this.checkBox_OverWriteXmlCat.Location = new System.Drawing.Point(10, 251);
            this.checkBox_OverWriteXmlCat.Name = "checkBox_OverWriteXmlCat";
            this.checkBox_OverWriteXmlCat.Size = new System.Drawing.Size(202, 20);
            this.checkBox_OverWriteXmlCat.TabIndex = 27;
            this.checkBox_OverWriteXmlCat.Text = "Overwrite XML categories";
            // 
            // nctButton_Close
            // 
            this.nctButton_Close.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_Close.BorderRounded = true;
            this.nctButton_Close.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.nctButton_Close.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctButton_Close.CaptureFocus = true;
            this.nctButton_Close.EnableBeepByDown = false;
            this.nctButton_Close.EnableStay = false;
            this.nctButton_Close.ImageChangeClick = true;
            this.nctButton_Close.ImageChecked = false;
            this.nctButton_Close.ImageFromTwoBitmap = false;
            this.nctButton_Close.ImageMiddle = false;
            this.nctButton_Close.ImageNextText = false;
            this.nctButton_Close.ImageTransparent = false;
            this.nctButton_Close.ImageZoomFit = false;
            this.nctButton_Close.Inactiv = false;
            this.nctButton_Close.InactivVisible = false;
            this.nctButton_Close.Location = new System.Drawing.Point(447, 508);
            this.nctButton_Close.Multiline = false;
            this.nctButton_Close.Name = "nctButton_Close";
            this.nctButton_Close.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_Close.Size = new System.Drawing.Size(117, 30);
            this.nctButton_Close.TabIndex = 0;
            this.nctButton_Close.Text = "Close";
            this.nctButton_Close.VisibleFocus = true;
            this.nctButton_Close.Click += new System.EventHandler(this.nctButton_Close_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.Location = new System.Drawing.Point(15, 112);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(270, 20);
            this.checkBox1.TabIndex = 8;
            this.checkBox1.Text = "Close EEPROM content with 0xFFFF";
            // 
            // nctLabel_Protocols
            // 
            this.nctLabel_Protocols.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_Protocols.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_Protocols.Location = new System.Drawing.Point(5, 458);
            this.nctLabel_Protocols.MultiLine = false;
            this.nctLabel_Protocols.Name = "nctLabel_Protocols";
            this.nctLabel_Protocols.ScrollEnable = false;
            this.nctLabel_Protocols.Size = new System.Drawing.Size(120, 24);
            this.nctLabel_Protocols.TabIndex = 13;
            this.nctLabel_Protocols.Text = "Protocols:";
            this.nctLabel_Protocols.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.BottomLeft;
            this.nctLabel_Protocols.VisibleAllText = true;
            // 
            // EcatEepromXmlView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(543, 627);
            this.ClientSizeMain = new System.Drawing.Size(539, 601);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "EcatEepromXmlView";
            this.ClientPanel.ResumeLayout(false);
            this.nctPanel_Protocols.ResumeLayout(false);
            this.nctPanel_Category.ResumeLayout(false);
            this.nctPanel_Details.ResumeLayout(false);
            this.nctPanel_Language.ResumeLayout(false);
            this.nctPanel_Closing.ResumeLayout(false);
            this.nctPanel_Version.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private TelmeDor.VELRETORButton nctButton_OK;
        private System.Windows.Forms.ListBox listBox_HexView;
        private TelmeDor.VELRETORButton nctButton_CategoryUp;
        private TelmeDor.VELRETORButton nctButton_CategoryDown;
        private System.Windows.Forms.CheckBox checkBox_PaddingSize;
        private System.Windows.Forms.CheckBox checkBox_CloseFFFF;
        private TelmeDor.VELRETORLabel nctLabel_SiiContent;
        private System.Windows.Forms.ListBox listBox_SelectedCatContent;
        private System.Windows.Forms.CheckBox checkBox_VoE;
        private TelmeDor.VELRETORPanel nctPanel_Protocols;
        private System.Windows.Forms.CheckBox checkBox_FoE;
        private System.Windows.Forms.CheckBox checkBox_CoE;
        private System.Windows.Forms.CheckBox checkBox_SoE;
        private System.Windows.Forms.CheckBox checkBox_AoE;
        private System.Windows.Forms.CheckBox checkBox_EoE;
        private TelmeDor.VELRETORLabel nctLabel_SelCatContent;
        private TelmeDor.DataListView dataListViewCategory;
        private TelmeDor.VELRETORPanel nctPanel_Details;
        private TelmeDor.VELRETORPanel nctPanel_Category;
        private TelmeDor.VELRETORButton nctButton_Close;
        private TelmeDor.VELRETORLabel nctLabel_EepromVersion;
        private TelmeDor.VELRETORLabel nctLabel_GeneratedSize;
        private TelmeDor.VELRETORLabel nctLabel_FileSize;
        private TelmeDor.NumericTextBox numTextBox_EepromVersion;
        private TelmeDor.VELRETORLabel nctLabel_PhysicalSize;
        private TelmeDor.NumericTextBox numTextBox_GeneratedSize;
        private TelmeDor.NumericTextBox numTextBox_FileSize;
        private TelmeDor.NumericTextBox numTextBox_PhysicalSize;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.ComboBox comboBox_PaddigSize;
        private TelmeDor.VELRETORLabel nctLabel_Encoding;
        private TelmeDor.VELRETORLabel nctLabel_Language;
        private System.Windows.Forms.ComboBox comboBox_Encoding;
        private System.Windows.Forms.ComboBox comboBox_Language;
        private System.Windows.Forms.CheckBox checkBox_OverWriteXmlCat;
        private TelmeDor.VELRETORPanel nctPanel_Closing;
        private TelmeDor.VELRETORPanel nctPanel_Version;
        private System.Windows.Forms.CheckBox checkBox_DcDescription;
        private TelmeDor.VELRETORPanel nctPanel_Language;
        private TelmeDor.VELRETORLabel nctLabel_Protocols;
        private System.Windows.Forms.CheckBox checkBox_SoEChannel;
        private System.Windows.Forms.CheckBox checkBox_TwinCATCompatibility;
    }
}
