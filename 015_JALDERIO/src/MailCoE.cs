/*
 * Keeps one EtherCAT slave's CoE object dictionary, entry values and enum texts, filled either by
 * mailbox requests to the slave or built from a dictionary in EtherCAT XML files. AskReq queues a
 * request and marks its item Work. Replies arrive on another thread in MBCoECallBack, which passes
 * good data to setData or records the error, both under stateChangeLock. Callers poll IsListRdy,
 * IsSDOInfoRdy and GetSDOInfo, which ask again whenever an item is Init or Err and report not
 * ready until the reply is stored. Static helpers convert SDO bytes to text and back by CoE data
 * type code, and a background thread collects PDO-mappable entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Runtime.InteropServices;
using System.Timers;
using System.Windows.Forms;

using TelmeDor;
using MiriRel;

using System.Xml;
using System.Globalization;
using System.Text;
using AlnoTo.EtherCAT;
using static AlnoTo.Direct.EtherCAT.MailBox;

using JALDERIO.ECAT;
using JALDERIO.Dict;

namespace JALDERIO
{
    // CoE parameter read&write class
    public class MailCoE : IDisposable
    {
        /// <summary>
        /// Kind of request passed to AskReq. The numeric order matters: AskReq treats every value
        /// up to SDOWr as a plain SDO transfer (service 0x2) and every later value as an
        /// information request (service 0x8). A new member must therefore be placed on the correct
        /// side of SDOWr.
        /// </summary>
        public enum typeCoEQue
        {
            SDORd = 0,
            SDOWr = 1,
            ODListReq = 2,
            ODReq = 3,
            EDReq = 4
        }

        /// <summary>
        /// One bit per flag, so flags combine with bitwise OR; for example ReadPreOp | WritePreOp =
        /// 0x0009 means readable and writable in PreOp.
        /// </summary>
        public enum tCoEObjAccessFlags
        {
            ReadPreOp = 0x0001,
            ReadSafeOp = 0x0002,
            ReadOp = 0x0004,
            WritePreOp = 0x0008,
            WriteSafeOp = 0x0010,
            WriteOp = 0x0020,
            MappingRxPDO = 0x0040,
            MappingTxPDO = 0x0080,
            Backup = 0x0100,
            Setting = 0x0200
        };
        
        /// <summary>
        /// Selects which column of text GetSDOInfo returns. Numbering starts at 1, so a value of 0
        /// falls into GetSDOInfo's default branch and gives false.
        /// </summary>
        public enum SDOInfoSel { Index = 1, Name, Unit, Value, ValueMax, ValueMin, ValueDef };

        /// <summary>
        /// Object dictionary keyed by 16-bit object index. Each tCoESDO holds the object
        /// description, its entries and the per-subindex request states. It is filled from the
        /// object list reply in setData or replaced as a whole by SetParamsFromDictionary. Being a
        /// SortedList, Add of an index already present throws.
        /// </summary>
        private SortedList<UInt16, tCoESDO> paramList = new SortedList<UInt16, tCoESDO>();
        /// <summary>
        /// Enumeration texts keyed by the enum data type code (0x0800 and up). setData creates an
        /// entry when an entry description names such a type; its value-name pairs then arrive as
        /// SDO reads of that same code used as an index.
        /// </summary>
        private SortedList<UInt16, tCoEEnum> enumList = new SortedList<UInt16, tCoEEnum>();
        
        /// <summary>
        /// Slave position used both as the mailbox target in AskReq and as the filter in
        /// MBCoECallBack, which drops replies for any other slave index.
        /// </summary>
        private int physIdx;
        /// <summary>
        /// State of the object list as a whole. It is Work while an OD list request is queued, and
        /// Rdy once setData stores the object list or a dictionary is loaded. MBCoECallBack sets
        /// Err, Rdy or NotSupported after a failed reply, and a failed XML dictionary load sets
        /// NotExist.
        /// </summary>
        private InfoState listState;
        /// <summary>
        /// All object indexes, in the order the slave reported them, or sorted when loaded from
        /// XML. ListAllObjIndex and the PDO state machine walk it by position; it stays null until
        /// one of those sources has been stored.
        /// </summary>
        private List<ushort> AllObjList;
        private List<ushort> RxPDOList;
        private List<ushort> TxPDOList;
        /// <summary>
        /// Entries that may be mapped into transmit PDOs. They are rebuilt by the PDO state machine
        /// or supplied by the XML dictionary, and clearAllParamList sets them to null; the receive
        /// list below follows the same rules.
        /// </summary>
        public List<Entry> TxPDOMappableEntryList;
        public List<Entry> RxPDOMappableEntryList;
        private List<ushort> SaveList;
        private List<ushort> StartUpList;

        // Xml loader export functions

        // Received and read self defined CoE parameters
        public bool xmlCoESdoInfo;
        public bool xmlCoEPdoAssign;
        public bool xmlCoEPdoConfig;
        public bool xmlCoEPdoUpload;
        public bool xmlCoECompleteAccess;
        public string xmlCoEEdsFile;
        public bool xmlCoESegmentedSdo;
        public bool xmlCoEDiagHistory;
        
        // Saved initialize commands from xml document
        public List<MBDataHeader> xmlInitCmdHeaders;
        public List<byte[]> xmlInitCmdData;
        public List<string> xmlInitCmdComments;
        public bool xmlInitCmdEngaged;
        
        // CoE Object dictionary not supported (0x80000020)
        private bool dicionaryAlreadyFailed;
        // The CoE Object dictionary read process in progress (when the AL status state changing from bootstrap or init to preop)
        private bool dicionaryInProcress;
        // The CoE Object dictionary load from Xml file
        private bool paramsFromXmlDictionary;

        /// <summary>
        /// Serializes three things: AskReq's queue-and-mark step, reply handling in MBCoECallBack,
        /// and the PDO state machine's walk over ParamList. This is needed because replies are
        /// handled on the mailbox thread rather than on the caller's thread.
        /// </summary>
        private object stateChangeLock;
        /// <summary>
        /// Counts OD list requests issued by IsListRdy. When a failed list reply arrives with this
        /// at 50 or more, MBCoECallBack switches the list to NotSupported; MailBox_Stop resets the
        /// count to 0.
        /// </summary>
        private int listRdTries;
        private Slave parentSl;         // Link to Slave object

        /// <summary>
        /// Current step of pdoInfoStateMachine. StartPDOInfoThread accepts a new run only when this
        /// is stIdle or stError.
        /// </summary>
        private pdoInfoStates stPdoInfo = pdoInfoStates.stIdle;
        /// <summary>
        /// True while the PDO info thread loops. The thread clears it when a step returns false, on
        /// an exit request or on an exception.
        /// </summary>
        public bool pdoInfoIsRunning = false;
        private bool pdoInfoThreadExit = false;
        /// <summary>
        /// Empty on a clean run; otherwise holds the reason the last PDO info run stopped.
        /// receiveCoEPDOInfo uses it to decide whether to call the callback.
        /// </summary>
        public string pdoInfoErrorString = "";
        /// <summary>
        /// Counts passes of the stStart step that found the object list not ready;
        /// StartPDOInfoThread resets it to 0 before each run.
        /// </summary>
        private int pdoInfoTimeout;
        private Thread pdoInfoThread;
        /// <summary>
        /// Called with the parent slave when the PDO info thread ends cleanly, or after an
        /// unexpected exception.
        /// </summary>
        private pdoInfoCBFunction pdoViewCallback;

        /// <summary>
        /// Scratch holder for the object description state read during the stStart walk.
        /// </summary>
        private InfoState tState;
        /// <summary>
        /// Number of entries the stEtyDescrChk step must see settled. It is the sum of
        /// MaxSubIndexes + 1 over the PDO-relevant objects and is computed in stObjDescrGet.
        /// </summary>
        private int pBarLength;
        public delegate void pdoInfoCBFunction(Slave sl);

        /// <summary>
        /// Steps of pdoInfoStateMachine. stStart waits for the object list, stObjDescrGet waits for
        /// object descriptions, stEtyDescrGet requests entry descriptions, and stEtyDescrChk waits
        /// for them and builds the mappable lists; stError ends a run.
        /// </summary>
        public enum pdoInfoStates { stIdle, stStart, stObjDescrGet, stEtyDescrGet, stEtyDescrChk, stError }

        /// <summary>
        /// MailCoE is created from Slave class
        /// </summary>
        /// <param name="_physIdx">Actual slave position value, sets from MailBox share</param>
        /// <param name="_parentSl">Initialized Slave object</param>
        public MailCoE(int _physIdx, Slave _parentSl)
        {
            // physIdx must equal the slave index the mailbox layer reports with each reply, or
            // MBCoECallBack drops every reply.
            physIdx = _physIdx;
            parentSl = _parentSl;
            // The lock object is created once here and never replaced, so every thread locks the
            // same instance.
            stateChangeLock = new object();
            dicionaryAlreadyFailed = false;
            dicionaryInProcress = false;
            paramsFromXmlDictionary = false;
            listRdTries = 0;
        }

        /// <summary>
        /// MailCoE is destroyed from Slave class
        /// </summary>
        public void MailBox_Stop()
        {
            // Only the OD list retry counter is reset; the dictionary, enum texts and list state
            // are kept.
            listRdTries = 0;
        }

        public void MailBox_Start()
        {
        }

        /// <summary>
        /// Disposal only drops the parent link. The dictionary, enum lists and PDO lists stay in
        /// memory, and parentSl is null from then on.
        /// </summary>
        bool IsDisposed { get; set; }
        public void Dispose() { Dispose(true); }

        protected virtual void Dispose(bool isDisposing)
        {
            // The finally block marks the object disposed even if clearing throws, and the
            // IsDisposed check makes a second Dispose do nothing.
            try
            {
                if (!IsDisposed)
                {
                    parentSl = null;
                }
            }
            finally
            {
                IsDisposed = true;
            }
        }

        /// <summary>
        /// Handles one successful mailbox reply. For service 0x8 (the information requests built by
        /// AskReq) it stores object lists, object descriptions and entry descriptions, and chains
        /// the next request. For service 0x2 it stores SDO upload data, as enum texts when the
        /// index lies in 0x0800..0x0FFF, or otherwise as an entry value in paramList. iLen is the
        /// payload length in bytes. All exceptions are caught at the end, so a malformed reply
        /// keeps whatever was already stored and changes nothing else.
        /// </summary>
        private void setData(MBDataHeader iDataHead, byte[] iData, uint iLen)
        {
            try
            {
                // offset walks through iData as fields are consumed; the payload starts at byte 0.
                ushort offset = 0;

                // Service 0x8 pairs with the OpCodes AskReq sets: 0x1 for object lists, 0x3 for an
                // object description and 0x5 for an entry description.
                if (iDataHead.Service == 0x8)
                {
                    if (iDataHead.OpCode == 0x1)
                    {

                        // At least the 2-byte list type plus one more byte is required before
                        // anything is parsed.
                        if (iLen > 2)
                        {
                            // The first word is the list type, the same value AskReq put into the
                            // request's Index field.
                            UInt16 opType = BitConverter.ToUInt16(iData, offset);
                            offset += 2;

                            switch (opType)
                            {
                                // List type 0 answers the first request from IsListRdy, which asks
                                // with index 0. With at least 10 more bytes it chains a request
                                // for list type 1, the full object list, so the dictionary arrives
                                // in two rounds: type 0, then type 1.
                                case 0x0:
                                    if (iLen - offset >= 10)
                                    {
                                        AskReq(typeCoEQue.ODListReq, 0x0001, 0, 0);
                                    }
                                    break;
                                case 0x1:
                                case 0x2:
                                case 0x3:
                                case 0x4:
                                case 0x5:
                                    // The rest of the payload is a run of little-endian 16-bit
                                    // indexes. Example: iLen 8 with bytes 01 00 00 10 08 10 18 10
                                    // gives list type 1 and indexes 0x1000, 0x1008 and 0x1018.
                                    List<UInt16> idxList = new List<UInt16>((UInt16)((iLen - offset) / 2));
                                    for (int i = offset; i < iLen; i += 2)
                                    {
                                        UInt16 newIdx = BitConverter.ToUInt16(iData, i);
                                        idxList.Add(newIdx);
                                    }

                                    switch (opType)
                                    {
                                        // List type 1 seeds paramList with an empty tCoESDO per
                                        // index and marks the list Rdy; descriptions follow later
                                        // through IsSDOInfoRdy. paramList is not cleared here, so
                                        // clearAllParamList must run before another object list is
                                        // accepted. Otherwise Add throws on the first repeated
                                        // index and the catch skips setting Rdy.
                                        case 0x1:   // Object List
                                            AllObjList = idxList;
                                            for (int i = 0; i < AllObjList.Count; i++)
                                            {
                                                paramList.Add(AllObjList[i], new tCoESDO(AllObjList[i]));
                                            }
                                            listState = InfoState.Rdy;
                                            break;
                                        case 0x2:   // RxPDO List
                                            RxPDOList = idxList;
                                            break;
                                        case 0x3:   // TxPDO List
                                            TxPDOList = idxList;
                                            break;
                                        case 0x4:   // Save Param List
                                            SaveList = idxList;
                                            break;
                                        case 0x5:   // Start Up List
                                            StartUpList = idxList;
                                            break;
                                        default:
                                            break;
                                    }
                                    break;

                                default:
                                    break;
                            }

                        }
                    }
                    else if (iDataHead.OpCode == 0x3)
                    {
                        if (iLen > 2)
                        {
                            // OpCode 0x3 reply: the object index comes first and the remainder
                            // goes to SetObjectDescr. The index must already be in paramList from
                            // the object list; otherwise the indexer throws and the outer catch
                            // drops the reply.
                            UInt16 objIdx = BitConverter.ToUInt16(iData, offset);
                            offset += 2;
                            paramList[objIdx].SetObjectDescr(iData, offset, (ushort)(iLen - offset));
                            // Right after the object description arrives, the entry description of
                            // subindex 0 is requested with all value info, so object and first
                            // entry come in one chain.
                            AskReq(typeCoEQue.EDReq, objIdx, 0, CoEValueInfo.All); // copy to main module. Not faster
                        }
                    }
                    else if (iDataHead.OpCode == 0x5)
                    {
                        if (iLen > 2)
                        {
                            UInt16 objIdx = BitConverter.ToUInt16(iData, offset);
                            offset += 2;
                            // Entry description reply. SetEntryDescr receives the offset just past
                            // the object index together with the full iLen, and the subindex is
                            // taken as the byte at that offset.
                            paramList[objIdx].SetEntryDescr(iData, offset, (ushort)(iLen));
                            try
                            {
                                byte subIdx = iData[offset];
                                UInt16 dataType = paramList[objIdx].SDOEntryType(subIdx);
                                // Data types 0x0800 and above are treated as enum types, and each
                                // type is requested only once. The SDO read uses the type code as
                                // object index with subindex 0; its reply gives the number of enum
                                // values and is handled in the service 0x2 branch. AskReq returns
                                // false here because the code is not in paramList, so ValueState
                                // is set to Work by hand to stop repeat requests.
                                if ((dataType >= 0x800) && (!enumList.ContainsKey(dataType)))
                                {  // this is an enum type
                                    enumList.Add(dataType, new tCoEEnum(dataType));
                                    AskReq(typeCoEQue.SDORd, dataType, 0, 0);
                                    enumList[dataType].ValueState = InfoState.Work;
                                }
                            }
                            catch
                            {

                            }
                            
                        }
                    }

                }
                else if (iDataHead.Service == 0x2)
                {   // CoE SDO frame
                    // SDO replies whose index lies in 0x0800..0x0FFF belong to the enum reads
                    // queued above. Subindex 0 gives the count, and each higher subindex gives one
                    // value-name pair.
                    if ((iDataHead.Index >= 0x0800) && (iDataHead.Index <= 0x0FFF))
                    {   // this is Enum!
                        // Subindex 0 reply: byte 0 is the highest subindex and byte 1 is read and
                        // skipped; then one SDO read per subindex 1..max is queued. Example: reply
                        // 03 xx queues reads of subindexes 1, 2 and 3. The enumList entry must
                        // already exist from the entry description branch, or the indexer throws.
                        if (iDataHead.SubIndex == 0x00)               // Has Sub-Indexes
                        {
                            byte maxSubIdx = 0;
                            if (iLen >= 1)
                            {
                                maxSubIdx = iData[offset];                 // Max Subindex

                                enumList[iDataHead.Index].MaxEnumNb = maxSubIdx;
                                enumList[iDataHead.Index].ValueState = InfoState.Work;
                                offset += 1;
                                iLen -= 1;
                            }

                            if (iLen >= 1)
                            {   // Load type
                                byte loadType = iData[offset];
                                offset += 1;
                                iLen -= 1;

                            }

                            for (byte i = 1; i <= maxSubIdx; i++)                           // indexes check
                            {
                                AskReq(typeCoEQue.SDORd, iDataHead.Index, i, 0);
                            }
                        }
                        else
                        {
                            // Higher subindexes: the first 4 bytes are the little-endian enum
                            // value and the remaining iLen - 4 bytes are its name, one byte per
                            // character. Control characters are dropped, so a trailing zero byte
                            // does not reach the text. Example: 02 00 00 00 4F 6E 00 gives value 2
                            // named "On".
                            UInt32 enumIdx = BitConverter.ToUInt32(iData, offset);
                            offset += 4;
                            iLen = iLen - 4;
                            String valName = "";
                            try
                            {
                                for (int i = offset; i < (offset + iLen); i++)
                                {
                                    char myChar = Convert.ToChar(iData[i]);
                                    if (!Char.IsControl(myChar))
                                    {
                                        valName = valName + myChar;
                                    }
                                }
                            }
                            catch
                            { }
                            // AddEnum stores the pair under the subindex it arrived with.
                            enumList[iDataHead.Index].AddEnum(enumIdx, valName, iDataHead.SubIndex);
                        }
                    }
                    else if (paramList.ContainsKey(iDataHead.Index)) 
                    {          
                       // Any other index is stored as a plain SDO read result for that subindex;
                       // replies for indexes not in paramList are ignored.
                       paramList[iDataHead.Index].SetSDOReq(iData, offset, (ushort)iLen, iDataHead.SubIndex, false);
                    }
                }

            }
            catch (Exception ex)
            {
                // Parsing errors are swallowed. The affected request state keeps whatever value it
                // had, usually Work from AskReq, unless a set method already changed it.
                String s = ex.Message;
            }
        }

        /// <summary>
        /// Number of objects now in paramList: 0 before the object list arrives and after
        /// clearAllParamList.
        /// </summary>
        public int ListLength { get { return paramList.Count; } }

        /// <summary>
        /// Returns CoE Index, specified by row index
        /// </summary>
        public UInt16 ListAllObjIndex(int iRowIndex) 
        {  
            // Rows outside 0..Count-1 give 0. AllObjList must already be set by the object list or
            // an XML dictionary, because Count is read from it.
            if (iRowIndex >=0 && iRowIndex < AllObjList.Count)
                return AllObjList[iRowIndex];
            else return 0;
        }

         /// <summary>
        /// Returns all Object index
        /// </summary>
        public List<ushort> ListAllObj()
        {
            // Returns the live list, not a copy; it is null until an object list or XML dictionary
            // has been stored.
            return AllObjList;
        }

        /// <summary>
        /// returns actual maximum SDO subindexes (from reading 0x0000 OD Request's answer)
        /// </summary> 
        public byte GetIndexSubNumber(ushort iIndex)
        {
            // An unknown index gives 0, the same answer as an object whose only entry is subindex
            // 0.
            if (paramList.ContainsKey(iIndex))
                return paramList[iIndex].MaxSubIndexes;
            return 0;
        }

        /// <summary>
        /// Reports whether both the object description (OD) and the entry description (ED) of one
        /// subindex are Rdy, and requests whichever is missing. OD is checked first: until it is
        /// Rdy, its state is returned and an ODReq is queued on Init or Err. After that the ED
        /// state is returned and an EDReq is queued on Init or Err. Work and Run queue nothing, so
        /// polling does not flood the mailbox; unknown indexes give NotExist.
        /// </summary>
        public InfoState IsSDOInfoRdy(ushort iIndex, byte iSubIndex)
        {
            // Init is only a starting value; every branch below overwrites it.
            InfoState result = InfoState.Init;
            if (paramList.ContainsKey(iIndex))
            {
                InfoState odState = paramList[iIndex].GetComState(iSubIndex, InfoSelect.OD);
                InfoState edState = paramList[iIndex].GetComState(iSubIndex, InfoSelect.ED);
                if (odState == InfoState.Rdy)
                {
                    if (edState != InfoState.Rdy)
                    {
                        result = edState;
                        if ((edState == InfoState.Err) || (edState == InfoState.Init))
                        {
                            AskReq(typeCoEQue.EDReq, iIndex, iSubIndex, CoEValueInfo.All);
                        }
                    }
                    else result = InfoState.Rdy;
                }
                else
                {
                    result = odState;
                    if ((odState == InfoState.Err) || (odState == InfoState.Init))
                    {
                        AskReq(typeCoEQue.ODReq, iIndex, 0, 0);
                    }
                }
            }
            else result = InfoState.NotExist;
            return result;
        }
           
        /// <summary>
        /// Returns value of SDO, choose by iInfoSel
        /// If is value still not yet read from Slave, then sets wil request SDO read from sl
        /// function returns false and starts 'progress bar'-ing
        /// </summary>
        public bool GetSDOInfo(UInt16 iIndex, byte iSubIndex, SDOInfoSel iInfoSel, ref string oText)
        {
            // True with oText filled when the text is available; false for unknown indexes, a
            // pending read or a value not yet read, and the caller polls again. Index, Name and
            // Unit return at once, Unit as an empty string.
            if (paramList.ContainsKey(iIndex))
            {
                tCoEData.dataSw dSw;
                byte[] byteVal;

                switch (iInfoSel)
                {
                    case SDOInfoSel.Index:
                        oText = paramList[iIndex].IndexString(iSubIndex);
                        return true;
                    case SDOInfoSel.Name:
                        oText = paramList[iIndex].SDOName(iSubIndex);
                        return true;
                    case SDOInfoSel.Unit:
                        oText = "";
                        return true;
                    case SDOInfoSel.Value:
                        try
                        {
                            // Both the read state and the write state are checked. While either a
                            // read or a write of this subindex is Work or Run, the stored bytes
                            // may be about to change, so false is returned without a new request.
                            InfoState valueInfoState = paramList[iIndex].GetComState(iSubIndex, InfoSelect.Value);
                            InfoState setValueInfoState = paramList[iIndex].GetComState(iSubIndex, InfoSelect.SetValue);

                            if (((valueInfoState == InfoState.Work) || (valueInfoState == InfoState.Run) ||
                                 (setValueInfoState == InfoState.Work) || (setValueInfoState == InfoState.Run)))
                            {   // On processing SDO request, do not start new one
                                return false;
                            }

                            // Stored value bytes, or null before the first read. When present they
                            // go to getTextValue, whose own result is returned; that result is
                            // false while an enum text list is still loading.
                            byte[] data = paramList[iIndex].EntryData(iSubIndex, tCoEData.dataSw.Value);
                            if (data != null)
                            {
                                return getTextValue(iIndex, iSubIndex, data, paramList[iIndex].SDOEntryType(iSubIndex), ref oText);
                            }
                            else
                            {
                                 // A read is queued only when none is pending and the subindex is
                                 // not marked NotExist, so polling this method keeps at most one
                                 // read outstanding for it.
                                 if (valueInfoState != InfoState.Work && valueInfoState != InfoState.Run 
                                    && valueInfoState != InfoState.NotExist)
                                      AskReq(typeCoEQue.SDORd, iIndex, iSubIndex, 0);
                            }
                            return false;
                        }
                        catch
                        {
                            return false;
                        }
                    case SDOInfoSel.ValueMax:
                    case SDOInfoSel.ValueMin:
                    case SDOInfoSel.ValueDef:
                        try
                        {
                            // Max, Min and Default share this path: Default is the starting choice
                            // and is replaced for Max or Min. When the slave supplied no such
                            // value, the text is "-" and the result true, since nothing more will
                            // arrive for it.
                            dSw = tCoEData.dataSw.Default;
                            if (iInfoSel == SDOInfoSel.ValueMax) dSw = tCoEData.dataSw.Max;
                            else if (iInfoSel == SDOInfoSel.ValueMin) dSw = tCoEData.dataSw.Min;
                            byteVal = paramList[iIndex].EntryData(iSubIndex, dSw);
                            if (byteVal != null)
                            {
                                return getTextValue(iIndex, iSubIndex, byteVal, paramList[iIndex].SDOEntryType(iSubIndex), ref oText);
                            }
                            oText = "-";
                            return true;
                        }
                        catch
                        {
                            return false;
                        }
                    
                    default:
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// Formats SDO bytes for display by CoE data type code; multi-byte values are read with
        /// BitConverter in machine byte order. Returns true when oText holds a final text and false
        /// only while an enum text list is still being fetched. Any exception goes to the catch,
        /// which shows up to 8 bytes as raw hex. That includes the FormatException for an unknown
        /// type and too few bytes for the type.
        /// </summary>
        bool getTextValue(UInt16 iIndex, byte iSubIndex, byte[] iData, UInt16 iDataType, ref string oText)
        {
            // A freshly built NumberFormatInfo does not follow the machine's culture, so floats
            // are written with '.' as the decimal separator on every system.
            NumberFormatInfo nf = new NumberFormatInfo();
            nf.NumberDecimalDigits = 15;
            try
            {
                switch (iDataType)
                {
                    // Only a byte value of exactly 1 gives the true text; every other value,
                    // including 2, gives the false text.
                    case 0x0001:
                        if (iData[0] == 1) oText = ZentaDex_Resource.COE_TXT_TRUE;
                        else oText = ZentaDex_Resource.COE_TXT_FALSE;
                        return true;
                    case 0x0002:        // Int8
                        sbyte si = (sbyte)iData[0];
                        oText = si.ToString();
                        return true;
                    case 0x0003:        // Int16
                        Int16 i16 = BitConverter.ToInt16(iData, 0);
                        oText = i16.ToString();
                        return true;
                    case 0x0004:        // Int32
                        Int32 i32 = BitConverter.ToInt32(iData, 0);
                        oText = i32.ToString();
                        return true;
                    case 0x0005:        // UInt8
                        // For subindex 0 of an object that has subindexes, the byte is the
                        // subindex count and is shown as "> n <". Otherwise it is shown as hex and
                        // decimal, e.g. 0x1A gives "0x1A (26)".
                        if ((iSubIndex == 0) && (paramList[iIndex].MaxSubIndexes> 0))
                        {
                            oText = "> " + iData[0].ToString() + " <";
                        }
                        else oText = "0x" + iData[0].ToString("X") + " (" + iData[0].ToString() + ")";
                        return true;
                    case 0x001E:        // Boolean8
                        oText = "0x" + iData[0].ToString("X") + " (" + iData[0].ToString() + ")"; 
                        return true;
                    case 0x0006:        // UInt16
                        UInt16 ui16 = BitConverter.ToUInt16(iData, 0);
                        // Example: bytes 34 12 give "0x1234 (4660)".
                        oText = "0x" + ui16.ToString("X") + " (" + ui16.ToString() + ")";
                        return true;
                    case 0x0007:        // UInt32
                        // In the mapping ranges 0x1600..0x17FF and 0x1A00..0x1BFF the UInt32 is
                        // split into bit length (byte 0), subindex (byte 1) and object index
                        // (bytes 2-3). Example: 10 01 00 60 gives "0x6000:01, 16", the form
                        // getSimpleValueFromText parses back.
                        if (((iIndex >= 0x1600) && (iIndex <= 0x17FF)) ||
                           ((iIndex >= 0x1A00) && (iIndex <= 0x1BFF)))      // PDO mapping
                        {
                            byte idxLen = iData[0];
                            byte subIdx = iData[1];
                            UInt16 objIdx = BitConverter.ToUInt16(iData, 2);
                            oText = "0x" + objIdx.ToString("X4") + ":" + subIdx.ToString("X2") + ", " + idxLen.ToString();
                        }
                        else
                        {
                            UInt32 ui32 = BitConverter.ToUInt32(iData, 0);
                            oText = "0x" + ui32.ToString("X") + " (" + ui32.ToString() + ")";
                        }
                        return true;
                    case 0x0008:        // Single as float
                        float singleFl = BitConverter.ToSingle(iData, 0);
                        // String.Format with no arguments returns the number text unchanged, since
                        // such text holds no braces.
                        oText = String.Format(Convert.ToString(singleFl, nf), Array.Empty<object>());
                        return true;

                    case 0x0009:        // String (ASCII)
                    case 0x000B:        // String (UTF8)
                        // Type 0x0009 is cut at the first zero byte and decoded as UTF-8, e.g. 41
                        // 42 00 43 gives "AB". Type 0x000B keeps every byte and is decoded with
                        // Encoding.Unicode, which is UTF-16.
                        int strLen = iData.Length;
                        Encoding en = Encoding.UTF8;
                        if (iDataType == 0x000B) { en = Encoding.Unicode; }     // UTF-16
                        else
                        {
                            for (int i = 0; i < strLen; i++)
                            {   // ASCI end is "0"
                                if (iData[i] == 0x00)
                                {
                                    strLen = i;
                                    break;
                                }
                            }
                        }
                        oText = en.GetString(iData, 0, strLen);
                        return true;

                    case 0x000A:        // Octet_string                  
                        // Each byte is shown in hex without leading zero, followed by a space, so
                        // 0A FF gives "A FF ".
                        oText = "";
                        for (int i = 0; i < iData.Length; i++)
                        {
                            oText = oText + iData[i].ToString("X") + " ";
                        }
                        return true;

                    case 0x000C:        // TimeOfDay
                        // The value is read as 8 bytes of .NET ticks; fewer than 8 bytes make
                        // ToInt64 throw, and the catch then shows the bytes in hex.
                        Int64 todTicks = BitConverter.ToInt64(iData, 0);
                        DateTime tod = new DateTime(todTicks);
                        oText = tod.ToString();
                        return true;

                    case 0x000D:        // TimeDifference
                        Int64 tdiff = BitConverter.ToInt64(iData, 0);
                        // Integer division by 100 and then by 60 before the unit text is appended,
                        // so 12000 gives "2 sec".
                        oText = (tdiff / 100 / 60).ToString() + " sec";
                        return true;

                    case 0x0011:        // Read as 64bit float
                        double double64 = BitConverter.ToDouble(iData, 0);
                        oText = String.Format(Convert.ToString(double64, nf), Array.Empty<object>());
                        return true;

                    case 0x0010:        // Read as Integer64
                    case 0x0012:        // Read as Integer40
                    case 0x0013:        // Read as Integer48
                    case 0x0014:
                    case 0x0015:
                        // Shorter signed values are copied into a zeroed 8-byte buffer before
                        // ToInt64, so the upper bytes stay 0; e.g. FF 00 00 00 00 gives 255. More
                        // than 8 bytes overflow the buffer, and the catch shows "err".
                        byte[] newData = new Byte[8];
                        for (int i = 0; i < iData.Length; i++)
                        {
                            newData[i] = iData[i];
                        }
                        Int64 iInt64 = BitConverter.ToInt64(newData, 0);
                        oText = iInt64.ToString();
                        return true;

                    case 0x0016:        // Read as Unsigned24
                    case 0x0018:        // Read as Unsigned40
                    case 0x0019:
                    case 0x001A:
                    case 0x001B:
                        // Same widening for unsigned types: 01 02 03 gives 0x030201 = 197121.
                        byte[] newDataU = new Byte[8];
                        for (int i = 0; i < iData.Length; i++)
                        {
                            newDataU[i] = iData[i];
                        }
                        UInt64 uInt64 = BitConverter.ToUInt64(newDataU, 0);
                        oText =  uInt64.ToString() ;
                        return true;

                    case 0x0030:        // Boolean1
                    case 0x0031:        // Boolean2
                    case 0x0032:        // Boolean3
                    case 0x0033:        // Boolean4
                    case 0x0034:        // Boolean5
                    case 0x0035:        // Boolean6
                    case 0x0036:        // Boolean7
                    case 0x0037:        // Boolean8
                        // Bit-sized booleans show byte 0 in binary without leading zeros, so 0x05
                        // gives "0b101".
                        oText = "0b" + Convert.ToString(iData[0], 2);
                        return true;

                    case 0x0260:        // ARRAY_OF_INTEGER16
                    case 0x0261:        // ARRAY_OF_INTEGER8
                    case 0x0262:        // ARRAY_OF_INTEGER32
                    case 0x0263:        // ARRAY_OF_UNSIGNED32
                        // Array types are not expanded for display; only the word ARRAY is shown.
                        oText = "ARRAY";
                        return true;

                    default:
                        // Enum values: up to 4 bytes are widened to a UInt32. If the enum's texts
                        // are Rdy, the result is "(value) name". If they were never requested or
                        // the last read failed, a read of the enum code is queued and false
                        // returned; while a read is pending, false is returned with no new
                        // request. enumList must already hold the type, or its indexer throws and
                        // the hex fallback is used.
                        if ((iDataType >= 0x0800) && (iDataType <= 0x0FFF))     // ENUM type
                        {   // Enum list type =  0x800 till 0xFFF
                            byte[] uiData = new Byte[4];
                            for (int i = 0; i < iData.Length; i++)
                            {
                                uiData[i] = iData[i];
                            }
                            UInt32 uiValue = BitConverter.ToUInt32(uiData, 0);

                            if (enumList[iDataType].ValueState == InfoState.Rdy)
                            {
                                oText =  "(" + uiValue.ToString() + ") ";
                                oText += enumList[iDataType].GetEnumTxt(uiValue);
                                return true;
                            }
                            else if ((enumList[iDataType].ValueState != InfoState.Work) &&
                                     (enumList[iDataType].ValueState != InfoState.Run))
                            {
                                AskReq(typeCoEQue.SDORd, iDataType, 0, 0);
                                enumList[iDataType].ValueState = InfoState.Work;
                                return false;
                            }
                            return false;
                        }
                        else throw new FormatException();
                }
            }
            catch
            {
                // Fallback for any failure: null data, empty data or more than 8 bytes give "err".
                // Otherwise the bytes appear in received order as two-digit hex, e.g. 34 12 gives
                // "0x3412". The result is still true, so callers stop polling.
                if (iData == null) oText = "err";
                else if (iData.Length == 0 || iData.Length > 8) oText = "err";
                else
                {
                    oText = "0x";
                    foreach (byte b in iData)
                    {
                        oText += b.ToString("X2");
                    }
                }
                return true;
            }
        }

       
        /// <summary>
        /// convert values simple
        /// </summary>
        /// <param name="oTextList">Return byte value of SDO in string type. One element for simple SDO, more elements for complex.
        /// Not used for read/save to slave, only used for output to parXml file</param>
        /// <returns>false on error while simple converting, in this case oTextList returns null</returns>
        public static bool getSimpleTextFromValue(UInt16 iIndex, byte iSubIndex, byte[] iData, UInt16 iDataType, ref List<string> oTextList)
        {
            // Export counterpart of getTextValue. It is static, so it never queues requests or
            // consults enum texts, and enums are written as their bare number. Each result is one
            // list element, except octet strings and the array types, which give one element per
            // byte or item. Texts are plain: decimal numbers, "TRUE"/"FALSE", and no "(n)" suffix.
            NumberFormatInfo nf;
            try
            {
                nf = new NumberFormatInfo();
                nf.NumberDecimalDigits = 15;
                // The output list is created here, so any list the caller passed in is replaced,
                // not appended to.
                oTextList = new List<string>();

                switch (iDataType)
                {
                    case 0x0001:
                        if (iData[0] == 1) oTextList.Add("TRUE");
                        else oTextList.Add("FALSE");
                        return true;
                    case 0x0002:        // Int8
                        sbyte si = (sbyte)iData[0];
                        oTextList.Add(si.ToString());
                        return true;
                    case 0x0003:        // Int16
                        Int16 i16 = BitConverter.ToInt16(iData, 0);
                        oTextList.Add(i16.ToString());
                        return true;
                    case 0x0004:        // Int32
                        Int32 i32 = BitConverter.ToInt32(iData, 0);
                        oTextList.Add(i32.ToString());
                        return true;
                    case 0x0005:        // UInt8
                        oTextList.Add(iData[0].ToString());
                        return true;
                    case 0x001E:        // Boolean8
                        oTextList.Add("0x" + iData[0].ToString("X"));
                        return true;
                    case 0x0006:        // UInt16
                        UInt16 ui16 = BitConverter.ToUInt16(iData, 0);

                        // Indexes 0x1C10..0x1C1F are written as four-digit hex such as "0x0003";
                        // every other UInt16 is written in decimal.
                        if ((0x1C10 <= iIndex) && (iIndex <= 0x1C1F))
                        {   // sync manangers hex values in from : 0x0000
                            oTextList.Add("0x" + ui16.ToString("X4"));
                        }
                        else oTextList.Add(ui16.ToString());
                        
                        return true;
                    case 0x0007:        // UInt32
                        if  (((iIndex >= 0x1600) && (iIndex <= 0x17FF)) ||
                            ((iIndex >= 0x1A00) && (iIndex <= 0x1BFF)))      // PDO mapping
                        {
                            byte idxLen = iData[0];
                            byte subIdx = iData[1];
                            UInt16 objIdx = BitConverter.ToUInt16(iData, 2);
                            oTextList.Add("0x" + objIdx.ToString("X4") + ":" + subIdx.ToString("X2") + ", " + idxLen.ToString());
                        }
                        else
                        {
                            // Other UInt32 values are copied into a zeroed 4-byte buffer first, so
                            // 1 to 3 data bytes still convert (01 02 gives 513). More than 4 bytes
                            // make Array.Copy throw, and the catch takes over.
                            byte[] newData = new Byte[4];
                            Array.Clear(newData, 0, newData.Length);
                            Array.Copy(iData, 0, newData, 0, iData.Length);

                            UInt32 ui32 = BitConverter.ToUInt32(newData, 0);
                            oTextList.Add(ui32.ToString());
                        }
                        return true;
                    case 0x0008:        // Single as float
                        float singleFl = BitConverter.ToSingle(iData, 0);
                        oTextList.Add(String.Format(Convert.ToString(singleFl, nf), Array.Empty<object>()));
                        return true;

                    case 0x0009:        // String (ASCII)
                    case 0x000B:        // String (UTF8)
                        int strLen = iData.Length;
                        // ASCII is used here instead of the UTF-8 used in getTextValue, and only
                        // one trailing zero byte is dropped. Empty data makes iData[strLen-1]
                        // throw, and the catch then returns false with a null list.
                        Encoding en = Encoding.ASCII;
                        if (iDataType == 0x000B) { en = Encoding.Unicode; }     // UTF-16
                        else
                        {
                            if (iData[strLen-1] == 0x00)
                            {   
                                strLen -= 1;
                            }
                        }
                        oTextList.Add(en.GetString(iData, 0, strLen));
                        return true;

                    // Each byte becomes its own element as two-digit hex with prefix, so 0A FF
                    // gives "0x0A" and "0xFF".
                    case 0x000A:        // Octet_string                  
                        for (int i = 0; i < iData.Length; i++)
                        {
                            oTextList.Add("0x" + iData[i].ToString("X2"));
                        }
                        return true;

                    case 0x000C:        // TimeOfDay
                        // The first 6 bytes are taken and the upper four bits of byte 3 cleared,
                        // so bytes 0-3 carry a 28-bit millisecond count. The 48-bit result is
                        // written as hex with at least six digits. Example: 00 00 00 F1 02 00
                        // gives "0x201000000". Fewer than 6 bytes make Array.Copy throw, and the
                        // catch output is used.
                        byte[] tod = new byte[8];
                        Array.Copy(iData, tod, 6);

                        tod[3] = (byte)(tod[3] & 0xF);          // mask 4 bit with ms

                        UInt64 iTod = BitConverter.ToUInt64(tod, 0);

                        oTextList.Add("0x" + iTod.ToString("X6"));
                        return true;



                    case 0x000D:        // TimeDifference
                        // Same 6-byte layout: bytes 4-5 are days, and bytes 0-3, with the top four
                        // bits of byte 3 cleared, are milliseconds. Example: E8 03 00 00 02 00
                        // gives "2 days 1000 ms", one of the forms getSimpleValueFromText accepts.
                        byte[] tdiff = new byte[8];
                        Array.Copy(iData, tdiff, 6);

                        tdiff[3] = (byte)(tdiff[3] & 0xF);          // mask 4 bit with ms

                        oTextList.Add(BitConverter.ToUInt16(tdiff, 4) + " days " +
                                BitConverter.ToUInt32(tdiff, 0) + " ms");
                        return true;

                    case 0x0011:        // Read as 64bit float
                        double double64 = BitConverter.ToDouble(iData, 0);
                        oTextList.Add(String.Format(Convert.ToString(double64, nf), Array.Empty<object>()));
                        return true;

                    case 0x0010:        // Read as Integer64
                    case 0x0012:        // Read as Integer40
                    case 0x0013:        // Read as Integer48
                    case 0x0014:
                    case 0x0015:
                        byte[] newData8 = new Byte[8];
                        // As in getTextValue, shorter signed values are widened into a zeroed
                        // 8-byte buffer before ToInt64.
                        for (int i = 0; i < iData.Length; i++)
                        {
                            newData8[i] = iData[i];
                        }
                        oTextList.Add(BitConverter.ToInt64(newData8, 0).ToString());

                        return true;

                    case 0x0016:        // Read as Unsigned24
                    case 0x0018:        // Read as Unsigned40
                    case 0x0019:
                    case 0x001A:
                    case 0x001B:
                        byte[] newDataU = new Byte[8];
                        for (int i = 0; i < iData.Length; i++)
                        {
                            newDataU[i] = iData[i];
                        }
                        oTextList.Add(BitConverter.ToUInt64(newDataU, 0).ToString());
                        return true;

                    case 0x0030:        // Boolean1
                    case 0x0031:        // Boolean2
                    case 0x0032:        // Boolean3
                    case 0x0033:        // Boolean4
                    case 0x0034:        // Boolean5
                    case 0x0035:        // Boolean6
                    case 0x0036:        // Boolean7
                    case 0x0037:        // Boolean8
                        oTextList.Add("0b" + Convert.ToString(iData[0], 2));
                        return true;
                    case 0x002D:        // BitString1
                        // BitString1 shows byte 0 in binary without leading zeros.
                        oTextList.Add("0b" + Convert.ToString(iData[0], 2));
                        return true;
                    case 0x002E:        // BitString2
                        // BitString2 and BitString3 print each byte in binary without leading
                        // zeros, highest byte first, joined by '-'; e.g. 05 01 gives "0b1-101".
                        // BitString3 reads bytes 0..3, so shorter data throws and the hex fallback
                        // applies.
                        oTextList.Add("0b" + Convert.ToString(iData[1], 2) + "-" + Convert.ToString(iData[0], 2));
                        return true;
                    case 0x002F:        // BitString3
                        oTextList.Add("0b" + Convert.ToString(iData[3], 2) + "-" + Convert.ToString(iData[2], 2) + "-" +
                            Convert.ToString(iData[1], 2) + "-" + Convert.ToString(iData[0], 2));
                        return true;

                    case 0x0260:        // ARRAY_OF_INTEGER16
                        // Arrays of 16-bit values need an even byte count. Otherwise the list is
                        // set to null and false returned, the same contract as a conversion error;
                        // the 32-bit arrays below need a multiple of 4 in the same way.
                        if (iData.Length % 2 == 0)
                        {
                            for (int i = 0; i < iData.Length; i += 2)
                            {
                                oTextList.Add(BitConverter.ToInt16(iData, i).ToString());
                            }
                            return true;
                        }
                        else
                        {
                            oTextList = null;
                            return false;
                        }

                    case 0x0261:        // ARRAY_OF_INTEGER8
                        // Each byte is written as an unsigned decimal 0..255, so FF gives "255".
                        for (int i = 0; i < iData.Length; i++)
                        {
                            oTextList.Add(iData[i].ToString());
                        }
                        return true;

                    case 0x0262:        // ARRAY_OF_INTEGER32
                        if (iData.Length % 4 == 0)
                        {
                            for (int i = 0; i < iData.Length; i += 4)
                            {

                                oTextList.Add(BitConverter.ToInt32(iData, i).ToString());
                            }
                            return true;
                        }
                        else
                        {
                            oTextList = null;
                            return false;
                        }

                    case 0x0263:        // ARRAY_OF_UNSIGNED32
                        if (iData.Length % 4 == 0)
                        {
                            for (int i = 0; i < iData.Length; i += 4)
                            {
                                UInt32 intValue = BitConverter.ToUInt32(iData, i);
                                // Unsigned 32-bit items are written as eight-digit hex with
                                // prefix, so 01 00 00 00 gives "0x00000001".
                                oTextList.Add("0x" + intValue.ToString("X8"));
                            }
                            return true;
                        }
                        else
                        {
                            oTextList = null;
                            return false;
                        }

                    default:
                        // Enum values are written as their plain decimal number. More than 4 bytes
                        // overflow the 4-byte buffer, and the catch takes over.
                        if ((iDataType >= 0x0800) && (iDataType <= 0x0FFF))     // ENUM type
                        {   // Enum list type =  0x800 till 0xFFF
                            byte[] uiData = new Byte[4];
                            for (int i = 0; i < iData.Length; i++)
                            {
                                uiData[i] = iData[i];
                            }
                            UInt32 uiValue = BitConverter.ToUInt32(uiData, 0);

                            oTextList.Add(uiValue.ToString());
                            return true;

                        }
                        else
                        {
                            // Unknown types become one element of concatenated two-digit hex bytes
                            // without prefix, e.g. 01 AB gives "01AB". The default branch of
                            // getSimpleValueFromText reads that back into the same bytes.
                            oTextList.Add("");
                            for (int i = 0; i < iData.Length; i++)
                            {
                                oTextList[0] += iData[i].ToString("X2");
                            }
                            return true;
                        }

                }
            }
            catch
            {
                // Fallback for 1 to 8 bytes: each byte is put in front, so the text reads highest
                // byte first, e.g. 34 12 gives "0x1234". getTextValue's fallback keeps received
                // order instead. Anything else gives a null list and false.
                if (iData != null && iData.Length != 0 && iData.Length <= 8)
                {
                    oTextList.Add("");
                    foreach (byte b in iData)
                    {
                        oTextList[0] = b.ToString("X2") + oTextList[0];
                    }

                    oTextList[0] = "0x" + oTextList[0];
                    return true;

                }
                else
                {
                    oTextList = null;
                    return false;
                }
            }
        }


        /// <summary>
        /// Bit->Byte converting
        /// iDataType 0x05 -> 1 byte, 0x30 -> 1bit
        /// </summary>
        /// <returns>returns false on converting errors. In this case oData and oBitLen is not defined</returns>
        public static bool getSimpleValueFromText(UInt16 iIndex, byte iSubIndex, ref Byte[] oData, out UInt16 oBitLen, UInt16 iDataType, List<string> iTextValList)
        {
            // Parses text back into SDO bytes for a CoE data type code. Only iTextValList[0] is
            // used, except for octet strings and the array types, which take one element per byte
            // or item. On success oData receives the new little-endian bytes and oBitLen their
            // size in bits. On failure the result is false, oBitLen is 0 and oData keeps what the
            // caller passed. An empty list throws on the first read and gives false.
            byte[] newVal = null;
            try
            {
                NumberFormatInfo nf = new NumberFormatInfo();
                nf.NumberDecimalDigits = 15;
                // Radix for the undecorated number paths below; in the signed and unsigned integer
                // cases a "0x" prefix switches to base 16 instead.
                int NumberBase = 10;     // 10;       // Number radix
                String valStr = iTextValList[0];

                switch (iDataType)
                {
                    case 0x0001:            // BOOLEAN
                        newVal = new byte[1];
                        oBitLen = 1;
                        // Accepts TRUE/T/1 and FALSE/F/0 with letters in any case. Anything else
                        // throws an ArgumentNullException, which here and in later branches only
                        // serves to reach the catch and return false.
                        if ((valStr.ToUpper() == "TRUE") || (valStr.ToUpper() == "T") || (valStr == "1"))
                        {
                            newVal[0] = 0x01;
                        }
                        else if ((valStr.ToUpper() == "FALSE") || (valStr.ToUpper() == "F") || (valStr == "0"))
                        {
                            newVal[0] = 0x00;
                        }
                        else throw new ArgumentNullException();
                        break;
                    case 0x0002:        // Int8
                        oBitLen = 8;
                        // Hex input has its prefix removed, every '-' stripped and the text
                        // trimmed. Convert.ToSByte with base 16 reads the bits as two's
                        // complement, so "0xFF" gives the byte FF, i.e. -1.
                        if ((valStr.StartsWith("0x")) || (valStr.StartsWith("0X")))
                        {
                            valStr = valStr.Remove(0, 2);
                            valStr = valStr.Replace("-", "");
                            valStr = valStr.Trim();
                            newVal = BitConverter.GetBytes(Convert.ToSByte(valStr, 16));
                        }
                        else newVal = BitConverter.GetBytes(Convert.ToSByte(valStr, 10));
                        break;
                    case 0x0003:        // Int16
                        oBitLen = 16;
                        if ((valStr.StartsWith("0x")) || (valStr.StartsWith("0X")))
                        {
                            valStr = valStr.Remove(0, 2);
                            valStr = valStr.Replace("-", "");
                            valStr = valStr.Trim();
                            newVal = BitConverter.GetBytes(Convert.ToInt16(valStr, 16));
                        }
                        else newVal = BitConverter.GetBytes(Convert.ToInt16(valStr, 10));
                        break;
                    case 0x0004:        // Int32
                        oBitLen = 32;
                        if ((valStr.StartsWith("0x")) || (valStr.StartsWith("0X")))
                        {
                            valStr = valStr.Remove(0, 2);
                            valStr = valStr.Replace("-", "");
                            valStr = valStr.Trim();
                            newVal = BitConverter.GetBytes(Convert.ToInt32(valStr, 16));
                        }
                        else newVal = BitConverter.GetBytes(Convert.ToInt32(valStr, 10));
                        break;
                    case 0x0005:        // UInt8               
                    case 0x001E:     // Boolean8
                    case 0x0030:        // Boolean1
                    case 0x0031:        // Boolean2
                    case 0x0032:        // Boolean3
                    case 0x0033:        // Boolean4
                    case 0x0034:        // Boolean5
                    case 0x0035:        // Boolean6
                    case 0x0036:        // Boolean7
                    case 0x0037:        // Boolean8
                        // oBitLen is 8 for UInt8 and Boolean8 (0x001E). For 0x0030..0x0037 it is
                        // the type code minus 47, so 0x0030 (48) gives 1 bit and 0x0037 (55) gives
                        // 8. The value may be 0b binary, 0x hex or decimal, and always fills one
                        // whole byte.
                        oBitLen = ((iDataType >= 0x0030) && (iDataType <= 0x0037)) ? (ushort)(iDataType - 47) : (ushort)8;     // 1,2,3,4
                        newVal = new byte[1];
                        if ((valStr.StartsWith("0b")) || (valStr.StartsWith("0B")))
                        {
                            valStr = valStr.Remove(0, 2);
                            valStr = valStr.Replace("-", "");
                            valStr = valStr.Trim();
                            // Binary text such as "0b101" gives 0x05; more than 8 digits overflow
                            // Convert.ToByte and give false.
                            newVal[0] = (Convert.ToByte(valStr, 2));
                        }
                        else if ((valStr.StartsWith("0x")) || (valStr.StartsWith("0X")))
                        {
                            valStr = valStr.Remove(0, 2);
                            valStr = valStr.Replace("-", "");
                            valStr = valStr.Trim();
                            newVal[0] = (Convert.ToByte(valStr, 16));
                        }
                        else newVal[0] = (Convert.ToByte(valStr.Trim(), 10));
                        break;
                    case 0x002D:        // BitString1
                        // BitString1 to 3 accept only 0b input, with '-' separators removed before
                        // parsing, so "0b1-0" reads as binary 10 = 2. The preset buffers are
                        // replaced by the BitConverter output, so BitString3 yields 4 bytes with
                        // oBitLen 32.
                        oBitLen = 8;
                        newVal = new byte[1];
                        if ((valStr.StartsWith("0b")) || (valStr.StartsWith("0B")))
                        {
                            valStr = valStr.Remove(0, 2);
                            valStr = valStr.Replace("-", "");
                            valStr = valStr.Trim();
                            newVal = (BitConverter.GetBytes(Convert.ToByte(valStr, 2)));
                        }
                        else throw new ArgumentNullException();
                        break;
                    case 0x002E:        // BitString2
                        oBitLen = 16;
                        newVal = new byte[2];
                        if ((valStr.StartsWith("0b")) || (valStr.StartsWith("0B")))
                        {
                            valStr = valStr.Remove(0, 2);
                            valStr = valStr.Replace("-", "");
                            valStr = valStr.Trim();
                            newVal = (BitConverter.GetBytes(Convert.ToUInt16(valStr, 2)));
                        }
                        else throw new ArgumentNullException();
                        break;
                    case 0x002F:        // BitString3
                        oBitLen = 32;
                        newVal = new byte[3];
                        if ((valStr.StartsWith("0b")) || (valStr.StartsWith("0B")))
                        {
                            valStr = valStr.Remove(0, 2);
                            valStr = valStr.Replace("-", "");
                            valStr = valStr.Trim();
                            newVal = BitConverter.GetBytes(Convert.ToUInt32(valStr, 2));
                        }
                        else throw new ArgumentNullException();
                        break;
                    case 0x0006:        // UInt16
                        oBitLen = 16;
                        if ((valStr.StartsWith("0x")) || (valStr.StartsWith("0X")))
                        {
                            valStr = valStr.Remove(0, 2);
                            valStr = valStr.Replace("-", "");
                            valStr = valStr.Trim();
                            newVal = BitConverter.GetBytes(Convert.ToUInt16(valStr, 16));
                        }
                        else newVal = BitConverter.GetBytes(Convert.ToUInt16(valStr, 10));
                        break;
                    case 0x0007:        // UInt32
                        oBitLen = 32;

                        // Text holding ':' plus ',' or '.' is a mapping entry "0xIIII:SS, LL",
                        // split on ':', ',' and '.'. The index (hex, must start with 0x) goes to
                        // bytes 2-3, the subindex (hex) to byte 1 and the bit length (decimal) to
                        // byte 0. Example: "0x6000:01, 16" gives 10 01 00 60. Text with ':' but
                        // neither separator falls through to the plain number parse below.
                        if (valStr.IndexOf(":") > -1)
                        {
                            if ((valStr.IndexOf(",") > -1) || (valStr.IndexOf(".") > -1))
                            {   // PDO Mapping
                                valStr = valStr.Trim();

                                newVal = new Byte[4];

                                string[] strArr = valStr.Split(new char[] { ':', ',', '.' });

                                if ((strArr[0].StartsWith("0x")) || (strArr[0].StartsWith("0X")))
                                {
                                    valStr = strArr[0];
                                    valStr = valStr.Remove(0, 2);
                                    valStr = valStr.Replace("-", "");
                                    valStr = valStr.Trim();
                                    Array.Copy(BitConverter.GetBytes(Convert.ToUInt16(valStr.Trim(), 16)), 0, newVal, 2, 2);

                                    newVal[0] = Convert.ToByte(strArr[2].Trim());
                                    newVal[1] = Convert.ToByte(strArr[1].Trim(), 16);
                                    break;
                                }
                                else throw new FormatException();
                            }
                        }
                        // Plain UInt32: 0x hex or decimal, 4 bytes.
                        if (valStr.StartsWith("0x") || valStr.StartsWith("0X"))
                        {
                            valStr = valStr.Remove(0, 2);
                            valStr = valStr.Replace("-", "");
                            valStr = valStr.Trim();
                            newVal = BitConverter.GetBytes(Convert.ToUInt32(valStr, 16));
                        }
                        else newVal = BitConverter.GetBytes(Convert.ToUInt32(valStr, NumberBase));
                        break;

                    case 0x0008:        // Single as float
                        oBitLen = 32;
                        // The provider is culture-independent, so '.' is the decimal separator
                        // whatever the machine's culture.
                        newVal = BitConverter.GetBytes(Convert.ToSingle(valStr, nf));
                        break;

                    case 0x0009:        // String (ASCII)
                    case 0x000B:        // String (UTF8)
                        Encoding en = Encoding.ASCII;
                        if (iDataType == 0x000B) { en = Encoding.Unicode; }     // UTF-16
                        // Strings become ASCII or UTF-16 bytes without a terminating zero, at 8
                        // bits per byte; "AB" as type 0x0009 gives 41 42 and 16 bits.
                        newVal = en.GetBytes(valStr);
                        oBitLen = (UInt16)(newVal.Length * 8);
                        break;

                    case 0x000A:        // Octet_string
                        // One byte per list element in 0x hex or decimal; e.g. ["0x0A", "255"]
                        // gives 0A FF and 16 bits.
                        oBitLen = (ushort)(iTextValList.Count * 8);
                        newVal = new byte[iTextValList.Count];
                        for (int i = 0; i < iTextValList.Count; i++)
                        {
                            valStr = iTextValList[i];
                            if ((valStr.StartsWith("0x")) || (valStr.StartsWith("0X")))
                            {
                                valStr = valStr.Remove(0, 2);
                                valStr = valStr.Replace("-", "");
                                valStr = valStr.Trim();
                                newVal[i] = Convert.ToByte(valStr, 16);
                            }
                            else newVal[i] = Convert.ToByte(valStr, NumberBase);
                        }
                        break;

                    case 0x000C:        // TimeOfDay
                        oBitLen = 48;

                        if (valStr.StartsWith("0x") || valStr.StartsWith("0X"))
                        {
                            valStr = valStr.Remove(0, 2);
                            valStr = valStr.Replace("-", "");
                            valStr = valStr.Trim();
                            // Hex text is taken as a 64-bit number; all 8 bytes from GetBytes are
                            // returned while oBitLen stays 48.
                            newVal = BitConverter.GetBytes(Convert.ToUInt64(valStr, 16));
                        }
                        else
                        {
                            valStr = valStr.Trim();
                            // Other text must be "Y.M.D h:m:s:ms" with a single space between date
                            // and time. A missing time part makes Split(' ')[1] throw, and fewer
                            // than four time fields fail on hms[3].
                            string dateStr = valStr.Split(' ')[0];
                            dateStr = dateStr.Trim();
                            string timeStr = valStr.Split(' ')[1];
                            timeStr = timeStr.Trim();

                            string[] dmy = dateStr.Split('.');
                            string[] hms = timeStr.Split(':');

                            // Reference point for the day count: the day field holds whole days
                            // since this date, the millisecond field the rest.
                            DateTime dt1984 = new DateTime(1984, 1, 1);
                            int Year = Convert.ToInt32(dmy[0]);
                            int Month = Convert.ToInt32(dmy[1]);
                            int Day = Convert.ToInt32(dmy[2]);
                            int Hour = Convert.ToInt32(hms[0]);
                            int Minute  = Convert.ToInt32(hms[1]);
                            int Second = Convert.ToInt32(hms[2]);
                            int Milisecond = Convert.ToInt32(hms[3]);
                        
                            DateTime newT = new DateTime( Year, Month, Day, Hour, Minute, Second, Milisecond);
                            TimeSpan ts = newT.Subtract(dt1984);

                            // Example: a time 10 days and 1.5 s after the reference gives day
                            // bytes 4-5 = 0A 00 and millisecond bytes 0-3 = DC 05 00 00.
                            UInt16 objDay = (UInt16)ts.TotalDays;
                            UInt64 objMs = ((UInt64)ts.TotalMilliseconds - ((UInt64)ts.TotalDays * 86400000));

                            // More than 65535 days does not fit the 2-byte day field, and
                            // milliseconds above 2^28 are refused; both give false.
                            if (ts.TotalDays > 65535 || objMs > Math.Pow(2,28))
                            {
                                throw new ArgumentNullException();
                            }

                            newVal = new byte[6];
                            Array.Copy(BitConverter.GetBytes(objDay), 0, newVal, 4, 2);
                            Array.Copy(BitConverter.GetBytes(objMs), 0, newVal, 0, 4);
                        }
                        break;

                    case 0x000D:        // TimeDifference
                        oBitLen = 48;
                        // Accepted forms are "N", "N ms" and "D days N ms", with single spaces. N
                        // fills bytes 0-3 and D fills bytes 4-5. Byte 3 above 15 means N needs
                        // more than 28 bits (N ≥ 268435456) and is refused. Example: "2 days 1000
                        // ms" gives E8 03 00 00 02 00.
                        valStr = valStr.Trim();

                        string[] mylist = valStr.Split(' ');

                        newVal = new byte[6];

                        if (mylist.Length == 1)
                        {
                            // A bare number is taken as milliseconds only; the day bytes stay 0.
                            Array.Copy(BitConverter.GetBytes(Convert.ToUInt32(valStr)), newVal, 4);

                            if (newVal[3] > 15) { throw new ArgumentNullException(); }
                        }
                        else if (mylist.Length == 2 && mylist[1] == "ms")
                        {
                            Array.Copy(BitConverter.GetBytes(Convert.ToUInt32(mylist[0])), newVal, 4);


                            if (newVal[3] > 15) { throw new ArgumentNullException(); }
                        }
                        else if (mylist.Length == 4 && mylist[1] == "days" && mylist[3] == "ms")
                        {
                            Array.Copy(BitConverter.GetBytes(Convert.ToUInt32(mylist[2])), newVal, 4);
                            Array.Copy(BitConverter.GetBytes(Convert.ToUInt16(mylist[0])), 0, newVal, 4, 2);

                            if (newVal[3] > 15) { throw new ArgumentNullException(); }
                        }
                        else throw new ArgumentNullException();
                       
                        break;

                    case 0x0012:        // Set as Integer40
                    case 0x0013:        // Set as Integer48
                    case 0x0014:
                    case 0x0015:
                        // Bit size is 40 + 8 × (type − 0x12): 0x12 gives 40, 0x13 gives 48, 0x14
                        // gives 56 and 0x15 gives 64. The bytes are always the full 8 from
                        // GetBytes; only oBitLen tells how many count.
                        oBitLen = (UInt16)(40 + ((iDataType - 0x0012) * 8));
                        newVal = BitConverter.GetBytes(Convert.ToInt64(valStr, NumberBase));
                        break;

                    case 0x0011:        // Set as 64bit float
                        oBitLen = 64;
                        newVal = BitConverter.GetBytes(Convert.ToDouble(valStr, nf));
                        break;

                    case 0x0010:        // Set as Integer64
                        oBitLen = 64;
                        newVal = BitConverter.GetBytes(Convert.ToInt64(valStr, NumberBase));
                        break;

                    case 0x0016:        // Set as Unsigned24
                        // Only type 0x0016 reaches this case, so the expression gives 24; the 8
                        // bytes from GetBytes are returned as they are.
                        oBitLen = (UInt16)(iDataType == 0x0016 ? 24 : 40 + ((iDataType - 0x0018) * 8));
                        newVal = BitConverter.GetBytes(Convert.ToUInt64(valStr, NumberBase));
                        break;

                    case 0x0018:        // Set as Unsigned40
                    case 0x0019:
                    case 0x001A:
                    case 0x001B:
                        // Bit size is 40 + 8 × (type − 0x18): 0x18 gives 40, 0x19 gives 48, 0x1A
                        // gives 56 and 0x1B gives 64.
                        oBitLen = (UInt16)(40 + ((iDataType - 0x0018) * 8));
                        newVal = BitConverter.GetBytes(Convert.ToUInt64(valStr, NumberBase));
                        break;


                    case 0x0260:        // ARRAY_OF_INTEGER16       =   Array of Int16

                        // Array types take one decimal list element per item and pack them
                        // little-endian; ["1", "-1"] as ARRAY_OF_INTEGER16 gives 01 00 FF FF and
                        // 32 bits.
                        oBitLen = (UInt16)(iTextValList.Count * 16);
                        newVal = new byte[iTextValList.Count * 2];
                        for (int i = 0; i < iTextValList.Count; i++)
                        {
                            Array.Copy(BitConverter.GetBytes(Convert.ToInt16(iTextValList[i])), 0, newVal, i * 2, 2);
                        }
                        break;

                    case 0x0261:        // ARRAY_OF_INTEGER8        =   Array of Int8
                        oBitLen = (UInt16)(iTextValList.Count * 8);
                        newVal = new byte[iTextValList.Count];
                        for (int i = 0; i < iTextValList.Count; i++)
                        {
                            // Int8 items are parsed as signed and stored as their byte, so "-1"
                            // gives FF.
                            newVal[i] = (byte)Convert.ToSByte(iTextValList[i]);
                        }
                        break;

                    case 0x0262:        // ARRAY_OF_INTEGER32       =   Array of Int32
                        oBitLen = (UInt16)(iTextValList.Count * 32);
                        newVal = new byte[iTextValList.Count * 4];
                        for (int i = 0; i < iTextValList.Count; i++)
                        {
                            Array.Copy(BitConverter.GetBytes(Convert.ToInt32(iTextValList[i])), 0, newVal, i * 4, 4);
                        }
                        break;

                    case 0x0263:        // ARRAY_OF_UNSIGNED32      =   Array of UInt32
                        oBitLen = (UInt16)(iTextValList.Count * 32);
                        newVal = new byte[iTextValList.Count * 4];
                        for (int i = 0; i < iTextValList.Count; i++)
                        {
                            Array.Copy(BitConverter.GetBytes(Convert.ToUInt32(iTextValList[i])), 0, newVal, i * 4, 4);
                        }
                        break;

                    default:

                        // Enum values are parsed as a decimal UInt32 over the whole text, giving 4
                        // bytes and 32 bits. Text in the "(n) name" display form does not convert
                        // and gives false.
                        if ((iDataType >= 0x0800) && (iDataType <= 0x0FFF))     // ENUM type
                        {   // Enum list type =  0x800 till 0xFFF
                            oBitLen = 32;

                            if (valStr.IndexOf("(") > -1)
                            {
                                String enumIdx = valStr.Substring(0, valStr.IndexOf("(") - 1);
                            }

                            newVal = BitConverter.GetBytes(Convert.ToUInt32(valStr, NumberBase));
                            break;
                        }
                        else
                        {
                            // Unknown types expect an even number of hex digits without prefix,
                            // two per byte; "01AB" gives 01 AB and oBitLen 16 at 4 bits per digit.
                            // An odd count throws and gives false.
                            oBitLen = (ushort)(valStr.Length * 4);
                            if (valStr.Length % 2 == 0)
                            {
                                newVal = new byte[(valStr.Length) / 2];
                                for (int i = 0; i < valStr.Length; i += 2)
                                {
                                    newVal[i / 2] = Convert.ToByte(valStr.Substring(i, 2), 16);
                                }
                            }
                            else
                            {
                                throw new FormatException();
                            }

                            break;
                        }
                }
                // oData is assigned only here, after every step has succeeded.
                oData = newVal;
                return true;
            }
            catch
            {
                newVal = null;
                oBitLen = 0;
                return false;
            }
        }

        /// <summary>
        /// return true if SDO list is ready
        /// function start reading from slave if it is ready
        /// </summary>
        public bool IsListRdy()
        {
            // Polling entry point for the object list; it returns true only in Rdy. While a
            // dictionary load runs or after one failed (NotExist), it returns false and does
            // nothing. In other idle states it either asks the slave for list type 0 (see setData)
            // or, once the list is NotSupported, loads the XML dictionary.
            if (dicionaryInProcress || listState == InfoState.NotExist)
                return false;
            else if (listState == InfoState.Rdy)
                return true;

            else if (listState != InfoState.Work && listState != InfoState.Run)
            {
                if (listState != InfoState.NotSupported)
                {
                    // The request is sent only when the AL state's low nibble is above 1 (past
                    // Init) and the slave is not in Bootstrap; otherwise nothing is sent and the
                    // caller keeps polling. Each request raises listRdTries, which MBCoECallBack
                    // compares with 50.
                    if ((((short)parentSl.ALstate & 0x0F) > 1) &&
                        ((parentSl.ALstate & tALStatus.AllStates) != tALStatus.Bootstrap))
                    {
                        listRdTries++;
                        AskReq(typeCoEQue.ODListReq, 0, 0, 0);
                    }
                }
                else
                {
                    // The XML dictionary loads synchronously in this call. On success it sets Rdy
                    // for the next poll, while this call still returns false.
                    ReadXmlDictionary();
                } 
            }
            return false;
        }

        /// <summary>
        /// return cData.CoeInfoState
        /// </summary>
        public InfoState GetListState() 
        {
            return listState; 
        }

        /// <summary>
        /// sets cData.CoeInfoState to iInfoState
        /// </summary>
        public void SetListState(InfoState iInfoState) 
        { 
            // Lets outside code force the list state; setting Init, for example, makes the next
            // IsListRdy poll request the list again.
            listState = iInfoState; 
        }

        /// <summary>
        /// Builds the dictionary from the EtherCAT XML files instead of the slave. It runs only
        /// when no earlier attempt failed and the tryXmlDictIfSDONotSupported setting is on.
        /// Meanwhile dicionaryInProcress makes IsListRdy return false. Success marks the list Rdy;
        /// failure logs the error and sets NotExist and dicionaryAlreadyFailed, so later polls do
        /// nothing until DicionaryAlreadyFailed is reset. Returns true only on success.
        /// </summary>
        public bool ReadXmlDictionary()
        {
            try
            {
                if (!dicionaryAlreadyFailed &&
                    (ConfigurationView.SettingFlag & SettingFlags.tryXmlDictIfSDONotSupported) == SettingFlags.tryXmlDictIfSDONotSupported)
                {
                    dicionaryInProcress = true;
                    String errMsg = "";
                    // The second step runs only if the first succeeded, and errMsg holds the
                    // message of whichever failed. BuildCoEParamsFromDictionary installs its
                    // result through parentSl.mailCoE.
                    if (ReadXmlDictionaryFromFile(parentSl, out errMsg) && BuildCoEParamsFromDictionary(parentSl, out errMsg))
                    {
                        // A message box is shown on this thread before the flags are set; other
                        // threads polling IsListRdy meanwhile get false because
                        // dicionaryInProcress is still true.
                        VELRETORMessageBox.Show(null, "Object Dictionary reading: OK", "Info", VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Information, VELRETORMessageBoxDefaultButton.Button1);
                        CMessages.SetMsgFromCSharp(0, 9, 167, parentSl.physNum + 1, 0, 0, 0, " Object Dictionary reading: OK");
                        listState = InfoState.Rdy;
                        paramsFromXmlDictionary = true;
                        dicionaryAlreadyFailed = false;
                        dicionaryInProcress = false;
                        return true;
                    }
                    // The logged text joins the resource message with the message from the failing
                    // step.
                    CMessages.SetMsgFromCSharp(0, 9, 167, parentSl.physNum + 1, 0, 0, 0, ZentaDex_Resource.PAR_ERR_OBJDICTERROR + "\n" + errMsg);
                    listState = InfoState.NotExist;
                    paramsFromXmlDictionary = false;
                    dicionaryAlreadyFailed = true;
                    dicionaryInProcress = false;
                }
                return false;
            }
            catch
            {
                // An exception leaves listState as it was but still blocks further attempts
                // through dicionaryAlreadyFailed.
                paramsFromXmlDictionary = false;
                dicionaryAlreadyFailed = true;
                dicionaryInProcress = false;
                return false;
            }
        }

        /// <summary>
        /// ReadXmlDictionaryFromFile
        /// </summary>
        /// <param name="pSlave">Slave whose profiles in this Slave's profile has to be read</param>
        /// <param name="oErrMessage">Error's description message</param>
        public static bool ReadXmlDictionaryFromFile(Slave pSlave, out String oErrMessage)
        {
            // Reads every *.xml file in the configured EtherCAT XML folder with dictionary reading
            // enabled. The reader matches against a temporary slave built from pSlave's prodCode,
            // revNum, serNum and vendId, and only that slave's profiles are copied to pSlave. Any
            // exception, such as a missing folder, gives false.
            try
            {
                DirectoryInfo ECATXmlDir = new DirectoryInfo(Config.PathECATXml);
                FileInfo[] fileI = ECATXmlDir.GetFiles("*.xml");

                List<Vendor> dummyListVendor = new List<Vendor>();
                List<Slave> dummyListSlave = new List<Slave>();
                dummyListSlave.Add(new Slave("", pSlave.prodCode, pSlave.revNum, pSlave.serNum, pSlave.vendId, 0, 0));
                bool dummyBool = false;
                ImageList listImages = null;
                EcatXMLReader xReader = new EcatXMLReader(fileI, ref listImages);
                xReader.readDictionary = true;
                xReader.readDictionaryExit = true;

                xReader.xmlRead(dummyListVendor, dummyListSlave, ref dummyBool, null);

                // pSlave.profiles is replaced with whatever the reader stored on the temporary
                // slave.
                pSlave.profiles = dummyListSlave[0].profiles;

                oErrMessage = "";
                return true;
            }
            catch (Exception ex)
            {
                // The error text is the exception message followed by a fixed error code for the
                // caller to show.
                oErrMessage = ex.Message + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0A5" + "\n";
                return false;
            }
        }

        /// <summary>
        /// Turns the Dictionary of the first profile in pSlave.profiles into a full tCoESDO table
        /// plus lists of Tx and Rx mappable entries, then installs them with
        /// SetParamsFromDictionary. Each object becomes VAR (a base type, one entry at subindex 0),
        /// RECORD (a type with SubItems) or a single-entry enum object. Entries are marked fully
        /// described but carry no value. Structural errors throw FormatException and end in false
        /// with the message. Some mismatches are only logged, or can be aborted by the user when
        /// showAllXmlDictionaryError is set.
        /// </summary>
        public static bool BuildCoEParamsFromDictionary(Slave pSlave, out String oErrMessage)
        {
            // Limits the "less than two Items" message to one per call.
            bool errReported = false;
            try
            {
                if (pSlave.profiles != null && pSlave.profiles.Count != 0)
                {
                    DictionaryType devDict = pSlave.profiles[0].Dictionary;
                    if (devDict != null)
                    {
                        if (devDict.Objects != null && devDict.Objects.Length != 0)
                        {
                            // A local table is filled and handed over only at the end, so an error
                            // part-way leaves the current dictionary untouched.
                            SortedList<ushort, tCoESDO> paramList = new SortedList<ushort, tCoESDO>();
                            List<ushort> xmlAllObjList = new List<ushort>();
                            List<Entry> xmlTxEntryList = new List<Entry>();
                            List<Entry> xmlRxEntryList = new List<Entry>();

                            tCoESDO coeSdo;

                            int nObj = 0;
                            foreach (ObjectType obj in devDict.Objects)
                            {
                                // HexDecValueToUint converts the XML index text, and the cast
                                // keeps its low 16 bits.
                                ushort objIndex = (ushort)PDOSettingsView.HexDecValueToUint(obj.Index);
                                coeSdo = new tCoESDO(objIndex);

                                EcatDataTypes.BaseType cBaseType;
                                int byteArrSize;
                                // IsXmlBaseType gives the base type and a size that is -1 for
                                // fixed types. When that size is not -1, it replaces the base
                                // type's BitLength as the entry's bit length.
                                if (EcatDataTypes.IsXmlBaseType(obj.Type, out cBaseType, out byteArrSize))
                                {
                                    // Object code 7 with the object's own data type and a single
                                    // entry at subindex 0, which reuses the object name as its
                                    // description.
                                    coeSdo.SetObjectCode = 0x00000007;           // "VAR"
                                    coeSdo.SetObjectDataType = cBaseType.Index;
                                    coeSdo.SetObjectName = obj.Name[0].Value;
                                    coeSdo.SetMaxSubIndex = 0;

                                    tCoEEntry newEntry = new tCoEEntry(0);
                                    newEntry.SetDescription = coeSdo.ObjName;
                                    newEntry.SetDataType = coeSdo.ObjDataType;
                                    newEntry.SetBitLength = (ushort)(byteArrSize != -1 ? byteArrSize : cBaseType.BitLength);

                                    // A value above 0xFFFF ends the whole load with an error.
                                    if (byteArrSize > 0xFFFF)
                                        throw new FormatException("Array size exceeds the size limit! INDEX: 0x" + coeSdo.IndexString(0) +
                                                            "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0CC");
                                    
                                    String pdoMode; 
                                    // IsMappable returns the PDO direction as text. A 'T' anywhere
                                    // (any case) adds the entry to the Tx list and an 'R' to the
                                    // Rx list, so "TR" adds it to both. In this VAR case a failed
                                    // coeEntryToSlaveEntry is skipped silently, while the sub item
                                    // cases show a map error box.
                                    if (PDOSettingsView.IsMappable(obj, null, out pdoMode))
                                    {
                                        Entry newSlEntry = null;
                                        if (pdoMode.ToUpper().IndexOf("T") > -1)
                                        {
                                            if (PDOSettingsView.coeEntryToSlaveEntry(newEntry, objIndex,
                                                                                     cBaseType, ref newSlEntry))
                                            {
                                                xmlTxEntryList.Add(newSlEntry);
                                            }
                                        }
                                        if (pdoMode.ToUpper().IndexOf("R") > -1)
                                        {
                                            if (PDOSettingsView.coeEntryToSlaveEntry(newEntry, objIndex,
                                                                                     cBaseType, ref newSlEntry))
                                            {
                                                xmlRxEntryList.Add(newSlEntry);
                                            }
                                        }
                                    }
                                    // Entries from XML count as complete descriptions
                                    // (CoEValueInfo.All, InfoReqState Rdy) but carry no value
                                    // (ValueState and SetValueState Init), so GetSDOInfo still
                                    // reads values from the slave.
                                    newEntry.SetDataRdy = CoEValueInfo.All;
                                    newEntry.SetAccess = PDOSettingsView.AccessFlag(obj, null);
                                    newEntry.InfoReqState = InfoState.Rdy;
                                    newEntry.ValueState = InfoState.Init;
                                    newEntry.SetValueState = InfoState.Init;

                                    coeSdo.EntryList.Add(0, newEntry);          
                                }
                                else
                                {
                                    // Other types are looked up by name in the dictionary's
                                    // DataTypes; no match ends the load.
                                    DataTypeType devType = null;
                                    foreach (DataTypeType DType in devDict.DataTypes)
                                    {
                                        if (DType.Name == obj.Type)
                                        {
                                            devType = DType;
                                            break;
                                        }
                                    }
                                    if (devType != null)
                                    {
                                        if (devType.Items != null)
                                        {
                                            // A data type with SubItems makes the object a RECORD
                                            // (object code 9, data type 0).
                                            if (PDOSettingsView.IsSubItemType(devType.Items))
                                            {   // Complex type

                                                // Fewer than two items only produces a logged
                                                // message, at most once per call, and loading goes
                                                // on.
                                                if (devType.Items.Length < 2 && !errReported)
                                                { 
                                                    errReported = true;

                                                    String errS = "SubItem has less than two Items! INDEX: 0x" + coeSdo.IndexString(0) +
                                                              "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0D2";
                                                    CMessages.SetMsgFromCSharp(0, 9, 167, pSlave.physNum + 1, 0, 0, 0, ZentaDex_Resource.PAR_ERR_OBJDICTERROR + "\n" + errS);
                                                }

                                                coeSdo.SetObjectName = obj.Name[0].Value;
                                                coeSdo.SetObjectCode = 0x00000009;           // "RECORD"
                                                coeSdo.SetObjectDataType = 0;
                                                // The max subindex starts at item count − 1 and is
                                                // raised to the highest explicit SubIdx, so three
                                                // items with SubIdx 0, 1 and 5 give 5. A SubIdx that
                                                // does not convert to a byte silently stops this
                                                // scan.
                                                coeSdo.SetMaxSubIndex = (byte)(devType.Items.Length - 1);

                                                try
                                                {
                                                    foreach (Object item in devType.Items)
                                                    {
                                                        int maxSubIndex = devType.Items.Length - 1;
                                                        if (item is SubItemType)
                                                        {
                                                            int objSubIndex = Convert.ToByte(((SubItemType)item).SubIdx);

                                                            if (objSubIndex > maxSubIndex)
                                                                coeSdo.SetMaxSubIndex = (byte)objSubIndex;
                                                        }
                                                    }
                                                }
                                                catch 
                                                {  }

                                                // index is the item position, used as subindex for
                                                // items without SubIdx. badIndex records whether the
                                                // last explicit SubIdx was non-zero, and an
                                                // unnumbered item after such an item ends the load.
                                                // Example: SubIdx 0 then an unnumbered item gives
                                                // subindex 1, while SubIdx 3 then an unnumbered item
                                                // throws.
                                                int index = 0;
                                                bool badIndex = false;
                                                foreach (Object item in devType.Items)
                                                {   //Create SubItem:
                                                    if (item is SubItemType)
                                                    {
                                                        SubItemType subItem = (SubItemType)item;
                                                        byte objSubIndex;

                                                        if (subItem.SubIdx != null)
                                                        {
                                                            objSubIndex = Convert.ToByte(subItem.SubIdx);
                                                            badIndex = (objSubIndex != 0);
                                                        }
                                                        else
                                                        {
                                                            objSubIndex = (byte)index;
                                                            if (badIndex)
                                                                throw new FormatException("SubItem subindex error! INDEX: 0x" + coeSdo.IndexString(0) +
                                                                                        "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0CF");
                                                        }

                                                        if (EcatDataTypes.IsXmlBaseType(subItem.Type, out cBaseType, out byteArrSize))
                                                        {
                                                            // For fixed-size base types, the SubItem's BitSize
                                                            // must equal the base type's bit length. A mismatch
                                                            // is logged and loading goes on. Only with
                                                            // showAllXmlDictionaryError set is a Yes/No box
                                                            // shown, and No aborts the whole load with
                                                            // "Aborted...".
                                                            if (byteArrSize == -1 && cBaseType.BitLength != subItem.BitSize)
                                                            {
                                                                String errS = "BitSize error! INDEX: 0x" + coeSdo.ObjIndexString + ":" + objSubIndex.ToString("X2") +
                                              "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0CE";
                                                                if (((ConfigurationView.SettingFlag & SettingFlags.showAllXmlDictionaryError) == SettingFlags.showAllXmlDictionaryError) &&
                                                                    (VELRETORMessageBox.Show(null, ZentaDex_Resource.PAR_ERR_OBJDICTERROR + "\n" + errS + "\n" +
                                                                                                  TelmeDor.CommonText.TextContinue,
                                                                                                 TelmeDor.CommonText.TextError, VELRETORMessageBoxButtons.YesNo,
                                                                                                 VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1) == VELRETORDialogResult.No))
                                                                {
                                                                    oErrMessage = "Aborted...";
                                                                    return false;
                                                                }
                                                                CMessages.SetMsgFromCSharp(0, 9, 167, pSlave.physNum + 1, 0, 0, 0, ZentaDex_Resource.PAR_ERR_OBJDICTERROR + "\n" + errS);
                                                            }

                                                            // Entry for a base-type sub item, keyed by its
                                                            // subindex and named after the sub item.
                                                            tCoEEntry newEntry = new tCoEEntry(objSubIndex);
                                                            newEntry.SetDescription = subItem.Name;
                                                            newEntry.SetDataType = cBaseType.Index;
                                                            newEntry.SetBitLength = (ushort)(byteArrSize != -1 ? byteArrSize : cBaseType.BitLength); ;

                                                            if (byteArrSize > 0xFFFF)
                                                                throw new FormatException("Array size exceeds the size limit! INDEX: 0x" + coeSdo.ObjIndexString + ":" + objSubIndex.ToString("X2") +
                                                                                    " (" + subItem.Type + ")" + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0CC");

                                                            String pdoMode;
                                                            if (PDOSettingsView.IsMappable(obj, subItem, out pdoMode))
                                                            {
                                                                Entry newSlEntry = null;
                                                                if (pdoMode.ToUpper().IndexOf("T") > -1)
                                                                {
                                                                    if (PDOSettingsView.coeEntryToSlaveEntry(newEntry, objIndex,
                                                                                                             cBaseType, ref newSlEntry))
                                                                    {
                                                                        xmlTxEntryList.Add(newSlEntry);
                                                                    }
                                                                    else TelmeDor.VELRETORMessageBox.Show("Map error: 0x" + objIndex.ToString("X4") + ":" + objSubIndex.ToString("X2"));
                                                                }
                                                                if (pdoMode.ToUpper().IndexOf("R") > -1)
                                                                {
                                                                    if (PDOSettingsView.coeEntryToSlaveEntry(newEntry, objIndex,
                                                                                                             cBaseType, ref newSlEntry))
                                                                    {
                                                                        xmlRxEntryList.Add(newSlEntry);
                                                                    }
                                                                    else TelmeDor.VELRETORMessageBox.Show("Map error: 0x" + objIndex.ToString("X4") + ":" + objSubIndex.ToString("X2"));
                                                                }
                                                            }
                                                            newEntry.SetDataRdy = CoEValueInfo.All;
                                                            newEntry.SetAccess = PDOSettingsView.AccessFlag(obj, subItem);
                                                            newEntry.InfoReqState = InfoState.Rdy;
                                                            newEntry.ValueState = InfoState.Init;
                                                            newEntry.SetValueState = InfoState.Init;

                                                            coeSdo.EntryList.Add(objSubIndex, newEntry);
                                                        }
                                                        else
                                                        {
                                                            // devType is overwritten here, but the enclosing
                                                            // foreach evaluated devType.Items once at its start,
                                                            // so it keeps walking the record's own items.
                                                            devType = null;
                                                            foreach (DataTypeType DType in devDict.DataTypes)
                                                            {
                                                                if (DType.Name == subItem.Type)
                                                                {
                                                                    devType = DType;
                                                                    break;
                                                                }
                                                            }
                                                            if (devType != null)
                                                            {
                                                                // An array sub item expands into entries
                                                                // LBound..Elements of the base type and makes the
                                                                // object an ARRAY (object code 8) with max subindex
                                                                // Elements. Example: LBound 1, Elements 4 and a
                                                                // 16-bit base expect BitSize 64 and add subindexes 1
                                                                // to 4 named SubIndex001..SubIndex004.
                                                                if (PDOSettingsView.IsArrayInfoType(devType.Items))
                                                                {   // Complex type
                                                                    ArrayInfoType AI = (ArrayInfoType)devType.Items[0];
                                                                    if (devType.BaseType != null)
                                                                    {
                                                                        if (EcatDataTypes.IsXmlBaseType(devType.BaseType, out cBaseType, out byteArrSize))
                                                                        {
                                                                            UInt32 uintLBound = Convert.ToUInt16(AI.LBound);
                                                                            UInt32 uintElements = Convert.ToUInt16(AI.Elements);
                                                                            coeSdo.SetObjectCode = 0x00000008;           // "ARRAY"
                                                                            coeSdo.SetObjectDataType = 0;
                                                                            coeSdo.SetMaxSubIndex = (byte)uintElements;

                                                                            // Variable-size base types cannot form such an array
                                                                            // and end the load. A BitSize mismatch is handled
                                                                            // like the SubItem BitSize check above.
                                                                            if (byteArrSize != -1)
                                                                                 throw new FormatException("ArrayInfo contains variable length base type: " + devType.BaseType + ", INDEX: 0x" + coeSdo.ObjIndexString + ":" + objSubIndex.ToString("X2") +
                                                                                                     "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0E9");
                                                                            else if (devType.BitSize != uintElements * cBaseType.BitLength)
                                                                            {
                                                                                String errS = "ArrayInfo BitSize mismatch! INDEX: 0x" + coeSdo.ObjIndexString + ":" + objSubIndex.ToString("X2") +
                                              "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0E8";
                                                                                if (((ConfigurationView.SettingFlag & SettingFlags.showAllXmlDictionaryError) == SettingFlags.showAllXmlDictionaryError) &&
                                                                                    (VELRETORMessageBox.Show(null, ZentaDex_Resource.PAR_ERR_OBJDICTERROR + "\n" + errS + "\n" + TelmeDor.CommonText.TextContinue,
                                                                                                                 TelmeDor.CommonText.TextError, VELRETORMessageBoxButtons.YesNo,
                                                                                                                 VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1) == VELRETORDialogResult.No))
                                                                                {
                                                                                    oErrMessage = "Aborted...";
                                                                                    return false;
                                                                                }
                                                                                CMessages.SetMsgFromCSharp(0, 9, 167, pSlave.physNum + 1, 0, 0, 0, ZentaDex_Resource.PAR_ERR_OBJDICTERROR + "\n" + errS);
                                                                            }

                                                                            
                                                                            // If an entry at subindex 0 already exists and
                                                                            // LBound is 0, the array starts at 1, so EntryList
                                                                            // never gets a second subindex 0.
                                                                            if (coeSdo.EntryList.Count > 0 && coeSdo.EntryList.ContainsKey(0) && (uintLBound == 0))
                                                                                uintLBound++;

                                                                            for (uint i = uintLBound; i <= uintElements; i++)
                                                                            {
                                                                                tCoEEntry newEntry = new tCoEEntry((byte)i);
                                                                                newEntry.SetDescription = "SubIndex" + i.ToString("D3");
                                                                                newEntry.SetDataType = cBaseType.Index;
                                                                                newEntry.SetBitLength = (ushort)cBaseType.BitLength;
                                                                                String pdoMode;
                                                                                if (PDOSettingsView.IsMappable(obj, subItem, out pdoMode))
                                                                                {
                                                                                    Entry newSlEntry = null;
                                                                                    if (pdoMode.ToUpper().IndexOf("T") > -1)
                                                                                    {
                                                                                        if (PDOSettingsView.coeEntryToSlaveEntry(newEntry, objIndex,
                                                                                                                                 cBaseType, ref newSlEntry))
                                                                                        {
                                                                                            xmlTxEntryList.Add(newSlEntry);
                                                                                        }
                                                                                        else TelmeDor.VELRETORMessageBox.Show("Map error: 0x" + objIndex.ToString("X4") + ":" + objSubIndex.ToString("X2"));
                                                                                    }
                                                                                    if (pdoMode.ToUpper().IndexOf("R") > -1)
                                                                                    {
                                                                                        if (PDOSettingsView.coeEntryToSlaveEntry(newEntry, objIndex,
                                                                                                                                 cBaseType, ref newSlEntry))
                                                                                        {
                                                                                            xmlRxEntryList.Add(newSlEntry);
                                                                                        }
                                                                                        else TelmeDor.VELRETORMessageBox.Show("Map error: 0x" + objIndex.ToString("X4") + ":" + objSubIndex.ToString("X2"));
                                                                                    }
                                                                                }
                                                                                newEntry.SetDataRdy = CoEValueInfo.All;
                                                                                newEntry.SetAccess = PDOSettingsView.AccessFlag(obj, subItem);
                                                                                newEntry.InfoReqState = InfoState.Rdy;
                                                                                newEntry.ValueState = InfoState.Init;
                                                                                newEntry.SetValueState = InfoState.Init;

                                                                                coeSdo.EntryList.Add((byte)i, newEntry);
                                                                            }
                                                                        }
                                                                        else
                                                                            throw new FormatException("ArrayInfo base type is complex or unknown data type: " + devType.BaseType + ", INDEX: 0x" + coeSdo.ObjIndexString + ":" + objSubIndex.ToString("X2") +
                                                                                                "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0EA");
                                                                    }
                                                                    else
                                                                        throw new FormatException("ArrayInfo base type is missing!  INDEX: 0x" + coeSdo.ObjIndexString + ":" + objSubIndex.ToString("X2") +
                                                                                                "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0EB");
                                                                }
                                                                else if (PDOSettingsView.IsEnumInfoType(devType.Items))
                                                                {
                                                                    // Enum sub items take data type and bit length from
                                                                    // their BaseType; an unknown or complex base type
                                                                    // ends the load.
                                                                    if (EcatDataTypes.IsXmlBaseType(devType.BaseType, out cBaseType, out byteArrSize))
                                                                    {
                                                                        tCoEEntry newEntry = new tCoEEntry(objSubIndex);
                                                                        newEntry.SetDescription = subItem.Name;
                                                                        newEntry.SetDataType = cBaseType.Index;
                                                                        newEntry.SetBitLength = (ushort)cBaseType.BitLength;

                                                                        String pdoMode;
                                                                        if (PDOSettingsView.IsMappable(obj, subItem, out pdoMode))
                                                                        {
                                                                            Entry newSlEntry = null;
                                                                            if (pdoMode.ToUpper().IndexOf("T") > -1)
                                                                            {
                                                                                if (PDOSettingsView.coeEntryToSlaveEntry(newEntry, objIndex,
                                                                                                                         cBaseType, ref newSlEntry))
                                                                                {
                                                                                    xmlTxEntryList.Add(newSlEntry);
                                                                                }
                                                                                else TelmeDor.VELRETORMessageBox.Show("Map error: 0x" + objIndex.ToString("X4") + ":" + objSubIndex.ToString("X2"));
                                                                            }
                                                                            if (pdoMode.ToUpper().IndexOf("R") > -1)
                                                                            {
                                                                                if (PDOSettingsView.coeEntryToSlaveEntry(newEntry, objIndex,
                                                                                                                         cBaseType, ref newSlEntry))
                                                                                {
                                                                                    xmlRxEntryList.Add(newSlEntry);
                                                                                }
                                                                                else TelmeDor.VELRETORMessageBox.Show("Map error: 0x" + objIndex.ToString("X4") + ":" + objSubIndex.ToString("X2"));
                                                                            }
                                                                        }
                                                                        newEntry.SetDataRdy = CoEValueInfo.All;
                                                                        newEntry.SetAccess = PDOSettingsView.AccessFlag(obj, subItem);
                                                                        newEntry.InfoReqState = InfoState.Rdy;
                                                                        newEntry.ValueState = InfoState.Init;
                                                                        newEntry.SetValueState = InfoState.Init;
                                                                        coeSdo.EntryList.Add(objSubIndex, newEntry);
                                                                    }
                                                                    else
                                                                        throw new FormatException("EnumInfo datatype is unknown or complex type: " + devType.BaseType + ", INDEX: 0x" + coeSdo.ObjIndexString + ":" + objSubIndex.ToString("X2") +
                                                                                            "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0EC");
                                                                }
                                                                else
                                                                    throw new FormatException("Datatype error! Type: " + obj.Type + ", INDEX: 0x" + coeSdo.IndexString(0) +
                                                                                            "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0E3");
                                                            }
                                                            else throw new FormatException("Datatype is not part of Dictionary!\nType: " + subItem.Type + " INDEX: 0x" + coeSdo.ObjIndexString + ":" + objSubIndex.ToString("X2") +
                                                                    "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0E2");
                                                        }
                                                    }
                                                    else throw new FormatException("SubItem has mixed data types! INDEX: 0x" + coeSdo.IndexString(0) +
                                                                            "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0D1");

                                                    // Counts every item, so an unnumbered item's
                                                    // subindex is its position in Items.
                                                    index++;
                                                }
                                            }
                                            else if (PDOSettingsView.IsEnumInfoType(devType.Items))
                                            {
                                                // An enum type directly on the object gives one
                                                // entry at subindex 0 described by the object name;
                                                // this branch does not set MaxSubIndex.
                                                if (EcatDataTypes.IsXmlBaseType(devType.BaseType, out cBaseType, out byteArrSize))
                                                {
                                                    tCoEEntry newEntry = new tCoEEntry(0);
                                                    newEntry.SetDescription = obj.Name[0].Value;
                                                    newEntry.SetDataType = cBaseType.Index;
                                                    newEntry.SetBitLength = (ushort)cBaseType.BitLength;

                                                    String pdoMode;
                                                    if (PDOSettingsView.IsMappable(obj, null, out pdoMode))
                                                    {
                                                        Entry newSlEntry = null;
                                                        if (pdoMode.ToUpper().IndexOf("T") > -1)
                                                        {
                                                            if (PDOSettingsView.coeEntryToSlaveEntry(newEntry, objIndex,
                                                                                                     cBaseType, ref newSlEntry))
                                                            {
                                                                xmlTxEntryList.Add(newSlEntry);
                                                            }
                                                            else TelmeDor.VELRETORMessageBox.Show("Map error: 0x" + objIndex.ToString("X4"));
                                                        }
                                                        if (pdoMode.ToUpper().IndexOf("R") > -1)
                                                        {
                                                            if (PDOSettingsView.coeEntryToSlaveEntry(newEntry, objIndex,
                                                                                                     cBaseType, ref newSlEntry))
                                                            {
                                                                xmlRxEntryList.Add(newSlEntry);
                                                            }
                                                            else TelmeDor.VELRETORMessageBox.Show("Map error: 0x" + objIndex.ToString("X4"));
                                                        }
                                                    }
                                                    newEntry.SetDataRdy = CoEValueInfo.All;
                                                    newEntry.SetAccess = PDOSettingsView.AccessFlag(obj, null);
                                                    newEntry.InfoReqState = InfoState.Rdy;
                                                    newEntry.ValueState = InfoState.Init;
                                                    newEntry.SetValueState = InfoState.Init;
                                                    coeSdo.EntryList.Add(0, newEntry);
                                                }
                                                else 
                                                    throw new FormatException("EnumInfo datatype is unknown or complex type: " + devType.BaseType + ", INDEX: 0x" + coeSdo.ObjIndexString +
                                                                            "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0EC");
                                            }
                                            else throw new FormatException("Complex datatype is ENUM or ARRAY! INDEX: 0x" + coeSdo.IndexString(0) +
                                                                    "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0D3");
                                        }
                                        else throw new FormatException("Datatype error! Type: " + obj.Type + ", INDEX: 0x" + coeSdo.IndexString(0) +
                                                                "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0D4");
                                    }
                                    else throw new FormatException("Datatype is not part of Dictionary!\nType: " + obj.Type + " INDEX: 0x" + coeSdo.IndexString(0) +
                                                            "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0D5");
                                }

                                // Marks the object description Rdy, so IsSDOInfoRdy does not
                                // request it from the slave.
                                coeSdo.SetComState(0, InfoSelect.OD, InfoState.Rdy);

                                // A repeated object index in the XML makes this Add throw and the
                                // load return false.
                                paramList.Add(coeSdo.Index, coeSdo);
                                xmlAllObjList.Add(objIndex);
                                nObj++;
                            }
                            // The index list is sorted here, unlike the list from the slave, which
                            // keeps the slave's order.
                            xmlAllObjList.Sort();
                            // Installing replaces paramList, AllObjList and both mappable lists
                            // and marks the list Rdy.
                            pSlave.mailCoE.SetParamsFromDictionary(paramList, xmlAllObjList, xmlTxEntryList, xmlRxEntryList);
                            oErrMessage = "Success!";
                            return true;
                        }
                        else throw new FormatException("There are no Objects in the Object Dictionary!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0D6");
                    }
                    else throw new FormatException("No Object Dictionary!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0D7");
                }
                else throw new FormatException("No Object Dictionary! Profile missing!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0D8");
            }
            catch (Exception e)
            {
                oErrMessage = e.Message;
                return false;
            }
        }


        /// <summary>
        /// checks if SDO writeable in iSt state
        /// can return false if isn't refreshed!
        /// </summary>
        public bool IsWriteAble(ushort iIndex, byte iSubIndex, tALStatus iSt)
        {
            // Write access is checked only for PreOp, SafeOp and Op; any other state value gives
            // false, as does an index not in paramList. The flags come from the last entry
            // description, so before that arrives the answer may be false.
            if (paramList.ContainsKey(iIndex))
            {
                switch (iSt)
                {
                    case tALStatus.PreOp:
                        return paramList[iIndex].GetEntryAccess(iSubIndex, tCoESDO.AccessFlag.WritePreOp); 
                    case tALStatus.SafeOp:
                        return paramList[iIndex].GetEntryAccess(iSubIndex, tCoESDO.AccessFlag.WriteSafeOp); 
                    case tALStatus.Op:
                        return paramList[iIndex].GetEntryAccess(iSubIndex, tCoESDO.AccessFlag.WriteOp);
                    default:
                        return false;
                }
            }
            return false;
        }

        public bool GetEntry(ushort iIndex, byte iSubIndex, ref tCoEEntry oEntry)
        {
            // False when the index is unknown or tCoESDO.GetEntry reports no entry for the
            // subindex.
            if (paramList.ContainsKey(iIndex))
            {
                if (paramList[iIndex].GetEntry(iSubIndex, ref oEntry))
                {
                    return true;
                }
                else return false;
            }
            else return false;
        }

        /// <summary>
        /// fills oEnumList from enumList
        /// </summary>
        public bool GetEnumList(UInt16 iIndex, ref SortedList<UInt32, String> oEnumList)
        {
            // iIndex is the enum data type code, not an object index; ValueList's result is passed
            // out as returned.
            if (enumList.ContainsKey(iIndex))
            {
                oEnumList = enumList[iIndex].ValueList();
                return true;
            }
            else return false;
        }

        public bool GetErrorMsg(ref string oTextMsg)
        {
            // Reads object 0x1001 subindex 0 as text. Then, unless a read is Work or Run or the
            // object is NotExist, it queues a fresh read so the next call sees a new value. If
            // GetSDOInfo has just queued a read, the state is already Work and no second request
            // goes out. Returns true only when text came back and a request was accepted; without
            // object 0x1001 it returns true with "No Index".
            bool readMsg = GetSDOInfo(0x1001, 0, SDOInfoSel.Value, ref oTextMsg);
            bool reqValInfo = false;
            if (paramList.ContainsKey(0x1001))
            {
                InfoState tState = paramList[0x1001].GetComState(0, InfoSelect.Value);
                if (tState != InfoState.Run && tState != InfoState.Work && tState != InfoState.NotExist)     // 0x1001 SDO is not exist
                    reqValInfo = AskReq(typeCoEQue.SDORd, 0x1001, 0, CoEValueInfo.Unit);
            }
            else
            {
                oTextMsg = "No Index";
                return true;
            }
            return (readMsg && reqValInfo);
        }

        /// <summary>
        /// Callback to receive MBox received datas. Not runned in main thread!
        /// </summary>
        public void MBCoECallBack(MBDataHeader iHeader, byte[] iData, uint iDataSize, uint iErrCode, MBDataState iMBState, MailRequest iLastReq, int iSlaveIndex)
        {
            // Runs on the mailbox thread for each reply to a request from AskReq. Replies for
            // other slave positions are ignored. Rdy with data goes to setData, and Rdy without
            // data is taken as a finished SDO write. Intermediate states are ignored, and every
            // other state records an error by request type, under stateChangeLock.
            if (iSlaveIndex != physIdx)
                return;

            switch (iMBState)
            {
                case MBDataState.MBDataSt_Rdy:
                    lock (stateChangeLock)
                    {
                        if (iData != null)
                        {
                            setData(iHeader, iData, iDataSize);
                        }
                        else
                        {
                            // No data with Rdy state marks the SetValue of that subindex Rdy,
                            // ending the write started by AskReq.
                            paramList[iHeader.Index].SetComState(iHeader.SubIndex, InfoSelect.SetValue, InfoState.Rdy);
                        }
                    }
                    break;

                case MBDataState.MBDataSt_WaitForRead:
                case MBDataState.MBDataSt_WaitForWrite:
                case MBDataState.MBDataSt_Work:
                    break;

                case MBDataState.MBDataSt_MBReadErr:
                default:
                    // Exceptions, such as a reply for an index missing from paramList or enumList,
                    // are swallowed so the mailbox thread carries on.
                    try
                    {
                        lock (stateChangeLock)
                        {
                            if (iHeader.Service == 0x8)
                            {
                                if (iHeader.OpCode == 0x1)
                                {
                                    // Failed object list request: error code 4 gives Err and any
                                    // other code Rdy. After 50 or more IsListRdy requests it
                                    // becomes NotSupported, which makes IsListRdy switch to the
                                    // XML dictionary.
                                    listState = (iErrCode == 4u) ? InfoState.Err : InfoState.Rdy;
                                    if (listRdTries >= 50) listState = InfoState.NotSupported;
                                }
                                else if (iHeader.OpCode == 0x3)
                                {
                                    paramList[iHeader.Index].SetComError(iHeader.SubIndex, InfoSelect.OD, iErrCode);
                                }
                                else if (iHeader.OpCode == 0x5)
                                {
                                    paramList[iHeader.Index].SetComError(iHeader.SubIndex, InfoSelect.ED, iErrCode);
                                }
                            }
                            else if (iHeader.Service == 0x2)
                            {
                                if (iHeader.OpCode == 0x1)
                                {
                                    paramList[iHeader.Index].SetComError(iHeader.SubIndex, InfoSelect.SetValue, iErrCode);
                                }
                                else if (iHeader.OpCode == 0x0)
                                {
                                    // Read failures below index 0x1000 are taken as enum reads and
                                    // mark the enum list Err, so getTextValue will ask again.
                                    // Other read failures are recorded on the entry value.
                                    if (iHeader.Index >= 0x1000)
                                        paramList[iHeader.Index].SetComError(iHeader.SubIndex, InfoSelect.Value, iErrCode);
                                    else enumList[iHeader.Index].ValueState = InfoState.Err;
                                }
                            }
                        }
                    }
                    catch
                    { }
                    break;
            }
        }

        /// <summary>
        /// MailCoE ask list/read request
        /// </summary>
        /// <returns>false on failed</returns>
        public bool AskReq(typeCoEQue iCommand, UInt16 iIndex, byte iSubIndex, CoEValueInfo iValInfo)
        {  
            try
            {
                // Builds the mailbox header for one request and queues it. For ODListReq it marks
                // listState Work; for other requests it marks the subindex state Work in
                // paramList. Any exception, including a missing index during header building,
                // gives false with nothing sent.
                MBDataHeader iHeader = new MBDataHeader();
                InfoSelect infoType = InfoSelect.Value;
                byte[] iData = null;
                uint iLen = 0;

                /// constant items
                if (iCommand <= typeCoEQue.SDOWr)   // CoE SDO
                {
                    // SDO read: service 0x2, OpCode 0, no payload; the Work mark goes to the Value
                    // state.
                    iHeader.Service = 0x2;
                    iHeader.Flag = 0x0;
                    iHeader.Index = iIndex;
                    iHeader.SubIndex = iSubIndex;
                    iHeader.OpCode = 0x0; 
                    infoType = InfoSelect.Value;
                    if (iCommand == typeCoEQue.SDOWr)
                    {
                        // An SDO write needs a SetValue already stored in the entry; without one,
                        // iData is null, Length throws and false is returned with nothing sent.
                        iData = paramList[iIndex].EntryData(iSubIndex, tCoEData.dataSw.SetValue);
                        iLen = (uint)iData.Length;
                        infoType = InfoSelect.SetValue;
                        iHeader.OpCode = 0x1;
                    }
                }
                else       // CoE frame
                {
                    // Information requests use service 0x8. setData and MBCoECallBack branch on
                    // the OpCode chosen here when the reply comes back.
                    iHeader.Service = 0x8;
                    if (iCommand == typeCoEQue.EDReq)      // Object description
                    {
                        iHeader.OpCode = 0x5;
                        infoType = InfoSelect.ED;
                    }
                    else if (iCommand == typeCoEQue.ODReq)
                    {
                        iHeader.OpCode = 0x3;
                        infoType = InfoSelect.OD;
                    }
                    else if (iCommand == typeCoEQue.ODListReq)
                    {
                        iHeader.OpCode = 0x1;
                        infoType = InfoSelect.List;
                    }
                    iHeader.Index = iIndex;
                    iHeader.SubIndex = iSubIndex;
                    // For information requests Flag carries the CoEValueInfo bits, and for list
                    // requests Index carries the list type.
                    iHeader.Flag = (byte)iValInfo;
                }

                AlnoTo.EtherCAT.MailBox.MBCallBack ownCB;
                ownCB = new AlnoTo.EtherCAT.MailBox.MBCallBack(MBCoECallBack);
                // The request is queued and its state set to Work under stateChangeLock. A reply
                // handled in MBCoECallBack on another thread waits for this lock, so its Rdy or
                // Err cannot be overwritten afterwards by this Work mark.
                lock (stateChangeLock)
                {
                    if (AlnoTo.EtherCAT.MailBox.AskReq(iHeader, iData, iLen, physIdx, MailTypes.ECT_MBXPROT_COE, MailRequest.MailReq_Normal, ownCB))
                    {
                        // ODListReq marks only listState. Other requests need the index in
                        // paramList to record Work, and otherwise report false although the
                        // request is already out, as happens for enum reads.
                        if (iCommand == typeCoEQue.ODListReq)
                        {
                            listState = InfoState.Work;
                        }
                        else if (paramList.ContainsKey(iIndex))
                        {
                            paramList[iIndex].SetComState(iSubIndex, infoType, InfoState.Work);
                        }
                        else return false;
                    }
                    else return false;
                }             
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        ///  Link to Slave error list
        /// </summary>
        public void AddToErrorList(string s)
        {
            // Forwards to the parent slave, which is null after Dispose.
            parentSl.AddToErrorList(s); 
        }

        /// <summary>
        /// sets physical slave index
        /// </summary>
        public int PhysNum { set { physIdx = value; } }

        /// <summary>
        /// Returns the live tCoESDO, or null for an unknown index.
        /// </summary>
        public tCoESDO GetObject(ushort index)
        {
            if (paramList.ContainsKey(index))
            {
                return paramList[index];
            } else return null;
        }

     

        /// <summary>
        /// The live table, not a copy. SetParamsFromDictionary replaces the instance, so a
        /// reference a caller kept goes stale after an XML load.
        /// </summary>
        public SortedList<UInt16, tCoESDO> ParamList
        {
            get
            {
                return paramList;
            }

        }


        public bool ParamListFromXmlDictionary
        {
            get { return paramsFromXmlDictionary; }
        }


        public bool DicionaryInProcress
        {
            get { return dicionaryInProcress; }
        }


        /// <summary>
        /// Setting it to false lets ReadXmlDictionary try again after a failed attempt.
        /// </summary>
        public bool DicionaryAlreadyFailed 
        {
            get { return dicionaryAlreadyFailed; }
            set { dicionaryAlreadyFailed = value; }
        }

        /// <summary>
        /// Resets a slave-read dictionary to Init so the list is requested again. Nothing happens
        /// when the table came from XML, so an XML dictionary survives. AllObjList and the other
        /// index lists are not cleared.
        /// </summary>
        public void clearAllParamList()
        {
            if (!paramsFromXmlDictionary)
            {
                if (paramList != null)
                    paramList.Clear();
                if (enumList != null) 
                    enumList.Clear();
                TxPDOMappableEntryList = null;
                RxPDOMappableEntryList = null;    
                listState = InfoState.Init;
            }
        }

        /// <summary>
        /// Installs an XML-built dictionary in one step; afterward clearAllParamList leaves it
        /// alone because paramsFromXmlDictionary is set.
        /// </summary>
        public void SetParamsFromDictionary(SortedList<ushort, tCoESDO> xmlParamList, List<ushort> xmlAllObjList,
                                            List<Entry> xmlTxEntryList, List<Entry> xmlRxEntryList)
        {
            paramList = xmlParamList;
            AllObjList = xmlAllObjList;
            TxPDOMappableEntryList = xmlTxEntryList;
            RxPDOMappableEntryList = xmlRxEntryList;
            listState = InfoState.Rdy;
            paramsFromXmlDictionary = true;
        }

        /// <summary>
        ///    Not used !
        /// </summary>
        public bool getBusyFlag()
        {
            return false;

        }

        /// <summary>
        /// Fills PdoInfoTree with pdo info readed from slave
        /// </summary>
        public bool StartPDOInfoThread(pdoInfoCBFunction iPdoViewCallback)
        {
            // Starts the background collection of PDO-mappable entries and returns at once. The
            // callback runs on that thread when the run ends cleanly; otherwise pdoInfoErrorString
            // holds the reason. A run still in progress, with state neither stIdle nor stError, is
            // refused with an error string.
            try
            {
                if ((stPdoInfo != pdoInfoStates.stIdle) && (stPdoInfo != pdoInfoStates.stError))
                {
                    pdoInfoErrorString = ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC175" +
                                        "\n" + "MailCoE PDOInfo thread is already running!";
                    return false;
                }
                // Flags and counters are reset before the thread starts, so a stop request left
                // over from a previous run does not end the new one at once.
                pdoInfoIsRunning = true;
                pdoInfoThreadExit = false;
                pdoInfoErrorString = "";
                pdoInfoTimeout = 0;
                pdoViewCallback = iPdoViewCallback;
                // The thread runs receiveCoEPDOInfo, which sets stPdoInfo to stStart itself once
                // running.
                pdoInfoThread = new Thread(receiveCoEPDOInfo);
                pdoInfoThread.Name = "pdoInfoThread";
                pdoInfoThread.Start();
                return true;
            }
            catch
            {
                pdoInfoErrorString = ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC176" +
                                    "\n" + "MailCoE PDOInfo thread starting is failed!";
                return false;
            }
        }

        public void StopPdoInfoThread()
        {
            // Only sets a flag; the thread sees it after its current step and 100 ms pause, goes
            // idle and skips the callback.
            pdoInfoThreadExit = true;
        }

        private void receiveCoEPDOInfo()
        {
            try
            {
                stPdoInfo = pdoInfoStates.stStart;
                int pBarVal;

                // Runs one state machine step every 100 ms until a step returns false (done, error
                // or idle) or an exit is requested.
                while (pdoInfoIsRunning)
                {
                    pdoInfoIsRunning = pdoInfoStateMachine(out pBarVal);
                    Thread.Sleep(100);
                    if (pdoInfoThreadExit)
                    {
                        // An exit request overrides the step's result: the state goes to stIdle
                        // and the error string is set, which suppresses the callback below.
                        pdoInfoIsRunning = false;
                        stPdoInfo = pdoInfoStates.stIdle;
                        pdoInfoErrorString = "PDOInfo thread was terminated...";
                        break;
                    }
                }
                // The callback runs when the error string is empty or contains the already-running
                // code past its first character; any other error ends the run silently.
                if ((pdoInfoErrorString == "") || (pdoInfoErrorString.IndexOf("0xC175") > 0))
                    pdoViewCallback(parentSl);
            }
            catch
            {
                // An unexpected exception resets the machine to idle and still calls the callback,
                // with the generic error text set.
                pdoInfoIsRunning = false;
                stPdoInfo = pdoInfoStates.stIdle;
                pdoInfoErrorString = "Unknown PDOInfo upload error!" + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC17D";
                pdoViewCallback(parentSl);
            }
        }

        private bool pdoInfoStateMachine(out Int32 oPBarValue)
        {
            switch (stPdoInfo)
            {
                case pdoInfoStates.stIdle:
                    oPBarValue = 0;
                    return false;

                // Polls IsListRdy, so this step itself triggers the list request. Once the list is
                // ready, it checks every PDO-relevant object and entry for open requests before
                // moving on.
                case pdoInfoStates.stStart: // Check if list is ready - read OD list.
                    oPBarValue = 10;
                    if (IsListRdy())
                    {
                        UInt16 objIdx;
                        lock (stateChangeLock)
                        {
                        // The walk holds stateChangeLock, so replies cannot change states while
                        // they are checked and reset.
                        foreach (tCoESDO esdo in ParamList.Values)
                        {
                            if (esdo != null)
                            {
                                if (!nonPdoEntryObject(esdo.Index))
                                {
                                    // An OD state other than Init or Rdy is either reset to Init
                                    // (Err, NotExist), so IsSDOInfoRdy asks again, or treated as
                                    // an open request (Work, Run and others) that ends the run
                                    // with an error.
                                    tState = esdo.GetComState(0, InfoSelect.OD);
                                    if ((tState != InfoState.Init) && (tState != InfoState.Rdy))
                                    {
                                        if ((tState == InfoState.Err) || (tState == InfoState.NotExist))
                                        {           
                                            esdo.SetComState(0, InfoSelect.OD, InfoState.Init);
                                        }
                                        else
                                        {
                                            objIdx = esdo.Index;
                                            pdoInfoErrorString = ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC177" +
                                                               "\n" + "Object busy: 0x" + objIdx.ToString("X4");
                                            stPdoInfo = pdoInfoStates.stError;
                                            return true;
                                        }
                                    }
                                    foreach (tCoEEntry ent in esdo.EntryList.Values)
                                    {
                                        if (ent != null)
                                        {
                                            // Entry InfoReqState follows the same rule as the
                                            // object description above.
                                            if ((ent.InfoReqState != InfoState.Init) && (ent.InfoReqState != InfoState.Rdy))
                                            {
                                                if ((ent.InfoReqState == InfoState.Err) || (ent.InfoReqState == InfoState.NotExist))
                                                {
                                                    ent.InfoReqState = InfoState.Init;
                                                }
                                                else
                                                {
                                                    objIdx = esdo.Index;
                                                    byte subIdx = ent.SubIndex;

                                                    pdoInfoErrorString = ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC178" +
                                                                       "\n" + "Entry busy: 0x" + objIdx.ToString("X4") + ":" + subIdx.ToString("X2");
                                                    stPdoInfo = pdoInfoStates.stError;
                                                    return true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        }
                    }
                    else 
                    {
                        // The post-increment means the error comes on the 32nd pass without a
                        // ready list, about 3 s at 100 ms per pass; until then the step repeats.
                        if (pdoInfoTimeout++ > 30 * 1)
                        {
                            pdoInfoErrorString = ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC179" +
                                                 "\n" + "PDOInfo ODList timeout!";
                            stPdoInfo = pdoInfoStates.stError;
                        }
                        return true;
                    }
                    stPdoInfo = pdoInfoStates.stObjDescrGet;
                    oPBarValue = 0;
                    return true;

                // Each pass calls IsSDOInfoRdy for subindex 0 of every PDO-relevant object, which
                // requests missing descriptions, and stops at the first one not settled. Settled
                // means Rdy, NotExist or Err. When all are settled, pBarLength is set to the
                // number of entries to wait for. This step has no timeout counter.
                case pdoInfoStates.stObjDescrGet: // Get objects discription
                    bool objReady = true;

                    if (IsListRdy())
                    {
                        InfoState state;
                        for (int i = 0; i < ListAllObj().Count; i++)
                        {
                            if (!nonPdoEntryObject(ListAllObjIndex(i)))
                            {
                                state = IsSDOInfoRdy(ListAllObjIndex(i), 0);
                                if ((state != InfoState.Rdy) && (state != InfoState.NotExist) && (state != InfoState.Err))
                                {
                                    objReady = false;
                                    break;
                                }
                            }
                        }
                    }
                    else    // ODList
                    {
                        pdoInfoErrorString = ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC17C" + 
                                             "\n" + "OD list missing!";
                        stPdoInfo = pdoInfoStates.stError;
                        oPBarValue = 0;
                        return true;
                    }
                    if (objReady)
                    {
                        pBarLength = 0;
                        // Example: two relevant objects with MaxSubIndexes 0 and 3 give pBarLength
                        // = 1 + 4 = 5.
                        for (ushort i = 0; i < ListAllObj().Count; i++)
                        {
                            if (!nonPdoEntryObject(ListAllObjIndex(i)))
                            {
                                if (GetObject(ListAllObjIndex(i)) != null)
                                    pBarLength += GetObject(ListAllObjIndex(i)).MaxSubIndexes + 1;
                            }
                        }
                        stPdoInfo = pdoInfoStates.stEtyDescrGet;
                    }

                    oPBarValue = 0;
                    return true;

                case pdoInfoStates.stEtyDescrGet:   // Get sub-objects discriptions
                    // One pass calling IsSDOInfoRdy for subindexes 0..MaxSubIndexes of each
                    // relevant object, which queues the missing entry descriptions; the next step
                    // checks the answers.
                    for (ushort i = 0; i < ListAllObj().Count; i++)
                    {
                        if (!nonPdoEntryObject(ListAllObjIndex(i)))
                        {
                            for (byte j = 0; j <= GetObject(ListAllObjIndex(i)).MaxSubIndexes; j++)
                            {
                                IsSDOInfoRdy(ListAllObjIndex(i), j);
                            }
                        }
                    }
                    stPdoInfo = pdoInfoStates.stEtyDescrChk;
                    oPBarValue = 0;
                    return true;

                case pdoInfoStates.stEtyDescrChk: // Check sub-objects difriptions
                    // Counts subindexes whose state is Rdy, Err or NotExist, and the nested ifs
                    // skip every other state. Each IsSDOInfoRdy call also asks again for Err and
                    // Init items, so an Err entry is counted yet requested once more. The lists
                    // are built only when the count equals pBarLength; otherwise the step repeats
                    // with no timeout.
                    int rdyNum = 0;
                    InfoState state1;
                    tCoEEntry entry = null;

                    for (ushort j = 0; j < ListAllObj().Count;j++)
                    {
                        if (!nonPdoEntryObject(ListAllObjIndex(j)))
                        {
                            for (byte subIdx = 0; subIdx <= GetObject(ListAllObjIndex(j)).MaxSubIndexes; subIdx++)
                            {
                                if ((state1 = IsSDOInfoRdy(ListAllObjIndex(j), subIdx)) != InfoState.Rdy)
                                    if (state1 != InfoState.Err)
                                        if (state1 != InfoState.NotExist) continue;
                                rdyNum++;
                            }
                        }
                    }

                    // Entries that are not Err or NotExist, have a bit length above 0 and allow
                    // RxPDO or TxPDO mapping become Entry objects. An entry allowing both is added
                    // to both lists as the same object. Its data type name comes from the matching
                    // EcatDataTypes base type, or stays empty.
                    if (pBarLength == rdyNum)
                    {
                        List<Entry> txEntryList = new List<Entry>();
                        List<Entry> rxEntryList = new List<Entry>();
                        for (ushort i = 0; i < ListAllObj().Count; i++)     // Objects index
                        {
                            if (!nonPdoEntryObject(ListAllObjIndex(i)))
                            {
                                for (Byte j = 0; j <= GetObject(ListAllObjIndex(i)).MaxSubIndexes; j++) // Objects subindex
                                {
                                    state1 = IsSDOInfoRdy(ListAllObjIndex(i), j);
                                    if (state1 != InfoState.Err && state1 != InfoState.NotExist)
                                    {
                                        if ((GetEntry(ListAllObjIndex(i), j, ref entry))
                                            && (entry != null) && (entry.BitLength > 0))
                                        {
                                            if (entry.Access.MappingRxPDO || entry.Access.MappingTxPDO)
                                            {   // Enabled mapping
                                                Entry newEntry = new Entry(entry.Description, ListAllObjIndex(i), j, entry.BitLength, SlType.UNKNOWN);
                                                newEntry.dataType = "";
                                                foreach (EcatDataTypes.BaseType bType in EcatDataTypes.BaseTypes)
                                                {
                                                    if (bType.Index == entry.DataType)
                                                    {
                                                        newEntry.dataType = bType.NameXml;
                                                        break;
                                                    }
                                                }

                                                if (entry.Access.MappingRxPDO) rxEntryList.Add(newEntry);
                                                if (entry.Access.MappingTxPDO) txEntryList.Add(newEntry);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        TxPDOMappableEntryList = txEntryList;
                        RxPDOMappableEntryList = rxEntryList;
                        oPBarValue = 0;
                        // Returning false ends the thread loop, which then calls the callback
                        // because no error string is set.
                        return false; // Data is ready
                    }
                    else
                    {
                        oPBarValue = 0;
                        return true;
                    }

                // Returns false to end the loop; the error string is already set, so the callback
                // is skipped.
                case pdoInfoStates.stError: // Error! Data is not ready.
                    stPdoInfo = pdoInfoStates.stIdle;
                    oPBarValue = 0;
                    return false;

                default:
                    stPdoInfo = pdoInfoStates.stIdle;
                    oPBarValue = 0;
                    return false;
            }
        }

        /// <summary>
        /// Objects the PDO state machine skips: every index up to 0x1001, and the device name,
        /// hardware and software version, identity and diagnosis history objects. Also skipped are
        /// the mapping blocks 0x1600..0x17FF and 0x1A00..0x1BFF and the sync manager objects
        /// 0x1C10..0x1C1F, 0x1C32 and 0x1C33. Every other index is examined, including 0x1C00 and
        /// all indexes from 0x2000.
        /// </summary>
        private bool nonPdoEntryObject(ushort iIndex)
        {

            if (iIndex <= 0x1001) return true;

            if (iIndex == 0x1008) return true;       // Name of the device
            if (iIndex == 0x1009) return true;       // Hardware version of the device
            if (iIndex == 0x100A) return true;       // SW version of the device
            if (iIndex == 0x1018) return true;       // Identity object
            if (iIndex == 0x10F3) return true;       // Diagnosis history

            if ((iIndex >= 0x1600) && (iIndex <= 0x17FF)) return true;   // RxPDO Map block
            if ((iIndex >= 0x1A00) && (iIndex <= 0x1BFF)) return true;   // TxPDO Map block

            if (iIndex >= 0x1C10 && iIndex <= 0x1C1F) return true;    // Sync Manager - ignored by default
            if (iIndex == 0x1C32 || iIndex == 0x1C33) return true;    // Sync Manager - ignored by default

            return false;
        }

    }
}
