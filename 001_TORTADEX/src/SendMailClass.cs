/*
 * Sends one email, with an optional attachment, from a worker thread and reports the outcome to a
 * form's log. The constructor stores the content and, for an existing .png attachment, switches to
 * a timestamped copy in the temp folder. The caller then fills the public Send*, Username and
 * Password fields and starts DoWork on a thread. DoWork calls SendMailFile and passes a finished
 * or error message to the form through Invoke, unless Break was set.
 */
using System;
using System.Net.Mail;
using System.IO;

using TelmeDor;
using TaldaNor;
using System.Windows.Forms;
using System.Net;
using System.Text;

namespace TORTADEX
{
    public class SendMailClass
    {
        private System.Windows.Forms.Control ctrSender;
        private string attachmentFilename = "";
        private string subject = "";
        private string body = "";
        private bool fBreak;
        private bool bSenderIsSotfkeyForm;

        public string SendFrom = "";
        public string SendTo = "";
        public string SendSmtp = "";
        public string SendCc = "";
        public int SendPort;
        public bool SendEnSsl;
        public string Username = "";
        public string Password = "";

        public SendMailClass(System.Windows.Forms.Control sender, string sendfilename, string sendsubject, string sendbody)
        {
            this.attachmentFilename = sendfilename;
            this.subject = sendsubject;
            this.body = sendbody;

            if (sender == null)
                throw new Exception();

            try
            {
                if (this.attachmentFilename != null)
                {
                    FileInfo fi = new FileInfo(this.attachmentFilename);
                    // Only an existing .png is copied: "shot.png" becomes
                    // "shot_yyyy-MM-dd_HH-mm-ss.png" in the temp folder, overwriting an older
                    // copy; any failure here is swallowed and the original path stays in use.
                    if (fi.Exists && fi.Extension.ToLower() == ".png")
                    {
                        string filename = fi.Name.Substring(0, fi.Name.Length - fi.Extension.Length);
                        filename += ("_" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss")
                          + fi.Extension);
                        File.Copy(this.attachmentFilename, System.IO.Path.GetTempPath() + "\\" + filename, true);

                        this.attachmentFilename = System.IO.Path.GetTempPath() + "\\" + filename;
                    }
                }
            }
            catch (Exception exfi)
            {
            }

            // This is decided once here; DoWork then reports to the sender itself, and otherwise
            // to Config.MainForm.
            this.bSenderIsSotfkeyForm = sender is SoftKeyForm;
            this.ctrSender = sender;

        }

        /// <summary>
        /// Write-only flag; once it is true, DoWork still sends but posts no message to the form.
        /// </summary>
        public bool Break
        {
            set { fBreak = value; }
        }

        public void DoWork()
        {
            bool result = false;
            try
            {
                // The cast throws if Config.MainForm is not a SoftKeyForm; like every exception in
                // DoWork, it is caught and ignored.
                SoftKeyForm theformsender = (SoftKeyForm)Config.MainForm;
                if (bSenderIsSotfkeyForm)
                    theformsender = (SoftKeyForm)this.ctrSender;
                string errortext = "";

                if (this.SendMailFile(ref errortext))
                {
                    // Invoke runs SetMsgForLog on the form's UI thread and blocks this thread
                    // until it returns; the Disposing check skips a form that is being torn down.
                    if (!fBreak && theformsender != null && !theformsender.Disposing)
                        theformsender.Invoke(theformsender.SetMsgForLog, false, 126, (int)CommonText.MsgBoxType.Info, "Sending Email finished");

                } // if (this.SendMailFile(ref errortext))
                else
                {
                    if (!fBreak && theformsender != null && !theformsender.Disposing)
                        theformsender.Invoke(theformsender.SetMsgForLog, false, 126, (int)CommonText.MsgBoxType.Info, "Sending EMail error: " + errortext);
                }

                if (!result)
                    result = true;
            }
            catch
            {
                result = false;
            }
        }

        private bool SendMailFile(ref string errortext)
        {
            try
            {
                // Each missing field overwrites errortext, so when several are empty the last
                // check wins: empty From and Smtp report ": Smtp".
                if (SendFrom.Length == 0)
                    errortext = CommonText.TextIncorrectData + ": Send from";
                if (SendTo.Length == 0)
                    errortext = CommonText.TextIncorrectData + ": Send to";
                if (SendSmtp.Length == 0)
                    errortext = CommonText.TextIncorrectData + ": Smtp";
                if (SendFrom.Length == 0 || SendTo.Length == 0 || SendSmtp.Length == 0)
                    return false;

                using (System.Net.Mail.MailMessage theMsg = new System.Net.Mail.MailMessage())
                {
                theMsg.From = new System.Net.Mail.MailAddress(SendFrom);
                theMsg.To.Add(new System.Net.Mail.MailAddress(SendTo));
                if (SendCc.Length > 0)
                    theMsg.CC.Add(new System.Net.Mail.MailAddress(SendCc));

                if (theMsg.HeadersEncoding == null)
                    theMsg.HeadersEncoding = Encoding.UTF8;

                theMsg.Subject = subject;
                if (body == null)
                    theMsg.Body = "";
                else
                    theMsg.Body = body;

                // A null path adds no attachment; disposing theMsg at the end of the using block
                // releases the attached file.
                if (this.attachmentFilename != null)
                    theMsg.Attachments.Add(new Attachment(attachmentFilename));

                using (System.Net.Mail.SmtpClient mailClient = new System.Net.Mail.SmtpClient(SendSmtp))
                {
                mailClient.Port = SendPort;
                // Timeout is in milliseconds, so Send waits at most five minutes.
                mailClient.Timeout = 300000; // 300=5minutes default
                mailClient.EnableSsl = SendEnSsl;

                // Credentials are set whenever Username is not null, even when it is empty.
                if (Username != null)
                {
                    System.Net.NetworkCredential mailAuthentication =
                        new System.Net.NetworkCredential(Username, Password);
                    mailClient.Credentials = mailAuthentication;
                }

                mailClient.Send(theMsg);
                }
                }
            }
            catch (Exception exmail)
            {
                // Failures from address parsing, opening the attachment or sending all end here,
                // with the exception message as errortext.
                errortext = exmail.Message;
                return false;
            }

            return true;
        }
    }
}
