/*
 * A small modal dialog for typing a name into a single numeric text box, with an explanatory label
 * and an OK button. Pressing OK or Enter sets DialogResult to OK and then closes the form itself
 * only when GetCallClosed is false. The box rejects '=' and '"' while typing. Callers preset the
 * text, the label and the length limit through the properties before showing the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using AlnoTo.Direct.Channel;
using AlnoTo.Channel;
using TelmeDor;
namespace SELRADOR.Forms
{
	public class ReNameForm : lorleToFormBase
	{
		private System.ComponentModel.IContainer components;
      private System.Windows.Forms.Button OkBtn;
      private TelmeDor.NumericTextBox NameTb;
      private System.Windows.Forms.Label label1;

        public string BtnName
        {
            get { return NameTb.Text; }
            // Selecting the whole preset text means the first keystroke replaces it rather than
            // appending to it.
            set { NameTb.Text = value; NameTb.SelectAll(); }
        }
        public string LabelText
        {
            get { return label1.Text; }
            set { label1.Text = value; }
        }

        public int MaxLength 
        { 
            get { return NameTb.MaxLength; }
            set { NameTb.MaxLength = value; }
        }

        /// <summary>
        /// InitializeComponent must run before SetParent and before any property is set, because
        /// the properties read and write NameTb and label1, which it creates.
        /// </summary>
        public ReNameForm(Control iParent)
            : base(iParent)
        {
            InitializeComponent();
            SendShowKeyboardVisible = true;
            SetParent(iParent);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            // When GetCallClosed is true, the OK result is set here but closing the form is left
            // to that other mechanism.
            if (!GetCallClosed)
            {
               Close();
            }
        }

        private void NameTb_KeyDown(object sender, KeyEventArgs e)
        {
           // Enter confirms the dialog in the same way as the OK button.
           if (e.KeyCode == Keys.Return) 
           {
              DialogResult = DialogResult.OK;
              if (!GetCallClosed)
              {
                 Close();
              }
           }
        }

        private void NameTb_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Setting Handled to true stops '=' and '"' from ever reaching the text box.
            if (e.KeyChar == '=' || e.KeyChar == '"')
            {
                // Hiba esetén eldobásra kerül a program
                e.Handled = true;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
           base.OnLoad(e);
           // Selection and focus are set on load so the preset name can be overwritten straight
           // away.
           NameTb.SelectAll();
           NameTb.Focus();
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
        }

        protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
         this.OkBtn = new System.Windows.Forms.Button();
         this.NameTb = new TelmeDor.NumericTextBox();
         this.label1 = new System.Windows.Forms.Label();
         this.ClientPanel.SuspendLayout();
         this.SuspendLayout();
         // 
         // captionBar
         // 
         this.captionBar.Size = new System.Drawing.Size(246, 22);
         this.captionBar.Text = "ButtonName";
         // 
         // ClientPanel
         // 
         this.ClientPanel.Controls.Add(this.label1);
         this.ClientPanel.Controls.Add(this.NameTb);
         this.ClientPanel.Controls.Add(this.OkBtn);
         this.ClientPanel.Size = new System.Drawing.Size(246, 109);
         // 
         // OkBtn
         // 
         this.OkBtn.Location = new System.Drawing.Point(12, 39);
         this.OkBtn.Name = "OkBtn";
         this.OkBtn.Size = new System.Drawing.Size(102, 50);
         this.OkBtn.TabIndex = 1;
         this.OkBtn.Text = "OK";
         this.OkBtn.UseVisualStyleBackColor = true;
         this.OkBtn.Click += new System.EventHandler(this.button1_Click);
         // 
         // NameTb
         // 
         this.NameTb.AllEnabled = true;
         this.NameTb.AutoBackColor = false;
         this.NameTb.HideSelection = false;
         this.NameTb.LimitValEnable = false;
         this.NameTb.Location = new System.Drawing.Point(12, 13);
         this.NameTb.MaxLength = 11;
         this.NameTb.MaxVal = 0;
         this.NameTb.MinVal = 0;
         this.NameTb.Name = "NameTb";
         this.NameTb.Size = new System.Drawing.Size(102, 20);
         this.NameTb.TabIndex = 0;
         this.NameTb.Tag = "";
         this.NameTb.VisibleDecimal = true;
         this.NameTb.VisibleHashMark = false;
         this.NameTb.VisibleIncrement = false;
         this.NameTb.VisibleNegative = true;
         this.NameTb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NameTb_KeyDown);
         this.NameTb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NameTb_KeyPress);
         // 
         // label1
         // 
         this.label1.Location = new System.Drawing.Point(121, 19);
         this.label1.Name = "label1";
         this.label1.Size = new System.Drawing.Size(100, 68);
         this.label1.TabIndex = 2;
         this.label1.Text = "A Művelet terv gomb nevét lehet beállítani";
         this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         // 
         // ReNameForm
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
         this.ClientSize = new System.Drawing.Size(250, 135);
         this.MaximumSize = new System.Drawing.Size(250, 135);
         this.Name = "ReNameForm";
         this.Text = "ButtonName";
         this.EnabledTopMost = true;
         this.ClientPanel.ResumeLayout(false);
         this.ClientPanel.PerformLayout();
         this.ResumeLayout(false);

		}
		#endregion
	}
}
