/*
 * Sends each position query as a sequential-layout record to VELRETORInternal.Interface and copies
 * the answer back out of the same record. The record starts with a method ID and parameter count
 * and then holds each parameter's direction/length head followed by its value. Each method creates
 * its record, calls Init to fill the ID and heads, writes the inputs, transfers the record by ref,
 * and then copies the out fields and Return_Data back. Init must run before the transfer because
 * it writes the heads that describe the byte layout. When a transfer fails, the method returns a
 * fixed fallback value (0, false, 0xFF, -1 or null) and leaves the ref arguments untouched.
 */
namespace AlnoTo.Direct.Channel
{
	using System;

	internal class PositionsSerialize
	{
		/// <summary>
		/// Method IDs that each record's Init writes into its header; every record type is named
		/// after the ID it sends, for example s_70202 sends M_GetAxisNumber.
		/// </summary>
		private static uint M_GetAxisNumber = 70202U;

		private static uint M_GetAxisProp = 70203U;

		private static uint M_GetAxisChange = 70204U;

		private static uint M_GetTouchPosition = 70205U;

		private static uint M_GetPolarAxisIndex = 70206U;

		private static uint M_GetCylindricalAxisIndex = 70207U;

		private static uint M_GetBasicRotationInfo = 70208U;

		private static uint M_GetAxisPosition = 70209U;

		private static uint M_GetRobotCalcCommand = 70210U;

		private static uint M_Calc5DCommand = 70211U;

		/// <summary>
		/// A failed transfer returns 0, the same value Init presets in Return_Data, so a count of
		/// zero and a failed call give the same result.
		/// </summary>
		public static int GetAxisNumber(int ch)
		{
			PositionsSerialize.s_70202 s_ = new PositionsSerialize.s_70202(); s_.Init();

			//send data structure
			s_.ch_Data = ch;

			// transfer call to PLC interface
			if(!VELRETORInternal.Interface.TransferData(ref s_)) return 0;

			//receive via structure
			return s_.Return_Data;
		}

		/// <summary>
		/// phys and physOrigin are copied into the record although their heads are marked d_out;
		/// they are overwritten only when the transfer succeeds.
		/// </summary>
		public static bool GetAxisProp(int ch, int Ax, ref int phys, ref int physOrigin)
		{
			PositionsSerialize.s_70203 s_ = new PositionsSerialize.s_70203(); s_.Init();

			//send data structure
			s_.ch_Data = ch;
			s_.Ax_Data = Ax;
			s_.phys_Data = phys;
			s_.physOr_Data = physOrigin;

			// transfer call to PLC interface
			if(!VELRETORInternal.Interface.TransferData(ref s_)) return false;

			//receive via structure
			phys = s_.phys_Data;
			physOrigin = s_.physOr_Data;
			return s_.Return_Data;
		}

		/// <summary>
		/// Goes through TransferStatusData instead of TransferData, as the batched GetAxisPosition
		/// overload does.
		/// </summary>
		public static bool GetAxisChange(int ch)
		{
			PositionsSerialize.s_70204 s_ = new PositionsSerialize.s_70204(); s_.Init();

			//send data structure
			s_.ch_Data = ch;

			// transfer call to PLC interface
			if(!VELRETORInternal.Interface.TransferStatusData(ref s_)) return false;

			//receive via structure
			return s_.Return_Data;
		}

		/// <summary>
		/// ch, ax and iSlant are inputs; dir and val are out parameters that change only after a
		/// successful transfer, and a failure returns false.
		/// </summary>
		public static bool GetTouchPosition(int ch, int ax, bool iSlant, ref bool dir, ref double val)
		{
			PositionsSerialize.s_70205 s_ = new PositionsSerialize.s_70205(); s_.Init();

			//send data structure
			s_.ch_Data = ch;
			s_.ax_Data = ax;
			s_.Slant_Data = iSlant;
			s_.dir_Data = dir;
			s_.val_Data = val;

			// transfer call to PLC interface
			if(!VELRETORInternal.Interface.TransferData(ref s_)) return false;

			//receive via structure
			dir = s_.dir_Data;
			val = s_.val_Data;
			return s_.Return_Data;
		}

		/// <summary>
		/// Returns 0 on a failed transfer, and ax1/ax2 keep the caller's values.
		/// </summary>
		public static byte GetPolarAxisIndex(int ch, ref int ax1, ref int ax2)
		{
			PositionsSerialize.s_70206 s_ = new PositionsSerialize.s_70206(); s_.Init();

			//send data structure
			s_.ch_Data = ch;
			s_.ax1_Data = ax1;
			s_.ax2_Data = ax2;

			// transfer call to PLC interface
			if(!VELRETORInternal.Interface.TransferData(ref s_)) return 0;

			//receive via structure
			ax1 = s_.ax1_Data;
			ax2 = s_.ax2_Data;
			return s_.Return_Data;
		}

		/// <summary>
		/// A failed transfer returns 0xFF, while Init presets 0, so 0xFF comes back only from a
		/// failure or from the receiver itself.
		/// </summary>
		public static byte GetCylindricalAxisIndex(int ch, ref double cylSize, ref int ax1, ref int ax2)
		{
			PositionsSerialize.s_70207 s_ = new PositionsSerialize.s_70207(); s_.Init();

			//send data structure
			s_.ch_Data = ch;
			s_.cylSize_Data = cylSize;
			s_.ax1_Data = ax1;
			s_.ax2_Data = ax2;

			// transfer call to PLC interface
			if(!VELRETORInternal.Interface.TransferData(ref s_)) return 0xFF;

			//receive via structure
			ax1 = s_.ax1_Data;
			ax2 = s_.ax2_Data;
			cylSize = s_.cylSize_Data;
			return s_.Return_Data;
		}

		public static bool GetBasicRotationInfo(int ch, ref double rotVal, ref int ax1, ref int ax2)
		{
			PositionsSerialize.s_70208 s_ = new PositionsSerialize.s_70208(); s_.Init();

			//send data structure
			s_.ch_Data = ch;
			s_.rotVal_Data = rotVal;
			s_.ax1_Data = ax1;
			s_.ax2_Data = ax2;

			// transfer call to PLC interface
			if(!VELRETORInternal.Interface.TransferData(ref s_)) return false;

			//receive via structure
			ax1 = s_.ax1_Data;
			ax2 = s_.ax2_Data;
			rotVal = s_.rotVal_Data;
			return s_.Return_Data;
		}

		/// <summary>
		/// AxAllDat is not filled before the transfer, so default values go out in that slot. A
		/// failure returns -1 and leaves oAxPositions as it was.
		/// </summary>
		public static int GetAxisPosition(int iChIdx, int iAxIdx, ref Positions.sAxisData oAxPositions)
		{
			PositionsSerialize.s_70209 s_ = new PositionsSerialize.s_70209(); s_.Init();

			//send data structure
			s_.ChIdx_Data = iChIdx;
			s_.AxisIdx_Data = iAxIdx;

			// transfer call to PLC interface
			if(!VELRETORInternal.Interface.TransferData(ref s_)) return -1;

			//receive via structure
			oAxPositions = s_.AxAllDat;
			return s_.Return_Data;
		}

		/// <summary>
		/// Batches several axis queries into one transfer. count is the shortest of the three input
		/// arrays: for example, lengths 3, 5 and 4 give 3 slots. iAxIdx[i] indexes oAxPositions and
		/// oAxStateChanged directly, so each non-negative value must be below both lengths. A
		/// negative axis index still sends a query but skips reading and storing data.
		/// </summary>
		public static int[] GetAxisPosition(int[] iChIdx, int[] iAxIdx, ref Positions.sAxisData[] oAxPositions, ref bool[] oAxStateChanged)
		{
			// streamline function calls
			int count = Math.Min(iChIdx.Length, Math.Min(iAxIdx.Length, oAxPositions.Length));
			// Elements start as default structs, so each one needs its own Init before its fields
			// are set.
			PositionsSerialize.s_70209[] s_s = new PositionsSerialize.s_70209[count];
			for(int i = 0; i < count; ++i)
			{
				s_s[i].Init();
				s_s[i].ChIdx_Data = iChIdx[i];
				s_s[i].AxisIdx_Data = iAxIdx[i];
				// Seeds the slot with the caller's current data for that axis.
				if(iAxIdx[i] >= 0) s_s[i].AxAllDat = oAxPositions[iAxIdx[i]];
			}

			// transfer call to PLC interface
			if(!VELRETORInternal.Interface.TransferStatusData(ref s_s)) return null;

			//receive via structure
			int[] ret = new int[count];
			// Reached only after a successful transfer; a failure returns null and leaves both
			// caller arrays unchanged.
			for(int i = 0; i < count; ++i)
			{
				if(iAxIdx[i] >= 0)
				{
					// sAxisDesc has no != operator, so both sides convert implicitly to uint and
					// the raw bit fields are compared. Flags are only ever set to true here, so
					// the caller has to clear them between calls.
					if(oAxPositions[iAxIdx[i]].AxPosSt != s_s[i].AxAllDat.AxPosSt)
						oAxStateChanged[iAxIdx[i]] = true;

					// Must come after the comparison; if the old value were overwritten first, the
					// state would always compare equal.
					oAxPositions[iAxIdx[i]] = s_s[i].AxAllDat;
				}
				// Every slot gets a return code, including slots with a negative axis index.
				ret[i] = s_s[i].Return_Data;
			}
			return ret;
		}

		/// <summary>
		/// Only the first ArrayLen entries carry caller data. For example, 8 inputs copy 6 and send
		/// ArrayLen 6, while a null iArray sends ArrayLen 0 with six default coord6 entries.
		/// </summary>
		public static int RobotCalcCommand(int iChIdx, Positions.eRobCmd iCmd, Positions.coord6[] iArray, ref Positions.coord6 oCoord)
		{
			PositionsSerialize.s_70210 s_ = new PositionsSerialize.s_70210(); s_.Init();

			//send data structure
			s_.ChIdx_Data = iChIdx;
			s_.Command_Data = iCmd;
			s_.ArrayLen_Data = 0;
			// Allocated at the six entries declared by SizeConst so that the fixed-size block can
			// be marshalled even when fewer inputs are given.
			s_.DataArray_Data = new Positions.coord6[6];
			if(iArray != null)
			{
				s_.ArrayLen_Data = Math.Min(s_.DataArray_Data.Length, iArray.Length);
				Array.Copy(iArray, s_.DataArray_Data, s_.ArrayLen_Data);
			}

			// transfer call to PLC interface
			if(!VELRETORInternal.Interface.TransferData(ref s_)) return -1;

			//receive via structure
			oCoord = s_.OutData_Data;
			return s_.Return_Data;
		}

		/// <summary>
		/// InData and OutData are allocated at their SizeConst sizes, 8 and 12. With a null iArray,
		/// InArrayLen stays 0 from the default struct. The ref oCoord is never reassigned: up to
		/// min(oCoord.Length, 12) values are copied into the caller's array, and a null oCoord
		/// receives nothing while the return code is still passed back.
		/// </summary>
		public static int Calc5DCommand(int iChIdx, Positions.e5DCmd iCmd, double[] iArray, ref double[] oCoord)
		{
			PositionsSerialize.s_70211 s_ = new PositionsSerialize.s_70211(); s_.Init();

			//send data structure
			s_.ChIdx_Data = iChIdx;
			s_.Command_Data = iCmd;
			s_.InData = new double[8];
			s_.OutData = new double[12];
			if(iArray != null)
			{
				s_.InArrayLen_Data = Math.Min(s_.InData.Length, iArray.Length);
				Array.Copy(iArray, s_.InData, s_.InArrayLen_Data);
			}

			// transfer call to PLC interface
			if(!VELRETORInternal.Interface.TransferData(ref s_)) return -1;

			//receive via structure
			if(oCoord != null) Array.Copy(s_.OutData, oCoord, Math.Min(oCoord.Length, s_.OutData.Length));
			return s_.Return_Data;
		}

		/// <summary>
		/// InArrayLen is SizeOf(sAngleCalcInp)/8, which is 32/8 = 4 for four doubles.
		/// valuesPerCoord is computed the same way for sAngleCalcOut, also 4, so element i reads
		/// OutData[4i..4i+3]: element 2 reads 8..11, and a fourth element would index past the
		/// twelve values. Element 0 is measured, so oCoords must be non-empty.
		/// </summary>
		public static int Calc5DCommand(int iChIdx, Positions.e5DCmd iCmd, Positions.sAngleCalcInp iData, ref Positions.sAngleCalcOut[] oCoords)
		{
			PositionsSerialize.s_70211 s_ = new PositionsSerialize.s_70211(); s_.Init();

			//send data structure
			s_.ChIdx_Data = iChIdx;
			s_.Command_Data = iCmd;
			s_.InData = new double[8];
			s_.OutData = new double[12];
			s_.InArrayLen_Data = System.Runtime.InteropServices.Marshal.SizeOf(iData) / 8;
			s_.InData[0] = iData.Fi1;
			s_.InData[1] = iData.Fi2;
			s_.InData[2] = iData.DivFi1;
			s_.InData[3] = iData.DivFi2;

			// transfer call to PLC interface
			if(!VELRETORInternal.Interface.TransferData(ref s_)) return -1;

			//receive via structure
			int valuesPerCoord = System.Runtime.InteropServices.Marshal.SizeOf(oCoords[0]) / 8;
			for(int i = 0; i < oCoords.Length; ++i)
			{
				oCoords[i].Fi1 = s_.OutData[valuesPerCoord * i + 0];
				oCoords[i].Fi2 = s_.OutData[valuesPerCoord * i + 1];
				oCoords[i].ErrFi1 = s_.OutData[valuesPerCoord * i + 2];
				oCoords[i].ErrFi2 = s_.OutData[valuesPerCoord * i + 3];
			}
			return s_.Return_Data;
		}


		// Nested Types

		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet=System.Runtime.InteropServices.CharSet.Unicode)]
		private struct s_70202
		{
			/// <summary>
			/// The field order is the wire layout: the method header, then a head plus value for
			/// each parameter, then the return slot. Reordering or inserting fields changes the
			/// bytes sent.
			/// </summary>
			public InterfaceConfig.sBuffData MethodID;
			public InterfaceConfig.sParData ch_Head;
			public int ch_Data;
			public InterfaceConfig.sParData Return_Head;
			public int Return_Data;

			/// <summary>
			/// NumOfParams counts the return slot too, so ch plus return gives 2. Each head's
			/// Length is the byte size of the value that follows it (4 for int).
			/// </summary>
			public void Init()
			{
				this.MethodID.MethodID = M_GetAxisNumber;
				this.MethodID.NumOfParams = 2;
				ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ch_Head.Length = 4;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 4;

				// init return value(s)
				Return_Data = 0;
			}
		}

		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet=System.Runtime.InteropServices.CharSet.Unicode)]
		private struct s_70203
		{
			public InterfaceConfig.sBuffData MethodID;
			public InterfaceConfig.sParData ch_Head;
			public int ch_Data;
			public InterfaceConfig.sParData Ax_Head;
			public int Ax_Data;
			public InterfaceConfig.sParData phys_Head;
			public int phys_Data;
			public InterfaceConfig.sParData physOr_Head;
			public int physOr_Data;
			public InterfaceConfig.sParData Return_Head;
			/// <summary>
			/// U1 marshals the bool as one byte, which matches Return_Head.Length 1; the default
			/// bool marshalling would take four bytes.
			/// </summary>
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			public bool Return_Data;

			public void Init()
			{
				this.MethodID.MethodID = M_GetAxisProp;
				// Five parameters: ch, Ax, phys, physOr and the return.
				this.MethodID.NumOfParams = 5;
				ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ch_Head.Length = 4;
				Ax_Head.Dir = InterfaceConfig.eDataDir.d_in;
				Ax_Head.Length = 4;
				phys_Head.Dir = InterfaceConfig.eDataDir.d_out;
				phys_Head.Length = 4;
				physOr_Head.Dir = InterfaceConfig.eDataDir.d_out;
				physOr_Head.Length = 4;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;

				// init return value(s)
				Return_Data = false;
			}
		}

		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet=System.Runtime.InteropServices.CharSet.Unicode)]
		private struct s_70204
		{
			public InterfaceConfig.sBuffData MethodID;
			public InterfaceConfig.sParData ch_Head;
			public int ch_Data;
			public InterfaceConfig.sParData Return_Head;
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			public bool Return_Data;

			public void Init()
			{
				this.MethodID.MethodID = M_GetAxisChange;
				this.MethodID.NumOfParams = 2;
				ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ch_Head.Length = 4;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;

				// init return value(s)
				Return_Data = false;
			}
		}

		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet=System.Runtime.InteropServices.CharSet.Unicode)]
		private struct s_70205
		{
			public InterfaceConfig.sBuffData MethodID;
			public InterfaceConfig.sParData ch_Head;
			public int ch_Data;
			public InterfaceConfig.sParData ax_Head;
			public int ax_Data;
			public InterfaceConfig.sParData Slant_Head;
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			public bool Slant_Data;
			public InterfaceConfig.sParData dir_Head;
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			public bool dir_Data;
			public InterfaceConfig.sParData val_Head;
			public double val_Data;
			public InterfaceConfig.sParData Return_Head;
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			public bool Return_Data;

			public void Init()
			{
				this.MethodID.MethodID = M_GetTouchPosition;
				// Six parameters: ch, ax, Slant, dir, val and the return; the bools are one byte
				// each and val is an 8-byte double.
				this.MethodID.NumOfParams = 6;
				ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ch_Head.Length = 4;
				ax_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ax_Head.Length = 4;
				Slant_Head.Dir = InterfaceConfig.eDataDir.d_in;
				Slant_Head.Length = 1;
				dir_Head.Dir = InterfaceConfig.eDataDir.d_out;
				dir_Head.Length = 1;
				val_Head.Dir = InterfaceConfig.eDataDir.d_out;
				val_Head.Length = 8;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;

				// init return value(s)
				Return_Data = false;
			}
		}

		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet=System.Runtime.InteropServices.CharSet.Unicode)]
		private struct s_70206
		{
			public InterfaceConfig.sBuffData MethodID;
			public InterfaceConfig.sParData ch_Head;
			public int ch_Data;
			public InterfaceConfig.sParData ax1_Head;
			public int ax1_Data;
			public InterfaceConfig.sParData ax2_Head;
			public int ax2_Data;
			public InterfaceConfig.sParData Return_Head;
			/// <summary>
			/// The byte return needs no MarshalAs and has a head length of 1.
			/// </summary>
			public byte Return_Data;

			public void Init()
			{
				this.MethodID.MethodID = M_GetPolarAxisIndex;
				this.MethodID.NumOfParams = 4;
				ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ch_Head.Length = 4;
				ax1_Head.Dir = InterfaceConfig.eDataDir.d_out;
				ax1_Head.Length = 4;
				ax2_Head.Dir = InterfaceConfig.eDataDir.d_out;
				ax2_Head.Length = 4;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;

				// init return value(s)
				Return_Data = 0x0;
			}
		}

		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet=System.Runtime.InteropServices.CharSet.Unicode)]
		private struct s_70207
		{
			public InterfaceConfig.sBuffData MethodID;
			public InterfaceConfig.sParData ch_Head;
			public int ch_Data;
			public InterfaceConfig.sParData cylSize_Head;
			public double cylSize_Data;
			public InterfaceConfig.sParData ax1_Head;
			public int ax1_Data;
			public InterfaceConfig.sParData ax2_Head;
			public int ax2_Data;
			public InterfaceConfig.sParData Return_Head;
			public byte Return_Data;

			public void Init()
			{
				this.MethodID.MethodID = M_GetCylindricalAxisIndex;
				this.MethodID.NumOfParams = 5;
				ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ch_Head.Length = 4;
				// cylSize is sent with a d_out head, although the caller's value is also copied
				// into the record before the transfer.
				cylSize_Head.Dir = InterfaceConfig.eDataDir.d_out;
				cylSize_Head.Length = 8;
				ax1_Head.Dir = InterfaceConfig.eDataDir.d_out;
				ax1_Head.Length = 4;
				ax2_Head.Dir = InterfaceConfig.eDataDir.d_out;
				ax2_Head.Length = 4;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;

				// init return value(s)
				Return_Data = 0x0;
			}
		}

		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet=System.Runtime.InteropServices.CharSet.Unicode)]
		private struct s_70208
		{
			public InterfaceConfig.sBuffData MethodID;
			public InterfaceConfig.sParData ch_Head;
			public int ch_Data;
			public InterfaceConfig.sParData rotVal_Head;
			public double rotVal_Data;
			public InterfaceConfig.sParData ax1_Head;
			public int ax1_Data;
			public InterfaceConfig.sParData ax2_Head;
			public int ax2_Data;
			public InterfaceConfig.sParData Return_Head;
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			public bool Return_Data;

			public void Init()
			{
				this.MethodID.MethodID = M_GetBasicRotationInfo;
				this.MethodID.NumOfParams = 5;
				ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ch_Head.Length = 4;
				rotVal_Head.Dir = InterfaceConfig.eDataDir.d_out;
				rotVal_Head.Length = 8;
				ax1_Head.Dir = InterfaceConfig.eDataDir.d_out;
				ax1_Head.Length = 4;
				ax2_Head.Dir = InterfaceConfig.eDataDir.d_out;
				ax2_Head.Length = 4;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;

				// init return value(s)
				Return_Data = false;
			}
		}

		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet=System.Runtime.InteropServices.CharSet.Unicode)]
		private struct s_70209
		{
			public InterfaceConfig.sBuffData MethodID;
			public InterfaceConfig.sParData ChIdx_Head;
			public int ChIdx_Data;
			public InterfaceConfig.sParData AxisIdx_Head;
			public int AxisIdx_Data;
			public InterfaceConfig.sParData AxAllDat_Head;
			public Positions.sAxisData AxAllDat;
			public InterfaceConfig.sParData Return_Head;
			public int Return_Data;

			public void Init()
			{
				this.MethodID.MethodID = M_GetAxisPosition;
				// Four parameters: ChIdx, AxisIdx, AxAllDat and the return. AxAllDat's length
				// comes from the constant sAxisData.Sizeof, 209, and is not measured.
				this.MethodID.NumOfParams = 4;
				ChIdx_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ChIdx_Head.Length = 4;
				AxisIdx_Head.Dir = InterfaceConfig.eDataDir.d_in;
				AxisIdx_Head.Length = 4;
				AxAllDat_Head.Dir = InterfaceConfig.eDataDir.d_out;
				AxAllDat_Head.Length = AxAllDat.Sizeof;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				// Return_Data is preset to -1, the same value the single-axis method returns on a
				// failed transfer.
				Return_Head.Length = 4;

				// init return value(s)
				Return_Data = -1;
			}
		}

		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet=System.Runtime.InteropServices.CharSet.Unicode)]
		private struct s_70210
		{
			public InterfaceConfig.sBuffData MethodID;
			public InterfaceConfig.sParData ChIdx_Head;
			public int ChIdx_Data;
			public InterfaceConfig.sParData Command_Head;
			public Positions.eRobCmd Command_Data;
			public InterfaceConfig.sParData ArrayLen_Head;
			public int ArrayLen_Data;
			public InterfaceConfig.sParData DataArray_Head;
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=6)]
			public Positions.coord6[] DataArray_Data;
			public InterfaceConfig.sParData OutData_Head;
			public Positions.coord6 OutData_Data;
			public InterfaceConfig.sParData Return_Head;
			public int Return_Data;

			public void Init()
			{
				this.MethodID.MethodID = M_GetRobotCalcCommand;
				this.MethodID.NumOfParams = 6;
				ChIdx_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ChIdx_Head.Length = 4;
				Command_Head.Dir = InterfaceConfig.eDataDir.d_in;
				Command_Head.Length = 4;
				ArrayLen_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ArrayLen_Head.Length = 4;
				DataArray_Head.Dir = InterfaceConfig.eDataDir.d_in;
				// 288 bytes = 6 coord6 entries × 6 doubles × 8 bytes.
				DataArray_Head.Length = 288;
				OutData_Head.Dir = InterfaceConfig.eDataDir.d_out;
				// 48 bytes = one coord6 of 6 doubles × 8 bytes.
				OutData_Head.Length = 48;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 4;

				// init return value(s)
				Return_Data = -1;
			}
		}

		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet=System.Runtime.InteropServices.CharSet.Unicode)]
		private struct s_70211
		{
			/// <summary>
			/// Unlike the other records, this one has no per-parameter heads, so the values follow
			/// the method header directly. Both arrays are null after Init, so callers must
			/// allocate InData at 8 and OutData at 12 before the transfer.
			/// </summary>
			public InterfaceConfig.sBuffData MethodID;
			public int ChIdx_Data;
			public Positions.e5DCmd Command_Data;
			public int InArrayLen_Data;
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=8)]
			public double[] InData;
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=12)]
			public double[] OutData;
			public int Return_Data;

			public void Init()
			{
				this.MethodID.MethodID = M_Calc5DCommand;
				// Six parameters are counted (ChIdx, Command, InArrayLen, InData, OutData and the
				// return) even though no heads describe them.
				this.MethodID.NumOfParams = 6;

				// init return value(s)
				Return_Data = -1;
			}
		}
	}
}
