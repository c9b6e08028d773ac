/*
 * Runs a background thread that polls the real-time kernel interface and refreshes the channel,
 * PLC, measurement and graphics modules on a fixed interval. Each refresh step can be switched on
 * or off through a static flag. LoadBaseData must be called first with a control, because it
 * stores the invoke target and its thread id. Setting RunRefreshThread to true starts the thread
 * only when that control is stored. Each loop sleeps for RefreshInterval milliseconds and then
 * calls RefreshData, which checks between steps whether a stop was requested and returns -2 if so.
 * Stopping clears the run flag and pumps messages until the thread sets RefreshThread back to
 * null.
 */
using System;
using VELRETORInternal;
using System.Threading;
using System.Windows.Forms;
using System.IO;

namespace AlnoTo
{
    #region Class AutoRefresh
    public class AutoRefresh
    {
        /// <summary>
        /// Set in RefreshData's outer catch, and cleared at the end of every pass that completes
        /// its try block.
        /// </summary>
        private static bool bErrorWas = false;
        /// <summary>
        /// Incremented once for each RefreshData pass that ends in the outer catch.
        /// </summary>
        private static int errorCountNr = 0;
        /// <summary>
        /// Starts true and is only read and written through InitRun.
        /// </summary>
        private static bool bInitRun = true;
        /// <summary>
        /// Becomes true after the first pass that runs every enabled step without returning early
        /// or throwing. Nothing in this class resets it.
        /// </summary>
        private static bool bFirstRefrRun = false;
        /// <summary>
        /// Ensures EventFirstRefreshDataRun is raised at most once, even if handlers are added
        /// later.
        /// </summary>
        private static bool bFirstRefrRunEvent = false;
        /// <summary>
        /// Managed thread id of the thread that owns the main control. LoadBaseData captures it
        /// through Invoke; it stays -1 until then.
        /// </summary>
        public   static int MainCtrlThreadID { get; private set; } = -1;
        /// <summary>
        /// Rebuilt on every pass that refreshes common RT data, and left unchanged when that step
        /// is switched off.
        /// </summary>
        private static string fTextCPUInfo = "";
        public static string VersionText = "1.0.0.1";
        /// <summary>
        /// Stored by LoadBaseData. RunRefreshThread refuses to start the thread while this is null.
        /// </summary>
        private static Control fMainControl = null;

        #region info
        /// <summary>
        /// Set true by SetRefreshBreakOff and by stopping the thread. Nothing in this class sets it
        /// back to false.
        /// </summary>
        private static bool fRefreshBreakOff = false;
        /// <summary>
        /// Any assigned value, including false, sets the flag to true.
        /// </summary>
        public static bool SetRefreshBreakOff
        {
            set
            {
                fRefreshBreakOff = true;
            }
        }
        public static bool GetRefreshBreakOff
        {
            get { return fRefreshBreakOff; }
        }
        /// <summary>
        /// Each of these Refresh properties enables one step of RefreshData. The thread reads the
        /// backing fields on every pass, so a change takes effect on the next pass.
        /// </summary>
        public static bool RefreshCommonRtData
        {
            get { return fRefreshCommonRtData; }
            set { fRefreshCommonRtData = value; }
        }
        public static bool RefreshChannelAxChange
        {
            get { return fRefreshChannelAxChange; }
            set { fRefreshChannelAxChange = value; }
        }
        public static bool RefreshPLCMemory
        {
            get { return fRefreshPLCMemory; }
            set { fRefreshPLCMemory = value; }
        }
        public static bool RefreshMeasureAxes
        {
            get { return fRefreshMeasureAxes; }
            set { fRefreshMeasureAxes = value; }
        }
        public static bool RefreshMeasureSpindles
        {
            get { return fRefreshMeasureSpindles; }
            set { fRefreshMeasureSpindles = value; }
        }
        public static bool RefreshChannelPositions
        {
            get { return fRefreshChannelPositions; }
            set { fRefreshChannelPositions = value; }
        }
        public static bool RefreshChannelCommonOffsets
        {
            get { return fRefreshChannelCommonOffsets; }
            set { fRefreshChannelCommonOffsets = value; }
        }
        public static bool RefreshChannelAxisOutOfInpos
        {
            get { return fRefreshChannelAxisOutOfInpos; }
            set { fRefreshChannelAxisOutOfInpos = value; }
        }
        public static bool RefreshChannelState
        {
            get { return fRefreshChannelState; }
            set { fRefreshChannelState = value; }
        }
        public static bool RefreshChannelProgram
        {
            get { return fRefreshChannelProgram; }
            set { fRefreshChannelProgram = value; }
        }
        public static bool RefreshChannelGraphics
        {
            get { return fRefreshChannelGraphics; }
            set { fRefreshChannelGraphics = value; }
        }
        public static string MainControlText
        {
            // Returns null when LoadBaseData has not been given a control.
            get { if (fMainControl != null) return fMainControl.Text; else return null; }
        }
        /// <summary>
        /// Control, which takes part in refresh invoke - task control is possible in main thread only (for tasks list)
        /// </summary>
        public static Control MainControl
        {
            // Returns null whenever the run flag is false, even if a control is stored. In that
            // case RefreshData calls first-run handlers directly on its own thread instead of
            // invoking them on the control.
            get { if (fRunRefreshThread) { return fMainControl; } else return null; }
        }
        /// <summary>
        /// Interval in milliseconds, read at every Sleep in RefreshMain. With the default of 40
        /// there are at most 25 passes per second, fewer once refresh time is added.
        /// </summary>
        public static int RefreshInterval
        {
            get { return RefreshThreadInterval; }
            set { RefreshThreadInterval = value; }
        }
        public static bool RunRefreshThread
        {
            get
            {
                return fRunRefreshThread;
            }
            set
            {
                if (value)
                {
                    // A second true while a thread exists does nothing, so only one refresh thread
                    // can run.
                    if (RefreshThread == null)
                    {
                        // Without a stored main control the flag stays false and no thread starts.
                        if (fMainControl != null)
                        {
                            // The flag is set before Start so that RefreshMain's loop condition is
                            // already true when the thread begins.
                            fRunRefreshThread = true;
                            RefreshThread = new Thread(new ThreadStart(RefreshMain));
                            RefreshThread.Name = "InterfaceRefreshThread";
                            RefreshThread.Priority = ThreadPriority.Normal;
                            RefreshThread.Start();
                        }
                        else fRunRefreshThread = false;
                    }
                }
                else
                {
                    // The stop path runs only when a thread exists and is flagged as running.
                    if (fRunRefreshThread && RefreshThread != null)
                    {
                        fRefreshBreakOff = true;
                        // Clearing the flag makes RefreshData return -2 at its next checkpoint and
                        // makes RefreshMain leave its loop.
                        fRunRefreshThread = false;
                        try
                        {
                            try
                            {
                                Channel.Programs.MRUfileListSave();
                            }
                            catch { ; }
                            // Waits with no timeout until RefreshMain nulls RefreshThread. Calling
                            // DoEvents keeps window messages flowing, so that if this setter runs
                            // on the UI thread, an Invoke made by the refresh thread can still
                            // complete.
                            while (RefreshThread != null)
                            {
                                try
                                {
                                    Application.DoEvents();
                                }
                                catch { ; }
                                Thread.Sleep(50);
                            }
                        }
                        catch { ; }
                    }
                }
            }
        }

        public static bool GetFirstRefreshDataRun
        {
            get { return bFirstRefrRun; }
        }
        public static bool InitRun
        {
            get { return bInitRun; }
            set { bInitRun = value; }
        }
        /// <summary>
        /// Both temperatures pass straight through from the common state that GetAllRtData fills.
        /// </summary>
        public static byte tempCpu
        {
            get { return AlnoTo.Common.State.tempCpu; }
        }
        public static byte tempSys
        {
            get { return AlnoTo.Common.State.tempSys; }
        }
        public static string TextCPUInfo
        {
            get { return fTextCPUInfo; }
        }
        #endregion
        /// <summary>
        /// Thread body. It registers its thread id with the interface, runs the sleep-and-refresh
        /// loop, and unregisters on the way out, also when an exception ends the loop.
        /// </summary>
        private static void RefreshMain()
        {
            try
            {
                VELRETORInternal.Interface.AddTransThrdStatus(Thread.CurrentThread.ManagedThreadId);

                while (fRunRefreshThread)
                {
                    // Sleeps before checking the flag again, so a stop requested during the sleep
                    // skips the pass.
                    Thread.Sleep(RefreshThreadInterval);
                    if (fRunRefreshThread)
                        RefreshData();
                }
                // RefreshThread is nulled on the normal path and again after the catch. Its null
                // value is what the stop loop in RunRefreshThread waits for.
                RefreshThread = null;
            }
            catch (Exception ex)
            {
                String exs = ex.Message;
            }
            RefreshThread = null;
            fRunRefreshThread = false;

            VELRETORInternal.Interface.RemoveTransThrdStatus(Thread.CurrentThread.ManagedThreadId);
        }
        /// <summary>
        /// Performance-counter ticks per second. It is queried on every pass except over
        /// LinuxRemote.
        /// </summary>
        private static long Freq = 0;
        /// <summary>
        /// Duration of the last completed pass, in microseconds. It is not updated over
        /// LinuxRemote.
        /// </summary>
        private static double fRefreshTimeVal = 0;
        /// <summary>
        /// Largest pass duration since start or since the last ClrRefreshTimeMax.
        /// </summary>
        private static double fRefreshTimeMax = 0;
        public static double RefreshTimeVal { get { return fRefreshTimeVal; } }
        public static double RefreshTimeMax { get { return fRefreshTimeMax; } }
        public static void ClrRefreshTimeMax() { fRefreshTimeMax = 0; }

        /// <summary>
        /// Pass counter used for scheduling steps with modulo. It counts 1 to 10000, and the
        /// increment from 10000 produces 10001, which wraps to 0.
        /// </summary>
        private static uint repeatNr = 0;
        /// <summary>
        /// Refresh interface data from NCTkernel
        /// </summary>
        public static int RefreshData()
        {
            int functionReturnValue = 0;
            try
            {
                if ((Direct.Config.HMIClientMode) && (!Interface.Connected))
                {
                    return -1;
                }

                repeatNr++;
                if (repeatNr > 10000) repeatNr = 0;

                // Timing is measured only with the Win32 performance counter, so it is skipped for
                // LinuxRemote.
                if (Interface.CommInterfaceType != Interface.eVELRETORRtType.LinuxRemote)
                {
                    Win32API.QueryPerformanceFrequency(out Freq);
                }
                long dEndTime = 0;
                long dStartTime = 0;
                if (Interface.CommInterfaceType != Interface.eVELRETORRtType.LinuxRemote)
                {
                    Win32API.QueryPerformanceCounter(out dStartTime);
                }
                // Each checkpoint returns only while a stop is pending, meaning the flag is false
                // but the thread object still exists. This lets a stop take effect between steps
                // instead of after the whole pass.
                if (fRunRefreshThread == false && RefreshThread != null)
                {
                    return -2;
                }
                if (fRefreshCommonRtData)
                {
                    AlnoTo.Common.State.GetAllRtData(100000, true);
                    fTextCPUInfo = "";
                    // Example: tempCpu 45, tempSys 38, fanCpu 2000 with fanDutyCpu 60, and
                    // fanDutySys 0 give "CPU: 45°C Board: 38°C CPUFAN: 2000RPM CPUFANtarget: 60% "
                    // followed by a line break.
                    if ((Common.State.tempCpu > 0) || (Common.State.tempSys > 0))
                    {
                        fTextCPUInfo = "CPU: " + tempCpu + "°C" +
                                        " Board: " + tempSys + "°C ";
                    }
                    // Fan speeds are shown only when the matching duty is above zero. Target
                    // percentages are shown whenever the duty is above zero.
                    if ((Common.State.fanCpu >= 0) && (Common.State.fanDutyCpu > 0))
                    {
                        fTextCPUInfo += "CPUFAN: " + Common.State.fanCpu + "RPM ";
                    }
                    if ((Common.State.fanSys >= 0) && (Common.State.fanDutySys > 0))
                    {
                        fTextCPUInfo += "SysFAN: " + Common.State.fanSys + "RPM ";
                    }
                    if ((Common.State.fanDutyCpu > 0))
                    {
                        fTextCPUInfo += "CPUFANtarget: " + Common.State.fanDutyCpu + "% ";
                    }
                    if ((Common.State.fanDutySys > 0))
                    {
                        fTextCPUInfo += "SysFANtarget: " + Common.State.fanDutySys + "% ";
                    }
                    if (fTextCPUInfo.Length > 0)
                    {
                        fTextCPUInfo += "\r\n";
                    }
                }
                if (fRunRefreshThread == false && RefreshThread != null)
                {
                    return -2;
                }
                if (fRefreshChannelAxChange) Channel.Positions.RefreshAxisChange();
                if (fRunRefreshThread == false && RefreshThread != null)
                {
                    return -2;
                }
                if (fRefreshPLCMemory) PLC.PLCStates.PlcMemoryRefresh();
                if (fRunRefreshThread == false && RefreshThread != null)
                {
                    return -2;
                }
                if (fRefreshMeasureAxes) Measure.Axes.RefreshAx();
                if (fRunRefreshThread == false && RefreshThread != null)
                {
                    return -2;
                }
                if (fRefreshMeasureSpindles) Measure.Spindles.RefreshSp();
                if (fRunRefreshThread == false && RefreshThread != null)
                {
                    return -2;
                }
                if (fRefreshChannelPositions) Channel.Positions.RefreshPos();
                if (fRunRefreshThread == false && RefreshThread != null)
                {
                    return -2;
                }

                // Runs only on every tenth pass. With a 40 ms interval that is roughly every 400
                // ms plus refresh time.
                if (fRefreshChannelCommonOffsets && (repeatNr % 10) == 0) Channel.Positions.RefreshCommonOffset();
                if (fRefreshChannelAxisOutOfInpos && (repeatNr % 10) == 0) Channel.Positions.RefreshAxisInposGetOutOf();
                if (fRunRefreshThread == false && RefreshThread != null)
                {
                    return -2;
                }
                if (fRefreshChannelState) Channel.State.RefreshChanels();
                if (fRunRefreshThread == false && RefreshThread != null)
                {
                    return -2;
                }
                // The program refresh receives the pass counter itself.
                if (fRefreshChannelProgram) Channel.Programs.RefreshProg(repeatNr);
                if (fRunRefreshThread == false && RefreshThread != null)
                {
                    return -2;
                }
                // Graphics are refreshed only while Common.State.MchOn is true.
                if ((Common.State.MchOn) && fRefreshChannelGraphics) Channel.GraphicsLine.RefreshGraph();
                if (fRunRefreshThread == false && RefreshThread != null)
                {
                    return -2;
                }

                // Reached only when every enabled step finished without a stop and without an
                // exception.
                bFirstRefrRun = true;


                if (Interface.CommInterfaceType != Interface.eVELRETORRtType.LinuxRemote)
                {
                    Win32API.QueryPerformanceCounter(out dEndTime);
                    // Dividing ticks by ticks per microsecond gives microseconds. Example: Freq
                    // 10,000,000 and 25,000 elapsed ticks give 25000 / 10 = 2500 µs.
                    double dValue = ((double)(dEndTime - dStartTime)) / ((double)Freq / 1000000.0);
                    fRefreshTimeVal = dValue;
                    if (fRefreshTimeMax < fRefreshTimeVal) fRefreshTimeMax = fRefreshTimeVal;
                }


                // The first-run event is raised once. With a main control it runs synchronously on
                // the control's thread through Invoke, with a null sender; otherwise it runs on
                // the calling thread.
                if (!bFirstRefrRunEvent)
                {
                    bFirstRefrRunEvent = true;
                    if (_rFirstRefRun != null)
                    {
                        if (MainControl != null)
                            MainControl.Invoke((Delegate)_rFirstRefRun, new object[] { null, new EventArgs() });
                        else _rFirstRefRun.Invoke(null, new EventArgs());
                    };
                }
                // The inner try keeps a failing DataRefreshed handler or MRU save out of the outer
                // catch, so bErrorWas is still cleared.
                try
                {
                    // DataRefreshed handlers run on the refresh thread, not the UI thread.
                    if (_DataRefreshed != null) _DataRefreshed();

                    // Runs on counter values 0, 2000 and so on up to 10000. At 40 ms per pass this
                    // is at least 80 s apart.
                    if ((repeatNr % 2000) == 0)
                    {
                        AlnoTo.Channel.Programs.MRUfileListSave();
                    }
                }
                catch (Exception ex)
                {
                    String exs = ex.Message;
                }
                bErrorWas = false;
            }
            catch (Exception ex)
            {
                errorCountNr++;
                String exs = ex.Message;
                try
                {
                    if (bErrorWas) bErrorWas = true; else bErrorWas = true;
                }
                catch { ;}
            }
            return 0;
        }
        public delegate void tDataRefreshed();
        /// <summary>
        /// Backing delegates for the two events, combined and removed through the explicit add and
        /// remove accessors below.
        /// </summary>
        private static EventHandler _rFirstRefRun;
        private static tDataRefreshed _DataRefreshed;

        public static event EventHandler EventFirstRefreshDataRun
        {
            add
            {
                _rFirstRefRun += value;
            }
            remove
            {
                _rFirstRefRun -= value;
            }
        }

        public static event tDataRefreshed DataRefreshed
        {
            add
            {
                _DataRefreshed += value;
            }
            remove
            {
                _DataRefreshed -= value;
            }
        }
        /// <summary>
        /// Load initial data
        /// </summary>
        /// <param name="iMainDir">root dir with restarted infos</param>
        /// <param name="iMainControl">MainControl for Invoke</param>
        /// <returns>status 1 remote, 0 local kernel, -1 error</returns>
        public static int LoadBaseData(string iMainDir, Control iMainControl)
        {
            // Short form of the overload below, with direct DLL mode off and null paths.
            return LoadBaseData(false, iMainDir, null, null, null, iMainControl);
        }
        /// <summary>
        /// The file name is appended without a separator, so iMainDir must end with one. For
        /// example, "C:\App\" is checked as "C:\App\NCTrt.dll". Any exception yields false.
        /// </summary>
        public static bool CheckDirectMode(string iMainDir)
        {
            try
            {
                FileInfo fileInfo = new FileInfo(iMainDir + "NCTrt.dll");
                return fileInfo.Exists;
            }
            catch
            {
                ;
            }
            return false;
        }
        /// <summary>
        /// Load initial data
        /// </summary>
        /// <param name="iEnableDirectDLLmode">enable direct DLL mode</param>
        /// <param name="iConfigPath">path to parameters for direct DLL mode</param>
        /// <param name="iMainDir">root dir with restarted infos</param>
        /// <param name="iMainControl">MainControl for Invoke</param>
        /// <returns>status 1 remote, 0 local kernel, -1 error</returns>
        public static int LoadBaseData(bool iEnableDirectDLLmode, string iMainDir, string iConfigPath, string iProgramPath, string iSystemMacrosPath, Control iMainControl)
        {
            if (iMainControl != null)
            {
                // Invoke runs the lambda synchronously on the control's thread and returns that
                // thread's id. It needs the control's handle to exist.
                MainCtrlThreadID = (int)iMainControl.Invoke((Func<int>)(() => Thread.CurrentThread.ManagedThreadId));
                fMainControl = iMainControl;
            }
            // On Windows CE local HMI mode is forced before the interface is initialised.
            if (System.Environment.OSVersion.Platform == PlatformID.WinCE)
            {
                AlnoTo.Direct.Config.HMILocalMode = true;
            }

            // If initialisation fails, -1 is returned before any configuration or module is
            // touched.
            bool Status = VELRETORInternal.Interface.Init();
            if (!Status) return -1;
            // Each query fills a Direct.Config field by reference. Each result overwrites
            // VELRETORResult.
            bool VELRETORResult = Interface.GetRemotePathCE(ref AlnoTo.Direct.Config.HMIClientClientName);
            VELRETORResult = Interface.GetRemoteProgPathCE(ref AlnoTo.Direct.Config.HMIDir_ProgDrive);
            VELRETORResult = Interface.GetPathRootOnCE(ref AlnoTo.Direct.Config.HMIClientServerName);
            VELRETORResult = Interface.GetPathProgOnCE(ref AlnoTo.Direct.Config.HMIDir_ServerProgName);

            bool bServerIsRun = false;
            // A failed query is treated the same as a server that is not running.
            if (!AlnoTo.Direct.Common.SystemStart.GetServerIsRun(ref bServerIsRun))
            {
                bServerIsRun = false;
            }
            AlnoTo.Direct.Config.HMIClientRun = bServerIsRun;

            // Directory names and the configuration are loaded from RT before the modules below
            // set up their variables.
            Common.Path.RefreshDirNamesFromRt();
            Direct.Config.LoadConfigFromRt(); //load basic data
            Parameters.Params.InitVariablesOnly();
            PLC.PLCStates.Init();
            Measure.Axes.InitVariablesOnly();
            Measure.Spindles.Init();
            AlnoTo.Common.SwMachineKeyb.Init(); 
            Channel.GraphicsLine.Init();
            Channel.ActiveToolComp.Init();
            Channel.State.Init();
            Channel.ModalInfo.Init();
            Channel.BlockSearch.InitVariablesOnly();
            Channel.Programs.InitVariablesOnly();
            Channel.Positions.InitVariablesOnly();
            Channel.TimersCounters.Init();

            // Returns 1 in HMI client mode and 0 otherwise.
            if (Direct.Config.HMIClientMode)
            return 1; else return 0;
        }

        /// <summary>
        /// Completes the full Init of the modules that LoadBaseData prepared with
        /// InitVariablesOnly. RT_OK is set before the event fires, so handlers already see it as
        /// true.
        /// </summary>
        public static void CallRTInitialize()
        {
            Channel.Positions.Init();
            Channel.ModalInfo.Init();
            Measure.Axes.Init();
            Measure.Spindles.Init();
            Channel.Programs.Init();
            Channel.BlockSearch.Init();
            Direct.Config.RT_OK = true;
            Common.State.EventRTInitFire(); //fire event after refresh RT
        }
        /// <summary>
        /// Reloads configuration and parameters, reinitialises axes and positions, and fires the
        /// per-channel and per-axis events. It then fires the RT init and restart events. If the
        /// PLC is running, it stores the PLC project file name. The return value is always true.
        /// </summary>
        public static bool ReloadAllParam()
        {
            Direct.Common.State.SetConfigMOPlog(Direct.Config.EnableMOPlogs);
            Direct.Config.LoadConfigFromRt(); //load basic data
            Parameters.Params.Init();
            AlnoTo.Measure.Axes.Init();
            AlnoTo.Channel.Positions.Init();
            for (int i = 0; i < Direct.Config.NumberOfChannels; i++)
            {
                Channel.Positions.EventAxisChangeFire(i);
                Channel.Positions.EventCommonOffsetIsFire(i);
            }
            for (int i = 0; i < Direct.Config.NumberOfAxes; i++)
            {
                Measure.Axes.EventStatusFire(i);
            }
            Common.State.EventRTInitFire();
            Common.State.EventRTRestartedFire();
            Direct.PLC.PLCStates.PlcStates StatusOut = Direct.PLC.PLCStates.PlcGetStatus();
            if (StatusOut == Direct.PLC.PLCStates.PlcStates.psRun)
            {
                string projFile = "";

                // The project name is stored only when the call returns a non-negative value. A
                // running PLC with a failed query keeps the old name.
                int iit = Direct.PLC.PLCStates.GetPLCFileName(ref projFile);
                if (iit >= 0)
                {
                    Direct.Config.PlcNameWithPath = projFile;
                }
            }
            return true;
        }
        /// <summary>
        /// Unlike setting RunRefreshThread to false, this clears the flag without waiting. The
        /// thread ends after its current sleep or pass.
        /// </summary>
        public void Close()
        {
            fRunRefreshThread = false;
            Channel.Programs.MRUfileListSave();
        }
        #region FIELDS
        /// <summary>
        /// Period of refresh data [ms]
        /// </summary>
        private static int RefreshThreadInterval = 40;
        /// <summary>
        /// Thread for refresh data
        /// </summary>
        private static Thread RefreshThread = null;
        /// <summary>
        /// Means the refresh thread should keep running. The checkpoints in RefreshData compare it
        /// with RefreshThread.
        /// </summary>
        private static bool fRunRefreshThread = false;

        #region flags
        /// <summary>
        /// Every refresh step is enabled by default.
        /// </summary>
        private static bool fRefreshCommonRtData = true;
        private static bool fRefreshChannelAxChange = true;
        private static bool fRefreshPLCMemory = true;
        private static bool fRefreshMeasureAxes = true;
        private static bool fRefreshMeasureSpindles = true;
        private static bool fRefreshChannelPositions = true;
        private static bool fRefreshChannelCommonOffsets = true;
        private static bool fRefreshChannelState = true;
        private static bool fRefreshChannelProgram = true;
        private static bool fRefreshChannelGraphics = true;
        private static bool fRefreshChannelAxisOutOfInpos = true;
        #endregion
        #endregion

    }
    #endregion
}
