using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using CynoNex;
using VELRETORInternal;
using Xunit;

namespace Panel.Tests.CynoNexTests
{
    /// <summary>
    /// Work offsets as NC text (.nct): the export writes the channel header, the unit and one line per offset
    /// and axis (the import goes through the table's key: OffsetKeysTests).
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class WorkOffsetNctTests : IDisposable
    {
        [DllImport("libdl.so.2")]
        static extern IntPtr dlopen(string file, int mode);

        static WorkOffsetNctTests()
        {
            string dir = Path.GetDirectoryName(new Uri(typeof(Interface).Assembly.CodeBase).LocalPath);
            dlopen(Path.Combine(dir, "libNCTpthreadIO.so"), 0x102);
        }

        readonly string dir = Path.Combine(Path.GetTempPath(), "cynonex_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        readonly string log;

        public WorkOffsetNctTests()
        {
            Directory.CreateDirectory(dir);
            log = dir + "kernel.log";
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", log);
            Interface.Close();
            Assert.True(Interface.Init());
            AlnoTo.Parameters.Params.InitVariablesOnly();                 // a mill channel 1 with X, Y, Z = axes 0, 1, 2
            AlnoTo.Parameters.Params.ArrayChannelsUsed[0] = true;
            AlnoTo.Parameters.Params.Channel[0] = AlnoTo.Parameters.Params.Channel[0] ?? new AlnoTo.Parameters.Params.Ch();
            AlnoTo.Parameters.Params.Channel[0].Type = AlnoTo.Parameters.Params.FormTypeEnum.Mill;
            string[] names = { "X", "Y", "Z" };
            for (int i = 0; i < 3; i++)
            {
                AlnoTo.Parameters.Params.Axis[i] = AlnoTo.Parameters.Params.Axis[i] ?? new AlnoTo.Parameters.Params.Ax();
                AlnoTo.Parameters.Params.Axis[i].DispName1 = names[i];
            }
            AlnoTo.Measure.Axes.InitVariablesOnly();
            AlnoTo.Channel.Positions.InitVariablesOnly();
            AlnoTo.Channel.Positions.ChannelAxisList.Clear();
            AlnoTo.Channel.Positions.ChannelAxisList.Add(new List<int> { 0, 1, 2 });
            for (int i = 0; i < 3; i++)
                CViewAxisList.SetViewAxisListItem(0, i, true);
        }

        public void Dispose()
        {
            AlnoTo.Channel.Positions.ChannelAxisList.Clear();
            Interface.Close();
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", null);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ExportWritesHeaderUnitAndOneLinePerOffsetAndAxis()
        {
            string file = dir + "woff.nct";
            COffset.ExportWoffToFile(file, 0, "2026-12-18");

            string[] lines = File.ReadAllLines(file);
            Assert.StartsWith("(Ch01_V2 ", lines[0]);
            Assert.Equal("G21", lines[1]);
            Assert.Contains(lines, l => l.StartsWith("#_WZG54[1] = 0.0000000 (X / "));
            Assert.Contains(lines, l => l.StartsWith("#_WZG59[3] ="));
            Assert.Contains(lines, l => l.StartsWith("#_WZP1[2] ="));     // G54.1 P1, Y
        }
    }
}
