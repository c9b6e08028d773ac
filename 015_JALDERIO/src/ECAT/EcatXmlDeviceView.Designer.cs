namespace JALDERIO.ECAT
{
    partial class EcatXmlDeviceView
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
            this.treeView_XmlDevices = new System.Windows.Forms.TreeView();
            this.velretorButton_OK = new TelmeDor.VELRETORButton();
            this.velretorButton_Cancel = new TelmeDor.VELRETORButton();
            this.checkBox_ShowHidden = new System.Windows.Forms.CheckBox();
            this.comboBox_Language = new System.Windows.Forms.ComboBox();
            this.checkBox_ShowAdvanced = new System.Windows.Forms.CheckBox();
            this.ClientPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // captionBar
            // 
            this.captionBar.Size = new System.Drawing.Size(485, 22);
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.checkBox_ShowAdvanced);
            this.ClientPanel.Controls.Add(this.comboBox_Language);
            this.ClientPanel.Controls.Add(this.checkBox_ShowHidden);
            this.ClientPanel.Controls.Add(this.velretorButton_Cancel);
            this.ClientPanel.Controls.Add(this.velretorButton_OK);
            this.ClientPanel.Controls.Add(this.treeView_XmlDevices);
            this.ClientPanel.Size = new System.Drawing.Size(485, 415);
            // 
            // treeView_XmlDevices
            // 
            this.treeView_XmlDevices.Location = new System.Drawing.Point(4, 34);
            this.treeView_XmlDevices.Name = "treeView_XmlDevices";
            this.treeView_XmlDevices.Size = new System.Drawing.Size(478, 339);
            this.treeView_XmlDevices.TabIndex = 0;
            this.treeView_XmlDevices.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_XmlDevices_AfterSelect);
            // 
            // velretorButton_OK
            // 
            this.velretorButton_OK.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorButton_OK.BorderRounded = true;
            this.velretorButton_OK.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.velretorButton_OK.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.velretorButton_OK.CaptureFocus = true;
            this.velretorButton_OK.EnableBeepByDown = false;
            this.velretorButton_OK.EnableStay = false;
            this.velretorButton_OK.GlyphImage = null;
            this.velretorButton_OK.ImageChangeClick = true;
            this.velretorButton_OK.ImageChecked = false;
            this.velretorButton_OK.ImageFromTwoBitmap = false;
            this.velretorButton_OK.ImageMiddle = false;
            this.velretorButton_OK.ImageNextText = false;
            this.velretorButton_OK.ImageTransparent = false;
            this.velretorButton_OK.ImageZoomFit = false;
            this.velretorButton_OK.Inactiv = false;
            this.velretorButton_OK.InactivVisible = false;
            this.velretorButton_OK.Location = new System.Drawing.Point(273, 381);
            this.velretorButton_OK.Multiline = false;
            this.velretorButton_OK.Name = "velretorButton_OK";
            this.velretorButton_OK.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorButton_OK.Size = new System.Drawing.Size(100, 26);
            this.velretorButton_OK.TabIndex = 1;
            this.velretorButton_OK.Text = "OK";
            this.velretorButton_OK.VisibleFocus = true;
            this.velretorButton_OK.Click += new System.EventHandler(this.velretorButton_OK_Click);
            // 
            // velretorButton_Cancel
            // 
            this.velretorButton_Cancel.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorButton_Cancel.BorderRounded = true;
            this.velretorButton_Cancel.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.velretorButton_Cancel.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.velretorButton_Cancel.CaptureFocus = true;
            this.velretorButton_Cancel.EnableBeepByDown = false;
            this.velretorButton_Cancel.EnableStay = false;
            this.velretorButton_Cancel.GlyphImage = null;
            this.velretorButton_Cancel.ImageChangeClick = true;
            this.velretorButton_Cancel.ImageChecked = false;
            this.velretorButton_Cancel.ImageFromTwoBitmap = false;
            this.velretorButton_Cancel.ImageMiddle = false;
            this.velretorButton_Cancel.ImageNextText = false;
            this.velretorButton_Cancel.ImageTransparent = false;
            this.velretorButton_Cancel.ImageZoomFit = false;
            this.velretorButton_Cancel.Inactiv = false;
            this.velretorButton_Cancel.InactivVisible = false;
            this.velretorButton_Cancel.Location = new System.Drawing.Point(379, 381);
            this.velretorButton_Cancel.Multiline = false;
            this.velretorButton_Cancel.Name = "velretorButton_Cancel";
            this.velretorButton_Cancel.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorButton_Cancel.Size = new System.Drawing.Size(101, 26);
            this.velretorButton_Cancel.TabIndex = 2;
            this.velretorButton_Cancel.Text = "Cancel";
            this.velretorButton_Cancel.VisibleFocus = true;
            this.velretorButton_Cancel.Click += new System.EventHandler(this.velretorButton_Cancel_Click);
            // 
            // checkBox_ShowHidden
            // 
            this.checkBox_ShowHidden.Location = new System.Drawing.Point(7, 7);
            this.checkBox_ShowHidden.Name = "checkBox_ShowHidden";
            this.checkBox_ShowHidden.Size = new System.Drawing.Size(202, 20);
            this.checkBox_ShowHidden.TabIndex = 3;
            this.checkBox_ShowHidden.Text = "Show hidden devices";
            // 
            // comboBox_Language
            // 
            this.comboBox_Language.Location = new System.Drawing.Point(225, 6);
            this.comboBox_Language.Name = "comboBox_Language";
            this.comboBox_Language.Size = new System.Drawing.Size(251, 21);
            this.comboBox_Language.TabIndex = 4;
            // 
            // checkBox_ShowAdvanced
            // 
            this.checkBox_ShowAdvanced.Location = new System.Drawing.Point(14, 384);
            this.checkBox_ShowAdvanced.Name = "checkBox_ShowAdvanced";
            this.checkBox_ShowAdvanced.Size = new System.Drawing.Size(255, 20);
            this.checkBox_ShowAdvanced.TabIndex = 5;
            this.checkBox_ShowAdvanced.Text = "Show advanced settings";
            // 
            // EcatXmlDeviceView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(489, 441);
            this.ClientSizeMain = new System.Drawing.Size(485, 415);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "EcatXmlDeviceView";
            this.ClientPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TreeView treeView_XmlDevices;
        private TelmeDor.VELRETORButton velretorButton_Cancel;
        private TelmeDor.VELRETORButton velretorButton_OK;
        private System.Windows.Forms.CheckBox checkBox_ShowHidden;
        private System.Windows.Forms.ComboBox comboBox_Language;
        private System.Windows.Forms.CheckBox checkBox_ShowAdvanced;
    }
}
