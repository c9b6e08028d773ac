/*
 * Shows an EtherCAT slave's EEPROM as a hex table and reads and writes it through a background
 * thread. The UI handlers only set actualEvent, fill the buffers they need (fileData, cellWrData,
 * saveData, accessByte) and signal EepromUsageRequest. The worker then runs the stateEepromView
 * machine one step per pass, through Memory.GetECatMemory and SetECatMemory calls on the slave's
 * registers from 0x0500 upwards. It uses Control.Invoke for every table update, progress update
 * and question to the user. Every failure goes to errorState, which reports the error and parks
 * the worker in idleAfterError until a table click restarts it. The thread runs only after Init
 * has supplied a slave with its tab visible, and it runs until StopThread is called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using CalraDor;
using TelmeDor;
using MiriRel;
using AlnoTo;
using AlnoTo.Direct.EtherCAT;
using System.Threading;
using System.IO;

namespace JALDERIO.ECAT
{
    public partial class EcatEepromHexView : UserControl
    {
        /// <summary>
        /// Milliseconds slept before polling again a status that still reports busy. With at most
        /// 10 such waits per command, a busy device gets roughly 50 ms before the error path is
        /// taken.
        /// </summary>
        private const int waitTimeBusy = 5;
        /// <summary>
        /// Milliseconds slept before a command whose status showed another error bit is resent.
        /// Each phase allows 10 resends, and the count is reset after every successful step.
        /// </summary>
        private const int WaitTimeReTry = 5;
        private enum stateEepromView
        {
            /// <summary>
            /// Parking state after an error has been reported. The worker blocks on
            /// EepromUsageRequest here, and only a table click or one of the PDI-access buttons
            /// moves it to another state.
            /// </summary>
            idleAfterError = 0,
            /// <summary>
            /// Entry point of every (re)start: it switches to the pending slave, rebuilds the
            /// table, drops any pending event and begins the access check again.
            /// </summary>
            initMode_InitReStart = 1,
            initMode_CheckAccessReq = 2,
            initMode_CheckAccessResp = 3,
            initMode_WriteAccessResp = 4,
            initMode_ClearAccessReq = 5,
            initMode_ClearErrorReq = 6,
            initMode_ClearErrorResp = 7,
            /// <summary>
            /// Dispatcher state: it starts the first state of the pending event, or reads the next
            /// unread visible row, or waits for a wake-up.
            /// </summary>
            readMode_Start = 8,
            readMode_ReadRowReq = 9,
            readMode_ReadRowResp = 10,
            readMode_GetStatus = 11,
            readMode_DataResp = 12,
            readMode_CollectData = 13,
            /// <summary>
            /// Whole-image write: check that the device is idle, send fileData two bytes at a time,
            /// read everything back, then optionally reload.
            /// </summary>
            writeMode_Start = 14,
            writeMode_CheckBusy = 15,
            writeMode_SendData = 16,
            writeMode_SendCheck = 17,
            writeMode_GetStatus = 18,
            writeMode_CheckStatus = 19,
            writeMode_CheckRead = 20,
            writeMode_CheckReadResp = 21,
            writeMode_GetStatusCheck = 22,
            writeMode_CheckDataResp = 23,
            writeMode_ReloadReq = 24,
            writeMode_ReloadResp = 25,
            writeMode_EndOfWrite = 26,
            /// <summary>
            /// Single-word write from a table edit, followed by a CRC word when ValidatingData
            /// computed one.
            /// </summary>
            byteMode_StartWrite = 27,
            byteMode_StartResp = 28,
            byteMode_GetStatus = 29,
            byteMode_CheckData = 30,
            byteMode_WriteCRC = 31,
            byteMode_WriteCRCResp = 32,
            byteMode_GetStatusCRC = 33,
            byteMode_CheckCRCStatus = 34,
            byteMode_ReloadEepromReq = 35,
            byteMode_ReloadEepromResp = 36,
            byteMode_EndOfByteWrite = 37,
            /// <summary>
            /// Writes accessByte to 0x0500. Disabling is followed by an immediate write of 0x00.
            /// </summary>
            accessMode_StartReq = 38,
            accessMode_CheckBusy = 39,
            accessMode_WriteResp = 40,
            accessMode_ClearResp = 41,
            /// <summary>
            /// Entered from any failing step. The next pass reports errorCode on the UI thread and
            /// parks the worker in idleAfterError.
            /// </summary>
            errorState = 42,
        }
        /// <summary>
        /// Reasons shown by EepromViewErrorHandler. interfaceBusy is set when a request call does
        /// not return 0, and also by several failed polls in the write, byte and access states.
        /// sendError is set by the other failed polls. The three eepromError values come from
        /// ErrorFromEsc.
        /// </summary>
        private enum eepromErrors
        {
            interfaceBusy = 0,
            sendError = 1,
            eepromErrorBusy = 2,
            eepromErrorWrNoEn = 3,
            eepromErrorNoAck = 4,
            writeCheckError = 5,
            tryCatchError = 6,
            pdiEepromControl = 7,
            errInvalidAccess = 8,
            unknowError = 9
        }
        /// <summary>
        /// Operation requested by the UI. It stays set while the worker runs the operation, and is
        /// reset to noEvent when the operation ends, by the error handler, or by a restart. The
        /// operation handlers return early while it is not noEvent.
        /// </summary>
        private enum eepromEvents
        {
            noEvent = 0,
            writeEvent = 1,
            saveEvent = 2,
            smartEvent = 3,
            byteWrEvent = 4,
            accessEvent = 5,
            changedEvent = 6,
        }

        /// <summary>
        /// Delegate types for Control.Invoke. The worker thread runs table, progress and
        /// message-box work through them on the UI thread, and waits for their results.
        /// </summary>
        private delegate void VoidVoidDelegate();
        private delegate void dlgSetProgressbar(bool iVisible, int iValue);
        private delegate void VoidStringDelegate(string itext);
        private delegate void VoidIntDelegate(int iRow);
        private delegate bool BoolVoidDelegate();
        private delegate VELRETORDialogResult DialogVoidDelegate();
        private delegate VELRETORDialogResult DialogStringDelegate(string msg);

        /// <summary>
        /// Current step of the state machine. The worker writes it, and so do UI handlers: Init,
        /// the PDI buttons, the table click and the Smart View error path.
        /// </summary>
        private EcatEepromHexView.stateEepromView stateView;
        private EcatEepromHexView.eepromErrors errorCode;
        /// <summary>
        /// Pending operation. The UI sets it and signals EepromUsageRequest, and the worker acts on
        /// it when it reaches readMode_Start.
        /// </summary>
        private EcatEepromHexView.eepromEvents actualEvent;

        /// <summary>
        /// The row being read or saved, and the column where the next read group starts. The worker
        /// advances both. dListViewEeprom_FillHex and FillAscii read them on the UI thread.
        /// </summary>
        private int actualRow = 0;
        private int actualColumn = 0;

        /// <summary>
        /// actSl is the slave the worker is talking to, and nxtSl is the slave most recently passed
        /// to Init. When their physNum values differ, the worker switches at initMode_InitReStart.
        /// </summary>
        private Slave actSl = null;
        private Slave nxtSl = null;

        /// <summary>
        /// Table size in bytes, recomputed from the slave's XML EEPROM size each time
        /// dListViewEeprom_Create runs.
        /// </summary>
        private int TABLESIZE = 2048;
        /// <summary>
        /// Largest BIN file accepted for download, in bytes.
        /// </summary>
        private const int MAXFILESIZE = 32768;
        /// <summary>
        /// Byte offset into fileData, used first while the image is written and then again while it
        /// is read back.
        /// </summary>
        private int byteCounter = 0;
        /// <summary>
        /// Value written by the access states. The enable button sets 0x01 and the disable button
        /// sets 0x02. Any other value is rejected as errInvalidAccess.
        /// </summary>
        private byte accessByte = 0;
        /// <summary>
        /// Shared transfer buffer for every register access. Sixteen bytes cover the largest
        /// access, a 13-byte read whose status byte lands in data[0] and whose data bytes start at
        /// data[5] (5 + 8 = 13).
        /// </summary>
        private byte[] data = new byte[16];
        /// <summary>
        /// Bytes delivered per read command, 4 or 8, chosen in initMode_CheckAccessResp from the
        /// device's configuration. Each successful read advances by this many bytes.
        /// </summary>
        private byte readByteGroup = 4;
        /// <summary>
        /// Number of resends after an error status in the current step. It is reset after each
        /// successful step.
        /// </summary>
        private int reTryCounter = 0;
        /// <summary>
        /// Bytes sent per write command. Every write moves one 2-byte word, which is why byte
        /// addresses are halved before being sent.
        /// </summary>
        private const byte writeByteGroup = 2;

        /// <summary>
        /// Number of busy polls for the current command. The eleventh busy status in a row turns
        /// into an error.
        /// </summary>
        private int busyCounter = 0;

        /// <summary>
        /// Image being assembled for Save to file, with its length in bytes (a multiple of 16) and
        /// the target path.
        /// </summary>
        private byte[] saveData = null;
        private int saveFileSize = 0;
        private string saveFileName = "";

        /// <summary>
        /// Mirrors the write-enable checkbox. Write actions ask the user to tick it while it is
        /// false.
        /// </summary>
        private bool enableWrite = false;
        /// <summary>
        /// When false, the write loop skips bytes 28 to 31 and the read-back check ignores them, so
        /// the device keeps its current value in those four bytes.
        /// </summary>
        private bool overWriteSerNum = false;
        /// <summary>
        /// Text handed to the log once a whole-image write has finished.
        /// </summary>
        private string writeLogMessage;

        /// <summary>
        /// fileData is the image to write, and each download, erase or Smart View action replaces
        /// it. oldFileData holds the first 64 bytes as they were before Smart View edits, for the
        /// log comparison.
        /// </summary>
        private byte[] fileData;
        private byte[] oldFileData;
        /// <summary>
        /// Size and path of the BIN file chosen for download. binFileSize is also reused as the
        /// erase size.
        /// </summary>
        private int binFileSize = 0;
        private string binFileName = "";

        /// <summary>
        /// State of a single-cell edit: the two bytes of the edited word, its even byte address,
        /// the CRC to write afterwards (0xFFFF means none) and the table row to re-read.
        /// </summary>
        private byte[] cellWrData;
        private int cellWrAddr = 0;
        private uint cellWrNewCRC = 0;
        private int byteWrRow = 0;

        /// <summary>
        /// Form used to centre the XML dialogs. It is set through SetParentForm and may stay null.
        /// </summary>
        private VELRETORFormPanelBase fatherForm;

        /// <summary>
        /// Worker thread, created in the constructor and started by Init. runThread keeps its loop
        /// going until StopThread clears it.
        /// </summary>
        private Thread eepromHandlerThread;
        private bool runThread = true;
        
        /// <summary>
        /// Maps the status byte read from 0x0503 to an error, testing 0x80 first, then 0x40, then
        /// 0x20. For example, 0xA0 gives eepromErrorBusy and 0x60 gives eepromErrorWrNoEn. Every
        /// caller reaches it only when at least one of these three bits is set, so unknowError
        /// results only from other input.
        /// </summary>
        private EcatEepromHexView.eepromErrors ErrorFromEsc(byte Reg503)
        {
            if ((Reg503 & 0x80) > 0) { return eepromErrors.eepromErrorBusy; }
            if ((Reg503 & 0x40) > 0) { return eepromErrors.eepromErrorWrNoEn; }
            if ((Reg503 & 0x20) > 0) { return eepromErrors.eepromErrorNoAck; }
            return eepromErrors.unknowError;
        }

        /// <summary>
        /// Logs a finished single-word write with the 1-based device number, the written word and
        /// its byte address. On a little-endian machine, bytes 0x34,0x12 at address 0x10 appear as
        /// "(0x1234 -&gt; 0x0010)". Any exception is swallowed, so a missing slave or buffer only
        /// loses the log line.
        /// </summary>
        private void eepromWriteLog_ByteWrite()
        {
            try
            {
                string log = " (" + (actSl.physNum + 1).ToString() + ") " + ZentaDex_Resource.DEVICE + " (0x" + BitConverter.ToUInt16(cellWrData, 0).ToString("X4") + " -> 0x" + cellWrAddr.ToString("X4") + ")";
                CMessages.SetMsgFromCSharp(0, 9, 168, actSl.physNum + 1, 0, 0, 0, log);
            }
            catch { }
        }

        /// <summary>
        /// Logs the end of a whole-image write with logMess, which is the file name, the XML
        /// identity or the erase size. Any exception is swallowed.
        /// </summary>
        private void eepromWriteLog_BinWrite(string logMess)
        {
            try
            {
                string log = " (" + (actSl.physNum + 1).ToString() + ") " + ZentaDex_Resource.DEVICE + " (" + logMess + ")";
                CMessages.SetMsgFromCSharp(0, 9, 168, actSl.physNum + 1, 0, 0, 0, log);
            }
            catch { }
        }

        /// <summary>
        /// Starts the enable-PDI-access operation after the user confirms.
        /// </summary>
        private void nctButton_EnablePDIAccess_Click(object sender, EventArgs e)
        {
            hideAllPanels();
            if (actualEvent != eepromEvents.noEvent) { return; }
            if (VELRETORMessageBox.Show(null, "Are you sure to enable PDI access?", CommonText.TextQuestion, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question) == VELRETORDialogResult.Yes)
            {
                actualEvent = eepromEvents.accessEvent;
                accessByte = 0x01;
                // From the parking state the worker would only wait, so the state jumps straight
                // to the access request. Otherwise the worker picks up accessEvent at
                // readMode_Start.
                if (stateView == stateEepromView.idleAfterError)
                {
                    stateView = stateEepromView.accessMode_StartReq;
                }
                // Wakes a worker that is blocked in WaitOne, or lets its next WaitOne pass at
                // once.
                EepromUsageRequest.Set();
            }
        }

        /// <summary>
        /// Same flow as the enable button, but with accessByte 0x02. accessMode_CheckBusy may ask
        /// again when PDI reports it is using the EEPROM, and accessMode_WriteResp then writes 0x00
        /// back.
        /// </summary>
        private void nctButton_DisablePDIAccess_Click(object sender, EventArgs e)
        {
            hideAllPanels();
            if (actualEvent != eepromEvents.noEvent) { return; }
            if (VELRETORMessageBox.Show(null, "Are you sure to disable PDI access?", CommonText.TextQuestion, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question) == VELRETORDialogResult.Yes)
            {
                actualEvent = eepromEvents.accessEvent;
                accessByte = 0x02;
                if (stateView == stateEepromView.idleAfterError)
                {
                    stateView = stateEepromView.accessMode_StartReq;
                }
                EepromUsageRequest.Set();
            }
        }

        /// <summary>
        /// Called through Invoke by the worker. Column 17 holds "+" for a read row and "-" for an
        /// unread one. The method returns true and points actualRow at the first unread row among
        /// the visible rows, so only rows the user can see are fetched. It returns false when all
        /// visible rows are read or an exception occurs.
        /// </summary>
        private bool CheckEmptyRows()
        {
            try
            {
                // Smart View needs the first 64 bytes, so it is enabled only once rows 0 to 3 are
                // read. More than 3 rows must exist for Items[3] to be valid.
                if (dListViewEeprom.Items.Count > 3)
                {
                    nctButton_SmartView.Enabled = (dListViewEeprom.Items[0].SubItems[17].Text != "-" &&
                                                    dListViewEeprom.Items[1].SubItems[17].Text != "-" &&
                                                    dListViewEeprom.Items[2].SubItems[17].Text != "-" &&
                                                    dListViewEeprom.Items[3].SubItems[17].Text != "-");
                }
                // The upper visible bound is treated as exclusive, and the count check guards a
                // visible range that can reach past the item list.
                for (int i = dListViewEeprom.VisibleItemsMin; i < dListViewEeprom.VisibleItemsMax; i++)
                {
                    if (i < dListViewEeprom.Items.Count && dListViewEeprom.Items[i].SubItems[17].Text == "-")
                    {
                        actualRow = i; return true;
                    }
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Puts a row back into the unread state so the read loop fetches it again after a
        /// single-word write. Errors such as a bad index are ignored.
        /// </summary>
        private void InvalidateRow(int iRow)
        {
            try
            {
                for (int i = 0; i < 16; i++)
                {
                    dListViewEeprom.Items[iRow].SubItems[i].Text = "-";
                }
                dListViewEeprom.Items[iRow].SubItems[16].Text = "";
                dListViewEeprom.Items[iRow].SubItems[17].Text = "-";
                dListViewEeprom.Invalidate();
            }
            catch { }
        }

        /// <summary>
        /// Asked on the UI thread from initMode_CheckAccessResp. Yes means the control should take
        /// EEPROM control back from PDI.
        /// </summary>
        private VELRETORDialogResult ControlTakeBackQestion(string iMessage)
        {
            return VELRETORMessageBox.Show(null, iMessage, CommonText.TextError, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Error);
        }

        /// <summary>
        /// Asked from accessMode_CheckBusy before disabling while PDI reports that it is using the
        /// EEPROM. Any answer other than Yes abandons the operation.
        /// </summary>
        private VELRETORDialogResult ForcedAccessQuestion()
        {
            return VELRETORMessageBox.Show(null, ZentaDex_Resource.EEPROM_VIEW_QUESTION_PDIUSEEEPROM, CommonText.TextWarning, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning);
        }

        /// <summary>
        /// Wake-up signal for the worker. UI actions Set it, and the worker waits on it when idle
        /// or parked. As an AutoResetEvent it releases one wait and resets. A Set given while the
        /// worker is busy is kept, so the next WaitOne returns at once.
        /// </summary>
        private AutoResetEvent EepromUsageRequest = new AutoResetEvent(false);

        /// <summary>
        /// Sets the texts, fills the size list and creates the worker thread without starting it.
        /// Init starts the thread once a slave and a visible tab are known.
        /// </summary>
        public EcatEepromHexView()
        {
            InitializeComponent();
            this.nctLabel_Size.Text = ZentaDex_Resource.Size + ":";
            this.chkBox_WriteEnable.Text = ZentaDex_Resource.EEPROM_VIEW_WRITEENABLE;
            this.checkBox_ReloadAfterWrite.Text = ZentaDex_Resource.EEPROM_VIEW_RELOAD;
            this.nctButton_SaveToFile.Text = ZentaDex_Resource.EEPROM_VIEW_BTN_SAVE;
            this.nctButton_DownloadFromXML.Text = ZentaDex_Resource.EEPROM_VIEW_BTN_DOWNXML;
            this.nctButton_DownloadFromBIN.Text = ZentaDex_Resource.EEPROM_VIEW_BTN_DOWNBIN;
            this.nctButton_SmartView.Text = ZentaDex_Resource.EEPROM_VIEW_BTN_SMARTVIEW;
            this.nctButton_EepromFullErase.Text = ZentaDex_Resource.EEPROM_VIEW_BTN_FULLERASE;
            this.nctButton_CreatenBinFile.Text = ZentaDex_Resource.EEPROM_VIEW_BTN_CREATEBIN;
            enableWrite = false;
            // Writing is off on creation. Reload-after-write defaults to on, but it can only be
            // changed once writing is enabled.
            chkBox_WriteEnable.Checked = false;
            checkBox_ReloadAfterWrite.Checked = true;
            checkBox_ReloadAfterWrite.Enabled = false;
            comboBoxEepromSize.Items.Add("128 bytes");
            comboBoxEepromSize.Items.Add("256 bytes");
            comboBoxEepromSize.Items.Add("512 bytes");
            comboBoxEepromSize.Items.Add("1024 bytes");
            comboBoxEepromSize.Items.Add("2048 bytes");
            // Index 3 selects 1024 bytes as the default save and erase size. The order of these
            // items must match the index switches in the save and erase handlers.
            comboBoxEepromSize.SelectedIndex = 3;
            comboBoxEepromSize.DropDownStyle = ComboBoxStyle.DropDownList;
            progressBarEeprom.Value = 0;
            progressBarEeprom.Visible = false;
            panel_NewSerialNumber.Visible = false;
            actSl = null;
            nxtSl = null;
            runThread = true;
            actualEvent = eepromEvents.noEvent;
            // The first worker pass builds the table and checks EEPROM access.
            stateView = stateEepromView.initMode_InitReStart;
            eepromHandlerThread = new Thread(new ThreadStart(this.ToDoPreThread));
            eepromHandlerThread.Name = "EepromHandlerThread";
            SetMyFormStyle();
        }

        /// <summary>
        /// Applies the shared display colours to the table and buttons, and copies the control's
        /// own colours to the checkboxes and the size label.
        /// </summary>
        private void SetMyFormStyle()
        {
            SuspendLayout();
            dListViewEeprom.SetColors(Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorInactiveBack, Display.ColorActiveText, Display.ColorActiveBack, Display.ColorAlternateBack, Display.ColorActiveForm, Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorActiveBorder, Display.ColorHeaderBorder, Display.ColorHeaderText, Display.ColorHeaderBack, Display.ColorAltHeaderBack);
            nctButton_DownloadFromXML.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            nctButton_SaveToFile.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            nctButton_DownloadFromBIN.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            nctButton_SmartView.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            nctButton_EnablePDIAccess.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            nctButton_DisablePDIAccess.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            nctButton_EepromFullErase.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            nctButton_CreatenBinFile.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            this.chkBox_WriteEnable.ForeColor = this.ForeColor;
            this.chkBox_WriteEnable.BackColor = this.BackColor;
            this.checkBox_ReloadAfterWrite.ForeColor = this.ForeColor;
            this.checkBox_ReloadAfterWrite.BackColor = this.BackColor;
            this.nctLabel_Size.BackColor = this.BackColor;
            this.nctLabel_Size.ForeColor = this.ForeColor;
            ResumeLayout();
        }

        /// <summary>
        /// Re-applies the colour scheme whenever the background changes, so the child controls
        /// follow the host's colours.
        /// </summary>
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
                SetMyFormStyle();
            }
        }

        /// <summary>
        /// Selects the slave to show, and ignores a null slave. The first call also makes that
        /// slave the active one. Later calls only set nxtSl, and the worker makes the switch.
        /// </summary>
        public void Init(Slave iSlave, bool tabVisible)
        {
            if (iSlave == null) { return; }
            nxtSl = iSlave;
            if (actSl == null) { actSl = iSlave; }
            // With no operation pending, the worker restarts for the new slave. A running
            // operation is not interrupted: when it finishes at readMode_Start, the differing
            // physNum sends the worker to restart. If the worker is parked, the error is reported
            // again.
            if (actualEvent == eepromEvents.noEvent) { stateView = stateEepromView.initMode_InitReStart; }
            else if (stateView == stateEepromView.idleAfterError) { stateView = stateEepromView.errorState; }
            nctButton_SmartView.Enabled = false;
            chkBox_WriteEnable.Checked = false;
            panel_NewSerialNumber.Visible = false;
            // The thread starts on the first Init with a visible tab. Every visible Init then
            // wakes it.
            if (tabVisible)
            {
                if (eepromHandlerThread.ThreadState == ThreadState.Unstarted ||
                    eepromHandlerThread.ThreadState == ThreadState.Stopped)
                {
                    eepromHandlerThread.Start();
                }
                EepromUsageRequest.Set();
            }
        }

        public void StopThread() { runThread = false; if (eepromHandlerThread != null) { eepromHandlerThread.Interrupt(); } }

        private void ToDoPreThread()
        {
            try { while (runThread) { ToDoThread(); } } catch { }
        }

        /// <summary>
        /// Progress setter invoked from the worker. The callers pass values from 0 to 999, which
        /// stay under the bar's Maximum of 1000.
        /// </summary>
        void setProgressbar(bool iVisible, int iValue)
        {
            progressBarEeprom.Value = iValue;
            progressBarEeprom.Visible = iVisible;
        }

        /// <summary>
        /// Runs one step of the state machine. Register accesses follow one pattern. A request
        /// state calls GetECatMemory or SetECatMemory, and a return of 0 moves on to the response
        /// state. The response state repeats the identical call: 0 keeps the state so the next pass
        /// polls again, 1 means the access finished and data holds the result, and any other value
        /// is an error. Invoke blocks until the UI thread has finished.
        /// </summary>
        private void ToDoThread()
        {
            // No slave yet, so there is nothing to do until Init sets one.
            if (actSl == null) { return; }
            try
            {
                switch (stateView)
                {
                  case stateEepromView.idleAfterError:
                      // Blocks until a UI action signals. That action has already changed the
                      // state, so the next pass continues from there.
                      EepromUsageRequest.WaitOne();
                      break;
                    case stateEepromView.initMode_InitReStart:
                        // Takes over the slave passed by a later Init.
                        if (actSl.physNum != nxtSl.physNum && nxtSl != null) { actSl = nxtSl; }
                        // Invoke needs a window handle. Without one, the step returns and is
                        // retried on the next pass.
                        if (this.IsHandleCreated) { this.Invoke(new VoidVoidDelegate(this.dListViewEeprom_Create)); } else { return; }
                        // Resetting the position and the event drops any operation that was still
                        // pending at the restart.
                        actualRow = 0; actualColumn = 0; actualEvent = eepromEvents.noEvent;
                        Memory.RstECatMemory();
                        this.Invoke(new dlgSetProgressbar(setProgressbar), new object[2] { false, 0 });
                        stateView = stateEepromView.initMode_CheckAccessReq;
                        break;
                    case stateEepromView.initMode_CheckAccessReq:
                        // Requests four bytes from 0x0500 onwards. The completed reply fills
                        // data[0] to data[3].
                        if (Memory.GetECatMemory(actSl.physNum, 0x0500, 0x0004, ref this.data) == 0)
                        {
                            stateView = stateEepromView.initMode_CheckAccessResp;
                        }
                        else { errorCode = eepromErrors.interfaceBusy; stateView = stateEepromView.errorState; }
                        break;
                    case stateEepromView.initMode_CheckAccessResp:
                        byte replyC = Memory.GetECatMemory(actSl.physNum, 0x0500, 0x0004, ref this.data);
                        // A result of 0 means the read is still pending: the state stays the same
                        // and the next pass polls again.
                        if (replyC == 0) { } else if (replyC == 1)
                        {
                            if ((this.data[0] & 0x01) == 1) //EEPROM kontrol a PDI-nál van
                            {
                                // Which question is asked depends on bit 0 of the second byte,
                                // which is 0x0501.
                                string msg = (this.data[1] & 0x01) == 1 ? ZentaDex_Resource.EEPROM_VIEW_QUESTION_PDIUSEEEPROM : ZentaDex_Resource.EEPROM_VIEW_QUESTION_OFFEREDPDI;
                                if ((VELRETORDialogResult)(this.Invoke(new DialogStringDelegate(ControlTakeBackQestion), new object[1] { msg })) == VELRETORDialogResult.Yes)
                                {
                                    // Writes 0x02 to 0x0500 now and 0x00 once that write
                                    // completes, then restarts. The restart reads 0x0500 again and
                                    // goes on to reading only when bit 0 is clear.
                                    this.data[0] = 0x02;
                                    if (Memory.SetECatMemory(actSl.physNum, 0x0500, 0x001, ref this.data) == 0)
                                    {
                                        stateView = stateEepromView.initMode_WriteAccessResp;
                                    }
                                    else
                                    { errorCode = eepromErrors.interfaceBusy; stateView = stateEepromView.errorState; }
                                }
                                else { errorCode = eepromErrors.pdiEepromControl; stateView = stateEepromView.errorState; }
                                // Returns without clearing errors. The queued write, or the error
                                // state, runs on the next pass.
                                return;
                            }
                            // Bit 6 of the third byte (0x0502) selects 8-byte reads, otherwise 4.
                            // With 8, a 16-byte row takes two read commands instead of four.
                            readByteGroup = (this.data[2] & 0x40) > 0 ? (byte)0x08 : (byte)0x04;
                            stateView = stateEepromView.initMode_ClearErrorReq;
                        }
                        else { errorCode = eepromErrors.sendError; stateView = stateEepromView.errorState; }
                        break;
                    case stateEepromView.initMode_WriteAccessResp:
                        // Polls the write of 0x02 queued in the previous state. data[0] still
                        // holds 0x02, so the repeated call is the same access.
                        byte replyW = Memory.SetECatMemory(actSl.physNum, 0x0500, 0x001, ref this.data);
                        if (replyW == 0) { }
                        else if (replyW == 1)
                        {
                            // Queues the follow-up write of 0x00 to the same register.
                            data[0] = 0x00;
                            if (Memory.SetECatMemory(actSl.physNum, 0x0500, 0x001, ref this.data) == 0)
                            {
                                stateView = stateEepromView.initMode_ClearAccessReq;
                            }
                            else { errorCode = eepromErrors.interfaceBusy; stateView = stateEepromView.errorState; }
                        }
                        else { errorCode = eepromErrors.sendError; stateView = stateEepromView.errorState; }
                        break;
                    case stateEepromView.initMode_ClearAccessReq:
                        byte replyA = Memory.SetECatMemory(actSl.physNum, 0x0500, 0x0001, ref this.data);
                        if (replyA == 0) { }
                        else if (replyA == 1)
                        {
                            // Back to the start to check that bit 0 of 0x0500 is now clear.
                            stateView = stateEepromView.initMode_InitReStart;
                        }
                        else { errorCode = eepromErrors.sendError; stateView = stateEepromView.errorState; }
                        break;
                    case stateEepromView.initMode_ClearErrorReq:
                        // Clears both bytes at 0x0502 and 0x0503, the command and status bytes
                        // that the later states write and test, before any read starts.
                        data[0] = data[1] = 0x00;
                        if (Memory.SetECatMemory(actSl.physNum, 0x0502, 0x0002, ref this.data) == 0)
                        {
                            stateView = stateEepromView.initMode_ClearErrorResp;
                        }
                        else { errorCode = eepromErrors.interfaceBusy; stateView = stateEepromView.errorState; }
                        break;
                    case stateEepromView.initMode_ClearErrorResp:
                        byte replyE = Memory.SetECatMemory(actSl.physNum, 0x0502, 0x0002, ref this.data);
                        if (replyE == 0) { }
                        else if (replyE == 1)
                        {
                            stateView = stateEepromView.readMode_Start;
                        }
                        else { errorCode = eepromErrors.sendError; stateView = stateEepromView.errorState; }
                        break;
                    case stateEepromView.readMode_Start:
                        // Fresh counters for whichever step starts next.
                        reTryCounter = busyCounter = 0;
                        // A different pending slave forces a restart before any operation runs.
                        if (actSl.physNum == nxtSl.physNum)
                        {
                            switch (actualEvent)
                            {
                                // A save first collects the rows already read, then reads the
                                // missing ones.
                                case eepromEvents.saveEvent: stateView = stateEepromView.readMode_CollectData; break;
                                case eepromEvents.writeEvent: stateView = stateEepromView.writeMode_Start; break;
                                case eepromEvents.byteWrEvent: stateView = stateEepromView.byteMode_StartWrite; break;
                                case eepromEvents.accessEvent: stateView = stateEepromView.accessMode_StartReq; break;
                                default:
                                    // With no event, the worker reads the first unread visible
                                    // row. If there is none, it sleeps until scrolling, a click or
                                    // a button signals.
                                    if ((bool)(this.Invoke(new BoolVoidDelegate(this.CheckEmptyRows))))
                                    {
                                        stateView = stateEepromView.readMode_ReadRowReq;
                                        actualColumn = 0; reTryCounter = 0;
                                    }
                                    else { EepromUsageRequest.WaitOne(); }
                                    break;
                            }
                        }
                        else { stateView = stateEepromView.initMode_InitReStart; }
                        break;
                    case stateEepromView.readMode_ReadRowReq:
                        data[0] = 0x01;
                        // The byte offset is halved because the device is addressed in 2-byte
                        // words: row 2, column 8 gives (32 + 8) >> 1 = 20. data[0] = 0x01 goes to
                        // 0x0503 and the address goes to 0x0504..0x0507.
                        Array.Copy(BitConverter.GetBytes(((actualRow * 16 + actualColumn) >> 1)), 0, data, 1, 4);
                        if (Memory.SetECatMemory(actSl.physNum, 0x0503, 0x0005, ref this.data) == 0)
                        {
                            stateView = stateEepromView.readMode_ReadRowResp;
                        }
                        else { errorCode = eepromErrors.interfaceBusy; stateView = stateEepromView.errorState; }
                        break;
                    case stateEepromView.readMode_ReadRowResp:
                        byte replyR = Memory.SetECatMemory(actSl.physNum, 0x0503, 0x0005, ref this.data);
                        if (replyR == 0) { }
                        else if (replyR == 1)
                        {
                            // Queues a 13-byte read from 0x0503. data[0] becomes the status byte,
                            // and data[5] to data[12] hold the bytes from 0x0508 on.
                            if (Memory.GetECatMemory(actSl.physNum, 0x0503, 0x000D, ref this.data) == 0)
                            {
                                stateView = stateEepromView.readMode_DataResp;
                                busyCounter = 0;
                            }
                            else { errorCode = eepromErrors.interfaceBusy; stateView = stateEepromView.errorState; }
                        }
                        else { errorCode = eepromErrors.sendError; stateView = stateEepromView.errorState; }
                        break;
                    // Re-issues the status read after a busy wait.
                    case stateEepromView.readMode_GetStatus:
                        if (Memory.GetECatMemory(actSl.physNum, 0x0503, 0x000D, ref this.data) == 0)
                        {
                            stateView = EcatEepromHexView.stateEepromView.readMode_DataResp;
                        }
                        else { errorCode = eepromErrors.interfaceBusy; stateView = stateEepromView.errorState; }
                        break;
                    case stateEepromView.readMode_DataResp:
                        byte replyD = Memory.GetECatMemory(actSl.physNum, 0x0503, 0x000D, ref this.data);
                        if (replyD == 0) { }
                        else if (replyD == 1)
                        {
                            // The top three status bits are clear, so the read succeeded.
                            if ((this.data[0] & 0xE0) == 0)
                            {
                                // Copies readByteGroup bytes from data[5] into the table, starting
                                // at actualColumn.
                                this.Invoke(new VoidVoidDelegate(this.dListViewEeprom_FillHex));
                                actualColumn += readByteGroup;
                                reTryCounter = 0;
                                // With groups of 4 the columns go 0, 4, 8, 12, and reaching 16
                                // ends the row.
                                if (actualColumn < 16) { stateView = stateEepromView.readMode_ReadRowReq; }
                                else
                                {
                                    this.Invoke(new VoidVoidDelegate(this.dListViewEeprom_FillAscii));
                                    // During a save, a finished row goes back to collecting, so
                                    // the next missing row is chosen. Otherwise the dispatcher
                                    // picks the next unread visible row.
                                    stateView = actualEvent != eepromEvents.saveEvent ? stateEepromView.readMode_Start : stateEepromView.readMode_CollectData;
                                }
                            }
                            else if ((this.data[0] & 0xE0) == 0x80)
                            {
                                // Only 0x80 in the top bits counts as busy. The worker waits 5 ms
                                // and reads the status again, at most 10 times.
                                if (busyCounter++ < 10) { Thread.Sleep(waitTimeBusy); stateView = stateEepromView.readMode_GetStatus; }
                                else { errorCode = this.ErrorFromEsc(this.data[0]); stateView = EcatEepromHexView.stateEepromView.errorState; }
                            }
                            else
                            {
                                // Any other error bit makes the worker resend the whole read
                                // command, at most 10 times, before ErrorFromEsc names the
                                // failure.
                                if (reTryCounter++ < 10) { Thread.Sleep(WaitTimeReTry); stateView = stateEepromView.readMode_ReadRowReq; } 
                                else { errorCode = this.ErrorFromEsc(this.data[0]); stateView = EcatEepromHexView.stateEepromView.errorState; }
                            }
                        }
                        else { errorCode = eepromErrors.sendError; stateView = stateEepromView.errorState; }
                        break;
                    case stateEepromView.readMode_CollectData:
                        // Copies every read row from actualRow onwards into saveData, and stops at
                        // the first unread row.
                        this.Invoke(new VoidVoidDelegate(this.CheckRowToSave));
                        // All rows are collected once actualRow reaches saveFileSize / 16; a
                        // 1024-byte save ends at row 64.
                        if (actualRow == saveFileSize / 16)
                        {
                            // The event is cleared and the state reset before the file is written,
                            // so the worker is idle again even if the file write fails.
                            actualEvent = eepromEvents.noEvent;
                            stateView = stateEepromView.readMode_Start;
                            this.Invoke(new VoidVoidDelegate(this.binWriteToFile));
                            System.Threading.Thread.Sleep(100);
                            this.Invoke(new dlgSetProgressbar(setProgressbar), new object[2] { false, 0 });
                        }
                        else { stateView = stateEepromView.readMode_ReadRowReq; actualColumn = 0; reTryCounter = 0; }
                        break;
                    case stateEepromView.writeMode_Start:
                        // Reads the status byte at 0x0503 before the first write. Any error bit
                        // found there aborts at once, without a retry.
                        if (Memory.GetECatMemory(actSl.physNum, 0x0503, 0x0001, ref this.data) == 0)
                        {
                            stateView = stateEepromView.writeMode_CheckBusy;
                        }
                        else { errorCode = eepromErrors.interfaceBusy; stateView = stateEepromView.errorState; }
                        break;
                    case stateEepromView.writeMode_CheckBusy:
                        byte replyB = Memory.GetECatMemory(actSl.physNum, 0x0503, 0x0001, ref this.data);
                        if (replyB == 0) { }
                        else if (replyB == 1)
                        {
                            if ((this.data[0] & 0xE0) == 0)
                            {
                                stateView = stateEepromView.writeMode_SendData;
                                reTryCounter = 0; byteCounter = 0;
                            }
                            else { errorCode = this.ErrorFromEsc(this.data[0]); stateView = stateEepromView.errorState; }
                        }
                        else { errorCode = eepromErrors.sendError; stateView = stateEepromView.errorState; }
                        break;
                    case stateEepromView.writeMode_SendData:
                        // When every byte has been sent, the worker switches to reading the whole
                        // image back from offset 0.
                        if (byteCounter != fileData.Length)
                        {
                            // Eight bytes are written from 0x0502: 0x01 and 0x02 go to 0x0502 and
                            // 0x0503, the word address to 0x0504..0x0507, and two image bytes to
                            // 0x0508..0x0509. For example, byteCounter 6 sends fileData[6..7] to
                            // word 3.
                            data[0] = 0x01;
                            data[1] = 0x02;
                            Array.Copy(BitConverter.GetBytes(byteCounter >> 1), 0, data, 2, 4);
                            Array.Copy(fileData, byteCounter, data, 6, EcatEepromHexView.writeByteGroup);
                            if (Memory.SetECatMemory(actSl.physNum, 0x0502, 0x0008, ref this.data) == 0)
                            {
                                stateView = stateEepromView.writeMode_SendCheck;
                                busyCounter = 0;
                            }
                            else { errorCode = eepromErrors.interfaceBusy; stateView = stateEepromView.errorState; }
                        }
                        else { stateView = stateEepromView.writeMode_CheckRead; byteCounter = 0; reTryCounter = 0; }
                        break;
                    case stateEepromView.writeMode_SendCheck:
                        byte replyS = Memory.SetECatMemory(actSl.physNum, 0x0502, 0x0008, ref this.data);
                        if (replyS == 0) { }
                        else if (replyS == 1)
                        {
                            // Reads two bytes from 0x0503 to get the status of the write.
                            if (Memory.GetECatMemory(actSl.physNum, 0x0503, 0x0002, ref this.data) == 0)
                            {
                                stateView = stateEepromView.writeMode_CheckStatus;
                                busyCounter = 0;
                            }
                            else { errorCode = eepromErrors.interfaceBusy; stateView = stateEepromView.errorState; }
                        }
                        else { errorCode = eepromErrors.sendError; stateView = stateEepromView.errorState; }
                        break;
                    case stateEepromView.writeMode_GetStatus:
                        if (Memory.GetECatMemory(actSl.physNum, 0x0503, 0x0002, ref this.data) == 0)
                        {
                            stateView = stateEepromView.writeMode_CheckStatus;
                        }
                        else { errorCode = eepromErrors.interfaceBusy; stateView = stateEepromView.errorState; }
                        break;
                    case stateEepromView.writeMode_CheckStatus:
                        byte replyT = Memory.GetECatMemory(actSl.physNum, 0x0503, 0x0002, ref this.data);
                        if (replyT == 0) { }
                        else if (replyT == 1)
                        {
                            if ((this.data[0] & 0xE0) == 0)
                            {
                                byteCounter = byteCounter + EcatEepromHexView.writeByteGroup;

                                // When the serial number is kept and bytes 26..27 have just been
                                // written, byteCounter is 28 and jumps to 32, so the words at 28
                                // and 30 are never sent.
                                if (!overWriteSerNum && byteCounter == 28) //0x001c offset
                                {
                                    byteCounter += 4;
                                    if (byteCounter == fileData.Length) //Ha a serial number a vége
                                    {
                                        stateView = stateEepromView.writeMode_CheckRead;
                                        byteCounter = 0; reTryCounter = 0;
                                        return;
                                    }
                                }
                                reTryCounter = 0;
                                // Writing fills the first half of the bar: a length of 1024 with
                                // byteCounter at 512 gives 999 * 512 / 2048 = 249.
                                this.Invoke(new dlgSetProgressbar(setProgressbar), new object[2] { true, (int)(999 * ((float)byteCounter / (float)(fileData.Length * 2))) });
                                stateView = EcatEepromHexView.stateEepromView.writeMode_SendData;
                            }
                            else if ((this.data[0] & 0xE0) == 0x80)
                            {
                                if (busyCounter++ < 10) { Thread.Sleep(waitTimeBusy); stateView = stateEepromView.writeMode_GetStatus; }
                                else { errorCode = this.ErrorFromEsc(this.data[0]); stateView = EcatEepromHexView.stateEepromView.errorState; }
                            }
                            else
                            {
                                // A failed write is resent with the same byteCounter.
                                if (reTryCounter++ < 10) { Thread.Sleep(WaitTimeReTry); stateView = EcatEepromHexView.stateEepromView.writeMode_SendData; }
                                else { errorCode = this.ErrorFromEsc(this.data[0]); stateView = stateEepromView.errorState; }
                            }
                        }
                        else { errorCode = eepromErrors.interfaceBusy; stateView = stateEepromView.errorState; }
                        break;
                    case stateEepromView.writeMode_CheckRead:
                        // When the read-back reaches the end, the worker either reloads or
                        // finishes, as the reload checkbox decides.
                        if (byteCounter != fileData.Length)
                        {
                            data[0] = 0x01;
                            // Same read command as the table read, but addressed by the offset in
                            // the image.
                            Array.Copy(BitConverter.GetBytes(byteCounter >> 1), 0, data, 1, 4);
                            if (Memory.SetECatMemory(actSl.physNum, 0x0503, 0x0005, ref this.data) == 0)
                            {
                                stateView = EcatEepromHexView.stateEepromView.writeMode_CheckReadResp;
                            }
                            else { errorCode = eepromErrors.interfaceBusy; stateView = stateEepromView.errorState; }
                        }
                        else
                        {
                            // Asked on the UI thread because the checkbox belongs to it.
                            if ((bool)(this.Invoke(new BoolVoidDelegate(this.CheckReloadState))))
                            {
                                stateView = stateEepromView.writeMode_ReloadReq;
                            }
                            else { stateView = stateEepromView.writeMode_EndOfWrite; }
                        }
                        break;
                    case stateEepromView.writeMode_CheckReadResp:
                        byte replyF = Memory.SetECatMemory(actSl.physNum, 0x0503, 0x0005, ref this.data);
                        if (replyF == 0) { }
                        else if (replyF == 1)
                        {
                            if(Memory.GetECatMemory(actSl.physNum, 0x0503, 0x000D, ref this.data) == 0)
                            {
                                stateView = EcatEepromHexView.stateEepromView.writeMode_CheckDataResp;
                                busyCounter = 0;
                            }
                            else { errorCode = eepromErrors.interfaceBusy; stateView = stateEepromView.errorState; }
                        }
                        else { errorCode = eepromErrors.interfaceBusy; stateView = stateEepromView.errorState; }
                        break;
                    case stateEepromView.writeMode_GetStatusCheck:
                        if (Memory.GetECatMemory(actSl.physNum, 0x0503, 0x000D, ref this.data) == 0)
                        {
                            stateView = EcatEepromHexView.stateEepromView.writeMode_CheckDataResp;
                        }
                        else { errorCode = eepromErrors.interfaceBusy; stateView = stateEepromView.errorState; }
                        break;
                    case stateEepromView.writeMode_CheckDataResp:
                        byte replyH = Memory.GetECatMemory(actSl.physNum, 0x0503, 0x000D, ref this.data);
                        if (replyH == 0) { }
                        else if (replyH == 1)
                        {
                            if (((this.data[0] & 0xE0) == 0x00))
                            {
                                // Compares each byte of the read group with the image, skipping
                                // bytes 28..31 when the serial number is kept. Any difference
                                // stops the write with writeCheckError.
                                for (int i = 0; i < readByteGroup; i++)
                                {
                                    {
                                        if (!overWriteSerNum && byteCounter + i >= 28 && byteCounter + i <= 31) { } //0x001c offset
                                        else
                                        {
                                            if (fileData[byteCounter + i] != this.data[i + 5])
                                            {
                                                errorCode = eepromErrors.writeCheckError; stateView = stateEepromView.errorState;
                                                return;
                                            }
                                        }
                                    }
                                }
                                byteCounter += readByteGroup;
                                reTryCounter = 0;
                                // Checking fills the second half of the bar: a length of 1024 with
                                // byteCounter at 512 gives 999 * 1536 / 2048 = 749.
                                this.Invoke(new dlgSetProgressbar(setProgressbar), new object[2] { true, (int)(999 * (((float)(byteCounter + fileData.Length)) / (float)(fileData.Length * 2))) });
                                stateView = EcatEepromHexView.stateEepromView.writeMode_CheckRead;
                            }
                            else if ((this.data[0] & 0xE0) == 0x80)
                            {
                                if (this.busyCounter++ < 10)
                                {
                                    Thread.Sleep(waitTimeBusy); stateView = EcatEepromHexView.stateEepromView.writeMode_GetStatusCheck;
                                }
                                else { errorCode = this.ErrorFromEsc(this.data[0]); stateView = EcatEepromHexView.stateEepromView.errorState; }
                            }
                            else
                            {
                                if (reTryCounter++ < 10)
                                {
                                    Thread.Sleep(WaitTimeReTry);
                                    // An error status resends the read command for the same
                                    // offset.
                                    stateView = EcatEepromHexView.stateEepromView.writeMode_CheckRead;
                                }
                                else { errorCode = this.ErrorFromEsc(this.data[0]); stateView = EcatEepromHexView.stateEepromView.errorState; }
                            }
                        }
                        else { errorCode = eepromErrors.sendError; stateView = EcatEepromHexView.stateEepromView.errorState; return; }
                        break;
                    case stateEepromView.writeMode_ReloadReq:
                        // Writes 0x04 to 0x0503 when reload-after-write is ticked. The single-word
                        // write path sends the same command.
                        this.data[0] = 0x04;
                        if (Memory.SetECatMemory(actSl.physNum, 0x0503, 0x0001, ref this.data) == 0)
                        {
                            stateView = EcatEepromHexView.stateEepromView.writeMode_ReloadResp;
                        } else { errorCode = eepromErrors.interfaceBusy; stateView = stateEepromView.errorState; }
                        break;
                    case stateEepromView.writeMode_ReloadResp:
                        byte replyL = Memory.SetECatMemory(actSl.physNum, 0x0503, 0x0001, ref this.data);
                        if (replyL == 0) { }
                        else if (replyL == 1)
                        {
                            stateView = EcatEepromHexView.stateEepromView.writeMode_EndOfWrite;
                        }
                        else { errorCode = eepromErrors.interfaceBusy; stateView = stateEepromView.errorState; }
                        break;
                    case stateEepromView.writeMode_EndOfWrite:
                        // The restart rebuilds and re-reads the whole table, so the view shows
                        // what was written.
                        this.stateView = EcatEepromHexView.stateEepromView.initMode_InitReStart;
                        this.Invoke(new EcatEepromHexView.VoidStringDelegate(this.eepromWriteLog_BinWrite), new object[1] { writeLogMessage });
                        if ((bool)this.Invoke(new BoolVoidDelegate(this.CheckReloadState)))
                        {
                            // Pauses half a second before the restart when the reload command was
                            // sent.
                            System.Threading.Thread.Sleep(500);
                        }
                        break;
                    case stateEepromView.byteMode_StartWrite:
                        // Same 8-byte layout as the image write, addressed by cellWrAddr, so byte
                        // address 52 becomes word 26.
                        data[0] = 0x01;
                        data[1] = 0x02;
                        Array.Copy(BitConverter.GetBytes(cellWrAddr >> 1), 0, data, 2, 4);
                        data[6] = cellWrData[0];
                        data[7] = cellWrData[1];
                        if (Memory.SetECatMemory(actSl.physNum, 0x0502, 0x0008, ref this.data) == 0)
                        {
                            // Marks the row unread as soon as the write is queued, so it is
                            // re-read afterwards whatever the outcome.
                            this.Invoke(new VoidIntDelegate(this.InvalidateRow), new object[1] { byteWrRow });
                            stateView = stateEepromView.byteMode_StartResp;
                        }
                        else { errorCode = eepromErrors.interfaceBusy; stateView = stateEepromView.errorState; }
                        break;
                    case stateEepromView.byteMode_StartResp:
                        byte replyX = Memory.SetECatMemory(actSl.physNum, 0x0502, 0x0008, ref this.data);
                        if (replyX == 0) { }
                        else if (replyX == 1)
                        {
                            if(Memory.GetECatMemory(actSl.physNum, 0x0503, 0x0002, ref this.data) == 0)
                            {
                                stateView = stateEepromView.byteMode_CheckData;
                                busyCounter = 0;
                            }
                            else { errorCode = eepromErrors.interfaceBusy; stateView = stateEepromView.errorState; }
                        }
                        else { errorCode = eepromErrors.interfaceBusy; stateView = stateEepromView.errorState; }
                        break;
                    case stateEepromView.byteMode_GetStatus:
                        if (Memory.GetECatMemory(actSl.physNum, 0x0503, 0x0002, ref this.data) == 0)
                        {
                            stateView = stateEepromView.byteMode_CheckData;
                        }
                        else { errorCode = eepromErrors.interfaceBusy; stateView = stateEepromView.errorState; }
                        break;
                    case stateEepromView.byteMode_CheckData:
                        byte replyU = Memory.GetECatMemory(actSl.physNum, 0x0503, 0x0002, ref this.data);
                        if (replyU == 0) { }
                        else if (replyU == 1)
                        {
                            if ((this.data[0] & 0xE0) == '\0')
                            {
                                // A value below 256 is a CRC computed by ValidatingData. 0xFFFF
                                // means no CRC write follows.
                                if (cellWrNewCRC < 256)
                                {
                                    stateView = EcatEepromHexView.stateEepromView.byteMode_WriteCRC;
                                    reTryCounter = 0;
                                }
                                else if ((bool)this.Invoke(new BoolVoidDelegate(this.CheckReloadState)))
                                {
                                    stateView = EcatEepromHexView.stateEepromView.byteMode_ReloadEepromReq;
                                }
                                else { stateView = EcatEepromHexView.stateEepromView.byteMode_EndOfByteWrite; }
                            }
                            else if ((this.data[0] & 0xE0) == 0x80)
                            {
                                if (this.busyCounter++ < 10) { Thread.Sleep(waitTimeBusy); stateView = stateEepromView.byteMode_GetStatus; }
                                else { errorCode = this.ErrorFromEsc(this.data[0]); stateView = EcatEepromHexView.stateEepromView.errorState; }
                            }
                            else
                            {
                                // An error status resends the same data word, up to 10 times.
                                if (reTryCounter++ < 10)
                                {
                                    Thread.Sleep(WaitTimeReTry);
                                    stateView = stateEepromView.byteMode_StartWrite;
                                }
                                else { errorCode = this.ErrorFromEsc(this.data[0]); stateView = EcatEepromHexView.stateEepromView.errorState; }
                            }
                        }
                        else { errorCode = eepromErrors.interfaceBusy; stateView = stateEepromView.errorState; }
                        break;
                    case stateEepromView.byteMode_WriteCRC:
                        data[0] = 0x01;
                        data[1] = 0x02;
                        // Word address 7 is byte offset 14 (0x0E), where binReadFromFile looks for
                        // the CRC. The two bytes sent are the CRC and the zero upper byte of the
                        // uint.
                        Array.Copy(BitConverter.GetBytes(7), 0, data, 2, 4);
                        Array.Copy(BitConverter.GetBytes(cellWrNewCRC), 0, data, 6, 2);
                        
                        if (Memory.SetECatMemory(actSl.physNum, 0x0502, 0x0008, ref this.data) == 0)
                        {
                            stateView = stateEepromView.byteMode_WriteCRCResp;
                        }
                        else { errorCode = eepromErrors.interfaceBusy; stateView = stateEepromView.errorState; }
                        break;
                    case stateEepromView.byteMode_WriteCRCResp:
                        byte replyY = Memory.SetECatMemory(actSl.physNum, 0x0502, 0x0008, ref this.data);
                        if (replyY == 0) { }
                        else if (replyY == 1)
                        {
                            if (Memory.GetECatMemory(actSl.physNum, 0x0503, 0x0002, ref this.data) == 0)
                            {
                                stateView = stateEepromView.byteMode_CheckCRCStatus;
                                busyCounter = 0;
                            }
                            else { errorCode = eepromErrors.interfaceBusy; stateView = stateEepromView.errorState; }
                        }
                        else { errorCode = eepromErrors.interfaceBusy; stateView = stateEepromView.errorState; }
                        break;
                    case stateEepromView.byteMode_GetStatusCRC:
                        if (Memory.GetECatMemory(actSl.physNum, 0x0503, 0x0002, ref this.data) == 0)
                        {
                            stateView = stateEepromView.byteMode_CheckCRCStatus;
                        }
                        else { errorCode = eepromErrors.interfaceBusy; stateView = stateEepromView.errorState; }
                        break;
                    case stateEepromView.byteMode_CheckCRCStatus:
                        byte replyZ = Memory.GetECatMemory(actSl.physNum, 0x0503, 0x0002, ref this.data);
                        if (replyZ == 0) { }
                        else if (replyZ == 1)
                        {
                            if ((this.data[0] & 0xE0) == '\0')
                            {
                                if ((bool)(this.Invoke(new BoolVoidDelegate(this.CheckReloadState))))
                                {
                                    stateView = EcatEepromHexView.stateEepromView.byteMode_ReloadEepromReq;
                                }
                                else { stateView = EcatEepromHexView.stateEepromView.byteMode_EndOfByteWrite; }
                            }
                            else if ((this.data[0] & 0xE0) == 0x80)
                            {
                                if (this.busyCounter++ < 10) { Thread.Sleep(waitTimeBusy); stateView = stateEepromView.byteMode_GetStatusCRC; }
                                else { errorCode = this.ErrorFromEsc(this.data[0]); stateView = EcatEepromHexView.stateEepromView.errorState; }
                            }
                            else
                            {
                                // An error status resends the CRC word, up to 10 times.
                                if (reTryCounter++ < 10)
                                {
                                    Thread.Sleep(WaitTimeReTry);
                                    stateView = stateEepromView.byteMode_WriteCRC;
                                }
                                else { errorCode = this.ErrorFromEsc(this.data[0]); stateView = EcatEepromHexView.stateEepromView.errorState; }
                            }
                        }
                        else { errorCode = eepromErrors.interfaceBusy; stateView = stateEepromView.errorState; }
                        break;
                    case stateEepromView.byteMode_ReloadEepromReq:
                        this.data[0] = 0x04;
                        
                        if (Memory.SetECatMemory(actSl.physNum, 0x0503, 0x0001, ref this.data) == 0)
                        {
                            stateView = EcatEepromHexView.stateEepromView.byteMode_ReloadEepromResp;
                        } else { errorCode = eepromErrors.interfaceBusy; stateView = stateEepromView.errorState; }
                        break;
                    case stateEepromView.byteMode_ReloadEepromResp:
                        byte replyM = Memory.SetECatMemory(actSl.physNum, 0x0503, 0x0001, ref this.data);
                        if (replyM == 0) { }
                        else if (replyM == 1)
                        {
                            stateView = EcatEepromHexView.stateEepromView.byteMode_EndOfByteWrite;
                        }
                        else { errorCode = eepromErrors.interfaceBusy; stateView = stateEepromView.errorState; }
                        break;
                    case stateEepromView.byteMode_EndOfByteWrite:
                        try
                        {
                            // After the pause the worker returns to readMode_Start. There
                            // CheckEmptyRows finds the invalidated row and reads it again.
                            System.Threading.Thread.Sleep(500);
                            actualEvent = eepromEvents.noEvent;
                            stateView = EcatEepromHexView.stateEepromView.readMode_Start;
                            this.Invoke(new EcatEepromHexView.VoidVoidDelegate(this.eepromWriteLog_ByteWrite));
                        }
                        catch { }
                        break;
                    case stateEepromView.accessMode_StartReq:
                        // Reads 0x0500..0x0503 again so the PDI bits are current before the access
                        // byte is written.
                        if (Memory.GetECatMemory(actSl.physNum, 0x0500, 0x0004, ref this.data) == 0)
                        {
                            stateView = EcatEepromHexView.stateEepromView.accessMode_CheckBusy;
                        }
                        else { errorCode = eepromErrors.interfaceBusy; stateView = stateEepromView.errorState; }
                        break;
                    case stateEepromView.accessMode_CheckBusy:
                        byte replyG = Memory.GetECatMemory(actSl.physNum, 0x0500, 0x0004, ref this.data);
                        if (replyG == 0) { }
                        else if (replyG == 1)
                        {
                            if (accessByte == 0x02)
                            {
                                // Disabling while bit 0 of 0x0501 is set needs an extra
                                // confirmation. If the user refuses, the worker restarts without
                                // writing anything.
                                if ((data[1] & 0x01) == 0x01 && (VELRETORDialogResult)this.Invoke(new DialogVoidDelegate(this.ForcedAccessQuestion)) != VELRETORDialogResult.Yes) //EEPROM kontrol a PDI-nál van
                                {
                                    stateView = EcatEepromHexView.stateEepromView.initMode_InitReStart; return;
                                }
                            }
                            else if (accessByte != 0x01)
                            {
                                errorCode = eepromErrors.errInvalidAccess; stateView = stateEepromView.errorState; return;
                            }
                            data[0] = accessByte;
                            if (Memory.SetECatMemory(actSl.physNum, 0x0500, 0x001, ref this.data) == 0)
                            {
                                stateView = EcatEepromHexView.stateEepromView.accessMode_WriteResp;
                            }
                            else { errorCode = eepromErrors.interfaceBusy; stateView = stateEepromView.errorState; }
                        }
                        else { errorCode = eepromErrors.sendError; stateView = stateEepromView.errorState; }
                        break;
                    case stateEepromView.accessMode_WriteResp:
                        byte replyN = Memory.SetECatMemory(actSl.physNum, 0x0500, 0x001, ref this.data);
                        if (replyN == 0) { }
                        else if (replyN == 1)
                        {
                            // Success is reported as soon as the first write completes, before the
                            // 0x00 write that follows when disabling.
                            this.Invoke(new VoidVoidDelegate(this.OperationSuccededMessage));
                            if (accessByte == 0x02) //ha kikapcsoljuk akkor azonnal vissza kell kapcsolni
                            {
                                data[0] = 0x00;
                                if (Memory.SetECatMemory(actSl.physNum, 0x0500, 0x001, ref this.data) == 0)
                                {
                                    stateView = EcatEepromHexView.stateEepromView.accessMode_ClearResp;
                                }
                                else { errorCode = eepromErrors.interfaceBusy; stateView = stateEepromView.errorState; }
                            }
                            else
                            {
                                // Enabling ends here, and the worker goes back to reading visible
                                // rows.
                                actualEvent = eepromEvents.noEvent;
                                stateView = stateEepromView.readMode_Start;
                            }
                        }
                        else { errorCode = eepromErrors.interfaceBusy; stateView = stateEepromView.errorState; }
                        break;
                    case stateEepromView.accessMode_ClearResp:
                        byte replyK = Memory.SetECatMemory(actSl.physNum, 0x0500, 0x001, ref this.data);
                        if (replyK == 0) { }
                        else if (replyK == 1)
                        {
                            // After disabling, the restart re-checks access and rebuilds the
                            // table.
                            stateView = EcatEepromHexView.stateEepromView.initMode_InitReStart;
                        }
                        else { errorCode = eepromErrors.sendError; stateView = stateEepromView.errorState; }
                        break;
                    case stateEepromView.errorState:
                        // Runs the report on the UI thread. The report also sets idleAfterError,
                        // so the next pass blocks.
                        this.Invoke(new VoidVoidDelegate(this.EepromViewErrorHandler));
                        break;
                    default: break;
                }
            }
            catch { errorCode = eepromErrors.tryCatchError; stateView = stateEepromView.errorState; }
        }

        /// <summary>
        /// Runs on the UI thread. It parses the hex cells of each consecutive read row into
        /// saveData and advances actualRow, stopping at the first unread row or at the end. A cell
        /// that cannot be parsed throws, the exception is swallowed, and actualRow stays at that
        /// row.
        /// </summary>
        private void CheckRowToSave()
        {
            try
            {
                while (actualRow < saveFileSize / 16 && dListViewEeprom.Items[actualRow].SubItems[17].Text == "+")
                {
                    for (int i = 0; i < 16; i++)
                    {
                        saveData[actualRow * 16 + i] = Convert.ToByte(dListViewEeprom.Items[actualRow].SubItems[i].Text.Trim(), 16);
                    }
                    // Save progress: row 32 of 64 gives 999 * 32 / 64 = 499.
                    progressBarEeprom.Value = (int)(999 * ((float)actualRow / (float)(saveFileSize / 16)));
                    actualRow++;
                }
            }
            catch { }
        }

        private void OperationSuccededMessage()
        {
            VELRETORMessageBox.Show(null, "Operation succeeded!", "Info", VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Information);
        }

        /// <summary>
        /// Builds the ASCII column from the row's 16 hex cells by appending to the cell.
        /// InvalidateRow and the table build both leave that cell empty.
        /// </summary>
        private void dListViewEeprom_FillAscii()
        {
            for (int j = 0; j < 16; j++)
            {
                dListViewEeprom.Items[actualRow].SubItems[16].Text += byteToAscii(Convert.ToByte(dListViewEeprom.Items[actualRow].SubItems[j].Text.Trim(), 16));
            }
            // The "+" in the hidden column is the flag every other method checks for a read row.
            dListViewEeprom.Items[actualRow].SubItems[17].Text = "+";
        }

        /// <summary>
        /// Writes readByteGroup bytes from data[5] into the current row as two-digit hex, starting
        /// at actualColumn. The status byte in data[0] is not copied.
        /// </summary>
        private void dListViewEeprom_FillHex()
        {
            for (int i = 0; i < readByteGroup; i++)
            {
                dListViewEeprom.Items[actualRow].SubItems[i + actualColumn].Text = data[i + 5].ToString("X2");
            }
        }

        /// <summary>
        /// Rebuilds the table for actSl, with one row per 16 bytes. Each row has its byte offset as
        /// the header, 16 hex cells, an ASCII cell and a hidden flag cell, all in the unread state.
        /// </summary>
        private void dListViewEeprom_Create()
        {
            // An XML size of -1 gives 2048 bytes, and sizes below 128 are raised to 128. A size of
            // 1024 gives 64 rows. For a size that is not a multiple of 16, the last partial row is
            // dropped.
            TABLESIZE = (actSl.xmlEepromByteSize != -1) ? ((actSl.xmlEepromByteSize < 128) ? 128 : actSl.xmlEepromByteSize) : 2048;
            dListViewEeprom.Items.Clear();
            dListViewEeprom.InvalidateAll();
            dListViewEeprom.AutoScroll = false;
            dListViewEeprom.RowHeadersVisible = true;
            dListViewEeprom.RowHeadersTextMax = "0x0000";
            dListViewEeprom.CaptionVisible = false;
            dListViewEeprom.SelectFullRow = false;
            dListViewEeprom.Font = new Font("Courier New", 12, FontStyle.Regular);

            // Columns are created only once. Later rebuilds only replace the rows.
            if (dListViewEeprom.Columns.Count == 0)
            {
                for (int i = 0; i < 18; i++)
                {
                    dListViewEeprom.Columns.Add(new DataListView.DataColumnItem());
                    if (i < 16)
                    {
                        dListViewEeprom.Columns[i].CellType = CellType.TextBox;
                        dListViewEeprom.Columns[i].TextAlign = TextAlignH.Center;
                        dListViewEeprom.Columns[i].ComboList = new DataListView.DataComboList();
                        dListViewEeprom.Columns[i].ComboList.Add("True");
                        dListViewEeprom.Columns[i].Width = 29;
                        dListViewEeprom.Columns[i].Visible = true;
                        dListViewEeprom.Columns[i].Text = i.ToString("X");
                    }
                    if (i == 16)
                    {
                        dListViewEeprom.Columns[i].CellType = CellType.Text;
                        dListViewEeprom.Columns[i].TextAlign = TextAlignH.Center;
                        dListViewEeprom.Columns[i].Width = 180;
                        dListViewEeprom.Columns[i].Visible = true;
                        dListViewEeprom.Columns[i].Text = "ASCII";
                    }
                    if (i == 17)
                    {
                        dListViewEeprom.Columns[i].CellType = CellType.Text;
                        dListViewEeprom.Columns[i].TextAlign = TextAlignH.Center;
                        dListViewEeprom.Columns[i].Width = 60;
                        dListViewEeprom.Columns[i].Visible = false;
                        dListViewEeprom.Columns[i].Text = "Valid";
                    }
                }
            }
            for (int i = 0; i < (TABLESIZE / 16); i++)
            {
                dListViewEeprom.Items.Add(new DataListViewItem());
                dListViewEeprom.Items[i].Text = "0x" + (i * 16).ToString("X4");
                for (int j = 0; j < 16; j++)
                {
                    // "-" marks a byte that has not been read.
                    dListViewEeprom.Items[i].SubItems.Add("-");
                }
                dListViewEeprom.Items[i].SubItems.Add("");
                // Hidden flag column, which stays "-" until FillAscii sets "+".
                dListViewEeprom.Items[i].SubItems.Add("-");
            }
            dListViewEeprom.InvalidateScrollbar(true);
        }

        /// <summary>
        /// Shows letters and digits, and anything else as '.'. The byte is taken as a Latin-1
        /// character, so letters above 0x7F are shown too. 0xFF is 'ÿ', which counts as a letter,
        /// so it is excluded explicitly; it is also the value the full erase writes everywhere.
        /// </summary>
        public static string byteToAscii(byte charByte)
        {
            char tmp = Convert.ToChar(charByte);
            if (!Char.IsLetter(tmp) && !Char.IsDigit(tmp) || charByte == 0xFF) { return "."; }
            return tmp.ToString();
        }

        /// <summary>
        /// Keeps enableWrite in step with the box. Reload-after-write can be changed only while
        /// writing is enabled.
        /// </summary>
        private void chkBox_WriteEnable_CheckStateChanged(object sender, EventArgs e)
        {
            if (chkBox_WriteEnable.Checked) 
            { enableWrite = true; checkBox_ReloadAfterWrite.Enabled = true; }
            else 
            { enableWrite = false; checkBox_ReloadAfterWrite.Enabled = false; }
        }

        /// <summary>
        /// Picks a file and a size, then hands the reading to the worker. With saveEvent set, the
        /// worker collects the read rows, reads the missing ones and writes the file.
        /// </summary>
        private void nctButton_SaveToFile_Click(object sender, EventArgs e)
        {
            if (actualEvent != eepromEvents.noEvent) { return; }
            if (stateView == stateEepromView.idleAfterError)
            {
                VELRETORMessageBox.Show(null, ZentaDex_Resource.EEPROM_VIEW_CLEARERROR, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
                return;
            }
            hideAllPanels();
            try
            {
                FileDialogSaveNew dlg = new FileDialogSaveNew();
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    saveFileName = dlg.FileName;
                    // Only an exact "BIN" or "bin" ending counts, so "dump.Bin" becomes
                    // "dump.Bin.BIN".
                    if (saveFileName.Substring(saveFileName.Length - 3) != "BIN" && saveFileName.Substring(saveFileName.Length - 3) != "bin") { saveFileName += ".BIN"; }
                    switch (comboBoxEepromSize.SelectedIndex)
                    {
                        case 0: { saveFileSize = 128; break; }
                        case 1: { saveFileSize = 256; break; }
                        case 2: { saveFileSize = 512; break; }
                        case 3: { saveFileSize = 1024; break; }
                        case 4: { saveFileSize = 2048; break; }
                        default: { saveFileSize = 2048; break; }
                    }
                    // The size cannot exceed the table: choosing 2048 with a 1024-byte table saves
                    // 1024 bytes.
                    if (dListViewEeprom.Items.Count * 16 < saveFileSize) { saveFileSize = dListViewEeprom.Items.Count * 16; }
                    actualRow = 0;
                    saveData = new byte[saveFileSize];
                    progressBarEeprom.Value = 0;
                    progressBarEeprom.Visible = true;
                    actualEvent = eepromEvents.saveEvent;
                    EepromUsageRequest.Set();
                }
                dlg.Dispose();
            }
            catch (Exception ex)
            {
                VELRETORMessageBox.Show(null, ex.Message, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
                return;
            }
        }

        /// <summary>
        /// Runs on the UI thread from readMode_CollectData. FileMode.Create replaces an existing
        /// file. A failure is only shown, because the worker has already moved on.
        /// </summary>
        private void binWriteToFile()
        {
            try
            {
                using (BinaryWriter writer = new BinaryWriter(File.Open(saveFileName, FileMode.Create)))
                {
                    writer.Write(saveData, 0, saveData.Length);
                }
            }
            catch (Exception e)
            {
                VELRETORMessageBox.Show(null, e.Message, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Loads binFileName into fileData, which must already be binFileSize long, and checks the
        /// CRC of the first 14 bytes against byte 0x0E. On a mismatch the user is asked, and No
        /// rejects the file. A short read or an exception shows an error and returns false. A file
        /// shorter than 15 bytes throws in the CRC step and is rejected the same way.
        /// </summary>
        private bool binReadFromFile()
        {
            try
            {
                int readByte;
                using (BinaryReader reader = new BinaryReader(File.Open(binFileName, FileMode.Open, FileAccess.Read, FileShare.Read)))
                {
                    readByte = reader.Read(fileData, 0, binFileSize);
                }
                if (readByte == binFileSize)
                {
                    if (EcatEepromCRC(fileData) != fileData[0x0e])
                    {
                        if (VELRETORMessageBox.Show(null, ZentaDex_Resource.EEPROM_VIEW_ERR_FILECRC, CommonText.TextError, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1) == VELRETORDialogResult.No) { return false; }
                    }
                    return true;
                }
                else { VELRETORMessageBox.Show(null, ZentaDex_Resource.EEPROM_VIEW_ERR_FILEIO, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error); return false; }
            }
            catch (Exception e)
            {
                VELRETORMessageBox.Show(null, e.Message, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Checks a chosen BIN file and loads it. The write itself starts only from the OK button
        /// of the serial-number panel.
        /// </summary>
        private void nctButton_DownloadFromBIN_Click(object sender, EventArgs e)
        {
            if (actualEvent != eepromEvents.noEvent) { return; }
            if (!actSl.Connected)
            {
                VELRETORMessageBox.Show(null, "EEPROM write not possible!\nDevice not connected!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
                return;
            }
            if (stateView == stateEepromView.idleAfterError)
            {
                VELRETORMessageBox.Show(null, ZentaDex_Resource.EEPROM_VIEW_CLEARERROR, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
                return;
            }
            if (!enableWrite)
            {
                if (VELRETORMessageBox.Show(null, ZentaDex_Resource.EEPROM_VIEW_NOWRITEENABLE + "\n" + CommonText.TextAskForEnable, CommonText.TextWarning, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning) == VELRETORDialogResult.Yes)
                {
                    chkBox_WriteEnable.Checked = true;
                }
                else { return; }
            }
            try
            {
                FileDialogOpenNew dlg = new FileDialogOpenNew(); 
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    System.IO.FileInfo file = new System.IO.FileInfo(dlg.FileName);
                    binFileSize = ((int)file.Length);
                    // Accepted sizes are multiples of 4 from 4 to 32768 bytes: 1022 is refused and
                    // 1024 is accepted.
                    if (binFileSize % 4 != 0 || binFileSize > MAXFILESIZE || binFileSize < 4) 
                    {
                        VELRETORMessageBox.Show(null, ZentaDex_Resource.EEPROM_VIEW_ERR_FILESIZE.Replace("{!}", "\n"), CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error); 
                        return;
                    }
                    // A file larger than the XML-declared size needs confirmation. A declared size
                    // of -1 means none and skips this check.
                    if (actSl.xmlEepromByteSize > -1 && actSl.xmlEepromByteSize < binFileSize &&
                        VELRETORMessageBox.Show(null, "Size of the BIN file is bigger than xml defined EEPROM size!\n" + CommonText.TextContinue, CommonText.TextWarning, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning) == VELRETORDialogResult.No)
                    {
                        return;
                    }

                    fileData = new byte[binFileSize];
                    binFileName = dlg.FileName;
                    // The log text is the file name without its folder.
                    writeLogMessage = ((binFileName.LastIndexOf("\\") > -1) ? binFileName.Substring(binFileName.LastIndexOf("\\") + 1) : binFileName);
                    if (!binReadFromFile()) { return; }

                    // Once the overwrite is confirmed, the serial-number panel opens, and its OK
                    // button starts the write.
                    if (VELRETORMessageBox.Show(null, ZentaDex_Resource.EEPROM_OVRWR_ASK + "\n" + ZentaDex_Resource.EEPROM_OVRWR_WARNING, CommonText.TextWarning, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning) == VELRETORDialogResult.Yes)
                    {
                        this.showNewSerialNumberSetting();
                    }
                }
                dlg.Dispose();
            }
            catch (Exception ex)
            {
                VELRETORMessageBox.Show(null, "Error occured:\n" + ex.Message, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Writes an image of the selected size, filled with 0xFF, through the normal write path.
        /// The serial bytes are included because overWriteSerNum is set to true.
        /// </summary>
        private void nctButton_EepromFullErase_Click(object sender, EventArgs e)
        {
            hideAllPanels();
            try
            {
                if (actualEvent != eepromEvents.noEvent) { return; }
                if (stateView == stateEepromView.idleAfterError)
                {
                    VELRETORMessageBox.Show(null, ZentaDex_Resource.EEPROM_VIEW_CLEARERROR, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
                    return;
                }
                if (VELRETORMessageBox.Show(null, "The full ESI EEPROM content will be deleted!\nThis operation can distroy the slave device!\nAre you sure to continue?", CommonText.TextWarning, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Error) == VELRETORDialogResult.Yes)
                {
                    // Same index-to-size mapping as the save handler.
                    int sel = this.comboBoxEepromSize.SelectedIndex;
                    switch (sel)
                    {
                        case 0: { binFileSize = 128; break; }
                        case 1: { binFileSize = 256; break; }
                        case 2: { binFileSize = 512; break; }
                        case 3: { binFileSize = 1024; break; }
                        case 4: { binFileSize = 2048; break; }
                        default: { binFileSize = 2048; break; }
                    }
                    fileData = new byte[binFileSize];
                    for (int i = 0; i < fileData.Length; i++) { fileData[i] = 0xFF; }
                    overWriteSerNum = true;
                    writeLogMessage = "Full EEPROM erase: " + binFileSize + " bytes";
                    progressBarEeprom.Value = 0;
                    progressBarEeprom.Visible = true;
                    actualEvent = eepromEvents.writeEvent;
                    EepromUsageRequest.Set();
                }
            }
            catch (Exception ex)
            {
                VELRETORMessageBox.Show(null, "Error occured:\n" + ex.Message, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
            }
        }



        /// <summary>
        /// Shared by the XML download button and the create-BIN button. Both build an EEPROM image
        /// from the XML device descriptions. Download writes the image to the device after the
        /// serial-number panel, while create saves it to a file.
        /// </summary>
        private void nctButton_DownloadFromXML_Click(object sender, EventArgs e)
        {
            hideAllPanels();
            // The sender's control name decides the mode. Create mode skips the busy, connection,
            // error and write-enable checks.
            bool createBinFile = (((VELRETORButton)sender).Name == "nctButton_CreatenBinFile");
            if (!createBinFile)
            {
                if (actualEvent != eepromEvents.noEvent) { return; }
                if (!actSl.Connected)
                {
                    VELRETORMessageBox.Show(null, "EEPROM write not possible!\nDevice not connected!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
                    return;
                }
                if (stateView == stateEepromView.idleAfterError)
                {
                    VELRETORMessageBox.Show(null, ZentaDex_Resource.EEPROM_VIEW_CLEARERROR, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
                    return;
                }
                if (!enableWrite)
                {
                    if (VELRETORMessageBox.Show(null, ZentaDex_Resource.EEPROM_VIEW_NOWRITEENABLE + "\n" + CommonText.TextAskForEnable, CommonText.TextWarning, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning) == VELRETORDialogResult.Yes)
                    {
                        chkBox_WriteEnable.Checked = true;
                    }
                    else { return; }
                }
            }
            try
            {
                Slave selSlave = null;
                string errStr = "";
                List<Vendor> vList = new List<Vendor>();
                List<Slave> sList = new List<Slave>();
                bool isAnyVendorBitMapEmpty = false;
                ImageList imgList = null;
                byte[] newEepromData;
                List<FileInfo> fileList = new List<FileInfo>();
                // GetFiles("*.xml") can also return longer extensions such as .xmlx, so each
                // file's extension is checked again.
                foreach (FileInfo sf in new DirectoryInfo(Config.PathECATXml).GetFiles("*.xml"))
                {
                    if (sf.Name.ToUpper().EndsWith(".XML")) { fileList.Add(sf); }
                }
                FileInfo[] files_Xml = fileList.ToArray();

                EcatXmlDeviceView eeepromViewSlaveLister = new EcatXmlDeviceView();
                // Without a parent form, the dialog keeps its own default position.
                if(this.fatherForm != null)
                {
                    eeepromViewSlaveLister.Location = new Point(
                        this.fatherForm.Location.X + this.fatherForm.Width / 2 - eeepromViewSlaveLister.Width / 2,
                        this.fatherForm.Location.Y + this.fatherForm.Height / 2 - eeepromViewSlaveLister.Height / 2);
                }
                // Init returns an empty string on success, otherwise an error text that is shown
                // to the user.
                if ((errStr = eeepromViewSlaveLister.Init(files_Xml)) == "")
                {
                    if (eeepromViewSlaveLister.ShowDialog() == DialogResult.OK)
                    {
                        if ((selSlave = eeepromViewSlaveLister.GetSelectedSlave) != null)
                        {
                            // A fresh slave with only the identity copied is passed to the XML
                            // reader to be filled in. If the name is left at the Unknown text, no
                            // matching device was found.
                            Slave newSl = new Slave("", 0, 0, 0, 0, 0, 0);
                            newSl.vendId = selSlave.vendId;
                            newSl.prodCode = selSlave.prodCode;
                            newSl.revNum = selSlave.revNum;
                            newSl.serNum = selSlave.serNum;
                            sList.Add(newSl);
                            EcatXMLReader xmlReadende = new EcatXMLReader(files_Xml, ref imgList);
                            xmlReadende.XmlValidation = ValidationMode.NeverValidate;
                            xmlReadende.xmlRead(vList, sList, ref isAnyVendorBitMapEmpty, null);
                            if (newSl.name == ZentaDex_Resource.Unknown)
                            {
                                VELRETORMessageBox.Show(null, "Device was not found or an\nunknown error occurred!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
                                return;
                            }
                            int selectedLanguage = eeepromViewSlaveLister.GetSelectedLanguage;
                            EcatEepromXmlView eepromWriteSettings = new EcatEepromXmlView();
                            // Advanced settings are shown only on request, and leaving that dialog
                            // without OK cancels the whole action.
                            if (eepromWriteSettings.Init(newSl, selectedLanguage))
                            {
                                if (eeepromViewSlaveLister.ShowAdvancedSettings)
                                {
                                    if (this.fatherForm != null)
                                    {
                                        eepromWriteSettings.Location = new Point(
                                            this.fatherForm.Location.X + this.fatherForm.Width / 2 - eepromWriteSettings.Width / 2,
                                            this.fatherForm.Location.Y + this.fatherForm.Height / 2 - eepromWriteSettings.Height / 2);
                                    }
                                    if (eepromWriteSettings.ShowDialog() != DialogResult.OK) { return; }
                                }
                            }
                            else { return; }

                            // A null image comes with an explanation in errStr.
                            if ((newEepromData = eepromWriteSettings.GetEepromContet(ref errStr)) != null)
                            {
                                if (!createBinFile)
                                {
                                    if (VELRETORMessageBox.Show(null, ZentaDex_Resource.EEPROM_OVRWR_ASK + "\n" + ZentaDex_Resource.EEPROM_OVRWR_WARNING, CommonText.TextWarning, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning) == VELRETORDialogResult.Yes)
                                    {
                                        fileData = newEepromData;
                                        writeLogMessage = "writing from xml: V:0x" + newSl.vendId.ToString("X") + ", P:0x" + newSl.prodCode.ToString("X") + ", R:0x" + newSl.revNum.ToString("X") + ", " + newSl.name;
                                        // The connection is checked again here, because the
                                        // dialogs may have taken a while.
                                        if (!actSl.Connected)
                                        {
                                            VELRETORMessageBox.Show(null, "EEPROM update not possible!\nDevice not connected!");
                                        }
                                        else
                                        {
                                            this.showNewSerialNumberSetting();
                                        }
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        FileDialogSaveNew dlg = new FileDialogSaveNew();
                                        dlg.Filter = "Binary EEPROM Image (*.bin)|*.bin";
                                        if (dlg.ShowDialog() == DialogResult.OK)
                                        {
                                            // Appends .bin unless the last four characters already
                                            // read .bin in any case.
                                            if (dlg.FileName.Substring(dlg.FileName.Length - 4).ToUpper() != ".BIN") { dlg.FileName += ".bin"; }
                                            using (BinaryWriter writer = new BinaryWriter(File.Open(dlg.FileName, FileMode.Create, FileAccess.Write)))
                                            {
                                                writer.Write(newEepromData, 0, newEepromData.Length);
                                            }
                                            VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_MSG_SAVESUCCESSFUL, "Info", VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Information);
                                        }
                                    }
                                    catch (Exception er)
                                    {
                                        VELRETORMessageBox.Show(null, "Save failed!\n" + er.Message, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
                                    }
                                }
                            }
                            else
                            {
                                VELRETORMessageBox.Show(null, errStr, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
                            }
                        }
                        else { VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC122\nSlave is NULL!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error); }
                    }
                }
                else { VELRETORMessageBox.Show(null, "EcatDeviceLister error!\n" + errStr, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error); }
            }
            catch (Exception ex) { VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC121\n" + ex.Message, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error); }
        }

        /// <summary>
        /// CRC-8 over the first 14 bytes, with polynomial 0x07, start value 0xFF and MSB-first
        /// shifting. The result is the value expected at byte 0x0E. For each bit, a set top bit
        /// means shift and then XOR 0x07, so 0x80 becomes 0x00 and then 0x07. The array must hold
        /// at least 14 bytes.
        /// </summary>
        public static byte EcatEepromCRC(byte[] dataArr)
        {
            byte polynomial = 0xff;
            for (int i = 0; i < 0xE; i++)
            {
                polynomial ^= dataArr[i];
                for (int j = 0; j < 8; j++)
                {
                    if ((polynomial & 0x80) != 0)
                    {
                        polynomial <<= 1;
                        polynomial ^= 0x07;
                    } else { polynomial <<= 1; }
                }
            }
            return polynomial;
        }

        /// <summary>
        /// Runs on the UI thread through Invoke, so the worker waits until the message box closes.
        /// It parks the worker in idleAfterError, drops the pending event, turns write-enable and
        /// Smart View off, and maps errorCode to a message.
        /// </summary>
        private void EepromViewErrorHandler()
        {
            progressBarEeprom.Value = 0;
            progressBarEeprom.Visible = false;
            stateView = EcatEepromHexView.stateEepromView.idleAfterError;
            chkBox_WriteEnable.Checked = false;
            this.nctButton_SmartView.Enabled = false;
            actualEvent = eepromEvents.noEvent;
            string msg;
            switch (errorCode)
            {
                case eepromErrors.interfaceBusy: { msg = CommonText.TextError + ": " + ZentaDex_Resource.EEPROM_VIEW_ECATMEMBUSY; break; }
                case eepromErrors.eepromErrorBusy: { msg = CommonText.TextError + ": " + ZentaDex_Resource.EEPROM_VIEW_ERR_EEPROMBUSY; break; }
                case eepromErrors.eepromErrorNoAck: { msg = CommonText.TextError + ": " + ZentaDex_Resource.EEPROM_VIEW_ERR_EEPROMERROR; break; }
                case eepromErrors.eepromErrorWrNoEn: { msg = CommonText.TextError + ": " + ZentaDex_Resource.EEPROM_VIEW_ERR_EEPROMWRWOEN; break; }
                case eepromErrors.sendError: { msg = CommonText.TextError + ": " + ZentaDex_Resource.EEPROM_VIEW_MSG_SENDERROR; break; }
                case eepromErrors.writeCheckError: { msg = CommonText.TextError + ": " + ZentaDex_Resource.EEPROM_VIEW_ERR_WRITECHECK; break; }
                // This case has no resource text, so the enum name itself is shown.
                case eepromErrors.unknowError: { msg = CommonText.TextError + ": " + errorCode.ToString(); break; }
                case eepromErrors.tryCatchError: { msg = CommonText.TextError + ": " + ZentaDex_Resource.EEPROM_VIEW_ERR_TRYCATCH; break; }
                case eepromErrors.pdiEepromControl: { msg = CommonText.TextError + ": " + ZentaDex_Resource.EEPROM_VIEW_MSG_PDIHASCONTOL; break; }
                case eepromErrors.errInvalidAccess: { msg = ZentaDex_Resource.SOE_ERR_ERRORCODE + EcatError.ToStr(ErrorCode.EEPROMERRINVALIDACCESS); break; }
                default: { msg = CommonText.TextError + ": " + errorCode.ToString(); break; }
            }
            VELRETORMessageBox.Show(null, msg + "\n" + ZentaDex_Resource.EEPROM_VIEW_CLEARERROR, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
        }

        /// <summary>
        /// Opens the header editor on the first 64 bytes of the table. On OK it writes those 64
        /// bytes back through the write path, serial bytes included, with reload forced on.
        /// </summary>
        private void nctButton_SmartView_Click(object sender, EventArgs e)
        {
            hideAllPanels();
            if (actualEvent != eepromEvents.noEvent) { return; }
            if (stateView == stateEepromView.idleAfterError)
            {
                VELRETORMessageBox.Show(null, CommonText.TextError + "! " + ZentaDex_Resource.EEPROM_VIEW_CLEARERROR, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
                return;
            }
            try
            {
                fileData = new byte[64];
                oldFileData = new byte[64];
                // Unread cells hold "-" and make Convert throw, and the catch reports that. The
                // button is enabled only after these four rows have been read.
                for (int i = 0; i < 16; i++) { fileData[i] = Convert.ToByte(dListViewEeprom.Items[0].SubItems[i].Text.Trim(), 16); }
                for (int i = 0; i < 16; i++) { fileData[i + 16] = Convert.ToByte(dListViewEeprom.Items[1].SubItems[i].Text.Trim(), 16); }
                for (int i = 0; i < 16; i++) { fileData[i + 32] = Convert.ToByte(dListViewEeprom.Items[2].SubItems[i].Text.Trim(), 16); }
                for (int i = 0; i < 16; i++) { fileData[i + 48] = Convert.ToByte(dListViewEeprom.Items[3].SubItems[i].Text.Trim(), 16); }
                EcatEepromSmartView smartView = new EcatEepromSmartView();
                smartView.DataArray = fileData;
                smartView.Init(chkBox_WriteEnable.Checked);
                // Snapshot taken before the dialog, so the log can list the fields that changed.
                fileData.CopyTo(oldFileData, 0);
                if (smartView.ShowDialog() == DialogResult.OK)
                {
                    byte[] tmp = new byte[64];
                    fileData.CopyTo(tmp, 0);
                    fileData = new byte[64];
                    tmp.CopyTo(fileData, 0);
                    writeLogMessage = createWriteLogMessage(oldFileData, fileData);
                    // Ticking write-enable and reload here means the write starts without the
                    // usual prompt and ends with a reload.
                    overWriteSerNum = true;
                    chkBox_WriteEnable.Checked = true;
                    checkBox_ReloadAfterWrite.Checked = true;
                    actualEvent = eepromEvents.writeEvent;
                    progressBarEeprom.Visible = true;
                    EepromUsageRequest.Set();
                }
            }
            catch
            {
                VELRETORMessageBox.Show(null, CommonText.TextError + "! Unexpected error!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
                // After an error the worker is set to restart and re-read the table.
                stateView = EcatEepromHexView.stateEepromView.initMode_InitReStart;
            }
        }

        /// <summary>
        /// Lists changed header fields as "NAME:0xold-&gt;0xnew". It compares 32-bit values at
        /// 0x10, 0x14, 0x18 and 0x1C, the value at 0x08 and the byte at 0x38. A vendor value going
        /// from 0x2 to 0x3 gives "VID:0x2-&gt;0x3". It returns "NOCHANGE" when nothing differs, and
        /// "LOG.ERR." if reading either array throws.
        /// </summary>
        private string createWriteLogMessage(byte[] oldData, byte[] newData)
        {
            string writeLogMsg = "";
            try
            {
                if (BitConverter.ToUInt32(oldData, 0x10) != BitConverter.ToUInt32(newData, 0x10)) { writeLogMsg += "VID:0x" + BitConverter.ToUInt32(oldData, 0x10).ToString("X") + "->0x" + BitConverter.ToUInt32(newData, 0x10).ToString("X") + " "; }
                if (BitConverter.ToUInt32(oldData, 0x14) != BitConverter.ToUInt32(newData, 0x14)) { writeLogMsg += "PID:0x" + BitConverter.ToUInt32(oldData, 0x14).ToString("X") + "->0x" + BitConverter.ToUInt32(newData, 0x14).ToString("X") + " "; }
                if (BitConverter.ToUInt32(oldData, 0x18) != BitConverter.ToUInt32(newData, 0x18)) { writeLogMsg += "REV:0x" + BitConverter.ToUInt32(oldData, 0x18).ToString("X") + "->0x" + BitConverter.ToUInt32(newData, 0x18).ToString("X") + " "; }
                if (BitConverter.ToUInt32(oldData, 0x1c) != BitConverter.ToUInt32(newData, 0x1c)) { writeLogMsg += "SER:0x" + BitConverter.ToUInt32(oldData, 0x1c).ToString("X") + "->0x" + BitConverter.ToUInt32(newData, 0x1c).ToString("X") + " "; }
                if (BitConverter.ToUInt32(oldData, 0x08) != BitConverter.ToUInt32(newData, 0x08)) { writeLogMsg += "STATADDR:0x" + BitConverter.ToUInt16(oldData, 0x08).ToString("X") + "->STATADDR:0x" + BitConverter.ToUInt16(newData, 0x08).ToString("X") + " "; }
                if (oldData[0x38] != newData[0x38]) { writeLogMsg += "MAILPROT:0x" + oldData[0x38].ToString("X2") + "->MAILPROT:0x" + newData[0x38].ToString("X2") + " "; }
            }
            catch { return "LOG.ERR."; }
            if (writeLogMsg == "") { return "NOCHANGE"; }
            else { return writeLogMsg.TrimEnd(); }
        }

        /// <summary>
        /// A click is the way out of the parking state after an error: the worker restarts and
        /// re-reads the table.
        /// </summary>
        private void dListViewEeprom_Click(object sender, EventArgs e)
        {
            if (stateView == stateEepromView.idleAfterError)
            {
                stateView = stateEepromView.initMode_InitReStart;
                EepromUsageRequest.Set();
                return;
            }
        }

        /// <summary>
        /// Turns an edit of a read hex cell into a single-word write. Cancelling keeps the old
        /// value. Accepting sets byteWrEvent and wakes the worker.
        /// </summary>
        private void dListViewEeprom_ValidatingData(object sender, string value, int id, int row, int col, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                hideAllPanels();
                if (actualEvent != eepromEvents.noEvent) { e.Cancel = true; return; }
                if (!enableWrite)
                {
                    if (VELRETORMessageBox.Show(null, ZentaDex_Resource.EEPROM_VIEW_NOWRITEENABLE + "\n" + CommonText.TextAskForEnable, CommonText.TextWarning, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning) == VELRETORDialogResult.Yes)
                    {
                        chkBox_WriteEnable.Checked = true;
                    }
                    else { e.Cancel = true; return; }
                }
                // Rows not yet read cannot be edited, because the other byte of the edited word is
                // unknown.
                if (dListViewEeprom.Items[row].SubItems[17].Text.Trim() != "+") { e.Cancel = true; return; }
                // The length is checked before trimming, so "0xFF" fits but " 0xFF" does not.
                if (value.Length > 4) { e.Cancel = true; return; }
                value = value.Trim();
                // The prefix is removed only from four-character text. A value above FF makes
                // Convert.ToByte throw, and the catch reports that as a failed write.
                if (value.Length > 3) { if (value.Substring(0, 2) == "0x" || value.Substring(0, 2) == "0X") { value = value.Substring(2); } }
                // The device is written in 2-byte words, so the edited byte is paired with its
                // neighbour. Row 3, column 5 gives address 48 + 5 - 1 = 52, with cell 4 as the low
                // byte and the new value as the high byte.
                if (col % 2 == 0)
                {
                    cellWrAddr = (row * 16) + col;
                    cellWrData = new byte[2];
                    cellWrData[0] = Convert.ToByte(value, 16);
                    cellWrData[1] = Convert.ToByte(dListViewEeprom.Items[row].SubItems[col + 1].Text.Trim(), 16);
                }
                else
                {
                    cellWrAddr = (row * 16) + col - 1;
                    cellWrData = new byte[2];
                    cellWrData[1] = Convert.ToByte(value, 16);
                    cellWrData[0] = Convert.ToByte(dListViewEeprom.Items[row].SubItems[col - 1].Text.Trim(), 16);
                }
                // 0xFFFF means no CRC write. Any value below 256 sends the worker through the CRC
                // states.
                cellWrNewCRC = 0xffff;
                // Bytes 0 to 13 are covered by the CRC, so editing them lets the user choose
                // whether a recomputed CRC is written.
                if (row == 0 && col < 0x0E)
                {
                    VELRETORDialogResult crcQ = VELRETORMessageBox.Show(null, ZentaDex_Resource.EEPROM_VIEW_RECALCCRC, CommonText.TextQuestion, VELRETORMessageBoxButtons.YesNoCancel, VELRETORMessageBoxIcon.Question);
                    switch (crcQ)
                    {
                        case VELRETORDialogResult.Yes:
                            byte[] arrT = new byte[14];
                            for (int i = 0; i < 0x0E; i++)
                            {
                                arrT[i] = Convert.ToByte(dListViewEeprom.Items[0].SubItems[i].Text.Trim(), 16);
                            }
                            // The new value is inserted before the CRC is computed, because the
                            // table still shows the old byte.
                            arrT[col] = Convert.ToByte(value, 16);
                            cellWrNewCRC = EcatEepromCRC(arrT);
                            break;
                        case VELRETORDialogResult.No: cellWrNewCRC = 0xffff; break;
                        case VELRETORDialogResult.Cancel: e.Cancel = true; return;
                    }
                }
                byteWrRow = row;
                actualEvent = eepromEvents.byteWrEvent;
                EepromUsageRequest.Set();
            }
            catch
            {
                VELRETORMessageBox.Show(null, "Error occured!\nWrite operation failed!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
                e.Cancel = true;
            }
        }

        public void SetParentForm(VELRETORFormPanelBase iParentForm)
        {
            // Stores the form used to centre the XML dialogs.
            fatherForm = iParentForm;
        }

        /// <summary>
        /// Scrolling may reveal unread rows, so the worker is woken to read them.
        /// </summary>
        private void dListViewEeprom_EventVScrollChanged(object sender, EventArgs e)
        {
            EepromUsageRequest.Set();
        }

        /// <summary>
        /// Invoked by the worker on the UI thread to read the reload checkbox.
        /// </summary>
        private bool CheckReloadState()
        {
            return this.checkBox_ReloadAfterWrite.Checked;
        }

        /// <summary>
        /// Fills the serial box with the device's current value from bytes 28..31 (row 1, cells 12
        /// to 15), read as a little-endian decimal; bytes 01 00 00 00 give "1". If any of the four
        /// bytes is 0xFF, or parsing fails, the box shows "0". If rows 0 or 1 are unread, the box
        /// keeps its current text.
        /// </summary>
        private void showNewSerialNumberSetting()
        {
            try
            {
                if ((dListViewEeprom.Items[0].SubItems[17].Text != "-" && dListViewEeprom.Items[1].SubItems[17].Text != "-"))
                {
                    byte[] serNumBytes = new byte[4];
                    for (int n = 0; n < 4; n++) { serNumBytes[n] = Convert.ToByte(dListViewEeprom.Items[1].SubItems[12 + n].Text, 16); }
                    if (serNumBytes[0] != 0xFF && serNumBytes[1] != 0xFF && serNumBytes[2] != 0xFF && serNumBytes[3] != 0xFF)
                    {
                        textBox_NewSerialNumber.Text = BitConverter.ToUInt32(serNumBytes, 0).ToString();
                    }
                    else { textBox_NewSerialNumber.Text = "0"; }
                }
            }
            catch { textBox_NewSerialNumber.Text = "0"; }
            // Keeping the serial number is the default, and its CheckedChanged handler disables
            // the entry box.
            this.checkBox_KeepSerialNumber.Checked = true;
            // Centres the panel on the control, then brings it to the front over the table.
            panel_NewSerialNumber.Location = new Point(
                this.Location.X + this.Width / 2 - panel_NewSerialNumber.Width / 2,
                this.Location.Y + this.Height / 2 - panel_NewSerialNumber.Height / 2);
            panel_NewSerialNumber.BringToFront();
            panel_NewSerialNumber.Visible = true;
        }

        /// <summary>
        /// Starts the pending image write. With keep ticked, the write skips bytes 28..31.
        /// Otherwise the entered number is placed in fileData at offset 28 as four little-endian
        /// bytes and written with the rest.
        /// </summary>
        private void button_SerialOK_Click(object sender, EventArgs e)
        {
            if (this.checkBox_KeepSerialNumber.Checked) { overWriteSerNum = false; }
            else
            {
                try
                {
                    // Text containing x or X is parsed as hex after its first two characters, so
                    // "0x1A2B" gives 6699. Other text is parsed as decimal. Bad text, a value
                    // above 0xFFFFFFFF or an image shorter than 32 bytes shows an error and leaves
                    // the panel open.
                    Array.Copy(BitConverter.GetBytes((textBox_NewSerialNumber.Text.IndexOf("x") > -1 || textBox_NewSerialNumber.Text.IndexOf("X") > -1) ? Convert.ToUInt32(textBox_NewSerialNumber.Text.Substring(2), 16) : Convert.ToUInt32(textBox_NewSerialNumber.Text)), 0, fileData, 28, 4);
                    overWriteSerNum = true;
                }
                catch { VELRETORMessageBox.Show(null, "Invalid serial number format!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error); return; }
            }
            this.panel_NewSerialNumber.Visible = false;
            this.progressBarEeprom.Value = 0;
            this.progressBarEeprom.Visible = true;
            this.actualEvent = EcatEepromHexView.eepromEvents.writeEvent;
            EepromUsageRequest.Set();
        }

        /// <summary>
        /// The entry box is usable only when the serial number is to be replaced.
        /// </summary>
        private void checkBox_KeepSerialNumber_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBox_KeepSerialNumber.Checked) { textBox_NewSerialNumber.Enabled = false; label_NewSerial.Enabled = false; }
            else { textBox_NewSerialNumber.Enabled = true; label_NewSerial.Enabled = true; }
        }

        /// <summary>
        /// Cancel only hides the panel. fileData stays loaded, but no write starts.
        /// </summary>
        private void button_SerialCancel_Click(object sender, EventArgs e)
        {
            this.panel_NewSerialNumber.Visible = false;
        }

        private void button_NewSerialNumberClose_Click(object sender, EventArgs e)
        {
            this.panel_NewSerialNumber.Visible = false;
        }

        /// <summary>
        /// Closes the serial-number panel. Most actions call this first, so the panel does not stay
        /// open across another operation.
        /// </summary>
        private void hideAllPanels()
        {
            panel_NewSerialNumber.Visible = false;
        }
    }
}
