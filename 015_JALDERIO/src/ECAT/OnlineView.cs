/*
 * Displays the live EtherCAT status of one Slave and turns clicks on its state buttons into host
 * callbacks. The host registers a callback for each button through the write-only stXxxReqEvent
 * properties. It then calls RefreshOnlineView with a Slave and the requested state, and that call
 * copies the AL state, AL status code, per-port data-link flags and CRC counters, watchdog
 * counters and EPU/PDI error counters into the controls. AL status codes become readable text
 * through a table that the constructor builds once with FillALStatusCodes. Colours come from the
 * control's BackColor and ForeColor plus the Display palette, and are reapplied whenever either
 * colour is set.
 */
#region Using directives

using static AlnoTo.Direct.EtherCAT.State;
using CalraDor;
using TelmeDor;
using MiriRel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

#endregion

namespace JALDERIO.ECAT
{
    public partial class OnlineView : UserControl
    {
        #region Delegates

        /// <summary>
        /// Signature shared by all six state-request callbacks. It takes no arguments and returns
        /// nothing, so a callback gets no information about which slave or button triggered it.
        /// </summary>
        public delegate void VoidVoidFunctionDelegate ();
        /// <summary>
        /// Callbacks for the Init, Pre-Op, Safe-Op, Op, Bootstrap and Clear Error buttons. Each
        /// stays null until its setter property receives a non-null value, and while it is null the
        /// matching click does nothing.
        /// </summary>
        private VoidVoidFunctionDelegate stInitRequest;
        private VoidVoidFunctionDelegate stPreOpRequest;
        private VoidVoidFunctionDelegate stSafeOpRequest;
        private VoidVoidFunctionDelegate stOpRequest;
        private VoidVoidFunctionDelegate stBootRequest;
        private VoidVoidFunctionDelegate stErrClearRequest;

        #endregion

        /// <summary>
        /// Maps an AL status code to its message texts. The constructor fills it through
        /// FillALStatusCodes and RefreshOnline_ALStates reads it, showing a fixed fallback text for
        /// codes that are not in it.
        /// </summary>
        private SortedList<ushort, tNameType> ALCodeTextList = new SortedList<ushort, tNameType>();

        /// <summary>
        /// Two-byte read buffer that RefreshOnline_ERRCounters_OBSOLETE zeroes, fills and reads on
        /// every call that reaches its memory read.
        /// </summary>
        byte[] data = new byte[2] { 0, 0 };
        /// <summary>
        /// Slave index last seen by RefreshOnline_ERRCounters_OBSOLETE. It starts at -1, so a first
        /// call with any other physNum counts as a new slave.
        /// </summary>
        int actIndex = -1;

        public OnlineView ()
        {
            // InitializeComponent must run first, because SetMyFormStyle and dllList_Coloumn
            // dereference the child controls it creates.
            InitializeComponent();
            SetMyFormStyle();
            // Builds the six columns and four port rows that RefreshOnline_DLLCounters later
            // writes into by fixed index, so it has to run before any refresh.
            dllList_Coloumn();

            // The error message box and its label stay hidden until RefreshOnline_ALStates sees a
            // non-zero AL status code.
            textBox_StateMachineErrorMsg.Visible = false;
            label_StateMachineErrorMsg.Visible = false;

            // The return value is ignored here. If the table stops partway, lookups for the codes
            // that were not added get the fallback text.
            FillALStatusCodes(ref ALCodeTextList);

            // The EPU and PDI counters start hidden. RefreshOnline_ERRCounters shows them only
            // once either counter is non-zero.
            textB_EPUERR.Visible = false;
            textB_PDIERR.Visible = false;
            label_EPUERR.Visible = false;
            label_PDIERR.Visible = false;
        }

        /// <summary>
        /// Applies the colour scheme. Panels, labels and text boxes copy this control's BackColor
        /// and ForeColor, while the six state buttons and the port list take their colours from the
        /// Display palette. The constructor calls it, and so do the BackColor and ForeColor
        /// setters, so a colour change on the control reaches every child.
        /// </summary>
        void SetMyFormStyle ()
        {
            // Layout is suspended for the whole batch of property changes and resumed once at the
            // end.
            this.SuspendLayout();
            this.panel_StateMachine.BackColor = this.BackColor;
            this.panel_DLLState.BackColor = this.BackColor;
            this.panel_WD.BackColor = this.BackColor;
            this.label_PDIWD.BackColor = this.BackColor;
            this.label_PDIWD.ForeColor = this.ForeColor;
            this.label_SMWD.BackColor = this.BackColor;
            this.label_SMWD.ForeColor = this.ForeColor;
            this.label_WatchDog.BackColor = this.BackColor;
            this.label_WatchDog.ForeColor = this.ForeColor;
            this.label_DLLStatus.BackColor = this.BackColor;
            this.label_DLLStatus.ForeColor = this.ForeColor;

            this.label_StateMachine.BackColor = this.BackColor;
            this.label_StateMachine.ForeColor = this.ForeColor;
            this.label_StateMachineErrorMsg.BackColor = this.BackColor;
            this.label_StateMachineErrorMsg.ForeColor = this.ForeColor;
            this.textBox_StateMachineErrorMsg.BackColor = this.BackColor;
            this.textBox_StateMachineErrorMsg.ForeColor = this.ForeColor;

            this.textB_ErrCode.BackColor = this.BackColor;
            this.textB_ErrCode.ForeColor = this.ForeColor;
            this.textB_SMWD.BackColor = this.BackColor;
            this.textB_SMWD.ForeColor = this.ForeColor;
            this.textB_ReqState.BackColor = this.BackColor;
            this.textB_ReqState.ForeColor = this.ForeColor;
            this.textB_PDIWD.BackColor = this.BackColor;
            this.textB_PDIWD.ForeColor = this.ForeColor;
            this.textB_CurrState.BackColor = this.BackColor;
            this.textB_CurrState.ForeColor = this.ForeColor;
            
            this.textB_PDIERR.BackColor = this.BackColor;
            this.textB_PDIERR.ForeColor = this.ForeColor;
            this.textB_EPUERR.BackColor = this.BackColor;
            this.textB_EPUERR.ForeColor = this.ForeColor;

            // All six buttons get the same four palette colours, so their colouring does not
            // depend on the AL state.
            this.velretorB_Boot.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            this.velretorB_Init.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            this.velretorB_Op.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            this.velretorB_PreOp.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            this.velretorB_ClearError.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            this.velretorB_SafeOp.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            this.label_ActState.BackColor = this.BackColor;
            this.label_ActState.ForeColor = this.ForeColor;
            this.label_ReqState.BackColor = this.BackColor;
            this.label_ReqState.ForeColor = this.ForeColor;
            this.label_Error.BackColor = this.BackColor;
            this.label_Error.ForeColor = this.ForeColor;

            // The port list takes fourteen palette colours passed by position, so their order must
            // match the parameter order of DataListView.SetColors.
            dList_DllState.SetColors(Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorInactiveBack, Display.ColorActiveText, Display.ColorActiveBack,
                                     Display.ColorAlternateBack, Display.ColorActiveForm, Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorActiveBorder,
                                     Display.ColorHeaderBorder, Display.ColorHeaderText, Display.ColorHeaderBack, Display.ColorAltHeaderBack);
            this.ResumeLayout();
        }

        public void Init (Slave _sl)
        { }

        /// <summary>
        /// Entry point for the host. From one Slave snapshot it refreshes, in this order, the AL
        /// state area, the per-port data-link table, the watchdog counters and the EPU/PDI
        /// counters. The requested state is only displayed; nothing here compares it with the
        /// actual state.
        /// </summary>
        public void RefreshOnlineView (Slave _sl, AlnoTo.Direct.EtherCAT.State.EcatStates _reqState)
        {
            // One try covers all four steps, so an exception in one step skips the steps after it
            // and is swallowed. For example, a throw in RefreshOnline_DLLCounters leaves the
            // watchdog and error counters showing their previous values.
            try
            {
                RefreshOnline_ALStates(_sl, _reqState);
                RefreshOnline_DLLCounters(_sl);
                RefreshOnline_WDCounters(_sl);
                RefreshOnline_ERRCounters(_sl);
            }
            catch
            { }
        }

        /// <summary>
        /// Builds the AL status code table. Each key is a code and each value is a tNameType
        /// holding one text under key 1033 and another under key 1038; the second is Hungarian in
        /// some entries and a copy of the English in the rest. Returns true when every entry was
        /// added and false if anything threw.
        /// </summary>
        public static bool FillALStatusCodes (ref SortedList<ushort, tNameType> AL)
        {
            try
            {
                // Because the list is passed by ref, a null list is replaced by a new one and an
                // existing list is cleared first. Calling the method again on the same list
                // therefore refills it instead of hitting duplicate keys in SortedList.Add.
                if (AL == null)
                {
                    AL = new SortedList<ushort, tNameType>();
                }
                else
                {
                    AL.Clear();
                }

                // A fresh tNameType is created for every code, so no two keys share one text
                // object.
                tNameType element = new tNameType();

                element.Add(1033, "Unspecified error - General Error which is not defined!");
                element.Add(1038, "Nem definiált hiba - Hiba oka nem határozható meg!");
                // Keys are added in ascending order, but the numbering has gaps; for example
                // 0x0004, 0x0005 and 0x002F are absent. Those codes get the fallback message in
                // RefreshOnline_ALStates.
                AL.Add(0x0001, element);

                element = new tNameType();
                element.Add(1033, "Memory Error - No Memory; Local Application runs out of memory or dynamic memory allocation error!");
                element.Add(1038, "Memory Error - No Memory; Local Application runs out of memory or dynamic memory allocation error!");
                AL.Add(0x0002, element);

                element = new tNameType();
                element.Add(1033, "Invalid Device Setup - EtherCAT Slave has no valid setup of application specific settings!");
                element.Add(1038, "Invalid Device Setup - EtherCAT Slave has no valid setup of application specific settings!");
                AL.Add(0x0003, element);

                element = new tNameType();
                element.Add(1033, "SII/EEPROM error - SII/EEPROM information does not match firmware!");
                element.Add(1038, "SII/EEPROM error - SII/EEPROM information does not match firmware!");
                AL.Add(0x0006, element);

                element = new tNameType();
                element.Add(1033, "Error occurred during firmware update - Firmware update not successful, old firmware still running!");
                element.Add(1038, "Error occurred during firmware update - Firmware update not successful, old firmware still running!");
                AL.Add(0x0007, element);

                element = new tNameType();
                element.Add(1033, "License error - HW/SW license invalid or evaluation period expired!");
                element.Add(1038, "License error - HW/SW license invalid or evaluation period expired!");
                AL.Add(0x000E, element);

                element = new tNameType();
                element.Add(1033, "Invalid requested state - In the current state the requested state change is invalid (e.g. IS, IO, PO, PB, SB, OB)!");
                element.Add(1038, "Érvénytelen állapotváltási kérés - az aktuális állapotban az állaptváltási kérés érvénytelen!");
                AL.Add(0x0011, element);

                element = new tNameType();
                element.Add(1033, "Unknown requested state - Requested state change is unknown (e.g. if the requested state code is not 1,2,3,4,8)!");
                element.Add(1038, "Unknown requested state - Requested state change is unknown (e.g. if the requested state code is not 1,2,3,4,8)!");
                AL.Add(0x0012, element);

                element = new tNameType();
                element.Add(1033, "Bootstrap not supported - The device doesn’t support Bootstrap state!");
                element.Add(1038, "Boot állapot nem támogatott - Az eszköz nem támogatja az EtherCAT-es szoftverfrissítést!");
                AL.Add(0x0013, element);

                element = new tNameType();
                element.Add(1033, "No valid firmware - The downloaded file is no valid firmware file!");
                element.Add(1038, "Nincs érvényes alkalmazás szoftver - Nincs érvényes alkalmazászoftver vagy a letöltött fájl hibás!");
                AL.Add(0x0014, element);

                element = new tNameType();
                element.Add(1033, "Invalid Bootstrap mailbox configuration - The mailbox SyncManger configuration is not valid in Bootstrap state!");
                element.Add(1038, "Invalid Bootstrap mailbox configuration - The mailbox SyncManger configuration is not valid in Bootstrap state!");
                AL.Add(0x0015, element);

                element = new tNameType();
                element.Add(1033, "Invalid PreOp mailbox configuration - The mailbox SyncManger configuration is not valid in PreOp state!");
                element.Add(1038, "Invalid PreOp mailbox configuration - The mailbox SyncManger configuration is not valid in PreOp state!");
                AL.Add(0x0016, element);

                element = new tNameType();
                element.Add(1033, "Invalid sync manager configuration Sync manager configuration is not valid!");
                element.Add(1038, "Invalid sync manager configuration Sync manager configuration is not valid!");
                AL.Add(0x0017, element);

                element = new tNameType();
                element.Add(1033, "No valid inputs available - Slave application cannot provide valid inputs!");
                element.Add(1038, "No valid inputs available - Slave application cannot provide valid inputs!");
                AL.Add(0x0018, element);

                element = new tNameType();
                element.Add(1033, "No valid outputs - Slave application cannot receive valid outputs!");
                element.Add(1038, "No valid outputs - Slave application cannot receive valid outputs!");
                AL.Add(0x0019, element);

                element = new tNameType();
                element.Add(1033, "Synchronization error - Multiple synchronization errors. Device is not synchronized anymore!");
                element.Add(1038, "Synchronization error - Multiple synchronization errors. Device is not synchronized anymore!");
                AL.Add(0x001A, element);

                element = new tNameType();
                element.Add(1033, "Sync manager watchdog - No process data received yet (S->O) or not received within a specified timeout value!");
                element.Add(1038, "Sync manager watchdog - No process data received yet (S->O) or not received within a specified timeout value!");
                AL.Add(0x001B, element);

                element = new tNameType();
                element.Add(1033, "Invalid Sync Manager Types!");
                element.Add(1038, "Invalid Sync Manager Types!");
                AL.Add(0x001C, element);

                element = new tNameType();
                element.Add(1033, "Invalid Output Configuration - SyncManger configuration for output process data is invalid!");
                element.Add(1038, "Invalid Output Configuration - SyncManger configuration for output process data is invalid!");
                AL.Add(0x001D, element);

                element = new tNameType();
                element.Add(1033, "Invalid Input Configuration - SyncManger configuration for input process data is invalid!");
                element.Add(1038, "Invalid Input Configuration - SyncManger configuration for input process data is invalid!");
                AL.Add(0x001E, element);

                element = new tNameType();
                element.Add(1033, "Invalid Watchdog Configuration - Watchdog Settings are invalid (e.g. SyncManger watchdog trigger is enabled but no watchdog timeout is defined)!");
                element.Add(1038, "Invalid Watchdog Configuration - Watchdog Settings are invalid (e.g. SyncManger watchdog trigger is enabled but no watchdog timeout is defined)!");
                AL.Add(0x001F, element);

                element = new tNameType();
                element.Add(1033, "Slave needs cold start - Slave device requires a power off – power on reset!");
                element.Add(1038, "Slave needs cold start - Slave device requires a power off – power on reset!");
                AL.Add(0x0020, element);

                element = new tNameType();
                element.Add(1033, "Slave needs Init - Slave application requests Init state!");
                element.Add(1038, "Init állapot szükséges - Eszköz Init állapot kérésére vár!");
                AL.Add(0x0021, element);

                element = new tNameType();
                element.Add(1033, "Slave needs PreOp - Slave application requests PreOp state!");
                element.Add(1038, "Slave needs PreOp - Slave application requests PreOp state!");
                AL.Add(0x0022, element);

                element = new tNameType();
                element.Add(1033, "Slave needs SafeOp Slave application requests SafeOp state!");
                element.Add(1038, "Slave needs SafeOp Slave application requests SafeOp state!");
                AL.Add(0x0023, element);

                element = new tNameType();
                element.Add(1033, "Invalid Input Mapping - Input process data mapping do not match to expected mapping; invalid ProcessData settings!");
                element.Add(1038, "Invalid Input Mapping - Input process data mapping do not match to expected mapping; invalid ProcessData settings!");
                AL.Add(0x0024, element);

                element = new tNameType();
                element.Add(1033, "Invalid Output Mapping - Output process data mapping do not match to expected mapping; invalid ProcessData settings!");
                element.Add(1038, "Invalid Output Mapping - Output process data mapping do not match to expected mapping; invalid ProcessData settings!");
                AL.Add(0x0025, element);

                element = new tNameType();
                element.Add(1033, "Inconsistent Settings - General settings mismatch; unknown error!");
                element.Add(1038, "Inconsistent Settings - General settings mismatch; unknown error!");
                AL.Add(0x0026, element);

                element = new tNameType();
                element.Add(1033, "Freerun not supported!");
                element.Add(1038, "Freerun not supported!");
                AL.Add(0x0027, element);

                element = new tNameType();
                element.Add(1033, "Synchronization not supported! Try to change synchronisation mode to SM Synchron or FreeRun!");
                element.Add(1038, "Synchronization not supported! Try to change synchronisation mode to SM Synchron or FreeRun!");
                AL.Add(0x0028, element);

                element = new tNameType();
                element.Add(1033, "Freerun needs 3 Buffer Mode - FreeRun Mode, sync manager has to run in 3 Buffer Mode!");
                element.Add(1038, "Freerun needs 3 Buffer Mode - FreeRun Mode, sync manager has to run in 3 Buffer Mode!");
                AL.Add(0x0029, element);

                element = new tNameType();
                element.Add(1033, "Background Watchdog!");
                element.Add(1038, "Background Watchdog!");
                AL.Add(0x002A, element);

                element = new tNameType();
                element.Add(1033, "No Valid Inputs and Outputs!");
                element.Add(1038, "No Valid Inputs and Outputs!");
                AL.Add(0x002B, element);

                element = new tNameType();
                element.Add(1033, "Fatal Sync Error - Fatal Sync Error: Sync0 or Sync1 are not received any more!");
                element.Add(1038, "Fatal Sync Error - Fatal Sync Error: Sync0 or Sync1 are not received any more!");
                AL.Add(0x002C, element);

                element = new tNameType();
                element.Add(1033, "NoSync Error - Sync not received: In SAFEOP the slave waits for the first Sync0 / Sync1 events before switching to OP!");
                element.Add(1038, "NoSync Error - Sync not received: In SAFEOP the slave waits for the first Sync0 / Sync1 events before switching to OP!");
                AL.Add(0x002D, element);

                element = new tNameType();
                element.Add(1033, "Cycle time too small - EtherCAT cycle time is smaller than Minimum Cycle Time supported by slave!");
                element.Add(1038, "Cycle time too small - EtherCAT cycle time is smaller than Minimum Cycle Time supported by slave!");
                AL.Add(0x002E, element);

                element = new tNameType();
                element.Add(1033, "Invalid DC SYNC Configuration - Distributed Clocks configuration is invalid due to application requirements!");
                element.Add(1038, "Invalid DC SYNC Configuration - Distributed Clocks configuration is invalid due to application requirements!");
                AL.Add(0x0030, element);

                element = new tNameType();
                element.Add(1033, "Invalid DC Latch Configuration - DC Latch configuration is invalid due to application requirements!");
                element.Add(1038, "Invalid DC Latch Configuration - DC Latch configuration is invalid due to application requirements!");
                AL.Add(0x0031, element);

                element = new tNameType();
                element.Add(1033, "PLL Error - Master not synchronized, at least one DC event received!");
                element.Add(1038, "PLL Error - Master not synchronized, at least one DC event received!");
                AL.Add(0x0032, element);

                element = new tNameType();
                element.Add(1033, "DC Sync IO Error - Multiple synchronization errors. IO is not synchronized any more!");
                element.Add(1038, "DC Sync IO Error - Multiple synchronization errors. IO is not synchronized any more!");
                AL.Add(0x0033, element);

                element = new tNameType();
                element.Add(1033, "DC Sync Timeout Error - Multiple synchronization errors. Too much SM Events missed!");
                element.Add(1038, "DC Sync Timeout Error - Multiple synchronization errors. Too much SM Events missed!");
                AL.Add(0x0034, element);

                element = new tNameType();
                element.Add(1033, "DC Error - Invalid Sync Cycle Time!");
                element.Add(1038, "DC Error - Érvénytelen szinkronizációs ciklus idő!");
                AL.Add(0x0035, element);

                element = new tNameType();
                element.Add(1033, "DC Sync0 Cycle Time - DC Sync0 Cycle time does not fit to application requirements!");
                element.Add(1038, "DC Sync0 Cycle Time - DC Sync0 Cycle time does not fit to application requirements!");
                AL.Add(0x0036, element);

                element = new tNameType();
                element.Add(1033, "DC Sync1 Cycle Time - DC Sync1 Cycle time does not fit to application requirements!");
                element.Add(1038, "DC Sync1 Cycle Time - DC Sync1 Cycle time does not fit to application requirements!");
                AL.Add(0x0037, element);

                element = new tNameType();
                element.Add(1033, "MBX_AOE - ADS Over EtherCAT error!");
                element.Add(1038, "MBX_AOE - ADS Over EtherCAT error!");
                AL.Add(0x0041, element);

                element = new tNameType();
                element.Add(1033, "MBX_EOE - Ethernet Over EtherCAT error!");
                element.Add(1038, "MBX_EOE - Ethernet Over EtherCAT error!");
                AL.Add(0x0042, element);

                element = new tNameType();
                element.Add(1033, "MBX_COE - CAN Application Protocol over EtherCAT error!");
                element.Add(1038, "MBX_COE - CAN Application Protocol over EtherCAT error!");
                AL.Add(0x0043, element);

                element = new tNameType();
                element.Add(1033, "MBX_FOE - File Transfer over EtherCAT error!");
                element.Add(1038, "MBX_FOE - File Transfer over EtherCAT error!");
                AL.Add(0x0044, element);

                element = new tNameType();
                element.Add(1033, "MBX_SOE - SOE parameter error, check parameter settings and S21/S22 the invalid IDN startup list!");
                element.Add(1038, "MBX_SOE - SOE paraméter hiba, ellenőrizze a paraméter beállításokat és az S21/S22 érvénytelen IDN-ek listáját!");
                AL.Add(0x0045, element);

                element = new tNameType();
                element.Add(1033, "MBX_VOE - Non-standard (vendor specific) mailbox protocol over EtherCAT error!");
                element.Add(1038, "MBX_VOE - Nem szabványos (gyártó specifikus) mailbox protokoll hiba!");
                AL.Add(0x004F, element);

                element = new tNameType();
                element.Add(1033, "EEPROM error - No EEPROM access; EEPROM control not assigned to PDI!");
                element.Add(1038, "EEPROM hiba - EtherCAT EEPROM hozzárérés nincs az eszközhöz rendelve!");
                AL.Add(0x0050, element);

                element = new tNameType();
                element.Add(1033, "EEPROM error - EEPROM access error!");
                element.Add(1038, "EEPROM error - EEPROM access error!");
                AL.Add(0x0051, element);

                element = new tNameType();
                element.Add(1033, "External Hardware not ready - The EtherCAT slave refused the state transition due to an external connection to another device or signal is missing!");
                element.Add(1038, "External Hardware not ready - The EtherCAT slave refused the state transition due to an external connection to another device or signal is missing!");
                AL.Add(0x0052, element);

                element = new tNameType();
                element.Add(1033, "Slave Restarted Locally!");
                element.Add(1038, "Slave Restarted Locally!");
                AL.Add(0x0060, element);

                element = new tNameType();
                element.Add(1033, "Device Identification value updated - The device identification value was updated and is now valid!");
                element.Add(1038, "Device Identification value updated - The device identification value was updated and is now valid!");
                AL.Add(0x0061, element);

                element = new tNameType();
                element.Add(1033, "Modular Device Error - Configured Module Ident List(0xF030) and Detected Module Ident list(0xF050) does not match!");
                element.Add(1038, "Modular Device Error - Configured Module Ident List(0xF030) and Detected Module Ident list(0xF050) does not match!");
                AL.Add(0x0070, element);

                // Reached only when all entries were added. Any exception, such as a duplicate key
                // passed to Add, leaves the list partly filled and returns false instead.
                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// Builds the fixed four-by-six grid shown under DLL Status. There is one row per port,
        /// Port0 to Port3, and six columns: three flags followed by three counters.
        /// </summary>
        private void dllList_Coloumn ()
        {
            this.dList_DllState.RowHeadersVisible = false;
            this.dList_DllState.AutoScroll = true;
            this.dList_DllState.CaptionVisible = false;
            this.dList_DllState.RowHeadersVisible = true;
            this.dList_DllState.RowHeadersTextMax = "Port03";


            // All six columns start as 50-wide, centred checkbox columns. Columns 3 to 5 are then
            // switched to text because they hold counts rather than flags.
            for (int clmn = 0; clmn < 6; clmn++)
            {
                // Columns and rows are appended, not replaced, so the method relies on running
                // once on an empty list, as it does from the constructor.
                this.dList_DllState.Columns.Add(new DataListView.DataColumnItem());
                this.dList_DllState.Columns[clmn].Width = 50;
                this.dList_DllState.Columns[clmn].CellType = CellType.CheckBox;
                this.dList_DllState.Columns[clmn].TextAlign = TextAlignH.Center;

                // Columns 0 and 5 both carry the caption Link. Column 0 receives the link flag and
                // column 5 the lost-link counter in RefreshOnline_DLLCounters.
                if (clmn == 0) { this.dList_DllState.Columns[clmn].Text = "Link"; }
                if (clmn == 1) { this.dList_DllState.Columns[clmn].Text = "Loop"; }
                if (clmn == 2) { this.dList_DllState.Columns[clmn].Text = "Signal"; }
                if (clmn == 3) { this.dList_DllState.Columns[clmn].Text = "Frame"; this.dList_DllState.Columns[clmn].CellType = CellType.Text; }
                if (clmn == 4) { this.dList_DllState.Columns[clmn].Text = "Phys"; this.dList_DllState.Columns[clmn].CellType = CellType.Text; }
                if (clmn == 5) { this.dList_DllState.Columns[clmn].Text = "Link"; this.dList_DllState.Columns[clmn].CellType = CellType.Text; }
            }

            // Every cell starts with the text "0", so the grid shows zeros before the first
            // refresh.
            for (int item = 0; item < 4; item++)
            {
                this.dList_DllState.Items.Add(new DataListViewItem());
                this.dList_DllState.Items[item].Text = "Port" + item.ToString();
                for (int col = 0; col < this.dList_DllState.Columns.Count; col++)
                {
                    // Writing through SubItems[col] right after Add relies on the item starting
                    // with no subitems, so the one just added sits at index col.
                    this.dList_DllState.Items[item].SubItems.Add("");
                    this.dList_DllState.Items[item].SubItems[col].Text = "0";
                }
            }

            this.dList_DllState.InvalidateColumn();
        }

        /// <summary>
        /// Copies one slave's data-link state into the grid, and each row index equals the port
        /// number. For each port, the Link, Loop and Signal bits of DLstate become "1" or "0" in
        /// columns 0 to 2. The frame, physical and lost-link error counts from CrcErr become text
        /// in columns 3 to 5.
        /// </summary>
        public void RefreshOnline_DLLCounters (Slave sl)
        {
            // Each port has its own try. If reading one port's flags throws, that port's three
            // flag cells show a blank and the other ports still update.
            try
            {
                // A flag counts as set only when all of its bits are present in DLstate, because
                // the masked value must equal the flag itself.
                if ((sl.DLstate & tDLStatus.LinkStatusPort0) == tDLStatus.LinkStatusPort0)
                { this.dList_DllState.Items[0].SubItems[0].Text = "1"; }
                else
                { this.dList_DllState.Items[0].SubItems[0].Text = "0"; }

                if ((sl.DLstate & tDLStatus.LoopStatusPort0) == tDLStatus.LoopStatusPort0)
                { this.dList_DllState.Items[0].SubItems[1].Text = "1"; }
                else
                { this.dList_DllState.Items[0].SubItems[1].Text = "0"; }

                if ((sl.DLstate & tDLStatus.SignalDetectionPort0) == tDLStatus.SignalDetectionPort0)
                { this.dList_DllState.Items[0].SubItems[2].Text = "1"; }
                else
                { this.dList_DllState.Items[0].SubItems[2].Text = "0"; }
            }
            catch
            {
                // A blank, rather than "0", marks flags that could not be read, which keeps them
                // distinct from a cleared flag.
                this.dList_DllState.Items[0].SubItems[0].Text = " ";
                this.dList_DllState.Items[0].SubItems[1].Text = " ";
                this.dList_DllState.Items[0].SubItems[2].Text = " ";
            }

            try
            {
                if ((sl.DLstate & tDLStatus.LinkStatusPort1) == tDLStatus.LinkStatusPort1)
                { this.dList_DllState.Items[1].SubItems[0].Text = "1"; }
                else
                { this.dList_DllState.Items[1].SubItems[0].Text = "0"; }

                if ((sl.DLstate & tDLStatus.LoopStatusPort1) == tDLStatus.LoopStatusPort1)
                { this.dList_DllState.Items[1].SubItems[1].Text = "1"; }
                else
                { this.dList_DllState.Items[1].SubItems[1].Text = "0"; }

                if ((sl.DLstate & tDLStatus.SignalDetectionPort1) == tDLStatus.SignalDetectionPort1)
                { this.dList_DllState.Items[1].SubItems[2].Text = "1"; }
                else
                { this.dList_DllState.Items[1].SubItems[2].Text = "0"; }
            }
            catch
            {
                this.dList_DllState.Items[1].SubItems[0].Text = " ";
                this.dList_DllState.Items[1].SubItems[1].Text = " ";
                this.dList_DllState.Items[1].SubItems[2].Text = " ";
            }

            try
            {
                if ((sl.DLstate & tDLStatus.LinkStatusPort2) == tDLStatus.LinkStatusPort2)
                { this.dList_DllState.Items[2].SubItems[0].Text = "1"; }
                else
                { this.dList_DllState.Items[2].SubItems[0].Text = "0"; }

                if ((sl.DLstate & tDLStatus.LoopStatusPort2) == tDLStatus.LoopStatusPort2)
                { this.dList_DllState.Items[2].SubItems[1].Text = "1"; }
                else
                { this.dList_DllState.Items[2].SubItems[1].Text = "0"; }

                if ((sl.DLstate & tDLStatus.SignalDetectionPort2) == tDLStatus.SignalDetectionPort2)
                { this.dList_DllState.Items[2].SubItems[2].Text = "1"; }
                else
                { this.dList_DllState.Items[2].SubItems[2].Text = "0"; }
            }
            catch
            {
                this.dList_DllState.Items[2].SubItems[0].Text = " ";
                this.dList_DllState.Items[2].SubItems[1].Text = " ";
                this.dList_DllState.Items[2].SubItems[2].Text = " ";
            }

            try
            {
                if ((sl.DLstate & tDLStatus.LinkStatusPort3) == tDLStatus.LinkStatusPort3)
                { this.dList_DllState.Items[3].SubItems[0].Text = "1"; }
                else
                { this.dList_DllState.Items[3].SubItems[0].Text = "0"; }
                if ((sl.DLstate & tDLStatus.LoopStatusPort3) == tDLStatus.LoopStatusPort3)
                { this.dList_DllState.Items[3].SubItems[1].Text = "1"; }
                else
                { this.dList_DllState.Items[3].SubItems[1].Text = "0"; }
                if ((sl.DLstate & tDLStatus.SignalDetectionPort3) == tDLStatus.SignalDetectionPort3)
                { this.dList_DllState.Items[3].SubItems[2].Text = "1"; }
                else
                { this.dList_DllState.Items[3].SubItems[2].Text = "0"; }
            }
            catch
            {
                this.dList_DllState.Items[3].SubItems[0].Text = " ";
                this.dList_DllState.Items[3].SubItems[1].Text = " ";
                this.dList_DllState.Items[3].SubItems[2].Text = " ";
            }

            // The counter writes sit outside any try. An exception here, such as from a null Slave
            // or CrcErr, leaves the method and is swallowed by RefreshOnlineView.
            this.dList_DllState.Items[0].SubItems[3].Text = sl.CrcErr.FrameErrCountPort0.ToString();
            this.dList_DllState.Items[1].SubItems[3].Text = sl.CrcErr.FrameErrCountPort1.ToString();
            this.dList_DllState.Items[2].SubItems[3].Text = sl.CrcErr.FrameErrCountPort2.ToString();
            this.dList_DllState.Items[3].SubItems[3].Text = sl.CrcErr.FrameErrCountPort3.ToString();

            this.dList_DllState.Items[0].SubItems[4].Text = sl.CrcErr.PhyErrCountPort0.ToString();
            this.dList_DllState.Items[1].SubItems[4].Text = sl.CrcErr.PhyErrCountPort1.ToString();
            this.dList_DllState.Items[2].SubItems[4].Text = sl.CrcErr.PhyErrCountPort2.ToString();
            this.dList_DllState.Items[3].SubItems[4].Text = sl.CrcErr.PhyErrCountPort3.ToString();

            // Column 5, the second Link column, shows each port's lost-link counter.
            this.dList_DllState.Items[0].SubItems[5].Text = sl.CrcErr.LostLinkCountPort0.ToString();
            this.dList_DllState.Items[1].SubItems[5].Text = sl.CrcErr.LostLinkCountPort1.ToString();
            this.dList_DllState.Items[2].SubItems[5].Text = sl.CrcErr.LostLinkCountPort2.ToString();
            this.dList_DllState.Items[3].SubItems[5].Text = sl.CrcErr.LostLinkCountPort3.ToString();
        }

        /// <summary>
        /// Shows the SM and PDI watchdog counters as decimal text. Unlike the EPU and PDI error
        /// counters, these boxes are never hidden.
        /// </summary>
        public  void RefreshOnline_WDCounters(Slave sl)
        {
            textB_SMWD.Text = sl.SMWDCounter.ToString();
            textB_PDIWD.Text = sl.PDIWDCounter.ToString(); 
        }

        /// <summary>
        /// Shows the EPU and PDI error counters only when at least one of them is non-zero. For
        /// example, EPU 3 and PDI 0 shows both boxes with "3" and "0", while 0 and 0 hides both
        /// boxes and their labels.
        /// </summary>
        public void RefreshOnline_ERRCounters(Slave sl)
        {

            if ((sl.CrcErr.EPUErrorCounter == 0) && (sl.CrcErr.PDIErrorCounter == 0))
            {
                textB_EPUERR.Visible = false;
                textB_PDIERR.Visible = false;
                label_EPUERR.Visible = false;
                label_PDIERR.Visible = false;
                textB_EPUERR.Text = "0";
                textB_PDIERR.Text = "0";

            }
            else
            {
                textB_EPUERR.Visible = true;
                textB_PDIERR.Visible = true;
                label_EPUERR.Visible = true;
                label_PDIERR.Visible = true;
                textB_EPUERR.Text = sl.CrcErr.EPUErrorCounter.ToString();
                textB_PDIERR.Text = sl.CrcErr.PDIErrorCounter.ToString();
            }

        }


        /// <summary>
        /// Updates the State Machine area: the current AL state name, the requested state, the AL
        /// status code and its message text. Every branch gives all five state buttons the StayDown
        /// state, so the buttons look the same whatever state the slave reports.
        /// </summary>
        private void RefreshOnline_ALStates (Slave sl, AlnoTo.Direct.EtherCAT.State.EcatStates reqState)
        {
            // The branches test Bootstrap, Init, Op, PreOp and SafeOp in that order and stop at
            // the first one whose bits are all set in ALstate. If one state's bits contain
            // another's, this order decides which name is shown.
            if ((sl.ALstate & tALStatus.Bootstrap) == tALStatus.Bootstrap)
            {
                this.velretorB_Init.ButtonState = VELRETORButton.tButtonState.StayDown;
                this.velretorB_Boot.ButtonState = VELRETORButton.tButtonState.StayDown;
                this.velretorB_Op.ButtonState = VELRETORButton.tButtonState.StayDown;
                this.velretorB_PreOp.ButtonState = VELRETORButton.tButtonState.StayDown;
                this.velretorB_SafeOp.ButtonState = VELRETORButton.tButtonState.StayDown;
                this.textB_CurrState.Text = tALStatus.Bootstrap.ToString();
            }
            else if ((sl.ALstate & tALStatus.Init) == tALStatus.Init)
            {
                this.velretorB_Init.ButtonState = VELRETORButton.tButtonState.StayDown;
                this.velretorB_Boot.ButtonState = VELRETORButton.tButtonState.StayDown;
                this.velretorB_Op.ButtonState = VELRETORButton.tButtonState.StayDown;
                this.velretorB_PreOp.ButtonState = VELRETORButton.tButtonState.StayDown;
                this.velretorB_SafeOp.ButtonState = VELRETORButton.tButtonState.StayDown;
                this.textB_CurrState.Text = tALStatus.Init.ToString();
            }
            else if ((sl.ALstate & tALStatus.Op) == tALStatus.Op)
            {
                this.velretorB_Init.ButtonState = VELRETORButton.tButtonState.StayDown;
                this.velretorB_Boot.ButtonState = VELRETORButton.tButtonState.StayDown;
                this.velretorB_Op.ButtonState = VELRETORButton.tButtonState.StayDown;
                this.velretorB_PreOp.ButtonState = VELRETORButton.tButtonState.StayDown;
                this.velretorB_SafeOp.ButtonState = VELRETORButton.tButtonState.StayDown;
                this.textB_CurrState.Text = tALStatus.Op.ToString();
            }
            else if ((sl.ALstate & tALStatus.PreOp) == tALStatus.PreOp)
            {
                this.velretorB_Init.ButtonState = VELRETORButton.tButtonState.StayDown;
                this.velretorB_Boot.ButtonState = VELRETORButton.tButtonState.StayDown;
                this.velretorB_Op.ButtonState = VELRETORButton.tButtonState.StayDown;
                this.velretorB_PreOp.ButtonState = VELRETORButton.tButtonState.StayDown;
                this.velretorB_SafeOp.ButtonState = VELRETORButton.tButtonState.StayDown;
                this.textB_CurrState.Text = tALStatus.PreOp.ToString();
            }
            else if ((sl.ALstate & tALStatus.SafeOp) == tALStatus.SafeOp)
            {
                this.velretorB_Init.ButtonState = VELRETORButton.tButtonState.StayDown;
                this.velretorB_Boot.ButtonState = VELRETORButton.tButtonState.StayDown;
                this.velretorB_Op.ButtonState = VELRETORButton.tButtonState.StayDown;
                this.velretorB_PreOp.ButtonState = VELRETORButton.tButtonState.StayDown;
                this.velretorB_SafeOp.ButtonState = VELRETORButton.tButtonState.StayDown;
                this.textB_CurrState.Text = tALStatus.SafeOp.ToString();
            }

            else
            {
                // No known state matched, so the current-state box shows "?".
                this.velretorB_Init.ButtonState = VELRETORButton.tButtonState.StayDown;
                this.velretorB_Boot.ButtonState = VELRETORButton.tButtonState.StayDown;
                this.velretorB_Op.ButtonState = VELRETORButton.tButtonState.StayDown;
                this.velretorB_PreOp.ButtonState = VELRETORButton.tButtonState.StayDown;
                this.velretorB_SafeOp.ButtonState = VELRETORButton.tButtonState.StayDown;
                this.textB_CurrState.Text = "?";
            }

            // The requested state comes from the caller and is shown by its enum name.
            this.textB_ReqState.Text = reqState.ToString();
            // Formats the code as "0x" followed by at least two upper-case hex digits; for example
            // 0x1B gives "0x1B" and 0x0100 gives "0x100".
            textB_ErrCode.Text = "0x" + ((ushort)sl.ALStCode).ToString("X2");

            // For codes 0x0000, 0x001D, 0x001E, 0x0024, 0x0025 and 0x0045, the hex text is
            // replaced by ALStCode's own ToString(). Every other code keeps the hex form written
            // just above.
            switch ((ushort)sl.ALStCode)
            {
                case 0x0000:
                case 0x001D:
                case 0x001E:
                case 0x0024:
                case 0x0025:
                case 0x0045:
                    this.textB_ErrCode.Text = sl.ALStCode.ToString();
                    break;
                default:
                    break;
            }

            // A code of zero hides and empties the message box; any other code shows it.
            if (sl.ALStCode == 0)
            {
                this.textBox_StateMachineErrorMsg.Visible = false;
                this.label_StateMachineErrorMsg.Visible = false;
                this.textBox_StateMachineErrorMsg.Text = "";
            }
            else
            {
                this.textBox_StateMachineErrorMsg.Visible = true;
                this.label_StateMachineErrorMsg.Visible = true;
                // Codes found in ALCodeTextList show that entry's Text(). Codes the table leaves
                // out, such as 0x0004 or 0x002F, show the fixed fallback message.
                this.textBox_StateMachineErrorMsg.Text = ALCodeTextList.ContainsKey((ushort)sl.ALStCode) ? ALCodeTextList[(ushort)sl.ALStCode].Text() : "Unknow or vendor specific ALStatus Code!";
            }
        }

        /// <summary>
        /// Validation handler for edits in the port list. When NCAccessProtect[12] is set, it shows
        /// the access message before cancelling; otherwise it cancels silently. Either way the edit
        /// is cancelled.
        /// </summary>
        private void dList_DllState_ValidatingData (object sender, string value, int id, int row, int col, CancelEventArgs e)
        {
            if (AlnoTo.Common.State.NCAccessProtect[12])
            {
                VELRETORMessageBox.Show(this, CommonText.TextAccessPlc + "\r\n" + CommonText.TextAccessPlcSVRC);
                e.Cancel = true;
                return;
            }
            e.Cancel = true;
        }

        /// <summary>
        /// Shared Click handler for all six state buttons, wired in InitializeComponent. It chooses
        /// the callback by the sender's Name, so a button renamed in the designer without a
        /// matching case falls into default and its click does nothing.
        /// </summary>
        private void velretorButton_StChangeRequest_Click (object sender, EventArgs e)
        {
            // The try also covers the callbacks themselves, so an exception thrown by a host
            // callback is swallowed here and the click simply ends.
            try
            {
                // A null sender, or one that is not a VELRETORButton, is ignored.
                if (sender != null)
                {
                    if (sender is VELRETORButton)
                    {
                        switch ((sender as VELRETORButton).Name)
                        {
                            case "velretorB_Init":
                                if (stInitRequest != null) { stInitRequest(); }
                                break;
                            case "velretorB_PreOp":
                                if (stPreOpRequest != null) { stPreOpRequest(); }
                                break;
                            case "velretorB_SafeOp":
                                if (stSafeOpRequest != null) { stSafeOpRequest(); }
                                break;
                            case "velretorB_Op":
                                if (stOpRequest != null) { stOpRequest(); }
                                break;
                            case "velretorB_Boot":
                                if (stBootRequest != null) { stBootRequest(); }
                                break;
                            case "velretorB_ClearError":
                                if (stErrClearRequest != null) { stErrClearRequest(); }
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Write-only registration for the Init callback. A null value is ignored, so once set the
        /// callback cannot be cleared through this property. A new non-null value replaces the old
        /// one rather than adding to it.
        /// </summary>
        public VoidVoidFunctionDelegate stInitReqEvent
        {
            set
            {
                if (value != null)
                {
                    stInitRequest = value;
                }
            }
        }

        /// <summary>
        /// Follows the same rule as stInitReqEvent: null is ignored, and a new value replaces the
        /// stored Pre-Op callback.
        /// </summary>
        public VoidVoidFunctionDelegate stPreOpReqEvent
        {
            set
            {
                if (value != null)
                {
                    stPreOpRequest = value;
                }
            }
        }

        /// <summary>
        /// Stores the Safe-Op callback. Null is ignored and a new value replaces the old one.
        /// </summary>
        public VoidVoidFunctionDelegate stSafeOpReqEvent
        {
            set
            {
                if (value != null)
                {
                    stSafeOpRequest = value;
                }
            }
        }

        /// <summary>
        /// Stores the Op callback. Null is ignored and a new value replaces the old one.
        /// </summary>
        public VoidVoidFunctionDelegate stOpReqEvent
        {
            set
            {
                if (value != null)
                {
                    stOpRequest = value;
                }
            }
        }

        /// <summary>
        /// Stores the Clear Error callback. Null is ignored and a new value replaces the old one.
        /// </summary>
        public VoidVoidFunctionDelegate stErrClearReqEvent
        {
            set
            {
                if (value != null)
                {
                    stErrClearRequest = value;
                }
            }
        }

        /// <summary>
        /// Stores the Bootstrap callback. Null is ignored and a new value replaces the old one.
        /// </summary>
        public VoidVoidFunctionDelegate stBootReqEvent
        {
            set
            {
                if (value != null)
                {
                    stBootRequest = value;
                }
            }
        }

        /// <summary>
        /// Marked Obsolete. It reads the EPU and PDI counters directly from slave memory into the
        /// two-byte buffer, instead of taking them from CrcErr as RefreshOnline_ERRCounters does.
        /// </summary>
        [Obsolete]
        public void RefreshOnline_ERRCounters_OBSOLETE(Slave sl)
        {
            try
            {
                // When the slave index changes, the call only records the new index and reads
                // nothing. Reading starts on the next call with the same index, so switching
                // slaves delays the first update by one call.
                if (actIndex != sl.physNum)
                {
                    actIndex = sl.physNum;
                }
                else
                {
                    // The buffer is zeroed before each read, so bytes left from an earlier read
                    // cannot appear in this one.
                    Array.Clear(data, 0, data.Length);
                    // Reads 2 bytes at offset 780 of the slave's memory; the returned code decides
                    // what happens to the display.
                    switch (AlnoTo.Direct.EtherCAT.Memory.GetECatMemory(sl.physNum, 780, 2, ref data))
                    {
                        // A result of 1 leaves the display untouched.
                        case 1:
                            break;
                        // A result of 0 shows both boxes and their labels, with byte 0 as the EPU
                        // count and byte 1 as the PDI count.
                        case 0:
                            textB_EPUERR.Visible = true;
                            textB_PDIERR.Visible = true;
                            label_EPUERR.Visible = true;
                            label_PDIERR.Visible = true;
                            textB_EPUERR.Text = data[0].ToString();
                            textB_PDIERR.Text = data[1].ToString();
                            break;
                        // A result of 255 hides both boxes and their labels, then calls
                        // RstECatMemory.
                        case 255:
                            textB_EPUERR.Visible = false;
                            textB_PDIERR.Visible = false;
                            label_EPUERR.Visible = false;
                            label_PDIERR.Visible = false;
                            AlnoTo.Direct.EtherCAT.Memory.RstECatMemory();
                            break;
                        default:
                            break;
                    }
                }
            }
            catch
            {
                // Any exception shows "-" in both boxes without changing their visibility.
                textB_EPUERR.Text = "-";
                textB_PDIERR.Text = "-";
            }
        }

        #region Override

        /// <summary>
        /// Each colour setter stores the colour in the base control and then reruns SetMyFormStyle,
        /// so every child picks up the new colour at once.
        /// </summary>
        public override Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                base.BackColor = value;
                SetMyFormStyle();
            }
        }

        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set
            {
                base.ForeColor = value;
                SetMyFormStyle();
            }
        }

        #endregion
    }
}
