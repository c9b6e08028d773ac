namespace JALDERIO
{
    // Keys and ids of the NC data table (EtherCat.ncData) that maps slave entries to NC data.

    /// <summary>Columns of the NC data table: [Int32, Int32, Int32, String, Int32, bool, bool].</summary>
    public enum NcDataKeys { GRID = 0, GRNUM, ENTRYID, NAME, ENTLEN, ENTUSED, ISINPUT }

    /// <summary>Groups of the NC data tree (3 and 4: the master's inputs and outputs, 13: the diagnosis, written as numbers).</summary>
    public enum NcGrIdRootChilds
    {
        UNUSED_CHILDS = 0, NC = 1, AXIS_CTRL = 2, AXES = 5, AXES_HW = 6, CONTROLLERS = 7, KB2ECAT = 8, ISA104 = 9,
        ECAT_OUT = 10, ECAT_KB2 = 11
    }

    /// <summary>Length of an NC data entry in bytes (Group: a node without data).</summary>
    public enum NcEntLen { Group = 0, Byte = 1, Short = 2, Word = 2, Word3 = 6, DWord = 4, QWord = 8, Byte8 = 8, Int256_2 = 64, Byte64_40 = 64, Byte128_2 = 256 }

    /// <summary>Entry id of the unused entry and of the datagram length.</summary>
    public enum EntryByte { Unused = 0, DatagramLength }

    /// <summary>Entries of the NC group.</summary>
    public enum NcNcEntryId
    {
        NC_READY = 0, NC_OUTPUT, GP_INP, GP_OUT, HW_INPUT, HWAXISBITS, HWINCRBITS, HWMOVEBITS, LEDS, BEEP, SCAN_CODES,
        MACHIN_PUSH_BUTTONS, MAIN_SPINDLE, PNP_CODE, IBUTTON_SERIAL_NUMBER, YAXLEY
    }

    /// <summary>Entries of an axis.</summary>
    public enum AxesEntryId
    {
        CONTROL = 0, STATUS, SET_VALUE, SET_ACC_VALUE, ACT_POSITION, FINE_POSITION, ERROR, TIMESTAMP, MESSAGE_CODE, MESSAGE_DATA,
        EXT_DATA1, EXT_DATA2, EXT_DATA3, EXT_DATA4, EXT_DATA_OUT
    }

    /// <summary>Entries of a slave by its type (drive, hand wheel, probe, keyboard, NC symbols).</summary>
    public enum SlElId
    {
        DRV_Position = 0, DRV_DigIn, DRV_DigOut, DRV_TIMESLICE,
        HWH_X, HWH_Z,
        PRB_PosX, PRB_PosY, PRB_PosZ, PRB_StateMask, PRB_TrigNum, PRB_TrigNumStateMask, PRB_EdgeDelay, PRB_EdgeImpulse,
        KBS_BINARY_IN, KBS_ANALOG_IN, KBS_DIGIT1, KBD_BINARY_OUT, KBD_ANALOGSPARES, KBD_PROBE_EDGE_TN, KBD_PROBE_EDGE_CHANCES,
        NCSYM_NCRdy, NCSYM_MON, NCSYM_CtrlMode
    }

    /// <summary>Entries of the controllers group.</summary>
    public enum ControllersEntryId { TIME_SLICE = 0, IFC_CARDS_USED, IFC, IFC_ALL, AXES_USED, AXES, AXES_ALL, CPU_COMMAND, CPU_ESTATUS, DRV_STATUS }

    /// <summary>Entries of the axis control group.</summary>
    public enum NcAxisControllerEntryId { AXISBITS = 0, INCRBITS, MOVEBITS }

    /// <summary>Entries of the hardware axes group.</summary>
    public enum AxesHwEntryId { MON = 0, MON_ACK }

    /// <summary>Entries of the KB2ECAT group.</summary>
    public enum KB2_EcatEntryId { INPUT = 0, OUTPUT }

    /// <summary>Entries of the ECAT_KB2 group.</summary>
    public enum Kb2EcatEntryId { EC_CONTROL_WORD = 0, EC_STATUS_WORD }

    /// <summary>Entries of the ISA104 group.</summary>
    public enum Isa104EntryId { EC_CONTROL_WORD = 0, EC_STATUS_WORD, ANALOG_BIT_VALUE }

    /// <summary>Entry of the output devices group.</summary>
    public enum Out_DeviceEcatEntryId { OUTPUT = 0 }

    /// <summary>Entry of the input devices group.</summary>
    public enum In_DeviceEcatEntryId { INPUTS = 0 }
}
