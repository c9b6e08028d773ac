/*
 * Registers per-channel turning cycle parameters with IDs 1600 to 1614, added in order so that
 * list index n holds ID 1600 + n. Distances are unit-family doubles from 0 up to Double.MaxValue,
 * counts are UInt32 and angles use the angle dimension. One check parameter carries four labels.
 * defValue gives each element a default for every channel through the element's own SetVal: 0.01
 * for the tool tip angle and the two tolerances, and 0 for everything else.
 */
using System;
using Direct = AlnoTo.Direct;
using Lib = TelmeDor;


namespace CalvoLio
{
  class TurningCycles : GroupElements
  {
    public TurningCycles(uint _hlpId) : base("Turning Cycles", 14)   //numero di parametri
    {
      Add("Dept of Cut", 1600, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.text, _hlpId, 0, Double.MaxValue, 3, Direct.Parameters.Params.parEffect.onRUN, Direct.Parameters.Params.parDim.speed_s, TypeCode.Double);
      Add("Escape", 1601, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.text, _hlpId + 1, 0, Double.MaxValue, 3, Direct.Parameters.Params.parEffect.onRUN, Direct.Parameters.Params.parDim.speed_s, TypeCode.Double);
      Add("Relief Ax1", 1602, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.text, _hlpId + 2, 0, Double.MaxValue, 3, Direct.Parameters.Params.parEffect.onRUN, Direct.Parameters.Params.parDim.speed_s, TypeCode.Double);
      Add("Relief Ax2", 1603, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.text, _hlpId + 3, 0, Double.MaxValue, 3, Direct.Parameters.Params.parEffect.onRUN, Direct.Parameters.Params.parDim.speed_s, TypeCode.Double);
      // Division and finishing counts are UInt32 values bounded at 100000, unlike the distance
      // values, which allow up to Double.MaxValue.
      Add("Numb of Div", 1604, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.text, _hlpId + 4, 0, 100000, 3, Direct.Parameters.Params.parEffect.onRUN, Direct.Parameters.Params.parDim.noDim, TypeCode.UInt32);
      Add("Retr G74 G75", 1605, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.text, _hlpId + 5, 0, Double.MaxValue, 3, Direct.Parameters.Params.parEffect.onRUN, Direct.Parameters.Params.parDim.speed_s, TypeCode.Double);
      Add("ThrdChmfr", 1606, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.text, _hlpId + 6, 0, 255, 3, Direct.Parameters.Params.parEffect.onRUN, Direct.Parameters.Params.parDim.noDim, TypeCode.UInt32);
      // The chamfer angle is limited to the range 0 to 89.
      Add("Chmfr Ang", 1607, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.text, _hlpId + 7, 0, 89, 3, Direct.Parameters.Params.parEffect.onRUN, Direct.Parameters.Params.parDim.angle, TypeCode.Double);
      Add("Count Fin", 1608, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.text, _hlpId + 8, 0, 100000, 3, Direct.Parameters.Params.parEffect.onRUN, Direct.Parameters.Params.parDim.noDim, TypeCode.UInt32);
      Add("Min Thrd Cut", 1609, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.text, _hlpId + 9, 0, Double.MaxValue, 3, Direct.Parameters.Params.parEffect.onRUN, Direct.Parameters.Params.parDim.speed_s, TypeCode.Double);
      Add("Fin Allow", 1610, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.text, _hlpId + 10, 0, Double.MaxValue, 3, Direct.Parameters.Params.parEffect.onRUN, Direct.Parameters.Params.parDim.speed_s, TypeCode.Double);
      // The bound 15 equals 2^4 - 1, matching the four labels at positions 0 to 3.
      Add("Turning Cyc. Config.", 1611, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.check, _hlpId + 11, 0, 15, 4, Direct.Parameters.Params.parEffect.onRUN, Direct.Parameters.Params.parDim.noDim, TypeCode.Byte);
      this[11].AddResVal(0, "TMI");
      this[11].AddResVal(1, "SKP");
      this[11].AddResVal(2, "FPT");
      this[11].AddResVal(3, "FCK");
      Add("Tool Tip Angle", 1612, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.text, _hlpId + 12, 0, 180, 3, Direct.Parameters.Params.parEffect.onRUN, Direct.Parameters.Params.parDim.angle, TypeCode.Double);
      Add("Tolerance Along Roughing Axis", 1613, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.text, _hlpId + 13, 0, Double.MaxValue, 3, Direct.Parameters.Params.parEffect.onRUN, Direct.Parameters.Params.parDim.speed_s, TypeCode.Double);
      Add("Tolerance Along Cutting Axis", 1614, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.text, _hlpId + 14, 0, Double.MaxValue, 3, Direct.Parameters.Params.parEffect.onRUN, Direct.Parameters.Params.parDim.speed_s, TypeCode.Double);
    }
    protected override void defValue()
    {
      //inizializza tutti 
      for (int j = 0; j < ElementsList.Count; j++)
      {
        // The index tests depend on the Add order in the constructor, where indices 12, 13 and 14
        // are IDs 1612 to 1614. Inserting or reordering Add calls would change which elements get
        // 0.01.
        for (int i = 0; i < Lib.Config.NumberOfChannels; i++)
        {
          //set the "refHelp" value
          if ((j == 12) || (j == 13) || (j == 14)) ////Angle & tolerance
            this[j].SetVal(i, "0.01");
          else
            this[j].SetVal(i, "0");
        }
      }
    }
  }
}
