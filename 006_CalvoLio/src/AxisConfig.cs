/*
 * Declares the per-axis and per-channel configuration parameters: axis name parts, plane
 * assignment, units, increment system, axis properties, rollover and slant settings. The
 * constructor adds fifteen elements in a fixed order, and all later code uses that order as the
 * list index, so this[3] is "Axis to Plane". defValue resets channel lists over
 * Config.NumberOfChannels and axis lists over Config.NumberOfAxes, then seeds the first three
 * axes. The SetVal override keeps the three name parts consistent, rebuilds Axis[].Name from them
 * and pushes the inch and rotary flags into AlnoTo.Parameters.Params.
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
  class AxisConfig : GroupElements
  {

    /// <summary>
    /// Parameter numbers run from 100 upward, and each help id is _hlpId plus the element's list
    /// index.
    /// </summary>
    public AxisConfig(uint _hlpId) : base("Axis Config", 10)
    {
      Add("Axis Name1", 100, parFamily.PRM_GEN, parType.UNSIGNED8, _hlpId,      0, 90, 0, parEffect.REJECT, AlnoTo.Direct.Parameters.Params.parDim.DIM_0, System.TypeCode.UInt32);
      // The first name part stores a character code, with 0 meaning not used, so 88 is shown as
      // "X".
      this[0].AddResVal(0, CalvoLio_Resource.Table_NotUsed);
      this[0].AddResVal(88, "X");
      this[0].AddResVal(89, "Y");
      this[0].AddResVal(90, "Z");
      this[0].AddResVal(65, "A");
      this[0].AddResVal(66, "B");
      this[0].AddResVal(67, "C");
      this[0].AddResVal(85, "U");
      this[0].AddResVal(86, "V");
      this[0].AddResVal(87, "W");

      Add("Axis Name2", 101, parFamily.PRM_GEN, parType.UNSIGNED8, _hlpId + 1, 0, 90, 0, parEffect.REJECT, AlnoTo.Direct.Parameters.Params.parDim.DIM_0, System.TypeCode.UInt32);
      Add("Axis Name3", 102, parFamily.PRM_GEN, parType.UNSIGNED8, _hlpId + 2, 0, 90, 0, parEffect.REJECT, AlnoTo.Direct.Parameters.Params.parDim.DIM_0, System.TypeCode.UInt32);

      // The second and third name parts share one table: 0 for not used, 48 to 57 for the digits 0
      // to 9 and 65 to 90 for the letters A to Z, all built by the two loops below.
      this[1].AddResVal(0, CalvoLio_Resource.Table_NotUsed);
      this[2].AddResVal(0, CalvoLio_Resource.Table_NotUsed);
      for (int i = 0; i < 10; i++)
      {
        this[1].AddResVal(48 + i, i.ToString());
        this[2].AddResVal(48 + i, i.ToString());
      }
      int cc = 65;
      for (char ca = 'A'; ca <= 'Z'; ca++)
      {
        this[1].AddResVal(cc, ca.ToString());
        this[2].AddResVal(cc, ca.ToString());
        cc++;
      }
      Add("Axis to Plane", 103, parFamily.PRM_GEN, parType.UNSIGNED8, _hlpId + 3, 0, 7, 0, parEffect.REJECT, AlnoTo.Direct.Parameters.Params.parDim.DIM_0, System.TypeCode.UInt32);
      this[3].AddResVal(0, CalvoLio_Resource.Table_NotUsed);
      this[3].AddResVal(1, "X base Axis");
      this[3].AddResVal(2, "Y base Axis");
      this[3].AddResVal(3, "Z base Axis");
      this[3].AddResVal(5, "X parallel Axis");
      this[3].AddResVal(6, "Y parallel Axis");
      this[3].AddResVal(7, "Z parallel Axis");

      Add("Unit of Measure", 104, parFamily.PRM_CH, parType.UNSIGNED1, _hlpId + 4, 0, 1, 0, parEffect.REJECT, AlnoTo.Direct.Parameters.Params.parDim.DIM_0, System.TypeCode.Byte);
      this[4].AddResVal(0, "IND");

      Add("Increment System", 105, parFamily.PRM_CH, parType.UNSIGNED8, _hlpId + 5, 1, 16, 0, parEffect.REJECT, AlnoTo.Direct.Parameters.Params.parDim.DIM_0, System.TypeCode.Byte);
      this[5].AddResVal(1, "ISA");
      this[5].AddResVal(2, "ISB");
      this[5].AddResVal(4, "ISC");
      this[5].AddResVal(8, "ISD");
      this[5].AddResVal(16, "ISE");
      Add("Axis Properties", 106, parFamily.PRM_GEN, parType.UNSIGNED1, _hlpId + 6, 0, 255, 0, parEffect.APPLY_BY_USER, AlnoTo.Direct.Parameters.Params.parDim.DIM_0, System.TypeCode.Byte);
      this[6].AddResVal(0, "DIA");
      this[6].AddResVal(1, "ROT");
      this[6].AddResVal(2, "PER");
      this[6].AddResVal(3, "IDX");
      this[6].AddResVal(4, "VIR");
      this[6].AddResVal(5, "MGD");
      this[6].AddResVal(6, "CSA");
      this[6].AddResVal(7, "HYP");

      Add("RollOver Control", 107, parFamily.PRM_GEN, parType.UNSIGNED1, _hlpId + 7, 0, 15, 1, parEffect.APPLY_BY_USER, AlnoTo.Direct.Parameters.Params.parDim.DIM_0, System.TypeCode.Byte);
      this[7].AddResVal(0, "REN");
      this[7].AddResVal(1, "ASH");
      this[7].AddResVal(2, "ABS");
      this[7].AddResVal(3, "RND");
      Add("RollAmount", 108, parFamily.PRM_GEN, parType.FLOAT64, _hlpId + 8, 0, double.MaxValue, 1, parEffect.APPLY_BY_USER, AlnoTo.Direct.Parameters.Params.parDim.MEASUREMENT, System.TypeCode.Double);
      Add("PerAmount", 109, parFamily.PRM_GEN, parType.FLOAT64, _hlpId + 9, 0, double.MaxValue, 1, parEffect.APPLY_BY_USER, AlnoTo.Direct.Parameters.Params.parDim.MEASUREMENT, System.TypeCode.Double);
      Add("Indexing Amount", 110, parFamily.PRM_GEN, parType.FLOAT64, _hlpId + 10, 0, double.MaxValue, 1, parEffect.APPLY_BY_USER, AlnoTo.Direct.Parameters.Params.parDim.MEASUREMENT, System.TypeCode.Double);

      Add("Angular Axis Control", 111, parFamily.PRM_CH, parType.UNSIGNED1, _hlpId + 11, 0, 1, 0, parEffect.REJECT_AT_NULL, AlnoTo.Direct.Parameters.Params.parDim.DIM_0, System.TypeCode.Byte);
      this[11].AddResVal(0, "ANE");
      Add("Slant Angle", 112, parFamily.PRM_CH, parType.FLOAT64, _hlpId + 12, -75, 75, 0, parEffect.REJECT_AT_NULL, AlnoTo.Direct.Parameters.Params.parDim.MEASUREMENT, System.TypeCode.Double);
      // Slant and Cartesian axis numbers range from 0 to Config.NumberOfAxes and take their
      // choices from SetResTable instead of fixed AddResVal entries.
      Add("Axis Number of Slant", 113, parFamily.PRM_CH, parType.UNSIGNED8, _hlpId + 13, 0, Config.NumberOfAxes, 0, parEffect.REJECT_AT_NULL, AlnoTo.Direct.Parameters.Params.parDim.DIM_0, System.TypeCode.UInt32);
      SetResTable(13, parFamily.PRM_GEN);
      Add("Axis Number of Cartesian", 114, parFamily.PRM_CH, parType.UNSIGNED8, _hlpId + 14, 0, Config.NumberOfAxes, 0, parEffect.REJECT_AT_NULL, AlnoTo.Direct.Parameters.Params.parDim.DIM_0, System.TypeCode.UInt32);
      SetResTable(14, parFamily.PRM_GEN);
    }

    /// <summary>
    /// The PRM_CH lists (4, 5, 11 to 14) hold one value per channel and the others one per axis,
    /// hence the two loops with different bounds.
    /// </summary>
    protected override void defValue()
    {
      for (int i = 0; i < Config.NumberOfChannels; i++)
      {
        this[4].SetVal(i, "0"); //IND
        SetVal(5, i, "1"); //ISA
        this[11].SetVal(i, "0");  //Off
        this[12].SetVal(i, "0");
        this[13].SetVal(i, "0");  //None
        this[14].SetVal(i, "0");  //None
      }
      for (int i = 0; i < Config.NumberOfAxes; i++)
      {
        this[0].SetVal(i, "0");
        this[1].SetVal(i, "0");
        this[2].SetVal(i, "0");
        this[3].SetVal(i, "0");
        this[6].SetVal(i, "0"); //Off
        this[7].SetVal(i, "0"); //REN
        this[8].SetVal(i, "0");
        this[9].SetVal(i, "0");
        this[10].SetVal(i, "0");
      }
      // These calls go through the SetVal override, so the first three axes get X, Y and Z as
      // their first name part and have their names rebuilt; list 3 gives them base axes 1, 2 and
      // 3.
      SetVal(0, 0, "88");
      SetVal(0, 1, "89");
      SetVal(0, 2, "90");
      SetVal(3, 0, "1");
      SetVal(3, 1, "2");
      SetVal(3, 2, "3");
    }

    /// <summary>
    /// The base store runs first so the reads below see the new value; value must be non-empty
    /// because its first character picks the branch.
    /// </summary>
    public override void SetVal(int listIndex, int valIndex, string value)
    {
      base.SetVal(listIndex, valIndex, value);
      if (listIndex == 0)
      {
        // A first part of 0 marks the axis unused, so both other parts are forced to 0 and their
        // choices filtered down to the not-used entry.
        if (value[0] == '0')
        {
          this[1].SetVal(valIndex, "0");
          this[2].SetVal(valIndex, "0");
          this[1].ResFilter[valIndex] = "Idx = 0";
          this[2].ResFilter[valIndex] = "Idx = 0";
        }
        else 
        { 
          // Only the second part's filter is cleared here; the third part's filter is set whenever
          // the second part is stored.
          this[1].ResFilter[valIndex] = "";
        }
      }
      if (listIndex == 1)
      {
        // Any change to the second part resets the third. Stored codes are decimal, so '4' or '5'
        // as first character means a digit (48 to 57), limiting the third part to not used or a
        // digit, and above '5' means a letter (65 to 90), leaving it unrestricted: "49" gives "Idx
        // <= 57", "65" clears the filter.
        this[2].SetVal(valIndex, "0");
        if (value[0] == '0')
        {
          this[2].ResFilter[valIndex] = "Idx = 0";
        }
        else if (value[0] > '5')
        {
          this[2].ResFilter[valIndex] = "";
        }
        else
        {
          this[2].ResFilter[valIndex] = "Idx <= 57";
        }
      }
      // The name is rebuilt from the display texts: the second part is appended only if used, and
      // the third only if the second was, so X, 1, 2 gives "X12" and X, not used, 2 gives "X".
      if (listIndex < 3)
      {
        string name = this[0].ReadParam(valIndex, AlnoTo.Direct.Parameters.Params.ePrmSrc.ACT, true);
        if (name != CalvoLio_Resource.Table_NotUsed)
        {
          string name2 = this[1].ReadParam(valIndex, AlnoTo.Direct.Parameters.Params.ePrmSrc.ACT, true);
          if (name2 != CalvoLio_Resource.Table_NotUsed)
          {
            name += name2;
            string name3 = this[2].ReadParam(valIndex, AlnoTo.Direct.Parameters.Params.ePrmSrc.ACT, true);
            if (name3 != CalvoLio_Resource.Table_NotUsed)
            {
              name += name3;
            }
          }
        }
        AlnoTo.Parameters.Params.Axis[valIndex].Name = name;
      }
      if (listIndex == 4)
      {
        // The channel inch flag is written only while list 4's effect is other than REJECT; index
        // 0 matches the IND entry.
        if (this[4].Effect != parEffect.REJECT)
        {
          AlnoTo.Parameters.Params.Channel[valIndex].Inch = this[4].GetValBool(valIndex, 0);
        }
      }
      if (listIndex == 6) // Axis properties
      {
        // Bit 0x02 matches ROT at position 1 and sets the rotary flag, so 2 or 3 give true and 1
        // gives false; Convert.ToInt32 throws on non-numeric text.
        int ax_prop = Convert.ToInt32(value);
        AlnoTo.Parameters.Params.Axis[valIndex].Rot = ((ax_prop & 0x02) != 0);
      }
    }
  }
}
