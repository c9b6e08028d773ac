/*
 * Declares 76 PLC parameters: eight bit bytes, a DWord and a Double for each PLC constant, a
 * per-axis lubrication distance, a program-configuration byte and an open-interface register
 * window. defValue sets them all to 0 except the start address. SetVal stores the value through
 * the base class and then calls Params.SetPlcFlag, so every change made through this class raises
 * that flag.
 */
#region Using directives
using System;
using TelmeDor;
using AlnoTo.Direct.Parameters;
#endregion
namespace CalvoLio
{
	internal class PLCConstants : GroupElements
	{
		public PLCConstants(UInt32 _hlpId) : base ("PLC Constants", 76)
		{
			Add ("PLC Bits0", 1200, Params.parFamily.PCU, Params.parType.Bit, _hlpId, 0, 255, 2, Params.parEffect.Par, Params.parDim.Na, TypeCode.Byte);
			Add ("PLC Bits1", 1201, Params.parFamily.PCU, Params.parType.Bit, _hlpId+1, 0, 255, 2, Params.parEffect.Par, Params.parDim.Na, TypeCode.Byte);
			Add ("PLC Bits2", 1202, Params.parFamily.PCU, Params.parType.Bit, _hlpId+2, 0, 255, 2, Params.parEffect.Par, Params.parDim.Na, TypeCode.Byte);
			Add ("PLC Bits3", 1203, Params.parFamily.PCU, Params.parType.Bit, _hlpId+3, 0, 255, 2, Params.parEffect.Par, Params.parDim.Na, TypeCode.Byte);
			Add ("PLC Bits4", 1204, Params.parFamily.PCU, Params.parType.Bit, _hlpId+4, 0, 255, 2, Params.parEffect.Par, Params.parDim.Na, TypeCode.Byte);
			Add ("PLC Bits5", 1205, Params.parFamily.PCU, Params.parType.Bit, _hlpId+5, 0, 255, 2, Params.parEffect.Par, Params.parDim.Na, TypeCode.Byte);
			Add ("PLC Bits6", 1206, Params.parFamily.PCU, Params.parType.Bit, _hlpId+6, 0, 255, 2, Params.parEffect.Par, Params.parDim.Na, TypeCode.Byte);
			Add ("PLC Bits7", 1207, Params.parFamily.PCU, Params.parType.Bit, _hlpId+7, 0, 255, 2, Params.parEffect.Par, Params.parDim.Na, TypeCode.Byte);
			// Each bit of each byte gets the label P<byte><bit>; for example, bit 5 of PLC Bits3
			// is labelled "P35".
			for(byte i=0; i<8;i++)
			{
				this[0].AddResVal(i, "P0" + i.ToString());
				this[1].AddResVal(i, "P1" + i.ToString());
				this[2].AddResVal(i, "P2" + i.ToString());
				this[3].AddResVal(i, "P3" + i.ToString());
				this[4].AddResVal(i, "P4" + i.ToString());
				this[5].AddResVal(i, "P5" + i.ToString());
				this[6].AddResVal(i, "P6" + i.ToString());
				this[7].AddResVal(i, "P7" + i.ToString());
			}
			// DWord ids start at 1209 and Double ids at 1241, so the blocks stay apart while
			// NumberOfPLCConst is at most 32; 8 + 2×32 + 4 gives the 76 passed to the base
			// constructor.
			for(UInt32 i=0; i<Config.NumberOfPLCConst;i++)
			{
				string S = (i+1).ToString();
				Add ("PLC DWord" + S, 1209 +i, Params.parFamily.PCU, Params.parType.Pos, _hlpId+8, Int32.MinValue, Int32.MaxValue, 2, Params.parEffect.Par, Params.parDim.Na, TypeCode.Int32);
				Add ("PLC Double" + S, 1241+i, Params.parFamily.PCU, Params.parType.Pos, _hlpId+9, double.MinValue, double.MaxValue, 2, Params.parEffect.Par, Params.parDim.Na, TypeCode.Double);
			}
			Add ("Lubrication Distance", 1273, Params.parFamily.Axis, Params.parType.Pos, _hlpId+10, 0.0, double.MaxValue, 2, Params.parEffect.Par, Params.parDim.Pos, TypeCode.Double);
			// The range 0–15 is what the four labelled bits MRW, NVF, RCC and APB can hold
			// together.
			Add ("PLC PrgConfig", 1274, Params.parFamily.PCU, Params.parType.Bit, _hlpId+11, 0, 15, 2, Params.parEffect.Never, Params.parDim.Na, TypeCode.Byte);
			this[73].AddResVal(0, "MRW");
			this[73].AddResVal(1, "NVF");
			this[73].AddResVal(2, "RCC");
			this[73].AddResVal(3, "APB");
			Add ("OpenIfc WR StartAddr", 1275, Params.parFamily.PCU, Params.parType.Pos, _hlpId+11, 4000, 9999, 2, Params.parEffect.Par, Params.parDim.Na, TypeCode.Int32);
			Add ("OpenIfc WR NumbOfRegs", 1276, Params.parFamily.PCU, Params.parType.Pos, _hlpId+11, 0, 6000, 2, Params.parEffect.Par, Params.parDim.Na, TypeCode.Int32);
		}

		protected override void defValue()
		{
			this[0].SetVal(0, "0");
			this[1].SetVal(0, "0");
			this[2].SetVal(0, "0");
			this[3].SetVal(0, "0");
			this[4].SetVal(0, "0");
			this[5].SetVal(0, "0");
			this[6].SetVal(0, "0");
			this[7].SetVal(0, "0");
			// DWords are reached at 8+i and Doubles at 40+i, which follows their id blocks rather
			// than the interleaved order of the Add calls.
			for(int i=0; i<Config.NumberOfPLCConst;i++)
			{
				this[8 +i].SetVal(0, "0");
				this[40 +i].SetVal(0, "0");
			}
			// Lubrication Distance is in the Axis family, so it gets one default per axis.
			for(int i=0; i<Config.NumberOfAxes;i++)
			{
				this[72].SetVal(i, "0");
			}
			this[73].SetVal(0, "0");
			// The start address defaults to 4000, the lowest value its 4000–9999 range allows.
			this[74].SetVal(0, "4000");
			this[75].SetVal(0, "0");
		}

		public override void SetVal	(int listIndex, int valIndex, string value)
		{
			base.SetVal (listIndex, valIndex, value);
			AlnoTo.Direct.Parameters.Params.SetPlcFlag();
		}
	}
}
