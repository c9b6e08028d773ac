namespace CynoNex
{
    public partial class FToffMillTable
    {
        /// <summary>
        /// The columns of a mill tool offset import line (numbers as the import's comments give them;
        /// 20.. the lathe values of a mill/turn channel, 26.. the turning tool's solid data).
        /// </summary>
        private enum eToolOffsetColumns
        {
            none = -1,
            LGeom = 0, LWear = 1, RGeom = 2, RWear = 3, Q_Turn = 4, Comment = 5, CornerRgeo = 6, CornerRwear = 7,
            Type = 8, CutL = 9, CutE = 10, Angle = 11, ShankDia = 12,
            IGeom = 20, IWear = 21, IGeomR = 22, IWearR = 23, Iq = 24,
            PType = 26, PSubtype = 27, PTorientation = 28, PAngle = 29, PAngleP = 30, LengthExtraC = 31, LengthExtraL = 32,
            Thickness = 33, PInnerDiameter = 34, PLExtraC = 35, PLExtraL = 36
        }

        /// <summary>Clears one tool offset group (global index): length and radius geometry and wear, Q and comment.</summary>
        private void DelThisGroup(int globalIndex, int localIndex)
        {
            COffsetInterface.ToolOffsetMill.LGeom[-1, globalIndex] = 0;
            COffsetInterface.ToolOffsetMill.LWear[-1, globalIndex] = 0;
            COffsetInterface.ToolOffsetMill.RGeom[-1, globalIndex] = 0;
            COffsetInterface.ToolOffsetMill.RWear[-1, globalIndex] = 0;
            COffsetInterface.ToolOffsetMill.QValue[-1, globalIndex] = 0;
            COffsetInterface.ToolOffsetMill.Comment[-1, globalIndex] = "";
        }

        /// <summary>Its own designer part, as the sibling tables have it (the controls are the base's).</summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Text = "FToffMillTable";
        }
    }
}
