using ClipperLib;
using System.Collections.Generic;

namespace RALNERIO
{
    // Polygon helpers of the step roughing (FCM_GenerateToolPathCalc). They work on Clipper
    // paths, whose coordinates are the mm values multiplied by the scale factor (Clipper units).
    class FCM_Functions
    {
        // This function converts an NC contour to a polygon
        //
        // Input:   - contour   [NC_input]  - The first element is the start point, then G0/G1
        //                                    lines and G2/G3 arcs, I and J are the centre
        //                                    relative to the start point of the arc
        //          - scale     [int]       - Clipper units in one mm
        //
        // Output:  - The points of the polygon, the arcs divided into segments
        public static IEnumerable<IntPoint> NCinput_to_polygon(List<NC_input> contour, int scale)
        {
            double segment_length = 0.1;        // mm, length of one arc segment
            List<IntPoint> polygon = new List<IntPoint>();
            List<double> last = null;

            foreach (NC_input element in contour)
            {
                List<double> point = new List<double>() { element.X, element.Y };
                List<List<double>> points = new List<List<double>>() { point };

                if (last != null && element.G > 1)
                {
                    List<double> origo = Functions.vectorplus(last, new List<double>() { element.I, element.J });
                    if (Functions.point_point_distance(last, point) == 0)
                    {
                        // Full circle: two half circles through the opposite point
                        List<double> opposite = Functions.vectorminus(Functions.vectormultiplication(2, origo), last);
                        points = Functions.arcsegmentation(element.G, last, opposite, origo, segment_length);
                        points.AddRange(Functions.arcsegmentation(element.G, opposite, point, origo, segment_length));
                    }
                    else
                    {
                        points = Functions.arcsegmentation(element.G, last, point, origo, segment_length);
                    }
                }

                foreach (List<double> p in points)
                {
                    polygon.Add(new IntPoint(System.Math.Round(p[0] * scale), System.Math.Round(p[1] * scale)));
                }
                last = point;
            }
            return polygon;
        }

        // This function offsets closed polygons with ClipperOffset
        // A positive delta (Clipper units) enlarges, a negative one shrinks the polygons
        public static List<List<IntPoint>> curve_offset(List<List<IntPoint>> polygons, double delta, JoinType jointype)
        {
            ClipperOffset co = new ClipperOffset();
            co.AddPaths(polygons, jointype, EndType.etClosedPolygon);
            List<List<IntPoint>> solution = new List<List<IntPoint>>();
            co.Execute(ref solution, delta);
            return solution;
        }

        // This function creates a frame (ring) around the line of a closed polygon
        // [0] is the polygon enlarged by width, [1] the polygon shrunk by width (Clipper units)
        // A polygon too small to be shrunk gives only [0]
        public static List<List<IntPoint>> CreateFrame(List<IntPoint> polygon, int width)
        {
            List<List<IntPoint>> polygons = new List<List<IntPoint>>() { polygon };
            List<List<IntPoint>> frame = new List<List<IntPoint>>();

            List<List<IntPoint>> outer = curve_offset(polygons, width, JoinType.jtRound);
            if (outer.Count > 0) frame.Add(outer[0]);
            List<List<IntPoint>> inner = curve_offset(polygons, -width, JoinType.jtRound);
            if (inner.Count > 0) frame.Add(inner[0]);

            return frame;
        }

        // This function creates a band around the lines of the closed polygons
        // The band reaches width (Clipper units) to both sides, its holes are in the result too
        public static List<List<IntPoint>> create_offsetband(List<List<IntPoint>> polygons, int width)
        {
            ClipperOffset co = new ClipperOffset();
            co.AddPaths(polygons, JoinType.jtRound, EndType.etClosedLine);
            List<List<IntPoint>> solution = new List<List<IntPoint>>();
            co.Execute(ref solution, width);
            return solution;
        }

        // True when the polygons and the polygon have no common area
        public static bool IsIntersectionEmpty(List<List<IntPoint>> polygons, List<IntPoint> polygon)
        {
            Clipper c = new Clipper(0);
            c.AddPaths(polygons, PolyType.ptSubject, true);
            c.AddPath(polygon, PolyType.ptClip, true);
            List<List<IntPoint>> solution = new List<List<IntPoint>>();
            c.Execute(ClipType.ctIntersection, solution, PolyFillType.pftNonZero, PolyFillType.pftNonZero);
            return solution.Count == 0;
        }

        // This function removes the segments of a path which lie in the ring between ring0 and
        // ring1 (a segment whose both end points are in the ring)
        // The rest of the path is given back in pieces, in the order of the path
        // On a closed path (last point = first point) the pieces meeting at the closing point are
        // joined
        public static List<List<IntPoint>> RemoveSegmentsInsideRing(List<IntPoint> path, List<IntPoint> ring0, List<IntPoint> ring1)
        {
            List<List<IntPoint>> pieces = new List<List<IntPoint>>();
            List<IntPoint> piece = new List<IntPoint>();

            for (int i = 1; i < path.Count; i++)
            {
                if (IsPointInRingPolygon(path[i - 1], ring0, ring1) && IsPointInRingPolygon(path[i], ring0, ring1))
                {
                    // segment in the ring, the piece ends here
                    if (piece.Count > 0) pieces.Add(piece);
                    piece = new List<IntPoint>();
                    continue;
                }
                if (piece.Count == 0) piece.Add(path[i - 1]);
                piece.Add(path[i]);
            }
            if (piece.Count > 0) pieces.Add(piece);

            if (pieces.Count > 1 && path[0] == path[path.Count - 1]
                && pieces[0][0] == path[0] && piece.Count > 0)
            {
                // the last piece runs over the closing point into the first one
                piece.AddRange(pieces[0].GetRange(1, pieces[0].Count - 1));
                pieces.RemoveAt(0);
            }
            return pieces;
        }

        // True when the point lies in the ring: inside or on ring0, and not inside ring1
        public static bool IsPointInRingPolygon(IntPoint point, List<IntPoint> ring0, List<IntPoint> ring1)
        {
            return Clipper.PointInPolygon(point, ring0) != 0 && Clipper.PointInPolygon(point, ring1) != 1;
        }
    }
}
