/*
 * Shows a 64-byte configuration image as labelled fields and, once write access is switched on,
 * lets some of them be edited and packed back into the same array. A caller sets DataArray and
 * then calls Init. Init decodes the bytes into the text boxes and check boxes, then ticks the hex
 * box, whose change handler rewrites the shown numbers in hexadecimal. The write-enable box
 * switches the editable controls on and off. The write button parses the boxes back into
 * dataArray, recomputes the checksum byte and closes the form with DialogResult.OK, while Close
 * closes it with Cancel. The decode step and the change handlers share two flags, crcOk and
 * fillProtBox.
 */
using System;
using System.Windows.Forms;
using CalraDor;
using TelmeDor;
using AlnoTo;

namespace JALDERIO.ECAT
{
	/// <summary>
	/// A touch form whose controls all sit on one panel; it works only on its own dataArray and
	/// reports the outcome to the caller through DialogResult.
	/// </summary>
	public class EcatEepromSmartView : CalraDor.TouchRealForm
	{
        private System.ComponentModel.IContainer components;
        private TelmeDor.VELRETORLabel nctLabel_ProductCode;
        private TelmeDor.VELRETORLabel nctLabel_VendorId;
        private TelmeDor.VELRETORLabel nctLabel_Serial;
        private TelmeDor.VELRETORLabel nctLabel_Revision;
        private TelmeDor.VELRETORLabel nctLabel_Protocols;
        private TelmeDor.VELRETORLabel nctLabel_MailboxOutput;
        private TelmeDor.VELRETORLabel nctLabel_MailboxInput;
        private TelmeDor.VELRETORLabel nctLabel_StationAlias;
        private TelmeDor.VELRETORLabel nctLabel_CRC;
        private TelmeDor.VELRETORLabel nctLabel_PDI;
        private CheckBox checkBox_HEX;
        private VELRETORButton nctButton_Close;
        private VELRETORButton nctButton_WriteToEEPROM;
        private VELRETORPanel nctPanel1;
        private TelmeDor.NumericTextBox textBox_Serial;
        private TelmeDor.NumericTextBox textBox_Revision;
        private TelmeDor.NumericTextBox textBox_ProductCode;
        private TelmeDor.NumericTextBox textBox_Vendor;
        private TelmeDor.NumericTextBox textBox_PDIInterface;
        private TelmeDor.NumericTextBox textBox_Mbox_In;
        private TelmeDor.NumericTextBox textBox_StationAlias;
        private CheckBox checkBox_SYNC1_PDIIRQ;
        private CheckBox checkBox_SYNC1_Enabled;
        private CheckBox checkBox_SYNC0_PDIIRQ;
        private CheckBox checkBox_SYNC0_Enabled;
        private TelmeDor.NumericTextBox textBox_Mbox_Out;
        private CheckBox checkBox_StateEmulation;
        private TelmeDor.NumericTextBox textBox_CRC;
        private TelmeDor.NumericTextBox textBox_Protocols;
        private CheckBox checkBox_WriteEnable;
        private CheckBox checkBox_DC;
        private CheckBox checkBox_FoE;
        private CheckBox checkBox_VoE;
        private CheckBox checkBox_CoE;
        private CheckBox checkBox_SoE;
        private CheckBox checkBox_EoE;
        private CheckBox checkBox_AoE;
        private NumericTextBox textBox_Boot_Out;
        private NumericTextBox textBox_Boot_In;
        private VELRETORLabel nctLabel_BootMbOutput;
        private VELRETORLabel nctLabel_BootMbInput;
        private NumericTextBox textBox_PulseLength;
        private NumericTextBox textBox_PDIExtended;
        private NumericTextBox textBox_PDIConfiguration;
        private NumericTextBox textBox_PDIControl;
        private VELRETORLabel nctLabel_PDIExtended;
        private VELRETORLabel nctLabel_PulseLength;
        private VELRETORLabel nctLabel_PDIConfiguration;
        private VELRETORLabel nctLabel_PDIControl;

        /// <summary>
        /// Byte image that this form decodes and edits. The code reads and writes bytes 0 to 56, so
        /// an array shorter than 57 bytes makes the reads throw, and arrayToTextBox handles that by
        /// closing the form.
        /// </summary>
        private byte[] dataArray = new byte[64];
        /// <summary>
        /// Set only by arrayToTextBox from the checksum comparison. The hex handler reads it again
        /// to choose the Error or OK suffix, so it must be set before checkBox_HEX changes.
        /// </summary>
        private bool crcOk = true;
        /// <summary>
        /// True only while fillProtocolBox sets the six protocol boxes, so
        /// checkBox_Protocol_CheckStateChanged skips rebuilding the summary for each intermediate
        /// box state.
        /// </summary>
        private bool fillProtBox = false;

        /// <summary>
        /// Builds the controls, sets their captions and leaves everything locked except the
        /// write-enable box; the data shown comes only later, from Init.
        /// </summary>
        public EcatEepromSmartView()
		{
            InitializeComponent();

            captionBar.Text = ZentaDex_Resource.EEPROM_VIEW_BTN_SMARTVIEW;
            Location = CalraDor.Display.Center(this);

            CloseReally = true;

            checkBox_DC.Text = ZentaDex_Resource.EEPROM_SMART_DC_ENABLE + " (0x141.2)";
            checkBox_HEX.Text = "Hexadecimal";
            checkBox_StateEmulation.Text = ZentaDex_Resource.EEPROM_SMART_STATEEMULATION;
            checkBox_SYNC0_Enabled.Text = ZentaDex_Resource.EEPROM_SMART_SYNC + " 0 " + ZentaDex_Resource.EEPROM_SMART_SYNC_ENABLE + " (0x151.2)";
            checkBox_SYNC0_PDIIRQ.Text = "SYNC0 ALEvent mapping (0x151.3)";
            checkBox_SYNC1_Enabled.Text = ZentaDex_Resource.EEPROM_SMART_SYNC + " 1 " + ZentaDex_Resource.EEPROM_SMART_SYNC_ENABLE + " (0x151.6)";
            checkBox_SYNC1_PDIIRQ.Text = "SYNC1 ALEvent mapping (0x151.7)";
            checkBox_WriteEnable.Text = ZentaDex_Resource.EEPROM_VIEW_WRITEENABLE;
            nctLabel_CRC.Text = ZentaDex_Resource.EEPROM_SMART_CRC;
            nctLabel_MailboxInput.Text = ZentaDex_Resource.EEPROM_SMART_MBOXIN;
            nctLabel_MailboxOutput.Text = ZentaDex_Resource.EEPROM_SMART_MBOXOUT;
            nctLabel_PDI.Text = ZentaDex_Resource.EEPROM_SMART_PDI;
            nctLabel_ProductCode.Text = ZentaDex_Resource.EEPROM_SMART_PRODUCT;
            nctLabel_Protocols.Text = ZentaDex_Resource.EEPROM_SMART_PROTOCOLS;
            nctLabel_Revision.Text = ZentaDex_Resource.EEPROM_SMART_REVISION;
            nctLabel_Serial.Text = ZentaDex_Resource.EEPROM_SMART_SERIAL;
            nctLabel_StationAlias.Text = ZentaDex_Resource.EEPROM_SMART_STATIONADDR;
            nctLabel_VendorId.Text = ZentaDex_Resource.EEPROM_SMART_VENDOR;
            nctButton_Close.Text = ZentaDex_Resource.EEPROM_SMART_CLOSEWINDOW;
            nctButton_WriteToEEPROM.Text = ZentaDex_Resource.EEPROM_SMART_WRITETOEEPROM;

            // Starts fully read-only. controlsDisable covers the value boxes, the protocol and
            // flag boxes and the write button, and the lines below keep only the write-enable box
            // usable and unticked.
            controlsDisable();
            checkBox_WriteEnable.Enabled = true;
            checkBox_WriteEnable.Checked = false;
            nctButton_WriteToEEPROM.Enabled = false;

            // Only these five boxes get AllEnabled. The PDI control, configuration, extended and
            // pulse boxes, which controlsEnable also unlocks, keep the designer value false.
            textBox_Vendor.AllEnabled = true;
            textBox_ProductCode.AllEnabled = true;
            textBox_Revision.AllEnabled = true;
            textBox_Serial.AllEnabled = true;
            textBox_StationAlias.AllEnabled = true;

            SetMyFormStyle();
        }

        /// <summary>
        /// Must be called after DataArray is set, because arrayToTextBox decodes whatever dataArray
        /// holds at that moment, which is the constructor's 64-byte array if it was never set.
        /// Setting the write-enable box afterwards fires its change handler only when the value
        /// changes, so passing false on a fresh form leaves it locked as the constructor set it.
        /// </summary>
        public void Init(bool wrEnabled)
        {
                arrayToTextBox();
                checkBox_WriteEnable.Checked = wrEnabled;
        }

        /// <summary>
        /// Copies the form's foreground and background colours to the panel and to each child
        /// label, box and check box, and gives both buttons the display's active colour set. Layout
        /// is suspended so the many property changes are applied in one pass.
        /// </summary>
        private void SetMyFormStyle()
        {
            SuspendLayout();

            nctButton_Close.SetColors(CalraDor.Display.ColorActiveBack, CalraDor.Display.ColorActiveText, CalraDor.Display.ColorActiveBorder, CalraDor.Display.ColorSelectedText);
            nctButton_WriteToEEPROM.SetColors(CalraDor.Display.ColorActiveBack, CalraDor.Display.ColorActiveText, CalraDor.Display.ColorActiveBorder, CalraDor.Display.ColorSelectedText);
            nctPanel1.ForeColor = ForeColor;
            nctPanel1.BackColor = BackColor;
            checkBox_DC.ForeColor = ForeColor; checkBox_DC.BackColor = BackColor;
            checkBox_HEX.ForeColor = ForeColor; checkBox_HEX.BackColor = BackColor;
            checkBox_StateEmulation.ForeColor = ForeColor; checkBox_StateEmulation.BackColor = BackColor;
            checkBox_SYNC0_Enabled.ForeColor = ForeColor; checkBox_SYNC0_Enabled.BackColor = BackColor;
            checkBox_SYNC0_PDIIRQ.ForeColor = ForeColor; checkBox_SYNC0_PDIIRQ.BackColor = BackColor;
            checkBox_SYNC1_Enabled.ForeColor = ForeColor; checkBox_SYNC1_Enabled.BackColor = BackColor;
            checkBox_SYNC1_PDIIRQ.ForeColor = ForeColor; checkBox_SYNC1_PDIIRQ.BackColor = BackColor;
            checkBox_WriteEnable.ForeColor = ForeColor; checkBox_WriteEnable.BackColor = BackColor;
            checkBox_AoE.ForeColor = ForeColor; checkBox_AoE.BackColor = BackColor;
            checkBox_CoE.ForeColor = ForeColor; checkBox_CoE.BackColor = BackColor;
            checkBox_EoE.ForeColor = ForeColor; checkBox_EoE.BackColor = BackColor;
            checkBox_FoE.ForeColor = ForeColor; checkBox_FoE.BackColor = BackColor;
            checkBox_SoE.ForeColor = ForeColor; checkBox_SoE.BackColor = BackColor;
            checkBox_VoE.ForeColor = ForeColor; checkBox_VoE.BackColor = BackColor;
            nctLabel_CRC.ForeColor = ForeColor; nctLabel_CRC.BackColor = BackColor;
            nctLabel_Protocols.ForeColor = ForeColor; nctLabel_Protocols.BackColor = BackColor;
            nctLabel_MailboxInput.ForeColor = ForeColor; nctLabel_MailboxInput.BackColor = BackColor;
            nctLabel_MailboxOutput.ForeColor = ForeColor; nctLabel_MailboxOutput.BackColor = BackColor;
            nctLabel_PDI.ForeColor = ForeColor; nctLabel_PDI.BackColor = BackColor;
            nctLabel_ProductCode.ForeColor = ForeColor; nctLabel_ProductCode.BackColor = BackColor;
            nctLabel_Revision.ForeColor = ForeColor; nctLabel_Revision.BackColor = BackColor;
            nctLabel_Serial.ForeColor = ForeColor; nctLabel_Serial.BackColor = BackColor;
            nctLabel_StationAlias.ForeColor = ForeColor; nctLabel_StationAlias.BackColor = BackColor;
            nctLabel_VendorId.ForeColor = ForeColor; nctLabel_VendorId.BackColor = BackColor;
            nctLabel_Protocols.ForeColor = ForeColor; nctLabel_Protocols.BackColor = BackColor;
            nctLabel_BootMbInput.ForeColor = ForeColor; nctLabel_BootMbInput.BackColor = BackColor;
            nctLabel_BootMbOutput.ForeColor = ForeColor; nctLabel_BootMbOutput.BackColor = BackColor;
            nctLabel_PulseLength.ForeColor = ForeColor; nctLabel_PulseLength.BackColor = BackColor;
            nctLabel_PDIExtended.ForeColor = ForeColor; nctLabel_PDIExtended.BackColor = BackColor;
            nctLabel_PDIConfiguration.ForeColor = ForeColor; nctLabel_PDIConfiguration.BackColor = BackColor;
            nctLabel_PDIControl.ForeColor = ForeColor; nctLabel_PDIControl.BackColor = BackColor;
            textBox_CRC.ForeColor = ForeColor; textBox_CRC.BackColor = BackColor;
            textBox_Mbox_In.ForeColor = ForeColor; textBox_Mbox_In.BackColor = BackColor;
            textBox_Mbox_Out.ForeColor = ForeColor; textBox_Mbox_Out.BackColor = BackColor;
            textBox_PDIInterface.ForeColor = ForeColor; textBox_PDIInterface.BackColor = BackColor;
            textBox_ProductCode.ForeColor = ForeColor; textBox_ProductCode.BackColor = BackColor;
            textBox_Protocols.ForeColor = ForeColor; textBox_Protocols.BackColor = BackColor;
            textBox_Revision.ForeColor = ForeColor; textBox_Revision.BackColor = BackColor;
            textBox_Serial.ForeColor = ForeColor; textBox_Serial.BackColor = BackColor;
            textBox_StationAlias.ForeColor = ForeColor; textBox_StationAlias.BackColor = BackColor;
            textBox_Vendor.ForeColor = ForeColor; textBox_Vendor.BackColor = BackColor;
            textBox_Boot_Out.ForeColor = ForeColor; textBox_Boot_Out.BackColor = BackColor;
            textBox_Boot_In.ForeColor = ForeColor; textBox_Boot_In.BackColor = BackColor;
            textBox_PulseLength.ForeColor = ForeColor; textBox_PulseLength.BackColor = BackColor;
            textBox_PDIExtended.ForeColor = ForeColor; textBox_PDIExtended.BackColor = BackColor;
            textBox_PDIConfiguration.ForeColor = ForeColor; textBox_PDIConfiguration.BackColor = BackColor;
            textBox_PDIControl.ForeColor = ForeColor; textBox_PDIControl.BackColor = BackColor;
     
            ResumeLayout();
        }

        /// <summary>
        /// Only forwards to the base class; the designer components are released in Dispose below.
        /// </summary>
        protected override void DisposeAll()
        {
            base.DisposeAll();
        }

		/// <summary>
		/// Unlocks the identity, station alias and PDI/pulse boxes, the six protocol boxes and the
		/// write button, which are exactly the controls textboxToArray reads. The mailbox, boot,
		/// CRC, PDI interface and summary boxes and the DC, SYNC and state emulation boxes stay
		/// disabled.
		/// </summary>
		private void controlsEnable()
		{
            textBox_ProductCode.Enabled = true;
            textBox_Revision.Enabled = true;
            textBox_Serial.Enabled = true;
            textBox_StationAlias.Enabled = true;
            textBox_Vendor.Enabled = true;
            textBox_PDIConfiguration.Enabled = true;
            textBox_PDIControl.Enabled = true;
            textBox_PDIExtended.Enabled = true;
            textBox_PulseLength.Enabled = true;

            checkBox_AoE.Enabled = true;
            checkBox_CoE.Enabled = true;
            checkBox_EoE.Enabled = true;
            checkBox_FoE.Enabled = true;
            checkBox_SoE.Enabled = true;
            checkBox_VoE.Enabled = true;
            nctButton_WriteToEEPROM.Enabled = true;
        }

		/// <summary>
		/// Locks every value box, the protocol and flag check boxes and the write button.
		/// checkBox_HEX and checkBox_WriteEnable are not touched, so hex toggling and unlocking
		/// stay available.
		/// </summary>
		private void controlsDisable()
		{
            textBox_CRC.Enabled = false;
            textBox_Mbox_In.Enabled = false;
            textBox_Mbox_Out.Enabled = false;
            textBox_PDIInterface.Enabled = false;
            textBox_ProductCode.Enabled = false;
            textBox_Revision.Enabled = false;
            textBox_Serial.Enabled = false;
            textBox_StationAlias.Enabled = false;
            textBox_Vendor.Enabled = false;
            textBox_Protocols.Enabled = false;
            textBox_Boot_Out.Enabled = false;
            textBox_Boot_In.Enabled = false;
            textBox_PDIConfiguration.Enabled = false;
            textBox_PDIControl.Enabled = false;
            textBox_PDIExtended.Enabled = false;
            textBox_PulseLength.Enabled = false;

            checkBox_AoE.Enabled = false;
            checkBox_CoE.Enabled = false;
            checkBox_EoE.Enabled = false;
            checkBox_FoE.Enabled = false;
            checkBox_SoE.Enabled = false;
            checkBox_VoE.Enabled = false;

            checkBox_DC.Enabled = false;
            checkBox_StateEmulation.Enabled = false;
            checkBox_SYNC0_Enabled.Enabled = false;
            checkBox_SYNC0_PDIIRQ.Enabled = false;
            checkBox_SYNC1_Enabled.Enabled = false;
            checkBox_SYNC1_PDIIRQ.Enabled = false;

            nctButton_WriteToEEPROM.Enabled = false;
        }

        /// <summary>
        /// Writes dataArray into the controls as decimal text using BitConverter, which reads in
        /// the machine's byte order (little-endian on the usual platforms). The last step ticks
        /// checkBox_HEX so that its handler converts the text to hex.
        /// </summary>
        private void arrayToTextBox()
        {
            try
            {
                // The computed checksum is compared with the single byte at offset 14, while the
                // CRC box below shows the 16-bit value read from offsets 14 and 15.
                crcOk = EcatEepromHexView.EcatEepromCRC(dataArray) == dataArray[14];

                // Decimal number followed by a space and a parenthesised OK or error text. The hex
                // handler cuts the number off at the first space, so the suffix must stay after a
                // space.
                textBox_CRC.Text = BitConverter.ToUInt16(dataArray, 14).ToString();
                if (!crcOk)
                {
                    // The CRC label is set to the error colour here and in the hex handler, and
                    // nothing in this form sets it back.
                    nctLabel_CRC.BackColor = CalraDor.Display.ColorError;
                    textBox_CRC.Text += " (" + CommonText.TextError + ")";
                }
                else textBox_CRC.Text += " (" + CommonText.TextMenuOk + ")";

                // Each mailbox and boot box shows two 16-bit values joined by '/'. For example,
                // bytes 48 to 51 holding 0x1000 and 0x0080 give "4096/128"; the hex handler splits
                // on that slash.
                textBox_Mbox_Out.Text = BitConverter.ToUInt16(dataArray, 48).ToString() + "/" + BitConverter.ToUInt16(dataArray, 50).ToString();
                textBox_Mbox_In.Text = BitConverter.ToUInt16(dataArray, 52).ToString() + "/" + BitConverter.ToUInt16(dataArray, 54).ToString();
  
                textBox_Boot_Out.Text = BitConverter.ToUInt16(dataArray, 40).ToString() + "/" + BitConverter.ToUInt16(dataArray, 42).ToString();
                textBox_Boot_In.Text = BitConverter.ToUInt16(dataArray, 44).ToString() + "/" + BitConverter.ToUInt16(dataArray, 46).ToString();
                
                // The PDI name comes from the byte at offset 0 and is shown only when the checksum
                // matched; otherwise the box shows "-".
                textBox_PDIInterface.Text = crcOk ? PDIText(dataArray[0]) : "-";
                textBox_ProductCode.Text = BitConverter.ToUInt32(dataArray, 20).ToString();
                textBox_Revision.Text = BitConverter.ToUInt32(dataArray, 24).ToString();
                textBox_Serial.Text = BitConverter.ToUInt32(dataArray, 28).ToString();
                // The station alias is 16 bits from offsets 8 and 9, and the four identity values
                // are 32 bits each from offsets 16 to 31.
                textBox_StationAlias.Text = BitConverter.ToUInt16(dataArray, 8).ToString();
                textBox_Vendor.Text = BitConverter.ToUInt32(dataArray, 16).ToString();

                textBox_PDIConfiguration.Text = BitConverter.ToUInt16(dataArray, 2).ToString();
                textBox_PDIControl.Text = BitConverter.ToUInt16(dataArray, 0).ToString();
                textBox_PDIExtended.Text = BitConverter.ToUInt16(dataArray, 6).ToString();
                // The stored value counts in 10 ns steps, so a stored 25 is shown as "250 ns", and
                // textboxToArray divides by 10 again. The hex handler does not touch this box.
                textBox_PulseLength.Text = (10*BitConverter.ToUInt16(dataArray, 4)).ToString() + " ns";

                // fillProtocolBox sets the six protocol boxes and the summary text from byte 56 in
                // one step.
                fillProtocolBox(dataArray[56]);
                // These flags are single bits of bytes 1 and 3. They are display only, because
                // controlsEnable never enables these boxes and textboxToArray never reads them.
                checkBox_DC.Checked = (dataArray[1] & 0x04) > 0;
                checkBox_StateEmulation.Checked = (dataArray[1] & 0x01) > 0;
                checkBox_SYNC0_Enabled.Checked = (dataArray[3] & 0x04) > 0;
                checkBox_SYNC0_PDIIRQ.Checked = (dataArray[3] & 0x08) > 0;
                checkBox_SYNC1_Enabled.Checked = (dataArray[3] & 0x40) > 0;
                checkBox_SYNC1_PDIIRQ.Checked = (dataArray[3] & 0x80) > 0;

                // On the first call the box changes from unticked to ticked, so its handler
                // converts the decimal text just written into hex. If the box is already ticked,
                // no change event fires and the decimal text stays.
                checkBox_HEX.Checked = true;
            }
            catch(Exception x)
            {
                // On any read or format error, the form shows the exception message and closes
                // itself with Cancel.
                VELRETORMessageBox.Show(this, CommonText.TextError + ": " + x.Message);
                DialogResult = DialogResult.Cancel;
                this.CloseItReally();
            }
        }

        /// <summary>
        /// Parses the editable boxes back into dataArray at the offsets arrayToTextBox read them
        /// from, then rewrites the checksum byte. A box containing 'x' or 'X' is parsed as hex
        /// after its first two characters, so "0x0000ABCD" becomes 0xABCD; any other text is parsed
        /// as decimal. A parse or overflow error throws out to the write button handler, possibly
        /// after some fields have already been copied into dataArray.
        /// </summary>
        private void textboxToArray()
        {
            //Vendor
            Array.Copy(BitConverter.GetBytes(textBox_Vendor.Text.IndexOf("x") > -1 || textBox_Vendor.Text.IndexOf("X") > -1 ? 
                       Convert.ToUInt32(textBox_Vendor.Text.Substring(2),16) : Convert.ToUInt32(textBox_Vendor.Text)), 0, dataArray, 16, 4);
            //Product
            Array.Copy(BitConverter.GetBytes(textBox_ProductCode.Text.IndexOf("x") > -1 || textBox_ProductCode.Text.IndexOf("X") > -1 ? 
                        Convert.ToUInt32(textBox_ProductCode.Text.Substring(2),16) : Convert.ToUInt32(textBox_ProductCode.Text)), 0, dataArray, 20, 4);
            // Revision and serial follow the same rule as vendor and product, each 32 bits, copied
            // to offsets 24 and 28.
            Array.Copy(BitConverter.GetBytes(textBox_Revision.Text.IndexOf("x") > -1 || textBox_Revision.Text.IndexOf("X") > -1 ? 
                        Convert.ToUInt32(textBox_Revision.Text.Substring(2),16) : Convert.ToUInt32(textBox_Revision.Text)), 0, dataArray, 24, 4);
            Array.Copy(BitConverter.GetBytes(textBox_Serial.Text.IndexOf("x") > -1 || textBox_Serial.Text.IndexOf("X") > -1 ? 
                        Convert.ToUInt32(textBox_Serial.Text.Substring(2),16) : Convert.ToUInt32(textBox_Serial.Text)), 0, dataArray, 28, 4);

            // Selfview config
            Array.Copy(BitConverter.GetBytes(textBox_PDIControl.Text.IndexOf("x") > -1 || textBox_PDIControl.Text.IndexOf("X") > -1 ? 
                       Convert.ToUInt16(textBox_PDIControl.Text.Substring(2),16) : Convert.ToUInt16(textBox_PDIControl.Text)), 0, dataArray, 0, 2);
            // The three PDI words are parsed as 16-bit values, so a value above 65535 throws
            // OverflowException.
            Array.Copy(BitConverter.GetBytes(textBox_PDIConfiguration.Text.IndexOf("x") > -1 || textBox_PDIConfiguration.Text.IndexOf("X") > -1 ? 
                        Convert.ToUInt16(textBox_PDIConfiguration.Text.Substring(2),16) : Convert.ToUInt16(textBox_PDIConfiguration.Text)), 0, dataArray, 2, 2);
            Array.Copy(BitConverter.GetBytes(textBox_PDIExtended.Text.IndexOf("x") > -1 || textBox_PDIExtended.Text.IndexOf("X") > -1 ? 
                        Convert.ToUInt16(textBox_PDIExtended.Text.Substring(2),16) : Convert.ToUInt16(textBox_PDIExtended.Text)), 0, dataArray, 6, 2);
            // Upper-casing lets "ns" or "NS" be found. "250 ns" becomes "250 NS", the part before
            // "NS" is "250 ", which parses because the integer parse allows surrounding spaces,
            // and 250/10 = 25 is stored. Integer division drops the remainder, so "255 ns" also
            // stores 25.
            string pulse = textBox_PulseLength.Text.ToUpper();
            // GetBytes on the uint quotient yields four bytes, and only the first two are copied
            // to offsets 4 and 5.
            Array.Copy(BitConverter.GetBytes((pulse.IndexOf("NS") > -1 ? Convert.ToUInt32(pulse.Substring(0, pulse.IndexOf("NS"))) : Convert.ToUInt16(pulse))/10u), 0, dataArray,4, 2);
            Array.Copy(BitConverter.GetBytes(textBox_StationAlias.Text.IndexOf("x") > -1 || textBox_StationAlias.Text.IndexOf("X") > -1 ? 
                        Convert.ToUInt16(textBox_StationAlias.Text.Substring(2),16) : Convert.ToUInt16(textBox_StationAlias.Text)), 0, dataArray, 8, 2);
            // Uses the same bit layout as fillProtocolBox and ProtocolText: AoE 0x01, EoE 0x02,
            // CoE 0x04, FoE 0x08, SoE 0x10, VoE 0x20. For example, CoE and FoE ticked give 0x0C.
            UInt32 protByte = (byte)((checkBox_AoE.Checked?0x01 : 0x0) | (checkBox_EoE.Checked?0x02 : 0x0) | (checkBox_CoE.Checked?0x04 : 0x0) | (checkBox_FoE.Checked?0x08 : 0x0) | (checkBox_SoE.Checked?0x10 : 0x0) | (checkBox_VoE.Checked?0x20 : 0x0));
            dataArray[56] = (byte)protByte;
            // Must stay last so that the checksum covers every byte written above.
            dataArray[14] = EcatEepromHexView.EcatEepromCRC(dataArray);
        }

        /// <summary>
        /// Converts the shown numbers in place between decimal and 0x-prefixed hex, assuming each
        /// box holds the other format: ticking expects decimal text and unticking expects hex. A
        /// box whose text is not in the expected format throws, and the catch closes the form with
        /// Cancel.
        /// </summary>
        private void checkBox_HEX_CheckStateChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (checkBox_HEX.Checked)
                {
                    // Cuts the status suffix at the first space, reformats the number with four
                    // hex digits, then adds the suffix again from crcOk, so "4660 (…)" becomes
                    // "0x1234 (…)".
                    textBox_CRC.Text = textBox_CRC.Text.Substring(0, textBox_CRC.Text.IndexOf(" "));
                    textBox_CRC.Text = "0x" + Convert.ToUInt16(textBox_CRC.Text).ToString("X4");
                    if (!crcOk)
                    {
                        nctLabel_CRC.BackColor = CalraDor.Display.ColorError;
                        textBox_CRC.Text += " (" + CommonText.TextError + ")";
                    }
                    else textBox_CRC.Text += " (" + CommonText.TextMenuOk + ")";

                    // Each half of the slash pair is reformatted separately, so "4096/128" becomes
                    // "0x1000/0x0080".
                    textBox_Mbox_Out.Text = "0x" + Convert.ToUInt16(textBox_Mbox_Out.Text.Substring(0, textBox_Mbox_Out.Text.IndexOf("/"))).ToString("X4") +
                        "/0x" + Convert.ToUInt16(textBox_Mbox_Out.Text.Substring(textBox_Mbox_Out.Text.IndexOf("/") + 1)).ToString("X4");
                    textBox_Mbox_In.Text = "0x" + Convert.ToUInt16(textBox_Mbox_In.Text.Substring(0, textBox_Mbox_In.Text.IndexOf("/"))).ToString("X4") +
                        "/0x" + Convert.ToUInt16(textBox_Mbox_In.Text.Substring(textBox_Mbox_In.Text.IndexOf("/") + 1)).ToString("X4");

                    textBox_Boot_Out.Text = "0x" + Convert.ToUInt16(textBox_Boot_Out.Text.Substring(0, textBox_Boot_Out.Text.IndexOf("/"))).ToString("X4") +
                        "/0x" + Convert.ToUInt16(textBox_Boot_Out.Text.Substring(textBox_Boot_Out.Text.IndexOf("/") + 1)).ToString("X4");
                    textBox_Boot_In.Text = "0x" + Convert.ToUInt16(textBox_Boot_In.Text.Substring(0, textBox_Boot_In.Text.IndexOf("/"))).ToString("X4") +
                        "/0x" + Convert.ToUInt16(textBox_Boot_In.Text.Substring(textBox_Boot_In.Text.IndexOf("/") + 1)).ToString("X4");

                    // 32-bit values get eight hex digits and 16-bit values four. A value of 1
                    // becomes "0x00000001" in the vendor box but "0x0001" in the station alias
                    // box.
                    textBox_ProductCode.Text = "0x" + Convert.ToUInt32(textBox_ProductCode.Text).ToString("X8");
                    textBox_Revision.Text = "0x" + Convert.ToUInt32(textBox_Revision.Text).ToString("X8");
                    textBox_StationAlias.Text = "0x" + Convert.ToUInt16(textBox_StationAlias.Text).ToString("X4");
                    textBox_Vendor.Text = "0x" + Convert.ToUInt32(textBox_Vendor.Text).ToString("X8");

                    textBox_PDIControl.Text = "0x" + Convert.ToUInt16(textBox_PDIControl.Text).ToString("X4");
                    textBox_PDIConfiguration.Text = "0x" + Convert.ToUInt16(textBox_PDIConfiguration.Text).ToString("X4");
                    textBox_PDIExtended.Text = "0x" + Convert.ToUInt16(textBox_PDIExtended.Text).ToString("X4");
                }
                else
                {
                    // On the reverse path, the "0x" prefix is skipped and the text stops before
                    // the space, so "0x1234 (…)" yields "1234", which parses as hex to 4660.
                    textBox_CRC.Text = textBox_CRC.Text.Substring(2, textBox_CRC.Text.IndexOf(" ") - 2);
                    textBox_CRC.Text = Convert.ToUInt16(textBox_CRC.Text, 16).ToString();
                    if (!crcOk)
                    {
                        nctLabel_CRC.BackColor = CalraDor.Display.ColorError;
                        textBox_CRC.Text += " (" + CommonText.TextError + ")";
                    }
                    else textBox_CRC.Text += " (" + CommonText.TextMenuOk + ")";

                    // The second value starts three characters after the slash, skipping "/0x", so
                    // "0x1000/0x0080" gives 4096 and 128.
                    textBox_Mbox_Out.Text = Convert.ToUInt16(textBox_Mbox_Out.Text.Substring(2, textBox_Mbox_Out.Text.IndexOf("/") - 2), 16).ToString() +
                        "/" + Convert.ToUInt16(textBox_Mbox_Out.Text.Substring(textBox_Mbox_Out.Text.IndexOf("/") + 3), 16).ToString();
                    textBox_Mbox_In.Text = Convert.ToUInt16(textBox_Mbox_In.Text.Substring(2, textBox_Mbox_In.Text.IndexOf("/") - 2), 16).ToString() +
                        "/" + Convert.ToUInt16(textBox_Mbox_In.Text.Substring(textBox_Mbox_In.Text.IndexOf("/") + 3), 16).ToString();

                    textBox_Boot_Out.Text = Convert.ToUInt16(textBox_Boot_Out.Text.Substring(2, textBox_Boot_Out.Text.IndexOf("/") - 2), 16).ToString() +
                        "/" + Convert.ToUInt16(textBox_Boot_Out.Text.Substring(textBox_Boot_Out.Text.IndexOf("/") + 3), 16).ToString();
                    textBox_Boot_In.Text = Convert.ToUInt16(textBox_Boot_In.Text.Substring(2, textBox_Boot_In.Text.IndexOf("/") - 2), 16).ToString() +
                        "/" + Convert.ToUInt16(textBox_Boot_In.Text.Substring(textBox_Boot_In.Text.IndexOf("/") + 3), 16).ToString();

                    // Convert with base 16 accepts a leading "0x", so the whole box text can be
                    // passed unchanged.
                    textBox_ProductCode.Text = Convert.ToUInt32(textBox_ProductCode.Text, 16).ToString();
                    textBox_Revision.Text = Convert.ToUInt32(textBox_Revision.Text, 16).ToString();
                    textBox_StationAlias.Text = Convert.ToUInt16(textBox_StationAlias.Text, 16).ToString();
                    textBox_Vendor.Text = Convert.ToUInt32(textBox_Vendor.Text, 16).ToString();

                    textBox_PDIControl.Text = Convert.ToUInt16(textBox_PDIControl.Text, 16).ToString();
                    textBox_PDIConfiguration.Text = Convert.ToUInt16(textBox_PDIConfiguration.Text, 16).ToString();
                    textBox_PDIExtended.Text = Convert.ToUInt16(textBox_PDIExtended.Text, 16).ToString();
                }
            }
            catch (Exception x)
            {
                VELRETORMessageBox.Show(this, CommonText.TextError + ": " + x.Message);
                DialogResult = DialogResult.Cancel;
                this.CloseItReally();
            }
        }

        /// <summary>
        /// Unlocks the editable controls when ticked and locks everything again when unticked. It
        /// fires both on user clicks and on the assignment in Init.
        /// </summary>
        private void checkBox_WriteEnable_CheckStateChanged(object sender, System.EventArgs e)
        {
            if (checkBox_WriteEnable.Checked) controlsEnable();
            else controlsDisable();
        }

        /// <summary>
        /// Maps a PDI type code to a fixed display name. Several codes share a name, and codes not
        /// listed, such as 6 or 13, return "Reserved".
        /// </summary>
        private string PDIText(byte pdi)
        {
            if (pdi == 0x00) return "No PDI";
            if ((pdi == 1) || (pdi == 2) || (pdi == 3) || (pdi == 4)) return "Digital I/O";
            if (pdi == 5) return "SPI";
            if (pdi == 7) return "ECAT Bridge";
            if (pdi == 8) return "Asynch. 16 bit";
            if (pdi == 9) return "Asynch. 8 bit";
            if (pdi == 10) return "Synch. 16 bit";
            if (pdi == 11) return "Synch. 8 bit";
            if (pdi == 12) return "Asynch. 16 bit";
            if ((pdi == 17) || (pdi == 18) || (pdi == 19) || (pdi == 20)) return "Digital I/O";
            if (pdi == 128) return "On-chip bus";
            return "Reserved";
        }

        /// <summary>
        /// Builds a space-separated list of protocol names from the six low bits in a fixed order;
        /// for example, 0x05 gives "AoE CoE". Higher bits are ignored, and no set bit gives "N/A".
        /// </summary>
        private string ProtocolText(UInt16 protocol)
        {
            string pstr = "";
            if ((protocol & 0x1)>0) pstr = "AoE";
            if ((protocol & 0x2) > 0) pstr += (pstr == "" ? "":" ") + "EoE";
            if ((protocol & 0x4) > 0) pstr += (pstr == "" ? "" : " ") + "CoE";
            if ((protocol & 0x8) > 0) pstr += (pstr == "" ? "" : " ") + "FoE";
            if ((protocol & 0x10) > 0) pstr += (pstr == "" ? "" : " ") + "SoE";
            if ((protocol & 0x20) > 0) pstr += (pstr == "" ? "" : " ") + "VoE";
            return pstr == "" ? "N/A" : pstr;
        }

        /// <summary>
        /// Only packs the edited fields into dataArray and closes with OK. The form itself sends
        /// nothing, so the caller must read DataArray after an OK result.
        /// </summary>
        private void nctButton_WriteToEEPROM_Click(object sender, System.EventArgs e)
        {
            try
            {
                textboxToArray();
            }
            catch
            {
                // On any parse error the user is asked whether to close. No returns and leaves the
                // form open to correct the input; Yes closes with Cancel. dataArray may already
                // hold some of the new values at this point.
                if (VELRETORMessageBox.Show(null, ZentaDex_Resource.EEPROM_SMART_ASK_ERRORCLOSE.Replace("{!}", "\n"), CommonText.TextError,
                                        VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1) == VELRETORDialogResult.No)
                    return;
                else
                {
                    DialogResult = DialogResult.Cancel;
                    CloseItReally();
                    return;
                }
            }

            DialogResult = DialogResult.OK;
            this.CloseItReally();
        }

        /// <summary>
        /// Closes with Cancel. dataArray keeps whatever Init decoded, because nothing here writes
        /// to it.
        /// </summary>
        private void nctButton_Close_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.CloseItReally();
        }

        /// <summary>
        /// The setter stores the given array itself, not a copy, so a successful write changes the
        /// caller's array. Set it before Init; otherwise the constructor's own 64-byte array is
        /// decoded.
        /// </summary>
        public byte[] DataArray
        {
            set { dataArray = value; }
            get { return dataArray; }
        }

        /// <summary>
        /// Raises fillProtBox around the six assignments, so the protocol change handler that each
        /// changed box fires does not rebuild the summary. The summary is then set once from
        /// protByte.
        /// </summary>
        private void fillProtocolBox(byte protByte)
        {
            fillProtBox = true;
            checkBox_AoE.Checked = (protByte & 0x01) == 0x01;
            checkBox_CoE.Checked = (protByte & 0x04) == 0x04;
            checkBox_EoE.Checked = (protByte & 0x02) == 0x02;
            checkBox_FoE.Checked = (protByte & 0x08) == 0x08;
            checkBox_SoE.Checked = (protByte & 0x10) == 0x10;
            checkBox_VoE.Checked = (protByte & 0x20) == 0x20;

            textBox_Protocols.Text = ProtocolText(protByte);

            fillProtBox = false;
        }

        /// <summary>
        /// Shared handler for the six protocol boxes. Outside fillProtocolBox, it rebuilds the
        /// summary text from the current box states, using the same bit values as textboxToArray.
        /// </summary>
        private void checkBox_Protocol_CheckStateChanged(object sender, EventArgs e)
        {
            if (!fillProtBox)
            {
                byte AskiiByte = (byte)((checkBox_AoE.Checked ? 0x01 : 0x0) | (checkBox_EoE.Checked ? 0x02 : 0x0) | (checkBox_CoE.Checked ? 0x04 : 0x0) |
                      (checkBox_FoE.Checked ? 0x08 : 0x0) | (checkBox_SoE.Checked ? 0x10 : 0x0) | (checkBox_VoE.Checked ? 0x20 : 0x0));
                textBox_Protocols.Text = ProtocolText(AskiiByte);
            }
        }

        #region Code generated by the Component Designer
        /// <summary>
        /// Releases the designer container when managed resources are being disposed, then calls
        /// the base implementation.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.nctPanel1 = new VELRETORPanel(this.components);
            this.textBox_PulseLength = new TelmeDor.NumericTextBox();
            this.textBox_PDIExtended = new TelmeDor.NumericTextBox();
            this.textBox_PDIConfiguration = new TelmeDor.NumericTextBox();
            this.textBox_PDIControl = new TelmeDor.NumericTextBox();
            this.nctLabel_PDIExtended = new TelmeDor.VELRETORLabel();
            this.nctLabel_PulseLength = new TelmeDor.VELRETORLabel();
            this.nctLabel_PDIConfiguration = new TelmeDor.VELRETORLabel();
            this.nctLabel_PDIControl = new TelmeDor.VELRETORLabel();
            this.textBox_Boot_Out = new TelmeDor.NumericTextBox();
            this.textBox_Boot_In = new TelmeDor.NumericTextBox();
            this.nctLabel_BootMbOutput = new TelmeDor.VELRETORLabel();
            this.nctLabel_BootMbInput = new TelmeDor.VELRETORLabel();
            this.checkBox_FoE = new System.Windows.Forms.CheckBox();
            this.checkBox_VoE = new System.Windows.Forms.CheckBox();
            this.checkBox_CoE = new System.Windows.Forms.CheckBox();
            this.checkBox_SoE = new System.Windows.Forms.CheckBox();
            this.checkBox_EoE = new System.Windows.Forms.CheckBox();
            this.checkBox_AoE = new System.Windows.Forms.CheckBox();
            this.checkBox_DC = new System.Windows.Forms.CheckBox();
            this.checkBox_WriteEnable = new System.Windows.Forms.CheckBox();
            this.textBox_Protocols = new TelmeDor.NumericTextBox();
            this.textBox_CRC = new TelmeDor.NumericTextBox();
            this.checkBox_StateEmulation = new System.Windows.Forms.CheckBox();
            this.textBox_Mbox_Out = new TelmeDor.NumericTextBox();
            this.checkBox_SYNC1_Enabled = new System.Windows.Forms.CheckBox();
            this.checkBox_SYNC0_PDIIRQ = new System.Windows.Forms.CheckBox();
            this.checkBox_SYNC0_Enabled = new System.Windows.Forms.CheckBox();
            this.textBox_PDIInterface = new TelmeDor.NumericTextBox();
            this.textBox_Mbox_In = new TelmeDor.NumericTextBox();
            this.textBox_StationAlias = new TelmeDor.NumericTextBox();
            this.textBox_Serial = new TelmeDor.NumericTextBox();
            this.textBox_Revision = new TelmeDor.NumericTextBox();
            this.textBox_ProductCode = new TelmeDor.NumericTextBox();
            this.textBox_Vendor = new TelmeDor.NumericTextBox();
            this.nctButton_Close = new TelmeDor.VELRETORButton();
            this.nctButton_WriteToEEPROM = new TelmeDor.VELRETORButton();
            this.checkBox_HEX = new System.Windows.Forms.CheckBox();
            this.nctLabel_PDI = new TelmeDor.VELRETORLabel();
            this.nctLabel_StationAlias = new TelmeDor.VELRETORLabel();
            this.nctLabel_CRC = new TelmeDor.VELRETORLabel();
            this.nctLabel_MailboxOutput = new TelmeDor.VELRETORLabel();
            this.nctLabel_MailboxInput = new TelmeDor.VELRETORLabel();
            this.nctLabel_Protocols = new TelmeDor.VELRETORLabel();
            this.nctLabel_Serial = new TelmeDor.VELRETORLabel();
            this.nctLabel_Revision = new TelmeDor.VELRETORLabel();
            this.nctLabel_ProductCode = new TelmeDor.VELRETORLabel();
            this.nctLabel_VendorId = new TelmeDor.VELRETORLabel();
            this.checkBox_SYNC1_PDIIRQ = new System.Windows.Forms.CheckBox();
            this.ClientPanel.SuspendLayout();
            this.nctPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // captionBar
            // 
            this.captionBar.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.captionBar.Size = new System.Drawing.Size(449, 22);
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.nctPanel1);
            this.ClientPanel.Size = new System.Drawing.Size(449, 445);
            // 
            // nctPanel1
            // 
            this.nctPanel1.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctPanel1.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.Single;
            this.nctPanel1.Controls.Add(this.textBox_PulseLength);
            this.nctPanel1.Controls.Add(this.textBox_PDIExtended);
            this.nctPanel1.Controls.Add(this.textBox_PDIConfiguration);
            this.nctPanel1.Controls.Add(this.textBox_PDIControl);
            this.nctPanel1.Controls.Add(this.nctLabel_PDIExtended);
            this.nctPanel1.Controls.Add(this.nctLabel_PulseLength);
            this.nctPanel1.Controls.Add(this.nctLabel_PDIConfiguration);
            this.nctPanel1.Controls.Add(this.nctLabel_PDIControl);
            this.nctPanel1.Controls.Add(this.textBox_Boot_Out);
            this.nctPanel1.Controls.Add(this.textBox_Boot_In);
            this.nctPanel1.Controls.Add(this.nctLabel_BootMbOutput);
            this.nctPanel1.Controls.Add(this.nctLabel_BootMbInput);
            this.nctPanel1.Controls.Add(this.checkBox_FoE);
            this.nctPanel1.Controls.Add(this.checkBox_VoE);
            this.nctPanel1.Controls.Add(this.checkBox_CoE);
            this.nctPanel1.Controls.Add(this.checkBox_SoE);
            this.nctPanel1.Controls.Add(this.checkBox_EoE);
            this.nctPanel1.Controls.Add(this.checkBox_AoE);
            this.nctPanel1.Controls.Add(this.checkBox_DC);
            this.nctPanel1.Controls.Add(this.checkBox_WriteEnable);
            this.nctPanel1.Controls.Add(this.textBox_Protocols);
            this.nctPanel1.Controls.Add(this.textBox_CRC);
            this.nctPanel1.Controls.Add(this.checkBox_StateEmulation);
            this.nctPanel1.Controls.Add(this.textBox_Mbox_Out);
            this.nctPanel1.Controls.Add(this.checkBox_SYNC1_Enabled);
            this.nctPanel1.Controls.Add(this.checkBox_SYNC0_PDIIRQ);
            this.nctPanel1.Controls.Add(this.checkBox_SYNC0_Enabled);
            this.nctPanel1.Controls.Add(this.textBox_PDIInterface);
            this.nctPanel1.Controls.Add(this.textBox_Mbox_In);
            this.nctPanel1.Controls.Add(this.textBox_StationAlias);
            this.nctPanel1.Controls.Add(this.textBox_Serial);
            this.nctPanel1.Controls.Add(this.textBox_Revision);
            this.nctPanel1.Controls.Add(this.textBox_ProductCode);
            this.nctPanel1.Controls.Add(this.textBox_Vendor);
            this.nctPanel1.Controls.Add(this.nctButton_Close);
            this.nctPanel1.Controls.Add(this.nctButton_WriteToEEPROM);
            this.nctPanel1.Controls.Add(this.checkBox_HEX);
            this.nctPanel1.Controls.Add(this.nctLabel_PDI);
            this.nctPanel1.Controls.Add(this.nctLabel_StationAlias);
            this.nctPanel1.Controls.Add(this.nctLabel_CRC);
            this.nctPanel1.Controls.Add(this.nctLabel_MailboxOutput);
            this.nctPanel1.Controls.Add(this.nctLabel_MailboxInput);
            this.nctPanel1.Controls.Add(this.nctLabel_Protocols);
            this.nctPanel1.Controls.Add(this.nctLabel_Serial);
            this.nctPanel1.Controls.Add(this.nctLabel_Revision);
            this.nctPanel1.Controls.Add(this.nctLabel_ProductCode);
            this.nctPanel1.Controls.Add(this.nctLabel_VendorId);
            this.nctPanel1.Controls.Add(this.checkBox_SYNC1_PDIIRQ);
            this.nctPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nctPanel1.Location = new System.Drawing.Point(0, 0);
            this.nctPanel1.Name = "nctPanel1";
            this.nctPanel1.Size = new System.Drawing.Size(449, 445);
            this.nctPanel1.TabIndex = 0;
            // 
            // textBox_PulseLength
            // 
            this.textBox_PulseLength.AllEnabled = false;
            this.textBox_PulseLength.AutoBackColor = false;
            this.textBox_PulseLength.LimitValEnable = false;
            this.textBox_PulseLength.Location = new System.Drawing.Point(345, 89);
            this.textBox_PulseLength.MaxVal = 0;
            this.textBox_PulseLength.MinVal = 0;
            this.textBox_PulseLength.Name = "textBox_PulseLength";
            this.textBox_PulseLength.Size = new System.Drawing.Size(89, 20);
            this.textBox_PulseLength.TabIndex = 51;
            this.textBox_PulseLength.VisibleDecimal = true;
            this.textBox_PulseLength.VisibleHashMark = false;
            this.textBox_PulseLength.VisibleIncrement = false;
            this.textBox_PulseLength.VisibleNegative = true;
            // 
            // textBox_PDIExtended
            // 
            this.textBox_PDIExtended.AllEnabled = false;
            this.textBox_PDIExtended.AutoBackColor = false;
            this.textBox_PDIExtended.LimitValEnable = false;
            this.textBox_PDIExtended.Location = new System.Drawing.Point(345, 61);
            this.textBox_PDIExtended.MaxVal = 0;
            this.textBox_PDIExtended.MinVal = 0;
            this.textBox_PDIExtended.Name = "textBox_PDIExtended";
            this.textBox_PDIExtended.Size = new System.Drawing.Size(89, 20);
            this.textBox_PDIExtended.TabIndex = 50;
            this.textBox_PDIExtended.VisibleDecimal = true;
            this.textBox_PDIExtended.VisibleHashMark = false;
            this.textBox_PDIExtended.VisibleIncrement = false;
            this.textBox_PDIExtended.VisibleNegative = true;
            // 
            // textBox_PDIConfiguration
            // 
            this.textBox_PDIConfiguration.AllEnabled = false;
            this.textBox_PDIConfiguration.AutoBackColor = false;
            this.textBox_PDIConfiguration.LimitValEnable = false;
            this.textBox_PDIConfiguration.Location = new System.Drawing.Point(345, 33);
            this.textBox_PDIConfiguration.MaxVal = 0;
            this.textBox_PDIConfiguration.MinVal = 0;
            this.textBox_PDIConfiguration.Name = "textBox_PDIConfiguration";
            this.textBox_PDIConfiguration.Size = new System.Drawing.Size(89, 20);
            this.textBox_PDIConfiguration.TabIndex = 49;
            this.textBox_PDIConfiguration.VisibleDecimal = true;
            this.textBox_PDIConfiguration.VisibleHashMark = false;
            this.textBox_PDIConfiguration.VisibleIncrement = false;
            this.textBox_PDIConfiguration.VisibleNegative = true;
            // 
            // textBox_PDIControl
            // 
            this.textBox_PDIControl.AllEnabled = false;
            this.textBox_PDIControl.AutoBackColor = false;
            this.textBox_PDIControl.LimitValEnable = false;
            this.textBox_PDIControl.Location = new System.Drawing.Point(345, 5);
            this.textBox_PDIControl.MaxVal = 0;
            this.textBox_PDIControl.MinVal = 0;
            this.textBox_PDIControl.Name = "textBox_PDIControl";
            this.textBox_PDIControl.Size = new System.Drawing.Size(89, 20);
            this.textBox_PDIControl.TabIndex = 48;
            this.textBox_PDIControl.VisibleDecimal = true;
            this.textBox_PDIControl.VisibleHashMark = false;
            this.textBox_PDIControl.VisibleIncrement = false;
            this.textBox_PDIControl.VisibleNegative = true;
            // 
            // nctLabel_PDIExtended
            // 
            this.nctLabel_PDIExtended.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_PDIExtended.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.Single;
            this.nctLabel_PDIExtended.Location = new System.Drawing.Point(221, 64);
            this.nctLabel_PDIExtended.MultiLine = false;
            this.nctLabel_PDIExtended.Name = "nctLabel_PDIExtended";
            this.nctLabel_PDIExtended.ScrollEnable = false;
            this.nctLabel_PDIExtended.Size = new System.Drawing.Size(133, 16);
            this.nctLabel_PDIExtended.TabIndex = 47;
            this.nctLabel_PDIExtended.Text = "PDI Extend. (0x152)";
            this.nctLabel_PDIExtended.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_PDIExtended.TextImage = null;
            this.nctLabel_PDIExtended.TextMarquee = false;
            this.nctLabel_PDIExtended.VisibleAllText = true;
            // 
            // nctLabel_PulseLength
            // 
            this.nctLabel_PulseLength.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_PulseLength.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.Single;
            this.nctLabel_PulseLength.Location = new System.Drawing.Point(221, 92);
            this.nctLabel_PulseLength.MultiLine = false;
            this.nctLabel_PulseLength.Name = "nctLabel_PulseLength";
            this.nctLabel_PulseLength.ScrollEnable = false;
            this.nctLabel_PulseLength.Size = new System.Drawing.Size(133, 16);
            this.nctLabel_PulseLength.TabIndex = 46;
            this.nctLabel_PulseLength.Text = "Pulse Length (0x982)";
            this.nctLabel_PulseLength.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_PulseLength.TextImage = null;
            this.nctLabel_PulseLength.TextMarquee = false;
            this.nctLabel_PulseLength.VisibleAllText = true;
            // 
            // nctLabel_PDIConfiguration
            // 
            this.nctLabel_PDIConfiguration.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_PDIConfiguration.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.Single;
            this.nctLabel_PDIConfiguration.Location = new System.Drawing.Point(221, 36);
            this.nctLabel_PDIConfiguration.MultiLine = false;
            this.nctLabel_PDIConfiguration.Name = "nctLabel_PDIConfiguration";
            this.nctLabel_PDIConfiguration.ScrollEnable = false;
            this.nctLabel_PDIConfiguration.Size = new System.Drawing.Size(149, 16);
            this.nctLabel_PDIConfiguration.TabIndex = 45;
            this.nctLabel_PDIConfiguration.Text = "PDI Config. (0x150)";
            this.nctLabel_PDIConfiguration.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_PDIConfiguration.TextImage = null;
            this.nctLabel_PDIConfiguration.TextMarquee = false;
            this.nctLabel_PDIConfiguration.VisibleAllText = true;
            // 
            // nctLabel_PDIControl
            // 
            this.nctLabel_PDIControl.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_PDIControl.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.Single;
            this.nctLabel_PDIControl.Location = new System.Drawing.Point(221, 8);
            this.nctLabel_PDIControl.MultiLine = false;
            this.nctLabel_PDIControl.Name = "nctLabel_PDIControl";
            this.nctLabel_PDIControl.ScrollEnable = false;
            this.nctLabel_PDIControl.Size = new System.Drawing.Size(133, 16);
            this.nctLabel_PDIControl.TabIndex = 44;
            this.nctLabel_PDIControl.Text = "PDI Control (0x140)";
            this.nctLabel_PDIControl.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_PDIControl.TextImage = null;
            this.nctLabel_PDIControl.TextMarquee = false;
            this.nctLabel_PDIControl.VisibleAllText = true;
            // 
            // textBox_Boot_Out
            // 
            this.textBox_Boot_Out.AllEnabled = false;
            this.textBox_Boot_Out.AutoBackColor = false;
            this.textBox_Boot_Out.LimitValEnable = false;
            this.textBox_Boot_Out.Location = new System.Drawing.Point(103, 214);
            this.textBox_Boot_Out.MaxVal = 0;
            this.textBox_Boot_Out.MinVal = 0;
            this.textBox_Boot_Out.Name = "textBox_Boot_Out";
            this.textBox_Boot_Out.Size = new System.Drawing.Size(89, 20);
            this.textBox_Boot_Out.TabIndex = 43;
            this.textBox_Boot_Out.VisibleDecimal = true;
            this.textBox_Boot_Out.VisibleHashMark = false;
            this.textBox_Boot_Out.VisibleIncrement = false;
            this.textBox_Boot_Out.VisibleNegative = true;
            // 
            // textBox_Boot_In
            // 
            this.textBox_Boot_In.AllEnabled = false;
            this.textBox_Boot_In.AutoBackColor = false;
            this.textBox_Boot_In.LimitValEnable = false;
            this.textBox_Boot_In.Location = new System.Drawing.Point(103, 185);
            this.textBox_Boot_In.MaxVal = 0;
            this.textBox_Boot_In.MinVal = 0;
            this.textBox_Boot_In.Name = "textBox_Boot_In";
            this.textBox_Boot_In.Size = new System.Drawing.Size(89, 20);
            this.textBox_Boot_In.TabIndex = 42;
            this.textBox_Boot_In.VisibleDecimal = true;
            this.textBox_Boot_In.VisibleHashMark = false;
            this.textBox_Boot_In.VisibleIncrement = false;
            this.textBox_Boot_In.VisibleNegative = true;
            // 
            // nctLabel_BootMbOutput
            // 
            this.nctLabel_BootMbOutput.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_BootMbOutput.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.Single;
            this.nctLabel_BootMbOutput.Location = new System.Drawing.Point(8, 220);
            this.nctLabel_BootMbOutput.MultiLine = false;
            this.nctLabel_BootMbOutput.Name = "nctLabel_BootMbOutput";
            this.nctLabel_BootMbOutput.ScrollEnable = false;
            this.nctLabel_BootMbOutput.Size = new System.Drawing.Size(95, 16);
            this.nctLabel_BootMbOutput.TabIndex = 41;
            this.nctLabel_BootMbOutput.Text = "Boot Out:";
            this.nctLabel_BootMbOutput.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_BootMbOutput.TextImage = null;
            this.nctLabel_BootMbOutput.TextMarquee = false;
            this.nctLabel_BootMbOutput.VisibleAllText = true;
            // 
            // nctLabel_BootMbInput
            // 
            this.nctLabel_BootMbInput.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_BootMbInput.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.Single;
            this.nctLabel_BootMbInput.Location = new System.Drawing.Point(8, 191);
            this.nctLabel_BootMbInput.MultiLine = false;
            this.nctLabel_BootMbInput.Name = "nctLabel_BootMbInput";
            this.nctLabel_BootMbInput.ScrollEnable = false;
            this.nctLabel_BootMbInput.Size = new System.Drawing.Size(100, 16);
            this.nctLabel_BootMbInput.TabIndex = 40;
            this.nctLabel_BootMbInput.Text = "Boot In:";
            this.nctLabel_BootMbInput.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_BootMbInput.TextImage = null;
            this.nctLabel_BootMbInput.TextMarquee = false;
            this.nctLabel_BootMbInput.VisibleAllText = true;
            // 
            // checkBox_FoE
            // 
            this.checkBox_FoE.Location = new System.Drawing.Point(331, 339);
            this.checkBox_FoE.Name = "checkBox_FoE";
            this.checkBox_FoE.Size = new System.Drawing.Size(54, 20);
            this.checkBox_FoE.TabIndex = 39;
            this.checkBox_FoE.Text = "FoE";
            this.checkBox_FoE.CheckStateChanged += new System.EventHandler(this.checkBox_Protocol_CheckStateChanged);
            // 
            // checkBox_VoE
            // 
            this.checkBox_VoE.Location = new System.Drawing.Point(278, 339);
            this.checkBox_VoE.Name = "checkBox_VoE";
            this.checkBox_VoE.Size = new System.Drawing.Size(54, 20);
            this.checkBox_VoE.TabIndex = 38;
            this.checkBox_VoE.Text = "VoE";
            this.checkBox_VoE.CheckStateChanged += new System.EventHandler(this.checkBox_Protocol_CheckStateChanged);
            // 
            // checkBox_CoE
            // 
            this.checkBox_CoE.Location = new System.Drawing.Point(223, 339);
            this.checkBox_CoE.Name = "checkBox_CoE";
            this.checkBox_CoE.Size = new System.Drawing.Size(54, 20);
            this.checkBox_CoE.TabIndex = 37;
            this.checkBox_CoE.Text = "CoE";
            this.checkBox_CoE.CheckStateChanged += new System.EventHandler(this.checkBox_Protocol_CheckStateChanged);
            // 
            // checkBox_SoE
            // 
            this.checkBox_SoE.Location = new System.Drawing.Point(331, 311);
            this.checkBox_SoE.Name = "checkBox_SoE";
            this.checkBox_SoE.Size = new System.Drawing.Size(54, 20);
            this.checkBox_SoE.TabIndex = 36;
            this.checkBox_SoE.Text = "SoE";
            this.checkBox_SoE.CheckStateChanged += new System.EventHandler(this.checkBox_Protocol_CheckStateChanged);
            // 
            // checkBox_EoE
            // 
            this.checkBox_EoE.Location = new System.Drawing.Point(278, 311);
            this.checkBox_EoE.Name = "checkBox_EoE";
            this.checkBox_EoE.Size = new System.Drawing.Size(54, 20);
            this.checkBox_EoE.TabIndex = 35;
            this.checkBox_EoE.Text = "EoE";
            this.checkBox_EoE.CheckStateChanged += new System.EventHandler(this.checkBox_Protocol_CheckStateChanged);
            // 
            // checkBox_AoE
            // 
            this.checkBox_AoE.Location = new System.Drawing.Point(223, 311);
            this.checkBox_AoE.Name = "checkBox_AoE";
            this.checkBox_AoE.Size = new System.Drawing.Size(54, 20);
            this.checkBox_AoE.TabIndex = 34;
            this.checkBox_AoE.Text = "AoE";
            this.checkBox_AoE.CheckStateChanged += new System.EventHandler(this.checkBox_Protocol_CheckStateChanged);
            // 
            // checkBox_DC
            // 
            this.checkBox_DC.Location = new System.Drawing.Point(223, 254);
            this.checkBox_DC.Name = "checkBox_DC";
            this.checkBox_DC.Size = new System.Drawing.Size(211, 20);
            this.checkBox_DC.TabIndex = 33;
            this.checkBox_DC.Text = "DC egység engedély";
            // 
            // checkBox_WriteEnable
            // 
            this.checkBox_WriteEnable.Location = new System.Drawing.Point(126, 378);
            this.checkBox_WriteEnable.Name = "checkBox_WriteEnable";
            this.checkBox_WriteEnable.Size = new System.Drawing.Size(169, 20);
            this.checkBox_WriteEnable.TabIndex = 32;
            this.checkBox_WriteEnable.Text = "Write Enable";
            this.checkBox_WriteEnable.CheckStateChanged += new System.EventHandler(this.checkBox_WriteEnable_CheckStateChanged);
            // 
            // textBox_Protocols
            // 
            this.textBox_Protocols.AllEnabled = false;
            this.textBox_Protocols.AutoBackColor = false;
            this.textBox_Protocols.LimitValEnable = false;
            this.textBox_Protocols.Location = new System.Drawing.Point(103, 338);
            this.textBox_Protocols.MaxVal = 0;
            this.textBox_Protocols.MinVal = 0;
            this.textBox_Protocols.Name = "textBox_Protocols";
            this.textBox_Protocols.Size = new System.Drawing.Size(89, 20);
            this.textBox_Protocols.TabIndex = 31;
            this.textBox_Protocols.VisibleDecimal = true;
            this.textBox_Protocols.VisibleHashMark = false;
            this.textBox_Protocols.VisibleIncrement = false;
            this.textBox_Protocols.VisibleNegative = true;
            // 
            // textBox_CRC
            // 
            this.textBox_CRC.AllEnabled = false;
            this.textBox_CRC.AutoBackColor = false;
            this.textBox_CRC.LimitValEnable = false;
            this.textBox_CRC.Location = new System.Drawing.Point(103, 310);
            this.textBox_CRC.MaxVal = 0;
            this.textBox_CRC.MinVal = 0;
            this.textBox_CRC.Name = "textBox_CRC";
            this.textBox_CRC.Size = new System.Drawing.Size(89, 20);
            this.textBox_CRC.TabIndex = 30;
            this.textBox_CRC.VisibleDecimal = true;
            this.textBox_CRC.VisibleHashMark = false;
            this.textBox_CRC.VisibleIncrement = false;
            this.textBox_CRC.VisibleNegative = true;
            // 
            // checkBox_StateEmulation
            // 
            this.checkBox_StateEmulation.Location = new System.Drawing.Point(223, 282);
            this.checkBox_StateEmulation.Name = "checkBox_StateEmulation";
            this.checkBox_StateEmulation.Size = new System.Drawing.Size(211, 20);
            this.checkBox_StateEmulation.TabIndex = 29;
            this.checkBox_StateEmulation.Text = "Állapot emuláció";
            // 
            // textBox_Mbox_Out
            // 
            this.textBox_Mbox_Out.AllEnabled = false;
            this.textBox_Mbox_Out.AutoBackColor = false;
            this.textBox_Mbox_Out.LimitValEnable = false;
            this.textBox_Mbox_Out.Location = new System.Drawing.Point(103, 157);
            this.textBox_Mbox_Out.MaxVal = 0;
            this.textBox_Mbox_Out.MinVal = 0;
            this.textBox_Mbox_Out.Name = "textBox_Mbox_Out";
            this.textBox_Mbox_Out.Size = new System.Drawing.Size(89, 20);
            this.textBox_Mbox_Out.TabIndex = 28;
            this.textBox_Mbox_Out.VisibleDecimal = true;
            this.textBox_Mbox_Out.VisibleHashMark = false;
            this.textBox_Mbox_Out.VisibleIncrement = false;
            this.textBox_Mbox_Out.VisibleNegative = true;
            // 
            // checkBox_SYNC1_Enabled
            // 
            this.checkBox_SYNC1_Enabled.Location = new System.Drawing.Point(223, 186);
            this.checkBox_SYNC1_Enabled.Name = "checkBox_SYNC1_Enabled";
            this.checkBox_SYNC1_Enabled.Size = new System.Drawing.Size(211, 20);
            this.checkBox_SYNC1_Enabled.TabIndex = 24;
            this.checkBox_SYNC1_Enabled.Text = "SYNC1 Enabled (0x151.6)";
            // 
            // checkBox_SYNC0_PDIIRQ
            // 
            this.checkBox_SYNC0_PDIIRQ.Location = new System.Drawing.Point(223, 158);
            this.checkBox_SYNC0_PDIIRQ.Name = "checkBox_SYNC0_PDIIRQ";
            this.checkBox_SYNC0_PDIIRQ.Size = new System.Drawing.Size(223, 20);
            this.checkBox_SYNC0_PDIIRQ.TabIndex = 23;
            this.checkBox_SYNC0_PDIIRQ.Text = "SYNC0 ALEvent mapping (0x151.3)";
            // 
            // checkBox_SYNC0_Enabled
            // 
            this.checkBox_SYNC0_Enabled.Location = new System.Drawing.Point(223, 129);
            this.checkBox_SYNC0_Enabled.Name = "checkBox_SYNC0_Enabled";
            this.checkBox_SYNC0_Enabled.Size = new System.Drawing.Size(212, 20);
            this.checkBox_SYNC0_Enabled.TabIndex = 20;
            this.checkBox_SYNC0_Enabled.Text = "SYNC0 Enabled (0x151.2)";
            // 
            // textBox_PDIInterface
            // 
            this.textBox_PDIInterface.AllEnabled = false;
            this.textBox_PDIInterface.AutoBackColor = false;
            this.textBox_PDIInterface.LimitValEnable = false;
            this.textBox_PDIInterface.Location = new System.Drawing.Point(103, 282);
            this.textBox_PDIInterface.MaxVal = 0;
            this.textBox_PDIInterface.MinVal = 0;
            this.textBox_PDIInterface.Name = "textBox_PDIInterface";
            this.textBox_PDIInterface.Size = new System.Drawing.Size(89, 20);
            this.textBox_PDIInterface.TabIndex = 19;
            this.textBox_PDIInterface.VisibleDecimal = true;
            this.textBox_PDIInterface.VisibleHashMark = false;
            this.textBox_PDIInterface.VisibleIncrement = false;
            this.textBox_PDIInterface.VisibleNegative = true;
            // 
            // textBox_Mbox_In
            // 
            this.textBox_Mbox_In.AllEnabled = false;
            this.textBox_Mbox_In.AutoBackColor = false;
            this.textBox_Mbox_In.LimitValEnable = false;
            this.textBox_Mbox_In.Location = new System.Drawing.Point(103, 129);
            this.textBox_Mbox_In.MaxVal = 0;
            this.textBox_Mbox_In.MinVal = 0;
            this.textBox_Mbox_In.Name = "textBox_Mbox_In";
            this.textBox_Mbox_In.Size = new System.Drawing.Size(89, 20);
            this.textBox_Mbox_In.TabIndex = 18;
            this.textBox_Mbox_In.VisibleDecimal = true;
            this.textBox_Mbox_In.VisibleHashMark = false;
            this.textBox_Mbox_In.VisibleIncrement = false;
            this.textBox_Mbox_In.VisibleNegative = true;
            // 
            // textBox_StationAlias
            // 
            this.textBox_StationAlias.AllEnabled = false;
            this.textBox_StationAlias.AutoBackColor = false;
            this.textBox_StationAlias.LimitValEnable = false;
            this.textBox_StationAlias.Location = new System.Drawing.Point(103, 254);
            this.textBox_StationAlias.MaxVal = 0;
            this.textBox_StationAlias.MinVal = 0;
            this.textBox_StationAlias.Name = "textBox_StationAlias";
            this.textBox_StationAlias.Size = new System.Drawing.Size(89, 20);
            this.textBox_StationAlias.TabIndex = 17;
            this.textBox_StationAlias.VisibleDecimal = true;
            this.textBox_StationAlias.VisibleHashMark = false;
            this.textBox_StationAlias.VisibleIncrement = false;
            this.textBox_StationAlias.VisibleNegative = true;
            // 
            // textBox_Serial
            // 
            this.textBox_Serial.AllEnabled = false;
            this.textBox_Serial.AutoBackColor = false;
            this.textBox_Serial.LimitValEnable = false;
            this.textBox_Serial.Location = new System.Drawing.Point(103, 89);
            this.textBox_Serial.MaxVal = 0;
            this.textBox_Serial.MinVal = 0;
            this.textBox_Serial.Name = "textBox_Serial";
            this.textBox_Serial.Size = new System.Drawing.Size(89, 20);
            this.textBox_Serial.TabIndex = 16;
            this.textBox_Serial.VisibleDecimal = true;
            this.textBox_Serial.VisibleHashMark = false;
            this.textBox_Serial.VisibleIncrement = false;
            this.textBox_Serial.VisibleNegative = true;
            // 
            // textBox_Revision
            // 
            this.textBox_Revision.AllEnabled = false;
            this.textBox_Revision.AutoBackColor = false;
            this.textBox_Revision.LimitValEnable = false;
            this.textBox_Revision.Location = new System.Drawing.Point(103, 61);
            this.textBox_Revision.MaxVal = 0;
            this.textBox_Revision.MinVal = 0;
            this.textBox_Revision.Name = "textBox_Revision";
            this.textBox_Revision.Size = new System.Drawing.Size(89, 20);
            this.textBox_Revision.TabIndex = 15;
            this.textBox_Revision.VisibleDecimal = true;
            this.textBox_Revision.VisibleHashMark = false;
            this.textBox_Revision.VisibleIncrement = false;
            this.textBox_Revision.VisibleNegative = true;
            // 
            // textBox_ProductCode
            // 
            this.textBox_ProductCode.AllEnabled = false;
            this.textBox_ProductCode.AutoBackColor = false;
            this.textBox_ProductCode.LimitValEnable = false;
            this.textBox_ProductCode.Location = new System.Drawing.Point(103, 33);
            this.textBox_ProductCode.MaxVal = 0;
            this.textBox_ProductCode.MinVal = 0;
            this.textBox_ProductCode.Name = "textBox_ProductCode";
            this.textBox_ProductCode.Size = new System.Drawing.Size(89, 20);
            this.textBox_ProductCode.TabIndex = 14;
            this.textBox_ProductCode.VisibleDecimal = true;
            this.textBox_ProductCode.VisibleHashMark = false;
            this.textBox_ProductCode.VisibleIncrement = false;
            this.textBox_ProductCode.VisibleNegative = true;
            // 
            // textBox_Vendor
            // 
            this.textBox_Vendor.AllEnabled = false;
            this.textBox_Vendor.AutoBackColor = false;
            this.textBox_Vendor.LimitValEnable = false;
            this.textBox_Vendor.Location = new System.Drawing.Point(103, 5);
            this.textBox_Vendor.MaxVal = 0;
            this.textBox_Vendor.MinVal = 0;
            this.textBox_Vendor.Name = "textBox_Vendor";
            this.textBox_Vendor.Size = new System.Drawing.Size(89, 20);
            this.textBox_Vendor.TabIndex = 13;
            this.textBox_Vendor.VisibleDecimal = true;
            this.textBox_Vendor.VisibleHashMark = false;
            this.textBox_Vendor.VisibleIncrement = false;
            this.textBox_Vendor.VisibleNegative = true;
            // 
            // nctButton_Close
            // 
            this.nctButton_Close.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_Close.BorderRounded = true;
            this.nctButton_Close.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.nctButton_Close.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctButton_Close.CaptureFocus = true;
            this.nctButton_Close.EnableBeepByDown = false;
            this.nctButton_Close.EnableStay = false;
            this.nctButton_Close.GlyphImage = null;
            this.nctButton_Close.ImageChangeClick = true;
            this.nctButton_Close.ImageChecked = false;
            this.nctButton_Close.ImageFromTwoBitmap = false;
            this.nctButton_Close.ImageMiddle = false;
            this.nctButton_Close.ImageNextText = false;
            this.nctButton_Close.ImageTransparent = false;
            this.nctButton_Close.ImageZoomFit = false;
            this.nctButton_Close.Inactiv = false;
            this.nctButton_Close.InactivVisible = false;
            this.nctButton_Close.Location = new System.Drawing.Point(231, 408);
            this.nctButton_Close.Multiline = false;
            this.nctButton_Close.Name = "nctButton_Close";
            this.nctButton_Close.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_Close.Size = new System.Drawing.Size(205, 30);
            this.nctButton_Close.TabIndex = 12;
            this.nctButton_Close.Text = "Close";
            this.nctButton_Close.VisibleFocus = true;
            this.nctButton_Close.Click += new System.EventHandler(this.nctButton_Close_Click);
            // 
            // nctButton_WriteToEEPROM
            // 
            this.nctButton_WriteToEEPROM.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_WriteToEEPROM.BorderRounded = true;
            this.nctButton_WriteToEEPROM.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.nctButton_WriteToEEPROM.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctButton_WriteToEEPROM.CaptureFocus = true;
            this.nctButton_WriteToEEPROM.EnableBeepByDown = false;
            this.nctButton_WriteToEEPROM.EnableStay = false;
            this.nctButton_WriteToEEPROM.GlyphImage = null;
            this.nctButton_WriteToEEPROM.ImageChangeClick = true;
            this.nctButton_WriteToEEPROM.ImageChecked = false;
            this.nctButton_WriteToEEPROM.ImageFromTwoBitmap = false;
            this.nctButton_WriteToEEPROM.ImageMiddle = false;
            this.nctButton_WriteToEEPROM.ImageNextText = false;
            this.nctButton_WriteToEEPROM.ImageTransparent = false;
            this.nctButton_WriteToEEPROM.ImageZoomFit = false;
            this.nctButton_WriteToEEPROM.Inactiv = false;
            this.nctButton_WriteToEEPROM.InactivVisible = false;
            this.nctButton_WriteToEEPROM.Location = new System.Drawing.Point(13, 408);
            this.nctButton_WriteToEEPROM.Multiline = false;
            this.nctButton_WriteToEEPROM.Name = "nctButton_WriteToEEPROM";
            this.nctButton_WriteToEEPROM.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_WriteToEEPROM.Size = new System.Drawing.Size(205, 30);
            this.nctButton_WriteToEEPROM.TabIndex = 11;
            this.nctButton_WriteToEEPROM.Text = "Write EEPROM";
            this.nctButton_WriteToEEPROM.VisibleFocus = true;
            this.nctButton_WriteToEEPROM.Click += new System.EventHandler(this.nctButton_WriteToEEPROM_Click);
            // 
            // checkBox_HEX
            // 
            this.checkBox_HEX.Location = new System.Drawing.Point(15, 378);
            this.checkBox_HEX.Name = "checkBox_HEX";
            this.checkBox_HEX.Size = new System.Drawing.Size(94, 20);
            this.checkBox_HEX.TabIndex = 10;
            this.checkBox_HEX.Text = "Hexadecimal";
            this.checkBox_HEX.CheckStateChanged += new System.EventHandler(this.checkBox_HEX_CheckStateChanged);
            // 
            // nctLabel_PDI
            // 
            this.nctLabel_PDI.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_PDI.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.Single;
            this.nctLabel_PDI.Location = new System.Drawing.Point(8, 286);
            this.nctLabel_PDI.MultiLine = false;
            this.nctLabel_PDI.Name = "nctLabel_PDI";
            this.nctLabel_PDI.ScrollEnable = false;
            this.nctLabel_PDI.Size = new System.Drawing.Size(97, 16);
            this.nctLabel_PDI.TabIndex = 9;
            this.nctLabel_PDI.Text = "PDI interface:";
            this.nctLabel_PDI.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_PDI.TextImage = null;
            this.nctLabel_PDI.TextMarquee = false;
            this.nctLabel_PDI.VisibleAllText = true;
            // 
            // nctLabel_StationAlias
            // 
            this.nctLabel_StationAlias.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_StationAlias.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.Single;
            this.nctLabel_StationAlias.Location = new System.Drawing.Point(8, 258);
            this.nctLabel_StationAlias.MultiLine = false;
            this.nctLabel_StationAlias.Name = "nctLabel_StationAlias";
            this.nctLabel_StationAlias.ScrollEnable = false;
            this.nctLabel_StationAlias.Size = new System.Drawing.Size(97, 16);
            this.nctLabel_StationAlias.TabIndex = 8;
            this.nctLabel_StationAlias.Text = "Station Alias:";
            this.nctLabel_StationAlias.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_StationAlias.TextImage = null;
            this.nctLabel_StationAlias.TextMarquee = false;
            this.nctLabel_StationAlias.VisibleAllText = true;
            // 
            // nctLabel_CRC
            // 
            this.nctLabel_CRC.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_CRC.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.Single;
            this.nctLabel_CRC.Location = new System.Drawing.Point(8, 314);
            this.nctLabel_CRC.MultiLine = false;
            this.nctLabel_CRC.Name = "nctLabel_CRC";
            this.nctLabel_CRC.ScrollEnable = false;
            this.nctLabel_CRC.Size = new System.Drawing.Size(99, 16);
            this.nctLabel_CRC.TabIndex = 7;
            this.nctLabel_CRC.Text = "CRC:";
            this.nctLabel_CRC.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_CRC.TextImage = null;
            this.nctLabel_CRC.TextMarquee = false;
            this.nctLabel_CRC.VisibleAllText = true;
            // 
            // nctLabel_MailboxOutput
            // 
            this.nctLabel_MailboxOutput.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_MailboxOutput.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.Single;
            this.nctLabel_MailboxOutput.Location = new System.Drawing.Point(8, 162);
            this.nctLabel_MailboxOutput.MultiLine = false;
            this.nctLabel_MailboxOutput.Name = "nctLabel_MailboxOutput";
            this.nctLabel_MailboxOutput.ScrollEnable = false;
            this.nctLabel_MailboxOutput.Size = new System.Drawing.Size(95, 16);
            this.nctLabel_MailboxOutput.TabIndex = 6;
            this.nctLabel_MailboxOutput.Text = "Mailbox Out:";
            this.nctLabel_MailboxOutput.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_MailboxOutput.TextImage = null;
            this.nctLabel_MailboxOutput.TextMarquee = false;
            this.nctLabel_MailboxOutput.VisibleAllText = true;
            // 
            // nctLabel_MailboxInput
            // 
            this.nctLabel_MailboxInput.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_MailboxInput.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.Single;
            this.nctLabel_MailboxInput.Location = new System.Drawing.Point(8, 133);
            this.nctLabel_MailboxInput.MultiLine = false;
            this.nctLabel_MailboxInput.Name = "nctLabel_MailboxInput";
            this.nctLabel_MailboxInput.ScrollEnable = false;
            this.nctLabel_MailboxInput.Size = new System.Drawing.Size(100, 16);
            this.nctLabel_MailboxInput.TabIndex = 5;
            this.nctLabel_MailboxInput.Text = "Mailbox In:";
            this.nctLabel_MailboxInput.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_MailboxInput.TextImage = null;
            this.nctLabel_MailboxInput.TextMarquee = false;
            this.nctLabel_MailboxInput.VisibleAllText = true;
            // 
            // nctLabel_Protocols
            // 
            this.nctLabel_Protocols.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_Protocols.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.Single;
            this.nctLabel_Protocols.Location = new System.Drawing.Point(8, 342);
            this.nctLabel_Protocols.MultiLine = false;
            this.nctLabel_Protocols.Name = "nctLabel_Protocols";
            this.nctLabel_Protocols.ScrollEnable = false;
            this.nctLabel_Protocols.Size = new System.Drawing.Size(99, 16);
            this.nctLabel_Protocols.TabIndex = 4;
            this.nctLabel_Protocols.Text = "Protocols:";
            this.nctLabel_Protocols.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_Protocols.TextImage = null;
            this.nctLabel_Protocols.TextMarquee = false;
            this.nctLabel_Protocols.VisibleAllText = true;
            // 
            // nctLabel_Serial
            // 
            this.nctLabel_Serial.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_Serial.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.Single;
            this.nctLabel_Serial.Location = new System.Drawing.Point(8, 92);
            this.nctLabel_Serial.MultiLine = false;
            this.nctLabel_Serial.Name = "nctLabel_Serial";
            this.nctLabel_Serial.ScrollEnable = false;
            this.nctLabel_Serial.Size = new System.Drawing.Size(97, 16);
            this.nctLabel_Serial.TabIndex = 3;
            this.nctLabel_Serial.Text = "Serial Num.:";
            this.nctLabel_Serial.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_Serial.TextImage = null;
            this.nctLabel_Serial.TextMarquee = false;
            this.nctLabel_Serial.VisibleAllText = true;
            // 
            // nctLabel_Revision
            // 
            this.nctLabel_Revision.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_Revision.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.Single;
            this.nctLabel_Revision.Location = new System.Drawing.Point(8, 64);
            this.nctLabel_Revision.MultiLine = false;
            this.nctLabel_Revision.Name = "nctLabel_Revision";
            this.nctLabel_Revision.ScrollEnable = false;
            this.nctLabel_Revision.Size = new System.Drawing.Size(100, 16);
            this.nctLabel_Revision.TabIndex = 2;
            this.nctLabel_Revision.Text = "Revision Num.:";
            this.nctLabel_Revision.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_Revision.TextImage = null;
            this.nctLabel_Revision.TextMarquee = false;
            this.nctLabel_Revision.VisibleAllText = true;
            // 
            // nctLabel_ProductCode
            // 
            this.nctLabel_ProductCode.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_ProductCode.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.Single;
            this.nctLabel_ProductCode.Location = new System.Drawing.Point(8, 36);
            this.nctLabel_ProductCode.MultiLine = false;
            this.nctLabel_ProductCode.Name = "nctLabel_ProductCode";
            this.nctLabel_ProductCode.ScrollEnable = false;
            this.nctLabel_ProductCode.Size = new System.Drawing.Size(97, 16);
            this.nctLabel_ProductCode.TabIndex = 1;
            this.nctLabel_ProductCode.Text = "Product Code:";
            this.nctLabel_ProductCode.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_ProductCode.TextImage = null;
            this.nctLabel_ProductCode.TextMarquee = false;
            this.nctLabel_ProductCode.VisibleAllText = true;
            // 
            // nctLabel_VendorId
            // 
            this.nctLabel_VendorId.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_VendorId.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.Single;
            this.nctLabel_VendorId.Location = new System.Drawing.Point(8, 8);
            this.nctLabel_VendorId.MultiLine = false;
            this.nctLabel_VendorId.Name = "nctLabel_VendorId";
            this.nctLabel_VendorId.ScrollEnable = false;
            this.nctLabel_VendorId.Size = new System.Drawing.Size(93, 16);
            this.nctLabel_VendorId.TabIndex = 0;
            this.nctLabel_VendorId.Text = "Vendor:";
            this.nctLabel_VendorId.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_VendorId.TextImage = null;
            this.nctLabel_VendorId.TextMarquee = false;
            this.nctLabel_VendorId.VisibleAllText = true;
            // 
            // checkBox_SYNC1_PDIIRQ
            // 
            this.checkBox_SYNC1_PDIIRQ.Location = new System.Drawing.Point(223, 214);
            this.checkBox_SYNC1_PDIIRQ.Name = "checkBox_SYNC1_PDIIRQ";
            this.checkBox_SYNC1_PDIIRQ.Size = new System.Drawing.Size(216, 20);
            this.checkBox_SYNC1_PDIIRQ.TabIndex = 27;
            this.checkBox_SYNC1_PDIIRQ.Text = "SYNC1 ALEvent mapping (0x151.7)";
            // 
            // EcatEepromSmartView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(453, 471);
            this.ClientSizeMain = new System.Drawing.Size(449, 445);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "EcatEepromSmartView";
            this.ClientPanel.ResumeLayout(false);
            this.nctPanel1.ResumeLayout(false);
            this.nctPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
