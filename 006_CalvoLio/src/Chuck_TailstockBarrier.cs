/*
 * Defines a channel-family parameter group numbered 1900 to 1914. It holds one bit-type byte
 * parameter with a single label, then lengths, widths and diameters that may not be negative, and
 * positions that may take any double. Help ids run in steps of one from _hlpId. defValue resets
 * every element in every channel to 0 through SetVal, so each reset is parsed, range-checked and
 * written out.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using TelmeDor;

namespace CalvoLio
{
	#region Chuck_TailstockBarrierElement : GroupElements
	class Chuck_TailstockBarrier : GroupElements
	{
		public Chuck_TailstockBarrier(uint _hlpId)
			: base("Chuck_Tailstock Barrier", 15)
		{ 
			// DIALOG_BIT makes BaseElements store this element as a byte, whatever TypeCode is
			// passed.
			Add("Chuck Config" , 1900, 
				AlnoTo.Direct.Parameters.Params.parFamily.CHANNEL, 
				AlnoTo.Direct.Parameters.Params.parType.DIALOG_BIT, 
				_hlpId , 
				0 , 1 , 3, 
				AlnoTo.Direct.Parameters.Params.parEffect.OUT_IMMEDIATELY, 
				AlnoTo.Direct.Parameters.Params.parDim.ND, TypeCode.Byte);
			// this[0] is taken to be the bit element just added, and the label row (0, "TYP", -1)
			// is added to it. Because this is a bit dialog, GetVal still shows its value in binary
			// rather than as this label.
			this[0].AddResVal(0, "TYP"); 

			// For the size elements, 0 and double.MaxValue are passed as the range bounds, so a
			// negative value fails the check in CheckValue.
			Add("L1 Length of Jaws", 1901 , 
				AlnoTo.Direct.Parameters.Params.parFamily.CHANNEL, 
				AlnoTo.Direct.Parameters.Params.parType.DIALOG_LENGTH, 
				_hlpId + 1 , 0, double.MaxValue, 3, 
				AlnoTo.Direct.Parameters.Params.parEffect.OUT_IMMEDIATELY, 
				AlnoTo.Direct.Parameters.Params.parDim.ONE, 
				TypeCode.Double);
			
			Add("W1 Width of Jaws", 1902 , 
				AlnoTo.Direct.Parameters.Params.parFamily.CHANNEL, 
				AlnoTo.Direct.Parameters.Params.parType.DIALOG_LENGTH, 
				_hlpId + 2 , 0, double.MaxValue, 3, 
				AlnoTo.Direct.Parameters.Params.parEffect.OUT_IMMEDIATELY, 
				AlnoTo.Direct.Parameters.Params.parDim.ONE, 
				TypeCode.Double);			
			
			Add("L2 Holding Length of Jaws", 1903 , 
				AlnoTo.Direct.Parameters.Params.parFamily.CHANNEL, 
				AlnoTo.Direct.Parameters.Params.parType.DIALOG_LENGTH, 
				_hlpId + 3 , 0, double.MaxValue, 3, 
				AlnoTo.Direct.Parameters.Params.parEffect.OUT_IMMEDIATELY, 
				AlnoTo.Direct.Parameters.Params.parDim.ONE, 
				TypeCode.Double);
			
			Add("W2 Holding Width of Jaws", 1904 , 
				AlnoTo.Direct.Parameters.Params.parFamily.CHANNEL, 
				AlnoTo.Direct.Parameters.Params.parType.DIALOG_LENGTH, 
				_hlpId + 4, 0, double.MaxValue, 3, 
				AlnoTo.Direct.Parameters.Params.parEffect.OUT_IMMEDIATELY, 
				AlnoTo.Direct.Parameters.Params.parDim.ONE,
				TypeCode.Double);

			// The position elements take double.MinValue and double.MaxValue as bounds instead, so
			// they accept any finite double.
			Add("Chuck Position X" , 1905 , 
				AlnoTo.Direct.Parameters.Params.parFamily.CHANNEL, 
				AlnoTo.Direct.Parameters.Params.parType.DIALOG_LENGTH, 
				_hlpId + 5, double.MinValue,double.MaxValue, 3, 
				AlnoTo.Direct.Parameters.Params.parEffect.OUT_IMMEDIATELY, 
				AlnoTo.Direct.Parameters.Params.parDim.ONE, TypeCode.Double);
			
			Add("Chuck Position Z" , 1906 , 
				AlnoTo.Direct.Parameters.Params.parFamily.CHANNEL, 
				AlnoTo.Direct.Parameters.Params.parType.DIALOG_LENGTH, 
				_hlpId + 6, double.MinValue,double.MaxValue, 3, 
				AlnoTo.Direct.Parameters.Params.parEffect.OUT_IMMEDIATELY, 
				AlnoTo.Direct.Parameters.Params.parDim.ONE, TypeCode.Double);

			Add("L1 Length of TailStock", 1907 , 
				AlnoTo.Direct.Parameters.Params.parFamily.CHANNEL, 
				AlnoTo.Direct.Parameters.Params.parType.DIALOG_LENGTH, 
				_hlpId + 7 , 0, double.MaxValue, 3, 
				AlnoTo.Direct.Parameters.Params.parEffect.OUT_IMMEDIATELY, 
				AlnoTo.Direct.Parameters.Params.parDim.ONE,
				TypeCode.Double);
			
			Add("D1 Diameter of TailStock", 1908 , 
				AlnoTo.Direct.Parameters.Params.parFamily.CHANNEL, 
				AlnoTo.Direct.Parameters.Params.parType.DIALOG_LENGTH, 
				_hlpId + 8 , 0, double.MaxValue, 3, 
				AlnoTo.Direct.Parameters.Params.parEffect.OUT_IMMEDIATELY, 
				AlnoTo.Direct.Parameters.Params.parDim.ONE, 
				TypeCode.Double);
			
			Add("L2 Length of TailStock", 1909 , 
				AlnoTo.Direct.Parameters.Params.parFamily.CHANNEL, 
				AlnoTo.Direct.Parameters.Params.parType.DIALOG_LENGTH, 
				_hlpId + 9 , 0, double.MaxValue, 3, 
				AlnoTo.Direct.Parameters.Params.parEffect.OUT_IMMEDIATELY, 
				AlnoTo.Direct.Parameters.Params.parDim.ONE, 
				TypeCode.Double);

			Add("D2 Diameter of TailStock", 1910 , 
				AlnoTo.Direct.Parameters.Params.parFamily.CHANNEL, 
				AlnoTo.Direct.Parameters.Params.parType.DIALOG_LENGTH, 
				_hlpId + 10 , 0, double.MaxValue, 3, 
				AlnoTo.Direct.Parameters.Params.parEffect.OUT_IMMEDIATELY, 
				AlnoTo.Direct.Parameters.Params.parDim.ONE, 
				TypeCode.Double);

			Add("L3 Length of TailStock", 1911 , 
				AlnoTo.Direct.Parameters.Params.parFamily.CHANNEL, 
				AlnoTo.Direct.Parameters.Params.parType.DIALOG_LENGTH, 
				_hlpId + 11 , 0, double.MaxValue, 3, 
				AlnoTo.Direct.Parameters.Params.parEffect.OUT_IMMEDIATELY, 
				AlnoTo.Direct.Parameters.Params.parDim.ONE, 
				TypeCode.Double);

			Add("D3 Diameter of TailStock", 1912 , 
				AlnoTo.Direct.Parameters.Params.parFamily.CHANNEL, 
				AlnoTo.Direct.Parameters.Params.parType.DIALOG_LENGTH, 
				_hlpId + 12 , 0, double.MaxValue, 3, 
				AlnoTo.Direct.Parameters.Params.parEffect.OUT_IMMEDIATELY, 
				AlnoTo.Direct.Parameters.Params.parDim.ONE, 
				TypeCode.Double);

			Add("D4 Diameter of TailStock", 1913 , 
				AlnoTo.Direct.Parameters.Params.parFamily.CHANNEL, 
				AlnoTo.Direct.Parameters.Params.parType.DIALOG_LENGTH, 
				_hlpId + 13 , 0, double.MaxValue, 3, 
				AlnoTo.Direct.Parameters.Params.parEffect.OUT_IMMEDIATELY, 
				AlnoTo.Direct.Parameters.Params.parDim.ONE, 
				TypeCode.Double);
			
			Add("TailStock Position Z", 1914 , 
				AlnoTo.Direct.Parameters.Params.parFamily.CHANNEL, 
				AlnoTo.Direct.Parameters.Params.parType.DIALOG_LENGTH, 
				_hlpId+ 14, double.MinValue,double.MaxValue, 3, 
				AlnoTo.Direct.Parameters.Params.parEffect.OUT_IMMEDIATELY, 
				AlnoTo.Direct.Parameters.Params.parDim.ONE, TypeCode.Double);
		}
		/// <summary>
		/// Every element here has the CHANNEL family, so each values array holds NumberOfChannels
		/// slots and the inner loop stays inside it. "0" passes the range check of every element,
		/// including the byte one.
		/// </summary>
		protected override void defValue()
		{
			for(int e = 0 ; e < this.ElementsList.Count; e++)
			for (int ch=0; ch < Config.NumberOfChannels ; ch++) 
			    this[e].SetVal(ch, "0");
		}
	}
	#endregion 
}
