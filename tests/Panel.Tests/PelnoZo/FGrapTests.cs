using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlnoTo.Parameters;
using CalvoLio;
using PelnoZo;
using TelmeDor;
using VELRETORInternal;
using Xunit;

namespace Panel.Tests.PelnoZoTests
{
    /// <summary>
    /// FGrap, the 2D graph window of a channel, opened under Xvfb against the kernel stand-in: when the kernel
    /// reports new graph data the window's reader asks the kernel for the tool path lines, and the lines that
    /// reach the reader are plotted by the window's drawing thread into its GraphControl.
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class FGrapTests : ShellTests.StartedProgram
    {
        readonly string xyz = Path.Combine(Path.GetTempPath(), "pelnozo_fgrap_" + Guid.NewGuid().ToString("N") + ".xyz");
        // given back at the end: the other tests of the process set their own machine
        readonly System.Collections.Generic.List<System.Collections.Generic.List<int>> axisList =
            new System.Collections.Generic.List<System.Collections.Generic.List<int>>(global::AlnoTo.Channel.Positions.ChannelAxisList);
        readonly System.Collections.Generic.List<double> graphValues = Config.GraphicValueList[0];

        public FGrapTests()
        {
            // the graph settings of channel 0 as the settings load gives them (scale 1, drawing channel 0)
            if (Config.GraphicValueList[0] == null || Config.GraphicValueList[0].Count < 15)
                Config.GraphicValueList[0] = new System.Collections.Generic.List<double> { 0, 0, 0, 0, 1, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0 };
        }

        public override void Dispose()
        {
            base.Dispose();
            GraphReadFromRt.Clear(0);
            global::AlnoTo.Channel.Positions.ChannelAxisList.Clear();
            global::AlnoTo.Channel.Positions.ChannelAxisList.AddRange(axisList);
            Config.GraphicValueList[0] = graphValues;
            File.Delete(xyz);
        }

        [Fact]
        public void OpensAsksTheKernelForThePathAndPlotsIt()
        {
            shell.Show();
            FGrap window = (FGrap)shell.OpenScreen(FormClassEnum.Graphic, "", -1, -1, true);   // Graphics > Graphics
            try
            {
                Application.DoEvents();
                GraphControl graph = (GraphControl)typeof(FGrap).GetField("graphControl", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window);
                Assert.True(graph.Visible && graph.Width > 0);

                // the kernel reports new graph data of channel 0: its lines are asked for (GetGraphVector, 70612), from the first on
                global::AlnoTo.Channel.GraphicsLine.EventGraphDataFire(0, 3, false);
                string request = Assert.Single(File.ReadAllLines(log).Where(l => l.StartsWith("70612 ")));
                Assert.Equal(new[] { "0", "25", "0" }, request.Trim().Split(' ').Skip(1).Take(3));

                // lines that reach the reader (here imported as .xyz) are plotted by the window
                Color back = graph.GetPixel(graph.Width / 2, graph.Height / 2);
                File.WriteAllLines(xyz, new[] { "0 0 0", "40 0 0", "40 30 0", "0 30 0", "0 0 0" });
                GraphReadFromRt.OpenGraphData(xyz, 0);
                Assert.True(WaitFor(() => graph.PointerPlotted(0) == 5), "plotted: " + graph.PointerPlotted(0));
                int drawn = 0;
                for (int x = 0; x < graph.Width; x++)
                    for (int y = 0; y < graph.Height; y++)
                        if (graph.GetPixel(x, y).ToArgb() != back.ToArgb())
                            drawn++;
                Assert.True(drawn > 20, "pixels drawn: " + drawn);
            }
            finally
            {
                window.CloseItReally();   // off the static events (kernel graph data, user change) before later tests fire them
            }
        }

        static T Field<T>(FGrap window, string name)
        {
            return (T)typeof(FGrap).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window);
        }

        /// <summary>A path of n points (a polygon round the origin) as an .xyz file dropped on the window, as its import does.</summary>
        void Drop(FGrap window, int n)
        {
            File.WriteAllLines(xyz, Enumerable.Range(0, n).Select(i => (40 * Math.Cos(i * 2 * Math.PI / n)).ToString("0.###", System.Globalization.CultureInfo.InvariantCulture)
                + " " + (30 * Math.Sin(i * 2 * Math.PI / n)).ToString("0.###", System.Globalization.CultureInfo.InvariantCulture) + " 0"));
            typeof(FGrap).GetMethod("OnDragDropPrivate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, new object[] { new[] { xyz }, 1 });
        }

        [Fact]
        public void GraphicsClosedAndOpenedAgainDrawsAPath()
        {
            shell.Show();
            FGrap first = (FGrap)shell.OpenScreen(FormClassEnum.Graphic, "", -1, -1, true);   // Graphics > Graphics
            Application.DoEvents();
            first.Close();                                                                     // its Close key
            Application.DoEvents();
            FGrap window = (FGrap)shell.OpenScreen(FormClassEnum.Graphic, "", -1, -1, true);  // Graphics > Graphics again
            try
            {
                Assert.NotSame(first, window);
                Drop(window, 5);
                Assert.True(WaitFor(() => Field<GraphControl>(window, "graphControl").PointerPlotted(0) == 5));
            }
            finally
            {
                window.CloseItReally();
            }
        }

        [Fact]
        public void ASecondImportIsDrawnWhole()
        {
            shell.Show();
            FGrap window = (FGrap)shell.OpenScreen(FormClassEnum.Graphic, "", -1, -1, true);
            try
            {
                GraphControl graph = Field<GraphControl>(window, "graphControl");
                Drop(window, 6);
                Assert.True(WaitFor(() => graph.PointerPlotted(0) == 6), "first: " + graph.PointerPlotted(0));
                Drop(window, 4);    // a shorter path after it
                Assert.True(WaitFor(() => graph.PointerPlotted(0) == 4), "second: " + graph.PointerPlotted(0));
            }
            finally
            {
                window.CloseItReally();
            }
        }

        [Fact]
        public void TheNewWindowKeyOpensAnotherGraphicsWindow()
        {
            shell.Show();
            FGrap window = (FGrap)shell.OpenScreen(FormClassEnum.Graphic, "", -1, -1, true);
            FGrap[] windows = null;
            try
            {
                Field<VelretorMenuItem>(window, "migrapnew").Fire();    // Migrapnew, as the bar does at a press
                Application.DoEvents();
                windows = shell.Controls.OfType<FGrap>().ToArray();
                Assert.Equal(2, windows.Length);
                Assert.True(windows.All(w => w.Visible));

                windows.Single(w => w != window).Close();    // the new window's Close key
                Application.DoEvents();
                // a press and a move of the mouse in the first window's graph (off its corner keys) sketch there
                GraphControl graph = Field<GraphControl>(window, "graphControl");
                MouseEventArgs middle = new MouseEventArgs(MouseButtons.Left, 1, graph.Width / 2, graph.Height / 2, 0);
                foreach (string on in new[] { "OnMouseDown", "OnMouseMove" })
                    typeof(Control).GetMethod(on, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(graph, new object[] { middle });
            }
            finally
            {
                foreach (FGrap w in windows ?? new[] { window })
                    w.CloseItReally();
            }
        }

        [Fact]
        public void TheSplitPictureShowsTheFourViews()
        {
            string dir = Config.DialogDefInitDirectory;
            Config.DialogDefInitDirectory = Path.GetDirectoryName(xyz);
            string bmp = Path.ChangeExtension(xyz, ".bmp");
            shell.Show();
            FGrap window = (FGrap)shell.OpenScreen(FormClassEnum.Graphic, "", -1, -1, true);
            try
            {
                VelretorMenuItem split = Field<VelretorMenuItem>(window, "migraphsplit");
                split.Checked = true;   // as the bar does at a press of a check key
                split.Fire();
                Drop(window, 5);
                Assert.True(WaitFor(() => Field<GraphControl>(window, "graphControl").PointerPlotted(0) == 5));
                using (Timer answer = new Timer { Interval = 50 })
                {
                    answer.Tick += delegate
                    {
                        foreach (CalraDor.TouchOpenForm f in Application.OpenForms.OfType<CalraDor.TouchOpenForm>().Where(f => f.Visible).ToArray())
                        {
                            Control[] all = All(f);
                            all.OfType<TextBox>().First(t => !t.ReadOnly).Text = Path.GetFileName(bmp);
                            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(all.OfType<CalraDor.Btn>().First(b => b.Text == "OK"), new object[] { EventArgs.Empty });
                        }
                    };
                    answer.Start();
                    Field<VelretorMenuItem>(window, "migraphgraphsave").Fire();     // save picture
                }
                using (Bitmap picture = new Bitmap(bmp))
                {
                    Assert.Equal(window.Size, picture.Size);
                    // each quarter (the three views and the main one) shows the views' background, not black
                    for (int q = 0; q < 4; q++)
                    {
                        Color c = picture.GetPixel(picture.Width / 4 + (q % 2) * picture.Width / 2, picture.Height / 4 + (q / 2) * picture.Height / 2);
                        Assert.NotEqual(0, c.R + c.G + c.B);
                    }
                }
            }
            finally
            {
                window.CloseItReally();
                Config.DialogDefInitDirectory = dir;
                File.Delete(bmp);
            }
        }

        static Control[] All(Control root)
        {
            return root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c))).ToArray();
        }

        [Fact]
        public void AStockOpensWithTheBoxOfItsStlFileOrTheDefaultBox()
        {
            string stl = Path.ChangeExtension(xyz, ".stl");
            using (Form host = new Form())
            {
                FGrap window = new FGrap(0, 0, FormClassEnum.Graphic, "", new ParamClass());
                host.Controls.Add(window);
                GraphControl graph = (GraphControl)typeof(FGrap).GetField("graphControl", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window);
                MethodInfo open = typeof(FGrap).GetMethod("GraphStockOpen", BindingFlags.Instance | BindingFlags.NonPublic);
                try
                {
                    // a stock exported as STL opens back as the same box
                    GraphReadFromRt.StlSaveBox(stl, -5, 60, 0, 30.5, -20, 0);
                    open.Invoke(window, new object[] { stl, true });
                    Assert.Equal(new[] { -5, 60, 0, 30.5, -20, 0 },
                        new[] { graph.StockXmin, graph.StockXmax, graph.StockYmin, graph.StockYmax, graph.StockZmin, graph.StockZmax });

                    // a file that is no STL gives the default box
                    File.WriteAllText(stl, "no solid here");
                    open.Invoke(window, new object[] { stl, true });
                    Assert.Equal(new[] { -100.0, 100, -100, 100, -100, 100 },
                        new[] { graph.StockXmin, graph.StockXmax, graph.StockYmin, graph.StockYmax, graph.StockZmin, graph.StockZmax });
                }
                finally
                {
                    window.CloseItReally();
                    File.Delete(stl);
                }
            }
        }
    }
}
