using System.Windows.Forms;
using System;
using TelmeDor;
using CalraDor;
using AlnoTo;
using JALDERIO.ECAT;
using static AlnoTo.Direct.EtherCAT.MailBox;

namespace JALDERIO
{
    partial class MailBoxWin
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
            this.txtState = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panelTop = new System.Windows.Forms.Panel();
            this.nctB_ErrClr = new TelmeDor.VELRETORButton();
            this.splitCMailBox = new System.Windows.Forms.SplitContainer();
            this.configurationViewCoE1 = new JALDERIO.ECAT.ConfigurationViewCoE();
            this.configurationView1 = new JALDERIO.ECAT.ConfigurationView();
            this.listB_Err = new System.Windows.Forms.ListBox();
            this.panelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitCMailBox)).BeginInit();
            this.splitCMailBox.Panel1.SuspendLayout();
            this.splitCMailBox.Panel2.SuspendLayout();
            this.splitCMailBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtState
            // 
            this.txtState.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtState.Location = new System.Drawing.Point(42, 10);
            this.txtState.Name = "txtState";
            this.txtState.Size = new System.Drawing.Size(243, 20);
            this.txtState.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(4, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 20);
            this.label1.TabIndex = 9;
            this.label1.Text = "State:";
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.nctB_ErrClr);
            this.panelTop.Controls.Add(this.txtState);
            this.panelTop.Controls.Add(this.label1);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(389, 38);
            this.panelTop.TabIndex = 9;
            // 
            // nctB_ErrClr
            // 
            this.nctB_ErrClr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.nctB_ErrClr.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctB_ErrClr.BorderRounded = true;
            this.nctB_ErrClr.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Single;
            this.nctB_ErrClr.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            this.nctB_ErrClr.CaptureFocus = true;
            this.nctB_ErrClr.EnableBeepByDown = false;
            this.nctB_ErrClr.EnableStay = false;
            this.nctB_ErrClr.GlyphImage = null;
            this.nctB_ErrClr.ImageChangeClick = true;
            this.nctB_ErrClr.ImageChecked = false;
            this.nctB_ErrClr.ImageFromTwoBitmap = false;
            this.nctB_ErrClr.ImageMiddle = false;
            this.nctB_ErrClr.ImageNextText = false;
            this.nctB_ErrClr.ImageTransparent = false;
            this.nctB_ErrClr.ImageZoomFit = false;
            this.nctB_ErrClr.Inactiv = false;
            this.nctB_ErrClr.InactivVisible = false;
            this.nctB_ErrClr.Location = new System.Drawing.Point(291, 5);
            this.nctB_ErrClr.Multiline = false;
            this.nctB_ErrClr.Name = "nctB_ErrClr";
            this.nctB_ErrClr.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctB_ErrClr.Size = new System.Drawing.Size(94, 33);
            this.nctB_ErrClr.TabIndex = 8;
            this.nctB_ErrClr.Text = "Clear";
            this.nctB_ErrClr.VisibleFocus = true;
            this.nctB_ErrClr.Click += new System.EventHandler(this.nctB_ErrClr_Click);
            // 
            // splitCMailBox
            // 
            this.splitCMailBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitCMailBox.Location = new System.Drawing.Point(0, 38);
            this.splitCMailBox.Name = "splitCMailBox";
            this.splitCMailBox.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitCMailBox.Panel1
            // 
            this.splitCMailBox.Panel1.Controls.Add(this.configurationViewCoE1);
            this.splitCMailBox.Panel1.Controls.Add(this.configurationView1);
            // 
            // splitCMailBox.Panel2
            // 
            this.splitCMailBox.Panel2.Controls.Add(this.listB_Err);
            this.splitCMailBox.Size = new System.Drawing.Size(389, 328);
            this.splitCMailBox.SplitterDistance = 280;
            this.splitCMailBox.SplitterWidth = 17;
            this.splitCMailBox.TabIndex = 10;
            // 
            // configurationViewCoE1
            // 
            this.configurationViewCoE1.BackColor = System.Drawing.SystemColors.Control;
            this.configurationViewCoE1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.configurationViewCoE1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.configurationViewCoE1.Location = new System.Drawing.Point(0, 0);
            this.configurationViewCoE1.Name = "configurationViewCoE1";
            this.configurationViewCoE1.Size = new System.Drawing.Size(389, 280);
            this.configurationViewCoE1.TabIndex = 1;
            // 
            // configurationView1
            // 
            this.configurationView1.BackColor = System.Drawing.SystemColors.Control;
            this.configurationView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.configurationView1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.configurationView1.Location = new System.Drawing.Point(0, 0);
            this.configurationView1.Name = "configurationView1";
            this.configurationView1.PreOpReq = false;
            this.configurationView1.Size = new System.Drawing.Size(389, 280);
            this.configurationView1.TabIndex = 0;
            // 
            // listB_Err
            // 
            this.listB_Err.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listB_Err.FormattingEnabled = true;
            this.listB_Err.HorizontalScrollbar = true;
            this.listB_Err.Location = new System.Drawing.Point(0, 0);
            this.listB_Err.Name = "listB_Err";
            this.listB_Err.Size = new System.Drawing.Size(389, 31);
            this.listB_Err.TabIndex = 0;
            // 
            // MailBoxWin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.splitCMailBox);
            this.Controls.Add(this.panelTop);
            this.Name = "MailBoxWin";
            this.Size = new System.Drawing.Size(389, 366);
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.splitCMailBox.Panel1.ResumeLayout(false);
            this.splitCMailBox.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitCMailBox)).EndInit();
            this.splitCMailBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TextBox txtState;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panelTop;
        private TelmeDor.VELRETORButton nctB_ErrClr;
        private System.Windows.Forms.SplitContainer splitCMailBox;
        private ConfigurationViewCoE configurationViewCoE1;
        private ConfigurationView configurationView1;
        private System.Windows.Forms.ListBox listB_Err;
    }
}
