using System;
using System.IO;
using System.Linq;
using PelnoZo;
using VELRETORInternal;
using Xunit;

namespace Panel.Tests.PelnoZoTests
{
    /// <summary>
    /// The tool path lines of the graph window come from the kernel: when the kernel reports new graph data
    /// (AlnoTo.Channel.GraphicsLine.EventGraphData), GraphReadFromRt asks it for the vectors after the last one
    /// read. The kernel stand-in logs each request (KERNEL_STANDIN_LOG) and hands over no vectors.
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class ToolPathFromKernelTests : IDisposable
    {
        readonly string log = Path.Combine(Path.GetTempPath(), "pelnozo_kernel_" + Guid.NewGuid().ToString("N") + ".log");

        public ToolPathFromKernelTests()
        {
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", log);
            Interface.Close();
        }

        public void Dispose()
        {
            Interface.Close();
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", null);
            File.Delete(log);
        }

        [Fact]
        public void NewGraphDataIsReadFromTheKernelAfterTheLastVector()
        {
            Assert.True(Interface.Init());
            global::AlnoTo.Channel.GraphicsLine.Init();
            global::AlnoTo.Channel.GraphicsLine.LastVectorID[1] = 41;
            GraphReadFromRt.GraphData path = GraphReadFromRt.GetGraphData(1);
            int told = 0;
            GraphReadFromRt.EventNewVectorDelegate onNew = (ch, e) => told++;
            GraphReadFromRt.EventNewVector += onNew;
            try
            {
                global::AlnoTo.Channel.GraphicsLine.EventGraphDataFire(1, 3, false);
            }
            finally
            {
                GraphReadFromRt.EventNewVector -= onNew;
            }

            // GetGraphVector (70612): channel 1, up to 25 vectors, starting after vector 41
            string request = Assert.Single(File.ReadAllLines(log).Where(l => l.StartsWith("70612 ")));
            string[] values = request.Trim().Split(' ');
            Assert.Equal("1", values[1]);
            Assert.Equal("25", values[2]);
            Assert.Equal("42", values[3]);
            // nothing came back: the path stays empty and the views are not told
            Assert.Equal(0u, path.NumberOfAllVectors);
            Assert.Equal(0, told);
        }
    }
}
