/*
 * Lets the user choose a file format and decide whether to overwrite. The constructor's type
 * argument selects which list of formats the combo box offers and which entry is preselected. The
 * chosen list index is kept in step by the SelectedIndexChanged handler, and the caller reads it
 * through SelectedFileType. Overwrite is taken from the check box only when OK is pressed. Both
 * buttons set DialogResult before closing, so the caller can check which one ended the dialog.
 */
using System.Windows.Forms;

namespace CalvoLio
{
    public class Form_FileFormChoice : CalraDor.TouchForm
    {
        /// <summary>
        /// Index into the list the constructor built, so its meaning depends on the type argument:
        /// 1 means the HP entry for type 0 and the STR entry for type 1.
        /// </summary>
        private int selectedFileType;
        /// <summary>
        /// Stays false unless OK is pressed while the box is checked.
        /// </summary>
        private bool overwrite;
        private System.ComponentModel.IContainer components;
        private TelmeDor.VELRETORLabel nctLabel_Choice;
        private TelmeDor.VELRETORButton nctButton2;
        private TelmeDor.VELRETORButton nctButton1;
        private System.Windows.Forms.ComboBox comboBox1_FileType;
        private System.Windows.Forms.CheckBox checkBox_overwrite;
        #region konstruktor

        public Form_FileFormChoice(int type)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Set after InitializeComponent, because InitializeComponent resets Location to (0,
            // 0).
            this.Location = CalraDor.Display.Center(this);

            this.CloseReally = true;
            // These texts replace the placeholder texts set in InitializeComponent.
            nctLabel_Choice.Text = CalvoLio_Resource.Param_Choice_FileType;
            nctButton1.Text = "OK";
            nctButton2.Text = CalvoLio_Resource.Param_Cancel;
            checkBox_overwrite.Text = CalvoLio_Resource.Param_Overwrite;
            // DropDownList limits the user to the listed entries; free text cannot be typed.
            this.comboBox1_FileType.DropDownStyle = ComboBoxStyle.DropDownList;
            // A type other than 0 or 1 leaves the combo box empty and selectedFileType at 0.
            switch (type)
            {
                case 0:

                    this.comboBox1_FileType.Items.Clear();
                    this.comboBox1_FileType.Items.Add("NCT File Format");
                    this.comboBox1_FileType.Items.Add("HP Laser Format");
                    this.comboBox1_FileType.Items.Add("Renishaw XL-80 CSV");
                    this.comboBox1_FileType.Items.Add("Renishaw XL-80 RTL (linear)");
                    this.comboBox1_FileType.Items.Add("Renishaw XL-80 RTA (angular)");
                    // Preselects the fourth entry and sets the field to match, so SelectedFileType
                    // returns this default even if the user never changes the selection.
                    this.comboBox1_FileType.SelectedIndex = 3;
                    this.selectedFileType = 3;
                    break;
                case 1:

                    this.comboBox1_FileType.Items.Clear();
                    this.comboBox1_FileType.Items.Add("NCT File Format");
                    this.comboBox1_FileType.Items.Add("Renishaw XL-80 STR (straightness)");
                    // Preselects the second of the two entries, with the field set to match.
                    this.comboBox1_FileType.SelectedIndex = 1;
                    this.selectedFileType = 1;
                    break;
            }
            SetMyFormStyle();
        }

        #endregion

        public override void SetFormStyle()
        {
            base.SetFormStyle();
            SetMyFormStyle();
        }

        /// <summary>
        /// Recolours the label, both buttons and the combo box from the current Display colours;
        /// SetFormStyle calls it again after a style change.
        /// </summary>
        private void SetMyFormStyle()
        {
            this.SuspendLayout();

            this.nctLabel_Choice.BackColor = this.BackColor;
            this.nctLabel_Choice.ForeColor = this.ForeColor;

            this.nctButton1.SetColors(
                                  CalraDor.Display.ColorActiveBack,
                                  CalraDor.Display.ColorActiveText,
                                  CalraDor.Display.ColorActiveBorder,
                                  CalraDor.Display.ColorSelectedText);

            this.nctButton2.SetColors(
                                  CalraDor.Display.ColorActiveBack,
                                  CalraDor.Display.ColorActiveText,
                                  CalraDor.Display.ColorActiveBorder,
                                  CalraDor.Display.ColorSelectedText);

            this.comboBox1_FileType.BackColor = CalraDor.Display.ColorEditBack;
            this.comboBox1_FileType.ForeColor = CalraDor.Display.ColorEditText;

            this.ResumeLayout();
        }

        /// <summary>
        /// Also runs when the constructor sets SelectedIndex, because the handler is attached in
        /// InitializeComponent.
        /// </summary>
        private void comboBox1_FileType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.selectedFileType = comboBox1_FileType.SelectedIndex;
        }

        private void nctButton1_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            // The check box is read only on OK, so pressing Cancel leaves Overwrite false.
            this.overwrite = this.checkBox_overwrite.Checked;
            this.Close();
        }

        private void nctButton2_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        public int SelectedFileType { get { return selectedFileType; } }
        public bool Overwrite { get { return overwrite; } }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.nctButton1 = new TelmeDor.VELRETORButton();
            this.nctButton2 = new TelmeDor.VELRETORButton();
            this.nctLabel_Choice = new TelmeDor.VELRETORLabel();
            this.comboBox1_FileType = new System.Windows.Forms.ComboBox();
            this.checkBox_overwrite = new System.Windows.Forms.CheckBox();
            this.ClientPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // captionBar
            // 
            this.captionBar.Font = new System.Drawing.Font("Arial", 10F);
            this.captionBar.Size = new System.Drawing.Size(283, 22);
            this.captionBar.Text = "Comp. File Open";
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.checkBox_overwrite);
            this.ClientPanel.Controls.Add(this.comboBox1_FileType);
            this.ClientPanel.Controls.Add(this.nctLabel_Choice);
            this.ClientPanel.Controls.Add(this.nctButton2);
            this.ClientPanel.Controls.Add(this.nctButton1);
            this.ClientPanel.Size = new System.Drawing.Size(283, 144);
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
            this.nctButton1.Location = new System.Drawing.Point(21, 100);
            this.nctButton1.Multiline = false;
            this.nctButton1.Name = "nctButton1";
            this.nctButton1.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton1.Size = new System.Drawing.Size(90, 32);
            this.nctButton1.TabIndex = 0;
            this.nctButton1.Text = "*ok*";
            this.nctButton1.VisibleFocus = true;
            this.nctButton1.Click += new System.EventHandler(this.nctButton1_Click);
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
            this.nctButton2.Location = new System.Drawing.Point(172, 100);
            this.nctButton2.Multiline = false;
            this.nctButton2.Name = "nctButton2";
            this.nctButton2.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton2.Size = new System.Drawing.Size(90, 32);
            this.nctButton2.TabIndex = 1;
            this.nctButton2.Text = "*mégsem*";
            this.nctButton2.VisibleFocus = true;
            this.nctButton2.Click += new System.EventHandler(this.nctButton2_Click);
            // 
            // nctLabel_Choice
            // 
            this.nctLabel_Choice.AutoEllipsis = TelmeDor.VELRETORLabel.EllipsisFormat.None;
            this.nctLabel_Choice.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_Choice.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_Choice.Location = new System.Drawing.Point(21, 6);
            this.nctLabel_Choice.MultiLine = false;
            this.nctLabel_Choice.Name = "nctLabel_Choice";
            this.nctLabel_Choice.ScrollEnable = false;
            this.nctLabel_Choice.Size = new System.Drawing.Size(241, 30);
            this.nctLabel_Choice.TabIndex = 2;
            this.nctLabel_Choice.Text = "nctLabel1";
            this.nctLabel_Choice.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleCenter;
            this.nctLabel_Choice.TextImage = null;
            this.nctLabel_Choice.TextMarquee = false;
            this.nctLabel_Choice.VisibleAllText = true;
            // 
            // comboBox1_FileType
            // 
            this.comboBox1_FileType.Location = new System.Drawing.Point(46, 42);
            this.comboBox1_FileType.Name = "comboBox1_FileType";
            this.comboBox1_FileType.Size = new System.Drawing.Size(192, 21);
            this.comboBox1_FileType.TabIndex = 3;
            this.comboBox1_FileType.SelectedIndexChanged += new System.EventHandler(this.comboBox1_FileType_SelectedIndexChanged);
            // 
            // checkBox_overwrite
            // 
            this.checkBox_overwrite.Location = new System.Drawing.Point(110, 71);
            this.checkBox_overwrite.Name = "checkBox_overwrite";
            this.checkBox_overwrite.Size = new System.Drawing.Size(133, 20);
            this.checkBox_overwrite.TabIndex = 4;
            this.checkBox_overwrite.Text = "checkBox1";
            // 
            // Form_FileFormChoice
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSizeMain = new System.Drawing.Size(283, 144);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "Form_FileFormChoice";
            this.Size = new System.Drawing.Size(287, 170);
            this.ClientPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
