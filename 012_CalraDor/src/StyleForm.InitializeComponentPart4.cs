/*
 * Lays out the settings form's backup, security and language controls, wires their event handlers,
 * then resumes layout on each container.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TelmeDor;

namespace CalraDor
{
    /// <summary>
    /// Класс формы для настроек с графическими элементами из файла стиля.
    /// </summary>
    public partial class StyleForm : TouchForm
    {
        /// <summary>
        /// Layout resumes only at the end, after every property and child control is set.
        /// </summary>
        void InitializeComponentPart4()
        {
            this.btnCreatePosLog.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.btnCreatePosLog.Location = new System.Drawing.Point(435, 18);
            this.btnCreatePosLog.Name = "btnCreatePosLog";
            this.btnCreatePosLog.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.btnCreatePosLog.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnCreatePosLog.Size = new System.Drawing.Size(74, 60);
            this.btnCreatePosLog.StayDown = false;
            this.btnCreatePosLog.TabIndex = 78;
            this.btnCreatePosLog.Text = "Create\r\nPosLog";
            this.btnCreatePosLog.TransparentImage = false;
            this.btnCreatePosLog.Click += new System.EventHandler(this.btnCreatePosLog_Click);

            this.panelBackup.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
                | AnchorStyles.Left)
                | AnchorStyles.Right));
            this.panelBackup.BorderColor = System.Drawing.SystemColors.GrayText;
            this.panelBackup.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.Single;
            this.panelBackup.Controls.Add(this.labelProgressSave);
            this.panelBackup.Controls.Add(this.progressBar);
            this.panelBackup.Controls.Add(this.btnBackupSave);
            this.panelBackup.Controls.Add(this.labelDescr);
            this.panelBackup.Controls.Add(this.textBoxDescr);
            this.panelBackup.Controls.Add(this.btnBackupPath);
            this.panelBackup.Controls.Add(this.labelBackupPath);
            this.panelBackup.Controls.Add(this.labelBackup);
            this.panelBackup.Controls.Add(this.panelLastLogs);
            this.panelBackup.Controls.Add(this.checkBoxZip);
            this.panelBackup.Controls.Add(this.checkBoxSystemReport);
            this.panelBackup.Controls.Add(this.checkBoxExportGraph);
            this.panelBackup.Controls.Add(this.checkBoxUsersExe);
            this.panelBackup.Controls.Add(this.checkBoxSending);
            this.panelBackup.Controls.Add(this.checkBoxCopyMachine);
            this.panelBackup.Controls.Add(this.checkBoxLogs);
            this.panelBackup.Location = new System.Drawing.Point(2, 2);
            this.panelBackup.Name = "panelBackup";
            this.panelBackup.Size = new System.Drawing.Size(430, 330);

            this.checkBoxSystemReport.AutoSize = false;
            this.checkBoxSystemReport.Font = new System.Drawing.Font("Arial", 10F, FontStyle.Regular);
            this.checkBoxSystemReport.Location = new System.Drawing.Point(10, 45);
            this.checkBoxSystemReport.Name = "checkBoxSaveDriveParams";
            this.checkBoxSystemReport.Size = new System.Drawing.Size(235, 22);
            this.checkBoxSystemReport.TabIndex = 36;
            this.checkBoxSystemReport.Text = "System report && drive params.";
            this.checkBoxSystemReport.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.labelBackupPath.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)
                | AnchorStyles.Right));
            this.labelBackupPath.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText);
             this.labelBackupPath.Location = new System.Drawing.Point(2, 24);
            this.labelBackupPath.Name = "labelBackupPath";
            this.labelBackupPath.Size = new System.Drawing.Size(358, 20);
            this.labelBackupPath.Text = "Path:";
            this.btnBackupPath.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));

            this.btnBackupPath.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnBackupPath.BorderRounded = true;
            this.btnBackupPath.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
            this.btnBackupPath.ButtonImage = null;
            this.btnBackupPath.ButtonSecondImage = null;
            this.btnBackupPath.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnBackupPath.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnBackupPath.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.btnBackupPath.Location = new System.Drawing.Point(360, 22);
            this.btnBackupPath.Name = "btnBackupPath";
            this.btnBackupPath.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.btnBackupPath.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnBackupPath.Size = new System.Drawing.Size(68, 24);
            this.btnBackupPath.StayDown = false;
            this.btnBackupPath.TabIndex = 69;
            this.btnBackupPath.Text = "Change";
            this.btnBackupPath.TransparentImage = false;
            this.btnBackupPath.Click += new System.EventHandler(this.btnBackupPath_Click);

            this.checkBoxZip.Checked = true;
            this.checkBoxZip.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText);
            this.checkBoxZip.Location = new System.Drawing.Point(235, 45);
            this.checkBoxZip.Name = "checkBoxZip";
            this.checkBoxZip.Size = new System.Drawing.Size(194, 22);
            this.checkBoxZip.TabIndex = 37;
            this.checkBoxZip.Text = "Copy NC file(s)";

            this.checkBoxSending.Checked = false;
            this.checkBoxSending.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText);
            this.checkBoxSending.Location = new System.Drawing.Point(235, 87);
            this.checkBoxSending.Name = "checkBoxSending";
            this.checkBoxSending.Size = new System.Drawing.Size(194, 22);
            this.checkBoxSending.TabIndex = 41;
            this.checkBoxSending.Text = "Sending Email";

            this.checkBoxUsersExe.Font = new System.Drawing.Font(Config.FontNameForm, 10F);
            this.checkBoxUsersExe.Location = new System.Drawing.Point(10, 66);
            this.checkBoxUsersExe.Name = "checkBoxUsersExe";
            this.checkBoxUsersExe.Size = new System.Drawing.Size(220, 22);
            this.checkBoxUsersExe.TabIndex = 38;
            this.checkBoxUsersExe.Text = "Copy UsersExe(s)";

            this.checkBoxExportGraph.AutoSize = false;
            this.checkBoxExportGraph.Font = new System.Drawing.Font(Config.FontNameForm, 10F);
            this.checkBoxExportGraph.Location = new System.Drawing.Point(235, 66);
            this.checkBoxExportGraph.Name = "checkBoxExportGraph";
            this.checkBoxExportGraph.Size = new System.Drawing.Size(196, 22);
            this.checkBoxExportGraph.TabIndex = 39;
            this.checkBoxExportGraph.Text = "Export GraphicData";
            this.checkBoxExportGraph.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.checkBoxCopyMachine.Font = new System.Drawing.Font(Config.FontNameForm, 10F);
            this.checkBoxCopyMachine.Location = new System.Drawing.Point(10, 87);
            this.checkBoxCopyMachine.Name = "checkBoxCopyMachine";
            this.checkBoxCopyMachine.Size = new System.Drawing.Size(185, 22);
            this.checkBoxCopyMachine.TabIndex = 40;
            this.checkBoxCopyMachine.Text = "Copy Machine Model";

            this.labelDescr.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText);
            this.labelDescr.Location = new System.Drawing.Point(12, 180);
            this.labelDescr.Name = "labelDescr";
            this.labelDescr.Size = new System.Drawing.Size(104, 50);
            this.labelDescr.Text = "Error description:";

            this.textBoxDescr.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
                | AnchorStyles.Left)
                | AnchorStyles.Right));
            this.textBoxDescr.AllEnabled = true;
            this.textBoxDescr.Location = new System.Drawing.Point(118, 180);
            this.textBoxDescr.Multiline = true;
            this.textBoxDescr.Name = "textBoxDescr";
            this.textBoxDescr.ScrollBars = ScrollBars.Both;
            this.textBoxDescr.Size = new System.Drawing.Size(302, 50);
            this.textBoxDescr.TabIndex = 46;
            this.progressBar.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)
                | AnchorStyles.Right));
            this.progressBar.Location = new System.Drawing.Point(10, 285);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(410, 20);
            this.progressBar.Visible = true;

            this.labelProgressSave.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)
                | AnchorStyles.Right));
            this.labelProgressSave.Location = new System.Drawing.Point(10, 310);
            this.labelProgressSave.Name = "labelProgressSave";
            this.labelProgressSave.Size = new System.Drawing.Size(410, 19);

            this.panelLastLogs.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)
                | AnchorStyles.Right));
            this.panelLastLogs.BorderColor = System.Drawing.SystemColors.GrayText;
            this.panelLastLogs.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.Single;
            this.panelLastLogs.Controls.Add(this.labelLastLogs);
            this.panelLastLogs.Controls.Add(this.radio4week3);
            this.panelLastLogs.Controls.Add(this.radio3week2);
            this.panelLastLogs.Controls.Add(this.radio2week1);
            this.panelLastLogs.Controls.Add(this.radio1day);
            this.panelLastLogs.Location = new System.Drawing.Point(10, 130);
            this.panelLastLogs.Name = "panelLastLogs";
            this.panelLastLogs.Size = new System.Drawing.Size(410, 46);

            this.labelLastLogs.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText);
            this.labelLastLogs.Location = new System.Drawing.Point(2, 2);
            this.labelLastLogs.Name = "labelLastLogs";
            this.labelLastLogs.Size = new System.Drawing.Size(406, 20);
            this.labelLastLogs.Text = "Last Log(s)";

            this.radio3week2.Enabled = false;
            this.radio3week2.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText);
            this.radio3week2.Location = new System.Drawing.Point(210, 22);
            this.radio3week2.Name = "radio3week2";
            this.radio3week2.Size = new System.Drawing.Size(100, 21);
            this.radio3week2.TabIndex = 48;
            this.radio3week2.TabStop = false;
            this.radio3week2.Text = "2 week";
            this.radio1day.AutoSize = false;
            this.radio1day.Enabled = false;
            this.radio1day.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText);
            this.radio1day.Location = new System.Drawing.Point(10, 22);
            this.radio1day.Name = "radio1day";
            this.radio1day.Size = new System.Drawing.Size(100, 21);
            this.radio1day.TabIndex = 46;
            this.radio1day.Text = "1 day";
            this.radio1day.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.radio2week1.Checked = true;
            this.radio2week1.Enabled = false;
            this.radio2week1.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText);
            this.radio2week1.Location = new System.Drawing.Point(110, 22);
            this.radio2week1.Name = "radio2week1";
            this.radio2week1.Size = new System.Drawing.Size(100, 21);
            this.radio2week1.TabIndex = 47;
            this.radio2week1.TabStop = false;
            this.radio2week1.Text = "1 week";

            this.radio4week3.Checked = false;
            this.radio4week3.Enabled = false;
            this.radio4week3.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText);
            this.radio4week3.Location = new System.Drawing.Point(310, 22);
            this.radio4week3.Name = "radio4week3";
            this.radio4week3.Size = new System.Drawing.Size(98, 21);
            this.radio4week3.TabIndex = 49;
            this.radio4week3.TabStop = false;
            this.radio4week3.Text = "4 week";

            this.btnBackupSave.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
                | AnchorStyles.Right)));
            this.btnBackupSave.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnBackupSave.BorderRounded = true;
            this.btnBackupSave.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
            this.btnBackupSave.ButtonImage = null;
            this.btnBackupSave.ButtonSecondImage = null;
            this.btnBackupSave.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText);
            this.btnBackupSave.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnBackupSave.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnBackupSave.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.btnBackupSave.Location = new System.Drawing.Point(60, 235);
            this.btnBackupSave.Name = "btnBackupSave";
            this.btnBackupSave.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.btnBackupSave.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnBackupSave.Size = new System.Drawing.Size(310, 45);
            this.btnBackupSave.StayDown = false;
            this.btnBackupSave.TabIndex = 44;
            this.btnBackupSave.Text = "Save backup";
            this.btnBackupSave.TransparentImage = false;
            this.btnBackupSave.Click += new System.EventHandler(this.btnBackupSave_Click);

            this.labelBackup.Font = new System.Drawing.Font(Config.FontNameForm, 12F, Config.FontStyleText);
            this.labelBackup.Location = new System.Drawing.Point(2, 2);
            this.labelBackup.Name = "labelBackup";
            this.labelBackup.Size = new System.Drawing.Size(264, 20);
            this.labelBackup.Text = "Backup:";

            this.checkBoxLogs.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText);
            this.checkBoxLogs.Location = new System.Drawing.Point(10, 108);
            this.checkBoxLogs.Name = "checkBoxLogs";
            this.checkBoxLogs.Size = new System.Drawing.Size(410, 22);
            this.checkBoxLogs.TabIndex = 42;
            this.checkBoxLogs.Text = "Export Logs and error.txt";
            this.checkBoxLogs.CheckStateChanged += new System.EventHandler(this.checkBoxLogs_CheckStateChanged);

            this.SecurityPage.Controls.Add(this.panelSecurity);
            this.SecurityPage.Location = new System.Drawing.Point(4, 32);
            this.SecurityPage.Name = "SecurityPage";
            this.SecurityPage.Size = new System.Drawing.Size(512, 332);
            this.SecurityPage.TabIndex = 8;
            this.SecurityPage.Text = "Security";

            this.panelSecurity.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                | AnchorStyles.Left)
                | AnchorStyles.Right)));
            this.panelSecurity.BorderColor = System.Drawing.SystemColors.GrayText;
            this.panelSecurity.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.Single;
            this.panelSecurity.Controls.Add(this.nPanel_TimMod);
            this.panelSecurity.Controls.Add(this.nPanel_ESMod);
            this.panelSecurity.Controls.Add(this.textPermissions);
            this.panelSecurity.Location = new System.Drawing.Point(2, 2);
            this.panelSecurity.Name = "panelSecurity";
            this.panelSecurity.Size = new System.Drawing.Size(507, 334);

            this.nPanel_TimMod.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.nPanel_TimMod.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nPanel_TimMod.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.Single;
            this.nPanel_TimMod.Controls.Add(this.label_AddTime);
            this.nPanel_TimMod.Controls.Add(this.buttonDelay);
            this.nPanel_TimMod.Location = new System.Drawing.Point(363, 239);
            this.nPanel_TimMod.Name = "nPanel_TimMod";
            this.nPanel_TimMod.Size = new System.Drawing.Size(136, 88);
            this.nPanel_TimMod.Visible = false;

            this.label_AddTime.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label_AddTime.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.label_AddTime.Font = new System.Drawing.Font("Tahoma", 10F, Config.FontStyleText);
            this.label_AddTime.Location = new System.Drawing.Point(3, 3);
            this.label_AddTime.MultiLine = false;
            this.label_AddTime.Name = "label_AddTime";
            this.label_AddTime.ScrollEnable = false;
            this.label_AddTime.Size = new System.Drawing.Size(130, 18);
            this.label_AddTime.TabIndex = 12;
            this.label_AddTime.Text = "Additional Time";
            this.label_AddTime.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleCenter;
            this.label_AddTime.VisibleAllText = true;
            this.buttonDelay.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.buttonDelay.BorderRounded = true;
            this.buttonDelay.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
            this.buttonDelay.ButtonImage = null;
            this.buttonDelay.ButtonSecondImage = null;
            this.buttonDelay.Font = new System.Drawing.Font("Tahoma", 10F, Config.FontStyleText);
            this.buttonDelay.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.buttonDelay.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.buttonDelay.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.buttonDelay.Location = new System.Drawing.Point(30, 27);
            this.buttonDelay.Name = "buttonDelay";
            this.buttonDelay.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.buttonDelay.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.buttonDelay.Size = new System.Drawing.Size(75, 40);
            this.buttonDelay.StayDown = false;
            this.buttonDelay.TabIndex = 3;
            this.buttonDelay.Text = "Set";
            this.buttonDelay.TransparentImage = false;
            this.buttonDelay.Click += new System.EventHandler(this.buttonDelay_Click);

            this.nPanel_ESMod.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)
                | AnchorStyles.Right));
            this.nPanel_ESMod.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nPanel_ESMod.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.Single;
            this.nPanel_ESMod.Controls.Add(this.labelOptMod);
            this.nPanel_ESMod.Controls.Add(this.buttonGenerate);
            this.nPanel_ESMod.Controls.Add(this.labelProgress);
            this.nPanel_ESMod.Controls.Add(this.comboPermType);
            this.nPanel_ESMod.Controls.Add(this.buttonOpen);
            this.nPanel_ESMod.Location = new System.Drawing.Point(6, 239);
            this.nPanel_ESMod.Name = "nPanel_ESMod";
            this.nPanel_ESMod.Size = new System.Drawing.Size(351, 88);

            this.labelOptMod.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelOptMod.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.labelOptMod.Font = new System.Drawing.Font("Tahoma", 8F, Config.FontStyleText);
            this.labelOptMod.Location = new System.Drawing.Point(3, 3);
            this.labelOptMod.MultiLine = false;
            this.labelOptMod.Name = "labelOptMod";
            this.labelOptMod.ScrollEnable = false;
            this.labelOptMod.Size = new System.Drawing.Size(345, 18);
            this.labelOptMod.TabIndex = 11;
            this.labelOptMod.TabStop = false;
            this.labelOptMod.Text = "File operations:";
            this.labelOptMod.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.labelOptMod.VisibleAllText = true;
            this.buttonGenerate.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.buttonGenerate.BorderRounded = true;
            this.buttonGenerate.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
            this.buttonGenerate.ButtonImage = null;
            this.buttonGenerate.ButtonSecondImage = null;
            this.buttonGenerate.Font = new System.Drawing.Font("Tahoma", 10F, Config.FontStyleText);
            this.buttonGenerate.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.buttonGenerate.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.buttonGenerate.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.buttonGenerate.Location = new System.Drawing.Point(186, 25);
            this.buttonGenerate.Name = "buttonGenerate";
            this.buttonGenerate.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.buttonGenerate.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.buttonGenerate.Size = new System.Drawing.Size(75, 40);
            this.buttonGenerate.StayDown = false;
            this.buttonGenerate.TabIndex = 7;
            this.buttonGenerate.Text = "File Save";
            this.buttonGenerate.TransparentImage = false;
            this.buttonGenerate.Click += new System.EventHandler(this.buttonSave_Click);

            this.labelProgress.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelProgress.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.labelProgress.Font = new System.Drawing.Font("Tahoma", 8F, Config.FontStyleText);
            this.labelProgress.Location = new System.Drawing.Point(5, 64);
            this.labelProgress.MultiLine = false;
            this.labelProgress.Name = "labelProgress";
            this.labelProgress.ScrollEnable = false;
            this.labelProgress.Size = new System.Drawing.Size(175, 21);
            this.labelProgress.TabIndex = 6;
            this.labelProgress.TabStop = false;
            this.labelProgress.Text = "Progress...";
            this.labelProgress.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.labelProgress.VisibleAllText = true;
            this.comboPermType.Anchor = ((AnchorStyles)(AnchorStyles.Left));
            this.comboPermType.Font = new System.Drawing.Font("Tahoma", 10F, Config.FontStyleText);
            this.comboPermType.Location = new System.Drawing.Point(5, 26);
            this.comboPermType.Name = "comboPermType";
            this.comboPermType.Size = new System.Drawing.Size(175, 32);
            this.comboPermType.TabIndex = 10;
            this.comboPermType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboPermType.SelectedIndexChanged += new System.EventHandler(this.comboPermType_SelectedIndexChanged);

            this.buttonOpen.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.buttonOpen.BorderRounded = true;
            this.buttonOpen.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
            this.buttonOpen.ButtonImage = null;
            this.buttonOpen.ButtonSecondImage = null;
            this.buttonOpen.Font = new System.Drawing.Font("Tahoma", 10F, Config.FontStyleText);
            this.buttonOpen.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.buttonOpen.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.buttonOpen.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.buttonOpen.Location = new System.Drawing.Point(267, 25);
            this.buttonOpen.Name = "buttonOpen";
            this.buttonOpen.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.buttonOpen.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.buttonOpen.Size = new System.Drawing.Size(75, 40);
            this.buttonOpen.StayDown = false;
            this.buttonOpen.TabIndex = 9;
            this.buttonOpen.Text = "File Open";
            this.buttonOpen.TransparentImage = false;
            this.buttonOpen.Click += new System.EventHandler(this.btn_Open_Click);

            this.textPermissions.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left)));
            this.textPermissions.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.textPermissions.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.Single;
            this.textPermissions.Font = new System.Drawing.Font("Tahoma", 8F, Config.FontStyleText);
            this.textPermissions.Location = new System.Drawing.Point(6, 7);
            this.textPermissions.MultiLine = true;
            this.textPermissions.Name = "textPermissions";
            this.textPermissions.ScrollEnable = false;
            this.textPermissions.Size = new System.Drawing.Size(493, 226);
            this.textPermissions.TabIndex = 11;
            this.textPermissions.TabStop = false;
            this.textPermissions.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.TopLeft;
            this.textPermissions.VisibleAllText = true;

            this.panelSysLang.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.panelSysLang.BorderColor = System.Drawing.SystemColors.GrayText;
            this.panelSysLang.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.Single;
            this.panelSysLang.Controls.Add(this.comboSysLang);
            this.panelSysLang.Controls.Add(this.labelSysLang);
            this.panelSysLang.Controls.Add(this.panelHelp);
            this.panelSysLang.Location = new System.Drawing.Point(2, 2);
            this.panelSysLang.Name = "panelSysLang";
            this.panelSysLang.Size = new System.Drawing.Size(506, 92);

            this.comboSysLang.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.comboSysLang.Font = new System.Drawing.Font(Config.FontNameForm, 12F, Config.FontStyleText);
            this.comboSysLang.Location = new System.Drawing.Point(170, 5);
            this.comboSysLang.Name = "comboSysLang";
            this.comboSysLang.Size = new System.Drawing.Size(330, 30);
            this.comboSysLang.TabIndex = 1;
            this.comboSysLang.SelectedIndexChanged += new System.EventHandler(this.comboSysLang_SelectedIndexChanged);
            this.labelSysLang.Font = new System.Drawing.Font(Config.FontNameForm, 12F, Config.FontStyleText);
            this.labelSysLang.Location = new System.Drawing.Point(2, 10);
            this.labelSysLang.Name = "labelSysLang";
            this.labelSysLang.Size = new System.Drawing.Size(192, 22);
            this.labelSysLang.Text = "System language:";
            this.btnCancel4.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnCancel4.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnCancel4.BorderRounded = true;
            this.btnCancel4.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
            this.btnCancel4.ButtonImage = null;
            this.btnCancel4.ButtonSecondImage = null;
            this.btnCancel4.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnCancel4.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnCancel4.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.btnCancel4.Location = new System.Drawing.Point(435, 280);
            this.btnCancel4.Name = "btnCancel4";
            this.btnCancel4.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.btnCancel4.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnCancel4.Size = new System.Drawing.Size(75, 52);
            this.btnCancel4.StayDown = false;
            this.btnCancel4.TabIndex = 6;
            this.btnCancel4.Text = "Cancel";
            this.btnCancel4.TransparentImage = false;
            this.btnCancel4.Click += new System.EventHandler(this.btnCancel_Click);

            this.panelCpage.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)
                | AnchorStyles.Right));
            this.panelCpage.BorderColor = System.Drawing.SystemColors.GrayText;
            this.panelCpage.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.Single;
            this.panelCpage.Controls.Add(this.comboCodepage);
            this.panelCpage.Controls.Add(this.labelCodepage);
            this.panelCpage.Controls.Add(this.comboKbLang);
            this.panelCpage.Controls.Add(this.labelKbLang);
            this.panelCpage.Controls.Add(this.comboKbUSBLang);
            this.panelCpage.Controls.Add(this.labelKbUSBLang);
            this.panelCpage.Location = new System.Drawing.Point(2, 93);
            this.panelCpage.Name = "panelCpage";
            this.panelCpage.Size = new System.Drawing.Size(430, 138);

            this.btnLang.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));

            this.btnLang.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnLang.BorderRounded = true;
            this.btnLang.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
            this.btnLang.ButtonImage = null;
            this.btnLang.ButtonSecondImage = null;
            this.btnLang.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnLang.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnLang.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.btnLang.Location = new System.Drawing.Point(435, 200);
            this.btnLang.Name = "btnLang";
            this.btnLang.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.btnLang.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnLang.Size = new System.Drawing.Size(75, 76);
            this.btnLang.StayDown = false;
            this.btnLang.TabIndex = 5;
            this.btnLang.Text = "OK";
            this.btnLang.TransparentImage = false;
            this.btnLang.Click += new System.EventHandler(this.btnLang_Click);
            this.comboKbLang.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.comboKbLang.Font = new System.Drawing.Font(Config.FontNameForm, 12F, Config.FontStyleText);
            this.comboKbLang.Location = new System.Drawing.Point(170, 50);
            this.comboKbLang.Name = "comboKbLang";
            this.comboKbLang.Size = new System.Drawing.Size(255, 30);
            this.comboKbLang.TabIndex = 2;
            this.comboKbLang.SelectedIndexChanged += new System.EventHandler(this.comboKbLang_SelectedIndexChanged);
            this.labelKbLang.Font = new System.Drawing.Font(Config.FontNameForm, 12F, Config.FontStyleText);
            this.labelKbLang.Location = new System.Drawing.Point(2, 55);
            this.labelKbLang.Name = "labelKbLang";
            this.labelKbLang.Size = new System.Drawing.Size(192, 20);
            this.labelKbLang.Text = "Keyboard :";

            this.comboCodepage.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.comboCodepage.Font = new System.Drawing.Font(Config.FontNameForm, 12F, Config.FontStyleText);
            this.comboCodepage.Location = new System.Drawing.Point(170, 5);
            this.comboCodepage.Name = "comboCodepage";
            this.comboCodepage.Size = new System.Drawing.Size(255, 30);
            this.comboCodepage.TabIndex = 3;
            this.comboCodepage.SelectedIndexChanged += new System.EventHandler(this.comboCodepage_SelectedIndexChanged);
            this.labelCodepage.Font = new System.Drawing.Font(Config.FontNameForm, 12F, Config.FontStyleText);
            this.labelCodepage.Location = new System.Drawing.Point(2, 10);
            this.labelCodepage.Name = "labelCodepage";
            this.labelCodepage.Size = new System.Drawing.Size(192, 22);
            this.labelCodepage.Text = "Codepage :";

            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(524, 394);
            this.ClientSizeMain = new System.Drawing.Size(520, 368);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "StyleForm";
            this.Text = "Settings";

            this.ClientPanel.ResumeLayout(false);
            this.SettingsTab.ResumeLayout(false);
            this.StylesPage.ResumeLayout(false);
            this.StylesTab.ResumeLayout(false);
            this.Brown.ResumeLayout(false);
            this.Blue.ResumeLayout(false);
            this.Gray.ResumeLayout(false);
            this.SimpleFlat.ResumeLayout(false);
            this.SimpleWhite.ResumeLayout(false);
            this.SettingsPage.ResumeLayout(false);
            this.panelKeyb.ResumeLayout(false);
            this.panelKeyb.PerformLayout();
            this.panelMouse.ResumeLayout(false);
            this.panelMouse.PerformLayout();
            this.panelMOP.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.DisplayPage.ResumeLayout(false);
            this.panelCal.ResumeLayout(false);
            this.panelScreen.ResumeLayout(false);
            this.panelXmlIcons.ResumeLayout(false);
            this.panelDirIcons.ResumeLayout(false);
            this.panelRes.ResumeLayout(false);
            this.LanguagePage.ResumeLayout(false);
            this.panelSysLang.ResumeLayout(false);
            this.panelHelp.ResumeLayout(false);
            this.panelCpage.ResumeLayout(false);
            this.DatePage.ResumeLayout(false);
            this.panelReg.ResumeLayout(false);
            this.panelDate.ResumeLayout(false);
            this.MemPage.ResumeLayout(false);
            this.panelMem.ResumeLayout(false);
            this.panelMem.PerformLayout();
            this.IPPage.ResumeLayout(false);
            this.IPPage.PerformLayout();
            this.panelMail.ResumeLayout(false);
            this.panelMail.PerformLayout();
            this.panelMailAuto.ResumeLayout(false);
            this.panelMailAuto.PerformLayout();
            this.panelNetwork.ResumeLayout(false);
            this.panelNetwork.PerformLayout();
            this.panelIP.ResumeLayout(false);
            this.panelIP.PerformLayout();
            this.SystemPage.ResumeLayout(false);
            this.panelBackup.ResumeLayout(false);
            this.panelBackup.PerformLayout();
            this.panelLastLogs.ResumeLayout(false);
            this.SecurityPage.ResumeLayout(false);
            this.panelSecurity.ResumeLayout(false);
            this.nPanel_TimMod.ResumeLayout(false);
            this.nPanel_ESMod.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
