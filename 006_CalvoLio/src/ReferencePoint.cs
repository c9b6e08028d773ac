/*
 * Registers ten reference-point parameters, numbered 900 to 909 at indexes 0 to 9, and sets their
 * defaults for each axis. It can also refresh one entry's value for an axis from a read. Both
 * defValue and ReadRealPos reach entries by index, so the order of the Add calls fixes which
 * parameter each index names.
 */
using AlnoTo.Direct.Parameters;
using TelmeDor;
using System;


namespace CalvoLio
{
    internal class ReferencePoint : GroupElements
    {
        /// <summary>
        /// The second base argument, 10, equals the number of entries added below.
        /// </summary>
        public ReferencePoint(uint _hlpId) : base("Reference Point", 10)
        {
            // This entry is a hex byte limited to 0–255, with labels on keys 0 to 7.
            this.Add("Reference Type", 900, Params.parFamily.refPointFamily, Params.parType.hexValue, _hlpId, 0, 255, 1, Params.parEffect.onLineEffect, Params.parDim.noDim, TypeCode.Byte);
            this[0].AddResVal(0, "SWT");
            this[0].AddResVal(1, "GRI");
            this[0].AddResVal(2, "DCD");
            this[0].AddResVal(3, "ABS");
            this[0].AddResVal(4, "FLO");
            this[0].AddResVal(5, "DIR");
            this[0].AddResVal(6, "CIR");
            this[0].AddResVal(7, "GOS");

            // Distances are doubles with a length dimension. Entries 901, 902 and 906 accept any
            // double, while 903 and 904 are held to ±1000000.
            this.Add("Reference Distance", 901, Params.parFamily.refPointFamily, Params.parType.uintValue, _hlpId + 1, double.MinValue, double.MaxValue, 1, Params.parEffect.onLineEffect, Params.parDim.dimLength, TypeCode.Double);
            this.Add("Switch Length", 902, Params.parFamily.refPointFamily, Params.parType.uintValue, _hlpId + 2, double.MinValue, double.MaxValue, 1, Params.parEffect.onLineEffect, Params.parDim.dimLength, TypeCode.Double);
            this.Add("Switch Shift", 903, Params.parFamily.refPointFamily, Params.parType.uintValue, _hlpId + 3, -1000000, 1000000, 1, Params.parEffect.onLineEffect, Params.parDim.dimLength, TypeCode.Double);
            this.Add("ZeroDis", 904, Params.parFamily.refPointFamily, Params.parType.uintValue, _hlpId + 4, -1000000, 1000000, 1, Params.parEffect.onLineEffect, Params.parDim.dimLength, TypeCode.Double);
            // The maximum, 4294967295, is uint.MaxValue, which matches the UInt32 type code.
            this.Add("BasDist", 905, Params.parFamily.refPointFamily, Params.parType.uintValue, _hlpId + 5, 0, 4294967295, 1, Params.parEffect.onLineEffect, Params.parDim.noDim, TypeCode.UInt32);
            this.Add("Reference Shift", 906, Params.parFamily.refPointFamily, Params.parType.uintValue, _hlpId + 6, double.MinValue, double.MaxValue, 1, Params.parEffect.onLineEffect, Params.parDim.dimLength, TypeCode.Double);
            // Entries 907 to 909 pass 0 where the earlier entries pass 1. Entry 907 alone has
            // noEffect and spans the full long range.
            this.Add("EnDat Machine Reference", 907, Params.parFamily.refPointFamily, Params.parType.uintValue, _hlpId + 7, long.MinValue, long.MaxValue, 0, Params.parEffect.noEffect, Params.parDim.dimCount, TypeCode.Int64);
            this.Add("EnDat Round number", 908, Params.parFamily.refPointFamily, Params.parType.uintValue, _hlpId + 8, int.MinValue, int.MaxValue, 0, Params.parEffect.onLineEffect, Params.parDim.noDim, TypeCode.Int32);
            this.Add("ABS position alarm distance", 909, Params.parFamily.refPointFamily, Params.parType.uintValue, _hlpId + 9, 0, 1000, 0, Params.parEffect.onLineEffect, Params.parDim.dimLength, TypeCode.Double);
        }

        protected override void defValue()
        {
            // Defaults are set per axis, not per channel. Only entries 0, 1, 2 and 4 get non-zero
            // values.
            for (int n = 0; n < TelmeDor.Config.NumberOfAxes; n++)
            {
                // The default 16 is 0x10, which lies within the 0–255 hex range.
                this[0].SetVal(n, "16");        //Reference Type
                this[1].SetVal(n, "20");        //Reference Distance
                this[2].SetVal(n, "1");        //Switch Length
                this[3].SetVal(n, "0");        //Switch Shift
                this[4].SetVal(n, "10");        //ZeroDis
                this[5].SetVal(n, "0");         //BasDist
                this[6].SetVal(n, "0");         //Reference Shift
                this[7].SetVal(n, "0");         //EnDat Machine Reference
                this[8].SetVal(n, "0");         //EnDat Round number
                this[9].SetVal(n, "0");         //ABS position alarm distance
            }
        }

        //Read absolute encoder position
        public bool ReadRealPos(int axNum)
        {
            try
            {
                // Index 8 is the EnDat Round number entry. Its text for the given axis is read and
                // then passed through CheckValue.
                string value = this[8].ReadParam(axNum);
                // The store happens only after both calls succeed, so if either one throws, the
                // axis keeps its old value.
                this[8].values[axNum] = this[8].CheckValue(value);

                // Clears the inherited saved flag, but only once the new value is in place.
                saved = false;
                return true;
            }
            catch
            {
                // Any exception from the read, the check or the store ends here as false, and no
                // detail about it is passed on.
                return false;
            }
        }
    }
}
