/*
 * Holds spline limits and derives a buffer size from them: (5 + 1) * (1025 - 1) = 6144.
 */
namespace SELRADOR.SubOpData.DXFPanelInputListItem
{
    internal class Spline
    {
        private double SplineBuf()
        {
            return ((this.MAX_SPLINE_DEG + 1) * (this.MAX_SPLINE_LEN - 1));
        }
        private int MAX_SPLINE_LEN = 1025;
        private int MAX_SPLINE_DEG = 5;
    }
}
