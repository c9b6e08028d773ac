/*
 * Builds a fixed catalogue of data entries, grouped by SlType, and lets callers look entries up
 * within a group. NCData's constructor fills one NCDataGroup per SlType, sized by the counts in
 * TelmeDor.Config. Each entry is an NCDataGroupElement that stores an index, an id/address, a bit
 * length, an entry name, a display name, a type string and an input flag. Lookups go from
 * NCData.FindElement to the matching group's FindElement, which returns the first match in
 * insertion order and sets its Used flag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;

namespace JALDERIO
{
    /// <summary>
    /// Owns the catalogue; a new instance is fully populated as soon as its constructor returns.
    /// </summary>
    public class NCData
    {
        /// <summary>
        /// Keyed by SlType and kept in enum order, with one group per key; SortedList.Add throws on
        /// a repeated key.
        /// </summary>
        public SortedList <SlType,NCDataGroup> Groups;

        public NCData()
        {
            Groups = new SortedList <SlType,NCDataGroup> ();

            // Must run only once per instance, because a second run would call Groups.Add with
            // keys that already exist and throw.
            fillNCDatas();
        }

        /// <summary>
        /// Adds each group and then its entries in a fixed order, and that order matters:
        /// FindElement returns the first entry that matches. When a configured count is zero or
        /// negative, its loop adds nothing but the group is still created, empty.
        /// </summary>
        private void fillNCDatas()
        {

            //UNUSED
            Groups.Add(SlType.UNKNOWN, new NCDataGroup(ZentaDex_Resource.NOTUSED, SlType.UNKNOWN));
            // Both entries here use negative ids. FindElement compares an int id with a uint
            // address, so a negative id never matches and these entries can only be found by index
            // and name.
            Groups[SlType.UNKNOWN].Datas.Add(new NCDataGroupElement(0, -1, -1, 0, "", ZentaDex_Resource.NOTUSED, "", true, SlType.UNKNOWN));
            Groups[SlType.UNKNOWN].Datas.Add(new NCDataGroupElement(1, -1, -2, 0, "", ZentaDex_Resource.NOTUSED, "", false, SlType.UNKNOWN));

            //INPUT
            Groups.Add(SlType.ECAT_IN, new NCDataGroup(ZentaDex_Resource.INPUT, SlType.ECAT_IN));
            // Each configured input gives four iterations, one per byte; i is the running byte
            // index across all inputs.
            for (int i = 0; i < TelmeDor.Config.NumberOfPLCInputs * 4; i++)
            {
                // addr1 is the input number i/4 and addr2 is the byte within it, 0 to 3.
                int addr1 = i / 4;
                int addr2 = i % 4;

                // Pairs of input numbers share a multiple of ten, and the odd one of the pair gets
                // +1: 0 maps to 0, 1 to 1, 2 to 10, 3 to 11, 4 to 20, 5 to 21.
                if (addr1 % 2 > 0)
                {
                    // Odd example, 3: 3 - (1 + 1) = 1, times 10 = 10, plus 1 = 11.
                    addr1 = addr1 - (addr1 / 2 + 1);
                    addr1 *= 10;
                    addr1++;
                }
                else
                {
                    // Even example, 4: 4 - 2 = 2, times 10 = 20.
                    addr1 = addr1 - (addr1 / 2);
                    addr1 *= 10;
                }

                // addr2 times 8 gives the starting bit of the byte. For example, i = 10 gives
                // addr1 10 and addr2 2, so the name is "INP010.16".
                string inpname = "INP" + addr1.ToString("D3") + "." + (addr2 * 8).ToString("D2");

                // On the first byte of each input, a 32-bit whole-word entry is added before the
                // byte entry. Both have id 0, so a lookup by address for that index returns the
                // word entry.
                if (addr2 == 0)
                    Groups[SlType.ECAT_IN].Datas.Add(new NCDataGroupElement(i, addr1, 0, 32, "Inputs", "INP" + addr1.ToString("D3"), "UINT", true, SlType.ECAT_IN));

                // The computed input number goes into OwnGrId, while the id stays 0 for every
                // input byte.
                Groups[SlType.ECAT_IN].Datas.Add(new NCDataGroupElement(i, addr1, 0, 8, "Inputs", inpname, "BYTE", true, SlType.ECAT_IN));
            }

            //OUTPUT
            Groups.Add(SlType.ECAT_OUT, new NCDataGroup(ZentaDex_Resource.OUTPUT, SlType.ECAT_OUT));
            // Same four-bytes-per-output layout as the inputs, but without the odd/even pairing.
            for (int i = 0; i < TelmeDor.Config.NumberOfPLCOutputs * 4; i++)
            {
                // Output numbers go up in steps of ten: i = 4..7 gives 10, and i = 8..11 gives 20.
                int addr1 = (i / 4) * 10;
                int addr2 = i % 4;
                string outpname = "OUT" + addr1.ToString("D3") + "." + (addr2 * 8).ToString("D2");

                // As with the inputs, the whole-word entry comes first and shares id 0 with the
                // first byte entry.
                if (addr2 == 0)
                    Groups[SlType.ECAT_OUT].Datas.Add(new NCDataGroupElement(i, addr1, 0, 32, "Outputs", "OUT" + addr1.ToString("D3"), "UINT", false, SlType.ECAT_OUT));

                Groups[SlType.ECAT_OUT].Datas.Add(new NCDataGroupElement(i, addr1, 0, 8, "Outputs", outpname, "BYTE", false, SlType.ECAT_OUT));

                // One 1-bit entry per output byte, with id 30 and OwnGrId -1. Unlike the rest of
                // this group it has the input flag set. Its name ends in the byte number, for
                // example "OUT010->2. byte ".
                Groups[SlType.ECAT_OUT].Datas.Add(new NCDataGroupElement(i, -1, 30, 1, "Short", "OUT" + addr1.ToString("D3") + "->" + addr2.ToString() + ". byte " + ZentaDex_Resource.SHORT, "BIT", true, SlType.ECAT_OUT));
            }

            //KBECAT
            Groups.Add(SlType.KB2ECAT, new NCDataGroup(ZentaDex_Resource.KEYBOARD, SlType.KB2ECAT));
            // Every keyboard index gets the same set of entries; among the entry names, only the
            // Beep entry includes the index.
            for (int i = 0; i < TelmeDor.Config.NumberOfPLCKeybNumber; i++)
            {
                // The 32-bit word and its first byte share id 0 (and ids 13, 30 and 36 below are
                // shared the same way), so a lookup by address returns the word. Several entries
                // also share an entry name, so a lookup by name returns the first one added.
                Groups[SlType.KB2ECAT].Datas.Add(new NCDataGroupElement(i, 0, 0, 32, "MachinePushbuttons", "MKBTNS0", "UINT", true, SlType.KB2ECAT));
                Groups[SlType.KB2ECAT].Datas.Add(new NCDataGroupElement(i, 0, 0, 8, "MachinePushbuttons", "MKBTNS0 0-7", "BYTE", true, SlType.KB2ECAT));
                Groups[SlType.KB2ECAT].Datas.Add(new NCDataGroupElement(i, 0, 10, 8, "MachinePushbuttons", "MKBTNS0 8-15", "BYTE", true, SlType.KB2ECAT));
                Groups[SlType.KB2ECAT].Datas.Add(new NCDataGroupElement(i, 0, 11, 8, "MachinePushbuttons", "MKBTNS0 16-23", "BYTE", true, SlType.KB2ECAT));
                Groups[SlType.KB2ECAT].Datas.Add(new NCDataGroupElement(i, 0, 12, 8, "MachinePushbuttons", "MKBTNS0 24-31", "BYTE", true, SlType.KB2ECAT));

                Groups[SlType.KB2ECAT].Datas.Add(new NCDataGroupElement(i, 1, 13, 32, "MachinePushbuttons", "MKBTNS1", "UINT", true, SlType.KB2ECAT));
                Groups[SlType.KB2ECAT].Datas.Add(new NCDataGroupElement(i, 1, 13, 8, "MachinePushbuttons", "MKBTNS1 0-7", "BYTE", true, SlType.KB2ECAT));
                Groups[SlType.KB2ECAT].Datas.Add(new NCDataGroupElement(i, 1, 14, 8, "MachinePushbuttons", "MKBTNS1 8-15", "BYTE", true, SlType.KB2ECAT));
                Groups[SlType.KB2ECAT].Datas.Add(new NCDataGroupElement(i, 1, 15, 8, "MachinePushbuttons", "MKBTNS1 16-23", "BYTE", true, SlType.KB2ECAT));
                Groups[SlType.KB2ECAT].Datas.Add(new NCDataGroupElement(i, 1, 16, 8, "MachinePushbuttons", "MKBTNS1 24-31", "BYTE", true, SlType.KB2ECAT));

                // OwnGrId -1 marks entries that do not belong to either of the two button/LED
                // banks, 0 or 1.
                Groups[SlType.KB2ECAT].Datas.Add(new NCDataGroupElement(i, -1, 1, 8, "PnpCode", "Keyboard type", "BYTE", true, SlType.KB2ECAT));
                Groups[SlType.KB2ECAT].Datas.Add(new NCDataGroupElement(i, -1, 2, 32, "Yaxley", "MKFOVER", "UINT", true, SlType.KB2ECAT));
                Groups[SlType.KB2ECAT].Datas.Add(new NCDataGroupElement(i, -1, 3, 32, "MainSpindle", "MKSOVER", "UINT", true, SlType.KB2ECAT));
                Groups[SlType.KB2ECAT].Datas.Add(new NCDataGroupElement(i, -1, 4, 24, "ScanCodes", "Windows keys ", "BYTE[3] ", true, SlType.KB2ECAT));
                Groups[SlType.KB2ECAT].Datas.Add(new NCDataGroupElement(i, -1, 8, 8, "Beep", "VELRETOR Beep sign " + i.ToString("D1"), "BYTE", true, SlType.KB2ECAT));
                Groups[SlType.KB2ECAT].Datas.Add(new NCDataGroupElement(i, -1, 9, 8, "Input", "MKBTNS0 INP1/INP2", "BYTE", true, SlType.KB2ECAT));                
                Groups[SlType.KB2ECAT].Datas.Add(new NCDataGroupElement(i, -1, 17, 64, "iButton", "MKIBTN", "LONG", true, SlType.KB2ECAT));

                // The entries with the input flag cleared use ids 30 to 40, so they stay apart
                // from the flagged ones, which use 0 to 17.
                Groups[SlType.KB2ECAT].Datas.Add(new NCDataGroupElement(i, 0, 30, 32, "LEDs", "MKLEDS0", "UINT", false, SlType.KB2ECAT));
                Groups[SlType.KB2ECAT].Datas.Add(new NCDataGroupElement(i, 0, 30, 8, "LEDs", "MKLEDS0 0-7", "BYTE", false, SlType.KB2ECAT));
                Groups[SlType.KB2ECAT].Datas.Add(new NCDataGroupElement(i, 0, 33, 8, "LEDs", "MKLEDS0 8-15", "BYTE", false, SlType.KB2ECAT));
                Groups[SlType.KB2ECAT].Datas.Add(new NCDataGroupElement(i, 0, 34, 8, "LEDs", "MKLEDS0 16-23", "BYTE", false, SlType.KB2ECAT));
                Groups[SlType.KB2ECAT].Datas.Add(new NCDataGroupElement(i, 0, 35, 8, "LEDs", "MKLEDS0 24-31", "BYTE", false, SlType.KB2ECAT));

                Groups[SlType.KB2ECAT].Datas.Add(new NCDataGroupElement(i, 1, 36, 32, "LEDs", "MKLEDS1", "UINT", false, SlType.KB2ECAT));
                Groups[SlType.KB2ECAT].Datas.Add(new NCDataGroupElement(i, 1, 36, 8, "LEDs", "MKLEDS1 0-7", "BYTE", false, SlType.KB2ECAT));
                Groups[SlType.KB2ECAT].Datas.Add(new NCDataGroupElement(i, 1, 37, 8, "LEDs", "MKLEDS1 8-15", "BYTE", false, SlType.KB2ECAT));
                Groups[SlType.KB2ECAT].Datas.Add(new NCDataGroupElement(i, 1, 38, 8, "LEDs", "MKLEDS1 16-23", "BYTE", false, SlType.KB2ECAT));
                Groups[SlType.KB2ECAT].Datas.Add(new NCDataGroupElement(i, 1, 39, 8, "LEDs", "MKLEDS1 24-31", "BYTE", false, SlType.KB2ECAT));

                // Both this entry and the next are 8-bit entries with OwnGrId -1, placed between
                // the LED banks and the keyboard control word.
                Groups[SlType.KB2ECAT].Datas.Add(new NCDataGroupElement(i, -1, 31, 8, "NcReady", "NcReady sign", "BYTE", false, SlType.KB2ECAT));
                Groups[SlType.KB2ECAT].Datas.Add(new NCDataGroupElement(i, -1, 32, 8, "Output", "MKLEDS0 OUT1/OUT2", "BYTE", false, SlType.KB2ECAT));
                Groups[SlType.KB2ECAT].Datas.Add(new NCDataGroupElement(i, -1, 40, 32, "KeybControl", "Keyboard control", "UINT", false, SlType.KB2ECAT));
            }

            //HWHEELS
            Groups.Add(SlType.HWHEEL, new NCDataGroup(ZentaDex_Resource.HWHEEL, SlType.HWHEEL));
            // Six entries per configured unit: ids 0 to 3 have the input flag set, and ids 30 and
            // 31 have it cleared.
            for (int i = 0; i < TelmeDor.Config.NumberOfPLCHwNumber; i++)
            {
                Groups[SlType.HWHEEL].Datas.Add(new NCDataGroupElement(i, -1,  0, 8, "AxisBits", "HWBITS 0-7", "BYTE", true, SlType.HWHEEL));
                Groups[SlType.HWHEEL].Datas.Add(new NCDataGroupElement(i, -1,  1, 8, "IncrBits", "HWBITS 8-13", "BYTE", true, SlType.HWHEEL));
                Groups[SlType.HWHEEL].Datas.Add(new NCDataGroupElement(i, -1,  2, 8, "MoveBits", "HWMOVE", "CHAR", true, SlType.HWHEEL));
                Groups[SlType.HWHEEL].Datas.Add(new NCDataGroupElement(i, -1,  3, 32, "TTL position", "TTLPOS", "UINT", true, SlType.HWHEEL));
                Groups[SlType.HWHEEL].Datas.Add(new NCDataGroupElement(i, -1, 30, 8, "AxisLeds", "HWLEDS 0-7", "BYTE", false, SlType.HWHEEL));
                Groups[SlType.HWHEEL].Datas.Add(new NCDataGroupElement(i, -1, 31, 8, "IncrLeds", "HWLEDS 8-13", "BYTE", false, SlType.HWHEEL));
            }

            //DRIVE
            Groups.Add(SlType.DRIVE, new NCDataGroup(ZentaDex_Resource.DRIVE, SlType.DRIVE));
            // One block of entries for each axis and spindle together; the drive index is the axis
            // count plus the spindle index.
            for (int i = 0; i < TelmeDor.Config.NumberOfAxes + TelmeDor.Config.NumberOfSpindles; i++)
            {
                //Writable
                Groups[SlType.DRIVE].Datas.Add(new NCDataGroupElement(i, -1, 30, 32, "SpeedSetValue", "NC-Drive speed signal " + i.ToString(), "INT", false, SlType.DRIVE));
                // Entries with the input flag cleared use ids 30 to 38, and the flagged entries
                // below use 0 to 18, so no id in this group is used twice for the same index.
                Groups[SlType.DRIVE].Datas.Add(new NCDataGroupElement(i, -1, 31, 32, "VELRETOR ControlDword", "DP_CTRL VELRETOR", "UINT", false, SlType.DRIVE));
                Groups[SlType.DRIVE].Datas.Add(new NCDataGroupElement(i, -1, 34, 32, "ControlDword", "DP_CTRL", "UINT", false, SlType.DRIVE));
                Groups[SlType.DRIVE].Datas.Add(new NCDataGroupElement(i, -1, 35, 32, "PositionSetValue", "NC-Drive position signal " + i.ToString(), "INT", false, SlType.DRIVE));
                Groups[SlType.DRIVE].Datas.Add(new NCDataGroupElement(i, -1, 36, 32, "StepDirCommand", "NC-Drive step/dir signal " + i.ToString(), "INT", false, SlType.DRIVE));
                Groups[SlType.DRIVE].Datas.Add(new NCDataGroupElement(i, -1, 37, 16, "TorqueLimitPos", "NC-Drive torque limit value in positive direction" + i.ToString(), "USHORT", false, SlType.DRIVE));
                Groups[SlType.DRIVE].Datas.Add(new NCDataGroupElement(i, -1, 38, 16, "TorqueLimitNeg", "NC-Drive torque limit value in negative direction" + i.ToString(), "USHORT", false, SlType.DRIVE));
                
                //Readable
                Groups[SlType.DRIVE].Datas.Add(new NCDataGroupElement(i, -1, 0, 64, "ActualPosition", "Drive-NC Encoder Position64", "LONG", true, SlType.DRIVE));
                // Several entry names carry "VELRETOR"; the name is kept as it stands.
                Groups[SlType.DRIVE].Datas.Add(new NCDataGroupElement(i, -1, 1, 32, "VELRETOR StatusDword", "DN_STATUS VELRETOR", "UINT", true, SlType.DRIVE));
                Groups[SlType.DRIVE].Datas.Add(new NCDataGroupElement(i, -1, 2, 32, "ErrorDword", "DN_ERR", "UINT", true, SlType.DRIVE));
                Groups[SlType.DRIVE].Datas.Add(new NCDataGroupElement(i, -1, 3, 32, "MessageCode", "Drive-NC Message Code", "UINT", true, SlType.DRIVE));
                Groups[SlType.DRIVE].Datas.Add(new NCDataGroupElement(i, -1, 4, 32, "MessageData", "Drive-NC Message Data", "UINT", true, SlType.DRIVE));
                Groups[SlType.DRIVE].Datas.Add(new NCDataGroupElement(i, -1, 5, 32, "ExtData1", "Drive-NC Extra Data 1", "FLOAT", true, SlType.DRIVE));
                Groups[SlType.DRIVE].Datas.Add(new NCDataGroupElement(i, -1, 6, 32, "ExtData2", "Drive-NC Extra Data 2", "FLOAT", true, SlType.DRIVE));
                Groups[SlType.DRIVE].Datas.Add(new NCDataGroupElement(i, -1, 7, 32, "ExtData3", "Drive-NC Extra Data 3", "FLOAT", true, SlType.DRIVE));
                Groups[SlType.DRIVE].Datas.Add(new NCDataGroupElement(i, -1, 8, 32, "ExtData4", "Drive-NC Extra Data 4", "FLOAT", true, SlType.DRIVE));
                Groups[SlType.DRIVE].Datas.Add(new NCDataGroupElement(i, -1, 9, 16, "TimeStamp", "TimeStamp value", "USHORT", true, SlType.DRIVE));
                
                // Ids 10 and 11 are not used in this group.
                Groups[SlType.DRIVE].Datas.Add(new NCDataGroupElement(i, -1, 12, 32, "StatusDword", "DN_STATUS", "UINT", true, SlType.DRIVE));
                Groups[SlType.DRIVE].Datas.Add(new NCDataGroupElement(i, -1, 13, 16, "TimeStampRef", "TimeStamp reference", "USHORT", true, SlType.DRIVE));
                Groups[SlType.DRIVE].Datas.Add(new NCDataGroupElement(i, -1, 14, 32, "ReferencePosition", "Reference position", "INT", true, SlType.DRIVE));
                Groups[SlType.DRIVE].Datas.Add(new NCDataGroupElement(i, -1, 15, 1, "ReferenceSign", "Reference signal", "BIT", true, SlType.DRIVE));
                Groups[SlType.DRIVE].Datas.Add(new NCDataGroupElement(i, -1, 16, 32, "Motor I/In (%)", "Motor relative current value (%)", "FLOAT", true, SlType.DRIVE));
                Groups[SlType.DRIVE].Datas.Add(new NCDataGroupElement(i, -1, 17, 16, "Motor torque (0.1%)", "Motor actual torque value (0.1%)", "SHORT", true, SlType.DRIVE));
                Groups[SlType.DRIVE].Datas.Add(new NCDataGroupElement(i, -1, 18, 1, "Motor torque limit", "Motor reached the torque limit", "BIT", true, SlType.DRIVE));
            }            

            //NCSYM
            Groups.Add(SlType.NCSYM, new NCDataGroup(ZentaDex_Resource.NCSYM, SlType.NCSYM));
            // The loop runs exactly once, so every entry in this group has index 0.
            for (int i = 0; i < 1; i++)
            {
                Groups[SlType.NCSYM].Datas.Add(new NCDataGroupElement(i, -1, 30, 32, "TimeSlice", "NC-TimeSlice [nsec]", "UINT", false, SlType.NCSYM));
                Groups[SlType.NCSYM].Datas.Add(new NCDataGroupElement(i, -1, 31, 1, "MON", "NC-Machine ON signal", "BIT", false, SlType.NCSYM));
                Groups[SlType.NCSYM].Datas.Add(new NCDataGroupElement(i, -1, 32, 1, "NCReady", "NCReady signal", "BIT", false, SlType.NCSYM));
            }

            //ISA Robot
            Groups.Add(SlType.ISA104, new NCDataGroup(ZentaDex_Resource.ISA, SlType.ISA104));
            // Fixed entries with index 0; no configured count applies to this group.
            Groups[SlType.ISA104].Datas.Add(new NCDataGroupElement(0, -1, 30, 32, "TimeSlice", "NC-TimeSlice [nsec]", "UINT", false, SlType.ISA104));
            Groups[SlType.ISA104].Datas.Add(new NCDataGroupElement(0, -1, 31, 32, "IfcCardsUsed", "Number of Interface cards", "UINT", false, SlType.ISA104));
            Groups[SlType.ISA104].Datas.Add(new NCDataGroupElement(0, -1, 32, 32, "AxesUsed", "Axes configuration", "UINT", false, SlType.ISA104));
            Groups[SlType.ISA104].Datas.Add(new NCDataGroupElement(0, -1, 33, 32, "CpuCommand", "CPU command", "NCTCPU_COM ", false, SlType.ISA104));
            // The length is in bits: 32 bytes times 8 gives 256.
            Groups[SlType.ISA104].Datas.Add(new NCDataGroupElement(0, -1, 34, 32 * 8, "Out", "Ifc outputs", "BYTE[32] ", false, SlType.ISA104));
            // 40 * 8 * 8 gives a length of 2560 bits. This is the only entry in the group with
            // OwnGrId 0 instead of -1.
            Groups[SlType.ISA104].Datas.Add(new NCDataGroupElement(0, 0, 35, 40 * 8 * 8, "AxesCom", "Axis command", "NCTMU_OUT[16] ", false, SlType.ISA104));
            Groups[SlType.ISA104].Datas.Add(new NCDataGroupElement(0, -1, 0, 32, "DrvStatus", "Driver status", "UINT", true, SlType.ISA104));
            Groups[SlType.ISA104].Datas.Add(new NCDataGroupElement(0, -1, 1, 32, "CpuStatus", "CPU status", "NCTCPU_STAT ", true, SlType.ISA104));
            // 64 * 8 gives 512 bits. The next entry, 48 * 8 * 8, gives 3072.
            Groups[SlType.ISA104].Datas.Add(new NCDataGroupElement(0, -1, 2, 64 * 8, "Input", "Ifc inputs", "BYTE[64] ", true, SlType.ISA104));
            Groups[SlType.ISA104].Datas.Add(new NCDataGroupElement(0, -1, 3, 48 * 8 * 8, "AxesPos", "Axis data", "NCTMU_IN[16] ", true, SlType.ISA104));
            
            //Probes
            Groups.Add(SlType.PROBE, new NCDataGroup(ZentaDex_Resource.PROBE, SlType.PROBE));
            // The probe entries use indexes starting at 0.
            for (int i = 0; i < TelmeDor.Config.NumberOfProbe; i++)
            {
                Groups[SlType.PROBE].Datas.Add(new NCDataGroupElement(i, -1, 0, 1, "TS0", "Probe Input Latch0", "BIT", true, SlType.PROBE));
                Groups[SlType.PROBE].Datas.Add(new NCDataGroupElement(i, -1, 1, 1, "TS1", "Probe Input Latch1", "BIT", true, SlType.PROBE));
                Groups[SlType.PROBE].Datas.Add(new NCDataGroupElement(i, -1, 2, 1, "RDY1", "Probe Ready1", "BIT", true, SlType.PROBE));
                Groups[SlType.PROBE].Datas.Add(new NCDataGroupElement(i, -1, 3, 1, "RDY2", "Probe Ready2", "BIT", true, SlType.PROBE));
                Groups[SlType.PROBE].Datas.Add(new NCDataGroupElement(i, -1, 4, 1, "RDY3", "Probe Ready3", "BIT", true, SlType.PROBE));
                Groups[SlType.PROBE].Datas.Add(new NCDataGroupElement(i, -1, 30, 1, "TPR", "Touch Request", "BIT", false, SlType.PROBE));
                Groups[SlType.PROBE].Datas.Add(new NCDataGroupElement(i, -1, 31, 1, "OUT1", "Probe Output1", "BIT", false, SlType.PROBE));
                Groups[SlType.PROBE].Datas.Add(new NCDataGroupElement(i, -1, 32, 1, "OUT2", "Probe Output2", "BIT", false, SlType.PROBE));
            }
            // Spindle entries share this group but use index 100 + spindle number. With fewer than
            // 100 probes, their indexes therefore never clash with probe indexes, even though the
            // ids and names repeat (TS0, TS1, TPR).
            for (int i = 0; i < TelmeDor.Config.NumberOfSpindles; i++)
            {
                Groups[SlType.PROBE].Datas.Add(new NCDataGroupElement(100 + i, -1, 0, 1, "TS0", "Orient point Latch0", "BIT", true, SlType.PROBE));
                Groups[SlType.PROBE].Datas.Add(new NCDataGroupElement(100 + i, -1, 1, 1, "TS1", "Orient point Latch1", "BIT", true, SlType.PROBE));
                Groups[SlType.PROBE].Datas.Add(new NCDataGroupElement(100 + i, -1, 30, 1, "TPR", "Orient searching request", "BIT", false, SlType.PROBE));
            }
                        
            //Analog
            Groups.Add(SlType.ANALOG, new NCDataGroup(ZentaDex_Resource.ANALOG, SlType.ANALOG));
            // Each analog channel has two entries with the input flag set (ids 0 and 1) and two
            // with it cleared (ids 30 and 31).
            for (int i = 0; i < TelmeDor.Config.NumberOfAnalog; i++)
            {
                Groups[SlType.ANALOG].Datas.Add(new NCDataGroupElement(i, -1, 0, 32, "EcatStatusWord", "IN_1", "INT", true, SlType.ANALOG));
                Groups[SlType.ANALOG].Datas.Add(new NCDataGroupElement(i, -1, 1, 32, "AnalogBitValue", "ANINPUTS", "INT", true, SlType.ANALOG));

                Groups[SlType.ANALOG].Datas.Add(new NCDataGroupElement(i, -1, 30, 32, "EcatControlWord", "OP_1", "INT", false, SlType.ANALOG));
                Groups[SlType.ANALOG].Datas.Add(new NCDataGroupElement(i, -1, 31, 32, "Analog output", "ANOUTPUTS", "INT", false, SlType.ANALOG));
            }

            //Power
            Groups.Add(SlType.PWRMEAS, new NCDataGroup(ZentaDex_Resource.PWRMEAS, SlType.PWRMEAS));

            // Single set of entries with index 0; id 0 is 16 bits wide, while the measured values
            // are 32-bit FLOAT entries.
            Groups[SlType.PWRMEAS].Datas.Add(new NCDataGroupElement(0, -1, 0, 16, "EcatStatusWord", "PWR_STS", "SHORT", true, SlType.PWRMEAS));
            Groups[SlType.PWRMEAS].Datas.Add(new NCDataGroupElement(0, -1, 1, 32, "Analog00", "PWR_AN1", "FLOAT", true, SlType.PWRMEAS));
            Groups[SlType.PWRMEAS].Datas.Add(new NCDataGroupElement(0, -1, 2, 32, "Analog01", "PWR_AN2", "FLOAT", true, SlType.PWRMEAS));
            Groups[SlType.PWRMEAS].Datas.Add(new NCDataGroupElement(0, -1, 3, 32, "Analog02", "PWR_AN3", "FLOAT", true, SlType.PWRMEAS));
            Groups[SlType.PWRMEAS].Datas.Add(new NCDataGroupElement(0, -1, 4, 32, "Analog03", "PWR_AN4", "FLOAT", true, SlType.PWRMEAS));
            Groups[SlType.PWRMEAS].Datas.Add(new NCDataGroupElement(0, -1, 5, 32, "Analog04", "PWR_AN5", "FLOAT", true, SlType.PWRMEAS));
            Groups[SlType.PWRMEAS].Datas.Add(new NCDataGroupElement(0, -1, 6, 32, "Analog05", "PWR_AN6", "FLOAT", true, SlType.PWRMEAS));
            Groups[SlType.PWRMEAS].Datas.Add(new NCDataGroupElement(0, -1, 7, 1, "PhasePositive", "PWR_PHP", "BIT", true, SlType.PWRMEAS));

            // Ids 8 to 11 are left out, so the values continue from 12 to 26.
            Groups[SlType.PWRMEAS].Datas.Add(new NCDataGroupElement(0, -1, 12, 32, "P", "PWR_P", "FLOAT", true, SlType.PWRMEAS));
            Groups[SlType.PWRMEAS].Datas.Add(new NCDataGroupElement(0, -1, 13, 32, "PowerFactor", "PWR_PF", "FLOAT", true, SlType.PWRMEAS));
            Groups[SlType.PWRMEAS].Datas.Add(new NCDataGroupElement(0, -1, 14, 32, "S", "PWR_S", "FLOAT", true, SlType.PWRMEAS));
            Groups[SlType.PWRMEAS].Datas.Add(new NCDataGroupElement(0, -1, 15, 32, "Q", "PWR_Q", "FLOAT", true, SlType.PWRMEAS));
            Groups[SlType.PWRMEAS].Datas.Add(new NCDataGroupElement(0, -1, 16, 32, "V1", "PWR_V1", "FLOAT", true, SlType.PWRMEAS));
            Groups[SlType.PWRMEAS].Datas.Add(new NCDataGroupElement(0, -1, 17, 32, "V2", "PWR_V2", "FLOAT", true, SlType.PWRMEAS));
            Groups[SlType.PWRMEAS].Datas.Add(new NCDataGroupElement(0, -1, 18, 32, "V3", "PWR_V3", "FLOAT", true, SlType.PWRMEAS));
            Groups[SlType.PWRMEAS].Datas.Add(new NCDataGroupElement(0, -1, 19, 32, "I1", "PWR_I1", "FLOAT", true, SlType.PWRMEAS));
            Groups[SlType.PWRMEAS].Datas.Add(new NCDataGroupElement(0, -1, 20, 32, "I2", "PWR_I2", "FLOAT", true, SlType.PWRMEAS));
            Groups[SlType.PWRMEAS].Datas.Add(new NCDataGroupElement(0, -1, 21, 32, "I3", "PWR_I3", "FLOAT", true, SlType.PWRMEAS));
            Groups[SlType.PWRMEAS].Datas.Add(new NCDataGroupElement(0, -1, 22, 32, "V12", "PWR_V12", "FLOAT", true, SlType.PWRMEAS));
            Groups[SlType.PWRMEAS].Datas.Add(new NCDataGroupElement(0, -1, 23, 32, "V23", "PWR_V23", "FLOAT", true, SlType.PWRMEAS));
            Groups[SlType.PWRMEAS].Datas.Add(new NCDataGroupElement(0, -1, 24, 32, "V31", "PWR_V31", "FLOAT", true, SlType.PWRMEAS));
            Groups[SlType.PWRMEAS].Datas.Add(new NCDataGroupElement(0, -1, 25, 32, "Frequency", "PWR_FR", "FLOAT", true, SlType.PWRMEAS));
            Groups[SlType.PWRMEAS].Datas.Add(new NCDataGroupElement(0, -1, 26, 32, "Temperature", "PWR_TM", "FLOAT", true, SlType.PWRMEAS));

            // The only entry in this group with the input flag cleared, at id 30 like the control
            // entries of the other groups.
            Groups[SlType.PWRMEAS].Datas.Add(new NCDataGroupElement(0, -1, 30, 16, "EcatControlWord", "PWR_CTRL", "SHORT", false, SlType.PWRMEAS));

            //USRMEM
            Groups.Add(SlType.USRMEM, new NCDataGroup(ZentaDex_Resource.USRMEM, SlType.USRMEM));

            // Two entries per memory index, both with an empty entry name and negative ids. They
            // can only be reached by name, and a lookup by name always returns the first one,
            // which has the input flag set.
            for (int i = 0; i < TelmeDor.Config.NumberofUserMems; i++)
            {
                // Id -1 is used with the input flag set and -2 with it cleared, the same pair the
                // UNKNOWN group uses.
                Groups[SlType.USRMEM].Datas.Add(new NCDataGroupElement(i, -1, -1, 32, "", "Memory", "INT", true, SlType.USRMEM));
                Groups[SlType.USRMEM].Datas.Add(new NCDataGroupElement(i, -1, -2, 32, "", "Memory", "INT", false, SlType.USRMEM));
            }
        }

        /// <summary>
        /// Converts the integer to SlType without checking it against the enum; a value with no
        /// group simply returns null. On success, the found entry is marked as used.
        /// </summary>
        public NCDataGroupElement FindElement(int iType, int iTypeIdx, uint iTypeAddr)
        {
            // Any exception raised during the lookup is caught and returned as null, the same
            // result as "not found".
            try
            {
                if (Groups.ContainsKey((SlType)iType))
                {
                    return Groups[(SlType)iType].FindElement(iTypeIdx, iTypeAddr);
                }
                else
                    return null;
            }
            catch
            { 
                return null;
            }
        }

        /// <summary>
        /// Same as the address overload, but matches on the entry name within the given index; the
        /// comparison is exact and case-sensitive.
        /// </summary>
        public NCDataGroupElement FindElement(int iType, int iTypeIdx, string iXMLName)
        {
            try
            {
                if (Groups.ContainsKey((SlType)iType))
                {
                    return Groups[(SlType)iType].FindElement(iTypeIdx, iXMLName);
                }
                else
                    return null;
            }
            catch
            {
                return null;
            }        
        }
    }


    /// <summary>
    /// Holds a display name, its SlType and an ordered list of entries; the name and type cannot
    /// change after construction.
    /// </summary>
    public class NCDataGroup
    {
        string name;
        SlType type;
        /// <summary>
        /// A public field, so callers can add or reorder entries, and the order decides which entry
        /// FindElement returns first.
        /// </summary>
        public List<NCDataGroupElement> Datas;
        
        public NCDataGroup(string iname, SlType itype)
        {
            name = iname;
            type = itype;
            Datas = new List<NCDataGroupElement>();
        }

        public string Name { get { return name; } }
        public SlType GroupType { get { return type; } }
        
        /// <summary>
        /// Linear scan that returns the first entry with a matching index and id. The int id is
        /// widened with the uint address before comparing, so entries with negative ids never
        /// match.
        /// </summary>
        public NCDataGroupElement FindElement(int iTypeIdx, uint iTypeAddr)
        {
            foreach (NCDataGroupElement tel in Datas)
            {
                if (tel.GrNum == iTypeIdx && tel.ElId == iTypeAddr)
                {
                    // Finding an entry marks it as used, and nothing here clears the flag again.
                    tel.Used = true;
                    return tel;
                }
            }

            return null;
        }

        /// <summary>
        /// Linear scan on index and entry name. Several entries can share a name, for example
        /// "LEDs" or an empty string, and then the one added first wins and is the one marked as
        /// used.
        /// </summary>
        public NCDataGroupElement FindElement(int iTypeIdx, string iXMLName)
        {
            foreach (NCDataGroupElement tel in Datas)
            {
                if (tel.GrNum == iTypeIdx && tel.EntryName == iXMLName)
                {
                    tel.Used = true;
                    return tel;
                }
            }

            return null;
        }
    }

    /// <summary>
    /// Describes one entry. Length is in bits (1 for BIT, 8 for BYTE, 32 for UINT, 64 for LONG);
    /// the id is 0 or more, or -1/-2 for the unaddressed entries.
    /// </summary>
    public class NCDataGroupElement
    {
        int grNum;
        int entryIdAddr;
        int entryLength;

        string entryName;
        string name;
        string dataType;

        bool input;
        bool used;
        int ownGrId;
        SlType parent;

        /// <summary>
        /// The second argument becomes OwnGrId, and the fifth and sixth become EntryName and
        /// DispName; Used always starts as false.
        /// </summary>
        public NCDataGroupElement(int igrNum, int iowngrId, int ientryIdAddr, int ientryLength, string ientName, string iname, string idtype, bool iinput, SlType iparent)
        {
            used = false;
            grNum = igrNum;
            entryIdAddr = ientryIdAddr;
            entryLength = ientryLength;
            
            entryName = ientName;
            name = iname;

            input = iinput;
            dataType = idtype;
            ownGrId = iowngrId;

            parent = iparent;
        }

        /// <summary>
        /// Copies every field, including the current Used flag, into a new object, so changing the
        /// copy's GrNum, ElId or Used leaves the catalogue entry as it was.
        /// </summary>
        public NCDataGroupElement Clone()
        {
            // The object initializer sets the private field directly, which is allowed because it
            // is inside the same class.
            return new NCDataGroupElement(grNum, ownGrId, entryIdAddr, entryLength, entryName, name, dataType, input, parent) { used = this.used };
        }

        /// <summary>
        /// GrNum and ElId can be changed, and changing them changes which lookups find this entry.
        /// </summary>
        public int GrNum { get { return grNum; } set { grNum = value; } }
        public int OwnGrId { get { return ownGrId; } }
        /// <summary>
        /// The id is stored as int, while the lookup takes a uint address.
        /// </summary>
        public int ElId { get { return entryIdAddr; } set { entryIdAddr = value; } }
        /// <summary>
        /// Length is fixed after construction.
        /// </summary>
        public int Length { get { return entryLength; } }

        public string DispName { get { return name; } }
        public string EntryName { get { return entryName; } }

        /// <summary>
        /// Set when the entry is created, and read-only afterwards.
        /// </summary>
        public bool Input { get { return input; } }
        public bool Used { get { return used; } set { used = value; } }
        
        public string DataType { get { return dataType; } }
        public SlType ParentGroup { get { return parent; } }
    }
}
