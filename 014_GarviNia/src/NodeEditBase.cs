/*
 * Bordered user control holding one label, whose text NodeType reads and writes; it starts as
 * "Link".
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GarviNia
{
    public class NodeEditBase : UserControl
    {
        private Label label1;
        private System.ComponentModel.IContainer components = null;

        public NodeEditBase()
        {
            InitializeComponent();
        }

        public string NodeType
		{
			get { return label1.Text; }
			set { label1.Text = value; }
		}

        /// <summary>
        /// Adds nothing to the base resize handling.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
        }

        /// <summary>
        /// Disposes the designer container before the base control releases the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(29, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(27, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Link";
            //
            // NodeEditBase
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.label1);
            this.Name = "TrLinkType";
            this.Size = new System.Drawing.Size(241, 135);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
		
    }
}
