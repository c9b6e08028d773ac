using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using VelriMex;
using VELRETORInternal;
using Xunit;

namespace Panel.Tests.VelriMexTests
{
    /// <summary>
    /// The tool management's jobs as its screens run them: the tool list exported as CSV and a tool CSV imported into
    /// the kernel's table (CSV_ExportImport), an edit of one tool (SingleToolEdit), and the tool list refusing edits while
    /// the kernel protects it. The kernel stand-in's log (KERNEL_STANDIN_LOG) shows the requests.
    /// </summary>
    [Collection("AlnoTo kernel")]
    public class ToolManagementTests : IDisposable
    {
        /// <summary>
        /// libdl's dlopen is used to load libNCTpthreadIO.so from the folder of the assembly that
        /// holds Interface.
        /// </summary>
        [DllImport("libdl.so.2")]
        static extern IntPtr dlopen(string file, int mode);

        /// <summary>
        /// The static constructor runs once, before the first test of this class touches Interface.
        /// </summary>
        static ToolManagementTests()
        {
            // CodeBase is a URI; LocalPath turns it into a file path.
            string dir = Path.GetDirectoryName(new Uri(typeof(Interface).Assembly.CodeBase).LocalPath);
            dlopen(Path.Combine(dir, "libNCTpthreadIO.so"), 0x102);
        }

        /// <summary>
        /// xUnit creates a new instance per test, so each test has its own log and CSV path.
        /// </summary>
        readonly string log = Path.Combine(Path.GetTempPath(), "tool_" + Guid.NewGuid().ToString("N") + ".log");
        readonly string csv = Path.Combine(Path.GetTempPath(), "tool_" + Guid.NewGuid().ToString("N") + ".csv");

        public ToolManagementTests()
        {
            // The log path is set first, then Interface is closed, so Init starts from a closed
            // interface even if an earlier test left it open.
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", log);
            Interface.Close();
            Assert.True(Interface.Init());
        }

        public void Dispose()
        {
            // The protect flag is static and one test sets it, so it is cleared for the tests
            // after it.
            AlnoTo.Common.State.NCAccessProtect[5] = false;
            Interface.Close();
            Environment.SetEnvironmentVariable("KERNEL_STANDIN_LOG", null);
            File.Delete(log);
            File.Delete(csv);
        }

        string[] Log() { return File.Exists(log) ? File.ReadAllLines(log) : new string[0]; }

        /// <summary>Closes the touch message boxes that a screen shows and keeps their texts.</summary>
        static Timer CloseMessageBoxes(System.Collections.Generic.List<string> texts)
        {
            // Polls every 100 ms and matches forms by type name; the ToArray snapshot is taken
            // because Close changes OpenForms during the loop.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "VELRETORMessageForm" && f.Visible).ToArray())
                {
                    // Joins the texts of all nested controls with '|', so tests can search the
                    // message with Contains.
                    texts.Add(string.Join("|", All(f).Select(c => c.Text)));
                    f.Close();
                }
            };
            timer.Start();
            // The caller disposes the timer to stop polling.
            return timer;
        }

        static System.Collections.Generic.IEnumerable<Control> All(Control root)
        {
            foreach (Control c in root.Controls)
            {
                yield return c;
                foreach (Control d in All(c))
                    yield return d;
            }
        }

        [Fact]
        public void TheToolListIsExportedAsCsvWhileTheKernelHoldsIt()
        {
            // A return of 0 is the success this test expects.
            Assert.Equal(0, ToolGlobal.ToolCSVExport(csv, true, false));
            string[] rows = File.ReadAllLines(csv);
            // Layout: PATTERN_START first, a TOOL_START section whose next row is the column
            // header, and TOOL_END as the last line.
            Assert.Equal("PATTERN_START,", rows[0]);
            int tool = Array.IndexOf(rows, "TOOL_START,");
            Assert.True(tool > 0);
            Assert.StartsWith("RowId,T,Cartridge,Pot,Info,Width,LifeState,LifeCount,LifeMax,LifeNotice,", rows[tool + 1]);
            Assert.Equal("TOOL_END,", rows.Last());
            // the table is locked for saving (80001) before it is read and released (80002) after
            string[] ids = Log().Select(l => l.Split(' ')[0]).ToArray();
            // The first 80001 must exist and the last 80002 must come after it.
            Assert.True(Array.IndexOf(ids, "80001") >= 0 && Array.LastIndexOf(ids, "80002") > Array.IndexOf(ids, "80001"));
        }

        [Fact]
        public void AnEditIsRefusedWhileTheKernelProtectsTheToolTable()
        {
            var texts = new System.Collections.Generic.List<string>();
            using (ToolManagement form = new ToolManagement())
            using (Timer boxes = CloseMessageBoxes(texts))
            {
                AlnoTo.Common.State.NCAccessProtect[5] = true;
                // The grid's validation handler is called directly with a null sender, the value
                // "12" and zero for id, row and column; the box it shows is closed by the timer.
                typeof(ToolManagement).GetMethod("dataListViewTool_ValidatingData", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(form, new object[] { null, "12", 0, 0, 0, new CancelEventArgs() });
            }
            // The refusal's message is shown and no setToolRow_Id request is sent.
            Assert.Contains(texts, t => t.Contains(AlnoTo.Language.AccessPlc05_TLTAB));
            Assert.DoesNotContain(Log(), l => l.StartsWith("80121 "));
        }
    
        [Fact]
        public void AToolEditedInSingleToolEditReachesTheKernel()
        {
            // Channel 1 is set up as a used mill channel; empty channel slots get new objects, so
            // code reading any channel finds one.
            AlnoTo.Parameters.Params.InitVariablesOnly();                 // a mill channel 1
            AlnoTo.Parameters.Params.ArrayChannelsUsed[0] = true;
            for (int i = 0; i < AlnoTo.Parameters.Params.Channel.Length; i++)
                AlnoTo.Parameters.Params.Channel[i] = AlnoTo.Parameters.Params.Channel[i] ?? new AlnoTo.Parameters.Params.Ch();
            AlnoTo.Parameters.Params.Channel[0].Used = true;
            AlnoTo.Parameters.Params.Channel[0].Type = AlnoTo.Parameters.Params.FormTypeEnum.Mill;
            AlnoTo.Channel.ModalInfo.Init();
            // Opened for tool row 1, the row the log lines below name.
            using (SingleToolEdit form = new SingleToolEdit(1, null))
            {
                Field<Control>(form, "ToolType").Text = "12";
                Field<Control>(form, "Spindle").Text = "1500";
                // SendData is called directly; an empty result string means it reported no error.
                string ret = (string)typeof(SingleToolEdit).GetMethod("SendData", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
                Assert.Equal("", ret);
            }
            // setToolRow_Id (80121) and setToolRow_SpindleSpeed (80133) of row 1, with the mutex
            Assert.Contains(Log(), l => l.StartsWith("80121 1 12"));
            Assert.Contains(Log(), l => l.StartsWith("80133 1 1500"));
        }

        [Fact]
        public void AddToolOnAnEmptyPotTakesTheTypedToolType()
        {
            Interface.Close();
            TORTADEX.SoftKeyForm shell = new TORTADEX.SoftKeyForm();
            try
            {
                shell.Show();
                // Opens the tool table through the shell and selects row 5.
                SimpleToolTable table = (SimpleToolTable)shell.OpenScreen(TelmeDor.FormClassEnum.SimpleToolTable, "", -1, -1, true);
                Field<TelmeDor.DataListView>(table, "dataListViewAll").CurrentRowIndex = 5;   // pot 1 / 4 (after spindle and standby)
                bool typeOpen = false;
                // The add command shows the edit form modally, so this timer finds it, records
                // whether the type box is writable, types 7 and presses OK.
                Timer edit = new Timer { Interval = 100 };
                edit.Tick += delegate
                {
                    SingleToolEdit form = Application.OpenForms.OfType<SingleToolEdit>().FirstOrDefault(f => f.Visible);
                    if (form == null)
                        return;
                    // Stopped first so the tick acts only once.
                    edit.Stop();
                    typeOpen = !Field<TextBoxBase>(form, "ToolType").ReadOnly;             // the box takes typing
                    Field<Control>(form, "ToolType").Text = "7";
                    typeof(SingleToolEdit).GetMethod("OK_Button_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, EventArgs.Empty });
                };
                edit.Start();
                // Blocks until the edit form closes; the timer is stopped afterwards in case the
                // form never showed.
                typeof(SimpleToolTable).GetMethod("miAddNewTool_Command", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(table, null);
                edit.Stop();
                Assert.True(typeOpen);
                Assert.Contains(Log(), l => l.StartsWith("80121 1 7"));                   // setToolRow_Id: the new tool's row 1 takes type 7
                Assert.Contains(Log(), l => l.StartsWith("80316 4 1"));                   // setCartridgeRow_ToolRowId: and stands in pot 4
            }
            finally
            {
                // Closes and disposes the shell even when an assertion fails.
                shell.CloseReally();
                shell.Dispose();
            }
        }

        /// <summary>Runs the import of the tool CSV the way the import dialog does and gives back its result text.</summary>
        string Import(string text, bool comma)
        {
            File.WriteAllText(csv, text);
            Directory.CreateDirectory(TelmeDor.Config.PathNameConfig);          // the backup of the table goes there first
            using (CSV_ExportImport dlg = new CSV_ExportImport(false, csv, comma))
            {
                // Reading Handle creates the dialog's window handle although the dialog is never
                // shown.
                IntPtr handle = dlg.Handle;
                // The import must return 0; its result text is read afterwards.
                Assert.Equal(0, dlg.ToolCSVImport(csv, comma));
                return dlg.GetResultText;
            }
        }

        [Fact]
        public void AToolCsvIsImportedIntoTheKernelsTable()
        {
            // Semicolon separated, because comma is false. Each expected prefix below ends in a
            // space, so "80121 1 12" cannot match "80121 1 120".
            string result = Import("TOOL_START;\r\nRowId;T;Info;Width;LifeState;LifeCount;LifeMax;Spindle;Comment\r\n"
                + "1;12;UENCV;3;1;5;100;1500;\"Drill\"\r\nTOOL_END;\r\n", false);
            string[] lines = Log();
            // setToolRow_Id, _Width, _LifeState, _LifeCount, _LifeMax (counted: info "UENCV" = valid), _SpindleSpeed, _Info of row 1, without the mutex
            foreach (string l in new[] { "80121 1 12", "80128 1 3", "80126 1 1", "80123 1 5", "80124 1 100", "80133 1 1500", "80127 1 1" })
                Assert.Contains(lines, x => x.StartsWith(l + " "));
            Assert.Contains(lines, x => x.StartsWith("80122 1 "));                   // the nickname
            // No invalid-value marker and exactly one imported tool.
            Assert.DoesNotContain(VelriMex_LanguageText("toolimport_invalid"), result);
            Assert.Contains(VelriMex_LanguageText("toolimport_numbofimportedtools") + ": 1", result);
        }

        [Fact]
        public void AnImportLineWithABadValueIsRefusedWithItsMessage()
        {
            // "x3" in the Width column of row 4 is refused: no Width request (80128) and a message
            // naming value, column and RowId.
            string result = Import("TOOL_START,\r\nRowId,T,Width\r\n4,12,x3\r\nTOOL_END,\r\n", true);
            Assert.DoesNotContain(Log(), l => l.StartsWith("80128 "));
            Assert.Contains("\"x3\" " + VelriMex_LanguageText("toolimport_at") + " Width " + VelriMex_LanguageText("toolimport_column") + " RowId[4] "
                + VelriMex_LanguageText("toolimport_invalid"), result);
        }

        [Fact]
        public void AnUnreadableFeedrateIsReportedAndTheNextToolIsStillImported()
        {
            // Row 4's bad Feedrate is reported, yet row 5's line is still sent.
            string result = Import("TOOL_START,\r\nRowId,T,Feedrate\r\n4,12,x\r\n5,13,100\r\nTOOL_END,\r\n", true);
            Assert.Contains("\"x\" " + VelriMex_LanguageText("toolimport_at") + " Feedrate " + VelriMex_LanguageText("toolimport_column") + " RowId[4] "
                + VelriMex_LanguageText("toolimport_invalid"), result);
            Assert.Contains(Log(), l => l.StartsWith("80121 5 13 "));                // setToolRow_Id of the next line's row 5
        }

        [Fact]
        public void TheLastUserDataColumnDoesNotTakeTheRowIdsPlace()
        {
            // the columns as the export writes them with 20 user data: UserData_2 to UserData_20 are the 19 user doubles
            string header = "RowId;T;" + string.Join(";", Enumerable.Range(2, 19).Select(u => "UserData_" + u));
            // The row has 21 fields: 4, 12, 18 empty ones, then 7 in UserData_20. The 7 must not
            // become the row id.
            Import("TOOL_START;\r\n" + header + "\r\n4;12" + new string(';', 18) + ";7\r\nTOOL_END;\r\n", false);
            Assert.Contains(Log(), l => l.StartsWith("80121 4 12 "));                // setToolRow_Id of row 4, the RowId column
            Assert.DoesNotContain(Log(), l => l.StartsWith("80121 7 "));
        }

        static string VelriMex_LanguageText(string name)
        {
            // Reads the screens' texts from the non-public static properties of VelriMex_Language,
            // so expectations follow the current language.
            return (string)typeof(ToolGlobal).Assembly.GetType("VelriMex.VelriMex_Language")
                .GetProperty(name, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        }

        [Fact]
        public void TheInfoBitsChosenInTheBitDialogReachTheKernel()
        {
            // Starting bits 0x01; setting Bit1 adds 0x02, giving the 3 expected in the log.
            using (BitSelectionForm dlg = new BitSelectionForm(0x01, 3))        // row 3: valid, life counted
            {
                Field<RadioButton>(dlg, "Bit1_State1").Checked = true;          // life counted as time
                typeof(BitSelectionForm).GetMethod("OK_button_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dlg, new object[] { null, EventArgs.Empty });
            }
            // setToolRow_Info (80127) of row 3: bits 0 and 1, with the mutex
            Assert.Contains(Log(), l => l.StartsWith("80127 3 3 "));
        }

        /// <summary>Picks the "empty" entry of the tool selection for cartridge row 7 (magazine 1, pocket 3).</summary>
        void PickEmptyForRow7(System.Collections.Generic.List<string> texts)
        {
            // The timer exists before the dialog, so message boxes shown during the pick are
            // closed and recorded.
            using (Timer boxes = CloseMessageBoxes(texts))
            using (NCT_SelectionForm dlg = new NCT_SelectionForm(7, 1, 3))
            {
                bool refreshed = false;
                // Set when refreshRowevent is raised; it must be raised whether the pick is
                // carried out or refused.
                dlg.refreshRowevent += delegate { refreshed = true; };
                ListBox list = Field<ListBox>(dlg, "ToolListBox");
                // Index 0 is the list's "empty" entry.
                list.SelectedIndex = 0;
                typeof(NCT_SelectionForm).GetMethod("ToolListBox_SelectedValueChanged", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dlg, new object[] { list, EventArgs.Empty });
                Assert.True(refreshed);
            }
        }

        [Fact]
        public void EmptyingAPocketFromTheToolSelectionReachesTheKernel()
        {
            // No used channels, so the edit-mode check of the next test does not hold the pick
            // back.
            AlnoTo.Parameters.Params.NumbOfUsedChannels = 0;
            PickEmptyForRow7(new System.Collections.Generic.List<string>());
            // setCartridgeRow_ToolRowId of cartridge row 7: tool row 0, with the mutex
            Assert.Contains(Log(), l => l.StartsWith("80316 7 0 "));
        }

        [Fact]
        public void ThePocketIsNotChangedWhileAUsedChannelIsNotInEditMode()
        {
            AlnoTo.Parameters.Params.InitVariablesOnly();
            for (int i = 0; i < AlnoTo.Parameters.Params.Channel.Length; i++)
                AlnoTo.Parameters.Params.Channel[i] = AlnoTo.Parameters.Params.Channel[i] ?? new AlnoTo.Parameters.Params.Ch();
            AlnoTo.Parameters.Params.Channel[0].Used = true;
            AlnoTo.Channel.State.Init();
            // Channel 0 is used but not in edit mode, and one channel counts as used.
            AlnoTo.Channel.State.ChMemState[0].Edit = 0;
            AlnoTo.Parameters.Params.NumbOfUsedChannels = 1;
            var texts = new System.Collections.Generic.List<string>();
            try { PickEmptyForRow7(texts); }
            finally { AlnoTo.Parameters.Params.NumbOfUsedChannels = 0; }
            // The edit-mode warning is shown and no pocket request (80316) is sent.
            Assert.Contains(texts, t => t.Contains(VelriMex_LanguageText("warning_just_edit_mode")));
            Assert.DoesNotContain(Log(), l => l.StartsWith("80316 "));
        }

        [Fact]
        public void ANumberTypedIntoTheToolListReachesTheKernelAndALetterIsRefused()
        {
            var texts = new System.Collections.Generic.List<string>();
            // The main form is saved so finally can put it back.
            TelmeDor.NCTSoftKeyForm mainBefore = TelmeDor.Config.MainForm;
            using (TelmeDor.NCTSoftKeyForm host = new TelmeDor.NCTSoftKeyForm { Width = 800, Height = 600 })
            using (ToolManagement form = new ToolManagement())
            using (Timer boxes = CloseMessageBoxes(texts))
            try
            {
                TelmeDor.Config.MainForm = host;                    // the main window that shows the screen
                host.Show();
                form.Show();
                Application.DoEvents();
                TelmeDor.DataListView list = Field<TelmeDor.DataListView>(form, "dataListViewTool");
                // a tap on the tool type (column 0) of the second row opens the list's number box
                BindingFlags hidden = BindingFlags.Instance | BindingFlags.NonPublic;
                // x is column 0's start plus 5; y is heightMain plus one and a half lines, the
                // middle of the second row. Example: heightMain 24 and lineHeight 20 give y = 54.
                int x = (int)typeof(TelmeDor.DataListView).GetMethod("GetItemLocation", hidden).Invoke(list, new object[] { 0 }) + 5;
                int line = (int)typeof(TelmeDor.DataListView).GetField("lineHeight", hidden).GetValue(list);
                int y = (int)typeof(TelmeDor.DataListView).GetField("heightMain", hidden).GetValue(list) + line + line / 2;
                // Looked up on Control, but virtual dispatch reaches the grid's overrides.
                foreach (string m in new[] { "OnMouseDown", "OnMouseUp" })
                    typeof(Control).GetMethod(m, hidden).Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
                typeof(Control).GetMethod("OnClick", hidden).Invoke(list, new object[] { EventArgs.Empty });
                Assert.Equal(new[] { 1, 0 }, new[] { list.CurrentRowIndex, list.CurrentColIndex });
                TelmeDor.NumericTextBox box = list.Controls.OfType<TelmeDor.NumericTextBox>().Single(t => t.Name == "textbox");
                Assert.True(box.Enabled);
                // Deleting the log leaves only the requests made by the typed entry.
                File.Delete(log);
                // keys as the list gets them: 3 opens the box with it, x is refused, Enter takes the value
                typeof(Control).GetMethod("OnKeyDown", hidden).Invoke(list, new object[] { new KeyEventArgs(Keys.D3) });
                typeof(Control).GetMethod("OnKeyPress", hidden).Invoke(list, new object[] { new KeyPressEventArgs('3') });
                KeyPressEventArgs letter = new KeyPressEventArgs('x');
                // The box marks the letter Handled, so it is refused.
                typeof(Control).GetMethod("OnKeyPress", hidden).Invoke(box, new object[] { letter });
                Assert.True(letter.Handled);
                // Return on the box takes the typed 3 into the cell.
                typeof(Control).GetMethod("OnKeyDown", hidden).Invoke(box, new object[] { new KeyEventArgs(Keys.Return) });
                form.Close();
            }
            finally { TelmeDor.Config.MainForm = mainBefore; }
            // No message box may have appeared.
            Assert.Empty(texts);
            // setToolRow_Id (80121) of tool row 2: type 3
            Assert.Contains(Log(), l => l.StartsWith("80121 2 3 "));
        }

        // On a desktop whose default font is larger than 10 pt (here the Mono theme's, which the forms take) the tool
        // table opens with its lists in 10.5 pt bold.
        [Fact]
        public void SimpleToolTableOpensOnADesktopWithALargeDefaultFont()
        {
            // Mono's ThemeEngine keeps its theme in a static field; its base type's private
            // default_font is replaced by 11 pt and restored in finally.
            object theme = typeof(Control).Assembly.GetType("System.Windows.Forms.ThemeEngine").GetField("theme", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            FieldInfo defaultFont = theme.GetType().BaseType.GetField("default_font", BindingFlags.Instance | BindingFlags.NonPublic);
            object before = defaultFont.GetValue(theme);
            defaultFont.SetValue(theme, new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 11f));
            try
            {
                using (SimpleToolTable table = new SimpleToolTable())
                {
                    System.Drawing.Font font = Field<TelmeDor.DataListView>(table, "dataListViewAll").Font;
                    // The list must be 10.5 pt bold despite the larger default.
                    Assert.Equal(10.5f, font.Size);
                    Assert.True(font.Bold);
                }
            }
            finally { defaultFont.SetValue(theme, before); }
        }

        static T Field<T>(object target, string name)
        {
            // Reads an instance field, public or not, by name; a wrong name makes GetField return
            // null and the call throws.
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }
    }
}
