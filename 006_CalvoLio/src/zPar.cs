/*
 * Defines two parameter groups, each built on GroupElements through a sequence of Add calls. Each
 * call registers a named, numbered entry with a family, a type, an _hlpId offset, a range, an
 * effect, a dimension and a storage TypeCode. _3DimComp registers twelve channel entries numbered
 * 2700 to 2711: three axis selectors, three point counts, three machine-zero point numbers and
 * three intervals. Acceleration registers axis, range and channel entries numbered from 400
 * upward. Both classes override defValue to write defaults by position, so the indexes used there
 * depend on the order of the Add calls.
 */
using System;
using System.Windows.Forms;
using TelmeDor;

using AlnoTo.Direct.Parameters;

namespace CalvoLio
{
   class _3DimComp : GroupElements
   {
      /// <summary>
      /// The 12 passed to the base equals the number of Add calls below, and each entry's _hlpId is
      /// the group's base value plus that entry's position.
      /// </summary>
      public _3DimComp(uint _hlpId)
         : base("Three Dimensional Compensation", 12)
      {
         Add("1st Axis of 3D Compensation", 2700, Params.parFamily.CH, Params.parType.Int,
            _hlpId, 0, TelmeDor.Config.NumberOfAxes, 0, Params.parEffect.Immediately,
            Params.parDim.integer, TypeCode.UInt32);
         // Each of the three axis selectors gets its allowed values from the AxStd family, set
         // immediately after that entry is added at position 0, 1 or 2.
         this.SetResTable(0, Params.parFamily.AxStd);
         Add("2nd Axis of 3D Compensation", 2701, Params.parFamily.CH, Params.parType.Int,
            _hlpId + 1, 0, TelmeDor.Config.NumberOfAxes, 0, Params.parEffect.Immediately,
            Params.parDim.integer, TypeCode.UInt32);
         this.SetResTable(1, Params.parFamily.AxStd);
         Add("3rd Axis of 3D Compensation", 2702, Params.parFamily.CH, Params.parType.Int,
            _hlpId + 2, 0, TelmeDor.Config.NumberOfAxes, 0, Params.parEffect.Immediately,
            Params.parDim.integer, TypeCode.UInt32);
         this.SetResTable(2, Params.parFamily.AxStd);
         // Point counts are limited to 0 through NumberOfPoints3DComp and stored as UInt32.
         Add("No. of Points on 1st Axis", 2703, Params.parFamily.CH, Params.parType.Double,
            _hlpId + 3, 0, TelmeDor.Config.NumberOfPoints3DComp, 0, Params.parEffect.Immediately,
            Params.parDim.integer, TypeCode.UInt32);
         Add("No. of Points on 2nd Axis", 2704, Params.parFamily.CH, Params.parType.Double,
            _hlpId + 4, 0, TelmeDor.Config.NumberOfPoints3DComp, 0, Params.parEffect.Immediately,
            Params.parDim.integer, TypeCode.UInt32);
         Add("No. of Points on 3rd Axis", 2705, Params.parFamily.CH, Params.parType.Double,
            _hlpId + 5, 0, TelmeDor.Config.NumberOfPoints3DComp, 0, Params.parEffect.Immediately,
            Params.parDim.integer, TypeCode.UInt32);
         // Machine-zero point numbers accept any Int32, so negative values are allowed.
         Add("Point No. of Machine Zero on 1st Axis", 2706, Params.parFamily.CH, Params.parType.Double,
            _hlpId + 6, Int32.MinValue, Int32.MaxValue, 0, Params.parEffect.Immediately,
            Params.parDim.integer, TypeCode.Int32);
         Add("Point No. of Machine Zero on 2nd Axis", 2707, Params.parFamily.CH, Params.parType.Double,
            _hlpId + 7, Int32.MinValue, Int32.MaxValue, 0, Params.parEffect.Immediately,
            Params.parDim.integer, TypeCode.Int32);
         Add("Point No. of Machine Zero on 3rd Axis", 2708, Params.parFamily.CH, Params.parType.Double,
            _hlpId + 8, Int32.MinValue, Int32.MaxValue, 0, Params.parEffect.Immediately,
            Params.parDim.integer, TypeCode.Int32);
         // Intervals accept the full double range and use the linear dimension.
         Add("Comp. Interval on 1st Axis", 2709, Params.parFamily.CH, Params.parType.Double,
            _hlpId + 9, Double.MinValue, Double.MaxValue, 0, Params.parEffect.Immediately,
            Params.parDim.lin, TypeCode.Double);
         Add("Comp. Interval on 2nd Axis", 2710, Params.parFamily.CH, Params.parType.Double,
            _hlpId + 10, Double.MinValue, Double.MaxValue, 0, Params.parEffect.Immediately,
            Params.parDim.lin, TypeCode.Double);
         Add("Comp. Interval on 3rd Axis", 2711, Params.parFamily.CH, Params.parType.Double,
            _hlpId + 11, Double.MinValue, Double.MaxValue, 0, Params.parEffect.Immediately,
            Params.parDim.lin, TypeCode.Double);
      }
      protected override void defValue()
      {
         // Writes "0" to every entry for every channel slot from 0 to NumberOfChannels - 1.
         for (int i = 0; i < ElementsList.Count; i++)
            for (int j = 0; j < TelmeDor.Config.NumberOfChannels; j++)
               this[i].SetVal(j, "0");
      }
      public override System.Data.DataTable GetResTable(int listIdx)
      {
         // Reapplies the AxStd table to the three axis selectors on every request, before the base
         // class returns the table.
         if (listIdx < 3) this.SetResTable(listIdx, Params.parFamily.AxStd); /*Resetting because of the reset variant*/
         return base.GetResTable(listIdx);
      }
   }
   class Acceleration : GroupElements
   {
      public Acceleration(uint _hlpId)
         : base("Acceleration", 7)
      {
         // A single upper bound shared by the four acceleration entries and by each range's S Acc
         // entry.
         double maxValue = 200000;
         Add("Acceleration", 400, Params.parFamily.AxStd, Params.parType.Double,
            _hlpId, 0, maxValue, 1, Params.parEffect.Immediately,
            Params.parDim.accel, TypeCode.Double);
         Add("Acc Tc", 401, Params.parFamily.AxStd, Params.parType.Double,
            _hlpId + 1, 0, 10, 1, Params.parEffect.Immediately,
            Params.parDim.timeConst, TypeCode.Double);
         Add("Normal Acc", 402, Params.parFamily.AxStd, Params.parType.Double,
            _hlpId + 2, 0, maxValue, 1, Params.parEffect.Immediately,
            Params.parDim.accel, TypeCode.Double);
         Add("Acc Diff", 403, Params.parFamily.AxStd, Params.parType.Double,
            _hlpId + 3, 0, maxValue, 1, Params.parEffect.Immediately,
            Params.parDim.accel, TypeCode.Double);
         Add("Acc Diff Circ", 404, Params.parFamily.AxStd, Params.parType.Double,
            _hlpId + 4, 0, maxValue, 1, Params.parEffect.Immediately,
            Params.parDim.accel, TypeCode.Double);
         // Each range adds two entries, S Acc numbered from 405 and S Acc Tc numbered from 413.
         // All ranges share _hlpId offsets 5 and 6. For i = 0 this gives R1 S Acc (405) and R1 S
         // Acc Tc (413).
         for (uint i = 0; i < TelmeDor.Config.NumberOfRanges; i++)
         {
            Add("R" + (i + 1).ToString() + " S Acc", 405 + i, Params.parFamily.RangeStd,
                Params.parType.Double,
               _hlpId + 5, 0, maxValue, 1, Params.parEffect.Immediately,
               Params.parDim.angAccel, TypeCode.Double);
            Add("R" + (i + 1).ToString() + " S Acc Tc", 413 + i, Params.parFamily.RangeStd,
                Params.parType.Double,
               _hlpId + 6, 0, 10, 1, Params.parEffect.Immediately,
               Params.parDim.timeConst, TypeCode.Double);
         }
         // Position 21 refers to this entry when the range loop adds 16 entries after the first
         // five, which happens with eight ranges; in that case the range numbers 405–412 and
         // 413–420 run up to 421.
         Add("Acc Control", 421, Params.parFamily.CH, Params.parType.UInt,
            _hlpId + 7, 0, 3, 1, Params.parEffect.Immediately,
            Params.parDim.integer, TypeCode.UInt32);
         // Labels are given only for values 0 and 1, although the range allows values up to 3.
         this[21].AddResVal(0, "ROL");
         this[21].AddResVal(1, "JRK");
         Add("Rapid Reduct. Ratio", 422, Params.parFamily.AxStd, Params.parType.Double,
            _hlpId + 8, 0, 100, 1, Params.parEffect.Immediately,
            Params.parDim.percent, TypeCode.Double);
         // Jerk Rate is limited to between 0 and 0.5.
         Add("Jerk Rate", 423, Params.parFamily.AxStd, Params.parType.Double,
            _hlpId + 9, 0, 0.5, 1, Params.parEffect.Immediately,
            Params.parDim.jerk, TypeCode.Double);
      }
      /// <summary>
      /// Defaults are written by position, for each axis, channel or spindle slot, so these indexes
      /// must change whenever the Add order changes.
      /// </summary>
      protected override void defValue()
      {
         // Positions 0–4, 22 and 23 are the axis-family entries; 0.15 is also the default written
         // below for the range S Acc Tc slots.
         for (int i = 0; i < TelmeDor.Config.NumberOfAxes; i++)
         {
            this[0].SetVal(i, "100");
            this[1].SetVal(i, "0.15");
            this[2].SetVal(i, "100");
            this[3].SetVal(i, "100");
            this[4].SetVal(i, "100");
            this[22].SetVal(i, "0");
            this[23].SetVal(i, "0");
         }
         for (int i = 0; i < TelmeDor.Config.NumberOfChannels; i++)
            this[21].SetVal(i, "0");
         // For each spindle and range j, writes 10 at position 5 + j and 0.15 at position 5 + j +
         // NumberOfRanges.
         for (int i = 0; i < TelmeDor.Config.NumberOfSpindles; i++)
            for (int j = 0; j < TelmeDor.Config.NumberOfRanges; j++)
            {
               this[5 + j].SetVal(i, "10");
               this[5 + j + TelmeDor.Config.NumberOfRanges].SetVal(i, "0.15");
            }
      }
   }
}
