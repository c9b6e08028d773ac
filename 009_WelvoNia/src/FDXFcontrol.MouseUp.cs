/*
 * Turns pointer releases, wheel turns, clicks and double-clicks on the drawing control into mode
 * changes, commands and view changes. MousePosUp ends a press. It pans for the middle button, maps
 * a release over the fixed button bar or the pop-up mode grid to a SelectTypeProperty value and
 * runs the matching command, and finishes rectangle selection. It also steps two-point workpiece
 * entry and applies a recorded drag path as a zoom-to-box or a move. It reads state set elsewhere
 * in the class before the release, such as typeMod, typeModDown, bDown, ptStart, MinMax and
 * mousePoint. OnClick opens the pop-up grid that a later release reads, the wheel zooms around the
 * cursor, and OnResize keeps ClientSizeMain as the drawing area.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using TelmeDor;

namespace WelvoNia
{
  public partial class FDXFcontrol : TouchEventControl
  {
    /// <summary>
    /// e is the release point in control coordinates and button selects the middle-button pan path;
    /// mouse is used only in the error text, and any exception is caught and reported rather than
    /// thrown.
    /// </summary>
    private void MousePosUp(bool mouse, Point e, MouseButtons button)
    {
      try
      {
        // The press flags and both timers are cleared first, so nothing tied to the press keeps
        // running even when a branch below returns early.
        bDownMouse = false;
        ShowFixButtonTipText(false, e.X);
        timerZoom.Enabled = false;
        timerMain.Enabled = false;
        if (button == MouseButtons.Middle)
        {
          typeModDown = SelectTypeProperty.None;
          if (bDown)
          {
            // A release within 2 pixels of the start on both axes counts as a click and leaves the
            // view in place; ptAct returns to the start point either way.
            if (Math.Abs(e.X - ptStart.X) > 2 || Math.Abs(e.Y - ptStart.Y) > 2)
            {
              MoveImage(e.X - ptStart.X, e.Y - ptStart.Y);
            }
            ptAct = ptStart;
          }
          // Clearing the path here keeps a middle-button drag from also being applied as a zoom or
          // move further down.
          mousePoint.Clear();
        }
        bDown = false;

        if (bFixButtonBar && bVisSelChange)
        {
          // Any release inside the bar's vertical band ends handling here with a repaint, whether
          // or not it hit a button.
          if (e.Y >= topFix && e.Y <= topFixHeight)
          {
            // Buttons are widthZ wide with a pitch of widthZ*4/3, starting widthZ/3 from the left.
            // With widthZ 30 the pitch is 40, so X 95 gives slot (95-10)/40 = 2, and offset
            // 95-10-80 = 5 is inside the button.
            int ix = (e.X- (widthZ/3)) / (((widthZ*4)/3));
            int y = e.X - (widthZ / 3) - (widthZ * 4 * ix) / 3;
            // An offset outside 0..widthZ lands in the gap between buttons and cancels the hit.
            if (y < 0 || y > widthZ)
            {
              ix = -1;
            }
            if (ix > -1 && ix < 15)
            {
              // The first five slots are reordered (0→3, 1→4, 2→0, 3→1, 4→2); slots 5 to 14 keep
              // their number.
              if (ix < 5)
              {
                if (ix < 2)
                {
                  ix = ix + 3;
                }
                else
                {
                  ix = ix - 2;
                }
              }
              // Slot 14 counts only while the freehand button is shown.
              if (ix == 14 && !bVisFreehand)
              {
                ix = -1;
              }
              // The slot number is cast straight to the mode, so this depends on the numeric order
              // of SelectTypeProperty.
              typeMod = (SelectTypeProperty)(short)ix;
              // The arc flag and notification 11 follow the new mode before any command runs.
              DxfWPSetArc = typeMod == SelectTypeProperty.ChangeCircleWP;
              EnabledCheckedChangeFire(false, 11, DxfWPSetArc);
              if (typeMod == SelectTypeProperty.ChangeWP)
              {
                labelStatus.Text = FDXFConvert_Language.TextFirstPoint;
              }
              else if (typeMod == SelectTypeProperty.ChangeCircleWP)
              {
                labelStatus.Text = FDXFConvert_Language.TextCirclePoint;
              }
              else
              {
                labelStatus.Text = strReady;
              }
              // One-shot buttons fall back to Select, so they act as actions rather than lasting
              // modes; SelectCircle alone keeps its mode after running its command.
              if (typeMod == SelectTypeProperty.ChangeWPback)
              {
                typeMod = SelectTypeProperty.Select;
                Command_DxfWPReset();
              }
              else if (typeMod == SelectTypeProperty.SelectCircle)
              {
                Invalidate();
                Command_DxfSelectCirc();
              }
              else if (typeMod == SelectTypeProperty.SelectPoints)
              {
                typeMod = SelectTypeProperty.Select;
                Command_DxfSelectPoint();
              }
              else if (typeMod == SelectTypeProperty.SelectChain)
              {
                typeMod = SelectTypeProperty.Select;
                bSelChain = !bSelChain;
              }
              else if (typeMod == SelectTypeProperty.SelectMulti)
              {
                typeMod = SelectTypeProperty.Select;
                bDxfMultiSel = !bDxfMultiSel;
              }
              else if (typeMod == SelectTypeProperty.SelectDirChange)
              {
                typeMod = SelectTypeProperty.Select;
                Command_DxfWay();
              }
              else if (typeMod == SelectTypeProperty.SelectOneNext)
              {
                typeMod = SelectTypeProperty.Select;
                if (bSelChainPoly)
                {
                  Command_DxfSelPolyNext();
                }
                else
                {
                  Command_DxfSelNext();
                }
              }
              else if (typeMod == SelectTypeProperty.SelectOneBack)
              {
                typeMod = SelectTypeProperty.Select;
                if (bSelChainPoly)
                {
                  Command_DxfSelPolyBack();
                }
                else
                {
                  Command_DxfSelBack();
                }
              }
              else if (typeMod == SelectTypeProperty.SelectOneAnother)
              {
                typeMod = SelectTypeProperty.Select;
                Command_DxfSelAnother();
              }
              // DxfWPSet is set after the dispatch, so commands that fall back to Select also
              // clear workpiece entry; FirstClickToWP restarts at the first point.
              DxfWPSet = typeMod == SelectTypeProperty.ChangeWP;
              EnabledCheckedChangeFire(false, 10, DxfWPSet);
              FirstClickToWP = DxfWPSet;
              EventPositionFreezingFire(false);
            }
            Invalidate();
            return;
          }
          
          // Rectangle selection is only finished when the mode did not change during the press.
          if (typeModDown == typeMod && typeMod == SelectTypeProperty.Select)
          {
            bool thinRect = false;
            int dragX = e.X - ptStart.X;
            int dragY = e.Y - ptStart.Y;
            // A box thinner than 4 pixels on either axis gets an extra repaint after selection
            // ends.
            thinRect = Math.Abs(dragX) < 4 || Math.Abs(dragY) < 4;
            SelectRectangleEnd(e);
            if (thinRect)
            {
              Invalidate();
            }
          }
        }
        else
        {
          if (typeModDown == typeMod && typeMod == SelectTypeProperty.Select)
          {
            bool thinRect = false;
            int dragX = e.X - ptStart.X;
            int dragY = e.Y - ptStart.Y;
            thinRect = Math.Abs(dragX) < 4 || Math.Abs(dragY) < 4;
            SelectRectangleEnd(e);
            if (thinRect)
            {
              Invalidate();
            }
          }
          // When the press began with no mode and a mode is now set, the release returns to Select
          // and cancels any pending workpiece point entry.
          if (typeModDown != typeMod && typeModDown == SelectTypeProperty.None)
          {
            if (typeMod == SelectTypeProperty.ChangeWP || typeMod == SelectTypeProperty.ChangeCircleWP)
            {
              labelStatus.Text = FDXFConvert_Language.TextReady;
              DxfWPSet = false;
              DxfWPSetArc = false;
              FirstClickToWP = false;
            }
            typeMod = SelectTypeProperty.Select;
            Invalidate();
            EventPositionFreezingFire(false);
          }
          // The pop-up grid is read only when OnClick has set bDrawChange and bDrawChangeLast is
          // also set.
          if (bDrawChange && bDrawChangeLast)
          {
            // Cleared first so the grid closes, unless one of the stepping cells below sets it
            // again.
            bDrawChange = false;
            
            // Cells are widthZ square. Columns start at X widthZ/3, 5*widthZ/3 and 3*widthZ; rows
            // start at Y widthZ/3, 5*widthZ/3, 3*widthZ, 13*widthZ/3, 17*widthZ/3 and 7*widthZ.
            // With widthZ 30 the columns are 10–40, 50–80 and 90–120. A release outside every cell
            // leaves typeMod as it was, but the dispatch below still runs.
            if (e.Y >= widthZ/3 && e.Y <= widthZ/3+widthZ)
            {
              if (e.X >= widthZ + widthZ*2/3 && e.X <= widthZ + widthZ * 2 / 3 + widthZ)
              {
                typeMod = SelectTypeProperty.Zoom;
              }
              if (e.X >= widthZ*3 && e.X <= widthZ*3 + widthZ)
              {
                typeMod = SelectTypeProperty.Move;
              }
            }
            else if (e.Y >= widthZ + widthZ * 2 / 3 && e.Y <= widthZ + widthZ * 2 / 3 + widthZ)
            {
              if (e.X >= widthZ / 3 && e.X <= widthZ / 3 + widthZ)
              {
                typeMod = SelectTypeProperty.Select;
              }
              if (e.X >= widthZ + widthZ * 2 / 3 && e.X <= widthZ + widthZ * 2 / 3 + widthZ)
              {
                typeMod = SelectTypeProperty.SelectCircle;
              }
              if (e.X >= widthZ * 3 && e.X <= widthZ * 3 + widthZ)
              {
                typeMod = SelectTypeProperty.SelectPoints;
              }
            }
            else if(e.Y >= widthZ * 3 && e.Y <= widthZ * 3 + widthZ)
            {
              if (e.X >= widthZ / 3 && e.X <= widthZ / 3 + widthZ)
              {
                typeMod = SelectTypeProperty.ChangeWP;
                // Workpiece entry starts by asking for the first point; the circle variant asks
                // for a circle point instead.
                labelStatus.Text = FDXFConvert_Language.TextFirstPoint;
              }
              if (e.X >= widthZ + widthZ * 2 / 3 && e.X <= widthZ + widthZ * 2 / 3 + widthZ)
              {
                typeMod = SelectTypeProperty.ChangeCircleWP;
                labelStatus.Text = FDXFConvert_Language.TextCirclePoint;
              }
              if (e.X >= widthZ * 3 && e.X <= widthZ * 3 + widthZ)
              {
                typeMod = SelectTypeProperty.ChangeWPback;
              }
            }
            else if (e.Y >= widthZ * 4 + widthZ / 3 && e.Y <= widthZ * 4 + widthZ / 3 + widthZ)
            {
              if (e.X >= widthZ / 3 && e.X <= widthZ / 3 + widthZ)
              {
                typeMod = SelectTypeProperty.SelectChain;
              }
              if (e.X >= widthZ + widthZ * 2 / 3 && e.X <= widthZ + widthZ * 2 / 3 + widthZ)
              {
                typeMod = SelectTypeProperty.SelectMulti;
              }
              if (e.X >= widthZ * 3 && e.X <= widthZ * 3 + widthZ)
              {
                typeMod = SelectTypeProperty.SelectDirChange;
              }
            }
            else if (e.Y >= widthZ * 5 + widthZ * 2 / 3 && e.Y <= widthZ * 5 + widthZ * 2 / 3 + widthZ)
            {
              // The stepping cells set bDrawChange again, so the grid stays open for repeated
              // stepping.
              if (e.X >= widthZ / 3 && e.X <= widthZ / 3 + widthZ)
              {
                bDrawChange = true;
                typeMod = SelectTypeProperty.SelectOneNext;
              }
              if (e.X >= widthZ + widthZ * 2 / 3 && e.X <= widthZ + widthZ * 2 / 3 + widthZ)
              {
                bDrawChange = true;
                typeMod = SelectTypeProperty.SelectOneBack;
              }
              if (e.X >= widthZ * 3 && e.X <= widthZ * 3 + widthZ)
              {
                bDrawChange = true;
                typeMod = SelectTypeProperty.SelectOneAnother;
              }
            }
            else if (e.Y >= widthZ * 7 && e.Y <= widthZ * 7 + widthZ)
            {
              if (e.X >= widthZ / 3 && e.X <= widthZ / 3 + widthZ)
              {
                // The freehand cell does nothing while freehand is hidden.
                if (bVisFreehand)
                {
                  typeMod = SelectTypeProperty.FreeHand;
                }
              }
            }
            // This dispatch matches the fixed-bar one: one-shot commands return to Select and
            // DxfWPSet is derived afterwards.
            DxfWPSetArc = typeMod == SelectTypeProperty.ChangeCircleWP;
            EnabledCheckedChangeFire(false, 11, DxfWPSetArc);
            if (typeMod == SelectTypeProperty.ChangeWPback)
            {
              typeMod = SelectTypeProperty.Select;
              Command_DxfWPReset();
            }
            else if (typeMod == SelectTypeProperty.SelectCircle)
            {
              Invalidate();
              Command_DxfSelectCirc();
            }
            else if (typeMod == SelectTypeProperty.SelectPoints)
            {
              typeMod = SelectTypeProperty.Select;
              Command_DxfSelectPoint();
            }
            else if (typeMod == SelectTypeProperty.SelectChain)
            {
              typeMod = SelectTypeProperty.Select;
              bSelChain = !bSelChain;
            }
            else if (typeMod == SelectTypeProperty.SelectMulti)
            {
              typeMod = SelectTypeProperty.Select;
              bDxfMultiSel = !bDxfMultiSel;
            }
            else if (typeMod == SelectTypeProperty.SelectDirChange)
            {
              typeMod = SelectTypeProperty.Select;
              Command_DxfWay();
            }
            else if (typeMod == SelectTypeProperty.SelectOneNext)
            {
              typeMod = SelectTypeProperty.Select;
              if (bSelChainPoly)
              {
                Command_DxfSelPolyNext();
              }
              else
              {
                Command_DxfSelNext();
              }
            }
            else if (typeMod == SelectTypeProperty.SelectOneBack)
            {
              typeMod = SelectTypeProperty.Select;
              if (bSelChainPoly)
              {
                Command_DxfSelPolyBack();
              }
              else
              {
                Command_DxfSelBack();
              }
            }
            else if (typeMod == SelectTypeProperty.SelectOneAnother)
            {
              typeMod = SelectTypeProperty.Select;
              Command_DxfSelAnother();
            }
            DxfWPSet = typeMod == SelectTypeProperty.ChangeWP;
            EnabledCheckedChangeFire(false, 10, DxfWPSet);
            FirstClickToWP = DxfWPSet;
            Invalidate();
            EventPositionFreezingFire(false);
            return;
          }
        }
        // In two-point workpiece entry, outside change and grid handling, each release alternates
        // between the first and the next point and updates the status text; the arc variant is
        // skipped here.
        if (DxfWPSet && !bEnChange && !bDrawChange)
        {
          if (!DxfWPSetArc && FirstClickToWP)
          {
            FirstClickToWP = false;
            labelStatus.Text = FDXFConvert_Language.TextNextPoint;
            // Grid lines are refreshed by a repaint when they are drawn after painting, otherwise
            // by recomputing only the graph list.
            if (bVisGridLines)
            {
              if (GridLinesDrawAfterPaint)
              {
                Invalidate();
              }
              else
              {
                CalcGraphObjectListOnlyGraph();
              }
            }
          }
          else if (!DxfWPSetArc && !FirstClickToWP)
          {
            FirstClickToWP = true;
            labelStatus.Text = FDXFConvert_Language.TextFirstPoint;
            if (bVisGridLines)
            {
              if (GridLinesDrawAfterPaint)
              {
                Invalidate();
              }
              else
              {
                CalcGraphObjectListOnlyGraph();
              }
            }
          }
        }
        if (fDxfTextGraph != null)
        {
          // A pending origin is committed by copying Origo2Point into OrigoPoint field by field;
          // _eZP is raised and the view repainted only when the two differ.
          if (!fDxfTextGraph.OrigoPoint.Equals(fDxfTextGraph.Origo2Point))
          {
            fDxfTextGraph.OrigoPoint.X = fDxfTextGraph.Origo2Point.X;
            fDxfTextGraph.OrigoPoint.Y = fDxfTextGraph.Origo2Point.Y;
            if (_eZP != null)
            {
              _eZP(this, new EventArgs());
            }
            Invalidate();
          }
        }
        // More than two recorded points count as a drag; only the first and last points give the
        // shift.
        if (mousePoint.Count > 2)
        {
          double xdif = mousePoint[mousePoint.Count - 1].X - mousePoint[0].X;
          double ydif = mousePoint[mousePoint.Count - 1].Y - mousePoint[0].Y;
          mousePoint.Clear();

          // MinMax[0]-MinMax[1] and MinMax[2]-MinMax[3] are taken as the box's width and height,
          // and each factor fits that span into sizeSave. A span of zero or less falls back to the
          // full size in pixels, and the smaller factor keeps the aspect ratio.
          double dx = sizeSave.Width;
          if (MinMax[0] > MinMax[1])
          {
            dx = (double)sizeSave.Width / (MinMax[0] - MinMax[1]);
          }
          double dy = sizeSave.Height;
          if (MinMax[2] > MinMax[3])
          {
            dy = (double)sizeSave.Height / (MinMax[2] - MinMax[3]);
          }
          double dmin = Math.Min(dx, dy);

          // The Y bounds are flipped to count upward from the bottom, after removing the bar
          // height.
          MinMax[2] = sizeSave.Height - 1 - (MinMax[2] - topFixHeight);
          MinMax[3] = sizeSave.Height - 1 - (MinMax[3] - topFixHeight);
          if (typeMod == SelectTypeProperty.Zoom)
          {
            // The shift moves the box centre to the view centre. For example, width 800 with X
            // bounds 500 and 300 gives (800-500-300)/2 = 0, and factors 4 and 3 give dmin 3.
            xdif = (sizeSave.Width - MinMax[0] - MinMax[1]) / 2.0;
            ydif = (MinMax[2] + MinMax[3] - sizeSave.Height) / 2.0;
            // A zero factor resets the zoom to 1 instead of multiplying it down to zero.
            if (dmin != 0)
            {
              fZoom *= dmin;
            }
            else
            {
              fZoom = 1.0;
            }

            // Only a real zoom change is applied. The first SetOffset rescales the existing zoom
            // offset by dmin (flag true), the second passes the centring shift scaled by dmin
            // (flag false), and the object list is then rebuilt.
            if (fDxfTextGraph != null && fDxfTextGraph.SetZoom != fZoom)
            {
              fDxfTextGraph.SetZoom = fZoom;
              fDxfTextGraph.SetOffset(fDxfTextGraph.GetZoomOffsetX * dmin, fDxfTextGraph.GetZoomOffsetY * dmin, true);
              fDxfTextGraph.SetOffset(xdif * dmin, ydif * dmin, false);
              CalcGraphObjectList(true, false, false);
            }
          }
          else if (typeMod == SelectTypeProperty.Move)
          {
            // Move applies the unscaled path shift directly.
            MoveImage(xdif, ydif);
          }
        }
        if (typeMod == SelectTypeProperty.FreeHand)
        {
          // In freehand mode every release that gets this far adds a point.
          AddNewPoint();
        }
      }
      catch (Exception ex)
      {
        // Errors are reported with fixed codes and the mouse flag in the message.
        VELRETOREventClass.EventSetMsgFromCSharpFire(12, 9, 902, "Dxfcontrol mouseup (" + mouse.ToString() + ") error:" + ex.Message);
      }
    }

    /// <summary>
    /// Converts the cursor position (transX1, transY1), scaled by ddiam1, ddiam2 and dDefScale,
    /// into the two axes of the active plane; the third axis stays 0. G17XC matches G17XY and G19CZ
    /// matches G19YZ, and any other plane yields 0, 0, 0. The point goes out through _eNewPoint
    /// only if a handler is attached.
    /// </summary>
    private void AddNewPoint()
    {
      double x = 0;
      double y = 0;
      double z = 0;
      switch (iIndexPlane)
      {
        case PlaneProperty.G17XY:
          x = transX1 * ddiam1 * dDefScale;
          y = transY1 * ddiam2 * dDefScale;
          break;
        case PlaneProperty.G18ZX:
          z = transX1 * ddiam1 * dDefScale;
          x = transY1 * ddiam2 * dDefScale;
          break;
        case PlaneProperty.G19YZ:
          y = transX1 * ddiam1 * dDefScale;
          z = transY1 * ddiam2 * dDefScale;
          break;
        case PlaneProperty.G17XC:
          x = transX1 * ddiam1 * dDefScale;
          y = transY1 * ddiam2 * dDefScale;
          break;
        case PlaneProperty.G19CZ:
          y = transX1 * ddiam1 * dDefScale;
          z = transY1 * ddiam2 * dDefScale;
          break;
      }
      if (_eNewPoint != null)
      {
        _eNewPoint(x, y, z);
      }
    }

    /// <summary>
    /// Rebuilds the position label; the axis text is recomputed only when posRefresh is true,
    /// otherwise the last strPosStatus is reused.
    /// </summary>
    private void LabelPosStatusRefresh(bool posRefresh = false)
    {
      if (posRefresh)
      {
        // incSys sets the decimals and commas become dots, so with incSys 3 a value of 12.5 shows
        // as "12.500" whatever the culture's decimal mark.
        strPosStatus = strAx1 + (transX1 * ddiam1 * dDefScale).ToString("F" + incSys).Replace(",", ".") +
                       " " + strAx2 + (transY1 * ddiam2 * dDefScale).ToString("F" + incSys).Replace(",", ".");
      }
      string strU = " | ";
      if (bUnitMM)
      {
        strU += "  " + CommonText.TextUnitMm + "  ";
      }
      else
      {
        strU += CommonText.TextUnitInch;
      }
      // The range test relies on enum order: workpiece-entry modes show the position alone,
      // without rotation or unit.
      if (typeMod >= SelectTypeProperty.ChangeWP && typeMod <= SelectTypeProperty.ChangeWPback)
      {
        labelPosStatus.Text = strPosStatus;
      }
      else
      {
        if (fDxfTextGraph != null && fDxfTextGraph.RotationValue != 0)
        {
          // A rotation of 0 or no graph shows a fixed 0° text.
          labelPosStatus.Text = strPosStatus + " | " + fDxfTextGraph.RotationValue + "°" + strU;
        }
        else
        {
          labelPosStatus.Text = strPosStatus + " |   0°  " + strU;
        }
      }
    }

    protected override void OnMouseWheel(MouseEventArgs e)
    {
      if (Config.GetDebug)
      {
        Config.Debug.Write("dxf OnMouseWheel " + bEnChange + " " + bDrawChange + "/" + bDrawChangeLast + " " +
          e.Button + " " + e.Clicks + " " + e.Delta + " " + e.Location);
      }
      // Zooming in uses 1.1 and out uses 1/1.1, so one notch in and one out cancel.
      double dx = 1.1;
      if (e.Delta < 0)
      {
        dx = 0.9090909090909091;
      }
      int mouseX = e.X;
      // Y is taken relative to the area below the fixed bar. dr1 and dr2 are the distances from
      // the drawing centre to the cursor: 800x600 with the cursor at (100, 50) gives 300 and 250.
      int mouseY = e.Y - (topFixHeight);
      double dr1 = ClientSizeMain.Width/2.0 - mouseX;
      double dr2 = ClientSizeMain.Height/2.0 - mouseY;
      // Enum order again: ChangeWPback and every mode after it ignore the wheel for zooming,
      // though the base handler still runs.
      if (typeMod < SelectTypeProperty.ChangeWPback)
      {
        Zoom(dx, dr1, dr2);
      }
      base.OnMouseWheel(e);
    }

    protected override void OnClick(EventArgs e)
    {
      // A click opens the pop-up grid only in change mode, without the fixed bar, and when
      // bDrawChangeLast is not already set; the next release then reads the grid.
      if (bEnChange && !bFixButtonBar && !bDrawChangeLast)
      {
        bDrawChange = true;
        Invalidate();
      }

      base.OnClick(e);
    }

    /// <summary>
    /// A double-click selects all when that is enabled, toggles multi-select in grid mode, and
    /// otherwise resets the zoom in Zoom mode or for the middle button; without a graph it does
    /// nothing but call the base handler.
    /// </summary>
    protected override void OnDoubleClick(EventArgs e)
    {
      StopDrawingUnderResizing = false;
      try
      {
        if (fDxfTextGraph != null)
        {
          if (bEnSelAll)
          {
            typeMod = SelectTypeProperty.Select;
            SelectAll();
            EventPositionFreezingFire(false);
          }
          else if (bEnChange && !bFixButtonBar)
          {
            bDxfMultiSel = !bDxfMultiSel;
          }
          else
          {
            bool bMidleButton = false;
            // Only MouseEventArgs carry a button, so other event args never count as a
            // middle-button double-click.
            if (e != null)
            {
              if (e is MouseEventArgs)
              {
                if (((MouseEventArgs)e).Button == MouseButtons.Middle)
                {
                  bMidleButton = true;
                }
              }
            }
            if (typeMod == SelectTypeProperty.Zoom || bMidleButton)
            {
              ResetZoom();
            }
          }
        }
      }
      catch (Exception ex)
      {
        VELRETOREventClass.EventSetMsgFromCSharpFire(12, 9, 902, "Dxfcontrol dclick error:" + ex.Message);
      }

      base.OnDoubleClick(e);
    }

    /// <summary>
    /// ClientSizeMain is the drawing area, which excludes the fixed bar when it is shown and always
    /// excludes the status bar height.
    /// </summary>
    protected override void OnResize(EventArgs e)
    {
      if (bFixButtonBar && bVisSelChange)
      {
        ClientSizeMain = new Size(Width, Height - topFixHeight);
      }
      else
      {
        ClientSizeMain = Size;
      }
      ClientSizeMain.Height -= iHeightStBar;
      base.OnResize(e);
    }
  }
}
