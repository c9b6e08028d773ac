using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CalraDor;
using SyroNex;
using TelmeDor;
using VELRETORInternal;
using Xunit;

namespace Panel.Tests.SyroNexTests
{
    /// <summary>
    /// The page of the common variables #100-#499: its export menu writes them to a text file (an NC program
    /// that sets them), its import menu reads such a file and sends each variable to the kernel (the stand-in's
    /// log, KERNEL_STANDIN_LOG, shows the requests).
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class FVar100Tests : IDisposable
    {
        [DllImport("libdl.so.2")]
        static extern IntPtr dlopen(string file, int mode);

        static FVar100Tests()
        {
            string dir = Path.GetDirectoryName(new Uri(typeof(Interface).Assembly.CodeBase).LocalPath);
            dlopen(Path.Combine(dir, "libNCTpthreadIO.so"), 0x102);
        }

        readonly string root = Path.Combine(Path.GetTempPath(), "fvar100_" + Guid.NewGuid().ToString("N"));
        readonly string log;
        readonly string dialogDir = global::TelmeDor.Config.DialogDefInitDirectory;
        // what other tests of the same process may have changed: this test sets its own and gives theirs back
        readonly bool winOpen = global::TelmeDor.Config.EnableWinOpen, permis = GalveNia.CUser.CurrentPermis;
        readonly int channels = global::TelmeDor.Config.NumberOfChannels;
        readonly System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;

        public FVar100Tests()
        {
            global::TelmeDor.Config.EnableWinOpen = false;       // the panel's own file dialog (TouchOpenForm), not the system one
            GalveNia.CUser.CurrentPermis = false;               // not a demo user: the import may send
            global::TelmeDor.Config.NumberOfChannels = 1;
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            Directory.CreateDirectory(root);
            log = Path.Combine(root, "kernel.log");
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", log);
            Interface.Close();
            Assert.True(Interface.Init());
        }

        public void Dispose()
        {
            Interface.Close();
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", null);
            global::TelmeDor.Config.DialogDefInitDirectory = dialogDir;
            global::TelmeDor.Config.EnableWinOpen = winOpen;
            GalveNia.CUser.CurrentPermis = permis;
            global::TelmeDor.Config.NumberOfChannels = channels;
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            Directory.Delete(root, true);
        }

        string[] Requests(uint methodId)
        {
            if (!File.Exists(log))
                return new string[0];
            return File.ReadAllLines(log).Where(l => l.Split(' ')[0] == methodId.ToString()).Select(l => l.Trim()).ToArray();
        }

        static void Fire(FVar100 page, string menuItem)
        {
            ((VelretorMenuItem)typeof(FVarCommon).GetField(menuItem, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page)).Fire();
        }

        static void Click(Control c)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { EventArgs.Empty });
        }

        static Control[] All(Control root)
        {
            return root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c))).ToArray();
        }

        /// <summary>Answers the dialogs of the page as a user would: the file dialog with the given file name, the touch
        /// message boxes with Yes, except the question whether to clear #100...#499 first (No). Windows that other tests
        /// of the process left open are not answered: only those that open after the call.</summary>
        static Timer Answer(string name)
        {
            Form[] before = Application.OpenForms.Cast<Form>().ToArray();
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !before.Contains(f)).ToArray())
                {
                    if (f is TouchOpenForm)
                    {
                        All(f).OfType<TextBox>().First(t => !t.ReadOnly && t.Visible).Text = name;
                        Click(All(f).OfType<Btn>().First(b => b.Text == "OK"));
                    }
                    else if (f.GetType().Name == "VELRETORMessageForm")
                    {
                        bool clearAll = All(f).Any(c => c.Text.Contains("#100...#499"));
                        VELRETORButton b = All(f).OfType<VELRETORButton>().FirstOrDefault(x => x.Text == (clearAll ? "No" : "Yes"));
                        if (b != null)
                            Click(b);
                    }
                }
            };
            timer.Start();
            return timer;
        }

        [Fact]
        public void ExportWritesTheVariablesAndImportSendsThemBack()
        {
            string file = Path.Combine(root, "VAR100.velretor");
            global::TelmeDor.Config.DialogDefInitDirectory = root;   // where the file dialogs open
            using (FVar100 page = new FVar100(new CVariable(null), 0, 0, FormClassEnum.NCTFormClass16, ""))
            {
                page.CreateControl();
                using (Answer("VAR100.velretor"))
                    page.miviewvarexp_Command();
                string[] lines = File.ReadAllLines(file);
                // an NC program: the header nulls #100...#499, then one line per variable that is not null
                Assert.StartsWith("(Ch1 ", lines[0]);
                Assert.Contains(" #[100 + #1] = #0", lines);
                Assert.Equal(400, lines.Count(l => l.StartsWith("#") && l.Contains(" = ") && !l.StartsWith("#1 ")));
                Assert.Contains("#123 = 0.00000", lines);

                File.WriteAllLines(file, lines.Select(l => l == "#123 = 0.00000" ? "#123 = 4.5" : l)
                    .Concat(new[] { "#124 = I2.25", "(COMMENT[#123] =Feed)" }));
                File.Delete(log);
                using (Answer("VAR100.velretor"))
                    Fire(page, "miviewvarimp");
                page.Close();
            }
            string[] sent = Requests(70404);
            Assert.Equal(401, sent.Length);
            Assert.Contains("70404 123 0 4.5 4", sent);      // value, 1 decimal (1 << 2)
            Assert.Contains("70404 124 0 2.25 10", sent);    // incremental: 2 decimals (2 << 2) + 2
            Assert.Contains("70406 123 0 \"Feed\"", Requests(70406));
        }
    }
}
