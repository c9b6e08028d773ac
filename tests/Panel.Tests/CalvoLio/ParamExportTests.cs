using System;
using System.Collections.Generic;
using System.ComponentModel;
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
    /// The parameter editor's files as the program opens it: the export (.par) holds the values that the editor shows and
    /// the editor's import reads it back; the accept key writes the groups' .sys files; a group with no .sys file yet (a
    /// fresh tree) writes its defaults whole and reads them back at the next opening.
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class ParamExportTests : StartedProgram
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "paramexport_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        readonly string[] paths = { global::TelmeDor.Config.PathParams, global::TelmeDor.Config.PathNameMemConfig, global::TelmeDor.Config.DialogDefInitDirectory };
        readonly Param_Form1 form;
        static readonly BindingFlags hidden = BindingFlags.Instance | BindingFlags.NonPublic;

        public ParamExportTests()
        {
            Directory.CreateDirectory(dir);
            global::TelmeDor.Config.PathParams = dir;
            global::TelmeDor.Config.PathNameMemConfig = Directory.CreateDirectory(dir + "Mem").FullName + Path.DirectorySeparatorChar;   // where an opened group's file is copied
            global::TelmeDor.Config.DialogDefInitDirectory = dir;    // where the file dialogs open
            form = OpenFromFolder<Param_Form1>("Parameters", "Parameters");
        }

        public override void Dispose()
        {
            base.Dispose();
            global::TelmeDor.Config.PathParams = paths[0];
            global::TelmeDor.Config.PathNameMemConfig = paths[1];
            global::TelmeDor.Config.DialogDefInitDirectory = paths[2];
            Directory.Delete(dir, true);
        }

        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, hidden).GetValue(o);
        }

        static Control[] All(Control root)
        {
            return root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c))).ToArray();
        }

        /// <summary>Presses the screen's key on the bar, the file dialog answered with the file's name, a question with Yes.</summary>
        void Press(string item, string file)
        {
            using (Timer answer = new Timer { Interval = 50 })
            {
                answer.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray())
                    {
                        Control ok = f is TouchOpenForm ? All(f).OfType<Btn>().FirstOrDefault(b => b.Text == "OK")
                            : f is VELRETORMessageForm ? All(f).FirstOrDefault(c => c.Name == "button1") : null;
                        if (f is TouchOpenForm)
                            All(f).OfType<TextBox>().First(t => !t.ReadOnly && t.Visible).Text = file;
                        if (ok != null)
                            typeof(Control).GetMethod("OnClick", hidden).Invoke(ok, new object[] { EventArgs.Empty });
                    }
                };
                answer.Start();
                int index = shell.softkey.Menu.ActiveMenu.MenuItems.IndexOf(Field<VelretorMenuItem>(form, item));
                shell.softkey.OnKeyUp(shell, new KeyEventArgs(Keys.F1 + index));
                Application.DoEvents();
            }
        }

        /// <summary>N3100, channel 1: 8 typed in, as the list's check hands it to the editor.</summary>
        void TypeN3100()
        {
            TreeView tree = Field<TreeView>(form, "treeView1");
            tree.SelectedNode = tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).First(n => n.Text.StartsWith("N3100 "));
            Application.DoEvents();
            typeof(Param_Form1).GetMethod("paramData_ValidatingData", hidden).Invoke(form,
                new object[] { Field<DataListView>(form, "paramData"), "8", 0, 0, (int)DataListView.eDataColumns.userValue, new CancelEventArgs() });
        }

        [Fact]
        public void TheAcceptKeyWritesTheEditedValueToItsGroupsFileAndGivesTheKeyBack()
        {
            TypeN3100();
            Press("menuAccept", null);
            Assert.True(WaitFor(() => Field<VelretorMenuItem>(form, "menuAccept").Enabled));     // the groups' save thread ended
            GroupElements group = new ParamClass().ParamGroup.First(g => g.SearchNumber(3100) >= 0);
            Assert.True(group.Open(dir));
            Assert.Equal(8.0, Convert.ToDouble(group[group.SearchNumber(3100)].values[0]));
        }

        [Fact]
        public void EveryGroupsDefaultsAreSavedAndOpenedAgain()
        {
            List<GroupElements> saved = new ParamClass().ParamGroup, read = new ParamClass().ParamGroup;
            for (int g = 0; g < saved.Count; g++)
            {
                Assert.True(saved[g].Open(dir), saved[g].Name + ": defaults not saved");      // no file: defaults, then Save
                Assert.True(read[g].Open(dir), saved[g].Name + ": not read back");
                for (int i = 0; i < saved[g].Count; i++)
                    Assert.True(saved[g][i].values.SequenceEqual(read[g][i].values), saved[g].Name + " N" + saved[g][i].Number + ": not held");
            }
        }

        [Fact]
        public void TheExportHoldsTheEditedValueAndIsImportedWithoutError()
        {
            TypeN3100();
            Press("menuSave", "all.par");
            Assert.Contains(File.ReadAllLines(dir + "all.par"), l => l.StartsWith("N3100 ") && l.Split(' ')[2] == "D8");
            File.Delete(log);
            Press("menuLoad", "all.par");
            Assert.Null(Field<Param_Err_Form>(form, "formErr"));      // no error window: every line read back
            Assert.Contains(File.ReadAllLines(log), l => l.StartsWith("20108 3100 0 ") && l.EndsWith(" 8"));   // and set again
        }
    }
}
