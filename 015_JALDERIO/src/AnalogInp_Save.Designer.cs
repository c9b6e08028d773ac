using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TelmeDor;
using CalraDor;

namespace JALDERIO
{
	partial class AnalogInp_Save
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;
        private Panel panelHead;
        private VELRETORButton nctB_FileName;
        private VELRETORLabel nctL_FileName;
        private Panel panel_Body;
        private DataListView dListV_Data;
        private VELRETORPanel nctPanel_BodyRight;
        private VELRETORButton nctB_Stop;
        private VELRETORButton nctB_Start;
        private VELRETORLabel nctLab_Timer;
        private VELRETORPanel nctPanel_BodyDown;
        private VELRETORLabel nctLab_RemainTimeData;
        private VELRETORLabel nctLab_RemainTime;
        private VELRETORLabel nctLab_RemainTimeSec;
        private NumericUpDown numericUpDown_SaveTime;
        private FileDialogSaveNew nctSaveFileDialog1;
		#region Windows Form Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AnalogInp_Save));
            this.panelHead = new System.Windows.Forms.Panel();
            this.nctL_FileName = new TelmeDor.VELRETORLabel();
            this.nctB_FileName = new TelmeDor.VELRETORButton();
            this.panel_Body = new System.Windows.Forms.Panel();
            this.dListV_Data = new TelmeDor.DataListView();
            this.nctPanel_BodyRight = new TelmeDor.VELRETORPanel(this.components);
            this.nctLab_Timer = new TelmeDor.VELRETORLabel();
            this.numericUpDown_SaveTime = new System.Windows.Forms.NumericUpDown();
            this.nctB_Stop = new TelmeDor.VELRETORButton();
            this.nctB_Start = new TelmeDor.VELRETORButton();
            this.nctPanel_BodyDown = new TelmeDor.VELRETORPanel(this.components);
            this.nctLab_RemainTimeSec = new TelmeDor.VELRETORLabel();
            this.nctLab_RemainTimeData = new TelmeDor.VELRETORLabel();
            this.nctLab_RemainTime = new TelmeDor.VELRETORLabel();
            this.nctSaveFileDialog1 = new CalraDor.FileDialogSaveNew(this.components);
            this.ClientPanel.SuspendLayout();
            this.panelHead.SuspendLayout();
            this.panel_Body.SuspendLayout();
            this.nctPanel_BodyRight.SuspendLayout();
            this.nctPanel_BodyDown.SuspendLayout();
            this.SuspendLayout();
            // 
            // captionBar
            // 
            resources.ApplyResources(this.captionBar, "captionBar");
            this.captionBar.MoveBtnVisible = true;
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.panel_Body);
            this.ClientPanel.Controls.Add(this.panelHead);
            resources.ApplyResources(this.ClientPanel, "ClientPanel");
            // 
            // panelHead
            // 
            this.panelHead.Controls.Add(this.nctL_FileName);
            this.panelHead.Controls.Add(this.nctB_FileName);
            resources.ApplyResources(this.panelHead, "panelHead");
            this.panelHead.Name = "panelHead";
            // 
            // nctL_FileName
            // 
            this.nctL_FileName.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctL_FileName.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.nctL_FileName, "nctL_FileName");
            this.nctL_FileName.MultiLine = false;
            this.nctL_FileName.Name = "nctL_FileName";
            this.nctL_FileName.ScrollEnable = false;
            this.nctL_FileName.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctL_FileName.VisibleAllText = true;
            // 
            // nctB_FileName
            // 
            this.nctB_FileName.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctB_FileName.BorderRounded = true;
            this.nctB_FileName.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Single;
            this.nctB_FileName.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctB_FileName.CaptureFocus = true;
            resources.ApplyResources(this.nctB_FileName, "nctB_FileName");
            this.nctB_FileName.EnableBeepByDown = false;
            this.nctB_FileName.EnableStay = false;
            this.nctB_FileName.ImageChangeClick = true;
            this.nctB_FileName.ImageChecked = false;
            this.nctB_FileName.ImageFromTwoBitmap = false;
            this.nctB_FileName.ImageNextText = false;
            this.nctB_FileName.ImageZoomFit = false;
            this.nctB_FileName.Inactiv = false;
            this.nctB_FileName.InactivVisible = false;
            this.nctB_FileName.Multiline = false;
            this.nctB_FileName.Name = "nctB_FileName";
            this.nctB_FileName.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctB_FileName.VisibleFocus = true;
            this.nctB_FileName.Click += new System.EventHandler(this.nctB_FileName_Click);
            // 
            // panel_Body
            // 
            this.panel_Body.Controls.Add(this.dListV_Data);
            this.panel_Body.Controls.Add(this.nctPanel_BodyRight);
            this.panel_Body.Controls.Add(this.nctPanel_BodyDown);
            resources.ApplyResources(this.panel_Body, "panel_Body");
            this.panel_Body.Name = "panel_Body";
            // 
            // dListV_Data
            // 
            resources.ApplyResources(this.dListV_Data, "dListV_Data");
            this.dListV_Data.Name = "dListV_Data";
            // 
            // nctPanel_BodyRight
            // 
            this.nctPanel_BodyRight.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctPanel_BodyRight.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.None;
            this.nctPanel_BodyRight.Controls.Add(this.nctLab_Timer);
            this.nctPanel_BodyRight.Controls.Add(this.numericUpDown_SaveTime);
            this.nctPanel_BodyRight.Controls.Add(this.nctB_Stop);
            this.nctPanel_BodyRight.Controls.Add(this.nctB_Start);
            resources.ApplyResources(this.nctPanel_BodyRight, "nctPanel_BodyRight");
            this.nctPanel_BodyRight.Name = "nctPanel_BodyRight";
            // 
            // nctLab_Timer
            // 
            resources.ApplyResources(this.nctLab_Timer, "nctLab_Timer");
            this.nctLab_Timer.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLab_Timer.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLab_Timer.MultiLine = false;
            this.nctLab_Timer.Name = "nctLab_Timer";
            this.nctLab_Timer.ScrollEnable = false;
            this.nctLab_Timer.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleCenter;
            this.nctLab_Timer.VisibleAllText = true;
            // 
            // numericUpDown_SaveTime
            // 
            resources.ApplyResources(this.numericUpDown_SaveTime, "numericUpDown_SaveTime");
            this.numericUpDown_SaveTime.Maximum = new decimal(new int[] {
            6000,
            0,
            0,
            0});
            this.numericUpDown_SaveTime.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_SaveTime.Name = "numericUpDown_SaveTime";
            this.numericUpDown_SaveTime.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            // 
            // nctB_Stop
            // 
            this.nctB_Stop.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctB_Stop.BorderRounded = true;
            this.nctB_Stop.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Single;
            this.nctB_Stop.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctB_Stop.CaptureFocus = true;
            resources.ApplyResources(this.nctB_Stop, "nctB_Stop");
            this.nctB_Stop.EnableBeepByDown = false;
            this.nctB_Stop.EnableStay = false;
            this.nctB_Stop.ImageChangeClick = true;
            this.nctB_Stop.ImageChecked = false;
            this.nctB_Stop.ImageFromTwoBitmap = false;
            this.nctB_Stop.ImageNextText = false;
            this.nctB_Stop.ImageZoomFit = false;
            this.nctB_Stop.Inactiv = false;
            this.nctB_Stop.InactivVisible = false;
            this.nctB_Stop.Multiline = false;
            this.nctB_Stop.Name = "nctB_Stop";
            this.nctB_Stop.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctB_Stop.VisibleFocus = true;
            this.nctB_Stop.Click += new System.EventHandler(this.nctB_Stop_Click);
            // 
            // nctB_Start
            // 
            this.nctB_Start.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctB_Start.BorderRounded = true;
            this.nctB_Start.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Single;
            this.nctB_Start.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctB_Start.CaptureFocus = true;
            resources.ApplyResources(this.nctB_Start, "nctB_Start");
            this.nctB_Start.EnableBeepByDown = false;
            this.nctB_Start.EnableStay = false;
            this.nctB_Start.ImageChangeClick = true;
            this.nctB_Start.ImageChecked = false;
            this.nctB_Start.ImageFromTwoBitmap = false;
            this.nctB_Start.ImageNextText = false;
            this.nctB_Start.ImageZoomFit = false;
            this.nctB_Start.Inactiv = false;
            this.nctB_Start.InactivVisible = false;
            this.nctB_Start.Multiline = false;
            this.nctB_Start.Name = "nctB_Start";
            this.nctB_Start.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctB_Start.VisibleFocus = true;
            this.nctB_Start.Click += new System.EventHandler(this.nctB_Start_Click);
            // 
            // nctPanel_BodyDown
            // 
            this.nctPanel_BodyDown.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctPanel_BodyDown.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.None;
            this.nctPanel_BodyDown.Controls.Add(this.nctLab_RemainTimeSec);
            this.nctPanel_BodyDown.Controls.Add(this.nctLab_RemainTimeData);
            this.nctPanel_BodyDown.Controls.Add(this.nctLab_RemainTime);
            resources.ApplyResources(this.nctPanel_BodyDown, "nctPanel_BodyDown");
            this.nctPanel_BodyDown.Name = "nctPanel_BodyDown";
            // 
            // nctLab_RemainTimeSec
            // 
            this.nctLab_RemainTimeSec.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLab_RemainTimeSec.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.nctLab_RemainTimeSec, "nctLab_RemainTimeSec");
            this.nctLab_RemainTimeSec.MultiLine = false;
            this.nctLab_RemainTimeSec.Name = "nctLab_RemainTimeSec";
            this.nctLab_RemainTimeSec.ScrollEnable = false;
            this.nctLab_RemainTimeSec.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleCenter;
            this.nctLab_RemainTimeSec.VisibleAllText = true;
            // 
            // nctLab_RemainTimeData
            // 
            this.nctLab_RemainTimeData.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLab_RemainTimeData.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.nctLab_RemainTimeData, "nctLab_RemainTimeData");
            this.nctLab_RemainTimeData.MultiLine = false;
            this.nctLab_RemainTimeData.Name = "nctLab_RemainTimeData";
            this.nctLab_RemainTimeData.ScrollEnable = false;
            this.nctLab_RemainTimeData.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleCenter;
            this.nctLab_RemainTimeData.VisibleAllText = true;
            // 
            // nctLab_RemainTime
            // 
            this.nctLab_RemainTime.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLab_RemainTime.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.nctLab_RemainTime, "nctLab_RemainTime");
            this.nctLab_RemainTime.MultiLine = false;
            this.nctLab_RemainTime.Name = "nctLab_RemainTime";
            this.nctLab_RemainTime.ScrollEnable = false;
            this.nctLab_RemainTime.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleCenter;
            this.nctLab_RemainTime.VisibleAllText = true;
            // 
            // nctSaveFileDialog1
            // 
            this.nctSaveFileDialog1.Filter = "Txt (*.txt)|*.txt";
            this.nctSaveFileDialog1.FilterIndex = 1;
            // 
            // AnalogInp_Save
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.ClientSizeMain = new System.Drawing.Size(346, 239);
            this.CloseReally = true;
            this.Name = "AnalogInp_Save";
            this.SavedBounds = new System.Drawing.Rectangle(15, 64, 350, 265);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.AnalogInp_Save_Closing);
            this.ClientPanel.ResumeLayout(false);
            this.panelHead.ResumeLayout(false);
            this.panel_Body.ResumeLayout(false);
            this.nctPanel_BodyRight.ResumeLayout(false);
            this.nctPanel_BodyDown.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion


	}
}
