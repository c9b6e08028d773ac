using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CalvoLio;
using TelmeDor;
using Xunit;

namespace Panel.Tests.CalvoLioTests
{
    /// <summary>
    /// Parameters > Compensation as the program opens it, then its straightness tab: the grid of the straightness tables
    /// shows each table's axes, and a moving axis picked in its box shows in the table's row.
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class CompenStraightnessTabTests : ShellTests.StartedProgram
    {
        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        [Fact]
        public void TheStraightnessTabShowsItsTablesAndAPickedAxis()
        {
            Exception painted = null;
            ThreadExceptionEventHandler paint = delegate (object s, ThreadExceptionEventArgs e) { painted = painted ?? e.Exception; };
            Application.ThreadException += paint;
            try
            {
                shell.Show();
                Menu parameters = shell.mainMenuVELRETOR.MenuItems.Cast<Menu>().Single(m => ((MenuItem)m).Text == "Parameters");
                parameters.MenuItems.Cast<VelretorMenuItem>().Single(k => k.Text == "Compensation").Fire();   // as the bar does at a press
                Application.DoEvents();
                Form_Compen compensation = shell.Controls.OfType<Form_Compen>().Single();
                Field<TabControl>(compensation, "tabMain").SelectedIndex = 1;
                Application.DoEvents();

                DataGrid tables = Field<DataGrid>(compensation, "grAxis");
                Assert.True(tables.Visible);
                Assert.Equal("1", tables[0, 0].ToString());     // table 1, its axes not used yet
                Field<ComboBox>(compensation, "comboMov").SelectedValue = 1;    // its moving axis X, as a user picks it
                Application.DoEvents();
                Assert.Equal("A1-X", tables[0, 1]);
                Assert.Null(painted);
            }
            finally
            {
                Application.ThreadException -= paint;
            }
        }
    }
}
