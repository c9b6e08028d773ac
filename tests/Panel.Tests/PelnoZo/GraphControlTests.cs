using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PelnoZo;
using Xunit;

namespace Panel.Tests.PelnoZoTests
{
    /// <summary>GraphControl, the bitmap plotter of the 2D graph window: plotting a path, fitting and zooming it.</summary>
    [Collection("AlnoTo kernel")]   // shares the path store of channel 0 (GraphReadFromRt) with FGrapTests
    public class GraphControlTests : IDisposable
    {
        static readonly double[][] Path = { new[] { 0.0, 0, 0 }, new[] { 40.0, 0, 0 }, new[] { 40.0, 20, 0 }, new[] { 10.0, 30, 0 } };
        readonly string xyz = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "pelnozo_" + Guid.NewGuid().ToString("N") + ".xyz");
        readonly Form form = new Form { ClientSize = new Size(220, 160) };
        readonly GraphControl graph = new GraphControl { Dock = DockStyle.Fill };

        public GraphControlTests()
        {
            File.WriteAllLines(xyz, Path.Select(p => string.Join(" ", p.Select(v => v.ToString(System.Globalization.CultureInfo.InvariantCulture)))));
            GraphReadFromRt.OpenGraphData(xyz, 0);
            form.Controls.Add(graph);
            form.Show();
            Application.DoEvents();
            graph.SetViewXY(1);
        }

        public void Dispose()
        {
            form.Dispose();
            GraphReadFromRt.Clear(0);
            File.Delete(xyz);
        }

        /// <summary>Plots the path again, as the graph window does after a view change; gives the pixels that changed.</summary>
        Point[] Plot()
        {
            graph.SetBuffers();
            Size s = graph.ClientSize;
            int[,] before = new int[s.Width, s.Height];
            for (int x = 0; x < s.Width; x++)
                for (int y = 0; y < s.Height; y++)
                    before[x, y] = graph.GetPixel(x, y).ToArgb();
            graph.AddNewPoint(V(Path[0]), V(Path[0]), 0, 1);   // the first point only starts the line
            for (int i = 1; i < Path.Length; i++)
                graph.AddNewPoint(V(Path[i]), V(Path[i - 1]), 0, 1);
            return (from x in Enumerable.Range(0, s.Width) from y in Enumerable.Range(0, s.Height)
                    where graph.GetPixel(x, y).ToArgb() != before[x, y] select new Point(x, y)).ToArray();
        }

        static GraphicTestVector V(double[] p) { return new GraphicTestVector(p[0], p[1], p[2], Color.Lime); }

        static double DistanceToSegment(PointF p, PointF a, PointF b)
        {
            double dx = b.X - a.X, dy = b.Y - a.Y;
            double t = Math.Max(0, Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / (dx * dx + dy * dy)));
            return Math.Sqrt(Math.Pow(p.X - a.X - t * dx, 2) + Math.Pow(p.Y - a.Y - t * dy, 2));
        }

        [Fact]
        public void PlotsThePathItIsGivenAndNothingElse()
        {
            graph.Fit();
            Point[] drawn = Plot();

            Assert.NotEmpty(drawn);
            // the XY view maps the path's box (0..40, 0..30) linearly onto the box of the changed pixels, Y upwards
            int x0 = drawn.Min(p => p.X), x1 = drawn.Max(p => p.X), y0 = drawn.Min(p => p.Y), y1 = drawn.Max(p => p.Y);
            Assert.InRange((double)(x1 - x0) / (y1 - y0), 40.0 / 30 * 0.9, 40.0 / 30 * 1.1);
            Func<double[], PointF> screen = w => new PointF((float)(x0 + w[0] / 40 * (x1 - x0)), (float)(y1 - w[1] / 30 * (y1 - y0)));
            PointF[] corners = Path.Select(screen).ToArray();
            // every changed pixel lies on the path ...
            Assert.All(drawn, p => Assert.True(Enumerable.Range(1, corners.Length - 1).Min(i => DistanceToSegment(p, corners[i - 1], corners[i])) <= 2.5, "off the path: " + p));
            // ... and the path is drawn along its length
            for (int i = 1; i < corners.Length; i++)
                for (double t = 0.1; t < 1; t += 0.2)
                {
                    PointF q = new PointF(corners[i - 1].X + (float)t * (corners[i].X - corners[i - 1].X), corners[i - 1].Y + (float)t * (corners[i].Y - corners[i - 1].Y));
                    Assert.Contains(drawn, p => Math.Abs(p.X - q.X) <= 2 && Math.Abs(p.Y - q.Y) <= 2);
                }
        }

        [Fact]
        public void FitAndZoomKeepThePathInsideTheView()
        {
            Size s = graph.ClientSize;
            graph.Zoom(8, 50, 50);     // far in: the path leaves the view
            graph.Fit();
            Point[] fitted = Plot();
            int fw = fitted.Max(p => p.X) - fitted.Min(p => p.X), fh = fitted.Max(p => p.Y) - fitted.Min(p => p.Y);
            Assert.True(fw > s.Width / 2 || fh > s.Height / 2, "fit fills the view: " + fw + "x" + fh);
            Assert.All(fitted, p => Assert.True(p.X > 0 && p.Y > 0 && p.X < s.Width - 1 && p.Y < s.Height - 1, "outside: " + p));

            graph.Zoom(0.5, 50, 50);   // out about the middle: smaller, still inside
            Point[] zoomed = Plot();
            Assert.NotEmpty(zoomed);
            Assert.InRange(zoomed.Max(p => p.X) - zoomed.Min(p => p.X), fw / 2 - 3, fw / 2 + 3);
            Assert.All(zoomed, p => Assert.True(p.X > 0 && p.Y > 0 && p.X < s.Width - 1 && p.Y < s.Height - 1, "outside: " + p));
        }

        [Fact]
        public void AGraphFoldedToNothingAndOpenedAgainPlots()
        {
            graph.Dock = DockStyle.None;
            graph.Height = 0;       // its row folded away: the graph gets no height
            graph.Height = 160;
            graph.Fit();
            Assert.NotEmpty(Plot());
        }

        [Fact]
        public void UpMovesTheYMirroredViewUp()
        {
            graph.SetViewXY(2);     // the XY view mirrored in Y
            int top = Plot().Min(p => p.Y);
            graph.MoveUp();
            Assert.True(Plot().Min(p => p.Y) < top, "moved down");
        }

        [Fact]
        public void AClickOnTheDrawnPathSelectsItsSegment()
        {
            graph.Fit();
            graph.SetBuffers();
            // plotted as the window does, each point with its number in the path
            Func<int, GraphicTestVector> point = i => new GraphicTestVector(Path[i][0], Path[i][1], Path[i][2], Color.Lime, (uint)i);
            for (int i = 0; i < Path.Length; i++)
                graph.AddNewPoint(point(i), point(Math.Max(i - 1, 0)), 0, 1);
            // a click on the first segment (0,0)-(40,0), drawn along the bottom, where the click's x and y are equal
            int y = Enumerable.Range(0, graph.Height).Last(r => graph.GetPixel(graph.Width / 2, r).ToArgb() == Color.Lime.ToArgb());
            typeof(GraphControl).GetMethod("SetClickPoint", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(graph, new object[] { y, y, false, 0f, 0f, 0f, 1f });
            Assert.Equal(1, graph.GetClickItemIndex);
        }

        [Fact]
        public void AViewChangeIsToldOnceWithWhatChanged()
        {
            var told = new System.Collections.Generic.List<bool[]>();
            graph.EventTransValueChange += (c, theta, fi, ox, oy, scaling, mx, my, ax, e) => told.Add(new[] { theta, fi, scaling, mx });
            graph.Zoom(2, 50, 50);
            bool[] zoom = Assert.Single(told);
            Assert.Equal(new[] { false, false, true, false }, zoom);

            told.Clear();
            graph.SetViewXY(4);     // the XY view mirrored in X
            Assert.Single(told);
            Assert.True(told[0][3], "mirror X told");
        }

        [Fact]
        public void UndoAndRedoStepThroughTheViewsShown()
        {
            Assert.False(graph.UndoView());     // one view kept: nothing to go back to
            graph.SetUndoRedo();
            graph.SetViewIso(1);
            graph.SetUndoRedo();
            double isoFi = graph.TransFi, isoTheta = graph.TransTheta;
            Assert.True(isoFi != 0 || isoTheta != 0);

            Assert.True(graph.UndoView());
            Assert.Equal(0, graph.TransFi);
            Assert.Equal(0, graph.TransTheta);
            Assert.False(graph.UndoView());
            Assert.True(graph.RedoView());
            Assert.Equal(isoFi, graph.TransFi);
            Assert.Equal(isoTheta, graph.TransTheta);
            Assert.False(graph.RedoView());
        }

        [Fact]
        public void ASaveUnderANameThatCannotBeWrittenIsReported()
        {
            string told = null;
            TelmeDor.VELRETOREventClass.EventSetMsgFromCSharpDelegate onMessage = (i, g, n, c, m) => { if (n == 902) told = m; };
            TelmeDor.VELRETOREventClass.EventSetMsgFromCSharp += onMessage;
            var mainForm = TelmeDor.Config.MainForm;
            TelmeDor.Config.MainForm = null;        // no main window: the report's box is left out
            try
            {
                // as the graph window saves: the save runs on its own thread (a failure there ended the program)
                graph.Save(System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"), "graph.bmp"), false, System.Drawing.Imaging.ImageFormat.Bmp);
                var save = (FGraphSave)typeof(GraphControl).GetField("FGS", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(graph);
                DateTime end = DateTime.Now.AddSeconds(10);
                while (save.WorkRun && DateTime.Now < end)
                    System.Threading.Thread.Sleep(10);
            }
            finally
            {
                TelmeDor.VELRETOREventClass.EventSetMsgFromCSharp -= onMessage;
                TelmeDor.Config.MainForm = mainForm;
            }
            Assert.NotNull(told);
        }
    }
}
