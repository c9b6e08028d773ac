/*
 * Opens the timers screen by pressing three soft keys in turn on the started shell, each one
 * through the function key that matches its place on the bar.
 */
using System.Linq;
using System.Windows.Forms;
using Panel.Tests.ShellTests;
using SoldeRen;
using Xunit;

namespace Panel.Tests.SoldeRenTests
{
    /// <summary>The part counters' Main subtimes key, pressed as the bar's function key presses it, opens the timers screen.</summary>
    [Collection("AlnoTo kernel")]
    public class MainSubtimesTests : StartedProgram
    {
        void Press(string text)
        {
            int index = shell.softkey.Menu.ActiveMenu.MenuItems.Cast<MenuItem>().ToList().FindIndex(k => k.Text == text);
            Assert.True(index >= 0, text + " is not on the bar");
            // Keys from F1 upward are consecutive, so the key at index 2 of the active menu is
            // sent as F3.
            shell.softkey.OnKeyUp(shell, new KeyEventArgs(Keys.F1 + index));
            Application.DoEvents();
        }

        [Fact]
        public void MainSubtimesKeyOfTheCountersOpensTheTimers()
        {
            shell.Show();
            Press("Parameters");
            Press("Part counters");
            Press("Main subtimes");
            FTTimer timers = shell.Controls.OfType<FTTimer>().Single();
            Assert.True(timers.Visible);
            // The screen is closed before the base Dispose closes the shell.
            timers.CloseItReally();
        }
    }
}
