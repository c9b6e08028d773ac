/*
 * Extends the DXF drawing control with geometry tests, chain selection of drawing elements and
 * paint-time overlays. SetClickNextPoint reads and rewrites fDxfTextGraph's two parallel selection
 * lists: the object indices, and a flag per entry giving the direction each element is walked.
 * Every step adds or removes one entry in each list, and CalcGraphObjectList then rebuilds the
 * view. The public DrawGridLines chooses the grid mode: with GridLinesDrawAfterPaint set, the
 * overload taking PaintEventArgs draws the grid over the client area, otherwise the grid is baked
 * into the graph bitmap. Both grid paths lazily create the shared grid pen, brush and font, and
 * the selection rectangle and zoom path share penCross.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using View = System.Collections.ObjectModel.ReadOnlyCollection<System.Windows.Forms.Control>;

using TelmeDor;
using static TelmeDor.DxfConverter;

namespace WelvoNia
{
    public partial class FDXFcontrol : TelmeDor.TouchEventControl
    {
        /// <summary>
        /// Két kor ütközését számolja ki
        /// </summary>
        /// <param name="circle1">első kor</param>
        /// <param name="circle2">másodk kro</param>
        private bool intersects(CircleType circle1, CircleType circle2)
        {
            // Hold the two crossing points; each rejecting branch sets them to NaN.
            PointF point1, point2;
            // Euclidean distance between the centers, from the x and y differences.
            double d = circle1.x - circle2.x;
            double yd = circle1.y - circle2.y;
            double centerDistance = Math.Sqrt(d * d + yd * yd);
            // The circles are apart: the centers are farther apart than the sum of the radii, so
            // they cannot meet. Circles touching from outside, with a distance equal to the sum,
            // fall through and count as intersecting.
            if (centerDistance > (circle1.r + circle2.r))
            {
                point1 = new PointF(float.NaN, float.NaN);
                point2 = new PointF(float.NaN, float.NaN);
                return false;
            }
            // One circle lies wholly inside the other. Concentric circles with different radii
            // also end here, because their distance of 0 is less than the radius difference.
            if (centerDistance < Math.Abs(circle1.r - circle2.r))
            {
                point1 = new PointF(float.NaN, float.NaN);
                point2 = new PointF(float.NaN, float.NaN);
                return false;
            }
            // Concentric equal circles coincide and have no finite pair of crossings. After this
            // check centerDistance is above zero, so the divisions below never divide by zero.
            if ((centerDistance == 0) && (circle1.r == circle2.r))
            {
                point1 = new PointF(float.NaN, float.NaN);
                point2 = new PointF(float.NaN, float.NaN);
                return false;
            }
            // a is the distance from circle1's center, along the center line, to the foot of the
            // common chord (law of cosines). Example: centers (0,0) and (8,0), both radii 5: a =
            // (25 - 25 + 64) / 16 = 4.
            double a = ((circle1.r * circle1.r) - (circle2.r * circle2.r) + (centerDistance * centerDistance)) / (2.0 * centerDistance);
            // b is half the chord length, by Pythagoras on circle1's radius and a; in the example
            // sqrt(25 - 16) = 3.
            double b = Math.Sqrt((circle1.r * circle1.r) -( a * a));
            // (x, y) is the chord's foot point, a units from circle1's center toward circle2's
            // center; the example gives (4, 0).
            double x = circle1.x + (a * (circle2.x - circle1.x) / centerDistance);
            double y = circle1.y + (a * (circle2.y - circle1.y) / centerDistance);
            // The crossings lie b away from the foot on either side, along the center line turned
            // by 90 degrees; the example gives (4, -3) here and (4, 3) on the next line.
            point1 = new PointF((float)(x + (b * (circle2.y - circle1.y) / centerDistance)), (float)(y - (b * (circle2.x - circle1.x) / centerDistance)));
            point2 = new PointF((float)(x - (b * (circle2.y - circle1.y) / centerDistance)), (float)(y + (b * (circle2.x - circle1.x) / centerDistance)));
            return true;
        }
        /// <summary>
        /// Segment rectangle intersect
        /// </summary>
        /// <param name="a_rectangleMinX">Rectangle minimum x</param>
        /// <param name="a_rectangleMinY">Rectangle minimum y</param>
        /// <param name="a_rectangleMaxX">Rectangle maximum x</param>
        /// <param name="a_rectangleMaxY">Rectangle maximum y</param>
        /// <param name="a_p1x">Segment 1 start x</param>
        /// <param name="a_p1y">Segment 1 start y</param>
        /// <param name="a_p2x">Segment 2 end x</param>
        /// <param name="a_p2y">Segment 2 end y</param>
        /// <returns>true if there is an intersection</returns>
        /// <see>http://perldoc.perl.org/Graphics/RasterHelper.html</see>
        /// <see>http://www.cs.helsinki.fi/group/goa/mallinnus/lines/liang.html</see>
        private bool SegmentIntersectRectangle(double a_rectangleMinX, double a_rectangleMinY,double a_rectangleMaxX, double a_rectangleMaxY,double a_p1x, double a_p1y, double a_p2x, double a_p2y)
        {

            // Clipping runs in two passes. First the segment's x span is clipped to the
            // rectangle's x range, then the line's y values over that clipped span are clipped to
            // the y range. The segment meets the rectangle only if both ranges stay non-empty.
            double minX = a_p1x;
            double maxX = a_p2x;
            // Orders the endpoints so that minX <= maxX whichever way the segment runs.
            if (a_p1x > a_p2x)
            {
                minX = a_p2x;
                maxX = a_p1x;
            }
            if (maxX > a_rectangleMaxX)
            {
                maxX = a_rectangleMaxX;
            }
            if (minX < a_rectangleMinX)
            {
                minX = a_rectangleMinX;
            }
            // No overlap in x: the segment lies wholly left or right of the rectangle. Equal
            // bounds, a segment touching an edge, still count as overlap.
            if (minX > maxX)
            {
                return false;
            }

            // A near-vertical segment keeps its endpoint y values, because the slope would mean
            // dividing by almost zero.
            double minY = a_p1y;
            double maxY = a_p2y;
            double dx = a_p2x - a_p1x;
            // An x difference of 1e-7 or less counts as vertical.
            if (Math.Abs(dx) > 0.0000001)
            {
                // The line y = m*x + b through both endpoints is evaluated at the clipped x ends.
                // Example: rectangle 0..10 by 0..10 and segment (-5,0)-(5,20): x clips to 0..5, m
                // = 2 and b = 10, so y runs 10..20, clips to 10..10 and the result is true at the
                // corner (0,10).
                double m = (a_p2y - a_p1y) / dx;
                double b = a_p1y - (m * a_p1x);
                minY = (m * minX) + b;
                maxY = (m * maxX) + b;
            }

            // A falling line gives minY above maxY at the clipped ends, so the pair is swapped
            // before clipping.
            if (minY > maxY)
            {
                double tmp = maxY;
                maxY = minY;
                minY = tmp;
            }

            if (maxY > a_rectangleMaxY)
            {
                maxY = a_rectangleMaxY;
            }
            if (minY < a_rectangleMinY)
            {
                minY = a_rectangleMinY;
            }

            // Empty y range: over the shared x span the line passes wholly above or below the
            // rectangle.
            if (minY > maxY)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// KOvetkozo illeszkedő pont keresése the fontos pont akkor ha a furolista mukodik
        /// </summary>
        /// <param name="next">keresuank e ele vagy a mellete</param>
        /// <param name="bPolyCont">ha igaz akkor a mellette nem keres</param>
        private bool SetClickNextPoint(bool next, bool bPolyCont)
        {
            // With next true the chain is extended; with next false its last element is replaced.
            // The chain is GraphSelectListIndex together with the parallel flags in
            // GraphSelectList, where true means the element runs from StartPoint to EndPoint. The
            // free end of the chain is therefore EndPoint for a true flag and StartPoint for a
            // false one. The search takes the first unselected, visible element whose start or end
            // lies within minToleranceValue of that free end on both axes.
            try
            {
                // Nothing is selected, so there is no free end to continue from.
                if (fDxfTextGraph == null || this.fDxfTextGraph.GraphSelectListIndex.Count == 0)
                {
                    return false;
                }

                // j is the last chained element and forward is its direction flag. Both lists are
                // read at the same position, so their lengths have to stay equal.
                int j = this.fDxfTextGraph.GraphSelectListIndex[this.fDxfTextGraph.GraphSelectListIndex.Count - 1];
                bool forward = this.fDxfTextGraph.GraphSelectList[this.fDxfTextGraph.GraphSelectList.Count - 1];
                double x;
                double y;
                if (next)
                {
                    if (forward)
                    {
                        x = this.fDxfTextGraph.GraphObjectList[j].EndPoint.X;
                        y = this.fDxfTextGraph.GraphObjectList[j].EndPoint.Y;
                    }
                    else
                    {
                        x = this.fDxfTextGraph.GraphObjectList[j].StartPoint.X;
                        y = this.fDxfTextGraph.GraphObjectList[j].StartPoint.Y;
                    }
                }
                else
                {
                    // Replacing needs an element before the last one, because the replacement
                    // attaches at that previous element's free end.
                    if (this.fDxfTextGraph.GraphSelectList.Count < 2)
                    {
                        return false;
                    }
                    int prevIndex = this.fDxfTextGraph.GraphSelectListIndex[this.fDxfTextGraph.GraphSelectListIndex.Count - 2];
                    forward = this.fDxfTextGraph.GraphSelectList[this.fDxfTextGraph.GraphSelectList.Count - 2];
                    if (forward)
                    {
                        x = this.fDxfTextGraph.GraphObjectList[prevIndex].EndPoint.X;
                        y = this.fDxfTextGraph.GraphObjectList[prevIndex].EndPoint.Y;
                    }
                    else
                    {
                        x = this.fDxfTextGraph.GraphObjectList[prevIndex].StartPoint.X;
                        y = this.fDxfTextGraph.GraphObjectList[prevIndex].StartPoint.Y;
                    }
                    // When the previous element is a polyline segment in the middle of its run
                    // (PolyIndex neither 0 nor CtrlNum), the search point moves back to where that
                    // run joined the chain.
                    if ((bPolyCont == true) && (this.fDxfTextGraph.GraphObjectList[prevIndex].PolyIndex > -1))
                    {
                        int Prob = this.fDxfTextGraph.GraphObjectList[prevIndex].PolyIndex;
                        int CtrlNum = this.fDxfTextGraph.GraphObjectList[prevIndex].SplineDef.CtrlNum;
                        if (!((Prob == 0) || (Prob == CtrlNum)))
                        {

                            int index2 = prevIndex;
                            bool directionKnown = false;
                            // Same polyline here means only a PolyIndex of 0 or more and an equal
                            // CtrlNum.
                            bool lastInPoly = (this.fDxfTextGraph.GraphObjectList[j].PolyIndex >= 0) && (this.fDxfTextGraph.GraphObjectList[j].SplineDef.CtrlNum == CtrlNum);
                            bool polyAscending = true;
                            if (lastInPoly)
                            {
                                if (this.fDxfTextGraph.GraphObjectList[index2].PolyIndex != Prob)
                                {
                                    directionKnown = true;
                                }
                                if (directionKnown)
                                {
                                    polyAscending = this.fDxfTextGraph.GraphObjectList[index2].PolyIndex < Prob;
                                }
                            }
                            // Walks the chain backwards from the previous element. The first
                            // earlier segment with the same CtrlNum and a different PolyIndex
                            // fixes the direction: a smaller PolyIndex means the run was chained
                            // in ascending order.
                            for (int i = this.fDxfTextGraph.GraphSelectListIndex.Count - 2; i >= 0; i--)
                            {
                                index2 = this.fDxfTextGraph.GraphSelectListIndex[i];
                                if (!directionKnown)
                                {
                                    if ((this.fDxfTextGraph.GraphObjectList[index2].PolyIndex >= 0) && (this.fDxfTextGraph.GraphObjectList[index2].SplineDef.CtrlNum == CtrlNum))
                                    {
                                        if (this.fDxfTextGraph.GraphObjectList[index2].PolyIndex != Prob)
                                        {
                                            directionKnown = true;
                                        }
                                        if (directionKnown)
                                        {
                                            polyAscending = this.fDxfTextGraph.GraphObjectList[index2].PolyIndex < Prob;
                                        }
                                    }
                                }
                                // The run's first chained segment has PolyIndex 0 when ascending
                                // and CtrlNum when descending. polyAscending stays true until the
                                // direction is known.
                                if ((polyAscending && (this.fDxfTextGraph.GraphObjectList[index2].PolyIndex == 0)) || ((!polyAscending && (this.fDxfTextGraph.GraphObjectList[index2].PolyIndex == CtrlNum))))
                                {
                                    // The entry chained just before the run gives the search
                                    // point. If the run begins the chain (i is 0), the run's first
                                    // segment gives it instead.
                                    if (i > 0)
                                    {
                                        index2 = this.fDxfTextGraph.GraphSelectListIndex[--i];
                                    }
                                    forward = this.fDxfTextGraph.GraphSelectList[i];
                                    if (forward)
                                    {
                                        x = this.fDxfTextGraph.GraphObjectList[index2].EndPoint.X;
                                        y = this.fDxfTextGraph.GraphObjectList[index2].EndPoint.Y;
                                    }
                                    else
                                    {
                                        x = this.fDxfTextGraph.GraphObjectList[index2].StartPoint.X;
                                        y = this.fDxfTextGraph.GraphObjectList[index2].StartPoint.Y;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
                // result records whether any element was attached. x and y hold the free end being
                // matched.
                bool result = false;
                int index = 0;
                int probe = 0;
                int stepsWithoutMatch = 0;
                double dy = 0.0;
                // Probes start at j + 1 and wrap by modulo, so the scan begins just after the last
                // element and goes round the list. stepsWithoutMatch ends it after one full round;
                // the squared count is only an upper bound. Example: 5 objects and j = 3: indices
                // 4, 0, 1, 2, 3 and 4 are probed, then stepsWithoutMatch reaches 6 and the search
                // ends. With a single object no probe runs.
                int probeLimit = this.fDxfTextGraph.GraphObjectList.Count * this.fDxfTextGraph.GraphObjectList.Count;
                for (probe = j + 1; probe < probeLimit; probe++)
                {
                    stepsWithoutMatch++;
                    index = probe % this.fDxfTextGraph.GraphObjectList.Count;
                    // An element already in the chain is never added again.
                    if (!this.fDxfTextGraph.GraphSelectListIndex.Contains(index))
                    {
                        // Elements on hidden layers are skipped. The round limit is checked here
                        // too, because continue bypasses the check at the end of the loop.
                        if (this.fDxfTextGraph.GraphObjectList[index].Layer != null)
                        {
                            if (LayerList[this.fDxfTextGraph.GraphObjectList[index].Layer].Visible == false)
                            {
                                if (stepsWithoutMatch > this.fDxfTextGraph.GraphObjectList.Count)
                                {
                                    break;
                                }
                                continue;
                            }
                        }
                        double dx = x - this.fDxfTextGraph.GraphObjectList[index].StartPoint.X;
                        dy = y - this.fDxfTextGraph.GraphObjectList[index].StartPoint.Y;

                        #region QQQQQ
                        // Start point at the free end: the element is chained forward (flag true)
                        // and its EndPoint becomes the new free end. This test runs first, so an
                        // element with both ends at the point is taken forward.
                        if (Math.Abs(dx) < minToleranceValue && Math.Abs(dy) < minToleranceValue)
                        {
                            stepsWithoutMatch = 0;
                            // Replacing: the last entry is removed from both lists before the new
                            // one is added. If it was a polyline segment and entries remain, its
                            // index is passed to DelPolyLineIndexsFromSelectList.
                            if (!next)
                            {
                                int removed = this.fDxfTextGraph.GraphSelectListIndex[this.fDxfTextGraph.GraphSelectListIndex.Count - 1];
                                this.fDxfTextGraph.GraphSelectListIndex.RemoveAt(this.fDxfTextGraph.GraphSelectListIndex.Count - 1);
                                this.fDxfTextGraph.GraphSelectList.RemoveAt(this.fDxfTextGraph.GraphSelectList.Count - 1);
                                if ((bPolyCont == true) && 
                                    (this.fDxfTextGraph.GraphObjectList[removed].PolyIndex > -1) &&
                                    (this.fDxfTextGraph.GraphSelectListIndex.Count > 0))
                                {
                                    DelPolyLineIndexsFromSelectList(removed);

                                }
                                
                            }
                            this.fDxfTextGraph.GraphSelectListIndex.Add(index);
                            this.fDxfTextGraph.GraphSelectList.Add(true);
                            x = this.fDxfTextGraph.GraphObjectList[index].EndPoint.X;
                            y = this.fDxfTextGraph.GraphObjectList[index].EndPoint.Y;
                            result = true;
                            // With bPolyCont, a matched polyline segment pulls in its neighbours
                            // in the object list while their PolyIndex steps by one with the list
                            // position. From PolyIndex 0 the walk goes up to CtrlNum, from CtrlNum
                            // it goes down to 0, and from a middle segment it follows forward, the
                            // flag of the element searched from.
                            if ((this.fDxfTextGraph.GraphObjectList[index].PolyIndex > -1) & (bPolyCont == true))
                            {
                                int polyIndex = this.fDxfTextGraph.GraphObjectList[index].PolyIndex;
                                int polyEnd = this.fDxfTextGraph.GraphObjectList[index].SplineDef.CtrlNum;
                                if (polyIndex == 0)
                                {
                                    // Example: a match at index 10 with PolyIndex 0 and CtrlNum 3
                                    // adds entries 11, 12 and 13 if their PolyIndex values are 1,
                                    // 2 and 3, and the walk stops at 3.
                                    for (int polyItem = index + 1; polyItem < this.fDxfTextGraph.GraphObjectList.Count; polyItem++)
                                    {
                                        if (this.fDxfTextGraph.GraphObjectList[polyItem].PolyIndex != ((polyItem - index) + polyIndex))
                                        {
                                            break;
                                        }
                                        this.fDxfTextGraph.GraphSelectListIndex.Add(polyItem);
                                        this.fDxfTextGraph.GraphSelectList.Add(true);
                                        x = this.fDxfTextGraph.GraphObjectList[polyItem].EndPoint.X;
                                        y = this.fDxfTextGraph.GraphObjectList[polyItem].EndPoint.Y;
                                        if (this.fDxfTextGraph.GraphObjectList[polyItem].PolyIndex == polyEnd)
                                        {
                                            break;
                                        }
                                    }
                                }
                                else if (polyIndex == polyEnd)
                                {
                                    // Walking down, the expected PolyIndex at polyItem is
                                    // polyIndex minus the distance back. A CtrlNum 3 segment at
                                    // index 20 pulls in 19, 18 and 17 with values 2, 1 and 0.
                                    for (int polyItem = index - 1; polyItem >= 0; polyItem--)
                                    {
                                        if (this.fDxfTextGraph.GraphObjectList[polyItem].PolyIndex != ((polyItem - index) + polyIndex))
                                        {
                                            break;
                                        }
                                        this.fDxfTextGraph.GraphSelectListIndex.Add(polyItem);
                                        this.fDxfTextGraph.GraphSelectList.Add(true);
                                        x = this.fDxfTextGraph.GraphObjectList[polyItem].EndPoint.X;
                                        y = this.fDxfTextGraph.GraphObjectList[polyItem].EndPoint.Y;
                                        if (this.fDxfTextGraph.GraphObjectList[polyItem].PolyIndex == 0)
                                        {
                                            break;
                                        }
                                    }
                                }
                                else if (forward)
                                {
                                    for (int polyItem = index + 1; polyItem < this.fDxfTextGraph.GraphObjectList.Count; polyItem++)
                                    {
                                        if (this.fDxfTextGraph.GraphObjectList[polyItem].PolyIndex != ((polyItem - index) + polyIndex))
                                        {
                                            break;
                                        }
                                        this.fDxfTextGraph.GraphSelectListIndex.Add(polyItem);
                                        this.fDxfTextGraph.GraphSelectList.Add(true);
                                        x = this.fDxfTextGraph.GraphObjectList[polyItem].EndPoint.X;
                                        y = this.fDxfTextGraph.GraphObjectList[polyItem].EndPoint.Y;
                                        if (this.fDxfTextGraph.GraphObjectList[polyItem].PolyIndex == polyEnd)
                                        {
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    for (int polyItem = index - 1; polyItem >= 0; polyItem--)
                                    {
                                        if (this.fDxfTextGraph.GraphObjectList[polyItem].PolyIndex != ((polyItem - index) + polyIndex))
                                        {
                                            break;
                                        }
                                        this.fDxfTextGraph.GraphSelectListIndex.Add(polyItem);
                                        this.fDxfTextGraph.GraphSelectList.Add(true);
                                        x = this.fDxfTextGraph.GraphObjectList[polyItem].EndPoint.X;
                                        y = this.fDxfTextGraph.GraphObjectList[polyItem].EndPoint.Y;
                                        if (this.fDxfTextGraph.GraphObjectList[polyItem].PolyIndex == 0)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                            // One match per call; the search ends here.
                            break;
                        }
                        #endregion

                        // No start-point match, so the end point is tested. A match chains the
                        // element backward (flag false) and its StartPoint becomes the free end.
                        dx = x - this.fDxfTextGraph.GraphObjectList[index].EndPoint.X;
                        dy = y - this.fDxfTextGraph.GraphObjectList[index].EndPoint.Y;
                        #region QQQQQ
                        if (Math.Abs(dx) < minToleranceValue && Math.Abs(dy) < minToleranceValue)
                        {
                            stepsWithoutMatch = 0;
                            if (!next)
                            {
                                int removed = this.fDxfTextGraph.GraphSelectListIndex[this.fDxfTextGraph.GraphSelectListIndex.Count - 1];
                                this.fDxfTextGraph.GraphSelectListIndex.RemoveAt(this.fDxfTextGraph.GraphSelectListIndex.Count - 1);
                                this.fDxfTextGraph.GraphSelectList.RemoveAt(this.fDxfTextGraph.GraphSelectList.Count - 1);
                                if ((bPolyCont == true) && 
                                    (this.fDxfTextGraph.GraphObjectList[removed].PolyIndex > -1) &&
                                    (this.fDxfTextGraph.GraphSelectListIndex.Count > 0))
                                {
                                    DelPolyLineIndexsFromSelectList(removed);
                                }
                            }
                            this.fDxfTextGraph.GraphSelectListIndex.Add(index);
                            this.fDxfTextGraph.GraphSelectList.Add(false);
                            x = this.fDxfTextGraph.GraphObjectList[index].StartPoint.X;
                            y = this.fDxfTextGraph.GraphObjectList[index].StartPoint.Y;
                            result = true;
                            // The same polyline expansion as for a start-point match, with every
                            // added entry flagged false.
                            if ((this.fDxfTextGraph.GraphObjectList[index].PolyIndex > -1) & (bPolyCont == true))
                            {
                                int polyIndex = this.fDxfTextGraph.GraphObjectList[index].PolyIndex;
                                int polyEnd = this.fDxfTextGraph.GraphObjectList[index].SplineDef.CtrlNum;
                                if (polyIndex == 0)
                                {
                                    for (int polyItem = index + 1; polyItem < this.fDxfTextGraph.GraphObjectList.Count; polyItem++)
                                    {
                                        if (this.fDxfTextGraph.GraphObjectList[polyItem].PolyIndex != ((polyItem - index) + polyIndex))
                                        {
                                            break;
                                        }
                                        this.fDxfTextGraph.GraphSelectListIndex.Add(polyItem);
                                        this.fDxfTextGraph.GraphSelectList.Add(false);
                                        x = this.fDxfTextGraph.GraphObjectList[polyItem].EndPoint.X;
                                        y = this.fDxfTextGraph.GraphObjectList[polyItem].EndPoint.Y;
                                        if (this.fDxfTextGraph.GraphObjectList[polyItem].PolyIndex == polyEnd)
                                        {
                                            break;
                                        }
                                    }
                                }
                                else if (polyIndex == polyEnd)
                                {
                                    for (int polyItem = index - 1; polyItem >= 0; polyItem--)
                                    {
                                        if (this.fDxfTextGraph.GraphObjectList[polyItem].PolyIndex != ((polyItem - index) + polyIndex))
                                        {
                                            break;
                                        }
                                        this.fDxfTextGraph.GraphSelectListIndex.Add(polyItem);
                                        this.fDxfTextGraph.GraphSelectList.Add(false);
                                        x = this.fDxfTextGraph.GraphObjectList[polyItem].EndPoint.X;
                                        y = this.fDxfTextGraph.GraphObjectList[polyItem].EndPoint.Y;
                                        if (this.fDxfTextGraph.GraphObjectList[polyItem].PolyIndex == 0)
                                        {
                                            break;
                                        }
                                    }
                                }
                                else if (forward)
                                {
                                    for (int polyItem = index + 1; polyItem < this.fDxfTextGraph.GraphObjectList.Count; polyItem++)
                                    {
                                        if (this.fDxfTextGraph.GraphObjectList[polyItem].PolyIndex != ((polyItem - index) + polyIndex))
                                        {
                                            break;
                                        }
                                        this.fDxfTextGraph.GraphSelectListIndex.Add(polyItem);
                                        this.fDxfTextGraph.GraphSelectList.Add(false);
                                        x = this.fDxfTextGraph.GraphObjectList[polyItem].EndPoint.X;
                                        y = this.fDxfTextGraph.GraphObjectList[polyItem].EndPoint.Y;
                                        if (this.fDxfTextGraph.GraphObjectList[polyItem].PolyIndex == polyEnd)
                                        {
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    for (int polyItem = index - 1; polyItem >= 0; polyItem--)
                                    {
                                        if (this.fDxfTextGraph.GraphObjectList[polyItem].PolyIndex != ((polyItem - index) + polyIndex))
                                        {
                                            break;
                                        }
                                        this.fDxfTextGraph.GraphSelectListIndex.Add(polyItem);
                                        this.fDxfTextGraph.GraphSelectList.Add(false);
                                        x = this.fDxfTextGraph.GraphObjectList[polyItem].EndPoint.X;
                                        y = this.fDxfTextGraph.GraphObjectList[polyItem].EndPoint.Y;
                                        if (this.fDxfTextGraph.GraphObjectList[polyItem].PolyIndex == 0)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                            break;
                        }
                        #endregion

                        // Stops once every object is in the chain, since nothing is left to
                        // attach.
                        if (this.fDxfTextGraph.GraphSelectListIndex.Count == this.fDxfTextGraph.GraphObjectList.Count)
                        {
                            break;
                        }
                    }
                    // More probes than objects since the last reset means a full round without a
                    // match.
                    if (stepsWithoutMatch > this.fDxfTextGraph.GraphObjectList.Count)
                    {
                        break;
                    }
                }
                // Any change to the chain has CalcGraphObjectList rebuild the drawing. A failed
                // extension tells the user there is no further element, while a failed replacement
                // only returns false.
                if (result)
                {
                    CalcGraphObjectList(true, true, false);
                }
                else if (next)
                {
                    TelmeDor.VELRETORMessageBox.Show(this, FDXFConvert_Language.WindowElementNoMore);
                }
                return result;
            }
            catch (Exception e)
            {
                // Errors are logged as event 902 and false is returned; list changes made before
                // the exception stay in place.
                TelmeDor.VELRETOREventClass.EventSetMsgFromCSharpFire(0, TelmeDor.VELRETOREventClass.LogLevel.Error, 902, "DxfControl SetClickNextPoint: " + e.Message);
            }
            return false;
        }
        /// <summary>
        /// időzítő a zoomacioa szabályzása miatt
        /// </summary>
        /// <param name="sender">küldöő</param>
        /// <param name="e">esemény</param>
        private void timerZoom_Tick(object sender, EventArgs e)
        {
            // One-shot: the timer switches itself off before asking for a repaint, so each start
            // produces a single Invalidate.
            timerZoom.Enabled = false;
            this.Invalidate();
        }
        /// <summary>
        /// Grid vonalak rajzoltatása
        /// </summary>
        public void DrawGridLines()
        {
            // Paint-time mode: only the shared pen, brush and font are created on first use and a
            // repaint is requested. The lines are drawn by the PaintEventArgs overload.
            if (GridLinesDrawAfterPaint == true)
            {
                // gridPen alone guards the creation of all three objects, in this method and in
                // the paint overload.
                if (gridPen == null)
                {
                    gridPen = new Pen(SystemColors.Control);
                    myGridText = new SolidBrush(SystemColors.WindowText);
                    fontGrid = new Font("Arial",8, FontStyle.Regular);
                }
                this.Invalidate();
                return;
            }
            // Bitmap mode: the graph draws the grid into its own bitmap, which becomes the
            // control's buffer before the repaint.
            if (VisibleGridLines)
            {
                if (this.fDxfTextGraph != null)
                {

                    this.fDxfTextGraph.DrawGridlines();
                    this.bitmapBuffer0 = fDxfTextGraph.GetBitmap();
                    this.Invalidate();
                }
            }
            else
            {
                // Grid off: the graph picture is rebuilt through CalcGraphObjectListOnlyGraph.
                CalcGraphObjectListOnlyGraph();
            }
        }
        /// <summary>
        /// Rajzoláshoz rajzolauk rácsot de csak akkor ha a puhuzássorán nem csak a paint eseményből jutunk el hozzá.
        /// </summary>
        /// <param name="e">Paint esemény PainEventArgs</param>
        private void DrawGridLines(PaintEventArgs e)
        {
            // Draws only in paint-time mode; in bitmap mode the grid is already part of the
            // buffer.
            if (GridLinesDrawAfterPaint == false)
            {
                return;
            }
            // A zero ratio would make the pixel-to-drawing conversion divide by zero, so no grid
            // is drawn.
            if ((this.fDxfTextGraph != null) && (this.fDxfTextGraph.GetRatio != 0.0))
            {
                if (gridPen == null)
                {
                    gridPen = new Pen(SystemColors.Control);
                    myGridText = new SolidBrush(SystemColors.WindowText);
                    fontGrid = new Font("Arial", 8, FontStyle.Regular);
                }
                // The margins center the drawing's extent, (max - min) * ratio pixels, in the
                // client area. The next lines invert screen = (value - min) * ratio + margin +
                // zoom offset.
                double marginX = (this.ClientSizeMain.Width - ((this.fDxfTextGraph.maxX - this.fDxfTextGraph.minX) * this.fDxfTextGraph.GetRatio)) / 2.0;
                double marginY = (this.ClientSizeMain.Height - ((this.fDxfTextGraph.maxY - this.fDxfTextGraph.minY) * this.fDxfTextGraph.GetRatio)) / 2.0;
                DoublePoint pt;
                // pt is the drawing coordinate at the client's pixel (0,0), taken relative to
                // OrigoPoint. The zoom offset is subtracted for X but added for Y.
                pt.X = (((0.0 - fDxfTextGraph.GetZoomOffsetX) - marginX) / this.fDxfTextGraph.GetRatio) +
                    this.fDxfTextGraph.minX;
                pt.Y = (((0.0 + fDxfTextGraph.GetZoomOffsetY) - marginY) / this.fDxfTextGraph.GetRatio) +
                    this.fDxfTextGraph.minY;
                pt.X -= this.fDxfTextGraph.OrigoPoint.X;
                pt.Y -= this.fDxfTextGraph.OrigoPoint.Y;
                DoublePoint ptEnd;
                // ptEnd applies the same conversion at the client's width and height. The row
                // labels treat ptEnd.Y as the value of the first row from the top and count down
                // from it.
                ptEnd.X = (((this.ClientSizeMain.Width - fDxfTextGraph.GetZoomOffsetX) - marginX) /
                    this.fDxfTextGraph.GetRatio) + this.fDxfTextGraph.minX;
                ptEnd.Y = (((this.ClientSizeMain.Height + fDxfTextGraph.GetZoomOffsetY) - marginY) /
                    this.fDxfTextGraph.GetRatio) + this.fDxfTextGraph.minY;
                ptEnd.X -= this.fDxfTextGraph.OrigoPoint.X;
                ptEnd.Y -= this.fDxfTextGraph.OrigoPoint.Y;
                // d is the visible drawing width; dividing it by the pixel width gives the units
                // per pixel that set the grid spacing.
                double d = ptEnd.X - pt.X;
                double unitsPerPixel = 0.0;
                double gridStep = 1.0;
                float left = 10f;
                float y = 10f;
                float stepPixels = 20f;
                int resultA = 0;
                int resultB = 0;
                double firstMajorX = 0.0;
                double firstMajorY = 0.0;
                double gridValue = 0.0;
                if (this.ClientSizeMain.Width > 0)
                {
                    // rawStep is the drawing distance covered by 20 pixels. The grid step is
                    // derived from it as a power of ten times 0.4, 1, 2, 4 or 10.
                    unitsPerPixel = d / ((double)this.ClientSizeMain.Width);
                    double rawStep = 20.0 * unitsPerPixel;
                    // The power of ten is read from the ten-decimal text. index is -1 if nfi
                    // writes no '.', and then the default step values below stay in force.
                    string str = rawStep.ToString("F10", nfi);
                    int index = str.IndexOf(".");
                    if (index > -1)
                    {
                        double magnitude = 1.0;
                        if (rawStep >= 1.0)
                        {
                            // Example: rawStep 37.5 prints as 37.5000000000; the point is at index
                            // 2, so magnitude is 10.
                            magnitude = Math.Pow(10.0, index - 1);
                        }
                        else
                        {
                            // Counts characters up to the first non-zero digit after the point.
                            // Example: 0.0375 prints as 0.0375000000, the count stops at the '3'
                            // with digitCount 3, so magnitude is 0.01.
                            int digitCount = 0;
                            foreach (char ch in str)
                            {
                                if ((digitCount > index) && (ch != '0'))
                                {
                                    break;
                                }
                                digitCount++;
                            }
                            magnitude = Math.Pow(10.0, (-digitCount + 1));
                        }
                        double fineStep = magnitude * 1.0;
                        double midStep = magnitude * 2.0;
                        double coarseStep = magnitude * 4.0;
                        // Candidate steps of 1, 2 and 4 times magnitude are judged by pixel
                        // spacing, step / unitsPerPixel. If 4x is under 50 px, 4x is used when
                        // over 10 px and 10x otherwise. Otherwise 2x is used when between 10 and
                        // 50 px, else 1x, reduced to 0.4x when under 10 px. Example: 1.875 units
                        // per pixel and magnitude 10: 4x is 40 units, about 21.3 px, so gridStep
                        // is 40.
                        if ((coarseStep / unitsPerPixel) < 50.0)
                        {
                            midStep = magnitude * 10.0;
                            if ((coarseStep / unitsPerPixel) > 10.0)
                            {
                                gridStep = coarseStep;
                            }
                            else
                            {
                                gridStep = midStep;
                            }
                        }
                        else if (((midStep / unitsPerPixel) < 50.0) && ((midStep / unitsPerPixel) > 10.0))
                        {
                            gridStep = midStep;
                        }
                        else
                        {
                            if ((fineStep / unitsPerPixel) < 10.0)
                            {
                                fineStep = magnitude * 0.4f;
                            }
                            gridStep = fineStep;
                        }
                        // stepPixels is the screen distance between neighbouring grid lines.
                        stepPixels = (float)(gridStep / unitsPerPixel);
                        // firstMajorX becomes the smallest multiple of gridStep that is not left
                        // of pt.X. The int cast truncates toward zero, so a positive value needs
                        // one step more. d ends up zero or negative.
                        d = pt.X - (((int)(pt.X / gridStep)) * gridStep);
                        firstMajorX = pt.X - d;
                        if (firstMajorX < pt.X)
                        {
                            d = pt.X - ((((int)(pt.X / gridStep)) + 1) * gridStep);
                            firstMajorX = pt.X - d;
                        }
                        // resultA is the position, 0 to 4, of the first column whose value is a
                        // multiple of five steps; every fifth line is darker and labelled.
                        // Example: pt.X 103 and gridStep 40: the first line is 120, 3 steps past
                        // 0. Since 0 lies left of pt.X, the major value moves to 200 and resultA =
                        // 5 - 3 = 2, the third column.
                        double majorRestX = firstMajorX - (((int)(firstMajorX / (gridStep * 5.0))) * (gridStep * 5.0));
                        gridValue = majorRestX / gridStep;
                        resultA = Convert.ToInt32(gridValue);
                        firstMajorX -= majorRestX;
                        if (firstMajorX < pt.X)
                        {
                            firstMajorX += gridStep * 5.0;
                            if (resultA < 0)
                            {
                                resultA += 5;
                            }
                            else
                            {
                                resultA = 5 - resultA;
                            }
                        }
                        if (d < 0.0)
                        {
                            d *= -1.0;
                        }
                        if (resultA < 0)
                        {
                            resultA *= -1;
                        }
                        resultA = resultA % 5;
                        // left is the pixel x of the first column, the distance to it converted to
                        // pixels.
                        left = (float)(d / unitsPerPixel);
                        // Rows follow the mirrored rule: firstMajorY is the largest multiple of
                        // gridStep not above ptEnd.Y, with one step less for negative values.
                        // resultB marks which of the first five rows is major.
                        d = ptEnd.Y - (((int)(ptEnd.Y / gridStep)) * gridStep);
                        firstMajorY = ptEnd.Y - d;
                        if (firstMajorY > ptEnd.Y)
                        {
                            d = ptEnd.Y - ((((int)(ptEnd.Y / gridStep)) - 1) * gridStep);
                            firstMajorY = ptEnd.Y - d;
                        }
                        double majorRestY = firstMajorY - (((int)(firstMajorY / (gridStep * 5.0))) * (gridStep * 5.0));
                        gridValue = majorRestY / gridStep;
                        resultB = Convert.ToInt32(gridValue);
                        firstMajorY -= majorRestY;
                        if (firstMajorY > ptEnd.Y)
                        {
                            firstMajorY -= gridStep * 5.0;
                            if (resultB < 0)
                            {
                                resultB += 5;
                            }
                            else
                            {
                                resultB = 5 - resultB;
                            }
                        }
                        if (d < 0.0)
                        {
                            d *= -1.0;
                        }
                        if (resultB < 0)
                        {
                            resultB *= -1;
                        }
                        resultB = resultB % 5;
                        y = (float)(d / unitsPerPixel);
                    }
                }
                // With Config.GetDebug set, the step size and the corner values are printed at the
                // top left.
                if (Config.GetDebug && (this.fontGrid != null))
                {
                    e.Graphics.DrawString((stepPixels.ToString() + " " + gridStep + " " + pt.X + "/" + ptEnd.Y), this.fontGrid, this.myGridText, 10f, 10f);
                }
                this.sf.Alignment = StringAlignment.Far;
                int majorCount = -1;
                float startY = y;
                float x = left;
                float lastLeft = left;
                SizeF getPiecesTextSize = this.fDxfTextGraph.GetPiecesTextSize;
                float textReserve = 0f;
                // At most 100 lines are drawn, unless between 99 and 1000 steps fit; then the
                // count is the number that fits plus one. Each loop also stops at the client edge.
                int lineCount = 100;
                if (stepPixels > 0f)
                {
                    float rowsFit = ((float)this.ClientSizeMain.Height) / stepPixels;
                    if ((rowsFit < 1000f) && (rowsFit > 99f))
                    {
                        lineCount = Convert.ToInt32(rowsFit) + 1;
                    }
                }
                for (int i = 0; i < lineCount; i++)
                {
                    if ((i % 5) == resultB)
                    {
                        majorCount++;
                        this.gridPen.Color = SystemColors.ControlDark;
                    }
                    else
                    {
                        this.gridPen.Color = SystemColors.Control;
                    }
                    // Rows under the pieces-text box at the top right are shortened by its width,
                    // so they do not run through the text.
                    if (y < getPiecesTextSize.Height)
                    {
                        textReserve = getPiecesTextSize.Width;
                    }
                    else
                    {
                        textReserve = 0f;
                    }
                    // Rows are shifted down by topFixHeight, the same offset CheckInWindow uses
                    // for the top of the visible area.
                    e.Graphics.DrawLine(this.gridPen, 0f, y + this.topFixHeight, this.ClientSizeMain.Width - textReserve, y + this.topFixHeight);
                    y += stepPixels;
                    if (y >= this.ClientSizeMain.Height)
                    {
                        break;
                    }
                }
                majorCount = -1;
                this.sf.Alignment = StringAlignment.Center;
                int resultC = 0;
                // rowCount keeps the row limit for the label pass, while lineCount is recomputed
                // for the columns.
                int rowCount = lineCount;
                lineCount = 100;
                if (stepPixels > 0)
                {
                    float colsFit = ((float)this.ClientSizeMain.Width) / stepPixels;
                    if ((colsFit < 1000f) && (colsFit > 99f))
                    {
                        lineCount = Convert.ToInt32(colsFit) + 1;
                    }
                }
                for (int k = 0; k < lineCount; k++)
                {
                    bool isMajor = (k % 5) == resultA;
                    resultC = 0;
                    if (isMajor)
                    {
                        // Major columns stop 11 px above the bottom, leaving room for their
                        // labels.
                        resultC = 11;
                        majorCount++;
                        this.gridPen.Color = SystemColors.ControlDark;
                    }
                    else
                    {
                        this.gridPen.Color = SystemColors.Control;
                    }
                    // Columns under the pieces-text box start below its height.
                    if (left > (this.ClientSizeMain.Width - getPiecesTextSize.Width))
                    {
                        textReserve = getPiecesTextSize.Height;
                    }
                    else
                    {
                        textReserve = 0f;
                    }
                    e.Graphics.DrawLine(this.gridPen, left, topFixHeight + textReserve, left, (float)((this.ClientSizeMain.Height - resultC) + topFixHeight));
                    left += stepPixels;
                    if (left >= this.ClientSizeMain.Width)
                    {
                        break;
                    }
                    // lastLeft ends as the x of the rightmost drawn column; the row labels use it
                    // to clear lines beneath their text.
                    lastLeft = left;
                }
                y = startY;
                left = x;
                majorCount = -1;
                this.sf.Alignment = StringAlignment.Far;
                for (int j = 0; j < rowCount; j++)
                {
                    bool isMajor = (j % 5) == resultB;
                    if (isMajor)
                    {
                        majorCount++;
                    }
                    if (isMajor)
                    {
                        // Row labels count down from firstMajorY by five steps per major row.
                        // Values within one step of zero print as 0, which hides floating-point
                        // remainders.
                        gridValue = firstMajorY - ((majorCount * 5) * gridStep);
                        if ((gridValue < gridStep) && (gridValue > -gridStep))
                        {
                            gridValue = 0.0;
                        }
                        SizeF labelSize = e.Graphics.MeasureString(gridValue.ToString(nfi), fontGrid);
                        // When the right-aligned label would cover the rightmost columns, up to
                        // six of them are overdrawn in white over the label's height, so the text
                        // stays readable.
                        if (lastLeft > (this.ClientSizeMain.Width - labelSize.Width))
                        {
                            int labelTop = Convert.ToInt32(y + topFixHeight);
                            int labelBottom = Convert.ToInt32(y + topFixHeight + labelSize.Height);
                            for (int i = 0; i < 6; i++)
                            {
                                if (!(lastLeft - (i * stepPixels) > (this.ClientSizeMain.Width - labelSize.Width)))
                                {
                                    break;
                                }
                                e.Graphics.DrawLine(Pens.White, lastLeft - (i * stepPixels), (labelTop + 1), lastLeft - (i * stepPixels), (labelBottom - 2));
                            }
                        }
                        e.Graphics.DrawString(gridValue.ToString(nfi), fontGrid, myGridText, this.ClientSizeMain.Width, y + topFixHeight, this.sf);
                    }
                    y += stepPixels;
                    if (y >= this.ClientSizeMain.Height)
                    {
                        break;
                    }
                }
                majorCount = -1;
                this.sf.Alignment = StringAlignment.Center;
                for (int m = 0; m < lineCount; m++)
                {
                    bool isMajor = (m % 5) == resultA;
                    resultC = 0;
                    if (isMajor)
                    {
                        majorCount++;
                    }
                    if (isMajor)
                    {
                        gridValue = firstMajorX + (majorCount * 5 * gridStep);
                        if ((gridValue < gridStep) && (gridValue > -gridStep))
                        {
                            gridValue = 0.0;
                        }
                        e.Graphics.DrawString(gridValue.ToString(nfi), fontGrid, myGridText, left, ((this.ClientSizeMain.Height - 12) + topFixHeight), this.sf);
                    }
                    left += stepPixels;
                    if (left >= this.ClientSizeMain.Width)
                    {
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Rajzolja a zoolmazott területet
        /// </summary>
        private void DrawZoomArea(PaintEventArgs e)
        {
            // The recorded mouse path is drawn as joined segments only once it has more than two
            // points; coordinates are cut to whole pixels.
            if (this.mousePoint.Count > 2)
            {
                for (int i = 1; i < this.mousePoint.Count; i++)
                {
                    e.Graphics.DrawLine(this.penCross, (int)this.mousePoint[i - 1].X, (int)this.mousePoint[i - 1].Y, (int)this.mousePoint[i].X, (int)this.mousePoint[i].Y);
                }
            }
        }
        /// <summary>
        /// Kijelölő téglalap rajzolása 
        /// </summary>
        /// <param name="e">Paint esemény PainEventArgs</param>
        private void DrawSelectRect(PaintEventArgs e)
        {
            // Width and height are signed, because the drag can go left or up from ptStart.
            int rectWidth = this.ptAct.X - this.ptStart.X;
            int rectHeight = this.ptAct.Y - this.ptStart.Y;
            // A zero width or height draws nothing.
            if ((rectWidth != 0) && (rectHeight != 0))
            {
                // penCross is made thick and dashed for the rectangle and set back to 1 px solid
                // afterwards, because DrawZoomArea draws with the same pen.
                this.penCross.Width = 3f;
                this.penCross.DashStyle = DashStyle.Dash;
                // DrawRectangle needs a top-left corner and a positive size, so a negative extent
                // moves the corner by that amount and flips the sign. Example: start (100,100) and
                // current point (60,130) give a 40 by 30 rectangle at (60,100).
                if ((rectWidth < 0) || (rectHeight < 0))
                {
                    int x = 0;
                    int y = 0;
                    if (rectWidth < 0)
                    {
                        x = rectWidth;
                        rectWidth = -1 * rectWidth;
                    }
                    if (rectHeight < 0)
                    {
                        y = rectHeight;
                        rectHeight = -1 * rectHeight;
                    }
                    e.Graphics.DrawRectangle(this.penCross, (this.ptStart.X + x), (this.ptStart.Y + y), rectWidth, rectHeight);
                }
                else
                {
                    e.Graphics.DrawRectangle(this.penCross, this.ptStart.X, this.ptStart.Y, rectWidth, rectHeight);
                }
                this.penCross.Width = 1f;
                this.penCross.DashStyle = DashStyle.Solid;
            }
        }
        /// <summary>
        /// Ellenőrzi, hogy a szakasz belelóghat-e a látható ablakba
        /// </summary>
        private bool CheckInWindow(int SPX, int SPY, int EPX, int EPY)
        {
            // Quick rejection for a segment in screen pixels. The visible area spans x from 0 to
            // ClientSizeMain.Width and y from topFixHeight to Height + topFixHeight. A segment
            // with an endpoint outside is rejected only when both endpoints lie beyond the same
            // edge; otherwise it may still cross the area and true is returned. Example: x values
            // -10 and -5 reject, while -10 and 20 pass the x test.
            if ((((SPX < 0) || (SPY < this.topFixHeight)) ||
                ((EPX < 0) || (EPY < this.topFixHeight))) ||
                ((((SPX > this.ClientSizeMain.Width) ||
                (SPY > (this.ClientSizeMain.Height + this.topFixHeight))) ||
                (EPX > this.ClientSizeMain.Width)) || 
                (EPY > (this.ClientSizeMain.Height + this.topFixHeight))))
            {
                if (((SPX < 0) && (EPX < 0)) || ((SPY < this.topFixHeight) && (EPY < this.topFixHeight)))
                {
                    return false;
                }
                if (((SPX > this.ClientSizeMain.Width) && (EPX > this.ClientSizeMain.Width)) || ((SPY > (this.ClientSizeMain.Height + this.topFixHeight)) && (EPY > (this.ClientSizeMain.Height + this.topFixHeight))))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
