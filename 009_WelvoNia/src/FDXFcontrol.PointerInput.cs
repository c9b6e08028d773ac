/*
 * Turns mouse, pen, touch and keyboard input on the DXF view into view changes, selections and a
 * live position readout. Pointer and mouse presses share one path: a press either hits the button
 * areas and stops, cancels the current mode, picks a work point, or starts a drag track.
 * MousePosMove and MousePosUp carry the gesture on, and SelectRectangleEnd closes a rectangle and
 * hands it to StartClickFirstThread on a new thread. Screen points become page coordinates by
 * flipping Y against the control height and status bar, then removing the centring shift, zoom
 * offset and scale of fDxfTextGraph. The handlers share fields such as ptStart, ptAct, mousePoint,
 * MinMax, bDown and typeMod, and the stX/stY/stendX/stendY/dsX/dsY values are written before the
 * worker thread starts.
 */
using static TelmeDor.DxfConverter;
using System;
using System.Collections.Concurrent;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using TelmeDor;
using CalraDor;

namespace WelvoNia
{
    /// <summary>
    /// Summary description for DXFcontrol
    /// </summary>
    public partial class FDXFcontrol : TelmeDor.TouchEventControl
    {
        // Selects the rectangle end point. It started with the first point.
        private void SelectRectangleEnd(Point e)
        {
            // e is the release point and ptStart was set by the press handler. ptAct is reset to
            // ptStart at the end, so the rubber-band rectangle shrinks back once the selection has
            // been handed off.
            ptAct = e;
            // Without a loaded drawing or with an empty object list nothing is selected, but ptAct
            // is still reset below.
            if (fDxfTextGraph != null && fDxfTextGraph.GraphObjectList.Count > 0)
            {
                // Screen Y grows downwards and page Y upwards, so Y is flipped against the control
                // height minus the status bar. Example: Height 600, iHeightStBar 20 and ptStart.Y
                // 100 give yCoord 480.
                int yCoord = Height - ptStart.Y - iHeightStBar;
                double page_coord_x = 0;
                double page_coord_y = 0;
                double ratioShift_x = 0;
                double ratioShift_y = 0;
                // With a zero ratio the division is skipped and the page coordinates stay at 0.
                if (fDxfTextGraph.GetRatio != 0)
                {
                    // ratioShift is the margin that centres the scaled drawing extent in the back
                    // buffer. Example: buffer width 800, extent 100 units and ratio 6 give a 600
                    // px drawing and a shift of (800 - 600) / 2 = 100.
                    ratioShift_x = (bitmapBuffer0.Width - (fDxfTextGraph.maxX - fDxfTextGraph.minX) * fDxfTextGraph.GetRatio) / 2;
                    ratioShift_y = (bitmapBuffer0.Height - (fDxfTextGraph.maxY - fDxfTextGraph.minY) * fDxfTextGraph.GetRatio) / 2;
                    // Page coordinate relative to the drawing minimum; minX is not added here,
                    // unlike in MousePosMove. Continuing the example with zoom offset 0 and
                    // ptStart.X 400: (400 - 0 - 100) / 6 = 50. The Y offset is added because Y was
                    // flipped.
                    page_coord_x = (ptStart.X - fDxfTextGraph.GetZoomOffsetX - ratioShift_x) / fDxfTextGraph.GetRatio;
                    page_coord_y = ((yCoord) + fDxfTextGraph.GetZoomOffsetY - ratioShift_y) / fDxfTextGraph.GetRatio;
                }
                // stX/stY hold the start in flipped screen coordinates; together with
                // stendX/stendY and dsX/dsY they are the values StartClickFirstThread works with.
                stX = ptStart.X;
                stY = yCoord;
                // A drag counts as a rectangle only when it moves more than 3 px on both axes.
                // From (100,100) to (200,102) the Y change is 2, so the end collapses onto the
                // start and the release acts as a single click.
                if (Math.Abs(ptStart.X - ptAct.X) > 3 && Math.Abs(ptStart.Y - ptAct.Y) > 3)
                {
                    yCoord = Height - e.Y - iHeightStBar;
                    stendX = e.X;
                    stendY = yCoord;
                }
                else
                {
                    stendX = stX;
                    stendY = stY;
                }
                dsX = page_coord_x;
                dsY = page_coord_y;
                // The status panel is shown so the progress text is visible even when the status
                // bar option is off.
                if (!bStatusBar)
                {
                    panelStatus.Visible = true;
                }
                labelStatus.Text = FDXFConvert_Language.SelectionProgress;

                // The selection work runs on its own highest-priority thread; all the fields it is
                // given were written above, before Start.
                Thread th = new Thread(new ThreadStart(StartClickFirstThread));
                th.Priority = ThreadPriority.Highest;
                th.Name = "threadClickFirstPoint";
                th.Start();
            }
            ptAct = ptStart;
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // bDisposed is raised first and the TextGraphReady and LoadReady handlers are dropped
            // before any member is released.
            bDisposed = true;
            TextGraphReady = null;
            LoadReady = null;
            // Each disposable member below is disposed only when present and then set to null, so
            // a member that was never created is simply skipped.
            if (labelStatus != null)
            {
                labelStatus.Dispose();
            }
            labelStatus = null;
            if (labelPosStatus != null)
            {
                labelPosStatus.Dispose();
            }
            labelPosStatus = null;
            if (panelStatus != null)
            {
                panelStatus.Dispose();
            }
            panelStatus = null;
            if (timerMain != null)
            {
                // The Tick handler is detached before the timer is disposed, so timerMain_Tick is
                // no longer bound to this control.
                timerMain.Tick -= new EventHandler(timerMain_Tick);
                timerMain.Dispose();
            }
            timerMain = null;
            if (timerZoom != null)
            {
                timerZoom.Tick -= new EventHandler(timerZoom_Tick);
                timerZoom.Dispose();
            }
            timerZoom = null;
            // The Graphics of the back buffer is disposed before the bitmap it draws on.
            if (graphicsBuffer0 != null)
            {
                graphicsBuffer0.Dispose();
            }
            graphicsBuffer0 = null;
            if (bitmapBuffer0 != null)
            {
                bitmapBuffer0.Dispose();
            }
            bitmapBuffer0 = null;
            if (ValuesOfTools != null)
            {
                ValuesOfTools.Clear();
            }
            ValuesOfTools = null;
            if (LayerList != null)
            {
                LayerList.Clear();
            }
            LayerList = null;
            if (EnumLayerList != null)
            {
                EnumLayerList.Dispose();
            }
            EnumLayerList = null;
            if (mousePoint != null)
            {
                mousePoint.Clear();
            }
            // DisposeData lets the graph object release its own data before the reference is
            // dropped.
            if (fDxfTextGraph != null)
            {
                fDxfTextGraph.DisposeData();
            }
            fDxfTextGraph = null;
            if (timerZoom != null)
            {
                timerZoom.Dispose();
            }
            timerZoom = null;

            if (penCross != null)
            {
                penCross.Dispose();
            }
            penCross = null;
            if (brushBack != null)
            {
                brushBack.Dispose();
            }
            brushBack = null;
            if (penBorder != null)
            {
                penBorder.Dispose();
            }
            penBorder = null;
            if (gridPen != null)
            {
                gridPen.Dispose();
            }
            gridPen = null;
            if (brushRed != null)
            {
                brushRed.Dispose();
            }
            brushRed = null;
            if (brushSel != null)
            {
                brushSel.Dispose();
            }
            brushSel = null;
            if (myGridText != null)
            {
                myGridText.Dispose();
            }
            myGridText = null;
            if (fontGrid != null)
            {
                fontGrid.Dispose();
            }
            fontGrid = null;

            // The toolbar images are only unreferenced here, not disposed.
            bmpZoom = null;
            bmpMove = null;
            bmpChange = null;
            bmpChangeCircle = null;
            bmpChangeReset = null;
            bmpHand = null;
            bmpHandCircle = null;
            bmpHandPoints = null;
            bmpSelChain = null;
            bmpSelMulti = null;
            bmpSelNext = null;
            bmpSelPrev = null;
            bmpSelCancel = null;
            bmpSelDir = null;
            bmpSelWay = null;
            bmpFreeHand = null;

            bmpZoomActive = null;
            bmpMoveActive = null;
            bmpChangeActive = null;
            bmpChangeCircleActive = null;
            bmpChangeResetActive = null;
            bmpHandActive = null;
            bmpHandCircleActive = null;
            bmpHandPointsActive = null;
            bmpSelChainActive = null;
            bmpSelMultiActive = null;
            bmpSelCancelActive = null;
            bmpSelDirActive = null;
            bmpSelNextActive = null;
            bmpSelPrevActive = null;
            bmpSelWayActive = null;
            bmpFreeHandActive = null;
            strReady = null;
            strPosStatus = null;
            // grPos, used to measure the position text in MousePosMove, is released here.
            if (grPos != null)
            {
                grPos.Dispose();
            }
            grPos = null;
            if (sf != null)
            {
                sf.Dispose();
            }
            sf = null;
            // The base handler runs last, after every member of this control has been released.
            base.OnHandleDestroyed(e);
        }

        #region OnKeyDown
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Plus and minus zoom in the Zoom, Move and Select modes. The factors are exact
            // inverses, 1.1 × 10/11 = 1, so one press of each returns to the same scale.
            if (typeMod == SelectTypeProperty.Zoom || typeMod == SelectTypeProperty.Move || typeMod == SelectTypeProperty.Select)
            {
                if (e.KeyCode == Keys.Add)
                {
                    Zoom(1.1, 0, 0);
                }
                if (e.KeyCode == Keys.Subtract)
                {
                    Zoom(10.0 / 11.0, 0, 0);
                }
            }
            // Arrow keys or WASD pan only in Zoom mode and only without Ctrl or Alt. MoveImage is
            // called for every such key press, with 0,0 when the key is not a direction key.
            if (typeMod == SelectTypeProperty.Zoom && !e.Control && !e.Alt)
            {
                int incX = 0;
                int incY = 0;
                if (e.KeyCode == Keys.Left || e.KeyCode == Keys.A)
                {
                    incX = -1;
                }
                if (e.KeyCode == Keys.Right || e.KeyCode == Keys.D)
                {
                    incX = 1;
                }
                if (e.KeyCode == Keys.Up || e.KeyCode == Keys.W)
                {
                    incY = -1;
                }
                if (e.KeyCode == Keys.Down || e.KeyCode == Keys.S)
                {
                    incY = 1;
                }
                // Shift makes each step ten times larger: Shift+Left gives incX -10.
                if (e.Shift)
                {
                    incX *= 10;
                    incY *= 10;
                }
                MoveImage(incX, incY);
            }
            // bCtrl keeps the Ctrl state of the last key press.
            bCtrl = e.Control;
            base.OnKeyDown(e);
        }
        #endregion OnKeyDown 

        #region MultiTouch

        /// <summary>
        /// Move and rotate gestures are passed straight to the base TouchEventControl; only zoom is
        /// handled here.
        /// </summary>
        public override void MultiTouchMove(Control control, byte type, int movex, int movey)
        {
            base.MultiTouchMove(control, type, movex, movey);
        }

        public override void MultiTouchRotate(Control control, double drot, double drotdif, int centerX, int centerY)
        {
            base.MultiTouchRotate(control, drot, drotdif, centerX, centerY);
        }

        public override void MultiTouchZoom(Control control, double zoom, int centerX, int centerY, bool lastzoom)
        {
            // Factors within 1% of 1 are snapped to 1, so small jitter in a pinch does not rescale
            // the drawing: 1.005 becomes 1, 1.02 is kept.
            if (Math.Abs(zoom - 1) < 0.01)
            {
                zoom = 1;
            }
            // bfirstzoom marks the start of a gesture. The first non-final event saves the pinch
            // centre and clears the flag; the final event sets it again for the next gesture, and
            // saves the centre only when the gesture had no earlier event.
            if (lastzoom)
            {
                if (bfirstzoom)
                {
                    saveZCenterX = centerX;
                    saveZCenterY = centerY;
                }
                bfirstzoom = true;
            }
            else
            {
                if (bfirstzoom)
                {
                    bfirstzoom = false;
                    saveZCenterX = centerX;
                    saveZCenterY = centerY;
                }
            }
            // Centre drift of up to 5 px is treated as noise. Larger drift moves the saved centre
            // and forces a redraw even when the factor is 1, so a two-finger pan still updates the
            // view.
            const int zoomHibatol = 5;
            int difX = centerX - saveZCenterX;
            int difY = centerY - saveZCenterY;
            bool bInvalidate = false;
            if (Math.Abs(difX) > zoomHibatol)
            {
                saveZCenterX = centerX;
                bInvalidate = true;
            }
            if (Math.Abs(difY) > zoomHibatol)
            {
                saveZCenterY = centerY;
                bInvalidate = true;
            }
            if (fDxfTextGraph != null)
            {
                // zoom is the step since the last event, so the new scale is the step times the
                // current scale: 1.2 on a scale of 2 gives 2.4.
                fZoom = zoom * fDxfTextGraph.SetZoom;
                double nzoomAct = zoom;
                // Distance from the pinch centre to the view centre; the Y centre is taken from
                // the area below the button bar.
                double difCenterX = this.ClientSizeMain.Width / 2.0 - centerX;
                double difCenterY = (this.ClientSizeMain.Height - topFixHeight) / 2.0 - centerY;
                if (nzoomAct != 1 || bInvalidate)
                {
                    // Order matters: the scale is set, the current offsets are scaled with it,
                    // then the correction keeps the pinch point under the fingers. Example: factor
                    // 1.2, view width 800, centerX 300 give difCenterX 100 and a correction of 100
                    // × 1.2 - 100 = 20.
                    fDxfTextGraph.SetZoom = fZoom;
                    fDxfTextGraph.SetOffset(fDxfTextGraph.GetZoomOffsetX * nzoomAct, fDxfTextGraph.GetZoomOffsetY * nzoomAct, true);
                    if (nzoomAct != 1)
                    {
                        fDxfTextGraph.SetOffset(difCenterX * nzoomAct - difCenterX, difCenterY * nzoomAct - difCenterY, false);
                    }
                    // The centre drift difX/difY is applied last as a pan, then the object list is
                    // recalculated for the new view.
                    fDxfTextGraph.SetOffset(difX, difY, false);
                    CalcGraphObjectList(true, false, false);
                }
            }

            base.MultiTouchZoom(control, zoom, centerX, centerY, lastzoom);
        }

        /// <summary>
        /// Touch down and up are passed to the base class; presses are handled through the pointer
        /// events below.
        /// </summary>
        protected override void OnTouchDown(TelmeDor.TouchEventArgs ea)
        {
            base.OnTouchDown(ea);
        }

        protected override void OnTouchUp(TelmeDor.TouchEventArgs e)
        {
            base.OnTouchUp(e);
        }
        #endregion MultiTouch

        #region OnPointer 
        protected override void OnPointerDown(TelmeDor.PointerEventArgs eventData)
        {
            try
            {
                // Pointer locations arrive in screen coordinates and are turned into client
                // coordinates for the hit tests.
                Point e = this.PointToClient(eventData.Location);
                if (eventData.IsPointerPrimary)
                {
                    // bDownMouse lets ShowFixButtonTipText show tips while pressed; typeModDown
                    // stays None unless the press reaches the drawing area below.
                    bDownMouse = true;
                    typeModDown = SelectTypeProperty.None;
                    bDrawChangeLast = bDrawChange;
                    // bEnChange marks the mode-change button: a widthZ square at the top-left, or
                    // with bFixButtonBar the whole strip above topFixHeight. bEnSelAll marks a
                    // zone 60 px wide at the right edge, just below the bar and widthZ/2 high.
                    bEnChange = bVisSelChange && (e.X < widthZ && e.Y < widthZ);
                    if (bFixButtonBar && bVisSelChange)
                    {
                        bEnChange = e.Y < topFixHeight;
                        bEnSelAll = e.X > this.Width - 60 && e.X < this.Width && e.Y < topFixHeight + widthZ / 2 && e.Y > topFixHeight;
                        ShowFixButtonTipText(bEnChange, e.X);
                    }
                    // Presses on these buttons, or while bDrawChange is set, return before bDown
                    // is set, so no drag starts; the return also skips base.OnPointerDown.
                    if ((e.X < widthZ && e.Y < widthZ && !bFixButtonBar) || bDrawChange || bEnSelAll)
                    {
                        return;
                    }
                    else if(bFixButtonBar && bVisSelChange && e.Y < topFixHeight)
                    {
                        return;
                    }

                    // From here the press belongs to the drawing: bDown starts the drag and
                    // typeModDown records the mode it started in, which MousePosMove checks for
                    // the zoom rectangle.
                    bDown = true;
                    typeModDown = typeMod;
                    if (fDxfTextGraph != null)
                    {
                        if (!eventData.IsPointerPrimary)
                        {
                            ptStart = e;
                            ptAct = e;
                            if (typeMod > SelectTypeProperty.Zoom)
                            {
                                typeMod = SelectTypeProperty.Select;
                                DxfWPSet = false;
                                DxfWPSetArc = false;
                                EnabledCheckedChangeFire(false, 10, false);
                                EnabledCheckedChangeFire(false, 11, false);
                                labelStatus.Text = this.strReady;
                                base.Invalidate();
                                EventPositionFreezingFire(false);
                            }
                            return;
                        }

                        // Work-point modes, and Zoom while the mode buttons are shown, pick a
                        // point instead of starting a track. bStartClick is set only for the span
                        // of this block.
                        if ((bVisSelChange && typeMod == SelectTypeProperty.Zoom) || typeMod == SelectTypeProperty.ChangeWP || typeMod == SelectTypeProperty.ChangeCircleWP)
                        {
                            ptStart = e;
                            ptAct = e;
                            bStartClick = true;
                            // Only ChangeWP and ChangeCircleWP send the point to
                            // StartClickFirstThread, using the same page-coordinate conversion as
                            // SelectRectangleEnd with start and end on the same point.
                            if (typeMod != SelectTypeProperty.Zoom)
                            {
                                if (fDxfTextGraph != null)
                                {
                                    if (fDxfTextGraph.GraphObjectList.Count > 0)
                                    {
                                        int yCoord = Height - e.Y - iHeightStBar;
                                        double page_coord_x = 0;
                                        double page_coord_y = 0;
                                        double ratioShift_x = 0;
                                        double ratioShift_y = 0;
                                        if (fDxfTextGraph.GetRatio != 0)
                                        {
                                            ratioShift_x = (bitmapBuffer0.Width - (fDxfTextGraph.maxX - fDxfTextGraph.minX) * fDxfTextGraph.GetRatio) / 2;
                                            ratioShift_y = (bitmapBuffer0.Height - (fDxfTextGraph.maxY - fDxfTextGraph.minY) * fDxfTextGraph.GetRatio) / 2;
                                            page_coord_x = (e.X - fDxfTextGraph.GetZoomOffsetX - ratioShift_x) / fDxfTextGraph.GetRatio;
                                            page_coord_y = ((yCoord) + fDxfTextGraph.GetZoomOffsetY - ratioShift_y) / fDxfTextGraph.GetRatio;
                                        }
                                        stX = e.X;
                                        stY = yCoord;
                                        dsX = page_coord_x;
                                        dsY = page_coord_y;
                                        stendX = stX;
                                        stendY = stY;
                                        if (!bStatusBar)
                                        {
                                            panelStatus.Visible = true;
                                        }
                                        if (typeMod != SelectTypeProperty.Zoom)
                                        {
                                            Thread th = new Thread(new ThreadStart(StartClickFirstThread));
                                            th.Priority = ThreadPriority.Highest;
                                            th.Name = "threadClickFirstPoint";
                                            th.Start();
                                        }
                                    }
                                }
                            }
                            bStartClick = false;
                        }
                        else
                        {
                            ptStart = new Point(e.X, e.Y); // the select rectangle starts here (SelectRectangleEnd)
                            ptAct = ptStart;
                            // Other modes start a drag track: the point list is emptied and MinMax
                            // is reset to the press point. MinMax holds max X, min X, max Y and
                            // min Y in that order, as MousePosMove widens it.
                            mousePoint.Clear();
                            MinMax[0] = e.X;
                            MinMax[1] = e.X;
                            MinMax[2] = e.Y;
                            MinMax[3] = e.Y;
                        }
                    }
                }
                else
                {
                    // A non-primary pointer, such as a second finger, cancels the press: bDown is
                    // cleared, any mode above Zoom falls back to Select, the work-point flags are
                    // cleared and the status returns to the ready text.
                    ptStart = e;
                    ptAct = e;
                    bDown = false;
                    typeModDown = SelectTypeProperty.None;
                    if (typeMod > SelectTypeProperty.Zoom)
                    {
                        typeMod = SelectTypeProperty.Select;
                        DxfWPSet = false;
                        DxfWPSetArc = false;
                        EnabledCheckedChangeFire(false, 10, false);
                        EnabledCheckedChangeFire(false, 11, false);
                        labelStatus.Text = this.strReady;
                        base.Invalidate();

                        EventPositionFreezingFire(false);
                    }
                    // Any recorded drag track is discarded and MinMax reset to this point.
                    if (mousePoint != null && mousePoint.Count > 0)
                    {
                        mousePoint.Clear();
                        MinMax[0] = e.X;
                        MinMax[1] = e.X;
                        MinMax[2] = e.Y;
                        MinMax[3] = e.Y;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are reported through the application message event instead of leaving the
                // input handler.
                VELRETOREventClass.EventSetMsgFromCSharpFire(12, 9, 902, "Dxfcontrol pointerdown error:" + ex.Message);
            }
            base.OnPointerDown(eventData);

        }

        protected override void OnPointerUp(TelmeDor.PointerEventArgs eventData)
        {
            // Only the primary pointer ends a gesture; MousePosUp receives mouse=false and no
            // button.
            Point e = this.PointToClient(eventData.Location);
            if (eventData.IsPointerPrimary)
            {
                MousePosUp(false, e, MouseButtons.None);
            }
            base.OnPointerUp(eventData);
        }

        protected override void OnPointerMove(TelmeDor.PointerEventArgs eventData)
        {
            // Moves to the same screen location as the last one are dropped, so repeated events
            // neither redraw nor add duplicate track points.
            if (eventData.IsPointerPrimary && !pointerSave.Equals(eventData.Location))
            {
                pointerSave = eventData.Location;
                Point e = this.PointToClient(eventData.Location);

                MousePosMove(false, e, MouseButtons.None);
            }
            base.OnPointerMove(eventData);
        }

        #endregion OnPointer

        #region OnMouse

        protected override void OnMouseDown(MouseEventArgs e)
        {
            try
            {
                // Mouse events raised from touch are ignored because the pointer handlers already
                // took that input. The rest follows OnPointerDown, with the mouse button taking
                // the place of the primary-pointer test.
                if (!this.MouseEventFromTouch)
                {
                    bDownMouse = true;
                    typeModDown = SelectTypeProperty.None;
                    bDrawChangeLast = bDrawChange;
                    bEnChange = bVisSelChange && (e.X < widthZ && e.Y < widthZ);
                    if (bFixButtonBar && bVisSelChange)
                    {
                        bEnChange = e.Y < topFixHeight;
                        bEnSelAll = e.X > this.Width - 60 && e.X < this.Width && e.Y < topFixHeight + widthZ / 2 && e.Y > topFixHeight;
                        ShowFixButtonTipText(bEnChange, e.X);
                    }
                    if ((e.X < widthZ && e.Y < widthZ && !bFixButtonBar) || bDrawChange || bEnSelAll)
                    {
                        return;
                    }
                    else if(bFixButtonBar && bVisSelChange && e.Y < topFixHeight)
                    {
                        return;
                    }

                    bDown = true;
                    typeModDown = typeMod;
                    if (fDxfTextGraph != null)
                    {
                        // Non-left buttons skip the mode's left-button action: the middle button
                        // empties the track and resets MinMax, any other button cancels a mode
                        // above Zoom back to Select, as a second finger does.
                        if (e.Button != MouseButtons.Left)
                        {
                            ptStart = e.Location;
                            ptAct = e.Location;

                            if (e.Button == MouseButtons.Middle)
                            {
                                mousePoint.Clear();
                                MinMax[0] = e.X;
                                MinMax[1] = e.X;
                                MinMax[2] = e.Y;
                                MinMax[3] = e.Y;
                            }
                            else
                            {
                                if (typeMod > SelectTypeProperty.Zoom)
                                {
                                    typeMod = SelectTypeProperty.Select;
                                    DxfWPSet = false;
                                    DxfWPSetArc = false;
                                    EnabledCheckedChangeFire(false, 10, false);
                                    EnabledCheckedChangeFire(false, 11, false);
                                    labelStatus.Text = this.strReady;
                                    base.Invalidate();

                                    EventPositionFreezingFire(false);
                                }
                            }
                            return;
                        }

                        // Same work-point path as in OnPointerDown, using the mouse location.
                        if ((bVisSelChange && typeMod == SelectTypeProperty.Zoom) || typeMod == SelectTypeProperty.ChangeWP || typeMod == SelectTypeProperty.ChangeCircleWP)
                        {
                            ptStart = e.Location;
                            ptAct = e.Location;
                            bStartClick = true;
                            if (typeMod != SelectTypeProperty.Zoom)
                            {
                                if (fDxfTextGraph != null)
                                {
                                    if (fDxfTextGraph.GraphObjectList.Count > 0)
                                    {
                                        int yCoord = Height - e.Y - iHeightStBar;
                                        double page_coord_x = 0;
                                        double page_coord_y = 0;
                                        double ratioShift_x = 0;
                                        double ratioShift_y = 0;
                                        if (fDxfTextGraph.GetRatio != 0)
                                        {
                                            ratioShift_x = (bitmapBuffer0.Width - (fDxfTextGraph.maxX - fDxfTextGraph.minX) * fDxfTextGraph.GetRatio) / 2;
                                            ratioShift_y = (bitmapBuffer0.Height - (fDxfTextGraph.maxY - fDxfTextGraph.minY) * fDxfTextGraph.GetRatio) / 2;
                                            page_coord_x = (e.X - fDxfTextGraph.GetZoomOffsetX - ratioShift_x) / fDxfTextGraph.GetRatio;
                                            page_coord_y = ((yCoord) + fDxfTextGraph.GetZoomOffsetY - ratioShift_y) / fDxfTextGraph.GetRatio;
                                        }
                                        stX = e.X;
                                        stY = yCoord;
                                        dsX = page_coord_x;
                                        dsY = page_coord_y;
                                        stendX = stX;
                                        stendY = stY;
                                        if (!bStatusBar)
                                        {
                                            panelStatus.Visible = true;
                                        }
                                        if (typeMod != SelectTypeProperty.Zoom)
                                        {
                                            Thread th = new Thread(new ThreadStart(StartClickFirstThread));
                                            th.Priority = ThreadPriority.Highest;
                                            th.Name = "threadClickFirstPoint";
                                            th.Start();
                                        }
                                    }
                                }
                            }
                            bStartClick = false;
                        }
                        else
                        {
                            ptStart = new Point(e.X, e.Y); // the select rectangle starts here (SelectRectangleEnd)
                            ptAct = ptStart;
                            // A left press in other modes starts a new drag track from this point.
                            mousePoint.Clear();
                            MinMax[0] = e.X;
                            MinMax[1] = e.X;
                            MinMax[2] = e.Y;
                            MinMax[3] = e.Y;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                VELRETOREventClass.EventSetMsgFromCSharpFire(12, 9, 902, "Dxfcontrol mousedown error:" + ex.Message);
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Touch-generated mouse ups are skipped; MousePosUp gets mouse=true and the real
            // button.
            if (!this.MouseEventFromTouch)
            {
                MousePosUp(true, e.Location, e.Button);
            }
            base.OnMouseUp(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Touch-generated moves are skipped here because OnPointerMove already handled them.
            if (!this.MouseEventFromTouch)
            {
                MousePosMove(true, e.Location, e.Button);
            }
            base.OnMouseMove(e);
        }
        #endregion OnMouse

        private void MousePosMove(bool mouse, Point e, MouseButtons button)
        {
            try
            {
                // Hover flags are recomputed on every move, so button tips follow the cursor even
                // when nothing is pressed.
                bEnChange = bVisSelChange && (e.X < widthZ && e.Y < widthZ);
                if (bFixButtonBar && bVisSelChange)
                {
                    bEnChange = e.Y < topFixHeight;
                    bEnSelAll = e.X > this.Width - 60 && e.X < this.Width && e.Y < topFixHeight + widthZ / 2 && e.Y > topFixHeight;
                    ShowFixButtonTipText(bEnChange, e.X);
                }
                else
                {
                    // Without the button bar, the select-all zone is the top-right corner, 60 px
                    // wide and widthZ/2 high, and only when not over the change button. Example:
                    // Width 1000 and widthZ 40: x 950, y 10 is inside; y 25 is not.
                    bEnSelAll = !bEnChange;
                    if (bEnSelAll)
                    {
                        bEnSelAll = e.X > this.Width - 60 && e.X < this.Width;
                        if (bEnSelAll)
                        {
                            bEnSelAll = e.Y < widthZ / 2;
                        }
                    }
                }

                if (bDown)
                {
                    // While pressed in a work-point mode, the hand-off values follow the pointer
                    // and timerMain is enabled on every move.
                    if (typeMod == SelectTypeProperty.ChangeWP || typeMod == SelectTypeProperty.ChangeCircleWP)
                    {
                        if (fDxfTextGraph != null)
                        {
                            if (fDxfTextGraph.GraphObjectList.Count > 0)
                            {
                                int yCoord = Height - e.Y - iHeightStBar;
                                double page_coord_x = 0;
                                double page_coord_y = 0;
                                double ratioShift_x = 0;
                                double ratioShift_y = 0;
                                if (fDxfTextGraph.GetRatio != 0)
                                {
                                    ratioShift_x = (bitmapBuffer0.Width - (fDxfTextGraph.maxX - fDxfTextGraph.minX) * fDxfTextGraph.GetRatio) / 2;
                                    ratioShift_y = (bitmapBuffer0.Height - (fDxfTextGraph.maxY - fDxfTextGraph.minY) * fDxfTextGraph.GetRatio) / 2;
                                    page_coord_x = (e.X - fDxfTextGraph.GetZoomOffsetX - ratioShift_x) / fDxfTextGraph.GetRatio;
                                    page_coord_y = ((yCoord) + fDxfTextGraph.GetZoomOffsetY - ratioShift_y) / fDxfTextGraph.GetRatio;
                                }
                                stX = e.X;
                                stY = yCoord;
                                stendX = stX;
                                stendY = stY;
                                dsX = page_coord_x;
                                dsY = page_coord_y;
                                timerMain.Enabled = true;
                            }
                        }
                    }
                }

                if (bDown)
                {
                    // In Zoom and Move the drag is recorded point by point and MinMax grows to its
                    // bounding box. Example: a press at (50,50) with moves to (80,40) and (60,70)
                    // gives max X 80, min X 50, max Y 70, min Y 40.
                    if (typeMod == SelectTypeProperty.Zoom || typeMod == SelectTypeProperty.Move)
                    {
                        if (!bDrawChange)
                        {
                            mousePoint.Add(new Point(e.X, e.Y));
                            if (e.X > MinMax[0])
                            {
                                MinMax[0] = e.X;
                            }
                            if (e.X < MinMax[1])
                            {
                                MinMax[1] = e.X;
                            }
                            if (e.Y > MinMax[2])
                            {
                                MinMax[2] = e.Y;
                            }
                            if (e.Y < MinMax[3])
                            {
                                MinMax[3] = e.Y;
                            }

                            // Repainting starts only once more than two points exist; timerZoom
                            // batches it when present, otherwise the control repaints at once.
                            if (mousePoint.Count > 2)
                            {
                                if (timerZoom != null)
                                {
                                    timerZoom.Enabled = true;
                                }
                                else
                                {
                                    base.Invalidate();
                                }
                            }
                        }
                    }
                }

                // The zoom rubber band follows the pointer only for drags that started in Zoom
                // mode, and for a mouse only with the left button.
                if (bDown && typeModDown == SelectTypeProperty.Zoom)
                {
                    if (!mouse || button == MouseButtons.Left)
                    {
                        if (fDxfTextGraph != null)
                        {
                            ptAct = e;
                            base.Invalidate();
                        }
                    }
                }
                // Position readout: updated while hovering in modes below selectTypeFix, and in
                // FreeHand whether pressed or not.
                if ((!bDown && typeMod < SelectTypeProperty.selectTypeFix) || typeMod == SelectTypeProperty.FreeHand)
                {
                    if (fDxfTextGraph != null)
                    {
                        if (bitmapBuffer0 != null)
                        {
                            // This reduces to Height - e.Y - iHeightStBar, the same flip as
                            // elsewhere.
                            int yCoord = Height - topFixHeight - (e.Y - topFixHeight) - iHeightStBar;
                            double ratioShift_x = (bitmapBuffer0.Width - (fDxfTextGraph.maxX - fDxfTextGraph.minX) * fDxfTextGraph.GetRatio) / 2;
                            double ratioShift_y = (bitmapBuffer0.Height - (fDxfTextGraph.maxY - fDxfTextGraph.minY) * fDxfTextGraph.GetRatio) / 2;

                            // Unlike the selection conversion, minX/minY are added to get drawing
                            // coordinates, and OrigoPoint is subtracted so the readout is measured
                            // from the drawing's origin point.
                            transX1 = (e.X - fDxfTextGraph.GetZoomOffsetX - ratioShift_x) / fDxfTextGraph.GetRatio + fDxfTextGraph.minX;
                            transY1 = (yCoord + fDxfTextGraph.GetZoomOffsetY - ratioShift_y) / fDxfTextGraph.GetRatio + fDxfTextGraph.minY;
                            transX1 -= fDxfTextGraph.OrigoPoint.X;
                            transY1 -= fDxfTextGraph.OrigoPoint.Y;
                        }
                    }
                    if (!bStatusBar)
                    {
                        panelStatus.Visible = true;
                        labelPosStatus.Visible = true;
                    }
                    string tmptext = " | ";
                    if (fDxfTextGraph != null)
                    {
                        // The unit follows the loaded drawing; without one the last bUnitMM value
                        // is kept.
                        bUnitMM = fDxfTextGraph.GetVersionMmInfo;
                    }
                    if (bUnitMM)
                    {
                        tmptext += "  " + CommonText.TextUnitMm + "  ";
                    }
                    else
                    {
                        tmptext += CommonText.TextUnitInch;
                    }

                    // Each axis value is scaled by its factor and dDefScale, formatted with incSys
                    // decimals, and any comma turned into a dot so the readout uses a dot whatever
                    // the culture. Example: 12.3456 with both factors 1 and incSys 3 gives 12.346.
                    strPosStatus = strAx1 + (transX1 * ddiam1 * dDefScale).ToString("F" + incSys).Replace(",", ".") + " ";//NOT2TO
                    if (grPos != null)
                    {
                        // iWidthPos1 is the pixel width of the first axis text; iWidthPos2 is the
                        // width the second axis adds, found by measuring the whole string and
                        // subtracting.
                        iWidthPos1 = (int)(grPos.MeasureString(strPosStatus, labelPosStatus.Font).Width);//NOT2TO
                    }
                    strPosStatus = strPosStatus + strAx2 + (transY1 * ddiam2 * dDefScale).ToString("F" + incSys).Replace(",", ".");//NOT2TO
                    if (grPos != null)
                    {
                        iWidthPos2 = (int)(grPos.MeasureString(strPosStatus, labelPosStatus.Font).Width) - iWidthPos1;
                    }
                    // Rotation and unit are appended outside the range from ChangeP0 up to
                    // selectTypeFix; inside it only the coordinates are shown.
                    if (typeMod < SelectTypeProperty.ChangeP0 || typeMod >= SelectTypeProperty.selectTypeFix)
                    {
                        if (fDxfTextGraph != null && fDxfTextGraph.RotationValue != 0)
                        {
                            labelPosStatus.Text = strPosStatus + " | " + fDxfTextGraph.RotationValue + "°" + tmptext;//NOT2TO
                        }
                        else
                        {
                            // A zero rotation, or no drawing, shows a fixed 0° text.
                            labelPosStatus.Text = strPosStatus + " |   0°  " + tmptext;//NOT2TO
                        }
                    }
                    else
                    {
                        labelPosStatus.Text = strPosStatus;//NOT2TO
                    }
                }
            }
            catch (Exception ex)
            {
                // The message tells whether the move came from the mouse or from a pointer.
                VELRETOREventClass.EventSetMsgFromCSharpFire(12, 9, 902, "Dxfcontrol mousemove (" + mouse.ToString() + ") error:" + ex.Message);
            }
        }

        private void ShowFixButtonTipText(bool show, int xPos)
        {
            // Buttons in the bar start widthZ/3 from the left and repeat every widthZ*4/3 pixels,
            // each widthZ wide with a widthZ/3 gap. fixPos is the slot under xPos and fixPosTest
            // the offset inside that slot.
            if (show)
            {
                int fixPos = ((int)(((double)((xPos - widthZ / 3)) / (double)((widthZ * 4 / 3)))));
                int fixPosTest = xPos - widthZ / 3 - widthZ * 4 * fixPos / 3;
                // Offsets outside 0..widthZ fall in a gap or left of the first button and give -1.
                // Example with widthZ 48 (start 16, pitch 64): x 100 gives slot 1, offset 20,
                // button 1; x 140 gives slot 1, offset 60, so -1; x 10 gives slot 0, offset -6, so
                // -1.
                if (fixPosTest < 0 || fixPosTest > widthZ)
                {
                    fixPos = -1;
                }
                // Tips appear only while a press is held; without one, the status text is left as
                // it is.
                if (!this.bDownMouse)
                {
                    return;
                }
                // Each slot from 0 to 13 puts its own localized hint in the status label and sets
                // bTipTextAppeared, so leaving the bar can restore the ready text.
                switch (fixPos)
                {
                    case 0:
                        {
                            if (this.bDownMouse)
                            {
                                bTipTextAppeared = true;
                                labelStatus.Text = FDXFConvert_Language.WindowInfoZoom;
                            }
                        }
                        break;
                    case 1:
                        {
                            if (this.bDownMouse)
                            {
                                bTipTextAppeared = true;
                                labelStatus.Text = FDXFConvert_Language.WindowInfoMove;
                            }
                        }
                        break;
                    case 2:
                        {
                            if (this.bDownMouse)
                            {
                                bTipTextAppeared = true;
                                labelStatus.Text = FDXFConvert_Language.WindowInfoSelect;
                            }
                        }
                        break;
                    case 3:
                        {
                            if (this.bDownMouse)
                            {
                                bTipTextAppeared = true;
                                labelStatus.Text = FDXFConvert_Language.WindowMselCircle;
                            }
                        }
                        break;
                    case 4:
                        {
                            if (this.bDownMouse)
                            {
                                bTipTextAppeared = true;
                                labelStatus.Text = FDXFConvert_Language.WindowMselPoints;
                            }
                        }
                        break;
                    case 5:
                        {
                            if (this.bDownMouse)
                            {
                                bTipTextAppeared = true;
                                labelStatus.Text = FDXFConvert_Language.TextFirstPoint;
                            }
                        }
                        break;
                    case 6:
                        {
                            if (this.bDownMouse)
                            {
                                bTipTextAppeared = true;
                                labelStatus.Text = FDXFConvert_Language.TextCirclePoint;
                            }
                        }
                        break;
                    case 7:
                        {
                            if (this.bDownMouse)
                            {
                                bTipTextAppeared = true;
                                labelStatus.Text = FDXFConvert_Language.WindowInfoWPreset;
                            }
                        }
                        break;
                    case 8:
                        {
                            if (this.bDownMouse)
                            {
                                bTipTextAppeared = true;
                                labelStatus.Text = FDXFConvert_Language.WindowInfoChain;
                            }
                        }
                        break;
                    case 9:
                        {
                            if (this.bDownMouse)
                            {
                                bTipTextAppeared = true;
                                labelStatus.Text = FDXFConvert_Language.WindowSelMulti;
                            }
                        }
                        break;
                    case 10:
                        {
                            if (this.bDownMouse)
                            {
                                bTipTextAppeared = true;
                                labelStatus.Text = FDXFConvert_Language.WindowReDirection;
                            }
                        }
                        break;
                    case 11:
                        {
                            if (this.bDownMouse)
                            {
                                bTipTextAppeared = true;
                                labelStatus.Text = FDXFConvert_Language.WindowSelNext;
                            }
                        }
                        break;
                    case 12:
                        {
                            if (this.bDownMouse)
                            {
                                bTipTextAppeared = true;
                                labelStatus.Text = FDXFConvert_Language.WindowSelBack;
                            }
                        }
                        break;
                    case 13:
                        {
                            if (this.bDownMouse)
                            {
                                bTipTextAppeared = true;
                                labelStatus.Text = FDXFConvert_Language.WindowSelWay;
                            }
                        }
                        break;
                    default:
                        {
                            // Gaps and slots past the last button clear the tip and restore the
                            // ready text.
                            bTipTextAppeared = false;
                            labelStatus.Text = this.strReady;
                        }
                        break;
                }
            }
            else
            {
                // Leaving the bar restores the ready text only if a tip was shown, so other status
                // messages are not overwritten on every move.
                if (bTipTextAppeared)
                {
                    bTipTextAppeared = false;
                    labelStatus.Text = this.strReady;
                }
            }
        }
    }
}
