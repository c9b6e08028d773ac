namespace JALDERIO
{
	partial class EcatCoEEditDialog
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing"></param>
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
            this.velretorB_Save = new TelmeDor.VELRETORButton();
            this.velretorB_Cancel = new TelmeDor.VELRETORButton();
            this.lab_Max = new System.Windows.Forms.Label();
            this.lab_Min = new System.Windows.Forms.Label();
            this.textB_data = new TelmeDor.NumericTextBox();
            this.Panel_TextBox = new CalraDor.TouchPanel();
            this.Panel_Boolean = new CalraDor.TouchPanel();
            this.button_True = new TelmeDor.VELRETORButton();
            this.button_False = new TelmeDor.VELRETORButton();
            this.Panel_Enum = new CalraDor.TouchPanel();
            this.combo_Enum = new System.Windows.Forms.ComboBox();
            this.Panel_Decimal = new CalraDor.TouchPanel();
            this.button_Str = new TelmeDor.VELRETORButton();
            this.button_Flo = new TelmeDor.VELRETORButton();
            this.button_Bin = new TelmeDor.VELRETORButton();
            this.button_Dec = new TelmeDor.VELRETORButton();
            this.button_Hex = new TelmeDor.VELRETORButton();
            this.touchPanel1 = new CalraDor.TouchPanel();
            this.ClientPanel.SuspendLayout();
            this.Panel_TextBox.SuspendLayout();
            this.Panel_Boolean.SuspendLayout();
            this.Panel_Enum.SuspendLayout();
            this.Panel_Decimal.SuspendLayout();
            this.touchPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // captionBar
            // 
            this.captionBar.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
            this.captionBar.Size = new System.Drawing.Size(346, 22);
            this.captionBar.Text = "EcatCoEEditDialog";
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.Panel_Boolean);
            this.ClientPanel.Controls.Add(this.Panel_Enum);
            this.ClientPanel.Controls.Add(this.touchPanel1);
            this.ClientPanel.Controls.Add(this.Panel_Decimal);
            this.ClientPanel.Controls.Add(this.Panel_TextBox);
            this.ClientPanel.Size = new System.Drawing.Size(346, 234);
            // 
            // velretorB_Save
            // 
            this.velretorB_Save.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.velretorB_Save.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorB_Save.BorderRounded = true;
            this.velretorB_Save.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.velretorB_Save.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            this.velretorB_Save.CaptureFocus = true;
            this.velretorB_Save.EnableBeepByDown = false;
            this.velretorB_Save.EnableStay = false;
            this.velretorB_Save.GlyphImage = null;
            this.velretorB_Save.ImageChangeClick = true;
            this.velretorB_Save.ImageChecked = false;
            this.velretorB_Save.ImageFromTwoBitmap = false;
            this.velretorB_Save.ImageNextText = false;
            this.velretorB_Save.ImageZoomFit = false;
            this.velretorB_Save.Inactiv = false;
            this.velretorB_Save.InactivVisible = false;
            this.velretorB_Save.Location = new System.Drawing.Point(31, 8);
            this.velretorB_Save.Multiline = false;
            this.velretorB_Save.Name = "velretorB_Save";
            this.velretorB_Save.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorB_Save.Size = new System.Drawing.Size(98, 32);
            this.velretorB_Save.TabIndex = 0;
            this.velretorB_Save.Text = "Save";
            this.velretorB_Save.VisibleFocus = true;
            this.velretorB_Save.Click += new System.EventHandler(this.velretorB_Save_Click);
            // 
            // velretorB_Cancel
            // 
            this.velretorB_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.velretorB_Cancel.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorB_Cancel.BorderRounded = true;
            this.velretorB_Cancel.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.velretorB_Cancel.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            this.velretorB_Cancel.CaptureFocus = true;
            this.velretorB_Cancel.EnableBeepByDown = false;
            this.velretorB_Cancel.EnableStay = false;
            this.velretorB_Cancel.GlyphImage = null;
            this.velretorB_Cancel.ImageChangeClick = true;
            this.velretorB_Cancel.ImageChecked = false;
            this.velretorB_Cancel.ImageFromTwoBitmap = false;
            this.velretorB_Cancel.ImageNextText = false;
            this.velretorB_Cancel.ImageZoomFit = false;
            this.velretorB_Cancel.Inactiv = false;
            this.velretorB_Cancel.InactivVisible = false;
            this.velretorB_Cancel.Location = new System.Drawing.Point(209, 8);
            this.velretorB_Cancel.Multiline = false;
            this.velretorB_Cancel.Name = "velretorB_Cancel";
            this.velretorB_Cancel.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorB_Cancel.Size = new System.Drawing.Size(98, 32);
            this.velretorB_Cancel.TabIndex = 1;
            this.velretorB_Cancel.Text = "Cancel";
            this.velretorB_Cancel.VisibleFocus = true;
            this.velretorB_Cancel.Click += new System.EventHandler(this.velretorB_Cancel_Click);
            // 
            // lab_Max
            // 
            this.lab_Max.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lab_Max.Location = new System.Drawing.Point(267, 69);
            this.lab_Max.Name = "lab_Max";
            this.lab_Max.Size = new System.Drawing.Size(71, 20);
            this.lab_Max.Text = "Max";
            this.lab_Max.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lab_Min
            // 
            this.lab_Min.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lab_Min.Location = new System.Drawing.Point(3, 68);
            this.lab_Min.Name = "lab_Min";
            this.lab_Min.Size = new System.Drawing.Size(58, 20);
            this.lab_Min.Text = "Min";
            this.lab_Min.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // textB_data
            // 
            this.textB_data.AllEnabled = true;
            this.textB_data.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textB_data.Location = new System.Drawing.Point(26, 43);
            this.textB_data.Name = "textB_data";
            this.textB_data.Size = new System.Drawing.Size(284, 23);
            this.textB_data.TabIndex = 3;
            this.textB_data.TextChanged += new System.EventHandler(this.textB_data_TextChanged);
            // 
            // Panel_TextBox
            // 
            this.Panel_TextBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Panel_TextBox.Controls.Add(this.textB_data);
            this.Panel_TextBox.Controls.Add(this.lab_Max);
            this.Panel_TextBox.Controls.Add(this.lab_Min);
            this.Panel_TextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Panel_TextBox.Location = new System.Drawing.Point(0, 48);
            this.Panel_TextBox.Name = "Panel_TextBox";
            this.Panel_TextBox.Size = new System.Drawing.Size(346, 136);
            // 
            // Panel_Boolean
            // 
            this.Panel_Boolean.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Panel_Boolean.Controls.Add(this.button_True);
            this.Panel_Boolean.Controls.Add(this.button_False);
            this.Panel_Boolean.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Panel_Boolean.Location = new System.Drawing.Point(0, 48);
            this.Panel_Boolean.Name = "Panel_Boolean";
            this.Panel_Boolean.Size = new System.Drawing.Size(346, 136);
            // 
            // button_True
            // 
            this.button_True.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_True.BorderColor = System.Drawing.SystemColors.GrayText;
            this.button_True.BorderRounded = true;
            this.button_True.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.button_True.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            this.button_True.CaptureFocus = true;
            this.button_True.EnableBeepByDown = false;
            this.button_True.EnableStay = true;
            this.button_True.GlyphImage = null;
            this.button_True.ImageChangeClick = true;
            this.button_True.ImageChecked = false;
            this.button_True.ImageFromTwoBitmap = false;
            this.button_True.ImageNextText = false;
            this.button_True.ImageZoomFit = false;
            this.button_True.Inactiv = false;
            this.button_True.InactivVisible = false;
            this.button_True.Location = new System.Drawing.Point(182, 43);
            this.button_True.Multiline = false;
            this.button_True.Name = "button_True";
            this.button_True.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.button_True.Size = new System.Drawing.Size(98, 46);
            this.button_True.TabIndex = 2;
            this.button_True.Text = "True (1)";
            this.button_True.VisibleFocus = true;
            this.button_True.Click += new System.EventHandler(this.button_True_Click);
            // 
            // button_False
            // 
            this.button_False.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button_False.BorderColor = System.Drawing.SystemColors.GrayText;
            this.button_False.BorderRounded = true;
            this.button_False.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.button_False.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            this.button_False.CaptureFocus = true;
            this.button_False.EnableBeepByDown = false;
            this.button_False.EnableStay = true;
            this.button_False.GlyphImage = null;
            this.button_False.ImageChangeClick = true;
            this.button_False.ImageChecked = false;
            this.button_False.ImageFromTwoBitmap = false;
            this.button_False.ImageNextText = false;
            this.button_False.ImageZoomFit = false;
            this.button_False.Inactiv = false;
            this.button_False.InactivVisible = false;
            this.button_False.Location = new System.Drawing.Point(64, 43);
            this.button_False.Multiline = false;
            this.button_False.Name = "button_False";
            this.button_False.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.button_False.Size = new System.Drawing.Size(98, 46);
            this.button_False.TabIndex = 1;
            this.button_False.Text = "False (0)";
            this.button_False.VisibleFocus = true;
            this.button_False.Click += new System.EventHandler(this.button_False_Click);
            // 
            // Panel_Enum
            // 
            this.Panel_Enum.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Panel_Enum.Controls.Add(this.combo_Enum);
            this.Panel_Enum.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Panel_Enum.Location = new System.Drawing.Point(0, 48);
            this.Panel_Enum.Name = "Panel_Enum";
            this.Panel_Enum.Size = new System.Drawing.Size(346, 136);
            // 
            // combo_Enum
            // 
            this.combo_Enum.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.combo_Enum.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.combo_Enum.Location = new System.Drawing.Point(31, 43);
            this.combo_Enum.Name = "combo_Enum";
            this.combo_Enum.Size = new System.Drawing.Size(276, 29);
            this.combo_Enum.TabIndex = 0;
            // 
            // Panel_Decimal
            // 
            this.Panel_Decimal.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Panel_Decimal.Controls.Add(this.button_Str);
            this.Panel_Decimal.Controls.Add(this.button_Flo);
            this.Panel_Decimal.Controls.Add(this.button_Bin);
            this.Panel_Decimal.Controls.Add(this.button_Dec);
            this.Panel_Decimal.Controls.Add(this.button_Hex);
            this.Panel_Decimal.Dock = System.Windows.Forms.DockStyle.Top;
            this.Panel_Decimal.Location = new System.Drawing.Point(0, 0);
            this.Panel_Decimal.Name = "Panel_Decimal";
            this.Panel_Decimal.Size = new System.Drawing.Size(346, 48);
            // 
            // button_Str
            // 
            this.button_Str.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button_Str.BorderColor = System.Drawing.SystemColors.GrayText;
            this.button_Str.BorderRounded = true;
            this.button_Str.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.button_Str.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            this.button_Str.CaptureFocus = true;
            this.button_Str.EnableBeepByDown = false;
            this.button_Str.EnableStay = false;
            this.button_Str.GlyphImage = null;
            this.button_Str.ImageChangeClick = true;
            this.button_Str.ImageChecked = false;
            this.button_Str.ImageFromTwoBitmap = false;
            this.button_Str.ImageNextText = false;
            this.button_Str.ImageZoomFit = false;
            this.button_Str.Inactiv = false;
            this.button_Str.InactivVisible = false;
            this.button_Str.Location = new System.Drawing.Point(278, 9);
            this.button_Str.Multiline = false;
            this.button_Str.Name = "button_Str";
            this.button_Str.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.button_Str.Size = new System.Drawing.Size(56, 32);
            this.button_Str.TabIndex = 11;
            this.button_Str.Text = "STR";
            this.button_Str.VisibleFocus = true;
            this.button_Str.Click += new System.EventHandler(this.button_Dec_Click);
            // 
            // button_Flo
            // 
            this.button_Flo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button_Flo.BorderColor = System.Drawing.SystemColors.GrayText;
            this.button_Flo.BorderRounded = true;
            this.button_Flo.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.button_Flo.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            this.button_Flo.CaptureFocus = true;
            this.button_Flo.EnableBeepByDown = false;
            this.button_Flo.EnableStay = false;
            this.button_Flo.GlyphImage = null;
            this.button_Flo.ImageChangeClick = true;
            this.button_Flo.ImageChecked = false;
            this.button_Flo.ImageFromTwoBitmap = false;
            this.button_Flo.ImageNextText = false;
            this.button_Flo.ImageZoomFit = false;
            this.button_Flo.Inactiv = false;
            this.button_Flo.InactivVisible = false;
            this.button_Flo.Location = new System.Drawing.Point(211, 9);
            this.button_Flo.Multiline = false;
            this.button_Flo.Name = "button_Flo";
            this.button_Flo.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.button_Flo.Size = new System.Drawing.Size(56, 32);
            this.button_Flo.TabIndex = 10;
            this.button_Flo.Text = "FLO";
            this.button_Flo.VisibleFocus = true;
            this.button_Flo.Click += new System.EventHandler(this.button_Dec_Click);
            // 
            // button_Bin
            // 
            this.button_Bin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button_Bin.BorderColor = System.Drawing.SystemColors.GrayText;
            this.button_Bin.BorderRounded = true;
            this.button_Bin.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.button_Bin.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            this.button_Bin.CaptureFocus = true;
            this.button_Bin.EnableBeepByDown = false;
            this.button_Bin.EnableStay = false;
            this.button_Bin.GlyphImage = null;
            this.button_Bin.ImageChangeClick = true;
            this.button_Bin.ImageChecked = false;
            this.button_Bin.ImageFromTwoBitmap = false;
            this.button_Bin.ImageNextText = false;
            this.button_Bin.ImageZoomFit = false;
            this.button_Bin.Inactiv = false;
            this.button_Bin.InactivVisible = false;
            this.button_Bin.Location = new System.Drawing.Point(146, 9);
            this.button_Bin.Multiline = false;
            this.button_Bin.Name = "button_Bin";
            this.button_Bin.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.button_Bin.Size = new System.Drawing.Size(56, 32);
            this.button_Bin.TabIndex = 9;
            this.button_Bin.Text = "BIN";
            this.button_Bin.VisibleFocus = true;
            this.button_Bin.Click += new System.EventHandler(this.button_Dec_Click);
            // 
            // button_Dec
            // 
            this.button_Dec.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button_Dec.BorderColor = System.Drawing.SystemColors.GrayText;
            this.button_Dec.BorderRounded = true;
            this.button_Dec.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.button_Dec.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            this.button_Dec.CaptureFocus = true;
            this.button_Dec.EnableBeepByDown = false;
            this.button_Dec.EnableStay = false;
            this.button_Dec.GlyphImage = null;
            this.button_Dec.ImageChangeClick = true;
            this.button_Dec.ImageChecked = false;
            this.button_Dec.ImageFromTwoBitmap = false;
            this.button_Dec.ImageNextText = false;
            this.button_Dec.ImageZoomFit = false;
            this.button_Dec.Inactiv = false;
            this.button_Dec.InactivVisible = false;
            this.button_Dec.Location = new System.Drawing.Point(11, 9);
            this.button_Dec.Multiline = false;
            this.button_Dec.Name = "button_Dec";
            this.button_Dec.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.button_Dec.Size = new System.Drawing.Size(56, 32);
            this.button_Dec.TabIndex = 7;
            this.button_Dec.Text = "DEC";
            this.button_Dec.VisibleFocus = true;
            this.button_Dec.Click += new System.EventHandler(this.button_Dec_Click);
            // 
            // button_Hex
            // 
            this.button_Hex.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button_Hex.BorderColor = System.Drawing.SystemColors.GrayText;
            this.button_Hex.BorderRounded = true;
            this.button_Hex.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.button_Hex.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            this.button_Hex.CaptureFocus = true;
            this.button_Hex.EnableBeepByDown = false;
            this.button_Hex.EnableStay = false;
            this.button_Hex.GlyphImage = null;
            this.button_Hex.ImageChangeClick = true;
            this.button_Hex.ImageChecked = false;
            this.button_Hex.ImageFromTwoBitmap = false;
            this.button_Hex.ImageNextText = false;
            this.button_Hex.ImageZoomFit = false;
            this.button_Hex.Inactiv = false;
            this.button_Hex.InactivVisible = false;
            this.button_Hex.Location = new System.Drawing.Point(78, 9);
            this.button_Hex.Multiline = false;
            this.button_Hex.Name = "button_Hex";
            this.button_Hex.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.button_Hex.Size = new System.Drawing.Size(56, 32);
            this.button_Hex.TabIndex = 5;
            this.button_Hex.Text = "HEX";
            this.button_Hex.VisibleFocus = true;
            this.button_Hex.Click += new System.EventHandler(this.button_Dec_Click);
            // 
            // touchPanel1
            // 
            this.touchPanel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.touchPanel1.Controls.Add(this.velretorB_Save);
            this.touchPanel1.Controls.Add(this.velretorB_Cancel);
            this.touchPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.touchPanel1.Location = new System.Drawing.Point(0, 184);
            this.touchPanel1.Name = "touchPanel1";
            this.touchPanel1.Size = new System.Drawing.Size(346, 50);
            // 
            // EcatCoEEditDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(350, 260);
            this.ClientSizeMain = new System.Drawing.Size(346, 234);
            this.CloseReally = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "EcatCoEEditDialog";
            this.SavedBounds = new System.Drawing.Rectangle(15, 90, 350, 260);
            this.Text = "EcatCoEEditDialog";
            this.Load += new System.EventHandler(this.EcatSoEEditDialog_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKeyUpHandler);
            this.ClientPanel.ResumeLayout(false);
            this.Panel_TextBox.ResumeLayout(false);
            this.Panel_Boolean.ResumeLayout(false);
            this.Panel_Enum.ResumeLayout(false);
            this.Panel_Decimal.ResumeLayout(false);
            this.touchPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

		#endregion

		private TelmeDor.VELRETORButton velretorB_Save;
		private TelmeDor.VELRETORButton velretorB_Cancel;
		private System.Windows.Forms.Label lab_Min;
		private System.Windows.Forms.Label lab_Max;
		private TelmeDor.NumericTextBox textB_data;
        private CalraDor.TouchPanel Panel_TextBox;
        private CalraDor.TouchPanel Panel_Boolean;
        private TelmeDor.VELRETORButton button_True;
        private TelmeDor.VELRETORButton button_False;
        private CalraDor.TouchPanel Panel_Enum;
        private System.Windows.Forms.ComboBox combo_Enum;
        private CalraDor.TouchPanel Panel_Decimal;
        private TelmeDor.VELRETORButton button_Bin;
        private TelmeDor.VELRETORButton button_Dec;
        private TelmeDor.VELRETORButton button_Hex;
        private TelmeDor.VELRETORButton button_Str;
        private TelmeDor.VELRETORButton button_Flo;
        private CalraDor.TouchPanel touchPanel1;
    }
}
