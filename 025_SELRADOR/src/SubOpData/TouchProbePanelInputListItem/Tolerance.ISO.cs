/*
 * Holds two read-only TolData tables in the Tolerance class, one for hole classes and one for
 * shaft classes. Each row gives a class, a size range and two deviations, and each class spans
 * eight ranges from 0 to 120 mm.
 */
namespace SELRADOR.SubOpData.TouchProbePanelInputListItem
{
    /// <summary>
    /// ISO 286 limit deviations (micrometres) by nominal size range (mm, lower bound excluded,
    /// upper bound included) for the tolerance classes that the probing and tolerance inputs offer.
    /// </summary>
    public partial class Tolerance
    {
        /// <summary>
        /// For hole classes the fourth value is the upper deviation and the fifth, always zero, is
        /// the lower. For example, a 25 mm H7 hole falls in the 18–30 row and may be 0 to 21 µm
        /// over size.
        /// </summary>
        public static readonly TolData[] ToleranceISOHOLE = new TolData[]
        {
            new TolData("H7", 0, 3, 10, 0), new TolData("H7", 3, 6, 12, 0), new TolData("H7", 6, 10, 15, 0), new TolData("H7", 10, 18, 18, 0),
            new TolData("H7", 18, 30, 21, 0), new TolData("H7", 30, 50, 25, 0), new TolData("H7", 50, 80, 30, 0), new TolData("H7", 80, 120, 35, 0),
            new TolData("H8", 0, 3, 14, 0), new TolData("H8", 3, 6, 18, 0), new TolData("H8", 6, 10, 22, 0), new TolData("H8", 10, 18, 27, 0),
            new TolData("H8", 18, 30, 33, 0), new TolData("H8", 30, 50, 39, 0), new TolData("H8", 50, 80, 46, 0), new TolData("H8", 80, 120, 54, 0),
        };

        /// <summary>
        /// Shaft rows mirror the hole rows: the upper deviation is zero and the lower is negative.
        /// For example, a 25 mm h6 shaft may be up to 13 µm under size.
        /// </summary>
        public static readonly TolData[] ToleranceISOSHAFT = new TolData[]
        {
            new TolData("h6", 0, 3, 0, -6), new TolData("h6", 3, 6, 0, -8), new TolData("h6", 6, 10, 0, -9), new TolData("h6", 10, 18, 0, -11),
            new TolData("h6", 18, 30, 0, -13), new TolData("h6", 30, 50, 0, -16), new TolData("h6", 50, 80, 0, -19), new TolData("h6", 80, 120, 0, -22),
            new TolData("h7", 0, 3, 0, -10), new TolData("h7", 3, 6, 0, -12), new TolData("h7", 6, 10, 0, -15), new TolData("h7", 10, 18, 0, -18),
            new TolData("h7", 18, 30, 0, -21), new TolData("h7", 30, 50, 0, -25), new TolData("h7", 50, 80, 0, -30), new TolData("h7", 80, 120, 0, -35),
        };
    }
}
