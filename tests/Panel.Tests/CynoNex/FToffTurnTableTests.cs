using System;
using System.IO;
using CynoNex;
using VELRETORInternal;
using Panel.Tests.ShellTests;
using Xunit;

namespace Panel.Tests.CynoNexTests
{
    /// <summary>The turning tool offset tables as the main window opens them from its Offsets keys.</summary>
    [Collection("AlnoTo kernel")]
    public class FToffTurnTableTests : StartedProgram
    {
        [Fact]
        public void ToolTurnKeyOpensTheTableOnChannelOneWithItsTurningBaseAxes()
        {
            COffsetInterface.TurnBaseAxisGlobal.Clear();
            COffsetInterface.TurnBaseAxisGlobalName.Clear();
            COffsetInterface.TurnBaseAxisGlobalIsMoreOne.Clear();
            FToffTurnTable table = OpenFromFolder<FToffTurnTable>("Offsets", "Tool turn 1");
            table.CloseItReally();    // off the static events (parameters, axes) before later tests fire them
            Assert.Equal(0, table.ChannelIndex);
            // the columns read the channel's turning base axes: the table's channel 0 has its entry, the axes 0..2 that N0103 makes X, Y, Z
            Assert.Equal(new[] { 0, 1, 2 }, Assert.Single(COffsetInterface.TurnBaseAxisGlobal));
        }
    }
}
