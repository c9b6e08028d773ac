/*
 * Projects the limit and stock boxes of a 3D path view to screen corners, and changes the view
 * transform held in Trans by panning, rotating, zooming and fitting. Every projection goes through
 * GraphicProjectPhase.CalculateNormalVector, ProjectPhaseI and ProjectPhaseII with Trans.Trans,
 * and the resulting Y is flipped against sizeSave.Height. Fit resets Trans and feeds it, one at a
 * time through Trans.Vector, the points that should stay visible: limits, stock, path vectors of
 * the checked channels and the actual-position cross. It then derives Scaling and the OX/OY
 * offsets from the Min/Max values Trans reports. Fit reads the dStockOff fields that only
 * CalcLimitStock(false) writes here, so the stock offsets used by a fit are the ones from the last
 * such call. Save copies the bitmap and writes it on a background thread, and the rectangle
 * helpers paint an orange outline straight into the control's pixels while remembering the colours
 * they cover.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TelmeDor;
using System.Threading;
using static AlnoTo.Direct.Channel.GraphicsLine;
using Config = TelmeDor.Config;
using CPoints = PelnoZo.GraphicProjectPhase.cPoint;
using System.Drawing.Imaging;

namespace PelnoZo {
    public partial class GraphControl : TouchEventControl {

        /// <summary>
        /// Computes the eight screen corners of either the axis-limit box (drawLim true, stored in
        /// drawLimCorn*) or the stock box (drawLim false, stored in drawStCorn*). Each corner is
        /// built as a 3D vector, projected by ProjectPhaseI then ProjectPhaseII, and its Y is
        /// mirrored so row 0 is at the top: with sizeSave.Height 480 a projected Y of 0 becomes 479
        /// and 479 becomes 0. Dn1 is the all-minimum corner and Up3 the all-maximum one. Dn2, Dn4
        /// and Up1 each differ from Dn1 along one axis, and Dn3, Up2 and Up4 each combine two of
        /// those.
        /// </summary>
        public void CalcLimitStock(bool drawLim) {

            // The normal vector depends only on the current transform, so one computation serves
            // all eight projections below.
            GraphicProjectPhase.NVector nV = GraphicProjectPhase.CalculateNormalVector(
                System.Drawing.Color.Empty, Trans.Trans);
            CPoints cPointTempUp1, cPointTempUp2, cPointTempUp3, cPointTempUp4;
            CPoints cPointTempDn1, cPointTempDn2, cPointTempDn3, cPointTempDn4;

            GraphicTestVector vertex;
            // Limit corners are shifted by minus the tool length on each axis. StockDir plays no
            // part in this branch, so the corner slots always follow the X, Y, Z order.
            if (drawLim) //limits corners calculations
            {
                vertex = new GraphicTestVector(LimitXmin - toolLengthX, LimitYmin - toolLengthY, LimitZmin - toolLengthZ, Color.Black);
                cPointTempDn1 = GraphicProjectPhase.ProjectPhaseII(
                    GraphicProjectPhase.ProjectPhaseI(vertex, Trans.Trans, nV), Trans.Trans);
                drawLimCornDn1x = cPointTempDn1.iPoint.intX;
                drawLimCornDn1y = sizeSave.Height - cPointTempDn1.iPoint.intY - 1;

                vertex = new GraphicTestVector(LimitXmax - toolLengthX, LimitYmin - toolLengthY, LimitZmin - toolLengthZ, Color.Black);
                cPointTempDn2 = GraphicProjectPhase.ProjectPhaseII(
                    GraphicProjectPhase.ProjectPhaseI(vertex, Trans.Trans, nV), Trans.Trans);
                drawLimCornDn2x = cPointTempDn2.iPoint.intX;
                drawLimCornDn2y = sizeSave.Height - cPointTempDn2.iPoint.intY - 1;

                vertex = new GraphicTestVector(LimitXmin - toolLengthX, LimitYmax - toolLengthY, LimitZmin - toolLengthZ, Color.Black);
                cPointTempDn4 = GraphicProjectPhase.ProjectPhaseII(
                    GraphicProjectPhase.ProjectPhaseI(vertex, Trans.Trans, nV), Trans.Trans);
                drawLimCornDn4x = cPointTempDn4.iPoint.intX;
                drawLimCornDn4y = sizeSave.Height - cPointTempDn4.iPoint.intY - 1;

                vertex = new GraphicTestVector(LimitXmin - toolLengthX, LimitYmin - toolLengthY, LimitZmax - toolLengthZ, Color.Black);
                cPointTempUp1 = GraphicProjectPhase.ProjectPhaseII(
                    GraphicProjectPhase.ProjectPhaseI(vertex, Trans.Trans, nV), Trans.Trans);
                drawLimCornUp1x = cPointTempUp1.iPoint.intX;
                drawLimCornUp1y = sizeSave.Height - cPointTempUp1.iPoint.intY - 1;

                vertex = new GraphicTestVector(LimitXmax - toolLengthX, LimitYmax - toolLengthY, LimitZmax - toolLengthZ, Color.Black);
                cPointTempUp3 = GraphicProjectPhase.ProjectPhaseII(
                    GraphicProjectPhase.ProjectPhaseI(vertex, Trans.Trans, nV), Trans.Trans);
                drawLimCornUp3x = cPointTempUp3.iPoint.intX;
                drawLimCornUp3y = sizeSave.Height - cPointTempUp3.iPoint.intY - 1;

                vertex = new GraphicTestVector(LimitXmax - toolLengthX, LimitYmax - toolLengthY, LimitZmin - toolLengthZ, Color.Black);
                cPointTempDn3 = GraphicProjectPhase.ProjectPhaseII(
                    GraphicProjectPhase.ProjectPhaseI(vertex, Trans.Trans, nV), Trans.Trans);
                drawLimCornDn3x = cPointTempDn3.iPoint.intX;
                drawLimCornDn3y = sizeSave.Height - cPointTempDn3.iPoint.intY - 1;

                vertex = new GraphicTestVector(LimitXmax - toolLengthX, LimitYmin - toolLengthY, LimitZmax - toolLengthZ, Color.Black);
                cPointTempUp2 = GraphicProjectPhase.ProjectPhaseII(
                    GraphicProjectPhase.ProjectPhaseI(vertex, Trans.Trans, nV), Trans.Trans);
                drawLimCornUp2x = cPointTempUp2.iPoint.intX;
                drawLimCornUp2y = sizeSave.Height - cPointTempUp2.iPoint.intY - 1;

                vertex = new GraphicTestVector(LimitXmin - toolLengthX, LimitYmax - toolLengthY, LimitZmax - toolLengthZ, Color.Black);
                cPointTempUp4 = GraphicProjectPhase.ProjectPhaseII(
                    GraphicProjectPhase.ProjectPhaseI(vertex, Trans.Trans, nV), Trans.Trans);
                drawLimCornUp4x = cPointTempUp4.iPoint.intX;
                drawLimCornUp4y = sizeSave.Height - cPointTempUp4.iPoint.intY - 1;
            }
            else //stock corners calculations
            {
                // The offset subtracted from the stock box is chosen in three cases. With bSetG53
                // or bNeedScope the stock work position is used as it stands. When a stock work
                // position index is set (above -1) and differs from the active one, the difference
                // of the two positions is used; for example, StockWPX 100 and ActWPX 40 give 60.
                // Otherwise there is no shift.
                if (bSetG53 || bNeedScope) {
                    dStockOffX = StockWPX;
                    dStockOffY = StockWPY;
                    dStockOffZ = StockWPZ;
                }
                else if (StockWPindex > -1 && StockWPindex != ActWPindex) {
                    dStockOffX = StockWPX - ActWPX;
                    dStockOffY = StockWPY - ActWPY;
                    dStockOffZ = StockWPZ - ActWPZ;
                }
                else {
                    dStockOffX = 0.0;
                    dStockOffY = 0.0;
                    dStockOffZ = 0.0;
                }

                // I/J/K are added in every case, so with the example above and StockWPI 5 the X
                // offset becomes 65, and a StockXmin of 70 is projected at X 5.
                dStockOffX += StockWPI;
                dStockOffY += StockWPJ;
                dStockOffZ += StockWPK;

                // Dn1 is the all-minimum corner whatever StockDir holds.
                vertex = new GraphicTestVector(StockXmin - dStockOffX, StockYmin - dStockOffY, StockZmin - dStockOffZ, Color.Black);
                cPointTempDn1 = GraphicProjectPhase.ProjectPhaseII(
                    GraphicProjectPhase.ProjectPhaseI(vertex, Trans.Trans, nV), Trans.Trans);
                drawStCornDn1x = cPointTempDn1.iPoint.intX;
                drawStCornDn1y = sizeSave.Height - cPointTempDn1.iPoint.intY - 1;

                // StockDir selects which real axes take the three box directions: for -1, or any
                // value other than 1 and 2, they are X, Y, Z; for 1 they are Z, X, Y; for 2 they
                // are Y, Z, X. Dn2 takes the maximum along the first direction, Dn4 along the
                // second and Up1 along the third. With StockDir 2, Dn2 is therefore at Ymax, Dn4
                // at Zmax and Up1 at Xmax.
                if (StockDir != -1) {
                    if (StockDir == 2)
                        vertex = new GraphicTestVector(StockXmin - dStockOffX, StockYmax - dStockOffY, StockZmin - dStockOffZ, Color.Black);
                    else if (StockDir == 1)
                        vertex = new GraphicTestVector(StockXmin - dStockOffX, StockYmin - dStockOffY, StockZmax - dStockOffZ, Color.Black);
                    else
                        vertex = new GraphicTestVector(StockXmax - dStockOffX, StockYmin - dStockOffY, StockZmin - dStockOffZ, Color.Black);
                }
                else
                    vertex = new GraphicTestVector(StockXmax - dStockOffX, StockYmin - dStockOffY, StockZmin - dStockOffZ, Color.Black);
                cPointTempDn2 = GraphicProjectPhase.ProjectPhaseII(
                    GraphicProjectPhase.ProjectPhaseI(vertex, Trans.Trans, nV), Trans.Trans);
                drawStCornDn2x = cPointTempDn2.iPoint.intX;
                drawStCornDn2y = sizeSave.Height - cPointTempDn2.iPoint.intY - 1;

                if (StockDir != -1) {
                    if (StockDir == 2)
                        vertex = new GraphicTestVector(StockXmin - dStockOffX, StockYmin - dStockOffY, StockZmax - dStockOffZ, Color.Black);
                    else if (StockDir == 1)
                        vertex = new GraphicTestVector(StockXmax - dStockOffX, StockYmin - dStockOffY, StockZmin - dStockOffZ, Color.Black);
                    else
                        vertex = new GraphicTestVector(StockXmin - dStockOffX, StockYmax - dStockOffY, StockZmin - dStockOffZ, Color.Black);
                }
                else
                    vertex = new GraphicTestVector(StockXmin - dStockOffX, StockYmax - dStockOffY, StockZmin - dStockOffZ, Color.Black);
                cPointTempDn4 = GraphicProjectPhase.ProjectPhaseII(
                    GraphicProjectPhase.ProjectPhaseI(vertex, Trans.Trans, nV), Trans.Trans);
                drawStCornDn4x = cPointTempDn4.iPoint.intX;
                drawStCornDn4y = sizeSave.Height - cPointTempDn4.iPoint.intY - 1;

                if (StockDir != -1) {
                    if (StockDir == 2)
                        vertex = new GraphicTestVector(StockXmax - dStockOffX, StockYmin - dStockOffY, StockZmin - dStockOffZ, Color.Black);
                    else if (StockDir == 1)
                        vertex = new GraphicTestVector(StockXmin - dStockOffX, StockYmax - dStockOffY, StockZmin - dStockOffZ, Color.Black);
                    else
                        vertex = new GraphicTestVector(StockXmin - dStockOffX, StockYmin - dStockOffY, StockZmax - dStockOffZ, Color.Black);
                }
                else
                    vertex = new GraphicTestVector(StockXmin - dStockOffX, StockYmin - dStockOffY, StockZmax - dStockOffZ, Color.Black);
                cPointTempUp1 = GraphicProjectPhase.ProjectPhaseII(
                    GraphicProjectPhase.ProjectPhaseI(vertex, Trans.Trans, nV), Trans.Trans);
                drawStCornUp1x = cPointTempUp1.iPoint.intX;
                drawStCornUp1y = sizeSave.Height - cPointTempUp1.iPoint.intY - 1;

                // Every branch yields the same all-maximum corner, because relabelling the axes
                // leaves the corner with every coordinate at its maximum unchanged.
                if (StockDir != -1) {
                    if (StockDir == 2)
                        vertex = new GraphicTestVector(StockXmax - dStockOffX, StockYmax - dStockOffY, StockZmax - dStockOffZ, Color.Black);
                    else if (StockDir == 1)
                        vertex = new GraphicTestVector(StockXmax - dStockOffX, StockYmax - dStockOffY, StockZmax - dStockOffZ, Color.Black);
                    else
                        vertex = new GraphicTestVector(StockXmax - dStockOffX, StockYmax - dStockOffY, StockZmax - dStockOffZ, Color.Black);
                }
                else
                    vertex = new GraphicTestVector(StockXmax - dStockOffX, StockYmax - dStockOffY, StockZmax - dStockOffZ, Color.Black);
                cPointTempUp3 = GraphicProjectPhase.ProjectPhaseII(
                    GraphicProjectPhase.ProjectPhaseI(vertex, Trans.Trans, nV), Trans.Trans);
                drawStCornUp3x = cPointTempUp3.iPoint.intX;
                drawStCornUp3y = sizeSave.Height - cPointTempUp3.iPoint.intY - 1;

                // Dn3 combines the first and second directions (X and Y by default, X and Z for 1,
                // Y and Z for 2). Up2 below combines the first and third, and Up4 the second and
                // third. With the default StockDir this matches the layout of the limit branch.
                if (StockDir != -1) {
                    if (StockDir == 2)
                        vertex = new GraphicTestVector(StockXmin - dStockOffX, StockYmax - dStockOffY, StockZmax - dStockOffZ, Color.Black);
                    else if (StockDir == 1)
                        vertex = new GraphicTestVector(StockXmax - dStockOffX, StockYmin - dStockOffY, StockZmax - dStockOffZ, Color.Black);
                    else
                        vertex = new GraphicTestVector(StockXmax - dStockOffX, StockYmax - dStockOffY, StockZmin - dStockOffZ, Color.Black);
                }
                else
                    vertex = new GraphicTestVector(StockXmax - dStockOffX, StockYmax - dStockOffY, StockZmin - dStockOffZ, Color.Black);
                cPointTempDn3 = GraphicProjectPhase.ProjectPhaseII(
                    GraphicProjectPhase.ProjectPhaseI(vertex, Trans.Trans, nV), Trans.Trans);
                drawStCornDn3x = cPointTempDn3.iPoint.intX;
                drawStCornDn3y = sizeSave.Height - cPointTempDn3.iPoint.intY - 1;

                if (StockDir != -1) {
                    if (StockDir == 2)
                        vertex = new GraphicTestVector(StockXmax - dStockOffX, StockYmax - dStockOffY, StockZmin - dStockOffZ, Color.Black);
                    else if (StockDir == 1)
                        vertex = new GraphicTestVector(StockXmin - dStockOffX, StockYmax - dStockOffY, StockZmax - dStockOffZ, Color.Black);
                    else
                        vertex = new GraphicTestVector(StockXmax - dStockOffX, StockYmin - dStockOffY, StockZmax - dStockOffZ, Color.Black);
                }
                else
                    vertex = new GraphicTestVector(StockXmax - dStockOffX, StockYmin - dStockOffY, StockZmax - dStockOffZ, Color.Black);
                cPointTempUp2 = GraphicProjectPhase.ProjectPhaseII(
                    GraphicProjectPhase.ProjectPhaseI(vertex, Trans.Trans, nV), Trans.Trans);
                drawStCornUp2x = cPointTempUp2.iPoint.intX;
                drawStCornUp2y = sizeSave.Height - cPointTempUp2.iPoint.intY - 1;

                if (StockDir != -1) {
                    if (StockDir == 2)
                        vertex = new GraphicTestVector(StockXmax - dStockOffX, StockYmin - dStockOffY, StockZmax - dStockOffZ, Color.Black);
                    else if (StockDir == 1)
                        vertex = new GraphicTestVector(StockXmax - dStockOffX, StockYmax - dStockOffY, StockZmin - dStockOffZ, Color.Black);
                    else
                        vertex = new GraphicTestVector(StockXmin - dStockOffX, StockYmax - dStockOffY, StockZmax - dStockOffZ, Color.Black);
                }
                else
                    vertex = new GraphicTestVector(StockXmin - dStockOffX, StockYmax - dStockOffY, StockZmax - dStockOffZ, Color.Black);
                cPointTempUp4 = GraphicProjectPhase.ProjectPhaseII(
                    GraphicProjectPhase.ProjectPhaseI(vertex, Trans.Trans, nV), Trans.Trans);
                drawStCornUp4x = cPointTempUp4.iPoint.intX;
                drawStCornUp4y = sizeSave.Height - cPointTempUp4.iPoint.intY - 1;
            }
        }

        #region save graph to file
        /// <summary>
        /// Starts writing the current graph image to filename on a background thread; an empty
        /// filename does nothing. Under graphLock it refuses to start while the save tracked in FGS
        /// still reports WorkRun, and shows a message instead. Any exception while cloning or
        /// starting the thread is swallowed, so the caller gets no sign of a failed start.
        /// </summary>
        public void Save(string filename, bool bExists, ImageFormat imf)
        {
            if (filename != "") {
                lock (graphLock) {
                    try {
                        Bitmap intBitmap;
                        if (FGS != null)
                            if (FGS.WorkRun) {
                                VELRETORMessageBox.Show(null, "The previous save is still in progress!");
                                return;
                            }
                        // The clone gives the save thread a bitmap of its own, so drawing into
                        // theBitmap can go on while the file is written. FGS then tracks this save
                        // for the WorkRun check of the next call.
                        intBitmap = (Bitmap)theBitmap.Clone();
                        FGS = new FGraphSave(intBitmap, filename, imf);
                        System.Threading.Thread thrSave = new System.Threading.Thread(new System.Threading.
                            ThreadStart(FGS.SaveThread));
                        // BelowNormal priority lets the UI thread take precedence over the file
                        // writing; the thread name only labels it, for example in a debugger.
                        thrSave.Priority = System.Threading.ThreadPriority.BelowNormal;
                        thrSave.Name = "SaveGraphThread";
                        thrSave.Start();
                    }
                    catch { }
                }
            }
        }
        #endregion

        #region graph transaltion methods
        /// <summary>
        /// Pans by stepMove, or by half the control width when bhalf is set. The step normally goes
        /// to Trans.OX, but to Trans.OY when AxChange swaps the screen axes. MirrorX reverses its
        /// sign to match the mirrored axis.
        /// </summary>
        public void MoveLeft(bool bhalf = false) {
            int tempMoveX = stepMove;
            if (bhalf)
                tempMoveX = this.Width / 2;
            if (!Trans.AxChange) {
                if (!Trans.MirrorX)
                    Trans.OX -= tempMoveX;
                else
                    Trans.OX += tempMoveX;
            }
            else {
                if (!Trans.MirrorX)
                    Trans.OY -= tempMoveX;
                else
                    Trans.OY += tempMoveX;
            }
        }
        /// <summary>
        /// Every sign is the opposite of MoveLeft, so MoveLeft followed by MoveRight with the same
        /// bhalf restores OX and OY, provided Width has not changed between the calls.
        /// </summary>
        public void MoveRight(bool bhalf = false) {
            int tempMoveX = stepMove;
            if (bhalf)
                tempMoveX = this.Width / 2;
            if (!Trans.AxChange) {
                if (!Trans.MirrorX)
                    Trans.OX += tempMoveX;
                else
                    Trans.OX -= tempMoveX;
            }
            else {
                if (!Trans.MirrorX)
                    Trans.OY += tempMoveX;
                else
                    Trans.OY -= tempMoveX;
            }
        }
        /// <summary>
        /// The vertical pan uses Height/2 for the half step and MirrorY for the sign. With AxChange
        /// the step lands on OX instead, the counterpart of the swap in MoveLeft and MoveRight.
        /// </summary>
        public void MoveUp(bool bhalf = false) {
            int tempMoveX = stepMove;
            if (bhalf)
                tempMoveX = this.Height / 2;
            if (!Trans.AxChange) {
                if (!Trans.MirrorY)
                    Trans.OY += tempMoveX;
                else
                    Trans.OY -= tempMoveX;
            }
            else {
                if (!Trans.MirrorY)
                    Trans.OX += tempMoveX;
                else
                    Trans.OX -= tempMoveX;
            }
        }

        /// <summary>
        /// Opposite signs to MoveUp in every case, so the two undo each other for the same bhalf
        /// and Height.
        /// </summary>
        public void MoveDown(bool bhalf = false) {
            int tempMoveX = stepMove;
            if (bhalf)
                tempMoveX = this.Height / 2;
            if (!Trans.AxChange) {
                if (!Trans.MirrorY)
                    Trans.OY -= tempMoveX;
                else
                    Trans.OY += tempMoveX;
            }
            else {
                if (!Trans.MirrorY)
                    Trans.OX -= tempMoveX;
                else
                    Trans.OX += tempMoveX;
            }
        }

        /// <summary>
        /// Each rotation helper changes one angle by a fixed step of 5 and requests a repaint:
        /// Theta for down/up, Fi for left/right. The angles are neither wrapped nor clamped here,
        /// so repeated calls keep growing or shrinking the stored value.
        /// </summary>
        public void RotDown() {
            Trans.Theta += 5;
            Invalidate();
        }
        public void RotUp() {
            Trans.Theta -= 5;
            Invalidate();
        }
        public void RotLeft() {
            Trans.Fi -= 5;
            Invalidate();
        }
        public void RotRight() {
            Trans.Fi += 5;
            Invalidate();
        }
        #endregion

        #region zooming
        /// <summary>
        /// Multiplies Trans.Scaling by Scale while keeping the screen point given by sx/sy, in
        /// percent of the control size, where it was. The point is first clamped to -5..105
        /// percent. Its Y is then flipped (sy 30 becomes 70), the same top/bottom inversion
        /// CalcLimitStock applies to projected Y.
        /// </summary>
        public void Zoom(double Scale, short sx, short sy) {
            double scaleTwo = Scale;
            if (sx < -5) sx = -5;
            if (sy < -5) sy = -5;
            if (sx > 105) sx = 105;
            if (sy > 105) sy = 105;
            sy = (short)(100 - sy);

            Trans.SetEventStartStop(true);
            // A scaling of zero would stay zero after the multiplication below, so it is raised to
            // a tiny positive floor first.
            if (Trans.Scaling < 0.00001) Trans.Scaling = 0.00001;
            // The world origin is projected with the current transform, and dxc/dyc are the pixel
            // distance from it to the zoom point. For example, width 800 and sx 50 give 400; with
            // the origin projected at 300, dxc is 100.
            GraphicTestVector vec = new GraphicTestVector(0, 0, 0, Color.Empty);
            GraphicProjectPhase.NVector nV = GraphicProjectPhase.CalculateNormalVector(Color.Empty, Trans.Trans);
            GraphicProjectPhase.cPoint cPointTemp = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(vec, Trans.Trans, nV), Trans.Trans);
            int dxc = (int)(sizeSave.Width * sx / 100.0) - cPointTemp.iPoint.intX;
            int dyc = (int)(sizeSave.Height * sy / 100.0) - cPointTemp.iPoint.intY;
            Trans.Scaling *= Scale;
            // dxc and dyc are in screen directions. Mirroring flips them and AxChange swaps them,
            // so each lands on the Trans offset that drives that screen direction, as in the Move
            // methods.
            if (Trans.MirrorX) dxc *= -1;
            if (Trans.MirrorY) dyc *= -1;
            if (Trans.AxChange) {
                int tmpxc = dxc, tmpyc = dyc;
                dxc = tmpyc;
                dyc = tmpxc;
            }

            // Moving the offset by d*(1-Scale) keeps the zoom point fixed while everything else
            // scales around it. In the example above, Scale 2 moves OX by 100*(1-2) = -100, and
            // Scale 0.5 by +50. scaleTwo is simply the Scale argument as passed.
            Trans.OX += dxc * (1 - scaleTwo);
            Trans.OY += dyc * (1 - scaleTwo);

            // The true/false pair of SetEventStartStop brackets every change to Trans in this
            // method, the same as in Fit.
            Trans.SetEventStartStop(false);
            Invalidate();
        }
        #endregion

        #region init graph
        /// <summary>
        /// Rebuilds the view so that every relevant point fits the control. Trans is cleared and
        /// reset to scale 1 with zero offsets, and SetFirstStart is raised while points are fed
        /// through Trans.Vector. The Min/Max values Trans then reports give the scale and the
        /// centring offsets. lStartFitTime keeps the tick count at which this call began.
        /// </summary>
        public void Fit() {
            lStartFitTime = DateTime.Now.Ticks;
            Trans.Clear(true);
            Trans.SetEventStartStop(true);
            Trans.Scaling = 1.0;
            Trans.OX = 0.0;
            Trans.OY = 0.0;
            Trans.SetFirstStart = true;
            // With bFKR the points (0,0,0) and (10,10,10) are fed, so that cube is part of what
            // gets fitted.
            if (bFKR) {
                Trans.Vector = new GraphicTestVector(0, 0, 0);
                Trans.Vector = new GraphicTestVector(10, 10, 10);
            }
            // All eight corners of the limit box are fed rather than two opposite ones, because
            // the box is seen through the current projection.
            if (ShowLimits) {
                Trans.Vector = new GraphicTestVector(LimitXmax, LimitYmax, LimitZmax);
                Trans.Vector = new GraphicTestVector(LimitXmax, LimitYmin, LimitZmax);
                Trans.Vector = new GraphicTestVector(LimitXmin, LimitYmax, LimitZmax);
                Trans.Vector = new GraphicTestVector(LimitXmin, LimitYmin, LimitZmax);

                Trans.Vector = new GraphicTestVector(LimitXmax, LimitYmax, LimitZmin);
                Trans.Vector = new GraphicTestVector(LimitXmax, LimitYmin, LimitZmin);
                Trans.Vector = new GraphicTestVector(LimitXmin, LimitYmax, LimitZmin);
                Trans.Vector = new GraphicTestVector(LimitXmin, LimitYmin, LimitZmin);
            }
            // Stock corners use the dStockOff values last computed by CalcLimitStock(false); Fit
            // does not recompute them.
            if (StockShow) {
                Trans.Vector = new GraphicTestVector(StockXmax - dStockOffX, StockYmax - dStockOffY, StockZmax - dStockOffZ);
                Trans.Vector = new GraphicTestVector(StockXmax - dStockOffX, StockYmin - dStockOffY, StockZmax - dStockOffZ);
                Trans.Vector = new GraphicTestVector(StockXmin - dStockOffX, StockYmax - dStockOffY, StockZmax - dStockOffZ);
                Trans.Vector = new GraphicTestVector(StockXmin - dStockOffX, StockYmin - dStockOffY, StockZmax - dStockOffZ);

                Trans.Vector = new GraphicTestVector(StockXmax - dStockOffX, StockYmax - dStockOffY, StockZmin - dStockOffZ);
                Trans.Vector = new GraphicTestVector(StockXmax - dStockOffX, StockYmin - dStockOffY, StockZmin - dStockOffZ);
                Trans.Vector = new GraphicTestVector(StockXmin - dStockOffX, StockYmax - dStockOffY, StockZmin - dStockOffZ);
                Trans.Vector = new GraphicTestVector(StockXmin - dStockOffX, StockYmin - dStockOffY, StockZmin - dStockOffZ);
            }

            // For drawPlane strictly between 16 and BaseVectorLength, the per-channel minimum and
            // maximum kept by GraphReadFromRt are used instead of walking every vector. A minimum
            // still at MaxValue on all three axes, or a maximum still at MinValue on all three, is
            // not fed. If any single coordinate differs from that sentinel, the point is fed.
            if (drawPlane > 16 && drawPlane < BaseVectorLength) {
                GraphicTestVector vx = new GraphicTestVector();
                // The WithoutG0 getters are used when bSetG0 is set or FGrap.FitWithG0 is off. The
                // same condition turns on G0 filtering in the vector walk below.
                if (bSetG0 || !FGrap.FitWithG0) {
                    vx.X = GraphReadFromRt.getListMinXWithoutG0(chIndex);
                    vx.Y = GraphReadFromRt.getListMinYWithoutG0(chIndex);
                    vx.Z = GraphReadFromRt.getListMinZWithoutG0(chIndex);
                    if (vx.X != double.MaxValue || vx.Y != double.MaxValue || vx.Z != double.MaxValue)
                        Trans.Vector = vx;
                    vx.X = GraphReadFromRt.getListMaxXWithoutG0(chIndex);
                    vx.Y = GraphReadFromRt.getListMaxYWithoutG0(chIndex);
                    vx.Z = GraphReadFromRt.getListMaxZWithoutG0(chIndex);
                    if (vx.X != double.MinValue || vx.Y != double.MinValue || vx.Z != double.MinValue)
                        Trans.Vector = vx;
                }
                else {
                    vx.X = GraphReadFromRt.getListMinX(chIndex);
                    vx.Y = GraphReadFromRt.getListMinY(chIndex);
                    vx.Z = GraphReadFromRt.getListMinZ(chIndex);
                    if (vx.X != double.MaxValue || vx.Y != double.MaxValue || vx.Z != double.MaxValue)
                        Trans.Vector = vx;
                    vx.X = GraphReadFromRt.getListMaxX(chIndex);
                    vx.Y = GraphReadFromRt.getListMaxY(chIndex);
                    vx.Z = GraphReadFromRt.getListMaxZ(chIndex);
                    if (vx.X != double.MinValue || vx.Y != double.MinValue || vx.Z != double.MinValue)
                        Trans.Vector = vx;
                }
                // The other channels that are both checked and real are added the same way;
                // chIndex is skipped because it was handled just above.
                for (int i = 0; i < Config.NumberOfChannels; i++)
                    if (channelsChecked[i] && channelsReal[i]) {
                        if (i != chIndex) {
                            if (bSetG0 || !FGrap.FitWithG0) {
                                vx.X = GraphReadFromRt.getListMinXWithoutG0(i);
                                vx.Y = GraphReadFromRt.getListMinYWithoutG0(i);
                                vx.Z = GraphReadFromRt.getListMinZWithoutG0(i);
                                if (vx.X != double.MaxValue || vx.Y != double.MaxValue || vx.Z != double.MaxValue)
                                    Trans.Vector = vx;
                                vx.X = GraphReadFromRt.getListMaxXWithoutG0(i);
                                vx.Y = GraphReadFromRt.getListMaxYWithoutG0(i);
                                vx.Z = GraphReadFromRt.getListMaxZWithoutG0(i);
                                if (vx.X != double.MinValue || vx.Y != double.MinValue || vx.Z != double.MinValue)
                                    Trans.Vector = vx;
                            }
                            else {
                                vx.X = GraphReadFromRt.getListMinX(i);
                                vx.Y = GraphReadFromRt.getListMinY(i);
                                vx.Z = GraphReadFromRt.getListMinZ(i);
                                if (vx.X != double.MaxValue || vx.Y != double.MaxValue || vx.Z != double.MaxValue)
                                    Trans.Vector = vx;
                                vx.X = GraphReadFromRt.getListMaxX(i);
                                vx.Y = GraphReadFromRt.getListMaxY(i);
                                vx.Z = GraphReadFromRt.getListMaxZ(i);
                                if (vx.X != double.MinValue || vx.Y != double.MinValue || vx.Z != double.MinValue)
                                    Trans.Vector = vx;
                            }
                        }
                    }
            }
            else {
                // Otherwise the stored vectors of the active channel are walked, limited to the
                // newest MaxNumberData entries: with 12000 vectors and MaxNumberData 10000 the
                // walk starts at index 2000. Null graph data leaves jj at 0, so the loop does not
                // run. Any exception ends this pass silently and keeps the points fed so far.
                try {
                    bool wasG0 = false;
                    GraphReadFromRt.GraphData gdTemp = GraphReadFromRt.GetGraphData(chIndex);
                    uint firstjj = 0;
                    uint jj = 0;
                    if (gdTemp != null) jj = gdTemp.NumberOfAllVectors;
                    if (jj > GraphReadFromRt.MaxNumberData)
                        firstjj = (uint)(jj - GraphReadFromRt.MaxNumberData);
                    GraphicTestVector vecTemp;
                    GraphicTestVector vecPrev = new GraphicTestVector();
                    for (uint i = firstjj; i < jj; i++) {
                        // getListItem can return null; such entries are passed over.
                        CGraphVector? vec = gdTemp.getListItem(i, true);
                        if (vec != null) {
                            // Command codes, reference-mode entries and G codes 54 and 56 are not
                            // fed.
                            if (!vec.Value.Code.IsCommandCode) {
                                if (!vec.Value.Code.IsRefMode) {
                                    CGraphVector v = (CGraphVector)vec;
                                    if (v.Code.Gcode == 54 || v.Code.Gcode == 56)
                                        continue;
                                    vecTemp = new GraphicTestVector(v.X, v.Y, v.Z, Color.Empty);

                                    // When G0 moves are left out, a code that is a multiple of 5
                                    // (0 included) is held in vecPrev instead of being fed. It is
                                    // fed only when the next non-multiple point arrives, so of a
                                    // run of such moves just the last end point counts, and a run
                                    // at the very end of the list is dropped. For example, codes
                                    // 0, 0, 1 feed the second 0 point and the 1 point.
                                    if (bSetG0 || !FGrap.FitWithG0) {
                                        if (v.Code.Gcode % 5 != 0) {
                                            if (wasG0) {
                                                wasG0 = false;
                                                Trans.Vector = vecPrev;
                                            }
                                            Trans.Vector = vecTemp;
                                        }
                                        else {
                                            wasG0 = true;
                                            vecPrev = vecTemp;
                                        }
                                    }
                                    else
                                        Trans.Vector = vecTemp;
                                }
                            }
                        }
                    }
                    // The same walk runs for each other checked, real channel. wasG0, jj and
                    // firstjj are reset per channel, so a point held back in one channel is never
                    // fed while walking another.
                    for (int i = 0; i < Config.NumberOfChannels; i++)
                        if (channelsChecked[i] && channelsReal[i])
                            if (i != chIndex) {
                                wasG0 = false;
                                gdTemp = GraphReadFromRt.GetGraphData(i);
                                if (gdTemp != null) jj = gdTemp.NumberOfAllVectors;
                                else jj = 0;
                                firstjj = 0;
                                if (jj > GraphReadFromRt.MaxNumberData)
                                    firstjj = (uint)(jj - GraphReadFromRt.MaxNumberData);
                                for (uint j = firstjj; j < jj; j++) {
                                    CGraphVector? vec = gdTemp.getListItem(j, true);
                                    if (vec != null) {
                                        if (!vec.Value.Code.IsCommandCode) {
                                            if (!vec.Value.Code.IsRefMode) {
                                                CGraphVector v = (CGraphVector)vec;
                                                if (v.Code.Gcode == 54 || v.Code.Gcode == 56)
                                                    continue;
                                                vecTemp = new GraphicTestVector(v.X, v.Y, v.Z, Color.Empty);

                                                if (bSetG0 || !FGrap.FitWithG0) {
                                                    if (v.Code.Gcode % 5 != 0) {
                                                        if (wasG0) {
                                                            wasG0 = false;
                                                            Trans.Vector = vecPrev;
                                                        }
                                                        Trans.Vector = vecTemp;
                                                    }
                                                    else {
                                                        wasG0 = true;
                                                        vecPrev = vecTemp;
                                                    }
                                                }
                                                else
                                                    Trans.Vector = vecTemp;
                                            }
                                        }
                                    }
                                }
                            }
                }
                catch {
                }
            }

            // If the filtered fit left no X extent while the active channel has vectors, for
            // example when all its points were held back, the unfiltered minimum and maximum of
            // that channel are fed.
            if (bSetG0 || !FGrap.FitWithG0) {
                GraphReadFromRt.GraphData gd = new GraphReadFromRt.GraphData(chIndex);
                if (Trans.MinX - Trans.MaxX == 0 && gd.NumberOfAllVectors > 0) {
                    GraphicTestVector vx = new GraphicTestVector();
                    vx.X = GraphReadFromRt.getListMinX(chIndex);
                    vx.Y = GraphReadFromRt.getListMinY(chIndex);
                    vx.Z = GraphReadFromRt.getListMinZ(chIndex);
                    if (vx.X != double.MaxValue || vx.Y != double.MaxValue || vx.Z != double.MaxValue)
                        Trans.Vector = vx;
                    vx.X = GraphReadFromRt.getListMaxX(chIndex);
                    vx.Y = GraphReadFromRt.getListMaxY(chIndex);
                    vx.Z = GraphReadFromRt.getListMaxZ(chIndex);
                    if (vx.X != double.MinValue || vx.Y != double.MinValue || vx.Z != double.MinValue)
                        Trans.Vector = vx;
                }
            }
            // The actual-position cross is fed only in the opposite case, when G0 moves are
            // included in the fit.
            if (pointActCross != null)
                if (!bSetG0 || FGrap.FitWithG0)
                    Trans.Vector = pointActCross;
            // SetFirstStart is lowered once all points are in and before the extents are read.
            Trans.SetFirstStart = false;

            // dx and dy are minimum minus maximum, so they are zero or negative, and Ratio takes
            // the absolute value. If both are zero (one point or nothing fed), a 10-unit extent is
            // used instead. Width 800 and height 600 then give ratios 80 and 60, so Scaling
            // becomes 60/1.1, about 54.5.
            double dx = (Trans.MinX - Trans.MaxX);
            double dy = (Trans.MinY - Trans.MaxY);
            if (dx == 0 && dy == 0) {
                dx = 10;
                dy = 10;
            }
            double wx, wy;
            // Each ratio is pixels per unit on one axis. A zero extent on only one axis yields
            // double.MaxValue there, so the other axis decides. The smaller ratio fits both axes,
            // and dividing by 1.1 leaves a margin: width 800 over extent 200 gives 4, height 600
            // over 100 gives 6, so Scaling is 4/1.1, about 3.64.
            wx = Ratio(sizeSave.Width, dx);
            wy = Ratio(sizeSave.Height, dy);
            Trans.Scaling = Math.Min(wx, wy) / 1.1;

            // The offsets centre the scaled extent as (W - (MinX + MaxX) * S) / 2. With MinX 0,
            // MaxX 200 and S 3.64 that is (800 - 727) / 2, about 36, which leaves about the same
            // space on both sides. Mirroring and AxChange are applied as in Zoom so each offset
            // reaches the matching Trans component.
            double ax = (sizeSave.Width - Trans.MinX * Trans.Scaling - Trans.MaxX * Trans.Scaling) / 2.0;
            double ay = (sizeSave.Height - Trans.MinY * Trans.Scaling - Trans.MaxY * Trans.Scaling) / 2.0;
            if (Trans.MirrorX) ax = -1 * ax;
            if (Trans.MirrorY) ay = -1 * ay;
            if (Trans.AxChange) {
                double tmpx = ax;
                ax = ay;
                ay = tmpx;
            }
            Trans.OX += ax;
            Trans.OY += ay;
            Trans.SetEventStartStop(false);

            Invalidate();
        }

        /// <summary>
        /// Absolute pixels-per-unit ratio. A zero extent returns double.MaxValue, so Math.Min in
        /// Fit ignores that axis instead of dividing by zero.
        /// </summary>
        private double Ratio(int r1, double r2) {
            if (r2 == 0)
                return double.MaxValue;
            return (Math.Abs((double)r1 / r2));
        }
        #endregion

        #region rectangle
        /// <summary>
        /// Draws the zoom-window outline around ZW's centre with half sizes Xdis and Ydis, after
        /// restoring the previous outline. The four passes cover the row at ylast, the column at
        /// xfirst, the row at yfirst and the column at xlast. The column passes leave out the end
        /// rows, so each corner pixel is recorded once. Xcen 10, Xdis 2, Ycen 10 and Ydis 1 give x
        /// 8..12 on rows 9 and 11 plus column pixels at y 10 only: 12 pixels, the perimeter of a 5
        /// by 3 box.
        /// </summary>
        private void Rectangle() {
            ClearRectangle();
            int xfirst = ZW.Xcen + ZW.Xdis;
            int xlast = ZW.Xcen - ZW.Xdis;
            int yfirst = ZW.Ycen + ZW.Ydis;
            int ylast = ZW.Ycen - ZW.Ydis;
            for (int x = xlast; x <= xfirst; x++) {
                Point MC = new Point(x, ylast);
                SetNewRectangle(MC);
            }
            for (int y = ylast + 1; y <= yfirst - 1; y++) {
                Point MC = new Point(xfirst, y);
                SetNewRectangle(MC);
            }
            for (int x = xfirst; x >= xlast; x--) {
                Point MC = new Point(x, yfirst);
                SetNewRectangle(MC);
            }
            for (int y = yfirst - 1; y >= ylast + 1; y--) {
                Point MC = new Point(xlast, y);
                SetNewRectangle(MC);
            }
            Invalidate();
        }

        /// <summary>
        /// Puts back the colour saved for each outline pixel, then empties the list. It has to run
        /// before a new outline is captured; otherwise the new capture would record the old
        /// outline's orange pixels as their original colours.
        /// </summary>
        private void ClearRectangle() {
            for (int i = 0; i < RectangleCoordsList.Count; i++) {
                CPoints cPointTemp = RectangleCoordsList[i];
                this.SetPixel(cPointTemp.iPoint.intX, cPointTemp.iPoint.intY, cPointTemp.iColor);
            }
            RectangleCoordsList.Clear();
            Invalidate();
        }

        /// <summary>
        /// The pixel's current colour is read before it is painted orange. Reading it after
        /// SetPixel would store orange, and ClearRectangle could not restore the picture.
        /// </summary>
        private void SetNewRectangle(Point MC) {
            CPoints cPointTemp;
            cPointTemp = new CPoints();
            cPointTemp.iPoint.X = MC.X;
            cPointTemp.iPoint.Y = MC.Y;
            cPointTemp.iColor = GetPixel(MC.X, MC.Y);
            RectangleCoordsList.Add(cPointTemp);
            this.SetPixel(MC.X, MC.Y, Color.Orange);
            Invalidate();
        }
        #endregion
    }
}
