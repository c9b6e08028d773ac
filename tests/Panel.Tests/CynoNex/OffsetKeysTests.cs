using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalraDor;
using CynoNex;
using GalveNia;
using Panel.Tests.ShellTests;
using TelmeDor;
using Xunit;

namespace Panel.Tests.CynoNexTests
{
    /// <summary>
    /// The offset tables and the positions as the started program opens them from its keys, pressed as the bar's
    /// function keys press them (the stand-in's channel 1 holds X, Y, Z; its log shows the requests).
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class OffsetKeysTests : StartedProgram
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "offkeys_" + Guid.NewGuid().ToString("N"));
        readonly string dialogDir = Config.DialogDefInitDirectory;
        readonly bool winOpen = Config.EnableWinOpen;
        readonly CUser.usersProp user = CUser.CurrentUser;

        public OffsetKeysTests()
        {
            Directory.CreateDirectory(dir);
            Config.DialogDefInitDirectory = dir;
            Config.EnableWinOpen = false;                           // the panel's own file dialog
            CUser.CurrentUser = new CUser.usersProp("setter", 2);
            shell.Show();
        }

        public override void Dispose()
        {
            Config.DialogDefInitDirectory = dialogDir;
            Config.EnableWinOpen = winOpen;
            CUser.CurrentUser = user;
            base.Dispose();
            Directory.Delete(dir, true);
        }

        static T Field<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (f != null)
                    return (T)f.GetValue(o);
            }
            throw new MissingFieldException(name);
        }

        static void Click(Control c)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { EventArgs.Empty });
        }

        static Control[] All(Control root)
        {
            return root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c))).ToArray();
        }

        /// <summary>Presses the bar's key with that text, as its function key does.</summary>
        void Press(string text)
        {
            int index = shell.softkey.Menu.ActiveMenu.MenuItems.Cast<MenuItem>().ToList().FindIndex(k => k.Text == text);
            Assert.True(index >= 0, text + " is not on the bar");
            shell.softkey.OnKeyUp(shell, new KeyEventArgs(Keys.F1 + index));
            Application.DoEvents();
        }

        void Press(object screen, string key)
        {
            Press(Field<MenuItem>(screen, key).Text);
        }

        /// <summary>Answers the dialogs as a user would: the file dialog with the name, the copy dialog with the
        /// group to copy to, the message boxes with Yes, but No to clearing the table before an import.</summary>
        static Timer Answer(string text)
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray())
                {
                    if (f is TouchOpenForm)
                    {
                        All(f).OfType<TextBox>().First(t => !t.ReadOnly && t.Visible).Text = text;
                        Click(All(f).OfType<Btn>().First(b => b.Text == "OK"));
                    }
                    else if (f is CopyForm)
                    {
                        Field<Control>(f, "textTo").Text = text;
                        Click(Field<Control>(f, "velretorButtonOk"));
                    }
                    else if (f is VELRETORMessageForm)
                        Click(All(f).OfType<VELRETORButton>().First(b => b.Text == (All(f).Any(c => c.Text.Contains(TelmeDor.CommonText.TextAskDelAll)) ? "No" : "Yes")));
                }
            };
            timer.Start();
            return timer;
        }

        string[] Log(string id)
        {
            return File.Exists(log) ? File.ReadAllLines(log).Where(l => l.StartsWith(id + " ")).ToArray() : new string[0];
        }

        T Open<T>(string key) where T : Control
        {
            Press("Offsets");
            Press(key);
            return shell.Controls.OfType<T>().Single(c => c.Visible);
        }

        [Fact]
        public void WorkOffsetsImportKeySendsTheEditedExportToTheKernel()
        {
            FWoffTable table = Open<FWoffTable>("Work offsets");
            using (Answer("woff.nct"))
                Press(table, "miofftblexp");
            string file = Path.Combine(dir, "woff.nct");
            File.WriteAllLines(file, File.ReadAllLines(file).Select(l =>
                l.StartsWith("#_WZG54[1] =") ? "#_WZG54[1] = 12.5000000 (X / mm)" : l.StartsWith("#_WRG54[1] =") ? "#_WRG54[1] = 15.000 (G17 ROT.)" : l));
            File.Delete(log);
            using (Answer("woff.nct"))
                Press(table, "miofftblimp");
            Assert.Contains("71102 0 0 12.5", Log("71102"));       // SetWorkOffset_Offset: G54, X
            Assert.Contains("71104 0 0 0 15", Log("71104"));       // its rotation in G17
        }

        [Fact]
        public void WorkOffsetTableShowsTheValueItSent()
        {
            FWoffTable table = Open<FWoffTable>("Work offsets");
            DataListView list = Field<DataListView>(table, "dataListViewTable");
            // G55 X typed: the grid's check hands the text to the table, which sends it
            typeof(FWoffTable).GetMethod("dataListViewTable_ValidatingData", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(table, new object[] { list, "7.5", 0, 5, 0, new CancelEventArgs() });
            Assert.True(WaitFor(() => Enumerable.Range(0, list.Items[5].SubItems.Count).Any(i => list.Items[5].SubItems[i].Text == "7.500")), "G55 keeps its old text");
        }

        [Fact]
        public void ToolMillCopyGroupKeyCopiesTheGroup()
        {
            FToffMillTable table = Open<FToffMillTable>("Tool mill");
            table.CurrentRowIndex = 1;                                 // N2
            File.Delete(log);
            using (Answer("5"))
                Press(table, "miofftblcpygrp");
            Assert.NotEmpty(Log("71202").Where(l => l.StartsWith("71202 -1 4 ")));   // N5's length geometry
        }

        [Fact]
        public void OffsetsClosedAtOnceByItsCloseKeyGivesTheFolderKeysBack()
        {
            FWoff woff = Open<FWoff>("Offsets");
            Press("Mi close");
            Assert.True(woff.IsDisposed);
            Assert.Same(shell.skeyAllMenu, shell.softkey.Menu);
        }

        [Fact]
        public void PositionsViewKeysChooseEachViewAfterAnother()
        {
            Press("Positions");
            FPos pos = shell.Controls.OfType<FPos>().Single(c => c.Visible);
            Press(pos, "miposrel");
            Assert.StartsWith(COffset_Language.Rel_position, pos.Caption);
            Press(pos, "miposcar");
            Assert.StartsWith(COffset_Language.Absolut_position, pos.Caption);
            Press(pos, "miposmach");
            Press(pos, "miposprog");
            Assert.StartsWith(COffset_Language.PosProg, pos.Caption);
        }
    }
}
