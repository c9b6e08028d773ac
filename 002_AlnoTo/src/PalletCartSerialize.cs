/*
 * Wraps the pallet-cartridge table calls on the Java side. Each public method fills a matching
 * struct with its arguments, lets Init stamp the method ID and parameter headers, and passes the
 * struct to Interface.TransferData by reference. After the exchange the method reads Return_Data
 * back out of the same struct; getPalletCart_CartIndex also reads back the two index fields. Every
 * parameter travels as an sParData header (direction plus byte length) followed directly by its
 * data field, and NumOfParams counts these pairs including the return slot. A failed transfer
 * makes each method return 0 and leaves any ref arguments untouched.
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
        /// Must be the same as the s_110301, c_110301, structures in java 
        /// </summary>
        internal class PalletCartSerialize
        {
            /// <summary>
            /// Each constant is written into exactly one frame's header by its Init and must equal
            /// the ID the Java side dispatches on.
            /// </summary>
            private static uint M_getPalletCartTableLength = 110301, 
                                M_getPalletCartLength = 110302,
                                M_getPalletCartSpSbyLength = 110303, M_getPalletCartStartOfSpCart = 110304,

                                M_getPalletCart_PalletRowId = 110308, M_getPalletCart_CartIndex = 110309, 

                                M_setPalletCart_PalletRowId = 110313,
                                M_setPalletCart_ReIntiTable = 110314,
                                M_setPalletCart_InsertPallet = 110315;


            /// <summary>
            /// Sequential layout fixes the byte order of header, parameter pairs and return slot;
            /// the Java structure reads them by position, so field order must not change.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            struct s_110301
            {
                public sBuffData MethodID;

                public sParData Return_Head;
                public Int32 Return_Data;

                public void Init()
                {
                    MethodID.MethodID = M_getPalletCartTableLength;
                    MethodID.NumOfParams = 1;
                    
                    Return_Head.Dir = eDataDir.d_ret;
                    Return_Head.Length = 4;
                    Return_Data = 0;
                }
            }
            /// <summary>
            /// Return the length of the physical database palletcart table
            /// </summary>
            /// <returns></returns>
            public static int getPalletCartTableLength()
            {
                s_110301 myData = new s_110301();
                myData.Init();

                // A 0 result covers both a failed transfer and a table length of 0 reported by the
                // Java side.
                if (Interface.TransferData(ref myData) == false)
                {
                    return 0;
                }
                return myData.Return_Data;

            }

            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            struct s_110302
            {
                public sBuffData MethodID;

                /// <summary>
                /// Input slot for n: direction d_in and length 4, the size of n_Data.
                /// </summary>
                public sParData n_Head;
                public Int32 n_Data;

                public sParData Return_Head;
                public Int32 Return_Data;

                public void Init()
                {
                    MethodID.MethodID = M_getPalletCartLength;
                    // 2 = the n slot plus the return slot.
                    MethodID.NumOfParams = 2;

                    n_Head.Dir = eDataDir.d_in;
                    n_Head.Length = 4;

                    Return_Head.Dir = eDataDir.d_ret;
                    Return_Head.Length = 4;
                    Return_Data = 0;
                }
            }
            public static int getPalletCartridgeLength(int n)
            {
                s_110302 myData=new s_110302();
                myData.Init();
                // Set after Init, which leaves n_Data at its default 0; for example,
                // getPalletCartridgeLength(3) sends 3 in this slot and returns the Int32 the Java
                // side writes into Return_Data.
                myData.n_Data = n;
                if (Interface.TransferData(ref myData) == false)
                {
                    return 0;
                }
                return myData.Return_Data;
            }

            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            struct s_110303
            {
                public sBuffData MethodID;

                public sParData Return_Head;
                public Int32 Return_Data;

                public void Init()
                {
                    MethodID.MethodID = M_getPalletCartSpSbyLength;
                    MethodID.NumOfParams = 1;

                    Return_Head.Dir = eDataDir.d_ret;
                    Return_Head.Length = 4;
                    Return_Data = 0;
                }
            }
            /// <summary>
            /// Same frame shape as getPalletCartTableLength, with only a return slot; the method ID
            /// that Init writes is the only difference.
            /// </summary>
            public static int getWorkMountLength()
            {
                s_110303 myData = new s_110303();
                myData.Init();

                if (Interface.TransferData(ref myData) == false)
                {
                    return 0;
                }
                return myData.Return_Data;
            }

            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            struct s_110304
            {
                public sBuffData MethodID;

                public sParData Return_Head;
                public Int32 Return_Data;

                public void Init()
                {
                    MethodID.MethodID = M_getPalletCartStartOfSpCart;
                    MethodID.NumOfParams = 1;

                    Return_Head.Dir = eDataDir.d_ret;
                    Return_Head.Length = 4;
                    Return_Data = 0;
                }
            }
            /// <summary>
            /// Again a return-only frame; only the method ID in the header distinguishes this
            /// request from the two before it.
            /// </summary>
            public static int getStartOfWorkMountCart()
            {
                s_110304 myData = new s_110304();
                myData.Init();

                if (Interface.TransferData(ref myData) == false)
                {
                    return 0;
                }
                return myData.Return_Data;
            }

            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            struct s_110308
            {
                public sBuffData MethodID;

                /// <summary>
                /// Cartridge slot first, then place slot; swapping the two field pairs would swap
                /// the values the Java side receives.
                /// </summary>
                public sParData CartID_Head;
                public Int32 CartID_Data;

                public sParData PlaceID_Head;
                public Int32 PlaceID_Data;

                public sParData Return_Head;
                public Int32 Return_Data;

                public void Init()
                {
                    MethodID.MethodID = M_getPalletCart_PalletRowId;
                    // 3 = cartridge, place and return slots.
                    MethodID.NumOfParams = 3;

                    CartID_Head.Dir = eDataDir.d_in;
                    CartID_Head.Length = 4;

                    PlaceID_Head.Dir = eDataDir.d_in;
                    PlaceID_Head.Length = 4;


                    Return_Head.Dir = eDataDir.d_ret;
                    Return_Head.Length = 4;
                    Return_Data = 0;
                }
            }
            public static int getPalletCart_RowId(int iCartID, int iPlaceID)
            {
                s_110308 myData = new s_110308();
                myData.Init();
                // For iCartID 2 and iPlaceID 5, the frame carries 2 and then 5 in its two input
                // slots, and the reply arrives in Return_Data.
                myData.CartID_Data = iCartID;
                myData.PlaceID_Data = iPlaceID;


                if (Interface.TransferData(ref myData) == false)
                {
                    return 0;
                }
                return myData.Return_Data;
            }

            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            struct s_110309
            {
                public sBuffData MethodID;

                public sParData iCartridge_Head;
                public Int32 iCartridge_Data;

                /// <summary>
                /// The start and end slots carry the caller's current values out and are read back
                /// after the exchange, so they work as in-out values.
                /// </summary>
                public sParData oStartIndex_Head;
                public Int32 oStartIndex_Data;

                public sParData oEndIndex_Head;
                public Int32 oEndIndex_Data;

                public sParData Return_Head;
                public Int32 Return_Data;

                public void Init()
                {
                    MethodID.MethodID = M_getPalletCart_CartIndex;
                    // 4 = cartridge, start index, end index and return slots.
                    MethodID.NumOfParams = 4;

                    iCartridge_Head.Dir = eDataDir.d_in;
                    iCartridge_Head.Length = 4;

                    oStartIndex_Head.Dir = eDataDir.d_in;
                    oStartIndex_Head.Length = 4;

                    oEndIndex_Head.Dir = eDataDir.d_in;
                    oEndIndex_Head.Length = 4;

                    Return_Head.Dir = eDataDir.d_ret;
                    Return_Head.Length = 4;
                    Return_Data = 0;
                }
            }
            public static int getPalletCart_CartIndex(int iCartridge, ref int oStartIndex, ref int oEndIndex)
            {
                s_110309 myData = new s_110309();
                myData.Init();
                myData.iCartridge_Data = iCartridge;
                // Seeds both index slots with what the caller passed, so they are defined in the
                // outgoing frame.
                myData.oStartIndex_Data = oStartIndex;
                myData.oEndIndex_Data = oEndIndex;

                if (Interface.TransferData(ref myData) == false)
                {
                    return 0;
                }

                // Copied back only after a successful transfer; on failure oStartIndex and
                // oEndIndex keep the values the caller passed in.
                oStartIndex = myData.oStartIndex_Data;
                oEndIndex = myData.oEndIndex_Data;
                
                return myData.Return_Data;
            }

            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            struct s_110313
            {
                public sBuffData MethodID;

                public sParData CartID_Head;
                public Int32 CartID_Data;

                public sParData PlaceID_Head;
                public Int32 PlaceID_Data;

                public sParData data_Head;
                public Int32 data_Data;

                public sParData UseMutex_Head;
                /// <summary>
                /// U1 marshals the bool as one byte, matching UseMutex_Head.Length of 1; default
                /// Boolean marshalling in a struct uses 4 bytes, which would shift Return_Head and
                /// Return_Data.
                /// </summary>
                [MarshalAs(UnmanagedType.U1)]
                public Boolean UseMutex_Data;

                public sParData Return_Head;
                public Int32 Return_Data;

                public void Init()
                {
                    MethodID.MethodID = M_setPalletCart_PalletRowId;
                    // 5 = cartridge, place, data, mutex flag and return slots.
                    MethodID.NumOfParams = 5;

                    CartID_Head.Dir = eDataDir.d_in;
                    CartID_Head.Length = 4;

                    PlaceID_Head.Dir = eDataDir.d_in;
                    PlaceID_Head.Length = 4;



                    data_Head.Dir = eDataDir.d_in;
                    data_Head.Length = 4;

                    UseMutex_Head.Dir = eDataDir.d_in;
                    UseMutex_Head.Length = 1;

                    Return_Head.Dir = eDataDir.d_ret;
                    Return_Head.Length = 4;
                    Return_Data = 0;
                }
            }
            public static int setPalletCart_RowId(int iCartID, int iPlaceID, int data, bool UseMutex)
            {
                s_110313 myData = new s_110313();
                myData.Init();
                myData.CartID_Data = iCartID;
                myData.PlaceID_Data = iPlaceID;
                myData.data_Data = data;
                // UseMutex is sent as-is in its one-byte slot; this class does no locking of its
                // own.
                myData.UseMutex_Data = UseMutex;


                if (Interface.TransferData(ref myData) == false)
                {
                    return 0;
                }

                // Returns the Int32 the Java side wrote, or 0 through the failure branch above.
                return myData.Return_Data;
            }

            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            struct s_110314
            {
                public sBuffData MethodID;

                public sParData Return_Head;
                public Int32 Return_Data;

                public void Init()
                {
                    MethodID.MethodID = M_setPalletCart_ReIntiTable;
                    MethodID.NumOfParams = 1;

                    Return_Head.Dir = eDataDir.d_ret;
                    Return_Head.Length = 4;
                    Return_Data = 0;
                }
            }
            /// <summary>
            /// Return-only frame: no arguments are sent, and the reply is read from Return_Data as
            /// in the length queries.
            /// </summary>
            public static int setPalletCart_ReIntiTable()
            {
                s_110314 myData = new s_110314();
                myData.Init();

                if (Interface.TransferData(ref myData) == false)
                {
                    return 0;
                }
                return myData.Return_Data;
            }

            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            struct s_110315
            {
                public sBuffData MethodID;

                public sParData iCartridgeId_Head;
                public Int32 iCartridgeId_Data;

                public sParData iPotId_Head;
                public Int32 iPotId_Data;

                public sParData iToolRowId_Head;
                public Int32 iToolRowId_Data;

                public sParData UseMutex_Head;
                [MarshalAs(UnmanagedType.U1)]
                public Boolean UseMutex_Data;

                public sParData Return_Head;
                /// <summary>
                /// Return slot placed after the one-byte mutex flag, so its offset depends on the
                /// U1 marshalling above.
                /// </summary>
                public Int32 Return_Data;

                public void Init()
                {
                    MethodID.MethodID = M_setPalletCart_InsertPallet;
                    // 5 = cartridge, pot, tool row, mutex flag and return slots.
                    MethodID.NumOfParams = 5;

                    iCartridgeId_Head.Dir = eDataDir.d_in;
                    iCartridgeId_Head.Length = 4;

                    iPotId_Head.Dir = eDataDir.d_in;
                    iPotId_Head.Length = 4;

                    iToolRowId_Head.Dir = eDataDir.d_in;
                    iToolRowId_Head.Length = 4;

                    UseMutex_Head.Dir = eDataDir.d_in;
                    UseMutex_Head.Length = 1;

                    Return_Head.Dir = eDataDir.d_ret;
                    Return_Head.Length = 4;
                    Return_Data = 0;
                }
            }
            public static int setPalletCart_InsertPallet(int iCartridgeId, int iPotId, int iRowId, bool UseMutex)
            {
                s_110315 myData = new s_110315();
                myData.Init();
                myData.iCartridgeId_Data = iCartridgeId;
                myData.iPotId_Data = iPotId;
                // The iRowId argument fills the iToolRowId_Data field, the third input slot, even
                // though the names differ.
                myData.iToolRowId_Data = iRowId;
                myData.UseMutex_Data = UseMutex;


                if (Interface.TransferData(ref myData) == false)
                {
                    return 0;
                }
                return myData.Return_Data;
            }
        }

    }
}
