using System;

namespace AlnoTo.Direct.Parameters {
    public class Params {
        public struct symbolNew {
            public UInt32 Number;      // search number
            public UInt32 Addr;        // xml / pdb address
            public parFamily family;  // family of the parameter
            public parType dialogType;    // Dialog type: Row, Text Box, CheckBox,...
            public UInt32 Help;        // Index in the toc structure of the help file
            public Int64 IntMinVal;    // only if it is integer number
            public Int64 IntMaxVal;    // only if it is integer number
            public Double DblMinVal;   // only if it is decimal point number
            public Double DblMaxVal;   // only if it is decimal point number
            public sbyte Security;     // security
            public parEffect effect;  // effect of the parameter
            public parDim dimension; // dimensional unit
            public System.TypeCode dataType;   // preferred data type
            public UInt32 ArrayMax;    // 0 <= Max array index < n
            public string Name;
        }

        public enum ePrmSrc : sbyte {
            User = 1,
            Machine = 2
        };

        public enum ePrmCaller : sbyte {
            PLC = 4,  // Motion:     0000 0100
            HMI = 8   // HMI:        0000 1000
        };

        public enum parEffect { Restart, MCHOff, Immediately, NotUsed, NCRetractWaitReq, ReadOnly };

        public enum parType { Table, TextBox, Check, Radio };

        public enum parFamily { Channel, Axis, Spindle, MchGr, Common, Drives, AxisAnalog, HandWheel };

        public enum parDim { None, Pos, Speed, SpeedS, Angle, Ramp, Acc, SAcc, Time, Gain, G95, Rate, Volt, Impulse, Surf, Rev, Jerk, TimeMic, RotSpeed, Torque, Mass, Inertia }

        public static void SetPlcFlag() { ParamsSerialize.SetPlcFlag(); }

        public static Int32 GetHead(UInt32 iNumber, ref symbolNew oData, ref IntPtr oParName) { return ParamsSerialize.GetHead(iNumber, ref oData, ref oParName); }

        public static Int32 GetGroup(UInt32 iNumber, ref Int32 oNumbOfParsInGroup, ref Int32 oHelpTOCIdx, ref IntPtr oGrName, ref Int32 oSaved) { return ParamsSerialize.GetGroup(iNumber, ref oNumbOfParsInGroup, ref oHelpTOCIdx, ref oGrName, ref oSaved); }

        public static Int32 GetInt64(UInt32 iPrmNum, UInt32 iIndex, ePrmSrc iSource, ref Int64 oData, ref TypeCode oType) { return ParamsSerialize.GetInt64(iPrmNum, iIndex, iSource, ref oData, ref oType); }

        public static Int32 GetDouble(UInt32 iPrmNum, UInt32 iIndex, ePrmSrc iSource, ref Double oData) { return ParamsSerialize.GetDouble(iPrmNum, iIndex, iSource, ref oData); }

        public static Int32 GetString(UInt32 iPrmNum, UInt32 iIndex, ePrmSrc iSource, ref string oData) { return ParamsSerialize.GetString(iPrmNum, iIndex, iSource, ref oData); }

        public static Int32 SetInt64(UInt32 iPrmNum, UInt32 iIndex, TypeCode iType, ePrmCaller iCaller, Int64 iData) { return ParamsSerialize.SetInt64(iPrmNum, iIndex, iCaller, iData, iType); }

        public static Int32 SetDouble(UInt32 iPrmNum, UInt32 iIndex, ePrmCaller iCaller, Double iData) { return ParamsSerialize.SetDouble(iPrmNum, iIndex, iCaller, iData); }

        public static Int32 SetString(UInt32 iPrmNum, UInt32 iIndex, string iData) { return ParamsSerialize.SetString(iPrmNum, iIndex, iData); }

        public static Int32 SaveAll() { return ParamsSerialize.SaveAll(); }

        public static Int32 SetImport(Boolean iStart) { return ParamsSerialize.SetImport(iStart); }
    }
}
