/*
 * Starts the application. After an optional "/debug" pause it applies the configured language,
 * stores the arguments in Config and installs two global exception handlers. It then takes a
 * session-local named mutex. When another copy already holds that mutex, startup goes on only if
 * an "Id:" argument is present. The main form's message loop runs only if the form reports
 * InitSuccess, and both exception handlers log through CMessages, show a box and exit.
 */
using System;
using System.Windows.Forms;

using TelmeDor;
using MiriRel;

namespace TORTADEX
{
    static class Program
    {
        /// <summary>
        /// Hlavny bod vstupu aplikacie TORTADEX
        /// </summary>
        [STAThread]
        static void Main(string[] argums)
        {
            // Only the first argument is checked, case-insensitively; the message box blocks
            // startup so a debugger can be attached before anything else runs.
            if (argums != null)
            {
                if (argums.Length != 0)
                {
                    if (argums[0].ToLower() == "/debug")
                    {
                        MessageBox.Show("Please attach debugger", "TORTADEX");
                    }
                }
            }

            Language.SetProgramLanguage(Config.PathNameConfig, Config.RegistryPathName);
            Config.HMIProgArguments = argums;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Application.ThreadException += Application_ThreadException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            System.Diagnostics.Process theProc = System.Diagnostics.Process.GetCurrentProcess();
            theProc.PriorityClass = System.Diagnostics.ProcessPriorityClass.Normal;

            bool result = false;
            // initiallyOwned is true, and result is false when a mutex of this name already
            // existed in the session, that is, another copy is running.
            using (System.Threading.Mutex mutex = new System.Threading.Mutex(true, "Local\\TORTADEX.exe", out result))
            {
                bool HaveIdArg = false;
                if (Config.HMIProgArguments != null)
                {
                    for (int i = 0; i < Config.HMIProgArguments.Length; i++)
                    {
                        string sarg = Config.HMIProgArguments[i];
                        // Only arguments longer than three characters qualify, so a bare "Id:"
                        // does not count; Remove(3) keeps the first three characters for a
                        // case-sensitive prefix test.
                        if (sarg.Length > 3)
                        {
                            if (sarg.Remove(3) == "Id:")
                            {
                                HaveIdArg = true;
                                // The value ends at the first space: "Id:12 x" gives "12". A
                                // non-numeric value makes Convert.ToInt32 throw, and the scan
                                // stops at the first Id: argument.
                                string sarg1 = sarg.Substring(3, sarg.Length - 3);
                                int pozcnt = sarg1.IndexOf(" ");
                                if (pozcnt != -1)
                                {
                                    sarg1 = sarg1.Substring(0, pozcnt);
                                }

                                int idprog = Convert.ToInt32(sarg1);
                                break;
                            }
                        }
                    }
                }

                // With an OK-only box the result is never DialogResult.Yes, so whenever the mutex
                // already existed and no Id: argument was given, Main closes the mutex and
                // returns.
                if (!result && !HaveIdArg && MessageBox.Show("Previous TORTADEX is already running.\r\nAllow only 1 copy of TORTADEX at a time!",
                    "TORTADEX already running",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk) != DialogResult.Yes)
                {
                    mutex.Close();
                    return;
                }

                // A form whose construction did not succeed is closed and disposed without
                // entering the message loop.
                SoftKeyForm theSoftKeyForm = new SoftKeyForm();
                if (theSoftKeyForm.InitSuccess)
                {
                    Application.Run(theSoftKeyForm);
                }
                else
                {
                    theSoftKeyForm.CloseReally();
                    theSoftKeyForm.Dispose();
                }

                mutex.Close();
            }
        }

        static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            string traceText = Config.GetMemoryException(e.Exception);
            traceText += (" - " + e.Exception.StackTrace);
            Config.SetFullPathName(true);
            CMessages.SetMsgFromCSharp(0, 9, 900, 10, 0, 0, 0.0, traceText);

            MessageBox.Show("Application_ThreadException: " + traceText);

            Application.Exit();
        }

        /// <summary>
        /// ExceptionObject need not be an Exception, so the stack trace is read only after the
        /// as-cast succeeds; sender's text becomes the message box caption.
        /// </summary>
        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            string huh = "";
            string stackTrace = "";
            if (sender != null)
                huh = sender.ToString();
            Exception ex = e.ExceptionObject as Exception;
            if (ex != null)
                stackTrace = ex.StackTrace;

            Config.SetFullPathName(true);
            CMessages.SetMsgFromCSharp(0, 9, 900, 11, 0, 0, 0.0,
              "UnhandledException: " + e.ExceptionObject.ToString() +
              " '" + stackTrace + "' " + huh);

            MessageBox.Show("CurrentDomain_UnhandledException: " + e.ExceptionObject.ToString() + "\n" + stackTrace, huh);

            Application.Exit();
        }
    }
}
