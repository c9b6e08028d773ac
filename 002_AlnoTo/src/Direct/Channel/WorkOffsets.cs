/*
 * Reads and writes work offsets, their rotation values and comments, and handles table-level load
 * errors and table initialisation. Each request is packed into a fixed-layout struct and handed to
 * VELRETORInternal.Interface. WorkOffsets is the public face and forwards each call unchanged to
 * WorkOffsetsSerialize. For each operation the serializer builds the matching struct, calls Init
 * to stamp the method ID and headers, fills the input fields and transfers the struct by ref. It
 * then copies the output fields back into the ref parameters. A failed transfer yields -1 for most
 * calls and 0 for the load-error and table-init calls; otherwise the struct's Return_Data is
 * returned.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Channel
{
    /// <summary>
    /// Offset and comment calls take offsetIndex first. Rotate adds PlaneIndex before ChIndex, and
    /// Get_Offset and Set_Offset take no channel index at all.
    /// </summary>
    public class WorkOffsets
    {
		public static int Get_Offset(int offsetIndex, int AxIndex, ref double Value)
		{
			return WorkOffsetsSerialize.GetWorkOffset_Offset(offsetIndex, AxIndex, ref Value);
		}

		public static int Set_Offset(int offsetIndex, int AxIndex, double Value)
		{
			return WorkOffsetsSerialize.SetWorkOffset_Offset(offsetIndex, AxIndex, Value);
		}

		public static int Get_Rotate(int offsetIndex, int PlaneIndex, int ChIndex, ref double Value)
		{
			return WorkOffsetsSerialize.GetWorkOffset_Rotate(offsetIndex, PlaneIndex, ChIndex, ref Value);
		}

		public static int Set_Rotate(int offsetIndex, int PlaneIndex, int ChIndex, double Value)
		{
			return WorkOffsetsSerialize.SetWorkOffset_Rotate(offsetIndex, PlaneIndex, ChIndex, Value);
		}

		public static int Get_Comment(int offsetIndex, int ChIndex, ref string Value)
		{
			return WorkOffsetsSerialize.GetWorkOffset_Comment(offsetIndex, ChIndex, ref Value);
		}

		public static int Set_Comment(int offsetIndex, int ChIndex, [MarshalAs(UnmanagedType.LPWStr)]string Value)
		{
			return WorkOffsetsSerialize.SetWorkOffset_Comment(offsetIndex, ChIndex, Value);
		}

		/// <summary>
		/// The arrays' incoming contents are not sent. The serializer replaces each ref with the
		/// array read back from its transfer struct.
		/// </summary>
		public static int Get_LoadErrors(ref UInt64[] oReadErrAx, ref UInt64[] oWriteErrAx, ref UInt64[] oReadErrRC, ref UInt64[] oWriteErrRC, int iArrayLen)
		{
			return WorkOffsetsSerialize.GetWorkOffset_LoadErrors(ref oReadErrAx, ref oWriteErrAx, ref oReadErrRC, ref oWriteErrRC, iArrayLen);
		}

		/// <summary>
		/// Returns UInt32, unlike the other calls, and gives 0 when the transfer fails.
		/// </summary>
		public static UInt32 Set_InitTable(string iDataFileName, string iCommentFileName)
		{
			return WorkOffsetsSerialize.SetWorkOffset_InitTable(iDataFileName, iCommentFileName);
		}

		/// <summary>
		/// On success, oValue holds the struct's 32-slot offset array, oRotateVal its 3-slot
		/// rotation array and oComment the string from its 64-character field.
		/// </summary>
		public static int Get_All(int offsetIndex, int ChIndex, ref double[] oValue, ref double[] oRotateVal, ref string oComment)
		{
            return WorkOffsetsSerialize.GetWorkOffset_All(offsetIndex, ChIndex, ref oValue, ref oRotateVal, ref oComment);
		}

    }
    
    /// <summary>
    /// Each public method pairs with one private struct whose name carries the same numeral as its
    /// M_ field. That struct's Init writes the M_ field into MethodID.
    /// </summary>
    internal class WorkOffsetsSerialize
    {
        /// <summary>
        /// Method IDs written into MethodID.MethodID by the struct Init methods; each struct reads
        /// only its own field.
        /// </summary>
        private static UInt32 M_GetWorkOffset_Offset = 71101;
        private static UInt32 M_SetWorkOffset_Offset = 71102;
        private static UInt32 M_GetWorkOffset_Rotate = 71103;
        private static UInt32 M_SetWorkOffset_Rotate = 71104;
        private static UInt32 M_GetWorkOffset_Comment = 71105;
        private static UInt32 M_SetWorkOffset_Comment = 71106;
        private static UInt32 M_GetWorkOffset_LoadErrors = 71107;
        private static UInt32 M_SetWorkOffset_InitTable = 71108;
        private static UInt32 M_GetWorkOffset_All = 71109;


		/// <summary>
		/// Sequential layout keeps the fields in declaration order. So MethodID comes first, and
		/// each parameter travels as an sParData header followed directly by its data.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct s_71101
		{
			public InterfaceConfig.sBuffData MethodID;

            //**********************************
            //    Parameter 1 : offsetIndex
            public InterfaceConfig.sParData offsetIndex_Head;
            public Int32 offsetIndex_Data;
            //    Parameter 2 : AxIndex
            public InterfaceConfig.sParData AxIndex_Head;
            public Int32 AxIndex_Data;
            //    Parameter 3 : Value
            public InterfaceConfig.sParData Value_Head;
            public double Value_Data;
            //    Return Value
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {

                this.MethodID.MethodID = WorkOffsetsSerialize.M_GetWorkOffset_Offset;
                // 4 matches the four header entries here: three parameters plus the return.
                this.MethodID.NumOfParams = 4;


                //**********************************
                //    Parameter 1 : offsetIndex
                this.offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                // Header lengths give the byte size of the data that follows: 4 for each Int32
                // index and 8 for the double.
                this.offsetIndex_Head.Length = 4;

                //    Parameter 2 : AxIndex
                this.AxIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.AxIndex_Head.Length = 4;

                //    Parameter 3 : Value
                this.Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.Value_Head.Length = 8;

                //    Return Value
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 1;
                // Return_Data starts at -1, the same value the wrapper returns when the transfer
                // itself fails.
                this.Return_Data = -1;

            }
		};


		/// <summary>
		/// The incoming Value is copied into the struct before sending and replaced by the struct's
		/// Value_Data afterwards. If the transfer fails, Value is left as it was and -1 is
		/// returned.
		/// </summary>
		public static Int32 GetWorkOffset_Offset(Int32 offsetIndex, Int32 AxIndex, ref double Value)
		{
			s_71101 b = new s_71101();
			// Init must run before the transfer so that MethodID and the headers are set; a
			// freshly constructed struct has them all zeroed.
			b.Init();

            //**********************************
            //    Parameter 1 : offsetIndex
            b.offsetIndex_Data = offsetIndex;

            //    Parameter 2 : AxIndex
            b.AxIndex_Data = AxIndex;

            //    Parameter 3 : Value
            b.Value_Data = Value;

            // TransferData takes the struct by ref, so the outputs are read from b after it
            // returns.
            if (!VELRETORInternal.Interface.TransferData(ref b))
			{
				return -1;
			}
            
            //**********************************
            //    Parameter 3 : Value
            Value = b.Value_Data;

            return b.Return_Data;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct s_71102
		{
			public InterfaceConfig.sBuffData MethodID;

            //**********************************
            //    Parameter 1 : offsetIndex
            public InterfaceConfig.sParData offsetIndex_Head;
            public Int32 offsetIndex_Data;
            //    Parameter 2 : AxIndex
            public InterfaceConfig.sParData AxIndex_Head;
            public Int32 AxIndex_Data;
            //    Parameter 3 : Value
            public InterfaceConfig.sParData Value_Head;
            public double Value_Data;
            //    Return Value
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {

                // Differs from s_71101 only in this method ID; the header values are identical.
                this.MethodID.MethodID = WorkOffsetsSerialize.M_SetWorkOffset_Offset;
                this.MethodID.NumOfParams = 4;


                //**********************************
                //    Parameter 1 : offsetIndex
                this.offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.offsetIndex_Head.Length = 4;

                //    Parameter 2 : AxIndex
                this.AxIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.AxIndex_Head.Length = 4;

                //    Parameter 3 : Value
                this.Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.Value_Head.Length = 8;

                //    Return Value
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 1;
                this.Return_Data = -1;

            }
		};


		/// <summary>
		/// The set variant sends Value but never reads b.Value_Data back, so only Return_Data, or
		/// -1 on a failed transfer, reaches the caller.
		/// </summary>
		public static Int32 SetWorkOffset_Offset(Int32 offsetIndex, Int32 AxIndex, double Value)
		{
			s_71102 b = new s_71102();
			b.Init();

            //**********************************
            //    Parameter 1 : offsetIndex
            b.offsetIndex_Data = offsetIndex;

            //    Parameter 2 : AxIndex
            b.AxIndex_Data = AxIndex;

            //    Parameter 3 : Value
            b.Value_Data = Value;

            if (!VELRETORInternal.Interface.TransferData(ref b))
			{
				return -1;
			}
            

            return b.Return_Data;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct s_71103
		{
			public InterfaceConfig.sBuffData MethodID;

            //**********************************
            //    Parameter 1 : offsetIndex
            public InterfaceConfig.sParData offsetIndex_Head;
            public Int32 offsetIndex_Data;
            //    Parameter 2 : PlaneIndex
            public InterfaceConfig.sParData PlaneIndex_Head;
            public Int32 PlaneIndex_Data;
            //    Parameter 3 : ChIndex
            public InterfaceConfig.sParData ChIndex_Head;
            public Int32 ChIndex_Data;
            //    Parameter 4 : Value
            public InterfaceConfig.sParData Value_Head;
            public double Value_Data;
            //    Return Value
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {

                this.MethodID.MethodID = WorkOffsetsSerialize.M_GetWorkOffset_Rotate;
                // Four parameters plus the return give 5, with PlaneIndex and ChIndex each adding
                // a 4-byte header entry.
                this.MethodID.NumOfParams = 5;


                //**********************************
                //    Parameter 1 : offsetIndex
                this.offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.offsetIndex_Head.Length = 4;

                //    Parameter 2 : PlaneIndex
                this.PlaneIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.PlaneIndex_Head.Length = 4;

                //    Parameter 3 : ChIndex
                this.ChIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.ChIndex_Head.Length = 4;

                //    Parameter 4 : Value
                this.Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.Value_Head.Length = 8;

                //    Return Value
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 1;
                this.Return_Data = -1;

            }
		};


		/// <summary>
		/// Follows the same copy-in, transfer and copy-out sequence as GetWorkOffset_Offset, with
		/// PlaneIndex and ChIndex sent ahead of Value.
		/// </summary>
		public static Int32 GetWorkOffset_Rotate(Int32 offsetIndex, Int32 PlaneIndex, Int32 ChIndex, ref double Value)
		{
			s_71103 b = new s_71103();
			b.Init();

            //**********************************
            //    Parameter 1 : offsetIndex
            b.offsetIndex_Data = offsetIndex;

            //    Parameter 2 : PlaneIndex
            b.PlaneIndex_Data = PlaneIndex;

            //    Parameter 3 : ChIndex
            b.ChIndex_Data = ChIndex;

            //    Parameter 4 : Value
            b.Value_Data = Value;

            if (!VELRETORInternal.Interface.TransferData(ref b))
			{
				return -1;
			}
            
            //**********************************
            //    Parameter 4 : Value
            Value = b.Value_Data;

            return b.Return_Data;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct s_71104
		{
			public InterfaceConfig.sBuffData MethodID;

            //**********************************
            //    Parameter 1 : offsetIndex
            public InterfaceConfig.sParData offsetIndex_Head;
            public Int32 offsetIndex_Data;
            //    Parameter 2 : PlaneIndex
            public InterfaceConfig.sParData PlaneIndex_Head;
            public Int32 PlaneIndex_Data;
            //    Parameter 3 : ChIndex
            public InterfaceConfig.sParData ChIndex_Head;
            public Int32 ChIndex_Data;
            //    Parameter 4 : Value
            public InterfaceConfig.sParData Value_Head;
            public double Value_Data;
            //    Return Value
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {

                this.MethodID.MethodID = WorkOffsetsSerialize.M_SetWorkOffset_Rotate;
                // Same headers as s_71103; only the method ID differs.
                this.MethodID.NumOfParams = 5;


                //**********************************
                //    Parameter 1 : offsetIndex
                this.offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.offsetIndex_Head.Length = 4;

                //    Parameter 2 : PlaneIndex
                this.PlaneIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.PlaneIndex_Head.Length = 4;

                //    Parameter 3 : ChIndex
                this.ChIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.ChIndex_Head.Length = 4;

                //    Parameter 4 : Value
                this.Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.Value_Head.Length = 8;

                //    Return Value
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 1;
                this.Return_Data = -1;

            }
		};


		/// <summary>
		/// Value is only sent. The method returns Return_Data, or -1 on a failed transfer, without
		/// copying anything back.
		/// </summary>
		public static Int32 SetWorkOffset_Rotate(Int32 offsetIndex, Int32 PlaneIndex, Int32 ChIndex, double Value)
		{
			s_71104 b = new s_71104();
			b.Init();

            //**********************************
            //    Parameter 1 : offsetIndex
            b.offsetIndex_Data = offsetIndex;

            //    Parameter 2 : PlaneIndex
            b.PlaneIndex_Data = PlaneIndex;

            //    Parameter 3 : ChIndex
            b.ChIndex_Data = ChIndex;

            //    Parameter 4 : Value
            b.Value_Data = Value;

            if (!VELRETORInternal.Interface.TransferData(ref b))
			{
				return -1;
			}
            

            return b.Return_Data;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct s_71105
		{
			public InterfaceConfig.sBuffData MethodID;

            //**********************************
            //    Parameter 1 : offsetIndex
            public InterfaceConfig.sParData offsetIndex_Head;
            public Int32 offsetIndex_Data;
            //    Parameter 2 : ChIndex
            public InterfaceConfig.sParData ChIndex_Head;
            public Int32 ChIndex_Data;
            //    Parameter 3 : Value
            public InterfaceConfig.sParData Value_Head;
            /// <summary>
            /// With CharSet.Unicode, ByValTStr embeds a fixed 512-character UTF-16 buffer directly
            /// in the struct instead of a pointer.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
            public string Value_Data;
            //    Return Value
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {

                this.MethodID.MethodID = WorkOffsetsSerialize.M_GetWorkOffset_Comment;
                this.MethodID.NumOfParams = 4;


                //**********************************
                //    Parameter 1 : offsetIndex
                this.offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.offsetIndex_Head.Length = 4;

                //    Parameter 2 : ChIndex
                this.ChIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.ChIndex_Head.Length = 4;

                //    Parameter 3 : Value
                this.Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
                // 1024 is the embedded buffer's byte size: 512 characters at two bytes each.
                this.Value_Head.Length = 1024;

                //    Return Value
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 1;
                this.Return_Data = -1;

            }
		};


		/// <summary>
		/// Value_Data is never set before sending, so the incoming Value is ignored. After a
		/// successful transfer, Value receives the struct's string in place of whatever the caller
		/// passed.
		/// </summary>
		public static Int32 GetWorkOffset_Comment(Int32 offsetIndex, Int32 ChIndex, ref string Value)
		{
			s_71105 b = new s_71105();
			b.Init();

            //**********************************
            //    Parameter 1 : offsetIndex
            b.offsetIndex_Data = offsetIndex;

            //    Parameter 2 : ChIndex
            b.ChIndex_Data = ChIndex;

            if (!VELRETORInternal.Interface.TransferData(ref b))
			{
				return -1;
			}
            
            //**********************************
            //    Parameter 3 : Value
            Value = b.Value_Data;

            return b.Return_Data;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct s_71106
		{
			public InterfaceConfig.sBuffData MethodID;

            //**********************************
            //    Parameter 1 : offsetIndex
            public InterfaceConfig.sParData offsetIndex_Head;
            public Int32 offsetIndex_Data;
            //    Parameter 2 : ChIndex
            public InterfaceConfig.sParData ChIndex_Head;
            public Int32 ChIndex_Data;
            //    Parameter 3 : Value
            public InterfaceConfig.sParData Value_Head;
            /// <summary>
            /// Same fixed 512-character buffer as s_71105; a longer caller string is truncated to
            /// fit when the struct is marshaled.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
            public string Value_Data;
            //    Return Value
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {

                this.MethodID.MethodID = WorkOffsetsSerialize.M_SetWorkOffset_Comment;
                this.MethodID.NumOfParams = 4;


                //**********************************
                //    Parameter 1 : offsetIndex
                this.offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.offsetIndex_Head.Length = 4;

                //    Parameter 2 : ChIndex
                this.ChIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.ChIndex_Head.Length = 4;

                //    Parameter 3 : Value
                this.Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
                // Same 1024-byte length as the get-comment struct, since both embed 512
                // characters.
                this.Value_Head.Length = 1024;

                //    Return Value
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 1;
                this.Return_Data = -1;

            }
		};


		/// <summary>
		/// The comment is copied into the fixed-size field before transfer, and only Return_Data
		/// comes back.
		/// </summary>
		public static Int32 SetWorkOffset_Comment(Int32 offsetIndex, Int32 ChIndex, [MarshalAs(UnmanagedType.LPWStr)]string Value)
		{
			s_71106 b = new s_71106();
			b.Init();

            //**********************************
            //    Parameter 1 : offsetIndex
            b.offsetIndex_Data = offsetIndex;

            //    Parameter 2 : ChIndex
            b.ChIndex_Data = ChIndex;

            //    Parameter 3 : Value
            b.Value_Data = Value;

            if (!VELRETORInternal.Interface.TransferData(ref b))
			{
				return -1;
			}
            

            return b.Return_Data;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct s_71107
		{
			/// <summary>
			/// Unlike the other structs, this one has no sParData headers and Init sets no
			/// NumOfParams, so the four fixed 106-element UInt64 arrays, iArrayLen and the result
			/// sit back to back behind MethodID.
			/// </summary>
			public InterfaceConfig.sBuffData MethodID;

            //**********************************
            //    Parameter 1 : oReadErrAx
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 106 )]
            public UInt64[] oReadErrAx;
            //    Parameter 2 : oWriteErrAx
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 106 )]
            public UInt64[] oWriteErrAx;
            //    Parameter 3 : oReadErrRC
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 106 )]
            public UInt64[] oReadErrRC;
            //    Parameter 4 : oWriteErrRC
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 106 )]
            public UInt64[] oWriteErrRC;
            //    Parameter 5 : iArrayLen
            public Int32 iArrayLen;
            //    Return Value
            public Int32 Return_Data;

            public void Init()
            {

                this.MethodID.MethodID = WorkOffsetsSerialize.M_GetWorkOffset_LoadErrors;
                   
                // Return_Data starts at 0, matching the 0 the wrapper returns when the transfer
                // fails.
                this.Return_Data = 0;

			}
		};


		/// <summary>
		/// The caller's arrays are ignored on entry; after a successful transfer each ref is
		/// replaced by the struct's array. On failure the refs are left untouched and 0 is
		/// returned. iArrayLen is only forwarded as a field and does not size the 106-element
		/// buffers.
		/// </summary>
		public static Int32 GetWorkOffset_LoadErrors(ref UInt64[] oReadErrAx, ref UInt64[] oWriteErrAx, ref UInt64[] oReadErrRC, ref UInt64[] oWriteErrRC, Int32 iArrayLen)
		{
			s_71107 b = new s_71107();
			b.Init();

            //**********************************
            //    Parameter 5 : iArrayLen
            b.iArrayLen = iArrayLen;

            if (!VELRETORInternal.Interface.TransferData(ref b))
			{
				return 0;
			}

            //**********************************
            //    Parameter 1 : oReadErrAx
            oReadErrAx = b.oReadErrAx;
            //    Parameter 2 : oWriteErrAx
            oWriteErrAx = b.oWriteErrAx;
            //    Parameter 3 : oReadErrRC
            oReadErrRC = b.oReadErrRC;
            //    Parameter 4 : oWriteErrRC
            oWriteErrRC = b.oWriteErrRC;

            return b.Return_Data;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct s_71108
		{
			/// <summary>
			/// Two fixed 512-character path fields follow MethodID with no headers, then a UInt32
			/// result.
			/// </summary>
			public InterfaceConfig.sBuffData MethodID;

            //**********************************
            //    Parameter 1 : iDataFileName
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
            public string iDataFileName;
            //    Parameter 2 : iCommentFileName
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
            public string iCommentFileName;
            //    Return Value
            public UInt32 Return_Data;

            public void Init()
            {

                this.MethodID.MethodID = WorkOffsetsSerialize.M_SetWorkOffset_InitTable;
                   
                this.Return_Data = 0;

			}
		};


		/// <summary>
		/// Each file name goes through Config.Conv_ClientToServer, which writes its result into the
		/// struct field by ref before the struct is sent.
		/// </summary>
		public static UInt32 SetWorkOffset_InitTable(string iDataFileName, string iCommentFileName)
		{
			s_71108 b = new s_71108();
			b.Init();

            //**********************************
            //    Parameter 1 : iDataFileName
            if (!Config.Conv_ClientToServer(iDataFileName, ref b.iDataFileName))
			{
				// When the conversion returns false, the caller's name is sent unconverted
				// instead.
				b.iDataFileName = iDataFileName;
			}

            //    Parameter 2 : iCommentFileName
            if (!Config.Conv_ClientToServer(iCommentFileName, ref b.iCommentFileName))
			{
				b.iCommentFileName = iCommentFileName;
			}


            // This call goes through TransferStatusData rather than TransferData, and a failure is
            // reported as 0.
            if (!VELRETORInternal.Interface.TransferStatusData(ref b))
			{
				return 0;
			}
            

            return b.Return_Data;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct s_71109
		{
			public InterfaceConfig.sBuffData MethodID;

            //**********************************
            //    Parameter 1 : offsetIndex
            public InterfaceConfig.sParData offsetIndex_Head;
            public Int32 offsetIndex_Data;
            //    Parameter 2 : ChIndex
            public InterfaceConfig.sParData ChIndex_Head;
            public Int32 ChIndex_Data;
            //    Parameter 3 : OffsVal
            public InterfaceConfig.sParData OffsVal_Head;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public double[] OffsVal_Data;
            //    Parameter 4 : RotVal
            public InterfaceConfig.sParData RotVal_Head;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public double[] RotVal_Data;
            //    Parameter 5 : Comment
            public InterfaceConfig.sParData Comment_Head;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string Comment_Data;
            //    Return Value
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {

                this.MethodID.MethodID = WorkOffsetsSerialize.M_GetWorkOffset_All;
                this.MethodID.NumOfParams = 5;


                //**********************************
                //    Parameter 1 : offsetIndex
                this.offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.offsetIndex_Head.Length = 4;

                //    Parameter 2 : ChIndex
                this.ChIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.ChIndex_Head.Length = 4;

                //    Parameter 3 : OffsVal
                this.OffsVal_Head.Dir = InterfaceConfig.eDataDir.d_out;
                // The header lengths are element count times element size: OffsVal 32 × 8 = 256
                // bytes, RotVal 3 × 8 = 24 bytes and Comment 64 × 2 = 128 bytes.
                this.OffsVal_Head.Length = 256;

                //    Parameter 4 : RotVal
                this.RotVal_Head.Dir = InterfaceConfig.eDataDir.d_out;
                this.RotVal_Head.Length = 24;

                //    Parameter 5 : Comment
                this.Comment_Head.Dir = InterfaceConfig.eDataDir.d_out;
                this.Comment_Head.Length = 128;

                //    Return Value
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                // 4 bytes is the size of the Int32 Return_Data that follows.
                this.Return_Head.Length = 4;
                this.Return_Data = -1;

            }
		};


		/// <summary>
		/// Only offsetIndex and ChIndex are filled before sending; the three d_out fields are read
		/// afterwards. After a successful transfer, the ref outputs take the struct's arrays and
		/// string directly. On failure they keep the caller's values and -1 is returned.
		/// </summary>
		public static Int32 GetWorkOffset_All(Int32 offsetIndex, Int32 ChIndex, ref double[] oValue, ref double[] oRotateVal, ref string oComment)
		{
			s_71109 b = new s_71109();
			b.Init();

            //**********************************
            //    Parameter 1 : offsetIndex
            b.offsetIndex_Data = offsetIndex;

            //    Parameter 2 : ChIndex
            b.ChIndex_Data = ChIndex;

            if (!VELRETORInternal.Interface.TransferData(ref b))
			{
				return -1;
			}
            
            //**********************************
            //    Parameter 3 : OffsVal
            oValue = b.OffsVal_Data;
            //    Parameter 4 : RotVal
            oRotateVal = b.RotVal_Data;
            //    Parameter 5 : Comment
            oComment = b.Comment_Data;

            return b.Return_Data;
		}
    }
}
