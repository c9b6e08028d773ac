using System;

namespace JALDERIO
{
    // The EtherCAT protocol types that the part's classes use (slave states and registers,
    // mailbox protocols, SoE attributes, CoE data types, request states).
    // Register and protocol values follow the EtherCAT and SoE/CoE specifications.

    /// <summary>Type of a slave device (index of the type list in VendorView; saved as Int32 in the slave file).</summary>
    public enum SlType
    {
        UNKNOWN = 0, KB2ECAT, ECAT_HEAD, ECAT_IN, ECAT_OUT, HWHEEL, DRIVE, ISA104, PROBE, ANALOG,
        ECAT_INOUT, BBOX, NCSYM, PWRMEAS, PID,
        // NC data groups (NCData)
        USRMEM, SYSVAR, CONST, COE
    }

    /// <summary>Physical layer of a slave port.</summary>
    public enum DevPhys { MII = 0, ETH, ETH_HS, ETH_LVDS, ETH_LVDS_HS, LVDS, HEAD }

    /// <summary>AL state (ESC register 0x0130).</summary>
    [Flags]
    public enum tALStatus : ushort
    {
        Init = 0x01, PreOp = 0x02, Bootstrap = 0x03, SafeOp = 0x04, Op = 0x08,
        AllStates = 0x0F, Error = 0x10
    }

    /// <summary>AL status code (ESC register 0x0134).</summary>
    public enum tALStCode : ushort { NoErr = 0x0000, ErrorSOE = 0x0045 }

    /// <summary>DL status (ESC register 0x0110).</summary>
    [Flags]
    public enum tDLStatus : ushort
    {
        LinkStatusPort0 = 0x0010, LinkStatusPort1 = 0x0020, LinkStatusPort2 = 0x0040, LinkStatusPort3 = 0x0080,
        LoopStatusPort0 = 0x0100, SignalDetectionPort0 = 0x0200, LoopStatusPort1 = 0x0400, SignalDetectionPort1 = 0x0800,
        LoopStatusPort2 = 0x1000, SignalDetectionPort2 = 0x2000, LoopStatusPort3 = 0x4000, SignalDetectionPort3 = 0x8000
    }

    /// <summary>Error counters of the ESC (registers 0x0300-0x0313), read as four values and shown per port.</summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
    public struct tCrcErr
    {
        // 0x0300-0x0307: invalid frame and RX error counter of each port
        [System.Runtime.InteropServices.FieldOffset(0)] public long val64_FP;
        [System.Runtime.InteropServices.FieldOffset(0)] public byte FrameErrCountPort0;
        [System.Runtime.InteropServices.FieldOffset(1)] public byte PhyErrCountPort0;
        [System.Runtime.InteropServices.FieldOffset(2)] public byte FrameErrCountPort1;
        [System.Runtime.InteropServices.FieldOffset(3)] public byte PhyErrCountPort1;
        [System.Runtime.InteropServices.FieldOffset(4)] public byte FrameErrCountPort2;
        [System.Runtime.InteropServices.FieldOffset(5)] public byte PhyErrCountPort2;
        [System.Runtime.InteropServices.FieldOffset(6)] public byte FrameErrCountPort3;
        [System.Runtime.InteropServices.FieldOffset(7)] public byte PhyErrCountPort3;
        // 0x0308-0x030B: forwarded RX error counters
        [System.Runtime.InteropServices.FieldOffset(8)] public int val32_FW;
        // 0x030C: processing unit error counter, 0x030D: PDI error counter
        [System.Runtime.InteropServices.FieldOffset(12)] public short val16_PE;
        [System.Runtime.InteropServices.FieldOffset(12)] public byte EPUErrorCounter;
        [System.Runtime.InteropServices.FieldOffset(13)] public byte PDIErrorCounter;
        // 0x0310-0x0313: lost link counter of each port
        [System.Runtime.InteropServices.FieldOffset(16)] public int val32_LL;
        [System.Runtime.InteropServices.FieldOffset(16)] public byte LostLinkCountPort0;
        [System.Runtime.InteropServices.FieldOffset(17)] public byte LostLinkCountPort1;
        [System.Runtime.InteropServices.FieldOffset(18)] public byte LostLinkCountPort2;
        [System.Runtime.InteropServices.FieldOffset(19)] public byte LostLinkCountPort3;
    }

    /// <summary>Mailbox protocols a slave supports (SII mailbox protocol word).</summary>
    [Flags]
    public enum MailProt : ushort { None = 0, AOE = 0x01, EOE = 0x02, COE = 0x04, FOE = 0x08, SOE = 0x10, VOE = 0x20 }

    /// <summary>Use of an FMMU / sync manager.</summary>
    public enum FMMUName { NotUsed = 0, Outputs, Inputs, MBoxOut, MBoxIn }

    /// <summary>State of a mailbox information request.</summary>
    public enum InfoState { NotExist = 0, Init, Idle, Work, Run, Rdy, Err, NotSupported }

    /// <summary>Which information of a CoE object a state belongs to.</summary>
    public enum InfoSelect { NotExist = 0, OD, ED, Value, SetValue, List }

    /// <summary>Communication state of an SoE parameter.</summary>
    public enum commStat { None = 0, Stat_Init, Stat_Reading, Stat_Writing, Stat_OK, Stat_Error }

    /// <summary>Elements of an SoE parameter (the element flags of the SoE header; above a byte: the part's own requests).</summary>
    [Flags]
    public enum attrReq
    {
        AllEmpty = 0, DataState = 0x01, Name = 0x02, Attribute = 0x04, Unit = 0x08, Min = 0x10, Max = 0x20, Value = 0x40,
        Default = 0x80, NameofIDN = 0x100, ErrorSave = 0x200, BGTask = 0x400
    }

    /// <summary>SoE attribute: data length (bits 16-18).</summary>
    public enum attrDataLen { Bit16 = 1, Bit32 = 2, Bit64 = 3, Bit8List = 4, Bit16List = 5, Bit32List = 6, Bit64List = 7 }

    /// <summary>SoE attribute: display format (bits 20-22).</summary>
    public enum attrDataType { Binary = 0, UnsigDec = 1, Decimal = 2, HexaDec = 3, Text = 4, IDN = 5, Float = 6, Undef = 7, Name = 8 }

    /// <summary>SoE data status of a parameter (procedure command acknowledge).</summary>
    [Flags]
    public enum dataStateVal { NotSet = 0, Set = 0x01, Enabled = 0x02, Executing = 0x04, Error = 0x08, Invalid = 0x100 }

    /// <summary>CoE value info of an entry description (ETG.1000.6), with the request kinds of a SDO read.</summary>
    [Flags]
    public enum CoEValueInfo : byte { Normal = 0x00, Integer = 0x01, Unit = 0x08, Def = 0x10, Min = 0x20, Max = 0x40, All = 0x78 }

    /// <summary>CoE data types (ETG.1000.6 codes) and the text formats a value is entered in.</summary>
    public enum CoEDataType : ushort
    {
        Bool = 0x0001, Int8 = 0x0002, Int16 = 0x0003, Int32 = 0x0004, UInt8 = 0x0005, UInt16 = 0x0006, UInt32 = 0x0007,
        Real32 = 0x0008, VisibleStr = 0x0009, OctetStr = 0x000A, UnicodeStr = 0x000B, Real64 = 0x0011,
        Int40 = 0x0012, Int48 = 0x0013, Int56 = 0x0014, UInt24 = 0x0016, UInt40 = 0x0018, UInt48 = 0x0019,
        UInt56 = 0x001A, UInt64 = 0x001B,
        Bit1 = 0x0030, Bit2 = 0x0031, Bit3 = 0x0032, Bit4 = 0x0033, Bit5 = 0x0034, Bit6 = 0x0035, Bit7 = 0x0036, Bit8 = 0x0037,
        // text formats
        Auto = 0xF000, Decimal, HexaDec, Binary, Text, Float, Boolean
    }

    /// <summary>Transition of a start-up command (ExtraFlag bits 1-4; bit 0 = fixed). PS = 12, SO = 22 and
    /// all (excluded) = 30 are the numbers the start-up import writes (ConfigurationView.BinaryAndTwinCATImport.cs); the others are free ones.</summary>
    [Flags]
    public enum ExtraFlags : byte
    {
        UNDEFINED = 0x00, IP = 0x02, PS = 0x0C, PI = 0x06, SP = 0x08, SO = 0x16, SI = 0x0A, OS = 0x0E, OP = 0x10, OI = 0x12,
        StateMask = 0x1E
    }

    /// <summary>Names of the start-up transitions (ExtraFlag &amp; 0x1E).</summary>
    public enum Transitions : byte
    {
        Undefined = 0x00, IP = 0x02, PS = 0x0C, PI = 0x06, SP = 0x08, SO = 0x16, SI = 0x0A, OS = 0x0E, OP = 0x10, OI = 0x12,
        Excluded = 0x1E
    }

    /// <summary>Steps of reading the SoE PDO lists S-0-0187 / S-0-0188.</summary>
    public enum getPDOInfState
    {
        State_Idle = 0, State_List_Request, State_CallBack, State_Error,
        S187_Attr_Req, S187_Attr_Resp, S187_IDN_Attr_Resp, S187_IDN_Name_Resp, S187_Value_Resp,
        S188_Attr_Req, S188_Attr_Resp, S188_IDN_Attr_Resp, S188_IDN_Name_Resp, S188_Value_Resp
    }

    /// <summary>State of a parameter download.</summary>
    public enum DownloadStateType { Undefinite = 0 }

    /// <summary>Tree view of a module group ("LIST" or "INFO").</summary>
    public enum eGroupTreeView { LIST = 0, INFO }

    /// <summary>A device type that the description hides (ESI HideType).</summary>
    public class hType
    {
        public string ProductCode;
        public string RevisionNum;
        public string DeviceType;
    }
}
