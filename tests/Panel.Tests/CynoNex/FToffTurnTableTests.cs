using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CynoNex;
using TelmeDor;
using VELRETORInternal;
using Xunit;

namespace Panel.Tests.CynoNexTests
{
    /// <summary>The turning tool offset tables as the main window opens them from its Offsets keys.</summary>
    [Collection("AlnoTo kernel")]
    public class FToffTurnTableTests : IDisposable
    {
        readonly string log = Path.Combine(Path.GetTempPath(), "cynonex_turn_" + Guid.NewGuid().ToString("N") + ".log");
        readonly TORTADEX.SoftKeyForm shell;
        // given back at the end, as ShellStartTests.StartProgram does: later tests open their screens in their own host
        readonly NCTSoftKeyForm mainForm = Config.MainForm;
        readonly int[] increments = AlnoTo.Parameters.Params.ChIncrement == null ? null : (int[])AlnoTo.Parameters.Params.ChIncrement.Clone();

        public FToffTurnTableTests()
        {
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", log);
            Interface.Close();
            shell = new TORTADEX.SoftKeyForm();
        }

        public void Dispose()
        {
            shell.CloseReally();
            shell.Dispose();
            Config.MainForm = mainForm;
            AlnoTo.Parameters.Params.ChIncrement = increments;
            Interface.Close();
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", null);
            File.Delete(log);
        }

        [Fact]
        public void ToolTurnKeyOpensTheTableOnChannelOneWithItsTurningBaseAxes()
        {
            COffsetInterface.TurnBaseAxisGlobal.Clear();
            COffsetInterface.TurnBaseAxisGlobalName.Clear();
            COffsetInterface.TurnBaseAxisGlobalIsMoreOne.Clear();
            shell.Show();
            Menu offsets = shell.mainMenuVELRETOR.MenuItems.Cast<Menu>().Single(m => ((MenuItem)m).Text == "Offsets");
            offsets.MenuItems.Cast<VelretorMenuItem>().Single(k => k.Text == "Tool turn 1").Fire();   // as the bar does at a press
            Application.DoEvents();
            FToffTurnTable table = shell.Controls.OfType<FToffTurnTable>().Single();
            table.CloseItReally();    // off the static events (parameters, axes) before later tests fire them
            Assert.Equal(0, table.ChannelIndex);
            // the columns read the channel's turning base axes: the table's channel 0 has its entry (the kernel names none)
            Assert.Equal(new[] { -1, -1, -1 }, Assert.Single(COffsetInterface.TurnBaseAxisGlobal));
        }
    }
}
