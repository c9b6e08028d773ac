/*
 * Drives ZentaDex service screens through reflection and checks what they show and which kernel
 * requests they log. A static constructor loads the native library once, with global symbols, so
 * the kernel interface can bind to it. Each test instance makes its own temporary folder and
 * points KERNEL_STANDIN_LOG at a log inside it, so Requests reads only that test's calls.
 * Interface.Close runs when an instance is built and again in Dispose. Call and Field reach
 * private handlers and controls, and CloseMessageBoxes dismisses modal message forms while keeping
 * their text.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AlnoTo.Direct.Measure;
using AlnoTo.Parameters;
using TelmeDor;
using VELRETORInternal;
using Xunit;
using ZentaDex;

namespace Panel.Tests.ZentaDexTests
{
    /// <summary>
    /// ZentaDex's service screens, created under Xvfb and driven through their own handlers
    /// (soft-key commands are private: called by name, as the menu would). Kernel requests are
    /// read back from the stand-in's log (KERNEL_STANDIN_LOG).
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class ZentaDexTests : IDisposable
    {
        /// <summary>
        /// The handle is discarded and never closed, so the library stays loaded for the rest of
        /// the test process.
        /// </summary>
        [DllImport("libdl.so.2")]
        static extern IntPtr dlopen(string file, int mode);

        /// <summary>Load the kernel stand-in from the build folder (see AlnoTo/KernelLinkTests).</summary>
        static ZentaDexTests()
        {
            // CodeBase is a URI string, so it is turned into a local path before the folder is
            // taken; the library must sit beside the assembly holding Interface.
            string dir = Path.GetDirectoryName(new Uri(typeof(Interface).Assembly.CodeBase).LocalPath);
            dlopen(Path.Combine(dir, "libNCTpthreadIO.so"), 0x102); // RTLD_NOW | RTLD_GLOBAL
        }

        /// <summary>
        /// The GUID in N format (32 hex digits, no dashes) keeps folders of separate instances
        /// apart.
        /// </summary>
        readonly string tmp = Path.Combine(Path.GetTempPath(), "zentadex-" + Guid.NewGuid().ToString("N"));
        readonly string log;

        public ZentaDexTests()
        {
            Directory.CreateDirectory(tmp);
            log = Path.Combine(tmp, "kernel.log");
            // This variable is process-wide, which is one reason these tests share a collection:
            // xUnit runs tests of one collection one after another.
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", log);
            Interface.Close();
        }

        public void Dispose()
        {
            Interface.Close();
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", null);
            Directory.Delete(tmp, true);
        }

        /// <summary>
        /// Keeps trimmed log lines whose first space-separated word equals one of the ids, in log
        /// order; e.g. with ids 60103 and 60105 the line "60105 1" is kept. A missing log gives an
        /// empty array.
        /// </summary>
        string[] Requests(params uint[] methodIds)
        {
            if (!File.Exists(log))
                return new string[0];
            return File.ReadAllLines(log).Select(l => l.Trim())
                .Where(l => methodIds.Any(id => l.Split(' ')[0] == id.ToString())).ToArray();
        }

        static object Call(object target, string method, params object[] args)
        {
            // Looks up by name only, so an overloaded name makes GetMethod throw
            // AmbiguousMatchException. Exceptions thrown by the handler come back wrapped in
            // TargetInvocationException.
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        static T Field<T>(object target, string name)
        {
            // The cast needs T to match the field's type or a base of it, or InvalidCastException
            // is thrown.
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        /// <summary>Closes the touch message boxes that a screen shows and keeps their texts.</summary>
        static Timer CloseMessageBoxes(System.Collections.Generic.List<string> texts)
        {
            // A Windows Forms timer ticks on the message loop, so it runs while a modal dialog's
            // own loop is pumping and can close that dialog.
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                // ToArray copies the matches first because Close changes Application.OpenForms
                // during the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "VELRETORMessageForm" && f.Visible).ToArray())
                {
                    // All nested control texts, depth first, joined with '|' so a test can search
                    // the whole box in one string.
                    texts.Add(string.Join("|", Controls(f).Select(c => c.Text)));
                    f.Close();
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// Pre-order: each control is yielded before its own children.
        /// </summary>
        static System.Collections.Generic.IEnumerable<Control> Controls(Control root)
        {
            foreach (Control c in root.Controls)
            {
                yield return c;
                foreach (Control d in Controls(c))
                    yield return d;
            }
        }

        [Fact]
        public void GridTestStartsAndCancelsTheTestOnTheSelectedAxis()
        {
            Assert.True(Interface.Init());
            Params.Ax[] axes = Params.Axis;
            Params.Axis = new Params.Ax[] { new Params.Ax(), new Params.Ax { Name = "Y" } };
            try
            {
                // tAxData is a struct, cast back from object elsewhere, so it is boxed first;
                // SetValue changes the box, and that box goes into the list.
                object axis = new Axes.tAxData();
                typeof(Axes.tAxData).GetField("axNr", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(axis, 2);
                using (GridTest form = new GridTest())
                {
                    form.Initial(new ArrayList { axis }, new ArrayList());
                    DataListView list = Field<DataListView>(form, "dListView1");
                    // axNr 2 shows as "Y", the name of Params.Axis[1], which matches the index 1
                    // in the logged requests.
                    Assert.Equal("Y", list.Items[0].SubItems[1].Text);
                    list.CurrentRowIndex = 0;

                    Call(form, "mStart_Command");
                    Call(form, "mStop_Command");
                }
            }
            finally
            {
                // Restored in finally so later tests see the original axis table even when an
                // assertion throws.
                Params.Axis = axes;
            }
            // start: a cancel of what ran before, then the request; stop: the cancel (axis index 1)
            Assert.Equal(new[] { "60105 1", "60103 1", "60105 1" }, Requests(60103, 60105));
        }

        [Fact]
        public void DriveParamReportsAParameterOfAnUndescribedTableAndSavesTheHeader()
        {
            string file = Path.Combine(tmp, "drive.txt");
            File.WriteAllLines(file, new[] { ";Drive :", "#VERSION\t=\t1.0\t;", "P3:0\t=\t12\t;" });
            DataListView list = new DataListView();
            DriveParam drive = new DriveParam(null, ref list);
            var texts = new System.Collections.Generic.List<string>();
            using (Timer closer = CloseMessageBoxes(texts))
            {
                // The timer closes the error box so this modal call can return; it is disposed
                // once Open returns.
                Assert.Equal(1, drive.Open(file));
            }
            // the error names the line where loading stopped
            Assert.Contains(texts, t => t.Contains("3"));

            CancelEventArgs e = new CancelEventArgs();
            drive.ChangeValue("15", 0, 3, 2, ref e);   // P3 has no row: the model (Drive.mol) describes P0 to P2
            Assert.True(e.Cancel);

            string saved = Path.Combine(tmp, "saved.txt");
            Assert.Equal(1, drive.Save(saved));
            // Take(4) checks only the header: comment line, blank line, version and separator, so
            // the refused P3 value plays no part here.
            Assert.Equal(new[] { ";Drive :", "", "#VERSION\t=\t1.0\t;", ";---------------------------------------------------------" }, File.ReadAllLines(saved).Take(4));
        }

        [Fact]
        public void MeasurementViewListsOnlyTheAxesInUseThatTheKernelReports()
        {
            Params.InitVariablesOnly();
            bool[] used = Params.ArrayAxisUsed;
            Params.Ax[] spindles = Params.Spindle;
            Params.ArrayAxisUsed = new[] { true, false, true };
            // Only null entries are replaced with empty Ax objects; the original array comes back
            // in finally.
            Params.Spindle = spindles.Select(sp => sp ?? new Params.Ax()).ToArray();
            try
            {
                // axis 1: reported but not in use; axis 2: in use but reported "not used"
                Axes.tAxData[] data = new Axes.tAxData[3];
                // Axis 0 is the only one both in use and reported closed, so it is the single
                // expected entry.
                Axes.PhysAxStates[] states = { Axes.PhysAxStates.AxLoopClosed, Axes.PhysAxStates.AxLoopClosed, Axes.PhysAxStates.AxNotUsed };
                FieldInfo status = typeof(Axes.tAxData).GetField("status", BindingFlags.Instance | BindingFlags.NonPublic);
                for (int i = 0; i < data.Length; i++)
                {
                    // Boxing lets SetValue change the struct; assigning the box back stores the
                    // change, without which the array would keep default states.
                    object axis = data[i];
                    status.SetValue(axis, states[i]);
                    data[i] = (Axes.tAxData)axis;
                }
                using (TestMes form = new TestMes())
                {
                    Field<DataGrid>(form, "dGrAx").DataSource = null;   // its grid is on no screen: the list alone is looked at
                    Call(form, "RefreshAx", new object[] { data });
                    ArrayList list = Field<ArrayList>(form, "listAx");
                    Assert.Single(list);
                    Assert.Equal(data[0], list[0]);
                    form.Close();   // as its Close key: it leaves the kernel's refresh
                }
            }
            finally
            {
                Params.ArrayAxisUsed = used;
                Params.Spindle = spindles;
            }
        }

        [Fact]
        public void VpnDialOfAMissingEntryReportsTheRasErrorAndStartsNoVnc()
        {
            using (VPNForm form = new VPNForm())
            {
                bool vnc = false;
                form.StartVNCEvent += delegate { vnc = true; };
                Field<TextBox>(form, "tbEntry").Text = "Service";
                Call(form, "mConnect_Command");
                Assert.Equal(IntPtr.Zero, form.Connection);
                Assert.Equal("ERROR_CANNOT_FIND_PHONEBOOK_ENTRY", Field<Label>(form, "lStatus").Text);
                // Asked for after a failed dial; the VNC event must not fire while Connection is
                // zero.
                Call(form, "mVNC_Command");
                Assert.False(vnc);
            }
        }
    }
}
