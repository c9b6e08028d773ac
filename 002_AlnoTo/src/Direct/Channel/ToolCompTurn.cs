/*
 * Exposes static entry points for reading and writing turning tool offset data by channel index
 * and offset index. Each one passes its arguments straight to ToolCompTurnSerialize and hands back
 * that call's int status unchanged. Single values are picked by boolean flags on a few shared
 * serializer calls, while the AllData methods move several values in one call. SetComment is the
 * only method with an added side effect: it fires a comment-modified notification on ToolComp when
 * the serializer reports 0.
 */
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Channel
{
    public class ToolCompTurn
    {
		/// <summary>
		/// Parameter for parameter, this signature matches GetAllDataFirst, so that method can be
		/// bound to it.
		/// </summary>
		public delegate int GetAllTurnDataFirst_Callback(int chIndex, int offsetIndex, ref double valXgeo, ref double valXwr, ref double valYgeo, ref double valYwr, ref double valZgeo, ref double valZwr, ref double valRgeo, ref double valRwr, ref byte valQ);

		/// <summary>
		/// The values come back through the ref parameters, and the result is whatever
		/// GetAllTurnDataFirst returns, since the initial 0 is overwritten.
		/// </summary>
		public static int GetAllDataFirst(int chIndex, int offsetIndex, ref double valXgeo, ref double valXwr, ref double valYgeo, ref double valYwr, ref double valZgeo, ref double valZwr, ref double valRgeo, ref double valRwr, ref byte valQ)
		{
			int i = 0;


			i = ToolCompTurnSerialize.GetAllTurnDataFirst(chIndex, offsetIndex, ref valXgeo, ref valXwr, ref valYgeo, ref valYwr, ref valZgeo, ref valZwr, ref valRgeo, ref valRwr, ref valQ);


			return i;
		}

		public static int GetAllDataSec(int chIndex, int offsetIndex, ref double ValueX, ref double ValueY, ref double ValueZ)
		{
			int i = 0;


			i = ToolCompTurnSerialize.GetAllTurnDataSec(chIndex, offsetIndex, ref ValueX, ref ValueY, ref ValueZ);


			return i;
		}

		public static int SetAllDataFirst(int chIndex, int offsetIndex, double valXgeo, double valXwr, double valYgeo, double valYwr, double valZgeo, double valZwr, double valRgeo, double valRwr, byte valQ)
		{
			int i = 0;


			i = ToolCompTurnSerialize.SetAllTurnDataFirst(chIndex, offsetIndex, valXgeo, valXwr, valYgeo, valYwr, valZgeo, valZwr, valRgeo, valRwr, valQ);


			return i;
		}

		public static int SetAllDataSec(int chIndex, int offsetIndex, double ValueX, double ValueY, double ValueZ)
		{
			int i = 0;


			i = ToolCompTurnSerialize.SetAllTurnDataSec(chIndex, offsetIndex, ValueX, ValueY, ValueZ);


			return i;
		}

		/// <summary>
		/// The two trailing flags choose the slot on the shared length call: GetGeom passes
		/// false,false, GetGeom2 passes false,true and GetWear passes true,false. Each Set method
		/// uses the same pair as its Get, so a value written with SetGeom2 is read back with
		/// GetGeom2.
		/// </summary>
		public static int GetGeom(int chIndex, int offsetIndex, int AxIndex, ref double Value)
		{
			return ToolCompTurnSerialize.GetToolOffsetTurn_Len(chIndex, offsetIndex, AxIndex, ref Value, false, false);
		}

		public static int SetGeom(int chIndex, int offsetIndex, int AxIndex, double Value)
		{
			return ToolCompTurnSerialize.SetToolOffsetTurn_Len(chIndex, offsetIndex, AxIndex, Value, false, false);
		}

		public static int GetGeom2(int chIndex, int offsetIndex, int AxIndex, ref double Value)
		{
			return ToolCompTurnSerialize.GetToolOffsetTurn_Len(chIndex, offsetIndex, AxIndex, ref Value, false, true);
		}

		public static int SetGeom2(int chIndex, int offsetIndex, int AxIndex, double Value)
		{
			return ToolCompTurnSerialize.SetToolOffsetTurn_Len(chIndex, offsetIndex, AxIndex, Value, false, true);
		}

		public static int GetWear(int chIndex, int offsetIndex, int AxIndex, ref double Value)
		{
			return ToolCompTurnSerialize.GetToolOffsetTurn_Len(chIndex, offsetIndex, AxIndex, ref Value, true, false);
		}

		public static int SetWear(int chIndex, int offsetIndex, int AxIndex, double Value)
		{
			return ToolCompTurnSerialize.SetToolOffsetTurn_Len(chIndex, offsetIndex, AxIndex, Value, true, false);
		}

		/// <summary>
		/// Radius calls take no axis index and a single flag, false for geometry and true for wear,
		/// as the RWear pair shows.
		/// </summary>
		public static int GetRGeom(int chIndex, int offsetIndex, ref double Value)
		{
			return ToolCompTurnSerialize.GetToolOffsetTurn_Rad(chIndex, offsetIndex, ref Value, false);
		}

		public static int SetRGeom(int chIndex, int offsetIndex, double Value)
		{
			return ToolCompTurnSerialize.SetToolOffsetTurn_Rad(chIndex, offsetIndex, Value, false);
		}

		public static int GetRWear(int chIndex, int offsetIndex, ref double Value)
		{
			return ToolCompTurnSerialize.GetToolOffsetTurn_Rad(chIndex, offsetIndex, ref Value, true);
		}

		public static int SetRWear(int chIndex, int offsetIndex, double Value)
		{
			return ToolCompTurnSerialize.SetToolOffsetTurn_Rad(chIndex, offsetIndex, Value, true);
		}

		public static int GetQValue(int chIndex, int offsetIndex, ref int Value)
		{
			int i = 0;


			i = ToolCompTurnSerialize.GetToolOffsetTurn_QValue(chIndex, offsetIndex, ref Value);


			return i;
		}

		/// <summary>
		/// Takes a double, while GetQValue reads into an int, so the serializer receives the value
		/// as a double here.
		/// </summary>
		public static int SetQValue(int chIndex, int offsetIndex, double Value)
		{
			int i = 0;


			i = ToolCompTurnSerialize.SetToolOffsetTurn_QValue(chIndex, offsetIndex, Value);


			return i;
		}

		/// <summary>
		/// The trailing flag picks the first comment (false); GetComment2 and SetComment2 pass true
		/// for the second one.
		/// </summary>
		public static int GetComment(int chIndex, int offsetIndex, ref string Value)
		{
			return ToolCompTurnSerialize.GetToolOffsetTurn_Comment(chIndex, offsetIndex, ref Value, false);
		}

		public static int SetComment(int chIndex, int offsetIndex, [MarshalAs(UnmanagedType.LPWStr)]string Value)
		{
			int Ret = 0;

			Ret = ToolCompTurnSerialize.SetToolOffsetTurn_Comment(chIndex, offsetIndex, Value, false);
			// The notification fires only on a 0 result and passes offsetIndex before chIndex,
			// plus a trailing 0. SetComment2 fires nothing for the second comment.
			if (Ret == 0)
			{
				ToolComp.EventCorrCommentTypeModifiedFire(offsetIndex, chIndex, 0);
			}

			return Ret;
		}

		public static int GetComment2(int chIndex, int offsetIndex, ref string Value)
		{
			return ToolCompTurnSerialize.GetToolOffsetTurn_Comment(chIndex, offsetIndex, ref Value, true);
		}

		public static int SetComment2(int chIndex, int offsetIndex, [MarshalAs(UnmanagedType.LPWStr)]string Value)
		{
			return ToolCompTurnSerialize.SetToolOffsetTurn_Comment(chIndex, offsetIndex, Value, true);
		}

		/// <summary>
		/// The enum is cast to int for the serializer. The byte arrays go by ref, so the serializer
		/// may replace them, and iArrayLen is forwarded unchanged.
		/// </summary>
		public static int GetLoadErrors(Tables.TablesType iOffsetType, ref byte[] oReadError, ref byte[] oWriteError, int iArrayLen)
		{
			return ToolCompTurnSerialize.GetToolOffset_LoadErrors((int)iOffsetType, ref oReadError, ref oWriteError, iArrayLen);
		}
    }
}
