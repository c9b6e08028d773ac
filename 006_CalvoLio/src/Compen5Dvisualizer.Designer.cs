namespace CalvoLio
{
    partial class Compen5Dvisualizer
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbSelected = new System.Windows.Forms.GroupBox();
            this.gbAx1AngleError = new System.Windows.Forms.GroupBox();
            this.Ax1AngleErrDir2 = new CalvoLio.CompenAxValCtrl();
            this.Ax1AngleErrDir1 = new CalvoLio.CompenAxValCtrl();
            this.gbAx2AngleError = new System.Windows.Forms.GroupBox();
            this.Ax2AngleErrDir2 = new CalvoLio.CompenAxValCtrl();
            this.Ax2AngleErrDir1 = new CalvoLio.CompenAxValCtrl();
            this.PanelScale = new CalvoLio.DoubleBufferedPanel();
            this.btnScaleMinus = new System.Windows.Forms.Button();
            this.btnScalePlus = new System.Windows.Forms.Button();
            this.ScrollPanel = new CalvoLio.DoubleBufferedPanel();
            this.diagramPanel = new CalvoLio.DoubleBufferedPanel();
            this.gbAx1AngleError.SuspendLayout();
            this.gbAx2AngleError.SuspendLayout();
            this.PanelScale.SuspendLayout();
            this.ScrollPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbSelected
            // 
            this.gbSelected.Location = new System.Drawing.Point(3, 91);
            this.gbSelected.Name = "gbSelected";
            this.gbSelected.Size = new System.Drawing.Size(420, 80);
            this.gbSelected.TabIndex = 3;
            this.gbSelected.TabStop = false;
            this.gbSelected.Text = "Selected";
            this.gbSelected.Paint += new System.Windows.Forms.PaintEventHandler(this.gbSelected_Paint);
            // 
            // gbAx1AngleError
            // 
            this.gbAx1AngleError.Controls.Add(this.Ax1AngleErrDir2);
            this.gbAx1AngleError.Controls.Add(this.Ax1AngleErrDir1);
            this.gbAx1AngleError.Location = new System.Drawing.Point(3, 3);
            this.gbAx1AngleError.Name = "gbAx1AngleError";
            this.gbAx1AngleError.Size = new System.Drawing.Size(352, 75);
            this.gbAx1AngleError.TabIndex = 4;
            this.gbAx1AngleError.TabStop = false;
            this.gbAx1AngleError.Text = "axis - angle error";
            this.gbAx1AngleError.Paint += new System.Windows.Forms.PaintEventHandler(this.gbAx1AngleError_Paint);
            // 
            // Ax1AngleErrDir2
            // 
            this.Ax1AngleErrDir2.AngleErrorValue = 1;
            this.Ax1AngleErrDir2.AxisName = "Z";
            this.Ax1AngleErrDir2.EditEnabled = false;
            this.Ax1AngleErrDir2.IsInch = false;
            this.Ax1AngleErrDir2.Location = new System.Drawing.Point(7, 45);
            this.Ax1AngleErrDir2.Name = "Ax1AngleErrDir2";
            this.Ax1AngleErrDir2.NumbOfDigits = 4;
            this.Ax1AngleErrDir2.ScaleDivider = 1000;
            this.Ax1AngleErrDir2.Size = new System.Drawing.Size(270, 26);
            this.Ax1AngleErrDir2.TabIndex = 1;
            // 
            // Ax1AngleErrDir1
            // 
            this.Ax1AngleErrDir1.AngleErrorValue = 0.0025;
            this.Ax1AngleErrDir1.AxisName = "X";
            this.Ax1AngleErrDir1.EditEnabled = true;
            this.Ax1AngleErrDir1.IsInch = false;
            this.Ax1AngleErrDir1.Location = new System.Drawing.Point(7, 15);
            this.Ax1AngleErrDir1.Name = "Ax1AngleErrDir1";
            this.Ax1AngleErrDir1.NumbOfDigits = 4;
            this.Ax1AngleErrDir1.ScaleDivider = 1000;
            this.Ax1AngleErrDir1.Size = new System.Drawing.Size(270, 26);
            this.Ax1AngleErrDir1.TabIndex = 0;
            this.Ax1AngleErrDir1.ScaleChanged += new CalvoLio.CompenAxValCtrl.tScaleChanged(this.Ax1AngleErrDir1_ScaleChanged);
            // 
            // gbAx2AngleError
            // 
            this.gbAx2AngleError.Controls.Add(this.Ax2AngleErrDir2);
            this.gbAx2AngleError.Controls.Add(this.Ax2AngleErrDir1);
            this.gbAx2AngleError.Location = new System.Drawing.Point(361, 3);
            this.gbAx2AngleError.Name = "gbAx2AngleError";
            this.gbAx2AngleError.Size = new System.Drawing.Size(352, 75);
            this.gbAx2AngleError.TabIndex = 5;
            this.gbAx2AngleError.TabStop = false;
            this.gbAx2AngleError.Text = "axis - angle error";
            this.gbAx2AngleError.Paint += new System.Windows.Forms.PaintEventHandler(this.gbAx2AngleError_Paint);
            // 
            // Ax2AngleErrDir2
            // 
            this.Ax2AngleErrDir2.AngleErrorValue = 1;
            this.Ax2AngleErrDir2.AxisName = "Y";
            this.Ax2AngleErrDir2.EditEnabled = false;
            this.Ax2AngleErrDir2.IsInch = false;
            this.Ax2AngleErrDir2.Location = new System.Drawing.Point(7, 45);
            this.Ax2AngleErrDir2.Name = "Ax2AngleErrDir2";
            this.Ax2AngleErrDir2.NumbOfDigits = 4;
            this.Ax2AngleErrDir2.ScaleDivider = 1000;
            this.Ax2AngleErrDir2.Size = new System.Drawing.Size(270, 26);
            this.Ax2AngleErrDir2.TabIndex = 3;
            // 
            // Ax2AngleErrDir1
            // 
            this.Ax2AngleErrDir1.AngleErrorValue = 1;
            this.Ax2AngleErrDir1.AxisName = "X";
            this.Ax2AngleErrDir1.EditEnabled = true;
            this.Ax2AngleErrDir1.IsInch = false;
            this.Ax2AngleErrDir1.Location = new System.Drawing.Point(7, 15);
            this.Ax2AngleErrDir1.Name = "Ax2AngleErrDir1";
            this.Ax2AngleErrDir1.NumbOfDigits = 4;
            this.Ax2AngleErrDir1.ScaleDivider = 1000;
            this.Ax2AngleErrDir1.Size = new System.Drawing.Size(270, 26);
            this.Ax2AngleErrDir1.TabIndex = 2;
            this.Ax2AngleErrDir1.ScaleChanged += new CalvoLio.CompenAxValCtrl.tScaleChanged(this.Ax2AngleErrDir1_ScaleChanged);
            // 
            // PanelScale
            // 
            this.PanelScale.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PanelScale.Controls.Add(this.btnScaleMinus);
            this.PanelScale.Controls.Add(this.btnScalePlus);
            this.PanelScale.Location = new System.Drawing.Point(429, 97);
            this.PanelScale.Name = "PanelScale";
            this.PanelScale.Size = new System.Drawing.Size(131, 73);
            this.PanelScale.TabIndex = 2;
            this.PanelScale.Paint += new System.Windows.Forms.PaintEventHandler(this.PanelScale_Paint);
            // 
            // btnScaleMinus
            // 
            this.btnScaleMinus.Font = new System.Drawing.Font("Courier New", 12F);
            this.btnScaleMinus.Location = new System.Drawing.Point(3, 3);
            this.btnScaleMinus.Name = "btnScaleMinus";
            this.btnScaleMinus.Size = new System.Drawing.Size(30, 65);
            this.btnScaleMinus.TabIndex = 1;
            this.btnScaleMinus.Text = "-";
            this.btnScaleMinus.UseVisualStyleBackColor = true;
            this.btnScaleMinus.Click += new System.EventHandler(this.btnScaleMinus_Click);
            // 
            // btnScalePlus
            // 
            this.btnScalePlus.Font = new System.Drawing.Font("Courier New", 12F);
            this.btnScalePlus.Location = new System.Drawing.Point(97, 3);
            this.btnScalePlus.Name = "btnScalePlus";
            this.btnScalePlus.Size = new System.Drawing.Size(30, 65);
            this.btnScalePlus.TabIndex = 0;
            this.btnScalePlus.Text = "+";
            this.btnScalePlus.UseVisualStyleBackColor = true;
            this.btnScalePlus.Click += new System.EventHandler(this.btnScalePlus_Click);
            // 
            // ScrollPanel
            // 
            this.ScrollPanel.AutoScroll = true;
            this.ScrollPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ScrollPanel.Controls.Add(this.diagramPanel);
            this.ScrollPanel.Location = new System.Drawing.Point(3, 176);
            this.ScrollPanel.Name = "ScrollPanel";
            this.ScrollPanel.Size = new System.Drawing.Size(450, 405);
            this.ScrollPanel.TabIndex = 1;
            // 
            // diagramPanel
            // 
            this.diagramPanel.Location = new System.Drawing.Point(0, 0);
            this.diagramPanel.Name = "diagramPanel";
            this.diagramPanel.Size = new System.Drawing.Size(460, 410);
            this.diagramPanel.TabIndex = 0;
            this.diagramPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.diagramPanel_Paint);
            this.diagramPanel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.diagramPanel_MouseClick);
            // 
            // Compen5Dvisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.gbAx2AngleError);
            this.Controls.Add(this.gbAx1AngleError);
            this.Controls.Add(this.gbSelected);
            this.Controls.Add(this.PanelScale);
            this.Controls.Add(this.ScrollPanel);
            this.DoubleBuffered = true;
            this.Name = "Compen5Dvisualizer";
            this.Size = new System.Drawing.Size(718, 681);
            this.Resize += new System.EventHandler(this.Compen5Dvisualizer_Resize);
            this.gbAx1AngleError.ResumeLayout(false);
            this.gbAx2AngleError.ResumeLayout(false);
            this.PanelScale.ResumeLayout(false);
            this.ScrollPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DoubleBufferedPanel diagramPanel;
        private DoubleBufferedPanel ScrollPanel;
        private DoubleBufferedPanel PanelScale;
        private System.Windows.Forms.GroupBox gbSelected;
        private System.Windows.Forms.GroupBox gbAx1AngleError;
        private System.Windows.Forms.GroupBox gbAx2AngleError;
        private CompenAxValCtrl Ax1AngleErrDir2;
        private CompenAxValCtrl Ax1AngleErrDir1;
        private CompenAxValCtrl Ax2AngleErrDir2;
        private CompenAxValCtrl Ax2AngleErrDir1;
        private System.Windows.Forms.Button btnScalePlus;
        private System.Windows.Forms.Button btnScaleMinus;

    }
}
