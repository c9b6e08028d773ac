/*
 * Exposes EtherCAT state-machine control and diagnostics through the public static methods of
 * State, which forward to StateSerialize; that class packs each call into a fixed-layout struct
 * and sends it through VELRETORInternal.Interface.TransferData. Each serializer method follows the
 * same sequence: build the struct, call Init to set the method ID, copy inputs in, transfer, and
 * copy outputs back only when the transfer succeeds. The enums and the FrameCounter and
 * DcDiagnostic structs are shared by both classes and travel inside the request structs as raw
 * values. The last six methods on State never reach StateSerialize and return -1.
 */
using System;
using System.Text;

namespace AlnoTo.Direct.EtherCAT
{
    /// <summary>
    /// class for the ecat communication state machine
    /// </summary>
    public class State
    {
        /// <summary>
        /// EtherCAT communication machine states
        /// </summary>
        public enum EcatStates
        {
            /// <summary>
            /// Values are explicit and sent as a 4-byte integer in stat_Data, so renumbering any
            /// member changes what the remote side receives; the two negative members sort before
            /// ECAT_Initial.
            /// </summary>
            ECAT_FileLoad = -2,
            ECAT_FileWait = -1,
            ECAT_Initial = 0,
            ECAT_Scan = 1,
            ECAT_XMLSet = 2,
            ECAT_Init = 3,
            ECAT_Boot = 4,
            ECAT_PreOp = 5,
            ECAT_SafeOp = 6,
            ECAT_Op = 7,
            ECAT_PreRdy = 8,
            ECAT_Ready = 9,
            ECAT_ReInit = 10,
            ECAT_ERR = 11
        }

        /// <summary>
        /// hardware typs used for synchronisation 
        /// </summary>
        public enum HwTypes
        {
            /// <summary>
            /// Travels as 4 bytes in hwtype_Data of the slave-count request, so the numbers here
            /// must not change.
            /// </summary>
            Hw_NotUsed = 0,
            Hw_EtxHw = 1,
            Hw_SbcHw = 2
        }

        /// <summary>
        /// EtherCAT frame-counter struct
        /// </summary>
        public struct FrameCounter
        {
            /// <summary>
            /// Fields are marshalled in declared order inside s_50102; with default sequential
            /// layout they sit at offsets 0, 4, 6, 8, 10, 11, 12 and 14, a 16-byte block with no
            /// padding.
            /// </summary>
            public uint SendFrames;		//Wieviele Frames wurden verschickt
            public UInt16 LostFrames;	//Wieviele Frames sind verloren gegangen
            public UInt16 Errors;		//Wieviele Fehler sind aufgetreten
            public UInt16 IDXErr;		//Idxstack error
            public byte TelegNum;		//Wieviele Telegramme sind im Moment aktiv
            public byte TelegMax;		//Wieviele Telegramme sind maximal aktiv
            public UInt16 Length;		//Wieviele Bytes wurden verschickt
            public UInt16 LenMax;		//Max Bytes get used
        }

        /// <summary>
        /// EtherCAT Clock Synchronization diagnosis struct
        /// </summary>
        public struct DcDiagnostic
        {
            /// <summary>
            /// Seventeen 4-byte fields, 68 bytes in all, copied into and back out of s_50105 as one
            /// block by GetSyncDiagn.
            /// </summary>
            public UInt32 BelowOne;
            public UInt32 BelowOneNeg;
            public UInt32 BelowFive;
            public UInt32 BelowFiveNeg;
            public UInt32 BelowTen;
            public UInt32 BelowTenNeg;
            public UInt32 BelowTwen;
            public UInt32 BelowTwenNeg;
            public UInt32 BelowFift;
            public UInt32 BelowFiftNeg;
            public UInt32 BelowHund;
            public UInt32 BelowHundNeg;
            public UInt32 OverThrHund;
            public UInt32 OverThrHundNeg;
            public Int32 ActDeviation;
            public Int32 ActIntValue;
            public Int32 ActDevErr;
        }

        /// <summary>
        /// Wrapper for function ecat_get_num
        /// </summary>
        /// <param name="num">Anzahl der Slaves</param>
        /// <param name="hwtype">Welcher Synchronisation wird eingesetzt</param>
        /// <param name="oNeedOldLoad"></param>
        static public byte GetSlaveNum(ref int num, ref HwTypes hwtype, ref byte oNeedOldLoad)
        {
            // On transfer failure num becomes 0 and 1 is returned, while hwtype and oNeedOldLoad
            // keep their input values.
            return StateSerialize.GetSlaveNum(ref num, ref hwtype, ref oNeedOldLoad);
        }

        /// <summary>
        /// Wrapper for ecat_get_framecnt
        /// </summary>
        /// <param name="frnum"></param>
        /// <param name="frCnt"></param>
        static public bool GetFrameCnt(int frnum, ref FrameCounter frCnt)
        {
            // Returns false when the transfer fails, leaving frCnt untouched.
            return StateSerialize.GetFrameCnt(frnum, ref frCnt);
        }

        /// <summary>
        /// Wrapper for ecat_get_status
        /// </summary>
        /// <param name="stat"></param>
        /// <param name="err"></param>
        static public void GetStatus(ref EcatStates stat, ref bool err)
        {
            // No result is returned, so a failed transfer is visible only as stat and err left at
            // the caller's values.
            StateSerialize.GetStatus(ref stat, ref err);
        }

        /// <summary>
        /// Wrapper for ecat_set_status
        /// </summary>
        /// <param name="stat"></param>
        /// <param name="errClr"></param>
        static public void SetStatus(EcatStates stat, bool errClr)
        {
            // The transfer result is discarded, so a failed request is not reported.
            StateSerialize.SetStatus(stat, errClr);
        }


        /// <summary>
        /// Wrapper for ecat_get_syncdiagn
        /// </summary>
        /// <param name="diagN"></param>
        /// <returns></returns>
        static public int GetSyncDiagn(ref DcDiagnostic diagN)
        {
            // Returns 0 on failure, the same value as a remote result of 0, and leaves diagN
            // unchanged.
            return StateSerialize.GetSyncDiagn(ref diagN);
        }

        /// <summary>
        /// Wrapper for SetXmlRdy
        /// </summary>
        static public void SetXmlRdy()
        {
            // Like Restart, Init and Scan, no result reaches the caller.
            StateSerialize.SetXmlRdy();
        }

        /// <summary>
        /// Wrapper for Ecat_Restart
        /// </summary>
        static public void Restart()
        {
            StateSerialize.Restart();
        }

        /// <summary>
        /// Wrapper for Ecat_Init
        /// </summary>
        static public void Init()
        {
            StateSerialize.Init();
        }

        /// <summary>
        /// Wrapper for Ecat_Scan
        /// </summary>
        static public void Scan()
        {
            // Scan reaches TransferData through a different overload than Init and Restart; see
            // StateSerialize.Scan.
            StateSerialize.Scan();
        }

        static public Int32 GetpcapCapable()
        {
            // Returns -1 unconditionally; none of these six methods reads or writes its arguments,
            // so ref StringBuilder and oMAC values come back unchanged.
            return -1; //use only at non RaPC
        }

        static public Int32 GetNumbOfEthDevices()
        {
            return -1;  //use only at non RaPC
        }

        static public Int32 GetEthDeviceDet(ref StringBuilder Name, ref StringBuilder Details, Int32 idev)
        {
            return -1;  //use only at non RaPC
        }

        static public Int32 GetEthWinDeviceDetByName(String iName, ref StringBuilder Details, ref UInt64 oMAC)
        {
            return -1;  //use only at non RaPC
        }

        static public Int32 SelectEthAdapter(ref StringBuilder Name)
        {
            return -1;  //use only at non RaPC
        }

        static public Int32 GetSelectedEthAdapter(ref StringBuilder oName)
        {
            return -1;  //use only at non RaPC
        }
    }


    /// <summary>
    /// serialize class for the ecat communication state machine
    /// </summary>
    class StateSerialize
    {
        /// <summary>
        /// Reading the number of slaves, already established
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private struct s_50101
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData num_Head;
            public Int32 num_Data;
            public InterfaceConfig.sParData hwtype_Head;
            /// <summary>
            /// An enum field, marshalled as its 4-byte underlying Int32, matching
            /// hwtype_Head.Length of 4.
            /// </summary>
            public State.HwTypes hwtype_Data;
            public InterfaceConfig.sParData oNeedOldLoad_Head;
            public byte oNeedOldLoad_Data;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_GetECatSlaveNum;
                MethodID.NumOfParams = 3;
                num_Head.Dir = InterfaceConfig.eDataDir.d_in;
                num_Head.Length = 4;
                hwtype_Head.Dir = InterfaceConfig.eDataDir.d_in;
                hwtype_Head.Length = 4;
                oNeedOldLoad_Head.Dir = InterfaceConfig.eDataDir.d_in;
                oNeedOldLoad_Head.Length = 1;
                // Return_Head is d_ret, so the one-byte Return_Data is the value GetSlaveNum
                // passes back.
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private struct s_50102
        {
            /// <summary>
            /// This request carries no parameter headers: MethodID is followed directly by the
            /// frame number, the 16-byte FrameCounter and a one-byte Boolean return.
            /// </summary>
            public InterfaceConfig.sBuffData MethodID;
            public Int32 frnum_Data;
            public State.FrameCounter frCnt_Data;
            /// <summary>
            /// U1 marshals the Boolean as one byte, where 0 is false and any nonzero value is true.
            /// </summary>
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public Boolean Return_Data;
            public void Init()
            {
                // Only the method ID and parameter count are set; frnum and frCnt are filled by
                // GetFrameCnt before the transfer.
                MethodID.MethodID = M_ECatGetFrameCnt;
                MethodID.NumOfParams = 2;
                Return_Data = false;
            }
        }

        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private struct s_50103
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData stat_Head;
            public State.EcatStates stat_Data;
            public InterfaceConfig.sParData err_Head;
            /// <summary>
            /// err is marshalled as one byte, matching err_Head.Length of 1.
            /// </summary>
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public Boolean err_Data;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_ECatGetStatus;
                MethodID.NumOfParams = 3;
                // stat and err both go in and are read back after the transfer, so this request
                // also carries the reply values.
                stat_Head.Dir = InterfaceConfig.eDataDir.d_in;
                stat_Head.Length = 4;
                err_Head.Dir = InterfaceConfig.eDataDir.d_in;
                err_Head.Length = 1;
                // The return slot is d_void, and GetStatus never reads Return_Data.
                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private struct s_50104
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData stat_Head;
            public State.EcatStates stat_Data;
            public InterfaceConfig.sParData errClr_Head;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public Boolean errClr_Data;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_ECatSetStatus;
                MethodID.NumOfParams = 3;
                // SetStatus sends stat and errClr but reads nothing back.
                stat_Head.Dir = InterfaceConfig.eDataDir.d_in;
                stat_Head.Length = 4;
                errClr_Head.Dir = InterfaceConfig.eDataDir.d_in;
                errClr_Head.Length = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private struct s_50105
        {
            /// <summary>
            /// Like s_50102, no headers: MethodID, the 68-byte DcDiagnostic block and a 4-byte
            /// Int32 return follow one another.
            /// </summary>
            public InterfaceConfig.sBuffData MethodID;
            public State.DcDiagnostic diagN_Data;
            public Int32 Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_ECatGetSyncDiagn;
                MethodID.NumOfParams = 1;
                Return_Data = 0;
            }
        }

        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private struct s_50106
        {
            /// <summary>
            /// s_50106 to s_50109 share one shape, only a d_void return slot, and differ only in
            /// the method ID.
            /// </summary>
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_SetXmlRdy;
                MethodID.NumOfParams = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private struct s_50107
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_ECatRestart;
                MethodID.NumOfParams = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private struct s_50108
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_ECatInit;
                MethodID.NumOfParams = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private struct s_50109
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_ECatScan;
                MethodID.NumOfParams = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }
        /// <summary>
        /// Method IDs in this class run from 50101 to 50109 in declaration order, each read by
        /// exactly one struct's Init.
        /// </summary>
        private static uint M_GetECatSlaveNum = 50101;

        /// <summary>
        /// Sends the caller's current num, hwtype and oNeedOldLoad and replaces all three from the
        /// reply on success.
        /// </summary>
        public static byte GetSlaveNum(ref Int32 num, ref State.HwTypes hwtype, ref byte oNeedOldLoad)
        {
            StateSerialize.s_50101 sMsg = new StateSerialize.s_50101();
            sMsg.Init();
            sMsg.num_Data = num;
            sMsg.hwtype_Data = hwtype;
            sMsg.oNeedOldLoad_Data = oNeedOldLoad;

            if (!VELRETORInternal.Interface.TransferData(ref sMsg))
            {
                // Only num is reset on failure, and 0x01 is returned rather than the 0 or false
                // used by other failures in this class; a remote result of 1 looks the same.
                num = 0;
                return (0x01);											//Errorcode
            }
            else {
                hwtype = sMsg.hwtype_Data;
                num = sMsg.num_Data;
                oNeedOldLoad = sMsg.oNeedOldLoad_Data;
                return (sMsg.Return_Data);								//Successcode / Errorcode
            }
        }
        private static uint M_ECatGetFrameCnt = 50102;

        /// <summary>
        /// ifrnum goes out as an Int32 alongside the caller's current counters.
        /// </summary>
        public static Boolean GetFrameCnt(Int32 ifrnum, ref State.FrameCounter iofrCnt)
        {
            StateSerialize.s_50102 sMsg = new StateSerialize.s_50102();
            sMsg.Init();
            sMsg.frnum_Data = ifrnum;
            // The caller's FrameCounter is copied in whole and overwritten by the reply on
            // success.
            sMsg.frCnt_Data = iofrCnt;

            if (!VELRETORInternal.Interface.TransferData(ref sMsg))
                return (false);											//Errorcode
            else {
                iofrCnt = sMsg.frCnt_Data;
                // Return_Data is the remote Boolean; false here can mean either a failed transfer
                // or a false remote result.
                return (sMsg.Return_Data);								// state
            }
        }

        private static uint M_ECatGetStatus = 50103;

        public static void GetStatus(ref State.EcatStates stat, ref Boolean err)
        {
            StateSerialize.s_50103 sMsg = new StateSerialize.s_50103();
            sMsg.Init();
            sMsg.stat_Data = stat;
            sMsg.err_Data = err;

            // The early return skips both assignments below; stat and err are never reset on
            // failure, unlike num in GetSlaveNum.
            if (!VELRETORInternal.Interface.TransferData(ref sMsg))
                return;

            stat = sMsg.stat_Data;
            err = sMsg.err_Data;
            return;
        }
        private static uint M_ECatSetStatus = 50104;

        public static void SetStatus(State.EcatStates stat, Boolean errClr)
        {
            StateSerialize.s_50104 sMsg = new StateSerialize.s_50104();
            sMsg.Init();
            sMsg.stat_Data = stat;
            sMsg.errClr_Data = errClr;
            // The result of TransferData is ignored, as in SetXmlRdy, Restart and Init.
            VELRETORInternal.Interface.TransferData(ref sMsg);
            return;
        }
        private static uint M_ECatGetSyncDiagn = 50105;

        public static Int32 GetSyncDiagn(ref State.DcDiagnostic iodiagN)
        {
            StateSerialize.s_50105 sMsg = new StateSerialize.s_50105();
            sMsg.Init();
            // The whole diagnostic struct is sent, and on success the caller's copy is replaced
            // field for field by the reply.
            sMsg.diagN_Data = iodiagN;

            if (!VELRETORInternal.Interface.TransferData(ref sMsg))
                return (0);											//Errorcode
            else {
                iodiagN = sMsg.diagN_Data;
                return (sMsg.Return_Data);								//Successcode / Errorcode
            }
        }
        private static uint M_SetXmlRdy = 50106;

        public static void SetXmlRdy()
        {
            // No arguments and no result: the request is only the method ID and a d_void return
            // slot.
            StateSerialize.s_50106 sMsg = new StateSerialize.s_50106();
            sMsg.Init();
            VELRETORInternal.Interface.TransferData(ref sMsg);
            return;
        }
        private static uint M_ECatRestart = 50107;

        public static void Restart()
        {
            StateSerialize.s_50107 sMsg = new StateSerialize.s_50107();
            sMsg.Init();
            VELRETORInternal.Interface.TransferData(ref sMsg);
            return;
        }
        private static uint M_ECatInit = 50108;

        /// <summary>
        /// This static Init sends the request; it is distinct from the per-struct Init methods that
        /// fill message headers.
        /// </summary>
        public static void Init()
        {
            StateSerialize.s_50108 sMsg = new StateSerialize.s_50108();
            sMsg.Init();
            VELRETORInternal.Interface.TransferData(ref sMsg);
            return;
        }
        private static uint M_ECatScan = 50109;

        public static void Scan()
        {
            StateSerialize.s_50109 sMsg = new StateSerialize.s_50109();
            sMsg.Init();
            // Unlike every other call in these files, Scan uses the five-argument TransferData
            // overload, passing the struct by value and by ref, then true and 10000 twice; its
            // result is ignored.
            VELRETORInternal.Interface.TransferData(sMsg, ref sMsg, true, 10000, 10000);
            return;
        }
     }
}
