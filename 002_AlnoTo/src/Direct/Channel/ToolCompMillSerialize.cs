/*
 * Reads and writes milling tool offset fields (L and R geometry and wear, Q value, comment) for a
 * channel and offset index, one field per call or all numeric fields at once. Each public method
 * builds a sequential struct, and that struct's Init writes a method ID, a parameter count and a
 * direction and byte length into each parameter header. The method then fills the data slots and
 * passes the struct by ref to Interface.TransferData. If the transfer reports false the method
 * returns -1 and leaves the caller's outputs untouched; otherwise it copies any returned values
 * out and returns Return_Data. The only shared state is the static method ID table that the Init
 * methods read, and Init must run before the data slots are filled.
 */
using VELRETORInternal;
using System.Runtime.InteropServices;
using AlnoTo.Direct.Channel;

namespace AlnoTo.Direct.Channel
{
	/// <summary>
	/// All members are static and the class keeps no per-call state, so calls are independent of
	/// each other apart from whatever Interface.TransferData shares between them.
	/// </summary>
	internal class ToolCompMillSerialize
	{
	/// <summary>
	/// Sequential layout keeps the fields in declared order, so each sParData header sits directly
	/// before the data slot it describes; CharSet.Unicode only matters for the two string-carrying
	/// structs further down.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	struct s_71201           // so.Interface.GetToolOffsetMill_LGeom(ref nCh, ref nOffset, ref dData)
		{
		/// <summary>
		/// The sBuffData header is filled by Init with the call ID and the number of parameter
		/// headers that follow it.
		/// </summary>
		public InterfaceConfig.sBuffData MethodID;
		public InterfaceConfig.sParData chIndex_Head;
		public int chIndex_Data;         // Channel zero based
		public InterfaceConfig.sParData offsetIndex_Head;
		public int offsetIndex_Data;         // 1..999
		public InterfaceConfig.sParData Value_Head;
		public double Value_Data;
		public InterfaceConfig.sParData Return_Head;
		public int Return_Data;          // <0=error

		public void Init ()
			{
			// The ID matches the struct's numeric suffix, 71201. The count of 4 is the number of
			// sParData headers after MethodID: chIndex, offsetIndex, Value and Return.
			MethodID.MethodID = M_GetToolOffsetMill_LGeom;
			MethodID.NumOfParams = 4;
			// Input Parameter
			chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
			// Each header Length is the byte size of the data slot after it, here 4 for an int;
			// the double in Value_Data gets 8.
			chIndex_Head.Length = 4;                     // int variable = 32 bit
			offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
			offsetIndex_Head.Length = 4;
			Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
			Value_Head.Length = 8;
			// Output Parameter
			Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
			Return_Head.Length = 1;                      // int variable = 32 bit
			// The result starts at -1, the same value returned when the transfer fails, so a
			// result that is never overwritten also reads as an error.
			Return_Data = -1;
			}
		}
	/// <summary>
	/// Neither index is checked here; both go to the other side as given. Value is sent in the
	/// request and overwritten only after a successful transfer, so on failure the caller keeps its
	/// incoming number.
	/// </summary>
	public static int GetToolOffsetMill_LGeom (int chIndex, int offsetIndex, ref double Value)
		{
		// new on a struct zeroes every field; Init then sets only the headers and Return_Data,
		// leaving the index and value slots for the lines below.
		s_71201 s = new s_71201 ();
		s.Init ();
		s.chIndex_Data = chIndex;
		s.offsetIndex_Data = offsetIndex;
		s.Value_Data = Value;
		// Passing s by ref lets TransferData write the returned value and result code back into
		// the same struct read on the next lines.
		if (!Interface.TransferData<s_71201> (ref s))
			{
			return -1;
			}
		// Copied back only on success. For example, a call with Value 0.0 that succeeds with
		// Value_Data 12.5 and Return_Data 0 leaves the caller holding 12.5 and returns 0.
		Value = s.Value_Data;
		return s.Return_Data;
		}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	struct s_71202       // so.Interface.SetToolOffsetMill_LGeom(ref nCh, ref nOffset, ref dData)
		{
		public InterfaceConfig.sBuffData MethodID;
		public InterfaceConfig.sParData chIndex_Head;
		public int chIndex_Data;         // Channel zero based
		public InterfaceConfig.sParData offsetIndex_Head;
		public int offsetIndex_Data;         // 1..999
		public InterfaceConfig.sParData Value_Head;
		public double Value_Data;
		public InterfaceConfig.sParData Return_Head;
		public int Return_Data;          // <0=error

		public void Init ()
			{
			// ID 71202 is what makes this request a write rather than the read built by s_71201.
			MethodID.MethodID = M_SetToolOffsetMill_LGeom;
			MethodID.NumOfParams = 4;
			// Input Parameter
			chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
			chIndex_Head.Length = 4;                     // int variable = 32 bit
			offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
			offsetIndex_Head.Length = 4;
			Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
			Value_Head.Length = 8;
			// Output Parameter
			Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
			Return_Head.Length = 1;                      // int variable = 32 bit
			Return_Data = -1;
			}
		}
	/// <summary>
	/// Returns only the result code: a write copies nothing back, so whatever TransferData leaves
	/// in Value_Data is ignored.
	/// </summary>
	public static int SetToolOffsetMill_LGeom (int chIndex, int offsetIndex, double Value)
		{
		s_71202 s = new s_71202 ();
		s.Init ();
		s.chIndex_Data = chIndex;
		s.offsetIndex_Data = offsetIndex;
		s.Value_Data = Value;
		// A false return skips Return_Data entirely and gives -1.
		if (!Interface.TransferData<s_71202> (ref s))
			{
			return -1;
			}
		return s.Return_Data;
		}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	struct s_71203           // so.Interface.GetToolOffsetMill_LWear(ref nCh, ref nOffset, ref dData)
		{
		public InterfaceConfig.sBuffData MethodID;
		public InterfaceConfig.sParData chIndex_Head;
		public int chIndex_Data;         // Channel zero based
		public InterfaceConfig.sParData offsetIndex_Head;
		public int offsetIndex_Data;         // 1..999
		public InterfaceConfig.sParData Value_Head;
		public double Value_Data;
		public InterfaceConfig.sParData Return_Head;
		public int Return_Data;          // <0=error

		public void Init ()
			{
			MethodID.MethodID = M_GetToolOffsetMill_LWear;
			MethodID.NumOfParams = 4;
			// Input Parameter
			chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
			chIndex_Head.Length = 4;                     // int variable = 32 bit
			offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
			offsetIndex_Head.Length = 4;
			Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
			Value_Head.Length = 8;
			// Output Parameter
			Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
			Return_Head.Length = 1;                      // int variable = 32 bit
			Return_Data = -1;
			}
		}
	/// <summary>
	/// Follows the same path as GetToolOffsetMill_LGeom, with the L wear ID set by s_71203.Init.
	/// </summary>
	public static int GetToolOffsetMill_LWear (int chIndex, int offsetIndex, ref double Value)
		{
		s_71203 s = new s_71203 ();
		s.Init ();
		s.chIndex_Data = chIndex;
		s.offsetIndex_Data = offsetIndex;
		s.Value_Data = Value;
		if (!Interface.TransferData<s_71203> (ref s))
			{
			return -1;
			}
		Value = s.Value_Data;
		return s.Return_Data;
		}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	struct s_71204      // so.Interface.SetToolOffsetMill_LWear(ref nCh, ref nOffset, ref dData)
		{
		public InterfaceConfig.sBuffData MethodID;
		public InterfaceConfig.sParData chIndex_Head;
		public int chIndex_Data;         // Channel zero based
		public InterfaceConfig.sParData offsetIndex_Head;
		public int offsetIndex_Data;         // 1..999
		public InterfaceConfig.sParData Value_Head;
		public double Value_Data;
		public InterfaceConfig.sParData Return_Head;
		public int Return_Data;          // <0=error

		public void Init ()
			{
			MethodID.MethodID = M_SetToolOffsetMill_LWear;
			MethodID.NumOfParams = 4;
			// Input Parameter
			chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
			chIndex_Head.Length = 4;                     // int variable = 32 bit
			offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
			offsetIndex_Head.Length = 4;
			Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
			Value_Head.Length = 8;
			// Output Parameter
			Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
			Return_Head.Length = 1;                      // int variable = 32 bit
			Return_Data = -1;
			}
		}
	/// <summary>
	/// The double is written into an 8-byte slot, with no range check before the transfer.
	/// </summary>
	public static int SetToolOffsetMill_LWear (int chIndex, int offsetIndex, double Value)
		{
		s_71204 s = new s_71204 ();
		s.Init ();
		s.chIndex_Data = chIndex;
		s.offsetIndex_Data = offsetIndex;
		s.Value_Data = Value;
		if (!Interface.TransferData<s_71204> (ref s))
			{
			return -1;
			}
		return s.Return_Data;
		}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	struct s_71205      // so.Interface.GetToolOffsetMill_RGeom(ref nCh, ref nOffset, refdData)
		{
		public InterfaceConfig.sBuffData MethodID;
		public InterfaceConfig.sParData chIndex_Head;
		public int chIndex_Data;         // Channel zero based
		public InterfaceConfig.sParData offsetIndex_Head;
		public int offsetIndex_Data;         // 1..999
		public InterfaceConfig.sParData Value_Head;
		public double Value_Data;
		public InterfaceConfig.sParData Return_Head;
		public int Return_Data;          // <0=error

		public void Init ()
			{
			MethodID.MethodID = M_GetToolOffsetMill_RGeom;
			MethodID.NumOfParams = 4;
			// Input Parameter
			chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
			chIndex_Head.Length = 4;                     // int variable = 32 bit
			offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
			offsetIndex_Head.Length = 4;
			Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
			Value_Head.Length = 8;
			// Output Parameter
			Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
			Return_Head.Length = 1;                      // int variable = 32 bit
			Return_Data = -1;
			}
		}
	/// <summary>
	/// Value goes out in the request and is replaced only when TransferData returns true.
	/// </summary>
	public static int GetToolOffsetMill_RGeom (int chIndex, int offsetIndex, ref double Value)
		{
		s_71205 s = new s_71205 ();
		s.Init ();
		s.chIndex_Data = chIndex;
		s.offsetIndex_Data = offsetIndex;
		s.Value_Data = Value;
		if (!Interface.TransferData<s_71205> (ref s))
			{
			return -1;
			}
		Value = s.Value_Data;
		return s.Return_Data;
		}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	struct s_71206      // so.Interface.SetToolOffsetMill_RGeom(ref nCh, ref nOffset, ref dData)
		{
		public InterfaceConfig.sBuffData MethodID;
		public InterfaceConfig.sParData chIndex_Head;
		public int chIndex_Data;         // Channel zero based
		public InterfaceConfig.sParData offsetIndex_Head;
		public int offsetIndex_Data;         // 1..999
		public InterfaceConfig.sParData Value_Head;
		public double Value_Data;
		public InterfaceConfig.sParData Return_Head;
		public int Return_Data;          // <0=error

		public void Init ()
			{
			MethodID.MethodID = M_SetToolOffsetMill_RGeom;
			MethodID.NumOfParams = 4;
			// Input Parameter
			chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
			chIndex_Head.Length = 4;                     // int variable = 32 bit
			offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
			offsetIndex_Head.Length = 4;
			Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
			Value_Head.Length = 8;
			// Output Parameter
			Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
			Return_Head.Length = 1;                      // int variable = 32 bit
			Return_Data = -1;
			}
		}
	/// <summary>
	/// Same flow as SetToolOffsetMill_LGeom with the R geometry ID.
	/// </summary>
	public static int SetToolOffsetMill_RGeom (int chIndex, int offsetIndex, double Value)
		{
		s_71206 s = new s_71206 ();
		s.Init ();
		s.chIndex_Data = chIndex;
		s.offsetIndex_Data = offsetIndex;
		s.Value_Data = Value;
		if (!Interface.TransferData<s_71206> (ref s))
			{
			return -1;
			}
		return s.Return_Data;
		}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	struct s_71207           // so.Interface.GetToolOffsetMill_RWear(ref nCh, ref nOffset, ref dData)
		{
		public InterfaceConfig.sBuffData MethodID;
		public InterfaceConfig.sParData chIndex_Head;
		public int chIndex_Data;         // Channel zero based
		public InterfaceConfig.sParData offsetIndex_Head;
		public int offsetIndex_Data;         // 1..999
		public InterfaceConfig.sParData Value_Head;
		public double Value_Data;
		public InterfaceConfig.sParData Return_Head;
		public int Return_Data;          // <0=error

		public void Init ()
			{
			MethodID.MethodID = M_GetToolOffsetMill_RWear;
			MethodID.NumOfParams = 4;
			// Input Parameter
			chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
			chIndex_Head.Length = 4;                     // int variable = 32 bit
			offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
			offsetIndex_Head.Length = 4;
			Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
			Value_Head.Length = 8;
			// Output Parameter
			Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
			Return_Head.Length = 1;                      // int variable = 32 bit
			Return_Data = -1;
			}
		}
	/// <summary>
	/// Same flow as the other getters: failure returns -1 and leaves Value unchanged.
	/// </summary>
	public static int GetToolOffsetMill_RWear (int chIndex, int offsetIndex, ref double Value)
		{
		s_71207 s = new s_71207 ();
		s.Init ();
		s.chIndex_Data = chIndex;
		s.offsetIndex_Data = offsetIndex;
		s.Value_Data = Value;
		if (!Interface.TransferData<s_71207> (ref s))
			{
			return -1;
			}
		Value = s.Value_Data;
		return s.Return_Data;
		}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	struct s_71208      // so.Interface.SetToolOffsetMill_RWear(ref nCh, ref nOffset, ref dData)
		{
		public InterfaceConfig.sBuffData MethodID;
		public InterfaceConfig.sParData chIndex_Head;
		public int chIndex_Data;         // Channel zero based
		public InterfaceConfig.sParData offsetIndex_Head;
		public int offsetIndex_Data;         // 1..999
		public InterfaceConfig.sParData Value_Head;
		public double Value_Data;
		public InterfaceConfig.sParData Return_Head;
		public int Return_Data;          // <0=error

		public void Init ()
			{
			MethodID.MethodID = M_SetToolOffsetMill_RWear;
			MethodID.NumOfParams = 4;
			// Input Parameter
			chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
			chIndex_Head.Length = 4;                     // int variable = 32 bit
			offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
			offsetIndex_Head.Length = 4;
			Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
			Value_Head.Length = 8;
			// Output Parameter
			Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
			Return_Head.Length = 1;                      // int variable = 32 bit
			Return_Data = -1;
			}
		}
	/// <summary>
	/// Returns the result code only; nothing is copied back into the arguments.
	/// </summary>
	public static int SetToolOffsetMill_RWear (int chIndex, int offsetIndex, double Value)
		{
		s_71208 s = new s_71208 ();
		s.Init ();
		s.chIndex_Data = chIndex;
		s.offsetIndex_Data = offsetIndex;
		s.Value_Data = Value;
		if (!Interface.TransferData<s_71208> (ref s))
			{
			return -1;
			}
		return s.Return_Data;
		}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	struct s_71209      // so.Interface.GetToolOffsetMill_QValue(ref nCh, ref nOffset, ref byData)
		{
		public InterfaceConfig.sBuffData MethodID;
		public InterfaceConfig.sParData chIndex_Head;
		public int chIndex_Data;         // Channel zero based
		public InterfaceConfig.sParData offsetIndex_Head;
		public int offsetIndex_Data;         // 1..999
		public InterfaceConfig.sParData Value_Head;
		public int Value_Data;
		public InterfaceConfig.sParData Return_Head;
		public int Return_Data;          // <0=error

		public void Init ()
			{
			MethodID.MethodID = M_GetToolOffsetMill_QValue;
			MethodID.NumOfParams = 4;
			// Input Parameter
			chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
			chIndex_Head.Length = 4;                     // int variable = 32 bit
			offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
			offsetIndex_Head.Length = 4;
			Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
			// The length is 4 rather than 8 because the Q value slot is an int in this request.
			Value_Head.Length = 4;
			// Output Parameter
			Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
			Return_Head.Length = 1;                      // int variable = 32 bit
			Return_Data = -1;
			}
		}
	/// <summary>
	/// Q is an int here, while GetAll returns it as a byte. A value such as 300 fits this path but
	/// not the byte field of s_71213.
	/// </summary>
	public static int GetToolOffsetMill_QValue (int chIndex, int offsetIndex, ref int Value)
		{
		s_71209 s = new s_71209 ();
		s.Init ();
		s.chIndex_Data = chIndex;
		s.offsetIndex_Data = offsetIndex;
		s.Value_Data = Value;
		if (!Interface.TransferData<s_71209> (ref s))
			{
			return -1;
			}
		Value = s.Value_Data;
		return s.Return_Data;
		}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	struct s_71210      // so.Interface.SetToolOffsetMill_QValue(ref nCh, ref nOffset, ref byData)
		{
		public InterfaceConfig.sBuffData MethodID;
		public InterfaceConfig.sParData chIndex_Head;
		public int chIndex_Data;         // Channel zero based
		public InterfaceConfig.sParData offsetIndex_Head;
		public int offsetIndex_Data;         // 1..999
		public InterfaceConfig.sParData Value_Head;
		public int Value_Data;
		public InterfaceConfig.sParData Return_Head;
		public int Return_Data;          // <0=error

		public void Init ()
			{
			MethodID.MethodID = M_SetToolOffsetMill_QValue;
			MethodID.NumOfParams = 4;
			// Input Parameter
			chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
			chIndex_Head.Length = 4;                     // int variable = 32 bit
			offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
			offsetIndex_Head.Length = 4;
			Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
			Value_Head.Length = 4;
			// Output Parameter
			Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
			Return_Head.Length = 1;                      // int variable = 32 bit
			Return_Data = -1;
			}
		}
	/// <summary>
	/// Any int is accepted and sent unchanged, including values above 255 that the combined
	/// SetAllData cannot carry.
	/// </summary>
	public static int SetToolOffsetMill_QValue (int chIndex, int offsetIndex, int Value)
		{
		s_71210 s = new s_71210 ();
		s.Init ();
		s.chIndex_Data = chIndex;
		s.offsetIndex_Data = offsetIndex;
		s.Value_Data = Value;
		if (!Interface.TransferData<s_71210> (ref s))
			{
			return -1;
			}
		return s.Return_Data;
		}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	struct s_71211           // so.Interface.GetToolOffsetMill_Comment(ref nCh, ref nOffset, ref sData)
		{
		public InterfaceConfig.sBuffData MethodID;
		public InterfaceConfig.sParData chIndex_Head;
		public int chIndex_Data;         // Channel zero based
		public InterfaceConfig.sParData offsetIndex_Head;
		public int offsetIndex_Data;         // 1..999
		public InterfaceConfig.sParData Value_Head;
		/// <summary>
		/// ByValTStr with SizeConst 512 reserves 512 characters inline, and CharSet.Unicode makes
		/// each character two bytes.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
		public string Value_Data;
		public InterfaceConfig.sParData Return_Head;
		public int Return_Data;          // <0=error

		public void Init ()
			{
			MethodID.MethodID = M_GetToolOffsetMill_Comment;
			MethodID.NumOfParams = 4;
			// Input Parameter
			chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
			chIndex_Head.Length = 4;                     // int variable = 32 bit
			offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
			offsetIndex_Head.Length = 4;
			Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
			// 512 characters times 2 bytes per UTF-16 character gives 1024, the byte size of the
			// inline buffer.
			Value_Head.Length = 512 * 2;
			Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
			Return_Head.Length = 1;                      // int variable = 32 bit
			Return_Data = -1;
			}
		}
	/// <summary>
	/// The incoming Value is not sent: Value_Data is never assigned before the transfer, so only
	/// the string the transfer writes back is used.
	/// </summary>
	public static int GetToolOffsetMill_Comment (int chIndex, int offsetIndex, ref string Value)
		{
		s_71211 s = new s_71211 ();
		s.Init ();
		s.chIndex_Data = chIndex;
		s.offsetIndex_Data = offsetIndex;

		// Value_Data still holds its zeroed default at this point, since no string was copied into
		// it.
		if (!Interface.TransferData<s_71211> (ref s))
			{
			return -1;
			}
		// Replaced only on success; on failure the caller's string is unchanged and -1 is
		// returned.
		Value = s.Value_Data;
		return s.Return_Data;
		}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	struct s_71212     // so.Interface.SetToolOffsetMill_Comment(ref nCh, ref nOffset, ref sData)
		{
		public InterfaceConfig.sBuffData MethodID;
		public InterfaceConfig.sParData chIndex_Head;
		public int chIndex_Data;         // Channel zero based
		public InterfaceConfig.sParData offsetIndex_Head;
		public int offsetIndex_Data;         // 1..999
		public InterfaceConfig.sParData Value_Head;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
		public string Value_Data;
		public InterfaceConfig.sParData Return_Head;
		public int Return_Data;          // <0=error

		public void Init ()
			{
			MethodID.MethodID = M_SetToolOffsetMill_Comment;
			MethodID.NumOfParams = 4;
			// Input Parameter
			chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
			chIndex_Head.Length = 4;                     // int variable = 32 bit
			offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
			offsetIndex_Head.Length = 4;
			Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
			// As in s_71211, 1024 bytes for 512 UTF-16 characters.
			Value_Head.Length = 512 * 2;
			Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
			Return_Head.Length = 1;                      // int variable = 32 bit
			Return_Data = -1;
			}
		}
	public static int SetToolOffsetMill_Comment (int chIndex, int offsetIndex, [MarshalAs (UnmanagedType.LPWStr)] string Value)
		{
		s_71212 s = new s_71212 ();
		s.Init ();
		s.chIndex_Data = chIndex;
		s.offsetIndex_Data = offsetIndex;
		// The string goes into the fixed 512-character field, so its marshaled form is bounded by
		// that size.
		s.Value_Data = Value;

		if (!Interface.TransferData<s_71212> (ref s))
			{
			return -1;
			}
		return s.Return_Data;
		}

	/// <summary>
	/// The IDs are static fields read by the Init methods, and each suffix matches its struct's
	/// name. The two _All IDs share the single struct s_71213.
	/// </summary>
	static uint M_GetToolOffsetMill_LGeom = 71201;
	static uint M_SetToolOffsetMill_LGeom = 71202;
	static uint M_GetToolOffsetMill_LWear = 71203;
	static uint M_SetToolOffsetMill_LWear = 71204;
	static uint M_GetToolOffsetMill_RGeom = 71205;
	static uint M_SetToolOffsetMill_RGeom = 71206;
	static uint M_GetToolOffsetMill_RWear = 71207;
	static uint M_SetToolOffsetMill_RWear = 71208;
	static uint M_GetToolOffsetMill_QValue = 71209;
	static uint M_SetToolOffsetMill_QValue = 71210;
	static uint M_GetToolOffsetMill_Comment = 71211;
	static uint M_SetToolOffsetMill_Comment = 71212;
	/// <summary>
	/// Both of these are used by s_71213, where Init(bool) picks one of them.
	/// </summary>
	static uint M_GetToolOffsetMill_All = 71213;
	static uint M_SetToolOffsetMill_All = 71214;

	/// <summary>
	/// Without an attribute this struct still gets the sequential layout C# gives structs by
	/// default, and it has no string fields, so no CharSet is needed.
	/// </summary>
	struct s_71213        // so.Interface.GetToolOffsetMill_All
		{
		public InterfaceConfig.sBuffData MethodID;
		public InterfaceConfig.sParData chIndex_Head;
		public int chIndex_Data;         // Channel zero based
		public InterfaceConfig.sParData offsetIndex_Head;
		public int offsetIndex_Data;         // 1..999
		public InterfaceConfig.sParData LGeom_Head;
		public double LGeom;
		public InterfaceConfig.sParData LWear_Head;
		public double LWear;
		public InterfaceConfig.sParData RGeom_Head;
		public double RGeom;
		public InterfaceConfig.sParData RWear_Head;
		public double RWear;
		public InterfaceConfig.sParData QValue_Head;
		/// <summary>
		/// QValue is a single byte here, matching QValue_Head.Length of 1, unlike the int Q slot of
		/// the single-field calls.
		/// </summary>
		public byte QValue;
		public InterfaceConfig.sParData Return_Head;
		public int Return_Data;          // <0=error

		/// <summary>
		/// One struct serves both directions: set picks the write ID and marks the five value
		/// headers as inputs, otherwise they are outputs.
		/// </summary>
		public void Init (bool set)
			{
			// Starts as d_out for a read. For example, Init(false) gives ID 71213 with d_out
			// headers, while Init(true) gives 71214 with d_in headers.
			InterfaceConfig.eDataDir DataDir = InterfaceConfig.eDataDir.d_out;
			if (set)
				{
				MethodID.MethodID = M_SetToolOffsetMill_All;
				DataDir = InterfaceConfig.eDataDir.d_in;
				}
			else
				{
				MethodID.MethodID = M_GetToolOffsetMill_All;
				}
			// Eight headers follow MethodID: the two indexes, the five values and the return slot.
			MethodID.NumOfParams = 8;
			// Input Parameter
			chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
			chIndex_Head.Length = 4;                     // int variable = 32 bit
			offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
			offsetIndex_Head.Length = 4;
			LGeom_Head.Dir = DataDir;
			LGeom_Head.Length = 8;
			LWear_Head.Dir = DataDir;
			LWear_Head.Length = 8;
			RGeom_Head.Dir = DataDir;
			RGeom_Head.Length = 8;
			RWear_Head.Dir = DataDir;
			RWear_Head.Length = 8;
			QValue_Head.Dir = DataDir;
			// One byte, matching the byte field rather than the 4-byte int used by the
			// single-field Q calls.
			QValue_Head.Length = 1;
			// Output Parameter
			Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
			Return_Head.Length = 1;                      // int variable = 32 bit
			Return_Data = -1;
			// The five values are zeroed inside Init, so callers must assign them after Init;
			// SetAllData does this, otherwise its values would be overwritten with zeros.
			LGeom = 0.0;
			LWear = 0.0;
			RGeom = 0.0;
			RWear = 0.0;
			QValue = 0;
			}
		}

	/// <summary>
	/// Reads all five numeric fields in one transfer. The ref outputs are assigned only after
	/// TransferData succeeds, so on failure they keep their incoming values.
	/// </summary>
	public static int GetAll (int iChIndex, int iOffsetIndex, ref double oLGeom, ref double oLWear, ref double oRGeom, ref double oRWear, ref byte oQValue)
		{
		s_71213 s = new s_71213 ();
		// false selects the read ID 71213 and marks the value headers d_out.
		s.Init (false);
		s.chIndex_Data = iChIndex;      
		s.offsetIndex_Data = iOffsetIndex;
		if (!Interface.TransferData<s_71213> (ref s))
			{
			return -1;
			}
		// All five outputs are copied together from the same returned struct.
		oLGeom = s.LGeom;
		oLWear = s.LWear;
		oRGeom = s.RGeom;
		oRWear = s.RWear;
		oQValue = s.QValue;
		return s.Return_Data;
		}


	/// <summary>
	/// Writes all five numeric fields in one transfer and returns only the result code. Q is
	/// limited to 0..255 by its byte type.
	/// </summary>
	public static int SetAllData (int iChIndex, int iOffsetIndex, double oLGeom, double oLWear, double oRGeom, double oRWear, byte oQValue)
		{
		s_71213 s = new s_71213 ();
		// Init(true) must come before the assignments below because it resets the five value slots
		// to zero.
		s.Init (true);
		s.chIndex_Data = iChIndex;
		s.offsetIndex_Data = iOffsetIndex;
		s.LGeom = oLGeom;
		s.LWear = oLWear;
		s.RGeom = oRGeom;
		s.RWear = oRWear;
		s.QValue = oQValue;
		// A false transfer gives -1 without reading Return_Data, the same value Init preset.
		if (!Interface.TransferData<s_71213> (ref s))
			{
			return -1;
			}
		return s.Return_Data;
		}
	}
}
