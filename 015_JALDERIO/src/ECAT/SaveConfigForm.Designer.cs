namespace JALDERIO.ECAT
{
  partial class SaveConfigForm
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
      this.nctLabel_Text = new TelmeDor.VELRETORLabel();
      this.checkBox_SaveParams = new System.Windows.Forms.CheckBox();
      this.nctButton_YES = new TelmeDor.VELRETORButton();
      this.nctButton_NO = new TelmeDor.VELRETORButton();
      this.ClientPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // captionBar
      // 
      this.captionBar.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular);
      this.captionBar.Size = new System.Drawing.Size(285, 22);
      // 
      // ClientPanel
      // 
      this.ClientPanel.Controls.Add(this.nctButton_NO);
      this.ClientPanel.Controls.Add(this.nctButton_YES);
      this.ClientPanel.Controls.Add(this.checkBox_SaveParams);
      this.ClientPanel.Controls.Add(this.nctLabel_Text);
      this.ClientPanel.Size = new System.Drawing.Size(285, 89);
      // 
      // nctLabel_Text
      // 
      this.nctLabel_Text.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
      this.nctLabel_Text.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
      this.nctLabel_Text.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
      this.nctLabel_Text.Location = new System.Drawing.Point(3, 1);
      this.nctLabel_Text.MultiLine = false;
      this.nctLabel_Text.Name = "nctLabel_Text";
      this.nctLabel_Text.ScrollEnable = false;
      this.nctLabel_Text.Size = new System.Drawing.Size(279, 24);
      this.nctLabel_Text.TabIndex = 0;
      this.nctLabel_Text.Text = "nctLabel_Text";
      this.nctLabel_Text.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleCenter;
      this.nctLabel_Text.VisibleAllText = true;
      // 
      // checkBox_SaveParams
      // 
      this.checkBox_SaveParams.Location = new System.Drawing.Point(10, 31);
      this.checkBox_SaveParams.Name = "checkBox_SaveParams";
      this.checkBox_SaveParams.Size = new System.Drawing.Size(232, 20);
      this.checkBox_SaveParams.TabIndex = 1;
      this.checkBox_SaveParams.Text = "Eszközparamétereket is mentse";
      this.checkBox_SaveParams.CheckStateChanged += new System.EventHandler(this.checkBox_SaveParams_CheckStateChanged);
      // 
      // nctButton_YES
      // 
      this.nctButton_YES.BorderColor = System.Drawing.SystemColors.GrayText;
      this.nctButton_YES.BorderRounded = true;
      this.nctButton_YES.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
      this.nctButton_YES.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
      this.nctButton_YES.CaptureFocus = true;
      this.nctButton_YES.EnableBeepByDown = false;
      this.nctButton_YES.EnableStay = false;
      this.nctButton_YES.GlyphImage = null;
      this.nctButton_YES.ImageChangeClick = true;
      this.nctButton_YES.ImageChecked = false;
      this.nctButton_YES.ImageFromTwoBitmap = false;
      this.nctButton_YES.ImageMiddle = false;
      this.nctButton_YES.ImageNextText = false;
      this.nctButton_YES.ImageTransparent = false;
      this.nctButton_YES.ImageZoomFit = false;
      this.nctButton_YES.Inactiv = false;
      this.nctButton_YES.InactivVisible = false;
      this.nctButton_YES.Location = new System.Drawing.Point(58, 56);
      this.nctButton_YES.Multiline = false;
      this.nctButton_YES.Name = "nctButton_YES";
      this.nctButton_YES.SelectedColor = System.Drawing.SystemColors.Highlight;
      this.nctButton_YES.Size = new System.Drawing.Size(77, 27);
      this.nctButton_YES.TabIndex = 2;
      this.nctButton_YES.Text = "Yes";
      this.nctButton_YES.VisibleFocus = true;
      this.nctButton_YES.Click += new System.EventHandler(this.nctButton_YES_Click);
      // 
      // nctButton_NO
      // 
      this.nctButton_NO.BorderColor = System.Drawing.SystemColors.GrayText;
      this.nctButton_NO.BorderRounded = true;
      this.nctButton_NO.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
      this.nctButton_NO.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
      this.nctButton_NO.CaptureFocus = true;
      this.nctButton_NO.EnableBeepByDown = false;
      this.nctButton_NO.EnableStay = false;
      this.nctButton_NO.GlyphImage = null;
      this.nctButton_NO.ImageChangeClick = true;
      this.nctButton_NO.ImageChecked = false;
      this.nctButton_NO.ImageFromTwoBitmap = false;
      this.nctButton_NO.ImageMiddle = false;
      this.nctButton_NO.ImageNextText = false;
      this.nctButton_NO.ImageTransparent = false;
      this.nctButton_NO.ImageZoomFit = false;
      this.nctButton_NO.Inactiv = false;
      this.nctButton_NO.InactivVisible = false;
      this.nctButton_NO.Location = new System.Drawing.Point(145, 56);
      this.nctButton_NO.Multiline = false;
      this.nctButton_NO.Name = "nctButton_NO";
      this.nctButton_NO.SelectedColor = System.Drawing.SystemColors.Highlight;
      this.nctButton_NO.Size = new System.Drawing.Size(77, 27);
      this.nctButton_NO.TabIndex = 3;
      this.nctButton_NO.Text = "No";
      this.nctButton_NO.VisibleFocus = true;
      this.nctButton_NO.Click += new System.EventHandler(this.nctButton_NO_Click);
      // 
      // SaveConfigForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.ClientSize = new System.Drawing.Size(289, 115);
      this.ClientSizeMain = new System.Drawing.Size(285, 89);
      this.Location = new System.Drawing.Point(0, 0);
      this.Name = "SaveConfigForm";
      this.ClientPanel.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    private TelmeDor.VELRETORButton nctButton_NO;
    private TelmeDor.VELRETORButton nctButton_YES;
    private System.Windows.Forms.CheckBox checkBox_SaveParams;
    private TelmeDor.VELRETORLabel nctLabel_Text;
  }
}
