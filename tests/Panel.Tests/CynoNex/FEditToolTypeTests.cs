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
    /// The tool edit dialog (FEditToolType, opened from the tool tables): OK writes the tool only for a user
    /// with the rights for it; a user without them is refused and nothing reaches the kernel. A standard typed on
    /// the holder tab stays there when the user goes to another tab and back.
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class FEditToolTypeTests : IDisposable
    {
        [DllImport("libdl.so.2")]
        static extern IntPtr dlopen(string file, int mode);

        static FEditToolTypeTests()
        {
            string dir = Path.GetDirectoryName(new Uri(typeof(Interface).Assembly.CodeBase).LocalPath);
            dlopen(Path.Combine(dir, "libNCTpthreadIO.so"), 0x102);
        }

        readonly string log = Path.Combine(Path.GetTempPath(), "cynonex_" + Guid.NewGuid().ToString("N") + ".log");
        readonly CUser.usersProp userBefore = CUser.CurrentUser;
        readonly bool permisBefore = CUser.CurrentPermis;

        public FEditToolTypeTests()
        {
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", log);
            Interface.Close();
            Assert.True(Interface.Init());
            AlnoTo.Parameters.Params.InitVariablesOnly();
            AlnoTo.Parameters.Params.ArrayChannelsUsed[0] = true;
            AlnoTo.Parameters.Params.Channel[0] = AlnoTo.Parameters.Params.Channel[0] ?? new AlnoTo.Parameters.Params.Ch();
            AlnoTo.Parameters.Params.Channel[0].Type = AlnoTo.Parameters.Params.FormTypeEnum.Mill;
            AlnoTo.Channel.ModalInfo.Init();
        }

        public void Dispose()
        {
            CUser.CurrentUser = userBefore;
            CUser.CurrentPermis = permisBefore;
            Interface.Close();
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", null);
            File.Delete(log);
        }

        // Opens the dialog of tool N3 (a mill tool) on a thread of its own, lets fill set its boxes, presses OK and closes
        // each message box that comes: gives their texts and the dialog's result.
        List<string> PressOk(Action<FEditToolType> fill, out DialogResult result)
        {
            List<string> boxes = new List<string>();
            DialogResult shown = DialogResult.None;
            Exception error = null;
            Thread t = new Thread(() =>
            {
                try
                {
                    using (FEditToolType f = new FEditToolType(0, 2, 2, true))
                    {
                        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                        timer.Interval = 100;
                        timer.Tick += delegate
                        {
                            foreach (Form box in Application.OpenForms)
                                if (box.Visible && box is VELRETORMessageForm) { boxes.Add(box.Controls[0].Text); box.Close(); break; }
                        };
                        timer.Start();
                        fill(f);
                        File.Delete(log);
                        typeof(FEditToolType).GetMethod("btnOk_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { null, EventArgs.Empty });
                        timer.Stop();
                        shown = f.DialogResult;
                    }
                }
                catch (Exception ex) { error = ex; }
            });
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            Assert.True(t.Join(60000), "OK did not return");
            if (error != null) throw new Exception(error.ToString());
            result = shown;
            return boxes;
        }

        [Fact]
        public void OkIsRefusedForAUserWithoutRights()
        {
            CUser.CurrentUser = new CUser.usersProp("operator", 5);   // level 5: editing tools needs 2
            CUser.CurrentPermis = true;                               // demo: refused with one box
            DialogResult result;
            List<string> boxes = PressOk(f => { }, out result);

            Assert.NotEqual(DialogResult.OK, result);
            Assert.Single(boxes);
            Assert.Contains(TelmeDor.CommonText.TextDemo, boxes[0]);
            Assert.False(File.Exists(log) && File.ReadAllLines(log).Any(l => l.StartsWith("712")));   // no tool value written
        }

        [Fact]
        public void AWearOverTheLimitOnAMillWithTurningCorrectionsRestartsTheTurningTablesItStopped()
        {
            bool fram = Config.NewSaveToFram;
            List<int[]> axes = new List<int[]>(COffsetInterface.TurnBaseAxisGlobal);
            List<string> boxes;
            try
            {
                Config.NewSaveToFram = true;                                  // the tables are stopped while the tool is written
                COffsetInterface.EnabledMillLatheCorr[0] = true;              // a mill with turning corrections: the turn part is written too
                COffsetInterface.TurnBaseAxisGlobal.Clear();
                COffsetInterface.TurnBaseAxisGlobal.Add(new[] { 0, -1, -1 });  // its turning base axis X = axis 0
                AlnoTo.Parameters.Params.Axis[0] = AlnoTo.Parameters.Params.Axis[0] ?? new AlnoTo.Parameters.Params.Ax();
                AlnoTo.Measure.Axes.InitVariablesOnly();
                CUser.CurrentUser = new CUser.usersProp("setter", 2);
                CUser.CurrentPermis = false;
                DialogResult result;
                boxes = PressOk(f => ((Control)typeof(FEditToolType).GetField("textXwear", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f)).Text = "5", out result);   // over the 1 mm limit
            }
            finally
            {
                Config.NewSaveToFram = fram;
                COffsetInterface.EnabledMillLatheCorr[0] = false;
                COffsetInterface.TurnBaseAxisGlobal.Clear();
                COffsetInterface.TurnBaseAxisGlobal.AddRange(axes);
            }

            Assert.Contains(COffset_Language.TooLargeWear, Assert.Single(boxes));
            // after the refused wear (read last: 71301) each table stopped is started again (70902, logged without its values):
            // mill and its solid data, turn, and the turn holder and turn solid tables that the turn part stopped
            string[] lines = File.ReadAllLines(log);
            Assert.Equal(5, lines.Skip(Array.FindLastIndex(lines, l => l.StartsWith("71301 ")) + 1).Count(l => l == "70902"));
        }

        [Fact]
        public void TheStandardTypedOnTheHolderTabStaysAfterAVisitToTheCommonTab()
        {
            string shown = null;
            Exception error = null;
            Thread t = new Thread(() =>
            {
                try
                {
                    using (FEditToolType f = new FEditToolType(0, 2, 2, false))     // a turning tool: the tabs common, cutting part, holder part
                    {
                        TabControl tabs = (TabControl)typeof(FEditToolType).GetField("tabcontrolMain", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                        Control standard = (Control)typeof(FEditToolType).GetField("textboxStandard", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                        GC.KeepAlive(tabs.Handle);          // the tabs tell a change of tab once they have their window
                        tabs.SelectedIndex = 2;             // the holder tab: the standard box moves there
                        standard.Text = "PCLNR2525M12";     // the holder's standard typed
                        tabs.SelectedIndex = 0;             // the common tab
                        tabs.SelectedIndex = 2;             // back on the holder tab
                        shown = standard.Text;
                    }
                }
                catch (Exception ex) { error = ex; }
            });
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            Assert.True(t.Join(60000), "the dialog did not return");
            if (error != null) throw new Exception(error.ToString());

            Assert.Equal("PCLNR2525M12", shown);
        }
    }
}
