#pragma warning disable 1591

namespace JALDERIO.ECAT
{
    partial class TimeoutView
    {
        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private TelmeDor.VELRETORLabel velretorLabel_ESMTimeouts;
        private TelmeDor.VELRETORPanel velretorPanel_ESMTimeouts;
        private TelmeDor.VELRETORLabel velretorLabel_MailBoxTimeouts;
        private TelmeDor.VELRETORLabel velretorLabel_Watchdog;
        private TelmeDor.VELRETORPanel velretorPanel_MailBoxTimeouts;
        private TelmeDor.VELRETORPanel velretorPanel_Watchdog;
        private TelmeDor.NumericTextBox numTextB_MBoxRes;
        private TelmeDor.NumericTextBox numTextB_MBoxReq;
        private TelmeDor.VELRETORLabel velretorLabel_BackToSafeOp;
        private TelmeDor.VELRETORLabel velretorLabel_BackToInit;
        private TelmeDor.NumericTextBox numTextB_BackToSafeOp;
        private TelmeDor.NumericTextBox numTextB_BackToInit;
        private TelmeDor.VELRETORLabel velretorLabel_SafeOp;
        private TelmeDor.VELRETORLabel velretorLabel_PreOp;
        private TelmeDor.NumericTextBox numTextB_SafeOp;
        private TelmeDor.NumericTextBox numTextB_PreOp;
        private TelmeDor.VELRETORLabel velretorLabel_MbResponse;
        private TelmeDor.VELRETORLabel velretorLabel_MbRequest;
        private System.Windows.Forms.CheckBox checkBox_SMWatchDog;
        private System.Windows.Forms.CheckBox checkBox_PDIWatchDog;
        private System.Windows.Forms.CheckBox checkBox_WDDivider;
        private TelmeDor.NumericTextBox numTextBox_SMWatchdog;
        private TelmeDor.NumericTextBox numTextBox_PDIWatchdog;
        private TelmeDor.NumericTextBox numTextBox_WDDivider;

        /// <summary> 
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.velretorLabel_ESMTimeouts = new TelmeDor.VELRETORLabel();
            this.velretorPanel_ESMTimeouts = new TelmeDor.VELRETORPanel( this.components );
            this.velretorLabel_BackToSafeOp = new TelmeDor.VELRETORLabel();
            this.velretorLabel_BackToInit = new TelmeDor.VELRETORLabel();
            this.numTextB_BackToSafeOp = new TelmeDor.NumericTextBox();
            this.numTextB_BackToInit = new TelmeDor.NumericTextBox();
            this.velretorLabel_SafeOp = new TelmeDor.VELRETORLabel();
            this.velretorLabel_PreOp = new TelmeDor.VELRETORLabel();
            this.numTextB_SafeOp = new TelmeDor.NumericTextBox();
            this.numTextB_PreOp = new TelmeDor.NumericTextBox();
            this.velretorLabel_MailBoxTimeouts = new TelmeDor.VELRETORLabel();
            this.velretorLabel_Watchdog = new TelmeDor.VELRETORLabel();
            this.velretorPanel_MailBoxTimeouts = new TelmeDor.VELRETORPanel( this.components );
            this.velretorLabel_MbResponse = new TelmeDor.VELRETORLabel();
            this.velretorLabel_MbRequest = new TelmeDor.VELRETORLabel();
            this.numTextB_MBoxRes = new TelmeDor.NumericTextBox();
            this.numTextB_MBoxReq = new TelmeDor.NumericTextBox();
            this.velretorPanel_Watchdog = new TelmeDor.VELRETORPanel( this.components );
            this.numTextBox_SMWatchdog = new TelmeDor.NumericTextBox();
            this.numTextBox_PDIWatchdog = new TelmeDor.NumericTextBox();
            this.numTextBox_WDDivider = new TelmeDor.NumericTextBox();
            this.checkBox_SMWatchDog = new System.Windows.Forms.CheckBox();
            this.checkBox_PDIWatchDog = new System.Windows.Forms.CheckBox();
            this.checkBox_WDDivider = new System.Windows.Forms.CheckBox();
            this.velretorPanel_ESMTimeouts.SuspendLayout();
            this.velretorPanel_MailBoxTimeouts.SuspendLayout();
            this.velretorPanel_Watchdog.SuspendLayout();
            this.SuspendLayout();
            // 
            // velretorLabel_ESMTimeouts
            // 
            this.velretorLabel_ESMTimeouts.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.velretorLabel_ESMTimeouts.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.velretorLabel_ESMTimeouts.Location = new System.Drawing.Point( 8, 3 );
            this.velretorLabel_ESMTimeouts.MultiLine = false;
            this.velretorLabel_ESMTimeouts.Name = "velretorLabel_ESMTimeouts";
            this.velretorLabel_ESMTimeouts.ScrollEnable = false;
            this.velretorLabel_ESMTimeouts.Size = new System.Drawing.Size( 294, 22 );
            this.velretorLabel_ESMTimeouts.TabIndex = 0;
            this.velretorLabel_ESMTimeouts.Text = "ESM Timeouts (ms)";
            this.velretorLabel_ESMTimeouts.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.velretorLabel_ESMTimeouts.TextImage = null;
            this.velretorLabel_ESMTimeouts.TextMarquee = false;
            this.velretorLabel_ESMTimeouts.VisibleAllText = true;
            // 
            // velretorPanel_ESMTimeouts
            // 
            this.velretorPanel_ESMTimeouts.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorPanel_ESMTimeouts.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.Single;
            this.velretorPanel_ESMTimeouts.Controls.Add( this.velretorLabel_BackToSafeOp );
            this.velretorPanel_ESMTimeouts.Controls.Add( this.velretorLabel_BackToInit );
            this.velretorPanel_ESMTimeouts.Controls.Add( this.numTextB_BackToSafeOp );
            this.velretorPanel_ESMTimeouts.Controls.Add( this.numTextB_BackToInit );
            this.velretorPanel_ESMTimeouts.Controls.Add( this.velretorLabel_SafeOp );
            this.velretorPanel_ESMTimeouts.Controls.Add( this.velretorLabel_PreOp );
            this.velretorPanel_ESMTimeouts.Controls.Add( this.numTextB_SafeOp );
            this.velretorPanel_ESMTimeouts.Controls.Add( this.numTextB_PreOp );
            this.velretorPanel_ESMTimeouts.Location = new System.Drawing.Point( 8, 26 );
            this.velretorPanel_ESMTimeouts.Name = "velretorPanel_ESMTimeouts";
            this.velretorPanel_ESMTimeouts.Size = new System.Drawing.Size( 294, 149 );
            this.velretorPanel_ESMTimeouts.TabIndex = 4;
            // 
            // velretorLabel_BackToSafeOp
            // 
            this.velretorLabel_BackToSafeOp.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.velretorLabel_BackToSafeOp.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.velretorLabel_BackToSafeOp.Location = new System.Drawing.Point( 8, 114 );
            this.velretorLabel_BackToSafeOp.MultiLine = false;
            this.velretorLabel_BackToSafeOp.Name = "velretorLabel_BackToSafeOp";
            this.velretorLabel_BackToSafeOp.ScrollEnable = false;
            this.velretorLabel_BackToSafeOp.Size = new System.Drawing.Size( 164, 20 );
            this.velretorLabel_BackToSafeOp.TabIndex = 11;
            this.velretorLabel_BackToSafeOp.Text = "Op->SafeOp";
            this.velretorLabel_BackToSafeOp.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.velretorLabel_BackToSafeOp.TextImage = null;
            this.velretorLabel_BackToSafeOp.TextMarquee = false;
            this.velretorLabel_BackToSafeOp.VisibleAllText = true;
            // 
            // velretorLabel_BackToInit
            // 
            this.velretorLabel_BackToInit.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.velretorLabel_BackToInit.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.velretorLabel_BackToInit.Location = new System.Drawing.Point( 8, 80 );
            this.velretorLabel_BackToInit.MultiLine = false;
            this.velretorLabel_BackToInit.Name = "velretorLabel_BackToInit";
            this.velretorLabel_BackToInit.ScrollEnable = false;
            this.velretorLabel_BackToInit.Size = new System.Drawing.Size( 164, 20 );
            this.velretorLabel_BackToInit.TabIndex = 10;
            this.velretorLabel_BackToInit.Text = "Any->Init, SafeOp->PreOp";
            this.velretorLabel_BackToInit.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.velretorLabel_BackToInit.TextImage = null;
            this.velretorLabel_BackToInit.TextMarquee = false;
            this.velretorLabel_BackToInit.VisibleAllText = true;
            // 
            // numTextB_BackToSafeOp
            // 
            this.numTextB_BackToSafeOp.AllEnabled = false;
            this.numTextB_BackToSafeOp.AutoBackColor = false;
            this.numTextB_BackToSafeOp.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)( 238 )) );
            this.numTextB_BackToSafeOp.LimitValEnable = false;
            this.numTextB_BackToSafeOp.Location = new System.Drawing.Point( 182, 114 );
            this.numTextB_BackToSafeOp.MaxVal = 0D;
            this.numTextB_BackToSafeOp.MinVal = 0D;
            this.numTextB_BackToSafeOp.Multiline = true;
            this.numTextB_BackToSafeOp.Name = "numTextB_BackToSafeOp";
            this.numTextB_BackToSafeOp.Size = new System.Drawing.Size( 100, 22 );
            this.numTextB_BackToSafeOp.TabIndex = 9;
            this.numTextB_BackToSafeOp.VisibleDecimal = true;
            this.numTextB_BackToSafeOp.VisibleHashMark = false;
            this.numTextB_BackToSafeOp.VisibleIncrement = false;
            this.numTextB_BackToSafeOp.VisibleNegative = true;
            this.numTextB_BackToSafeOp.TextChanged += new System.EventHandler( this.numTextB_TextChanged );
            // 
            // numTextB_BackToInit
            // 
            this.numTextB_BackToInit.AllEnabled = false;
            this.numTextB_BackToInit.AutoBackColor = false;
            this.numTextB_BackToInit.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)( 238 )) );
            this.numTextB_BackToInit.LimitValEnable = false;
            this.numTextB_BackToInit.Location = new System.Drawing.Point( 182, 80 );
            this.numTextB_BackToInit.MaxVal = 0D;
            this.numTextB_BackToInit.MinVal = 0D;
            this.numTextB_BackToInit.Multiline = true;
            this.numTextB_BackToInit.Name = "numTextB_BackToInit";
            this.numTextB_BackToInit.Size = new System.Drawing.Size( 100, 22 );
            this.numTextB_BackToInit.TabIndex = 8;
            this.numTextB_BackToInit.VisibleDecimal = true;
            this.numTextB_BackToInit.VisibleHashMark = false;
            this.numTextB_BackToInit.VisibleIncrement = false;
            this.numTextB_BackToInit.VisibleNegative = true;
            this.numTextB_BackToInit.TextChanged += new System.EventHandler( this.numTextB_TextChanged );
            // 
            // velretorLabel_SafeOp
            // 
            this.velretorLabel_SafeOp.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.velretorLabel_SafeOp.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.velretorLabel_SafeOp.Location = new System.Drawing.Point( 8, 47 );
            this.velretorLabel_SafeOp.MultiLine = false;
            this.velretorLabel_SafeOp.Name = "velretorLabel_SafeOp";
            this.velretorLabel_SafeOp.ScrollEnable = false;
            this.velretorLabel_SafeOp.Size = new System.Drawing.Size( 164, 20 );
            this.velretorLabel_SafeOp.TabIndex = 7;
            this.velretorLabel_SafeOp.Text = "Safe->Op, Op->SafeOp";
            this.velretorLabel_SafeOp.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.velretorLabel_SafeOp.TextImage = null;
            this.velretorLabel_SafeOp.TextMarquee = false;
            this.velretorLabel_SafeOp.VisibleAllText = true;
            // 
            // velretorLabel_PreOp
            // 
            this.velretorLabel_PreOp.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.velretorLabel_PreOp.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.velretorLabel_PreOp.Location = new System.Drawing.Point( 8, 13 );
            this.velretorLabel_PreOp.MultiLine = false;
            this.velretorLabel_PreOp.Name = "velretorLabel_PreOp";
            this.velretorLabel_PreOp.ScrollEnable = false;
            this.velretorLabel_PreOp.Size = new System.Drawing.Size( 164, 20 );
            this.velretorLabel_PreOp.TabIndex = 6;
            this.velretorLabel_PreOp.Text = "Init->PreOp, Boot";
            this.velretorLabel_PreOp.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.velretorLabel_PreOp.TextImage = null;
            this.velretorLabel_PreOp.TextMarquee = false;
            this.velretorLabel_PreOp.VisibleAllText = true;
            // 
            // numTextB_SafeOp
            // 
            this.numTextB_SafeOp.AllEnabled = false;
            this.numTextB_SafeOp.AutoBackColor = false;
            this.numTextB_SafeOp.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)( 238 )) );
            this.numTextB_SafeOp.LimitValEnable = false;
            this.numTextB_SafeOp.Location = new System.Drawing.Point( 182, 47 );
            this.numTextB_SafeOp.MaxVal = 0D;
            this.numTextB_SafeOp.MinVal = 0D;
            this.numTextB_SafeOp.Multiline = true;
            this.numTextB_SafeOp.Name = "numTextB_SafeOp";
            this.numTextB_SafeOp.Size = new System.Drawing.Size( 100, 22 );
            this.numTextB_SafeOp.TabIndex = 5;
            this.numTextB_SafeOp.VisibleDecimal = true;
            this.numTextB_SafeOp.VisibleHashMark = false;
            this.numTextB_SafeOp.VisibleIncrement = false;
            this.numTextB_SafeOp.VisibleNegative = true;
            this.numTextB_SafeOp.TextChanged += new System.EventHandler( this.numTextB_TextChanged );
            // 
            // numTextB_PreOp
            // 
            this.numTextB_PreOp.AllEnabled = false;
            this.numTextB_PreOp.AutoBackColor = false;
            this.numTextB_PreOp.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)( 238 )) );
            this.numTextB_PreOp.LimitValEnable = false;
            this.numTextB_PreOp.Location = new System.Drawing.Point( 182, 13 );
            this.numTextB_PreOp.MaxVal = 0D;
            this.numTextB_PreOp.MinVal = 0D;
            this.numTextB_PreOp.Multiline = true;
            this.numTextB_PreOp.Name = "numTextB_PreOp";
            this.numTextB_PreOp.Size = new System.Drawing.Size( 100, 22 );
            this.numTextB_PreOp.TabIndex = 4;
            this.numTextB_PreOp.VisibleDecimal = true;
            this.numTextB_PreOp.VisibleHashMark = false;
            this.numTextB_PreOp.VisibleIncrement = false;
            this.numTextB_PreOp.VisibleNegative = true;
            this.numTextB_PreOp.TextChanged += new System.EventHandler( this.numTextB_TextChanged );
            // 
            // velretorLabel_MailBoxTimeouts
            // 
            this.velretorLabel_MailBoxTimeouts.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.velretorLabel_MailBoxTimeouts.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.velretorLabel_MailBoxTimeouts.Location = new System.Drawing.Point( 8, 183 );
            this.velretorLabel_MailBoxTimeouts.MultiLine = false;
            this.velretorLabel_MailBoxTimeouts.Name = "velretorLabel_MailBoxTimeouts";
            this.velretorLabel_MailBoxTimeouts.ScrollEnable = false;
            this.velretorLabel_MailBoxTimeouts.Size = new System.Drawing.Size( 294, 22 );
            this.velretorLabel_MailBoxTimeouts.TabIndex = 2;
            this.velretorLabel_MailBoxTimeouts.Text = "Mailbox Timeouts (ms)";
            this.velretorLabel_MailBoxTimeouts.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.velretorLabel_MailBoxTimeouts.TextImage = null;
            this.velretorLabel_MailBoxTimeouts.TextMarquee = false;
            this.velretorLabel_MailBoxTimeouts.VisibleAllText = true;
            // 
            // velretorLabel_Watchdog
            // 
            this.velretorLabel_Watchdog.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.velretorLabel_Watchdog.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.velretorLabel_Watchdog.Location = new System.Drawing.Point( 8, 296 );
            this.velretorLabel_Watchdog.MultiLine = false;
            this.velretorLabel_Watchdog.Name = "velretorLabel_Watchdog";
            this.velretorLabel_Watchdog.ScrollEnable = false;
            this.velretorLabel_Watchdog.Size = new System.Drawing.Size( 125, 22 );
            this.velretorLabel_Watchdog.TabIndex = 3;
            this.velretorLabel_Watchdog.Text = "Watchdog settings";
            this.velretorLabel_Watchdog.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.velretorLabel_Watchdog.TextImage = null;
            this.velretorLabel_Watchdog.TextMarquee = false;
            this.velretorLabel_Watchdog.VisibleAllText = true;
            // 
            // velretorPanel_MailBoxTimeouts
            // 
            this.velretorPanel_MailBoxTimeouts.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorPanel_MailBoxTimeouts.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.Single;
            this.velretorPanel_MailBoxTimeouts.Controls.Add( this.velretorLabel_MbResponse );
            this.velretorPanel_MailBoxTimeouts.Controls.Add( this.velretorLabel_MbRequest );
            this.velretorPanel_MailBoxTimeouts.Controls.Add( this.numTextB_MBoxRes );
            this.velretorPanel_MailBoxTimeouts.Controls.Add( this.numTextB_MBoxReq );
            this.velretorPanel_MailBoxTimeouts.Location = new System.Drawing.Point( 8, 206 );
            this.velretorPanel_MailBoxTimeouts.Name = "velretorPanel_MailBoxTimeouts";
            this.velretorPanel_MailBoxTimeouts.Size = new System.Drawing.Size( 294, 82 );
            this.velretorPanel_MailBoxTimeouts.TabIndex = 1;
            // 
            // velretorLabel_MbResponse
            // 
            this.velretorLabel_MbResponse.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.velretorLabel_MbResponse.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.velretorLabel_MbResponse.Location = new System.Drawing.Point( 8, 48 );
            this.velretorLabel_MbResponse.MultiLine = false;
            this.velretorLabel_MbResponse.Name = "velretorLabel_MbResponse";
            this.velretorLabel_MbResponse.ScrollEnable = false;
            this.velretorLabel_MbResponse.Size = new System.Drawing.Size( 164, 20 );
            this.velretorLabel_MbResponse.TabIndex = 3;
            this.velretorLabel_MbResponse.Text = "MB read response";
            this.velretorLabel_MbResponse.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.velretorLabel_MbResponse.TextImage = null;
            this.velretorLabel_MbResponse.TextMarquee = false;
            this.velretorLabel_MbResponse.VisibleAllText = true;
            // 
            // velretorLabel_MbRequest
            // 
            this.velretorLabel_MbRequest.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.velretorLabel_MbRequest.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.velretorLabel_MbRequest.Location = new System.Drawing.Point( 8, 14 );
            this.velretorLabel_MbRequest.MultiLine = false;
            this.velretorLabel_MbRequest.Name = "velretorLabel_MbRequest";
            this.velretorLabel_MbRequest.ScrollEnable = false;
            this.velretorLabel_MbRequest.Size = new System.Drawing.Size( 164, 20 );
            this.velretorLabel_MbRequest.TabIndex = 2;
            this.velretorLabel_MbRequest.Text = "MB write request";
            this.velretorLabel_MbRequest.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.velretorLabel_MbRequest.TextImage = null;
            this.velretorLabel_MbRequest.TextMarquee = false;
            this.velretorLabel_MbRequest.VisibleAllText = true;
            // 
            // numTextB_MBoxRes
            // 
            this.numTextB_MBoxRes.AllEnabled = false;
            this.numTextB_MBoxRes.AutoBackColor = false;
            this.numTextB_MBoxRes.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)( 238 )) );
            this.numTextB_MBoxRes.LimitValEnable = false;
            this.numTextB_MBoxRes.Location = new System.Drawing.Point( 182, 47 );
            this.numTextB_MBoxRes.MaxVal = 0D;
            this.numTextB_MBoxRes.MinVal = 0D;
            this.numTextB_MBoxRes.Multiline = true;
            this.numTextB_MBoxRes.Name = "numTextB_MBoxRes";
            this.numTextB_MBoxRes.Size = new System.Drawing.Size( 100, 22 );
            this.numTextB_MBoxRes.TabIndex = 1;
            this.numTextB_MBoxRes.VisibleDecimal = true;
            this.numTextB_MBoxRes.VisibleHashMark = false;
            this.numTextB_MBoxRes.VisibleIncrement = false;
            this.numTextB_MBoxRes.VisibleNegative = true;
            this.numTextB_MBoxRes.TextChanged += new System.EventHandler( this.numTextB_TextChanged );
            // 
            // numTextB_MBoxReq
            // 
            this.numTextB_MBoxReq.AllEnabled = false;
            this.numTextB_MBoxReq.AutoBackColor = false;
            this.numTextB_MBoxReq.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)( 238 )) );
            this.numTextB_MBoxReq.LimitValEnable = false;
            this.numTextB_MBoxReq.Location = new System.Drawing.Point( 182, 13 );
            this.numTextB_MBoxReq.MaxVal = 0D;
            this.numTextB_MBoxReq.MinVal = 0D;
            this.numTextB_MBoxReq.Multiline = true;
            this.numTextB_MBoxReq.Name = "numTextB_MBoxReq";
            this.numTextB_MBoxReq.Size = new System.Drawing.Size( 100, 22 );
            this.numTextB_MBoxReq.TabIndex = 0;
            this.numTextB_MBoxReq.VisibleDecimal = true;
            this.numTextB_MBoxReq.VisibleHashMark = false;
            this.numTextB_MBoxReq.VisibleIncrement = false;
            this.numTextB_MBoxReq.VisibleNegative = true;
            this.numTextB_MBoxReq.TextChanged += new System.EventHandler( this.numTextB_TextChanged );
            // 
            // velretorPanel_Watchdog
            // 
            this.velretorPanel_Watchdog.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorPanel_Watchdog.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.Single;
            this.velretorPanel_Watchdog.Controls.Add( this.numTextBox_SMWatchdog );
            this.velretorPanel_Watchdog.Controls.Add( this.numTextBox_PDIWatchdog );
            this.velretorPanel_Watchdog.Controls.Add( this.numTextBox_WDDivider );
            this.velretorPanel_Watchdog.Controls.Add( this.checkBox_SMWatchDog );
            this.velretorPanel_Watchdog.Controls.Add( this.checkBox_PDIWatchDog );
            this.velretorPanel_Watchdog.Controls.Add( this.checkBox_WDDivider );
            this.velretorPanel_Watchdog.Location = new System.Drawing.Point( 8, 320 );
            this.velretorPanel_Watchdog.Name = "velretorPanel_Watchdog";
            this.velretorPanel_Watchdog.Size = new System.Drawing.Size( 294, 115 );
            this.velretorPanel_Watchdog.TabIndex = 0;
            // 
            // numTextBox_SMWatchdog
            // 
            this.numTextBox_SMWatchdog.AllEnabled = false;
            this.numTextBox_SMWatchdog.AutoBackColor = false;
            this.numTextBox_SMWatchdog.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)( 238 )) );
            this.numTextBox_SMWatchdog.LimitValEnable = false;
            this.numTextBox_SMWatchdog.Location = new System.Drawing.Point( 182, 81 );
            this.numTextBox_SMWatchdog.MaxVal = 0D;
            this.numTextBox_SMWatchdog.MinVal = 0D;
            this.numTextBox_SMWatchdog.Multiline = true;
            this.numTextBox_SMWatchdog.Name = "numTextBox_SMWatchdog";
            this.numTextBox_SMWatchdog.Size = new System.Drawing.Size( 100, 22 );
            this.numTextBox_SMWatchdog.TabIndex = 12;
            this.numTextBox_SMWatchdog.VisibleDecimal = true;
            this.numTextBox_SMWatchdog.VisibleHashMark = false;
            this.numTextBox_SMWatchdog.VisibleIncrement = false;
            this.numTextBox_SMWatchdog.VisibleNegative = true;
            // 
            // numTextBox_PDIWatchdog
            // 
            this.numTextBox_PDIWatchdog.AllEnabled = false;
            this.numTextBox_PDIWatchdog.AutoBackColor = false;
            this.numTextBox_PDIWatchdog.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)( 238 )) );
            this.numTextBox_PDIWatchdog.LimitValEnable = false;
            this.numTextBox_PDIWatchdog.Location = new System.Drawing.Point( 182, 47 );
            this.numTextBox_PDIWatchdog.MaxVal = 0D;
            this.numTextBox_PDIWatchdog.MinVal = 0D;
            this.numTextBox_PDIWatchdog.Multiline = true;
            this.numTextBox_PDIWatchdog.Name = "numTextBox_PDIWatchdog";
            this.numTextBox_PDIWatchdog.Size = new System.Drawing.Size( 100, 22 );
            this.numTextBox_PDIWatchdog.TabIndex = 11;
            this.numTextBox_PDIWatchdog.VisibleDecimal = true;
            this.numTextBox_PDIWatchdog.VisibleHashMark = false;
            this.numTextBox_PDIWatchdog.VisibleIncrement = false;
            this.numTextBox_PDIWatchdog.VisibleNegative = true;
            // 
            // numTextBox_WDDivider
            // 
            this.numTextBox_WDDivider.AllEnabled = false;
            this.numTextBox_WDDivider.AutoBackColor = false;
            this.numTextBox_WDDivider.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)( 238 )) );
            this.numTextBox_WDDivider.LimitValEnable = false;
            this.numTextBox_WDDivider.Location = new System.Drawing.Point( 182, 13 );
            this.numTextBox_WDDivider.MaxVal = 0D;
            this.numTextBox_WDDivider.MinVal = 0D;
            this.numTextBox_WDDivider.Multiline = true;
            this.numTextBox_WDDivider.Name = "numTextBox_WDDivider";
            this.numTextBox_WDDivider.Size = new System.Drawing.Size( 100, 22 );
            this.numTextBox_WDDivider.TabIndex = 10;
            this.numTextBox_WDDivider.VisibleDecimal = true;
            this.numTextBox_WDDivider.VisibleHashMark = false;
            this.numTextBox_WDDivider.VisibleIncrement = false;
            this.numTextBox_WDDivider.VisibleNegative = true;
            // 
            // checkBox_SMWatchDog
            // 
            this.checkBox_SMWatchDog.Location = new System.Drawing.Point( 12, 82 );
            this.checkBox_SMWatchDog.Name = "checkBox_SMWatchDog";
            this.checkBox_SMWatchDog.Size = new System.Drawing.Size( 160, 20 );
            this.checkBox_SMWatchDog.TabIndex = 2;
            this.checkBox_SMWatchDog.Text = "SM Watchdog";
            // 
            // checkBox_PDIWatchDog
            // 
            this.checkBox_PDIWatchDog.Location = new System.Drawing.Point( 12, 47 );
            this.checkBox_PDIWatchDog.Name = "checkBox_PDIWatchDog";
            this.checkBox_PDIWatchDog.Size = new System.Drawing.Size( 160, 20 );
            this.checkBox_PDIWatchDog.TabIndex = 1;
            this.checkBox_PDIWatchDog.Text = "PDI Watchdog";
            // 
            // checkBox_WDDivider
            // 
            this.checkBox_WDDivider.Location = new System.Drawing.Point( 12, 13 );
            this.checkBox_WDDivider.Name = "checkBox_WDDivider";
            this.checkBox_WDDivider.Size = new System.Drawing.Size( 160, 20 );
            this.checkBox_WDDivider.TabIndex = 0;
            this.checkBox_WDDivider.Text = "Watchdog Divider";
            // 
            // TimeoutView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add( this.velretorPanel_Watchdog );
            this.Controls.Add( this.velretorPanel_MailBoxTimeouts );
            this.Controls.Add( this.velretorLabel_Watchdog );
            this.Controls.Add( this.velretorLabel_MailBoxTimeouts );
            this.Controls.Add( this.velretorPanel_ESMTimeouts );
            this.Controls.Add( this.velretorLabel_ESMTimeouts );
            this.Name = "TimeoutView";
            this.Size = new System.Drawing.Size( 341, 459 );
            this.velretorPanel_ESMTimeouts.ResumeLayout( false );
            this.velretorPanel_ESMTimeouts.PerformLayout();
            this.velretorPanel_MailBoxTimeouts.ResumeLayout( false );
            this.velretorPanel_MailBoxTimeouts.PerformLayout();
            this.velretorPanel_Watchdog.ResumeLayout( false );
            this.velretorPanel_Watchdog.PerformLayout();
            this.ResumeLayout( false );

        }

        #endregion
    }
}
#pragma warning restore 1591
