/*
 * Declares eleven per-axis pitch error compensation parameters with ids 2500 to 2510: a control
 * byte with four labelled bits, interval, cycle and period distances, and cell numbers. Each
 * cell-number entry is limited to 0 through Config.NumberOfCompenPoint-1, so with 128 points the
 * largest allowed cell is 127. defValue sets every parameter to 0 for each of Config.NumberOfAxes
 * axes. Beyond these declarations and defaults the class adds no behaviour of its own.
 */
#region Using directives
using System;
using TelmeDor;
using AlnoTo.Direct.Parameters;
#endregion
namespace CalvoLio
{
	public class PitchErrComp : GroupElements
	{
		public PitchErrComp(UInt32 _hlpId) : base ("Pitch Error Compensation", 11)
		{
			// 0–15 is the span that the four labelled bits EPC, BDC, CYC and ESC can hold
			// together.
			Add ("Pitch Comp. Contr.", 2500, Params.parFamily.Axis, Params.parType.Bit, _hlpId, 0, 15, 0, Params.parEffect.Par, Params.parDim.Na, TypeCode.Byte);
			this[0].AddResVal(0, "EPC");
			this[0].AddResVal(1, "BDC");
			this[0].AddResVal(2, "CYC");
			this[0].AddResVal(3, "ESC");
			Add ("Primary Interval", 2501, Params.parFamily.Axis, Params.parType.Pos, _hlpId +1, double.MinValue, double.MaxValue, 0, Params.parEffect.Par, Params.parDim.Pos, TypeCode.Double);
			Add ("Cell No. of Mach. Zero", 2502, Params.parFamily.Axis, Params.parType.Pos, _hlpId +2, Int32.MinValue, Int32.MaxValue, 0, Params.parEffect.Par, Params.parDim.Na, TypeCode.Int32);
			Add ("Primary Smallest Cell No.", 2503, Params.parFamily.Axis, Params.parType.Pos, _hlpId +3, 0, Config.NumberOfCompenPoint-1, 0, Params.parEffect.Par, Params.parDim.Na, TypeCode.UInt32);
			Add ("Primary Largest Cell No.", 2504, Params.parFamily.Axis, Params.parType.Pos, _hlpId +4, 0, Config.NumberOfCompenPoint-1, 0, Params.parEffect.Par, Params.parDim.Na, TypeCode.UInt32);
			Add ("Primary Smallest Cell No. Both Dir.", 2505, Params.parFamily.Axis, Params.parType.Pos, _hlpId +5, 0, Config.NumberOfCompenPoint-1, 0, Params.parEffect.Par, Params.parDim.Na, TypeCode.UInt32);
			Add ("Distance of Cycle", 2506, Params.parFamily.Axis, Params.parType.Pos, _hlpId +6, double.MinValue, double.MaxValue, 0, Params.parEffect.Par, Params.parDim.Pos, TypeCode.Double);
			Add ("Secondary Interval", 2507, Params.parFamily.Axis, Params.parType.Pos, _hlpId +7, double.MinValue, double.MaxValue, 0, Params.parEffect.Par, Params.parDim.Pos, TypeCode.Double);
			Add ("Secondary Smallest Cell No.", 2508, Params.parFamily.Axis, Params.parType.Pos, _hlpId +8, 0, Config.NumberOfCompenPoint-1, 0, Params.parEffect.Par, Params.parDim.Na, TypeCode.UInt32);
			Add ("Secondary Largest Cell No.", 2509, Params.parFamily.Axis, Params.parType.Pos, _hlpId +9, 0, Config.NumberOfCompenPoint-1, 0, Params.parEffect.Par, Params.parDim.Na, TypeCode.UInt32);
			Add ("Distance of Period", 2510, Params.parFamily.Axis, Params.parType.Pos, _hlpId +10, double.MinValue, double.MaxValue, 0, Params.parEffect.Par, Params.parDim.Pos, TypeCode.Double);
		}

		protected override void defValue()
		{
			// All eleven entries are in the Axis family, so each one holds a value per axis and
			// the loop sets index i on every entry.
			for(int i=0; i<Config.NumberOfAxes;i++)
			{
				this[0].SetVal(i, "0");
				this[1].SetVal(i, "0");
				this[2].SetVal(i, "0");
				this[3].SetVal(i, "0");
				this[4].SetVal(i, "0");
				this[5].SetVal(i, "0");
				this[6].SetVal(i, "0");
				this[7].SetVal(i, "0");
				this[8].SetVal(i, "0");
				this[9].SetVal(i, "0");
				this[10].SetVal(i, "0");
			}
		}
	}
}
