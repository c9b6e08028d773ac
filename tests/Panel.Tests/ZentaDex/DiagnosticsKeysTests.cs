using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalraDor;
using Panel.Tests.ShellTests;
using TelmeDor;
using Xunit;
using ZentaDex;

namespace Panel.Tests.ZentaDexTests
{
    /// <summary>
    /// The Diagnostics screens of ZentaDex as the started program opens them from its keys, against the kernel stand-in
    /// (channel 1 with the axes X, Y, Z and the spindles S1, S2).
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class DiagnosticsKeysTests : StartedProgram
    {
        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>Presses the key of this text in the shell's folder of this text; the screen it opened.</summary>
        T Press<T>(string folder, string key) where T : Control
        {
            shell.Show();
            Menu keys = shell.mainMenuVELRETOR.MenuItems.Cast<MenuItem>().First(m => m.Text == folder);
            keys.MenuItems.Cast<VelretorMenuItem>().First(k => k.Text == key).Fire();
            Application.DoEvents();
            return shell.Controls.OfType<T>().Single();
        }

        static System.Collections.Generic.IEnumerable<Control> All(Control root)
        {
            return root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        static int Rows(DataGrid grid)
        {
            return ((Array)typeof(DataGrid).GetProperty("DataGridRows", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(grid, null)).Length;   // the rows it draws
        }

        [Fact]
        public void MeasureShowsTheAxesAndSpindlesOfTheKernelInItsGrids()
        {
            TestMes measure = Press<TestMes>("Diagnostics", "Measure");
            // the grids show what each refresh put in their lists: X, Y, Z and S1, S2
            Assert.True(WaitFor(() => Rows(Field<DataGrid>(measure, "dGrAx")) == 3 && Rows(Field<DataGrid>(measure, "dGrSp")) == 2));
        }

        [Fact]
        public void MeasuresGridTestKeyOpensTheTestOfItsAxesAndSpindles()
        {
            TestMes measure = Press<TestMes>("Diagnostics", "Measure");
            Assert.True(WaitFor(() => Field<System.Collections.ArrayList>(measure, "listSp").Count == 2));   // the first refresh
            Field<VelretorMenuItem>(measure, "miGridT").Fire();
            GridTest test = shell.Controls.OfType<GridTest>().Single();
            DataListView list = Field<DataListView>(test, "dListView1");
            Assert.Equal(new[] { "X", "Y", "Z", "S1", "S2" }, list.Items.Cast<DataListViewItem>().Select(i => i.SubItems[1].Text));
        }

        [Fact]
        public void NvramImportLeavesOutAMalformedLineAndWritesTheOthers()
        {
            string file = Path.Combine(Path.GetTempPath(), "nvram_" + Guid.NewGuid().ToString("N") + ".csv");
            File.WriteAllLines(file, new[] { "Macro500;0;3;0000000000002440", "Macro500;0;5;XY", "Macro500;0;7;000000000000F03F" });
            try
            {
                NVRAMViewPanel panel = All(Press<TaldaNor.NVRAMForm>("Diagnostics", "NVRAM")).OfType<NVRAMViewPanel>().Single();
                ComboBox types = Field<ComboBox>(panel, "cb_NVRAM");
                types.SelectedIndex = types.Items.Cast<object>().Select(i => i.ToString()).ToList().IndexOf("Macro500");
                using (Timer answer = new Timer { Interval = 50 })
                {
                    answer.Tick += delegate
                    {
                        foreach (TouchOpenForm f in Application.OpenForms.OfType<TouchOpenForm>().Where(f => f.Visible).ToArray())
                        {
                            f.FileName = file;
                            f.DialogResult = DialogResult.OK;
                        }
                    };
                    answer.Start();
                    typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(Field<Button>(panel, "btnImportSelected"), new object[] { EventArgs.Empty });
                }
            }
            finally
            {
                File.Delete(file);
            }
            // Service.NVRAM.SetWriteRequest: data type Macro500 (2), index, array index, number of data
            Assert.Equal(new[] { "90703 2 3 0 1", "90703 2 7 0 1" }, File.ReadAllLines(log).Where(l => l.StartsWith("90703 ")).Select(l => l.Trim()));
        }
    }
}
