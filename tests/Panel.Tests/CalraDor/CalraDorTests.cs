/*
 * Drives CalraDor's touch screens (editor, open, save and folder dialogs, caption bar, viewer,
 * style form and thread-cycle form) inside real forms, then checks the files on disk, the stored
 * registry values and the drawn pixels. Each test instance has its own temp folder and points
 * Config's registry root and path at a fresh CurrentUser subkey, and Dispose puts both back. Modal
 * screens are answered by Windows Forms timers that are started before ShowDialog: their ticks run
 * inside the modal message loop, find the visible form and press its buttons through reflection.
 * WaitFor pumps messages until background loading has reached the screen.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalraDor;
using Microsoft.Win32;
using TelmeDor;
using Xunit;

namespace Panel.Tests.CalraDorTests
{
    /// <summary>
    /// The tests share static state (Config.RkeyMain, Config.RegistryPathName, the Display style
    /// and Application.OpenForms), so they run one at a time. Run concurrently, one test's registry
    /// redirect or open dialog would be seen by another test's timers.
    /// </summary>
    [CollectionDefinition("CalraDor", DisableParallelization = true)]
    public class CalraDorCollection { }

    /// <summary>
    /// The touch screens of CalraDor, created under Xvfb and driven through their own handlers
    /// (the soft-key commands are private: they are called by name, as the menu would).
    /// Files go to a temp folder; settings go to a registry key of the test under CurrentUser.
    /// </summary>
    [Collection("CalraDor")]
    public class CalraDorTests : IDisposable
    {
        /// <summary>
        /// xUnit builds one instance per test, so every test gets its own GUID-named folder.
        /// Dispose deletes it recursively.
        /// </summary>
        readonly string tmp = Path.Combine(Path.GetTempPath(), "calrador-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Field initializers run before the constructor body, so this holds the values from before
        /// the redirect, and Dispose restores them.
        /// </summary>
        readonly RegistryKey rkeyMain = Config.RkeyMain;
        readonly string registryPath = Config.RegistryPathName;
        /// <summary>
        /// A GUID-suffixed key per test. This keeps stored settings apart between tests and away
        /// from the real settings key.
        /// </summary>
        readonly string testKey = @"Software\PanelTests\CalraDor" + Guid.NewGuid().ToString("N");

        public CalraDorTests()
        {
            Directory.CreateDirectory(tmp);
            // From here on, settings written through Config land under CurrentUser\testKey. The
            // style and sign tests read them back from there.
            Config.RkeyMain = Registry.CurrentUser;
            Config.RegistryPathName = testKey;
        }

        public void Dispose()
        {
            Config.RkeyMain = rkeyMain;
            Config.RegistryPathName = registryPath;
            // DeleteSubKeyTree throws ArgumentException when the key was never created, which
            // happens when a test stores no setting. That case is ignored.
            try { Registry.CurrentUser.DeleteSubKeyTree(testKey); } catch (ArgumentException) { }
            Directory.Delete(tmp, true);
        }

        static object Call(object target, string method, params object[] args)
        {
            // Only the runtime type is searched. Protected members inherited from a base class
            // (such as OnDoubleClick) are found, but private methods of a base class are not. The
            // name must also be unique, because GetMethod by name alone does not choose between
            // overloads.
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        static T Field<T>(object target, string name)
        {
            // DeclaredOnly restricts each lookup to one type, and the walk up through BaseType
            // reaches private fields declared in a base class. The most derived declaration of the
            // name wins.
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (f != null)
                    return (T)f.GetValue(target);
            }
            // No type in the chain declares the field.
            throw new MissingFieldException(name);
        }

        /// <summary>Pumps messages until the condition holds (or 10 s pass).</summary>
        static bool WaitFor(Func<bool> condition)
        {
            // The deadline is 10 seconds of wall-clock time, measured with DateTime.Now.
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!condition() && DateTime.Now < end)
            {
                // DoEvents runs pending messages on the test thread, including Invoke or
                // BeginInvoke calls from loader threads and timer ticks. Without it a condition
                // that needs the UI thread would never become true.
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            // The condition is checked once more after the loop, so a result reached just at the
            // deadline still counts. A false return makes the caller's Assert.True fail.
            return condition();
        }

        /// <summary>Runs the action on the first shown form of type T while a modal loop runs.</summary>
        static Timer OnDialog<T>(Action<T> action) where T : Form
        {
            // A System.Windows.Forms.Timer ticks through the message loop. Its ticks therefore
            // also arrive while ShowDialog's modal loop is blocking the test method.
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                // Only a visible form is taken. A form of type T that exists but is not shown yet
                // is left for a later tick.
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form != null)
                {
                    // The timer is stopped before the action runs. The action therefore runs
                    // exactly once, even if it pumps messages itself (through a button that opens
                    // another box). The caller disposes the returned timer.
                    timer.Stop();
                    action(form);
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>Answers the touch message boxes (VELRETORMessageForm) that the screens show, as a user would.</summary>
        static Timer CloseMessageBoxes()
        {
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                // The match is on the type name. ToArray takes a snapshot because Close removes
                // forms from OpenForms during the loop. Every visible box is closed, without
                // pressing any of its buttons.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "VELRETORMessageForm" && f.Visible).ToArray())
                    f.Close();
            };
            // The timer keeps running every 100 ms until its using block disposes it, so every box
            // shown during the test is closed.
            timer.Start();
            return timer;
        }

        /// <summary>
        /// Enumerates every descendant of root, depth first.
        /// </summary>
        static IEnumerableControls All(Control root) { return new IEnumerableControls(root); }

        class IEnumerableControls : System.Collections.Generic.IEnumerable<Control>
        {
            readonly Control root;
            public IEnumerableControls(Control root) { this.root = root; }
            public System.Collections.Generic.IEnumerator<Control> GetEnumerator()
            {
                // Pre-order: each control is yielded before its own children, so First() finds the
                // outermost match in tree order.
                foreach (Control c in root.Controls)
                {
                    yield return c;
                    foreach (Control d in new IEnumerableControls(c))
                        yield return d;
                }
            }
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
        }

        static void Click(Control c)
        {
            // Control.OnClick is protected. Invoking it through reflection dispatches virtually,
            // so a button's own override and its Click handlers run, with no mouse input and no
            // screen position needed.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// The numbers trace as follows. N5, N7 and N9 become N10, N20 and N30 with a start of 10
        /// and a step of 10. "X20" is replaced by "X25" everywhere. The "%" line carries no N word
        /// and stays unchanged.
        /// </summary>
        [Fact]
        public void EditorOpensReplacesRenumbersAndSaves()
        {
            string file = Path.Combine(tmp, "PART.nc");
            File.WriteAllText(file, "%\r\nN5 G0 X10\r\nN7 G1 X20 F100\r\nN9 M30\r\n");
            using (Timer boxes = CloseMessageBoxes())
            using (Form host = new Form())
            {
                EditorWnd editor = new EditorWnd();
                editor.SetSecurity(1);
                host.Controls.Add(editor);
                host.Show();
                // Setting Comment to the path and then calling ShowWindow opens the file. The text
                // arrives later, which is why the test waits for it.
                editor.Comment = file;
                editor.ShowWindow();
                VELRETOREditor text = Field<VELRETOREditor>(editor, "velretorEditor");
                Assert.True(WaitFor(() => text.GetText.Contains("G1 X20")));

                Field<Control>(editor, "textBoxWhat").Text = "X20";
                Field<Control>(editor, "textBoxWhereto").Text = "X25";
                Call(editor, "miSearchReplAll_Command");
                Assert.True(WaitFor(() => text.GetText.Contains("X25") && !text.GetText.Contains("X20")));

                // The caret goes to the very start before renumbering. The expected N30 on the
                // third block shows that every block was renumbered.
                text.Select(0, 0);
                editor.TextRenumbering('N', "", 10, 10);
                Assert.True(WaitFor(() => text.GetText.Contains("N30")));

                Call(editor, "miFileSave_Command");
                host.Close();
            }
            // Empty lines are dropped before comparing, so a trailing line break written by the
            // save does not matter.
            Assert.Equal(new[] { "%", "N10 G0 X10", "N20 G1 X25 F100", "N30 M30" },
                File.ReadAllLines(file).Where(l => l.Length > 0).ToArray());
        }

        [Fact]
        public void OpenDialogListsTheFilterAndReturnsTheChosenFile()
        {
            File.WriteAllText(Path.Combine(tmp, "A.nc"), "N10\r\n");
            File.WriteAllText(Path.Combine(tmp, "B.txt"), "x\r\n");
            string[] listed = null;
            using (TouchForm owner = new TouchForm())
            {
                FileDialogOpenNew dialog = new FileDialogOpenNew(owner);
                dialog.Filter = "NC (*.nc)|*.nc|All (*.*)|*.*";
                // Index 1 is the "*.nc" entry, so B.txt must not appear in the list.
                dialog.FilterIndex = 1;
                dialog.InitialDirectory = tmp;
                // The timer is created before ShowDialog, because ShowDialog does not return until
                // the form closes.
                Timer timer = OnDialog<TouchOpenForm>(form =>
                {
                    ListBox list = All(form).OfType<ListBox>().First();
                    listed = list.Items.Cast<string>().ToArray();
                    list.SelectedItem = "A.nc";
                    Click(All(form).OfType<Btn>().First(b => b.Text == "OK"));
                });
                DialogResult result = dialog.ShowDialog();
                timer.Dispose();
                Assert.Equal(DialogResult.OK, result);
                Assert.Equal(Path.Combine(tmp, "A.nc"), dialog.FileName);
            }
            Assert.Contains("A.nc", listed);
            Assert.DoesNotContain("B.txt", listed);
        }

        [Fact]
        public void OpenDialogKeepsOpenOnAMissingFileAndCancels()
        {
            using (TouchForm owner = new TouchForm())
            {
                FileDialogOpenNew dialog = new FileDialogOpenNew(owner);
                dialog.InitialDirectory = tmp;
                bool stayed = false;
                Timer timer = OnDialog<TouchOpenForm>(form =>
                {
                    // The first editable TextBox is the name field. An existing file does not need
                    // to be named there.
                    All(form).OfType<TextBox>().First(t => !t.ReadOnly).Text = "NONE.nc";
                    Click(All(form).OfType<Btn>().First(b => b.Text == "OK"));
                    stayed = form.Visible;
                    // Pressing OK with a missing file leaves the form open. The first button that
                    // is neither "OK" nor "+" then closes it, and the assertion below shows that
                    // this gives Cancel.
                    Click(All(form).OfType<Btn>().First(b => b.Text != "OK" && b.Text != "+"));
                });
                DialogResult result = dialog.ShowDialog();
                timer.Dispose();
                Assert.True(stayed);
                Assert.Equal(DialogResult.Cancel, result);
            }
        }

        /// <summary>Answers the touch message box that shows next with its button of this text.</summary>
        static Timer AnswerMessageBox(string button)
        {
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                // Unlike CloseMessageBoxes, it presses one named button on the first visible box
                // and then stops. The box's reply therefore follows the chosen answer.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "VELRETORMessageForm" && f.Visible);
                if (box != null)
                {
                    timer.Stop();
                    // The button is searched among all descendants of the box. If no
                    // VELRETORButton has that text, First throws inside the tick.
                    Click(All(box).First(b => b is VELRETORButton && b.Text == button));
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>Opens the editor on the file in a host window at the user level given.</summary>
        static EditorWnd OpenEditor(Form host, string file, int level)
        {
            EditorWnd editor = new EditorWnd();
            editor.SetSecurity(level);
            host.Controls.Add(editor);
            host.Show();
            editor.Comment = file;
            editor.ShowWindow();
            return editor;
        }

        /// <summary>File / Save as with this name typed into the save dialog and OK pressed (then Cancel, if the dialog stays).</summary>
        static void SaveAs(EditorWnd editor, string name)
        {
            // If the form is still visible after OK (a refused name, or a name kept open after
            // "No"), Cancel is pressed so that miFileSaveas_Command can return.
            Timer timer = OnDialog<TouchOpenForm>(form =>
            {
                All(form).OfType<TextBox>().First(t => !t.ReadOnly).Text = name;
                Click(All(form).OfType<Btn>().First(b => b.Text == "OK"));
                if (form.Visible)
                    Click(All(form).OfType<Btn>().First(b => b.Text != "OK" && b.Text != "+"));
            });
            // The command shows the dialog modally, so this call returns only after the timer's
            // action has closed the dialog.
            Call(editor, "miFileSaveas_Command");
            timer.Dispose();
        }

        [Fact]
        public void SaveAsOntoAnExistingFileAsksNoKeepsItYesReplacesIt()
        {
            string file = Path.Combine(tmp, "PART.prg"), other = Path.Combine(tmp, "OTHER.prg");
            File.WriteAllText(file, "N10 G0 X1\r\n");
            File.WriteAllText(other, "N99 M30\r\n");
            using (Form host = new Form())
            {
                EditorWnd editor = OpenEditor(host, file, 1);
                Assert.True(WaitFor(() => Field<VELRETOREditor>(editor, "velretorEditor").GetText.Contains("X1")));
                // The message-box timer runs alongside SaveAs's dialog timer. The box appears
                // after OK in the save dialog and is answered from within that nested loop.
                using (AnswerMessageBox("No"))
                    SaveAs(editor, "OTHER.prg");
                Assert.Equal("N99 M30\r\n", File.ReadAllText(other));
                using (AnswerMessageBox("Yes"))
                    SaveAs(editor, "OTHER.prg");
                Assert.Contains("N10 G0 X1", File.ReadAllText(other));
                host.Close();
            }
        }

        [Fact]
        public void SaveAsOntoAnExistingDottedNameTypedWithoutItsTypeAsks()
        {
            string file = Path.Combine(tmp, "PART.prg"), dotted = Path.Combine(tmp, "PART.V2.prg");
            File.WriteAllText(file, "N10 G0 X1\r\n");
            File.WriteAllText(dotted, "N99 M30\r\n");
            using (Form host = new Form())
            {
                EditorWnd editor = OpenEditor(host, file, 1);
                Assert.True(WaitFor(() => Field<VELRETOREditor>(editor, "velretorEditor").GetText.Contains("X1")));
                using (AnswerMessageBox("No"))
                    SaveAs(editor, "PART.V2");      // the chosen type's .prg added: it exists
                Assert.Equal("N99 M30\r\n", File.ReadAllText(dotted));
                host.Close();
            }
        }

        [Fact]
        public void SaveAsOutOfTheProgramsFolderIsRefusedAtAUsersLevel()
        {
            // Eight hex characters from a GUID keep the name from meeting a real program in the
            // shared programs folder, which is not the test's temp folder.
            string name = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string file = Config.PathProgramPrimaryName + name + ".prg";
            // GetFullPath resolves "../" to the parent of the programs folder, where the file must
            // not appear.
            string outside = Path.GetFullPath(Config.PathProgramPrimaryName + "../" + name + ".prg");
            // Config.DirCreate is called on the programs folder before the file is written into
            // it.
            Config.DirCreate(Config.PathProgramPrimaryName);
            File.WriteAllText(file, "N10 G0 X1\r\n");
            try
            {
                using (Timer boxes = CloseMessageBoxes())
                using (Form host = new Form())
                {
                    EditorWnd editor = OpenEditor(host, file, 2);   // a level that saves in the programs' folder only
                    SaveAs(editor, "../" + name);
                    host.Close();
                }
                Assert.False(File.Exists(outside));
            }
            finally
            {
                // File.Delete does not throw on a missing file, so both deletes are harmless when
                // nothing was written.
                File.Delete(file);
                File.Delete(outside);
            }
        }

        [Fact]
        public void SaveDialogTakesAFullPathTypedIntoIt()
        {
            string full = Path.Combine(tmp, "EXPORT.par");
            Directory.CreateDirectory(Path.Combine(tmp, "start"));
            using (TouchForm owner = new TouchForm())
            {
                FileDialogSaveNew dialog = new FileDialogSaveNew(owner);
                dialog.InitialDirectory = Path.Combine(tmp, "start");
                Timer timer = OnDialog<TouchOpenForm>(form =>
                {
                    // A full path typed into the name field takes the place of InitialDirectory.
                    // The file does not need to exist for a save.
                    All(form).OfType<TextBox>().First(t => !t.ReadOnly).Text = full;
                    Click(All(form).OfType<Btn>().First(b => b.Text == "OK"));
                });
                Assert.Equal(DialogResult.OK, dialog.ShowDialog());
                timer.Dispose();
                Assert.Equal(full, dialog.FileName);
            }
        }

        [Fact]
        public void OpenDialogUsedAgainReturnsTheFileTheCallerSetsBeforeIt()
        {
            File.WriteAllText(Path.Combine(tmp, "A.nc"), "N10\r\n");
            File.WriteAllText(Path.Combine(tmp, "B.nc"), "N20\r\n");
            using (TouchForm owner = new TouchForm())
            {
                FileDialogOpenNew dialog = new FileDialogOpenNew(owner);
                dialog.Filter = "NC (*.nc)|*.nc";
                dialog.FilterIndex = 1;
                // Only FileName changes between the two shows. Each OK must give back the file set
                // just before that show, not the one from the earlier run.
                foreach (string name in new[] { "A.nc", "B.nc" })     // the same dialog, as a screen keeps it
                {
                    dialog.FileName = Path.Combine(tmp, name);
                    Timer timer = OnDialog<TouchOpenForm>(form => Click(All(form).OfType<Btn>().First(b => b.Text == "OK")));
                    Assert.Equal(DialogResult.OK, dialog.ShowDialog());
                    timer.Dispose();
                    Assert.Equal(Path.Combine(tmp, name), dialog.FileName);
                }
            }
        }

        [Fact]
        public void FolderDialogGivesBackThePresetFolderOnOk()
        {
            // DialogDefInitDirectory is static, so it is saved here and restored in finally even
            // if an assertion fails.
            string other = Config.DialogDefInitDirectory;
            Config.DialogDefInitDirectory = tmp;                       // where the dialog opens
            try
            {
                using (TouchForm owner = new TouchForm())
                using (FolderBrowserDialogNew dialog = new FolderBrowserDialogNew(owner))
                {
                    foreach (string name in new[] { "backup", "backup2" })   // the same dialog used again
                    {
                        string folder = Path.Combine(tmp, name);
                        Directory.CreateDirectory(folder);
                        // The preset path is the only input, since the action presses OK without
                        // choosing anything.
                        dialog.SelectedPath = folder;
                        Timer timer = OnDialog<TouchOpenForm>(form => Click(All(form).OfType<Btn>().First(b => b.Text == "OK")));
                        Assert.Equal(DialogResult.OK, dialog.ShowDialog());
                        timer.Dispose();
                        Assert.Equal(folder, dialog.SelectedPath);
                    }
                }
            }
            finally
            {
                Config.DialogDefInitDirectory = other;
            }
        }

        [Fact]
        public void ACaptionCutOffDrawsAPathThatStartsWithItsDrive()
        {
            // The test has no assertion. It passes when drawing the shortened caption at 160
            // pixels does not throw.
            using (Form host = new Form { Width = 400, Height = 100 })
            {
                CaptionBar bar = new CaptionBar { Dock = DockStyle.Top, EnableCaptionTextCutoff = true };
                bar.Text = @"C:\NCPrograms\Turning\Shafts\LONGPROGRAMNAME.nc";
                host.Controls.Add(bar);
                host.Show();
                bar.Width = 160;                                         // too narrow for the whole path
                using (System.Drawing.Bitmap shot = new System.Drawing.Bitmap(bar.Width, bar.Height))
                    bar.DrawToBitmap(shot, new System.Drawing.Rectangle(0, 0, shot.Width, shot.Height));
                host.Close();
            }
        }

        [Fact]
        public void TheViewerDrawsItsCurrentRowOnTheSelectionColour()
        {
            string file = Path.Combine(tmp, "PART.nc");
            File.WriteAllText(file, "N10 G0 X10\r\nN20 G1 X20 F100\r\nN30 M30\r\n");
            // The current style is global. It is restored at the end, after the StyleForm below
            // switches it and stores the choice under the test key.
            TStyle style = Display.CurrentStyle;
            using (StyleForm styles = new StyleForm())
                styles.SelectedStyle = 1;   // Blue: white text on the selection's steel blue
            using (Form host = new Form { Width = 600, Height = 400 })
            {
                ViewerWnd viewer = new ViewerWnd { Dock = DockStyle.Fill };
                host.Controls.Add(viewer);
                host.Show();
                viewer.ShowWindow();
                viewer.Comment = file;
                NCTViewer view = Field<NCTViewer>(viewer, "velretorViewer");
                // Loading runs in the background, so the test waits until all three lines are in.
                Assert.True(WaitFor(() => view.Lines != null && view.Lines.Count == 3));
                view.Refresh();
                using (System.Drawing.Bitmap shot = new System.Drawing.Bitmap(view.Width, view.Height))
                {
                    view.DrawToBitmap(shot, new System.Drawing.Rectangle(0, 0, shot.Width, shot.Height));
                    // the current row (the first) is filled in the selection's colour, active or not, behind its text
                    int[] selection = { Display.ColorSelectedBack.ToArgb(), Display.ColorInactiveBack.ToArgb() };
                    int filled = 0;
                    // Only the right half, up to 40 pixels from the edge, and the top half are
                    // sampled. The row fill reaches that far, so matches there come from the
                    // current row's background.
                    for (int x = shot.Width / 2; x < shot.Width - 40; x++)
                        for (int y = 0; y < shot.Height / 2; y++)
                            if (selection.Contains(shot.GetPixel(x, y).ToArgb()))
                                filled++;
                    Assert.True(filled > 500, "pixels in the selection's colour: " + filled);
                }
                viewer.CloseItReally();
                host.Close();
            }
            Display.SetStyle(style);
        }

        /// <summary>Ten steps into the sub program that the viewed line calls (double press) and out again (BackSpace), as the Program > Viewer user steps.</summary>
        [Fact]
        public void TheViewerStepsIntoTheSubProgramAndOutTenTimes()
        {
            // The call "M98 P4711 L4" names O4711.prg in the same folder. The sub program starts
            // with its own O word, and that first line is what each step in checks for.
            string file = Path.Combine(tmp, "MAINV.prg");
            File.WriteAllText(file, "N10 M98 P4711 L4\r\nN20 G1 X10 F100\r\nN30 M30\r\n");
            File.WriteAllText(Path.Combine(tmp, "O4711.prg"), "O4711\r\nN1 G91 X1\r\nN2 M99\r\n");
            using (Form host = new Form { Width = 600, Height = 400 })
            {
                ViewerWnd viewer = new ViewerWnd { Dock = DockStyle.Fill };
                host.Controls.Add(viewer);
                host.Show();
                viewer.ShowWindow();
                viewer.Comment = file;
                NCTViewer view = Field<NCTViewer>(viewer, "velretorViewer");
                Assert.True(WaitFor(() => view.Lines != null && view.Lines.Count == 3));
                // The counters are static and may already hold counts from earlier tests, so only
                // the difference is compared.
                int opened = 0, started = ViewClass.iNrStart, aborted = ViewClass.iNrCatch;
                // Every file opened, going in or coming back out, raises EventOpenChange once, so
                // "opened" counts the readers that must have started.
                view.EventOpenChange += delegate { opened++; };     // each open starts a reader
                for (int step = 0; step < 10; step++)
                {
                    Call(view, "OnDoubleClick", EventArgs.Empty);
                    // strLine keeps its "\r\n" ending, so the comparison includes it.
                    Assert.True(WaitFor(() => view.Lines.Count > 0 && view.Lines[0].strLine == "O4711\r\n"));
                    Call(view, "OnKeyDown", new KeyEventArgs(Keys.Back));
                    Assert.True(WaitFor(() => view.Lines.Count > 0 && view.Lines[0].strLine == "N10 M98 P4711 L4\r\n"));
                }
                // every reader ran, none was aborted: the one replaced stops at its WorkBreak
                Assert.True(WaitFor(() => ViewClass.iNrStart - started == opened), "readers opened " + opened + ", ran " + (ViewClass.iNrStart - started));
                // iNrCatch has not grown, so no reader ended in its catch during the twenty opens.
                Assert.Equal(aborted, ViewClass.iNrCatch);
                viewer.CloseItReally();
                host.Close();
            }
        }

        [Fact]
        public void SelectedStyleBecomesCurrentAndIsStored()
        {
            StyleForm form = new StyleForm();
            // Setting the index both switches Display.CurrentStyle and writes "Style" under the
            // test key, as the next reads show.
            form.SelectedStyle = 3;
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(testKey))
                Assert.Equal(3, Convert.ToInt32(key.GetValue("Style")));
            Assert.Equal(TStyle.TFlatType.Light, Display.CurrentStyle.StyleFlat);
            form.SelectedStyle = 0;
            Assert.Equal(TStyle.TFlatType.Office, Display.CurrentStyle.StyleFlat);
            form.Dispose();
        }

        [Fact]
        public void DisplayPageOkStoresTheSignSetting()
        {
            // The sign setting is global. It is restored at the end, while its registry value goes
            // away with the test key in Dispose.
            bool old = Config.SignBeforValue;
            StyleForm form = new StyleForm();
            // A click changes the CheckState (Mono raises CheckStateChanged only then).
            Field<CheckBox>(form, "checkBoxPosSign").CheckState = old ? CheckState.Unchecked : CheckState.Checked;
            Assert.True(form.Modified);
            // btnDispl_Click stores the value. The registry holds the lowercase strings "true" or
            // "false", not a number, and Modified is cleared after the store.
            Call(form, "btnDispl_Click", form, EventArgs.Empty);
            Assert.Equal(!old, Config.SignBeforValue);
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(testKey))
                Assert.Equal(!old ? "true" : "false", key.GetValue("SignBeforValue"));
            Assert.False(form.Modified);
            Config.SignBeforValue = old;
            form.Dispose();
        }

        [Fact]
        public void ThreadTableWritesThePitchIntoTheCycle()
        {
            G76Form form = new G76Form();
            form.Inputstring = "G76 X20 Z-30 F1.5";
            // G76Form shows itself, so the timer waits for that type rather than TouchOpenForm.
            Timer timer = OnDialog<G76Form>(f =>
            {
                All(f).OfType<ComboBox>().First().SelectedIndex = 2;
                All(f).OfType<ListBox>().First().SelectedItem = "M12";
                Click(All(f).OfType<Btn>().First(b => b.Text == "OK"));
            });
            form.ShowDialog();
            timer.Dispose();
            // Only the F word changes: 1.5 becomes 1.75, the pitch given for M12 from the chosen
            // table. X and Z stay as typed.
            Assert.Equal("G76 X20 Z-30 F1.75", form.OutString);
        }

        [Fact]
        public void AnInchThreadGivesTheThreadPageItsNominalSizeAndBothMinors()
        {
            // The type is loaded from the SELRADOR assembly by name. The "true" argument allows a
            // non-public parameterless constructor.
            object datas = Activator.CreateInstance(Type.GetType("SELRADOR.SubOpData.ThreadPanelInputListItem.ThreadDatas, SELRADOR", true), true);
            var vals = (System.Collections.Generic.SortedList<string, double>)Call(datas, "GetStandardThreadValues", "UNC", "1/2-13", false);
            // Asserted to 3 decimals: 1/2 inch × 25.4 = 12.7 mm. With 13 threads per inch, P =
            // 25.4/13 ≈ 1.954 mm. The expected values fit the usual UN relations: depth 0.61343·P
            // ≈ 1.199, male minor 12.7 − 2·1.199 ≈ 10.303, and female minor 12.7 − 1.0825·P ≈
            // 10.585.
            Assert.Equal(12.7, vals["NominalSize"], 3);
            Assert.Equal(10.303, vals["MaleMinorDiam"], 3);
            Assert.Equal(10.585, vals["FemaleMinorDiam"], 3);
            Assert.Equal(1.199, vals["MaleDepth"], 3);
        }
    }
}
