// Method ids 50601..50612 are not known from the kernel: they are free ids in the numbering of the
// EtherCAT area (501xx..505xx are taken; 506xx is unused there). Signatures as in MailboxDLL.cs.
using System;
using System.Runtime.InteropServices;
using static AlnoTo.InterfaceConfig;

namespace AlnoTo.Direct.EtherCAT {
    /// <summary>
    /// serialize class for the mailbox (CoE/SoE/FoE) of the ecat slaves
    /// </summary>
    internal static class MailBoxSerialize {
        /// <summary>
        /// Method ids for the mailbox requests. ECatMailRq/ECatMailRead and
        /// ECatSoEWrRq/ECatSoEGetMail each share one struct and differ in the id and in the
        /// directions set on the headers.
        /// </summary>
        const UInt32 M_DispNewRequest = 50601, M_DispReadHeader = 50602, M_DispWriteData = 50603, M_DispReadData = 50604,
                     M_DispGetMBState = 50605, M_GetSlMBError = 50606, M_ECatMailRq = 50607, M_ECatMailRead = 50608,
                     M_ECatRstMail = 50609, M_ECatSoERdRq = 50610, M_ECatSoEWrRq = 50611, M_ECatSoEGetMail = 50612;
        /// <summary>Bytes of mailbox data one call carries (an EtherCAT frame holds at most 1486).</summary>
        const int MBLen = 1500;

        /// <summary>
        /// Builds a parameter header from a direction and a byte length. Each request struct pairs
        /// one such header with the data field after it. Its NumOfParams equals the number of
        /// headers, the return header included.
        /// </summary>
        static sParData P(eDataDir iDir, int iLength) {
            sParData p = new sParData();
            p.Dir = iDir;
            p.Length = iLength;
            return p;
        }

        /// <summary>
        /// Always returns a buffer of exactly MBLen bytes, because a ByValArray field must match
        /// the length its SizeConst declares to be marshalled. It copies at most iLength bytes from
        /// iStart, capped by MBLen and by what iData holds after iStart. Example: for a 2000-byte
        /// array with iStart 600 and iLength 1200, min(1200, 1500) = 1200 and 2000 - 600 = 1400, so
        /// 1200 bytes are copied. A null iData leaves the buffer all zero, and bytes past the
        /// copied part stay zero.
        /// </summary>
        static byte[] CopyIn(byte[] iData, int iStart, int iLength) {
            byte[] d = new byte[MBLen];
            if (iData != null) Array.Copy(iData, iStart, d, 0, System.Math.Max(0, System.Math.Min(System.Math.Min(iLength, MBLen), iData.Length - iStart)));
            return d;
        }

        /// <summary>
        /// Copies the received MBLen bytes into the caller's array, allocating an MBLen array if it
        /// is null. Only the shorter of the two lengths is copied. A 100-byte caller array receives
        /// the first 100 bytes, and a larger one keeps whatever lies past byte 1500.
        /// </summary>
        static void CopyOut(byte[] iData, ref byte[] oData) {
            if (oData == null) oData = new byte[MBLen];
            Array.Copy(iData, oData, System.Math.Min(iData.Length, oData.Length));
        }

        /// <summary>
        /// The header travels both ways (d_inout), so after a successful transfer the returned
        /// header is written back into iHead despite its name. A failed transfer returns
        /// MBDataRes_NotRdy and leaves iHead as it was.
        /// </summary>
        public static MailBox.MBDataRes DispNewRequest(int iSlId, MailBox.MailTypes iType, MailBox.MailRequest iReq, ref MailBox.MBDataHeader iHead, uint iDataSize) {
            s_50601 b = new s_50601();
            b.Init();
            b.SlId_Data = iSlId; b.Type_Data = iType; b.Req_Data = iReq; b.Head_Data = iHead; b.DataSize_Data = iDataSize;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return MailBox.MBDataRes.MBDataRes_NotRdy;
            iHead = b.Head_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// Reads the header and the data size in a single request. On a failed transfer the result
        /// is MBDataSt_NotRdy and the ref arguments are unchanged.
        /// </summary>
        public static MailBox.MBDataState DispReadHeader(int iSlId, ref MailBox.MBDataHeader oHead, ref uint oDataSize) {
            s_50602 b = new s_50602();
            b.Init();
            b.SlId_Data = iSlId;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return MailBox.MBDataState.MBDataSt_NotRdy;
            oHead = b.Head_Data;
            oDataSize = b.DataSize_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// The data is copied into a fresh MBLen buffer starting at iStartIndex, so at most MBLen
        /// bytes go out; Size_Data carries iDataWrSize as given. SizeMax_Data is not set and goes
        /// as 0.
        /// </summary>
        public static MailBox.MBDataRes DispWriteData(int iSlId, byte[] iData, int iStartIndex, ushort iDataWrSize) {
            s_50603_50604 b = new s_50603_50604();
            b.Init(M_DispWriteData, eDataDir.d_in);
            b.SlId_Data = iSlId;
            b.Data_Data = CopyIn(iData, iStartIndex, iDataWrSize);
            b.Size_Data = iDataWrSize;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return MailBox.MBDataRes.MBDataRes_NotRdy;
            return b.Return_Data;
        }

        /// <summary>
        /// Data_Data and Size_Data are marked d_out, and the caller's limit goes in through
        /// SizeMax_Data. After a successful transfer the buffer is copied into oData through
        /// CopyOut and the size into oDataWrSize. On failure both are untouched and
        /// MBDataRes_NotRdy is returned.
        /// </summary>
        public static MailBox.MBDataRes DispReadData(int iSlId, ref byte[] oData, uint iSizeMax, ref uint oDataWrSize) {
            s_50603_50604 b = new s_50603_50604();
            b.Init(M_DispReadData, eDataDir.d_out);
            b.SlId_Data = iSlId;
            b.Data_Data = new byte[MBLen];
            b.SizeMax_Data = iSizeMax;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return MailBox.MBDataRes.MBDataRes_NotRdy;
            CopyOut(b.Data_Data, ref oData);
            oDataWrSize = b.Size_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// Four status values come back as out parameters of one request. A failed transfer returns
        /// MBDataSt_NotRdy without touching them.
        /// </summary>
        public static MailBox.MBDataState DispGetMBState(int iSlId, ref byte oWorkRate, ref uint oDataRdSize, ref uint oDataWrSize, ref uint oErrorCode) {
            s_50605 b = new s_50605();
            b.Init();
            b.SlId_Data = iSlId;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return MailBox.MBDataState.MBDataSt_NotRdy;
            oWorkRate = b.WorkRate_Data; oDataRdSize = b.DataRdSize_Data; oDataWrSize = b.DataWrSize_Data; oErrorCode = b.ErrorCode_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// The slave index and the error index go in, and the error struct comes out. A failed
        /// transfer returns 0 and leaves oError unchanged.
        /// </summary>
        public static byte GetSlMBError(int iSlaveIdx, ref MailBox.MBErrorSt oError, uint iErrorIdx) {
            s_50606 b = new s_50606();
            b.Init();
            b.SlaveIdx_Data = iSlaveIdx;
            b.ErrorIdx_Data = iErrorIdx;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return 0;
            oError = b.Error_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// data travels both ways (d_inout): up to len bytes go out, and the returned MBLen bytes
        /// are copied back into data, which CopyOut allocates if it is null. mailType is widened to
        /// a 4-byte int in val_Data.
        /// </summary>
        public static byte ECatMailRq(ref byte[] data, int slidx, int len, byte mailType) {
            s_50607_50608 b = new s_50607_50608();
            b.Init(M_ECatMailRq, eDataDir.d_inout, eDataDir.d_in);
            b.data_Data = CopyIn(data, 0, len);
            b.slidx_Data = slidx;
            b.len_Data = len;
            b.val_Data = mailType;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return 0;
            CopyOut(b.data_Data, ref data);
            return b.Return_Data;
        }

        /// <summary>
        /// Here data is out only, while val_Data carries state both ways, so the caller's state
        /// goes in and the returned state comes back. On a failed transfer data and state are
        /// unchanged and 0 is returned.
        /// </summary>
        public static byte ECatMailRead(ref byte[] data, ref int state, int len, int slidx) {
            s_50607_50608 b = new s_50607_50608();
            b.Init(M_ECatMailRead, eDataDir.d_out, eDataDir.d_inout);
            b.data_Data = new byte[MBLen];
            b.slidx_Data = slidx;
            b.len_Data = len;
            b.val_Data = state;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return 0;
            CopyOut(b.data_Data, ref data);
            state = b.val_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// No input and no result: the return header is d_void and the outcome of TransferData is
        /// ignored.
        /// </summary>
        public static void ECatRstMail() {
            s_50609 b = new s_50609();
            b.Init();
            VELRETORInternal.Interface.TransferData(ref b);
        }

        /// <summary>
        /// Three inputs and a one-byte boolean result; false is also what a failed transfer
        /// returns.
        /// </summary>
        public static bool ECatSoERdRq(int slidx, byte attr, ushort idn) {
            s_50610 b = new s_50610();
            b.Init();
            b.slidx_Data = slidx; b.attr_Data = attr; b.idn_Data = idn;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return false;
            return b.Return_Data;
        }

        /// <summary>
        /// Init marks flag, attr, idn, dLen and data d_in, and leaves state_Head d_void. At most
        /// dLen bytes of data are copied, and none when dLen is negative. data is passed by ref but
        /// is not written back.
        /// </summary>
        public static bool ECatSoEWrRq(int slidx, bool cmnd, byte attr, ushort idn, short dLen, ref byte[] data) {
            s_50611_50612 b = new s_50611_50612();
            b.Init(M_ECatSoEWrRq, eDataDir.d_in);
            b.slidx_Data = slidx; b.flag_Data = cmnd; b.attr_Data = attr; b.idn_Data = idn; b.dLen_Data = dLen;
            b.data_Data = CopyIn(data, 0, dLen);
            if (!VELRETORInternal.Interface.TransferData(ref b)) return false;
            return b.Return_Data;
        }

        /// <summary>
        /// Init marks the fields d_out, then state_Head is replaced so state goes in and comes
        /// back. After a successful transfer flag_Data is returned as err and the buffer is copied
        /// through CopyOut.
        /// </summary>
        public static bool ECatSoEGetMail(int slidx, ref int state, ref byte attr, ref ushort IDN, ref short dLen, ref bool err, ref byte[] data) {
            s_50611_50612 b = new s_50611_50612();
            b.Init(M_ECatSoEGetMail, eDataDir.d_out);
            b.slidx_Data = slidx;
            // Must come after Init, which sets state_Head to d_void; swapping the two lines would
            // leave state out of the request.
            b.state_Head = P(eDataDir.d_inout, 4);
            b.state_Data = state;
            b.data_Data = new byte[MBLen];
            if (!VELRETORInternal.Interface.TransferData(ref b)) return false;
            state = b.state_Data; attr = b.attr_Data; IDN = b.idn_Data; dLen = b.dLen_Data; err = b.flag_Data;
            CopyOut(b.data_Data, ref data);
            return b.Return_Data;
        }

        /// <summary>
        /// Six parameters in declared order. Head_Head takes its length from the marshalled size of
        /// MBDataHeader, so it follows any change to that struct.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_50601 {
            public sBuffData MethodID;
            public sParData SlId_Head;
            public Int32 SlId_Data;
            public sParData Type_Head;
            public MailBox.MailTypes Type_Data;
            public sParData Req_Head;
            public MailBox.MailRequest Req_Data;
            public sParData Head_Head;
            public MailBox.MBDataHeader Head_Data;
            public sParData DataSize_Head;
            public UInt32 DataSize_Data;
            public sParData Return_Head;
            public MailBox.MBDataRes Return_Data;
            public void Init() {
                MethodID.MethodID = M_DispNewRequest;
                MethodID.NumOfParams = 6;
                SlId_Head = P(eDataDir.d_in, 4);
                Type_Head = P(eDataDir.d_in, 1);
                Req_Head = P(eDataDir.d_in, 1);
                Head_Head = P(eDataDir.d_inout, Marshal.SizeOf(typeof(MailBox.MBDataHeader)));
                DataSize_Head = P(eDataDir.d_in, 4);
                Return_Head = P(eDataDir.d_ret, 1);
                Return_Data = MailBox.MBDataRes.MBDataRes_NotRdy;
            }
        }

        /// <summary>
        /// Slave id in, header and data size out, one-byte state as the result.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_50602 {
            public sBuffData MethodID;
            public sParData SlId_Head;
            public Int32 SlId_Data;
            public sParData Head_Head;
            public MailBox.MBDataHeader Head_Data;
            public sParData DataSize_Head;
            public UInt32 DataSize_Data;
            public sParData Return_Head;
            public MailBox.MBDataState Return_Data;
            public void Init() {
                MethodID.MethodID = M_DispReadHeader;
                MethodID.NumOfParams = 4;
                SlId_Head = P(eDataDir.d_in, 4);
                Head_Head = P(eDataDir.d_out, Marshal.SizeOf(typeof(MailBox.MBDataHeader)));
                DataSize_Head = P(eDataDir.d_out, 4);
                Return_Head = P(eDataDir.d_ret, 1);
                Return_Data = MailBox.MBDataState.MBDataSt_NotRdy;
            }
        }

        /// <summary>
        /// Shared by write and read: iDir sets the direction of both the data buffer and Size,
        /// while SlId and SizeMax are always inputs. The ByValArray buffer is MBLen bytes inline,
        /// matching its header length.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_50603_50604 {
            public sBuffData MethodID;
            public sParData SlId_Head;
            public Int32 SlId_Data;
            public sParData Data_Head;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MBLen)]
            public byte[] Data_Data;
            public sParData SizeMax_Head;
            public UInt32 SizeMax_Data;
            public sParData Size_Head;
            public UInt32 Size_Data;
            public sParData Return_Head;
            public MailBox.MBDataRes Return_Data;
            public void Init(UInt32 iMethod, eDataDir iDir) {
                MethodID.MethodID = iMethod;
                MethodID.NumOfParams = 5;
                SlId_Head = P(eDataDir.d_in, 4);
                Data_Head = P(iDir, MBLen);
                SizeMax_Head = P(eDataDir.d_in, 4);
                Size_Head = P(iDir, 4);
                Return_Head = P(eDataDir.d_ret, 1);
                Return_Data = MailBox.MBDataRes.MBDataRes_NotRdy;
            }
        }

        /// <summary>
        /// WorkRate is one byte and its header length is 1. The read size, write size and error
        /// code are 4 bytes each.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_50605 {
            public sBuffData MethodID;
            public sParData SlId_Head;
            public Int32 SlId_Data;
            public sParData WorkRate_Head;
            public byte WorkRate_Data;
            public sParData DataRdSize_Head;
            public UInt32 DataRdSize_Data;
            public sParData DataWrSize_Head;
            public UInt32 DataWrSize_Data;
            public sParData ErrorCode_Head;
            public UInt32 ErrorCode_Data;
            public sParData Return_Head;
            public MailBox.MBDataState Return_Data;
            public void Init() {
                MethodID.MethodID = M_DispGetMBState;
                MethodID.NumOfParams = 6;
                SlId_Head = P(eDataDir.d_in, 4);
                WorkRate_Head = P(eDataDir.d_out, 1);
                DataRdSize_Head = P(eDataDir.d_out, 4);
                DataWrSize_Head = P(eDataDir.d_out, 4);
                ErrorCode_Head = P(eDataDir.d_out, 4);
                Return_Head = P(eDataDir.d_ret, 1);
                Return_Data = MailBox.MBDataState.MBDataSt_NotRdy;
            }
        }

        /// <summary>
        /// Error_Head takes its length from Marshal.SizeOf(MBErrorSt), so it follows that struct's
        /// marshalled size.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_50606 {
            public sBuffData MethodID;
            public sParData SlaveIdx_Head;
            public Int32 SlaveIdx_Data;
            public sParData Error_Head;
            public MailBox.MBErrorSt Error_Data;
            public sParData ErrorIdx_Head;
            public UInt32 ErrorIdx_Data;
            public sParData Return_Head;
            public byte Return_Data;
            public void Init() {
                MethodID.MethodID = M_GetSlMBError;
                MethodID.NumOfParams = 4;
                SlaveIdx_Head = P(eDataDir.d_in, 4);
                Error_Head = P(eDataDir.d_out, Marshal.SizeOf(typeof(MailBox.MBErrorSt)));
                ErrorIdx_Head = P(eDataDir.d_in, 4);
                Return_Head = P(eDataDir.d_ret, 1);
                Return_Data = 0;
            }
        }

        /// <summary>ECatMailRq (val = mail type) and ECatMailRead (val = state).</summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_50607_50608 {
            public sBuffData MethodID;
            public sParData data_Head;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MBLen)]
            public byte[] data_Data;
            public sParData slidx_Head;
            public Int32 slidx_Data;
            public sParData len_Head;
            public Int32 len_Data;
            public sParData val_Head;
            public Int32 val_Data;
            public sParData Return_Head;
            public byte Return_Data;
            /// <summary>
            /// The two directions are separate parameters because the two methods swap them.
            /// ECatMailRq sends data d_inout with val d_in, and ECatMailRead receives data d_out
            /// with val d_inout.
            /// </summary>
            public void Init(UInt32 iMethod, eDataDir iDataDir, eDataDir iValDir) {
                MethodID.MethodID = iMethod;
                MethodID.NumOfParams = 5;
                data_Head = P(iDataDir, MBLen);
                slidx_Head = P(eDataDir.d_in, 4);
                len_Head = P(eDataDir.d_in, 4);
                val_Head = P(iValDir, 4);
                Return_Head = P(eDataDir.d_ret, 1);
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Only the method id and a d_void return header; ECatRstMail never reads Return_Data.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_50609 {
            public sBuffData MethodID;
            public sParData Return_Head;
            public byte Return_Data;
            public void Init() {
                MethodID.MethodID = M_ECatRstMail;
                MethodID.NumOfParams = 1;
                Return_Head = P(eDataDir.d_void, 1);
                Return_Data = 0;
            }
        }

        /// <summary>
        /// idn is a 2-byte UInt16 and attr a single byte; the header lengths 2 and 1 match them.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_50610 {
            public sBuffData MethodID;
            public sParData slidx_Head;
            public Int32 slidx_Data;
            public sParData attr_Head;
            public byte attr_Data;
            public sParData idn_Head;
            public UInt16 idn_Data;
            public sParData Return_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool Return_Data;
            public void Init() {
                MethodID.MethodID = M_ECatSoERdRq;
                MethodID.NumOfParams = 4;
                slidx_Head = P(eDataDir.d_in, 4);
                attr_Head = P(eDataDir.d_in, 1);
                idn_Head = P(eDataDir.d_in, 2);
                Return_Head = P(eDataDir.d_ret, 1);
                Return_Data = false;
            }
        }

        /// <summary>ECatSoEWrRq (flag = cmnd) and ECatSoEGetMail (flag = err, with the state).</summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_50611_50612 {
            public sBuffData MethodID;
            public sParData slidx_Head;
            public Int32 slidx_Data;
            public sParData state_Head;
            public Int32 state_Data;
            public sParData flag_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool flag_Data;
            public sParData attr_Head;
            public byte attr_Data;
            public sParData idn_Head;
            public UInt16 idn_Data;
            public sParData dLen_Head;
            public Int16 dLen_Data;
            public sParData data_Head;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MBLen)]
            public byte[] data_Data;
            public sParData Return_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool Return_Data;
            /// <summary>
            /// One iDir covers flag, attr, idn, dLen and data. slidx is always an input, and state
            /// starts as d_void until ECatSoEGetMail overrides it. The eight headers give
            /// NumOfParams 8.
            /// </summary>
            public void Init(UInt32 iMethod, eDataDir iDir) {
                MethodID.MethodID = iMethod;
                MethodID.NumOfParams = 8;
                slidx_Head = P(eDataDir.d_in, 4);
                state_Head = P(eDataDir.d_void, 4);
                flag_Head = P(iDir, 1);
                attr_Head = P(iDir, 1);
                idn_Head = P(iDir, 2);
                dLen_Head = P(iDir, 2);
                data_Head = P(iDir, MBLen);
                Return_Head = P(eDataDir.d_ret, 1);
                Return_Data = false;
            }
        }
    }
}
