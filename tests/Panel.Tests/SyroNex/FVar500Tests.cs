using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SyroNex;
using TelmeDor;
using VELRETORInternal;
using Xunit;

namespace Panel.Tests.SyroNexTests
{
    /// <summary>
    /// The page of the retained variables #500-#999, typed into as the keyboard does (key down, its character, key up to the
    /// list and then to its cell box): a value goes to the kernel, a comment typed after it too, and Null nulls them (the
    /// stand-in's log, KERNEL_STANDIN_LOG, shows the requests).
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class FVar500Tests : IDisposable
    {
        [DllImport("libdl.so.2")]
        static extern IntPtr dlopen(string file, int mode);

        static FVar500Tests()
        {
            string dir = Path.GetDirectoryName(new Uri(typeof(Interface).Assembly.CodeBase).LocalPath);
            dlopen(Path.Combine(dir, "libNCTpthreadIO.so"), 0x102);
        }

        readonly string log = Path.Combine(Path.GetTempPath(), "fvar500_" + Guid.NewGuid().ToString("N") + ".log");
        readonly bool permis = GalveNia.CUser.CurrentPermis;
        readonly int channels = global::TelmeDor.Config.NumberOfChannels;
        readonly System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
        readonly NCTSoftKeyForm host = new NCTSoftKeyForm(), mainForm = global::TelmeDor.Config.MainForm;
        readonly FVar500 page;
        readonly DataListView list;

        public FVar500Tests()
        {
            GalveNia.CUser.CurrentPermis = false;               // not a demo user: the page may send
            global::TelmeDor.Config.NumberOfChannels = 1;
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", log);
            Interface.Close();
            Assert.True(Interface.Init());
            // opened in the main window, as the shell opens it
            global::TelmeDor.Config.MainForm = host;
            host.Show();
            page = new FVar500(new CVariable(null), 0, 0, FormClassEnum.R500, "") { softkeyForm = host };
            page.ShowWindow();
            list = (DataListView)typeof(FVarCommon).GetField("dataListViewVar", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page);
        }

        public void Dispose()
        {
            host.Dispose();
            global::TelmeDor.Config.MainForm = mainForm;
            Interface.Close();
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", null);
            GalveNia.CUser.CurrentPermis = permis;
            global::TelmeDor.Config.NumberOfChannels = channels;
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            File.Delete(log);
        }

        string[] Requests(uint methodId)
        {
            return File.ReadAllLines(log).Where(l => l.Split(' ')[0] == methodId.ToString()).Select(l => l.Trim()).ToArray();
        }

        /// <summary>Runs act while each message box that comes up is answered with its first key; gives the boxes answered.</summary>
        static System.Collections.Generic.HashSet<Form> AnsweringEachBox(Action act)
        {
            var answered = new System.Collections.Generic.HashSet<Form>();
            using (Timer yes = new Timer { Interval = 50 })
            {
                yes.Tick += delegate
                {
                    foreach (VELRETORMessageForm f in Application.OpenForms.OfType<VELRETORMessageForm>().Where(f => f.Visible).ToArray())
                    {
                        answered.Add(f);
                        typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
                            .Invoke(f.Controls.Find("button1", true).First(), new object[] { EventArgs.Empty });
                    }
                };
                yes.Start();
                act();
            }
            return answered;
        }

        static void Send(Control c, int msg, int wParam)
        {
            object[] args = { Message.Create(c.Handle, msg, (IntPtr)wParam, IntPtr.Zero) };
            typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, args);
            Application.DoEvents();
        }

        /// <summary>A tap on the value of row, then the keys of text: each to the list or, while it has the focus, its cell box.</summary>
        void Type(int row, string text)
        {
            BindingFlags hidden = BindingFlags.Instance | BindingFlags.NonPublic;
            int x = (int)typeof(DataListView).GetMethod("GetItemLocation", hidden).Invoke(list, new object[] { 0 }) + 5;
            int line = (int)typeof(DataListView).GetField("lineHeight", hidden).GetValue(list);
            int y = (int)typeof(DataListView).GetField("heightMain", hidden).GetValue(list) + line * row + line / 2;
            foreach (string m in new[] { "OnMouseDown", "OnMouseUp" })
                typeof(Control).GetMethod(m, hidden).Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
            typeof(Control).GetMethod("OnClick", hidden).Invoke(list, new object[] { EventArgs.Empty });
            foreach (char c in text)
            {
                Control to = list.Controls.OfType<Control>().FirstOrDefault(t => t.Focused) ?? list;
                Keys key = c == '\r' ? Keys.Return : c == '.' ? Keys.OemPeriod : (Keys)char.ToUpper(c);
                Send(to, 0x100, (int)key);      // WM_KEYDOWN
                Send(to, 0x102, c);             // WM_CHAR
                Send(to, 0x101, (int)key);      // WM_KEYUP
            }
        }

        [Fact]
        public void Var500IsEditedAndNulled()
        {
            Type(0, "12.5\r");
            Assert.Contains("70404 500 0 12.5 4", Requests(70404));    // MacroVariables.SetMacroGlobalVar: #500, channel, value, 1 decimal
            AnsweringEachBox(() => ((VelretorMenuItem)typeof(FVarCommon).GetField("miviewvarnull", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page)).Fire());
            Assert.Contains("70404 500 0 0 0", Requests(70404));       // #500 nulled with #501..#999
        }

        [Fact]
        public void ClearOfTheSelectedVariableLeavesAWriteProtectedOneAlone()
        {
            // N1702 = N1703 = 500: #500 is write-protected; the page marks it as it does when those parameters change
            page.parent.ParWriteStart[0] = 0;
            page.parent.ParWriteEnd[0] = 0;
            typeof(FVar500).GetMethod("RefreshProtectVarName", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, null);
            Type(0, "");
            AnsweringEachBox(() => ((VelretorMenuItem)typeof(FVarCommon).GetField("miviewvarcclear", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page)).Fire());
            Assert.DoesNotContain(Requests(70404), l => l.StartsWith("70404 500 "));
        }

        [Fact]
        public void AReferenceThatIsNoVariableNumberIsRefusedAsAnInvalidValue()
        {
            // the text of the value cell of #500 as the list hands it to the page when Return ends the entry
            var answered = AnsweringEachBox(() => typeof(DataListView).GetMethod("DataCorrect", BindingFlags.Instance | BindingFlags.NonPublic, null,
                new[] { typeof(string), typeof(int), typeof(int), typeof(int) }, null).Invoke(list, new object[] { "#1.5", 0, 0, 0 }));
            Assert.Single(answered);    // the message "Invalid value"
            Assert.DoesNotContain(Requests(70404), l => l.StartsWith("70404 500 "));
        }

        [Fact]
        public void ACommentTypedAfterTheValueIsSentWithoutTheReturnsLineFeed()
        {
            Type(1, "7\rFeed\r");
            Assert.Contains("70404 501 0 7 0", Requests(70404));
            Assert.Contains("70406 501 0 \"Feed\"", Requests(70406));   // Tables: the comment of #501
        }
    }
}
