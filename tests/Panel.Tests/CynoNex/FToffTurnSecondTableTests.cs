using System;
using CynoNex;
using TelmeDor;
using Panel.Tests.ShellTests;
using Panel.Tests.MelbeDorTests;
using Xunit;

namespace Panel.Tests.CynoNexTests
{
    /// <summary>The second turning tool offset table (Tool turn 2) on a lathe, as the main window opens it from its Offsets keys.</summary>
    [Collection("AlnoTo kernel")]
    public class FToffTurnSecondTableTests : StartedProgram
    {
        // the kernel's channel 1 is a lathe from the program's start: set before the base class starts the program
        readonly bool lathe = Lathe("1");

        static bool Lathe(string value)
        {
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LATHE", value);
            return value != null;
        }

        public override void Dispose()
        {
            Lathe(null);
            AlnoTo.Parameters.Params.Init();     // the mill again for the later tests
            base.Dispose();
        }

        [Fact]
        public void ToolTurn2KeyOpensTheSecondTableEditableOnTheLathe()
        {
            FToffTurnTable table = OpenFromFolder<FToffTurnTable>("Offsets", "Tool turn 2");
            table.CloseItReally();    // off the static events (parameters, axes) before later tests fire them
            // the lathe's N1414 has bit 0x10 (SGC): a value typed into the second table is taken
            Assert.False(OscilloscopeTests.Field<DataListView>(table, "dataListViewTable").ReadOnly);
        }
    }
}
