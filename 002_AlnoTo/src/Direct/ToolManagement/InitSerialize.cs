/*
 * Six numbered method calls are wrapped in static methods. Each one builds a fixed-layout request
 * struct, fills its headers through Init and passes it by reference to Interface.TransferData.
 * Each private struct holds a MethodID block followed by a direction/length head in front of each
 * data field, and Init takes the ID from the matching static constant. After a successful transfer
 * the method reads its result out of the same struct instance, and a false return from
 * TransferData gives a fixed fallback value instead. None of these requests carries input data, so
 * the methods take no arguments apart from the error output of getToolRow_ClearTable.
 */
using System.Runtime.InteropServices ;
using VELRETORInternal;

namespace AlnoTo.Direct.ToolManagement
{
    internal class InitSerialize
    {
        
        /// <summary>
        /// Sequential layout keeps the fields in declaration order, so each head sits directly
        /// before the data it describes. The number in the struct name is the method ID that Init
        /// writes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_80001
        {
            public InterfaceConfig.sBuffData   MethodID ;
            public InterfaceConfig.sParData    Return_Head ;
            public int Return_Data;

            /// <summary>
            /// Must run before the transfer, because a newly constructed struct has every head
            /// zeroed. NumOfParams 1 counts the return head, and Length 4 is the byte size of the
            /// int Return_Data.
            /// </summary>
            public void Init()
            {
                MethodID.MethodID     = InitSerialize.M_setToolTblSave;
                MethodID.NumOfParams  = 1;
                Return_Head.Dir       = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length    = 4;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Same shape as s_80001; only the method ID differs.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_80002
        {
            public InterfaceConfig.sBuffData   MethodID ;
            public InterfaceConfig.sParData    Return_Head ;
            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID     = InitSerialize.M_clrToolTblSave;
                MethodID.NumOfParams  = 1;
                Return_Head.Dir       = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length    = 4;
                Return_Data = 0;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_80005
        {
            public InterfaceConfig.sBuffData   MethodID ;
            public uint Return_Data;

            public void Init()
            {
                MethodID.MethodID     = InitSerialize.M_SaveLifeCntData;
                MethodID.NumOfParams  = 0;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Same shape as s_80001, carrying the ID for setToolRow_ClearTable.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_80006
        {
            public InterfaceConfig.sBuffData   MethodID ;
            public InterfaceConfig.sParData    Return_Head ;
            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID     = InitSerialize.M_setToolRow_ClearTable;
                MethodID.NumOfParams  = 1;
                Return_Head.Dir       = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length    = 4;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Like s_80001, but the result is a single byte.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_80007
        {
            public InterfaceConfig.sBuffData   MethodID ;
            public InterfaceConfig.sParData    Return_Head ;
            public byte Return_Data;

            public void Init()
            {
                MethodID.MethodID     = InitSerialize.M_getToolManagement_TMU;
                MethodID.NumOfParams  = 1;
                Return_Head.Dir       = InterfaceConfig.eDataDir.d_ret;
                // Length 1 matches the one-byte Return_Data, not the 4 used for int results.
                Return_Head.Length    = 1;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Two heads: an 8-byte output for the ulong Error_Data, then the 4-byte int return, so
        /// NumOfParams is 2.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_80008
        {
            public InterfaceConfig.sBuffData   MethodID ;
            public InterfaceConfig.sParData    Error_Head ;
            public ulong Error_Data;
            public InterfaceConfig.sParData    Return_Head ;
            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID     = InitSerialize.M_getToolRow_ClearTable;
                MethodID.NumOfParams  = 2;
                Error_Head.Dir        = InterfaceConfig.eDataDir.d_out;
                Error_Head.Length     = 8;
                Return_Head.Dir       = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length    = 4;
                Return_Data = 0;
                Error_Data = 0;
            }
        }

        /// <summary>
        /// Each Init writes one of these IDs into MethodID, and each value equals the number in its
        /// struct's name; for example, s_80006 uses 80006.
        /// </summary>
        private static uint M_setToolTblSave            = 80001;
        private static uint M_clrToolTblSave            = 80002;
        private static uint M_SaveLifeCntData           = 80005;
        private static uint M_setToolRow_ClearTable     = 80006;
        private static uint M_getToolManagement_TMU     = 80007;
        private static uint M_getToolRow_ClearTable     = 80008;

        /// <summary>
        /// Returns Return_Data after a successful transfer, or 0 when TransferData returns false.
        /// Init also sets Return_Data to 0.
        /// </summary>
        public static int setToolTblSave()
        {
            s_80001 TmpSerStruct = new s_80001();
            TmpSerStruct.Init();
            if (!Interface.TransferData( ref TmpSerStruct ))
            {
                return 0;
            }
            return TmpSerStruct.Return_Data;
        }

        public static int clrToolTblSave()
        {
            s_80002 TmpSerStruct = new s_80002();
            TmpSerStruct.Init();
            if (!Interface.TransferData( ref TmpSerStruct ))
            {
                return 0;
            }
            return TmpSerStruct.Return_Data;
        }

        public static uint SaveLifeCntData()
        {
            s_80005 TmpSerStruct = new s_80005();
            TmpSerStruct.Init();
            if (!Interface.TransferData( ref TmpSerStruct ))
            {
                return 0;
            }
            return TmpSerStruct.Return_Data;
        }

        public static int setToolRow_ClearTable()
        {
            s_80006 TmpSerStruct = new s_80006();
            TmpSerStruct.Init();
            // Unlike the other methods here, this one calls the TransferData overload that takes
            // the struct both by value and by reference, plus true, 30000 and 60000. Only the ref
            // copy is read afterwards.
            if (!Interface.TransferData( TmpSerStruct, ref TmpSerStruct, true, 30000, 60000 ))
            {
                return 0;
            }
            return TmpSerStruct.Return_Data;
        }

        /// <summary>
        /// Returns the one-byte Return_Data, or 0 if the transfer fails.
        /// </summary>
        public static byte getToolManagement_TMU()
        {
            s_80007 TmpSerStruct = new s_80007();
            TmpSerStruct.Init();
            if (!Interface.TransferData( ref TmpSerStruct ))
            {
                return 0;
            }
            return TmpSerStruct.Return_Data;
        }

        /// <summary>
        /// If the transfer fails, this returns -1 and leaves oError as passed. Otherwise oError
        /// receives Error_Data and the int Return_Data is returned.
        /// </summary>
        public static int getToolRow_ClearTable( ref ulong oError )
        {
            s_80008 TmpSerStruct = new s_80008();
            TmpSerStruct.Init();
            if (!Interface.TransferData( ref TmpSerStruct ))
            {
                return -1;
            }
            oError = TmpSerStruct.Error_Data;
            return TmpSerStruct.Return_Data;
        }
    }
} 
