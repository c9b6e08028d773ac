using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using AlnoTo.Direct.Common;
using MiriRel;
using VELRETORInternal;
using Xunit;

namespace Panel.Tests.MiriRelTests
{
    /// <summary>
    /// MiriRel: the message service (CMessages) and the log viewer (FLog, LogViewerControl).
    /// Kernel requests go to the stand-in (stubs/kernel), which logs them to KERNEL_STANDIN_LOG.
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class MiriRelTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "mirirel_" + Guid.NewGuid().ToString("N"));
        readonly string log;

        public MiriRelTests()
        {
            Directory.CreateDirectory(dir);
            log = Path.Combine(dir, "kernel.log");
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", log);
            Interface.Close();
        }

        public void Dispose()
        {
            Interface.Close();
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", null);
            try { Directory.Delete(dir, true); } catch { }
        }

        // One entry of the binary message log, in the layout that CMessages.ReadMessageFromLogBin reads.
        static void WriteEntry(BinaryWriter w, DateTime t, Messages.tMsgT type, int code = 0, string text = null)
        {
            w.Write((ushort)t.Year); w.Write((byte)t.Month); w.Write((byte)t.Day);
            w.Write((byte)t.Hour); w.Write((byte)t.Minute); w.Write((byte)t.Second); w.Write((ushort)t.Millisecond);
            w.Write((byte)type);
            if (type == Messages.tMsgT.MessageStart || type == Messages.tMsgT.MessageReset)
            {
                w.Write((uint)0);
                return;
            }
            w.Write((byte)1);          // priority
            w.Write(code);             // Ch*1000000 + Gr*100000 + Nr*100 + Ind
            w.Write(0);                // P
            w.Write(0.0);              // Pd
            w.Write((byte)(text == null ? 0 : 1));
            if (text != null) w.Write(text);
            w.Write((byte)0);
        }

        // Three runs of the kernel within the last week (the log screen opens on the last 7 days).
        static readonly DateTime Day1 = DateTime.Today.AddDays(-5).AddHours(8);
        static readonly DateTime Day2 = DateTime.Today.AddDays(-3).AddHours(9);
        static readonly DateTime Day3 = DateTime.Today.AddDays(-1).AddHours(10);

        // The binary log files as the kernel keeps them, one a run (name: file time of its start), in Config.PathBinLogs.
        void WriteBinLogs()
        {
            string bin = Path.Combine(dir, "binlogs");
            Directory.CreateDirectory(bin);
            var runs = new[] { Tuple.Create(Day1, 600100, "first day"), Tuple.Create(Day2, 600200, "second day"), Tuple.Create(Day3, 600300, "third day") };
            foreach (var run in runs)
            {
                DateTime t = run.Item1;
                using (var w = new BinaryWriter(new FileStream(Path.Combine(bin, t.ToFileTimeUtc() + ".blog"), FileMode.Create), Encoding.Unicode))
                {
                    WriteEntry(w, t, Messages.tMsgT.MessageStart);
                    WriteEntry(w, t.AddMinutes(1), run.Item2 == 600200 ? Messages.tMsgT.Alarm : Messages.tMsgT.Warning, run.Item2, run.Item3);
                    WriteEntry(w, t.AddMinutes(2), Messages.tMsgT.MessageReset);
                }
            }
            global::TelmeDor.Config.PathBinLogs = bin;
            global::TelmeDor.Config.PathLogs = Path.Combine(dir, "logs");
        }

        [Fact]
        public void MessageSetFromCSharpReachesTheKernel()
        {
            Assert.True(Interface.Init());

            // both forms that the callers write (int and unsigned) reach the kernel
            CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "int form");
            CMessages.SetMsgFromCSharp(0u, 9, 902, 0, 0, 0, 0.0, "uint form");

            Assert.Equal(2, File.ReadAllLines(log).Count(l => l.Split(' ')[0] == "10405"));
        }

        [Fact]
        public void BinaryLogIsExportedToTextInOrderUpToTheEndTime()
        {
            WriteBinLogs();
            string txt = Path.Combine(dir, "export.txt");

            CMessages.ExportLogBinToFile(txt, Day1.Date, Day2.Date.AddHours(23));

            string[] lines = File.ReadAllLines(txt, Encoding.Unicode);
            Assert.EndsWith("LOG START----------------", lines[0]);
            Assert.Equal(Day1.AddMinutes(1).ToString("yyyy.MM.dd HH:mm:ss.ffff") + " 1 00600100 W: first day", lines[1]);
            Assert.EndsWith("LOG END-----------------", lines[2]);
            Assert.EndsWith("LOG START----------------", lines[3]);
            Assert.Equal(Day2.AddMinutes(1).ToString("yyyy.MM.dd HH:mm:ss.ffff") + " 1 00600200 A: second day", lines[4]);
            Assert.EndsWith("LOG END-----------------", lines[5]);
            Assert.DoesNotContain(lines, l => l.Contains("third day"));
            Assert.True(File.Exists(Path.ChangeExtension(txt, ".blog")));
        }

        [Fact]
        public void PlcMessageFileIsLoadedAndMessageFormattedWithItsText()
        {
            string plc = Path.Combine(dir, "machine");
            File.WriteAllLines(plc + ".mes", new[] { "12 $2 Door open {#0} times", "0013 Oil low" });
            global::AlnoTo.Direct.Config.PlcNameWithPath = plc;

            CMessages.LoadPLCErrorFile();

            int prior = 0;
            var msg = new Messages.tMessage { Gr = 0, Nr = 12, P = 5, Ps = "" };
            Assert.Equal("Door open 5 times", CMessages.MessageToString(msg, ref prior));
            Assert.Equal(2, prior);

            msg.Nr = 14;   // not in the file
            Assert.Equal("No text", CMessages.MessageToString(msg, ref prior));
        }

        // The program starts while the kernel runs a PLC program with its message texts beside it: a PLC message reads its text.
        [Fact]
        public void RunningPlcsMessageTextsAreLoadedAtTheStart()
        {
            string plc = Path.Combine(dir, "cool");
            File.WriteAllLines(plc + ".mes", new[] { "0012 Coolant low" });
            Assert.True(Interface.Init());
            Assert.Equal(1, global::AlnoTo.Direct.PLC.PLCStates.StartPlc(plc));
            try
            {
                Panel.Tests.ShellTests.ShellStartTests.StartProgram();

                int prior = 0;
                var msg = new Messages.tMessage { Gr = 0, Nr = 12, Ps = "" };
                Assert.Equal("Coolant low", CMessages.MessageToString(msg, ref prior));
            }
            finally
            {
                global::AlnoTo.Direct.PLC.PLCStates.StopPlc();
            }
        }

        static IEnumerable<T> Find<T>(Control c) where T : Control
        {
            foreach (Control x in c.Controls)
            {
                if (x is T t) yield return t;
                foreach (T y in Find<T>(x)) yield return y;
            }
        }

        // The log screen in a main window, showing the binary logs: what the program's start (AutoRefresh.LoadBaseData) sets up first.
        LogViewerControl ShowLogScreen(Form host)
        {
            WriteBinLogs();
            global::AlnoTo.Parameters.Params.InitVariablesOnly();
            global::AlnoTo.Channel.State.Init();
            var form = new FLog { Dock = DockStyle.Fill };     // a panel form: the shell hosts it in its window
            host.Controls.Add(form);
            host.Show();
            form.Show();                                       // the panel's own Show, as the shell calls it: loads the last 7 days
            Application.DoEvents();
            return Find<LogViewerControl>(form).Single();
        }

        [Fact]
        public void LogScreenShowsTheBinaryLogFilteredByDate()
        {
            using (var host = new Form { Width = 800, Height = 600 })
            {
                LogViewerControl viewer = ShowLogScreen(host);
                MonthCalendar calendar = Find<MonthCalendar>(viewer).Single();

                viewer.SetDateFrom(true);          // opens the calendar on "from"
                calendar.SetDate(Day2.Date);
                viewer.SetDateFrom(true);          // takes the date
                viewer.SetDateTo(true);
                calendar.SetDate(Day2.Date);
                viewer.SetDateTo(true);
                viewer.GetStateFromTo();
                Application.DoEvents();

                string[] lines = Find<global::TelmeDor.NCTViewer>(viewer).Single().Lines.Select(v => v.strLine).ToArray();
                Assert.Contains(lines, l => l.EndsWith("A: second day"));
                Assert.DoesNotContain(lines, l => l.Contains("first day") || l.Contains("third day"));
            }
        }

        [Fact]
        public void AnExportedLogIsImportedAgain()
        {
            using (var host = new Form { Width = 800, Height = 600 })
            using (var boxes = new Timer { Interval = 100 })
            {
                LogViewerControl viewer = ShowLogScreen(host);
                string txt = Path.Combine(dir, "export.txt");
                viewer.FileExport(txt);
                // the import refuses a file it does not know with a message box
                var refused = new List<string>();
                boxes.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "VELRETORMessageForm" && f.Visible).ToArray())
                    {
                        refused.Add(f.Text);
                        f.Close();
                    }
                };
                boxes.Start();
                viewer.FileImport(txt, false);

                Assert.Empty(refused);
                string[] lines = Find<global::TelmeDor.NCTViewer>(viewer).Single().Lines.Select(v => v.strLine).ToArray();
                Assert.Contains(lines, l => l.EndsWith("A: second day"));
                Assert.Contains(lines, l => l.StartsWith("HMI starting time"));     // the export's own closing lines: the file was read
            }
        }
    }
}
