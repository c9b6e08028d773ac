/*
 * Shows a two-option import dialog and reports which source the user chose. The constructor builds
 * the controls, sets the captions from resources, centers the form, preselects the first option
 * and copies the form's colors onto the controls. OK maps the checked option to SelectedSource and
 * closes with DialogResult.OK, while Cancel closes with DialogResult.Cancel and leaves
 * SelectedSource untouched. Callers should check DialogResult first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using CalraDor;
using System.Windows.Forms;
using TelmeDor;

namespace JALDERIO.ECAT
{
    public class FormImport : TouchRealForm
    {
        // =====================================================
        // constructors
        // =====================================================

        /// <summary>
        /// Default constructor
        /// </summary>

        public FormImport()
            : base()
        {
            // Required for Windows Form Designer support
            InitializeComponent();

            radioButton1.Text = ZentaDex_Resource.SOE_TXT_IMPORTFROMTEXT;
            radioButton2.Text = ZentaDex_Resource.SOE_TXT_IMPORTFROMPARAMFILE;

            Location = Display.Center(this);

            this.CloseReally = true;

            velretorButtonOK.Text = "OK";
            velretorButtonCancel.Text = ZentaDex_Resource.Cancel;

            // Preselecting the first option keeps one button checked, so OK always yields a
            // defined 0 or 1.
            radioButton1.Checked = true;

            // This must run after InitializeComponent, because it styles controls that
            // InitializeComponent creates.
            SetMyFormStyle();

        }

        private void SetMyFormStyle() 
        {
            // Suspending layout applies all the color changes in one layout pass.
            this.SuspendLayout();
            radioButton1.ForeColor = this.ForeColor;
            radioButton1.BackColor = this.BackColor;
            radioButton2.ForeColor = this.ForeColor;
            radioButton2.BackColor = this.BackColor;
            velretorButtonOK.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder,
               Display.ColorSelectedText);
            velretorButtonCancel.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder,
               Display.ColorSelectedText);
            this.ResumeLayout();

        }

        protected override void DisposeAll()
        {
            base.DisposeAll();
        }

        private void velretorButton1_Click(object sender, EventArgs e)
        {
            // Anything other than radioButton1 being checked maps to 1. For example, radioButton2
            // checked gives 1.
            selectedSource = radioButton1.Checked ? 0 : 1;
            // DialogResult is set before Close so that ShowDialog returns OK to the caller.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void velretorButton2_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Only the OK handler writes this field. After Cancel it keeps its default 0, which
        /// matches the first option.
        /// </summary>
        private int selectedSource;

        public int SelectedSource
        {
            get { return selectedSource; }
        }


        // required by Windows Forms Designer
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.velretorButtonOK = new TelmeDor.VELRETORButton();
            this.velretorButtonCancel = new TelmeDor.VELRETORButton();
            this.ClientPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // captionBar
            // 
            this.captionBar.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.captionBar.Size = new System.Drawing.Size(266, 22);
            this.captionBar.Text = "Import";
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.velretorButtonCancel);
            this.ClientPanel.Controls.Add(this.velretorButtonOK);
            this.ClientPanel.Controls.Add(this.radioButton2);
            this.ClientPanel.Controls.Add(this.radioButton1);
            this.ClientPanel.Size = new System.Drawing.Size(266, 125);
            // 
            // radioButton1
            // 
            this.radioButton1.Location = new System.Drawing.Point(28, 14);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(230, 20);
            this.radioButton1.TabIndex = 0;
            this.radioButton1.Text = "radioButton1";
            // 
            // radioButton2
            // 
            this.radioButton2.Location = new System.Drawing.Point(28, 44);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(230, 20);
            this.radioButton2.TabIndex = 1;
            this.radioButton2.Text = "radioButton2";
            // 
            // velretorButtonOK
            // 
            this.velretorButtonOK.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorButtonOK.BorderRounded = true;
            this.velretorButtonOK.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Single;
            this.velretorButtonOK.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.velretorButtonOK.CaptureFocus = true;
            this.velretorButtonOK.EnableBeepByDown = false;
            this.velretorButtonOK.EnableStay = false;
            this.velretorButtonOK.GlyphImage = null;
            this.velretorButtonOK.ImageChangeClick = true;
            this.velretorButtonOK.ImageChecked = false;
            this.velretorButtonOK.ImageFromTwoBitmap = false;
            this.velretorButtonOK.ImageNextText = false;
            this.velretorButtonOK.ImageZoomFit = false;
            this.velretorButtonOK.Inactiv = false;
            this.velretorButtonOK.InactivVisible = false;
            this.velretorButtonOK.Location = new System.Drawing.Point(21, 80);
            this.velretorButtonOK.Multiline = false;
            this.velretorButtonOK.Name = "velretorButtonOK";
            this.velretorButtonOK.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorButtonOK.Size = new System.Drawing.Size(94, 29);
            this.velretorButtonOK.TabIndex = 2;
            this.velretorButtonOK.Text = "velretorButton1";
            this.velretorButtonOK.VisibleFocus = true;
            this.velretorButtonOK.Click += new System.EventHandler(this.velretorButton1_Click);
            // 
            // velretorButtonCancel
            // 
            this.velretorButtonCancel.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorButtonCancel.BorderRounded = true;
            this.velretorButtonCancel.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Single;
            this.velretorButtonCancel.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.velretorButtonCancel.CaptureFocus = true;
            this.velretorButtonCancel.EnableBeepByDown = false;
            this.velretorButtonCancel.EnableStay = false;
            this.velretorButtonCancel.GlyphImage = null;
            this.velretorButtonCancel.ImageChangeClick = true;
            this.velretorButtonCancel.ImageChecked = false;
            this.velretorButtonCancel.ImageFromTwoBitmap = false;
            this.velretorButtonCancel.ImageNextText = false;
            this.velretorButtonCancel.ImageZoomFit = false;
            this.velretorButtonCancel.Inactiv = false;
            this.velretorButtonCancel.InactivVisible = false;
            this.velretorButtonCancel.Location = new System.Drawing.Point(153, 80);
            this.velretorButtonCancel.Multiline = false;
            this.velretorButtonCancel.Name = "velretorButtonCancel";
            this.velretorButtonCancel.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorButtonCancel.Size = new System.Drawing.Size(95, 29);
            this.velretorButtonCancel.TabIndex = 3;
            this.velretorButtonCancel.Text = "velretorButton2";
            this.velretorButtonCancel.VisibleFocus = true;
            this.velretorButtonCancel.Click += new System.EventHandler(this.velretorButton2_Click);
            // 
            // FormImport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(270, 151);
            this.ClientSizeMain = new System.Drawing.Size(266, 125);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "FormImport";
            this.ClientPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private RadioButton radioButton1;
        private RadioButton radioButton2;
        private VELRETORButton velretorButtonCancel;
        private VELRETORButton velretorButtonOK;
    }
}
