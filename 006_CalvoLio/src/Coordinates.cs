/*
 * Defines parameter group 200 to 218, which mixes axis-family elements (four reference positions,
 * a polar interpolation compensation amount and a TEST reference position) with channel-family
 * elements (a DTP distance and twelve contact positions, negative and positive for X, Y and Z on
 * S1 and S2). All of them are doubles with unlimited bounds and help ids in steps of one from
 * _hlpId. defValue resets each one to 0 in two loops: channel elements by channel count and axis
 * elements by axis count, matching the sizes the family gave their values arrays.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using TelmeDor;

namespace CalvoLio
{
	#region Coordinate : Element : GroupElements
	class Coordinates : GroupElements
	{
		public Coordinates(uint _hlpId)
			: base("Coordinates", 17)
		{ 
			// AXIS family: BaseElements sizes this element's values by NumberOfAxes.
			Add("Reference Position1" , 200 , 
				AlnoTo.Direct.Parameters.Params.parFamily.AXIS,
				AlnoTo.Direct.Parameters.Params.parType.DIALOG_LENGTH,  
				_hlpId , double.MinValue, double.MaxValue, 0 ,
                AlnoTo.Direct.Parameters.Params.parEffect.OUT_IMMEDIATELY,
				AlnoTo.Direct.Parameters.Params.parDim.ONE , TypeCode.Double);
			// The parameters that follow differ from the first one only in their numbers, help
			// offsets and the last numeric argument before the effect, 0 to 2 in this group.
			Add("Reference Position2" , 201 , 
				AlnoTo.Direct.Parameters.Params.parFamily.AXIS, 
				AlnoTo.Direct.Parameters.Params.parType.DIALOG_LENGTH,  
				_hlpId + 1 , double.MinValue, double.MaxValue, 1 , 
				AlnoTo.Direct.Parameters.Params.parEffect.OUT_IMMEDIATELY, 
				AlnoTo.Direct.Parameters.Params.parDim.ONE, 
				TypeCode.Double);
			Add("Reference Position3" , 202  , 
				AlnoTo.Direct.Parameters.Params.parFamily.AXIS, 
				AlnoTo.Direct.Parameters.Params.parType.DIALOG_LENGTH, 
				_hlpId + 2 , double.MinValue, double.MaxValue, 1, 
				AlnoTo.Direct.Parameters.Params.parEffect.OUT_IMMEDIATELY, 
				AlnoTo.Direct.Parameters.Params.parDim.ONE, 
				TypeCode.Double);
			Add("Reference Position4" , 203  , 
				AlnoTo.Direct.Parameters.Params.parFamily.AXIS, 
				AlnoTo.Direct.Parameters.Params.parType.DIALOG_LENGTH,  
				_hlpId +3 , double.MinValue, double.MaxValue, 1 , 
				AlnoTo.Direct.Parameters.Params.parEffect.OUT_IMMEDIATELY, 
				AlnoTo.Direct.Parameters.Params.parDim.ONE, 
				TypeCode.Double);
			// From 204 to 216 the family is CHANNEL, so these elements hold one slot per channel.
			Add("Distance of DTP" , 204 , 
				AlnoTo.Direct.Parameters.Params.parFamily.CHANNEL, 
				AlnoTo.Direct.Parameters.Params.parType.DIALOG_LENGTH, 
				_hlpId + 4 , double.MinValue, double.MaxValue, 2 , 
				AlnoTo.Direct.Parameters.Params.parEffect.OUT_IMMEDIATELY, 
				AlnoTo.Direct.Parameters.Params.parDim.ONE, 
				TypeCode.Double);
			Add("XN Contact Position S1" , 205 , 
				AlnoTo.Direct.Parameters.Params.parFamily.CHANNEL, 
				AlnoTo.Direct.Parameters.Params.parType.DIALOG_LENGTH,  
				_hlpId + 5 , double.MinValue, double.MaxValue, 2 , 
				AlnoTo.Direct.Parameters.Params.parEffect.OUT_IMMEDIATELY, 
				AlnoTo.Direct.Parameters.Params.parDim.ONE, 
				TypeCode.Double);
			Add("XP Contact Position S1" , 206 , 
				AlnoTo.Direct.Parameters.Params.parFamily.CHANNEL, 
				AlnoTo.Direct.Parameters.Params.parType.DIALOG_LENGTH,  
				_hlpId + 6 , double.MinValue, double.MaxValue, 2 , 
				AlnoTo.Direct.Parameters.Params.parEffect.OUT_IMMEDIATELY, 
				AlnoTo.Direct.Parameters.Params.parDim.ONE, 
				TypeCode.Double);

			Add("YN Contact Position S1" , 207 , 
				AlnoTo.Direct.Parameters.Params.parFamily.CHANNEL, 
				AlnoTo.Direct.Parameters.Params.parType.DIALOG_LENGTH,  
				_hlpId + 7 , double.MinValue, double.MaxValue, 2 , 
				AlnoTo.Direct.Parameters.Params.parEffect.OUT_IMMEDIATELY, 
				AlnoTo.Direct.Parameters.Params.parDim.ONE, 
				TypeCode.Double);

			Add("YP Contact Position S1" , 208 , 
				AlnoTo.Direct.Parameters.Params.parFamily.CHANNEL, 
				AlnoTo.Direct.Parameters.Params.parType.DIALOG_LENGTH, 
				_hlpId + 8 , double.MinValue, double.MaxValue, 2 , 
				AlnoTo.Direct.Parameters.Params.parEffect.OUT_IMMEDIATELY, 
				AlnoTo.Direct.Parameters.Params.parDim.ONE, 
				TypeCode.Double);

            Add("ZN Contact Position S1", 209,
				AlnoTo.Direct.Parameters.Params.parFamily.CHANNEL, 
				AlnoTo.Direct.Parameters.Params.parType.DIALOG_LENGTH,  
				_hlpId + 9 , double.MinValue, double.MaxValue, 2 , 
				AlnoTo.Direct.Parameters.Params.parEffect.OUT_IMMEDIATELY, 
				AlnoTo.Direct.Parameters.Params.parDim.ONE, 
				TypeCode.Double);
			Add("ZP Contact Position S1" , 210 , 
				AlnoTo.Direct.Parameters.Params.parFamily.CHANNEL, 
				AlnoTo.Direct.Parameters.Params.parType.DIALOG_LENGTH,  
				_hlpId + 10 , double.MinValue, double.MaxValue, 2 , 
				AlnoTo.Direct.Parameters.Params.parEffect.OUT_IMMEDIATELY, 
				AlnoTo.Direct.Parameters.Params.parDim.ONE, 
				TypeCode.Double);
			Add("XN Contact Position S2" , 211 , 
				AlnoTo.Direct.Parameters.Params.parFamily.CHANNEL, 
				AlnoTo.Direct.Parameters.Params.parType.DIALOG_LENGTH,  
				_hlpId + 11 , double.MinValue, double.MaxValue, 2 , 
				AlnoTo.Direct.Parameters.Params.parEffect.OUT_IMMEDIATELY, 
				AlnoTo.Direct.Parameters.Params.parDim.ONE, 
				TypeCode.Double);
			Add("XP Contact Position S2" , 212 , 
				AlnoTo.Direct.Parameters.Params.parFamily.CHANNEL, 
				AlnoTo.Direct.Parameters.Params.parType.DIALOG_LENGTH,  
				_hlpId + 12 , double.MinValue, double.MaxValue, 2 , 
				AlnoTo.Direct.Parameters.Params.parEffect.OUT_IMMEDIATELY, 
				AlnoTo.Direct.Parameters.Params.parDim.ONE, 
				TypeCode.Double);
			Add("YN Contact Position S2" , 213 , 
				AlnoTo.Direct.Parameters.Params.parFamily.CHANNEL, 
				AlnoTo.Direct.Parameters.Params.parType.DIALOG_LENGTH,  
				_hlpId + 13 , double.MinValue, double.MaxValue, 2 , 
				AlnoTo.Direct.Parameters.Params.parEffect.OUT_IMMEDIATELY, 
				AlnoTo.Direct.Parameters.Params.parDim.ONE, 
				TypeCode.Double);
			Add("YP Contact Position S2" , 214 , 
				AlnoTo.Direct.Parameters.Params.parFamily.CHANNEL, 
				AlnoTo.Direct.Parameters.Params.parType.DIALOG_LENGTH,  
				_hlpId + 14 , double.MinValue, double.MaxValue, 2 , 
				AlnoTo.Direct.Parameters.Params.parEffect.OUT_IMMEDIATELY, 
				AlnoTo.Direct.Parameters.Params.parDim.ONE, 
				TypeCode.Double);
			Add("ZN Contact Position S2" , 215 , 
				AlnoTo.Direct.Parameters.Params.parFamily.CHANNEL, 
				AlnoTo.Direct.Parameters.Params.parType.DIALOG_LENGTH,  
				_hlpId + 15 , double.MinValue, double.MaxValue, 2 , 
				AlnoTo.Direct.Parameters.Params.parEffect.OUT_IMMEDIATELY, 
				AlnoTo.Direct.Parameters.Params.parDim.ONE, 
				TypeCode.Double);
			Add("ZP Contact Position S2" , 216  , 
				AlnoTo.Direct.Parameters.Params.parFamily.CHANNEL, 
				AlnoTo.Direct.Parameters.Params.parType.DIALOG_LENGTH, 
				_hlpId + 16 , double.MinValue, double.MaxValue, 2 , 
				AlnoTo.Direct.Parameters.Params.parEffect.OUT_IMMEDIATELY, 
				AlnoTo.Direct.Parameters.Params.parDim.ONE, 
				TypeCode.Double);

			// From 217 on the family is AXIS again, so the two last elements, positions 17 and 18,
			// are reset in the axis loop and not with the channel group.
			Add("Polar Intp. Comp. Amount" , 217  , 
				AlnoTo.Direct.Parameters.Params.parFamily.AXIS, 
				AlnoTo.Direct.Parameters.Params.parType.DIALOG_LENGTH, 
				_hlpId + 17 , double.MinValue, double.MaxValue, 2 , 
				AlnoTo.Direct.Parameters.Params.parEffect.OUT_IMMEDIATELY, 
				AlnoTo.Direct.Parameters.Params.parDim.ONE, 
				TypeCode.Double);
			Add("Reference Position1 in TEST" , 218 , 
				AlnoTo.Direct.Parameters.Params.parFamily.AXIS,
				AlnoTo.Direct.Parameters.Params.parType.DIALOG_LENGTH,  
				_hlpId + 18, double.MinValue, double.MaxValue, 2 , 
				AlnoTo.Direct.Parameters.Params.parEffect.OUT_IMMEDIATELY, 
				AlnoTo.Direct.Parameters.Params.parDim.ONE , TypeCode.Double);
		}
		protected override void defValue()
		{
			// Positions 4 to 16 are the channel-family elements, and their slot count matches this
			// loop. Each SetVal parses "0", checks the range and calls WriteParam, which reports a
			// failure but does not throw.
			for (int ch=0; ch < Config.NumberOfChannels ; ch++) 
			{
				this[4].SetVal(ch, "0"); 	// DTP Distance
				this[5].SetVal(ch, "0"); 	// XN Contact Position S1
				this[6].SetVal(ch, "0"); 	// XP Contact Position S1
				this[7].SetVal(ch, "0"); 	// YN Contact Position S1
				this[8].SetVal(ch, "0"); 	// YP Contact Position S1
				this[9].SetVal(ch, "0"); 	// ZN Contact Position S1
				this[10].SetVal(ch, "0"); 	// ZP Contact Position S1
				this[11].SetVal(ch, "0"); 	// XN Contact Position S2
				this[12].SetVal(ch, "0"); 	// XP Contact Position S2
				this[13].SetVal(ch, "0"); 	// YN Contact Position S2
				this[14].SetVal(ch, "0"); 	// YP Contact Position S2
				this[15].SetVal(ch, "0"); 	// ZN Contact Position S2
				this[16].SetVal(ch, "0"); 	// ZP Contact Position S2 
			}
			// Positions 0 to 3, 17 and 18 are the axis-family elements. Indexing them with the
			// axis count stays within their values arrays, which the channel loop would not
			// promise.
			for (int ax=0; ax < Config.NumberOfAxes ; ax++)
			{
				this[0].SetVal(ax, "0"); 	// ref position1
				this[1].SetVal(ax, "0"); 	// ref position2
				this[2].SetVal(ax, "0"); 	// ref position3
				this[3].SetVal(ax, "0"); 	// ref position4
				this[17].SetVal(ax, "0"); 	// Polar Interpolation comp amount
				this[18].SetVal(ax, "0"); 	// ref position in test
			}
		}
	}
	#endregion // Coordinate : Element : GroupElements
} // end CalvoLio
