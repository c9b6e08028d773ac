/*
 * Exposes runtime configuration, status and info blocks, plus live machine readings such as
 * temperatures, fan speeds and duty, PLC buttons, keyboard bits, Yaxley and SpindleOvr. Each is
 * read through properties that dereference static pointers. Close clears every pointer and
 * releases the INtime shared-memory mapping, and it does so only when the local INtime interface
 * is in use. ShowLoaderForm starts the runtime load process in HMI client mode. tRtAllState
 * describes the layout of one block holding all of this state.
 */
using System;
using VELRETORInternal;
using AlnoTo.Direct;
using AlnoTo.Direct.Common;
using AlnoTo.Direct.PLC;

namespace AlnoTo.Common
{
    static class StateInternal
    {
        /// <summary>
        /// Does nothing outside HMI client mode. Exceptions from starting the load process are
        /// caught here and not passed on to the caller.
        /// </summary>
        public static void ShowLoaderForm()
        {
            if (AlnoTo.Direct.Config.HMIClientMode == true)
            try {
                    SystemStart.StartRtLoadProcess(false);
            } catch (Exception exc) {
                string sMessage = exc.Message;
            }
        }

        #region Loadmodule INtime Tool function

        static private IntPtr hINtimeProcess = IntPtr.Zero;
        /// <summary>
        /// Typed views over the stored addresses; each property casts on every read, so it follows
        /// whatever address is currently stored and becomes a null pointer after Close.
        /// </summary>
        unsafe static public Direct.Common.SystemStart.tRtConfig* pRtConfig { get { return (Direct.Common.SystemStart.tRtConfig*)ptrRtConfig; } }
        unsafe static public Direct.Common.State.tRtStatus* pRtStatus { get { return (Direct.Common.State.tRtStatus*)ptrRtStatus; } }
        unsafe static public Direct.Common.State.tRtInfo* pRtInfo { get { return (Direct.Common.State.tRtInfo*)ptrRtInfo; } }
        static private IntPtr ptrRtStatus = IntPtr.Zero;
        static private IntPtr ptrRtConfig = IntPtr.Zero;
        static private IntPtr ptrRtInfo = IntPtr.Zero;
        //Pointer to shared memory in NT
        static private IntPtr ntxHMIRtMem = IntPtr.Zero;
        //Windows pointer to shared memeory in NT
        static private IntPtr pHMIRtMem = IntPtr.Zero;

        /// <summary>
        /// Each getter reads the current value straight from the pointed memory on every call, so
        /// it is meaningful only while its pointer is non-null.
        /// </summary>
        unsafe static byte* ptrCPUTemp = null;
        unsafe public static byte CPUTemp { get { return *ptrCPUTemp; } }
        unsafe static byte* ptrSysTemp = null;
        unsafe public static byte SysTemp { get { return *ptrSysTemp; } }
        unsafe static UInt32* ptrPLCButtons = null;
        unsafe public static UInt32 PLCButtons { get { return *ptrPLCButtons; } }
        unsafe static Direct.Common.SwMachineKeyb.eKeybLow* ptrKeybLow = null;
        unsafe public static Direct.Common.SwMachineKeyb.eKeybLow KeybLow { get { return *ptrKeybLow; } }
        unsafe static Direct.Common.SwMachineKeyb.eKeybHigh* ptrKeybHigh = null;
        unsafe public static Direct.Common.SwMachineKeyb.eKeybHigh KeybHigh { get { return *ptrKeybHigh; } }
        unsafe static Int16* ptrYaxley = null;
        unsafe public static Int16 Yaxley { get { return *ptrYaxley; } }
        unsafe static Int16* ptrSpindleOvr = null;
        unsafe public static Int16 SpindleOvr { get { return *ptrSpindleOvr; } }
        static private IntPtr ptrPLCOpnWin = IntPtr.Zero;
        unsafe static public PLCStates.tPLCOpenWindow* pPLCOpnWin { get { return (PLCStates.tPLCOpenWindow*)ptrPLCOpnWin; } }
        unsafe static Int16* ptrCPUFANSpeed = null;
        unsafe public static Int16 CPUFANSpeed { get { return *ptrCPUFANSpeed; } }
        unsafe static Int16* ptrSYSFANSpeed = null;
        unsafe public static Int16 SYSFANSpeed { get { return *ptrSYSFANSpeed; } }
        unsafe static SByte* ptrCPUFANDuty = null;
        unsafe public static SByte CPUFANDuty { get { return *ptrCPUFANDuty; } }
        unsafe static SByte* ptrSYSFANDuty = null;
        unsafe public static SByte SYSFANDuty { get { return *ptrSYSFANDuty; } }

        /// <summary>
        /// Only the local INtime interface uses the shared mapping, so for any other interface type
        /// nothing is cleared or released.
        /// </summary>
        unsafe public static void Close()
        {
                if (Interface.CommInterfaceType != Interface.eVELRETORRtType.INtimeLocal)
                    return;

                // All pointers are cleared before the mapping is released, so none is left
                // pointing into memory that is being unmapped.
                ptrRtConfig  = IntPtr.Zero;
                ptrRtStatus  = IntPtr.Zero;
                ptrRtInfo    = IntPtr.Zero;
                ptrCPUTemp   = null;
                ptrSysTemp   = null;
                ptrPLCButtons            = null;
                ptrKeybLow               = null;
                ptrKeybHigh              = null;
                ptrYaxley                = null;
                ptrSpindleOvr            = null;
                ptrPLCOpnWin = IntPtr.Zero;
                ptrCPUFANSpeed           = null;
                ptrSYSFANSpeed           = null;
                ptrCPUFANDuty            = null;
                ptrSYSFANDuty            = null;

                // Unmaps only when a mapping exists; both handles are then zeroed, so a second
                // Close skips the unmap.
                if ( pHMIRtMem != IntPtr.Zero ) {
                    INtime.ntxAPI.UnmapRtSharedMemory(pHMIRtMem);
                    pHMIRtMem = IntPtr.Zero;
                    ntxHMIRtMem = IntPtr.Zero;
                }
        }

        /// <summary>
        /// Lays out the whole shared state block in declaration order: a size field, then the
        /// configuration, status and info blocks, then the live readings. Only the reading fields
        /// after the info block are public. KeybLow and KeybHigh are stored as int, while their
        /// pointers above are typed as the keyboard enums.
        /// </summary>
        unsafe struct tRtAllState
        {
            int                          MemSize      ;
            Direct.Common.SystemStart.tRtConfig        Config       ;
            Direct.Common.State.tRtStatus              Status       ;
            Direct.Common.State.tRtInfo                RuntimeInfo  ;
            //Real time state info
            public byte                  CPUTemp      ;
            public byte                  SysTemp      ;
            public UInt32                PLCButtons   ;
            public int                   KeybLow      ;
            public int                   KeybHigh     ;
            public Int16                 Yaxley       ;
            public Int16                 SpindleOvr   ;
            public PLCStates.tPLCOpenWindow PLCOpnWin    ;
            public Int16                 CPUFANSpeed  ;
            public Int16                 SYSFANSpeed  ;
            public SByte                 CPUFANDuty   ;
            public SByte                 SYSFANDuty   ;            
        }

        #endregion

    }
}
