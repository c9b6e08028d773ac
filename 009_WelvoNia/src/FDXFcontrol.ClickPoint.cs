/*
 * Handles a pick in the DXF view, either a drag box or a single click, against
 * fDxfTextGraph.GraphObjectList, or only the objects listed in GraphVisibleList. A box adds every
 * object it encloses (rightward drag) or touches (leftward drag) to GraphSelectListIndex and
 * GraphSelectList, which hold an object index and its direction flag at the same position. A click
 * takes the first object within a few pixels and notes which end lies nearer. The click then moves
 * Origo2Point in the origin modes, or selects the object and chains its connected neighbours.
 * iLastFound carries each click's result into the next call.
 */
using System;
using System.Collections.Generic;
using Config = TelmeDor.Config;
using DD = TelmeDor.DxfConverter;
using GO = TelmeDor.DxfConverter.GraphObject;
using NCTEvent = TelmeDor.VELRETOREventClass;

namespace WelvoNia
{
    public partial class FDXFcontrol
    {
        /// <summary>
        /// Only the differences endpx - startpx and endpy - startpy are used from the start pixels;
        /// endpx/endpy also give the box end. clickPointX/Y is the start point already in drawing
        /// units. bdraw asks for CalcGraphObjectList to run after the pick.
        /// </summary>
        private void SetClickPoint(int startpx, int startpy, 
            double clickPointX, double clickPointY, 
            int endpx, int endpy, bool bdraw)
        {
            // Only the click path sets foundIndex again, at its end, so after a box pick it stays
            // -1.
            foundIndex = -1;
            // The pick tolerance is 5 screen pixels turned into drawing units by dividing by the
            // zoom ratio; for example, ratio 2.5 gives pd = 2. With ratio 0, pd stays 5 drawing
            // units.
            double pd = 5;
            if (fDxfTextGraph.GetRatio != 0)
            {
                pd /= fDxfTextGraph.GetRatio;
            }
            // index stays -1 until an object is hit. end is reused: first as "is a curve", then as
            // "the nearer point is the end point".
            int index = -1;
            bool end = false;
            GO o;

            double x0 = 0, y0 = 0, x1 = 0, y1 = 0, 
                k, kx, z = 0;

            // Both extents must be nonzero for a box pick, so a purely horizontal or vertical drag
            // falls through to the single-click search at the start point.
            int boxdir = endpx - startpx; // NO Involve the Multiple of ZOOM
            int boxdiry = endpy - startpy; // NO Involve the Multiple of ZOOM
            // x..x1x and y..y1x will hold the box limits in drawing units; x and y start as the
            // box start point.
            double x = clickPointX, y = clickPointY, x1x = 0, y1x = 0;
            bool inPolyline = false;
            int pidx1 = -1;
            bool boxRightward = true;
            if ((boxdir != 0) && (boxdiry != 0))
            {
                if (fDxfTextGraph.GetRatio != 0)
                {
                    // zoomoffsetX/Y are the margins left when the drawing extent, scaled by the
                    // ratio, is centred in bitmapBuffer0. Taking the end pixel, removing those
                    // margins and the pan offset, dividing by the ratio and adding minX/minY gives
                    // the box end in drawing units; the Y pan offset is added, not subtracted.
                    // With ratio 0 the box end stays at 0,0.
                    var zoomoffsetX = ((bitmapBuffer0.Width - (fDxfTextGraph.maxX - fDxfTextGraph.minX) * fDxfTextGraph.GetRatio) / 2);
                    var zoomoffsetY = (bitmapBuffer0.Height - (fDxfTextGraph.maxY - fDxfTextGraph.minY) * fDxfTextGraph.GetRatio) / 2;
                    x1x = ((endpx - fDxfTextGraph.GetZoomOffsetX - zoomoffsetX) / fDxfTextGraph.GetRatio + fDxfTextGraph.minX);
                    y1x = ((endpy + fDxfTextGraph.GetZoomOffsetY - zoomoffsetY) / fDxfTextGraph.GetRatio + fDxfTextGraph.minY);
                }
                // The drag direction is kept before the limits are sorted, because it chooses the
                // rule: a rightward box must enclose, a leftward box need only touch.
                boxRightward = (boxdir > 0);
                // Sorting so that x <= x1x: in a leftward drag the converted end is the lower
                // limit and the start the upper. The y test below does the same.
                if (boxdir < 0)
                {
                    x = x1x;
                    x1x = clickPointX;
                }
                if (boxdiry < 0)
                {
                    y = y1x;
                    y1x = clickPointY;
                }
                // With a non-empty GraphVisibleList, step n reads the n-th visible index and the
                // loop stops at the end of that list; otherwise every object is taken in order.
                // Both ways, n never passes the object count.
                for (int n = 0; n < fDxfTextGraph.GraphObjectList.Count; n++)
                {
                    var j = n;
                    if (fDxfTextGraph.GraphVisibleList.Count > 0)
                    {
                        if (fDxfTextGraph.GraphVisibleList.Count <= j)
                        {
                            break;
                        }
                        else
                        {
                            j = fDxfTextGraph.GraphVisibleList[n];
                            // An out-of-range visible index is reported through
                            // EventSetMsgFromCSharpFire with the index and the object count, and
                            // the scan stops there; objects already added stay selected.
                            if (j < 0 || j >= fDxfTextGraph.GraphObjectList.Count)
                            {
                                NCTEvent.EventSetMsgFromCSharpFire(
                                    12, 9,
                                    902,
                                    "Dxf clickpoint:" + j + " c:" + fDxfTextGraph.GraphObjectList.Count);
                                break;
                            }
                            o = fDxfTextGraph.GraphObjectList[j];
                        }
                    }
                    else
                    {
                        o = fDxfTextGraph.GraphObjectList[n];
                    }
                    // With a drawing rotation the tests use the object GetTransformObject returns,
                    // so coordinates match the rotated view; the lists still store the index j.
                    if (fDxfTextGraph.RotationValue != 0)
                    {
                        o = fDxfTextGraph.GetTransformObject(o, 1);
                    }
                    x0 = o.StartPoint.X;
                    y0 = o.StartPoint.Y;
                    x1 = o.EndPoint.X;
                    y1 = o.EndPoint.Y;
                    // A point entity is tested as a zero-length item at its start point.
                    if (o.Type == DD.DxfItemType.PointEntity)
                    {
                        x1 = x0;
                        y1 = y0;
                    }
                    // x2x/y2x become the lower corner and x3x/y3x the upper corner of the object's
                    // bounds; for a line they start as its two end points.
                    double x2x = x0, y2x = y0, x3x = x1, y3x = y1;
                    // Circles, arcs and polylines get their bounds widened by the quarter points
                    // their sweep passes.
                    end = ((o.Type == DD.DxfItemType.Circle) || (o.Type == DD.DxfItemType.Arc) || (o.Type == DD.DxfItemType.Polyline));
                    if (end)
                    {
                        // start and stop are the quarter-turn counts of the sweep's first and last
                        // angle, truncated toward zero. Example: StartAngle 30 and DeltaAngle 100
                        // give start 0 and stop 1. z = 0 is skipped because it is not past 30, and
                        // z = 90 adds the top point (cx, cy + r), raising y3x to the top of the
                        // circle.
                        var start = (int)(o.StartAngle / (double)90);
                        var stop = (int)((o.StartAngle + Math.Abs(o.DeltaAngle)) / (double)90);
                        // For curves the end points are sorted per axis first, so widening keeps
                        // x2x <= x3x and y2x <= y3x.
                        if (x2x > x3x)
                        {
                            x2x = x1;
                            x3x = x0;
                        }
                        if (y2x > y3x)
                        {
                            y2x = y1;
                            y3x = y0;
                        }
                        if (stop >= start)
                        {
                            // Each quarter angle past StartAngle and up to the sweep end is an
                            // extreme point of the circle that the arc reaches (right, top, left
                            // or bottom), so it widens the bounds. Angles beyond 360 wrap through
                            // cos and sin; for example, z = 450 gives the top point again.
                            for (int x3 = start; x3 <= stop; x3++)
                            {
                                z = x3 * 90;
                                if (z > o.StartAngle)
                                {
                                    k = ((System.Math.PI * z) / 180);
                                    k = System.Math.Cos(k);
                                    k *= o.Radius;
                                    k = o.CenterPoint.X + k;
                                    kx = ((System.Math.PI * z) / 180);
                                    kx = System.Math.Sin(kx);
                                    kx *= o.Radius;
                                    kx = o.CenterPoint.Y + kx;
                                    if (k > x3x)
                                    {
                                        x3x = k;
                                    }
                                    if (kx > y3x)
                                    {
                                        y3x = kx;
                                    }
                                    if (k < x2x)
                                    {
                                        x2x = k;
                                    }
                                    if (kx < y2x)
                                    {
                                        y2x = kx;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The downward walk mirrors the upward one, keeping quarter angles
                            // below StartAngle.
                            for (int angleg = start; angleg >= stop; angleg--)
                            {
                                z = angleg * 90;
                                if (z < o.StartAngle)
                                {
                                    k = ((Math.PI * z) / 180);
                                    k = Math.Cos(k);
                                    k *= o.Radius;
                                    k = o.CenterPoint.X + k;
                                    kx = ((Math.PI * z) / 180);
                                    kx = System.Math.Sin(kx);
                                    kx *= o.Radius;
                                    kx = o.CenterPoint.Y + kx;
                                    if (k > x3x)
                                    {
                                        x3x = k;
                                    }
                                    if (kx > y3x)
                                    {
                                        y3x = kx;
                                    }
                                    if (k < x2x)
                                    {
                                        x2x = k;
                                    }
                                    if (kx < y2x)
                                    {
                                        y2x = kx;
                                    }
                                }
                            }
                        }
                    }
                    else if (x2x > x3x) 
                    {
                        x2x = x1;
                        x3x = x0;
                        y2x = y1;
                        y3x = y0;
                    }
                    bool yBoundsSwapped = y2x > y3x;
                    // inPolyline marks that a leftward box has already hit a segment of the
                    // polyline being scanned. A segment with PolyIndex 0 starts a new polyline and
                    // any other object type ends it, so the flag does not leak to unrelated items.
                    if ((o.Type == DD.DxfItemType.Lwpline) || (o.Type == DD.DxfItemType.Polyline))
                    {
                        if (inPolyline && (o.PolyIndex == 0))
                        {
                            inPolyline = false; // New Line
                            pidx1 = -1;
                        }
                    }
                    else
                    {
                        inPolyline = false;
                        pidx1 = -1;
                    }
                    // box selection Both 
                    if (boxRightward && (x <= x2x) && (x3x <= x1x) && (!yBoundsSwapped && (y <= y2x) && (y3x <= y1x)
                        || yBoundsSwapped && (y <= y3x) && (y2x <= y1x))
                        // box selection ONLY
                        || !boxRightward && (inPolyline || (((x <= x2x && x2x <= x1x) && (y <= y2x && y2x <= y1x)) || ((x <= x3x && x3x <= x1x) && (y <= y3x && y3x <= y1x)))))
                    {
                        // On the first hit of a polyline in a leftward box, its earlier segments
                        // are added too, found at j - PolyIndex .. j - 1. This relies on a
                        // polyline's segments lying next to each other in GraphObjectList in
                        // PolyIndex order. Later segments then pass the test through inPolyline as
                        // the scan reaches them. The earlier ones are read from GraphObjectList
                        // without the visibility list or rotation.
                        if (!inPolyline && !boxRightward)
                        {
                            if ((o.Type == DD.DxfItemType.Lwpline) || (o.Type == DD.DxfItemType.Polyline))
                            {
                                inPolyline = true;
                                pidx1 = o.PolyIndex;
                                if (pidx1 > 0)
                                {
                                    for (int i1 = 0; i1 < pidx1; i1++)
                                    {
                                        if (!fDxfTextGraph.GraphSelectListIndex.Contains(j - pidx1 + i1))
                                        {
                                            fDxfTextGraph.GraphSelectListIndex.Add(j - pidx1 + i1);
                                            // A segment with negative DeltaAngle gets the flag
                                            // false, others true. The flag sits at the same
                                            // position in GraphSelectList as the index in
                                            // GraphSelectListIndex, so the two lists must always
                                            // grow and shrink together.
                                            if (fDxfTextGraph.GraphObjectList[j - pidx1 + i1].DeltaAngle < 0)
                                            {
                                                fDxfTextGraph.GraphSelectList.Add(false);
                                            }
                                            else
                                            {
                                                fDxfTextGraph.GraphSelectList.Add(true);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // index and iLastFound end as the last object hit in list order; in this
                        // path index only sets the enable flag below.
                        index = j;
                        iLastFound = j;
                        // An object already selected, for example by an earlier box, is not added
                        // twice. Enclosed objects outside a polyline always get true.
                        if (!fDxfTextGraph.GraphSelectListIndex.Contains(index))
                        {
                            fDxfTextGraph.GraphSelectListIndex.Add(index);
                            if (inPolyline && o.DeltaAngle < 0)
                            {
                                fDxfTextGraph.GraphSelectList.Add(false);
                            }
                            else
                            {
                                fDxfTextGraph.GraphSelectList.Add(true);
                            }
                        }
                    }
                }
                // The box path returns after reporting whether anything was hit; it leaves
                // foundIndex at -1 and runs no chain search.
                if (index > -1)
                {
                    EnabledCheckedChangeFire(true, 10, true);
                }
                else
                {
                    EnabledCheckedChangeFire(true, 10, false);
                }
                if (bdraw)
                {
                    CalcGraphObjectList(true, true, false);
                }
                return;
            }
            // Single click: the scan breaks at the first object within reach, so list order, not
            // distance, decides between overlapping objects.
            for (int n = 0; n < fDxfTextGraph.GraphObjectList.Count; n++)
            {
                var j = n;
                if (fDxfTextGraph.GraphVisibleList.Count > 0)
                {
                    if (fDxfTextGraph.GraphVisibleList.Count <= j)
                    {
                        break;
                    }
                    else
                    {
                        j = fDxfTextGraph.GraphVisibleList[n];
                        if (j < 0 || j >= fDxfTextGraph.GraphObjectList.Count)
                        {
                            NCTEvent.EventSetMsgFromCSharpFire(
                                12, 9,
                                902,
                                "Dxf clickpoint:" + j + " c:" + fDxfTextGraph.GraphObjectList.Count);
                            break;
                        }
                        o = fDxfTextGraph.GraphObjectList[j];
                    }
                }
                else
                {
                    o = fDxfTextGraph.GraphObjectList[n];
                }
                if (fDxfTextGraph.RotationValue != 0)
                {
                    o = fDxfTextGraph.GetTransformObject(o, 1);
                }
                x0 = o.StartPoint.X;
                y0 = o.StartPoint.Y;
                x1 = o.EndPoint.X;
                y1 = o.EndPoint.Y;
                if (o.Type == DD.DxfItemType.PointEntity)
                {
                    x1 = x0;
                    y1 = y0;
                }
                end = ((o.Type == DD.DxfItemType.Circle) || (o.Type == DD.DxfItemType.Arc) || (o.Type == DD.DxfItemType.Polyline));
                if (end)
                {
                    // The same quarter-angle widening as in the box path, but written back into
                    // x0/y0/x1/y1. minxy and minxy2 note whether the start point held the larger
                    // coordinate. In that case a new maximum goes to x0, otherwise to x1, so the
                    // corners keep the start/end orientation that selects one of the four
                    // direction blocks below. Example: start (10,0), end (0,0) sets minxy, so a
                    // new maximum x of 12 lands in x0.
                    var start = (int)(o.StartAngle / (double)90);
                    var stop = (int)((o.StartAngle + Math.Abs(o.DeltaAngle)) / (double)90);
                    var minx = x0;
                    var miny = y0;
                    var maxx = x1;
                    var maxy = y1;
                    bool minxy = false, minxy2 = false;
                    if (minx > maxx)
                    {
                        minx = x1;
                        maxx = x0;
                        minxy = true;
                    }
                    if (miny > maxy)
                    {
                        miny = y1;
                        maxy = y0;
                        minxy2 = true;
                    }
                    if (stop >= start)
                    {
                        for (int angleg = start; angleg <= stop; angleg++)
                        {
                            z = angleg * 90;
                            if (z > o.StartAngle)
                            {
                                k = ((Math.PI * z) / 180);
                                k = Math.Cos(k);
                                k *= o.Radius;
                                k = o.CenterPoint.X + k;
                                kx = ((Math.PI * z) / 180);
                                kx = Math.Sin(kx);
                                kx *= o.Radius;
                                kx = o.CenterPoint.Y + kx;
                                if (k > maxx)
                                {
                                    maxx = k;
                                    if (minxy) { x0 = maxx; } else { x1 = maxx; }
                                }
                                if (kx > maxy)
                                {
                                    maxy = kx;
                                    if (minxy2) { y0 = maxy; } else { y1 = maxy; }
                                }
                                if (k < minx)
                                {
                                    minx = k;
                                    if (minxy) { x1 = minx; } else { x0 = minx; }
                                }
                                if (kx < miny)
                                {
                                    miny = kx;
                                    if (minxy2) { y1 = miny; } else { y0 = miny; }
                                }
                            }
                        }
                    }
                    else
                    {
                        for (int angleg = start; angleg >= stop; angleg--)
                        {
                            z = angleg * 90;
                            if (z < o.StartAngle)
                            {
                                k = ((Math.PI * z) / 180);
                                k = Math.Cos(k);
                                k *= o.Radius;
                                k = o.CenterPoint.X + k;
                                kx = ((Math.PI * z) / 180);
                                kx = Math.Sin(kx);
                                kx *= o.Radius;
                                kx = o.CenterPoint.Y + kx;
                                if (k > maxx)
                                {
                                    maxx = k;
                                    if (minxy) { x0 = maxx; } else { x1 = maxx; }
                                }
                                if (kx > maxy)
                                {
                                    maxy = kx;
                                    if (minxy2) { y0 = maxy; } else { y1 = maxy; }
                                }
                                if (k < minx)
                                {
                                    minx = k;
                                    if (minxy) { x1 = minx; } else { x0 = minx; }
                                }
                                if (kx < miny)
                                {
                                    miny = kx;
                                    if (minxy2) { y1 = miny; } else { y0 = miny; }
                                }
                            }
                        }
                    }
                }
                // A Point-type object is tested as an elliptic outline x = a·cos t, y = -b·sin t
                // around its centre. The larger of LineWidth and TextHeight sets one semi-axis,
                // divided by the cosine of TextRotate, and the other semi-axis is that value times
                // Radius. The click's x, and then its y, is solved for t and compared with the
                // outline within 2 * pd.
                if (o.Type == DD.DxfItemType.Point)
                {
                    double text_line_width = 0;
                    double tht = 0;
                    double angleb = 0;
                    if (Math.Abs(o.LineWidth) > Math.Abs(o.TextHeight))
                    {
                        text_line_width = o.LineWidth;
                        if (o.TextRotate != 0)
                        {
                            text_line_width /= Math.Cos(o.TextRotate / 180 * Math.PI);
                        }
                        tht = text_line_width * o.Radius;
                    }
                    else
                    {
                        // When TextHeight leads, angleb = 90 shifts every angle derived below back
                        // by a quarter turn before it is checked against the sweep.
                        angleb = 90;
                        tht = o.TextHeight;
                        if (o.TextRotate != 0)
                        {
                            tht /= Math.Cos(o.TextRotate / 180 * Math.PI);
                        }
                        text_line_width = tht * o.Radius;
                    }
                    y = clickPointX;
                    kx = -2;
                    // A zero semi-axis leaves kx at -2, outside -1..1, so the x test is skipped
                    // instead of dividing by zero.
                    if (text_line_width != 0)
                    {
                        kx = (clickPointX - o.CenterPoint.X) / text_line_width;
                    }
                    // acos gives the angle at which the outline reaches the click's x. The outline
                    // has two points there, with y offsets -tht·sin(kx) and -tht·sin(360 - kx).
                    // Example: semi-axis 10 and a click 5 right of the centre give kx = 60
                    // degrees.
                    if (kx >= -1 && kx <= 1)
                    {
                        kx = Math.Acos(kx);
                        kx = (kx / Math.PI * 180.0);
                        double ty1 = 0, ty2 = 0;
                        // y temporarily holds the click's x offset so both y values can be rotated
                        // by TextRotate about the centre; it is reset afterwards.
                        y = clickPointX - o.CenterPoint.X;
                        ty1 = -tht * Math.Sin(kx / 180.0 * Math.PI);
                        ty2 = -tht * Math.Sin((360 - kx) / 180.0 * Math.PI);
                        if (o.TextRotate != 0)
                        {
                            double tr = o.TextRotate / 180 * Math.PI;
                            double py1 = ty1;
                            ty1 = ((y * Math.Sin(tr)) + (py1 * Math.Cos(tr)));
                            py1 = ty2;
                            ty2 = ((y * Math.Sin(tr)) + (py1 * Math.Cos(tr)));
                        }
                        y = clickPointX;
                        ty1 += o.CenterPoint.Y;
                        ty2 += o.CenterPoint.Y;
                        double px = ty1 - clickPointY, px1 = ty2 - clickPointY, tmp;
                        // A point within 2 * pd in y is turned into a sweep angle, wrapped to be
                        // non-negative, that must lie between StartAngle and EndAngle. end is then
                        // true when the angle is past half the sweep. Example: angle 60 on a
                        // 0..180 sweep gives end false.
                        if (Math.Abs(px) < 2 * pd) // Same Y
                        {
                            tmp = 360 - kx - angleb;
                            if (tmp < 0)
                            {
                                tmp += 360;
                            }
                            if (o.EndAngle >= tmp && o.StartAngle <= tmp)
                            {
                                index = j;
                                end = (tmp - o.StartAngle > o.DeltaAngle / 2);
                                break;
                            }
                        }
                        if (Math.Abs(px1) < 2 * pd) // Same Y
                        {
                            tmp = kx - angleb;
                            if (tmp < 0)
                            {
                                tmp += 360;
                            }
                            if (o.EndAngle >= tmp && o.StartAngle <= tmp)
                            {
                                index = j;
                                end = (tmp - o.StartAngle > o.DeltaAngle / 2);
                                break;
                            }
                        }
                    }
                    // The same test using the click's y: asin gives kx, the outline's two x values
                    // are text_line_width·cos(kx) and ·cos(kx + 180), and a point within 2 * pd in
                    // x is checked against the sweep in the same way.
                    y = clickPointY;
                    kx = -2;
                    if (tht != 0)
                    {
                        kx = (clickPointY - o.CenterPoint.Y) / tht;
                    }
                    if (kx >= -1 && kx <= 1)
                    {
                        kx = Math.Asin(kx);
                        kx = (kx / Math.PI * 180.0);
                        double tx1 = 0, tx2 = 0;
                        y = clickPointY - o.CenterPoint.Y;
                        tx1 = (text_line_width * Math.Cos(kx / 180.0 * Math.PI));
                        tx2 = (text_line_width * Math.Cos((kx + 180) / 180.0 * Math.PI));
                        if (o.TextRotate != 0)
                        {
                            double tr = o.TextRotate / 180 * Math.PI;
                            tx1 = (tx1 * Math.Cos(tr) - y * Math.Sin(tr));
                            tx2 = (tx2 * Math.Cos(tr) - y * Math.Sin(tr));
                        }
                        y = clickPointY;
                        tx1 += o.CenterPoint.X;
                        tx2 += o.CenterPoint.X;
                        double px = tx1 - clickPointX, px1 = tx2 - clickPointX, tmp;
                        if (Math.Abs(px) < 2 * pd) // Same X
                        {
                            tmp = kx - angleb;
                            if (tmp < 0)
                            {
                                tmp += 360;
                            }
                            if (o.EndAngle >= tmp && o.StartAngle <= tmp)
                            {
                                index = j;
                                end = (tmp - o.StartAngle > o.DeltaAngle / 2);
                                break;
                            }
                        }
                        if (Math.Abs(px1) < 2 * pd) // Same X
                        {
                            tmp = 360 - (kx + 180) - angleb;
                            if (tmp < 0)
                            {
                                tmp += 360;
                            }
                            if (o.EndAngle >= tmp && o.StartAngle <= tmp)
                            {
                                index = j;
                                end = (tmp - o.StartAngle > o.DeltaAngle / 2);
                                break;
                            }
                        }
                    }
                }
                // Right Direction
                if (x1 >= x0)
                {
                    // Up Direction
                    if (y1 >= y0)
                    {
                        // The four direction blocks differ only in which corner is lower per axis:
                        // the pick square of ±pd around the click must overlap the bounds
                        // (x0,y0)-(x1,y1). A Point-type object that missed the outline test above
                        // is still tested here.
                        if ((x1 >= clickPointX - pd) && (x0 <= clickPointX + pd) && (y1 >= clickPointY - pd) && (y0 <= clickPointY + pd))
                        {
                            // For a curve, the pd circle around the click must meet the curve's
                            // full circle (passed to intersects as two CircleType values), and
                            // then the click's angle from the centre must fall inside the sweep. A
                            // curve failing either test is skipped with continue and never reaches
                            // the segment test.
                            if (end)
                            {
                                CircleType rt = new CircleType
                                {
                                    x = o.CenterPoint.X,
                                    y = o.CenterPoint.Y,
                                    r = o.Radius
                                };
                                CircleType rt1 = new CircleType
                                {
                                    x = clickPointX,
                                    y = clickPointY,
                                    r = pd
                                };
                                if (intersects(rt, rt1))
                                {
                                    bool cross = true;
                                    kx = 0;
                                    // The click's angle around the centre: atan(py/px) gives
                                    // -90..90, px < 0 adds 180 and a negative result adds 360, so
                                    // kx ends in 0..360; px = 0 gives 90 or 270. Example: px = -1,
                                    // py = 1 gives -45 + 180 = 135 degrees.
                                    double px = (clickPointX - o.CenterPoint.X), 
                                        py = (clickPointY - o.CenterPoint.Y);
                                    if (px != 0)
                                    {
                                        kx = Math.Atan(py / px);
                                    }
                                    else
                                    {
                                        kx = Math.PI / 2;
                                        if (py < 0)
                                        {
                                            kx += Math.PI;
                                        }
                                    }
                                    if (px < 0)
                                    {
                                        kx += Math.PI;
                                    }
                                    kx = (kx * 180 / Math.PI);
                                    if (kx < 0)
                                    {
                                        kx += 360;
                                    }
                                    // psta is the sweep end. Beyond 360 the sweep wraps:
                                    // StartAngle 300 with DeltaAngle 90 gives psta 390, so angles
                                    // 300..360 and 0..30 count.
                                    double psta = o.StartAngle + Math.Abs(o.DeltaAngle);
                                    if (psta > 360)
                                    {
                                        if ((kx >= o.StartAngle && kx <= 360) || (kx >= 0 && kx <= (psta - 360)))
                                        { // FULL Loop Circle
                                            cross = true;
                                        }
                                        else
                                        {
                                            cross = false;
                                        }
                                    }
                                    else if ((kx >= o.StartAngle && kx <= psta))
                                    { // Normal Loop Circle
                                        cross = true;
                                    }
                                    else
                                    {
                                        cross = false;
                                    }
                                    if (cross)
                                    {
                                        index = j;
                                        // A full circle (sweep above 359) has no distinct ends, so
                                        // end is true for angles 180 and up. An arc instead takes
                                        // the end point nearer the click, comparing squared
                                        // distances since only their order matters; a tie goes to
                                        // the start.
                                        if (o.DeltaAngle > 359)
                                        {
                                            end = (kx >= 180);
                                            break;
                                        }
                                        else
                                        {
                                            var arcEndDistSq = (o.EndPoint.X - clickPointX) * (o.EndPoint.X - clickPointX) + (o.EndPoint.Y - clickPointY) * (o.EndPoint.Y - clickPointY);
                                            var arcStartDistSq = (o.StartPoint.X - clickPointX) * (o.StartPoint.X - clickPointX) + (o.StartPoint.Y - clickPointY) * (o.StartPoint.Y - clickPointY);
                                            if (arcEndDistSq < arcStartDistSq)
                                            {
                                                end = true;
                                                break;
                                            }
                                            else
                                            {
                                                end = false;
                                                break;
                                            }
                                        }
                                    }
                                }
                                continue;
                            }
                            // A line or point entity is hit when its segment from start to end
                            // crosses the pick square, 2 * pd wide around the click, as tested by
                            // SegmentIntersectRectangle; the bounds check above only narrows the
                            // candidates.
                            var startX = o.StartPoint.X;
                            var startY = o.StartPoint.Y;
                            var endX = o.EndPoint.X;
                            var endY = o.EndPoint.Y;
                            var boxMaxX = clickPointX + pd;
                            var boxMaxY = clickPointY + pd;
                            var boxMinX = clickPointX - pd;
                            var boxMinY = clickPointY - pd;
                            if (!SegmentIntersectRectangle(boxMinX, boxMinY, boxMaxX, boxMaxY, startX, startY, endX, endY))
                            {
                                continue;
                            }
                            double endDistSq = (o.EndPoint.X - clickPointX) * (o.EndPoint.X - clickPointX) + (o.EndPoint.Y - clickPointY) * (o.EndPoint.Y - clickPointY);
                            var startDistSq = (o.StartPoint.X - clickPointX) * (o.StartPoint.X - clickPointX) + (o.StartPoint.Y - clickPointY) * (o.StartPoint.Y - clickPointY);
                            // end becomes true when the click lies nearer the end point; a click
                            // exactly between the two picks the start.
                            if (endDistSq < startDistSq)
                            { // Direction END POINT Nearest Point
                                end = true;
                            }
                            else
                            { // START POINT (Query Selected)
                                end = false;
                            }
                            index = j;
                            break;
                        }
                        // A right-running, upward object that fails the bounds check goes straight
                        // to the next object.
                        continue;
                    }
                    // ----------------------------------------
                    // Down Direction
                    // ----------------------------------------
                    if ((x1 >= clickPointX - pd) && (x0 <= clickPointX + pd) && (y1 <= clickPointY + pd) && (y0 >= clickPointY - pd))
                    {
                        // Same curve and segment tests as the upward block, for a right-running
                        // object whose end lies below its start; here the bounds check compares y1
                        // with the bottom and y0 with the top of the pick square.
                        if (end)
                        {
                            CircleType rt = new CircleType
                            {
                                x = o.CenterPoint.X,
                                y = o.CenterPoint.Y,
                                r = o.Radius
                            };
                            CircleType rt1 = new CircleType
                            {
                                x = clickPointX,
                                y = clickPointY,
                                r = pd
                            };
                            if (intersects(rt, rt1))
                            {
                                bool cross = true;
                                kx = 0;
                                double px = (clickPointX - o.CenterPoint.X), py = (clickPointY - o.CenterPoint.Y);
                                if (px != 0)
                                {
                                    kx = Math.Atan(py / px);
                                }
                                else
                                {
                                    kx = Math.PI / 2;
                                    if (py < 0)
                                    {
                                        kx += Math.PI;
                                    }
                                }
                                if (px < 0)
                                {
                                    kx += Math.PI;
                                }
                                kx = (kx * 180 / Math.PI);
                                if (kx < 0)
                                {
                                    kx += 360;
                                }
                                double psta = o.StartAngle + Math.Abs(o.DeltaAngle);
                                if (psta > 360)
                                {
                                    if ((kx >= o.StartAngle && kx <= 360) || (kx >= 0 && kx <= (psta - 360)))
                                        // FULL Loop Circle
                                    {
                                        cross = true;
                                    }
                                    else
                                    {
                                        cross = false;
                                    }
                                }
                                else if ((kx >= o.StartAngle && kx <= psta)) // Normal Loop Circle
                                {
                                    cross = true;
                                }
                                else
                                {
                                    cross = false;
                                }
                                if (cross)
                                {
                                    index = j;
                                    if (o.DeltaAngle > 359)
                                    {
                                        end = (kx >= 180);
                                        break;
                                    }
                                    var arcEndDistSq = (o.EndPoint.X - clickPointX) * (o.EndPoint.X - clickPointX) + (o.EndPoint.Y - clickPointY) * (o.EndPoint.Y - clickPointY);
                                    var arcStartDistSq = (o.StartPoint.X - clickPointX) * (o.StartPoint.X - clickPointX) + (o.StartPoint.Y - clickPointY) * (o.StartPoint.Y - clickPointY);
                                    if (arcEndDistSq < arcStartDistSq)
                                    {
                                        end = true;
                                        break;
                                    }
                                    end = false;
                                    break;
                                }
                            }
                            continue;
                        }
                        {
                            // The bare block only scopes the segment variables; for a non-curve
                            // that crosses the square, index is set and the scan breaks.
                            var startX = o.StartPoint.X;
                            var startY = o.StartPoint.Y;
                            var endX = o.EndPoint.X;
                            var endY = o.EndPoint.Y;
                            var boxMaxX = clickPointX + pd;
                            var boxMaxY = clickPointY + pd;
                            var boxMinX = clickPointX - pd;
                            var boxMinY = clickPointY - pd;
                            if (!SegmentIntersectRectangle(boxMinX, boxMinY, boxMaxX, boxMaxY, startX, startY, endX, endY))
                            {
                                continue;
                            }
                            index = j;
                            double endDistSq = (o.EndPoint.X - clickPointX) * (o.EndPoint.X - clickPointX) + (o.EndPoint.Y - clickPointY) * (o.EndPoint.Y - clickPointY);
                            var startDistSq = (o.StartPoint.X - clickPointX) * (o.StartPoint.X - clickPointX) + (o.StartPoint.Y - clickPointY) * (o.StartPoint.Y - clickPointY);
                            if (endDistSq < startDistSq)
                            { // Direction END POINT Nearest Point
                                end = true;
                            }
                            else
                            { // START POINT (Query Selected)
                                end = false;
                            }
                        }
                        break;
                    }
                    // A right-running, downward object whose bounds check fails is skipped.
                    continue;
                }
                // ----------------------------------------
                // Up Direction Left
                // ----------------------------------------
                if (y1 >= y0)
                {
                    if ((x1 <= clickPointX + pd) && (x0 >= clickPointX - pd) && (y1 >= clickPointY - pd) && (y0 <= clickPointY + pd))
                    {
                        // Left-running object (x1 < x0) going up: x1 is checked against the right
                        // edge and x0 against the left edge of the pick square; the curve and
                        // segment tests are the same as above.
                        if (end)
                        {
                            CircleType rt = new CircleType
                            {
                                x = o.CenterPoint.X,
                                y = o.CenterPoint.Y,
                                r = o.Radius
                            };
                            CircleType rt1 = new CircleType
                            {
                                x = clickPointX,
                                y = clickPointY,
                                r = pd
                            };
                            if (intersects(rt, rt1))
                            {
                                bool cross = true;
                                kx = 0;
                                double px = (clickPointX - o.CenterPoint.X), py = (clickPointY - o.CenterPoint.Y);
                                if (px != 0)
                                {
                                    kx = Math.Atan(py / px);
                                }
                                else
                                {
                                    kx = Math.PI / 2;
                                    if (py < 0)
                                    {
                                        kx += Math.PI;
                                    }
                                }
                                if (px < 0)
                                {
                                    kx += Math.PI;
                                }
                                kx = (kx * 180 / Math.PI);
                                if (kx < 0)
                                {
                                    kx += 360;
                                }
                                double psta = o.StartAngle + Math.Abs(o.DeltaAngle);
                                if (psta > 360)
                                {
                                    if ((kx >= o.StartAngle && kx <= 360) || (kx >= 0 && kx <= (psta - 360)))
                                        // FULL Loop Circle
                                    {
                                        cross = true;
                                    }
                                    else
                                    {
                                        cross = false;
                                    }
                                }
                                else if ((kx >= o.StartAngle && kx <= psta)) // Normal Loop Circle
                                {
                                    cross = true;
                                }
                                else
                                {
                                    cross = false;
                                }
                                if (cross)
                                {
                                    index = j;
                                    if (o.DeltaAngle > 359)
                                    {
                                        end = (kx >= 180);
                                        break;
                                    }
                                    var arcEndDistSq = (o.EndPoint.X - clickPointX) * (o.EndPoint.X - clickPointX) + (o.EndPoint.Y - clickPointY) * (o.EndPoint.Y - clickPointY);
                                    var arcStartDistSq = (o.StartPoint.X - clickPointX) * (o.StartPoint.X - clickPointX) + (o.StartPoint.Y - clickPointY) * (o.StartPoint.Y - clickPointY);
                                    if (arcEndDistSq < arcStartDistSq)
                                    {
                                        end = true;
                                        break;
                                    }
                                    end = false;
                                    break;
                                }
                            }
                            continue;
                        }
                        {
                            var startX = o.StartPoint.X;
                            var startY = o.StartPoint.Y;
                            var endX = o.EndPoint.X;
                            var endY = o.EndPoint.Y;
                            var boxMaxX = clickPointX + pd;
                            var boxMaxY = clickPointY + pd;
                            var boxMinX = clickPointX - pd;
                            var boxMinY = clickPointY - pd;
                            if (!SegmentIntersectRectangle(boxMinX, boxMinY, boxMaxX, boxMaxY, startX, startY, endX, endY))
                            {
                                continue;
                            }
                            index = j;
                            double endDistSq = (o.EndPoint.X - clickPointX) * (o.EndPoint.X - clickPointX) + (o.EndPoint.Y - clickPointY) * (o.EndPoint.Y - clickPointY);
                            var startDistSq = (o.StartPoint.X - clickPointX) * (o.StartPoint.X - clickPointX) + (o.StartPoint.Y - clickPointY) * (o.StartPoint.Y - clickPointY);
                            if (endDistSq < startDistSq)
                            { // Direction END POINT Nearest Point
                                end = true;
                            }
                            else
                            { // START POINT (Query Selected)
                                end = false;
                            }
                        }
                        break;
                    }
                }
                else
                {
                    // ----------------------------------------
                    // Down Direction2
                    // ----------------------------------------
                    if ((x1 <= clickPointX + pd) && (x0 >= clickPointX - pd) && (y1 <= clickPointY + pd) && (y0 >= clickPointY - pd))
                    {
                        // Left-running object going down: both axes are checked with the end
                        // corner lower. A miss here ends the iteration, like the other blocks.
                        if (end)
                        {
                            CircleType rt = new CircleType
                            {
                                x = o.CenterPoint.X,
                                y = o.CenterPoint.Y,
                                r = o.Radius
                            };
                            CircleType rt1 = new CircleType
                            {
                                x = clickPointX,
                                y = clickPointY,
                                r = pd
                            };
                            if (intersects(rt, rt1))
                            {
                                bool cross = true;
                                kx = 0;
                                double px = (clickPointX - o.CenterPoint.X), py = (clickPointY - o.CenterPoint.Y);
                                if (px != 0)
                                {
                                    kx = Math.Atan(py / px);
                                }
                                else
                                {
                                    kx = Math.PI / 2;
                                    if (py < 0)
                                    {
                                        kx += Math.PI;
                                    }
                                }
                                if (px < 0)
                                {
                                    kx += Math.PI;
                                }
                                kx = (kx * 180 / Math.PI);
                                if (kx < 0)
                                {
                                    kx += 360;
                                }
                                double psta = o.StartAngle + Math.Abs(o.DeltaAngle);
                                if (psta > 360)
                                {
                                    if ((kx >= o.StartAngle && kx <= 360) || (kx >= 0 && kx <= (psta - 360)))
                                        // FULL Loop Circle
                                    {
                                        cross = true;
                                    }
                                    else
                                    {
                                        cross = false;
                                    }
                                }
                                else if ((kx >= o.StartAngle && kx <= psta)) // Normal Loop Circle
                                {
                                    cross = true;
                                }
                                else
                                {
                                    cross = false;
                                }
                                if (cross)
                                {
                                    index = j;
                                    if (o.DeltaAngle > 359)
                                    {
                                        end = (kx >= 180);
                                        break;
                                    }
                                    var arcEndDistSq = (o.EndPoint.X - clickPointX) * (o.EndPoint.X - clickPointX) + (o.EndPoint.Y - clickPointY) * (o.EndPoint.Y - clickPointY);
                                    var arcStartDistSq = (o.StartPoint.X - clickPointX) * (o.StartPoint.X - clickPointX) + (o.StartPoint.Y - clickPointY) * (o.StartPoint.Y - clickPointY);
                                    if (arcEndDistSq < arcStartDistSq)
                                    {
                                        end = true;
                                        break;
                                    }
                                    end = false;
                                    break;
                                }
                            }
                            continue;
                        }
                        {
                            var startX = o.StartPoint.X;
                            var startY = o.StartPoint.Y;
                            var endX = o.EndPoint.X;
                            var endY = o.EndPoint.Y;
                            var boxMaxX = clickPointX + pd;
                            var boxMaxY = clickPointY + pd;
                            var boxMinX = clickPointX - pd;
                            var boxMinY = clickPointY - pd;
                            if (!SegmentIntersectRectangle(boxMinX, boxMinY, boxMaxX, boxMaxY, startX, startY, endX, endY))
                            {
                                continue;
                            }
                            index = j;
                            double endDistSq = (o.EndPoint.X - clickPointX) * (o.EndPoint.X - clickPointX) + (o.EndPoint.Y - clickPointY) * (o.EndPoint.Y - clickPointY);
                            var startDistSq = (o.StartPoint.X - clickPointX) * (o.StartPoint.X - clickPointX) + (o.StartPoint.Y - clickPointY) * (o.StartPoint.Y - clickPointY);
                            if (endDistSq < startDistSq)
                            { // Direction END POINT Nearest Point
                                end = true;
                            }
                            else
                            { // START POINT (Query Selected)
                                end = false;
                            }
                        }
                        break;
                    }
                }
            }
            // foundIndex publishes the click's hit, -1 when nothing was reached.
            foundIndex = index;
            // Runs when this click or the previous one hit something. iLastFound is set to this
            // click's index at the end of the call, so a miss right after a hit enters once (for a
            // single selection, clearing it), while a second miss does nothing.
            if (index > -1 || iLastFound > -1)
            {
                List<int> glist = new List<int>();
                int xhgl = 0, xhgl2 = 0, xhgli = 0, xhgl3 = 0;
                // The workpiece-origin modes are the SelectTypeProperty values from ChangeWPX to
                // ChangeCircleWP in enum order; they move Origo2Point instead of changing the
                // selection.
                if (((int)typeMod >= (int)SelectTypeProperty.ChangeWPX)
                    && ((int)typeMod <= (int)SelectTypeProperty.ChangeCircleWP))
                {
                    if (index > -1)
                    {
                        o = fDxfTextGraph.GraphObjectList[index];
                        if (fDxfTextGraph.RotationValue != 0)
                        {
                            o = fDxfTextGraph.GetTransformObject(o, 1);
                        }
                        double px = o.StartPoint.X, py = o.StartPoint.Y;
                        // ChangeCircleWP uses the centre of an object with positive Radius; any
                        // other object leaves Origo2Point as it was. posStop bit 2 blocks the X
                        // update and bit 1 the Y update; for example, posStop 2 sets only Y.
                        if (typeMod == SelectTypeProperty.ChangeCircleWP) // Change Only X or Only Y
                        {
                            if (o.Radius > 0)
                            {
                                px = o.CenterPoint.X;
                                py = o.CenterPoint.Y;
                                if ((posStop & 2) == 0)
                                {
                                    fDxfTextGraph.Origo2Point.X = px;
                                }
                                if ((posStop & 1) == 0)
                                {
                                    fDxfTextGraph.Origo2Point.Y = py;
                                }
                            }
                        }
                        else
                        {
                            // The other origin modes take the end point the hit test found nearer,
                            // else the start point.
                            if (end)
                            {
                                px = o.EndPoint.X;
                                py = o.EndPoint.Y;
                            }
                            // Unless FirstClickToWP is set, the point is moved halfway toward
                            // OrigoPoint; for example, px 10 with OrigoPoint.X 4 becomes 7.
                            if (!FirstClickToWP)
                            {
                                px += (fDxfTextGraph.OrigoPoint.X - px) / 2;
                                py += (fDxfTextGraph.OrigoPoint.Y - py) / 2;
                            }
                            if ((posStop & 2) == 0)
                            {
                                fDxfTextGraph.Origo2Point.X = px;
                            }
                            if ((posStop & 1) == 0)
                            {
                                fDxfTextGraph.Origo2Point.Y = py;
                            }
                            // The label shows the offset from OrigoPoint with incSys decimals and
                            // a dot as separator, even for an axis that posStop kept from
                            // changing.
                            labelPosStatus.Text = strAx1 + (px - fDxfTextGraph.OrigoPoint.X).ToString("F" +incSys).Replace(",", ".") + " " + strAx2 + (py - fDxfTextGraph.OrigoPoint.Y).ToString("F" + incSys).Replace(",", ".");
                        }
                    }
                }
                else
                {
                    fDxfTextGraph.GraphSelectListReverse = false;
                    // Without multi-select the old selection is cleared first. With it, the
                    // already selected indices are copied into glist, so the chain search below
                    // neither adds them again nor attaches to them.
                    if (!bDxfMultiSel)
                    {
                        fDxfTextGraph.ClearAllList();
                    }
                    else
                    {
                        foreach (var i in fDxfTextGraph.GraphSelectListIndex)
                        {
                            glist.Add(i);
                        }
                    }
                    fDxfTextGraph.CircleOnlyCenter = false;
                    double tempx = 0;
                    bool chain = false;
                    long timest1 = 0, timest2;
                    if (Config.GetDebug)
                    {
                        timest1 = DateTime.Now.Ticks;
                    }
                    int iteration = 0;
                    int glidx1 = -1, glidx2 = -1; // Chain Direction
                    // A new hit is added with the end flag chosen by the hit test. Only this
                    // clicked object goes onto GraphSelUndoList; the chained objects added below
                    // do not.
                    if ((index > -1) && !fDxfTextGraph.GraphSelectListIndex.Contains(index))
                    {
                        glist.Add(index);
                        fDxfTextGraph.GraphSelUndoList.Add(index);
                        fDxfTextGraph.GraphSelectListIndex.Add(index);
                        fDxfTextGraph.GraphSelectList.Add(end);
                        // With bSelChain on, a polyline hit first takes the rest of its polyline
                        // in the click's direction. glidx1 is the segment's PolyIndex; glidx2,
                        // raised by one below, serves as the exclusive end of the polyline's
                        // segment numbers; polyStart is the index of segment 0.
                        if (bSelChain)
                        {
                            if ((fDxfTextGraph.GraphObjectList[index].Type == DD.DxfItemType.Lwpline)
                                || (fDxfTextGraph.GraphObjectList[index].Type == DD.DxfItemType.Polyline))
                            {
                                chain = true;
                                glidx1 = fDxfTextGraph.GraphObjectList[index].PolyIndex;
                                glidx2 = fDxfTextGraph.GraphObjectList[index].SplineDef.CtrlNum;
                            }
                            if (chain && bSelChain && glidx2 > 0)
                            {
                                glidx2++;
                                if ((glidx1 > -1) && (glidx1 < glidx2))
                                {
                                    int polyStart = index - glidx1;
                                    bool chainDir = end;
                                    // chainDir follows end but is inverted for a segment with
                                    // negative DeltaAngle, so on such a segment a click toward its
                                    // end walks backward.
                                    if (fDxfTextGraph.GraphObjectList[polyStart + glidx1].DeltaAngle < 0)
                                    {
                                        chainDir = !chainDir;
                                    }
                                    int lastIdx = -1;
                                    bool lastDir = end;
                                    bool spltclsed = fDxfTextGraph.GraphObjectList[polyStart + glidx1].SplineDef.Closed;
                                    // Forward walk: the segments after the hit up to the last,
                                    // then, for a closed polyline, from segment 0 up to the hit.
                                    // Flags are true except for negative DeltaAngle. Example:
                                    // CtrlNum 4 gives 5 segments; on an open polyline, a click
                                    // toward the end of segment 2 adds segments 3 and 4, and the
                                    // search continues from segment 4.
                                    if (chainDir)
                                    {
                                        for (int i1 = glidx1 + 1; i1 < glidx2; i1++)
                                        {
                                            lastIdx = polyStart + i1;
                                            lastDir = !(fDxfTextGraph.GraphObjectList[lastIdx].DeltaAngle < 0);
                                            if (!glist.Contains(lastIdx))
                                            {
                                                glist.Add(lastIdx);
                                                fDxfTextGraph.GraphSelectListIndex.Add(lastIdx);
                                                fDxfTextGraph.GraphSelectList.Add(lastDir);
                                            }
                                        }
                                        if (spltclsed)
                                        {
                                            for (int i1 = 0; i1 < glidx1; i1++)
                                            {
                                                lastIdx = polyStart + i1;
                                                lastDir = !(fDxfTextGraph.GraphObjectList[lastIdx].DeltaAngle < 0);
                                                if (!glist.Contains(lastIdx))
                                                {
                                                    glist.Add(lastIdx);
                                                    fDxfTextGraph.GraphSelectListIndex.Add(lastIdx);
                                                    fDxfTextGraph.GraphSelectList.Add(lastDir);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Backward walk: the segments before the hit down to 0,
                                        // then, for a closed polyline, from the last segment down
                                        // to just past the hit. The flag is reversed here: true
                                        // only for negative DeltaAngle.
                                        for (int i1 = glidx1 - 1; i1 >= 0; i1--)
                                        {
                                            lastIdx = polyStart + i1;
                                            lastDir = fDxfTextGraph.GraphObjectList[lastIdx].DeltaAngle < 0;
                                            if (!glist.Contains(lastIdx))
                                            {
                                                glist.Add(lastIdx);
                                                fDxfTextGraph.GraphSelectListIndex.Add(lastIdx);
                                                fDxfTextGraph.GraphSelectList.Add(lastDir);
                                            }
                                        }
                                        if (spltclsed)
                                        {
                                            for (int i1 = glidx2 - 1; i1 > glidx1; i1--)
                                            {
                                                lastIdx = polyStart + i1;
                                                lastDir = fDxfTextGraph.GraphObjectList[lastIdx].DeltaAngle < 0;
                                                if (!glist.Contains(lastIdx))
                                                {
                                                    glist.Add(lastIdx);
                                                    fDxfTextGraph.GraphSelectListIndex.Add(lastIdx);
                                                    fDxfTextGraph.GraphSelectList.Add(lastDir);
                                                }
                                            }
                                        }
                                    }
                                    // The neighbour search continues from the last segment added,
                                    // so index and end move there; in debug mode with bCtrl held
                                    // they stay at the clicked segment.
                                    if (lastIdx > -1)
                                    {
                                        if (!Config.GetDebug || !bCtrl)
                                        {
                                            index = lastIdx;
                                            end = lastDir;
                                        }
                                    }
                                }
                            }
                            bool rcircle = fDxfTextGraph.GraphObjectList[index].Type == DD.DxfItemType.Circle;
                            rcircle = false;
                            // rlpoint marks a starting object whose type lies from Text to MText
                            // in enum order; the kind must match for a candidate to be chained.
                            bool rlpoint = ((int)fDxfTextGraph.GraphObjectList[index].Type >= (int)DD.DxfItemType.Text) && ((int)fDxfTextGraph.GraphObjectList[index].Type <= (int)DD.DxfItemType.MText);
                            // rx, ry is the chain's open end: the clicked object's start point, or
                            // its end point when end is true. It is read from GraphObjectList
                            // directly, without the rotation.
                            double rx = fDxfTextGraph.GraphObjectList[index].StartPoint.X, ry = fDxfTextGraph.GraphObjectList[index].StartPoint.Y;
                            if (end)
                            {
                                rx = fDxfTextGraph.GraphObjectList[index].EndPoint.X;
                                ry = fDxfTextGraph.GraphObjectList[index].EndPoint.Y;
                            }
                            // The search starts just after the clicked object and wraps with
                            // modulo; an index in the upper half starts at 0 instead. xhgl2 of
                            // Count² (+ ribz) allows up to Count laps. Example: Count 10 and index
                            // 3 run xhgli from 4 to 102 while xhgl cycles 4..9, 0..9, and so on.
                            int ribz = index;
                            if (index > fDxfTextGraph.GraphObjectList.Count / 2)
                            { // Optimalization
                                ribz = -1;
                            }
                            if (ribz > 0)
                            {
                                xhgl2 = fDxfTextGraph.GraphObjectList.Count * fDxfTextGraph.GraphObjectList.Count + ribz;
                            }
                            else
                            {
                                xhgl2 = fDxfTextGraph.GraphObjectList.Count * fDxfTextGraph.GraphObjectList.Count;
                            }
                            for (xhgli = ribz + 1; xhgli < xhgl2; xhgli++)
                            {
                                // xhgl3 counts steps since the last attachment. When it passes
                                // Count, a whole lap found nothing and the loop ends; iteration
                                // sums the steps for the debug log.
                                xhgl3++;
                                xhgl = xhgli % fDxfTextGraph.GraphObjectList.Count;
                                if (!glist.Contains(xhgl))
                                {
                                    // A candidate must not be in glist yet, and its layer must be
                                    // unset, unknown to LayerList or visible.
                                    if (fDxfTextGraph.GraphObjectList[xhgl].Layer == null
                                        || !LayerList.ContainsKey(fDxfTextGraph.GraphObjectList[xhgl].Layer)
                                        || LayerList[fDxfTextGraph.GraphObjectList[xhgl].Layer].Visible)
                                    {
                                        // Because == binds tighter than &&, this reads (rlpoint ==
                                        // type >= Text) && type <= MText. A text start takes only
                                        // Text..MText types; any other start takes only types
                                        // below Text in enum order.
                                        if (rlpoint == ((int)fDxfTextGraph.GraphObjectList[xhgl].Type >= (int)DD.DxfItemType.Text)
                                            && (int)fDxfTextGraph.GraphObjectList[xhgl].Type <= (int)DD.DxfItemType.MText)
                                        {
                                            if (rcircle) // Circle center
                                            {
                                                if (fDxfTextGraph.GraphObjectList[xhgl].Type == DD.DxfItemType.Circle)
                                                {
                                                    if (Math.Abs(fDxfTextGraph.GraphObjectList[index].Radius - fDxfTextGraph.GraphObjectList[xhgl].Radius)
                                                        < minToleranceValue)
                                                    {
                                                        iteration += xhgl3;
                                                        xhgl3 = 0;
                                                        glist.Add(xhgl);
                                                        fDxfTextGraph.GraphSelectListIndex.Add(xhgl);
                                                        fDxfTextGraph.GraphSelectList.Add(end);
                                                    }
                                                }
                                            }
                                            else // Line and Arc
                                            {
                                                // A candidate whose start point lies within
                                                // minToleranceValue of the open end on both axes is
                                                // attached forward (flag true), and its end point
                                                // becomes the new open end. Example: open end (5,5),
                                                // tolerance 0.001, and a candidate starting at
                                                // (5.0004,5) attaches.
                                                tempx = rx - fDxfTextGraph.GraphObjectList[xhgl].StartPoint.X;
                                                double tempy = ry - fDxfTextGraph.GraphObjectList[xhgl].StartPoint.Y;
                                                if (Math.Abs(tempx) < minToleranceValue && Math.Abs(tempy) < minToleranceValue)
                                                {
                                                    iteration += xhgl3;
                                                    xhgl3 = 0;
                                                    glist.Add(xhgl);
                                                    fDxfTextGraph.GraphSelectListIndex.Add(xhgl);
                                                    fDxfTextGraph.GraphSelectList.Add(true);
                                                    rx = fDxfTextGraph.GraphObjectList[xhgl].EndPoint.X;
                                                    ry = fDxfTextGraph.GraphObjectList[xhgl].EndPoint.Y;
                                                }
                                                else
                                                {
                                                    // Otherwise, a candidate whose end point meets the
                                                    // open end is attached reversed (flag false), and
                                                    // its start point becomes the open end.
                                                    double tempx3 = rx - fDxfTextGraph.GraphObjectList[xhgl].EndPoint.X,
                                                        tempy3 = ry - fDxfTextGraph.GraphObjectList[xhgl].EndPoint.Y;
                                                    if (Math.Abs(tempx3) < minToleranceValue && Math.Abs(tempy3) < minToleranceValue)
                                                    {
                                                        iteration += xhgl3;
                                                        xhgl3 = 0;
                                                        glist.Add(xhgl);
                                                        fDxfTextGraph.GraphSelectListIndex.Add(xhgl);
                                                        fDxfTextGraph.GraphSelectList.Add(false);
                                                        rx = fDxfTextGraph.GraphObjectList[xhgl].StartPoint.X;
                                                        ry = fDxfTextGraph.GraphObjectList[xhgl].StartPoint.Y;
                                                        if (!Config.GetDebug || !bCtrl)
                                                        {
                                                            // A reversed polyline segment pulls in the earlier
                                                            // segments of its polyline, from PolyIndex - 1 down
                                                            // to 0, stopping at one already in glist; glidx2
                                                            // here is the index of segment 0. The open end moves
                                                            // to the last segment added: its end point when its
                                                            // flag is true, otherwise its start. This is skipped
                                                            // in debug mode with bCtrl held.
                                                            if ((fDxfTextGraph.GraphObjectList[xhgl].Type == DD.DxfItemType.Lwpline)
                                                                || (fDxfTextGraph.GraphObjectList[xhgl].Type == DD.DxfItemType.Polyline))
                                                            {
                                                                glidx1 = fDxfTextGraph.GraphObjectList[xhgl].PolyIndex;
                                                                glidx2 = xhgl - glidx1;
                                                                var glidx3 = -1;
                                                                bool selForward = end;
                                                                for (int i1 = glidx1 - 1; i1 >= 0; i1--)
                                                                {
                                                                    if (glist.Contains(glidx2 + i1))
                                                                    {
                                                                        break;
                                                                    }
                                                                    glidx3 = glidx2 + i1;
                                                                    glist.Add(glidx3);
                                                                    fDxfTextGraph.GraphSelectListIndex.Add(glidx3);
                                                                    selForward = fDxfTextGraph.GraphObjectList[glidx3].DeltaAngle < 0;
                                                                    fDxfTextGraph.GraphSelectList.Add(selForward);
                                                                }
                                                                if (glidx3 > -1)
                                                                {
                                                                    if (selForward)
                                                                    {
                                                                        rx = fDxfTextGraph.GraphObjectList[glidx3].EndPoint.X;
                                                                        ry = fDxfTextGraph.GraphObjectList[glidx3].EndPoint.Y;
                                                                    }
                                                                    else
                                                                    {
                                                                        rx = fDxfTextGraph.GraphObjectList[glidx3].StartPoint.X;
                                                                        ry = fDxfTextGraph.GraphObjectList[glidx3].StartPoint.Y;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // Stops once every object is in glist, since no candidate
                                        // is left.
                                        if (glist.Count == fDxfTextGraph.GraphObjectList.Count)
                                        {
                                            break;
                                        }
                                    }
                                }
                                if (xhgl3 > fDxfTextGraph.GraphObjectList.Count)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Clicking an object already selected removes it from GraphSelUndoList and
                        // from both selection lists at the same position; chain partners added
                        // with it stay selected. A miss leaves the lists as they are.
                        if ((index > -1) && fDxfTextGraph.GraphSelectListIndex.Contains(index))
                        {
                            var tidx = fDxfTextGraph.GraphSelectListIndex.IndexOf(index);
                            if (fDxfTextGraph.GraphSelUndoList.Contains(index))
                            {
                                fDxfTextGraph.GraphSelUndoList.Remove(index);
                            }
                            fDxfTextGraph.GraphSelectListIndex.RemoveAt(tidx);
                            fDxfTextGraph.GraphSelectList.RemoveAt(tidx);
                        }
                    }
                    if (Config.GetDebug)
                    {
                        timest2 = DateTime.Now.Ticks;
                        // Logs the elapsed ticks formatted as seconds together with the summed
                        // search steps.
                        Config.Debug.Write("Dxf Search time: "
                            + new DateTime(timest2 - timest1).ToString("ss.fffff ")
                            + iteration
                            );
                    }
                }
                // The enable flag is true only when this click hit something, even if the block
                // ran because of the previous click.
                if (index > -1)
                {
                    EnabledCheckedChangeFire(true, 10, true);
                }
                else
                {
                    EnabledCheckedChangeFire(true, 10, false);
                }
                if (bdraw)
                {
                    CalcGraphObjectList(true, true, false);
                }
                // glist is working state for this call only.
                glist.Clear();
            }
            // Stores this click's result, -1 on a miss, so the next call knows whether the
            // previous click hit anything.
            iLastFound = index;
        }
    }
}
