/*
 * Drives the real-time side startup on a background thread and reports its progress.
 * StartRtLoadProcess starts SystemStartThreadMain, which runs RtStartingThreadMain to initialise
 * the interface for local INtime, or to connect and map network drives for other interface types.
 * On success it reads the INtime version, remaps the control-panel path, sets fRtLoaded, signals
 * RtProcessLoaded and raises SystemLoaded; on failure it shows or raises an error message. Callers
 * of GetRtLoadState poll RefreshLoadState for progress text, while static flags such as Exiting,
 * fLoadStepReq and RtStartingState are shared between these threads. ShutdownRT tears the
 * interface down, waiting a bounded time for local INtime parts to stop.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using INtime;
using VELRETORInternal;

using AlnoTo.Direct.Common;


namespace AlnoTo.Common
{
    public static class SystemStart
    {

        #region Public global variables

        /// <summary>
        /// When true, StartRtLoadProcess also opens the internal RtLoadState dialog on its own
        /// thread; it must be set before that call to take effect.
        /// </summary>
        public static bool ShowRtLoadProcessState
        {
            get { return fShowRtLoadProcessState; }
            set { fShowRtLoadProcessState = value; }
        }

        /// <summary>
        /// Non-null while a start thread is recorded, and StartRtLoadProcess refuses to start
        /// another while it is set. Only the successful path of SystemStartThreadMain clears it, so
        /// after an aborted start further calls to StartRtLoadProcess return false.
        /// </summary>
        private static Thread hRtStartThread = null;
        /// <summary>
        /// Set while the internal load window thread runs; that thread clears it once its dialog
        /// has closed.
        /// </summary>
        private static Thread hShowWindowThread = null;

        /// <summary>
        /// Manual-reset event: once Set, every current and later waiter passes until
        /// StartRtLoadProcess resets it for the next run.
        /// </summary>
        private static ManualResetEvent RtProcessLoaded = new ManualResetEvent(false);
        /// <summary>
        /// Passed to Interface.Init. For local INtime, false makes the start thread retry Init
        /// every 100 ms until it succeeds or is aborted.
        /// </summary>
        private static bool DoStartRt = false;

        #endregion Public global variables

        #region Access CommInterfaceRT openstart variables

        /// <summary>
        /// Blocks with no timeout until RtProcessLoaded is set, by either the success or the
        /// failure path of the start thread, or by RefreshLoadStateMain. It returns true once
        /// signalled.
        /// </summary>
        public static bool WaitForRtLoadEndEvent()
        {
            return RtProcessLoaded.WaitOne();
        }

        /// <summary>
        /// The retry and wait loops of the start thread check Exiting and return, which sends
        /// SystemStartThreadMain down its error path. SystemStartThreadMain clears Exiting when it
        /// begins, so an abort requested before that thread runs has no effect.
        /// </summary>
        public static void AbortRtLoad()
        {
            Exiting = true;
        }

        #endregion Access CommInterfaceRT openstart variables

        #region INtime environment variables

        public static string INtimeVersion
        {
            get { return fINtimeVersion; }
        }


        /// <summary>
        /// Last load state turned into text; GetRtStartState compares against it so the message
        /// only changes when the state does.
        /// </summary>
        static CommInterface.eLoadSt LastLoadState = CommInterface.eLoadSt.NoLoad;
        /// <summary>
        /// Deadline in DateTime ticks for the countdown shown while the INtime location lookup
        /// runs.
        /// </summary>
        static long INtimeLocWaitEndTim = 0;



        /// <summary>
        /// True from the start of SystemStartThreadMain until a successful start. It makes
        /// RefreshLoadState report the start-step text instead of loader progress.
        /// </summary>
        static bool RtStartingState = false;
        static string fINtimeVersion = "";
        /// <summary>
        /// Filled by GetRtLoader_Status. RefreshLoadStateMain keeps polling while the maximum
        /// exceeds the value, and the initial 10 and 0 make that loop run at first.
        /// </summary>
        static int ProgressbarMaxVal = 10;
        static int ProgressbarVal = 0;
        static string ActLoadString = "";
        /// <summary>
        /// Error text collected by the start steps. It is shown when a start fails after step 1,
        /// and GetRtStartState appends the last mapping error to it.
        /// </summary>
        static string fRtLoadErrorMessage = "";
        static bool ProgressbarMarquee = true;
        private static Direct.Common.SystemStart.eRTModule ActLoadTextId = Direct.Common.SystemStart.eRTModule.NoActiveModule;
        static bool fRtLoaded = false;
        static bool DoClose = false;
        static bool fCheckConnection = true;
        /// <summary>
        /// Step the start thread has reached: 1 init, 2 resolving paths, 3 mapping, 4 waiting for
        /// connection, 5 mapping the program drive, 4+8 name error. fLoadStep is the step last
        /// turned into a message.
        /// </summary>
        private static int fLoadStepReq = 0;
        private static int fLoadStep = 0;
        /// <summary>
        /// Last RegisteringApp value seen, so the step 1 text is rebuilt when registration starts
        /// or stops.
        /// </summary>
        private static bool RegAppOldVal = false;
        /// <summary>
        /// Shared abort and failure flag. AbortRtLoad and failing start steps set it, and every
        /// wait loop checks it.
        /// </summary>
        static bool Exiting = false;
        static string RemoteName = "";
        static string Localname = "";
        static string LocalProgName = "";
        static string RemoteProgName = "";
        /// <summary>
        /// MapError holds the result of the latest drive-map attempt; GetRtStartState compares it
        /// to LastMapError to add error text once per change.
        /// </summary>
        static uint LastMapError = 0;
        static uint MapError = 0;
        static bool Res = false;
        static bool fRemapSuccess = false;

        private static bool fShowRtLoadProcessState = true;
        private static RtLoadState InternalLoadWindow = null;

        #endregion Load environment variables

        private delegate int RefreshDisplayDelegate();

        /// <summary>
        /// Queries the version only for INtimeLocal and fills fINtimeVersion through ref. It
        /// returns true only when the ntx call returns 0, and any exception gives false.
        /// </summary>
        private static bool GetINtimeVersion()
        {
			bool retval = false;

			if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
            {
                try
                {
                    string error = "";
                    uint ret = ntxAPI.GetINtimeVersion(ref fINtimeVersion, ref error);
                    retval = (ret == 0);
                }
                catch { retval = false; }
            }
            else
                return false;

			return retval;
        }



        #region Public information for loading progress and state
        public static bool RtLoaded
        {
            get { return fRtLoaded; }
        }

        public static bool RemapSuccess
        {
            get { return fRemapSuccess; }
        }

        /// <summary>
        /// LoadStepReq is the step the start thread is in; LoadStep lags behind until
        /// GetRtStartState has produced text for that step.
        /// </summary>
        public static int LoadStepReq
        {
            get { return fLoadStepReq; }
        }

        public static int LoadStep
        {
            get { return fLoadStep; }
        }

        public delegate void LoadStateChangedDelegate(bool iProgressbarMarquee, int iProgressBarVal, int iProgressBarMaxVal,
                                                      string iLoadString, EventArgs e);
        static LoadStateChangedDelegate _rLoadStateChanged;

        public static event LoadStateChangedDelegate LoadStateChanged
        {
            add { _rLoadStateChanged += value; }
            remove { _rLoadStateChanged -= value; }
        }
        /// <summary>
        /// With MainControl set, the handlers run on the UI thread through Invoke with a packed
        /// argument array; otherwise they run directly. Exceptions from handlers or from Invoke are
        /// swallowed.
        /// </summary>
        private static void LoadStateChangedFire(bool iProgressbarMarquee, int iProgressBarVal, int iProgressBarMaxVal,
                                                 string iLoadString, EventArgs e)
        {
            try
            {
                if (_rLoadStateChanged != null)
                {
                    if (AutoRefresh.MainControl != null)
                    {
                        //refresh display in main thread
                        object[] arg3 = { iProgressbarMarquee, iProgressBarVal, iProgressBarMaxVal, iLoadString, new EventArgs() };
                        AutoRefresh.MainControl.Invoke(_rLoadStateChanged, arg3);
                    }
                    else
                        _rLoadStateChanged(iProgressbarMarquee, iProgressBarVal, iProgressBarMaxVal, iLoadString, new EventArgs());
                }
            }
            catch { }
        }


        public delegate void SystemLoadedDelegate(EventArgs e);
        static SystemLoadedDelegate _rSystemLoaded;

        public static event SystemLoadedDelegate SystemLoaded
        {
            add { _rSystemLoaded += value; }
            remove { _rSystemLoaded -= value; }
        }
        /// <summary>
        /// Raised from the start thread after a successful start, on the UI thread when MainControl
        /// exists. Handler exceptions are swallowed.
        /// </summary>
        private static void SystemLoadedFire()
        {
            try
            {
                if (_rSystemLoaded != null)
                {
                    if (AutoRefresh.MainControl != null)
                    {
                        //refresh display in main thread
                        object[] arg3 = { new EventArgs() };
                        AutoRefresh.MainControl.Invoke(_rSystemLoaded, arg3);
                    }
                    else
                        _rSystemLoaded(new EventArgs());
                }
            }
            catch { }
        }
        public delegate void SystemStartErrorDelegate(bool iExitProcess, string iErrorString, EventArgs e);
        static SystemStartErrorDelegate _rSystemStartError;

        public static event SystemStartErrorDelegate SystemStartError
        {
            add { _rSystemStartError += value; }
            remove { _rSystemStartError -= value; }
        }
        /// <summary>
        /// Raised only on a failed start when no internal load window is open; the window shows its
        /// own message box instead.
        /// </summary>
        private static void SystemStartErrorFire(bool iExitProcess, string iErrorString)
        {
            try
            {
                if (_rSystemStartError != null)
                {
                    if (AutoRefresh.MainControl != null)
                    {
                        //refresh display in main thread
                        object[] arg3 = { iExitProcess, iErrorString, new EventArgs() };
                        AutoRefresh.MainControl.Invoke(_rSystemStartError, arg3);
                    }
                    else
                        _rSystemStartError(iExitProcess, iErrorString, new EventArgs());
                }
            }
            catch { }
        }

        /// <summary>
        /// Raised synchronously by StartRtLoadProcess before either thread starts, so a subscriber
        /// can open its own progress display.
        /// </summary>
        public delegate void OpenLoadWindowRequestDelegate(EventArgs e);
        static OpenLoadWindowRequestDelegate _rOpenLoadWindowRequest;

        public static event OpenLoadWindowRequestDelegate OpenLoadWindowRequest
        {
            add { _rOpenLoadWindowRequest += value; }
            remove { _rOpenLoadWindowRequest -= value; }
        }




        /// <summary>
        /// Refreshes the load state first, then copies the cached progress fields out. It returns
        /// false when the loader status call fails or the Completed module has been reached.
        /// </summary>
        public static bool GetRtLoadState(ref bool oProgressbarMarquee, ref int oProgressBarVal, ref int oProgressBarMaxVal, ref string oLoadString)
        {
            bool retval = RefreshLoadState();

            oProgressbarMarquee = ProgressbarMarquee;
            oProgressBarVal = ProgressbarVal;
            oProgressBarMaxVal = ProgressbarMaxVal;
            oLoadString = ActLoadString;

            return retval;
        }

        #endregion Public information for loading progress and state

        /// <summary>
        /// While starting, it uses marquee mode and the text from GetRtStartState, and always
        /// returns true. Afterwards it reads the current module id and progress from the loader and
        /// returns false on a negative result. It then looks up a localized text for the module.
        /// Completed returns false and leaves its text without the trailing dots, and a missing
        /// resource gives a generic text.
        /// </summary>
        private static bool RefreshLoadState()
        {
            if (RtStartingState)
            {
                ProgressbarMarquee = true;
                GetRtStartState(ref ActLoadString);
            }
            else
            {
                ProgressbarMarquee = false;
                ActLoadTextId = Direct.Common.SystemStart.eRTModule.NoActiveModule;

                int pTimeElapsed = 0;
                int pRemainingTime = 0;
                int result = Direct.Common.SystemStart.GetRtLoader_Status(ref ActLoadTextId, ref ProgressbarVal, ref pTimeElapsed, ref ProgressbarMaxVal, ref pRemainingTime);
                if (result < 0)
                    return false;

                // Resource key built from the module id padded to three digits, for example id 7
                // gives "RT_LOAD007".
                object LoadTexti = Language.ResourceManager.GetObject("RT_LOAD" + ((int)ActLoadTextId).ToString().PadLeft(3, '0'), Language.Culture);
                if (LoadTexti != null)
                {
                    ActLoadString = (string)LoadTexti;
                    if (ActLoadTextId != Direct.Common.SystemStart.eRTModule.Completed)
                        ActLoadString += "...";
                    else
                        return false;
                }
                else
                    ActLoadString = "Loading module " + ((int)ActLoadTextId).ToString() + "...";
            }

            return true;
        }

        /// <summary>
        /// Polls every 60 ms while progress is incomplete or startup is still running, and stops
        /// early when RefreshLoadState returns false. It then releases waiters on RtProcessLoaded;
        /// an exception skips that Set.
        /// </summary>
        private static void RefreshLoadStateMain()
        {
            try
            {
                while (ProgressbarMaxVal > ProgressbarVal || RtStartingState)
                {
                    if (!RefreshLoadState())
                        break;
                    Thread.Sleep(60);
                }
                RtProcessLoaded.Set();
            }
            catch { }
        }

        /// <summary>
        /// Returns true only when it started a new start thread. It returns false when a thread is
        /// already recorded or when any step throws.
        /// </summary>
        public static bool StartRtLoadProcess(bool iDoStartRt)
        {
            bool result = false;
            try
            {
                if (hRtStartThread == null)
                {
                    fRtLoaded = false;
                    // Reset before the thread starts, so WaitForRtLoadEndEvent blocks until this
                    // run signals.
                    RtProcessLoaded.Reset();

                    DoStartRt = iDoStartRt;

                    hRtStartThread = new Thread(SystemStartThreadMain);
                    if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
                        hRtStartThread.Name = "VELRETOR204_Init";
                    else
                        hRtStartThread.Name = "VELRETOR202_Connect";

                    hRtStartThread.Priority = ThreadPriority.Normal;
                    // Background thread, so it does not keep the process alive on exit.
                    hRtStartThread.IsBackground = true;

                    //activate progress bar
                    if (_rOpenLoadWindowRequest != null)
                    {
                        if (AutoRefresh.MainControl != null)
                        {
                            //refresh display in main thread
                            object[] arg3 = {
                                                    new EventArgs()
                                                };
                            AutoRefresh.MainControl.Invoke(_rOpenLoadWindowRequest, arg3);
                        }
                        else
                            _rOpenLoadWindowRequest(new EventArgs());
                    }


                    // The dialog thread is created only when enabled and none is running. It is a
                    // foreground thread, so an open dialog keeps the process alive.
                    if (fShowRtLoadProcessState && hShowWindowThread == null)
                    {
                        hShowWindowThread = new Thread(ShowInternalLoadWindowMain);
                        hShowWindowThread.Name = "ShowInternalWindowThread";
                        hShowWindowThread.Start();
                    }
                    hRtStartThread.Start();
                    result = true;
                }
            }
            catch { }

            return result;
        }





        /// <summary>
        /// ShowDialog blocks this thread in its own message loop until the window closes. The
        /// fields are then cleared so a later start can create a new window.
        /// </summary>
        private static void ShowInternalLoadWindowMain()
        {
            if (InternalLoadWindow == null)
            {
                InternalLoadWindow = new RtLoadState();
                InternalLoadWindow.TopMost = true;
                InternalLoadWindow.ShowDialog();
                InternalLoadWindow.Dispose();
                InternalLoadWindow = null;
            }
            hShowWindowThread = null;
        }

        private static void SystemStartThreadMain()
        {
            Exiting = false;
            DoClose = false;

            // Set before the start steps run, so RefreshLoadState shows step text rather than
            // loader progress meanwhile.
            RtStartingState = true;

            RtStartingThreadMain();

            if (Exiting)
            {
                string ErrMsg = "";
                // A failure in step 1 builds its message from the interface load state, adding the
                // ntx error unless it is the generic ERROR value. Later steps use
                // fRtLoadErrorMessage.
                if (LoadStepReq == 1)
                {
                    if (VELRETORInternal.Interface.ntxError != ntxAPI.entxError.ERROR)    //no specific error code was set
                        ErrMsg = VELRETORInternal.Interface.LoadState + " - " + VELRETORInternal.Interface.ntxError + " error." + "\r\n" + "Application terminating.";
                    else
                        ErrMsg = VELRETORInternal.Interface.LoadState + " error." + "\r\n" + "Application terminating.";
                }
                else
                    ErrMsg = fRtLoadErrorMessage;
                // The window belongs to its own thread, so each action is marshalled with a
                // synchronous Invoke. In order, the window is raised to top, the modal error box
                // is shown with the window as owner, and the window is then closed and disposed.
                if (InternalLoadWindow != null)
                {
                    InternalLoadWindow.Invoke(new Func<int>(() =>
                        {
                            InternalLoadWindow.TopMost = true;
                            return 0;
                        }));
                    InternalLoadWindow.Invoke(new Func<DialogResult>(() =>
                        {
                            return MessageBox.Show(InternalLoadWindow, ErrMsg, "AlnoTo", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }));
                    InternalLoadWindow.Invoke(new Func<int>(() =>
                        {
                            InternalLoadWindow.Close();
                            if (!InternalLoadWindow.IsDisposed)
                                InternalLoadWindow.Dispose();
                            return 0;
                        }));
                }
                else
                    SystemStartErrorFire(Exiting, ErrMsg);

                // Releases waiters after a failure while fRtLoaded stays false, so callers must
                // check RtLoaded after waiting.
                RtProcessLoaded.Set();
            }
            else
            {
                // Success order matters. RtStartingState is cleared so progress switches to loader
                // status, and RemapThreadMain blocks until the control-panel path is mapped. Only
                // then are fRtLoaded, the event and the thread handle updated.
                GetINtimeVersion();
                RtStartingState = false;
                RemapThreadMain();

                fRtLoaded = true;
                RtProcessLoaded.Set();

                SystemLoadedFire();

                hRtStartThread = null;
            }
        }

        /// <summary>
        /// Runs the start steps and updates fLoadStepReq so GetRtStartState can describe the
        /// current step. Any failure or abort ends with Exiting set; success leaves it false.
        /// </summary>
        private static void RtStartingThreadMain()
        {
            try
            {
                if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
                {
                    #region Starting VELRETOR204rt process (only INtimeLocal)

                    fLoadStepReq = 1;
                    bool Res = false;
                    // With DoStartRt true, Init is tried once and a failure aborts. With false, it
                    // is retried every 100 ms until it succeeds or AbortRtLoad is called.
                    if (DoStartRt)
                        Res = VELRETORInternal.Interface.Init(DoStartRt);
                    else
                    {
                        while (!Res && !Exiting)
                        {
                            Res = VELRETORInternal.Interface.Init(DoStartRt);
                            Thread.Sleep(100);
                        }
                    }
                    if (Res)
                        DoClose = true;
                    else
                        Exiting = true;
                    #endregion Starting VELRETOR204rt process (only INtimeLocal)
                }
                else
                {
                    #region Connecting to CNC and mapping directories (not INtimeLocal)
                    fLoadStepReq = 1;
                    bool Res = false;
                    // For remote interfaces, Init is retried every 100 ms until it succeeds or the
                    // start is aborted.
                    while (!Res && !Exiting)
                    {
                        Res = VELRETORInternal.Interface.Init(DoStartRt);
                        Thread.Sleep(100);
                    }

                    if (Exiting)
                        return;

                    if (fCheckConnection)
                    {
                        fLoadStepReq = 4;
                        // Spins without sleeping until the interface reports Connected or the
                        // start is aborted.
                        while (!VELRETORInternal.Interface.Connected && !Exiting)
                        {
                        }
                    }

                    if (Exiting)
                        return;

                    // LinuxRemote skips all drive mapping and finishes the start here.
                    if (Interface.CommInterfaceType != Interface.eVELRETORRtType.LinuxRemote)
                    {
                        fLoadStepReq = 2;

                        Localname = "";
                        LocalProgName = "";
                        RemoteName = "";

                        // A max try count of -1 keeps retrying failed path queries until a name
                        // arrives or the start is aborted. Passing 3 allows three empty results
                        // for the program drive, which is optional.
                        TryToGetPath(ref Localname, Interface.eDirType.LocalDrive, -1);
                        TryToGetPath(ref LocalProgName, Interface.eDirType.LocalProgDriver, 3);
                        TryToGetPath(ref RemoteName, Interface.eDirType.ServerName, -1);

                        // Derives both share names from the server name; a server name N becomes
                        // RemoteName "Nsc1" and RemoteProgName "Nsc2".
                        if (RemoteName.Length > 0)
                        {
                            RemoteProgName = RemoteName + "sc2";
                            RemoteName = RemoteName + "sc1";
                        }

                        // Without a local drive or server name, the error step 4+8 is shown and
                        // the thread spins until AbortRtLoad sets Exiting.
                        if (RemoteName.Length == 0 || Localname.Length == 0 || Localname == "\\")
                        {
                            fLoadStepReq = 4 + 8;
                            while (true)
                            {
                                if (Exiting)
                                    return;
                            }
                        }


                        if (Exiting)
                            return;
                        fLoadStepReq = 3;
                        Res = false;


                        // Fails when the local name is a known, existing drive that is not a
                        // network drive, so a local disk is never used as a mount point.
                        Win32API.eDriveType drv = AlnoTo.Win32API.GetDriveType(Localname + "\\");
                        if (drv != Win32API.eDriveType.REMOTE && Directory.Exists(Localname) && (uint)drv != 0)
                        {
                            fRtLoadErrorMessage = "Invalid Drive name: \"" + Localname + "\"\r\n";
                            DoClose = true;
                            Exiting = true;
                            return;
                        }

                        // A non-zero result means mapping failed or was aborted before success;
                        // the error text is already in fRtLoadErrorMessage or MapError.
                        if (TryToMapRemoteDir(Localname, RemoteName, "", "") != 0)
                        {
                            DoClose = true;
                            Exiting = true;
                            return;
                        }

                        // The program drive is optional and is only mapped when a real drive name
                        // was returned.
                        if (LocalProgName.Length > 0 && LocalProgName != "\\")
                        {
                            fLoadStepReq = 5;
                            if (TryToMapRemoteDir(LocalProgName, RemoteProgName, "", "") != 0)
                            {
                                DoClose = true;
                                Exiting = true;
                                return;
                            }
                        }
                        if (Exiting)
                            return;
                    }
                    DoClose = true;
                    #endregion Connecting to CNC and mapping directories (not INtimeLocal)
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the start as a failure, with the exception text as the error
                // message.
                fRtLoadErrorMessage = "VELRETORCommInit exception: " + ex;
                Exiting = true;
            }
        }


        /// <summary>
        /// Returns false at once for INtimeLocal. It calls GetPathCE every 50 ms until it gets a
        /// non-empty name. An empty name counts against the try limit (3 by default) only when the
        /// call succeeded or a positive limit was given. So with -1, failed calls retry until
        /// Exiting. A result such as "Z:\" is trimmed to "Z:", and the method returns whether a
        /// name was found.
        /// </summary>
        private static bool TryToGetPath(ref string oName, Interface.eDirType iDirType, sbyte iMaxTryCount)
        {
            if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
                return false;

            sbyte InternalMaxTryCount = 3;
            if (iMaxTryCount > 0)
                InternalMaxTryCount = iMaxTryCount;
            bool retval = false;
            do
            {
                retval = Interface.GetPathCE(ref oName, iDirType);
                if (retval || iMaxTryCount > 0)
                {
                    if (oName == "")
                        InternalMaxTryCount--;
                }
                Thread.Sleep(50);
                if (retval && oName != "")
                    break;

            } while (InternalMaxTryCount > 0 && !Exiting);
            if (oName.EndsWith(":\\"))
                oName = oName.Replace(":\\", ":");
            return oName.Length > 0;
        }

        /// <summary>
        /// Maps the remote share to the local drive and retries every 200 ms until success or
        /// abort, returning the last result code (0 means success). For INtimeLocal it returns
        /// 0xFFFFFFFF without trying. If Exiting is already set, the loop never runs and 0 is
        /// returned.
        /// </summary>
        private static uint TryToMapRemoteDir(string iLocalDrive, string iRemoteName, string iUsr, string iPsw)
        {
            if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
                return 0xFFFFFFFF;

            bool MapSuccess = false;
            uint SupportResCode1 = 0;
            uint SupportResCode2 = 0;
            bool UnmapWasCalled = false;
            {
                string TestDriveName = "";
                while (!MapSuccess && !Exiting)
                {
                    try
                    {
                        SupportResCode1 = AlnoTo.Win32API.MapRemoteDir(iRemoteName, iLocalDrive, iUsr, iPsw);    // returns Result = 0 if OK

                        if (SupportResCode1 == 1200)  //ERROR_BAD_DEVICE;  //"The specified device name is invalid"
                        {
                            fRtLoadErrorMessage = "Invalid Drive: \"" + iLocalDrive + "\"\r\n";
                            MapSuccess = false;
                            break;
                        }
                        if (SupportResCode1 == 1202     //ERROR_BAD_PROFILE
                            || SupportResCode1 == 85    //ERROR_ALREADY_ASSIGNED
                            || SupportResCode1 == 1920) //ERROR_CANT_ACCESS_FILE
                        {
                            #region REMAP To Server - Name
                            // An existing mapping counts as success only when it points to the
                            // same share and the drive has subdirectories, files or exists. An
                            // access exception ends the attempt with its message recorded.
                            if (AlnoTo.Win32API.GetRemoteDir(iLocalDrive, ref TestDriveName) == 0 && TestDriveName == iRemoteName)
                            {
                                try
                                {
                                    if (Directory.GetDirectories(iLocalDrive).Length != 0)
                                    {
                                        MapSuccess = true;
                                        SupportResCode1 = 0;
                                        break;
                                    }
                                    if (Directory.GetFiles(iLocalDrive).Length != 0 || Directory.Exists(iLocalDrive))
                                    {
                                        MapSuccess = true;
                                        SupportResCode1 = 0;
                                        break;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    fRtLoadErrorMessage = "Access to \"" + iLocalDrive + "\" failed: " + ex.Message + "\r\n";
                                    MapSuccess = false;
                                    break;
                                }
                            }

                            // Unmaps at most once per call, and only when the drive is currently a
                            // network drive, before the next map attempt.
                            if (!UnmapWasCalled)
                            {
                                Win32API.eDriveType drv = AlnoTo.Win32API.GetDriveType(iLocalDrive + @"\");
                                if (drv == Win32API.eDriveType.REMOTE)
                                    SupportResCode2 = Win32API.UnmapRemoteDir(iLocalDrive);
                                UnmapWasCalled = true;
                            }
                            #endregion REMAP To Server - Name
                        }
                    }
                    catch { }
                    // Publishes the code so GetRtStartState can append its system message when it
                    // changes; on breaks out of the loop this update is skipped.
                    MapError = SupportResCode1;
                    MapSuccess = SupportResCode1 == 0;
                    Thread.Sleep(200);
                }
            }
            return SupportResCode1;
        }

        /// <summary>
        /// For INtimeLocal it updates the message only on a load state change, or counts down
        /// during the location lookup. Other types rebuild the text only when the step,
        /// RegisteringApp or MapError changed; otherwise oMessage keeps its previous value.
        /// </summary>
        private static void GetRtStartState(ref string oMessage)
        {
            if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
            {
                CommInterface.eLoadSt act = VELRETORInternal.Interface.LoadState;
                if (LastLoadState != act)
                {
                    if (act == CommInterface.eLoadSt.LookupINtimeLocation)
                        INtimeLocWaitEndTim = DateTime.Now.Ticks + 18000000;

                    oMessage = act.ToString();
                    LastLoadState = act;
                }
                else if (LastLoadState == CommInterface.eLoadSt.LookupINtimeLocation)
                {
                    // Integer division by 10000000 ticks gives whole seconds, so 1.3 s left shows
                    // as "1 s".
                    oMessage = act.ToString() + " " + ((INtimeLocWaitEndTim - DateTime.Now.Ticks) / 10000000).ToString() + " s";
                }
            }
            else if (LoadStep != fLoadStepReq || RegAppOldVal != VELRETORInternal.Interface.RegisteringApp || MapError != LastMapError)
            {
                switch (fLoadStepReq)
                {
                    case 1:
                        if (VELRETORInternal.Interface.RegisteringApp)
                            oMessage = "Registering application...";
                        else
                            oMessage = "Waiting for VELRETORCommTray...";
                        break;

                    case 2:
                        oMessage = "Connecting to remote directory...";
                        break;

                    case 3:
                        oMessage = "Mapping \"" + RemoteName + "\" to \"" + Localname + "\"...";
                        break;

                    case 4:
                        oMessage = "Waiting for VELRETOR204rt connection...";
                        break;

                    case 5:
                        oMessage = "Mapping \"" + RemoteProgName + "\" to \"" + LocalProgName + "\"...";
                        break;

                    case 4 + 8:
                        oMessage = "Mapping name error! (\"" + RemoteName + "\" \"" + Localname + "\"";
                        break;
                    case 15:
                        oMessage = "Mapping name error! (\"" + RemoteProgName + "\" \"" + LocalProgName + "\"";
                        break;
                }
                RegAppOldVal = VELRETORInternal.Interface.RegisteringApp;

                fLoadStep = fLoadStepReq;

                // Appends the system message for every new non-zero map error, so several
                // different errors accumulate in fRtLoadErrorMessage.
                if (MapError != 0)
                    fRtLoadErrorMessage += "\r\nLast error: (" + MapError + ") " + (new Win32Exception((int)MapError)).Message.ToString();

                LastMapError = MapError;
            }
        }

        /// <summary>
        /// Runs after a successful start and maps the controller's reported panel path to the
        /// server share. It is skipped for INtimeLocal and LinuxRemote. Each recognised map error
        /// unmaps the path and retries every 200 ms. fRemapSuccess is set only when the loop ends
        /// without an abort, and exceptions record a message without setting Exiting.
        /// </summary>
        private static void RemapThreadMain()
        {
            try
            {
                if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal || Interface.CommInterfaceType == Interface.eVELRETORRtType.LinuxRemote)
                {
                    return;
                }

                string RemoteCtrlPanelPath = "";
                // Both path queries retry every 50 ms without checking Exiting, so they block
                // until the interface answers.
                while (!Interface.GetRemotePathCE(ref RemoteCtrlPanelPath))
                    Thread.Sleep(50);
                if (RemoteCtrlPanelPath.EndsWith(":\\"))
                    RemoteCtrlPanelPath = RemoteCtrlPanelPath.Replace(":\\", ":");

                string RemoteServerName = "";
                while (!Interface.GetRemoteServerName(ref RemoteServerName))
                    Thread.Sleep(50);
                RemoteServerName = RemoteServerName + "sc1";

                if (Exiting)
                    return;

                fLoadStepReq = 3;
                Res = false;

                uint ErrorCode = 0;
                string ReplyDriveName = "";
                while (!Res && !Exiting)
                {
                    try
                    {
                        ErrorCode = Win32API.MapRemoteDir(RemoteServerName, RemoteCtrlPanelPath, "", "");

                        if (ErrorCode == 1200 || ErrorCode == 1202 || ErrorCode == 85 || ErrorCode == 1920)
                        {
                            #region REMAP To Server - Name
                            // An existing mapping to the same share with at least one subdirectory
                            // is accepted as success.
                            if (Win32API.GetRemoteDir(RemoteCtrlPanelPath, ref ReplyDriveName) == 0 && ReplyDriveName == RemoteServerName)
                            {
                                if (Directory.GetDirectories(RemoteCtrlPanelPath).Length != 0)
                                {
                                    Res = true;
                                    break;
                                }
                            }
                            Win32API.UnmapRemoteDir(RemoteCtrlPanelPath);
                            #endregion REMAP To Server - Name
                        }
                    }
                    catch { }
                    Res = (ErrorCode == 0);//0 = Call succeeded
                    Thread.Sleep(200);
                }

                if (Exiting)
                    return;

                fRemapSuccess = true;
            }
            catch (Exception ex)
            {
                fRtLoadErrorMessage = "VELRETORCommInit exception: " + ex;
            }
        }

        #region Shutdown
        /// <summary>
        /// Shutdown
        /// </summary>
        public static void ShutdownRT(int iCode)
        {
            //if called in Engineering mode
            if (!Direct.Config.HMIClientMode)
                return;

            // Shutdown order: clear the refresh flag, request shutdown with iCode, wait for the RT
            // process, close the interface, then stop the INtime node.
            AutoRefresh.RunRefreshThread = false;

            Direct.Common.SystemStart.Shutdown(iCode);

            if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
            {
                sbyte Res = 0;
                int timeout = 20;
                // Polls until the exit check returns 1 or more. A negative result or 20 rounds of
                // 100 ms sleeps plus the check itself end the wait. DoEvents keeps the caller's
                // message queue processed meanwhile.
                while ((Res = Interface.CheckINtimeRTProcessExited(1000)) < 1)
                {
                    Application.DoEvents();
                    Thread.Sleep(100);
                    timeout--;
                    if (Res < 0 || timeout <= 0)
                        break;
                }
            }

            Interface.Close();

            if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
            {
                Thread.Sleep(500);
                // Only after StopINtimeNode succeeds does it poll for the stopped node, up to 91
                // rounds of 100 ms, about 9 s plus the time of each check.
                if (Interface.StopINtimeNode())
                {
                    bool Stopped = false;
                    int timeout = 91;
                    while (!(Stopped = Interface.CheckINtimeNodeStopped()))
                    {
                        Application.DoEvents();
                        Thread.Sleep(100);
                        timeout--;
                        if (Stopped || timeout <= 0)
                            break;
                    }
                    Thread.Sleep(500);
                }
            }
        }
        #endregion Shutdown
    }
}
