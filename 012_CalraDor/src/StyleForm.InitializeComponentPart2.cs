/*
 * Sets layout, fonts, texts and event handlers for the settings form's controls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TelmeDor;

namespace CalraDor
{
public partial class StyleForm : TouchForm
{
/// <summary>
/// Only assigns properties, so every control must already be constructed before this runs.
/// </summary>
private void InitializeComponentPart2()
{
    this.btnCancel.BorderColor = System.Drawing.SystemColors.ControlLight; 
    this.btnCancel.BorderRounded = true; 
    this.btnCancel.BorderStyle = CalraDor.Btn.tBorderStyle.Double; 
    this.btnCancel.ButtonImage = null;
    this.btnCancel.ButtonSecondImage = null;            
    this.btnCancel.InactiveBackColor = System.Drawing.SystemColors.ControlLight; 
    this.btnCancel.InactiveBorderColor = System.Drawing.SystemColors.ControlLight; 
    this.btnCancel.InactiveForeColor = System.Drawing.SystemColors.GrayText; 
    this.btnCancel.Location = new System.Drawing.Point(435, 280); 
    this.btnCancel.Name = "btnCancel"; 
    this.btnCancel.SelectedBackColor = System.Drawing.SystemColors.Highlight; 
    this.btnCancel.SelectedForeColor = System.Drawing.SystemColors.HighlightText; 
    this.btnCancel.Size = new System.Drawing.Size(75, 52); 
    this.btnCancel.StayDown = false; 
    this.btnCancel.TabIndex = 4; 
    this.btnCancel.Text = "Cancel"; 
    this.btnCancel.TransparentImage = false; 
    this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click); 

    this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))); 
    this.btnApply.BorderColor = System.Drawing.SystemColors.ControlLight; 
    this.btnApply.BorderRounded = true; 
    this.btnApply.BorderStyle = CalraDor.Btn.tBorderStyle.Double; 
    this.btnApply.ButtonImage = null;
    this.btnApply.ButtonSecondImage = null;
    this.btnApply.InactiveBackColor = System.Drawing.SystemColors.ControlLight; 
    this.btnApply.InactiveBorderColor = System.Drawing.SystemColors.ControlLight; 
    this.btnApply.InactiveForeColor = System.Drawing.SystemColors.GrayText; 
    this.btnApply.Location = new System.Drawing.Point(435, 200); 
    this.btnApply.Name = "btnApply"; 
    this.btnApply.SelectedBackColor = System.Drawing.SystemColors.Highlight; 
    this.btnApply.SelectedForeColor = System.Drawing.SystemColors.HighlightText; 
    this.btnApply.Size = new System.Drawing.Size(75, 76); 
    this.btnApply.StayDown = false; 
    this.btnApply.TabIndex = 3; 
    this.btnApply.Text = "Ok"; 
    this.btnApply.TransparentImage = false; 
    this.btnApply.Click += new System.EventHandler(this.btnApply_Click);



    this.panelMOP.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))); 
    this.panelMOP.BorderColor = System.Drawing.SystemColors.GrayText; 
    this.panelMOP.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.FixedSingle; 
    this.panelMOP.Controls.Add(this.btnSelInactive); 
    this.panelMOP.Controls.Add(this.checkBoxSound); 
    this.panelMOP.Controls.Add(this.checkBoxLogButtons); 
    this.panelMOP.Controls.Add(this.checkBoxSoundF100);
    this.panelMOP.Controls.Add(this.checkBoxPlcNoChangeColor); 
    this.panelMOP.Controls.Add(this.panel4); 
    this.panelMOP.Controls.Add(this.panel3); 
    this.panelMOP.Controls.Add(this.panel2); 
    this.panelMOP.Controls.Add(this.panel1); 
    this.panelMOP.Controls.Add(this.labelMOP); 
    this.panelMOP.Location = new System.Drawing.Point(2, 146); 
    this.panelMOP.Name = "panelMOP"; 
    this.panelMOP.Size = new System.Drawing.Size(430, 185); 

    this.btnSelInactive.BorderColor = System.Drawing.SystemColors.ControlLight; 
    this.btnSelInactive.BorderRounded = true; 
    this.btnSelInactive.BorderStyle = CalraDor.Btn.tBorderStyle.Double; 
    this.btnSelInactive.ButtonImage = null;
    this.btnSelInactive.ButtonSecondImage = null;
    this.btnSelInactive.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.btnSelInactive.InactiveBackColor = System.Drawing.SystemColors.ControlLight; 
    this.btnSelInactive.InactiveBorderColor = System.Drawing.SystemColors.ControlLight; 
    this.btnSelInactive.InactiveForeColor = System.Drawing.SystemColors.GrayText; 
    this.btnSelInactive.Location = new System.Drawing.Point(12, 28); 
    this.btnSelInactive.Name = "btnSelInactive"; 
    this.btnSelInactive.SelectedBackColor = System.Drawing.SystemColors.Highlight; 
    this.btnSelInactive.SelectedForeColor = System.Drawing.SystemColors.HighlightText; 
    this.btnSelInactive.Size = new System.Drawing.Size(405, 50); 
    this.btnSelInactive.StayDown = false; 
    this.btnSelInactive.TabIndex = 17; 
    this.btnSelInactive.Text = "Select Active/Inactive buttons (Software)"; 
    this.btnSelInactive.TransparentImage = false; 
    this.btnSelInactive.Click += new System.EventHandler(this.btnSelInactive_Click); 

    this.checkBoxSound.Checked = true; 
    this.checkBoxSound.CheckState = System.Windows.Forms.CheckState.Checked; 
    this.checkBoxSound.Font = new System.Drawing.Font(Config.FontNameForm, 9.5F, Config.FontStyleText); 
    this.checkBoxSound.Location = new System.Drawing.Point(300, 80); 
    this.checkBoxSound.Name = "checkBoxSound"; 
    this.checkBoxSound.Size = new System.Drawing.Size(130, 30); 
    this.checkBoxSound.TabIndex = 1; 
    this.checkBoxSound.Text = "Enable Beep"; 
    this.checkBoxSound.CheckStateChanged += new System.EventHandler(this.checkBoxSound_CheckStateChanged); 

    this.checkBoxLogButtons.Checked = true; 
    this.checkBoxLogButtons.CheckState = System.Windows.Forms.CheckState.Checked; 
    this.checkBoxLogButtons.Font = new System.Drawing.Font(Config.FontNameForm, 9.5F, Config.FontStyleText); 
    this.checkBoxLogButtons.Location = new System.Drawing.Point(300, 105); 
    this.checkBoxLogButtons.Name = "checkBoxLogButtons"; 
    this.checkBoxLogButtons.Size = new System.Drawing.Size(129, 30); 
    this.checkBoxLogButtons.TabIndex = 1; 
    this.checkBoxLogButtons.Text = "Enable Logs"; 
    this.checkBoxLogButtons.CheckStateChanged += new System.EventHandler(this.checkBoxLogButtons_CheckStateChanged); 

    this.checkBoxSoundF100.Font = new System.Drawing.Font(Config.FontNameForm, 9F, Config.FontStyleText); 
    this.checkBoxSoundF100.Location = new System.Drawing.Point(300, 130);
    this.checkBoxSoundF100.Name = "checkBoxSoundF100"; 
    this.checkBoxSoundF100.Size = new System.Drawing.Size(129, 30); 
    this.checkBoxSoundF100.TabIndex = 9; 
    this.checkBoxSoundF100.Text = "Beep F100%"; 
    this.checkBoxSoundF100.CheckStateChanged += new System.EventHandler(this.checkBoxSoundF100_CheckStateChanged); 

    this.checkBoxPlcNoChangeColor.Font = new System.Drawing.Font(Config.FontNameForm, 9F, Config.FontStyleText); 
    this.checkBoxPlcNoChangeColor.Location = new System.Drawing.Point(300, 155); 
    this.checkBoxPlcNoChangeColor.Name = "checkBoxPlcNoChangeColor"; 
    this.checkBoxPlcNoChangeColor.Size = new System.Drawing.Size(129, 30); 
    this.checkBoxPlcNoChangeColor.TabIndex = 10; 
    this.checkBoxPlcNoChangeColor.Text = "No color changes";
    this.checkBoxPlcNoChangeColor.CheckStateChanged += new System.EventHandler(this.checkBoxPlcNoChangeColor_CheckStateChanged); 

    this.panel4.Controls.Add(this.labelPanel4); this.panel4.Controls.Add(this.radioHw4); this.panel4.Controls.Add(this.radioSw4); 
    this.panel4.Location = new System.Drawing.Point(2, 160); 
    this.panel4.Name = "panel4"; 
    this.panel4.Size = new System.Drawing.Size(424, 24); 
    this.labelPanel4.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.labelPanel4.Location = new System.Drawing.Point(2, 2); 
    this.labelPanel4.Name = "labelPanel4"; 
    this.labelPanel4.Size = new System.Drawing.Size(80, 20); 
    this.labelPanel4.Text = "Panel4:"; 
    this.radioHw4.Checked = true; 
    this.radioHw4.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.radioHw4.Location = new System.Drawing.Point(100, 2); 
    this.radioHw4.Name = "radioHw4"; 
    this.radioHw4.Size = new System.Drawing.Size(100, 21); 
    this.radioHw4.TabIndex = 15; 
    this.radioHw4.Text = "Hardware"; 
    this.radioSw4.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.radioSw4.Location = new System.Drawing.Point(205, 2); 
    this.radioSw4.Name = "radioSw4"; 
    this.radioSw4.Size = new System.Drawing.Size(100, 21); 
    this.radioSw4.TabIndex = 16; 
    this.radioSw4.TabStop = false; 
    this.radioSw4.Text = "Software"; 
    this.radioSw4.CheckedChanged += new System.EventHandler(this.radioSw4_CheckedChanged);
    this.panel3.Controls.Add(this.labelPanel3); this.panel3.Controls.Add(this.radioHw3); this.panel3.Controls.Add(this.radioSw3); 
    this.panel3.Location = new System.Drawing.Point(2, 135); 
    this.panel3.Name = "panel3"; 
    this.panel3.Size = new System.Drawing.Size(424, 24); 
    this.labelPanel3.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.labelPanel3.Location = new System.Drawing.Point(2, 2); 
    this.labelPanel3.Name = "labelPanel3"; 
    this.labelPanel3.Size = new System.Drawing.Size(80, 20); 
    this.labelPanel3.Text = "Panel3:"; 
    this.radioHw3.Checked = true; 
    this.radioHw3.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.radioHw3.Location = new System.Drawing.Point(100, 2); 
    this.radioHw3.Name = "radioHw3"; 
    this.radioHw3.Size = new System.Drawing.Size(100, 21); 
    this.radioHw3.TabIndex = 11; 
    this.radioHw3.Text = "Hardware"; 
    this.radioSw3.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.radioSw3.Location = new System.Drawing.Point(205, 2); 
    this.radioSw3.Name = "radioSw3"; 
    this.radioSw3.Size = new System.Drawing.Size(100, 21); 
    this.radioSw3.TabIndex = 12; 
    this.radioSw3.TabStop = false; 
    this.radioSw3.Text = "Software"; 
    this.radioSw3.CheckedChanged += new System.EventHandler(this.radioSw3_CheckedChanged);
    this.panel2.Controls.Add(this.radioSw2); this.panel2.Controls.Add(this.radioHw2); this.panel2.Controls.Add(this.labelPanel2); 
    this.panel2.Location = new System.Drawing.Point(2, 110); 
    this.panel2.Name = "panel2"; 
    this.panel2.Size = new System.Drawing.Size(424, 24);
    this.radioSw2.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.radioSw2.Location = new System.Drawing.Point(205, 2); 
    this.radioSw2.Name = "radioSw2"; 
    this.radioSw2.Size = new System.Drawing.Size(100, 21); 
    this.radioSw2.TabIndex = 8; 
    this.radioSw2.TabStop = false; 
    this.radioSw2.Text = "Software"; 
    this.radioSw2.CheckedChanged += new System.EventHandler(this.radioSw2_CheckedChanged);
    this.radioHw2.Checked = true; 
    this.radioHw2.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.radioHw2.Location = new System.Drawing.Point(100, 2); 
    this.radioHw2.Name = "radioHw2"; 
    this.radioHw2.Size = new System.Drawing.Size(100, 21); 
    this.radioHw2.TabIndex = 7; 
    this.radioHw2.Text = "Hardware"; 
    this.labelPanel2.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.labelPanel2.Location = new System.Drawing.Point(2, 2); 
    this.labelPanel2.Name = "labelPanel2"; 
    this.labelPanel2.Size = new System.Drawing.Size(80, 20); 
    this.labelPanel2.Text = "Panel2:"; 

    this.panel1.Controls.Add(this.radioHw1); this.panel1.Controls.Add(this.radioSw1); this.panel1.Controls.Add(this.labelPanel1); 
    this.panel1.Location = new System.Drawing.Point(2, 85); 
    this.panel1.Name = "panel1";
    this.panel1.Size = new System.Drawing.Size(424, 24);
    this.radioHw1.Checked = true; 
    this.radioHw1.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.radioHw1.Location = new System.Drawing.Point(100, 2); 
    this.radioHw1.Name = "radioHw1"; 
    this.radioHw1.Size = new System.Drawing.Size(100, 21); 
    this.radioHw1.TabIndex = 3; 
    this.radioHw1.Text = "Hardware"; 
    this.radioSw1.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.radioSw1.Location = new System.Drawing.Point(205, 2); 
    this.radioSw1.Name = "radioSw1"; 
    this.radioSw1.Size = new System.Drawing.Size(100, 21); 
    this.radioSw1.TabIndex = 4; 
    this.radioSw1.TabStop = false; 
    this.radioSw1.Text = "Software"; 
    this.radioSw1.CheckedChanged += new System.EventHandler(this.radioSw1_CheckedChanged);
    this.labelPanel1.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.labelPanel1.Location = new System.Drawing.Point(2, 2); 
    this.labelPanel1.Name = "labelPanel1"; 
    this.labelPanel1.Size = new System.Drawing.Size(80, 20); 
    this.labelPanel1.Text = "Panel1:"; 

    this.labelMOP.Font = new System.Drawing.Font(Config.FontNameForm, 12F, Config.FontStyleText); 
    this.labelMOP.Location = new System.Drawing.Point(2, 2); 
    this.labelMOP.Name = "labelMOP"; 
    this.labelMOP.Size = new System.Drawing.Size(424, 20); 
    this.labelMOP.Text = "Machine operator panel"; 
    this.checkBoxBeepUsb.Checked = true; 
    this.checkBoxBeepUsb.CheckState = System.Windows.Forms.CheckState.Checked; 
    this.checkBoxBeepUsb.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.checkBoxBeepUsb.Location = new System.Drawing.Point(208, 76); 
    this.checkBoxBeepUsb.Name = "checkBoxBeepUsb"; 
    this.checkBoxBeepUsb.Size = new System.Drawing.Size(290, 21); 
    this.checkBoxBeepUsb.TabIndex = 8; 
    this.checkBoxBeepUsb.Text = "Enable Beep"; this.checkBoxBeepUsb.CheckStateChanged += new System.EventHandler(this.checkBoxBeepUsb_CheckStateChanged); 
    this.comboKbUSBLang.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))); 
    this.comboKbUSBLang.Font = new System.Drawing.Font(Config.FontNameForm, 12F, Config.FontStyleText); 
    this.comboKbUSBLang.Location = new System.Drawing.Point(170, 95); 
    this.comboKbUSBLang.Name = "comboKbUSBLang"; 
    this.comboKbUSBLang.Size = new System.Drawing.Size(255, 30); 
    this.comboKbUSBLang.TabIndex = 5; 
    this.labelKbUSBLang.Font = new System.Drawing.Font(Config.FontNameForm, 12F, Config.FontStyleText); 
    this.labelKbUSBLang.Location = new System.Drawing.Point(2, 100); 
    this.labelKbUSBLang.Name = "labelKbUSBLang"; 
    this.labelKbUSBLang.Size = new System.Drawing.Size(200, 20); 
    this.labelKbUSBLang.Text = "USB keyboard:"; 
    this.comboKbUSBLang.SelectedIndexChanged += new System.EventHandler(this.comboKbUSBLang_SelectedIndexChanged);

    this.labelDclickTime.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.labelDclickTime.Location = new System.Drawing.Point(2, 22); 
    this.labelDclickTime.Name = "labelDclickTime"; 
    this.labelDclickTime.Size = new System.Drawing.Size(200, 20); 
    this.labelDclickTime.Text = "Doubleclick time:";

    this.textBoxDclickTime.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.textBoxDclickTime.Location = new System.Drawing.Point(208, 18); 
    this.textBoxDclickTime.Name = "textBoxDclickTime"; 
    this.textBoxDclickTime.Size = new System.Drawing.Size(80, 22); 
    this.textBoxDclickTime.Text = "-"; 


    this.labelMouse.Font = new System.Drawing.Font(Config.FontNameForm, 12F, Config.FontStyleText); 
    this.labelMouse.Location = new System.Drawing.Point(2, 1); 
    this.labelMouse.Name = "labelMouse"; 
    this.labelMouse.Size = new System.Drawing.Size(501, 20); 
    this.labelMouse.Text = "Mouse"; 

    this.labelKey1.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.labelKey1.Location = new System.Drawing.Point(2, 77); 
    this.labelKey1.Name = "labelKey1"; 
    this.labelKey1.Size = new System.Drawing.Size(200, 20); 
    this.labelKey1.Text = "USB keyboard:"; 

    this.DisplayPage.Controls.Add(this.panelCal); 
    this.DisplayPage.Controls.Add(this.panelScreen); 
    this.DisplayPage.Controls.Add(this.btnCancel1);
    this.DisplayPage.Controls.Add(this.btnDispl); 
    this.DisplayPage.Controls.Add(this.panelRes); 
    this.DisplayPage.Location = new System.Drawing.Point(4, 32); 
    this.DisplayPage.Name = "DisplayPage"; 
    this.DisplayPage.Size = new System.Drawing.Size(512, 332); 
    this.DisplayPage.Text = "Display"; 
 

    this.panelHelp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))); 
    this.panelHelp.BorderColor = System.Drawing.SystemColors.GrayText;     
    this.panelHelp.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.FixedSingle; 
    this.panelHelp.Controls.Add(this.comboHelp);
    this.panelHelp.Controls.Add(this.labelHelp); 
    this.panelHelp.Location = new System.Drawing.Point(0, 46); 
    this.panelHelp.Name = "panelHelp"; 
    this.panelHelp.Size = new System.Drawing.Size(506, 46); 

    this.comboHelp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))); 
    this.comboHelp.Font = new System.Drawing.Font(Config.FontNameForm, 12F, Config.FontStyleText); 
    this.comboHelp.Location = new System.Drawing.Point(170, 5); 
    this.comboHelp.Name = "comboHelp"; 
    this.comboHelp.Size = new System.Drawing.Size(330, 30); 
    this.comboHelp.TabIndex = 1; 

    this.labelHelp.Font = new System.Drawing.Font(Config.FontNameForm, 12F, Config.FontStyleText); 
    this.labelHelp.Location = new System.Drawing.Point(2, 10); 
    this.labelHelp.Name = "labelHelp"; 
    this.labelHelp.Size = new System.Drawing.Size(193, 22); 
    this.labelHelp.Text = "Help language:"; 
    this.comboHelp.SelectedIndexChanged += new System.EventHandler(this.comboHelp_SelectedIndexChanged);
    this.panelCal.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))); 
    this.panelCal.BorderColor = System.Drawing.SystemColors.GrayText; 
    this.panelCal.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.FixedSingle; 
    this.panelCal.Controls.Add(this.btnCal); 
    this.panelCal.Controls.Add(this.comboCalib); 
    this.panelCal.Location = new System.Drawing.Point(2, 170); 
    this.panelCal.Name = "panelCal"; 
    this.panelCal.Size = new System.Drawing.Size(430, 46); 


    this.btnCal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))); 
    this.btnCal.BorderColor = System.Drawing.SystemColors.ControlLight; 
    this.btnCal.BorderRounded = true; 
    this.btnCal.BorderStyle = CalraDor.Btn.tBorderStyle.Double; 
    this.btnCal.ButtonImage = null;
    this.btnCal.ButtonSecondImage = null;
    this.btnCal.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.btnCal.InactiveBackColor = System.Drawing.SystemColors.ControlLight; 
    this.btnCal.InactiveBorderColor = System.Drawing.SystemColors.ControlLight; 
    this.btnCal.InactiveForeColor = System.Drawing.SystemColors.GrayText; 
    this.btnCal.Location = new System.Drawing.Point(233, 4); 
    this.btnCal.Name = "btnCal"; 
    this.btnCal.SelectedBackColor = System.Drawing.SystemColors.Highlight; 
    this.btnCal.SelectedForeColor = System.Drawing.SystemColors.HighlightText; 
    this.btnCal.Size = new System.Drawing.Size(190, 38); 
    this.btnCal.StayDown = false; 
    this.btnCal.TabIndex = 16; 
    this.btnCal.Text = "Touch Calibration"; 
    this.btnCal.TransparentImage = false; 
    this.btnCal.Click += new System.EventHandler(this.btnCal_Click); 

    this.comboCalib.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))); 
    this.comboCalib.Font = new System.Drawing.Font(Config.FontNameForm, 11F, Config.FontStyleText); 
    this.comboCalib.Items.AddRange(new object[] {"Type1 (touchkit.exe)", "Type2 (tbcalib.exe)"}); 
    this.comboCalib.Location = new System.Drawing.Point(3, 4); 
    this.comboCalib.Name = "comboCalib"; 
    this.comboCalib.Size = new System.Drawing.Size(224, 30); 
    this.comboCalib.TabIndex = 17; 
    this.comboCalib.SelectedIndexChanged += new System.EventHandler(this.comboCalib_SelectedIndexChanged); 



    this.panelScreen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))); 
    this.panelScreen.BorderColor = System.Drawing.SystemColors.GrayText; 
    this.panelScreen.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.FixedSingle; 
    this.panelScreen.Controls.Add(this.checkBoxFreezSaved); 
    this.panelScreen.Controls.Add(this.checkBoxFreezeAll); 
    this.panelScreen.Controls.Add(this.checkBoxPosPlus); 
    this.panelScreen.Controls.Add(this.checkBoxPosSign); 
    this.panelScreen.Controls.Add(this.panelXmlIcons); 
    this.panelScreen.Controls.Add(this.checkBoxLeft);
    this.panelScreen.Controls.Add(this.checkBoxPlcButtonInverse);
    this.panelScreen.Controls.Add(this.checkBoxOpenWin); 
    this.panelScreen.Controls.Add(this.panelDirIcons); 
    this.panelScreen.Controls.Add(this.labelVis); 
    this.panelScreen.Location = new System.Drawing.Point(2, 2); 
    this.panelScreen.Name = "panelScreen"; 
    this.panelScreen.Size = new System.Drawing.Size(506, 166); 

    this.panelDirIcons.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))); 
    this.panelDirIcons.BorderColor = System.Drawing.SystemColors.GrayText;     
    this.panelDirIcons.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.FixedSingle; 
    this.panelDirIcons.Controls.Add(this.labelDirDrives);
    this.panelDirIcons.Controls.Add(this.checkBoxVisDrives);
    this.panelDirIcons.Location = new System.Drawing.Point(1, 88); 
    this.panelDirIcons.Name = "panelDirIcons"; 
    this.panelDirIcons.Size = new System.Drawing.Size(504, 26);
    this.panelXmlIcons.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))); 
    this.panelXmlIcons.BorderColor = System.Drawing.SystemColors.GrayText;     
    this.panelXmlIcons.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.FixedSingle; 
    this.panelXmlIcons.Controls.Add(this.labelXmlIcons);
    this.panelXmlIcons.Controls.Add(this.radioXmlBig);
    this.panelXmlIcons.Controls.Add(this.radioXmlSmall);
    this.panelXmlIcons.Location = new System.Drawing.Point(1, 113); 
    this.panelXmlIcons.Name = "panelXmlIcons"; 
    this.panelXmlIcons.Size = new System.Drawing.Size(504, 26);

    this.labelXmlIcons.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.labelXmlIcons.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleRight; 
    this.labelXmlIcons.Location = new System.Drawing.Point(2, 3); 
    this.labelXmlIcons.Name = "labelXmlIcons"; 
    this.labelXmlIcons.Size = new System.Drawing.Size(130, 20); 
    this.labelXmlIcons.Text = "Xml icons:"; 

    this.radioXmlBig.Checked = false; 
    this.radioXmlBig.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.radioXmlBig.Location = new System.Drawing.Point(140, 3); 
    this.radioXmlBig.Name = "radioXmlBig"; this.radioXmlBig.Size = new System.Drawing.Size(110, 21); 
    this.radioXmlBig.TabIndex = 11; 
    this.radioXmlBig.Text = "Big icons";
    this.radioXmlBig.CheckedChanged += new System.EventHandler(this.radioXmlBig_CheckedChanged);

    this.radioXmlSmall.Checked = true; 
    this.radioXmlSmall.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.radioXmlSmall.Location = new System.Drawing.Point(260, 3); 
    this.radioXmlSmall.Name = "radioXmlSmall"; this.radioXmlSmall.Size = new System.Drawing.Size(110, 21); 
    this.radioXmlSmall.TabIndex = 11; 
    this.radioXmlSmall.Text = "Small icons";
    this.radioXmlSmall.CheckedChanged += new System.EventHandler(this.radioXmlBig_CheckedChanged);
    this.checkBoxFreezSaved.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.checkBoxFreezSaved.Location = new System.Drawing.Point(280, 42); 
    this.checkBoxFreezSaved.Name = "checkBoxFreezSaved"; 
    this.checkBoxFreezSaved.Size = new System.Drawing.Size(223, 21); 
    this.checkBoxFreezSaved.TabIndex = 17; 
    this.checkBoxFreezSaved.Text = "Saved windows freezing";
    this.checkBoxFreezSaved.CheckStateChanged += new System.EventHandler(this.checkBoxFreezSaved_CheckStateChanged);

    this.checkBoxFreezeAll.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.checkBoxFreezeAll.Location = new System.Drawing.Point(280, 16); 
    this.checkBoxFreezeAll.Name = "checkBoxFreezeAll"; 
    this.checkBoxFreezeAll.Size = new System.Drawing.Size(223, 21); 
    this.checkBoxFreezeAll.TabIndex = 16; 
    this.checkBoxFreezeAll.Text = "All windows freezing";
    this.checkBoxFreezeAll.CheckStateChanged += new System.EventHandler(this.checkBoxFreezeAll_CheckStateChanged);

    this.checkBoxPosSign.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.checkBoxPosSign.Location = new System.Drawing.Point(6, 65); 
    this.checkBoxPosSign.Name = "checkBoxPosSign"; 
    this.checkBoxPosSign.Size = new System.Drawing.Size(223, 21); 
    this.checkBoxPosSign.TabIndex = 16; 
    this.checkBoxPosSign.Text = "Enable Sign directly"; 
    this.checkBoxPosSign.CheckStateChanged += new System.EventHandler(this.checkBoxPosSign_CheckStateChanged);

    this.checkBoxPosPlus.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.checkBoxPosPlus.Location = new System.Drawing.Point(280, 65); 
    this.checkBoxPosPlus.Name = "checkBoxPosPlus"; 
    this.checkBoxPosPlus.Size = new System.Drawing.Size(223, 21); 
    this.checkBoxPosPlus.TabIndex = 16; 
    this.checkBoxPosPlus.Text = "Plus sign visible"; 
    this.checkBoxPosPlus.CheckStateChanged += new System.EventHandler(this.checkBoxPosPlus_CheckStateChanged);

    this.radioIconNone.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.radioIconNone.Location = new System.Drawing.Point(380, 2); 
    this.radioIconNone.Name = "radioIconNone"; this.radioIconNone.Size = new System.Drawing.Size(110, 21); 
    this.radioIconNone.TabIndex = 13; this.radioIconNone.TabStop = false; 
    this.radioIconNone.Text = "None"; this.radioIconNone.CheckedChanged += new System.EventHandler(this.radioIcons_CheckedChanged); 

    this.radioIconSmall.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.radioIconSmall.Location = new System.Drawing.Point(260, 2); 
    this.radioIconSmall.Name = "radioIconSmall"; this.radioIconSmall.Size = new System.Drawing.Size(110, 21); 
    this.radioIconSmall.TabIndex = 12; this.radioIconSmall.TabStop = false; 
    this.radioIconSmall.Text = "Small icons"; this.radioIconSmall.CheckedChanged += new System.EventHandler(this.radioIcons_CheckedChanged); 

    this.radioIconBig.Checked = true; 
    this.radioIconBig.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.radioIconBig.Location = new System.Drawing.Point(140, 2); 
    this.radioIconBig.Name = "radioIconBig"; this.radioIconBig.Size = new System.Drawing.Size(110, 21); 
    this.radioIconBig.TabIndex = 11; this.radioIconBig.Text = "Big icons"; this.radioIconBig.CheckedChanged += new System.EventHandler(this.radioIcons_CheckedChanged); 


    this.checkBoxVisDrives.Checked = true; 
    this.checkBoxVisDrives.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.checkBoxVisDrives.Location = new System.Drawing.Point(260, 2); 
    this.checkBoxVisDrives.Name = "checkBoxVisDrives"; 
    this.checkBoxVisDrives.Size = new System.Drawing.Size(240, 24); 
    this.checkBoxVisDrives.TabIndex = 11; 
    this.checkBoxVisDrives.Text = "Visible system drives"; 
    this.checkBoxVisDrives.CheckedChanged += new System.EventHandler(this.checkBoxVisDrives_CheckedChanged);
    this.checkBoxLeft.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.checkBoxLeft.Location = new System.Drawing.Point(6, 19); 
    this.checkBoxLeft.Name = "checkBoxLeft"; 
    this.checkBoxLeft.Size = new System.Drawing.Size(223, 21); 
    this.checkBoxLeft.TabIndex = 8; 
    this.checkBoxLeft.Text = "Left hand sidebar"; 
    this.checkBoxLeft.CheckStateChanged += new System.EventHandler(this.checkBoxLeft_CheckStateChanged);


    this.checkBoxEditor.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.checkBoxEditor.Location = new System.Drawing.Point(6, 42); 
    this.checkBoxEditor.Name = "checkBoxEditor"; 
    this.checkBoxEditor.Size = new System.Drawing.Size(223, 21); 
    this.checkBoxEditor.TabIndex = 8; 
    this.checkBoxEditor.Text = "Editor new"; 
    this.checkBoxEditor.CheckStateChanged += new System.EventHandler(this.checkBoxEditor_CheckStateChanged);

    this.checkBoxPlcButtonInverse.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.checkBoxPlcButtonInverse.Location = new System.Drawing.Point(6, 142); 
    this.checkBoxPlcButtonInverse.Name = "checkBoxPlcButtonInverse"; 
    this.checkBoxPlcButtonInverse.Size = new System.Drawing.Size(270, 22); 
    this.checkBoxPlcButtonInverse.TabIndex = 9; 
    this.checkBoxPlcButtonInverse.Text = "Inverse image by Plc buttons"; 
    this.checkBoxPlcButtonInverse.CheckStateChanged += new System.EventHandler(this.checkBoxPlcButtonInverse_CheckStateChanged);
    
    this.checkBoxOpenWin.AutoSize = false; 
    this.checkBoxOpenWin.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.checkBoxOpenWin.Location = new System.Drawing.Point(280, 142); 
    this.checkBoxOpenWin.Name = "checkBoxOpenWin"; 
    this.checkBoxOpenWin.Size = new System.Drawing.Size(225, 22); 
    this.checkBoxOpenWin.TabIndex = 10; 
    this.checkBoxOpenWin.Text = "Windows File Open/Save"; 
    this.checkBoxOpenWin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft; 
    this.checkBoxOpenWin.CheckStateChanged += new System.EventHandler(this.checkBoxOpenWin_CheckStateChanged);

    this.labelIcons.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.labelIcons.Location = new System.Drawing.Point(2, 4); 
    this.labelIcons.Name = "labelIcons"; 
    this.labelIcons.Size = new System.Drawing.Size(130, 20); 
    this.labelIcons.Text = "Directory icons:"; 
    this.labelDirDrives.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.labelDirDrives.Location = new System.Drawing.Point(2, 4); 
    this.labelDirDrives.Name = "labelDirDrives"; 
    this.labelDirDrives.Size = new System.Drawing.Size(130, 20); 
    this.labelDirDrives.Text = "Directory:"; 


    this.labelVis.Font = new System.Drawing.Font(Config.FontNameForm, 12F, Config.FontStyleText); 
    this.labelVis.Location = new System.Drawing.Point(2, 2); 
    this.labelVis.Name = "labelVis"; 
    this.labelVis.Size = new System.Drawing.Size(501, 20); 
    this.labelVis.Text = "Visualization"; 
    this.btnCancel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))); 
    this.btnCancel1.BorderColor = System.Drawing.SystemColors.ControlLight; 
    this.btnCancel1.BorderRounded = true; 
    this.btnCancel1.BorderStyle = CalraDor.Btn.tBorderStyle.Double; 
    this.btnCancel1.ButtonImage = null;
    this.btnCancel1.ButtonSecondImage = null;
    this.btnCancel1.InactiveBackColor = System.Drawing.SystemColors.ControlLight; 
    this.btnCancel1.InactiveBorderColor = System.Drawing.SystemColors.ControlLight; 
    this.btnCancel1.InactiveForeColor = System.Drawing.SystemColors.GrayText; 
    this.btnCancel1.Location = new System.Drawing.Point(435, 280); 
    this.btnCancel1.Name = "btnCancel1"; 
    this.btnCancel1.SelectedBackColor = System.Drawing.SystemColors.Highlight; 
    this.btnCancel1.SelectedForeColor = System.Drawing.SystemColors.HighlightText; 
    this.btnCancel1.Size = new System.Drawing.Size(75, 52); 
    this.btnCancel1.StayDown = false; 
    this.btnCancel1.TabIndex = 6; 
    this.btnCancel1.Text = "Cancel"; 
    this.btnCancel1.TransparentImage = false; 
    this.btnCancel1.Click += new System.EventHandler(this.btnCancel_Click); 

    this.btnDispl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))); 
    this.btnDispl.BorderColor = System.Drawing.SystemColors.ControlLight; 
    this.btnDispl.BorderRounded = true; 
    this.btnDispl.BorderStyle = CalraDor.Btn.tBorderStyle.Double; 
    this.btnDispl.ButtonImage = null;
    this.btnDispl.ButtonSecondImage = null;
    this.btnDispl.InactiveBackColor = System.Drawing.SystemColors.ControlLight; 
    this.btnDispl.InactiveBorderColor = System.Drawing.SystemColors.ControlLight; 
    this.btnDispl.InactiveForeColor = System.Drawing.SystemColors.GrayText; 
    this.btnDispl.Location = new System.Drawing.Point(435, 200); 
    this.btnDispl.Name = "btnDispl"; 
    this.btnDispl.SelectedBackColor = System.Drawing.SystemColors.Highlight; 
    this.btnDispl.SelectedForeColor = System.Drawing.SystemColors.HighlightText; 
    this.btnDispl.Size = new System.Drawing.Size(75, 76); 
    this.btnDispl.StayDown = false; 
    this.btnDispl.TabIndex = 5; 
    this.btnDispl.Text = "Ok"; 
    this.btnDispl.TransparentImage = false; 
    this.btnDispl.Click += new System.EventHandler(this.btnDispl_Click);

    this.panelRes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))); 
    this.panelRes.BorderColor = System.Drawing.SystemColors.GrayText; 
    this.panelRes.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.FixedSingle; 
    this.panelRes.Controls.Add(this.btnScreenSaver); 
    this.panelRes.Controls.Add(this.labelRes); 
    this.panelRes.Controls.Add(this.checkSize3); 
    this.panelRes.Controls.Add(this.checkSize2); 
    this.panelRes.Controls.Add(this.checkSize1); 
    this.panelRes.Controls.Add(this.checkRes2); 
    this.panelRes.Controls.Add(this.radioRes3); 
    this.panelRes.Controls.Add(this.radioRes2); 
    this.panelRes.Controls.Add(this.radioRes1); 
    this.panelRes.Controls.Add(this.checkRes1); 
    this.panelRes.Location = new System.Drawing.Point(2, 218); 
    this.panelRes.Name = "panelRes"; 
    this.panelRes.Size = new System.Drawing.Size(430, 118); 

    this.btnScreenSaver.BorderColor = System.Drawing.SystemColors.ControlLight; 
    this.btnScreenSaver.BorderRounded = true; 
    this.btnScreenSaver.BorderStyle = CalraDor.Btn.tBorderStyle.Double; 
    this.btnScreenSaver.ButtonImage = null;
    this.btnScreenSaver.ButtonSecondImage = null;
    this.btnScreenSaver.InactiveBackColor = System.Drawing.SystemColors.ControlLight; 
    this.btnScreenSaver.InactiveBorderColor = System.Drawing.SystemColors.ControlLight; 
    this.btnScreenSaver.InactiveForeColor = System.Drawing.SystemColors.GrayText; 
    this.btnScreenSaver.Location = new System.Drawing.Point(5, 62); 
    this.btnScreenSaver.Name = "btnScreenSaver"; 
    this.btnScreenSaver.SelectedBackColor = System.Drawing.SystemColors.Highlight; 
    this.btnScreenSaver.SelectedForeColor = System.Drawing.SystemColors.HighlightText; 
    this.btnScreenSaver.Size = new System.Drawing.Size(74, 28); 
    this.btnScreenSaver.StayDown = false; 
    this.btnScreenSaver.TabIndex = 7; 
    this.btnScreenSaver.Text = "Screen saver"; 
    this.btnScreenSaver.TransparentImage = false; 
    this.btnScreenSaver.Click += new System.EventHandler(this.btnScreenSaver_Click); 
    this.btnScreenSaver.Visible = false; 

    this.labelRes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))); 
    this.labelRes.Font = new System.Drawing.Font(Config.FontNameForm, 12F, Config.FontStyleText); 
    this.labelRes.Location = new System.Drawing.Point(3, 6); 
    this.labelRes.Name = "labelRes"; 
    this.labelRes.Size = new System.Drawing.Size(420, 20); 
    this.labelRes.Text = "Current resolution:";

    this.checkSize3.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.checkSize3.Location = new System.Drawing.Point(168, 94); 
    this.checkSize3.Name = "checkSize3"; 
    this.checkSize3.Size = new System.Drawing.Size(129, 21); 
    this.checkSize3.TabIndex = 7; 
    this.checkSize3.Text = "15\" LVDS"; 
    this.checkSize3.CheckStateChanged += new System.EventHandler(this.checkSize3_CheckStateChanged);

    this.checkSize2.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.checkSize2.Location = new System.Drawing.Point(323, 94); 
    this.checkSize2.Name = "checkSize2"; 
    this.checkSize2.Size = new System.Drawing.Size(102, 21); 
    this.checkSize2.TabIndex = 6; 
    this.checkSize2.Text = "19\" LVDS"; 
    this.checkSize2.CheckStateChanged += new System.EventHandler(this.checkSize2_CheckStateChanged);

    this.checkSize1.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.checkSize1.Location = new System.Drawing.Point(20, 94); 
    this.checkSize1.Name = "checkSize1"; 
    this.checkSize1.Size = new System.Drawing.Size(165, 21); 
    this.checkSize1.TabIndex = 5; 
    this.checkSize1.Text = "10.4\" LVDS"; 
    this.checkSize1.CheckStateChanged += new System.EventHandler(this.checkSize1_CheckStateChanged);

    this.checkRes2.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.checkRes2.Location = new System.Drawing.Point(264, 66); 
    this.checkRes2.Name = "checkRes2"; this.checkRes2.Size = new System.Drawing.Size(100, 21); 
    this.checkRes2.TabIndex = 4; 
    this.checkRes2.Text = "32 bit";
    this.checkRes2.CheckStateChanged += new System.EventHandler(this.checkRes2_CheckStateChanged);

    this.radioRes3.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.radioRes3.Location = new System.Drawing.Point(323, 40); 
    this.radioRes3.Name = "radioRes3"; 
    this.radioRes3.Size = new System.Drawing.Size(100, 21); 
    this.radioRes3.TabIndex = 3; 
    this.radioRes3.Text = "1280x1024"; 
    this.radioRes3.CheckedChanged += new System.EventHandler(this.radioRes3_CheckedChanged);

    this.radioRes2.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.radioRes2.Location = new System.Drawing.Point(168, 40); 
    this.radioRes2.Name = "radioRes2"; this.radioRes2.Size = new System.Drawing.Size(100, 21); 
    this.radioRes2.TabIndex = 2; 
    this.radioRes2.Text = "1024x768"; 
    this.radioRes2.CheckedChanged += new System.EventHandler(this.radioRes2_CheckedChanged);

    this.radioRes1.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.radioRes1.Location = new System.Drawing.Point(20, 40); 
    this.radioRes1.Name = "radioRes1"; this.radioRes1.Size = new System.Drawing.Size(100, 21); 
    this.radioRes1.TabIndex = 1; 
    this.radioRes1.Text = "800x600"; 
    this.radioRes1.CheckedChanged += new System.EventHandler(this.radioRes1_CheckedChanged);

    this.checkRes1.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.checkRes1.Location = new System.Drawing.Point(85, 66); 
    this.checkRes1.Name = "checkRes1"; this.checkRes1.Size = new System.Drawing.Size(100, 21); 
    this.checkRes1.TabIndex = 0; this.checkRes1.Text = "16 bit"; 
    this.checkRes1.CheckStateChanged += new System.EventHandler(this.checkRes1_CheckStateChanged);

    this.checkBoxDisTouch.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.checkBoxDisTouch.Location = new System.Drawing.Point(85, 64); 
    this.checkBoxDisTouch.Name = "checkBoxDisTouch"; 
    this.checkBoxDisTouch.Size = new System.Drawing.Size(100, 22); 
    this.checkBoxDisTouch.TabIndex = 0; 
    this.checkBoxDisTouch.Text = "Disabled Touch event";
    this.checkBoxDisTouch.CheckStateChanged += new System.EventHandler(this.checkBoxDisTouch_CheckStateChanged);

    this.checkBaseGesture.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.checkBaseGesture.Location = new System.Drawing.Point(190, 64); 
    this.checkBaseGesture.Name = "checkBaseGesture"; 
    this.checkBaseGesture.Size = new System.Drawing.Size(100, 22);
    this.checkBaseGesture.TabIndex = 1; 
    this.checkBaseGesture.Text = "Base gesture"; 
    this.checkBaseGesture.CheckStateChanged += new System.EventHandler(this.checkBaseGesture_CheckStateChanged);

    this.LanguagePage.Controls.Add(this.panelSysLang); 
    this.LanguagePage.Controls.Add(this.panelCpage); 
    this.LanguagePage.Controls.Add(this.btnLang);
    this.LanguagePage.Controls.Add(this.btnCancel4); 
    this.LanguagePage.Location = new System.Drawing.Point(4, 32); 
    this.LanguagePage.Name = "LanguagePage"; 
    this.LanguagePage.Size = new System.Drawing.Size(512, 332); 
    this.LanguagePage.TabIndex = 3; 
    this.LanguagePage.Text = "Language"; 
    this.DatePage.Controls.Add(this.panelReg);
    this.DatePage.Controls.Add(this.panelDate);
    this.DatePage.Controls.Add(this.btnCancel3); 
    this.DatePage.Controls.Add(this.btnDate); 
    this.DatePage.Location = new System.Drawing.Point(4, 32); 
    this.DatePage.Name = "DatePage"; 
    this.DatePage.Size = new System.Drawing.Size(512, 332); 
    this.DatePage.TabIndex = 4; 
    this.DatePage.Text = "Date/Time"; 
    this.panelReg.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))); 
    this.panelReg.BorderColor = System.Drawing.SystemColors.GrayText; 
    this.panelReg.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.FixedSingle; 
    this.panelReg.Controls.Add(this.labelReg); 
    this.panelReg.Controls.Add(this.checkBoxRegKeys); 
    this.panelReg.Controls.Add(this.btnRegSave); 
    this.panelReg.Controls.Add(this.btnRegAllSave); 
    this.panelReg.Controls.Add(this.btnRegLoad); 
    this.panelReg.Controls.Add(this.btnRegDelAdmin); 
    this.panelReg.Location = new System.Drawing.Point(240, 2); 
    this.panelReg.Name = "panelReg"; 
    this.panelReg.Size = new System.Drawing.Size(192, 330); 
    this.labelReg.Font = new System.Drawing.Font(Config.FontNameForm, 12F, Config.FontStyleText); 
    this.labelReg.Location = new System.Drawing.Point(2, 2); 
    this.labelReg.Name = "labelReg"; 
    this.labelReg.Size = new System.Drawing.Size(187, 22); 
    this.labelReg.Text = "Registry"; 
    this.checkBoxRegKeys.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.checkBoxRegKeys.Location = new System.Drawing.Point(10, 43); 
    this.checkBoxRegKeys.Name = "checkBoxRegKeys"; 
    this.checkBoxRegKeys.Size = new System.Drawing.Size(180, 21); 
    this.checkBoxRegKeys.TabIndex = 10; 
    this.checkBoxRegKeys.Text = "All keys save";
    this.btnRegSave.BorderColor = System.Drawing.SystemColors.ControlLight; 
    this.btnRegSave.BorderRounded = true; 
    this.btnRegSave.BorderStyle = CalraDor.Btn.tBorderStyle.Double; 
    this.btnRegSave.ButtonImage = null;
    this.btnRegSave.ButtonSecondImage = null;
    this.btnRegSave.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.btnRegSave.InactiveBackColor = System.Drawing.SystemColors.ControlLight; 
    this.btnRegSave.InactiveBorderColor = System.Drawing.SystemColors.ControlLight; 
    this.btnRegSave.InactiveForeColor = System.Drawing.SystemColors.GrayText; 
    this.btnRegSave.Location = new System.Drawing.Point(16, 140); 
    this.btnRegSave.Name = "btnRegSave"; 
    this.btnRegSave.SelectedBackColor = System.Drawing.SystemColors.Highlight; 
    this.btnRegSave.SelectedForeColor = System.Drawing.SystemColors.HighlightText; 
    this.btnRegSave.Size = new System.Drawing.Size(164, 34); 
    this.btnRegSave.StayDown = false; 
    this.btnRegSave.TabIndex = 11; 
    this.btnRegSave.Text = "Registry export"; 
    this.btnRegSave.TransparentImage = false;
    this.btnRegSave.Click += new System.EventHandler(this.btnRegSave_Click);
    this.btnRegAllSave.BorderColor = System.Drawing.SystemColors.ControlLight; 
    this.btnRegAllSave.BorderRounded = true; 
    this.btnRegAllSave.BorderStyle = CalraDor.Btn.tBorderStyle.Double; 
    this.btnRegAllSave.ButtonImage = null;
    this.btnRegAllSave.ButtonSecondImage = null;
    this.btnRegAllSave.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.btnRegAllSave.InactiveBackColor = System.Drawing.SystemColors.ControlLight; 
    this.btnRegAllSave.InactiveBorderColor = System.Drawing.SystemColors.ControlLight; 
    this.btnRegAllSave.InactiveForeColor = System.Drawing.SystemColors.GrayText; 
    this.btnRegAllSave.Location = new System.Drawing.Point(16, 210); 
    this.btnRegAllSave.Name = "btnRegAllSave"; 
    this.btnRegAllSave.SelectedBackColor = System.Drawing.SystemColors.Highlight; 
    this.btnRegAllSave.SelectedForeColor = System.Drawing.SystemColors.HighlightText; 
    this.btnRegAllSave.Size = new System.Drawing.Size(164, 34); 
    this.btnRegAllSave.StayDown = false; 
    this.btnRegAllSave.TabIndex = 17; 
    this.btnRegAllSave.Text = "Registry save"; 
    this.btnRegAllSave.TransparentImage = false;
    this.btnRegAllSave.Click += new System.EventHandler(this.btnRegAllSave_Click);
    this.btnRegLoad.BorderColor = System.Drawing.SystemColors.ControlLight; 
    this.btnRegLoad.BorderRounded = true; 
    this.btnRegLoad.BorderStyle = CalraDor.Btn.tBorderStyle.Double; 
    this.btnRegLoad.ButtonImage = null;
    this.btnRegLoad.ButtonSecondImage = null;
    this.btnRegLoad.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.btnRegLoad.InactiveBackColor = System.Drawing.SystemColors.ControlLight; 
    this.btnRegLoad.InactiveBorderColor = System.Drawing.SystemColors.ControlLight; 
    this.btnRegLoad.InactiveForeColor = System.Drawing.SystemColors.GrayText; 
    this.btnRegLoad.Location = new System.Drawing.Point(16, 80); 
    this.btnRegLoad.Name = "btnRegLoad"; 
    this.btnRegLoad.SelectedBackColor = System.Drawing.SystemColors.Highlight; 
    this.btnRegLoad.SelectedForeColor = System.Drawing.SystemColors.HighlightText; 
    this.btnRegLoad.Size = new System.Drawing.Size(164, 34); 
    this.btnRegLoad.StayDown = false; 
    this.btnRegLoad.TabIndex = 12; 
    this.btnRegLoad.Text = "Registry import"; 
    this.btnRegLoad.TransparentImage = false;
    this.btnRegLoad.Click += new System.EventHandler(this.btnRegLoad_Click);
    this.btnRegDelAdmin.BorderColor = System.Drawing.SystemColors.ControlLight; 
    this.btnRegDelAdmin.BorderRounded = true; 
    this.btnRegDelAdmin.BorderStyle = CalraDor.Btn.tBorderStyle.Double; 
    this.btnRegDelAdmin.ButtonImage = null;
    this.btnRegDelAdmin.ButtonSecondImage = null;
    this.btnRegDelAdmin.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.btnRegDelAdmin.InactiveBackColor = System.Drawing.SystemColors.ControlLight; 
    this.btnRegDelAdmin.InactiveBorderColor = System.Drawing.SystemColors.ControlLight; 
    this.btnRegDelAdmin.InactiveForeColor = System.Drawing.SystemColors.GrayText; 
    this.btnRegDelAdmin.Location = new System.Drawing.Point(16, 280); 
    this.btnRegDelAdmin.Name = "btnRegDelAdmin"; 
    this.btnRegDelAdmin.SelectedBackColor = System.Drawing.SystemColors.Highlight; 
    this.btnRegDelAdmin.SelectedForeColor = System.Drawing.SystemColors.HighlightText; 
    this.btnRegDelAdmin.Size = new System.Drawing.Size(164, 34); 
    this.btnRegDelAdmin.StayDown = false; 
    this.btnRegDelAdmin.TabIndex = 12; 
    this.btnRegDelAdmin.Text = "Del ADMIN settings"; 
    this.btnRegDelAdmin.TransparentImage = false;
    this.btnRegDelAdmin.Click += new System.EventHandler(this.btnRegDelAdmin_Click);
    this.panelDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left))); 
    this.panelDate.BorderColor = System.Drawing.SystemColors.GrayText; 
    this.panelDate.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.FixedSingle; 
    this.panelDate.Controls.Add(this.labelYear); 
    this.panelDate.Controls.Add(this.numericYear); 
    this.panelDate.Controls.Add(this.monthCalendar); 
    this.panelDate.Controls.Add(this.labelTime); 
    this.panelDate.Controls.Add(this.dateTimePicker); 
    this.panelDate.Controls.Add(this.labelOpTime); 
    this.panelDate.Controls.Add(this.labelNowInfo); 
    this.panelDate.Location = new System.Drawing.Point(2, 2); 
    this.panelDate.Name = "panelDate"; 
    this.panelDate.Size = new System.Drawing.Size(235, 330); 
    this.labelYear.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.labelYear.Location = new System.Drawing.Point(6, 10); 
    this.labelYear.Name = "labelYear"; 
    this.labelYear.Size = new System.Drawing.Size(79, 20); 
    this.labelYear.Text = "Year:"; 
    this.numericYear.Font = new System.Drawing.Font(Config.FontNameForm, 12F, Config.FontStyleText); 
    this.numericYear.Location = new System.Drawing.Point(106, 6); 
    this.numericYear.Maximum = new decimal(new int[] {9998, 0, 0, 0}); 
    this.numericYear.Minimum = new decimal(new int[] {2010, 0, 0, 0}); 
    this.numericYear.Name = "numericYear"; 
    this.numericYear.Size = new System.Drawing.Size(100, 23); 
    this.numericYear.TabIndex = 9; 
    this.numericYear.Value = new decimal(new int[] {2011, 0, 0, 0}); 
    this.numericYear.ValueChanged += new System.EventHandler(this.numericYear_ValueChanged);

    this.monthCalendar.FirstDayOfWeek = System.Windows.Forms.Day.Monday; 
    this.monthCalendar.Font = new System.Drawing.Font(Config.FontNameForm, 10F, FontStyle.Regular); 
    this.monthCalendar.Location = new System.Drawing.Point(28, 35); 
    this.monthCalendar.MaxSelectionCount = 1; 
    this.monthCalendar.Name = "monthCalendar";
    this.monthCalendar.Size = new System.Drawing.Size(178, 185); 
    this.monthCalendar.TabIndex = 7; 
    this.monthCalendar.DateChanged += new System.Windows.Forms.DateRangeEventHandler(this.monthCalendar_DateChanged);
    this.labelTime.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.labelTime.Location = new System.Drawing.Point(8, 240); 
    this.labelTime.Name = "labelTime"; 
    this.labelTime.Size = new System.Drawing.Size(148, 20); 
    this.labelTime.Text = "Current NC time:"; 

    this.labelNowInfo.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText); 
    this.labelNowInfo.Location = new System.Drawing.Point(28, 200); 
    this.labelNowInfo.Name = "labelNowInfo"; 
    this.labelNowInfo.Size = new System.Drawing.Size(200, 20); 
    this.labelNowInfo.Text = "Now:"; 
    this.dateTimePicker.Font = new System.Drawing.Font(Config.FontNameForm, 12F, Config.FontStyleText); 
    this.dateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Time; 
    this.dateTimePicker.Location = new System.Drawing.Point(28, 260); 
    this.dateTimePicker.Name = "dateTimePicker"; 
    this.dateTimePicker.ShowUpDown = true; 
    this.dateTimePicker.Size = new System.Drawing.Size(178, 25); 
    this.dateTimePicker.TabIndex = 8; 
    this.dateTimePicker.ValueChanged += new System.EventHandler(this.dateTimePicker_ValueChanged); 

    this.labelOpTime.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))); 
    this.labelOpTime.BorderColor = System.Drawing.SystemColors.ControlDarkDark; 
    this.labelOpTime.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None; 
    this.labelOpTime.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText);
    this.labelOpTime.Location = new System.Drawing.Point(8, 286); 
    this.labelOpTime.MultiLine = true; 
    this.labelOpTime.Name = "labelOpTime"; 
    this.labelOpTime.ScrollEnable = false; 
    this.labelOpTime.Size = new System.Drawing.Size(222, 43); 
    this.labelOpTime.TabIndex = 11; 
    this.labelOpTime.Text = "O.S. Time:"; 
    this.labelOpTime.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft; 
    this.labelOpTime.VisibleAllText = true; 
    this.btnCancel3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))); 
    this.btnCancel3.BorderColor = System.Drawing.SystemColors.ControlLight; 
    this.btnCancel3.BorderRounded = true; 
    this.btnCancel3.BorderStyle = CalraDor.Btn.tBorderStyle.Double; 
    this.btnCancel3.ButtonImage = null;
    this.btnCancel3.ButtonSecondImage = null;
    this.btnCancel3.InactiveBackColor = System.Drawing.SystemColors.ControlLight; 
    this.btnCancel3.InactiveBorderColor = System.Drawing.SystemColors.ControlLight; 
    this.btnCancel3.InactiveForeColor = System.Drawing.SystemColors.GrayText; 
    this.btnCancel3.Location = new System.Drawing.Point(435, 280); 
    this.btnCancel3.Name = "btnCancel3"; 
    this.btnCancel3.SelectedBackColor = System.Drawing.SystemColors.Highlight; 
    this.btnCancel3.SelectedForeColor = System.Drawing.SystemColors.HighlightText; 
}
}}
