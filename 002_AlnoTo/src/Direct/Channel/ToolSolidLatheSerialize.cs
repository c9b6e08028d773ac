// Method ids 71701..71724 are not known from the kernel: they are free ids in the numbering of the
// channel area (715xx ToolSolid mill, 717xx is unused there). Signatures as in ToolSolidLatheDLL.cs.
using System;
using System.Runtime.InteropServices;
using static AlnoTo.InterfaceConfig;

namespace AlnoTo.Direct.Channel {
    /// <summary>
    /// This class execute the call to server for serialize functions of the lathe tool geometry
    /// </summary>
    internal static class ToolSolidLatheSerialize {
        /// <summary>
        /// Method ids for the lathe tool requests; each odd id reads and the following even id
        /// writes the same item. Ids 71701 to 71706 carry an Int32 value, 71707 to 71722 a double,
        /// and 71723 and 71724 the whole record.
        /// </summary>
        const UInt32 M_GetType = 71701, M_SetType = 71702, M_GetToolDir = 71703, M_SetToolDir = 71704,
                     M_GetTypeSub = 71705, M_SetTypeSub = 71706, M_GetThickness = 71707, M_SetThickness = 71708,
                     M_GetDiameter = 71709, M_SetDiameter = 71710, M_GetCutWidth = 71711, M_SetCutWidth = 71712,
                     M_GetCutLength = 71713, M_SetCutLength = 71714, M_GetFormAngle = 71715, M_SetFormAngle = 71716,
                     M_GetLengthExtraC = 71717, M_SetLengthExtraC = 71718, M_GetLengthExtraD = 71719,
                     M_SetLengthExtraD = 71720, M_GetLengthExtraE = 71721, M_SetLengthExtraE = 71722,
                     M_GetAllData = 71723, M_SetAllData = 71724;

        /// <summary>
        /// Same header builder as for the macro variable requests: a direction plus the byte length
        /// of the data that follows.
        /// </summary>
        static sParData P(eDataDir iDir, int iLength) {
            sParData p = new sParData();
            p.Dir = iDir;
            p.Length = iLength;
            return p;
        }

        /// <summary>
        /// Enum values travel as Int32. The current value is copied into v, passed by ref to GetInt
        /// and cast back. If the transfer fails GetInt leaves v untouched, so Value keeps what the
        /// caller passed, and -1 is returned.
        /// </summary>
        public static Int32 GetType(Int32 chIndex, Int32 offsetIndex, ref ToolSolid.eToolSolidType Value) {
            Int32 v = (Int32)Value;
            Int32 r = GetInt(M_GetType, chIndex, offsetIndex, ref v);
            Value = (ToolSolid.eToolSolidType)v;
            return r;
        }
        /// <summary>
        /// Casts the enum to Int32 before the shared integer write.
        /// </summary>
        public static Int32 SetType(Int32 chIndex, Int32 offsetIndex, ToolSolid.eToolSolidType Value) { return SetInt(M_SetType, chIndex, offsetIndex, (Int32)Value); }

        public static Int32 GetToolDir(Int32 chIndex, Int32 offsetIndex, ref ToolSolidLathe.eSolidToolDir Value) {
            Int32 v = (Int32)Value;
            Int32 r = GetInt(M_GetToolDir, chIndex, offsetIndex, ref v);
            Value = (ToolSolidLathe.eSolidToolDir)v;
            return r;
        }
        public static Int32 SetToolDir(Int32 chIndex, Int32 offsetIndex, ToolSolidLathe.eSolidToolDir Value) { return SetInt(M_SetToolDir, chIndex, offsetIndex, (Int32)Value); }

        /// <summary>
        /// The tool sub type is already an Int32, so it goes straight to the integer helpers.
        /// </summary>
        public static Int32 GetToolTypeSub(Int32 chIndex, Int32 offsetIndex, ref Int32 Value) { return GetInt(M_GetTypeSub, chIndex, offsetIndex, ref Value); }
        public static Int32 SetToolTypeSub(Int32 chIndex, Int32 offsetIndex, Int32 Value) { return SetInt(M_SetTypeSub, chIndex, offsetIndex, Value); }

        /// <summary>
        /// Each double property pairs its get id with its set id on the shared double layout, and
        /// only the method id differs. For example, GetDiameter sends 71709 and SetDiameter sends
        /// 71710.
        /// </summary>
        public static Int32 GetThickness(Int32 chIndex, Int32 offsetIndex, ref Double Value) { return GetDouble(M_GetThickness, chIndex, offsetIndex, ref Value); }
        public static Int32 SetThickness(Int32 chIndex, Int32 offsetIndex, Double Value) { return SetDouble(M_SetThickness, chIndex, offsetIndex, Value); }
        public static Int32 GetDiameter(Int32 chIndex, Int32 offsetIndex, ref Double Value) { return GetDouble(M_GetDiameter, chIndex, offsetIndex, ref Value); }
        public static Int32 SetDiameter(Int32 chIndex, Int32 offsetIndex, Double Value) { return SetDouble(M_SetDiameter, chIndex, offsetIndex, Value); }
        public static Int32 GetCutWidth(Int32 chIndex, Int32 offsetIndex, ref Double Value) { return GetDouble(M_GetCutWidth, chIndex, offsetIndex, ref Value); }
        public static Int32 SetCutWidth(Int32 chIndex, Int32 offsetIndex, Double Value) { return SetDouble(M_SetCutWidth, chIndex, offsetIndex, Value); }
        public static Int32 GetCutLength(Int32 chIndex, Int32 offsetIndex, ref Double Value) { return GetDouble(M_GetCutLength, chIndex, offsetIndex, ref Value); }
        public static Int32 SetCutLength(Int32 chIndex, Int32 offsetIndex, Double Value) { return SetDouble(M_SetCutLength, chIndex, offsetIndex, Value); }
        public static Int32 GetFormAngle(Int32 chIndex, Int32 offsetIndex, ref Double Value) { return GetDouble(M_GetFormAngle, chIndex, offsetIndex, ref Value); }
        public static Int32 SetFormAngle(Int32 chIndex, Int32 offsetIndex, Double Value) { return SetDouble(M_SetFormAngle, chIndex, offsetIndex, Value); }
        public static Int32 GetLengthExtraC(Int32 chIndex, Int32 offsetIndex, ref Double Value) { return GetDouble(M_GetLengthExtraC, chIndex, offsetIndex, ref Value); }
        public static Int32 SetLengthExtraC(Int32 chIndex, Int32 offsetIndex, Double Value) { return SetDouble(M_SetLengthExtraC, chIndex, offsetIndex, Value); }
        public static Int32 GetLengthExtraD(Int32 chIndex, Int32 offsetIndex, ref Double Value) { return GetDouble(M_GetLengthExtraD, chIndex, offsetIndex, ref Value); }
        public static Int32 SetLengthExtraD(Int32 chIndex, Int32 offsetIndex, Double Value) { return SetDouble(M_SetLengthExtraD, chIndex, offsetIndex, Value); }
        public static Int32 GetLengthExtraE(Int32 chIndex, Int32 offsetIndex, ref Double Value) { return GetDouble(M_GetLengthExtraE, chIndex, offsetIndex, ref Value); }
        public static Int32 SetLengthExtraE(Int32 chIndex, Int32 offsetIndex, Double Value) { return SetDouble(M_SetLengthExtraE, chIndex, offsetIndex, Value); }

        /// <summary>
        /// Shared integer read: chIndex and offsetIndex select the tool entry, and Value comes back
        /// through the ref.
        /// </summary>
        static Int32 GetInt(UInt32 iMethod, Int32 chIndex, Int32 offsetIndex, ref Int32 Value) {
            s_71701_71706 b = new s_71701_71706();
            b.Init(iMethod, eDataDir.d_out);
            b.chIndex_Data = chIndex;
            b.offsetIndex_Data = offsetIndex;
            // A false result from TransferData returns -1 before Value is written.
            if (!VELRETORInternal.Interface.TransferData(ref b)) return -1;
            Value = b.Value_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// Integer write. The value header is marked d_in, so the value is sent and only the
        /// server's return comes back.
        /// </summary>
        static Int32 SetInt(UInt32 iMethod, Int32 chIndex, Int32 offsetIndex, Int32 Value) {
            s_71701_71706 b = new s_71701_71706();
            b.Init(iMethod, eDataDir.d_in);
            b.chIndex_Data = chIndex;
            b.offsetIndex_Data = offsetIndex;
            b.Value_Data = Value;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return -1;
            return b.Return_Data;
        }

        /// <summary>
        /// Double counterparts of GetInt and SetInt, using the layout with an 8-byte value slot;
        /// the result convention is the same.
        /// </summary>
        static Int32 GetDouble(UInt32 iMethod, Int32 chIndex, Int32 offsetIndex, ref Double Value) {
            s_71707_71722 b = new s_71707_71722();
            b.Init(iMethod, eDataDir.d_out);
            b.chIndex_Data = chIndex;
            b.offsetIndex_Data = offsetIndex;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return -1;
            Value = b.Value_Data;
            return b.Return_Data;
        }

        static Int32 SetDouble(UInt32 iMethod, Int32 chIndex, Int32 offsetIndex, Double Value) {
            s_71707_71722 b = new s_71707_71722();
            b.Init(iMethod, eDataDir.d_in);
            b.chIndex_Data = chIndex;
            b.offsetIndex_Data = offsetIndex;
            b.Value_Data = Value;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return -1;
            return b.Return_Data;
        }

        /// <summary>
        /// Reads every geometry item of one tool entry in a single request instead of eleven
        /// separate calls. The refs are written only when the transfer succeeds; on failure each
        /// keeps its incoming value and -1 is returned.
        /// </summary>
        public static Int32 GetAllData(Int32 chIndex, Int32 offsetIndex, ref ToolSolid.eToolSolidType oToolType,
                                       ref ToolSolidLathe.eSolidToolDir oToolDir, ref Int32 oToolSubType,
                                       ref Double oThickness, ref Double oDiameter, ref Double oFormAngle,
                                       ref Double oCutWidth, ref Double oCutLength,
                                       ref Double oExtraC, ref Double oExtraD, ref Double oExtraE) {
            s_71723_71724 b = new s_71723_71724();
            b.Init(M_GetAllData, eDataDir.d_out);
            b.chIndex_Data = chIndex;
            b.offsetIndex_Data = offsetIndex;
            // Init marks all eleven data headers d_out, so only the two selectors are sent as
            // inputs.
            if (!VELRETORInternal.Interface.TransferData(ref b)) return -1;
            oToolType = b.ToolType_Data; oToolDir = b.ToolDir_Data; oToolSubType = b.ToolSubType_Data;
            oThickness = b.Thickness_Data; oDiameter = b.Diameter_Data; oFormAngle = b.FormAngle_Data;
            oCutWidth = b.CutWidth_Data; oCutLength = b.CutLength_Data;
            oExtraC = b.ExtraC_Data; oExtraD = b.ExtraD_Data; oExtraE = b.ExtraE_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// Writes the whole record in one request, with iInnerDia going into the Diameter slot.
        /// Returns -1 on a failed transfer, otherwise the server's return.
        /// </summary>
        public static Int32 SetAllData(Int32 chIndex, Int32 offsetIndex, ToolSolid.eToolSolidType iToolType,
                                       ToolSolidLathe.eSolidToolDir iToolDir, Int32 iToolSubType,
                                       Double iThickness, Double iInnerDia, Double iFormAngle,
                                       Double iCutWidth, Double iCutLength,
                                       Double iExtraC, Double iExtraD, Double iExtraE) {
            s_71723_71724 b = new s_71723_71724();
            b.Init(M_SetAllData, eDataDir.d_in);
            b.chIndex_Data = chIndex;
            b.offsetIndex_Data = offsetIndex;
            b.ToolType_Data = iToolType; b.ToolDir_Data = iToolDir; b.ToolSubType_Data = iToolSubType;
            b.Thickness_Data = iThickness; b.Diameter_Data = iInnerDia; b.FormAngle_Data = iFormAngle;
            b.CutWidth_Data = iCutWidth; b.CutLength_Data = iCutLength;
            b.ExtraC_Data = iExtraC; b.ExtraD_Data = iExtraD; b.ExtraE_Data = iExtraE;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return -1;
            return b.Return_Data;
        }

        /// <summary>
        /// Integer layout for 71701 to 71706: the channel and offset selectors, a 4-byte value and
        /// an Int32 return.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_71701_71706 {
            public sBuffData MethodID;
            public sParData chIndex_Head;
            public Int32 chIndex_Data;
            public sParData offsetIndex_Head;
            public Int32 offsetIndex_Data;
            public sParData Value_Head;
            public Int32 Value_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init(UInt32 iMethod, eDataDir iDir) {
                MethodID.MethodID = iMethod;
                // Four pairs: channel, offset, value and return.
                MethodID.NumOfParams = 4;
                chIndex_Head = P(eDataDir.d_in, sizeof(Int32));
                offsetIndex_Head = P(eDataDir.d_in, sizeof(Int32));
                Value_Head = P(iDir, sizeof(Int32));
                Return_Head = P(eDataDir.d_ret, sizeof(Int32));
                Return_Data = -1;
            }
        }

        /// <summary>
        /// Double layout for 71707 to 71722. It is identical to the integer layout except for the
        /// 8-byte value slot.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_71707_71722 {
            public sBuffData MethodID;
            public sParData chIndex_Head;
            public Int32 chIndex_Data;
            public sParData offsetIndex_Head;
            public Int32 offsetIndex_Data;
            public sParData Value_Head;
            public Double Value_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init(UInt32 iMethod, eDataDir iDir) {
                MethodID.MethodID = iMethod;
                MethodID.NumOfParams = 4;
                chIndex_Head = P(eDataDir.d_in, sizeof(Int32));
                offsetIndex_Head = P(eDataDir.d_in, sizeof(Int32));
                Value_Head = P(iDir, sizeof(Double));
                Return_Head = P(eDataDir.d_ret, sizeof(Int32));
                Return_Data = -1;
            }
        }

        /// <summary>
        /// Whole-record layout: two selectors and eleven data pairs in the order type, direction,
        /// sub type, thickness, diameter, form angle, cut width, cut length, extra C, D and E,
        /// followed by the return.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_71723_71724 {
            public sBuffData MethodID;
            public sParData chIndex_Head;
            public Int32 chIndex_Data;
            public sParData offsetIndex_Head;
            public Int32 offsetIndex_Data;
            public sParData ToolType_Head;
            public ToolSolid.eToolSolidType ToolType_Data;
            public sParData ToolDir_Head;
            public ToolSolidLathe.eSolidToolDir ToolDir_Data;
            public sParData ToolSubType_Head;
            public Int32 ToolSubType_Data;
            public sParData Thickness_Head;
            public Double Thickness_Data;
            public sParData Diameter_Head;
            public Double Diameter_Data;
            public sParData FormAngle_Head;
            public Double FormAngle_Data;
            public sParData CutWidth_Head;
            public Double CutWidth_Data;
            public sParData CutLength_Head;
            public Double CutLength_Data;
            public sParData ExtraC_Head;
            public Double ExtraC_Data;
            public sParData ExtraD_Head;
            public Double ExtraD_Data;
            public sParData ExtraE_Head;
            public Double ExtraE_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init(UInt32 iMethod, eDataDir iDir) {
                MethodID.MethodID = iMethod;
                // Two selectors, eleven data items and one return give 14 pairs.
                MethodID.NumOfParams = 14;
                chIndex_Head = P(eDataDir.d_in, sizeof(Int32));
                offsetIndex_Head = P(eDataDir.d_in, sizeof(Int32));
                // The two enum fields are declared as 4 bytes, so for the headers to match the
                // data the enums' underlying type has to stay the size of an Int32.
                ToolType_Head = P(iDir, sizeof(Int32));
                ToolDir_Head = P(iDir, sizeof(Int32));
                ToolSubType_Head = P(iDir, sizeof(Int32));
                Thickness_Head = P(iDir, sizeof(Double));
                Diameter_Head = P(iDir, sizeof(Double));
                FormAngle_Head = P(iDir, sizeof(Double));
                CutWidth_Head = P(iDir, sizeof(Double));
                CutLength_Head = P(iDir, sizeof(Double));
                ExtraC_Head = P(iDir, sizeof(Double));
                ExtraD_Head = P(iDir, sizeof(Double));
                ExtraE_Head = P(iDir, sizeof(Double));
                // Preset to -1, so the field stays -1 unless the exchange fills it in.
                Return_Head = P(eDataDir.d_ret, sizeof(Int32));
                Return_Data = -1;
            }
        }
    }
}
