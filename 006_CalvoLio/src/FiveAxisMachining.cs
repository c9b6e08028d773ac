/*
 * Defines the 27 NCU-family settings of the five-axis machining group, along with their start
 * values and choice lists. The constructor registers each entry with Add in a fixed order, so an
 * entry's position is also the index used by this[...], AddResVal, SetResTable, defValue and
 * GetResTable. Inserting or reordering an Add call therefore shifts every later index. Help ids
 * run from _hlpId to _hlpId + 26 in the same order. defValue fills every channel with a start
 * value, and GetResTable sets the axis choice lists for the two rotary-axis number entries again
 * on each request.
 */
using System;

using System.Data;

using AlnoTo.Direct.Parameters;

using TelmeDor;

namespace CalvoLio
{
    /// <summary>
    /// The 27 passed to the base constructor equals the number of Add calls below, at indices 0
    /// through 26, so both must change together when entries are added or removed.
    /// </summary>
    internal class FiveAxisMachining : GroupElements
    {
        public FiveAxisMachining(uint _hlpId)
            : base("5 Axis Machining", 27)
        {
            // Index 0 has four named choices, 0 to 3, and the two numbers after the help id, 0 and
            // 3, span exactly those values.
            Add("Mechanical Type", 3200, Params.parFamily.NCU, Params.parType.UINT, _hlpId + 0, 0, 3, 0, Params.parEffect.PHYSIC, Params.parDim.n, TypeCode.UInt32);
            this[0].AddResVal(0, "Disable 5D");
            this[0].AddResVal(1, "Head-Head");
            this[0].AddResVal(2, "Table-Table");
            this[0].AddResVal(3, "Head-Table");

            // Index 1 has named choices that start at 1, matching the 1 after the help id, which
            // is why defValue seeds it with "1" rather than "0".
            Add("Tool Axis Direction", 3201, Params.parFamily.NCU, Params.parType.UINT, _hlpId + 1, 1, 3, 0, Params.parEffect.PHYSIC, Params.parDim.n, TypeCode.UInt32);
            this[1].AddResVal(1, "X axis direction");
            this[1].AddResVal(2, "Y axis direction");
            this[1].AddResVal(3, "Z axis direction");

            Add("Reference Angle1 ", 3202, Params.parFamily.NCU, Params.parType.DOUBLE, _hlpId + 2, 0, 360, 0, Params.parEffect.HMI_N, Params.parDim.Deg, TypeCode.Double);
            Add("Reference Angle2 ", 3203, Params.parFamily.NCU, Params.parType.DOUBLE, _hlpId + 3, 0, 360, 0, Params.parEffect.HMI_N, Params.parDim.Deg, TypeCode.Double);
            // Index 4 takes Config.NumberOfAxes in the slot where the enum entries pass their
            // highest choice, so that bound follows the configured axis count instead of a fixed
            // number.
            Add("No. of the 1st. Rot. Ax.", 3204, Params.parFamily.NCU, Params.parType.UINT, _hlpId + 4, 0, Config.NumberOfAxes, 0, Params.parEffect.HMI_N_NOCHANGE, Params.parDim.n, TypeCode.UInt32);
            // Its choices come from the axis-family table instead of fixed AddResVal labels, and
            // GetResTable repeats this call on every lookup for index 4.
            SetResTable(4, Params.parFamily.AXE);

            // Index 5 holds the same six choices that are repeated at index 9 for the second
            // rotary axis, so the two lists stay identical and start at 1 with no 0 choice.
            Add("Direction of the 1st. Rot. Ax.", 3205, Params.parFamily.NCU, Params.parType.UINT, _hlpId + 5, 1, 6, 0, Params.parEffect.PHYSIC, Params.parDim.n, TypeCode.UInt32);
            this[5].AddResVal(1, "around X axis");
            this[5].AddResVal(2, "around Y axis");
            this[5].AddResVal(3, "around Z axis");
            this[5].AddResVal(4, "XY plane around X axis");
            this[5].AddResVal(5, "YZ plane around Y axis");
            this[5].AddResVal(6, "ZX plane around Z axis");
            Add("Inclination Angle of the 1st. Rot. Ax.", 3206, Params.parFamily.NCU, Params.parType.DOUBLE, _hlpId + 6, 0, 360, 0, Params.parEffect.HMI_N, Params.parDim.Deg, TypeCode.Double);
            Add("Angle of the 1st. Rot. Ax.", 3207, Params.parFamily.NCU, Params.parType.DOUBLE, _hlpId + 7, 0, 360, 0, Params.parEffect.HMI_N, Params.parDim.Deg, TypeCode.Double);

            // Index 8 is handled like index 4: an axis-family choice table that GetResTable sets
            // again on request.
            Add("No. of the 2nd. Rot. Ax.", 3208, Params.parFamily.NCU, Params.parType.UINT, _hlpId + 8, 0, Config.NumberOfAxes, 0, Params.parEffect.HMI_N_NOCHANGE, Params.parDim.n, TypeCode.UInt32);
            SetResTable(8, Params.parFamily.AXE);

            Add("Direction of the 2nd. Rot. Ax.", 3209, Params.parFamily.NCU, Params.parType.UINT, _hlpId + 9, 1, 6, 0, Params.parEffect.PHYSIC, Params.parDim.n, TypeCode.UInt32);
            this[9].AddResVal(1, "around X axis");
            this[9].AddResVal(2, "around Y axis");
            this[9].AddResVal(3, "around Z axis");
            this[9].AddResVal(4, "XY plane around X axis");
            this[9].AddResVal(5, "YZ plane around Y axis");
            this[9].AddResVal(6, "ZX plane around Z axis");
            Add("Inclination Angle of the 2nd. Rot. Ax.", 3210, Params.parFamily.NCU, Params.parType.DOUBLE, _hlpId + 10, 0, 360, 0, Params.parEffect.HMI_N, Params.parDim.Deg, TypeCode.Double);
            Add("Angle of the 2nd. Rot. Ax.", 3211, Params.parFamily.NCU, Params.parType.DOUBLE, _hlpId + 11, 0, 360, 0, Params.parEffect.HMI_N, Params.parDim.Deg, TypeCode.Double);

            // Index 12 is a byte whose range runs 0 to 255, while only the values 0 to 7 carry
            // names; defValue starts it at 0.
            Add("5D Control", 3212, Params.parFamily.NCU, Params.parType.BYTE, _hlpId + 12, 0, 255, 0, Params.parEffect.HMI_N_NOCHANGE, Params.parDim.n, TypeCode.Byte);
            this[12].AddResVal(0, "IA1");
            this[12].AddResVal(1, "IA2");
            this[12].AddResVal(2, "RD1");
            this[12].AddResVal(3, "RD2");
            this[12].AddResVal(4, "BSE");
            this[12].AddResVal(5, "DPC");
            this[12].AddResVal(6, "WCS");
            this[12].AddResVal(7, "FOS");

            // Indices 13 to 24 accept the whole double range and pass 1 in the slot where the
            // angle and enum entries pass 0, all with the HMI_N_NOCHANGE effect.
            Add("Rotary Table Pos. X", 3213, Params.parFamily.NCU, Params.parType.DOUBLE, _hlpId + 13, double.MinValue, double.MaxValue, 1, Params.parEffect.HMI_N_NOCHANGE, Params.parDim.Length, TypeCode.Double);
            Add("Rotary Table Pos. Y", 3214, Params.parFamily.NCU, Params.parType.DOUBLE, _hlpId + 14, double.MinValue, double.MaxValue, 1, Params.parEffect.HMI_N_NOCHANGE, Params.parDim.Length, TypeCode.Double);
            Add("Rotary Table Pos. Z", 3215, Params.parFamily.NCU, Params.parType.DOUBLE, _hlpId + 15, double.MinValue, double.MaxValue, 1, Params.parEffect.HMI_N_NOCHANGE, Params.parDim.Length, TypeCode.Double);
            Add("Offset of 2nd. Rotary Table X", 3216, Params.parFamily.NCU, Params.parType.DOUBLE, _hlpId + 16, double.MinValue, double.MaxValue, 1, Params.parEffect.HMI_N_NOCHANGE, Params.parDim.Length, TypeCode.Double);
            Add("Offset of 2nd. Rotary Table Y", 3217, Params.parFamily.NCU, Params.parType.DOUBLE, _hlpId + 17, double.MinValue, double.MaxValue, 1, Params.parEffect.HMI_N_NOCHANGE, Params.parDim.Length, TypeCode.Double);
            Add("Offset of 2nd. Rotary Table Z", 3218, Params.parFamily.NCU, Params.parType.DOUBLE, _hlpId + 18, double.MinValue, double.MaxValue, 1, Params.parEffect.HMI_N_NOCHANGE, Params.parDim.Length, TypeCode.Double);

            Add("Offset between Tool Holder and 2nd. Rot. Ax. X", 3219, Params.parFamily.NCU, Params.parType.DOUBLE, _hlpId + 19, double.MinValue, double.MaxValue, 1, Params.parEffect.HMI_N_NOCHANGE, Params.parDim.Length, TypeCode.Double);
            Add("Offset between Tool Holder and 2nd. Rot. Ax. Y", 3220, Params.parFamily.NCU, Params.parType.DOUBLE, _hlpId + 20, double.MinValue, double.MaxValue, 1, Params.parEffect.HMI_N_NOCHANGE, Params.parDim.Length, TypeCode.Double);
            Add("Offset between Tool Holder and 2nd. Rot. Ax. Z", 3221, Params.parFamily.NCU, Params.parType.DOUBLE, _hlpId + 21, double.MinValue, double.MaxValue, 1, Params.parEffect.HMI_N_NOCHANGE, Params.parDim.Length, TypeCode.Double);

            Add("Offset between 2nd. and 1st. Rot. Ax. X", 3222, Params.parFamily.NCU, Params.parType.DOUBLE, _hlpId + 22, double.MinValue, double.MaxValue, 1, Params.parEffect.HMI_N_NOCHANGE, Params.parDim.Length, TypeCode.Double);
            Add("Offset between 2nd. and 1st. Rot. Ax. Y", 3223, Params.parFamily.NCU, Params.parType.DOUBLE, _hlpId + 23, double.MinValue, double.MaxValue, 1, Params.parEffect.HMI_N_NOCHANGE, Params.parDim.Length, TypeCode.Double);
            Add("Offset between 2nd. and 1st. Rot. Ax. Z", 3224, Params.parFamily.NCU, Params.parType.DOUBLE, _hlpId + 24, double.MinValue, double.MaxValue, 1, Params.parEffect.HMI_N_NOCHANGE, Params.parDim.Length, TypeCode.Double);

            // Indices 25 and 26 are the last entries and the only length entries with a lower
            // bound of 0 instead of double.MinValue.
            Add("Deviation Limit for Rapid", 3225, Params.parFamily.NCU, Params.parType.DOUBLE, _hlpId + 25, 0, double.MaxValue, 0, Params.parEffect.HMI_N, Params.parDim.Length, TypeCode.Double);
            Add("Deviation Limit for Feedrate", 3226, Params.parFamily.NCU, Params.parType.DOUBLE, _hlpId + 26, 0, double.MaxValue, 0, Params.parEffect.HMI_N, Params.parDim.Length, TypeCode.Double);
        }

        /// <summary>
        /// Writes a start value into every entry for each channel index from 0 to
        /// Config.NumberOfChannels - 1, so 27 entries with two channels make 54 SetVal calls.
        /// </summary>
        protected override void defValue()
        {
            for (int i = 0; i < this.Count; i++)
            {
                for (int k = 0; k < Config.NumberOfChannels; k++)
                {
                    // Indices 1, 5 and 9 are the direction entries, whose choices begin at 1 and
                    // have no 0, so they start at "1"; every other entry, including the angle and
                    // offset doubles, starts at "0".
                    if (i == 1 || i == 9 || i == 5)
                        this[i].SetVal(k, "1");
                    else
                        this[i].SetVal(k, "0");
                }
            }
        }

        /// <summary>
        /// Returns the choice table for listIdx. For the rotary axis number entries at 4 and 8, it
        /// first calls SetResTable with the axis family again, the same call the constructor makes,
        /// so the table is set at request time and not only once at construction. Any other index
        /// goes straight to the base lookup.
        /// </summary>
        public override System.Data.DataTable GetResTable(int listIdx)
        {
            if (listIdx == 4 || listIdx == 8)
                SetResTable(listIdx, Params.parFamily.AXE);
            return base.GetResTable(listIdx);
        }
    }
}
