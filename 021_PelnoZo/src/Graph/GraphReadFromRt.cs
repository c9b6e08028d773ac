/*
 * Holds, per channel, a bounded list of tool path vectors read from the kernel's graphics line,
 * and offers queries, .xyz import and export, and STL stock helpers on it. A static constructor
 * subscribes to the kernel's graph-data event. Each event pulls vectors in blocks of ReadBlock
 * into the channel's GraphData through GetGraphData, then raises EventNewVector so views can
 * redraw. GraphData counts the vectors it has dropped, so numbers counted since the last Clear
 * stay valid after the oldest ones fall out. The dictionary is guarded by locking it and each list
 * by locking the list itself; readers that do longer work take a copy of the list first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using AlnoTo;
using CGraphVector = AlnoTo.Direct.Channel.GraphicsLine.CGraphVector;

namespace PelnoZo
{
    /// <summary>
    /// Keeps, for each channel, the tool path vectors that the kernel sends (AlnoTo.Channel.GraphicsLine):
    /// when the kernel reports new graph data, the new vectors are read and EventNewVector tells the views.
    /// </summary>
    public static class GraphReadFromRt
    {
        /// <summary>Most vectors a channel keeps; older ones fall out.</summary>
        public static uint MaxNumberData = 200000;
        /// <summary>Set to stop a running search for a graph item.</summary>
        public static bool breakSearchGraph;

        /// <summary>
        /// Raised with the channel index after each block of vectors read from the kernel and after
        /// an .xyz file is loaded; it runs synchronously on the thread that raised the kernel event
        /// or called OpenGraphData.
        /// </summary>
        public delegate void EventNewVectorDelegate(int chIndex, EventArgs e);
        public static event EventNewVectorDelegate EventNewVector;
        /// <summary>
        /// Raised during SaveGraphData with a percent: 0 at the first entry, then every 1000
        /// entries, and 100 once the file is closed.
        /// </summary>
        public delegate void EventSaveVectorDelegate(int chIndex, int percent);
        public static event EventSaveVectorDelegate EventSaveVector;

        /// <summary>
        /// Maps a channel index to its GraphData; entries are created on first request by
        /// GetGraphData, and every lookup or insert locks this dictionary.
        /// </summary>
        static readonly Dictionary<int, GraphData> data = new Dictionary<int, GraphData>();
        const int ReadBlock = 25;   // the kernel hands over at most 25 vectors a call (GraphicsLineSerialize)

        /// <summary>
        /// Runs once, before the first use of the class, so vectors only start arriving after some
        /// member of GraphReadFromRt has been touched.
        /// </summary>
        static GraphReadFromRt()
        {
            AlnoTo.Channel.GraphicsLine.EventGraphData += GraphicsLine_EventGraphData;
        }

        /// <summary>
        /// A channel's window onto its path: list holds at most MaxNumberData vectors and removed
        /// counts the older ones dropped, so a vector's number since the last clear is removed plus
        /// its list index.
        /// </summary>
        public class GraphData
        {
            internal readonly List<CGraphVector> list = new List<CGraphVector>();
            internal uint removed;
            internal uint clearItemNr;
            public readonly int ChIndex;
            public bool IsGraphWinOpened;

            /// <summary>
            /// When called from GetGraphData the lookup finds nothing, because that method only
            /// constructs for missing channels; the lock on data is then re-entered on the same
            /// thread. For an existing channel the new object shares that entry's list and copies
            /// its removed count as it is at this moment.
            /// </summary>
            public GraphData(int chIndex)
            {
                ChIndex = chIndex;
                GraphData gd;
                lock (data)
                    if (data.TryGetValue(chIndex, out gd))
                    {
                        list = gd.list;
                        removed = gd.removed;
                    }
            }

            /// <summary>All vectors the channel had since its last clear.</summary>
            public uint NumberOfAllVectors { get { lock (list) return removed + (uint)list.Count; } }

            /// <summary>Vectors kept now.</summary>
            public int CountNr { get { lock (list) return list.Count; } }

            /// <summary>The vector of number nr (counted since the clear); null if it is no longer kept.</summary>
            public CGraphVector? getListItem(uint nr, bool any)
            {
                lock (list)
                {
                    // The nr < removed test comes first, so the unsigned subtraction never wraps.
                    // Example: removed 5 and Count 3 keep numbers 5 to 7, so nr 6 reads index 1,
                    // while nr 4 and nr 8 give null.
                    if (nr < removed || nr - removed >= list.Count)
                        return null;
                    return list[(int)(nr - removed)];
                }
            }

            /// <summary>The kept vector at index i.</summary>
            public CGraphVector ReadVector(int i)
            {
                // An index outside the list gives a default vector instead of throwing.
                lock (list)
                    return i >= 0 && i < list.Count ? list[i] : default(CGraphVector);
            }

            internal void Add(CGraphVector v)
            {
                lock (list)
                {
                    list.Add(v);
                    // One drop per Add is enough, because the list grows by one each time. removed
                    // rises with it, so the number of every kept vector stays the same.
                    if (list.Count > MaxNumberData)
                    {
                        list.RemoveAt(0);
                        removed++;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the channel's single GraphData, creating and storing it under the data lock on
        /// first request, so two threads asking at once get the same object.
        /// </summary>
        public static GraphData GetGraphData(int chIndex)
        {
            lock (data)
            {
                GraphData gd;
                if (!data.TryGetValue(chIndex, out gd))
                {
                    gd = new GraphData(chIndex);
                    data[chIndex] = gd;
                }
                return gd;
            }
        }

        /// <summary>Writes the channel's path as .xyz text: a line "X Y Z G" for each vector (G: its G code).</summary>
        public static void SaveGraphData(string fileName, int chIndex)
        {
            GraphData gd = GetGraphData(chIndex);
            CGraphVector[] list;
            // Copies the list under its lock, so the file is written without blocking the kernel
            // reader.
            lock (gd.list) list = gd.list.ToArray();
            using (StreamWriter w = new StreamWriter(fileName))
                for (int i = 0; i < list.Length; i++)
                {
                    // Command codes are not path points and are left out of the file, but they
                    // still count in the progress percent, which is based on the whole copy.
                    if (list[i].Code.IsCommandCode)
                        continue;
                    // InvariantCulture keeps a dot as the decimal separator, so OpenGraphData can
                    // read the file back.
                    w.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3}", list[i].X, list[i].Y, list[i].Z, list[i].Code.Gcode));
                    // Example: 5000 entries report 0, 20, 40, 60 and 80 percent at entries 0,
                    // 1000, 2000, 3000 and 4000, then 100 after the loop.
                    if (i % 1000 == 0)
                        EventSaveVector?.Invoke(chIndex, i * 100 / list.Length);
                }
            EventSaveVector?.Invoke(chIndex, 100);
        }

        /// <summary>Replaces the channel's path by the points of an .xyz file ("X Y Z" or "X Y Z G" a line; G1 if none).</summary>
        public static void OpenGraphData(string fileName, int chIndex)
        {
            // The old path is cleared first, so a file with no readable line leaves the channel
            // empty.
            Clear(chIndex);
            GraphData gd = GetGraphData(chIndex);
            uint counter = 0;
            foreach (string line in File.ReadAllLines(fileName))
            {
                // Space, tab, semicolon and comma all separate fields, and a run of them counts as
                // one.
                string[] f = line.Split(new[] { ' ', '\t', ';', ',' }, StringSplitOptions.RemoveEmptyEntries);
                float x, y, z;
                // A line with fewer than three numbers, such as a header, is skipped without
                // stopping the load.
                if (f.Length < 3 || !float.TryParse(f[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                    || !float.TryParse(f[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y)
                    || !float.TryParse(f[2], NumberStyles.Float, CultureInfo.InvariantCulture, out z))
                    continue;
                ushort g;
                CGraphVector v = new CGraphVector();
                v.X = x; v.Y = y; v.Z = z;
                v.Code = 0;
                // A missing or non-integer fourth field gives G code 1; for example the line "1.5
                // 2 3" becomes X 1.5, Y 2, Z 3 with G1.
                v.Code.Gcode = f.Length > 3 && ushort.TryParse(f[3], out g) ? g : (ushort)1;
                // Counter numbers the points read from 0 in file order; skipped lines take no
                // number.
                v.Counter = counter++;
                gd.Add(v);
            }
            // Raised once after all points are added, unlike the kernel path, which raises it
            // after each block.
            EventNewVector?.Invoke(chIndex, EventArgs.Empty);
        }

        /// <summary>
        /// Empties the list and restarts numbering while the GraphData object stays in the
        /// dictionary, so anyone holding it sees the empty list.
        /// </summary>
        public static void Clear(int chIndex)
        {
            GraphData gd = GetGraphData(chIndex);
            lock (gd.list)
            {
                gd.clearItemNr = 0;   // the numbering starts again at 0 (removed below): a redraw starts at the first vector after the clear
                gd.list.Clear();
                gd.removed = 0;
            }
        }

        /// <summary>Number of the first vector after the channel's last clear, where a redraw starts.</summary>
        public static uint GetClearItemNr(int chIndex)
        {
            return GetGraphData(chIndex).clearItemNr;
        }

        /// <summary>
        /// Handler of the kernel's graph-data event. Each round asks for vectors starting one after
        /// the ID that LastVectorID holds for the channel (0 when that array is null), with start
        /// read again every round, and appends each vector returned. A non-positive return, an
        /// empty block or a block shorter than ReadBlock ends the loop. At most 10000 rounds run,
        /// so one event takes at most 250000 vectors.
        /// </summary>
        static void GraphicsLine_EventGraphData(int chIndex, int DataLength, bool wasClear, EventArgs e)
        {
            // A clear reported by the kernel empties the channel before the new vectors are added,
            // so they are numbered from 0.
            if (wasClear)
                Clear(chIndex);
            // One buffer is reused for every round; n goes in as its size and the loop below takes
            // n as the number of entries filled.
            CGraphVector[] buf = new CGraphVector[ReadBlock];
            UInt16 clearCount = 0;
            for (int loop = 0; loop < 10000; loop++)
            {
                int n = ReadBlock;
                uint start = AlnoTo.Channel.GraphicsLine.LastVectorID == null ? 0 : AlnoTo.Channel.GraphicsLine.LastVectorID[chIndex] + 1;
                if (AlnoTo.Channel.GraphicsLine.GetGraphVector(chIndex, start, ref n, ref buf, ref clearCount) <= 0 || n <= 0)
                    break;
                for (int i = 0; i < n; i++)
                    GetGraphData(chIndex).Add(buf[i]);
                EventNewVector?.Invoke(chIndex, EventArgs.Empty);
                if (n < ReadBlock)
                    break;
            }
        }

        /// <summary>
        /// Scans the whole list under its lock for the smallest or largest value picked by f.
        /// Command and ref-mode codes are skipped, and with withoutG0 so is every G code that is a
        /// multiple of 5, 0 among them. If nothing is scanned, the result stays double.MaxValue for
        /// a minimum or double.MinValue for a maximum, which callers can test for.
        /// </summary>
        static double MinMax(int chIndex, Func<CGraphVector, double> f, bool max, bool withoutG0)
        {
            double r = max ? double.MinValue : double.MaxValue;
            GraphData gd = GetGraphData(chIndex);
            lock (gd.list)
                foreach (CGraphVector v in gd.list)
                {
                    if (v.Code.IsCommandCode || v.Code.IsRefMode || (withoutG0 && v.Code.Gcode % 5 == 0))
                        continue;
                    r = max ? Math.Max(r, f(v)) : Math.Min(r, f(v));
                }
            return r;
        }

        /// <summary>
        /// Six ranges over all kept points, then the same six without the multiple-of-5 G codes;
        /// every call scans the list again.
        /// </summary>
        public static double getListMinX(int ch) { return MinMax(ch, v => v.X, false, false); }
        public static double getListMinY(int ch) { return MinMax(ch, v => v.Y, false, false); }
        public static double getListMinZ(int ch) { return MinMax(ch, v => v.Z, false, false); }
        public static double getListMaxX(int ch) { return MinMax(ch, v => v.X, true, false); }
        public static double getListMaxY(int ch) { return MinMax(ch, v => v.Y, true, false); }
        public static double getListMaxZ(int ch) { return MinMax(ch, v => v.Z, true, false); }
        public static double getListMinXWithoutG0(int ch) { return MinMax(ch, v => v.X, false, true); }
        public static double getListMinYWithoutG0(int ch) { return MinMax(ch, v => v.Y, false, true); }
        public static double getListMinZWithoutG0(int ch) { return MinMax(ch, v => v.Z, false, true); }
        public static double getListMaxXWithoutG0(int ch) { return MinMax(ch, v => v.X, true, true); }
        public static double getListMaxYWithoutG0(int ch) { return MinMax(ch, v => v.Y, true, true); }
        public static double getListMaxZWithoutG0(int ch) { return MinMax(ch, v => v.Z, true, true); }

        /// <summary>
        /// Finds the first path segment of the channel that passes within areaSize of the clicked point in the plane
        /// (17 XY, 18 XZ, 19 YZ). Returns the counter of its end vector, or -1. With startEnd the clicked point
        /// snaps to the nearer end of the segment.
        /// </summary>
        public static int GetGraphItemFromPos(int chIndex, int plane, bool startEnd, bool withG0, ref float x, ref float y, ref float z,
                                              float areaSize, ref CGraphVector act, ref CGraphVector before)
        {
            // Works on a copy of the list, so the search can run while new vectors arrive.
            GraphData gd = GetGraphData(chIndex);
            CGraphVector[] list;
            lock (gd.list) list = gd.list.ToArray();
            // h and v map a point to the plane's horizontal and vertical axes: Y and Z for YZ, X
            // and Y for XY, and X and Z for any other plane value.
            Func<double, double, double, double> h = (vx, vy, vz) => plane == (int)TelmeDor.TGrPlane.YZ ? vy : vx;
            Func<double, double, double, double> v = (vx, vy, vz) => plane == (int)TelmeDor.TGrPlane.XY ? vy : vz;
            double px = h(x, y, z), py = v(x, y, z);
            // Each pair of neighbours forms a segment, tested in list order, so the earliest
            // matching segment wins, not the nearest one. Setting breakSearchGraph ends the loop
            // with -1; nothing here resets it.
            for (int i = 1; i < list.Length && !breakSearchGraph; i++)
            {
                CGraphVector a = list[i - 1], b = list[i];
                // The end vector decides: a segment is skipped when its end is a command or
                // ref-mode code or, without withG0, a G code that is a multiple of 5.
                if (b.Code.IsCommandCode || b.Code.IsRefMode || (!withG0 && b.Code.Gcode % 5 == 0))
                    continue;
                double ax = h(a.X, a.Y, a.Z), ay = v(a.X, a.Y, a.Z), bx = h(b.X, b.Y, b.Z), by = v(b.X, b.Y, b.Z);
                // The hit area is a square of side 2*areaSize centred on the click. Example: a
                // click at (10, 5) with areaSize 1 gives 9..11 by 4..6, which the segment (0,
                // 5)-(20, 5) crosses.
                if (!SegmentIntersectRectangle(px - areaSize, py - areaSize, px + areaSize, py + areaSize, ax, ay, bx, by))
                    continue;
                act = b;
                before = a;
                if (startEnd)
                {
                    // Compares squared distances in the plane, and a tie picks the end vector b.
                    // All three coordinates of the chosen vector are written back, including the
                    // one outside the plane.
                    CGraphVector s = (ax - px) * (ax - px) + (ay - py) * (ay - py) < (bx - px) * (bx - px) + (by - py) * (by - py) ? a : b;
                    x = s.X; y = s.Y; z = s.Z;
                }
                // Counter is the number the kernel or the file loader gave the vector, not its
                // list index.
                return (int)b.Counter;
            }
            return -1;
        }

        /// <summary>
        /// Box of an STL file (ASCII or binary): its min/max in X, Y, Z, the number of triangles and, as text, how many
        /// normals the file gives. false (values untouched) if the file can't be read.
        /// </summary>
        public static bool StlGetStockMinMaxFromFile(string fileName, ref int numTriangles, ref double minx, ref double maxx, ref double miny,
                                                     ref double maxy, ref double minz, ref double maxz, ref string numTriangleNormal)
        {
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
                return false;
            List<float[]> vertices = new List<float[]>();
            int triangles = 0, normals = 0;
            byte[] bytes = File.ReadAllBytes(fileName);
            // The file counts as binary STL only when its size is exactly an 80-byte header, a
            // 4-byte triangle count and 50 bytes per triangle; 50L keeps the product from
            // overflowing. Example: 2 triangles need 184 bytes. A file of any other size is read
            // as ASCII text.
            if (bytes.Length >= 84 && 84 + 50L * BitConverter.ToUInt32(bytes, 80) == bytes.Length)
            {
                triangles = (int)BitConverter.ToUInt32(bytes, 80);
                for (int t = 0; t < triangles; t++)
                {
                    int o = 84 + t * 50;
                    // Each 50-byte record holds the normal (12 bytes), three vertices of three
                    // floats (36 bytes) and two trailing bytes. A normal counts when any of its
                    // components is non-zero.
                    if (BitConverter.ToSingle(bytes, o) != 0 || BitConverter.ToSingle(bytes, o + 4) != 0 || BitConverter.ToSingle(bytes, o + 8) != 0)
                        normals++;
                    for (int k = 0; k < 3; k++)
                        vertices.Add(new[] { BitConverter.ToSingle(bytes, o + 12 + k * 12), BitConverter.ToSingle(bytes, o + 16 + k * 12), BitConverter.ToSingle(bytes, o + 20 + k * 12) });
                }
            }
            else
                foreach (string line in File.ReadAllLines(fileName))
                {
                    // In ASCII, a "vertex x y z" line adds a point and each "facet" line adds a
                    // triangle. Its normal counts when any of the three fields after "facet
                    // normal" is not the text "0".
                    string[] f = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    float x, y, z;
                    if (f.Length == 4 && f[0] == "vertex" && float.TryParse(f[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                        && float.TryParse(f[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y) && float.TryParse(f[3], NumberStyles.Float, CultureInfo.InvariantCulture, out z))
                        vertices.Add(new[] { x, y, z });
                    else if (f.Length > 0 && f[0] == "facet")
                    {
                        triangles++;
                        if (f.Length == 5 && (f[2] != "0" || f[3] != "0" || f[4] != "0"))
                            normals++;
                    }
                }
            // If no vertex was found, all ref values keep what they held.
            if (vertices.Count == 0)
                return false;
            minx = miny = minz = double.MaxValue;
            maxx = maxy = maxz = double.MinValue;
            foreach (float[] v in vertices)
            {
                minx = Math.Min(minx, v[0]); maxx = Math.Max(maxx, v[0]);
                miny = Math.Min(miny, v[1]); maxy = Math.Max(maxy, v[1]);
                minz = Math.Min(minz, v[2]); maxz = Math.Max(maxz, v[2]);
            }
            numTriangles = triangles;
            numTriangleNormal = normals.ToString();
            return true;
        }

        /// <summary>Writes the box as an ASCII STL file of 12 triangles (2 a side), normals outwards.</summary>
        public static void StlSaveBox(string fileName, double x0, double x1, double y0, double y1, double z0, double z1)
        {
            // Corner i takes x1, y1 or z1 where bit 0, 1 or 2 of i is set; for example i = 5 gives
            // (x1, y0, z1).
            double[][] p = new double[8][];
            for (int i = 0; i < 8; i++)
                p[i] = new[] { (i & 1) == 0 ? x0 : x1, (i & 2) == 0 ? y0 : y1, (i & 4) == 0 ? z0 : z1 };
            // each side: its normal and its corners counter-clockwise seen from outside
            int[][] sides = { new[] { 0, 2, 3, 1 }, new[] { 4, 5, 7, 6 }, new[] { 0, 1, 5, 4 }, new[] { 2, 6, 7, 3 }, new[] { 0, 4, 6, 2 }, new[] { 1, 3, 7, 5 } };
            string[] n = { "0 0 -1", "0 0 1", "0 -1 0", "0 1 0", "-1 0 0", "1 0 0" };
            using (StreamWriter w = new StreamWriter(fileName))
            {
                w.WriteLine("solid stock");
                // Each side's four corners are split along the diagonal from its first to its
                // third corner into triangles 0-1-2 and 0-2-3, which keeps the side's winding.
                for (int s = 0; s < 6; s++)
                    foreach (int[] t in new[] { new[] { 0, 1, 2 }, new[] { 0, 2, 3 } })
                    {
                        w.WriteLine("facet normal " + n[s]);
                        w.WriteLine("outer loop");
                        foreach (int k in t)
                        {
                            double[] c = p[sides[s][k]];
                            // InvariantCulture writes dot decimals, which the ASCII reader above
                            // expects.
                            w.WriteLine(string.Format(CultureInfo.InvariantCulture, "vertex {0} {1} {2}", c[0], c[1], c[2]));
                        }
                        w.WriteLine("endloop");
                        w.WriteLine("endfacet");
                    }
                w.WriteLine("endsolid stock");
            }
        }

        /// <summary>true when the segment (x1,y1)-(x2,y2) touches the rectangle (minX,minY)-(maxX,maxY).</summary>
        public static bool SegmentIntersectRectangle(double minX, double minY, double maxX, double maxY, double x1, double y1, double x2, double y2)
        {
            // Liang-Barsky clipping
            double t0 = 0, t1 = 1, dx = x2 - x1, dy = y2 - y1;
            // p and q pair up the left, right, bottom and top edges: p is the segment's direction
            // against the edge, and q is how far the start point lies inside that edge.
            double[] p = { -dx, dx, -dy, dy };
            double[] q = { x1 - minX, maxX - x1, y1 - minY, maxY - y1 };
            for (int i = 0; i < 4; i++)
            {
                // A zero p means the segment runs parallel to that edge, and it misses when its
                // start lies outside the edge (q < 0).
                if (p[i] == 0)
                {
                    if (q[i] < 0) return false;
                    continue;
                }
                // t is where the line meets this edge. Entering edges raise t0 and leaving edges
                // lower t1, both starting at the segment's 0..1. Example: (0, 5)-(20, 5) against
                // 9..11 by 4..6 gives t0 0.45 and t1 0.55, so the segment hits.
                double t = q[i] / p[i];
                if (p[i] < 0) t0 = Math.Max(t0, t);
                else t1 = Math.Min(t1, t);
                // Once the entry lies past the exit, the segment misses the rectangle.
                if (t0 > t1) return false;
            }
            return true;
        }
    }
}
