/*
 * Drives the ESC register shortcut panel of the memory view and supplies text helpers for register
 * contents. The toggle button centres the panel and clears the auto-update and PHY-read check
 * boxes before showing it. The OK button copies the start address and length of the checked radio
 * button into tBMAddr and tBMLen, hides the panel and then calls bUpdate_Click, so that handler
 * sees the new range. The other helpers turn a PDI code, a time split into two 16-bit halves, or a
 * time split into four 16-bit words into display strings, returning "N/A" where a value cannot be
 * shown.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

namespace JALDERIO.ECAT
{
    public partial class EcatMemoryView : UserControl
    {
        /// <summary>
        /// Reads the selected row of dataListVMem: column 0 holds the offset in hex with a trailing
        /// colon, and column 1 holds the value in decimal. Convert throws FormatException if either
        /// text is not a number, and nothing here catches it.
        /// </summary>
        private void fillRegDetails_PHY()
        {
            int regOffset   = -1;
            string offset   = dataListVMem.Items[dataListVMem.CurrentRowIndex].SubItems[0].Text;
            offset          = offset.Remove(offset.Length - 1, 1); //Remove the ":" as the last char.
            // Example: "1A:" loses its colon and parses as hex to 26.
            regOffset       = Convert.ToInt32(offset,16);

            int value       = Convert.ToInt32(dataListVMem.Items[dataListVMem.CurrentRowIndex].SubItems[1].Text);

            switch (regOffset)
            {
                case 0x00:
                    break;
                case 0x02:
                    break;
                case 0x03:
                    break;
                case 0x01:
                case 0x04:
                case 0x05:
                case 0x06:
                default:
                    break;
            }
        }

        /// <summary>
        /// Maps a PDI type code to its description. Only the listed codes are known; any other
        /// value, such as 0x06, 0x0E or anything from 0x15 to 0x7F, falls to the default and yields
        /// "unknown interface".
        /// </summary>
        private string PDInterfaceName(int pdiCode)
        {
            switch (pdiCode)
            {
                case 0x00:
                    return "Interface deactivated (no PDI)";
                case 0x01:
                    return "Digital I/O: 4 Input";
                case 0x02:
                    return "Digital I/O: 4 Output";
                case 0x03:
                    return "Digital I/O: 2 Input and 2 Output";
                case 0x04:
                    return "Digital I/O";
                case 0x05:
                    return "SPI Slave";
                case 0x07:
                    return "EtherCAT Bridge (port 3)";
                case 0x08:
                    return "16 Bit asynchronous MCU interface";
                case 0x09:
                    return "8 Bit asynchronous MCU interface";
                case 0x0A:
                    return "16 Bit synchronous MCU interface";
                case 0x0B:
                    return "8 Bit synchronous MCU interface";
                case 0x0C:
                    return "16 Bit multiplexed asynchronous MCU interface";
                case 0x0D:
                    return "8 Bit multiplexed asynchronous MCU interface";
                case 0x10:
                    return "Digital I/O: 32 Input and 0 Output";
                case 0x11:
                    return "Digital I/O: 24 Input and 8 Output";
                case 0x12:
                    return "Digital I/O: 16 Input and 16 Output";
                case 0x13:
                    return "Digital I/O: 8 Input and 24 Output";
                case 0x14:
                    return "Digital I/O: 0 Input and 32 Output";
                case 0x80:
                    return "On-chip bus";
                default:
                    return "unknown interface";
            }
        }

        /// <summary>
        /// Toggles the register panel; a click while it is visible only hides it.
        /// </summary>
        private void nctButton_ShowESCRegs_Click(object sender, EventArgs e)
        {
            if (!nctPanel_ESCRegs.Visible)
            {
                // Centres the panel inside this control using integer halves of both sizes: an
                // 800x600 control and a 300x200 panel put it at (250, 200).
                nctPanel_ESCRegs.Location = new Point((this.Width / 2) - (nctPanel_ESCRegs.Width / 2), (this.Height / 2) - (nctPanel_ESCRegs.Height / 2));
                chBAutoUpdate.Checked = false;
                // Unchecking chBPhyRead raises its CheckedChanged handler, which does nothing for
                // an unchecked box, so the address and length fields keep their values until OK
                // fills them.
                chBPhyRead.Checked = false;
                nctPanel_ESCRegs.Visible = true;
            }
            else
            {
                nctPanel_ESCRegs.Visible = false;
            }
        }

        private void nctButton_PanelClose_Click(object sender, EventArgs e)
        {
            nctPanel_ESCRegs.Visible = false;
        }

        /// <summary>
        /// Only direct children of nctPanel_ESCRegs are scanned, because Control.Controls is not
        /// recursive, so a radio button nested in a group box inside the panel would not be found.
        /// The first checked radio button decides the result.
        /// </summary>
        private void nctButton_PanelOk_Click(object sender, EventArgs e)
        {
            if (nctPanel_ESCRegs.Visible)
            {
                foreach (Control item in nctPanel_ESCRegs.Controls)
                {
                    if (item is RadioButton)
                    {
                        if((item as RadioButton).Checked)
                        {
                            // Each known button sets a hex start address and a length given as
                            // plain decimal text; radioButton_ALEVENT, for example, gives address
                            // 0x204 and length 16.
                            switch (item.Name)
                            {
                                case "radioButton_STADDESC":
                                    tBMAddr.Text = "0x0";
                                    tBMLen.Text = "10";
                                    break;
                                case "radioButton_REGESCWREN":
                                    tBMAddr.Text = "0x20";
                                    tBMLen.Text = "9";
                                    break;
                                case "radioButton_DLCNTRL":
                                    tBMAddr.Text = "0x100";
                                    tBMLen.Text = "9";
                                    break;
                                case "radioButton_ALCNTRL":
                                    tBMAddr.Text = "0x120";
                                    tBMLen.Text = "11";
                                    break;
                                case "radioButton_ALEVENT":
                                    tBMAddr.Text = "0x204";
                                    tBMLen.Text = "16";
                                    break;
                                case "radioButton_ERRORCNTR":
                                    tBMAddr.Text = "0x300";
                                    tBMLen.Text = "10";
                                    break;
                                case "radioButton_WDTIME":
                                    tBMAddr.Text = "0x400";
                                    tBMLen.Text = "17";
                                    break;
                                case "radioButton_WDSMSTS":
                                    tBMAddr.Text = "0x440";
                                    tBMLen.Text = "2";
                                    break;
                                case "radioButton_PDIWDSTS":
                                    tBMAddr.Text = "0x110";
                                    tBMLen.Text = "1";
                                    break;
                                case "radioButton_SIIEEPACC":
                                    tBMAddr.Text = "0x500";
                                    tBMLen.Text = "14";
                                    break;
                                case "radioButton_SMREGS":
                                    tBMAddr.Text = "0x800";
                                    tBMLen.Text = "16";
                                    break;
                                case "radioButton_DCTIME":
                                    tBMAddr.Text = "0x900";
                                    tBMLen.Text = "16";
                                    break;
                                case "radioButton_DCCONFIG":
                                    tBMAddr.Text = "0x980";
                                    tBMLen.Text = "20";
                                    break;
                                case "radioButton_USERRAM":
                                    tBMAddr.Text = "0x1000";
                                    tBMLen.Text = "15";
                                    break;
                                default:
                                    // A checked button with an unlisted name closes the panel
                                    // without starting an update.
                                    nctPanel_ESCRegs.Visible = false;
                                    return;
                            }
                            // The panel is hidden before the update call. bUpdate_Click receives
                            // null for both sender and event arguments, so that handler must not
                            // depend on them.
                            nctPanel_ESCRegs.Visible = false;
                            bUpdate_Click(null, null);
                            return;
                        }
                    }
                }
                // Reached when no radio button in the panel is checked.
                nctPanel_ESCRegs.Visible = false;
            }
        }

        /// <summary>
        /// Joins two 16-bit halves into a nanosecond count and chooses the unit by size: below 1000
        /// it shows plain ns, below 1,000,000 microseconds, and otherwise milliseconds, the last
        /// two with two decimals.
        /// </summary>
        private string Time32ToString(uint timeHigh, uint timeLow)
        {
            try
            {
                //calculate time in ns
                UInt64 valueInNs = (timeHigh << 16) + timeLow;

                string tmpStr = "N/A";
                if(valueInNs < 1000)
                {
                    tmpStr = valueInNs.ToString() + " ns";
                }
                else if(valueInNs < 1000000)
                {
                    double valueInUs    = valueInNs / 1000.0;
                    tmpStr              = valueInUs.ToString("F2");
                    tmpStr              = tmpStr + " us";
                }
                else
                {
                    // Example: timeHigh 0x000F and timeLow 0x4240 give 983040 + 16960 = 1,000,000
                    // ns, shown as "1.00 ms"; the decimal separator follows the current culture.
                    double valueInMs    = valueInNs / 1000000.0;
                    tmpStr              = valueInMs.ToString("F2");
                    tmpStr              = tmpStr + " ms";
                }

                return tmpStr;
            }
            catch
            {
                return "N/A";
            }
        }

        /// <summary>
        /// Joins four 16-bit words, highest first, into a nanosecond count and divides it by 100,
        /// because a DateTime tick is 100 ns. The result is read as a DateTime counted from 1
        /// January of year 1, so year, month and day start at 1: 1,000,000,000 ns gives 10,000,000
        /// ticks and the text "1y 1m 1d 00:00:01".
        /// </summary>
        private string Time64ToString(Int64 timeHH, Int64 timeHL, Int64 timeLH, Int64 timeLL)
        {
            try
            {
                Int64 starttime64 = ((timeHH << 48) + (timeHL << 32) + (timeLH << 16) + timeLL) / 100;

                // Values at or above DateTime.MaxValue.Ticks fall through to "N/A". A negative
                // total makes the DateTime constructor throw, and the catch also turns that into
                // "N/A".
                if(starttime64 < DateTime.MaxValue.Ticks)
                {
                    DateTime startTime = new DateTime(starttime64);
                    return startTime.Year.ToString() + "y " + startTime.Month.ToString() + "m " + startTime.Day.ToString() + "d " + startTime.TimeOfDay;
                }
            }
            catch
            {
                //no handling
            }

            return "N/A";
        }

        /// <summary>
        /// Builds the same tick count as Time64ToString and adds it to midnight on 1 January 2000,
        /// the base used here for system time. DateTime.ToString formats the result, so its layout
        /// follows the current culture.
        /// </summary>
        private string SystemTimeToString(Int64 timeHH, Int64 timeHL, Int64 timeLH, Int64 timeLL)
        {
            try
            {
                Int64 systemTimeStamp = ((timeHH << 48) + (timeHL << 32) + (timeLH << 16) + timeLL);
                systemTimeStamp = systemTimeStamp / 100;

                Int64 systemTimeBase        = new DateTime(2000, 1, 1, 0, 0, 0).Ticks;

                // Compares against MaxValue minus the base so that the addition below cannot go
                // past the largest DateTime; larger values give "N/A".
                if(systemTimeStamp < DateTime.MaxValue.Ticks - systemTimeBase)
                {
                    DateTime        timeStamp   = new DateTime(systemTimeStamp + systemTimeBase);

                    return timeStamp.ToString();
                }

            }
            catch
            {
                //no handling
            }
            
            return "N/A";
        }

        #region Hex Editor
        private void nctButton_HexEditor_Click(object sender, EventArgs e)
        {
        }
        #endregion

        #region Registers Update Handler
        /// <summary>
        /// Preset for PHY reads: when the box becomes checked, the range becomes start 0 with
        /// length 16. Unchecking it leaves both fields unchanged.
        /// </summary>
        private void chBPhyRead_CheckedChanged(object sender, EventArgs e)
        {
            if (chBPhyRead.Checked == true)
            {
                tBMAddr.Text = "0";   //Dec
                tBMLen.Text = "16";
            }
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Releases the designer's components container only on an explicit Dispose, not from a
        /// finalizer, and then lets the base class clean up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
