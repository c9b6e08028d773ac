/*
 * Tests of the ZentaDex diagnostics page, debug window, buffer and trace watch windows and NVRAM
 * view, each driven by invoking its private handlers through reflection. Every test instance gets
 * its own temp folder. The constructor points KERNEL_STANDIN_LOG at a log file in that folder and
 * then closes and reinitialises Interface, and Requests reads back the method ids and arguments
 * recorded in that log. The static current user and Params.Axis are shared with other code, so the
 * constructor saves them and Dispose restores them, then closes Interface and deletes the folder.
 * A timer made by Answer handles the message boxes and file dialogs that open while a handler
 * runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalraDor;
using GalveNia;
using AlnoTo.Parameters;
using TelmeDor;
using VELRETORInternal;
using Xunit;
using ZentaDex;

namespace Panel.Tests.ZentaDexTests
{
    /// <summary>
    /// The diagnostics page (Form1), the debug window and the NVRAM view, created under Xvfb and driven
    /// through their own handlers; kernel requests are read back from the stand-in's log.
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class ZentaDexScreensTests : IDisposable
    {
        /// <summary>
        /// A fresh folder per instance, since xUnit creates one instance for each test.
        /// </summary>
        readonly string tmp = Path.Combine(Path.GetTempPath(), "zentadex-" + Guid.NewGuid().ToString("N"));
        readonly string log;
        /// <summary>
        /// Captured before the test changes the user, so Dispose can put it back.
        /// </summary>
        readonly CUser.usersProp userBefore = CUser.CurrentUser;
        Params.Ax[] axesBefore;

        public ZentaDexScreensTests()
        {
            Directory.CreateDirectory(tmp);
            log = Path.Combine(tmp, "kernel.log");
            // The variable is set before Interface is closed and reinitialised, so the new
            // connection starts with this test's log.
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", log);
            Interface.Close();
            Assert.True(Interface.Init());
            // the axes as the parameter load leaves them
            Params.InitVariablesOnly();
            // The loaded array is kept, and the copy put in its place replaces each null entry
            // with a new Params.Ax.
            axesBefore = Params.Axis;
            Params.Axis = axesBefore.Select(ax => ax ?? new Params.Ax()).ToArray();
        }

        public void Dispose()
        {
            CUser.CurrentUser = userBefore;
            Params.Axis = axesBefore;
            // Restores the user and axes first, closes the connection, and only then clears the
            // variable and deletes the folder holding the log.
            Interface.Close();
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", null);
            Directory.Delete(tmp, true);
        }

        string[] Requests(params uint[] methodIds)
        {
            // No log file means no request has been sent yet.
            if (!File.Exists(log))
                return new string[0];
            // Each log line starts with the request's method id, followed by its arguments
            // separated by spaces; a line is kept when its first word equals one of the ids, e.g.
            // "100102 1 0" for 100102.
            return File.ReadAllLines(log).Select(l => l.Trim())
                .Where(l => methodIds.Any(id => l.Split(' ')[0] == id.ToString())).ToArray();
        }

        static object Call(object target, string method, params object[] args)
        {
            // Invokes a method of the object's own type by name, public or not; the name must not
            // be overloaded.
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        /// <summary>Answers each window that opens while a modal loop runs.</summary>
        static Timer Answer(Action<Form> answer)
        {
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                // ToArray copies the list first, because closing a form changes
                // Application.OpenForms while it would be enumerated.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && (f is TouchOpenForm || f is VELRETORMessageForm)).ToArray())
                    answer(f);
            };
            timer.Start();
            return timer;
        }

        [Fact]
        public void DiagnosticsPageStartsAndStopsTheRealTimeSideForAPermittedUserAndResetsTheMaxima()
        {
            CUser.usersProp service = new CUser.usersProp("service", 0);
            service.Permissions = 0; // the highest level (the constructor gives 5 for 0)
            CUser.CurrentUser = service;
            using (Form1 form = new Form1())
            {
                Call(form, "StartRtButton_Click", form, EventArgs.Empty);
                Call(form, "StopRtButton_Click", form, EventArgs.Empty);
                Call(form, "MaxResetButton_Click", form, EventArgs.Empty);
            }
            // Each click sends one request, and in click order.
            Assert.Equal(new[] { "10210", "10211", "10105" }, Requests(10210, 10211, 10105));
        }

        [Fact]
        public void DiagnosticsPageOpensItsWatchTraceAndRemoteWindowsInTheMainWindowOnce()
        {
            CUser.usersProp service = new CUser.usersProp("service", 0);
            service.Permissions = 0;
            CUser.CurrentUser = service;
            using (NCTSoftKeyForm host = new NCTSoftKeyForm())
            using (Form1 form = new Form1())
            {
                form.softkeyForm = host;
                // Window indexes 0 to 3 open, and 4 is refused.
                for (int i = 0; i < 4; i++)
                    Assert.True(form.CallWindow(i, 0));
                Assert.False(form.CallWindow(4, 0));
                WatchTest watch = Field<WatchTest>(form, "watchForm");
                // Calling index 0 again keeps the same watch window instead of making another.
                Assert.True(form.CallWindow(0, 0));
                Assert.Same(watch, Field<WatchTest>(form, "watchForm"));
                // the watch windows are panels of the main window, the remote control a window of its own
                Assert.Equal(new[] { "CPufferWatch", "TraceWatch", "WatchTest" },
                    host.Controls.OfType<CalraDor.TouchForm>().Select(c => c.GetType().Name).OrderBy(n => n).ToArray());
                VPNForm remote = Field<VPNForm>(form, "theRemoteControlForm");
                Assert.True(remote.Visible);
                // Disposed here, because the using blocks dispose only host and form.
                remote.Dispose();
            }
        }

        [Fact]
        public void DiagnosticsPageRefusesStartingTheRealTimeSideWithoutPermission()
        {
            // A user at level 5, who gets a message box instead of a start request.
            CUser.CurrentUser = new CUser.usersProp("operator", 5);
            var boxes = new List<string>();
            using (Form1 form = new Form1())
            using (Answer(f => { boxes.Add(f.Text); f.Close(); }))
            {
                Call(form, "StartRtButton_Click", form, EventArgs.Empty);
            }
            Assert.NotEmpty(boxes);
            Assert.Empty(Requests(10210));
        }

        [Fact]
        public void DebugWindowExportsItsLinesToATextFile()
        {
            // Clears the static debug buffer so only the two lines below are exported.
            Config.Debug.Clear();
            Config.Debug.Write("first line");
            Config.Debug.Write("second line");
            string file = Path.Combine(tmp, "DebugInfo.txt");
            var boxes = new List<string>();
            string dialogDir = Config.DialogDefInitDirectory;
            Config.DialogDefInitDirectory = tmp;   // where the file dialog opens
            try
            {
                using (DebugInfoForm form = new DebugInfoForm())
                using (Answer(f =>
                {
                    // Any window other than the file dialog is a message box: its texts are
                    // recorded and it is closed. The test expects none to appear.
                    if (!(f is TouchOpenForm)) { boxes.Add(string.Join("|", f.Controls.Cast<Control>().Select(c => c.Text))); f.Close(); return; }
                    Field<TextBox>(f, "textName").Text = "DebugInfo.txt";
                    Call(f, "btnOk_Click", f, EventArgs.Empty);
                }))
                {
                    Call(form, "miRefresh_Command");
                    Call(form, "miExport_Command");
                }
            }
            finally
            {
                // Restored in finally because Config is static.
                Config.DialogDefInitDirectory = dialogDir;
            }
            Assert.Empty(boxes);
            Assert.Equal(new[] { "first line", "second line" }, File.ReadAllLines(file));
        }

        [Fact]
        public void BufferWatchSwitchesTheKernelsOnTheFlyWatchOnAndOff()
        {
            using (CPufferWatch form = new CPufferWatch())
            {
                // The first call switches the watch on (argument 1) and the second switches it off
                // (0).
                Call(form, "mOnTheFly_Command");
                Call(form, "mOnTheFly_Command");
            }
            // switch, then channel (the first channel for a window without one)
            Assert.Equal(new[] { "100102 1 0", "100102 0 0" }, Requests(100102));
        }

        [Fact]
        public void TraceWindowStartsAndStopsTheKernelsRecording()
        {
            using (TraceWatch form = new TraceWatch())
            {
                Call(form, "mStart_Command");
                Call(form, "mStop_Command");
            }
            Assert.Equal(new[] { "100201", "100202" }, Requests(100201, 100202));
        }

        [Fact]
        public void NvramViewAsksTheKernelToReadTheChosenDataType()
        {
            using (NVRAMViewPanel panel = new NVRAMViewPanel())
            {
                ComboBox types = Field<ComboBox>(panel, "cb_NVRAM");
                // Chooses the item by its text, so the test does not depend on the order of the
                // list.
                types.SelectedIndex = types.Items.Cast<object>().Select(i => i.ToString()).ToList().IndexOf("Macro500");
                Field<TextBox>(panel, "tbStartIndex").Text = "3";
                Field<TextBox>(panel, "tbNumbOfData").Text = "4";
                Call(panel, "btn_NVRead_Click", panel, EventArgs.Empty);
                // The status label shows the read request's result code.
                Assert.Equal("ReadReq res: 0", Field<Control>(panel, "label_NVStatus1").Text);
            }
            // request id, data type Macro500 (2), start index, array index, number of data
            Assert.Contains(Requests(90702), l => l.EndsWith(" 2 3 0 4"));
        }

        [Fact]
        public void NvramViewReportsAnUnreadableIndexAndSendsNothing()
        {
            using (NVRAMViewPanel panel = new NVRAMViewPanel())
            {
                // A start index that cannot be parsed as a number.
                Field<TextBox>(panel, "tbStartIndex").Text = "x";
                Call(panel, "btn_NVRead_Click", panel, EventArgs.Empty);
                Assert.NotEqual("", Field<Control>(panel, "label_NVStatus1").Text);
                Assert.DoesNotContain("ReadReq", Field<Control>(panel, "label_NVStatus1").Text);
            }
            Assert.Empty(Requests(90702));
        }
    }
}
