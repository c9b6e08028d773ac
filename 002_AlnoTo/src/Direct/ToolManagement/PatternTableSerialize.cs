/*
 * Each pattern-table operation is encoded as its own fixed-layout struct and exchanged through
 * Interface.TransferData. A public method creates the struct and calls Init, which sets the method
 * ID plus a direction and a byte length for every parameter head. The method then copies its
 * arguments into the data fields and passes the struct by reference. On success it copies the
 * output fields and Return_Data back to the caller. On failure it returns 0, or -1 for
 * getPattern_allTable, without touching any ref argument. Each head's Length equals the byte size
 * of the field that follows it.
 */
using System.Runtime.InteropServices ;
using VELRETORInternal;

namespace AlnoTo.Direct.ToolManagement
{
    internal class PatternTableSerialize
    {
        
        /// <summary>
        /// Heads follow the parameter order of method 80201: the index, five one-byte outputs, then
        /// the int return, which gives NumOfParams 7.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_80201
        {
            public InterfaceConfig.sBuffData   MethodID ;
            public InterfaceConfig.sParData    i_Head ;
            public int i_Data;
            public InterfaceConfig.sParData    oLeftSize_Head ;
            public byte oLeftSize_Data;
            public InterfaceConfig.sParData    oRightSize_Head ;
            public byte oRightSize_Data;
            public InterfaceConfig.sParData    oUpperSize_Head ;
            public byte oUpperSize_Data;
            public InterfaceConfig.sParData    oLowerSize_Head ;
            public byte oLowerSize_Data;
            public InterfaceConfig.sParData    oFigureType_Head ;
            public byte oFigureType_Data;
            public InterfaceConfig.sParData    Return_Head ;
            public int Return_Data;

            /// <summary>
            /// Init sets only the heads and Return_Data. getPattern_all fills the data fields
            /// afterwards.
            /// </summary>
            public void Init()
            {
                MethodID.MethodID     = PatternTableSerialize.M_getPattern_all;
                MethodID.NumOfParams  = 7;
                i_Head.Dir            = InterfaceConfig.eDataDir.d_in;
                i_Head.Length         = 4;
                // These size heads are marked d_out, yet getPattern_all still copies the caller's
                // current values into their data fields before the transfer.
                oLeftSize_Head.Dir    = InterfaceConfig.eDataDir.d_out;
                oLeftSize_Head.Length = 1;
                oRightSize_Head.Dir   = InterfaceConfig.eDataDir.d_out;
                oRightSize_Head.Length= 1;
                oUpperSize_Head.Dir   = InterfaceConfig.eDataDir.d_out;
                oUpperSize_Head.Length= 1;
                oLowerSize_Head.Dir   = InterfaceConfig.eDataDir.d_out;
                oLowerSize_Head.Length= 1;
                oFigureType_Head.Dir  = InterfaceConfig.eDataDir.d_out;
                oFigureType_Head.Length= 1;
                // The return head counts toward NumOfParams like any other parameter.
                Return_Head.Dir       = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length    = 4;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// One int index goes in and one signed byte comes back, so NumOfParams is 2 and the return
        /// Length is 1.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_80202
        {
            public InterfaceConfig.sBuffData   MethodID ;
            public InterfaceConfig.sParData    i_Head ;
            public int i_Data;
            public InterfaceConfig.sParData    Return_Head ;
            public sbyte Return_Data;

            public void Init()
            {
                MethodID.MethodID     = PatternTableSerialize.M_getPattern_Left;
                MethodID.NumOfParams  = 2;
                i_Head.Dir            = InterfaceConfig.eDataDir.d_in;
                i_Head.Length         = 4;
                Return_Head.Dir       = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length    = 1;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Same shape as s_80202; only the method ID differs.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_80203
        {
            public InterfaceConfig.sBuffData   MethodID ;
            public InterfaceConfig.sParData    i_Head ;
            public int i_Data;
            public InterfaceConfig.sParData    Return_Head ;
            public sbyte Return_Data;

            public void Init()
            {
                MethodID.MethodID     = PatternTableSerialize.M_getPattern_Right;
                MethodID.NumOfParams  = 2;
                i_Head.Dir            = InterfaceConfig.eDataDir.d_in;
                i_Head.Length         = 4;
                Return_Head.Dir       = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length    = 1;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Eight heads: the index, five size bytes, the mutex flag and the int return.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_80204
        {
            public InterfaceConfig.sBuffData   MethodID ;
            public InterfaceConfig.sParData    i_Head ;
            public int i_Data;
            public InterfaceConfig.sParData    iLeftSize_Head ;
            public byte iLeftSize_Data;
            public InterfaceConfig.sParData    iRightSize_Head ;
            public byte iRightSize_Data;
            public InterfaceConfig.sParData    iUpperSize_Head ;
            public byte iUpperSize_Data;
            public InterfaceConfig.sParData    iLowerSize_Head ;
            public byte iLowerSize_Data;
            public InterfaceConfig.sParData    iFigureType_Head ;
            public byte iFigureType_Data;
            public InterfaceConfig.sParData    UseMutex_Head ;
            /// <summary>
            /// U1 makes the bool marshal as one byte instead of the default four-byte Win32 BOOL,
            /// which matches UseMutex_Head.Length of 1.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;
            public InterfaceConfig.sParData    Return_Head ;
            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID     = PatternTableSerialize.M_setPattern_all;
                MethodID.NumOfParams  = 8;
                i_Head.Dir            = InterfaceConfig.eDataDir.d_in;
                i_Head.Length         = 4;
                iLeftSize_Head.Dir    = InterfaceConfig.eDataDir.d_in;
                iLeftSize_Head.Length = 1;
                iRightSize_Head.Dir   = InterfaceConfig.eDataDir.d_in;
                iRightSize_Head.Length= 1;
                iUpperSize_Head.Dir   = InterfaceConfig.eDataDir.d_in;
                iUpperSize_Head.Length= 1;
                iLowerSize_Head.Dir   = InterfaceConfig.eDataDir.d_in;
                iLowerSize_Head.Length= 1;
                iFigureType_Head.Dir  = InterfaceConfig.eDataDir.d_in;
                iFigureType_Head.Length= 1;
                UseMutex_Head.Dir     = InterfaceConfig.eDataDir.d_in;
                UseMutex_Head.Length  = 1;
                Return_Head.Dir       = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length    = 4;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Single-value setter layout: the index, one size byte, the mutex flag and the return, so
        /// NumOfParams is 4. Structs 80206 to 80209 repeat this shape.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_80205
        {
            public InterfaceConfig.sBuffData   MethodID ;
            public InterfaceConfig.sParData    i_Head ;
            public int i_Data;
            public InterfaceConfig.sParData    iLeftSize_Head ;
            public byte iLeftSize_Data;
            public InterfaceConfig.sParData    UseMutex_Head ;
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;
            public InterfaceConfig.sParData    Return_Head ;
            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID     = PatternTableSerialize.M_setPattern_Left;
                MethodID.NumOfParams  = 4;
                i_Head.Dir            = InterfaceConfig.eDataDir.d_in;
                i_Head.Length         = 4;
                iLeftSize_Head.Dir    = InterfaceConfig.eDataDir.d_in;
                iLeftSize_Head.Length = 1;
                UseMutex_Head.Dir     = InterfaceConfig.eDataDir.d_in;
                UseMutex_Head.Length  = 1;
                Return_Head.Dir       = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length    = 4;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Same as s_80205, carrying the right size and ID 80206.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_80206
        {
            public InterfaceConfig.sBuffData   MethodID ;
            public InterfaceConfig.sParData    i_Head ;
            public int i_Data;
            public InterfaceConfig.sParData    iRightSize_Head ;
            public byte iRightSize_Data;
            public InterfaceConfig.sParData    UseMutex_Head ;
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;
            public InterfaceConfig.sParData    Return_Head ;
            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID     = PatternTableSerialize.M_setPattern_Right;
                MethodID.NumOfParams  = 4;
                i_Head.Dir            = InterfaceConfig.eDataDir.d_in;
                i_Head.Length         = 4;
                iRightSize_Head.Dir   = InterfaceConfig.eDataDir.d_in;
                iRightSize_Head.Length= 1;
                UseMutex_Head.Dir     = InterfaceConfig.eDataDir.d_in;
                UseMutex_Head.Length  = 1;
                Return_Head.Dir       = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length    = 4;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Same as s_80205, carrying the upper size and ID 80207.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_80207
        {
            public InterfaceConfig.sBuffData   MethodID ;
            public InterfaceConfig.sParData    i_Head ;
            public int i_Data;
            public InterfaceConfig.sParData    iUpperSize_Head ;
            public byte iUpperSize_Data;
            public InterfaceConfig.sParData    UseMutex_Head ;
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;
            public InterfaceConfig.sParData    Return_Head ;
            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID     = PatternTableSerialize.M_setPattern_Upper;
                MethodID.NumOfParams  = 4;
                i_Head.Dir            = InterfaceConfig.eDataDir.d_in;
                i_Head.Length         = 4;
                iUpperSize_Head.Dir   = InterfaceConfig.eDataDir.d_in;
                iUpperSize_Head.Length= 1;
                UseMutex_Head.Dir     = InterfaceConfig.eDataDir.d_in;
                UseMutex_Head.Length  = 1;
                Return_Head.Dir       = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length    = 4;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Same as s_80205, carrying the lower size and ID 80208.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_80208
        {
            public InterfaceConfig.sBuffData   MethodID ;
            public InterfaceConfig.sParData    i_Head ;
            public int i_Data;
            public InterfaceConfig.sParData    iLowerSize_Head ;
            public byte iLowerSize_Data;
            public InterfaceConfig.sParData    UseMutex_Head ;
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;
            public InterfaceConfig.sParData    Return_Head ;
            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID     = PatternTableSerialize.M_setPattern_Lower;
                MethodID.NumOfParams  = 4;
                i_Head.Dir            = InterfaceConfig.eDataDir.d_in;
                i_Head.Length         = 4;
                iLowerSize_Head.Dir   = InterfaceConfig.eDataDir.d_in;
                iLowerSize_Head.Length= 1;
                UseMutex_Head.Dir     = InterfaceConfig.eDataDir.d_in;
                UseMutex_Head.Length  = 1;
                Return_Head.Dir       = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length    = 4;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Same as s_80205, carrying the figure value and ID 80209.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_80209
        {
            public InterfaceConfig.sBuffData   MethodID ;
            public InterfaceConfig.sParData    i_Head ;
            public int i_Data;
            public InterfaceConfig.sParData    iFigureType_Head ;
            /// <summary>
            /// The data field is named iFigure_Data while its head is iFigureType_Head, and
            /// setPattern_Figure writes to iFigure_Data.
            /// </summary>
            public byte iFigure_Data;
            public InterfaceConfig.sParData    UseMutex_Head ;
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;
            public InterfaceConfig.sParData    Return_Head ;
            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID     = PatternTableSerialize.M_setPattern_Figure;
                MethodID.NumOfParams  = 4;
                i_Head.Dir            = InterfaceConfig.eDataDir.d_in;
                i_Head.Length         = 4;
                iFigureType_Head.Dir  = InterfaceConfig.eDataDir.d_in;
                iFigureType_Head.Length= 1;
                UseMutex_Head.Dir     = InterfaceConfig.eDataDir.d_in;
                UseMutex_Head.Length  = 1;
                Return_Head.Dir       = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length    = 4;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// No inputs, only the int return head, so NumOfParams is 1.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_80210
        {
            public InterfaceConfig.sBuffData   MethodID ;
            public InterfaceConfig.sParData    Return_Head ;
            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID     = PatternTableSerialize.M_getPattern_TableLength;
                MethodID.NumOfParams  = 1;
                Return_Head.Dir       = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length    = 4;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Same shape as s_80210, carrying the ID of setPattern_InitTable.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_80211
        {
            public InterfaceConfig.sBuffData   MethodID ;
            public InterfaceConfig.sParData    Return_Head ;
            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID     = PatternTableSerialize.M_setPattern_InitTable;
                MethodID.NumOfParams  = 1;
                Return_Head.Dir       = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length    = 4;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Like s_80210, but the return is a single byte, so Return_Head.Length is 1.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_80212
        {
            public InterfaceConfig.sBuffData   MethodID ;
            public InterfaceConfig.sParData    Return_Head ;
            public byte Return_Data;

            public void Init()
            {
                MethodID.MethodID     = PatternTableSerialize.M_getMatrixCartridgeUsed;
                MethodID.NumOfParams  = 1;
                Return_Head.Dir       = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length    = 1;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Request for a block of table entries: a start index goes in, a count goes both ways, and
        /// a 20-entry array comes out.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_80213
        {
            public InterfaceConfig.sBuffData   MethodID ;
            public InterfaceConfig.sParData    StartIdx_Head ;
            public int StartIdx;
            public InterfaceConfig.sParData    NumbOfPatterns_Head ;
            public int NumbOfPatterns;
            public InterfaceConfig.sParData    TableData_Head ;
            /// <summary>
            /// ByValArray with SizeConst 20 marshals the array inline as 20 elements. Init does not
            /// allocate it, so before the transfer this field is null.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
            public PatternTable.sPatternTrans[] TableData;
            public InterfaceConfig.sParData    Return_Head ;
            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID     = PatternTableSerialize.M_getPattern_allTable;
                MethodID.NumOfParams  = 4;
                StartIdx_Head.Dir     = InterfaceConfig.eDataDir.d_in;
                StartIdx_Head.Length  = 4;
                // d_inout: the caller's count is sent, and the value written back is copied into
                // ioNumbOfPatterns.
                NumbOfPatterns_Head.Dir= InterfaceConfig.eDataDir.d_inout;
                NumbOfPatterns_Head.Length= 4;
                TableData_Head.Dir    = InterfaceConfig.eDataDir.d_out;
                // 200 is 20 entries times 10, the summed field sizes of one sPatternTrans (a
                // 4-byte Index plus six bytes).
                TableData_Head.Length = 200;
                Return_Head.Dir       = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length    = 4;
                // Starts at -1 rather than 0, the same value getPattern_allTable returns when the
                // transfer fails.
                Return_Data = -1;
            }
        }

    #region 1. PATTERN CARTRIDGE SIZE AND DIRECTION
        /// <summary>
        /// Each struct's Init reads one of these IDs, and each value matches its struct's name; for
        /// example, M_setPattern_Left is 80205 and s_80205 uses it.
        /// </summary>
        private static uint M_getPattern_all            = 80201;
        private static uint M_getPattern_Left           = 80202;
        private static uint M_getPattern_Right          = 80203;
        private static uint M_setPattern_all            = 80204;
        private static uint M_setPattern_Left           = 80205;
        private static uint M_setPattern_Right          = 80206;
        private static uint M_setPattern_Upper          = 80207;
        private static uint M_setPattern_Lower          = 80208;
        private static uint M_setPattern_Figure         = 80209;
        private static uint M_getPattern_TableLength    = 80210;
        private static uint M_setPattern_InitTable      = 80211;
        private static uint M_getMatrixCartridgeUsed    = 80212;
        private static uint M_getPattern_allTable       = 80213;
    #endregion
        /// <summary>
        /// Copies i and the current ref values into the struct, then transfers. On success it
        /// writes the five output bytes back into the ref arguments and returns Return_Data. On
        /// failure it returns 0 and leaves the refs as passed. Example: with i = 3, the request
        /// carries i_Data = 3 together with the caller's five bytes.
        /// </summary>
        public static int getPattern_all( int  i, ref byte  oLeftSize, ref byte  oRightSize, ref byte  oUpperSize, ref byte  oLowerSize, ref byte  oFigureType)
        {
            s_80201 TmpSerStruct = new s_80201();
            TmpSerStruct.Init();
            TmpSerStruct.i_Data = i;
            // These copies go out with the request even though their heads mark the fields as
            // outputs.
            TmpSerStruct.oLeftSize_Data = oLeftSize;
            TmpSerStruct.oRightSize_Data = oRightSize;
            TmpSerStruct.oUpperSize_Data = oUpperSize;
            TmpSerStruct.oLowerSize_Data = oLowerSize;
            TmpSerStruct.oFigureType_Data = oFigureType;
            if (!Interface.TransferData( ref TmpSerStruct ))
            {
                return 0;
            }
            // The outputs are read from the same struct instance that was passed by reference, so
            // they hold whatever the transfer left in it.
            oLeftSize = TmpSerStruct.oLeftSize_Data;
            oRightSize = TmpSerStruct.oRightSize_Data;
            oUpperSize = TmpSerStruct.oUpperSize_Data;
            oLowerSize = TmpSerStruct.oLowerSize_Data;
            oFigureType = TmpSerStruct.oFigureType_Data;
            return TmpSerStruct.Return_Data;
        }

        /// <summary>
        /// Returns the sbyte Return_Data, or 0 on failure, so a 0 result on its own does not show
        /// whether the transfer succeeded.
        /// </summary>
        public static sbyte getPattern_Left( int  i)
        {
            s_80202 TmpSerStruct = new s_80202();
            TmpSerStruct.Init();
            TmpSerStruct.i_Data = i;
            if (!Interface.TransferData( ref TmpSerStruct ))
            {
                return 0;
            }
            return TmpSerStruct.Return_Data;
        }

        /// <summary>
        /// Mirror of getPattern_Left, using s_80203 and ID 80203.
        /// </summary>
        public static sbyte getPattern_Right( int  i)
        {
            s_80203 TmpSerStruct = new s_80203();
            TmpSerStruct.Init();
            TmpSerStruct.i_Data = i;
            if (!Interface.TransferData( ref TmpSerStruct ))
            {
                return 0;
            }
            return TmpSerStruct.Return_Data;
        }

        /// <summary>
        /// The index, five values and the mutex flag go in, and only the int Return_Data comes
        /// back. Returns 0 if the transfer fails.
        /// </summary>
        public static int setPattern_all( int  i, byte  iLeftSize, byte  iRightSize, byte  iUpperSize, byte  iLowerSize, byte  iFigureType, bool  UseMutex)
        {
            s_80204 TmpSerStruct = new s_80204();
            TmpSerStruct.Init();
            TmpSerStruct.i_Data = i;
            TmpSerStruct.iLeftSize_Data = iLeftSize;
            TmpSerStruct.iRightSize_Data = iRightSize;
            TmpSerStruct.iUpperSize_Data = iUpperSize;
            TmpSerStruct.iLowerSize_Data = iLowerSize;
            TmpSerStruct.iFigureType_Data = iFigureType;
            TmpSerStruct.UseMutex_Data = UseMutex;
            if (!Interface.TransferData( ref TmpSerStruct ))
            {
                return 0;
            }
            return TmpSerStruct.Return_Data;
        }

        /// <summary>
        /// The per-field setters follow one pattern: the index, one value and the mutex flag go in,
        /// and Return_Data comes out, or 0 when the transfer fails.
        /// </summary>
        public static int setPattern_Left( int  i, byte  iLeftSize, bool  UseMutex)
        {
            s_80205 TmpSerStruct = new s_80205();
            TmpSerStruct.Init();
            TmpSerStruct.i_Data = i;
            TmpSerStruct.iLeftSize_Data = iLeftSize;
            TmpSerStruct.UseMutex_Data = UseMutex;
            if (!Interface.TransferData( ref TmpSerStruct ))
            {
                return 0;
            }
            return TmpSerStruct.Return_Data;
        }

        /// <summary>
        /// Same as setPattern_Left, using s_80206.
        /// </summary>
        public static int setPattern_Right( int  i, byte  iRightSize, bool  UseMutex)
        {
            s_80206 TmpSerStruct = new s_80206();
            TmpSerStruct.Init();
            TmpSerStruct.i_Data = i;
            TmpSerStruct.iRightSize_Data = iRightSize;
            TmpSerStruct.UseMutex_Data = UseMutex;
            if (!Interface.TransferData( ref TmpSerStruct ))
            {
                return 0;
            }
            return TmpSerStruct.Return_Data;
        }

        /// <summary>
        /// Same as setPattern_Left, using s_80207.
        /// </summary>
        public static int setPattern_Upper( int  i, byte  iUpperSize, bool  UseMutex)
        {
            s_80207 TmpSerStruct = new s_80207();
            TmpSerStruct.Init();
            TmpSerStruct.i_Data = i;
            TmpSerStruct.iUpperSize_Data = iUpperSize;
            TmpSerStruct.UseMutex_Data = UseMutex;
            if (!Interface.TransferData( ref TmpSerStruct ))
            {
                return 0;
            }
            return TmpSerStruct.Return_Data;
        }

        /// <summary>
        /// Same as setPattern_Left, using s_80208.
        /// </summary>
        public static int setPattern_Lower( int  i, byte  iLowerSize, bool  UseMutex)
        {
            s_80208 TmpSerStruct = new s_80208();
            TmpSerStruct.Init();
            TmpSerStruct.i_Data = i;
            TmpSerStruct.iLowerSize_Data = iLowerSize;
            TmpSerStruct.UseMutex_Data = UseMutex;
            if (!Interface.TransferData( ref TmpSerStruct ))
            {
                return 0;
            }
            return TmpSerStruct.Return_Data;
        }

        /// <summary>
        /// Same as setPattern_Left, using s_80209.
        /// </summary>
        public static int setPattern_Figure( int  i, byte  iFigure, bool  UseMutex)
        {
            s_80209 TmpSerStruct = new s_80209();
            TmpSerStruct.Init();
            TmpSerStruct.i_Data = i;
            // Writes to iFigure_Data, the field that iFigureType_Head describes.
            TmpSerStruct.iFigure_Data = iFigure;
            TmpSerStruct.UseMutex_Data = UseMutex;
            if (!Interface.TransferData( ref TmpSerStruct ))
            {
                return 0;
            }
            return TmpSerStruct.Return_Data;
        }

        /// <summary>
        /// Reads the table length as an int. Returns 0 on failure, which matches the value Init
        /// leaves in Return_Data.
        /// </summary>
        public static int getPattern_TableLength()
        {
            s_80210 TmpSerStruct = new s_80210();
            TmpSerStruct.Init();
            if (!Interface.TransferData( ref TmpSerStruct ))
            {
                return 0;
            }
            return TmpSerStruct.Return_Data;
        }

        /// <summary>
        /// Takes no arguments and returns the int result, or 0 on failure.
        /// </summary>
        public static int setPattern_InitTable()
        {
            s_80211 TmpSerStruct = new s_80211();
            TmpSerStruct.Init();
            if (!Interface.TransferData( ref TmpSerStruct ))
            {
                return 0;
            }
            return TmpSerStruct.Return_Data;
        }

        /// <summary>
        /// Returns the one-byte result, or 0 on failure.
        /// </summary>
        public static byte getMatrixCartridgeUsed()
        {
            s_80212 TmpSerStruct = new s_80212();
            TmpSerStruct.Init();
            if (!Interface.TransferData( ref TmpSerStruct ))
            {
                return 0;
            }
            return TmpSerStruct.Return_Data;
        }

        /// <summary>
        /// Sends the start index and the requested count. On success it copies back the count and
        /// the array and returns Return_Data. On failure it returns -1 and leaves both refs
        /// unchanged. Example: with iStartIdx 40 and ioNumbOfPatterns 20, both values go in, the
        /// returned count replaces 20, and oTableData takes the struct's array.
        /// </summary>
        public static int getPattern_allTable( int  iStartIdx, ref int ioNumbOfPatterns, ref PatternTable.sPatternTrans[] oTableData)
        {
            s_80213 TmpSerStruct = new s_80213();
            TmpSerStruct.Init();
            TmpSerStruct.StartIdx = iStartIdx;
            TmpSerStruct.NumbOfPatterns = ioNumbOfPatterns;
            if (!Interface.TransferData( ref TmpSerStruct ))
            {
                return -1;
            }
            // The count returned by the transfer replaces the caller's value; it is copied
            // separately from the array's SizeConst of 20.
            ioNumbOfPatterns = TmpSerStruct.NumbOfPatterns;
            // oTableData receives the struct's array reference, replacing whatever array the
            // caller passed in.
            oTableData = TmpSerStruct.TableData;
            return TmpSerStruct.Return_Data;
        }
    }
} 
