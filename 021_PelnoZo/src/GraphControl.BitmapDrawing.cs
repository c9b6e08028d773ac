/*
 * Draws the graph into an off-screen bitmap, theBitmap, that is guarded by graphLock. OnResize
 * replaces the bitmap and its Graphics at the new size, resets the drawing through SetBuffers and
 * shifts the view so the drawing keeps its place relative to the window centre. SetBuffers
 * repaints the axis marks and a frame. Lines go through BitmapLine, which clips them to the window
 * and either draws with GDI+ or sets pixels one by one; DrawBitmapLine clips the same way but
 * draws onto a Graphics the caller supplies. sizeSave, set on resize, is the window size that all
 * clipping and pixel checks use.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using TelmeDor;
using PelnoZo;
using AlnoTo;
using System.Numerics;


namespace PelnoZo
{
    public partial class GraphControl : TouchEventControl
    {
        protected override void OnResize(EventArgs e)
        {
            // Only a real size change rebuilds the bitmap, so repeated resize messages with the
            // same size cost nothing.
            if ((oldWidth != Width) || (oldHeight != Height))
            {
                oldWidth = Width;
                oldHeight = Height;
                // Bitmap and Graphics are replaced under graphLock so that no drawing thread uses
                // a disposed object. Math.Max keeps the bitmap at least 1x1, because a zero-size
                // Bitmap throws.
                lock (graphLock)
                {
                    if(theBitmap!=null)
                        theBitmap.Dispose();
                    theBitmap = new Bitmap(Math.Max(Width, 1), Math.Max(Height, 1));
                    if(theGraphics!=null) 
                        theGraphics.Dispose();
                    theGraphics = Graphics.FromImage(theBitmap);                   
                }

                // The growth since the last size; half of it goes to the shift, so the drawing
                // moves with the window's centre. Example: a width of 800 growing to 1000 gives wX
                // 200, and OX grows by 100.
                double wX = Width - sizeSave.Width;
                double wY = Height - sizeSave.Height;
                sizeSave = new Size(Width, Height);
                SetBuffers();
                Invalidate();
                if (AfterLoad)
                {
                    // ProjectPhaseII negates the shift on a mirrored axis and swaps OX and OY
                    // under AxChange, so the screen growth is negated and swapped the same way
                    // before it is added to the shift.
                    if (Trans.MirrorX)
                        wX = -1 * wX;
                    if (Trans.MirrorY)
                        wY = -1 * wY;

                    // With AxChange, the screen's X growth goes to OY and its Y growth to OX.
                    if (Trans.AxChange)
                    {
                        Trans.SetOX_OY(Trans.OX + (wY / 2), Trans.OY + (wX / 2));
                    }
                    else
                    {
                        Trans.SetOX_OY(Trans.OX + (wX / 2), Trans.OY + (wY / 2));
                    }
                }
            }
            base.OnResize(e);
        }

        public int SetStepMove
        {
            set { stepMove = value; }
        }
        /// <summary>
        /// Resets everything drawn so far: it zeroes the iPointerPlotted entries, repaints the axis
        /// marks, zeroes the line count, empties drawIdList and then draws the frame. OnResize
        /// calls it after the new bitmap exists, so it draws into that bitmap.
        /// </summary>
        public void SetBuffers()
        {
            for (int i = 0; i < iPointerPlotted.Length; i++)
                iPointerPlotted[i] = 0;
            PaintAllBaseVectors();
            drawPointLineNr = 0;
            if (drawIdList.Count > 0)
                drawIdList.Clear();
            // The rectangle starts at -1, -1 with the window's size, so its left and top edges
            // fall outside and only the right and bottom edges show, on the last column and row.
            DrawUserRectangle(new Rectangle(-1, -1, Width, Height));
        }

        private void PaintAllBaseVectors()
        {
            // paint coordinate
            if (AfterLoad)
            {
                DrawUserString(BackColor, Font);
                // Axis directions come from the current view angles; each vector is the screen
                // direction of one machine axis.
                GraphicProjectPhase.NVector n = GraphicProjectPhase.CalculateNormalVector(Color.Empty, Trans.Trans);
                // With bFKR one call is enough, because PaintBaseVector then draws all three axes
                // itself and ignores the vector it is given.
                if (bFKR)
                {
                    PaintBaseVector(redPen, n.n1);
                }
                    
                else
                {
                    PaintBaseVector(redPen, n.n1);
                    PaintBaseVector(greenPen, n.n2);
                    PaintBaseVector(bluePen, n.n3);
                }
                // Turning Axis
                if (AlnoTo.Parameters.Params.Channel[chIndex].Type == AlnoTo.Parameters.Params.FormTypeEnum.Lathe)
                {
                    // Projects two points far out on the Z axis, the lathe's turning axis, to find
                    // where its line lies on screen.
                    GraphicProjectPhase.cPoint p1 = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(new GraphicTestVector(0, 0, 10000, Color.Empty), Trans.Trans, n), Trans.Trans);
                    GraphicProjectPhase.cPoint p2 = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(new GraphicTestVector(0, 0, -10000, Color.Empty), Trans.Trans, n), Trans.Trans);
                    // If the axis is not vertical on screen, its end points move to the left and
                    // right window edges and keep their projected Y; otherwise they move to the
                    // top and bottom edges. The values are compared as doubles, before rounding.
                    if (p1.iPoint.X != p2.iPoint.X)
                    {
                        p1.iPoint.X = 0;
                        p2.iPoint.X = sizeSave.Width;
                    }
                    else
                        if (p1.iPoint.Y != p2.iPoint.Y)
                        {
                            p1.iPoint.Y = 0;
                            p2.iPoint.Y = sizeSave.Height;
                        }
                    // Dotted line, center axis
                    bluePen.DashPattern = new float[] { 10, 3, 2, 3 };
                    // The dash pattern is 10 on, 3 off, 2 on, 3 off, in multiples of the pen
                    // width. The pen is set back to solid after the line, so later lines drawn
                    // with bluePen are unbroken.
                    bluePen.DashStyle = DashStyle.Custom;
                    // Mirror true flips Y, because projected Y grows upwards while bitmap rows
                    // grow downwards.
                    BitmapLine(bluePen, p1.iPoint.intX, p1.iPoint.intY, p2.iPoint.intX, p2.iPoint.intY, true);
                    bluePen.DashStyle = DashStyle.Solid;

                }
            }

        }
        /// <summary>
        /// Draws one axis mark. With bFKR the coordinate axes are drawn at the projected origin and
        /// at each work offset; otherwise v is drawn as a fixed-size line from PBVOrigo.
        /// </summary>
        private void PaintBaseVector(Pen p,GraphicTestVector v)
        {
            try
            {
                if (bFKR)
                {
                    GraphicTestVector V = new GraphicTestVector(0, 0, 0, Color.Empty);
                    GraphicProjectPhase.NVector n = GraphicProjectPhase.CalculateNormalVector(Color.Empty, Trans.Trans);
                    GraphicProjectPhase.cPoint P = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(V, Trans.Trans, n), Trans.Trans);

                    double axisLength = 10;
                    // Dividing by Scaling keeps the axes 30 pixels long at any zoom, because
                    // ProjectPhaseII multiplies by Scaling again. Example: Scaling 2 gives 15
                    // units, which draw as 30 pixels.
                    axisLength = 30 /Trans.Scaling; 
                    GraphicProjectPhase.cPoint p2 = GraphicProjectPhase.ProjectPhaseII(
                                                    GraphicProjectPhase.ProjectPhaseI(
                                                        new GraphicTestVector(axisLength, 0, 0, Color.Empty), Trans.Trans, n), Trans.Trans);
                    BitmapLine(redPen, P.iPoint.intX, P.iPoint.intY, p2.iPoint.intX, p2.iPoint.intY, true);

                    p2 = GraphicProjectPhase.ProjectPhaseII(
                         GraphicProjectPhase.ProjectPhaseI(
                             new GraphicTestVector(0, axisLength, 0, Color.Empty), Trans.Trans, n), Trans.Trans);
                    BitmapLine(greenPen, P.iPoint.intX, P.iPoint.intY, p2.iPoint.intX, p2.iPoint.intY, true);

                    p2 = GraphicProjectPhase.ProjectPhaseII(
                         GraphicProjectPhase.ProjectPhaseI(
                             new GraphicTestVector(0, 0, axisLength, Color.Empty), Trans.Trans, n), Trans.Trans);
                    BitmapLine(bluePen, P.iPoint.intX, P.iPoint.intY, p2.iPoint.intX, p2.iPoint.intY, true);

                    GraphicTestVector[] wk = new GraphicTestVector[6];
                    double WX=0, WZ=0, WC=0;
                    // Walks up the parent chain to the nearest FGrap, which supplies the work
                    // offsets; if there is none, c ends as null and no offset is drawn.
                    Control c = Parent;
                    while (c != null)
                    {
                        if (c is FGrap)
                        {
                            break;
                        }
                        c = c.Parent;
                    }
                    for (int i = 0; i < 6; i++)
                    {
                        // Up to six work offsets are requested. WX, WZ and WC become the X, Y and
                        // Z of the mark, and an offset at the origin is skipped because the axes
                        // there are already drawn.
                        if (c != null && ((FGrap)c).GetWorkOffset(i, ref WX, ref WZ, ref WC))
                        {
                            wk[i] = new GraphicTestVector(WX, WZ, WC, Color.Empty);
                            if (wk[i].X != 0 || wk[i].Y != 0 || wk[i].Z != 0)
                            {
                                P = GraphicProjectPhase.ProjectPhaseII(GraphicProjectPhase.ProjectPhaseI(wk[i], Trans.Trans, n), Trans.Trans);
                                p2 = GraphicProjectPhase.ProjectPhaseII(
                                        GraphicProjectPhase.ProjectPhaseI(
                                            new GraphicTestVector(axisLength+wk[i].X, wk[i].Y, wk[i].Z, Color.Empty), Trans.Trans, n), Trans.Trans);
                                BitmapLine(redPen, P.iPoint.intX, P.iPoint.intY, p2.iPoint.intX, p2.iPoint.intY, true);

                                p2 = GraphicProjectPhase.ProjectPhaseII(
                                     GraphicProjectPhase.ProjectPhaseI(
                                         new GraphicTestVector(wk[i].X, axisLength + wk[i].Y, wk[i].Z, Color.Empty), Trans.Trans, n), Trans.Trans);
                                BitmapLine(greenPen, P.iPoint.intX, P.iPoint.intY, p2.iPoint.intX, p2.iPoint.intY, true);

                                p2 = GraphicProjectPhase.ProjectPhaseII(
                                     GraphicProjectPhase.ProjectPhaseI(
                                         new GraphicTestVector(wk[i].X, wk[i].Y, axisLength + wk[i].Z, Color.Empty), Trans.Trans, n), Trans.Trans);
                                BitmapLine(bluePen, P.iPoint.intX, P.iPoint.intY, p2.iPoint.intX, p2.iPoint.intY, true);
                            }
                        }
                    }
                    
                }
                else
                {

                    // normal 20 point = 1 unit, pay attention Z , X mirrored
                    int iPointX = Convert.ToInt32(20 * v.X);
                    int iPointY = Convert.ToInt32(20 * v.Y);
                    // These marks ignore the view's zoom and shift: 20 pixels per unit of v's
                    // first two components, swapped and mirrored the way ToScreenAxes does, so
                    // they show only the view's orientation. Example: v.X 0.5 gives 10 pixels.
                    if (Trans.AxChange)
                    {
                        iPointY = Convert.ToInt32(20 * v.X);
                        iPointX = Convert.ToInt32(20 * v.Y);
                    }
                    if (Trans.MirrorX)
                        iPointX = -1 * iPointX;
                    if (Trans.MirrorY)
                        iPointY = -1 * iPointY;
                    // Mirror true flips the Y offset as well, so a positive iPointY points upwards
                    // on screen.
                    BitmapLine(p, PBVOrigo.X, PBVOrigo.Y, PBVOrigo.X + iPointX, PBVOrigo.Y + iPointY, true);
                }
            }
            catch
            {
                // if graph is not exsisting !
            }
        }
        /// <summary>
        /// With bGraph, the long-lived theGraphics draws; otherwise a Graphics is made for this one
        /// rectangle and disposed at once. Both paths draw under graphLock.
        /// </summary>
        private void DrawUserRectangle(Rectangle rec)
        {
            lock (graphLock)
            {
                if (bGraph)
                {
                    theGraphics.DrawRectangle(Pens.Black, rec);
                 }
                else
                {
                    Graphics bitmapGraphics = Graphics.FromImage(theBitmap);
                    bitmapGraphics.DrawRectangle(Pens.Black, rec);
                    bitmapGraphics.Dispose();
                }
            }
        }

        /// <summary>
        /// Sets a 2x2 block, and both its top-left and bottom-right pixels must be inside, so a
        /// block on the last row or column is not drawn at all.
        /// </summary>
        public void Set4Pixel(int x, int y, Color color)
        {
            if (CheckInWindow(x, y) && CheckInWindow(x+1,y+1))
            {
                lock (graphLock)
                {
                    theBitmap.SetPixel(x, y, color);
                    theBitmap.SetPixel(x + 1, y, color);
                    theBitmap.SetPixel(x, y + 1, color);
                    theBitmap.SetPixel(x + 1, y + 1, color);
                }
            }
        }
        /// <summary>
        /// Points outside the window are ignored, and each pixel takes graphLock on its own.
        /// </summary>
        public void SetPixel(int x, int y, Color color)
        {
            if (CheckInWindow(x, y))
            {
                lock (graphLock)
                {
                    theBitmap.SetPixel(x, y, color);
                }
            }
        }

        /// <summary>
        /// Outside the window, Color.Empty is returned instead of a bitmap colour.
        /// </summary>
        public Color GetPixel(int x, int y)
        {
            Color tColor = Color.Empty;
            if (CheckInWindow(x, y))
            {
                lock (graphLock)
                {
                    tColor = theBitmap.GetPixel(x, y);
                }
            }
            return tColor;
        }
        /// <summary>
        /// Draws a line given in graph coordinates into the bitmap and returns true when it reaches
        /// drawing. End points outside the window are moved to where the line crosses the window
        /// edge; a line that misses the window draws nothing and returns false.
        /// </summary>
        public bool BitmapLine(Pen iPen, int SPX, int SPY, int EPX, int EPY, bool Mirror)
        {
            bool bPaint = false;
            if (Mirror)
            {
                // Flips Y so that row 0 is the bottom of the window. Example: a height of 400
                // turns y 0 into row 399 and y 399 into row 0.
                SPY = sizeSave.Height - SPY - 1;
                EPY = sizeSave.Height - EPY - 1;
            }
            // complete out of screen
            if (SPX < 0 || SPY < 0 || EPX < 0 || EPY < 0 ||
                SPX > sizeSave.Width || SPY > sizeSave.Height || EPX > sizeSave.Width || EPY > sizeSave.Height)
            {
                // Both ends beyond the same edge mean the line cannot cross the window.
                // Coordinates equal to the width or height still count as inside in these tests.
                if ((SPX < 0 && EPX < 0) || (SPY < 0 && EPY < 0))
                {
                    return bPaint;
                }
                if ((SPX > sizeSave.Width && EPX > sizeSave.Width) || (SPY > sizeSave.Height && EPY > sizeSave.Height))
                {
                    return bPaint;
                }

                // perpendicular line and touch screen
                double wi_1 = 0;
                double he_1 = 0;
                double wi_2 = 0;
                double he_2 = 0;

                double delta_X = EPX - SPX;
                double delta_Y = EPY - SPY;

                bool bRight = false;
                if (EPX > SPX)
                {
                    bRight = true;
                }
                bool bCrossDown = false;
                if (EPY > SPY)
                {
                    bCrossDown = true;
                }

                // An axis-parallel line is clamped. A horizontal line on or beyond the top or
                // bottom row is dropped; otherwise its ends are clamped to 0 and the width. A
                // vertical line is handled the same way with columns and the height. bRight and
                // bCrossDown tell which end is which.
                if (delta_Y == 0 || delta_X == 0)
                {
                    if (delta_Y == 0)
                    {
                        if (SPY <= 0 || SPY >= sizeSave.Height)
                        {
                            return bPaint;
                        }
                        if (bRight && SPX < 0)
                        {
                            SPX = 0;
                        }
                        if (bRight && EPX > sizeSave.Width)
                        {
                            EPX = sizeSave.Width;
                        }
                        if (!bRight && EPX < 0)
                        {
                            EPX = 0;
                        }
                        if (!bRight && SPX > sizeSave.Width)
                        {
                            SPX = sizeSave.Width;
                        }
                    }
                    else
                    {
                        if (SPX <= 0 || SPX >= sizeSave.Width)
                        {
                            return bPaint;
                        }
                        if (bCrossDown && SPY < 0)
                        {
                            SPY = 0;
                        }
                        if (bCrossDown && EPY > sizeSave.Height)
                        {
                            EPY = sizeSave.Height;
                        }
                        if (!bCrossDown && EPY < 0)
                        {
                            EPY = 0;
                        }
                        if (!bCrossDown && SPY > sizeSave.Height)
                        {
                            SPY = sizeSave.Height;
                        }
                    }
                }
                else
                {
                    // Crossings of the line with the window edges: wi_1 is the X where it meets
                    // row 0, he_1 the X at row Height, he_2 the Y at column 0 and wi_2 the Y at
                    // column Width.
                    wi_1 = (0 - SPY) * delta_X / delta_Y + SPX;
                    he_1 = (sizeSave.Height - 0 - SPY) * delta_X / delta_Y + SPX;
                    he_2 = (0 - SPX) * delta_Y / delta_X + SPY;
                    wi_2 = (sizeSave.Width - 0 - SPX) * delta_Y / delta_X + SPY;
                 
                    int newSPX = SPX;
                    int newSPY = SPY;
                    int newEPX = EPX;
                    int newEPY = EPY;
                    bool bPointModified = false;

                   // Each test moves one outside end to a crossing that falls on the window edge.
                   // Later tests overwrite earlier ones, so an end beyond two edges ends on the
                   // crossing of the row tests. Example: start (-10, 100) and end (90, 200) in a
                   // 400 by 400 window give he_2 110, so the start moves to (0, 110).
                   if (bRight && SPX< 0 && he_2 >= 0 && he_2 <= sizeSave.Height)
                    {
                        bPointModified = true;
                        newSPX = 0;
                        newSPY = System.Convert.ToInt32(he_2);
                    }
                    if (bRight && EPX > sizeSave.Width && wi_2 >= 0 && wi_2 <= sizeSave.Height)
                    {
                        bPointModified = true;
                        newEPX = sizeSave.Width;
                        newEPY = System.Convert.ToInt32(wi_2);
                    }

                    if (!bRight && EPX < 0 && he_2 >= 0 && he_2 <= sizeSave.Height)
                    {
                        bPointModified = true;
                        newEPX = 0;
                        newEPY = System.Convert.ToInt32(he_2);
                    }
                    if (!bRight && SPX > sizeSave.Width && wi_2 >= 0 && wi_2 <= sizeSave.Height)
                    {
                        bPointModified = true;
                        newSPX = sizeSave.Width;
                        newSPY = System.Convert.ToInt32(wi_2);
                    }
                    if (bCrossDown && SPY < 0 && wi_1 >= 0 && wi_1 <= sizeSave.Width)
                    {
                        bPointModified = true;
                        newSPY = 0;
                        newSPX = System.Convert.ToInt32(wi_1);
                    }
                    if (bCrossDown && EPY > sizeSave.Height && he_1 >= 0 && he_1 <= sizeSave.Width)
                    {
                        bPointModified = true;
                        newEPY = sizeSave.Height;
                        newEPX = System.Convert.ToInt32(he_1);
                    }

                    if (!bCrossDown && EPY < 0 && wi_1 >= 0 && wi_1 <= sizeSave.Width)
                    {
                        bPointModified = true;
                        newEPY = 0;
                        newEPX = System.Convert.ToInt32(wi_1);
                    }
                    if (!bCrossDown && SPY > sizeSave.Height && he_1 >= 0 && he_1 <= sizeSave.Width)
                    {
                        bPointModified = true;
                        newSPY = sizeSave.Height;
                        newSPX = System.Convert.ToInt32(he_1);
                    }
                    // No end could be moved onto an edge, so the line passes outside the window.
                    if (!bPointModified)
                        return bPaint;

                    SPX = newSPX;
                    EPX = newEPX;
                    SPY = newSPY;
                    EPY = newEPY;
                }
            }   // out of screen
            // drawPointLineNr counts every line that reaches drawing, whichever way it is then
            // drawn.
            drawPointLineNr++;
            bPaint = true;
            // With bline, GDI+ draws the line with the pen's width and dash style; a failure is
            // reported through the message event with the line's data instead of being thrown.
            if (bline)
            {
                lock (graphLock)
                {
                    try
                    {
                        if (bGraph)
                            theGraphics.DrawLine(iPen, SPX, SPY, EPX, EPY);
                        else
                        {
                            Graphics bitmapGraphics = Graphics.FromImage(theBitmap);
                            bitmapGraphics.DrawLine(iPen, SPX, SPY, EPX, EPY);
                            bitmapGraphics.Dispose();
                        }
                    }
                    catch(Exception e)
                    {
                        VELRETOREventClass.EventSetMsgFromCSharpFire(16, 9, 0x385,
                                "Graph Line err:" + Mirror.ToString() + " " + SPX + " " + SPY + " " + EPX + " " + EPY + " " + sizeSave.Width + "x" + sizeSave.Height +" "+e.Message);
                    }
                }
                    return bPaint;
            }
            // In the pixel path only the pen's colour is used: width 2 adds a second pixel beside
            // each one, and any other width draws one pixel wide.
            bool two = false;
            if (iPen.Width == 2)
            {
                two = true;
            }

            Color toColor = iPen.Color;
            int i = 0;
            int j = 0;
            // Steps one pixel along the longer axis so the line has no gaps, and finds the other
            // coordinate by integer division, which truncates towards zero. Example: (0, 0) to (4,
            // 2) sets (0,0), (1,0), (2,1), (3,1) and (4,2).
            if ((Math.Abs(EPX - SPX)) > (Math.Abs(EPY - SPY)))
            {
                if (EPX > SPX)
                {
                    i = SPX;
                    while (i <= EPX)
                    {
                        j = (i - SPX) * (EPY - SPY) / (EPX - SPX) + SPY;
                        BitmapSubLineX(toColor, i, j, two);
                        i++;
                    }
                }
                // Walking from EPX keeps i increasing, while j is still computed from the start
                // point, so both directions set the same pixels.
                if (EPX < SPX)
                {
                    i = EPX;
                    while (i <= SPX)
                    {
                        j = (i - SPX) * (EPY - SPY) / (EPX - SPX) + SPY;
                        BitmapSubLineX(toColor, i, j, two);
                        i++;
                    }
                }
            }
            else
            {
                // A zero-length line falls here and takes neither branch: no pixel is set, yet the
                // line was counted and the method returns true.
                if (EPY > SPY)
                {
                    j = SPY;
                    while (j <= EPY)
                    {
                        i = (j - SPY) * (EPX-SPX) / (EPY-SPY)+ SPX;
                        BitmapSubLineY(toColor, i, j, two);
                        j++;
                    }
                }
                if (EPY < SPY)
                {
                    j = EPY;
                    while (j <= SPY)
                    {
                        i = (j - SPY) * (EPX - SPX) / (EPY - SPY) + SPX;
                        BitmapSubLineY(toColor, i, j, two);
                        j++;
                    }
                }
            }
            return bPaint;
        }

        /// <summary>
        /// Clips like BitmapLine but draws onto gr, which the caller owns, with no lock and no line
        /// count. Y is used as given; Mirror only appears in the error message.
        /// </summary>
        private void DrawBitmapLine(Graphics gr, Pen iPen, int SPX, int SPY, int EPX, int EPY, bool Mirror)
        {

           // When Config.GetDebug is set and ToolLengthEnable is not, the line is drawn unclipped
           // and no error is caught.
           if(Config.GetDebug && !ToolLengthEnable)
            {
                gr.DrawLine(iPen, SPX, SPY, EPX, EPY);
                return;
            }
            // complete out of screen
            if (SPX < 0 || SPY < 0 || EPX < 0 || EPY < 0 ||
                SPX > sizeSave.Width || SPY > sizeSave.Height || EPX > sizeSave.Width || EPY > sizeSave.Height)
            {
                if ((SPX < 0 && EPX < 0) || (SPY < 0 && EPY < 0))
                {
                    return;
                }
                if ((SPX > sizeSave.Width && EPX > sizeSave.Width) || (SPY > sizeSave.Height && EPY > sizeSave.Height))
                {
                    return;
                }

                // perpendicular line and touch screen
                double wi_1 = 0;
                double he_1 = 0;
                double wi_2 = 0;
                double he_2 = 0;

                double delta_X = EPX - SPX;
                double delta_Y = EPY - SPY;

                bool bRight = false;
                if (EPX > SPX)
                {
                    bRight = true;
                }
                bool bCrossDown = false;
                if (EPY > SPY)
                {
                    bCrossDown = true;
                }

                if (delta_Y == 0 || delta_X == 0)
                {
                    if (delta_Y == 0)
                    {
                        if (SPY <= 0 || SPY >= sizeSave.Height)
                        {
                            return;
                        }
                        if (bRight && SPX < 0)
                        {
                            SPX = 0;
                        }
                        if (bRight && EPX > sizeSave.Width)
                        {
                            EPX = sizeSave.Width;
                        }
                        if (!bRight && EPX < 0)
                        {
                            EPX = 0;
                        }
                        if (!bRight && SPX > sizeSave.Width)
                        {
                            SPX = sizeSave.Width;
                        }
                    }
                    else
                    {
                        if (SPX <= 0 || SPX >= sizeSave.Width)
                        {
                            return;
                        }
                        if (bCrossDown && SPY < 0)
                        {
                            SPY = 0;
                        }
                        if (bCrossDown && EPY > sizeSave.Height)
                        {
                            EPY = sizeSave.Height;
                        }
                        if (!bCrossDown && EPY < 0)
                        {
                            EPY = 0;
                        }
                        if (!bCrossDown && SPY > sizeSave.Height)
                        {
                            SPY = sizeSave.Height;
                        }
                    }
                }
                else
                {
                    // wi_1, he_1, he_2 and wi_2 are the same edge crossings as in BitmapLine, and
                    // the eight tests below move outside ends in the same way.
                    wi_1 = (0 - SPY) * delta_X / delta_Y + SPX;
                    he_1 = (sizeSave.Height - 0 - SPY) * delta_X / delta_Y + SPX;
                    he_2 = (0 - SPX) * delta_Y / delta_X + SPY;
                    wi_2 = (sizeSave.Width - 0 - SPX) * delta_Y / delta_X + SPY;

                    int newSPX = SPX;
                    int newSPY = SPY;
                    int newEPX = EPX;
                    int newEPY = EPY;
                    bool bPointModified = false;
                    if (bRight && SPX< 0 && he_2 >= 0 && he_2 <= sizeSave.Height)
                    {
                        bPointModified = true;
                        newSPX = 0;
                        newSPY = System.Convert.ToInt32(he_2);
                    }
                    if (bRight && EPX > sizeSave.Width && wi_2 >= 0 && wi_2 <= sizeSave.Height)
                    {
                        bPointModified = true;
                        newEPX = sizeSave.Width;
                        newEPY = System.Convert.ToInt32(wi_2);
                    }

                    if (!bRight && EPX < 0 && he_2 >= 0 && he_2 <= sizeSave.Height)
                    {
                        bPointModified = true;
                        newEPX = 0;
                        newEPY = System.Convert.ToInt32(he_2);
                    }
                    if (!bRight && SPX > sizeSave.Width && wi_2 >= 0 && wi_2 <= sizeSave.Height)
                    {
                        bPointModified = true;
                        newSPX = sizeSave.Width;
                        newSPY = System.Convert.ToInt32(wi_2);
                    }
                    if (bCrossDown && SPY < 0 && wi_1 >= 0 && wi_1 <= sizeSave.Width)
                    {
                        bPointModified = true;
                        newSPY = 0;
                        newSPX = System.Convert.ToInt32(wi_1);
                    }
                    if (bCrossDown && EPY > sizeSave.Height && he_1 >= 0 && he_1 <= sizeSave.Width)
                    {
                        bPointModified = true;
                        newEPY = sizeSave.Height;
                        newEPX = System.Convert.ToInt32(he_1);
                    }

                    if (!bCrossDown && EPY < 0 && wi_1 >= 0 && wi_1 <= sizeSave.Width)
                    {
                        bPointModified = true;
                        newEPY = 0;
                        newEPX = System.Convert.ToInt32(wi_1);
                    }
                    if (!bCrossDown && SPY > sizeSave.Height && he_1 >= 0 && he_1 <= sizeSave.Width)
                    {
                        bPointModified = true;
                        newSPY = sizeSave.Height;
                        newSPX = System.Convert.ToInt32(he_1);
                    }
                    if (!bPointModified)
                        return;

                    SPX = newSPX;
                    EPX = newEPX;
                    SPY = newSPY;
                    EPY = newEPY;
                }
            }   // out of screen

            // A GDI+ failure is reported through the message event instead of being thrown.
            try
            {
                gr.DrawLine(iPen, SPX, SPY, EPX, EPY);

            }
            catch (Exception e)
            {
                VELRETOREventClass.EventSetMsgFromCSharpFire(16, 9, 0x385,
                        "DrawGraph Line err:" + Mirror.ToString() + " " + SPX + " " + SPY + " " + EPX + " " + EPY + " " + sizeSave.Width + "x" + sizeSave.Height + " " + e.Message);
            }
        }
        /// <summary>
        /// The second pixel goes one row below, for lines that step along X.
        /// </summary>
        private void BitmapSubLineX(Color iColor, int i, int j, bool two)
        {
            SetPixel(i, j, iColor);
            if (two)
            {
                SetPixel(i, j + 1, iColor);
            }
        }
        /// <summary>
        /// The second pixel goes one column to the right, for lines that step along Y.
        /// </summary>
        private void BitmapSubLineY(Color iColor, int i, int j, bool two)
        {
            SetPixel(i, j, iColor);
            if (two)
            {
                SetPixel(i + 1, j, iColor);
            }
        }
        /// <summary>
        /// Checks against sizeSave, the size of the current bitmap as set in OnResize; a coordinate
        /// equal to the width or height counts as outside.
        /// </summary>
        private bool CheckInWindow(int PointX, int PointY)
        {
            return ((PointY >= 0) && (PointY < sizeSave.Height) && (PointX >= 0) && (PointX < sizeSave.Width));
        }
    }
        
}
