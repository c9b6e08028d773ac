using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CalraDor;
using CalvoLio;
using TelmeDor;
using VELRETORInternal;
using Xunit;
using Params = AlnoTo.Parameters.Params;

namespace Panel.Tests.CalvoLioTests
{
    /// <summary>
    /// The parameter editor (Param_Form1): a value entered in its list goes to the kernel and is shown as read back from it.
    /// The compensation table editor (Form_Compen) as Param_Form1 opens it, on the parameter groups of a ParamClass:
    /// a pitch table read from a .txt file goes to the kernel on save, stays in Compensation.cmp and is written back out;
    /// a bad file is refused. The dialogs (file type, file, message boxes) are answered as a user would.
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class ParamScreensTests : IDisposable
    {
        [DllImport("libdl.so.2")]
        static extern IntPtr dlopen(string file, int mode);

        static ParamScreensTests()
        {
            string dir = Path.GetDirectoryName(new Uri(typeof(Interface).Assembly.CodeBase).LocalPath);
            dlopen(Path.Combine(dir, "libNCTpthreadIO.so"), 0x102);
        }

        readonly string dir = Path.Combine(Path.GetTempPath(), "calvolio_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        readonly string log;
        readonly List<string> messages = new List<string>();
        readonly ModalWatch watch = new ModalWatch();
        // what the test sets in the static state, given back at the end
        readonly string[] paths = { global::TelmeDor.Config.PathParams, global::TelmeDor.Config.PathNameMemConfig, global::TelmeDor.Config.DialogDefInitDirectory };
        readonly NCTSoftKeyForm mainForm = global::TelmeDor.Config.MainForm;
        readonly System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
        Params.Ax[] axes;
        Params.Ch[] channels;
        bool[] axesUsed, channelsUsed;

        public ParamScreensTests()
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            Directory.CreateDirectory(dir + "Mem");
            log = dir + "kernel.log";
            global::TelmeDor.Config.PathParams = dir;
            global::TelmeDor.Config.PathNameMemConfig = dir + "Mem" + Path.DirectorySeparatorChar;
            global::TelmeDor.Config.DialogDefInitDirectory = dir;
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", log);
            Interface.Close();
            Assert.True(Interface.Init());
            // one used axis, X of channel 1
            Params.InitVariablesOnly();
            axes = (Params.Ax[])Params.Axis.Clone();
            channels = (Params.Ch[])Params.Channel.Clone();
            axesUsed = (bool[])Params.ArrayAxisUsed.Clone();
            channelsUsed = (bool[])Params.ArrayChannelsUsed.Clone();
            Array.Clear(Params.ArrayAxisUsed, 0, Params.ArrayAxisUsed.Length);
            Array.Clear(Params.ArrayChannelsUsed, 0, Params.ArrayChannelsUsed.Length);
            for (int i = 0; i < Params.Axis.Length; i++)
                Params.Axis[i] = new Params.Ax { Name = i == 0 ? "X" : "", DispName1 = i == 0 ? "X" : "", Ch = i == 0 ? 1 : 0 };
            for (int i = 0; i < Params.Channel.Length; i++)
                Params.Channel[i] = new Params.Ch { Name = "Channel" + (i + 1), Used = i == 0 };
            Params.ArrayAxisUsed[0] = true;
            Params.ArrayChannelsUsed[0] = true;
            global::TelmeDor.Config.MainForm = host;
        }

        readonly NCTSoftKeyForm host = new NCTSoftKeyForm();

        public void Dispose()
        {
            try
            {
                host.Dispose();
                Interface.Close();
                Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", null);
                Directory.Delete(dir, true);
            }
            finally
            {
                Array.Copy(axes, Params.Axis, axes.Length);
                Array.Copy(channels, Params.Channel, channels.Length);
                Array.Copy(axesUsed, Params.ArrayAxisUsed, axesUsed.Length);
                Array.Copy(channelsUsed, Params.ArrayChannelsUsed, channelsUsed.Length);
                global::TelmeDor.Config.PathParams = paths[0];
                global::TelmeDor.Config.PathNameMemConfig = paths[1];
                global::TelmeDor.Config.DialogDefInitDirectory = paths[2];
                global::TelmeDor.Config.MainForm = mainForm;
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
                watch.Dispose();    // fails the test when a message box was left unanswered
            }
        }

        static void Click(Control c)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { EventArgs.Empty });
        }

        static Control[] All(Control root)
        {
            return root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c))).ToArray();
        }

        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>Answers the dialogs: the file type (NCT file format), the file (the given name), the message boxes
        /// with their first button (OK / Yes); keeps the text of each message box.</summary>
        Timer Answer(string fileName, int fileType = 0)
        {
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                // the file type dialog is a touch panel of the main window
                foreach (Form_FileFormChoice c in host.Controls.OfType<Form_FileFormChoice>().Where(c => !c.IsDisposed).ToArray())
                {
                    All(c).OfType<ComboBox>().First().SelectedIndex = fileType;
                    Click(All(c).OfType<VELRETORButton>().First(b => b.Text == "OK"));
                }
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray())
                {
                    if (f is TouchOpenForm)
                    {
                        All(f).OfType<TextBox>().First(t => !t.ReadOnly).Text = fileName;
                        Click(All(f).OfType<Btn>().First(b => b.Text == "OK"));
                    }
                    else if (f is VELRETORMessageForm)
                    {
                        messages.Add(string.Join(" ", All(f).Select(c => c.Text)));
                        Click(All(f).First(c => c.Name == "button1"));
                    }
                }
            };
            timer.Start();
            return timer;
        }

        Form_Compen Open(ParamClass pc, Action setup = null)
        {
            // as Param_Form1.menuComp_Command: the groups from the kernel, then primary pitch of X: cells 100..104,
            // zero at 100, interval 10, EPC on
            pc.PitchPar.GetValuesFromRt();
            pc.StraPar.GetValuesFromRt();
            pc.GradPar.GetValuesFromRt();
            pc.AxLims.GetValuesFromRt();
            pc.comp.LoadAllFromRt();
            pc.PitchPar.SetVal(0, 0, "1");
            pc.PitchPar.SetVal(1, 0, "10");
            pc.PitchPar.SetVal(2, 0, "100");
            pc.PitchPar.SetVal(3, 0, "100");
            pc.PitchPar.SetVal(4, 0, "104");
            if (setup != null)
                setup();
            Form_Compen form = new Form_Compen();
            // Mono's DataGrid takes a data source only once it has its window handle (the page is shown first)
            foreach (Control c in new Control[] { form }.Concat(All(form)))
                c.Handle.ToString();
            form.Init(ref pc.comp, ref pc.PitchPar, ref pc.StraPar, ref pc.GradPar, new double[Params.Axis.Length], pc.AxLims);
            return form;
        }

        /// <summary>The straightness page of channel 1: Y compensated along X, cells from 200 on, as long as the pitch table of X.</summary>
        Form_Compen OpenStraightness(ParamClass pc)
        {
            Params.Axis[1] = new Params.Ax { Name = "Y", DispName1 = "Y", Ch = 1 };
            Params.ArrayAxisUsed[1] = true;
            Form_Compen form = Open(pc, () =>
            {
                pc.StraPar.SetVal(1, 0, "1");
                pc.StraPar.SetVal(7, 0, "2");
                pc.StraPar.SetVal(13, 0, "200");
            });
            using (Answer(""))
            {
                Field<TabControl>(form, "tabMain").SelectedIndex = 1;
                // the moving axis X, picked as a user would (the page first shows "not used", with no cells)
                Field<ComboBox>(form, "comboMov").SelectedValue = 1;
            }
            Assert.Empty(messages);     // an empty cell grid has no row to select (it was an IndexOutOfRange box)
            return form;
        }

        static void Fire(Form_Compen form, string menu)
        {
            Field<VelretorMenuItem>(form, menu).Fire();
        }

        [Fact]
        public void PitchTableImportedFromTxtIsSavedToCompensationCmpAndExportedBack()
        {
            string[] table = { "0.0000              0.001", "10.0000             0.002", "20.0000             -0.0035", "30.0000             0.004", "40.0000             0.0125" };
            File.WriteAllLines(dir + "pitch.txt", new[] { "A1-X Pitch Error Compensation", "[PARAM]", "-Comp contr: 1", "[PRI]" }
                .Concat(table).Concat(new[] { "[END]" }));
            ParamClass pc = new ParamClass();
            using (Form_Compen form = Open(pc))
            {
                using (Answer("pitch.txt"))
                    Fire(form, "menu_Import");
                // the grid shows the cells with the values of the file
                ArrayList cells = Field<ArrayList>(form, "dlist");
                Assert.Equal(5, cells.Count);
                Assert.Equal(-0.0035f, (float)cells[2].GetType().GetProperty("Value").GetValue(cells[2]));

                File.Delete(log);
                using (Answer(""))
                    Fire(form, "menu_Save");
                // each cell went to the kernel (CompenSerialize.SetComp 20201: index, value)
                Assert.Contains(File.ReadAllLines(log), l => l.StartsWith("20201 102 "));
                Assert.Equal(0.0125f, pc.comp[104]);

                using (Answer("back.txt"))
                    Fire(form, "menu_Export");
                string[] back = File.ReadAllLines(dir + "back.txt");
                Assert.Equal(table, back.SkipWhile(l => l != "[PRI]").Skip(1).TakeWhile(l => l != "[END]").ToArray());
                Assert.Contains("-Primary Largest Cell No.: 104", back);
            }

            // the table stays in Compensation.cmp and is read back from there
            Assert.True(pc.comp.Save(dir));
            Compensation loaded = new Compensation();
            loaded.Open(dir, 0);
            Assert.Equal(-0.0035f, loaded[102]);
            Assert.Equal(0.0125f, loaded[104]);
        }

        [Fact]
        public void StraightnessTableImportedFromTxtIsExportedBack()
        {
            string[] table = { "0.0000              0.001", "10.0000             -0.002", "20.0000             0.003", "30.0000             0.004", "40.0000             0.005" };
            File.WriteAllLines(dir + "stra.txt", new[] { "L1-Channel1 Straightness Compensation", "[PARAM]", "-Stra SY: 0", "-Stra sm cn: 200",
                "-Movax: 1", "-Compax: 2", "-Stra BD: 0", "[STRA]" }.Concat(table).Concat(new[] { "[END]" }));
            ParamClass pc = new ParamClass();
            using (Form_Compen form = OpenStraightness(pc))
            {
                using (Answer("stra.txt"))
                    Fire(form, "menu_Import");
                Assert.Equal(-0.002f, Convert.ToSingle(Field<SortedList>(form, "modList")[201]));
                using (Answer("strb.txt"))
                    Fire(form, "menu_Export");
            }
            string[] back = File.ReadAllLines(dir + "strb.txt");
            Assert.Equal(table, back.SkipWhile(l => l != "[STRA]").Skip(1).TakeWhile(l => l != "[END]").ToArray());
            Assert.Contains("-Compax: 2", back);
        }

        [Fact]
        public void RenishawStraightnessFileIsReadIntoTheCells()
        {
            // targets 0, 10, 20 mm; straightness errors in um
            File.WriteAllLines(dir + "run.stx", new[] { "HEADER::", "STX", "Target-count: 3", "0 10 20", "Flags", "Run-count: 1",
                "Run Target Data:", "0 1 2.0", "10 1 -3.0", "20 1 5.0" });
            ParamClass pc = new ParamClass();
            using (Form_Compen form = OpenStraightness(pc))
            {
                using (Answer("run.stx", 1))
                    Fire(form, "menu_Import");
                SortedList mod = Field<SortedList>(form, "modList");
                Assert.Equal(new[] { 0.002f, -0.003f, 0.005f }, new[] { 200, 201, 202 }.Select(c => Convert.ToSingle(mod[c])).ToArray());
            }
        }

        [Fact]
        public void ImportRefusesAValueOverTenMillimetresAndTakesNothing()
        {
            File.WriteAllLines(dir + "bad.txt", new[] { "A1-X Pitch Error Compensation", "[PRI]", "0.0000 0.001", "10.0000 12.5", "[END]" });
            ParamClass pc = new ParamClass();
            using (Form_Compen form = Open(pc))
            {
                using (Answer("bad.txt"))
                    Fire(form, "menu_Import");
                Assert.Contains(messages, m => m.Contains("4"));     // the read error names line 4
                Assert.Empty(Field<SortedList>(form, "modList"));
            }
        }

        [Fact]
        public void ParamEditorSendsAnEnteredValueToTheKernel()
        {
            ParamClass pc = new ParamClass();
            pc.PitchPar.GetValuesFromRt();
            using (Param_Form1 form = new Param_Form1(pc))
            {
                foreach (Control c in new Control[] { form }.Concat(All(form)))
                    c.Handle.ToString();
                TreeView tree = Field<TreeView>(form, "treeView1");
                tree.SelectedNode = tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).First(n => n.Text.StartsWith("N2502 "));
                DataListView list = Field<DataListView>(form, "paramData");
                Assert.Equal("A1-X", list.Items[0].SubItems[(int)DataListView.eDataColumns.name].Text);

                host.Show();                                            // the main window shows the screen
                form.Show();
                File.Delete(log);
                // a tap on the user column of row 0 (axis X) opens the list's number box; 7 and Enter as the list gets them
                BindingFlags hidden = BindingFlags.Instance | BindingFlags.NonPublic;
                int x = (int)typeof(DataListView).GetMethod("GetItemLocation", hidden).Invoke(list, new object[] { (int)DataListView.eDataColumns.userValue }) + 5;
                int y = (int)typeof(DataListView).GetField("heightMain", hidden).GetValue(list) + (int)typeof(DataListView).GetField("lineHeight", hidden).GetValue(list) / 2;
                foreach (string m in new[] { "OnMouseDown", "OnMouseUp" })
                    typeof(Control).GetMethod(m, hidden).Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
                typeof(Control).GetMethod("OnClick", hidden).Invoke(list, new object[] { EventArgs.Empty });
                NumericTextBox box = list.Controls.OfType<NumericTextBox>().Single(t => t.Name == "textbox");
                Assert.False(box.AllEnabled);                           // a number: digits only
                typeof(Control).GetMethod("OnKeyDown", hidden).Invoke(list, new object[] { new KeyEventArgs(Keys.D7) });
                typeof(Control).GetMethod("OnKeyPress", hidden).Invoke(list, new object[] { new KeyPressEventArgs('7') });
                typeof(Control).GetMethod("OnKeyDown", hidden).Invoke(box, new object[] { new KeyEventArgs(Keys.Return) });
                typeof(Param_Form1).GetMethod("real_Time_param", hidden).Invoke(form, null);   // the screen's tick reads the user set back
                Assert.Equal("7", list.Items[0].SubItems[(int)DataListView.eDataColumns.userValue].Text);
            }
            Assert.Equal("7", pc.PitchPar[2].GetVal(0));
            // ParamsSerialize.SetInt64 (20107): number, index, caller, value, type
            Assert.Contains(File.ReadAllLines(log), l => l.StartsWith("20107 2502 0 ") && l.Split(' ').Contains("7"));
        }

        [Fact]
        public void DefaultsOfALaserMachineAreSetFromTheDefaultsDialog()
        {
            ParamClass pc = new ParamClass();
            using (Param_Form1 form = new Param_Form1(pc))
            using (Timer timer = new Timer { Interval = 50 })
            {
                // the defaults dialog (a touch panel of the main window): 2 axes a channel, channel 1 a laser machine
                timer.Tick += delegate
                {
                    foreach (SelectDef d in host.Controls.OfType<SelectDef>().Where(d => !d.IsDisposed).ToArray())
                    {
                        ComboBox[] combos = All(d).OfType<ComboBox>().ToArray();
                        combos[0].SelectedIndex = 0;
                        combos[1].SelectedItem = Params.FormTypeEnum.RLS;
                        Click(All(d).OfType<VELRETORButton>().First(b => b.Text == "OK"));
                    }
                };
                timer.Start();
                Field<VelretorMenuItem>(form, "miSetDef").Fire();
            }
            Assert.Equal("1", Par(pc, 0, 0));               // N0: channel 1 in use
            Assert.Equal("0", Par(pc, 1, 0));               // N1: control type of the laser machine
            Assert.Equal(new[] { "1", "1", "0" }, new[] { 0, 1, 2 }.Select(a => Par(pc, 2, a)).ToArray());    // N2: axes 1, 2 in channel 1
            // a 2-axis laser machine has X and Z (N100 axis letter 88, 90); only X is a laser axis (N106)
            Assert.Equal(new[] { "88", "90" }, new[] { 0, 1 }.Select(a => Par(pc, 100, a)).ToArray());
            Assert.Equal(new[] { "1", "0" }, new[] { 0, 1 }.Select(a => Par(pc, 106, a)).ToArray());
        }

        static string Par(ParamClass pc, uint number, int idx)
        {
            GroupElements g = pc.ParamGroup.Cast<GroupElements>().First(x => x.SearchNumber(number) >= 0);
            return g[g.SearchNumber(number)].GetValOnlyString(idx);
        }
    }
}