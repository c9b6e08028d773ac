/*
 * Defines ten stroke-limit parameters: a range-enable mask, a stroke-control mask, and positive
 * and negative bounds for ranges 1A, 1B, 2 and 3, each a 64-bit float over the full double range.
 * The constructor's Add order fixes the list indices that defValue uses when it zeroes every list.
 */
#region Using directives

using System;

using TelmeDor;

using parEffect = AlnoTo.Direct.Parameters.Params.parEffect;
using parType = AlnoTo.Direct.Parameters.Params.parType;
using parFamily = AlnoTo.Direct.Parameters.Params.parFamily;

#endregion

namespace CalvoLio
{
  public class AxisLimits : GroupElements
  {

    /// <summary>
    /// Parameter numbers run from 1000, and help ids from _hlpId to _hlpId + 9, in step with the
    /// list index.
    /// </summary>
    public AxisLimits(uint _hlpId) : base("Axis Limits",10)
    {
      Add("Range Enable", 1000, parFamily.PRM_GEN, parType.UNSIGNED1, _hlpId, 0, 7, 1, parEffect.APPLY_BY_USER, AlnoTo.Direct.Parameters.Params.parDim.DIM_0, System.TypeCode.Byte);
      this[0].AddResVal(0, "RE1");
      this[0].AddResVal(1, "RE2");
      this[0].AddResVal(2, "RE3");
      // StrkCont is the only PRM_CH list here, so it holds one value per channel while all the
      // others hold one per axis.
      Add("StrkCont", 1001, parFamily.PRM_CH, parType.UNSIGNED1, _hlpId + 1, 0, 31, 1, parEffect.APPLY_BY_USER, AlnoTo.Direct.Parameters.Params.parDim.DIM_0, System.TypeCode.Byte);
      this[1].AddResVal(0, "EXT");
      this[1].AddResVal(1, "STE");
      this[1].AddResVal(2, "CBM");
      this[1].AddResVal(3, "SKD");
      this[1].AddResVal(4, "ABA");
      Add("Range1A Positive", 1002, parFamily.PRM_GEN, parType.FLOAT64, _hlpId + 2, double.MinValue, double.MaxValue, 1, parEffect.APPLY_BY_USER, AlnoTo.Direct.Parameters.Params.parDim.MEASUREMENT, System.TypeCode.Double);
      Add("Range1A Negative", 1003, parFamily.PRM_GEN, parType.FLOAT64, _hlpId + 3, double.MinValue, double.MaxValue, 1, parEffect.APPLY_BY_USER, AlnoTo.Direct.Parameters.Params.parDim.MEASUREMENT, System.TypeCode.Double);
      Add("Range1B Positive", 1004, parFamily.PRM_GEN, parType.FLOAT64, _hlpId + 4, double.MinValue, double.MaxValue, 1, parEffect.APPLY_BY_USER, AlnoTo.Direct.Parameters.Params.parDim.MEASUREMENT, System.TypeCode.Double);
      Add("Range1B Negative", 1005, parFamily.PRM_GEN, parType.FLOAT64, _hlpId + 5, double.MinValue, double.MaxValue, 1, parEffect.APPLY_BY_USER, AlnoTo.Direct.Parameters.Params.parDim.MEASUREMENT, System.TypeCode.Double);
      Add("Range2 Positive", 1006, parFamily.PRM_GEN, parType.FLOAT64, _hlpId + 6, double.MinValue, double.MaxValue, 1, parEffect.APPLY_BY_USER, AlnoTo.Direct.Parameters.Params.parDim.MEASUREMENT, System.TypeCode.Double);
      Add("Range2 Negative", 1007, parFamily.PRM_GEN, parType.FLOAT64, _hlpId + 7, double.MinValue, double.MaxValue, 1, parEffect.APPLY_BY_USER, AlnoTo.Direct.Parameters.Params.parDim.MEASUREMENT, System.TypeCode.Double);
      Add("Range3 Positive", 1008, parFamily.PRM_GEN, parType.FLOAT64, _hlpId + 8, double.MinValue, double.MaxValue, 1, parEffect.APPLY_BY_USER, AlnoTo.Direct.Parameters.Params.parDim.MEASUREMENT, System.TypeCode.Double);
      Add("Range3 Negative", 1009, parFamily.PRM_GEN, parType.FLOAT64, _hlpId + 9, double.MinValue, double.MaxValue, 1, parEffect.APPLY_BY_USER, AlnoTo.Direct.Parameters.Params.parDim.MEASUREMENT, System.TypeCode.Double);
    }

    protected override void defValue()
    {
      // Every list except 1 is reset per axis; list 1 is skipped here because it is indexed by
      // channel and is reset in the loop below over Config.NumberOfChannels.
      for (int i = 0; i < Config.NumberOfAxes; i++)
      {
        this[0].SetVal(i, "0");
        this[2].SetVal(i, "0");
        this[3].SetVal(i, "0");
        this[4].SetVal(i, "0");
        this[5].SetVal(i, "0");
        this[6].SetVal(i, "0");
        this[7].SetVal(i, "0");
        this[8].SetVal(i, "0");
        this[9].SetVal(i, "0");
      }
      for (int i = 0; i < Config.NumberOfChannels; i++)
      {
        this[1].SetVal(i, "0");
      }
    }

  }
}
