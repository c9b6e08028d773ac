/*
 * Wraps eight block-search calls as fixed-layout request buffers sent through
 * VELRETORInternal.Interface. Each public method fills a private struct whose Init writes a method
 * ID plus a direction and byte length for every parameter header. It then copies the arguments
 * into the data fields and hands the struct by ref to TransferData, or to TransferStatusData for
 * the search-state query. On a successful transfer, outgoing values are copied back from the
 * struct and its Return_Data is returned. On a failed transfer, ref arguments keep the values they
 * came in with and the method returns zero.
 */
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;

namespace AlnoTo.Direct.Channel
{
	internal class BlockSearchSerialize {
		
		
		/// <summary>
		/// Method IDs that the matching struct's Init writes into MethodID.MethodID; each struct
		/// s_NNNNN uses the constant with the same number, so a value here and its struct name go
		/// together.
		/// </summary>
		private static uint M_SetProgramSearch = 70801U;
		
		private static uint M_SetProgramSearchState = 70802U;
		
		private static uint M_GetProgramSearchState = 70803U;
		
		private static uint M_SetProgramSearchRetsBlocks = 70804U;
		
		private static uint M_GetProgramSearchMST = 70805U;
		
		private static uint M_GetProgramSearchSpindleData = 70806U;
		
		private static uint M_GetProgramSearchRemainPath = 70807U;
		
		private static uint M_GetProgramIntdData = 70808U;
		
		/// <summary>
		/// Sends the channel, aut, the program string and three integers in one request. A failed
		/// transfer and a call that replies 0 both give 0 here, so the result alone does not tell
		/// them apart. The program string is marshalled into a 260-character inline field, so the
		/// marshaller truncates longer strings to fit.
		/// </summary>
		public static int SetProgramSearch(int ch, int aut, [MarshalAs(UnmanagedType.LPWStr)] string program, int charnumber, int linelength, int iternumber) {
			BlockSearchSerialize.s_70801 data = default(BlockSearchSerialize.s_70801);
			// Init sets only the headers and clears Return_Data, so the argument fields assigned
			// below keep their values.
			data.Init();
			data.ch_Data = ch;
			data.aut_Data = aut;
			data.program_Data = program;
			data.charnumber_Data = charnumber;
			data.linelength_Data = linelength;
			data.iternumber_Data = iternumber;
			if((VELRETORInternal.Interface.TransferData<BlockSearchSerialize.s_70801>(ref data) == false)) {
				return 0;
			}
			return data.Return_Data;
		}
		
		public static int SetProgramSearchState(int ch, int aut, BlockSearch.BlockSearchState searchstate) {
			BlockSearchSerialize.s_70802 data = default(BlockSearchSerialize.s_70802);
			data.Init();
			data.ch_Data = ch;
			data.aut_Data = aut;
			// The enum is narrowed to one signed byte, matching the 1-byte length that
			// searchstate_Head declares; in an unchecked context a value outside -128..127 would
			// wrap.
			data.searchstate_Data = ((sbyte)(searchstate));
			if((VELRETORInternal.Interface.TransferData<BlockSearchSerialize.s_70802>(ref data) == false)) {
				return 0;
			}
			return data.Return_Data;
		}
		
		/// <summary>
		/// The caller's current searchstate is sent as well, then replaced by the value the struct
		/// holds after TransferStatusData succeeds; on failure the caller's value stays as it was
		/// and 0 is returned.
		/// </summary>
		public static int GetProgramSearchState(int ch, int aut, ref BlockSearch.BlockSearchState searchstate) {
			BlockSearchSerialize.s_70803 data = default(BlockSearchSerialize.s_70803);
			data.Init();
			data.ch_Data = ch;
			data.aut_Data = aut;
			data.searchstate_Data = ((sbyte)(searchstate));
			if((VELRETORInternal.Interface.TransferStatusData<BlockSearchSerialize.s_70803>(ref data) == false)) {
				return 0;
			}
			searchstate = ((BlockSearch.BlockSearchState)(data.searchstate_Data));
			return data.Return_Data;
		}
		
		/// <summary>
		/// Returns a char, so '\0' covers both a failed transfer and a reply of zero. blocks and
		/// blocksPos each go into a 512-character inline field, and end is marshalled as a single
		/// byte.
		/// </summary>
		public static char SetProgramSearchRetsBlocks(int ch, [MarshalAs(UnmanagedType.LPWStr)] string blocks, [MarshalAs(UnmanagedType.LPWStr)] string blocksPos, bool end) {
			BlockSearchSerialize.s_70804 data = default(BlockSearchSerialize.s_70804);
			data.Init();
			data.ch_Data = ch;
			data.blocks_Data = blocks;
			data.blocksPos_Data = blocksPos;
			data.end_Data = end;
			if((VELRETORInternal.Interface.TransferData<BlockSearchSerialize.s_70804>(ref data) == false)) {
				return '\0';
			}
			return data.Return_Data;
		}
		
		/// <summary>
		/// SrchData is copied into the request, and copied back only when the transfer succeeds, so
		/// on failure the caller's struct keeps its earlier contents.
		/// </summary>
		public static byte GetProgramSearchMST(int ch, ref BlockSearch.ChSearchData SrchData) {
			BlockSearchSerialize.s_70805 data = default(BlockSearchSerialize.s_70805);
			data.Init();
			data.ch_Data = ch;
			data.SrchData_Data = SrchData;
			if((VELRETORInternal.Interface.TransferData<BlockSearchSerialize.s_70805>(ref data) == false)) {
				return 0;
			}
			SrchData = data.SrchData_Data;
			return data.Return_Data;
		}
		
		/// <summary>
		/// SpPhyIndex is sent alongside the channel; SpindleData follows the same copy-in,
		/// copy-back-on-success pattern as GetProgramSearchMST.
		/// </summary>
		public static byte GetProgramSearchSpindleData(int ch, int SpPhyIndex, ref BlockSearch.ChSearchSpData SpindleData) {
			BlockSearchSerialize.s_70806 data = default(BlockSearchSerialize.s_70806);
			data.Init();
			data.ch_Data = ch;
			data.SpPhyIndex_Data = SpPhyIndex;
			data.SpindleData_Data = SpindleData;
			if((VELRETORInternal.Interface.TransferData<BlockSearchSerialize.s_70806>(ref data) == false)) {
				return 0;
			}
			SpindleData = data.SpindleData_Data;
			return data.Return_Data;
		}
		
		/// <summary>
		/// Same pattern as GetProgramSearchMST: Remain is written back only after a successful
		/// transfer.
		/// </summary>
		public static byte GetProgramSearchRemainPath(int ch, ref BlockSearch.ChSearchRemainPath Remain) {
			BlockSearchSerialize.s_70807 data = default(BlockSearchSerialize.s_70807);
			data.Init();
			data.ch_Data = ch;
			data.Remain_Data = Remain;
			if((VELRETORInternal.Interface.TransferData<BlockSearchSerialize.s_70807>(ref data) == false)) {
				return 0;
			}
			Remain = data.Remain_Data;
			return data.Return_Data;
		}
		
		/// <summary>
		/// Only the channel, the item index and iLastToolChange go out. The four results are
		/// written to the ref parameters only after a successful transfer, and stay as passed in
		/// when 0 is returned for a failure.
		/// </summary>
		public static int GetProgramIntdData(int ch, int iItemIndex, bool iLastToolChange, ref string oFileName, ref int oFilePtrIntd, ref int oIntdLineLen, ref int oIterNum) {
			BlockSearchSerialize.s_70808 data = default(BlockSearchSerialize.s_70808);
			data.Init();
			data.ch_Data = ch;
			// These struct fields have no _Data suffix, unlike the other structs, but still sit in
			// the same header-then-data order.
			data.ItemIndex = iItemIndex;
			data.LastToolChange = iLastToolChange;
			if((VELRETORInternal.Interface.TransferData<BlockSearchSerialize.s_70808>(ref data) == false)) {
				return 0;
			}
			oFileName = data.FileName;
			oFilePtrIntd = data.FilePtrIntd;
			oIntdLineLen = data.IntdLineLen;
			oIterNum = data.IterNum;
			return data.Return_Data;
		}
		
		/// <summary>
		/// Sequential layout places every header directly before its data field in declaration
		/// order, so the buffer TransferData moves depends on that order; reordering, adding or
		/// removing a field changes it. CharSet.Unicode makes the inline string 260 UTF-16
		/// characters, which is the 520 bytes program_Head declares.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
		private struct s_70801 {
			
			public InterfaceConfig.sBuffData MethodID;
			
			public InterfaceConfig.sParData ch_Head;
			
			public int ch_Data;
			
			public InterfaceConfig.sParData aut_Head;
			
			public int aut_Data;
			
			public InterfaceConfig.sParData program_Head;
			
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=260)]public string program_Data;
			
			public InterfaceConfig.sParData charnumber_Head;
			
			public int charnumber_Data;
			
			public InterfaceConfig.sParData linelength_Head;
			
			public int linelength_Data;
			
			public InterfaceConfig.sParData iternumber_Head;
			
			public int iternumber_Data;
			
			public InterfaceConfig.sParData Return_Head;
			
			public int Return_Data;
			
			/// <summary>
			/// NumOfParams counts every header including the return one: ch, aut, program,
			/// charnumber, linelength, iternumber and Return make 7. Each int header declares 4
			/// bytes.
			/// </summary>
			public void Init() {
				this.MethodID.MethodID = BlockSearchSerialize.M_SetProgramSearch;
				this.MethodID.NumOfParams = ((byte)(7));
				this.ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				this.ch_Head.Length = ((ushort)(4));
				this.aut_Head.Dir = InterfaceConfig.eDataDir.d_in;
				this.aut_Head.Length = ((ushort)(4));
				this.program_Head.Dir = InterfaceConfig.eDataDir.d_in;
				this.program_Head.Length = ((ushort)(520));
				this.charnumber_Head.Dir = InterfaceConfig.eDataDir.d_in;
				this.charnumber_Head.Length = ((ushort)(4));
				this.linelength_Head.Dir = InterfaceConfig.eDataDir.d_in;
				this.linelength_Head.Length = ((ushort)(4));
				this.iternumber_Head.Dir = InterfaceConfig.eDataDir.d_in;
				this.iternumber_Head.Length = ((ushort)(4));
				this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				this.Return_Head.Length = ((ushort)(4));
				// Return_Data is already zero after default(); clearing it here keeps it zero
				// whatever the struct held before Init.
				this.Return_Data = 0;
			}
		}
		
		/// <summary>
		/// Same header-then-data pattern with four headers: ch, aut, searchstate (1 byte, the size
		/// of the sbyte) and Return.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
		private struct s_70802 {
			
			public InterfaceConfig.sBuffData MethodID;
			
			public InterfaceConfig.sParData ch_Head;
			
			public int ch_Data;
			
			public InterfaceConfig.sParData aut_Head;
			
			public int aut_Data;
			
			public InterfaceConfig.sParData searchstate_Head;
			
			public sbyte searchstate_Data;
			
			public InterfaceConfig.sParData Return_Head;
			
			public int Return_Data;
			
			public void Init() {
				this.MethodID.MethodID = BlockSearchSerialize.M_SetProgramSearchState;
				this.MethodID.NumOfParams = ((byte)(4));
				this.ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				this.ch_Head.Length = ((ushort)(4));
				this.aut_Head.Dir = InterfaceConfig.eDataDir.d_in;
				this.aut_Head.Length = ((ushort)(4));
				this.searchstate_Head.Dir = InterfaceConfig.eDataDir.d_in;
				this.searchstate_Head.Length = ((ushort)(1));
				this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				this.Return_Head.Length = ((ushort)(4));
				this.Return_Data = 0;
			}
		}
		
		/// <summary>
		/// Same layout and header values as s_70802, differing only in the method ID;
		/// searchstate_Data also carries the value read back by GetProgramSearchState.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
		private struct s_70803 {
			
			public InterfaceConfig.sBuffData MethodID;
			
			public InterfaceConfig.sParData ch_Head;
			
			public int ch_Data;
			
			public InterfaceConfig.sParData aut_Head;
			
			public int aut_Data;
			
			public InterfaceConfig.sParData searchstate_Head;
			
			public sbyte searchstate_Data;
			
			public InterfaceConfig.sParData Return_Head;
			
			public int Return_Data;
			
			public void Init() {
				this.MethodID.MethodID = BlockSearchSerialize.M_GetProgramSearchState;
				this.MethodID.NumOfParams = ((byte)(4));
				this.ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				this.ch_Head.Length = ((ushort)(4));
				this.aut_Head.Dir = InterfaceConfig.eDataDir.d_in;
				this.aut_Head.Length = ((ushort)(4));
				this.searchstate_Head.Dir = InterfaceConfig.eDataDir.d_in;
				this.searchstate_Head.Length = ((ushort)(1));
				this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				this.Return_Head.Length = ((ushort)(4));
				this.Return_Data = 0;
			}
		}
		
		/// <summary>
		/// Two 512-character inline strings: 512 UTF-16 characters give the 1024-byte lengths Init
		/// sets for blocks and blocksPos. end is marshalled as U1, one byte, matching end_Head.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
		private struct s_70804 {
			
			public InterfaceConfig.sBuffData MethodID;
			
			public InterfaceConfig.sParData ch_Head;
			
			public int ch_Data;
			
			public InterfaceConfig.sParData blocks_Head;
			
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=512)]public string blocks_Data;
			
			public InterfaceConfig.sParData blocksPos_Head;
			
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=512)]public string blocksPos_Data;
			
			public InterfaceConfig.sParData end_Head;
			
			[MarshalAs(UnmanagedType.U1)]public bool end_Data;
			
			public InterfaceConfig.sParData Return_Head;
			
			public char Return_Data;
			
			public void Init() {
				this.MethodID.MethodID = BlockSearchSerialize.M_SetProgramSearchRetsBlocks;
				// Five headers: ch, blocks, blocksPos, end and Return, with 1 byte declared for
				// the char result.
				this.MethodID.NumOfParams = ((byte)(5));
				this.ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				this.ch_Head.Length = ((ushort)(4));
				this.blocks_Head.Dir = InterfaceConfig.eDataDir.d_in;
				this.blocks_Head.Length = ((ushort)(1024));
				this.blocksPos_Head.Dir = InterfaceConfig.eDataDir.d_in;
				this.blocksPos_Head.Length = ((ushort)(1024));
				this.end_Head.Dir = InterfaceConfig.eDataDir.d_in;
				this.end_Head.Length = ((ushort)(1));
				this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				this.Return_Head.Length = ((ushort)(1));
				this.Return_Data = '\0';
			}
		}
		
		/// <summary>
		/// Carries a channel int and a BlockSearch.ChSearchData value inline. Across these structs
		/// each Length equals its field's byte size (4 for int, 1 for sbyte and U1 bool, 520 for
		/// 260 UTF-16 characters), and the ChSearchData length follows the same rule.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
		private struct s_70805 {
			
			public InterfaceConfig.sBuffData MethodID;
			
			public InterfaceConfig.sParData ch_Head;
			
			public int ch_Data;
			
			public InterfaceConfig.sParData SrchData_Head;
			
			public BlockSearch.ChSearchData SrchData_Data;
			
			public InterfaceConfig.sParData Return_Head;
			
			public byte Return_Data;
			
			public void Init() {
				this.MethodID.MethodID = BlockSearchSerialize.M_GetProgramSearchMST;
				// Three headers: ch, SrchData and Return, with 1 byte declared for the byte
				// result.
				this.MethodID.NumOfParams = ((byte)(3));
				this.ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				this.ch_Head.Length = ((ushort)(4));
				this.SrchData_Head.Dir = InterfaceConfig.eDataDir.d_in;
				this.SrchData_Head.Length = ((ushort)(145));
				this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				this.Return_Head.Length = ((ushort)(1));
				this.Return_Data = 0;
			}
		}
		
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
		private struct s_70806 {
			
			public InterfaceConfig.sBuffData MethodID;
			
			public InterfaceConfig.sParData ch_Head;
			
			public int ch_Data;
			
			public InterfaceConfig.sParData SpPhyIndex_Head;
			
			public int SpPhyIndex_Data;
			
			public InterfaceConfig.sParData SpindleData_Head;
			
			public BlockSearch.ChSearchSpData SpindleData_Data;
			
			public InterfaceConfig.sParData Return_Head;
			
			public byte Return_Data;
			
			public void Init() {
				this.MethodID.MethodID = BlockSearchSerialize.M_GetProgramSearchSpindleData;
				// Four headers: ch, SpPhyIndex, SpindleData and Return.
				this.MethodID.NumOfParams = ((byte)(4));
				this.ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				this.ch_Head.Length = ((ushort)(4));
				this.SpPhyIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
				this.SpPhyIndex_Head.Length = ((ushort)(4));
				this.SpindleData_Head.Dir = InterfaceConfig.eDataDir.d_in;
				this.SpindleData_Head.Length = ((ushort)(21));
				this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				this.Return_Head.Length = ((ushort)(1));
				this.Return_Data = 0;
			}
		}
		
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
		private struct s_70807 {
			
			public InterfaceConfig.sBuffData MethodID;
			
			public InterfaceConfig.sParData ch_Head;
			
			public int ch_Data;
			
			public InterfaceConfig.sParData Remain_Head;
			
			public BlockSearch.ChSearchRemainPath Remain_Data;
			
			public InterfaceConfig.sParData Return_Head;
			
			public byte Return_Data;
			
			public void Init() {
				this.MethodID.MethodID = BlockSearchSerialize.M_GetProgramSearchRemainPath;
				// Three headers: ch, Remain and Return.
				this.MethodID.NumOfParams = ((byte)(3));
				this.ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				this.ch_Head.Length = ((ushort)(4));
				this.Remain_Head.Dir = InterfaceConfig.eDataDir.d_in;
				this.Remain_Head.Length = ((ushort)(128));
				this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				this.Return_Head.Length = ((ushort)(1));
				this.Return_Data = 0;
			}
		}
		
		/// <summary>
		/// Two inputs come before the outputs and the LastToolChange input comes after them, so
		/// field position does not show direction; each header's Dir does. LastToolChange_Head is
		/// private but is still laid out in sequence, because marshalling includes private fields.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
		private struct s_70808 {
			
			public InterfaceConfig.sBuffData MethodID;
			
			public InterfaceConfig.sParData ch_Head;
			
			public int ch_Data;
			
			public InterfaceConfig.sParData ItemIndex_Head;
			
			public int ItemIndex;
			
			public InterfaceConfig.sParData FileName_Head;
			
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=260)]public string FileName;
			
			public InterfaceConfig.sParData FilePtrIntd_Head;
			
			public int FilePtrIntd;
			
			public InterfaceConfig.sParData IntdLineLen_Head;
			
			public int IntdLineLen;
			
			public InterfaceConfig.sParData IterNum_Head;
			
			public int IterNum;
			
			private InterfaceConfig.sParData LastToolChange_Head;
			
			[MarshalAs(UnmanagedType.U1)]public bool LastToolChange;
			
			public InterfaceConfig.sParData Return_Head;
			
			public int Return_Data;
			
			public void Init() {
				this.MethodID.MethodID = BlockSearchSerialize.M_GetProgramIntdData;
				// Eight headers: ch, ItemIndex, FileName, FilePtrIntd, IntdLineLen, IterNum,
				// LastToolChange and Return. The four d_out headers mark the values
				// GetProgramIntdData copies back.
				this.MethodID.NumOfParams = ((byte)(8));
				this.ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				this.ch_Head.Length = ((ushort)(4));
				this.ItemIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
				this.ItemIndex_Head.Length = ((ushort)(4));
				this.FileName_Head.Dir = InterfaceConfig.eDataDir.d_out;
				this.FileName_Head.Length = ((ushort)(520));
				this.FilePtrIntd_Head.Dir = InterfaceConfig.eDataDir.d_out;
				this.FilePtrIntd_Head.Length = ((ushort)(4));
				this.IntdLineLen_Head.Dir = InterfaceConfig.eDataDir.d_out;
				this.IntdLineLen_Head.Length = ((ushort)(4));
				this.IterNum_Head.Dir = InterfaceConfig.eDataDir.d_out;
				this.IterNum_Head.Length = ((ushort)(4));
				this.LastToolChange_Head.Dir = InterfaceConfig.eDataDir.d_in;
				this.LastToolChange_Head.Length = ((ushort)(1));
				this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				this.Return_Head.Length = ((ushort)(4));
				this.Return_Data = 0;
			}
		}
	}
}
