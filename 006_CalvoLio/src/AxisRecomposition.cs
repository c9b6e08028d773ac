/*
 * Defines nine parameters for axis recomposition: a per-machine-group mode, then per-axis
 * synchronous, composite and superimposed settings, each with an axis-number list and a bit-option
 * list. All lists except Synchronous Master are READ_ONLY. Lists 1, 4 and 7 take their choices
 * from SetResTable, and GetResTable refreshes those tables on every request.
 */
#region Using directives

using System;
using System.Data;

using TelmeDor;

using parEffect = AlnoTo.Direct.Parameters.Params.parEffect;
using parType = AlnoTo.Direct.Parameters.Params.parType;
using parFamily = AlnoTo.Direct.Parameters.Params.parFamily;

#endregion

namespace CalvoLio
{
  class AxisRecomposition : GroupElements
  {

    public AxisRecomposition(uint _hlpId) : base("Axis Recomposition",9)
    {

      // Recomposition Config is a PRM_MGL parameter stored per machine group, which is why
      // defValue resets it over Config.NumberOfMachineGroups.
      Add("Recomposition Config", 2100, parFamily.PRM_MGL, parType.UNSIGNED1, _hlpId, 0, 3, 1, parEffect.READ_ONLY, AlnoTo.Direct.Parameters.Params.parDim.DIM_0, System.TypeCode.Byte);
      this[0].AddResVal(0, "OTR");
      this[0].AddResVal(1, "RSR");

      // Synchronous Master is the only list here whose effect is REJECT rather than READ_ONLY; its
      // value ranges from 0 to Config.NumberOfAxes.
      Add("Synchronous Master", 2101, parFamily.PRM_GEN, parType.UNSIGNED8, _hlpId + 1, 0, Config.NumberOfAxes, 1, parEffect.REJECT, AlnoTo.Direct.Parameters.Params.parDim.DIM_0, System.TypeCode.UInt32);
      SetResTable(1, parFamily.PRM_GEN);
      
      Add("Synchron Config", 2102, parFamily.PRM_GEN, parType.UNSIGNED1, _hlpId + 2, 0, 31, 1, parEffect.READ_ONLY, AlnoTo.Direct.Parameters.Params.parDim.DIM_0, System.TypeCode.Byte);
      this[2].AddResVal(0, "MSY");
      this[2].AddResVal(1, "SER");
      this[2].AddResVal(2, "SYM");
      this[2].AddResVal(3, "PKD");
      this[2].AddResVal(4, "PSN");

      Add("Synchron Error", 2103, parFamily.PRM_GEN, parType.FLOAT64, _hlpId + 3, 0, 1000000, 2, parEffect.READ_ONLY, AlnoTo.Direct.Parameters.Params.parDim.DIM_0, System.TypeCode.Double);

      Add("Composit Axis", 2104, parFamily.PRM_GEN, parType.UNSIGNED8, _hlpId + 4, 0, Config.NumberOfAxes, 1, parEffect.READ_ONLY, AlnoTo.Direct.Parameters.Params.parDim.DIM_0, System.TypeCode.UInt32);
      SetResTable(4, parFamily.PRM_GEN);

      Add("Composit Config", 2105, parFamily.PRM_GEN, parType.UNSIGNED1, _hlpId + 5, 0, 7, 1, parEffect.READ_ONLY, AlnoTo.Direct.Parameters.Params.parDim.DIM_0, System.TypeCode.Byte);
      this[5].AddResVal(0, "MMI");
      this[5].AddResVal(1, "MDI");
      this[5].AddResVal(2, "MCO");

      Add("Composit Coordinates", 2106, parFamily.PRM_GEN, parType.FLOAT64, _hlpId + 6, double.MinValue, double.MaxValue, 1, parEffect.READ_ONLY, AlnoTo.Direct.Parameters.Params.parDim.MEASUREMENT, System.TypeCode.Double);

      Add("Superimposed Master", 2107, parFamily.PRM_GEN, parType.UNSIGNED8, _hlpId + 7, 0, Config.NumberOfAxes, 1, parEffect.READ_ONLY, AlnoTo.Direct.Parameters.Params.parDim.DIM_0, System.TypeCode.UInt32);
      SetResTable(7, parFamily.PRM_GEN);

      Add("Superimposed Config", 2108, parFamily.PRM_GEN, parType.UNSIGNED1, _hlpId + 8, 0, 7, 1, parEffect.READ_ONLY, AlnoTo.Direct.Parameters.Params.parDim.DIM_0, System.TypeCode.Byte);
      this[8].AddResVal(0, "MSU");
      this[8].AddResVal(1, "SMR");
      this[8].AddResVal(2, "SUM");

    }

    protected override void defValue()
    {
      for (int i = 0; i < Config.NumberOfMachineGroups; i++)
      {
        this[0].SetVal(i, "0"); //OTR
      }
      // Starting at 1 skips the machine-group list; every later list, up to ElementsList.Count, is
      // treated as per-axis and zeroed.
      for (int l = 1; l < ElementsList.Count; l++)
      {
        for (int i = 0; i < Config.NumberOfAxes; i++)
        {
          this[l].SetVal(i, "0");
        }
      }
    }

    /// <summary>
    /// For the three axis-number lists the table is rebuilt with SetResTable before the base
    /// returns it, instead of relying on the one set in the constructor; other indices go straight
    /// to the base.
    /// </summary>
    public override DataTable GetResTable(int listIdx)
    {
      switch (listIdx)
      {
        case 1:
        case 4:
        case 7:
        SetResTable(listIdx, parFamily.PRM_GEN);
          break;
        default:
          break;
      }
      return base.GetResTable(listIdx);
    }

  }
}
