/*
 * Defines the system configuration group. It holds, for each channel, the machine group, control
 * type and name, and for each axis the channel it is assigned to. It also holds settings that are
 * given a default only at slot 0: the interface card count, the NC cycle time and the EtherCAT
 * setting. The constructor registers each parameter with GroupElements and labels the values that
 * can be selected, and defValue fills in defaults. The SetVal override passes every write to the
 * base first, then copies the group, control type, axis assignment and name into
 * Parameters.Params.Channel and Parameters.Params.Axis. Because a channel's used state can change,
 * the axis-assignment choices are rebuilt from the unit family on each group write and each time
 * the resource or name table for that list is requested.
 */
using System;
using Direct = AlnoTo.Direct;
using Parameters = AlnoTo.Parameters;
using Lib = TelmeDor;

namespace CalvoLio
{
  /// <summary>
  /// <para name="en">Configuration parameters </para>
  /// <para name="it">Parametri di configurazione sistema</para>
  /// </summary>
  class SystemConfig : GroupElements
  {
    public SystemConfig(uint _hlpId) : base("System Config", 6)  //numero di parametri
    {
      //Machines Group
      Add("Machine Group", 0, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.value, _hlpId, 0, Lib.Config.NumberOfMachineGroups, 0, Direct.Parameters.Params.parEffect.onRESET, Direct.Parameters.Params.parDim.noDim, TypeCode.UInt32);
      // Value 0 gets the not-used label, and groups 1 to NumberOfMachineGroups are labelled T1, T2
      // and so on, so with three groups the choices are not used, T1, T2 and T3.
      this[0].AddResVal(0, CalvoLio_Resource.Table_NotUsed);
      for (byte i = 1; i <= Lib.Config.NumberOfMachineGroups; i++)
      {
        this[0].AddResVal(i, "T" + i.ToString());
      }
      //Control type: Lathe/Mill/Robot
      Add("Control Type", 1, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.value, _hlpId + 1, 0, 2, 0, Direct.Parameters.Params.parEffect.onRESET, Direct.Parameters.Params.parDim.noDim, TypeCode.UInt32);
      // Indices 0 to 2 match the bounds 0 and 2 passed to Add; SetVal adds 1 to this index when it
      // stores it as the channel's FormTypeEnum.
      this[1].AddResVal(0, "Lathe");
      this[1].AddResVal(1, "Mill");
      this[1].AddResVal(2, "Robot");
      //axis assign
      Add("Axis Assign", 2, Direct.Parameters.Params.parFamily.axis, Direct.Parameters.Params.parType.value, _hlpId + 2, 0, 99, 0, Direct.Parameters.Params.parEffect.onRESET, Direct.Parameters.Params.parDim.noDim, TypeCode.UInt32);
      // Axis-assignment choices are the unit-family entries plus 99, which is labelled with the
      // measuring-system resource text; the bound 99 passed to Add admits that value.
      SetResTable(2, Direct.Parameters.Params.parFamily.unit);
      this[2].AddResVal(99, CalvoLio_Resource.Table_MeasSys);
      //channel's name      
      Add("Channel Name", 3, Direct.Parameters.Params.parFamily.unit, Direct.Parameters.Params.parType.text, _hlpId + 3, 0, 0, 0, Direct.Parameters.Params.parEffect.onRUN, Direct.Parameters.Params.parDim.noDim, TypeCode.String);

      Add("Nr. of Interface Cards", 4, Direct.Parameters.Params.parFamily.general, Direct.Parameters.Params.parType.text, _hlpId + 4, 0, 10, 0, Direct.Parameters.Params.parEffect.onRESET, Direct.Parameters.Params.parDim.noDim, TypeCode.UInt32);
      Add("NC cycle time", 5, Direct.Parameters.Params.parFamily.general, Direct.Parameters.Params.parType.value, _hlpId + 5, 0, 5000, 0, Direct.Parameters.Params.parEffect.onRESET, Direct.Parameters.Params.parDim.ms, TypeCode.UInt32);
      // Value 0 is labelled Auto, and 1000, 2000 and 5000 are offered as labelled choices within
      // the 0 to 5000 bound.
      this[5].AddResVal(0, "Auto");
      this[5].AddResVal(1000, "1000");
      this[5].AddResVal(2000, "2000");
      this[5].AddResVal(5000, "5000");
      Add("EtherCAT config", 6, Direct.Parameters.Params.parFamily.general, Direct.Parameters.Params.parType.check, _hlpId + 6, 0, 1, 0, Direct.Parameters.Params.parEffect.onRESET, Direct.Parameters.Params.parDim.noDim, TypeCode.Byte);
      this[6].AddResVal(0, "SEF");
    }

    protected override void defValue()
    {
      // Each channel starts with group 0, control type 0 (Lathe) and the name Channel1, Channel2
      // and so on. These calls go to the elements directly, not through this class's SetVal
      // override.
      for (int i = 0; i < Lib.Config.NumberOfChannels; i++)
      {
        this[0].SetVal(i, "0"); //Group number   
        this[1].SetVal(i, "0");//Control type lathe/mill
        this[3].SetVal(i, "Channel" + (i + 1).ToString()); //Channel's name
      }
      // This call goes through the override, so channel 0 is placed in group 1 (label T1) and its
      // Parameters.Params.Channel entry is marked used.
      SetVal(0, 0, "1");
      //Axis mask
      SetVal(2, 0, "1");
      SetVal(2, 1, "1");
      SetVal(2, 2, "1");
      // Axes 0 to 2 were given 1 through the override just above, which sets their Axis Ch to 1;
      // the remaining axes get 0 through the element's own SetVal.
      for (int i = 3; i < Lib.Config.NumberOfAxes; i++)
        this[2].SetVal(i, "0");

      this[4].SetVal(0, "1");
      this[5].SetVal(0, "0");//auto is default (0)
      this[6].SetVal(0, "0");
    }

    /// <summary>
    /// Index of the group
    /// </summary>
    /// <param name="listIndex"></param>
    /// <param name="valIndex"></param>
    /// <param name="value"></param>
    public override void SetVal(int listIndex, int valIndex, string value)
    {
      // The base stores the value before anything below runs, so if the base throws, nothing is
      // copied into Parameters.Params.
      base.SetVal(listIndex, valIndex, value);
      //Add Channel in Tables
      if (listIndex == 0)
      {
        try
        {
          bool used = false;
          // Any group above 0 marks the channel used, and 0 marks it unused. A non-numeric value
          // or a bad valIndex is swallowed by the empty catch, and the channel state is left as it
          // was.
          if (uint.Parse(value) > 0)
            used = true;

          Parameters.Params.Channel[valIndex].Used = used;
          // A channel that still has type None is given generic, so that it has a form type once
          // its group is set.
          if (Parameters.Params.Channel[valIndex].Type == Parameters.Params.FormTypeEnum.None)
            Parameters.Params.Channel[valIndex].Type = Parameters.Params.FormTypeEnum.generic;

          // Rebuilding the axis-assignment table here lets its choices follow the channel that was
          // just marked used or unused.
          SetResTable(2, Direct.Parameters.Params.parFamily.unit);
          this[2].AddResVal(99, CalvoLio_Resource.Table_MeasSys);
        }
        catch { }
      }
      if (listIndex == 1)
      {
        try
        {
          // The stored index is shifted by one, so Lathe 0 becomes enum value 1 and Robot 2
          // becomes 3; parse failures are ignored.
          Parameters.Params.Channel[valIndex].Type = (Parameters.Params.FormTypeEnum)(int.Parse(value)+1);
        }
        catch { }
      }
      if (listIndex == 2)
      {
        try
        {
          // The axis records the assigned value as its channel number, including 99 for the
          // measuring-system choice.
          Parameters.Params.Axis[valIndex].Ch = int.Parse(value);
        }
        catch { }
      }
      if (listIndex == 3)
      {
        // Unlike the other cases this has no try block, so any exception from indexing Channel
        // reaches the caller after the base has already stored the value.
        Parameters.Params.Channel[valIndex].Name = value;
      }
    }

    /// <summary>
    /// Index of the group
    /// </summary>
    /// <param name="listIdx"></param>
    /// <returns></returns>
    public override System.Data.DataTable GetResTable(int listIdx)
    {
      // The table for list 2 is rebuilt on every request so that it reflects current channel use.
      // Value 99 is added back after each rebuild, as in the constructor and in SetVal.
      if (listIdx == 2)
      {
        //refresh value (used / unused)
        //table with 'unused'
        SetResTable(listIdx, Direct.Parameters.Params.parFamily.unit);

        this[listIdx].AddResVal(99, CalvoLio_Resource.Table_MeasSys);
      }
      return base.GetResTable(listIdx);
    }

    /// <summary>
    /// Index of the group
    /// </summary>
    /// <param name="usedValue"></param>
    /// <param name="listIdx"></param>
    /// <returns></returns>
    public override System.Data.DataTable GetNameTable(bool usedValue, int listIdx)
    {
      //set ALWAYS Name-table TO "not skip-unvisible" (possible problem with GetSelectedTableAllSetting)
      usedValue = false;
      // This is the same rebuild as in GetResTable, done before the forced usedValue is passed to
      // the base.
      if (listIdx == 2)
      {
        //refresh value (used / unused)
        //table with 'unused'
        SetResTable(listIdx, Direct.Parameters.Params.parFamily.unit);
        this[listIdx].AddResVal(99, CalvoLio_Resource.Table_MeasSys);
      }
      return base.GetNameTable(usedValue, listIdx);
    }
  }
}
