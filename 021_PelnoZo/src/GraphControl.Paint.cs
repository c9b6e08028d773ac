using TelmeDor;
using GalveNia;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CalvoLio;
using AlnoTo;

namespace PelnoZo
{
	public partial class GraphControl : TouchEventControl
	{
		/// <summary>
		/// Later drawing covers earlier drawing, so changing the order of the blocks below changes
		/// which overlay appears on top.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			// Catches every exception from the overlays so a paint never throws; execution then
			// continues to base.OnPaint below.
			try
			{
				// The same lock is taken again below while the magnifier reads pixels from
				// theBitmap, so both reads are serialized with any other holder of graphLock.
				lock (graphLock)
				{
					// Drawn at the origin without scaling; every overlay that follows is painted
					// over this image.
					e.Graphics.DrawImage(theBitmap, 0, 0);
				}

				// Draws the twelve edges of the limit box as a wireframe with penTool.
				if (ShowLimits)
				{

					// When set, the eight corners are projected again on every paint from
					// LimitX/Y/Zmin/max; otherwise the cached screen corners are used.
					if (balwayscalc)
					{
						int iX1 = 0, iY1 = 0, iX2 = 0, iY2 = 0;

						// The normal vector depends only on Trans, so it is computed once and
						// reused for every corner projection of this box.
						GraphicProjectPhase.NVector vp = GraphicProjectPhase.CalculateNormalVector(Color.Empty, Trans.Trans);

						// ProjectPhaseI followed by ProjectPhaseII turns a world point into a
						// projected point; only its integer iPoint is used, and the colour passed
						// in does not affect the pen, which is always penTool.
						GraphicProjectPhase.cPoint corner = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(new GraphicTestVector(LimitXmin, LimitYmin, LimitZmin, Color.Black), Trans.Trans, vp), Trans.Trans);
						// Flips Y, because projected Y grows upward while screen Y grows downward:
						// with sizeSave.Height 400 and intY 10, the screen row is 400 - 10 - 1 =
						// 389. The flip uses sizeSave rather than the current Height.
						iX1 = corner.iPoint.intX; iY1 = sizeSave.Height - corner.iPoint.intY - 1;
						corner = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(new GraphicTestVector(LimitXmax, LimitYmin, LimitZmin, System.Drawing.Color.Black), Trans.Trans, vp), Trans.Trans);
						iX2 = corner.iPoint.intX; iY2 = sizeSave.Height - corner.iPoint.intY - 1;
						// Edges are drawn as fans that share a start point in iX1/iY1 while only
						// iX2/iY2 change. The first fan runs from (min,min,min) to its three
						// neighbours, the next from (max,max,max) to three, and the last three
						// fans add two edges each, giving 12 edges.
						e.Graphics.DrawLine(penTool, iX1, iY1, iX2, iY2);
						corner = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(new GraphicTestVector(LimitXmin, LimitYmax, LimitZmin, System.Drawing.Color.Black), Trans.Trans, vp), Trans.Trans);
						iX2 = corner.iPoint.intX; iY2 = sizeSave.Height - corner.iPoint.intY - 1;
						e.Graphics.DrawLine(penTool, iX1, iY1, iX2, iY2);
						corner = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(new GraphicTestVector(LimitXmin, LimitYmin, LimitZmax, System.Drawing.Color.Black), Trans.Trans, vp), Trans.Trans);
						iX2 = corner.iPoint.intX; iY2 = sizeSave.Height - corner.iPoint.intY - 1;
						e.Graphics.DrawLine(penTool, iX1, iY1, iX2, iY2);

						// Begins the fan from the opposite corner (max,max,max) to the three
						// corners that differ from it in one coordinate.
						corner = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(new GraphicTestVector(LimitXmax, LimitYmax, LimitZmax, System.Drawing.Color.Black), Trans.Trans, vp), Trans.Trans);
						iX1 = corner.iPoint.intX; iY1 = sizeSave.Height - corner.iPoint.intY - 1;
						corner = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(new GraphicTestVector(LimitXmax, LimitYmax, LimitZmin, System.Drawing.Color.Black), Trans.Trans, vp), Trans.Trans);
						iX2 = corner.iPoint.intX; iY2 = sizeSave.Height - corner.iPoint.intY - 1;
						e.Graphics.DrawLine(penTool, iX1, iY1, iX2, iY2);
						corner = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(new GraphicTestVector(LimitXmax, LimitYmin, LimitZmax, System.Drawing.Color.Black), Trans.Trans, vp), Trans.Trans);
						iX2 = corner.iPoint.intX; iY2 = sizeSave.Height - corner.iPoint.intY - 1;
						e.Graphics.DrawLine(penTool, iX1, iY1, iX2, iY2);
						corner = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(new GraphicTestVector(LimitXmin, LimitYmax, LimitZmax, System.Drawing.Color.Black), Trans.Trans, vp), Trans.Trans);
						iX2 = corner.iPoint.intX; iY2 = sizeSave.Height - corner.iPoint.intY - 1;
						e.Graphics.DrawLine(penTool, iX1, iY1, iX2, iY2);

						// The remaining six edges start at (min,min,max), (min,max,min) and
						// (max,min,min), two edges each.
						corner = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(new GraphicTestVector(LimitXmin, LimitYmin, LimitZmax, System.Drawing.Color.Black), Trans.Trans, vp), Trans.Trans);
						iX1 = corner.iPoint.intX; iY1 = sizeSave.Height - corner.iPoint.intY - 1;
						corner = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(new GraphicTestVector(LimitXmax, LimitYmin, LimitZmax, System.Drawing.Color.Black), Trans.Trans, vp), Trans.Trans);
						iX2 = corner.iPoint.intX; iY2 = sizeSave.Height - corner.iPoint.intY - 1;
						e.Graphics.DrawLine(penTool, iX1, iY1, iX2, iY2);
						corner = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(new GraphicTestVector(LimitXmin, LimitYmax, LimitZmax, System.Drawing.Color.Black), Trans.Trans, vp), Trans.Trans);
						iX2 = corner.iPoint.intX; iY2 = sizeSave.Height - corner.iPoint.intY - 1;
						e.Graphics.DrawLine(penTool, iX1, iY1, iX2, iY2);

						corner = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(new GraphicTestVector(LimitXmin, LimitYmax, LimitZmin, System.Drawing.Color.Black), Trans.Trans, vp), Trans.Trans);
						iX1 = corner.iPoint.intX; iY1 = sizeSave.Height - corner.iPoint.intY - 1;
						corner = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(new GraphicTestVector(LimitXmin, LimitYmax, LimitZmax, System.Drawing.Color.Black), Trans.Trans, vp), Trans.Trans);
						iX2 = corner.iPoint.intX; iY2 = sizeSave.Height - corner.iPoint.intY - 1;
						e.Graphics.DrawLine(penTool, iX1, iY1, iX2, iY2);

						// iX1/iY1 still hold (min,max,min) from two steps above, so this edge to
						// (max,max,min) also starts there.
						corner = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(new GraphicTestVector(LimitXmax, LimitYmax, LimitZmin, System.Drawing.Color.Black), Trans.Trans, vp), Trans.Trans);
						iX2 = corner.iPoint.intX; iY2 = sizeSave.Height - corner.iPoint.intY - 1;
						e.Graphics.DrawLine(penTool, iX1, iY1, iX2, iY2);

						// The last fan adds (max,min,min) to (max,max,min) and (max,min,min) to
						// (max,min,max), which completes the 12 edges.
						corner = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(new GraphicTestVector(LimitXmax, LimitYmin, LimitZmin, System.Drawing.Color.Black), Trans.Trans, vp), Trans.Trans);
						iX1 = corner.iPoint.intX; iY1 = sizeSave.Height - corner.iPoint.intY - 1;
						corner = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(new GraphicTestVector(LimitXmax, LimitYmax, LimitZmin, System.Drawing.Color.Black), Trans.Trans, vp), Trans.Trans);
						iX2 = corner.iPoint.intX; iY2 = sizeSave.Height - corner.iPoint.intY - 1;
						e.Graphics.DrawLine(penTool, iX1, iY1, iX2, iY2);

						corner = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(new GraphicTestVector(LimitXmax, LimitYmin, LimitZmax, System.Drawing.Color.Black), Trans.Trans, vp), Trans.Trans);
						iX2 = corner.iPoint.intX; iY2 = sizeSave.Height - corner.iPoint.intY - 1;
						e.Graphics.DrawLine(penTool, iX1, iY1, iX2, iY2);
					}
					else
					{
						// Cached corners form two rings, Dn1..Dn4 and Up1..Up4. The 12 calls
						// connect each ring in the order 1-2-3-4-1 and join each Dn i to Up i.
						DrawBitmapLine(e.Graphics, penTool, drawLimCornDn1x, drawLimCornDn1y, drawLimCornDn2x, drawLimCornDn2y, true);//low
						DrawBitmapLine(e.Graphics, penTool, drawLimCornDn1x, drawLimCornDn1y, drawLimCornDn4x, drawLimCornDn4y, true);
						DrawBitmapLine(e.Graphics, penTool, drawLimCornDn1x, drawLimCornDn1y, drawLimCornUp1x, drawLimCornUp1y, true);

						DrawBitmapLine(e.Graphics, penTool, drawLimCornUp3x, drawLimCornUp3y, drawLimCornDn3x, drawLimCornDn3y, true);//up
						DrawBitmapLine(e.Graphics, penTool, drawLimCornUp3x, drawLimCornUp3y, drawLimCornUp2x, drawLimCornUp2y, true);
						DrawBitmapLine(e.Graphics, penTool, drawLimCornUp3x, drawLimCornUp3y, drawLimCornUp4x, drawLimCornUp4y, true);

						DrawBitmapLine(e.Graphics, penTool, drawLimCornUp1x, drawLimCornUp1y, drawLimCornUp2x, drawLimCornUp2y, true);
						DrawBitmapLine(e.Graphics, penTool, drawLimCornUp1x, drawLimCornUp1y, drawLimCornUp4x, drawLimCornUp4y, true);

						DrawBitmapLine(e.Graphics, penTool, drawLimCornDn4x, drawLimCornDn4y, drawLimCornUp4x, drawLimCornUp4y, true);
						DrawBitmapLine(e.Graphics, penTool, drawLimCornDn4x, drawLimCornDn4y, drawLimCornDn3x, drawLimCornDn3y, true);

						DrawBitmapLine(e.Graphics, penTool, drawLimCornDn2x, drawLimCornDn2y, drawLimCornDn3x, drawLimCornDn3y, true);
						DrawBitmapLine(e.Graphics, penTool, drawLimCornDn2x, drawLimCornDn2y, drawLimCornUp2x, drawLimCornUp2y, true);
					}
				}

				// Stock outline: a full box, or four vertical edges and two ellipses, depending on
				// StockDir.
				if (StockShow)
				{
					// Same corner projection and edge order as the limit box above, with the
					// StockX/Y/Zmin/max bounds.
					if (balwayscalc)
					{
						int iX1 = 0, iY1 = 0, iX2 = 0, iY2 = 0;

						GraphicProjectPhase.NVector vp = GraphicProjectPhase.CalculateNormalVector(Color.Empty, Trans.Trans);

						GraphicProjectPhase.cPoint corner = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(new GraphicTestVector(StockXmin, StockYmin, StockZmin, System.Drawing.Color.Black), Trans.Trans, vp), Trans.Trans);
						iX1 = corner.iPoint.intX; iY1 = sizeSave.Height - corner.iPoint.intY - 1;
						corner = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(new GraphicTestVector(StockXmax, StockYmin, StockZmin, System.Drawing.Color.Black), Trans.Trans, vp), Trans.Trans);
						iX2 = corner.iPoint.intX; iY2 = sizeSave.Height - corner.iPoint.intY - 1;
						e.Graphics.DrawLine(penTool, iX1, iY1, iX2, iY2);
						corner = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(new GraphicTestVector(StockXmin, StockYmax, StockZmin, System.Drawing.Color.Black), Trans.Trans, vp), Trans.Trans);
						iX2 = corner.iPoint.intX; iY2 = sizeSave.Height - corner.iPoint.intY - 1;
						e.Graphics.DrawLine(penTool, iX1, iY1, iX2, iY2);
						corner = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(new GraphicTestVector(StockXmin, StockYmin, StockZmax, System.Drawing.Color.Black), Trans.Trans, vp), Trans.Trans);
						iX2 = corner.iPoint.intX; iY2 = sizeSave.Height - corner.iPoint.intY - 1;
						e.Graphics.DrawLine(penTool, iX1, iY1, iX2, iY2);

						corner = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(new GraphicTestVector(StockXmax, StockYmax, StockZmax, System.Drawing.Color.Black), Trans.Trans, vp), Trans.Trans);
						iX1 = corner.iPoint.intX; iY1 = sizeSave.Height - corner.iPoint.intY - 1;
						corner = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(new GraphicTestVector(StockXmax, StockYmax, StockZmin, System.Drawing.Color.Black), Trans.Trans, vp), Trans.Trans);
						iX2 = corner.iPoint.intX; iY2 = sizeSave.Height - corner.iPoint.intY - 1;
						e.Graphics.DrawLine(penTool, iX1, iY1, iX2, iY2);
						corner = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(new GraphicTestVector(StockXmax, StockYmin, StockZmax, System.Drawing.Color.Black), Trans.Trans, vp), Trans.Trans);
						iX2 = corner.iPoint.intX; iY2 = sizeSave.Height - corner.iPoint.intY - 1;
						e.Graphics.DrawLine(penTool, iX1, iY1, iX2, iY2);
						corner = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(new GraphicTestVector(StockXmin, StockYmax, StockZmax, System.Drawing.Color.Black), Trans.Trans, vp), Trans.Trans);
						iX2 = corner.iPoint.intX; iY2 = sizeSave.Height - corner.iPoint.intY - 1;
						e.Graphics.DrawLine(penTool, iX1, iY1, iX2, iY2);

						corner = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(new GraphicTestVector(StockXmin, StockYmin, StockZmax, System.Drawing.Color.Black), Trans.Trans, vp), Trans.Trans);
						iX1 = corner.iPoint.intX; iY1 = sizeSave.Height - corner.iPoint.intY - 1;
						corner = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(new GraphicTestVector(StockXmax, StockYmin, StockZmax, System.Drawing.Color.Black), Trans.Trans, vp), Trans.Trans);
						iX2 = corner.iPoint.intX; iY2 = sizeSave.Height - corner.iPoint.intY - 1;
						e.Graphics.DrawLine(penTool, iX1, iY1, iX2, iY2);
						corner = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(new GraphicTestVector(StockXmin, StockYmax, StockZmax, System.Drawing.Color.Black), Trans.Trans, vp), Trans.Trans);
						iX2 = corner.iPoint.intX; iY2 = sizeSave.Height - corner.iPoint.intY - 1;
						e.Graphics.DrawLine(penTool, iX1, iY1, iX2, iY2);

						corner = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(new GraphicTestVector(StockXmin, StockYmax, StockZmin, System.Drawing.Color.Black), Trans.Trans, vp), Trans.Trans);
						iX1 = corner.iPoint.intX; iY1 = sizeSave.Height - corner.iPoint.intY - 1;
						corner = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(new GraphicTestVector(StockXmin, StockYmax, StockZmax, System.Drawing.Color.Black), Trans.Trans, vp), Trans.Trans);
						iX2 = corner.iPoint.intX; iY2 = sizeSave.Height - corner.iPoint.intY - 1;
						e.Graphics.DrawLine(penTool, iX1, iY1, iX2, iY2);

						corner = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(new GraphicTestVector(StockXmax, StockYmax, StockZmin, System.Drawing.Color.Black), Trans.Trans, vp), Trans.Trans);
						iX2 = corner.iPoint.intX; iY2 = sizeSave.Height - corner.iPoint.intY - 1;
						e.Graphics.DrawLine(penTool, iX1, iY1, iX2, iY2);

						corner = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(new GraphicTestVector(StockXmax, StockYmin, StockZmin, System.Drawing.Color.Black), Trans.Trans, vp), Trans.Trans);
						iX1 = corner.iPoint.intX; iY1 = sizeSave.Height - corner.iPoint.intY - 1;
						corner = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(new GraphicTestVector(StockXmax, StockYmax, StockZmin, System.Drawing.Color.Black), Trans.Trans, vp), Trans.Trans);
						iX2 = corner.iPoint.intX; iY2 = sizeSave.Height - corner.iPoint.intY - 1;
						e.Graphics.DrawLine(penTool, iX1, iY1, iX2, iY2);

						corner = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(new GraphicTestVector(StockXmax, StockYmin, StockZmax, System.Drawing.Color.Black), Trans.Trans, vp), Trans.Trans);
						iX2 = corner.iPoint.intX; iY2 = sizeSave.Height - corner.iPoint.intY - 1;
						e.Graphics.DrawLine(penTool, iX1, iY1, iX2, iY2);
					}
					else
					{
						// With StockDir below zero all 12 cached edges are drawn. Otherwise only
						// the four unconditional vertical edges Dn1-Up1, Up3-Dn3, Dn4-Up4 and
						// Dn2-Up2 remain, and the rings become ellipses further down.
						if (StockDir < 0)//minus
						{
							DrawBitmapLine(e.Graphics, penTool, drawStCornDn1x, drawStCornDn1y, drawStCornDn2x, drawStCornDn2y, true);//low
						}
						if (StockDir < 0)//minus
						{
							DrawBitmapLine(e.Graphics, penTool, drawStCornDn1x, drawStCornDn1y, drawStCornDn4x, drawStCornDn4y, true);
						}
						DrawBitmapLine(e.Graphics, penTool, drawStCornDn1x, drawStCornDn1y, drawStCornUp1x, drawStCornUp1y, true);

						DrawBitmapLine(e.Graphics, penTool, drawStCornUp3x, drawStCornUp3y, drawStCornDn3x, drawStCornDn3y, true);//up
						if (StockDir < 0)//minus
						{
							DrawBitmapLine(e.Graphics, penTool, drawStCornUp3x, drawStCornUp3y, drawStCornUp2x, drawStCornUp2y, true);
						}
						if (StockDir < 0)//minus
						{
							DrawBitmapLine(e.Graphics, penTool, drawStCornUp3x, drawStCornUp3y, drawStCornUp4x, drawStCornUp4y, true);
						}

						if (StockDir < 0)//minus
						{
							DrawBitmapLine(e.Graphics, penTool, drawStCornUp1x, drawStCornUp1y, drawStCornUp2x, drawStCornUp2y, true);
						}
						if (StockDir < 0)//minus
						{
							DrawBitmapLine(e.Graphics, penTool, drawStCornUp1x, drawStCornUp1y, drawStCornUp4x, drawStCornUp4y, true);
						}

						DrawBitmapLine(e.Graphics, penTool, drawStCornDn4x, drawStCornDn4y, drawStCornUp4x, drawStCornUp4y, true);
						if (StockDir < 0)//minus
						{
							DrawBitmapLine(e.Graphics, penTool, drawStCornDn4x, drawStCornDn4y, drawStCornDn3x, drawStCornDn3y, true);
						}
						if (StockDir < 0)//minus
						{
							DrawBitmapLine(e.Graphics, penTool, drawStCornDn2x, drawStCornDn2y, drawStCornDn3x, drawStCornDn3y, true);
						}
						DrawBitmapLine(e.Graphics, penTool, drawStCornDn2x, drawStCornDn2y, drawStCornUp2x, drawStCornUp2y, true);

						// For StockDir above -1, each ring of four cached corners is replaced by
						// the ellipse inscribed in that ring's axis-aligned bounding box, giving a
						// cylinder outline together with the four vertical edges.
						if (StockDir > -1)//plus
						{
							// Min and max over the four bottom corners: x values 10, 50, 50, 10
							// and y values 20, 20, 60, 60 give an ellipse at (10,20) sized 40 x
							// 40.
							int dX1 = drawStCornDn1x, dX2 = drawStCornDn1x, dY1 = drawStCornDn1y, dY2 = drawStCornDn1y;

							dX1 = Math.Min(dX1, drawStCornDn2x);
							dX1 = Math.Min(dX1, drawStCornDn3x);
							dX1 = Math.Min(dX1, drawStCornDn4x);

							dY1 = Math.Min(dY1, drawStCornDn2y);
							dY1 = Math.Min(dY1, drawStCornDn3y);
							dY1 = Math.Min(dY1, drawStCornDn4y);

							dX2 = Math.Max(dX2, drawStCornDn2x);
							dX2 = Math.Max(dX2, drawStCornDn3x);
							dX2 = Math.Max(dX2, drawStCornDn4x);

							dY2 = Math.Max(dY2, drawStCornDn2y);
							dY2 = Math.Max(dY2, drawStCornDn3y);
							dY2 = Math.Max(dY2, drawStCornDn4y);
							// Only the top-left of the bounding box is compared with the 973741
							// bound before the ellipse is drawn.
							if (Math.Abs(dX1) < 973741 && Math.Abs(dY1) < 973741)
								e.Graphics.DrawEllipse(penTool, dX1, dY1, dX2 - dX1, dY2 - dY1);

							// The same bounding-box ellipse for the top ring Up1..Up4.
							dX1 = drawStCornUp1x; dX2 = drawStCornUp1x; dY1 = drawStCornUp1y; dY2 = drawStCornUp1y;
							dX1 = Math.Min(dX1, drawStCornUp2x);
							dX1 = Math.Min(dX1, drawStCornUp3x);
							dX1 = Math.Min(dX1, drawStCornUp4x);

							dY1 = Math.Min(dY1, drawStCornUp2y);
							dY1 = Math.Min(dY1, drawStCornUp3y);
							dY1 = Math.Min(dY1, drawStCornUp4y);

							dX2 = Math.Max(dX2, drawStCornUp2x);
							dX2 = Math.Max(dX2, drawStCornUp3x);
							dX2 = Math.Max(dX2, drawStCornUp4x);

							dY2 = Math.Max(dY2, drawStCornUp2y);
							dY2 = Math.Max(dY2, drawStCornUp3y);
							dY2 = Math.Max(dY2, drawStCornUp4y);
							if (Math.Abs(dX1) < 973741 && Math.Abs(dY1) < 973741)
								e.Graphics.DrawEllipse(penTool, dX1, dY1, dX2 - dX1, dY2 - dY1);
						}
					}
				}

				// This block has its own empty catch, so a failure in the area fill does not skip
				// the measurement, icon and tool overlays that follow.
				try
				{
					// The fill is drawn only when corner 1 and corner 2 differ in X, or corner 2
					// and corner 3 differ in Y; otherwise the area is treated as empty.
					if (drawArea1x != drawArea2x || drawArea2y != drawArea3y)
					{
						// An alpha of 110 out of 255 keeps the bitmap visible beneath the fill
						// colour, and the using block disposes the brush after each paint.
						using (Brush brush2 = new SolidBrush(Color.FromArgb(110, ColorDrawArea.R, ColorDrawArea.G, ColorDrawArea.B)))
						{
						PointF[] points2 = new PointF[5];
						points2[0] = new PointF(drawArea1x, drawArea1y);
						points2[1] = new PointF(drawArea2x, drawArea2y);
						points2[2] = new PointF(drawArea3x, drawArea3y);
						points2[3] = new PointF(drawArea4x, drawArea4y);
						// The fifth point repeats the first, which closes the four-corner outline.
						points2[4] = new PointF(drawArea1x, drawArea1y);
						e.Graphics.FillPolygon(brush2, points2);
						}
					}
				}
				catch
				{

				}

				// Measurement readout at the top left of the control.
				if (bSetMeasure)
				{
					// The full readout, with the second point, difference, angle and distance, is
					// shown when bMeasFirst and bMeasSec are both set or both clear. When exactly
					// one is set, only the first point's coordinates are written, in the else
					// branch below.
					if ((!bMeasFirst && !bMeasSec) || (bMeasFirst && bMeasSec))
					{
						// Starts with a space, then takes one or two angles chosen by the view
						// plane, and finally the distance.
						string angleAndDistance = " ";
						double quadrantOffset = 0;
						// TransFi selects the plane. 0 uses atan(Yd/Xd), FiXZ uses atan(Xd/Zd),
						// 270 uses atan(Zd/Yd), and any other value writes both the XY and the ZX
						// angle.
						if (TransFi == 0)
						{
							// Math.Atan only returns -90..90 degrees, so 180 is added when the
							// denominator is negative. For measXd = -1 and measYd = 1 this gives
							// -45 + 180 = 135.000°, while measXd = 1 and measYd = -1 stays at
							// -45.000°. Results therefore lie between -90 and 270.
							if (measXd < 0) quadrantOffset = 180;
							// A zero denominator skips the division and writes 270° for a negative
							// numerator or 90° otherwise, so a zero difference in both axes shows
							// 90°.
							if (measXd != 0)
								angleAndDistance += ((Math.Atan(measYd / measXd) * 180 / Math.PI) + quadrantOffset).ToString("F3").Replace(",", ".") + "°";
							else
								if (measYd < 0) angleAndDistance += "270°";
							else angleAndDistance += "90°";
						}
						else if (TransFi == FiXZ)
						{
							// Same quadrant rule with Zd as the denominator and Xd as the
							// numerator.
							if (measZd < 0) quadrantOffset = 180;
							if (measZd != 0)
								angleAndDistance += ((Math.Atan(measXd / measZd) * 180 / Math.PI) + quadrantOffset).ToString("F3").Replace(",", ".") + "°";
							else
								if (measXd < 0) angleAndDistance += "270°";
							else angleAndDistance += "90°";
						}
						else if (TransFi == 270)
						{
							// Same quadrant rule with Yd as the denominator and Zd as the
							// numerator.
							if (measYd < 0) quadrantOffset = 180;
							if (measYd != 0)
								angleAndDistance += ((Math.Atan(measZd / measYd) * 180 / Math.PI) + quadrantOffset).ToString("F3").Replace(",", ".") + "°";
							else
								if (measZd < 0) angleAndDistance += "270°";
							else angleAndDistance += "90°";
						}
						else
						{

							// First of the two angles, for the XY plane, followed by a trailing
							// space that separates it from the second.
							if (measXd < 0) quadrantOffset = 180;
							if (measXd != 0)
								angleAndDistance += ((Math.Atan(measYd / measXd) * 180 / Math.PI) + quadrantOffset).ToString("F3").Replace(",", ".") + "° ";
							else
								if (measYd < 0) angleAndDistance += "270° ";
							else angleAndDistance += "90° ";
							// The offset is reset here; otherwise a 180 added for a negative
							// measXd would also be added to the ZX angle.
							quadrantOffset = 0;
							if (measZd < 0) quadrantOffset = 180;
							if (measZd != 0)
								angleAndDistance += ((Math.Atan(measXd / measZd) * 180 / Math.PI) + quadrantOffset).ToString("F3").Replace(",", ".") + "°";
							else
								if (measXd < 0) angleAndDistance += "270°";
							else angleAndDistance += "90°";
						}
						// The distance is the Euclidean length of the unscaled difference vector
						// (not multiplied by measDiam*), with iUnit decimals. Replace turns a
						// comma into a period so the text always uses a dot as decimal separator.
						angleAndDistance += "  " + Math.Sqrt(measXd * measXd + measYd * measYd + measZd * measZd).ToString("F" + iUnit).Replace(",", ".");

						// Two lines of text. The first holds the start point and the difference,
						// each multiplied by measDiamX/Y/Z. The second holds the end point (start
						// + difference, also multiplied) and then the angle and distance. With
						// measX 10, measXd 5 and measDiamX 2, the text shows 20, a difference of
						// 10 and an end of 30.
						e.Graphics.DrawString(strDiamX + ":" + (measX * measDiamX).ToString("F" + iUnit).Replace(",", ".") +
							" " + strDiamY + ":" + (measY * measDiamY).ToString("F" + iUnit).Replace(",", ".") +
							" " + strDiamZ + ":" + (measZ * measDiamZ).ToString("F" + iUnit).Replace(",", ".") +
							" (diff: " + (measXd * measDiamX).ToString("F" + iUnit).Replace(",", ".") +
							"  " + (measYd * measDiamY).ToString("F" + iUnit).Replace(",", ".") +
							"  " + (measZd * measDiamZ).ToString("F" + iUnit).Replace(",", ".") + ")\r\n" +
							 strDiamX + ":" + ((measX + measXd) * measDiamX).ToString("F" + iUnit).Replace(",", ".") +
							" " + strDiamY + ":" + ((measY + measYd) * measDiamY).ToString("F" + iUnit).Replace(",", ".") +
							" " + strDiamZ + ":" + ((measZ + measZd) * measDiamZ).ToString("F" + iUnit).Replace(",", ".") + " (" + angleAndDistance + ")"
							,
							this.Font, brushBlue, 2, 2);//distance

						// The measuring line runs from mouseMeas to mouseMeasEnd in screen pixels.
						if (mouseMeasEnd != null)
						{
							e.Graphics.DrawLine(penTool, mouseMeas.X, mouseMeas.Y, mouseMeasEnd.X, mouseMeasEnd.Y);
							// A 4-pixel circle centred on each point, using an offset of -2 and a
							// size of 4, marks the points whose checkP1 or checkP2 flag is set.
							if (checkP1)
								e.Graphics.DrawEllipse(penTool, mouseMeas.X - 2, mouseMeas.Y - 2, 4, 4);
							if (checkP2)
								e.Graphics.DrawEllipse(penTool, mouseMeasEnd.X - 2, mouseMeasEnd.Y - 2, 4, 4);
						}
					}
					else
					{
						// Exactly one measuring flag is set, so only the current coordinates are
						// written, using the same multipliers and format as above.
						e.Graphics.DrawString(strDiamX + ":" + (measX * measDiamX).ToString("F" + iUnit).Replace(",", ".") +
							" " + strDiamY + ":" + (measY * measDiamY).ToString("F" + iUnit).Replace(",", ".") +
							" " + strDiamZ + ":" + (measZ * measDiamZ).ToString("F" + iUnit).Replace(",", ".")
							,
							this.Font, brushBlue, 2, 2);//distance
					}
				}

				// Grip button in the bottom-right corner, inset by iBmpoff, shown only while
				// measuring and only when sf2 exists to lay out the text.
				if (bSetMeasure && sf2 != null)
				{
					// With bSnapFree set, the circle is filled with brushtool and the label is
					// white; otherwise the label is drawn in brushtool without a fill. The
					// chocolate outline is drawn in both cases.
					if (bSnapFree)
						e.Graphics.FillEllipse(brushtool, sizeSave.Width - iBmpsize - iBmpoff, sizeSave.Height - iBmpsize - iBmpoff, iBmpsize, iBmpsize);
					if (bSnapFree) e.Graphics.DrawString("GRIP", this.Font, Brushes.White, new Rectangle(sizeSave.Width - iBmpsize - iBmpoff, sizeSave.Height - iBmpsize - iBmpoff, iBmpsize, iBmpsize), sf2);
					else e.Graphics.DrawString("GRIP", this.Font, brushtool, new Rectangle(sizeSave.Width - iBmpsize - iBmpoff, sizeSave.Height - iBmpsize - iBmpoff, iBmpsize, iBmpsize), sf2);
					e.Graphics.DrawEllipse(Pens.Chocolate, sizeSave.Width - iBmpsize - iBmpoff, sizeSave.Height - iBmpsize - iBmpoff, iBmpsize, iBmpsize);

				}

				// Outside measuring mode, the clear icon and the current mode icon are drawn
				// instead of the grip.
				if (!bSetMeasure)
				{
					// This icon is placed at Width - iBmpsize + iBmpoff, which pushes it outward
					// by iBmpoff, whereas the grip is pulled inward by the same amount.
					e.Graphics.DrawImage(bmpClear, sizeSave.Width - iBmpsize + iBmpoff, sizeSave.Height - iBmpsize + iBmpoff);
					// bZoomMoveSelect 2 shows the select icon and 1 the move icon; any other value
					// shows the zoom icon. Each icon has its own target rectangle and
					// ImageAttributes.
					if (bZoomMoveSelect == 2)
					{
						e.Graphics.DrawImage(bmpSelect, rectS, 0, 0, bmpSelect.Width, bmpSelect.Height, GraphicsUnit.Pixel, imageAttrS);//select
					}
					else
						if (bZoomMoveSelect == 1)
					{
						e.Graphics.DrawImage(bmpMove, rectM, 0, 0, bmpMove.Width, bmpMove.Height, GraphicsUnit.Pixel, imageAttrM);//move
					}
					else
					{
						e.Graphics.DrawImage(bmpZoom, rectZ, 0, 0, bmpZoom.Width, bmpZoom.Height, GraphicsUnit.Pixel, imageAttrZ);//nothing
					}
				}

				// Exceptions from the tool outline and the magnifier are caught here and reported
				// at a limited rate, instead of being swallowed silently by the outer catch.
				try
				{
					// The tool-length line needs mill mode and ToolLengthEnable. Both end points
					// and their difference must lie strictly within ±973741, and the difference is
					// taken in long so the subtraction itself cannot overflow.
					if (((ToolLengthEnable && bMill) && (((long)ToolLocLength.X - (long)ToolLoc.X) < 973741 && ((long)ToolLocLength.X - (long)ToolLoc.X) > -973741 && ((long)ToolLocLength.Y - (long)ToolLoc.Y) < 973741 && ((long)ToolLocLength.Y - (long)ToolLoc.Y) > -973741) &&
						(ToolLoc.X < 973741 && ToolLoc.X > -973741 && ToolLoc.Y < 973741 && ToolLoc.Y > -973741) &&
						(ToolLocLength.X < 973741 && ToolLocLength.X > -973741 && ToolLocLength.Y < 973741 && ToolLocLength.Y > -973741)
						))
						e.Graphics.DrawLine(penTool, ToolLoc.X, ToolLoc.Y, ToolLocLength.X, ToolLocLength.Y);

					// A toolSize of zero disables the tool outline completely.
					if (ToolEnable && toolSize != 0)
					{
						// toolQ chooses where the ellipse centre sits relative to ToolLoc. Cases
						// 1-4 are the four diagonal sign combinations of (toolSizepx, toolSizepy),
						// 5-8 are shifts along a single axis, and any other value means no shift.
						// With toolQ 3, toolSizepx 8 and toolSizepy 5, the offset is (8, -5).
						switch (toolQ)
						{
							case 1:
								toolSizeX = -toolSizepx;
								toolSizeY = toolSizepy;
								break;
							case 2:
								toolSizeX = toolSizepx;
								toolSizeY = toolSizepy;
								break;
							case 3:
								toolSizeX = toolSizepx;
								toolSizeY = -toolSizepy;
								break;
							case 4:
								toolSizeX = -toolSizepx;
								toolSizeY = -toolSizepy;
								break;
							case 5:
								toolSizeX = -toolSizepx;
								toolSizeY = 0;
								break;
							case 6:
								toolSizeX = 0;
								toolSizeY = toolSizepy;
								break;
							case 7:
								toolSizeX = toolSizepx;
								toolSizeY = 0;
								break;
							case 8:
								toolSizeX = 0;
								toolSizeY = -toolSizepy;
								break;
							default:
								toolSizeX = 0;
								toolSizeY = 0;
								break;
						}
						// The offset is then mapped into the view: X and Y are swapped when
						// AxChange is false, X is negated when MirrorX is set, and Y is negated
						// when MirrorY is clear.
						if (!Trans.AxChange)
						{
							int iTmp = toolSizeX;
							toolSizeX = toolSizeY;
							toolSizeY = iTmp;
						}
						if (Trans.MirrorX)
							toolSizeX = -toolSizeX;
						if (!Trans.MirrorY)
							toolSizeY = -toolSizeY;

						// For views other than FiXZ, X and Y are swapped again and X is negated,
						// and both are negated in the listed axis and mirror combinations. Traced
						// for toolQ 2 (8,5) with AxChange, MirrorX and MirrorY all false: the
						// first swap gives (5,8), the MirrorY step gives (5,-8), and this block
						// gives (8,5).
						if (Trans.Fi != FiXZ)
						{
							int iTmp = toolSizeX;
							toolSizeX = toolSizeY;
							toolSizeY = iTmp;
							toolSizeX = -toolSizeX;
							if ((Trans.AxChange && Trans.MirrorX == Trans.MirrorY) || (!Trans.AxChange && Trans.MirrorX != Trans.MirrorY))
							{
								toolSizeX = -toolSizeX;
								toolSizeY = -toolSizeY;
							}
						}

						// These long temporaries hold candidate pixel corners that are tested
						// against the ±973741 bound before anything is drawn.
						long lX1, lY1;
						lX1 = toolSizepx * 2;
						lY1 = toolSizepy * 2;

						// bOverflow holds true while the tested coordinates are inside the bound,
						// and a drawing step runs only when it is true.
						bool bOverflow = true;
						if (bOverflow)
						{
							// The top-left of the ellipse's bounding box is tested first, then its
							// bottom-right, which is the top-left plus twice the radii.
							lX1 = ToolLoc.X - toolSizepx + toolSizeX;
							lY1 = ToolLoc.Y + (-toolSizepy + toolSizeY);
							bOverflow = (lX1 < 973741 && lX1 > -973741 && lY1 < 973741 && lY1 > -973741);
							if (bOverflow)
							{
								lX1 = lX1 + (long)(toolSizepx * 2);
								lY1 = lY1 + (long)(toolSizepy * 2);
								bOverflow = (lX1 < 973741 && lX1 > -973741 && lY1 < 973741 && lY1 > -973741);
							}
						}
						// Ellipse centred on ToolLoc plus the quadrant offset, with width
						// 2·toolSizepx and height 2·toolSizepy.
						if (bOverflow)
							e.Graphics.DrawEllipse(penTool, ToolLoc.X - toolSizepx + toolSizeX, ToolLoc.Y + (-toolSizepy + toolSizeY), toolSizepx * 2, toolSizepy * 2);

						// When tool length is shown and the two locations differ, a second ellipse
						// is drawn at ToolLocLength and joined to the first, forming the outline
						// of the swept tool.
						if (bMill && ToolLengthEnable && !ToolLocLength.Equals(ToolLoc))
						{
							lX1 = (long)ToolLocLength.X - (long)toolSizepx + toolSizeX;
							lY1 = (long)ToolLocLength.Y + (-toolSizepy + toolSizeY);
							bOverflow = (lX1 < 973741 && lX1 > -973741 && lY1 < 973741 && lY1 > -973741);
							if (bOverflow)
							{
								lX1 = lX1 + (long)(toolSizepx * 2);
								lY1 = lY1 + (long)(toolSizepy * 2);
								bOverflow = (lX1 < 973741 && lX1 > -973741 && lY1 < 973741 && lY1 > -973741);
							}

							if (bOverflow)
							{
								// After the second ellipse come four connecting lines. Two lie at
								// the ellipses' top and bottom (±toolSizepy) and two at their left
								// and right (±toolSizepx), each parallel to the segment from
								// ToolLoc to ToolLocLength.
								e.Graphics.DrawEllipse(penTool, ToolLocLength.X - toolSizepx + toolSizeX, ToolLocLength.Y + (-toolSizepy + toolSizeY), toolSizepx * 2, toolSizepy * 2);

								// Only the start points near ToolLoc are tested before each pair
								// of connecting lines; the end points at ToolLocLength were
								// covered by the ellipse test above.
								lX1 = ToolLoc.X + toolSizeX;
								lY1 = ToolLoc.Y + (-toolSizepy + toolSizeY);
								bOverflow = (lX1 < 973741 && lX1 > -973741 && lY1 < 973741 && lY1 > -973741);
								if (bOverflow)
								{
									e.Graphics.DrawLine(penTool, ToolLoc.X + toolSizeX, ToolLoc.Y + (-toolSizepy + toolSizeY), ToolLocLength.X + toolSizeX, ToolLocLength.Y + (-toolSizepy + toolSizeY));
									e.Graphics.DrawLine(penTool, ToolLoc.X + toolSizeX, ToolLoc.Y + (toolSizepy + toolSizeY), ToolLocLength.X + toolSizeX, ToolLocLength.Y + (toolSizepy + toolSizeY));

									lX1 = ToolLoc.X - toolSizepx + toolSizeX;
									lY1 = ToolLoc.Y + toolSizeY;
									bOverflow = (lX1 < 973741 && lX1 > -973741 && lY1 < 973741 && lY1 > -973741);
									if (bOverflow)
									{
										e.Graphics.DrawLine(penTool, ToolLoc.X - toolSizepx + toolSizeX, ToolLoc.Y + toolSizeY, ToolLocLength.X - toolSizepx + toolSizeX, ToolLocLength.Y + toolSizeY);
										e.Graphics.DrawLine(penTool, ToolLoc.X + toolSizepx + toolSizeX, ToolLoc.Y + toolSizeY, ToolLocLength.X + toolSizepx + toolSizeX, ToolLocLength.Y + toolSizeY);
									}
								}
							}

						}

					}
					// Magnifier, shown while measuring with the mouse button or a touch held down.
					if (bSetMeasure)
						if (bDown || bDownTouch)
						{
							// The lock applies only to the nested loops that copy pixels from
							// theBitmap into imZoom; the drawing that follows runs without it.
							lock (graphLock)
							for (int i = 0; i < imZoomPixel; i++)
								for (int j = 0; j < imZoomPixel; j++)
								{
									Color cc;
									// Samples an imZoomPixel square centred on savePointLocal.
									// Pixels outside oldWidth x oldHeight become Chocolate: with
									// imZoomPixel 20 and a point at (5,5), column i = 0 reads x =
									// -5 and is filled.
									if (savePointLocal.X + i - imZoomPixel / 2 >= 0 &&
										savePointLocal.X + i - imZoomPixel / 2 < oldWidth &&
										savePointLocal.Y + j - imZoomPixel / 2 >= 0 &&
										savePointLocal.Y + j - imZoomPixel / 2 < oldHeight)
										cc = theBitmap.GetPixel(savePointLocal.X + i - imZoomPixel / 2, savePointLocal.Y + j - imZoomPixel / 2);
									else cc = Color.Chocolate;
									imZoom.SetPixel(i, j, cc);
								}

							// yy is an extra vertical gap between the point and the magnifier. It
							// is imZoomPixel for a touch without the mouse button and 0 whenever
							// bDown is set, so a touch places the magnifier further from the
							// point.
							int yy = imZoomPixel;
							// The 2·imZoomPixel-wide box starts imZoomPixel to the left of the
							// point, which centres it horizontally; it is then clamped so it stays
							// within the control's Width.
							int offscx = savePointLocal.X - imZoomPixel;
							int offscy = 0;
							int offx = 0;
							int offy = 0;
							if (bDown) yy = 0;
							if (offscx < 0) offscx = 0;
							if (offscx + imZoomPixel * 2 > Width - 1) offscx = Width - 1 - imZoomPixel * 2;
							// offx moves the crosshair when the point is near the left or right
							// edge. Points beyond the -6 or +6 margins use fixed offsets of -50 or
							// 50.
							if (savePointLocal.X < imZoomPixel)
							{
								if (savePointLocal.X > -6)
									offx = imZoomPixel - savePointLocal.X;
								else offx = -50;
							}
							if (savePointLocal.X + imZoomPixel > Width - 1)
							{
								if (savePointLocal.X - 6 < Width - 1)
									offx = Width - 1 - savePointLocal.X - imZoomPixel;
								else offx = 50;
							}

							// If a box placed above the point would start above y = 5, it is
							// placed below the point instead; otherwise the else branch places it
							// above.
							if ((int)((double)savePointLocal.Y - 2 - imZoomPixel * 2 - yy) < 5)
							{
								// Below the point, the box starts 2 + imZoomPixel + yy pixels
								// lower and is clamped to the control's Height.
								offscy = savePointLocal.Y + (2 + imZoomPixel + yy);
								if (offscy < 0) offscy = 0;
								if (offscy + imZoomPixel * 2 > Height - 1) offscy = Height - 1 - imZoomPixel * 2;
								if (savePointLocal.Y < imZoomPixel)
								{
									if (savePointLocal.Y > -6)
										offy = imZoomPixel - savePointLocal.Y;
									else offy = 50;
								}
								if (savePointLocal.Y + imZoomPixel > Height - 1)
									if (savePointLocal.Y - 6 < Height - 1)
										offy = Height - 1 - savePointLocal.Y - imZoomPixel;

								// The imZoomPixel square is stretched into a 2·imZoomPixel box, so
								// each sampled pixel covers about 2 x 2 screen pixels. A rectangle
								// in CrossPen frames the box.
								e.Graphics.DrawImage(imZoom, new Rectangle(offscx, offscy, imZoomPixel * 2, imZoomPixel * 2), 0, 0, imZoomPixel, imZoomPixel, GraphicsUnit.Pixel);
								e.Graphics.DrawRectangle(CrossPen, new Rectangle(offscx, offscy, imZoomPixel * 2, imZoomPixel * 2));
								// Two CrossPen diagonals, 10 pixels across, form an X near the
								// vertical middle of the lower box, shifted horizontally by offx
								// and vertically by offy.
								e.Graphics.DrawLine(CrossPen, savePointLocal.X - 5 + offx, savePointLocal.Y + (2 + imZoomPixel * 2 + yy - 5) - offy, savePointLocal.X + 5 + offx, savePointLocal.Y + (2 + imZoomPixel * 2 + yy + 5) - offy);
								e.Graphics.DrawLine(CrossPen, savePointLocal.X - 5 + offx, savePointLocal.Y + (2 + imZoomPixel * 2 + yy + 5) - offy, savePointLocal.X + 5 + offx, savePointLocal.Y + (2 + imZoomPixel * 2 + yy - 5) - offy);
							}
							else
							{
								// Above the point, the box ends 2 + yy pixels above it, because
								// its top lies 2 + 2·imZoomPixel + yy above, and it is clamped to
								// the control's Height.
								offscy = savePointLocal.Y - (2 + imZoomPixel * 2 + yy);
								if (offscy < 0) offscy = 0;
								if (offscy + imZoomPixel * 2 > Height - 1) offscy = Height - 1 - imZoomPixel * 2;
								if (savePointLocal.Y < imZoomPixel)
									if (savePointLocal.Y > -6)
										offy = imZoomPixel - savePointLocal.Y;
								if (savePointLocal.Y + imZoomPixel > Height - 1)
								{
									if (savePointLocal.Y - 6 < Height - 1)
										offy = Height - 1 - savePointLocal.Y - imZoomPixel;
									else offy = -50;
								}

								e.Graphics.DrawImage(imZoom, new Rectangle(offscx, offscy, imZoomPixel * 2, imZoomPixel * 2), 0, 0, imZoomPixel, imZoomPixel, GraphicsUnit.Pixel);
								e.Graphics.DrawRectangle(CrossPen, new Rectangle(offscx, offscy, imZoomPixel * 2, imZoomPixel * 2));
								// The X cross for the upper placement, positioned 2 + imZoomPixel
								// + yy above the point and shifted by offx and offy.
								e.Graphics.DrawLine(CrossPen, savePointLocal.X - 5 + offx, savePointLocal.Y - (2 + imZoomPixel + yy - 5) - offy, savePointLocal.X + 5 + offx, savePointLocal.Y - (2 + imZoomPixel + yy + 5) - offy);
								e.Graphics.DrawLine(CrossPen, savePointLocal.X - 5 + offx, savePointLocal.Y - (2 + imZoomPixel + yy + 5) - offy, savePointLocal.X + 5 + offx, savePointLocal.Y - (2 + imZoomPixel + yy - 5) - offy);
							}

						}
				}
				catch (System.Exception ex)
				{
					// DateTime ticks are 100-nanosecond units, so 3000000000 ticks allows at most
					// one report every 300 seconds; further errors within that window are dropped.
					if (System.DateTime.Now.Ticks - lastsenderr > 3000000000)
					{
						lastsenderr = System.DateTime.Now.Ticks;
						// The report includes the tool size, the computed offsets, both tool
						// locations, the radii and the exception message, so the failing geometry
						// can be reconstructed from it.
						VELRETOREventClass.EventSetMsgFromCSharpFire(16, 9, 901, "Graph error:" + toolSize + " " + toolSizeX + " " + toolSizeY + " " +
							ToolLoc + " " + ToolLocLength + " " + toolSizepx + "/" + toolSizepy + " " + ex.Message);
					}
				}
			}
			catch { }
			// Called outside both try blocks, so base.OnPaint runs after the custom drawing even
			// when an overlay failed.
			base.OnPaint(e);

		}

	}
}
