/*
 * Turns mouse, pen and touch input on the graph view into four actions: zooming to a dragged box,
 * panning and rotating while dragging, measuring between two points, and picking the graph item
 * under a click. Four square corner regions, each iBmpsize pixels wide, act as buttons for zoom
 * mode, clear, measure and view change. Mouse events that come from touch are ignored by the mouse
 * handlers, and the pointer handlers cover touch and pen instead. Both input paths write the same
 * fields (mode, measure state, drag extent, point list, snap values) and change the view only
 * through Trans, Zoom, Fit and ChangeView. A press arms a gesture, moves extend it or update the
 * measurement, and the release applies the zoom, advances the measure state or starts a thread
 * that picks an item.
 */
namespace PelnoZo
{
    using TelmeDor;
    using System;
    using System.Threading;
    using System.Windows.Forms;

    public partial class GraphControl : TouchEventControl
    {
        /// <summary>
        /// Inverted and passed to SetTransClear when the clear corner is clicked with the mouse;
        /// the pointer path passes true instead.
        /// </summary>
        private bool bshift;
        /// <summary>
        /// Last primary pointer location in screen coordinates; OnPointerMove compares against it
        /// to skip moves that did not change position.
        /// </summary>
        private System.Drawing.Point savePoint;
        /// <summary>
        /// Last press or move position in client coordinates, written by both the mouse and pointer
        /// handlers.
        /// </summary>
        private System.Drawing.Point savePointLocal;
        /// <summary>
        /// When true, neither mouse-down nor pointer-down starts a sketch drag, so no zoom box is
        /// collected.
        /// </summary>
        public bool StockChange;
        /// <summary>
        /// True once both measure points are fixed; moves stop updating the measurement until the
        /// next release clears it.
        /// </summary>
        private bool bMeasSec;
        /// <summary>
        /// Model-space coordinates of the first measure point, built by projecting the screen
        /// position onto the three drawn axes.
        /// </summary>
        private double measX;
        private double measY;
        private double measZ;
        /// <summary>
        /// Second measure point minus the first, per axis; zero while the first point is still
        /// being placed.
        /// </summary>
        private double measXd;
        private double measYd;
        private double measZd;
        /// <summary>
        /// Scratch value shared by every projection step; it holds pixels per axis unit first and
        /// then the projected coordinate.
        /// </summary>
        private double dTemp;
        /// <summary>
        /// Screen positions of the first and second measure points, kept as event args so the
        /// pointer path can store synthetic ones too.
        /// </summary>
        private MouseEventArgs mouseMeas;
        private MouseEventArgs mouseMeasEnd;
        /// <summary>
        /// Cleared whenever the measurement resets; nothing in these handlers sets them.
        /// </summary>
        private bool checkP1;
        private bool checkP2;
        /// <summary>
        /// Screen position of the axis origin; every projection measures the pointer offset from
        /// here.
        /// </summary>
        private int drawX0x;
        private int drawX0y;
        /// <summary>
        /// Screen positions of the points iFixPt units along the X, Y and Z axes, so (end - origin)
        /// / iFixPt gives pixels per unit in each screen direction.
        /// </summary>
        private int drawX10x;
        private int drawX10y;
        private int drawY10x;
        private int drawY10y;
        private int drawZ10x;
        private int drawZ10y;
        /// <summary>
        /// Client size used for the corner hit tests and the zoom box scaling.
        /// </summary>
        private System.Drawing.Size sizeSave;

        /// <summary>
        /// True while a mouse button is held outside the measure and clear corners; while it is
        /// true, mouse moves do no corner hover tests.
        /// </summary>
        private bool bDown;
        /// <summary>
        /// Pointer-path counterpart of bDown, set on primary pointer down and cleared on up.
        /// </summary>
        private bool bDownTouch;
        /// <summary>
        /// Interaction mode, kept in 0..2: 0 lets a drag zoom to its box, 1 pans or rotates while
        /// dragging, 2 picks an item on release. It wraps around when the zoom corner is clicked.
        /// </summary>
        private sbyte bZoomMoveSelect;
        /// <summary>
        /// When set, mode 1 drags draw lines with CrossPen instead of moving the view, and no zoom
        /// box is applied.
        /// </summary>
        private bool bSketch;
        /// <summary>
        /// Remembers that entering measure mode forced the mode to 2, so leaving measure mode can
        /// put it back to 0.
        /// </summary>
        private bool bChangeSelectAuto;
        /// <summary>
        /// Measure mode flag, toggled by the measure corner.
        /// </summary>
        private bool bSetMeasure;
        /// <summary>
        /// Hit-test results for the four corners: zoom top-left, clear bottom-right, measure
        /// top-right and the view change bottom-left.
        /// </summary>
        private bool bMouseZoom;
        private bool bMouseMeas;
        private bool bMouseClear;
        private bool bMouseIso;
        private bool Sketch;
        /// <summary>
        /// Tick count taken when a drag of more than two points ends.
        /// </summary>
        public long lStartFitTime;
        /// <summary>
        /// Set on a pick release from the right mouse button, the pen's second button or snap-free
        /// mode.
        /// </summary>
        private bool bstEnd;
        /// <summary>
        /// Toggled by the clear corner while measuring, and used as the bstEnd default.
        /// </summary>
        private bool bSnapFree;
        /// <summary>
        /// Client position of the last pick release.
        /// </summary>
        private int stX;
        private int stY;
        /// <summary>
        /// Pick position projected onto the X, Y and Z axes the same way as the measure points;
        /// reset to zero when the release lands on a corner.
        /// </summary>
        private float dsX;
        private float dsY;
        private float dsZ;
        /// <summary>
        /// True while the next release will fix the first measure point; false while it will fix
        /// the second.
        /// </summary>
        private bool bMeasFirst;
        /// <summary>
        /// Number of axis units between each axis origin and its drawn end point; it divides every
        /// axis pixel span.
        /// </summary>
        private int iFixPt;
        /// <summary>
        /// False only for a right-button mouse press, so a middle press counts as left; it sets the
        /// direction in which the zoom corner cycles the mode.
        /// </summary>
        private bool bLeftMouse;
        private System.Drawing.Pen CrossPen;
        private GraphTrans Trans;
        /// <summary>
        /// Points collected while sketching, each with the pixel color found under it before it was
        /// painted black.
        /// </summary>
        private System.Collections.Generic.List<GraphicProjectPhase.cPoint> MouseCoordsList;
        /// <summary>
        /// Drag bounding box in client pixels: [0] largest X, [1] smallest X, [2] largest Y, [3]
        /// smallest Y. All four start at the press point.
        /// </summary>
        private int[] MinMax;
        /// <summary>
        /// Side length in pixels of each square corner region.
        /// </summary>
        private int iBmpsize;
        /// <summary>
        /// Pick area handed to the pick thread: 4 / Trans.Scaling, or a fixed large value when the
        /// scaling is 1e-6 or below. For example, a scaling of 0.5 gives 8.
        /// </summary>
        private float areaSize;
        /// <summary>
        /// A drag must span more than this many pixels in X or in Y before its box is applied.
        /// </summary>
        public static int minPixel;

        /// <summary>
        /// Empty on purpose, so the base class does not fill the background before each paint.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// Runs the corner actions before base.OnClick raises the Click event to subscribers.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            this.ClickMouseOnControl();
            base.OnClick(e);
        }

        /// <summary>
        /// Performs the corner button actions for a real mouse click, using the corner flags that
        /// the last hover set in OnMouseMove. It sets nothing up for touch, which OnPointerDown
        /// handles when the pointer is pressed. The measure toggle runs first, so the later
        /// !bSetMeasure test sees the new state.
        /// </summary>
        private void ClickMouseOnControl()
        {
            // Clears the held flag so the next OnMouseMove goes back to hover testing.
            this.bDown = false;
            if (!base.MouseEventFromTouch)
            {
                if (this.bMouseMeas)
                {
                    // Each toggle starts a fresh two-point measurement with the first point
                    // pending.
                    this.bSetMeasure = !this.bSetMeasure;
                    this.measXd = 0.0;
                    this.measYd = 0.0;
                    this.measZd = 0.0;
                    this.bMeasFirst = true;
                    this.bMeasSec = false;
                    this.checkP1 = false;
                    this.checkP2 = false;
                    if (this.bSetMeasure)
                    {
                        this.bChangeSelectAuto = false;
                        // Measuring needs pick mode 2. The mode is forced only when it differs,
                        // and the switch is recorded so it can be undone later.
                        if (this.bZoomMoveSelect != 2)
                        {
                            this.bZoomMoveSelect = 2;
                            this.bChangeSelectAuto = true;
                            GraphReadFromRt.breakSearchGraph = false;
                        }
                    }
                    else
                    {
                        // Returns to mode 0 only if entering measure mode forced mode 2 and the
                        // user has not changed it since. A mode 2 that the user chose stays in
                        // place.
                        if (this.bChangeSelectAuto && (this.bZoomMoveSelect == 2))
                        {
                            this.bZoomMoveSelect = 0;
                        }
                        this.bChangeSelectAuto = false;
                    }
                    base.Invalidate();
                }
                // While measuring, the clear corner flips snap-free mode instead of clearing the
                // view.
                if (this.bMouseClear && this.bSetMeasure)
                {
                    this.bSnapFree = !this.bSnapFree;
                    base.Invalidate();
                }
                if (!this.bSetMeasure)
                {
                    if (this.bMouseClear)
                    {
                        // The shift flag inverted is passed to SetTransClear, and subscribers are
                        // then notified with null args.
                        this.SetTransClear(!this.bshift);
                        if (this.EventClickClear != null)
                        {
                            this.EventClickClear(this, null);
                        }
                    }
                    if (this.bMouseZoom)
                    {
                        if (this.bLeftMouse)
                        {
                            // Cycles the mode. Left and middle clicks step 0→1→2→0 and right
                            // clicks step 0→2→1→0; the two checks below wrap values that leave
                            // 0..2.
                            this.bZoomMoveSelect = (sbyte)(this.bZoomMoveSelect + 1);
                        }
                        else
                        {
                            this.bZoomMoveSelect = (sbyte)(this.bZoomMoveSelect - 1);
                        }
                        if (this.bZoomMoveSelect > 2)
                        {
                            this.bZoomMoveSelect = 0;
                        }
                        if (this.bZoomMoveSelect < 0)
                        {
                            this.bZoomMoveSelect = 2;
                        }
                        // breakSearchGraph is cleared only in pick mode 2 and set in modes 0 and
                        // 1.
                        GraphReadFromRt.breakSearchGraph = (this.bZoomMoveSelect != 2);
                        base.Invalidate();
                    }
                }
                if (this.bMouseIso)
                {
                    this.ChangeView();
                }
            }
        }

        /// <summary>
        /// Clears any partial drag. Outside the zoom, clear and view corners a double click fits
        /// the view, and the corner handling then runs again so the second press also counts as a
        /// corner click.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            this.bDown = false;
            this.MouseCoordsList.Clear();
            if (!this.bMouseZoom && !this.bMouseClear && !this.bMouseIso)
            {
                this.Fit();
            }
            base.OnDoubleClick(e);
            this.ClickMouseOnControl();
        }

        /// <summary>
        /// Completes a mouse gesture. It advances the measure state, applies a zoom box or
        /// middle-button pan from the collected drag, and in mode 2 computes the snap values and
        /// starts the pick thread. The measure and drag parts run only for real mouse events, while
        /// the pick part runs after base.OnMouseUp has raised MouseUp.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (Config.Debug.DebugTouch)
            {
                Config.Debug.Write("graphcontrol OnMouseUp " + base.MouseEventFromTouch.ToString() + " " + e.Button.ToString() + " ct:" + this.MouseCoordsList.Count.ToString() + " x:" + e.X + " y:" + e.Y + " " + base.Parent.Parent.Left.ToString() + "x" + base.Parent.Parent.Top.ToString() + " " + (base.Parent.Parent.Left + e.X).ToString() + "x" + (base.Parent.Parent.Top + e.Y).ToString() + " zoom:" + this.bZoomMoveSelect);
            }
            this.bDown = false;
            this.Sketch = false;
            if (!base.MouseEventFromTouch)
            {
                // A measure release counts only away from the measure, clear and view corners. The
                // states cycle: the first release fixes point one, the second fixes point two and
                // sets bMeasSec, and the third clears the deltas for a new measurement.
                if (this.bSetMeasure && !this.bMouseMeas && !this.bMouseClear && !this.bMouseIso)
                {
                    if (!this.bMeasSec)
                    {
                        if (this.bMeasFirst)
                        {
                            this.mouseMeas = e;
                        }
                        else
                        {
                            this.mouseMeasEnd = e;
                        }
                        // After the second release bMeasFirst is true again, and bMeasSec marks
                        // that both points are now fixed.
                        this.bMeasFirst = !this.bMeasFirst;
                        if (this.bMeasFirst)
                        {
                            this.bMeasSec = true;
                        }
                    }
                    else if (this.bMeasFirst && this.bMeasSec)
                    {
                        this.bMeasSec = false;
                        this.measXd = 0.0;
                        this.measYd = 0.0;
                        this.measZd = 0.0;
                        this.checkP1 = false;
                        this.checkP2 = false;
                    }
                }
                // Three or more sampled moves are needed before the drag is treated as a gesture.
                // Shorter drags are dropped when the list is cleared below.
                if ((this.MouseCoordsList.Count > 2) && !base.MouseEventFromTouch)
                {
                    this.lStartFitTime = DateTime.Now.Ticks;
                    int right = this.MinMax[0];
                    int left = this.MinMax[1];
                    int bottom = this.MinMax[2];
                    int top = this.MinMax[3];
                    if ((Math.Abs(right - left) > minPixel) || (Math.Abs(bottom - top) > minPixel))
                    {
                        // Zoom and pan apply outside mode 1, which moves the view during the drag,
                        // and outside sketch mode.
                        if (((this.bZoomMoveSelect != 1) && !this.bSketch) && ((right >= left) && (bottom >= top)))
                        {
                            if (e.Button == MouseButtons.Middle)
                            {
                                // A middle-button drag pans by the whole first-to-last offset. Y
                                // is taken last minus first, so screen-down moves the origin the
                                // other way from X. Mirroring flips each sign, and AxChange swaps
                                // which origin component takes which delta.
                                int index = this.MouseCoordsList.Count - 1;
                                double deltaX = this.MouseCoordsList[0].iPoint.X - this.MouseCoordsList[index].iPoint.X;
                                double deltaY = this.MouseCoordsList[index].iPoint.Y - this.MouseCoordsList[0].iPoint.Y;
                                if (this.Trans.MirrorX)
                                {
                                    deltaX *= -1.0;
                                }
                                if (this.Trans.MirrorY)
                                {
                                    deltaY *= -1.0;
                                }
                                if (!this.Trans.AxChange)
                                {
                                    this.Trans.SetOX_OY((this.Trans.OX) - deltaX, (this.Trans.OY) - deltaY);
                                }
                                else
                                {
                                    this.Trans.SetOX_OY((this.Trans.OX) - deltaY, (this.Trans.OY) - deltaX);
                                }
                            }
                            else
                            {
                                // Scale that makes the box fill the view. For example, a 400×300
                                // view with a box 100 wide and 50 tall gives 4 and 6, and the
                                // smaller value 4 keeps the whole box visible. A zero-width side
                                // falls back to the full size.
                                double scaleX = this.sizeSave.Width;
                                if (right > left)
                                {
                                    scaleX = ((double)this.sizeSave.Width) / ((double)(right - left));
                                }
                                double scaleY = this.sizeSave.Height;
                                if (bottom > top)
                                {
                                    scaleY = ((double)this.sizeSave.Height) / ((double)(bottom - top));
                                }
                                double scaling = Math.Min(scaleX, scaleY);
                                // Flips the Y bounds so they count from the bottom row, in the
                                // same direction as the view origin.
                                bottom = (this.sizeSave.Height - 1) - bottom;
                                top = (this.sizeSave.Height - 1) - top;
                                // Shifts the origin so the box centre moves to the view centre.
                                // For example, width 400 with left 50 and right 150 gives (400 -
                                // 150 - 50) / 2 = 100. The division is integer, so odd sums round
                                // toward zero, and mirrored axes reverse the sign.
                                double offsetX = (this.sizeSave.Width - right - left) / 2;
                                double offsetY = (this.sizeSave.Height - bottom - top) / 2;
                                if (this.Trans.MirrorX)
                                {
                                    offsetX = ((right + left) - this.sizeSave.Width) / 2;
                                }
                                if (this.Trans.MirrorY)
                                {
                                    offsetY = ((bottom + top) - this.sizeSave.Height) / 2;
                                }
                                // SetEventStartStop(true) comes first, then the origin shift, then
                                // Zoom.
                                this.Trans.SetEventStartStop(true);
                                if (!this.Trans.AxChange)
                                {
                                    this.Trans.SetOX_OY((this.Trans.OX) + offsetX, (this.Trans.OY) + offsetY);
                                }
                                else
                                {
                                    this.Trans.SetOX_OY((this.Trans.OX) + offsetY, (this.Trans.OY) + offsetX);
                                }
                                this.Zoom(scaling, 50, 50);
                            }
                        }
                    }
                }
                // The point list is emptied after every mouse release, whether or not a zoom was
                // applied.
                this.MouseCoordsList.Clear();
            }
            base.OnMouseUp(e);
            // Pick handling runs in mode 2. A release on any corner only zeroes the snap values
            // and returns before the pick thread starts.
            if (!base.MouseEventFromTouch && (this.bZoomMoveSelect == 2))
            {
                if ((this.bMouseZoom || this.bMouseClear) || (this.bMouseIso || this.bMouseMeas))
                {
                    this.dsX = 0f;
                    this.dsY = 0f;
                    this.dsZ = 0f;
                    return;
                }
                this.stX = e.X;
                this.stY = e.Y;
                // The right button, or snap-free mode when another button was used, sets bstEnd.
                this.bstEnd = e.Button == MouseButtons.Right;
                if (!this.bstEnd)
                {
                    this.bstEnd = this.bSnapFree;
                }
                // Projects the release point onto each axis. Pixels per unit is (axis end -
                // origin) / iFixPt, and each screen component divides the offset by it. For
                // example, origin x 100, X end x 200 and iFixPt 10 give 10 pixels per unit, so e.X
                // = 150 gives 5. A zero span leaves the component at 0.
                this.dTemp = ((double)(this.drawX10x - this.drawX0x)) / ((double)this.iFixPt);
                if (this.dTemp != 0.0)
                {
                    this.dTemp = (e.X - this.drawX0x) / this.dTemp;
                }
                this.dsX = (float)this.dTemp;
                this.dTemp = ((double)(this.drawX10y - this.drawX0y)) / ((double)this.iFixPt);
                if (this.dTemp != 0.0)
                {
                    this.dTemp = (e.Y - this.drawX0y) / this.dTemp;
                }
                // X and Y screen components are added, so a point on an axis that slants on screen
                // gets a share from each direction.
                this.dsX += (float)this.dTemp;
                this.dTemp = ((double)(this.drawY10x - this.drawX0x)) / ((double)this.iFixPt);
                if (this.dTemp != 0.0)
                {
                    this.dTemp = (e.X - this.drawX0x) / this.dTemp;
                }
                this.dsY = (float)this.dTemp;
                this.dTemp = ((double)(this.drawY10y - this.drawX0y)) / ((double)this.iFixPt);
                if (this.dTemp != 0.0)
                {
                    this.dTemp = (e.Y - this.drawX0y) / this.dTemp;
                }
                this.dsY += (float)this.dTemp;
                this.dTemp = ((double)(this.drawZ10x - this.drawX0x)) / ((double)this.iFixPt);
                if (this.dTemp != 0.0)
                {
                    this.dTemp = (e.X - this.drawX0x) / this.dTemp;
                }
                this.dsZ = (float)this.dTemp;
                this.dTemp = ((double)(this.drawZ10y - this.drawX0y)) / ((double)this.iFixPt);
                if (this.dTemp != 0.0)
                {
                    this.dTemp = (e.Y - this.drawX0y) / this.dTemp;
                }
                this.dsZ += (float)this.dTemp;
                // Pick radius in model units, shrinking as the view zooms in.
                this.areaSize = 35000000f;
                if (this.Trans.Scaling > 1E-06)
                {
                    this.areaSize = (float)(4.0 / this.Trans.Scaling);
                }
                // Starts the pick on a separate highest-priority thread; every field it may need
                // is written above before Start is called.
                new Thread(new ThreadStart(this.StartClickFirstGraphItem)) { Priority = ThreadPriority.Highest, Name = "threadClickFirstGraphItemMouse" }.Start();
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
        }

        /// <summary>
        /// Begins a mouse gesture for real mouse events only. In measure mode the press places the
        /// current measure point at once. Otherwise it sets the cursor and, away from the zoom,
        /// clear and view corners, starts a sketch drag whose box is seeded at the press point.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (Config.Debug.DebugTouch)
            {
                Config.Debug.Write("graphcontrol OnMouseDown " + base.MouseEventFromTouch.ToString() + " " + e.X.ToString() + " " + e.Y.ToString() + " " + e.Button.ToString() + " " + e.Clicks.ToString() + " " + e.Delta.ToString());
            }
            if (!base.MouseEventFromTouch)
            {
                // Holding a button on the measure or clear corner does not count as down, so hover
                // tests keep running.
                this.bDown = !this.bMouseMeas && !this.bMouseClear;
                this.bLeftMouse = e.Button != MouseButtons.Right;
                this.savePointLocal = e.Location;
                if (this.bSetMeasure)
                {
                    // The same projection as in OnMouseMove, applied at the press so a point shows
                    // even without movement. After the first point the deltas are zeroed, and
                    // while the second point is pending they become second minus first.
                    if (!this.bMeasSec)
                    {
                        if (this.bMeasFirst)
                        {
                            this.mouseMeas = e;
                        }
                        else
                        {
                            this.mouseMeasEnd = e;
                        }

                        this.dTemp = ((double)(this.drawX10x - this.drawX0x)) / ((double)this.iFixPt);
                        if (this.dTemp != 0.0)
                        {
                            this.dTemp = (e.X - this.drawX0x) / this.dTemp;
                        }
                        if (this.bMeasFirst)
                        {
                            this.measX = this.dTemp;
                        }
                        else
                        {
                            this.measXd = this.dTemp;
                        }

                        this.dTemp = ((double)(this.drawX10y - this.drawX0y)) / ((double)this.iFixPt);
                        if (this.dTemp != 0.0)
                        {
                            this.dTemp = (e.Y - this.drawX0y) / this.dTemp;
                        }
                        if (this.bMeasFirst)
                        {
                            this.measX += this.dTemp;
                        }
                        else
                        {
                            this.measXd += this.dTemp;
                        }

                        this.dTemp = ((double)(this.drawY10x - this.drawX0x)) / ((double)this.iFixPt);
                        if (this.dTemp != 0.0)
                        {
                            this.dTemp = (e.X - this.drawX0x) / this.dTemp;
                        }
                        if (this.bMeasFirst)
                        {
                            this.measY = this.dTemp;
                        }
                        else
                        {
                            this.measYd = this.dTemp;
                        }
                        this.dTemp = ((double)(this.drawY10y - this.drawX0y)) / ((double)this.iFixPt);
                        if (this.dTemp != 0.0)
                        {
                            this.dTemp = (e.Y - this.drawX0y) / this.dTemp;
                        }
                        if (this.bMeasFirst)
                        {
                            this.measY += this.dTemp;
                        }
                        else
                        {
                            this.measYd += this.dTemp;
                        }
                        this.dTemp = ((double)(this.drawZ10x - this.drawX0x)) / ((double)this.iFixPt);
                        if (this.dTemp != 0.0)
                        {
                            this.dTemp = (e.X - this.drawX0x) / this.dTemp;
                        }
                        if (this.bMeasFirst)
                        {
                            this.measZ = this.dTemp;
                        }
                        else
                        {
                            this.measZd = this.dTemp;
                        }
                        this.dTemp = ((double)(this.drawZ10y - this.drawX0y)) / ((double)this.iFixPt);
                        if (this.dTemp != 0.0)
                        {
                            this.dTemp = (e.Y - this.drawX0y) / this.dTemp;
                        }
                        if (this.bMeasFirst)
                        {
                            this.measZ += this.dTemp;
                        }
                        else
                        {
                            this.measZd += this.dTemp;
                        }
                        if (this.bMeasFirst)
                        {
                            this.measXd = 0.0;
                            this.measYd = 0.0;
                            this.measZd = 0.0;
                        }
                        else
                        {
                            // Turns the absolute second-point coordinates into an offset from the
                            // first point.
                            this.measXd -= this.measX;
                            this.measYd -= this.measY;
                            this.measZd -= this.measZ;
                        }
                        base.Invalidate();
                    }
                }
                else if (!this.StockChange)
                {
                    // Unlike the hover test in OnMouseMove, this check leaves out the measure
                    // corner, so a press there can still start a sketch.
                    bool onCornerButton = (this.bMouseZoom || this.bMouseClear) || this.bMouseIso;
                    if (onCornerButton)
                    {
                        TelmeDor.WinCEAPI.APISetCursor(TelmeDor.WinCEAPI.APILoadCursor(0, 32649));
                    }
                    else
                    {
                        TelmeDor.WinCEAPI.APISetCursor(TelmeDor.WinCEAPI.APILoadCursor(0, 32512));
                    }
                    if (!onCornerButton)
                    {
                        this.Sketch = true;
                        // Seeds all four bounds at the press point, so each later move can only
                        // widen the box.
                        this.MinMax[0] = e.X;
                        this.MinMax[1] = e.X;
                        this.MinMax[2] = e.Y;
                        this.MinMax[3] = e.Y;
                    }
                }
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Handles mouse movement for real mouse events only. With no button held it updates the
        /// corner flags and cursor. With a button held it stores the position. It then updates the
        /// live measurement and, while sketching, records the point, grows the box and pans,
        /// rotates or draws in mode 1.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (base.MouseEventFromTouch)
            {
                return;
            }
            if (!this.bDown)
            {
                // Each corner is a square iBmpsize pixels wide; the edge pixel itself is outside
                // the square because the tests are strict.
                if ((e.Y < this.iBmpsize) && (e.X < this.iBmpsize))
                {
                    this.bMouseZoom = true;
                }
                else
                {
                    this.bMouseZoom = false;
                }
                if ((e.Y > (this.sizeSave.Height - this.iBmpsize)) && (e.X > (this.sizeSave.Width - this.iBmpsize)))
                {
                    this.bMouseClear = true;
                }
                else
                {
                    this.bMouseClear = false;
                }
                if ((e.Y < this.iBmpsize) && (e.X > (this.sizeSave.Width - this.iBmpsize)))
                {
                    this.bMouseMeas = true;
                }
                else
                {
                    this.bMouseMeas = false;
                }
                if ((e.Y > (this.sizeSave.Height - this.iBmpsize)) && (e.X < this.iBmpsize))
                {
                    this.bMouseIso = true;
                }
                else
                {
                    this.bMouseIso = false;
                }
                if (((this.bMouseZoom || this.bMouseClear) || this.bMouseIso) || this.bMouseMeas)
                {
                    TelmeDor.WinCEAPI.APISetCursor(TelmeDor.WinCEAPI.APILoadCursor(0, 32649));
                }
                else
                {
                    TelmeDor.WinCEAPI.APISetCursor(TelmeDor.WinCEAPI.APILoadCursor(0, 32512));
                }
            }
            else
            {
                this.savePointLocal = e.Location;
            }
            // Until both points are fixed, every move redraws the pending point. The first point
            // is written to measX/Y/Z and the second to the deltas relative to it.
            if (this.bSetMeasure && !this.bMeasSec)
            {
                if (this.bMeasFirst)
                {
                    this.mouseMeas = e;
                }
                else
                {
                    this.mouseMeasEnd = e;
                }
                this.dTemp = ((double)(this.drawX10x - this.drawX0x)) / ((double)this.iFixPt);
                if (this.dTemp != 0.0)
                {
                    this.dTemp = (e.X - this.drawX0x) / this.dTemp;
                }
                if (!this.bMeasFirst)
                {
                    this.measXd = this.dTemp;
                }
                else
                {
                    this.measX = this.dTemp;
                }
                this.dTemp = ((double)(this.drawX10y - this.drawX0y)) / ((double)this.iFixPt);
                if (this.dTemp != 0.0)
                {
                    this.dTemp = (e.Y - this.drawX0y) / this.dTemp;
                }
                if (!this.bMeasFirst)
                {
                    this.measXd += this.dTemp;
                }
                else
                {
                    this.measX += this.dTemp;
                }
                this.dTemp = ((double)(this.drawY10x - this.drawX0x)) / ((double)this.iFixPt);
                if (this.dTemp != 0.0)
                {
                    this.dTemp = (e.X - this.drawX0x) / this.dTemp;
                }
                if (!this.bMeasFirst)
                {
                    this.measYd = this.dTemp;
                }
                else
                {
                    this.measY = this.dTemp;
                }
                this.dTemp = ((double)(this.drawY10y - this.drawX0y)) / ((double)this.iFixPt);
                if (this.dTemp != 0.0)
                {
                    this.dTemp = (e.Y - this.drawX0y) / this.dTemp;
                }
                if (!this.bMeasFirst)
                {
                    this.measYd += this.dTemp;
                }
                else
                {
                    this.measY += this.dTemp;
                }
                this.dTemp = ((double)(this.drawZ10x - this.drawX0x)) / ((double)this.iFixPt);
                if (this.dTemp != 0.0)
                {
                    this.dTemp = (e.X - this.drawX0x) / this.dTemp;
                }
                if (!this.bMeasFirst)
                {
                    this.measZd = this.dTemp;
                }
                else
                {
                    this.measZ = this.dTemp;
                }
                this.dTemp = ((double)(this.drawZ10y - this.drawX0y)) / ((double)this.iFixPt);
                if (this.dTemp != 0.0)
                {
                    this.dTemp = (e.Y - this.drawX0y) / this.dTemp;
                }
                if (!this.bMeasFirst)
                {
                    this.measZd += this.dTemp;
                }
                else
                {
                    this.measZ += this.dTemp;
                }
                // Only the second point is stored as a difference; the first stays absolute.
                if (!this.bMeasFirst)
                {
                    this.measXd -= this.measX;
                    this.measYd -= this.measY;
                    this.measZd -= this.measZ;
                }
                base.Invalidate();
            }
            if (this.Sketch)
            {
                // The original pixel color is kept before the point is painted black. In modes 1
                // and 2 during sketching the stored color is black.
                GraphicProjectPhase.cPoint p = default(GraphicProjectPhase.cPoint);
                p.iPoint.X = e.X;
                p.iPoint.Y = e.Y;
                p.iColor = this.GetPixel(p.iPoint.intX, p.iPoint.intY);
                if ((this.bZoomMoveSelect != 0) && this.bSketch)
                {
                    p.iColor = System.Drawing.Color.Black;
                }
                this.MouseCoordsList.Add(p);
                this.SetPixel(p.iPoint.intX, p.iPoint.intY, System.Drawing.Color.Black);
                // Grows the bounding box; the MinMax order is max X, min X, max Y, min Y.
                if (e.X > this.MinMax[0])
                {
                    this.MinMax[0] = e.X;
                }
                if (e.X < this.MinMax[1])
                {
                    this.MinMax[1] = e.X;
                }
                if (e.Y > this.MinMax[2])
                {
                    this.MinMax[2] = e.Y;
                }
                if (e.Y < this.MinMax[3])
                {
                    this.MinMax[3] = e.Y;
                }
                base.Invalidate();
                int index = this.MouseCoordsList.Count - 1;
                // Mode 1 moves the view step by step using the last two samples. The left button
                // pans with the same sign and axis rules as the middle-button pan on release, and
                // the right button turns Fi by the X step and Theta by the Y step.
                if (((index > 0) && (this.bZoomMoveSelect == 1)) && !this.bSketch)
                {
                    if (e.Button == MouseButtons.Left)
                    {
                        double deltaX = this.MouseCoordsList[index - 1].iPoint.X - this.MouseCoordsList[index].iPoint.X;
                        double deltaY = this.MouseCoordsList[index].iPoint.Y - this.MouseCoordsList[index - 1].iPoint.Y;
                        if (this.Trans.MirrorX)
                        {
                            deltaX *= -1.0;
                        }
                        if (this.Trans.MirrorY)
                        {
                            deltaY *= -1.0;
                        }
                        if (!this.Trans.AxChange)
                        {
                            this.Trans.SetOX_OY((this.Trans.OX) - deltaX, (this.Trans.OY) - deltaY);
                        }
                        else
                        {
                            this.Trans.SetOX_OY((this.Trans.OX) - deltaY, (this.Trans.OY) - deltaX);
                        }
                    }
                    if (e.Button == MouseButtons.Right)
                    {
                        this.Trans.Fi -= this.MouseCoordsList[index - 1].iPoint.X - this.MouseCoordsList[index].iPoint.X;
                        this.Trans.Theta += this.MouseCoordsList[index].iPoint.Y - this.MouseCoordsList[index - 1].iPoint.Y;
                    }
                }
                // In mode 1 with sketching on, the step is drawn into the bitmap as a line segment
                // in CrossPen.
                if (((index > 0) && (this.bZoomMoveSelect == 1)) && this.bSketch)
                {
                    System.Drawing.Pen crossPen = this.CrossPen;
                    int x = this.MouseCoordsList[index - 1].iPoint.intX;
                    int y = this.MouseCoordsList[index - 1].iPoint.intY;
                    int toX = this.MouseCoordsList[index].iPoint.intX;
                    int toY = this.MouseCoordsList[index].iPoint.intY;
                    this.BitmapLine(crossPen, x, y, toX, toY, false);
                }
            }
            base.OnMouseMove(e);
        }

        protected override void OnTouchDown(TouchEventArgs e)
        {
            base.OnTouchDown(e);
        }

        protected override void OnTouchUp(TouchEventArgs e)
        {
            base.OnTouchUp(e);
        }

        protected override void OnTouchMove(TouchEventArgs e)
        {
            base.OnTouchMove(e);
        }

        /// <summary>
        /// Handles the press of a touch or pen pointer. Touch has no hover, so the corner hit tests
        /// run here in client coordinates, and corner actions run at once on press rather than on
        /// click. Only the primary pointer is handled.
        /// </summary>
        protected override void OnPointerDown(PointerEventArgs eventData)
        {
            if (eventData.IsPointerPrimary)
            {
                this.savePoint = eventData.Location;
                System.Drawing.Point point = base.PointToClient(eventData.Location);
                this.savePointLocal = point;
                bool onCornerButton;
                if ((point.Y < this.iBmpsize) && (point.X < this.iBmpsize))
                {
                    this.bMouseZoom = true;
                }
                else
                {
                    this.bMouseZoom = false;
                }
                if ((point.Y > (this.sizeSave.Height - this.iBmpsize)) && (point.X > (this.sizeSave.Width - this.iBmpsize)))
                {
                    this.bMouseClear = true;
                }
                else
                {
                    this.bMouseClear = false;
                }
                if ((point.Y < this.iBmpsize) && (point.X > (this.sizeSave.Width - this.iBmpsize)))
                {
                    this.bMouseMeas = true;
                }
                else
                {
                    this.bMouseMeas = false;
                }
                if ((point.Y > (this.sizeSave.Height - this.iBmpsize)) && (point.X < this.iBmpsize))
                {
                    this.bMouseIso = true;
                }
                else
                {
                    this.bMouseIso = false;
                }
                // Here the measure corner counts as a corner button, unlike in OnMouseDown.
                onCornerButton = (this.bMouseZoom || this.bMouseClear) || (this.bMouseIso || this.bMouseMeas);
                this.bDownTouch = !this.bMouseMeas && !this.bMouseClear;
                if (this.bMouseMeas)
                {
                    this.bSetMeasure = !this.bSetMeasure;
                    this.measXd = 0.0;
                    this.measYd = 0.0;
                    this.measZd = 0.0;
                    this.bMeasFirst = true;
                    this.bMeasSec = false;
                    this.checkP1 = false;
                    this.checkP2 = false;
                    if (this.bSetMeasure)
                    {
                        this.bChangeSelectAuto = false;
                        if (this.bZoomMoveSelect != 2)
                        {
                            this.bZoomMoveSelect = 2;
                            this.bChangeSelectAuto = true;
                            GraphReadFromRt.breakSearchGraph = false;
                        }
                    }
                    else
                    {
                        if (this.bChangeSelectAuto && (this.bZoomMoveSelect == 2))
                        {
                            this.bZoomMoveSelect = 0;
                        }
                        this.bChangeSelectAuto = false;
                    }
                    base.Invalidate();
                }
                if (this.bMouseClear && this.bSetMeasure)
                {
                    this.bSnapFree = !this.bSnapFree;
                    base.Invalidate();
                }
                if (!this.bSetMeasure)
                {
                    if (this.bMouseClear)
                    {
                        // Always passes true, while the mouse path passes the inverted shift flag.
                        this.SetTransClear(true);
                        if (this.EventClickClear != null)
                        {
                            this.EventClickClear(this, null);
                        }
                    }
                    if (this.bMouseZoom)
                    {
                        // bLeftMouse is not set in the pointer handlers, so the cycle direction
                        // follows the last mouse press.
                        if (this.bLeftMouse)
                        {
                            this.bZoomMoveSelect = (sbyte)(this.bZoomMoveSelect + 1);
                        }
                        else
                        {
                            this.bZoomMoveSelect = (sbyte)(this.bZoomMoveSelect - 1);
                        }
                        if (this.bZoomMoveSelect > 2)
                        {
                            this.bZoomMoveSelect = 0;
                        }
                        if (this.bZoomMoveSelect < 0)
                        {
                            this.bZoomMoveSelect = 2;
                        }
                        GraphReadFromRt.breakSearchGraph = (this.bZoomMoveSelect != 2);
                        base.Invalidate();
                    }
                    // A pointer drag collects a zoom box only in mode 0, so touch in modes 1 and 2
                    // neither pans nor draws.
                    if ((!this.StockChange && !onCornerButton) && (this.bZoomMoveSelect == 0))
                    {
                        this.Sketch = true;
                        this.MinMax[0] = point.X;
                        this.MinMax[1] = point.X;
                        this.MinMax[2] = point.Y;
                        this.MinMax[3] = point.Y;
                    }
                }
                if (this.bMouseIso)
                {
                    this.ChangeView();
                }
            }
            base.OnPointerDown(eventData);
        }

        /// <summary>
        /// Completes a pointer gesture in the same order as OnMouseUp. Measure points are stored as
        /// synthetic MouseEventArgs with no button. Zoom applies only in mode 0, with no pan
        /// variant. The pick runs in mode 2 for a primary pointer or a second-button release.
        /// </summary>
        protected override void OnPointerUp(PointerEventArgs eventData)
        {
            // Converted before the primary check because the pick part below also serves
            // second-button releases.
            System.Drawing.Point point = base.PointToClient(eventData.Location);
            if (eventData.IsPointerPrimary)
            {
                this.bDownTouch = false;
                this.savePoint = eventData.Location;
                if ((this.bSetMeasure && !this.bMouseMeas) && !this.bMouseClear && !this.bMouseIso)
                {
                    if (!this.bMeasSec)
                    {
                        // A synthetic event args object lets pointer releases share the mouseMeas
                        // fields with the mouse path.
                        MouseEventArgs args = new MouseEventArgs(MouseButtons.None, 0, point.X, point.Y, 0);
                        if (this.bMeasFirst)
                        {
                            this.mouseMeas = args;
                        }
                        else
                        {
                            this.mouseMeasEnd = args;
                        }
                        this.bMeasFirst = !this.bMeasFirst;
                        if (this.bMeasFirst)
                        {
                            this.bMeasSec = true;
                        }
                        // Unlike the mouse path, a pointer release repaints immediately after
                        // fixing a measure point.
                        base.Invalidate();
                    }
                    else if (this.bMeasFirst && this.bMeasSec)
                    {
                        this.bMeasSec = false;
                        this.measXd = 0.0;
                        this.measYd = 0.0;
                        this.measZd = 0.0;
                        this.checkP1 = false;
                        this.checkP2 = false;
                    }
                }
                this.Sketch = false;
                // The zoom box math matches OnMouseUp: the smaller of the two fill ratios, a Y
                // flip to bottom-up, and an integer-halved centring offset with mirror and axis
                // swap handling.
                if (this.MouseCoordsList.Count > 2)
                {
                    this.lStartFitTime = DateTime.Now.Ticks;
                    int right = this.MinMax[0];
                    int left = this.MinMax[1];
                    int bottom = this.MinMax[2];
                    int top = this.MinMax[3];
                    if ((Math.Abs(right - left) > minPixel) || (Math.Abs(bottom - top) > minPixel))
                    {
                        if (((this.bZoomMoveSelect == 0) && !this.bSketch) && ((right >= left) && (bottom >= top)))
                        {
                            double scaleX = this.sizeSave.Width;
                            if (right > left)
                            {
                                scaleX = ((double)this.sizeSave.Width) / ((double)(right - left));
                            }
                            double scaleY = this.sizeSave.Height;
                            if (bottom > top)
                            {
                                scaleY = ((double)this.sizeSave.Height) / ((double)(bottom - top));
                            }
                            double scaling = Math.Min(scaleX, scaleY);
                            bottom = (this.sizeSave.Height - 1) - bottom;
                            top = (this.sizeSave.Height - 1) - top;
                            double offsetX = (this.sizeSave.Width - right - left) / 2;
                            double offsetY = (this.sizeSave.Height - bottom - top) / 2;
                            if (this.Trans.MirrorX)
                            {
                                offsetX = ((right + left) - this.sizeSave.Width) / 2;
                            }
                            if (this.Trans.MirrorY)
                            {
                                offsetY = ((bottom + top) - this.sizeSave.Height) / 2;
                            }
                            this.Trans.SetEventStartStop(true);
                            if (!this.Trans.AxChange)
                            {
                                this.Trans.SetOX_OY((this.Trans.OX) + offsetX, (this.Trans.OY) + offsetY);
                            }
                            else
                            {
                                this.Trans.SetOX_OY((this.Trans.OX) + offsetY, (this.Trans.OY) + offsetX);
                            }
                            this.Zoom(scaling, 50, 50);
                        }
                    }
                }
                this.MouseCoordsList.Clear();
            }
            base.OnPointerUp(eventData);
            if ((eventData.IsPointerPrimary || eventData.IsPointerSecondButton) && (this.bZoomMoveSelect == 2))
            {
                if (Config.Debug.DebugTouch)
                {
                    Config.Debug.Write("graphcontrol OnPointerUp " + eventData.IsPointerPrimary.ToString() + " " + eventData.IsPointerSecondButton.ToString() + " " + eventData.Id);
                }
                if ((this.bMouseZoom || this.bMouseClear) || (this.bMouseIso || this.bMouseMeas))
                {
                    this.dsX = 0f;
                    this.dsY = 0f;
                    this.dsZ = 0f;
                    return;
                }
                this.stX = point.X;
                this.stY = point.Y;
                // A pen's second button ends the pick like the right mouse button. Touch and other
                // input types rely only on snap-free mode.
                if (eventData.InputType == WinCEAPI.POINTER_INPUT_TYPE.PT_PEN)
                {
                    this.bstEnd = eventData.IsPointerSecondButton;
                    if (!this.bstEnd)
                    {
                        this.bstEnd = this.bSnapFree;
                    }
                }
                else
                {
                    this.bstEnd = this.bSnapFree;
                }
                // The same axis projection as the mouse pick, using the client-converted pointer
                // position.
                this.dTemp = ((double)(this.drawX10x - this.drawX0x)) / ((double)this.iFixPt);
                if (this.dTemp != 0.0)
                {
                    this.dTemp = (point.X - this.drawX0x) / this.dTemp;
                }
                this.dsX = (float)this.dTemp;
                this.dTemp = ((double)(this.drawX10y - this.drawX0y)) / ((double)this.iFixPt);
                if (this.dTemp != 0.0)
                {
                    this.dTemp = (point.Y - this.drawX0y) / this.dTemp;
                }
                this.dsX += (float)this.dTemp;
                this.dTemp = ((double)(this.drawY10x - this.drawX0x)) / ((double)this.iFixPt);
                if (this.dTemp != 0.0)
                {
                    this.dTemp = (point.X - this.drawX0x) / this.dTemp;
                }
                this.dsY = (float)this.dTemp;
                this.dTemp = ((double)(this.drawY10y - this.drawX0y)) / ((double)this.iFixPt);
                if (this.dTemp != 0.0)
                {
                    this.dTemp = (point.Y - this.drawX0y) / this.dTemp;
                }
                this.dsY += (float)this.dTemp;
                this.dTemp = ((double)(this.drawZ10x - this.drawX0x)) / ((double)this.iFixPt);
                if (this.dTemp != 0.0)
                {
                    this.dTemp = (point.X - this.drawX0x) / this.dTemp;
                }
                this.dsZ = (float)this.dTemp;
                this.dTemp = ((double)(this.drawZ10y - this.drawX0y)) / ((double)this.iFixPt);
                if (this.dTemp != 0.0)
                {
                    this.dTemp = (point.Y - this.drawX0y) / this.dTemp;
                }
                this.dsZ += (float)this.dTemp;
                this.areaSize = 35000000f;
                if (this.Trans.Scaling > 1E-06)
                {
                    this.areaSize = (float)(4.0 / this.Trans.Scaling);
                }
                // The thread name differs from the mouse path; otherwise it starts the same way,
                // after all pick fields are written.
                new Thread(new ThreadStart(this.StartClickFirstGraphItem)) { Priority = ThreadPriority.Highest, Name = "threadClickFirstGraphItemPointer" }.Start();
            }
        }

        /// <summary>
        /// Tracks movement of the primary pointer. Moves to the same screen location are ignored.
        /// In measure mode it updates the pending measure point; otherwise, while sketching, it
        /// records the point and grows the box. No panning or rotating happens here.
        /// </summary>
        protected override void OnPointerMove(PointerEventArgs eventData)
        {
            if (eventData.IsPointerPrimary)
            {
                if (!eventData.Location.Equals(this.savePoint))
                {
                    this.savePoint = eventData.Location;
                    System.Drawing.Point point = base.PointToClient(eventData.Location);
                    this.savePointLocal = point;
                    if (this.bSetMeasure)
                    {
                        if (!this.bMeasSec)
                        {
                            if (this.bMeasFirst)
                            {
                                this.mouseMeas = new MouseEventArgs(MouseButtons.None, 0, point.X, point.Y, 0);
                            }
                            else
                            {
                                this.mouseMeasEnd = new MouseEventArgs(MouseButtons.None, 0, point.X, point.Y, 0);
                            }
                            // Measure projection identical to OnMouseMove, working on client
                            // coordinates from PointToClient.
                            this.dTemp = ((double)(this.drawX10x - this.drawX0x)) / ((double)this.iFixPt);
                            if (this.dTemp != 0.0)
                            {
                                this.dTemp = (point.X - this.drawX0x) / this.dTemp;
                            }
                            if (!this.bMeasFirst)
                            {
                                this.measXd = this.dTemp;
                            }
                            else
                            {
                                this.measX = this.dTemp;
                            }
                            this.dTemp = ((double)(this.drawX10y - this.drawX0y)) / ((double)this.iFixPt);
                            if (this.dTemp != 0.0)
                            {
                                this.dTemp = (point.Y - this.drawX0y) / this.dTemp;
                            }
                            if (!this.bMeasFirst)
                            {
                                this.measXd += this.dTemp;
                            }
                            else
                            {
                                this.measX += this.dTemp;
                            }
                            this.dTemp = ((double)(this.drawY10x - this.drawX0x)) / ((double)this.iFixPt);
                            if (this.dTemp != 0.0)
                            {
                                this.dTemp = (point.X - this.drawX0x) / this.dTemp;
                            }
                            if (!this.bMeasFirst)
                            {
                                this.measYd = this.dTemp;
                            }
                            else
                            {
                                this.measY = this.dTemp;
                            }
                            this.dTemp = ((double)(this.drawY10y - this.drawX0y)) / ((double)this.iFixPt);
                            if (this.dTemp != 0.0)
                            {
                                this.dTemp = (point.Y - this.drawX0y) / this.dTemp;
                            }
                            if (!this.bMeasFirst)
                            {
                                this.measYd += this.dTemp;
                            }
                            else
                            {
                                this.measY += this.dTemp;
                            }
                            this.dTemp = ((double)(this.drawZ10x - this.drawX0x)) / ((double)this.iFixPt);
                            if (this.dTemp != 0.0)
                            {
                                this.dTemp = (point.X - this.drawX0x) / this.dTemp;
                            }
                            if (!this.bMeasFirst)
                            {
                                this.measZd = this.dTemp;
                            }
                            else
                            {
                                this.measZ = this.dTemp;
                            }
                            this.dTemp = ((double)(this.drawZ10y - this.drawX0y)) / ((double)this.iFixPt);
                            if (this.dTemp != 0.0)
                            {
                                this.dTemp = (point.Y - this.drawX0y) / this.dTemp;
                            }
                            if (!this.bMeasFirst)
                            {
                                this.measZd += this.dTemp;
                            }
                            else
                            {
                                this.measZ += this.dTemp;
                            }
                            if (!this.bMeasFirst)
                            {
                                this.measXd -= this.measX;
                                this.measYd -= this.measY;
                                this.measZd -= this.measZ;
                            }
                            base.Invalidate();
                        }
                    }
                    else if (this.Sketch)
                    {
                        GraphicProjectPhase.cPoint p2 = default(GraphicProjectPhase.cPoint);
                        p2.iPoint.X = point.X;
                        p2.iPoint.Y = point.Y;
                        p2.iColor = this.GetPixel(p2.iPoint.intX, p2.iPoint.intY);
                        // Same recording rule as the mouse path: the original color is kept unless
                        // sketching in modes 1 and 2, where black is stored.
                        if ((this.bZoomMoveSelect != 0) && this.bSketch)
                        {
                            p2.iColor = System.Drawing.Color.Black;
                        }
                        this.MouseCoordsList.Add(p2);
                        this.SetPixel(p2.iPoint.intX, p2.iPoint.intY, System.Drawing.Color.Black);
                        if (point.X > this.MinMax[0])
                        {
                            this.MinMax[0] = point.X;
                        }
                        if (point.X < this.MinMax[1])
                        {
                            this.MinMax[1] = point.X;
                        }
                        if (point.Y > this.MinMax[2])
                        {
                            this.MinMax[2] = point.Y;
                        }
                        if (point.Y < this.MinMax[3])
                        {
                            this.MinMax[3] = point.Y;
                        }
                        base.Invalidate();
                    }
                }
            }
            base.OnPointerMove(eventData);
        }
    }
}
