// Method ids 70401..70417 are not known from the kernel: they are free ids in the numbering of the
// channel area (70xxx/71xxx/72xxx, one hundred a class; 704xx is unused there).
using System;
using System.Runtime.InteropServices;
using static AlnoTo.InterfaceConfig;

namespace AlnoTo.Direct.Channel {
    /// <summary>
    /// This class execute the call to server for serialize functions of the macro variables
    /// </summary>
    internal static class MacroVariablesSerialize {
        /// <summary>
        /// Method ids written into the MethodID header of each request. Each getter id is odd and
        /// its setter is the next even id, except 70415 and 70416, which only read, and 70417,
        /// which writes.
        /// </summary>
        const UInt32 M_GetMacroLocalVar = 70401, M_SetMacroLocalVar = 70402, M_GetMacroGlobalVar = 70403,
                     M_SetMacroGlobalVar = 70404, M_GetGlobalComment = 70405, M_SetGlobalComment = 70406,
                     M_GetGlobalValue = 70407, M_SetGlobalValue = 70408, M_GetGlobalNull = 70409,
                     M_SetGlobalNull = 70410, M_GetLocalValue = 70411, M_SetLocalValue = 70412,
                     M_GetLocalNull = 70413, M_SetLocalNull = 70414, M_GetSysByVal = 70415,
                     M_GetSysByName = 70416, M_SetSysByVal = 70417;
        /// <summary>
        /// Capacities of the inline comment and name strings, counted in characters. The matching
        /// header lengths are twice these because the structs marshal text as UTF-16, which uses
        /// two bytes per character.
        /// </summary>
        const int CommentLen = 64, NameLen = 64;

        /// <summary>
        /// Builds one parameter header from a direction and a byte length. Every Init below calls
        /// it once per parameter, in field order, so each declared length has to equal the size of
        /// the data field that follows that header.
        /// </summary>
        static sParData P(eDataDir iDir, int iLength) {
            sParData p = new sParData();
            p.Dir = iDir;
            p.Length = iLength;
            return p;
        }

        /// <summary>
        /// Reads a local macro variable selected by index, level and channel; the value and the
        /// null flag come back through the refs. The result is the server's Int32 return, or -1
        /// when the transfer itself fails, and in that case oValue and oNull keep what the caller
        /// passed in.
        /// </summary>
        public static int GetMacroLocalVar(int Index, int Level, int ChIndex, ref double oValue, ref byte oNull) {
            s_70401_70402 b = new s_70401_70402();
            b.Init(M_GetMacroLocalVar, eDataDir.d_out);
            b.Index_Data = Index; b.Level_Data = Level; b.Ch_Data = ChIndex;
            // TransferData takes the struct by ref, so the fields read afterwards are the ones the
            // exchange filled in. Init must have set every header before this call.
            if (!VELRETORInternal.Interface.TransferData(ref b)) return -1;
            oValue = b.Value_Data;
            oNull = b.Null_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// Writes the value and the null flag of a local macro variable in one request; Init with
        /// d_in marks both as inputs. Returns -1 on a failed transfer, otherwise the server's
        /// return.
        /// </summary>
        public static int SetMacroLocalVar(int Index, int Level, int ChIndex, double iValue, byte iNull) {
            s_70401_70402 b = new s_70401_70402();
            b.Init(M_SetMacroLocalVar, eDataDir.d_in);
            b.Index_Data = Index; b.Level_Data = Level; b.Ch_Data = ChIndex;
            b.Value_Data = iValue;
            b.Null_Data = iNull;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return -1;
            return b.Return_Data;
        }

        /// <summary>
        /// Global counterpart of GetMacroLocalVar with the same result convention. The request
        /// carries no level, so it uses the five-parameter layout.
        /// </summary>
        public static int GetMacroGlobalVar(int iIndex, int iChIndex, ref double oValue, ref byte oNull) {
            s_70403_70417 b = new s_70403_70417();
            b.Init(M_GetMacroGlobalVar, eDataDir.d_out);
            b.Index_Data = iIndex; b.Ch_Data = iChIndex;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return -1;
            oValue = b.Value_Data;
            oNull = b.Null_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// Shares SetGlobalVar with SetSysByVal because both requests use the same index, channel,
        /// value and null layout and differ only in the method id.
        /// </summary>
        public static int SetMacroGlobalVar(int iIndex, int iChIndex, double iValue, byte iNull) {
            return SetGlobalVar(M_SetMacroGlobalVar, iIndex, iChIndex, iValue, iNull);
        }

        /// <summary>
        /// iMacroVal travels in the Index_Data slot of the shared layout. As with the other Int32
        /// calls, -1 stands for a failed transfer.
        /// </summary>
        public static Int32 SetSysByVal(Int32 iMacroVal, Int32 iChIdx, double iValue, byte iNull) {
            return SetGlobalVar(M_SetSysByVal, iMacroVal, iChIdx, iValue, iNull);
        }

        /// <summary>
        /// Common body of the two global writes, where the method id chosen by the caller decides
        /// what the server does with the same payload. For example, SetMacroGlobalVar passes 70404
        /// and SetSysByVal passes 70417.
        /// </summary>
        static int SetGlobalVar(UInt32 iMethod, int iIndex, int iChIndex, double iValue, byte iNull) {
            s_70403_70417 b = new s_70403_70417();
            b.Init(iMethod, eDataDir.d_in);
            b.Index_Data = iIndex; b.Ch_Data = iChIndex;
            b.Value_Data = iValue;
            b.Null_Data = iNull;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return -1;
            return b.Return_Data;
        }

        /// <summary>
        /// Reads the comment of a global variable into Value. The Byte-returning methods from here
        /// to SetLocalNull report a failed transfer as 0, which is also the value Init presets as
        /// the return, so a 0 result covers both a failed transfer and a server result of 0.
        /// </summary>
        public static Byte GetGlobalComment(int Index, int ChIndex, ref string Value) {
            s_70405_70406 b = new s_70405_70406();
            b.Init(M_GetGlobalComment, eDataDir.d_out);
            b.Index_Data = Index; b.Ch_Data = ChIndex;
            // On failure Value is left as the caller passed it.
            if (!VELRETORInternal.Interface.TransferData(ref b)) return 0;
            Value = b.Comment_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// Sends Value as the new comment. The marshaller copies it into the fixed 64-character
        /// field, so at most 63 characters plus the terminating null are sent, and longer text is
        /// cut.
        /// </summary>
        public static Byte SetGlobalComment(int Index, int ChIndex, String Value) {
            s_70405_70406 b = new s_70405_70406();
            b.Init(M_SetGlobalComment, eDataDir.d_in);
            b.Index_Data = Index; b.Ch_Data = ChIndex;
            b.Comment_Data = Value;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return 0;
            return b.Return_Data;
        }

        /// <summary>
        /// Reads only the numeric value of a global variable, with no null flag, using the
        /// four-parameter value layout. A failure returns 0 and leaves Value unchanged.
        /// </summary>
        public static Byte GetGlobalValue(int Index, int ChIndex, ref Double Value) {
            s_70407_70408 b = new s_70407_70408();
            b.Init(M_GetGlobalValue, eDataDir.d_out);
            b.Index_Data = Index; b.Ch_Data = ChIndex;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return 0;
            Value = b.Value_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// Writes only the value and leaves the null flag alone, because the null flag has its own
        /// request, 70410.
        /// </summary>
        public static Byte SetGlobalValue(int Index, int ChIndex, Double Value) {
            s_70407_70408 b = new s_70407_70408();
            b.Init(M_SetGlobalValue, eDataDir.d_in);
            b.Index_Data = Index; b.Ch_Data = ChIndex;
            b.Value_Data = Value;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return 0;
            return b.Return_Data;
        }

        /// <summary>
        /// Reads only the null flag of a global variable. Together with GetGlobalValue it splits
        /// into two requests what GetMacroGlobalVar moves in one.
        /// </summary>
        public static Byte GetGlobalNull(int Index, int ChIndex, ref Byte Null) {
            s_70409_70410 b = new s_70409_70410();
            b.Init(M_GetGlobalNull, eDataDir.d_out);
            b.Index_Data = Index; b.Ch_Data = ChIndex;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return 0;
            Null = b.Null_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// Writes only the null flag; it returns 0 when the transfer fails.
        /// </summary>
        public static Byte SetGlobalNull(int Index, int ChIndex, Byte Null) {
            s_70409_70410 b = new s_70409_70410();
            b.Init(M_SetGlobalNull, eDataDir.d_in);
            b.Index_Data = Index; b.Ch_Data = ChIndex;
            b.Null_Data = Null;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return 0;
            return b.Return_Data;
        }

        /// <summary>
        /// Local version of the value accessor: the same pattern as GetGlobalValue plus a Level
        /// input, which is why it has five parameters.
        /// </summary>
        public static Byte GetLocalValue(int Index, int Level, int ChIndex, ref Double Value) {
            s_70411_70412 b = new s_70411_70412();
            b.Init(M_GetLocalValue, eDataDir.d_out);
            b.Index_Data = Index; b.Level_Data = Level; b.Ch_Data = ChIndex;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return 0;
            Value = b.Value_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// Writes a local value selected by index, level and channel, and sends no null flag.
        /// </summary>
        public static Byte SetLocalValue(int Index, int Level, int ChIndex, Double Value) {
            s_70411_70412 b = new s_70411_70412();
            b.Init(M_SetLocalValue, eDataDir.d_in);
            b.Index_Data = Index; b.Level_Data = Level; b.Ch_Data = ChIndex;
            b.Value_Data = Value;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return 0;
            return b.Return_Data;
        }

        /// <summary>
        /// Null-flag counterpart of GetLocalValue; the flag is a single byte, declared with
        /// sizeof(Byte) in the header.
        /// </summary>
        public static Byte GetLocalNull(int Index, int Level, int ChIndex, ref Byte Null) {
            s_70413_70414 b = new s_70413_70414();
            b.Init(M_GetLocalNull, eDataDir.d_out);
            b.Index_Data = Index; b.Level_Data = Level; b.Ch_Data = ChIndex;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return 0;
            Null = b.Null_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// Writes only the local null flag and returns the server's byte result, or 0 on a failed
        /// transfer.
        /// </summary>
        public static Byte SetLocalNull(int Index, int Level, int ChIndex, Byte Null) {
            s_70413_70414 b = new s_70413_70414();
            b.Init(M_SetLocalNull, eDataDir.d_in);
            b.Index_Data = Index; b.Level_Data = Level; b.Ch_Data = ChIndex;
            b.Null_Data = Null;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return 0;
            return b.Return_Data;
        }

        /// <summary>
        /// Reads a system variable selected by iMacroVal on channel iChIdx. iNumbOfVal is sent as
        /// an input; one double and one null byte come back through the refs. Returns -1 on a
        /// failed transfer.
        /// </summary>
        public static Int32 GetSysByVal(Int32 iMacroVal, Int32 iChIdx, ref double oValues, ref Byte oNull, Int32 iNumbOfVal) {
            s_70415 b = new s_70415();
            b.Init();
            // The parameterless Init fixes the method id and all directions, since this layout
            // serves GetSysByVal alone.
            b.MacroVal_Data = iMacroVal; b.Ch_Data = iChIdx; b.NumbOfVal_Data = iNumbOfVal;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return -1;
            oValues = b.Value_Data;
            oNull = b.Null_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// Same request shape as GetSysByVal, but the variable is chosen by name. The name is cut
        /// to 63 characters by the fixed-length field.
        /// </summary>
        public static Int32 GetSysByName(String iName, Int32 iChIdx, ref double oValues, ref Byte oNull, Int32 iNumbOfVal) {
            s_70416 b = new s_70416();
            b.Init();
            b.Name_Data = iName; b.Ch_Data = iChIdx; b.NumbOfVal_Data = iNumbOfVal;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return -1;
            oValues = b.Value_Data;
            oNull = b.Null_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// Wire layout for ids 70401 and 70402. Each parameter is a sParData header directly
        /// followed by its data, and sequential layout keeps that order in memory, so the receiver
        /// must expect exactly this field order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_70401_70402 {
            public sBuffData MethodID;
            public sParData Index_Head;
            public Int32 Index_Data;
            public sParData Level_Head;
            public Int32 Level_Data;
            public sParData Ch_Head;
            public Int32 Ch_Data;
            public sParData Value_Head;
            public Double Value_Data;
            public sParData Null_Head;
            public Byte Null_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init(UInt32 iMethod, eDataDir iDir) {
                MethodID.MethodID = iMethod;
                // Six pairs: index, level, channel, value, null and return. The count includes the
                // return slot.
                MethodID.NumOfParams = 6;
                Index_Head = P(eDataDir.d_in, sizeof(Int32));
                Level_Head = P(eDataDir.d_in, sizeof(Int32));
                Ch_Head = P(eDataDir.d_in, sizeof(Int32));
                // Only value and null take the caller's direction, d_out for reads and d_in for
                // writes; the three selectors are always inputs.
                Value_Head = P(iDir, sizeof(Double));
                Null_Head = P(iDir, sizeof(Byte));
                Return_Head = P(eDataDir.d_ret, sizeof(Int32));
                // Preset so that the field holds -1 unless the exchange overwrites it.
                Return_Data = -1;
            }
        }

        /// <summary>
        /// The local layout without the Level pair, so NumOfParams drops to 5. GetMacroGlobalVar,
        /// SetMacroGlobalVar and SetSysByVal all use it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_70403_70417 {
            public sBuffData MethodID;
            public sParData Index_Head;
            public Int32 Index_Data;
            public sParData Ch_Head;
            public Int32 Ch_Data;
            public sParData Value_Head;
            public Double Value_Data;
            public sParData Null_Head;
            public Byte Null_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init(UInt32 iMethod, eDataDir iDir) {
                MethodID.MethodID = iMethod;
                MethodID.NumOfParams = 5;
                Index_Head = P(eDataDir.d_in, sizeof(Int32));
                Ch_Head = P(eDataDir.d_in, sizeof(Int32));
                Value_Head = P(iDir, sizeof(Double));
                Null_Head = P(iDir, sizeof(Byte));
                Return_Head = P(eDataDir.d_ret, sizeof(Int32));
                Return_Data = -1;
            }
        }

        /// <summary>
        /// Comment layout. The return here is a single byte, matching the Byte result of its two
        /// methods.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_70405_70406 {
            public sBuffData MethodID;
            public sParData Index_Head;
            public Int32 Index_Data;
            public sParData Ch_Head;
            public Int32 Ch_Data;
            public sParData Comment_Head;
            /// <summary>
            /// ByValTStr places the string inline as 64 UTF-16 characters, which is 128 bytes and
            /// matches the length declared in Comment_Head.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CommentLen)]
            public string Comment_Data;
            public sParData Return_Head;
            public Byte Return_Data;
            public void Init(UInt32 iMethod, eDataDir iDir) {
                MethodID.MethodID = iMethod;
                MethodID.NumOfParams = 4;
                Index_Head = P(eDataDir.d_in, sizeof(Int32));
                Ch_Head = P(eDataDir.d_in, sizeof(Int32));
                Comment_Head = P(iDir, CommentLen * 2);
                // Starts from an empty string so the string field is not null when the struct is
                // marshalled for a read.
                Comment_Data = "";
                // The return is one byte, so its header declares sizeof(Byte) rather than the four
                // bytes used in the Int32 layouts.
                Return_Head = P(eDataDir.d_ret, sizeof(Byte));
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Value-only layout for 70407 and 70408: index, channel, an 8-byte value and a byte
        /// return.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_70407_70408 {
            public sBuffData MethodID;
            public sParData Index_Head;
            public Int32 Index_Data;
            public sParData Ch_Head;
            public Int32 Ch_Data;
            public sParData Value_Head;
            public Double Value_Data;
            public sParData Return_Head;
            public Byte Return_Data;
            public void Init(UInt32 iMethod, eDataDir iDir) {
                MethodID.MethodID = iMethod;
                MethodID.NumOfParams = 4;
                Index_Head = P(eDataDir.d_in, sizeof(Int32));
                Ch_Head = P(eDataDir.d_in, sizeof(Int32));
                Value_Head = P(iDir, sizeof(Double));
                Return_Head = P(eDataDir.d_ret, sizeof(Byte));
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Null-only layout for 70409 and 70410. It matches the value layout, with a byte in place
        /// of the double.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_70409_70410 {
            public sBuffData MethodID;
            public sParData Index_Head;
            public Int32 Index_Data;
            public sParData Ch_Head;
            public Int32 Ch_Data;
            public sParData Null_Head;
            public Byte Null_Data;
            public sParData Return_Head;
            public Byte Return_Data;
            public void Init(UInt32 iMethod, eDataDir iDir) {
                MethodID.MethodID = iMethod;
                MethodID.NumOfParams = 4;
                Index_Head = P(eDataDir.d_in, sizeof(Int32));
                Ch_Head = P(eDataDir.d_in, sizeof(Int32));
                Null_Head = P(iDir, sizeof(Byte));
                Return_Head = P(eDataDir.d_ret, sizeof(Byte));
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Local value layout for 70411 and 70412: the global value layout with a Level input added
        /// after Index.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_70411_70412 {
            public sBuffData MethodID;
            public sParData Index_Head;
            public Int32 Index_Data;
            public sParData Level_Head;
            public Int32 Level_Data;
            public sParData Ch_Head;
            public Int32 Ch_Data;
            public sParData Value_Head;
            public Double Value_Data;
            public sParData Return_Head;
            public Byte Return_Data;
            public void Init(UInt32 iMethod, eDataDir iDir) {
                MethodID.MethodID = iMethod;
                MethodID.NumOfParams = 5;
                Index_Head = P(eDataDir.d_in, sizeof(Int32));
                Level_Head = P(eDataDir.d_in, sizeof(Int32));
                Ch_Head = P(eDataDir.d_in, sizeof(Int32));
                Value_Head = P(iDir, sizeof(Double));
                Return_Head = P(eDataDir.d_ret, sizeof(Byte));
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Local null layout for 70413 and 70414: index, level, channel, the null byte and a byte
        /// return.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_70413_70414 {
            public sBuffData MethodID;
            public sParData Index_Head;
            public Int32 Index_Data;
            public sParData Level_Head;
            public Int32 Level_Data;
            public sParData Ch_Head;
            public Int32 Ch_Data;
            public sParData Null_Head;
            public Byte Null_Data;
            public sParData Return_Head;
            public Byte Return_Data;
            public void Init(UInt32 iMethod, eDataDir iDir) {
                MethodID.MethodID = iMethod;
                MethodID.NumOfParams = 5;
                Index_Head = P(eDataDir.d_in, sizeof(Int32));
                Level_Head = P(eDataDir.d_in, sizeof(Int32));
                Ch_Head = P(eDataDir.d_in, sizeof(Int32));
                Null_Head = P(iDir, sizeof(Byte));
                Return_Head = P(eDataDir.d_ret, sizeof(Byte));
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Layout of GetSysByVal. NumbOfVal comes after the two output pairs, so the header order,
        /// not the argument order of GetSysByVal, decides where each item sits.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_70415 {
            public sBuffData MethodID;
            public sParData MacroVal_Head;
            public Int32 MacroVal_Data;
            public sParData Ch_Head;
            public Int32 Ch_Data;
            public sParData Value_Head;
            public Double Value_Data;
            public sParData Null_Head;
            public Byte Null_Data;
            public sParData NumbOfVal_Head;
            public Int32 NumbOfVal_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init() {
                MethodID.MethodID = M_GetSysByVal;
                MethodID.NumOfParams = 6;
                MacroVal_Head = P(eDataDir.d_in, sizeof(Int32));
                Ch_Head = P(eDataDir.d_in, sizeof(Int32));
                // Value and null are fixed outputs here, since this struct only reads.
                Value_Head = P(eDataDir.d_out, sizeof(Double));
                Null_Head = P(eDataDir.d_out, sizeof(Byte));
                NumbOfVal_Head = P(eDataDir.d_in, sizeof(Int32));
                Return_Head = P(eDataDir.d_ret, sizeof(Int32));
                Return_Data = -1;
            }
        }

        /// <summary>
        /// Same as s_70415, with the numeric selector replaced by a 64-character name field.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_70416 {
            public sBuffData MethodID;
            public sParData Name_Head;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NameLen)]
            public string Name_Data;
            public sParData Ch_Head;
            public Int32 Ch_Data;
            public sParData Value_Head;
            public Double Value_Data;
            public sParData Null_Head;
            public Byte Null_Data;
            public sParData NumbOfVal_Head;
            public Int32 NumbOfVal_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init() {
                MethodID.MethodID = M_GetSysByName;
                MethodID.NumOfParams = 6;
                // 64 characters at 2 bytes each gives 128, the inline size of Name_Data.
                Name_Head = P(eDataDir.d_in, NameLen * 2);
                Ch_Head = P(eDataDir.d_in, sizeof(Int32));
                Value_Head = P(eDataDir.d_out, sizeof(Double));
                Null_Head = P(eDataDir.d_out, sizeof(Byte));
                NumbOfVal_Head = P(eDataDir.d_in, sizeof(Int32));
                Return_Head = P(eDataDir.d_ret, sizeof(Int32));
                Return_Data = -1;
            }
        }
    }
}
