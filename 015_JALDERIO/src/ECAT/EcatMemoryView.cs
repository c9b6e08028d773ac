/*
 * Shows a block of a network node's memory as 16-bit words (address, decimal, hex, note) through
 * the AlnoTo EtherCAT memory calls, or reads PHY registers one by one through the memory window at
 * 0x510, and can write a hex byte string to an address. Buttons only set memStat and runTimer; the
 * parent form then calls EcatMemView_ToDo periodically, and each call advances a state machine by
 * one step. Every memory call returns 0 while still running, 1 when answered, and any other value
 * on error, so a pending call leaves the state unchanged and the next tick polls again.
 * startMachine must run first: it validates the inputs and builds the rows that the query states
 * later fill in.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using TelmeDor;
using CalraDor;
using AlnoTo;

namespace JALDERIO.ECAT
{
    /// <summary>Zeigt Register und Speicherinhalt des ECAT-Knotens an.</summary>
    public partial class EcatMemoryView : UserControl
    {
        /// <summary>
        /// Node index copied from the parent's selectedSlv when an ECAT read, PHY read or write
        /// starts; later ticks of that transfer use this copy rather than the current selection. It
        /// stays -1 until the first transfer.
        /// </summary>
        private int actSl = -1;
        /// <summary>
        /// Start of the read: the byte address of the first word for memory reads, or the PHY
        /// address (0..0x1F) put into the request byte for PHY reads.
        /// </summary>
        private int memAddr;
        /// <summary>
        /// Row count: 1..25 words for memory reads (2 * memLen bytes are requested) or 1..32
        /// registers for PHY reads.
        /// </summary>
        private int memLen;
        /// <summary>
        /// Index of the next PHY register to read in queryPhy; startPhy and errorHandler reset it
        /// to 0.
        /// </summary>
        private int memVar;
        /// <summary>
        /// Gate for EcatMemView_ToDo: while false, each periodic call returns at once.
        /// </summary>
        private bool runTimer;
        /// <summary>
        /// Shared I/O buffer: 25 words × 2 bytes = 50 bytes for memory reads; PHY requests use its
        /// first 4 bytes and PHY replies its first 6.
        /// </summary>
        private byte[] data = new byte[50];
        /// <summary>
        /// Spinner phase, kept in 1..4 by twiddle.
        /// </summary>
        private int twiddlecntr = 1;
        /// <summary>
        /// Becomes true once the PHY request for register memVar is accepted, so later ticks only
        /// poll the reply instead of sending the request again.
        /// </summary>
        private bool memResp;
        /// <summary>
        /// Sorted by register number: Keys[i] gives the register of row i and Values[i] its note
        /// text.
        /// </summary>
        private SortedList<int, string> phyRegNames;
        /// <summary>
        /// Pending-write flag: the Write button sets it, schedulSt acts on it, and writeEcat clears
        /// it.
        /// </summary>
        private bool writeMem;
        private int writeAddr;
        private byte[] writeArray;
        /// <summary>
        /// Current step of the state machine run by EcatMemView_ToDo.
        /// </summary>
        private memoStateEnum memStat;

        #region " Windows Form Designer generated code "


        #endregion

        /// <summary>Neue Instanz von Initialize component erhalten</summary>
        public EcatMemoryView()
        {

            // Dies ist für den Windows Form-Designer erforderlich.
            InitializeComponent();

            // Fügen Sie Initialisierungen nach dem Aufruf von InitializeComponent() hinzu
            dListVMem_Coloumn();
            // The columns must exist before any row is added, because the redraw methods write
            // SubItems[0..3].
            dataListVRegDetails_Columns();
            // The detail list is refilled whenever the selected memory row changes.
            dataListVMem.CurrentCellChanged += this.dataListVMem_CurrentCellChanged;

            #region Multilanguage
            labelAddr.Text = ZentaDex_Resource.MEM_VIEW_ADDRESS;
            labelLength.Text = ZentaDex_Resource.MEM_VIEW_LENGTH;

            chBPhyRead.Text = ZentaDex_Resource.MEM_VIEW_PHYREAD;
            chBAutoUpdate.Text = "Auto update";
            nctButton_Update.Text = ZentaDex_Resource.MEM_VIEW_UPDATE;

            chBRoundAddressEven.Text = ZentaDex_Resource.MEM_VIEW_ROUNDTOEVEN;
            // Rounding is on by default, so startMachine lowers an odd start address to the word
            // below it.
            chBRoundAddressEven.Checked = true;

            // The register panel starts hidden, and startEcat hides it again at every memory read.
            nctPanel_ESCRegs.Visible = false;

            #endregion

            // phyRegNames must be filled before any PHY read, because reDrawdListPhyRegs and
            // queryPhy index it.
            GetPhyRegisterNames();

            // Initializes the style of the control according to the setting of the current skin.
            SetMyFormStyle();
        }

        /// <summary>Control background (set/get) </summary>
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }

            // Re-applying the style here makes the labels, check boxes and text boxes follow a new
            // background, since SetMyFormStyle copies BackColor to them.
            set
            {
                base.BackColor = value;
                SetMyFormStyle();
            }
        }

        #region " SetStyle "

        /// <summary>
        /// Pre-increments the counter and maps it to a spinner character. From the start value 1,
        /// calls return "/", "-", "\", then the counter wraps 5 → 1 and gives "|", and the cycle
        /// repeats.
        /// </summary>
        private string twiddle()
        {
            if (++this.twiddlecntr >= 5) twiddlecntr = 1;
            switch (twiddlecntr)
            {
                case 1:
                    return "|";
                case 2:
                    return "/";
                case 3:
                    return "-";
                case 4:
                    return "\\";
            }
            // Needed so every code path returns a value; the counter is always 1..4 at the switch,
            // so this line does not run.
            return "-";
        }

        /// <summary>
        /// Colours both lists and six buttons from the Display palette. The plain labels, check
        /// boxes, text boxes and panel copy this control's own BackColor and ForeColor.
        /// </summary>
        private void SetMyFormStyle()
        {
            // Layout is suspended so all the colour changes are applied in one layout pass at
            // ResumeLayout.
            this.SuspendLayout();

            // Colors for the control
            this.dataListVRegDetails.SetColors(
                Display.ColorActiveCaptionText,
                Display.ColorActiveCaption,
                Display.ColorInactiveBack,
                Display.ColorActiveText,
                Display.ColorActiveBack,
                Display.ColorAlternateBack,
                Display.ColorActiveForm,
                Display.ColorActiveCaptionText,
                Display.ColorActiveCaption,
                Display.ColorActiveBorder,
                Display.ColorHeaderBorder,
                Display.ColorHeaderText,
                Display.ColorHeaderBack,
                Display.ColorAltHeaderBack);

            dataListVMem.SetColors(
                Display.ColorActiveCaptionText,
                Display.ColorActiveCaption,
                Display.ColorInactiveBack,
                Display.ColorActiveText,
                Display.ColorActiveBack,
                Display.ColorAlternateBack,
                Display.ColorActiveForm,
                Display.ColorActiveCaptionText,
                Display.ColorActiveCaption,
                Display.ColorActiveBorder,
                Display.ColorHeaderBorder,
                Display.ColorHeaderText,
                Display.ColorHeaderBack,
                Display.ColorAltHeaderBack);

            nctButton_Update.SetColors(
                Display.ColorActiveBack,
                Display.ColorActiveText,
                Display.ColorActiveBorder,
                Display.ColorSelectedText);

            nctButton_Write.SetColors(
                Display.ColorActiveBack,
                Display.ColorActiveText,
                Display.ColorActiveBorder,
                Display.ColorSelectedText);

            nctButton_ShowESCRegs.SetColors(
                Display.ColorActiveBack,
                Display.ColorActiveText,
                Display.ColorActiveBorder,
                Display.ColorSelectedText);

            nctButton_PanelOk.SetColors(
                Display.ColorActiveBack,
                Display.ColorActiveText,
                Display.ColorActiveBorder,
                Display.ColorSelectedText);

            nctButton_PanelClose.SetColors(
                Display.ColorActiveBack,
                Display.ColorActiveText,
                Display.ColorActiveBorder,
                Display.ColorSelectedText);

            nctButton_HexEditor.SetColors(
                Display.ColorActiveBack,
                Display.ColorActiveText,
                Display.ColorActiveBorder,
                Display.ColorSelectedText);

            labelAddr.BackColor = BackColor;
            labelAddr.ForeColor = ForeColor;

            labelLength.BackColor = BackColor;
            labelLength.ForeColor = ForeColor;

            labelWriteAddr.BackColor = BackColor;
            labelWriteAddr.ForeColor = ForeColor;
            
            labelWriteData.BackColor = BackColor;
            labelWriteData.ForeColor = ForeColor;

            labelPredefAddr.BackColor = BackColor;
            labelPredefAddr.ForeColor = ForeColor;
            
            nctPanel_ESCRegs.BackColor = BackColor;
            nctPanel_ESCRegs.ForeColor = ForeColor;

            chBAutoUpdate.BackColor = BackColor;
            chBAutoUpdate.ForeColor = ForeColor;
            chBPhyRead.BackColor = BackColor;
            chBPhyRead.ForeColor = ForeColor;
            chBWriteEnable.BackColor = BackColor;
            chBWriteEnable.ForeColor = ForeColor;
            chBRoundAddressEven.BackColor = BackColor;
            chBRoundAddressEven.ForeColor = ForeColor;

            tBMAddr.BackColor = BackColor;
            tBMAddr.ForeColor = ForeColor;

            tBMLen.BackColor = BackColor;
            tBMLen.ForeColor = ForeColor;

            tBMWriteData.BackColor = BackColor;
            tBMWriteData.ForeColor = ForeColor;

            tBMWriteAddress.BackColor = BackColor;
            tBMWriteAddress.ForeColor = ForeColor;

            this.ResumeLayout();
        }

        #endregion

        /// <summary>
        /// Builds four columns in the order address, decimal, hex and note. Both redraw methods and
        /// the query states write SubItems[0..3] in this same order.
        /// </summary>
        private void dListVMem_Coloumn()
        {
            this.dataListVMem.RowHeadersVisible = false;
            this.dataListVMem.CaptionVisible = false;
            this.dataListVMem.ReadOnly = true;

            for (int i = 0; i < 4; i++)
            {
                this.dataListVMem.Columns.Add(new DataListView.DataColumnItem());
                this.dataListVMem.Columns[i].CellType = CellType.Text;
                this.dataListVMem.Columns[i].TextAlign = TextAlignH.Center;
                this.dataListVMem.SelectFullRow = true;

                // Every column starts at width 70; the note column is widened to 300 and
                // left-aligned below.
                this.dataListVMem.Columns[i].Width = 70;
                if (i == 0) this.dataListVMem.Columns[i].Text = ZentaDex_Resource.MEM_VIEW_ADDR_DLISTVIEW;
                if (i == 1) this.dataListVMem.Columns[i].Text = ZentaDex_Resource.MEM_VIEW_DEC;
                if (i == 2) this.dataListVMem.Columns[i].Text = ZentaDex_Resource.MEM_VIEW_HEX;
                if (i == 3)
                {
                    this.dataListVMem.Columns[i].Text = ZentaDex_Resource.MEM_VIEW_NOTE;
                    this.dataListVMem.Columns[i].TextAlign = TextAlignH.Left;
                    this.dataListVMem.Columns[i].Width = 300;
                }
            }

            this.dataListVMem.InvalidateColumn();
        }

        /// <summary>
        /// Builds the detail list with row headers and two columns: value (width 70) and
        /// explanation (width 400, left-aligned).
        /// </summary>
        private void dataListVRegDetails_Columns()
        {
            this.dataListVRegDetails.RowHeadersVisible = true;
            this.dataListVRegDetails.RowHeadersTextMax = "XXXXX";
            this.dataListVRegDetails.CaptionVisible = false;
            this.dataListVRegDetails.ReadOnly = true;


            for (int i = 0; i < 2; i++)
            {
                this.dataListVRegDetails.Columns.Add(new DataListView.DataColumnItem());
                this.dataListVRegDetails.Columns[i].CellType = CellType.Text;
                this.dataListVRegDetails.Columns[i].TextAlign = TextAlignH.Center;

                this.dataListVRegDetails.Columns[i].Width = 70;
                if (i == 0) this.dataListVRegDetails.Columns[i].Text = ZentaDex_Resource.MEM_VIEW_VALUE;
                if (i == 1)
                {
                    this.dataListVRegDetails.Columns[i].Text = ZentaDex_Resource.MEM_VIEW_EXPLANATION;
                    this.dataListVRegDetails.Columns[i].TextAlign = TextAlignH.Left;
                    this.dataListVRegDetails.Columns[i].Width = 400;
                }
            }

            this.dataListVRegDetails.InvalidateColumn();
        }

        /// <summary>
        /// Adds memLen rows for a PHY read. Each shows a register number in hex with an "h" suffix
        /// (key 0x05 → "5h"), its note text, and "-" in the value cells until queryPhy fills them.
        /// An exception ends the loop silently, leaving the rows added so far.
        /// </summary>
        private void reDrawdListPhyRegs()
        {

            try
            {
                for (int i = 0; i < memLen; i++)
                {
                    // Items[i] is the row just added only because startMachine cleared the list
                    // first.
                    this.dataListVMem.Items.Add(new DataListViewItem());
                    this.dataListVMem.Items[i].Text = i.ToString();
                    // One empty subitem per column creates SubItems[0..3] before they are written.
                    for (int j = 0; j < this.dataListVMem.Columns.Count; j++)
                    {
                        this.dataListVMem.Items[i].SubItems.Add("");
                    }

                    // Row i takes the i-th register in sorted order, independent of memAddr.
                    // memAddr only selects the PHY device in the request.
                    this.dataListVMem.Items[i].SubItems[0].Text = phyRegNames.Keys[i].ToString("X") + "h";
                    this.dataListVMem.Items[i].SubItems[1].Text = "-";
                    this.dataListVMem.Items[i].SubItems[2].Text = "-";
                    this.dataListVMem.Items[i].SubItems[3].Text = "  " + phyRegNames.Values[i];
                }
                this.dataListVMem.InvalidateScrollbar(true);
            }
            catch { }
        }

        /// <summary>
        /// Adds memLen rows for a memory read. Row i shows address memAddr + 2*i as four hex
        /// digits; for memAddr 0x0120 the rows are 0x0120, 0x0122, 0x0124 and so on.
        /// </summary>
        private void reDrawdListEcatMem()
        {
            for (int i = 0; i < memLen; i++)
            {
                this.dataListVMem.Items.Add(new DataListViewItem());
                this.dataListVMem.Items[i].Text = i.ToString();
                for (int j = 0; j < this.dataListVMem.Columns.Count; j++)
                {
                    this.dataListVMem.Items[i].SubItems.Add("");
                }

                this.dataListVMem.Items[i].SubItems[0].Text = "0x" + (memAddr + (i << 1)).ToString("X4");
                this.dataListVMem.Items[i].SubItems[1].Text = "-";
                this.dataListVMem.Items[i].SubItems[2].Text = "-";
                // With an odd start address every note is "-"; otherwise the note is the text
                // ET1100_RegName returns for that row's address.
                this.dataListVMem.Items[i].SubItems[3].Text = memAddr % 2 != 0 ? "-" : "  " + ET1100_RegName(memAddr + (i << 1));

            }
            this.dataListVMem.InvalidateScrollbar(true);
        }

        /// <summary>Called by parent form periodically</summary>
        /// <param name="selectedSlv">Currently highlighted slave</param>
        public void EcatMemView_ToDo(int selectedSlv)     //Grundlegendes ausführen
        {
            // Nothing happens until Update or Write sets runTimer.
            if (!runTimer) return;          //Kein Start des Timers


            try
            {
                switch (memStat)
                {
                    case memoStateEnum.idle:
                        // Reaching idle stops the ticks, including after startMachine rejected the
                        // input.
                        runTimer = false;
                        break;
                    case memoStateEnum.startMachine:   //AutoMaschine starten
                        #region " startMachine "

                        // Both lists are cleared so the redraw methods can index rows from 0.
                        this.dataListVMem.Items.Clear();
                        this.dataListVMem.InvalidateAll();
                        this.dataListVRegDetails.Items.Clear();
                        this.dataListVRegDetails.InvalidateAll();

                        if (chBPhyRead.Checked)
                        {
                            memAddr = Convert.ToInt32(tBMAddr.Text, 16);
                            memLen = Convert.ToInt32(tBMLen.Text);
                            // Out-of-range input selects idle, which stops on the next tick; the
                            // rows are still drawn. Example: address 0x20 or length 33 → idle.
                            memStat = (memAddr < 0 || memAddr > 0x1F || memLen <= 0 || memLen > 32) ? memoStateEnum.idle : memoStateEnum.startPhy;
                            reDrawdListPhyRegs();
                        }
                        else
                        {
                            memAddr = Convert.ToInt32(tBMAddr.Text, 16);
                            // Rounds odd addresses down: 0x0123 becomes 0x0122 and the box shows
                            // "122". Address 0 is left as it is.
                            if (chBRoundAddressEven.Checked && memAddr > 0 && memAddr % 2 != 0)
                            {
                                tBMAddr.Text = (memAddr -= 1).ToString("X");
                            }
                            memLen = Convert.ToInt32(tBMLen.Text);

                            // Accepts 1..25 words, the most the 50-byte buffer holds, and
                            // addresses 0..0xFFFF.
                            memStat = (memLen <= 0 || memLen > 25 || memAddr < 0 || memAddr > 0xFFFF) ? memoStateEnum.idle : memoStateEnum.startEcat;
                            reDrawdListEcatMem();
                        }

                        #endregion
                        break;
                    case memoStateEnum.startEcat:   //Abfrage per ECAT
                        #region " startEcat "
                        // The target node is fixed here for the whole read cycle.
                        actSl = selectedSlv;
                        memStat = memoStateEnum.queryEcat;
                        nctPanel_ESCRegs.Visible = false;
                        #endregion
                        break;
                    case memoStateEnum.queryEcat:   //Abfrage per ECAT
                        #region " queryEcat "
                        // Clearing removes bytes left over from an earlier read or PHY exchange.
                        Array.Clear(data, 0, data.Length);
                        switch (AlnoTo.Direct.EtherCAT.Memory.GetECatMemory(actSl, (uint)memAddr, 2 * memLen, ref data))
                        {
                            case 0:   //läuft noch
                                break;
                            default:  //Fehler
                                memStat = memoStateEnum.memoError;
                                break;
                            case 1:    //Antwort erhalten
                                //------------------------------------------
                                for (int i = 0; i < memLen; i++)
                                {
                                    // Words are little-endian. Example: data[0] = 0x34 and data[1]
                                    // = 0x12 give decimal 4660 and hex "1234".
                                    this.dataListVMem.Items[i].SubItems[1].Text = ((data[2 * i + 1] << 8) + data[2 * i]).ToString();
                                    this.dataListVMem.Items[i].SubItems[2].Text = data[2 * i + 1].ToString("X2") + data[2 * i].ToString("X2");
                                }
                                // Selects the first row if none is selected, then calls the
                                // handler directly so the details refresh with the new values even
                                // when the selection did not change.
                                if (this.dataListVMem.CurrentRowIndex == -1 && this.dataListVMem.Items.Count > 0) this.dataListVMem.CurrentRowIndex = 0;
                                dataListVMem_CurrentCellChanged(null, null);
                                memStat = memoStateEnum.schedulSt;
                                break;
                        }

                        #endregion
                        break;
                    case memoStateEnum.schedulSt:   //Schedulerschritt
                        #region " schedulSt "

                        // With auto update on, the cycle goes straight back to a start state and
                        // skips startMachine, so the rows, address and length stay as drawn. Each
                        // pass adds a spinner character to the button text.
                        if (chBAutoUpdate.Checked)
                        {
                            memStat = chBPhyRead.Checked ? memoStateEnum.startPhy : memoStateEnum.startEcat;
                            nctButton_Update.Text = ZentaDex_Resource.MEM_VIEW_UPDATE + "..." + twiddle();
                        }
                        else
                        {
                            // Without auto update, the ticks stop and the button text is restored
                            // only if it differs.
                            runTimer = false;
                            if (nctButton_Update.Text != ZentaDex_Resource.MEM_VIEW_UPDATE) nctButton_Update.Text = ZentaDex_Resource.MEM_VIEW_UPDATE;
                        }

                        // A pending write overrides both branches above. It runs after the current
                        // read finishes, and writeEcat then returns here, so auto update resumes
                        // reading afterwards.
                        if (writeMem)
                        {
                            memStat = memoStateEnum.writeEcat;
                            actSl = selectedSlv;
                            runTimer = true;
                        }
                        #endregion
                        break;
                    #region "startPhy, queryPhy"
                    case memoStateEnum.startPhy:   //Abfrage per Phy
                        // The node is captured, and the register index and response flag are
                        // reset, before any register is requested.
                        actSl = selectedSlv;
                        memVar = 0;
                        memResp = false;
                        memStat = memoStateEnum.queryPhy;
                        break;

                    case memoStateEnum.queryPhy:   //Abfrage per Phy
                        #region " queryPhy "

                        {
                            // For each register, a 4-byte request is written to 0x510 and then 6
                            // bytes are read back from 0x510. Every exit from the reply switch
                            // returns, so at most one register is completed per tick.
                            while (memVar < memLen)
                            {
                                //-----------------------
                                if (!memResp)
                                {
                                    // Request layout: command byte 0, length 1, PHY address,
                                    // register number.
                                    data[0] = 0x00;   //CMD Nop
                                    data[1] = 0x01;   //Length
                                    data[2] = (byte)memAddr;
                                    data[3] = (byte)phyRegNames.Keys[memVar];
                                    switch (AlnoTo.Direct.EtherCAT.Memory.SetECatMemory(actSl, 0x510, 4, ref data))
                                    {
                                        case 0:   //läuft noch
                                            // memResp is still false, so the next tick calls
                                            // SetECatMemory again with the same arguments to poll
                                            // the request.
                                            return;
                                        default:   //Fehler
                                            memStat = memoStateEnum.memoError;
                                            return;
                                        case 1:    //Antwort erhalten
                                            // No return here: the reply is polled in this same
                                            // tick.
                                            memResp = true;
                                            break;
                                    }
                                }
                                Array.Clear(data, 0, data.Length);
                                // A pending reply returns with memResp true, so the next tick
                                // polls only the reply.
                                switch (AlnoTo.Direct.EtherCAT.Memory.GetECatMemory(actSl, 0x510, 6, ref data))
                                {
                                    case 0:   //läuft noch
                                        return;
                                    default:   //Fehler
                                        memStat = memoStateEnum.memoError;
                                        return;
                                    case 1:    //Antwort erhalten
                                        // `3 << 5` binds before `&`, so the mask is 0x60. If bit 5
                                        // or 6 of the status byte is set, a one-byte zero command
                                        // is sent to 0x510 without checking its result, and the
                                        // state becomes memoError for the next tick.
                                        if ((data[0] & 3 << 5) > 0)
                                        {
                                            //..............
                                            data[0] = 0x00;   //CMD Nop
                                            AlnoTo.Direct.EtherCAT.Memory.SetECatMemory(actSl, 0x510, 1, ref data);
                                            //..............
                                            memStat = memoStateEnum.memoError;
                                        }

                                        // The register value is little-endian in bytes 4 and 5 of
                                        // the reply.
                                        this.dataListVMem.Items[memVar].SubItems[1].Text = ((data[5] << 8) + data[4]).ToString();
                                        this.dataListVMem.Items[memVar].SubItems[2].Text = data[5].ToString("X2") + data[4].ToString("X2");
                                        // Moving to the next register and clearing memResp makes
                                        // the next tick send a new request.
                                        if (memVar < memLen)
                                        {
                                            memVar++;
                                            memResp = false;
                                        }
                                        return;
                                }
                            }
                            // This is reached only on a tick where memVar already equals memLen,
                            // after the last register was shown.
                            memStat = memoStateEnum.schedulSt;
                            runTimer = true;
                        }

                        #endregion
                        break;
                    #endregion

                    case memoStateEnum.memoError:   //Fehlerbehandlung
                        #region " memoError "

                        // An empty message makes errorHandler show the short error text.
                        errorHandler("");
                        #endregion
                        break;
                    case memoStateEnum.writeEcat:   //Write-Abfrage per ECAT mit Antwort
                        #region " writeEcat "

                        // Sends the whole writeArray starting at writeAddr. Success and failure
                        // both clear writeMem, return to schedulSt and show a message box; a
                        // pending result repeats the call on the next tick.
                        switch (AlnoTo.Direct.EtherCAT.Memory.SetECatMemory(actSl, (uint)writeAddr, writeArray.Length, ref writeArray))
                        {
                            case 0:   //läuft noch
                                break;
                            default:   //Fehler
                                writeMem = false;
                                memStat = memoStateEnum.schedulSt;
                                TelmeDor.VELRETORMessageBox.Show("Write: ERROR");
                                break;
                            case 1:    //Antwort erhalten
                                writeMem = false;
                                memStat = memoStateEnum.schedulSt;
                                TelmeDor.VELRETORMessageBox.Show("Write: OK");
                                break;
                        }

                        #endregion
                        break;

                }

            }
            catch (Exception e)
            {
                // Exceptions from any state, such as unparsable text in startMachine, go to the
                // same reset as memoError, with the exception message included.
                errorHandler(e.Message);
            }
        }

        /// <summary>
        /// Resets everything: clears the rows, unchecks auto update, returns to idle, resets the
        /// PHY progress, stops the ticks and calls RstECatMemory. It then shows the error text,
        /// adding s to it when s is not empty.
        /// </summary>
        private void errorHandler(string s)     //Behandelt die Error
        {
            this.dataListVMem.Items.Clear();
            this.dataListVMem.InvalidateAll();
            chBAutoUpdate.Checked = false;
            memStat = memoStateEnum.idle;   //Stop
            memVar = 0;
            memResp = false;
            //-----------------------
            runTimer = false;
            AlnoTo.Direct.EtherCAT.Memory.RstECatMemory();

            if (s.Length == 0)
                TelmeDor.VELRETORMessageBox.Show(null, ZentaDex_Resource.MEM_VIEW_ERROR);
            else
                TelmeDor.VELRETORMessageBox.Show(null, ZentaDex_Resource.MEM_VIEW_ERROR + "\n" + TelmeDor.CommonText.TextError + ": " + s, TelmeDor.CommonText.TextError,
                    TelmeDor.VELRETORMessageBoxButtons.OK, TelmeDor.VELRETORMessageBoxIcon.Error, TelmeDor.VELRETORMessageBoxDefaultButton.Button1);

        }

        /// <summary>
        /// Only colours the box: white for a hex value in 0..0xFFFF (with or without a "0x"
        /// prefix), gray otherwise. Example: "1A0" → white, "10000" → 65536 → gray. Update is not
        /// blocked; startMachine checks the range again.
        /// </summary>
        private void tBMAddr_TextChanged(object sender, System.EventArgs e)     //Überprüft die Eingabe im Textfeld
        {
            try
            {
                int i = 0;
                if (tBMAddr.Text.StartsWith("0x") || tBMAddr.Text.StartsWith("0X"))
                    i = Convert.ToInt32(tBMAddr.Text.Substring(2), 16);
                else
                    i = Convert.ToInt32(tBMAddr.Text, 16);

                if (i < 0 || i > 0xFFFF)
                {
                    // The exception only routes out-of-range values to the gray branch.
                    throw new System.ArgumentNullException();
                }
                else
                {
                    tBMAddr.BackColor = Color.White;
                }
            }
            catch
            {
                tBMAddr.BackColor = Color.Gray;
            }
        }

        /// <summary>
        /// The allowed length depends on the PHY box: 1..25 for memory reads and 1..32 for PHY
        /// reads, the same limits startMachine applies.
        /// </summary>
        private void tBMLen_TextChanged(object sender, System.EventArgs e)     //Überprüft die Eingabe im Textfeld
        {
            try
            {
                int i = Convert.ToInt32(tBMLen.Text);
                if (!chBPhyRead.Checked)
                {
                    if (i > 25 || i <= 0) throw new System.ArgumentNullException();
                }
                else
                {
                    if (i > 32 || i <= 0) throw new System.ArgumentNullException();
                }
                tBMLen.BackColor = Color.White;
            }
            catch
            {
                tBMLen.BackColor = Color.Gray;
            }
        }

        /// <summary>
        /// Colours the write address box white for hex 0..0xFFFF and gray otherwise.
        /// </summary>
        private void numericTextBox_WriteAddress_TextChanged(object sender, EventArgs e)     //Überprüft die Eingabe im Textfeld
        {
            try
            {
                int i = Convert.ToInt32(tBMWriteAddress.Text, 16);

                if (i < 0 || i > 0xFFFF)
                {
                    throw new System.ArgumentNullException();
                }
                else
                {
                    tBMWriteAddress.BackColor = Color.White;
                }
            }
            catch
            {
                tBMWriteAddress.BackColor = Color.Gray;
            }
        }

        /// <summary>
        /// The next tick from the parent runs startMachine.
        /// </summary>
        private void bUpdate_Click(object sender, System.EventArgs e)       //Buttonabfrage 'Update'
        {
            memStat = memoStateEnum.startMachine;
            runTimer = true;
        }

        /// <summary>
        /// Parses the write address as hex and the data text as pairs of hex digits. An odd-length
        /// string gets a trailing "0" in the box itself: "ABC" → "ABC0" → bytes 0xAB, 0xC0. A parse
        /// error shows a message before any flag is set.
        /// </summary>
        private void nctButton_Write_Click(object sender, EventArgs e)
        {
            try
            {
                if (!chBWriteEnable.Checked)
                {
                    TelmeDor.VELRETORMessageBox.Show("No write enable!");
                    return;
                }

                writeAddr = Convert.ToInt32(tBMWriteAddress.Text, 16);
                if (tBMWriteData.Text.Length % 2 == 1) tBMWriteData.Text += "0";
                writeArray = new byte[tBMWriteData.Text.Length / 2];

                for (int i = 0; i < tBMWriteData.Text.Length / 2; i++)
                    writeArray[i] = Convert.ToByte(tBMWriteData.Text.Substring(2 * i, 2), 16);

                // From idle the machine is moved to schedulSt so the write starts on the next
                // tick. A running read reaches schedulSt by itself and then sees writeMem.
                if (memStat == memoStateEnum.idle) memStat = memoStateEnum.schedulSt;
                runTimer = true;
                writeMem = true;
            }
            catch (Exception ex)
            {
                TelmeDor.VELRETORMessageBox.Show(null, CommonText.TextError + ": " + ex.Message);
            }
        }

        /// <summary>
        /// While auto update runs, the length, address and PHY mode cannot change, so the repeating
        /// cycle stays consistent with the rows already drawn.
        /// </summary>
        private void chBAutoUpdate_CheckStateChanged(object sender, System.EventArgs e)     //Check Status geändert
        {
            tBMLen.Enabled = !chBAutoUpdate.Checked;
            tBMAddr.Enabled = !chBAutoUpdate.Checked;
            chBPhyRead.Enabled = !chBAutoUpdate.Checked;
        }

        /// <summary>
        /// Refills the detail list for the current row from the PHY or memory method, chosen by the
        /// PHY box. queryEcat also calls it directly with null arguments; errors are shown in a
        /// message box.
        /// </summary>
        private void dataListVMem_CurrentCellChanged(object sender, System.EventArgs e)
        {
            this.dataListVRegDetails.Items.Clear();
            this.dataListVRegDetails.InvalidateAll();
            try
            {
                if (chBPhyRead.Checked)
                {
                    fillRegDetails_PHY();
                }
                else
                {
                    fillRegDetails_ESC(17);
                }
            }
            catch (Exception ex)
            {
                TelmeDor.VELRETORMessageBox.Show(null, CommonText.TextError + ": " + ex.Message);
            }
        }

    }			//End_Class
}			//End_Namespace
