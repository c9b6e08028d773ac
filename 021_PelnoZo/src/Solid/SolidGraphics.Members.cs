namespace PelnoZo.Solid
{
    /// <summary>Numbers of the kernel parameters that the solid simulation reads (Params.GetInt64).</summary>
    static class Prm
    {
        /// <summary>Machine-wide parameters.</summary>
        public enum Common : uint
        {
            _3205 = 3205,   // rotation direction of the 1st rotary axis
            _3209 = 3209,   // rotation direction of the 2nd rotary axis
            _3212 = 3212,   // five-axis control
        }

        /// <summary>Channel parameters.</summary>
        public enum Chn : uint
        {
            _1414 = 1414,
            _1416 = 1416,
        }
    }

    // Members of SolidGraphics that its other partial files name but none declares.
    public partial class SolidGraphics
    {
        /// <summary>Codes of BasicControlSolid for the view (as the view buttons send them).</summary>
        private enum BCviewMode
        {
            ResetView = 4,  // fit the view again (double click, size reset)
        }
    }
}
