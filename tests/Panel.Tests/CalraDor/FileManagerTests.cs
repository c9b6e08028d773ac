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

namespace Panel.Tests.CalraDorTests
{
    /// <summary>
    /// The file manager as the program opens it (the shell's Program / Files key): its two DirectoryWnd panes
    /// filled, their headers (the number of files, the free space; a click on a column sorts), a file written from
    /// outside shown, copy to the other pane and delete into the recycle folder through the screen's own keys; copy and
    /// delete run through VELRETORCopyForm and the CopyClass / DeleteClass threads. The free space comes from the
    /// kernel32 stand-in, the delete into the recycle folder goes through the shell32 stand-in, whose
    /// recycle folder the test points into its temp folder (SHELL32_STANDIN_RECYCLER).
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class FileManagerTests : IDisposable
    {
        readonly string tmp = Path.Combine(Path.GetTempPath(), "calrador-fm-" + Guid.NewGuid().ToString("N")) + "/";

        public FileManagerTests()
        {
            Directory.CreateDirectory(tmp + "src");
            Directory.CreateDirectory(tmp + "dst");
            Environment.SetEnvironmentVariable("SHELL32_STANDIN_RECYCLER", tmp + "RECYCLER");
            Interface.Close();
        }

        public void Dispose()
        {
            Interface.Close();
            Environment.SetEnvironmentVariable("SHELL32_STANDIN_RECYCLER", null);
            Directory.Delete(tmp, true);
        }

        static bool WaitFor(Func<bool> test)
        {
            Func<bool> condition = delegate { try { return test(); } catch (Exception e) when (e is InvalidOperationException || e is NullReferenceException) { return false; } };   // a list that its fill thread is changing (a slot counted before its item is stored)
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return condition();
        }

        /// <summary>Presses the soft key of this text in the menu (as the bar does).</summary>
        static void Press(Menu menu, string text)
        {
            menu.MenuItems.Cast<VelretorMenuItem>().First(k => k.Text == text).Fire();
            Application.DoEvents();
        }

        /// <summary>Clicks the item of this name in the pane: it is selected and focused.</summary>
        static void Select(DirectoryWnd pane, string name)
        {
            MultiListViewItem item = pane.TheListView.Items.First(i => pane.Trim(i) == name);
            item.Selected = true;
            pane.TheListView.FocusedItem = item;
        }

        /// <summary>The shell's Program / Files key: the file manager's two panes, once both are filled.</summary>
        static DirectoryWnd[] OpenFiles(TORTADEX.SoftKeyForm shell)
        {
            shell.Show();
            Press(shell.mainMenuVELRETOR.MenuItems.Cast<MenuItem>().First(m => m.Text == "Program"), "Files");
            TouchForm files = shell.Controls.OfType<TouchForm>().Single(f => f.GetType().Name == "FileManagerForm");
            DirectoryWnd[] panes = files.ClientPanel.Controls[0].Controls.Cast<Control>().Select(p => (DirectoryWnd)p.Controls[0]).ToArray();
            Assert.True(WaitFor(() => panes.All(p => p.TheListView.Items.Count > 0)));
            return panes;
        }

        /// <summary>The names of the files that the pane lists, in its order.</summary>
        static string[] Listed(DirectoryWnd pane)
        {
            return pane.TheListView.Items.Where(i => i.Text != pane.TextFolderStr).Select(i => pane.Trim(i)).ToArray();
        }

        [Fact]
        public void TheHeaderShowsTheNumberOfFilesAndTheFreeSpace()
        {
            File.WriteAllText(tmp + "src/A.nc", "N10\r\n");
            File.WriteAllText(tmp + "src/B.nc", "N10\r\n");
            using (TORTADEX.SoftKeyForm shell = new TORTADEX.SoftKeyForm())
            {
                DirectoryWnd pane = OpenFiles(shell)[0];
                pane.RefreshListView(tmp + "src/");
                Assert.True(WaitFor(() => Listed(pane).Length == 2 && !pane.TheListView.theHeaderBar.ReadProcess));
                HeaderBar header = pane.TheListView.theHeaderBar;
                header.Refresh();
                FieldInfo[] fields = typeof(HeaderBar).GetFields(BindingFlags.Instance | BindingFlags.NonPublic);
                Func<string, string> text = name => (string)fields.Single(f => f.Name == name).GetValue(header);
                Assert.Contains("2", text("strFileDir"));                        // the files counted
                Assert.Contains(text("strFreeSpace"), text("strAllSpace"));      // the free kB of the kernel32 stand-in
                shell.CloseReally();
            }
        }

        [Fact]
        public void AFileWrittenByAnotherProgramShowsInThePanes()
        {
            string name = "OUTSIDE" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".nc";
            try
            {
                using (TORTADEX.SoftKeyForm shell = new TORTADEX.SoftKeyForm())
                {
                    DirectoryWnd[] panes = OpenFiles(shell);   // both in the NC programs' folder
                    File.WriteAllText(Config.PathProgramPrimaryName + name, "N10 M30\r\n");
                    Assert.True(WaitFor(() => panes.All(p => Listed(p).Contains(name))));
                    shell.CloseReally();
                }
            }
            finally
            {
                File.Delete(Config.PathProgramPrimaryName + name);
            }
        }

        [Fact]
        public void AClickOnAColumnHeaderSortsThePaneAndASecondTurnsTheOrder()
        {
            File.WriteAllText(tmp + "src/A.nc", new string('x', 30));
            File.WriteAllText(tmp + "src/B.nc", new string('x', 10));
            File.WriteAllText(tmp + "src/C.nc", new string('x', 20));
            using (TORTADEX.SoftKeyForm shell = new TORTADEX.SoftKeyForm())
            {
                DirectoryWnd pane = OpenFiles(shell)[1];
                pane.RefreshListView(tmp + "src/");
                Assert.True(WaitFor(() => Listed(pane).SequenceEqual(new[] { "A.nc", "B.nc", "C.nc" })));
                Action clickSize = () => typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(pane.TheListView.theHeaderBar.buttons[2], new object[] { EventArgs.Empty });   // the Size header
                clickSize();
                Assert.True(WaitFor(() => Listed(pane).SequenceEqual(new[] { "B.nc", "C.nc", "A.nc" })));
                clickSize();
                Assert.True(WaitFor(() => Listed(pane).SequenceEqual(new[] { "A.nc", "C.nc", "B.nc" })));
                shell.CloseReally();
            }
        }

        [Fact]
        public void CopiesAFileToTheOtherPaneAndDeletesOneIntoTheRecycleFolder()
        {
            string src = tmp + "src/", dst = tmp + "dst/";
            File.WriteAllText(src + "A.nc", "N10 G0 X1\r\n");
            File.WriteAllText(src + "B.nc", "N20 M30\r\n");
            using (TORTADEX.SoftKeyForm shell = new TORTADEX.SoftKeyForm())
            {
                shell.Show();
                Press(shell.mainMenuVELRETOR.MenuItems.Cast<MenuItem>().First(m => m.Text == "Program"), "Files");
                TouchForm files = shell.Controls.OfType<TouchForm>().Single(f => f.GetType().Name == "FileManagerForm");
                DirectoryWnd[] panes = files.ClientPanel.Controls[0].Controls.Cast<Control>().Select(p => (DirectoryWnd)p.Controls[0]).ToArray();
                Assert.True(WaitFor(() => panes.All(p => p.TheListView.Items.Count > 0)));   // both panes filled at the start

                panes[0].RefreshListView(src);
                panes[1].RefreshListView(dst);
                Assert.True(WaitFor(() => panes[0].TheListView.Items.Any(i => panes[0].Trim(i) == "B.nc")));
                Select(panes[0], "A.nc");
                Press(files.mainMenuVELRETOR, "Copy");
                Assert.Equal("N10 G0 X1\r\n", File.ReadAllText(dst + "A.nc"));
                Assert.True(File.Exists(src + "A.nc"));

                Assert.True(WaitFor(() => panes[0].TheListView.Items.Any(i => panes[0].Trim(i) == "B.nc")));
                Select(panes[0], "B.nc");
                Press(files.mainMenuVELRETOR, "Delete");
                Assert.False(File.Exists(src + "B.nc"));
                shell.CloseReally();
            }
            // in the recycle folder: the file under its recycle name, and its info (stored name, name, folder, time)
            string[] info = File.ReadAllLines(Assert.Single(Directory.GetFiles(tmp + "RECYCLER", "*.$info")));
            Assert.Equal("B.nc", info[1]);
            Assert.Equal(src, info[2]);
            Assert.Equal("N20 M30\r\n", File.ReadAllText(tmp + "RECYCLER/" + info[0]));
        }

        [Fact]
        public void TheLeftPaneOpensDrawnActiveAndTheRightInactive()
        {
            using (TORTADEX.SoftKeyForm shell = new TORTADEX.SoftKeyForm())
            {
                SplitContainer split = (SplitContainer)OpenFiles(shell)[0].Parent.Parent;
                Assert.True(((DirectoryWnd)split.Panel1.Controls[0]).TheListView.theItemArea.Active);    // its marked row in the active colour
                Assert.False(((DirectoryWnd)split.Panel2.Controls[0]).TheListView.theItemArea.Active);
                shell.CloseReally();
            }
        }

        [Fact]
        public void AClickMarksTheClickedFileAloneAndMakesItsPaneTheOneCopiedFrom()
        {
            File.WriteAllText(tmp + "src/A.nc", "N10\r\n");
            File.WriteAllText(tmp + "src/B.nc", "N20\r\n");
            using (TORTADEX.SoftKeyForm shell = new TORTADEX.SoftKeyForm())
            {
                DirectoryWnd[] panes = OpenFiles(shell);
                DirectoryWnd pane = panes[0];
                pane.RefreshListView(tmp + "src/");   // the folder change marks its first row
                Assert.True(WaitFor(() => Listed(pane).Length == 2 && !pane.TheListView.theHeaderBar.ReadProcess));
                ItemArea area = pane.TheListView.theItemArea;
                Action<DirectoryWnd, string> click = (clicked, name) =>
                {
                    object[] at = { new MouseEventArgs(MouseButtons.Left, 1, area.Width / 2,
                        clicked.TheListView.Items.FindIndex(i => clicked.Trim(i) == name) * area.GetLineHeight + 2, 0) };
                    foreach (string on in new[] { "OnMouseDown", "OnClick", "OnMouseUp" })   // a click on the row, in the order Windows Forms raises them
                        typeof(ItemArea).GetMethod(on, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(clicked.TheListView.theItemArea, on == "OnClick" ? new object[] { EventArgs.Empty } : at);
                };
                Bitmap drawn = (Bitmap)typeof(ItemArea).GetField("bitmapBuffer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(area);
                foreach (string name in new[] { "B.nc", "A.nc" })
                {
                    click(pane, name);
                    Assert.Equal(new[] { name }, pane.TheListView.Items.Where(i => i.Focused).Select(i => pane.Trim(i)));
                    Assert.Equal(name, pane.Trim(pane.TheListView.FocusedItem));
                    for (int row = 0; row < pane.TheListView.Items.Count; row++)   // only its row drawn marked (the right edge, past the texts)
                        Assert.Equal(pane.TheListView.Items[row].Focused, drawn.GetPixel(area.Width - 2, row * area.GetLineHeight + 2).ToArgb() != area.BackColor.ToArgb());
                }

                File.WriteAllText(tmp + "dst/C.nc", "N30\r\n");   // a file of the other pane pressed, then A, still marked, pressed again and copied
                panes[1].RefreshListView(tmp + "dst/");
                Assert.True(WaitFor(() => Listed(panes[1]).Length == 1 && !panes[1].TheListView.theHeaderBar.ReadProcess));
                click(panes[1], "C.nc");
                click(pane, "A.nc");
                Press(((TouchForm)pane.GetThisPanel).mainMenuVELRETOR, "Copy");
                Assert.Equal("N10\r\n", File.ReadAllText(tmp + "dst/A.nc"));
                shell.CloseReally();
            }
        }

        [Fact]
        public void TenCopiesOntoExistingFilesEachAnswerTheOverwriteBoxOnTheScreensThread()
        {
            string src = tmp + "src/", dst = tmp + "dst/";
            for (int i = 0; i < 10; i++)
            {
                File.WriteAllText(src + "F" + i + ".nc", "NEW" + i);
                File.WriteAllText(dst + "F" + i + ".nc", "OLD" + i);
            }
            using (TORTADEX.SoftKeyForm shell = new TORTADEX.SoftKeyForm())
            using (Timer answerer = new Timer { Interval = 50 })
            {
                DirectoryWnd[] panes = OpenFiles(shell);
                TouchForm files = shell.Controls.OfType<TouchForm>().Single(f => f.GetType().Name == "FileManagerForm");
                panes[0].RefreshListView(src);
                panes[1].RefreshListView(dst);
                Assert.True(WaitFor(() => Listed(panes[0]).Length == 10 && Listed(panes[1]).Length == 10));
                string answer = null;
                int boxesOnOtherThreads = 0;
                answerer.Tick += delegate   // a press on the box's button, where the screen's thread takes it
                {
                    VELRETORMessageForm box = Application.OpenForms.OfType<VELRETORMessageForm>().FirstOrDefault(f => f.Visible);
                    if (box == null || answer == null)
                        return;
                    if (box.InvokeRequired)
                        boxesOnOtherThreads++;
                    Control button = box.Controls.OfType<VELRETORButton>().Single(b => b.Text == answer);
                    answer = null;
                    typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(button, new object[] { EventArgs.Empty });
                };
                answerer.Start();
                for (int i = 0; i < 10; i++)
                {
                    answer = i % 2 == 0 ? "No" : "Yes";
                    Select(panes[0], "F" + i + ".nc");
                    Press(files.mainMenuVELRETOR, "Copy");
                    Assert.Null(answer);                                   // the box was shown and answered
                    Assert.Same(files.skeyAllMenu, shell.softkey.Menu);    // the Files keys are back
                    Assert.Equal(i % 2 == 0 ? "OLD" + i : "NEW" + i, File.ReadAllText(dst + "F" + i + ".nc"));
                    Assert.True(WaitFor(() => Listed(panes[0]).Length == 10));
                }
                Assert.Equal(0, boxesOnOtherThreads);
                shell.CloseReally();
            }
        }
    }
}
