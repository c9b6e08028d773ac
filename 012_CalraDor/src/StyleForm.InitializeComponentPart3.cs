/*
 * Sets layout, styling and event handlers for the Memory, IP and System tabs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TelmeDor;

namespace CalraDor
{
    public partial class StyleForm : TouchForm
    {
        /// <summary>
        /// Several hidden labels sit exactly over matching text boxes.
        /// </summary>
        private void InitializeComponentPart3()
        {
            // 
            // btnCancel3
            // 
            btnCancel3.Size = new System.Drawing.Size(75, 52);
            btnCancel3.StayDown = false;
            btnCancel3.TabIndex = 6;
            btnCancel3.Text = "Cancel";
            btnCancel3.TransparentImage = false;
            btnCancel3.Click += new System.EventHandler(btnCancel_Click);
            // 
            // btnDate
            // 
            btnDate.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            btnDate.BorderColor = System.Drawing.SystemColors.ControlLight;
            btnDate.BorderRounded = true;
            btnDate.BorderStyle = Btn.tBorderStyle.Double;
            btnDate.ButtonImage = null;
            btnDate.ButtonSecondImage = null;
            btnDate.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            btnDate.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            btnDate.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            btnDate.Location = new System.Drawing.Point(435, 200);
            btnDate.Name = "btnDate";
            btnDate.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            btnDate.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            btnDate.Size = new System.Drawing.Size(75, 76);
            btnDate.StayDown = false;
            btnDate.TabIndex = 5;
            btnDate.Text = "Ok";
            btnDate.TransparentImage = false;
            btnDate.Click += new System.EventHandler(btnDate_Click);
            // 
            // MemPage
            //  
            MemPage.Controls.Add(panelMem);
            MemPage.Location = new System.Drawing.Point(4, 32);
            MemPage.Name = "MemPage";
            MemPage.Size = new System.Drawing.Size(512, 332);
            MemPage.TabIndex = 5;
            MemPage.Text = "Memory";
            // 
            // panelMem
            // 
            panelMem.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panelMem.BorderColor = SystemColors.GrayText;
            panelMem.BorderStyle = VELRETORPanel.tBorderStyle.Single;
            panelMem.Controls.Add(buttonGC);
            panelMem.Controls.Add(labelMemExtra);
            panelMem.Controls.Add(labelMemSizePr);
            panelMem.Controls.Add(labelMemSizeSt);
            panelMem.Controls.Add(labelMemProg);
            panelMem.Controls.Add(labelMemStore);
            panelMem.Controls.Add(labelMemInfoS);
            panelMem.Controls.Add(trackMem);
            panelMem.Controls.Add(labelMemInfo);
            panelMem.Controls.Add(labelMem);
            panelMem.Location = new System.Drawing.Point(2, 2);
            panelMem.Name = "panelMem";
            panelMem.Size = new System.Drawing.Size(506, 330);
            // 
            // labelMemExtra
            //
            labelMemExtra.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom
                            | AnchorStyles.Left) | AnchorStyles.Right));
            labelMemExtra.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            labelMemExtra.Location = new System.Drawing.Point(6, 180);
            labelMemExtra.Name = "labelMemExtra";
            labelMemExtra.Size = new System.Drawing.Size(496, 148);
            labelMemExtra.Text = "Info:";
            // 
            // labelMemSizePr
            // 
            labelMemSizePr.BackColor = System.Drawing.Color.Blue;
            labelMemSizePr.Location = new System.Drawing.Point(303, 43);
            labelMemSizePr.Name = "labelMemSizePr";
            labelMemSizePr.Size = new System.Drawing.Size(187, 10);
            // 
            // labelMemSizeSt
            // 
            labelMemSizeSt.BackColor = System.Drawing.Color.Blue;
            labelMemSizeSt.Location = new System.Drawing.Point(20, 43);
            labelMemSizeSt.Name = "labelMemSizeSt";
            labelMemSizeSt.Size = new System.Drawing.Size(188, 10);
            // 
            // labelMemProg
            // 
            labelMemProg.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            labelMemProg.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            labelMemProg.Location = new System.Drawing.Point(375, 24);
            labelMemProg.Name = "labelMemProg";
            labelMemProg.Size = new System.Drawing.Size(117, 20);
            labelMemProg.Text = "Program:";
            labelMemProg.TextAlign = ContentAlignment.TopRight;
            // 
            // labelMemStore
            // 
            labelMemStore.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            labelMemStore.Location = new System.Drawing.Point(3, 24);
            labelMemStore.Name = "labelMemStore";
            labelMemStore.Size = new System.Drawing.Size(117, 20);
            labelMemStore.Text = "Storage:";
            // 
            // labelMemInfoS
            // 
            labelMemInfoS.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
            labelMemInfoS.BorderColor = SystemColors.ControlDarkDark;
            labelMemInfoS.BorderStyle = VELRETORLabel.tBorderStyle.None;
            labelMemInfoS.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            labelMemInfoS.Location = new System.Drawing.Point(288, 90);
            labelMemInfoS.MultiLine = true;
            labelMemInfoS.Name = "labelMemInfoS";
            labelMemInfoS.ScrollEnable = false;
            labelMemInfoS.Size = new System.Drawing.Size(202, 76);
            labelMemInfoS.TabIndex = 5;
            labelMemInfoS.Text = "Memory:";
            labelMemInfoS.TextAlign = VELRETORLabel.tTextAlign.TopRight;
            labelMemInfoS.VisibleAllText = true;
            // 
            // trackMem
            // 
            trackMem.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            trackMem.Location = new System.Drawing.Point(2, 44);
            trackMem.Maximum = 100;
            trackMem.Name = "trackMem";
            trackMem.Size = new System.Drawing.Size(500, 45);
            trackMem.TabIndex = 8;
            //
            // labelMemInfo
            // 
            labelMemInfo.BorderColor = SystemColors.ControlDarkDark;
            labelMemInfo.BorderStyle = VELRETORLabel.tBorderStyle.None;
            labelMemInfo.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            labelMemInfo.Location = new System.Drawing.Point(6, 90);
            labelMemInfo.MultiLine = true;
            labelMemInfo.Name = "labelMemInfo";
            labelMemInfo.ScrollEnable = false;
            labelMemInfo.Size = new System.Drawing.Size(272, 76);
            labelMemInfo.TabIndex = 9;
            labelMemInfo.Text = "Memory:";
            labelMemInfo.TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
            labelMemInfo.VisibleAllText = true;
            // 
            // labelMem
            // 
            labelMem.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12F, Config.FontStyleText);
            labelMem.Location = new System.Drawing.Point(2, 4);
            labelMem.Name = "labelMem";
            labelMem.Size = new System.Drawing.Size(501, 20);
            labelMem.Text = "Memory:";
            // 
            // buttonGC
            // 
            buttonGC.BorderColor = System.Drawing.SystemColors.ControlLight;
            buttonGC.BorderRounded = true;
            buttonGC.BorderStyle = Btn.tBorderStyle.Double;
            buttonGC.ButtonImage = null;
            buttonGC.ButtonSecondImage = null;
            buttonGC.Font = new System.Drawing.Font(Config.FontNameForm, 8F, Config.FontStyleText);
            buttonGC.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            buttonGC.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            buttonGC.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            buttonGC.Location = new System.Drawing.Point(6, 150);
            buttonGC.Name = "buttonGC";
            buttonGC.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            buttonGC.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            buttonGC.Size = new System.Drawing.Size(60, 20);
            buttonGC.StayDown = false;
            buttonGC.TabIndex = 11;
            buttonGC.Text = "GC:";
            buttonGC.TransparentImage = false;
            buttonGC.Click += new System.EventHandler(buttonGC_Click);
            //
            // IPPage
            //
            IPPage.Controls.Add(panelNetwork);
            IPPage.Controls.Add(panelMail);
            IPPage.Controls.Add(textPing);
            IPPage.Controls.Add(btnPing);
            IPPage.Controls.Add(webBrowser);
            IPPage.Controls.Add(labelIPAddress);
            IPPage.Controls.Add(btnGetIP);
            IPPage.Controls.Add(btnMail);
            IPPage.Controls.Add(btnNetwork);
            IPPage.Controls.Add(btnCancel2);
            IPPage.Controls.Add(btnIP);
            IPPage.Controls.Add(panelIP);
            IPPage.Location = new System.Drawing.Point(4, 32);
            IPPage.Name = "IPPage";
            IPPage.Size = new System.Drawing.Size(512, 332);
            IPPage.TabIndex = 6;
            IPPage.Text = "IP";
            // 
            // textPing
            // 
            textPing.AllEnabled = true;
            textPing.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            textPing.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText);
            textPing.Location = new System.Drawing.Point(280, 300);
            textPing.Name = "textPing";
            textPing.Size = new System.Drawing.Size(90, 23);
            textPing.TabIndex = 51;
            textPing.Text = "8.8.8.8";
            // 
            // btnPing
            // 
            btnPing.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            btnPing.BorderColor = System.Drawing.SystemColors.ControlLight;
            btnPing.BorderRounded = true;
            btnPing.BorderStyle = Btn.tBorderStyle.Double;
            btnPing.ButtonImage = null;
            btnPing.ButtonSecondImage = null;
            btnPing.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            btnPing.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            btnPing.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            btnPing.Location = new System.Drawing.Point(375, 300);
            btnPing.Name = "btnPing";
            btnPing.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            btnPing.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            btnPing.Size = new System.Drawing.Size(55, 24);
            btnPing.StayDown = false;
            btnPing.TabIndex = 50;
            btnPing.Text = "ping";
            btnPing.TransparentImage = false;
            btnPing.Click += new System.EventHandler(btnPing_Click);
            // 
            // webBrowser
            // 
            webBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            webBrowser.Location = new System.Drawing.Point(280, 110);
            webBrowser.Name = "webBrowser";
            webBrowser.Size = new System.Drawing.Size(150, 180);
            // 
            // labelIPAddress
            // 
            labelIPAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            labelIPAddress.Font = new System.Drawing.Font(Config.FontNameForm, 10F, Config.FontStyleText);
            labelIPAddress.Location = new System.Drawing.Point(280, 84);
            labelIPAddress.Name = "labelIPAddress";
            labelIPAddress.Size = new System.Drawing.Size(214, 23);
            labelIPAddress.Text = "IP: 0.0.0.0";
            // 
            // btnGetIP
            // 
            btnGetIP.BorderColor = System.Drawing.SystemColors.ControlLight;
            btnGetIP.BorderRounded = true;
            btnGetIP.BorderStyle = Btn.tBorderStyle.Double;
            btnGetIP.ButtonImage = null;
            btnGetIP.ButtonSecondImage = null;
            btnGetIP.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            btnGetIP.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            btnGetIP.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            btnGetIP.Location = new System.Drawing.Point(290, 18);
            btnGetIP.Name = "btnGetIP";
            btnGetIP.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            btnGetIP.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            btnGetIP.Size = new System.Drawing.Size(130, 50);
            btnGetIP.StayDown = false;
            btnGetIP.TabIndex = 10;
            btnGetIP.Text = "Get WAN IPv4";
            btnGetIP.TransparentImage = false;
            btnGetIP.Click += new System.EventHandler(btnGetIP_Click);
            // 
            // btnMail
            // 
            btnMail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            btnMail.BorderColor = System.Drawing.SystemColors.ControlLight;
            btnMail.BorderRounded = true;
            btnMail.BorderStyle = Btn.tBorderStyle.Double;
            btnMail.ButtonImage = null;
            btnMail.ButtonSecondImage = null;
            btnMail.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            btnMail.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            btnMail.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            btnMail.Location = new System.Drawing.Point(435, 18);
            btnMail.Name = "btnMail";
            btnMail.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            btnMail.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            btnMail.Size = new System.Drawing.Size(75, 52);
            btnMail.StayDown = false;
            btnMail.TabIndex = 12;
            btnMail.Text = "Mail";
            btnMail.TransparentImage = false;
            btnMail.Click += new System.EventHandler(btnMail_Click);
            // 
            // btnNetwork
            // 
            btnNetwork.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            btnNetwork.BorderColor = System.Drawing.SystemColors.ControlLight;
            btnNetwork.BorderRounded = true;
            btnNetwork.BorderStyle = Btn.tBorderStyle.Double;
            btnNetwork.ButtonImage = null;
            btnNetwork.ButtonSecondImage = null;
            btnNetwork.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            btnNetwork.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            btnNetwork.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            btnNetwork.Location = new System.Drawing.Point(435, 110);
            btnNetwork.Name = "btnNetwork";
            btnNetwork.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            btnNetwork.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            btnNetwork.Size = new System.Drawing.Size(75, 52);
            btnNetwork.StayDown = false;
            btnNetwork.TabIndex = 11;
            btnNetwork.Text = "Network sharing";
            btnNetwork.TransparentImage = false;
            btnNetwork.Click += new System.EventHandler(btnNetwork_Click);
            // 
            // btnCancel2
            // 
            btnCancel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            btnCancel2.BorderColor = System.Drawing.SystemColors.ControlLight;
            btnCancel2.BorderRounded = true;
            btnCancel2.BorderStyle = Btn.tBorderStyle.Double;
            btnCancel2.ButtonImage = null;
            btnCancel2.ButtonSecondImage = null;
            btnCancel2.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            btnCancel2.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            btnCancel2.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            btnCancel2.Location = new System.Drawing.Point(435, 280);
            btnCancel2.Name = "btnCancel2";
            btnCancel2.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            btnCancel2.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            btnCancel2.Size = new System.Drawing.Size(75, 52);
            btnCancel2.StayDown = false;
            btnCancel2.TabIndex = 8;
            btnCancel2.Text = "Cancel";
            btnCancel2.TransparentImage = false;
            btnCancel2.Click += new System.EventHandler(btnCancel_Click);
            // 
            // btnIP
            // 
            btnIP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            btnIP.BorderColor = System.Drawing.SystemColors.ControlLight;
            btnIP.BorderRounded = true;
            btnIP.BorderStyle = Btn.tBorderStyle.Double;
            btnIP.ButtonImage = null;
            btnIP.ButtonSecondImage = null;
            btnIP.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            btnIP.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            btnIP.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            btnIP.Location = new System.Drawing.Point(435, 200);
            btnIP.Name = "btnIP";
            btnIP.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            btnIP.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            btnIP.Size = new System.Drawing.Size(75, 76);
            btnIP.StayDown = false;
            btnIP.TabIndex = 7;
            btnIP.Text = "Ok";
            btnIP.TransparentImage = false;
            btnIP.Click += new System.EventHandler(btnIP_Click);
            // 
            // panelNetwork
            // 
            panelNetwork.BorderColor = System.Drawing.SystemColors.GrayText;
            panelNetwork.BorderStyle = VELRETORPanel.tBorderStyle.Single;
            panelNetwork.Controls.Add(labelNetworkSharing);
            panelNetwork.Controls.Add(BtnNetworkFixShare);
            panelNetwork.Location = new System.Drawing.Point(2, 2);
            panelNetwork.Name = "panelNetwork";
            panelNetwork.Size = new System.Drawing.Size(432, 332);
            panelNetwork.TabIndex = 55;
            panelNetwork.Visible = false;
            // 
            // labelNetworkSharing
            // 
            labelNetworkSharing.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F);
            labelNetworkSharing.Location = new System.Drawing.Point(2, 25);
            labelNetworkSharing.Name = "labelNetworkSharing";
            labelNetworkSharing.Size = new System.Drawing.Size(320, 300);
            labelNetworkSharing.TabIndex = 31;
            labelNetworkSharing.Text = "";
            // 
            // BtnNetworkFixShare
            // 
            BtnNetworkFixShare.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            BtnNetworkFixShare.BackColor = System.Drawing.SystemColors.ControlLight;
            BtnNetworkFixShare.BorderColor = System.Drawing.SystemColors.ControlLight;
            BtnNetworkFixShare.BorderRounded = true;
            BtnNetworkFixShare.BorderStyle = Btn.tBorderStyle.Double;
            BtnNetworkFixShare.ButtonImage = null;
            BtnNetworkFixShare.ButtonImageFit = true;
            BtnNetworkFixShare.ButtonSecondImage = null;
            BtnNetworkFixShare.ForeColor = System.Drawing.SystemColors.WindowText;
            BtnNetworkFixShare.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            BtnNetworkFixShare.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            BtnNetworkFixShare.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            BtnNetworkFixShare.Location = new System.Drawing.Point(335, 109);
            BtnNetworkFixShare.Name = "BtnNetworkFixShare";
            BtnNetworkFixShare.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            BtnNetworkFixShare.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            BtnNetworkFixShare.Size = new System.Drawing.Size(75, 52);
            BtnNetworkFixShare.StayDown = false;
            BtnNetworkFixShare.TabIndex = 12;
            BtnNetworkFixShare.Visible = false;
            BtnNetworkFixShare.Text = "Fix Network share";
            BtnNetworkFixShare.TransparentImage = false;
            BtnNetworkFixShare.Click += new System.EventHandler(this.BtnNetworkFixShare_Click);
            // 
            // panelMail
            // 
            panelMail.BorderColor = System.Drawing.SystemColors.GrayText;
            panelMail.BorderStyle = VELRETORPanel.tBorderStyle.Single;
            panelMail.Controls.Add(panelMailAuto);
            panelMail.Controls.Add(labelMail);
            panelMail.Controls.Add(labelMailSmtp);
            panelMail.Controls.Add(textBoxMailSmtp);
            panelMail.Controls.Add(labelMailSmtpPort);
            panelMail.Controls.Add(textBoxMailSmtpPort);
            panelMail.Controls.Add(checkBoxMailSsl);
            panelMail.Controls.Add(checkBoxMailAuthor);
            panelMail.Controls.Add(labelMailSendFrom);
            panelMail.Controls.Add(textBoxMailSendFrom);
            panelMail.Controls.Add(labelMailUserName);
            panelMail.Controls.Add(labelMailTUserName);
            panelMail.Controls.Add(textBoxMailUserName);
            panelMail.Controls.Add(labelMailPassword);
            panelMail.Controls.Add(labelMailTPassword);
            panelMail.Controls.Add(textBoxMailPassword);
            panelMail.Controls.Add(labelMailSendTo);
            panelMail.Controls.Add(labelMailTSendTo);
            panelMail.Controls.Add(textBoxMailSendTo);
            panelMail.Controls.Add(labelMailSendCc);
            panelMail.Controls.Add(textBoxMailSendCc);
            panelMail.Location = new System.Drawing.Point(2, 2);
            panelMail.Name = "panelMail";
            panelMail.Size = new System.Drawing.Size(432, 332);
            panelMail.Visible = false;
            // 
            // labelMail
            // 
            labelMail.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12F, TelmeDor.Config.FontStyleText);
            labelMail.Location = new System.Drawing.Point(2, 6);
            labelMail.Name = "labelMail";
            labelMail.Size = new System.Drawing.Size(264, 20);
            labelMail.Text = "Mail:";
            // 
            // labelMailSmtp
            // 
            labelMailSmtp.Font = new System.Drawing.Font("Arial", 10F, Config.FontStyleText);
            labelMailSmtp.Location = new System.Drawing.Point(2, 30);
            labelMailSmtp.Name = "labelMailSmtp";
            labelMailSmtp.Size = new System.Drawing.Size(140, 20);
            labelMailSmtp.Text = "Smtp name:";
            // 
            // textBoxMailSmtp
            // 
            textBoxMailSmtp.AllEnabled = true;
            textBoxMailSmtp.Font = new System.Drawing.Font("Arial", 10F, Config.FontStyleText);
            textBoxMailSmtp.Location = new System.Drawing.Point(142, 30);
            textBoxMailSmtp.Name = "textBoxMailSmtp";
            textBoxMailSmtp.Size = new System.Drawing.Size(110, 23);
            textBoxMailSmtp.TabIndex = 21;
            textBoxMailSmtp.TextChanged += new System.EventHandler(textBoxMailSmtp_TextChanged);
            textBoxMailSmtp.Validated += new System.EventHandler(textBoxMailSmtp_Validated);
            // 
            // labelMailSmtpPort
            // 
            labelMailSmtpPort.Font = new System.Drawing.Font("Arial", 10F, Config.FontStyleText);
            labelMailSmtpPort.Location = new System.Drawing.Point(2, 60);
            labelMailSmtpPort.Name = "labelMailSmtpPort";
            labelMailSmtpPort.Size = new System.Drawing.Size(140, 20);
            labelMailSmtpPort.Text = "Smtp port:";
            // 
            // textBoxMailSmtpPort
            // 
            textBoxMailSmtpPort.AllEnabled = false;
            textBoxMailSmtpPort.Font = new System.Drawing.Font("Arial", 10F, Config.FontStyleText);
            textBoxMailSmtpPort.Location = new System.Drawing.Point(142, 60);
            textBoxMailSmtpPort.Name = "textBoxMailSmtpPort";
            textBoxMailSmtpPort.Size = new System.Drawing.Size(110, 23);
            textBoxMailSmtpPort.TabIndex = 22;
            textBoxMailSmtpPort.TextChanged += new System.EventHandler(textBoxMailSmtp_TextChanged);
            textBoxMailSmtpPort.Validated += new System.EventHandler(textBoxMailSmtp_Validated);
            // 
            // checkBoxMailSsl
            // 
            checkBoxMailSsl.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            checkBoxMailSsl.Location = new System.Drawing.Point(280, 46);
            checkBoxMailSsl.Name = "checkBoxMailSsl";
            checkBoxMailSsl.Size = new System.Drawing.Size(151, 21);
            checkBoxMailSsl.TabIndex = 23;
            checkBoxMailSsl.Text = "SSL enabled";
            checkBoxMailSsl.CheckStateChanged += new System.EventHandler(checkBoxMailSsl_CheckStateChanged);
            //
            // checkBoxMailAuthor
            //
            checkBoxMailAuthor.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            checkBoxMailAuthor.Location = new System.Drawing.Point(142, 90);
            checkBoxMailAuthor.Name = "checkBoxMailAuthor";
            checkBoxMailAuthor.Size = new System.Drawing.Size(126, 21);
            checkBoxMailAuthor.TabIndex = 29;
            checkBoxMailAuthor.Text = "Authorization";
            checkBoxMailAuthor.CheckStateChanged += new System.EventHandler(checkBoxMailAuthor_CheckStateChanged);
            // 
            // labelMailSendFrom
            // 
            labelMailSendFrom.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            labelMailSendFrom.Location = new System.Drawing.Point(2, 115);
            labelMailSendFrom.Name = "labelMailSendFrom";
            labelMailSendFrom.Size = new System.Drawing.Size(140, 20);
            labelMailSendFrom.Text = "Send from:";
            // 
            // textBoxMailSendFrom
            // 
            textBoxMailSendFrom.AllEnabled = true;
            textBoxMailSendFrom.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            textBoxMailSendFrom.Location = new System.Drawing.Point(142, 115);
            textBoxMailSendFrom.Name = "textBoxMailSendFrom";
            textBoxMailSendFrom.Size = new System.Drawing.Size(110, 23);
            textBoxMailSendFrom.TabIndex = 24;
            textBoxMailSendFrom.TextChanged += new System.EventHandler(textBoxMailSmtp_TextChanged);
            textBoxMailSendFrom.Validated += new System.EventHandler(textBoxMailSmtp_Validated);
            // 
            // labelMailUserName
            // 
            labelMailUserName.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            labelMailUserName.Location = new System.Drawing.Point(2, 145);
            labelMailUserName.Name = "labelMailUserName";
            labelMailUserName.Size = new System.Drawing.Size(140, 20);
            labelMailUserName.Text = "User Name:";
            // 
            // textBoxMailUserName
            // 
            textBoxMailUserName.AllEnabled = true;
            textBoxMailUserName.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            textBoxMailUserName.Location = new System.Drawing.Point(142, 145);
            textBoxMailUserName.Name = "textBoxMailUserName";
            textBoxMailUserName.Size = new System.Drawing.Size(110, 23);
            textBoxMailUserName.TabIndex = 25;
            textBoxMailUserName.TextChanged += new System.EventHandler(textBoxMailSmtp_TextChanged);
            textBoxMailUserName.Validated += new System.EventHandler(textBoxMailSmtp_Validated);
            // 
            // labelMailTUserName
            // 
            labelMailTUserName.BorderStyle = VELRETORLabel.tBorderStyle.Single;
            labelMailTUserName.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            labelMailTUserName.Location = new System.Drawing.Point(142, 145);
            labelMailTUserName.Name = "labelMailTUserName";
            labelMailTUserName.Size = new System.Drawing.Size(110, 23);
            labelMailTUserName.Text = "";
            labelMailTUserName.Visible = false;
            // 
            // labelMailPassword
            // 
            labelMailPassword.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            labelMailPassword.Location = new System.Drawing.Point(2, 175);
            labelMailPassword.Name = "labelMailPassword";
            labelMailPassword.Size = new System.Drawing.Size(140, 20);
            labelMailPassword.Text = "Password:";
            // 
            // textBoxMailPassword
            // 
            textBoxMailPassword.AllEnabled = true;
            textBoxMailPassword.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            textBoxMailPassword.Location = new System.Drawing.Point(142, 175);
            textBoxMailPassword.Name = "textBoxMailPassword";
            textBoxMailPassword.Size = new System.Drawing.Size(110, 23);
            textBoxMailPassword.TabIndex = 26;
            textBoxMailPassword.PasswordChar = '*';
            textBoxMailPassword.TextChanged += new System.EventHandler(textBoxMailSmtp_TextChanged);
            textBoxMailPassword.Validated += new System.EventHandler(textBoxMailSmtp_Validated);
            // 
            // labelMailTPassword
            // 
            labelMailTPassword.BorderStyle = VELRETORLabel.tBorderStyle.Single;
            labelMailTPassword.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            labelMailTPassword.Location = new System.Drawing.Point(142, 175);
            labelMailTPassword.Name = "labelMailTPassword";
            labelMailTPassword.Size = new System.Drawing.Size(110, 23);
            labelMailTPassword.Text = "";
            labelMailTPassword.Visible = false;
            // 
            // labelMailSendTo
            // 
            labelMailSendTo.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            labelMailSendTo.Location = new System.Drawing.Point(280, 95);
            labelMailSendTo.Name = "labelMailSendTo";
            labelMailSendTo.Size = new System.Drawing.Size(140, 20);
            labelMailSendTo.Text = "Send To:";
            // 
            // textBoxMailSendTo
            // 
            textBoxMailSendTo.AllEnabled = true;
            textBoxMailSendTo.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            textBoxMailSendTo.ReadOnly = false;
            textBoxMailSendTo.Location = new System.Drawing.Point(310, 115);
            textBoxMailSendTo.Name = "textBoxMailSendTo";
            textBoxMailSendTo.Size = new System.Drawing.Size(110, 23);
            textBoxMailSendTo.TabIndex = 27;
            textBoxMailSendTo.TextChanged += new System.EventHandler(textBoxMailSmtp_TextChanged);
            textBoxMailSendTo.Validated += new System.EventHandler(textBoxMailSmtp_Validated);
            // 
            // labelMailTSendTo
            // 
            labelMailTSendTo.BorderStyle = VELRETORLabel.tBorderStyle.Single;
            labelMailTSendTo.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            labelMailTSendTo.Location = new System.Drawing.Point(310, 115);
            labelMailTSendTo.Name = "labelMailTSendTo";
            labelMailTSendTo.Size = new System.Drawing.Size(110, 23);
            labelMailTSendTo.Text = "";
            labelMailTSendTo.Visible = false;
            labelMailTSendTo.TextAlign = VELRETORLabel.tTextAlign.MiddleRight;
            //
            // labelMailSendCc
            //
            labelMailSendCc.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            labelMailSendCc.Location = new System.Drawing.Point(280, 155);
            labelMailSendCc.Name = "labelMailSendCc";
            labelMailSendCc.Size = new System.Drawing.Size(140, 20);
            labelMailSendCc.Text = "Send Cc:";
            // 
            // textBoxMailSendCc
            // 
            textBoxMailSendCc.AllEnabled = true;
            textBoxMailSendCc.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            textBoxMailSendCc.ReadOnly = false;
            textBoxMailSendCc.Location = new System.Drawing.Point(310, 175);
            textBoxMailSendCc.Name = "textBoxMailSendCc";
            textBoxMailSendCc.Size = new System.Drawing.Size(110, 23);
            textBoxMailSendCc.TabIndex = 28;
            textBoxMailSendCc.TextChanged += new System.EventHandler(textBoxMailSmtp_TextChanged);
            textBoxMailSendCc.Validated += new System.EventHandler(textBoxMailSmtp_Validated);
            // 
            // panelMailAuto
            // 
            panelMailAuto.BorderColor = System.Drawing.SystemColors.GrayText;
            panelMailAuto.BorderStyle = VELRETORPanel.tBorderStyle.Single;
            panelMailAuto.Controls.Add(checkBoxMailSend);
            panelMailAuto.Controls.Add(labelMailSendToAuto);
            panelMailAuto.Controls.Add(textBoxMailSendToAuto);
            panelMailAuto.Controls.Add(labelMailEvent);
            panelMailAuto.Controls.Add(checkBoxMailAutoErr);
            panelMailAuto.Controls.Add(checkBoxMailAutoFin);
            panelMailAuto.Controls.Add(checkBoxMailAutoFinNr);
            panelMailAuto.Controls.Add(numMailAutoFinNr);
            panelMailAuto.Location = new System.Drawing.Point(0, 210);
            panelMailAuto.Visible = true;
            panelMailAuto.Name = "panelMailAuto";
            panelMailAuto.Size = new System.Drawing.Size(432, 122);
            // 
            // checkBoxMailSend
            //
            checkBoxMailSend.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            checkBoxMailSend.Location = new System.Drawing.Point(10, 2);
            checkBoxMailSend.Name = "checkBoxMailSend";
            checkBoxMailSend.Size = new System.Drawing.Size(200, 21);
            checkBoxMailSend.TabIndex = 29;
            checkBoxMailSend.Text = "Send automatically";
            checkBoxMailSend.CheckStateChanged += new System.EventHandler(checkBoxMailSend_CheckStateChanged);
            //
            // labelMailSendToAuto
            // 
            labelMailSendToAuto.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            labelMailSendToAuto.Location = new System.Drawing.Point(2, 22);
            labelMailSendToAuto.Name = "labelMailSendToAuto";
            labelMailSendToAuto.Size = new System.Drawing.Size(140, 20);
            labelMailSendToAuto.Text = "Send To:";
            // 
            // textBoxMailSendToAuto
            // 
            textBoxMailSendToAuto.AllEnabled = true;
            textBoxMailSendToAuto.Enabled = false;
            textBoxMailSendToAuto.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            textBoxMailSendToAuto.Location = new System.Drawing.Point(142, 23);
            textBoxMailSendToAuto.Name = "textBoxMailSendToAuto";
            textBoxMailSendToAuto.Size = new System.Drawing.Size(110, 23);
            textBoxMailSendToAuto.TabIndex = 30;
            textBoxMailSendToAuto.TextChanged += new System.EventHandler(textBoxMailSmtp_TextChanged);
            textBoxMailSendToAuto.Validated += new System.EventHandler(textBoxMailSmtp_Validated);
            // 
            // labelMailEvent
            // 
            labelMailEvent.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            labelMailEvent.Location = new System.Drawing.Point(10, 70);
            labelMailEvent.Name = "labelMailEvent";
            labelMailEvent.Size = new System.Drawing.Size(132, 20);
            labelMailEvent.Text = "Trigger Event:";
            // 
            // checkBoxMailAutoErr
            // 
            checkBoxMailAutoErr.Enabled = false;
            checkBoxMailAutoErr.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            checkBoxMailAutoErr.Location = new System.Drawing.Point(142, 55);
            checkBoxMailAutoErr.Name = "checkBoxMailAutoErr";
            checkBoxMailAutoErr.Size = new System.Drawing.Size(132, 22);
            checkBoxMailAutoErr.TabIndex = 31;
            checkBoxMailAutoErr.Text = "EMG";
            checkBoxMailAutoErr.CheckStateChanged += new System.EventHandler(checkBoxMailAutoErr_CheckStateChanged);
            // 
            // checkBoxMailAutoFin
            // 
            checkBoxMailAutoFin.Enabled = false;
            checkBoxMailAutoFin.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            checkBoxMailAutoFin.Location = new System.Drawing.Point(310, 55);
            checkBoxMailAutoFin.Name = "checkBoxMailAutoFin";
            checkBoxMailAutoFin.Size = new System.Drawing.Size(110, 22);
            checkBoxMailAutoFin.TabIndex = 32;
            checkBoxMailAutoFin.Text = "Prog. finish";
            checkBoxMailAutoFin.CheckStateChanged += new System.EventHandler(checkBoxMailAutoErr_CheckStateChanged);
            // 
            // checkBoxMailAutoFinNr
            // 
            checkBoxMailAutoFinNr.Enabled = false;
            checkBoxMailAutoFinNr.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            checkBoxMailAutoFinNr.Location = new System.Drawing.Point(142, 88);
            checkBoxMailAutoFinNr.Name = "checkBoxMailAutoFinNr";
            checkBoxMailAutoFinNr.Size = new System.Drawing.Size(158, 22);
            checkBoxMailAutoFinNr.TabIndex = 33;
            checkBoxMailAutoFinNr.Text = "Part count:";
            checkBoxMailAutoFinNr.CheckStateChanged += new System.EventHandler(checkBoxMailAutoErr_CheckStateChanged);
            // 
            // numMailAutoFinNr
            // 
            numMailAutoFinNr.Enabled = false;
            numMailAutoFinNr.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            numMailAutoFinNr.Location = new System.Drawing.Point(310, 86);
            numMailAutoFinNr.Minimum = 0;
            numMailAutoFinNr.Maximum = int.MaxValue; 
            numMailAutoFinNr.Name = "numMailAutoFinNr";
            numMailAutoFinNr.Size = new System.Drawing.Size(110, 20);
            numMailAutoFinNr.TabIndex = 34;
            numMailAutoFinNr.ValueChanged += new System.EventHandler(numMailAutoFinNr_ValueChanged);
            numMailAutoFinNr.Validated += new System.EventHandler(numMailAutoFinNr_Validated);
            // 
            // panelIP
            // 
            panelIP.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            panelIP.BorderColor = SystemColors.GrayText;
            panelIP.BorderStyle = VELRETORPanel.tBorderStyle.Single;
            panelIP.Controls.Add(labelCName);
            panelIP.Controls.Add(labelAdapter);
            panelIP.Controls.Add(comboAdapter);
            panelIP.Controls.Add(checkDHCP);
            panelIP.Controls.Add(labelSWins);
            panelIP.Controls.Add(labelPWins);
            panelIP.Controls.Add(textBoxPWins);
            panelIP.Controls.Add(textBoxSWins);
            panelIP.Controls.Add(labelSDns);
            panelIP.Controls.Add(textBoxSDns);
            panelIP.Controls.Add(labelPDns);
            panelIP.Controls.Add(textBoxPDns);
            panelIP.Controls.Add(labelStaticGate);
            panelIP.Controls.Add(labelStaticMask);
            panelIP.Controls.Add(labelStaticIP);
            panelIP.Controls.Add(labelGateway);
            panelIP.Controls.Add(textBoxGateway);
            panelIP.Controls.Add(labelIP);
            panelIP.Controls.Add(textBoxIP);
            panelIP.Controls.Add(textBoxSubnet);
            panelIP.Controls.Add(labelSubnet);
            panelIP.Controls.Add(labelNetStatus);
            panelIP.Controls.Add(imageNetStatus);
            panelIP.Controls.Add(labelMAC);
            panelIP.Controls.Add(labelMACvalue);
            panelIP.Location = new System.Drawing.Point(2, 2);
            panelIP.Name = "panelIP";
            panelIP.Size = new System.Drawing.Size(270, 330);
            // 
            // labelCName
            // 
            labelCName.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12F, Config.FontStyleText);
            labelCName.Location = new System.Drawing.Point(2, 6);
            labelCName.Name = "labelCName";
            labelCName.Size = new System.Drawing.Size(264, 20);
            labelCName.Text = "Host Name:";
            // 
            // labelAdapter
            // 
            labelAdapter.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            labelAdapter.Location = new System.Drawing.Point(2, 35);
            labelAdapter.Name = "labelAdapter";
            labelAdapter.Size = new System.Drawing.Size(72, 20);
            labelAdapter.Text = "Adapter:";
            // 
            // comboAdapter
            // 
            comboAdapter.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12F, Config.FontStyleText);
            comboAdapter.Location = new System.Drawing.Point(72, 28);
            comboAdapter.Name = "comboAdapter";
            comboAdapter.Size = new System.Drawing.Size(190, 22);
            comboAdapter.Items.Add("");
            comboAdapter.SelectedIndex = 0;
            comboAdapter.SelectedIndexChanged += new System.EventHandler(comboAdapter_SelectedIndexChanged);
            // 
            // labelNetStatus
            // 
            labelNetStatus.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            labelNetStatus.Location = new System.Drawing.Point(2, 66);
            labelNetStatus.Name = "labelNetStatus";
            labelNetStatus.Size = new System.Drawing.Size(140, 20);
            labelNetStatus.Text = "Status:";
            // 
            // imageNetStatus
            // 
            imageNetStatus.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            imageNetStatus.Location = new System.Drawing.Point(142, 66);
            imageNetStatus.ImageFirstPart = true;
            imageNetStatus.ImageFromTwoBitmap = true;
            imageNetStatus.TextAlignVert = TelmeDor.TextAlignH.Left;
            imageNetStatus.Name = "imageNetStatus";
            imageNetStatus.Size = new System.Drawing.Size(127, 18);
            imageNetStatus.Text = "";
            imageNetStatus.MouseDown += new System.Windows.Forms.MouseEventHandler(imageNetStatus_MouseDown);
            imageNetStatus.MouseUp += new System.Windows.Forms.MouseEventHandler(imageNetStatus_MouseUp);
            // 
            // labelMAC
            // 
            labelMAC.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            labelMAC.Location = new System.Drawing.Point(2, 86);
            labelMAC.Name = "labelMAC";
            labelMAC.Size = new System.Drawing.Size(140, 20);
            labelMAC.Text = "MAC address:";
            // 
            // labelMACvalue
            // 
            labelMACvalue.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            labelMACvalue.Location = new System.Drawing.Point(142, 86);
            labelMACvalue.Name = "labelMACvalue";
            labelMACvalue.Size = new System.Drawing.Size(127, 20);
            labelMACvalue.Text = "---";
            // 
            // labelIP
            // 
            labelIP.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            labelIP.Location = new System.Drawing.Point(2, 108);
            labelIP.Name = "labelIP";
            labelIP.Size = new System.Drawing.Size(133, 20);
            labelIP.Text = "IP Address:";
            // 
            // textBoxIP
            // 
            textBoxIP.AllEnabled = true;
            textBoxIP.Location = new System.Drawing.Point(142, 106);
            textBoxIP.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            textBoxIP.Name = "textBoxIP";
            textBoxIP.Size = new System.Drawing.Size(100, 23);
            textBoxIP.TabIndex = 11;
            textBoxIP.TextChanged += new System.EventHandler(textBoxGateway_TextChanged);
            textBoxIP.Validated += new System.EventHandler(textBoxIP_Validated);
            // 
            // labelStaticIP
            // 
            labelStaticIP.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            labelStaticIP.Location = new System.Drawing.Point(142, 106);
            labelStaticIP.Name = "labelStaticIP";
            labelStaticIP.Size = new System.Drawing.Size(120, 23);
            labelStaticIP.Text = "0.0.0.0";
            labelStaticIP.Visible = false;
            // 
            // labelSubnet
            // 
            labelSubnet.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            labelSubnet.Location = new System.Drawing.Point(2, 136);
            labelSubnet.Name = "labelSubnet";
            labelSubnet.Size = new System.Drawing.Size(133, 20);
            labelSubnet.Text = "Subnet Mask:";
            // 
            // textBoxSubnet
            // 
            textBoxSubnet.AllEnabled = true;
            textBoxSubnet.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            textBoxSubnet.Location = new System.Drawing.Point(142, 134);
            textBoxSubnet.Name = "textBoxSubnet";
            textBoxSubnet.Size = new System.Drawing.Size(100, 23);
            textBoxSubnet.TabIndex = 13;
            textBoxSubnet.TextChanged += new System.EventHandler(textBoxGateway_TextChanged);
            textBoxSubnet.Validated += new System.EventHandler(textBoxSubnet_Validated);
            // 
            // labelStaticMask
            // 
            labelStaticMask.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            labelStaticMask.Location = new System.Drawing.Point(142, 136);
            labelStaticMask.Name = "labelStaticMask";
            labelStaticMask.Size = new System.Drawing.Size(120, 23);
            labelStaticMask.Text = "0.0.0.0";
            labelStaticMask.Visible = false;
            // 
            // labelGateway
            // 
            labelGateway.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            labelGateway.Location = new System.Drawing.Point(2, 164);
            labelGateway.Name = "labelGateway";
            labelGateway.Size = new System.Drawing.Size(133, 20);
            labelGateway.Text = "Default Gateway:";
            // 
            // textBoxGateway
            // 
            textBoxGateway.AllEnabled = true;
            textBoxGateway.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            textBoxGateway.Location = new System.Drawing.Point(142, 162);
            textBoxGateway.Name = "textBoxGateway";
            textBoxGateway.Size = new System.Drawing.Size(100, 23);
            textBoxGateway.TabIndex = 16;
            textBoxGateway.TextChanged += new System.EventHandler(textBoxGateway_TextChanged);
            textBoxGateway.Validated += new System.EventHandler(textBoxGateway_Validated);
            // 
            // labelStaticGate
            // 
            labelStaticGate.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            labelStaticGate.Location = new System.Drawing.Point(142, 164);
            labelStaticGate.Name = "labelStaticGate";
            labelStaticGate.Size = new System.Drawing.Size(120, 23);
            labelStaticGate.Text = "0.0.0.0";
            labelStaticGate.Visible = false;
            // 
            // checkDHCP
            // 
            checkDHCP.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            checkDHCP.Location = new System.Drawing.Point(142, 188);
            checkDHCP.Name = "checkDHCP";
            checkDHCP.Size = new System.Drawing.Size(100, 21);
            checkDHCP.TabIndex = 36;
            checkDHCP.Text = "DHCP"; 
            checkDHCP.CheckStateChanged += new System.EventHandler(checkDHCP_CheckStateChanged);
            // 
            // labelPDns
            // 
            labelPDns.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            labelPDns.Location = new System.Drawing.Point(2, 212);
            labelPDns.Name = "labelPDns";
            labelPDns.Size = new System.Drawing.Size(133, 20);
            labelPDns.Text = "Primary DNS:";
            // 
            // textBoxPDns
            // 
            textBoxPDns.AllEnabled = true;
            textBoxPDns.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            textBoxPDns.Location = new System.Drawing.Point(142, 210);
            textBoxPDns.Name = "textBoxPDns";
            textBoxPDns.Size = new System.Drawing.Size(100, 23);
            textBoxPDns.TabIndex = 21;
            textBoxPDns.TextChanged += new System.EventHandler(textBoxGateway_TextChanged);
            textBoxPDns.Validated += new System.EventHandler(textBoxPDns_Validated);
            // 
            // labelSDns
            // 
            labelSDns.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            labelSDns.Location = new System.Drawing.Point(2, 242);
            labelSDns.Name = "labelSDns";
            labelSDns.Size = new System.Drawing.Size(133, 20);
            labelSDns.Text = "Secondary DNS:";
            // 
            // textBoxSDns
            // 
            textBoxSDns.AllEnabled = true;
            textBoxSDns.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            textBoxSDns.Location = new System.Drawing.Point(142, 240);
            textBoxSDns.Name = "textBoxSDns";
            textBoxSDns.Size = new System.Drawing.Size(100, 23);
            textBoxSDns.TabIndex = 24;
            textBoxSDns.TextChanged += new System.EventHandler(textBoxGateway_TextChanged);
            textBoxSDns.Validated += new System.EventHandler(textBoxSDns_Validated);
            // 
            // labelPWins
            // 
            labelPWins.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            labelPWins.Location = new System.Drawing.Point(2, 272);
            labelPWins.Name = "labelPWins";
            labelPWins.Size = new System.Drawing.Size(133, 20);
            labelPWins.Text = "Primary WINS:";
            // 
            // textBoxPWins
            // 
            textBoxPWins.AllEnabled = true;
            textBoxPWins.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            textBoxPWins.Location = new System.Drawing.Point(142, 270);
            textBoxPWins.Name = "textBoxPWins";
            textBoxPWins.Size = new System.Drawing.Size(100, 23);
            textBoxPWins.TabIndex = 27;
            textBoxPWins.TextChanged += new System.EventHandler(textBoxGateway_TextChanged);
            textBoxPWins.Validated += new System.EventHandler(textBoxPWins_Validated);
            // 
            // labelSWins
            // 
            labelSWins.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            labelSWins.Location = new System.Drawing.Point(2, 302);
            labelSWins.Name = "labelSWins";
            labelSWins.Size = new System.Drawing.Size(133, 20);
            labelSWins.Text = "Secondary WINS:";
            // 
            // textBoxSWins
            // 
            textBoxSWins.AllEnabled = true;
            textBoxSWins.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10F, Config.FontStyleText);
            textBoxSWins.Location = new System.Drawing.Point(142, 300);
            textBoxSWins.Name = "textBoxSWins";
            textBoxSWins.Size = new System.Drawing.Size(100, 23);
            textBoxSWins.TabIndex = 30;
            textBoxSWins.TextChanged += new System.EventHandler(textBoxGateway_TextChanged);
            textBoxSWins.Validated += new System.EventHandler(textBoxSWins_Validated);
            // 
            // SystemPage
            // 
            SystemPage.Controls.Add(btnLoadBackup);
            SystemPage.Controls.Add(btnCreatePosLog);
            SystemPage.Controls.Add(panelBackup);
            SystemPage.Location = new System.Drawing.Point(4, 32);
            SystemPage.Name = "SystemPage";
            SystemPage.Size = new System.Drawing.Size(512, 332);
            SystemPage.TabIndex = 7;
            SystemPage.Text = "System";

            //
            // btnLoadBackup
            //
            btnLoadBackup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            btnLoadBackup.BorderColor = System.Drawing.SystemColors.ControlLight;
            btnLoadBackup.BorderRounded = true;
            btnLoadBackup.BorderStyle = Btn.tBorderStyle.Double;
            btnLoadBackup.ButtonImage = null;
            btnLoadBackup.ButtonSecondImage = null;
            btnLoadBackup.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            btnLoadBackup.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            btnLoadBackup.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            btnLoadBackup.Location = new System.Drawing.Point(435, 200);
            btnLoadBackup.Name = "btnLoadBackup";
            btnLoadBackup.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            btnLoadBackup.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            btnLoadBackup.Size = new System.Drawing.Size(74, 120);
            btnLoadBackup.StayDown = false;
            btnLoadBackup.TabIndex = 68;
            btnLoadBackup.Text = "Load\r\nbackup";
            btnLoadBackup.TransparentImage = false;
            btnLoadBackup.Click += new System.EventHandler(btnLoadBackup_Click);
            // 
            // btnCreatePosLog
            // 
            btnCreatePosLog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            btnCreatePosLog.BorderColor = System.Drawing.SystemColors.ControlLight;
            btnCreatePosLog.BorderRounded = true;
            btnCreatePosLog.BorderStyle = Btn.tBorderStyle.Double;
            btnCreatePosLog.ButtonImage = null;
            btnCreatePosLog.ButtonSecondImage = null;
            btnCreatePosLog.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            btnCreatePosLog.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
        }
    }
}
