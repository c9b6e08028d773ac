/*
 * Declares the robot dynamics parameter group. Its constructor registers 77 parameters, numbered
 * 3600 through 3676, in a fixed order through the inherited Add, and defValue later writes their
 * defaults for every configured axis. The first two entries are unsigned selectors whose allowed
 * values get names through AddResVal. The rest are doubles: maximal torque, centre-of-mass
 * offsets, masses, inertia tensor entries and counterbalance data. Entries are reached by position
 * through the indexer, so the order of the Add calls is what ties AddResVal and defValue to the
 * right parameter.
 */
using System;

using TelmeDor;
using AlnoTo.Direct.Parameters;

namespace CalvoLio
{
    internal class RobotDynamics : GroupElements
    {
        /// <summary>
        /// _hlpId is the first of nine consecutive help ids, _hlpId through _hlpId + 8. Each block
        /// of like parameters shares one of them, so all six torque limits point to _hlpId + 2. The
        /// 77 passed to the base is the same as the number of Add calls below, so adding or
        /// removing a parameter here leaves the two different unless both change.
        /// </summary>
        public RobotDynamics(uint _hlpId) : base("Robot Dynamics", 77)
        {
            // 10,000,000 is the upper bound for the torque and mass limits. As -nMax to nMax it
            // also bounds the inertia entries and the counterbalance torque. The centre-of-mass
            // offsets use the full double range instead.
            double nMax = 10000000;
            // This becomes index 0 because it is the first Add. Its range of 0 to 1 matches the
            // two named values, Off and On, that are registered right after it.
            Add("Dynamics Calculation", 3600, Params.parFamily.Axis, Params.parType.IU, _hlpId, 0, 1, 0, Params.parEffect.Direct, Params.parDim.None, TypeCode.UInt32);
            // AddResVal pairs a number with a label on the parameter at this position. this[0]
            // works only while Dynamics Calculation stays the first entry added.
            this[0].AddResVal(0, "Off");
            this[0].AddResVal(1, "On");
            // This is index 1. Its range of 0 to 5 covers the six axis-and-sign choices named
            // below, and defValue later sets it to 4, which is Z down.
            Add("Gravity Direction", 3601, Params.parFamily.Axis, Params.parType.IU, _hlpId + 1, 0, 5, 0, Params.parEffect.Direct, Params.parDim.None, TypeCode.UInt32);
            this[1].AddResVal(0, "X down");
            this[1].AddResVal(1, "X up");
            this[1].AddResVal(2, "Y down");
            this[1].AddResVal(3, "Y up");
            this[1].AddResVal(4, "Z down");
            this[1].AddResVal(5, "Z up");

            // Torque limits run from 0 to nMax, one parameter for each of axes 1 to 6 with ids
            // 3602 to 3607, all sharing help id _hlpId + 2.
            Add("Maximal Torque of Axis 1", 3602, Params.parFamily.Axis, Params.parType.EU, _hlpId + 2, 0, nMax, 0, Params.parEffect.Direct, Params.parDim.TorqueBaseUnitEff, TypeCode.Double);
            Add("Maximal Torque of Axis 2", 3603, Params.parFamily.Axis, Params.parType.EU, _hlpId + 2, 0, nMax, 0, Params.parEffect.Direct, Params.parDim.TorqueBaseUnitEff, TypeCode.Double);
            Add("Maximal Torque of Axis 3", 3604, Params.parFamily.Axis, Params.parType.EU, _hlpId + 2, 0, nMax, 0, Params.parEffect.Direct, Params.parDim.TorqueBaseUnitEff, TypeCode.Double);
            Add("Maximal Torque of Axis 4", 3605, Params.parFamily.Axis, Params.parType.EU, _hlpId + 2, 0, nMax, 0, Params.parEffect.Direct, Params.parDim.TorqueBaseUnitEff, TypeCode.Double);
            Add("Maximal Torque of Axis 5", 3606, Params.parFamily.Axis, Params.parType.EU, _hlpId + 2, 0, nMax, 0, Params.parEffect.Direct, Params.parDim.TorqueBaseUnitEff, TypeCode.Double);
            Add("Maximal Torque of Axis 6", 3607, Params.parFamily.Axis, Params.parType.EU, _hlpId + 2, 0, nMax, 0, Params.parEffect.Direct, Params.parDim.TorqueBaseUnitEff, TypeCode.Double);

            // There are eighteen centre-of-mass offsets, X, Y and Z for each of six axes, with ids
            // 3608 to 3625. Their bounds are double.MinValue and double.MaxValue, so negative
            // offsets fall inside the range given.
            Add("Offset of MassCenter Ax1crdX", 3608, Params.parFamily.Axis, Params.parType.EU, _hlpId + 3, double.MinValue, double.MaxValue, 0, Params.parEffect.Direct, Params.parDim.PositionBaseUnit, TypeCode.Double);
            Add("Offset of MassCenter Ax1crdY", 3609, Params.parFamily.Axis, Params.parType.EU, _hlpId + 3, double.MinValue, double.MaxValue, 0, Params.parEffect.Direct, Params.parDim.PositionBaseUnit, TypeCode.Double);
            Add("Offset of MassCenter Ax1crdZ", 3610, Params.parFamily.Axis, Params.parType.EU, _hlpId + 3, double.MinValue, double.MaxValue, 0, Params.parEffect.Direct, Params.parDim.PositionBaseUnit, TypeCode.Double);
            Add("Offset of MassCenter Ax2crdX", 3611, Params.parFamily.Axis, Params.parType.EU, _hlpId + 3, double.MinValue, double.MaxValue, 0, Params.parEffect.Direct, Params.parDim.PositionBaseUnit, TypeCode.Double);
            Add("Offset of MassCenter Ax2crdY", 3612, Params.parFamily.Axis, Params.parType.EU, _hlpId + 3, double.MinValue, double.MaxValue, 0, Params.parEffect.Direct, Params.parDim.PositionBaseUnit, TypeCode.Double);
            Add("Offset of MassCenter Ax2crdZ", 3613, Params.parFamily.Axis, Params.parType.EU, _hlpId + 3, double.MinValue, double.MaxValue, 0, Params.parEffect.Direct, Params.parDim.PositionBaseUnit, TypeCode.Double);
            Add("Offset of MassCenter Ax3crdX", 3614, Params.parFamily.Axis, Params.parType.EU, _hlpId + 3, double.MinValue, double.MaxValue, 0, Params.parEffect.Direct, Params.parDim.PositionBaseUnit, TypeCode.Double);
            Add("Offset of MassCenter Ax3crdY", 3615, Params.parFamily.Axis, Params.parType.EU, _hlpId + 3, double.MinValue, double.MaxValue, 0, Params.parEffect.Direct, Params.parDim.PositionBaseUnit, TypeCode.Double);
            Add("Offset of MassCenter Ax3crdZ", 3616, Params.parFamily.Axis, Params.parType.EU, _hlpId + 3, double.MinValue, double.MaxValue, 0, Params.parEffect.Direct, Params.parDim.PositionBaseUnit, TypeCode.Double);
            Add("Offset of MassCenter Ax4crdX", 3617, Params.parFamily.Axis, Params.parType.EU, _hlpId + 3, double.MinValue, double.MaxValue, 0, Params.parEffect.Direct, Params.parDim.PositionBaseUnit, TypeCode.Double);
            Add("Offset of MassCenter Ax4crdY", 3618, Params.parFamily.Axis, Params.parType.EU, _hlpId + 3, double.MinValue, double.MaxValue, 0, Params.parEffect.Direct, Params.parDim.PositionBaseUnit, TypeCode.Double);
            Add("Offset of MassCenter Ax4crdZ", 3619, Params.parFamily.Axis, Params.parType.EU, _hlpId + 3, double.MinValue, double.MaxValue, 0, Params.parEffect.Direct, Params.parDim.PositionBaseUnit, TypeCode.Double);
            Add("Offset of MassCenter Ax5crdX", 3620, Params.parFamily.Axis, Params.parType.EU, _hlpId + 3, double.MinValue, double.MaxValue, 0, Params.parEffect.Direct, Params.parDim.PositionBaseUnit, TypeCode.Double);
            Add("Offset of MassCenter Ax5crdY", 3621, Params.parFamily.Axis, Params.parType.EU, _hlpId + 3, double.MinValue, double.MaxValue, 0, Params.parEffect.Direct, Params.parDim.PositionBaseUnit, TypeCode.Double);
            Add("Offset of MassCenter Ax5crdZ", 3622, Params.parFamily.Axis, Params.parType.EU, _hlpId + 3, double.MinValue, double.MaxValue, 0, Params.parEffect.Direct, Params.parDim.PositionBaseUnit, TypeCode.Double);
            Add("Offset of MassCenter Ax6crdX", 3623, Params.parFamily.Axis, Params.parType.EU, _hlpId + 3, double.MinValue, double.MaxValue, 0, Params.parEffect.Direct, Params.parDim.PositionBaseUnit, TypeCode.Double);
            Add("Offset of MassCenter Ax6crdY", 3624, Params.parFamily.Axis, Params.parType.EU, _hlpId + 3, double.MinValue, double.MaxValue, 0, Params.parEffect.Direct, Params.parDim.PositionBaseUnit, TypeCode.Double);
            Add("Offset of MassCenter Ax6crdZ", 3625, Params.parFamily.Axis, Params.parType.EU, _hlpId + 3, double.MinValue, double.MaxValue, 0, Params.parEffect.Direct, Params.parDim.PositionBaseUnit, TypeCode.Double);

            // Masses for axes 1 to 6 have ids 3626 to 3631 and range from 0 to nMax, so a negative
            // mass lies outside the range given.
            Add("Mass of Axis 1", 3626, Params.parFamily.Axis, Params.parType.EU, _hlpId + 4, 0, nMax, 0, Params.parEffect.Direct, Params.parDim.WeightBaseUnit, TypeCode.Double);
            Add("Mass of Axis 2", 3627, Params.parFamily.Axis, Params.parType.EU, _hlpId + 4, 0, nMax, 0, Params.parEffect.Direct, Params.parDim.WeightBaseUnit, TypeCode.Double);
            Add("Mass of Axis 3", 3628, Params.parFamily.Axis, Params.parType.EU, _hlpId + 4, 0, nMax, 0, Params.parEffect.Direct, Params.parDim.WeightBaseUnit, TypeCode.Double);
            Add("Mass of Axis 4", 3629, Params.parFamily.Axis, Params.parType.EU, _hlpId + 4, 0, nMax, 0, Params.parEffect.Direct, Params.parDim.WeightBaseUnit, TypeCode.Double);
            Add("Mass of Axis 5", 3630, Params.parFamily.Axis, Params.parType.EU, _hlpId + 4, 0, nMax, 0, Params.parEffect.Direct, Params.parDim.WeightBaseUnit, TypeCode.Double);
            Add("Mass of Axis 6", 3631, Params.parFamily.Axis, Params.parType.EU, _hlpId + 4, 0, nMax, 0, Params.parEffect.Direct, Params.parDim.WeightBaseUnit, TypeCode.Double);

            // Each axis has six entries, XX, XY, XZ, YY, YZ and ZZ, because an inertia tensor is
            // symmetric and its other three entries mirror these. That makes 36 in all, ids 3632
            // to 3667. Each runs from -nMax to nMax, since products of inertia off the diagonal
            // can be negative.
            Add("Inertia Matrix Ax1XX", 3632, Params.parFamily.Axis, Params.parType.EU, _hlpId + 5, -nMax, nMax, 0, Params.parEffect.Direct, Params.parDim.InertiaBaseUnit, TypeCode.Double);
            Add("Inertia Matrix Ax1XY", 3633, Params.parFamily.Axis, Params.parType.EU, _hlpId + 5, -nMax, nMax, 0, Params.parEffect.Direct, Params.parDim.InertiaBaseUnit, TypeCode.Double);
            Add("Inertia Matrix Ax1XZ", 3634, Params.parFamily.Axis, Params.parType.EU, _hlpId + 5, -nMax, nMax, 0, Params.parEffect.Direct, Params.parDim.InertiaBaseUnit, TypeCode.Double);
            Add("Inertia Matrix Ax1YY", 3635, Params.parFamily.Axis, Params.parType.EU, _hlpId + 5, -nMax, nMax, 0, Params.parEffect.Direct, Params.parDim.InertiaBaseUnit, TypeCode.Double);
            Add("Inertia Matrix Ax1YZ", 3636, Params.parFamily.Axis, Params.parType.EU, _hlpId + 5, -nMax, nMax, 0, Params.parEffect.Direct, Params.parDim.InertiaBaseUnit, TypeCode.Double);
            Add("Inertia Matrix Ax1ZZ", 3637, Params.parFamily.Axis, Params.parType.EU, _hlpId + 5, -nMax, nMax, 0, Params.parEffect.Direct, Params.parDim.InertiaBaseUnit, TypeCode.Double);
            Add("Inertia Matrix Ax2XX", 3638, Params.parFamily.Axis, Params.parType.EU, _hlpId + 5, -nMax, nMax, 0, Params.parEffect.Direct, Params.parDim.InertiaBaseUnit, TypeCode.Double);
            Add("Inertia Matrix Ax2XY", 3639, Params.parFamily.Axis, Params.parType.EU, _hlpId + 5, -nMax, nMax, 0, Params.parEffect.Direct, Params.parDim.InertiaBaseUnit, TypeCode.Double);
            Add("Inertia Matrix Ax2XZ", 3640, Params.parFamily.Axis, Params.parType.EU, _hlpId + 5, -nMax, nMax, 0, Params.parEffect.Direct, Params.parDim.InertiaBaseUnit, TypeCode.Double);
            Add("Inertia Matrix Ax2YY", 3641, Params.parFamily.Axis, Params.parType.EU, _hlpId + 5, -nMax, nMax, 0, Params.parEffect.Direct, Params.parDim.InertiaBaseUnit, TypeCode.Double);
            Add("Inertia Matrix Ax2YZ", 3642, Params.parFamily.Axis, Params.parType.EU, _hlpId + 5, -nMax, nMax, 0, Params.parEffect.Direct, Params.parDim.InertiaBaseUnit, TypeCode.Double);
            Add("Inertia Matrix Ax2ZZ", 3643, Params.parFamily.Axis, Params.parType.EU, _hlpId + 5, -nMax, nMax, 0, Params.parEffect.Direct, Params.parDim.InertiaBaseUnit, TypeCode.Double);
            Add("Inertia Matrix Ax3XX", 3644, Params.parFamily.Axis, Params.parType.EU, _hlpId + 5, -nMax, nMax, 0, Params.parEffect.Direct, Params.parDim.InertiaBaseUnit, TypeCode.Double);
            Add("Inertia Matrix Ax3XY", 3645, Params.parFamily.Axis, Params.parType.EU, _hlpId + 5, -nMax, nMax, 0, Params.parEffect.Direct, Params.parDim.InertiaBaseUnit, TypeCode.Double);
            Add("Inertia Matrix Ax3XZ", 3646, Params.parFamily.Axis, Params.parType.EU, _hlpId + 5, -nMax, nMax, 0, Params.parEffect.Direct, Params.parDim.InertiaBaseUnit, TypeCode.Double);
            Add("Inertia Matrix Ax3YY", 3647, Params.parFamily.Axis, Params.parType.EU, _hlpId + 5, -nMax, nMax, 0, Params.parEffect.Direct, Params.parDim.InertiaBaseUnit, TypeCode.Double);
            Add("Inertia Matrix Ax3YZ", 3648, Params.parFamily.Axis, Params.parType.EU, _hlpId + 5, -nMax, nMax, 0, Params.parEffect.Direct, Params.parDim.InertiaBaseUnit, TypeCode.Double);
            Add("Inertia Matrix Ax3ZZ", 3649, Params.parFamily.Axis, Params.parType.EU, _hlpId + 5, -nMax, nMax, 0, Params.parEffect.Direct, Params.parDim.InertiaBaseUnit, TypeCode.Double);
            Add("Inertia Matrix Ax4XX", 3650, Params.parFamily.Axis, Params.parType.EU, _hlpId + 5, -nMax, nMax, 0, Params.parEffect.Direct, Params.parDim.InertiaBaseUnit, TypeCode.Double);
            Add("Inertia Matrix Ax4XY", 3651, Params.parFamily.Axis, Params.parType.EU, _hlpId + 5, -nMax, nMax, 0, Params.parEffect.Direct, Params.parDim.InertiaBaseUnit, TypeCode.Double);
            Add("Inertia Matrix Ax4XZ", 3652, Params.parFamily.Axis, Params.parType.EU, _hlpId + 5, -nMax, nMax, 0, Params.parEffect.Direct, Params.parDim.InertiaBaseUnit, TypeCode.Double);
            Add("Inertia Matrix Ax4YY", 3653, Params.parFamily.Axis, Params.parType.EU, _hlpId + 5, -nMax, nMax, 0, Params.parEffect.Direct, Params.parDim.InertiaBaseUnit, TypeCode.Double);
            Add("Inertia Matrix Ax4YZ", 3654, Params.parFamily.Axis, Params.parType.EU, _hlpId + 5, -nMax, nMax, 0, Params.parEffect.Direct, Params.parDim.InertiaBaseUnit, TypeCode.Double);
            Add("Inertia Matrix Ax4ZZ", 3655, Params.parFamily.Axis, Params.parType.EU, _hlpId + 5, -nMax, nMax, 0, Params.parEffect.Direct, Params.parDim.InertiaBaseUnit, TypeCode.Double);
            Add("Inertia Matrix Ax5XX", 3656, Params.parFamily.Axis, Params.parType.EU, _hlpId + 5, -nMax, nMax, 0, Params.parEffect.Direct, Params.parDim.InertiaBaseUnit, TypeCode.Double);
            Add("Inertia Matrix Ax5XY", 3657, Params.parFamily.Axis, Params.parType.EU, _hlpId + 5, -nMax, nMax, 0, Params.parEffect.Direct, Params.parDim.InertiaBaseUnit, TypeCode.Double);
            Add("Inertia Matrix Ax5XZ", 3658, Params.parFamily.Axis, Params.parType.EU, _hlpId + 5, -nMax, nMax, 0, Params.parEffect.Direct, Params.parDim.InertiaBaseUnit, TypeCode.Double);
            Add("Inertia Matrix Ax5YY", 3659, Params.parFamily.Axis, Params.parType.EU, _hlpId + 5, -nMax, nMax, 0, Params.parEffect.Direct, Params.parDim.InertiaBaseUnit, TypeCode.Double);
            Add("Inertia Matrix Ax5YZ", 3660, Params.parFamily.Axis, Params.parType.EU, _hlpId + 5, -nMax, nMax, 0, Params.parEffect.Direct, Params.parDim.InertiaBaseUnit, TypeCode.Double);
            Add("Inertia Matrix Ax5ZZ", 3661, Params.parFamily.Axis, Params.parType.EU, _hlpId + 5, -nMax, nMax, 0, Params.parEffect.Direct, Params.parDim.InertiaBaseUnit, TypeCode.Double);
            Add("Inertia Matrix Ax6XX", 3662, Params.parFamily.Axis, Params.parType.EU, _hlpId + 5, -nMax, nMax, 0, Params.parEffect.Direct, Params.parDim.InertiaBaseUnit, TypeCode.Double);
            Add("Inertia Matrix Ax6XY", 3663, Params.parFamily.Axis, Params.parType.EU, _hlpId + 5, -nMax, nMax, 0, Params.parEffect.Direct, Params.parDim.InertiaBaseUnit, TypeCode.Double);
            Add("Inertia Matrix Ax6XZ", 3664, Params.parFamily.Axis, Params.parType.EU, _hlpId + 5, -nMax, nMax, 0, Params.parEffect.Direct, Params.parDim.InertiaBaseUnit, TypeCode.Double);
            Add("Inertia Matrix Ax6YY", 3665, Params.parFamily.Axis, Params.parType.EU, _hlpId + 5, -nMax, nMax, 0, Params.parEffect.Direct, Params.parDim.InertiaBaseUnit, TypeCode.Double);
            Add("Inertia Matrix Ax6YZ", 3666, Params.parFamily.Axis, Params.parType.EU, _hlpId + 5, -nMax, nMax, 0, Params.parEffect.Direct, Params.parDim.InertiaBaseUnit, TypeCode.Double);
            Add("Inertia Matrix Ax6ZZ", 3667, Params.parFamily.Axis, Params.parType.EU, _hlpId + 5, -nMax, nMax, 0, Params.parEffect.Direct, Params.parDim.InertiaBaseUnit, TypeCode.Double);

            // Counterbalance data exists only for axes 1 to 3. Each axis has three parameters in
            // the order ZeroPos, Torque, Asymmetry, with help ids _hlpId + 6, + 7 and + 8, so the
            // same help id repeats every third id from 3668 to 3676. ZeroPos is an angle bounded
            // to -180 to +180.
            Add("CounterBalance Ax1 ZeroPos", 3668, Params.parFamily.Axis, Params.parType.EU, _hlpId + 6, -180, +180, 0, Params.parEffect.Direct, Params.parDim.AngleBaseUnit, TypeCode.Double);
            // Counterbalance torque is signed, from -nMax to nMax, unlike the maximal torque
            // limits above, which start at 0.
            Add("CounterBalance Ax1 Torque", 3669, Params.parFamily.Axis, Params.parType.EU, _hlpId + 7, -nMax, nMax, 0, Params.parEffect.Direct, Params.parDim.TorqueBaseUnitEff, TypeCode.Double);
            // Asymmetry is limited to -50 to +50 with dimension SlopeBaseUnitSq. Its id, 3670, is
            // followed directly by the Ax2 block, which starts at 3671.
            Add("CounterBalance Ax1 Asymmetry", 3670, Params.parFamily.Axis, Params.parType.EU, _hlpId + 8, -50, +50, 0, Params.parEffect.Direct, Params.parDim.SlopeBaseUnitSq, TypeCode.Double);
            Add("CounterBalance Ax2 ZeroPos", 3671, Params.parFamily.Axis, Params.parType.EU, _hlpId + 6, -180, +180, 0, Params.parEffect.Direct, Params.parDim.AngleBaseUnit, TypeCode.Double);
            Add("CounterBalance Ax2 Torque", 3672, Params.parFamily.Axis, Params.parType.EU, _hlpId + 7, -nMax, nMax, 0, Params.parEffect.Direct, Params.parDim.TorqueBaseUnitEff, TypeCode.Double);
            Add("CounterBalance Ax2 Asymmetry", 3673, Params.parFamily.Axis, Params.parType.EU, _hlpId + 8, -50, +50, 0, Params.parEffect.Direct, Params.parDim.SlopeBaseUnitSq, TypeCode.Double);
            Add("CounterBalance Ax3 ZeroPos", 3674, Params.parFamily.Axis, Params.parType.EU, _hlpId + 6, -180, +180, 0, Params.parEffect.Direct, Params.parDim.AngleBaseUnit, TypeCode.Double);
            Add("CounterBalance Ax3 Torque", 3675, Params.parFamily.Axis, Params.parType.EU, _hlpId + 7, -nMax, nMax, 0, Params.parEffect.Direct, Params.parDim.TorqueBaseUnitEff, TypeCode.Double);
            // This is the last entry, index 76 and id 3676. Ids run without gaps from 3600, so
            // each index equals its id minus 3600. For example, Gravity Direction at 3601 is
            // this[1] and the first inertia entry at 3632 is this[32].
            Add("CounterBalance Ax3 Asymmetry", 3676, Params.parFamily.Axis, Params.parType.EU, _hlpId + 8, -50, +50, 0, Params.parEffect.Direct, Params.parDim.SlopeBaseUnitSq, TypeCode.Double);
        }
        /// <summary>
        /// Writes defaults for each axis index from 0 to Config.NumberOfAxes - 1; when that count
        /// is zero, nothing is written. Values are passed as text, and the same "0" is given to the
        /// UInt32 selectors and the double parameters alike. The axis index is separate from the
        /// axis number in the parameter names, so every parameter, such as Mass of Axis 1, receives
        /// a value at each index.
        /// </summary>
        protected override void defValue()
        {
            for (int i = 0; i < Config.NumberOfAxes; i++)
            {
                // Every parameter in the group, both selectors included, is first set to "0" for
                // this axis. That makes Dynamics Calculation Off and zeroes all limits, offsets,
                // masses, inertia and counterbalance values.
                for (int j = 0; j < Count; j++) this[j].SetVal(i, "0");

                // This runs after the reset loop, so the 0 just written to Gravity Direction is
                // replaced by 4, Z down. Swapping the two statements would leave 0, X down, as the
                // default. this[1] depends on Gravity Direction staying the second Add in the
                // constructor.
                this[1].SetVal(i, "4");
            }
        }

    }
}
