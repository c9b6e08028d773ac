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
        readonly string testKey = @"Software\PanelTests\MelbeDor" + Guid.NewGuid().ToString("N");

        public OscilloscopeTests()
        {
            Directory.CreateDirectory(tmp);
            Config.RkeyMain = Registry.CurrentUser;
            Config.RegistryPathName = testKey;
            // the touch file dialogs open in the test's folder: the tests answer them with names in it
            Config.DialogDefInitDirectory = tmp;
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

        /// <summary>Answers the next touch file dialog with the file name given (in its folder), while the modal loop runs.</summary>
        internal static Timer AnswerFileDialog(string fileName)
        {
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                TouchOpenForm form = Application.OpenForms.OfType<TouchOpenForm>().FirstOrDefault(f => f.Visible);
                if (form != null)
                {
                    timer.Stop();
                    Field<TextBox>(form, "textName").Text = fileName;
                    Call(form, "btnOk_Click", form, EventArgs.Empty);
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>Closes the message boxes the screen shows, keeping their texts.</summary>
        internal static Timer CloseMessages(List<string> shown)
        {
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f is VELRETORMessageForm && f.Visible).ToArray())
                {
                    shown.Add(string.Concat(f.Controls.Cast<Control>().Select(c => c.Text)));
                    f.Close();
                }
            };
            timer.Start();
            return timer;
        }

        [Fact]
        public void SettingsAreSavedToScoAndLoadedBack()
        {
            string sco = Path.Combine(tmp, "trace.sco");
            List<string> shown = new List<string>();
            using (CloseMessages(shown))
            using (NewOscilloscopeForm scope = new NewOscilloscopeForm())
            {
                TextBox unit = Field<TextBox>(scope, "UnitPerDivYBox");
                unit.Text = "2.5";
                Call(scope, "UnitPerDivYBox_Validated", unit, EventArgs.Empty);
                Field<TextBox>(scope, "triggerLevelBox").Text = "1.5";
                Field<CheckBox>(scope, "dotsOnlyBox").Checked = true;
                Field<ComboBox>(scope, "triggerDirCombo").SelectedIndex = 1;
                using (AnswerFileDialog("trace.sco"))
                    Call(scope, "miSaveSet_Command");
            }
            string[] lines = File.ReadAllLines(sco);
            Assert.Equal("2.5", lines[0]);
            Assert.Equal("Down", lines[24]);

            using (CloseMessages(shown))
            using (NewOscilloscopeForm scope = new NewOscilloscopeForm())
            {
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
            using (NewOscilloscopeForm scope = new NewOscilloscopeForm())
            {
                TextBox unit = Field<TextBox>(scope, "UnitPerDivYBox");
                unit.Text = "4";
                Call(scope, "UnitPerDivYBox_Validated", unit, EventArgs.Empty);
                using (AnswerFileDialog("trace.csv"))
                    Call(scope, "miSaveData_Command");
            }
            string header = File.ReadAllLines(csv)[0];
            Assert.StartsWith("\" (_ Offset:0 Div:4)\";", header);
        }
    }
}
