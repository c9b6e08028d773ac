using System;
using System.Drawing;
using System.Windows.Forms;
using NCTAPIV2;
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
        public int Type { get; set; }
        public PointF Point { get; set; }

        public GraphPointTypes(int iType, PointF iPoint)
        {
            Type = iType;
            Point = iPoint;
        }
    }
}
