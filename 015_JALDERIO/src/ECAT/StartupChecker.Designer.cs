namespace JALDERIO.ECAT
{
   partial class StartupChecker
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

      #region Windows Form Designer generated code

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         this.listBox_Message = new System.Windows.Forms.ListBox();
         this.nctButton_OK = new TelmeDor.VELRETORButton();
         this.nctButton_Cancel = new TelmeDor.VELRETORButton();
         this.checkBox_SkipS15S16S24 = new System.Windows.Forms.CheckBox();
         this.checkBox_DelStartup = new System.Windows.Forms.CheckBox();
         this.comboBox_SourceChannel = new System.Windows.Forms.ComboBox();
         this.nctLabel_SourceOfData = new TelmeDor.VELRETORLabel();
         this.nctPanel_Settings = new TelmeDor.VELRETORPanel(this.components);
         this.comboBox_DelAtChannel = new System.Windows.Forms.ComboBox();
         this.comboBox_StartupValue = new System.Windows.Forms.ComboBox();
         this.nctButton_Settings = new TelmeDor.VELRETORButton();
         this.nctLabel_Message = new TelmeDor.VELRETORLabel();
         this.ClientPanel.SuspendLayout();
         this.nctPanel_Settings.SuspendLayout();
         this.SuspendLayout();
         // 
         // captionBar
         // 
         this.captionBar.Size = new System.Drawing.Size(396, 22);
         // 
         // ClientPanel
         // 
         this.ClientPanel.Controls.Add(this.nctLabel_Message);
         this.ClientPanel.Controls.Add(this.nctButton_Settings);
         this.ClientPanel.Controls.Add(this.nctPanel_Settings);
         this.ClientPanel.Controls.Add(this.nctButton_Cancel);
         this.ClientPanel.Controls.Add(this.nctButton_OK);
         this.ClientPanel.Controls.Add(this.listBox_Message);
         this.ClientPanel.Size = new System.Drawing.Size(396, 358);
         // 
         // listBox_Message
         // 
         this.listBox_Message.Font = new System.Drawing.Font("Courier New", 8F);
         this.listBox_Message.ItemHeight = 14;
         this.listBox_Message.Location = new System.Drawing.Point(5, 208);
         this.listBox_Message.Name = "listBox_Message";
         this.listBox_Message.Size = new System.Drawing.Size(385, 144);
         this.listBox_Message.TabIndex = 0;
         // 
         // nctButton_OK
         // 
         this.nctButton_OK.BorderColor = System.Drawing.SystemColors.GrayText;
         this.nctButton_OK.BorderRounded = true;
         this.nctButton_OK.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
         this.nctButton_OK.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
         this.nctButton_OK.CaptureFocus = true;
         this.nctButton_OK.EnableBeepByDown = false;
         this.nctButton_OK.EnableStay = false;
         this.nctButton_OK.GlyphImage = null;
         this.nctButton_OK.ImageChangeClick = true;
         this.nctButton_OK.ImageChecked = false;
         this.nctButton_OK.ImageFromTwoBitmap = false;
         this.nctButton_OK.ImageMiddle = false;
         this.nctButton_OK.ImageNextText = false;
         this.nctButton_OK.ImageTransparent = false;
         this.nctButton_OK.ImageZoomFit = false;
         this.nctButton_OK.Inactiv = false;
         this.nctButton_OK.InactivVisible = false;
         this.nctButton_OK.Location = new System.Drawing.Point(40, 63);
         this.nctButton_OK.Multiline = false;
         this.nctButton_OK.Name = "nctButton_OK";
         this.nctButton_OK.SelectedColor = System.Drawing.SystemColors.Highlight;
         this.nctButton_OK.Size = new System.Drawing.Size(100, 30);
         this.nctButton_OK.TabIndex = 3;
         this.nctButton_OK.Text = "OK";
         this.nctButton_OK.VisibleFocus = true;
         this.nctButton_OK.Click += new System.EventHandler(this.nctButton_OK_Click);
         // 
         // nctButton_Cancel
         // 
         this.nctButton_Cancel.BorderColor = System.Drawing.SystemColors.GrayText;
         this.nctButton_Cancel.BorderRounded = true;
         this.nctButton_Cancel.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
         this.nctButton_Cancel.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
         this.nctButton_Cancel.CaptureFocus = true;
         this.nctButton_Cancel.EnableBeepByDown = false;
         this.nctButton_Cancel.EnableStay = false;
         this.nctButton_Cancel.GlyphImage = null;
         this.nctButton_Cancel.ImageChangeClick = true;
         this.nctButton_Cancel.ImageChecked = false;
         this.nctButton_Cancel.ImageFromTwoBitmap = false;
         this.nctButton_Cancel.ImageMiddle = false;
         this.nctButton_Cancel.ImageNextText = false;
         this.nctButton_Cancel.ImageTransparent = false;
         this.nctButton_Cancel.ImageZoomFit = false;
         this.nctButton_Cancel.Inactiv = false;
         this.nctButton_Cancel.InactivVisible = false;
         this.nctButton_Cancel.Location = new System.Drawing.Point(146, 63);
         this.nctButton_Cancel.Multiline = false;
         this.nctButton_Cancel.Name = "nctButton_Cancel";
         this.nctButton_Cancel.SelectedColor = System.Drawing.SystemColors.Highlight;
         this.nctButton_Cancel.Size = new System.Drawing.Size(100, 30);
         this.nctButton_Cancel.TabIndex = 4;
         this.nctButton_Cancel.Text = "Cancel";
         this.nctButton_Cancel.VisibleFocus = true;
         this.nctButton_Cancel.Click += new System.EventHandler(this.nctButton_Cancel_Click);
         // 
         // checkBox_SkipS15S16S24
         // 
         this.checkBox_SkipS15S16S24.Location = new System.Drawing.Point(8, 37);
         this.checkBox_SkipS15S16S24.Name = "checkBox_SkipS15S16S24";
         this.checkBox_SkipS15S16S24.Size = new System.Drawing.Size(355, 20);
         this.checkBox_SkipS15S16S24.TabIndex = 5;
         this.checkBox_SkipS15S16S24.Text = "Skip S15/S16/S24 even if they are not on the list";
         this.checkBox_SkipS15S16S24.CheckStateChanged += new System.EventHandler(this.checkBox_SkipS15S16S24_CheckStateChanged);
         // 
         // checkBox_DelStartup
         // 
         this.checkBox_DelStartup.Location = new System.Drawing.Point(8, 62);
         this.checkBox_DelStartup.Name = "checkBox_DelStartup";
         this.checkBox_DelStartup.Size = new System.Drawing.Size(261, 20);
         this.checkBox_DelStartup.TabIndex = 6;
         this.checkBox_DelStartup.Text = "Törölje a jelenlegi startup listát:";
         this.checkBox_DelStartup.CheckStateChanged += new System.EventHandler(this.checkBox_DelStartup_CheckStateChanged);
         // 
         // comboBox_SourceChannel
         // 
         this.comboBox_SourceChannel.Location = new System.Drawing.Point(279, 9);
         this.comboBox_SourceChannel.Name = "comboBox_SourceChannel";
         this.comboBox_SourceChannel.Size = new System.Drawing.Size(101, 21);
         this.comboBox_SourceChannel.TabIndex = 8;
         this.comboBox_SourceChannel.SelectedIndexChanged += new System.EventHandler(this.comboBox_SourceChannel_SelectedIndexChanged);
         // 
         // nctLabel_SourceOfData
         // 
         this.nctLabel_SourceOfData.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
         this.nctLabel_SourceOfData.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
         this.nctLabel_SourceOfData.Location = new System.Drawing.Point(12, 11);
         this.nctLabel_SourceOfData.MultiLine = false;
         this.nctLabel_SourceOfData.Name = "nctLabel_SourceOfData";
         this.nctLabel_SourceOfData.ScrollEnable = false;
         this.nctLabel_SourceOfData.Size = new System.Drawing.Size(107, 17);
         this.nctLabel_SourceOfData.TabIndex = 7;
         this.nctLabel_SourceOfData.Text = "Adatok forrása:";
         this.nctLabel_SourceOfData.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleRight;
         this.nctLabel_SourceOfData.VisibleAllText = true;
         // 
         // nctPanel_Settings
         // 
         this.nctPanel_Settings.BorderColor = System.Drawing.SystemColors.GrayText;
         this.nctPanel_Settings.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.FixedSingle;
         this.nctPanel_Settings.Controls.Add(this.comboBox_DelAtChannel);
         this.nctPanel_Settings.Controls.Add(this.comboBox_StartupValue);
         this.nctPanel_Settings.Controls.Add(this.checkBox_SkipS15S16S24);
         this.nctPanel_Settings.Controls.Add(this.comboBox_SourceChannel);
         this.nctPanel_Settings.Controls.Add(this.checkBox_DelStartup);
         this.nctPanel_Settings.Controls.Add(this.nctLabel_SourceOfData);
         this.nctPanel_Settings.Location = new System.Drawing.Point(5, 112);
         this.nctPanel_Settings.Name = "nctPanel_Settings";
         this.nctPanel_Settings.Size = new System.Drawing.Size(385, 91);
         this.nctPanel_Settings.TabIndex = 7;
         // 
         // comboBox_DelAtChannel
         // 
         this.comboBox_DelAtChannel.Location = new System.Drawing.Point(279, 60);
         this.comboBox_DelAtChannel.Name = "comboBox_DelAtChannel";
         this.comboBox_DelAtChannel.Size = new System.Drawing.Size(101, 21);
         this.comboBox_DelAtChannel.TabIndex = 10;
         this.comboBox_DelAtChannel.SelectedIndexChanged += new System.EventHandler(this.comboBox_DelAtChannel_SelectedIndexChanged);
         // 
         // comboBox_StartupValue
         // 
         this.comboBox_StartupValue.Location = new System.Drawing.Point(116, 9);
         this.comboBox_StartupValue.Name = "comboBox_StartupValue";
         this.comboBox_StartupValue.Size = new System.Drawing.Size(153, 21);
         this.comboBox_StartupValue.TabIndex = 9;
         this.comboBox_StartupValue.SelectedIndexChanged += new System.EventHandler(this.comboBox_StartupValue_SelectedIndexChanged);
         // 
         // nctButton_Settings
         // 
         this.nctButton_Settings.BorderColor = System.Drawing.SystemColors.GrayText;
         this.nctButton_Settings.BorderRounded = true;
         this.nctButton_Settings.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
         this.nctButton_Settings.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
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
         this.nctButton_Settings.Location = new System.Drawing.Point(252, 63);
         this.nctButton_Settings.Multiline = false;
         this.nctButton_Settings.Name = "nctButton_Settings";
         this.nctButton_Settings.SelectedColor = System.Drawing.SystemColors.Highlight;
         this.nctButton_Settings.Size = new System.Drawing.Size(100, 30);
         this.nctButton_Settings.TabIndex = 5;
         this.nctButton_Settings.Text = "Settings  \\/";
         this.nctButton_Settings.VisibleFocus = true;
         this.nctButton_Settings.Click += new System.EventHandler(this.nctButton_Settings_Click);
         // 
         // nctLabel_Message
         // 
         this.nctLabel_Message.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.nctLabel_Message.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
         this.nctLabel_Message.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
         this.nctLabel_Message.Location = new System.Drawing.Point(2, 3);
         this.nctLabel_Message.MultiLine = true;
         this.nctLabel_Message.Name = "nctLabel_Message";
         this.nctLabel_Message.ScrollEnable = false;
         this.nctLabel_Message.Size = new System.Drawing.Size(391, 52);
         this.nctLabel_Message.TabIndex = 6;
         this.nctLabel_Message.Text = "nctLabel1";
         this.nctLabel_Message.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.TopCenter;
         this.nctLabel_Message.VisibleAllText = true;
         // 
         // StartupChecker
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
         this.ClientSize = new System.Drawing.Size(400, 384);
         this.ClientSizeMain = new System.Drawing.Size(396, 358);
         this.Location = new System.Drawing.Point(0, 0);
         this.Name = "StartupChecker";
         this.ClientPanel.ResumeLayout(false);
         this.nctPanel_Settings.ResumeLayout(false);
         this.ResumeLayout(false);

      }

      #endregion

      private System.Windows.Forms.ListBox listBox_Message;
      /// <summary>
      /// Rendben
      /// </summary>
      private TelmeDor.VELRETORButton nctButton_OK;
      private TelmeDor.VELRETORButton nctButton_Cancel;
      /// <summary>
      /// Kihagyja azokat a paramétereket amelyeket zárolva kellene lennie
      /// </summary>
      private System.Windows.Forms.CheckBox checkBox_SkipS15S16S24;
      /// <summary>
      /// Törli a eredeti startup adatokat
      /// </summary>
      private System.Windows.Forms.CheckBox checkBox_DelStartup;
      private System.Windows.Forms.ComboBox comboBox_SourceChannel;
      private TelmeDor.VELRETORLabel nctLabel_SourceOfData;
      private TelmeDor.VELRETORPanel nctPanel_Settings;
      private System.Windows.Forms.ComboBox comboBox_StartupValue;
      private TelmeDor.VELRETORButton nctButton_Settings;
      private TelmeDor.VELRETORLabel nctLabel_Message;
      private System.Windows.Forms.ComboBox comboBox_DelAtChannel;
   }
}
