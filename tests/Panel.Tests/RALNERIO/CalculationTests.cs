using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using RALNERIO;
using Xunit;

namespace Panel.Tests.RALNERIOTests
{
    /// <summary>
    /// The calculations write their NC text into the current directory and work on the thread
    /// under hu-HU, so each test runs in a temp directory, restores both, and the collection
    /// runs alone.
    /// </summary>
    [CollectionDefinition("RALNERIO", DisableParallelization = true)]
    public class RalnerioCollection { }

    [Collection("RALNERIO")]
    public class CalculationTests : IDisposable
    {
        readonly string cwd = Environment.CurrentDirectory;
        readonly CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        readonly string tmp = Path.Combine(Path.GetTempPath(), "ralnerio-" + Guid.NewGuid().ToString("N"));

        public CalculationTests()
        {
            Directory.CreateDirectory(tmp);
            Environment.CurrentDirectory = tmp;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = cwd;
            Thread.CurrentThread.CurrentCulture = culture;
            Directory.Delete(tmp, true);
        }

        static NC_input G(int g, double x, double y, double i = 0, double j = 0) { return new NC_input(g, x, y, i, j); }

        static FCM_TechData Tech(double zbizt)
        {
            // tool 10, stepover 0.5 (5 mm), Zmin -5, Zmax 0, cutting feed 500, rapid 3000
            return new FCM_TechData(10, 0.5, 1, 0, 1, -5, 0, zbizt, 0, 5, 1, 0, 0, 0, 500, 3000, false);
        }

        [Fact]
        public void OffsetOfSquareToTheRightGoesAroundItWithCornerArcs()
        {
            // Square 0..10 counterclockwise, offset 1 to the right (outside): the sides move out
            // by 1 and each corner becomes a quarter circle of radius 1 about the corner, G3 with
            // I/J from the arc start to the corner.
            var square = new List<NC_input> { G(1, 0, 0), G(1, 10, 0), G(1, 10, 10), G(1, 0, 10), G(1, 0, 0) };
            var offset = new List<NC_input>();

            var err = OffsetCalc.xGenerateOffset(square, 1, 0.01, false, ref offset);

            Assert.Equal(Errors.Errorcodes.NoErrors, err);
            var expected = new[,]
            {
                { 1, 0, -1, 0, 0 }, { 1, 10, -1, 0, 0 }, { 3, 11, 0, 0, 1 },
                { 1, 11, 10, 0, 0 }, { 3, 10, 11, -1, 0 }, { 1, 0, 11, 0, 0 },
                { 3, -1, 10, 0, -1 }, { 1, -1, 0, 0, 0 }, { 3, 0, -1, 1, 0 },
            };
            Assert.Equal(expected.GetLength(0), offset.Count);
            for (int k = 0; k < offset.Count; k++)
            {
                Assert.Equal((int)expected[k, 0], offset[k].G);
                Assert.Equal(expected[k, 1], offset[k].X, 3);
                Assert.Equal(expected[k, 2], offset[k].Y, 3);
                Assert.Equal(expected[k, 3], offset[k].I, 3);
                Assert.Equal(expected[k, 4], offset[k].J, 3);
            }
            Assert.Contains("N3 G3 X11.000 Y0.000 I0.000 J1.000", File.ReadAllText("nc_offsetcurve.txt"));
        }

        // The caller (the CAM screen) formats its own numbers after a calculation: its culture is
        // as it was, not the hu-HU that the calculations use inside.
        [Fact]
        public void OffsetAndContourLeaveTheCallersCulture()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            var square = new List<NC_input> { G(1, 0, 0), G(1, 10, 0), G(1, 10, 10), G(1, 0, 10), G(1, 0, 0) };
            var offset = new List<NC_input>();
            GeometryData geom = null;

            Assert.Equal(Errors.Errorcodes.NoErrors, OffsetCalc.xGenerateOffset(square, 1, 0.01, false, ref offset));
            Assert.Equal(CultureInfo.InvariantCulture, Thread.CurrentThread.CurrentCulture);
            GenerateContourCalc.xGenerateContour(square, new List<List<NC_input>> { new List<NC_input>() }, 4, 0, ref geom, new Axes("X", "Y", "Z", "I", "J"));
            Assert.Equal(CultureInfo.InvariantCulture, Thread.CurrentThread.CurrentCulture);
        }

        [Fact]
        public void PocketRoughingSpiralsOutFromTheCentreAndClearsTheCorners()
        {
            // Square pocket -30..30, tool 10, helix radius 2: the largest inscribed circle is
            // radius 30 about the centre, the helix starts 2 from it, the spiral grows to
            // 30 - 5 = 25, and the tool centre stays inside -25..25, reaching each corner.
            var pocket = new List<NC_input> { G(1, -30, -30), G(1, 30, -30), G(1, 30, 30), G(1, -30, 30), G(1, -30, -30) };
            var axes = new Axes("X", "Y", "Z", "I", "J");
            GeometryData geom = null;

            var contErr = GenerateContourCalc.xGenerateContour(pocket, new List<List<NC_input>> { new List<NC_input>() }, 10, 0, ref geom, axes);
            List<NC_output> path = null;
            var tech = new TechnologyData(10, 0.4, 2, 0, 5, -5, 0, 5, 0, 5, 1, 0, 0, 100, 500, 3000, true);
            var pathErr = GenerateToolPathCalc.GenerateToolpath(geom, axes, ref path, tech);

            Assert.Equal(Errors.Errorcodes.ContourNoErrors, contErr);
            Assert.InRange(geom.maxcircle_radius_list.Max(), 29.9, 30.1);
            Assert.Equal(Errors.Errorcodes.NoErrors, pathErr);
            Func<NC_output, double> r = p => Math.Sqrt(p.X * p.X + p.Y * p.Y);
            Assert.Equal(0, path[0].G);
            Assert.InRange(r(path[0]), 1.9, 2.1);
            Assert.InRange(path.Where(p => p.R != 0).Max(r), 24.9, 25.1);
            Assert.All(path, p => Assert.InRange(Math.Max(Math.Abs(p.X), Math.Abs(p.Y)), 0, 25.001));
            foreach (var c in new[] { new[] { -25, -25 }, new[] { 25, -25 }, new[] { 25, 25 }, new[] { -25, 25 } })
            {
                Assert.Contains(path, p => Math.Abs(p.X - c[0]) < 0.15 && Math.Abs(p.Y - c[1]) < 0.15);
            }
            Assert.StartsWith("N1 G0 X", File.ReadAllText("nc_toolpath_test.txt"));
        }

        [Fact]
        public void StepRoughingCutsRingsAroundTheIslandInsideTheStock()
        {
            // Stock square -30..30, island a full circle of radius 10 at the origin, tool 10,
            // step 5. The rings are circles of radius 10 + 5k; the stock is enlarged by
            // 5 + 2 = 7 to -37..37 (corner arcs at distance 30*sqrt(2) + 7 = 49.43), so rings
            // 15..45 are cut and 50 is the first beyond it. Rings 40 and 45 cross the sides
            // +-37 and fall into 4 arcs each, every one entered by retract, rapid and plunge.
            var stock = new List<object> { G(1, -30, -30), G(1, 30, -30), G(1, 30, 30), G(1, -30, 30), G(1, -30, -30) };
            var islands = new List<List<object>> { new List<object> { G(1, 10, 0), G(3, 10, 0, -10, 0) } };
            List<NC_output> path = null;

            var err = FCM_GenerateToolPathCalc.GenerateToolpath(stock, islands, Tech(10), new Axes("X", "Y", "Z", "I", "J"), ref path);

            Assert.Equal(FCM_Errors.Errorcodes.NoErrors, err);
            Func<NC_output, double> r = p => Math.Sqrt(p.X * p.X + p.Y * p.Y);
            // starts with a rapid to where ring 45 meets a side: (+-25.61, +-37), 25.61 = sqrt(45^2 - 37^2)
            Assert.Equal(0, path[0].G);
            Assert.Equal(45, r(path[0]), 1);
            Assert.Equal(37, Math.Max(Math.Abs(path[0].X), Math.Abs(path[0].Y)), 1);
            int plunges = path.Where((p, i) => i > 0 && p.G == 1 && p.Z == -5 && path[i - 1].G == 0).Count();
            Assert.Equal(8, plunges);
            var cuts = path.Where(p => p.G == 1).ToList();
            Assert.All(cuts, p => Assert.InRange(Math.Max(Math.Abs(p.X), Math.Abs(p.Y)), 0, 37.01));
            Assert.All(cuts, p => Assert.InRange(Math.Abs(r(p) - 5 * Math.Round(r(p) / 5)), 0, 0.02));
            Assert.Equal(new double[] { 45, 40, 35, 30, 25, 20, 15 }, cuts.Select(p => 5 * Math.Round(r(p) / 5)).Distinct());
            var last = path[path.Count - 1];
            Assert.Equal(0, last.G);
            Assert.Equal(10, last.Z);
            Assert.StartsWith("N1 G0 X", File.ReadAllText("tool_path.txt"));
        }

        [Fact]
        public void StepRoughingCutsEveryPartOfARing()
        {
            // A C-shaped stock open to the right between y -20 and 20, enlarged by 7 to bars that
            // end at y -13 and 13 and x -13; the island of radius 5 sits in the lower bar at
            // (35, -30). Ring 45 reaches across the opening into the upper bar before it reaches
            // round through the left bar, so it falls into a part in each bar: both are cut.
            var stock = new List<object> { G(1, -40, -40), G(1, 40, -40), G(1, 40, -20), G(1, -20, -20), G(1, -20, 20), G(1, 40, 20), G(1, 40, 40), G(1, -40, 40), G(1, -40, -40) };
            var islands = new List<List<object>> { new List<object> { G(1, 40, -30), G(3, 40, -30, -5, 0) } };
            List<NC_output> path = null;

            var err = FCM_GenerateToolPathCalc.GenerateToolpath(stock, islands, Tech(10), new Axes("X", "Y", "Z", "I", "J"), ref path);

            Assert.Equal(FCM_Errors.Errorcodes.NoErrors, err);
            Func<NC_output, double> r = p => Math.Sqrt((p.X - 35) * (p.X - 35) + (p.Y + 30) * (p.Y + 30));
            var ring45 = path.Where(p => p.G == 1 && Math.Abs(r(p) - 45) < 0.02).ToList();
            Assert.Contains(ring45, p => p.Y > 13);
            Assert.Contains(ring45, p => p.Y < -13);
        }

        [Fact]
        public void StepRoughingStopsWhenRetractHeightIsNotAboveTheTop()
        {
            var reported = new List<FCM_Errors.Errorcodes>();
            FCM_ProgressEvent.ProgressStateChanged handler = (s, e, code) => reported.Add(code);
            FCM_ProgressEvent.ProgressEventValue += handler;
            try
            {
                var stock = new List<object> { G(1, 0, 0), G(1, 50, 0), G(1, 50, 50), G(1, 0, 50), G(1, 0, 0) };
                List<NC_output> path = null;

                // Z_bizt 0 = Zmax 0
                var err = FCM_GenerateToolPathCalc.GenerateToolpath(stock, null, Tech(0), new Axes("X", "Y", "Z", "I", "J"), ref path);

                Assert.Equal(FCM_Errors.Errorcodes.ZbiztError, err);
                Assert.Equal(FCM_Errors.Errorcodes.FCM_Err_ZLargerZbiztError, err);
                Assert.Equal(FCM_Errors.Errorcodes.ZbiztError, Assert.Single(reported));
                Assert.Null(path);
                Assert.False(File.Exists("tool_path.txt"));
            }
            finally
            {
                FCM_ProgressEvent.ProgressEventValue -= handler;
            }
        }
    }
}
