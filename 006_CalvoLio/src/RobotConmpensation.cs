/*
 * Builds a fixed group of twenty-five robot compensation parameters and resets their values for
 * each channel. The constructor registers the entries in a fixed order through the inherited Add.
 * defValue later walks that same list by index for every channel, so both depend on the list the
 * constructor builds. The entries are one bit entry, twelve offsets and twelve angles, all in the
 * COMPENSATIONS family with CHN effect.
 */
using AlnoTo.Direct.Parameters;
using TelmeDor;
using System;

namespace CalvoLio {
    /// <summary>
    /// GroupElements supplies Add, the indexer, Count and the overridable defValue used below; this
    /// class only fills and resets the group.
    /// </summary>
    internal class RobotConmpensation : GroupElements {
        /// <summary>
        /// The 25 passed to the base equals the number of Add calls below (1 + 12 + 12). Each
        /// entry's help id is _hlpId plus 0, 1 or 2, so all offsets share one help id and all
        /// angles share another; with _hlpId 500 they get 500, 501 and 502.
        /// </summary>
        public RobotConmpensation(uint _hlpId) : base("Robot Compensation", 25) {

            // The bit entry has id 3800, the triple 0, 1, 0, SCALAR dimension and Byte type. The
            // ids then run consecutively to 3824 as literals, so each one must be set by hand when
            // entries are added or removed.
            this.Add("Robot Compensation Contr.",                3800,
                Params.parFamily.COMPENSATIONS, Params.parType.BIT, _hlpId + 0,
                0, 1, 0, Params.parEffect.CHN,
                Params.parDim.SCALAR, TypeCode.Byte);
            // Index 0 is the bit entry only because it was added first; inserting an entry before
            // it would attach "ENA" to a different parameter.
            this[0].AddResVal(0, "ENA");
            // Offsets come in pairs, Coord1 then Coord2, for each link from Ax2-1 to Flange-6,
            // twelve in all with ids 3801 to 3812. Each uses the triple -100, 100, 0, AXIS
            // dimension and Double type.
            this.Add("Offset Ax2-1 Coord1 Compensation",         3801,
                Params.parFamily.COMPENSATIONS, Params.parType.NUMERIC, _hlpId + 1,
                -100, 100, 0, Params.parEffect.CHN,
                Params.parDim.AXIS, TypeCode.Double);
            this.Add("Offset Ax2-1 Coord2 Compensation",         3802,
                Params.parFamily.COMPENSATIONS, Params.parType.NUMERIC, _hlpId + 1,
                -100, 100, 0, Params.parEffect.CHN,
                Params.parDim.AXIS, TypeCode.Double);
            this.Add("Offset Ax3-2 Coord1 Compensation",         3803,
                Params.parFamily.COMPENSATIONS, Params.parType.NUMERIC, _hlpId + 1,
                -100, 100, 0, Params.parEffect.CHN,
                Params.parDim.AXIS, TypeCode.Double);
            this.Add("Offset Ax3-2 Coord2 Compensation",         3804,
                Params.parFamily.COMPENSATIONS, Params.parType.NUMERIC, _hlpId + 1,
                -100, 100, 0, Params.parEffect.CHN,
                Params.parDim.AXIS, TypeCode.Double);
            this.Add("Offset Ax4-3 Coord1 Compensation",         3805,
                Params.parFamily.COMPENSATIONS, Params.parType.NUMERIC, _hlpId + 1,
                -100, 100, 0, Params.parEffect.CHN,
                Params.parDim.AXIS, TypeCode.Double);
            this.Add("Offset Ax4-3 Coord2 Compensation",         3806,
                Params.parFamily.COMPENSATIONS, Params.parType.NUMERIC, _hlpId + 1,
                -100, 100, 0, Params.parEffect.CHN,
                Params.parDim.AXIS, TypeCode.Double);
            this.Add("Offset Ax5-4 Coord1 Compensation",         3807,
                Params.parFamily.COMPENSATIONS, Params.parType.NUMERIC, _hlpId + 1,
                -100, 100, 0, Params.parEffect.CHN,
                Params.parDim.AXIS, TypeCode.Double);
            this.Add("Offset Ax5-4 Coord2 Compensation",         3808,
                Params.parFamily.COMPENSATIONS, Params.parType.NUMERIC, _hlpId + 1,
                -100, 100, 0, Params.parEffect.CHN,
                Params.parDim.AXIS, TypeCode.Double);
            this.Add("Offset Ax6-5 Coord1 Compensation",         3809,
                Params.parFamily.COMPENSATIONS, Params.parType.NUMERIC, _hlpId + 1,
                -100, 100, 0, Params.parEffect.CHN,
                Params.parDim.AXIS, TypeCode.Double);
            this.Add("Offset Ax6-5 Coord2 Compensation",         3810,
                Params.parFamily.COMPENSATIONS, Params.parType.NUMERIC, _hlpId + 1,
                -100, 100, 0, Params.parEffect.CHN,
                Params.parDim.AXIS, TypeCode.Double);
            this.Add("Offset Flange-6 Coord1 Compensation",      3811,
                Params.parFamily.COMPENSATIONS, Params.parType.NUMERIC, _hlpId + 1,
                -100, 100, 0, Params.parEffect.CHN,
                Params.parDim.AXIS, TypeCode.Double);
            this.Add("Offset Flange-6 Coord2 Compensation",      3812,
                Params.parFamily.COMPENSATIONS, Params.parType.NUMERIC, _hlpId + 1,
                -100, 100, 0, Params.parEffect.CHN,
                Params.parDim.AXIS, TypeCode.Double);
            // Angles come in pairs, Angle1 then Angle2, for Axis1 to Axis6, with ids 3813 to 3824.
            // They use the narrower triple -10, 10, 0 and RACK dimension instead of AXIS.
            this.Add("Axis1 Angle1 Compensation",                3813,
                Params.parFamily.COMPENSATIONS, Params.parType.NUMERIC, _hlpId + 2,
                -10, 10, 0, Params.parEffect.CHN,
                Params.parDim.RACK, TypeCode.Double);
            this.Add("Axis1 Angle2 Compensation",                3814,
                Params.parFamily.COMPENSATIONS, Params.parType.NUMERIC, _hlpId + 2,
                -10, 10, 0, Params.parEffect.CHN,
                Params.parDim.RACK, TypeCode.Double);
            this.Add("Axis2 Angle1 Compensation",                3815,
                Params.parFamily.COMPENSATIONS, Params.parType.NUMERIC, _hlpId + 2,
                -10, 10, 0, Params.parEffect.CHN,
                Params.parDim.RACK, TypeCode.Double);
            this.Add("Axis2 Angle2 Compensation",                3816,
                Params.parFamily.COMPENSATIONS, Params.parType.NUMERIC, _hlpId + 2,
                -10, 10, 0, Params.parEffect.CHN,
                Params.parDim.RACK, TypeCode.Double);
            this.Add("Axis3 Angle1 Compensation",                3817,
                Params.parFamily.COMPENSATIONS, Params.parType.NUMERIC, _hlpId + 2,
                -10, 10, 0, Params.parEffect.CHN,
                Params.parDim.RACK, TypeCode.Double);
            this.Add("Axis3 Angle2 Compensation",                3818,
                Params.parFamily.COMPENSATIONS, Params.parType.NUMERIC, _hlpId + 2,
                -10, 10, 0, Params.parEffect.CHN,
                Params.parDim.RACK, TypeCode.Double);
            this.Add("Axis4 Angle1 Compensation",                3819,
                Params.parFamily.COMPENSATIONS, Params.parType.NUMERIC, _hlpId + 2,
                -10, 10, 0, Params.parEffect.CHN,
                Params.parDim.RACK, TypeCode.Double);
            this.Add("Axis4 Angle2 Compensation",                3820,
                Params.parFamily.COMPENSATIONS, Params.parType.NUMERIC, _hlpId + 2,
                -10, 10, 0, Params.parEffect.CHN,
                Params.parDim.RACK, TypeCode.Double);
            this.Add("Axis5 Angle1 Compensation",                3821,
                Params.parFamily.COMPENSATIONS, Params.parType.NUMERIC, _hlpId + 2,
                -10, 10, 0, Params.parEffect.CHN,
                Params.parDim.RACK, TypeCode.Double);
            this.Add("Axis5 Angle2 Compensation",                3822,
                Params.parFamily.COMPENSATIONS, Params.parType.NUMERIC, _hlpId + 2,
                -10, 10, 0, Params.parEffect.CHN,
                Params.parDim.RACK, TypeCode.Double);
            this.Add("Axis6 Angle1 Compensation",                3823,
                Params.parFamily.COMPENSATIONS, Params.parType.NUMERIC, _hlpId + 2,
                -10, 10, 0, Params.parEffect.CHN,
                Params.parDim.RACK, TypeCode.Double);
            this.Add("Axis6 Angle2 Compensation",                3824,
                Params.parFamily.COMPENSATIONS, Params.parType.NUMERIC, _hlpId + 2,
                -10, 10, 0, Params.parEffect.CHN,
                Params.parDim.RACK, TypeCode.Double);
        }

        /// <summary>
        /// Overrides the base reset by writing the text "0" into every entry for every channel,
        /// whatever the entry type, so the bit entry and the Double entries all receive the same
        /// string.
        /// </summary>
        protected override void defValue() {
            // Runs over channels 0 to Config.NumberOfChannels minus 1; with zero channels nothing
            // is written, and with 2 channels and 25 entries it makes 50 SetVal calls.
            for(int c = 0; c < Config.NumberOfChannels; c++) {
                for(int i = 0; i < Count; i++) {
                    // Count is read from the current list, so entries added in the constructor are
                    // reset here without any change to this loop.
                    this[i].SetVal(c, "0");
                }
            }
        }
    }//class
}//namespace
