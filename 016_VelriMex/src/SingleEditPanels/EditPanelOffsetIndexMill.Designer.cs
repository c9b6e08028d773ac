namespace VelriMex.SingleEditPanels
{
    partial class EditPanelOffsetIndexMill
    {
        private System.ComponentModel.IContainer components;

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
            this.components = new System.ComponentModel.Container();
            this.panel_mill = new TelmeDor.VELRETORPanel(this.components);
            this.mill_D_Qval = new TelmeDor.NumericTextBox();
            this.mill_D_WearR = new TelmeDor.NumericTextBox();
            this.mill_D_GeomR = new TelmeDor.NumericTextBox();
            this.mill_H_WearL = new TelmeDor.NumericTextBox();
            this.mill_H_GeomL = new TelmeDor.NumericTextBox();
            this.lHindex = new System.Windows.Forms.Label();
            this.lDindex = new System.Windows.Forms.Label();
            this.Hindex = new TelmeDor.NumericTextBox();
            this.Dindex = new TelmeDor.NumericTextBox();
            this.lmill_H_GeomL = new System.Windows.Forms.Label();
            this.lmill_H_WearL = new System.Windows.Forms.Label();
            this.lmill_D_GeomR = new System.Windows.Forms.Label();
            this.lmill_D_WearR = new System.Windows.Forms.Label();
            this.lmill_D_Q = new System.Windows.Forms.Label();
            this.panel_mill.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_mill
            // 
            this.panel_mill.BorderColor = System.Drawing.SystemColors.GrayText;
            this.panel_mill.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.NoBorder;
            this.panel_mill.Controls.Add(this.mill_D_Qval);
            this.panel_mill.Controls.Add(this.mill_D_WearR);
            this.panel_mill.Controls.Add(this.mill_D_GeomR);
            this.panel_mill.Controls.Add(this.mill_H_WearL);
            this.panel_mill.Controls.Add(this.mill_H_GeomL);
            this.panel_mill.Controls.Add(this.lHindex);
            this.panel_mill.Controls.Add(this.lDindex);
            this.panel_mill.Controls.Add(this.Hindex);
            this.panel_mill.Controls.Add(this.Dindex);
            this.panel_mill.Controls.Add(this.lmill_H_GeomL);
            this.panel_mill.Controls.Add(this.lmill_H_WearL);
            this.panel_mill.Controls.Add(this.lmill_D_GeomR);
            this.panel_mill.Controls.Add(this.lmill_D_WearR);
            this.panel_mill.Controls.Add(this.lmill_D_Q);
            this.panel_mill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_mill.Location = new System.Drawing.Point(0, 0);
            this.panel_mill.Name = "panel_mill";
            this.panel_mill.Size = new System.Drawing.Size(248, 226);
            this.panel_mill.TabIndex = 31;
            this.panel_mill.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_mill_Paint);
            // 
            // mill_D_Qval
            // 
            this.mill_D_Qval.AllEnabled = false;
            this.mill_D_Qval.HideSelection = false;
            this.mill_D_Qval.Location = new System.Drawing.Point(143, 196);
            this.mill_D_Qval.MaxLength = 1;
            this.mill_D_Qval.Name = "mill_D_Qval";
            this.mill_D_Qval.Size = new System.Drawing.Size(100, 20);
            this.mill_D_Qval.TabIndex = 31;
            this.mill_D_Qval.VisibleDecimal = true;
            this.mill_D_Qval.VisibleHashMark = false;
            this.mill_D_Qval.VisibleIncrement = false;
            this.mill_D_Qval.VisibleNegative = true;
            this.mill_D_Qval.WordWrap = false;
            // 
            // mill_D_WearR
            // 
            this.mill_D_WearR.AllEnabled = false;
            this.mill_D_WearR.HideSelection = false;
            this.mill_D_WearR.Location = new System.Drawing.Point(143, 165);
            this.mill_D_WearR.MaxLength = 12;
            this.mill_D_WearR.Name = "mill_D_WearR";
            this.mill_D_WearR.Size = new System.Drawing.Size(100, 20);
            this.mill_D_WearR.TabIndex = 22;
            this.mill_D_WearR.VisibleDecimal = true;
            this.mill_D_WearR.VisibleHashMark = false;
            this.mill_D_WearR.VisibleIncrement = false;
            this.mill_D_WearR.VisibleNegative = true;
            this.mill_D_WearR.WordWrap = false;
            // 
            // mill_D_GeomR
            // 
            this.mill_D_GeomR.AllEnabled = false;
            this.mill_D_GeomR.HideSelection = false;
            this.mill_D_GeomR.Location = new System.Drawing.Point(143, 134);
            this.mill_D_GeomR.MaxLength = 12;
            this.mill_D_GeomR.Name = "mill_D_GeomR";
            this.mill_D_GeomR.Size = new System.Drawing.Size(100, 20);
            this.mill_D_GeomR.TabIndex = 21;
            this.mill_D_GeomR.VisibleDecimal = true;
            this.mill_D_GeomR.VisibleHashMark = false;
            this.mill_D_GeomR.VisibleIncrement = false;
            this.mill_D_GeomR.VisibleNegative = true;
            this.mill_D_GeomR.WordWrap = false;
            // 
            // mill_H_WearL
            // 
            this.mill_H_WearL.AllEnabled = false;
            this.mill_H_WearL.HideSelection = false;
            this.mill_H_WearL.Location = new System.Drawing.Point(143, 70);
            this.mill_H_WearL.MaxLength = 12;
            this.mill_H_WearL.Name = "mill_H_WearL";
            this.mill_H_WearL.Size = new System.Drawing.Size(100, 20);
            this.mill_H_WearL.TabIndex = 19;
            this.mill_H_WearL.VisibleDecimal = true;
            this.mill_H_WearL.VisibleHashMark = false;
            this.mill_H_WearL.VisibleIncrement = false;
            this.mill_H_WearL.VisibleNegative = true;
            this.mill_H_WearL.WordWrap = false;
            // 
            // mill_H_GeomL
            // 
            this.mill_H_GeomL.AllEnabled = false;
            this.mill_H_GeomL.HideSelection = false;
            this.mill_H_GeomL.Location = new System.Drawing.Point(143, 39);
            this.mill_H_GeomL.MaxLength = 12;
            this.mill_H_GeomL.Name = "mill_H_GeomL";
            this.mill_H_GeomL.Size = new System.Drawing.Size(100, 20);
            this.mill_H_GeomL.TabIndex = 18;
            this.mill_H_GeomL.VisibleDecimal = true;
            this.mill_H_GeomL.VisibleHashMark = false;
            this.mill_H_GeomL.VisibleIncrement = false;
            this.mill_H_GeomL.VisibleNegative = true;
            this.mill_H_GeomL.WordWrap = false;
            // 
            // lHindex
            // 
            this.lHindex.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lHindex.Location = new System.Drawing.Point(6, 11);
            this.lHindex.Name = "lHindex";
            this.lHindex.Size = new System.Drawing.Size(130, 22);
            this.lHindex.TabIndex = 32;
            this.lHindex.Text = "H_index";
            // 
            // lDindex
            // 
            this.lDindex.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lDindex.Location = new System.Drawing.Point(6, 106);
            this.lDindex.Name = "lDindex";
            this.lDindex.Size = new System.Drawing.Size(130, 22);
            this.lDindex.TabIndex = 33;
            this.lDindex.Text = "D_index";
            // 
            // Hindex
            // 
            this.Hindex.AllEnabled = false;
            this.Hindex.HideSelection = false;
            this.Hindex.Location = new System.Drawing.Point(143, 8);
            this.Hindex.MaxLength = 4;
            this.Hindex.Name = "Hindex";
            this.Hindex.Size = new System.Drawing.Size(100, 20);
            this.Hindex.TabIndex = 17;
            this.Hindex.VisibleDecimal = true;
            this.Hindex.VisibleHashMark = false;
            this.Hindex.VisibleIncrement = false;
            this.Hindex.VisibleNegative = true;
            this.Hindex.WordWrap = false;
            this.Hindex.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Data_KeyDown);
            this.Hindex.Validating += new System.ComponentModel.CancelEventHandler(this.Data_Validating);
            // 
            // Dindex
            // 
            this.Dindex.AllEnabled = false;
            this.Dindex.HideSelection = false;
            this.Dindex.Location = new System.Drawing.Point(143, 103);
            this.Dindex.MaxLength = 4;
            this.Dindex.Name = "Dindex";
            this.Dindex.Size = new System.Drawing.Size(100, 20);
            this.Dindex.TabIndex = 20;
            this.Dindex.VisibleDecimal = true;
            this.Dindex.VisibleHashMark = false;
            this.Dindex.VisibleIncrement = false;
            this.Dindex.VisibleNegative = true;
            this.Dindex.WordWrap = false;
            this.Dindex.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Data_KeyDown);
            this.Dindex.Validating += new System.ComponentModel.CancelEventHandler(this.Data_Validating);
            // 
            // lmill_H_GeomL
            // 
            this.lmill_H_GeomL.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lmill_H_GeomL.Location = new System.Drawing.Point(6, 42);
            this.lmill_H_GeomL.Name = "lmill_H_GeomL";
            this.lmill_H_GeomL.Size = new System.Drawing.Size(130, 22);
            this.lmill_H_GeomL.TabIndex = 34;
            this.lmill_H_GeomL.Text = "L_geom";
            // 
            // lmill_H_WearL
            // 
            this.lmill_H_WearL.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lmill_H_WearL.Location = new System.Drawing.Point(6, 73);
            this.lmill_H_WearL.Name = "lmill_H_WearL";
            this.lmill_H_WearL.Size = new System.Drawing.Size(130, 22);
            this.lmill_H_WearL.TabIndex = 35;
            this.lmill_H_WearL.Text = "L_wear";
            // 
            // lmill_D_GeomR
            // 
            this.lmill_D_GeomR.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lmill_D_GeomR.Location = new System.Drawing.Point(6, 136);
            this.lmill_D_GeomR.Name = "lmill_D_GeomR";
            this.lmill_D_GeomR.Size = new System.Drawing.Size(130, 22);
            this.lmill_D_GeomR.TabIndex = 36;
            this.lmill_D_GeomR.Text = "R_geom";
            // 
            // lmill_D_WearR
            // 
            this.lmill_D_WearR.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lmill_D_WearR.Location = new System.Drawing.Point(6, 168);
            this.lmill_D_WearR.Name = "lmill_D_WearR";
            this.lmill_D_WearR.Size = new System.Drawing.Size(130, 22);
            this.lmill_D_WearR.TabIndex = 37;
            this.lmill_D_WearR.Text = "R_wear";
            // 
            // lmill_D_Q
            // 
            this.lmill_D_Q.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lmill_D_Q.Location = new System.Drawing.Point(6, 199);
            this.lmill_D_Q.Name = "lmill_D_Q";
            this.lmill_D_Q.Size = new System.Drawing.Size(130, 22);
            this.lmill_D_Q.TabIndex = 38;
            this.lmill_D_Q.Text = "Q_val";
            // 
            // EditPanelOffsetIndexMill
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.velretorPanel1.Controls.Add(this.panel_mill);
            this.Name = "EditPanelOffsetIndexMill";
            this.Size = new System.Drawing.Size(248, 226);
            this.panel_mill.ResumeLayout(false);
            this.panel_mill.PerformLayout();
            this.ResumeLayout(false);
        }

        private TelmeDor.VELRETORPanel panel_mill;
        private TelmeDor.NumericTextBox mill_D_Qval;
        private TelmeDor.NumericTextBox mill_D_WearR;
        private TelmeDor.NumericTextBox mill_D_GeomR;
        private TelmeDor.NumericTextBox mill_H_WearL;
        private TelmeDor.NumericTextBox mill_H_GeomL;
        private System.Windows.Forms.Label lHindex;
        private System.Windows.Forms.Label lDindex;
        private TelmeDor.NumericTextBox Hindex;
        private TelmeDor.NumericTextBox Dindex;
        private System.Windows.Forms.Label lmill_H_GeomL;
        private System.Windows.Forms.Label lmill_H_WearL;
        private System.Windows.Forms.Label lmill_D_GeomR;
        private System.Windows.Forms.Label lmill_D_WearR;
        private System.Windows.Forms.Label lmill_D_Q;
    }
}
