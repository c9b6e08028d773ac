/*
 * Fixed colors shared as static read-only fields: the system highlight for feature geometry, lime
 * green and dark orange markers, and ControlDark.
 */
using System.Drawing;

namespace SELRADOR.InputData
{
    public class FeatureColors
    {
        public static readonly Color FeatureGeometryColor = SystemColors.Highlight;
        public static readonly Color Marker1Color = System.Drawing.Color.LimeGreen;
        public static readonly Color Marker2Color = System.Drawing.Color.DarkOrange;
        public static readonly Color EmptyGraphList = SystemColors.ControlDark;
    }
}
