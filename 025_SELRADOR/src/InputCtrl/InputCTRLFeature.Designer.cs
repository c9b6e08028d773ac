namespace SELRADOR.InputCtrl
{
    partial class InputCTRLFeature
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.inputCtrlTextBox1 = new InputCtrlTextBox();
            this.deletebutton1 = new System.Windows.Forms.Button();
            this.objectShowBtn = new InputCtrlButton();
            this.markerShowBtn = new InputCtrlButton();
            this.switchCtrl1 = new SwitchCtrl();
            this.switchCtrlZMeas = new SwitchCtrl();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Size = new System.Drawing.Size(54, 31);
            this.label1.Text = "Name";
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // inputCtrlTextBox1
            // 
            this.inputCtrlTextBox1.AllEnabled = false;
            this.inputCtrlTextBox1.LabelText = SELRADOR.lorleToLang.Name;
            this.inputCtrlTextBox1.LabelTextAutoSize = false;
            this.inputCtrlTextBox1.LabelTextVisible = true;
            this.inputCtrlTextBox1.Location = new System.Drawing.Point(4, 12);
            this.inputCtrlTextBox1.Name = "inputCtrlTextBox1";
            this.inputCtrlTextBox1.NCValue = "";
            this.inputCtrlTextBox1.Required = true;
            this.inputCtrlTextBox1.Size = new System.Drawing.Size(185, 29);
            this.inputCtrlTextBox1.TabIndex = 7;
            this.inputCtrlTextBox1.Validation = true;
            this.inputCtrlTextBox1.Load += new System.EventHandler(this.inputCtrlTextBox1_Load);
            // 
            // deletebutton1
            // 
            this.deletebutton1.BackColor = System.Drawing.Color.FromArgb(222, 78, 78);
            this.deletebutton1.BackgroundImage = global::SELRADOR.Resources.delete;
            this.deletebutton1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.deletebutton1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.deletebutton1.Location = new System.Drawing.Point(217, 5);
            this.deletebutton1.Name = "deletebutton1";
            this.deletebutton1.Size = new System.Drawing.Size(56, 40);
            this.deletebutton1.TabIndex = 11;
            this.deletebutton1.UseVisualStyleBackColor = false;
            this.deletebutton1.Click += new System.EventHandler(this.deletebutton1_Click);
            // 
            // inputCtrlButton3
            // 
            this.inputCtrlButton3.BackColor = System.Drawing.Color.Transparent;
            this.inputCtrlButton3.BtnBackColor = System.Drawing.SystemColors.ControlDark;
            this.inputCtrlButton3.BtnBackImage = null;
            this.inputCtrlButton3.BtnInactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.inputCtrlButton3.BtnText = "M2";
            this.inputCtrlButton3.BtnWidth = 66;
            this.inputCtrlButton3.LabelText = "Markers2";
            this.inputCtrlButton3.LabelTextAutoSize = false;
            this.inputCtrlButton3.LabelTextVisible = false;
            this.inputCtrlButton3.Location = new System.Drawing.Point(133, 90);
            this.inputCtrlButton3.Name = "inputCtrlButton3";
            this.inputCtrlButton3.NCValue = "";
            this.inputCtrlButton3.Required = false;
            this.inputCtrlButton3.Size = new System.Drawing.Size(75, 29);
            this.inputCtrlButton3.TabIndex = 10;
            this.inputCtrlButton3.Validation = true;
            this.inputCtrlButton3.Visible = false;
            // 
            // inputCtrlButton2
            // 
            this.inputCtrlButton2.BackColor = System.Drawing.Color.Transparent;
            this.inputCtrlButton2.BtnBackColor = System.Drawing.SystemColors.ControlDark;
            this.inputCtrlButton2.BtnBackImage = null;
            this.inputCtrlButton2.BtnInactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.inputCtrlButton2.BtnText = "M1";
            this.inputCtrlButton2.BtnWidth = 66;
            this.inputCtrlButton2.LabelText = SELRADOR.lorleToLang.Markers;
            this.inputCtrlButton2.LabelTextAutoSize = false;
            this.inputCtrlButton2.LabelTextVisible = true;
            this.inputCtrlButton2.Location = new System.Drawing.Point(4, 90);
            this.inputCtrlButton2.Name = "inputCtrlButton2";
            this.inputCtrlButton2.NCValue = "";
            this.inputCtrlButton2.Required = false;
            this.inputCtrlButton2.Size = new System.Drawing.Size(130, 29);
            this.inputCtrlButton2.TabIndex = 9;
            this.inputCtrlButton2.Validation = true;
            this.inputCtrlButton2.Visible = false;
            // 
            // inputCtrlButton1
            // 
            this.inputCtrlButton1.BackColor = System.Drawing.Color.Transparent;
            this.inputCtrlButton1.BtnBackColor = System.Drawing.SystemColors.ControlDark;
            this.inputCtrlButton1.BtnBackImage = null;
            this.inputCtrlButton1.BtnInactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.inputCtrlButton1.BtnText = SELRADOR.lorleToLang.Set.ToUpper();
            this.inputCtrlButton1.BtnWidth = 100;
            this.inputCtrlButton1.LabelText = SELRADOR.lorleToLang.Object;
            this.inputCtrlButton1.LabelTextAutoSize = false;
            this.inputCtrlButton1.LabelTextVisible = true;
            this.inputCtrlButton1.Location = new System.Drawing.Point(4, 50);
            this.inputCtrlButton1.Name = "inputCtrlButton1";
            this.inputCtrlButton1.NCValue = "";
            this.inputCtrlButton1.Required = false;
            this.inputCtrlButton1.Size = new System.Drawing.Size(185, 29);
            this.inputCtrlButton1.TabIndex = 8;
            this.inputCtrlButton1.Validation = true;
            // 
            // inputCtrlButton4
            // 
            this.objectShowBtn.BackColor = System.Drawing.Color.Transparent;
            this.objectShowBtn.BtnBackColor = System.Drawing.SystemColors.ActiveBorder;
            this.objectShowBtn.BtnBackImage = null;
            this.objectShowBtn.BtnInactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.objectShowBtn.BtnText = SELRADOR.lorleToLang.Show;
            this.objectShowBtn.BtnWidth = 60;
            this.objectShowBtn.LabelText = "label1";
            this.objectShowBtn.LabelTextAutoSize = false;
            this.objectShowBtn.LabelTextVisible = false;
            this.objectShowBtn.Location = new System.Drawing.Point(217, 50);
            this.objectShowBtn.Name = "inputCtrlButton4";
            this.objectShowBtn.NCValue = "";
            this.objectShowBtn.Required = false;
            this.objectShowBtn.Size = new System.Drawing.Size(60, 29);
            this.objectShowBtn.TabIndex = 12;
            this.objectShowBtn.Validation = true;
            this.objectShowBtn.InputBtnClickValue += new SELRADOR.InputCtrl.InputCtrlBase.BtnClickEvent(this.GeometryShowBtn_InputBtnClickValue);
            // 
            // markerShowBtn
            // 
            this.markerShowBtn.BackColor = System.Drawing.Color.Transparent;
            this.markerShowBtn.BtnBackColor = System.Drawing.SystemColors.ActiveBorder;
            this.markerShowBtn.BtnBackImage = null;
            this.markerShowBtn.BtnInactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.markerShowBtn.BtnText = SELRADOR.lorleToLang.Show;
            this.markerShowBtn.BtnWidth = 60;
            this.markerShowBtn.LabelText = "label1";
            this.markerShowBtn.LabelTextAutoSize = false;
            this.markerShowBtn.LabelTextVisible = false;
            this.markerShowBtn.Location = new System.Drawing.Point(217, 90);
            this.markerShowBtn.Name = "inputCtrlButton5";
            this.markerShowBtn.NCValue = "";
            this.markerShowBtn.Required = false;
            this.markerShowBtn.Size = new System.Drawing.Size(60, 29);
            this.markerShowBtn.TabIndex = 13;
            this.markerShowBtn.Validation = true;
            this.markerShowBtn.Visible = false;
            this.markerShowBtn.InputBtnClickValue += new SELRADOR.InputCtrl.InputCtrlBase.BtnClickEvent(this.MarkerShowBtn_InputBtnClickValue);
            // 
            // switchCtrl1
            // 
            this.switchCtrl1.Checked = false;
            this.switchCtrl1.Labeltext = SELRADOR.lorleToLang.SingleMarker;
            this.switchCtrl1.LabelTextAutoSize = false;
            this.switchCtrl1.LabelTextVisible = true;
            this.switchCtrl1.Location = new System.Drawing.Point(4, 126);
            this.switchCtrl1.Name = "switchCtrl1";
            this.switchCtrl1.NCValue = "0";
            this.switchCtrl1.OFFHelpImg = null;
            this.switchCtrl1.OnHelpImg = null;
            this.switchCtrl1.Required = false;
            this.switchCtrl1.Size = new System.Drawing.Size(134, 29);
            this.switchCtrl1.TabIndex = 14;
            this.switchCtrl1.Validation = true;
            this.switchCtrl1.SwitchCtrlValue += new SELRADOR.InputCtrl.SwitchCtrl.SwitchCtrlEvent(this.switchCtrl1_SwitchCtrlValue);
            // 
            // switchCtrlZMeas
            // 
            this.switchCtrlZMeas.Checked = false;
            this.switchCtrlZMeas.Labeltext = "ZMeas";
            this.switchCtrlZMeas.LabelTextAutoSize = false;
            this.switchCtrlZMeas.LabelTextVisible = true;
            this.switchCtrlZMeas.Location = new System.Drawing.Point(142, 126);
            this.switchCtrlZMeas.Name = "switchCtrlZMeas";
            this.switchCtrlZMeas.NCValue = "0";
            this.switchCtrlZMeas.OFFHelpImg = null;
            this.switchCtrlZMeas.OnHelpImg = null;
            this.switchCtrlZMeas.Required = false;
            this.switchCtrlZMeas.Size = new System.Drawing.Size(134, 29);
            this.switchCtrlZMeas.TabIndex = 15;
            this.switchCtrlZMeas.Validation = true;
            this.switchCtrlZMeas.SwitchCtrlValue += new SELRADOR.InputCtrl.SwitchCtrl.SwitchCtrlEvent(this.switchCtrl_SwitchCtrlZMeasValue);
            // 
            // InputCTRLFeature
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SizeChanged += new System.EventHandler(this.InputCTRLFeature_SizeChanged);
            this.Controls.Add(this.switchCtrl1);
            this.Controls.Add(this.switchCtrlZMeas);
            this.Controls.Add(this.markerShowBtn);
            this.Controls.Add(this.objectShowBtn);
            this.Controls.Add(this.deletebutton1);
            this.Controls.Add(this.inputCtrlButton3);
            this.Controls.Add(this.inputCtrlButton2);
            this.Controls.Add(this.inputCtrlButton1);
            this.Controls.Add(this.inputCtrlTextBox1);
            this.LabelText = "Name";
            this.LabelTextVisible = false;
            this.Name = "InputCTRLFeature";
            this.Size = new System.Drawing.Size(280, 170);
            this.Controls.SetChildIndex(this.inputCtrlTextBox1, 0);
            this.Controls.SetChildIndex(this.inputCtrlButton1, 0);
            this.Controls.SetChildIndex(this.inputCtrlButton2, 0);
            this.Controls.SetChildIndex(this.inputCtrlButton3, 0);
            this.Controls.SetChildIndex(this.deletebutton1, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.objectShowBtn, 0);
            this.Controls.SetChildIndex(this.markerShowBtn, 0);
            this.Controls.SetChildIndex(this.switchCtrl1, 0);
            this.Controls.SetChildIndex(this.switchCtrlZMeas, 0);
            this.ResumeLayout(false);

        }
        #endregion

        #region Component Variabels
        InputCtrlTextBox inputCtrlTextBox1;
        System.Windows.Forms.Button deletebutton1;
        private InputCtrlButton inputCtrlButton3;
        private InputCtrlButton inputCtrlButton2;
        private InputCtrlButton inputCtrlButton1;
        private InputCtrlButton objectShowBtn;
        private InputCtrlButton markerShowBtn;
        private SwitchCtrl switchCtrl1;
        private SwitchCtrl switchCtrlZMeas;
        #endregion
    }
}
