/*
 * Defines the spindle servo parameter group. The constructor registers per-range tuning values,
 * single control flags and a three-character spindle axis name, each with its number, limits, unit
 * and help id. defValue fills in per-spindle defaults. Elements are addressed by parameter number
 * minus 701 (709 → 8, 742 → 41, 817 → 116), so the numbering here and the indices in defValue and
 * SetVal must change together. SetVal stores a value through the base class, copies range-1 Inpos
 * into Params.Spindle and keeps the three axis-name characters consistent.
 */
using System;
using System.Windows.Forms;

namespace CalvoLio
{
    using Params_I = AlnoTo.Direct.Parameters.Params;
    using AlnoTo.Parameters;
    using  TelmeDor;

    /// <summary>
    /// Each value slot (valIndex) of an element is one spindle, as defValue loops over
    /// Config.NumberOfSpindles.
    /// </summary>
    class SpindleServo : GroupElements
    {
        public SpindleServo(uint _hlpId)
            : base("Spindle Servo", 120)
        {

            // Each per-range block starts eight numbers after the previous block or single
            // (701..708, 709, 710..717), so range i takes block start + i and more than eight
            // ranges would run into the next number. All ranges of one block share one help id.
            for (uint i = 0; i < Config.NumberOfRanges; i++)
            {
                // With i = 0 this adds "R1 Spindle Gain" as number 701, limited to 0..1000.
                Add("R" + (i + 1) + " Spindle Gain", (701 + (uint)i), Params_I.parFamily.PRM_FAM_SPINDLEPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId, 0, 1000, 1, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_SpdlServoControlUnit, TypeCode.Double);
                Add("R" + (i + 1) + " S Time Constant1", (710 + (uint)i), Params_I.parFamily.PRM_FAM_SPINDLEPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId +2, 0, 10, (byte)0, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_S_TimeConst, TypeCode.Double);
                Add("R" + (i + 1) + " S Time Constant2", (718 + (uint)i), Params_I.parFamily.PRM_FAM_SPINDLEPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId +3, 0, 10, (byte)0, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_S_TimeConst, TypeCode.Double);
                // Dead time uses the same time-constant dimension as TC1 and TC2 but is limited to
                // 0..0.01.
                Add("R" + (i + 1) + " S Dead Time", (726 + (uint)i), Params_I.parFamily.PRM_FAM_SPINDLEPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId + 4, 0, 0.01, (byte)0, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_S_TimeConst, TypeCode.Double);
                Add("R" + (i + 1) + " S Feedforward", (734 + (uint)i), Params_I.parFamily.PRM_FAM_SPINDLEPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId + 5, 0, 1, (byte)0, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_NULL, TypeCode.Double);
                // Inpos occupies 744..751 (indices 43..50). Only range 1 (index 43) is copied into
                // Params.Spindle by SetVal.
                Add("R" + (i + 1) + " S Inpos", (744 + (uint)i), Params_I.parFamily.PRM_FAM_SPINDLEPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId + 8, 0, 100000000, 1, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_POS_MAX, TypeCode.Double);
                Add("R" + (i + 1) + " S Time Constant3", (753 + (uint)i), Params_I.parFamily.PRM_FAM_SPINDLEPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId + 10, 0, 10, (byte)0, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_S_TimeConst, TypeCode.Double);
                Add("R" + (i + 1) + " S Serrl1", (761 + (uint)i), Params_I.parFamily.PRM_FAM_SPINDLEPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId + 11, 0, 100000000, 1, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_POS_MAX, TypeCode.Double);
                Add("R" + (i + 1) + " S Serrl2", (769 + (uint)i), Params_I.parFamily.PRM_FAM_SPINDLEPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId + 12, 0, 100000000, 1, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_POS_MAX, TypeCode.Double);
                Add("R" + (i + 1) + " S Serrl3", (777 + (uint)i), Params_I.parFamily.PRM_FAM_SPINDLEPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId + 13, 0, 100000000, 1, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_POS_MAX, TypeCode.Double);
                Add("R" + (i + 1) + " S Synchr K", (785 + (uint)i), Params_I.parFamily.PRM_FAM_SPINDLEPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId + 14, 0, 100000, 1, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_SYNC_PGAIN, TypeCode.Double);
                Add("R" + (i + 1) + " S Time Constant4", (793 + (uint)i), Params_I.parFamily.PRM_FAM_SPINDLEPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId + 15, 0, 10, 1, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_S_TimeConst, TypeCode.Double);
                Add("R" + (i + 1) + " S OrientSpeed", (801 + (uint)i), Params_I.parFamily.PRM_FAM_SPINDLEPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId + 16, 0, 100000, 0, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_SensorSpeed, TypeCode.Double);
                // Backlash is stored as a double but capped at Int32.MaxValue.
                Add("R" + (i + 1) + " S BackLash", (809 + (uint)i), Params_I.parFamily.PRM_FAM_SPINDLEPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId + 17, 0, 2147483647, 0, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_SYNC_PGAIN, TypeCode.Double);
            }

            // Single value 709 sits between the gain block and the TC1 block, so its index is 8.
            Add("S Position Drift Compensation", 709, Params_I.parFamily.PRM_FAM_SPINDLEPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId + 1, 0, 10, (byte)0, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_S_TimeConst, TypeCode.Double);

            // Only bits 5..7 are named. The limit 0xE0 = 224 (128 + 64 + 32) is exactly those
            // three bits set.
            Add("Spindle Servo Control", 742, Params_I.parFamily.PRM_FAM_SPINDLEPARAM, Params_I.parType.PRM_TYPE_BitArray, _hlpId + 6, 0, 0xE0, 0, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_NULL, TypeCode.Byte);
            // Index 41 is number 742, the element just added.
            this[41].AddResVal(7, "OPN");
            this[41].AddResVal(6, "CIR");
            this[41].AddResVal(5, "MON");


            // Bits 0 and 1 are named, and the limit 3 means both are set. This element is index
            // 42.
            Add("Spindle Feedforward Control", 743, Params_I.parFamily.PRM_FAM_SPINDLEPARAM, Params_I.parType.PRM_TYPE_BitArray, _hlpId + 7, 0, 3, 1, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_NULL, TypeCode.Byte);
            this[42].AddResVal(0, "FFE");
            this[42].AddResVal(1, "FFR");

            // Number 752, index 51, which defValue sets to 0.5.
            Add("S Inpos Timout", 752, Params_I.parFamily.PRM_FAM_SPINDLEPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId + 9, 0, 100, 1, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_S_TimeConst, TypeCode.Double);

            // First axis-name character, stored as a character code. 0 means not used and 'A'..'C'
            // are 65..67, hence the upper limit 67.
            Add("Spindle Axis Name1", 817, Params_I.parFamily.PRM_FAM_SPINDLEPARAM, Params_I.parType.PRM_TYPE_Number, _hlpId + 18, 0, 67, 0, Params_I.parEffect.PRM_MASK_NORMAL, Params_I.parDim.PRM_DIM_NULL, TypeCode.UInt32);
            this[116].AddResVal(0, CalvoLio_Resource.Table_NotUsed);
            // Each letter is listed under its character code and displayed as the letter itself.
            for (char i = 'A'; i <= 'C'; i++)
                this[116].AddResVal(Convert.ToInt32(i), i.ToString());

            // The second and third characters go up to 90, the code of 'Z'.
            Add("Spindle Axis Name2", 818, Params_I.parFamily.PRM_FAM_SPINDLEPARAM, Params_I.parType.PRM_TYPE_Number, _hlpId + 19, 0, 90, 0, Params_I.parEffect.PRM_MASK_NORMAL, Params_I.parDim.PRM_DIM_NULL, TypeCode.UInt32);
            Add("Spindle Axis Name3", 819, Params_I.parFamily.PRM_FAM_SPINDLEPARAM, Params_I.parType.PRM_TYPE_Number, _hlpId + 20, 0, 90, 0, Params_I.parEffect.PRM_MASK_NORMAL, Params_I.parDim.PRM_DIM_NULL, TypeCode.UInt32);
            this[117].AddResVal(0, CalvoLio_Resource.Table_NotUsed);
            this[118].AddResVal(0, CalvoLio_Resource.Table_NotUsed);

            // Digits are listed under their character codes 48..57, so i = 5 is stored as 53 and
            // shown as "5".
            for (int i = 0; i < 10; i++)
            {
                this[117].AddResVal(i + 48, i.ToString());
                this[118].AddResVal(i + 48, i.ToString());
            }

            // Letters 65..90 complete the list with 0 and the digits. SetVal narrows this list
            // through ResFilter.
            for (char i = 'A'; i <= 'Z'; i++)
            {
                this[117].AddResVal(Convert.ToInt32(i), i.ToString());
                this[118].AddResVal(Convert.ToInt32(i), i.ToString());
            }

            // Numbers 820..824 are indices 119..123. They are declared PRM_TYPE_Real but carry
            // UInt32, Double or Int32 type codes.
            Add("Start M of Spnd. Pos.", 820, Params_I.parFamily.PRM_FAM_SPINDLEPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId + 21, 0, 100000, 2, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_NULL, TypeCode.UInt32);
            Add("No. of M Code for Spnd. Pos.", 821, Params_I.parFamily.PRM_FAM_SPINDLEPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId + 22, 0, 100000, 2, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_NULL, TypeCode.UInt32);
            Add("Basic Angle of Spnd. Pos.", 822, Params_I.parFamily.PRM_FAM_SPINDLEPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId + 23, 0, 100000, 2, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_DEGREE, TypeCode.Double);
            Add("M Code for Closing S Loop.", 823, Params_I.parFamily.PRM_FAM_SPINDLEPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId + 25, 0, 100000, 2, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_NULL, TypeCode.UInt32);
            // EnDat round number accepts the full signed 32-bit range.
            Add("EnDat Round number", 824, Params_I.parFamily.PRM_FAM_SPINDLEPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId + 26, Int32.MinValue, Int32.MaxValue, 0, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_NULL, TypeCode.Int32);
        }

        /// <summary>
        /// Writes default strings into every spindle slot. Most values are 0, and the exceptions
        /// are listed at their lines.
        /// </summary>
        protected override void defValue()
        {
            for (int i = 0; i < Config.NumberOfSpindles; i++)
            {
                // Index 8 is 709, the position drift compensation.
                this[8].SetVal(i, "0");

                this[41].SetVal(i, "0");
                this[42].SetVal(i, "0");
                // Index 51 is 752, the Inpos timeout.
                this[51].SetVal(i, "0.5");

                // All three axis-name characters default to 0, the not-used entry.
                this[116].SetVal(i, "0");
                this[117].SetVal(i, "0");
                this[118].SetVal(i, "0");
                // Indices 119..121 are 820..822: start M 100, count 36, basic angle 10.
                this[119].SetVal(i, "100");
                this[120].SetVal(i, "36");
                this[121].SetVal(i, "10");
                this[122].SetVal(i, "0");
                this[123].SetVal(i, "0");

                // j selects the range inside each block, so this[0 + j] is number 701 + j; gains
                // default to 16.66.
                for (int j = 0; j < Config.NumberOfRanges; j++)
                {
                    this[0 + j].SetVal(i, "16.66");
                    this[9 + j].SetVal(i, "0");
                    this[17 + j].SetVal(i, "0");
                    this[25 + j].SetVal(i, "0");
                    this[33 + j].SetVal(i, "0");
                    // 43 + j is S Inpos (744 + j), default 0.01.
                    this[43 + j].SetVal(i, "0.01");
                    this[52 + j].SetVal(i, "0");
                    // 60, 68 and 76 are the Serrl1..3 blocks (761, 769, 777), with defaults 0.01,
                    // 0.05 and 1.
                    this[60 + j].SetVal(i, "0.01");
                    this[68 + j].SetVal(i, "0.05");
                    this[76 + j].SetVal(i, "1");

                    this[84 + j].SetVal(i, "0");      // S Synchr K = 0
                    this[92 + j].SetVal(i, "0");      // S Time Constant4 = 0
                    // 100 + j is 801 + j.
                    this[100 + j].SetVal(i, "300");      //orient speed
                    this[108 + j].SetVal(i, "0");
                }
            }
        }

        /// <summary>
        /// Calls the base store first so the ReadParam calls below read the new value, then applies
        /// side effects by element index. listIndex selects the element and valIndex the spindle.
        /// </summary>
        public override void SetVal(int listIndex, int valIndex, string value)
        {
            base.SetVal(listIndex, valIndex, value);

            if (listIndex == 43)
            {
                // Only range-1 Inpos is copied. If Double.Parse rejects the text, the exception is
                // swallowed and Params.Spindle keeps its old value, although the base store has
                // already taken the new one.
                try
                {
                    Params.Spindle[valIndex].Inpos =
                        Double.Parse(value, nfi);
                }
                catch { }
            }

            // value is the stored code as text, so its first character tells codes apart: "0" is
            // not used, while 65..67 start with '6'. An empty string would make value[0] throw.
            if (listIndex == 116)
            {
                // Clearing the first character resets both later characters and limits their lists
                // to the not-used entry, so a name cannot have a gap.
                if (value[0] == '0')
                {
                    this[117].SetVal(valIndex, "0");
                    this[118].SetVal(valIndex, "0");
                    this[117].ResFilter[valIndex] = "Idx = 0";
                    this[118].ResFilter[valIndex] = "Idx = 0";
                }
                else
                {
                    // Only the second character is reopened. The third stays locked until a second
                    // character is chosen.
                    this[117].ResFilter[valIndex] = "";
                }
            }
            // Any change to the second character resets the third to not used.
            if (listIndex == 117)
            {
                this[118].SetVal(valIndex, "0");
                // The first digit of the code decides the filter. "0" keeps the third locked.
                // Letter codes 65..90 start with '6'..'9' and open the full list. Digit codes
                // 48..57 start with '4' or '5' and allow only Idx <= 57, i.e. not used or a digit.
                // So "65" ('A') opens everything, while "50" ('2') allows digits only.
                if (value[0] == '0')
                    this[118].ResFilter[valIndex] = "Idx = 0";
                else if (value[0] > '5')
                    this[118].ResFilter[valIndex] = "";
                else
                    this[118].ResFilter[valIndex] = "Idx <= 57";
            }

            // Rebuilds Name2 from the display text of the three characters and stops at the first
            // not-used one. A, 1, not used gives "A1", and a not-used first character gives "".
            if (listIndex >= 116 && listIndex <= 118)
            {
                string result = this[116].ReadParam(valIndex, Params_I.ePrmSrc.PRM_CURR, true);

                if (result != CalvoLio_Resource.Table_NotUsed)
                {
                    string result1 = this[117].ReadParam(valIndex, Params_I.ePrmSrc.PRM_CURR, true);

                    if (result1 != CalvoLio_Resource.Table_NotUsed)
                    {
                        result += result1;

                        string result2 = this[118].ReadParam(valIndex, Params_I.ePrmSrc.PRM_CURR, true);

                        if (result2 != CalvoLio_Resource.Table_NotUsed)
                            result += result2;
                    }
                }
                else result = "";
                Params.Spindle[valIndex].Name2 = result;
            }
        }
    }
}
