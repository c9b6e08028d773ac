/*
 * Wraps a set of remote program-related calls, each identified by a numeric method ID, as
 * fixed-layout Unicode structs handed whole to VELRETORInternal.Interface for transfer. For each
 * call, private structs hold a sBuffData header followed by alternating sParData descriptors and
 * value fields, and their Init fills in the method ID, the parameter count and each descriptor's
 * direction and byte length. A public static wrapper builds the struct, calls Init, copies the
 * caller's arguments in and invokes TransferData or TransferStatusData. On success it copies
 * results back into ref parameters and returns the return field. On a failed transfer it returns 0
 * or false before copying anything back.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Channel
{
	/// <summary>
	/// Holds no instance state. The method ID constants are its only static fields, and each call
	/// builds a fresh struct, so calls share no data within this class.
	/// </summary>
	internal class ProgramsSerialize
	{
		// 70101
		// MethodID=70101

		// Interface: Int32  SetBlock(int ch, String block)

		private static uint M_SetBlock = 70101;

		/// <summary>
		/// Wire layout for call 70101. LayoutKind.Sequential keeps declaration order, so the
		/// transfer sees the fields in this order, with each sParData descriptor directly before
		/// the value it describes.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_70101
		{
			// Communication control data
			public InterfaceConfig.sBuffData	MethodID;
		
			public InterfaceConfig.sParData	ch_Head;
			public Int32 ch_Data;

			public InterfaceConfig.sParData	block_Head;
			/// <summary>
			/// ByValTStr with SizeConst 512 embeds a fixed 512-character buffer inline, which is
			/// 1024 bytes under the Unicode charset and is why block_Head.Length is 512*2. Longer
			/// strings are cut by the marshaler to leave room for the terminating null.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
			public String block_Data;

			public InterfaceConfig.sParData	Return_Head;
			public byte Return_Data;

			public void Init()
			{
				// NumOfParams 3 counts ch, block and the return slot.
				MethodID.MethodID = ProgramsSerialize.M_SetBlock;
				MethodID.NumOfParams = 3;
				// Input
				ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ch_Head.Length = 4;
				block_Head.Dir = InterfaceConfig.eDataDir.d_in;
				block_Head.Length = 512*2;
				// Return
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				// Length 1 matches the single-byte Return_Data. Clearing it means a transfer that
				// writes nothing reads back as 0.
				Return_Head.Length = 1;
				Return_Data = 0;
			}
		};

		// Internal: Int32  SetBlock(int ch,  const wchar_t* block)

		public static byte SetBlock(Int32 ch , String block)
		{
			// Declare
			s_70101 data = new s_70101();
			// Init has to run before the transfer, because a freshly constructed struct has a zero
			// method ID and zero descriptor lengths. A failed transfer returns 0, the same value a
			// remote result of 0 produces.
			data.Init();

			// Data	
			data.ch_Data = ch;
			// The block string is marshaled as given, with no client-to-server conversion of the
			// kind SetProgram applies to its path.
			data.block_Data = block;

			// Transfer
			if (!VELRETORInternal.Interface.TransferData(ref data)) {return 0;}
			// ReturnData
			return data.Return_Data;
		}


		


		// 70102
		// MethodID=70102

		// Interface: Int32  SetProgram(int ch, int aut, char* path, char* filename, char* ext)

		private static uint M_SetProgram = 70102;

		/// <summary>
		/// Five inputs and an Int32 result. The three string fields are fixed inline buffers of
		/// 256, 256 and 16 characters.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_70102
		{
			// Communication control data
			public InterfaceConfig.sBuffData	MethodID;
		
			public InterfaceConfig.sParData	ch_Head;
			public Int32 ch_Data;
		
			public InterfaceConfig.sParData	aut_Head;
			public Int32 aut_Data;
		
			public InterfaceConfig.sParData	path_Head;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
			public String path_Data;
		
			public InterfaceConfig.sParData	filename_Head;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
			public String filename_Data;
		
			public InterfaceConfig.sParData	ext_Head;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
			public String ext_Data;
		
			public InterfaceConfig.sParData	Return_Head;
			

			public Int32 Return_Data;

			public void Init()
			{
				MethodID.MethodID = ProgramsSerialize.M_SetProgram;
				// 6 covers the five inputs plus the return slot.
				MethodID.NumOfParams = 6;
		
				// Input
				ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ch_Head.Length = 4;
		
				aut_Head.Dir = InterfaceConfig.eDataDir.d_in;
				aut_Head.Length = 4;
		
				path_Head.Dir = InterfaceConfig.eDataDir.d_in;
				// Byte lengths are character counts times two under the Unicode charset: 256
				// characters give 512, and the 16-character extension below gives 32.
				path_Head.Length = 512;
		
				filename_Head.Dir = InterfaceConfig.eDataDir.d_in;
				filename_Head.Length = 512;
		
				ext_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ext_Head.Length = 32;
		
				// Return
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 4;
				Return_Data = 0;
			}
		};

		// Internal: Int32  SetProgram(int ch,  int aut,  const wchar_t* path,  const wchar_t* filename,  const wchar_t* ext)

		public static Int32 SetProgram(Int32 ch , Int32 aut , [MarshalAs(UnmanagedType.LPWStr)] String path , [MarshalAs(UnmanagedType.LPWStr)] String filename , [MarshalAs(UnmanagedType.LPWStr)]  String ext )
		{
			// Declare
			s_70102 data = new s_70102();
			// Returns the remote Int32 result, or 0 when the transfer fails.
			data.Init();

			// Data		
			// Data	
			data.ch_Data = ch;
			data.aut_Data = aut;
			
			// Conv_ClientToServer writes the converted path straight into the struct field. When
			// it reports false, the raw path is stored instead, so path_Data is set either way.
			// Only the path goes through this conversion; filename and ext are copied as given.
			if (!Config.Conv_ClientToServer(path, ref data.path_Data))
			{
				data.path_Data = path;
			}
			data.filename_Data = filename;
			data.ext_Data = ext;
			
			// Transfer
			if (!VELRETORInternal.Interface.TransferData(ref data)) {return 0;}
			// ReturnData
			return data.Return_Data;
		}

		// 70103
		// MethodID=70103
		// Interface:	int GetPrgAndLevel(ch, aut, level, program, CharNumber, repeatNumber, listEn, &Bracket,&DrillCycleIternumb)

		private static uint M_GetPrgAndLevel = 70103;

		/// <summary>
		/// Request layout for 70103, carrying only ch, aut and the return slot. Its fields match
		/// the start of s_70103o field for field, so both structs place the header, ch, aut and
		/// Return at the same positions.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_70103i
		{
			// Communication control data
			public InterfaceConfig.sBuffData	MethodID;

			public InterfaceConfig.sParData ch_Head;
			public Int32 ch_Data;

			public InterfaceConfig.sParData	aut_Head;
			public Int32 aut_Data;

			public InterfaceConfig.sParData	Return_Head;
			public Int32 Return_Data;

			public void Init()
			{
				MethodID.MethodID = ProgramsSerialize.M_GetPrgAndLevel;
				MethodID.NumOfParams = 8;

				// Input
				ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ch_Head.Length = 4;
				
				aut_Head.Dir = InterfaceConfig.eDataDir.d_in;
				aut_Head.Length = 4;
				
				// Return
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 4;
				Return_Data = 0;
			}
		};

		/// <summary>
		/// Response layout for 70103. It has the same leading fields as s_70103i, followed by
		/// level, a 260-character program name, two Int32 counters, a one-byte flag and two further
		/// Int32 outputs.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_70103o
		{
			// Communication control data
			public InterfaceConfig.sBuffData	MethodID;

			public InterfaceConfig.sParData		ch_Head;
			public Int32 ch_Data;

			public InterfaceConfig.sParData	aut_Head;
			public Int32 aut_Data;

			public InterfaceConfig.sParData	Return_Head;
			public Int32 Return_Data;

			public InterfaceConfig.sParData	level_Head;
			public Int32 level_Data;

			public InterfaceConfig.sParData	program_Head;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
			public String program_Data;

			public InterfaceConfig.sParData	CharNumber_Head;
			public Int32 CharNumber_Data;

			public InterfaceConfig.sParData	repeatNumber_Head;
			public Int32 repeatNumber_Data;

		    public InterfaceConfig.sParData listEn_Head;
		    /// <summary>
		    /// U1 marshals the bool as a single byte, matching listEn_Head.Length of 1. Default
		    /// bool marshaling in a struct would take four bytes.
		    /// </summary>
		    [MarshalAs(UnmanagedType.U1)] 
        	public bool listEn_Data;

            public InterfaceConfig.sParData Bracket_Head;
		    public int Bracket;
		    public InterfaceConfig.sParData DrillCycleIternumb_Head;
		    public int DrillCycleIternumb;

            public void Init()
			{
				MethodID.MethodID = ProgramsSerialize.M_GetPrgAndLevel;
				MethodID.NumOfParams = 8;
		
				// Input
				ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ch_Head.Length = 4;
		
				aut_Head.Dir = InterfaceConfig.eDataDir.d_in;
				aut_Head.Length = 4;
		
				// Output
				level_Head.Dir = InterfaceConfig.eDataDir.d_in;
				level_Head.Length = 4;
		
				program_Head.Dir = InterfaceConfig.eDataDir.d_in;
				// 260 characters at two bytes each give 520 bytes.
				program_Head.Length = 260 * 2;

				CharNumber_Head.Dir = InterfaceConfig.eDataDir.d_in;
				CharNumber_Head.Length = 4;

				repeatNumber_Head.Dir = InterfaceConfig.eDataDir.d_in;
				repeatNumber_Head.Length = 4;

                listEn_Head.Dir = InterfaceConfig.eDataDir.d_in;
                listEn_Head.Length = 1;

                // Bracket and DrillCycleIternumb start at -1, so if the transfer leaves them
                // unwritten the caller receives -1 rather than 0.
                Bracket_Head.Dir = InterfaceConfig.eDataDir.d_out;
                Bracket_Head.Length = 4;
                Bracket = -1;


				DrillCycleIternumb_Head.Dir = InterfaceConfig.eDataDir.d_out;
				DrillCycleIternumb_Head.Length = 4;
				DrillCycleIternumb = -1;

                // Return
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 4;
				Return_Data = 0;
			}
		};

		// Internal: Int32  GetPrgAndLevel(int ch,  int aut,  int* level,  wchar_t* program,  int* CharNumber,  int* repeatNumber)


		public static int GetPrgAndLevel(int ch, int aut, ref int level, ref string program, ref int CharNumber, ref int repeatNumber, ref bool listEn, ref int oBracket,ref int DrillCycleIternumb)
		{
			// Declare
			s_70103i input = new s_70103i();
			s_70103o output = new s_70103o();

			// The request goes out in the small input struct and results are read from the
			// separate output struct. Both need Init, since each carries its own method ID and
			// descriptors.
			input.Init();
			output.Init();

			// Data

			input.ch_Data = ch;
			input.aut_Data = aut;

			// Transfer
			if (!VELRETORInternal.Interface.TransferStatusData(input, ref output)) { return 0; }
			// ReturnData

			level = output.level_Data;

			// Conv_ServerToClient fills temp. When it reports false, the raw server string is
			// used, so program is always assigned after a successful transfer.
			String temp = "";
			if (!Config.Conv_ServerToClient(output.program_Data, ref temp))
			{
				temp = output.program_Data;
			}
			program = temp;

			CharNumber = output.CharNumber_Data;
			repeatNumber = output.repeatNumber_Data;
		    // After a failed transfer, none of these ref arguments is reached; they keep the
		    // caller's values and 0 is returned.
		    listEn = output.listEn_Data;
		    oBracket = output.Bracket;
		    DrillCycleIternumb = output.DrillCycleIternumb;

            return output.Return_Data;
		}

		// 70104
		// MethodID=70104
		// Interface:	int GetPrgName(ch, aut, level, program, CharNumber, repeatNumber)

		private static uint M_GetPrgName = 70104;

		/// <summary>
		/// A single struct for 70104 is used in both directions: inputs are written into it before
		/// the transfer and results are read back from the same fields afterwards.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_70104
		{
			// Communication control data
			public InterfaceConfig.sBuffData	MethodID;

			public InterfaceConfig.sParData ch_Head;
			public Int32 ch_Data;

			public InterfaceConfig.sParData	aut_Head;
			public Int32 aut_Data;

			public InterfaceConfig.sParData	level_Head;
			public Int32 level_Data;

			public InterfaceConfig.sParData	program_Head;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
			public String program_Data;

			public InterfaceConfig.sParData	CharNumber_Head;
			public Int32 CharNumber_Data;

			public InterfaceConfig.sParData	repeatNumber_Head;
			public Int32 repeatNumber_Data;

            public InterfaceConfig.sParData listEn_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool listEn_Data;

		    public InterfaceConfig.sParData Bracket_Head;
		    public int Bracket;

            public InterfaceConfig.sParData Return_Head;
			public Int32 Return_Data;

			public void Init()
			{
				MethodID.MethodID = ProgramsSerialize.M_GetPrgName;
				MethodID.NumOfParams = 7;
		
				// Input
				ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ch_Head.Length = 4;
		
				aut_Head.Dir = InterfaceConfig.eDataDir.d_in;
				aut_Head.Length = 4;
		
				level_Head.Dir = InterfaceConfig.eDataDir.d_in;
				level_Head.Length = 4;

				program_Head.Dir = InterfaceConfig.eDataDir.d_in;
				program_Head.Length = 260 * 2;

				CharNumber_Head.Dir = InterfaceConfig.eDataDir.d_in;
				CharNumber_Head.Length = 4;

				repeatNumber_Head.Dir = InterfaceConfig.eDataDir.d_in;
				repeatNumber_Head.Length = 4;

                listEn_Head.Dir = InterfaceConfig.eDataDir.d_in;
                listEn_Head.Length = 1;

		        Bracket_Head.Dir = InterfaceConfig.eDataDir.d_out;
                Bracket_Head.Length = 4;
                Bracket = -1;

                // Return
		        Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 4;
				Return_Data = 0;
			}
		};

		// Internal: Int32  GetPrgName( int  ch,  int level, wchar_t*program,  int& CharNumber, int& repeatNumber)


		public static int GetPrgName(int ch, int aut, int level, ref string program, ref int CharNumber, ref int repeatNumber, ref bool listEn, ref int oBracket)
		{
			// Declare
			s_70104 data = new s_70104();
			// On a failed transfer this returns 0 and leaves program, CharNumber, repeatNumber,
			// listEn and oBracket as the caller passed them.
			data.Init();

			// Data

			data.ch_Data = ch;
			data.aut_Data = aut;
			data.level_Data = level;

			// CharNumber, repeatNumber and listEn go out with the caller's current values and are
			// overwritten from the struct after the transfer. program is only read back, and level
			// is sent but never copied back.
			data.CharNumber_Data = CharNumber;
			data.repeatNumber_Data = repeatNumber;
            data.listEn_Data = listEn;
			
			// Transfer
			if (!VELRETORInternal.Interface.TransferStatusData(ref data)) { return 0; }
			// ReturnData

			String temp = "";
			if (!Config.Conv_ServerToClient(data.program_Data, ref temp))
			{
				temp = data.program_Data;
			}
			program = temp;

			CharNumber = data.CharNumber_Data;
			repeatNumber = data.repeatNumber_Data;
            // oBracket receives -1 from Init if the transfer does not write Bracket.
            oBracket = data.Bracket;
			listEn = data.listEn_Data;

			return data.Return_Data;
		}

		// MethodID=70105
		// Interface:	int GetMacroLevelValue(ch, aut, number)

		private static uint M_GetMacroLevelValue = 70105;

		/// <summary>
		/// 70105 layout with three Int32 inputs and an Int32 result, four descriptors in all,
		/// matching NumOfParams 4.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_70105
		{
			// Communication control data
			public InterfaceConfig.sBuffData	MethodID;

			public InterfaceConfig.sParData ch_Head;
			public Int32 ch_Data;

			public InterfaceConfig.sParData	aut_Head;
			public Int32 aut_Data;

			public InterfaceConfig.sParData	number_Head;
			public Int32 number_Data;

			public InterfaceConfig.sParData Return_Head;
			public Int32 Return_Data;

			public void Init()
			{
				MethodID.MethodID = ProgramsSerialize.M_GetMacroLevelValue;
				MethodID.NumOfParams = 4;
		
				// Input
				ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ch_Head.Length = 4;
		
				aut_Head.Dir = InterfaceConfig.eDataDir.d_in;
				aut_Head.Length = 4;
		
				number_Head.Dir = InterfaceConfig.eDataDir.d_in;
				number_Head.Length = 4;

				// Return
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 4;
				Return_Data = 0;
			}
		};

		/// <summary>
		/// number is both sent and returned: the caller's value goes out, and whatever the struct
		/// holds after the transfer comes back. On failure number is left untouched and 0 is
		/// returned.
		/// </summary>
		public static Int32 GetMacroLevelValue(Int32 ch, Int32 aut, ref Int32 number)
		{
			// Declare
			s_70105 data = new s_70105();
			data.Init();

			// Data

			data.ch_Data = ch;
			data.aut_Data = aut;
			data.number_Data = number;
			
			// Transfer
			if (!VELRETORInternal.Interface.TransferStatusData(ref data)) { return 0; }
			// ReturnData
			number = data.number_Data;

			return data.Return_Data;
		}


		// MethodID=70106
		// Interface:	bool GetAlarmValuePos(ch, level, &pos)

		private static uint M_GetAlarmValuePos = 70106;

		/// <summary>
		/// 70106 layout with a one-byte bool result. level and pos are described as inputs but are
		/// still read back after the call.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_70106
		{
			// Communication control data
			public InterfaceConfig.sBuffData	MethodID;

			public InterfaceConfig.sParData ch_Head;
			public Int32 ch_Data;

            public InterfaceConfig.sParData level_Head;
            public Int32 level_Data;

            public InterfaceConfig.sParData pos_Head;
            public Int32 pos_Data;

			public InterfaceConfig.sParData Return_Head;
			[MarshalAs(UnmanagedType.U1)] 
			public bool Return_Data;

			public void Init()
			{
				MethodID.MethodID = ProgramsSerialize.M_GetAlarmValuePos;
				MethodID.NumOfParams = 4;
		
				// Input
				ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ch_Head.Length = 4;

                level_Head.Dir = InterfaceConfig.eDataDir.d_in;
                level_Head.Length = 4;

                pos_Head.Dir = InterfaceConfig.eDataDir.d_in;
                pos_Head.Length = 4;
                
				// Return
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;
				Return_Data = false;
			}
		};

		/// <summary>
		/// Uses TransferData rather than TransferStatusData. A false result can come from a failed
		/// transfer or from a remote false; level and pos are refreshed only in the second case.
		/// </summary>
		public static bool GetAlarmValuePos(Int32 ch, ref Int32 level, ref Int32 pos)
		{
			// Declare
			s_70106 data = new s_70106();
			data.Init();

			// Data

			data.ch_Data = ch;
		    data.level_Data = level;
            data.pos_Data = pos;
            
			// Transfer
			if (!VELRETORInternal.Interface.TransferData(ref data)) { return false; }
			// ReturnData
		    level = data.level_Data;
            pos = data.pos_Data;
            
            return data.Return_Data;
		}


		// MethodID=70107
		// Interface:	T_VAR_SYNTAX GetMsgValue(Int8 ch, Int8 mode, Int16 value, Int8 level, Int32* posstart, Int32* posend)

		private static uint M_GetMsgValuePos = 70107;

		/// <summary>
		/// 70107 layout with narrow fields. ch and mode are SByte and level is Byte, so their
		/// descriptors carry length 1, and value is Int16 with length 2.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_70107
		{
			// Communication control data
			public InterfaceConfig.sBuffData	MethodID;

			public InterfaceConfig.sParData ch_Head;
			public SByte ch_Data;

			public InterfaceConfig.sParData mode_Head;
			public SByte mode_Data;

			public InterfaceConfig.sParData value_Head;
			public Int16 value_Data;

			public InterfaceConfig.sParData level_Head;
			public Byte level_Data;

			public InterfaceConfig.sParData posstart_Head;
			public Int32 posstart_Data;

			public InterfaceConfig.sParData posend_Head;
			public Int32 posend_Data;

			public InterfaceConfig.sParData Return_Head;
			[MarshalAs(UnmanagedType.U1)] 
			public bool Return_Data;

			public void Init()
			{
				MethodID.MethodID = ProgramsSerialize.M_GetMsgValuePos;
				MethodID.NumOfParams = 7;
		
				// Input
				ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ch_Head.Length = 1;

				mode_Head.Dir = InterfaceConfig.eDataDir.d_in;
				mode_Head.Length = 1;

				value_Head.Dir = InterfaceConfig.eDataDir.d_in;
				value_Head.Length = 2;

				level_Head.Dir = InterfaceConfig.eDataDir.d_in;
				level_Head.Length = 1;

				// posstart and posend are marked as outputs, yet the wrapper still copies the
				// caller's values in, so those values come back only if the transfer leaves the
				// fields unchanged.
				posstart_Head.Dir = InterfaceConfig.eDataDir.d_out;
				posstart_Head.Length = 4;

				posend_Head.Dir = InterfaceConfig.eDataDir.d_out;
				posend_Head.Length = 4;

				// Return
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;
				Return_Data = false;
			}
		};

		/// <summary>
		/// All four ref values are sent and then refreshed from the struct. After a failed transfer
		/// they keep the caller's values and false is returned.
		/// </summary>
		public static bool GetMsgValuePos(SByte ch, SByte mode, ref Int16 value, ref Byte level, ref Int32 posstart, ref Int32 posend)
		{
			// Declare
			s_70107 data = new s_70107();
			data.Init();

			// Data

			data.ch_Data = ch;
			data.mode_Data = mode;
			data.value_Data = value;
			data.level_Data = level;
			data.posstart_Data = posstart;
			data.posend_Data = posend;
			
			// Transfer
			if (!VELRETORInternal.Interface.TransferData(ref data)) { return false; }
			// ReturnData
			value = data.value_Data;
			level = data.level_Data;
			posstart = data.posstart_Data;
			posend = data.posend_Data;

			return data.Return_Data;
		}


		// MethodID=70108
		// Interface:	T_VAR_SYNTAX GetMsgValueText(Int8 ch, Int8 mode, Int16 value, Int8 level, WChar* Text)

		private static uint M_GetMsgValueText = 70108;

		/// <summary>
		/// 70108 layout: four narrow inputs, then a 512-character output text buffer and a one-byte
		/// bool result.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_70108
		{
			// Communication control data
			public InterfaceConfig.sBuffData	MethodID;

			public InterfaceConfig.sParData ch_Head;
			public SByte ch_Data;

			public InterfaceConfig.sParData mode_Head;
			public SByte mode_Data;

			public InterfaceConfig.sParData value_Head;
			public Int16 value_Data;

			public InterfaceConfig.sParData level_Head;
			public Byte level_Data;

			public InterfaceConfig.sParData Text_Head;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
			public String Text_Data;

			public InterfaceConfig.sParData Return_Head;
			[MarshalAs(UnmanagedType.U1)] 
			public bool Return_Data;

			public void Init()
			{
				MethodID.MethodID = ProgramsSerialize.M_GetMsgValueText;
				MethodID.NumOfParams = 7;
		
				// Input
				ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ch_Head.Length = 1;

				mode_Head.Dir = InterfaceConfig.eDataDir.d_in;
				mode_Head.Length = 1;

				value_Head.Dir = InterfaceConfig.eDataDir.d_in;
				value_Head.Length = 2;

				level_Head.Dir = InterfaceConfig.eDataDir.d_in;
				level_Head.Length = 1;

				Text_Head.Dir = InterfaceConfig.eDataDir.d_out;
				// 512 characters times two bytes give 1024.
				Text_Head.Length = 512 * 2;

				// Return
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;
				Return_Data = false;
			}
		};

		/// <summary>
		/// value and level are sent and read back. oText is output only and is replaced only when
		/// the transfer succeeds.
		/// </summary>
		public static bool GetMsgValueText(SByte ch, SByte mode, ref Int16 value, ref Byte level, ref String oText)
		{
			// Declare
			s_70108 data = new s_70108();
			data.Init();

			// Data

			data.ch_Data = ch;
			data.mode_Data = mode;
			data.value_Data = value;
			data.level_Data = level;
			
			// Transfer
			if (!VELRETORInternal.Interface.TransferData(ref data)) { return false; }
			// ReturnData
			value = data.value_Data;
			level = data.level_Data;
			// The text is taken as marshaled, without the Conv_ServerToClient step applied to
			// program names elsewhere in this class.
			oText = data.Text_Data;

			return data.Return_Data;
		}


		// MethodID=70109
		// Interface:	bool GetErrorLineInfo(Int8 ch, Int8* mode,	Int8* level, Int32* charStart, Int32* charPos, Int32* charLength)

		private static uint M_GetErrorLineInfo = 70109;

		/// <summary>
		/// 70109 layout: ch is the only input, while mode, level and the three character positions
		/// are all outputs.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_70109
		{
			// Communication control data
			public InterfaceConfig.sBuffData	MethodID;

			public InterfaceConfig.sParData ch_Head;
			public SByte ch_Data;

			public InterfaceConfig.sParData mode_Head;
			public Programs.ProgState mode_Data;

			public InterfaceConfig.sParData level_Head;
			public SByte level_Data;

			public InterfaceConfig.sParData charStart_Head;
			public Int32 charStart_Data;

			public InterfaceConfig.sParData charPos_Head;
			public Int32 charPos_Data;

			public InterfaceConfig.sParData charLength_Head;
			public Int32 charLength_Data;



			public InterfaceConfig.sParData Return_Head;
			[MarshalAs(UnmanagedType.U1)] 
			public bool Return_Data;

			public void Init()
			{
				MethodID.MethodID = ProgramsSerialize.M_GetErrorLineInfo;
				MethodID.NumOfParams = 7;
		
				// Input
				ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ch_Head.Length = 1;

				mode_Head.Dir = InterfaceConfig.eDataDir.d_out;
				mode_Head.Length = 1;

				level_Head.Dir = InterfaceConfig.eDataDir.d_out;
				level_Head.Length = 1;

				charStart_Head.Dir = InterfaceConfig.eDataDir.d_out;
				charStart_Head.Length = 4;

				charPos_Head.Dir = InterfaceConfig.eDataDir.d_out;
				charPos_Head.Length = 4;

				charLength_Head.Dir = InterfaceConfig.eDataDir.d_out;
				charLength_Head.Length = 4;


				// Return
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;
				Return_Data = false;
			}
		};

		/// <summary>
		/// Only ch is sent. The five ref arguments are pure outputs, overwritten whenever the
		/// transfer succeeds, even if the remote result is false, and left unchanged when the
		/// transfer fails.
		/// </summary>
		public static bool GetErrorLineInfo(SByte ch, ref Programs.ProgState mode, ref SByte level, ref Int32 lineStartPos, ref Int32 charPos, ref Int32 charPosLength)
		{
			// Declare
			s_70109 data = new s_70109();
			data.Init();

			// Data

			data.ch_Data = ch;
			
			// Transfer
			if (!VELRETORInternal.Interface.TransferData(ref data)) { return false; }
			// ReturnData
			mode = data.mode_Data;
			level = data.level_Data;
			// charStart_Data is delivered to lineStartPos and charLength_Data to charPosLength, so
			// the parameter names differ from the wire fields.
			lineStartPos = data.charStart_Data;
			charPos = data.charPos_Data;
			charPosLength = data.charLength_Data;

			return data.Return_Data;
		}


	}
}
