/*
 * Round-trips the symbolic IO test's signal list through an .ana file: one screen fills row 2 and
 * saves it with its save command, and a second, fresh screen loads the file through its drag-drop
 * handler. The constructor points the registry root, registry path and dialog folder at a
 * per-instance key and temp folder, and switches to the touch dialogs so the test can answer them.
 * It then restarts the program. Dispose puts each changed Config value back and removes the key
 * and the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using ServiceApps;
using TelmeDor;
using VELRETORInternal;
using Xunit;

namespace Panel.Tests.MelbeDorTests
{
    /// <summary>
    /// The symbolic IO test: its list of signals (kind, register, bit; trigger and true ticks) is saved to an
    /// .ana file through its save key (the touch save dialog answered by the test) and dropped on a new screen.
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class SymIOTestTests : IDisposable
    {
        readonly string tmp = Path.Combine(Path.GetTempPath(), "melbedor_sym_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// These Config values are read when the fields are initialised, before the constructor
        /// changes them, and Dispose restores exactly these.
        /// </summary>
        readonly RegistryKey rkeyMain = Config.RkeyMain;
        readonly string registryPath = Config.RegistryPathName;
        readonly string dialogDir = Config.DialogDefInitDirectory;
        readonly bool winOpen = Config.EnableWinOpen;
        /// <summary>
        /// A new GUID for each test instance keeps its saved settings under a key of its own.
        /// </summary>
        readonly string testKey = @"Software\PanelTests\MelbeDorSym" + Guid.NewGuid().ToString("N");

        public SymIOTestTests()
        {
            Directory.CreateDirectory(tmp);
            Config.RkeyMain = Registry.CurrentUser;
            Config.RegistryPathName = testKey;
            Config.DialogDefInitDirectory = tmp;
            Config.EnableWinOpen = false;   // the touch file dialogs, which the tests answer
            Interface.Close();
            ShellTests.ShellStartTests.StartProgram();   // the program's start takes the scope's symbols from the kernel
        }

        public void Dispose()
        {
            Interface.Close();
            Config.RkeyMain = rkeyMain;
            Config.RegistryPathName = registryPath;
            Config.DialogDefInitDirectory = dialogDir;
            Config.EnableWinOpen = winOpen;
            // DeleteSubKeyTree throws ArgumentException when the key was never created, which
            // happens if nothing was written to the registry.
            try { Registry.CurrentUser.DeleteSubKeyTree(testKey); } catch (ArgumentException) { }
            Directory.Delete(tmp, true);
        }

        [Fact]
        public void SignalListIsSavedToAnaAndOpenedBack()
        {
            List<string> shown = new List<string>();
            using (NewSymIOTest screen = new NewSymIOTest())
            using (OscilloscopeTests.Answerer dialog = new OscilloscopeTests.Answerer(shown, "signals.ana"))
            {
                object list = OscilloscopeTests.Field<object>(screen, "analPickBoxes1");
                // Row 2 is used so that row 0 staying at bit index 0 after the load shows that
                // only the saved row was filled.
                PickAndTranslateBox box = OscilloscopeTests.Field<PickAndTranslateBox[]>(list, "Boxes")[2];
                box.SetBitBoxText = "PLC bit";
                box.p1box.Text = "12";
                box.p2box.Text = "5";
                OscilloscopeTests.Field<VELRETORCheckBox[]>(list, "Trigs")[2].Checked = true;
                // The save opens the touch save dialog, which the Answerer answers with
                // signals.ana; the file lands in tmp because tmp is the dialog's start folder.
                OscilloscopeTests.Call(screen, "miSave_Command");
                Assert.True(dialog.Answered == 1, "the save dialog was not shown; " + string.Join(" | ", shown));
            }
            Assert.True(File.Exists(Path.Combine(tmp, "signals.ana")), string.Join(" | ", shown));

            using (NewSymIOTest screen = new NewSymIOTest())
            using (new OscilloscopeTests.Answerer(shown))
            {
                // The second screen starts empty, so every value asserted below came from the
                // file.
                OscilloscopeTests.Call(screen, "OnDragDropPrivate", new string[] { Path.Combine(tmp, "signals.ana") }, 0);
                object list = OscilloscopeTests.Field<object>(screen, "analPickBoxes1");
                PickAndTranslateBox[] boxes = OscilloscopeTests.Field<PickAndTranslateBox[]>(list, "Boxes");
                Assert.Equal("PLC bit", boxes[2].SetBitBoxText);
                // The kind text "PLC bit" set before the save comes back as index 1 of the kind
                // box.
                Assert.Equal(1, boxes[2].GetBitBoxIndex);
                Assert.Equal("12", boxes[2].p1box.Text);
                Assert.Equal("5", boxes[2].p2box.Text);
                Assert.True(OscilloscopeTests.Field<VELRETORCheckBox[]>(list, "Trigs")[2].Checked);
                Assert.Equal(0, boxes[0].GetBitBoxIndex);
            }
            // The list is shared by both Answerers, so this checks that no message was recorded
            // during the save or the load.
            Assert.Empty(shown);
        }
    }
}
