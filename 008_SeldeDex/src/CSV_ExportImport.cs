/*
 * Imports a pallet table from a CSV file on a worker thread while a touch dialog shows a running
 * log and a progress bar. The constructor builds the thread and the UI delegates, and the first
 * activation of the window starts the thread, which runs ToolCSVImport. That method calls
 * setPalletTblSave, writes a backup unless the backup itself is being loaded, checks the
 * PALLET_START marker, clears the table, maps header names to column slots and hands each data row
 * to ImportOnePallet. Log text builds up in s_text through MessageText and ErrorText, which
 * refresh the text box on the UI thread via Invoke, and SetReady closes the log and enables OK.
 */
using AlnoTo.Direct.PalletManagement;
using PalletLib = AlnoTo.Direct.PalletManagement.PalletTable;
using TelmeDor;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CalraDor;

namespace SeldeDex
{
    /// <summary>
    /// Dialog that both runs and displays the import; the worker thread writes only to s_text and
    /// the error flag, and every control change goes through Invoke onto the UI thread.
    /// </summary>
    public class CSV_ExportImport : TouchRealForm
    {
        // Boolean für einen aufgetretenen Fehler
        private bool error;
        // String für den Status des Exports/Imports
        private string s_text;
        // Boolean für den Typ des Vorgangs
        private bool Export;
        // Boolean für UK Type
        private bool UK_Type;
        // String wird auf LineEnd gesetzt, um eine neue Zeile bzw. Enter anzufangen.
        private const string lineend = "\r\n";

        // Diverse Thread-Klassen
        private Thread ImportThread;
        /// <summary>
        /// Delegate that copies s_text into the text box; MessageText and ErrorText invoke it after
        /// each append.
        /// </summary>
        private DelegatedRefresh RefreshMessageInvokeFunc;
        /// <summary>
        /// Delegate for SetReady, invoked once at the end of each import path, whether it succeeds
        /// or fails.
        /// </summary>
        private DelegatedRefresh SetReadyInvokeFunc;
        /// <summary>
        /// Sets the progress bar value from the worker thread; it is fed the stream position in
        /// bytes.
        /// </summary>
        private ProgressbarMod PrgBarSetActValInv;
        /// <summary>
        /// Sets the progress bar maximum from the worker thread; it is fed the file length in
        /// bytes.
        /// </summary>
        private ProgressbarMod PrgBarSetMaxValInv;

        /// <summary>
        /// Parameterless signature used with Control.Invoke for text refresh and completion.
        /// </summary>
        private delegate void DelegatedRefresh();
        /// <summary>
        /// Single-int signature used with Control.Invoke for the progress bar setters.
        /// </summary>
        private delegate void ProgressbarMod(int iVal);

        #region own implementations
        // String ist der Rückgabewert der Textbox, welcher als ToolImport-Ergebnis angezeigt wird
        public string GetResultText
        {
            // Holds the whole log, including the ready text once SetReady has run; read before
            // that, it is still incomplete.
            get
            {
                // Returns the accumulated text as is, which is null if nothing has been appended
                // yet.
                return s_text;
            }
        }

        /// <summary>
        /// Checked only in SetReady, so it must be set before the worker thread finishes to have
        /// any effect.
        /// </summary>
        public bool AutoClose = false;

        /// <summary>
        /// Leere File-Deklaration für die Import-Datei
        /// </summary>
        private string filename = "";

        /// <summary>
        /// String mit allen verfügbaren Pallets
        /// </summary>
        public string GetResultData = "";

        #endregion
        #region engine

        // Konstruktor für den Fenster-Aufruf
        public CSV_ExportImport(bool iExport, string ifilename, bool iUK_Type)
        {
            // Culture abholen
            SeldeDex_Language.Culture = TelmeDor.Language.Culture;

            // Initialisierungen
            InitializeComponent();

            // True wird in der übergeordneten Klasse benötigt (siehe Klasse TouchRealForm)
            CloseReally = true;

            // not moveable
            MoveEnabled = false;

            // Variablen werden zugewiesen
            this.Export = iExport;
            // The file name and UK_Type are stored here because the thread entry point takes no
            // arguments and reads them from fields.
            this.filename = ifilename;
            this.UK_Type = iUK_Type;

            // Optische Anpassungen (Farben werden zugewiesen)
            OK_btn.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);

            // Zuordnungen der Delegate-Instanzierungen zu ihren Funktionen
            EventFirstActivated += CSV_ExportImport_EventFirstActivated;

            // Überschriften im Fenster, bzw fenster Statusleiste gesetzt
            Text = "Import pallet database...";

            // CreateDelegate-Initialisierungen
            RefreshMessageInvokeFunc = RefreshMessageInvoke;
            // The delegate fields are assigned before the thread exists, so the worker can never
            // Invoke a null delegate.
            SetReadyInvokeFunc = SetReady;
            PrgBarSetActValInv = ProgressbarSetValInvoke;
            PrgBarSetMaxValInv = ProgressbarSetMaxValInvoke;

            // Thread-Initialisierungen
            this.ImportThread = new Thread(this.ImportThreadMain);
            // The thread is created but not started; it starts only on first activation.
            ImportThread.Name = "PalletCsvImportThread";

            // OK-Button ausgrauen
            OK_btn.Enabled = false;
        }

        /// <summary>
        /// Wenn Fenster das erste Mal aktiviert wird
        /// </summary>
        private void CSV_ExportImport_EventFirstActivated(System.Windows.Forms.Control sender)
        {
            // Starting here rather than in the constructor means the window and its handle exist
            // before the worker calls Invoke, which needs a handle.
            this.ImportThread.Start();
        }

        /// <summary>
        /// Thread entry point; it discards ToolCSVImport's return code, so results reach the user
        /// only through the log text.
        /// </summary>
        private void ImportThreadMain()
        {
            this.ToolCSVImport(this.filename, this.UK_Type);
        }

        /// <summary>
        /// Runs on the UI thread; the value must lie within the bar's current Minimum and Maximum
        /// or ProgressBar throws.
        /// </summary>
        private void ProgressbarSetValInvoke(int iVal)
        {
            this.progressBar1.Value = iVal;
        }

        /// <summary>
        /// Runs on the UI thread and is called once, before any value is set, with the file length.
        /// </summary>
        private void ProgressbarSetMaxValInvoke(int iVal)
        {
            this.progressBar1.Maximum = iVal;
        }

        /// <summary>
        ///  wird von der Delegatefunktion aufgerufen
        /// </summary>
        public void SetReady()
        {
            // Beim letzten Durchlauf die Hauptvariable ergänzen
            if (!this.error)
            {
                // Adds the no-error line only when neither ErrorText nor the catch block has set
                // the error flag during the run.
                s_text = s_text + SeldeDex_Language.palletimport_noerror + lineend;
            }

            // Endwert in die Variable Zuordnen und in der textBox1 anzeigen
            s_text += SeldeDex_Language.palletimport_ready;
            // The full text is reassigned rather than appended, so the box always matches s_text
            // exactly.
            this.textBox1.Text = this.s_text;

            // Scrollbar bis zum Ende runterscrollen
            this.textBox1.Select(this.textBox1.Text.Length, 0);
            // Putting the caret at the end and scrolling keeps the last log line visible in the
            // multiline box.
            this.textBox1.ScrollToCaret();

            // Progressbar bis zum Ende durchlaufen lassen
            progressBar1.Value = progressBar1.Maximum;

            // OK-Button wieder aktivieren
            OK_btn.Enabled = true;

            // Fenster automatisch schließen
            if (this.AutoClose)
            {
                // Fenster schließen
                this.CloseItReally();
            }
        }


        /// <summary>
        /// RefreshMessage is the message-refresh for the textbox
        /// </summary>
        private void RefreshMessageInvoke()
        {
            // Textblock und Scrollbar anpassen
            this.textBox1.Text = this.s_text;
            // Moves the caret to the end after each refresh so the newest line stays in view while
            // the import runs.
            this.textBox1.Select(this.textBox1.Text.Length, 0);
            this.textBox1.ScrollToCaret();
        }

        /// <summary>
        /// Klasse TextBoxMessage
        /// </summary>
        public string MessageText
        {
            // Write-only: each assignment appends to the log rather than replacing it, then
            // refreshes the display synchronously.
            set
            {
                s_text += value;
                // Invoke blocks the worker until the UI thread has redrawn the text, so log lines
                // appear in order.
                this.Invoke(RefreshMessageInvokeFunc);
            }
        }

        /// <summary>
        /// Klasse TextBoxError
        /// </summary>
        public string ErrorText
        {
            // Write-only like MessageText, but it also marks the run as failed; the flag is never
            // reset within one dialog.
            set
            {
                // Bei Fehlern, wird Export/Import abgebrochen
                if (!error)
                {
                    // Once set, this flag stops SetReady from adding its no-error line and stops
                    // the success branch from trimming the trailing line end.
                    error = true;
                }
                s_text += value;
                this.Invoke(RefreshMessageInvokeFunc);
            }
        }

        /// <summary>
        /// Methode, um eine existierende CSV-Datei der PalletTable einzulesen.
        /// </summary>
        public int ToolCSVImport(string filename, bool UK_Type)
        {
            // Returns 0 when the file was processed to the end and -1 on any abort or exception;
            // row-level errors are logged without changing the return code.
            try
            {
                // Fehlerprüfungsschlaufe
                if (AlnoTo.Direct.PalletManagement.Init.setPalletTblSave() != 0)
                {
                    // setPalletTblSave failed, so this return is the only exit that does not call
                    // clrPalletTblSave.
                    ErrorText = (SeldeDex_Language.palletimport_error + lineend);
                    this.Invoke(SetReadyInvokeFunc);
                    return (-1);
                }

                // Backupfile
                var pathBackupFile = TelmeDor.Config.PathNameConfig + "PalletsBackup.csv";
                // Comparing with the backup path prevents overwriting the backup with the table
                // when that same backup is the file being imported.
                if (filename != pathBackupFile)
                {
                    MessageText = (SeldeDex_Language.palletimport_createbackup + "...");
                    // The export result is treated as success only when it returns 0; any other
                    // value aborts before the table is touched.
                    if (PalletGlobal.ToolCSVExport(pathBackupFile, false, true) == 0)
                    {
                        MessageText = (SeldeDex_Language.palletimport_OK + lineend);
                        MessageText = (SeldeDex_Language.palletimport_backupfile + ": \"" + pathBackupFile + "\"" + lineend);
                    }
                    else
                    {
                        ErrorText = (lineend + SeldeDex_Language.palletimport_error + lineend);
                        // From here on every exit calls clrPalletTblSave, pairing it with the
                        // successful setPalletTblSave above.
                        AlnoTo.Direct.PalletManagement.Init.clrPalletTblSave();
                        this.Invoke(SetReadyInvokeFunc);
                        return (-1);
                    }
                }
                else
                {
                    // Loading the backup skips the new export, so the existing backup file stays
                    // as it is.
                    MessageText = (SeldeDex_Language.palletimport_loadbackup + lineend);
                }

                // Start Import
                Encoding enc = Encoding.GetEncoding(Config.EncodingDefault.CodePage);

                // FileMode.Open throws if the file does not exist; the catch block then logs the
                // message and clears the save state.
                using (StreamReader csvread = new StreamReader(new FileStream(filename, FileMode.Open), enc))
                {
                    // The maximum is the file size in bytes, so progress is measured in bytes read
                    // rather than in rows.
                    Invoke(PrgBarSetMaxValInv, (int)csvread.BaseStream.Length);

                    // Eingelesene CSV-Datei mit einem Compare auf Zeilenanzahl, Spaltenanzahl
                    // und Inhalte der Spaltenindizes vergleichen.

                    // Check for used fields and locations
                    char separator;
                    // Built for the chosen CSV dialect, but the user-data conversion below uses
                    // the current culture instead.
                    System.Globalization.NumberFormatInfo format = new System.Globalization.NumberFormatInfo();

                    // UK_Type selects comma-separated fields with '.' decimals; otherwise fields
                    // are separated by ';' with ',' decimals.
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

                    // Maps each known field to its column position in the file; the slot index is
                    // the field, the stored byte is the column.
                    byte[] UsedColumns = new byte[37];

                    // check for header & used colum
                    string line = csvread.ReadLine();
                    // An empty file makes ReadLine return null, so this Split throws and the catch
                    // block reports it.
                    string[] l = line.Split(separator);
                    // The marker is checked before the table is cleared, so a file without
                    // PALLET_START leaves the current table untouched.
                    if (l[0] != "PALLET_START")
                    {
                        ErrorText = ("PALLET_START " + SeldeDex_Language.palletimport_notfound + lineend);
                        AlnoTo.Direct.PalletManagement.Init.clrPalletTblSave();
                        this.Invoke(SetReadyInvokeFunc);
                        return (-1);
                    }

                    // Clear tool-table
                    MessageText = (SeldeDex_Language.palletimport_cleartooltable + "...");
                    // Clearing happens after the backup and the marker check; rows are then added
                    // to an empty table.
                    if (AlnoTo.Direct.PalletManagement.Init.setPallet_ClearTable
                        () == 0)
                    {
                        MessageText = (SeldeDex_Language.palletimport_OK + lineend);
                    }
                    else
                    {
                        ErrorText = (lineend + SeldeDex_Language.palletimport_error + lineend);
                        AlnoTo.Direct.PalletManagement.Init.clrPalletTblSave();
                        this.Invoke(SetReadyInvokeFunc);
                        return (-1);
                    }

                    // get max index of table
                    Int32 lenPallet = AlnoTo.Direct.PalletManagement.PalletTable.
                        getPalletTableLength();
                    // get number of allowed UserData
                    Int32 lenUsedUserData =
                        AlnoTo.Direct.PalletManagement.PalletTable.getPalletUsedUserData();
                    // get max index of CartTable
                    Int32 lenCart = PalletCart.getPalletCartTableLength();
                    // check for header & used colum
                    if (l.Length != 0)
                    {
                        // UsedColumns are filled with 255 => n_a (n_available)
                        for (Byte index = 0; index < UsedColumns.Length; index++)
                        {
                            // 255 marks a field as absent; DataValid rejects that value, so fields
                            // missing from the header are skipped on every row.
                            UsedColumns[index] = 255;
                        }
                        // Header and known fields
                        if (l[0] == "PALLET_START")
                        {
                            // The line right after PALLET_START must be the header with field
                            // names; names are matched exactly and are case-sensitive.
                            line = csvread.ReadLine();

                            l = line.Split(separator);
                            // Try to fit all header-strings with the "detect row identifier" array

                            MessageText = (SeldeDex_Language.palletimport_importpallettable + "...\r\n");
                            // The column index is a byte, so each recorded position lies in 0..254
                            // and 255 stays free as the absent marker.
                            for (Byte ndx = 0; ndx < l.Length; ndx++)
                            {
                                // A name that appears twice leaves its slot pointing at the later
                                // column, since each match overwrites the slot.
                                switch (l[ndx])
                                {
                                    case "RowId":
                                        // Slot 0 holds RowId, which picks the table row for each
                                        // line and is quoted in every error message.
                                        UsedColumns[0] = ndx;
                                        break;

                                    case "ID":
                                        UsedColumns[1] = ndx;
                                        break;

                                    case "Name":
                                        UsedColumns[2] = ndx;
                                        break;

                                    case "Cartridge":
                                        UsedColumns[3] = ndx;
                                        break;

                                    case "Place":
                                        UsedColumns[4] = ndx;
                                        break;

                                    case "State":
                                        UsedColumns[5] = ndx;
                                        break;

                                    case "Priority":
                                        UsedColumns[6] = ndx;
                                        break;

                                    case "PrgListLen":
                                        UsedColumns[7] = ndx;
                                        break;

                                    case "CurrentPrgIdx":
                                        UsedColumns[8] = ndx;
                                        break;

                                    case "ProgramList":
                                        // ProgramList uses slot 20 and is assumed to be the last
                                        // named column, because program entries run from it to the
                                        // end of the line.
                                        UsedColumns[20] = ndx;
                                        break;

                                    case "UserData_1":
                                        // UserData_1 has its own slot because it is parsed as a
                                        // binary bit string, unlike the numeric UserData_2 and up.
                                        UsedColumns[9] = ndx;
                                        break;

                                    default:
                                        // Maps UserData_2 to UserData_20 onto slots 10 to 28
                                        // (UserData_n goes to slot 8+n); for example a header
                                        // "UserData_4" at column 7 sets slot 12 to 7. Unknown
                                        // names fall through and are ignored.
                                        for (int userdata = 0; userdata <= 18 && userdata < l.Length; userdata++)
                                        {
                                            if (("UserData_" + (userdata + 2)) == l[ndx])
                                            {
                                                UsedColumns[10 + userdata] = ndx;
                                                break;
                                            }
                                        }
                                        break;
                                }
                            }

                            // to check length and Programdata
                            Int32 len = l.Length;

                            // The stream position after reading two lines reflects the reader's
                            // buffered reads, so the bar can jump ahead of the lines actually
                            // parsed.
                            Invoke(PrgBarSetActValInv, (int)csvread.BaseStream.Position);
                        }
                        else
                        {
                            ErrorText = ("PALLET_START " + SeldeDex_Language.palletimport_notfound + lineend);
                            l.Initialize();
                        }
                    }

                    // Limits how many of UserData_2..4 ImportOnePallet writes; the loop there also
                    // stops after three.
                    Int32 UsedUserData = AlnoTo.Direct.PalletManagement.PalletTable.
                        getPalletUsedUserData();

                    // Import pallet lines
                    Int32 Row = 1;
                    Int32 ImportedPallets = 0;
                    // At most lenPallet-1 data lines are read; the loop also ends at end of
                    // stream, at PALLET_END, or on the breaks below.
                    for (Row = 1; Row < lenPallet && !csvread.EndOfStream; Row++)
                    {
                        // Split line
                        line = csvread.ReadLine();

                        // A fresh list per line keeps columns from one row from leaking into the
                        // next.
                        List<string> PalletData = new List<string>();
                        // Quote-aware split, so a quoted name may contain the separator;
                        // StringSplit always adds at least one element.
                        StringSplit(PalletData, line, separator, '"');
                        // A line with a single field, such as an empty line, ends the import just
                        // like PALLET_END.
                        if (PalletData[0] != null && ((PalletData[0] == "PALLET_END")
                            || (PalletData.Count < 2)))
                        {
                            break;
                        }

                        // A row without a usable RowId ends the import instead of being skipped.
                        if (DataValid(UsedColumns[0], PalletData)) //DataId
                        {
                            // RowId is passed to ImportOnePallet as its Row argument.
                            Int32 PalletId = -1;
                            if (AllNum(PalletData[UsedColumns[0]]))
                            {
                                // Convert.ToInt32 throws OverflowException for digit strings above
                                // int.MaxValue, which ends the whole import through the catch
                                // block.
                                PalletId = Convert.ToInt32(PalletData[UsedColumns[0]]);
                                // Example: with lenPallet 100, RowId 99 is imported but RowId 100
                                // logs an index error and stops reading.
                                if (PalletId < lenPallet)
                                {
                                    // Import a tool from Pallet table
                                    if (ImportOnePallet(PalletData, UsedColumns, PalletId, format,
                                        UsedUserData) >= 0)
                                    {
                                        // Only rows for which ImportOnePallet returns 0 or more
                                        // are counted; -1 and -2 rows are dropped silently here.
                                        ImportedPallets++;
                                    }
                                }
                                else
                                {
                                    // Out-of-range RowId logs and breaks, so later rows in the
                                    // file are not read.
                                    ErrorText = ("RowId[" + PalletData[UsedColumns[0]] + "] " +
                                                 SeldeDex_Language.palletimport_tooltableindex_greater + lineend);
                                    break;
                                }
                            }
                            else
                            {
                                // Unlike an out-of-range RowId, a non-numeric one is logged and
                                // the loop goes on with the next line.
                                ErrorText = ("RowId[" + PalletData[UsedColumns[0]] + "] " +
                                             SeldeDex_Language.palletimport_notanumber + lineend);
                            }
                        }
                        else
                        {
                            // Reached when the RowId column is absent or empty on this line.
                            break;
                        }
                        // Progressbar aktualisieren
                        Invoke(PrgBarSetActValInv, (int)csvread.BaseStream.Position);
                    }

                    // Fehlerausgabe
                    if (!error)
                    {
                        // Without errors the log still ends with the "...\r\n" from the
                        // import-start line; removing those two characters puts the OK on that
                        // same line.
                        s_text = s_text.Remove(s_text.Length - 2, 2);
                        MessageText = (SeldeDex_Language.palletimport_OK + lineend);
                    }
                    MessageText = (SeldeDex_Language.palletimport_numbofimportedpallets + ": " +
                                   ImportedPallets + lineend);
                    // Completion is signalled inside the using block, so the UI shows ready before
                    // the file is closed and the save state is cleared.
                    this.Invoke(SetReadyInvokeFunc);
                }
                // Clears the save state set at the start; this is reached only when the row loop
                // ran without throwing.
                AlnoTo.Direct.PalletManagement.Init.clrPalletTblSave();

                return (0);
            }
            catch (Exception eImport)
            {
                // Each ErrorText call appends directly, so message, inner message and stack trace
                // follow each other in the log.
                ErrorText = (eImport.Message + lineend);
                if (eImport.InnerException != null)
                {
                    ErrorText = (" - " + eImport.InnerException.Message);
                }
                ErrorText = (eImport.StackTrace);
                // SetReady runs before clrPalletTblSave here, the reverse of the success path.
                this.Invoke(SetReadyInvokeFunc);
                AlnoTo.Direct.PalletManagement.Init.clrPalletTblSave();
                return (-1);
            }
        }

        /// <summary>
        /// Writes one CSV row into the pallet table. Returns 0 when written (even after a logged
        /// PrgListLen error), -1 on a field error or missing Cartridge/Place, and -2 when the row
        /// names no cart place and no valid pallet ID.
        /// </summary>
        private int ImportOnePallet(List<string> LineData, Byte[] UsedColumns, int Row,
            System.Globalization.NumberFormatInfo format, Int32 UsedUserData)
        {
            // Cartridge and Place must both be present and non-empty; without them the row returns
            // -1 with no log entry.
            if (DataValid(UsedColumns[3], LineData) && DataValid(UsedColumns[4], LineData)) // CartId, PlaceId
            {
                if (AllNum(LineData[UsedColumns[3]])) // CartId
                {
                    if (AllNum(LineData[UsedColumns[4]])) // PlaceId
                    {
                        // AllNum accepts digits only, so values such as "-1" or "+3" are reported
                        // as invalid rather than converted.
                        Int32 CartId = Convert.ToInt32(LineData[UsedColumns[3]]);
                        Int32 PlaceId = Convert.ToInt32(LineData[UsedColumns[4]]);
                        // A missing, empty or non-numeric ID column yields 0, which keeps later
                        // steps from writing the name, priority, user data or program list.
                        Int32 PalletID = (DataValid(UsedColumns[1], LineData) && AllNum(LineData[UsedColumns[1]]))
                            ? Convert.ToInt32(LineData[UsedColumns[1]]) : 0;

                        // A cart ID of 0 forces the place to 0, so a pallet that is not on a cart
                        // is identified by its ID alone.
                        if (CartId == 0)
                        {
                            PlaceId = 0;
                        }
                        // Example: Cartridge "0", Place "5", ID "42" gives PlaceId 0 and still
                        // passes through the ID test; Cartridge "2", Place "0" with no ID returns
                        // -2.
                        if ((CartId != 0 && PlaceId != 0)
                            || (0 < PalletID && PalletID <= 99999999))
                        {


                            #region write CartId and PlaceId only
                            // When the ID column is present but not numeric, the row fails here
                            // even if cart and place were valid.
                            if (DataValid(UsedColumns[1], LineData)) //PalletId
                            {
                                if (AllNum(LineData[UsedColumns[1]]))
                                {
                                    PalletID = Convert.ToInt32(LineData[UsedColumns[1]]);
                                    if (PalletID > 0)
                                    {
                                        // A new entry is created only when the row has a positive
                                        // ID; rows identified only by cart and place skip creation
                                        // and go on to the state.
                                        var ret = PalletLib.setPallet_AddNew(CartId, PlaceId,
                                            Convert.ToInt32(LineData[UsedColumns[1]]), 0, 100, "", false);
                                        if (ret < 0)
                                        {
                                            ErrorText = CreatePalletError_OutOfRange("ID", 1, LineData, UsedColumns);
                                            return (-1);
                                        }
                                        if (CartId == 0)
                                        {
                                            // For cart 0 the value returned by setPallet_AddNew is
                                            // kept as PlaceId, so later set-calls on this row
                                            // address the new entry through it.
                                            PlaceId = ret;
                                        }
                                    }
                                }
                                else
                                {
                                    ErrorText = CreatePalletError_Invalid("ID", 1, LineData, UsedColumns);
                                    return (-1);
                                }
                            }

                            // write PalletState
                            if (DataValid(UsedColumns[5], LineData)) // State
                            {
                                if (AllNum(LineData[UsedColumns[5]])) // State
                                {
                                    // Every write passes false as the last argument, the same as
                                    // the other setters in this import.
                                    var ret = PalletLib.setPallet_State(CartId,
                                                PlaceId, PalletID, Convert.ToInt32(LineData[UsedColumns[5]]), false);

                                    if (ret < 0)
                                    {
                                        ErrorText = CreatePalletError_OutOfRange("State", 5, LineData, UsedColumns);
                                        return (-1);
                                    }
                                }
                                else
                                {
                                    ErrorText = CreatePalletError_Invalid("State", 5, LineData, UsedColumns);
                                    return (-1);
                                }
                            }

                            // Everything below needs a positive pallet ID; rows with only cart and
                            // place stop after the state.
                            if (PalletID > 0)
                            {
                                // write PalletPriority
                                if (DataValid(UsedColumns[6], LineData)) // Priority
                                {
                                    if (AllNum(LineData[UsedColumns[6]])) // Priority
                                    {
                                        var ret = PalletLib.setPallet_Priority(CartId,
                                                    PlaceId, PalletID, Convert.ToInt32(LineData[UsedColumns[6]]), false);

                                        if (ret < 0)
                                        {
                                            ErrorText = CreatePalletError_OutOfRange("Priority", 6, LineData, UsedColumns);
                                            return (-1);
                                        }
                                    }
                                    else
                                    {
                                        ErrorText = CreatePalletError_Invalid("Priority", 6, LineData, UsedColumns);
                                        return (-1);
                                    }
                                }

                                // write PalletName
                                if (UsedColumns[2] != 255) // Name
                                {
                                    if (LineData.Count > UsedColumns[2]) // Name
                                    {
                                        if (LineData[UsedColumns[2]] != null)
                                        {
                                            var ret = PalletLib.setPallet_Name(CartId,
                                                PlaceId, PalletID, LineData[UsedColumns[2]], false);

                                            if (ret < 0)
                                            {
                                                ErrorText = ("Name" + lineend);
                                                return (-1); // Name
                                            }
                                        }
                                    }
                                }

                                // write PalletUserData_0
                                if (DataValid(UsedColumns[9], LineData)) // UserData_1
                                {
                                    // BINString_ToBin signals a failed parse with uint.MaxValue,
                                    // which is why that value is treated as invalid and never
                                    // stored.
                                    uint data = PalletGlobal.BINString_ToBin(LineData[UsedColumns[9]]);
                                    if (data != uint.MaxValue)
                                    {
                                        var ret = PalletLib.setPallet_UserBit(CartId,
                                            PlaceId, PalletID, (int)data, false);



                                        if (ret < 0)
                                        {
                                            ErrorText = CreatePalletError_OutOfRange("UserData_1", 9, LineData, UsedColumns);
                                            return (-1);
                                        }
                                    }
                                    else
                                    {
                                        ErrorText = CreatePalletError_Invalid("UserData_1", 9, LineData, UsedColumns);
                                        return (-1);
                                    }
                                }

                                // write PalletUserData_1-3
                                for (int userdata = 0; userdata < UsedUserData
                                    && userdata < 3; userdata++)
                                {
                                    if (DataValid(UsedColumns[10 + userdata], LineData)) // UserData_2,3,4
                                    {
                                        bool found = true;
                                        // Stops the user-data writes when a user-data column lies
                                        // at or after the ProgramList column; with no ProgramList,
                                        // slot 20 holds 255 and every column passes.
                                        for (int index = 0; index < UsedColumns.Length; index++)
                                        {
                                            if (UsedColumns[10 + userdata] >= UsedColumns[20])
                                            {
                                                found = false;
                                                break;
                                            }
                                        }
                                        if (!found)
                                        {
                                            break;
                                        }

                                        // Both ',' and '.' are turned into the current culture's
                                        // decimal separator, so "1.5" and "1,5" both parse as 1.5
                                        // whatever the file dialect.
                                        LineData[UsedColumns[10 + userdata]] =
                                            LineData[UsedColumns[10 + userdata]].Replace(
                                                ',', System.Globalization.NumberFormatInfo.CurrentInfo.
                                            NumberDecimalSeparator[0]);
                                        LineData[UsedColumns[10 + userdata]] =
                                            LineData[UsedColumns[10 + userdata]].Replace(
                                                '.', System.Globalization.NumberFormatInfo.CurrentInfo.
                                            NumberDecimalSeparator[0]);

                                        double dataDouble = Convert.ToDouble(
                                        LineData[UsedColumns[10 + userdata]]);

                                        var ret = PalletLib.setPallet_UserDouble(CartId,
                                            PlaceId, PalletID, userdata, dataDouble, false);

                                        if (ret < 0)
                                        {
                                            ErrorText = CreatePalletError_OutOfRange("UserData_" + (userdata + 2),
                                                10 + userdata, LineData, UsedColumns);
                                            return (-1);
                                        }
                                    }
                                }

                                // PrgLst über lenPrgLst und dann vorhandene LineData füllen
                                // write PalletPrgLst
                                if (DataValid(UsedColumns[7], LineData)) // UsedPrgLdLen
                                {
                                    // The program list is written only when PrgListLen,
                                    // CurrentPrgIdx and ProgramList are all present and the first
                                    // two are numeric.
                                    if (AllNum(LineData[UsedColumns[7]])) // UsedPrgLdLen
                                    {
                                        Int32 prgLen = Convert.ToInt32(LineData[UsedColumns[7]]);
                                        if (DataValid(UsedColumns[8], LineData)) //UsedCurrPrgIdx
                                        {
                                            if (AllNum(LineData[UsedColumns[8]])) //UsedCurrPrgIdx
                                            {
                                                Convert.ToInt32(LineData[UsedColumns[8]]);

                                                if (DataValid(UsedColumns[20], LineData)) //UsedProgramList
                                                {
                                                    // Program entries start at the ProgramList column
                                                    // and run to the end of the line.
                                                    int lenPrgListLine = LineData.Count - UsedColumns[20];
                                                    int idxPrgList = UsedColumns[20];

                                                    for (int newPrgData = 0; newPrgData < prgLen
                                                        && newPrgData < lenPrgListLine; newPrgData++)
                                                    {
                                                        // The count is the smaller of PrgListLen and the
                                                        // remaining fields; for example a 14-field line with
                                                        // ProgramList at column 10 and PrgListLen 6 adds 4
                                                        // programs.
                                                        var ret = PalletLib.setPallet_AddNewProgram(CartId,
                                                            PlaceId, PalletID,
                                                            LineData[idxPrgList + newPrgData], false);

                                                        if (ret < 0)
                                                        {
                                                            ErrorText = CreatePalletError_OutOfRange("ProgramList",
                                                            20, LineData, UsedColumns);
                                                            return (-1);
                                                        }
                                                    }

                                                    // aktuellen Prg-Index setzen
                                                    var ret2 = PalletLib.setPallet_CurrentProgIndex(CartId,
                                                        PlaceId, PalletID, Convert.ToInt16(LineData[UsedColumns[8]]), false);

                                                    // The current index was parsed with Convert.ToInt16,
                                                    // so a value above 32767 throws and ends the import
                                                    // via the catch block instead of reaching this
                                                    // check.
                                                    if (ret2 < 0)
                                                    {
                                                        ErrorText = CreatePalletError_OutOfRange("CurrentPrgIdx", 8, LineData, UsedColumns);
                                                        return (-1);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                ErrorText = CreatePalletError_Invalid("CurrentPrgIdx", 8, LineData,
                                                 UsedColumns);
                                                return (-1);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // This path logs an error and sets the error flag but does
                                        // not return, so the row still reports success.
                                        ErrorText = CreatePalletError_Invalid("PrgListLen", 7, LineData, UsedColumns);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // -2 means neither cart and place nor a valid pallet ID named the
                            // pallet; the caller only skips the count for it.
                            return (-2);
                        }
                        #endregion
                    }
                    else
                    {
                        ErrorText = CreatePalletError_Invalid("Place", 4, LineData, UsedColumns);
                        return (-1);
                    }
                }
                else
                {
                    ErrorText = CreatePalletError_Invalid("Cartridge", 3, LineData, UsedColumns);
                    return (-1);
                }
            }
            else
            {
                // Missing Cartridge or Place fails quietly, unlike a present but non-numeric
                // value, which is logged.
                return (-1);
            }

            // Reached after all writes for the row succeeded, or after the non-fatal PrgListLen
            // case.
            return (0);
        }

        #region ImportOneCartridgePallet
        /// <summary>
        /// Inserts the given table row at a cart place; it requires nonzero cart and place and an
        /// ID in 1..99999999.
        /// </summary>
        private int RegisterOneToolToCartridge(List<string> LineData, Byte[] UsedColumns, Int32 Row)
        {
            if (DataValid(UsedColumns[3], LineData) && DataValid(UsedColumns[4], LineData)) // CartId, PlaceId
            {
                if (AllNum(LineData[UsedColumns[3]])) // CartId
                {
                    if (AllNum(LineData[UsedColumns[4]])) // PlaceId
                    {
                        Int32 CartId = Convert.ToInt32(LineData[UsedColumns[3]]);
                        Int32 PlaceId = Convert.ToInt32(LineData[UsedColumns[4]]);
                        // The ID is read without a DataValid or AllNum check, so a missing ID
                        // column or non-numeric text throws here.
                        Int32 PalletID = Convert.ToInt32(LineData[UsedColumns[1]]);

                        // Stricter than ImportOnePallet: cart, place and ID must all be valid at
                        // once, otherwise the method returns -2.
                        if (CartId != 0 && PlaceId != 0
                            && 0 < PalletID && PalletID <= 99999999)
                        {
                            #region write CartId and PlaceId only
                            var retInsert = PalletCart.setPalletCart_InsertPallet(CartId,
                                PlaceId, Row, false);

                            // -1 from the insert is reported as an invalid cart or place; any
                            // other nonzero value is logged as a write error with its code.
                            if (retInsert == -1)
                            {
                                ErrorText =
                                    ("Invalid CartridgeID[" + LineData[UsedColumns[3]] + "] or PlaceID[" +
                                     LineData[UsedColumns[4]] + "] at Row[" + LineData[0] + "]\r\n");
                            }
                            else if (retInsert != 0)
                            {
                                // Both insert failures only log; the method still returns 0
                                // afterwards.
                                ErrorText = ("Write error(" + retInsert.ToString() + ")at CartridgeID[" + LineData[UsedColumns[3]] + "] or PlaceID[" +
                                    LineData[UsedColumns[4]] + "] at Row[" + LineData[0] + "]\r\n");
                            }
                            #endregion
                        }
                        else
                        {
                            return (-2);
                        }
                    }
                    else
                    {
                        ErrorText = CreatePalletError_Invalid("Place", 4, LineData, UsedColumns);
                        return (-1);
                    }
                }
                else
                {
                    ErrorText = CreatePalletError_Invalid("Cartridge", 3, LineData, UsedColumns);
                    return (-1);
                }
            }
            else
            {
                return (-1);
            }

            return (0);
        }
        #endregion

        #region Helpers

        /// <summary>
        /// This function strips a string in stringray (no Split function needed for backward compatibility)
        /// </summary>
        public void StringSplit(List<string> theList, string iString, char iSeparator, char iTextMarker)
        {


            // textMode is true between text markers; while it is set, separators are kept as
            // ordinary characters.
            bool textMode = false;
            string element = "";
            // Markers are dropped, not copied: for 'a;"b;c";d' with ';' and '"' the result is a,
            // b;c and d, and a doubled "" yields nothing.
            for (int i = 0; i < iString.Length; i++)
            {
                if (iString[i] == iSeparator)
                {
                    if (!textMode)
                    {
                        theList.Add(element);
                        element = "";
                    }
                    else
                    {
                        element = element + iString[i];
                    }
                }
                else if (iString[i] == iTextMarker)
                {
                    // An unmatched marker leaves textMode set, so the rest of the line becomes one
                    // element.
                    textMode = !textMode;
                }
                else
                {
                    element = element + iString[i];
                }
            }
            // The last element is added after the loop, so an empty string gives one empty element
            // and "a;" gives "a" and "".
            theList.Add(element);
        }

        /// <summary>
        ///  Check all chars in string for number
        /// </summary>
        public bool AllNum(string txt)
        {
            // An empty string passes the loop and returns true; callers first use DataValid to
            // exclude empty fields.
            foreach (char check in txt)
            {
                // Only ASCII '0'..'9' pass; signs, spaces, decimal points and non-ASCII digits all
                // fail.
                if ('0' > check || check > '9')
                {
                    return (false);
                }
            }
            return (true);
        }

        /// <summary>
        ///  Check whether index is available and contains valid data
        /// </summary>
        public bool DataValid(Byte iField, List<string> iList)
        {
            // Ensures the field was found in the header (not 255), the row has that many columns,
            // and the cell is neither null nor empty.
            if ((iField != 255) && (iField < iList.Count) && (iList[iField] != null) && (iList[iField] != ""))
            {
                return (true);
            }
            return (false);
        }

        // Default: Count-data
        /// <summary>
        /// Decode Time or Count data string to second or count integer value
        /// </summary>
        public UInt32 DecodeTimeData(string iStr, bool TimeCount)
        {
            // UInt32.MaxValue is the failure result, returned when count data contains non-digits.
            UInt32 value = UInt32.MaxValue;
            if (TimeCount)
            {
                // Time strings are converted by PalletGlobal.ToTimeUInt; the digit check is
                // skipped in this branch.
                value = PalletGlobal.ToTimeUInt(iStr);
            }
            else if (AllNum(iStr))
            {
                // Convert.ToUInt32 throws OverflowException for digit strings above 4294967295.
                value = Convert.ToUInt32(iStr);
            }

            return value;
        }

        /// <summary>
        /// Generate error message
        /// </summary>
        private string CreatePalletError_OutOfRange(string s_field, int i_field, List<string> LineData, Byte[] UsedColumns)
        {
            // Builds the quoted cell value, the field name, the RowId and the localized
            // out-of-range text; callers reach it only after RowId was found, so index 0 resolves.
            return ("\"" +
                LineData[UsedColumns[i_field]] + "\" " + SeldeDex_Language.palletimport_at + " " + s_field + " " +
                         SeldeDex_Language.palletimport_column + " RowId[" + LineData[UsedColumns[0]] + "] " + SeldeDex_Language.palletimport_outofrange + lineend);

        }

        /// <summary>
        /// Generate error message
        /// </summary>
        private string CreatePalletError_Invalid(string s_field, int i_field, List<string> LineData, Byte[] UsedColumns)
        {
            // Same layout as the out-of-range message but ending in the localized invalid text.
            return ("\"" +
                LineData[UsedColumns[i_field]] + "\" " + SeldeDex_Language.palletimport_at + " " + s_field + " " +
                         SeldeDex_Language.palletimport_column + " RowId[" + LineData[UsedColumns[0]] + "] " + SeldeDex_Language.palletimport_invalid + lineend);

        }

        #endregion
        #endregion
        #region UI events

        private void OK_btn_Click(object sender, EventArgs e)
        {
            // OK is disabled until SetReady runs, so this close happens only after the import has
            // ended.
            this.CloseItReally();
        }

        #endregion
        #region Dispose


        /// <summary>
        /// FormDispose
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds the OK button created with it, so disposing the container also
            // disposes that button.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region InitializeComponent
        /// <summary>
        /// Container passed to the Btn constructor; Dispose releases it.
        /// </summary>
        private IContainer components;
        private TextBox textBox1;
        /// <summary>
        /// Public, so code outside the class can also read or change the bar.
        /// </summary>
        public ProgressBar progressBar1;
        private Btn OK_btn;

        /// <summary>
        /// Builds the text box, progress bar and OK button inside the base form's ClientPanel, with
        /// layout suspended until all sizes are set.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.textBox1 = new TextBox();
            this.progressBar1 = new ProgressBar();
            this.OK_btn = new Btn(components);
            this.ClientPanel.SuspendLayout();
            base.SuspendLayout();

            // 
            // captionBar
            // 
            this.captionBar.Font = new Font("Arial", 10F, FontStyle.Regular);
            this.captionBar.Size = new Size(446, 22);
            this.captionBar.Text = "Result";
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.OK_btn);
            this.ClientPanel.Controls.Add(this.progressBar1);
            this.ClientPanel.Controls.Add(this.textBox1);
            this.ClientPanel.Size = new Size(446, 284);
            // 
            // textBox1
            // 
            this.textBox1.Dock = DockStyle.Top;
            this.textBox1.HideSelection = false;
            this.textBox1.Location = new Point(0, 0);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.ScrollBars = ScrollBars.Vertical;
            this.textBox1.Size = new Size(446, 220);
            this.textBox1.TabIndex = 0;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new Point(10, 226);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(426, 20);
            // 
            // OK_btn
            // 
            this.OK_btn.BorderColor = SystemColors.ControlLight;
            this.OK_btn.BorderRounded = true;
            this.OK_btn.BorderStyle = Btn.tBorderStyle.UserDraw;
            this.OK_btn.ButtonImage = null;
            this.OK_btn.ButtonSecondImage = null;
            this.OK_btn.InactiveBackColor = SystemColors.ControlLight;
            this.OK_btn.InactiveBorderColor = SystemColors.ControlLight;
            this.OK_btn.InactiveForeColor = SystemColors.GrayText;
            this.OK_btn.Location = new Point(187, 256);
            this.OK_btn.Name = "OK_btn";
            this.OK_btn.SelectedBackColor = SystemColors.Highlight;
            this.OK_btn.SelectedForeColor = SystemColors.HighlightText;
            this.OK_btn.Size = new Size(72, 20);
            this.OK_btn.StayDown = false;
            this.OK_btn.TabIndex = 1;
            this.OK_btn.Text = "OK";
            this.OK_btn.TransparentImage = false;
            this.OK_btn.Click += new EventHandler(this.OK_btn_Click);
            // 
            // CSV_ExportImport
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new Size(450, 310);
            this.ClientSizeMain = new Size(446, 284);
            this.Location = new Point(0, 0);
            this.Name = "CSV_ExportImport";
            this.SavedBounds = new Rectangle(15, 64, 450, 310);
            this.Text = "Result";
            this.ClientPanel.ResumeLayout(false);
            base.ResumeLayout(false);
        }
        #endregion
    }
}
