/*
 * Builds a 55-entry parameter group for robot ranges and gives every entry its default. The
 * constructor calls the inherited Add in a fixed order, so each entry's index equals its parameter
 * number minus 3700. The AddResVal calls and defValue both reach entries by that index. Entries
 * form two blocks of the same shape: byte options come first, then origin, negative and positive
 * values for eight ranges. defValue, which overrides the base class, writes per-channel defaults
 * for the option entries and per-axis defaults for the coordinate entries.
 */
using System;
using AlnoTo;
using AlnoTo.Direct.Parameters;
using TelmeDor;
using CalvoLio;

namespace CalvoLio
{
    /// <summary>
    /// Holds parameters 3700 to 3754. The 55 passed to the base constructor equals the number of
    /// Add calls below.
    /// </summary>
    class RobotRanges : GroupElements
    {
        public RobotRanges(uint _hlpId) : base("Robot Ranges", 55)
        {
            // Shared bound for every coordinate entry, so each accepts values from -1E7 to 1E7,
            // with a default of 0.
            double upper = 1E7;
            // Index 0, parameter 3700: a byte option from 0 to 255 with labelled values 0x00 to
            // 0x07 named RE1 to RE8. Its help id _hlpId is reused by the second-block counterpart
            // at index 28.
            Add("Robot Range Enable", 3700, Params.parFamily.other, Params.parType.opt, _hlpId, 0, 255,
                0, Params.parEffect.realtime, Params.parDim.noDim, TypeCode.Byte);
            // this[0] reaches the entry just added only because it is the group's first. Inserting
            // an Add above would shift every hardcoded index in this constructor and in defValue.
            this[0].AddResVal(0x00, "RE1");
            this[0].AddResVal(0x01, "RE2");
            this[0].AddResVal(0x02, "RE3");
            this[0].AddResVal(0x03, "RE4");
            this[0].AddResVal(0x04, "RE5");
            this[0].AddResVal(0x05, "RE6");
            this[0].AddResVal(0x06, "RE7");
            this[0].AddResVal(0x07, "RE8");
            // Index 1, parameter 3701, with help id _hlpId + 1, which index 29 shares.
            Add("Robot Range Internally Forbidden", 3701, Params.parFamily.other, Params.parType.opt, _hlpId + 1,
                0, 255, 0, Params.parEffect.realtime, Params.parDim.noDim, TypeCode.Byte);
            this[1].AddResVal(0x00, "IF1");
            this[1].AddResVal(0x01, "IF2");
            this[1].AddResVal(0x02, "IF3");
            this[1].AddResVal(0x03, "IF4");
            this[1].AddResVal(0x04, "IF5");
            this[1].AddResVal(0x05, "IF6");
            this[1].AddResVal(0x06, "IF7");
            this[1].AddResVal(0x07, "IF8");
            // Index 2, parameter 3702, with help id _hlpId + 2, which index 30 shares.
            Add("Robot Range Signal Enable", 3702, Params.parFamily.other, Params.parType.opt, _hlpId + 2,
                0, 255, 0, Params.parEffect.realtime, Params.parDim.noDim, TypeCode.Byte);
            this[2].AddResVal(0x00, "SE1");
            this[2].AddResVal(0x01, "SE2");
            this[2].AddResVal(0x02, "SE3");
            this[2].AddResVal(0x03, "SE4");
            this[2].AddResVal(0x04, "SE5");
            this[2].AddResVal(0x05, "SE6");
            this[2].AddResVal(0x06, "SE7");
            this[2].AddResVal(0x07, "SE8");
            // Index 3, parameter 3703, is the only option entry without a second-block
            // counterpart, and the only one that defValue does not default to zero.
            Add("Robot Range Calculation", 3703, Params.parFamily.other, Params.parType.opt, _hlpId + 3,
                0, 255, 0, Params.parEffect.realtime, Params.parDim.noDim, TypeCode.Byte);
            // The labelled values skip 0x03: they run 0x00 to 0x02, then 0x04 to 0x06, six labels
            // in all.
            this[3].AddResVal(0x00, "EFL");
            this[3].AddResVal(0x01, "EWR");
            this[3].AddResVal(0x02, "ELB");
            this[3].AddResVal(0x04, "IFL");
            this[3].AddResVal(0x05, "IWR");
            this[3].AddResVal(0x06, "ILB");
            // Index 4 opens the first block of coordinate entries, three per range: origin,
            // negative, then positive. Their help ids are _hlpId + 4, + 5 and + 6, and all sixteen
            // ranges repeat those three, so every origin shares one help id.
            Add("Robot Range1 Origin", 3704, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 4, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            Add("Robot Range1 Negative Distant", 3705, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 5, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            Add("Robot Range1 Positive Distant", 3706, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 6, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            // In the first block, range n starts at index 4 + 3 × (n − 1). For example, Range2
            // Origin is at 4 + 3 = 7, which is parameter 3707.
            Add("Robot Range2 Origin", 3707, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 4, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            Add("Robot Range2 Negative Distant", 3708, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 5, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            Add("Robot Range2 Positive Distant", 3709, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 6, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            Add("Robot Range3 Origin", 3710, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 4, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            Add("Robot Range3 Negative Distant", 3711, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 5, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            Add("Robot Range3 Positive Distant", 3712, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 6, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            Add("Robot Range4 Origin", 3713, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 4, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            Add("Robot Range4 Negative Distant", 3714, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 5, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            Add("Robot Range4 Positive Distant", 3715, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 6, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            Add("Robot Range5 Origin", 3716, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 4, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            Add("Robot Range5 Negative Distant", 3717, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 5, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            Add("Robot Range5 Positive Distant", 3718, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 6, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            Add("Robot Range6 Origin", 3719, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 4, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            Add("Robot Range6 Negative Distant", 3720, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 5, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            Add("Robot Range6 Positive Distant", 3721, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 6, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            Add("Robot Range7 Origin", 3722, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 4, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            Add("Robot Range7 Negative Distant", 3723, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 5, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            Add("Robot Range7 Positive Distant", 3724, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 6, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            Add("Robot Range8 Origin", 3725, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 4, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            Add("Robot Range8 Negative Distant", 3726, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 5, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            // Index 27, parameter 3727, closes the first block, and 27 is the upper bound of the
            // per-axis branch in defValue.
            Add("Robot Range8 Positive Distant", 3727, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 6, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            // Index 28, parameter 3728, opens the second block. It reuses the help id of index 0
            // and the same values 0x00 to 0x07, now labelled RE9 to RE16.
            Add("Robot Range Enable 2", 3728, Params.parFamily.other, Params.parType.opt, _hlpId,
                0, 255, 0, Params.parEffect.realtime, Params.parDim.noDim, TypeCode.Byte);
            // this[28] is only correct while exactly 28 entries were added before this one.
            this[28].AddResVal(0x00, "RE9");
            this[28].AddResVal(0x01, "RE10");
            this[28].AddResVal(0x02, "RE11");
            this[28].AddResVal(0x03, "RE12");
            this[28].AddResVal(0x04, "RE13");
            this[28].AddResVal(0x05, "RE14");
            this[28].AddResVal(0x06, "RE15");
            this[28].AddResVal(0x07, "RE16");
            // Index 29, parameter 3729, mirrors index 1 with labels IF9 to IF16.
            Add("Robot Range Internally Forbidden 2", 3729, Params.parFamily.other, Params.parType.opt, _hlpId + 1,
                0, 255, 0, Params.parEffect.realtime, Params.parDim.noDim, TypeCode.Byte);
            this[29].AddResVal(0x00, "IF9");
            this[29].AddResVal(0x01, "IF10");
            this[29].AddResVal(0x02, "IF11");
            this[29].AddResVal(0x03, "IF12");
            this[29].AddResVal(0x04, "IF13");
            this[29].AddResVal(0x05, "IF14");
            this[29].AddResVal(0x06, "IF15");
            this[29].AddResVal(0x07, "IF16");
            // Index 30, parameter 3730, is the last option entry, and 30 is the bound of the
            // per-channel branch in defValue.
            Add("Robot Range Signal Enable 2", 3730, Params.parFamily.other, Params.parType.opt, _hlpId + 2,
                0, 255, 0, Params.parEffect.realtime, Params.parDim.noDim, TypeCode.Byte);
            this[30].AddResVal(0x00, "SE9");
            this[30].AddResVal(0x01, "SE10");
            this[30].AddResVal(0x02, "SE11");
            this[30].AddResVal(0x03, "SE12");
            this[30].AddResVal(0x04, "SE13");
            this[30].AddResVal(0x05, "SE14");
            this[30].AddResVal(0x06, "SE15");
            this[30].AddResVal(0x07, "SE16");
            // The second block's coordinates start at index 31. Range k, for k from 9 to 16,
            // starts at 31 + 3 × (k − 9). For example, Range12 Origin is at 31 + 9 = 40, which is
            // parameter 3740.
            Add("Robot Range9 Origin", 3731, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 4, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            Add("Robot Range9 Negative Distant", 3732, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 5, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            Add("Robot Range9 Positive Distant", 3733, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 6, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            Add("Robot Range10 Origin", 3734, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 4, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            Add("Robot Range10 Negative Distant", 3735, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 5, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            Add("Robot Range10 Positive Distant", 3736, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 6, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            Add("Robot Range11 Origin", 3737, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 4, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            Add("Robot Range11 Negative Distant", 3738, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 5, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            Add("Robot Range11 Positive Distant", 3739, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 6, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            Add("Robot Range12 Origin", 3740, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 4, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            Add("Robot Range12 Negative Distant", 3741, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 5, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            Add("Robot Range12 Positive Distant", 3742, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 6, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            Add("Robot Range13 Origin", 3743, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 4, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            Add("Robot Range13 Negative Distant", 3744, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 5, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            Add("Robot Range13 Positive Distant", 3745, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 6, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            Add("Robot Range14 Origin", 3746, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 4, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            Add("Robot Range14 Negative Distant", 3747, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 5, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            Add("Robot Range14 Positive Distant", 3748, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 6, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            Add("Robot Range15 Origin", 3749, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 4, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            Add("Robot Range15 Negative Distant", 3750, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 5, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            Add("Robot Range15 Positive Distant", 3751, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 6, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            Add("Robot Range16 Origin", 3752, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 4, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            Add("Robot Range16 Negative Distant", 3753, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 5, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
            // Index 54, parameter 3754, is the last entry, so the group holds 55 entries once the
            // constructor returns.
            Add("Robot Range16 Positive Distant", 3754, Params.parFamily.coordinate, Params.parType.coord, _hlpId + 6, -upper, upper,
                0, Params.parEffect.realtime, Params.parDim.length, TypeCode.Double);
        }

        /// <summary>
        /// Walks every index and picks the loop bound by block. Option entries get one value per
        /// channel (Config.NumberOfChannels) and coordinate entries one per axis
        /// (Config.NumberOfAxes). Values are passed to SetVal as strings, for positions 0 up to the
        /// bound minus one.
        /// </summary>
        protected override void defValue()
        {
            // The thresholds 2, 3, 27 and 30 mirror the Add order in the constructor. If Count
            // were larger than 55, the final branch would treat every extra index as a per-axis
            // entry.
            for (int n = 0; n < Count; n++)
            {
                // Indices 0 to 2 are the first block's byte options.
                if (n <= 2)
                {
                    for (int i = 0; i < Config.NumberOfChannels; i++)
                    {
                        // Every channel starts at zero. With NumberOfChannels at 2, for example,
                        // SetVal runs for channels 0 and 1.
                        this[n].SetVal(i, "0");
                    }
                }
                else if (n == 3)
                {
                    // Index 3 is addressed directly as this[3]. Inside this branch that is the
                    // same entry as this[n].
                    for (int i = 0; i < Config.NumberOfChannels; i++)
                    {
                        // Each channel of index 3 gets the string "19", the only non-zero default
                        // in the group.
                        this[3].SetVal(i, "19");
                    }
                }
                else if (n <= 27)
                {
                    // Indices 4 to 27, the first-block coordinates, get a zero per axis rather
                    // than per channel.
                    for (int i = 0; i < Config.NumberOfAxes; i++)
                    {
                        this[n].SetVal(i, "0");
                    }
                }
                else if (n <= 30)
                {
                    // Indices 28 to 30, the second block's byte options, get a zero per channel
                    // like indices 0 to 2.
                    for (int i = 0; i < Config.NumberOfChannels; i++)
                    {
                        this[n].SetVal(i, "0");
                    }
                }
                else
                {
                    // Every remaining index, which is 31 to 54 after the constructor, is a
                    // second-block coordinate and gets a zero per axis.
                    for (int i = 0; i < Config.NumberOfAxes; i++)
                    {
                        this[n].SetVal(i, "0");
                    }
                }
            }
        }
    }
}
