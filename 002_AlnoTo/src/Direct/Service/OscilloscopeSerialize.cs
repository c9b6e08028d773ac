// Method ids 90101..90142 are not known from the kernel: they are free ids in the numbering of the
// service area (902xx logic analyzer, 905xx servo guide, 906xx energy meter, 907xx NVRAM; 901xx is unused there).
using System;
using System.Runtime.InteropServices;
using static AlnoTo.InterfaceConfig;

namespace AlnoTo.Direct.Service {
    /// <summary>
    /// This class execute the call to server for serialize functions of the oscilloscope
    /// </summary>
    internal static class OscilloscopeSerialize {
        /// <summary>
        /// Each public method passes one of these ids to a buffer's Init. Calls with the same
        /// parameter shape share one struct through a helper. Call uses s_90101, CallInt uses
        /// s_90120, CallDouble uses s_90109, CallChDouble uses s_90107 and CallChIdxDouble uses
        /// s_90103. The remaining ids each have a struct of their own.
        /// </summary>
        const UInt32 M_GetNumberOfData = 90101, M_GetInitNumberOfData = 90102, M_GetData = 90103, M_GetMultiData = 90104,
                     M_SetData = 90105, M_SetMultiData = 90106, M_GetMax = 90107, M_GetMinMax = 90108,
                     M_GetSamplingRate = 90109, M_SetSamplingRate = 90110, M_GetBaseSamplingRate = 90111,
                     M_GetSecPerDivX = 90112, M_SetSecPerDivX = 90113, M_GetCounter = 90114, M_GetCountCikl = 90115,
                     M_GetPixelPerDiv = 90116, M_SetSource = 90117, M_Start = 90118, M_Stop = 90119, M_SetTrig = 90120,
                     M_GetTrig = 90121, M_SetTriggerLevel = 90122, M_GetNumberOfChannels = 90123, M_Init = 90124,
                     M_ResetParameters = 90125, M_SetCtrlWidth = 90126, M_SetTriggerValueUp = 90127,
                     M_GetTriggerManual = 90128, M_SetTriggerManual = 90129, M_GetTrigPosition = 90130, M_GetReady = 90131,
                     M_GetTrigged = 90132, M_GetScopeId = 90133, M_GetNumberOfScopeSymb = 90134,
                     M_GetSymbNameRtScope = 90135, M_GetScopeValRtPlc = 90136, M_GetEndPos = 90137, M_GetChUsed = 90138,
                     M_GetTrigAndPos = 90139, M_GetDAvg = 90140, M_GetScopeSymb = 90141, M_SetMeasuredValue = 90142;
        /// <summary>Samples one multi-data call carries; symbol name length in characters.</summary>
        const int ScopeLen = 1024, SymbLen = 64;

        /// <summary>
        /// Builds the header in front of each data field: its direction and its size in bytes,
        /// which must equal the marshaled size of the field that follows.
        /// </summary>
        static sParData P(eDataDir iDir, int iLength) {
            sParData p = new sParData();
            p.Dir = iDir;
            p.Length = iLength;
            return p;
        }

        // --- no parameters -----------------------------------------------------------------
        static Int32 Call(UInt32 iMethod) {
            // Sends only the method id and reads back the Int32 result. It is shared by every
            // parameterless call below. A failed TransferServiceData gives -1.
            s_90101 b = new s_90101();
            b.Init(iMethod);
            if (!VELRETORInternal.Interface.TransferServiceData(ref b)) return -1;
            return b.Return_Data;
        }
        /// <summary>
        /// Wrappers that return an int pass the code through unchanged, so -1 can mean either a
        /// failed transfer or a kernel result of -1.
        /// </summary>
        public static Int32 GetNumberOfData() { return Call(M_GetNumberOfData); }
        public static Int32 GetInitNumberOfData() { return Call(M_GetInitNumberOfData); }
        public static int GetCounter() { return Call(M_GetCounter); }
        public static int GetCountCikl() { return Call(M_GetCountCikl); }
        /// <summary>
        /// Start, Stop, Init and ResetParameters discard the result entirely.
        /// </summary>
        public static void Start() { Call(M_Start); }
        public static void Stop() { Call(M_Stop); }
        public static Int32 GetTrig() { return Call(M_GetTrig); }
        public static int GetNumberOfChannels() { return Call(M_GetNumberOfChannels); }
        public static void Init() { Call(M_Init); }
        public static void ResetParameters() { Call(M_ResetParameters); }
        /// <summary>
        /// The bool getters test for &gt; 0. A failed transfer (-1) and a kernel result of 0
        /// therefore both read as false.
        /// </summary>
        public static bool GetTriggerManual() { return Call(M_GetTriggerManual) > 0; }
        public static Int32 GetTrigPosition() { return Call(M_GetTrigPosition); }
        public static bool GetReady() { return Call(M_GetReady) > 0; }
        public static bool GetTrigged() { return Call(M_GetTrigged) > 0; }
        public static int GetNumberOfScopeSymb() { return Call(M_GetNumberOfScopeSymb); }
        public static int GetEndPos() { return Call(M_GetEndPos); }

        // --- one int -------------------------------------------------------------------------
        static Int32 CallInt(UInt32 iMethod, Int32 iValue) {
            // Sends one Int32 as d_in alongside the method id, for example the channel for SetTrig
            // or GetChUsed.
            s_90120 b = new s_90120();
            b.Init(iMethod);
            b.Value_Data = iValue;
            if (!VELRETORInternal.Interface.TransferServiceData(ref b)) return -1;
            return b.Return_Data;
        }
        public static void SetTrig(Int32 ch) { CallInt(M_SetTrig, ch); }
        public static void SetCtrlWidth(int value) { CallInt(M_SetCtrlWidth, value); }
        /// <summary>
        /// Bools are sent as 1 or 0 in the Int32 slot.
        /// </summary>
        public static void SetTriggerValueUp(bool value) { CallInt(M_SetTriggerValueUp, value ? 1 : 0); }
        public static void SetTriggerManual(bool value) { CallInt(M_SetTriggerManual, value ? 1 : 0); }
        public static bool GetChUsed(int ch) { return CallInt(M_GetChUsed, ch) > 0; }

        // --- one double ----------------------------------------------------------------------
        static Int32 CallDouble(UInt32 iMethod, eDataDir iDir, ref double ioValue) {
            // ioValue is copied into the buffer before the transfer and back after it. The
            // direction passed to Init decides which of the two copies carries meaning. On
            // failure, ioValue is left unchanged and -1 is returned.
            s_90109 b = new s_90109();
            b.Init(iMethod, iDir);
            b.Value_Data = ioValue;
            if (!VELRETORInternal.Interface.TransferServiceData(ref b)) return -1;
            ioValue = b.Value_Data;
            return b.Return_Data;
        }
        /// <summary>
        /// ret = 0 is needed because an out parameter must be assigned before it is passed by ref.
        /// It also means a failed read yields 0.
        /// </summary>
        public static void GetSamplingRate(out double ret) { ret = 0; CallDouble(M_GetSamplingRate, eDataDir.d_out, ref ret); }
        /// <summary>
        /// Setters pass their own parameter by ref, so CallDouble's copy-back never reaches the
        /// caller. Of these setters, only SetSamplingRate reports success, as a result &gt; 0.
        /// </summary>
        public static bool SetSamplingRate(double value) { return CallDouble(M_SetSamplingRate, eDataDir.d_in, ref value) > 0; }
        public static void GetBaseSamplingRate(out double ret) { ret = 0; CallDouble(M_GetBaseSamplingRate, eDataDir.d_out, ref ret); }
        public static void GetSecPerDivX(out double ret) { ret = 0; CallDouble(M_GetSecPerDivX, eDataDir.d_out, ref ret); }
        public static void SetSecPerDivX(double value) { CallDouble(M_SetSecPerDivX, eDataDir.d_in, ref value); }
        public static void GetPixelPerDiv(out double ret) { ret = 0; CallDouble(M_GetPixelPerDiv, eDataDir.d_out, ref ret); }
        public static void SetTriggerLevel(double level) { CallDouble(M_SetTriggerLevel, eDataDir.d_in, ref level); }

        // --- channel and a double ------------------------------------------------------------
        static Int32 CallChDouble(UInt32 iMethod, Int32 ch, ref double oValue) {
            // Value is d_out only; nothing is sent for it. oValue is written only after a
            // successful transfer. For example, if GetMax(2, ref x) fails, it returns -1 and x
            // keeps its previous value.
            s_90107 b = new s_90107();
            b.Init(iMethod);
            b.ch_Data = ch;
            if (!VELRETORInternal.Interface.TransferServiceData(ref b)) return -1;
            oValue = b.Value_Data;
            return b.Return_Data;
        }
        public static Int32 GetMax(Int32 ch, ref double ret) { return CallChDouble(M_GetMax, ch, ref ret); }
        /// <summary>
        /// The result code is discarded, so a failure shows only as value left unchanged.
        /// </summary>
        public static void GetDAvg(int ch, ref double value) { CallChDouble(M_GetDAvg, ch, ref value); }

        // --- channel, index and a double -----------------------------------------------------
        static Int32 CallChIdxDouble(UInt32 iMethod, eDataDir iDir, Int32 ch, Int32 index, ref double ioValue) {
            // The caller picks the direction of Value: d_out to read a sample at (ch, index), d_in
            // to write one. ch and index always go in.
            s_90103 b = new s_90103();
            b.Init(iMethod, iDir);
            b.ch_Data = ch;
            b.index_Data = index;
            b.Value_Data = ioValue;
            if (!VELRETORInternal.Interface.TransferServiceData(ref b)) return -1;
            ioValue = b.Value_Data;
            return b.Return_Data;
        }
        /// <summary>
        /// GetData and SetData reduce the result to &gt; 0. SetMeasuredValue returns the raw code.
        /// </summary>
        public static bool GetData(Int32 ch, Int32 index, ref double ret) { return CallChIdxDouble(M_GetData, eDataDir.d_out, ch, index, ref ret) > 0; }
        public static bool SetData(Int32 ch, Int32 index, double set) { return CallChIdxDouble(M_SetData, eDataDir.d_in, ch, index, ref set) > 0; }
        public static Int32 SetMeasuredValue(Int32 ch, Int32 index, double setvalue) { return CallChIdxDouble(M_SetMeasuredValue, eDataDir.d_in, ch, index, ref setvalue); }

        public static Int32 GetMultiData(Int32 ch, Int32 iStartPixel, double iSamplePerPix, Int32 iPixelPerDiv, Int32 iStartIndex, Int32 iEndPosition,
                                         ref Int32 ioNumbOfData, ref double[] oData, ref byte[] oLastMin) {
            // Sends seven inputs plus an in/out count. It receives up to ScopeLen samples and
            // ScopeLen bytes of LastMin in a single transfer.
            s_90104 b = new s_90104();
            b.Init();
            b.ch_Data = ch; b.StartPixel_Data = iStartPixel; b.SamplePerPix_Data = iSamplePerPix; b.PixelPerDiv_Data = iPixelPerDiv;
            b.StartIndex_Data = iStartIndex; b.EndPosition_Data = iEndPosition; b.NumbOfData_Data = ioNumbOfData;
            // Both arrays are allocated at the full ScopeLen before the transfer, even though they
            // are outputs. ByValArray fields are marshaled with exactly SizeConst elements.
            b.Data_Data = new double[ScopeLen];
            b.LastMin_Data = new byte[ScopeLen];
            if (!VELRETORInternal.Interface.TransferServiceData(ref b)) return -1;
            // NumbOfData is d_inout: the caller's count goes in and the count from the buffer
            // replaces it.
            ioNumbOfData = b.NumbOfData_Data;
            // Null outputs get fresh ScopeLen arrays. Caller arrays are reused and keep their
            // length.
            if (oData == null) oData = new double[ScopeLen];
            if (oLastMin == null) oLastMin = new byte[ScopeLen];
            // Copies min(ScopeLen, length) elements. A 500-element oData receives samples 0..499.
            // A 2000-element oData has its first 1024 overwritten and its last 976 left as they
            // were.
            Array.Copy(b.Data_Data, oData, System.Math.Min(ScopeLen, oData.Length));
            Array.Copy(b.LastMin_Data, oLastMin, System.Math.Min(ScopeLen, oLastMin.Length));
            return b.Return_Data;
        }

        public static Int32 SetMultiData(Int32 ch, Int32 iStartIndex, Int32 iNumbOfData, double[] iData) {
            // Writes up to ScopeLen samples starting at iStartIndex of channel ch.
            s_90106 b = new s_90106();
            b.Init();
            b.ch_Data = ch; b.StartIndex_Data = iStartIndex; b.NumbOfData_Data = iNumbOfData;
            b.Data_Data = new double[ScopeLen];
            // The buffer array starts zeroed. A shorter iData leaves zeros after its end, a longer
            // one is cut at 1024 elements, and null sends all zeros. iNumbOfData is sent as given
            // and is not derived from iData's length.
            if (iData != null) Array.Copy(iData, b.Data_Data, System.Math.Min(ScopeLen, iData.Length));
            if (!VELRETORInternal.Interface.TransferServiceData(ref b)) return -1;
            return b.Return_Data;
        }

        /// <summary>
        /// min and max are written only after a successful transfer. On failure, -1 is returned and
        /// both keep their values.
        /// </summary>
        public static Int32 GetMinMax(Int32 ch, ref double min, ref double max) {
            s_90108 b = new s_90108();
            b.Init();
            b.ch_Data = ch;
            if (!VELRETORInternal.Interface.TransferServiceData(ref b)) return -1;
            min = b.Min_Data;
            max = b.Max_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// Its buffer declares a d_void return, and the transfer result is ignored, so the call
        /// reports nothing.
        /// </summary>
        public static void SetSource(int ch, int reg, uint param1, uint param2) {
            s_90117 b = new s_90117();
            b.Init();
            b.ch_Data = ch; b.reg_Data = reg; b.param1_Data = param1; b.param2_Data = param2;
            VELRETORInternal.Interface.TransferServiceData(ref b);
        }

        /// <summary>
        /// symbName goes into a 64-character fixed buffer, so at most 63 characters are sent. A
        /// failed transfer gives -1.
        /// </summary>
        public static int GetScopeId(string symbName) {
            s_90133 b = new s_90133();
            b.Init();
            b.Symb_Data = symbName;
            if (!VELRETORInternal.Interface.TransferServiceData(ref b)) return -1;
            return b.Return_Data;
        }

        public static void GetSymbNameRtScope(int id, out string Symb) {
            s_90135 b = new s_90135();
            b.Init();
            b.id_Data = id;
            // Symb is set to "" before the transfer so the out parameter is assigned even on the
            // failure path. A failed call therefore yields an empty name.
            Symb = "";
            if (!VELRETORInternal.Interface.TransferServiceData(ref b)) return;
            Symb = b.Symb_Data;
        }

        /// <summary>
        /// ret keeps its previous value when the transfer fails. The buffer's return is d_void and
        /// is not read.
        /// </summary>
        public static void GetScopeValRtPlc(uint id, uint param1, uint param2, ref double ret) {
            s_90136 b = new s_90136();
            b.Init();
            b.id_Data = id; b.param1_Data = param1; b.param2_Data = param2;
            if (!VELRETORInternal.Interface.TransferServiceData(ref b)) return;
            ret = b.Value_Data;
        }

        /// <summary>
        /// Fills eight outputs from one transfer. None of them is written when it fails, in which
        /// case -1 is returned.
        /// </summary>
        public static int GetTrigAndPos(ref int oUsedChs, ref bool oTriggered, ref int oTrigCh, ref bool oReady, ref int oCount, ref int oCountCyc, ref int oEndPos, ref int oTrigPos) {
            s_90139 b = new s_90139();
            b.Init();
            if (!VELRETORInternal.Interface.TransferServiceData(ref b)) return -1;
            oUsedChs = b.UsedChs_Data; oTriggered = b.Triggered_Data; oTrigCh = b.TrigCh_Data; oReady = b.Ready_Data;
            oCount = b.Count_Data; oCountCyc = b.CountCyc_Data; oEndPos = b.EndPos_Data; oTrigPos = b.TrigPos_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// The result is a byte. A failed transfer returns 0, which is also the value Init presets
        /// into Return_Data. The four strings are set only on success.
        /// </summary>
        public static byte GetScopeSymb(uint id, ref string symbname, ref string param1name, ref string param2name, ref string comment) {
            s_90141 b = new s_90141();
            b.Init();
            b.id_Data = id;
            if (!VELRETORInternal.Interface.TransferServiceData(ref b)) return 0;
            symbname = b.Symb_Data; param1name = b.Param1_Data; param2name = b.Param2_Data; comment = b.Comment_Data;
            return b.Return_Data;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_90101 {
            /// <summary>
            /// Buffer for the parameterless calls: just MethodID and the Int32 return.
            /// </summary>
            public sBuffData MethodID;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init(UInt32 iMethod) {
                MethodID.MethodID = iMethod;
                MethodID.NumOfParams = 1;
                // Lengths in this class are literal byte counts: 4 for Int32 or UInt32, 8 for
                // Double, 1 for a U1 bool or Byte.
                Return_Head = P(eDataDir.d_ret, 4);
                Return_Data = -1;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_90120 {
            public sBuffData MethodID;
            public sParData Value_Head;
            public Int32 Value_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init(UInt32 iMethod) {
                MethodID.MethodID = iMethod;
                // Two pairs: the Int32 value and the return.
                MethodID.NumOfParams = 2;
                Value_Head = P(eDataDir.d_in, 4);
                Return_Head = P(eDataDir.d_ret, 4);
                Return_Data = -1;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_90109 {
            public sBuffData MethodID;
            public sParData Value_Head;
            public Double Value_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init(UInt32 iMethod, eDataDir iDir) {
                MethodID.MethodID = iMethod;
                MethodID.NumOfParams = 2;
                // The direction comes from CallDouble's caller. The length stays 8 either way.
                Value_Head = P(iDir, 8);
                Return_Head = P(eDataDir.d_ret, 4);
                Return_Data = -1;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_90107 {
            public sBuffData MethodID;
            public sParData ch_Head;
            public Int32 ch_Data;
            public sParData Value_Head;
            public Double Value_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init(UInt32 iMethod) {
                MethodID.MethodID = iMethod;
                MethodID.NumOfParams = 3;
                ch_Head = P(eDataDir.d_in, 4);
                // The channel goes in and the double comes back.
                Value_Head = P(eDataDir.d_out, 8);
                Return_Head = P(eDataDir.d_ret, 4);
                Return_Data = -1;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_90103 {
            public sBuffData MethodID;
            public sParData ch_Head;
            public Int32 ch_Data;
            public sParData index_Head;
            public Int32 index_Data;
            public sParData Value_Head;
            public Double Value_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init(UInt32 iMethod, eDataDir iDir) {
                MethodID.MethodID = iMethod;
                MethodID.NumOfParams = 4;
                ch_Head = P(eDataDir.d_in, 4);
                index_Head = P(eDataDir.d_in, 4);
                // d_out for GetData, d_in for SetData and SetMeasuredValue.
                Value_Head = P(iDir, 8);
                Return_Head = P(eDataDir.d_ret, 4);
                Return_Data = -1;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_90104 {
            public sBuffData MethodID;
            public sParData ch_Head;
            public Int32 ch_Data;
            public sParData StartPixel_Head;
            public Int32 StartPixel_Data;
            public sParData SamplePerPix_Head;
            public Double SamplePerPix_Data;
            public sParData PixelPerDiv_Head;
            public Int32 PixelPerDiv_Data;
            public sParData StartIndex_Head;
            public Int32 StartIndex_Data;
            public sParData EndPosition_Head;
            public Int32 EndPosition_Data;
            public sParData NumbOfData_Head;
            public Int32 NumbOfData_Data;
            public sParData Data_Head;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = ScopeLen)]
            public Double[] Data_Data;
            public sParData LastMin_Head;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = ScopeLen)]
            public Byte[] LastMin_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init() {
                MethodID.MethodID = M_GetMultiData;
                // Ten pairs: seven scalar inputs, the two arrays and the return.
                MethodID.NumOfParams = 10;
                ch_Head = P(eDataDir.d_in, 4);
                StartPixel_Head = P(eDataDir.d_in, 4);
                SamplePerPix_Head = P(eDataDir.d_in, 8);
                PixelPerDiv_Head = P(eDataDir.d_in, 4);
                StartIndex_Head = P(eDataDir.d_in, 4);
                EndPosition_Head = P(eDataDir.d_in, 4);
                // The only d_inout field in this class.
                NumbOfData_Head = P(eDataDir.d_inout, 4);
                // 1024 doubles × 8 = 8192 bytes. LastMin below holds one byte per sample, 1024
                // bytes.
                Data_Head = P(eDataDir.d_out, ScopeLen * 8);
                LastMin_Head = P(eDataDir.d_out, ScopeLen);
                Return_Head = P(eDataDir.d_ret, 4);
                Return_Data = -1;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_90106 {
            public sBuffData MethodID;
            public sParData ch_Head;
            public Int32 ch_Data;
            public sParData StartIndex_Head;
            public Int32 StartIndex_Data;
            public sParData NumbOfData_Head;
            public Int32 NumbOfData_Data;
            public sParData Data_Head;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = ScopeLen)]
            public Double[] Data_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init() {
                MethodID.MethodID = M_SetMultiData;
                MethodID.NumOfParams = 5;
                ch_Head = P(eDataDir.d_in, 4);
                StartIndex_Head = P(eDataDir.d_in, 4);
                NumbOfData_Head = P(eDataDir.d_in, 4);
                // The full 8192 bytes are always sent, whatever iNumbOfData says.
                Data_Head = P(eDataDir.d_in, ScopeLen * 8);
                Return_Head = P(eDataDir.d_ret, 4);
                Return_Data = -1;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_90108 {
            public sBuffData MethodID;
            public sParData ch_Head;
            public Int32 ch_Data;
            public sParData Min_Head;
            public Double Min_Data;
            public sParData Max_Head;
            public Double Max_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init() {
                MethodID.MethodID = M_GetMinMax;
                MethodID.NumOfParams = 4;
                ch_Head = P(eDataDir.d_in, 4);
                Min_Head = P(eDataDir.d_out, 8);
                Max_Head = P(eDataDir.d_out, 8);
                Return_Head = P(eDataDir.d_ret, 4);
                Return_Data = -1;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_90117 {
            public sBuffData MethodID;
            public sParData ch_Head;
            public Int32 ch_Data;
            public sParData reg_Head;
            public Int32 reg_Data;
            public sParData param1_Head;
            public UInt32 param1_Data;
            public sParData param2_Head;
            public UInt32 param2_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init() {
                MethodID.MethodID = M_SetSource;
                MethodID.NumOfParams = 5;
                ch_Head = P(eDataDir.d_in, 4);
                reg_Head = P(eDataDir.d_in, 4);
                param1_Head = P(eDataDir.d_in, 4);
                param2_Head = P(eDataDir.d_in, 4);
                // d_void with Return_Data 0: SetSource never reads this return.
                Return_Head = P(eDataDir.d_void, 4);
                Return_Data = 0;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_90133 {
            public sBuffData MethodID;
            public sParData Symb_Head;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = SymbLen)]
            public string Symb_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init() {
                MethodID.MethodID = M_GetScopeId;
                MethodID.NumOfParams = 2;
                // 64 characters × 2 = 128 bytes of UTF-16.
                Symb_Head = P(eDataDir.d_in, SymbLen * 2);
                Return_Head = P(eDataDir.d_ret, 4);
                Return_Data = -1;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_90135 {
            public sBuffData MethodID;
            public sParData id_Head;
            public Int32 id_Data;
            public sParData Symb_Head;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = SymbLen)]
            public string Symb_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init() {
                MethodID.MethodID = M_GetSymbNameRtScope;
                MethodID.NumOfParams = 3;
                id_Head = P(eDataDir.d_in, 4);
                Symb_Head = P(eDataDir.d_out, SymbLen * 2);
                Symb_Data = "";
                // d_void return; GetSymbNameRtScope reads only Symb_Data.
                Return_Head = P(eDataDir.d_void, 4);
                Return_Data = 0;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_90136 {
            public sBuffData MethodID;
            public sParData id_Head;
            public UInt32 id_Data;
            public sParData param1_Head;
            public UInt32 param1_Data;
            public sParData param2_Head;
            public UInt32 param2_Data;
            public sParData Value_Head;
            public Double Value_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init() {
                MethodID.MethodID = M_GetScopeValRtPlc;
                MethodID.NumOfParams = 5;
                id_Head = P(eDataDir.d_in, 4);
                param1_Head = P(eDataDir.d_in, 4);
                param2_Head = P(eDataDir.d_in, 4);
                Value_Head = P(eDataDir.d_out, 8);
                // d_void return; GetScopeValRtPlc reads only Value_Data.
                Return_Head = P(eDataDir.d_void, 4);
                Return_Data = 0;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_90139 {
            public sBuffData MethodID;
            public sParData UsedChs_Head;
            public Int32 UsedChs_Data;
            public sParData Triggered_Head;
            /// <summary>
            /// U1 keeps each bool at one byte, matching its head length of 1.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool Triggered_Data;
            public sParData TrigCh_Head;
            public Int32 TrigCh_Data;
            public sParData Ready_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool Ready_Data;
            public sParData Count_Head;
            public Int32 Count_Data;
            public sParData CountCyc_Head;
            public Int32 CountCyc_Data;
            public sParData EndPos_Head;
            public Int32 EndPos_Data;
            public sParData TrigPos_Head;
            public Int32 TrigPos_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init() {
                MethodID.MethodID = M_GetTrigAndPos;
                // Nine pairs: eight outputs and the return.
                MethodID.NumOfParams = 9;
                UsedChs_Head = P(eDataDir.d_out, 4);
                Triggered_Head = P(eDataDir.d_out, 1);
                TrigCh_Head = P(eDataDir.d_out, 4);
                Ready_Head = P(eDataDir.d_out, 1);
                Count_Head = P(eDataDir.d_out, 4);
                CountCyc_Head = P(eDataDir.d_out, 4);
                EndPos_Head = P(eDataDir.d_out, 4);
                TrigPos_Head = P(eDataDir.d_out, 4);
                Return_Head = P(eDataDir.d_ret, 4);
                Return_Data = -1;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_90141 {
            public sBuffData MethodID;
            public sParData id_Head;
            public UInt32 id_Data;
            public sParData Symb_Head;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = SymbLen)]
            public string Symb_Data;
            public sParData Param1_Head;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = SymbLen)]
            public string Param1_Data;
            public sParData Param2_Head;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = SymbLen)]
            public string Param2_Data;
            public sParData Comment_Head;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = SymbLen)]
            public string Comment_Data;
            public sParData Return_Head;
            /// <summary>
            /// A Byte return, so Return_Head's length is 1 rather than 4.
            /// </summary>
            public Byte Return_Data;
            public void Init() {
                MethodID.MethodID = M_GetScopeSymb;
                MethodID.NumOfParams = 6;
                id_Head = P(eDataDir.d_in, 4);
                Symb_Head = P(eDataDir.d_out, SymbLen * 2);
                Param1_Head = P(eDataDir.d_out, SymbLen * 2);
                Param2_Head = P(eDataDir.d_out, SymbLen * 2);
                Comment_Head = P(eDataDir.d_out, SymbLen * 2);
                // The chained assignment presets all four string fields to "".
                Symb_Data = Param1_Data = Param2_Data = Comment_Data = "";
                Return_Head = P(eDataDir.d_ret, 1);
                Return_Data = 0;
            }
        }
    }
}
