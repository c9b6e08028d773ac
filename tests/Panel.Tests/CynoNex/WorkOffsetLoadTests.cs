using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using CynoNex;
using VELRETORInternal;
using Xunit;

namespace Panel.Tests.CynoNexTests
{
    /// <summary>
    /// The work offsets at the program's start (the shell calls COffset.WorkOffsetOpenFromFile on Config.PathOffsConfig): without FRAM saving the .sys history files
    /// are deleted and the older binary WorkOffset.ini is read into the kernel's work offset table; with FRAM
    /// saving the kernel loads the .sys files itself and the .ini is left alone.
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class WorkOffsetLoadTests : IDisposable
    {
        [DllImport("libdl.so.2")]
        static extern IntPtr dlopen(string file, int mode);

        static WorkOffsetLoadTests()
        {
            string dir = Path.GetDirectoryName(new Uri(typeof(Interface).Assembly.CodeBase).LocalPath);
            dlopen(Path.Combine(dir, "libNCTpthreadIO.so"), 0x102);
        }

        readonly string dir = Path.Combine(Path.GetTempPath(), "cynonex_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        readonly string log;
        readonly bool fram = TelmeDor.Config.NewSaveToFram;

        public WorkOffsetLoadTests()
        {
            Directory.CreateDirectory(dir + "Mem");
            log = dir + "kernel.log";
            TelmeDor.Config.PathNameMemConfig = dir + "Mem" + Path.DirectorySeparatorChar;
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", log);
            Interface.Close();
            Assert.True(Interface.Init());
        }

        public void Dispose()
        {
            TelmeDor.Config.NewSaveToFram = fram;
            Interface.Close();
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", null);
            Directory.Delete(dir, true);
        }

        /// <summary>The program's start, with its offsets folder here.</summary>
        void Start()
        {
            string offs = TelmeDor.Config.PathOffsConfig;
            TelmeDor.Config.PathOffsConfig = dir;
            try
            {
                ShellTests.ShellStartTests.StartProgram();
            }
            finally
            {
                TelmeDor.Config.PathOffsConfig = offs;
            }
        }

        string[] Requests(uint methodId)
        {
            if (!File.Exists(log))
                return new string[0];
            return File.ReadAllLines(log).Where(l => l.Split(' ')[0] == methodId.ToString()).ToArray();
        }

        /// <summary>A WorkOffset.ini of version 1.4 holding the common offset and G54 (G54: X = 12.5, comment "fixture").</summary>
        void WriteIni()
        {
            int axes = AlnoTo.Direct.Config.NumberOfAxes, channels = AlnoTo.Direct.Config.NumberOfChannels;
            using (BinaryWriter w = new BinaryWriter(File.Create(dir + "WorkOffset.ini")))
            {
                w.Write(1.4);
                w.Write(1);                              // offsets in the file: below index 1, the common one (-1) and G54 (0)
                for (int j = -1; j <= 0; j++)
                {
                    for (int i = 0; i < axes; i++)
                        w.Write(j == 0 && i == 0 ? 12.5 : 0.0);
                    for (int k = 0; k < channels; k++)
                    {
                        for (int p = 0; p < 3; p++)
                            w.Write(0.0);
                        w.Write(j == 0 && k == 0 ? "fixture" : "");
                    }
                }
            }
        }

        [Fact]
        public void WithoutFramTheOldIniIsLoadedAndTheSysFilesDeleted()
        {
            TelmeDor.Config.NewSaveToFram = false;
            WriteIni();
            File.WriteAllText(dir + "WorkOffsetData.sys", "x");

            Start();

            Assert.False(File.Exists(dir + "WorkOffsetData.sys"));
            Assert.True(File.Exists(dir + "Mem" + Path.DirectorySeparatorChar + "WorkOffset.ini"));  // the copy it read
            // WorkOffsetsSerialize.SetWorkOffset_Offset (71102): offset index, axis, value
            Assert.Contains("71102 0 0 12.5", Requests(71102));
            Assert.Contains(Requests(71102), l => l == "71102 1 0 0");   // G55 is not in the file: cleared
        }

        [Fact]
        public void WithFramTheKernelLoadsTheSysFilesAndTheIniIsNotRead()
        {
            TelmeDor.Config.NewSaveToFram = true;
            WriteIni();

            Start();

            Assert.Empty(Requests(71102));
            Assert.False(File.Exists(dir + "Mem" + Path.DirectorySeparatorChar + "WorkOffset.ini"));
        }
    }
}
