/*
 * Supplies register labels for the memory view. GetPhyRegisterNames fills the phyRegNames field
 * with names for 32 PHY management registers. It builds these in code and replaces them as a whole
 * with the entries of PHYRegs.csv in Config.PathNameConfig when that file exists and reads without
 * error. ET1100_RegName turns an ESC register address into a label. It decodes three address
 * ranges (sync managers, FMMUs and the ESC-specific block) arithmetically, looks up every other
 * address in a fixed table, and yields "-" for anything unmatched.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TelmeDor;
using MiriRel;


namespace JALDERIO.ECAT
{
    /// <summary>
    /// Shows the memory of an ECAT slave chip
    /// </summary>
    public partial class EcatMemoryView : UserControl
    {
        /// <summary>
        /// Creates a new phyRegNames list on every call, so earlier contents are discarded.
        /// </summary>
        private void GetPhyRegisterNames()
        {
            phyRegNames = new SortedList<int, string>();
            // Registers 0 to 15 get fixed names; keys are register numbers in decimal.
            phyRegNames.Add(0, "Basic Mode Control Register");
            phyRegNames.Add(1, "Basic Mode Status Register");
            phyRegNames.Add(2, "PHY Identifier Register #1");
            phyRegNames.Add(3, "PHY Identifier Register #2");
            phyRegNames.Add(4, "Auto-Negotiation Advertisement Register");
            phyRegNames.Add(5, "Auto-Negotiation Link Partner Base Page Ability");
            phyRegNames.Add(6, "Auto-Negotiation Expansion Register");
            phyRegNames.Add(7, "Auto-Negotiation Next Page Transmit");
            phyRegNames.Add(8, "Auto-Negotiation Link Partner Received Next Page");
            phyRegNames.Add(9, "MASTER-SLAVE Control Register");
            phyRegNames.Add(10, "MASTER-SLAVE Status Register");
            phyRegNames.Add(11, "PSE Control register");
            phyRegNames.Add(12, "PSE Status register");
            phyRegNames.Add(13, "MMD Access Control Register");
            phyRegNames.Add(14, "MMD Access Address Data Register");
            phyRegNames.Add(15, "RXER Counter Register / Extended Status");


            // Registers 16 to 31 get a generic label with the number appended without a space, for
            // example "Phy Register16".
            for (int reg = 16; reg < 32; reg++)
            {
                phyRegNames.Add(reg, "Phy Register" + reg.ToString());

            }

            // check if PHYRegs.csv exists and read it
            if (File.Exists(Config.PathNameConfig + "PHYRegs.csv"))
            {
                // Entries are collected in a separate list and assigned to phyRegNames only after
                // the whole file has been read, so a failure part way through leaves the built-in
                // names in place. On success the file replaces the defaults entirely, and a
                // register missing from the file then has no name.
                SortedList<int, string> list = new SortedList<int, string>();

                try
                {
                    // read lines
                    using (var reader = new StreamReader(Config.PathNameConfig + "PHYRegs.csv"))
                    {
                        string line;
                        // Each line has the form number,name with the number in decimal, and lines
                        // starting with ":" are skipped as comments. An empty line, a line without
                        // a comma, a non-numeric number or a number already present raises an
                        // exception. The catch below then rejects the whole file.
                        while ((line = reader.ReadLine()) != null)
                        {
                            // comment
                            if (line.Substring(0, 1) != ":")
                            {
                                int Nr = Convert.ToInt32(line.Substring(0, line.IndexOf(",")));
                                // The name is everything after the first comma, so further commas
                                // stay in it: "17,Link, Speed" gives key 17 with the name "Link,
                                // Speed".
                                string designator = line.Substring(line.IndexOf(",") + 1);

                                list.Add(Nr, designator);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Reports the reason through CMessages and returns before the assignment
                    // below, which keeps the defaults.
                    CMessages.SetMsgFromCSharp(0, 9, 166, 0, 0, 0, 0d, "PHYRegs.csv could not be read, default register names are used (" + ex.Message + ")");
                    return;
                }

                phyRegNames = list;
            }
        }

        /// <summary>
        /// Resolves an ESC address to a label. The range checks come first and return directly, so
        /// addresses inside them never reach the switch. Within a range, odd or unused offsets give
        /// "-".
        /// </summary>
        private string ET1100_RegName(int addr)
        {
            if (addr >= 0x0800 && addr <= 0x086e)
            {
                // Sync manager registers come in 8-byte blocks: offset / 8 is the SM number and
                // offset % 8 picks the 16-bit word within it. For example, 0x812 gives offset 18,
                // which is SM 2, word 2, so the label is "SM 2 Length". The upper bound 0x86E is
                // word 6 of SM 13.
                addr -= 0x0800;
                // The remainder is 0 to 7, so the byte cast leaves it unchanged.
                int smNr = (byte)(addr % 8);

                switch (smNr)
                {
                    case 0:
                        return "SM " + (addr / 8) + " Physical Start Address";

                    case 2:
                        return "SM " + (addr / 8) + " Length";

                    case 4:
                        return "SM " + (addr / 8) + " Status/Control";

                    case 6:
                        return "SM " + (addr / 8) + " Activate/PDI Control";

                    default:
                        return "-";
                }
            }

            if (addr >= 0x0600 && addr <= 0x067c)
            {
                // FMMU registers come in 16-byte blocks decoded the same way: 0x624 gives offset
                // 36, which is FMMU 2, word 4, so the label is "FMMU 2 Length". The upper bound
                // 0x67C is word 12 of FMMU 7, and word 14 of each block falls to the default.
                addr -= 0x0600;
                int fmmuNr = (byte)(addr % 16);

                switch (fmmuNr)
                {
                    case 0:
                        return "FMMU " + (addr / 16) + " Logical Start Address L";

                    case 2:
                        return "FMMU " + (addr / 16) + " Logical Start Address H";

                    case 4:
                        return "FMMU " + (addr / 16) + " Length";

                    case 6:
                        return "FMMU " + (addr / 16) + " Logical Start/Stop bit";

                    case 8:
                        return "FMMU " + (addr / 16) + " Physical Start Address";

                    case 10:
                        return "FMMU " + (addr / 16) + " Type/Physical Start bit";

                    case 12:
                        return "FMMU " + (addr / 16) + " Activate";

                    default:
                        return "-";
                }
            }

            if (addr >= 0xE00 && addr <= 0xEff)
            {
                string text = "ESC Specific Register ";
                // The offset is appended in decimal, so 0xE10 becomes "ESC Specific Register 16".
                addr -= 0xE00;

                return text + addr;
            }

            // Fixed table of 16-bit registers matched by exact even address. An address inside a
            // register, such as 0x0001, has no entry and gives "-".
            switch (addr)
            {
                case 0x0000:
                    return "ESC Rev/Type Register";

                case 0x0002:
                    return "ESC Build Register";

                case 0x0004:
                    return "Supported FMMUs/SMs";

                case 0x0006:
                    return "Port Descriptor/RAM Size in KByte";

                case 0x0008:
                    return "Supported ESC Features";

                case 0x0010:
                    return "Configured Station Address (FPxx)";

                case 0x0012:
                    return "Configured Station Alias (ESI/FPxx)";

                case 0x0020:
                    return "Write Register Protection/Enable";

                case 0x0030:
                    return "ESC Write Protection/Enable";

                case 0x0040:
                    return "ESC Reset PDI/ECAT";

                case 0x0100:
                    return "ESC DL Control L";

                case 0x0102:
                    return "ESC DL Control H";

                case 0x0108:
                    return "Physical Read/Write Offset";

                case 0x0110:
                    return "ESC DL Status";

                case 0x0120:
                    return "AL Control";

                case 0x0130:
                    return "AL Status";

                case 0x0134:
                    return "AL Status Code";

                case 0x0138:
                    return "ERRLED/RUNLED Override";

                case 0x0140:
                    return "ESC Configuration/PDI Control";

                case 0x0150:
                    return "SYNC/LATCH PDI Configuration";

                case 0x0152:
                    return "Extended PDI Configuration";

                case 0x0200:
                    return "ECAT Event Mask";

                case 0x0204:
                    return "AL Event Mask L";

                case 0x0206:
                    return "AL Event Mask H";

                case 0x0210:
                    return "ECAT Event Request";

                case 0x0220:
                    return "AL Event Request L";

                case 0x0222:
                    return "AL Event Request H";

                case 0x0300:
                    return "Phys/Frame Error Counter Port0";

                case 0x0302:
                    return "Phys/Frame Error Counter Port1";

                case 0x0304:
                    return "Phys/Frame Error Counter Port2";

                case 0x0306:
                    return "Phys/Frame Error Counter Port3";

                case 0x308:
                    return "Forwarded Error Couner Port 1/0";

                case 0x030a:
                    return "Forwarded Error Couner Port 3/2";

                case 0x030c:
                    return "PDI/EPU Error Counter";

                case 0x030e:
                    return "PDI Error Code";

                case 0x0310:
                    return "Lost Link Counter Port 1/0";

                case 0x0312:
                    return "Lost Link Counter Port 3/2";

                case 0x0400:
                    return "Watchdog Divider";

                case 0x0410:
                    return "Watchdog Time PDI";

                case 0x0420:
                    return "Watchdog Time SM";

                case 0x0440:
                    return "Watchdog Status SM";

                case 0x0442:
                    return "PDI/SM Watchdog Counter";

                case 0x0500:
                    return "EEPROM PDI Access State/Configuration";

                case 0x0502:
                    return "EEPROM Control/Status";

                case 0x0504:
                    return "EEPROM Address L";

                case 0x0506:
                    return "EEPROM Address H";

                case 0x0508:
                    return "EEPROM Data LL";

                case 0x050a:
                    return "EEPROM Data LH";

                case 0x050c:
                    return "EEPROM Data HL";

                case 0x050e:
                    return "EEPROM Data HH";

                case 0x0510:
                    return "MII Management Control/Status";

                case 0x0512:
                    return "PHY Register Address/PHY Address";

                case 0x0514:
                    return "PHY Data";

                case 0x0516:
                    return "MII Management PDI/ECAT Access State";

                // These are 0x0518 and 0x051A, written as base plus offset like the later entries.
                case 0x0510 + 0x0008:
                    return "PHY Port Status 1/0";

                case 0x0510 + 0x000a:
                    return "PHY Port Status 3/2";

                // The block from 0x0900 holds four receive-time pairs first. From 0x0910 it holds
                // system time words in the LL/LH/HL/HH order that matches the four arguments of
                // SystemTimeToString, where HH is the most significant word.
                case 0x0900:
                    return "Receive Time L Port 0";

                case 0x0902:
                    return "Receive Time H Port 0";

                case 0x0904:
                    return "Receive Time L Port 1";

                case 0x0906:
                    return "Receive Time H Port 1";

                case 0x0908:
                    return "Receive Time L Port 2";

                case 0x090a:
                    return "Receive Time H Port 2";

                case 0x090c:
                    return "Receive Time L Port 3";

                case 0x090e:
                    return "Receive Time H Port 3";

                case 0x0900 + 0x0010 + 0x0000:
                    return "System Time LL";

                case 0x0900 + 0x0010 + 0x0002:
                    return "System Time LH";

                case 0x0900 + 0x0010 + 0x0004:
                    return "System Time HL";

                case 0x0900 + 0x0010 + 0x0006:
                    return "System Time HH";

                case 0x0900 + 0x0010 + 0x0008:
                    return "Receive Time LL EPU";

                case 0x0900 + 0x0010 + 0x000a:
                    return "Receive Time LH EPU";

                case 0x0900 + 0x0010 + 0x000c:
                    return "Receive Time HL EPU";

                case 0x0900 + 0x0010 + 0x000e:
                    return "Receive Time HH EPU";

                // From 0x0920, the four words up to 0x0926 hold the system time offset; delay,
                // difference and speed counter registers follow from 0x0928.
                case 0x0900 + 0x0010 + 0x0010:
                    return "System Time Offset LL";

                case 0x0900 + 0x0010 + 0x0012:
                    return "System Time Offset LH";

                case 0x0900 + 0x0010 + 0x0014:
                    return "System Time Offset HL";

                case 0x0900 + 0x0010 + 0x0016:
                    return "System Time Offset HH";

                case 0x0900 + 0x0010 + 0x0018:
                    return "System Time Delay L";

                case 0x0900 + 0x0010 + 0x001a:
                    return "System Time Delay H";

                case 0x0900 + 0x0010 + 0x001c:
                    return "System Time Difference L";

                case 0x0900 + 0x0010 + 0x001e:
                    return "System Time Difference H";

                case 0x0900 + 0x0010 + 0x0020:
                    return "Speed Counter Start";

                case 0x0900 + 0x0010 + 0x0022:
                    return "Speed Counter Diff";

                case 0x0900 + 0x0010 + 0x0024:
                    return "Speed Counter/SysTime Diff Filter Depth";


                // SYNC and latch registers are based at 0x0980; for example, 0x0980 + 0x0020 is
                // 0x09A0, the low word of the SYNC0 cycle time.
                case 0x0980:
                    return "SYNC Out Unit Activation / Cyclic Unit Control";

                case 0x0980 + 0x0002:
                    return "Pulse Length of SyncSignals";

                case 0x0980 + 0x0004:
                    return "Activation Status";

                case 0x0980 + 0x000e:
                    return "SYNC1/SYNC0 Status";

                case 0x0980 + 0x0010:
                    return "Next SYNC0 Pulse LL / Start Time LL Cyclic Operation";

                case 0x0980 + 0x0012:
                    return "Next SYNC0 Pulse LH / Start Time LH Cyclic Operation";

                case 0x0980 + 0x0014:
                    return "Next SYNC0 Pulse HL / Start Time HL Cyclic Operation";

                case 0x0980 + 0x0016:
                    return "Next SYNC0 Pulse HH / Start Time HH Cyclic Operation";

                case 0x0980 + 0x0018:
                    return "Next SYNC1 Pulse LL";

                case 0x0980 + 0x001a:
                    return "Next SYNC1 Pulse LH";

                case 0x0980 + 0x001c:
                    return "Next SYNC1 Pulse HL";

                case 0x0980 + 0x001e:
                    return "Next SYNC1 Pulse HH";

                case 0x0980 + 0x0020:
                    return "SYNC0 Cycle Time L";

                case 0x0980 + 0x0022:
                    return "SYNC0 Cycle Time H";

                case 0x0980 + 0x0024:
                    return "SYNC1 Cycle Time L";

                case 0x0980 + 0x0026:
                    return "SYNC1 Cycle Time H";


                case 0x0980 + 0x0028:
                    return "Latch 1/0 Control";

                case 0x0980 + 0x002e:
                    return "Latch 1/0 Status";

                case 0x0980 + 0x0030:
                    return "Latch0 Time LL Positive Edge";

                case 0x0980 + 0x0032:
                    return "Latch0 Time LH Positive Edge";

                case 0x0980 + 0x0034:
                    return "Latch0 Time HL Positive Edge";

                case 0x0980 + 0x0036:
                    return "Latch0 Time HH Positive Edge";

                case 0x0980 + 0x0038:
                    return "Latch0 Time LL Negative Edge";

                case 0x0980 + 0x003a:
                    return "Latch0 Time LH Negative Edge";

                case 0x0980 + 0x003c:
                    return "Latch0 Time HL Negative Edge";

                case 0x0980 + 0x003e:
                    return "Latch0 Time HH Negative Edge";

                case 0x0980 + 0x0040:
                    return "Latch1 Time LL Positive Edge";

                case 0x0980 + 0x0042:
                    return "Latch1 Time LH Positive Edge";

                case 0x0980 + 0x0044:
                    return "Latch1 Time HL Positive Edge";

                case 0x0980 + 0x0046:
                    return "Latch1 Time HH Positive Edge";

                case 0x0980 + 0x0048:
                    return "Latch1 Time LL Negative Edge";

                case 0x0980 + 0x004a:
                    return "Latch1 Time LH Negative Edge";

                case 0x0980 + 0x004c:
                    return "Latch1 Time HL Negative Edge";

                case 0x0980 + 0x004e:
                    return "Latch1 Time HH Negative Edge";


                case 0x0980 + 0x0070:
                    return "EtherCAT Buffer Change Event Time L";

                case 0x0980 + 0x0072:
                    return "EtherCAT Buffer Change Event Time H";

                case 0x0980 + 0x0078:
                    return "PDI Buffer Start Event Time L";

                case 0x0980 + 0x007a:
                    return "PDI Buffer Start Event Time H";

                // 0x1000 and 0x1002 share one label; other addresses in this area give "-".
                case 0x1000:
                    return "Process Data RAM/Digital IO Input Data";

                case 0x1002:
                    return "Process Data RAM/Digital IO Input Data";


                // Digital output and general-purpose I/O words lie from 0x0F00 to 0x0F1E, each
                // 32-bit value split into named 16-bit parts.
                case 0x0F00:
                    return "Digital I/O Output Data L";

                case 0x0F02:
                    return "Digital I/O Output Data H";

                case 0x0F10:
                    return "GP Outputs LL";

                case 0x0F12:
                    return "GP Outputs LH";

                case 0x0F14:
                    return "GP Outputs HL";

                case 0x0F16:
                    return "GP Outputs HH";

                case 0x0F18:
                    return "GP Inputs LL";

                case 0x0F1a:
                    return "GP Inputs LH";

                case 0x0F1c:
                    return "GP Inputs HL";

                case 0x0F1e:
                    return "GP Inputs HH";

                // Any address not matched above, including addresses outside every known block, is
                // shown as "-".
                default:
                    return "-";
            }
        }
    }

}
