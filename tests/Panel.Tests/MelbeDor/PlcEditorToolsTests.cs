/*
 * Tests the PLC editor's Find and Replace, Compare window and Messages, M codes and Keyboard
 * pages, each on a PlcForm that is never shown. Ladder elements are placed straight into the grid
 * with Put. Handlers are reached through OscilloscopeTests.Call and Field, which use reflection.
 * Modal windows are answered by an OscilloscopeTests.Answerer or by a test's own timer. The
 * constructor points the global Config at a fresh folder and registry key and restarts the kernel
 * interface, and Dispose puts everything back, so every test starts from the same empty state.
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
using RaldeRex;
using TelmeDor;
using VELRETORInternal;
using Xunit;

namespace Panel.Tests.MelbeDorTests
{
    /// <summary>
    /// The PLC editor's tools against the kernel stand-in: Find and Replace with the Find window's default options,
    /// the Compare window, and the Messages, M codes and Keyboard pages kept in the .plc project.
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class PlcEditorToolsTests : IDisposable
    {
        /// <summary>
        /// The GUID suffix gives each test instance its own folder, so no test reads files that
        /// another one left; Dispose deletes it with all its contents.
        /// </summary>
        readonly string tmp = Path.Combine(Path.GetTempPath(), "melbedor_tools_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Field initializers run before the constructor body, so these capture the global Config
        /// values before the constructor overwrites them, and Dispose restores exactly these.
        /// </summary>
        readonly RegistryKey rkeyMain = Config.RkeyMain;
        readonly string registryPath = Config.RegistryPathName;
        readonly string pathNameConfig = Config.PathNameConfig;
        readonly string dialogDir = Config.DialogDefInitDirectory;
        readonly bool winOpen = Config.EnableWinOpen;
        /// <summary>
        /// The unique suffix keeps each test's settings apart from the real ones and from other
        /// tests; Dispose deletes the whole key tree.
        /// </summary>
        readonly string testKey = @"Software\PanelTests\MelbeDorTools" + Guid.NewGuid().ToString("N");
        /// <summary>
        /// The Answerer records here the text of every message box it closes; the tests treat any
        /// entry as a failure.
        /// </summary>
        readonly List<string> shown = new List<string>();

        public PlcEditorToolsTests()
        {
            Directory.CreateDirectory(tmp);
            Config.RkeyMain = Registry.CurrentUser;
            Config.RegistryPathName = testKey;
            Config.DialogDefInitDirectory = tmp;    // the touch file dialogs, answered with names in it
            Config.EnableWinOpen = false;
            // The configuration folder also moves into tmp, with a trailing separator, so files
            // written under it are removed with tmp.
            Config.PathNameConfig = tmp + Path.DirectorySeparatorChar;
            // The kernel log goes into tmp, so Dispose removes it with the folder.
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", Path.Combine(tmp, "kernel.log"));
            // The interface is closed first so that Init starts it again under the settings above,
            // even if an earlier test left it open; a failed Init fails the test during
            // construction.
            Interface.Close();
            Assert.True(Interface.Init());
        }

        public void Dispose()
        {
            // The kernel is closed before the folder holding its log is deleted below.
            Interface.Close();
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", null);
            Config.RkeyMain = rkeyMain;
            Config.RegistryPathName = registryPath;
            Config.DialogDefInitDirectory = dialogDir;
            Config.EnableWinOpen = winOpen;
            Config.PathNameConfig = pathNameConfig;
            // DeleteSubKeyTree throws ArgumentException when the key was never created, for
            // example when no setting was written; that case is ignored.
            try { Registry.CurrentUser.DeleteSubKeyTree(testKey); } catch (ArgumentException) { }
            Directory.Delete(tmp, true);
        }

        /// <summary>
        /// Puts e into grid cell (x, y), where x is the column and y the row, and gives the element
        /// the same index, so the grid and the element agree on its place. It also sets the name
        /// and returns e typed as T. For example, Put(ladder, 0, 2, …) places a contact in column 0
        /// of row 2.
        /// </summary>
        static T Put<T>(LadderDiagramCtrl ladder, int x, int y, T e, string name) where T : LadderElement
        {
            ladder.Elements[x, y] = e;
            e.myIndex = new System.Drawing.Point(x, y);
            e.ElemName = name;
            return e;
        }

        [Fact]
        public void AnAddressIsFoundAndReplacedWithTheFindWindowsDefaultOptions()
        {
            using (PlcForm editor = new PlcForm(false))
            using (new OscilloscopeTests.Answerer(shown))
            {
                LadderDiagramCtrl ladder = editor.ActiveLadder;
                // This first contact has a different address, so Find has to pass over it to reach
                // the one in row 2.
                Put(ladder, 0, 0, new Opened(ladder), "0012.05");
                LadderElement third = Put(ladder, 0, 2, new Opened(ladder), "0010.03");
                // The form is never shown, so its Load never runs; OnLoad is called directly to
                // apply the default options checked on the next line.
                FindAndReplaceForm find = new FindAndReplaceForm(editor);     // as the editor's Find opens it
                OscilloscopeTests.Call(find, "OnLoad", EventArgs.Empty);
                Assert.True(OscilloscopeTests.Field<CheckBox>(find, "MatchWholeBox").Checked && OscilloscopeTests.Field<CheckBox>(find, "SplitBox").Checked);

                OscilloscopeTests.Field<ComboBox>(find, "FindWhatBox").Text = "0010.03";
                // Find marks the element it found as the ladder's YellowFocused, which must be the
                // contact in row 2, not the one in row 0.
                OscilloscopeTests.Call(find, "FindButton_Click", null, EventArgs.Empty);
                Assert.Same(third, ladder.YellowFocused);
                OscilloscopeTests.Field<NumericTextBox>(find, "ReplaceWithBox").Text = "0010.04";
                // Replace renames the focused element, so the address found above becomes 0010.04.
                OscilloscopeTests.Call(find, "ReplceButton_Click", null, EventArgs.Empty);
                // The form was created outside a using and never shown, so it is disposed here
                // before the check.
                find.Dispose();
                Assert.Equal("0010.04", third.ElemName);
            }
            Assert.Empty(shown);    // no "Err22": not found
        }

        [Fact]
        public void CompareIsClosedByEscAndTheEditorStays()
        {
            using (PlcForm editor = new PlcForm(false))
            using (Timer esc = new Timer())
            {
                // The timer tick is the only code that runs while the modal Compare window is
                // open. The first visible tick sends Esc, and any later tick closes the window so
                // that the modal call below still returns.
                CompareForm compare = null;
                int escs = 0;
                esc.Interval = 100;
                esc.Tick += delegate
                {
                    // The window is searched for once and then kept, so later ticks still check
                    // the same one after it has closed.
                    compare = compare ?? Application.OpenForms.OfType<CompareForm>().FirstOrDefault(f => f.Visible);
                    if (compare == null || compare.IsDisposed || !compare.Visible)
                        return;
                    // On the first visible tick escs goes from 0 to 1 and Esc is sent. If the
                    // window is still open on a later tick, escs reaches 2 and the assert on it
                    // fails.
                    if (escs++ > 0)
                    {
                        compare.Close();    // Esc left it open
                        return;
                    }
                    // Esc pressed on the compared ladder (the focused control), as the window gets the key from it
                    object[] key = { Message.Create(compare.Handle, 0x100, (IntPtr)Keys.Escape, IntPtr.Zero) };   // WM_KEYDOWN
                    // ProcessKeyMessage is protected on Control, so reflection calls it on the
                    // compared ladder. The key then passes through that control's own handling
                    // before it reaches the window.
                    typeof(Control).GetMethod("ProcessKeyMessage", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(OscilloscopeTests.Field<Control>(compare, "ladder"), key);
                };
                esc.Start();
                OscilloscopeTests.Call(editor, "miCompare_Command");    // shown modal: returns when it is closed
                // Exactly one tick acted, which means the single Esc closed the window.
                Assert.Equal(1, escs);
                Assert.False(editor.IsDisposed);
            }
        }

        // Run > Start locks the pages while it compiles and unlocks them: the row typed last stays
        [Fact]
        public void TheLastRowOfTheMessagesMCodesAndKeyboardStaysAfterStart()
        {
            // These field names are the editor's three PlcMessageView pages, each of which holds a
            // grid.
            string[] pages = { "plcMessageView1", "mCodesView1", "newKeyboard" };
            using (PlcForm editor = new PlcForm(false))
            using (OscilloscopeTests.Answerer dialog = new OscilloscopeTests.Answerer(shown, Path.Combine(tmp, "door.plc")))
            using (Timer compiled = new Timer())
            {
                compiled.Tick += delegate      // the compile window of the save and of the start, closed when done
                {
                    // A compile window is clicked only once its OK button is enabled, which is the
                    // cue that the work it shows has finished.
                    foreach (ErrorBox box in Application.OpenForms.OfType<ErrorBox>().Where(f => f.Visible && f.ButtonOK.Enabled).ToArray())
                        box.ButtonOK.PerformClick();
                };
                compiled.Start();
                foreach (string page in pages)
                {
                    DataGridView grid = OscilloscopeTests.Field<DataGridView>(OscilloscopeTests.Field<PlcMessageView>(editor, page), "grid");
                    // Adds a row whose first cell is "7" and whose second cell holds the page
                    // text.
                    grid.Rows.Add("7", page + " text");
                    grid.CurrentCell = grid.Rows[grid.NewRowIndex].Cells[0];    // where the Return after the typed row leaves it
                }
                OscilloscopeTests.Call(editor, "SaveAsButton_Command");     // named, so that Start asks nothing
                OscilloscopeTests.Call(editor, "startButton_Command");
                // Only the save asked for a file name, so Start ran without a dialog.
                Assert.True(dialog.Answered == 1, string.Join(" | ", shown));
                foreach (string page in pages)
                {
                    DataGridView grid = OscilloscopeTests.Field<DataGridView>(OscilloscopeTests.Field<PlcMessageView>(editor, page), "grid");
                    // The placeholder new row is left out, so only the typed row is compared, and
                    // its first cell must still be "7".
                    Assert.Equal(new[] { "7" }, grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells[0].Value));
                }
            }
        }

        [Fact]
        public void MessagesMCodesAndKeyboardTextsAreSavedWithTheProgramAndOpenedBack()
        {
            string[] pages = { "plcMessageView1", "mCodesView1", "newKeyboard" };
            using (PlcForm editor = new PlcForm(false))
            using (OscilloscopeTests.Answerer dialog = new OscilloscopeTests.Answerer(shown, Path.Combine(tmp, "door.plc")))
            using (Timer compiled = new Timer())
            {
                compiled.Tick += delegate      // the compile window of the save, closed when done
                {
                    foreach (ErrorBox box in Application.OpenForms.OfType<ErrorBox>().Where(f => f.Visible && f.ButtonOK.Enabled).ToArray())
                        box.ButtonOK.PerformClick();
                };
                compiled.Start();
                LadderDiagramCtrl ladder = editor.ActiveLadder;
                Put(ladder, 0, 0, new Opened(ladder), "0012.05");
                Put(ladder, 11, 0, new Out(ladder), "0020.00");
                // Marks the ladder as changed, as an edit in the editor would, before the save.
                ladder.Modified = true;
                foreach (string page in pages)
                    OscilloscopeTests.Field<DataGridView>(OscilloscopeTests.Field<PlcMessageView>(editor, page), "grid").Rows.Add("7", page + " text");
                OscilloscopeTests.Call(editor, "SaveAsButton_Command");
                Assert.True(dialog.Answered == 1, string.Join(" | ", shown));
            }
            // A second editor starts empty and must get everything back from the .plc file alone.
            // Its open dialog is answered with the same path.
            using (PlcForm editor = new PlcForm(false))
            using (OscilloscopeTests.Answerer dialog = new OscilloscopeTests.Answerer(shown, Path.Combine(tmp, "door.plc")))
            {
                OscilloscopeTests.Call(editor, "OpenButton_Command");
                Assert.True(dialog.Answered == 1, string.Join(" | ", shown));
                foreach (string page in pages)
                {
                    DataGridViewRow row = OscilloscopeTests.Field<DataGridView>(OscilloscopeTests.Field<PlcMessageView>(editor, page), "grid").Rows[0];
                    // Both cells of the first row must come back: the number and the page's text.
                    Assert.Equal(new object[] { "7", page + " text" }, new[] { row.Cells[0].Value, row.Cells[1].Value });
                }
            }
        }
    }
}
