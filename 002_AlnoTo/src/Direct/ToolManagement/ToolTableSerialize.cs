/*
 * Builds fixed-layout request records for reading and writing tool-table rows, and sends each one
 * through VELRETORInternal.Interface.TransferData. Every public static method follows the same
 * path. It creates a zeroed struct and calls its Init, which stamps the method ID from the static
 * fields above, the parameter count, and each head's direction and byte length. It then copies the
 * arguments into the matching _Data fields, passes the struct by ref, and reads Return_Data and
 * any out field back from that same local. The only shared state is the set of static ID fields
 * that the Init methods read. When TransferData returns false, the wrappers return 0, false or -1,
 * or leave their ref argument untouched, depending on the method.
 */
using static AlnoTo.InterfaceConfig;
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.ToolManagement
{
    /// <summary>
    /// Holds only static members and private nested request structs, so every wrapper is called on
    /// the class itself without creating an instance; the structs cannot be built from outside, so
    /// callers always reach the transfer through these wrappers.
    /// </summary>
    class ToolTableSerialize
    {
        #region enum

        /// <summary>
        /// Method IDs that the Init of each struct writes into MethodID.MethodID. Each struct is
        /// named after the ID it carries: M_getToolTableLength is 80101 and is stamped by
        /// s_80101.Init. The read IDs run from 80101 to 80120 in one continuous sequence.
        /// </summary>
        static UInt32 M_getToolTableLength = 80101;
        static UInt32 M_getNumbUsedUserData = 80102;
        static UInt32 M_getToolRow_Id = 80103;
        static UInt32 M_getToolRow_NickName = 80104;
        static UInt32 M_getToolRow_LifeCount = 80105;
        static UInt32 M_getToolRow_LifeMax = 80106;
        static UInt32 M_getToolRow_LifeNotice = 80107;
        static UInt32 M_getToolRow_LifeState = 80108;
        static UInt32 M_getToolRow_Info = 80109;
        static UInt32 M_getToolRow_Width = 80110;
        static UInt32 M_getToolRow_Hindex = 80111;
        static UInt32 M_getToolRow_Dindex = 80112;
        static UInt32 M_getToolRow_Gindex = 80113;
        static UInt32 M_getToolRow_Windex = 80114;
        static UInt32 M_getToolRow_SpindleSpeed = 80115;
        static UInt32 M_getToolRow_FeedRate = 80116;
        static UInt32 M_getToolRow_UserBit = 80117;
        static UInt32 M_getToolRow_UserDouble = 80118;
        static UInt32 M_getToolRow_CartridgeId = 80119;
        static UInt32 M_getToolRow_PotId = 80120;

        /// <summary>
        /// Write IDs continue from 80121 to 80136, one per setter struct from s_80121 to s_80136,
        /// each stamped by that struct's Init.
        /// </summary>
        static UInt32 M_setToolRow_Id = 80121;
        static UInt32 M_setToolRow_NickName = 80122;
        static UInt32 M_setToolRow_LifeCount = 80123;
        static UInt32 M_setToolRow_LifeMax = 80124;
        static UInt32 M_setToolRow_LifeNotice = 80125;
        static UInt32 M_setToolRow_LifeState = 80126;
        static UInt32 M_setToolRow_Info = 80127;
        static UInt32 M_setToolRow_Width = 80128;
        static UInt32 M_setToolRow_Hindex = 80129;
        static UInt32 M_setToolRow_Dindex = 80130;
        static UInt32 M_setToolRow_Gindex = 80131;
        static UInt32 M_setToolRow_Windex = 80132;
        static UInt32 M_setToolRow_SpindleSpeed = 80133;
        static UInt32 M_setToolRow_FeedRate = 80134;
        static UInt32 M_setToolRow_UserBit = 80135;
        static UInt32 M_setToolRow_UserDouble = 80136;
        /// <summary>
        /// This read ID sits among the write IDs and is carried by s_80137, which returns a whole
        /// row block rather than one field.
        /// </summary>
        static UInt32 M_getToolRow_AllData = 80137;
        /// <summary>
        /// No s_80140 exists: the ID 80140 below is carried by s_80121 through
        /// Init_set_ReplacementId, so two setters share that struct's layout.
        /// </summary>
        static UInt32 M_setToolRow_ClearAllData = 80139;
        static UInt32 M_setToolRow_ReplacementId = 80140;
        static UInt32 M_setToolRow_CuttingEdge = 80141;

        #endregion

        #region structs

        /// <summary>
        /// Sequential layout keeps the fields in declaration order. The record is therefore the
        /// MethodID header, then one head/data pair per parameter, with the return pair always
        /// last. CharSet.Unicode only changes the layout of structs that contain a string field.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80101
        {
            /// <summary>
            /// Header that carries the method ID and the parameter count, both filled by Init; a
            /// fresh struct has both at 0.
            /// </summary>
            public sBuffData MethodID;

            /// <summary>
            /// Only a return pair here, because the table length query takes no input.
            /// </summary>
            public sParData Return_Head;
            public Int32 Return_Data;

            /// <summary>
            /// Must run before TransferData; without it the request would go out with ID 0 and
            /// every head zeroed.
            /// </summary>
            public void Init()
            {
                MethodID.MethodID = M_getToolTableLength;
                // NumOfParams counts every sParData head, the return head included. Here only
                // Return_Head exists, so the count is 1; s_80103 adds n_Head and gives 2.
                MethodID.NumOfParams = 1;

                Return_Head.Dir = eDataDir.d_ret;
                // Each head's Length is the byte size of the data field that follows it, so an
                // Int32 gives 4.
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Same shape as s_80101, one returned Int32 and no input; the request differs only in the
        /// ID stamped by Init.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80102
        {
            public sBuffData MethodID;

            public sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_getNumbUsedUserData;
                MethodID.NumOfParams = 1;

                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Row-indexed read: n_Data is the only input, and the Int32 answer is read from
        /// Return_Data after the transfer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80103
        {
            public sBuffData MethodID;

            public sParData n_Head;
            public Int32 n_Data;

            public sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_getToolRow_Id;
                MethodID.NumOfParams = 2;

                // Marks n as input with 4 bytes. n_Data itself stays at its zero default until the
                // wrapper assigns the caller's row after Init.
                n_Head.Dir = eDataDir.d_in;
                n_Head.Length = 4;

                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Nickname read: the text comes back through the d_out data_Data field, not through the
        /// return pair.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80104
        {
            public sBuffData MethodID;

            public sParData n_Head;
            public Int32 n_Data;

            public sParData data_Head;
            /// <summary>
            /// ByValTStr with SizeConst 512 under CharSet.Unicode stores 512 UTF-16 characters
            /// inline at 2 bytes each, which gives the 1024 declared in data_Head.Length below.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
            public string data_Data;

            public sParData Return_Head;
            /// <summary>
            /// A single byte, matching Return_Head.Length 1.
            /// </summary>
            public byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_getToolRow_NickName;
                MethodID.NumOfParams = 3;

                n_Head.Dir = eDataDir.d_in;
                n_Head.Length = 4;

                data_Head.Dir = eDataDir.d_out;
                data_Head.Length = 1024;

                // The return head is marked d_void, and the wrapper reads only data_Data, never
                // Return_Data.
                Return_Head.Dir = eDataDir.d_void;
                Return_Head.Length = 1;
                Return_Data = 0;

            }
        }

        /// <summary>
        /// Returns an unsigned value; UInt32 is still 4 bytes, so Return_Head.Length stays 4 as for
        /// the signed reads.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80105
        {
            public sBuffData MethodID;

            public sParData n_Head;
            public Int32 n_Data;

            public sParData Return_Head;
            public UInt32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_getToolRow_LifeCount;
                MethodID.NumOfParams = 2;

                n_Head.Dir = eDataDir.d_in;
                n_Head.Length = 4;


                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Same layout and Init as s_80105; only the LifeMax ID differs.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80106
        {
            public sBuffData MethodID;

            public sParData n_Head;
            public Int32 n_Data;

            public sParData Return_Head;
            public UInt32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_getToolRow_LifeMax;
                MethodID.NumOfParams = 2;

                n_Head.Dir = eDataDir.d_in;
                n_Head.Length = 4;


                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Same layout and Init as s_80105; only the LifeNotice ID differs.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80107
        {
            public sBuffData MethodID;

            public sParData n_Head;
            public Int32 n_Data;

            public sParData Return_Head;
            public UInt32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_getToolRow_LifeNotice;
                MethodID.NumOfParams = 2;

                n_Head.Dir = eDataDir.d_in;
                n_Head.Length = 4;


                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Same two-head layout as the life reads, but the result is a signed Int32.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80108
        {
            public sBuffData MethodID;

            public sParData n_Head;
            public Int32 n_Data;

            public sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_getToolRow_LifeState;
                MethodID.NumOfParams = 2;

                n_Head.Dir = eDataDir.d_in;
                n_Head.Length = 4;


                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Two heads, n in and Int32 out; only M_getToolRow_Info sets this request apart from
        /// s_80108.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80109
        {
            public sBuffData MethodID;

            public sParData n_Head;
            public Int32 n_Data;

            public sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_getToolRow_Info;
                MethodID.NumOfParams = 2;

                n_Head.Dir = eDataDir.d_in;
                n_Head.Length = 4;


                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;

            }
        }

        /// <summary>
        /// Two-head Int32 row read stamped with the Width ID.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80110
        {
            public sBuffData MethodID;

            public sParData n_Head;
            public Int32 n_Data;

            public sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_getToolRow_Width;
                MethodID.NumOfParams = 2;

                n_Head.Dir = eDataDir.d_in;
                n_Head.Length = 4;


                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;

            }
        }

        /// <summary>
        /// Two-head Int32 row read stamped with the Hindex ID; the matching write request is
        /// s_80129.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80111
        {
            public sBuffData MethodID;

            public sParData n_Head;
            public Int32 n_Data;

            public sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_getToolRow_Hindex;
                MethodID.NumOfParams = 2;

                n_Head.Dir = eDataDir.d_in;
                n_Head.Length = 4;


                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;

            }
        }

        /// <summary>
        /// Two-head Int32 row read stamped with the Dindex ID; the matching write request is
        /// s_80130.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80112
        {
            public sBuffData MethodID;

            public sParData n_Head;
            public Int32 n_Data;

            public sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_getToolRow_Dindex;
                MethodID.NumOfParams = 2;

                n_Head.Dir = eDataDir.d_in;
                n_Head.Length = 4;


                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;

            }
        }

        /// <summary>
        /// Two-head Int32 row read stamped with the Gindex ID; the matching write request is
        /// s_80131.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80113
        {
            public sBuffData MethodID;

            public sParData n_Head;
            public Int32 n_Data;

            public sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_getToolRow_Gindex;
                MethodID.NumOfParams = 2;

                n_Head.Dir = eDataDir.d_in;
                n_Head.Length = 4;


                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;

            }
        }

        /// <summary>
        /// Two-head Int32 row read stamped with the Windex ID; the matching write request is
        /// s_80132.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80114
        {
            public sBuffData MethodID;

            public sParData n_Head;
            public Int32 n_Data;

            public sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_getToolRow_Windex;
                MethodID.NumOfParams = 2;

                n_Head.Dir = eDataDir.d_in;
                n_Head.Length = 4;


                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;

            }
        }

        /// <summary>
        /// Reads the spindle speed as an Int32 through the return pair, while its writer s_80133
        /// also sends an Int32.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80115
        {
            public sBuffData MethodID;

            public sParData n_Head;
            public Int32 n_Data;

            public sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_getToolRow_SpindleSpeed;
                MethodID.NumOfParams = 2;

                n_Head.Dir = eDataDir.d_in;
                n_Head.Length = 4;


                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;

            }
        }

        /// <summary>
        /// Feed read: the double comes back through the d_out oFeed pair, and the return pair
        /// carries a one-byte bool. The count is three heads: n, oFeed and Return.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80116
        {
            public sBuffData MethodID;

            public sParData n_Head;
            public Int32 n_Data;

            public sParData oFeed_Head;
            public double oFeed;

            public sParData Return_Head;
            /// <summary>
            /// U1 marshals the bool as one byte to match Return_Head.Length 1; the default for a
            /// bool struct field is a 4-byte BOOL, which would shift the layout.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_getToolRow_FeedRate;
                MethodID.NumOfParams = 3;

                n_Head.Dir = eDataDir.d_in;
                n_Head.Length = 4;

                oFeed_Head.Dir = eDataDir.d_out;
                // 8 bytes for the double that the wrapper copies out after the transfer.
                oFeed_Head.Length = 8;
                oFeed = 0;

                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = false;

            }
        }

        /// <summary>
        /// Two-head Int32 read stamped with the UserBit ID; the matching write request is s_80135.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80117
        {
            public sBuffData MethodID;

            public sParData n_Head;
            public Int32 n_Data;

            public sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_getToolRow_UserBit;
                MethodID.NumOfParams = 2;

                n_Head.Dir = eDataDir.d_in;
                n_Head.Length = 4;


                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;

            }
        }

        /// <summary>
        /// UserDouble read with four heads: row n, the slot index, the d_out double and the Int32
        /// return. The count of 4 in Init follows from them.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80118
        {
            public sBuffData MethodID;

            public sParData n_Head;
            public Int32 n_Data;

            public sParData iIndex_Head;
            public Int32 iIndex_Data;

            public sParData oData_Head;
            public double oData_Data;

            public sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_getToolRow_UserDouble;
                MethodID.NumOfParams = 4;

                n_Head.Dir = eDataDir.d_in;
                n_Head.Length = 4;

                iIndex_Head.Dir = eDataDir.d_in;
                iIndex_Head.Length = 4;

                // Declared as output, yet the wrapper copies the caller's value in before sending,
                // so the slot is not zero on the way out.
                oData_Head.Dir = eDataDir.d_out;
                oData_Head.Length = 8;

                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;

            }
        }

        /// <summary>
        /// Two-head Int32 read stamped with the CartridgeId ID.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80119
        {
            public sBuffData MethodID;

            public sParData n_Head;
            public Int32 n_Data;

            public sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_getToolRow_CartridgeId;
                MethodID.NumOfParams = 2;

                n_Head.Dir = eDataDir.d_in;
                n_Head.Length = 4;


                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;

            }
        }

        /// <summary>
        /// Two-head Int32 read stamped with the PotId ID.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80120
        {
            public sBuffData MethodID;

            public sParData n_Head;
            public Int32 n_Data;

            public sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_getToolRow_PotId;
                MethodID.NumOfParams = 2;

                n_Head.Dir = eDataDir.d_in;
                n_Head.Length = 4;


                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;

            }
        }

        /// <summary>
        /// Shared by two setters: Init_set_Id and Init_set_ReplacementId stamp different IDs over
        /// the same layout of n, data, UseMutex and return.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80121
        {
            public sBuffData MethodID;

            public sParData n_Head;
            public Int32 n_Data;

            public sParData data_Head;
            public Int32 data_Data;

            public sParData UseMutex_Head;
            /// <summary>
            /// Sent as one byte to match UseMutex_Head.Length 1.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;

            public sParData Return_Head;
            public Int32 Return_Data;

            /// <summary>
            /// Private and leaves MethodID.MethodID untouched, so code outside the struct must call
            /// one of the two Init_set_ methods to get an ID into the request.
            /// </summary>
            void Init()
            {
                // Four heads: n, data, UseMutex and the return pair.
                MethodID.NumOfParams = 4;

                n_Head.Dir = eDataDir.d_in;
                n_Head.Length = 4;

                data_Head.Dir = eDataDir.d_in;
                data_Head.Length = 4;

                UseMutex_Head.Dir = eDataDir.d_in;
                UseMutex_Head.Length = 1;

                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;

            }

            public void Init_set_Id()
            {
                Init();
                // This line is what gives the request the M_setToolRow_Id ID, because Init does
                // not set it.
                MethodID.MethodID = M_setToolRow_Id;
            }


            public void Init_set_ReplacementId()
            {
                Init();
                // The same layout goes out under M_setToolRow_ReplacementId, 80140, instead.
                MethodID.MethodID = M_setToolRow_ReplacementId;
            }

        }

        /// <summary>
        /// Nickname write: data_Data is input here, using the same 512-character inline buffer as
        /// the read in s_80104.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80122
        {
            public sBuffData MethodID;

            public sParData n_Head;
            public Int32 n_Data;

            public sParData data_Head;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
            public string data_Data;

            public sParData UseMutex_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;

            public sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_setToolRow_NickName;
                MethodID.NumOfParams = 4;

                n_Head.Dir = eDataDir.d_in;
                n_Head.Length = 4;

                data_Head.Dir = eDataDir.d_in;
                // 512 UTF-16 characters at 2 bytes each give the 1024 bytes, the same as the read.
                data_Head.Length = 1024;

                UseMutex_Head.Dir = eDataDir.d_in;
                UseMutex_Head.Length = 1;

                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;

            }
        }

        /// <summary>
        /// Life-count write: the value is UInt32, and UseMutex travels as a one-byte flag after it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80123
        {
            public sBuffData MethodID;

            public sParData n_Head;
            public Int32 n_Data;

            public sParData data_Head;
            public UInt32 data_Data;

            public sParData UseMutex_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;

            public sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_setToolRow_LifeCount;
                MethodID.NumOfParams = 4;

                n_Head.Dir = eDataDir.d_in;
                n_Head.Length = 4;

                data_Head.Dir = eDataDir.d_in;
                data_Head.Length = 4;

                UseMutex_Head.Dir = eDataDir.d_in;
                UseMutex_Head.Length = 1;

                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;

            }
        }

        /// <summary>
        /// Same layout as s_80123, with the LifeMax ID; the value is UInt32.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80124
        {
            public sBuffData MethodID;

            public sParData n_Head;
            public Int32 n_Data;

            public sParData data_Head;
            public UInt32 data_Data;

            public sParData UseMutex_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;

            public sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_setToolRow_LifeMax;
                MethodID.NumOfParams = 4;

                n_Head.Dir = eDataDir.d_in;
                n_Head.Length = 4;

                data_Head.Dir = eDataDir.d_in;
                data_Head.Length = 4;

                UseMutex_Head.Dir = eDataDir.d_in;
                UseMutex_Head.Length = 1;

                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;

            }
        }

        /// <summary>
        /// Same layout as s_80123, with the LifeNotice ID; the value is UInt32.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80125
        {
            public sBuffData MethodID;

            public sParData n_Head;
            public Int32 n_Data;

            public sParData data_Head;
            public UInt32 data_Data;

            public sParData UseMutex_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;

            public sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_setToolRow_LifeNotice;
                MethodID.NumOfParams = 4;

                n_Head.Dir = eDataDir.d_in;
                n_Head.Length = 4;

                data_Head.Dir = eDataDir.d_in;
                data_Head.Length = 4;

                UseMutex_Head.Dir = eDataDir.d_in;
                UseMutex_Head.Length = 1;

                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Life-state write: unlike the three life writes before it, the value is a signed Int32,
        /// matching the read in s_80108.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80126
        {
            public sBuffData MethodID;

            public sParData n_Head;
            public Int32 n_Data;

            public sParData data_Head;
            public Int32 data_Data;

            public sParData UseMutex_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;

            public sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_setToolRow_LifeState;
                MethodID.NumOfParams = 4;

                n_Head.Dir = eDataDir.d_in;
                n_Head.Length = 4;

                data_Head.Dir = eDataDir.d_in;
                data_Head.Length = 4;

                UseMutex_Head.Dir = eDataDir.d_in;
                UseMutex_Head.Length = 1;

                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;

            }
        }

        /// <summary>
        /// Info write: one Int32 value, four heads, stamped with the Info ID.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80127
        {
            public sBuffData MethodID;

            public sParData n_Head;
            public Int32 n_Data;

            public sParData data_Head;
            public Int32 data_Data;

            public sParData UseMutex_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;

            public sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_setToolRow_Info;
                MethodID.NumOfParams = 4;

                n_Head.Dir = eDataDir.d_in;
                n_Head.Length = 4;

                data_Head.Dir = eDataDir.d_in;
                data_Head.Length = 4;

                UseMutex_Head.Dir = eDataDir.d_in;
                UseMutex_Head.Length = 1;

                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Width write: one Int32 value, four heads, stamped with the Width ID.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80128
        {
            public sBuffData MethodID;

            public sParData n_Head;
            public Int32 n_Data;

            public sParData data_Head;
            public Int32 data_Data;

            public sParData UseMutex_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;

            public sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_setToolRow_Width;
                MethodID.NumOfParams = 4;

                n_Head.Dir = eDataDir.d_in;
                n_Head.Length = 4;

                data_Head.Dir = eDataDir.d_in;
                data_Head.Length = 4;

                UseMutex_Head.Dir = eDataDir.d_in;
                UseMutex_Head.Length = 1;

                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;

            }
        }

        /// <summary>
        /// Hindex write; the value field is named iHindex_Data, but the layout matches the other
        /// Int32 writes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80129
        {
            public sBuffData MethodID;

            public sParData n_Head;
            public Int32 n_Data;

            public sParData iHindex_Head;
            public Int32 iHindex_Data;

            public sParData UseMutex_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;

            public sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_setToolRow_Hindex;
                MethodID.NumOfParams = 4;

                n_Head.Dir = eDataDir.d_in;
                n_Head.Length = 4;

                iHindex_Head.Dir = eDataDir.d_in;
                iHindex_Head.Length = 4;

                UseMutex_Head.Dir = eDataDir.d_in;
                UseMutex_Head.Length = 1;

                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;

            }
        }

        /// <summary>
        /// Dindex write with the same four-head Int32 layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80130
        {
            public sBuffData MethodID;

            public sParData n_Head;
            public Int32 n_Data;

            public sParData iDindex_Head;
            public Int32 iDindex_Data;

            public sParData UseMutex_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;

            public sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_setToolRow_Dindex;
                MethodID.NumOfParams = 4;

                n_Head.Dir = eDataDir.d_in;
                n_Head.Length = 4;

                iDindex_Head.Dir = eDataDir.d_in;
                iDindex_Head.Length = 4;

                UseMutex_Head.Dir = eDataDir.d_in;
                UseMutex_Head.Length = 1;

                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;

            }
        }

        /// <summary>
        /// Gindex write with the same four-head Int32 layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80131
        {
            public sBuffData MethodID;

            public sParData n_Head;
            public Int32 n_Data;

            public sParData iGindex_Head;
            public Int32 iGindex_Data;

            public sParData UseMutex_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;

            public sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_setToolRow_Gindex;
                MethodID.NumOfParams = 4;

                n_Head.Dir = eDataDir.d_in;
                n_Head.Length = 4;

                iGindex_Head.Dir = eDataDir.d_in;
                iGindex_Head.Length = 4;

                UseMutex_Head.Dir = eDataDir.d_in;
                UseMutex_Head.Length = 1;

                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;

            }
        }

        /// <summary>
        /// Windex write with the same four-head Int32 layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80132
        {
            public sBuffData MethodID;

            public sParData n_Head;
            public Int32 n_Data;

            public sParData iWindex_Head;
            public Int32 iWindex_Data;

            public sParData UseMutex_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;

            public sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_setToolRow_Windex;
                MethodID.NumOfParams = 4;

                n_Head.Dir = eDataDir.d_in;
                n_Head.Length = 4;

                iWindex_Head.Dir = eDataDir.d_in;
                iWindex_Head.Length = 4;

                UseMutex_Head.Dir = eDataDir.d_in;
                UseMutex_Head.Length = 1;

                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;

            }
        }

        /// <summary>
        /// Spindle speed write with an Int32 value.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80133
        {
            public sBuffData MethodID;

            public sParData n_Head;
            public Int32 n_Data;

            public sParData iSpeed_Head;
            public Int32 iSpeed_Data;

            public sParData UseMutex_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;

            public sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_setToolRow_SpindleSpeed;
                MethodID.NumOfParams = 4;

                n_Head.Dir = eDataDir.d_in;
                n_Head.Length = 4;

                iSpeed_Head.Dir = eDataDir.d_in;
                iSpeed_Head.Length = 4;

                UseMutex_Head.Dir = eDataDir.d_in;
                UseMutex_Head.Length = 1;

                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;

            }
        }

        /// <summary>
        /// Feed write: the value is a double, so its head declares 8 bytes, while the return stays
        /// a 4-byte Int32, unlike the bool return of the feed read.
        /// </summary>
        [StructLayout(LayoutKind.Sequential,CharSet = CharSet.Unicode)]
        struct s_80134
        {
            public sBuffData MethodID;

            public sParData n_Head;
            public Int32 n_Data;

            public sParData iFeed_Head;
            public double iFeed_Data;

            public sParData UseMutex_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;

            public sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_setToolRow_FeedRate;
                MethodID.NumOfParams = 4;

                n_Head.Dir = eDataDir.d_in;
                n_Head.Length = 4;

                iFeed_Head.Dir = eDataDir.d_in;
                iFeed_Head.Length = 8;

                UseMutex_Head.Dir = eDataDir.d_in;
                UseMutex_Head.Length = 1;

                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;

            }
        }

        /// <summary>
        /// UserBit write with an Int32 value.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80135
        {
            public sBuffData MethodID;

            public sParData n_Head;
            public Int32 n_Data;

            public sParData iData_Head;
            public Int32 iData_Data;

            public sParData UseMutex_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;

            public sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_setToolRow_UserBit;
                MethodID.NumOfParams = 4;

                n_Head.Dir = eDataDir.d_in;
                n_Head.Length = 4;

                iData_Head.Dir = eDataDir.d_in;
                iData_Head.Length = 4;

                UseMutex_Head.Dir = eDataDir.d_in;
                UseMutex_Head.Length = 1;

                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;

            }
        }

        /// <summary>
        /// UserDouble write with five heads: row, slot index, double value, UseMutex and return.
        /// Hence NumOfParams is 5.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80136
        {
            public sBuffData MethodID;

            public sParData n_Head;  
            public Int32 n_Data;

            public sParData iIndex_Head;
            public Int32 iIndex_Data;

            public sParData iData_Head;
            public double iData_Data;

            public sParData UseMutex_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;

            public sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_setToolRow_UserDouble;
                MethodID.NumOfParams = 5;

                n_Head.Dir = eDataDir.d_in;
                n_Head.Length = 4;

                iIndex_Head.Dir = eDataDir.d_in;
                iIndex_Head.Length = 4;

                iData_Head.Dir = eDataDir.d_in;
                iData_Head.Length = 8;

                UseMutex_Head.Dir = eDataDir.d_in;
                UseMutex_Head.Length = 1;

                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;

            }
        }

        /// <summary>
        /// All-data read: one d_out block of type ToolTable.sRowTransfer replaces many single-field
        /// reads.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80137
        {
            public sBuffData MethodID;

            public sParData n_Head;
            public Int32 n_Data;

            public sParData ToolData_Head;
            public ToolTable.sRowTransfer ToolData;

            public sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_getToolRow_AllData;
                MethodID.NumOfParams = 3;

                n_Head.Dir = eDataDir.d_in;
                n_Head.Length = 4;

                ToolData_Head.Dir = eDataDir.d_out;
                // Like every other head, this Length describes the data field after it, so a
                // change to the marshalled size of ToolTable.sRowTransfer needs this 380 changed
                // to match.
                ToolData_Head.Length = 380;

                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                // Starts at -1 instead of the 0 used by most reads.
                Return_Data = -1;

            }
        }

        /// <summary>
        /// Clear request: only row n and UseMutex go in, so there are three heads in total
        /// including the return.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80139
        {
            public sBuffData MethodID;

            public sParData n_Head;
            public Int32 n_Data;

            public sParData UseMutex_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;

            public sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_setToolRow_ClearAllData;
                MethodID.NumOfParams = 3;

                n_Head.Dir = eDataDir.d_in;
                n_Head.Length = 4;

                UseMutex_Head.Dir = eDataDir.d_in;
                UseMutex_Head.Length = 1;

                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                // Starts at -1, like the other requests whose wrappers report a failed transfer as
                // -1.
                Return_Data = -1;

            }
        }

        /// <summary>
        /// Cutting-edge edit with six heads: row, command, new relative number, old relative
        /// number, UseMutex and return.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80141
        {
            public sBuffData MethodID;

            public sParData n_Head;
            public Int32 n_Data;

            public sParData Cmd_Head;
            public ToolTable.eCuttingEdgeModCmd Cmd_Data;

            public sParData CuttingEdgeNewRelNumber_Head;
            /// <summary>
            /// In memory the new number comes before the old one, because sequential layout follows
            /// declaration order; the wrapper's parameters keep that new-then-old order.
            /// </summary>
            public Int16 CuttingEdgeNewRelNumber_Data;

            public sParData CuttingEdgeOldRelNumber_Head;
            public Int16 CuttingEdgeOldRelNumber_Data;

            public sParData UseMutex_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;

            public sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_setToolRow_CuttingEdge;
                MethodID.NumOfParams = 6;

                n_Head.Dir = eDataDir.d_in;
                n_Head.Length = 4;

                Cmd_Head.Dir = eDataDir.d_in;
                // Declares 1 byte for Cmd_Data.
                Cmd_Head.Length = 1;

                // Init sets the old head before the new head. The order of these assignments has
                // no effect on where each head sits in the record.
                CuttingEdgeOldRelNumber_Head.Dir = eDataDir.d_in;
                CuttingEdgeOldRelNumber_Head.Length = 2;

                CuttingEdgeNewRelNumber_Head.Dir = eDataDir.d_in;
                CuttingEdgeNewRelNumber_Head.Length = 2;

                UseMutex_Head.Dir = eDataDir.d_in;
                UseMutex_Head.Length = 1;

                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = 4;
                // Starts at -1, and the wrapper also returns -1 when the transfer fails.
                Return_Data = -1;

            }
        }



        #endregion


        /// <summary>
        /// Returns the Int32 from the lone return pair. A failed transfer also gives 0, the same as
        /// a reported length of 0, so the result alone does not show which happened.
        /// </summary>
        public static Int32 getToolTableLength()
        {
            var RPC_Data = new s_80101();

            RPC_Data.Init();

            // Passing by ref lets TransferData write into RPC_Data; Return_Data is then read from
            // this same local.
            var ret = VELRETORInternal.Interface.TransferData(ref RPC_Data);

            if (!ret)
                return 0;

            return RPC_Data.Return_Data;
        }



        /// <summary>
        /// Same flow as getToolTableLength: no input, the Int32 comes from the return pair, and 0
        /// is returned if the transfer fails.
        /// </summary>
        public static Int32 getNumbUsedUserData()
        {
            var RPC_Data = new s_80102();

            RPC_Data.Init();

            var ret = VELRETORInternal.Interface.TransferData(ref RPC_Data);

            if (!ret)
                return 0;

            return RPC_Data.Return_Data;
        }



        /// <summary>
        /// n goes out unchanged in n_Data; no range check is made here, so negative or large values
        /// reach the transfer as given.
        /// </summary>
        public static Int32 getToolRow_Id(Int32 n)
        {
            var RPC_Data = new s_80103();

            RPC_Data.Init();

            // Set after Init, because Init leaves n_Data at its zero default and does not clear
            // it.
            RPC_Data.n_Data = n;

            var ret = VELRETORInternal.Interface.TransferData(ref RPC_Data);

            if (!ret)
                return 0;
            return RPC_Data.Return_Data;
        }



        /// <summary>
        /// The result comes back through oData rather than a return value, since the request's
        /// return head is void.
        /// </summary>
        public static void getToolRow_NickName(Int32 n, ref string oData)
        {
            var RPC_Data = new s_80104();

            RPC_Data.Init();

            RPC_Data.n_Data = n;

            var ret = VELRETORInternal.Interface.TransferData(ref RPC_Data);

            // On failure oData keeps whatever the caller passed in.
            if (!ret)
            {
                return;
            }


            // Replaced only after a successful transfer, with the text marshalled out of the fixed
            // 512-character buffer.
            oData = RPC_Data.data_Data;
        }



        /// <summary>
        /// UInt32 read. A failed transfer yields 0, which cannot be told apart from a stored count
        /// of 0.
        /// </summary>
        public static UInt32 getToolRow_LifeCount(Int32 n)
        {
            var RPC_Data = new s_80105();

            RPC_Data.Init();

            RPC_Data.n_Data = n;

            var ret = VELRETORInternal.Interface.TransferData(ref RPC_Data);

            if (!ret)
                return 0;
            return RPC_Data.Return_Data;
        }



        /// <summary>
        /// Same flow as getToolRow_LifeCount with the LifeMax request.
        /// </summary>
        public static UInt32 getToolRow_LifeMax(Int32 n)
        {
            var RPC_Data = new s_80106();

            RPC_Data.Init();

            RPC_Data.n_Data = n;

            var ret = VELRETORInternal.Interface.TransferData(ref RPC_Data);

            if (!ret)
                return 0;
            return RPC_Data.Return_Data;
        }



        /// <summary>
        /// Same flow as getToolRow_LifeCount with the LifeNotice request.
        /// </summary>
        public static UInt32 getToolRow_LifeNotice(Int32 n)
        {
            var RPC_Data = new s_80107();

            RPC_Data.Init();

            RPC_Data.n_Data = n;

            var ret = VELRETORInternal.Interface.TransferData(ref RPC_Data);

            if (!ret)
                return 0;
            return RPC_Data.Return_Data;
        }



        /// <summary>
        /// Signed read of the life state; 0 on a failed transfer.
        /// </summary>
        public static Int32 getToolRow_LifeState(Int32 n)
        {
            var RPC_Data = new s_80108();

            RPC_Data.Init();

            RPC_Data.n_Data = n;

            var ret = VELRETORInternal.Interface.TransferData(ref RPC_Data);
            if (!ret)
                return 0;
            return RPC_Data.Return_Data;
        }



        /// <summary>
        /// Int32 read of the row's Info value; 0 on a failed transfer.
        /// </summary>
        public static Int32 getToolRow_Info(Int32 n)
        {
            var RPC_Data = new s_80109();

            RPC_Data.Init();

            RPC_Data.n_Data = n;

            var ret = VELRETORInternal.Interface.TransferData(ref RPC_Data);

            if (!ret)
                return 0;
            return RPC_Data.Return_Data;
        }

        /// <summary>
        /// Int32 read of the row's Width value; 0 on a failed transfer.
        /// </summary>
        public static Int32 getToolRow_Width(Int32 n)
        {
            var RPC_Data = new s_80110();

            RPC_Data.Init();

            RPC_Data.n_Data = n;

            var ret = VELRETORInternal.Interface.TransferData(ref RPC_Data);

            if (!ret)
                return 0;
            return RPC_Data.Return_Data;
        }



        /// <summary>
        /// Int32 read of Hindex through s_80111; 0 on a failed transfer.
        /// </summary>
        public static Int32 getToolRow_Hindex(Int32 n)
        {
            var RPC_Data = new s_80111();

            RPC_Data.Init();

            RPC_Data.n_Data = n;

            var ret = VELRETORInternal.Interface.TransferData(ref RPC_Data);

            if (!ret)
                return 0;
            return RPC_Data.Return_Data;
        }


        /// <summary>
        /// Int32 read of Dindex through s_80112; 0 on a failed transfer.
        /// </summary>
        public static Int32 getToolRow_Dindex(Int32 n)
        {
            var RPC_Data = new s_80112();

            RPC_Data.Init();

            RPC_Data.n_Data = n;

            var ret = VELRETORInternal.Interface.TransferData(ref RPC_Data);

            if (!ret)
                return 0;
            return RPC_Data.Return_Data;
        }


        /// <summary>
        /// Int32 read of Gindex through s_80113; 0 on a failed transfer.
        /// </summary>
        public static Int32 getToolRow_Gindex(Int32 n)
        {
            var RPC_Data = new s_80113();

            RPC_Data.Init();

            RPC_Data.n_Data = n;

            var ret = VELRETORInternal.Interface.TransferData(ref RPC_Data);

            if (!ret)
                return 0;
            return RPC_Data.Return_Data;
        }


        /// <summary>
        /// Int32 read of Windex through s_80114; 0 on a failed transfer.
        /// </summary>
        public static Int32 getToolRow_Windex(Int32 n)
        {
            var RPC_Data = new s_80114();

            RPC_Data.Init();

            RPC_Data.n_Data = n;

            var ret = VELRETORInternal.Interface.TransferData(ref RPC_Data);

            if (!ret)
                return 0;
            return RPC_Data.Return_Data;
        }


        /// <summary>
        /// Int32 read of the spindle speed through s_80115; 0 on a failed transfer.
        /// </summary>
        public static Int32 getToolRow_SpindleSpeed(Int32 n)
        {
            var RPC_Data = new s_80115();

            RPC_Data.Init();

            RPC_Data.n_Data = n;

            var ret = VELRETORInternal.Interface.TransferData(ref RPC_Data);

            if (!ret)
                return 0;
            return RPC_Data.Return_Data;
        }

        /// <summary>
        /// Get the Feed rate from the toolTable row. (mm/min)
        /// </summary>
        /// <param name="n">Id</param>
        /// <param name="oFeed">Feed rate return.</param>
        public static Boolean getToolRow_FeedRate(Int32 n, ref double oFeed)
        {
            // The bool result and the feed travel separately: Return_Data is the one-byte flag,
            // and oFeed is the 8-byte output field.
            var RPC_Data = new s_80116();

            RPC_Data.Init();

            RPC_Data.n_Data = n;

            var ret = VELRETORInternal.Interface.TransferData(ref RPC_Data);

            // On a failed transfer the method returns false and leaves oFeed at the caller's
            // value. The transfer outcome and the returned flag are therefore both folded into one
            // bool.
            if (!ret)
            {
                return false;
            }

            // Copied before the flag is returned, so oFeed is updated even when Return_Data is
            // false.
            oFeed = RPC_Data.oFeed;

            return RPC_Data.Return_Data;
        }


        /// <summary>
        /// Int32 read of UserBit through s_80117; 0 on a failed transfer.
        /// </summary>
        public static Int32 getToolRow_UserBit(Int32 n)
        {
            var RPC_Data = new s_80117();

            RPC_Data.Init();

            RPC_Data.n_Data = n;

            var ret = VELRETORInternal.Interface.TransferData(ref RPC_Data);

            if (!ret)
                return 0;
            return RPC_Data.Return_Data;
        }


        /// <summary>
        /// Get UserDouble value.
        /// </summary>
        /// <param name="n">Id</param>
        /// <param name="iIndex">index of the Double data area.</param>
        /// <param name="oData">return value.</param>
        public static Int32 getToolRow_UserDouble(Int32 n, Int32 iIndex, ref double oData)
        {
            var RPC_Data = new s_80118();

            RPC_Data.Init();

            RPC_Data.n_Data = n;

            // iIndex picks the slot within the row's double area and is sent unchanged, with no
            // bounds check here.
            RPC_Data.iIndex_Data = iIndex;

            // The caller's current value is copied into the output slot before sending. For
            // example, passing oData = 2.5 sends 2.5 in the d_out field.
            RPC_Data.oData_Data = oData;

            var ret = VELRETORInternal.Interface.TransferData(ref RPC_Data);

            // On failure returns 0, and oData stays as passed.
            if (!ret)
                return 0;

            // Overwritten with the transferred double only after a successful call.
            oData = RPC_Data.oData_Data;

            return RPC_Data.Return_Data;
        }

        /// <summary>
        /// Int32 read of CartridgeId through s_80119; 0 on a failed transfer.
        /// </summary>
        public static Int32 getToolRow_CartridgeId(Int32 n)
        {
            var RPC_Data = new s_80119();

            RPC_Data.Init();

            RPC_Data.n_Data = n;

            var ret = VELRETORInternal.Interface.TransferData(ref RPC_Data);

            if (!ret)
                return 0;
            return RPC_Data.Return_Data;
        }

        /// <summary>
        /// Int32 read of PotId through s_80120; 0 on a failed transfer.
        /// </summary>
        public static Int32 getToolRow_PotId(Int32 n)
        {
            var RPC_Data = new s_80120();

            RPC_Data.Init();

            RPC_Data.n_Data = n;

            var ret = VELRETORInternal.Interface.TransferData(ref RPC_Data);

            if (!ret)
                return 0;
            return RPC_Data.Return_Data;
        }


        /// <summary>
        /// Fetches a whole row in one transfer and copies the ToolData block into oData.
        /// </summary>
        public static Int32 getToolRow_AllData(Int32 n, ref ToolTable.sRowTransfer oData)
        {
            var RPC_Data = new s_80137();

            RPC_Data.Init();

            RPC_Data.n_Data = n;

            var ret = VELRETORInternal.Interface.TransferData(ref RPC_Data);

            // -1 here, unlike the 0 of the single-field reads; oData is left untouched.
            if (!ret)
            {
                return -1;
            }

            // Assigned only on success. The return pair's value is passed through as it is,
            // without being checked against anything.
            oData = RPC_Data.ToolData;
            return RPC_Data.Return_Data;
        }



        /// <summary>
        /// Built on s_80121 with Init_set_Id, because that struct's Init is private and does not
        /// stamp an ID.
        /// </summary>
        public static Int32 setToolRow_Id(Int32 n, Int32 data, bool UseMutex)
        {
            var RPC_Data = new s_80121();

            RPC_Data.Init_set_Id();

            RPC_Data.n_Data = n;
            RPC_Data.data_Data = data;
            RPC_Data.UseMutex_Data = UseMutex;

            var ret = VELRETORInternal.Interface.TransferData(ref RPC_Data);

            // A failed transfer gives 0 here, while setToolRow_ReplacementId on the same struct
            // gives -1.
            if (!ret)
                return 0;
            return RPC_Data.Return_Data;
        }

        /// <summary>
        /// The text is carried in the inline data_Data buffer of s_80122, which holds 512 UTF-16
        /// characters.
        /// </summary>
        public static Int32 setToolRow_NickName(Int32 n, [MarshalAs(UnmanagedType.LPWStr)] string data, bool UseMutex)
        {
            var RPC_Data = new s_80122();

            RPC_Data.Init();

            RPC_Data.n_Data = n;
            RPC_Data.data_Data = data;
            RPC_Data.UseMutex_Data = UseMutex;

            var ret = VELRETORInternal.Interface.TransferData(ref RPC_Data);

            // 0 on a failed transfer; otherwise the Int32 from the return pair.
            if (!ret)
                return 0;
            return RPC_Data.Return_Data;
        }


        /// <summary>
        /// Sends a UInt32 count with the UseMutex flag; 0 when the transfer fails.
        /// </summary>
        public static Int32 setToolRow_LifeCount(Int32 n, UInt32 data, bool UseMutex)
        {
            var RPC_Data = new s_80123();

            RPC_Data.Init();

            RPC_Data.n_Data = n;
            RPC_Data.data_Data = data;
            RPC_Data.UseMutex_Data = UseMutex;

            var ret = VELRETORInternal.Interface.TransferData(ref RPC_Data);

            if (!ret)
                return 0;
            return RPC_Data.Return_Data;
        }

        /// <summary>
        /// Same flow as setToolRow_LifeCount, through s_80124.
        /// </summary>
        public static Int32 setToolRow_LifeMax(Int32 n, UInt32 data, bool UseMutex)
        {
            var RPC_Data = new s_80124();

            RPC_Data.Init();

            RPC_Data.n_Data = n;
            RPC_Data.data_Data = data;
            RPC_Data.UseMutex_Data = UseMutex;

            var ret = VELRETORInternal.Interface.TransferData(ref RPC_Data);

            if (!ret)
                return 0;
            return RPC_Data.Return_Data;
        }

        /// <summary>
        /// Same flow as setToolRow_LifeCount, through s_80125.
        /// </summary>
        public static Int32 setToolRow_LifeNotice(Int32 n, UInt32 data, bool UseMutex)
        {
            var RPC_Data = new s_80125();

            RPC_Data.Init();

            RPC_Data.n_Data = n;
            RPC_Data.data_Data = data;
            RPC_Data.UseMutex_Data = UseMutex;

            var ret = VELRETORInternal.Interface.TransferData(ref RPC_Data);

            if (!ret)
                return 0;
            return RPC_Data.Return_Data;
        }

        /// <summary>
        /// Signed counterpart of the life writes, through s_80126.
        /// </summary>
        public static Int32 setToolRow_LifeState(Int32 n, Int32 data, bool UseMutex)
        {
            var RPC_Data = new s_80126();

            RPC_Data.Init();

            RPC_Data.n_Data = n;
            RPC_Data.data_Data = data;
            RPC_Data.UseMutex_Data = UseMutex;

            var ret = VELRETORInternal.Interface.TransferData(ref RPC_Data);

            if (!ret)
                return 0;
            return RPC_Data.Return_Data;
        }


        /// <summary>
        /// Int32 write of Info through s_80127; 0 on a failed transfer.
        /// </summary>
        public static Int32 setToolRow_Info(Int32 n, Int32 data, bool UseMutex)
        {
            var RPC_Data = new s_80127();

            RPC_Data.Init();

            RPC_Data.n_Data = n;
            RPC_Data.data_Data = data;
            RPC_Data.UseMutex_Data = UseMutex;


            var ret = VELRETORInternal.Interface.TransferData(ref RPC_Data);

            if (!ret)
                return 0;
            return RPC_Data.Return_Data;

        }

        /// <summary>
        /// Int32 write of Width through s_80128; 0 on a failed transfer.
        /// </summary>
        public static Int32 setToolRow_Width(Int32 n, Int32 data, bool UseMutex)
        {
            var RPC_Data = new s_80128();

            RPC_Data.Init();

            RPC_Data.n_Data = n;
            RPC_Data.data_Data = data;
            RPC_Data.UseMutex_Data = UseMutex;

            var ret = VELRETORInternal.Interface.TransferData(ref RPC_Data);

            if (!ret)
                return 0;
            return RPC_Data.Return_Data;

        }


        /// <summary>
        /// Sends iHindex in the second pair, with n first and UseMutex third, as laid out in
        /// s_80129.
        /// </summary>
        public static Int32 setToolRow_Hindex(Int32 n, Int32 iHindex, bool UseMutex)
        {
            var RPC_Data = new s_80129();

            RPC_Data.Init();

            RPC_Data.n_Data = n;
            RPC_Data.iHindex_Data = iHindex;
            RPC_Data.UseMutex_Data = UseMutex;

            var ret = VELRETORInternal.Interface.TransferData(ref RPC_Data);

            if (!ret)
                return 0;
            return RPC_Data.Return_Data;
        }

        /// <summary>
        /// Same flow as setToolRow_Hindex through s_80130.
        /// </summary>
        public static Int32 setToolRow_Dindex(Int32 n, Int32 iDindex, bool UseMutex)
        {
            var RPC_Data = new s_80130();

            RPC_Data.Init();

            RPC_Data.n_Data = n;
            RPC_Data.iDindex_Data = iDindex;
            RPC_Data.UseMutex_Data = UseMutex;

            var ret = VELRETORInternal.Interface.TransferData(ref RPC_Data);

            if (!ret)
                return 0;
            return RPC_Data.Return_Data;
        }

        /// <summary>
        /// Same flow as setToolRow_Hindex through s_80131.
        /// </summary>
        public static Int32 setToolRow_Gindex(Int32 n, Int32 iGindex, bool UseMutex)
        {
            var RPC_Data = new s_80131();

            RPC_Data.Init();

            RPC_Data.n_Data = n;
            RPC_Data.iGindex_Data = iGindex;
            RPC_Data.UseMutex_Data = UseMutex;

            var ret = VELRETORInternal.Interface.TransferData(ref RPC_Data);

            if (!ret)
                return 0;
            return RPC_Data.Return_Data;
        }

        /// <summary>
        /// Same flow as setToolRow_Hindex through s_80132.
        /// </summary>
        public static Int32 setToolRow_Windex(Int32 n, Int32 iWindex, bool UseMutex)
        {
            var RPC_Data = new s_80132();

            RPC_Data.Init();

            RPC_Data.n_Data = n;
            RPC_Data.iWindex_Data = iWindex;
            RPC_Data.UseMutex_Data = UseMutex;

            var ret = VELRETORInternal.Interface.TransferData(ref RPC_Data);

            if (!ret)
                return 0;
            return RPC_Data.Return_Data;
        }


        /// <summary>
        /// Int32 speed write through s_80133; 0 on a failed transfer.
        /// </summary>
        public static Int32 setToolRow_SpindleSpeed(Int32 n, Int32 iSpeed, bool UseMutex)
        {
            var RPC_Data = new s_80133();

            RPC_Data.Init();

            RPC_Data.n_Data = n;
            RPC_Data.iSpeed_Data = iSpeed;
            RPC_Data.UseMutex_Data = UseMutex;

            var ret = VELRETORInternal.Interface.TransferData(ref RPC_Data);

            if (!ret)
                return 0;
            return RPC_Data.Return_Data;
        }

        /// <summary>
        /// Set Feed rate value into the toolTable row. (mm/min)
        /// </summary>
        /// <param name="n">Id</param>
        /// <param name="iFeed">Feed rate set.</param>
        /// <param name="UseMutex">Threads will wait atomically.</param>
        public static Int32 setToolRow_FeedRate(Int32 n, double iFeed, bool UseMutex)
        {
            var RPC_Data = new s_80134();

            RPC_Data.Init();

            RPC_Data.n_Data = n;
            // Sent as an 8-byte double, matching iFeed_Head.Length.
            RPC_Data.iFeed_Data = iFeed;
            RPC_Data.UseMutex_Data = UseMutex;

            var ret = VELRETORInternal.Interface.TransferData(ref RPC_Data);

            // 0 on a failed transfer, though the feed read reports failure as false.
            if (!ret)
                return 0;
            return RPC_Data.Return_Data;
        }

        /// <summary>
        /// Int32 write of UserBit through s_80135; 0 on a failed transfer.
        /// </summary>
        public static Int32 setToolRow_UserBit(Int32 n, Int32 iData, bool UseMutex)
        {
            var RPC_Data = new s_80135();

            RPC_Data.Init();

            RPC_Data.n_Data = n;
            RPC_Data.iData_Data = iData;
            RPC_Data.UseMutex_Data = UseMutex;

            var ret = VELRETORInternal.Interface.TransferData(ref RPC_Data);

            if (!ret)
                return 0;
            return RPC_Data.Return_Data;
        }


        /// <summary>
        /// set UserDouble value.
        /// </summary>
        /// <param name="n">Id</param>
        /// <param name="iIndex">index of the Double data area.</param>
        /// <param name="iData">Value.</param>
        /// <param name="UseMutex">Threads will wait atomically.</param>
        public static Int32 setToolRow_UserDouble(Int32 n, Int32 iIndex, double iData, bool UseMutex)
        {
            var RPC_Data = new s_80136();

            RPC_Data.Init();

            // The four arguments fill the four input pairs in layout order: row, slot index,
            // double value and flag.
            RPC_Data.n_Data = n;
            RPC_Data.iIndex_Data = iIndex;
            RPC_Data.iData_Data = iData;
            RPC_Data.UseMutex_Data = UseMutex;

            var ret = VELRETORInternal.Interface.TransferData(ref RPC_Data);

            // 0 on a failed transfer; otherwise the Int32 from the return pair.
            if (!ret)
                return 0;
            return RPC_Data.Return_Data;
        }


        /// <summary>
        /// Set the replacement tool id (iReplacementId) serialized in a tool line
        /// </summary>
        /// <param name="n">tool id number</param>
        /// <param name="iData">Replacement tool (id) value</param>
        /// <param name="UseMutex">Threads will wait atomically</param>
        public static Int32 setToolRow_ReplacementId(Int32 n, Int32 iData, bool UseMutex)
        {
            var RPC_Data = new s_80121();

            // Same struct as setToolRow_Id, but stamped with the 80140 ID.
            RPC_Data.Init_set_ReplacementId();

            RPC_Data.n_Data = n;
            RPC_Data.data_Data = iData;
            RPC_Data.UseMutex_Data = UseMutex;

            var ret = VELRETORInternal.Interface.TransferData(ref RPC_Data);
            // Returns -1 on failure, which differs from setToolRow_Id's 0 even though both use
            // s_80121.
            if (!ret)
                return -1;

            return RPC_Data.Return_Data;
        }

        /// <summary>
        /// The parameters run new number, then old, which matches the field order in s_80141.
        /// </summary>
        public static Int32 setToolRow_CuttingEdge(Int32 n,
                                                    ToolTable.eCuttingEdgeModCmd iCmd,
                                                    Int16 iCuttingEdgeNewRelNumber,
                                                    Int16 iCuttingEdgeOldRelNumber,
                                                    bool UseMutex)
        {
            var RPC_Data = new s_80141();

            RPC_Data.Init();

            RPC_Data.n_Data = n;

            // One byte is declared for the command value in Cmd_Head.
            RPC_Data.Cmd_Data = iCmd;

            // Old is assigned before new; the assignment order has no effect on where each value
            // lands in the record.
            RPC_Data.CuttingEdgeOldRelNumber_Data = iCuttingEdgeOldRelNumber;

            RPC_Data.CuttingEdgeNewRelNumber_Data = iCuttingEdgeNewRelNumber;

            RPC_Data.UseMutex_Data = UseMutex;

            var ret = VELRETORInternal.Interface.TransferData(ref RPC_Data);
            // -1 on a failed transfer; otherwise the Int32 result of the edit.
            if (!ret)
            {
                return -1;
            }

            return RPC_Data.Return_Data;
        }

        /// <summary>
        /// clears all data of a tool line
        /// </summary>
        /// <param name="n">tool id number</param>
        /// <param name="UseMutex">Threads will wait atomically</param>
        public static Int32 setToolRow_ClearAllData(Int32 n, bool UseMutex)
        {
            var RPC_Data = new s_80139();

            RPC_Data.Init();

            RPC_Data.n_Data = n;
            // Only the row and the flag are sent; the remote side receives no field values to
            // keep.
            RPC_Data.UseMutex_Data = UseMutex;


            var ret = VELRETORInternal.Interface.TransferData(ref RPC_Data);
            // -1 on a failed transfer; otherwise the return pair's value, which starts at -1 from
            // Init.
            if (!ret)
            {
                return -1;
            }

            return RPC_Data.Return_Data;
        }




    }
}
