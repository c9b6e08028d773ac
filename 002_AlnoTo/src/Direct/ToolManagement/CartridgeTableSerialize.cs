// Method ids 80301..80319 are not known from the kernel: they are free ids in the numbering of the
// tool management area (801xx tool table, 802xx patterns, 804xx sum life; 803xx is unused there).
using System;
using System.Runtime.InteropServices;
using static AlnoTo.InterfaceConfig;

namespace AlnoTo.Direct.ToolManagement {
    /// <summary>
    /// This class execute the call to server for serialize functions of the cartridge (magazine) table
    /// </summary>
    internal static class CartridgeTableSerialize {
        /// <summary>
        /// The ids are sent as the MethodID of each request struct below. Several ids share one
        /// struct layout, so the id chosen here is what tells requests of the same shape apart.
        /// </summary>
        const UInt32 M_getCartridgeTableLength = 80301, M_getCartridgeLength = 80302,
                     M_getCartridgeSpSbyLength = 80303, M_getCartridgeStartOfSpCart = 80304,
                     M_getCartridgeRow_RowId = 80305, M_getCartridgeRow_CartridgeId = 80306,
                     M_getCartridgeRow_PocketId = 80307, M_getCartridgeRow_ToolRowId = 80308,
                     M_getCartridgeRow_CartIndex = 80309, M_getCartridgeRow_OSizePlace = 80310,
                     M_getCartridgeRow_OSizePlaceChain = 80311, M_get_AllData = 80312, M_get_AllToolData = 80313,
                     M_setCartridgeRow_CartridgeId = 80314, M_setCartridgeRow_PocketId = 80315,
                     M_setCartridgeRow_ToolRowId = 80316, M_setCartridgeRow_InsertTool = 80317,
                     M_setCartridgeRow_ReIntiTable = 80318, M_getCartridgeRow_ToolId = 80319;

        /// <summary>
        /// Builds one parameter header from a direction (in, out or return) and the byte length of
        /// the data field that follows it in a request struct. The lengths used here are 4 for
        /// Int32 and 1 for sbyte, byte and U1-marshalled bool.
        /// </summary>
        static sParData P(eDataDir iDir, int iLength) {
            sParData p = new sParData();
            p.Dir = iDir;
            p.Length = iLength;
            return p;
        }

        /// <summary>
        /// These four parameterless calls all go through Call and differ only in the method id.
        /// Each yields the server's Int32 return, or 0 if the transfer fails.
        /// </summary>
        public static int getCartridgeTableLength() { return Call(M_getCartridgeTableLength); }
        public static int getCartridgeSpSbyLength() { return Call(M_getCartridgeSpSbyLength); }
        public static int getCartridgeStartOfSpCart() { return Call(M_getCartridgeStartOfSpCart); }
        public static int setCartridgeRow_ReIntiTable() { return Call(M_setCartridgeRow_ReIntiTable); }

        /// <summary>
        /// Sends a request whose only parameter is the return value. If TransferData reports
        /// failure the result is 0, the same value a successful call may also return.
        /// </summary>
        static int Call(UInt32 iMethod) {
            s_80301 b = new s_80301();
            b.Init(iMethod);
            if (!VELRETORInternal.Interface.TransferData(ref b)) return 0;
            return b.Return_Data;
        }

        /// <summary>
        /// These five wrappers share the one-input layout s_80302. n goes to the server as an
        /// in-parameter and the Int32 return comes back.
        /// </summary>
        public static int getCartridgeLength(int n) { return CallN(M_getCartridgeLength, n); }
        public static int getCartridgeRow_RowId(int n) { return CallN(M_getCartridgeRow_RowId, n); }
        public static int getCartridgeRow_CartridgeId(int n) { return CallN(M_getCartridgeRow_CartridgeId, n); }
        public static int getCartridgeRow_PocketId(int n) { return CallN(M_getCartridgeRow_PocketId, n); }
        public static int getCartridgeRow_ToolRowId(int n) { return CallN(M_getCartridgeRow_ToolRowId, n); }

        /// <summary>
        /// Init fills only the headers and Return_Data, so n_Data has to be set here, after Init
        /// and before the transfer.
        /// </summary>
        static int CallN(UInt32 iMethod, int n) {
            s_80302 b = new s_80302();
            b.Init(iMethod);
            b.n_Data = n;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return 0;
            return b.Return_Data;
        }

        /// <summary>
        /// Uses s_80309_80310 with b and c marked d_out, so only iCartridge is sent and the start
        /// and end indices are read back from b_Data and c_Data after the transfer. On a failed
        /// transfer the method returns 0 and leaves oStartIndex and oEndIndex as the caller passed
        /// them.
        /// </summary>
        public static int getCartridgeRow_CartIndex(int iCartridge, ref int oStartIndex, ref int oEndIndex) {
            s_80309_80310 b = new s_80309_80310();
            b.Init(M_getCartridgeRow_CartIndex, eDataDir.d_out);
            b.a_Data = iCartridge;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return 0;
            oStartIndex = b.b_Data;
            oEndIndex = b.c_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// Uses the same layout as getCartridgeRow_CartIndex, but b and c are d_in here. All three
        /// values are sent and only the Int32 return is read back.
        /// </summary>
        public static int getCartridgeRow_OSizePlace(int iCartID, int n, int iWidth) {
            s_80309_80310 b = new s_80309_80310();
            b.Init(M_getCartridgeRow_OSizePlace, eDataDir.d_in);
            b.a_Data = iCartID;
            b.b_Data = n;
            b.c_Data = iWidth;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return 0;
            return b.Return_Data;
        }

        /// <summary>
        /// The two size values are sbyte and travel with one-byte headers, unlike the four-byte
        /// cartridge and pot ids.
        /// </summary>
        public static int getCartridgeRow_OSizePlaceChain(int iCartID, int iPot, sbyte iLeftSize, sbyte iRightSize) {
            s_80311 b = new s_80311();
            b.Init();
            b.CartID_Data = iCartID;
            b.Pot_Data = iPot;
            b.LeftSize_Data = iLeftSize;
            b.RightSize_Data = iRightSize;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return 0;
            return b.Return_Data;
        }

        /// <summary>
        /// Returns the full cartridge row for the internal index as a CartridgeTable.sCartTransfer,
        /// and iGetOversizePlace is sent along as a one-byte flag. On a failed transfer oData keeps
        /// its old contents and the method returns 0.
        /// </summary>
        public static int get_AllData(int iCartIntIdx, ref CartridgeTable.sCartTransfer oData, bool iGetOversizePlace) {
            s_80312 b = new s_80312();
            b.Init();
            b.n_Data = iCartIntIdx;
            b.GetOversizePlace_Data = iGetOversizePlace;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return 0;
            oData = b.CartData_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// Works like get_AllData but also returns the tool row and the left and right widths in
        /// one transfer. The four outputs are copied only after TransferData succeeds; otherwise
        /// they are unchanged and the result is 0.
        /// </summary>
        public static int get_AllToolData(int iCartIntIdx, ref CartridgeTable.sCartTransfer oCartData, ref ToolTable.sRowTransfer oToolData,
                                          ref byte oWidthLeft, ref byte oWidthRight, bool iGetOversizePlace) {
            s_80313 b = new s_80313();
            b.Init();
            b.n_Data = iCartIntIdx;
            b.GetOversizePlace_Data = iGetOversizePlace;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return 0;
            oCartData = b.CartData_Data;
            oToolData = b.ToolData_Data;
            oWidthLeft = b.WidthLeft_Data;
            oWidthRight = b.WidthRight_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// The three row setters differ only in the method id and share the s_80314_80316 layout.
        /// UseMutex is passed on to the server as a one-byte in-parameter.
        /// </summary>
        public static int setCartridgeRow_CartridgeId(int n, int data, bool UseMutex) { return SetRow(M_setCartridgeRow_CartridgeId, n, data, UseMutex); }
        public static int setCartridgeRow_PocketId(int n, int data, bool UseMutex) { return SetRow(M_setCartridgeRow_PocketId, n, data, UseMutex); }
        public static int setCartridgeRow_ToolRowId(int n, int data, bool UseMutex) { return SetRow(M_setCartridgeRow_ToolRowId, n, data, UseMutex); }

        /// <summary>
        /// n selects the row and data is the new value. The server's Int32 return is passed
        /// through, or 0 if the transfer fails.
        /// </summary>
        static int SetRow(UInt32 iMethod, int n, int data, bool UseMutex) {
            s_80314_80316 b = new s_80314_80316();
            b.Init(iMethod);
            b.n_Data = n;
            b.data_Data = data;
            b.UseMutex_Data = UseMutex;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return 0;
            return b.Return_Data;
        }

        /// <summary>
        /// Sends the cartridge id, pot id and tool row id together in one request, rather than
        /// through the separate row setters.
        /// </summary>
        public static int setCartridgeRow_InsertTool(int iCartridgeId, int iPotId, int iToolRowId, bool UseMutex) {
            s_80317 b = new s_80317();
            b.Init();
            b.CartridgeId_Data = iCartridgeId;
            b.PotId_Data = iPotId;
            b.ToolRowId_Data = iToolRowId;
            b.UseMutex_Data = UseMutex;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return 0;
            return b.Return_Data;
        }

        /// <summary>
        /// Looks up by cartridge and pot, both sent as four-byte in-parameters. The result is the
        /// server's return, or 0 on failure.
        /// </summary>
        public static int getCartridgeRow_ToolId(int iCartridge, int iPot) {
            s_80319 b = new s_80319();
            b.Init();
            b.Cartridge_Data = iCartridge;
            b.Pot_Data = iPot;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return 0;
            return b.Return_Data;
        }

        /// <summary>
        /// Sequential layout keeps the fields in declaration order, so each header sits directly
        /// before the data it describes; reordering fields would change the buffer the server
        /// reads. This layout holds only a return value and is shared by methods 80301, 80303,
        /// 80304 and 80318.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80301 {
            public sBuffData MethodID;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init(UInt32 iMethod) {
                MethodID.MethodID = iMethod;
                // NumOfParams counts the return slot as a parameter, which is why it is 1 here
                // with no inputs.
                MethodID.NumOfParams = 1;
                Return_Head = P(eDataDir.d_ret, 4);
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Holds one in-parameter plus the return, and is used for 80302 and for 80305 to 80308.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80302 {
            public sBuffData MethodID;
            public sParData n_Head;
            public Int32 n_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init(UInt32 iMethod) {
                MethodID.MethodID = iMethod;
                // The 2 counts n plus the return slot.
                MethodID.NumOfParams = 2;
                n_Head = P(eDataDir.d_in, 4);
                Return_Head = P(eDataDir.d_ret, 4);
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Carries three Int32 parameters plus the return. a is always an input, while the
        /// direction of b and c is chosen by the caller of Init: d_out for 80309 and d_in for
        /// 80310.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80309_80310 {
            public sBuffData MethodID;
            public sParData a_Head;
            public Int32 a_Data;
            public sParData b_Head;
            public Int32 b_Data;
            public sParData c_Head;
            public Int32 c_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init(UInt32 iMethod, eDataDir iDir) {
                MethodID.MethodID = iMethod;
                // The 4 counts a, b, c and the return slot.
                MethodID.NumOfParams = 4;
                a_Head = P(eDataDir.d_in, 4);
                b_Head = P(iDir, 4);
                c_Head = P(iDir, 4);
                Return_Head = P(eDataDir.d_ret, 4);
                Return_Data = 0;
            }
        }

        /// <summary>
        /// This layout serves 80311 only, so Init sets the method id itself instead of taking it as
        /// an argument.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80311 {
            public sBuffData MethodID;
            public sParData CartID_Head;
            public Int32 CartID_Data;
            public sParData Pot_Head;
            public Int32 Pot_Data;
            public sParData LeftSize_Head;
            public sbyte LeftSize_Data;
            public sParData RightSize_Head;
            public sbyte RightSize_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init() {
                MethodID.MethodID = M_getCartridgeRow_OSizePlaceChain;
                // The 5 counts CartID, Pot, LeftSize, RightSize and the return slot.
                MethodID.NumOfParams = 5;
                CartID_Head = P(eDataDir.d_in, 4);
                Pot_Head = P(eDataDir.d_in, 4);
                LeftSize_Head = P(eDataDir.d_in, 1);
                RightSize_Head = P(eDataDir.d_in, 1);
                Return_Head = P(eDataDir.d_ret, 4);
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Request for 80312, carrying a whole sCartTransfer as an out-parameter between the index
        /// and the flag.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80312 {
            public sBuffData MethodID;
            public sParData n_Head;
            public Int32 n_Data;
            public sParData CartData_Head;
            public CartridgeTable.sCartTransfer CartData_Data;
            public sParData GetOversizePlace_Head;
            /// <summary>
            /// MarshalAs U1 makes the bool one byte, matching the length 1 in its header; the
            /// default marshalling of bool uses four bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool GetOversizePlace_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init() {
                MethodID.MethodID = M_get_AllData;
                MethodID.NumOfParams = 4;
                n_Head = P(eDataDir.d_in, 4);
                // The out length is taken from Marshal.SizeOf of the transfer struct, so the
                // header follows that struct's size if its layout changes.
                CartData_Head = P(eDataDir.d_out, Marshal.SizeOf(typeof(CartridgeTable.sCartTransfer)));
                GetOversizePlace_Head = P(eDataDir.d_in, 1);
                Return_Head = P(eDataDir.d_ret, 4);
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Request for 80313, with four out-parameters placed between the index and the flag.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80313 {
            public sBuffData MethodID;
            public sParData n_Head;
            public Int32 n_Data;
            public sParData CartData_Head;
            public CartridgeTable.sCartTransfer CartData_Data;
            public sParData ToolData_Head;
            public ToolTable.sRowTransfer ToolData_Data;
            public sParData WidthLeft_Head;
            public byte WidthLeft_Data;
            public sParData WidthRight_Head;
            public byte WidthRight_Data;
            public sParData GetOversizePlace_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool GetOversizePlace_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init() {
                MethodID.MethodID = M_get_AllToolData;
                // The 7 counts n, CartData, ToolData, WidthLeft, WidthRight, GetOversizePlace and
                // the return slot.
                MethodID.NumOfParams = 7;
                n_Head = P(eDataDir.d_in, 4);
                CartData_Head = P(eDataDir.d_out, Marshal.SizeOf(typeof(CartridgeTable.sCartTransfer)));
                ToolData_Head = P(eDataDir.d_out, Marshal.SizeOf(typeof(ToolTable.sRowTransfer)));
                WidthLeft_Head = P(eDataDir.d_out, 1);
                WidthRight_Head = P(eDataDir.d_out, 1);
                GetOversizePlace_Head = P(eDataDir.d_in, 1);
                Return_Head = P(eDataDir.d_ret, 4);
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Shared by the three setters 80314 to 80316, carrying the row index, the new value and
        /// the mutex flag, all as inputs.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80314_80316 {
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
            public void Init(UInt32 iMethod) {
                MethodID.MethodID = iMethod;
                MethodID.NumOfParams = 4;
                n_Head = P(eDataDir.d_in, 4);
                data_Head = P(eDataDir.d_in, 4);
                UseMutex_Head = P(eDataDir.d_in, 1);
                Return_Head = P(eDataDir.d_ret, 4);
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Request for 80317, with three Int32 inputs, a one-byte mutex flag and the return.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80317 {
            public sBuffData MethodID;
            public sParData CartridgeId_Head;
            public Int32 CartridgeId_Data;
            public sParData PotId_Head;
            public Int32 PotId_Data;
            public sParData ToolRowId_Head;
            public Int32 ToolRowId_Data;
            public sParData UseMutex_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init() {
                MethodID.MethodID = M_setCartridgeRow_InsertTool;
                MethodID.NumOfParams = 5;
                CartridgeId_Head = P(eDataDir.d_in, 4);
                PotId_Head = P(eDataDir.d_in, 4);
                ToolRowId_Head = P(eDataDir.d_in, 4);
                UseMutex_Head = P(eDataDir.d_in, 1);
                Return_Head = P(eDataDir.d_ret, 4);
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Request for 80319: cartridge and pot go in and the return comes out, so NumOfParams is
        /// 3.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80319 {
            public sBuffData MethodID;
            public sParData Cartridge_Head;
            public Int32 Cartridge_Data;
            public sParData Pot_Head;
            public Int32 Pot_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init() {
                MethodID.MethodID = M_getCartridgeRow_ToolId;
                MethodID.NumOfParams = 3;
                Cartridge_Head = P(eDataDir.d_in, 4);
                Pot_Head = P(eDataDir.d_in, 4);
                Return_Head = P(eDataDir.d_ret, 4);
                Return_Data = 0;
            }
        }
    }
}
