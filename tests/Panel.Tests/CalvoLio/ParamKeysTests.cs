using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalraDor;
using CalvoLio;
using TelmeDor;
using Panel.Tests.ShellTests;
using Xunit;

namespace Panel.Tests.CalvoLioTests
{
    /// <summary>
    /// The parameter editor as the program opens it, used through its soft keys on the main window's bar and typed into as
    /// the keyboard does (key down, its character, key up to the control that has the focus): search by number, a plain
    /// number's value, the .par import's error window, the help page.
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class ParamKeysTests : StartedProgram
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "paramkeys_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        readonly string[] paths = { global::TelmeDor.Config.PathParams, global::TelmeDor.Config.PathNameMemConfig };
        readonly Param_Form1 form;
        static readonly BindingFlags hidden = BindingFlags.Instance | BindingFlags.NonPublic;

        public ParamKeysTests()
        {
            Directory.CreateDirectory(dir);
            global::TelmeDor.Config.PathParams = dir;              // what the editor saves goes here
            global::TelmeDor.Config.PathNameMemConfig = dir;
            form = OpenFromFolder<Param_Form1>("Parameters", "Parameters");
        }

        public override void Dispose()
        {
            base.Dispose();
            global::TelmeDor.Config.PathParams = paths[0];
            global::TelmeDor.Config.PathNameMemConfig = paths[1];
            Directory.Delete(dir, true);
        }

        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, hidden).GetValue(o);
        }

        /// <summary>Presses the bar's function key that shows the screen's item.</summary>
        void Press(object screen, string item)
        {
            int index = shell.softkey.Menu.ActiveMenu.MenuItems.IndexOf(Field<VelretorMenuItem>(screen, item));
            Assert.True(index >= 0, item + " is not on the bar");
            shell.softkey.OnKeyUp(shell, new KeyEventArgs(Keys.F1 + index));
            Application.DoEvents();
        }

        static void Send(Control c, int msg, int wParam)
        {
            object[] args = { Message.Create(c.Handle, msg, (IntPtr)wParam, IntPtr.Zero) };
            typeof(Control).GetMethod("WndProc", hidden).Invoke(c, args);
            Application.DoEvents();
        }

        /// <summary>The keys of text, each to the control that has the focus (else to c).</summary>
        static void Type(Control c, string text)
        {
            foreach (char ch in text)
            {
                Control to = c.Controls.OfType<Control>().FirstOrDefault(t => t.Focused) ?? c;
                Keys key = ch == '\r' ? Keys.Return : ch == '.' ? Keys.OemPeriod : (Keys)char.ToUpper(ch);
                Send(to, 0x100, (int)key);      // WM_KEYDOWN
                Send(to, 0x102, ch);            // WM_CHAR
                Send(to, 0x101, (int)key);      // WM_KEYUP
            }
        }

        TreeNode Select(string prefix)
        {
            TreeView tree = Field<TreeView>(form, "treeView1");
            tree.SelectedNode = tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).First(n => n.Text.StartsWith(prefix));
            Application.DoEvents();
            return tree.SelectedNode;
        }

        [Fact]
        public void TheNumberKeySearchesTheTreeByNumber()
        {
            Press(form, "menuSearch");
            Press(form, "menuSc_Number");
            NumericTextBox search = Field<NumericTextBox>(form, "textSearch");
            search.Focus();
            Type(search, "3100");
            Assert.StartsWith("N3100 ", Field<TreeView>(form, "treeView1").SelectedNode.Text);
            Assert.Equal(Display.ColorEditBack, search.BackColor);
        }

        /// <summary>A tap on the user value of row 0 (channel 1), the clicks given (1 a tap, 2 a double tap).</summary>
        DataListView TapUserValue(int clicks)
        {
            DataListView list = Field<DataListView>(form, "paramData");
            int x = (int)typeof(DataListView).GetMethod("GetItemLocation", hidden).Invoke(list, new object[] { (int)DataListView.eDataColumns.userValue }) + 5;
            int y = (int)typeof(DataListView).GetField("heightMain", hidden).GetValue(list) + (int)typeof(DataListView).GetField("lineHeight", hidden).GetValue(list) / 2;
            for (int i = 0; i < clicks; i++)
            {
                foreach (string m in new[] { "OnMouseDown", "OnMouseUp" })
                    typeof(Control).GetMethod(m, hidden).Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
                typeof(Control).GetMethod(i == 0 ? "OnClick" : "OnDoubleClick", hidden).Invoke(list, new object[] { EventArgs.Empty });
            }
            Application.DoEvents();
            return list;
        }

        [Fact]
        public void APlainNumberOfNoTableIsTypedInAsAValue()
        {
            Select("N3100 ");
            Type(TapUserValue(1), "8\r");
            // ParamsSerialize.SetDouble (20108): number, index, caller, value
            Assert.Contains(File.ReadAllLines(log), l => l.StartsWith("20108 3100 0 ") && l.EndsWith(" 8"));
            // so is N0601 Spindle Input Address (Integer 0..50): SetInt64 (20107): number, index, caller, value, type
            Select("N0601 ");
            Type(TapUserValue(1), "7\r");
            Assert.Contains(File.ReadAllLines(log), l => l.StartsWith("20107 601 0 8 7 "));
        }

        [Fact]
        public void ANamedValueIsChosenInItsList()
        {
            Select("N5112 ");
            ComboBox box = TapUserValue(2).Controls.OfType<ComboBox>().SingleOrDefault();
            Assert.True(box != null && box.Visible && box.DroppedDown, "no list shown for N5112 CodePage");
            box.SelectedIndex = box.Items.Cast<string>().ToList().FindIndex(t => t.StartsWith("1251 "));
            // ParamsSerialize.SetInt64 (20107): number, index, caller, value, type
            Assert.Contains(File.ReadAllLines(log), l => l.StartsWith("20107 5112 0 8 1251 "));
            // a table of names of another type (N3200 Mechanical Type, UINT) has its list too
            Select("N3200 ");
            box = TapUserValue(2).Controls.OfType<ComboBox>().SingleOrDefault();
            Assert.True(box != null && box.Visible && box.DroppedDown, "no list shown for N3200 Mechanical Type");
            box.SelectedIndex = box.Items.Cast<string>().ToList().IndexOf("Head-Table");
            Assert.Contains(File.ReadAllLines(log), l => l.StartsWith("20107 3200 0 8 3 "));
        }

        [Fact]
        public void ABadLineOfAParFileIsRepairedInTheErrorWindow()
        {
            File.WriteAllLines(dir + "bad.par", new[] { "N3101 L1 D0.02", "N9999 L1 D0.03" });
            using (Timer answer = new Timer { Interval = 50 })
            {
                // the file dialog takes the file's name, the question whether to import it Yes
                answer.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray())
                    {
                        Control ok = f is TouchOpenForm ? All(f).OfType<Btn>().FirstOrDefault(b => b.Text == "OK")
                            : f is VELRETORMessageForm ? All(f).FirstOrDefault(c => c.Name == "button1") : null;
                        if (f is TouchOpenForm)
                            All(f).OfType<TextBox>().First(t => !t.ReadOnly && t.Visible).Text = dir + "bad.par";
                        if (ok != null)
                            typeof(Control).GetMethod("OnClick", hidden).Invoke(ok, new object[] { EventArgs.Empty });
                    }
                };
                answer.Start();
                Press(form, "menuLoad");
            }
            Param_Err_Form errors = Field<Param_Err_Form>(form, "formErr");
            NumericTextBox line = Field<NumericTextBox>(errors, "errorText");
            Assert.Equal("N9999 L1 D0.03", line.Text);
            // the line's label and box lie in the window, under the list of errors
            foreach (Control c in new Control[] { Field<Label>(errors, "label2"), line })
                Assert.True(c.Bottom <= errors.ClientPanel.ClientSize.Height && c.Right <= errors.ClientPanel.ClientSize.Width, c.Name + " " + c.Bounds);
            line.Text = "N3102 L1 D12";
            Press(errors, "menuRepair");
            Assert.Contains(File.ReadAllLines(log), l => l.StartsWith("20108 3102 0 ") && l.EndsWith(" 12"));
            Assert.Equal(0, Field<System.Collections.ArrayList>(errors, "errList").Count);
        }

        [Fact]
        public void HelpOpensThePageOfTheSelectedParameter()
        {
            Select("N3100 ");
            Press(form, "menuHelp");
            Form_Load help = Field<Form_Load>(form, "formHlp");
            // the page that the key's window opens, at the selected parameter's topic
            string page = Field<string>(help, "strPath");
            Assert.Equal("file://" + global::TelmeDor.Config.PathHelpHTM + global::TelmeDor.Config.LanguageHelp + @"\param200.htm#TOC2_", page);
            uint topic = Field<ParamClass>(form, "pClass").ParamGroup.SelectMany(g => Enumerable.Range(0, g.Count).Select(i => g[i])).First(p => p.Number == 3100).Help;
            Assert.Contains("<a name=\"TOC2_" + topic + "\"></a>N3100 ", File.ReadAllText(page.Substring(7, page.Length - 13)));
        }

        static Control[] All(Control root)
        {
            return root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c))).ToArray();
        }
    }
}
