/*
 * Builds fixed-layout request frames for the pallet-management calls and passes each to
 * Interface.TransferData, which exchanges it with the Java side. Every public method then reads
 * its result back out of the same struct. Each frame starts with an sBuffData header holding the
 * method ID and the parameter count. Data fields follow, most of them preceded by an sParData
 * header giving their direction and byte length. Init must run before the transfer, because it is
 * the only place the method ID and headers are filled in.
 */
using System;
using System.Runtime.InteropServices;
using VELRETORInternal;
using static AlnoTo.InterfaceConfig;

namespace AlnoTo
{
    namespace Direct.PalletManagement
    {
        /// <summary>
        /// This class exchange data to java 
        /// Must be the same as the s_110001, c_110001, structures in java 
        /// </summary>
        internal class InitSerialize
        {
            /// <summary>
            /// Each ID goes into exactly one frame's header and must equal the ID the Java side
            /// dispatches on; s_110001 to s_110007 each use one of these five.
            /// </summary>
            private static uint M_setPalletTblSave = 110001,
                                M_clrPalletTblSave = 110002,
                                M_GetPalletLoadErrors = 110004,
                                M_setPallet_ClearTable = 110006,
                                M_getPalletManagement_PAL = 110007;
                                
            /// <summary>
            /// Sequential layout keeps the fields in declared order, which is the order the Java
            /// structure reads; inserting or reordering a field shifts every later offset.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            struct s_110001
            {
                public sBuffData MethodID;

                public sParData Return_Head;
                public Int32 Return_Data;

                public void Init()
                {
                    MethodID.MethodID = M_setPalletTblSave;
                    // NumOfParams counts the sParData-headed slots, and here the return value is
                    // the only one.
                    MethodID.NumOfParams = 1;

                    Return_Head.Dir = eDataDir.d_ret;
                    // 4 is the byte size of the Int32 Return_Data; a header length must agree with
                    // the field that follows it.
                    Return_Head.Length = 4;
                    Return_Data = 0;
                }
            }
            /// <summary>
            /// Functions saves the whole content to the database assigned to the processgroup
            /// </summary>
            /// <returns></returns>
            public static int setPalletTblSave()
                
            {
                s_110001 myData = new s_110001();
                myData.Init();

                // The frame goes by reference, so on success Return_Data holds the value written
                // back; on failure 0 is returned, which looks the same as a remote reply of 0.
                if (Interface.TransferData(ref myData) == false)
                {
                    return 0;
                }

                return myData.Return_Data;

            }

            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            struct s_110002
            {
                public sBuffData MethodID;

                public sParData Return_Head;
                public Int32 Return_Data;

                public void Init()
                {
                    MethodID.MethodID = M_clrPalletTblSave;
                    MethodID.NumOfParams = 1;

                    Return_Head.Dir = eDataDir.d_ret;
                    Return_Head.Length = 4;
                    Return_Data = 0;
                }
            }
            /// <summary>
            /// functions delete all the contents of the associated database
            /// </summary>
            /// <returns></returns>
            public static int clrPalletTblSave()
            {
                s_110002 myData = new s_110002();
                myData.Init();

                if (Interface.TransferData(ref myData) == false)
                {
                    return 0;
                }
                else
                {
                    return myData.Return_Data;
                }
            }

            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            struct s_110004
            {
                public sBuffData MethodID;

                /// <summary>
                /// Unlike the other frames, these arguments have no sParData headers and follow the
                /// method header directly; NumOfParams 5 equals the five arguments, so Return_Data
                /// is not among them.
                /// </summary>
                public UInt32 iPalletsErrLen;
                /// <summary>
                /// SizeConst fixes the marshalled array at 1001 elements (8008 bytes) whatever
                /// iPalletsErrLen says; the Java structure must use the same count.
                /// </summary>
                [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1001)]
                public UInt64[] oPalletReadErr;
                [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1001)]
                public UInt64[] oPalletWriteErr;
                public UInt32 iCartErrLen;
                /// <summary>
                /// 1003 one-byte entries, so this array adds 1003 bytes before Return_Data.
                /// </summary>
                [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1003)]
                public Byte[] oCartLoadErr;

                public UInt32 Return_Data;

                public void Init()
                {
                    MethodID.MethodID = M_GetPalletLoadErrors;
                    MethodID.NumOfParams = 5;

                    Return_Data = 0;
                }
            }
            /// <summary>
            /// Reads the load and write errors of the pallet and cartridge tables
            /// </summary>
            /// <param name="iPalletsErrLen">Length of oPallet..</param>
            /// <param name="oPalletReadErr">Returns aray with the RowId which has a load error</param>
            /// <param name="oPalletWriteErr">Returns aray with the RowId which has a write error</param>
            /// <param name="iCartErrLen"></param>
            /// <param name="oCartLoadErr"></param>
            /// <returns></returns>
            public static UInt32 GetLoadErrors(UInt32 iPalletsErrLen, ref UInt64[] oPalletReadErr, ref UInt64[] oPalletWriteErr,
                                               UInt32 iCartErrLen, ref Byte[] oCartLoadErr)
            {
                s_110004 myData=new s_110004();
                myData.Init();
                // Only the two lengths are copied in, and the three array fields are not set here
                // before the exchange.
                myData.iPalletsErrLen = iPalletsErrLen;
                myData.iCartErrLen = iCartErrLen;

                if (Interface.TransferData(ref myData) == false)
                {
                    return 0;
                }

                // Replaces the caller's array references with the frame's arrays rather than
                // copying into them; the early return on failure leaves the caller's arrays as
                // they were.
                oPalletReadErr = myData.oPalletReadErr;
                oPalletWriteErr = myData.oPalletWriteErr;
                oCartLoadErr = myData.oCartLoadErr;

                return myData.Return_Data;
            }

            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            struct s_110006
            {
                public sBuffData MethodID;

                public sParData Return_Head;
                public Int32 Return_Data;

                public void Init()
                {
                    MethodID.MethodID = M_setPallet_ClearTable;
                    MethodID.NumOfParams = 1;

                    Return_Head.Dir = eDataDir.d_ret;
                    Return_Head.Length = 4;
                    Return_Data = 0;
                }
            }
            /// <summary>
            /// Sets the Pallet- and toolholder cartridge table back to original values
            /// </summary>
            /// <returns></returns>
            public static int setPallet_ClearTable()
            {
                s_110006 myData = new s_110006();
                myData.Init();

                // Uses the generic overload with explicit extra arguments instead of the single
                // ref form used elsewhere; myData is passed once by value and once by reference,
                // and Return_Data is read from the referenced one.
                if (Interface.TransferData< s_110006, s_110006>(myData, ref myData, true, 10000, 30000 ) == false)
                {
                    return 0;
                }
                return myData.Return_Data;
            }

            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            struct s_110007
            {
                public sBuffData MethodID;

                public sParData Return_Head;
                /// <summary>
                /// A single Byte result, which is why Return_Head.Length is 1 here instead of 4.
                /// </summary>
                public Byte Return_Data;

                public void Init()
                {
                    MethodID.MethodID = M_getPalletManagement_PAL;
                    MethodID.NumOfParams = 1;

                    Return_Head.Dir = eDataDir.d_ret;
                    Return_Head.Length = 1;
                    Return_Data = 0;
                }
            }
            /// <summary>
            /// Activates the optimal pallet small
            /// </summary>
            /// <returns></returns>
            public static Byte getPallet_PAL()
            {
                s_110007 myData = new s_110007();
                myData.Init();

                if (Interface.TransferData(ref myData) == false)
                {
                    return 0;
                }
                
                return myData.Return_Data;
            }

        }
    }
}
