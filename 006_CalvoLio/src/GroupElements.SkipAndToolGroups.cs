/*
 * Defines two parameter groups for the editor, SkipFunction and ToolManagement, both derived from
 * GroupElements. Each constructor passes a group title and a number to the base, then calls Add
 * once per parameter with its name, parameter number, family, type, help id, limits, effect,
 * dimension and storage type. Parameter number and help id both rise by one per entry, so entry k
 * has help id _hlpId + k. ASCII_LIST and RANGE entries then get named values through AddResVal on
 * their index. Each defValue override writes start values as strings, one per channel, axis or
 * spindle depending on the entry's family.
 */
using System;
using System.Windows.Forms;
using AlnoTo.Direct.Parameters;
using TelmeDor;
using MiriRel;
using CalvoLio;
using GalveNia;

namespace CalvoLio
{
    /// <summary>
    /// Group of parameters 3000 to 3019: sensor inputs and configuration of G31 and G36/G37,
    /// approach and alarm distances, tool and workpiece setter inputs and coordinate systems, and a
    /// servo limit.
    /// </summary>
    internal class SkipFunction : GroupElements
    {
        public SkipFunction(uint _hlpId)
            : base("Skip Function", 19)
        {
            // Sensor inputs accept 0 to 8 and are stored as UInt32, as are the setter inputs
            // further down.
            this.Add("Sensor Input of G31", 3000, Params.parFamily.UINT32_PAR, Params.parType.ALL, _hlpId, 0, 8, 1, Params.parEffect.ACTIVE_ON_START, Params.parDim.ANY, TypeCode.UInt32);
            // this[1] below is this entry, the second Add call; all this[...] indexes follow the
            // Add order, so inserting an entry in the middle shifts every later index, including
            // the fixed 17, 18 and 19 in defValue.
            this.Add("G31 Config", 3001, Params.parFamily.UINT32_PAR, Params.parType.ASCII_LIST, _hlpId + 1, 0, 3, 1, Params.parEffect.ACTIVE_ON_START, Params.parDim.ANY, TypeCode.Byte);
            this[1].AddResVal(0, "SKF");
            this.Add("Sensor Input of G36, G37", 3002, Params.parFamily.UINT32_PAR, Params.parType.ALL, _hlpId + 2, 0, 8, 1, Params.parEffect.ACTIVE_ON_START, Params.parDim.ANY, TypeCode.UInt32);
            // The maximum 7 equals 2^3 - 1 and matches the three names at 0, 1 and 2; the maximum
            // 3 of "Tool/WP Setter Config" matches its two names in the same way.
            this.Add("G36, G37 Config", 3003, Params.parFamily.UINT32_PAR, Params.parType.ASCII_LIST, _hlpId + 3, 0, 7, 1, Params.parEffect.ACTIVE_ON_START, Params.parDim.ANY, TypeCode.Byte);
            this[3].AddResVal(0, "TLF");
            this[3].AddResVal(1, "TMW");
            this[3].AddResVal(2, "TCA");
            // The distance entries accept the whole Double range, have dimension LENGTH and are
            // stored as Double although their family is UINT32_PAR, so defValue gives them
            // per-channel defaults of 0.
            this.Add("Rapid Distance", 3004, Params.parFamily.UINT32_PAR, Params.parType.ALL, _hlpId + 4, Double.MinValue, Double.MaxValue, 1, Params.parEffect.ACTIVE_ON_START, Params.parDim.LENGTH, TypeCode.Double);
            this.Add("Alarm Distance", 3005, Params.parFamily.UINT32_PAR, Params.parType.ALL, _hlpId + 5, Double.MinValue, Double.MaxValue, 1, Params.parEffect.ACTIVE_ON_START, Params.parDim.LENGTH, TypeCode.Double);
            this.Add("Rapid Distance X", 3006, Params.parFamily.UINT32_PAR, Params.parType.ALL, _hlpId + 6, Double.MinValue, Double.MaxValue, 1, Params.parEffect.ACTIVE_ON_START, Params.parDim.LENGTH, TypeCode.Double);
            this.Add("Alarm Distance X", 3007, Params.parFamily.UINT32_PAR, Params.parType.ALL, _hlpId + 7, Double.MinValue, Double.MaxValue, 1, Params.parEffect.ACTIVE_ON_START, Params.parDim.LENGTH, TypeCode.Double);
            this.Add("Rapid Distance Y", 3008, Params.parFamily.UINT32_PAR, Params.parType.ALL, _hlpId + 8, Double.MinValue, Double.MaxValue, 1, Params.parEffect.ACTIVE_ON_START, Params.parDim.LENGTH, TypeCode.Double);
            this.Add("Alarm Distance Y", 3009, Params.parFamily.UINT32_PAR, Params.parType.ALL, _hlpId + 9, Double.MinValue, Double.MaxValue, 1, Params.parEffect.ACTIVE_ON_START, Params.parDim.LENGTH, TypeCode.Double);
            this.Add("Rapid Distance Z", 3010, Params.parFamily.UINT32_PAR, Params.parType.ALL, _hlpId + 10, Double.MinValue, Double.MaxValue, 1, Params.parEffect.ACTIVE_ON_START, Params.parDim.LENGTH, TypeCode.Double);
            this.Add("Alarm Distance Z", 3011, Params.parFamily.UINT32_PAR, Params.parType.ALL, _hlpId + 11, Double.MinValue, Double.MaxValue, 1, Params.parEffect.ACTIVE_ON_START, Params.parDim.LENGTH, TypeCode.Double);
            this.Add("Sensor Input of Tool Setter S1", 3012, Params.parFamily.UINT32_PAR, Params.parType.ALL, _hlpId + 12, 0, 8, 1, Params.parEffect.ACTIVE_ON_START, Params.parDim.ANY, TypeCode.UInt32);
            this.Add("Sensor Input of Tool Setter S2", 3013, Params.parFamily.UINT32_PAR, Params.parType.ALL, _hlpId + 13, 0, 8, 1, Params.parEffect.ACTIVE_ON_START, Params.parDim.ANY, TypeCode.UInt32);
            this.Add("Sensor Input of Workpiece Setter S1", 3014, Params.parFamily.UINT32_PAR, Params.parType.ALL, _hlpId + 14, 0, 8, 1, Params.parEffect.ACTIVE_ON_START, Params.parDim.ANY, TypeCode.UInt32);
            this.Add("Sensor Input of Workpiece Setter S2", 3015, Params.parFamily.UINT32_PAR, Params.parType.ALL, _hlpId + 15, 0, 8, 1, Params.parEffect.ACTIVE_ON_START, Params.parDim.ANY, TypeCode.UInt32);
            this.Add("Tool/WP Setter Config", 3016, Params.parFamily.UINT32_PAR, Params.parType.ASCII_LIST, _hlpId + 16, 0, 3, 1, Params.parEffect.ACTIVE_ON_START, Params.parDim.ANY, TypeCode.Byte);
            this[16].AddResVal(0, "ONS");
            this[16].AddResVal(1, "WPS");
            // RANGE entries limited to 54..59; the loop below names each of these six values G54
            // to G59.
            this.Add("Coordinate System No. of S1", 3017, Params.parFamily.UINT32_PAR, Params.parType.RANGE, _hlpId + 17, 54, 59, 1, Params.parEffect.ACTIVE_ON_START, Params.parDim.ANY, TypeCode.UInt32);
            this.Add("Coordinate System No. of S2", 3018, Params.parFamily.UINT32_PAR, Params.parType.RANGE, _hlpId + 18, 54, 59, 1, Params.parEffect.ACTIVE_ON_START, Params.parDim.ANY, TypeCode.UInt32);
            // Runs for t = 0 and 1, naming the values of entries 17 and 18 alike.
            for (int t = 0; t < 2; t++)
            {
                this[17 + t].AddResVal(54, "G54");
                this[17 + t].AddResVal(55, "G55");
                this[17 + t].AddResVal(56, "G56");
                this[17 + t].AddResVal(57, "G57");
                this[17 + t].AddResVal(58, "G58");
                this[17 + t].AddResVal(59, "G59");
            }
            // The only DOUBLE_PAR entry of the group, limited to 0..1000000; defValue gives it
            // 0.5.
            this.Add("Servo Limit during Torque Limit Skip", 3019, Params.parFamily.DOUBLE_PAR, Params.parType.ALL, _hlpId + 19, 0, 1000000, 2, Params.parEffect.ACTIVE_ON_START, Params.parDim.LENGTH, TypeCode.Double);
        }
        /// <summary>
        /// Sets start values by family: UINT32_PAR entries get one value per channel and DOUBLE_PAR
        /// entries one per axis. Every entry of this group belongs to one of these two families, so
        /// each gets a default. With 2 channels and 3 axes, entry 17 receives "54" twice and entry
        /// 19 receives "0.5" three times.
        /// </summary>
        protected override void defValue()
        {
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].FamilyName == Params.parFamily.UINT32_PAR)
                {
                    for (int j = 0; j < Config.NumberOfChannels; j++)
                    {
                        // Entries 17 and 18 start at 54 because 0 lies outside their range 54..59;
                        // 54 is the value named G54.
                        if (i == 17 || i == 18)
                            this[i].SetVal(j, "54");
                        else
                            this[i].SetVal(j, "0");
                    }
                }
                if (this[i].FamilyName == Params.parFamily.DOUBLE_PAR)
                {
                    // Only entry 19 reaches this loop, so the "0" branch never applies here.
                    for (int k = 0; k < Config.NumberOfAxes; k++)
                    {
                        if (i == 19)
                            this[i].SetVal(k, "0.5");
                        else
                            this[i].SetVal(k, "0");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Group of parameters 2900 to 2924 for tool management, tool search, table size, magazines,
    /// pots, chains and matrices, spindle magazines and tool-related codes.
    /// </summary>
    internal class ToolManagement : GroupElements
    {
        public ToolManagement(uint _hlpId)
            : base("Tool Management", 25)
        {
            // Most entries of this group are CHAN_PAR; entries 1, 23 and 24 are UINT32_PAR and
            // entry 22 is SPINDLE_PAR, which decides how defValue fills them.
            this.Add("Tool M. Config", 2900, Params.parFamily.CHAN_PAR, Params.parType.ASCII_LIST, _hlpId, 0, 3, 1, Params.parEffect.ACTIVE_IMMEDIATELY, Params.parDim.ANY, TypeCode.Byte);
            this[0].AddResVal(0, "TMU");
            this[0].AddResVal(1, "TLN");
            // The maximum 255 equals 2^8 - 1 and matches the eight names at 0 to 7 below.
            this.Add("Search Config", 2901, Params.parFamily.UINT32_PAR, Params.parType.ASCII_LIST, _hlpId + 1, 0, 255, 1, Params.parEffect.ACTIVE_IMMEDIATELY, Params.parDim.ANY, TypeCode.Byte);
            this[1].AddResVal(0, "TCU");
            this[1].AddResVal(1, "TLC");
            this[1].AddResVal(2, "NM1");
            this[1].AddResVal(3, "NM2");
            this[1].AddResVal(4, "NM3");
            this[1].AddResVal(5, "NM4");
            this[1].AddResVal(6, "NMM");
            this[1].AddResVal(7, "TSP");
            // Table length and column counts are flagged ACTIVE_ON_POWER_ON, unlike the
            // configuration words above them.
            this.Add("Tool Management Table Length", 2902, Params.parFamily.CHAN_PAR, Params.parType.ALL, _hlpId + 2, 0, 1000, 1, Params.parEffect.ACTIVE_ON_POWER_ON, Params.parDim.ANY, TypeCode.UInt32);
            this.Add("No. of Custom Columns", 2903, Params.parFamily.CHAN_PAR, Params.parType.ALL, _hlpId + 3, 0, 20, 1, Params.parEffect.ACTIVE_ON_POWER_ON, Params.parDim.ANY, TypeCode.UInt32);
            this.Add("Custom Life Column No.", 2904, Params.parFamily.CHAN_PAR, Params.parType.ALL, _hlpId + 4, 0, 20, 1, Params.parEffect.ACTIVE_IMMEDIATELY, Params.parDim.ANY, TypeCode.UInt32);
            // The maximum 15 equals 2^4 - 1 and matches the four names at 0 to 3.
            this.Add("Magazin Config", 2905, Params.parFamily.CHAN_PAR, Params.parType.ASCII_LIST, _hlpId + 5, 0, 15, 1, Params.parEffect.ACTIVE_ON_POWER_ON, Params.parDim.ANY, TypeCode.Byte);
            this[5].AddResVal(0, "MT1");
            this[5].AddResVal(1, "MT2");
            this[5].AddResVal(2, "MT3");
            this[5].AddResVal(3, "MT4");
            // Pot, chain, row and column counts are bounded by Int32.MaxValue but stored as
            // UInt32.
            this.Add("Starting No. of Pots in Magazine 1", 2906, Params.parFamily.CHAN_PAR, Params.parType.ALL, _hlpId + 6, 0, Int32.MaxValue, 1, Params.parEffect.ACTIVE_ON_POWER_ON, Params.parDim.ANY, TypeCode.UInt32);
            this.Add("Starting No. of Pots in Magazine 2", 2907, Params.parFamily.CHAN_PAR, Params.parType.ALL, _hlpId + 7, 0, Int32.MaxValue, 1, Params.parEffect.ACTIVE_ON_POWER_ON, Params.parDim.ANY, TypeCode.UInt32);
            this.Add("Starting No. of Pots in Magazine 3", 2908, Params.parFamily.CHAN_PAR, Params.parType.ALL, _hlpId + 8, 0, Int32.MaxValue, 1, Params.parEffect.ACTIVE_ON_POWER_ON, Params.parDim.ANY, TypeCode.UInt32);
            this.Add("Starting No. of Pots in Magazine 4", 2909, Params.parFamily.CHAN_PAR, Params.parType.ALL, _hlpId + 9, 0, Int32.MaxValue, 1, Params.parEffect.ACTIVE_ON_POWER_ON, Params.parDim.ANY, TypeCode.UInt32);
            this.Add("No. of Pots in Chain 1", 2910, Params.parFamily.CHAN_PAR, Params.parType.ALL, _hlpId + 10, 0, Int32.MaxValue, 1, Params.parEffect.ACTIVE_ON_POWER_ON, Params.parDim.ANY, TypeCode.UInt32);
            this.Add("No. of Pots in Chain 2", 2911, Params.parFamily.CHAN_PAR, Params.parType.ALL, _hlpId + 11, 0, Int32.MaxValue, 1, Params.parEffect.ACTIVE_ON_POWER_ON, Params.parDim.ANY, TypeCode.UInt32);
            this.Add("No. of Pots in Chain 3", 2912, Params.parFamily.CHAN_PAR, Params.parType.ALL, _hlpId + 12, 0, Int32.MaxValue, 1, Params.parEffect.ACTIVE_ON_POWER_ON, Params.parDim.ANY, TypeCode.UInt32);
            this.Add("No. of Pots in Chain 4", 2913, Params.parFamily.CHAN_PAR, Params.parType.ALL, _hlpId + 13, 0, Int32.MaxValue, 1, Params.parEffect.ACTIVE_ON_POWER_ON, Params.parDim.ANY, TypeCode.UInt32);
            this.Add("No. of Rows in Matrix 1", 2914, Params.parFamily.CHAN_PAR, Params.parType.ALL, _hlpId + 14, 0, Int32.MaxValue, 1, Params.parEffect.ACTIVE_ON_POWER_ON, Params.parDim.ANY, TypeCode.UInt32);
            this.Add("No. of Columns in Matrix 1", 2915, Params.parFamily.CHAN_PAR, Params.parType.ALL, _hlpId + 15, 0, Int32.MaxValue, 1, Params.parEffect.ACTIVE_ON_POWER_ON, Params.parDim.ANY, TypeCode.UInt32);
            this.Add("No. of Rows in Matrix 2", 2916, Params.parFamily.CHAN_PAR, Params.parType.ALL, _hlpId + 16, 0, Int32.MaxValue, 1, Params.parEffect.ACTIVE_ON_POWER_ON, Params.parDim.ANY, TypeCode.UInt32);
            this.Add("No. of Columns in Matrix 2", 2917, Params.parFamily.CHAN_PAR, Params.parType.ALL, _hlpId + 17, 0, Int32.MaxValue, 1, Params.parEffect.ACTIVE_ON_POWER_ON, Params.parDim.ANY, TypeCode.UInt32);
            this.Add("No. of Rows in Matrix 3", 2918, Params.parFamily.CHAN_PAR, Params.parType.ALL, _hlpId + 18, 0, Int32.MaxValue, 1, Params.parEffect.ACTIVE_ON_POWER_ON, Params.parDim.ANY, TypeCode.UInt32);
            this.Add("No. of Columns in Matrix 3", 2919, Params.parFamily.CHAN_PAR, Params.parType.ALL, _hlpId + 19, 0, Int32.MaxValue, 1, Params.parEffect.ACTIVE_ON_POWER_ON, Params.parDim.ANY, TypeCode.UInt32);
            this.Add("No. of Rows in Matrix 4", 2920, Params.parFamily.CHAN_PAR, Params.parType.ALL, _hlpId + 20, 0, Int32.MaxValue, 1, Params.parEffect.ACTIVE_ON_POWER_ON, Params.parDim.ANY, TypeCode.UInt32);
            this.Add("No. of Columns in Matrix 4", 2921, Params.parFamily.CHAN_PAR, Params.parType.ALL, _hlpId + 21, 0, Int32.MaxValue, 1, Params.parEffect.ACTIVE_ON_POWER_ON, Params.parDim.ANY, TypeCode.UInt32);
            // The only SPINDLE_PAR entry; defValue fills it once per spindle, not per channel.
            this.Add("Spindle Magazines", 2922, Params.parFamily.SPINDLE_PAR, Params.parType.ASCII_LIST, _hlpId + 22, 0, 3, 1, Params.parEffect.ACTIVE_ON_POWER_ON, Params.parDim.ANY, TypeCode.Byte);
            this[22].AddResVal(0, "SPM");
            this[22].AddResVal(1, "SBY");
            // Back to UINT32_PAR for the last two entries, which defValue sets per channel
            // together with the CHAN_PAR entries.
            this.Add("No. of Offset Code", 2923, Params.parFamily.UINT32_PAR, Params.parType.ALL, _hlpId + 23, 0, Int32.MaxValue, 1, Params.parEffect.ACTIVE_IMMEDIATELY, Params.parDim.ANY, TypeCode.UInt32);
            this.Add("M Code of Particular T", 2924, Params.parFamily.UINT32_PAR, Params.parType.ALL, _hlpId + 24, 0, Int32.MaxValue, 1, Params.parEffect.ACTIVE_ON_START, Params.parDim.ANY, TypeCode.UInt32);
        }
        /// <summary>
        /// Writes "0" into every entry: entries 0 to 21, 23 and 24 per channel, entry 22 per
        /// spindle. With 2 channels and 1 spindle, entry 22 gets one value and each other entry
        /// two.
        /// </summary>
        protected override void defValue()
        {
            for (int i = 0; i < Config.NumberOfChannels; i++)
            {
                // The loop stops at 21 because entry 22 is indexed by spindle and is handled in
                // the second loop.
                for (int j = 0; j < 22; j++) this[j].SetVal(i, "0");
                this[23].SetVal(i, "0");
                this[24].SetVal(i, "0");
            }
            for (int i = 0; i < Config.NumberOfSpindles; i++)
                this[22].SetVal(i, "0");
        }
    }
}
