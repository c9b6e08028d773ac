/*
 * Application entry point that stores the command-line arguments, can pause for a debugger, and
 * keeps a single running instance before opening the CanvasForm window. If another process has the
 * executing assembly's name, its main window is brought to the foreground and this process exits.
 * Otherwise the form runs directly when the configuration selects that mode. In the other mode it
 * runs only after the internal interface initializes, and that interface is closed once the form's
 * message loop ends.
 */
using System;
using System.Windows.Forms;
using TelmeDor;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using AlnoTo.Common;


namespace GarviNia
{
    static class Program
    {

        /// <summary>
        /// Special insert-after handles that SetWindowPos accepts for z-order placement.
        /// </summary>
        static readonly IntPtr HWND_BOTTOM = new IntPtr( 1);
        static readonly IntPtr HWND_NOTOPMOST = new IntPtr( -2);
        static readonly IntPtr HWND_TOP = new IntPtr( 0);
        static readonly IntPtr HWND_TOPMOST = new IntPtr( -1);

        /// <summary>
        /// Bit flags for SetWindowPos. DRAWFRAME and FRAMECHANGED are two names for one bit, as are
        /// NOOWNERZORDER and NOREPOSITION.
        /// </summary>
        [Flags()]
        private enum eSWPFlags : uint            // SetWindowPos() Flags
        {
            ASYNCWINDOWPOS = 0x4000,
            DEFERERASE = 0x2000,
            DRAWFRAME = 0x0020,
            FRAMECHANGED = 0x0020,
            HIDEWINDOW = 0x0080,
            NOACTIVATE = 0x0010,
            NOCOPYBITS = 0x0100,
            NOMOVE = 0x0002,
            NOOWNERZORDER = 0x0200,
            NOREDRAW = 0x0008,
            NOREPOSITION = 0x0200,
            NOSENDCHANGING = 0x0400,
            NOSIZE = 0x0001,
            NOZORDER = 0x0004,
            SHOWWINDOW = 0x0040
        }

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr FindWindowW(string lpClassName,
          string lpWindowName);

        [DllImport("user32.dll")]
        private static extern IntPtr SetActiveWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern int SetForegroundWindow(IntPtr hwnd);

        [DllImport("user32.dll")]
        private static extern void SwitchToThisWindow(IntPtr iHwnd, bool fAltTab);

        [DllImport("user32.dll")]
        static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, eSWPFlags uFlags);

        /// <summary>
        /// Main application entry point
        /// </summary>
        [STAThread]
        static void Main(string[] arguments)
        {
            TelmeDor.Config.HMIProgArguments = arguments;


            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            bool debug = false;
            try
            {
                string strProcName = Assembly.GetExecutingAssembly().GetName().Name;
                if (arguments != null)
                {
                    foreach (string cl_item in arguments)
                    {
                        switch (cl_item.ToLower())
                        {

                            // Matching is case-insensitive because each argument is lowered first,
                            // so /DEBUG also counts.
                            case "/debug":
                                debug = true;
                                break;

                        }

                    }
                }

                // The modal box holds startup until it is dismissed, leaving time to attach a
                // debugger.
                if (debug)
                    MessageBox.Show("Please attach debugger", strProcName);

                TelmeDor.Config.HMIProgArguments = arguments;

                Process pCurrent =  Process.GetCurrentProcess();
                // The list can include the current process, so the loop below tells it apart from
                // other instances by Id.
                Process[] pExistingInstance = Process.GetProcessesByName(strProcName);
                if((pExistingInstance.Length > 0) || ((pExistingInstance.Length == 1) && (pExistingInstance[0].Id != pCurrent.Id)))
                {
                    int iCurrentProcessIndex = -1;
                    int iOtherInstance = -1;
                    // Records the first entry with the current Id and the first entry with a
                    // different Id; only the second decides whether to exit.
                    for(int i=0; i< pExistingInstance.Length; i++)
                    {
                        if(pExistingInstance[i].Id == pCurrent.Id && iCurrentProcessIndex == -1)
                            iCurrentProcessIndex = i;
                        else   
                            if(pExistingInstance[i].Id != pCurrent.Id && iOtherInstance == -1)
                                iOtherInstance = i;
                    }
                    // When another instance exists, this copy hands focus to it and returns
                    // without showing a window. A zero handle means that instance has no main
                    // window to activate.
                    if(iOtherInstance != -1)
                    {
                        if(pExistingInstance[iOtherInstance].MainWindowHandle != IntPtr.Zero)
                            SetForegroundWindow(pExistingInstance[iOtherInstance].MainWindowHandle);
                        return;
                    }
                }
            }
            catch {}


            // Any failure in the argument or instance checks above is swallowed, so startup
            // continues to the form.
            try
            {
                // In this mode the internal interface is not initialized, and the load-window flag
                // is set before the form runs.
                if (AlnoTo.Direct.Config.VELRETOR300Mode)
                {
                    AlnoTo.Common.State.ShowRtLoadWindow = true;
                    Application.Run(new CanvasForm());
                }
                else
                {
                    // If Init returns false, the form is skipped and only a message is shown.
                    // Close runs only after a successful Init, once Application.Run returns.
                    if (VELRETORInternal.Interface.Init())
                    {
                        Application.Run(new CanvasForm());
                        VELRETORInternal.Interface.Close();
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Please start the VELRETOR304 application.");
                    }

                }
            }
            catch (Exception e)
            {

                // Exceptions that escape the form's message loop end up here and are shown with
                // their stack trace before Main returns.
                System.Windows.Forms.MessageBox.Show("Unhandled exception: " + e.Message + "\r\n" + e.StackTrace, "VELRETOR Machnie model view", System.Windows.Forms.MessageBoxButtons.OK);

            }



        }
    }
}
