/*
 * Drives shared controls and screens inside an NCTSoftKeyForm that the constructor shows as
 * Config.MainForm, after giving each test its own temporary folder and kernel log, restarting
 * Interface and loading the Params base data. Open attaches a screen to that bar, Press raises the
 * function key of a key found by its text, and Call and Field reach members that are not public.
 * Modal windows block the call that opened them, so timers started beforehand answer them from
 * their ticks, which run while the modal loop pumps messages. The drawing tests count dark pixels
 * in a bitmap of the control.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalraDor;
using TelmeDor;
using VELRETORInternal;
using Xunit;

namespace Panel.Tests.TelmeDorTests
{
    /// <summary>
    /// The shared controls as the program's screens use them, in a main window with its soft-key bar
    /// (NCTSoftKeyForm, as the shell opens the screens in it) on the kernel stand-in under Xvfb (no window
    /// manager): the soft-key kinds, the activation of a screen shown again, the file filters of the open
    /// dialog, the editor's status line, the text the NC viewer draws, the CAM operation picker's rows.
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class SharedControlsTests : IDisposable
    {
        readonly string tmp = Path.Combine(Path.GetTempPath(), "shared_" + Guid.NewGuid().ToString("N"));
        readonly NCTSoftKeyForm shell = new NCTSoftKeyForm();

        public SharedControlsTests()
        {
            Directory.CreateDirectory(tmp);
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", Path.Combine(tmp, "kernel.log"));
            Interface.Close();
            Assert.True(Interface.Init());
            AlnoTo.Parameters.Params.InitVariablesOnly();       // the base data that the shell's start loads
            Config.MainForm = shell;
            shell.Show();
        }

        /// <summary>Opens a screen in the main window, as the shell does.</summary>
        T Open<T>(T screen) where T : VELRETORFormPanelBase
        {
            // softkeyForm is set before ShowWindow so the screen's keys land on this shell's bar,
            // which the editor test checks with Assert.Same.
            screen.softkeyForm = shell;
            screen.ShowWindow();
            Application.DoEvents();
            return screen;
        }

        public void Dispose()
        {
            Config.MainForm = null;
            shell.Dispose();
            Interface.Close();
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", null);
            // Errors are swallowed so that a file still held open cannot fail a test whose
            // assertions already passed.
            try { Directory.Delete(tmp, true); } catch { }
        }

        static object Call(object target, string method, params object[] args)
        {
            // The name must be unique on the runtime type, since GetMethod throws on overloads and
            // returns null when nothing matches. A private method declared only in a base class is
            // not found this way.
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        static T Field<T>(object target, string name)
        {
            // Unlike Call, this walks the base types with DeclaredOnly, because private fields of
            // a base class are not visible through the derived type. The most derived match wins,
            // and finding none throws MissingFieldException.
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (f != null)
                    return (T)f.GetValue(target);
            }
            throw new MissingFieldException(name);
        }

        /// <summary>Presses the bar's key that shows text, as its function key does.</summary>
        void Press(string text)
        {
            Menu.MenuItemCollection keys = shell.softkey.Menu.ActiveMenu.MenuItems;
            // The key's position on the bar picks the function key: index 0 is F1 and index 2 is
            // F3.
            int index = keys.Cast<MenuItem>().ToList().FindIndex(k => k.Text == text);
            Assert.True(index >= 0, text + " is not on the bar");
            shell.softkey.OnKeyUp(shell, new KeyEventArgs(Keys.F1 + index));
            Application.DoEvents();
        }

        /// <summary>Closes the touch message boxes that a screen shows, as a user would.</summary>
        static Timer CloseMessageBoxes()
        {
            // The timer is returned running so the test's using disposes it; each tick closes
            // every visible message box.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.OfType<VELRETORMessageForm>().Where(f => f.Visible).ToArray())
                    f.Close();
            };
            timer.Start();
            return timer;
        }

        [Fact]
        public void TheLogsDateKeysToggleAndResetEachOther()
        {
            using (CloseMessageBoxes())
            {
                Open(new MiriRel.FLog());
                VelretorMenuItem from = (VelretorMenuItem)shell.softkey.Menu.ActiveMenu.MenuItems.Cast<MenuItem>().First(k => k.Text == "Date from");
                VelretorMenuItem to = (VelretorMenuItem)shell.softkey.Menu.ActiveMenu.MenuItems.Cast<MenuItem>().First(k => k.Text == "Date to");
                Press(from.Text);
                Assert.True(from.Checked);
                Press(to.Text);
                Assert.True(to.Checked);
                Assert.False(from.Checked);     // the log screen resets the other date key
                // A second press of the checked key unchecks it.
                Press(to.Text);
                Assert.False(to.Checked);
            }
        }

        [Fact]
        public void TheEditorsKeysComeBackWhenRenumberCloses()
        {
            EditorWnd editor = Open(new EditorWnd());
            Assert.Same(editor.skeyAllMenu, shell.softkey.Menu);
            Call(editor, "miNrRenum_Command");
            VELRETORFormBase renumber = Field<VELRETORFormBase>(editor, "fRenumber");
            Assert.Same(renumber.skeyAllMenu, shell.softkey.Menu);
            // Cancelling renumber and then pumping messages must put the editor's menu back on the
            // bar.
            Call(renumber, "miCancel_Command");
            Application.DoEvents();
            Assert.Same(editor.skeyAllMenu, shell.softkey.Menu);
        }

        [Fact]
        public void TheEditorsStatusLineCountsTheCaretsLine()
        {
            using (Form form = new Form())
            {
                VELRETOREditor text = new VELRETOREditor { Dock = DockStyle.Fill };
                form.Controls.Add(text);
                form.Show();
                text.NewFile("G0 X0\r\nG1 X10\r\nG1 Y5\r\n");
                // "G0 X0\r\n" takes offsets 0 to 6, so offset 9 lies in the second line, and
                // GetRowNumber counts lines from 1.
                text.Select(9, 0);      // in "G1 X10"
                Call(text, "GetRowNumberCalc");
                Assert.Equal(2, text.GetRowNumber);
                text.Select(0, 0);
                Call(text, "GetRowNumberCalc");
                Assert.Equal(1, text.GetRowNumber);
            }
        }

        [Fact]
        public void TheCamOperationPickerShowsItsRowsOfOperations()
        {
            // Channel 0 is only created when missing, so base data already loaded are kept.
            AlnoTo.Parameters.Params.Channel[0] = AlnoTo.Parameters.Params.Channel[0] ?? new AlnoTo.Parameters.Params.Ch();   // channel 1, as the kernel's base data give it
            using (SELRADOR.Forms.OperationForms picker = new SELRADOR.Forms.OperationForms(null, false))
                Assert.True(Field<Control>(picker, "toolBox1").Height > 3 * 82, "rows of 82 px in " + Field<Control>(picker, "toolBox1").Height);
        }

        [Fact]
        public void TheEditorsOpenDialogListsItsProgramsAndOpensTheOneChosen()
        {
            File.WriteAllText(Path.Combine(tmp, "PART.prg"), "G0 X5\r\nM30\r\n");
            // Only PART.prg is expected in the list, so the dialog must filter out the .txt file.
            File.WriteAllText(Path.Combine(tmp, "NOTE.txt"), "x\r\n");
            EditorWnd editor = Open(new EditorWnd());
            Field<FileDialogOpenNew>(editor, "velretorOpenFileDialog").InitialDirectory = tmp;
            string[] listed = null;
            // miFileOpen_Command does not return while the dialog is open, so this timer does the
            // user's part from inside its modal loop.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                TouchOpenForm dialog = Application.OpenForms.OfType<TouchOpenForm>().FirstOrDefault(f => f.Visible);
                if (dialog == null)
                    return;
                // The timer is stopped first so the dialog is answered only once.
                timer.Stop();
                ListBox list = Field<ListBox>(dialog, "listItems");
                listed = list.Items.Cast<string>().ToArray();
                Field<TextBox>(dialog, "textName").Text = "PART.prg";
                // Typing the name and pressing OK closes the dialog, which lets miFileOpen_Command
                // go on to open the file.
                Call(dialog, "btnOk_Click", dialog, EventArgs.Empty);
            };
            timer.Start();
            Call(editor, "miFileOpen_Command");
            timer.Dispose();
            Assert.Contains("PART.prg", listed);
            Assert.DoesNotContain("NOTE.txt", listed);
            // The editor's Comment then holds the full path of the chosen file.
            Assert.Equal(Path.Combine(tmp, "PART.prg"), editor.Comment);
        }

        [Fact]
        public void TheViewerDrawsTheLinesOfItsProgram()
        {
            string file = Path.Combine(tmp, "PART.nc");
            File.WriteAllText(file, "N10 G00 X0 Y0\nN20 G01 X10 F100\nM30\n");
            using (Form form = new Form { Width = 400, Height = 300 })
            {
                NCTViewer viewer = new NCTViewer { Dock = DockStyle.Fill, ForeColor = Color.Black, BackColor = Color.White };
                form.Controls.Add(viewer);
                form.Show();
                Assert.True(viewer.OpenText(file, true, 0));
                DateTime end = DateTime.Now.AddSeconds(10);
                // Messages are pumped for up to 10 seconds until the reader has delivered all
                // three lines.
                while (viewer.Lines.Count < 3 && DateTime.Now < end)
                    Application.DoEvents();
                viewer.Refresh();
                using (Bitmap shot = new Bitmap(viewer.Width, viewer.Height))
                {
                    viewer.DrawToBitmap(shot, new Rectangle(Point.Empty, shot.Size));
                    // The three short lines sit at the top, so dark pixels are counted in the
                    // upper half only. Black text on a white background makes dark pixels, and
                    // more than 100 are required.
                    int dark = 0;
                    for (int x = 0; x < shot.Width; x++)
                        for (int y = 0; y < shot.Height / 2; y++)
                            if (shot.GetPixel(x, y).GetBrightness() < 0.3f)
                                dark++;
                    Assert.True(dark > 100, "dark pixels: " + dark);
                }
            }
        }

        // A label whose window is made anew (as a change of its form's style does) still takes a font and draws its text.
        [Fact]
        public void ALabelDrawsItsTextAfterItsWindowIsMadeAnew()
        {
            using (Form form = new Form { Width = 300, Height = 100 })
            {
                VELRETORLabel label = new VELRETORLabel { Dock = DockStyle.Fill, Text = "Spindle", ForeColor = Color.Black, BackColor = Color.White };
                form.Controls.Add(label);
                form.Show();
                Application.DoEvents();
                // Recreating the form's handle rebuilds its windows, the label's among them,
                // before the font is set.
                typeof(Control).GetMethod("RecreateHandle", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
                label.Font = new Font(FontFamily.GenericSansSerif, 14f);
                using (Bitmap shot = new Bitmap(label.Width, label.Height))
                {
                    label.DrawToBitmap(shot, new Rectangle(Point.Empty, shot.Size));
                    int dark = 0;
                    for (int x = 0; x < shot.Width; x++)
                        for (int y = 0; y < shot.Height; y++)
                            if (shot.GetPixel(x, y).GetBrightness() < 0.3f)
                                dark++;
                    // More than 20 dark pixels show that text was drawn in the new window.
                    Assert.True(dark > 20, "dark pixels: " + dark);
                }
            }
        }
    }
}
