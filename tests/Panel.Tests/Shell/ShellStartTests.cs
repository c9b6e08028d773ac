using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AlnoTo.Parameters;
using CalvoLio;
using CynoNex;
using TelmeDor;
using VELRETORInternal;
using Xunit;

namespace Panel.Tests.ShellTests
{
    /// <summary>
    /// What the shell's start sets up for the screens, as the program creates its main window (TORTADEX.SoftKeyForm)
    /// against the kernel stand-in: the kernel's refresh, its demo mode, the machine, the offsets, the scope's sources.
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class ShellStartTests : StartedProgram
    {
        string[] Requests(string id)
        {
            return File.ReadAllLines(log).Where(l => l.Split(' ')[0] == id).ToArray();
        }

        /// <summary>
        /// The program's start against the kernel stand-in, until the kernel's demo mode has reached the screens (its first
        /// refresh): what the start sets up stays for the calling test.
        /// </summary>
        public static void StartProgram()
        {
            NCTSoftKeyForm mainForm = Config.MainForm;
            int[] increments = Params.ChIncrement == null ? null : (int[])Params.ChIncrement.Clone();
            using (TORTADEX.SoftKeyForm shell = new TORTADEX.SoftKeyForm())
            {
                Assert.True(WaitFor(() => !Config.DemoMode));
                shell.CloseReally();
            }
            // given back: the calling test's screens open in its own host, and the later tests set their own resolution
            Config.MainForm = mainForm;
            Params.ChIncrement = increments;
        }

        [Fact]
        public void TheKernelsValuesRefreshAndItsDemoModeReachesTheScreens()
        {
            shell.Show();
            Assert.Same(shell, AlnoTo.AutoRefresh.MainControl);
            // the refresh asks the kernel again and again (its status, GetRtMultiStatus 10104)
            Assert.True(WaitFor(() => AlnoTo.AutoRefresh.GetFirstRefreshDataRun && Requests("10104").Length > 1));
            // the stand-in's kernel is not in demo mode: saves and imports are open
            Assert.True(WaitFor(() => !Config.DemoMode));
        }

        [Fact]
        public void TheMachineOfTheKernelIsSeenWithItsAxes()
        {
            Assert.True(Params.ArrayChannelsUsed[0]);
            Assert.False(Params.ArrayChannelsUsed[1]);
            Assert.Equal(new[] { 0, 1, 2 }, AlnoTo.Channel.Positions.ChannelAxisList[0]);
        }

        [Fact]
        public void AChannelOffersTheToolOffsetsThatTheNumberingAllows()
        {
            int count = COffsetInterface.ToolOffsetOfChannels[0];
            // its last, N999, has a global number (N1000 was offered, and refused as out of range); no more are allowed
            Assert.Equal(count - 1, COffset.CalGlobalToolOffsetNumber(0, count - 1, Params.FormTypeEnum.Mill));
            Assert.True(COffset.CalGlobalToolOffsetNumber(0, count, Params.FormTypeEnum.Mill) < 0);
        }

        [Fact]
        public void AnOffsetTableFillsTheTurningBaseAxesOfAChannelItsListLacks()
        {
            COffsetInterface.TurnBaseAxisGlobal.Clear();
            COffsetInterface.TurnBaseAxisGlobalName.Clear();
            COffsetInterface.TurnBaseAxisGlobalIsMoreOne.Clear();
            shell.Show();
            OffsetTableBase table = (OffsetTableBase)shell.OpenScreen(FormClassEnum.formToffMillTable, "", -1, -1, true);
            table.ChannelIndex = 1;     // as its channel key: the mill table stays on the mill channel 1
            Assert.Equal(0, table.ChannelIndex);
            Assert.Single(COffsetInterface.TurnBaseAxisGlobal);
            Assert.Equal(new[] { 0, 1, 2 }, COffsetInterface.TurnBaseAxisGlobal[0]);   // the X, Y, Z base axes of N0103
        }

        [Fact]
        public void TheMacroVariableStoreIsLoadedIntoTheKernel()
        {
            // the retained variables #500..#999 of each channel (CVariable.LoadVariables, 70408: variable, channel, value)
            Assert.Equal(500 * Config.NumberOfChannels, Requests("70408").Length);
            Assert.Contains("70408 999 0 0", Requests("70408").Select(l => l.Trim()));
        }

        [Fact]
        public void TheScopeOffersTheKernelsSymbols()
        {
            Assert.Equal(new List<string> { "PLC bit", "PLC register", "PLC double" }, Config.ListPlcScopeSymb);
        }

        [Fact]
        public void CompensationOpensInTheMainWindowWithoutAnErrorBox()
        {
            List<string> boxes = new List<string>();
            Form_Compen compensation;
            using (Timer answer = new Timer { Interval = 50 })
            {
                answer.Tick += delegate
                {
                    foreach (VELRETORMessageForm box in Application.OpenForms.OfType<VELRETORMessageForm>().Where(f => f.Visible).ToArray())
                    {
                        boxes.Add(box.Controls.Cast<Control>().Aggregate("", (s, c) => s + " " + c.Text));
                        box.Close();
                    }
                };
                answer.Start();
                compensation = OpenFromFolder<Form_Compen>("Parameters", "Compensation");
            }
            Assert.True(compensation.Visible);
            Assert.True(boxes.Count == 0, string.Join("\n", boxes));
        }
    }
    /// <summary>
    /// The work offset table as the program opens it, before any screen has shown the positions: its axis columns are the
    /// axes that the positions screen shows (CViewAxisList), which the shell's start fills.
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class ShellWorkOffsetColumnsTests : IDisposable
    {
        readonly TORTADEX.SoftKeyForm shell;

        public ShellWorkOffsetColumnsTests()
        {
            ((System.Collections.IList)typeof(CViewAxisList).GetField("ViewAxisList", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null))[0] = null;
            Interface.Close();
            shell = new TORTADEX.SoftKeyForm();
        }

        public void Dispose()
        {
            shell.CloseReally();
            shell.Dispose();
            Interface.Close();
        }

        [Fact]
        public void TheWorkOffsetTableShowsTheAxesOfItsChannel()
        {
            shell.Show();
            OffsetTableBase table = (OffsetTableBase)shell.OpenScreen(FormClassEnum.WOffTable, "", -1, -1, true);
            DataListView grid = Assert.IsType<DataListView>(table.Controls[0]);
            Assert.Equal(new[] { "X", "Y", "Z" }, grid.Columns.Cast<DataListView.DataColumnItem>()
                .Where(c => c.Visible && c.Text.EndsWith(" " + COffset_Language.offset)).Select(c => c.Text.Split(' ')[0]));
        }
    }
}
