/*
 * Runs a CSV import of the pattern and tool tables on a background thread while a form shows a
 * running log and a progress bar. The constructor creates the thread, the first activation starts
 * it, and ToolCSVImport takes the table save lock, writes a backup, clears the cartridge, tool and
 * pattern tables and then reads a PATTERN_START section followed by a TOOL_START section. Header
 * names are mapped to column positions in a byte array that ImportOnePattern, ImportOneTool and
 * RegisterOneToolToCartridge use to pick fields from each split line. The worker appends to a
 * shared log string through the MessageText and ErrorText setters, which marshal each refresh to
 * the UI thread with Invoke. SetReady ends every path, and closing is refused until the worker has
 * cleared its thread reference.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using AlnoTo;
using System.Text;
using System.Collections.Generic;
using TelmeDor;
using System.Globalization;
using AlnoTo.Direct.ToolManagement;
using System.Threading;
using CalraDor;

namespace VelriMex
{
    /// <summary>
    /// Result dialog for one import run; one instance runs at most one import because its thread
    /// can only be started once.
    /// </summary>
    public class CSV_ExportImport : TouchRealForm
    {
        /// <summary>
        /// Returns the whole accumulated log, including error lines and the final ready text.
        /// </summary>
        public string GetResultText
        {
            get
            {
                return s_text;
            }
        }
        /// <summary>
        /// CSV path to import; it is also compared with the backup path to decide whether a backup
        /// must be written first.
        /// </summary>
        private string filename = "";
        /// <summary>
        /// Latched to true by the ErrorText setter and never reset here, so one error anywhere in
        /// the run suppresses every later "OK" suffix and the no-error line in SetReady.
        /// </summary>
        private bool error;
        /// <summary>
        /// Log text appended on the worker thread and copied into textBox1 on the UI thread by the
        /// invoked refresh methods.
        /// </summary>
        private string s_text;
        private bool Export;
        /// <summary>
        /// True selects ',' as field separator and '.' as decimal separator; false selects ';' and
        /// ','.
        /// </summary>
        private bool UK_Type;
        const string lineend = "\r\n";
        public string GetResultData = "";
        /// <summary>
        /// Created in the constructor, started on first activation and set to null by the worker
        /// when it finishes; OnClosing treats a non-null value as an import that has not ended.
        /// </summary>
        private Thread ImportThread;
        /// <summary>
        /// Guards the single Start call, because a Thread object cannot be started twice.
        /// </summary>
        private bool bThreadRun;
        /// <summary>
        /// Delegates are created once so the worker can pass them to Invoke on every log update and
        /// progress step.
        /// </summary>
        private DelegatedRefresh RefreshMessageInvokeFunc;
        private DelegatedRefresh SetReadyInvokeFunc;
        private ProgressbarMod PrgBarSetActValInv;
        private ProgressbarMod PrgBarSetMaxValInv;
        /// <summary>
        /// When true the form closes itself once the import ends instead of waiting for OK.
        /// </summary>
        public bool AutoClose;

        private IContainer components;
        private TextBox textBox1;
        public ProgressBar progressBar1;
        private Btn OK_btn;

        private delegate void DelegatedRefresh();
        private delegate void ProgressbarMod(int iVal);

        /// <summary>
        /// Builds the dialog and the worker thread without starting it; the import only begins when
        /// the form is first activated.
        /// </summary>
        public CSV_ExportImport(bool iExport, string ifilename, bool iUK_Type)
        {
            // Copies the shared UI culture so the localized log strings match the rest of the
            // application.
            VelriMex_Language.Culture = TelmeDor.Language.Culture;

            InitializeComponent();

            CloseReally = true;
            MoveEnabled = false;



            // Parameters are stored in fields because the worker method reads them after the
            // constructor has returned.
            Export = iExport;
            filename = ifilename;
            UK_Type = iUK_Type;

            OK_btn.SetColors(CalraDor.Display.ColorSelectedText,     CalraDor.Display.ColorSelectedBack,
                             CalraDor.Display.ColorActiveText,       CalraDor.Display.ColorActiveBack,   CalraDor.Display.ColorActiveBorder,
                             CalraDor.Display.ColorInactiveText,     CalraDor.Display.ColorInactiveBack, CalraDor.Display.ColorInactiveBorder);

            // Starting on first activation ensures the window handle exists before the worker
            // calls Invoke, which needs a created handle.
            EventFirstActivated += CSV_ExportImport_EventFirstActivated;
            // Replaces the "Result" title set in InitializeComponent, since InitializeComponent
            // runs earlier.
            Text = "Import tool management tables...";

            RefreshMessageInvokeFunc = RefreshMessageInvoke;
            SetReadyInvokeFunc = SetReady;
            PrgBarSetActValInv = ProgressbarSetValInvoke;
            PrgBarSetMaxValInv = ProgressbarSetMaxValInvoke;
            ImportThread = new Thread(ImportThreadMain);
            ImportThread.Name = "ToolCsvImportThread";
            // OK stays disabled until SetReady runs, so the user cannot dismiss the dialog
            // mid-import.
            OK_btn.Enabled = false;
        }

        /// <summary>
        /// Starts the import once; bThreadRun is set before Start so a second activation event
        /// cannot reach Start again.
        /// </summary>
        private void CSV_ExportImport_EventFirstActivated(Control sender)
        {
            if (ImportThread != null && !bThreadRun)
            {
                bThreadRun = true;
                ImportThread.Start();
            }
        }

        /// <summary>
        /// Vetoes every close while ImportThread is non-null, which covers both a running import
        /// and one not yet started.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (ImportThread != null)
            {
                e.Cancel = true;
            }
            base.OnClosing(e);
        }

        /// <summary>
        /// Worker entry point: runs the whole import, then clears the thread reference so OnClosing
        /// lets the form close.
        /// </summary>
        void ImportThreadMain()
        {
            bThreadRun = true;
            ToolCSVImport(filename, UK_Type);
            bThreadRun = false;
            // Until this line the form refuses to close, so an AutoClose request made before it
            // would be cancelled.
            ImportThread = null;
            if (AutoClose)
            {
                CloseReally = true;
                // Close must run on the UI thread; from the worker it is marshaled with Invoke,
                // which blocks until it has run.
                if (InvokeRequired)
                {
                    Invoke(new System.Action(this.Close));
                }
                else
                {
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Invoked on the UI thread with the reader's byte position; must not exceed the maximum
        /// set from the file length.
        /// </summary>
        private void ProgressbarSetValInvoke(int iVal)
        {
            progressBar1.Value = iVal;
        }

        /// <summary>
        /// Invoked once per import with the file's byte length, so the bar measures bytes consumed,
        /// not lines.
        /// </summary>
        private void ProgressbarSetMaxValInvoke(int iVal)
        {
            progressBar1.Maximum = iVal;
        }

        /// <summary>
        /// Invoked on the UI thread at the end of every import path, failures included; it
        /// finalises the log, fills the bar and enables OK.
        /// </summary>
        public void SetReady()
        {
            if (!error)
            {
                s_text += VelriMex_Language.toolimport_noerror + lineend;
            }
            
            s_text += VelriMex_Language.toolimport_ready;
            textBox1.Text = s_text;
            // Placing the caret at the end and scrolling to it keeps the newest log line visible.
            textBox1.Select(textBox1.Text.Length, 0);
            textBox1.ScrollToCaret();
            progressBar1.Value = progressBar1.Maximum;
            OK_btn.Enabled = true;
            // Closes immediately in AutoClose mode; ImportThreadMain also closes after the import
            // returns.
            if (AutoClose)
            {
                CloseItReally();
            }
        }

        /// <summary>
        /// Runs on the UI thread via Invoke and redraws the whole log, scrolled to its last line.
        /// </summary>
        private void RefreshMessageInvoke()
        {
            textBox1.Text = s_text;
            textBox1.Select(textBox1.Text.Length, 0);
            textBox1.ScrollToCaret();
        }
        /// <summary>
        /// Write-only: each assignment appends to the log and blocks the caller until the UI thread
        /// has redrawn it, so messages appear in order.
        /// </summary>
        public string MessageText
        {
            set
            {
                s_text += value;
                Invoke(RefreshMessageInvokeFunc);
            }
        }
        /// <summary>
        /// Same as MessageText but also marks the run as failed, which changes how later "OK"
        /// suffixes and SetReady behave.
        /// </summary>
        public string ErrorText
        {
            set
            {
                if (!error)
                {
                    error = true;
                }
                s_text += value;
                Invoke(RefreshMessageInvokeFunc);
            }
        }
        

        /// <summary>
        /// Performs the import and returns 0 on completion or -1 on any early failure or exception.
        /// Every failure after the save lock is taken logs an error, releases the lock with
        /// clrToolTblSave, invokes SetReady and returns -1, so the dialog always ends in its ready
        /// state.
        /// </summary>
        public int ToolCSVImport(string filename, bool UK_Type)
        {
            try
            {
                // The save lock is taken first; on this failure it is not released because it was
                // never obtained.
                if (Init.setToolTblSave() != 0)
                {
                    ErrorText = VelriMex_Language.toolimport_error + lineend;
                    Invoke(SetReadyInvokeFunc);
                    return -1;
                }

                string BackupfileName = TelmeDor.Config.PathNameConfig + "ToolBackup.csv";

                
                
                // Importing the backup file itself skips the export, so the file being read is not
                // overwritten by a new backup. The comparison is a plain string match, so another
                // spelling of the same path still counts as different.
                if (filename != BackupfileName)
                {
                    MessageText = VelriMex_Language.toolimport_createbackup + "...";

                    // The export returns 0 on success; on failure the import stops before any
                    // table has been touched.
                    if (ToolGlobal.ToolCSVExport(BackupfileName, false, true) == 0)
                    {
                        MessageText = VelriMex_Language.toolimport_OK + lineend;
                        MessageText = VelriMex_Language.toolimport_backupfile + ": \"" + BackupfileName + "\"\r\n";
                    }
                    else
                    {
                        ErrorText = lineend + VelriMex_Language.toolimport_error + lineend;
                        Init.clrToolTblSave();
                        Invoke(SetReadyInvokeFunc);
                        return -1;
                    }
                }
                else
                {
                    MessageText = VelriMex_Language.toolimport_loadbackup + lineend;
                }




                FileInfo finfo = new FileInfo(filename);
                // The file is decoded with the configured default code page rather than detecting
                // an encoding from the file.
                Encoding enc = Encoding.GetEncoding(Config.EncodingDefault.CodePage);
                // The file is opened before any table is cleared, so a missing or locked file ends
                // the run in the catch block with the tables intact.
                using (StreamReader sr = new StreamReader(new FileStream(filename, FileMode.Open), enc))
                {
                    
                    // The progress maximum is the file length in bytes; BaseStream.Position counts
                    // bytes pulled into the reader's buffer, so the bar advances in buffer-sized
                    // steps ahead of the parsed line.
                    Invoke(PrgBarSetMaxValInv, (int)sr.BaseStream.Length);

                    char separator;
                    NumberFormatInfo format = new NumberFormatInfo();
                    // The separator splits fields; format carries the matching decimal separator
                    // and is handed to ImportOneTool.
                    if (UK_Type)
                    {
                        separator = ',';
                        format.NumberDecimalSeparator = ".";

                    }
                    else
                    {
                        separator = ';';
                        format.NumberDecimalSeparator = ",";
                    }



                    // Maps each logical field to its column position in the file, with 255 meaning
                    // absent. For the tool section the slots are [0] T, [1] Comment, [2]
                    // Cartridge, [3] Pot, [4] Info, [5] Width, [7] LifeState, [8] LifeCount, [9]
                    // LifeMax, [10] LifeNotice, [11] to [14] H, D, G and W index, [15] Spindle,
                    // [16] Feedrate, [17] UserData_1, [18] to [36] UserData_2 to UserData_20, and
                    // [37] RowId.
                    byte[] UsedColumns = new byte[38];
                    // [0] = Number
                    // [1] = Left
                    // [2] = Right
                    // [3] = Up
                    // [4] = Down
                    // [5] = Figure
                    // [37] = RowId


                    MessageText = VelriMex_Language.toolimport_clearcartridgetable + "...";
                    // The three tables are emptied before any row is read, so every row written
                    // later lands in a cleared table.
                    if (CartridgeTable.setCartridgeRow_ReIntiTable() == 0)
                    {
                        MessageText = VelriMex_Language.toolimport_OK + lineend;
                    }
                    else
                    {
                        ErrorText = lineend + VelriMex_Language.toolimport_error + lineend;
                        Init.clrToolTblSave();
                        Invoke(SetReadyInvokeFunc);
                        return -1;
                    }

                    MessageText = VelriMex_Language.toolimport_cleartooltable + "...";
                    // Clearing the tool table is started here and then polled every 250 ms; the
                    // loop ends when ready becomes non-zero or a call returns -1.
                    int ret = Init.setToolRow_ClearTable();
                    ulong ready = 0;
                    while (ready == 0 && ret != -1)
                    {
                        ret = Init.getToolRow_ClearTable(ref ready);
                        if (ret != -1)
                        {
                            Thread.Sleep(250);
                        }
                    }

                    if (ready == 0)
                    {
                        MessageText = VelriMex_Language.toolimport_OK + lineend;
                    }
                    else
                    {
                        ErrorText = lineend + VelriMex_Language.toolimport_error + lineend;
                        Init.clrToolTblSave();
                        Invoke(SetReadyInvokeFunc);
                        return -1;
                    }

                    MessageText = VelriMex_Language.toolimport_clearpatterntable + "...";
                    if (AlnoTo.Direct.ToolManagement.PatternTable.setPattern_InitTable() == 0)
                    {
                        MessageText = VelriMex_Language.toolimport_OK + lineend;
                    }
                    else
                    {
                        ErrorText = lineend + VelriMex_Language.toolimport_error + lineend;
                        Init.clrToolTblSave();
                        Invoke(SetReadyInvokeFunc);
                        return -1;
                    }

                    // Lengths are read after clearing; MaxNumber bounds both the RowId values and
                    // the number of tool lines, and patternTableLength bounds the pattern lines.
                    int MaxNumber = ToolTable.getToolTableLength();
                    int UsedUserData = ToolTable.getNumbUsedUserData();
                    int patternTableLength = AlnoTo.Direct.ToolManagement.PatternTable.getPattern_TableLength();
                    int cartridgeTableLength = CartridgeTable.getCartridgeTableLength();

                    string readLine;
                    // The first line is split with a plain Split, not StringSplit, so quotes are
                    // not removed from markers or header names. On an empty file ReadLine returns
                    // null and Split throws, which ends the run in the catch block after the
                    // tables were cleared.
                    string[] words = sr.ReadLine().Split(separator);
                    if (words.Length != 0)
                    {
                        if (words[0] == "PATTERN_START")
                        {
                            //clear columns
                            for (byte col = 0; col < UsedColumns.Length; col++)
                            {
                                // Every slot starts as 255 so that columns missing from the header
                                // are rejected by DataValid.
                                UsedColumns[col] = 255;
                            }
                            words.Initialize();

                            
                            // The line after PATTERN_START is the pattern header; unknown names
                            // are ignored, and when a name repeats the later column wins.
                            words = sr.ReadLine().Split(separator);
                            MessageText = VelriMex_Language.toolimport_importpatterntable + "...\r\n";
                            for (byte w = 0; w < words.Length; w++)
                            {
                                switch (words[w])
                                {
                                    case "Number":
                                        {
                                            UsedColumns[0] = w;
                                            break;
                                        }
                                    case "Left":
                                        {
                                            UsedColumns[1] = w;
                                            break;
                                        }
                                    case "Right":
                                        {
                                            UsedColumns[2] = w;
                                            break;
                                        }
                                    case "Up":
                                        {
                                            UsedColumns[3] = w;
                                            break;
                                        }
                                    case "Down":
                                        {
                                            UsedColumns[4] = w;
                                            break;
                                        }
                                    case "Figure":
                                        {
                                            UsedColumns[5] = w;
                                            break;
                                        }
                                }
                            }
                            Invoke(PrgBarSetActValInv, (int)sr.BaseStream.Position);

                            // Without a Number column no pattern can be keyed, so the length is
                            // forced to 0 and the row loop is skipped. The line read after this
                            // block is then the first pattern row rather than the line after
                            // PATTERN_END.
                            if (UsedColumns[0] == 255)
                            {
                                ErrorText = "Number " + VelriMex_Language.toolimport_patternscannotload;
                                patternTableLength = 0;
                            }

                            int LineNumber;
                            // Reads at most patternTableLength lines. LineNumber counts every line
                            // read, including the PATTERN_END line.
                            for (LineNumber = 1; LineNumber <= patternTableLength && !sr.EndOfStream; LineNumber++)
                            {
                                // Read next line from file
                                readLine = sr.ReadLine();
                                List<string> readList = new List<string>();
                                StringSplit(readList, readLine, separator, '\"');

                                // check if it is the last line of this propertie
                                if (DataValid(0, readList))
                                {
                                    if (readList[0] == "PATTERN_END")
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        if (patternTableLength <= LineNumber)
                                        {
                                            ErrorText = VelriMex_Language.toolimport_toomuchpatterns;
                                            break;
                                        }
                                    }
                                }
                                //import line;
                                ImportOnePattern(readList, UsedColumns);
                                Invoke(PrgBarSetActValInv, (int)sr.BaseStream.Position);
                            }
                            if (!error)
                            {
                                // Removes the "\r\n" ending the "...\r\n" section message so "OK"
                                // lands on the same line; it is skipped once any error has been
                                // logged, because the log then ends in error text.
                                s_text = s_text.Remove(s_text.Length - 2, 2);
                                MessageText = VelriMex_Language.toolimport_OK + lineend;
                            }
                            // After a break at PATTERN_END, LineNumber points at the marker line,
                            // so subtracting 1 counts the rows before it; for example, 3 rows and
                            // then PATTERN_END at LineNumber 4 report 3.
                            MessageText = VelriMex_Language.toolimport_numbofimportedpattern + ": " + (LineNumber - 1).ToString() + lineend;

                            if (!sr.EndOfStream)
                            {
                                // Reads the line expected to be TOOL_START; at end of file, words
                                // keeps the pattern header line.
                                words = sr.ReadLine().Split(separator);
                            }
                        }
                        else
                        {
                            // When the first line is not PATTERN_START, words still holds that
                            // line, so a file may begin directly with TOOL_START.
                            ErrorText = "PATTERN_START " + VelriMex_Language.toolimport_notfound + lineend;
                        }
                        
                        //clear columns
                        for (byte col = 0; col < UsedColumns.Length; col++)
                        {
                            UsedColumns[col] = 255;
                        }

                        if (words[0] == "TOOL_START")
                        {
                            
                            // The line after TOOL_START is the tool header; each recognised name
                            // stores its position in the slot listed where UsedColumns is
                            // declared.
                            words = sr.ReadLine().Split(separator);
                            MessageText = VelriMex_Language.toolimport_importtooltable + "...\r\n";
                            for (byte w = 0; w < words.Length; w++)
                            {
                                switch (words[w])
                                {
                                    case ("RowId"):
                                        {
                                            UsedColumns[37] = w;
                                            break;
                                        }
                                    case ("T"):
                                        {
                                            UsedColumns[0] = w;
                                            break;
                                        }
                                    case ("Comment"):
                                        {
                                            UsedColumns[1] = w;
                                            break;
                                        }
                                    case ("Cartridge"):
                                        {
                                            UsedColumns[2] = w;
                                            break;
                                        }
                                    case ("Pot"):
                                        {
                                            UsedColumns[3] = w;
                                            break;
                                        }
                                    case ("Info"):
                                        {
                                            UsedColumns[4] = w;
                                            break;
                                        }
                                    case ("Width"):
                                        {
                                            UsedColumns[5] = w;
                                            break;
                                        }
                                    case ("LifeState"):
                                        {
                                            UsedColumns[7] = w;
                                            break;
                                        }
                                    case ("LifeCount"):
                                        {
                                            UsedColumns[8] = w;
                                            break;
                                        }
                                    case ("LifeMax"):
                                        {
                                            UsedColumns[9] = w;
                                            break;
                                        }
                                    case ("LifeNotice"):
                                        {
                                            UsedColumns[10] = w;
                                            break;
                                        }
                                    case ("H_index"):
                                        {
                                            UsedColumns[11] = w;
                                            break;
                                        }
                                    case ("D_index"):
                                        {
                                            UsedColumns[12] = w;
                                            break;
                                        }
                                    case ("G_index"):
                                        {
                                            UsedColumns[13] = w;
                                            break;
                                        }
                                    case ("W_index"):
                                        {
                                            UsedColumns[14] = w;
                                            break;
                                        }
                                    case ("Spindle"):
                                        {
                                            UsedColumns[15] = w;
                                            break;
                                        }
                                    case ("Feedrate"):
                                        {
                                            UsedColumns[16] = w;
                                            break;
                                        }
                                    case ("UserData_1"):
                                        {
                                            UsedColumns[17] = w;
                                            break;
                                        }
                                    default:
                                        {
                                            // Matches UserData_2 to UserData_20 into slots 18 to
                                            // 36. The loop is also bound by the header's column
                                            // count, so a 10-column header can only match
                                            // UserData_2 to UserData_11.
                                            int userdata = 0;
                                            while (2 + userdata <= 20 && userdata < words.Length)
                                            {
                                                if ("UserData_" + (2 + userdata).ToString() == words[w])
                                                {
                                                    UsedColumns[18 + userdata] = w;
                                                    break;
                                                }
                                                userdata++;
                                            }
                                            break;
                                        }
                                }
                            }
                            Invoke(PrgBarSetActValInv, (int)sr.BaseStream.Position);

                        }
                        else
                        {
                            // With TOOL_START missing, every slot stays 255, so the row loop below
                            // stops at its first line because RowId is not valid.
                            ErrorText = "TOOL_START " + VelriMex_Language.toolimport_notfound + lineend;
                            words.Initialize();
                        }
                    }

                    

                    // Read again after the tables were cleared; it limits how many UserData double
                    // columns ImportOneTool writes.
                    int UsedUserData2 = ToolTable.getNumbUsedUserData();

                    int LineNumber2;
                    int linesImported = 0;
                    int registeredCnt = 0;
                    // Reads at most MaxNumber - 1 lines before end of file; StringSplit always
                    // returns at least one element, so readList2[0] exists.
                    for (LineNumber2 = 1; LineNumber2 < MaxNumber && !sr.EndOfStream; LineNumber2++)
                    {
                        // Read next line in the file
                        string readLine2 = sr.ReadLine();
                        List<string> readList2 = new List<string>();
                        StringSplit(readList2, readLine2, separator, '\"');

                        // If the first element is END then this is it
                        // Any confusion will also end this section
                        if ((readList2[0] != null && readList2[0] == "TOOL_END") || readList2.Count < 2 || !DataValid(UsedColumns[37], readList2))
                        {
                            break;
                        }
                        int Row = -1;
                        // RowId must consist of ASCII digits only. A value beyond the int range
                        // throws OverflowException and ends the whole import in the catch block.
                        if (AllNum(readList2[UsedColumns[37]]))
                        {
                            Row = Convert.ToInt32(readList2[UsedColumns[37]]);
                            if (Row < MaxNumber)
                            {
                                // linesImported counts rows handed to ImportOneTool, even if some
                                // fields failed inside it; registeredCnt counts rows for which the
                                // cartridge step returns 0.
                                ImportOneTool(readList2, UsedColumns, Row, format, UsedUserData2);
                                linesImported++;
                                if (RegisterOneToolToCartridge(readList2, UsedColumns, Row) == 0)
                                {
                                    registeredCnt++;
                                }
                            }
                            else
                            {
                                // A RowId at or above the table length stops the remaining tool
                                // lines, whereas a non-numeric RowId only skips its own line.
                                ErrorText = "RowId[" + readList2[UsedColumns[37]] + "] " + VelriMex_Language.toolimport_tooltableindex_greater + lineend;
                                break;
                            }
                        }
                        else
                        {
                            ErrorText = "RowId[" + readList2[UsedColumns[37]] + "] "  + VelriMex_Language.toolimport_notanumber + lineend;
                        }
                        Invoke(PrgBarSetActValInv, (int)sr.BaseStream.Position);
                        
                    }
                    if (!error)
                    {
                        // Same trailing "\r\n" trim as for patterns, again only while no error has
                        // been logged.
                        s_text = s_text.Remove(s_text.Length - 2, 2);
                        MessageText = VelriMex_Language.toolimport_OK + lineend;
                    }
                    
                    MessageText = VelriMex_Language.toolimport_numbofimportedtools + ": " + linesImported.ToString() + lineend;
                    MessageText = VelriMex_Language.toolimport_numbofregisteredtools + ": " + registeredCnt.ToString() + lineend;
                    // The ready state is shown before the save lock is released on the next line.
                    Invoke(SetReadyInvokeFunc);
                }

                Init.clrToolTblSave();

                return 0;
            }
            catch (Exception ex)
            {
                // Any exception, including open, parse and overflow errors, lands here; message,
                // inner message and stack trace are logged, then the dialog is finalised and the
                // lock released.
                ErrorText = ex.Message + lineend;
                if (ex.InnerException != null)
                {
                    ErrorText = " - " + ex.InnerException.Message;
                }
                ErrorText = ex.StackTrace;
                Invoke(SetReadyInvokeFunc);
                Init.clrToolTblSave();

                return -1;
            }
        }

        /// <summary>
        /// Imports one pattern line keyed by its Number field and returns -1 without writing
        /// anything when Number is not all digits. Left, Right, Up and Down are optional; each must
        /// be digits in 0 to 4, and a bad value is logged while the remaining fields are still
        /// written. Figure maps "A" to 0 and "B" to 1, case-sensitively.
        /// </summary>
        private int ImportOnePattern(List<string> LineData, byte[] UsedColumns)
        {
            int PatternNumber = -1;
            // UsedColumns[0] is never 255 here because the caller skips all rows without a Number
            // column, but a line with fewer fields than that position throws and ends the import
            // in the catch block.
            if (AllNum(LineData[UsedColumns[0]]))
            {
                PatternNumber = Convert.ToInt32(LineData[UsedColumns[0]]);
            }
            else
            {
                return -1;
            }



            if (DataValid(UsedColumns[1], LineData))
            {
                if (AllNum(LineData[UsedColumns[1]]))
                {
                    int val = Convert.ToInt32(LineData[UsedColumns[1]]);
                    // Values outside 0 to 4 are logged as out of range and that direction keeps
                    // its cleared value.
                    if (0 <= val && val <= 4)
                    {
                        AlnoTo.Direct.ToolManagement.PatternTable.setPattern_Left(PatternNumber, (byte)val, false);
                    }
                    else
                    {
                        ErrorText = CreatePatternError_OutOfRange("Left", 1, LineData, UsedColumns);
                    }
                }
                else
                {
                    ErrorText = CreatePatternError_Invalid("Left", 1, LineData, UsedColumns);
                }
            }

            if (DataValid(UsedColumns[2], LineData))
            {
                if (AllNum(LineData[UsedColumns[2]]))
                {
                    int val = Convert.ToInt32(LineData[UsedColumns[2]]);
                    if (0 <= val && val <= 4)
                    {
                        AlnoTo.Direct.ToolManagement.PatternTable.setPattern_Right(PatternNumber, (byte)val, false);
                    }
                    else
                    {
                        ErrorText = CreatePatternError_OutOfRange("Right", 2, LineData, UsedColumns);
                    }
                }
                else
                {
                    ErrorText = CreatePatternError_Invalid("Right", 2, LineData, UsedColumns);
                }
            }

            if (DataValid(UsedColumns[3], LineData))
            {
                if (AllNum(LineData[UsedColumns[3]]))
                {
                    int val = Convert.ToInt32(LineData[UsedColumns[3]]);
                    if (0 <= val && val <= 4)
                    {
                        AlnoTo.Direct.ToolManagement.PatternTable.setPattern_Upper(PatternNumber, (byte)val, false);
                    }
                    else
                    {
                        ErrorText = CreatePatternError_OutOfRange("Up", 3, LineData, UsedColumns);
                    }
                }
                else
                {
                    ErrorText = CreatePatternError_Invalid("Up", 3, LineData, UsedColumns);
                }
            }

            if (DataValid(UsedColumns[4], LineData))
            {
                if (AllNum(LineData[UsedColumns[4]]))
                {
                    int val = Convert.ToInt32(LineData[UsedColumns[4]]);
                    if (0 <= val && val <= 4)
                    {
                        AlnoTo.Direct.ToolManagement.PatternTable.setPattern_Lower(PatternNumber, (byte)val, false);
                    }
                    else
                    {
                        ErrorText = CreatePatternError_OutOfRange("Down", 4, LineData, UsedColumns);
                    }
                }
                else
                {
                    ErrorText = CreatePatternError_Invalid("Down", 4, LineData, UsedColumns);
                }
            }

            // Any other text, including lower-case letters, is logged and the figure is left
            // unset.
            if (DataValid(UsedColumns[5], LineData))
            {
                if (LineData[UsedColumns[5]] == "A")
                {
                    AlnoTo.Direct.ToolManagement.PatternTable.setPattern_Figure(PatternNumber, 0, false);
                }
                else if (LineData[UsedColumns[5]] == "B")
                {
                    AlnoTo.Direct.ToolManagement.PatternTable.setPattern_Figure(PatternNumber, 1, false);
                }
                else
                {
                    ErrorText = "Figure data \"" + LineData[UsedColumns[5]] + "\" is not \"A\" or \"B\" at \"Number\" [" + LineData[UsedColumns[0]] + "]\r\n";
                }
            }


            return 0;
        }// [0] = Number, [1] = Left, [2] = Right, [3] = Up, [4] = Down, [5] = Figure
        /// <summary>
        /// Writes every present field of one tool row, logging each failed field and continuing
        /// with the next. A negative setter result is reported as out of range, and text that
        /// cannot be parsed as invalid. Info is parsed first because its bits steer how T and the
        /// Life columns are handled, but it is written last.
        /// </summary>
        private int ImportOneTool(List<string> LineData, byte[] UsedColumns, int Row, NumberFormatInfo format, int UsedUserData)
        {
            int InfoField = ToolTable.getToolRow_Info(Row);
            int InfoFromString = -1;

            // Bit 3 of the row's current Info is cleared and written back at once, even when the
            // line carries no Info column.
            InfoField &= ~(1 << 3);   // Bit 3


            ToolTable.setToolRow_Info(Row, InfoField, false);
            // Without an Info column InfoFromString stays -1, which has every bit set, so the bit
            // tests below act as if bits 0 and 1 were both set.
            if (DataValid(UsedColumns[4], LineData))
            {
                InfoFromString = ToolGlobal.String_ToToolInfo(LineData[UsedColumns[4]]);

            }

            if (DataValid(UsedColumns[0], LineData))
            {
                if (AllNum(LineData[UsedColumns[0]]))
                {
                    // A T of 0 with Info bit 0 set is neither written nor reported; any other
                    // digit-only T goes to setToolRow_Id, and a negative result is logged as out
                    // of range.
                    if (!(Convert.ToInt32(LineData[UsedColumns[0]]) == 0 && ((InfoFromString & 1 << 0) != 0)) &&
    0 > ToolTable.setToolRow_Id(Row, Convert.ToInt32(LineData[UsedColumns[0]]), false))
                    {
                        ErrorText = CreateToolError_OutOfRange("T", 0, LineData, UsedColumns);
                    }
                }
                else
                {
                    ErrorText = CreateToolError_Invalid("T", 0, LineData, UsedColumns);
                }


            }

            if (DataValid(UsedColumns[5], LineData))
            {
                if (AllNum(LineData[UsedColumns[5]]))
                {
                    if (0 > ToolTable.setToolRow_Width(Row, Convert.ToInt32(LineData[UsedColumns[5]]), false))
                    {
                        ErrorText = CreateToolError_OutOfRange("Width", 5, LineData, UsedColumns);
                    }
                }
                else
                {
                    ErrorText = CreateToolError_Invalid("Width", 5, LineData, UsedColumns);
                }
            }

            if (DataValid(UsedColumns[7], LineData))
            {
                if (AllNum(LineData[UsedColumns[7]]))
                {
                    if (0 > ToolTable.setToolRow_LifeState(Row, Convert.ToInt32(LineData[UsedColumns[7]]), false))
                    {
                        ErrorText = CreateToolError_OutOfRange("LifeState", 7, LineData, UsedColumns);
                    }
                }
                else
                {
                    ErrorText = CreateToolError_Invalid("LifeState", 7, LineData, UsedColumns);
                }
            }

            if (DataValid(UsedColumns[8], LineData))
            {
                // Info bit 1 makes the Life fields go through ToolGlobal.ToTimeUInt; otherwise
                // they must be plain digits. uint.MaxValue marks a failed decode, so a literal
                // 4294967295 in digit mode counts as invalid.
                uint data = DecodeTimeData(LineData[UsedColumns[8]], (InfoFromString & (1 << 1)) != 0);
                if (data != uint.MaxValue)
                {
                    if (0 > ToolTable.setToolRow_LifeCount(Row, data, false))
                    {
                        ErrorText = CreateToolError_OutOfRange("LifeCount", 8, LineData, UsedColumns);
                    }
                }
                else
                {
                    ErrorText = CreateToolError_Invalid("LifeCount", 8, LineData, UsedColumns);
                }
            }

            if (DataValid(UsedColumns[9], LineData))
            {
                uint data = DecodeTimeData(LineData[UsedColumns[9]], (InfoFromString & (1 << 1)) != 0);
                if (data != uint.MaxValue)
                {
                    if (0 > ToolTable.setToolRow_LifeMax(Row, data, false))
                    {
                        ErrorText = CreateToolError_OutOfRange("LifeMax", 9, LineData, UsedColumns);
                    }
                }
                else
                {
                    ErrorText = CreateToolError_Invalid("LifeMax", 9, LineData, UsedColumns);
                }
            }

            if (DataValid(UsedColumns[10], LineData))
            {
                uint data = DecodeTimeData(LineData[UsedColumns[10]], (InfoFromString & (1 << 1)) != 0);
                if (data != uint.MaxValue)
                {
                    if (0 > ToolTable.setToolRow_LifeNotice(Row, data, false))
                    {
                        ErrorText = CreateToolError_OutOfRange("LifeNotice", 10, LineData, UsedColumns);
                    }
                }
                else
                {
                    ErrorText = CreateToolError_Invalid("LifeNotice", 10, LineData, UsedColumns);
                }
            }

            if (DataValid(UsedColumns[11], LineData))
            {
                if (AllNum(LineData[UsedColumns[11]]))
                {
                    if (0 > ToolTable.setToolRow_Hindex(Row, Convert.ToInt32(LineData[UsedColumns[11]]), false))
                    {
                        ErrorText = CreateToolError_OutOfRange("H_index", 11, LineData, UsedColumns);
                    }
                }
                else
                {
                    ErrorText = CreateToolError_Invalid("H_index", 11, LineData, UsedColumns);
                }
            }

            if (DataValid(UsedColumns[12], LineData))
            {
                if (AllNum(LineData[UsedColumns[12]]))
                {
                    if (0 > ToolTable.setToolRow_Dindex(Row, Convert.ToInt32(LineData[UsedColumns[12]]), false))
                    {
                        ErrorText = CreateToolError_OutOfRange("D_index", 12, LineData, UsedColumns);
                    }
                }
                else
                {
                    ErrorText = CreateToolError_Invalid("D_index", 12, LineData, UsedColumns);
                }
            }

            if (DataValid(UsedColumns[13], LineData))
            {
                if (AllNum(LineData[UsedColumns[13]]))
                {
                    if (0 > ToolTable.setToolRow_Gindex(Row, Convert.ToInt32(LineData[UsedColumns[13]]), false))
                    {
                        ErrorText = CreateToolError_OutOfRange("G_index", 13, LineData, UsedColumns);
                    }
                }
                else
                {
                    ErrorText = CreateToolError_Invalid("G_index", 13, LineData, UsedColumns);
                }
            }

            if (DataValid(UsedColumns[14], LineData))
            {
                if (AllNum(LineData[UsedColumns[14]]))
                {
                    if (0 > ToolTable.setToolRow_Windex(Row, Convert.ToInt32(LineData[UsedColumns[14]]), false))
                    {
                        ErrorText = CreateToolError_OutOfRange("W_index", 14, LineData, UsedColumns);
                    }
                }
                else
                {
                    ErrorText = CreateToolError_Invalid("W_index", 14, LineData, UsedColumns);
                }
            }

            if (DataValid(UsedColumns[15], LineData))
            {
                if (AllNum(LineData[UsedColumns[15]]))
                {
                    if (0 > ToolTable.setToolRow_SpindleSpeed(Row, Convert.ToInt32(LineData[UsedColumns[15]]), false))
                    {
                        ErrorText = CreateToolError_OutOfRange("Spindle", 15, LineData, UsedColumns);
                    }
                }
                else
                {
                    ErrorText = CreateToolError_Invalid("Spindle", 15, LineData, UsedColumns);
                }
            }

            if (DataValid(UsedColumns[16], LineData))
            {
                // Both ',' and '.' become the current culture's decimal separator before parsing,
                // so "1.5" and "1,5" both parse whatever UK_Type says. Text with grouping such as
                // "1,234.5" ends up with two decimal separators and fails. The rewritten text
                // stays in LineData and appears in any error message.
                LineData[UsedColumns[16]] = LineData[UsedColumns[16]].Replace(',', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                LineData[UsedColumns[16]] = LineData[UsedColumns[16]].Replace('.', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                double dData;
                if (!double.TryParse(LineData[UsedColumns[16]], NumberStyles.Float | NumberStyles.AllowThousands, NumberFormatInfo.CurrentInfo, out dData))
                {
                    ErrorText = CreateToolError_Invalid("Feedrate", 16, LineData, UsedColumns);
                }
                else if (0 > ToolTable.setToolRow_FeedRate(Row, dData, false))
                {
                    ErrorText = CreateToolError_OutOfRange("Feedrate", 16, LineData, UsedColumns);
                }
            }

            // Unlike the other fields, Comment is written even when empty, so an empty cell clears
            // the row's comment.
            if (UsedColumns[1] != 255)
            {
                if (LineData.Count > UsedColumns[1])
                {
                    if (LineData[UsedColumns[1]] != null)
                    {
                        if (0 > ToolTable.setToolRow_NickName(Row, LineData[UsedColumns[1]], false)) ErrorText = "Comment\r\n";
                    }
                }
            }

            if (DataValid(UsedColumns[17], LineData))
            {
                // UserData_1 is decoded as a binary string; it is logged as invalid when decoding
                // fails or when the table reports no user data in use.
                uint data = ToolGlobal.BINString_ToBin(LineData[UsedColumns[17]]);
                if (data != uint.MaxValue && UsedUserData != 0)
                {
                    if (0 > ToolTable.setToolRow_UserBit(Row, (int)data, false))
                    {
                        ErrorText = CreateToolError_OutOfRange("UserData_1", 17, LineData, UsedColumns);
                    }
                }
                else
                {
                    ErrorText = CreateToolError_Invalid("UserData_1", 17, LineData, UsedColumns);
                }
            }

            // UserData_2 onward map to user double index 0 onward, limited by the table's used
            // count and by the 19 slots 18 to 36; parsing follows the Feedrate rules.
            for (int ic = 0; ic < UsedUserData && ic < 19; ic++)
            {
                if (DataValid(UsedColumns[18 + ic], LineData))
                {
                    LineData[UsedColumns[18 + ic]] = LineData[UsedColumns[18 + ic]].Replace(',', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                    LineData[UsedColumns[18 + ic]] = LineData[UsedColumns[18 + ic]].Replace('.', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                    double dData;
                    if (!double.TryParse(LineData[UsedColumns[18 + ic]], NumberStyles.Float | NumberStyles.AllowThousands, NumberFormatInfo.CurrentInfo, out dData))
                    {
                        ErrorText = CreateToolError_Invalid("UserData_" + (ic + 2).ToString(), 18 + ic, LineData, UsedColumns);
                    }
                    else if (0 > ToolTable.setToolRow_UserDouble(Row, ic, dData, false))
                    {
                        ErrorText = CreateToolError_OutOfRange("UserData_" + (ic + 2).ToString(), 18 + ic, LineData, UsedColumns);
                    }
                }
            }

            // The parsed Info replaces the bit-3-cleared value written at the start; without an
            // Info column that earlier value stays.
            if (InfoFromString != -1)
            {
                if (0 > ToolTable.setToolRow_Info(Row, InfoFromString, false))
                {
                    ErrorText = CreateToolError_Invalid("Info", 4, LineData, UsedColumns);
                }
            }

            return 0;
        }

        /// <summary>
        /// Places the tool in a cartridge pot. It returns -1 silently when Cartridge or Pot is
        /// absent, and -1 with a log line when either is not all digits. It returns -2 when
        /// Cartridge or Pot is 0 or T is not in 1 to 99999999. After an insert attempt it returns 0
        /// whatever the insert reported, and any non-zero result is logged.
        /// </summary>
        private int RegisterOneToolToCartridge(List<string> LineData, byte[] UsedColumns, int Row)
        {
            if (DataValid(UsedColumns[2], LineData) && DataValid(UsedColumns[3], LineData))
            {

            }
            else
            {
                return -1;
            }

            if (!AllNum(LineData[UsedColumns[2]]))
            {
                ErrorText = CreateToolError_Invalid("Cartridge", 2, LineData, UsedColumns);
                return -1;
            }


            if (!AllNum(LineData[UsedColumns[3]]))
            {
                ErrorText = CreateToolError_Invalid("Pot", 3, LineData, UsedColumns);
                return -1;
            }

            int CartridgeBigId = Convert.ToInt32(LineData[UsedColumns[2]]);
            int PotID = Convert.ToInt32(LineData[UsedColumns[3]]);
            // A missing or non-numeric T becomes 0, which fails the range test below and yields
            // -2.
            int Tool_T = (DataValid(UsedColumns[0], LineData) && AllNum(LineData[UsedColumns[0]])) ? Convert.ToInt32(LineData[UsedColumns[0]]) : 0;

            if (CartridgeBigId != 0 && PotID != 0 && 0 < Tool_T && Tool_T <= 99999999)
            {
                int RegisteredOK = CartridgeTable.setCartridgeRow_InsertTool(CartridgeBigId, PotID, Row, false);
                if (RegisteredOK == -1)
                {
                    ErrorText = "Invalid CartridgeID[" + LineData[UsedColumns[2]] + "] or PotID[" + LineData[UsedColumns[3]] + "] at Row[" + LineData[0] + "]\r\n";
                }
                else if (RegisteredOK != 0)
                {
                    ErrorText = "Write error(" + RegisteredOK.ToString() + ")at CartridgeID[" + LineData[UsedColumns[2]] + "] or PotID[" + LineData[UsedColumns[3]] + "] at Row[" + LineData[0] + "]\r\n";
                }
            }
            else
            {
                return -2;
            }

            return 0;
        }//Registers one tool if no CSV-content columns are empty, returns 0 if the tool was registered, returns -1 if fields should stay empty, returns -2 if register data invalid
        
        /// <summary>
        /// Splits a line on iSeparator, ignoring separators between text markers; markers toggle
        /// the quoted state and are dropped. For example, a;"b;c";d gives a, b;c and d, and a
        /// doubled marker adds nothing. The last field is always appended, so an empty line gives
        /// one empty element and a trailing separator gives a trailing empty one.
        /// </summary>
        public void StringSplit(List<string> theList, string iString, char iSeparator, char iTextMarker)
        {
            bool inText = false;
            string actual = "";
            for (int c = 0; c < iString.Length; c++)
            {
                if (iString[c] == iSeparator)
                {
                    if (!inText)
                    {
                        theList.Add(actual);
                        actual = "";
                    }
                    else
                    {
                        actual += iString[c].ToString();
                    }
                }
                else
                {
                    if (iString[c] == iTextMarker)
                    {
                        inText = !inText;
                    }
                    else
                    {
                        actual += iString[c].ToString();
                    }
                }
            }
            theList.Add(actual);
        }

        /// <summary>
        /// True only when every character is an ASCII digit; signs, spaces and decimal points fail,
        /// and an empty string returns true, which is why callers check with DataValid first.
        /// </summary>
        public bool AllNum(string txt)
        {
            foreach (char o in txt)
            {
                if ('0' > o || o > '9')
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A field counts as present only if its column was found in the header (not 255), the line
        /// has that many fields and the value is neither null nor empty.
        /// </summary>
        public bool DataValid(byte iField, List<string> iList)
        {
            if (iField != 255 && iField < iList.Count)
            {
                if (iList[iField] != null)
                {
                    if (iList[iField] != "")
                    {
                        return true;
                    }
                }
            }

            return false;
        }//Returns true if the datafield is exist

        /// <summary>
        /// Returns uint.MaxValue on failure: a non-digit string in count mode, or whatever
        /// ToTimeUInt returns in time mode. A digit string beyond the uint range throws
        /// OverflowException.
        /// </summary>
        public uint DecodeTimeData(string iStr, bool TimeCount)
        {
            uint result = uint.MaxValue;
            if (TimeCount)
            {
                result = ToolGlobal.ToTimeUInt(iStr);
            }
            else
            {
                if (AllNum(iStr))
                {
                    result = Convert.ToUInt32(iStr);
                }
            }
            return result;
        }//Decodes string number-data or time-data



        /// <summary>
        /// The pattern messages quote the bad value with its field name and identify the line by
        /// its Number value; the tool messages use the RowId value. Callers only build them after
        /// checking the field with DataValid.
        /// </summary>
        private string CreatePatternError_OutOfRange(string s_field, int i_field, List<string> LineData, byte[] UsedColumns)
        {
            return "\"" + LineData[UsedColumns[i_field]] + "\" " + VelriMex_Language.toolimport_at + " " + s_field + " " + VelriMex_Language.toolimport_column + " Number[" + LineData[UsedColumns[0]] + "] " + VelriMex_Language.toolimport_outofrange + lineend;
        }
        private string CreatePatternError_Invalid(string s_field, int i_field, List<string> LineData, byte[] UsedColumns)
        {
            return "\"" + LineData[UsedColumns[i_field]] + "\" " + VelriMex_Language.toolimport_at + " " + s_field + " " + VelriMex_Language.toolimport_column + " Number[" + LineData[UsedColumns[0]] + "] " + VelriMex_Language.toolimport_invalid + lineend;
        }
        private string CreateToolError_OutOfRange(string s_field, int i_field, List<string> LineData, byte[] UsedColumns)
        {
            return "\"" + LineData[UsedColumns[i_field]] + "\" " + VelriMex_Language.toolimport_at + " " + s_field + " " + VelriMex_Language.toolimport_column + " RowId[" + LineData[UsedColumns[37]] + "] " + VelriMex_Language.toolimport_outofrange + lineend;
        }
        private string CreateToolError_Invalid(string s_field, int i_field, List<string> LineData, byte[] UsedColumns)
        {
            return "\"" + LineData[UsedColumns[i_field]] + "\" " + VelriMex_Language.toolimport_at + " " + s_field + " " + VelriMex_Language.toolimport_column + " RowId[" + LineData[UsedColumns[37]] + "] " + VelriMex_Language.toolimport_invalid + lineend;
        }

        /// <summary>
        /// OK is enabled only by SetReady, so this closes a dialog whose import has already ended.
        /// </summary>
        private void OK_btn_Click(object sender, EventArgs e)
        {
            this.CloseItReally();
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the container-registered controls such as OK_btn, so disposing it
            // releases them with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a read-only multiline log box above the progress bar and the OK button inside
        /// the base form's client panel; HideSelection is off so the caret placed at the end of the
        /// log stays meaningful when the box is not focused.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            textBox1 = new TextBox();
            progressBar1 = new ProgressBar();
            OK_btn = new Btn(components);
            ClientPanel.SuspendLayout();
            SuspendLayout();
            // 
            // captionBar
            // 
            captionBar.Font = new Font("Arial", 10F, FontStyle.Regular);
            captionBar.Size = new Size(446, 22);
            captionBar.Text = "Result";
            // 
            // ClientPanel
            // 
            ClientPanel.Controls.Add(OK_btn);
            ClientPanel.Controls.Add(progressBar1);
            ClientPanel.Controls.Add(textBox1);
            ClientPanel.Size = new Size(446, 284);
            // 
            // textBox1
            // 
            textBox1.Dock = DockStyle.Top;
            textBox1.HideSelection = false;
            textBox1.Location = new Point(0, 0);
            textBox1.Multiline = true;
            textBox1.Name = "textBox1";
            textBox1.ReadOnly = true;
            textBox1.ScrollBars = ScrollBars.Vertical;
            textBox1.Size = new Size(446, 220);
            textBox1.TabIndex = 0;
            // 
            // progressBar1
            // 
            progressBar1.Location = new Point(10, 226);
            progressBar1.Name = "progressBar1";
            progressBar1.Size = new Size(426, 20);
            // 
            // OK_btn
            // 
            OK_btn.BorderColor = SystemColors.ControlLight;
            OK_btn.BorderRounded = true;
            OK_btn.BorderStyle = Btn.tBorderStyle.Single;
            OK_btn.ButtonImage = null;
            OK_btn.ButtonSecondImage = null;
            OK_btn.InactiveBackColor = SystemColors.ControlLight;
            OK_btn.InactiveBorderColor = SystemColors.ControlLight;
            OK_btn.InactiveForeColor = SystemColors.GrayText;
            OK_btn.Location = new Point(187, 256);
            OK_btn.Name = "OK_btn";
            OK_btn.SelectedBackColor = SystemColors.Highlight;
            OK_btn.SelectedForeColor = SystemColors.HighlightText;
            OK_btn.Size = new Size(72, 20);
            OK_btn.StayDown = false;
            OK_btn.TabIndex = 1;
            OK_btn.Text = "OK";
            OK_btn.TransparentImage = false;
            OK_btn.Click += new EventHandler(OK_btn_Click);
            // 
            // CSV_ExportImport
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            AutoScroll = true;
            ClientSize = new Size(450, 310);
            ClientSizeMain = new Size(446, 284);
            Location = new Point(0, 0);
            Name = "CSV_ExportImport";
            SavedBounds = new Rectangle(15, 64, 450, 310);
            Text = "Result";
            ClientPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
        
    }
}
