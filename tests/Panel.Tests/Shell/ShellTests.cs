using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CalraDor;
using TelmeDor;
using VELRETORInternal;
using Xunit;

namespace Panel.Tests.ShellTests
{
    /// <summary>
    /// The program's main window (TORTADEX.SoftKeyForm over the shell TaldaNor.SoftKeyForm) against the
    /// kernel stand-in (stubs/kernel, beside the assemblies).
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class ShellTests : IDisposable
    {
        /// <summary>Where the test's mail server listens: a setting of the test.</summary>
        static readonly string SmtpHost = Environment.GetEnvironmentVariable("SHELL_TEST_SMTP_HOST") ?? "127.0.0.1";

        /// <summary>The program's main window, with its protected jobs reachable.</summary>
        class MainWindow : TORTADEX.SoftKeyForm
        {
            /// <summary>
            /// CreateZipFile extracts the pack into dir. The test
            /// CreateZipFileUnpacksAPackButNothingOutsideItsFolder relies on this.
            /// </summary>
            public bool Unpack(string dir, string pack) { return CreateZipFile(dir, pack); }

            public bool Send(string from, string to, string attachment, string subject, string body, string smtp, int port, ref string errortext)
            {
                // The remaining parameters are fixed to "", null, null and false, so a test
                // supplies only sender, recipient, attachment, subject, body, server and port.
                return SendMailAndFile(from, to, "", attachment, subject, body, smtp, port, null, null, false, ref errortext);
            }
        }

        /// <summary>
        /// Path.Combine is used here, so this folder has no trailing separator, unlike
        /// ShellBackupTests.
        /// </summary>
        readonly string tmp = Path.Combine(Path.GetTempPath(), "shell_" + Guid.NewGuid().ToString("N"));
        readonly string log;
        readonly MainWindow shell;

        /// <summary>
        /// The log variable is set and any old connection closed before MainWindow is built, so the
        /// new window's kernel traffic goes to this test's log.
        /// </summary>
        public ShellTests()
        {
            Directory.CreateDirectory(tmp);
            log = Path.Combine(tmp, "kernel.log");
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", log);
            Interface.Close();
            shell = new MainWindow();
        }

        public void Dispose()
        {
            // CloseReally comes before Dispose, and the interface is closed afterwards, so the
            // next test's shell starts unconnected.
            shell.CloseReally();
            shell.Dispose();
            Interface.Close();
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", null);
            try { Directory.Delete(tmp, true); } catch { }
        }

        [Fact]
        public void ComesUpConnectedToTheKernel()
        {
            Assert.True(shell.InitSuccess);
            Assert.True(Interface.Connected);
            // Request 9901001 in the log means the process registered with the kernel.
            Assert.Contains(File.ReadAllLines(log), l => l.Split(' ')[0] == "9901001"); // the process registered
        }

        [Fact]
        public void AScreensRequestOpensTheScreenItNames()
        {
            shell.Show();
            // The requesting form is disposed right after it fires, so the editor must be owned by
            // the shell and not by the requester.
            using (TouchForm asking = new TouchForm())
                asking.EventNewWindowFire(FormClassEnum.Editor, "", -1, -1, asking, true);

            Control found = null;
            // GetSearchWindow returns true and fills found only when a matching open screen
            // exists.
            Assert.True(shell.GetSearchWindow(FormClassEnum.Editor, "", -1, -1, 0, ref found));
            Assert.IsAssignableFrom<EditorWnd>(found);
            Assert.Contains(found, shell.Controls.Cast<Control>());
            // sized to the window, its text area fills it
            Control text = (Control)typeof(EditorWnd).GetField("velretorEditor", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(found);
            // The editor's text area is read by reflection to check that it is as wide as the
            // shell's client area.
            Assert.Equal(shell.ClientSize.Width, text.Width);

            // asked again, the open screen is reused
            Assert.Same(found, shell.OpenScreen(FormClassEnum.Editor, "", -1, -1, true));
            // Single confirms that the second request reused the editor and did not add one.
            Assert.Single(shell.Controls.OfType<EditorWnd>());
        }

        [Fact]
        public void TheBarShowsAScreensKeysUntilItsCloseKeyClosesIt()
        {
            shell.Show();
            VELRETORFormPanelBase editor = (VELRETORFormPanelBase)shell.OpenScreen(FormClassEnum.Editor, "", -1, -1, true);
            Assert.Same(editor.skeyAllMenu, shell.softkey.Menu);

            Menu.MenuItemCollection keys = editor.mainMenuVELRETOR.MenuItems;
            // The close key is taken as the last item of the screen's menu. Its name is asserted
            // before it is fired.
            VelretorMenuItem close = (VelretorMenuItem)keys[keys.Count - 1];
            Assert.Equal("miCloseOne", close.Name);
            close.Fire();   // as the bar does at a press
            // DoEvents runs the messages queued by the close before the visibility and menu
            // checks.
            Application.DoEvents();
            Assert.False(editor.Visible);
            // Once the editor closes, the bar shows the shell's own menu again.
            Assert.Same(shell.skeyAllMenu, shell.softkey.Menu);

            // an offset table: its own keys on the bar (import, export, undo, ...), its table laid out and filled
            CynoNex.OffsetTableBase table = (CynoNex.OffsetTableBase)shell.OpenScreen(FormClassEnum.WOffTable, "", -1, -1, true);
            Assert.Same(table.skeyAllMenu, shell.softkey.Menu);
            Assert.Same(table.mainMenu, shell.softkey.Menu.ActiveMenu);
            // A non-empty item list shows that the table was filled as well as laid out.
            Assert.NotEmpty(Assert.IsType<DataListView>(table.Controls[0]).Items);
        }

        [Fact]
        public void AnUndoListClosedByItsCloseKeyGivesTheBarBackToTheTableThatOpenedIt()
        {
            shell.Show();
            CynoNex.OffsetTableBase table = (CynoNex.OffsetTableBase)shell.OpenScreen(FormClassEnum.WOffTable, "", -1, -1, true);
            CynoNex.COffset.WoffUndoVal change = new CynoNex.COffset.WoffUndoVal { Type = CynoNex.COffset.UndoType.Woffoffset, Comment = "G54 X" };
            // The entry is added to the static undo list so that the undo key has something to
            // show.
            CynoNex.COffset.WoffToUndoList(change);   // as an edit in the table records it
            try
            {
                // The key's position in the table menu picks the function key. For example, index
                // 2 maps to Keys.F1 + 2, which is F3.
                int key = table.mainMenu.MenuItems.Cast<MenuItem>().ToList().FindIndex(k => k.Text == "Window common undo");
                shell.softkey.OnKeyUp(shell, new KeyEventArgs(Keys.F1 + key));
                // The undo window is read from the static field that the key press sets.
                TouchForm undo = CynoNex.COffset.fwoffundoredo;
                Assert.Same(undo.skeyAllMenu, shell.softkey.Menu);

                Menu.MenuItemCollection keys = undo.mainMenuVELRETOR.MenuItems;
                ((VelretorMenuItem)keys[keys.Count - 1]).Fire();   // its Close key, as the bar fires it
                Application.DoEvents();
                Assert.True(undo.DisposedForm);
                Assert.Same(table.skeyAllMenu, shell.softkey.Menu);   // the table's own keys, not the folders'
            }
            finally
            {
                // The finally block removes the entry from the static list even if an assertion
                // fails, so later tests start with it empty.
                CynoNex.COffset.WoffUndoList.Remove(change);
            }
        }

        static T Field<T>(object o, string name)
        {
            // The lookup is always on EditorWnd, so this helper only serves editor instances.
            return (T)typeof(EditorWnd).GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(o);
        }

        [Fact]
        public void TheEditorSavesAFileOverItselfAndRunsItInTheKernel()
        {
            string prog = Path.Combine(tmp, "PART.prg");
            File.WriteAllText(prog, "N10 G0 X0\r\n");
            shell.Show();
            EditorWnd editor = (EditorWnd)shell.OpenScreen(FormClassEnum.Editor, prog, -1, -1, true);   // as a screen asks for it
            VELRETOREditor text = Field<VELRETOREditor>(editor, "velretorEditor");
            Assert.Contains("N10 G0 X0", text.GetText);

            // The caret is placed at the end of the text, so the inserted line follows N10.
            text.Select(text.TextLength, 0);
            text.TextInsert("N20 M30\r\n");
            Field<VelretorMenuItem>(editor, "miFileSave").Fire();
            // Reading the file from disk shows that the save overwrote the original path.
            Assert.Contains("N20 M30", File.ReadAllText(prog));   // saved over itself at the user's level

            // the stand-in's 0 is not the kernel's 1 (taken): the editor shows why; the test answers the box
            using (System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                // Every 50 ms the timer closes any visible message box, which lets the blocking
                // run call return. Forms are matched by type name.
                answer.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "VELRETORMessageForm" && f.Visible).ToArray())
                        f.Close();
                };
                answer.Start();
                Field<VelretorMenuItem>(editor, "miRunAut").Fire();
            }
            // A line starting with "70102 0 1 " is the SetProgram request for channel 0 in AUTO
            // mode.
            Assert.Contains(File.ReadAllLines(log), l => l.StartsWith("70102 0 1 "));   // Programs.SetProgram: channel 0, AUTO
        }

        [Fact]
        public void TheEditorsInsCoordInsertsThePositionsOfTheAxesChosenInTheCoordinateForm()
        {
            string prog = Path.Combine(tmp, "PART.prg");
            File.WriteAllText(prog, "");
            shell.Show();
            EditorWnd editor = (EditorWnd)shell.OpenScreen(FormClassEnum.Editor, prog, -1, -1, true);
            Field<VelretorMenuItem>(editor, "miInsCoord").Fire();
            // Single requires that the insert key opened exactly one coordinate form.
            VELRETORCoordSelectForm coords = Application.OpenForms.OfType<VELRETORCoordSelectForm>().Single();
            // OnClick raises the Click event as a press would, without needing the form on screen.
            System.Reflection.MethodInfo click = typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            foreach (string button in new[] { "buttonSelect", "buttonOk" })   // Select all, Insert
                click.Invoke(typeof(VELRETORCoordSelectForm).GetField(button, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(coords), new object[] { EventArgs.Empty });
            coords.Close();
            Field<VelretorMenuItem>(editor, "miFileSave").Fire();
            Assert.Equal("X0.000 Y0.000 Z0.000\r\n", File.ReadAllText(prog));   // the channel's axes at the stand-in's positions
        }

        /// <summary>Presses the key of this text in the shell's folder of this text, as the bar fires it.</summary>
        void Press(string folder, string key)
        {
            // First throws if the folder or key text is absent. Items are matched by text, not by
            // position.
            Menu keys = shell.mainMenuVELRETOR.MenuItems.Cast<MenuItem>().First(m => m.Text == folder);
            keys.MenuItems.Cast<VelretorMenuItem>().First(k => k.Text == key).Fire();
            // DoEvents lets the screen that the key opened finish showing before the caller
            // inspects it.
            Application.DoEvents();
        }

        [Fact]
        public void RealTimesWatchKeyPutsTheWatchsKeysOnTheBar()
        {
            shell.Show();
            Press("Diagnostics", "Real time");
            // The key is found by its text in the currently active menu of the bar, not in the
            // shell's menu.
            int key = shell.softkey.Menu.ActiveMenu.MenuItems.Cast<MenuItem>().ToList().FindIndex(k => k.Text == "Watch ablak");
            // The function key is computed from the index, as in the undo test.
            shell.softkey.OnKeyUp(shell, new KeyEventArgs(Keys.F1 + key));     // a Normal key whose command shows the window
            Assert.Contains(shell.softkey.Menu.ActiveMenu.MenuItems.Cast<MenuItem>(), k => k.Text == "Measure");
        }

        [Fact]
        public void TheDiagnosticsKeysWriteTheSystemReportAndReadTheNvram()
        {
            shell.Show();
            string report = Config.PathLogs + "SystemReport.csv";
            // The old report is deleted first, so the assertion reads a file written by this
            // press.
            File.Delete(report);
            using (System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                answer.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "VELRETORMessageForm" && f.Visible).ToArray())
                        f.Close();   // the box that names the report
                };
                answer.Start();
                Press("Diagnostics", "System report");
            }
            Assert.StartsWith("System Report;", File.ReadAllLines(report)[0]);
            // the versions, as TelmeDor's NCversion holds them: the build's (which sets none) and the stand-in kernel's zeros
            Assert.Equal(new[] { "HMI version;0.0.0", "NC version;0.0.0" }, File.ReadAllLines(report).Skip(3).Take(2));

            Press("Diagnostics", "NVRAM");
            // The NVRAM screen is matched by type name and must be the only one of its kind.
            Control nvram = shell.Controls.Cast<Control>().Single(c => c.GetType().Name == "NVRAMForm");
            Assert.True(nvram.Visible);
            // FindAll searches nested containers too, since the Read button need not be a direct
            // child.
            Button read = FindAll(nvram).OfType<Button>().First(b => b.Text == "Read");
            typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(read, new object[] { EventArgs.Empty });
            // A log line starting with "90702 " shows that the Read press reached the kernel.
            Assert.Contains(File.ReadAllLines(log), l => l.StartsWith("90702 "));   // Service.NVRAM.SetReadRequest
        }

        [Fact]
        public void TheToolListsSaveKeySavesAndLeavesItsKeysOnTheBar()
        {
            shell.Show();
            Press("Tools", "Tool list");
            VelriMex.ToolManagement list = shell.Controls.OfType<VelriMex.ToolManagement>().Single();
            Menu keys = shell.softkey.Menu.ActiveMenu;
            // Save's position in the active menu is passed to the bar's private ButtonAction, the
            // same path a key press takes.
            object save = typeof(VelriMex.ToolManagement).GetField("miSave", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(list);
            typeof(SoftKey).GetMethod("ButtonAction", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(shell.softkey, new object[] { keys.MenuItems.IndexOf((MenuItem)save) });   // as the bar's key press runs it
            Assert.True(Directory.Exists(Config.PathToolDatabase));
            // The same menu object stays active, so pressing Save did not open a submenu level.
            Assert.Same(keys, shell.softkey.Menu.ActiveMenu);   // the list's keys stay, no empty level under Save
        }

        /// <summary>Answers the file dialog that this press opens with this file, as the user types it and presses OK.</summary>
        static void AnswerFileDialog(string file, Action press)
        {
            // Each tick fills every visible open dialog and sets its result to OK, which ends its
            // modal loop. The timer is disposed once press returns.
            using (System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                answer.Tick += delegate
                {
                    foreach (TouchOpenForm f in Application.OpenForms.OfType<TouchOpenForm>().Where(f => f.Visible).ToArray())
                    {
                        f.FileName = file;
                        f.DialogResult = DialogResult.OK;
                    }
                };
                answer.Start();
                press();
            }
        }

        [Fact]
        public void TheDriveParamsKeyOpensADriveFileAndSavesAValueTypedIntoTheModelsList()
        {
            shell.Show();
            Press("Diagnostics", "Drive params");
            VELRETORFormPanelBase screen = (VELRETORFormPanelBase)shell.Controls.Cast<Control>().Single(c => c.GetType().Name == "DriveParamForm");
            DataListView list = FindAll(screen).OfType<DataListView>().Single();
            // Before any file is opened, row 1 already shows Max current from the model that ships
            // with the program.
            Assert.Equal("Max current", list.Items[1].SubItems[1].Text);   // the model shipped beside the program

            string file = Path.Combine(tmp, "Axis1.txt");
            // The file is written as tab-separated lines in the format the screen reads: a version
            // line and one parameter, P1:0 with value 6.
            File.WriteAllLines(file, new[] { "#VERSION\t=\t1.0\t;", "P1:0\t=\t6\t;A" });
            Menu.MenuItemCollection keys = screen.mainMenuVELRETOR.MenuItems;
            AnswerFileDialog(file, delegate { ((VelretorMenuItem)keys[0]).Fire(); });   // Open
            // The opened file's value appears in column 2 of the parameter's row.
            Assert.Equal("6", list.Items[1].SubItems[2].Text);

            // typed into the User column, checked as the cell's Return checks it: Max current is unsigned
            System.Reflection.MethodInfo typed = typeof(DataListView).GetMethod("DataCorrect", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, new[] { typeof(string), typeof(int), typeof(int), typeof(int) }, null);
            // The unsigned Max current rejects -5 and accepts 10.
            Assert.False((bool)typed.Invoke(list, new object[] { "-5", 0, 1, 3 }));
            Assert.True((bool)typed.Invoke(list, new object[] { "10", 0, 1, 3 }));
            string saved = Config.PathECATDrv + "Axis2.txt";   // a name in the drive folder, which the dialog shows
            File.Delete(saved);
            AnswerFileDialog(saved, delegate { ((VelretorMenuItem)keys[1]).Fire(); });   // Save
            // The saved line carries the new value 10, followed by the parameter's name and
            // further model data.
            Assert.Contains("P1:0\t=\t10\t;A\tMax current\t8", File.ReadAllLines(saved));
        }

        static System.Collections.Generic.IEnumerable<Control> FindAll(Control c)
        {
            // Walks the tree depth-first, yielding each control before its descendants. A control
            // with no children yields nothing.
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(FindAll(x)));
        }

        [Fact]
        public void TheTimersScreenOpensOnTheBaseDataThatTheStartLoads()
        {
            shell.Show();
            // Opening the timers screen, and its being visible, is the whole check.
            Assert.True(shell.OpenScreen(FormClassEnum.FTTimers, "", -1, -1, true).Visible);
        }

        static void PackEntry(Stream zip, string name, byte[] content)
        {
            // An entry is the name's char count as 4 bytes, each char as 2 bytes, the content
            // length as 4 bytes, then the content. BitConverter writes them in machine byte order.
            // For example, "PROG.nc" with its 11-byte content takes 4 + 14 + 4 + 11 = 33 bytes.
            zip.Write(BitConverter.GetBytes(name.Length), 0, 4);
            foreach (char c in name)
                zip.Write(BitConverter.GetBytes(c), 0, 2);
            zip.Write(BitConverter.GetBytes(content.Length), 0, 4);
            zip.Write(content, 0, content.Length);
        }

        [Fact]
        public void CreateZipFileUnpacksAPackButNothingOutsideItsFolder()
        {
            string pack = Path.Combine(tmp, "backup.pack");
            using (FileStream file = File.Create(pack))
            using (GZipStream zip = new GZipStream(file, CompressionMode.Compress))
            {
                PackEntry(zip, "PROG.nc", Encoding.ASCII.GetBytes("N10 G0 X0\r\n"));
                PackEntry(zip, "sub/TOOLS.txt", Encoding.ASCII.GetBytes("T1 D10\r\n"));
                // This entry's name climbs out of the target folder. The output folder is tmp/out,
                // so it would resolve to tmp/outside.txt.
                PackEntry(zip, "../outside.txt", Encoding.ASCII.GetBytes("no"));
            }
            string dir = Path.Combine(tmp, "out");

            Assert.True(shell.Unpack(dir, pack));

            Assert.Equal("N10 G0 X0\r\n", File.ReadAllText(Path.Combine(dir, "PROG.nc")));
            Assert.Equal("T1 D10\r\n", File.ReadAllText(Path.Combine(dir, "sub", "TOOLS.txt")));
            // The nested entry is restored under sub, while nothing is written beside the output
            // folder.
            Assert.False(File.Exists(Path.Combine(tmp, "outside.txt")));
        }

        [Fact]
        public void SendMailRefusesAnEmptyRecipient()
        {
            string errortext = "";
            Assert.False(shell.Send("panel@example.com", "", null, "s", "b", SmtpHost, 25, ref errortext));
            // With no recipient the send returns false, and errortext names the Send to field
            // after the incorrect-data text.
            Assert.Equal(CommonText.TextIncorrectData + ": Send to", errortext);
        }

        [Fact]
        public void SendMailDeliversTheMailAndItsFile()
        {
            // As in StoreMailSettings, port 0 takes a free port, and the client is given the
            // listener's actual port.
            TcpListener server = new TcpListener(IPAddress.Parse(SmtpHost), 0);
            server.Start();
            string received = null;
            Thread serve = new Thread(() => received = ServeOneMail(server));
            serve.Start();
            string attachment = Path.Combine(tmp, "report.txt");
            File.WriteAllText(attachment, "cycle time 12 s");

            string errortext = "";
            bool sent = shell.Send("panel@example.com", "service@example.com", attachment, "Panel report", "see file",
                SmtpHost, ((IPEndPoint)server.LocalEndpoint).Port, ref errortext);
            // The join waits up to 10 seconds for the server thread before the listener is stopped
            // and the dialogue is checked.
            serve.Join(10000);
            server.Stop();

            Assert.True(sent, errortext);
            Assert.Contains("RCPT TO:<service@example.com>", received);
            Assert.Contains("Subject: Panel report", received);
            // The file name appearing in the dialogue shows that the attachment was part of the
            // mail.
            Assert.Contains("report.txt", received);
        }

        /// <summary>A minimal SMTP server: takes one mail and returns the whole dialogue from the client.</summary>
        static string ServeOneMail(TcpListener server)
        {
            StringBuilder got = new StringBuilder();
            using (TcpClient client = server.AcceptTcpClient())
            using (NetworkStream net = client.GetStream())
            using (StreamReader reader = new StreamReader(net, Encoding.ASCII))
            using (StreamWriter writer = new StreamWriter(net, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
            {
                // Sends the greeting before reading, since the client waits for it before its
                // first command.
                writer.WriteLine("220 localhost");
                bool data = false;
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    got.AppendLine(line);
                    // Inside DATA, every line is only recorded until a lone "." ends the message.
                    // The server then answers 250 and goes back to reading commands.
                    if (data)
                    {
                        if (line == ".")
                        {
                            data = false;
                            writer.WriteLine("250 OK");
                        }
                        continue;
                    }
                    // The command is the first four characters, uppercased. A shorter line is
                    // compared whole, so a blank line gets the 250 answer.
                    string cmd = line.Length >= 4 ? line.Substring(0, 4).ToUpperInvariant() : line;
                    if (cmd == "DATA")
                    {
                        data = true;
                        writer.WriteLine("354 go on");
                    }
                    else if (cmd == "QUIT")
                    {
                        writer.WriteLine("221 bye");
                        // The dialogue ends at QUIT, or earlier when the client closes and
                        // ReadLine returns null. Only one client is ever accepted.
                        break;
                    }
                    else
                        writer.WriteLine("250 OK");
                }
            }
            return got.ToString();
        }
    }
}
