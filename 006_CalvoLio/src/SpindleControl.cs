/*
 * Registers the spindle-control parameters, numbered 600 to 694, each with its choice list, and
 * fills in their defaults. It also copies later edits into the live spindle records in
 * AlnoTo.Parameters.Params.Spindle. The constructor must run first, since defValue, GetResTable
 * and SetVal all reach entries by list index. Those indices follow the parameter number less 600,
 * as the trailing numbers in defValue show. Spindle-specific values are kept per spindle index,
 * and Default-family values per channel index. The SetVal override stores each value through the
 * base class before deriving encoder and drive indices, the channel and the display name from it.
 */
using AlnoTo.Direct.Parameters;
using TelmeDor;
using System;
using System.Data;
using System.Text;

namespace CalvoLio
{
    class SpindleControl : GroupElements
    {
        /// <summary>
        /// Each Add registers one parameter with help id _hlpId plus a fixed offset. Offsets 0 to
        /// 38 are all used, so the group needs 39 consecutive help ids. Every range reuses offsets
        /// 11, 12 and 20 to 25.
        /// </summary>
        public SpindleControl(uint _hlpId)
            : base("Spindle Control", 90)
        {
            // Input type codes are the powers of two from 1 to 64. The SetVal override treats any
            // code of 8 or more as one that carries an encoder index.
            Add("Spindle Input Type", 600, Params.parFamily.Machine, Params.parType.Integer, _hlpId, 1, 64, 0, Params.parEffect.None, Params.parDim.Uint, TypeCode.Byte);
            this[0].AddResVal(1, "XMU");
            this[0].AddResVal(2, "XMU_CAN");
            this[0].AddResVal(4, "XMU_CAN-EnDat");
            this[0].AddResVal(8, "ECAT_VELRETOR");
            this[0].AddResVal(16, "Incremental-32");
            this[0].AddResVal(32, "Absolute-64");
            this[0].AddResVal(64, "Emulation encoder");
            Add("Spindle Input Address", 601, Params.parFamily.Machine, Params.parType.Integer, _hlpId + 1, 0, 50, 0, Params.parEffect.None, Params.parDim.Uint, TypeCode.UInt32);
            // The address choice list comes from the Analog family table; the output address below
            // gets the same treatment.
            this.SetResTable(1, Params.parFamily.Analog);
            Add("Spindle Output Type", 602, Params.parFamily.Machine, Params.parType.Integer, _hlpId + 2, 1, 64, 0, Params.parEffect.None, Params.parDim.Uint, TypeCode.Byte);
            this[2].AddResVal(1, "XMU_Analog");
            this[2].AddResVal(2, "XMU_CAN");
            this[2].AddResVal(4, "XMU_CAN_EnDat");
            this[2].AddResVal(8, "ECAT_VELRETOR");
            this[2].AddResVal(16, "ECAT-16");
            this[2].AddResVal(32, "ECAT-32");
            this[2].AddResVal(64, "Emulation");
            Add("Spindle Output Address", 603, Params.parFamily.Machine, Params.parType.Integer, _hlpId + 3, 0, 50, 0, Params.parEffect.None, Params.parDim.Uint, TypeCode.UInt32);
            this.SetResTable(3, Params.parFamily.Analog);
            // Default Spindle belongs to the Default family, so defValue sets it per channel
            // rather than per spindle. GetResTable refreshes its spindle list on every request.
            Add("Default Spindle", 604, Params.parFamily.Default, Params.parType.Integer, _hlpId + 4, 0, TelmeDor.Config.NumberOfSpindles, 0, Params.parEffect.NoStop, Params.parDim.Uint, TypeCode.UInt32);
            this.SetResTable(4, Params.parFamily.Spindle);
            Add("Spindle Name2", 605, Params.parFamily.Machine, Params.parType.Integer, _hlpId + 5, 0, 90, 0, Params.parEffect.None, Params.parDim.Uint, TypeCode.UInt32);
            Add("Spindle Name3", 606, Params.parFamily.Machine, Params.parType.Integer, _hlpId + 6, 0, 90, 0, Params.parEffect.None, Params.parDim.Uint, TypeCode.UInt32);
            // Both name characters share one kind of table: entry 0 means not used, and every
            // other entry is keyed by the character's code.
            this[5].AddResVal(0, CalvoLio_Resource.Table_NotUsed);
            this[6].AddResVal(0, CalvoLio_Resource.Table_NotUsed);
            for (int j = 0; j < 10; j++)
            {
                // j + 48 is the character code of the digit, so j = 3 gives 51 for "3", and the
                // digits cover 48 to 57.
                this[5].AddResVal(j + 48, j.ToString());
                this[6].AddResVal(j + 48, j.ToString());
            }
            for (char z = 'A'; z <= 'Z'; z++)
            {
                // Convert.ToInt32 of a char returns its code, so 'A' is 65 and 'Z' is 90, which
                // matches the upper bound of 90 given for both name parameters.
                this[5].AddResVal(Convert.ToInt32(z), z.ToString());
                this[6].AddResVal(Convert.ToInt32(z), z.ToString());
            }

            Add("Spindle Config", 607, Params.parFamily.Machine, Params.parType.Byte, _hlpId + 7, 0, 0xFF, 0, Params.parEffect.NoRead, Params.parDim.Uint, TypeCode.Byte);
            this[7].AddResVal(0, "SEX");
            this[7].AddResVal(1, "ORI");
            this[7].AddResVal(2, "INX");
            this[7].AddResVal(3, "IXC");
            this[7].AddResVal(4, "ZOR");
            this[7].AddResVal(5, "TOE");
            this[7].AddResVal(6, "EAB");
            this[7].AddResVal(7, "IDS");
            // 4.294967295E9 equals UInt32.MaxValue, the top of the UInt32 storage type; the same
            // bound recurs in the range block.
            Add("Spindle Encoder Counts", 608, Params.parFamily.Machine, Params.parType.Float, _hlpId + 8, 0, 4.294967295E9, 0, Params.parEffect.NoRead, Params.parDim.Uint, TypeCode.UInt32);
            Add("Spindle Encoder Config", 609, Params.parFamily.Machine, Params.parType.Byte, _hlpId + 9, 0, 0xFF, 0, Params.parEffect.NoRead, Params.parDim.Uint, TypeCode.Byte);
            this[9].AddResVal(0, "MD");
            this[9].AddResVal(1, "ID");
            this[9].AddResVal(2, "AD");
            this[9].AddResVal(3, "OTR");
            this[9].AddResVal(4, "OSW");
            this[9].AddResVal(5, "UNI");
            this[9].AddResVal(6, "END");
            this[9].AddResVal(7, "DCD");
            Add("Spindle N Time Constant", 610, Params.parFamily.Machine, Params.parType.Float, _hlpId + 10, 0, 10, 0, Params.parEffect.NoRead, Params.parDim.Time, TypeCode.Double);
            // Each range j adds eight parameters whose numbers sit in blocks eight apart (611,
            // 619, 634, 642, 650, 658, 666, 674). With j = 1, for example, R2 S Multiply is 612
            // and R2 S Divide is 620. A block holds eight ranges before it reaches the next one
            // (611 + 8 = 619).
            for (uint j = 0; j < TelmeDor.Config.NumberOfRanges; j++)
            {
                Add("R" + (j + 1) + " S Multiply", 611 + j, Params.parFamily.Machine, Params.parType.Float, _hlpId + 11, 0, 4.294967295E9, 0, Params.parEffect.NoRead, Params.parDim.Uint, TypeCode.UInt32);
                Add("R" + (j + 1) + " S Divide", 619 + j, Params.parFamily.Machine, Params.parType.Float, _hlpId + 12, 0, 4.294967295E9, 0, Params.parEffect.NoRead, Params.parDim.Uint, TypeCode.UInt32);
                Add("R" + (j + 1) + " S Calibration", 634 + j, Params.parFamily.Machine, Params.parType.Float, _hlpId + 20, 0, 4.294967295E9, 0, Params.parEffect.NoRead, Params.parDim.SpndSpeed, TypeCode.Double);
                Add("R" + (j + 1) + " S Min", 642 + j, Params.parFamily.Machine, Params.parType.Float, _hlpId + 21, 0, 4.294967295E9, 1, Params.parEffect.NoRead, Params.parDim.SpndSpeed, TypeCode.UInt32);
                Add("R" + (j + 1) + " S Max", 650 + j, Params.parFamily.Machine, Params.parType.Float, _hlpId + 22, 0, 4.294967295E9, 1, Params.parEffect.NoRead, Params.parDim.SpndSpeed, TypeCode.UInt32);
                Add("R" + (j + 1) + " S Jog Speed", 658 + j, Params.parFamily.Machine, Params.parType.Float, _hlpId + 23, 0, 4.294967295E9, 0, Params.parEffect.NoRead, Params.parDim.SpndSpeed, TypeCode.UInt32);
                Add("R" + (j + 1) + " S Ramp Up", 666 + j, Params.parFamily.Machine, Params.parType.Float, _hlpId + 24, 0, 4.294967295E9, 1, Params.parEffect.NoRead, Params.parDim.SpndRd, TypeCode.UInt32);
                Add("R" + (j + 1) + " S Ramp Down", 674 + j, Params.parFamily.Machine, Params.parType.Float, _hlpId + 25, 0, 4.294967295E9, 1, Params.parEffect.NoRead, Params.parDim.SpndRd, TypeCode.UInt32);
            }

            // These seven parameters take numbers 627 to 633, filling the gap between the Divide
            // block (619 to 626) and the Calibration block (634 onward).
            Add("S N%", 627, Params.parFamily.Machine, Params.parType.Float, _hlpId + 13, 0, 100, 1, Params.parEffect.NoRead, Params.parDim.SpndSp, TypeCode.UInt32);
            Add("S NW", 628, Params.parFamily.Machine, Params.parType.Float, _hlpId + 14, 0, 10000, 1, Params.parEffect.NoRead, Params.parDim.SpndSpeed, TypeCode.UInt32);
            Add("S N0", 629, Params.parFamily.Machine, Params.parType.Float, _hlpId + 15, 0, 10000, 1, Params.parEffect.NoRead, Params.parDim.SpndSpeed, TypeCode.UInt32);
            Add("S Time", 630, Params.parFamily.Machine, Params.parType.Float, _hlpId + 16, 0, 1000, 1, Params.parEffect.NoRead, Params.parDim.Time, TypeCode.Double);
            Add("S SCErr", 631, Params.parFamily.Machine, Params.parType.Float, _hlpId + 17, 0, 100, 1, Params.parEffect.NoRead, Params.parDim.SpndSp, TypeCode.UInt32);
            Add("S Fluct%", 632, Params.parFamily.Machine, Params.parType.Float, _hlpId + 18, 0, 100, 1, Params.parEffect.NoRead, Params.parDim.SpndSp, TypeCode.UInt32);
            Add("S FluctW", 633, Params.parFamily.Machine, Params.parType.Float, _hlpId + 19, 0, 10000, 1, Params.parEffect.NoRead, Params.parDim.SpndSpeed, TypeCode.UInt32);
            Add("Spindle Analog Adjust", 682, Params.parFamily.Machine, Params.parType.Float, _hlpId + 26, 10, 1000, 0, Params.parEffect.NoRead, Params.parDim.Percent, TypeCode.Double);
            Add("Spindle Speed Offset", 683, Params.parFamily.Machine, Params.parType.Float, _hlpId + 27, -10000, 10000, 0, Params.parEffect.NoRead, Params.parDim.Percent, TypeCode.Double);
            // Grid and phase shift accept the whole signed Int32 range, unlike the unsigned
            // parameters around them.
            Add("Spindle Grid Shift", 684, Params.parFamily.Machine, Params.parType.Float, _hlpId + 28, Int32.MinValue, Int32.MaxValue, 2, Params.parEffect.NoRead, Params.parDim.Increment, TypeCode.Int32);
            Add("Spindle Phase Shift", 685, Params.parFamily.Machine, Params.parType.Float, _hlpId + 29, Int32.MinValue, Int32.MaxValue, 3, Params.parEffect.NoRead, Params.parDim.Increment, TypeCode.Int32);
            Add("Default Surf Speed", 686, Params.parFamily.Default, Params.parType.Float, _hlpId + 30, 0, 1000000, 3, Params.parEffect.NoRead, Params.parDim.Surface, TypeCode.UInt32);
            Add("Default G96 Axis", 687, Params.parFamily.Default, Params.parType.Integer, _hlpId + 31, 0, TelmeDor.Config.NumberOfAxes, 2, Params.parEffect.None, Params.parDim.Uint, TypeCode.UInt32);
            // Index 87 is parameter 687, Default G96 Axis, whose choices come from the Axgeo
            // family; GetResTable refreshes this list as well.
            this.SetResTable(87, Params.parFamily.Axgeo);
            Add("Min Spindle Speed G96", 688, Params.parFamily.Default, Params.parType.Float, _hlpId + 32, 0, 100000, 2, Params.parEffect.NoRead, Params.parDim.SpndSpeed, TypeCode.UInt32);
            Add("Spindle M Low", 689, Params.parFamily.Machine, Params.parType.Float, _hlpId + 33, 0, 1000000, 2, Params.parEffect.NoRead, Params.parDim.Uint, TypeCode.UInt32);
            Add("Spindle M High", 690, Params.parFamily.Machine, Params.parType.Float, _hlpId + 34, 0, 1000000, 2, Params.parEffect.NoRead, Params.parDim.Uint, TypeCode.UInt32);
            Add("EnDat Resolution", 691, Params.parFamily.Machine, Params.parType.Float, _hlpId + 35, 0, 64, 0, Params.parEffect.NoRead, Params.parDim.Uint, TypeCode.UInt32);
            Add("S Code Decimal Places", 692, Params.parFamily.Machine, Params.parType.Float, _hlpId + 36, 0, 3, 0, Params.parEffect.None, Params.parDim.Uint, TypeCode.UInt32);
            Add("ZeroDis", 693, Params.parFamily.Machine, Params.parType.Float, _hlpId + 37, 0, 2147483647, 0, Params.parEffect.NoRead, Params.parDim.Increment, TypeCode.UInt32);
            Add("BasDist", 694, Params.parFamily.Machine, Params.parType.Float, _hlpId + 38, 1, 2147483647, 0, Params.parEffect.NoRead, Params.parDim.Uint, TypeCode.UInt32);

        }

        /// <summary>
        /// Fills spindle parameters once per spindle index and Default-family parameters (604, 686
        /// to 688) once per channel index. Spindle 0 then gets its own overrides.
        /// </summary>
        protected override void defValue()
        {
            for (int i = 0; i < TelmeDor.Config.NumberOfSpindles; i++)
            {
                this[0].SetVal(i, "1"); //600
                this[1].SetVal(i, "0"); //601
                this[2].SetVal(i, "2"); //602
                this[3].SetVal(i, "0"); //603
                //S name
                this[5].SetVal(i, "0"); //605
                // "0" selects the not-used entry for both name characters, so each spindle starts
                // with the plain name "S" once SetVal builds it.
                this[6].SetVal(i, "0"); //606
                this[7].SetVal(i, "0"); //607
                this[8].SetVal(i, "0"); //608
                this[9].SetVal(i, "0"); //609
                this[10].SetVal(i, "0.015"); //610
                this[27].SetVal(i, "5"); //627
                this[28].SetVal(i, "100"); //628
                this[29].SetVal(i, "25"); //629
                this[30].SetVal(i, "2"); //630
                this[31].SetVal(i, "15"); //631
                this[32].SetVal(i, "15"); //632
                this[33].SetVal(i, "100"); //633

                this[82].SetVal(i, "10"); //682
                this[83].SetVal(i, "0"); //683
                this[84].SetVal(i, "0"); //684
                this[85].SetVal(i, "0"); //685
                this[89].SetVal(i, "0"); //689
                this[90].SetVal(i, "0"); //690
                this[91].SetVal(i, "0"); //691
                this[92].SetVal(i, "0"); //692
                this[93].SetVal(i, "0"); //693
                this[94].SetVal(i, "1"); //694

                // Range parameter j sits at its block start plus j, matching the numbering used in
                // the constructor loop; for example, index 11 + j is S Multiply.
                for (int j = 0; j < TelmeDor.Config.NumberOfRanges; j++)
                {
                    this[11 + j].SetVal(i, "1"); //611
                    this[19 + j].SetVal(i, "1"); //619
                    this[34 + j].SetVal(i, "1000"); //634
                    this[42 + j].SetVal(i, "10"); //642
                    this[50 + j].SetVal(i, "1000"); //650
                    this[58 + j].SetVal(i, "10"); //658
                    this[66 + j].SetVal(i, "1000"); //666
                    this[74 + j].SetVal(i, "1000"); //674
                }
            }
            // These four are Default-family parameters, so they are indexed by channel rather than
            // by spindle.
            for (int i = 0; i < TelmeDor.Config.NumberOfChannels; i++)
            {
                this[4].SetVal(i, "0"); //604
                this[86].SetVal(i, "1"); //686
                this[87].SetVal(i, "0"); //687
                this[88].SetVal(i, "10"); //688
            }
            // Spindle 0's overrides come after the loops so that they replace the generic defaults
            // just written.
            this[1].SetVal(0, "4"); //601
            this[3].SetVal(0, "4"); //603
            // Sets the live channel to 4 to match output address 4, the same link the SetVal
            // override makes when parameter 603 changes.
            AlnoTo.Parameters.Params.Spindle[0].Ch = 4;
            this[7].SetVal(0, "1"); //607
            this[8].SetVal(0, "4096"); //608
            this[34].SetVal(0, "3614"); //634
            this[50].SetVal(0, "3000"); //650
        }

        /// <summary>
        /// Rebuilds lists 4 and 87 from the current spindle and axis tables every time before the
        /// base returns them, so changes made after construction appear. All other lists come from
        /// the base unchanged.
        /// </summary>
        public override DataTable GetResTable(int listIdx)
        {
            if (listIdx == 4)
            {
                this.SetResTable(listIdx, Params.parFamily.Spindle);
            }
            if (listIdx == 87)
            {
                this.SetResTable(listIdx, Params.parFamily.Axgeo);
            }
            return base.GetResTable(listIdx);
        }

        /// <summary>
        /// The base stores the value first, so the later ReadParam calls with ReadFromBuffer see
        /// the new value. The remaining steps copy it into
        /// AlnoTo.Parameters.Params.Spindle[valIndex].
        /// </summary>
        public override void SetVal(int listIndex, int valIndex, string value)
        {
            base.SetVal(listIndex, valIndex, value);
            if (listIndex == 1) // Spindle Input Address
            {
                // Input types 8, 16, 32 and 64 record the address as EncoderIndex, while types 1,
                // 2 and 4 leave it unchanged. int.Parse throws if either the stored type or the
                // value is not a whole number.
                if (int.Parse(this[0].ReadParam(valIndex, (Params.ePrmSrc)Params.ePrmSrc.ReadFromBuffer, false)) >= 8)
                {
                    AlnoTo.Parameters.Params.Spindle[valIndex].EncoderIndex = int.Parse(value);
                }
            }
            if (listIndex == 3) // Spindle Output Address
            {
                if (int.Parse(this[2].ReadParam(valIndex, (Params.ePrmSrc)Params.ePrmSrc.ReadFromBuffer, false)) >= 8)
                {
                    // Output types 8 and above record the address as DriveIndex, while types 1, 2
                    // and 4 leave DriveIndex unchanged.
                    AlnoTo.Parameters.Params.Spindle[valIndex].DriveIndex = int.Parse(value);
                }
                // Unlike DriveIndex, the channel follows the output address for every output type.
                AlnoTo.Parameters.Params.Spindle[valIndex].Ch = Convert.ToInt32(value);
            }
            // A new Name2 resets Name3 to not used and narrows Name3's choices according to the
            // first character of the new code.
            if (listIndex == 5) // Spindle Name2
            {
                this[6].SetVal(valIndex, "0");
                // Only the first character is tested. "0" permits only Idx 0. Codes 48 to 57 start
                // with '4' or '5', so a digit in Name2 limits Name3 to not used or a digit. Letter
                // codes 65 to 90 start with '6' to '9', so they leave Name3 unfiltered. An empty
                // value makes value[0] throw.
                if(value[0] == '0')
                {
                    this[6].ResFilter[valIndex] = "Idx = 0";
                }
                else if (value[0] > '5')
                {
                    this[6].ResFilter[valIndex] = "";
                }
                else
                {
                    this[6].ResFilter[valIndex] = "Idx <= 57";
                }
            }
            // Runs for both name characters. For Name2 it comes after the block above, so it reads
            // Name3 after the reset.
            if (listIndex > 4 && listIndex < 7) // S Name
            {
                // The name is "S" followed by Name2, then Name3 if used. For example, Name2 'A'
                // with Name3 '1' gives "SA1". If Name2 is not used, the name is just "S" and Name3
                // is ignored.
                string sName = this[5].ReadParam(valIndex, (Params.ePrmSrc)Params.ePrmSrc.ReadFromBuffer, true);
                if (sName != CalvoLio_Resource.Table_NotUsed)
                {
                    sName = sName.Insert(0, "S");
                    string sName1 = this[6].ReadParam(valIndex, (Params.ePrmSrc)Params.ePrmSrc.ReadFromBuffer, true); ;
                    if (sName1 != CalvoLio_Resource.Table_NotUsed)
                    {
                        sName += sName1;
                    }
                }
                else
                {
                    sName = "S";
                }
                AlnoTo.Parameters.Params.Spindle[valIndex].Name = sName;
            }
        }
    }
}
