/*
 * Holds a device configuration model: clock timing settings, timeouts, vendor data, memory mapping
 * units (FMMU) that own sync managers (SM), which own PDOs made of entries, plus entry links and
 * network address settings. CalcFMMUAddr drives a top-down pass: it calls CalcSMLength on each SM,
 * which calls CalcPDOLength on each PDO, so byte lengths and entry bit offsets are rebuilt at
 * every level, and a shared ref address packs successive mapping units. GetData and SetData
 * convert to and from fixed-size little-endian byte images. Clone methods copy down this
 * hierarchy, and IsEqual compares it by entry index and subindex.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace JALDERIO
{
    /// <summary>
    /// Nine timing fields plus a name, description and a used flag; only the timing fields take
    /// part in comparison and copying.
    /// </summary>
    public class DC
    {
        public string name ;
        public string description ;
        public short assignActivate ;
        public int cycleT0 ;
        public int factorTimeT0 ;
        public int shiftT0 ;
        public int factorShTimeT0 ;
        public int cycleT1 ;
        public int factorTimeT1 ;
        public int shiftT1 ;
        public int factorShTimeT1 ;
        public bool used ;

        public DC()
        {
            this.name = "";
            this.description = "";
            assignActivate = 0;
            cycleT0 = 0;
            shiftT0 = 0;
            cycleT1 = 0;
            shiftT1 = 0;
            factorTimeT0 = 0;
            factorTimeT1 = 0;
            factorShTimeT0 = 0;
            // Unlike the other timing fields, this one starts at 1, so a fresh DC and one with
            // every field zeroed are not equal under IsEqual.
            factorShTimeT1 = 1;
            used = false;
        }
        /// <summary>
        /// Compares only the nine timing fields; name, description and used are ignored, so two DCs
        /// with different names can count as equal. Either argument being null throws.
        /// </summary>
        public static bool IsEqual(DC dc1, DC dc2)
        {
            if (dc1.assignActivate != dc2.assignActivate ||
                dc1.cycleT0 != dc2.cycleT0 ||
                dc1.factorTimeT0 != dc2.factorTimeT0 ||
                dc1.shiftT0 != dc2.shiftT0 ||
                dc1.factorShTimeT0 != dc2.factorShTimeT0 ||
                dc1.cycleT1 != dc2.cycleT1 ||
                dc1.factorTimeT1 != dc2.factorTimeT1 ||
                dc1.shiftT1 != dc2.shiftT1 ||
                dc1.factorShTimeT1 != dc2.factorShTimeT1)
                return false;
            return true;
        }
        /// <summary>
        /// Copies the same nine fields IsEqual checks; the copy keeps the constructor's empty name
        /// and description and used stays false.
        /// </summary>
        public static DC Clone(DC iDC)
        {
            DC result = new DC();
            result.assignActivate = iDC.assignActivate;
            result.cycleT0 = iDC.cycleT0;
            result.cycleT1 = iDC.cycleT1;
            result.factorShTimeT0 = iDC.factorShTimeT0;
            result.factorShTimeT1 = iDC.factorShTimeT1;
            result.factorTimeT0 = iDC.factorTimeT0;
            result.factorTimeT1 = iDC.factorTimeT1;
            result.shiftT0 = iDC.shiftT0;
            result.shiftT1 = iDC.shiftT1;
            return result;
        }

    }
    public class TimeOuts
    {
        public int PreOp;
        public int SafeOp;
        public int BackInit;
        public int BackSafeOp;
        public int Req;
        public int Res;
        public TimeOuts()
        {
            PreOp = 3000;
            SafeOp = 10000;
            BackInit = 5000;
            BackSafeOp = 10000;
            Req = 3000;
            Res = 3000;
        }
    }
    /// <summary>
    /// The constructor leaves bmp at 0 and bmpHexString empty and gives each vendor its own
    /// tNameType instance.
    /// </summary>
    public class Vendor
    {
        public uint id;
        public string name;
        public tNameType nameType;
        public int bmp;
        public string bmpHexString;
        public Vendor(string _nm, uint _id)
        {
            this.id = _id;
            this.name = _nm;
            this.bmp = 0;
            this.bmpHexString = "";
            this.nameType = new tNameType();
        }
    }
    public class FMMU
    {
        public uint logicalAddr;
        public ushort length;
        public byte logicalStartBit;
        public byte logicalEndBit;
        public ushort physStartAddr;
        public byte physStartBit;
        public byte readWriteEnable;
        public byte chEnable;
        public FMMUName name;
        public string xmlName;
        /// <summary>
        /// Sync managers mapped by this unit; CalcFMMUAddr derives length and physStartAddr from
        /// them, and IsEqual compares only this list.
        /// </summary>
        public List<SM> sm;
        public int assignedSm;
        public int assignedSu;
        public FMMU(string _nm)
        {
            this.logicalAddr = 0;
            this.length = 0;
            this.logicalStartBit = 0;
            this.logicalEndBit = 0;
            this.physStartAddr = 0;
            this.physStartBit = 0;
            this.readWriteEnable = 0;
            this.chEnable = 0;
            assignedSm = -1;
            assignedSu = -1;
            xmlName = "";
            this.SetName(_nm);
            this.sm = new List<SM>();
        }

        /// <summary>
        /// Builds the 16-byte image with multi-byte fields written least significant byte first:
        /// bytes 0-3 logicalAddr, 4-5 length, 6 and 7 the logical start and end bits, 8-9
        /// physStartAddr, 10 physStartBit, 11 readWriteEnable, 12 chEnable, 13-15 zero. For
        /// example, logicalAddr 0x00012345 gives 45 23 01 00 in bytes 0-3.
        /// </summary>
        public byte[] GetData()
        {
            byte[] data = new byte[16];

            for (int i = 0; i <= 3; i++)
                data[i] = (byte)((this.logicalAddr >> (i * 8)) & 0xFF);

            for (int i = 0; i < 2; i++)
                data[i + 4] = (byte)((this.length >> (i * 8)) & 0xFF);

            data[6] = this.logicalStartBit;
            data[7] = this.logicalEndBit;

            for (int i = 0; i < 2; i++)
                data[i + 8] = (byte)((this.physStartAddr >> (i * 8)) & 0xFF);

            data[10] = this.physStartBit;
            data[11] = this.readWriteEnable;
            data[12] = this.chEnable;
            data[13] = 0;
            data[14] = 0;
            data[15] = 0;
            return data;
        }
        /// <summary>
        /// Reads back the layout GetData writes; an array of any length other than 16 is ignored
        /// without error and leaves every field unchanged.
        /// </summary>
        public void SetData(byte[] iData)
        {
            if (iData.Length == 16)
            {
                this.logicalAddr = System.BitConverter.ToUInt32(iData, 0);
                this.length = System.BitConverter.ToUInt16(iData, 4);
                this.logicalStartBit = iData[6];
                this.logicalEndBit = iData[7];
                this.physStartAddr = System.BitConverter.ToUInt16(iData, 8);
                this.physStartBit = iData[10];
                this.readWriteEnable = iData[11];
                this.chEnable = iData[12];
            }
        }
        /// <summary>
        /// Matching is exact and case-sensitive, so "outputs" or any other text maps to NotUsed.
        /// </summary>
        public void SetName(string _nm)
        {
            switch (_nm)
            {
                case "Outputs":
                    this.name = FMMUName.Outputs;
                    break;
                case "Inputs":
                    this.name = FMMUName.Inputs;
                    break;
                default:
                    this.name = FMMUName.NotUsed;
                    break;
            }
        }
        /// <summary>
        /// Recomputes this unit from its sync managers and, when enabled, claims the next logical
        /// range from startAddr. Each SM gets the unit's byte count so far as its shift. Its bit
        /// length is rounded up to whole bytes, so 20 bits adds 2 bytes plus 1 for the 4-bit rest,
        /// giving 3. Calling it on each unit with the same ref variable packs them back to back:
        /// startAddr 0x1000 and length 3 yield logicalAddr 0x1000 and leave startAddr at 0x1003.
        /// </summary>
        public void CalcFMMUAddr(ref uint startAddr, bool enabled)
        {
            this.length = 0;
            foreach (SM lsm in sm)
            {
                // Besides returning bits, this call rewrites the SM's length, defSize and bshift
                // and every entry's bshift below it.
                uint tLength = lsm.CalcSMLength(this.length);
                // While the accumulated length is still zero the SM's address is taken outright;
                // after that the lowest address seen is kept.
                if (this.length == 0)
                    this.physStartAddr = lsm.physStartAddr;
                else if (this.physStartAddr > lsm.physStartAddr)
                    this.physStartAddr = lsm.physStartAddr;
                uint rest = tLength%8;
                this.length += (ushort)(tLength/8);
                if (rest > 0)
                    this.length +=  1;
            }
            // With no mapped bytes, the end bit and enable byte keep their earlier values.
            if (this.length > 0)
            {
                this.logicalEndBit = 7;
                if (enabled)
                    this.chEnable = 1;
                else
                    this.chEnable = 0;

            }
            // Outputs get 2 and Inputs get 1; any other name leaves readWriteEnable as it was.
            if (this.name == FMMUName.Outputs)
                this.readWriteEnable = 2;
            if (this.name == FMMUName.Inputs)
                this.readWriteEnable = 1;

                // A disabled unit neither moves startAddr nor updates logicalAddr, so it takes up
                // no logical space.
                if (enabled)
                {
                    this.logicalAddr = startAddr;
                    startAddr += this.length;
                }
               
            
            this.logicalStartBit = 0;
            this.physStartBit = 0;
        }
        /// <summary>
        /// Deep-copies the SM list, but xmlName, assignedSm and assignedSu fall back to the
        /// constructor's "", -1 and -1. Any exception, such as a null sm list, yields null instead
        /// of a partial copy.
        /// </summary>
        public FMMU Clone()
        {
            try
            {
                FMMU result = new FMMU("");
                result.logicalAddr = this.logicalAddr;
                result.length = this.length;
                result.logicalStartBit = this.logicalStartBit;
                result.logicalEndBit = this.logicalEndBit;
                result.physStartAddr = this.physStartAddr;
                result.physStartBit = this.physStartBit;
                result.readWriteEnable = this.readWriteEnable;
                result.chEnable = this.chEnable;
                result.name = this.name;
                List<SM> cSm = new List<SM>();
                foreach (SM lsm in this.sm)
                {
                    cSm.Add(lsm.Clone());
                }
                result.sm = cSm;
                return result;
            }
            catch { return null; }
        }
      /// <summary>
      /// Equal here means the same number of SMs and, position by position, SMs whose PDOs match;
      /// addresses, lengths and flags are not compared. Any exception, including a null argument,
      /// gives false.
      /// </summary>
      public static bool IsEqual(FMMU fmmu1, FMMU fmmu2)
        {
            try
            {
                if (fmmu1.sm.Count == fmmu2.sm.Count)
                {
                    for(int i = 0; i < fmmu1.sm.Count; i++)
                    {
                        if (!SM.IsEqual(fmmu1.sm[i], fmmu2.sm[i]))
                            return false;
                    }
                }
                else
                    return false;
                return true;
            }
            catch { return false; }
        }
    }
    public class SM
    {
        public ushort physStartAddr;
        /// <summary>
        /// Length in bits, not bytes; GetData and CalcSMLength round it up to bytes.
        /// </summary>
        public uint length;
        public ushort defSize;
        public byte controlByte;
        public byte chEnable;
        public FMMUName name;
        public List<PDO> pdos;
        public int smid;
        /// <summary>
        /// Set by CalcSMLength to the owning FMMU's byte count at the time this SM was processed.
        /// </summary>
        public uint bshift;
        public int fmmuId;
        public bool virtualSm;
        public bool opOnly;
        public string xmlName;
        public SM(string _nm, ushort _pStart, int _smid)
        {
            this.physStartAddr = _pStart;
            this.SetName(_nm);
            this.length = 0;
            this.controlByte = 0;
            this.chEnable = 0;
            smid = _smid;
            bshift = 0;
            pdos = new List<PDO>();
            fmmuId = -1;
            virtualSm = false;
            opOnly = false;
            xmlName = "";
        }

        /// <summary>
        /// Builds an 8-byte image: bytes 0-1 physStartAddr least significant first, 2-3 a size, 4
        /// controlByte, 6 chEnable, 5 and 7 zero. Mailbox SMs report defSize as the size; all
        /// others report length rounded up from bits to bytes, so 20 bits becomes 3.
        /// </summary>
        public byte[] GetData()
        {
            byte[] data = new byte[8];

            for (int i = 0; i < 2; i++)
                data[i] = (byte)((this.physStartAddr >> (i * 8)) & 0xFF);
            if ((name == FMMUName.MBoxIn) || (name == FMMUName.MBoxOut))
            {
                for (int i = 0; i < 2; i++)
                    data[i + 2] = (byte)((this.defSize >> (i * 8)) & 0xFF);
            }
            else
            {
                ushort tlength = (ushort)(this.length / 8);
                if ((this.length % 8) > 0)
                    tlength +=  1;
                for (int i = 0; i < 2; i++)
                    data[i + 2] = (byte)((tlength >> (i * 8)) & 0xFF);
            }
            data[4] = this.controlByte;
            data[5] = 0;
            data[6] = this.chEnable;
            data[7] = 0;
            return data;
        }
        /// <summary>
        /// Same exact, case-sensitive matching as FMMU.SetName, adding the two mailbox names;
        /// anything else becomes NotUsed.
        /// </summary>
        public void SetName(string _nm)
        {
            switch (_nm)
            {
                case "Outputs":
                    this.name = FMMUName.Outputs;
                    break;
                case "Inputs":
                    this.name = FMMUName.Inputs;
                    break;
                case "MBoxOut":
                    this.name = FMMUName.MBoxOut;
                    break;
                case "MBoxIn":
                    this.name = FMMUName.MBoxIn;
                    break;
                default:
                    this.name = FMMUName.NotUsed;
                    break;
            }
        }
        /// <summary>
        /// Sums PDO lengths in bits, passing each PDO the bits already counted so its entries get
        /// offsets from the SM's start. For PDOs of 8 and 12 bits, entries of the second start at 8
        /// and the total is 20, giving defSize 3. For mailbox SMs this overwrites defSize too.
        /// </summary>
        public uint CalcSMLength(ushort fmmuShift)
        {
            this.length = 0;
            this.bshift = fmmuShift;
            foreach (PDO pdo in this.pdos)
            {
                this.length += pdo.CalcPDOLength(length);
            }
            this.defSize = (ushort)(length / 8);
            if ((length % 8) > 0)
                this.defSize +=  1;
            return length;
        }
        /// <summary>
        /// Copies core fields and deep-copies PDOs; virtualSm, opOnly and xmlName come back as
        /// false, false and "" from the constructor. Any exception yields null.
        /// </summary>
        public SM Clone()
        {
            try
            {
                SM result = new SM("", 0, 0);
                result.physStartAddr = this.physStartAddr;
                result.controlByte = this.controlByte;
                result.chEnable = this.chEnable;
                result.defSize = this.defSize;
                result.smid = this.smid;
                result.name = this.name;
                result.length = this.length;
                result.bshift = this.bshift;
                result.fmmuId = this.fmmuId;
                List<PDO> tPdos = new List<PDO>();
                foreach (PDO pdo in this.pdos)
                {
                    tPdos.Add(PDO.ClonePDO(pdo));
                }
                result.pdos = tPdos;
                return result;
            }
            catch { return null; }
        }
        /// <summary>
        /// Compares only the PDO lists, by count and then position by position with PDO.IsEqual;
        /// any exception gives false.
        /// </summary>
        public static bool IsEqual(SM sm1, SM sm2)
        {
            try
            {
                if (sm1.pdos.Count == sm2.pdos.Count)
                {
                    for (int i = 0; i < sm1.pdos.Count; i++)
                    {
                        if (!PDO.IsEqual(sm1.pdos[i], sm2.pdos[i]))
                            return false;
                    }
                }
                else
                    return false;
                return true;
            }
            catch { return false; }
        }

    }
    public class SU
    {
        public string name;
        public bool SeparateSu;
        public bool SeparateFrame;
        public bool DependOnInputState;
        public bool FrameRepeatSupport;

        public SU()
        {
            name = "";
            SeparateSu = false;
            SeparateFrame = false;
            DependOnInputState = false;
            FrameRepeatSupport = false;
        }
    }

    public class Entry
    {
        public uint index;
        public uint subindex;
        public uint bitlen;
        public string name;
        public tNameType nameType;
        public string dataType;
        public uint bshift;
        /// <summary>
        /// Starts at -1 and is copied by CloneEntry; this class does not otherwise use it.
        /// </summary>
        public int idxAddr;
        public int typeIdx;
        public SlType type;
        public bool fix;
        public int SafetyConnNumber;
        public bool DependOnSlot;
        public bool DependOnSlotGroup;
        public Entry(string _nm, uint _ind, uint _sind, uint _blen, SlType _type)
        {
            this.index = _ind;
            this.subindex = _sind;
            this.bitlen = _blen;
            this.name = _nm;
            this.bshift = 0;
            this.idxAddr = -1;
            this.typeIdx = -1;
            dataType = "";
            this.type = _type;
            fix = false;
            this.nameType = new tNameType();
        }
        /// <summary>
        /// Formats index in hex and subindex and bit length in decimal, e.g. index 0x6000, subindex
        /// 1, 8 bits, name "Status" gives "x6000:1 8bit Status ".
        /// </summary>
        public string GetSData()
        {
            return ("x" + this.index.ToString("X") + ":" + this.subindex.ToString() + " " + this.bitlen.ToString() + "bit" + " " + this.name + " ");
        }

        /// <summary>
        /// Matches on index, subindex and bit length only; a null argument is caught and gives
        /// false.
        /// </summary>
        public bool Equal(Entry en)
        {
            try
            {
                if (en.index != this.index)
                    return false;
                if (en.subindex != this.subindex)
                    return false;
                if (en.bitlen != this.bitlen)
                    return false;
                return true;
            }
            catch { return false; }
        }
        /// <summary>
        /// Copies every field, giving the clone its own tNameType through that type's Clone.
        /// </summary>
        public static Entry CloneEntry(Entry rEntry)
        {
            Entry result = new Entry(rEntry.name, rEntry.index, rEntry.subindex, rEntry.bitlen, rEntry.type);
            result.nameType = rEntry.nameType.Clone();
            result.dataType = rEntry.dataType;
            result.bshift = rEntry.bshift;
            result.idxAddr = rEntry.idxAddr;
            result.typeIdx = rEntry.typeIdx;
            result.type = rEntry.type;
            result.fix = rEntry.fix;
            result.SafetyConnNumber = rEntry.SafetyConnNumber;
            result.DependOnSlot = rEntry.DependOnSlot;
            result.DependOnSlotGroup = rEntry.DependOnSlotGroup;

            return result;
        }

    }
    public class PDO
    {
        public bool input;
        public string name;
        public tNameType nameType;
        public uint index;
        public int sm;
        public bool fix;
        public bool mandatory;
        public List<uint> excludedPDOs;
        public List<uint> excludedSMs;
        public List<Entry> entries;
        public bool virtualPdo;
        public bool overWrittenByModule;
        public bool SRA_Parameter;
        public string SafetyPdoType;
        public int SafetyConnNumber;
        public bool DependsOnSlot;
        public bool DependsOnSlotGroup;

        public PDO(bool _inp, string _nm, uint _ind)
        {
            this.input = _inp;
            this.name = _nm;
            this.index = _ind;
            this.sm = -1;
            this.fix = false;
            this.mandatory = false;
            this.entries = new List<Entry>();
            this.excludedPDOs = new List<uint>();
            this.excludedSMs = new List<uint>();
            this.virtualPdo = false;
            this.overWrittenByModule = false;
            this.nameType = new tNameType();
        }
        public string GetSData()
        {
            return ("x" + this.index.ToString("X") + " " + this.name + " ");
        }
        /// <summary>
        /// Takes enList as the new entry layout. Entries also in the current list (same index,
        /// subindex and bit length) are swapped back to the existing objects so their other
        /// settings survive. Bit offsets are then renumbered from zero in list order. A fixed PDO
        /// rejects a list of a different length, and an exception such as a null list returns
        /// false.
        /// </summary>
        public bool ChangeConfiguration(List<Entry> enList)
        {
            try
            {
                if (this.fix && enList.Count != entries.Count)
                    return false;

                foreach (Entry en in this.entries)
                {
                    int idx = 0;
                    foreach (Entry etn in enList)
                    {
                        // Only the first match in enList is replaced, so a duplicate later in the
                        // list stays as the caller's object.
                        if (etn.Equal(en))
                        {
                            enList[idx] = en;
                            break;
                        }
                        idx++;
                    }

                }
                // Offsets run consecutively: bit lengths 8, 16 and 1 get bshift 0, 8 and 24.
                uint shift = 0;
                foreach (Entry en in enList)
                {
                    en.bshift = shift;
                    shift += en.bitlen;
                }
                // Stores the caller's list object itself, already modified in place above, so
                // later changes through either reference affect both.
                this.entries = enList;
                return true;
            }
            catch { return false; }
        }
        /// <summary>
        /// Assigns each entry bshift = smbShift + bits of earlier entries and returns the PDO's
        /// total bits; entries 8 and 4 bits long with smbShift 16 get 16 and 24 and return 12.
        /// </summary>
        public uint CalcPDOLength(uint smbShift)
        {
            uint plenght = 0;
            foreach (Entry en in this.entries)
            {
                en.bshift = smbShift + plenght;
                plenght += en.bitlen;
            }
            return plenght;
        }

        /// <summary>
        /// Same total as the overload above but leaves every entry's bshift untouched.
        /// </summary>
        public uint CalcPDOLength()
        {
            uint plenght = 0;
            foreach (Entry en in this.entries)
            {
                plenght += en.bitlen;
            }
            return plenght;
        }
        /// <summary>
        /// Deep copy: entries are cloned one by one and the exclusion lists get fresh lists. A null
        /// source list leaves the clone's list empty.
        /// </summary>
        public static PDO ClonePDO(PDO rPDO)
        {
            PDO result = new PDO(rPDO.input, rPDO.name, rPDO.index);
            result.sm = rPDO.sm;
            result.fix = rPDO.fix;
            result.mandatory = rPDO.mandatory;
            result.virtualPdo = rPDO.virtualPdo;
            result.nameType = rPDO.nameType.Clone();
            result.overWrittenByModule = rPDO.overWrittenByModule;
            result.SafetyPdoType = rPDO.SafetyPdoType;
            result.SafetyConnNumber = rPDO.SafetyConnNumber;
            result.SRA_Parameter = rPDO.SRA_Parameter;
            result.DependsOnSlot = rPDO.DependsOnSlot;
            result.DependsOnSlotGroup = rPDO.DependsOnSlotGroup;
            if (rPDO.excludedPDOs != null)
            {
                foreach (uint u in rPDO.excludedPDOs)
                {
                    // Each value passes through a ushort cast, so only the low 16 bits survive;
                    // 0x11A00 would be stored as 0x1A00.
                    ushort idx = (ushort)u;
                    result.excludedPDOs.Add(idx);
                }
            }
            if (rPDO.excludedSMs != null)
            {
                foreach (uint u in rPDO.excludedSMs)
                {
                    ushort idx = (ushort)u;
                    result.excludedSMs.Add(idx);
                }
            }

            if (rPDO.entries != null)
            {

                foreach (Entry en in rPDO.entries)
                {
                    result.entries.Add(Entry.CloneEntry(en));
                }
            }

            return result;
        }
        /// <summary>
        /// Compares entries position by position on index and subindex only, so entries that differ
        /// only in bit length still count as equal, unlike Entry.Equal. A different count or any
        /// exception gives false.
        /// </summary>
        public static bool IsEqual(PDO pdo1, PDO pdo2)
        {
            try
            {
                if (pdo1.entries.Count == pdo2.entries.Count)
                {
                    for (int i = 0; i < pdo1.entries.Count; i++)
                    {
                        if ((pdo1.entries[i].index != pdo2.entries[i].index) ||
                            (pdo1.entries[i].subindex != pdo2.entries[i].subindex))
                            return false;
                    }
                }
                else
                    return false;
                return true;
            }
            catch { return false; }
        }
    }
    public class tEntConnect
    {
        public uint entryIndex;
        public byte entrySubindex;
        public byte entryIndexGroup;
        public SlType type;
        public ushort targetOffs;
        public uint bitLen;
        public ushort sourceOffs;
        public NCDataGroupElement selectedEl;
        public bool continous;
        public bool used;
        public bool input;
        /// <summary>
        /// Copies every field and clones selectedEl, so selectedEl must be non-null before calling.
        /// </summary>
        public tEntConnect Clone()
        {
            tEntConnect result = new tEntConnect();
            result.entryIndex = this.entryIndex;
            result.entrySubindex = this.entrySubindex;
            result.entryIndexGroup = this.entryIndexGroup;
            result.type = this.type;
            result.targetOffs = this.targetOffs;
            result.bitLen = this.bitLen;
            result.sourceOffs = this.sourceOffs;
            result.selectedEl = this.selectedEl.Clone();
            result.continous = this.continous;
            result.used = this.used;
            result.input = this.input;
            return result;
        }
    }

    public class tEoEdata
    {
        /// <summary>
        /// Address values are stored as IPAddress objects and stay null until set through SetIP or
        /// ConvertToIp.
        /// </summary>
        System.Net.IPAddress _gateway;
        System.Net.IPAddress _addr;
        System.Net.IPAddress _mask;
        string _dnsName;
        string _MAC;
        byte _ippar;
        public tEoEdata()
        {

        }
        /// <summary>
        /// Only 1 and 0x3F are accepted; other values are dropped without error, and the value
        /// stays 0 until one is set.
        /// </summary>
        public byte IPpar
        {
            set
            {
                if ((value == 1) || (value == 0x3F))
                    _ippar = value;
            }
            get
            {
                return _ippar;
            }
        }
        /// <summary>
        /// Indexes 0 to 4 select MAC, address, mask, gateway and DNS name. An unset address or
        /// unknown index returns "-", while MAC and DNS name are returned as stored and may be
        /// null.
        /// </summary>
        public string GetIP(int idx)
        {
            switch (idx)
            {
                case 0:
                    return _MAC;

                case 1:
                    if (_addr != null)
                        return _addr.ToString();
                    break;
                case 2:
                    if (_mask != null)
                        return _mask.ToString();
                    break;
                case 3:
                    if (_gateway != null)
                        return _gateway.ToString();
                    break;
                case 4:
                    return _dnsName;
            }
            return "-";

        }
        /// <summary>
        /// Uses the same indexes as GetIP. The three address slots return TryParse's result, and
        /// since TryParse sets its out argument to null on failure, bad text clears the stored
        /// address. The DNS name has spaces replaced by underscores, and an unknown index returns
        /// false.
        /// </summary>
        public bool SetIP(string iValue, int idx)
        {
            switch (idx)
            {
                case 0:
                    _MAC = iValue;
                    return true;
                case 1:
                    {
                        return System.Net.IPAddress.TryParse(iValue, out _addr);
                    }
                case 2:
                    {
                        return System.Net.IPAddress.TryParse(iValue, out _mask);
                    }
                case 3:
                    {
                        return System.Net.IPAddress.TryParse(iValue, out _gateway);
                    }
                case 4:
                    {
                        _dnsName = iValue.Replace(' ', '_');
                        return true;
                    }
            }
            return false;
        }

        /// <summary>
        /// Reads four bytes at istartIdx into the address, mask or gateway. The bytes are reversed
        /// and read as a UInt32, which IPAddress takes with its lowest byte as the first octet, so
        /// on a little-endian machine the source holds the last octet first: 01 00 A8 C0 gives
        /// 192.168.0.1. It returns 0 on success, 101 for an unknown idx and 103 if the copy or
        /// construction throws, for example with fewer than four bytes left.
        /// </summary>
        public byte ConvertToIp(byte[] idata, int istartIdx, int idx)
        {
            byte result = 100;
            try
            {
                byte[] b = new byte[4];

                System.Array.Copy(idata, istartIdx, b, 0, 4);
                System.Array.Reverse(b);
                long sum = System.BitConverter.ToUInt32(b, 0);
                result = 0;

                if (idx == 1)
                    _addr = new System.Net.IPAddress(sum);
                else if (idx == 2)
                    _mask = new System.Net.IPAddress(sum);
                else if (idx == 3)
                    _gateway = new System.Net.IPAddress(sum);
                else
                    result = 101;
            }
            catch
            {
                result = 103;
            }
            return result;
        }
        public byte[] ConvertToByteAr(int idx)
        {
            byte[] result = new byte[4];
            try
            {
                if (idx == 1 && _addr != null)
                    result = _addr.GetAddressBytes();
                else if (idx == 2 && _mask != null)
                    result = _mask.GetAddressBytes();
                else if (idx == 3 && _gateway != null)
                    result = _gateway.GetAddressBytes();
                System.Array.Reverse(result);
            }
            catch
            {

            }
            return result;
        }
        /// <summary>
        /// Decodes at most 32 bytes as UTF-8; any zero bytes in that range become '\0' characters
        /// in the string. Out-of-range arguments are caught and return an empty string.
        /// </summary>
        public string ConvertToStr(byte[] idata, int startIdx, int length)
        {
            string result = "";
            try
            {
                if (length > 32)
                    length = 32;
                result = System.Text.Encoding.UTF8.GetString(idata, startIdx, length);
            }
            catch
            {

            }
            return result;
        }
        /// <summary>
        /// Encodes the DNS name set through SetIP index 4; if none was set, GetBytes receives null
        /// and throws.
        /// </summary>
        public byte[] GetName()
        {
            return System.Text.Encoding.UTF8.GetBytes(_dnsName);
        }

    }
}
