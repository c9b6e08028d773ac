// Method ids 110101..110119 are not known from the kernel: they are free ids in the numbering of the
// pallet management area (1100xx init, 1103xx pallet cart; 1101xx is unused there).
using System;
using System.Runtime.InteropServices;
using VELRETORInternal;
using static AlnoTo.InterfaceConfig;

namespace AlnoTo
{
    namespace Direct.PalletManagement
    {
        /// <summary>
        /// This class exchange data of the pallet table with the server
        /// </summary>
        internal static class PalletTableSerialize
        {
            /// <summary>
            /// Each request struct below carries one of these ids in MethodID. A struct named with
            /// two ids is shared by several methods and takes the id in Init. A struct named with
            /// one id sets that id itself, except s_110101 and s_110103, which take it as well.
            /// </summary>
            const UInt32 M_getPalletTableLength = 110101, M_getNumbUsedUserData = 110102, M_getPallet_Id = 110103,
                         M_getPallet_UserBit = 110104, M_getPallet_UserDouble = 110105, M_getPallet_AllData = 110106,
                         M_getPallet_ProgramName = 110107, M_setPallet_AddNewProgram = 110108,
                         M_setPallet_MovProgram = 110109, M_setPallet_DelProgram = 110110, M_setPallet_AddNew = 110111,
                         M_setPallet_Id = 110112, M_setPallet_Name = 110113, M_setPallet_State = 110114,
                         M_setPallet_Priority = 110115, M_setPallet_CurrentProgIndex = 110116,
                         M_setPallet_UserBit = 110117, M_setPallet_UserDouble = 110118, M_setPallet_ClearAllData = 110119;
            /// <summary>
            /// String sizes in UTF-16 characters. The structs are CharSet.Unicode, so each
            /// character takes two bytes, and the heads announce ProgLen * 2 = 512 and NameLen * 2
            /// = 130 bytes.
            /// </summary>
            const int ProgLen = 256, NameLen = 65;

            /// <summary>
            /// Builds one parameter head: the direction (in, out or return) and the byte size of
            /// the value that follows the head in the struct.
            /// </summary>
            static sParData P(eDataDir iDir, int iLength)
            {
                sParData p = new sParData();
                p.Dir = iDir;
                p.Length = iLength;
                return p;
            }

            /// <summary>Heads of the pallet address (cartridge, place, pallet) that most set methods start with.</summary>
            [StructLayout(LayoutKind.Sequential)]
            struct sPlace
            {
                public sParData CartID_Head;
                public Int32 CartID_Data;
                public sParData PlaceID_Head;
                public Int32 PlaceID_Data;
                public sParData PalletID_Head;
                public Int32 PalletID_Data;
                /// <summary>
                /// Each id is announced as a 4-byte input to match Int32. Because sPlace is nested
                /// with sequential layout, its three head/value pairs sit in the outer struct where
                /// three flat pairs would, and each counts as one parameter in NumOfParams.
                /// </summary>
                public void Init(int iCartID, int iPlaceID, int iPalletID)
                {
                    CartID_Head = P(eDataDir.d_in, 4); CartID_Data = iCartID;
                    PlaceID_Head = P(eDataDir.d_in, 4); PlaceID_Data = iPlaceID;
                    PalletID_Head = P(eDataDir.d_in, 4); PalletID_Data = iPalletID;
                }
            }

            /// <summary>
            /// Both go through Call with their own id and share the request s_110101, which has
            /// nothing but a return value.
            /// </summary>
            public static int getPalletTableLength() { return Call(M_getPalletTableLength); }
            public static int getNumbUsedUserData() { return Call(M_getNumbUsedUserData); }

            /// <summary>
            /// The result is the kernel's Int32 return, or 0 when the transfer fails; a kernel
            /// answer of 0 looks the same to the caller.
            /// </summary>
            static int Call(UInt32 iMethod)
            {
                s_110101 b = new s_110101();
                b.Init(iMethod);
                if (!Interface.TransferData(ref b)) return 0;
                return b.Return_Data;
            }

            /// <summary>
            /// Both send the index n and read an Int32 back through s_110103.
            /// </summary>
            public static int getPallet_Id(int n) { return CallN(M_getPallet_Id, n); }
            public static int getPallet_UserBit(int n) { return CallN(M_getPallet_UserBit, n); }

            static int CallN(UInt32 iMethod, int n)
            {
                s_110103 b = new s_110103();
                b.Init(iMethod);
                b.n_Data = n;
                if (!Interface.TransferData(ref b)) return 0;
                return b.Return_Data;
            }

            /// <summary>
            /// oData is written only after a successful transfer. On failure it keeps the caller's
            /// value and 0 is returned.
            /// </summary>
            public static int getPallet_UserDouble(int n, int iIndex, ref Double oData)
            {
                s_110105 b = new s_110105();
                b.Init();
                b.n_Data = n;
                b.Index_Data = iIndex;
                if (!Interface.TransferData(ref b)) return 0;
                oData = b.Data_Data;
                return b.Return_Data;
            }

            /// <summary>
            /// The whole pallet record comes back in Data_Data as one out parameter, addressed by
            /// the cart id and the pot id.
            /// </summary>
            public static int getPallet_AllData(int iCartID, int iPotID, ref PalletTable.sPalletTransfer oData)
            {
                s_110106 b = new s_110106();
                b.Init();
                b.CartID_Data = iCartID;
                b.PotID_Data = iPotID;
                if (!Interface.TransferData(ref b)) return 0;
                oData = b.Data_Data;
                return b.Return_Data;
            }

            /// <summary>
            /// Program_Data is an out string of up to ProgLen characters filled by the kernel.
            /// oProgram is set only on success.
            /// </summary>
            public static int getPallet_ProgramName(int iCartID, int iPlaceID, int iPalletID, short iIndex, ref String oProgram)
            {
                s_110107 b = new s_110107();
                b.Init(iCartID, iPlaceID, iPalletID);
                b.Index_Data = iIndex;
                if (!Interface.TransferData(ref b)) return 0;
                oProgram = b.Program_Data;
                return b.Return_Data;
            }

            /// <summary>
            /// Both send one string together with the pallet address through SetString and
            /// s_110108_110113; they differ only in the method id.
            /// </summary>
            public static int setPallet_AddNewProgram(int iCartID, int iPlaceID, int iPalletID, String iProgram, bool UseMutex)
            {
                return SetString(M_setPallet_AddNewProgram, iCartID, iPlaceID, iPalletID, iProgram, UseMutex);
            }

            public static int setPallet_Name(int iCartID, int iPlaceID, int iPalletID, String data, bool UseMutex)
            {
                return SetString(M_setPallet_Name, iCartID, iPlaceID, iPalletID, data, UseMutex);
            }

            /// <summary>
            /// The string is marshalled into a ProgLen-character buffer. ByValTStr keeps the last
            /// character for the terminator, so at most 255 characters are sent and longer strings
            /// are cut.
            /// </summary>
            static int SetString(UInt32 iMethod, int iCartID, int iPlaceID, int iPalletID, String iData, bool UseMutex)
            {
                s_110108_110113 b = new s_110108_110113();
                b.Init(iMethod, iCartID, iPlaceID, iPalletID);
                b.Data_Data = iData;
                b.UseMutex_Data = UseMutex;
                if (!Interface.TransferData(ref b)) return 0;
                return b.Return_Data;
            }

            /// <summary>
            /// Sends the index as Int16, the program name in a ProgLen buffer and a one-byte signed
            /// Dir value, after the three ids.
            /// </summary>
            public static int setPallet_MovProgram(int iCartID, int iPlaceID, int iPalletID, short iIndex, String iProgram, sbyte iDir, bool UseMutex)
            {
                s_110109 b = new s_110109();
                b.Init(iCartID, iPlaceID, iPalletID);
                b.Index_Data = iIndex;
                b.Program_Data = iProgram;
                b.Dir_Data = iDir;
                b.UseMutex_Data = UseMutex;
                if (!Interface.TransferData(ref b)) return 0;
                return b.Return_Data;
            }

            /// <summary>
            /// Same layout as MovProgram without the Dir value: index, program name and mutex flag.
            /// </summary>
            public static int setPallet_DelProgram(int iCartID, int iPlaceID, int iPalletID, short iIndex, String iProgram, bool UseMutex)
            {
                s_110110 b = new s_110110();
                b.Init(iCartID, iPlaceID, iPalletID);
                b.Index_Data = iIndex;
                b.Program_Data = iProgram;
                b.UseMutex_Data = UseMutex;
                if (!Interface.TransferData(ref b)) return 0;
                return b.Return_Data;
            }

            /// <summary>
            /// The name goes into a NameLen buffer, so at most 64 characters are sent, unlike the
            /// ProgLen buffers used by the program methods.
            /// </summary>
            public static int setPallet_AddNew(int iCartID, int iPlaceID, int iPalletID, int iState, int iPriority, String iName, bool UseMutex)
            {
                s_110111 b = new s_110111();
                b.Init(iCartID, iPlaceID, iPalletID);
                b.State_Data = iState;
                b.Priority_Data = iPriority;
                b.Name_Data = iName;
                b.UseMutex_Data = UseMutex;
                if (!Interface.TransferData(ref b)) return 0;
                return b.Return_Data;
            }

            /// <summary>
            /// Both carry only the pallet address and the mutex flag, so they share SetPlace and
            /// s_110112_110119.
            /// </summary>
            public static int setPallet_Id(int iCartID, int iPlaceID, int iPalletID, bool UseMutex)
            {
                return SetPlace(M_setPallet_Id, iCartID, iPlaceID, iPalletID, UseMutex);
            }

            public static int setPallet_ClearAllData(int iCartID, int iPlaceID, int iPalletID, bool UseMutex)
            {
                return SetPlace(M_setPallet_ClearAllData, iCartID, iPlaceID, iPalletID, UseMutex);
            }

            /// <summary>
            /// Five parameters: the three ids, the one-byte mutex flag and the Int32 return.
            /// </summary>
            static int SetPlace(UInt32 iMethod, int iCartID, int iPlaceID, int iPalletID, bool UseMutex)
            {
                s_110112_110119 b = new s_110112_110119();
                b.Init(iMethod, iCartID, iPlaceID, iPalletID);
                b.UseMutex_Data = UseMutex;
                if (!Interface.TransferData(ref b)) return 0;
                return b.Return_Data;
            }

            /// <summary>
            /// State, priority and user bit are all Int32 values and share SetInt and
            /// s_110114_110117. CurrentProgIndex is an Int16 and has its own struct.
            /// </summary>
            public static int setPallet_State(int iCartID, int iPlaceID, int iPalletID, int data, bool UseMutex)
            {
                return SetInt(M_setPallet_State, iCartID, iPlaceID, iPalletID, data, UseMutex);
            }

            public static int setPallet_Priority(int iCartID, int iPlaceID, int iPalletID, int data, bool UseMutex)
            {
                return SetInt(M_setPallet_Priority, iCartID, iPlaceID, iPalletID, data, UseMutex);
            }

            public static int setPallet_UserBit(int iCartID, int iPlaceID, int iPalletID, int iData, bool UseMutex)
            {
                return SetInt(M_setPallet_UserBit, iCartID, iPlaceID, iPalletID, iData, UseMutex);
            }

            static int SetInt(UInt32 iMethod, int iCartID, int iPlaceID, int iPalletID, int iData, bool UseMutex)
            {
                s_110114_110117 b = new s_110114_110117();
                b.Init(iMethod, iCartID, iPlaceID, iPalletID);
                b.Data_Data = iData;
                b.UseMutex_Data = UseMutex;
                if (!Interface.TransferData(ref b)) return 0;
                return b.Return_Data;
            }

            /// <summary>
            /// The Int16 value is announced with a 2-byte head in s_110116.
            /// </summary>
            public static int setPallet_CurrentProgIndex(int iCartID, int iPlaceID, int iPalletID, short data, bool UseMutex)
            {
                s_110116 b = new s_110116();
                b.Init(iCartID, iPlaceID, iPalletID);
                b.Data_Data = data;
                b.UseMutex_Data = UseMutex;
                if (!Interface.TransferData(ref b)) return 0;
                return b.Return_Data;
            }

            /// <summary>
            /// Sends the index as Int32 and the value as an 8-byte double, both as inputs, after
            /// the three ids.
            /// </summary>
            public static int setPallet_UserDouble(int iCartID, int iPlaceID, int iPalletID, int iIndex, Double iData, bool UseMutex)
            {
                s_110118 b = new s_110118();
                b.Init(iCartID, iPlaceID, iPalletID);
                b.Index_Data = iIndex;
                b.Data_Data = iData;
                b.UseMutex_Data = UseMutex;
                if (!Interface.TransferData(ref b)) return 0;
                return b.Return_Data;
            }

            /// <summary>
            /// Only the method id and a 4-byte Int32 return, so NumOfParams is 1. In every struct
            /// below, NumOfParams equals the number of sParData heads, with each sPlace counting as
            /// three, so adding a head means raising that count.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            struct s_110101
            {
                public sBuffData MethodID;
                public sParData Return_Head;
                public Int32 Return_Data;
                public void Init(UInt32 iMethod)
                {
                    MethodID.MethodID = iMethod;
                    MethodID.NumOfParams = 1;
                    Return_Head = P(eDataDir.d_ret, 4);
                    Return_Data = 0;
                }
            }

            /// <summary>
            /// Two parameters, the input n and the return, each with a 4-byte head; shared by
            /// getPallet_Id and getPallet_UserBit.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            struct s_110103
            {
                public sBuffData MethodID;
                public sParData n_Head;
                public Int32 n_Data;
                public sParData Return_Head;
                public Int32 Return_Data;
                public void Init(UInt32 iMethod)
                {
                    MethodID.MethodID = iMethod;
                    MethodID.NumOfParams = 2;
                    n_Head = P(eDataDir.d_in, 4);
                    Return_Head = P(eDataDir.d_ret, 4);
                    Return_Data = 0;
                }
            }

            /// <summary>
            /// Four heads: n and Index going in, Data coming out as 8 bytes for the double, and the
            /// return.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            struct s_110105
            {
                public sBuffData MethodID;
                public sParData n_Head;
                public Int32 n_Data;
                public sParData Index_Head;
                public Int32 Index_Data;
                public sParData Data_Head;
                public Double Data_Data;
                public sParData Return_Head;
                public Int32 Return_Data;
                public void Init()
                {
                    MethodID.MethodID = M_getPallet_UserDouble;
                    MethodID.NumOfParams = 4;
                    n_Head = P(eDataDir.d_in, 4);
                    Index_Head = P(eDataDir.d_in, 4);
                    Data_Head = P(eDataDir.d_out, 8);
                    Return_Head = P(eDataDir.d_ret, 4);
                    Return_Data = 0;
                }
            }

            /// <summary>
            /// Four heads: the cart id and pot id going in, the whole record coming out, and the
            /// return.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            struct s_110106
            {
                public sBuffData MethodID;
                public sParData CartID_Head;
                public Int32 CartID_Data;
                public sParData PotID_Head;
                public Int32 PotID_Data;
                public sParData Data_Head;
                public PalletTable.sPalletTransfer Data_Data;
                public sParData Return_Head;
                public Int32 Return_Data;
                public void Init()
                {
                    MethodID.MethodID = M_getPallet_AllData;
                    MethodID.NumOfParams = 4;
                    CartID_Head = P(eDataDir.d_in, 4);
                    PotID_Head = P(eDataDir.d_in, 4);
                    // The out size is the marshalled size of sPalletTransfer, so the head follows
                    // any change to that struct.
                    Data_Head = P(eDataDir.d_out, Marshal.SizeOf(typeof(PalletTable.sPalletTransfer)));
                    // UserDouble, ValueValid and Name are given 3 doubles, 10 bytes and an empty
                    // string before the struct is marshalled for the transfer.
                    Data_Data.UserDouble = new Double[3];
                    Data_Data.ValueValid = new Byte[10];
                    Data_Data.Name = "";
                    Return_Head = P(eDataDir.d_ret, 4);
                    Return_Data = 0;
                }
            }

            /// <summary>
            /// Six parameters: three from Place, Index going in, Program coming out, and the
            /// return.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            struct s_110107
            {
                public sBuffData MethodID;
                public sPlace Place;
                public sParData Index_Head;
                public Int16 Index_Data;
                public sParData Program_Head;
                [MarshalAs(UnmanagedType.ByValTStr, SizeConst = ProgLen)]
                public String Program_Data;
                public sParData Return_Head;
                public Int32 Return_Data;
                public void Init(int iCartID, int iPlaceID, int iPalletID)
                {
                    MethodID.MethodID = M_getPallet_ProgramName;
                    MethodID.NumOfParams = 6;
                    Place.Init(iCartID, iPlaceID, iPalletID);
                    Index_Head = P(eDataDir.d_in, 2);
                    // ProgLen * 2 = 512 bytes, the byte size of the ProgLen-character Unicode
                    // buffer declared on Program_Data.
                    Program_Head = P(eDataDir.d_out, ProgLen * 2);
                    Program_Data = "";
                    Return_Head = P(eDataDir.d_ret, 4);
                    Return_Data = 0;
                }
            }

            /// <summary>
            /// Shared by AddNewProgram and Name. Six parameters: three from Place, the string, the
            /// mutex flag and the return.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            struct s_110108_110113
            {
                public sBuffData MethodID;
                public sPlace Place;
                public sParData Data_Head;
                [MarshalAs(UnmanagedType.ByValTStr, SizeConst = ProgLen)]
                public String Data_Data;
                public sParData UseMutex_Head;
                [MarshalAs(UnmanagedType.U1)]
                public bool UseMutex_Data;
                public sParData Return_Head;
                public Int32 Return_Data;
                public void Init(UInt32 iMethod, int iCartID, int iPlaceID, int iPalletID)
                {
                    MethodID.MethodID = iMethod;
                    MethodID.NumOfParams = 6;
                    Place.Init(iCartID, iPlaceID, iPalletID);
                    Data_Head = P(eDataDir.d_in, ProgLen * 2);
                    // One byte, matching the MarshalAs U1 on UseMutex_Data.
                    UseMutex_Head = P(eDataDir.d_in, 1);
                    Return_Head = P(eDataDir.d_ret, 4);
                    Return_Data = 0;
                }
            }

            /// <summary>
            /// Eight parameters: three from Place, then Index, Program, Dir, UseMutex and the
            /// return.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            struct s_110109
            {
                public sBuffData MethodID;
                public sPlace Place;
                public sParData Index_Head;
                public Int16 Index_Data;
                public sParData Program_Head;
                [MarshalAs(UnmanagedType.ByValTStr, SizeConst = ProgLen)]
                public String Program_Data;
                public sParData Dir_Head;
                public SByte Dir_Data;
                public sParData UseMutex_Head;
                [MarshalAs(UnmanagedType.U1)]
                public bool UseMutex_Data;
                public sParData Return_Head;
                public Int32 Return_Data;
                public void Init(int iCartID, int iPlaceID, int iPalletID)
                {
                    MethodID.MethodID = M_setPallet_MovProgram;
                    MethodID.NumOfParams = 8;
                    Place.Init(iCartID, iPlaceID, iPalletID);
                    Index_Head = P(eDataDir.d_in, 2);
                    Program_Head = P(eDataDir.d_in, ProgLen * 2);
                    // One byte for the SByte Dir value.
                    Dir_Head = P(eDataDir.d_in, 1);
                    UseMutex_Head = P(eDataDir.d_in, 1);
                    Return_Head = P(eDataDir.d_ret, 4);
                    Return_Data = 0;
                }
            }

            /// <summary>
            /// Seven parameters: the MovProgram layout without Dir.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            struct s_110110
            {
                public sBuffData MethodID;
                public sPlace Place;
                public sParData Index_Head;
                public Int16 Index_Data;
                public sParData Program_Head;
                [MarshalAs(UnmanagedType.ByValTStr, SizeConst = ProgLen)]
                public String Program_Data;
                public sParData UseMutex_Head;
                [MarshalAs(UnmanagedType.U1)]
                public bool UseMutex_Data;
                public sParData Return_Head;
                public Int32 Return_Data;
                public void Init(int iCartID, int iPlaceID, int iPalletID)
                {
                    MethodID.MethodID = M_setPallet_DelProgram;
                    MethodID.NumOfParams = 7;
                    Place.Init(iCartID, iPlaceID, iPalletID);
                    Index_Head = P(eDataDir.d_in, 2);
                    Program_Head = P(eDataDir.d_in, ProgLen * 2);
                    UseMutex_Head = P(eDataDir.d_in, 1);
                    Return_Head = P(eDataDir.d_ret, 4);
                    Return_Data = 0;
                }
            }

            /// <summary>
            /// Eight parameters: three from Place, then State, Priority, Name, UseMutex and the
            /// return.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            struct s_110111
            {
                public sBuffData MethodID;
                public sPlace Place;
                public sParData State_Head;
                public Int32 State_Data;
                public sParData Priority_Head;
                public Int32 Priority_Data;
                public sParData Name_Head;
                [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NameLen)]
                public String Name_Data;
                public sParData UseMutex_Head;
                [MarshalAs(UnmanagedType.U1)]
                public bool UseMutex_Data;
                public sParData Return_Head;
                public Int32 Return_Data;
                public void Init(int iCartID, int iPlaceID, int iPalletID)
                {
                    MethodID.MethodID = M_setPallet_AddNew;
                    MethodID.NumOfParams = 8;
                    Place.Init(iCartID, iPlaceID, iPalletID);
                    State_Head = P(eDataDir.d_in, 4);
                    Priority_Head = P(eDataDir.d_in, 4);
                    // NameLen * 2 = 130 bytes for the 65-character Unicode name buffer.
                    Name_Head = P(eDataDir.d_in, NameLen * 2);
                    UseMutex_Head = P(eDataDir.d_in, 1);
                    Return_Head = P(eDataDir.d_ret, 4);
                    Return_Data = 0;
                }
            }

            /// <summary>
            /// Shared by setPallet_Id and setPallet_ClearAllData. Five parameters: three from
            /// Place, UseMutex and the return.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            struct s_110112_110119
            {
                public sBuffData MethodID;
                public sPlace Place;
                public sParData UseMutex_Head;
                [MarshalAs(UnmanagedType.U1)]
                public bool UseMutex_Data;
                public sParData Return_Head;
                public Int32 Return_Data;
                public void Init(UInt32 iMethod, int iCartID, int iPlaceID, int iPalletID)
                {
                    MethodID.MethodID = iMethod;
                    MethodID.NumOfParams = 5;
                    Place.Init(iCartID, iPlaceID, iPalletID);
                    UseMutex_Head = P(eDataDir.d_in, 1);
                    Return_Head = P(eDataDir.d_ret, 4);
                    Return_Data = 0;
                }
            }

            /// <summary>
            /// Shared by State, Priority and UserBit. Six parameters, with the value as a 4-byte
            /// Int32.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            struct s_110114_110117
            {
                public sBuffData MethodID;
                public sPlace Place;
                public sParData Data_Head;
                public Int32 Data_Data;
                public sParData UseMutex_Head;
                [MarshalAs(UnmanagedType.U1)]
                public bool UseMutex_Data;
                public sParData Return_Head;
                public Int32 Return_Data;
                public void Init(UInt32 iMethod, int iCartID, int iPlaceID, int iPalletID)
                {
                    MethodID.MethodID = iMethod;
                    MethodID.NumOfParams = 6;
                    Place.Init(iCartID, iPlaceID, iPalletID);
                    Data_Head = P(eDataDir.d_in, 4);
                    UseMutex_Head = P(eDataDir.d_in, 1);
                    Return_Head = P(eDataDir.d_ret, 4);
                    Return_Data = 0;
                }
            }

            /// <summary>
            /// Used only by CurrentProgIndex. Same layout as s_110114_110117, but the value is an
            /// Int16 with a 2-byte head.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            struct s_110116
            {
                public sBuffData MethodID;
                public sPlace Place;
                public sParData Data_Head;
                public Int16 Data_Data;
                public sParData UseMutex_Head;
                [MarshalAs(UnmanagedType.U1)]
                public bool UseMutex_Data;
                public sParData Return_Head;
                public Int32 Return_Data;
                public void Init(int iCartID, int iPlaceID, int iPalletID)
                {
                    MethodID.MethodID = M_setPallet_CurrentProgIndex;
                    MethodID.NumOfParams = 6;
                    Place.Init(iCartID, iPlaceID, iPalletID);
                    Data_Head = P(eDataDir.d_in, 2);
                    UseMutex_Head = P(eDataDir.d_in, 1);
                    Return_Head = P(eDataDir.d_ret, 4);
                    Return_Data = 0;
                }
            }

            /// <summary>
            /// Seven parameters: three from Place, then Index, Data, UseMutex and the return.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            struct s_110118
            {
                public sBuffData MethodID;
                public sPlace Place;
                public sParData Index_Head;
                public Int32 Index_Data;
                public sParData Data_Head;
                public Double Data_Data;
                public sParData UseMutex_Head;
                [MarshalAs(UnmanagedType.U1)]
                public bool UseMutex_Data;
                public sParData Return_Head;
                public Int32 Return_Data;
                public void Init(int iCartID, int iPlaceID, int iPalletID)
                {
                    MethodID.MethodID = M_setPallet_UserDouble;
                    MethodID.NumOfParams = 7;
                    Place.Init(iCartID, iPlaceID, iPalletID);
                    Index_Head = P(eDataDir.d_in, 4);
                    // 8 bytes for the Double value, sent as an input.
                    Data_Head = P(eDataDir.d_in, 8);
                    UseMutex_Head = P(eDataDir.d_in, 1);
                    Return_Head = P(eDataDir.d_ret, 4);
                    Return_Data = 0;
                }
            }
        }
    }
}
