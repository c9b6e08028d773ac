using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CynoNex;
using Panel.Tests.ShellTests;
using TelmeDor;
using Xunit;

namespace Panel.Tests.CynoNexTests
{
    /// <summary>
    /// The spindle phase screen (Offsets > Spindle phase) as the started program opens it, its spindles from the kernel
    /// stand-in (S1, S2 referenced in channel 1 in JOG, 4096 pulses a turn, S2 at 90 degrees): Calc and Set write machine
    /// parameter 684 + orient of the slave (685: its phase shift to the master; 684 with orient 0: the spindle orientation).
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class FPhaseTests : StartedProgram
    {
        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        static void Call(object o, string name, params object[] args)
        {
            o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);
        }

        string[] Sets()
        {
            // ParamsSerialize.SetInt64 (20107): number, index, caller, value, type
            return File.ReadAllLines(log).Where(l => l.StartsWith("20107 ")).ToArray();
        }

        [Fact]
        public void ThePhaseTypeListDrawsItsTypes()
        {
            using (FPhase f = new FPhase())
            using (Bitmap bmp = new Bitmap(200, 20))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                ComboBox combo = Field<ComboBox>(f, "comboBoxType");            // owner drawn, with no drawing of its own
                g.Clear(Color.White);
                typeof(ComboBox).GetMethod("OnDrawItem", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(combo,
                    new object[] { new DrawItemEventArgs(g, combo.Font, new Rectangle(0, 0, 200, 20), 1, DrawItemState.None, Color.Black, Color.White) });
                Assert.Contains(Enumerable.Range(0, 200 * 20).Select(i => bmp.GetPixel(i % 200, i / 200)), p => p.R < 128);   // "Phase type2"
            }
        }

        [Fact]
        public void CalcSendsTheSlavesShiftAndSetTheTypedOrientation()
        {
            shell.Show();
            FPhase f = (FPhase)shell.OpenScreen(FormClassEnum.Strobe, "", -1, -1, true);
            try
            {
                DataListView list = Field<DataListView>(f, "dataListViewCalc");
                VELRETORButton calc = Field<VELRETORButton>(f, "buttonCalc"), set = Field<VELRETORButton>(f, "buttonSet");
                Assert.Equal("S1", list.Items[0].SubItems[0].Text);                          // the master: the kernel's first spindle
                Assert.False(WaitFor(() => calc.Enabled), "no slave chosen");

                Call(f, "dataListViewCalc_ValidatingData", null, "S2", 1, 1, 0, new CancelEventArgs());   // the slave: S2
                Assert.True(WaitFor(() => calc.Enabled && set.Enabled && list.Items[1].SubItems[8].Text == "1024"));
                Field<TextBox>(f, "numericTextBox1").Text = "45";                            // degrees more
                File.Delete(log);
                Call(f, "buttonCalc_Click", null, EventArgs.Empty);
                // S2 runs 1024 pulses after S1 at 1:1 gearing, and 45 degrees are 512 of 4096 pulses
                Assert.Contains(Sets(), l => l.StartsWith("20107 685 1 ") && l.Split(' ').Contains("1536"));

                Field<ComboBox>(f, "comboBoxType").SelectedIndex = 1;                       // spindle orientation of S1: orient 0
                Field<CheckBox>(f, "checkBoxAngle").Checked = false;                       // the shift in increments
                File.Delete(log);
                Call(f, "buttonSet_Click", null, EventArgs.Empty);                          // no shift typed: nothing is written
                Assert.False(File.Exists(log) && Sets().Any());
                Field<TextBox>(f, "numericTextBox1").Text = "250";
                Call(f, "buttonSet_Click", null, EventArgs.Empty);
                Assert.Contains(Sets(), l => l.StartsWith("20107 684 0 ") && l.Split(' ').Contains("250"));
                Assert.Equal("0", Field<TextBox>(f, "numericTextBox1").Text);
            }
            finally
            {
                f.CloseItReally();
            }
        }
    }
}
