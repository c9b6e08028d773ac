/*
 * Tests of the combined work and tool offset screen hosted in a main window. The constructor sets
 * up a mill channel 0 with axes X, Y, Z and reopens the interface with a fresh request log.
 * TypeG54X opens the screen on its own STA thread and fires the work offset column's enter event
 * for X. It collects the kernel requests logged after opening and the texts of any message boxes.
 * The tests then compare an unprotected entry with one made while the PLC write protection flag is
 * set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using CynoNex;
using GalveNia;
using TelmeDor;
using VELRETORInternal;
using Xunit;

namespace Panel.Tests.CynoNexTests
{
    /// <summary>
    /// The work and tool offset screen (FWoff, opened by the shell as FormClassEnum.Woffsets): G54 X typed into its
    /// work offset column goes to the kernel; while the PLC protects the work offsets it is refused.
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class FWoffTests : IDisposable
    {
        /// <summary>
        /// Loads libNCTpthreadIO.so once for the class, from the directory of the assembly that
        /// holds Interface.
        /// </summary>
        [DllImport("libdl.so.2")]
        static extern IntPtr dlopen(string file, int mode);

        static FWoffTests()
        {
            string dir = Path.GetDirectoryName(new Uri(typeof(Interface).Assembly.CodeBase).LocalPath);
            dlopen(Path.Combine(dir, "libNCTpthreadIO.so"), 0x102);
        }

        /// <summary>
        /// Each instance gets its own log file; TypeG54X reads the kernel requests back from it.
        /// </summary>
        readonly string log = Path.Combine(Path.GetTempPath(), "cynonex_" + Guid.NewGuid().ToString("N") + ".log");
        readonly CUser.usersProp userBefore = CUser.CurrentUser;
        /// <summary>
        /// Each test gets one main window. The constructor makes it Config.MainForm, and Dispose
        /// clears that before disposing the window.
        /// </summary>
        readonly NCTSoftKeyForm host = new NCTSoftKeyForm();

        public FWoffTests()
        {
            // The log path is published before the interface is reopened. The lines after it set
            // up the same mill channel as the work table tests, plus the channel state.
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", log);
            Interface.Close();
            Assert.True(Interface.Init());
            AlnoTo.Parameters.Params.InitVariablesOnly();                 // a mill channel 1 with X, Y, Z = axes 0, 1, 2
            AlnoTo.Parameters.Params.ArrayChannelsUsed[0] = true;
            AlnoTo.Parameters.Params.Channel[0] = AlnoTo.Parameters.Params.Channel[0] ?? new AlnoTo.Parameters.Params.Ch();
            AlnoTo.Parameters.Params.Channel[0].Type = AlnoTo.Parameters.Params.FormTypeEnum.Mill;
            string[] names = { "X", "Y", "Z" };
            for (int i = 0; i < 3; i++)
            {
                AlnoTo.Parameters.Params.Axis[i] = AlnoTo.Parameters.Params.Axis[i] ?? new AlnoTo.Parameters.Params.Ax();
                AlnoTo.Parameters.Params.Axis[i].DispName1 = names[i];
            }
            AlnoTo.Measure.Axes.InitVariablesOnly();
            AlnoTo.Channel.Positions.InitVariablesOnly();
            AlnoTo.Channel.ModalInfo.Init();
            AlnoTo.Channel.State.Init();
            AlnoTo.Channel.Positions.ChannelAxisList.Clear();
            AlnoTo.Channel.Positions.ChannelAxisList.Add(new List<int> { 0, 1, 2 });
            for (int i = 0; i < 3; i++)
                CViewAxisList.SetViewAxisListItem(0, i, true);
            TelmeDor.Config.MainForm = host;                               // the screen opens inside the main window
        }

        public void Dispose()
        {
            CUser.CurrentUser = userBefore;
            TelmeDor.Config.MainForm = null;
            host.Dispose();
            // Clears the PLC protection set by the refusal test, so it cannot leak into later
            // tests.
            AlnoTo.Common.State.NCAccessProtect[(int)AlnoTo.Channel.State._access.WriteWorkOffsetsTableProtect] = false;
            AlnoTo.Channel.Positions.ChannelAxisList.Clear();
            Interface.Close();
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", null);
            File.Delete(log);
        }

        /// <summary>Opens the screen of channel 1 (work offset view, G54), types value into the X row of its work
        /// offset column (the control raises its EventTextBoxEnter) and gives back the kernel requests and the boxes shown.</summary>
        static void TypeG54X(string value, out string[] requests, out List<string> boxes)
        {
            Exception error = null;
            List<string> shown = new List<string>();
            string[] sent = null;
            // Windows Forms needs an STA thread. Exceptions are caught on the worker and rethrown
            // on the caller after Join, with the worker's stack trace kept in the text.
            Thread t = new Thread(() =>
            {
                try
                {
                    CUser.CurrentUser = new CUser.usersProp("setter", 2);
                    using (FWoff f = new FWoff(0, 0, FormClassEnum.Woffsets, FormClassEnum.Woffsets.ToString()))
                    {
                        // Each tick records and closes the first visible message box, so a refusal
                        // box cannot block the entered value's handling.
                        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                        timer.Interval = 100;
                        timer.Tick += delegate
                        {
                            foreach (Form box in Application.OpenForms)
                                if (box.Visible && box is VELRETORMessageForm) { shown.Add(box.Controls[0].Text); box.Close(); break; }
                        };
                        timer.Start();
                        // The form is shown and the message queue pumped once, so the screen
                        // finishes opening before the log is cleared.
                        f.Show();
                        Application.DoEvents();
                        // The method is static, so it takes the log path from the environment
                        // variable the constructor set rather than from an instance field.
                        File.Delete(Environment.GetEnvironmentVariable("KERNEL_STANDIN_LOG"));
                        QuataVelControl posWoff = (QuataVelControl)typeof(FWoff).GetField("PosWoff", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                        // Index 0 of the work offset column is X. The number is parsed with the
                        // invariant culture, so "12.5" reads the same under any current culture;
                        // the raw text is passed alongside.
                        typeof(QuataVelControl).GetMethod("EventTextBoxEnterFire", BindingFlags.Instance | BindingFlags.NonPublic)
                            .Invoke(posWoff, new object[] { 0, double.Parse(value, System.Globalization.CultureInfo.InvariantCulture), value });
                        string log = Environment.GetEnvironmentVariable("KERNEL_STANDIN_LOG");
                        // A missing file means no request was sent and becomes an empty array. The
                        // log is read before Close, so requests made while closing are not
                        // counted.
                        sent = File.Exists(log) ? File.ReadAllLines(log) : new string[0];
                        timer.Stop();
                        f.Close();
                    }
                }
                catch (Exception ex) { error = ex; }
            });
            t.SetApartmentState(ApartmentState.STA);
            t.IsBackground = true;
            t.Start();
            Assert.True(t.Join(60000), "the screen did not return");
            if (error != null) throw new Exception(error.ToString());
            // The outputs are assigned only after Join, once the worker has finished writing them.
            requests = sent;
            boxes = shown;
        }

        [Fact]
        public void G54TypedOnTheScreenGoesToTheKernel()
        {
            string[] requests;
            List<string> boxes;
            TypeG54X("12.5", out requests, out boxes);

            // WorkOffsetsSerialize.SetWorkOffset_Offset (71102): offset index (0 = G54), axis, value
            Assert.Contains("71102 0 0 12.5", requests.Where(l => l.StartsWith("71102 ")));
            Assert.Empty(boxes);
        }

        [Fact]
        public void G54IsRefusedWhileThePlcProtectsTheWorkOffsets()
        {
            // The protection is switched on before the screen opens; Dispose switches it off
            // again.
            AlnoTo.Common.State.NCAccessProtect[(int)AlnoTo.Channel.State._access.WriteWorkOffsetsTableProtect] = true;
            string[] requests;
            List<string> boxes;
            TypeG54X("12.5", out requests, out boxes);

            // A refused entry sends no 71102 request. Exactly one box appears, and its text
            // contains the language's PLC work offset protection message.
            Assert.DoesNotContain(requests, l => l.StartsWith("71102 "));
            Assert.Single(boxes);
            Assert.Contains(AlnoTo.Language.AccessPlc02_WOFFS, boxes[0]);
        }
    }
}
