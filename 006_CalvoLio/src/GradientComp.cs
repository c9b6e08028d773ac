/*
 * Declares the gradient compensation group as 14 axis-family settings registered in a fixed order,
 * where each position is the index used by this[...] and defValue. The entries are a control byte,
 * four positions A to D, four gradient values A to D, two cell numbers bounded by the compensation
 * point count, and a smallest cell value, an interval and a time constant. defValue clears every
 * entry to "0" for each axis.
 */
using System;


using AlnoTo.Direct.Parameters;

using TelmeDor;

namespace CalvoLio
{
    public class GradientComp : GroupElements
    {
         /// <summary>
         /// The size passed to the base, 1 + (4 * 2) + 5 = 14, counts one control entry, four
         /// positions plus four gradient values, and five trailing entries, matching the 14 Add
         /// calls at indices 0 to 13.
         /// </summary>
         public GradientComp(uint _hlpId)
            : base("Gradient Compensation", 1 + (4 * 2) + 5)
        {
            // Index 0 is a byte with range 0 to 7, of which only 0, 1 and 2 carry names.
            Add("Gradient Comp. Contr.", 2800, Params.parFamily.AXE, Params.parType.BYTE, _hlpId + 0, 0, 7, 0, Params.parEffect.HMI_N, Params.parDim.n, TypeCode.Byte);
            this[0].AddResVal(0, "EGC");
            this[0].AddResVal(1, "GCY");
            this[0].AddResVal(2, "GTB");
            Add("Position A", 2801, Params.parFamily.AXE, Params.parType.DOUBLE, _hlpId + 1, double.MinValue, double.MaxValue, 0, Params.parEffect.HMI_N, Params.parDim.Length, TypeCode.Double);
            Add("Position B", 2802, Params.parFamily.AXE, Params.parType.DOUBLE, _hlpId + 2, double.MinValue, double.MaxValue, 0, Params.parEffect.HMI_N, Params.parDim.Length, TypeCode.Double);
            Add("Position C", 2803, Params.parFamily.AXE, Params.parType.DOUBLE, _hlpId + 3, double.MinValue, double.MaxValue, 0, Params.parEffect.HMI_N, Params.parDim.Length, TypeCode.Double);
            Add("Position D", 2804, Params.parFamily.AXE, Params.parType.DOUBLE, _hlpId + 4, double.MinValue, double.MaxValue, 0, Params.parEffect.HMI_N, Params.parDim.Length, TypeCode.Double);
            Add("Gradient Value A", 2805, Params.parFamily.AXE, Params.parType.DOUBLE, _hlpId + 5, double.MinValue, double.MaxValue, 0, Params.parEffect.HMI_N, Params.parDim.Length, TypeCode.Double);
            Add("Gradient Value B", 2806, Params.parFamily.AXE, Params.parType.DOUBLE, _hlpId + 6, double.MinValue, double.MaxValue, 0, Params.parEffect.HMI_N, Params.parDim.Length, TypeCode.Double);
            Add("Gradient Value C", 2807, Params.parFamily.AXE, Params.parType.DOUBLE, _hlpId + 7, double.MinValue, double.MaxValue, 0, Params.parEffect.HMI_N, Params.parDim.Length, TypeCode.Double);
            Add("Gradient Value D", 2808, Params.parFamily.AXE, Params.parType.DOUBLE, _hlpId + 8, double.MinValue, double.MaxValue, 0, Params.parEffect.HMI_N, Params.parDim.Length, TypeCode.Double);

            // Both cell numbers are capped at Config.NumberOfCompenPoint - 1, so with 100
            // compensation points the upper bound is 99.
            Add("Gradient Smallest Cell No.", 2809, Params.parFamily.AXE, Params.parType.DOUBLE, _hlpId +  9, 0, Config.NumberOfCompenPoint-1, 0, Params.parEffect.HMI_N, Params.parDim.n, TypeCode.UInt32);
            Add("Gradient Largest Cell No.", 2810, Params.parFamily.AXE, Params.parType.DOUBLE, _hlpId + 10, 0, Config.NumberOfCompenPoint-1, 0, Params.parEffect.HMI_N, Params.parDim.n, TypeCode.UInt32);

            Add("Gradient Smallest Cell Value", 2811, Params.parFamily.AXE, Params.parType.DOUBLE, _hlpId + 11, Int32.MinValue, Int32.MaxValue, 0, Params.parEffect.HMI_N, Params.parDim.n, TypeCode.UInt32);
            Add("Gradient InterVal", 2812, Params.parFamily.AXE, Params.parType.DOUBLE, _hlpId + 12, 0, Int32.MaxValue, 0, Params.parEffect.HMI_N, Params.parDim.n, TypeCode.UInt32);
            // Index 13 is the only entry measured in seconds, with range 0 to 10.
            Add("Gradient TimeConst", 2813, Params.parFamily.AXE, Params.parType.DOUBLE, _hlpId + 13, 0, 10, 0, Params.parEffect.HMI_N, Params.parDim.s, TypeCode.Double);
        }

        /// <summary>
        /// Loops over ElementsList.Count where FiveAxisMachining uses this.Count, and over
        /// Config.NumberOfAxes instead of channels to match the axis family of every entry here.
        /// Each axis gets "0" in every entry, including the control byte.
        /// </summary>
        protected override void defValue()
        {

            for (int i = 0; i < ElementsList.Count; i++)
            {
                for (int k = 0; k < Config.NumberOfAxes; k++)
                {
                    this[i].SetVal(k, "0");
                }
            }
        }
    }
}
