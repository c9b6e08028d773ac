using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AlnoTo.Parameters;
using TelmeDor;
using VELRETORInternal;

namespace Panel.Tests.ShellTests
{
    /// <summary>
    /// A test with the program's main window (TORTADEX.SoftKeyForm) started against the kernel stand-in, whose requests go to
    /// its own log; at the end it gives back the main form and the channels' resolution that the start set, so that later tests
    /// open their screens in their own host and set their own resolution.
    /// </summary>
    public abstract class StartedProgram : IDisposable
    {
        protected readonly string log = Path.Combine(Path.GetTempPath(), "shell_" + Guid.NewGuid().ToString("N") + ".log");
        protected readonly TORTADEX.SoftKeyForm shell;
        readonly NCTSoftKeyForm mainForm = Config.MainForm;
        readonly int[] increments = Params.ChIncrement == null ? null : (int[])Params.ChIncrement.Clone();

        protected StartedProgram()
        {
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", log);
            Interface.Close();
            shell = new TORTADEX.SoftKeyForm();
        }

        /// <summary>Lets the program's window run until done holds, at most 10 s; whether it came.</summary>
        protected static bool WaitFor(Func<bool> done)
        {
            for (DateTime end = DateTime.Now.AddSeconds(10); DateTime.Now < end; System.Threading.Thread.Sleep(20))
            {
                Application.DoEvents();
                if (done())
                    return true;
            }
            return false;
        }

        /// <summary>The screen that this key of this folder opens, the key fired as the bar does at a press.</summary>
        protected T OpenFromFolder<T>(string folder, string key) where T : Control
        {
            shell.Show();
            Menu menu = shell.mainMenuVELRETOR.MenuItems.Cast<Menu>().Single(m => ((MenuItem)m).Text == folder);
            menu.MenuItems.Cast<VelretorMenuItem>().Single(k => k.Text == key).Fire();
            Application.DoEvents();
            return shell.Controls.OfType<T>().Single();
        }

        public virtual void Dispose()
        {
            shell.CloseReally();
            shell.Dispose();
            Config.MainForm = mainForm;
            Params.ChIncrement = increments;
            Interface.Close();
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", null);
            File.Delete(log);
        }
    }
}
