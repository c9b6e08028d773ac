/*
 * Builds the macro parameter group, numbers 1700 to 1761. The constructor registers 62 entries
 * through the inherited Add in a fixed order and attaches named values to some of them by list
 * index. defValue then fills in default strings. The two loops interleave entries from different
 * number ranges, so list index and parameter number do not run in step. Every hard-coded this[...]
 * index here therefore depends on the exact sequence of Add calls.
 */
using AlnoTo.Direct.Parameters;

namespace CalvoLio
{
    ///<summary>
    ///Macro
    /// Contents:
    ///    Macro code base configuration...
    ///</summary>
    internal class Macro : GroupElements
    {
        /// <summary>
        /// Help ids are _hlpId plus an offset. Offsets here run from 0 to 28, so the group takes 29
        /// consecutive ids, and each kind of loop-built entry shares a single id.
        /// </summary>
        public Macro(uint _hlpId) : base("Macro", 61)
        {
            // Entries 0 and 1 are the only System family entries, and defValue gives them a value
            // only at index 0.
            Add("No of Common #100", 1700, Params.parFamily.System, Params.parType.Axis, _hlpId, 0, 399, 3, Params.parEffect.Reset, Params.parDim.None, System.TypeCode.UInt32); //0
            Add("No of Common #500", 1701, Params.parFamily.System, Params.parType.Axis, _hlpId + 1, 0, 499, 3, Params.parEffect.Reset, Params.parDim.None, System.TypeCode.UInt32); //1
            Add("Write Prt Low", 1702, Params.parFamily.Prog, Params.parType.Axis, _hlpId + 2, 0, 999, 3, Params.parEffect.Reset, Params.parDim.None, System.TypeCode.UInt32); //2
            Add("Write Prt High", 1703, Params.parFamily.Prog, Params.parType.Axis, _hlpId + 3, 0, 999, 3, Params.parEffect.Reset, Params.parDim.None, System.TypeCode.UInt32); //3

            // Each pass adds three entries. G(901i) lands at list index 4 + 3i, M(900i) at 5 + 3i
            // and M(902i) at 6 + 3i. For i = 9 that is 31, 32 and 33, so the next entry starts at
            // 34.
            for (uint i = 0; i < 10; i++)
            {
                // The name is built by concatenation, so i = 3 gives "G(9013)". Parameter numbers
                // run 1704–1713 without gaps, while list indices step by three.
                Add("G(901" + i + ")", 1704 + i, Params.parFamily.Prog, Params.parType.Axis,
                        _hlpId + 4,
                        -1000, 1000, 3,
                        Params.parEffect.None,
                        Params.parDim.None,
                        System.TypeCode.Int32);
                
                // Numbers run 1720–1729, all sharing help offset 11. Unlike the G entries, they
                // use the Block effect.
                Add("M(900" + i + ")", 1720 + i, Params.parFamily.Prog, Params.parType.Axis,
                        _hlpId + 11,
                        0, 99999999, 3,
                        Params.parEffect.Block,
                        Params.parDim.None,
                        System.TypeCode.UInt32);

                // Numbers run 1733–1742, all sharing help offset 15.
                Add("M(902" + i + ")", 1733 + i, Params.parFamily.Prog, Params.parType.Axis,
                        _hlpId + 15,
                        0, 99999999, 3,
                        Params.parEffect.None,
                        Params.parDim.None,
                        System.TypeCode.UInt32);
            }

            // Numbers 1714–1719 fill the gap left after the G block. These six take list indices
            // 34–39 and help offsets 5–10, the offsets the loop skipped.
            Add("Start G Macro", 1714, Params.parFamily.Prog, Params.parType.Axis,
                    _hlpId + 5,
                    -100000, 100000, 3,
                    Params.parEffect.None,
                    Params.parDim.None,
                    System.TypeCode.Int32);
            
            Add("Start Prg No", 1715, Params.parFamily.Prog, Params.parType.Axis,
                    _hlpId + 6,
                    0, 100000, 3,
                    Params.parEffect.None,
                    Params.parDim.None,
                    System.TypeCode.UInt32);
            
            Add("No. of G Codes", 1716, Params.parFamily.Prog, Params.parType.Axis,
                    _hlpId + 7,
                    0, 1000, 3,
                    Params.parEffect.None,
                    Params.parDim.None,
                    System.TypeCode.UInt32);
            
            // This is the only entry in the group typed Single, although its bounds are whole
            // numbers like its neighbours'.
            Add("Start Dec G Macro", 1717, Params.parFamily.Prog, Params.parType.Axis,
                    _hlpId + 8,
                    -100000, 100000, 3,
                    Params.parEffect.None,
                    Params.parDim.None,
                    System.TypeCode.Single);
            
            Add("Start Prg No. Dec G", 1718, Params.parFamily.Prog, Params.parType.Axis,
                    _hlpId + 9,
                    0, 100000, 3,
                    Params.parEffect.None,
                    Params.parDim.None,
                    System.TypeCode.UInt32);
            
            Add("No. of Dec G Codes", 1719, Params.parFamily.Prog, Params.parType.Axis,
                    _hlpId + 10,
                    0, 1000, 3,
                    Params.parEffect.None,
                    Params.parDim.None,
                    System.TypeCode.UInt32);
            
            // Numbers 1730–1732 sit between the two M loop ranges at list indices 40–42, all with
            // the Block effect.
            Add("Start M SubP", 1730, Params.parFamily.Prog, Params.parType.Axis,
                    _hlpId + 12,
                    0, 99999999, 3,
                    Params.parEffect.Block,
                    Params.parDim.None,
                    System.TypeCode.UInt32);
            
            Add("Start Prg No. M SubP", 1731, Params.parFamily.Prog, Params.parType.Axis,
                    _hlpId + 13,
                    0, 100000, 3,
                    Params.parEffect.Block,
                    Params.parDim.None,
                    System.TypeCode.UInt32);
            
            Add("No. of M Codes", 1732, Params.parFamily.Prog, Params.parType.Axis,
                    _hlpId + 14,
                    0, 1000, 3,
                    Params.parEffect.Block,
                    Params.parDim.None,
                    System.TypeCode.UInt32);
            
            // Numbers 1743–1745 follow the M(902) block and take list indices 43–45.
            Add("Start M Macro", 1743, Params.parFamily.Prog, Params.parType.Axis,
                    _hlpId + 16,
                    0, 99999999, 3,
                    Params.parEffect.None,
                    Params.parDim.None,
                    System.TypeCode.UInt32);

            Add("Start Prg No. M Macro", 1744, Params.parFamily.Prog, Params.parType.Axis,
                    _hlpId + 17,
                    0, 100000, 3,
                    Params.parEffect.None,
                    Params.parDim.None,
                    System.TypeCode.UInt32);

            Add("No. of M Macro Codes", 1745, Params.parFamily.Prog, Params.parType.Axis,
                    _hlpId + 18,
                    0, 1000, 3,
                    Params.parEffect.None,
                    Params.parDim.None,
                    System.TypeCode.UInt32);
            
            // ABCST is list index 46 and typed Channel. Its limit 31 equals 2^5 − 1, matching the
            // five names indexed 0–4 attached below.
            Add("ABCST", 1746, Params.parFamily.Prog, Params.parType.Channel,
                    _hlpId + 19,
                    0, 31, 3, Params.parEffect.Block,
                    Params.parDim.None,
                    System.TypeCode.Byte);
            
            // this[46] resolves to ABCST only while exactly 46 entries are added before it.
            this[46].AddResVal(0, "AM");
            this[46].AddResVal(1, "BM");
            this[46].AddResVal(2, "CM");
            this[46].AddResVal(3, "SM");
            this[46].AddResVal(4, "TM");

            // Runs for i = 1 to 4. Each pass adds an ASCII code entry (numbers 1747–1750) and then
            // a program number entry (1751–1754), so their list indices alternate: 47/48, 49/50,
            // 51/52, 53/54.
            for (uint i = 1; i < 5; i++)
            {
                Add("ASCII Code SubP" + i, 1746 + i, Params.parFamily.Prog, Params.parType.Global,
                        _hlpId + 20,
                        0, 90, 3,
                        Params.parEffect.None,
                        Params.parDim.None,
                        System.TypeCode.UInt32);

                // Starts at 65, the character code of 'A'.
                var code = 65;
                // Picks the ASCII entry just added: i = 1 gives 47 and i = 4 gives 53. The factor
                // 2 accounts for the two entries added per pass.
                var asciiIdx = 45 + 2 * (int)i;

                // Value 0 is the only named value outside 65–90, and it marks the entry as unused.
                this[asciiIdx].AddResVal(0, CalvoLio_Resource.Table_NotUsed);

                // Maps each of the 26 letters to its character code, 'A' to 65 through 'Z' to 90.
                // The last code matches the upper bound of 90 given to Add.
                for (var n = 'A'; n <= 'Z'; n++)
                {
                    this[asciiIdx].AddResVal(code, n.ToString());
                    code++;
                }

                // Adding this entry after the ASCII one is what makes the next pass's asciiIdx two
                // higher.
                Add("Prg No. ASCII Call" + i, 1750 + i, Params.parFamily.Prog, Params.parType.Axis,
                        _hlpId + 21,
                        0, 100000, 3,
                        Params.parEffect.None,
                        Params.parDim.None,
                        System.TypeCode.UInt32);
            }
            
            // Lands at list index 55, which both this[55] and the special case in defValue rely
            // on. Its limit 127 equals 2^7 − 1, matching the seven names indexed 0–6.
            Add("Macro Contr", 1755, Params.parFamily.Prog, Params.parType.Channel,
                    _hlpId + 22,
                    0, 127, 3,
                    Params.parEffect.Reset,
                    Params.parDim.None,
                    System.TypeCode.Byte);
            this[55].AddResVal(0, "MEQ");
            this[55].AddResVal(1, "ENC");
            this[55].AddResVal(2, "SBM");
            this[55].AddResVal(3, "PRC");
            this[55].AddResVal(4, "BUF");
            this[55].AddResVal(5, "PCS");
            this[55].AddResVal(6, "TLC");
            
            // List index 56. Its limit 7 equals 2^3 − 1, matching the three names indexed 0–2.
            Add("List Contr", 1756, Params.parFamily.Prog, Params.parType.Channel,
                    _hlpId + 23,
                    0, 7, 5,
                    Params.parEffect.Reset,
                    Params.parDim.None,
                    System.TypeCode.Byte);
            this[56].AddResVal(0, "MD8");
            this[56].AddResVal(1, "MD9");
            this[56].AddResVal(2, "MDY");
            
            // List index 57. Its limit 1 matches the single name at index 0.
            Add("Print Contr", 1757, Params.parFamily.Prog, Params.parType.Channel,
                    _hlpId + 24,
                    0, 1, 3,
                    Params.parEffect.Reset,
                    Params.parDim.None,
                    System.TypeCode.Byte);
            this[57].AddResVal(0, "PNT");
            
            // List index 58. Its limit 63 equals 2^6 − 1, matching the six names indexed 0–5.
            Add("Intrrt Contr", 1758, Params.parFamily.Prog, Params.parType.Channel,
                    _hlpId + 25,
                    0, 63, 3,
                    Params.parEffect.Reset,
                    Params.parDim.None,
                    System.TypeCode.Byte);
            this[58].AddResVal(0, "USD");
            this[58].AddResVal(1, "STP");
            this[58].AddResVal(2, "TPI");
            this[58].AddResVal(3, "ELT");
            this[58].AddResVal(4, "MCD");
            this[58].AddResVal(5, "SYM");
            
            // List indices 59 and 60, both using the Reset effect.
            Add("M Code MI On", 1759, Params.parFamily.Prog, Params.parType.Axis,
                    _hlpId + 26,
                    0, 100000, 3,
                    Params.parEffect.Reset,
                    Params.parDim.None,
                    System.TypeCode.UInt32);
            
            Add("M Code MI Off", 1760, Params.parFamily.Prog, Params.parType.Axis,
                    _hlpId + 27,
                    0, 100000, 3,
                    Params.parEffect.Reset,
                    Params.parDim.None,
                    System.TypeCode.UInt32);
            
            // List index 61, the last entry. defValue gives it 3, which lies within 0..15.
            Add("Precision Setting", 1761, Params.parFamily.Prog, Params.parType.Axis,
                    _hlpId + 28,
                    0, 15, 3,
                    Params.parEffect.Reset,
                    Params.parDim.None,
                    System.TypeCode.Int32);
        }

        /// <summary>
        /// Writes every default as a string. The first two entries get one value each, and all
        /// others get one per channel.
        /// </summary>
        protected override void defValue()
        {
            // Only index 0 is set for these two entries; the loop below starts after them.
            this[0].SetVal(0, "0");
            this[1].SetVal(0, "0");
            
            // The loop runs up to ElementsList.Count − 1, which is 61 with 62 entries. Any entry
            // appended later automatically defaults to "0" per channel.
            for(var i=2; i<ElementsList.Count; i++)
            {
                // Sets one value per channel index from 0 to NumberOfChannels − 1. With two
                // channels, each entry gets indices 0 and 1.
                for(var chnIdx = 0; chnIdx < TelmeDor.Config.NumberOfChannels; chnIdx++)
                {
                    // The checks for 55 (Macro Contr, "8") and 61 (Precision Setting, "3") follow
                    // the Add order. If entries are reordered, these defaults land on other
                    // entries.
                    if (i == 55)
                        this[i].SetVal(chnIdx, "8");
                    else if(i == 61)
                        this[i].SetVal(chnIdx, "3");
                    else
                        this[i].SetVal(chnIdx, "0");
                }
            }
        }
    }
}
