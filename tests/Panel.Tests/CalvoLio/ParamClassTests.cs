using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CalvoLio;
using VELRETORInternal;
using Xunit;

namespace Panel.Tests.CalvoLioTests
{
    /// <summary>
    /// The machine parameters (ParamClass and its groups) against the kernel stand-in: a value set in a
    /// group goes to the kernel (KERNEL_STANDIN_LOG), a .par file is read into the groups and written back,
    /// a group keeps its values in its .sys file.
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class ParamClassTests : IDisposable
    {
        [DllImport("libdl.so.2")]
        static extern IntPtr dlopen(string file, int mode);

        static ParamClassTests()
        {
            // the stand-in sits beside AlnoTo.dll: load it from there first (see AlnoTo/KernelLinkTests.cs)
            string dir = Path.GetDirectoryName(new Uri(typeof(Interface).Assembly.CodeBase).LocalPath);
            dlopen(Path.Combine(dir, "libNCTpthreadIO.so"), 0x102);
        }

        readonly string dir = Path.Combine(Path.GetTempPath(), "calvolio_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        readonly string log;
        readonly ModalWatch watch = new ModalWatch();
        readonly string[] paths = { TelmeDor.Config.PathParams, TelmeDor.Config.PathNameMemConfig };

        public ParamClassTests()
        {
            Directory.CreateDirectory(dir + "Mem");
            log = dir + "kernel.log";
            TelmeDor.Config.PathParams = dir;
            TelmeDor.Config.PathNameMemConfig = dir + "Mem" + Path.DirectorySeparatorChar;
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", log);
            Interface.Close();
            Assert.True(Interface.Init());
        }

        public void Dispose()
        {
            Interface.Close();
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", null);
            TelmeDor.Config.PathParams = paths[0];
            TelmeDor.Config.PathNameMemConfig = paths[1];
            Directory.Delete(dir, true);
            watch.Dispose();
        }

        string[] Requests(uint methodId)
        {
            if (!File.Exists(log))
                return new string[0];
            return File.ReadAllLines(log).Where(l => l.Split(' ')[0] == methodId.ToString()).ToArray();
        }

        [Fact]
        public void ModifyParamSendsTheValueToTheKernel()
        {
            ParamClass pc = new ParamClass();
            Assert.True(pc.ModifyParam(2502, 3, "42"));         // N2502 "Cell No. of Mach. Zero", axis 3 (Int32)
            Assert.Equal("42", pc.PitchPar[2].GetVal(2));
            // ParamsSerialize.SetInt64 (20107): number, index, caller, value, type
            Assert.Contains(Requests(20107), l => l.StartsWith("20107 2502 2 ") && l.Split(' ').Contains("42"));
            Assert.False(pc.ModifyParam(9999, 1, "1"));        // no such parameter
        }

        [Fact]
        public void ImportListsABadLineInTheErrorList()
        {
            string par = dir + "bad.par";
            File.WriteAllLines(par, new[] { "N2502 A1 D5", "N9999 A1 D1", "N2502 A2 D6" });
            ParamClass pc = new ParamClass();

            ArrayList errors = pc.LoadFile(par, 99, null, true);

            tError e = (tError)Assert.Single(errors.ToArray());
            Assert.Equal(2, e.LnNum);
            Assert.Equal("5", pc.PitchPar[2].GetVal(0));      // the good lines are read all the same
            Assert.Equal("6", pc.PitchPar[2].GetVal(1));

            // the error list, as Param_Form1 opens it after an import: it shows the bad line
            using (Param_Err_Form form = new Param_Err_Form())
            {
                form.Init(errors, pc);
                Control text = (Control)typeof(Param_Err_Form).GetField("errorText", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                Assert.Equal("N9999 A1 D1", text.Text);
            }
        }

        [Fact]
        public void ImportReadsAnIndentedLine()
        {
            string par = dir + "indented.par";
            File.WriteAllLines(par, new[] { "  N2502 A1 D5" });
            ParamClass pc = new ParamClass();

            ArrayList errors = pc.LoadFile(par, 99, null, true);

            Assert.Empty(errors);
            Assert.Equal("5", pc.PitchPar[2].GetVal(0));
        }

        [Fact]
        public void AFirstAndASecondStartLoadTheGroupsAndSendTheirValues()
        {
            for (int start = 1; start <= 2; start++)    // no parameter files yet, then the files the first start wrote
            {
                File.Delete(log);
                Interface.Close();
                Panel.Tests.ShellTests.ShellStartTests.StartProgram();
                Assert.True(new FileInfo(dir + "Axis Config.sys").Length > 8, "start " + start);
                // the values reach the kernel: axis 1 named X (N100, the second group), and the load goes on past Robot Control
                // (its defaults, one a channel) to Robot Dynamics' gravity direction (N3601, channel 2)
                Assert.Contains(Requests(20107), l => l.StartsWith("20107 100 0 ") && l.Split(' ').Contains("88"));
                Assert.Contains(Requests(20107), l => l.StartsWith("20107 3601 1 ") && l.Split(' ').Contains("4"));
            }
        }

        [Fact]
        public void GroupIsSavedToItsSysFileAndLoadedBack()
        {
            ParamClass pc = new ParamClass();
            pc.PitchPar.GetValuesFromRt();                     // every value of the group set, as after a start
            pc.PitchPar.SetVal(2, 4, "123");                   // N2502, axis 5
            Assert.True(pc.PitchPar.Save(dir));
            Assert.True(File.Exists(dir + "Pitch Error Compensation.sys"));

            PitchErrComp loaded = new PitchErrComp(0);
            Assert.True(loaded.Open(dir));
            Assert.Equal("123", loaded[2].GetVal(4));
            Assert.True(File.Exists(TelmeDor.Config.PathNameMemConfig + "Pitch Error Compensation.sys"));  // the working copy
        }

        [Fact]
        public void ASysFileWithAValueBeyondAnElementsSizeLoadsTheElementsAfterIt()
        {
            // written when N2502 had one value more than it has now: that value is passed over, N2503 after it is read
            PitchErrComp group = new PitchErrComp(0);
            using (BinaryWriter w = new BinaryWriter(File.Open(dir + "Pitch Error Compensation.sys", FileMode.Create)))
            {
                w.Write(2502u); w.Write(0); w.Write(7); w.Write(group[2].values.Length); w.Write(8); w.Write(99);
                w.Write(2503u); w.Write(0); w.Write(5u); w.Write(99);
            }

            Assert.True(group.Open(dir));
            Assert.Equal("7", group[2].GetVal(0));
            Assert.Equal("5", group[3].GetVal(0));
        }
    }
}
