using System.Linq;
using System.Windows.Forms;
using TelmeDor;
using Xunit;

namespace Panel.Tests.TelmeDorTests
{
    /// <summary>
    /// The soft-key bar at the press of a Normal key of a screen: a key without sub-items runs its command and leaves the
    /// screen's keys on the bar (PLC > Symbolic IO, its "Menu new" key).
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class SoftKeyStepTests : ShellTests.StartedProgram
    {
        [Fact]
        public void ANormalKeyWithoutSubItemsLeavesItsKeysOnTheBar()
        {
            shell.Show();
            Menu plc = shell.mainMenuVELRETOR.MenuItems.Cast<MenuItem>().First(m => m.Text == "PLC");
            plc.MenuItems.Cast<VelretorMenuItem>().First(k => k.Text == "Symbolic IO").Fire();
            Application.DoEvents();
            int key = shell.softkey.Menu.ActiveMenu.MenuItems.Cast<MenuItem>().ToList().FindIndex(k => k.Text == "Menu new");
            shell.softkey.OnKeyUp(shell, new KeyEventArgs(Keys.F1 + key));     // as a press of the bar's key
            Assert.Contains(shell.softkey.Menu.ActiveMenu.MenuItems.Cast<MenuItem>(), k => k.Text == "Mi save");
        }
    }
}
