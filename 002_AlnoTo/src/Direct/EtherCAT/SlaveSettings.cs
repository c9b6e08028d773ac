#define LOG_FUNC
using System;

namespace AlnoTo.Direct.EtherCAT
{
    #region Public
    public class SlaveSettings
    {

        #region Structures
        public struct SlaveEntryData
        {
            public UInt16 Index;
            public Byte SubIndex;
            public Byte IndexGroup;
            public Int32 type;
            public Int32 typeIdx;
            public UInt32 typeAddr;
            public UInt16 targetBitIdx;
            public UInt32 bitLength;
            public UInt16 sourceBitIdx;
            public Byte ConDataRdy;
            public int Sizeof { get { return 32; } }
        }

        public struct SlaveEntry
        {
            public UInt16 PdoIndex;
            public UInt16 Index;
            public Byte SubIndex;
            public UInt32 BitLength;
            public UInt16 SMBitShift;
            public int Sizeof { get { return 11; } }
        }

        /// <summary>The modes that SetSlaveMode sends to a slave (the kernel's numbers are not known: these take free ones).</summary>
        public enum SlaveMode : Byte
        {
            SlaveEnable = 0, SlaveDisable = 1, SlaveAttach = 2, SlaveDetach = 3, SlaveDelete = 4, SlaveBootPos = 5,
            COE_FULL = 6, COE_NOPDOOP = 7, AUTO_OFF = 8, AUTO_ON = 9,
        }

        public enum FileCmd : Byte
        {
            Ready = 0,
            ECATDefOpen = 6,
            ECATDefSave = 7,
            ECATDefDelete = 8,
            Info = 100,
        }

        public enum FileState : Byte
        {
            Error = 0,
            Init = 1,
            Request = 2,
            Work = 3,
            Ready = 4,
            FileNotFound = 10,
            OpenErr = 11,
            ReadErr = 12,
            WriteErr = 13,
            ChkSumErr = 14,
            CreateErr = 15,
            ChkWriteErr = 16,
            CloseErr = 17,
        }



        public struct FileHndlStatus
        {
            public FileCmd ActCmd;
            public FileState State;
            public Byte StatePer;
            public Byte FilePer;
            public int Sizeof { get { return 4; } }
        }

        public struct SlavePDO
        {
            public Int32 smIndex;
            public UInt16 index;
        }
        #endregion

        #region Methods

        /// <summary>
        /// SetFmmu
        /// Description: Method to write the slaves Fmmu register via 0x2000 objects.
        /// </summary>
        /// <returns>
        /// QuickStart_SpsCardLib functions with an os-standard return type behave in the following way:
        /// normal usecase: a return value of QS_SUCCESS indicates, that the function call succeeded.
        /// undesired effects: all other return values indicate from a system point of view an unwished system state (driver, interface card or firmware behaves other than predicted)
        /// </returns>
        public static Byte SetFmmu(ref Byte[] data, Int32 fmid, Int32 slidx, Byte iType)
        {
            return SlaveSettingsSerialize.SetFmmu(ref data, fmid, slidx, iType);
        }

        /// <summary>
        /// GetFmmu
        /// Description: Method to read the slaves Fmmu register via 0x2000 objects.
        /// </summary>
        /// <returns>
        /// QuickStart_SpsCardLib functions with an os-standard return type behave in the following way:
        /// normal usecase: a return value of QS_SUCCESS indicates, that the function call succeeded.
        /// undesired effects: all other return values indicate from a system point of view an unwished system state (driver, interface card or firmware behaves other than predicted)
        /// </returns>
        public static Byte GetFmmu(Int32 slidx, Int32 fmid, ref Byte[] data, ref Byte oType)
        {
            return SlaveSettingsSerialize.GetFmmu(slidx, fmid, ref data, ref oType);
        }

        /// <summary>
        /// SetSm
        /// Description: Method to write the slaves SM register via 0x2000 objects.
        /// </summary>
        /// <returns>
        /// QuickStart_SpsCardLib functions with an os-standard return type behave in the following way:
        /// normal usecase: a return value of QS_SUCCESS indicates, that the function call succeeded.
        /// undesired effects: all other return values indicate from a system point of view an unwished system state (driver, interface card or firmware behaves other than predicted)
        /// </returns>
        public static Byte SetSm(ref Byte[] data, Int32 smid, Int32 slidx, Int32 fmmu)
        {
            return SlaveSettingsSerialize.SetSm(ref data, smid, slidx, fmmu);
        }

        public static Byte SetEntry(Int32 type, Int32 idx, UInt32 idxAddr, UInt32 smNum, UInt32 addr, Int32 slave)
        {
            return SlaveSettingsSerialize.SetEntry(type, idx, idxAddr, smNum, addr, slave);
        }

        public static void SetTime(Int32 slave, Int32 idx, Int32 value)
        {
            SlaveSettingsSerialize.SetTime(slave, idx, value);
        }

        public static void SetSlaveMode(Int32 idx, Byte data)
        {
            SlaveSettingsSerialize.SetSlaveMode(idx, data);
        }

        public static void SetEtherCATAddress(Int32 iSlid, UInt16 iAddr)
        {
            SlaveSettings.SetDcSync(iSlid, 0x0032, iAddr);
        }

        public static void SetDcSync(Int32 slid, Int32 idx, Int32 data)
        {
            SlaveSettingsSerialize.SetDcSync(slid, idx, data);
        }

        /// <summary>
        /// SetSM
        /// Description: Method to read/write the SM settings via CoE Object Directory.
        /// </summary>
        /// <returns>
        /// QuickStart_SpsCardLib functions with an os-standard return type behave in the following way:
        /// normal usecase: a return value of QS_SUCCESS indicates, that the function call succeeded.
        /// undesired effects: all other return values indicate from a system point of view an unwished system state (driver, interface card or firmware behaves other than predicted)
        /// </returns>
        public static Byte SetSM(Int32 iSlaveIdx, Int32 iSMIdx, Int32 iFMMUIdx, UInt16 iStartAddr, UInt16 iDefSize, Byte iControlByte, Byte PDIStatus, Byte iType)
        {
            return SlaveSettingsSerialize.SetSM(iSlaveIdx, iSMIdx, iFMMUIdx, iStartAddr, iDefSize, iControlByte, PDIStatus, iType);
        }

        /// <summary>
        /// GetSM
        /// Description: Method to read/write the SM settings via CoE Object Directory.
        /// </summary>
        /// <returns>
        /// QuickStart_SpsCardLib functions with an os-standard return type behave in the following way:
        /// normal usecase: a return value of QS_SUCCESS indicates, that the function call succeeded.
        /// undesired effects: all other return values indicate from a system point of view an unwished system state (driver, interface card or firmware behaves other than predicted)
        /// </returns>
        public static Byte GetSM(Int32 iSlaveIdx, Int32 iSMIdx, ref Int32 oFMMUIdx, ref UInt16 oStartAddr, ref UInt16 oDefSize, ref Byte oControlByte, ref Byte oPDIStatus, ref Byte ioType)
        {
            return SlaveSettingsSerialize.GetSM(iSlaveIdx, iSMIdx, ref oFMMUIdx, ref oStartAddr, ref oDefSize, ref oControlByte, ref oPDIStatus, ref ioType);
        }

        /// <summary>
        /// SetPDO
        /// Description: Method to read/write the PDO settings via CoE Object Directory.
        /// </summary>
        public static Byte SetPDO(Int32 iSlaveIdx, Int32 iPDOIdx, SlavePDO iPDO)
        {
            return SlaveSettingsSerialize.SetPDO(iSlaveIdx, iPDOIdx, iPDO);
        }

        /// <summary>
        /// GetPDO
        /// Description: Method to read/write the PDO settings via CoE Object Directory.
        /// </summary>
        public static Byte GetPDO(Int32 iSlaveIdx, Int32 iPDOIdx, ref SlavePDO oPDO)
        {
            return SlaveSettingsSerialize.GetPDO(iSlaveIdx, iPDOIdx, ref oPDO);
        }

        /// <summary>
        /// SetPDOEntry
        /// Description: Method to read/write the PDO entry settings via CoE Object Directory.
        /// </summary>
        public static Byte SetPDOEntry(Int32 iSlaveIdx, Int32 iEnIdx, SlaveEntry iEntry)
        {
            return SlaveSettingsSerialize.SetPDOEntry(iSlaveIdx, iEnIdx, iEntry);
        }

        /// <summary>
        /// GetPDOEntry
        /// Description: Method to read/write the PDO entry settings via CoE Object Directory.
        /// </summary>
        public static Byte GetPDOEntry(Int32 iSlaveIdx, Int32 iEnIdx, ref SlaveEntry oEntry)
        {
            return SlaveSettingsSerialize.GetPDOEntry(iSlaveIdx, iEnIdx, ref oEntry);
        }

        /// <summary>
        /// SetPDOEntryCon
        /// Description: Method to read/write the PDO entry settings via CoE Object Directory.
        /// </summary>
        public static Byte SetPDOEntryCon(Int32 iSlaveIdx, Int32 iEnIdx, SlaveEntryData iEntryData)
        {
            return SlaveSettingsSerialize.SetPDOEntryCon(iSlaveIdx, iEnIdx, iEntryData);
        }

        /// <summary>
        /// GetPDOEntryCon
        /// Description: Method to read/write the PDO entry settings via CoE Object Directory.
        /// </summary>
        public static Byte GetPDOEntryCon(Int32 iSlaveIdx, Int32 iEnIdx, ref SlaveEntryData oEntryData)
        {
            return SlaveSettingsSerialize.GetPDOEntryCon(iSlaveIdx, iEnIdx, ref oEntryData);
        }

        /// <summary>
        /// FileHndlReq
        /// </summary>
        public static Byte FileHndlReq(ref FileHndlStatus oFileReq, FileCmd iReqCmd)
        {
            return SlaveSettingsSerialize.FileHndlReq(ref oFileReq, iReqCmd);
        }

        /// <summary>
        /// CopyStartup
        /// </summary>
        public static Byte CopyStartup(Int32 srcSlid, Int32 dstSlid)
        {
            return SlaveSettingsSerialize.CopyStartup(srcSlid, dstSlid);
        }
        #endregion
    }
    #endregion
}
