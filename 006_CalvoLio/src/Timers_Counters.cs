/*
 * Registers nine run-time timers and counters with parameter IDs 2300 to 2308. The time values are
 * Int64 and the part counts are UInt32, each bounded by its type's maximum. Power On Time is in
 * the general family and is given a default only at slot 0. The other eight are unit-family and
 * are defaulted for each channel. defValue sets them all to 0.
 */
using System;
using Direct = AlnoTo.Direct;
using Lib = TelmeDor;

namespace CalvoLio
{
  class Timers_Counters : GroupElements
  {
    public Timers_Counters(uint _hlpId) : base("Timers_Counters", 9)   //numero di parametri
    {
      // The group's write effect is set to OnlyStart before any parameter is added.
      wrEff = writeEffect.OnlyStart;

      Add("Power On Time", 2300, Direct.Parameters.Params.parFamily.general, Direct.Parameters.Params.parType.text, _hlpId, 0, Int64.MaxValue, 0, Direct.Parameters.Params.parEffect.onRUN, Direct.Parameters.Params.parDim.noDim, TypeCode.Int64);

      Add("Operation Time", 2301, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.text, _hlpId + 1, 0, Int64.MaxValue, 0, Direct.Parameters.Params.parEffect.onRUN, Direct.Parameters.Params.parDim.noDim, TypeCode.Int64);
      Add("Cutting Time", 2302, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.text, _hlpId + 2, 0, Int64.MaxValue, 0, Direct.Parameters.Params.parEffect.onRUN, Direct.Parameters.Params.parDim.noDim, TypeCode.Int64);

      Add("Interval Meter", 2303, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.text, _hlpId + 3, 0, Int64.MaxValue, 3, Direct.Parameters.Params.parEffect.onRUN, Direct.Parameters.Params.parDim.noDim, TypeCode.Int64);

      Add("Part Time", 2304, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.text, _hlpId + 4, 0, Int64.MaxValue, 0, Direct.Parameters.Params.parEffect.onRUN, Direct.Parameters.Params.parDim.noDim, TypeCode.Int64);

      Add("Part Count M", 2305, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.text, _hlpId + 5, 0, UInt32.MaxValue, 3, Direct.Parameters.Params.parEffect.onRUN, Direct.Parameters.Params.parDim.noDim, TypeCode.UInt32);
      Add("No. of Total Parts", 2306, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.text, _hlpId + 6, 0, UInt32.MaxValue, 0, Direct.Parameters.Params.parEffect.onRUN, Direct.Parameters.Params.parDim.noDim, TypeCode.UInt32);
      Add("No. of Machined Parts", 2307, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.text, _hlpId + 7, 0, UInt32.MaxValue, 3, Direct.Parameters.Params.parEffect.onRUN, Direct.Parameters.Params.parDim.noDim, TypeCode.UInt32);
      Add("No. of Parts Reqrd", 2308, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.text, _hlpId + 8, 0, UInt32.MaxValue, 3, Direct.Parameters.Params.parEffect.onRUN, Direct.Parameters.Params.parDim.noDim, TypeCode.UInt32);
    }
    /// <summary>
    /// Defaults are written through each element's own SetVal, and the loop covers every element
    /// the constructor registered, counted by ElementsList.Count.
    /// </summary>
    protected override void defValue()
    {
      //Power on
      this[0].SetVal(0, "0");
      //inizializza tutti 
      for (int j = 1; j < ElementsList.Count; j++)
      {
        // The outer loop starts at 1 because element 0, the general-family Power On Time, was
        // defaulted only at slot 0; every later element gets 0 for each channel.
        for (int i = 0; i < Lib.Config.NumberOfChannels; i++)
        {
          //set the "refHelp" value
          this[j].SetVal(i, "0");
        }
      }
    }
  }
}
