/*
 * Models the dictionary description of one object and its subindex entries, built up from raw
 * response byte blocks and text typed by the user. tCoESDO.SetObjectDescr reads the object header
 * and creates one tCoEEntry per subindex. SetEntryDescr hands each entry its own description
 * block, which sets type, bit length, access bits and the optional default, minimum and maximum.
 * Read values arrive through SetSDOReq, and ConvertValue/SetNewValue turn user text into bytes
 * held in a separate SetValue slot. Each object and entry carries InfoState flags that callers
 * read and write through GetComState, SetComState and SetComError to follow each request. tCoEData
 * holds the byte arrays, tCoEObjAccess decodes the access word, and tCoEEnum maps numbers to
 * display texts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace JALDERIO
{
    /// <summary>
    /// Maps numeric values to display texts for one index, kept sorted by value, and reports when
    /// the list is complete. Set MaxEnumNb before the first AddEnum: while it is still 0, adding
    /// subindex 0 already marks the list ready.
    /// </summary>
    public class tCoEEnum
    {
        private ushort index;
        private SortedList<uint, string> enumList;
        private InfoState valueState;
        private byte maxEnumNb;

        public tCoEEnum(ushort iIndex)
        {
            index = iIndex;
            enumList = new SortedList<uint, string>();
            maxEnumNb = 0x00;
            valueState = InfoState.Init;
        }

        public void AddEnum(uint iValue, string iText, byte iSubIndex)
        {
            // Duplicate values keep the text added first; any later text for the same value is
            // dropped without notice.
            if (!enumList.ContainsKey(iValue))
            {
                enumList.Add(iValue, iText);
            }
            // Readiness depends on the subindex number and not on how many items were added. With
            // MaxEnumNb 3, adding subindex 3 sets Rdy even if subindexes 1 and 2 never arrived.
            if (iSubIndex == maxEnumNb)
            {
                valueState = InfoState.Rdy;
            }
        }

        public byte MaxEnumNb
        {
            set { maxEnumNb = value; }
            get { return maxEnumNb; }
        }
  
        public InfoState ValueState
        {
            set 
            {
                valueState = value;
            }
            get
            {
                return valueState;
            }
        }

        /// <summary>
        /// Unknown values give an empty string, never null, so callers can show the result
        /// directly.
        /// </summary>
        public string GetEnumTxt(uint iValue)
        {
            string text = "";
            if (enumList.ContainsKey(iValue))
            {
                text = enumList[iValue];
            }
            return text;
        }

        /// <summary>
        /// Returns the internal list itself, so changes made by the caller change this object.
        /// </summary>
        public SortedList<uint, string> ValueList()
        {
            return enumList;
        }
    }

    /// <summary>
    /// Holds up to five byte arrays for one entry (current value, default, min, max and a value
    /// waiting to be written), all sized from one nominal byte length.
    /// </summary>
    public class tCoEData
    {
        public enum dataSw
        {
            Value = 0x00,
            Default = 0x01,
            Min = 0x02,
            Max = 0x03,
            SetValue = 0x04
        }

        /// <summary>
        /// A missing key means the slot was never filled. A key holding null means ClearValue
        /// emptied it. Data returns null in both cases.
        /// </summary>
        private SortedList<dataSw, byte[]> dList;
        private ushort length;
        private bool varLength;

        public tCoEData(ushort iLen)
        {
            length = iLen;
            varLength = false;
            dList = new SortedList<dataSw, byte[]>();
        }

        /// <summary>
        /// With iVarLength true, SetData also accepts data longer than the nominal length, which
        /// string-like entries need.
        /// </summary>
        public tCoEData(ushort iLen, bool iVarLength)
        {
            length = iLen;
            varLength = iVarLength;
            dList = new SortedList<dataSw, byte[]>();
        }

        /// <summary>
        /// Data no longer than the nominal length is copied into a zero-filled array of exactly
        /// that length. Example: length 4 and two bytes 0x12, 0x34 store 0x12 0x34 0x00 0x00.
        /// Longer data is stored at its own size only for variable-length stores; otherwise the
        /// call returns false and the slot keeps its old content. A source range past the end of
        /// iData throws inside the try, so the result is false and the slot is unchanged.
        /// </summary>
        public Boolean SetData(byte[] iData, int iStartIdx, ushort iLen, dataSw iSw)
        {
            byte[] inData;

            try
            {
                if (iLen <= length)
                {
                    inData = new byte[length];
                    Array.Clear(inData, 0, inData.Length);
                    Array.Copy(iData, iStartIdx, inData, 0, iLen);
                }
                else if (varLength)
                {
                    inData = new byte[iLen];
                    Array.Clear(inData, 0, inData.Length);
                    Array.Copy(iData, iStartIdx, inData, 0, iLen);
                }
                else
                {
                    return false;
                }

                // An existing slot is replaced, not merged, so each new read overwrites the
                // previous value completely.
                if (dList.ContainsKey(iSw))
                {
                    dList[iSw] = inData;
                }
                else
                {
                    dList.Add(iSw, inData);
                }
               
                return true;
            }
            catch
            {
                return false;
            }
        }

        public ushort Len
        {
            get { return length; }
        }

        /// <summary>
        /// Gives back the stored array itself, so a caller that edits the bytes edits what this
        /// object holds.
        /// </summary>
        public byte[] Data(dataSw iSw)
        {
            byte[] outData;

            if (dList.ContainsKey(iSw))
            {
                try
                {
                    outData = dList[iSw];
                }
                catch
                {
                    outData = null;
                }
            }
            else
            {
                outData = null;
            }

            return outData;
        }

        /// <summary>
        /// Keeps the key and stores null, so a later Data call returns null rather than stale
        /// bytes. Slots that were never set are left alone.
        /// </summary>
        public void ClearValue(dataSw iSw)
        {
            if (dList.ContainsKey(iSw))
            {
                dList[iSw] = null;
            }
        }
    }

    /// <summary>
    /// One dictionary object: index, header fields from the object description, the name, and its
    /// entries keyed by subindex. infReqState follows the request for the object description, and
    /// each entry follows its own requests.
    /// </summary>
    public class tCoESDO
    {
        /// <summary>
        /// Each value is a bit position in the 16-bit access word, not a mask. tCoEObjAccess shifts
        /// 1 left by it to test the bit.
        /// </summary>
        public enum AccessFlag
        {
            ReadPreOp = 0x00, //Bit 0
            ReadSafeOp = 0x01, //Bit 1
            ReadOp = 0x02, //Bit 2
            WritePreOp = 0x03, //Bit 3
            WriteSafeOp = 0x04, //Bit 4
            WriteOp = 0x05, //Bit 5
            MapRx = 0x06, //Bit 6
            MapTx = 0x07, //Bit 7
            Backup = 0x08, //Bit 8
            Setting = 0x09 //Bit 9
        }

        public enum ObjectCode
        {
            Domain = 0x00000002,
            DefType = 0x00000005,
            DefStruct = 0x00000006,
            Var = 0x00000007,
            Array = 0x00000008,
            Record = 0x00000009
        }

        private ushort index;
        private ObjectCode objectCode;
        private byte maxSubIndex;
        private ushort dataType;
        /// <summary>
        /// After SetObjectDescr the keys run from 0 to maxSubIndex. SetEntryDescr can still add
        /// keys outside that range.
        /// </summary>
        private SortedList<byte, tCoEEntry> entries; 
        private String name;
        private InfoState infReqState;

        public tCoESDO(ushort iIndex)
        {
            index = iIndex;
            maxSubIndex = 0x00;
            dataType = 0x0000;
            objectCode = 0;
            name = "";
            infReqState = InfoState.Init;
            entries = new SortedList<byte, tCoEEntry>();
        }

        /// <summary>
        /// Expects, in order: two bytes of data type, one byte max subindex, one byte object code,
        /// then iLen minus 4 bytes of name. Example: iLen 8 gives a four-character name taken from
        /// the bytes after the object code. Each field that cannot be read falls back to zero or an
        /// empty string, and parsing moves on to the next field.
        /// </summary>
        public void SetObjectDescr(byte[] iData, int iStartIdx, ushort iLen)
        {
            try
            {
                // A block shorter than four bytes clears the header fields and the index. It
                // leaves entries and infReqState untouched.
                if (iLen >= 0x04)
                {
                    try
                    {
                        dataType = BitConverter.ToUInt16(iData, iStartIdx);
                    }
                    catch
                    {
                        dataType = 0x0000;
                    }
                    iStartIdx += 2;
                    try
                    {
                        maxSubIndex = iData[iStartIdx];
                    }
                    catch
                    {
                        maxSubIndex = 0x00;
                    }
                    // Creates any missing entry from 0 to maxSubIndex. If the list already holds
                    // more entries than maxSubIndex + 1, the loop jumps to its end and the trim
                    // below removes the extra ones.
                    for (int i = 0x00; i <= maxSubIndex; i++)
                    {
                        try
                        {
                            if (entries.Count <= maxSubIndex + 1)
                            {
                                if (!entries.ContainsKey((byte)i))
                                {
                                    entries.Add((byte)i, new tCoEEntry((byte)i));
                                }
                            }
                            else
                            {
                                i = maxSubIndex;
                            }
                        }
                        catch
                        { }
                    }
                    // The list is sorted by key, so trimming from the end drops the highest
                    // subindexes first. Example: entries 0..4 and a new maxSubIndex of 2 leave
                    // 0..2.
                    while (entries.Count > maxSubIndex + 1)
                    {
                        entries.RemoveAt(entries.Count - 1);
                    }
                    iStartIdx++;
                    try
                    {
                        // The byte is cast without checking it against the ObjectCode members, so
                        // undefined codes pass through as plain numbers.
                        objectCode = (ObjectCode)iData[iStartIdx];
                    }
                    catch
                    {
                        objectCode = 0x00;
                    }
                    iStartIdx++;
                    if (iLen > 0x04)
                    {
                        try
                        {
                            char readChar;
                            name = "";
                            // iStartIdx has already moved four bytes forward, so the bound stops
                            // at original start + iLen. Each byte becomes a char with the same
                            // code, and control characters are left out.
                            for (int i = iStartIdx; i < (iStartIdx + iLen - 0x04); i++)
                            {
                                readChar = Convert.ToChar(iData[i]);
                                if (!Char.IsControl(readChar))
                                {
                                    name += readChar.ToString();
                                }
                            }
                        }
                        catch
                        {
                            name = "";
                        }
                    }
                    // The state becomes Rdy even when some fields fell back to zero through the
                    // catches above.
                    infReqState = InfoState.Rdy;
                }
                else
                {
                    index = 0x0000;
                    maxSubIndex = 0x00;
                    dataType = 0x0000;
                    objectCode = 0x00;
                    name = "";
                }
            }
            catch
            {
                // Any other exception ends parsing silently. Fields set before the exception keep
                // their new values.
                iStartIdx = iStartIdx;
            }
        }

        /// <summary>
        /// The first byte selects the subindex and the rest goes to that entry, which gets the
        /// unchanged iLen. An unknown subindex gets a new entry, even one above maxSubIndex. Blocks
        /// of one byte or less, and any exception, are ignored.
        /// </summary>
        public void SetEntryDescr(byte[] iData, int iStartIdx, ushort iLen)
        {
            byte subIndex = 0x00; 
            try
            {
                if (iLen > 0x01)
                {
                    subIndex = iData[iStartIdx];
                    iStartIdx++;
                    if (entries.ContainsKey(subIndex))
                    {
                        entries[subIndex].SetEntryDescr(iData, iStartIdx, iLen);            
                    }
                    else
                    {
                        tCoEEntry entry = new tCoEEntry(subIndex);
                        entry.SetEntryDescr(iData, iStartIdx, iLen);
                        entries.Add(subIndex, entry);
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Only plain single-entry responses are stored, into the entry's Value slot.
        /// Complete-access data and unknown subindexes are ignored.
        /// </summary>
        public void SetSDOReq(byte[] iData, int iStartIdx, ushort iLen, byte iSubInd, Boolean iCompAcc)
        {
            if (!iCompAcc)
            {
                if (entries.ContainsKey(iSubInd))
                {
                    entries[iSubInd].SetValue(iData, iStartIdx, iLen, false);
                }
            }
        }

        public byte MaxSubIndexes
        {
            get { return maxSubIndex; }
        }

        /// <summary>
        /// Changes only the number. Entries are not added or removed until SetObjectDescr runs
        /// again.
        /// </summary>
        public byte SetMaxSubIndex
        {
            set { maxSubIndex = value; }
        }

        public ushort Index
        {
            get { return index; }
        }

        /// <summary>
        /// Needs both the object description and the description of entry 0 to be Rdy, then returns
        /// the first byte of entry 0's read value. Example: value 0x03 gives actSubInd 3. If entry
        /// 0 has not been read yet, EntryData returns null, the indexing throws, and the result is
        /// false.
        /// </summary>
        public Boolean ActSubIndexes(ref ushort actSubInd)
        {
            try 
            {
                if ((GetComState(0x00, InfoSelect.OD) == InfoState.Rdy) &&
                    (GetComState(0x00, InfoSelect.ED) == InfoState.Rdy))
                {
                    actSubInd = EntryData(0x00, tCoEData.dataSw.Value)[0];
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false; 
            }
        }

        /// <summary>
        /// The subindex is added only for objects with subindexes and only when that entry exists.
        /// Example: index 0x1C12 with subindex 1 gives "1C12:01"; with maxSubIndex 0 it stays
        /// "1C12".
        /// </summary>
        public String IndexString(byte iSubIndex)
        {
            String txt = this.index.ToString("X4");
            if ((maxSubIndex > 0x00) && entries.ContainsKey(iSubIndex))
            {
                txt += (":" + iSubIndex.ToString("X2"));
            }
            return txt;
        }

        public String ObjIndexString
        {
            get { return index.ToString("X4"); }
        }

        public String SDOName(byte iSubIndex)
        {
            // Subindex 0 always gives the object name, never the description of entry 0.
            if (iSubIndex == 0x00)
            {
                return name;
            }

            if (entries.ContainsKey(iSubIndex))
            {
                return entries[iSubIndex].Description;
            }
            else
            {
                return "";
            }
        }

        public String ObjName
        {
            get { return name; }
        }

        public ushort SDOEntryType(byte iSubIndex)
        {
            if (entries.ContainsKey(iSubIndex))
            {
                return entries[iSubIndex].DataType;
            }
            else
            {
                return 0x0000;
            }
        }
    
        public Byte[] EntryData(byte iSubIndex, tCoEData.dataSw iSw)
        {
            if (entries.ContainsKey(iSubIndex))
            {
                return entries[iSubIndex].GetValue(iSw);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// OD returns the object state whatever the subindex. The NotExist selector always answers
        /// NotExist. The remaining selectors read the entry, and a missing entry also gives
        /// NotExist.
        /// </summary>
        public InfoState GetComState(byte iSubIndex, InfoSelect iInfSel)
        {
            if (iInfSel == InfoSelect.OD)
            {
                return infReqState;
            }
            else if (iInfSel == InfoSelect.NotExist)
            {
                return InfoState.NotExist;
            }
            else if (entries.ContainsKey(iSubIndex))
            {
                if (iInfSel == InfoSelect.ED)
                {
                    return entries[iSubIndex].InfoReqState;
                }
                else if (iInfSel == InfoSelect.Value)
                {
                    return entries[iSubIndex].ValueState;
                }
                else if (iInfSel == InfoSelect.SetValue)
                {
                    return entries[iSubIndex].SetValueState;
                }
                else
                {
                    return InfoState.NotExist;
                }
            }
            else
            {
                return InfoState.NotExist;
            }
        }

        /// <summary>
        /// A missing entry, or the NotExist selector, makes this a no-op. Only OD works without an
        /// entry.
        /// </summary>
        public void SetComState(byte iSubIndex, InfoSelect iInfSel, InfoState iState)
        {
            if (iInfSel != InfoSelect.NotExist)
            {
                if (iInfSel == InfoSelect.OD)
                {
                    infReqState = iState;
                }
                else if (entries.ContainsKey(iSubIndex))
                {
                    if (iInfSel == InfoSelect.ED)
                    {
                        entries[iSubIndex].InfoReqState = iState;
                    }
                    else if (iInfSel == InfoSelect.Value)
                    {
                        entries[iSubIndex].ValueState = iState;
                    }
                    else if (iInfSel == InfoSelect.SetValue)
                    {
                        entries[iSubIndex].SetValueState = iState;
                    }
                }
            }
        }

        /// <summary>
        /// The three listed abort codes mean the item is absent, so they give NotExist; every other
        /// code gives Err. Example: 0x06020000 on the Value selector sets NotExist. The SetValue
        /// selector is always set to Err, whatever the code.
        /// </summary>
        public void SetComError(byte iSubIndex, InfoSelect iInfSel, UInt32 errVal)
        {
            InfoState state = InfoState.Err;

            if ((errVal == 0x06090011) || //Subindex does not exist
                (errVal == 0x06020000) || //Object does not exist in the object dictionary
                (errVal == 0x06010000)) //Unsupported access to an object
            {
                state = InfoState.NotExist;
            }

            if (iInfSel == InfoSelect.OD)
            {
                infReqState = state;
            }
            else if (entries.ContainsKey(iSubIndex))
            {
                if (iInfSel == InfoSelect.ED)
                {
                    entries[iSubIndex].InfoReqState = state;
                }
                else if (iInfSel == InfoSelect.Value)
                {
                    entries[iSubIndex].ValueState = state;
                }
                else if (iInfSel == InfoSelect.SetValue)
                {
                    entries[iSubIndex].SetValueState = InfoState.Err;
                }
            }
        }

        /// <summary>
        /// Reads one access bit of the entry. A missing entry or an unlisted flag gives false.
        /// </summary>
        public Boolean GetEntryAccess(byte iSubIndex, AccessFlag iAccFlag)
        {
            if (entries.ContainsKey(iSubIndex))
            {
                switch (iAccFlag)
                {
                    case AccessFlag.ReadPreOp:
                        return (entries[iSubIndex].Access.ReadPreOp);
                    case AccessFlag.ReadSafeOp:
                        return (entries[iSubIndex].Access.ReadSafeOp);
                    case AccessFlag.ReadOp:
                        return (entries[iSubIndex].Access.ReadOp);
                    case AccessFlag.WritePreOp:
                        return (entries[iSubIndex].Access.WritePreOp);
                    case AccessFlag.WriteSafeOp:
                        return (entries[iSubIndex].Access.WriteSafeOp);
                    case AccessFlag.WriteOp:
                        return (entries[iSubIndex].Access.WriteOp);
                    case AccessFlag.MapRx:
                        return (entries[iSubIndex].Access.MappingRxPDO);
                    case AccessFlag.MapTx:
                        return (entries[iSubIndex].Access.MappingTxPDO);
                    case AccessFlag.Backup:
                        return (entries[iSubIndex].Access.Backup);
                    case AccessFlag.Setting:
                        return (entries[iSubIndex].Access.Setting);
                    default:
                        return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// On success oEntry refers to the stored entry itself, so changes made through it act on
        /// this object. On failure oEntry is left unchanged.
        /// </summary>
        public Boolean GetEntry(byte iSubIndex, ref tCoEEntry oEntry)
        {
            if (entries.ContainsKey(iSubIndex))
            {
                oEntry = entries[iSubIndex];
                return true;
            }
            else 
            {
                return false;
            }
        }

        public ObjectCode ObjCode
        {
            get { return objectCode; }
        }

        public ushort ObjDataType
        {
            get { return dataType; }
        }

        public int EntryCount
        {
            get { return entries.Count; }
        }

        /// <summary>
        /// The setter replaces the whole dictionary without changing maxSubIndex or any state.
        /// </summary>
        public SortedList<byte, tCoEEntry> EntryList
        {
            get { return entries; }
            set { entries = value; }
        }

        /// <summary>
        /// Unlike SDOName, a missing subindex throws KeyNotFoundException here.
        /// </summary>
        public String EntryName(byte i)
        {
            return entries[i].Description;
        }

        public String SetObjectName
        {
            set { name = value; }
        }

        public ushort SetObjectDataType
        {
            set { dataType = value; }
        }

        /// <summary>
        /// The number is cast to ObjectCode without a range check.
        /// </summary>
        public ushort SetObjectCode
        {
            set { objectCode = (ObjectCode)value; }
        }
    }

    /// <summary>
    /// Wraps the 16-bit access word of an entry. Each property tests the bit at its AccessFlag
    /// position. Example: 0x0007 gives the three read flags true and every write flag false.
    /// </summary>
    public class tCoEObjAccess
    {
        private ushort objAcces;

        public tCoEObjAccess(ushort iObjAcc)
        {
            objAcces = iObjAcc;
        }

        public Boolean ReadPreOp
        {
            get 
            {
                // ReadPreOp is bit 0, so the mask is 0x0001. Any set bit makes the masked value
                // positive.
                if((objAcces & (0x0001 << (int)tCoESDO.AccessFlag.ReadPreOp)) > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public Boolean ReadSafeOp
        {
            get
            {
                if ((objAcces & (0x0001 << (int)tCoESDO.AccessFlag.ReadSafeOp)) > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public Boolean ReadOp
        {
            get
            {
                if ((objAcces & (0x0001 << (int)tCoESDO.AccessFlag.ReadOp)) > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public Boolean WritePreOp
        {
            get
            {
                if ((objAcces & (0x0001 << (int)tCoESDO.AccessFlag.WritePreOp)) > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public Boolean WriteSafeOp
        {
            get
            {
                if ((objAcces & (0x0001 << (int)tCoESDO.AccessFlag.WriteSafeOp)) > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public Boolean WriteOp
        {
            get
            {
                if ((objAcces & (0x0001 << (int)tCoESDO.AccessFlag.WriteOp)) > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public Boolean MappingRxPDO
        {
            get
            {
                // MapRx is bit 6, so the mask is 0x0040.
                if ((objAcces & (0x0001 << (int)tCoESDO.AccessFlag.MapRx)) > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public Boolean MappingTxPDO
        {
            get
            {
                if ((objAcces & (0x0001 << (int)tCoESDO.AccessFlag.MapTx)) > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public Boolean Backup
        {
            get
            {
                // Backup is bit 8, so the mask is 0x0100, which lies in the high byte of the word.
                if ((objAcces & (0x0001 << (int)tCoESDO.AccessFlag.Backup)) > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public Boolean Setting
        {
            get
            {
                if ((objAcces & (0x0001 << (int)tCoESDO.AccessFlag.Setting)) > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
    }

    public class tCoEEntry
    {
        /// <summary>CoE data types (ETG.1000.6 codes) of an entry.</summary>
        public enum CoeTypes : ushort
        {
            /// <summary>
            /// Named codes for the types. ConvertValue switches on CoEDataType and literal numbers
            /// rather than on these names.
            /// </summary>
            BOOL = 0x0001, INT8 = 0x0002, INT16 = 0x0003, INT32 = 0x0004, UINT8 = 0x0005, UINT16 = 0x0006, UINT32 = 0x0007,
            REAL32 = 0x0008, STRING = 0x0009, BYTE_ARR = 0x000A, WSTRING = 0x000B, TIME_OF_DAY = 0x000C, TIME_DIFF = 0x000D,
            INT24 = 0x0010, REAL64 = 0x0011, INT40 = 0x0012, INT48 = 0x0013, INT56 = 0x0014, INT64 = 0x0015,
            UINT24 = 0x0016, UINT40 = 0x0018, UINT48 = 0x0019, UINT56 = 0x001A, UINT64 = 0x001B,
            BIT16 = 0x002E, BIT1 = 0x0030, BIT2 = 0x0031, BIT3 = 0x0032, BIT4 = 0x0033, BIT5 = 0x0034, BIT6 = 0x0035, BIT7 = 0x0036, BIT8 = 0x0037
        }
        private byte subIndex;
        private tCoEObjAccess objAcc;
        private ushort bitLength;
        private ushort dataType;
        private ushort unitType;
        private tCoEData value;
        /// <summary>
        /// Flags showing which of default, minimum and maximum were read from the entry
        /// description.
        /// </summary>
        private CoEValueInfo dataRdy;
        private String description;
        /// <summary>
        /// valueState follows the last read of the value, infoReqState the entry description
        /// request, and setValState the pending write.
        /// </summary>
        private InfoState valueState;
        private InfoState infoReqState;
        private InfoState setValState;

        public tCoEEntry(byte iSubIdx)
        {
            subIndex = iSubIdx;
            bitLength = 0x0000;
            description = "";
            dataRdy = 0;
            dataType = 0x0000;
            objAcc = new tCoEObjAccess(0x0000);
            valueState = InfoState.Init;
            infoReqState = InfoState.Init;
            setValState = InfoState.Init;
            // The data store stays null until SetEntryDescr or the first SetValue fixes its
            // length.
            value = null;
        }

        /// <summary>
        /// After the subindex the block holds: one byte of value-info flags, two bytes of data
        /// type, two of bit length, two of access word, then two bytes of unit if flagged, the
        /// flagged default, min and max, and finally the description text. Blocks under seven bytes
        /// are ignored.
        /// </summary>
        public void SetEntryDescr(byte[] iData, int iStartIdx, ushort iLen)
        {
            CoEValueInfo valInfo = 0;
            if (iLen >= 0x07)
            {
                try
                {
                    valInfo = (CoEValueInfo)iData[iStartIdx];
                }
                catch
                {
                    valInfo = 0;
                }
                iStartIdx++;
                try
                {
                    dataType = BitConverter.ToUInt16(iData, iStartIdx);
                }
                catch
                {
                    dataType = 0x0000;
                }
                iStartIdx += 2;
                try
                {
                    bitLength = BitConverter.ToUInt16(iData, iStartIdx);
                }
                catch
                {
                    bitLength = 0x0000;
                }
               
                iStartIdx += 2;
                try
                {
                    // If the access word cannot be read, the previous access object is kept.
                    objAcc = new tCoEObjAccess(BitConverter.ToUInt16(iData,iStartIdx));
                }
                catch
                {

                }
                iStartIdx += 2;
                // Byte length is the bit length rounded up. Example: 12 bits give 1 byte plus a
                // remainder of 4, so 2 bytes; 1 bit gives 1 byte.
                ushort len = (ushort)(bitLength / 8);
                if ((bitLength % 8) > 0)
                {
                    len++;
                }
                // The store is created only once, so a later description with a different bit
                // length keeps the first length. It accepts longer data for string-like types or
                // when the bit length is 0xFFFF.
                if (value == null)
                {
                    value = new tCoEData(len, isVarLengthType(dataType) || (bitLength == 0xffff));
                }
                if ((valInfo & CoEValueInfo.Unit) == CoEValueInfo.Unit)
                {
                    try
                    {
                        unitType = BitConverter.ToUInt16(iData, iStartIdx);
                    }
                    catch
                    {
                        unitType = 0x0000;
                    }
                    iStartIdx += 2;
                }
                // Default, min and max come in this fixed order, each len bytes long. Example: len
                // 2 with only default and max flagged puts the default at the first two bytes and
                // the max at the next two.
                if ((valInfo & CoEValueInfo.Def) == CoEValueInfo.Def)
                {
                    value.SetData(iData, iStartIdx, len, tCoEData.dataSw.Default);
                    iStartIdx += len;
                    dataRdy |= CoEValueInfo.Def;
                }
                if ((valInfo & CoEValueInfo.Min) == CoEValueInfo.Min)
                {
                    value.SetData(iData, iStartIdx, len, tCoEData.dataSw.Min);
                    iStartIdx += len;
                    dataRdy |= CoEValueInfo.Min;
                }
                if ((valInfo & CoEValueInfo.Max) == CoEValueInfo.Max)
                {
                    value.SetData(iData, iStartIdx, len, tCoEData.dataSw.Max);
                    iStartIdx += len;
                    dataRdy |= CoEValueInfo.Max;
                }
                // Everything left up to position iLen is read as the description. Printable
                // characters are appended to the text already in description.
                if (iStartIdx < iLen)
                {
                    try
                    {
                        for (int i = iStartIdx; i < iLen; i++)
                        {
                            Char readChar = Convert.ToChar(iData[i]);
                            if(!Char.IsControl(readChar))
                            {
                                description += readChar.ToString();
                            }
                        }
                    }
                    catch
                    {
                        description = "";
                    }
                }
                else
                {
                    description = "";
                }

                // A data type of 0 is taken to mean the entry is absent, so the state is NotExist.
                if (dataType != 0)
                {
                    infoReqState = InfoState.Rdy;
                }
                else
                {
                    infoReqState = InfoState.NotExist;
                }
            }
        }

        /// <summary>
        /// True for the visible, octet and Unicode string types and for four further type codes
        /// listed as numbers. These are the types whose store accepts data longer than the bit
        /// length gives.
        /// </summary>
        private Boolean isVarLengthType(ushort iType)
        {
            Boolean varLen = false;

            switch (iType)
            {
                case (ushort)CoEDataType.VisibleStr: 
                case (ushort)CoEDataType.OctetStr:
                case (ushort)CoEDataType.UnicodeStr:
                case 0x0260:
                case 0x0261:
                case 0x0262:
                case 0x0263:
                    {
                        varLen = true;
                        break;
                    }
                default:
                    varLen = false;
                    break;
            }

            return varLen;
        }

        /// <summary>
        /// With iSetVal false the bytes go to the Value slot and valueState becomes Rdy or Err.
        /// With iSetVal true they go to the SetValue slot and setValState is not changed. If no
        /// description arrived first, the store is created with iLen as its fixed length. Example:
        /// a 2-byte fixed store rejects 4 bytes and sets Err.
        /// </summary>
        public Boolean SetValue(byte[] iData, int iStartIdx, ushort iLen, Boolean iSetVal)
        {
            try
            {
                if (value == null)
                {
                    value = new tCoEData(iLen);
                }

                if (!iSetVal) 
                {
                    if (!value.SetData(iData, iStartIdx, iLen, tCoEData.dataSw.Value))
                    {
                        valueState = InfoState.Err;
                        return false;
                    }
                    valueState = InfoState.Rdy;
                }
                else if (!value.SetData(iData, iStartIdx, iLen, tCoEData.dataSw.SetValue))
                {
                    return false;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public InfoState InfoReqState
        {
            get
            {
                return infoReqState;
            }
            set
            {
                infoReqState = value;
            }
        }

        public CoEValueInfo DataRdy
        {
            get { return dataRdy; }
        }

        public CoEValueInfo SetDataRdy
        {
            set { dataRdy = value; }
        }

        public byte SubIndex
        {
            get { return subIndex; }
        }

        public String Description
        {
            get { return description; }
        }

        public String SetDescription
        {
            set { description = value; }
        }

        public ushort BitLength
        {
            get { return bitLength; }
        }

        public ushort DataType
        {
            get { return dataType; }
        }

        public ushort UnitType
        {
            get { return unitType; }
        }

        public ushort SetDataType
        {
            set { dataType = value; }
        }

        public ushort SetBitLength
        {
            set { bitLength = value; }
        }

        public InfoState ValueState
        {
            get { return valueState; }
            set { valueState = value; }
        }

        /// <summary>
        /// Clearing Default, Min or Max changes no state. Only Value and SetValue reset their own
        /// state to Init.
        /// </summary>
        public void ValueClear(tCoEData.dataSw iSw)
        {
            if (value != null)
            {
                value.ClearValue(iSw);
            }
            if (iSw == tCoEData.dataSw.Value)
            {
                valueState = InfoState.Init;
            }
            if (iSw == tCoEData.dataSw.SetValue)
            {
                setValState = InfoState.Init;
            }
        }

        public InfoState SetValueState
        {
            get { return setValState; }
            set { setValState = value; }
        }

        public Byte[] GetValue(tCoEData.dataSw iDataSw)
        {
            if (value != null)
            {
                return value.Data(iDataSw);
            }
            else
            {
                return null;
            }
        }

        public tCoEObjAccess Access
        {
            get { return objAcc; }
        }

        public tCoEObjAccess SetAccess
        {
            set { objAcc = value; }
        }

        /// <summary>
        /// Runs the full conversion only as a check and throws the bytes away. Any exception,
        /// including a Bool above 1, gives false.
        /// </summary>
        public Boolean CheckValue(String iTextVal, CoEDataType iTextType)
        {
            Boolean txtOk = false;
            try
            {
                ConvertValue(iTextVal, iTextType);
                txtOk = true;
            }
            catch
            { }
            return txtOk;
        }

        /// <summary>
        /// Stores the converted bytes in the SetValue slot without changing setValState. Conversion
        /// or storage failure gives false.
        /// </summary>
        public Boolean SetNewValue(String iTextVal, CoEDataType iTextType)
        {
            Boolean setVal = false;
            try
            {
                byte[] writeValue = ConvertValue(iTextVal, iTextType);
                setVal = SetValue(writeValue, 0, (ushort)writeValue.Length, true);
            }
            catch
            { 
            }
            return setVal;
        }

        /// <summary>
        /// Turns user text into the byte form of this entry's data type. Binary and hex mode strip
        /// a "0b" or "0x" prefix and remove every '-', so a sign is lost. Example: hex "-1A" is
        /// read as 0x1A. The buffer starts at the rounded-up bit length, but most typed cases
        /// replace it with BitConverter output sized by the .NET type. Failures surface as
        /// exceptions for the caller to handle.
        /// </summary>
        public byte[] ConvertValue(String iTextVal, CoEDataType iTextType)
        {
            // A new NumberFormatInfo has invariant settings, so Real32 and Real64 text uses '.' as
            // the decimal separator in any culture. Those two cases ignore numBase.
            NumberFormatInfo decNumInfo = new NumberFormatInfo();
            decNumInfo.NumberDecimalDigits = 15;
            int numBase = 10;

            switch (iTextType)
            {
                case CoEDataType.Binary:
                    {
                        numBase = 2;
                        if (iTextVal.StartsWith("0b") || iTextVal.StartsWith("0B"))
                        {
                            iTextVal = iTextVal.Remove(0, 2);
                        }
                        iTextVal = iTextVal.Replace("-", "");
                        iTextVal = iTextVal.Trim();
                        break;
                    }
                case CoEDataType.HexaDec:
                    {
                        numBase = 16;
                        if (iTextVal.StartsWith("0x") || iTextVal.StartsWith("0X"))
                        {
                            iTextVal = iTextVal.Remove(0, 2);
                        }
                        iTextVal = iTextVal.Replace("-", "");
                        iTextVal = iTextVal.Trim();
                        break;
                    }
                case CoEDataType.Auto:
                default:
                    break;
            }

            // The same rounding as in SetEntryDescr. It sizes the buffer for the single-byte,
            // octet-string and default cases, and it is the cut length for the wide integer cases.
            byte len = (byte)(bitLength / 8);
            if ((bitLength % 8) > 0)
            {
                len++;
            }
            byte[] writeValue = new byte[len];

            switch (dataType)
            {
                case (UInt16)CoEDataType.Bool:
                    {
                        // Always parsed as decimal whatever the mode. Values other than 0 and 1
                        // throw.
                        writeValue[0] = Convert.ToByte(iTextVal);
                        if (writeValue[0] > 0x01)
                        {
                            throw new System.ArgumentNullException();
                        }
                        break;
                    }
                case (UInt16)CoEDataType.Int8:
                    {
                        // The sbyte is widened before GetBytes, and only the first byte of the
                        // result is kept. A bit length of 0 leaves an empty buffer, and the
                        // indexing throws.
                        writeValue[0] = BitConverter.GetBytes(Convert.ToSByte(iTextVal, numBase))[0];
                        break;
                    }
                case (UInt16)CoEDataType.Int16:
                    {
                        // In base 2 or 16, Convert accepts two's-complement text. Example: hex
                        // "FFFF" gives -1, stored as 0xFF 0xFF.
                        writeValue = BitConverter.GetBytes(Convert.ToInt16(iTextVal, numBase));
                        break;
                    }
                case (UInt16)CoEDataType.Int32:
                    {
                        writeValue = BitConverter.GetBytes(Convert.ToInt32(iTextVal, numBase));
                        break;
                    }
                case (UInt16)CoEDataType.UInt8:
                case 0x001E:
                case (UInt16)CoEDataType.Bit1:
                case (UInt16)CoEDataType.Bit2:
                case (UInt16)CoEDataType.Bit3:
                case (UInt16)CoEDataType.Bit4:
                case (UInt16)CoEDataType.Bit5:
                case (UInt16)CoEDataType.Bit6:
                case (UInt16)CoEDataType.Bit7:
                case (UInt16)CoEDataType.Bit8:
                    {
                        // One byte in the chosen base. The value is not checked against the bit
                        // width. Example: "7" for a 2-bit type is still stored as 0x07.
                        writeValue[0] = Convert.ToByte(iTextVal, numBase);
                        break;
                    }
                case (UInt16)CoEDataType.UInt16:
                    {
                        writeValue = BitConverter.GetBytes(Convert.ToUInt16(iTextVal, numBase)); ;
                        break;
                    }
                case (UInt16)CoEDataType.UInt32:
                    {
                        writeValue = BitConverter.GetBytes(Convert.ToUInt32(iTextVal, numBase)); ;
                        break;
                    }
                case (UInt16)CoEDataType.Real32:
                    {
                        writeValue = BitConverter.GetBytes(Convert.ToSingle(iTextVal, decNumInfo));
                        break;
                    }
                case (UInt16)CoEDataType.VisibleStr:
                case (UInt16)CoEDataType.UnicodeStr:
                    {
                        Encoding enc = Encoding.UTF8;
                        if (dataType == (UInt16)CoEDataType.UnicodeStr)
                        {
                            enc = Encoding.Unicode;
                        }
                        // The length follows the text, not the bit length. Encoding.Unicode writes
                        // two bytes per UTF-16 code unit.
                        writeValue = enc.GetBytes(iTextVal);
                        break;
                    }
                case (UInt16)CoEDataType.OctetStr:
                    {
                        int i;
                        // Always reads pairs of hex digits, whatever the mode. Example: "0A1B"
                        // gives 0x0A 0x1B, and the rest of the buffer stays zero. Odd-length text,
                        // or text longer than twice the buffer, throws.
                        for (i = 0; i < iTextVal.Length; i += 2)
                        {
                            writeValue[i / 2] = Convert.ToByte(iTextVal.Substring(i, 2), 16);
                        }
                        break;
                    }
                // These codes, which CoeTypes lists as TIME_OF_DAY, TIME_DIFF and INT64, are
                // parsed as a 64-bit signed value with the named widths. The result is then cut to
                // the entry's byte length.
                case 0x000C:
                case 0x000D:
                case (UInt16)CoEDataType.Int40:
                case (UInt16)CoEDataType.Int48:
                case (UInt16)CoEDataType.Int56:
                case 0x0015:
                    {
                        writeValue = BitConverter.GetBytes(Convert.ToInt64(iTextVal, numBase));
                        if ((len > 0) && (len < writeValue.Length))
                        {
                            // Keeps the first len bytes of the BitConverter result. Example: Int48
                            // with 48 bits gives len 6, so 8 bytes are cut to 6.
                            Array.Resize(ref writeValue, len);
                        }
                        break;
                    }
                case (UInt16)CoEDataType.Real64:
                    {
                        // Parsed with the invariant settings above. The result is always 8 bytes.
                        writeValue = BitConverter.GetBytes(Convert.ToDouble(iTextVal, decNumInfo));
                        break;
                    }
                case (UInt16)CoEDataType.UInt24:
                case (UInt16)CoEDataType.UInt40:
                case (UInt16)CoEDataType.UInt48:
                case (UInt16)CoEDataType.UInt56:
                case (UInt16)CoEDataType.UInt64:
                    {
                        // The unsigned counterpart of the signed wide case: parsed as UInt64, then
                        // cut to len bytes when the entry is narrower.
                        writeValue = BitConverter.GetBytes(Convert.ToUInt64(iTextVal, numBase)); ;
                        if ((len > 0) && (len < writeValue.Length))
                        {
                            Array.Resize(ref writeValue, len);
                        }
                        break;
                    }
                default:
                    {
                        // Types in 0x0800..0x0FFF are parsed as UInt32, and len bytes are copied
                        // into the buffer. A len above 4 makes the copy throw.
                        if ((dataType >= 0x0800) && (dataType <= 0x0FFF))
                        {
                            Array.Copy(BitConverter.GetBytes(Convert.ToUInt32(iTextVal, numBase)), writeValue, len);
                        }
                        else
                        {
                            // Any other type is read as pairs of hex digits, as for the octet
                            // string, with the same length limits.
                            for (int i = 0; i < iTextVal.Length; i += 2)
                            {
                                writeValue[i / 2] = Convert.ToByte(iTextVal.Substring(i, 2), 16);
                            }
                        }
                        break;
                    }
            }
            return writeValue;
        }  
    }
}
