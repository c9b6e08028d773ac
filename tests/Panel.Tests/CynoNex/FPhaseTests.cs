using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CynoNex;
using VELRETORInternal;
using Xunit;

namespace Panel.Tests.CynoNexTests
{
    /// <summary>
    /// The spindle phase screen: Set adds the typed shift to machine parameter 684 + orient of the chosen
    /// spindle (orient 0: the spindle orientation, 685: the slave's phase shift) and sends it to the kernel.
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class FPhaseTests : IDisposable
    {
        [DllImport("libdl.so.2")]
        static extern IntPtr dlopen(string file, int mode);

        static FPhaseTests()
        {
            string dir = Path.GetDirectoryName(new Uri(typeof(Interface).Assembly.CodeBase).LocalPath);
            dlopen(Path.Combine(dir, "libNCTpthreadIO.so"), 0x102);
        }

        readonly string log = Path.Combine(Path.GetTempPath(), "fphase_" + Guid.NewGuid().ToString("N") + ".log");

        public FPhaseTests()
        {
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", log);
            Interface.Close();
            Assert.True(Interface.Init());
            AlnoTo.Parameters.Params.InitVariablesOnly();
            AlnoTo.Parameters.Params.ArrayChannelsUsed[0] = true;
            AlnoTo.Parameters.Params.Channel[0] = AlnoTo.Parameters.Params.Channel[0] ?? new AlnoTo.Parameters.Params.Ch();
            AlnoTo.Parameters.Params.Channel[0].Type = AlnoTo.Parameters.Params.FormTypeEnum.Lathe;
        }

        public void Dispose()
        {
            Interface.Close();
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", null);
            File.Delete(log);
        }

        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        static void Call(object o, string name, params object[] args)
        {
            o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);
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
        public void SetWritesTheOrientationParameterOfTheChosenSpindle()
        {
            using (FPhase f = new FPhase())
            {
                Field<ComboBox>(f, "comboBoxType").SelectedIndex = 1;                       // spindle orientation: orient 0
                Call(f, "dataListViewCalc_ValidatingData", null, "S3", 2, 0, 0, new CancelEventArgs());   // row 0: spindle id 2
                Field<CheckBox>(f, "checkBoxAngle").Checked = false;                       // the shift in increments
                Field<TextBox>(f, "numericTextBox1").Text = "250";
                File.Delete(log);

                Call(f, "buttonSet_Click", null, EventArgs.Empty);

                // ParamsSerialize.SetInt64 (20107): number, index, caller, value, type
                string[] sets = File.ReadAllLines(log).Where(l => l.StartsWith("20107 ")).ToArray();
                Assert.Contains(sets, l => l.StartsWith("20107 684 2 ") && l.Split(' ').Contains("250"));
                Assert.Equal("0", Field<TextBox>(f, "numericTextBox1").Text);
            }
        }
    }
}
