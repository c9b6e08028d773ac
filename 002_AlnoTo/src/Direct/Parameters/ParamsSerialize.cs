// Method ids 20101..20111 are not known from the kernel: they are free ids in the numbering of the
// parameter area (202xx compensation).
using System;
using System.Runtime.InteropServices;
using static AlnoTo.InterfaceConfig;

namespace AlnoTo.Direct.Parameters {
    /// <summary>
    /// This class execute the call to server for serialize functions of the parameters
    /// </summary>
    internal static class ParamsSerialize {
        /// <summary>
        /// Each Init below writes one of these ids into MethodID.MethodID. A getter and its setter
        /// share one buffer struct: 20104 and 20107 use s_20104_20107, and 20105 and 20108 use
        /// s_20105_20108. Only the id and the direction of the data fields differ between them.
        /// 20101 and 20110 share the return-only s_20101_20110.
        /// </summary>
        const UInt32 M_SetPlcFlag = 20101, M_GetHead = 20102, M_GetGroup = 20103, M_GetInt64 = 20104,
                     M_GetDouble = 20105, M_GetString = 20106, M_SetInt64 = 20107, M_SetDouble = 20108,
                     M_SetString = 20109, M_SaveAll = 20110, M_SetImport = 20111;
        /// <summary>
        /// Lengths of the fixed string fields, in characters. The heads give byte lengths of twice
        /// these (128 and 512) because CharSet.Unicode marshals each ByValTStr character as two
        /// bytes. The terminating null takes one character of each buffer.
        /// </summary>
        const int NameLen = 64, StrLen = 256;

        /// <summary>
        /// Builds the header that sits in front of each data field in a buffer. It holds the
        /// direction the value travels (d_in, d_out, d_ret) and its size in bytes, which has to
        /// equal the marshaled size of the field that follows.
        /// </summary>
        static sParData P(eDataDir iDir, int iLength) {
            sParData p = new sParData();
            p.Dir = iDir;
            p.Length = iLength;
            return p;
        }

        public static void SetPlcFlag() {
            s_20101_20110 b = new s_20101_20110();
            b.Init(M_SetPlcFlag);
            // The transfer result is discarded, so the caller never learns whether the call
            // failed.
            VELRETORInternal.Interface.TransferData(ref b);
        }

        public static Int32 SaveAll() {
            s_20101_20110 b = new s_20101_20110();
            b.Init(M_SaveAll);
            // A failed transfer returns -1 without reading the buffer. That is the same value Init
            // presets into Return_Data.
            if (!VELRETORInternal.Interface.TransferData(ref b)) return -1;
            return b.Return_Data;
        }

        /// <summary>
        /// Sends the parameter number in and gets the head back as an sSymbol, with the name as a
        /// separate fixed string. The head is then copied field by field into the caller's
        /// symbolNew. On a failed transfer, -1 is returned and oData and oParName keep their
        /// values.
        /// </summary>
        public static Int32 GetHead(UInt32 iNumber, ref Params.symbolNew oData, ref IntPtr oParName) {
            s_20102 b = new s_20102();
            b.Init();
            b.Number_Data = iNumber;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return -1;
            sSymbol s = b.Data_Data;
            oData.Number = s.Number; oData.Addr = s.Addr; oData.family = s.family; oData.dialogType = s.dialogType;
            oData.Help = s.Help; oData.IntMinVal = s.IntMinVal; oData.IntMaxVal = s.IntMaxVal;
            oData.DblMinVal = s.DblMinVal; oData.DblMaxVal = s.DblMaxVal; oData.Security = s.Security;
            oData.effect = s.effect; oData.dimension = s.dimension; oData.dataType = s.dataType; oData.ArrayMax = s.ArrayMax;
            // Marshal.StringToBSTR allocates unmanaged memory. The caller takes ownership of the
            // pointer and has to release it with Marshal.FreeBSTR.
            oParName = Marshal.StringToBSTR(b.Name_Data);
            return b.Return_Data;
        }

        /// <summary>
        /// Same pattern as GetHead, but for a group: a number goes in and four outputs come back.
        /// The group name arrives as a newly allocated BSTR that the caller must free. None of the
        /// outputs is written when the transfer fails.
        /// </summary>
        public static Int32 GetGroup(UInt32 iNumber, ref Int32 oNumbOfParsInGroup, ref Int32 oHelpTOCIdx, ref IntPtr oGrName, ref Int32 oSaved) {
            s_20103 b = new s_20103();
            b.Init();
            b.Number_Data = iNumber;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return -1;
            oNumbOfParsInGroup = b.NumbOfPars_Data;
            oHelpTOCIdx = b.HelpTOCIdx_Data;
            oGrName = Marshal.StringToBSTR(b.GrName_Data);
            oSaved = b.Saved_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// The source enum is narrowed to sbyte to fit the one-byte Src field. Init with d_out
        /// marks Data and Type as outputs, so the kernel fills in the value and its TypeCode. Both
        /// are copied out only after a successful transfer.
        /// </summary>
        public static Int32 GetInt64(UInt32 iPrmNum, UInt32 iIndex, Params.ePrmSrc iSource, ref Int64 oData, ref TypeCode oType) {
            s_20104_20107 b = new s_20104_20107();
            b.Init(M_GetInt64, eDataDir.d_out);
            b.PrmNum_Data = iPrmNum;
            b.Index_Data = iIndex;
            b.Src_Data = (sbyte)iSource;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return -1;
            oData = b.Data_Data;
            oType = b.Type_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// Uses the same buffer as GetInt64 with Data and Type switched to d_in. The caller enum
        /// goes into the Src slot that GetInt64 uses for the source, narrowed to sbyte the same
        /// way.
        /// </summary>
        public static Int32 SetInt64(UInt32 iPrmNum, UInt32 iIndex, Params.ePrmCaller iCaller, Int64 iData, TypeCode iType) {
            s_20104_20107 b = new s_20104_20107();
            b.Init(M_SetInt64, eDataDir.d_in);
            b.PrmNum_Data = iPrmNum;
            b.Index_Data = iIndex;
            b.Src_Data = (sbyte)iCaller;
            b.Data_Data = iData;
            b.Type_Data = iType;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return -1;
            return b.Return_Data;
        }

        /// <summary>
        /// Double counterpart of GetInt64. Its buffer has no type field, so NumOfParams is 5
        /// instead of 6. oData is set only when the transfer succeeds.
        /// </summary>
        public static Int32 GetDouble(UInt32 iPrmNum, UInt32 iIndex, Params.ePrmSrc iSource, ref Double oData) {
            s_20105_20108 b = new s_20105_20108();
            b.Init(M_GetDouble, eDataDir.d_out);
            b.PrmNum_Data = iPrmNum;
            b.Index_Data = iIndex;
            b.Src_Data = (sbyte)iSource;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return -1;
            oData = b.Data_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// Same buffer as GetDouble with Data switched to d_in. The caller enum travels in the
        /// one-byte Src slot.
        /// </summary>
        public static Int32 SetDouble(UInt32 iPrmNum, UInt32 iIndex, Params.ePrmCaller iCaller, Double iData) {
            s_20105_20108 b = new s_20105_20108();
            b.Init(M_SetDouble, eDataDir.d_in);
            b.PrmNum_Data = iPrmNum;
            b.Index_Data = iIndex;
            b.Src_Data = (sbyte)iCaller;
            b.Data_Data = iData;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return -1;
            return b.Return_Data;
        }

        /// <summary>
        /// Data_Data is a 256-character fixed buffer that the kernel fills. Marshaling it back
        /// stops at the first null, so oData receives the text without padding.
        /// </summary>
        public static Int32 GetString(UInt32 iPrmNum, UInt32 iIndex, Params.ePrmSrc iSource, ref string oData) {
            s_20106 b = new s_20106();
            b.Init();
            b.PrmNum_Data = iPrmNum;
            b.Index_Data = iIndex;
            b.Src_Data = (sbyte)iSource;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return -1;
            oData = b.Data_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// Unlike the numeric setters, this buffer has no source or caller field, so NumOfParams is
        /// 4. iData is marshaled into the 256-character buffer, where at most 255 characters fit in
        /// front of the terminating null.
        /// </summary>
        public static Int32 SetString(UInt32 iPrmNum, UInt32 iIndex, string iData) {
            s_20109 b = new s_20109();
            b.Init();
            b.PrmNum_Data = iPrmNum;
            b.Index_Data = iIndex;
            b.Data_Data = iData;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return -1;
            return b.Return_Data;
        }

        public static Int32 SetImport(Boolean iStart) {
            s_20111 b = new s_20111();
            b.Init();
            // The bool travels as a single byte; see the U1 marshaling in s_20111.
            b.Start_Data = iStart;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return -1;
            return b.Return_Data;
        }

        /// <summary>Parameter head as the kernel holds it (Params.symbolNew without its name, which travels apart).</summary>
        [StructLayout(LayoutKind.Sequential)]
        struct sSymbol {
            /// <summary>
            /// Field order and types must match the kernel's layout of a parameter head. The bytes
            /// are placed in exactly this order, and Data_Head takes its length from
            /// Marshal.SizeOf(sSymbol).
            /// </summary>
            public UInt32 Number;
            public UInt32 Addr;
            public Params.parFamily family;
            public Params.parType dialogType;
            public UInt32 Help;
            public Int64 IntMinVal;
            public Int64 IntMaxVal;
            public Double DblMinVal;
            public Double DblMaxVal;
            /// <summary>
            /// Security is one byte. Any padding that sequential layout adds after it is included
            /// in Marshal.SizeOf, and so in Data_Head's length.
            /// </summary>
            public sbyte Security;
            public Params.parEffect effect;
            public Params.parDim dimension;
            /// <summary>
            /// TypeCode is marshaled as its 32-bit underlying int.
            /// </summary>
            public TypeCode dataType;
            public UInt32 ArrayMax;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_20101_20110 {
            /// <summary>
            /// Return-only buffer, used by SetPlcFlag and SaveAll.
            /// </summary>
            public sBuffData MethodID;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init(UInt32 iMethod) {
                MethodID.MethodID = iMethod;
                // NumOfParams counts the head/data pairs after MethodID, the return included. Here
                // the return is the only pair.
                MethodID.NumOfParams = 1;
                Return_Head = P(eDataDir.d_ret, sizeof(Int32));
                Return_Data = -1;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_20102 {
            public sBuffData MethodID;
            public sParData Number_Head;
            public UInt32 Number_Data;
            public sParData Data_Head;
            public sSymbol Data_Data;
            public sParData Name_Head;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NameLen)]
            public string Name_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init() {
                MethodID.MethodID = M_GetHead;
                // Four pairs: Number, Data, Name and Return.
                MethodID.NumOfParams = 4;
                Number_Head = P(eDataDir.d_in, sizeof(UInt32));
                // The length comes from Marshal.SizeOf, so it follows any change to sSymbol's
                // fields.
                Data_Head = P(eDataDir.d_out, Marshal.SizeOf(typeof(sSymbol)));
                Name_Head = P(eDataDir.d_out, NameLen * 2);
                Name_Data = "";
                Return_Head = P(eDataDir.d_ret, sizeof(Int32));
                Return_Data = -1;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_20103 {
            public sBuffData MethodID;
            public sParData Number_Head;
            public UInt32 Number_Data;
            public sParData NumbOfPars_Head;
            public Int32 NumbOfPars_Data;
            public sParData HelpTOCIdx_Head;
            public Int32 HelpTOCIdx_Data;
            public sParData GrName_Head;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NameLen)]
            public string GrName_Data;
            public sParData Saved_Head;
            public Int32 Saved_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init() {
                MethodID.MethodID = M_GetGroup;
                // Six pairs: Number, the four outputs and Return.
                MethodID.NumOfParams = 6;
                Number_Head = P(eDataDir.d_in, sizeof(UInt32));
                NumbOfPars_Head = P(eDataDir.d_out, sizeof(Int32));
                HelpTOCIdx_Head = P(eDataDir.d_out, sizeof(Int32));
                GrName_Head = P(eDataDir.d_out, NameLen * 2);
                GrName_Data = "";
                Saved_Head = P(eDataDir.d_out, sizeof(Int32));
                Return_Head = P(eDataDir.d_ret, sizeof(Int32));
                Return_Data = -1;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_20104_20107 {
            public sBuffData MethodID;
            public sParData PrmNum_Head;
            public UInt32 PrmNum_Data;
            public sParData Index_Head;
            public UInt32 Index_Data;
            public sParData Src_Head;
            public sbyte Src_Data;
            public sParData Data_Head;
            public Int64 Data_Data;
            public sParData Type_Head;
            public TypeCode Type_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            /// <summary>
            /// iDataDir sets the direction of Data and Type only. PrmNum, Index and Src always go
            /// in.
            /// </summary>
            public void Init(UInt32 iMethod, eDataDir iDataDir) {
                MethodID.MethodID = iMethod;
                MethodID.NumOfParams = 6;
                PrmNum_Head = P(eDataDir.d_in, sizeof(UInt32));
                Index_Head = P(eDataDir.d_in, sizeof(UInt32));
                Src_Head = P(eDataDir.d_in, sizeof(sbyte));
                Data_Head = P(iDataDir, sizeof(Int64));
                // Four bytes, because TypeCode's underlying type is int.
                Type_Head = P(iDataDir, sizeof(Int32));
                Return_Head = P(eDataDir.d_ret, sizeof(Int32));
                Return_Data = -1;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_20105_20108 {
            public sBuffData MethodID;
            public sParData PrmNum_Head;
            public UInt32 PrmNum_Data;
            public sParData Index_Head;
            public UInt32 Index_Data;
            public sParData Src_Head;
            public sbyte Src_Data;
            public sParData Data_Head;
            public Double Data_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init(UInt32 iMethod, eDataDir iDataDir) {
                MethodID.MethodID = iMethod;
                // Five pairs: there is no Type field in this shape.
                MethodID.NumOfParams = 5;
                PrmNum_Head = P(eDataDir.d_in, sizeof(UInt32));
                Index_Head = P(eDataDir.d_in, sizeof(UInt32));
                Src_Head = P(eDataDir.d_in, sizeof(sbyte));
                Data_Head = P(iDataDir, sizeof(Double));
                Return_Head = P(eDataDir.d_ret, sizeof(Int32));
                Return_Data = -1;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_20106 {
            public sBuffData MethodID;
            public sParData PrmNum_Head;
            public UInt32 PrmNum_Data;
            public sParData Index_Head;
            public UInt32 Index_Data;
            public sParData Src_Head;
            public sbyte Src_Data;
            public sParData Data_Head;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = StrLen)]
            public string Data_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init() {
                MethodID.MethodID = M_GetString;
                MethodID.NumOfParams = 5;
                PrmNum_Head = P(eDataDir.d_in, sizeof(UInt32));
                Index_Head = P(eDataDir.d_in, sizeof(UInt32));
                Src_Head = P(eDataDir.d_in, sizeof(sbyte));
                // 256 characters × 2 = 512 bytes of UTF-16.
                Data_Head = P(eDataDir.d_out, StrLen * 2);
                Data_Data = "";
                Return_Head = P(eDataDir.d_ret, sizeof(Int32));
                Return_Data = -1;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_20109 {
            public sBuffData MethodID;
            public sParData PrmNum_Head;
            public UInt32 PrmNum_Data;
            public sParData Index_Head;
            public UInt32 Index_Data;
            public sParData Data_Head;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = StrLen)]
            public string Data_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init() {
                MethodID.MethodID = M_SetString;
                MethodID.NumOfParams = 4;
                PrmNum_Head = P(eDataDir.d_in, sizeof(UInt32));
                Index_Head = P(eDataDir.d_in, sizeof(UInt32));
                // Same 512-byte string field as GetString, but sent in rather than out.
                Data_Head = P(eDataDir.d_in, StrLen * 2);
                Return_Head = P(eDataDir.d_ret, sizeof(Int32));
                Return_Data = -1;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_20111 {
            public sBuffData MethodID;
            public sParData Start_Head;
            /// <summary>
            /// U1 makes the bool one byte, matching Start_Head's length of 1. Default bool
            /// marshaling would take four bytes and shift Return_Head.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool Start_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init() {
                MethodID.MethodID = M_SetImport;
                MethodID.NumOfParams = 2;
                Start_Head = P(eDataDir.d_in, 1);
                Return_Head = P(eDataDir.d_ret, sizeof(Int32));
                Return_Data = -1;
            }
        }
    }
}
