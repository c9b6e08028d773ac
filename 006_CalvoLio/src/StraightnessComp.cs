/*
 * Defines the straightness compensation parameter group: 43 elements numbered 2600..2642, each
 * with one value per channel. Element 0 is a control bit array. Elements 1..6 select the moving
 * axis and 7..12 the compensation axis of six pairs, 13..18 hold their smallest cell numbers, and
 * 19..30 and 31..42 hold four positions (A..D) for moving axes 1..3 and four values for
 * compensation axes 1..3. The axis selectors draw their choices from the axis and user-symbol
 * analog families, filtered per channel, and GetResTable rebuilds those tables on every request.
 * defValue zeros every element on every channel.
 */
using System;

namespace CalvoLio
{
    using Params_I = AlnoTo.Direct.Parameters.Params;
    using TelmeDor;
    /// <summary>
    /// Element index equals parameter number minus 2600, and each help id is _hlpId plus that same
    /// offset, e.g. 2619 uses _hlpId + 19.
    /// </summary>
    public class StraightnessComp : GroupElements
    {
        public StraightnessComp(uint _hlpId)
            : base("Straightness Compensation", 43)
        {
            // Only bit 0 is named (SY), although the limit 0xFF admits all eight bits.
            Add("Straightness Comp. Contr.", 2600, Params_I.parFamily.PRM_FAM_GENERALPARAM, Params_I.parType.PRM_TYPE_BitArray, _hlpId + 0, 0, 0x000000FF, 0, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_NULL, TypeCode.Byte);
            this[0].AddResVal(0, "SY");
            // Each pass adds three elements for pair i: moving axis 2600 + i, compensation axis
            // 2606 + i and smallest cell 2612 + i. With i = 2 these are 2602, 2608 and 2614.
            for (uint i = 1; i < 7; i++)
            {
                // The upper limit is the configured axis count, and 0 is also allowed.
                Add("No. of Moving Axis" + i, (uint)(2600 + i), Params_I.parFamily.PRM_FAM_GENERALPARAM, Params_I.parType.PRM_TYPE_Number, _hlpId + i, 0, TelmeDor.Config.NumberOfAxes, 0, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_NULL, TypeCode.UInt32);
                // i is also the element index of the moving axis just added, so its axis-family
                // table is attached here. The compensation axes get theirs in the second loop.
                SetResTable((int)i, Params_I.parFamily.PRM_FAM_AXIS);
                // One filter per channel j lists rows whose Filter column is -1 or equals j. For
                // channel 2 the text is "Filter = -1 OR Filter =2".
                for (int j = 0; j < Config.NumberOfChannels; j++)
                    this[(int)i].ResFilter[j] = "Filter = -1 OR Filter =" + j;

                // The limit is 100 + NumberOfAnalog, and the help offset i + 6 again equals the
                // number offset.
                Add("No. of Compensation Axis" + i, (uint)(2606 + i), Params_I.parFamily.PRM_FAM_GENERALPARAM, Params_I.parType.PRM_TYPE_Number, _hlpId + i + 6, 0, 100 + TelmeDor.Config.NumberOfAnalog, 0, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_NULL, TypeCode.UInt32);

                //Straightness Axis1	Start Cell No. of Moving Axis1
                Add("Smallest Cell No. of Moving Axis" + i, (uint)(2612 + i), Params_I.parFamily.PRM_FAM_GENERALPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId + i + 12, 0, TelmeDor.Config.NumberOfCompenPoint - 1, 0, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_NULL, TypeCode.UInt32);
            }

            // Indices 7..12 are the compensation-axis selectors 2607..2612. They take their
            // entries from the user-symbol analog family with the same per-channel filter.
            for (int i = 7; i < 13; i++)
            {
                SetResTable(i, Params_I.parFamily.PRM_FAM_USERSYMBANALOG);
                for (int j = 0; j < Config.NumberOfChannels; j++)
                    this[i].ResFilter[j] = "Filter = -1 OR Filter =" + j;
            }

            // Three moving axes with four positions each occupy 2619..2630. All accept the full
            // double range and use the radius dimension.
            Add("Position A of Moving Axis1", 2619, Params_I.parFamily.PRM_FAM_GENERALPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId + 19, Double.MinValue, Double.MaxValue, 0, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_Radius, TypeCode.Double);
            Add("Position B of Moving Axis1", 2620, Params_I.parFamily.PRM_FAM_GENERALPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId + 20, Double.MinValue, Double.MaxValue, 0, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_Radius, TypeCode.Double);
            Add("Position C of Moving Axis1", 2621, Params_I.parFamily.PRM_FAM_GENERALPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId + 21, Double.MinValue, Double.MaxValue, 0, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_Radius, TypeCode.Double);
            Add("Position D of Moving Axis1", 2622, Params_I.parFamily.PRM_FAM_GENERALPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId + 22, Double.MinValue, Double.MaxValue, 0, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_Radius, TypeCode.Double);
            Add("Position A of Moving Axis2", 2623, Params_I.parFamily.PRM_FAM_GENERALPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId + 23, Double.MinValue, Double.MaxValue, 0, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_Radius, TypeCode.Double);
            Add("Position B of Moving Axis2", 2624, Params_I.parFamily.PRM_FAM_GENERALPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId + 24, Double.MinValue, Double.MaxValue, 0, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_Radius, TypeCode.Double);
            Add("Position C of Moving Axis2", 2625, Params_I.parFamily.PRM_FAM_GENERALPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId + 25, Double.MinValue, Double.MaxValue, 0, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_Radius, TypeCode.Double);
            Add("Position D of Moving Axis2", 2626, Params_I.parFamily.PRM_FAM_GENERALPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId + 26, Double.MinValue, Double.MaxValue, 0, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_Radius, TypeCode.Double);
            Add("Position A of Moving Axis3", 2627, Params_I.parFamily.PRM_FAM_GENERALPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId + 27, Double.MinValue, Double.MaxValue, 0, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_Radius, TypeCode.Double);
            Add("Position B of Moving Axis3", 2628, Params_I.parFamily.PRM_FAM_GENERALPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId + 28, Double.MinValue, Double.MaxValue, 0, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_Radius, TypeCode.Double);
            Add("Position C of Moving Axis3", 2629, Params_I.parFamily.PRM_FAM_GENERALPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId + 29, Double.MinValue, Double.MaxValue, 0, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_Radius, TypeCode.Double);
            Add("Position D of Moving Axis3", 2630, Params_I.parFamily.PRM_FAM_GENERALPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId + 30, Double.MinValue, Double.MaxValue, 0, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_Radius, TypeCode.Double);

            // Four values for each compensation axis 1..3 occupy 2631..2642, bringing the group to
            // 43 elements.
            Add("Value A of Comp. Axis1", 2631, Params_I.parFamily.PRM_FAM_GENERALPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId + 31, Double.MinValue, Double.MaxValue, 0, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_Radius, TypeCode.Double);
            Add("Value B of Comp. Axis1", 2632, Params_I.parFamily.PRM_FAM_GENERALPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId + 32, Double.MinValue, Double.MaxValue, 0, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_Radius, TypeCode.Double);
            Add("Value C of Comp. Axis1", 2633, Params_I.parFamily.PRM_FAM_GENERALPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId + 33, Double.MinValue, Double.MaxValue, 0, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_Radius, TypeCode.Double);
            Add("Value D of Comp. Axis1", 2634, Params_I.parFamily.PRM_FAM_GENERALPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId + 34, Double.MinValue, Double.MaxValue, 0, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_Radius, TypeCode.Double);
            Add("Value A of Comp. Axis2", 2635, Params_I.parFamily.PRM_FAM_GENERALPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId + 35, Double.MinValue, Double.MaxValue, 0, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_Radius, TypeCode.Double);
            Add("Value B of Comp. Axis2", 2636, Params_I.parFamily.PRM_FAM_GENERALPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId + 36, Double.MinValue, Double.MaxValue, 0, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_Radius, TypeCode.Double);
            Add("Value C of Comp. Axis2", 2637, Params_I.parFamily.PRM_FAM_GENERALPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId + 37, Double.MinValue, Double.MaxValue, 0, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_Radius, TypeCode.Double);
            Add("Value D of Comp. Axis2", 2638, Params_I.parFamily.PRM_FAM_GENERALPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId + 38, Double.MinValue, Double.MaxValue, 0, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_Radius, TypeCode.Double);
            Add("Value A of Comp. Axis3", 2639, Params_I.parFamily.PRM_FAM_GENERALPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId + 39, Double.MinValue, Double.MaxValue, 0, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_Radius, TypeCode.Double);
            Add("Value B of Comp. Axis3", 2640, Params_I.parFamily.PRM_FAM_GENERALPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId + 40, Double.MinValue, Double.MaxValue, 0, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_Radius, TypeCode.Double);
            Add("Value C of Comp. Axis3", 2641, Params_I.parFamily.PRM_FAM_GENERALPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId + 41, Double.MinValue, Double.MaxValue, 0, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_Radius, TypeCode.Double);
            Add("Value D of Comp. Axis3", 2642, Params_I.parFamily.PRM_FAM_GENERALPARAM, Params_I.parType.PRM_TYPE_Real, _hlpId + 42, Double.MinValue, Double.MaxValue, 0, Params_I.parEffect.PRM_MASK_DYNAMIC, Params_I.parDim.PRM_DIM_Radius, TypeCode.Double);
        }

        /// <summary>
        /// Here valIndex is the channel number, as in the ResFilter loops, so every element is
        /// zeroed on every channel.
        /// </summary>
        protected override void defValue()
        {
            for (int i = 0; i < ElementsList.Count; i++)
                for (int j = 0; j < Config.NumberOfChannels; j++)
                    this[i].SetVal(j, "0");
        }

        /// <summary>
        /// Re-runs SetResTable with the same family the constructor used for indices 1..6 and
        /// 7..12, so each request rebuilds the table before the base returns it. Index 0 and
        /// indices 13..42 go straight to the base.
        /// </summary>
        public override System.Data.DataTable GetResTable(int listIdx)
        {
            if (listIdx > 0 && listIdx < 7)
                SetResTable(listIdx, Params_I.parFamily.PRM_FAM_AXIS);
            if (listIdx >= 7 && listIdx < 13)
                SetResTable(listIdx, Params_I.parFamily.PRM_FAM_USERSYMBANALOG);

            return base.GetResTable(listIdx);
        }
    }
}
