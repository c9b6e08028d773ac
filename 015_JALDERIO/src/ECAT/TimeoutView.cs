/*
 * Shows a slave's state-change and mailbox timeouts in six numeric boxes, writes valid edits back
 * into the slave's time fields, and keeps the watchdog section greyed out. Init stores the slave
 * and raises a flag while it clears and refills the boxes, so the shared TextChanged handler
 * leaves the slave alone during that pass. Once the flag is down, each edit is parsed as an
 * integer and routed by the control's Name to one field, or the box turns red. refreshTimeoutView
 * reloads the boxes only for a slave with the same identity fields. Colour setters push the
 * control's colours onto every child.
 */
#pragma warning disable 1591

using TelmeDor;

namespace JALDERIO.ECAT
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class TimeoutView : UserControl
    {
        /// <summary>
        /// True only while Init clears and refills the boxes; numTextB_TextChanged checks it so
        /// those programmatic text changes neither write into sl.time nor paint boxes red (an empty
        /// string would fail to parse).
        /// </summary>
        volatile private bool changeFromInit;
        /// <summary>
        /// The box that raised the latest TextChanged, kept in a field so the inner catch can
        /// colour that same box red.
        /// </summary>
        private TelmeDor.NumericTextBox lTextBox;
        /// <summary>
        /// Slave whose time fields are shown and edited; null until Init, and the TextChanged
        /// handler writes nothing while it is null.
        /// </summary>
        private Slave sl;

        /// <summary>
        /// The three watchdog boxes get "-" and have no TextChanged handler, so nothing typed there
        /// reaches the slave; only the panel is disabled, the heading label stays enabled.
        /// </summary>
        public TimeoutView()
        {
            this.InitializeComponent();

            this.velretorPanel_Watchdog.Enabled      = false;
            this.velretorLabel_Watchdog.Enabled      = true;
            this.numTextBox_WDDivider.Text      = "-";
            this.numTextBox_PDIWatchdog.Text    = "-";
            this.numTextBox_SMWatchdog.Text     = "-";

            // Runs after InitializeComponent because it needs every child control to exist.
            this.SetMyFormStyle();
        }

        /// <summary>
        /// Copies this control's ForeColor and BackColor onto every panel, label, check box and
        /// numeric box, which also clears any red error background left on a timeout box.
        /// </summary>
        public void SetMyFormStyle()
        {
            this.SuspendLayout();
            this.velretorPanel_ESMTimeouts.ForeColor                 = this.ForeColor;
            this.velretorPanel_ESMTimeouts.BackColor                 = this.BackColor;
            this.velretorPanel_MailBoxTimeouts.ForeColor             = this.ForeColor;
            this.velretorPanel_MailBoxTimeouts.BackColor             = this.BackColor;
            this.velretorPanel_Watchdog.ForeColor                    = this.ForeColor;
            this.velretorPanel_Watchdog.BackColor                    = this.BackColor;

            this.velretorLabel_ESMTimeouts.ForeColor                 = this.ForeColor;
            this.velretorLabel_ESMTimeouts.BackColor                 = this.BackColor;
            this.velretorLabel_MailBoxTimeouts.ForeColor             = this.ForeColor;
            this.velretorLabel_MailBoxTimeouts.BackColor             = this.BackColor;
            this.velretorLabel_Watchdog.ForeColor                    = this.ForeColor;
            this.velretorLabel_Watchdog.BackColor                    = this.BackColor;
            this.velretorLabel_PreOp.ForeColor                       = this.ForeColor;
            this.velretorLabel_PreOp.BackColor                       = this.BackColor;
            this.velretorLabel_SafeOp.ForeColor                      = this.ForeColor;
            this.velretorLabel_SafeOp.BackColor                      = this.BackColor;
            this.velretorLabel_BackToInit.ForeColor                  = this.ForeColor;
            this.velretorLabel_BackToInit.BackColor                  = this.BackColor;
            this.velretorLabel_BackToSafeOp.ForeColor                = this.ForeColor;
            this.velretorLabel_BackToSafeOp.BackColor                = this.BackColor;
            this.velretorLabel_MbRequest.ForeColor                   = this.ForeColor;
            this.velretorLabel_MbRequest.BackColor                   = this.BackColor;
            this.velretorLabel_MbResponse.ForeColor                  = this.ForeColor;
            this.velretorLabel_MbResponse.BackColor                  = this.BackColor;

            this.checkBox_WDDivider.ForeColor                   = this.ForeColor;
            this.checkBox_WDDivider.BackColor                   = this.BackColor;
            this.checkBox_PDIWatchDog.ForeColor                 = this.ForeColor;
            this.checkBox_PDIWatchDog.BackColor                 = this.BackColor;
            this.checkBox_SMWatchDog.ForeColor                  = this.ForeColor;
            this.checkBox_SMWatchDog.BackColor                  = this.BackColor;
            this.numTextB_PreOp.ForeColor                       = this.ForeColor;
            this.numTextB_PreOp.BackColor                       = this.BackColor;
            this.numTextB_SafeOp.ForeColor                      = this.ForeColor;
            this.numTextB_SafeOp.BackColor                      = this.BackColor;
            this.numTextB_BackToInit.ForeColor                  = this.ForeColor;
            this.numTextB_BackToInit.BackColor                  = this.BackColor;
            this.numTextB_BackToSafeOp.ForeColor                = this.ForeColor;
            this.numTextB_BackToSafeOp.BackColor                = this.BackColor;
            this.numTextB_MBoxReq.ForeColor                     = this.ForeColor;
            this.numTextB_MBoxReq.BackColor                     = this.BackColor;
            this.numTextB_MBoxRes.ForeColor                     = this.ForeColor;
            this.numTextB_MBoxRes.BackColor                     = this.BackColor;
            this.numTextBox_WDDivider.ForeColor                 = this.ForeColor;
            this.numTextBox_WDDivider.BackColor                 = this.BackColor;
            this.numTextBox_PDIWatchdog.ForeColor               = this.ForeColor;
            this.numTextBox_PDIWatchdog.BackColor               = this.BackColor;
            this.numTextBox_SMWatchdog.ForeColor                = this.ForeColor;
            this.numTextBox_SMWatchdog.BackColor                = this.BackColor;
            this.ResumeLayout();
        }

        /// <summary>
        /// Step order matters: the flag goes up before clearing, the red marks from an earlier
        /// slave are cleared, then values are loaded. If any step throws, the six timeout boxes are
        /// disabled instead; the flag is lowered on both paths.
        /// </summary>
        public void Init(Slave _sl)
        {
            this.sl = _sl;
            try
            {
                this.changeFromInit = true;
                this.textBoxClear();
                this.textBoxResetBackColor();
                this.textBoxRefresh();
            }
            catch
            {
                this.textBoxDisable();
            }
            this.changeFromInit = false;
        }

        /// <summary>
        /// Does nothing without a slave or its time object. Each assignment raises TextChanged;
        /// outside Init the handler parses the new text and stores it back, e.g. PreOp 3000 becomes
        /// "3000" and then 3000 again.
        /// </summary>
        private void textBoxRefresh()
        {
            if (this.sl != null && this.sl.time != null)
            {
                this.numTextB_PreOp.Text           = this.sl.time.PreOp.ToString();
                this.numTextB_SafeOp.Text          = this.sl.time.SafeOp.ToString();
                this.numTextB_BackToInit.Text      = this.sl.time.BackInit.ToString();
                this.numTextB_BackToSafeOp.Text    = this.sl.time.BackSafeOp.ToString();
                this.numTextB_MBoxReq.Text         = this.sl.time.Req.ToString();
                this.numTextB_MBoxRes.Text         = this.sl.time.Res.ToString();
            }
        }

        /// <summary>
        /// The base setter runs first, so SetMyFormStyle reads the new colour when it copies it to
        /// the children.
        /// </summary>
        public override Color BackColor
        {
            get => base.BackColor;
            set
            {
                base.BackColor = value;
                this.SetMyFormStyle();
            }
        }

        /// <summary>
        /// Same pattern as BackColor: store first, then push to the children.
        /// </summary>
        public override Color ForeColor
        {
            get => base.ForeColor;
            set
            {
                base.ForeColor = value;
                this.SetMyFormStyle();
            }
        }

        /// <summary>
        /// Only the six editable timeout boxes are emptied; the watchdog boxes keep their "-".
        /// </summary>
        private void textBoxClear()
        {
            this.numTextB_BackToInit.Text           = "";
            this.numTextB_BackToSafeOp.Text         = "";
            this.numTextB_PreOp.Text                = "";
            this.numTextB_SafeOp.Text               = "";
            this.numTextB_MBoxReq.Text              = "";
            this.numTextB_MBoxRes.Text              = "";
        }

        private void textBoxResetBackColor()
        {
            this.numTextB_PreOp.BackColor           = this.BackColor;
            this.numTextB_SafeOp.BackColor          = this.BackColor;
            this.numTextB_BackToInit.BackColor      = this.BackColor;
            this.numTextB_BackToSafeOp.BackColor    = this.BackColor;
            this.numTextB_MBoxReq.BackColor         = this.BackColor;
            this.numTextB_MBoxRes.BackColor         = this.BackColor;
        }

        private void textBoxDisable()
        {
            this.numTextB_BackToInit.Enabled         = false;
            this.numTextB_BackToSafeOp.Enabled       = false;
            this.numTextB_PreOp.Enabled              = false;
            this.numTextB_SafeOp.Enabled             = false;
            this.numTextB_MBoxReq.Enabled            = false;
            this.numTextB_MBoxRes.Enabled            = false;
        }

        #region Events
        /// <summary>
        /// Shared by the six timeout boxes. Text that fails to parse, a negative value, or an
        /// overflowing one all land in the inner catch: "abc", "" or "-5" turn the box red and
        /// leave sl.time unchanged, while "250" is stored and the box gets its normal colour back.
        /// </summary>
        private void numTextB_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (!this.changeFromInit && this.sl != null)
                {
                    if ((this.lTextBox = sender as NumericTextBox) != null)
                    {
                        try
                        {
                            // A negative number parses fine, so it is turned into a
                            // FormatException to be handled the same way as unparsable text.
                            if (Convert.ToInt32(this.lTextBox.Text) < 0)
                                throw new FormatException();
                            
                            // Routing depends on the Name strings set in the designer; a box whose
                            // Name matches no case is parsed but stored nowhere.
                            switch ((sender as NumericTextBox).Name)
                            {
                                case "numTextB_PreOp":
                                    this.sl.time.PreOp       = Convert.ToInt32(this.lTextBox.Text);
                                    break;
                                case "numTextB_SafeOp":
                                    this.sl.time.SafeOp      = Convert.ToInt32(this.lTextBox.Text);
                                    break;
                                case "numTextB_BackToInit":
                                    this.sl.time.BackInit    = Convert.ToInt32(this.lTextBox.Text);
                                    break;
                                case "numTextB_BackToSafeOp":
                                    this.sl.time.BackSafeOp  = Convert.ToInt32(this.lTextBox.Text);
                                    break;
                                case "numTextB_MBoxReq":
                                    this.sl.time.Req         = Convert.ToInt32(this.lTextBox.Text);
                                    break;
                                case "numTextB_MBoxRes":
                                    this.sl.time.Res         = Convert.ToInt32(this.lTextBox.Text);
                                    break;
                            }
                        }
                        catch
                        {
                            // Returning here keeps the red colour, because the reset below is
                            // skipped.
                            this.lTextBox.BackColor = Color.Red;
                            return;
                        }
                        this.lTextBox.BackColor     = this.BackColor;
                    }
                }
            }
            catch
            {
                // ignored
            }
        }
        #endregion
        /// <summary>
        /// Reloads the boxes from the stored slave, not from iSl. A null iSl skips the identity
        /// check and refreshes. With no stored slave, the comparison throws and the catch swallows
        /// it, so nothing changes.
        /// </summary>
        public void refreshTimeoutView(Slave iSl)
        {
            try
            {
                // Any difference in vendId, prodCode, revNum or serNum means the update belongs to
                // another slave; for example a matching vendor but a different serial number
                // leaves the boxes untouched.
                if (iSl != null && (iSl.vendId != this.sl.vendId || (iSl.prodCode != this.sl.prodCode || iSl.revNum != this.sl.revNum || iSl.serNum != this.sl.serNum)))
                {
                    return;
                }
                this.textBoxRefresh();
            }
            catch
            {
                // ignored
            }
        }
    }
}
#pragma warning restore 1591
