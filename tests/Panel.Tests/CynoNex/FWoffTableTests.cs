/*
 * Tests of the work offset table screens driven directly on a single-threaded apartment (STA)
 * thread, with no shell around them. The constructor sets up a mill channel 0 with axes X, Y, Z in
 * the kernel's static data and opens the interface with a fresh request log. Each test builds a
 * form and builds its columns with SetControlProperties. It then calls one private handler through
 * reflection and checks either the request lines in the log or the rows of the grid. Dispose
 * restores every global the constructor changed, so the next test in the collection starts from
 * the same state.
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
    /// The work offset table screen (FWoffTable): a value typed into a cell of G54 by a user with the rights
    /// goes to the kernel's work offset table; halving on the G92 row of the work table (OffsetTableWork) halves the G92 shift.
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class FWoffTableTests : IDisposable
    {
        [DllImport("libdl.so.2")]
        static extern IntPtr dlopen(string file, int mode);

        /// <summary>
        /// Runs once for the class, before any instance is built. It loads libNCTpthreadIO.so from
        /// the directory of the assembly that holds Interface. The returned handle is not kept.
        /// </summary>
        static FWoffTableTests()
        {
            string dir = Path.GetDirectoryName(new Uri(typeof(Interface).Assembly.CodeBase).LocalPath);
            dlopen(Path.Combine(dir, "libNCTpthreadIO.so"), 0x102);
        }

        /// <summary>
        /// Each test instance gets its own file name in the temp directory. The tests read the
        /// kernel requests back from this file as lines that begin with a request number.
        /// </summary>
        readonly string log = Path.Combine(Path.GetTempPath(), "cynonex_" + Guid.NewGuid().ToString("N") + ".log");
        /// <summary>
        /// Field initialisers run before the constructor body, so these hold the user and RT_OK as
        /// they were before the constructor changes them. Dispose puts them back.
        /// </summary>
        readonly CUser.usersProp userBefore = CUser.CurrentUser;
        readonly bool rtBefore = AlnoTo.Direct.Config.RT_OK;

        public FWoffTableTests()
        {
            // The log path is published before the interface is reopened. Close comes first, so
            // Init starts from a closed interface whatever an earlier test left open.
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", log);
            Interface.Close();
            Assert.True(Interface.Init());
            AlnoTo.Parameters.Params.InitVariablesOnly();                 // a mill channel 1 with X, Y, Z = axes 0, 1, 2
            AlnoTo.Parameters.Params.ArrayChannelsUsed[0] = true;
            // The ?? keeps a channel object that already exists and creates one only when the slot
            // is empty. The axis loop below fills its three slots the same way.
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
            AlnoTo.Channel.Positions.ChannelAxisList.Clear();
            AlnoTo.Channel.Positions.ChannelAxisList.Add(new List<int> { 0, 1, 2 });
            for (int i = 0; i < 3; i++)
                CViewAxisList.SetViewAxisListItem(0, i, true);
            AlnoTo.Direct.Config.RT_OK = true;                            // the kernel runs: the table builds its axis columns
        }

        /// <summary>
        /// Undoes the constructor's global changes: it restores the user and RT_OK, empties the
        /// channel axis list, closes the interface, clears the log variable and deletes the log.
        /// </summary>
        public void Dispose()
        {
            CUser.CurrentUser = userBefore;
            AlnoTo.Direct.Config.RT_OK = rtBefore;
            AlnoTo.Channel.Positions.ChannelAxisList.Clear();
            Interface.Close();
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", null);
            File.Delete(log);
        }

        [Fact]
        public void AValueTypedForG54GoesToTheKernel()
        {
            Exception error = null;
            List<string> boxes = new List<string>();
            // Windows Forms needs an STA thread, so the form is built, used and closed on its own
            // thread. Any exception is caught there and rethrown on the test thread after Join.
            Thread t = new Thread(() =>
            {
                try
                {
                    CUser.CurrentUser = new CUser.usersProp("setter", 2);
                    using (FWoffTable f = new FWoffTable(0, 0, FormClassEnum.WOffTable, ""))
                    {
                        // This timer ticks on the worker thread. Each tick records the text of the
                        // first visible message box and closes it, so a box raised during the
                        // check cannot hold up the call. The test then asserts that no box was
                        // recorded.
                        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                        timer.Interval = 100;
                        timer.Tick += delegate
                        {
                            foreach (Form box in Application.OpenForms)
                                if (box.Visible && box is VELRETORMessageForm) { boxes.Add(box.Controls[0].Text); box.Close(); break; }
                        };
                        timer.Start();
                        // The grid field is declared on OffsetTableBase and has to be looked up
                        // there. GetField does not return private fields declared on a base class.
                        DataListView list = (DataListView)typeof(OffsetTableBase).GetField("dataListViewTable", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                        f.SetControlProperties();                          // the columns, as on opening: X, Y, Z, ..., comment
                        // The log is deleted after the columns are built, so it holds only the
                        // requests caused by the typed value.
                        File.Delete(log);
                        // row 4 = G54, first axis column (X)
                        typeof(FWoffTable).GetMethod("dataListViewTable_ValidatingData", BindingFlags.Instance | BindingFlags.NonPublic)
                            .Invoke(f, new object[] { list, "12.5", 0, 4, 0, new CancelEventArgs() });
                        timer.Stop();
                        f.Close();                                         // closed: the screen leaves the kernel's static events
                    }
                }
                catch (Exception ex) { error = ex; }
            });
            t.SetApartmentState(ApartmentState.STA);
            t.IsBackground = true;
            t.Start();
            // The worker is a background thread. If it hangs, the 60-second Join fails the test
            // without keeping the process alive.
            Assert.True(t.Join(60000), "the table did not return");
            // Wrapping error.ToString() keeps the worker thread's stack trace in the failure
            // message.
            if (error != null) throw new Exception(error.ToString());

            // The value is typed on grid row 4, yet the request carries offset index 0, because
            // G54 is index 0 of the kernel's work offset table.
            string[] sets = File.ReadAllLines(log).Where(l => l.StartsWith("71102 ")).ToArray();
            // WorkOffsetsSerialize.SetWorkOffset_Offset (71102): offset index, axis, value
            Assert.Contains("71102 0 0 12.5", sets);
            Assert.Empty(boxes);
        }

        [Fact]
        public void ChannelChangedToOneWithDynamicOffsetsGivesItsNewRowsCellsAndNames()
        {
            Exception error = null;
            DataListView list = null;
            // Channel 1 is made a used mill before the form exists, so the later switch to
            // ChannelIndex 1 finds a configured channel.
            AlnoTo.Parameters.Params.Channel[1] = AlnoTo.Parameters.Params.Channel[1] ?? new AlnoTo.Parameters.Params.Ch();
            AlnoTo.Parameters.Params.Channel[1].Used = true;
            AlnoTo.Parameters.Params.Channel[1].Type = AlnoTo.Parameters.Params.FormTypeEnum.Mill;
            Thread t = new Thread(() =>
            {
                try
                {
                    using (FWoffTable f = new FWoffTable(0, 0, FormClassEnum.WOffTable, ""))
                    {
                        list = (DataListView)typeof(OffsetTableBase).GetField("dataListViewTable", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                        f.SetControlProperties();                          // channel 1's rows: G54..G59, G54.1 P1..
                        AlnoTo.Direct.Config.RT_OK = false;                // the kernel not (yet) running: the columns are set again, the rows kept
                        // The dynamic offsets are enabled before the channel changes, so the
                        // rebuilt rows include them. The finally turns them off again even if the
                        // form throws.
                        COffsetInterface.EnabledDynamicWorkOffset[1] = true;
                        f.ChannelIndex = 1;                                // channel 2 has G54.2 P1..P8 as well
                        f.Close();
                    }
                }
                catch (Exception ex) { error = ex; }
                finally { COffsetInterface.EnabledDynamicWorkOffset[1] = false; }
            });
            t.SetApartmentState(ApartmentState.STA);
            t.IsBackground = true;
            t.Start();
            Assert.True(t.Join(60000), "the table did not return");
            if (error != null) throw new Exception(error.ToString());

            // list is written on the worker and read here only after Join has returned. Every row
            // needs a cell for each column, and the last row must be the eighth dynamic offset.
            Assert.All(list.Items.Cast<DataListViewItem>(), row => Assert.True(row.SubItems.Count >= list.Columns.Count, row.Text + " lacks cells"));
            Assert.Equal("G54.2 P8", list.Items[list.Items.Count - 1].Text);
        }

        [Fact]
        public void HalvingOnTheG92RowOfTheWorkTableHalvesTheG92Shift()
        {
            Exception error = null;
            // The shift is saved on the test thread before the worker writes 8, and the worker's
            // finally restores it.
            double g92 = AlnoTo.Channel.Positions.AxPosAllData[0].NullSet;
            Thread t = new Thread(() =>
            {
                try
                {
                    CUser.CurrentUser = new CUser.usersProp("setter", 2);
                    AlnoTo.Channel.Positions.AxPosAllData[0].NullSet = 8;   // X's G92 shift
                    using (OffsetTableWork f = new OffsetTableWork(0, 0, FormClassEnum.WOffTable, ""))
                    {
                        DataListView list = (DataListView)typeof(OffsetTableBase).GetField("dataListViewTable", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                        // PlusCol is a non-public property of the base class, so it is read there.
                        // Its value is the grid column of the first axis, which is then written
                        // into selectCol to select X.
                        int plus = (int)typeof(OffsetTableBase).GetProperty("PlusCol", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                        f.SetControlProperties();
                        list.CurrentRowIndex = 3;                                     // rows: common, handwheel, G52, G92, G53, G54, ...
                        typeof(DataListView).GetField("selectCol", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(list, plus);   // X
                        File.Delete(log);
                        // The halve command acts on the row and column selected above. The log was
                        // emptied just before, so only this command's requests remain.
                        typeof(OffsetTableWork).GetMethod("miofftblDim_Command", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, null);
                        f.Close();
                    }
                }
                catch (Exception ex) { error = ex; }
                finally { AlnoTo.Channel.Positions.AxPosAllData[0].NullSet = g92; }
            });
            t.SetApartmentState(ApartmentState.STA);
            t.IsBackground = true;
            t.Start();
            Assert.True(t.Join(60000), "the table did not return");
            if (error != null) throw new Exception(error.ToString());

            // ActiveToolCompSerialize.SetWorkShiftSet (70508): G92 (1), axis 0, the change from 8 to its half 4
            Assert.Contains("70508 1 0 -4", File.ReadAllLines(log));
        }
    }
}
