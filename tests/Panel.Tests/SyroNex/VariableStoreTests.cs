/*
 * Checks how CVariable stores the retained variables in files and sends them to the kernel, with
 * each test in its own temporary tree that Config.PathVarConfig and Config.PathNameMemConfig point
 * at. The kernel interface is restarted with KERNEL_STANDIN_LOG naming a log in that tree, and
 * Requests reads back the logged lines by method number. WriteVariableFile builds the layout that
 * loading reads, and the save tests read the written layout back. Dispose restores the Config
 * settings, user permission and log variable that the constructor sets.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using SyroNex;
using VELRETORInternal;
using Xunit;
using Config = TelmeDor.Config;

namespace Panel.Tests.SyroNexTests
{
    /// <summary>
    /// CVariable keeps the retained variables #500-999 in Variable500_NN.ini (version, then value, null byte and
    /// comment of each variable) under Config.PathVarConfig, the previous save as .old. Loading sends them to the
    /// kernel (the stand-in's log, KERNEL_STANDIN_LOG, shows each request).
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class VariableStoreTests : IDisposable
    {
        [DllImport("libdl.so.2")]
        static extern IntPtr dlopen(string file, int mode);

        static VariableStoreTests()
        {
            // xunit loads the assemblies from their build folder; the kernel stand-in sits beside AlnoTo.dll.
            string dir = Path.GetDirectoryName(new Uri(typeof(Interface).Assembly.CodeBase).LocalPath);
            // The handle dlopen returns is discarded, since only loading the library into the
            // process matters. A static constructor runs this once, before the first test of the
            // class is built.
            dlopen(Path.Combine(dir, "libNCTpthreadIO.so"), 0x102);
        }

        /// <summary>
        /// xunit builds a new instance for each test, so the GUID gives every test its own tree.
        /// Dispose deletes that tree along with the log and both folders in it.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "syronex_" + Guid.NewGuid().ToString("N"));
        readonly string log;
        readonly string varDir, memDir;
        /// <summary>
        /// These initializers run before the constructor body, so they hold the settings as found,
        /// and Dispose writes them back. DemoMode is included because the program start and one
        /// test change it.
        /// </summary>
        readonly int channels = Config.NumberOfChannels;
        readonly bool demo = Config.DemoMode;
        readonly string pathVar = Config.PathVarConfig, pathMem = Config.PathNameMemConfig;
        readonly bool fram = Config.NewSaveToFram, permis = GalveNia.CUser.CurrentPermis;

        public VariableStoreTests()
        {
            ShellTests.ShellStartTests.StartProgram();   // the program's start takes the demo mode from the kernel
            // Both folders end in a separator because the tests join file names by plain
            // concatenation, as in varDir + "Variable500_01.ini". memDir is only created by the
            // test that needs it.
            varDir = Path.Combine(root, "Variables") + Path.DirectorySeparatorChar;
            memDir = Path.Combine(root, "Mem") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(varDir);
            log = Path.Combine(root, "kernel.log");
            Config.PathVarConfig = varDir;
            Config.PathNameMemConfig = memDir;
            Config.NumberOfChannels = 1;
            Config.NewSaveToFram = false;           // the files of Config.PathVarConfig, not the kernel's FRAM tables
            GalveNia.CUser.CurrentPermis = false;   // not a demo user
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", log);
            Interface.Close();
            Assert.True(Interface.Init());
        }

        public void Dispose()
        {
            Interface.Close();
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", null);
            Config.NumberOfChannels = channels;
            Config.DemoMode = demo;
            Config.PathVarConfig = pathVar;
            Config.PathNameMemConfig = pathMem;
            Config.NewSaveToFram = fram;
            GalveNia.CUser.CurrentPermis = permis;
            Directory.Delete(root, true);
        }

        string[] Requests(uint methodId)
        {
            // With no log file yet, an empty result stands for no requests, which the demo-mode
            // test relies on.
            if (!File.Exists(log))
                return new string[0];
            return File.ReadAllLines(log).Where(l => l.Split(' ')[0] == methodId.ToString()).ToArray();
        }

        /// <summary>
        /// Record i is variable 500 + i. Record 0 holds value500 and comment500, record 1 holds
        /// value501 with an empty comment, and records 2 to 499 hold 0.0 with an empty comment.
        /// </summary>
        static void WriteVariableFile(string file, double value500, string comment500, double value501)
        {
            using (var w = new BinaryWriter(File.Open(file, FileMode.Create)))
            {
                w.Write(CVariable.versionAct);
                for (int i = 0; i < 500; i++)
                {
                    w.Write(i == 0 ? value500 : i == 1 ? value501 : 0.0);
                    // The byte is 0 for the first two records and 1 for the other 498.
                    w.Write((byte)(i < 2 ? 0 : 1));
                    w.Write(i == 0 ? comment500 : "");
                }
            }
        }

        [Fact]
        public void SaveWritesEveryRetainedVariableAndKeepsThePreviousFileAsOld()
        {
            var variables = new CVariable(null);

            variables.SaveVariables(null);
            string ini = varDir + "Variable500_01.ini";
            Assert.True(File.Exists(ini));
            using (var r = new BinaryReader(File.OpenRead(ini)))
            {
                Assert.Equal(CVariable.versionAct, r.ReadDouble());
                // Reading 500 records and ending exactly at the stream's end proves the file holds
                // the version, 500 records and nothing more.
                for (int i = 0; i < 500; i++) { r.ReadDouble(); r.ReadByte(); r.ReadString(); }
                Assert.Equal(r.BaseStream.Length, r.BaseStream.Position);
            }
            // each variable was read from the kernel (value, null flag and comment of #500..#999)
            Assert.Equal(500, Requests(70403).Length);
            // A 70405 request starting with "999 0" shows the save also reached #999, the end of
            // the range.
            Assert.Contains(Requests(70405), l => l.StartsWith("70405 999 0"));

            // The first save had no earlier file to keep, so no .old exists until the second save.
            Assert.False(File.Exists(varDir + "Variable500_01.old"));
            variables.SaveVariables(null);
            Assert.True(File.Exists(varDir + "Variable500_01.old"));
        }

        // Saving from the screen, stopped with the progress box's cancel key while the channel is written: the file of
        // the last save stays whole and is not announced as changed.
        [Fact]
        public void SaveStoppedMidChannelKeepsTheLastFile()
        {
            Directory.CreateDirectory(memDir);
            WriteVariableFile(memDir + "Variable500_01.ini", 12.5, "Spindle", 7.25);
            byte[] last = File.ReadAllBytes(memDir + "Variable500_01.ini");
            var announced = new System.Collections.Generic.List<string>();
            TelmeDor.VELRETOREventClass.EventFileModifiedDelegate note = (name, existed) => announced.Add(name);
            TelmeDor.VELRETOREventClass.EventFileModified += note;
            // Forms already open are noted so the timer acts only on windows the save opens.
            var others = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToArray();
            try
            {
                // A Windows Forms timer ticks on this thread only while messages are pumped. With
                // a 1 ms interval, the cancel key is clicked as soon as Savevariable pumps for its
                // progress box.
                using (var cancel = new System.Windows.Forms.Timer { Interval = 1 })
                {
                    cancel.Tick += delegate
                    {
                        foreach (var f in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.Visible && !others.Contains(f)).ToArray())
                        {
                            if (f.Controls.OfType<System.Windows.Forms.ProgressBar>().Any())   // the progress box: its cancel key
                                typeof(System.Windows.Forms.Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                                    .Invoke(f.Controls.OfType<System.Windows.Forms.Button>().Single(), new object[] { EventArgs.Empty });
                            else
                                f.Close();   // the note that the saving was stopped
                        }
                    };
                    cancel.Start();
                    new CvariableThread(true).Savevariable();
                }
            }
            finally
            {
                TelmeDor.VELRETOREventClass.EventFileModified -= note;
            }
            // The earlier file is unchanged, nothing was announced, and no file appeared under the
            // variable folder.
            Assert.Equal(last, File.ReadAllBytes(memDir + "Variable500_01.ini"));
            Assert.Empty(announced);
            Assert.False(File.Exists(varDir + "Variable500_01.ini"));
        }

        [Fact]
        public void NothingIsSavedInDemoMode()
        {
            Config.DemoMode = true;
            new CVariable(null).SaveVariables(null);
            Assert.False(File.Exists(varDir + "Variable500_01.ini"));
            // There is no 70403 request either, so demo mode stops the save before any variable is
            // read.
            Assert.Empty(Requests(70403));
        }

        [Fact]
        public void LoadSendsTheSavedValuesAndCommentsToTheKernel()
        {
            WriteVariableFile(varDir + "Variable500_01.ini", 12.5, "Spindle", 7.25);
            new CVariable(null).LoadVariables();

            Assert.Contains("70408 500 0 12.5", Requests(70408).Select(l => l.Trim()));
            Assert.Contains("70408 501 0 7.25", Requests(70408).Select(l => l.Trim()));
            Assert.Contains("70406 500 0 \"Spindle\"", Requests(70406).Select(l => l.Trim()));
            // There are exactly 500 requests, one for each record, including the 498 whose byte is
            // 1.
            Assert.Equal(500, Requests(70408).Length);
            Assert.Empty(Requests(10405).Where(l => l.Contains(" 902 ")));   // each taken: no "Macroindex" error raised
        }

        [Fact]
        public void DamagedFileFallsBackToTheOldOne()
        {
            // Three bytes cannot hold even the 8-byte version double, so reading the .ini fails
            // and the values expected below come from the .old written next.
            File.WriteAllBytes(varDir + "Variable500_01.ini", new byte[] { 1, 2, 3 });
            WriteVariableFile(varDir + "Variable500_01.old", 3.75, "Old", 0);
            new CVariable(null).LoadVariables();

            Assert.Contains("70408 500 0 3.75", Requests(70408).Select(l => l.Trim()));
            Assert.Contains("70406 500 0 \"Old\"", Requests(70406).Select(l => l.Trim()));
        }
    }
}
