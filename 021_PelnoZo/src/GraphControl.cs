/*
 * Finds the drawn graph segment under a touch or click position on a channel, works out a 3D point
 * on it, and can record that point as the first or second measurement point before raising the
 * click events. SetClickPoint reads the shared drawIdList, chIndex, drawPlane and Trans
 * projection, and writes foundIndex, foundItemAct and foundItemBefore plus the measurement fields
 * and mouse arguments. OnHandleDestroyed releases the drawing objects and clears the coordinate
 * and undo/redo lists when the window handle goes away.
 */
using System;
using TelmeDor;
using AlnoTo.Direct.Channel;
using AlnoTo.Direct;
using Config = TelmeDor.Config;
using System.Drawing;
using System.Windows.Forms;

namespace PelnoZo
{
	public partial class GraphControl : TouchEventControl
	{
    #region search Point

    /// <summary>
    /// The click point arguments go in as the touch position and leave as the resolved 3D point;
    /// with bStartEnd the point snaps to the nearer end of the hit segment, otherwise it is
    /// interpolated along the segment.
    /// </summary>
    private void SetClickPoint(int startpx, int startpy, bool bStartEnd, float clickPointX, float clickPointY, float clickPointZ, float areaSize)
    {
      bClickItemNextPrev = false;
      if (Config.Debug.DebugTouch)
        Config.Debug.Write("GraphControl SetClickPoint x" + clickPointX + " y" + clickPointY + " z" + clickPointZ + " " + areaSize + " " + DateTime.Now.ToString("mm:ss.ffff") +
                           " p1:" + checkP1.ToString() + " p2:" + checkP2.ToString() + " " + bMeasFirst.ToString() + " " + bMeasSec.ToString());

      // When drawing in a plane with more than 500 ids, the search is handed to
      // GraphReadFromRt.GetGraphItemFromPos, which sets foundIndex and the found items by itself.
      if (drawPlane != 0 && drawIdList.Count > 500)
        foundIndex = GraphReadFromRt.GetGraphItemFromPos(chIndex, drawPlane, bStartEnd, !bSetG0, ref clickPointX, ref clickPointY, ref clickPointZ, areaSize, ref foundItemAct, ref foundItemBefore);
      else
      {
        uint firstEntry = 0;
        uint id;

        foundIndex = -1;
        GraphReadFromRt.GraphData gd = GraphReadFromRt.GetGraphData(chIndex); // alle Punkte des Kanals

        // With no graph data the method returns early, so no event is fired and nothing is logged.
        if (gd == null)
          return;

        // The hit box reaches a pixels to each side of the start pixel, e.g. startpx 100 gives 96
        // to 104.
        int a = 4;
        double startX = startpx + a, startY = startpy + a;
        double endX = startpx - a, endY = startpy - a;
        double xOne, yOne, xTwo, yTwo;
        GraphicTestVector pAT, pA;
        GraphicProjectPhase.cPoint cTest = default(GraphicProjectPhase.cPoint), cTestBefore = default(GraphicProjectPhase.cPoint);

        GraphicProjectPhase.NVector theVector = Trans.ActNVector;
        GraphicsLine.CGraphVector tmpFirst; // only points and values for search the graphic item
        bool bFirst;
        uint last = UInt32.MaxValue;

        // Starting last at the first id makes the first difference 0, so the first id never forms
        // a segment on its own.
        if (drawIdList.Count > 0)
        {
          last = drawIdList[0];
        }

        // Ids are turned into vector indices by subtracting entry 0's Counter, e.g. Counter 1000
        // and id 1005 read vector 5.
        tmpFirst = gd.ReadVector(0); // erster Grafikeintrag (Entity[0])
        if (tmpFirst.Counter != 0)
          firstEntry = tmpFirst.Counter;

        foreach (uint a1 in drawIdList)   //durch alle zu suchende Blöcke
        {
          id = a1 - firstEntry;

          foundItemAct = gd.ReadVector((int)id);
          if (GraphReadFromRt.breakSearchGraph)
            break;
          foundItemBefore = tmpFirst;

          // A segment is tested only when its id follows the previous one directly; scope-mode
          // items also accept a gap of 2.
          bFirst = ((a1 - last) == 1);

          if (!bFirst && foundItemAct.Code.IsScopeMode)
            bFirst = ((a1 - last) == 2);

          if (bFirst)     //Wenn der Unterschied 1 ist
          {
            pAT = new GraphicTestVector(foundItemAct.X, foundItemAct.Y, foundItemAct.Z, Color.Transparent);
            GraphicTestVector before1 = new GraphicTestVector(foundItemBefore.X, foundItemBefore.Y, foundItemBefore.Z, Color.Transparent);

            // Both ends are projected to screen pixels; the Y values are then flipped using
            // sizeSave.Height so they match the touch coordinates.
            pA = GraphicProjectPhase.ProjectPhaseI(pAT, Trans.Trans, theVector);
            GraphicTestVector pBefore = GraphicProjectPhase.ProjectPhaseI(before1, Trans.Trans, theVector);

            cTest = GraphicProjectPhase.ProjectPhaseII(pA, Trans.Trans); 
            cTestBefore = GraphicProjectPhase.ProjectPhaseII(pBefore, Trans.Trans);
          }

          tmpFirst = foundItemAct;
          last = a1;

          if (bFirst)
          {
            xOne = cTestBefore.iPoint.X;
            yOne = sizeSave.Height - cTestBefore.iPoint.Y;
            xTwo = cTest.iPoint.X;
            yTwo = sizeSave.Height - cTest.iPoint.Y;

            if (GraphReadFromRt.SegmentIntersectRectangle(endX, endY, startX, startY, xOne, yOne, xTwo, yTwo))
            {
              if ((startX - endX) * (startY - endY) != 0)
              {
                foundIndex = (int)a1;

                double diffx1 = 0;
                double diffx2 = 0;
                bool m = false;

                // Squared pixel distances of the two segment ends from the touch point decide
                // which end is nearer.
                diffx1 = (xTwo - startpx) * (xTwo - startpx) + (yTwo - startpy) * (yTwo - startpy);   //Punkt 1

                diffx2 = (xOne - startpx) * (xOne - startpx) + (yOne - startpy) * (yOne - startpy);  //Punkt 2

                if (diffx1 < diffx2)
                  m = true;
                else
                  m = false;
                if (bStartEnd)
                {
                  if (m) // CTest näher an Mittelpunkt
                  {
                    clickPointX = foundItemAct.X;
                    clickPointY = foundItemAct.Y;
                    clickPointZ = foundItemAct.Z;
                  }
                  else
                  {
                    clickPointX = foundItemBefore.X;
                    clickPointY = foundItemBefore.Y;
                    clickPointZ = foundItemBefore.Z;
                  }
                }
                else
                {
                  diffx1 = Math.Sqrt(diffx1);
                  diffx2 = Math.Sqrt(diffx2);

                  // The ratio is the share of the path measured from the current end, e.g.
                  // distances 3 and 1 give 0.75, placing the point three quarters of the way from
                  // foundItemAct towards foundItemBefore.
                  float tolForIntersect = (float)diffx1 / (float)(diffx1 + diffx2);

                  float diffXO = foundItemBefore.X - foundItemAct.X;
                  float diffYO = foundItemBefore.Y - foundItemAct.Y;
                  float diffZO = foundItemBefore.Z - foundItemAct.Z;

                  diffXO = diffXO * tolForIntersect;
                  diffYO = diffYO * tolForIntersect;
                  diffZO = diffZO * tolForIntersect;

                  clickPointX = foundItemAct.X + diffXO;
                  clickPointY = foundItemAct.Y + diffYO;
                  clickPointZ = foundItemAct.Z + diffZO;
                }

                // The first segment that meets the hit box wins, and later ids are not checked.
                break;
              }

            }

          }
        }

      }
      // When nothing is found, the event below receives file pointer -1 and level 0.
      int currPointC = -1; int level = 0;
      if (foundIndex > -1)
      {
        currPointC = foundItemAct.FilePointer;
        level = foundItemAct.Level;

        #region bmeasure
        // Measurement points are taken only while bMeasFirst equals bMeasSec; the first point is
        // kept as absolute coordinates, the second as an offset from the first.
        if (bSetMeasure && bMeasFirst == bMeasSec)
        {
          if (!bMeasSec)
          {
            measX = clickPointX;
            measY = clickPointY;
            measZ = clickPointZ;
            checkP1 = true;
          }
          else
          {
            measXd = clickPointX - measX;
            measYd = clickPointY - measY;
            measZd = clickPointZ - measZ;
            checkP2 = true;
          }

          GraphicProjectPhase.NVector theVector = Trans.ActNVector;
          GraphicTestVector pA = GraphicProjectPhase.ProjectPhaseI(new GraphicTestVector(clickPointX, clickPointY, clickPointZ, Color.Transparent), Trans.Trans, theVector);
          GraphicProjectPhase.cPoint cTest = GraphicProjectPhase.ProjectPhaseII(pA, Trans.Trans);

          // The mouse arguments are rebuilt at the projected pixel of the resolved point, with Y
          // flipped and reduced by one, keeping button, clicks and delta.
          if (bMeasFirst == false)
            mouseMeas = new MouseEventArgs(mouseMeas.Button, mouseMeas.Clicks, cTest.iPoint.intX, sizeSave.Height - cTest.iPoint.intY - 1, mouseMeas.Delta);
          else
            mouseMeasEnd = new MouseEventArgs(mouseMeasEnd.Button, mouseMeasEnd.Clicks, cTest.iPoint.intX, sizeSave.Height - cTest.iPoint.intY - 1, mouseMeasEnd.Delta);
        }
        #endregion
      }
      // Both the global click event and _eGraphClick fire whether or not a segment was hit.
      TelmeDor.VELRETOREventClass.EventGraphItemClickChangeFire(chIndex, level, currPointC);
      if (this._eGraphClick != null)
      {
        this._eGraphClick(this, new System.EventArgs());
      }
      string debugText = "found=" + foundIndex;

      if (foundIndex > -1)
        debugText += " c:" + currPointC + " X" + clickPointX + " Y" + clickPointY + " Z" + clickPointZ + " " + areaSize;
      else
        debugText += " noFound X" + clickPointX + " Y" + clickPointY + " Z" + clickPointZ + " " + areaSize;
      Config.Debug.Write("GraphControl " + debugText + " " + DateTime.Now.ToString("mm:ss.ffff"));
    }
    #endregion


    /// <summary>
    /// Disposes the bitmaps, graphics, pens, brushes and string formats held for drawing, and sets
    /// some of them to null.
    /// </summary>
    protected override void OnHandleDestroyed(EventArgs e)
    {
      if (imZoom != null)
        imZoom.Dispose();
      imZoom = null;
      if (theBitmap != null)
        theBitmap.Dispose();
      theBitmap = null;
      if (theGraphics != null)
        theGraphics.Dispose();
      theGraphics = null;
      if (penTool != null)
        penTool.Dispose();
      penTool = null;
      if (brushGreen != null)
        brushGreen.Dispose();
      brushGreen = null;
      if (brushRed != null)
        brushRed.Dispose();
      brushRed = null;
      if (brushBlue != null)
        brushBlue.Dispose();
      brushBlue = null;
      if (brushtool != null)
        brushtool.Dispose();
      if (sf != null)
        sf.Dispose();
      if (sf2 != null)
        sf2.Dispose();
      sf2 = null;
      if(greenPen != null)
        greenPen.Dispose();
      if (redPen != null)
        redPen.Dispose();
      if (bluePen != null)
        bluePen.Dispose();
      if (myPen != null)
        myPen.Dispose();
      if (CrossPen != null)
        CrossPen.Dispose();
      if (penMeas != null)
        penMeas.Dispose();
      penMeas = null;
      // The coordinate and undo/redo lists are only emptied here, not set to null.
      if (MouseCoordsList != null)
        MouseCoordsList.Clear();
      if (RectangleCoordsList != null)
        RectangleCoordsList.Clear();

      if (UndoList != null)
        UndoList.Clear();
      if (RedoList != null)
        RedoList.Clear();

      bmpZoom = null;
      bmpMove = null;
      bmpClear = null;
      // The base class call comes after all cleanup.
      base.OnHandleDestroyed(e);
    }
  }
}
