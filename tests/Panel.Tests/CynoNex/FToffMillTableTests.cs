/*
 * Drives the mill tool offset table screen on its own STA thread against a freshly initialised
 * kernel interface that writes its calls to a log for each test, then reads that log or the
 * table's columns to check the result. The constructor sets up channel 1 as a mill with axes X, Y
 * and Z and a running kernel. Dispose restores the user and the run flag, closes the interface and
 * removes the log. Each test builds the screen, calls SetControlProperties to create its columns,
 * invokes a private handler by reflection and closes the screen before its thread ends. The FRAM
 * mode and the static extra-column flag are changed by single tests and restored in that test's
 * finally block.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using CynoNex;
using GalveNia;
using TelmeDor;
using VELRETORInternal;
using Xunit;

namespace Panel.Tests.CynoNexTests
{
    /// <summary>
    /// The mill tool offset table screen (FToffMillTable): a length typed into a row by a user with the rights
    /// goes to the kernel's tool offset table; a column item of its menu shows or hides that item's own column.
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class FToffMillTableTests : IDisposable
    {
        [DllImport("libdl.so.2")]
        static extern IntPtr dlopen(string file, int mode);

        /// <summary>
        /// Runs once, before the first instance is built: loads the native library that lies beside
        /// the assembly holding Interface, so it is already in the process when the constructor
        /// calls Interface.Init.
        /// </summary>
        static FToffMillTableTests()
        {
            string dir = Path.GetDirectoryName(new Uri(typeof(Interface).Assembly.CodeBase).LocalPath);
            dlopen(Path.Combine(dir, "libNCTpthreadIO.so"), 0x102);
        }

        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own log name; the
        /// constructor points the kernel's log at it and Dispose deletes it.
        /// </summary>
        readonly string log = Path.Combine(Path.GetTempPath(), "cynonex_" + Guid.NewGuid().ToString("N") + ".log");
        /// <summary>
        /// Field initialisers run before the constructor body, so these hold the values from before
        /// the test changed anything; Dispose writes them back.
        /// </summary>
        readonly CUser.usersProp userBefore = CUser.CurrentUser;
        readonly bool rtBefore = AlnoTo.Direct.Config.RT_OK;

        public FToffMillTableTests()
        {
            // Set before Init so the interface writes its calls into this test's log from the
            // start.
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", log);
            // Closing first means Init always starts from a closed interface, even if an earlier
            // test left it open; Init must report success or the test stops here.
            Interface.Close();
            Assert.True(Interface.Init());
            AlnoTo.Parameters.Params.InitVariablesOnly();                 // a mill channel 1 with X, Y, Z = axes 0, 1, 2
            AlnoTo.Parameters.Params.ArrayChannelsUsed[0] = true;
            // Keeps a channel object that is already in the slot and creates one only when the
            // slot is null; the axes below follow the same pattern.
            AlnoTo.Parameters.Params.Channel[0] = AlnoTo.Parameters.Params.Channel[0] ?? new AlnoTo.Parameters.Params.Ch();
            AlnoTo.Parameters.Params.Channel[0].Used = true;
            AlnoTo.Parameters.Params.Channel[0].Type = AlnoTo.Parameters.Params.FormTypeEnum.Mill;
            string[] names = { "X", "Y", "Z" };
            for (int i = 0; i < 3; i++)
            {
                AlnoTo.Parameters.Params.Axis[i] = AlnoTo.Parameters.Params.Axis[i] ?? new AlnoTo.Parameters.Params.Ax();
                AlnoTo.Parameters.Params.Axis[i].DispName1 = names[i];
            }
            AlnoTo.Measure.Axes.InitVariablesOnly();
            AlnoTo.Channel.Positions.InitVariablesOnly();
            AlnoTo.Channel.ModalInfo.Init();
            // Cleared before adding so the list holds exactly one channel, channel 1 with axes 0,
            // 1 and 2.
            AlnoTo.Channel.Positions.ChannelAxisList.Clear();
            AlnoTo.Channel.Positions.ChannelAxisList.Add(new List<int> { 0, 1, 2 });
            for (int i = 0; i < 3; i++)
                CViewAxisList.SetViewAxisListItem(0, i, true);
            AlnoTo.Direct.Config.RT_OK = true;
            COffsetInterface.ToolOffsetOfChannels[0] = 10;                            // the kernel runs: the table builds its axis columns
        }

        public void Dispose()
        {
            CUser.CurrentUser = userBefore;
            AlnoTo.Direct.Config.RT_OK = rtBefore;
            // The constructor filled this list; it is left empty here, not restored to what it
            // held before the test.
            AlnoTo.Channel.Positions.ChannelAxisList.Clear();
            Interface.Close();
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", null);
            File.Delete(log);
        }

        [Fact]
        public void ALengthTypedIntoARowGoesToTheKernel()
        {
            Exception error = null;
            List<string> boxes = new List<string>();
            // WinForms controls need a single-threaded apartment, so the screen is built and used
            // on a thread of its own; any exception there is caught and rethrown on the test
            // thread after Join.
            Thread t = new Thread(() =>
            {
                try
                {
                    // Set on the screen's thread before the screen is built, so the screen sees a
                    // level 2 user from the moment it is created.
                    CUser.CurrentUser = new CUser.usersProp("setter", 2);
                    using (FToffMillTable f = new FToffMillTable(0, 0, FormClassEnum.formToffMillTable, ""))
                    {
                        // Every 100 ms closes the first visible message form and records its text;
                        // a WinForms timer fires only while this thread pumps messages, such as
                        // while a modal box waits.
                        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                        timer.Interval = 100;
                        timer.Tick += delegate
                        {
                            foreach (Form box in Application.OpenForms)
                                if (box.Visible && box is VELRETORMessageForm) { boxes.Add(box.Controls[0].Text); box.Close(); break; }
                        };
                        timer.Start();
                        // The grid is a private field of the base class OffsetTableBase, so it is
                        // read through that type rather than through FToffMillTable.
                        DataListView list = (DataListView)typeof(OffsetTableBase).GetField("dataListViewTable", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                        f.SetControlProperties();                          // the columns, as on opening: X, Y, Z, ..., comment
                        // Deleted after the columns are built, so the log holds only the calls
                        // that the edit makes.
                        File.Delete(log);
                        // row 2 = N3, column 1 = length geometry (column 0: the comment in front)
                        typeof(FToffMillTable).GetMethod("dataListViewTable_ValidatingData", BindingFlags.Instance | BindingFlags.NonPublic)
                            .Invoke(f, new object[] { list, "12.5", 0, 2, 1, new CancelEventArgs() });
                        timer.Stop();
                        f.Close();                                         // closed: the screen leaves the kernel's static events
                    }
                }
                catch (Exception ex) { error = ex; }
            });
            t.SetApartmentState(ApartmentState.STA);
            // A background thread does not keep the test process alive if it is still blocked when
            // the 60 second Join gives up.
            t.IsBackground = true;
            t.Start();
            Assert.True(t.Join(60000), "the table did not return");
            // Wrapped with the thread's full ToString, so the failure text keeps the stack from
            // the screen's thread.
            if (error != null) throw new Exception(error.ToString());

            // Only 71202 lines are kept; the expected line has channel -1, offset 2 and value
            // 12.5, so the row index 2 that was passed in becomes offset number 2 unchanged.
            string[] sets = File.ReadAllLines(log).Where(l => l.StartsWith("71202 ")).ToArray();
            // ToolCompMillSerialize.SetToolOffsetMill_LGeom (71202): channel, offset, value
            Assert.Contains("71202 -1 2 12.5", sets);                 // the global offset number 2 (no FRAM: channel -1)
            // Empty means no message form appeared, so the value was accepted without a warning or
            // a refusal.
            Assert.Empty(boxes);
        }

        [Fact]
        public void ARadiusTypedIntoARowInTheFramModeGoesToTheChannelsOwnRow()
        {
            Exception error = null;
            // Read on the test thread before the screen's thread starts and written back in that
            // thread's finally, so the mode is restored even when the edit throws.
            bool fram = TelmeDor.Config.NewSaveToFram;
            Thread t = new Thread(() =>
            {
                try
                {
                    TelmeDor.Config.NewSaveToFram = true;                   // the tables of each channel: channel and local row
                    CUser.CurrentUser = new CUser.usersProp("setter", 2);
                    using (FToffMillTable f = new FToffMillTable(0, 0, FormClassEnum.formToffMillTable, ""))
                    {
                        DataListView list = (DataListView)typeof(OffsetTableBase).GetField("dataListViewTable", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                        f.SetControlProperties();
                        File.Delete(log);
                        // row 2 = N3, column 3 = radius geometry
                        typeof(FToffMillTable).GetMethod("dataListViewTable_ValidatingData", BindingFlags.Instance | BindingFlags.NonPublic)
                            .Invoke(f, new object[] { list, "4", 0, 2, 3, new CancelEventArgs() });
                        f.Close();
                    }
                }
                catch (Exception ex) { error = ex; }
                finally { TelmeDor.Config.NewSaveToFram = fram; }
            });
            t.SetApartmentState(ApartmentState.STA);
            t.IsBackground = true;
            t.Start();
            Assert.True(t.Join(60000), "the table did not return");
            if (error != null) throw new Exception(error.ToString());

            // ToolCompMillSerialize.SetToolOffsetMill_RGeom (71206): channel, offset, value
            string[] sets = File.ReadAllLines(log).Where(l => l.StartsWith("71206 ")).ToArray();
            // In FRAM mode the same row index 2 is written with channel 0 instead of -1; only the
            // prefix is matched, so the written value itself is not checked.
            Assert.Contains(sets, l => l.StartsWith("71206 0 2 "));   // channel 1's own row N3, as the table reads it back
            Assert.DoesNotContain(sets, l => l.StartsWith("71206 -1 "));
        }

        [Fact]
        public void AColumnItemOfTheMenuShowsOrHidesItsOwnColumn()
        {
            Exception error = null;
            string[] texts = null;
            bool[] visible = null;
            // bMoreCell is static, so it is set before the screen is built and reset to false in
            // finally; otherwise screens built later in the same process would still see it set.
            FieldInfo moreCell = typeof(FToffMillTable).GetField("bMoreCell", BindingFlags.Static | BindingFlags.NonPublic);
            Thread t = new Thread(() =>
            {
                try
                {
                    moreCell.SetValue(null, true);                          // the table with the tool's data columns and their menu items
                    using (FToffMillTable f = new FToffMillTable(0, 0, FormClassEnum.formToffMillTable, ""))
                    {
                        DataListView list = (DataListView)typeof(OffsetTableBase).GetField("dataListViewTable", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                        // PlusCol is read from the screen and added to each index below; with
                        // PlusCol = 1, indices 15, 16, 18 and 19 become grid columns 16, 17, 19
                        // and 20.
                        int plus = (int)typeof(OffsetTableBase).GetProperty("PlusCol", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                        f.SetControlProperties();
                        MethodInfo item = typeof(FToffMillTable).GetMethod("SetVisibleMenuItem", BindingFlags.Instance | BindingFlags.NonPublic);
                        // the items cutting length and shank (the menu's third and fifth column items) switched off
                        item.Invoke(f, new object[] { (int)Config.ColVisibles.RWear, false });
                        item.Invoke(f, new object[] { (int)Config.ColVisibles.RCompCur, false });
                        // Columns 16 and 19 lie beside the two switched-off ones and are read as
                        // well, so the test fails if an item hides a neighbour instead of its own
                        // column.
                        texts = new[] { 15, 16, 18, 19 }.Select(i => list.Columns[i + plus].Text).ToArray();
                        visible = new[] { 15, 16, 18, 19 }.Select(i => list.Columns[i + plus].Visible).ToArray();
                        f.Close();
                    }
                }
                catch (Exception ex) { error = ex; }
                finally { moreCell.SetValue(null, false); }
            });
            t.SetApartmentState(ApartmentState.STA);
            t.IsBackground = true;
            t.Start();
            Assert.True(t.Join(60000), "the table did not return");
            if (error != null) throw new Exception(error.ToString());

            // The shank header is compared with its "!" removed, so the column shows the language
            // text without that mark.
            Assert.Equal(new[] { COffset_Language.MillCutLength, COffset_Language.PhaseAngle, COffset_Language.MillShank.Replace("!", ""), COffset_Language.MillNrTeeth }, texts);
            Assert.Equal(new[] { false, true, false, true }, visible);   // cutting length and shank hidden, the phase angle and teeth shown
        }
    }
}
