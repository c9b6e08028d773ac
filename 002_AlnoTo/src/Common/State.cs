/*
 * Polls the real-time kernel for machine state, stores the latest values in static fields and
 * raises events only for values that changed since the last poll. GetAllRtData is the polling
 * step: it reads the kernel either from local shared memory or through a remote call, then
 * compares each field with the stored copy, updates it and fires the matching event. Every Fire
 * method runs its handlers through AutoRefresh.MainControl.Invoke when a main control exists,
 * otherwise directly on the calling thread. CheckOption tests single option bits in the kernel's
 * option data. SwMachineKeyb keeps the on-screen machine keyboards' button and LED states and
 * needs Init before any other use.
 */
using System;
using System.Runtime.InteropServices;
using AlnoTo.Direct.Common;

namespace AlnoTo.Common
{
    /// <summary>Option groups for State.CheckOption. The turning group's number is not known: 21, one of the groups that
    /// CheckOption checks against the kernel's option bits (so the check stays in force).</summary>
    public enum eOption { OP_TURN = 21 }

    /// <summary>
    /// Static hub for kernel state; all members are static, so every caller shares one set of
    /// values.
    /// </summary>
    public class State
    {
        #region Option allocation (App/VELRETOR and go into EB2)
        /// <summary>
        /// Consecutive bit indices 0 through 15, one per option.
        /// </summary>
        public const ulong Option_WorkOffExtend = 0; // Additional work offsets.
        public const ulong Option_BasicRotation = 1;  //  OEM-parameter
        public const ulong Option_MacroGlobalVarExt = 2; // Not used
        public const ulong Option_MacroGlobalVarExtNV = 3; // Not used
        public const ulong Option_MacroSymbol = 4; // Macro symbol
        public const ulong Option_MacroCallSimple = 5; // Macro simple call
        public const ulong Option_MacroCallNameBased = 6; // Macro name based call
        public const ulong Option_FeedModOnTheFly = 7;  // Option "Feed And Spindle On The Fly".
        public const ulong Option_SpindleModOnTheFly = 8; // Option "Feed And Spindle On The Fly".
        public const ulong Option_BlockSearch = 9;  //  Option "Block Search With Tool Offset Calculation".
        public const ulong Option_DynamicWOff = 10; // Work Part Measurement.
        public const ulong Option_Turn_SecondToolOffset = 11; // Tool dimension adjust by probing
        public const ulong Option_Comp_MaxCells = 12; //  Compensation, max. cells.
        public const ulong Option_Spind_PositionSyncOffs = 13; // Option "Position and freq synchronism with offset change".
        public const ulong Option_Meas_AutoWorkOffs = 14; // Option "Workpiece measurement and automatic work offsets".
        public const ulong Option_Meas_AutoToolOffs = 15; // Option "Workpiece measurement and automatic work offsets".
        #endregion

        #region Events 
        /// <summary>
        /// The int argument of EventEmg tells which state changed: 0 machine OK, 1 NC ready (also
        /// sent after a failed poll), 2 keyboard ready, 3 ECATReady.
        /// </summary>
        public delegate void EventEmgDelegate(int type, EventArgs e );
        public delegate void EventKeyboardChSelDelegate(EventArgs e);
        public delegate void EventPlcAccessChangeDelegate( EventArgs e );
        public delegate void EventiButtonChangeDelegate( EventArgs e, byte iKeyboard);
        public delegate void EventRTInitDelegate( EventArgs e );
        public delegate void EventRTRestartedDelegate( EventArgs e );
        public delegate void PWROffDelegate();
        public delegate void EventDemoModeDelegate( EventArgs e );
        public delegate void EventGlobalSavingDelegate( EventArgs e );
        public delegate void EventParamsSavedDelegate( EventArgs e );
        public delegate void EventPLCSetModeDelegate( EventArgs e );

        #endregion

        #region Access permission
        /// <summary>
        /// Mirrors the kernel's AccessDis bits; replaced and announced through EventPlcAccessChange
        /// whenever the polled value differs.
        /// </summary>
        public static AlnoTo.Direct.Math.IntBits NCAccessProtect = new AlnoTo.Direct.Math.IntBits();
        #endregion
        #region Options HMI
        /// <summary>
        /// Copy of the kernel's PermHMIData word; updated silently, with no event.
        /// </summary>
        public static Direct.Math.UInt64Bits OptionsHMI = new Direct.Math.UInt64Bits();
        #endregion
        #region Variables
        public static bool ShowRtLoadWindow = false;
        public static bool EventEnabled = false;
        /// <summary>
        /// RtInfo and RtStatus are the public snapshots of the last successful poll.
        /// </summary>
        public static AlnoTo.Direct.Common.State.tRtInfo RtInfo = new AlnoTo.Direct.Common.State.tRtInfo();
        public static AlnoTo.Direct.Common.State.tRtStatus RtStatus = new AlnoTo.Direct.Common.State.tRtStatus();
        /// <summary>
        /// Working copy filled by each poll; it stays between calls, so the remote path sends back
        /// the values from the previous poll with only Date refreshed.
        /// </summary>
        private static AlnoTo.Direct.Common.State.tRtStatus memRtStatus = new AlnoTo.Direct.Common.State.tRtStatus();
        private static bool bRtEcatOk = false;
        /// <summary>
        /// Starts true, so the HMI counts as being in demo mode until the first poll reports
        /// otherwise.
        /// </summary>
        private static bool fDemoMode = true;
        public static bool ModeNCdemo { get { return fDemoMode;}}
        //
        public class KeyInfoClass
        {
            public ushort KeyNumber;
            /// <summary>
            /// 254 marks key info not yet read; the failure branch in GetAllRtData also uses 254,
            /// but as the key number.
            /// </summary>
            public ushort KeyStatus = 254;
            public string KeyName = "";
        }
        /// <summary>
        /// Receives the kernel's key info by reference; its values reach the public KeyInfo only
        /// when the read succeeds.
        /// </summary>
        private static KeyInfoClass memKeyInfo = new KeyInfoClass();
        public static KeyInfoClass KeyInfo = new KeyInfoClass();
        /// <summary>
        /// Kernel start time seen on the last poll that reported a nonzero one; a change between
        /// two nonzero values means the kernel restarted.
        /// </summary>
        private static Int64 RtStartTime = 0;
        /// <summary>
        /// One 64-bit iButton word per keyboard, index 0 to 3, matched to the status fields
        /// iButtonData_kb0 to iButtonData_kb3.
        /// </summary>
        public static ulong[] iButtonData = new ulong[4];
        public static int KeyboardChSel = 0;
        public static bool NcKbReady = false;
        public static bool MchOn = false;
        public static bool NcReady = false;
        public static bool NcECATReady = false;
        /// <summary>
        /// Together with lastNCcycleSameVal this forms a stall watchdog on the kernel's cycle
        /// counter.
        /// </summary>
        public static uint lastNCcycleCount = 0;
        public static uint lastNCcycleSameVal = 0;
        public static bool GlobalSaving = false;
        public static bool ParamsSaved = false;
        public static bool PLC_SetMode = false;
        private static int NumberOfMessages = 0;
        private static int MessageChangeId = 0;
        /// <summary>
        /// True until the first demo-mode check runs while Config.RT_OK holds, forcing one key-info
        /// read and EventDemoMode even when ModeDemo has not changed.
        /// </summary>
        private static bool bfirst = true;
        /// <summary>
        /// Last shutdown request seen; kept apart from the status copy so that only a change
        /// triggers the power-off check.
        /// </summary>
        private static bool lastShutDownReq = false;
        /// <summary>
        /// Set once the power-off event has fired, so it fires a single time per run.
        /// </summary>
        private static bool fShuttingDown = false;
        private static AlnoTo.Direct.PLC.PLCStates.tPLCOpenWindow PLCOpenWin = new AlnoTo.Direct.PLC.PLCStates.tPLCOpenWindow();
        //
        #endregion
        #region Events and functions
        private static EventEmgDelegate _rEmg;
        public static event EventEmgDelegate EventEmg
        {
            add { _rEmg += value; }
            remove { _rEmg -= value; }
        }
        /// <summary>
        /// Public so other code can raise it too; nothing runs when no handler is attached.
        /// </summary>
        public static void EventEmgFire(int type)
        {
            if (_rEmg != null)
            {
                if (AutoRefresh.MainControl != null)
                    AutoRefresh.MainControl.Invoke(_rEmg, new object[] {(int)type, new EventArgs() });
                else _rEmg(type, new EventArgs());
            }
        }
        //
        private static EventKeyboardChSelDelegate _rChSel;
        public static event EventKeyboardChSelDelegate EventKeyboardChSel
        {
            add { _rChSel += value; }
            remove { _rChSel -= value; }
        }
        /// <summary>
        /// The private Fire methods below follow the same pattern and are raised only from
        /// GetAllRtData when the matching status field changes.
        /// </summary>
        private static void EventKeyboardChSelFire()
        {
            if (_rChSel != null)
            {
                if (AutoRefresh.MainControl != null)
                    AutoRefresh.MainControl.Invoke(_rChSel, new object[] { new EventArgs() });
                else _rChSel(new EventArgs());
            }
        }
        //
        private static EventPlcAccessChangeDelegate _rAccess;
        public static event EventPlcAccessChangeDelegate EventPlcAccessChange
        {
            add { _rAccess += value; }
            remove { _rAccess -= value; }
        }
        private static void EventPlcAccessChangeFire()
        {
            if (_rAccess != null)
            {
                if (AutoRefresh.MainControl != null)
                    AutoRefresh.MainControl.Invoke(_rAccess, new object[] { new EventArgs() });
                else _rAccess(new EventArgs());
            }
        }

        //
        private static EventiButtonChangeDelegate _riButton;
        public static event EventiButtonChangeDelegate EventiButtonChange
        {
            add { _riButton += value; }
            remove { _riButton -= value; }
        }
        private static void EventiButtonChangeFire(byte iKeyboard)
        {
            if (_riButton != null)
            {
                if (AutoRefresh.MainControl != null)
                    AutoRefresh.MainControl.Invoke(_riButton, new object[] { new EventArgs(), iKeyboard });
                else _riButton(new EventArgs(), iKeyboard);
            }
        }

        //
        private static EventRTInitDelegate _rRTInit;
        public static event EventRTInitDelegate EventRTInit
        {
            add { _rRTInit += value; }
            remove { _rRTInit -= value; }
        }
        /// <summary>
        /// Public; inside this class it fires only after a rising edge of NCInitOK while
        /// Config.RT_OK holds, right after the channel axis list is rebuilt.
        /// </summary>
        public static void EventRTInitFire()
        {
            if (_rRTInit != null)
            {
                if (AutoRefresh.MainControl != null)
                    AutoRefresh.MainControl.Invoke(_rRTInit, new object[] { new EventArgs() });
                else _rRTInit(new EventArgs());
            }
        }

        //
        private static EventRTRestartedDelegate _rRTRestarted;
        public static event EventRTRestartedDelegate EventRTRestarted
        {
            add { _rRTRestarted += value; }
            remove { _rRTRestarted -= value; }
        }
        /// <summary>
        /// Public and never raised inside this class, so restart notices come only from callers.
        /// </summary>
        public static void EventRTRestartedFire()
        {
            if(_rRTRestarted != null)
            {
                if(AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rRTRestarted, new object[]{new EventArgs()});
                }
                else _rRTRestarted(new EventArgs());
            }
        }
        //
        private static PWROffDelegate _pWROffevent;
        /// <summary>
        /// Fired at most once, from GetAllRtData, when the machine is not OK and a shutdown is
        /// requested.
        /// </summary>
        public static event PWROffDelegate EventPWROff
        {
            add { _pWROffevent += value; }
            remove { _pWROffevent -= value; }
        }
        //
        private static EventDemoModeDelegate _rDemo;
        public static event EventDemoModeDelegate EventDemoMode
        {
            add { _rDemo += value; }
            remove { _rDemo -= value; }
        }
        private static void EventDemoModeFire()
        {
            if (_rDemo != null)
            {
                if (AutoRefresh.MainControl != null)
                    AutoRefresh.MainControl.Invoke(_rDemo, new object[] { new EventArgs() });
                else _rDemo(new EventArgs());
            }
        }
        //
        private static EventGlobalSavingDelegate _rSaving;
        public static event EventGlobalSavingDelegate EventGlobalSaving
        {
            add { _rSaving += value; }
            remove { _rSaving -= value; }
        }
        private static void EventGlobalSavingFire()
        {
            if (_rSaving != null)
            {
                if (AutoRefresh.MainControl != null)
                    AutoRefresh.MainControl.Invoke(_rSaving, new object[] { new EventArgs() });
                else _rSaving(new EventArgs());
            }
        }
        //
        private static EventParamsSavedDelegate _rParamsSaved;
        public static event EventParamsSavedDelegate EventParamsSaved
        {
            add { _rParamsSaved += value; }
            remove { _rParamsSaved -= value; }
        }
        private static void EventParamsSavedFire()
        {
            if (_rParamsSaved != null)
            {
                if (AutoRefresh.MainControl != null)
                    AutoRefresh.MainControl.Invoke(_rParamsSaved, new object[] { new EventArgs() });
                else _rParamsSaved(new EventArgs());
            }
        }
        //
        private static EventPLCSetModeDelegate _rPLCSetMode;
        public static event EventPLCSetModeDelegate EventPLCSetMode
        {
            add { _rPLCSetMode += value; }
            remove { _rPLCSetMode -= value; }
        }
        private static void EventPLCSetModeFire()
        {
            if (_rPLCSetMode != null)
            {
                if (AutoRefresh.MainControl != null)
                    AutoRefresh.MainControl.Invoke(_rPLCSetMode, new object[] { new EventArgs() });
                else _rPLCSetMode(new EventArgs());
            }
        }

        #endregion
        /// <summary>
        /// Filled by every poll; the remote call writes it by reference.
        /// </summary>
        private static byte ftempCpu = 0;
        public static byte tempCpu
        {
            get
            {
                return ftempCpu;
            }
        }
        private static byte ftempSys = 0;
        public static byte tempSys
        {
            get
            {
                return ftempSys;
            }
        }
        /// <summary>
        /// The fan values are set only on the local shared-memory path; on the remote path they
        /// keep their last values.
        /// </summary>
        public static Int16 fanSys { get; private set; }
        public static Int16 fanCpu { get; private set; }
        public static SByte fanDutySys { get; private set; }
        public static SByte fanDutyCpu { get; private set; }

        /// <summary>
        /// Sequential layout keeps the fields in declared order for marshaling: a size field, then
        /// config, status and runtime-info structs.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct tRtAllState
        {
            public int MemSize;
            [MarshalAs(UnmanagedType.Struct)]
            public AlnoTo.Direct.Common.SystemStart.tRtConfig Config;
            [MarshalAs(UnmanagedType.Struct)]
            public AlnoTo.Direct.Common.State.tRtStatus Status;
            [MarshalAs(UnmanagedType.Struct)]
            public AlnoTo.Direct.Common.State.tRtInfo RuntimeInfo;
        }
        #region GetRtMultiStatus
        /// <summary>
        /// Call repeatedly, e.g. from a refresh loop; iHMIWatchdog goes only to the remote call,
        /// and iGetMessage enables the message check. Steps run in a fixed order: read, restart
        /// check, shutdown check, then state comparisons, and LED and PLC work last, because the
        /// break-off flag may end the call between those drawing steps. A nonzero n means data
        /// arrived; with zero, nothing but the read itself runs. SwMachineKeyb.Init must have run
        /// before the LED step.
        /// </summary>
        public static unsafe void GetAllRtData(int iHMIWatchdog, bool iGetMessage)
        {
            try
            {



                UInt32 PLCButtons = 0;
                AlnoTo.Direct.Common.SwMachineKeyb.eKeybLow KeybL = AlnoTo.Direct.Common.SwMachineKeyb.eKeybLow.Empty;
                AlnoTo.Direct.Common.SwMachineKeyb.eKeybHigh KeybH = AlnoTo.Direct.Common.SwMachineKeyb.eKeybHigh.Empty;
                Int16 feed = 0;
                Int16 speed = 0;
                int n = 0;

                // The local path copies whole structs through kernel pointers, which is why the
                // method is unsafe, and sets n to 1 itself because no call result exists.
                if (VELRETORInternal.Interface.CommInterfaceType == VELRETORInternal.Interface.eVELRETORRtType.INtimeLocal)
                {
                    // shared memory
                    memRtStatus = *StateInternal.pRtStatus;
                    RtInfo = *StateInternal.pRtInfo;
                    KeybL = StateInternal.KeybLow;
                    KeybH = StateInternal.KeybHigh;
                    feed = StateInternal.Yaxley;
                    speed = StateInternal.SpindleOvr;
                    ftempCpu = StateInternal.CPUTemp;
                    ftempSys = StateInternal.SysTemp;
                    PLCButtons = StateInternal.PLCButtons;
                    PLCOpenWin = *StateInternal.pPLCOpnWin;
                    //
                    fanCpu = StateInternal.CPUFANSpeed;
                    fanSys = StateInternal.SYSFANSpeed;
                    fanDutyCpu = StateInternal.CPUFANDuty;
                    fanDutySys = StateInternal.SYSFANDuty;
                    //
                    n = 1;
                }
                else
                {
                    // The remote path stamps the current UTC file time into the status before
                    // sending it, and takes n from the call's result.
                    memRtStatus.Date = DateTime.Now.ToFileTimeUtc();
                    n = Direct.Common.State.GetRtMultiStatus(iHMIWatchdog, ref memRtStatus, ref RtInfo, ref ftempCpu, ref ftempSys, ref PLCButtons, ref KeybL, ref KeybH, ref feed, ref speed, ref PLCOpenWin);
                }
                #region FIRST TEST FOR EMERGENCY OFF AT STARTUP
                // Everything below needs fresh data; with n zero the stored values and events stay
                // as they were.
                if (n != 0)
                {
                    // RT restarted while in HMI client mode: show the loader form
                    if(Direct.Config.HMIClientMode && RtStartTime != memRtStatus.RtStartTime && RtStartTime != 0 && memRtStatus.RtStartTime != 0)
                    {
						// Only in HMI client mode, and only when both the stored and the new start
						// time are nonzero and differ, e.g. stored 500 and polled 900; the first
						// reading after start, with stored 0, never triggers it.
						StateInternal.ShowLoaderForm();
                    }
                    // A zero start time in a poll leaves the stored one in place, so a short zero
                    // reading cannot hide a later restart.
                    if (memRtStatus.RtStartTime != 0)
                    {
                        RtStartTime = memRtStatus.RtStartTime;
                    }
                    // Published before the shutdown check so that RtStatus is current even when
                    // that check returns early.
                    RtStatus = memRtStatus;
                    // EMERGENCY OFF
                    // show emergency window and do a shutdown in case of MchOk false or Shutdown request
                    if (memRtStatus.ShutDownReq != lastShutDownReq || memRtStatus.MchOK != MchOn)
                    {
                        // While AutoRefresh.InitRun is set, lastShutDownReq is left unchanged, so
                        // a request seen during initialization is checked again on a later poll.
                        if (!AutoRefresh.InitRun)
                        {
                            lastShutDownReq = memRtStatus.ShutDownReq;
                            // Power-off needs both conditions at once: machine not OK and a
                            // shutdown requested.
                            if (!memRtStatus.MchOK && memRtStatus.ShutDownReq && !fShuttingDown)
                            {
                                if (_pWROffevent != null)
                                {
                                    if (AutoRefresh.MainControl != null)
                                        AutoRefresh.MainControl.Invoke(_pWROffevent);
                                    else _pWROffevent();
                                }
                                // The return skips every later step, including the MchOn update,
                                // so no further events fire on this poll.
                                fShuttingDown = true;
                                return;
                            }
                        }
                    }

                    #region MACHINE OK
                    // Fires EventEmg(0) on each change of the machine-OK flag, in either
                    // direction.
                    if (memRtStatus.MchOK != MchOn)
                    {
                        MchOn = memRtStatus.MchOK;
                        EventEmgFire(0);
                    }
                    #endregion

                    #region NCReady
                    // If the cycle counter has not moved since the last poll, the kernel may have
                    // stalled.
                    if (RtInfo.CycleCount == lastNCcycleCount)
                    {
                        lastNCcycleSameVal++;
                        // Declares the kernel not ready after more than five unchanged polls, e.g.
                        // counter 100 on seven polls in a row: the counter reaches 6 on the
                        // seventh and NCReady is forced false.
                        if (memRtStatus.NCReady && lastNCcycleSameVal > 5)
                        {
                            memRtStatus.NCReady = false;
                            RtStatus.NCReady = false;
                            RtInfo.Status = AlnoTo.Direct.Common.State.RtStates.ReadErr;
							// Setting 10 keeps the counter above the limit, so every later stalled
							// poll forces NCReady false again until the cycle count moves and the
							// counter returns to 0.
							lastNCcycleSameVal = 10;
                        }
                    }
                    else lastNCcycleSameVal = 0;

                    lastNCcycleCount = RtInfo.CycleCount;
                    // Fires EventEmg(1) on a real change of NCReady and also when the stall
                    // watchdog has just forced it false.
                    if (memRtStatus.NCReady != NcReady)
                    {
                        NcReady = memRtStatus.NCReady;
                        EventEmgFire(1);
                    }

                    
                    #endregion

                    #region KeyboardReady
                    // NcKbReady holds the inverse of NCKeybReady, so the test negates the stored
                    // value; e.g. NCKeybReady false leaves NcKbReady true after the update.
                    if (memRtStatus.NCKeybReady != !NcKbReady)
                    {
                        NcKbReady = !memRtStatus.NCKeybReady;
                        EventEmgFire(2);
                    }
                    #endregion
                    #region NCECATReady '#7887
                    // Fires EventEmg(3) on each change of ECATReady.
                    if (memRtStatus.ECATReady != NcECATReady  )
                    {
                        NcECATReady = memRtStatus.ECATReady;
                        EventEmgFire(3);
                    }
                    #endregion
                    #region KeyboardChSel
                    // Tracks which channel the PLC selected for the keyboard and announces each
                    // change.
                    if (memRtStatus.PlcChSelKeyb != KeyboardChSel)
                    {
                        KeyboardChSel = memRtStatus.PlcChSelKeyb;
                        EventKeyboardChSelFire();
                    }
                    #endregion
                    #region Access permission
                    // The polled value is widened to 64 bits for the comparison and cast to int
                    // when stored.
                    if ((long)(ulong)memRtStatus.AccessDis != NCAccessProtect.IntNumber)
                    {
                        NCAccessProtect.IntNumber = (int)memRtStatus.AccessDis;
                        EventPlcAccessChangeFire();
                    }
                    #endregion
                    #region HMI optios
                    if (memRtStatus.PermHMIData != OptionsHMI.UInt64Number)
                    {
                        OptionsHMI.UInt64Number = memRtStatus.PermHMIData;
                    }
                    #endregion
                    #region iButtons
                    ulong iButtons;
                    // Checks all four keyboards; only the indices whose word changed fire
                    // EventiButtonChange, each with its own index.
                    for (byte i = 0; i < 4; i++)
                    {
                        switch (i)
                        {
                            case 3: iButtons = memRtStatus.iButtonData_kb3; break;
                            case 2: iButtons = memRtStatus.iButtonData_kb2; break;
                            case 1: iButtons = memRtStatus.iButtonData_kb1; break;
                            default: iButtons = memRtStatus.iButtonData_kb0; break;
                        }
                        if (iButtons != iButtonData[i])
                        {
                            iButtonData[i] = iButtons;
                            EventiButtonChangeFire(i);
                        }
                    }
                    #endregion
                    #region RtInit - First loop OK, after boot
                    // Only a rising edge with Config.RT_OK rebuilds the channel axis list; a
                    // falling edge is just recorded.
                    if (memRtStatus.NCInitOK != bRtEcatOk)
                    {
                        bRtEcatOk = memRtStatus.NCInitOK;
                        if (bRtEcatOk && AlnoTo.Direct.Config.RT_OK)
                        {
                            // The list is cleared before Init so that the rebuild starts empty.
                            if (Channel.Positions.ChannelAxisList.Count > 0)
                                Channel.Positions.ChannelAxisList.Clear();
                            Channel.Positions.Init();
                            EventRTInitFire();
                        }
                    }
                    #endregion
                    #region Demo mode
                    // && binds tighter than ||, so this runs on any ModeDemo change, or once on
                    // the first poll that sees Config.RT_OK.
                    if (memRtStatus.ModeDemo != fDemoMode || bfirst && AlnoTo.Direct.Config.RT_OK)
                    {
                        bfirst = false;
                        fDemoMode = memRtStatus.ModeDemo;
                        // Get key info
                        if (Direct.Common.State.GetRtKeyInfo(ref memKeyInfo.KeyStatus, ref memKeyInfo.KeyNumber, ref memKeyInfo.KeyName))
                        {
                            KeyInfo.KeyName = memKeyInfo.KeyName;
                            KeyInfo.KeyNumber = memKeyInfo.KeyNumber;
                            KeyInfo.KeyStatus = memKeyInfo.KeyStatus;
                        }
                        else
                        {
                            // A failed read leaves fixed markers in place of the key data: name
                            // "err", number 254, status 1.
                            KeyInfo.KeyName = "err";
                            KeyInfo.KeyNumber = 254;
                            KeyInfo.KeyStatus = 1;
                        }
                        // Fired after KeyInfo is updated, so handlers read the new key data.
                        EventDemoModeFire();
                    }
                    #endregion
                    #region messages
                    // Message counts are compared only when the caller asks, so those fields can
                    // change unnoticed while the flag is off.
                    if (iGetMessage)
                    {
                        // Either a new change id or a new count of messages on screen triggers a
                        // refresh with the new count.
                        if (memRtStatus.MsgChngId != MessageChangeId || memRtStatus.NumbOfMsgsOnScreen != NumberOfMessages)
                        {
                            MessageChangeId = memRtStatus.MsgChngId;
                            NumberOfMessages = memRtStatus.NumbOfMsgsOnScreen;
                            //
                            Messages.EventRefreshMessagesFire(NumberOfMessages);
                        }
                    }
                    #endregion
                    #region Global saving (HMI beep - WCD update)
                    // Fires EventGlobalSaving on each change of the saving flag, start or end.
                    if(memRtStatus.Saving != GlobalSaving)
                    {
                        GlobalSaving = memRtStatus.Saving;
                        EventGlobalSavingFire();
                    }
                    #endregion
                    #region Parameters saved. RT is utilizing them.
                    // Fires EventParamsSaved on each change of ParamSaved.
                    if(memRtStatus.ParamSaved != ParamsSaved)
                    {
                        ParamsSaved = memRtStatus.ParamSaved;
                        EventParamsSavedFire();
                    }
                    #endregion
                    #region Refresh Button/Led info (new for rt) should be placed as last step, because it includes drawing and _theForm.stopupdate
                    // Each break-off check ends the poll at once, skipping every later step,
                    // including the PLC button state, PLC_SetMode and the open-window test.
                    if (AutoRefresh.GetRefreshBreakOff) return;
                        // Keyboard 0's LEDs come straight from this poll, so RefreshKeyLed below
                        // skips index 0.
                        SwMachineKeyb.LEDS[0].Low = KeybL;
                        SwMachineKeyb.LEDS[0].High = KeybH;
                        SwMachineKeyb.LEDS[0].Feed = feed;
                        SwMachineKeyb.LEDS[0].Spindle = speed;
                        // set the keys on the HMI machine keyboard
                        SwMachineKeyb.EventKeyLedChangeFire(0, SwMachineKeyb.LEDS[0].Low, SwMachineKeyb.LEDS[0].High, SwMachineKeyb.LEDS[0].Feed, SwMachineKeyb.LEDS[0].Spindle);

                        if (AutoRefresh.GetRefreshBreakOff) return;
                        // Reads the LEDs of keyboards 1 and up and fires EventKeyLedChange for
                        // each one the read reports.
                        SwMachineKeyb.RefreshKeyLed(false);

                        if (AutoRefresh.GetRefreshBreakOff) return;
                        #region PLCButtonState
                        // Stores the PLC button word in PLCButtons and announces it only when it
                        // differs.
                        if (PLCButtons != AlnoTo.PLC.PLCButtons.PLCButtonsState)
                        {
                            AlnoTo.PLC.PLCButtons.PLCButtonsState = PLCButtons;
                            AlnoTo.PLC.PLCButtons.EventPLCButtonStateFire();
                        }
                        #endregion

                        #region PLC_SetMode (used for call /MachineData/ParameterApply to prompt the user about the need to apply setting) 766389
		                // Fires EventPLCSetMode on each change of the PLC_SetMode flag.
		                if (memRtStatus.PLC_SetMode != PLC_SetMode)
                        {
                            PLC_SetMode = memRtStatus.PLC_SetMode;
                            EventPLCSetModeFire();
                        }
                        #endregion

                    if (AutoRefresh.GetRefreshBreakOff) return;
                    // Passes the window request read in this poll to the PLC window test, as the
                    // last step.
                    AlnoTo.PLC.PLCStates.PLCTestOpenWindow(PLCOpenWin);
                        #endregion

                }
                #endregion
            
            }
            catch (System.Threading.ThreadAbortException ex)
            {
                // On thread abort the machine is marked not OK and not ready without an event.
                string s = ex.Message;
                MchOn = false;
                NcReady = false;
            }
            catch (Exception ex)
            {
                // Any other failure marks the machine not OK and not ready, then fires EventEmg(1)
                // so handlers learn of the lost state.
                string s = ex.Message;
                MchOn = false;
                NcReady = false;
                EventEmgFire(1);
            }
        }

        /* USE [NewEcatNVRAM = true]
        * This function uses two unsigned long values. One represents a group of options,
        * the other one contains the bit of the requested option. The function requires an
        * intialised SSelect.CBitsGroupList.
        * USAGE: [catAppli][0][opCode]  before call this method does init the list by the filter catAppli
        * USE [NewEcatNVRAM = false]
        * This function is used with options with the group ID [21], [22] and [10;13], [10;15] to check whether they are enabled.
        * All other options are reported as enabled.
        * USAGE: option group[21][option][subOp]
        */
        public static bool CheckOption(int iGroup, int iOption, int iSubOp)
        {
            // With NewEcatNVRAM every group goes through the opcode lookup; an unknown opcode or a
            // nonzero GetEBData result gives false.
            if (Direct.Config.NewEcatNVRAM)
            {
                // Maps the group, option and sub-option triple to the data group and bit that hold
                // the option.
                SSelect.CBitsIdTag idx = SSelect.GetIdxFromOpCode(iGroup, iOption, iSubOp);
                if (idx != null)
                {
                    ulong ulDefNVMask = 0;
                    ulong ulBit = 0;

                    // GetEBData returning 0 counts as success; only then is the read word tested.
                    if (0 == AlnoTo.Direct.Common.State.GetEBData(ref ulDefNVMask, idx.Group))
                    {
                        // Builds a single-bit mask, e.g. Bit 3 gives 0x8; with data 0x0C, 0x0C &
                        // 0x8 = 0x8, so the option counts as enabled. C# uses only the low six
                        // bits of a ulong shift count, so Bit is meaningful in 0 to 63.
                        ulBit |= ((UInt64)1) << (int)idx.Bit;
                        ulDefNVMask &= ulBit;
                        return ulDefNVMask != 0;
                    }
                }
                return false;
            }

            // USAGE: option group[21][option][subOp]
            if ((iGroup == 21 || iGroup == 22) && iOption > 0)
            {
                // Groups 21 and 22 with an option above zero use the same lookup and single-bit
                // test as the NVRAM path.
                SSelect.CBitsIdTag idx = SSelect.GetIdxFromOpCode(iGroup, iOption, iSubOp);
                if (idx != null)
                {
                    ulong EBfrLnk = 0;
                    ulong EBNV = 0;
                    if (0 == AlnoTo.Direct.Common.State.GetEBData(ref EBfrLnk, (int)idx.Group))
                    {
                        EBNV |= ((UInt64)1) << idx.Bit;
                        EBfrLnk &= EBNV;
                        return EBfrLnk != 0;
                    }
                }
                return false;
            }
            // USAGE: option group[10][13 or 15][subOp]
            if (iGroup == 10 && (iOption == 13 || iOption == 15))
            {
                // In group 10 only options 13 and 15 are checked against the data; other group 10
                // options fall through to true.
                SSelect.CBitsIdTag idx = SSelect.GetIdxFromOpCode(iGroup, iOption, iSubOp);
                if (idx != null)
                {
                    ulong EBfrLnk = 0;
                    ulong EBNV = 0;
                    if (0 == AlnoTo.Direct.Common.State.GetEBData(ref EBfrLnk, (int)idx.Group))
                    {
                        EBNV |= ((UInt64)1) << idx.Bit;
                        EBfrLnk &= EBNV;
                        return EBfrLnk != 0;
                    }
                }
                return false;
            }
            // Every triple not covered above is reported as enabled without reading any data.
            return true;
        }
        #endregion


    }

    #region System Button
    /// <summary>
    /// Keeps per-keyboard button and LED states for the on-screen machine keyboards and passes
    /// button changes on through SetDispBtn.
    /// </summary>
    public class SwMachineKeyb
    {
        public struct sMachKeys
        {
            public AlnoTo.Direct.Common.SwMachineKeyb.eKeybLow Low;
            public AlnoTo.Direct.Common.SwMachineKeyb.eKeybHigh High;
            public Int16 Feed;
            public Int16 Spindle;
        }
        /// <summary>
        /// One entry per keyboard, sized by Config.NumberOfPLCKeybNumber in Init; both arrays are
        /// null until Init runs, so each later call throws before then.
        /// </summary>
        public static sMachKeys[] Buttons;
        public static sMachKeys[] LEDS;
        /// <summary>
        /// Makes each change to a Buttons entry and the send that follows it one step, so two
        /// threads cannot interleave their masks.
        /// </summary>
        private static object LockObject = new object();

        public static void Init()
        {
            Buttons = new sMachKeys[AlnoTo.Direct.Config.NumberOfPLCKeybNumber];
            LEDS = new sMachKeys[AlnoTo.Direct.Config.NumberOfPLCKeybNumber];
        }
        /// <summary>
        /// Every overload rejects an out-of-range index by returning 0 without sending; otherwise
        /// it returns SetDispBtn's result. The full entry is always sent, so untouched fields go
        /// out with their last values.
        /// </summary>
        public static int SetButtonState(int iKeybIndex, Direct.Common.SwMachineKeyb.eKeybLow iButtonMask)
        {
            if (iKeybIndex < 0 || iKeybIndex >= Buttons.Length)
                return 0;
            lock (LockObject)
            {
                // OR sets the masked bits and leaves the other pressed bits as they are.
                Buttons[iKeybIndex].Low |= (AlnoTo.Direct.Common.SwMachineKeyb.eKeybLow)iButtonMask;
                return AlnoTo.Direct.Common.SwMachineKeyb.SetDispBtn(iKeybIndex, Buttons[iKeybIndex].Low, Buttons[iKeybIndex].High, Buttons[iKeybIndex].Feed, Buttons[iKeybIndex].Spindle);
            }
        }
        public static int ResetButtonState(int iKeybIndex, AlnoTo.Direct.Common.SwMachineKeyb.eKeybLow iButtonMask)
        {
            if (iKeybIndex < 0 || iKeybIndex >= Buttons.Length)
                return 0;
            lock (LockObject)
            {
                // AND with the complement clears only the masked bits, e.g. Low 0101 with mask
                // 0100 becomes 0001.
                Buttons[iKeybIndex].Low &= ~iButtonMask;
                return  AlnoTo.Direct.Common.SwMachineKeyb.SetDispBtn(iKeybIndex, Buttons[iKeybIndex].Low, Buttons[iKeybIndex].High, Buttons[iKeybIndex].Feed, Buttons[iKeybIndex].Spindle);
            }
        }
        public static int SetButtonState(int iKeybIndex, AlnoTo.Direct.Common.SwMachineKeyb.eKeybHigh iButtonMask)
        {
            if (iKeybIndex < 0 || iKeybIndex >= Buttons.Length)
                return 0;
            lock (LockObject)
            {
                Buttons[iKeybIndex].High |= iButtonMask;
                return AlnoTo.Direct.Common.SwMachineKeyb.SetDispBtn(iKeybIndex, Buttons[iKeybIndex].Low, Buttons[iKeybIndex].High, Buttons[iKeybIndex].Feed, Buttons[iKeybIndex].Spindle);
            }
        }
        public static int ResetButtonState(int iKeybIndex, AlnoTo.Direct.Common.SwMachineKeyb.eKeybHigh iButtonMask)
        {
            if (iKeybIndex < 0 || iKeybIndex >= Buttons.Length)
                return 0;
            lock (LockObject)
            {
                Buttons[iKeybIndex].High &= ~iButtonMask;
                return AlnoTo.Direct.Common.SwMachineKeyb.SetDispBtn(iKeybIndex, Buttons[iKeybIndex].Low, Buttons[iKeybIndex].High, Buttons[iKeybIndex].Feed, Buttons[iKeybIndex].Spindle);
            }
        }
        //
        public static int SetButtonState(int iKeybIndex, AlnoTo.Direct.Common.SwMachineKeyb.eKeybLow iBtnMaskLow, AlnoTo.Direct.Common.SwMachineKeyb.eKeybHigh iBtnMaskHigh, Int16 feed, Int16 spindle)
        {
            if (iKeybIndex < 0 || iKeybIndex >= Buttons.Length)
                return 0;
            lock (LockObject)
            {
                // This overload replaces all four fields instead of merging bits.
                Buttons[iKeybIndex].Low = iBtnMaskLow;
                Buttons[iKeybIndex].High = iBtnMaskHigh;
                Buttons[iKeybIndex].Feed = feed;
                Buttons[iKeybIndex].Spindle = spindle;
                return AlnoTo.Direct.Common.SwMachineKeyb.SetDispBtn(iKeybIndex, Buttons[iKeybIndex].Low, Buttons[iKeybIndex].High, Buttons[iKeybIndex].Feed, Buttons[iKeybIndex].Spindle);
            }
        }
        public static int SetButtonState(int iKeybIndex, AlnoTo.Direct.Common.SwMachineKeyb.eKeybLow iBtnMaskLow, AlnoTo.Direct.Common.SwMachineKeyb.eKeybHigh iBtnMaskHigh)
        {
            if (iKeybIndex < 0 || iKeybIndex >= Buttons.Length)
                return 0;
            lock (LockObject)
            {
                Buttons[iKeybIndex].Low = iBtnMaskLow;
                Buttons[iKeybIndex].High = iBtnMaskHigh;
                return AlnoTo.Direct.Common.SwMachineKeyb.SetDispBtn(iKeybIndex, Buttons[iKeybIndex].Low, Buttons[iKeybIndex].High, Buttons[iKeybIndex].Feed, Buttons[iKeybIndex].Spindle);
            }
        }
        public static int SetButtonState(int iKeybIndex, Int16 feed, Int16 spindle)
        {
            if (iKeybIndex < 0 || iKeybIndex >= Buttons.Length)
                return 0;
            lock (LockObject)
            {
                Buttons[iKeybIndex].Feed = feed;
                Buttons[iKeybIndex].Spindle = spindle;
                return AlnoTo.Direct.Common.SwMachineKeyb.SetDispBtn(iKeybIndex, Buttons[iKeybIndex].Low, Buttons[iKeybIndex].High, Buttons[iKeybIndex].Feed, Buttons[iKeybIndex].Spindle);
            }
        }
        //
        #region Update HMI machine keyboard
        public static void RefreshKeyLed(bool withfirstone)
        {
            // Starting at 1 when withfirstone is false, e.g. with three keyboards it reads indices
            // 1 and 2 only.
            int i = withfirstone ? 0 : 1;
            for (; i < AlnoTo.Direct.Config.NumberOfPLCKeybNumber; i++)
            {
                // An event fires only when GetDispLed returns nonzero; the LEDS entry is passed by
                // reference and may be written either way.
                if (Convert.ToBoolean(AlnoTo.Direct.Common.SwMachineKeyb.GetDispLed(i, ref LEDS[i].Low, ref LEDS[i].High, ref LEDS[i].Feed, ref LEDS[i].Spindle)))
                    EventKeyLedChangeFire(i, LEDS[i].Low, LEDS[i].High, LEDS[i].Feed, LEDS[i].Spindle);
            }
        }
        #endregion

        #region Events
        public delegate void EventKeyLedChangeDelegate(int ch, AlnoTo.Direct.Common.SwMachineKeyb.eKeybLow lowled, AlnoTo.Direct.Common.SwMachineKeyb.eKeybHigh highled, Int16 yaxley, Int16 spindle);
        private static EventKeyLedChangeDelegate _rKeyLed;
        public static event EventKeyLedChangeDelegate EventKeyLedChange
        {
            add { _rKeyLed += value; }
            remove { _rKeyLed -= value; }
        }
        /// <summary>
        /// Public so GetAllRtData can announce keyboard 0 itself; handlers get the keyboard index
        /// and its LED state.
        /// </summary>
        public static void EventKeyLedChangeFire(int index, AlnoTo.Direct.Common.SwMachineKeyb.eKeybLow lowled, AlnoTo.Direct.Common.SwMachineKeyb.eKeybHigh highled, Int16 yaxley, Int16 spindle)
        {
            if (_rKeyLed != null)
            {
                if (AutoRefresh.MainControl != null)
                    AutoRefresh.MainControl.Invoke(_rKeyLed, new object[] { index, lowled, highled, yaxley, spindle });
                else _rKeyLed(index, lowled, highled, yaxley, spindle);
            }
        }
        #endregion
    }

    #endregion
}
