/*
 * Works out screen positions for one redraw of the graph, then paints the fixed overlay of axis
 * letters and a labelled scale bar. DrawUserString first gets a scale bar length from
 * Trans.Scaling. From that length it picks an axis endpoint distance and a label precision, and it
 * converts the tool values to clamped pixel sizes. It then sends the origin, three axis endpoints,
 * the limit box corners, eight stock corners and four denied-area corners through ProjectPhaseI
 * and then ProjectPhaseII with one shared normal vector. Each result is stored in class fields as
 * a vertically flipped screen coordinate. Only the final painting step runs under graphLock,
 * drawing onto theGraphics or onto a temporary Graphics over theBitmap.
 */
using TelmeDor;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace PelnoZo
{
    public partial class GraphControl : TouchEventControl
    {
        /// <summary>
        /// BackColor only clears the surface and currentFont is used for every string drawn. All
        /// projected Y values are flipped against sizeSave.Height, so that size must describe the
        /// surface being drawn on, or every stored point shifts.
        /// </summary>
        public void DrawUserString(Color BackColor, Font currentFont)
        {
            // The fallback 3.5e7 equals 35 / 0.000001, the value at the threshold. A zero,
            // negative or tiny scaling therefore never reaches the division and still gives a
            // finite length.
            double scaleBarLength = 3.5e7;
            if (Trans.Scaling > 0.000001)
            {
                // The 35 matches the bar drawn below, which spans from Width - 40 to Width - 5, so
                // the result is the model length those 35 pixels cover. Example: Scaling 0.2 gives
                // 175, and Scaling 5 gives 7.
                scaleBarLength = 35 / Trans.Scaling;
            }
            
            // The thresholds set iFixPt, the model distance used for the three axis endpoints
            // projected below, and iUnit, the decimal count of the label. Trace: 175 is above 100
            // but not above 1000, giving iFixPt 1000 and minDigit - 2. 17.5 gives 100 and minDigit
            // - 1. 7 gives CrossLength and minDigit.
            if (scaleBarLength>10)
            {
                iFixPt = 100;
                iUnit = minDigit - 1;
 
                if (scaleBarLength>100)
                {
                    iFixPt = 1000;
                    iUnit = minDigit - 2;
                    if (scaleBarLength > 1000)
                    {
                        iFixPt = 10000;
                        iUnit = minDigit - 3;
                    }
  
                }
            }
            else
            {
                iFixPt = CrossLength;
                iUnit = minDigit;
            }

            // Resetting to 0 first means a TransFi that matches none of the three exact angles
            // leaves 0 here instead of a value from an earlier call.
            drawPlane = 0;

            // Only exact matches count: TransFi 0 selects XY, FiXZ selects XZ and 270 selects YZ.
            if (TransFi == 0)
            {
                drawPlane = (int)TelmeDor.TGrPlane.XY;
            }
            else if (TransFi == FiXZ)
            {
                drawPlane = (int)TelmeDor.TGrPlane.XZ;
            }
            else if (TransFi == 270)
            {
                drawPlane = (int)TelmeDor.TGrPlane.YZ;
            }

            // The product is capped at 10000 before Convert.ToInt32, which would throw
            // OverflowException for doubles beyond the int range. Convert.ToInt32 rounds halves to
            // even, so a radius of 5 at Scaling 2.5 gives 12.5, which becomes 12.
            if (toolRval * Trans.Scaling < 10000)
            {
                toolSize = Convert.ToInt32(toolRval * Trans.Scaling);
            }
            else
            {
                toolSize = 10000;
            }

            // Same cap and rounding as toolSize, applied to the length value.
            if (toolLval * Trans.Scaling < 10000)
            {
                toolSizeL = Convert.ToInt32(toolLval * Trans.Scaling);
            }
            else
            {
                toolSizeL = 10000;
            }

            // Screen X of the first axis letter. Each letter actually drawn moves it 8 pixels
            // right, so hidden letters leave no gap.
            int startPoint = 2;
            

            //calc. normal vector
            GraphicProjectPhase.NVector n = GraphicProjectPhase.CalculateNormalVector(Color.Empty, Trans.Trans);

            // One projection result variable is reused for every point. Each field pair must be
            // read out of it before the next projection overwrites it.
            GraphicProjectPhase.cPoint t;

            //base point
            t = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(new GraphicTestVector(0, 0, 0, Color.Black), Trans.Trans, n), Trans.Trans);
            // The projected Y counts upward, so it is flipped into screen rows. With Height 400,
            // an intY of 0 becomes row 399, the bottom pixel row. The same flip is applied to
            // every point below.
            drawX0x = t.iPoint.intX; drawX0y = sizeSave.Height - t.iPoint.intY - 1;

            // The X, Y and Z endpoints sit iFixPt model units from the origin along each axis, so
            // their screen length follows the scale band chosen above.
            t = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(new GraphicTestVector(iFixPt, 0, 0, Color.Black), Trans.Trans, n), Trans.Trans); 
            drawX10x = t.iPoint.intX; drawX10y = sizeSave.Height - t.iPoint.intY - 1;

            t = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(new GraphicTestVector(0, iFixPt, 0, Color.Black), Trans.Trans, n), Trans.Trans);
            drawY10x = t.iPoint.intX; drawY10y = sizeSave.Height - t.iPoint.intY - 1;

            t = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(new GraphicTestVector(0, 0, iFixPt, Color.Black), Trans.Trans, n), Trans.Trans);
            drawZ10x = t.iPoint.intX; drawZ10y = sizeSave.Height - t.iPoint.intY - 1;

            // The normal vector computed once above is handed on here rather than computed again.
            CalcToolDataToPixel(n);

            GraphicTestVector TL;

            //calc limits
            //lower corners
            //---------------------------
            TL = new GraphicTestVector(LimitXmin, LimitYmin, LimitZmin, Color.Black);

            // Limit box corners: Dn means the LimitZmin face and Up means the LimitZmax face.
            // Within each face, 1 is (Xmin, Ymin), 2 is (Xmax, Ymin), 3 is (Xmax, Ymax) and 4 is
            // (Xmin, Ymax). The order of computation differs from this numbering, which is
            // harmless because each corner is projected on its own.
            t = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(TL, Trans.Trans, n), Trans.Trans);
            drawLimCornDn1x = t.iPoint.intX; drawLimCornDn1y = sizeSave.Height - t.iPoint.intY - 1;

            TL = new GraphicTestVector(LimitXmax, LimitYmin, LimitZmin, Color.Black);

            t = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(TL, Trans.Trans, n), Trans.Trans);
            drawLimCornDn2x = t.iPoint.intX; drawLimCornDn2y = sizeSave.Height - t.iPoint.intY - 1;

            TL = new GraphicTestVector(LimitXmin, LimitYmax, LimitZmin, Color.Black);

            t = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(TL, Trans.Trans, n), Trans.Trans);
            drawLimCornDn4x = t.iPoint.intX; drawLimCornDn4y = sizeSave.Height - t.iPoint.intY - 1;
            //---------------------------

            //upper corners
            //---------------------------
            TL = new GraphicTestVector(LimitXmin, LimitYmin, LimitZmax, Color.Black);

            t = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(TL, Trans.Trans, n), Trans.Trans);
            drawLimCornUp1x = t.iPoint.intX; drawLimCornUp1y = sizeSave.Height - t.iPoint.intY - 1;

            // Up3 is the (Xmax, Ymax, Zmax) corner, diagonally opposite Dn1.
            TL = new GraphicTestVector(LimitXmax, LimitYmax, LimitZmax, Color.Black);

            t = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(TL, Trans.Trans, n), Trans.Trans);
            drawLimCornUp3x = t.iPoint.intX; drawLimCornUp3y = sizeSave.Height - t.iPoint.intY - 1;

            TL = new GraphicTestVector(LimitXmax, LimitYmax, LimitZmin, Color.Black);

            t = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(TL, Trans.Trans, n), Trans.Trans);
            drawLimCornDn3x = t.iPoint.intX; drawLimCornDn3y = sizeSave.Height - t.iPoint.intY - 1;

            TL = new GraphicTestVector(LimitXmax, LimitYmin, LimitZmax, Color.Black);

            t = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(TL, Trans.Trans, n), Trans.Trans);
            drawLimCornUp2x = t.iPoint.intX; drawLimCornUp2y = sizeSave.Height - t.iPoint.intY - 1;

            TL = new GraphicTestVector(LimitXmin, LimitYmax, LimitZmax, Color.Black);

            t = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(TL, Trans.Trans, n), Trans.Trans);
            drawLimCornUp4x = t.iPoint.intX; drawLimCornUp4y = sizeSave.Height - t.iPoint.intY - 1;
            //---------------------------

            //calc stock limits
            if (bSetG53 || bNeedScope)
            {
                // With either flag set, the stock workpiece position is used directly as the
                // offset. No comparison with the active workpiece is made.
                dStockOffX = StockWPX;
                dStockOffY = StockWPY;
                dStockOffZ = StockWPZ;
            }
            else
            {
                // A negative StockWPindex falls through to a zero offset, before the I/J/K terms
                // are added.
                if (StockWPindex > -1)
                {
                    // The offset is the difference between the stock and active workpiece
                    // positions only when they differ. The same index gives zero. Example:
                    // StockWPX 100 and ActWPX 30 give 70.
                    if (StockWPindex != ActWPindex)
                    {
                        dStockOffX = StockWPX - ActWPX;
                        dStockOffY = StockWPY - ActWPY;
                        dStockOffZ = StockWPZ - ActWPZ;
                    }
                    else
                    {
                        dStockOffX = 0;
                        dStockOffY = 0;
                        dStockOffZ = 0;
                    }
                }
                else
                {
                    dStockOffX = 0;
                    dStockOffY = 0;
                    dStockOffZ = 0;
                }
            }
            // The I, J and K terms are added in every branch. Continuing the example, 70 plus
            // StockWPI 5 gives 75, so a StockXmin of 10 is projected at X = -65.
            dStockOffX += StockWPI;
            dStockOffY += StockWPJ;
            dStockOffZ += StockWPK;

            // spaceSt is |StockXmin| / √2, the half side of a square whose corners lie |StockXmin|
            // from the centre. Example: StockXmin -20 gives about 14.14, and the corner (14.14,
            // 14.14) lies 20 from the centre. For the Z direction, StockZmin is used instead.
            double spaceSt = Math.Sqrt((StockXmin * StockXmin) / 2);
            if (StockDir == (int)StockSearchDirectionConstants.StockDirXY.Z)
                spaceSt = Math.Sqrt(StockZmin * StockZmin / 2);

            //lower corners
            //---------------------------
            if (StockDir > -1)
            {
                // For a non-negative StockDir the corner roles are rearranged. In the Z case the
                // Dn corners lie on the X = StockXmin face and the Up corners on X = StockXmax. In
                // the Y case they lie on Y = StockYmin and Y = StockYmax. Otherwise the Dn and Up
                // faces are at StockZmin and StockZmax, each a diamond whose four vertices are the
                // midpoints of the X and Y edges.
                if (StockDir == (int)StockSearchDirectionConstants.StockDirXY.Z)
                    TL = new GraphicTestVector(StockXmin - dStockOffX, StockYmin - dStockOffY, StockZmin - dStockOffZ, Color.Black);
                else if (StockDir == (int)StockSearchDirectionConstants.StockDirXY.Y)
                    TL = new GraphicTestVector(StockXmin - dStockOffX, StockYmin - dStockOffY, StockZmin - dStockOffZ, Color.Black);
                else
                    TL = new GraphicTestVector((StockXmin + StockXmax) / 2 - dStockOffX, StockYmin - dStockOffY, StockZmin - dStockOffZ, Color.Black);
            }
            else
            {
                // A negative StockDir gives a plain axis-aligned box, numbered the same way as the
                // limit box.
                TL = new GraphicTestVector(StockXmin - dStockOffX, StockYmin - dStockOffY, StockZmin - dStockOffZ, Color.Black);
            }
            // This block runs after the choice above and overwrites it. The cross-section becomes
            // a square of half side spaceSt centred on 0 in the two cross axes, while the
            // remaining axis still runs from its stock min to its max. The offsets are still
            // subtracted.
            if (StockDir > -1 && GetFiIso)
            {
                if (StockDir == (int)StockSearchDirectionConstants.StockDirXY.Z)
                    TL = new GraphicTestVector(StockXmin - dStockOffX, -spaceSt - dStockOffY, -spaceSt - dStockOffZ, Color.Black);
                else if (StockDir == (int)StockSearchDirectionConstants.StockDirXY.Y)
                    TL = new GraphicTestVector(-spaceSt - dStockOffX, StockYmin - dStockOffY, -spaceSt - dStockOffZ, Color.Black);
                else
                    TL = new GraphicTestVector(-spaceSt - dStockOffX, -spaceSt - dStockOffY, StockZmin - dStockOffZ, Color.Black);
            }

            t = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(TL, Trans.Trans, n), Trans.Trans);
            // Dn1 is stored after any GetFiIso override, so the override always wins when it
            // applies.
            drawStCornDn1x = t.iPoint.intX; drawStCornDn1y = sizeSave.Height - t.iPoint.intY - 1;

            if (StockDir > -1)
            {
                // Dn2 is (Xmin, Ymax, Zmin) in the Z case, (Xmin, Ymin, Zmax) in the Y case, and
                // (Xmax, middle of Y, Zmin), the right vertex of the diamond, otherwise.
                if (StockDir == (int)StockSearchDirectionConstants.StockDirXY.Z)
                    TL = new GraphicTestVector(StockXmin - dStockOffX, StockYmax - dStockOffY, StockZmin - dStockOffZ, Color.Black);
                else if (StockDir == (int)StockSearchDirectionConstants.StockDirXY.Y)
                    TL = new GraphicTestVector(StockXmin - dStockOffX, StockYmin - dStockOffY, StockZmax - dStockOffZ, Color.Black);
                else
                    TL = new GraphicTestVector(StockXmax - dStockOffX, (StockYmin + StockYmax) / 2 - dStockOffY, StockZmin - dStockOffZ, Color.Black);
            }
            else
            {
                TL = new GraphicTestVector(StockXmax - dStockOffX, StockYmin - dStockOffY, StockZmin - dStockOffZ, Color.Black);
            }
            if (StockDir > -1 && GetFiIso)
            {
                // In the square cross-section Dn2 is the (+spaceSt, -spaceSt) corner of the two
                // cross axes. Dn1 was the (-, -) corner.
                if (StockDir == (int)StockSearchDirectionConstants.StockDirXY.Z)
                    TL = new GraphicTestVector(StockXmin - dStockOffX, spaceSt - dStockOffY, -spaceSt - dStockOffZ, Color.Black);
                else if (StockDir == (int)StockSearchDirectionConstants.StockDirXY.Y)
                    TL = new GraphicTestVector(-spaceSt - dStockOffX, StockYmin - dStockOffY, spaceSt - dStockOffZ, Color.Black);
                else
                    TL = new GraphicTestVector(spaceSt - dStockOffX, -spaceSt - dStockOffY, StockZmin - dStockOffZ, Color.Black);
            }

            t = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(TL, Trans.Trans, n), Trans.Trans);
            drawStCornDn2x = t.iPoint.intX; drawStCornDn2y = sizeSave.Height - t.iPoint.intY - 1;

            if (StockDir > -1)
            {
                // Dn4 is (Xmin, Ymin, Zmax) in the Z case, (Xmax, Ymin, Zmin) in the Y case, and
                // the left vertex of the diamond, (Xmin, middle of Y), otherwise.
                if (StockDir == (int)StockSearchDirectionConstants.StockDirXY.Z)
                    TL = new GraphicTestVector(StockXmin - dStockOffX, StockYmin - dStockOffY, StockZmax - dStockOffZ, Color.Black);
                else if (StockDir == (int)StockSearchDirectionConstants.StockDirXY.Y)
                    TL = new GraphicTestVector(StockXmax - dStockOffX, StockYmin - dStockOffY, StockZmin - dStockOffZ, Color.Black);
                else
                    TL = new GraphicTestVector(StockXmin - dStockOffX, (StockYmin + StockYmax) / 2 - dStockOffY, StockZmin - dStockOffZ, Color.Black);
            }
            else
            {
                TL = new GraphicTestVector(StockXmin - dStockOffX, StockYmax - dStockOffY, StockZmin - dStockOffZ, Color.Black);
            }
            if (StockDir > -1 && GetFiIso)
            {
                // Dn4 takes the (-spaceSt, +spaceSt) corner of the cross-section, opposite Dn2.
                if (StockDir == (int)StockSearchDirectionConstants.StockDirXY.Z)
                    TL = new GraphicTestVector(StockXmin - dStockOffX, -spaceSt - dStockOffY, spaceSt - dStockOffZ, Color.Black);
                else if (StockDir == (int)StockSearchDirectionConstants.StockDirXY.Y)
                    TL = new GraphicTestVector(spaceSt - dStockOffX, StockYmin - dStockOffY, -spaceSt - dStockOffZ, Color.Black);
                else
                    TL = new GraphicTestVector(-spaceSt - dStockOffX, spaceSt - dStockOffY, StockZmin - dStockOffZ, Color.Black);
            }

            t = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(TL, Trans.Trans, n), Trans.Trans);
            drawStCornDn4x = t.iPoint.intX; drawStCornDn4y = sizeSave.Height - t.iPoint.intY - 1;
            //---------------------------

            //upper corners
            //---------------------------
            if (StockDir > -1)
            {
                // Up1 repeats Dn1 on the opposite face: StockXmax in the Z case, StockYmax in the
                // Y case, and StockZmax for the diamond.
                if (StockDir == (int)StockSearchDirectionConstants.StockDirXY.Z)
                    TL = new GraphicTestVector(StockXmax - dStockOffX, StockYmin - dStockOffY, StockZmin - dStockOffZ, Color.Black);
                else if (StockDir == (int)StockSearchDirectionConstants.StockDirXY.Y)
                    TL = new GraphicTestVector(StockXmin - dStockOffX, StockYmax - dStockOffY, StockZmin - dStockOffZ, Color.Black);
                else
                    TL = new GraphicTestVector((StockXmin + StockXmax) / 2 - dStockOffX, StockYmin - dStockOffY, StockZmax - dStockOffZ, Color.Black);
            }
            else
            {
                TL = new GraphicTestVector(StockXmin - dStockOffX, StockYmin - dStockOffY, StockZmax - dStockOffZ, Color.Black);
            }
            if (StockDir > -1 && GetFiIso)
            {
                if (StockDir == (int)StockSearchDirectionConstants.StockDirXY.Z)
                    TL = new GraphicTestVector(StockXmax - dStockOffX, -spaceSt - dStockOffY, -spaceSt - dStockOffZ, Color.Black);
                else if (StockDir == (int)StockSearchDirectionConstants.StockDirXY.Y)
                    TL = new GraphicTestVector(-spaceSt - dStockOffX, StockYmax - dStockOffY, -spaceSt - dStockOffZ, Color.Black);
                else
                    TL = new GraphicTestVector(-spaceSt - dStockOffX, -spaceSt - dStockOffY, StockZmax - dStockOffZ, Color.Black);
            }

            t = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(TL, Trans.Trans, n), Trans.Trans);
            drawStCornUp1x = t.iPoint.intX; drawStCornUp1y = sizeSave.Height - t.iPoint.intY - 1;

            if (StockDir > -1)
            {
                // Up3 is the all-max corner in both the Z and Y cases. For the diamond it is the
                // vertex (middle of X, Ymax, Zmax).
                if (StockDir == (int)StockSearchDirectionConstants.StockDirXY.Z)
                    TL = new GraphicTestVector(StockXmax - dStockOffX, StockYmax - dStockOffY, StockZmax - dStockOffZ, Color.Black);
                else if (StockDir == (int)StockSearchDirectionConstants.StockDirXY.Y)
                    TL = new GraphicTestVector(StockXmax - dStockOffX, StockYmax - dStockOffY, StockZmax - dStockOffZ, Color.Black);
                else
                    TL = new GraphicTestVector((StockXmin + StockXmax) / 2 - dStockOffX, StockYmax - dStockOffY, StockZmax - dStockOffZ, Color.Black);
            }
            else
            {
                TL = new GraphicTestVector(StockXmax - dStockOffX, StockYmax - dStockOffY, StockZmax - dStockOffZ, Color.Black);
            }
            if (StockDir > -1 && GetFiIso)
            {
                // Up3 is the (+, +) corner of the square on the max face, diagonally opposite Up1.
                if (StockDir == (int)StockSearchDirectionConstants.StockDirXY.Z)
                    TL = new GraphicTestVector(StockXmax - dStockOffX, spaceSt - dStockOffY, spaceSt - dStockOffZ, Color.Black);
                else if (StockDir == (int)StockSearchDirectionConstants.StockDirXY.Y)
                    TL = new GraphicTestVector(spaceSt - dStockOffX, StockYmax - dStockOffY, spaceSt - dStockOffZ, Color.Black);
                else
                    TL = new GraphicTestVector(spaceSt - dStockOffX, spaceSt - dStockOffY, StockZmax - dStockOffZ, Color.Black);
            }

            t = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(TL, Trans.Trans, n), Trans.Trans);
            drawStCornUp3x = t.iPoint.intX; drawStCornUp3y = sizeSave.Height - t.iPoint.intY - 1;

            if (StockDir > -1)
            {
                // Dn3 completes the min face. In the Z case it is (Xmin, Ymax, Zmax), in the Y
                // case (Xmax, Ymin, Zmax), and for the diamond the vertex (middle of X, Ymax,
                // Zmin).
                if (StockDir == (int)StockSearchDirectionConstants.StockDirXY.Z)
                    TL = new GraphicTestVector(StockXmin - dStockOffX, StockYmax - dStockOffY, StockZmax - dStockOffZ, Color.Black);
                else if (StockDir == (int)StockSearchDirectionConstants.StockDirXY.Y)
                    TL = new GraphicTestVector(StockXmax - dStockOffX, StockYmin - dStockOffY, StockZmax - dStockOffZ, Color.Black);
                else
                    TL = new GraphicTestVector((StockXmin + StockXmax) / 2 - dStockOffX, StockYmax - dStockOffY, StockZmin - dStockOffZ, Color.Black);
            }
            else
            {
                TL = new GraphicTestVector(StockXmax - dStockOffX, StockYmax - dStockOffY, StockZmin - dStockOffZ, Color.Black);
            }
            if (StockDir > -1 && GetFiIso)
            {
                if (StockDir == (int)StockSearchDirectionConstants.StockDirXY.Z)
                    TL = new GraphicTestVector(StockXmin - dStockOffX, spaceSt - dStockOffY, spaceSt - dStockOffZ, Color.Black);
                else if (StockDir == (int)StockSearchDirectionConstants.StockDirXY.Y)
                    TL = new GraphicTestVector(spaceSt - dStockOffX, StockYmin - dStockOffY, spaceSt - dStockOffZ, Color.Black);
                else
                    TL = new GraphicTestVector(spaceSt - dStockOffX, spaceSt - dStockOffY, StockZmin - dStockOffZ, Color.Black);
            }

            t = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(TL, Trans.Trans, n), Trans.Trans);
            drawStCornDn3x = t.iPoint.intX; drawStCornDn3y = sizeSave.Height - t.iPoint.intY - 1;


            if (StockDir > -1)
            {
                // Up2 is (Xmax, Ymax, Zmin) in the Z case, (Xmin, Ymax, Zmax) in the Y case, and
                // the right diamond vertex at Zmax otherwise.
                if (StockDir == (int)StockSearchDirectionConstants.StockDirXY.Z)
                    TL = new GraphicTestVector(StockXmax - dStockOffX, StockYmax - dStockOffY, StockZmin - dStockOffZ, Color.Black);
                else if (StockDir == (int)StockSearchDirectionConstants.StockDirXY.Y)
                    TL = new GraphicTestVector(StockXmin - dStockOffX, StockYmax - dStockOffY, StockZmax - dStockOffZ, Color.Black);
                else
                    TL = new GraphicTestVector(StockXmax - dStockOffX, (StockYmin + StockYmax) / 2 - dStockOffY, StockZmax - dStockOffZ, Color.Black);
            }
            else
            {
                TL = new GraphicTestVector(StockXmax - dStockOffX, StockYmin - dStockOffY, StockZmax - dStockOffZ, Color.Black);
            }
            if (StockDir > -1 && GetFiIso)
            {
                if (StockDir == (int)StockSearchDirectionConstants.StockDirXY.Z)
                    TL = new GraphicTestVector(StockXmax - dStockOffX, spaceSt - dStockOffY, -spaceSt - dStockOffZ, Color.Black);
                else if (StockDir == (int)StockSearchDirectionConstants.StockDirXY.Y)
                    TL = new GraphicTestVector(-spaceSt - dStockOffX, StockYmax - dStockOffY, spaceSt - dStockOffZ, Color.Black);
                else
                    TL = new GraphicTestVector(spaceSt - dStockOffX, -spaceSt - dStockOffY, StockZmax - dStockOffZ, Color.Black);
            }

            t = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(TL, Trans.Trans, n), Trans.Trans);
            drawStCornUp2x = t.iPoint.intX; drawStCornUp2y = sizeSave.Height - t.iPoint.intY - 1;

            if (StockDir > -1)
            {
                // Up4 is (Xmax, Ymin, Zmax) in the Z case, (Xmax, Ymax, Zmin) in the Y case, and
                // the left diamond vertex at Zmax otherwise.
                if (StockDir == (int)StockSearchDirectionConstants.StockDirXY.Z)
                    TL = new GraphicTestVector(StockXmax - dStockOffX, StockYmin - dStockOffY, StockZmax - dStockOffZ, Color.Black);
                else if (StockDir == (int)StockSearchDirectionConstants.StockDirXY.Y)
                    TL = new GraphicTestVector(StockXmax - dStockOffX, StockYmax - dStockOffY, StockZmin - dStockOffZ, Color.Black);
                else
                    TL = new GraphicTestVector(StockXmin - dStockOffX, (StockYmin + StockYmax) / 2 - dStockOffY, StockZmax - dStockOffZ, Color.Black);
            }
            else
            {
                TL = new GraphicTestVector(StockXmin - dStockOffX, StockYmax - dStockOffY, StockZmax - dStockOffZ, Color.Black);
            }
            if (StockDir > -1 && GetFiIso)
            {
                if (StockDir == (int)StockSearchDirectionConstants.StockDirXY.Z)
                    TL = new GraphicTestVector(StockXmax - dStockOffX, -spaceSt - dStockOffY, spaceSt - dStockOffZ, Color.Black);
                else if (StockDir == (int)StockSearchDirectionConstants.StockDirXY.Y)
                    TL = new GraphicTestVector(spaceSt - dStockOffX, StockYmax - dStockOffY, -spaceSt - dStockOffZ, Color.Black);
                else
                    TL = new GraphicTestVector(-spaceSt - dStockOffX, spaceSt - dStockOffY, StockZmax - dStockOffZ, Color.Black);
            }

            t = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(TL, Trans.Trans, n), Trans.Trans);
            drawStCornUp4x = t.iPoint.intX; drawStCornUp4y = sizeSave.Height - t.iPoint.intY - 1;
            //---------------------------

            //calc denied areas
            if (DeniedAreaPlane == (int)jopModes.eiFrame1.PLANE_XY &&
              (DeniedAreaXmin < DeniedAreaXmax && DeniedAreaYmin < DeniedAreaYmax) ||
              DeniedAreaPlane == (int)jopModes.eiFrame1.PLANE_XZ &&
              (DeniedAreaXmin < DeniedAreaXmax && DeniedAreaZmin < DeniedAreaZmax) ||
              DeniedAreaPlane == (int)jopModes.eiFrame1.PLANE_YZ &&
              (DeniedAreaZmin < DeniedAreaZmax && DeniedAreaYmin < DeniedAreaYmax))
            {
                // This is reached only when the chosen plane has both of its ranges non-empty.
                // Because && binds tighter than ||, each plane is paired with its own two ranges.
                // An equal min and max fails the test and leads to the zeroing branch below.
                double dDeniedAreaXmax = DeniedAreaXmax;
                double dDeniedAreaXmin = DeniedAreaXmin;
                double dDeniedAreaYmin = DeniedAreaYmin;
                double dDeniedAreaYmax = DeniedAreaYmax;
                double dDeniedAreaZmin = DeniedAreaZmin;
                // The local Zmax starts at Zmin, so the XY case stays flat at DeniedAreaZmin.
                double dDeniedAreaZmax = DeniedAreaZmin;
                // For XZ the local X bounds are swapped and local Ymax is pinned to Ymin, so all
                // four points lie on Y = DeniedAreaYmin.
                if (DeniedAreaPlane == (int)jopModes.eiFrame1.PLANE_XZ)
                {
                    dDeniedAreaXmax = DeniedAreaXmin;
                    dDeniedAreaXmin = DeniedAreaXmax;
                    dDeniedAreaYmax = DeniedAreaYmin;
                    dDeniedAreaZmax = DeniedAreaZmax;
                }
                // For YZ the local Xmax is pinned to Xmin, so all four points lie on X =
                // DeniedAreaXmin.
                if (DeniedAreaPlane == (int)jopModes.eiFrame1.PLANE_YZ)
                {
                    dDeniedAreaXmax = DeniedAreaXmin;
                    dDeniedAreaZmax = DeniedAreaZmax;
                }
                // The field DeniedAreaXmin is used here, not the local, so XZ still starts at the
                // real Xmin. Tracing XY gives the points (Xmin,Ymin), (Xmax,Ymin), (Xmax,Ymax),
                // (Xmin,Ymax). Tracing XZ gives (Xmin,Zmin), (Xmin,Zmax), (Xmax,Zmax),
                // (Xmax,Zmin).
                TL = new GraphicTestVector(DeniedAreaXmin, dDeniedAreaYmin, dDeniedAreaZmin, Color.Black);
                t = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(TL, Trans.Trans, n), Trans.Trans);
                drawArea1x = t.iPoint.intX; drawArea1y = sizeSave.Height - t.iPoint.intY - 1;

                TL = new GraphicTestVector(dDeniedAreaXmax, dDeniedAreaYmin, dDeniedAreaZmax, Color.Black);
                t = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(TL, Trans.Trans, n), Trans.Trans);
                drawArea2x = t.iPoint.intX; drawArea2y = sizeSave.Height - t.iPoint.intY - 1;

                if (DeniedAreaPlane == (int)jopModes.eiFrame1.PLANE_YZ)
                {
                    TL = new GraphicTestVector(dDeniedAreaXmin, dDeniedAreaYmax, dDeniedAreaZmax, Color.Black);
                }
                else
                {
                    // The field DeniedAreaXmax is used rather than the local, because the XZ case
                    // swapped the local value.
                    TL = new GraphicTestVector(DeniedAreaXmax, dDeniedAreaYmax, dDeniedAreaZmax, Color.Black);
                }
                t = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(TL, Trans.Trans, n), Trans.Trans);
                drawArea3x = t.iPoint.intX; drawArea3y = sizeSave.Height - t.iPoint.intY - 1;

                TL = new GraphicTestVector(dDeniedAreaXmin, dDeniedAreaYmax, dDeniedAreaZmin, Color.Black);
                t = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(TL, Trans.Trans, n), Trans.Trans);
                drawArea4x = t.iPoint.intX; drawArea4y = sizeSave.Height - t.iPoint.intY - 1;

                // Before the swap, YZ yields (Ymin,Zmin), (Ymin,Zmax), (Ymax,Zmax), (Ymax,Zmin).
                // After the swap the loop runs (Ymin,Zmin), (Ymax,Zmin), (Ymax,Zmax), (Ymin,Zmax),
                // still a closed rectangle but traversed the other way.
                if (DeniedAreaPlane == (int)jopModes.eiFrame1.PLANE_YZ)
                {
                    int helpX = drawArea2x;
                    int helpY = drawArea2y;
                    drawArea2x = drawArea4x;
                    drawArea2y = drawArea4y;
                    drawArea4x = helpX;
                    drawArea4y = helpY;
                }
            }
            else
            {
                // An empty or unknown area sets all eight values to zero, so values from an
                // earlier call cannot remain.
                drawArea1x = 0;
                drawArea1y = 0;
                drawArea2x = 0;
                drawArea2y = 0;
                drawArea3x = 0;
                drawArea3y = 0;
                drawArea4x = 0;
                drawArea4y = 0;
            }

            // Only the painting below is done under graphLock. All of the projection above runs
            // before the lock is taken.
            lock (graphLock)
            {
                // bGraph chooses between painting onto the existing theGraphics and a Graphics
                // created over theBitmap. Both branches draw the same overlay.
                if (bGraph)
                {
                    // Clearing first removes everything already on the surface before the overlay
                    // is drawn.
                    theGraphics.Clear(BackColor);

                    // X is left out only when Theta and Fi are both 270. Y is left out only for
                    // Theta 270 with Fi equal to FiXZ, and Z only for Theta 0 with Fi 0. If X is
                    // hidden, Y lands at x = 2 and Z at x = 10.
                    if (Trans.Theta != 270 || Trans.Fi != 270)
                    {
                        theGraphics.DrawString("X", currentFont, brushRed, startPoint, sizeSave.Height - 15);
                        startPoint += 8;
                    }

                    if (Trans.Theta != 270 || Trans.Fi != FiXZ)
                    {
                        theGraphics.DrawString("Y", currentFont, brushGreen, startPoint, sizeSave.Height - 15);
                        startPoint += 8;
                    }

                    if (Trans.Theta != 0 || Trans.Fi != 0)
                    {
                        theGraphics.DrawString("Z", currentFont, brushBlue, startPoint, sizeSave.Height - 15);
                        startPoint += 8;
                    }


                    // The horizontal bar runs from Width - 40 to Width - 5 at the height
                    // BaseVectorLength, the 35 pixels assumed when computing scaleBarLength. The
                    // two end ticks span rows 15 to 25.
                    theGraphics.DrawLine(penMeas, sizeSave.Width - 5, BaseVectorLength, sizeSave.Width - 40, BaseVectorLength);
                    theGraphics.DrawLine(penMeas, sizeSave.Width - 5, 15, sizeSave.Width - 5, 25);
                    theGraphics.DrawLine(penMeas, sizeSave.Width - 40, 15, sizeSave.Width - 40, 25);

                    // The comma is replaced so that a culture using a comma decimal separator
                    // still shows a dot. Example: 175 with iUnit 2 formats as "175.00".
                    string s = scaleBarLength.ToString("F" + iUnit).Replace(",", ".");

                    theGraphics.DrawString(s, currentFont, brushBlue, sizeSave.Width - 2, 0, sf);
                }
                else
                {
                    // This Graphics is created for this call only and is released at the end of
                    // the branch.
                    Graphics newGraphics = Graphics.FromImage(theBitmap);

                    newGraphics.Clear(BackColor);
  

                    if (Trans.Theta != 270 || Trans.Fi != 270)
                    {
                        newGraphics.DrawString("X", currentFont, brushRed, startPoint, sizeSave.Height - 15);
                        startPoint += 8;
                    }

                    if (Trans.Theta != 270 || Trans.Fi != FiXZ)
                    {
                        newGraphics.DrawString("Y", currentFont, brushGreen, startPoint, sizeSave.Height - 15);
                        startPoint += 8;
                    }

                    if (Trans.Theta != 0 || Trans.Fi != 0)
                    {
                        newGraphics.DrawString("Z", currentFont, brushBlue, startPoint, sizeSave.Height - 15);
                        startPoint += 8;
                    }


                    newGraphics.DrawLine(penMeas, sizeSave.Width - 5, BaseVectorLength, sizeSave.Width - 40, BaseVectorLength);
                    newGraphics.DrawLine(penMeas, sizeSave.Width - 5, 15, sizeSave.Width - 5, 25);
                    newGraphics.DrawLine(penMeas, sizeSave.Width - 40, 15, sizeSave.Width - 40, 25);

                    string s = scaleBarLength.ToString("F" + iUnit).Replace(",", ".");

                    newGraphics.DrawString(s, currentFont, brushBlue, sizeSave.Width - 2, 0, sf);

                    // Only the temporary Graphics is released. theBitmap keeps the painted
                    // overlay.
                    newGraphics.Dispose();
                }
            }
        }
    }
}
