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
