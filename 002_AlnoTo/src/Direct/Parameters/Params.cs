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
            Machine = 2,
            // CalvoLio's words (006): other spellings, then its own sources
            OUT_SRC_INIT = User, WorkDirectory = User, FILE = User, OUT_SRC_RT = Machine, ACT = Machine, PRM_CURR = Machine,
            ReadFromBuffer = 3, CPP = 4, prmVELRETOR = 5,
            // SeldeDex's word (008): the value set in force, the machine one (1402 is read so elsewhere)
            Set = Machine,
            // PelnoZo's words (021): the user and machine sets, then the default value
            dat = User, read = Machine, MCSP = Machine, DEF = 6, default1 = DEF,
            // SELRADOR's words (025): the parameter file's value, the value in force in the kernel
            SourceParamOnly = User, SourceRTOnly = Machine,
            // JALDERIO's word (015): the machine set, channel-indexed
            PrmSrcMaChannel = Machine
        };

        public enum ePrmCaller : sbyte {
            PLC = 4,  // Motion:     0000 0100
            HMI = 8,  // HMI:        0000 1000
            TM_Viewer = HMI, Internal = 16 // CalvoLio (006): the viewer is the HMI; its own internal writes: 0001 0000
        };

        public enum parEffect { Restart, MCHOff, Immediately, NotUsed, NCRetractWaitReq, ReadOnly,
            // CalvoLio's words (006): other spellings, then its own effects
            Immediate = Immediately, peImmediatly = Immediately, OUT_IMMEDIATELY = Immediately, ACTIVE_IMMEDIATELY = Immediately, READ_ONLY = ReadOnly,
            Direct = 6, realtime, PRM_MASK_DYNAMIC, onRUN, peGCODE, SVCONTROL, Par, NoRead, None, CHN, onLineEffect, HMI_N, ACTIVE_ON_START, ACTIVE_ON_POWER_ON,
            Reset, HMI_N_NOCHANGE, APPLY_BY_USER, onRESET, NewConfig, REJECT, Mch, peNone, peOnText, peDNC, Block, REJECT_AT_NULL, PHYSIC, SERVO_CYCLE, Rt,
            PRM_MASK_NORMAL, ef_reserved, peVELRETOR, noEffect, ef_updNcData, NoStop, Never, Imported, Hot, Hidden, All };

        public enum parType { Table, TextBox, Check, Radio,
            // CalvoLio's words (006): other spellings, then its own types
            text = TextBox, check = Check, CheckBox = Check, DIALOG_BIT = Check, DIALOG_RADIO = Radio,
            EU = 4, coord, PRM_TYPE_Real, pt1, ptDouble, ALL, Dbl, DOUBLE, DIALOG_LENGTH, Float, Pos, Axis, NUMERIC, Double, uintValue, FLOAT64, UNSIGNED8,
            UNSIGNED1, Normal, Int, Bit, ptInt, hexValue, Integer, opt, Channel, ASCII_LIST, UINT, value, pt0, PRM_TYPE_Number, pt2, ptResinb1,
            PRM_TYPE_BitArray, Na, List, tParamBinary, RANGE, IU, Byte, BYTE, intValue, UInt, Select, ReadOnly, Global, Choice, BIT };

        public enum parFamily { Channel, Axis, Spindle, MchGr, Common, Drives, AxisAnalog, HandWheel, Analog,
            // CalvoLio's words (006), each another name of the family whose count of values its group uses
            // (tFam*: by the letter that CalvoLio's .par export writes: A axis, L channel, S spindle, T group, P common, H handwheel)
            AXIS = Axis, Axes = Axis, axis = Axis, AXE = Axis, PRM_FAM_AXIS = Axis, PRM_GEN = Axis, AxStd = Axis, Axgeo = Axis, coordinate = Axis, Ctrl = Axis,
            DOUBLE_PAR = Axis, pfG5 = Axis, refPointFamily = Axis, pfInDCode = Axis, tFamLeftHand = Axis,
            CHANNEL = Channel, Channels = Channel, CH = Channel, PRM_CH = Channel, CHAN_PAR = Channel, PRM_FAM_GENERALPARAM = Channel, unit = Channel,
            COMPENSATIONS = Channel, configFamily = Channel, Default = Channel, NCU = Channel, other = Channel, pfG5_1 = Channel, Prog = Channel,
            UINT32_PAR = Channel, tFamAxis = Channel, pfCompForLim = Channel,
            SPINDLE = Spindle, Spindles = Spindle, SPINDLE_PAR = Spindle, PRM_FAM_SPINDLEPARAM = Spindle, Machine = Spindle, pfS = Spindle, RangeStd = Spindle,
            tFamSChan = Spindle, GROUP = MchGr, MachineGroup = MchGr, PRM_MGL = MchGr, tFamSpindle = MchGr,
            COMMON = Common, general = Common, System = Common, PCU = Common, pfAllFam = Common, pfEmulator = Common, tFamTSm = Common,
            Drive = Drives, SpecPrm = Drives, All = AxisAnalog, PRM_FAM_USERSYMBANALOG = AxisAnalog,
            PLC_HW = HandWheel, PLC_HNDL = HandWheel, Plc = HandWheel, tFamHandRT = HandWheel };

        public enum parDim { None, Pos, Speed, SpeedS, Angle, Ramp, Acc, SAcc, Time, Gain, G95, Rate, Volt, Impulse, Surf, Rev, Jerk, TimeMic, RotSpeed, Torque, Mass, Inertia,
            // CalvoLio's words (006): other spellings (dim_*: by the unit CalvoLio shows for each), then its own dimensions
            dim_mm = Pos, dim_mmmin = Speed, dim_mmss = Acc, dim_Grad = Angle, dim_GradminS = SAcc, dim_GradS = Ramp, dim_min = SpeedS, dim_Sec = Time,
            dim_msec = TimeMic, dim_s = Gain, dim_mmrev = G95, dim_percent = Rate, dim_volt = Volt, dim_imp = Impulse, dim_GradMin = RotSpeed, dim_mom = Torque,
            dim_kg = Mass, dim_kgm = Inertia, dim_mmsp = Surf, dim_rev = Rev, dim_mms3 = Jerk, noDim = None, pdNone = None, PRM_DIM_NULL = None, length = Pos,
            Length = Pos, LENGTH = Pos, dimLength = Pos, angle = Angle, accel = Acc, jerk = Jerk, percent = Rate, Percent = Rate, GAIN = Gain, Surface = Surf,
            InertiaBaseUnit = Inertia, dimTime = Time,
            ANY = 22, Na, ONE, PRM_DIM_Radius, pdCoordinate, DIM_0, Uint, PositionBaseUnit, pdVel, speed_s, pdDoNotUseD, MEASUREMENT, n, RACK, POSITION, AXIS,
            integer, pdRotation, TorqueBaseUnitEff, VELOCITY_DIVIDE, SpndSpeed, Positional, PRM_DIM_S_TimeConst, WeightBaseUnit, Deg, pdSpeed, pdDoNotUseForm,
            pdAng, pdPercent, VELOCITY_MULTIPLY, PRM_DIM_POS_MAX, lin, SpndSp, SlopeBaseUnitSq, Increment, AngleBaseUnit, timeConst, pdVelRot, pdTau, pdAcc,
            SpndRd, PRM_DIM_SYNC_PGAIN, s, pdVelRotBase, pdSpeed_of_Rotation, pdGain, ms, dimCount, angAccel, SCALAR,
            PRM_DIM_SpdlServoControlUnit, PRM_DIM_SensorSpeed, PRM_DIM_DEGREE, ND, Decimal, Angular }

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
