/*
 * Registers four per-channel tool holder interference parameters with IDs 2000 to 2003. They are a
 * set of labelled check options, a choice of coordinate signs, and X and Z holder positions
 * bounded by Double.MinValue and Double.MaxValue. defValue sets every element to 0 for each
 * channel.
 */
using System;
using Direct = AlnoTo.Direct;
using Lib = TelmeDor;


namespace CalvoLio
{
  class ToolHolderIntf : GroupElements
  {
    public ToolHolderIntf(uint _hlpId) : base("Tool Holder Interference", 4)   //numero di parametri
    {
      // The bound 15 equals 2^4 - 1, matching the four labels at positions 0 to 3.
      Add("Check Config", 2000, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.check, _hlpId, 0, 15, 3, Direct.Parameters.Params.parEffect.onRUN, Direct.Parameters.Params.parDim.noDim, TypeCode.Byte);
      this[0].AddResVal(0, "IFE");
      this[0].AddResVal(1, "ZCE");
      this[0].AddResVal(2, "T0");
      this[0].AddResVal(3, "IFM");

      // Values 0 to 3 each name one combination of X and Z signs, within the bounds 0 and 3.
      Add("Coord. Type", 2001, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.value, _hlpId + 1, 0, 3, 3, Direct.Parameters.Params.parEffect.onRUN, Direct.Parameters.Params.parDim.noDim, TypeCode.UInt32);
      this[1].AddResVal(0, "X+Z+");
      this[1].AddResVal(1, "X+Z-");
      this[1].AddResVal(2, "X-Z+");
      this[1].AddResVal(3, "X-Z-");

      Add("Tool Holder Position X", 2002, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.text, _hlpId + 2, Double.MinValue, Double.MaxValue, 3, Direct.Parameters.Params.parEffect.onRUN, Direct.Parameters.Params.parDim.speed_s, TypeCode.Double);
      Add("Tool Holder Position Z", 2003, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.text, _hlpId + 3, Double.MinValue, Double.MaxValue, 3, Direct.Parameters.Params.parEffect.onRUN, Direct.Parameters.Params.parDim.speed_s, TypeCode.Double);
    }
    protected override void defValue()
    {
      //inizializza tutti 
      for (int j = 0; j < ElementsList.Count; j++)
      {
        for (int i = 0; i < Lib.Config.NumberOfChannels; i++)
        {
          this[j].SetVal(i, "0");
        }
      }
    }
  }
}
