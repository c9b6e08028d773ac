/*
 * Checks the multiplier/divisor screen in two ways: with the machine on, nothing reaches the
 * kernel, and with it off, the computed pair for axis X is written as parameters 512 and 513. The
 * constructor opens the kernel connection with a fresh log file and builds one channel holding
 * axis 0. Each fact creates the form's handles and calls its private InitData, Calulate and
 * mimulto_Command by reflection. A timer answers the message boxes, and the log is read after the
 * form is disposed.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AlnoTo.Parameters;
using CalvoLio;
using SoldeRen;
using TelmeDor;
using VELRETORInternal;
using Xunit;

namespace Panel.Tests.SoldeRenTests
{
    /// <summary>
    /// FMulDiv: from the axis' multiplier/divisor (parameters 512/513) and a programmed and a measured distance
    /// it computes the new ones, and "to parameters" writes them through the parameter model to the kernel
    /// (the stand-in's log, KERNEL_STANDIN_LOG, shows the requests).
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class FMulDivTests : IDisposable
    {
        [DllImport("libdl.so.2")]
        static extern IntPtr dlopen(string file, int mode);

        static FMulDivTests()
        {
            string dir = Path.GetDirectoryName(new Uri(typeof(Interface).Assembly.CodeBase).LocalPath);
            dlopen(Path.Combine(dir, "libNCTpthreadIO.so"), 0x102);
        }

        readonly string log = Path.Combine(Path.GetTempPath(), "fmuldiv_" + Guid.NewGuid().ToString("N") + ".log");

        public FMulDivTests()
        {
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", log);
            // Close first, so Init starts from no open connection even if an earlier test left
            // one.
            Interface.Close();
            Assert.True(Interface.Init());
            // what the parameter load gives for a machine with one channel and one linear axis X
            Params.InitVariablesOnly();
            Params.ArrayChannelsUsed[0] = true;
            Params.ArrayAxisUsed[0] = true;
            Params.Channel[0] = Params.Channel[0] ?? new Params.Ch();
            Params.Channel[0].Name = "CH1";
            Params.Axis[0] = Params.Axis[0] ?? new Params.Ax();
            Params.Axis[0].DispName1 = "X";
            // ChannelAxisList is static and other tests may have filled it, so it is cleared
            // before channel 0 gets the list holding axis 0.
            global::AlnoTo.Channel.Positions.ChannelAxisList.Clear();
            global::AlnoTo.Channel.Positions.ChannelAxisList.Add(new System.Collections.Generic.List<int> { 0 });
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

        static void Click(Control c)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { EventArgs.Empty });
        }

        /// <summary>Runs "to parameters" and presses the button of that text in each message box.</summary>
        static void ToParameters(FMulDiv form, string button)
        {
            // The timer presses the given button in every visible message box every 50 ms, also
            // while such a box runs modally inside mimulto_Command.
            using (Timer answer = new Timer { Interval = 50 })
            {
                answer.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "VELRETORMessageForm" && f.Visible).ToArray())
                        Click(f.Controls.OfType<VELRETORButton>().First(b => b.Text == button));
                };
                answer.Start();
                // mimulto_Command is private and parameterless, hence the reflection call with a
                // null argument list.
                typeof(FMulDiv).GetMethod("mimulto_Command", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
            }
        }

        [Fact]
        public void NothingIsWrittenWhileTheMachineIsOn()
        {
            // MchOn is static; the finally block sets it back so later tests run with the machine
            // off.
            global::AlnoTo.Common.State.MchOn = true;
            try
            {
                using (FMulDiv form = new FMulDiv(new ParamClass()))
                {
                    form.CreateControl();
                    typeof(FMulDiv).GetMethod("InitData", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
                    ToParameters(form, "OK");
                }
            }
            finally
            {
                global::AlnoTo.Common.State.MchOn = false;
            }
            // Any parameter write request, not only one for 512 or 513, fails the test.
            Assert.DoesNotContain(File.ReadAllLines(log), l => l.StartsWith("20107 "));
        }

        [Fact]
        public void ComputesMultiplierAndDivisorAndSendsThemAsParameters512And513()
        {
            ParamClass parameters = new ParamClass();
            using (FMulDiv form = new FMulDiv(parameters))
            {
                form.CreateControl();
                typeof(FMulDiv).GetMethod("InitData", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
                Field<Control>(form, "TbCurrMul").Text = "10000000";
                Field<Control>(form, "TbCurrDiv").Text = "524288";
                Field<Control>(form, "TbCncDis").Text = "100";
                Field<Control>(form, "TbRealDis").Text = "100.05";
                // Calulate works on the four text boxes set above: current multiplier and divisor,
                // programmed distance 100 and measured distance 100.05.
                typeof(FMulDiv).GetMethod("Calulate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
                // 10000000/524288 = 78125/4096; times 10005/10000 = 781640625/40960000, reduced by 625
                Assert.Equal("1250625", Field<Control>(form, "LNewMul").Text);
                // 65536 is a power of two and 1250625 is odd, so the pair shown is fully reduced.
                Assert.Equal("65536", Field<Control>(form, "LNewDiv").Text);

                // Yes is pressed in each message box the command opens; the log is read only after
                // the using block has disposed the form.
                ToParameters(form, "Yes");
            }
            string[] lines = File.ReadAllLines(log);
            // Params.SetInt64 (20107): number, axis index, caller HMI (8), value
            Assert.Contains(lines, l => l.StartsWith("20107 512 0 8 1250625"));
            Assert.Contains(lines, l => l.StartsWith("20107 513 0 8 65536"));
        }
    }
}
