/*
 * Models one EtherCAT slave device: its identity, FMMU, sync manager, PDO and entry layout,
 * mailbox and distributed-clock settings, runtime state and a rolling history of mailbox errors.
 * saveSl writes the configuration as a binary stream in which nested lists end with the Int32
 * marker 99. readSlHeader and then readSlParams read it back on the same stream, with each field
 * gated by the file version. While readSlParams reads PDO entries, it resolves each entry against
 * the NC data into EntryConData. GetConnectionStr, GetGrNum and SetUsedNCDataCon later query that
 * list. The Set...From methods copy connections, PDO, timeout or DC settings from another Slave
 * and mark this one as changed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using JaldeRioTestMess = ZentaDex.ZentaDex_Resource;
using AlnoTo;
using MiriRel;
using System.Collections;

namespace JALDERIO
{

    public class Slave
    {
        /// <summary>
        /// readSlHeader accepts a file version up to SlaveVersion + 0.05. With 1.0, a file stamped
        /// 1.04 loads and one stamped 1.1 is refused. saveSl does not write the version, so the
        /// caller supplies it to both read methods.
        /// </summary>
        public static float SlaveVersion = 1.0f;

        /// <summary>
        /// The first GetNumbofPos call sets this flag, and each warning in that method is raised
        /// only while it is still false. Position and connection warnings are therefore posted at
        /// most once while the flag stays set, and nothing in this class clears it.
        /// </summary>
        public bool connErrWr;

        public string name;
        // mode in which phys. device is configured
        public string xmlDeviceType;
        // mode in which phys. device is configured
        public tNameType deviceNameType;
        // bitmap
        public int bmp;
        // product code
        public uint prodCode;
        // revision number
        public uint revNum;
        // serial number
        public uint serNum;
        // vendor id
        public uint vendId;
        // ethercat address
        public ushort ecatAddr;
        // fmmu list
        public List<FMMU> fmmu;
        // type of phys. slave device
        public SlType type;
        // phys. device
        public DevPhys phys;
        // number in chain
        public int physNum;

        /// <summary>
        /// Holds the chain position last written by saveSl or read by readSlParams, and -1 means
        /// none is known. saveSl falls back to it when physNum is negative. GetNumbofPos compares
        /// it with physNum to show a slave that has moved or vanished.
        /// </summary>
        public int savedPhysNum;

        // timeouts
        public TimeOuts time;
        // mailbox avaliable
        public bool mail;
        /// <summary>
        /// mailIn is meaningful only while mail is true. saveSl serializes it only then, and
        /// readSlParams creates it and sets mail when the mailbox block does not start with the 99
        /// marker.
        /// </summary>
        public SM mailIn;
        /// <summary>
        /// Paired with mailIn. saveSl writes its smid and register bytes right after mailIn's, and
        /// readSlParams reads it back in the same order.
        /// </summary>
        public SM mailOut;

        /// <summary>
        /// When true, saveSl writes mailInBoot and mailOutBoot. readSlParams sets it only for files
        /// of version 0.5 or later whose boot mailbox block is present.
        /// </summary>
        public bool bootstrap;
        public SM mailInBoot;
        public SM mailOutBoot;

        /// <summary>
        /// GetNumbofPos raises a warning for a connected slave while this is still false.
        /// </summary>
        public bool conf;
        /// <summary>
        /// No code in this class reads or writes this flag.
        /// </summary>
        public bool offline;

        public tDLStatus DLstate;
        public tALStatus ALstate;
        /// <summary>
        /// GetAlString appends this code to the state name only when the Error bit is set in
        /// ALstate and the code is nonzero.
        /// </summary>
        public tALStCode ALStCode;
        public tCrcErr CrcErr;

        public byte SMWDState;
        public byte SMWDCounter;
        public byte PDIWDCounter;

        /// <summary>
        /// CalcFmmuLogicAddr passes this flag to every FMMU address calculation. GetNumbofPos warns
        /// while it is false.
        /// </summary>
        public bool Connected;
        public bool Disabled;
        public bool Detachable = false;
        public bool Deleted = false;

        // mailbox protocol
        public bool readMail;
        /// <summary>
        /// mailSoE is non-null only while mailProt has the SOE bit. setMailBox creates it and
        /// removes it, together with its mailbox event subscription.
        /// </summary>
        public MailSoE mailSoE;
        /// <summary>
        /// setMailBox creates mailCoE while the COE bit is set and disposes it when the bit is
        /// cleared. Close also disposes it.
        /// </summary>
        public MailCoE mailCoE;
        /// <summary>
        /// setMailBox casts the constructor's ushort directly to this flag set, so each bit of that
        /// value selects one mailbox protocol.
        /// </summary>
        public MailProt mailProt;

        // DC synchronization
        public bool dcSyncUsed;
        /// <summary>
        /// The constructor allocates dcConf, so it starts non-null. saveSl writes it only when
        /// dcSyncUsed is true. SetDcSettingsFrom may point it at an element of dcOpt or at dcUser,
        /// so it can be the same object as one of those.
        /// </summary>
        public DC dcConf;
        /// <summary>
        /// SetDcSettingsFrom fills dcUser with a copy of a source DC setting that matches none of
        /// the dcOpt entries.
        /// </summary>
        public DC dcUser;
        /// <summary>
        /// dcOpt lists the DC choices that SetDcSettingsFrom matches against. While it is empty,
        /// that method leaves dcConf alone and turns dcSyncUsed off.
        /// </summary>
        public List<DC> dcOpt;

        public List<SU> su;

        // additional sm
        public List<SM> extraSM;

        // pdo data from xml
        public List<PDO> xmlPDOList;

        // soe profiles from xml
        public List<Profile> profiles;

        // number of SoE channels 
        public int SoEChannelCount;
        // number of SoE channels from eeprom data
        public int eepromSoEChannel;
        // number of SoE channels from xml file
        public int xmlSoEChannel;
        // using bit for no predefined SoE PDO Mapping 
        public bool xmlSoEBit3Support;

        /// <summary>
        /// This variable ensure that the opposite of the eeprom value is not set as settings in the xml file.
        /// Is set when opening an xml file.
        /// Is evaluated when writing the settings in the ESX editor
        /// </summary>
        public bool xmlDataChanged;

        public bool xmlConnected;
        public MailProt xmlMbxProtocols;
        public bool fileInfoRdy;
        public bool PDOConfig;
        public bool PDOAssign;
        /// <summary>
        /// Links PDO entries to NC data elements, keyed by entry index, subindex and group number.
        /// Group 0 is an entry's main link, and groups 1 and up are extra links for wide entries.
        /// readSlParams adds only links whose element was found. GetGrNum, GetConnectionStr and
        /// SetUsedNCDataCon read the list, and SetEntryConnectFrom replaces it.
        /// </summary>
        public List<tEntConnect> EntryConData;

        /// <summary>
        /// savedSuccesfully starts true in the constructor. SetEntryConnectFrom and
        /// SetPdoSettingsFrom clear it to mark the slave as changed.
        /// </summary>
        public bool savedSuccesfully;

        public bool slotConfigChanged;

        /// <summary>
        /// pdoSettingValid also starts true, and the same two copy methods clear it.
        /// </summary>
        public bool pdoSettingValid;

        public int xmlEepromByteSize;
        public string xmlEepromConfigData;
        public bool xmlDCUnknownFRMW;
        public bool xmlDCUnknown64;
        public bool xmlDCExtRefClock;
        public bool xmlDCPotRefClock;
        public bool xmlDCTimeLoopOnly;
        public string xmlCheckProductCode;
        public string xmlCheckRevisionNo;
        public string xmlCheckSerialNo;
        public string GroupType;
        public string GroupImage;
        public string xmlGroupImage16x14;
        public string GroupName;
        public tNameType GroupNameType;
        public string bmpHexStr;
        public int ModulePdoGroup;
        public bool xmlCoESdoInfo;
        public bool xmlCoEPdoAssign;
        public bool xmlCoEPdoConfig;
        public bool xmlCoEPdoUpload;
        public bool xmlCoECompleteAccess;
        public string physXml;
        public int xmlEbusCurrent;
        public bool xmlStartToSafeopNoSync;
        public bool xmlMailBoxDLL;
        public bool xmlUseLrdLwr;
        public uint xmlIdentAdo;
        public bool xmlIdentReg134;
        public bool xmlPreserveSiiData;
        public bool xmlEoEIP;
        public bool xmlEoEMAC;
        public bool xmlEoETimeStamp;
        public List<string> xmlModulFiles;
        public List<byte[]> xmlCategoryList;
        public List<int> xmlLcIdList;
        public tEoEdata eoeData;
        public string xmlEsiFile;
        public string xmlFilePath;
        public string xmlEsiVersion;
        public int xmlEsiColumn;
        public int xmlEsiLine;
        /// <summary>
        /// The four ESC register fields start at -1, from both the initializer and the constructor.
        /// </summary>
        public int xmlEscReg108 = -1;
        public int xmlEscReg400 = -1;
        public int xmlEscReg410 = -1;
        public int xmlEscReg420 = -1;

        /// <summary>
        /// physNum must be assigned before setMailBox runs, because the mailbox protocol objects
        /// are created with the chain position. The ushort is the mailbox protocol bit mask.
        /// </summary>
        public Slave(string _nm, uint _pr, uint _revN, uint _serN, uint _vend, int _phNum, ushort _mprot)
        {
            name = _nm;
            bmp = 0;
            prodCode = _pr;
            revNum = _revN;
            serNum = _serN;
            vendId = _vend;
            // Defaults for a newly found device: MII physics and an unknown type until
            // readSlParams or GetConnectionStr sets the type.
            phys = DevPhys.MII;
            type = SlType.UNKNOWN;
            physNum = _phNum;
            // -1 marks that no saved position exists yet. GetNumbofPos then prints "?", and saveSl
            // stores physNum on the first save.
            savedPhysNum = -1;
            fmmu = new List<FMMU>();
            time = new TimeOuts();
            dcConf = new DC();
            dcSyncUsed = false;
            // dcUser stays null until SetDcSettingsFrom needs a user-defined DC setting.
            dcUser = null;
            mail = false;
            conf = false;
            Connected = false;
            Disabled = false;
            Detachable = false;
            Deleted = false;
            SMWDCounter = 0;
            PDIWDCounter = 0;
            readMail = false;
            // Both protocol references are cleared before setMailBox runs, so setMailBox creates
            // fresh objects instead of updating existing ones.
            mailSoE = null;
            mailCoE = null;
            // mailProt, mailSoE, mailCoE and the SoE event subscription are all set by this one
            // call, which is why it follows physNum and the null assignments above.
            setMailBox(_mprot);
            ALStCode = tALStCode.NoErr;
            // The lists are created empty so that readSlParams, saveSl and the copy methods can
            // iterate or index them without null checks.
            dcOpt = new List<DC>(0);
            extraSM = new List<SM>(0);
            xmlPDOList = null;
            profiles = null;
            // SoEChannelCount starts at -1, while the EEPROM channel count starts at one channel.
            SoEChannelCount = -1;
            eepromSoEChannel = 1;
            xmlSoEBit3Support = false;
            xmlMbxProtocols = 0;
            xmlConnected = false;
            fileInfoRdy = false;
            PDOConfig = false;
            PDOAssign = false;
            EntryConData = new List<tEntConnect>();
            ecatAddr = 0;
            // A new slave counts as saved and valid until a copy method changes its settings.
            savedSuccesfully = true;
            pdoSettingValid = true;
            // Error history state used by ReadNewErrList and its consumers. These fields also have
            // initializers, and the constructor assigns them again with the same starting values.
            lastErrCnt = 0;
            errList = new List<string>();
            errListNewMessNumber = 0;
            commentList = new List<string>();
            deviceNameType = new tNameType();
            hideTypes = new List<hType>();
            // Slot indices map to values in ascending key order, because a SortedList keeps its
            // keys sorted.
            slotConfiguration = new SortedList<uint, uint>();

            xmlEepromByteSize = -1;
            xmlEscReg108 = -1;
            xmlEscReg400 = -1;
            xmlEscReg410 = -1;
            xmlEscReg420 = -1;
            xmlCheckProductCode = "";
            xmlCheckRevisionNo = "";
            xmlCheckSerialNo = "";
            xmlCoESdoInfo = false;
            xmlCoEPdoAssign = false;
            xmlCoEPdoConfig = false;
            xmlCoEPdoUpload = false;
            xmlCoECompleteAccess = false;
            xmlEbusCurrent = 0;
            xmlStartToSafeopNoSync = false;
            xmlMailBoxDLL = false;
            xmlUseLrdLwr = false;
            xmlIdentAdo = 0;
            xmlIdentReg134 = false;
            xmlCategoryList = null;
            xmlPreserveSiiData = false;
            xmlModulFiles = null;
            xmlLcIdList = null;
            xmlEoEIP = false;
            xmlEoEMAC = false;
            xmlEoETimeStamp = false;
            eoeData = new tEoEdata();
        }

        /// <summary>
        /// Applies a mailbox protocol bit mask. It creates, updates or drops the SoE and CoE
        /// protocol objects, and it ties the SoE object to the shared EtherCat mailbox event. It
        /// can be called again after the chain position changes: existing objects then only get the
        /// new PhysNum.
        /// </summary>
        public void setMailBox(ushort _mprot)
        {
            mailProt = (MailProt)_mprot;
            // test mailbox protocol
            if ((mailProt & MailProt.SOE) == MailProt.SOE)
            {
                if (mailSoE == null)
                {
                    mailSoE = new MailSoE(physNum, this);
                }
                else
                {
                    // Updating the position keeps the existing SoE object and whatever state it
                    // holds, instead of building a new one.
                    mailSoE.PhysNum = physNum;
                }
                EtherCat.EventMailBox -= new EtherCat.MailBoxDelegate(MailSoE);
                EtherCat.EventMailBox += new EtherCat.MailBoxDelegate(MailSoE);
            }
            else
            {
                // Removing a handler that was never added leaves the event unchanged, so this is
                // harmless when SoE was not active before.
                EtherCat.EventMailBox -= new EtherCat.MailBoxDelegate(MailSoE);
                mailSoE = null;
            }
            if ((mailProt & MailProt.COE) == MailProt.COE)
            {
                if (mailCoE == null)
                {
                    mailCoE = new MailCoE(physNum, this);
                }
                else
                {
                    mailCoE.PhysNum = physNum;
                }
            }
            else
            {
                if (mailCoE != null)
                {
                    // The CoE object is disposed before its reference is dropped. CoE has no event
                    // subscription here, so nothing else needs undoing.
                    mailCoE.Dispose();
                    mailCoE = null;
                }
            }
        }

        /// <summary>
        /// Detaches this slave from the shared mailbox event and disposes the CoE object. The
        /// mailSoE reference itself is kept.
        /// </summary>
        public void Close()
        {
            EtherCat.EventMailBox -= new EtherCat.MailBoxDelegate(MailSoE);
            if (mailCoE != null)
            {
                mailCoE.Dispose();
                mailCoE = null;
            }
        }

        public void MailSoE()
        {
            mailSoE.ToDo();
        }

        public void MailCoE()
        {
            // do nothing
        }

        /// <summary>
        /// Writes the slave's configuration in the order readSlHeader and readSlParams expect. The
        /// order is: the four identity values, type, position, Disabled and six timeouts; then the
        /// DC block or 99; then the FMMU tree. In that tree each FMMU, SM, PDO and entry is
        /// preceded by its Int32 list index, and each list is closed by 99. After that come the
        /// mailbox pair or 99, the extra SMs closed by 99, and the boot mailbox pair or 99.
        /// </summary>
        public bool saveSl(BinaryWriter bw)
        {
            try
            {
                bw.Write(vendId);
                bw.Write(prodCode);
                bw.Write(revNum);
                bw.Write(serNum);
                // The type is stored as an Int32 so that readSlParams can read it back with
                // ReadInt32 and cast it.
                bw.Write((int)type);
                // A slave that is currently not in the chain (negative physNum) keeps its
                // previously saved position in the file. A present slave also updates
                // savedPhysNum, so GetNumbofPos stops showing a move after saving.
                if (physNum >= 0)
                {
                    bw.Write(physNum);
                    savedPhysNum = physNum;
                }
                else
                {
                    bw.Write(savedPhysNum);
                }
                bw.Write(Disabled);
                bw.Write(time.BackInit);
                bw.Write(time.BackSafeOp);
                bw.Write(time.PreOp);
                bw.Write(time.Req);
                bw.Write(time.Res);
                bw.Write(time.SafeOp);
                // readSlParams decides from the first Int32 whether DC data follows. The literal
                // 99 means no DC; otherwise that slot holds cycleT0.
                if (dcSyncUsed)
                {
                    bw.Write(dcConf.cycleT0);
                    bw.Write(dcConf.name);
                    bw.Write(dcConf.assignActivate);
                    bw.Write(dcConf.shiftT0);
                    bw.Write(dcConf.cycleT1);
                    bw.Write(dcConf.shiftT1);
                    bw.Write(dcConf.factorTimeT0);
                    bw.Write(dcConf.factorShTimeT0);
                    bw.Write(dcConf.factorTimeT1);
                    bw.Write(dcConf.factorShTimeT1);
                }
                else
                {
                    // The int literal selects the Int32 overload, so each 99 marker takes four
                    // bytes, matching the ReadInt32 calls in readSlParams.
                    bw.Write(99);
                }
                int fc = 0;
                foreach (FMMU f in fmmu)
                {
                    // readSlParams uses this index to update the element at that position in an
                    // existing list rather than always appending.
                    bw.Write(fc);
                    bw.Write((int)f.name);
                    // The register bytes are written without a length prefix. readSlParams reads
                    // 16 bytes after the name (logical address, length, bits, physical address,
                    // flags and three spare bytes), so GetData must produce exactly that many.
                    Byte[] b = f.GetData();
                    for (int i = 0; i < b.Length; i++)
                    {
                        bw.Write(b[i]);
                    }
                    int sc = 0;
                    foreach (SM s in f.sm)
                    {
                        bw.Write(sc);
                        bw.Write(s.smid);
                        // The sync manager's register bytes follow smid and bshift. The reader
                        // consumes 8 bytes here and multiplies the length field by 8.
                        bw.Write(s.bshift);

                        b = s.GetData();
                        for (int i = 0; i < b.Length; i++)
                        {
                            bw.Write(b[i]);
                        }
                        int pc = 0;
                        foreach (PDO p in s.pdos)
                        {
                            bw.Write(pc);
                            // The PDO header order (fix, index, input) must match readSlParams,
                            // which reads fix only for versions above 0.85 and index and input
                            // only above 0.95.
                            bw.Write(p.fix);
                            bw.Write(p.index);
                            bw.Write(p.input);
                            int ec = 0;
                            foreach (Entry e in p.entries)
                            {
                                // Nine values per entry, in the order readSlParams reads them:
                                // typeIdx, idxAddr, type, bshift, index, subindex, bitlen, fix.
                                bw.Write(ec);
                                bw.Write(e.typeIdx);
                                bw.Write(e.idxAddr);
                                bw.Write((int)e.type);
                                bw.Write(e.bshift);
                                bw.Write(e.index);
                                bw.Write(e.subindex);
                                bw.Write(e.bitlen);
                                bw.Write(e.fix);
                                ec++;
                            }
                            bw.Write(99);
                            pc++;
                        }
                        bw.Write(99);
                        sc++;
                    }
                    bw.Write(99);
                    fc++;
                }
                bw.Write(99);
                if (mail)
                {
                    // Each mailbox SM contributes its smid and then 8 register bytes. readSlParams
                    // interprets those bytes as start address, default size, control byte, a spare
                    // byte, channel enable and another spare byte.
                    bw.Write(mailIn.smid);

                    Byte[] b = mailIn.GetData();
                    for (int i = 0; i < b.Length; i++)
                    {
                        bw.Write(b[i]);
                    }
                    bw.Write(mailOut.smid);

                    b = mailOut.GetData();
                    for (int i = 0; i < b.Length; i++)
                    {
                        bw.Write(b[i]);
                    }
                }
                else
                {
                    bw.Write(99);
                }
                // An empty extra SM list and a list followed by its terminator both end with a
                // single 99, so the reader's loop stops immediately in the empty case.
                if (extraSM.Count > 0)
                {
                    int c = 0;
                    foreach (SM s in extraSM)
                    {
                        bw.Write(c);
                        bw.Write(s.smid);
                        bw.Write(s.bshift);

                        Byte[] b = s.GetData();
                        for (int i = 0; i < b.Length; i++)
                        {
                            bw.Write(b[i]);
                        }
                        c++;
                    }
                    bw.Write(99);
                }
                else
                {
                    bw.Write(99);
                }
                // The boot mailbox layout matches the normal mailbox one. readSlParams reads it
                // only for version 0.5 or later, and also derives the bit length from the default
                // size.
                if (bootstrap)
                {
                    bw.Write(mailInBoot.smid);

                    Byte[] b = mailInBoot.GetData();
                    for (int i = 0; i < b.Length; i++)
                    {
                        bw.Write(b[i]);
                    }
                    bw.Write(mailOutBoot.smid);

                    b = mailOutBoot.GetData();
                    for (int i = 0; i < b.Length; i++)
                    {
                        bw.Write(b[i]);
                    }
                }
                else
                {
                    bw.Write(99);
                }
                return true;
            }
            catch
            {
                // Any exception during writing returns false, and whatever was already written
                // stays in the stream.
                return false;
            }
        }

        /// <summary>
        /// First read stage: it checks the file version and reads the four identity values that
        /// saveSl writes first. The caller can compare vendor, product, revision and serial number
        /// before calling readSlParams on the same stream. A version above SlaveVersion + 0.05, or
        /// a read failure, returns false.
        /// </summary>
        public bool readSlHeader(BinaryReader br, float ver)
        {
            try
            {
                if (ver > SlaveVersion + 0.05f)
                {
                    return false;
                }
                vendId = br.ReadUInt32();
                prodCode = br.ReadUInt32();
                revNum = br.ReadUInt32();
                serNum = br.ReadUInt32();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Second read stage, which must directly follow readSlHeader on the same stream. It
        /// restores type, saved position, timeouts, DC, the FMMU/SM/PDO/entry tree, the mailboxes
        /// and extra SMs, gating fields by the float version. For each entry it builds EntryConData
        /// links through ncDatas. On an exception such as an early end of stream it returns false
        /// and leaves the slave partly updated.
        /// </summary>
        public bool readSlParams(BinaryReader br, float ver, NCData ncDatas)
        {
            // temp data from old files
            bool tb;
            try
            {
                // The stored position goes into savedPhysNum, not physNum, so the live chain
                // position is untouched and GetNumbofPos can report a difference.
                type = (SlType)br.ReadInt32();
                savedPhysNum = br.ReadInt32();
                
                // Timeouts exist from version 0.1, and the Disabled flag in front of them only
                // from 0.3.
                if (ver >= 0.1)
                {
                    if (ver >= 0.3)
                    {
                        Disabled = br.ReadBoolean();
                    }
                    time.BackInit = br.ReadInt32();
                    time.BackSafeOp = br.ReadInt32();
                    time.PreOp = br.ReadInt32();
                    time.Req = br.ReadInt32();
                    time.Res = br.ReadInt32();
                    time.SafeOp = br.ReadInt32();
                }
                if (ver >= 0.4)
                {
                    // The 99 marker check mirrors saveSl: any other value is taken as cycleT0 and
                    // the rest of the DC block follows. The four factor values exist only from
                    // version 0.65.
                    int dc = br.ReadInt32();
                    if (dc != 99)
                    {
                        dcSyncUsed = true;
                        dcConf.cycleT0 = dc;
                        dcConf.name = br.ReadString();
                        dcConf.assignActivate = br.ReadInt16();
                        dcConf.shiftT0 = br.ReadInt32();
                        dcConf.cycleT1 = br.ReadInt32();
                        dcConf.shiftT1 = br.ReadInt32();

                        if (ver >= 0.65)
                        {
                            dcConf.factorTimeT0 = br.ReadInt32();
                            dcConf.factorShTimeT0 = br.ReadInt32();
                            dcConf.factorTimeT1 = br.ReadInt32();
                            dcConf.factorShTimeT1 = br.ReadInt32();
                        }
                    }
                    else
                    {
                        dcSyncUsed = false;
                    }
                }
                int fc = 0;
                int sc = 0;
                int pc = 0;
                int ec = 0;
                // exp_off is declared outside all loops, so the fallback entry indices for old
                // files count across the whole slave, not per PDO.
                uint exp_off = 0;
                while ((fc = br.ReadInt32()) != 99)
                {
                    // An existing FMMU at index fc is updated in place, which merges the saved
                    // settings into the layout already known for this slave. Otherwise a new one
                    // is appended at the end of the list, whatever the index value. For example,
                    // with two existing FMMUs, indices 0 and 1 are updated and index 2 is
                    // appended.
                    FMMU f = new FMMU("FMMU");
                    if (fmmu.Count > fc)
                    {
                        f = fmmu[fc];
                    }
                    else
                    {
                        fmmu.Add(f);
                    }
                    f.name = (FMMUName)br.ReadInt32();
                    f.logicalAddr = br.ReadUInt32();
                    f.length = br.ReadUInt16();
                    f.logicalStartBit = br.ReadByte();
                    f.logicalEndBit = br.ReadByte();
                    f.physStartAddr = br.ReadUInt16();
                    f.physStartBit = br.ReadByte();
                    f.readWriteEnable = br.ReadByte();
                    f.chEnable = br.ReadByte();

                    // These three bytes complete the 16-byte FMMU image. They are read only to
                    // keep the stream aligned, and their values are not kept.
                    tb = br.ReadByte() > 0;
                    tb = br.ReadByte() > 0;
                    tb = br.ReadByte() > 0;

                    while ((sc = br.ReadInt32()) != 99)
                    {
                        SM s = new SM("SM", 0, 0);
                        if (f.sm.Count > sc)
                        {
                            s = f.sm[sc];
                        }
                        else
                        {
                            f.sm.Add(s);
                        }
                        // Each SM takes the FMMU's name, so later code can tell input SMs from
                        // output SMs by the name.
                        s.name = f.name;
                        s.smid = br.ReadInt32();
                        if (ver >= 0.2)
                        {
                            s.bshift = br.ReadUInt32();
                        }
                        s.physStartAddr = br.ReadUInt16();
                        // The stored length is multiplied by 8 on reading, so a stored 6 becomes
                        // 48.
                        s.length = (uint)br.ReadUInt16() * 8;
                        s.controlByte = br.ReadByte();
                        tb = br.ReadByte() > 0;
                        s.chEnable = br.ReadByte();
                        tb = br.ReadByte() > 0;
                        // PDOs with index 0 get consecutive indices starting at 0x682. The counter
                        // restarts for each SM, so two unindexed PDOs in one SM become 0x682 and
                        // 0x683.
                        uint exPdocounter = 0x682;
                        while ((pc = br.ReadInt32()) != 99)
                        {

                            PDO p = new PDO(false, "PDO", 0);
                            if (s.pdos.Count > pc)
                            {
                                p = s.pdos[pc];
                            }
                            else
                            {
                                s.pdos.Add(p);
                            }
                            if (ver > 0.85)
                            {
                                p.fix = br.ReadBoolean();
                            }
                            if (ver > 0.95)
                            {
                                p.index = br.ReadUInt32();
                                p.input = br.ReadBoolean();
                            }
                            if (p.index == 0)
                            {
                                p.index = exPdocounter;
                                exPdocounter++;
                            }
                            // mlTmp is reset per PDO and carries the probe number from a mask or
                            // trigger entry to the later entries of the same PDO. Probe entries
                            // therefore depend on that entry coming first.
                            int mlTmp = -1;
                            while ((ec = br.ReadInt32()) != 99)
                            {
                                // Entries are reused by index in the same way as FMMUs, SMs and
                                // PDOs. Values not read for an older version keep what the reused
                                // or new entry already held.
                                Entry e = new Entry("Entry", 0, 0, 0, type);
                                if (p.entries.Count > ec)
                                {
                                    e = p.entries[ec];
                                }
                                else
                                {
                                    p.entries.Add(e);
                                }
                                e.typeIdx = br.ReadInt32();
                                e.idxAddr = br.ReadInt32();
                                if (ver >= 0.6)
                                {
                                    e.type = (SlType)br.ReadInt32();
                                }
                                else
                                {
                                    e.type = type;
                                }
                                e.bshift = br.ReadUInt32();
                                // Files up to version 0.95 store no entry index, so entries are
                                // numbered from exp_off. For example, three entries in the first
                                // PDO and two in the next get indices 0 to 4.
                                if (ver > 0.95)
                                {
                                    e.index = br.ReadUInt32();
                                }
                                else
                                {
                                    e.index = exp_off;
                                    exp_off++;
                                }
                                e.subindex = br.ReadUInt32();
                                // Files up to version 0.75 carry no bit length, so len below
                                // starts from the entry's existing bitlen.
                                if (ver > 0.75)
                                {
                                    e.bitlen = br.ReadUInt32();
                                }
                                if (ver > 0.85)
                                {
                                    e.fix = br.ReadBoolean();
                                }

                                // Read Entry def.
                                e.type = type;
                                // e.type has just been reset to the slave's own type, replacing
                                // the value read from the file. len, startBit and startCh are the
                                // bit length, source offset and target offset of the entry's main
                                // group 0 link, defaulting to the full bit length and offset 0.
                                // The type-specific branches below change these or rewrite e.type,
                                // typeIdx and idxAddr before the final lookup.
                                tEntConnect tentcon;
                                uint len = e.bitlen;
                                int startBit = 0;
                                int startCh = 0;
                                if (type == SlType.KB2ECAT)
                                {
                                    if (e.idxAddr == 0)
                                    {
                                        // An entry at idxAddr 0 also gets an extra group 1 link of
                                        // 32 bits, read from source bit 32. The main link is
                                        // narrowed to 32 bits below, so a wide value is split
                                        // across the two groups. The link is stored only if
                                        // FindElement returns an element.
                                        tentcon = new tEntConnect();
                                        tentcon.entryIndex = e.index;
                                        tentcon.entryIndexGroup = 1;
                                        tentcon.entrySubindex = (byte)e.subindex;
                                        tentcon.selectedEl = ncDatas.FindElement((int)e.type, e.typeIdx, 13);
                                        tentcon.type = e.type;
                                        tentcon.bitLen = 32;
                                        tentcon.continous = false;
                                        tentcon.sourceOffs = 32;
                                        tentcon.targetOffs = 0;
                                        tentcon.input = p.input;
                                        if (tentcon.selectedEl != null)
                                        {
                                            tentcon.used = true;
                                            EntryConData.Add(tentcon);
                                        }
                                        else
                                        {
                                            tentcon.used = false;
                                        }
                                        len = 32;
                                    }
                                    else if (e.idxAddr == 30)
                                    {
                                        // idxAddr 30 mirrors the previous case with the offsets
                                        // swapped: the group 1 link reads from bit 0 and writes at
                                        // target bit 32, and the main link also becomes 32 bits
                                        // wide.
                                        tentcon = new tEntConnect();
                                        tentcon.entryIndex = e.index;
                                        tentcon.entryIndexGroup = 1;
                                        tentcon.entrySubindex = (byte)e.subindex;
                                        tentcon.selectedEl = ncDatas.FindElement((int)e.type, e.typeIdx, 36);
                                        tentcon.type = e.type;
                                        tentcon.bitLen = 32;
                                        tentcon.continous = false;
                                        tentcon.sourceOffs = 0;
                                        tentcon.targetOffs = 32;
                                        tentcon.input = p.input;
                                        if (tentcon.selectedEl != null)
                                        {
                                            tentcon.used = true;
                                            EntryConData.Add(tentcon);
                                        }
                                        else
                                        {
                                            tentcon.used = false;
                                        }
                                        len = 32;
                                    }
                                    //probe signal correction 
                                    else if (e.idxAddr == (int)SlElId.KBD_ANALOGSPARES)//  Kbd. Analog signal spare = analog signals NOT used
                                    {
                                        // Only 8 bits of this entry are linked, per the comment
                                        // beside it.
                                        len = 8; // 8 Bit used from 24 defined
                                    }
                                    else if (e.idxAddr >= (int)SlElId.HWH_X && e.idxAddr <= (int)SlElId.HWH_Z)//  HW axis data = dummy connection to use all 3 values
                                    {
                                        // Entries in the HWH_X to HWH_Z range are re-typed as
                                        // HWHEEL, and idxAddr becomes the offset from HWH_X, so
                                        // HWH_X itself becomes 0.
                                        e.type = SlType.HWHEEL;
                                        e.idxAddr -= (int)SlElId.HWH_X;
                                    }
                                    else if (e.idxAddr == (int)SlElId.KBD_BINARY_OUT)
                                    {
                                        // Binary outputs become ECAT_OUT links at idxAddr 0. The
                                        // subindex selects the source bit, one-based, so subindex
                                        // 1 gives startBit 0.
                                        e.type = SlType.ECAT_OUT;
                                        e.idxAddr = 0;
                                        startBit = (int)e.subindex - 1;
                                    }
                                    else if (e.idxAddr == (int)SlElId.KBS_BINARY_IN)
                                    {
                                        // Binary inputs become ECAT_IN links. The subindex selects
                                        // the target channel, one-based, so subindex 3 gives
                                        // startCh 2.
                                        e.type = SlType.ECAT_IN;
                                        e.idxAddr = 0;
                                        startCh = (int)e.subindex - 1;
                                    }
                                    else if (e.idxAddr == (int)SlElId.KBS_ANALOG_IN)
                                    {
                                        e.idxAddr = (int)SlElId.KBS_DIGIT1;
                                    }
                                    else if (e.idxAddr == (int)SlElId.KBD_PROBE_EDGE_TN) // Probe edge Triggernumber
                                    {
                                        //Prepare to new VDB version
                                        if (e.subindex == 1) // Probe 1 edge no.
                                        {
                                            // Probe 1 writes at target offset 3 and probe 2 at 7.
                                            // Any other subindex keeps offset 0.
                                            startCh = 3;
                                        }
                                        else if (e.subindex == 2) // Probe 2 edge no.
                                        {
                                            startCh = 7;
                                        }
                                    }
                                    else if (e.idxAddr == (int)SlElId.KBD_PROBE_EDGE_CHANCES)
                                    {
                                        if (e.subindex == 1) // Probe 1
                                        {
                                            // The same probe numbering, applied to the source bit
                                            // offset instead of the target.
                                            startBit = 3;
                                        }
                                        else if (e.subindex == 2) // Probe 2
                                        {
                                            startBit = 7;
                                        }
                                    }
                                }
                                else if (type == SlType.ECAT_IN)
                                {
                                    // A single-bit input links to the target channel given by its
                                    // bit position, so a 1-bit entry at bshift 5 gets targetOffs
                                    // 5.
                                    if (e.bitlen == 1)
                                    {
                                        startCh = (ushort)e.bshift;
                                    }
                                }
                                else if (type == SlType.ECAT_OUT)
                                {
                                    // Only single-bit outputs use their bit position. It becomes
                                    // the source offset, since for outputs the bit is read from
                                    // the entry.
                                    if (e.bitlen == 1 && !p.input)
                                    {
                                        startBit = (ushort)e.bshift;
                                    }
                                }
                                else if (type == SlType.DRIVE)
                                {
                                    if (e.idxAddr == (int)SlElId.DRV_DigOut)
                                    {
                                        // Digital drive outputs are handled as ordinary ECAT_OUT
                                        // links at idxAddr 0. Because this runs first, the idxAddr
                                        // 11 remap below cannot apply to them.
                                        e.type = SlType.ECAT_OUT;
                                        e.idxAddr = 0;
                                    }
                                    if (e.idxAddr == 11) // Mod 1.8
                                    {
                                        e.idxAddr = 13;
                                    }
                                    // These product codes also link the position entry at subindex
                                    // 2 to element 0 as a 32-bit link written at target offset 32.
                                    // This link is added in addition to the main link built at the
                                    // end.
                                    if (prodCode == 50 || prodCode == 51)
                                    {
                                        if (e.idxAddr == (int)SlElId.DRV_Position)
                                        {
                                            tentcon = new tEntConnect();
                                            tentcon.entryIndex = e.index;
                                            tentcon.entryIndexGroup = 0;
                                            tentcon.entrySubindex = 2;
                                            tentcon.selectedEl = ncDatas.FindElement((int)e.type, e.typeIdx, 0);
                                            tentcon.type = e.type;
                                            tentcon.bitLen = 32;
                                            tentcon.continous = false;
                                            tentcon.sourceOffs = 0;
                                            tentcon.targetOffs = 32;
                                            tentcon.input = p.input;
                                            if (tentcon.selectedEl != null)
                                            {
                                                tentcon.used = true;
                                                EntryConData.Add(tentcon);
                                            }
                                            else
                                            {
                                                tentcon.used = false;
                                            }
                                        }
                                    }
                                }
                                // This is a separate check rather than part of the chain above, so
                                // it runs after any earlier branch. Only subindex 5 or 6 of
                                // idxAddr 30 becomes an NCSYM link at idxAddr 31. Every other head
                                // entry is marked UNKNOWN so that the final lookup finds nothing
                                // for it.
                                if (type == SlType.ECAT_HEAD) // Mod 1.8
                                {
                                    if (e.idxAddr == 30)
                                    {
                                        if (e.subindex == 5 || e.subindex == 6)
                                        {
                                            e.type = SlType.NCSYM;
                                            e.idxAddr = 31;
                                            e.typeIdx = 0;
                                        }
                                        else
                                        {
                                            e.type = SlType.UNKNOWN;
                                        }
                                    }
                                    else
                                    {
                                        e.type = SlType.UNKNOWN;
                                    }
                                }

                                // Entries whose typeIdx is already negative skip all probe
                                // handling. Mask and trigger entries record their typeIdx in
                                // mlTmp, and the subindex switches below use it as the probe
                                // number.
                                if (type == SlType.PROBE && e.typeIdx >= 0)
                                {
                                    if (e.idxAddr == (int)SlElId.PRB_TrigNumStateMask)
                                    {
                                        mlTmp = e.typeIdx;
                                    }
                                    if (e.idxAddr == (int)SlElId.PRB_TrigNum)
                                    {
                                        mlTmp = e.typeIdx;
                                    }
                                    if (e.idxAddr == (int)SlElId.PRB_StateMask)
                                    {
                                        mlTmp = e.typeIdx;
                                    }
                                    if (p.input)
                                    {
                                        // Each probe occupies four target channels: trigger
                                        // number, X, Y and Z. With mlTmp = 1 these are channels 4,
                                        // 5, 6 and 7. Unlisted subindices get typeIdx -1 so the
                                        // lookup uses that value instead of the probe number.
                                        switch (e.subindex)
                                        {
                                            case (int)PRB_IS_SI.TN: //1 - Trigger number reading
                                                e.typeIdx = mlTmp;
                                                e.idxAddr = (int)SlElId.PRB_TrigNum;
                                                startCh = mlTmp * 4 + 0;
                                                break;
                                            case (int)PRB_IS_SI.TNStateMask: //9 - Trigger number and state reading
                                                e.typeIdx = mlTmp;
                                                e.idxAddr = (int)SlElId.PRB_TrigNumStateMask;
                                                startCh = mlTmp * 4 + 0;
                                                break;
                                            case (int)PRB_IS_SI.POSX: //2
                                            case 10: // X-axis value reading
                                                e.typeIdx = mlTmp;
                                                e.idxAddr = (int)SlElId.PRB_PosX;
                                                startCh = mlTmp * 4 + 1;
                                                break;
                                            case (int)PRB_IS_SI.POSY: //3
                                            case 11: // Y-axis value reading
                                                e.typeIdx = mlTmp;
                                                e.idxAddr = (int)SlElId.PRB_PosY;
                                                startCh = mlTmp * 4 + 2;
                                                break;
                                            case (int)PRB_IS_SI.POSZ: //4
                                            case 12: // Z-axis value reading
                                                e.typeIdx = mlTmp;
                                                e.idxAddr = (int)SlElId.PRB_PosZ;
                                                startCh = mlTmp * 4 + 3;
                                                break;
                                            default: // to skip all other settings
                                                e.typeIdx = -1;
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        // Output settings use two source bits per probe: impulse
                                        // length at mlTmp*2 and delay at mlTmp*2+1, so probe 1
                                        // uses bits 2 and 3. The state mask gets no offset.
                                        switch (e.subindex)
                                        {
                                            case (int)PRB_IS_SI.StateMask: //7
                                            case (int)PRB_PIT_SI.StateMask://15 - Mask for trigger state
                                                e.typeIdx = mlTmp;
                                                e.idxAddr = (int)SlElId.PRB_StateMask;
                                                break;
                                            case (int)PRB_IS_SI.InImpulse: //5
                                            case (int)PRB_PIT_SI.InImpulse://13 - Edge impulse length
                                                e.typeIdx = mlTmp;
                                                e.idxAddr = (int)SlElId.PRB_EdgeImpulse;
                                                startBit = mlTmp * 2;
                                                break;
                                            case (int)PRB_IS_SI.InDelay: //6
                                            case (int)PRB_PIT_SI.InDelay://14 - Edge delay time
                                                e.typeIdx = mlTmp;
                                                e.idxAddr = (int)SlElId.PRB_EdgeDelay;
                                                startBit = mlTmp * 2 + 1;
                                                break;
                                            default: // to skip all other settings
                                                e.typeIdx = -1;
                                                break;
                                        }
                                    }
                                }
                                if (type == SlType.ISA104 && e.idxAddr == 4) // Out.analog32 no longer used - is the first Entry 
                                {
                                    // This entry is re-typed as ANALOG and split into 32 links of
                                    // 16 bits. The group 0 main link covers bits 0 to 15, and
                                    // groups 1 to 31 read from source bit mc*16, so group 1 starts
                                    // at 16 and group 31 at 496.
                                    e.type = SlType.ANALOG;
                                    e.idxAddr = 1;
                                    for (int mc = 1; mc < 32; mc++)
                                    {
                                        tentcon = new tEntConnect();
                                        tentcon.entryIndex = e.index;
                                        tentcon.entryIndexGroup = (byte)mc;
                                        tentcon.entrySubindex = (byte)e.subindex;
                                        tentcon.selectedEl = ncDatas.FindElement((int)e.type, mc, 1);
                                        tentcon.type = e.type;
                                        tentcon.bitLen = 16;
                                        tentcon.continous = false;
                                        tentcon.sourceOffs = (ushort)(mc * 2 * 8);
                                        tentcon.targetOffs = 0;
                                        tentcon.input = p.input;
                                        if (tentcon.selectedEl != null)
                                        {
                                            tentcon.used = true;
                                            EntryConData.Add(tentcon);
                                        }
                                        else
                                        {
                                            tentcon.used = false;
                                        }
                                    }
                                    // The main link for this entry covers only the first 16-bit
                                    // value.
                                    len = 16;
                                }
                                if (type == SlType.PWRMEAS && e.idxAddr == 30)
                                {
                                    // Only the PowerMeasure4All product also gets a group 1 link.
                                    // That link uses the original typeIdx as its target offset,
                                    // before the clamp below.
                                    e.type = SlType.PWRMEAS;
                                    //Program entry for power measuring slave
                                    if (prodCode == (int)JaldeRio.objectIdentification.PowerMeasure4All)
                                    {
                                        tentcon = new tEntConnect();
                                        tentcon.entryIndex = e.index;
                                        tentcon.entryIndexGroup = 1;
                                        tentcon.entrySubindex = (byte)e.subindex;
                                        tentcon.selectedEl = ncDatas.FindElement((int)e.type, 0, 30);
                                        tentcon.type = e.type;
                                        tentcon.bitLen = 16;
                                        tentcon.continous = false;
                                        tentcon.sourceOffs = 0;
                                        tentcon.targetOffs = (ushort)e.typeIdx;
                                        tentcon.input = p.input;
                                        if (tentcon.selectedEl != null)
                                        {
                                            tentcon.used = true;
                                            EntryConData.Add(tentcon);
                                        }
                                        else
                                        {
                                            tentcon.used = false;
                                        }
                                    }
                                    // A positive typeIdx is clamped to 0 so the main lookup uses
                                    // the first element. A negative typeIdx is kept.
                                    if (e.typeIdx > 0)
                                    {
                                        e.typeIdx = 0;
                                    }
                                }
                                // Every entry gets a group 0 link built from the possibly
                                // rewritten type, typeIdx and idxAddr and the computed len and
                                // offsets. It is stored only when ncDatas has a matching element,
                                // so unmatched entries leave no trace in EntryConData.
                                tentcon = new tEntConnect();
                                tentcon.entryIndex = e.index;
                                tentcon.entryIndexGroup = 0;
                                tentcon.entrySubindex = (byte)e.subindex;
                                tentcon.selectedEl = ncDatas.FindElement((int)e.type, e.typeIdx, (uint)e.idxAddr);
                                tentcon.type = e.type;
                                tentcon.bitLen = len;
                                tentcon.continous = false;
                                tentcon.sourceOffs = (ushort)startBit;
                                tentcon.targetOffs = (ushort)startCh;
                                tentcon.input = p.input;

                                if (tentcon.selectedEl != null)
                                {
                                    tentcon.used = true;
                                    EntryConData.Add(tentcon);
                                }
                                else
                                {
                                    tentcon.used = false;
                                }
                            }
                        }
                    }
                }

                // This Int32 is either 99 (no mailbox) or the smid of the input mailbox.
                int readN = br.ReadInt32();

                if (readN != 99)
                {
                    mailIn = new SM(FMMUName.MBoxIn.ToString(), 0, 0);
                    mailOut = new SM(FMMUName.MBoxOut.ToString(), 0, 0);
                    mailIn.smid = readN;
                    // The normal mailboxes read only the default size. Unlike the boot mailboxes
                    // below, they do not derive a bit length from it.
                    mailIn.physStartAddr = br.ReadUInt16();
                    mailIn.defSize = br.ReadUInt16();
                    mailIn.controlByte = br.ReadByte();
                    tb = br.ReadByte() > 0;
                    mailIn.chEnable = br.ReadByte();
                    tb = br.ReadByte() > 0;

                    mailOut.smid = br.ReadInt32();
                    mailOut.physStartAddr = br.ReadUInt16();
                    mailOut.defSize = br.ReadUInt16();
                    mailOut.controlByte = br.ReadByte();
                    tb = br.ReadByte() > 0;
                    mailOut.chEnable = br.ReadByte();
                    tb = br.ReadByte() > 0;
                    mail = true;
                }
                // Extra SMs exist only in files from version 0.65. Older files leave the extraSM
                // list as it was.
                if (ver >= 0.65)
                {
                    while ((sc = br.ReadInt32()) != 99)
                    {
                        SM s = new SM("SM", 0, 0);
                        if (extraSM.Count > sc)
                        {
                            s = extraSM[sc];
                        }
                        else
                        {
                            extraSM.Add(s);
                        }
                        s.smid = br.ReadInt32();
                        if (ver >= 0.2)
                        {
                            s.bshift = br.ReadUInt32();
                        }
                        s.physStartAddr = br.ReadUInt16();
                        s.length = (uint)br.ReadUInt16() * 8;
                        s.controlByte = br.ReadByte();
                        tb = br.ReadByte() > 0;
                        s.chEnable = br.ReadByte();
                        tb = br.ReadByte() > 0;
                    }
                }
                // The boot mailbox block exists from version 0.5. Its marker works like the normal
                // mailbox's.
                if (ver >= 0.5)
                {
                    readN = br.ReadInt32();
                    if (readN != 99)
                    {
                        mailInBoot = new SM("MailBoxIn_Boot", 0, 0);
                        mailOutBoot = new SM("MailBoxOut_Boot", 0, 0);
                        mailInBoot.smid = readN;
                        mailInBoot.physStartAddr = br.ReadUInt16();
                        mailInBoot.defSize = br.ReadUInt16();
                        // The bit length is derived from the byte size, so a default size of 128
                        // gives 1024.
                        mailInBoot.length = (uint)(mailInBoot.defSize * 8);
                        mailInBoot.controlByte = br.ReadByte();
                        tb = br.ReadByte() > 0;
                        mailInBoot.chEnable = br.ReadByte();
                        tb = br.ReadByte() > 0;

                        mailOutBoot.smid = br.ReadInt32();
                        mailOutBoot.physStartAddr = br.ReadUInt16();
                        mailOutBoot.defSize = br.ReadUInt16();
                        mailOutBoot.length = (uint)(mailOutBoot.defSize * 8);
                        mailOutBoot.controlByte = br.ReadByte();
                        tb = br.ReadByte() > 0;
                        mailOutBoot.chEnable = br.ReadByte();
                        tb = br.ReadByte() > 0;
                        bootstrap = true;
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Builds the label of an NC element group number for one slave type. A negative number
        /// always yields the not-used text. Each type has its own naming scheme, and unknown types
        /// print the plain number.
        /// </summary>
        public string GetTypePLCString(int num, SlType typ)
        {
            if (num < 0)
            {
                return JaldeRioTestMess.NOTUSED;
            }
            if (typ == SlType.ECAT_IN)
            {
                // Inputs are grouped four per channel, and each number within a channel is an
                // 8-bit step. Even channels map to 0, 10, 20 and so on, and odd channels to 1, 11,
                // 21 and so on. For example, num 13 gives channel 3 and bit 1, so the label is
                // "INP011.08".
                int chan = num / 4;
                int bit = num % 4;
                if (chan % 2 > 0) // inputs onchip inputs are destributes to input 1 and 2 page
                {
                    chan = (chan - (chan / 2 + 1)) * 10 + 1;
                }
                else
                {
                    chan = (chan - (chan / 2)) * 10 + 0;
                }
                return ("INP" + (chan).ToString("D3") + "." + (bit * 8).ToString("D2"));
            }
            else if (typ == SlType.ECAT_OUT)
            {
                // Outputs map channel c to c*10 with no odd/even split, so num 13 gives
                // "OUT030.08".
                int chan = (num / 4) * 10;
                int bit = num % 4;
                return ("OUT" + (chan).ToString("D3") + "." + (bit * 8).ToString("D2"));
            }
            else if (typ == SlType.PROBE)
            {
                // Numbers below 100 are trigger inputs shown one-based (0 gives "TN_INP1"). From
                // 100 on they are orientation points, so 100 gives "S1_OrientPoint".
                if (num < 100)
                {
                    return ("TN_INP" + (num + 1).ToString("D1"));
                }
                else
                {
                    return ("S" + (num - 99).ToString("D1") + "_OrientPoint");
                }
            }
            else if (typ == SlType.KB2ECAT)
            {
                return ("MKBTNS0,#" + num.ToString("D1"));
            }
            else if (typ == SlType.HWHEEL)
            {
                return ("HWBITS,#" + num.ToString("D1"));
            }
            else if (typ == SlType.ANALOG)
            {
                return ("ANALOG,#" + num.ToString("D1"));
            }
            else if (typ == SlType.ISA104)
            {
                return JaldeRioTestMess.ACTIVE;
            }
            else if (typ == SlType.ECAT_HEAD)
            {
                // Head labels append the one-based number to the active text, so num 0 appends
                // "1".
                return (JaldeRioTestMess.ACTIVE + (num + 1).ToString("D1"));
            }
            else if (typ == SlType.DRIVE)
            {
                
                // The drive label lists every active axis and spindle whose encoder or drive index
                // equals num + 1, since those indices are one-based. For example, num 0 with axis
                // 0 named X on drive 1 gives the drive text plus "[0] -> /A1-X/".
                string s = JaldeRioTestMess.DRIVE +  "["+ num.ToString() + "]";
                bool dataUsed = false;
                for (uint i = 0; i < AlnoTo.Parameters.Params.Axis.Length; i++)
                {
                    // Axes with a channel of 0 are skipped. Spindles are filtered by
                    // ArraySpindlesUsed instead.
                    if (AlnoTo.Parameters.Params.Axis[i].Ch > 0)
                    {
                        if (AlnoTo.Parameters.Params.Axis[i].EncoderIndex == num + 1 || AlnoTo.Parameters.Params.Axis[i].DriveIndex == num + 1)
                        {
                            if (!dataUsed)
                            {
                                s += " -> /";
                            }
                            else
                            {
                                s += ", ";
                            }
                            s += "A" + (i + 1).ToString() + "-" + AlnoTo.Parameters.Params.Axis[i].Name;
                            dataUsed = true;
                        }
                    }
                }

                for (uint i = 0; i < AlnoTo.Parameters.Params.Spindle.Length; i++)
                {
                    if (AlnoTo.Parameters.Params.ArraySpindlesUsed[i])
                    {
                        if (AlnoTo.Parameters.Params.Spindle[i].EncoderIndex == num + 1 || AlnoTo.Parameters.Params.Spindle[i].DriveIndex == num + 1)
                        {
                            if (!dataUsed)
                            {
                                s += " -> /";
                            }
                            else
                            {
                                s += ", ";
                            }
                            s += "S" + (i + 1).ToString() + "-" + AlnoTo.Parameters.Params.Spindle[i].Name;
                            dataUsed = true;
                        }
                    }
                }
                // The closing slash is added only when at least one axis or spindle was listed.
                if (dataUsed)
                {
                    s += "/";
                }
                return s;
            }
            else
            {
                return num.ToString();
            }
        }
        /// <summary>
        /// Builds a "from - to" range label for ECAT_IN and ECAT_OUT. startVal is one-based, and 0
        /// means no range, which gives an empty string. len counts 8-bit steps, so four steps fill
        /// one 32-bit channel. Other types give an empty string.
        /// </summary>
        public string GetLenPLCString(SlType typ, int startVal, ushort len)
        {
            if (startVal == 0)
            {
                return "";
            }
            else
            {
                string s = "";
                if (typ == SlType.ECAT_IN)
                {
                    // Example: startVal 1 and len 2 give a start at step 0, which is "INP000.00".
                    // The end step is 2, so the end bit is 2*8-1 = 15 and the result is "INP000.00
                    // - INP000.15".
                    startVal--;
                    int chan = startVal / 4;
                    int bit = (startVal % 4) * 8;
                    if (chan % 2 > 0)
                    {
                        chan = (chan - (chan / 2 + 1)) * 10 + 1;
                    }
                    else
                    {
                        chan = (chan - (chan / 2)) * 10 + 0;
                    }
                    s = ("INP" + (chan).ToString("D3") + "." + bit.ToString("D2") + " - ");
                    chan = (startVal + len) / 4;
                    bit = ((startVal + len) % 4) * 8 - 1;
                    // When the end falls exactly on a channel boundary, the last bit is 31 of the
                    // previous channel. For example, startVal 1 and len 4 end at step 4, giving
                    // "INP000.00 - INP000.31".
                    if (bit < 0)
                    {
                        bit = 31;
                        if (chan > 0)
                        {
                            chan--;
                        }
                    }
                    if (chan % 2 > 0)
                    {
                        chan = (chan - (chan / 2 + 1)) * 10 + 1;
                    }
                    else
                    {
                        chan = (chan - (chan / 2)) * 10 + 0;
                    }
                    return (s + "INP" + (chan).ToString("D3") + "." + bit.ToString("D2"));
                }
                else if (typ == SlType.ECAT_OUT)
                {
                    // Outputs use the same arithmetic without the odd/even mapping. For example,
                    // startVal 5 and len 4 give "OUT010.00 - OUT010.31".
                    startVal--;
                    int chan = (startVal / 4) * 10;
                    int bit = (startVal % 4) * 8;
                    s = ("OUT" + (chan).ToString("D3") + "." + bit.ToString("D2") + " - ");
                    chan = (startVal + len) / 4;
                    bit = ((startVal + len) % 4) * 8 - 1;
                    if (bit < 0)
                    {
                        bit = 31;
                        if (chan > 0)
                        {
                            chan--;
                        }
                    }
                    chan *= 10;
                    return (s + "OUT" + (chan).ToString("D3") + "." + bit.ToString("D2"));
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Returns a one-based position prefix for display: "(3) " when unchanged, "(2-&gt;4) "
        /// after a move, "(2-&gt;?) " when the slave has left the chain and "(?) " when no position
        /// is known. On the first call only, it also raises warnings about a move, a missing
        /// connection or a missing configuration, each tagged with the prefix and name.
        /// </summary>
        public string GetNumbofPos()
        {
            string bs = "(";
            if (savedPhysNum == physNum)
            {
                if (savedPhysNum < 0)
                {
                    bs += "?) ";
                }
                else
                {
                    bs += (physNum + 1) + ") ";
                }
            }
            else
            {
                if (physNum >= 0)
                {
                    if (savedPhysNum >= 0)
                    {
                        bs += (savedPhysNum + 1) + "->";
                    }
                    bs += (physNum + 1) + ") ";
                    // The move warning is raised only on the first call, while connErrWr is still
                    // false.
                    if (!connErrWr)
                    {
                        CMessages.SetMsgFromCSharp((int)AlnoTo.Direct.Common.Messages.tMsgT.Warning, (int)KMessInterface.ICMessages, 163, 0, 0, 0, 0, bs + name);
                    }
                }
                else
                {
                    if (savedPhysNum < 0)
                    {
                        bs += "?";
                    }
                    else
                    {
                        bs += savedPhysNum + 1;
                    }
                    bs += "->?) ";
                }
            }
            if (!connErrWr)
            {
                // A slave that is not connected gets that warning. Only a connected slave can get
                // the one for a missing configuration.
                if (!Connected)
                {
                    CMessages.SetMsgFromCSharp((int)AlnoTo.Direct.Common.Messages.tMsgT.Warning, (int)KMessInterface.ICMessages, 162, 0, 0, 0, 0, bs + name);
                }
                else if (!conf)
                {
                    CMessages.SetMsgFromCSharp((int)AlnoTo.Direct.Common.Messages.tMsgT.Warning, (int)KMessInterface.ICMessages, 164, 0, 0, 0, 0, bs + name);
                }
            }
            // Set unconditionally, so later calls return just the prefix without posting warnings.
            connErrWr = true;
            return bs;
        }

        /// <summary>
        /// Returns the NC group number for one entry and group by a linear search of EntryConData.
        /// Only the first link matching index, subindex and group counts. If that link has no
        /// element, or nothing matches, the result is -1.
        /// </summary>
        public int GetGrNum(Entry iEntry, int iGrIdx)
        {
            for (int i = 0; i < EntryConData.Count; i++)
            {
                if (EntryConData[i].entryIndex == iEntry.index && EntryConData[i].entrySubindex == iEntry.subindex && EntryConData[i].entryIndexGroup == iGrIdx)
                {
                    if (EntryConData[i].selectedEl != null)
                    {
                        return EntryConData[i].selectedEl.GrNum;
                    }
                    return -1;
                }
            }
            return -1;
        }

        /// <summary>
        /// Builds the display label of the slave's NC links, such as "/A1-X, S2-Sp/ &lt;- name". It
        /// first picks the dominant element group from EntryConData. If the slave's type is still
        /// unset, it takes that group as the type. It then formats the label per group. Any
        /// exception falls back to the plain name.
        /// </summary>
        public string GetConnectionStr()
        {
            string s = name;
            SlType st = SlType.UNKNOWN;
            try
            {
                // PID slaves always show just their name. The type is not updated for them.
                if (type == SlType.PID)
                {
                    return name;
                }
                // A DRIVE link wins at once and ends the scan. Otherwise ISA104 overrides all
                // others, then KB2ECAT, HWHEEL and PROBE in that order. ANALOG and PWRMEAS can
                // replace each other, and the later one wins. Any other group replaces ANALOG but
                // not PWRMEAS or the higher ones.
                for (int i = 0; i < EntryConData.Count; i++)
                {
                    if (EntryConData[i].selectedEl != null)
                    {
                        if (EntryConData[i].selectedEl.ParentGroup == SlType.DRIVE)
                        {
                            st = SlType.DRIVE;
                            break;
                        }
                        else if (EntryConData[i].selectedEl.ParentGroup == SlType.KB2ECAT)
                        {
                            if (st != SlType.ISA104)
                            {
                                st = SlType.KB2ECAT;
                            }
                        }
                        else if (EntryConData[i].selectedEl.ParentGroup == SlType.HWHEEL)
                        {
                            if (st != SlType.KB2ECAT && st != SlType.ISA104)
                            {
                                st = SlType.HWHEEL;
                            }
                        }
                        else if (EntryConData[i].selectedEl.ParentGroup == SlType.ISA104)
                        {
                            st = SlType.ISA104;
                        }
                        else if (EntryConData[i].selectedEl.ParentGroup == SlType.PROBE)
                        {
                            if (st != SlType.KB2ECAT && st != SlType.HWHEEL && st != SlType.ISA104)
                            {
                                st = SlType.PROBE;
                            }
                        }
                        else if (EntryConData[i].selectedEl.ParentGroup == SlType.ANALOG)
                        {
                            if (st != SlType.KB2ECAT && st != SlType.HWHEEL && st != SlType.ISA104)
                            {
                                if (st != SlType.PROBE)
                                {
                                    st = SlType.ANALOG;
                                }
                            }
                        }
                        else if (EntryConData[i].selectedEl.ParentGroup == SlType.PWRMEAS)
                        {
                            if (st != SlType.KB2ECAT && st != SlType.HWHEEL && st != SlType.ISA104)
                            {
                                if (st != SlType.PROBE && st != SlType.PROBE)
                                {
                                    st = SlType.PWRMEAS;
                                }
                            }
                        }
                        else
                        {
                            if (st != SlType.KB2ECAT && st != SlType.HWHEEL && st != SlType.ISA104 && st != SlType.PROBE && st != SlType.PWRMEAS)
                            {
                                st = EntryConData[i].selectedEl.ParentGroup;
                            }
                        }
                    }
                }
            }
            catch
            {
                //Unable to read data Driver.....
            }
            // Only a type still at the enum's zero value is replaced by the group found. A type
            // already known is kept.
            if (type == 0)
                type = st;
            try
            {
                if (st == SlType.DRIVE)
                {
                    s = "";
                    // One flag per configured axis and spindle, so an axis reached through several
                    // links is listed only once.
                    bool[] axUsed = new bool[TelmeDor.Config.NumberOfAxes];
                    bool[] spUsed = new bool[TelmeDor.Config.NumberOfSpindles];
                    for (int i = 0; i < EntryConData.Count; i++)
                    {
                        if (EntryConData[i].selectedEl != null && EntryConData[i].selectedEl.ParentGroup == SlType.DRIVE)
                        {
                            if (EntryConData[i].selectedEl.ElId == (int)SlElId.DRV_Position || EntryConData[i].selectedEl.ElId == (int)SlElId.DRV_DigIn || EntryConData[i].selectedEl.ElId == (int)SlElId.DRV_TIMESLICE)
                            {
                                for (int j = 0; j < TelmeDor.Config.NumberOfAxes; j++)
                                {
                                    // Position links match an axis by encoder index, while digital
                                    // input and time-slice links match it by drive index. Both
                                    // comparisons are one-based against GrNum + 1.
                                    if (EntryConData[i].selectedEl.ElId == (int)SlElId.DRV_Position && AlnoTo.Parameters.Params.Axis[j].EncoderIndex == EntryConData[i].selectedEl.GrNum + 1 || (EntryConData[i].selectedEl.ElId == (int)SlElId.DRV_DigIn || EntryConData[i].selectedEl.ElId == (int)SlElId.DRV_TIMESLICE) && AlnoTo.Parameters.Params.Axis[j].DriveIndex == EntryConData[i].selectedEl.GrNum + 1)
                                    {
                                        if (!axUsed[j])
                                        {
                                            axUsed[j] = true;
                                            if (s.Length > 0)
                                            {
                                                s += ", ";
                                            }
                                            else
                                            {
                                                s = "/";
                                            }
                                            s += "A" + (j + 1).ToString() + "-" + AlnoTo.Parameters.Params.Axis[j].Name;
                                        }
                                    }
                                }
                                for (int j = 0; j < TelmeDor.Config.NumberOfSpindles; j++)
                                {
                                    if (EntryConData[i].selectedEl.ElId == (int)SlElId.DRV_Position && AlnoTo.Parameters.Params.Spindle[j].EncoderIndex == EntryConData[i].selectedEl.GrNum + 1 || (EntryConData[i].selectedEl.ElId == (int)SlElId.DRV_DigIn || EntryConData[i].selectedEl.ElId == (int)SlElId.DRV_TIMESLICE) && AlnoTo.Parameters.Params.Spindle[j].DriveIndex == EntryConData[i].selectedEl.GrNum + 1)
                                    {
                                        if (!spUsed[j])
                                        {
                                            spUsed[j] = true;
                                            if (s.Length > 0)
                                            {
                                                s += ", ";
                                            }
                                            else
                                            {
                                                s = "/";
                                            }
                                            s += "S" + (j + 1).ToString() + "-" + AlnoTo.Parameters.Params.Spindle[j].Name;

                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The axis list is closed and the arrow is added only when something was
                    // listed. Otherwise the label is just the name.
                    if (s.Length > 0)
                    {
                        s += "/ <- ";
                    }
                    s += name;
                }
                else if (st == SlType.UNKNOWN || st == SlType.BBOX || st == SlType.PWRMEAS)
                {
                    // These groups have no link summary and show only the name.
                    s = name;
                }
                else if (st == SlType.PROBE)
                {
                    // Probe labels use the seventh entry of the first PDO of FMMUs 0 and 1. If
                    // that layout is shorter, the outer catch returns the plain name.
                    int Gri1 = GetGrNum(fmmu[0].sm[0].pdos[0].entries[6], 0);
                    int Gri2 = GetGrNum(fmmu[1].sm[0].pdos[0].entries[6], 0);
                    // A negative group number on one side leaves only the other. When both are
                    // negative, the first is printed and shows as not used.
                    if (Gri2 < 0)
                    {
                        s = "/" + GetTypePLCString(Gri1, st) + "/ <- " + name;
                    }
                    else if (Gri1 < 0)
                    {
                        s = "/" + GetTypePLCString(Gri2, st) + "/ <- " + name;
                    }
                    else
                    {
                        s = "/" + GetTypePLCString(Gri1, st) + ", " + GetTypePLCString(Gri2, st) + "/ <- " + name;
                    }
                }
                else if (st == SlType.NCSYM)
                {
                    // The label lists each of TimeSlice, MON and NCRdy once, in the order their
                    // first link appears. With none found it shows the not-used text.
                    s = "";
                    bool nCTS = false;
                    bool mon = false;
                    bool nCR = false;

                    for (int i = 0; i < EntryConData.Count; i++)
                    {
                        if (EntryConData[i].selectedEl.ParentGroup == SlType.NCSYM)
                        {
                            if (!nCTS && EntryConData[i].selectedEl.ElId == (int)SlElId.NCSYM_CtrlMode)
                            {
                                nCTS = true;
                                if (s.Length == 0)
                                {
                                    s = "/TimeSlice";
                                }
                                else
                                {
                                    s += ",TimeSlice";
                                }
                            }
                            if (!mon && EntryConData[i].selectedEl.ElId == (int)SlElId.NCSYM_MON)
                            {
                                mon = true;
                                if (s.Length == 0)
                                {
                                    s = "/MON";
                                }
                                else
                                {
                                    s += ",MON";
                                }
                            }
                            if (!nCR && EntryConData[i].selectedEl.ElId == (int)SlElId.NCSYM_NCRdy)
                            {
                                nCR = true;
                                if (s.Length == 0)
                                {
                                    s = "/NCRdy";
                                }
                                else
                                {
                                    s += ",NCRdy";
                                }
                            }
                        }
                    }
                    if (s.Length == 0)
                    {
                        s = "/" + JaldeRioTestMess.NOTUSED + "/ <- " + name;
                    }
                    else
                    {
                        s = s + "/ <- " + name;
                    }
                }
                else
                {
                    try
                    {
                        // Other groups are labelled from the first entry's group 0 number. If the
                        // layout has no such entry, the exception is swallowed and s keeps the
                        // plain name set at the start.
                        int Gri = GetGrNum(fmmu[0].sm[0].pdos[0].entries[0], 0);
                        s = "/" + GetTypePLCString(Gri, st) + "/ <- " + name;
                    }
                    catch 
                    { 
                    }
                }
            }
            catch
            {
                // Any failure while formatting yields the plain name.
                s = name;
                return s;
            }
            return s;
        }

        /// <summary>
        /// Names the AL state from ALstate. The flags are checked in the order Init, PreOp, SafeOp,
        /// Op, Bootstrap, and the last one set wins. An error code is appended only when the Error
        /// flag is set and the code is nonzero, for example "SafeOp Error:&lt;code&gt;".
        /// </summary>
        private string GetAlString()
        {
            string s = "";
            if ((ALstate & tALStatus.Init) == tALStatus.Init)
            {
                s = tALStatus.Init.ToString();
            }
            if ((ALstate & tALStatus.PreOp) == tALStatus.PreOp)
            {
                s = tALStatus.PreOp.ToString();
            }
            if ((ALstate & tALStatus.SafeOp) == tALStatus.SafeOp)
            {
                s = tALStatus.SafeOp.ToString();
            }
            if ((ALstate & tALStatus.Op) == tALStatus.Op)
            {
                s = tALStatus.Op.ToString();
            }
            if ((ALstate & tALStatus.Bootstrap) == tALStatus.Bootstrap)
            {
                s = tALStatus.Bootstrap.ToString();
            }
            if ((ALstate & tALStatus.Error) == tALStatus.Error && ALStCode != 0)
            {
                s = s + " Error:" + ALStCode.ToString();
            }
            return s;
        }

        public string GetStatusStr()
        {
            string s = "";
            s += GetAlString();
            return s;
        }

        /// <summary>
        /// Slaves without a mailbox always report 100. Otherwise it asks the driver for two bytes
        /// of slave data and returns the second byte. A failed call or an exception gives 0.
        /// </summary>
        public int GetStatusPercent()
        {
            if (mail)
            {
                try
                {
                    byte[] val = new byte[2];
                    for (int i = 0; i < 2; i++)
                    {
                        val[i] = 0;
                    }
                    if (Convert.ToBoolean(AlnoTo.Direct.EtherCAT.SlaveInfo.GetSlData(ref val, 2, physNum, 7)))
                    {
                        return val[1];
                    }
                    else
                    {
                        return 0;
                    }
                }
                catch
                {
                    return 0;
                }
            }
            else
            {
                return 100;
            }
        }

        /// <summary>
        /// Hands each output FMMU the running output address and each input FMMU the running input
        /// address, by reference. Any advance made by one FMMU carries on to the next and back to
        /// the caller, so calling this for every slave in order continues the address counters
        /// across the chain.
        /// </summary>
        public void CalcFmmuLogicAddr(ref uint logIn, ref uint logOut)
        {
            foreach (FMMU f in fmmu)
            {
                if (f.name == FMMUName.Outputs)
                {
                    f.CalcFMMUAddr(ref logOut, this.Connected);
                }
                else if (f.name == FMMUName.Inputs)
                {
                    f.CalcFMMUAddr(ref logIn, this.Connected);
                }
            }
        }

        /// <summary>
        /// Replaces the PDO mapping of the first FMMU for the chosen direction: outputs when MDT is
        /// true, inputs otherwise. Only that FMMU's first SM and first PDO are used. A missing SM
        /// gives false. A missing PDO is created first, named "MDT" or "AT". The result is whatever
        /// ChangeConfiguration reports, or false when no FMMU has that direction.
        /// </summary>
        public bool ModPDOData(bool MDT, List<Entry> enList)
        {
            bool found = false;
            foreach (FMMU f in fmmu)
            {
                if (MDT == true && f.name == FMMUName.Outputs)
                {
                    found = true;
                }
                if (MDT == false && f.name == FMMUName.Inputs)
                {
                    found = true;
                }
                if (found)
                {
                    if (f.sm.Count == 0)
                    {
                        return false;
                    }
                    if (f.sm[0].pdos.Count == 0)
                    {
                        string n = "AT";
                        if (MDT)
                        {
                            n = "MDT";
                        }
                        f.sm[0].pdos.Add(new PDO(!MDT, n, 0));
                    }
                    return f.sm[0].pdos[0].ChangeConfiguration(enList);
                }
            }
            return false;
        }

        /// <summary>
        /// Flags every NC element that has a link from this slave as used.
        /// </summary>
        public void SetUsedNCDataCon()
        {
            foreach (tEntConnect te in EntryConData)
            {
                if (te.selectedEl != null)
                {
                    te.selectedEl.Used = true;
                }
            }
        }

        /// <summary>
        /// lastErrCnt is the driver's running index of the next mailbox error record to fetch for
        /// this slave.
        /// </summary>
        uint lastErrCnt;
        /// <summary>
        /// Rolling history of formatted mailbox error texts, trimmed to the newest 100 by
        /// ReadNewErrList and AddToErrorList.
        /// </summary>
        List<string> errList;
        /// <summary>
        /// Counts texts added since a consumer last took them. GetNewErrMsgList and GetErrorList
        /// reset it.
        /// </summary>
        int errListNewMessNumber = 0;
        /// <summary>
        /// Reads the slave's error counter from the driver as a 4-byte value, then fetches, formats
        /// and stores every record from lastErrCnt up to that counter. It returns how many
        /// non-empty texts were added. A failed counter read or any exception returns 0.
        /// </summary>
        public uint ReadNewErrList()
        {
            try
            {
                byte[] arBytes = new byte[4];
                for (int i = 0; i < 4; i++)
                {
                    arBytes[i] = 0;
                }
                if (Convert.ToBoolean(AlnoTo.Direct.EtherCAT.SlaveInfo.GetSlData(ref arBytes, 4, physNum, 9)))
                {
                    uint errA = BitConverter.ToUInt32(arBytes, 0);
                    uint errCount = 0;
                    // At most the newest 100 records are fetched. For example, a counter of 250
                    // with lastErrCnt 120 differs by 130, so reading starts at 150 and covers
                    // records 150 to 249.
                    if (errA - lastErrCnt > 100)
                    {
                        lastErrCnt = errA - 100;
                    }
                    while (lastErrCnt < errA)
                    {
                        AlnoTo.Direct.EtherCAT.MailBox.MBErrorSt mberr = new AlnoTo.Direct.EtherCAT.MailBox.MBErrorSt();
                        
                        // A return value of 0 means the record was fetched. A record that fails to
                        // fetch is skipped, because lastErrCnt still advances below.
                        if (AlnoTo.Direct.EtherCAT.MailBox.GetSlMBError(physNum, ref mberr, lastErrCnt) == 0)
                        {
                            string s = GetErrValFromData(mberr);
                            // Records that format to an empty string are neither stored nor
                            // counted. These are SoE work messages without the 0x40 flag, unless
                            // the setting to show all communication messages is on, and records
                            // whose formatting failed.
                            if (s != "")
                            {
                                errList.Add(s);
                                // Dropping the oldest text keeps the history at 100.
                                if (errList.Count > 100)
                                {
                                    errList.RemoveAt(0);
                                }                                
                                errCount++;
                                errListNewMessNumber++;
                            }
                        }
                        lastErrCnt++;
                    }
                    return errCount;
                }
                else
                {
                    return 0;
                }
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Refreshes the error history, then returns those of the newly added texts that contain
        /// iFilt. An empty filter matches all, because String.Contains("") is true. It returns null
        /// when nothing new matches or on an exception. In that case the new count is not reset, so
        /// the same texts are checked again next time.
        /// </summary>
        public List<string> GetNewErrMsgList(string iFilt)
        {
            try
            {
                ReadNewErrList();
                // Trimming to 100 can leave the new count above the list size. For example, 150
                // new texts with 100 kept gives 100, so GetRange stays in bounds.
                if (errListNewMessNumber > errList.Count)
                {
                    errListNewMessNumber = errList.Count;
                }
                if (errListNewMessNumber > 0)
                {
                    List<string> retErrList = new List<string>();
                    List<string> retLine = errList.GetRange(errList.Count - errListNewMessNumber, errListNewMessNumber);
                    foreach (string s in retLine)
                    {
                        if (s.Contains(iFilt))
                        {
                            retErrList.Add(s);
                        }
                    }
                    if (retErrList.Count > 0)
                    {
                        // The new count is reset only once something was handed out.
                        errListNewMessNumber = 0;
                        return retErrList;
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Refreshes the history and returns a copy of all stored texts, so callers can change it
        /// freely. It also marks everything as seen.
        /// </summary>
        public List<string> GetErrorList()
        {
            ReadNewErrList();
            List<string> errOutList = new List<string>(errList.Count);
            foreach (string s in errList)
            {
                errOutList.Add(s);
            }
            errListNewMessNumber = 0;
            return errOutList;
        }

        /// <summary>
        /// Formats one mailbox error record as "time, id, error, note" text. The layout depends on
        /// the mailbox type (SoE, CoE, or protocol errors without a mailbox protocol) and on the
        /// record's service and opcode. SoE work messages can yield an empty string, which
        /// ReadNewErrList drops. The outer catch also returns an empty string.
        /// </summary>
        public string GetErrValFromData(AlnoTo.Direct.EtherCAT.MailBox.MBErrorSt iMBErr)
        {
            try
            {
                string s = "";
                DateTime dmt;
                try
                {
                    // The record time is taken as Windows file time and converted to local time. A
                    // value out of range falls back to the current time.
                    dmt = DateTime.FromFileTime((long)iMBErr.Time);
                }
                catch
                {
                    dmt = DateTime.Now;
                }
                string dtm = "";
                string note = "";
                string err = "";

                if (iMBErr.MailType == AlnoTo.Direct.EtherCAT.MailBox.MailTypes.ECT_MBXPROT_SOE)
                {
                    // SoE records show the IDN text, and a channel suffix only when the subindex
                    // is nonzero.
                    dtm = (new tIDN(iMBErr.Index)).IDN_txt + (iMBErr.SubIndex == 0 ? "" : " Chn:" + iMBErr.SubIndex.ToString());
                    if (iMBErr.Type == AlnoTo.Direct.EtherCAT.MailBox.MBDataState.MBDataSt_DataErr)
                    {
                        if (iMBErr.OpCode == (byte)opCode.Notification)
                        {
                            note = " Notification";
                        }
                        else if (iMBErr.OpCode == (byte)opCode.Emergency)
                        {
                            note = " Emergency";
                        }
                        // Data error records show the opcode and the abort code labelled as a
                        // flag, and use the subindex as drive number.
                        note += "(" + iMBErr.OpCode.ToString() + ") "
                          + "Flag:(" + iMBErr.AbortCode.ToString() + ")";
                        err = " DriveNo(" + iMBErr.SubIndex.ToString() + ") ";
                    }
                    else
                    {
                        note = " Attr:" + ((attrReq)iMBErr.Flag).ToString();
                        // Other SoE records show the request attribute and the error in hex with
                        // at least four digits. SoEerrMessage supplies its text, which is left out
                        // when the code is 0.
                        err = " Error: 0x" + iMBErr.AbortCode.ToString("X4") + (iMBErr.AbortCode == 0 ? "" : "  (" + SoEerrMessage((uint)iMBErr.AbortCode) + ") ");
                    }
                }
                else if (iMBErr.MailType == AlnoTo.Direct.EtherCAT.MailBox.MailTypes.ECT_MBXPROT_COE)
                {
                    // CoE records show index and subindex in hex, for example "6040:0", followed
                    // by the abort code and CoEerrMessage's text for nonzero codes.
                    dtm = iMBErr.Index.ToString("X") + ":" + iMBErr.SubIndex.ToString("X");
                    err = " Error: 0x" + iMBErr.AbortCode.ToString("X4") + (iMBErr.AbortCode == 0 ? "" : " (" + CoEerrMessage((uint)iMBErr.AbortCode) + ") ");
                    if (iMBErr.Service == 8)
                    {
                        if (iMBErr.OpCode == (byte)coeServices.SDOInformationGetODListReq)
                        {
                            note = " List Reading";
                        }
                        else if (iMBErr.OpCode == (byte)coeServices.SDOInformationGetODReq)
                        {
                            note = " OD Reading";
                        }
                        else if (iMBErr.OpCode == (byte)coeServices.SDOInformationGetEDReq)
                        {
                            note = " ED Reading";
                        }
                    }
                    else if (iMBErr.Service == 2)
                    {
                        if (iMBErr.OpCode == 1)
                        {
                            note = " SDO writing";
                        }
                        else if (iMBErr.OpCode == 0)
                        {
                            // A read (opcode 0) at index 0x1000 or above is labelled an SDO read.
                            // Lower indices are labelled enum reads.
                            if (iMBErr.Index >= 0x1000)
                            {
                                note = " SDO Reading";
                            }
                            else
                            {
                                note = " Enum Reading";
                            }
                        }
                    }
                }
                else if (iMBErr.MailType == AlnoTo.Direct.EtherCAT.MailBox.MailTypes.ECT_MBXPROT_NOTSUP)
                {
                    // Records without a mailbox protocol describe transport problems. The service
                    // value selects the note, and AbortCode, Index, SubIndex and Flag supply the
                    // details. Unlisted services fall back to a generic note with the record type.
                    if (iMBErr.Service == 11)
                    {
                        note = " Send puffer writing error.";
                        err = iMBErr.OpCode.ToString();
                        dtm = "";
                    }
                    else if (iMBErr.Service == 12 || iMBErr.Service == 13 || iMBErr.Service == 14 || iMBErr.Service == 22)
                    {
                        if (iMBErr.Service == 12)
                        {
                            note = " Send puffer is full.";
                        }
                        else if (iMBErr.Service == 13)
                        {
                            note = " Receive puffer read error (" + iMBErr.OpCode.ToString() + ")";
                        }
                        else if (iMBErr.Service == 14)
                        {
                            note = " Send puffer read error (" + iMBErr.OpCode.ToString() + ")";
                        }
                        else
                        {
                            note = " Receive puffer is full.";
                        }
                        // For these services the error part shows AbortCode and Index, and the id
                        // part shows the write and read states taken from SubIndex and Flag.
                        err = " " + iMBErr.AbortCode.ToString() + "-" + iMBErr.Index.ToString();
                        dtm = " StateWr(" + iMBErr.SubIndex.ToString() + ") StateRd(" + iMBErr.Flag.ToString() + ")";
                    }
                    else if (iMBErr.Service == 10)
                    {
                        note = " writing WKC error. Frame is dropped!";
                        err = "Error counter: " + iMBErr.AbortCode.ToString();
                        dtm = " StateWr(" + iMBErr.SubIndex.ToString() + ") StateRd(" + iMBErr.Flag.ToString() + ")";
                    }
                    else if (iMBErr.Service == 30)
                    {
                        note = " Reading port error.";
                        err = "remain length: " + iMBErr.AbortCode.ToString();
                        dtm = " ";
                    }
                    else if (iMBErr.Service == 40)
                    {
                        err = " (" + iMBErr.AbortCode.ToString() + ")";
                        note = " InitCmd error.";
                        dtm = " " + iMBErr.Type.ToString();
                    }
                    else
                    {
                        err = " (" + iMBErr.AbortCode.ToString() + ")";
                        note = " MBdata error.";
                        dtm = " " + iMBErr.Type.ToString();
                    }
                }

                // When the record type equals 0x1b, the error part is replaced with a text for
                // AbortCode 1 to 8. Any other code gives empty parentheses.
                if (iMBErr.Type == (AlnoTo.Direct.EtherCAT.MailBox.MBDataState)0x1b)
                {
                    string errStr = "";
                    ulong rc = iMBErr.AbortCode;
                    switch (rc)
                    {
                        case 1:
                            errStr = "Syntax Error";
                            break;
                        case 2:
                            errStr = "Unsupported protocol";
                            break;
                        case 3:
                            errStr = "Invalid channel";
                            break;
                        case 4:
                            errStr = "Service is not supported";
                            break;
                        case 5:
                            errStr = "Invalid header";
                            break;
                        case 6:
                            errStr = "Size is too short";
                            break;
                        case 7:
                            errStr = "No more memory";
                            break;
                        case 8:
                            errStr = "Invalid size";
                            break;
                    }
                    err = " Error: 0x" + iMBErr.AbortCode.ToString("X4") + " (" + errStr + ")";
                }
                try
                {
                    if (iMBErr.MailType == AlnoTo.Direct.EtherCAT.MailBox.MailTypes.ECT_MBXPROT_SOE)
                    {
                        // SoE work records produce text only when Flag has bit 0x40 or the
                        // configuration view's setting to show all communication messages is on.
                        // Otherwise s stays empty and the record is discarded.
                        if (iMBErr.Type == AlnoTo.Direct.EtherCAT.MailBox.MBDataState.MBDataSt_Work) // MBS
                        {
                            if ((iMBErr.Flag & 0x40) == 0x40 || (JALDERIO.ECAT.ConfigurationView.SettingFlag & JALDERIO.ECAT.SettingFlags.showAllCommunicationMessgages) == JALDERIO.ECAT.SettingFlags.showAllCommunicationMessgages)
                            {
                                s = dmt.ToString("G") + "  " + dtm + err + note;
                            }
                        }
                        else
                         if (iMBErr.Type == AlnoTo.Direct.EtherCAT.MailBox.MBDataState.MBDataSt_DataErr) // MBS
                        {
                            s = dmt.ToString("G") + " " + iMBErr.MailType.ToString() + err + dtm + note;
                        }
                        else
                        {
                            s = dmt.ToString("G") + " Error: " + iMBErr.MailType.ToString() + err + dtm + note;
                        }
                    }
                    else
                    {
                        s = dmt.ToString("G") + " Error: " + iMBErr.MailType.ToString() + err + dtm + note;
                    }
                }
                catch (Exception e)
                {
                    // A failure while assembling the text still produces a line with the time and
                    // id, naming a missing key separately from other exceptions.
                    if (e is KeyNotFoundException)
                    {
                        s = dmt.ToString("G") + " Error: " + dtm + " No such element (" + e.Message + ")";
                    }
                    else
                    {
                        s = dmt.ToString("G") + " Error: " + dtm + " Unhandled exception: " + e.Message;
                    }
                }

                return s;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Maps an SoE error code to a message: a few attribute errors in English, and standard
        /// codes through the resource texts. Any other code gives the unknown-code text.
        /// </summary>
        private string SoEerrMessage(uint errCode)
        {
            switch (errCode)
            {
                case 0x0009:
                    return "Attributes are not exist";
                case 0x1001:
                    return JaldeRioTestMess.SOE_ERR_STANDARD_NOIDN;
                case 0x4001:
                    return "No Unit";
                case 0x5001:
                    return "No Minimum";
                case 0x6001:
                    return "No Maximum";
                // standardized error codes by SERCOS and EtherCAt
                case 0x7002:
                    return JaldeRioTestMess.SOE_ERR_STANDARD_OPDATATOOSHORT;
                case 0x7003:
                    return JaldeRioTestMess.SOE_ERR_STANDARD_OPDATATOOLONG;
                case 0x7009:
                    return JaldeRioTestMess.SOE_ERR_STANDARD_PASSWORDPROT;
                case 0x7004:
                    return JaldeRioTestMess.SOE_ERR_STANDARD_READONLY;
                case 0x7008:
                    return JaldeRioTestMess.SOE_ERR_STANDARD_INVALIDDATA;
                case 0x7005:
                    return JaldeRioTestMess.SOE_ERR_STANDARD_READONLYATTHISTIME;
                case 0x7006:
                    return JaldeRioTestMess.SOE_ERR_STANDARD_SMALLERTHANMINIMUM;
                case 0x7007:
                    return JaldeRioTestMess.SOE_ERR_STANDARD_GREATERTHANTHEMAXIMUM;

                case 0x700A:
                    return JaldeRioTestMess.SOE_ERR_STANDARD_WRITPROTCONFCYCL;
                case 0x700B:
                    return JaldeRioTestMess.SOE_ERR_STANDARD_INVADDRESSING;
                case 0x700C:
                    return JaldeRioTestMess.SOE_ERR_STANDARD_WRITEPROTDUESETTINGS;
                default:
                    return JaldeRioTestMess.SOE_ERR_UNKNOWNERRORCODE;
            }
        }

        /// <summary>
        /// Maps a CoE SDO abort code to its English description. Unlisted codes give an empty
        /// string, while the caller still shows the hex code.
        /// </summary>
        private string CoEerrMessage(uint errCode)
        {
            switch (errCode)
            {
                case 0x05030000:
                    return "Toggle bit not changed";
                case 0x05040000:
                    return "SDO protocol timeout";
                case 0x05040001:
                    return "Client/Server command specifier not valid or unknown";
                case 0x05040005:
                    return "Out of memory";
                case 0x06010000:
                    return "Unsupported access to an object";
                case 0x06010001:
                    return "Attempt to read a write-only object";
                case 0x06010002:
                    return "Attempt to write a read-only object";
                case 0x06010003:
                    return "Subindex cannot be written, SI0 must be 0 for write acces";
                case 0x06010004:
                    return "SDO complete access not supported for objects of variable length such as ENUM object types";
                case 0x06010005:
                    return "Object length exceeds mailbox size";
                case 0x06010006:
                    return "Object mapped to RxPDO, SDO Download blocked";
                case 0x06020000:
                    return "This object does not exist in the object directory";
                case 0x06040041:
                    return "The object cannot be mapped into the PDO";
                case 0x06040042:
                    return "The number and length of the objects to be mapped would exceed the PDO length";
                case 0x06040043:
                    return "General parameter incompatibility reason";
                case 0x06040047:
                    return "General internal incompatibility in device";
                case 0x06060000:
                    return "Access failure due to a hardware error";
                case 0x06070010:
                    return "Data type does not match, length of service parameter does not match";
                case 0x06070012:
                    return "Data type does not match, length of service parameter too high";
                case 0x06070013:
                    return "Data type does not match, length of service parameter too low";
                case 0x06090011:
                    return "Subindex does not exist";
                case 0x06090030:
                    return "Value range of parameter exceeded";
                case 0x06090031:
                    return "Value of parameter written too high";
                case 0x06090032:
                    return "Value of parameter written too low";
                case 0x06090033:
                    return "Configured module list does not match detected module list";
                case 0x06090036:
                    return "Maximum value is less than minimum value";
                case 0x08000000:
                    return "General error";
                case 0x08000020:
                    return "Data cannot be transferred or stored to the application";
                case 0x08000021:
                    return "Data cannot be transferred or stored to the application because of local control";
                case 0x08000022:
                    return "Data cannot be transferred or stored to the application because of the present device state";
                case 0x08000023:
                    return "Object dictionary dynamic generation fails or no object dictionary is present";
            }
            return "";
        }

        /// <summary>
        /// Adds an externally produced text to the history, raises a warning tagged with the
        /// one-based chain position, keeps only the newest 100 texts and counts the text as new.
        /// </summary>
        public void AddToErrorList(string s)
        {
            errList.Add(s);
            CMessages.SetMsgFromCSharp((int)AlnoTo.Direct.Common.Messages.tMsgT.Warning, (int)KMessInterface.ICMessages, 167, this.physNum + 1, 0, 0, 0, s);
            if (errList.Count > 100)
            {
                errList.RemoveAt(0);
            }
            errListNewMessNumber++;
        }

        /// <summary>
        /// commentList and the following lists start empty, both from their initializers and again
        /// in the constructor.
        /// </summary>
        public List<string> commentList = new List<string>();

        public List<hType> hideTypes = new List<hType>();

        public tSlots slotDescription;
        /// <summary>
        /// Sorted by slot key, since SortedList keeps keys in ascending order.
        /// </summary>
        public SortedList<uint, uint> slotConfiguration = new SortedList<uint, uint>();


        /// <summary>
        /// Replaces this slave's NC links with copies, made by Clone, of the source slave's links.
        /// A null source list makes this one null too. Both validity flags are then cleared to mark
        /// the slave as changed. The new list is assigned only after every copy succeeded, so an
        /// exception leaves the old list.
        /// </summary>
        public void SetEntryConnectFrom(Slave sourceSlave)
        {
            try
            {
                if (sourceSlave.EntryConData != null)
                {
                    List<tEntConnect> tNewList = new List<tEntConnect>();
                    foreach (tEntConnect t in sourceSlave.EntryConData)
                    {
                        tNewList.Add(t.Clone());
                    }
                    EntryConData = tNewList;
                }
                else
                {
                    EntryConData = null;
                }

                pdoSettingValid = false;
                savedSuccesfully = false;

            }
            catch
            {
            }
        }

        /// <summary>
        /// Copies the source slave's PDO selection onto this slave's own FMMU and SM layout. Each
        /// source PDO is rebuilt from this slave's PDO or XML definition with the same index, and
        /// its entries come from the XML definitions when found. Problems go to errList with error
        /// codes. Only the SM count check blocks the commit. Extra SMs are replaced even when the
        /// method then returns false.
        /// </summary>
        public bool SetPdoSettingsFrom(Slave sourceSlave, out List<string> errList)
        {
            errList = new List<string>();
            try
            {
                List<FMMU> n = new List<FMMU>();
                bool pdoListOk = true;
                // FMMUs
                if (sourceSlave.fmmu != null)
                {
                    // A different FMMU count is reported but does not stop the copy. The loop
                    // still walks the source FMMUs by index.
                    if (sourceSlave.fmmu.Count != fmmu.Count)
                    {
                        errList.Add("Number of FMMUs is different! " + JaldeRioTestMess.SOE_ERR_ERRORCODE + " 0xC116");
                    }
                    for (int i = 0; i < sourceSlave.fmmu.Count; i++)
                    {
                        // The FMMU and SM objects are clones of this slave's own. Only their PDO
                        // lists are rebuilt from the source, so the hardware-side layout is kept.
                        FMMU f = fmmu[i].Clone();
                        List<SM> s = new List<SM>();
                        if (sourceSlave.fmmu[i].sm.Count == fmmu[i].sm.Count)
                        {
                            for (int j = 0; j < fmmu[i].sm.Count; j++)
                            {
                                SM sm = fmmu[i].sm[j].Clone();
                                List<PDO> p = new List<PDO>();
                                for (int k = 0; k < sourceSlave.fmmu[i].sm[j].pdos.Count; k++)
                                {
                                    PDO selPDO = sourceSlave.fmmu[i].sm[j].pdos[k];

                                    PDO tPDO = null;
                                    List<Entry> tEntList = new List<Entry>();
                                    // PDO lookup order is this slave's current PDOs first, then
                                    // xmlPDOList. The match is the index alone, and the definition
                                    // found is cloned.
                                    if (fmmu[i].sm[j].pdos.Find(tPdo => (tPdo.index == selPDO.index)) != null) // search in the Esi PDO list
                                    {
                                        tPDO = PDO.ClonePDO(fmmu[i].sm[j].pdos.Find(tPdo => (tPdo.index == selPDO.index)));
                                    }
                                    else if (xmlPDOList != null && xmlPDOList.Find(tPdo => (tPdo.index == selPDO.index)) != null) //search if selected PDO index is located in the xmlPDOList 
                                    {
                                        tPDO = PDO.ClonePDO(xmlPDOList.Find(tPdo => (tPdo.index == selPDO.index)));
                                    }
                                    else
                                    {
                                        // An unknown PDO index is reported as missing (0xC113) but
                                        // still taken over as a clone of the source PDO, with its
                                        // entries unchanged.
                                        tPDO = PDO.ClonePDO(selPDO);
                                        errList.Add("Missing PDO index: 0x" + selPDO.index.ToString("X4") + ", " + selPDO.name + ", " + JaldeRioTestMess.SOE_ERR_ERRORCODE + " 0xC113");
                                        p.Add(tPDO);
                                        continue;
                                    }
                                    if (tPDO != null)
                                    {
                                        foreach (Entry sourceEntry in selPDO.entries)
                                        {
                                            Entry tEntry = null;
                                            // Each source entry is looked up across all XML PDOs
                                            // by index and subindex, and the first match wins.
                                            if (xmlPDOList != null)
                                            {
                                                //check all XML entries for allowed index:subindex
                                                foreach (PDO hPdo in xmlPDOList)
                                                {
                                                    if ((tEntry = hPdo.entries.Find(xmlEntry => (xmlEntry.index == sourceEntry.index && xmlEntry.subindex == sourceEntry.subindex))) != null)
                                                    {
                                                        break;
                                                    }
                                                }
                                            }
                                            //searched entry not found in XML file.
                                            if (tEntry != null)
                                            {
                                                // A matching XML entry is used only if its bit
                                                // length equals the source's. Otherwise the entry is
                                                // dropped from the PDO and a length mismatch
                                                // (0xC114) is reported.
                                                if (tEntry.bitlen == sourceEntry.bitlen)
                                                {
                                                    tEntList.Add(Entry.CloneEntry(tEntry));
                                                }
                                                else
                                                {
                                                    errList.Add("Entry length mismatch: 0x" + tEntry.index.ToString("X4") + ":" + tEntry.subindex.ToString("X2") + ", " + JaldeRioTestMess.SOE_ERR_ERRORCODE + " 0xC114");
                                                }
                                            }
                                            else
                                            {
                                                // Entries unknown to the XML data are taken over as
                                                // copies of the source entry.
                                                tEntList.Add(Entry.CloneEntry(sourceEntry));
                                            }
                                        }
                                        tPDO.entries = tEntList;
                                        p.Add(tPDO);
                                    }

                                }
                                sm.pdos = p;
                                s.Add(sm);
                            }
                        }
                        else
                        {
                            // A different SM count for this FMMU leaves its SM list empty and
                            // marks the result as failed, so fmmu is not replaced.
                            errList.Add("Num. of SMs is different! " + JaldeRioTestMess.SOE_ERR_ERRORCODE + " 0xC117");
                            pdoListOk = false;
                        }
                        f.sm = s;
                        n.Add(f);
                    }
                }
                else
                {
                    errList.Add("FMMU list is null! " + JaldeRioTestMess.SOE_ERR_ERRORCODE + " 0xC115");
                }
                // Extra SM
                if (sourceSlave.extraSM != null)
                {
                    // Extra SMs are replaced by clones of the source's before the result is
                    // checked, so they change even when the method returns false.
                    List<SM> eSml = new List<SM>();
                    foreach (SM s in sourceSlave.extraSM)
                    {
                        eSml.Add(s.Clone());
                    }
                    extraSM = eSml;
                }
                else
                {
                    extraSM = null;
                }
                // On success the new tree replaces fmmu, and both validity flags are cleared to
                // mark the slave as changed.
                if (pdoListOk)
                {
                    fmmu = n;
                    pdoSettingValid = false;
                    savedSuccesfully = false;
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (Exception e2)
            {
                errList.Add(JaldeRioTestMess.SOE_ERR_ERRORCODE + " 0xC112 (" + e2.Message + ")");
                return false;
            }
        }

        /// <summary>
        /// Copies all six state transition timeouts from the source, creating this slave's timeout
        /// object if needed. A source without timeouts leaves them unchanged, and any exception is
        /// swallowed.
        /// </summary>
        public void SetTimeoutSettingsFrom(Slave  sourceSlave)
        {
            try
            {
                if (sourceSlave.time != null)
                {
                    if (time == null)
                    {
                        time = new TimeOuts();
                    }
                    time.PreOp = sourceSlave.time.PreOp;
                    time.SafeOp = sourceSlave.time.SafeOp;
                    time.BackInit = sourceSlave.time.BackInit;
                    time.BackSafeOp = sourceSlave.time.BackSafeOp;
                    time.Req = sourceSlave.time.Req;
                    time.Res = sourceSlave.time.Res;
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// Adopts the source's DC setting. If one of this slave's dcOpt entries equals it, that
        /// entry becomes dcConf. Otherwise a clone is stored as dcUser and used. With no options,
        /// dcConf is kept and DC sync is switched off.
        /// </summary>
        public void SetDcSettingsFrom(Slave sourceSlave)
        {
            int f = 0;
            try
            {
                if (sourceSlave.dcConf != null)
                {
                    if (dcOpt != null && dcOpt.Count > 0)
                    {
                        // f receives the index of the first equal option, or -1 when none matches.
                        if ((f = dcOpt.FindIndex(tDC => (DC.IsEqual(tDC, sourceSlave.dcConf)))) > -1)
                        {
                            dcConf = dcOpt[f];
                        }
                        else
                        {
                            dcUser = DC.Clone(sourceSlave.dcConf);
                            dcConf = dcUser;
                        }
                    }
                }
                // DC sync is enabled only when the source uses it and this slave offers at least
                // one DC option.
                dcSyncUsed = sourceSlave.dcSyncUsed && dcOpt.Count > 0;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns true when both slaves have the same number of FMMUs, every pair is equal by
        /// FMMU.IsEqual, and their extra SM lists match. A null FMMU list on either side, or any
        /// exception, gives false.
        /// </summary>
        public static bool PdoSettingIsEqual(Slave sl1, Slave sl2)
        {
            try 
            {
                
                if (sl1.fmmu != null && sl2.fmmu != null)
                {
                    if (sl1.fmmu.Count == sl2.fmmu.Count)
                    {
                        for (int i = 0; i < sl1.fmmu.Count; i++)
                        {
                            if (!FMMU.IsEqual(sl1.fmmu[i], sl2.fmmu[i]))
                            {
                                return false;
                            }
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
                // Extra SMs are compared pairwise only when both lists exist. If either is null,
                // this part is treated as equal.
                if (sl1.extraSM != null && sl2.extraSM != null)
                {
                    if (sl1.extraSM.Count == sl2.extraSM.Count)
                    {
                        for (int i = 0; i < sl1.extraSM.Count; i++)
                        {
                            if (!SM.IsEqual(sl1.extraSM[i], sl2.extraSM[i]))
                            {
                                return false;
                            }
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool MappingIsEqual(Slave sl1, Slave sl2)
        {
            try
            {
                return false;
            }
            catch
            {
                return false;
            }
        }
    }
}
