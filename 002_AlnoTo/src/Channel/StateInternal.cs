using System;
using VELRETORInternal;
using System.Runtime.InteropServices;
using AlnoTo.Direct.Channel;

namespace AlnoTo.Channel
{
    internal class StateInternal
    {
        /// <summary>
        /// internes Struct HMI Channel Memory
        /// </summary>
        public struct tChAllState
        {
            /// <summary>
            /// Kanal für AlnoTo verwenden
            /// </summary>
            public Boolean Enabled;
            public Direct.Channel.State.tChState State;
            public Direct.Channel.State.ChGCode GCodes;
            public Direct.Channel.State.tMCode MCodes;
            public Direct.Channel.TimersCounters.sTimersCounters Counters;
            public Direct.Channel.BlockSearch.BlockSearchState SrchSt;
            public Int16 INTDSearchListLen;
            /// <summary>
            /// reale Position für Graphik mit Werkzeugradiuskorrektur
            /// </summary>
            public Direct.Channel.GraphicsLine.CGraphVector GraphActPos;
            /// <summary>
            /// aktueller Gcode für Graphik
            /// </summary>
            public Int16 GraphActGcode;
        };

        private static IntPtr ptrState = IntPtr.Zero;
        private static IntPtr ptrGCodes = IntPtr.Zero;
        private static IntPtr ptrMCodes = IntPtr.Zero;
        private static IntPtr ptrCounters = IntPtr.Zero;
        private static IntPtr ptrSrchState = IntPtr.Zero;
        private static IntPtr ptrINTDSearchListLen = IntPtr.Zero;
        private static IntPtr ptrGraphActPos = IntPtr.Zero;
        private static IntPtr ptrGraphActGcode = IntPtr.Zero;

        static readonly int ChAllStateSize = Marshal.SizeOf(typeof(tChAllState));
        static IntPtr ntxHMIChMem;
        static IntPtr pHMIChMem;
        static IntPtr hRtProcess = IntPtr.Zero;

        /// <summary>
        /// Den Pointer des aktuellen Status des Channels holen
        /// </summary>
        /// <param name="iChannel">Kanalindex</param>
        /// <returns>Pointer zum Statusstructure</returns>
        public static unsafe Direct.Channel.State.tChState* GetPtrChState(int iChannel)
        {
            if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
            {
                return (Direct.Channel.State.tChState*)((IntPtr)((long)ptrState + (long)(ChAllStateSize * iChannel)));
            }
            return null;
        }

        /// <summary>
        /// Den Pointer des aktuellen Status des Channels holen
        /// </summary>
        /// <param name="iChannel">Kanalindex</param>
        /// <returns>Pointer zum Statusstructure</returns>
        public static unsafe Direct.Channel.State.tMCode* GetPtrMCodes(int iChannel)
        {
            if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
            {
                return (Direct.Channel.State.tMCode*)((IntPtr)((long)ptrMCodes + (long)(ChAllStateSize * iChannel)));
            }
            return null;
        }

        /// <summary>
        /// Den Pointer des aktuellen Counters des Channels holen
        /// </summary>
        /// <param name="iChannel">Kanalindex</param>
        /// <returns>Pointer zum Statusstructure</returns>
        public static unsafe Direct.Channel.TimersCounters.sTimersCounters* GetPtrCounters(int iChannel)
        {
            if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
            {
                return (Direct.Channel.TimersCounters.sTimersCounters*)((IntPtr)((long)ptrCounters + (long)(ChAllStateSize * iChannel)));
            }
            return null;
        }

        /// <summary>
        /// Den Pointer des aktuellen Motion State
        /// </summary>
        /// <param name="iChannel">Kanalindex</param>
        /// <returns>Pointer zum Statusstructure</returns>
        public static unsafe Direct.Channel.BlockSearch.BlockSearchState* GetPtrSrchState(int iChannel)
        {
            if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
            {
                return (Direct.Channel.BlockSearch.BlockSearchState*)((IntPtr)((long)ptrSrchState + (long)(ChAllStateSize * iChannel)));
            }
            return null;
        }

        /// <summary>
        /// Den Pointer der Anzahl Subprozessdaten m SuchLuf holen
        /// </summary>
        /// <param name="iChannel">Kanalindex</param>
        /// <returns>Pointer 2 Byte</returns>
        public static unsafe Int16* GetPtrINTDSearchListLen(int iChannel)
        {
            if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
            {
                return (Int16*)((IntPtr)((long)ptrINTDSearchListLen + (long)(ChAllStateSize * iChannel)));
            }
            return null;
        }

        /// <summary>
        /// Den Pointer des aktuellen Motion State
        /// </summary>
        /// <param name="iChannel">Kanalindex</param>
        /// <returns>Pointer zum Statusstructure</returns>
        public static unsafe Direct.Channel.GraphicsLine.CGraphVector* GetPtrGraphActPos(int iChannel)
        {
            if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
            {
                return (Direct.Channel.GraphicsLine.CGraphVector*)((IntPtr)((long)ptrGraphActPos + (long)(ChAllStateSize * iChannel)));
            }
            return null;
        }

        /// <summary>
        /// Den Pointer des aktuellen Gcode State
        /// </summary>
        /// <param name="iChannel">Kanalindex</param>
        /// <returns>Pointer zum Statusstructure</returns>
        public static unsafe Int16* GetPtrGraphActGcode(int iChannel)
        {
            if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
            {
                return (Int16*)((IntPtr)((long)ptrGraphActGcode + (long)(ChAllStateSize * iChannel)));
            }
            return null;
        }

        /// <summary>
        /// Die modalen G-Codes des Channels aus dem Shared Memory holen
        /// </summary>
        /// <param name="iChannel">Kanalindex</param>
        /// <param name="oGCodes">G-Codes</param>
        public static void GetGCodes(int iChannel, ref Direct.Channel.State.ChGCode oGCodes)
        {
            if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal && ptrGCodes != IntPtr.Zero)
            {
                oGCodes = (Direct.Channel.State.ChGCode)Marshal.PtrToStructure((IntPtr)((long)ptrGCodes + (long)(ChAllStateSize * iChannel)), typeof(Direct.Channel.State.ChGCode));
            }
        }

        public static void Init(IntPtr iINtimeProcessHandle)
        {
            if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
            {

                hRtProcess = iINtimeProcessHandle;
                ntxHMIChMem = INtime.ntxAPI.LookupNtxhandle(hRtProcess, "HMIChM", 5000);
                pHMIChMem = INtime.ntxAPI.MapRtSharedMemoryEx(ntxHMIChMem, 65540u);

                if (pHMIChMem != IntPtr.Zero)
                {
                    ptrState = (IntPtr)((long)pHMIChMem + Marshal.OffsetOf(typeof(tChAllState), "State").ToInt32()); ;
                    ptrGCodes = (IntPtr)((long)pHMIChMem + Marshal.OffsetOf(typeof(tChAllState), "GCodes").ToInt32());
                    ptrMCodes = (IntPtr)((long)pHMIChMem + Marshal.OffsetOf(typeof(tChAllState), "MCodes").ToInt32());
                    ptrCounters = (IntPtr)((long)pHMIChMem + Marshal.OffsetOf(typeof(tChAllState), "Counters").ToInt32());
                    ptrSrchState = (IntPtr)((long)pHMIChMem + Marshal.OffsetOf(typeof(tChAllState), "SrchSt").ToInt32());
                    ptrINTDSearchListLen = (IntPtr)((long)pHMIChMem + Marshal.OffsetOf(typeof(tChAllState), "INTDSearchListLen").ToInt32());
                    ptrGraphActPos = (IntPtr)((long)pHMIChMem + Marshal.OffsetOf(typeof(tChAllState), "GraphActPos").ToInt32());
                    ptrGraphActGcode = (IntPtr)((long)pHMIChMem + Marshal.OffsetOf(typeof(tChAllState), "GraphActGcode").ToInt32());
                }
            }
        }

        public static void Close()
        {
            if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
            {
                ptrState = IntPtr.Zero;
                ptrGCodes = IntPtr.Zero;
                ptrMCodes = IntPtr.Zero;
                ptrCounters = IntPtr.Zero;
                ptrSrchState = IntPtr.Zero;
                ptrINTDSearchListLen = IntPtr.Zero;
                ptrGraphActPos = IntPtr.Zero;
                ptrGraphActGcode = IntPtr.Zero;

                if (pHMIChMem != IntPtr.Zero)
                {
                    INtime.ntxAPI.UnmapRtSharedMemory(pHMIChMem);
                    pHMIChMem = IntPtr.Zero;
                    ntxHMIChMem = IntPtr.Zero;

                }
            }
        }

        [Flags]
        public enum eChannelModes : int
        {
            /// <summary>
            /// StartFlag
            /// </summary>
            START =   0x01,
            /// <summary>
            /// StopFlag
            /// </summary>
            STOP =    0x02,
            /// <summary>
            /// JogFlag
            /// </summary>
            JOG =     0x04,
            /// <summary>
            /// IncFlag
            /// </summary>
            INCR =    0x08,
            /// <summary>
            /// HandelFlag
            /// </summary>
            HNDL =    0x10,
            /// <summary>
            /// ReferenzFlag
            /// </summary>
            REFP =    0x20,
            /// <summary>
            /// Editieren Flag
            /// </summary>
            EDIT =    0x40,
            /// <summary>
            /// Automatik Flag
            /// </summary>
            AUTO =    0x80,
            /// <summary>
            /// Manuell Flag
            /// </summary>
            MDI =    0x100,
            /// <summary>
            /// Feed Lock Flag
            /// </summary>
            FLCK =   0x200,
            /// <summary>
            /// Test Axis Lock
            /// </summary>
            TAXF =   0x400,
            /// <summary>
            /// Trigger Achse Flag
            /// </summary>
            TRGAF =  0x800,
            /// <summary>
            /// Cut Feed Rate Flag
            /// </summary>
            TTCRF = 0x1000,
            /// <summary>
            /// Bloche blockweise bearbeiten Flag
            /// </summary>
            TBLB = 0x2000,
            /// <summary>
            /// Absolut Encoder aus 
            /// </summary>
            ABSOFF = 0x4000,
            /// <summary>
            /// Test Flag
            /// </summary>
            TEST = 0x8000,
            /// <summary>
            /// Emergency Lock Flag
            /// </summary>
            MLCK = 0x10000,
            /// <summary>
            /// Dry Run Flag
            /// </summary>
            DRRUN = 0x20000,
            /// <summary>
            /// Backup Remract Flag
            /// </summary>
            BKRST = 0x40000,
            /// <summary>
            /// Backup Reatrace Flag
            /// </summary>
            BKRET = 0x80000,
            /// <summary>
            /// Automatik Handelmode
            /// </summary>
            AHND = 0x100000,

        }

    }
}
