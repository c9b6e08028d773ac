/*
 * Tests the ladder PLC editor end to end: programs built by placing elements into a never-shown
 * PlcForm are saved, compiled and reopened. Save and open go through reflection-called handlers.
 * An OscilloscopeTests.Answerer fills in the touch file dialog, and the CloseDialogs timer
 * dismisses the compile window and message boxes while collecting their text into seen, which
 * failure messages print. The compiler's output is checked by reading the listing, symbol and
 * summary files that it writes under the test folder. The constructor points Config and the
 * editor's registry folder at a per-test folder and key and restarts the kernel interface, and
 * Dispose restores the captured values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MelbeDor;
using MelbeDor.Elements;
using Microsoft.Win32;
using TelmeDor;
using VELRETORInternal;
using Xunit;

namespace Panel.Tests.MelbeDorTests
{
    /// <summary>
    /// The ladder PLC editor (panel version) against the kernel stand-in: a program built in it is saved to a
    /// .plc through "save as" (the touch save dialog answered by the test), which compiles it to the kernel's
    /// files, and a new editor opens the .plc back equal. Settings go to a registry key of the test.
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class PlcFormTests : IDisposable
    {
        /// <summary>
        /// A per-instance folder receives the .plc and its compiled bin files, and Dispose removes
        /// it recursively.
        /// </summary>
        readonly string tmp = Path.Combine(Path.GetTempPath(), "melbedor_plc_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// These initializers capture the global Config before the constructor changes it; Dispose
        /// writes them back.
        /// </summary>
        readonly RegistryKey rkeyMain = Config.RkeyMain;
        readonly string registryPath = Config.RegistryPathName;
        readonly string pathNameConfig = Config.PathNameConfig;
        readonly string dialogDir = Config.DialogDefInitDirectory;
        readonly bool winOpen = Config.EnableWinOpen;
        /// <summary>
        /// The unique key holds both the settings and the PLCEditor Path value set in the
        /// constructor.
        /// </summary>
        readonly string testKey = @"Software\PanelTests\MelbeDorPlc" + Guid.NewGuid().ToString("N");

        public PlcFormTests()
        {
            Directory.CreateDirectory(tmp);
            Config.RkeyMain = Registry.CurrentUser;
            Config.RegistryPathName = testKey;
            // the touch file dialogs open in the test's folder: the tests answer them with names in it
            Config.DialogDefInitDirectory = tmp;
            Config.EnableWinOpen = false;   // the touch file dialogs, which the tests answer
            // the editor's folder for PLC programs
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(testKey + @"\PLCEditor"))
                key.SetValue("Path", tmp);
            // The configuration folder also points into tmp, with a trailing separator.
            Config.PathNameConfig = tmp + Path.DirectorySeparatorChar;
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", Path.Combine(tmp, "kernel.log"));
            // Closing first makes Init restart the interface with the settings above, even if an
            // earlier test left it open.
            Interface.Close();
            Assert.True(Interface.Init());
        }

        public void Dispose()
        {
            // The kernel is released before its log's folder is deleted.
            Interface.Close();
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", null);
            Config.RkeyMain = rkeyMain;
            Config.RegistryPathName = registryPath;
            Config.DialogDefInitDirectory = dialogDir;
            Config.EnableWinOpen = winOpen;
            Config.PathNameConfig = pathNameConfig;
            // An ArgumentException for a key that does not exist is ignored.
            try { Registry.CurrentUser.DeleteSubKeyTree(testKey); } catch (ArgumentException) { }
            Directory.Delete(tmp, true);
        }

        /// <summary>Closes the compile window and the message boxes that the editor shows modally.</summary>
        static Timer CloseDialogs(List<string> seen)
        {
            // The timer ticks on the thread's message loop, so it still fires while a modal dialog
            // blocks the test's call.
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                // A window is taken if it is visible and either modal or an ErrorBox whose OK
                // button is enabled, and only if it is an ErrorBox or a VELRETORMessageForm; a
                // compile window still working keeps OK disabled and is left alone.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && (f.Modal || (f is ErrorBox && ((ErrorBox)f).ButtonOK.Enabled)) && (f is ErrorBox || f is VELRETORMessageForm)).ToArray())
                {
                    if (f is ErrorBox)
                    {
                        // The compile window's text is kept before OK is clicked, so that compiler
                        // errors show in the failure message.
                        seen.Add(((ErrorBox)f).textBox1.Text);
                        ((ErrorBox)f).ButtonOK.PerformClick();
                    }
                    else
                    {
                        seen.Add(f.Text);
                        f.Close();
                    }
                }
            };
            timer.Start();
            // The caller owns the timer, and disposing it in a using stops the ticks.
            return timer;
        }

        /// <summary>
        /// Places e at column x, row y, and gives it the same index and its name, so grid and
        /// element agree on where it is; e is returned as its own type.
        /// </summary>
        static T Put<T>(LadderDiagramCtrl ladder, int x, int y, T e, string name) where T : LadderElement
        {
            ladder.Elements[x, y] = e;
            e.myIndex = new System.Drawing.Point(x, y);
            e.ElemName = name;
            return e;
        }

        [Fact]
        public void ElementNamedByDoubleTouchIsCompiledWithItsAddressAndMarksTheProgramChanged()
        {
            List<string> seen = new List<string>();
            using (PlcForm editor = new PlcForm(false))
            using (OscilloscopeTests.Answerer dialogs = new OscilloscopeTests.Answerer(seen))
            using (Timer answer = new Timer())
            {
                LadderDiagramCtrl ladder = editor.ActiveLadder;
                // The contact starts without a name, so the double touch has to supply its
                // address.
                Put(ladder, 0, 0, new Opened(ladder), "");
                Put(ladder, 11, 0, new Out(ladder), "0020.00");
                answer.Interval = 50;
                answer.Tick += delegate
                {
                    // The tick answers the element dialog opened by the double touch: it types the
                    // address into the first value box and sets DialogResult OK, which ends the
                    // modal loop.
                    foreach (ElementDialog d in Application.OpenForms.OfType<ElementDialog>().Where(d => d.Visible).ToArray())
                    {
                        d.Values[0].Text = "0012.05";
                        d.DialogResult = DialogResult.OK;
                    }
                };
                answer.Start();
                // This call runs the modal dialog and returns once the timer has answered it.
                ladder.Elements[0, 0].OnDoubleClick();

                Assert.Equal("0012.05", ladder.Elements[0, 0].ElemName);
                // An asterisk at the end of the title marks the program as changed.
                Assert.EndsWith("*", editor.Text);
                // The compile output appears in seen if it fails.
                Assert.True(ladder.Compile(Path.Combine(tmp, "door.plc"), null), string.Join(" | ", seen));
            }
            // The compiler writes its listing into a bin folder next to the .plc, named after the
            // program and its Main part.
            string listing = File.ReadAllText(Path.Combine(tmp, "bin", "door.Main.lst"));
            Assert.Contains("LD 0012.05", listing);
            Assert.Contains("OUT 0020.00", listing);
        }

        // File > Save of a program that the save dialog named ("/door" under Linux) writes it in its folder, not at the root
        [Fact]
        public void FileSaveWritesTheProgramNamedInTheDialogInItsFolder()
        {
            string plc = Path.Combine(tmp, "door.plc");
            List<string> seen = new List<string>();
            using (PlcForm editor = new PlcForm(false))
            using (OscilloscopeTests.Answerer dialog = new OscilloscopeTests.Answerer(seen, "door.plc"))
            using (Timer dialogs = CloseDialogs(seen))
            {
                LadderDiagramCtrl ladder = editor.ActiveLadder;
                Put(ladder, 11, 0, new Out(ladder), "0020.00");
                // Save as names the program door.plc through the dialog, which is answered once.
                OscilloscopeTests.Call(editor, "SaveAsButton_Command");
                Assert.True(dialog.Answered == 1, "the save dialog was not shown; " + string.Join(" | ", seen));
                // The file is deleted, so the check after the block can pass only if the Save
                // below writes it again to the same folder.
                File.Delete(plc);
                Put(ladder, 0, 0, new Opened(ladder), "0012.05");
                OscilloscopeTests.Call(editor, "SaveButton_Command");
            }
            // The failure message lists every file under tmp, which shows where the save went
            // instead.
            Assert.True(File.Exists(plc), string.Join(" | ", seen) + " files: " + string.Join(", ", Directory.GetFiles(tmp, "*", SearchOption.AllDirectories)));
            Assert.Contains("LD 0012.05", File.ReadAllText(Path.Combine(tmp, "bin", "door.Main.lst")));
        }

        // a second compile of the program writes the runtime symbol file again, with the symbols added since
        [Fact]
        public void SecondCompileWritesTheRuntimeSymbolFileAgain()
        {
            string usr = Path.Combine(tmp, "bin", "door.usr.sm");
            List<string> seen = new List<string>();
            using (PlcForm editor = new PlcForm(false))
            using (OscilloscopeTests.Answerer dialog = new OscilloscopeTests.Answerer(seen, "door.plc"))
            using (Timer dialogs = CloseDialogs(seen))
            {
                // Adds the symbol Door for address 0012.05, so that it is written to the runtime
                // symbol file by the first compile.
                editor.PlcProgram.SymbolicView.AddItems("Door", "0012.05", "door closed", "", "", "");
                LadderDiagramCtrl ladder = editor.ActiveLadder;
                Put(ladder, 0, 0, new Opened(ladder), "Door");
                Put(ladder, 11, 0, new Out(ladder), "0020.00");
                OscilloscopeTests.Call(editor, "SaveAsButton_Command");
                Assert.True(dialog.Answered == 1, "the save dialog was not shown; " + string.Join(" | ", seen));
                Assert.True(File.Exists(usr), string.Join(" | ", seen));
                // The symbol Lamp is added only after the first compile, so it can appear in
                // door.usr.sm only if the second compile rewrites the file.
                editor.PlcProgram.SymbolicView.AddItems("Lamp", "0020.01", "lamp on", "", "", "");
                Put(ladder, 11, 0, new Out(ladder), "Lamp");
                OscilloscopeTests.Call(editor, "SaveButton_Command");
            }
            // The symbol file is searched for Lamp as UTF-16 little-endian bytes, 8 bytes for its
            // 4 characters.
            byte[] written = File.ReadAllBytes(usr), lamp = System.Text.Encoding.Unicode.GetBytes("Lamp");
            // Every start offset from 0 to Length minus 8 is tried; a 100-byte file, for example,
            // is checked at offsets 0 to 92.
            Assert.True(Enumerable.Range(0, written.Length - lamp.Length + 1).Any(i => written.Skip(i).Take(lamp.Length).SequenceEqual(lamp)),
                "door.usr.sm lacks Lamp; " + string.Join(" | ", seen));
        }

        [Fact]
        public void ProgramIsSavedCompiledAndOpenedBack()
        {
            string plc = Path.Combine(tmp, "door.plc");
            List<string> seen = new List<string>();
            using (PlcForm editor = new PlcForm(false))
            using (OscilloscopeTests.Answerer dialog = new OscilloscopeTests.Answerer(seen, "door.plc"))
            using (Timer dialogs = CloseDialogs(seen))
            {
                editor.PlcProgram.SymbolicView.AddItems("Door", "0012.05", "door closed", "", "", "");
                LadderDiagramCtrl ladder = editor.ActiveLadder;
                Put(ladder, 0, 0, new Opened(ladder), "Door");
                // A normally closed contact after the first one is expected to compile to ANDN on
                // the next line checked.
                Put(ladder, 1, 0, new Closed(ladder), "0012.06");
                Put(ladder, 11, 0, new Out(ladder), "0020.00");
                ladder.Modified = true;
                OscilloscopeTests.Call(editor, "SaveAsButton_Command");
                Assert.True(dialog.Answered == 1, "the save dialog was not shown; " + string.Join(" | ", seen));
            }
            Assert.True(File.Exists(plc), string.Join(" | ", seen) + " files: " + string.Join(", ", Directory.GetFiles(tmp, "*", SearchOption.AllDirectories)));
            string listing = File.ReadAllText(Path.Combine(tmp, "bin", "door.Main.lst"));
            Assert.Contains("LD 0012.05", listing);
            Assert.Contains("ANDN 0012.06", listing);
            Assert.Contains("OUT 0020.00", listing);
            Assert.True(File.Exists(Path.Combine(tmp, "bin", "door.Main.sm")));
            Assert.True(File.Exists(Path.Combine(tmp, "bin", "door.usr.sm")));
            // The summary written beside the .plc counts the one symbol, Door.
            Assert.Contains("Symbols: 1", File.ReadAllText(Path.Combine(tmp, "door.Summary.txt")));

            using (PlcForm editor = new PlcForm(false))
            using (OscilloscopeTests.Answerer dialog = new OscilloscopeTests.Answerer(seen, "door.plc"))
            using (Timer dialogs = CloseDialogs(seen))
            {
                // A fresh editor opens door.plc through the answered dialog, so the program has to
                // come back from the file alone.
                OscilloscopeTests.Call(editor, "OpenButton_Command");
                Assert.True(dialog.Answered == 1, "the open dialog was not shown; " + string.Join(" | ", seen));
                LadderDiagramCtrl ladder = editor.ActiveLadder;
                Assert.IsType<Opened>(ladder.Elements[0, 0]);
                Assert.Equal("Door", ladder.Elements[0, 0].ElemName);
                Assert.IsType<Closed>(ladder.Elements[1, 0]);
                Assert.IsType<Out>(ladder.Elements[11, 0]);
                // The symbol table is read back with the program, and Door still resolves to its
                // address.
                Assert.Equal("0012.05", editor.PlcProgram.SymbolicView.GetSymb("Door").AddStr);
            }
        }
    }
}
