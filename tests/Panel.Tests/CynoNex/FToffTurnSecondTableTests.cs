using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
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

        [Fact]
        public void ACommentTypedIntoToolTurn2IsSentForTheSecondTableAndShowsAfterTheRefresh()
        {
            FToffTurnTable table = OpenFromFolder<FToffTurnTable>("Offsets", "Tool turn 2");
            DataListView list = OscilloscopeTests.Field<DataListView>(table, "dataListViewTable");
            // N2's comment typed: the grid's check hands the text to the table, which sends it for the second table (71308, 1)
            typeof(FToffTurnTable).GetMethod("dataListViewTable_ValidatingData", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(table, new object[] { list, "back B", 0, 1, list.Columns.Count - 1, new CancelEventArgs() });
            Assert.Contains(File.ReadAllLines(log), l => l.StartsWith("71308 ") && l.EndsWith(" \"back B\" 1"));
            File.Delete(log);
            // the table's tick reads the comments back (71307) and shows what the kernel answers, raising no error (902)
            Assert.True(WaitFor(() => File.Exists(log) && File.ReadAllLines(log).Any(l => l.StartsWith("71307 "))), "no refresh");
            string[] row = Enumerable.Range(0, list.Items[1].SubItems.Count).Select(i => list.Items[1].SubItems[i].Text).ToArray();
            table.CloseItReally();
            Assert.DoesNotContain(File.ReadAllLines(log), l => l.StartsWith("10405 ") && l.Contains(" 902 "));
            Assert.Contains("back B", row);
        }

        [Fact]
        public void DeletingAllOfAMillChannelClearsNoTurningOffset()
        {
            FToffTurnTable table = OpenFromFolder<FToffTurnTable>("Offsets", "Tool turn 2");
            int count = COffsetInterface.ToolOffsetOfChannels[1];
            AlnoTo.Parameters.Params.Channel[1] = AlnoTo.Parameters.Params.Channel[1] ?? new AlnoTo.Parameters.Params.Ch();
            AlnoTo.Parameters.Params.Channel[1].Type = AlnoTo.Parameters.Params.FormTypeEnum.Mill;   // channel 2: a mill without turning offsets
            COffsetInterface.ToolOffsetOfChannels[1] = 10;
            File.Delete(log);
            try { table.DeleteAll(false, 1); }
            finally { COffsetInterface.ToolOffsetOfChannels[1] = count; }
            table.CloseItReally();
            // ToolCompTurnSerialize.SetToolOffsetTurn_Len (71302): no turning length set to 0
            Assert.DoesNotContain(File.Exists(log) ? File.ReadAllLines(log) : new string[0], l => l.StartsWith("71302 "));
        }
    }
}
