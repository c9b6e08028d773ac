using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CynoNex;
using TelmeDor;
using VELRETORInternal;
using Panel.Tests.ShellTests;
using Xunit;

namespace Panel.Tests.CynoNexTests
{
    /// <summary>The turning tool offset tables as the main window opens them from its Offsets keys.</summary>
    [Collection("AlnoTo kernel")]
    public class FToffTurnTableTests : StartedProgram
    {
        /// <summary>The table that this Offsets key opens, off the static events (parameters, axes) before later tests fire them.</summary>
        internal static FToffTurnTable Open(TORTADEX.SoftKeyForm shell, string key)
        {
            shell.Show();
            Menu offsets = shell.mainMenuVELRETOR.MenuItems.Cast<Menu>().Single(m => ((MenuItem)m).Text == "Offsets");
            offsets.MenuItems.Cast<VelretorMenuItem>().Single(k => k.Text == key).Fire();   // as the bar does at a press
            Application.DoEvents();
            FToffTurnTable table = shell.Controls.OfType<FToffTurnTable>().Single();
            table.CloseItReally();
            return table;
        }

        [Fact]
        public void ToolTurnKeyOpensTheTableOnChannelOneWithItsTurningBaseAxes()
        {
            COffsetInterface.TurnBaseAxisGlobal.Clear();
            COffsetInterface.TurnBaseAxisGlobalName.Clear();
            COffsetInterface.TurnBaseAxisGlobalIsMoreOne.Clear();
            FToffTurnTable table = Open(shell, "Tool turn 1");
            Assert.Equal(0, table.ChannelIndex);
            // the columns read the channel's turning base axes: the table's channel 0 has its entry, the axes 0..2 that N0103 makes X, Y, Z
            Assert.Equal(new[] { 0, 1, 2 }, Assert.Single(COffsetInterface.TurnBaseAxisGlobal));
        }
    }
}
