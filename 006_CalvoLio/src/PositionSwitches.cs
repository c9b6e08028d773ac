/*
 * Declares three parameters per position switch: an axis number ranging up to Config.NumberOfAxes,
 * plus min and max positions. For 32 switches this gives the 96 entries passed to the base.
 */
#region Using directives
using System;
using System.Data;
using TelmeDor;
using AlnoTo.Direct.Parameters;
#endregion
namespace CalvoLio
{
	internal class PositionSwitches : GroupElements
	{
		public PositionSwitches(UInt32 _hlpId) : base ("Position Switches", 96)
		{
			for(UInt32 i=0;i<Config.NumberOfPosSwitch;i++)
			{
				Add ("SW" + (i+1).ToString() + " Axis Number", 1101 +i, Params.parFamily.PCU, Params.parType.Na, _hlpId, 0, Config.NumberOfAxes, 1, Params.parEffect.Par, Params.parDim.Na, TypeCode.UInt32);
				SetResTable((int)i, Params.parFamily.Axis);
				Add ("SW" + (i+1).ToString() + " Min Pos", 1133 +i, Params.parFamily.PCU, Params.parType.Pos, _hlpId+1, double.MinValue, double.MaxValue, 1, Params.parEffect.Par, Params.parDim.Pos, TypeCode.Double);
				Add ("SW" + (i+1).ToString() + " Max Pos", 1165 +i, Params.parFamily.PCU, Params.parType.Pos, _hlpId+2, double.MinValue, double.MaxValue, 1, Params.parEffect.Par, Params.parDim.Pos, TypeCode.Double);
			}
		}

		protected override void defValue()
		{
			// Axis numbers are at i, Min Pos at i+32 and Max Pos at i+64, grouped like their id
			// blocks 1101, 1133 and 1165.
			for(int i=0;i<Config.NumberOfPosSwitch;i++)
			{
				this[i].SetVal(0, "0");
				this[i+32].SetVal(0, "0");
				this[i+64].SetVal(0, "0");
			}
		}

		/// <summary>
		/// SetResTable is called again for the axis-number entries (0–31) before the base returns
		/// the table.
		/// </summary>
		public override DataTable GetResTable(int listIdx)
		{
			if(listIdx<32)
				SetResTable(listIdx, Params.parFamily.Axis);
			return(base.GetResTable(listIdx));
		}
	}
}
