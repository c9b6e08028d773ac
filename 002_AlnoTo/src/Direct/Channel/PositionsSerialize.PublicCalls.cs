/*
 * Exposes the channel position queries as public static methods of Positions, each passing its
 * arguments unchanged to the PositionsSerialize method of the same name and returning that result.
 * Ref arguments are written back by the callee only after a successful transfer, so on failure
 * they keep the caller's values and a fixed fallback result is returned.
 */
namespace AlnoTo.Direct.Channel
{
	using System.Runtime.CompilerServices;

	public partial class Positions
	{
		public static bool GetAxisProp(int ch, int Ax, ref int phys, ref int physOrigin)
		{
			return PositionsSerialize.GetAxisProp(ch, Ax, ref phys, ref physOrigin);
		}

		public static int GetAxisNumber(int ch)
		{
			return PositionsSerialize.GetAxisNumber(ch);
		}

		public static bool GetAxisChange(int ch)
		{
			return PositionsSerialize.GetAxisChange(ch);
		}

		public static bool GetTouchPosition(int ch, int ax, bool iSlant, ref bool dir, ref double val)
		{
			return PositionsSerialize.GetTouchPosition(ch, ax, iSlant, ref dir, ref val);
		}

		public static byte GetPolarAxisIndex(int ch, ref int ax1, ref int ax2)
		{
			return PositionsSerialize.GetPolarAxisIndex(ch, ref ax1, ref ax2);
		}

		public static byte GetCylindricalAxisIndex(int ch, ref double cylSize, ref int ax1, ref int ax2)
		{
			return PositionsSerialize.GetCylindricalAxisIndex(ch, ref cylSize, ref ax1, ref ax2);
		}

		public static bool GetBasicRotationInfo(int ch, ref double rotVal, ref int ax1, ref int ax2)
		{
			return PositionsSerialize.GetBasicRotationInfo(ch, ref rotVal, ref ax1, ref ax2);
		}

		public static int GetAxisPosition(int iChIdx, int iAxIdx, ref Positions.sAxisData oAxPositions)
		{
			return PositionsSerialize.GetAxisPosition(iChIdx, iAxIdx, ref oAxPositions);
		}

		public static int RobotCalcCommand(int iChIdx, Positions.eRobCmd iCmd, Positions.coord6[] iArray, ref Positions.coord6 oCoord)
		{
			return PositionsSerialize.RobotCalcCommand(iChIdx, iCmd, iArray, ref oCoord);
		}

		/// <summary>
		/// Packs the four input angles as the first four values and unpacks four doubles per output
		/// element, so oCoords must be non-null and non-empty and can hold at most three elements,
		/// since twelve output values are returned.
		/// </summary>
		public static int Calc5DCommand(int iChIdx, Positions.e5DCmd iCmd, Positions.sAngleCalcInp iData, ref Positions.sAngleCalcOut[] oCoords)
		{
			return PositionsSerialize.Calc5DCommand(iChIdx, iCmd, iData, ref oCoords);
		}

		/// <summary>
		/// Copies at most eight input values and fills the caller's oCoords array in place, up to
		/// twelve values.
		/// </summary>
		public static int Calc5DCommand(int iChIdx, Positions.e5DCmd iCmd, double[] iArray, ref double[] oCoords)
		{
			return PositionsSerialize.Calc5DCommand(iChIdx, iCmd, iArray, ref oCoords);
		}
	}
}
