/*
 * Drives the machined-parts counter screen as an operator would and checks the kernel request log
 * for a reset of parameter 2307. The constructor points the log variable at a fresh file, reopens
 * the kernel connection and sets up channel 0. Each fact either opens the screen through the
 * shell's menu or builds it directly, enters 0 while a timer clicks OK in any message box, and
 * then reads the log. Dispose closes the connection and deletes the log, so each fact sees only
 * its own requests.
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
    /// FCount: the operator clicks the machined-parts counter, types a value and clicks away; the new count goes
    /// through the parameter model (2307, No. of Machined Parts) to the kernel (the stand-in's log, KERNEL_STANDIN_LOG).
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class FCountTests : IDisposable
    {
        [DllImport("libdl.so.2")]
        static extern IntPtr dlopen(string file, int mode);

        /// <summary>
        /// Runs once, before the first test of the class, and preloads the native library from the
        /// folder of the assembly that holds Interface.
        /// </summary>
        static FCountTests()
        {
            string dir = Path.GetDirectoryName(new Uri(typeof(Interface).Assembly.CodeBase).LocalPath);
            dlopen(Path.Combine(dir, "libNCTpthreadIO.so"), 0x102);
        }

        /// <summary>
        /// A new file name per test instance, since xUnit builds one instance per fact.
        /// </summary>
        readonly string log = Path.Combine(Path.GetTempPath(), "fcount_" + Guid.NewGuid().ToString("N") + ".log");

        public FCountTests()
        {
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", log);
            Interface.Close();
            Assert.True(Interface.Init());
            Params.InitVariablesOnly();
            // Channel 0 is marked used, given a Ch object if it has none, and named before
            // TimersCounters.Init runs.
            Params.ArrayChannelsUsed[0] = true;
            Params.Channel[0] = Params.Channel[0] ?? new Params.Ch();
            Params.Channel[0].Name = "CH1";
            global::AlnoTo.Channel.TimersCounters.Init();
        }

        public void Dispose()
        {
            Interface.Close();
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", null);
            File.Delete(log);
        }

        static T Field<T>(object o, string name)
        {
            // GetField returns null for an unknown name, so a renamed field fails here with a
            // NullReferenceException.
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        static void Click(Control c)
        {
            // Raises the control's protected OnClick, so its Click handlers run as they would at a
            // mouse click, without a real input event.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { EventArgs.Empty });
        }

        /// <summary>Clicks the machined-parts counter, types the value and clicks on the panel; answers any message box with OK.</summary>
        static void EnterPartCount(FCount form, string value)
        {
            using (Timer answer = new Timer { Interval = 50 })
            {
                // A WinForms timer ticks on the UI thread, even inside the modal loop of a message
                // box that the clicks below open, so it can answer that box every 50 ms.
                answer.Tick += delegate
                {
                    // ToArray takes a copy first, because clicking OK closes the form and changes
                    // OpenForms during the loop.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "VELRETORMessageForm" && f.Visible).ToArray())
                        Click(f.Controls.OfType<VELRETORButton>().First(b => b.Text == "OK"));
                };
                answer.Start();
                Click(Field<Control>(form, "TbPartsCount"));
                Field<Control>(form, "textBox1").Text = value;
                Click(Field<Control>(form, "panelCounters"));
            }
        }

        static bool Sent(string[] lines)
        {
            // Params.SetInt64 (20107): number, channel index, caller HMI (8), value
            return lines.Any(l => l.StartsWith("20107 2307 0 8 0"));
        }

        [Fact]
        public void APartCountResetReachesTheKernel()
        {
            Interface.Close();
            using (TORTADEX.SoftKeyForm shell = new TORTADEX.SoftKeyForm())
            {
                shell.Show();
                // the shell's Parameters / Part counters key, as the bar fires it
                Menu parameters = shell.mainMenuVELRETOR.MenuItems.Cast<MenuItem>().First(m => m.Text == "Parameters");
                parameters.MenuItems.Cast<VelretorMenuItem>().First(k => k.Text == "Part counters").Fire();
                EnterPartCount(shell.Controls.OfType<FCount>().Single(), "0");
                shell.CloseReally();
            }
            Assert.True(Sent(File.ReadAllLines(log)));
        }

        [Fact]
        public void NoResetWhileThePlcProtectsTheCounters()
        {
            int scount = (int)global::AlnoTo.Channel.State._access.scount;
            global::AlnoTo.Common.State.NCAccessProtect[scount] = true;
            try
            {
                using (FCount form = new FCount(0, 0, FormClassEnum.FCount, "", new ParamClass()))
                {
                    form.CreateControl();
                    EnterPartCount(form, "0");
                }
            }
            finally
            {
                // Reset in finally, as the flag is static and would otherwise stay set for the
                // following tests.
                global::AlnoTo.Common.State.NCAccessProtect[scount] = false;
            }
            Assert.False(Sent(File.ReadAllLines(log)));
        }
    }
}
