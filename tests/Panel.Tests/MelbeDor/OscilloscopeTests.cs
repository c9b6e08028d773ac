using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CalraDor;
using Microsoft.Win32;
using ServiceApps;
using TelmeDor;
using VELRETORInternal;
using Xunit;

namespace Panel.Tests.MelbeDorTests
{
    /// <summary>
    /// The oscilloscope screen against the kernel stand-in: its settings go to a .sco file through the
    /// save soft key (the touch save dialog answered by the test) and come back when the file is dropped
    /// on a new screen; its data are exported to .csv. Settings go to a registry key of the test.
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class OscilloscopeTests : IDisposable
    {
        [DllImport("libdl.so.2")]
        static extern IntPtr dlopen(string file, int mode);

        static OscilloscopeTests()
        {
            string dir = Path.GetDirectoryName(new Uri(typeof(Interface).Assembly.CodeBase).LocalPath);
            dlopen(Path.Combine(dir, "libNCTpthreadIO.so"), 0x102);
        }

        readonly string tmp = Path.Combine(Path.GetTempPath(), "melbedor_osc_" + Guid.NewGuid().ToString("N"));
        readonly RegistryKey rkeyMain = Config.RkeyMain;
        readonly string registryPath = Config.RegistryPathName;
        readonly string dialogDir = Config.DialogDefInitDirectory;
        readonly bool winOpen = Config.EnableWinOpen;
        readonly string testKey = @"Software\PanelTests\MelbeDor" + Guid.NewGuid().ToString("N");

        public OscilloscopeTests()
        {
            Directory.CreateDirectory(tmp);
            Config.RkeyMain = Registry.CurrentUser;
            Config.RegistryPathName = testKey;
            // the touch file dialogs open in the test's folder: the tests answer them with names in it
            Config.DialogDefInitDirectory = tmp;
            Config.EnableWinOpen = false;   // the touch file dialogs, which the tests answer
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", Path.Combine(tmp, "kernel.log"));
            Interface.Close();
            Assert.True(Interface.Init());
        }

        public void Dispose()
        {
            Interface.Close();
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", null);
            Config.RkeyMain = rkeyMain;
            Config.RegistryPathName = registryPath;
            Config.DialogDefInitDirectory = dialogDir;
            Config.EnableWinOpen = winOpen;
            try { Registry.CurrentUser.DeleteSubKeyTree(testKey); } catch (ArgumentException) { }
            Directory.Delete(tmp, true);
        }

        internal static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        internal static T Field<T>(object target, string name)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (f != null)
                    return (T)f.GetValue(target);
            }
            throw new MissingFieldException(name);
        }

        /// <summary>
        /// Answers the windows a screen opens in its modal loops, so that no test waits forever on one: the touch file
        /// dialog with the file name given (in its folder; Answered counts it), a message box or a dialog not asked for
        /// is closed and its text kept in shown (the test fails on it), any other modal window after 30 s.
        /// </summary>
        internal sealed class Answerer : IDisposable
        {
            readonly Timer timer = new Timer();
            readonly List<string> shown;
            readonly DateTime since = DateTime.UtcNow;
            string fileName;
            Form answered;
            public int Answered;

            public Answerer(List<string> shown, string fileName = null)
            {
                this.shown = shown;
                this.fileName = fileName;
                // Mono ties the timer to this thread's message queue; a thread without one yet would hand it to the
                // next thread that activates a window (a screen another test runs on its own thread)
                using (Control queue = new Control())
                    Assert.NotEqual(IntPtr.Zero, queue.Handle);
                // a quit message a screen on another thread left in this queue would end the next modal loop at once
                for (int i = 0; i < 10; i++)
                    Application.DoEvents();
                timer.Interval = 50;
                timer.Tick += delegate { Answer(); };
                timer.Start();
            }

            void Answer()
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f != answered).ToArray())
                {
                    if (f is TouchOpenForm && fileName != null)
                    {
                        Field<TextBox>(f, "textName").Text = fileName;
                        fileName = null;
                        answered = f;
                        Answered++;
                        Call(f, "btnOk_Click", f, EventArgs.Empty);
                    }
                    else if (f is VELRETORMessageForm || f is TouchOpenForm)
                    {
                        shown.Add(f.Text + ": " + string.Concat(f.Controls.Cast<Control>().Select(c => c.Text)));
                        f.Close();
                    }
                    else if (f.Modal && DateTime.UtcNow - since > TimeSpan.FromSeconds(30))
                    {
                        shown.Add("left open: " + f.Text);
                        f.Close();
                    }
                }
            }

            public void Dispose()
            {
                timer.Dispose();
            }
        }

        [Fact]
        public void SettingsAreSavedToScoAndLoadedBack()
        {
            string sco = Path.Combine(tmp, "trace.sco");
            List<string> shown = new List<string>();
            using (NewOscilloscopeForm scope = new NewOscilloscopeForm())
            using (Answerer dialog = new Answerer(shown, "trace.sco"))
            {
                TextBox unit = Field<TextBox>(scope, "UnitPerDivYBox");
                unit.Text = "2.5";
                Call(scope, "UnitPerDivYBox_Validated", unit, EventArgs.Empty);
                Field<TextBox>(scope, "triggerLevelBox").Text = "1.5";
                Field<CheckBox>(scope, "dotsOnlyBox").Checked = true;
                Field<ComboBox>(scope, "triggerDirCombo").SelectedIndex = 1;
                Call(scope, "miSaveSet_Command");
                Assert.True(dialog.Answered == 1 && shown.Count == 0, "save dialog answered: " + dialog.Answered + "; " + string.Join(" | ", shown));
            }
            string[] lines = File.ReadAllLines(sco);
            Assert.Equal("2.5", lines[0]);
            Assert.Equal("Down", lines[24]);

            using (NewOscilloscopeForm scope = new NewOscilloscopeForm())
            using (new Answerer(shown))
            {
                // the screen reckons its marks from the kernel's scope (sampling rate 1 ms from the stand-in)
                double rate;
                AlnoTo.Direct.Service.Oscilloscope.GetSamplingRate(out rate);
                Assert.True(rate > 0, "the kernel's scope does not answer its sampling rate");
                Call(scope, "OnDragDropPrivate", new string[] { sco }, 0);
                Assert.True(shown.Count == 0, string.Join(" | ", shown));
                Assert.Equal("2.5", Field<TextBox>(scope, "UnitPerDivYBox").Text);
                Assert.Equal("1.5", Field<TextBox>(scope, "triggerLevelBox").Text);
                Assert.True(Field<CheckBox>(scope, "dotsOnlyBox").Checked);
                Assert.Equal(1, Field<ComboBox>(scope, "triggerDirCombo").SelectedIndex);
            }
        }

        [Fact]
        public void DataAreExportedToCsvWithTheChannelSettings()
        {
            string csv = Path.Combine(tmp, "trace.csv");
            List<string> shown = new List<string>();
            using (NewOscilloscopeForm scope = new NewOscilloscopeForm())
            using (Answerer dialog = new Answerer(shown, "trace.csv"))
            {
                TextBox unit = Field<TextBox>(scope, "UnitPerDivYBox");
                unit.Text = "4";
                Call(scope, "UnitPerDivYBox_Validated", unit, EventArgs.Empty);
                Call(scope, "miSaveData_Command");
                Assert.True(dialog.Answered == 1 && shown.Count == 0, "save dialog answered: " + dialog.Answered + "; " + string.Join(" | ", shown));
            }
            string header = File.ReadAllLines(csv)[0];
            Assert.StartsWith("\" (_ Offset:0 Div:4)\";", header);
        }

        [Fact]
        public void AnEmptyCsvDroppedOnTheScreenIsReportedAsNotOpened()
        {
            string csv = Path.Combine(tmp, "empty.csv");
            File.WriteAllText(csv, "");
            List<string> shown = new List<string>();
            using (NewOscilloscopeForm scope = new NewOscilloscopeForm())
            using (new Answerer(shown))
            {
                Assert.Null(Record.Exception(() => Call(scope, "OnDragDropPrivate", new string[] { csv }, 0)));
                Assert.Single(shown);
            }
        }

        [Fact]
        public void StyleIsSetOnAScopeOfFourChannels()
        {
            using (NewOscilloscopeForm scope = new NewOscilloscopeForm())
            {
                // the scope's default of four channels (the stand-in's kernel answers eight)
                object ctrl = Field<object>(scope, "oscilloscopeCtrl1");
                FieldInfo channels = ctrl.GetType().GetField("channels");
                Array eight = (Array)channels.GetValue(ctrl), four = Array.CreateInstance(eight.GetType().GetElementType(), 4);
                Array.Copy(eight, four, 4);
                channels.SetValue(ctrl, four);
                typeof(NewOscilloscopeForm).GetField("maxCh", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(scope, 4);
                Assert.Null(Record.Exception(() => scope.SetFormStyle()));
            }
        }
    }
}
