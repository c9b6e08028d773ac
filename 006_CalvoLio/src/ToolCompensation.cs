/*
 * Registers the tool compensation group: parameter IDs 1400 to 1421, added in order so that list
 * index n holds ID 1400 + n. Three of them are general-family counts of common offsets, at indices
 * 1, 12 and 20; the rest are per channel. Some are check parameters whose labelled positions are
 * added right after them. defValue zeros everything, gives the common counts a default only at
 * slot 0 and then sets element 21 to 1. The SetVal override cross-checks the offset counts against
 * values read from the FILE source: the tool-offset count must not fall below the common M or T
 * count, and the common M and T counts must not exceed it.
 */
using System;
using Direct = AlnoTo.Direct;
using Lib = TelmeDor;

using System.Globalization;

namespace CalvoLio
{
  class ToolCompensation : GroupElements
  {
    public ToolCompensation(uint _hlpId) : base("Tool Compensation", 22)   //numero di parametri
    {
      // Tool-offset count per channel, from 0 to 999; SetVal requires it to be at least the common
      // M and T offset counts at the same index.
      Add("No. of Tool Offsets", 1400, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.text, _hlpId, 0, 999, 3, Direct.Parameters.Params.parEffect.onRESET, Direct.Parameters.Params.parDim.noDim, TypeCode.UInt32);
      // Common M offsets are in the general family, so defValue sets only slot 0; SetVal caps this
      // count at the tool-offset count.
      Add("No. of Common Tool Offsets M", 1401, Direct.Parameters.Params.parFamily.general, Direct.Parameters.Params.parType.text, _hlpId + 1, 0, 999, 3, Direct.Parameters.Params.parEffect.onRESET, Direct.Parameters.Params.parDim.noDim, TypeCode.UInt32);
      // The bound 7 equals 2^3 - 1, matching the three labels at positions 0 to 2 if each label is
      // one bit.
      Add("Tool Meas", 1402, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.check, _hlpId + 2, 0, 7, 3, Direct.Parameters.Params.parEffect.onRUN, Direct.Parameters.Params.parDim.noDim, TypeCode.UInt32);
      this[2].AddResVal(0, "DIA");
      this[2].AddResVal(1, "LSG");
      this[2].AddResVal(2, "ONL");
      Add("Interference", 1403, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.check, _hlpId + 3, 0, 7, 4, Direct.Parameters.Params.parEffect.onRUN, Direct.Parameters.Params.parDim.noDim, TypeCode.UInt32);
      this[3].AddResVal(0, "IEN");
      this[3].AddResVal(1, "AAL");
      this[3].AddResVal(2, "GAP");
      // The bound is written as 1 + 7 and evaluates to 8.
      Add("BK No. Interf", 1404, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.text, _hlpId + 4, 0, 1 + 7, 4, Direct.Parameters.Params.parEffect.onRUN, Direct.Parameters.Params.parDim.noDim, TypeCode.UInt32);
      Add("DELTV", 1405, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.text, _hlpId + 5, 0, 1E6, 3, Direct.Parameters.Params.parEffect.onRUN, Direct.Parameters.Params.parDim.speed_s, TypeCode.Double);
      Add("CircOver", 1406, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.text, _hlpId + 6, 0, 1, 3, Direct.Parameters.Params.parEffect.onRUN, Direct.Parameters.Params.parDim.noDim, TypeCode.Double);
      Add("DecDist", 1407, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.text, _hlpId + 7, 0, 1E6, 3, Direct.Parameters.Params.parEffect.onRUN, Direct.Parameters.Params.parDim.speed_s, TypeCode.Double);
      Add("AccDist", 1408, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.text, _hlpId + 8, 0, 1E6, 3, Direct.Parameters.Params.parEffect.onRUN, Direct.Parameters.Params.parDim.speed_s, TypeCode.Double);
      Add("CornAngle", 1409, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.text, _hlpId + 9, 0, 180, 3, Direct.Parameters.Params.parEffect.onRUN, Direct.Parameters.Params.parDim.angle, TypeCode.Double);
      Add("CornOver", 1410, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.text, _hlpId + 10, 0, 1, 3, Direct.Parameters.Params.parEffect.onRUN, Direct.Parameters.Params.parDim.noDim, TypeCode.Double);
      Add("Dominator Const", 1411, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.text, _hlpId + 11, 0, 100, 3, Direct.Parameters.Params.parEffect.onRUN, Direct.Parameters.Params.parDim.noDim, TypeCode.Double);
      Add("No. of Common Tool Offsets T", 1412, Direct.Parameters.Params.parFamily.general, Direct.Parameters.Params.parType.text, _hlpId + 12, 0, 999, 3, Direct.Parameters.Params.parEffect.onRESET, Direct.Parameters.Params.parDim.noDim, TypeCode.UInt32);
      Add("No. of Digits of Offs. No. in T Code", 1413, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.text, _hlpId + 13, 0, 3, 3, Direct.Parameters.Params.parEffect.onRUN, Direct.Parameters.Params.parDim.noDim, TypeCode.UInt32);
      // The bound 255 equals 2^8 - 1, matching the eight labels at positions 0 to 7 added below.
      Add("Comp. Config on Lathes", 1414, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.check, _hlpId + 14, 0, 255, 3, Direct.Parameters.Params.parEffect.onRUN, Direct.Parameters.Params.parDim.noDim, TypeCode.UInt32);
      this[14].AddResVal(0, "TCM");
      this[14].AddResVal(1, "GTN");
      this[14].AddResVal(2, "QGW");
      this[14].AddResVal(3, "ZCG");
      this[14].AddResVal(4, "SGC");
      this[14].AddResVal(5, "TCR");
      this[14].AddResVal(6, "TOM");
      this[14].AddResVal(7, "RTL");
      Add("Max. Amount of Wear Comp.", 1415, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.text, _hlpId + 15, 0, Double.MaxValue, 3, Direct.Parameters.Params.parEffect.onRUN, Direct.Parameters.Params.parDim.speed_s, TypeCode.Double);
      // The bound 15 equals 2^4 - 1, matching the four labels at positions 0 to 3.
      Add("Comp. Config on Mills", 1416, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.check, _hlpId + 16, 0, 15, 3, Direct.Parameters.Params.parEffect.onRUN, Direct.Parameters.Params.parDim.noDim, TypeCode.UInt32);
      this[16].AddResVal(0, "ZAX");
      this[16].AddResVal(1, "PLN");
      this[16].AddResVal(2, "TOL");
      this[16].AddResVal(3, "RTM");
      Add("No. of MillOffsets in Robot ch.", 1417, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.text, _hlpId + 17, 0, 100, 3, Direct.Parameters.Params.parEffect.onRESET, Direct.Parameters.Params.parDim.noDim, TypeCode.UInt32);
      Add("No.of RobotTool Groups", 1418, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.text, _hlpId + 18, 0, 9, 3, Direct.Parameters.Params.parEffect.onRESET, Direct.Parameters.Params.parDim.noDim, TypeCode.UInt32);
      Add("No. of Digits of Robot Offs. Code", 1419, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.text, _hlpId + 19, 0, 2, 3, Direct.Parameters.Params.parEffect.onRESET, Direct.Parameters.Params.parDim.noDim, TypeCode.UInt32);
      // Common R has a bound of 109 and, unlike common M and T, is not checked against the
      // tool-offset count in SetVal.
      Add("No. of Common Tool Offsets R", 1420, Direct.Parameters.Params.parFamily.general, Direct.Parameters.Params.parType.text, _hlpId + 20, 0, 109, 3, Direct.Parameters.Params.parEffect.onRESET, Direct.Parameters.Params.parDim.noDim, TypeCode.UInt32);
      //Axis4 incl. Compensation
      Add("Diff. Angle of Comp. Vectors", 1421, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.text, _hlpId + 21, 0, 100, 3, Direct.Parameters.Params.parEffect.onRUN, Direct.Parameters.Params.parDim.angle, TypeCode.Double);

    }
    protected override void defValue()
    {
      //inizializza tutti 
      for (int j = 0; j < ElementsList.Count; j++)
      {
        // Indices 1, 12 and 20 are the general-family common-offset counts and get a default only
        // at slot 0. These calls use the elements' own SetVal, so they bypass the limit checks in
        // this class's override.
        switch (j)
        {
          //Common M
          case 1:
          //Common T
          case 12:
          //Common R
          case 20:
            this[j].SetVal(0, "0");
            break;
          default:
            for (int i = 0; i < Lib.Config.NumberOfChannels; i++)
            {
              //set the "refHelp" value
              this[j].SetVal(i, "0");
            }
            break;
        }
      }
      // This must follow the zeroing loop, which also set element 21; it replaces that 0 with 1
      // for each channel.
      for (int i = 0; i < Lib.Config.NumberOfChannels; i++)
      {
        this[21].SetVal(i, "1");
      }
    }

    public override void SetVal(int listIndex, int valIndex, string value)
    {
      //check before setting the value
      if (listIndex == 0) //No. of Tool Offsets
      {
        try
        {
          // A new NumberFormatInfo gives culture-independent parsing, so "100" parses the same way
          // under any current culture.
          uint tool_value = uint.Parse(value, NumberStyles.Integer, new NumberFormatInfo());
          // The check runs only when the common M element has a slot at valIndex; otherwise the
          // value goes to the base without a check.
          if (this[1].values.Length > valIndex)
          {
            // Both lower limits are read from the FILE source. With common M at 50 and common T at
            // 80, a value of 60 passes the first test but fails the second, with the minimum text
            // plus 80.
            uint minLimitV1 = uint.Parse(this[1].ReadParam(valIndex, Direct.Parameters.Params.ePrmSrc.FILE, false));
            uint minLimitV2 = uint.Parse(this[12].ReadParam(valIndex, Direct.Parameters.Params.ePrmSrc.FILE, false));
            if (tool_value < minLimitV1)
            {
              throw new ArgumentException(CalvoLio_Resource.StrVal_Min + minLimitV1.ToString());
            }
            if (tool_value < minLimitV2)
            {
              throw new ArgumentException(CalvoLio_Resource.StrVal_Min + minLimitV2.ToString());
            }
          }
        }
        catch (ArgumentException ex)
        {
          // Only the message is carried over. This catch lets limit errors escape the catch-all,
          // along with the ArgumentNullException raised when a null is parsed. A FormatException
          // or OverflowException, for example from "abc" or "-1", is swallowed, and the value is
          // still stored below.
          throw new ArgumentException(ex.Message);
        }
        catch { }
      }
      //check before setting the value
      if ((listIndex == 1) || (listIndex == 12)) //Common Offsets M / T
      {
        try
        {
          // Common M and T must not exceed the tool-offset count stored in FILE at the same index.
          // With 100 offsets, a value of 120 fails with the maximum text plus 100, and 100 passes.
          uint toolValue = uint.Parse(value, NumberStyles.Integer, new NumberFormatInfo());
          uint maxLimit = uint.Parse(this[0].ReadParam(valIndex, Direct.Parameters.Params.ePrmSrc.FILE, false));
          if (toolValue > maxLimit)
          {
            throw new ArgumentException(CalvoLio_Resource.StrVal_Max + maxLimit.ToString());
          }
        }
        catch (ArgumentException ex)
        {
          throw new ArgumentException(ex.Message);
        }
        catch { }
      }
      // Reached when all checks pass or a parse error was swallowed; lists other than 0, 1 and 12
      // come straight here.
      base.SetVal(listIndex, valIndex, value);
    }
  }
}
