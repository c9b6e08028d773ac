// Method ids 10201..10220 are not known from the kernel: they are free ids in the numbering of the
// common area (103xx machine keyboard, 104xx messages; 101xx state, 102xx system start).
using System;
using System.Runtime.InteropServices;
using static AlnoTo.InterfaceConfig;

namespace AlnoTo.Direct.Common {
    /// <summary>
    /// This class execute the call to server for serialize functions of the system start
    /// </summary>
    internal static class SystemStartSerialize {
        /// <summary>
        /// Method ids written into the MethodID header of each request. Each public method below
        /// builds one request struct carrying one of these ids and hands it to TransferData. Ids
        /// that share a struct (10204/10215, 10213/10214, and 10217/10219/10220) differ only in the
        /// id and in the direction passed to Init.
        /// </summary>
        const UInt32 M_HardwareReset = 10201, M_GetRtConfig = 10202, M_GetConfigRtParam = 10203, M_GetDirName = 10204,
                     M_SetShutdown = 10205, M_GetRtLoader_Status = 10206, M_GetModuleLoadState = 10207,
                     M_PingPongOn = 10208, M_PingPongOff = 10209, M_StartRt = 10210, M_StopRt = 10211,
                     M_LoadConfig = 10212, M_GetServerIsRun = 10213, M_SetServerIsRun = 10214, M_SetDirName = 10215,
                     M_SetSystemMacros = 10216, M_SetDefaultProgPath = 10217, M_GetRtVersion = 10218,
                     M_GetDefaultProgPath = 10219, M_GetConfigPath = 10220;
        /// <summary>
        /// Characters in each inline path field. With CharSet.Unicode a ByValTStr character takes
        /// two bytes, so the matching header lengths are PathLen * 2 = 512 bytes. The marshaller
        /// ends the field with a terminator, so at most 255 characters pass and longer strings are
        /// truncated.
        /// </summary>
        const int PathLen = 256;

        /// <summary>
        /// Builds one parameter header from the direction the data travels and its size in bytes.
        /// Every request struct places such a header right before its data field. Its NumOfParams
        /// equals the number of these headers, the return header included.
        /// </summary>
        static sParData P(eDataDir iDir, int iLength) {
            sParData p = new sParData();
            p.Dir = iDir;
            p.Length = iLength;
            return p;
        }

        /// <summary>
        /// Sends a request whose only parameter is the 4-byte return value. A failed transfer gives
        /// -1, the same value Init leaves in Return_Data.
        /// </summary>
        static int Call(UInt32 iMethod) {
            s_10201 b = new s_10201();
            b.Init(iMethod);
            if (!VELRETORInternal.Interface.TransferData(ref b)) return -1;
            return b.Return_Data;
        }
        /// <summary>
        /// These five wrappers discard the return value; only LoadConfig passes it on, and it gives
        /// -1 when the transfer fails.
        /// </summary>
        public static void HardwareReset() { Call(M_HardwareReset); }
        public static void PingPongOn() { Call(M_PingPongOn); }
        public static void PingPongOff() { Call(M_PingPongOff); }
        public static void StartRt() { Call(M_StartRt); }
        public static void StopRt() { Call(M_StopRt); }
        public static int LoadConfig() { return Call(M_LoadConfig); }

        /// <summary>
        /// Works like Call but with one 4-byte input placed before the return value. The three
        /// wrappers below pass an index, a shutdown code, or a module id cast to int.
        /// </summary>
        static int CallInt(UInt32 iMethod, int iValue) {
            s_10203 b = new s_10203();
            b.Init(iMethod);
            b.Value_Data = iValue;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return -1;
            return b.Return_Data;
        }
        public static int GetConfigRtParam(int index) { return CallInt(M_GetConfigRtParam, index); }
        public static int SetShutdown(int iCode) { return CallInt(M_SetShutdown, iCode); }
        public static int GetModuleLoadState(SystemStart.eRTModule iModuleID) { return CallInt(M_GetModuleLoadState, (int)iModuleID); }

        /// <summary>
        /// The configuration struct travels as one out parameter, sized by Marshal.SizeOf. On a
        /// failed transfer oConfig keeps what the caller passed and -1 is returned.
        /// Config.LoadConfigFromRt counts only a return of 0 as success.
        /// </summary>
        public static int GetRtConfig(ref SystemStart.tRtConfig oConfig) {
            s_10202 b = new s_10202();
            b.Init();
            if (!VELRETORInternal.Interface.TransferData(ref b)) return -1;
            oConfig = b.Config_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// Both paths come back in one request, because Init marks the two string fields d_out. If
        /// the transfer fails, the ref arguments keep their values and false is returned. Otherwise
        /// the result is the one-byte boolean from the reply.
        /// </summary>
        public static bool GetDirName(ref string oServerPath, ref string oClientPath) {
            s_10204_10215 b = new s_10204_10215();
            b.Init(M_GetDirName, eDataDir.d_out);
            if (!VELRETORInternal.Interface.TransferData(ref b)) return false;
            oServerPath = b.Server_Data;
            oClientPath = b.Client_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// Mirror of GetDirName with the string fields marked d_in; nothing is read back apart from
        /// the boolean result.
        /// </summary>
        public static bool SetDirName(string iServerPath, string iClientPath) {
            s_10204_10215 b = new s_10204_10215();
            b.Init(M_SetDirName, eDataDir.d_in);
            b.Server_Data = iServerPath;
            b.Client_Data = iClientPath;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return false;
            return b.Return_Data;
        }

        /// <summary>
        /// All five values are out parameters of the same request, so they come from one call. On a
        /// failed transfer none of the ref arguments changes and the result is -1.
        /// </summary>
        public static int GetRtLoader_Status(ref SystemStart.eRTModule ActModuleID, ref int ActStepMain, ref int ActStepSub, ref int MaxStepsMain, ref int MaxStepsSub) {
            s_10206 b = new s_10206();
            b.Init();
            if (!VELRETORInternal.Interface.TransferData(ref b)) return -1;
            ActModuleID = b.Module_Data; ActStepMain = b.StepMain_Data; ActStepSub = b.StepSub_Data;
            MaxStepsMain = b.MaxMain_Data; MaxStepsSub = b.MaxSub_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// Value_Data is marked d_out here and d_in in SetServerIsRun, and both sides use 1-byte
        /// booleans (UnmanagedType.U1). A failed transfer returns false and leaves oValue
        /// unchanged, so check the result before using oValue.
        /// </summary>
        public static bool GetServerIsRun(ref bool oValue) {
            s_10213_10214 b = new s_10213_10214();
            b.Init(M_GetServerIsRun, eDataDir.d_out);
            if (!VELRETORInternal.Interface.TransferData(ref b)) return false;
            oValue = b.Value_Data;
            return b.Return_Data;
        }

        public static bool SetServerIsRun(bool iNewVal) {
            s_10213_10214 b = new s_10213_10214();
            b.Init(M_SetServerIsRun, eDataDir.d_in);
            b.Value_Data = iNewVal;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return false;
            return b.Return_Data;
        }

        /// <summary>
        /// ch goes as a 4-byte int and path as a 512-byte Unicode field. The one-byte result is
        /// returned as is, or 0 on a failed transfer.
        /// </summary>
        public static byte SetSystemMacros(int ch, string path) {
            s_10216 b = new s_10216();
            b.Init();
            b.ch_Data = ch;
            b.Path_Data = path;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return 0;
            return b.Return_Data;
        }

        /// <summary>
        /// s_10217_10220 carries a 4-byte return, so the cast keeps only its low byte. Under
        /// default unchecked arithmetic a result of -1 becomes 255 and 256 becomes 0. A failed
        /// transfer gives 0.
        /// </summary>
        public static byte SetDefaultProgPath(string path) {
            s_10217_10220 b = new s_10217_10220();
            b.Init(M_SetDefaultProgPath, eDataDir.d_in);
            b.Path_Data = path;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return 0;
            return (byte)b.Return_Data;
        }

        public static int GetDefaultProgPath(ref string oPath) { return GetPath(M_GetDefaultProgPath, ref oPath); }
        public static int GetConfigPath(ref string oPath) { return GetPath(M_GetConfigPath, ref oPath); }

        /// <summary>
        /// Shared by the two path getters: the path field is marked d_out and starts as "". On
        /// failure oPath keeps its value and -1 is returned.
        /// </summary>
        static int GetPath(UInt32 iMethod, ref string oPath) {
            s_10217_10220 b = new s_10217_10220();
            b.Init(iMethod, eDataDir.d_out);
            if (!VELRETORInternal.Interface.TransferData(ref b)) return -1;
            oPath = b.Path_Data;
            return b.Return_Data;
        }

        public static int GetRtVersion(out System.Version oVersion, out System.DateTime oBuildDate) {
            s_10218 b = new s_10218();
            b.Init();
            oVersion = new System.Version(0, 0, 0, 0);
            oBuildDate = System.DateTime.MinValue;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return -1;
            oVersion = new System.Version(b.Major_Data, b.Minor_Data, b.Build_Data, b.Revision_Data);
            oBuildDate = new System.DateTime(b.BuildDate_Data);
            return b.Return_Data;
        }

        /// <summary>
        /// Request with no input: the method id header, then the return header and its 4-byte
        /// value. Sequential layout keeps the declared order when marshalled, so each header stays
        /// directly before its data.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10201 {
            public sBuffData MethodID;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init(UInt32 iMethod) {
                MethodID.MethodID = iMethod;
                MethodID.NumOfParams = 1;
                Return_Head = P(eDataDir.d_ret, 4);
                Return_Data = -1;
            }
        }

        /// <summary>
        /// One 4-byte input ahead of the return. Init leaves Value_Data at 0, and CallInt fills it
        /// after Init.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10203 {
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
                Return_Data = -1;
            }
        }

        /// <summary>
        /// Config_Data sits between its header and the return. Its header length is computed from
        /// the marshalled size of tRtConfig, so the two stay equal if that struct changes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10202 {
            public sBuffData MethodID;
            public sParData Config_Head;
            public SystemStart.tRtConfig Config_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init() {
                MethodID.MethodID = M_GetRtConfig;
                MethodID.NumOfParams = 2;
                Config_Head = P(eDataDir.d_out, Marshal.SizeOf(typeof(SystemStart.tRtConfig)));
                Return_Head = P(eDataDir.d_ret, 4);
                Return_Data = -1;
            }
        }

        /// <summary>
        /// Server path and client path, each a 256-character inline Unicode field of 512 bytes,
        /// followed by a one-byte boolean result. The same layout serves the get request (d_out)
        /// and the set request (d_in).
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10204_10215 {
            public sBuffData MethodID;
            public sParData Server_Head;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = PathLen)]
            public string Server_Data;
            public sParData Client_Head;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = PathLen)]
            public string Client_Data;
            public sParData Return_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool Return_Data;
            public void Init(UInt32 iMethod, eDataDir iDir) {
                MethodID.MethodID = iMethod;
                MethodID.NumOfParams = 3;
                Server_Head = P(iDir, PathLen * 2);
                Client_Head = P(iDir, PathLen * 2);
                // Both strings start empty so a get request has defined fields; SetDirName
                // overwrites them after Init.
                Server_Data = Client_Data = "";
                Return_Head = P(eDataDir.d_ret, 1);
                Return_Data = false;
            }
        }

        /// <summary>
        /// Five 4-byte out values followed by the 4-byte return; NumOfParams 6 counts all six
        /// headers.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10206 {
            public sBuffData MethodID;
            public sParData Module_Head;
            public SystemStart.eRTModule Module_Data;
            public sParData StepMain_Head;
            public Int32 StepMain_Data;
            public sParData StepSub_Head;
            public Int32 StepSub_Data;
            public sParData MaxMain_Head;
            public Int32 MaxMain_Data;
            public sParData MaxSub_Head;
            public Int32 MaxSub_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init() {
                MethodID.MethodID = M_GetRtLoader_Status;
                MethodID.NumOfParams = 6;
                Module_Head = P(eDataDir.d_out, 4);
                StepMain_Head = P(eDataDir.d_out, 4);
                StepSub_Head = P(eDataDir.d_out, 4);
                MaxMain_Head = P(eDataDir.d_out, 4);
                MaxSub_Head = P(eDataDir.d_out, 4);
                Return_Head = P(eDataDir.d_ret, 4);
                Return_Data = -1;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10213_10214 {
            public sBuffData MethodID;
            public sParData Value_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool Value_Data;
            public sParData Return_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool Return_Data;
            /// <summary>
            /// Only the direction of Value_Head varies. Value_Data is not reset here; it stays
            /// false from new until SetServerIsRun writes it.
            /// </summary>
            public void Init(UInt32 iMethod, eDataDir iDir) {
                MethodID.MethodID = iMethod;
                MethodID.NumOfParams = 2;
                Value_Head = P(iDir, 1);
                Return_Head = P(eDataDir.d_ret, 1);
                Return_Data = false;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10216 {
            public sBuffData MethodID;
            public sParData ch_Head;
            public Int32 ch_Data;
            public sParData Path_Head;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = PathLen)]
            public string Path_Data;
            public sParData Return_Head;
            public Byte Return_Data;
            /// <summary>
            /// Path_Data is left unset here; SetSystemMacros assigns it before the transfer. The
            /// return is a single byte, so Return_Head has length 1.
            /// </summary>
            public void Init() {
                MethodID.MethodID = M_SetSystemMacros;
                MethodID.NumOfParams = 3;
                ch_Head = P(eDataDir.d_in, 4);
                Path_Head = P(eDataDir.d_in, PathLen * 2);
                Return_Head = P(eDataDir.d_ret, 1);
                Return_Data = 0;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10217_10220 {
            public sBuffData MethodID;
            public sParData Path_Head;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = PathLen)]
            public string Path_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            /// <summary>
            /// iDir is d_in for SetDefaultProgPath and d_out for GetDefaultProgPath and
            /// GetConfigPath. The return stays a 4-byte int either way.
            /// </summary>
            public void Init(UInt32 iMethod, eDataDir iDir) {
                MethodID.MethodID = iMethod;
                MethodID.NumOfParams = 2;
                Path_Head = P(iDir, PathLen * 2);
                Path_Data = "";
                Return_Head = P(eDataDir.d_ret, 4);
                Return_Data = -1;
            }
        }

        /// <summary>
        /// Four 4-byte version parts, an 8-byte build date and the return. BuildDate_Head uses
        /// length 8 to match the Int64 field.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10218 {
            public sBuffData MethodID;
            public sParData Major_Head;
            public Int32 Major_Data;
            public sParData Minor_Head;
            public Int32 Minor_Data;
            public sParData Build_Head;
            public Int32 Build_Data;
            public sParData Revision_Head;
            public Int32 Revision_Data;
            public sParData BuildDate_Head;
            public Int64 BuildDate_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init() {
                MethodID.MethodID = M_GetRtVersion;
                MethodID.NumOfParams = 6;
                Major_Head = P(eDataDir.d_out, 4);
                Minor_Head = P(eDataDir.d_out, 4);
                Build_Head = P(eDataDir.d_out, 4);
                Revision_Head = P(eDataDir.d_out, 4);
                BuildDate_Head = P(eDataDir.d_out, 8);
                Return_Head = P(eDataDir.d_ret, 4);
                Return_Data = -1;
            }
        }
    }
}
