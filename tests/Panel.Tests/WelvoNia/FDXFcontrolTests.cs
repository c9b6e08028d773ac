/*
 * Tests that drive the DXF view control inside a shown form. Each test writes a small DXF file to
 * the temp folder, starts a load with DxfFileRead, and pumps the message loop with Pump until the
 * control's events or status properties report that its work is done. Results are checked in three
 * ways: through the control's events (EventLoadDxfFile, EventTextGraphReady, EventClickDxfItems),
 * through the bitmap from GetBitmapGraph, or through private fields and methods reached by
 * reflection. Mouse clicks and dialog buttons are simulated by invoking protected On... handlers,
 * and a WinForms timer answers a modal dialog while the call that opened it blocks. Every test
 * closes its form and deletes its file in finally.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WelvoNia;
using Xunit;

namespace Panel.Tests.WelvoNiaTests
{
    /// <summary>The DXF view: it loads a drawing on its threads, selects by click and chain, and raises the NC lines.</summary>
    public class FDXFcontrolTests
    {
        /// <summary>A rectangle 40 x 20 of four lines on layer Contour and an arc (centre 20,10, r 5, 0..180) on layer Hole.</summary>
        internal static string WriteDrawing()
        {
            // A unique name per call, so tests running at the same time cannot write to the same
            // file.
            string file = Path.Combine(Path.GetTempPath(), "welvonia_" + Guid.NewGuid().ToString("N") + ".dxf");
            // DXF is a list of group-code and value line pairs. Group 0 starts an entity or table
            // entry, 2 names a section or layer, 62 is the colour number and 6 the line type. The
            // TABLES section declares Contour with colour 7 and Hole with colour 1.
            var dxf = new List<string>
            {
                "0", "SECTION", "2", "TABLES", "0", "TABLE", "2", "LAYER",
                "0", "LAYER", "2", "Contour", "70", "0", "62", "7", "6", "CONTINUOUS",
                "0", "LAYER", "2", "Hole", "70", "0", "62", "1", "6", "CONTINUOUS",
                "0", "ENDTAB", "0", "ENDSEC",
                "0", "SECTION", "2", "ENTITIES",
            };
            // Each entry is x1, y1, x2, y2. The four lines run (0,0) to (40,0) to (40,20) to
            // (0,20) and back to (0,0), so each line's end is the next one's start and the view
            // can join them into one chain.
            double[][] lines = { new double[] { 0, 0, 40, 0 }, new double[] { 40, 0, 40, 20 }, new double[] { 40, 20, 0, 20 }, new double[] { 0, 20, 0, 0 } };
            foreach (double[] l in lines)
                dxf.AddRange(new[] { "0", "LINE", "8", "Contour", "10", l[0] + ".0", "20", l[1] + ".0", "30", "0.0", "11", l[2] + ".0", "21", l[3] + ".0", "31", "0.0" });
            // Group 40 is the radius and 50/51 the start and end angles in degrees. The arc's ends
            // are (25,10) and (15,10), inside the rectangle and touching no line, so a chain from
            // the lines never reaches it.
            dxf.AddRange(new[] { "0", "ARC", "8", "Hole", "10", "20.0", "20", "10.0", "30", "0.0", "40", "5.0", "50", "0.0", "51", "180.0" });
            dxf.AddRange(new[] { "0", "ENDSEC", "0", "EOF" });
            File.WriteAllLines(file, dxf);
            return file;
        }

        /// <summary>
        /// Calls Application.DoEvents between checks, so window messages and timer ticks are
        /// handled on this thread while the test waits. Returns the final value of done, which is
        /// false if ms (15 s by default) passed first. Checking done once more after the loop also
        /// gives true when it turned true right at the deadline.
        /// </summary>
        internal static bool Pump(Func<bool> done, int ms = 15000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(5);
            }
            return done();
        }

        /// <summary>
        /// Reads an FDXFcontrol field by name, public or not; a name that matches no field makes
        /// GetField return null and the call throw.
        /// </summary>
        private static T Field<T>(object o, string name)
        {
            return (T)typeof(FDXFcontrol).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        /// <summary>
        /// Invokes a protected Control handler such as OnMouseDown directly, with a single
        /// left-button press at p in client coordinates.
        /// </summary>
        private static void Mouse(Control c, string method, Point p)
        {
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0) });
        }

        /// <summary>
        /// Loads the rectangle and arc, checks the layer and object counts, then clicks the bottom
        /// line in chain mode and checks that the NC program cuts the whole rectangle.
        /// </summary>
        [Fact]
        public void LoadsTheDrawing_ClickSelectsTheChain_AndRaisesItsNcLines()
        {
            string file = WriteDrawing();
            using (Form form = new Form { ClientSize = new Size(400, 300) })
            {
                FDXFcontrol dxf = new FDXFcontrol { Dock = DockStyle.Fill, TypeNoZmove = false };
                form.Controls.Add(dxf);
                form.Show();
                bool loaded = false;
                List<string> program = null;
                dxf.EventLoadDxfFile += (index, start, finished, sender) =>
                {
                    // The load counts as done only on a DxfChange report that has both start and
                    // finished set; other indexes and partial reports are ignored.
                    if (index == FDXFcontrol.ChangeIndex.DxfChange && start && finished) loaded = true;
                };
                dxf.EventTextGraphReady += (finished, lines, sender) => { if (finished) program = lines; };
                try
                {
                    dxf.DxfFileRead(file);
                    // GetGraphObjectListOk is awaited too, so the object list read by the counts
                    // below has been built.
                    Assert.True(Pump(() => loaded && dxf.GetGraphObjectListOk), "the drawing did not load");
                    Assert.Equal(2, dxf.LayerListCount);
                    // Five objects: the four lines and the arc.
                    Assert.Equal(5, dxf.GetGraphObjectItemsCount());

                    // click the bottom line near its left end (the world point 4,0), as the mouse does
                    Size main = Field<Size>(dxf, "ClientSizeMain");
                    int stBar = Field<int>(dxf, "iHeightStBar");
                    // Rebuilds the view's mapping from the world to the screen: the 40 x 20
                    // drawing is scaled by the smaller ratio to fit ClientSizeMain, then centred
                    // by shiftX and shiftY. For a 400 x 280 area the ratio is min(10, 14) = 10, so
                    // shiftX = 0 and shiftY = (280 - 200) / 2 = 40.
                    double ratio = Math.Min(main.Width / 40.0, main.Height / 20.0);
                    double shiftX = (main.Width - 40 * ratio) / 2, shiftY = (main.Height - 20 * ratio) / 2;
                    // Screen y grows downward, so world y = 0 lies at the control's height minus
                    // the status bar and the lower margin. x = 4 puts the click on the bottom line
                    // near its left end.
                    Point click = new Point((int)Math.Round(4 * ratio + shiftX), (int)Math.Round(dxf.Height - stBar - shiftY));
                    // -2 means no answer yet; the event gives the clicked object's list index.
                    int clicked = -2;
                    dxf.EventClickDxfItems += (multi, index) => clicked = index;
                    // In chain mode a click selects every object joined end to end with the
                    // clicked one. The wait lets any graphics run started by the switch finish
                    // before the click.
                    dxf.SetSelectChain(true);
                    Assert.True(Pump(() => !dxf.GetGraphWorkRun));
                    // Dropping the lines from the load's own run means only the output produced
                    // after the click is checked.
                    program = null;
                    // Down and up at the same point make a click without a drag.
                    Mouse(dxf, "OnMouseDown", click);
                    Mouse(dxf, "OnMouseUp", click);
                    Assert.True(Pump(() => clicked != -2), "the click was not answered");
                    // Index 0 is the bottom line, the first LINE in the file.
                    Assert.Equal(0, clicked);

                    // the refresh after the click brings the selection's NC lines
                    Assert.True(Pump(() => program != null), "no NC lines");
                    // the chain runs from the clicked end round the rectangle; the arc (not joined) stays out
                    var moves = program.Where(l => l.StartsWith("G0") || l.StartsWith("G1 X") || l.StartsWith("G2") || l.StartsWith("G3")).ToList();
                    Assert.Equal(new[]
                    {
                        "G0 X40.0 Y0.0 Z50.0", "G1 X0.0 Y0.0 F100.0", "G1 X0.0 Y20.0 F100.0", "G1 X40.0 Y20.0 F100.0", "G1 X40.0 Y0.0 F100.0",
                    }, moves);
                    // The line right after the rapid to the start point is the plunge to Z-10 at
                    // feed 50, before any XY cut.
                    Assert.Equal("G1 Z-10.0 F50.0", program[program.IndexOf(moves[0]) + 1]);
                    Assert.Equal("M30", program.Last());
                }
                finally
                {
                    form.Close();
                    File.Delete(file);
                }
            }
        }

        // A drawing that another program still holds open cannot be read: its layers are not reported as loaded.
        [Fact]
        public void ADrawingThatCannotBeRead_IsNotReportedAsLoaded()
        {
            string file = WriteDrawing();
            // FileShare.None keeps the file locked for the whole test, so the control's read of it
            // fails.
            FileStream held = new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            using (Form form = new Form { ClientSize = new Size(400, 300) })
            {
                FDXFcontrol dxf = new FDXFcontrol { Dock = DockStyle.Fill };
                form.Controls.Add(dxf);
                form.Show();
                var layers = new List<bool>();
                dxf.EventLoadDxfFile += (index, start, finished, sender) =>
                {
                    // Only LayerChange reports are recorded, as their finished flag: item 0 is the
                    // start report and item 1 the end report.
                    if (index == FDXFcontrol.ChangeIndex.LayerChange) layers.Add(finished);
                };
                try
                {
                    dxf.DxfFileRead(file);
                    // the first report is the load's start, the second its end
                    Assert.True(Pump(() => layers.Count > 1), "the load did not end");
                    // The end report of the failed read must carry finished = false.
                    Assert.False(layers[1]);
                }
                finally
                {
                    form.Close();
                    // The lock is released before the delete, which would fail on the held file.
                    held.Dispose();
                    File.Delete(file);
                }
            }
        }

        // The screen starts the next run on the same worker when the last one has not yet begun (WorkRun still false)
        // or was aborted inside GDI+: two runs started together each draw while the other has left its picture alone.
        [Fact]
        public void TwoRunsStartedTogether_DoNotDrawOnEachOthersPicture()
        {
            string file = WriteDrawing();
            var errors = new List<string>();
            // Collects the text of each message reported through EventSetMsgFromCSharp; the lock
            // is there because reports may come from both worker threads at once.
            TelmeDor.VELRETOREventClass.EventSetMsgFromCSharpDelegate onError = (index, group, number, channel, text) => { lock (errors) errors.Add(text); };
            using (Form form = new Form { ClientSize = new Size(400, 300) })
            {
                FDXFcontrol dxf = new FDXFcontrol { Dock = DockStyle.Fill };
                form.Controls.Add(dxf);
                form.Show();
                try
                {
                    dxf.DxfFileRead(file);
                    // Waiting until GetGraphWorkRun is false makes sure the load's own run has
                    // ended before any run is started by hand.
                    Assert.True(Pump(() => dxf.GetGraphObjectListOk && !dxf.GetGraphWorkRun), "the drawing did not load");
                    // Subscribed only after the load, so messages from the load itself are not
                    // counted.
                    TelmeDor.VELRETOREventClass.EventSetMsgFromCSharp += onError;
                    // Binds DoWork of the control's private fDxfTextGraph object as a ThreadStart,
                    // so the same instance's work can be started on two threads at once.
                    // CreateDelegate throws if no such method exists.
                    var run = (System.Threading.ThreadStart)Delegate.CreateDelegate(typeof(System.Threading.ThreadStart), Field<object>(dxf, "fDxfTextGraph"), "DoWork");
                    for (int i = 0; i < 50; i++)
                    {
                        var runs = new[] { new System.Threading.Thread(run), new System.Threading.Thread(run) };
                        foreach (var t in runs) t.Start();
                        // Pump is used rather than Join, so window messages on this thread are
                        // still handled while the two threads run.
                        Assert.True(Pump(() => runs.All(t => !t.IsAlive)), "a run did not end");
                    }
                    // Any message reported during the 50 rounds fails the test, and the texts are
                    // joined to form the failure text.
                    Assert.True(errors.Count == 0, string.Join("\n", errors));
                    // The picture must still show the drawing: some black pixel in its middle row,
                    // which the rectangle's left and right sides cross when the drawing is
                    // centred.
                    using (Bitmap picture = dxf.GetBitmapGraph())
                        Assert.Contains(Enumerable.Range(0, picture.Width), x => picture.GetPixel(x, picture.Height / 2).ToArgb() == Color.Black.ToArgb());
                }
                finally
                {
                    TelmeDor.VELRETOREventClass.EventSetMsgFromCSharp -= onError;
                    form.Close();
                    File.Delete(file);
                }
            }
        }

        /// <summary>The drawing loaded into this control in a window of its own; check gets the picture that it drew.</summary>
        static void CheckPicture(FDXFcontrol dxf, Action<Bitmap> check)
        {
            string file = WriteDrawing();
            using (Form form = new Form { ClientSize = new Size(400, 300) })
            {
                dxf.Dock = DockStyle.Fill;
                form.Controls.Add(dxf);
                form.Show();
                try
                {
                    dxf.DxfFileRead(file);
                    // The wait also needs the bitmap to be non-null, so check always gets a
                    // picture that has been drawn.
                    Assert.True(Pump(() => dxf.GetGraphObjectListOk && !dxf.GetGraphWorkRun && dxf.GetBitmapGraph() != null), "the drawing did not load");
                    // The bitmap is disposed after check returns, so check must not keep a
                    // reference to it.
                    using (Bitmap picture = dxf.GetBitmapGraph())
                        check(picture);
                }
                finally
                {
                    form.Close();
                    File.Delete(file);
                }
            }
        }

        // The CAM's view has a border: the picture is shown in the client area, so the rectangle's right side lies in it.
        [Fact]
        public void WithABorder_TheRightSideIsDrawnInsideTheClientArea()
        {
            // A FixedSingle border makes ClientSize smaller than Size.
            FDXFcontrol dxf = new FDXFcontrol { BorderStyle = BorderStyle.FixedSingle };
            CheckPicture(dxf, delegate (Bitmap picture)
            {
                int black = Color.Black.ToArgb(), right = -1;
                // Finds the right-most black pixel anywhere in the picture.
                for (int x = 0; x < picture.Width; x++)
                    for (int y = 0; y < picture.Height; y++)
                        if (picture.GetPixel(x, y).ToArgb() == black) right = Math.Max(right, x);
                // The rectangle's right side must lie in the last three client columns, measured
                // against ClientSize rather than Size.
                Assert.InRange(right, dxf.ClientSize.Width - 3, dxf.ClientSize.Width - 1);
            });
        }

        [Fact]
        public void EachLayerIsDrawnInItsOwnColour()
        {
            CheckPicture(new FDXFcontrol { TypeNoZmove = false }, delegate (Bitmap picture)
            {
                // Gathers every distinct colour in the picture.
                var colours = new HashSet<int>();
                for (int x = 0; x < picture.Width; x++)
                    for (int y = 0; y < picture.Height; y++)
                        colours.Add(picture.GetPixel(x, y).ToArgb());
                // the arc's layer Hole has colour 1, red (it was drawn yellow); Contour's 7, white, is drawn black on the white view
                Assert.Contains(Color.Red.ToArgb(), colours);
                Assert.DoesNotContain(Color.Yellow.ToArgb(), colours);
                Assert.Contains(Color.Black.ToArgb(), colours);
            });
        }

        [Fact]
        public void CirclesChosenByDiameter_AreRunAsTheirCentres()
        {
            // This file has no TABLES section, so the layer Holes is known only from its entities.
            string file = Path.Combine(Path.GetTempPath(), "welvonia_" + Guid.NewGuid().ToString("N") + ".dxf");
            var dxf = new List<string> { "0", "SECTION", "2", "ENTITIES" };
            // Each triple is centre x, centre y and radius, giving diameters 6, 6 and 10.
            foreach (string[] c in new[] { new[] { "10", "10", "3" }, new[] { "30", "10", "3" }, new[] { "20", "30", "5" } })
                dxf.AddRange(new[] { "0", "CIRCLE", "8", "Holes", "10", c[0] + ".0", "20", c[1] + ".0", "30", "0.0", "40", c[2] + ".0" });
            // A line on the same layer, as an object that is not a circle.
            dxf.AddRange(new[] { "0", "LINE", "8", "Holes", "10", "0.0", "20", "0.0", "30", "0.0", "11", "40.0", "21", "0.0", "31", "0.0" });
            dxf.AddRange(new[] { "0", "ENDSEC", "0", "EOF" });
            File.WriteAllLines(file, dxf);
            using (Form form = new Form { ClientSize = new Size(400, 300) })
            {
                FDXFcontrol control = new FDXFcontrol { Dock = DockStyle.Fill, TypeNoZmove = false };
                form.Controls.Add(control);
                form.Show();
                List<string> program = null;
                control.EventTextGraphReady += (finished, lines, sender) => { if (finished) program = lines; };
                try
                {
                    control.DxfFileRead(file);
                    // Four objects: the three circles and the line.
                    Assert.True(Pump(() => control.GetGraphObjectListOk && control.GetGraphObjectItemsCount() == 4), "the drawing did not load");

                    // the dialog asks for the diameters 5 .. 7
                    Timer timer = new Timer { Interval = 50 };
                    timer.Tick += delegate
                    {
                        SelectCCform dialog = Application.OpenForms.OfType<SelectCCform>().FirstOrDefault();
                        if (dialog == null) return;
                        timer.Stop();
                        // Reads a private control field of the dialog by its name.
                        Func<string, Control> f = n => (Control)typeof(SelectCCform).GetField(n, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
                        // The range 5 to 7 takes the two circles of diameter 6 and leaves out the
                        // one of diameter 10.
                        f("textboxMin").Text = "5";
                        f("textboxMax").Text = "7";
                        typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f("buttonOK"), new object[] { EventArgs.Empty });
                    };
                    timer.Start();
                    control.Command_DxfSelectCirc();
                    // Disposed once the modal call has returned.
                    timer.Dispose();

                    Assert.True(Pump(() => !control.GetGraphWorkRun));
                    program = null;
                    control.CalcGraphObjectListOnlyProgram();
                    Assert.True(Pump(() => program != null), "no NC lines");
                    // Each chosen circle becomes a rapid to its centre at Z50, a plunge to Z-10 at
                    // feed 50 and a retract at feed 200. The circle of diameter 10 at (20,30) and
                    // the line are absent.
                    Assert.Equal(new[]
                    {
                        "S1000.0 M5", "G0 X10.0 Y10.0 Z50.0", "G1 Z-10.0 F50.0", "G1 Z50.0 F200.0",
                        "G0 X30.0 Y10.0 Z50.0", "G1 Z-10.0 F50.0", "G1 Z50.0 F200.0", "M5", "M30",
                    }, program);
                }
                finally
                {
                    form.Close();
                    File.Delete(file);
                }
            }
        }

        [Fact]
        public void ASplineRunsAsLinesOnItsCurve()
        {
            // degree 2, control points (0,0) (5,10) (10,0): the curve y = 2x - x^2/5
            string file = Path.Combine(Path.GetTempPath(), "welvonia_" + Guid.NewGuid().ToString("N") + ".dxf");
            // Groups: 70 holds flag 8, 71 degree 2, 72 six knots, 73 three control points and 74
            // no fit points.
            var dxf = new List<string> { "0", "SECTION", "2", "ENTITIES", "0", "SPLINE", "8", "0", "70", "8", "71", "2", "72", "6", "73", "3", "74", "0" };
            // The clamped knots 0,0,0,1,1,1 make the curve a single quadratic Bezier from (0,0) to
            // (10,0), with x = 10t and y = 20t(1-t). At t = 0.5 that gives (5,5), and 2*5 - 25/5 =
            // 5.
            foreach (string k in new[] { "0.0", "0.0", "0.0", "1.0", "1.0", "1.0" }) dxf.AddRange(new[] { "40", k });
            foreach (string[] c in new[] { new[] { "0.0", "0.0" }, new[] { "5.0", "10.0" }, new[] { "10.0", "0.0" } })
                dxf.AddRange(new[] { "10", c[0], "20", c[1], "30", "0.0" });
            dxf.AddRange(new[] { "0", "ENDSEC", "0", "EOF" });
            File.WriteAllLines(file, dxf);
            using (Form form = new Form { ClientSize = new Size(400, 300) })
            {
                FDXFcontrol control = new FDXFcontrol { Dock = DockStyle.Fill };
                form.Controls.Add(control);
                form.Show();
                List<string> program = null;
                // Reports with null lines are ignored.
                control.EventTextGraphReady += (finished, lines, sender) => { if (finished && lines != null) program = lines; };
                try
                {
                    control.DxfFileRead(file);
                    Assert.True(Pump(() => control.GetGraphObjectListOk), "the drawing did not load");
                    control.CalcGraphObjectListOnlyProgram();
                    Assert.True(Pump(() => program != null), "no NC lines");
                    // The first rapid must go to the spline's start point.
                    Assert.StartsWith("G0 X0.0 Y0.0", program.First(l => l.StartsWith("G0")));
                    // Splits each "G1 X.. Y.." line into words and parses the second and third
                    // words, without their letter, with the invariant culture, since the program
                    // writes a point as the decimal sign.
                    var points = program.Where(l => l.StartsWith("G1 X")).Select(l => l.Split(' '))
                        .Select(w => new { X = double.Parse(w[1].Substring(1), System.Globalization.CultureInfo.InvariantCulture), Y = double.Parse(w[2].Substring(1), System.Globalization.CultureInfo.InvariantCulture) }).ToList();
                    // More than two points show that the curve was split into several lines.
                    Assert.True(points.Count > 2);
                    Assert.Equal(10.0, points.Last().X, 3);
                    Assert.Equal(0.0, points.Last().Y, 3);
                    // Every point must lie on the curve to two decimals.
                    foreach (var p in points) Assert.Equal(2 * p.X - p.X * p.X / 5, p.Y, 2);
                }
                finally
                {
                    form.Close();
                    File.Delete(file);
                }
            }
        }
    }
}
