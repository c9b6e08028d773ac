namespace VelriMex.SingleEditPanels {
    partial class EditPanelToolLife {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.TLifeNotice = new TelmeDor.VELRETORTimeSpanControl();
            this.TLifeMax = new TelmeDor.VELRETORTimeSpanControl();
            this.TLifeCount = new TelmeDor.VELRETORTimeSpanControl();
            this.LifeCount = new TelmeDor.NumericTextBox();
            this.LifeMax = new TelmeDor.NumericTextBox();
            this.LifeNotice = new TelmeDor.NumericTextBox();
            this.labelLifeNotice = new System.Windows.Forms.Label();
            this.LifeState = new System.Windows.Forms.ComboBox();
            this.labelLifeMax = new System.Windows.Forms.Label();
            this.labelLifeCount = new System.Windows.Forms.Label();
            this.labelLifeState = new System.Windows.Forms.Label();
            this.velretorPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // velretorPanel1
            // 
            this.velretorPanel1.Controls.Add(this.LifeNotice);
            this.velretorPanel1.Controls.Add(this.LifeMax);
            this.velretorPanel1.Controls.Add(this.LifeCount);
            this.velretorPanel1.Controls.Add(this.TLifeNotice);
            this.velretorPanel1.Controls.Add(this.TLifeMax);
            this.velretorPanel1.Controls.Add(this.TLifeCount);
            this.velretorPanel1.Controls.Add(this.labelLifeNotice);
            this.velretorPanel1.Controls.Add(this.LifeState);
            this.velretorPanel1.Controls.Add(this.labelLifeMax);
            this.velretorPanel1.Controls.Add(this.labelLifeCount);
            this.velretorPanel1.Controls.Add(this.labelLifeState);
            this.velretorPanel1.Size = new System.Drawing.Size(248, 130);
            // 
            // TLifeNotice
            // 
            this.TLifeNotice.BackColor = System.Drawing.Color.White;
            this.TLifeNotice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TLifeNotice.EnableOneClickToEdit = true;
            this.TLifeNotice.Location = new System.Drawing.Point(143, 103);
            this.TLifeNotice.Name = "TLifeNotice";
            this.TLifeNotice.ReadOnly = false;
            this.TLifeNotice.Size = new System.Drawing.Size(100, 22);
            this.TLifeNotice.TabIndex = 4;
            this.TLifeNotice.TimeDayLength = 4;
            this.TLifeNotice.TimeType = TelmeDor.VELRETORTimeSpanControl.TimeValueType.HourMinSec;
            this.TLifeNotice.TimeValue = new System.DateTime(((long)(0)));
            // 
            // TLifeMax
            // 
            this.TLifeMax.BackColor = System.Drawing.Color.White;
            this.TLifeMax.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TLifeMax.EnableOneClickToEdit = true;
            this.TLifeMax.Location = new System.Drawing.Point(143, 71);
            this.TLifeMax.Name = "TLifeMax";
            this.TLifeMax.ReadOnly = false;
            this.TLifeMax.Size = new System.Drawing.Size(100, 22);
            this.TLifeMax.TabIndex = 3;
            this.TLifeMax.TimeDayLength = 4;
            this.TLifeMax.TimeType = TelmeDor.VELRETORTimeSpanControl.TimeValueType.HourMinSec;
            this.TLifeMax.TimeValue = new System.DateTime(((long)(0)));
            // 
            // TLifeCount
            // 
            this.TLifeCount.BackColor = System.Drawing.Color.White;
            this.TLifeCount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TLifeCount.EnableOneClickToEdit = true;
            this.TLifeCount.Location = new System.Drawing.Point(143, 38);
            this.TLifeCount.Name = "TLifeCount";
            this.TLifeCount.ReadOnly = false;
            this.TLifeCount.Size = new System.Drawing.Size(100, 22);
            this.TLifeCount.TabIndex = 2;
            this.TLifeCount.TimeDayLength = 4;
            this.TLifeCount.TimeType = TelmeDor.VELRETORTimeSpanControl.TimeValueType.HourMinSec;
            this.TLifeCount.TimeValue = new System.DateTime(((long)(0)));
            // 
            // LifeCount
            // 
            this.LifeCount.AllEnabled = false;
            this.LifeCount.Location = new System.Drawing.Point(143, 38);
            this.LifeCount.Name = "LifeCount";
            this.LifeCount.Size = new System.Drawing.Size(100, 22);
            this.LifeCount.TabIndex = 2;
            this.LifeCount.VisibleDecimal = true;
            this.LifeCount.VisibleHashMark = false;
            this.LifeCount.VisibleIncrement = false;
            this.LifeCount.VisibleNegative = true;
            this.LifeCount.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Data_KeyDown);
            this.LifeCount.Validating += new System.ComponentModel.CancelEventHandler(this.Data_Validating);
            // 
            // LifeMax
            // 
            this.LifeMax.AllEnabled = false;
            this.LifeMax.Location = new System.Drawing.Point(143, 71);
            this.LifeMax.Name = "LifeMax";
            this.LifeMax.Size = new System.Drawing.Size(100, 22);
            this.LifeMax.TabIndex = 3;
            this.LifeMax.VisibleDecimal = true;
            this.LifeMax.VisibleHashMark = false;
            this.LifeMax.VisibleIncrement = false;
            this.LifeMax.VisibleNegative = true;
            this.LifeMax.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Data_KeyDown);
            this.LifeMax.Validating += new System.ComponentModel.CancelEventHandler(this.Data_Validating);
            // 
            // LifeNotice
            // 
            this.LifeNotice.AllEnabled = false;
            this.LifeNotice.Location = new System.Drawing.Point(143, 103);
            this.LifeNotice.Name = "LifeNotice";
            this.LifeNotice.Size = new System.Drawing.Size(100, 22);
            this.LifeNotice.TabIndex = 4;
            this.LifeNotice.VisibleDecimal = true;
            this.LifeNotice.VisibleHashMark = false;
            this.LifeNotice.VisibleIncrement = false;
            this.LifeNotice.VisibleNegative = true;
            this.LifeNotice.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Data_KeyDown);
            this.LifeNotice.Validating += new System.ComponentModel.CancelEventHandler(this.Data_Validating);
            // 
            // labelLifeNotice
            // 
            this.labelLifeNotice.Location = new System.Drawing.Point(6, 103);
            this.labelLifeNotice.Name = "labelLifeNotice";
            this.labelLifeNotice.Size = new System.Drawing.Size(135, 22);
            this.labelLifeNotice.TabIndex = 0;
            this.labelLifeNotice.Text = "Life Notice";
            this.labelLifeNotice.Font = new System.Drawing.Font("Tahoma", 10f, System.Drawing.FontStyle.Bold);
            // 
            // LifeState
            // 
            this.LifeState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.LifeState.FormattingEnabled = true;
            this.LifeState.Location = new System.Drawing.Point(143, 6);
            this.LifeState.Name = "LifeState";
            this.LifeState.Size = new System.Drawing.Size(100, 22);
            this.LifeState.TabIndex = 1;
            this.LifeState.SelectedIndexChanged += new System.EventHandler(this.LifeState_SelectedIndexChanged);
            // 
            // labelLifeMax
            // 
            this.labelLifeMax.Location = new System.Drawing.Point(6, 71);
            this.labelLifeMax.Name = "labelLifeMax";
            this.labelLifeMax.Size = new System.Drawing.Size(135, 22);
            this.labelLifeMax.TabIndex = 0;
            this.labelLifeMax.Text = "Life Max.";
            this.labelLifeMax.Font = new System.Drawing.Font("Tahoma", 10f, System.Drawing.FontStyle.Bold);
            // 
            // labelLifeCount
            // 
            this.labelLifeCount.Location = new System.Drawing.Point(6, 38);
            this.labelLifeCount.Name = "labelLifeCount";
            this.labelLifeCount.Size = new System.Drawing.Size(135, 22);
            this.labelLifeCount.TabIndex = 0;
            this.labelLifeCount.Text = "LifeCount";
            this.labelLifeCount.Font = new System.Drawing.Font("Tahoma", 10f, System.Drawing.FontStyle.Bold);
            // 
            // labelLifeState
            // 
            this.labelLifeState.Location = new System.Drawing.Point(6, 6);
            this.labelLifeState.Name = "labelLifeState";
            this.labelLifeState.Size = new System.Drawing.Size(135, 22);
            this.labelLifeState.TabIndex = 0;
            this.labelLifeState.Text = "Life State";
            this.labelLifeState.Font = new System.Drawing.Font("Tahoma", 10f, System.Drawing.FontStyle.Bold);
            // 
            // EditPanelToolLife
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "EditPanelToolLife";
            this.Size = new System.Drawing.Size(248, 130);
            this.velretorPanel1.ResumeLayout(false);
            this.velretorPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private TelmeDor.VELRETORTimeSpanControl TLifeNotice;
        private TelmeDor.VELRETORTimeSpanControl TLifeMax;
        private TelmeDor.VELRETORTimeSpanControl TLifeCount;
        private TelmeDor.NumericTextBox LifeNotice;
        private TelmeDor.NumericTextBox LifeMax;
        private TelmeDor.NumericTextBox LifeCount;
        private System.Windows.Forms.Label labelLifeNotice;
        private System.Windows.Forms.ComboBox LifeState;
        private System.Windows.Forms.Label labelLifeMax;
        private System.Windows.Forms.Label labelLifeCount;
        private System.Windows.Forms.Label labelLifeState;
    }
}
