using System;
using System.Drawing;
using System.Windows.Forms;
using PelnoZo;
using AlnoTo;
using WelvoNia;
using SELRADOR.InputData;

namespace SELRADOR.SubOpData.EngravePanelInputListItem
{
    /// <summary>
    /// Holds one point together with an integer type tag. Both values are set in the constructor
    /// and stay writable.
    /// </summary>
    class GraphPointTypes
    {
        /// <summary>
        /// The point types of a System.Drawing GraphicsPath (PathPointType): start, line, Bezier;
        /// the marker and the close-subpath flags are added to them at the end of a figure.
        /// </summary>
        public enum enumPointtype
        {
            StartPoint = 0,
            Line = 1,
            Bezier = 3,
            SubEndPointOffset = 0x20,
            EndBezierPointOffset = 0x80,
        }

        public int Type { get; set; }
        public PointF Point { get; set; }

        public GraphPointTypes(int iType, PointF iPoint)
        {
            Type = iType;
            Point = iPoint;
        }
    }
}
