using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using TelmeDor;
using static TelmeDor.DxfConverter;

namespace WelvoNia
{
    /// <summary>
    /// Worker of FDXFcontrol: reads the DXF (TelmeDor.DxfConverter), draws it into a bitmap
    /// and generates the NC program from the visible items with the tool values of their layer and colour.
    /// Runs on the thread "ViewDxfThread" and hands its results back through FDXFcontrol.TextGraphReady.
    /// </summary>
    internal class FDxfTextGraph
    {
        public static bool SplineCalcNew = true;
        public static bool DrawHatch = false;

        private readonly FDXFcontrol dxfControl;
        private readonly string fileName;
        private readonly bool bVisCount;
        private readonly DxfConverter dxfClass = new DxfConverter();
        private static readonly NumberFormatInfo nfi = new NumberFormatInfo { NumberDecimalSeparator = "." };

        private readonly object workLock = new object();
        private bool fBreak;
        private bool fRun;
        private bool bLoaded;
        private Size sizeMain, sizeGiven;
        private Bitmap bitmap;
        private Graphics graphics;
        private double fZoom = 1;
        private double offsetX;
        private double offsetY;
        private double ratio;
        private double initMaxX = double.NaN, initMinX = double.NaN, initMaxY = double.NaN, initMinY = double.NaN;
        private int colorLastIndex = -1;
        private readonly Dictionary<int, Color> colorItems = new Dictionary<int, Color>();

        public List<GraphObject> GraphObjectList = new List<GraphObject>();
        /// <summary>Direction of each selected item (true: run from its end).</summary>
        public List<bool> GraphSelectList = new List<bool>();
        public List<int> GraphSelectListIndex = new List<int>();
        public List<int> GraphSelUndoList = new List<int>();
        public List<int> GraphVisibleList = new List<int>();
        public bool GraphSelectListReverse;

        public double maxX, minX, maxY, minY;
        public double minAngleStep = 1;
        public double minValueDiff = 0.001;
        public bool CuttingMode;
        public bool VisibleGridLines;
        public bool DisableMovementZ;
        public bool MillOrLathe = true;
        public bool OnlyGraph;
        public bool OnlyText;
        public bool ReadOnlyDxfFile;
        public bool CircleOnlyCenter;
        public double RotationValue;
        public bool SetChangeWPwithRotation;
        public double DefaultScale = 1;
        /// <summary>Work zero in use.</summary>
        public DoublePoint OrigoPoint;
        /// <summary>Work zero being chosen.</summary>
        public DoublePoint Origo2Point;

        /// <param name="strFile">DXF file, or null/"" when the items come from AddGraphObjectList</param>
        public FDxfTextGraph(FDXFcontrol iDXFcontrol, string strFile, bool visCount)
        {
            dxfControl = iDXFcontrol;
            fileName = strFile;
            bVisCount = visCount;
            SetValues(iDXFcontrol);
        }

        public bool WorkBreak { set { fBreak = value; } }
        public bool WorkRun { get { return fRun; } }
        public double GetRatio { get { return ratio; } }
        public double GetZoomOffsetX { get { return offsetX; } }
        public double GetZoomOffsetY { get { return offsetY; } }
        public double SetZoom { get { return fZoom; } set { fZoom = value; } }
        public float GetOpenProgressPercent { get { return dxfClass.GetOpenProgressPercent; } }
        public bool GetVersionMmInfo { get { return dxfClass.GetUnitMM; } }
        public SizeF GetPiecesTextSize
        {
            get
            {
                if (!bVisCount || graphics == null) return SizeF.Empty;
                return graphics.MeasureString(GraphObjectList.Count.ToString(), SystemFonts.DefaultFont);
            }
        }

        // the screen's size (VerifySize) counts the control's border; the picture fills its client area
        public void SetValues(FDXFcontrol iDXFcontrol) { sizeGiven = iDXFcontrol.ClientSizeMain; sizeMain = sizeGiven - (iDXFcontrol.Size - iDXFcontrol.ClientSize); }
        public void SetDxfEncoding(Encoding setEnc, bool unit) { dxfClass.SetDxfEncoding(setEnc, unit); }
        public bool GetHasDxfBlocks() { return dxfClass.HasDxfBlocks; }
        public string GetProperty()
        {
            return "Items: " + GraphObjectList.Count + " X: " + minX.ToString("0.###", nfi) + " .. " + maxX.ToString("0.###", nfi)
                + " Y: " + minY.ToString("0.###", nfi) + " .. " + maxY.ToString("0.###", nfi);
        }

        public void InitMinMaxValueSet(double imaxX, double iminX, double imaxY, double iminY)
        {
            initMaxX = imaxX; initMinX = iminX; initMaxY = imaxY; initMinY = iminY;
        }
        public void InitMinMaxValueReset() { InitMinMaxValueSet(double.NaN, double.NaN, double.NaN, double.NaN); }

        public bool IsZoom() { return fZoom != 1; }
        public bool IsTransform() { return offsetX != 0 || offsetY != 0; }
        public void ResetTransform(bool onlyOffset)
        {
            offsetX = 0; offsetY = 0;
            if (!onlyOffset) fZoom = 1;
        }
        /// <param name="absolute">true: the offset is set, false: it is added</param>
        public void SetOffset(double dx, double dy, bool absolute)
        {
            if (absolute) { offsetX = dx; offsetY = dy; }
            else { offsetX += dx; offsetY += dy; }
        }
        /// <param name="second">true: the chosen zero becomes the work zero, false: the chosen zero starts at the work zero</param>
        public void SetOrigo(bool second)
        {
            if (second) OrigoPoint = Origo2Point;
            else Origo2Point = OrigoPoint;
        }
        public bool VerifySize(Size size) { return size == sizeGiven; }

        public GraphObject GetTransformObject(GraphObject objectGraph, double scaleVal)
        {
            return dxfClass.GetTransformObject(RotationValue, objectGraph, scaleVal * DefaultScale);
        }
        public GraphObject GetItemClone(int index) { return (GraphObject)GraphObjectList[index].Clone(); }

        public void AddGraphObjectList(GraphObject item, int index)
        {
            if (index < 0 || index >= GraphObjectList.Count) GraphObjectList.Add(item);
            else GraphObjectList.Insert(index, item);
            bLoaded = true;
        }
        public bool ChangeDxfItem(int index, GraphObject newitem)
        {
            if (index < 0 || index >= GraphObjectList.Count) return false;
            GraphObjectList[index] = newitem;
            return true;
        }
        public bool RemoveGraphObjectOneItem(int index)
        {
            if (index < 0 || index >= GraphObjectList.Count) return false;
            GraphObjectList.RemoveAt(index);
            ClearAllList();
            return true;
        }
        public void RemoveGraphObjectListAll()
        {
            GraphObjectList.Clear();
            GraphVisibleList.Clear();
            ClearAllList();
        }
        public void ClearAllList()
        {
            GraphSelectList.Clear();
            GraphSelectListIndex.Clear();
            GraphSelUndoList.Clear();
        }

        public void ResetColorLastIndex() { colorLastIndex = -1; }
        public bool SetDxfColorItem(Color setcolor, GraphObject item)
        {
            int i = GraphObjectList.IndexOf(item, colorLastIndex + 1);
            if (i < 0) i = GraphObjectList.IndexOf(item);
            if (i < 0) return false;
            colorItems[i] = setcolor;
            colorLastIndex = i;
            return true;
        }
        public bool ResetDxfColorItems(Color setcolor)
        {
            bool ret = colorItems.Count > 0;
            colorItems.Clear();
            return ret;
        }

        public void Init()
        {
            ClearAllList();
            ResetTransform(false);
        }

        public void DisposeData()
        {
            fBreak = true;
            lock (workLock)
            {
                GraphObjectList.Clear();
                GraphVisibleList.Clear();
                ClearAllList();
                if (graphics != null) graphics.Dispose();
                if (bitmap != null) bitmap.Dispose();
                graphics = null;
                bitmap = null;
            }
        }

        public Bitmap GetBitmap() { return bitmap == null ? null : (Bitmap)bitmap.Clone(); }

        /// <summary>Thread: read (when needed), draw and/or generate, then report to the control.</summary>
        public void DoWork()
        {
            fRun = true;
            fBreak = false;
            List<string> programList = null;
            List<GraphObject> selItems = null; List<int> selIndex = null;
            Bitmap ready = null;
            bool finished = true;
            try
            {
                // one run at a time: a run aborted inside GDI+ (Mono ends it only when the call returns) or one not yet
                // begun when the screen looked (WorkRun) still draws on bitmap/graphics; the next run and DisposeData wait for it
                lock (workLock)
                {
                    if (!string.IsNullOrEmpty(fileName) && (!bLoaded || ReadOnlyDxfFile) && File.Exists(fileName))
                    {
                        SortedList<string, LayerProperties> layers = dxfClass.GetLayerListFromDxf(fileName);
                        TransformStruct trans = new TransformStruct { ScaleI = 1, ScaleII = 1 };
                        List<int> counts = new List<int>();
                        DxfVersion ver = new DxfVersion();
                        List<DxfLineType> lineTypes = new List<DxfLineType>();
                        GraphObjectList = dxfClass.GetAllDataFromDxf(fileName, layers, trans, ref counts, ref ver, ref lineTypes);
                        bLoaded = true;
                        ClearAllList();
                    }
                    // a file without items holds no drawing (no DXF; the reader then gives only its default layer "0"): not finished
                    if (!string.IsNullOrEmpty(fileName) && GraphObjectList.Count == 0) finished = false;
                    if (fBreak) return;
                    CalcVisibleAndMinMax();
                    // OnlyGraph: no program; OnlyText: no drawing; both (after a click): the drawing with the selection and its program
                    if (!OnlyText || OnlyGraph) DrawGraph();
                    if (fBreak) return;
                    // the screen copies the picture on its thread, when the next run may already replace it: it gets a copy of its own
                    ready = GetBitmap();
                    // the screen's thread changes the selection meanwhile: taken here, where the run's errors are caught
                    selIndex = new List<int>(GraphSelectListIndex);
                    selItems = selIndex.ConvertAll(i => GraphObjectList[i]);
                    if ((!OnlyGraph || OnlyText) && !ReadOnlyDxfFile) programList = GenerateProgram();
                }
            }
            catch (Exception ex)
            {
                VELRETOREventClass.EventSetMsgFromCSharpFire(12, 9, 902, "Dxf textgraph error:" + ex.Message);
                finished = false;
            }
            finally
            {
                fRun = false;
            }
            if (!fBreak && !dxfControl.DisposedForm)
                dxfControl.InvokeReady(dxfControl.TextGraphReady, finished, graphics, ready, programList, selItems, selIndex);
            if (ready != null) ready.Dispose();
        }

        private bool IsVisible(GraphObject o)
        {
            LayerProperties lp;
            SortedList<string, LayerProperties> layers = dxfControl.LayerList;
            if (layers == null || o.Layer == null || !layers.TryGetValue(o.Layer, out lp)) return true;
            return lp.Visible;
        }

        private void CalcVisibleAndMinMax()
        {
            GraphVisibleList.Clear();
            maxX = maxY = double.MinValue;
            minX = minY = double.MaxValue;
            for (int i = 0; i < GraphObjectList.Count; i++)
            {
                GraphObject o = GetTransformObject(GraphObjectList[i], 1);
                if (!IsVisible(o)) continue;
                GraphVisibleList.Add(i);
                foreach (DoublePoint p in ItemPoints(o))
                {
                    minX = Math.Min(minX, p.X); maxX = Math.Max(maxX, p.X);
                    minY = Math.Min(minY, p.Y); maxY = Math.Max(maxY, p.Y);
                }
            }
            if (!double.IsNaN(initMaxX)) { maxX = initMaxX; minX = initMinX; maxY = initMaxY; minY = initMinY; }
            if (minX > maxX) { minX = minY = 0; maxX = maxY = 1; }
            double w = Math.Max(maxX - minX, minValueDiff), h = Math.Max(maxY - minY, minValueDiff);
            ratio = Math.Min(Math.Max(sizeMain.Width - 1, 1) / w, Math.Max(sizeMain.Height - 1, 1) / h) * fZoom;
        }

        /// <summary>Arcs and circles: the reader's CIRCLE/ARC (Circle), the control's Arc and the polyline's arc segment (Polyarc).</summary>
        private static bool IsArc(GraphObject o)
        {
            return (o.Type == DxfItemType.Arc || o.Type == DxfItemType.Circle || o.Type == DxfItemType.Polyarc) && o.Radius > 0;
        }
        private static bool IsFullCircle(GraphObject o) { return Math.Abs(o.DeltaAngle) >= 360.0 - 1e-9; }
        private static bool IsSpline(GraphObject o) { return o.Type >= ObjectType.DXFSpline && o.Type <= ObjectType.DXFSpline_2013; }

        /// <summary>The line points of a spline (DxfSplineConvert through the control), null when it gives none.</summary>
        private List<DoublePoint> SplineLine(GraphObject o)
        {
            int len = 4000;
            DxfSplineConvert.t_xyz[] buf = new DxfSplineConvert.t_xyz[len + 1];
            int n = dxfControl.GetLinesFromSpline(o, Math.Max(minValueDiff, 0.001), ref len, ref buf);
            if (n < 2 || n > buf.Length) return null;
            List<DoublePoint> pts = new List<DoublePoint>();
            for (int i = 0; i < n; i++) pts.Add(new DoublePoint(buf[i].x, buf[i].y));
            return pts;
        }

        /// <summary>End points of an item, and for an arc or circle the box of the full circle.</summary>
        private static IEnumerable<DoublePoint> ItemPoints(GraphObject o)
        {
            if (IsArc(o))
            {
                yield return new DoublePoint(o.CenterPoint.X - o.Radius, o.CenterPoint.Y - o.Radius);
                yield return new DoublePoint(o.CenterPoint.X + o.Radius, o.CenterPoint.Y + o.Radius);
            }
            else if (IsSpline(o) && o.SplinePoints != null)
            {
                foreach (SplinePointsItem p in o.SplinePoints) yield return new DoublePoint(p.PointX, p.PointY);
            }
            else
            {
                yield return o.StartPoint;
                if (o.Type != DxfItemType.Point) yield return o.EndPoint;
            }
        }

        private PointF ToScreen(double x, double y)
        {
            double shiftX = (sizeMain.Width - (maxX - minX) * ratio) / 2;
            double shiftY = (sizeMain.Height - (maxY - minY) * ratio) / 2;
            return new PointF((float)((x - minX) * ratio + shiftX + offsetX),
                (float)(sizeMain.Height - ((y - minY) * ratio + shiftY - offsetY)));
        }

        private void DrawGraph()
        {
            if (graphics != null) graphics.Dispose();
            if (bitmap != null) bitmap.Dispose();
            bitmap = new Bitmap(Math.Max(sizeMain.Width, 1), Math.Max(sizeMain.Height, 1));
            graphics = Graphics.FromImage(bitmap);
            graphics.Clear(SystemColors.Window);
            if (VisibleGridLines) DrawGridlines();
            foreach (int i in GraphVisibleList)
            {
                if (fBreak) return;
                GraphObject o = GetTransformObject(GraphObjectList[i], 1);
                Color c;
                if (!colorItems.TryGetValue(i, out c))
                    c = GraphSelectListIndex.Contains(i) ? Color.Magenta : ColorList[Math.Max(Math.Abs(o.ColorIndex) - 1, 0) % ColorList.Length];   // colours 1..9 are ColorList[0..8], as in the colour combo
                using (Pen pen = new Pen(c))
                {
                    if (IsArc(o))
                    {
                        PointF tl = ToScreen(o.CenterPoint.X - o.Radius, o.CenterPoint.Y + o.Radius);
                        float d = (float)(2 * o.Radius * ratio);
                        if (d < 1) continue;
                        if (IsFullCircle(o)) graphics.DrawEllipse(pen, tl.X, tl.Y, d, d);
                        else graphics.DrawArc(pen, tl.X, tl.Y, d, d, (float)-o.StartAngle, (float)-o.DeltaAngle);
                    }
                    else if (o.Type == DxfItemType.Line || o.Type == DxfItemType.Polyline)
                        graphics.DrawLine(pen, ToScreen(o.StartPoint.X, o.StartPoint.Y), ToScreen(o.EndPoint.X, o.EndPoint.Y));
                    else if (IsSpline(o))
                    {
                        List<DoublePoint> pts = SplineLine(o);
                        if (pts != null) graphics.DrawLines(pen, pts.ConvertAll(p => ToScreen(p.X, p.Y)).ToArray());
                    }
                    else if (o.Type == DxfItemType.Point)
                    {
                        PointF pt = ToScreen(o.StartPoint.X, o.StartPoint.Y);
                        graphics.DrawRectangle(pen, pt.X - 1, pt.Y - 1, 2, 2);
                    }
                }
            }
        }

        public void DrawGridlines()
        {
            if (graphics == null) return;
            using (Pen pen = new Pen(SystemColors.Control))
            {
                PointF o = ToScreen(0, 0);
                graphics.DrawLine(pen, 0, o.Y, sizeMain.Width, o.Y);
                graphics.DrawLine(pen, o.X, 0, o.X, sizeMain.Height);
            }
        }

        /// <summary>
        /// Tool values of an item, as the screen keeps them: without Z moves one set for all (ValueDefTool),
        /// else the set of its layer and colour (the layer's first when its colour has none, the default when its layer has none).
        /// </summary>
        private FDXFcontrol.ValuesOfToolsStruckt ToolValues(GraphObject o)
        {
            if (DisableMovementZ) return dxfControl.ValueDefTool;
            List<List<FDXFcontrol.ValuesOfToolsStruckt>> tools = dxfControl.ValuesOfTools;
            int li = dxfControl.LayerList_IndexOfKey(o.Layer);
            if (tools == null || li < 0 || li >= tools.Count || tools[li].Count == 0) return FDXFcontrol.GetDefaultValue();
            int ci = o.ColorIndex >= 0 && o.ColorIndex < tools[li].Count ? o.ColorIndex : 0;
            return tools[li][ci];
        }

        private string F(double v) { return Math.Round(v, 4).ToString("0.0###", nfi); }

        /// <summary>
        /// NC program (the screen puts its head before it) of the selected items in their order and direction,
        /// or of every visible item when none is selected, relative to the work zero. An item that does not start
        /// where the last ended: retract to the safe distance, rapid to its start, plunge to the work depth.
        /// Lines and polyline segments G1, arcs G3 counter-clockwise / G2 clockwise with the centre words of the plane's axes (I for X, J for Y or C, K for Z) from their start.
        /// GraphSelectList holds for each selected item true when it runs from its start to its end.
        /// </summary>
        private List<string> GenerateProgram()
        {
            List<string> prog = new List<string>();
            DoublePoint? last = null;
            FDXFcontrol.ValuesOfToolsStruckt lastTool = new FDXFcontrol.ValuesOfToolsStruckt(false);
            bool first = true;
            // the control's axes and values as its status bar shows a point (without "Ø"); the depth on the axis the plane leaves out
            string a1 = dxfControl.strAx1.Replace("Ø", ""), a2 = dxfControl.strAx2.Replace("Ø", ""), d = (a1 + a2).Contains("Z") ? ((a1 + a2).Contains("X") ? "Y" : "X") : "Z";
            Func<double, double, string> P = (x, y) => a1 + F(x * dxfControl.ddiam1) + " " + a2 + F(y * dxfControl.ddiam2);
            Func<double, double, string> C = (x, y) => "IJJK"["XYCZ".IndexOf(a1)] + F(x) + " " + "IJJK"["XYCZ".IndexOf(a2)] + F(y);
            bool selected = GraphSelectListIndex.Count > 0;
            List<int> order = selected ? new List<int>(GraphSelectListIndex) : new List<int>(GraphVisibleList);
            List<bool> reverse = new List<bool>();
            for (int k = 0; k < order.Count; k++)
                reverse.Add(selected && k < GraphSelectList.Count && !GraphSelectList[k]);
            if (selected && GraphSelectListReverse)
            {
                order.Reverse();
                reverse.Reverse();
                for (int k = 0; k < reverse.Count; k++) reverse[k] = !reverse[k];
            }
            for (int k = 0; k < order.Count; k++)
            {
                if (fBreak) return null;
                GraphObject o = GetTransformObject(GraphObjectList[order[k]], 1);
                bool rev = reverse[k];
                bool isArc = IsArc(o);
                List<DoublePoint> spline = IsSpline(o) ? SplineLine(o) : null;
                if (spline != null) { o.StartPoint = spline[0]; o.EndPoint = spline[spline.Count - 1]; }
                else if (!isArc && o.Type != DxfItemType.Line && o.Type != DxfItemType.Polyline && o.Type != DxfItemType.Point) continue;
                // circles chosen by their diameter (CircleOnlyCenter): their centres, as points
                bool isPoint = o.Type == DxfItemType.Point || (CircleOnlyCenter && isArc && IsFullCircle(o));
                if (isPoint) { o.StartPoint = isArc ? o.CenterPoint : o.StartPoint; isArc = false; }
                FDXFcontrol.ValuesOfToolsStruckt t = ToolValues(o);
                bool noZ = DisableMovementZ || t.NoAxis3;
                DoublePoint s = o.StartPoint, e = isPoint || (isArc && IsFullCircle(o)) ? o.StartPoint : o.EndPoint;
                if (rev) { DoublePoint x = s; s = e; e = x; }
                s = new DoublePoint(s.X - OrigoPoint.X, s.Y - OrigoPoint.Y);
                e = new DoublePoint(e.X - OrigoPoint.X, e.Y - OrigoPoint.Y);

                bool connected = last.HasValue && Math.Abs(last.Value.X - s.X) <= minValueDiff && Math.Abs(last.Value.Y - s.Y) <= minValueDiff;
                if (!connected && !first && !(DisableMovementZ || lastTool.NoAxis3))
                    prog.Add("G1 " + d + F(lastTool.SafeDistance) + " F" + F(lastTool.RetractFeed));
                if (first || t.Revolution != lastTool.Revolution || t.SpindleDirection != lastTool.SpindleDirection)
                    prog.Add("S" + F(t.Revolution) + " M" + t.SpindleDirection);
                lastTool = t;
                if (!connected)
                {
                    prog.Add("G0 " + P(s.X, s.Y) + (noZ ? "" : " " + d + F(t.SafeDistance)));
                    if (!noZ) prog.Add("G1 " + d + F(t.WorkDepth) + " F" + F(t.PlungeFeed));
                }
                first = false;
                if (isArc)
                    prog.Add(((o.DeltaAngle >= 0) != rev ? "G3 " : "G2 ") + P(e.X, e.Y) + " " + C(o.CenterPoint.X - OrigoPoint.X - s.X,
                        o.CenterPoint.Y - OrigoPoint.Y - s.Y) + " F" + F(t.Feed));
                else if (spline != null)
                {
                    if (rev) spline.Reverse();
                    for (int i = 1; i < spline.Count; i++)
                        prog.Add("G1 " + P(spline[i].X - OrigoPoint.X, spline[i].Y - OrigoPoint.Y) + " F" + F(t.Feed));
                }
                else if (!isPoint)
                    prog.Add("G1 " + P(e.X, e.Y) + " F" + F(t.Feed));
                last = e;
            }
            if (!first && !(DisableMovementZ || lastTool.NoAxis3))
                prog.Add("G1 " + d + F(lastTool.SafeDistance) + " F" + F(lastTool.RetractFeed));
            prog.Add("M5");
            prog.Add("M30");
            return prog;
        }
    }
}
