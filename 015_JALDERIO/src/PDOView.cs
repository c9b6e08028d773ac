/*
 * Shows every input and output process-data entry of one EtherCAT slave in a grid, refreshes the
 * live values and writes values the user edits back into the slave's sync-manager data. Init
 * stores the slave, then decides between a "simple" mode, which formats values only from the
 * entry's type text, and a "smart" mode, which also asks the slave over CoE or SoE for names and
 * types. The row builders walk fmmu → sm → pdos → entries and store each row's position in hidden
 * columns; the refresh and edit methods read those columns to find the Entry and its bit offset
 * again. Each call to dListInp_DataFill reads each sync manager's bytes and converts them to text.
 * Edits arrive through the grid's ValidatingData event and are turned back into bytes for
 * SetSlaveSmData. The fields sl, slIndex, isSmartSlave, dListViewReady and stopTimer are shared by
 * all of these paths, so Init has to run before any fill or edit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using AlnoTo;
using AlnoTo.Direct;
using AlnoTo.Direct.EtherCAT;
using CalraDor;
using TelmeDor;
using System.Drawing.Printing;
using MiriRel;
using JALDERIO.ECAT;

namespace JALDERIO
{
    /// <summary>
    /// User control that owns the PDO grid for one slave. Rows are rebuilt by the NameFill methods
    /// and then updated in place by the DataFill methods. The four hidden position columns (FMMU,
    /// SM, PDOS, ENTRY) are the only link from a row back to its Entry, so any new kind of row must
    /// fill them the same way.
    /// </summary>
    public class PDOView : UserControl
    {
        /// <summary>
        /// InitializeComponent has to run first because dListInp_Coloumn configures dListInp, which
        /// only exists after the designer code has created it.
        /// </summary>
        public PDOView()
        {
            InitializeComponent();

            dListInp_Coloumn();

            // The resource text replaces the designer's default checkbox label.
            checkBox1.Text = ZentaDex_Resource.XMLPDO_OFFLINE;
        }

        #region Variables

        /// <summary>
        /// Slave whose FMMU/SM/PDO/entry tree is shown. It stays null until Init, and every fill,
        /// refresh and edit method dereferences it.
        /// </summary>
        private Slave sl = null;
        /// <summary>
        /// Slave index passed to the PDO get/set calls and to SetSlaveMode. It is separate from
        /// sl.physNum, which is used only to read the AL status word.
        /// </summary>
        private int slIndex = 0;
        /// <summary>
        /// Two-byte buffer reused by both refresh paths to read the AL status word. It is zeroed
        /// before each read.
        /// </summary>
        private byte[] dataAL = new byte[2];
        /// <summary>
        /// Set true only when a row build finishes without an exception. While it is false,
        /// dListInp_DataFill returns at once, so a half-built grid is never refreshed.
        /// </summary>
        private bool dListViewReady = false;
        /// <summary>
        /// Once true, dListInp_DataFill does nothing. It is set after refresh or offline-edit
        /// exceptions and when the PDO settings become invalid, and Init clears it again.
        /// </summary>
        private bool stopTimer = false;
        /// <summary>
        /// Allows MessageHaltShowOnce to show its message one time. After that message it stays
        /// false until the next Init.
        /// </summary>
        private bool showError = true;
        /// <summary>
        /// Result of IsSmartSlave as decided in Init. It selects the smart or simple variant for
        /// row building, refresh and editing.
        /// </summary>
        private bool isSmartSlave = false;
        /// <summary>
        /// Receives the out flag of xmlDataType_FromSlaveToDisplay. The smart refresh uses it to
        /// choose the comment text for a row.
        /// </summary>
        private bool unknownType = false; 
        /// <summary>
        /// Init does not reset this, so one Ignore answer in the CoE length-mismatch dialog holds
        /// for the rest of this control's life.
        /// </summary>
        private bool ignoreDataLenError = false; // Pri nevalidní délce dat neukazuje znova message
        private int ulen;  // dummy pro pro použití funkce, která nepotřebuje správnou hodnotu

        private System.ComponentModel.IContainer components = null;
        private DataListView dListInp;
        private CheckBox checkBox1;

        #endregion

        /// <summary>
        /// Column indices. The values 0 to 15 follow the order in which dListInp_Coloumn adds its
        /// sixteen columns, and SubItems are indexed by (int)Col. FMMU, SM, PDOS, ENTRY, IO, Index,
        /// SIndex, AskType and AskName are hidden and carry row state rather than display text.
        /// </summary>
        private enum Col
        {
            IdxTxt = 0,
            Name,
            Data,
            FMMU,
            SM,
            PDOS,
            ENTRY,
            IO,
            Check,
            HEX,
            Index,
            SIndex,
            DataType,
            Comment,
            AskType,
            AskName,
        }
        /// <summary>
        /// Bits kept in each smart row's Tag. Name and Attr are set separately as the device
        /// answers, and Ready is both together (0x1 | 0x2 = 0x3). A row with Ready is skipped by
        /// Get_Name_And_Format_FromDevice. Rows start with Tag 0, meaning nothing has been fetched
        /// yet.
        /// </summary>
        private enum FlagRdy
        {
            Name = 0x0001,
            Attr = 0x0002,
            Ready = 0x0003,
        }

        #region Init functions
        /// <summary>
        /// Binds the control to a slave and rebuilds the rows. The flag resets let a control that
        /// stopped after an error refresh again. Calling it again with another slave replaces all
        /// rows.
        /// </summary>
        public void Init(Slave _sl, int _index)
        {
            sl = _sl;
            slIndex = _index;
            dListViewReady = false;
            stopTimer = false;
            showError = true;

            // The assignment inside the condition also stores the mode, which later decides the
            // refresh and edit dispatch.
            if (isSmartSlave = IsSmartSlave(sl)) 
            {
                dListInp_NameFill_Smart();
                return;
            }

            dListInp_NameFill_Simple();
        }

        /// <summary>
        /// Smart mode needs both conditions: the slave supports SoE or CoE, and the global setting
        /// asks for names and types from the device. For example, a CoE slave with that setting
        /// cleared stays in simple mode.
        /// </summary>
        private bool IsSmartSlave(Slave sl)
        {
            return (
                (sl.mailProt & (MailProt.SOE | MailProt.COE)) != 0
                &&
                (ConfigurationView.SettingFlag &
                    SettingFlags.pdoReadsNameTypeFromDevice) ==
                    SettingFlags.pdoReadsNameTypeFromDevice);
        }

        #endregion


        #region Simple operation
        /// <summary>
        /// Turns an entry's raw bytes into display text, chosen by the exact en.dataType string.
        /// The position comes from bshift: bshift 19 gives bytePos 2 and bitPos 3. With
        /// zeroStartIdx the caller has already moved the entry's bits to the start of data, so both
        /// positions become 0. Multi-byte values are read through BitConverter in machine byte
        /// order. unknownDataType is set only by the default branch.
        /// </summary>
        private string xmlDataType_FromSlaveToDisplay(
                                        Entry en,
                                        byte[] data,
                                        bool hexFormat,
                                        bool zeroStartIdx,
                                        out bool unknownDataType)
        {
            // Podle XML konvertuje slave data bez ohledu na XMLPDO_MEMBASE

            int bytePos = (int)(en.bshift / 8);
            // bitPos is used only by BIT, BOOL and the BITn types. All other cases read whole
            // bytes from bytePos.
            int bitPos = (int)(en.bshift % 8);
            unknownDataType = false;

            // Code from slave returns value in zero start of byte array (0, 0), therefore zero start accept
            if (zeroStartIdx) { bytePos = 0; bitPos = 0; }


            // The match is case-sensitive, so a type written in lower case falls through to the
            // hexadecimal default.
            switch (en.dataType)
            {
                // JEDNO BITOVE HODNOTY 
                case "BIT": return (data[bytePos] & (0x01 << bitPos)) == 0 ? "0" : "1";
                // BOOL uses the same single-bit test as BIT; only the words returned differ.
                case "BOOL": return (data[bytePos] & (0x01 << bitPos)) == 0 ? "false" : "true";

                // BYTE
                case "BYTE": return data[bytePos].ToString();
                // Single unsigned byte, shown in decimal, for example 0xFF → "255".
                case "USINT": return data[bytePos].ToString();

                // WORD
                case "WORD": return hexFormat ? "0x" + BitConverter.ToUInt16(data, bytePos).ToString("X4") : BitConverter.ToUInt16(data, bytePos).ToString();
                // With hexFormat the width is fixed at four digits, so 255 shows as "0x00FF".
                case "UINT": return hexFormat ? "0x" + BitConverter.ToUInt16(data, bytePos).ToString("X4") : BitConverter.ToUInt16(data, bytePos).ToString();

                // DWORD
                case "DWORD": return hexFormat ? "0x" + BitConverter.ToUInt32(data, bytePos).ToString("X8") : BitConverter.ToUInt32(data, bytePos).ToString();
                // Eight hex digits in hex mode, so 255 shows as "0x000000FF".
                case "UDINT": return hexFormat ? "0x" + BitConverter.ToUInt32(data, bytePos).ToString("X8") : BitConverter.ToUInt32(data, bytePos).ToString();

                // SIGNED CELE CISLA
                case "SINT":
                    // The sign bit is tested and the magnitude is rebuilt by two's complement
                    // negation written back into data. For 0xFE: ~ gives 0x01, +1 gives 0x02,
                    // result "-2". For 0x80 the result is "-128". The caller's array holds the
                    // negated byte afterwards.
                    if ((data[bytePos] & 128) != 0)
                    {
                        data[bytePos] = (byte)~data[bytePos];
                        data[bytePos]++;
                        return "-" + data[bytePos].ToString();
                    }
                    else
                    {
                        return data[bytePos].ToString();
                    }

                // In hex mode a negative value shows its two's complement digits, so -1 becomes
                // "0xFFFF".
                case "INT": return hexFormat ? "0x" + BitConverter.ToInt16(data, bytePos).ToString("X4") : BitConverter.ToInt16(data, bytePos).ToString();
                case "DINT": return hexFormat ? "0x" + BitConverter.ToInt32(data, bytePos).ToString("X8") : BitConverter.ToInt32(data, bytePos).ToString();
                // In hex mode the LINT text is the 16 digits alone.
                case "LINT": return hexFormat ? BitConverter.ToInt64(data, bytePos).ToString("X16") : BitConverter.ToInt64(data, bytePos).ToString();

                // UNSIGNED CELE CISLA 
                case "ULINT": return hexFormat ? "0x" + BitConverter.ToUInt64(data, bytePos).ToString("X16") : BitConverter.ToUInt64(data, bytePos).ToString();

                // Integers of 3, 5, 6 or 7 bytes are widened to 64 bits. The loop copies the
                // entry's bytes into the top end of an 8-byte buffer, and a right shift brings
                // them back down. Because the shift is arithmetic for the signed types, their sign
                // is extended.
                case "INT24":
                case "INT40":
                case "INT48":
                case "INT56":
                case "UINT24":
                case "UINT40":
                case "UINT48":
                case "UINT56":
                    // Scratch buffer; the bytes not copied into stay zero.
                    byte[] buf64 = new byte[8];
                    int byteNo = 1;
                    // When this loop exits, byteNo is one more than the entry's byte count. For
                    // INT24 (bitlen 24) it copies data[p+2], data[p+1], data[p] to buf64[7], [6],
                    // [5] and leaves byteNo at 4.
                    for (; byteNo <= (int)en.bitlen / 8; byteNo++)
                    {
                        buf64[8 - byteNo] = data[bytePos + (int)en.bitlen / 8 - byteNo];
                    }

                    // A leading "U" selects the unsigned read.
                    if (en.dataType.IndexOf("U") == 0)
                    {
                        // The shift is (9 − byteNo) × 8. For a 3-byte value that is (9 − 4) × 8 =
                        // 40 bits, which moves bytes 5 to 7 down to bytes 0 to 2.
                        return (BitConverter.ToUInt64(buf64, 0) >> ((9 - byteNo) * 8)).ToString();
                    }
                    // The signed shift keeps the sign. For INT24 bytes FF FF FF, the top-aligned
                    // value is negative and shifting by 40 gives -1.
                    return (BitConverter.ToInt64(buf64, 0) >> ((9 - byteNo) * 8)).ToString();
                    
                // A fresh NumberFormatInfo uses "." as the decimal separator whatever the machine
                // culture is. Three decimals are always shown, so 1.5f becomes "1.500".
                case "REAL": return BitConverter.ToSingle(data, bytePos).ToString("F3", new System.Globalization.NumberFormatInfo());
                case "LREAL": return BitConverter.ToDouble(data, bytePos).ToString("F3", new System.Globalization.NumberFormatInfo());

                // BITn reads a 16-bit word (or the single byte when data has length 1) and builds
                // bitlen characters from bit bitPos upward, the highest bit leftmost, with prefix
                // "b". Example: bitlen 3, bitPos 2, word 0x0014 → bit2=1, bit3=0, bit4=1 → "b101".
                case "BIT1":
                case "BIT2":
                case "BIT3":
                case "BIT4":
                case "BIT5":
                case "BIT6":
                case "BIT7":
                case "BIT8":
                    string binValue = "";
                    // ToUInt16 reads data[bytePos] and data[bytePos+1], so the buffer needs one
                    // byte after the entry. The simple refresh re-reads the sync manager with an
                    // extra byte for these types for that reason.
                    ushort tudat = (data.Length > 1) ? BitConverter.ToUInt16(data, bytePos) : data[0];

                    for (int i = 0; i < en.bitlen; i++)
                    {
                        // Each new bit is added at the left of the string, so the lowest bit ends
                        // up rightmost.
                        binValue = ((tudat & (0x0001 << (i + bitPos))) != 0) ? "1" + binValue : "0" + binValue;
                    }
                    return "b" + binValue;

                // Reads bitlen/8 ASCII bytes and removes trailing NUL padding.
                case "STRING": return Encoding.ASCII.GetString(data, bytePos, (int)(en.bitlen / 8)).TrimEnd('\0');

                // Bit arrays are shown as hex, last byte first. Bytes 0x01 0x80 give "0x8001".
                case "BITARR8":
                case "BITARR16":
                case "BITARR32":
                    string binValue2 = "";

                    for (int bavi = bytePos; bavi < bytePos + (en.bitlen / 8); bavi++)
                    {
                        // The new byte goes in front, which reverses the byte order into
                        // most-significant-first.
                        binValue2 = data[bavi].ToString("X2") + binValue2;
                    }

                    return "0x" + binValue2;

                // Any other type is shown as raw hex. The byte count is rounded up from bitlen: 3
                // bits → 1 byte, 12 bits → 2 bytes, 16 bits → 2 bytes.
                default: // Pokud se nesejde datatype, načti jako hexadecimál
                    string bufStr = "";
                    uint pocetB;
                    if (en.bitlen < 8) { pocetB = 1; }
                    else if ((en.bitlen % 8) != 0) { pocetB = (en.bitlen / 8) + 1; }
                    else { pocetB = en.bitlen / 8; }

                    for (int i = bytePos; i < bytePos + pocetB; i++)
                    {
                        // 0xFF 0xFF var
                        bufStr = data[i].ToString("X2") + bufStr;
                    }

                    // Tells the caller the text is a raw hex dump rather than a typed value, so
                    // the smart refresh can label it as an unknown type.
                    unknownDataType = true; // Displayed data is formated to HEX, data browser must show this...

                    return "0x" + bufStr;
            }
        }
        #endregion

        #region DISPLAY Hodnota => SLAVE DataType

        /// <summary>
        /// Parses the user's text into slave bytes by the entry's type, compared in upper case. It
        /// returns 0 on success, -1 when the text is rejected or any exception is thrown, and -2
        /// when the type is not handled, which callers answer with their own hex or decimal
        /// parsing. BIT/BOOL, SINT, BYTE/USINT, the odd-size integers and BITn write into the
        /// existing data. The other types replace the data reference with a new array of the type's
        /// width, so callers must use the array that comes back.
        /// </summary>
        private int xmlDataType_FromDisplayToSlave(Entry en, ref byte[] data, string datatext)
        {
            // Podle XML konvertuje data podle en.bshift bez ohledu na XMLPDO_MEMBASE
            int bitPos = 0;

            try
            {
                // The upper-case match means "uint" is handled here, although the display method
                // would show it as unknown hex.
                switch (en.dataType.ToUpper())
                {
                    // Accepted texts are TRUE/T/1 and FALSE/F/0 in any case. Only bit bshift % 8
                    // of data[0] changes, so other bits sharing that byte are kept; for example
                    // bshift 10 touches bit 2.
                    case "BIT":
                    case "BOOL":
                        bool flag;
                        switch (datatext.ToUpper())
                        {
                            case "TRUE":
                            case "T":
                            case "1":
                                flag = true;
                                break;

                            case "FALSE":
                            case "F":
                            case "0":
                                flag = false;
                                break;

                            default:
                                return -1;
                        }
                        bitPos = (int)(en.bshift % 8);
                        if (flag)
                        {
                            data[0] |= (byte)(1 << bitPos);
                        }
                        else
                        {
                            data[0] &= (byte)~(1 << bitPos);
                        }
                        return 0;

                    // For negative text the magnitude is stored as two's complement: "-5" → 5 →
                    // (byte)(~5 + 1) = 0xFB. A magnitude above 127 returns -1. Text above 255
                    // makes Convert.ToByte throw, which the catch turns into -1.
                    case "SINT":
                        if (datatext.IndexOf("-") == 0)
                        {
                            datatext = datatext.Substring(1);
                            byte SINT_v = Convert.ToByte(datatext);
                            if (SINT_v <= 127)
                            {
                                data[0] = (byte)(~(SINT_v) + 1);
                            }
                            else
                            { return -1; }
                        }
                        else
                        {
                            byte SINT_p = Convert.ToByte(datatext);
                            // Non-negative text is stored unchanged when it is at most 128.
                            if (SINT_p <= 128)
                            {
                                data[0] = SINT_p;
                            }
                            else
                            { return -1; }
                        }
                        return 0;

                    // This case and the other fixed-width cases below replace data with a new
                    // array of the type's width, here 2 bytes, in machine byte order.
                    case "INT":
                        byte[] testINT = BitConverter.GetBytes(Convert.ToInt16(datatext));
                        data = testINT;
                        return 0;

                    case "DINT":
                        byte[] testDINT = BitConverter.GetBytes(Convert.ToInt32(datatext));
                        data = testDINT;
                        return 0;

                    case "LINT":
                        byte[] testLINT = BitConverter.GetBytes(Convert.ToInt64(datatext));
                        data = testLINT;
                        return 0;

                    // Odd-size signed integers take their byte count from data.Length, so the
                    // caller must size data to the entry.
                    case "INT24":
                    case "INT40":
                    case "INT48":
                    case "INT56":
                        if (datatext.IndexOf("-") == 0)
                        {
                            datatext = datatext.Substring(1);
                            UInt64 signedDigits = Convert.ToUInt64(datatext);
                            // The magnitude is compared against 2^(8 × length) as a double.
                            if (signedDigits <= Math.Pow(2, (data.Length * 8)))
                            {
                                // Negative values are negated at the top of the 64-bit word and
                                // shifted back down, which leaves the low bytes in two's
                                // complement. For a 3-byte buffer and "-1": 1<<40, then ~x+1 =
                                // 0xFFFFFF0000000000, then >>40 = 0xFFFFFF, giving bytes FF FF FF.
                                signedDigits <<= (8 * (8 - data.Length));
                                signedDigits = (~signedDigits) + 1;
                                signedDigits >>= (8 * (8 - data.Length));
                                // Only the low data.Length bytes are copied into the caller's
                                // buffer.
                                Array.Copy(BitConverter.GetBytes(signedDigits), data, data.Length);
                                return 0;
                            }
                        }
                        else
                        {
                            UInt64 unsignedDigits = Convert.ToUInt64(datatext);
                            // Positive values must fit in the buffer: at most 16777215 for a
                            // 3-byte buffer.
                            if (unsignedDigits <= (Math.Pow(2, (data.Length * 8)) - 1))
                            {
                                Array.Copy(BitConverter.GetBytes(unsignedDigits), data, data.Length);
                                return 0;
                            }
                        }
                        return -1;

                    // Writes data[0] in place. Text outside 0 to 255 throws and returns -1.
                    case "BYTE":
                    case "USINT":
                        data[0] = Convert.ToByte(datatext);
                        return 0;

                    case "WORD":
                    case "UINT":
                        byte[] testWORD = BitConverter.GetBytes(Convert.ToUInt16(datatext));
                        data = testWORD;
                        return 0;

                    case "DWORD":
                    case "UDINT":
                        byte[] testDWORD = BitConverter.GetBytes(Convert.ToUInt32(datatext));
                        data = testDWORD;
                        return 0;

                    case "ULINT":
                        byte[] testULINT = BitConverter.GetBytes(Convert.ToUInt64(datatext));
                        data = testULINT;
                        return 0;

                    // Only the low data.Length bytes are kept, with no range test. For a 3-byte
                    // buffer, 16777217 is stored as 01 00 00.
                    case "UINT24":
                    case "UINT40":
                    case "UINT48":
                    case "UINT56":
                        Array.Copy(BitConverter.GetBytes(Convert.ToUInt64(datatext)), data, data.Length);
                        return 0;

                    // Text without a '.' is rejected: "3" returns -1 and "3.0" is parsed.
                    case "REAL":    // Float
                        if (datatext.IndexOf(".") == -1) { return -1; }
                        byte[] testREAL = BitConverter.GetBytes(Convert.ToSingle(datatext));
                        data = testREAL;
                        return 0;

                    case "LREAL":   // Double
                        if (datatext.IndexOf(".") == -1) { return -1; }
                        byte[] testLREAL = BitConverter.GetBytes(Convert.ToDouble(datatext));
                        data = testLREAL;
                        return 0;

                    // BITn text must start with b or B and have at most bitlen digits after it.
                    // Shorter text is padded with zeros on the left. The last character goes to
                    // bit bshift % 8 of a 16-bit word read from data[0..1]. Example: bitlen 3,
                    // bshift 5, "b11" → "011" → bit5=1, bit6=1, bit7=0. data is then replaced by
                    // the two bytes of that word.
                    case "BIT1":
                    case "BIT2":
                    case "BIT3":
                    case "BIT4":
                    case "BIT5":
                    case "BIT6":
                    case "BIT7":
                    case "BIT8":
                        if (datatext.IndexOf("B") != 0 && datatext.IndexOf("b") != 0) { return -1; }
                        datatext = datatext.Substring(1);

                        if (datatext.Length > en.bitlen) { return -1; }

                        // After padding there is exactly one character per bit, so the index below
                        // always stays inside the string.
                        while (datatext.Length < en.bitlen) { datatext = "0" + datatext; }

                        bitPos = (int)(en.bshift % 8);
                        ushort bitBuf = BitConverter.ToUInt16(data, 0);
                        for (int i = 0; i < en.bitlen; i++)
                        {
                            // Characters are read from right to left, so the rightmost digit maps
                            // to the lowest bit.
                            switch (datatext[(int)(en.bitlen - i - 1)])
                            {
                                case '0':
                                    bitBuf = (ushort)(bitBuf & ~(1 << (bitPos + i))); break;

                                case '1':
                                    bitBuf = (ushort)(bitBuf | (1 << (bitPos + i))); break;
                                    
                                default:
                                    return -1;
                            }
                        }
                        data = BitConverter.GetBytes(bitBuf);

                        return 0;

                    // The type is not handled here. Callers treat -2 differently from -1.
                    default:
                        return -2;
                }
            }
            catch
            {
                // Every exception, including parse errors, overflow and too-short buffers, ends as
                // -1 (rejected text).
                return -1;
            }
        }

        #endregion

        #region Simple Gui

        /// <summary>
        /// Sets up the grid once from the constructor. It adds sixteen columns in Col order, first
        /// with common defaults and then with per-column changes, and it subscribes to
        /// ValidatingData, the only handler in this control that writes edited values to the slave.
        /// Calling it a second time would add sixteen more columns and a second handler.
        /// </summary>
        private void dListInp_Coloumn()
        {
            dListInp.RowHeadersVisible = true;
            dListInp.RowHeadersTextMax = "XXX.";
            dListInp.AutoScroll = true;
            dListInp.CaptionVisible = false;

            dListInp.SetColors(Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorInactiveBack, Display.ColorActiveText, Display.ColorActiveBack, Display.ColorAlternateBack, Display.ColorActiveForm, Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorActiveBorder, Display.ColorHeaderBorder, Display.ColorHeaderText, Display.ColorHeaderBack, Display.ColorAltHeaderBack);

            dListInp.ValidatingData += new DataListView.CancelDataEventHandler(dListInp_ValidatingData);

            // The loop bound 15 has to match the last Col value. Otherwise (int)Col indices would
            // point past the columns.
            for (int i = 0; i <= 15; i++)
            {
                dListInp.Columns.Add(new DataListView.DataColumnItem());
                dListInp.Columns[i].CellType = CellType.Text;
                dListInp.Columns[i].TextAlign = TextAlignH.Center;
                dListInp.Columns[i].Width = 70;
                dListInp.Columns[i].Visible = true;

                if (i == (int)Col.Name)
                {
                    dListInp.Columns[i].Width = 120;
                    dListInp.Columns[i].Text = ZentaDex_Resource.XMLPDO_NAME;
                    dListInp.Columns[i].CellType = CellType.Text;
                    dListInp.Columns[i].TextAlign = TextAlignH.Left;
                }

                if (i == (int)Col.IdxTxt)
                {
                    dListInp.Columns[i].Width = 80;
                    dListInp.Columns[i].Text = ZentaDex_Resource.COE_TXT_INDEX;
                    dListInp.Columns[i].CellType = CellType.Text;
                    dListInp.Columns[i].TextAlign = TextAlignH.Center;
                }

                if (i == (int)Col.Data)
                {
                    dListInp.Columns[i].Text = ZentaDex_Resource.XMLPDO_DATA;
                    dListInp.Columns[i].CellType = CellType.Text;
                    // Data, IO, Check and HEX each get a combo list holding "true".
                    dListInp.Columns[i].ComboList = new DataListView.DataComboList();
                    dListInp.Columns[i].ComboList.Add("true");
                    dListInp.Columns[i].Width = 120;
                    dListInp.Columns[i].TextAlign = TextAlignH.Left;
                }

                if (i == (int)Col.FMMU)
                {
                    dListInp.Columns[i].Text = "FMMU";
                    dListInp.Columns[i].CellType = CellType.Text;
                    dListInp.Columns[i].Visible = false;
                }

                if (i == (int)Col.SM)
                {
                    dListInp.Columns[i].Text = "SM";
                    dListInp.Columns[i].CellType = CellType.Text;
                    dListInp.Columns[i].Visible = false;
                }

                if (i == (int)Col.PDOS)
                {
                    dListInp.Columns[i].Text = "PDOS";
                    dListInp.Columns[i].CellType = CellType.Text;
                    dListInp.Columns[i].Visible = false;
                }

                if (i == (int)Col.ENTRY)
                {
                    dListInp.Columns[i].Text = "EN";
                    dListInp.Columns[i].CellType = CellType.Text;
                    dListInp.Columns[i].Visible = false;
                }

                if (i == (int)Col.IO)
                {
                    dListInp.Columns[i].Text = "I/O";
                    dListInp.Columns[i].CellType = CellType.Text;
                    dListInp.Columns[i].ComboList = new DataListView.DataComboList();
                    dListInp.Columns[i].ComboList.Add("true");
                    dListInp.Columns[i].Visible = false;
                    dListInp.Columns[i].TextAlign = TextAlignH.Center;
                }

                // Check and HEX are checkbox columns, and their cell text ("1" or "0") is what
                // refresh and edit read. HEX's text decides whether a value is shown or edited as
                // raw hex.
                if (i == (int)Col.Check)
                {
                    dListInp.Columns[i].Text = ZentaDex_Resource.XMLPDO_CHECK;
                    dListInp.Columns[i].CellType = CellType.CheckBox;
                    dListInp.Columns[i].ComboList = new DataListView.DataComboList();
                    dListInp.Columns[i].ComboList.Add("true");
                    dListInp.Columns[i].TextAlign = TextAlignH.Center;
                }

                if (i == (int)Col.HEX)
                {
                    dListInp.Columns[i].Text = "HEX";
                    dListInp.Columns[i].CellType = CellType.CheckBox;
                    dListInp.Columns[i].ComboList = new DataListView.DataComboList();
                    dListInp.Columns[i].ComboList.Add("true");
                    dListInp.Columns[i].Width = 40;
                    dListInp.Columns[i].TextAlign = TextAlignH.Center;
                }

                if (i == (int)Col.Index)
                {
                    dListInp.Columns[i].Text = "INDEX";
                    dListInp.Columns[i].CellType = CellType.Text;
                    dListInp.Columns[i].Visible = false;
                }

                if (i == (int)Col.SIndex)
                {
                    dListInp.Columns[i].Text = "SUBINDEX";
                    dListInp.Columns[i].CellType = CellType.Text;
                    dListInp.Columns[i].Visible = false;
                }

                // The data-type column stays visible in both modes. Smart mode later overwrites
                // its text with the type reported by the device.
                if (i == (int)Col.DataType)
                {
                    dListInp.Columns[i].Text = ZentaDex_Resource.PAR_TXT_DATATYPE;
                    dListInp.Columns[i].CellType = CellType.Text;
                    dListInp.Columns[i].Width = 120;
                    dListInp.Columns[i].Visible = true;
                }

                if (i == (int)Col.Comment)
                {
                    dListInp.Columns[i].Text = ZentaDex_Resource.COMMENT;
                    dListInp.Columns[i].CellType = CellType.Text;
                    dListInp.Columns[i].Width = 130;
                    dListInp.Columns[i].Visible = true;
                }

                if (i == (int)Col.AskType)
                {
                    dListInp.Columns[i].Text = "AskUnit";
                    dListInp.Columns[i].CellType = CellType.Text;
                    dListInp.Columns[i].Visible = false;
                }

                if (i == (int)Col.AskName)
                {
                    dListInp.Columns[i].Text = "AskName";
                    dListInp.Columns[i].CellType = CellType.Text;
                    dListInp.Columns[i].Visible = false;
                }
            }
            // Redraws the column layout once, after all sixteen columns are set up.
            dListInp.InvalidateColumn();
        }

        /// <summary>
        /// Rebuilds the rows in the mode that the last Init chose, without querying the slave
        /// again.
        /// </summary>
        public void dListInp_NameFill()
        {
            if (isSmartSlave)
            {
                dListInp_NameFill_Smart();
                return;
            }

            dListInp_NameFill_Simple();
        }

        /// <summary>
        /// Simple row build. Only FMMUs and SMs named Inputs or Outputs are shown. Each entry gets
        /// one row, BITARR and ARRAY entries get extra child rows, and spacer rows go between
        /// groups. The spacer rows carry the marker name that every refresh and edit loop checks to
        /// skip them. Child rows copy their parent's four position values, which is how refresh and
        /// edit find them later.
        /// </summary>
        public void dListInp_NameFill_Simple()
        {
            // Simple mode shows the Check column, and BIT/BOOL values are edited through it.
            dListInp.Columns[(int)Col.Check].Visible = true;

            try
            {
                int row = 0;                
                // Clearing first makes row equal to the index of the next item added.
                dListInp.Items.Clear();
                int rFMMU = 0;

                foreach (FMMU fm in sl.fmmu)
                {
                    // FMMUs that are neither Inputs nor Outputs add no rows.
                    if (fm.name != FMMUName.Inputs && fm.name != FMMUName.Outputs) continue;
                    int rSM = 0;
                    
                    foreach (SM sm in fm.sm)
                    {
                        if (sm.name == FMMUName.Inputs || sm.name == FMMUName.Outputs)
                        {
                            int rPDO = 0;

                            foreach (PDO pdo in sm.pdos)
                            {
                                int rEn = 0;

                                foreach (Entry en in pdo.entries)
                                {
                                    #region Make row

                                    // One empty sub-item is added per column before any is indexed
                                    // by (int)Col, so every cell exists for later writes.
                                    dListInp.Items.Add(new DataListViewItem());

                                    for (int i = 0; i < dListInp.Columns.Count; i++)
                                    {
                                        dListInp.Items[row].SubItems.Add("");
                                    }
                                    // Tag 0 means no FlagRdy bits yet. The smart path casts this
                                    // value to FlagRdy.
                                    dListInp.Items[row].Tag = 0; // Default, bez názvu


                                    if (sm.name == FMMUName.Inputs) { dListInp.Items[row].Text = "IN"; }
                                    if (sm.name == FMMUName.Outputs) { dListInp.Items[row].Text = "OUT"; }

                                    dListInp.Items[row].SubItems[(int)Col.Name].Text = en.name;

                                    // Index column text, for example index 0x6000 and subindex 1
                                    // give "0x6000:01".
                                    dListInp.Items[row].SubItems[(int)Col.IdxTxt].Text = "0x" + en.index.ToString("X4") + ":" + en.subindex.ToString("X2");
                                    dListInp.Items[row].SubItems[(int)Col.FMMU].Text = rFMMU.ToString();  // hide
                                    dListInp.Items[row].SubItems[(int)Col.SM].Text = rSM.ToString();    // hide
                                    dListInp.Items[row].SubItems[(int)Col.PDOS].Text = rPDO.ToString();  // hide
                                    dListInp.Items[row].SubItems[(int)Col.ENTRY].Text = rEn.ToString();  // hide

                                    // The asterisk marks a type taken from the entry's own type
                                    // text. For example "UINT*, 16 bit"; an empty type gives
                                    // "unknown datatype, 16 bit".
                                    dListInp.Items[row].SubItems[(int)Col.DataType].Text = (en.dataType == "" ? "unknown datatype" : en.dataType + "*") + ", " + en.bitlen.ToString() + " bit";

                                    // "0" allows one retry after a device error in the SoE
                                    // queries. They change it to "1" on the first error and give
                                    // up on the next.
                                    dListInp.Items[row].SubItems[(int)Col.AskType].Text = "0"; // hide - neptam se na XMLDATATYPE
                                    dListInp.Items[row].SubItems[(int)Col.AskName].Text = "0"; // hide - neptam se na název

                                    // The checkbox appears only on BIT and BOOL rows.
                                    // dataMod_Simple uses its visibility to force edits of those
                                    // rows through the checkbox.
                                    dListInp.Items[row].SubItems[(int)Col.Check].Visible = false;
                                    if (en.dataType == "BIT" || en.dataType == "BOOL")
                                    {
                                        dListInp.Items[row].SubItems[(int)Col.Check].Visible = true;
                                    }

                                    if (sm.name == FMMUName.Inputs) { dListInp.Items[row].SubItems[(int)Col.IO].Text = "IN"; }
                                    if (sm.name == FMMUName.Outputs) { dListInp.Items[row].SubItems[(int)Col.IO].Text = "OUT"; }

                                    // A hex toggle is offered only for the 16-, 32- and 64-bit
                                    // integer types. It starts off ("0").
                                    if (en.dataType == "INT" || en.dataType == "UINT" || en.dataType == "DINT" ||
                                        en.dataType == "UDINT" || en.dataType == "LINT" || en.dataType == "ULINT")
                                    {
                                        dListInp.Items[row].SubItems[(int)Col.HEX].Visible = true;
                                        dListInp.Items[row].SubItems[(int)Col.HEX].Text = "0";
                                    }
                                    else
                                    {
                                        dListInp.Items[row].SubItems[(int)Col.HEX].Visible = false;
                                    }

                                    row++;

                                    #endregion

                                    // Bit arrays get a header row (added above) and then one child
                                    // row per bit, named Bit00, Bit01 and so on, with 8, 16 or 32
                                    // rows, followed by a spacer. The simple refresh fills these
                                    // rows by stepping forward from the header, so this layout and
                                    // that loop have to stay in step.
                                    if (en.dataType == "BITARR8" || en.dataType == "BITARR16" || en.dataType == "BITARR32")
                                    {
                                        #region Arr of Bits
                                        int maska = 8;
                                        switch (en.dataType)
                                        {
                                            case "BITARR16": maska = 16; break;
                                            case "BITARR32": maska = 32; break;
                                        }

                                        for (int k = 1; k <= maska; k++)
                                        {
                                            dListInp.Items.Add(new DataListViewItem());

                                            if (sm.name == FMMUName.Inputs) { dListInp.Items[row].Text = "IN"; }
                                            if (sm.name == FMMUName.Outputs) { dListInp.Items[row].Text = "OUT"; }

                                            for (int i = 0; i < dListInp.Columns.Count; i++)
                                            {
                                                dListInp.Items[row].SubItems.Add("");
                                            }

                                            dListInp.Items[row].SubItems[(int)Col.Name].Text = "  - Bit" + (k - 1).ToString("D2");
                                            dListInp.Items[row].SubItems[(int)Col.FMMU].Text = rFMMU.ToString();  // hide
                                            dListInp.Items[row].SubItems[(int)Col.SM].Text = rSM.ToString();    // hide
                                            dListInp.Items[row].SubItems[(int)Col.PDOS].Text = rPDO.ToString();  // hide
                                            dListInp.Items[row].SubItems[(int)Col.ENTRY].Text = rEn.ToString();  // hide


                                            dListInp.Items[row].SubItems[(int)Col.HEX].Visible = false;
                                            if (sm.name == FMMUName.Inputs) { dListInp.Items[row].SubItems[(int)Col.IO].Text = "IN"; }
                                            if (sm.name == FMMUName.Outputs) { dListInp.Items[row].SubItems[(int)Col.IO].Text = "OUT"; }
                                            row++;
                                        }
                                        // This spacer closes the bit group. The refresh loop lands
                                        // on it after the last bit and skips it, and the edit path
                                        // stops counting back at it.
                                        dListInp.Items.Add(new DataListViewItem());
                                        dListInp.Items[row].Text = "";
                                        for (int i = 0; i < dListInp.Columns.Count; i++)
                                        {
                                            dListInp.Items[row].SubItems.Add("");
                                        }
                                        // Marker name that all refresh and edit loops use to
                                        // recognise spacer rows.
                                        dListInp.Items[row].SubItems[(int)Col.Name].Text = "3mptylin3";
                                        dListInp.Items[row].SubItems[(int)Col.FMMU].Text = rFMMU.ToString();  // hide
                                        dListInp.Items[row].SubItems[(int)Col.SM].Text = rSM.ToString();    // hide
                                        dListInp.Items[row].SubItems[(int)Col.PDOS].Text = rPDO.ToString();  // hide
                                        dListInp.Items[row].SubItems[(int)Col.ENTRY].Text = rEn.ToString();  // hide
                                        
                                        // The marker text is hidden, so the row shows as an empty
                                        // gap.
                                        dListInp.Items[row].SubItems[(int)Col.Name].Visible = false;
                                        dListInp.Items[row].SubItems[(int)Col.Check].Visible = false;
                                        dListInp.Items[row].SubItems[(int)Col.HEX].Visible = false;
                                        row++;
                                        #endregion
                                    }

                                    // Array entries, whose type text contains "ARRAY" and a range
                                    // with "..". Element types other than BYTE, UINT, USINT, ULINT
                                    // and the two NCTMU types only produce a warning message; rows
                                    // are still built.
                                    if (en.dataType.IndexOf("ARRAY") != -1)
                                    {
                                        #region Arr
                                        if (en.dataType.IndexOf("BYTE") == -1 && en.dataType.IndexOf("UINT") == -1
                                            && en.dataType.IndexOf("USINT") == -1 && en.dataType.IndexOf("ULINT") == -1
                                            && en.dataType.IndexOf("NCTMUIN") == -1 && en.dataType.IndexOf("NCTMUOUT") == -1)
                                        {
                                            VELRETORMessageBox.Show(null, ZentaDex_Resource.XMLPDO_ARRINVDATA + " " + en.name);
                                        }


                                        // Upper bound of the range, read as the digits after "..".
                                        // A range written "[0..3]" gives 3, and the loop below
                                        // then makes 4 element groups.
                                        int mez;   // mez as in Member size
                                        try
                                        {
                                            string mezs = "";
                                            int senInd = en.dataType.IndexOf("..") + 2;
                                            // Spaces after ".." are skipped. If the index runs
                                            // past the end of the text, the catch handles it.
                                            while (en.dataType[senInd] == ' ') { senInd++; }
                                            while (Char.IsNumber(en.dataType[senInd]))
                                            {
                                                mezs = mezs + en.dataType[senInd].ToString();
                                                senInd++;
                                            }
                                            // No digits gives an empty string, which throws here
                                            // and also lands in the catch.
                                            mez = Convert.ToInt32(mezs);
                                        }
                                        catch
                                        {
                                            // An unreadable range is reported and treated as bound
                                            // 0, so exactly one element group is built.
                                            VELRETORMessageBox.Show(null, ZentaDex_Resource.XMLPDO_ARRINVRANGE + " " + en.name);
                                            mez = 0;
                                        }

                                        // The loop runs from 0 up to and including the bound.
                                        for (int sen = 0; sen <= mez; sen++) // sen as in subentry number
                                        {
                                            // NCTMU types expand each element into several named
                                            // rows. Input types get State, Position, Latch, CAN
                                            // MSG and CAN EXT (5 rows); output types get State,
                                            // AnalogOut, CAN MSG and CAN EXT (4 rows).
                                            // dListInp_DataFill_Simple fills them in the same
                                            // order.
                                            if (en.dataType.IndexOf("NCTMUIN") != -1 || en.dataType.IndexOf("NCTMUOUT") != -1)
                                            {
                                                // tf is true for the input variant. It picks
                                                // "Position" over "AnalogOut" and adds the Latch
                                                // row.
                                                bool tf = (en.dataType.IndexOf("NCTMUIN") != -1);

                                                #region State

                                                dListInp.Items.Add(new DataListViewItem());

                                                if (sm.name == FMMUName.Inputs) { dListInp.Items[row].Text = "IN"; }
                                                if (sm.name == FMMUName.Outputs) { dListInp.Items[row].Text = "OUT"; }

                                                for (int i = 0; i < dListInp.Columns.Count; i++)
                                                {
                                                    dListInp.Items[row].SubItems.Add("");
                                                }
                                                dListInp.Items[row].SubItems[(int)Col.Name].Text = "  -State[" + sen.ToString("D") + "]";
                                                dListInp.Items[row].SubItems[(int)Col.FMMU].Text = rFMMU.ToString();  // hide
                                                dListInp.Items[row].SubItems[(int)Col.SM].Text = rSM.ToString();    // hide
                                                dListInp.Items[row].SubItems[(int)Col.PDOS].Text = rPDO.ToString();  // hide
                                                dListInp.Items[row].SubItems[(int)Col.ENTRY].Text = rEn.ToString();  // hide
                                                dListInp.Items[row].SubItems[(int)Col.Check].Visible = false;
                                                dListInp.Items[row].SubItems[(int)Col.HEX].Visible = false;
                                                if (sm.name == FMMUName.Inputs) { dListInp.Items[row].SubItems[(int)Col.IO].Text = "IN"; }
                                                if (sm.name == FMMUName.Outputs) { dListInp.Items[row].SubItems[(int)Col.IO].Text = "OUT"; }

                                                row++;

                                                #endregion


                                                #region Position

                                                dListInp.Items.Add(new DataListViewItem());

                                                if (sm.name == FMMUName.Inputs) { dListInp.Items[row].Text = "IN"; }
                                                if (sm.name == FMMUName.Outputs) { dListInp.Items[row].Text = "OUT"; }

                                                for (int i = 0; i < dListInp.Columns.Count; i++)
                                                {
                                                    dListInp.Items[row].SubItems.Add("");
                                                }

                                                if (tf)
                                                {
                                                    dListInp.Items[row].SubItems[(int)Col.Name].Text = "  -Position[" + sen.ToString("D") + "]";
                                                }
                                                else
                                                {
                                                    dListInp.Items[row].SubItems[(int)Col.Name].Text = "  -AnalogOut[" + sen.ToString("D") + "]";
                                                }

                                                dListInp.Items[row].SubItems[(int)Col.FMMU].Text = rFMMU.ToString();  // hide
                                                dListInp.Items[row].SubItems[(int)Col.SM].Text = rSM.ToString();    // hide
                                                dListInp.Items[row].SubItems[(int)Col.PDOS].Text = rPDO.ToString();  // hide
                                                dListInp.Items[row].SubItems[(int)Col.ENTRY].Text = rEn.ToString();  // hide
                                                dListInp.Items[row].SubItems[(int)Col.Check].Visible = false;
                                                dListInp.Items[row].SubItems[(int)Col.HEX].Visible = false;
                                                if (sm.name == FMMUName.Inputs) { dListInp.Items[row].SubItems[(int)Col.IO].Text = "IN"; }
                                                if (sm.name == FMMUName.Outputs) { dListInp.Items[row].SubItems[(int)Col.IO].Text = "OUT"; }

                                                row++;

                                                #endregion

                                                #region Latch

                                                // The Latch row exists only for the input variant.
                                                if (tf)
                                                {
                                                    dListInp.Items.Add(new DataListViewItem());

                                                    if (sm.name == FMMUName.Inputs) { dListInp.Items[row].Text = "IN"; }
                                                    if (sm.name == FMMUName.Outputs) { dListInp.Items[row].Text = "OUT"; }

                                                    for (int i = 0; i < dListInp.Columns.Count; i++)
                                                    {
                                                        dListInp.Items[row].SubItems.Add("");
                                                    }
                                                    dListInp.Items[row].SubItems[(int)Col.Name].Text = "  -Latch[" + sen.ToString("D") + "]";

                                                    dListInp.Items[row].SubItems[(int)Col.FMMU].Text = rFMMU.ToString();  // hide
                                                    dListInp.Items[row].SubItems[(int)Col.SM].Text = rSM.ToString();    // hide
                                                    dListInp.Items[row].SubItems[(int)Col.PDOS].Text = rPDO.ToString();  // hide
                                                    dListInp.Items[row].SubItems[(int)Col.ENTRY].Text = rEn.ToString();  // hide
                                                    dListInp.Items[row].SubItems[(int)Col.Check].Visible = false;
                                                    dListInp.Items[row].SubItems[(int)Col.HEX].Visible = false;
                                                    if (sm.name == FMMUName.Inputs) { dListInp.Items[row].SubItems[(int)Col.IO].Text = "IN"; }
                                                    if (sm.name == FMMUName.Outputs) { dListInp.Items[row].SubItems[(int)Col.IO].Text = "OUT"; }

                                                    row++;
                                                }

                                                #endregion

                                                #region CAN Msg
                                                // Pridam podbod 3. (KAN Data ok)
                                                dListInp.Items.Add(new DataListViewItem());

                                                // Row headers repeat IN or OUT so each child row
                                                // shows its direction.
                                                if (sm.name == FMMUName.Inputs) { dListInp.Items[row].Text = "IN"; }
                                                if (sm.name == FMMUName.Outputs) { dListInp.Items[row].Text = "OUT"; }

                                                for (int i = 0; i < dListInp.Columns.Count; i++)
                                                {
                                                    dListInp.Items[row].SubItems.Add("");
                                                }
                                                dListInp.Items[row].SubItems[(int)Col.Name].Text = "  -CAN MSG[" + sen.ToString("D") + "]";

                                                dListInp.Items[row].SubItems[(int)Col.FMMU].Text = rFMMU.ToString();  // hide
                                                dListInp.Items[row].SubItems[(int)Col.SM].Text = rSM.ToString();    // hide
                                                dListInp.Items[row].SubItems[(int)Col.PDOS].Text = rPDO.ToString();  // hide
                                                dListInp.Items[row].SubItems[(int)Col.ENTRY].Text = rEn.ToString();  // hide
                                                dListInp.Items[row].SubItems[(int)Col.Check].Visible = false;
                                                dListInp.Items[row].SubItems[(int)Col.HEX].Visible = false;
                                                if (sm.name == FMMUName.Inputs) { dListInp.Items[row].SubItems[(int)Col.IO].Text = "IN"; }
                                                if (sm.name == FMMUName.Outputs) { dListInp.Items[row].SubItems[(int)Col.IO].Text = "OUT"; }

                                                row++;
                                                #endregion

                                                #region CAN EXT

                                                // Pridam podbod 4.
                                                dListInp.Items.Add(new DataListViewItem());

                                                if (sm.name == FMMUName.Inputs) { dListInp.Items[row].Text = "IN"; }
                                                if (sm.name == FMMUName.Outputs) { dListInp.Items[row].Text = "OUT"; }

                                                for (int i = 0; i < dListInp.Columns.Count; i++)
                                                {
                                                    dListInp.Items[row].SubItems.Add("");
                                                }
                                                dListInp.Items[row].SubItems[(int)Col.Name].Text = "  -CAN EXT[" + sen.ToString("D") + "]";

                                                dListInp.Items[row].SubItems[(int)Col.FMMU].Text = rFMMU.ToString();  // hide
                                                dListInp.Items[row].SubItems[(int)Col.SM].Text = rSM.ToString();    // hide
                                                dListInp.Items[row].SubItems[(int)Col.PDOS].Text = rPDO.ToString();  // hide
                                                dListInp.Items[row].SubItems[(int)Col.ENTRY].Text = rEn.ToString();  // hide
                                                dListInp.Items[row].SubItems[(int)Col.Check].Visible = false;
                                                dListInp.Items[row].SubItems[(int)Col.HEX].Visible = false;
                                                if (sm.name == FMMUName.Inputs) { dListInp.Items[row].SubItems[(int)Col.IO].Text = "IN"; }
                                                if (sm.name == FMMUName.Outputs) { dListInp.Items[row].SubItems[(int)Col.IO].Text = "OUT"; }

                                                row++;
                                                #endregion
                                            }
                                            else
                                            {
                                                // Any other array gets one "Data[n]" row per
                                                // element.
                                                dListInp.Items.Add(new DataListViewItem());

                                                if (sm.name == FMMUName.Inputs) { dListInp.Items[row].Text = "IN"; }
                                                if (sm.name == FMMUName.Outputs) { dListInp.Items[row].Text = "OUT"; }

                                                for (int i = 0; i < dListInp.Columns.Count; i++)
                                                {
                                                    dListInp.Items[row].SubItems.Add("");
                                                }
                                                dListInp.Items[row].SubItems[(int)Col.Name].Text = "  -Data[" + sen.ToString("D") + "]";

                                                dListInp.Items[row].SubItems[(int)Col.FMMU].Text = rFMMU.ToString();  // hide
                                                dListInp.Items[row].SubItems[(int)Col.SM].Text = rSM.ToString();    // hide
                                                dListInp.Items[row].SubItems[(int)Col.PDOS].Text = rPDO.ToString();  // hide
                                                dListInp.Items[row].SubItems[(int)Col.ENTRY].Text = rEn.ToString();  // hide
                                                dListInp.Items[row].SubItems[(int)Col.Check].Visible = false;
                                                dListInp.Items[row].SubItems[(int)Col.HEX].Visible = false;
                                                if (sm.name == FMMUName.Inputs) { dListInp.Items[row].SubItems[(int)Col.IO].Text = "IN"; }
                                                if (sm.name == FMMUName.Outputs) { dListInp.Items[row].SubItems[(int)Col.IO].Text = "OUT"; }

                                                row++;
                                            }
                                        }

                                        #region Dummy row for column width

                                        // Spacer after the array's rows. The refresh loop ends on
                                        // this row and skips it.
                                        dListInp.Items.Add(new DataListViewItem());
                                        dListInp.Items[row].Text = "";

                                        for (int i = 0; i < dListInp.Columns.Count; i++)
                                        {
                                            dListInp.Items[row].SubItems.Add("");
                                        }

                                        dListInp.Items[row].SubItems[(int)Col.Name].Text = "3mptylin3";
                                        dListInp.Items[row].SubItems[(int)Col.FMMU].Text = rFMMU.ToString();  // hide
                                        dListInp.Items[row].SubItems[(int)Col.SM].Text = rSM.ToString();    // hide
                                        dListInp.Items[row].SubItems[(int)Col.PDOS].Text = rPDO.ToString();  // hide
                                        dListInp.Items[row].SubItems[(int)Col.ENTRY].Text = rEn.ToString();  // hide
                                        dListInp.Items[row].SubItems[(int)Col.Name].Visible = false;
                                        dListInp.Items[row].SubItems[(int)Col.Check].Visible = false;
                                        dListInp.Items[row].SubItems[(int)Col.HEX].Visible = false;
                                        row++;
                                        #endregion

                                        #endregion
                                    }

                                    // Counts entries within the current PDO. It restarts at 0 for
                                    // each PDO, so a row needs all four position values to be
                                    // unique.
                                    rEn++;  // Entry row n

                                }// EN
                                // PDO counter within the current SM; it restarts for each SM.
                                rPDO++;  // PDO row n
                            }// PDO
                        }
                        

                        #region Dummy row for column width

                        // After each SM a spacer is added unless the last row already is one, for
                        // example after an array. This keeps two spacers from following each
                        // other, and no spacer is added at the very top of the grid.
                        int rrow = row - 1;
                        if (row != 0)
                            if (string.Compare(dListInp.Items[rrow].SubItems[(int)Col.Name].Text, "3mptylin3") != 0)
                            {
                                dListInp.Items.Add(new DataListViewItem());
                                dListInp.Items[row].Text = "";

                                for (int i = 0; i < dListInp.Columns.Count; i++)
                                {
                                    dListInp.Items[row].SubItems.Add("");
                                }

                                dListInp.Items[row].SubItems[(int)Col.Name].Text = "3mptylin3";
                                dListInp.Items[row].SubItems[(int)Col.Check].Visible = false;
                                dListInp.Items[row].SubItems[(int)Col.HEX].Visible = false;
                                dListInp.Items[row].SubItems[(int)Col.Name].Visible = false;
                                row++;
                            }

                        #endregion

                        // Counts every SM of the FMMU, including those skipped by the name test,
                        // matching smIdx in the refresh loops.
                        rSM++;
                    }// SM

                    rFMMU++;

                } //FMMU

                // Last 3mptylin3 row remove                
                if (dListInp.Items.Count>0)
                    dListInp.Items.RemoveAt(dListInp.Items.Count - 1);

            }
            catch (Exception e)
            {
                // A failed build leaves the grid unready, so dListInp_DataFill will not refresh
                // its rows.
                dListViewReady = false;
                VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC092" + "\nMessage: " + e.Message, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                return;
            }

            // Reached only after a complete build; this enables refresh.
            dListViewReady = true;
            dListInp.InvalidateScrollbar(true);
        }

        /// <summary>
        /// Smart row build: exactly one row per entry, with no array expansion, and a spacer after
        /// each SM. The Index and SIndex columns hold the numbers that the mailbox queries use.
        /// Names and types from the entry are shown with an asterisk until the device answers.
        /// </summary>
        public void dListInp_NameFill_Smart()
        {
            try
            {
                int row = 0;
                dListInp.Items.Clear();
                int rFMMU = 0;
                // The Check column is hidden in smart mode; boolean values are edited as text.
                dListInp.Columns[(int)Col.Check].Visible = false;
                foreach (FMMU fm in sl.fmmu)
                {
                    if (fm.name != FMMUName.Inputs && fm.name != FMMUName.Outputs) { continue; }
                    int rSM = 0;

                    foreach (SM sm in fm.sm)
                    {
                        if (sm.name == FMMUName.Inputs || sm.name == FMMUName.Outputs)
                        {
                            int rPDO = 0;

                            foreach (PDO pdo in sm.pdos)
                            {
                                int rEn = 0;

                                foreach (Entry en in pdo.entries)
                                {
                                    dListInp.Items.Add(new DataListViewItem());

                                    for (int i = 0; i < dListInp.Columns.Count; i++)
                                    {
                                        dListInp.Items[row].SubItems.Add("");
                                    }
                                    dListInp.Items[row].Tag = 0; // Default, bez názvu
                                    dListInp.Items[row].SubItems[(int)Col.Check].Visible = false;
                                    // The hex toggle is offered only for byte-aligned entries of
                                    // at most 8 whole bytes: bitlen 16 at bshift 8 qualifies;
                                    // bitlen 12, bshift 3 or bitlen 72 do not.
                                    dListInp.Items[row].SubItems[(int)Col.HEX].Visible = (en.bitlen / 8) <= 8 && en.bitlen % 8 == 0 && en.bshift % 8 == 0;

                                    if (sm.name == FMMUName.Inputs) { dListInp.Items[row].Text = "IN"; }
                                    if (sm.name == FMMUName.Outputs) { dListInp.Items[row].Text = "OUT"; }

                                    // An empty name gets no asterisk, so Get_CoE_ParName's "is
                                    // empty" checks can still tell that no name exists.
                                    dListInp.Items[row].SubItems[(int)Col.Name].Text = en.name + (en.name == "" ? "" : "*");

                                    dListInp.Items[row].SubItems[(int)Col.FMMU].Text = rFMMU.ToString();  // hide
                                    dListInp.Items[row].SubItems[(int)Col.SM].Text = rSM.ToString();    // hide
                                    dListInp.Items[row].SubItems[(int)Col.PDOS].Text = rPDO.ToString();  // hide
                                    dListInp.Items[row].SubItems[(int)Col.ENTRY].Text = rEn.ToString();  // hide

                                    // An entry without a type and with index 0 is labelled as
                                    // padding; other untyped entries as unknown.
                                    string noXmlData = (en.dataType == "" ? (en.index == 0 ? "Padding" : "unknown datatype") : en.dataType + "*");
                                    dListInp.Items[row].SubItems[(int)Col.DataType].Text = noXmlData + ", " + en.bitlen.ToString() + " bit";
                                    dListInp.Items[row].SubItems[(int)Col.AskType].Text = "0"; // hide - neptam se na XMLDATATYPE
                                    dListInp.Items[row].SubItems[(int)Col.AskName].Text = "0"; // hide - neptam se na název

                                    // CoE rows show index:subindex and store both numbers for
                                    // SDO-info lookups.
                                    if ((sl.mailProt & MailProt.COE) == MailProt.COE)
                                    {
                                        dListInp.Items[row].SubItems[(int)Col.IdxTxt].Text = "0x" + en.index.ToString("X4") + ":" + en.subindex.ToString("X2");
                                        dListInp.Items[row].SubItems[(int)Col.Index].Text = en.index.ToString();
                                        dListInp.Items[row].SubItems[(int)Col.SIndex].Text = en.subindex.ToString();
                                    }
                                    else
                                    {
                                        // SoE rows take their label from
                                        // PDOSettingsView.indexToIDNCh. It is given the IDN, the
                                        // channel read from bits 12 to 14 of the PDO index, and
                                        // whether the slave has more than one channel.
                                        dListInp.Items[row].SubItems[(int)Col.IdxTxt].Text = PDOSettingsView.indexToIDNCh(en.index, (pdo.index & 0x7000u) >> 12, sl.SoEChannelCount > 1);
                                        dListInp.Items[row].SubItems[(int)Col.Index].Text = en.index.ToString();
                                        // The channel number goes in the SIndex column. A PDO
                                        // index with 0x2000 in those bits gives channel 2.
                                        dListInp.Items[row].SubItems[(int)Col.SIndex].Text = (((ushort)pdo.index & 0x7000) >> 12).ToString();
                                    }

                                    if (sm.name == FMMUName.Inputs) { dListInp.Items[row].SubItems[(int)Col.IO].Text = "IN"; }
                                    if (sm.name == FMMUName.Outputs) { dListInp.Items[row].SubItems[(int)Col.IO].Text = "OUT"; }

                                    // row advances here while rEn also advances, because smart
                                    // mode never adds child rows.
                                    row++;
                                    rEn++;
                                }// EN
                                rPDO++;  // PDO row n
                            }// PDO
                        }

                        #region Dummy row for column width

                        // Same spacer rule as in the simple build: no spacer right after another
                        // and none at the top.
                        int rrow = row - 1;
                        if (row != 0)
                            if (string.Compare(dListInp.Items[rrow].SubItems[(int)Col.Name].Text, "3mptylin3") != 0)
                            {
                                dListInp.Items.Add(new DataListViewItem());
                                dListInp.Items[row].Text = "";

                                for (int i = 0; i < dListInp.Columns.Count; i++)
                                {
                                    dListInp.Items[row].SubItems.Add("");
                                }

                                dListInp.Items[row].SubItems[(int)Col.Name].Text = "3mptylin3";
                                dListInp.Items[row].SubItems[(int)Col.Check].Visible = false;
                                dListInp.Items[row].SubItems[(int)Col.HEX].Visible = false;
                                dListInp.Items[row].SubItems[(int)Col.Name].Visible = false;
                                row++;
                            }

                        #endregion


                        rSM++;
                    }// SM                    
                    rFMMU++;
                } //FMMU
             
                // Last 3mptylin3 row remove
                if (dListInp.Items.Count > 0)
                    dListInp.Items.RemoveAt(dListInp.Items.Count - 1);
            }
            catch (Exception e)
            {
                // On failure the grid stays unready and refresh is skipped.
                dListViewReady = false;
                VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC093" + "\nMessage: " + e.Message, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                return;
            }
            dListViewReady = true;
            dListInp.InvalidateScrollbar(true);
        }

        #endregion


        #region Program fill

        /// <summary>
        /// Refresh entry point. It does nothing while stopped or before a successful row build.
        /// Otherwise it fills values in the current mode and, in smart mode, then asks the device
        /// for missing names and types.
        /// </summary>
        public void dListInp_DataFill()
        {
            // Stays stopped until Init resets the flag.
            if (stopTimer == true) { return; }
            if (dListViewReady == false) { return; }

            #region Check invalid PDO settings

            // Kontrola nezmeneni PDOSettings behem behu ze strany slave
            if (!sl.pdoSettingValid && ((short)sl.ALstate & 0x000F) > 2)
            {
                // The PDO layout is no longer valid while the AL state's low nibble is above 2.
                // Refresh stops and the grid is disabled, because the rows no longer match the
                // slave's data.
                stopTimer = true;
                this.dListInp.Enabled = false;
                VELRETORMessageBox.Show(null, ZentaDex_Resource.PAR_MSG_DEVSETTINGSCHANGED + "\n" + ZentaDex_Resource.PAR_MSG_PDOSETTINGINVALID, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                return;
            }

            #endregion 

            // Values are filled before the name and type queries, so a row shows data even while
            // its metadata is still pending.
            if (isSmartSlave)
            {
                dListInp_DataFill_Smart();
            }
            else
            {
                dListInp_DataFill_Simple();
            }

            if (isSmartSlave)
            {
                Get_Name_And_Format_FromDevice();
            }
        }

        /// <summary>
        /// Asks the device for the name and type of every row that still lacks them. A fill method
        /// returning true sets the matching FlagRdy bit, so that item is not asked again; false
        /// leaves it for the next refresh. Over several calls each row's Tag grows from 0 to Ready.
        /// </summary>
        private void Get_Name_And_Format_FromDevice()
        {
            for (int i = 0; i < this.dListInp.Items.Count; i++)
            {
                // Spacer rows have no Entry behind them and are never queried.
                if (dListInp.Items[i].SubItems[(int)Col.Name].Text == "3mptylin3") { continue; }

                // Casts the row's Tag back to FlagRdy. The row builders store 0 there, meaning
                // nothing fetched yet.
                FlagRdy fr = (FlagRdy)this.dListInp.Items[i].Tag;
                if (fr == FlagRdy.Ready) { continue; }

                // Name
                if ((fr & FlagRdy.Name) != FlagRdy.Name)
                {
                    // true means done: either the name was found or the query gave up. Both stop
                    // further requests for this row.
                    if (FilldListPDOView_Name(i))
                    {
                        fr |= FlagRdy.Name;
                        this.dListInp.Items[i].Tag = fr;
                    }
                }

                // Format
                if ((fr & FlagRdy.Attr) != FlagRdy.Attr)
                {
                    // Setting Attr here also enables device-based value formatting for this row in
                    // dListInp_DataFill_Smart.
                    if (FilldListPDOView_DataFormat(i))
                    {
                        fr |= FlagRdy.Attr;
                        this.dListInp.Items[i].Tag = fr;
                    }
                }
            }
        }
         
        /// <summary>
        /// Fetches the data-type text for one row. When a slave supports both protocols CoE is
        /// used. A slave with neither has nothing to ask, so the row counts as done.
        /// </summary>
        private bool FilldListPDOView_DataFormat(int _rRow)
        {
            #region Get INDEX, SUBINBEX

            // Any exception shows one message and returns true, so the failing row is not retried
            // on every refresh.
            try
            {
                if ((sl.mailProt & MailProt.COE) == MailProt.COE)
                {
                    return Get_CoE_ParDataFormat(_rRow);
                }
                else if ((sl.mailProt & MailProt.SOE) == MailProt.SOE)
                {
                    return Get_SoE_ParDataFormat(_rRow);
                }
                else
                {
                    // Není vubec slavový protokol, zapíšu info a skončím
                    return true;
                }
            }
            catch { MessageHaltShowOnce("Data format error: 0xC09E", true); return true; }
            #endregion
        }

        /// <summary>
        /// SoE type query for one row. It returns false while the IDN list is not ready or an
        /// answer is pending, so the row is asked again next refresh. After the first error it
        /// resets the parameter's communication state and asks once more; after a second error it
        /// gives up and keeps the entry's own type text.
        /// </summary>
        private bool Get_SoE_ParDataFormat(int _rRow)
        {
            if (sl.mailSoE.IsListRdy())
            {
                tSoEParam par = null;
                string data = null;
                commStat stat = commStat.Stat_Init;

                // Index and SIndex hold the IDN and the channel that dListInp_NameFill_Smart
                // stored for SoE rows.
                ushort idx = Convert.ToUInt16(dListInp.Items[_rRow].SubItems[(int)Col.Index].Text);
                ushort dix = Convert.ToUInt16(dListInp.Items[_rRow].SubItems[(int)Col.SIndex].Text);

                // An IDN the slave does not list returns true, so the entry's own type text stays.
                if (sl.mailSoE.GetSoEPar(idx, ref par) && par != null)
                {
                    if (sl.mailSoE.GetData(par.GetIDNNum(), attrReq.Attribute, ref data, ref stat))
                    {
                        if (stat == commStat.Stat_Error)
                        {
                            // AskType "0" means the one allowed retry is still available.
                            if (dListInp.Items[_rRow].SubItems[(int)Col.AskType].Text == "0")
                            {
                                // Resetting the state lets the next GetData call send a new
                                // request instead of repeating the error.
                                par.ChangeCommunicationState(commStat.Stat_Init);
                                dListInp.Items[_rRow].SubItems[(int)Col.AskType].Text = "1";
                                return false;
                            }
                            else
                            {
                                return true;
                            }
                        }
                        else
                        {
                            // Shows the device's type, length and the entry's bit count, for
                            // example type, then ", 2", then "  (16 bit)".
                            dListInp.Items[_rRow].SubItems[(int)Col.DataType].Text = par.Attr.DataType.ToString() + ", " + par.Attr.DataLen.ToString() +
                                GetEntryBitLen(_rRow);
                            return true;
                        }
                    }
                    else
                    {
                        // Ochrana proti nekonecnemu while v GetData
                        if (stat == commStat.Stat_Error)
                        {
                            // GetData returned false with an error: the same one-retry rule as
                            // above.
                            if (dListInp.Items[_rRow].SubItems[(int)Col.AskType].Text == "0")
                            {
                                par.ChangeCommunicationState(commStat.Stat_Init);
                                dListInp.Items[_rRow].SubItems[(int)Col.AskType].Text = "1";
                                return false;
                            }
                            else if(par != null) par.ChangeCommunicationState(commStat.Stat_Init);
                            return true;
                        }
                    }
                }
                else // IDN nenalezen
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// CoE type query for one row. It returns false while the object list or the SDO info is
        /// not ready, so the row is retried. It returns true once a type is written, the info
        /// reports an error or a missing object, or the row is padding (index 0).
        /// </summary>
        private bool Get_CoE_ParDataFormat(int _rRow)
        {
            if (sl.mailCoE.IsListRdy())
            {
                InfoState infoRdy;

                tCoEEntry par = null;

                ushort idx = Convert.ToUInt16(dListInp.Items[_rRow].SubItems[(int)Col.Index].Text);
                // SIndex holds the CoE subindex, which fits in a byte.
                byte dix = Convert.ToByte(dListInp.Items[_rRow].SubItems[(int)Col.SIndex].Text);

                if (idx != 0)
                {
                    // The assignment keeps the state, which the Err and NotExist branches below
                    // read.
                    if ((infoRdy = sl.mailCoE.IsSDOInfoRdy(idx, dix)) == InfoState.Rdy)
                    {
                        if (sl.mailCoE.GetEntry(idx, dix, ref par))
                        {
                            if (par != null)
                            {
                                // The numeric CoE data type is shown as the name of the
                                // tCoEEntry.CoeTypes value, followed by the entry's bit count.
                                dListInp.Items[_rRow].SubItems[(int)Col.DataType].Text 
                                    = ((tCoEEntry.CoeTypes)par.DataType).ToString() +
                                      GetEntryBitLen(_rRow);
                                // The comment column notes when the object list came from an XML
                                // dictionary rather than from the device.
                                dListInp.Items[_rRow].SubItems[(int)Col.Comment].Text =
                                    sl.mailCoE.ParamListFromXmlDictionary ? "Type from XML" : "";
                            }
                            else
                            {
                                dListInp.Items[_rRow].SubItems[(int)Col.DataType].Text =
                                    "NoType (InfoStError)";
                            }
                            return true;
                        }
                    }
                    else
                    {
                        if (infoRdy == InfoState.Err)
                        {
                            dListInp.Items[_rRow].SubItems[(int)Col.DataType].Text = "NoType (InfoStError)";
                            return true;
                        }

                        if (infoRdy == InfoState.NotExist)
                        {
                            // The smart build always writes type text, so a missing object keeps
                            // the type from the entry rather than showing the NotExist label.
                            if (dListInp.Items[_rRow].SubItems[(int)Col.DataType].Text == "") 
                            {
                                dListInp.Items[_rRow].SubItems[(int)Col.DataType].Text = "NoType (InfoStNotExist)";
                            }
                            return true;
                        }
                    }
                }
                else
                {
                    //Padding
                    return true;
                }
            }

            // Also reached when GetEntry fails or the info is still pending, so the row is asked
            // again later.
            return false;
        }

        /// <summary>
        /// Fetches a row's name with the same protocol order and error handling as
        /// FilldListPDOView_DataFormat: CoE first, true when there is nothing to ask or after an
        /// exception.
        /// </summary>
        private bool FilldListPDOView_Name(int _rRow)
        {
            try
            {
                if ((sl.mailProt & MailProt.COE) == MailProt.COE)
                {
                   return Get_CoE_ParName(_rRow);
                }
                else if ((sl.mailProt & MailProt.SOE) == MailProt.SOE)
                {
                   return Get_SoE_ParName(_rRow);
                }
                else
                {
                    // Není vubec slavový protokol, zapíšu info a skončím
                    return true;
                }
            }
            catch { MessageHaltShowOnce("Name error: 0xC09F", true); return true; }
        }

        /// <summary>
        /// SoE name query. If the parameter already holds its name, it is copied and the row is
        /// done. Otherwise a name request is sent and false is returned, so the name is picked up
        /// on a later refresh. Errors follow the one-retry rule, using the AskName column.
        /// </summary>
        private bool Get_SoE_ParName(int _rRow)
        {
            if (sl.mailSoE.IsListRdy())
            {
                tSoEParam par = null;
                commStat stat = commStat.Stat_Init;
                string data = "";

                ushort idx = Convert.ToUInt16(dListInp.Items[_rRow].SubItems[(int)Col.Index].Text);
                // The channel number is passed on to GetSoEPar and GetData as a byte.
                int dix = Convert.ToUInt16(dListInp.Items[_rRow].SubItems[(int)Col.SIndex].Text);

                if (sl.mailSoE.GetSoEPar(idx, (byte)dix, ref par) && par != null)
                {
                    #region Get Name, Attribute, Value

                    // The name bit in AttrRdy shows the name has already arrived.
                    if ((par.AttrRdy & attrReq.Name) == attrReq.Name)
                    {
                        dListInp.Items[_rRow].SubItems[(int)Col.Name].Text = par.Name;
                        return true; // Vse ok
                    }
                    else
                    {
                        if (sl.mailSoE.GetData(par.GetIDNNum(), (byte)dix, attrReq.Name, ref data, ref stat) == false)
                        {
                            if (stat == commStat.Stat_Error)
                            {
                                if (dListInp.Items[_rRow].SubItems[(int)Col.AskName].Text == "0")
                                {
                                    par.ChangeCommunicationState(commStat.Stat_Init);
                                    dListInp.Items[_rRow].SubItems[(int)Col.AskName].Text = "1";
                                    return false;
                                }
                                else
                                {
                                    // A second error replaces the name with an error text and
                                    // stops further name requests for this row.
                                    dListInp.Items[_rRow].SubItems[(int)Col.Name].Text = "Name Error";
                                    return true;
                                }
                            }
                        }
                    }
                    #endregion
                }
                else // IDN nenalezen
                {
                    // An IDN missing from the list keeps the entry's own name and needs no further
                    // requests.
                    return true;
                }
            }
            // Also reached after a request was sent successfully; the next call finds the name
            // ready.
            return false;
        }

        /// <summary>
        /// CoE name query: reads the name from SDO info once it is ready. Err and NotExist fill in
        /// a label only when the row has no name yet, and index 0 is labelled as padding. Returns
        /// false while not ready or while GetSDOInfo fails.
        /// </summary>
        private bool Get_CoE_ParName(int _rRow)
        {
            if (sl.mailCoE.IsListRdy())
            {
                InfoState infoRdy;

                ushort idx = Convert.ToUInt16(dListInp.Items[_rRow].SubItems[(int)Col.Index].Text);
                byte dix = Convert.ToByte(dListInp.Items[_rRow].SubItems[(int)Col.SIndex].Text);

                if (idx != 0)
                {
                    if ((infoRdy = sl.mailCoE.IsSDOInfoRdy(idx, dix)) == InfoState.Rdy)
                    {
                        string name = "";

                        if (sl.mailCoE.GetSDOInfo(idx, dix, MailCoE.SDOInfoSel.Name, ref name))
                        {
                            dListInp.Items[_rRow].SubItems[(int)Col.Name].Text = name;
                            return true;
                        }
                    }
                    else
                    {
                        if (infoRdy == InfoState.Err)
                        {
                            // A name already taken from the entry is kept; the error label only
                            // fills an empty cell.
                            if (dListInp.Items[_rRow].SubItems[(int)Col.Name].Text == "")
                            {
                                dListInp.Items[_rRow].SubItems[(int)Col.Name].Text = "NoName (InfoStErr)";
                            }
                            return true;
                        }

                        if (infoRdy == InfoState.NotExist)
                        {
                            if (dListInp.Items[_rRow].SubItems[(int)Col.Name].Text == "")
                            {
                                dListInp.Items[_rRow].SubItems[(int)Col.Name].Text = "NoName (InfoStNotExist)";
                            }
                            return true;
                        }
                    }
                }
                else
                {
                    // Index 0 has no object behind it, so the row is labelled directly.
                    dListInp.Items[_rRow].SubItems[(int)Col.Name].Text = "Padding entry";
                    return true;
                }
            }

            return false;
        }

        
        #endregion

        #region Refresh in timer

        /// <summary>
        /// Simple refresh. It first checks that the slave answers and is in SafeOp or Op. Then, per
        /// sync manager, it copies the SM's bytes and converts each row stored with that FMMU/SM
        /// position. Array and bit-array entries also fill their following child rows by stepping
        /// cr forward, so their row layout must match dListInp_NameFill_Simple.
        /// </summary>
        private void dListInp_DataFill_Simple()
        {
            // Connected?
            dataAL[0] = dataAL[1] = 0;
            // Reads the two-byte AL status of the slave at sl.physNum. If the read fails, nothing
            // is refreshed.
            if (!Convert.ToBoolean(SlaveInfo.GetSlData(ref dataAL, 2, sl.physNum, 1))) { return; }
            tALStatus alStat = (tALStatus)BitConverter.ToInt16(dataAL, 0);
            // Values are only read when the SafeOp or Op bit is set in the status.
            if ((alStat & (tALStatus.SafeOp | tALStatus.Op)) == 0) { return; }

            // Keeps the checkbox in line with the slave's offline flag, which other code may
            // change.
            checkBox1.Checked = sl.offline;

            try
            {
                byte[] rbuf;
                // Scratch buffer of 1000 bytes. Only the first rbuf.Length bytes are cleared and
                // read.
                byte[] Buf = new byte[1000];

                for (int fmmuIdx = 0; fmmuIdx < sl.fmmu.Count; fmmuIdx++)
                {
                    for (int smIdx = 0; smIdx < sl.fmmu[fmmuIdx].sm.Count; smIdx++)
                    {
                        #region getbytebuffer

                        // SM length is in bits and rounded up to whole bytes: 4 → 1 byte, 20 → 3
                        // bytes, 16 → 2 bytes.
                        if (sl.fmmu[fmmuIdx].sm[smIdx].length < 8)
                        {
                            rbuf = new byte[1];
                        }
                        else
                        {
                            int lengthByte = (int)sl.fmmu[fmmuIdx].sm[smIdx].length / 8;
                            if ((int)sl.fmmu[fmmuIdx].sm[smIdx].length % 8 > 0) { lengthByte++; }
                            rbuf = new byte[lengthByte];
                        }
                        for (int i = 0; i < rbuf.Length; i++) { Buf[i] = 0x00; }
                        // Copies the SM's bytes into Buf from offset 0. The copy into rbuf below
                        // gives the converters an array exactly as long as the SM.
                        AlnoTo.Direct.EtherCAT.PDO.GetSlaveSmData(slIndex, sl.fmmu[fmmuIdx].sm[smIdx].smid, ref Buf, 0, rbuf.Length);
                        for (int i = 0; i < rbuf.Length; i++)
                        {
                            rbuf[i] = Buf[i];
                        }
                        #endregion

                        // Every row is checked for every SM; the position test below picks out the
                        // rows of the current SM.
                        for (int cr = 0; cr < dListInp.Items.Count; cr++)  // Radek v DL
                        {
                            #region Validate items

                            // Spacer rows hold no position values and would fail the conversions
                            // below.
                            if (dListInp.Items[cr].SubItems[(int)Col.Name].Text == "3mptylin3") { continue; }  //gap

                            // The hidden position columns written by the row builders lead back to
                            // the row's Entry.
                            int crFMMU = Convert.ToInt32(dListInp.Items[cr].SubItems[(int)Col.FMMU].Text);
                            int crSM = Convert.ToInt32(dListInp.Items[cr].SubItems[(int)Col.SM].Text);
                            int crPDO = Convert.ToInt32(dListInp.Items[cr].SubItems[(int)Col.PDOS].Text);
                            int crENTRY = Convert.ToInt32(dListInp.Items[cr].SubItems[(int)Col.ENTRY].Text);

                            #endregion

                            if (fmmuIdx == crFMMU && smIdx == crSM)
                            {
                                #region Konverze dat

                                // Bit arrays: the header row gets the whole value in hex, then
                                // each following child row gets one bit.
                                if (sl.fmmu[fmmuIdx].sm[smIdx].pdos[crPDO].entries[crENTRY].dataType == "BITARR8"
                                    || sl.fmmu[fmmuIdx].sm[smIdx].pdos[crPDO].entries[crENTRY].dataType == "BITARR16"
                                    || sl.fmmu[fmmuIdx].sm[smIdx].pdos[crPDO].entries[crENTRY].dataType == "BITARR32")
                                {

                                    // Zobrazi prvni cislo BITARRAY
                                    string Data = xmlDataType_FromSlaveToDisplay(
                                        sl.fmmu[fmmuIdx].sm[smIdx].pdos[crPDO].entries[crENTRY],
                                        rbuf,
                                        false,
                                        false,
                                        out unknownType);

                                    dListInp.Items[cr].SubItems[(int)Col.Data].Text = Data;
                                    // cr moves to the first bit row.
                                    cr++;

                                    // maska is the last bit index: 7, 15 or 31.
                                    int maska = 7;
                                    switch (sl.fmmu[fmmuIdx].sm[smIdx].pdos[crPDO].entries[crENTRY].dataType)
                                    {
                                        case "BITARR16":
                                            maska = 15; break;
                                        case "BITARR32":
                                            maska = 31; break;
                                    }

                                    int pBitePozice = (int)sl.fmmu[fmmuIdx].sm[smIdx].pdos[crPDO].entries[crENTRY].bshift / 8;

                                    // Bit kr is in byte bshift/8 + kr/8, at position kr % 8; kr 10
                                    // reads bit 2 of the second byte. After the loop cr points at
                                    // the spacer, and the outer loop's cr++ steps past it.
                                    for (int kr = 0; kr <= maska; kr++)
                                    {
                                        dListInp.Items[cr].SubItems[(int)Col.Data].Text =
                                        (rbuf[pBitePozice + (kr / 8)] & (1 << (kr % 8))) == 0 ? "FALSE" : "TRUE";

                                        // Mirrors the bit into the Check cell as "1" or "0".
                                        dListInp.Items[cr].SubItems[(int)Col.Check].Text =
                                        (rbuf[pBitePozice + (kr / 8)] & (1 << (kr % 8))) == 0 ? "0" : "1";
                                        cr++;
                                    }
                                }
                                else if (sl.fmmu[fmmuIdx].sm[smIdx].pdos[crPDO].entries[crENTRY].dataType.IndexOf("ARRAY") != -1)
                                {
                                    #region
                                    // Arrays: cr moves to the first element row; the header row
                                    // shows no value.
                                    cr++;
                                    string Typ = ""; // Datovy typ
                                    // The element type is the last word of the type text: for a
                                    // type written "ARRAY [0..3] OF UINT" it is "UINT". Trailing
                                    // spaces are skipped first.
                                    int i = sl.fmmu[fmmuIdx].sm[smIdx].pdos[crPDO].entries[crENTRY].dataType.Length - 1;
                                    while (sl.fmmu[fmmuIdx].sm[smIdx].pdos[crPDO].entries[crENTRY].dataType[i] == ' ') { i--; }
                                    while (sl.fmmu[fmmuIdx].sm[smIdx].pdos[crPDO].entries[crENTRY].dataType[i] != ' ')
                                    {
                                        Typ = sl.fmmu[fmmuIdx].sm[smIdx].pdos[crPDO].entries[crENTRY].dataType[i] + Typ;
                                        i--;
                                    }

                                    string Mez = ""; // Velikost pole
                                    // The upper bound is the text between ".." and "]", giving "3"
                                    // in that example.
                                    int senInd = sl.fmmu[fmmuIdx].sm[smIdx].pdos[crPDO].entries[crENTRY].dataType.IndexOf("..") + 2;
                                    while (sl.fmmu[fmmuIdx].sm[smIdx].pdos[crPDO].entries[crENTRY].dataType[senInd] == ' ') { senInd++; }
                                    while (sl.fmmu[fmmuIdx].sm[smIdx].pdos[crPDO].entries[crENTRY].dataType[senInd] != ']')
                                    {
                                        Mez = Mez + sl.fmmu[fmmuIdx].sm[smIdx].pdos[crPDO].entries[crENTRY].dataType[senInd];
                                        senInd++;
                                    }

                                    int maska = 8;
                                    // If the bound cannot be parsed, a message is shown and 8 is
                                    // used.
                                    try { maska = Convert.ToInt32(Mez); }
                                    catch
                                    {
                                        VELRETORMessageBox.Show(null, "nelze spravně převést " + Mez);
                                    }

                                    int pBitePozice = (int)sl.fmmu[fmmuIdx].sm[smIdx].pdos[crPDO].entries[crENTRY].bshift / 8;

                                    // Prevod na UNT8 pole
                                    if (Typ == "BYTE" || Typ == "USINT")
                                    {
                                        // Byte arrays: one element per row, at byte bshift/8 +
                                        // sen, shown as "0x" plus two digits.
                                        for (int sen = 0; sen <= maska; sen++)
                                        {
                                            dListInp.Items[cr].SubItems[(int)Col.Data].Text = "0x" + rbuf[pBitePozice + sen].ToString("X2");
                                            cr++;
                                        }
                                    }

                                    // Prevod na 16bit
                                    if (Typ == "UINT") // UINT 
                                    {
                                        // UINT arrays: kr steps 0, 2, … up to bound × 2, giving
                                        // bound + 1 elements. The high byte is printed first, so
                                        // bytes 34 12 show as "0x1234".
                                        for (int kr = 0; kr <= maska * 2; kr += 2)
                                        {
                                            dListInp.Items[cr].SubItems[(int)Col.Data].Text =
                                                "0x" + rbuf[pBitePozice + kr + 1].ToString("X2") +
                                                       rbuf[pBitePozice + kr].ToString("X2");
                                            cr++;
                                        }
                                    }

                                    // Prevod na 64bit
                                    if (Typ == "ULINT")
                                    {
                                        // ULINT arrays: 8 bytes per element, printed from the
                                        // highest byte down in spaced pairs, for example "0x0000
                                        // 0000 0000 002A".
                                        for (int kr = 0; kr <= maska * 8; kr += 8)
                                        {
                                            dListInp.Items[cr].SubItems[(int)Col.Data].Text =
                                                "0x" + rbuf[pBitePozice + kr + 7].ToString("X2") +
                                                       rbuf[pBitePozice + kr + 6].ToString("X2") + " " +
                                                       rbuf[pBitePozice + kr + 5].ToString("X2") +
                                                       rbuf[pBitePozice + kr + 4].ToString("X2") + " " +
                                                       rbuf[pBitePozice + kr + 3].ToString("X2") +
                                                       rbuf[pBitePozice + kr + 2].ToString("X2") + " " +
                                                       rbuf[pBitePozice + kr + 1].ToString("X2") +
                                                       rbuf[pBitePozice + kr].ToString("X2");
                                            cr++;
                                        }
                                    }

                                    // Prevod na Specialni data. Je to step pevně daný takhle. Nelze augmentovat pro neznámé. Proto kusý kod
                                    if (Typ == "NCTMUIN" || Typ == "NCTMUOUT")
                                    {
                                        for (int sen = 0; sen <= maska; sen++)
                                        {
                                            // The NCTMU element stride is fixed: 24 bytes for the
                                            // input variant, 20 for the output variant. Element n
                                            // starts at bshift/8 + n × stride.
                                            int krocek = pBitePozice + (sen * 24);
                                            if (Typ == "NCTMUOUT") { krocek = pBitePozice + (sen * 20); }
                                            // An element starting beyond the SM data is skipped by
                                            // moving cr past five rows.
                                            if (rbuf.Length <= krocek) { cr += 5; continue; }

                                            // uloz state (bool)
                                            dListInp.Items[cr].SubItems[(int)Col.Data].Text = "0b" + Convert.ToString(rbuf[krocek + 1], 2) + " " +
                                                                                      Convert.ToString(rbuf[krocek], 2);
                                            // The state is shown as two unpadded binary numbers,
                                            // high byte first: bytes 05 01 give "0b1 101". The
                                            // position follows 4 bytes after the element start.
                                            cr++;
                                            krocek += 4;

                                            // Uloz position (uint16)
                                            dListInp.Items[cr].SubItems[(int)Col.Data].Text = BitConverter.ToUInt16(rbuf, krocek).ToString();
                                            // In the input layout the fields are at offsets state
                                            // 0, position 4, latch 6, CAN message 8, CAN extension
                                            // 16. The output layout has no latch, so CAN message
                                            // is at 6 and the extension at 14.
                                            cr++;
                                            krocek += 2;

                                            // Uloz Latch (Uint16), preskoc pokud se jedna o output
                                            if (Typ == "NCTMUIN")
                                            {
                                                // The latch field exists only in the input layout;
                                                // the output layout goes straight to the CAN
                                                // message.
                                                dListInp.Items[cr].SubItems[(int)Col.Data].Text = BitConverter.ToUInt16(rbuf, krocek).ToString();
                                                cr++;
                                                krocek += 2;
                                            }

                                            // uloz CAN MSG (doe3)
                                            dListInp.Items[cr].SubItems[(int)Col.Data].Text =
                                                "0x" + rbuf[krocek + 7].ToString("X2") +
                                                       rbuf[krocek + 6].ToString("X2") + " " +
                                                       rbuf[krocek + 5].ToString("X2") +
                                                       rbuf[krocek + 4].ToString("X2") + " " +
                                                       rbuf[krocek + 3].ToString("X2") +
                                                       rbuf[krocek + 2].ToString("X2") + " " +
                                                       rbuf[krocek + 1].ToString("X2") +
                                                       rbuf[krocek].ToString("X2");
                                            // The CAN message is 8 bytes, printed from the highest
                                            // byte down.
                                            cr++;
                                            krocek += 8;

                                            // uloz CAN EXT (tri bajty)
                                            dListInp.Items[cr].SubItems[(int)Col.Data].Text =
                                                "" + rbuf[krocek + 0] +
                                                " " + rbuf[krocek + 1] +
                                                " " + BitConverter.ToUInt16(rbuf, krocek + 2);
                                            // The extension shows two single bytes and then a
                                            // 16-bit value read from the next two bytes.
                                            cr++;
                                            krocek += 4;
                                        }
                                    }
                                    #endregion
                                }
                                else
                                {
                                    #region

                                    // Konverze platna 1 bytu dat
                                    if (sl.fmmu[fmmuIdx].sm[smIdx].pdos[crPDO].entries[crENTRY].dataType.IndexOf("BIT") == 0 && 
                                        sl.fmmu[fmmuIdx].sm[smIdx].pdos[crPDO].entries[crENTRY].dataType.Length == 4) 
                                    {
                                        // Single-byte bit types (BIT1 to BIT8) are read again into
                                        // a 1000-byte buffer with one byte more than the SM holds.
                                        // The display conversion reads two bytes at the entry's
                                        // position and needs that extra byte; for an 8-bit SM, 2
                                        // bytes are read. Later rows of this SM keep using this
                                        // larger buffer, whose leading bytes hold the same SM
                                        // data.
                                        if (sl.fmmu[fmmuIdx].sm[smIdx].length < 8)
                                        {
                                            rbuf = new byte[1];
                                        }
                                        else
                                        {
                                            int lengthByte = (int)sl.fmmu[fmmuIdx].sm[smIdx].length / 8;
                                            if ((int)sl.fmmu[fmmuIdx].sm[smIdx].length % 8 > 0) { lengthByte++; }
                                            rbuf = new byte[lengthByte];
                                        }

                                        int BitLen = rbuf.Length + 1;
                                        rbuf = new byte[1000];

                                        for (int i = 0; i < BitLen; i++) { rbuf[i] = 0x00; }
                                        AlnoTo.Direct.EtherCAT.PDO.GetSlaveSmData(slIndex, sl.fmmu[fmmuIdx].sm[smIdx].smid, ref rbuf, 0, BitLen);
                                    }

                                    // Hex output only when the row offers the toggle and it is
                                    // switched on.
                                    bool hexFormat = 
                                        dListInp.Items[cr].SubItems[(int)Col.HEX].Visible && 
                                        dListInp.Items[cr].SubItems[(int)Col.HEX].Text == "1";

                                    // Uses the SM-wide buffer with zeroStartIdx false, so the
                                    // entry's own bshift picks the bytes.
                                    string Data = xmlDataType_FromSlaveToDisplay(
                                        sl.fmmu[fmmuIdx].sm[smIdx].pdos[crPDO].entries[crENTRY],
                                        rbuf,
                                        hexFormat,
                                        false,
                                        out unknownType);

                                    dListInp.Items[cr].SubItems[(int)Col.Data].Text = Data;

                                    // For BIT rows the text "1" or "0" is mirrored into the Check
                                    // cell.
                                    if (sl.fmmu[fmmuIdx].sm[smIdx].pdos[crPDO].entries[crENTRY].dataType == "BIT" ||
                                        sl.fmmu[fmmuIdx].sm[smIdx].pdos[crPDO].entries[crENTRY].dataType == "BOOL")
                                    {
                                        if (dListInp.Items[cr].SubItems[(int)Col.Data].Text == "TRUE" ||
                                            dListInp.Items[cr].SubItems[(int)Col.Data].Text == "1")
                                        {
                                            dListInp.Items[cr].SubItems[(int)Col.Check].Text = "1";
                                        }
                                        if (dListInp.Items[cr].SubItems[(int)Col.Data].Text == "FALSE" ||
                                            dListInp.Items[cr].SubItems[(int)Col.Data].Text == "0")
                                        {
                                            dListInp.Items[cr].SubItems[(int)Col.Check].Text = "0";
                                        }
                                    }
                                    #endregion
                                }
                                #endregion
                            }
                        }// cr
                    }
                }
            }
            catch (Exception e)
            {
                // After any exception the refresh stops until the next Init, and the error code is
                // shown.
                stopTimer = true;
                VELRETORMessageBox.Show(null, ZentaDex_Resource.XMLPDO_INVALID + " " + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC091" + "\nMessage: " + e.Message, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Smart refresh. It reads each SM the same way as the simple path. Rows whose type the
        /// device has reported (Attr bit in Tag) are formatted through the SoE attribute or the CoE
        /// entry type. All other rows, and rows with hex display switched on, fall back to
        /// formatting from the entry's type text with the entry's bits moved to the start of a
        /// small buffer.
        /// </summary>
        private void dListInp_DataFill_Smart()
        {
            // Connected?
            dataAL[0] = dataAL[1] = 0;
            if (!Convert.ToBoolean(SlaveInfo.GetSlData(ref dataAL, 2, sl.physNum, 1))) { return; }
            // The low nibble of the AL status must be at least 4, the numeric value of SafeOp,
            // before values are read.
            if ((BitConverter.ToInt16(dataAL, 0) & 0x0F) < 4) { return; }

            checkBox1.Checked = sl.offline;

            try
            {
                InfoState infoRdy;
                tCoEEntry par = null;

                byte[] rbuf;
                byte[] Buf = new byte[1000];
                // alWrong selects the fallback formatting; HEXpridej selects hex output in that
                // fallback.
                bool alWrong = false;
                bool HEXpridej = false;

                for (int fmmuIdx = 0; fmmuIdx < sl.fmmu.Count; fmmuIdx++)
                {
                    for (int smIdx = 0; smIdx < sl.fmmu[fmmuIdx].sm.Count; smIdx++)
                    {
                        #region getbytebuffer

                        // Same rounding of SM bit length to whole bytes as in the simple refresh.
                        if (sl.fmmu[fmmuIdx].sm[smIdx].length < 8)
                        {
                            rbuf = new byte[1];
                        }
                        else
                        {
                            int lengthByte = (int)sl.fmmu[fmmuIdx].sm[smIdx].length / 8;
                            if ((int)sl.fmmu[fmmuIdx].sm[smIdx].length % 8 > 0) { lengthByte++; }
                            rbuf = new byte[lengthByte];
                        }
                        for (int i = 0; i < rbuf.Length; i++) { Buf[i] = 0x00; }
                        AlnoTo.Direct.EtherCAT.PDO.GetSlaveSmData(slIndex, sl.fmmu[fmmuIdx].sm[smIdx].smid, ref Buf, 0, rbuf.Length);
                        for (int i = 0; i < rbuf.Length; i++)
                        {
                            rbuf[i] = Buf[i];
                        }
                        #endregion

                        for (int cr = 0; cr < dListInp.Items.Count; cr++)  // Radek v DL
                        {
                            #region Validate items

                            if (dListInp.Items[cr].SubItems[(int)Col.Name].Text == "3mptylin3") { continue; }  //gap

                            int crFMMU = Convert.ToInt32(dListInp.Items[cr].SubItems[(int)Col.FMMU].Text);
                            int crSM = Convert.ToInt32(dListInp.Items[cr].SubItems[(int)Col.SM].Text);
                            int crPDO = Convert.ToInt32(dListInp.Items[cr].SubItems[(int)Col.PDOS].Text);
                            int crENTRY = Convert.ToInt32(dListInp.Items[cr].SubItems[(int)Col.ENTRY].Text);
                            
                            // Object index and subindex for the device lookups, taken from the
                            // row's Entry rather than from the grid text.
                            ushort crItemIdx;
                            byte crItemSIdx;

                            if ((sl.mailProt & MailProt.COE) == MailProt.COE)
                            {
                                crItemIdx = (ushort)sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].index;
                                crItemSIdx = (byte)sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].subindex;
                            }
                            else
                            {
                                crItemIdx = (ushort)sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].index;
                                // For SoE the channel comes from the PDO index shifted down by 12
                                // bits, so 0x2000 gives 2.
                                crItemSIdx = (byte)(sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].index >> 12);
                            }

                            #endregion

                            if (fmmuIdx == crFMMU && smIdx == crSM)
                            {
                                #region Konverze dat 
                                
                                // The flags are reset for every row, so one row's fallback does
                                // not carry over to the next.
                                HEXpridej = false;
                                unknownType = false;
                                alWrong = false;
                                tAttr atribut = null;

                                //Před získání výpočet indexu a subindexu
                                if (!dListInp.Items[cr].SubItems[(int)Col.HEX].Visible || dListInp.Items[cr].SubItems[(int)Col.HEX].Text != "1")
                                {
                                    // Device formatting is used only when hex is not requested;
                                    // otherwise the else at the end marks the row for hex
                                    // fallback.
                                    if ((sl.mailProt & MailProt.SOE) == MailProt.SOE)
                                    {
                                        // The SoE attribute is used only after
                                        // Get_SoE_ParDataFormat has marked the row's type as
                                        // fetched.
                                        if ((((FlagRdy)dListInp.Items[cr].Tag) & FlagRdy.Attr) == FlagRdy.Attr)
                                        {                                            
                                            if(sl.mailSoE.GetAttr(crItemIdx, crItemSIdx, ref atribut))
                                            {
                                                // Long values, or entries over 255 bytes, are not
                                                // decoded here and show the list text.
                                                if ((int)atribut.DataLen > 4 || 
                                                    (sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].bitlen/8) > byte.MaxValue) 
                                                {
                                                    dListInp.Items[cr].SubItems[(int)Col.Data].Text = ZentaDex_Resource.SOE_TXT_LIST;
                                                }
                                                else
                                                {
                                                    // Copies whole bytes from bshift/8, so this branch
                                                    // relies on the entry being byte-aligned.
                                                    byte[] b = new byte[sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].bitlen / 8];
                                                    Array.Copy(rbuf, (int)(sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].bshift / 8), b, 0, 
                                                                      (int)(sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].bitlen / 8));
                                                    // tData interprets the bytes with the parameter's
                                                    // attribute. More than one result string is shown as
                                                    // the list text.
                                                    tData tDat = new tData(b, (byte)(sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].bitlen / 8), 0, ref ulen);
                                                    List<string> lData = tDat.GetData(atribut);

                                                    if (lData.Count > 1)
                                                    {
                                                        dListInp.Items[cr].SubItems[(int)Col.Data].Text = ZentaDex_Resource.SOE_TXT_LIST;
                                                    }
                                                    else
                                                    {
                                                        dListInp.Items[cr].SubItems[(int)Col.Data].Text = lData[0];
                                                    }
                                                }
                                            }
                                            else { alWrong = true; }
                                        }
                                        else { alWrong = true; }
                                    }
                                    else if ((sl.mailProt & MailProt.COE) == MailProt.COE)
                                    {
                                        // CoE device formatting needs the Attr bit, a non-zero
                                        // index, ready SDO info and the entry's data type.
                                        if ((((FlagRdy)dListInp.Items[cr].Tag) & FlagRdy.Attr) == FlagRdy.Attr)
                                        {
                                            if (crItemIdx != 0)
                                            {
                                                if ((infoRdy = sl.mailCoE.IsSDOInfoRdy(crItemIdx, crItemSIdx)) == InfoState.Rdy)
                                                {
                                                    if (sl.mailCoE.GetEntry(crItemIdx, crItemSIdx, ref par))
                                                    {
                                                        // Buffer length is the bit length rounded up: 12
                                                        // bits → 2 bytes, 8 bits → 1 byte.
                                                        byte[] b = new byte[sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].bitlen % 8 == 0 ?
                                                                            sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].bitlen / 8 : 
                                                                            sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].bitlen / 8 + 1];

                                                        // Unaligned or partial-byte entries are moved bit by
                                                        // bit to bit 0 of b; aligned entries are copied as
                                                        // whole bytes.
                                                        if (sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].bitlen < 8 ||
                                                            sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].bitlen % 8 != 0 ||
                                                            sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].bshift % 8 != 0)
                                                        {
                                                            BitCopy(b, 0,
                                                                    rbuf, (int)sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].bshift,
                                                                    (int)sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].bitlen);
                                                        }
                                                        else
                                                        {
                                                            Array.Copy(rbuf, (int)(sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].bshift / 8), b, 0,
                                                                              (int)(sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].bitlen / 8));
                                                        }

                                                        List<string> Data = null;

                                                        // The CoE library turns the bytes into text by the
                                                        // entry's type. One string is shown as is; several
                                                        // are summed up as "COMPOUND".
                                                        if (MailCoE.getSimpleTextFromValue(crItemIdx, crItemSIdx,
                                                            b, par.DataType, ref Data))
                                                        {
                                                            if (Data.Count == 1)
                                                            {
                                                                dListInp.Items[cr].SubItems[(int)Col.Data].Text = Data[0]; 
                                                            }
                                                            else
                                                            {
                                                                dListInp.Items[cr].SubItems[(int)Col.Data].Text = "COMPOUND";                                                                
                                                            }
                                                        }
                                                        else
                                                        {
                                                            dListInp.Items[cr].SubItems[(int)Col.Data].Text = "VALUE ERROR";
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Info errors or missing objects are noted in the
                                                    // comment column, and the value falls back to the
                                                    // entry's type text.
                                                    if (infoRdy == InfoState.Err) { dListInp.Items[cr].SubItems[(int)Col.Comment].Text = "Info Error"; }
                                                    if (infoRdy == InfoState.NotExist) { dListInp.Items[cr].SubItems[(int)Col.Comment].Text = "Not exist, or offline mode!"; }
                                                    alWrong = true;
                                                }
                                            }
                                            else { alWrong = true; }
                                        }
                                        else { alWrong = true; }
                                    }
                                }
                                else { alWrong = true; HEXpridej = true; }

                                // Fallback formatting. The entry's bits are moved to the start of
                                // b, so the display conversion runs with zeroStartIdx true.
                                // Example: bshift 3, bitlen 4 → b is 1 byte and bits 3 to 6 of the
                                // SM data become bits 0 to 3.
                                if (alWrong == true)
                                {
                                    byte[] b = new byte[sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].bitlen % 8 == 0 ?
                                                        sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].bitlen / 8 :
                                                        sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].bitlen / 8 + 1];

                                    if (sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].bitlen < 8 ||
                                            sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].bitlen % 8 != 0 ||
                                            sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].bshift % 8 != 0)
                                    {
                                        BitCopy(b, 0,
                                            rbuf, (int)sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].bshift,
                                            (int)sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].bitlen);
                                    }
                                    else
                                    {
                                        Array.Copy(rbuf, (int)(sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].bshift / 8), b, 0,
                                                            (int)(sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].bitlen / 8));
                                    }
                                    
                                    // With hex requested the comment column is left as it is.
                                    if (HEXpridej)
                                    {
                                        dListInp.Items[cr].SubItems[(int)Col.Data].Text = xmlDataType_FromSlaveToDisplay(
                                            sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY],
                                            b,
                                            true,
                                            true,
                                            out unknownType);
                                    }
                                    else
                                    {
                                        dListInp.Items[cr].SubItems[(int)Col.Data].Text = xmlDataType_FromSlaveToDisplay(
                                            sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY],
                                            b,
                                            false,
                                            true,
                                            out unknownType);

                                        // The comment tells whether the text is a raw hex dump of
                                        // an unknown type or a value formatted from the entry's
                                        // type.
                                        dListInp.Items[cr].SubItems[(int)Col.Comment].Text = unknownType ? 
                                            ZentaDex_Resource.XMLPDO_UNKNOWNDATATYPE : 
                                            "Type from XML";
                                    }
                                }

                                #endregion
                            }
                        }// cr
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception stops refresh until the next Init.
                stopTimer = true;
                VELRETORMessageBox.Show(null, ZentaDex_Resource.XMLPDO_INVALID + " " + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC090" + "\nMessage: " + e.Message, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
            }
        }

        #endregion


        #region Editace v tabulce

        /// <summary>
        /// Only path by which grid edits are written to the slave. Each handler returns false to
        /// cancel the cell edit; a HEX toggle also returns false after flipping the HEX text
        /// itself. In smart mode, rows with hex switched on take the raw-hex editor; otherwise SoE
        /// is preferred over CoE. This is the reverse of the order used by the name and type
        /// queries.
        /// </summary>
        private void dListInp_ValidatingData(object sender, string value, int id, int row, int col, System.ComponentModel.CancelEventArgs e)
        {
            #region HEX value from active Slave only

            if (!isSmartSlave)
            {
                // Simple mode handles every column and row check itself, including the spacer
                // rows.
                if (!dataMod_Simple(value, id, row, col)) { e.Cancel = true; }
                return;
            }
            else if (dListInp.Items[row].SubItems[(int)Col.HEX].Visible &&
                     dListInp.Items[row].SubItems[(int)Col.HEX].Text == "1")
            {
                if (!dataMod_Smart_HEX(value, row, col)) { e.Cancel = true; }
                return;
            }
            else if ((sl.mailProt & MailProt.SOE) == MailProt.SOE)
            {
                if (!dataMod_Smart_SoE(value, row, col)) { e.Cancel = true; }
                return;
            }
            else if ((sl.mailProt & MailProt.COE) == MailProt.COE)
            {
                if (!dataMod_Smart_CoE(value, row, col)) { e.Cancel = true; }
                return;
            }

            #endregion            
        }

        /// <summary>
        /// Raw hex edit for smart rows. A click in the HEX column flips the toggle; IN rows and
        /// columns other than Data are refused. The value must be "0x" plus at most two digits per
        /// entry byte, and it is written little-endian at byte bshift/8. For a 2-byte entry,
        /// "0x1234" writes 34 12; "0x12345" and "0x" alone are rejected.
        /// </summary>
        private bool dataMod_Smart_HEX(string valueText, int row, int col)
        {
            try
            {
                #region col
                if (col == (int)Col.HEX)
                {
                    if (dListInp.Items[row].SubItems[(int)Col.HEX].Visible)
                    {
                        // Flips "1"/"0" directly; the cancelled edit keeps the grid from writing
                        // the clicked value itself.
                        dListInp.Items[row].SubItems[(int)Col.HEX].Text =
                                   dListInp.Items[row].SubItems[(int)Col.HEX].Text == "1" ? "0" : "1";
                        return false;
                    }
                }
                #endregion

                // Input data comes from the slave and cannot be changed here.
                if (dListInp.Items[row].SubItems[(int)Col.IO].Text == "IN")
                {
                    VELRETORMessageBox.Show(null, ZentaDex_Resource.XMLPDO_NOTMOD);
                    return false;
                }
                if (col != (int)Col.Data) { return false; }

                #region Get Attribute
                int crFMMU = Convert.ToInt32(dListInp.Items[row].SubItems[(int)Col.FMMU].Text);
                int crSM = Convert.ToInt32(dListInp.Items[row].SubItems[(int)Col.SM].Text);
                int crPDO = Convert.ToInt32(dListInp.Items[row].SubItems[(int)Col.PDOS].Text);
                int crENTRY = Convert.ToInt32(dListInp.Items[row].SubItems[(int)Col.ENTRY].Text);
                Entry en = sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY];
                #endregion

                #region Hex value one SM editation
                // Only byte-aligned entries of at most 8 whole bytes can be edited this way, the
                // same rule that makes the toggle visible.
                if (en.bitlen / 8 <= 8 && en.bitlen % 8 == 0 && en.bshift % 8 == 0)
                {
                    byte[] b = new byte[8];

                    valueText = valueText.Trim();
                    if (valueText.Length > 2)
                    {
                        if (valueText.StartsWith("0x") || valueText.StartsWith("0X"))
                        {
                            // At most two hex digits per byte: 4 digits for a 2-byte entry.
                            if ((valueText.Length - 2) <= (2 * (en.bitlen / 8)))
                            {
                                try
                                {
                                    // The parsed value is turned into 8 little-endian bytes, and
                                    // its low bitlen/8 bytes go into b.
                                    Array.Copy(BitConverter.GetBytes(Convert.ToUInt64(valueText.Substring(2), 16)), b, en.bitlen / 8);
                                }
                                catch { return false; }
                            }
                            else { return false; }
                        }
                        else { return false; }
                    }
                    else { return false; };

                    // Only the entry's bytes of the SM data are written, from byte bshift/8 for
                    // bitlen/8 bytes.
                    AlnoTo.Direct.EtherCAT.PDO.SetSlaveSmData(slIndex, sl.fmmu[crFMMU].sm[crSM].smid, ref b, (int)(en.bshift / 8), (int)(en.bitlen / 8));
                    return true;
                }
                else { return false; };
                #endregion
            }
            catch
            {
                VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC09A", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                return false;
            }
        }

        /// <summary>
        /// CoE value edit. It looks up a CoE data type (from the device entry, else from the XML
        /// PDO list) and lets the CoE library parse the text. When no type is found or parsing
        /// fails, it falls back to dataMod_Simple-style parsing by the entry's type text. Unaligned
        /// entries are merged bit by bit into the current SM bytes, so neighbouring bits are kept.
        /// </summary>
        private bool dataMod_Smart_CoE(string valueText, int row, int col)
        {
            #region Simple edit

            // 0 means no usable CoE type. It routes the edit to the text-based fallback further
            // down.
            UInt16 txtFormat = 0; // Get type setting from GUI

            if (col == (int)Col.HEX)
            {
                if (dListInp.Items[row].SubItems[(int)Col.HEX].Visible)
                {
                    dListInp.Items[row].SubItems[(int)Col.HEX].Text =
                               dListInp.Items[row].SubItems[(int)Col.HEX].Text == "1" ? "0" : "1";
                    return false;
                }
            }

            if (dListInp.Items[row].SubItems[(int)Col.IO].Text == "IN")
            {
                VELRETORMessageBox.Show(null, ZentaDex_Resource.XMLPDO_NOTMOD);
                return false;
            }
            if (col != (int)Col.Data) { return false; }

            #endregion

            try
            {
                UInt16 iIndex;
                byte iSubIndex;
                int crFMMU;
                int crSM;
                int crPDO;
                int crENTRY;
                Entry currEn;
                tCoEEntry par = null;

                byte[] rbuf = null;
                int DataEntryLen;  // Specifikovana delka dat v entry

                #region Get attribute
                // Leading and trailing spaces would make the parsers below reject the value.
                valueText = valueText.Trim();  // Toto je kvuli epodrzovim mezunam 

                // Position lookup failures are shown with their own error code and cancel the
                // edit.
                try
                {
                    iIndex = Convert.ToUInt16(dListInp.Items[row].SubItems[(int)Col.Index].Text);
                    iSubIndex = Convert.ToByte(dListInp.Items[row].SubItems[(int)Col.SIndex].Text);
                    crFMMU = Convert.ToInt32(dListInp.Items[row].SubItems[(int)Col.FMMU].Text);
                    crSM = Convert.ToInt32(dListInp.Items[row].SubItems[(int)Col.SM].Text);
                    crPDO = Convert.ToInt32(dListInp.Items[row].SubItems[(int)Col.PDOS].Text);
                    crENTRY = Convert.ToInt32(dListInp.Items[row].SubItems[(int)Col.ENTRY].Text);
                    currEn = sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY];
                }
                catch
                {
                    VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC088", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                    return false;
                }
                #endregion

                #region Get data by Text range
                if (sl.mailCoE.IsListRdy())
                {
                    // The device's entry type comes first; the XML PDO list is used when the
                    // device has none.
                    if (sl.mailCoE.GetEntry(iIndex, iSubIndex, ref par))
                    {
                        txtFormat = par.DataType;
                    }
                    else
                    {
                        GetCoEXmlCoEDataType(sl, iIndex, iSubIndex, out txtFormat);
                    }

                    if (txtFormat != 0)
                    {
                        byte[] data = null;
                        ushort dataLen;

                        // For aligned entries the parsed bytes are copied into this buffer and
                        // written at the end of the method.
                        rbuf = new byte[currEn.bitlen / 8];

                        List<string> valueTxtLst = new List<string>();
                        valueTxtLst.Add(valueText);

                        // The library parses the text into bytes and reports a length, which is
                        // compared with the entry's bit length just below.
                        if (MailCoE.getSimpleValueFromText(iIndex, iSubIndex, ref data, out dataLen, txtFormat, valueTxtLst))
                        {
                            #region Data range control
                            // A mismatch asks the user: Abort cancels, Ignore turns off this check
                            // for good, Retry carries on with this value.
                            if (!ignoreDataLenError && dataLen != currEn.bitlen)
                            {
                                switch (VELRETORMessageBox.Show(null, "Data length mismatch error: " + currEn.name + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC09B",
                                    CommonText.TextError, VELRETORMessageBoxButtons.AbortRetryIgnore, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button3))
                                {

                                    case VELRETORDialogResult.Abort:
                                        return false;

                                    case VELRETORDialogResult.Ignore:
                                        ignoreDataLenError = true;  // Ignoruj jednu chybu datove délky na formu ECM
                                        break;

                                    default:
                                        break;
                                }
                            }
                            #endregion

                            #region Load data

                            // Unaligned or partial-byte entries: read the whole SM, take the bytes
                            // the entry covers, overwrite only its bits, and write those bytes
                            // back.
                            if (currEn.bitlen < 8 || currEn.bitlen % 8 != 0 || currEn.bshift % 8 != 0)
                            {
                                int smLen;
                                if (sl.fmmu[crFMMU].sm[crSM].length < 8)
                                {
                                    smLen = 1;
                                }
                                else
                                {
                                    // SM length in bits rounded up to whole bytes.
                                    smLen = (int)sl.fmmu[crFMMU].sm[crSM].length / 8;
                                    if ((int)sl.fmmu[crFMMU].sm[crSM].length % 8 > 0) { smLen++; }
                                }

                                byte[] ndata = new byte[smLen];
                                AlnoTo.Direct.EtherCAT.PDO.GetSlaveSmData(slIndex, sl.fmmu[crFMMU].sm[crSM].smid, ref ndata, 0, smLen);

                                // Number of bytes the entry covers. For bshift 6 and bitlen 4: (6
                                // + 4 − 1)/8 − 6/8 + 1 = 2 bytes.
                                rbuf = new byte[(currEn.bshift + currEn.bitlen - 1) / 8 - currEn.bshift / 8 + 1];
                                Array.Copy(ndata, (int)(currEn.bshift / 8), rbuf, 0, rbuf.Length);

                                // The parsed bits go to bit bshift % 8 of the covered bytes. If
                                // the bits do not fit, the copy fails and the edit is cancelled.
                                if (!BitCopy(rbuf, (int)(currEn.bshift % 8), data, 0, (int)currEn.bitlen))
                                {
                                    VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC09C",
                                    CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                                    return false;
                                }

                                AlnoTo.Direct.EtherCAT.PDO.SetSlaveSmData(slIndex, sl.fmmu[crFMMU].sm[crSM].smid, ref rbuf, (int)(currEn.bshift / 8), rbuf.Length);
                                return true;
                            }
                            else
                            {
                                Array.Copy(data, 0, rbuf, 0, (int)(currEn.bitlen / 8));
                            }
                            #endregion
                        }
                        else
                        {
                            // When the library cannot parse the text, the text-based fallback
                            // below is tried.
                            txtFormat = 0;
                        }
                    }
                    else
                    {
                        txtFormat = 0;
                    }
                }
                else
                {
                    txtFormat = 0;
                }

                #endregion

                // Fallback: parse by the entry's type text after reading the current bytes, so
                // other data in those bytes survives.
                if (txtFormat == 0)
                {
                    #region Simple Data
                    try
                    {
                        byte[] j;

                        #region Get rbuf for data edit and SM data
                        
                        byte[] Buf = new byte[1000];
                        // Reads sm.length/8 bytes, rounded down.
                        AlnoTo.Direct.EtherCAT.PDO.GetSlaveSmData(slIndex, sl.fmmu[crFMMU].sm[crSM].smid, ref Buf, 0, (int)sl.fmmu[crFMMU].sm[crSM].length / 8);  //Ziskame buffer
                        // Je potreba vytahnout jen bity, protoze ostatni v pdo mohou obsahovat platna data
                        rbuf = new byte[(int)((currEn.bshift + currEn.bitlen - 1) / 8 - currEn.bshift / 8 + 1)];  //"Bitova maska"
                        Array.Copy(Buf, (int)(currEn.bshift / 8), rbuf, 0, rbuf.Length);
                        #endregion

                        // DataEntryLen holds the converter's status here: 0 ok, -1 rejected text,
                        // -2 type not handled.
                        if ((DataEntryLen = xmlDataType_FromDisplayToSlave(
                            sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY], ref rbuf, valueText)) != 0)
                        {
                            if (DataEntryLen == -2)
                            {
                                // Types the converter does not handle, up to 64 bits: "0x…" is
                                // hex, anything else decimal. The value is merged bit by bit. For
                                // example "0xFF" with bitlen 8 and bshift 4 sets bits 4 to 11 of
                                // the covered bytes.
                                if (currEn.bitlen <= 64)
                                {
                                    // Text of two characters or fewer is always parsed as decimal.
                                    if (valueText.Length > 2)
                                    {
                                        if (valueText.StartsWith("0x") || valueText.StartsWith("0X"))
                                        {
                                            j = BitConverter.GetBytes(Convert.ToUInt64(valueText.Substring(2), 16));
                                        }
                                        else
                                        {
                                            j = BitConverter.GetBytes(Convert.ToUInt64(valueText, 10));
                                        }
                                    }
                                    else
                                    {
                                        j = BitConverter.GetBytes(Convert.ToUInt64(valueText, 10));
                                    }

                                    if (!BitCopy(rbuf, (int)(currEn.bshift % 8), j, 0, (int)currEn.bitlen))
                                    {
                                        VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC09D",
                                        CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                                        return false;
                                    }
                                }
                                else
                                {
                                    VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC097",
                                    CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                                    return false;
                                }
                            }
                            else
                            {
                                // A rejected text is turned into an exception, so the catch shows
                                // both the message and the error code.
                                throw new FormatException();
                            }
                        }

                        // Writes back every covered byte. Types that replace rbuf with their own
                        // width write that width instead.
                        AlnoTo.Direct.EtherCAT.PDO.SetSlaveSmData(slIndex, sl.fmmu[crFMMU].sm[crSM].smid, ref rbuf, (int)(currEn.bshift / 8), rbuf.Length);
                        return true;
                    }
                    catch (Exception e)
                    {
                        VELRETORMessageBox.Show(e.Message);
                        VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC098",
                            CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                        return false;
                    }
                    #endregion
                }
                else
                {
                    // Aligned entry parsed by the CoE library: bitlen/8 bytes from byte bshift/8.
                    AlnoTo.Direct.EtherCAT.PDO.SetSlaveSmData(slIndex, sl.fmmu[crFMMU].sm[crSM].smid, ref rbuf, (int)(currEn.bshift / 8), (int)(currEn.bitlen / 8));
                }

            }
            catch (Exception e)
            {
                VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC08A" + "\n" + e.Message, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// SoE value edit. If the slave lists the IDN with attributes and the value is at most 4
        /// bytes, the text is parsed through the parameter's attribute. Otherwise the entry's type
        /// text is used, and untyped entries take plain hex or decimal. Any failure cancels the
        /// edit with an error code.
        /// </summary>
        private bool dataMod_Smart_SoE(string valueText, int row, int col)
        {
            #region Simple edit

            if (col == (int)Col.HEX)
            {
                if (dListInp.Items[row].SubItems[(int)Col.HEX].Visible)
                {
                    dListInp.Items[row].SubItems[(int)Col.HEX].Text =
                               dListInp.Items[row].SubItems[(int)Col.HEX].Text == "1" ? "0" : "1";
                    return false;
                }
            }

            // Input rows are refused with the same message as in the other editors.
            if (dListInp.Items[row].SubItems[(int)Col.IO].Text == "IN")
            {
                VELRETORMessageBox.Show(null, ZentaDex_Resource.XMLPDO_NOTMOD);
                return false;
            }
            if (col != (int)Col.Data) { return false; }

            #endregion

            try
            {
                UInt16 idn;
                byte iDet;
                int crFMMU;
                int crSM;
                int crPDO;
                int crENTRY;
                Entry currEn;

                byte[] buf = null;
                int entryLen;

                #region Get attribute
                // Spaces around the value would break the parsers below.
                valueText = valueText.Trim();  // Toto je kvuli epodrzovim mezunam

                try
                {
                    idn = Convert.ToUInt16(dListInp.Items[row].SubItems[(int)Col.Index].Text);
                    // SIndex holds the SoE channel stored by the smart row build.
                    iDet = Convert.ToByte(dListInp.Items[row].SubItems[(int)Col.SIndex].Text);
                    crFMMU = Convert.ToInt32(dListInp.Items[row].SubItems[(int)Col.FMMU].Text);
                    crSM = Convert.ToInt32(dListInp.Items[row].SubItems[(int)Col.SM].Text);
                    crPDO = Convert.ToInt32(dListInp.Items[row].SubItems[(int)Col.PDOS].Text);
                    crENTRY = Convert.ToInt32(dListInp.Items[row].SubItems[(int)Col.ENTRY].Text);
                    currEn = sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY];
                }
                catch
                {
                    VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC088", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                    return false;
                }
                #endregion

                #region Get data by Text range
                if (sl.mailSoE.IsListRdy())
                {
                    tSoEParam par = null;

                    // The parameter is looked up by IDN and channel.
                    if (sl.mailSoE.GetSoEPar((ushort)currEn.index, iDet, ref par) && par != null)
                    {
                        if ((par.AttrRdy & attrReq.Attribute) == attrReq.Attribute)
                        {
                            // Values over 4 bytes are refused through FormatException, which ends
                            // in the outer catch.
                            if ((int)par.Attr.DataLen <= 4)
                            {
                                // A scratch parameter receives a copy of the attribute, so parsing
                                // does not touch the listed parameter.
                                tSoEParam tpar = new tSoEParam(0);

                                if (tpar.SetAttr(par.Attr.GetsaveData(), 0, ref ulen))
                                {
                                    // tData sized to the attribute's object length receives the
                                    // parsed text.
                                    tData td = new tData(new byte[tpar.Attr.DataObjectLen], tpar.Attr.DataObjectLen, 0xFFFF);

                                    if (td.SetData(valueText, tpar.Attr))
                                    {
                                        tpar.Value = td;
                                        // The value bytes the parameter produces become the bytes
                                        // to write. A null result counts as a format error.
                                        if ((buf = tpar.GetDataByte2(attrReq.Value)) == null) { throw new FormatException(); }
                                    }
                                    else { throw new FormatException(); }
                                }
                                else { throw new FormatException(); }
                            }
                            else { throw new FormatException(); }
                        }
                        else { throw new FormatException(); }
                    }
                    else 
                    {
                        try
                        {
                            // IDN not listed: fall back to the entry's type text.
                            if ((entryLen = xmlDataType_FromDisplayToSlave(
                            sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY], ref buf, valueText)) != 0)
                            {
                                if (entryLen == -2)
                                {
                                    #region
                                    // Types the converter does not handle: byte-aligned entries of
                                    // up to 8 bytes take hex ("0x…") or decimal text, stored as
                                    // the low bitlen/8 little-endian bytes of a 64-bit value.
                                    if (currEn.bitlen / 8 <= 8 && currEn.bitlen % 8 == 0 && currEn.bshift % 8 == 0)
                                    {
                                        buf = new byte[currEn.bitlen / 8];

                                        if (valueText.Length > 2)
                                        {
                                            if (valueText.StartsWith("0x") || valueText.StartsWith("0X"))
                                            {
                                                Array.Copy(BitConverter.GetBytes(Convert.ToInt64(valueText.Substring(2), 16)), buf, buf.Length);
                                            }
                                            else
                                            {
                                                Array.Copy(BitConverter.GetBytes(Convert.ToInt64(valueText, 10)), buf, buf.Length);
                                            }
                                        }
                                        else
                                        {
                                            Array.Copy(BitConverter.GetBytes(Convert.ToInt64(valueText, 10)), buf, buf.Length);
                                        }
                                    }
                                    else
                                    {
                                        // Entries that are unaligned or longer than 8 bytes cannot
                                        // be written this way.
                                        VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC08C",
                                            CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                                        return false;
                                    }
                                    #endregion
                                }
                                else
                                {
                                    throw new FormatException();
                                }
                            }
                        }
                        catch
                        {
                            VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC08B",
                                    CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                            return false;
                        }
                    }
                }
                else
                {
                    // Without the IDN list there is no way to check the value, so the edit is
                    // refused.
                    VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC08D" + "\n" + ZentaDex_Resource.SOE_TXT_NOIDNS17,
                                     CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                    return false;
                }

                #endregion

                // Writes bitlen/8 bytes from buf at byte bshift/8; buf must hold at least that
                // many bytes.
                AlnoTo.Direct.EtherCAT.PDO.SetSlaveSmData(slIndex, sl.fmmu[crFMMU].sm[crSM].smid, ref buf, (int)(currEn.bshift / 8), (int)(currEn.bitlen / 8));

                return true;
            }
            catch
            {
                VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC089",
                                CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                return false;
            }
        }

        /// <summary>
        /// Simple-mode edit. Values are written only while the slave is in offline mode; online,
        /// every edit is cancelled. Bit cells go through the Check column, array rows change one
        /// element in place, and scalars are parsed by type. Each write first reads the current SM
        /// bytes, so neighbouring data is kept.
        /// </summary>
        private bool dataMod_Simple(string value, int id, int row, int col)
        {            
            #region Rychle osetreni aby se nacitaly tolik krat ...

            // Hidden cells and spacer rows cannot be edited.
            if (!dListInp.Items[row].SubItems[col].Visible || dListInp.Items[row].SubItems[(int)Col.Name].Text == "3mptylin3")
            {
                return false;
            }

            // A click in the HEX column flips the toggle and cancels the edit.
            if (col == (int)Col.HEX)
            {
                if (dListInp.Items[row].SubItems[(int)Col.HEX].Visible)
                {
                    dListInp.Items[row].SubItems[(int)Col.HEX].Text =
                               dListInp.Items[row].SubItems[(int)Col.HEX].Text == "1" ? "0" : "1";
                    return false;
                }
            }

            if (dListInp.Items[row].SubItems[(int)Col.IO].Text == "IN")
            {
                VELRETORMessageBox.Show(null, ZentaDex_Resource.XMLPDO_NOTMOD);
                return false;
            }

            // Rows with a visible checkbox may only be changed through it; typing in their Data
            // cell is refused with a hint.
            if (col != (int)Col.Check && dListInp.Items[row].SubItems[(int)Col.Check].Visible)
            {
                VELRETORMessageBox.Show(null, ZentaDex_Resource.XMLPDO_USECHECK);
                return false;
            }

            // Text longer than 256 characters is refused before any parsing.
            if (value.Length > 256) { return false; }

            #endregion

            // Row position in the slave tree, read from the hidden columns.
            int crFMMU = 0;   // Current Edit FMMU No
            int crSM = 0;     // Current Edit SM No
            int crPDO = 0;    // Current Edit PDO No            
            int crENTRY = 0;  // Current Edit EN No

            try
            {
                crFMMU = Convert.ToInt32(dListInp.Items[row].SubItems[(int)Col.FMMU].Text);
                crSM = Convert.ToInt32(dListInp.Items[row].SubItems[(int)Col.SM].Text);
                crPDO = Convert.ToInt32(dListInp.Items[row].SubItems[(int)Col.PDOS].Text);
                crENTRY = Convert.ToInt32(dListInp.Items[row].SubItems[(int)Col.ENTRY].Text);
            }
            catch (Exception e)
            {
                VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC08F" + "\nMessage: " + e.Message, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                return false;
            }


            #region Offline - Edit PDO

            // Writes happen only in offline mode, which the checkbox or double-click switches on.
            if (sl.offline)
            {
                try
                {              
                    int len;  // spojeni ctecku a kopirovani

                    // 1000-byte buffer that the reads below fill from index 0.
                    byte[] rbuf = new Byte[1000];                    
                    byte[] wbuff = null;                    
                    int offset;
                    
                    // Default one-byte buffer, replaced in every branch that reaches the write.
                    wbuff = new byte[1];
                    wbuff[0] = 0x01;

                    // Checkbox edits set or clear one bit. value "1" sets it and any other value
                    // clears it.
                    if (col == (int)Col.Check)
                    {
                        // Bit-array child rows: the bit number is the count of rows back to the
                        // start of this entry's group, minus the header row.
                        if (sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].dataType == "BITARR8" 
                            || sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].dataType == "BITARR16" 
                            || sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].dataType == "BITARR32")
                        {
                            
                            // Starts at -2 so the loop below ends with the child row's own bit
                            // number. For Bit00 (the row right after the header), the child row
                            // and the header each add 1, giving 0.
                            offset = -2;

                            // Najde pro pole bitu jejich offset od pocatku pole
                            for (int i = row; i >= 0; i--)
                            {
                                // Counting stops at a spacer or at a row of another entry, PDO, SM
                                // or FMMU.
                                if (dListInp.Items[i].SubItems[(int)Col.Name].Text == "3mptylin3") { break; }
                                if (crENTRY != Convert.ToInt32(dListInp.Items[i].SubItems[(int)Col.ENTRY].Text)) { break; }
                                if (crPDO != Convert.ToInt32(dListInp.Items[i].SubItems[(int)Col.PDOS].Text)) { break; }
                                if (crSM != Convert.ToInt32(dListInp.Items[i].SubItems[(int)Col.SM].Text)) { break; }
                                if (crFMMU != Convert.ToInt32(dListInp.Items[i].SubItems[(int)Col.FMMU].Text)) { break; }
                                offset++;
                            }

                            // One byte per 8 bits of the array: 1, 2 or 4 bytes are read so every
                            // bit can be addressed.
                            len = 1;
                            //Pod BITARRAYe je vyhrazen 8,16,32bitu, nacteme tedy odpovidajici bajty
                            if (sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].dataType == "BITARR16") { len = 2; }
                            if (sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].dataType == "BITARR32") { len = 4; }

                            AlnoTo.Direct.EtherCAT.PDO.GetSlaveSmData(slIndex, sl.fmmu[crFMMU].sm[crSM].smid, ref rbuf, (int)(sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].bshift / 8), len);

                            if (value == "1")
                            {
                                // Bit 10 is bit 2 of the array's second byte.
                                rbuf[offset / 8] |= (byte)(1 << (offset % 8));
                            }
                            else
                            {
                                rbuf[offset / 8] &= (byte)~(1 << (offset % 8));
                            }
                        }
                        else
                        {
                            // Staci pouze jeden
                            len = 1;

                            // A plain BIT/BOOL changes bit bshift % 8 of one byte read from byte
                            // bshift/8.
                            AlnoTo.Direct.EtherCAT.PDO.GetSlaveSmData(slIndex, sl.fmmu[crFMMU].sm[crSM].smid, ref rbuf, 
                                (int)(sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].bshift / 8), len);
                            if (value == "1")
                            {
                                rbuf[0] |= (byte)(1 << (int)(sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].bshift % 8));
                            }
                            else
                            {
                                rbuf[0] &= (byte)~(1 << (int)(sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].bshift % 8));
                            }
                        }
                        // The modified bytes become the write buffer.
                        wbuff = rbuf;
                    }
                    else
                    {
                        // Array rows: the value must be hex with "0x" and changes one element. The
                        // rest of the array is read first so it is written back unchanged.
                        if (sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].dataType.IndexOf("ARRAY") != -1)
                        {
                            // Row 0 or a row right after a spacer is an array header, which has no
                            // element to edit.
                            if (row == 0 || (row > 0 && dListInp.Items[row - 1].SubItems[(int)Col.Name].Text == "3mptylin3")) { return false; }
                            if (value.IndexOf("0x") != 0 && value.IndexOf("0X") != 0) { return false; }

                            value = value.Substring(2);

                            // An odd number of digits gets a leading zero: "0xA" → "0A".
                            if (value.Length % 2 != 0)
                            {
                                value = "0" + value;
                            }

                            // Najdi pocatek
                            offset = -2;
                            // Same counting as for bit arrays: the first element row gives offset
                            // 0.
                            for (int i = row; i >= 0; i--)
                            {
                                if (dListInp.Items[i].SubItems[(int)Col.Name].Text == "3mptylin3") { break; }
                                if (crENTRY != Convert.ToInt32(dListInp.Items[i].SubItems[(int)Col.ENTRY].Text)) { break; }
                                if (crPDO != Convert.ToInt32(dListInp.Items[i].SubItems[(int)Col.PDOS].Text)) { break; }
                                if (crSM != Convert.ToInt32(dListInp.Items[i].SubItems[(int)Col.SM].Text)) { break; }
                                if (crFMMU != Convert.ToInt32(dListInp.Items[i].SubItems[(int)Col.FMMU].Text)) { break; }
                                offset++;
                            }

                            string typ = ""; // Datovy typ
                            // The element type is the last word of the type text, trailing spaces
                            // skipped.
                            int typPos = sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].dataType.Length - 1;
                            while (sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].dataType[typPos] == ' ') { typPos--; }
                            while (sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].dataType[typPos] != ' ')
                            {
                                typ = sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].dataType[typPos] + typ;
                                typPos--;
                            }

                            // Ostatni prvky pole se nesmi prepsat, proto je musime nejprve nacist
                            len = Convert.ToInt32(sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].bitlen / 8);
                            // Reads the whole array, bitlen/8 bytes.
                            wbuff = new byte[len];
                            AlnoTo.Direct.EtherCAT.PDO.GetSlaveSmData(slIndex, sl.fmmu[crFMMU].sm[crSM].smid, ref wbuff,
                                (int)(sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].bshift / 8), len);

                            #region formatovani HEX => ARRAY BYTE
                            if (typ == "BYTE" || typ == "USINT") // BYTE
                            {
                                // Byte elements go to byte offset.
                                wbuff[offset] = Convert.ToByte(value, 16);
                            }

                            if (typ == "UINT") // UINT
                            {

                                // UINT text is padded to four digits. Element n takes bytes 2n and
                                // 2n+1, low byte first, so "0x1234" as element 1 writes 34 to byte
                                // 2 and 12 to byte 3.
                                while (value.Length < 4) { value = "0" + value; }

                                byte[] ui16 = BitConverter.GetBytes(Convert.ToUInt16(value, 16));
                                wbuff[2 * offset] = ui16[0];
                                wbuff[2 * offset + 1] = ui16[1];
                            }     
                            #endregion                          
                        }
                        else
                        {
                            // Scalars: hex text for the integer types is parsed directly,
                            // everything else goes through xmlDataType_FromDisplayToSlave.
                            bool hexDone = false;

                            #region Nkonv. pro floaty
                            // nacteni dat pro edit
                            len = Convert.ToInt32(sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].bitlen / 8);
                            
                            // Nacteni nativniho formatu slave v nahrazeni programem generovaneho
                            if (value.IndexOf("0x") == 0 || value.IndexOf("0X") == 0)
                            {
                                // Hex text is accepted only for the integer types; for other types
                                // the hex text goes to the converter.
                                if(sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].dataType == "INT" || 
                                   sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].dataType == "UINT" ||
                                   sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].dataType == "DINT" ||
                                   sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].dataType == "UDINT" ||
                                   sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].dataType == "LINT" ||
                                   sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].dataType == "ULINT")
                                {
                                    value = value.Substring(2);
                                    if (value.Length % 2 != 0)
                                    {
                                        value = "0" + value;
                                    }

                                    switch (sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].dataType)
                                    {
                                        case "INT":
                                            // The hex digits are read at the type's width, so
                                            // "0xFFFF" for INT gives -1 and bytes FF FF.
                                            wbuff = BitConverter.GetBytes(Int16.Parse(value, System.Globalization.NumberStyles.AllowHexSpecifier));
                                            break;
                                        case "UINT":
                                            wbuff = BitConverter.GetBytes(UInt16.Parse(value, System.Globalization.NumberStyles.AllowHexSpecifier));
                                            break;
                                        case "DINT":
                                            wbuff = BitConverter.GetBytes(Int32.Parse(value, System.Globalization.NumberStyles.AllowHexSpecifier));
                                            break;
                                        case "UDINT":
                                            wbuff = BitConverter.GetBytes(UInt32.Parse(value, System.Globalization.NumberStyles.AllowHexSpecifier));
                                            break;
                                        case "LINT":
                                            wbuff = BitConverter.GetBytes(Int64.Parse(value, System.Globalization.NumberStyles.AllowHexSpecifier));
                                            break;
                                        case "ULINT":
                                            wbuff = BitConverter.GetBytes(UInt64.Parse(value, System.Globalization.NumberStyles.AllowHexSpecifier));
                                            break;
                                        default:
                                            return false;
                                    }
                                    // Skips the converter, because wbuff already holds the bytes
                                    // of the hex value.
                                    hexDone = true;
                                }
                            }
                            #endregion

                            if (!hexDone)
                            {
                                len = 0;
                                // BIT1 to BIT8 are written as 2 bytes from byte bshift/8, because
                                // the converter works on a 16-bit word.
                                if (sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].dataType.IndexOf("BIT") == 0 && sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].dataType.Length == 4) // bit appended with XML root XPDO_MEMBASE
                                {
                                    len = 2;
                                    AlnoTo.Direct.EtherCAT.PDO.GetSlaveSmData(slIndex, sl.fmmu[crFMMU].sm[crSM].smid, ref wbuff, (int)sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].bshift / 8, len);
                                }
                                else
                                {
                                    // Other scalars write bitlen/8 bytes.
                                    len = Convert.ToInt32(sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].bitlen / 8);
                                }

                                int k;

                                // The converter may replace wbuff with an array of the type's
                                // width.
                                k = xmlDataType_FromDisplayToSlave(sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY], ref wbuff, value);
                                if (k != 0)
                                {
                                    // -1 means the text did not fit the type; -2 means the type is
                                    // not supported, and the message adds the type name in
                                    // parentheses when one exists.
                                    if (k == -1) { VELRETORMessageBox.Show(null, ZentaDex_Resource.XMLPDO_INVALID); }
                                    if (k == -2)
                                    {
                                        VELRETORMessageBox.Show(null, ZentaDex_Resource.XMLPDO_INVALIDUNKNOW +
                                            ((sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].dataType != "") ?
                                            " (" + sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].dataType + ")" :
                                            ""));
                                    }

                                    return false;
                                }
                            }
                        }
                    }

                    // prepsani dat na SM
                    AlnoTo.Direct.EtherCAT.PDO.SetSlaveSmData(slIndex, sl.fmmu[crFMMU].sm[crSM].smid, ref wbuff,
                        (int)(sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].bshift / 8), len);

                }
                catch (Exception e)
                {
                    // An exception during an offline write also stops refresh, like a refresh
                    // failure.
                    stopTimer = true;
                    VELRETORMessageBox.Show(null, ZentaDex_Resource.XMLPDO_INVALID + " " + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC08E" + "\nMessage: " + e.Message, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                    return false;
                }
            }

            #endregion
            else 
            {
                // Online slaves are not written; the edit is cancelled.
                return false; 
            }
            return true;
        }

        #endregion

        #region Ostatní FORM

        /// <summary>
        /// Keeps the slave's offline flag and the driver mode in step: checked passes 0 to
        /// SetSlaveMode and unchecked passes 1. Setting Checked from code, as dListInp_DataFill and
        /// the double-click handler do, also runs this handler.
        /// </summary>
        private void checkBox1_CheckStateChanged(object sender, EventArgs e)
        {
            sl.offline = checkBox1.Checked;
            SlaveSettings.SetSlaveMode(slIndex, Convert.ToByte(!sl.offline));
        }

        /// <summary>
        /// Double-click helper. On the Name column it shows the first 4 bytes of the row's SM data
        /// in hex. On the Data column, or the visible Check column, it explains that inputs cannot
        /// be changed, or offers to switch to offline mode for an output.
        /// </summary>
        private void dListInp_DoubleClick(object sender, EventArgs e)
        {
            int indexRadku = dListInp.CurrentRowIndex;
            int indexSloupce = dListInp.CurrentColIndex;
            
            if (indexSloupce == (int)Col.Name)
            {
                int fmmu = Convert.ToInt32(dListInp.Items[indexRadku].SubItems[(int)Col.FMMU].Text);
                int sm = Convert.ToInt32(dListInp.Items[indexRadku].SubItems[(int)Col.SM].Text);
                // Always reads 4 bytes from the start of the SM, whatever the row's own offset is.
                byte[] data = new byte[4];
                AlnoTo.Direct.EtherCAT.PDO.GetSlaveSmData(slIndex, sl.fmmu[fmmu].sm[sm].smid, ref data, 0, data.Length);
                string dataHex = "";
                foreach (byte digit in data)
                {
                    // Bytes are printed in buffer order, first byte first.
                    dataHex += digit.ToString("X2");
                }
                VELRETORMessageBox.Show("Sl:" + slIndex.ToString() + " Fm:" + fmmu.ToString() + " Sm:" + sm.ToString() + " Data: " + dataHex);
            }

            else if (indexSloupce == (int)Col.Data || 
                (indexSloupce == (int)Col.Check && dListInp.Columns[(int)Col.Check].Visible))
            {
                if (dListInp.Items[indexRadku].SubItems[(int)Col.Name].Text != "3mptylin3")
                {
                    if (dListInp.Items[indexRadku].SubItems[(int)Col.IO].Text == "IN")
                    {
                        VELRETORMessageBox.Show(null, ZentaDex_Resource.XMLPDO_NOTMOD);
                    }

                    // Asks only for output rows while the slave is online. Yes ticks the checkbox,
                    // which switches the slave to offline mode through
                    // checkBox1_CheckStateChanged.
                    if (dListInp.Items[indexRadku].SubItems[(int)Col.IO].Text == "OUT" && sl.offline != true && VELRETORMessageBox.Show(null,
                            string.Format(ZentaDex_Resource.XMLPDO_ASKOFFLINEMODE, "\n"),
                            CommonText.TextQuestion,
                            VELRETORMessageBoxButtons.YesNo,
                            VELRETORMessageBoxIcon.Question,
                            VELRETORMessageBoxDefaultButton.Button1) == VELRETORDialogResult.Yes) 
                    {
                        checkBox1.Checked = true;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the "  (n bit)" suffix for the type column from the row's Entry. If the row's
        /// position values cannot be resolved, "  (ERR bit)" is returned instead.
        /// </summary>
        private string GetEntryBitLen(int row)
        {
            try
            {
                int crFMMU = Convert.ToInt32(dListInp.Items[row].SubItems[(int)Col.FMMU].Text);
                int crSM = Convert.ToInt32(dListInp.Items[row].SubItems[(int)Col.SM].Text);
                int crPDO = Convert.ToInt32(dListInp.Items[row].SubItems[(int)Col.PDOS].Text);
                int crENTRY = Convert.ToInt32(dListInp.Items[row].SubItems[(int)Col.ENTRY].Text);

                return "  (" + sl.fmmu[crFMMU].sm[crSM].pdos[crPDO].entries[crENTRY].bitlen.ToString() + " bit)";
            }
            catch 
            {
                return "  (ERR bit)";
            }
        }

        #endregion

        #region Pomocné funkce NPR.

        /// <summary>
        /// Shows an error message. With showOnlyOnce the message appears only once per Init.
        /// stopTimer is held true while the message call runs, so refresh returns at once during
        /// that time, and is cleared afterwards. This also clears a stop that was set before the
        /// call.
        /// </summary>
        private void MessageHaltShowOnce(string s, bool showOnlyOnce)
        {
            if (showOnlyOnce)
            {
                if (showError)
                {
                    stopTimer = true;
                    showError = false;
                    VELRETORMessageBox.Show(null, s, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                    stopTimer = false;
                }
                return;
            }

            VELRETORMessageBox.Show(null, s, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Copies bitLength bits from srcArray (from srcStartBit) into dstArray (from dstStartBit),
        /// bit 0 being the lowest bit of byte 0. It gives the same results as BitCopy but first
        /// shifts the source bytes in place, so srcArray is changed by the call. It returns false
        /// for negative or out-of-range arguments and true for zero length.
        /// </summary>
        private static bool BitCopy_OBSOLETE(byte[] dstArray, int dstStartBit,
            byte[] srcArray, int srcStartBit, int bitLength)
        {
            if (bitLength == 0) { return true; }
            if (bitLength < 0 || dstStartBit < 0 || srcStartBit < 0) { return false; } // input correctness

            // Both ranges are checked before anything is written.
            if (srcStartBit + bitLength > (srcArray.Length * 8)) { return false; } // src out of bounds
            if (dstStartBit + bitLength > (dstArray.Length * 8)) { return false; } // dst out of bounds

            try
            {
                int dstStartOffset = dstStartBit % 8;
                int srcStartOffset = srcStartBit % 8;

                int lastBits;

                #region Levý->Pravý 

                // Destination offset larger than source offset: the source bytes are shifted left
                // in place, from the last byte down, so each carry still reads an unshifted
                // neighbour.
                if (dstStartOffset > srcStartOffset)
                {
                    // The last source byte is saved before shifting, because its high bits may
                    // have to go into one more destination byte.
                    byte lastByte = srcArray[(srcStartBit + bitLength - 1) / 8];
                    lastBits = (8 - ((srcStartBit + bitLength) % 8)) % 8;

                    for (int i = (srcStartBit + bitLength - 1) / 8; i >= srcStartBit / 8; i--)
                    {
                        srcArray[i] <<= (dstStartOffset - srcStartOffset);
                        if (i > 0)
                            srcArray[i] |= (byte)(srcArray[i - 1] >> (8 - (dstStartOffset - srcStartOffset)));
                    }

                    for (int i = srcStartBit / 8, j = 0;
                            i <= (srcStartBit + bitLength + (dstStartOffset - srcStartOffset) - 1) / 8; i++, j++)
                    {
                        if (srcStartBit / 8 == i)
                        {
                            // First destination byte: the mask keeps bits below dstStartOffset
                            // and, for short copies, bits past the end.
                            byte mask = (byte)(0xFF >> dstStartOffset << dstStartOffset &
                                        ((8 - dstStartOffset - bitLength) > 0 ? 0xFF >> (8 - dstStartOffset - bitLength) : 0xFF));
                            dstArray[dstStartBit / 8] = (byte)((dstArray[dstStartBit / 8] & ~mask) | (srcArray[i] & mask));

                            if (i == (srcStartBit + bitLength + (dstStartOffset - srcStartOffset) - 1) / 8
                                    && lastBits < dstStartOffset - srcStartOffset)
                            {
                                dstArray[dstStartBit / 8 + 1] &= (byte)~(0xFF >> (8 - ((dstStartBit + bitLength) % 8)));
                                dstArray[dstStartBit / 8 + 1] |= (byte)(lastByte >> (8 - ((dstStartBit + bitLength) % 8)));
                            }
                        }
                        else if (i == (srcStartBit + bitLength + (dstStartOffset - srcStartOffset)) / 8)
                        {
                            if (lastBits < dstStartOffset - srcStartOffset)
                            {
                                dstArray[dstStartBit / 8 + j] &= (byte)~(0xFF >> (8 - (dstStartOffset - srcStartOffset)));
                                dstArray[dstStartBit / 8 + j] |= (byte)(lastByte >> (8 - (dstStartOffset - srcStartOffset)));
                            }
                            else
                            {
                                byte mask = (byte)(0xFF >> (8 - ((dstStartBit + bitLength) % 8)));
                                mask = (byte)((mask == 0) ? 0xFF : mask);
                                dstArray[dstStartBit / 8 + j] = (byte)((dstArray[dstStartBit / 8 + j] & ~mask) | (srcArray[i] & mask));
                            }
                        }
                        else
                        {
                            dstArray[dstStartBit / 8 + j] = srcArray[i];
                        }
                    }
                }
                #endregion
                #region Pravý->Levý
                else
                {
                    // Equal offsets need no shift. Otherwise the source bytes are shifted right in
                    // place, taking bits from the next byte.
                    if (dstStartOffset != srcStartOffset)
                    {
                        for (int i = srcStartBit / 8; i <= (srcStartBit + bitLength - 1) / 8; i++)
                        {
                            srcArray[i] >>= (srcStartOffset - dstStartOffset);
                            if (i + 1 < srcArray.Length)
                                srcArray[i] |= (byte)(srcArray[i + 1] << (8 - (srcStartOffset - dstStartOffset)));
                        }
                    }

                    for (int i = srcStartBit / 8, j = 0;
                            i <= (srcStartBit + bitLength - (srcStartOffset - dstStartOffset) - 1) / 8; i++, j++)
                    {
                        if (srcStartBit / 8 == i)
                        {
                            byte mask = (byte)(0xFF >> dstStartOffset << dstStartOffset &
                                        ((8 - dstStartOffset - bitLength) > 0 ? 0xFF >> (8 - dstStartOffset - bitLength) : 0xFF));
                            dstArray[dstStartBit / 8] = (byte)((dstArray[dstStartBit / 8] & ~mask) | (srcArray[i] & mask));
                        }
                        else if (i == (srcStartBit + bitLength - (srcStartOffset - dstStartOffset) - 1) / 8)
                        {
                            // Last destination byte: the mask covers only bits below (dstStartBit
                            // + bitLength) % 8; 0 means the whole byte.
                            byte mask = (byte)(0xFF >> (8 - ((dstStartBit + bitLength) % 8)));
                            mask = (byte)((mask == 0) ? 0xFF : mask);
                            dstArray[(dstStartBit + bitLength - 1) / 8] = (byte)((dstArray[(dstStartBit + bitLength - 1) / 8] & ~mask) | (srcArray[i] & mask));
                        }
                        else
                        {
                            dstArray[dstStartBit / 8 + j] = srcArray[i];
                        }
                    }
                }
                #endregion

                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// Copies bitLength bits from srcArray at srcStartBit to dstArray at dstStartBit; bit 0 is
        /// the lowest bit of byte 0. Destination bits outside the range keep their values, and
        /// srcArray is not changed. It returns false when a start or length is negative or either
        /// range runs past its array, and true at once for zero length.
        /// </summary>
        public static bool BitCopy(byte[] dstArray, int dstStartBit,
                                        byte[] srcArray, int srcStartBit, int bitLength)
        {
            byte curByte;
            const byte byteLen = 8;
            const byte allBits = 0xFF;

            if (bitLength == 0) { return true; }
            if (bitLength < 0 || dstStartBit < 0 || srcStartBit < 0) { return false; } // input correctness

            // Range checks in bits: a 2-byte array holds 16 bits, so start 10 with length 8 is
            // refused.
            if (srcStartBit + bitLength > (srcArray.Length * byteLen)) { return false; } // src out of bounds
            if (dstStartBit + bitLength > (dstArray.Length * byteLen)) { return false; } // dst out of bounds

            int srcStartOffset = srcStartBit % byteLen;
            int sOfs = srcStartOffset;
            int dstStartOffset;

            // Chooses the direction by comparing the bit offsets within the first bytes. The
            // source offset smaller than the destination offset means the bits move up, so each
            // destination byte combines the current source byte shifted left with the previous one
            // shifted right.
            if (srcStartOffset < (dstStartOffset = dstStartBit % byteLen))
            {
                // Right->left shift

                int dby = dstStartBit / byteLen, sby = srcStartBit / byteLen;
                // Number of bytes touched on each side. Destination bit 6 with length 4 touches 2
                // bytes.
                int dByLen = (dstStartBit + bitLength - 1) / byteLen - dstStartBit / byteLen + 1;
                int sByLen = (srcStartBit + bitLength - 1) / byteLen - srcStartBit / byteLen + 1;

                for (int i = 0; i < dByLen; i++)
                {
                    // Example: source bit 0, destination bit 6, length 4. For i = 0, curByte =
                    // src[0] << 6 and the mask 0xC0 takes bits 0 and 1. For i = 1, curByte =
                    // src[0] >> 2 and the mask 0x03 takes bits 2 and 3.
                    curByte = (byte)((i < sByLen ? srcArray[sby] << (dstStartOffset - sOfs) : 0x00)
                                   | (i > 0 ? srcArray[sby - 1] >> (byteLen - (dstStartOffset - sOfs)) : 0x00));

                    if (i == 0)
                    {
                        // First-byte mask: bits from dstStartOffset upward, cut at the end of the
                        // range when the whole copy fits in this byte.
                        byte mask = (byte)(allBits >> dstStartOffset << dstStartOffset &
                                    ((byteLen) > dstStartOffset + bitLength ? allBits >> (byteLen - dstStartOffset - bitLength) : allBits));

                        dstArray[dby] = (byte)((dstArray[dby] & ~mask) | (curByte & mask));
                    }
                    else if (i + 1 == dByLen)
                    {
                        // Last-byte mask: bits below the end position. When the range ends on a
                        // byte boundary the shift gives 0, and the full byte is used.
                        byte mask = (byte)(allBits >> (byteLen - ((dstStartBit + bitLength) % byteLen)));
                        mask = mask > 0 ? mask : allBits;

                        dstArray[dby] = (byte)((dstArray[dby] & ~mask) | (curByte & mask));
                    }
                    else
                    {
                        // Middle bytes are written whole.
                        dstArray[dby] = curByte;
                    }
                    sby++; dby++;
                }
            }
            else
            {
                // Left->right shift

                int sby = srcStartBit / byteLen, dby = dstStartBit / byteLen;
                // Bits move down or stay. Each destination byte is the current source byte shifted
                // right plus the low bits of the next source byte.
                int dByLen = (dstStartBit + bitLength - 1) / byteLen - dstStartBit / byteLen + 1;
                int sByLen = (srcStartBit + bitLength - 1) / byteLen - srcStartBit / byteLen + 1;

                for (int i = 0; i < dByLen; i++)
                {
                    // Example: source bit 3, destination bit 0, length 4. One destination byte,
                    // curByte = src[0] >> 3, and the mask 0x0F writes bits 0 to 3.
                    if (sOfs != dstStartOffset)
                    {
                        // zarovnej data podle jejich odsazeni od pocatku registru 
                        curByte = (byte)((i < sByLen ? srcArray[sby] >> (sOfs - dstStartOffset) : 0x00)
                                    | ((i + 1 < sByLen) ? srcArray[sby + 1] << (byteLen - (sOfs - dstStartOffset)) : 0x00));
                    }
                    else
                    {
                        // Equal offsets copy bytes as they are; the masks still protect the edges.
                        curByte = srcArray[sby];
                    }

                    if (i == 0)
                    {
                        // The mask keeps bits below dstStartOffset and, for short copies, the bits
                        // past the end.
                        byte mask = (byte)(allBits >> dstStartOffset << dstStartOffset);
                        mask &= (byte)((dstStartOffset + bitLength) < byteLen ?
                                          allBits >> (byteLen - dstStartOffset - bitLength) : allBits);

                        dstArray[dby] = (byte)((dstArray[dby] & ~mask) | (curByte & mask));
                    }
                    else if (i + 1 == dByLen)
                    {
                        byte mask = (byte)(allBits >> (8 - ((dstStartBit + bitLength) % 8)));
                        mask = mask > 0 ? mask : allBits;

                        dstArray[dby] = (byte)((dstArray[dby] & ~mask) | (curByte & mask));
                    }
                    else
                    {
                        dstArray[dby] = curByte;
                    }
                    sby++; dby++;
                }
            }
            // Only the bytes inside the destination range were changed.
            return true;
        }

        /// <summary>
        /// Finds the CoE data-type number for an index and subindex from the slave's XML PDO list.
        /// The first entry that matches decides. Its type text, stripped of spaces, tabs and
        /// vertical tabs and upper-cased, has to equal a NameXml in EcatDataTypes.BaseTypes.
        /// oXmlDataType stays 0 when there is no match, no entry or an exception, and callers read
        /// 0 as "no type".
        /// </summary>
        public static bool GetCoEXmlCoEDataType(Slave sl, int iIdx, int iSdx, out ushort oXmlDataType)
        {
            oXmlDataType = 0;

            try
            {
                // Podle indexu
                Entry rEn;
                foreach (PDO pdo in sl.xmlPDOList)
                {
                    // The PDOs are searched in list order, and the first PDO holding a matching
                    // entry ends the search.
                    if ((rEn = pdo.entries.Find(
delegate (Entry lEty) {
    return (lEty.index == iIdx && lEty.subindex == iSdx);
}
)) != null)
                    {
                        string dt = rEn.dataType;

                        // All spaces are removed, not only those at the ends, so " uint " becomes
                        // "UINT".
                        dt = dt.Trim(new char[] { ' ', '\t', '\v' });
                        dt = dt.Replace("\t", "");
                        dt = dt.Replace(" ", "");
                        dt = dt.ToUpper();

                        // If the normalised text matches no base type, false is returned without
                        // looking at other PDOs.
                        foreach (EcatDataTypes.BaseType BT in EcatDataTypes.BaseTypes)
                        {
                            if (dt == BT.NameXml)
                            {
                                oXmlDataType = BT.Index;
                                return true;
                            }
                        }

                        // Vstupni data jsou referencovana podle XML, jenomze zadane možná nevyhovují.
                        return false;
                    }
                }
            }
            catch { return false; }

            return false;
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Standard designer clean-up: disposes the components container if one was created, then
        /// the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the checkbox sits at the top, and the grid below it is anchored to all
        /// four sides so it grows with the control. The grid's DoubleClick and the checkbox's
        /// CheckStateChanged are wired here; ValidatingData is wired in dListInp_Coloumn.
        /// </summary>
        private void InitializeComponent()
        {
            this.dListInp = new TelmeDor.DataListView();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // dListInp
            // 
            this.dListInp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dListInp.Location = new System.Drawing.Point(0, 53);
            this.dListInp.Name = "dListInp";
            this.dListInp.Size = new System.Drawing.Size(339, 175);
            this.dListInp.TabIndex = 0;
            this.dListInp.DoubleClick += new System.EventHandler(this.dListInp_DoubleClick);
            // 
            // checkBox1
            // 
            this.checkBox1.Location = new System.Drawing.Point(18, 15);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(134, 20);
            this.checkBox1.TabIndex = 4;
            this.checkBox1.Text = "Offline work";
            this.checkBox1.CheckStateChanged += new System.EventHandler(this.checkBox1_CheckStateChanged);
            // 
            // PDOView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.dListInp);
            this.Name = "PDOView";
            this.Size = new System.Drawing.Size(339, 228);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
