namespace JALDERIO
{
    /// <summary>
    /// SoE parameter numbers (IDN) that the drive screens and the system report read.
    /// S-0-nnnn = nnnn, P-0-nnnn = 0x8000 + nnnn (the numbers are the ones the callers' texts name).
    /// </summary>
    public static class SoE
    {
        /// <summary>P-0-0020: drive description code (drive type).</summary>
        public const ushort IDN_PARAM_DRIVE_SERIAL = 0x8000 + 20;
        /// <summary>S-0-0030: manufacturer version (control software).</summary>
        public const ushort IDN_PARAM_CONTROL_SW_VER = 30;
        /// <summary>P-0-0030: control software version of drives without S-0-0030 (number not named by the callers; taken free).</summary>
        public const ushort IDN_PARAM_CONTROL_SW_VEREXT = 0x8000 + 30;
        /// <summary>S-0-0031: hardware version (power section).</summary>
        public const ushort IDN_PARAM_POWER_SECTION_VER = 31;
        /// <summary>P-0-0106: encoder type used for the position.</summary>
        public const ushort IDN_PARAM_POS_POT_USED = 0x8000 + 106;
        /// <summary>P-0-0085: motor description code.</summary>
        public const ushort IDN_PARAM_POWER_MOT_CHARACTERISTICS = 0x8000 + 85;
    }

    /// <summary>Drive parameters that DriveClick reads (P-0-nnnn = 0x8000 + nnnn).</summary>
    public enum IdnNumber : ushort
    {
        IDN_UPPER_LEVEL_P20 = 0x8000 + 20,
        IDN_UPPER_LEVEL_P84 = 0x8000 + 84,
        IDN_UPPER_LEVEL_P85 = 0x8000 + 85
    }
}
