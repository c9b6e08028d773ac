// Method ids 50301..50317 are not known from the kernel: they are free ids in the numbering of the
// EtherCAT area (501xx state, 502xx slave info, 504xx memory, 505xx PDO; 503xx is unused there).
// Signatures as in SlaveSettingsDLL.cs.
using System;
using System.Runtime.InteropServices;
using static AlnoTo.InterfaceConfig;

namespace AlnoTo.Direct.EtherCAT {
    /// <summary>
    /// serialize class for the settings of the ecat slaves (FMMU, SM, PDO, DC)
    /// </summary>
    internal static class SlaveSettingsSerialize {
        /// <summary>
        /// Each request is identified by one of these ids in its sBuffData header. M_SetSm (50303)
        /// and M_SetSM (50308) differ only in letter case but are separate requests with different
        /// layouts. Each Set/Get pair shares one struct, and only the id and the parameter
        /// directions differ.
        /// </summary>
        const UInt32 M_SetFmmu = 50301, M_GetFmmu = 50302, M_SetSm = 50303, M_SetEntry = 50304, M_SetTime = 50305,
                     M_SetSlaveMode = 50306, M_SetDcSync = 50307, M_SetSM = 50308, M_GetSM = 50309, M_SetPDO = 50310,
                     M_GetPDO = 50311, M_SetPDOEntry = 50312, M_GetPDOEntry = 50313, M_SetPDOEntryCon = 50314,
                     M_GetPDOEntryCon = 50315, M_FileHndlReq = 50316, M_CopyStartup = 50317;
        /// <summary>
        /// These are the byte sizes of the raw FMMU and SM buffers. Each value is used both as the
        /// SizeConst of the embedded array and as the length in that parameter's header, so one
        /// constant keeps the two in step.
        /// </summary>
        const int FmmuLen = 16, SmLen = 8;

        /// <summary>
        /// Builds a parameter header from a direction and a byte length. Every length passed in
        /// this class matches the field that follows the header: 4 for Int32 and UInt32, 2 for
        /// UInt16, 1 for byte, or Marshal.SizeOf for a struct.
        /// </summary>
        static sParData P(eDataDir iDir, int iLength) {
            sParData p = new sParData();
            p.Dir = iDir;
            p.Length = iLength;
            return p;
        }

        /// <summary>
        /// Returns a fresh array of exactly iLength bytes, so the fixed-size array field gets its
        /// declared size whatever the caller passed. Shorter input is zero-padded, longer input is
        /// cut off, and null gives all zeros. For example, a 10-byte input with FmmuLen 16 copies
        /// 10 bytes and leaves the last 6 as zero.
        /// </summary>
        static byte[] CopyIn(byte[] iData, int iLength) {
            byte[] d = new byte[iLength];
            if (iData != null) Array.Copy(iData, d, System.Math.Min(iData.Length, iLength));
            return d;
        }

        /// <summary>
        /// If the caller's array is null, a new one of the returned length is allocated. Otherwise
        /// only as many bytes as fit are copied: an 8-byte caller array gets the first 8 of 16
        /// returned bytes, while a longer array keeps its tail unchanged.
        /// </summary>
        static void CopyOut(byte[] iData, ref byte[] oData) {
            if (oData == null) oData = new byte[iData.Length];
            Array.Copy(iData, oData, System.Math.Min(iData.Length, oData.Length));
        }

        /// <summary>
        /// Sends the FMMU bytes as in/out and the type as input, then writes the returned bytes
        /// back into data. The argument order (data, fmid, slidx) differs from GetFmmu, but the
        /// struct fields fix the order in which values are sent.
        /// </summary>
        public static Byte SetFmmu(ref Byte[] data, Int32 fmid, Int32 slidx, Byte iType) {
            s_50301_50302 b = new s_50301_50302();
            b.Init(M_SetFmmu, eDataDir.d_inout, eDataDir.d_in);
            b.slidx_Data = slidx;
            b.fmid_Data = fmid;
            b.data_Data = CopyIn(data, FmmuLen);
            b.type_Data = iType;
            // A failed transfer returns 0 here, before CopyOut, so the caller's data is left as it
            // was. A 0 return can therefore come either from a failed transfer or from the server
            // itself.
            if (!VELRETORInternal.Interface.TransferData(ref b)) return 0;
            CopyOut(b.data_Data, ref data);
            return b.Return_Data;
        }

        /// <summary>
        /// Both the FMMU bytes and the type are marked as output. data and oType are written only
        /// after a successful transfer.
        /// </summary>
        public static Byte GetFmmu(Int32 slidx, Int32 fmid, ref Byte[] data, ref Byte oType) {
            s_50301_50302 b = new s_50301_50302();
            b.Init(M_GetFmmu, eDataDir.d_out, eDataDir.d_out);
            b.slidx_Data = slidx;
            b.fmid_Data = fmid;
            // The buffer is allocated at full size even though nothing is sent in it, so the
            // embedded array matches its SizeConst of FmmuLen.
            b.data_Data = new byte[FmmuLen];
            if (!VELRETORInternal.Interface.TransferData(ref b)) return 0;
            CopyOut(b.data_Data, ref data);
            oType = b.type_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// Works like SetFmmu but with an 8-byte SM buffer that is sent and read back. There is no
        /// type parameter; the FMMU index is passed as a plain integer input.
        /// </summary>
        public static Byte SetSm(ref Byte[] data, Int32 smid, Int32 slidx, Int32 fmmu) {
            s_50303 b = new s_50303();
            b.Init();
            b.data_Data = CopyIn(data, SmLen);
            b.smid_Data = smid;
            b.slidx_Data = slidx;
            b.fmmu_Data = fmmu;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return 0;
            CopyOut(b.data_Data, ref data);
            return b.Return_Data;
        }

        /// <summary>
        /// All six values go in as inputs, and only the status byte comes back.
        /// </summary>
        public static Byte SetEntry(Int32 type, Int32 idx, UInt32 idxAddr, UInt32 smNum, UInt32 addr, Int32 slave) {
            s_50304 b = new s_50304();
            b.Init();
            b.type_Data = type;
            b.idx_Data = idx;
            b.idxAddr_Data = idxAddr;
            b.smNum_Data = smNum;
            b.addr_Data = addr;
            b.slave_Data = slave;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return 0;
            return b.Return_Data;
        }

        /// <summary>
        /// SetTime and SetDcSync build the same request through Set3 and differ only in the method
        /// id.
        /// </summary>
        public static void SetTime(Int32 slave, Int32 idx, Int32 value) { Set3(M_SetTime, slave, idx, value); }

        public static void SetDcSync(Int32 slid, Int32 idx, Int32 data) { Set3(M_SetDcSync, slid, idx, data); }

        /// <summary>
        /// The return header is marked void and the result of TransferData is discarded, so these
        /// calls give the caller no status.
        /// </summary>
        static void Set3(UInt32 iMethod, Int32 slave, Int32 idx, Int32 value) {
            s_50305_50307 b = new s_50305_50307();
            b.Init(iMethod);
            b.slave_Data = slave;
            b.idx_Data = idx;
            b.value_Data = value;
            VELRETORInternal.Interface.TransferData(ref b);
        }

        /// <summary>
        /// This follows the same void pattern as Set3, but the mode value is a single byte rather
        /// than an Int32.
        /// </summary>
        public static void SetSlaveMode(Int32 idx, Byte data) {
            s_50306 b = new s_50306();
            b.Init();
            b.idx_Data = idx;
            b.data_Data = data;
            VELRETORInternal.Interface.TransferData(ref b);
        }

        /// <summary>
        /// This is a different request from SetSm. It passes all nine fields, including the type,
        /// as inputs instead of a raw byte buffer.
        /// </summary>
        public static Byte SetSM(Int32 iSlaveIdx, Int32 iSMIdx, Int32 iFMMUIdx, UInt16 iStartAddr, UInt16 iDefSize, Byte iControlByte, Byte PDIStatus, Byte iType) {
            s_50308_50309 b = new s_50308_50309();
            b.Init(M_SetSM, eDataDir.d_in, eDataDir.d_in);
            b.slave_Data = iSlaveIdx; b.sm_Data = iSMIdx; b.fmmu_Data = iFMMUIdx;
            b.start_Data = iStartAddr; b.size_Data = iDefSize; b.ctrl_Data = iControlByte; b.pdi_Data = PDIStatus;
            b.type_Data = iType;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return 0;
            return b.Return_Data;
        }

        /// <summary>
        /// The slave and SM indexes are inputs. The FMMU index, start address, size, control byte
        /// and PDI status come back as outputs. ioType is in/out: the caller's value is sent and
        /// then replaced by the returned one. On a failed transfer, none of the ref arguments are
        /// changed.
        /// </summary>
        public static Byte GetSM(Int32 iSlaveIdx, Int32 iSMIdx, ref Int32 oFMMUIdx, ref UInt16 oStartAddr, ref UInt16 oDefSize, ref Byte oControlByte, ref Byte oPDIStatus, ref Byte ioType) {
            s_50308_50309 b = new s_50308_50309();
            b.Init(M_GetSM, eDataDir.d_out, eDataDir.d_inout);
            b.slave_Data = iSlaveIdx; b.sm_Data = iSMIdx;
            b.type_Data = ioType;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return 0;
            oFMMUIdx = b.fmmu_Data; oStartAddr = b.start_Data; oDefSize = b.size_Data;
            oControlByte = b.ctrl_Data; oPDIStatus = b.pdi_Data; ioType = b.type_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// The whole SlavePDO struct is sent as one input parameter, and its header length comes
        /// from Marshal.SizeOf.
        /// </summary>
        public static Byte SetPDO(Int32 iSlaveIdx, Int32 iPDOIdx, SlaveSettings.SlavePDO iPDO) {
            s_50310_50311 b = new s_50310_50311();
            b.Init(M_SetPDO, eDataDir.d_in);
            b.slave_Data = iSlaveIdx; b.idx_Data = iPDOIdx; b.pdo_Data = iPDO;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return 0;
            return b.Return_Data;
        }

        /// <summary>
        /// oPDO is overwritten only when the transfer succeeds, and a failure returns 0.
        /// </summary>
        public static Byte GetPDO(Int32 iSlaveIdx, Int32 iPDOIdx, ref SlaveSettings.SlavePDO oPDO) {
            s_50310_50311 b = new s_50310_50311();
            b.Init(M_GetPDO, eDataDir.d_out);
            b.slave_Data = iSlaveIdx; b.idx_Data = iPDOIdx;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return 0;
            oPDO = b.pdo_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// The entry struct is sent as one input parameter, using the same slave and index pattern
        /// as SetPDO.
        /// </summary>
        public static Byte SetPDOEntry(Int32 iSlaveIdx, Int32 iEnIdx, SlaveSettings.SlaveEntry iEntry) {
            s_50312_50313 b = new s_50312_50313();
            b.Init(M_SetPDOEntry, eDataDir.d_in);
            b.slave_Data = iSlaveIdx; b.idx_Data = iEnIdx; b.entry_Data = iEntry;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return 0;
            return b.Return_Data;
        }

        /// <summary>
        /// oEntry is replaced only when the transfer succeeds.
        /// </summary>
        public static Byte GetPDOEntry(Int32 iSlaveIdx, Int32 iEnIdx, ref SlaveSettings.SlaveEntry oEntry) {
            s_50312_50313 b = new s_50312_50313();
            b.Init(M_GetPDOEntry, eDataDir.d_out);
            b.slave_Data = iSlaveIdx; b.idx_Data = iEnIdx;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return 0;
            oEntry = b.entry_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// The entry data struct is sent whole as input, using the same pattern as the other PDO
        /// setters.
        /// </summary>
        public static Byte SetPDOEntryCon(Int32 iSlaveIdx, Int32 iEnIdx, SlaveSettings.SlaveEntryData iEntryData) {
            s_50314_50315 b = new s_50314_50315();
            b.Init(M_SetPDOEntryCon, eDataDir.d_in);
            b.slave_Data = iSlaveIdx; b.idx_Data = iEnIdx; b.entry_Data = iEntryData;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return 0;
            return b.Return_Data;
        }

        /// <summary>
        /// oEntryData is replaced only when the transfer succeeds, and a failure returns 0.
        /// </summary>
        public static Byte GetPDOEntryCon(Int32 iSlaveIdx, Int32 iEnIdx, ref SlaveSettings.SlaveEntryData oEntryData) {
            s_50314_50315 b = new s_50314_50315();
            b.Init(M_GetPDOEntryCon, eDataDir.d_out);
            b.slave_Data = iSlaveIdx; b.idx_Data = iEnIdx;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return 0;
            oEntryData = b.entry_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// The status struct is in/out: its current contents are sent with the command, and the
        /// returned status replaces them. On a failed transfer, oFileReq keeps what the caller
        /// passed.
        /// </summary>
        public static Byte FileHndlReq(ref SlaveSettings.FileHndlStatus oFileReq, SlaveSettings.FileCmd iReqCmd) {
            s_50316 b = new s_50316();
            b.Init();
            b.req_Data = oFileReq;
            b.cmd_Data = iReqCmd;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return 0;
            oFileReq = b.req_Data;
            return b.Return_Data;
        }

        /// <summary>
        /// The source and destination slave indexes are both inputs, and only the status byte comes
        /// back.
        /// </summary>
        public static Byte CopyStartup(Int32 srcSlid, Int32 dstSlid) {
            s_50317 b = new s_50317();
            b.Init();
            b.src_Data = srcSlid;
            b.dst_Data = dstSlid;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return 0;
            return b.Return_Data;
        }

        /// <summary>
        /// The fields are laid out in sequence as pairs of a header and its data, followed by the
        /// return pair. The field order is the order in which values are sent, so reordering fields
        /// changes the request. NumOfParams counts these pairs.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_50301_50302 {
            public sBuffData MethodID;
            public sParData slidx_Head;
            public Int32 slidx_Data;
            public sParData fmid_Head;
            public Int32 fmid_Data;
            public sParData data_Head;
            /// <summary>
            /// SizeConst must equal the length given to data_Head in Init, and both come from
            /// FmmuLen.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = FmmuLen)]
            public byte[] data_Data;
            public sParData type_Head;
            public byte type_Data;
            public sParData Return_Head;
            public byte Return_Data;
            /// <summary>
            /// The slave and FMMU indexes are always inputs. The caller picks the directions for
            /// the data and the type: SetFmmu passes in/out and in, while GetFmmu passes out and
            /// out.
            /// </summary>
            public void Init(UInt32 iMethod, eDataDir iDataDir, eDataDir iTypeDir) {
                MethodID.MethodID = iMethod;
                MethodID.NumOfParams = 5;
                slidx_Head = P(eDataDir.d_in, 4);
                fmid_Head = P(eDataDir.d_in, 4);
                data_Head = P(iDataDir, FmmuLen);
                type_Head = P(iTypeDir, 1);
                Return_Head = P(eDataDir.d_ret, 1);
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Unlike the FMMU struct, the raw buffer comes first here, followed by the three index
        /// inputs.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_50303 {
            public sBuffData MethodID;
            public sParData data_Head;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = SmLen)]
            public byte[] data_Data;
            public sParData smid_Head;
            public Int32 smid_Data;
            public sParData slidx_Head;
            public Int32 slidx_Data;
            public sParData fmmu_Head;
            public Int32 fmmu_Data;
            public sParData Return_Head;
            public byte Return_Data;
            public void Init() {
                MethodID.MethodID = M_SetSm;
                MethodID.NumOfParams = 5;
                // The SM bytes are in/out, which lets SetSm copy the returned bytes back into the
                // caller's array.
                data_Head = P(eDataDir.d_inout, SmLen);
                smid_Head = P(eDataDir.d_in, 4);
                slidx_Head = P(eDataDir.d_in, 4);
                fmmu_Head = P(eDataDir.d_in, 4);
                Return_Head = P(eDataDir.d_ret, 1);
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Seven pairs: six Int32 or UInt32 inputs plus the return byte.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_50304 {
            public sBuffData MethodID;
            public sParData type_Head;
            public Int32 type_Data;
            public sParData idx_Head;
            public Int32 idx_Data;
            public sParData idxAddr_Head;
            public UInt32 idxAddr_Data;
            public sParData smNum_Head;
            public UInt32 smNum_Data;
            public sParData addr_Head;
            public UInt32 addr_Data;
            public sParData slave_Head;
            public Int32 slave_Data;
            public sParData Return_Head;
            public byte Return_Data;
            public void Init() {
                MethodID.MethodID = M_SetEntry;
                MethodID.NumOfParams = 7;
                type_Head = P(eDataDir.d_in, 4);
                idx_Head = P(eDataDir.d_in, 4);
                idxAddr_Head = P(eDataDir.d_in, 4);
                smNum_Head = P(eDataDir.d_in, 4);
                addr_Head = P(eDataDir.d_in, 4);
                slave_Head = P(eDataDir.d_in, 4);
                Return_Head = P(eDataDir.d_ret, 1);
                Return_Data = 0;
            }
        }

        /// <summary>
        /// SetTime and SetDcSync share this struct. The return pair is marked void but still
        /// declares one byte, so the layout keeps its trailing field.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_50305_50307 {
            public sBuffData MethodID;
            public sParData slave_Head;
            public Int32 slave_Data;
            public sParData idx_Head;
            public Int32 idx_Data;
            public sParData value_Head;
            public Int32 value_Data;
            public sParData Return_Head;
            public byte Return_Data;
            public void Init(UInt32 iMethod) {
                MethodID.MethodID = iMethod;
                MethodID.NumOfParams = 4;
                slave_Head = P(eDataDir.d_in, 4);
                idx_Head = P(eDataDir.d_in, 4);
                value_Head = P(eDataDir.d_in, 4);
                Return_Head = P(eDataDir.d_void, 1);
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Three pairs: an Int32 index, a one-byte mode and a void return.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_50306 {
            public sBuffData MethodID;
            public sParData idx_Head;
            public Int32 idx_Data;
            public sParData data_Head;
            public byte data_Data;
            public sParData Return_Head;
            public byte Return_Data;
            public void Init() {
                MethodID.MethodID = M_SetSlaveMode;
                MethodID.NumOfParams = 3;
                idx_Head = P(eDataDir.d_in, 4);
                data_Head = P(eDataDir.d_in, 1);
                Return_Head = P(eDataDir.d_void, 1);
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Nine pairs. iDir applies to the five descriptive fields, while the type has its own
        /// direction because GetSM sends the caller's type in and reads it back.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_50308_50309 {
            public sBuffData MethodID;
            public sParData slave_Head;
            public Int32 slave_Data;
            public sParData sm_Head;
            public Int32 sm_Data;
            public sParData fmmu_Head;
            public Int32 fmmu_Data;
            public sParData start_Head;
            public UInt16 start_Data;
            public sParData size_Head;
            public UInt16 size_Data;
            public sParData ctrl_Head;
            public byte ctrl_Data;
            public sParData pdi_Head;
            public byte pdi_Data;
            public sParData type_Head;
            public byte type_Data;
            public sParData Return_Head;
            public byte Return_Data;
            /// <summary>
            /// SetSM passes in and in, and GetSM passes out and in/out.
            /// </summary>
            public void Init(UInt32 iMethod, eDataDir iDir, eDataDir iTypeDir) {
                MethodID.MethodID = iMethod;
                MethodID.NumOfParams = 9;
                slave_Head = P(eDataDir.d_in, 4);
                sm_Head = P(eDataDir.d_in, 4);
                fmmu_Head = P(iDir, 4);
                start_Head = P(iDir, 2);
                size_Head = P(iDir, 2);
                ctrl_Head = P(iDir, 1);
                pdi_Head = P(iDir, 1);
                type_Head = P(iTypeDir, 1);
                Return_Head = P(eDataDir.d_ret, 1);
                Return_Data = 0;
            }
        }

        /// <summary>
        /// SetPDO and GetPDO share this layout, and the PDO struct is embedded by value between its
        /// header and the return pair.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_50310_50311 {
            public sBuffData MethodID;
            public sParData slave_Head;
            public Int32 slave_Data;
            public sParData idx_Head;
            public Int32 idx_Data;
            public sParData pdo_Head;
            public SlaveSettings.SlavePDO pdo_Data;
            public sParData Return_Head;
            public byte Return_Data;
            public void Init(UInt32 iMethod, eDataDir iDir) {
                MethodID.MethodID = iMethod;
                MethodID.NumOfParams = 4;
                slave_Head = P(eDataDir.d_in, 4);
                idx_Head = P(eDataDir.d_in, 4);
                // The length is the unmanaged size of SlavePDO, so the header follows that struct
                // if its layout changes.
                pdo_Head = P(iDir, Marshal.SizeOf(typeof(SlaveSettings.SlavePDO)));
                Return_Head = P(eDataDir.d_ret, 1);
                Return_Data = 0;
            }
        }

        /// <summary>
        /// SetPDOEntry and GetPDOEntry share this layout, which embeds SlaveEntry by value.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_50312_50313 {
            public sBuffData MethodID;
            public sParData slave_Head;
            public Int32 slave_Data;
            public sParData idx_Head;
            public Int32 idx_Data;
            public sParData entry_Head;
            public SlaveSettings.SlaveEntry entry_Data;
            public sParData Return_Head;
            public byte Return_Data;
            public void Init(UInt32 iMethod, eDataDir iDir) {
                MethodID.MethodID = iMethod;
                MethodID.NumOfParams = 4;
                slave_Head = P(eDataDir.d_in, 4);
                idx_Head = P(eDataDir.d_in, 4);
                entry_Head = P(iDir, Marshal.SizeOf(typeof(SlaveSettings.SlaveEntry)));
                Return_Head = P(eDataDir.d_ret, 1);
                Return_Data = 0;
            }
        }

        /// <summary>
        /// SetPDOEntryCon and GetPDOEntryCon share this layout, which embeds SlaveEntryData by
        /// value.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_50314_50315 {
            public sBuffData MethodID;
            public sParData slave_Head;
            public Int32 slave_Data;
            public sParData idx_Head;
            public Int32 idx_Data;
            public sParData entry_Head;
            public SlaveSettings.SlaveEntryData entry_Data;
            public sParData Return_Head;
            public byte Return_Data;
            public void Init(UInt32 iMethod, eDataDir iDir) {
                MethodID.MethodID = iMethod;
                MethodID.NumOfParams = 4;
                slave_Head = P(eDataDir.d_in, 4);
                idx_Head = P(eDataDir.d_in, 4);
                entry_Head = P(iDir, Marshal.SizeOf(typeof(SlaveSettings.SlaveEntryData)));
                Return_Head = P(eDataDir.d_ret, 1);
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Three pairs: the in/out status struct, the command, and the return byte.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_50316 {
            public sBuffData MethodID;
            public sParData req_Head;
            public SlaveSettings.FileHndlStatus req_Data;
            public sParData cmd_Head;
            public SlaveSettings.FileCmd cmd_Data;
            public sParData Return_Head;
            public byte Return_Data;
            public void Init() {
                MethodID.MethodID = M_FileHndlReq;
                MethodID.NumOfParams = 3;
                req_Head = P(eDataDir.d_inout, Marshal.SizeOf(typeof(SlaveSettings.FileHndlStatus)));
                // The command header declares a length of one byte.
                cmd_Head = P(eDataDir.d_in, 1);
                Return_Head = P(eDataDir.d_ret, 1);
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Three pairs: the source index, the destination index and the return byte.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_50317 {
            public sBuffData MethodID;
            public sParData src_Head;
            public Int32 src_Data;
            public sParData dst_Head;
            public Int32 dst_Data;
            public sParData Return_Head;
            public byte Return_Data;
            public void Init() {
                MethodID.MethodID = M_CopyStartup;
                MethodID.NumOfParams = 3;
                src_Head = P(eDataDir.d_in, 4);
                dst_Head = P(eDataDir.d_in, 4);
                Return_Head = P(eDataDir.d_ret, 1);
                Return_Data = 0;
            }
        }
    }
}
