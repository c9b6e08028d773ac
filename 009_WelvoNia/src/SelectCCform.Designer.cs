namespace WelvoNia
{
    partial class SelectCCform
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        
        private TelmeDor.NumericTextBox textboxMin;
        private TelmeDor.NumericTextBox textboxMax;
        private TelmeDor.VELRETORButton buttonCancel;
        private TelmeDor.VELRETORButton buttonOK;
        private System.Windows.Forms.Label labelDiam;
        private System.Windows.Forms.Label labelAngleMax;
        private System.Windows.Forms.Label labelAngleMin;
        private System.Windows.Forms.Label labelAngle;
        private TelmeDor.NumericTextBox textboxAngleMin;
        private TelmeDor.NumericTextBox textboxAngleMax;
        private System.Windows.Forms.Label labelMax;
        private System.Windows.Forms.Label labelMin;
   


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
            this.buttonOK = new TelmeDor.VELRETORButton();
            this.textboxMin = new TelmeDor.NumericTextBox();
            this.textboxMax = new TelmeDor.NumericTextBox();
            this.buttonCancel = new TelmeDor.VELRETORButton();
            this.labelDiam = new System.Windows.Forms.Label();
            this.labelMin = new System.Windows.Forms.Label();
            this.labelMax = new System.Windows.Forms.Label();
            this.labelAngleMax = new System.Windows.Forms.Label();
            this.labelAngleMin = new System.Windows.Forms.Label();
            this.labelAngle = new System.Windows.Forms.Label();
            this.textboxAngleMin = new TelmeDor.NumericTextBox();
            this.textboxAngleMax = new TelmeDor.NumericTextBox();
            this.ClientPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // captionBar
            // 
            this.captionBar.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.captionBar.Size = new System.Drawing.Size(340, 22);
            this.captionBar.Text = "Select circle";
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.labelAngleMax);
            this.ClientPanel.Controls.Add(this.labelAngleMin);
            this.ClientPanel.Controls.Add(this.labelAngle);
            this.ClientPanel.Controls.Add(this.textboxAngleMin);
            this.ClientPanel.Controls.Add(this.textboxAngleMax);
            this.ClientPanel.Controls.Add(this.labelMax);
            this.ClientPanel.Controls.Add(this.labelMin);
            this.ClientPanel.Controls.Add(this.labelDiam);
            this.ClientPanel.Controls.Add(this.buttonCancel);
            this.ClientPanel.Controls.Add(this.buttonOK);
            this.ClientPanel.Controls.Add(this.textboxMin);
            this.ClientPanel.Controls.Add(this.textboxMax);
            this.ClientPanel.Size = new System.Drawing.Size(340, 165);
            // 
            // buttonOK
            // 
            this.buttonOK.BorderColor = System.Drawing.SystemColors.GrayText;
            this.buttonOK.BorderRounded = true;
            this.buttonOK.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.bsFlat;
            this.buttonOK.ButtonState = TelmeDor.VELRETORButton.tButtonState.bsUp;
            this.buttonOK.CaptureFocus = true;
            this.buttonOK.EnableBeepByDown = false;
            this.buttonOK.EnableStay = false;
            this.buttonOK.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.buttonOK.GlyphImage = null;
            this.buttonOK.ImageChangeClick = true;
            this.buttonOK.ImageChecked = false;
            this.buttonOK.ImageFromTwoBitmap = false;
            this.buttonOK.ImageNextText = false;
            this.buttonOK.ImageZoomFit = false;
            this.buttonOK.Inactiv = false;
            this.buttonOK.InactivVisible = false;
            this.buttonOK.Location = new System.Drawing.Point(50, 130);
            this.buttonOK.Multiline = false;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.buttonOK.Size = new System.Drawing.Size(100, 30);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "Ok";
            this.buttonOK.VisibleFocus = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // textboxMin
            // 
            this.textboxMin.AllEnabled = false;
            this.textboxMin.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.textboxMin.Location = new System.Drawing.Point(60, 30);
            this.textboxMin.Name = "textboxMin";
            this.textboxMin.Size = new System.Drawing.Size(100, 25);
            this.textboxMin.TabIndex = 1;
            this.textboxMin.Text = "0";
            this.textboxMin.VisibleDecimal = true;
            // 
            // textboxMax
            // 
            this.textboxMax.AllEnabled = false;
            this.textboxMax.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.textboxMax.Location = new System.Drawing.Point(230, 30);
            this.textboxMax.Name = "textboxMax";
            this.textboxMax.Size = new System.Drawing.Size(100, 25);
            this.textboxMax.TabIndex = 2;
            this.textboxMax.Text = "300";
            // 
            // buttonCancel
            // 
            this.buttonCancel.BorderColor = System.Drawing.SystemColors.GrayText;
            this.buttonCancel.BorderRounded = true;
            this.buttonCancel.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.bsFlat;
            this.buttonCancel.ButtonState = TelmeDor.VELRETORButton.tButtonState.bsUp;
            this.buttonCancel.CaptureFocus = true;
            this.buttonCancel.EnableBeepByDown = false;
            this.buttonCancel.EnableStay = false;
            this.buttonCancel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.buttonCancel.GlyphImage = null;
            this.buttonCancel.ImageChangeClick = true;
            this.buttonCancel.ImageChecked = false;
            this.buttonCancel.ImageFromTwoBitmap = false;
            this.buttonCancel.ImageNextText = false;
            this.buttonCancel.ImageZoomFit = false;
            this.buttonCancel.Inactiv = false;
            this.buttonCancel.InactivVisible = false;
            this.buttonCancel.Location = new System.Drawing.Point(190, 130);
            this.buttonCancel.Multiline = false;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.buttonCancel.Size = new System.Drawing.Size(100, 30);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.VisibleFocus = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // labelDiam
            // 
            this.labelDiam.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.labelDiam.Location = new System.Drawing.Point(10, 2);
            this.labelDiam.Name = "labelDiam";
            this.labelDiam.Size = new System.Drawing.Size(316, 26);
            this.labelDiam.Text = "Diameter range";
            // 
            // labelMin
            // 
            this.labelMin.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.labelMin.Location = new System.Drawing.Point(4, 30);
            this.labelMin.Name = "labelMin";
            this.labelMin.Size = new System.Drawing.Size(55, 25);
            this.labelMin.Text = "Min:";
            // 
            // labelMax
            // 
            this.labelMax.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.labelMax.Location = new System.Drawing.Point(170, 30);
            this.labelMax.Name = "labelMax";
            this.labelMax.Size = new System.Drawing.Size(55, 25);
            this.labelMax.Text = "Max:";
            // 
            // labelAngleMax
            // 
            this.labelAngleMax.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.labelAngleMax.Location = new System.Drawing.Point(170, 95);
            this.labelAngleMax.Name = "labelAngleMax";
            this.labelAngleMax.Size = new System.Drawing.Size(55, 25);
            this.labelAngleMax.Text = "Max:";
            // 
            // labelAngleMin
            // 
            this.labelAngleMin.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.labelAngleMin.Location = new System.Drawing.Point(4, 95);
            this.labelAngleMin.Name = "labelAngleMin";
            this.labelAngleMin.Size = new System.Drawing.Size(55, 25);
            this.labelAngleMin.Text = "Min:";
            // 
            // labelAngle
            // 
            this.labelAngle.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.labelAngle.Location = new System.Drawing.Point(10, 65);
            this.labelAngle.Name = "labelAngle";
            this.labelAngle.Size = new System.Drawing.Size(316, 26);
            this.labelAngle.Text = "Overall angle";
            // 
            // textboxAngleMin
            // 
            this.textboxAngleMin.AllEnabled = false;
            this.textboxAngleMin.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.textboxAngleMin.Location = new System.Drawing.Point(60, 95);
            this.textboxAngleMin.Name = "textboxAngleMin";
            this.textboxAngleMin.Size = new System.Drawing.Size(100, 25);
            this.textboxAngleMin.TabIndex = 11;
            this.textboxAngleMin.Text = "360";
            // 
            // textboxAngleMax
            // 
            this.textboxAngleMax.AllEnabled = false;
            this.textboxAngleMax.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.textboxAngleMax.Location = new System.Drawing.Point(230, 95);
            this.textboxAngleMax.Name = "textboxAngleMax";
            this.textboxAngleMax.Size = new System.Drawing.Size(100, 25);
            this.textboxAngleMax.TabIndex = 12;
            this.textboxAngleMax.Text = "360";
            // 
            // SelectCCform
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(344, 191);
            this.ClientSizeMain = new System.Drawing.Size(340, 165);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "SelectCCform";
            this.Text = "Select circle";
            this.ClientPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        public double MinDiam;
    }
}
