/*
 * Builds the Program configuration group: it registers 73 entries, numbered 1300 to 1372, in a
 * fixed order, gives many of them labelled values, and then supplies defaults for each channel.
 * Label calls and defaults reach entries through this[k], so each index depends on how many Add
 * calls ran before it. Inserting or reordering an Add shifts every later index. Help ids are
 * offsets from the constructor argument, and some blocks of entries share one.
 */
using AlnoTo.Direct.Parameters;
using TelmeDor;
using System;

namespace CalvoLio
{
    internal class Program : GroupElements
    {
        public Program(uint _hlpId) : base("Program", 41)
        {
            // This entry is a hex byte limited to 0–255, and the eight labels below use keys 0 to
            // 7.
            this.Add("Default G1", 1300, Params.parFamily.configFamily, Params.parType.hexValue, _hlpId, 0, 255, 3, Params.parEffect.onLineEffect, Params.parDim.noDim, System.TypeCode.Byte);
            this[0].AddResVal(0, "G01");
            this[0].AddResVal(1, "G18");
            this[0].AddResVal(2, "G19");
            this[0].AddResVal(3, "G20");
            this[0].AddResVal(4, "G23");
            this[0].AddResVal(5, "G43");
            this[0].AddResVal(6, "G44");
            this[0].AddResVal(7, "G91");

            // The maximum 193 is 1 + 64 + 128, the sum of bits 0, 6 and 7, which are exactly the
            // keys labelled below.
            this.Add("Default G2", 1301, Params.parFamily.configFamily, Params.parType.hexValue, _hlpId + 1, 0, 193, 3, Params.parEffect.onLineEffect, Params.parDim.noDim, System.TypeCode.Byte);
            this[1].AddResVal(0, "G95");
            this[1].AddResVal(6, "MBM");
            this[1].AddResVal(7, "CLR");

            // The maximum 254 leaves out bit 0: it is bits 1 to 7, which match the labels C1 to C7
            // added by the loop.
            this.Add("CLR G Table1", 1302, Params.parFamily.configFamily, Params.parType.hexValue, _hlpId + 2, 0, 254, 3, Params.parEffect.onLineEffect, Params.parDim.noDim, System.TypeCode.Byte);
            for (int i = 1; i < 8; i++)
            {
                this[2].AddResVal(i, "C" + i);
            }
            // For i = 2 to 5 this adds entries 1303 to 1306 at indexes 3 to 6, with help ids +3 to
            // +6 and the full 0–255 range.
            for (int i = 2; i < 6; i++)
            {
                this.Add("CLR G Table" + i, (uint)(1301 + i), Params.parFamily.configFamily, Params.parType.hexValue, _hlpId + (uint)i + 1, 0ul, 255ul, 3, Params.parEffect.onLineEffect, Params.parDim.noDim, System.TypeCode.Byte);
            }
            // This loop must run after the one above so that indexes 3 to 6 exist. It continues
            // the labels from C8 to C39, eight per table.
            for (int i = 0; i < 8; i++)
            {
                this[3].AddResVal(i, "C" + (i + 8));
                this[4].AddResVal(i, "C" + (i + 16));
                this[5].AddResVal(i, "C" + (i + 24));
                this[6].AddResVal(i, "C" + (i + 32));
            }

            // Adds ten entries, 1307 to 1316, at indexes 7 to 16, all sharing help id +7.
            for (uint i = 1; i < 11; i++)
            {
                this.Add("M Suppr B" + i, 1306 + i, Params.parFamily.configFamily, Params.parType.uintValue, _hlpId + 7, 0, 1000000, 3, Params.parEffect.onLineEffect, Params.parDim.noDim, System.TypeCode.UInt32);
            }

            // Low and high entries are interleaved. For example, i = 1 puts 1317 at index 17 and
            // 1325 at index 18, so the list ends at index 32.
            for (uint i = 1; i < 9; i++)
            {
                this.Add("M GR Low Suppr B" + i, 1316 + i, Params.parFamily.configFamily, Params.parType.uintValue, _hlpId + 8, 0, 1000000, 3, Params.parEffect.onLineEffect, Params.parDim.noDim, System.TypeCode.UInt32);
                this.Add("M GR High Suppr B" + i, 1324 + i, Params.parFamily.configFamily, Params.parType.uintValue, _hlpId + 9, 0, 1000000, 3, Params.parEffect.onLineEffect, Params.parDim.noDim, System.TypeCode.UInt32);
            }

            // Before each Add the list holds 32 + i entries, so this[32 + i] below reaches the
            // entry just added: indexes 33 to 35 for numbers 1333 to 1335.
            for (uint i = 1; i < 4; i++)
            {
                this.Add("Aux Fu Addr" + i, 1332 + i, Params.parFamily.configFamily, Params.parType.intValue, _hlpId + 10, 0, 1000000, 3, Params.parEffect.onLineEffect, Params.parDim.noDim, System.TypeCode.UInt32);

                // Keys 65 to 67 and 85 to 87 are the ASCII codes of the letters they label.
                this[32 + (int)i].AddResVal(0, CalvoLio_Resource.Table_NotUsed);
                this[32 + (int)i].AddResVal(65, "A");
                this[32 + (int)i].AddResVal(66, "B");
                this[32 + (int)i].AddResVal(67, "C");
                this[32 + (int)i].AddResVal(85, "U");
                this[32 + (int)i].AddResVal(86, "V");
                this[32 + (int)i].AddResVal(87, "W");
            }

            // Index 36. The maximum 31 covers bits 0 to 4, the five labelled keys.
            this.Add("Funct Suppr B", 1336, Params.parFamily.configFamily, Params.parType.hexValue, _hlpId + 11, 0, 31, 3, Params.parEffect.onLineEffect, Params.parDim.noDim, System.TypeCode.Byte);
            this[36].AddResVal(0, "SSB");
            this[36].AddResVal(1, "TSB");
            this[36].AddResVal(2, "AU1");
            this[36].AddResVal(3, "AU2");
            this[36].AddResVal(4, "AU3");

            // Index 37. The maximum 127 covers bits 0 to 6, the seven labelled keys.
            this.Add("Execution Config", 1337, Params.parFamily.configFamily, Params.parType.hexValue, _hlpId + 12, 0, 127, 3, Params.parEffect.onLineEffect, Params.parDim.noDim, System.TypeCode.Byte);
            this[37].AddResVal(0, "PCH");
            this[37].AddResVal(1, "SEC");
            this[37].AddResVal(2, "CCA");
            this[37].AddResVal(3, "HEF");
            this[37].AddResVal(4, "CBB");
            this[37].AddResVal(5, "REL");
            this[37].AddResVal(6, "CAE");
            // Index 38. The maximum 11 is 1 + 2 + 8, which is bits 0, 1 and 3, the same keys that
            // get labels.
            this.Add("Block No Search", 1338, Params.parFamily.configFamily, Params.parType.hexValue, _hlpId + 13, 0, 11, 3, Params.parEffect.onLineEffect, Params.parDim.noDim, System.TypeCode.Byte);
            this[38].AddResVal(0, "M06");
            this[38].AddResVal(1, "DSM");
            this[38].AddResVal(3, "SPS");

            // Indexes 39 and 40 hold doubles. Radius Diff accepts the full double range, while
            // Inpos Timeout is held to 0–100.
            this.Add("Radius Diff", 1339, Params.parFamily.configFamily, Params.parType.uintValue, _hlpId + 14, double.MinValue, double.MaxValue, 3, Params.parEffect.onLineEffect, Params.parDim.dimLength, System.TypeCode.Double);
            this.Add("Inpos Timeout", 1340, Params.parFamily.configFamily, Params.parType.uintValue, _hlpId + 15, 0, 100, 3, Params.parEffect.onLineEffect, Params.parDim.dimTime, System.TypeCode.Double);

            // Sixteen passes add 32 interleaved entries at indexes 41 to 72: Low 1341 to 1356 and
            // High 1357 to 1372, all on help id +16.
            for (uint i = 1; i < 17; i++)
            {
                this.Add("M GR Low" + i, 1340 + i, Params.parFamily.configFamily, Params.parType.uintValue, _hlpId + 16, 0, 1000000, 3, Params.parEffect.onLineEffect, Params.parDim.noDim, System.TypeCode.UInt32);//M GR Low1_....M GR Low 16
                this.Add("M GR High" + i, 1356 + i, Params.parFamily.configFamily, Params.parType.uintValue, _hlpId + 16, 0, 1000000, 3, Params.parEffect.onLineEffect, Params.parDim.noDim, System.TypeCode.UInt32);//M GR High1_..M GR High16
            }
        }

        protected override void defValue()
        {
            // Every entry gets a value on every channel. Inpos Timeout is matched by its number,
            // 1340, rather than by index 40.
            for (int i = 0; i < this.Count; i++)
            {
                for (int n = 0; n < Config.NumberOfChannels; n++)
                {
                    if (this[i].Number == 1340)   //Inpos Timeout
                        this[i].SetVal(n, "0.1");
                    else
                        this[i].SetVal(n, "0");
                }
            }
        }
    }
}
