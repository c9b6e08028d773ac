/*
 * Provides a small top-most window that runs the connection to the real-time kernel on a
 * background thread while a timer reports progress. OnLoad starts LoadingThread and a 100 ms
 * timer. The worker initialises the interface, waits for the connection, and for remote kernels
 * maps network drives. It publishes progress through LoadStepReq, MapError, DoClose and Exiting.
 * On the UI thread the timer turns these fields into label text, moves the progress bar, and sets
 * DialogResult to OK or Abort. Abort and closing the window set Exiting, which the worker's wait
 * loops test.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using VELRETORInternal;

namespace AlnoTo
{
    public class ConnStatus : System.Windows.Forms.Form
    {
        /// <summary>
        /// A background thread, so a worker stuck in a wait loop does not keep the process alive.
        /// </summary>
        private System.Threading.Thread WorkerThread;
        /// <summary>
        /// When true, the worker waits for Interface.Connected before moving on to path lookup.
        /// </summary>
        private bool fCheckConnection = true;

        /// <summary>
        /// Passed to Interface.Init. For INtimeLocal, true means a single attempt and false means
        /// retrying until success.
        /// </summary>
        private bool DoStartRt = false;
        /// <summary>
        /// Set by the worker on success, and also on failures together with Exiting. The timer
        /// reports OK only when DoClose is set without Exiting.
        /// </summary>
        private bool DoClose = false;

        /// <summary>
        /// Direction of the progress bar's back-and-forth sweep.
        /// </summary>
        private bool ReverseStep = false;
        /// <summary>
        /// Written by the worker. LoadStep holds the value last shown, so the label is rebuilt only
        /// when the two differ. The worker uses 1 for init, 4 for waiting for the kernel, 2 for
        /// path lookup, 3 and 5 for mapping, and 12 for a name error.
        /// </summary>
        private int LoadStepReq = 0;
        private int LoadStep = 0;
        private string RemoteName = "";
        private string Localname = "";
        private string LocalProgName = "";
        private string RemoteProgName = "";

        /// <summary>
        /// Last seen value of Interface.RegisteringApp. A change forces the step-1 label to be
        /// rebuilt.
        /// </summary>
        private bool RegAppOldVal = false;
        private bool Exiting = false;
        /// <summary>
        /// MapError is written by TryToMapRemoteDir. LastMapError is the value already shown, so a
        /// new error code triggers a label refresh.
        /// </summary>
        private uint LastMapError = 0;
        private uint MapError = 0;
        private CommInterface.eLoadSt LastLoadState = CommInterface.eLoadSt.NotConnected;
        /// <summary>
        /// DateTime tick value at which the INtimeLocal countdown shown in the label reaches zero.
        /// </summary>
        private long INtimeLocWaitEndTim = 0;

        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Timer timer1;

        private System.ComponentModel.IContainer components;

        public ConnStatus(bool iStartRt)
        {
            DoStartRt = iStartRt;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            progressBar1.Minimum = 0;
            progressBar1.Maximum = 100;
            progressBar1.Value = 0;
            // Uses the main control's caption as the window title when it is non-empty.
            if ((AutoRefresh.MainControlText != null) && (AutoRefresh.MainControlText.Length > 0))
            {
                Text = AutoRefresh.MainControlText;
            }
        }
        public bool CheckConnection
        {
            get { return fCheckConnection; }
            set { fCheckConnection = value; }
        }

        private void LoadingThread()
        {
            try
            {
                // INtimeLocal needs no drive mapping. A failed Init leads to Abort. When DoStartRt
                // is false, Init is retried every 100 ms until it succeeds or Exiting is set.
                if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
                {
                    bool InitOK = false;
                    if (DoStartRt) InitOK = VELRETORInternal.Interface.Init(DoStartRt);
                    else
                        while (!InitOK && !Exiting)
                        {
                            InitOK = VELRETORInternal.Interface.Init(DoStartRt);
                            Thread.Sleep(100);
                        }
                    if (InitOK)
                    {
                        DoClose = true;
                    }
                    else Exiting = true;
                }
                else if (Interface.CommInterfaceType != Interface.eVELRETORRtType.LinuxRemote)
                {
                    LoadStepReq = 1;
                    bool bstatus = false;
                    // Retries Init every 100 ms. Exiting stops the loop.
                    while (!bstatus && !Exiting)
                    {
                        bstatus = VELRETORInternal.Interface.Init(DoStartRt);
                        System.Threading.Thread.Sleep(100);
                    }

                    if (Exiting) return;
                    if (fCheckConnection)
                    {
                        // Spins without sleeping until Connected becomes true or Exiting is set.
                        LoadStepReq = 4;
                        do
                        {
                        } while (!VELRETORInternal.Interface.Connected && !Exiting);
                    }
                    if (Exiting) return;
                    LoadStepReq = 2;
                    if (Interface.CommInterfaceType != Interface.eVELRETORRtType.LinuxRemote)
                    {
                        // Only these two interface types map network drives. The others go
                        // straight to DoClose.
                        if (Interface.CommInterfaceType == Interface.eVELRETORRtType.VELRETOR202 || Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeRemote)
                        {
                            Localname = "";
                            LocalProgName = "";
                            RemoteName = "";
                            // LocalDrive and ServerName are passed -1, so failed queries are
                            // retried until a name arrives or Exiting is set. LocalProgDriver is
                            // passed 3, so three empty results end the search.
                            TryToGetPath(ref Localname, Interface.eDirType.LocalDrive, -1);
                            TryToGetPath(ref LocalProgName, Interface.eDirType.LocalProgDriver, 3);
                            TryToGetPath(ref RemoteName, Interface.eDirType.ServerName, -1);
                            if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeRemote)
                            {
                                // Suffixes are appended without a separator. For a server name S,
                                // the program share becomes "SNCPrograms" and the main share
                                // "SVELRETOR".
                                if (RemoteName.Length > 0)
                                {
                                    RemoteProgName = RemoteName + "NCPrograms";
                                    RemoteName += "VELRETOR";
                                }
                            }
                            else if (Interface.CommInterfaceType == Interface.eVELRETORRtType.VELRETOR202)
                            {
                                if (RemoteName.Length > 0)
                                {
                                    RemoteProgName = RemoteName + "sc2";
                                    RemoteName += "sc1";
                                }
                            }
                            // On a missing name the worker shows error step 12 and then spins
                            // until Exiting. DoClose is never set, so the error text stays visible
                            // until the window is aborted or closed.
                            if ((RemoteName.Length == 0) || (Localname.Length == 0) || (Localname == "\\"))
                            {
                                LoadStepReq = 12;
                                while (!Exiting) ;
                                return;
                            }
                            if (Exiting)
                            {
                                return;
                            }
                            LoadStepReq = 3;
                            Win32API.eDriveType DriveType = Win32API.GetDriveType(Localname + "\\");
                            // Stops when the local name exists as a directory on a drive of known
                            // type that is not remote. A missing or already remote drive letter
                            // continues to mapping.
                            if ((DriveType != Win32API.eDriveType.REMOTE) && (Directory.Exists(Localname)) && ((uint)DriveType != 0))
                            {
                                MessageBox.Show("Invalid Drive name: \"" + Localname + "\"\r\n", "AlnoTo");
                                DoClose = true;
                                Exiting = true;
                                return;
                            }
                            // Credentials stay empty except for INtimeRemote.
                            string uName = "";
                            string passw = "";
                            if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeRemote)
                            {
                                string sServStr = "";
                                TryToGetPath(ref sServStr, Interface.eDirType.ServerName, 2);
                                // The user name is the server name with every backslash removed,
                                // followed by a fixed account suffix.
                                sServStr = sServStr.Replace("\\", "");
                                sServStr += "\\VellaNex";
                                uName = sServStr;
                                passw = "<share-password>";
                            }
                            // Any nonzero result from mapping aborts the dialog, including the
                            // 0xFFFFFFFF sentinel.
                            if (TryToMapRemoteDir(Localname, RemoteName, uName, passw) != 0)
                            {
                                DoClose = true;
                                Exiting = true;
                                return;
                            }
                            // The program drive is mapped only when a name other than the root "\"
                            // was returned.
                            if ((LocalProgName.Length > 0) && (LocalProgName != "\\"))
                            {
                                LoadStepReq = 5;
                                if (TryToMapRemoteDir(LocalProgName, RemoteProgName, uName, passw) != 0)
                                {
                                    DoClose = true;
                                    Exiting = true;
                                    return;
                                }
                            }
                        }
                    }
                    if (Exiting)
                    {
                        return;
                    }
                    DoClose = true;
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show("VELRETORCommInit exception: " + exc);
                DoClose = true;
                Exiting = true;
            }
        }
        protected override void OnLoad(EventArgs e)
        {
            if (System.Environment.OSVersion.Platform != PlatformID.WinCE) FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.OnLoad(e);
            // Places the window in the bottom-right corner, 8 pixels inside the primary screen's
            // working area.
            Location = new Point(Screen.PrimaryScreen.WorkingArea.Width - this.Width - 8, Screen.PrimaryScreen.WorkingArea.Height - this.Height - 8);

            try
            {
                // The timer polls the worker's fields every 100 ms on the UI thread.
                timer1.Interval = 100;
                timer1.Enabled = true;
                WorkerThread = new Thread(new ThreadStart(LoadingThread));
                if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal) WorkerThread.Name = "VELRETOR204_Init";
                else WorkerThread.Name = "VELRETOR202_Connect";
                WorkerThread.Priority = ThreadPriority.Normal;
                WorkerThread.IsBackground = true;
                WorkerThread.Start();
            }
            catch
            { ;}
        }
        /// <summary>
        /// Returns whether a name was obtained. For INtimeLocal it returns false without touching
        /// oName. A name ending in ":\" is shortened, so "Z:\" becomes "Z:".
        /// </summary>
        private bool TryToGetPath(ref string oName, Interface.eDirType iDirType, sbyte iMaxTryCount)
        {
            if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
            {
                return false;
            }
            sbyte TryCount = 3;
            if (iMaxTryCount > 0) TryCount = iMaxTryCount;
            bool Result = false;
            do
            {
                Result = Interface.GetPathCE(ref oName, iDirType);
                // With iMaxTryCount -1, only successful but empty answers use up a try. Failed
                // calls repeat until a name arrives or Exiting is set.
                if (Result || iMaxTryCount > 0)
                {
                    if (oName == "") TryCount--;
                }
                Thread.Sleep(50);
                if (Result && (oName != "")) break;
            } while (TryCount > 0 && !Exiting);

            if (oName.EndsWith(@":\"))
            {
                oName = oName.Replace(@":\", ":");
            }

            return oName.Length > 0;
        }

        /// <summary>
        /// Returns 0 once the drive is mapped and 0xFFFFFFFF for INtimeLocal. Otherwise it retries
        /// every 200 ms until success or Exiting, and then returns the last error code.
        /// </summary>
        private uint TryToMapRemoteDir(string iLocalDrive, string iRemoteName, string iUsr, string iPsw)
        {
            if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
            {
                return 0xFFFFFFFF;
            }
            bool Result = false;
            uint uiResult = 0;
            uint uiResult2 = 0;
            bool bDiscARetry = false;
            string sSetName = "";
            while (!Result && !Exiting)
            {
                try
                {
                    uiResult = Win32API.MapRemoteDir(iRemoteName, iLocalDrive, iUsr, iPsw);
                    // Code 1200 ends the loop at once with that code, so the caller aborts.
                    if (uiResult == 1200) //invalid drive
                    {
                        MessageBox.Show("Invalid Drive: \"" + iLocalDrive + "\"\r\n", "AlnoTo");
                        Result = false;
                        break;
                    }
                    // For these three codes, the existing mapping is accepted as success when the
                    // drive already points to the requested remote name and has subdirectories or
                    // files, or simply exists.
                    if (uiResult == 1202 || uiResult == 85 || uiResult == 1920)
                    {
                        if(Win32API.GetRemoteDir(iLocalDrive, ref sSetName) == 0)
                        {
                            if (sSetName == iRemoteName)
                            {
                                string[] subdirEntries;
                                subdirEntries = Directory.GetDirectories(iLocalDrive);
                                if (subdirEntries.Length > 0)
                                {
                                    Result = true;
                                    uiResult = 0;
                                    break;
                                }
                                else
                                {
                                    string[] subfileEntries;
                                    subfileEntries = Directory.GetFiles(iLocalDrive);
                                    if (subfileEntries.Length > 0 || Directory.Exists(iLocalDrive))
                                    {
                                        Result = true;
                                        uiResult = 0;
                                        break;
                                    }
                                }
                            }
                        }
                        // Only once per call, a drive that is currently remote is unmapped, so a
                        // later attempt can map it afresh.
                        if (!bDiscARetry)
                        {
                            Win32API.eDriveType d;
                            d = Win32API.GetDriveType(iLocalDrive + "\\");
                            if (d == Win32API.eDriveType.REMOTE)
                            {
                                uiResult2 = Win32API.UnmapRemoteDir(iLocalDrive);
                            }
                            bDiscARetry = true;
                        }
                    }

                }
                catch 
                { ; }
                // Published so the timer can show the error text. An exception leaves uiResult at
                // the value from the last MapRemoteDir call.
                MapError = uiResult;
                Result = (uiResult == 0);
                Thread.Sleep(200);
            }
            return uiResult;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // An exit request takes priority over success, because the worker sets both flags on
            // failure. Assigning DialogResult closes a modal form. A modeless INtimeLocal window
            // is closed explicitly.
            if (DoClose && !Exiting)
            {
                DialogResult = DialogResult.OK;
                if ((Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal) && !Modal)
                {
                    Close();
                }
            }
            else if (Exiting)
            {
                DialogResult = DialogResult.Abort;
                if ((Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal) && !Modal)
                {
                    Close();
                }
            }
            // The INtimeLocal branch shows the interface load state instead of stepping the
            // progress bar.
            if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
            {
                CommInterface.eLoadSt loadState = VELRETORInternal.Interface.LoadState;
                if (LastLoadState != loadState)
                {
                    if (loadState == CommInterface.eLoadSt.LookupINtimeLocation)
                    {
                        // 18,000,000 ticks of 100 ns each equal 1.8 s. The label divides the
                        // remaining ticks by 10,000,000, so the countdown shows 1 s and then 0 s.
                        INtimeLocWaitEndTim = DateTime.Now.Ticks + 18000000;
                    }
                    label1.Text = loadState.ToString();
                    LastLoadState = loadState;
                }
                else
                {
                    if (LastLoadState == CommInterface.eLoadSt.LookupINtimeLocation)
                    {
                        label1.Text = loadState.ToString() + " " + ((INtimeLocWaitEndTim - DateTime.Now.Ticks) / 10000000).ToString() + " s";
                    }
                }
            }
            else
            {
                // The value moves one step per tick between 0 and 100. At 100 ms per tick a
                // one-way sweep takes about 10 s.
                if (ReverseStep)
                {
                    if (progressBar1.Value > progressBar1.Minimum) progressBar1.Value--;
                    else ReverseStep = false;
                }
                else
                {
                    if (progressBar1.Value < progressBar1.Maximum) progressBar1.Value++;
                    else ReverseStep = true;
                }
                // The label is rebuilt only when the step, the registering state or the map error
                // changed since the last tick.
                if (LoadStep != LoadStepReq || RegAppOldVal != VELRETORInternal.Interface.RegisteringApp || MapError != LastMapError)
                {
                    switch (LoadStepReq)
                    {
                        case 1:
                            if (VELRETORInternal.Interface.RegisteringApp) label1.Text = "Registering application...";
                            else label1.Text = "Waiting for VELRETORCommTray...";
                            break;
                        case 2:
                            label1.Text = "Connecting to remote directory...";
                            break;
                        case 3:
                            label1.Text = "Mapping \"" + RemoteName + "\" to \"" + Localname + "\"...";
                            break;
                        case 4:
                            label1.Text = "Waiting for Rt kernel...";
                            break;
                        case 5:
                            label1.Text = "Mapping \"" + RemoteProgName + "\" to \"" + LocalProgName + "\"...";
                            break;
                        case 12:
                            label1.Text = "Mapping name error! (\"" + RemoteName + "\" \"" + Localname + "\"";
                            break;
                        case 15:
                            label1.Text = "Mapping name error! (\"" + RemoteProgName + "\" \"" + LocalProgName + "\"";
                            break;
                    }
                    RegAppOldVal = VELRETORInternal.Interface.RegisteringApp;
                    LoadStep = LoadStepReq;
                    // Win32Exception built from the code supplies the system's message text for
                    // that error number.
                    if (MapError != 0) label1.Text += "\r\nLast error: (" + MapError + ") " + new Win32Exception((int)MapError).Message.ToString();
                    LastMapError = MapError;
                }
            }
        }
        /// <summary>
        /// The worker's loops stop and the next timer tick sets DialogResult to Abort.
        /// </summary>
        public void Abort()
        {
            Exiting = true;
        }
        protected override void OnClosing(CancelEventArgs e)
        {
            // Setting Exiting here also stops the worker when the user closes the window.
            Exiting = true;

            base.OnClosing(e);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnStatus));
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar1.MarqueeAnimationSpeed = 40;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // ConnStatus
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressBar1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConnStatus";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
