using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalraDor;
using TelmeDor;
using Xunit;

namespace Panel.Tests.CalraDorTests
{
    /// <summary>
    /// The NC viewer as the program opens it (Program / Viewer on a chosen file): its Search key opens the seek form on
    /// the viewed line, whose own Search key sends the block search to the kernel stand-in (logged: method id, in-values)
    /// and shows its outcome in the shell's message box.
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class ViewerBlockSearchTests : Panel.Tests.ShellTests.StartedProgram
    {
        readonly string file = Path.Combine(Path.GetTempPath(), "VIEW" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".prg");

        public override void Dispose()
        {
            base.Dispose();
            File.Delete(file);
        }

        static void Press(Menu menu, string text)
        {
            menu.MenuItems.Cast<VelretorMenuItem>().First(k => k.Text == text).Fire();
            Application.DoEvents();
        }

        /// <summary>Program / Viewer on the file, the viewed line moved down by the rows given, Search and the seek form's Search: the text shown.</summary>
        string Search(int down)
        {
            shell.Show();
            using (Timer choose = new Timer { Interval = 50 })
            {
                choose.Tick += delegate
                {
                    TouchOpenForm dialog = Application.OpenForms.OfType<TouchOpenForm>().FirstOrDefault(f => f.Visible);
                    if (dialog == null)
                        return;
                    choose.Stop();
                    dialog.ClientPanel.Controls.OfType<TextBox>().First(t => !t.ReadOnly).Text = file;
                    Btn ok = dialog.ClientPanel.Controls.OfType<System.Windows.Forms.Panel>().SelectMany(p => p.Controls.OfType<Btn>()).First(b => b.Text == "OK");
                    typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(ok, new object[] { EventArgs.Empty });
                };
                choose.Start();
                Press(shell.mainMenuVELRETOR.MenuItems.Cast<MenuItem>().First(m => m.Text == "Program"), "Viewer");
            }
            ViewerWnd viewer = shell.Controls.OfType<ViewerWnd>().Single();
            Assert.True(WaitFor(() => viewer.GetLineActLength > 0));
            for (int i = 0; i < down; i++)
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(viewer.ClientPanel.Controls.OfType<NCTViewer>().Single(), new object[] { new KeyEventArgs(Keys.Down) });

            Press(viewer.mainMenuVELRETOR, "Search");
            VELRETORSeekForm seek = Application.OpenForms.OfType<VELRETORSeekForm>().Single(f => f.Visible);
            string shown = null;
            using (Timer box = new Timer { Interval = 50 })
            {
                box.Tick += delegate
                {
                    VELRETORMessageForm message = Application.OpenForms.OfType<VELRETORMessageForm>().FirstOrDefault(f => f.Visible);
                    if (message == null)
                        return;
                    box.Stop();
                    shown = message.Controls.OfType<VELRETORLabel>().First().Text;
                    message.Close();
                };
                box.Start();
                ((VelretorMenuItem)seek.mainMenuVELRETOR.MenuItems[0]).Fire();   // its Search key
            }
            return shown;
        }

        [Fact]
        public void ASearchFromTheViewedProgramReachesTheKernel()
        {
            File.WriteAllText(file, "N10 G0 X10\r\nN20 G1 X20 F100\r\nN30 M30\r\n");
            Assert.Contains("BlockSearch - START search", Search(0));     // the search's outcome, shown by the shell

            string[] search = File.ReadAllLines(log).Where(l => l.StartsWith("7080")).ToArray();   // the block search's requests
            Assert.Equal(3, search.Length);
            Assert.Equal("70802 0 1 3", search[0]);   // SetProgramSearchState: channel 0, AUTO, start with SRCHA
            Assert.StartsWith("70801 0 1 \"" + Path.GetFileName(file) + "\" 0 ", search[1]);   // SetProgramSearch: the program from its first line
            Assert.Equal("70802 0 1 7", search[2]);   // end with SRCHA
        }

        [Fact]
        public void AProgramSavedByTheEditorIsSearchedFromTheViewedLinesByte()
        {
            VELRETOREditor editor = new VELRETOREditor();
            editor.TextInsert("N10 G0 X10\r\nN20 G1 X20 F100\r\nN30 M30\r\n");
            Assert.True(editor.SaveFile(true, file));     // as the editor saves a typed program
            Search(1);      // from N20
            string sent = File.ReadAllLines(log).Single(l => l.StartsWith("70801"));
            int offset = int.Parse(sent.Split(' ')[4]);
            Assert.Equal("N20", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(file), offset, 3));   // the byte where the viewed line starts
        }
    }
}
