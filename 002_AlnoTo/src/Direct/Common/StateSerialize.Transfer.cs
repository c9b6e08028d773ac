// The serializer class StateSerialize of AlnoTo.Direct.Common (StateSerialize.cs beside it holds the
// State wrappers that call it). Method ids 10101..10127 are not known from the kernel: they are free
// ids in the numbering of the common area (103xx machine keyboard, 104xx messages; 101xx state).
using System;
using System.IO;
using System.Runtime.InteropServices;
using AlnoTo.Direct.PLC;
using static AlnoTo.InterfaceConfig;
using static AlnoTo.Direct.Common.State;

namespace AlnoTo.Direct.Common {
    /// <summary>
    /// This class execute the call to server for serialize functions of the RT state
    /// </summary>
    internal static class StateSerialize {
        /// <summary>
        /// Each id is written into MethodID.MethodID by one struct's Init and selects the server
        /// routine the transfer runs. The pairs 10117/10118, 10124/10125 and 10126/10127 each share
        /// one struct, whose Init takes the id and derives parameter directions from it.
        /// </summary>
        const UInt32 M_GetRtInfo = 10101, M_GetRtStatus = 10102, M_HMIWatchdog = 10103, M_GetRtMultiStatus = 10104,
                     M_MaxTimeReset = 10105, M_SetConfigMOPlog = 10106, M_GetConfigMOPlog = 10107,
                     M_SetGroundState = 10108, M_GetGroundState = 10109, M_PlayBeep = 10110, M_SetBeepEnable = 10111,
                     M_GetHwTemperature = 10112, M_OpenCloseFile = 10113, M_ReadFile = 10114, M_SetDatHMIB = 10115,
                     M_SetDatHMI = 10116, M_GetSt = 10117, M_GetStDat = 10118, M_ExtGen = 10119, M_GetEDataEx = 10120,
                     M_GetEBData = 10121, M_GetSer = 10122, M_GetDistributor = 10123, M_getTIMER = 10124,
                     M_setTIMER = 10125, M_GetSTime = 10126, M_SetSTime = 10127;
        /// <summary>Bytes of a file chunk / of HMI data one call carries; characters of a name; timers a call carries.</summary>
        const int FileLen = 1200, DatLen = 1024, NameLen = 260, NmbLen = 65, TimLen = 64;

        /// <summary>
        /// Builds the header that precedes each parameter in a call struct. Dir tells which way the
        /// value travels (in, out, inout, return or void), and Length gives its size in bytes.
        /// Length must equal the marshaled size of the field that follows the header, e.g. 4 for an
        /// Int32 and 1 for a bool marshaled as U1.
        /// </summary>
        static sParData P(eDataDir iDir, int iLength) {
            sParData p = new sParData();
            p.Dir = iDir;
            p.Length = iLength;
            return p;
        }

        /// <summary>
        /// Runs a call whose only parameter is the Int32 return. A failed transfer gives -1, which
        /// is also the value Init preloads into Return_Data, so callers see -1 in both cases.
        /// </summary>
        static int Call(UInt32 iMethod) {
            s_10105 b = new s_10105();
            b.Init(iMethod);
            if (!VELRETORInternal.Interface.TransferData(ref b)) return -1;
            return b.Return_Data;
        }
        public static void MaxTimeReset() { Call(M_MaxTimeReset); }
        /// <summary>
        /// Any positive result counts as set. Zero, negatives and the -1 of a failed transfer all
        /// read as false.
        /// </summary>
        public static bool GetGroundState() { return Call(M_GetGroundState) > 0; }
        public static void PlayBeep() { Call(M_PlayBeep); }

        /// <summary>
        /// Sends one Int32 and reads an Int32 back. iStatus picks TransferStatusData instead of
        /// TransferData. A failed transfer yields 0 here, not the -1 that Call uses, and Init also
        /// preloads 0.
        /// </summary>
        static int CallInt(UInt32 iMethod, int iValue, bool iStatus) {
            s_10103 b = new s_10103();
            b.Init(iMethod);
            b.Value_Data = iValue;
            bool ok = iStatus ? VELRETORInternal.Interface.TransferStatusData(ref b) : VELRETORInternal.Interface.TransferData(ref b);
            if (!ok) return 0;
            return b.Return_Data;
        }
        /// <summary>
        /// Goes through the status transfer, and the Int32 result is cut to its low byte. A server
        /// value of 257 arrives as 1, and a failed transfer arrives as 0.
        /// </summary>
        public static byte HMIWatchdog(int HMIWDfeed) { return (byte)CallInt(M_HMIWatchdog, HMIWDfeed, true); }
        /// <summary>
        /// The flag travels as 1 or 0. True comes back only for a positive server result; a failed
        /// transfer gives false.
        /// </summary>
        public static bool SetConfigMOPlog(bool enable) { return CallInt(M_SetConfigMOPlog, enable ? 1 : 0, false) > 0; }
        public static void SetGroundState(int value) { CallInt(M_SetGroundState, value, false); }
        public static void SetBeepEnable_API(bool enable) { CallInt(M_SetBeepEnable, enable ? 1 : 0, false); }

        /// <summary>
        /// enable is written only after a successful transfer. On failure it keeps the caller's
        /// value and false is returned, so the result must be tested before enable is trusted.
        /// </summary>
        public static bool GetConfigMOPlog(ref bool enable) {
            s_10107 b = new s_10107();
            b.Init();
            if (!VELRETORInternal.Interface.TransferData(ref b)) return false;
            enable = b.Value_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// On a failed status transfer, p keeps the caller's value and 0 is returned.
        /// </summary>
        public static byte GetRtInfo(ref tRtInfo p) {
            s_10101 b = new s_10101();
            b.Init();
            if (!VELRETORInternal.Interface.TransferStatusData(ref b)) return 0;
            p = b.Info_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// Same pattern as GetRtInfo but with a bool result. oStatus changes only when the transfer
        /// succeeds.
        /// </summary>
        public static bool GetRtStatus(ref tRtStatus oStatus) {
            s_10102 b = new s_10102();
            b.Init();
            if (!VELRETORInternal.Interface.TransferStatusData(ref b)) return false;
            oStatus = b.Status_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// Feeds the HMI watchdog and fetches status, info, both temperatures, PLC buttons,
        /// keyboard state, Yaxley, spindle override and the PLC window in a single status transfer.
        /// This takes one round trip instead of one per value.
        /// </summary>
        public static int GetRtMultiStatus(int iHMIWDfeed, ref tRtStatus oStatus, ref tRtInfo oInfo, ref byte oCpuTemp, ref byte oSysTemp,
                                           ref uint oPLCButtons, ref SwMachineKeyb.eKeybLow oKeybLow, ref SwMachineKeyb.eKeybHigh oKeybHigh,
                                           ref short oYaxley, ref short oSpindleOvr, ref PLCStates.tPLCOpenWindow oPLCOpnWin) {
            s_10104 b = new s_10104();
            b.Init();
            b.WDfeed_Data = iHMIWDfeed;
            // All outputs are copied only after this check. A failed call returns 0 and leaves
            // every ref parameter as the caller passed it, so fresh and stale values are never
            // mixed.
            if (!VELRETORInternal.Interface.TransferStatusData(ref b)) return 0;
            oStatus = b.Status_Data; oInfo = b.Info_Data; oCpuTemp = b.CpuTemp_Data; oSysTemp = b.SysTemp_Data;
            oPLCButtons = b.PLCButtons_Data; oKeybLow = b.KeybLow_Data; oKeybHigh = b.KeybHigh_Data;
            oYaxley = b.Yaxley_Data; oSpindleOvr = b.SpindleOvr_Data; oPLCOpnWin = b.PLCOpnWin_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// Both temperatures are updated together or not at all. False covers a failed transfer as
        /// well as a false server result.
        /// </summary>
        public static bool GetHwTemperature(ref byte cpuTemp, ref byte sysTemp) {
            s_10112 b = new s_10112();
            b.Init();
            if (!VELRETORInternal.Interface.TransferStatusData(ref b)) return false;
            cpuTemp = b.CpuTemp_Data;
            sysTemp = b.SysTemp_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// The handle travels both ways: the caller's value is sent, and the server's value is
        /// written back. oLength is zeroed first because an out parameter must be assigned before
        /// the early return. A failed transfer then gives -1 with ioHandle unchanged.
        /// </summary>
        public static int OpenCloseFile(string iFileName, eNCTFOpenTyp iType, ref uint ioHandle, out int oLength) {
            s_10113 b = new s_10113();
            b.Init();
            b.FileName_Data = iFileName;
            b.Type_Data = iType;
            b.Handle_Data = ioHandle;
            oLength = 0;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return -1;
            ioHandle = b.Handle_Data;
            oLength = b.Length_Data;
            return b.Return_Data;
        }

        /// <summary>Reads the next chunk of an open file at offset iPos into ioStream; returns the bytes read.</summary>
        public static int ReadFile(uint iHandle, ref int ioSize, int iPos, MemoryStream ioStream) {
            s_10114 b = new s_10114();
            b.Init();
            b.Handle_Data = iHandle;
            // The request is capped at one chunk: asking for 5000 bytes sends Size_Data 1200. The
            // size the server writes back then replaces the caller's ioSize.
            b.Size_Data = System.Math.Min(ioSize, FileLen);
            b.Pos_Data = iPos;
            // A ByValArray field must hold exactly SizeConst elements when marshaled, so the
            // buffer is allocated at full FileLen even for a short read.
            b.Data_Data = new byte[FileLen];
            if (!VELRETORInternal.Interface.TransferData(ref b)) return -1;
            ioSize = b.Size_Data;
            // Only a positive result appends to the stream, and never more than FileLen bytes. A
            // result of 800 writes 800 bytes at the stream's current position. A result of 0 or
            // below leaves ioStream unchanged and is passed back as is.
            if (b.Return_Data > 0) ioStream.Write(b.Data_Data, 0, System.Math.Min(b.Return_Data, FileLen));
            return b.Return_Data;
        }

        public static eBBOXCmdSt SetDatHMIB(int iCmd, byte[] iData, bool iCancel) {
            s_10115 b = new s_10115();
            b.Init();
            b.Cmd_Data = iCmd;
            // Allocated at full DatLen so the ByValArray marshals even when iData is null or
            // shorter.
            b.Data_Data = new byte[DatLen];
            // A null iData sends the empty buffer with DataLen_Data left at 0. Data longer than
            // DatLen is refused before any transfer: 1500 bytes returns DataLenErr. 300 bytes are
            // copied to the front of the buffer with DataLen_Data 300, and the rest stays zero.
            if (iData != null) {
                if (iData.Length > DatLen) return eBBOXCmdSt.DataLenErr;
                Array.Copy(iData, b.Data_Data, iData.Length);
                b.DataLen_Data = iData.Length;
            }
            b.Cancel_Data = iCancel;
            // A failed transfer maps to InitError, the same value Init preloads into Return_Data.
            if (!VELRETORInternal.Interface.TransferData(ref b)) return eBBOXCmdSt.InitError;
            return b.Return_Data;
        }

        public static eBBOXCmdSt SetDatHMI(int iCmd, string iFileName, bool iCancel) {
            s_10116 b = new s_10116();
            b.Init();
            b.Cmd_Data = iCmd;
            // The ByValTStr field holds NameLen characters including the terminator, so a longer
            // name is cut to 259 characters when marshaled.
            b.FileName_Data = iFileName;
            b.Cancel_Data = iCancel;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return eBBOXCmdSt.InitError;
            return b.Return_Data;
        }

        public static eBBOXCmdSt GetSt(int iCmd, ref int oRes) {
            byte[] dat = null;
            int len = 0;
            // dat and len are placeholders. The shared routine touches them only for M_GetStDat,
            // so they stay null and 0 here.
            return GetStDat(M_GetSt, iCmd, ref oRes, ref dat, ref len);
        }

        public static eBBOXCmdSt GetStDat(int iCmd, ref int oRes, ref byte[] oDat, ref int oDataLen) {
            return GetStDat(M_GetStDat, iCmd, ref oRes, ref oDat, ref oDataLen);
        }

        /// <summary>
        /// Shared body of GetSt and GetStDat. iMethod picks the server routine and, through Init,
        /// whether the data and length parameters are out or void.
        /// </summary>
        static eBBOXCmdSt GetStDat(UInt32 iMethod, int iCmd, ref int oRes, ref byte[] oDat, ref int oDataLen) {
            s_10117_10118 b = new s_10117_10118();
            b.Init(iMethod);
            b.Cmd_Data = iCmd;
            // Needed at full length for marshaling even when M_GetSt marks the data parameter
            // void.
            b.Data_Data = new byte[DatLen];
            if (!VELRETORInternal.Interface.TransferData(ref b)) return eBBOXCmdSt.InitError;
            // oRes is set for both ids after a successful transfer. On failure every output keeps
            // the caller's value and InitError is returned.
            oRes = b.Res_Data;
            if (iMethod == M_GetStDat) {
                // The server's length is clamped to 0..DatLen before it sizes the array: -3 gives
                // 0 and an empty array, 2000 gives 1024, and 500 gives a copy of the first 500
                // bytes. oDat is always replaced by a new array, never filled in place.
                oDataLen = System.Math.Max(0, System.Math.Min(b.DataLen_Data, DatLen));
                oDat = new byte[oDataLen];
                Array.Copy(b.Data_Data, oDat, oDataLen);
            }
            return b.Return_Data;
        }

        public static int ExtGen(ref string ioNmb, bool iMode, bool iTest) {
            s_10119 b = new s_10119();
            b.Init();
            // Sent through a ByValTStr field of NmbLen characters, so at most 64 characters plus
            // the terminator go out. The reply replaces ioNmb only when the transfer succeeds.
            b.Nmb_Data = ioNmb;
            b.Mode_Data = iMode;
            b.Test_Data = iTest;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return -1;
            ioNmb = b.Nmb_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// Twelve values arrive in one call. They are copied only on success; otherwise -1 is
        /// returned and every ref keeps the caller's value.
        /// </summary>
        public static int GetEDataEx(ref uint oVer, ref uint oSer, ref int oType, ref int oYear, ref int oMillCh, ref int oTurnCh, ref int oRobCh,
                                     ref int oAx, ref int oSp, ref uint oDat, ref long oDate, ref long oOffs) {
            s_10120 b = new s_10120();
            b.Init();
            if (!VELRETORInternal.Interface.TransferData(ref b)) return -1;
            oVer = b.Ver_Data; oSer = b.Ser_Data; oType = b.Type_Data; oYear = b.Year_Data;
            oMillCh = b.MillCh_Data; oTurnCh = b.TurnCh_Data; oRobCh = b.RobCh_Data; oAx = b.Ax_Data; oSp = b.Sp_Data;
            oDat = b.Dat_Data; oDate = b.Date_Data; oOffs = b.Offs_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// iId selects which value the server places in oData. oData is changed only after a
        /// successful transfer, and -1 signals a failed one.
        /// </summary>
        public static int GetEBData(ref ulong oData, int iId) {
            s_10121 b = new s_10121();
            b.Init();
            b.Id_Data = iId;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return -1;
            oData = b.Data_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// Fetches just the serial, type and year that GetEDataEx also returns, with a bool result.
        /// False covers a failed transfer too.
        /// </summary>
        public static bool GetSer(ref uint oSer, ref int oType, ref int oYear) {
            s_10122 b = new s_10122();
            b.Init();
            if (!VELRETORInternal.Interface.TransferData(ref b)) return false;
            oSer = b.Ser_Data; oType = b.Type_Data; oYear = b.Year_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// oName is replaced only on success. Its length is capped at NmbLen-1 characters by the
        /// ByValTStr field.
        /// </summary>
        public static int GetDistributor(ref string oName) {
            s_10123 b = new s_10123();
            b.Init();
            if (!VELRETORInternal.Interface.TransferData(ref b)) return -1;
            oName = b.Name_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// Reads up to TimLen timer values and their CRC bytes for channel iCh. iNumbOfData is sent
        /// as given, and the transfer always carries the full 64-slot buffers.
        /// </summary>
        public static eResultVal getTIMER(eTimerTyp iType, ref ulong[] oData, ref byte[] oCRCData, uint iCh, uint iNumbOfData) {
            s_10124_10125 b = new s_10124_10125();
            b.Init(M_getTIMER, eDataDir.d_out);
            b.Type_Data = iType; b.Ch_Data = iCh; b.NumbOfData_Data = iNumbOfData;
            b.Data_Data = new ulong[TimLen];
            b.CRC_Data = new byte[TimLen];
            // Returns before any allocation, so outputs the caller left null stay null after a
            // failed transfer.
            if (!VELRETORInternal.Interface.TransferData(ref b)) return eResultVal.RES_InternalError;
            // Null outputs are created with min(iNumbOfData, TimLen) elements: iNumbOfData 10
            // gives 10 elements, and 100 gives 64.
            if (oData == null) oData = new ulong[System.Math.Min(iNumbOfData, (uint)TimLen)];
            if (oCRCData == null) oCRCData = new byte[System.Math.Min(iNumbOfData, (uint)TimLen)];
            // Arrays the caller supplies keep their length and receive the front of the buffer. A
            // 20-element array gets the first 20 values; a 100-element array gets 64, and its tail
            // is left unchanged.
            Array.Copy(b.Data_Data, oData, System.Math.Min(oData.Length, TimLen));
            Array.Copy(b.CRC_Data, oCRCData, System.Math.Min(oCRCData.Length, TimLen));
            return b.Return_Data;
        }

        public static eResultVal setTIMER(eTimerTyp iType, ulong[] iData, uint iCh, uint iNumbOfData) {
            s_10124_10125 b = new s_10124_10125();
            b.Init(M_setTIMER, eDataDir.d_in);
            b.Type_Data = iType; b.Ch_Data = iCh; b.NumbOfData_Data = iNumbOfData;
            // Both buffers are allocated at full length for marshaling. The CRC parameter is void
            // for M_setTIMER, so its zeros are only layout.
            b.Data_Data = new ulong[TimLen];
            b.CRC_Data = new byte[TimLen];
            // Copies at most TimLen values from the front of iData, and the remaining slots stay
            // zero. A null iData sends an all-zero buffer with iNumbOfData unchanged.
            if (iData != null) Array.Copy(iData, b.Data_Data, System.Math.Min(iData.Length, TimLen));
            if (!VELRETORInternal.Interface.TransferData(ref b)) return eResultVal.RES_InternalError;
            return b.Return_Data;
        }

        /// <summary>
        /// iLocalTime goes in; the raw value and the broken-down time come back. On a failed
        /// transfer, -1 is returned and both outputs keep the caller's values.
        /// </summary>
        public static int GetSTime(ref ulong oData, ref sDateTime oTime, bool iLocalTime) {
            s_10126_10127 b = new s_10126_10127();
            b.Init(M_GetSTime, eDataDir.d_out);
            b.Local_Data = iLocalTime;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return -1;
            oData = b.Data_Data;
            oTime = b.Time_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// Uses the same struct as GetSTime with the Data and Time parameters marked in. Both the
        /// raw value and the broken-down time are sent together with the local-time flag.
        /// </summary>
        public static int SetSTime(ulong iData, sDateTime iTime, bool iLocalTime) {
            s_10126_10127 b = new s_10126_10127();
            b.Init(M_SetSTime, eDataDir.d_in);
            b.Data_Data = iData;
            b.Time_Data = iTime;
            b.Local_Data = iLocalTime;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return -1;
            return b.Return_Data;
        }

        /// <summary>
        /// Layout of a call with only a return value. The MethodID block comes first, then each
        /// parameter as an sParData head followed by its data, in the order the server reads them.
        /// Sequential layout keeps that order in memory, so reordering or adding fields changes
        /// what the server sees. NumOfParams counts heads including the return, here 1.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10105 {
            public sBuffData MethodID;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init(UInt32 iMethod) {
                MethodID.MethodID = iMethod;
                MethodID.NumOfParams = 1;
                Return_Head = P(eDataDir.d_ret, 4);
                // Preloaded so a reply that leaves this field unwritten reads as -1.
                Return_Data = -1;
            }
        }

        /// <summary>
        /// One Int32 in and one Int32 out, shared by every id that CallInt serves. NumOfParams 2
        /// counts the value head and the return head.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10103 {
            public sBuffData MethodID;
            public sParData Value_Head;
            public Int32 Value_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init(UInt32 iMethod) {
                MethodID.MethodID = iMethod;
                MethodID.NumOfParams = 2;
                Value_Head = P(eDataDir.d_in, 4);
                Return_Head = P(eDataDir.d_ret, 4);
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Both the value and the return are bools marshaled as one byte (U1), matching head
        /// lengths of 1. Default bool marshaling in a struct uses four bytes, which would not match
        /// these heads.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10107 {
            public sBuffData MethodID;
            public sParData Value_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool Value_Data;
            public sParData Return_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool Return_Data;
            public void Init() {
                MethodID.MethodID = M_GetConfigMOPlog;
                MethodID.NumOfParams = 2;
                Value_Head = P(eDataDir.d_out, 1);
                Return_Head = P(eDataDir.d_ret, 1);
                Return_Data = false;
            }
        }

        /// <summary>
        /// The info head length comes from Marshal.SizeOf, so it follows any change to tRtInfo's
        /// layout. The return is a single byte.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10101 {
            public sBuffData MethodID;
            public sParData Info_Head;
            public tRtInfo Info_Data;
            public sParData Return_Head;
            public byte Return_Data;
            public void Init() {
                MethodID.MethodID = M_GetRtInfo;
                MethodID.NumOfParams = 2;
                Info_Head = P(eDataDir.d_out, Marshal.SizeOf(typeof(tRtInfo)));
                Return_Head = P(eDataDir.d_ret, 1);
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Same shape as the info call, with tRtStatus sized by Marshal.SizeOf and a one-byte bool
        /// return.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10102 {
            public sBuffData MethodID;
            public sParData Status_Head;
            public tRtStatus Status_Data;
            public sParData Return_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool Return_Data;
            public void Init() {
                MethodID.MethodID = M_GetRtStatus;
                MethodID.NumOfParams = 2;
                Status_Head = P(eDataDir.d_out, Marshal.SizeOf(typeof(tRtStatus)));
                Return_Head = P(eDataDir.d_ret, 1);
                Return_Data = false;
            }
        }

        /// <summary>
        /// Twelve heads: the watchdog feed in, ten outputs and the return. Each fixed head length
        /// must match its field. For example, the 4 bytes given for eKeybLow and eKeybHigh hold
        /// only while those enums stay four bytes wide.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10104 {
            public sBuffData MethodID;
            public sParData WDfeed_Head;
            public Int32 WDfeed_Data;
            public sParData Status_Head;
            public tRtStatus Status_Data;
            public sParData Info_Head;
            public tRtInfo Info_Data;
            public sParData CpuTemp_Head;
            public byte CpuTemp_Data;
            public sParData SysTemp_Head;
            public byte SysTemp_Data;
            public sParData PLCButtons_Head;
            public UInt32 PLCButtons_Data;
            public sParData KeybLow_Head;
            public SwMachineKeyb.eKeybLow KeybLow_Data;
            public sParData KeybHigh_Head;
            public SwMachineKeyb.eKeybHigh KeybHigh_Data;
            public sParData Yaxley_Head;
            public Int16 Yaxley_Data;
            public sParData SpindleOvr_Head;
            public Int16 SpindleOvr_Data;
            public sParData PLCOpnWin_Head;
            public PLCStates.tPLCOpenWindow PLCOpnWin_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init() {
                MethodID.MethodID = M_GetRtMultiStatus;
                MethodID.NumOfParams = 12;
                WDfeed_Head = P(eDataDir.d_in, 4);
                Status_Head = P(eDataDir.d_out, Marshal.SizeOf(typeof(tRtStatus)));
                Info_Head = P(eDataDir.d_out, Marshal.SizeOf(typeof(tRtInfo)));
                CpuTemp_Head = P(eDataDir.d_out, 1);
                SysTemp_Head = P(eDataDir.d_out, 1);
                PLCButtons_Head = P(eDataDir.d_out, 4);
                KeybLow_Head = P(eDataDir.d_out, 4);
                KeybHigh_Head = P(eDataDir.d_out, 4);
                Yaxley_Head = P(eDataDir.d_out, 2);
                SpindleOvr_Head = P(eDataDir.d_out, 2);
                PLCOpnWin_Head = P(eDataDir.d_out, Marshal.SizeOf(typeof(PLCStates.tPLCOpenWindow)));
                Return_Head = P(eDataDir.d_ret, 4);
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Three heads: two one-byte temperatures out and a one-byte bool return.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10112 {
            public sBuffData MethodID;
            public sParData CpuTemp_Head;
            public byte CpuTemp_Data;
            public sParData SysTemp_Head;
            public byte SysTemp_Data;
            public sParData Return_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool Return_Data;
            public void Init() {
                MethodID.MethodID = M_GetHwTemperature;
                MethodID.NumOfParams = 3;
                CpuTemp_Head = P(eDataDir.d_out, 1);
                SysTemp_Head = P(eDataDir.d_out, 1);
                Return_Head = P(eDataDir.d_ret, 1);
                Return_Data = false;
            }
        }

        /// <summary>
        /// The name head is NameLen*2 bytes because CharSet.Unicode marshals each ByValTStr
        /// character as two bytes: 260 characters take 520 bytes. The open type is declared as one
        /// byte, and the handle is both sent and returned.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10113 {
            public sBuffData MethodID;
            public sParData FileName_Head;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NameLen)]
            public string FileName_Data;
            public sParData Type_Head;
            public eNCTFOpenTyp Type_Data;
            public sParData Handle_Head;
            public UInt32 Handle_Data;
            public sParData Length_Head;
            public Int32 Length_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init() {
                MethodID.MethodID = M_OpenCloseFile;
                MethodID.NumOfParams = 5;
                FileName_Head = P(eDataDir.d_in, NameLen * 2);
                Type_Head = P(eDataDir.d_in, 1);
                Handle_Head = P(eDataDir.d_inout, 4);
                Length_Head = P(eDataDir.d_out, 4);
                Return_Head = P(eDataDir.d_ret, 4);
                Return_Data = -1;
            }
        }

        /// <summary>
        /// Size travels both ways, while the chunk buffer is out only and always FileLen bytes
        /// long.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10114 {
            public sBuffData MethodID;
            public sParData Handle_Head;
            public UInt32 Handle_Data;
            public sParData Size_Head;
            public Int32 Size_Data;
            public sParData Pos_Head;
            public Int32 Pos_Data;
            public sParData Data_Head;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = FileLen)]
            public byte[] Data_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init() {
                MethodID.MethodID = M_ReadFile;
                MethodID.NumOfParams = 5;
                Handle_Head = P(eDataDir.d_in, 4);
                Size_Head = P(eDataDir.d_inout, 4);
                Pos_Head = P(eDataDir.d_in, 4);
                Data_Head = P(eDataDir.d_out, FileLen);
                Return_Head = P(eDataDir.d_ret, 4);
                Return_Data = -1;
            }
        }

        /// <summary>
        /// Every parameter is an input. DataLen tells how much of the DatLen-byte buffer is
        /// meaningful; the rest is zero padding.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10115 {
            public sBuffData MethodID;
            public sParData Cmd_Head;
            public Int32 Cmd_Data;
            public sParData DataLen_Head;
            public Int32 DataLen_Data;
            public sParData Data_Head;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = DatLen)]
            public byte[] Data_Data;
            public sParData Cancel_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool Cancel_Data;
            public sParData Return_Head;
            public eBBOXCmdSt Return_Data;
            public void Init() {
                MethodID.MethodID = M_SetDatHMIB;
                MethodID.NumOfParams = 5;
                Cmd_Head = P(eDataDir.d_in, 4);
                DataLen_Head = P(eDataDir.d_in, 4);
                Data_Head = P(eDataDir.d_in, DatLen);
                Cancel_Head = P(eDataDir.d_in, 1);
                Return_Head = P(eDataDir.d_ret, 4);
                Return_Data = eBBOXCmdSt.InitError;
            }
        }

        /// <summary>
        /// Four heads: command, file name as NameLen*2 bytes, a one-byte cancel flag and the
        /// return.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10116 {
            public sBuffData MethodID;
            public sParData Cmd_Head;
            public Int32 Cmd_Data;
            public sParData FileName_Head;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NameLen)]
            public string FileName_Data;
            public sParData Cancel_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool Cancel_Data;
            public sParData Return_Head;
            public eBBOXCmdSt Return_Data;
            public void Init() {
                MethodID.MethodID = M_SetDatHMI;
                MethodID.NumOfParams = 4;
                Cmd_Head = P(eDataDir.d_in, 4);
                FileName_Head = P(eDataDir.d_in, NameLen * 2);
                Cancel_Head = P(eDataDir.d_in, 1);
                Return_Head = P(eDataDir.d_ret, 4);
                Return_Data = eBBOXCmdSt.InitError;
            }
        }

        /// <summary>
        /// Serves both M_GetSt and M_GetStDat. For M_GetSt, the data and length heads are marked
        /// d_void but their fields stay, so the memory layout is identical for both ids.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10117_10118 {
            public sBuffData MethodID;
            public sParData Cmd_Head;
            public Int32 Cmd_Data;
            public sParData Res_Head;
            public Int32 Res_Data;
            public sParData Data_Head;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = DatLen)]
            public byte[] Data_Data;
            public sParData DataLen_Head;
            public Int32 DataLen_Data;
            public sParData Return_Head;
            public eBBOXCmdSt Return_Data;
            public void Init(UInt32 iMethod) {
                MethodID.MethodID = iMethod;
                MethodID.NumOfParams = 5;
                Cmd_Head = P(eDataDir.d_in, 4);
                Res_Head = P(eDataDir.d_out, 4);
                Data_Head = P(iMethod == M_GetStDat ? eDataDir.d_out : eDataDir.d_void, DatLen);
                DataLen_Head = P(iMethod == M_GetStDat ? eDataDir.d_out : eDataDir.d_void, 4);
                Return_Head = P(eDataDir.d_ret, 4);
                Return_Data = eBBOXCmdSt.InitError;
            }
        }

        /// <summary>
        /// The number string takes NmbLen*2 = 130 bytes in both directions; the mode and test flags
        /// take one byte each.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10119 {
            public sBuffData MethodID;
            public sParData Nmb_Head;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NmbLen)]
            public string Nmb_Data;
            public sParData Mode_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool Mode_Data;
            public sParData Test_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool Test_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init() {
                MethodID.MethodID = M_ExtGen;
                MethodID.NumOfParams = 4;
                Nmb_Head = P(eDataDir.d_inout, NmbLen * 2);
                Mode_Head = P(eDataDir.d_in, 1);
                Test_Head = P(eDataDir.d_in, 1);
                Return_Head = P(eDataDir.d_ret, 4);
                Return_Data = -1;
            }
        }

        /// <summary>
        /// Thirteen heads, all outputs except the return. Date and Offs are Int64 with 8-byte
        /// heads; the rest are 4 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10120 {
            public sBuffData MethodID;
            public sParData Ver_Head;
            public UInt32 Ver_Data;
            public sParData Ser_Head;
            public UInt32 Ser_Data;
            public sParData Type_Head;
            public Int32 Type_Data;
            public sParData Year_Head;
            public Int32 Year_Data;
            public sParData MillCh_Head;
            public Int32 MillCh_Data;
            public sParData TurnCh_Head;
            public Int32 TurnCh_Data;
            public sParData RobCh_Head;
            public Int32 RobCh_Data;
            public sParData Ax_Head;
            public Int32 Ax_Data;
            public sParData Sp_Head;
            public Int32 Sp_Data;
            public sParData Dat_Head;
            public UInt32 Dat_Data;
            public sParData Date_Head;
            public Int64 Date_Data;
            public sParData Offs_Head;
            public Int64 Offs_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init() {
                MethodID.MethodID = M_GetEDataEx;
                MethodID.NumOfParams = 13;
                Ver_Head = P(eDataDir.d_out, 4);
                Ser_Head = P(eDataDir.d_out, 4);
                Type_Head = P(eDataDir.d_out, 4);
                Year_Head = P(eDataDir.d_out, 4);
                MillCh_Head = P(eDataDir.d_out, 4);
                TurnCh_Head = P(eDataDir.d_out, 4);
                RobCh_Head = P(eDataDir.d_out, 4);
                Ax_Head = P(eDataDir.d_out, 4);
                Sp_Head = P(eDataDir.d_out, 4);
                Dat_Head = P(eDataDir.d_out, 4);
                Date_Head = P(eDataDir.d_out, 8);
                Offs_Head = P(eDataDir.d_out, 8);
                Return_Head = P(eDataDir.d_ret, 4);
                Return_Data = -1;
            }
        }

        /// <summary>
        /// The 8-byte output precedes the Id input. The server reads parameters in this order, so
        /// it must not be swapped.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10121 {
            public sBuffData MethodID;
            public sParData Data_Head;
            public UInt64 Data_Data;
            public sParData Id_Head;
            public Int32 Id_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init() {
                MethodID.MethodID = M_GetEBData;
                MethodID.NumOfParams = 3;
                Data_Head = P(eDataDir.d_out, 8);
                Id_Head = P(eDataDir.d_in, 4);
                Return_Head = P(eDataDir.d_ret, 4);
                Return_Data = -1;
            }
        }

        /// <summary>
        /// Three 4-byte outputs and a one-byte bool return, matching NumOfParams 4.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10122 {
            public sBuffData MethodID;
            public sParData Ser_Head;
            public UInt32 Ser_Data;
            public sParData Type_Head;
            public Int32 Type_Data;
            public sParData Year_Head;
            public Int32 Year_Data;
            public sParData Return_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool Return_Data;
            public void Init() {
                MethodID.MethodID = M_GetSer;
                MethodID.NumOfParams = 4;
                Ser_Head = P(eDataDir.d_out, 4);
                Type_Head = P(eDataDir.d_out, 4);
                Year_Head = P(eDataDir.d_out, 4);
                Return_Head = P(eDataDir.d_ret, 1);
                Return_Data = false;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10123 {
            public sBuffData MethodID;
            public sParData Name_Head;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NmbLen)]
            public string Name_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init() {
                MethodID.MethodID = M_GetDistributor;
                MethodID.NumOfParams = 2;
                Name_Head = P(eDataDir.d_out, NmbLen * 2);
                // Set to empty so the ByValTStr field marshals a defined empty string instead of a
                // null one.
                Name_Data = "";
                Return_Head = P(eDataDir.d_ret, 4);
                Return_Data = -1;
            }
        }

        /// <summary>
        /// Serves both timer ids. The data head is TimLen*8 = 512 bytes in the direction Init
        /// receives. The CRC head is out only for M_getTIMER and void for M_setTIMER, while the
        /// type travels as one byte.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10124_10125 {
            public sBuffData MethodID;
            public sParData Type_Head;
            public eTimerTyp Type_Data;
            public sParData Data_Head;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = TimLen)]
            public UInt64[] Data_Data;
            public sParData CRC_Head;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = TimLen)]
            public byte[] CRC_Data;
            public sParData Ch_Head;
            public UInt32 Ch_Data;
            public sParData NumbOfData_Head;
            public UInt32 NumbOfData_Data;
            public sParData Return_Head;
            public eResultVal Return_Data;
            public void Init(UInt32 iMethod, eDataDir iDir) {
                MethodID.MethodID = iMethod;
                MethodID.NumOfParams = 6;
                Type_Head = P(eDataDir.d_in, 1);
                Data_Head = P(iDir, TimLen * 8);
                CRC_Head = P(iMethod == M_getTIMER ? eDataDir.d_out : eDataDir.d_void, TimLen);
                Ch_Head = P(eDataDir.d_in, 4);
                NumbOfData_Head = P(eDataDir.d_in, 4);
                Return_Head = P(eDataDir.d_ret, 4);
                Return_Data = eResultVal.RES_InitVal;
            }
        }

        /// <summary>
        /// Data and Time follow the direction passed to Init (out for reading, in for setting),
        /// while the local-time flag always goes in. The Time head length tracks sDateTime through
        /// Marshal.SizeOf.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10126_10127 {
            public sBuffData MethodID;
            public sParData Data_Head;
            public UInt64 Data_Data;
            public sParData Time_Head;
            public sDateTime Time_Data;
            public sParData Local_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool Local_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init(UInt32 iMethod, eDataDir iDir) {
                MethodID.MethodID = iMethod;
                MethodID.NumOfParams = 4;
                Data_Head = P(iDir, 8);
                Time_Head = P(iDir, Marshal.SizeOf(typeof(sDateTime)));
                Local_Head = P(eDataDir.d_in, 1);
                Return_Head = P(eDataDir.d_ret, 4);
                Return_Data = -1;
            }
        }
    }
}
