/*
 * Draws a compensation report for two rotary axes: each grid point's X/Y/Z position errors appear
 * as a small coloured three-arm glyph on a scrollable grid, and each axis's angle errors appear
 * beside it. The host sets ReportParams, the axis names, DecimalDigits and PointValue before the
 * control loads. OnLoad copies the angle errors into the two pairs of value controls, and the
 * paint handlers then draw from shared state (SelectedScale, GridSize, the selection indices and
 * the measured character size). Clicking the diagram selects a grid point, whose values are then
 * shown in the "Selected" group. The +/- buttons step through ScaleTable, and DrawDiagram and
 * OptimalSize both set DrawingArea, which resizing and click hit-testing rely on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using AlnoTo;



namespace CalvoLio
{
    public partial class Compen5Dvisualizer : UserControl
    {
        /// <summary>
        /// Used to split the Y error across the horizontal and vertical screen axes, so a 45° arm
        /// keeps the same length a straight arm would have.
        /// </summary>
        private static readonly double Sqrt2 = Math.Sqrt(2);
        /// <summary>
        /// Grid layout (Fi1/Fi2 start, step and count) and rotary axis directions. OnLoad, every
        /// paint, clicks and OptimalSize all read it, so it must be assigned before the control
        /// loads.
        /// </summary>
        public AlnoTo.Direct.Channel.RotaryComp.tRotComp_Riport ReportParams { get; set; }
        /// <summary>
        /// Prefix for the group titles, the grid labels and the Selected title. The group titles
        /// are set only once, in OnLoad.
        /// </summary>
        public String RotAx1Name { get; set; }
        public String RotAx2Name { get; set; }

        /// <summary>
        /// Index into ScaleTable. The plus/minus buttons and the GridScaling setter keep it within
        /// 0..12.
        /// </summary>
        private int SelectedScale;
        /// <summary>
        /// Millimetres per pixel: one grid step of GridSize pixels stands for GridScaling mm. With
        /// GridSize 50 and GridScaling 0.01 this is 0.0002 mm per pixel.
        /// </summary>
        private double OnePosScaling { get { return GridScaling / GridSize; } }
        public double GridScaling
        {
            get
            {
                return ScaleTable[SelectedScale];
            }
            // Snaps the requested value up to the nearest table entry, and values outside the
            // table clamp to its ends. Example: 0.003 lies between 0.002 and 0.005, so the loop
            // stops at index 5 and GridScaling then reads back 0.005.
            set
            {
                if (value <= ScaleTable[0])
                {
                    SelectedScale = 0;
                    return;
                }
                if (ScaleTable[ScaleTable.Length - 1] <= value)
                {
                    SelectedScale = ScaleTable.Length - 1;
                    return;
                }
                for (int i = 0; i < ScaleTable.Length; i++)
                {
                    if (ScaleTable[i] >= value)
                    {
                        SelectedScale = i;
                        return;
                    }
                }
                return;
            }
        }
        /// <summary>
        /// Number of decimals used for error values and for the scale label.
        /// </summary>
        public int DecimalDigits { get; set; }

        /// <summary>
        /// X, Y and Z are drawn in red, green and blue both in the point glyphs and in the
        /// angle-error crosses.
        /// </summary>
        private Pen Xpen = System.Drawing.Pens.Red;
        private Pen Ypen = Pens.Green;
        private Pen Zpen = System.Drawing.Pens.Blue;
        private Brush Xbrush = Brushes.Red;
        private Brush Ybrush = Brushes.Green;
        private Brush Zbrush = Brushes.Blue;
        /// <summary>
        /// Monospaced, so the single average character width from MeasureOneChar is enough to
        /// centre text.
        /// </summary>
        private Font FixedFont = new Font(FontFamily.GenericMonospace, 10);
        /// <summary>
        /// One entry per grid point, flattened with the Fi2 index running fastest: point (i, j) is
        /// at i * Fi2_Num + j.
        /// </summary>
        public List<AlnoTo.Direct.Channel.RotaryComp.tRotComp_Riport_Table> PointValue = new List<AlnoTo.Direct.Channel.RotaryComp.tRotComp_Riport_Table>();
        /// <summary>
        /// Pixel distance between neighbouring grid points, and also the length of the scale bar.
        /// </summary>
        private int GridSize = 50;
        /// <summary>
        /// Pixel size of the grid, (Fi1_Num + 1) by (Fi2_Num + 1) steps. It stays 0x0 until
        /// DrawDiagram or OptimalSize runs, so any click before then clears the selection.
        /// </summary>
        private Size DrawingArea = new Size(0, 0);
        /// <summary>
        /// Read only by OptimalSize, to reserve room above and to the left of the grid.
        /// </summary>
        private Point GraphStart = new Point(2, 65);
        private Point SelectedTextpos = new Point(65, 25);
        private Point SampleCartPos = new Point(3, 50);
        private Point ScalePos = new Point(37, 5);
        private static String StrSelected = "Selected";
        private static String StrErrVal = "Error";
        private static String StrCompVal = "Comp.Val";
        private static String StrUnit = "mm";
        private static String StrErrCompSeparator = "     ";
        /// <summary>
        /// Lower bound applied by OptimalSize. Its width equals the control's designer width.
        /// </summary>
        private Size MinSize = new Size(718, 200);
        /// <summary>
        /// Allowed mm-per-grid-step values in ascending 1-2-5 steps. The GridScaling setter's
        /// search depends on this ascending order.
        /// </summary>
        static double[] ScaleTable = new double[]{ 0.0001, 0.0002, 0.0005, 0.001,
                                                   0.002,  0.005,  0.01,   0.02,
                                                   0.05,   0.1,    0.2,    0.5,  1.0 };

        public struct Vector3D
        {
            public double X;
            public double Y;
            public double Z;
        }

        /// <summary>
        /// Pixel size of one FixedFont character. It is measured lazily on the first paint, because
        /// measuring needs a Graphics.
        /// </summary>
        private Size OneCharSize;
        public Compen5Dvisualizer()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            RefreshAngleError();

            gbAx1AngleError.Text = RotAx1Name + " axis - angle error";
            gbAx2AngleError.Text = RotAx2Name + " axis - angle error";
        }


        /// <summary>
        /// For each rotary axis, every direction component with magnitude below 0.9 is shown
        /// multiplied by 1000: the first goes to Dir1 and the next to Dir2, and a third would
        /// overwrite Dir2. A component of magnitude 0.9 or more is taken as the axis itself and is
        /// not shown; if it is negative, both shown values are negated. Example: (0.0001, -0.00002,
        /// -1) gives X 0.1 and Y -0.02, which the sign flip turns into -0.1 and 0.02. A control
        /// that receives no component keeps its previous name and value.
        /// </summary>
        private void RefreshAngleError()
        {
            bool firstDir = false;
            double smDev = 1;

            if (Math.Abs(ReportParams.Rot1_X) < 0.9)
            {
                Ax1AngleErrDir1.AxisName = "X";
                firstDir = true;
                Ax1AngleErrDir1.AngleErrorValue = ReportParams.Rot1_X * 1000.0;
            }
            else
            {
                smDev = ReportParams.Rot1_X;
            }
            if (Math.Abs(ReportParams.Rot1_Y) < 0.9)
            {
                if (firstDir)
                {
                    Ax1AngleErrDir2.AxisName = "Y";
                    Ax1AngleErrDir2.AngleErrorValue = ReportParams.Rot1_Y * 1000.0;
                }
                else
                {
                    Ax1AngleErrDir1.AxisName = "Y";
                    firstDir = true;
                    Ax1AngleErrDir1.AngleErrorValue = ReportParams.Rot1_Y * 1000.0;
                }
            }
            else
            {
                smDev = ReportParams.Rot1_Y;
            }
            if (Math.Abs(ReportParams.Rot1_Z) < 0.9)
            {
                if (firstDir)
                {
                    Ax1AngleErrDir2.AxisName = "Z";
                    Ax1AngleErrDir2.AngleErrorValue = ReportParams.Rot1_Z * 1000.0;
                }
                else
                {
                    Ax1AngleErrDir1.AxisName = "Z";
                    firstDir = true;
                    Ax1AngleErrDir1.AngleErrorValue = ReportParams.Rot1_Z * 1000.0;
                }
            }
            else
            {
                smDev = ReportParams.Rot1_Z;
            }
            if (smDev < 0)
            {
                Ax1AngleErrDir1.AngleErrorValue *= -1;
                Ax1AngleErrDir2.AngleErrorValue *= -1;
            }
            // Reset both, then repeat the same selection for the second rotary axis.
            firstDir = false;
            smDev = 1;
            if (Math.Abs(ReportParams.Rot2_X) < 0.9)
            {
                Ax2AngleErrDir1.AxisName = "X";
                firstDir = true;
                Ax2AngleErrDir1.AngleErrorValue = ReportParams.Rot2_X * 1000.0;
            }
            else
            {
                smDev = ReportParams.Rot2_X;
            }
            if (Math.Abs(ReportParams.Rot2_Y) < 0.9)
            {
                if (firstDir)
                {
                    Ax2AngleErrDir2.AxisName = "Y";
                    Ax2AngleErrDir2.AngleErrorValue = ReportParams.Rot2_Y * 1000.0;
                }
                else
                {
                    Ax2AngleErrDir1.AxisName = "Y";
                    firstDir = true;
                    Ax2AngleErrDir1.AngleErrorValue = ReportParams.Rot2_Y * 1000.0;
                }
            }
            else
            {
                smDev = ReportParams.Rot2_Y;
            }
            if (Math.Abs(ReportParams.Rot2_Z) < 0.9)
            {
                if (firstDir)
                {
                    Ax2AngleErrDir2.AxisName = "Z";
                    Ax2AngleErrDir2.AngleErrorValue = ReportParams.Rot2_Z * 1000.0;
                }
                else
                {
                    Ax2AngleErrDir1.AxisName = "Z";
                    firstDir = true;
                    Ax2AngleErrDir1.AngleErrorValue = ReportParams.Rot2_Z * 1000.0;
                }
            }
            else
            {
                smDev = ReportParams.Rot2_Z;
            }
            if (smDev < 0)
            {
                Ax2AngleErrDir1.AngleErrorValue *= -1;
                Ax2AngleErrDir2.AngleErrorValue *= -1;
            }
        }

        /// <summary>
        /// Maps "X", "Y" or "Z" to its colour. Any other name returns false and leaves the refs
        /// unchanged, which makes DrawAngleError draw nothing.
        /// </summary>
        private bool GetAxisPenBrush(String iAxName, ref Pen oPen, ref Brush oBrush)
        {
            switch (iAxName)
            {
                case "X":
                    oPen = Xpen;
                    oBrush = Xbrush;
                    return true;
                case "Y":
                    oPen = Ypen;
                    oBrush = Ybrush;
                    return true;
                case "Z":
                    oPen = Zpen;
                    oBrush = Zbrush;
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Measures the character size on the control's first paint. The diagram panel's handler
        /// does the same in case it paints first.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (OneCharSize.IsEmpty)
            {
                OneCharSize = MeasureOneChar(e.Graphics);
            }

        }

        private void gbAx1AngleError_Paint(object sender, PaintEventArgs e)
        {
            // Top-left of the 60-pixel cross, just right of the value controls, which end at x =
            // 277.
            Point iPos = new Point(285, 10);
            if (!(sender is GroupBox))
            {
                return;
            }
            DrawAngleError(e.Graphics, iPos, Ax1AngleErrDir1, Ax1AngleErrDir2);
        }

        private void gbAx2AngleError_Paint(object sender, PaintEventArgs e)
        {
            Point iPos = new Point(285, 10);
            if (!(sender is GroupBox))
            {
                return;
            }
            DrawAngleError(e.Graphics, iPos, Ax2AngleErrDir1, Ax2AngleErrDir2);
        }

        private void diagramPanel_Paint(object sender, PaintEventArgs e)
        {
            if (OneCharSize.IsEmpty)
            {
                OneCharSize = MeasureOneChar(e.Graphics);
            }
            DrawDiagram(e.Graphics, new Point(0, 0));
        }

        private void gbSelected_Paint(object sender, PaintEventArgs e)
        {
            DrawStatus(e.Graphics);
            DrawSampleCartesian(e.Graphics, SampleCartPos);
        }

        private void PanelScale_Paint(object sender, PaintEventArgs e)
        {
            DrawScale(e.Graphics, ScalePos);
        }

        /// <summary>
        /// Averages the width over 17 characters, which evens out per-glyph rounding; the height is
        /// one full line.
        /// </summary>
        private Size MeasureOneChar(Graphics g)
        {
            String one26 = "ABCDEFGHIJKLMNOPQ";
            SizeF sizeOne26 = g.MeasureString(one26, FixedFont);
            return new Size((int)Math.Round(sizeOne26.Width / one26.Length), (int)Math.Round(sizeOne26.Height));
        }

        /// <summary>
        /// Draws a cross with its horizontal line in the first axis colour and its vertical line in
        /// the second, then a black line from the centre to the two error values. Each value is
        /// scaled by 10 * 30 pixels, so 0.1 reaches the cross edge, and the vertical part is
        /// negated because screen y grows downward. Example: 0.0025 gives 0.75 px, which truncates
        /// to 0.
        /// </summary>
        private void DrawAngleError(Graphics g, Point iPos, CompenAxValCtrl RotAx1, CompenAxValCtrl RotAx2)
        {
            Pen Ax1Pen = null;
            Brush Ax1Brush = null;
            Pen Ax2Pen = null;
            Brush Ax2Brush = null;
            if (!(GetAxisPenBrush(RotAx1.AxisName, ref Ax1Pen, ref Ax1Brush)))
            {
                return;
            }
            if (!(GetAxisPenBrush(RotAx2.AxisName, ref Ax2Pen, ref Ax2Brush)))
            {
                return;
            }
            int iGridSize = 60;
            Size DrawingArea = new Size(iGridSize, iGridSize);
            Point iMiddlePos = new Point(iPos.X + DrawingArea.Width / 2, iPos.Y + DrawingArea.Height / 2);

            g.DrawLine(Ax1Pen, new Point(iPos.X, iPos.Y + DrawingArea.Height / 2), new Point(iPos.X + DrawingArea.Width, iPos.Y + DrawingArea.Height / 2));
            g.DrawLine(Ax2Pen, new Point(iPos.X + DrawingArea.Width / 2, iPos.Y), new Point(iPos.X + DrawingArea.Width / 2, iPos.Y + DrawingArea.Height));

            Point EndPoint = new Point(iMiddlePos.X + (int)(RotAx1.AngleErrorValue * 10.0 * iGridSize / 2.0),
                                       iMiddlePos.Y + (int)(-RotAx2.AngleErrorValue * 10.0 * iGridSize / 2.0));

            g.DrawLine(Pens.Black, iMiddlePos, EndPoint);
        }

        /// <summary>
        /// Draws a GridSize-wide bar with 4-pixel end ticks, the mm value of one step centred above
        /// it and the unit centred below. The value GridSize * OnePosScaling equals GridScaling,
        /// e.g. "0.0100" with four decimals, and commas become dots so comma-decimal cultures show
        /// the same text. The bar sits two character heights below iPos to leave room for the
        /// label.
        /// </summary>
        private void DrawScale(Graphics g, Point iPos)
        {
            Point ScalePos = new Point(iPos.X + 3, iPos.Y + OneCharSize.Height * 2);

            String ScaleStr = (GridSize * OnePosScaling).ToString("F" + DecimalDigits).Replace(',', '.');
            g.DrawString(ScaleStr, FixedFont, Brushes.Black,
                         new Point(ScalePos.X + (GridSize - ScaleStr.Length * OneCharSize.Width) / 2, ScalePos.Y - (int)(OneCharSize.Height * 1.1)));
            g.DrawString(StrUnit, FixedFont, Brushes.Black,
                         new Point(ScalePos.X + (GridSize - StrUnit.Length * OneCharSize.Width) / 2, ScalePos.Y + (int)(OneCharSize.Height * 0.1)));

            g.DrawLine(Pens.Black, ScalePos, new Point(ScalePos.X + GridSize, ScalePos.Y));
            g.DrawLine(Pens.Black, new Point(ScalePos.X, ScalePos.Y - 4), new Point(ScalePos.X, ScalePos.Y + 4));
            g.DrawLine(Pens.Black, new Point(ScalePos.X + GridSize, ScalePos.Y - 4), 
                                   new Point(ScalePos.X + GridSize, ScalePos.Y + 4));            
        }

        /// <summary>
        /// Draws the legend glyph from a synthetic point whose three errors equal 0.6 grid steps in
        /// mm. Because DrawOnePos divides by OnePosScaling, every arm is 30 pixels at GridSize 50
        /// whatever the scale. Each letter sits just past its arm's tip; the Y letter is about 21
        /// pixels (30/√2) along each axis.
        /// </summary>
        private void DrawSampleCartesian(Graphics g, Point iPos)
        {
            AlnoTo.Direct.Channel.RotaryComp.tRotComp_Riport_Table PointPosError;
            PointPosError = new AlnoTo.Direct.Channel.RotaryComp.tRotComp_Riport_Table();

            Point xScalePos = new Point(iPos.X + 10, iPos.Y + GridSize / 3);

            double drawErr = GridSize * 0.6;
            PointPosError.ErrX = (double)OnePosScaling * drawErr;
            PointPosError.ErrY = (double)OnePosScaling * drawErr;
            PointPosError.ErrZ = (double)OnePosScaling * drawErr;
            DrawOnePos(g, xScalePos, PointPosError);
            g.DrawString("X", FixedFont, Xbrush, new Point(xScalePos.X + (int)drawErr, xScalePos.Y - OneCharSize.Height / 2));
            g.DrawString("Y", FixedFont, Ybrush, new Point(xScalePos.X + (int)(drawErr / Sqrt2), xScalePos.Y - (int)(drawErr / Sqrt2) - OneCharSize.Height));
            g.DrawString("Z", FixedFont, Zbrush, new Point(xScalePos.X - (int)(OneCharSize.Width / 1.75), xScalePos.Y - (int)(drawErr) - OneCharSize.Height));
        }

        /// <summary>
        /// Writes the selected point's error and compensation values as three lines. Nothing is
        /// drawn without a valid grid, data and selection, or when the index is past the end of
        /// PointValue.
        /// </summary>
        private void DrawStatus(Graphics g)
        {
            if (ReportParams.Fi1_Step <= 0 || ReportParams.Fi2_Step <= 0)
            {
                return;
            }
            if (PointValue == null || PointValue.Count == 0)
            {
                return;
            }

            if (Selected_Fi1 >= 0 && Selected_Fi2 >= 0)
            {
                // The same flat index the diagram uses, e.g. selection (2, 3) with Fi2_Num 5 gives
                // 13.
                int idx = (int)(Selected_Fi1 * ReportParams.Fi2_Num + (UInt32)Selected_Fi2);
                if (idx < PointValue.Count)
                {
                    String DrawTxt = StrErrVal + " X " + PositionToString(PointValue[idx].ErrX) + StrErrCompSeparator + "(" + StrCompVal + " X " + PositionToString(PointValue[idx].CompX) + ")\r\n" +
                                     StrErrVal + " Y " + PositionToString(PointValue[idx].ErrY) + StrErrCompSeparator + "(" + StrCompVal + " Y " + PositionToString(PointValue[idx].CompY) + ")\r\n" +
                                     StrErrVal + " Z " + PositionToString(PointValue[idx].ErrZ) + StrErrCompSeparator + "(" + StrCompVal + " Z " + PositionToString(PointValue[idx].CompZ) + ")";
                    g.DrawString(DrawTxt, FixedFont, Brushes.Black, SelectedTextpos);
                }
            }
        }

        /// <summary>
        /// Paints the grid onto diagramPanel. It first resizes the panel to the grid so ScrollPanel
        /// can scroll it, then draws the highlight, the labels and one glyph per point. Point (i,
        /// j) is drawn at ((i + 1) * GridSize, (j + 1) * GridSize), which leaves one step of margin
        /// for the labels. Any exception, e.g. PointValue holding fewer than Fi1_Num * Fi2_Num
        /// entries, silently ends painting with whatever has already been drawn.
        /// </summary>
        private void DrawDiagram(Graphics g, Point iPosition)
        {
            try
            {
                if (ReportParams.Fi1_Step <= 0 || ReportParams.Fi2_Step <= 0)
                {
                    return;
                }
                if (PointValue == null || PointValue.Count == 0)
                {
                    return;
                }
                DrawingArea = new Size((int)(ReportParams.Fi1_Num + 1) * GridSize, (int)(ReportParams.Fi2_Num + 1) * GridSize);
                if (DrawingArea != diagramPanel.Size)
                {
                    diagramPanel.Size = DrawingArea;
                }

                // Selection
                if (Selected_Fi1 >= 0 && Selected_Fi2 >= 0)
                {
                    // A GridSize square centred on the selected point, drawn first so the glyph
                    // and labels lie on top of it.
                    Point SelectedAreaPos = new Point((Selected_Fi1 + 1) * GridSize - GridSize / 2, (Selected_Fi2 + 1) * GridSize - GridSize / 2);
                    g.FillRectangle(Brushes.LightSkyBlue, new Rectangle(SelectedAreaPos, new Size(GridSize, GridSize)));
                }

                // X description
                for (uint i = 0; i < ReportParams.Fi1_Num; i++)
                {
                    // Fi1 labels run along the bottom edge, a third of a step above it, each
                    // starting 17 pixels left of its column at GridSize 50.
                    Point XaxPos = new Point(iPosition.X + (int)i * GridSize + (int)(GridSize / 1.5), iPosition.Y + DrawingArea.Height - GridSize / 3);
                    double XaxVal = ReportParams.Fi1_Start + (double)i * ReportParams.Fi1_Step;
                    g.DrawString(RotAx1Name + XaxVal, FixedFont, Brushes.Black, XaxPos);
                }
                // Y description
                for (uint i = 0; i < ReportParams.Fi2_Num; i++)
                {
                    // Fi2 labels run down the left edge, each 17 pixels above its row at GridSize
                    // 50.
                    Point YaxPos = new Point(iPosition.X, iPosition.Y + (int)i * GridSize + (int)(GridSize / 1.5));
                    double YaxVal = ReportParams.Fi2_Start + (double)i * ReportParams.Fi2_Step;
                    g.DrawString(RotAx2Name + YaxVal, FixedFont, Brushes.Black, YaxPos);
                }

                // Cartesian sample draw
                for (uint i = 0; i < ReportParams.Fi1_Num; i++)
                {
                    for (uint j = 0; j < ReportParams.Fi2_Num; j++)
                    {
                        DrawOnePos(g, new Point((int)(iPosition.X + (i + 1) * GridSize), (int)(iPosition.Y + (j + 1) * GridSize)), PointValue[(int)(i * ReportParams.Fi2_Num + j)]);
                    }
                }
            }
            catch (Exception)
            {
                return;
            }
        }

        /// <summary>
        /// Uses DecimalDigits decimals and a dot separator, and adds an explicit "+" for zero and
        /// positive values. With four decimals, 0.0123 gives "+0.0123" and -0.0123 gives "-0.0123".
        /// </summary>
        private String PositionToString(double iValue)
        {
            String retVal = "";
            if (iValue >= 0)
            {
                retVal = "+";
            }
            retVal += iValue.ToString("F" + DecimalDigits).Replace(',', '.');
            return retVal;
        }

        /// <summary>
        /// Draws three arms from iPosition: X to the right, Y up-right at 45° and Z straight up,
        /// each ErrN / OnePosScaling pixels long (truncated), with negative errors pointing the
        /// other way. Example: ErrX 0.004 at 0.0002 mm per pixel gives a 20-pixel arm.
        /// </summary>
        private void DrawOnePos(Graphics g, Point iPosition, AlnoTo.Direct.Channel.RotaryComp.tRotComp_Riport_Table iVal)
        {
            double YposError = iVal.ErrY / Sqrt2;
            Point XscalePos = new Point(iPosition.X + (int)(iVal.ErrX / OnePosScaling), iPosition.Y);
            Point YscalePos = new Point(iPosition.X + (int)(YposError / OnePosScaling), iPosition.Y - (int)(YposError / OnePosScaling));
            Point ZscalePos = new Point(iPosition.X, iPosition.Y - (int)(iVal.ErrZ / OnePosScaling));

            // An arm that truncates to zero length would be invisible, so it is forced to one
            // pixel in its positive direction. The Y check moves both coordinates together.
            if (XscalePos.X == iPosition.X)
                XscalePos.X += 1;
            if (YscalePos.X == iPosition.X || YscalePos.Y == iPosition.Y)
            {
                YscalePos.X += 1;
                YscalePos.Y -= 1;
            }
            if (ZscalePos.Y == iPosition.Y)
                ZscalePos.Y -= 1;

            g.DrawLine(Xpen, iPosition, XscalePos);
            g.DrawLine(Ypen, iPosition, YscalePos);
            g.DrawLine(Zpen, iPosition, ZscalePos);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
        }

        /// <summary>
        /// Maps a click to the nearest grid point. Shifting by half a step makes the cell around
        /// point i start at i * GridSize, and integer division then gives i, so Math.Round has
        /// nothing left to round. Example: x = 130 becomes 105, then 2, which is the point drawn at
        /// 150. The upper bounds keep indices below the counts, and clicks outside the range,
        /// including exactly on the lower edge, clear the selection.
        /// </summary>
        private void diagramPanel_MouseClick(object sender, MouseEventArgs e)
        {
            int posClickX = e.X - GridSize / 2;
            int posClickY = e.Y - GridSize / 2;
            if (posClickX > 0 && posClickX < (DrawingArea.Width - GridSize) &&
                posClickY > 0 && posClickY < (DrawingArea.Height - GridSize))
            {
                double dFi1 = posClickX / GridSize;
                double dFi2 = posClickY / GridSize;
                Selected_Fi1 = (int)Math.Round(dFi1);
                Selected_Fi2 = (int)Math.Round(dFi2);

                if (Selected_Fi1 >= 0 && Selected_Fi2 >= 0)
                {
                    int idx = (int)(Selected_Fi1 * ReportParams.Fi2_Num + (UInt32)Selected_Fi2);
                    if (idx < PointValue.Count)
                    {
                        gbSelected.Text = StrSelected + ": " + RotAx1Name + PointValue[idx].Fi1.ToString().Replace(',', '.') + "° | " +
                                          RotAx2Name + PointValue[idx].Fi2.ToString().Replace(',', '.') + "°";
                    }
                }
            }
            // out off range
            else
            {
                Selected_Fi1 = -1;
                Selected_Fi2 = -1;
                gbSelected.Text = StrSelected;
            }
            ((Control)sender).Refresh();
            this.Refresh();
        }

        /// <summary>
        /// -1 means no point is selected. Only diagramPanel_MouseClick changes these.
        /// </summary>
        private int Selected_Fi1 = -1;
        private int Selected_Fi2 = -1;

        /// <summary>
        /// Size that shows the whole grid without scrolling: the grid plus GraphStart plus one
        /// step, never smaller than MinSize, or 0x0 without a valid grid or data. Example: Fi1_Num
        /// 10 and Fi2_Num 6 give a 550x350 grid, so 602x465, widened to 718x465. Reading it also
        /// sets DrawingArea.
        /// </summary>
        public Size OptimalSize
        {
            get
            {
                if (ReportParams.Fi1_Step <= 0 || ReportParams.Fi2_Step <= 0)
                {
                    return new Size(0, 0);
                }

                if (PointValue == null || PointValue.Count == 0)
                {
                    return new Size(0, 0);
                }

                DrawingArea = new Size(((int)ReportParams.Fi1_Num + 1) * GridSize, ((int)ReportParams.Fi2_Num + 1) * GridSize);
                Size iOptimalSize = new Size(GraphStart.X + DrawingArea.Width + GridSize, GraphStart.Y + DrawingArea.Height + GridSize);

                if (iOptimalSize.Width < MinSize.Width)
                {
                    iOptimalSize.Width = MinSize.Width;
                }
                if (iOptimalSize.Height < MinSize.Height)
                {
                    iOptimalSize.Height = MinSize.Height;
                }
                return iOptimalSize;
            }
        }

        /// <summary>
        /// Lets ScrollPanel fill the rest of the control with a 2-pixel margin, capped at the grid
        /// size plus scrollbar thickness and 2 border pixels. It relies on the DrawingArea left by
        /// the last paint or by OptimalSize.
        /// </summary>
        private void Compen5Dvisualizer_Resize(object sender, EventArgs e)
        {
            ScrollPanel.SuspendLayout();
            Size ScrollPanelSize = new Size(this.Width - ScrollPanel.Location.X - 2, this.Height - ScrollPanel.Location.Y - 2);
            Size maxSize = new Size(DrawingArea.Width + SystemInformation.VerticalScrollBarWidth + 2,
                                   DrawingArea.Height + SystemInformation.HorizontalScrollBarHeight + 2);
            if (ScrollPanelSize.Width > maxSize.Width)
            {
                ScrollPanelSize.Width = maxSize.Width;
            }
            if (ScrollPanelSize.Height > maxSize.Height)
            {
                ScrollPanelSize.Height = maxSize.Height;
            }
            ScrollPanel.Size = ScrollPanelSize;
            ScrollPanel.ResumeLayout();
        }

        /// <summary>
        /// Keeps the non-editable second control of the pair on the same divider as the editable
        /// first one.
        /// </summary>
        private void Ax1AngleErrDir1_ScaleChanged(int iScaleVal)
        {
            Ax1AngleErrDir2.ScaleDivider = iScaleVal;
        }

        private void Ax2AngleErrDir1_ScaleChanged(int iScaleVal)
        {
            Ax2AngleErrDir2.ScaleDivider = iScaleVal;
        }

        /// <summary>
        /// Moves to the next larger GridScaling, so each pixel stands for more mm and the arms
        /// shrink; it stops at the last entry. Refresh repaints every child, including the diagram
        /// and the scale label.
        /// </summary>
        private void btnScalePlus_Click(object sender, EventArgs e)
        {
            if (SelectedScale < (ScaleTable.Length - 1))
            {
                SelectedScale++;
            }
            this.Refresh();
        }

        /// <summary>
        /// Moves to the next smaller GridScaling, which lengthens the arms; it stops at index 0.
        /// </summary>
        private void btnScaleMinus_Click(object sender, EventArgs e)
        {
            if (0 < SelectedScale)
            {
                SelectedScale--;
            }
            this.Refresh();
        }

    }
}
