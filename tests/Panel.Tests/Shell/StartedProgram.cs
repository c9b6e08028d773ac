using System;
using System.IO;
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
                System.Windows.Forms.Application.DoEvents();
                if (done())
                    return true;
            }
            return false;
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
