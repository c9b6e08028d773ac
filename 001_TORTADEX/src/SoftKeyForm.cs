/*
 * Specializes TaldaNor.SoftKeyForm through its overridable hooks and is the window that Program
 * runs. The constructor records the first two DNS servers of active Ethernet adapters in WinCEAPI
 * and enables file drag-and-drop, whose paths go to VELRETOREventClass. A small archive format
 * packs a directory tree into one GZip stream of length-prefixed name and content records and
 * unpacks it, skipping entries that would land outside the target folder. Email goes out either
 * synchronously or through SendMailClass on a worker thread. Other overrides fill per-screen lists
 * in Config, track minimize and restore, swap a TextBox for a RichTextBox and build a process
 * resource summary at most once per second.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Net.Mail;
using System.Text;
using System.Threading;

using TelmeDor;
using MiriRel;
using TaldaNor;
using System.IO.Compression;
using System.IO;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Globalization;

namespace TORTADEX
{
    public class SoftKeyForm : TaldaNor.SoftKeyForm
    {
        [DllImport("user32.dll")]
        static extern uint GetGuiResources(IntPtr hProcess, uint uiFlags);

        /// <summary>
        /// Created on the first refresh and refreshed afterwards, since Process caches its property
        /// values until Refresh is called.
        /// </summary>
        private Process proc;

        private uint uGdi;
        private uint uUser;
        private uint uGdiPeak;
        private uint uUserPeak;
        /// <summary>
        /// Ticks of the last resource refresh; GetTextProcessInfo rebuilds the text only after more
        /// than one second has passed.
        /// </summary>
        private long lastcallrefresh;
        private SendMailClass theSendMailClass;
        /// <summary>
        /// The CPU sample baseline is static and shared by all instances; lastTime.Ticks == 0 means
        /// no sample has been taken yet.
        /// </summary>
        private static DateTime lastTime;
        private static TimeSpan lastTotalProcessorTime;
        private static DateTime curTime;
        private static TimeSpan curTotalProcessorTime;
        private string textinfoforproc = "";
        /// <summary>
        /// A fixed en-US format keeps '.' as the decimal separator in the resource text whatever
        /// the user's culture.
        /// </summary>
        private System.Globalization.NumberFormatInfo nfiDef = new System.Globalization.CultureInfo("en-US", false).NumberFormat;

        public SoftKeyForm()
        {
            this.InitializeComponent();

            this.SetStyle(ControlStyles.AllPaintingInWmPaint |
                  ControlStyles.OptimizedDoubleBuffer, true);
            this.UpdateStyles();

            // Only interfaces that are up and of Ethernet type are scanned, in the order the
            // system lists them. The first two DNS servers found become primary and secondary;
            // when none are found, WinCEAPI keeps its previous values.
            ArrayList DnsAddress = new ArrayList();
            foreach (System.Net.NetworkInformation.NetworkInterface networkInterface in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
            {
                if (networkInterface.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up &
                    networkInterface.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Ethernet)
                {
                    foreach (System.Net.IPAddress DNSadr in networkInterface.GetIPProperties().DnsAddresses)
                    {
                        DnsAddress.Add(DNSadr.ToString());
                    }
                }
            }

            if (DnsAddress.Count > 0)
                WinCEAPI.IPPrimaryDNS = (string)DnsAddress[0];
            if (DnsAddress.Count > 1)
                WinCEAPI.IPSecondaryDNS = (string)DnsAddress[1];

            this.AllowDrop = true;
            this.DragEnter += new DragEventHandler(SoftKeyForm_DragEnter);
            this.DragLeave += new EventHandler(SoftKeyForm_DragLeave);
            this.DragOver += new DragEventHandler(SoftKeyForm_DragOver);
            this.DragDrop += new DragEventHandler(SoftKeyForm_DragDrop);
        }

        /// <summary>
        /// Writes one record: the name length in chars as a 4-byte int, each char as 2 bytes, then
        /// the content length as a 4-byte int and the raw bytes, all in BitConverter's machine byte
        /// order. "a\b.txt" with 10 content bytes takes 4 + 14 + 4 + 10 = 32 bytes before
        /// compression.
        /// </summary>
        static void CompressFile(string sDir, string sRelativePath, GZipStream zipStream)
        {
            //Compress file name
            char[] chars = sRelativePath.ToCharArray();
            zipStream.Write(BitConverter.GetBytes(chars.Length), 0, sizeof(int));
            foreach (char c in chars) zipStream.Write(BitConverter.GetBytes(c), 0, sizeof(char));

            //Compress file content
            byte[] bytes = File.ReadAllBytes(Path.Combine(sDir, sRelativePath));
            zipStream.Write(BitConverter.GetBytes(bytes.Length), 0, sizeof(int));
            zipStream.Write(bytes, 0, bytes.Length);
        }

        private delegate void ProgressDelegate(string sMessage);

        /// <summary>
        /// Reads one record written by CompressFile and writes it under sDir. Its only false return
        /// is when fewer than 4 bytes arrive for the next name length, which is how
        /// DecompressToDirectory finds the end. progress receives each stored name before the
        /// content is read.
        /// </summary>
        static bool DecompressFile(string sDir, GZipStream zipStream, ProgressDelegate progress)
        {
            //Decompress file name
            byte[] bytes = new byte[sizeof(Int32)];
            int Readed = zipStream.Read(bytes, 0, sizeof(Int32));
            if (Readed < sizeof(Int32)) return false;

            int iNameLen = BitConverter.ToInt32(bytes, 0);

            bytes = new byte[sizeof(char)];
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < iNameLen; i++)
            {
                ReadFully(zipStream, bytes, sizeof(char));
                char c = BitConverter.ToChar(bytes, 0);
                sb.Append(c);
            }
            string sFileName = sb.ToString();
            if (progress != null)
                progress(sFileName);

            //Decompress file content
            bytes = new byte[sizeof(Int32)];
            ReadFully(zipStream, bytes, sizeof(Int32));
            int iFileLen = BitConverter.ToInt32(bytes, 0);

            bytes = new byte[iFileLen];
            ReadFully(zipStream, bytes, bytes.Length);

            string sFilePath = Path.Combine(sDir, sFileName);
            // An entry that resolves outside sDir is read but not written, and returning true
            // moves on to the next record.
            if (!IsInsideDirectory(sDir, sFilePath))
                return true;

            string sFileDir = Path.GetDirectoryName(sFilePath);

            if (!Directory.Exists(sFileDir))
                Directory.CreateDirectory(sFileDir);

            using (FileStream outFile = new FileStream(sFilePath, FileMode.Create, FileAccess.Write, FileShare.None))
                outFile.Write(bytes, 0, iFileLen);

            return true;
        }

        /// <summary>
        /// Stream.Read may return fewer bytes than requested, so this loops until count bytes
        /// arrive or the stream ends, and returns how many were read.
        /// </summary>
        private static int ReadFully(Stream stream, byte[] buffer, int count)
        {
            int total = 0;
            while (total < count)
            {
                int n = stream.Read(buffer, total, count - total);
                if (n <= 0)
                    break;
                total += n;
            }
            return total;
        }

        /// <summary>
        /// Compares full paths case-insensitively against the base directory with a trailing
        /// separator added. "C:\out" therefore accepts "C:\out\a.txt" but rejects "C:\output\a.txt"
        /// and "C:\out\..\a.txt", which resolves to "C:\a.txt". An empty or null sDir means the
        /// current directory.
        /// </summary>
        private static bool IsInsideDirectory(string sDir, string sFilePath)
        {
            string sBaseDir = Path.GetFullPath(string.IsNullOrEmpty(sDir) ? "." : sDir);
            if (!sBaseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                sBaseDir += Path.DirectorySeparatorChar;
            string sFullPath = Path.GetFullPath(sFilePath);
            return sFullPath.StartsWith(sBaseDir, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// sInDir must be non-empty. Each stored name is the file path with sInDir and one
        /// separator cut off: "C:\in" and "C:\in\sub\a.txt" give DirLen 6 and "sub\a.txt".
        /// </summary>
        static void CompressDirectory(string sInDir, string sOutFile, ProgressDelegate progress)
        {
            string[] sFiles = Directory.GetFiles(sInDir, "*.*", SearchOption.AllDirectories);
            int Diriter = 0;
            if (sInDir[sInDir.Length - 1] == Path.DirectorySeparatorChar)
                Diriter = sInDir.Length;
            else
                Diriter = sInDir.Length + 1;

            int DirLen = Diriter;

            using (FileStream outFileStream = new FileStream(sOutFile, FileMode.Create, FileAccess.Write, FileShare.None))
            using (GZipStream zipStream = new GZipStream(outFileStream, CompressionMode.Compress))
            {
                foreach (string sFilePath in sFiles)
                {
                    string sRelativePath = sFilePath.Substring(DirLen);
                    if (progress != null)
                        progress(sRelativePath);
                    CompressFile(sInDir, sRelativePath, zipStream);
                }
            }
        }

        /// <summary>
        /// leaveOpen is true, so the outer using closes inFileStream. The loop has no body; each
        /// DecompressFile call consumes one record.
        /// </summary>
        static void DecompressToDirectory(string sCompressedFile, string sDir, ProgressDelegate progress)
        {
            using (FileStream inFileStream = new FileStream(sCompressedFile, FileMode.Open, FileAccess.Read, FileShare.None))
            using (GZipStream zipStream = new GZipStream(inFileStream, CompressionMode.Decompress, true))
            {
                while (DecompressFile(sDir, zipStream, progress)) ;
            }
        }

        /// <summary>Packs the folder dirname into zipname when that file is not there yet, else unpacks zipname into dirname.</summary>
        protected override bool CreateZipFile(string dirname, string zipname)
        {
            // The result is always true, and I/O errors propagate to the caller.
            if (!File.Exists(zipname))
                CompressDirectory(dirname, zipname, null);
            else
                DecompressToDirectory(zipname, dirname, null);
            return true;
        }

        /// <summary>
        /// errortext also selects the mode. The validation below sets it only on paths that return,
        /// so at the null test it still holds the caller's value. Null hands the send to
        /// SendMailClass on a new thread and returns false at once, with the outcome posted later
        /// to the form's log. Any other value sends synchronously and returns true on success.
        /// </summary>
        protected override bool SendMailAndFile(string from, string to, string cc, string attachmentFilename, string subject, string body,
            string smtp, int port, string username, string password, bool enssl, ref string errortext)
        {
            bool result = false;
            MailMessage theMsg = null;
            System.Net.Mail.SmtpClient mailClient = null;
            try
            {
                if (from.Length == 0)
                    errortext = CommonText.TextIncorrectData + ": Send from";

                if (to.Length == 0)
                    errortext = CommonText.TextIncorrectData + ": Send to";

                if (smtp.Length == 0)
                    errortext = CommonText.TextIncorrectData + ": Smtp";

                if (from.Length == 0 || to.Length == 0 || smtp.Length == 0)
                    return false;

                if (errortext == null)
                {
                    // theSendMailClass holds only the latest worker; each call replaces the
                    // reference without waiting for a running send.
                    theSendMailClass = new SendMailClass(this, attachmentFilename, subject, body);
                    theSendMailClass.SendFrom = from;
                    theSendMailClass.SendTo = to;
                    theSendMailClass.SendCc = cc;
                    theSendMailClass.SendSmtp = smtp;
                    theSendMailClass.SendPort = port;
                    theSendMailClass.SendEnSsl = enssl;
                    theSendMailClass.Username = username;
                    theSendMailClass.Password = password;
                    Thread theSM = new Thread(theSendMailClass.DoWork);
                    theSM.Name = "threadSendEmail";
                    theSM.Priority = ThreadPriority.Normal;

                    theSM.Start();

                    // result is still false here, although the send has only been started.
                    return result;
                }


                theMsg = new MailMessage();
                theMsg.From = new System.Net.Mail.MailAddress(from);
                theMsg.To.Add(new System.Net.Mail.MailAddress(to));
                if (cc.Length > 0)
                    theMsg.CC.Add(new System.Net.Mail.MailAddress(cc));

                if (theMsg.HeadersEncoding == null)
                    theMsg.HeadersEncoding = System.Text.Encoding.UTF8;

                theMsg.Subject = subject;
                if (body == null)
                    theMsg.Body = "";
                else
                    theMsg.Body = body;

                if (attachmentFilename != null)
                    theMsg.Attachments.Add(new Attachment(attachmentFilename));

                mailClient = new System.Net.Mail.SmtpClient(smtp);

                mailClient.Port = port;
                mailClient.Timeout = 300000; // 300=5minutes default
                mailClient.EnableSsl = enssl;

                if (username != null)
                {
                    System.Net.NetworkCredential mailAuthentication =
                        new System.Net.NetworkCredential(username, password);
                    mailClient.Credentials = mailAuthentication;
                }

                mailClient.Send(theMsg);
                // Disposing the attachments right after Send releases the file handle; theMsg
                // itself is disposed in finally.
                theMsg.Attachments.Dispose();   // lets go of the attached file

                result = true;
            }
            catch (Exception exmail)
            {
                // When present, the inner exception's message is appended after a line break.
                if (exmail.InnerException == null)
                    errortext = exmail.Message;
                else
                    errortext = exmail.Message + "\r\n" + exmail.InnerException.Message;
                return result;
            }
            finally
            {
                if (theMsg != null)
                    theMsg.Dispose();
                IDisposable disposableClient = mailClient as IDisposable;
                if (disposableClient != null)
                    disposableClient.Dispose();
            }

            return result;
        }

        public override IEnumerable<string> GetRecycleBinFilenames()
        {
            return base.GetRecycleBinFilenames();
        }

        /// <summary>
        /// Rebuilds three parallel lists so that index i in each one holds the bounds, primary flag
        /// and working area of Screen.AllScreens[i] before the base check runs.
        /// </summary>
        protected override void CheckLocationSize()
        {
            Config.ScreenExtList.Clear();
            Config.ScreenExtListPrim.Clear();
            Config.ScreenExtListWork.Clear();
            if (Screen.AllScreens.Length != 0)
            {
                for (int i = 0; i < Screen.AllScreens.Length; i++)
                {
                    Config.ScreenExtList.Add(Screen.AllScreens[i].Bounds);
                    Config.ScreenExtListPrim.Add(Screen.AllScreens[i].Primary);
                    Config.ScreenExtListWork.Add(Screen.AllScreens[i].WorkingArea);
                }
            }

            base.CheckLocationSize();
        }

        private const int WS_MINIMIZEBOX = 131072;
        private const int CS_DBLCLKS = 8;
        /// <summary>
        /// Adds the minimize-box window style, and the class style that delivers double-click
        /// messages, on top of what the base class sets.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;
                createParams.Style |= WS_MINIMIZEBOX;    // Let us have a minimize box
                createParams.ClassStyle |= CS_DBLCLKS;
                return createParams;
            }
        }

        /// <summary>
        /// Forwards the dropped paths, and the effect set in DragEnter as an int, to
        /// VELRETOREventClass.
        /// </summary>
        private void SoftKeyForm_DragDrop(object sender, DragEventArgs e)
        {
            VELRETOREventClass.EventDragDropFire((string[])e.Data.GetData(DataFormats.FileDrop, false), (int)e.Effect);
        }

        private void SoftKeyForm_DragOver(object sender, DragEventArgs e)
        {

        }

        private void SoftKeyForm_DragLeave(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Only file drops are accepted, as a copy; anything else shows the no-drop cursor.
        /// </summary>
        private void SoftKeyForm_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }

        private bool bLastStateMin;
        private bool callminimizedRun;
        /// <summary>
        /// While the flag is set, OnResize does not call CallMinimized(true) again for a resize
        /// raised inside base.CallMinimized.
        /// </summary>
        public override void CallMinimized(bool bminim)
        {
            callminimizedRun = true;
            base.CallMinimized(bminim);
            callminimizedRun = false;
        }

        /// <summary>
        /// Minimizing sets bLastStateMin and calls CallMinimized(true). The next resize first calls
        /// CallMinimized(false) and clears the flag, then calls CallMinimized(true) again only if
        /// the window is still minimized.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (bLastStateMin == true)
            {
                CallMinimized(false);
                bLastStateMin = false;
            }

            if (this.WindowState == FormWindowState.Minimized)
            {
                bLastStateMin = true;
                if (!callminimizedRun)
                    CallMinimized(true);
            }
            base.OnResize(e);
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            SetNewLocation();
            base.OnLocationChanged(e);
        }

        /// <summary>
        /// TextProcessInfo is cleared and filled by the base class, then extended with this form's
        /// resource text, which is rebuilt at most once per second (10000000 ticks of 100 ns).
        /// </summary>
        public override void GetTextProcessInfo()
        {
            TextProcessInfo = "";
            base.GetTextProcessInfo();

            if (DateTime.Now.Ticks - 10000000 > lastcallrefresh)
            {
                lastcallrefresh = DateTime.Now.Ticks;

                if (proc == null)
                {
                    proc = Process.GetCurrentProcess();
                }
                else
                {
                    proc.Refresh();
                }

                // Config receives the values in KB: 52428800 bytes gives 51200.
                Config.ValueMemProcess = proc.WorkingSet64 / 1024;
                Config.ValueMemPagedProcess = proc.PagedMemorySize64 / 1024;

                double cpulast = -1;
                string sCpuUsage = "";
                // The first sample only sets the baseline. Later samples divide the CPU time used
                // by the wall time since the previous sample: 500 ms of CPU over 1000 ms gives
                // 50.00%, and with 4 processors a second figure of 12.50%.
                if (lastTime.Ticks == 0)
                {
                    lastTime = System.DateTime.Now;
                    lastTotalProcessorTime = proc.TotalProcessorTime;
                }
                else
                {
                    curTime = System.DateTime.Now;
                    curTotalProcessorTime = proc.TotalProcessorTime;
                    cpulast = (curTotalProcessorTime.TotalMilliseconds - lastTotalProcessorTime.TotalMilliseconds)
                               / curTime.Subtract(lastTime).TotalMilliseconds;
                    sCpuUsage = sCpuUsage + (cpulast * 100).ToString("F2", nfiDef) + "% ";
                    if (Environment.ProcessorCount > 1)
                        sCpuUsage = sCpuUsage + (cpulast * 100 / Convert.ToDouble(Environment.ProcessorCount)).ToString("F2", nfiDef) + "% ";
                    lastTime = curTime;
                    lastTotalProcessorTime = curTotalProcessorTime;
                }

                long divval = 1024 * 1024;
                // The working set is shown with one decimal; the other figures use integer
                // division, so 3000000 bytes shows as 2 MB.
                textinfoforproc = "Mem: " + ((double)proc.WorkingSet64 / (double)divval).ToString("F1", nfiDef) + "MB max: " + (proc.PeakWorkingSet64 / divval).ToString()
                   + "MB priv: " + (proc.PrivateMemorySize64 / divval) + "MB\r\nPaged: " + (proc.PagedMemorySize64 / divval) + "MB max: " + (proc.PeakPagedMemorySize64 / divval)
                   + "MB virt: " + (proc.VirtualMemorySize64 / divval) + "MB max: " + (proc.PeakVirtualMemorySize64 / divval) + "MB";

                textinfoforproc += ("\r\nCPU: " + sCpuUsage + "Threads: " + proc.Threads.Count + " Base Priority: " + proc.BasePriority + " KernelTime: " + proc.PrivilegedProcessorTime
                   + " Aff: " + proc.ProcessorAffinity.ToString() + " TotalTime: " + proc.TotalProcessorTime + " UserTime: " + proc.UserProcessorTime);

                // Flags 0, 1, 2 and 4 request the current GDI objects, the current USER objects
                // and the peak of each, as the field names say.
                uGdi = GetGuiResources(proc.Handle, 0);
                uUser = GetGuiResources(proc.Handle, 1);
                uGdiPeak = GetGuiResources(proc.Handle, 2);
                uUserPeak = GetGuiResources(proc.Handle, 4);
                textinfoforproc += ("\r\nGDI obj: " + uGdi + " user obj: " + uUser + " GDIpeak: " + uGdiPeak + " userpeak: " + uUserPeak
                       + " handles: " + proc.HandleCount);

                // Stamped again after the slow work, so the one-second gap counts from the end of
                // this refresh.
                lastcallrefresh = DateTime.Now.Ticks;
            }

            TextProcessInfo += (textinfoforproc);
        }

        /// <summary>
        /// For type 0, a TextBox is replaced by a RichTextBox in the same parent that takes over
        /// its bounds, font, name, anchor, dock and tab index. The old box is detached and the ref
        /// argument updated, so the base class sees the new control. control must already have a
        /// parent.
        /// </summary>
        public override void SetControlType(int type, ref Control control)
        {
            if (control is TextBox && type == 0)
            {
                RichTextBox debugRb = new RichTextBox();
                debugRb.Bounds = control.Bounds;
                debugRb.Font = control.Font;
                debugRb.Name = control.Name;
                debugRb.Anchor = control.Anchor;
                debugRb.Dock = control.Dock;
                control.Parent.Controls.Add(debugRb);
                debugRb.TabIndex = control.TabIndex;

                control.Parent = null;
                control = debugRb;
            }

            base.SetControlType(type, ref control);
        }

        /// <summary>
        /// DoubleBuffered is a protected property of Control, so it is set through reflection with
        /// the NonPublic binding flag.
        /// </summary>
        private static void SetDoubleBuffered(Control control)
        {
            // Set the value of the double-buffering style bits to true.
            typeof(Control).InvokeMember("DoubleBuffered",
               System.Reflection.BindingFlags.SetProperty | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic,
               null, control, new object[] { true });
        }

        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is created in InitializeComponent and is disposed only on an explicit
            // Dispose, not from the finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Dpi;
        }
        #endregion
    }
}
