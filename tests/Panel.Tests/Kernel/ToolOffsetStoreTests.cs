using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CynoNex;
using GalveNia;
using Panel.Tests.ShellTests;
using TelmeDor;
using Xunit;

namespace Panel.Tests.KernelTests
{
    /// <summary>The kernel keeps the tool offsets that the panel sets: the Tool mill table, opened from the started
    /// program's keys, reads them back at its refresh tick.</summary>
    [Collection("AlnoTo kernel")]
    public class ToolOffsetStoreTests : StartedProgram
    {
        readonly CUser.usersProp user = CUser.CurrentUser;

        public override void Dispose()
        {
            CUser.CurrentUser = user;
            base.Dispose();
        }

        void Press(string text)
        {
            int index = shell.softkey.Menu.ActiveMenu.MenuItems.Cast<MenuItem>().ToList().FindIndex(k => k.Text == text);
            Assert.True(index >= 0, text + " is not on the bar");
            shell.softkey.OnKeyUp(shell, new KeyEventArgs(Keys.F1 + index));
            Application.DoEvents();
        }

        [Fact]
        public void AValueTypedIntoToolMillStaysAfterTheRefresh()
        {
            CUser.CurrentUser = new CUser.usersProp("setter", 2);
            shell.Show();
            Press("Offsets");
            Press("Tool mill");
            FToffMillTable table = shell.Controls.OfType<FToffMillTable>().Single(c => c.Visible);
            DataListView list = (DataListView)typeof(OffsetTableBase).GetField("dataListViewTable", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(table);
            // N3's length geometry typed: the grid's check hands the text to the table, which sends it (71202)
            typeof(FToffMillTable).GetMethod("dataListViewTable_ValidatingData", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(table, new object[] { list, "7.5", 0, 2, 1, new CancelEventArgs() });
            Assert.Contains(File.ReadAllLines(log), l => l.StartsWith("71202 ") && l.EndsWith(" 7.5"));
            File.Delete(log);
            // the table's tick reads the rows back from the kernel (GetAll, 71213) and shows what it answers
            Assert.True(WaitFor(() => File.Exists(log) && File.ReadAllLines(log).Any(l => l.StartsWith("71213 "))), "no refresh");
            string[] row = Enumerable.Range(0, list.Items[2].SubItems.Count).Select(i => list.Items[2].SubItems[i].Text).ToArray();
            double value;   // in the channel's increment's decimals
            Assert.True(row.Any(t => double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out value) && value == 7.5), "N3 shows " + string.Join(" ", row));
        }
    }
}
