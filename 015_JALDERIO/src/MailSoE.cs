/*
 * Caches SoE parameters for one EtherCAT slave per drive (axis) and IDN, and fills that cache
 * through asynchronous mailbox requests. Getters such as GetData, GetAttr and CheckAttr return
 * cached attributes. When an attribute is not ready they call NewAskReq, which sends an AskReq
 * mail and marks the parameter Reading or Writing; MBSoECallBack later stores the reply through
 * setData and sets the parameter OK or Error. Two polled state machines build on this cache:
 * uploadPDOInfo walks IDNs 187 and 188 per channel, and uploadStateMachine collects startup
 * commands and all parameter attributes for export. drvList, paramList and driveNo are shared by
 * all of them, and stateChangeLock orders state changes between requests and callbacks. Static
 * helpers write parameter text files and replay a stored binary startup file.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using TelmeDor;
using static AlnoTo.Direct.EtherCAT.MailBox;
using static AlnoTo.EtherCAT.MailBox;
using AlnoTo.Direct.EtherCAT;
using GalveNia;


namespace JALDERIO
{
    /// <summary>The class provides possiblities to request parameters and set parameters from ECAT device</summary>
    public class MailSoE
    {
        private enum stateSoE { ReadParamList = 0, Write, Read, Ready }

        // Soe services
        /// <summary>This enumeration lists all possible request</summary>
        public enum typeSoEQue
        {
            /// <summary>This Request is for writing a parameter</summary>
            Write = 0,
            /// <summary>This Request is for reading a parameter</summary>
            Read,
            /// <summary>This Request is for saving parameters</summary>
            SaveSign,
            /// <summary>This Request is for resetting the error flag of a parameter</summary>
            ErrorClear,
            /// <summary>This Request is for reading error messages</summary>
            ErrorMsg
        }

        /// <summary>This enumerations lists all commands to execute</summary>
        public enum typeCmdState
        {
            /// <summary>No command available</summary>
            None = -1,
            /// <summary>Execution active</summary>
            Cancel = 0,
            /// <summary>Set mode</summary>
            Set,
            /// <summary>Set and enable mode</summary>
            SetEnable = 3
        }

        private struct tSoEQue
        {
            /// <summary>Requested attribute</summary>
            public attrReq attr;
            /// <summary>Requested IDN</summary>
            public ushort idn;
            /// <summary>Requested command</summary>
            public typeSoEQue command;
            /// <summary>Requested command state</summary>
            public typeCmdState cmdState;
            /// <summary>Drive number</summary>
            public byte drvNo;

            /// <summary>constructor with all parameters</summary>
            /// <param name="cmd">typeSoEQue command</param>
            /// <param name="_drvNo">Drive number</param>
            /// <param name="att">Requested attribute</param>
            /// <param name="_idn">requested IDN</param>
            /// <param name = "_cmdSt">Requested command state</param>
            public tSoEQue(typeSoEQue cmd, byte _drvNo, attrReq att, ushort _idn, typeCmdState _cmdSt)
            {
                command = cmd;
                attr = att;
                idn = _idn;
                cmdState = _cmdSt;
                drvNo = _drvNo;
            }
        }

        /// <summary>This enumeration lists all possible states for GetPDOInf()</summary>
        private enum statusPDO
        {
            /// <summary>statusPDO: Ready</summary>
            Ready = 0,
            /// <summary>statusPDO: GetS15</summary>
            GetS15,
            /// <summary>statusPDO: GetS16</summary>
            GetS16,
            /// <summary>statusPDO: GetS16sAttr</summary>
            GetS16sAttr,
            /// <summary>statusPDO: GetS16sName</summary>
            GetS16sName,
            /// <summary>statusPDO: GetS24</summary>
            GetS24,
            /// <summary>statusPDO: GetS24sAttr</summary>
            GetS24sAttr,
            /// <summary>statusPDO: GetS24sName</summary>
            GetS24sName,
            /// <summary>statusPDO: SetPDO</summary>
            SetPDO
        }
        /// <summary>This is the delegate for pdoInfReady</summary>
        public delegate void pdoInfReadyDelegate();

        /// <summary>
        /// Parameters of the currently selected drive; it is always the same object as
        /// drvList[driveNo], so every overload without a channel argument reads and requests
        /// against that drive. drvList below is indexed by drive number, which is also the SubIndex
        /// in request and reply headers.
        /// </summary>
        private SortedList<ushort, tSoEParam> paramList;
        // Idea for multiple channels
        private List<SortedList<ushort, tSoEParam>> drvList;
        /// <summary>
        /// Slave index passed to every AskReq and compared with iSlaveIndex in the callbacks;
        /// replies carrying any other index are dropped.
        /// </summary>
        private int physIdx;
        /// <summary>
        /// Index of the drive that paramList points to; NewAskReq without a drive argument puts it
        /// in the header SubIndex, so the reply is routed back to this same list by MBSoECallBack.
        /// </summary>
        private byte driveNo;
        private Slave parentSl;
        // This is a list for the initialization commands of CoE devices.
        public List<AlnoTo.Direct.EtherCAT.MailBox.MBDataHeader> xmlInitCmdHeaders;
        public List<byte[]> xmlInitCmdData;
        public bool xmlInitCmdEngaged;
        public List<string> xmlInitCmdComments;

        private getPDOInfState stGetPDO;
        /// <summary>
        /// Parameter the PDO state machine is waiting on. The response states poll its
        /// CommunicationState across calls, so it has to keep pointing at S-0-0187 or S-0-0188
        /// between the request state and the response state. The name-request loops reassign it to
        /// each listed IDN in turn.
        /// </summary>
        private tSoEParam tempPDOPar;
        /// <summary>
        /// Invoked when the PDO walk ends, whether after the last channel, after an error or after
        /// an exception; null means nobody listens.
        /// </summary>
        public MailSoE.pdoInfReadyDelegate pdoInfReady;
        /// <summary>
        /// Marks the object as reserved by a long operation. It is volatile because GetErrTxt_S95
        /// and StartUploadStateMachine read it without taking busyFlagLock.
        /// </summary>
        private volatile bool busyFlag;
        /// <summary>
        /// IDNs listed in the value of S-0-0187 or S-0-0188 for the current channel; filled in the
        /// value-response states and walked by the following name and attribute states.
        /// </summary>
        private List<ushort> tempPDOIdnList = new List<ushort>();
        /// <summary>
        /// Message shown by State_Error; it is set just before the machine enters that state.
        /// </summary>
        private string errPdoString = "";

        /// <summary>
        /// Starts with a single drive list and selects drive 0. reqS99Toggle true makes the first
        /// ClearError_S99 write the set value. stateChangeLock must exist before any request or
        /// callback runs, because both lock on it.
        /// </summary>
        public MailSoE(int _physIdx, Slave _parentSl)
        {
            driveNo = 0;
            drvList = new List<SortedList<ushort, tSoEParam>>(1);
            paramList = new SortedList<ushort, tSoEParam>();
            drvList.Add(paramList);
            physIdx = _physIdx;
            parentSl = _parentSl;
            reqS99Toggle = true;
            stateChangeLock = new object();
        }

        /// <summary>
        /// Grows drvList with empty lists until it holds _driveNo drives; for example, a call with
        /// 3 on the initial single list adds two, leaving drives 0..2. Counts up to 8 are accepted,
        /// and larger ones return false with nothing added. A count not above the current one
        /// returns true and removes nothing, so drives are never dropped and existing caches
        /// survive.
        /// </summary>
        public bool SetDriveNumbers(byte _driveNo)
        {
            try
            {
                if (_driveNo > drvList.Count)
                {
                    if (_driveNo > 8)
                    {
                        return false;
                    }
                    // New drives take the indices from the current count up to _driveNo-1; valid
                    // drive numbers afterwards are 0.._driveNo-1.
                    for (int i = drvList.Count; i < _driveNo; i++)
                    {
                        SortedList<ushort, tSoEParam> tempSoe = new SortedList<ushort, tSoEParam>();
                        drvList.Add(tempSoe);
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
        /// Selects the drive that the channel-less members act on. It only accepts a drive that
        /// SetDriveNumbers already created: with 3 drives, 0..2 are accepted, while 3 returns false
        /// and leaves the selection unchanged.
        /// </summary>
        public bool SetActualDriveNumber(byte _driveNo)
        {
            if (_driveNo >= drvList.Count)
            {
                return false;
            }
            paramList = drvList[_driveNo];
            driveNo = _driveNo;
            return true;
        }

        public byte GetActDriveNo { get { return driveNo; } }

        /// <summary>
        /// Highest valid drive index, one less than the list count, so it is 0 while only the
        /// initial drive exists.
        /// </summary>
        public byte GetMaxDriveNo { get { return (byte)(drvList.Count - 1); } }

        /// <summary>
        /// Stores a mailbox reply for IDN _idn of drive _drvNo. It returns false only for an
        /// unknown drive, or when SetData rejects the data while bit 0x40 is set in the returned
        /// flags; MBSoECallBack turns false into Stat_Error. An unknown IDN gets a new entry. Flags
        /// that were requested in sentAttr but are missing from attr are marked ready without data,
        /// so callers stop asking for them.
        /// </summary>
        private bool setData(byte _drvNo, ushort _idn, byte[] _data, byte attr, byte sentAttr, uint _dLen)
        {
            if (_drvNo >= drvList.Count)
            {
                return false;
            }
            SortedList<ushort, tSoEParam> tempSoeParList = drvList[_drvNo];
            if (tempSoeParList.ContainsKey(_idn))
            {
                if (!tempSoeParList[_idn].SetData(_data, attr))
                {
                    // A rejected SetData fails the reply only when bit 0x40 is in the returned
                    // flags; otherwise the flag bookkeeping below still runs and the reply counts
                    // as OK.
                    if ((attr & 0x40) == 64)
                    {
                        return false;
                    }
                }
                if (sentAttr != attr)
                {
                    // Bits that were sent but not answered. Example: sent 0x38 and returned 0x08
                    // give (0x38 ^ 0x08) & 0x38 = 0x30, so Min (0x10) and Max (0x20) are marked
                    // ready while the answered unit bit 8 is left alone.
                    int error = ((sentAttr ^ attr) & sentAttr);
                    if ((error & 8) == 8)
                    {
                        // An unanswered unit request (bit 8) is recorded as an empty unit string
                        // instead of a ready flag, the same way errHandler treats an undefined
                        // unit.
                        tempSoeParList[_idn].SetUnit("");
                    }
                    if ((error & 0x10) == 16)
                    {
                        tempSoeParList[_idn].AttrRdy |= attrReq.Min;
                    }
                    if ((error & 0x20) == 0x20)
                    {
                        tempSoeParList[_idn].AttrRdy |= attrReq.Max;
                    }
                    if ((error & 0x80) == 0x80)
                    {
                        tempSoeParList[_idn].AttrRdy |= attrReq.Default;
                    }
                }
            }
            else
            {
                // The first reply for an IDN creates its entry. The data is stored whatever
                // SetData reports, so this branch always ends with true.
                tSoEParam temp = new tSoEParam(_idn);
                temp.SetData(_data, attr);
                tempSoeParList.Add(_idn, temp);
            }
            // When the IDN list S-0-0017 arrives with bit 0x40 set, every IDN it names gets an
            // empty placeholder entry, so later NewAskReq reads and GetSoEPar lookups for those
            // IDNs find one; entries that already exist are kept.
            if (_idn == 17 && (attr & 0x40) == 64)
            {
                foreach (ushort i in tempSoeParList[17].GetIDNList())
                {
                    if (!tempSoeParList.ContainsKey(i))
                    {
                        tempSoeParList.Add(i, new tSoEParam(i));
                    }
                }
            }
            return true;
        }

        /// <summary>Lenth of parameterlist</summary>
        public int ListLength { get { return paramList.Count; } }

        /// <summary>This property enables access to the SortedList with the SoE parameters.</summary>
        public SortedList<ushort, tSoEParam> GetParamList { get { return paramList; } }

        /// <summary>
        /// Returns the live list of drive ch, not a copy, or null when ch is beyond the last drive.
        /// </summary>
        public SortedList<ushort, tSoEParam> GetParamListByCh(byte ch)
        {
            try
            {
                if (ch < drvList.Count)
                {
                    return drvList[ch];
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>This method provides the requested attributes (if they are already read) of a parameter.</summary>
        /// <param name="_idn">IDN</param>
        /// <param name="_attr">Attributes</param>
        /// <param name="_value">Return value as a string for requested attributes</param>
        /// <param name="dataState">The state of the parameter in communication</param>
        /// <returns>True if the data is ready</returns>
        public bool GetData(ushort _idn, attrReq _attr, ref string _value, ref commStat dataState)
        {
            // Checks the flags in _attr in a fixed order (Name, Unit, Value, Attribute, Min, Max,
            // Default, DataState) and acts only on the first one set, so a combined request such
            // as Name|Value serves only the name. A ready attribute returns true; otherwise a read
            // is started unless the parameter is in Stat_Error, and false tells the caller to poll
            // again. Unknown IDNs return false without a request, and dataState is only written
            // for known IDNs.
            try
            {
                if (paramList.ContainsKey(_idn))
                {
                    tSoEParam tempParam = paramList[_idn];
                    dataState = tempParam.CommunicationState;
                    if ((_attr & attrReq.Name) == attrReq.Name)
                    {
                        if ((tempParam.AttrRdy & attrReq.Name) == attrReq.Name)
                        {
                            _value = tempParam.Name;
                            return true;
                        }
                        else
                        {
                            // No new request is sent while in Stat_Error, so a failing IDN is not
                            // polled endlessly; the state must be reset to Stat_Init before
                            // GetData asks again, as GetErrTxt_S95 and the upload states do.
                            if (dataState != commStat.Stat_Error)
                            {
                                NewAskReq(_idn, attrReq.Name, false);
                            }
                            return false;
                        }
                    }
                    else if ((_attr & attrReq.Unit) == attrReq.Unit)
                    {
                        if ((tempParam.AttrRdy & attrReq.Unit) == attrReq.Unit)
                        {
                            _value = tempParam.Unit;
                            return true;
                        }
                        else
                        {
                            if (dataState != commStat.Stat_Error)
                            {
                                NewAskReq(_idn, attrReq.Unit, false);
                            }
                            return false;
                        }
                    }
                    else if ((_attr & attrReq.Value) == attrReq.Value)
                    {
                        if ((tempParam.AttrRdy & attrReq.Value) == attrReq.Value)
                        {
                            List<string> tempList = tempParam.GetData();
                            // A value whose data-length code, taken as an integer, is above 4 is
                            // shown as a fixed list text; GetValueList returns its elements.
                            // Shorter values give their first formatted element, and an empty
                            // element list gives "Error".
                            if ((int)tempParam.Attr.DataLen > 4)
                            {
                                _value = ZentaDex_Resource.SOE_TXT_LIST;
                            }
                            else if (tempList.Count > 0)
                            {
                                _value = tempList[0];
                            }
                            else
                            {
                                _value = "Error";
                            }
                            return true;
                        }
                        else
                        {
                            if (dataState != commStat.Stat_Error)
                            {
                                // The value is only requested once the attribute is ready, because
                                // the length in the attribute drives the display choice above;
                                // until then each call asks for the attribute instead.
                                if ((tempParam.AttrRdy & attrReq.Attribute) != attrReq.Attribute)
                                {
                                    NewAskReq(_idn, attrReq.Attribute, false);
                                }
                                else
                                {
                                    NewAskReq(_idn, attrReq.Value, false);
                                }
                            }
                            return false;
                        }
                    }
                    else if ((_attr & attrReq.Attribute) == attrReq.Attribute)
                    {
                        if ((tempParam.AttrRdy & attrReq.Attribute) == attrReq.Attribute)
                        {
                            // The attribute number is shown as eight hex digits; for example, an
                            // attribute number of 0x1234 appears as "0x00001234".
                            _value = "0x" + tempParam.Attr.GetAttrNum().ToString("X8");
                            return true;
                        }
                        else
                        {
                            if (dataState != commStat.Stat_Error)
                            {
                                NewAskReq(_idn, attrReq.Attribute, false);
                            }
                            return false;
                        }
                    }
                    else if ((_attr & attrReq.Min) == attrReq.Min)
                    {
                        // Min, Max and Default only report readiness and leave _value untouched;
                        // the limits themselves are read from the tSoEParam returned by GetSoEPar.
                        if ((tempParam.AttrRdy & attrReq.Min) == attrReq.Min)
                        {
                            return true;
                        }
                        else
                        {
                            if (dataState != commStat.Stat_Error)
                            {
                                NewAskReq(_idn, attrReq.Min, false);
                            }
                            return false;
                        }
                    }
                    else if ((_attr & attrReq.Max) == attrReq.Max)
                    {
                        if ((tempParam.AttrRdy & attrReq.Max) == attrReq.Max)
                        {
                            return true;
                        }
                        else
                        {
                            if (dataState != commStat.Stat_Error)
                            {
                                NewAskReq(_idn, attrReq.Max, false);
                            }
                            return false;
                        }
                    }
                    else if ((_attr & attrReq.Default) == attrReq.Default)
                    {
                        if ((tempParam.AttrRdy & attrReq.Default) == attrReq.Default)
                        {
                            return true;
                        }
                        else
                        {
                            if (dataState != commStat.Stat_Error)
                            {
                                NewAskReq(_idn, attrReq.Default, false);
                            }
                            return false;
                        }
                    }
                    else if ((_attr & attrReq.DataState) == attrReq.DataState)
                    {
                        if ((tempParam.AttrRdy & attrReq.DataState) == attrReq.DataState)
                        {
                            // Joins the names of the set dataStateVal flags with " & ", for
                            // example "Set & Executing" when those two are set; "-" is returned
                            // when none is set.
                            _value = "";
                            if ((tempParam.DataState & dataStateVal.Set) == dataStateVal.Set)
                            {
                                _value = dataStateVal.Set.ToString();
                            }
                            if ((tempParam.DataState & dataStateVal.Enabled) == dataStateVal.Enabled)
                            {
                                if (_value != "")
                                {
                                    _value = _value + " & ";
                                }
                                _value = _value + dataStateVal.Enabled.ToString();
                            }
                            if ((tempParam.DataState & dataStateVal.Executing) == dataStateVal.Executing)
                            {
                                if (_value != "")
                                {
                                    _value = _value + " & ";
                                }
                                _value = _value + dataStateVal.Executing.ToString();
                            }
                            if ((tempParam.DataState & dataStateVal.Error) == dataStateVal.Error)
                            {
                                if (_value != "")
                                {
                                    _value = _value + " & ";
                                }
                                _value = _value + dataStateVal.Error.ToString();
                            }
                            if ((tempParam.DataState & dataStateVal.Invalid) == dataStateVal.Invalid)
                            {
                                if (_value != "")
                                {
                                    _value = _value + " & ";
                                }
                                _value = _value + dataStateVal.Invalid.ToString();
                            }
                            if (_value == "")
                            {
                                _value = "-";
                            }
                            // A ready data state is read again on every call, so repeated polling
                            // keeps it current; the text returned here comes from the previous
                            // reply.
                            NewAskReq(_idn, attrReq.DataState, false);
                            return true;
                        }
                        else
                        {
                            if (dataState != commStat.Stat_Error)
                            {
                                NewAskReq(_idn, attrReq.DataState, false);
                            }
                            return false;
                        }
                    }
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        public bool GetData(ushort _idn, byte _ch, attrReq _attr, ref string _value, ref commStat dataState)
        {
            // Same as the overload above, but on drive _ch, with requests sent to that drive. One
            // difference: a missing value is requested directly, without first fetching the
            // attribute. A _ch at or above the drive count returns false.
            try
            {
                if (_ch >= drvList.Count)
                {
                    return false;
                }
                if (drvList[_ch].ContainsKey(_idn))
                {
                    tSoEParam tempParam = drvList[_ch][_idn];
                    dataState = tempParam.CommunicationState;
                    if ((_attr & attrReq.Name) == attrReq.Name)
                    {
                        if ((tempParam.AttrRdy & attrReq.Name) == attrReq.Name)
                        {
                            _value = tempParam.Name;
                            return true;
                        }
                        else
                        {
                            if (dataState != commStat.Stat_Error)
                            {
                                NewAskReq(_idn, _ch, attrReq.Name, false);
                            }
                            return false;
                        }
                    }
                    else if ((_attr & attrReq.Unit) == attrReq.Unit)
                    {
                        if ((tempParam.AttrRdy & attrReq.Unit) == attrReq.Unit)
                        {
                            _value = tempParam.Unit;
                            return true;
                        }
                        else
                        {
                            if (dataState != commStat.Stat_Error)
                            {
                                NewAskReq(_idn, _ch, attrReq.Unit, false);
                            }
                            return false;
                        }
                    }
                    else if ((_attr & attrReq.Value) == attrReq.Value)
                    {
                        if ((tempParam.AttrRdy & attrReq.Value) == attrReq.Value)
                        {
                            List<string> tempList = tempParam.GetData();
                            if ((int)tempParam.Attr.DataLen > 4)
                            {
                                _value = ZentaDex_Resource.SOE_TXT_LIST;
                            }
                            else if (tempList.Count > 0)
                            {
                                _value = tempList[0];
                            }
                            else
                            {
                                _value = "Error";
                            }
                            return true;
                        }
                        else
                        {
                            if (dataState != commStat.Stat_Error)
                            {
                                NewAskReq(_idn, _ch, attrReq.Value, false);
                            }
                            return false;
                        }
                    }
                    else if ((_attr & attrReq.Attribute) == attrReq.Attribute)
                    {
                        if ((tempParam.AttrRdy & attrReq.Attribute) == attrReq.Attribute)
                        {
                            _value = "0x" + tempParam.Attr.GetAttrNum().ToString("X8");
                            return true;
                        }
                        else
                        {
                            if (dataState != commStat.Stat_Error)
                            {
                                NewAskReq(_idn, _ch, attrReq.Attribute, false);
                            }
                            return false;
                        }
                    }
                    else if ((_attr & attrReq.Min) == attrReq.Min)
                    {
                        if ((tempParam.AttrRdy & attrReq.Min) == attrReq.Min)
                        {
                            return true;
                        }
                        else
                        {
                            if (dataState != commStat.Stat_Error)
                            {
                                NewAskReq(_idn, _ch, attrReq.Min, false);
                            }
                            return false;
                        }
                    }
                    else if ((_attr & attrReq.Max) == attrReq.Max)
                    {
                        if ((tempParam.AttrRdy & attrReq.Max) == attrReq.Max)
                        {
                            return true;
                        }
                        else
                        {
                            if (dataState != commStat.Stat_Error)
                            {
                                NewAskReq(_idn, _ch, attrReq.Max, false);
                            }
                            return false;
                        }
                    }
                    else if ((_attr & attrReq.Default) == attrReq.Default)
                    {
                        if ((tempParam.AttrRdy & attrReq.Default) == attrReq.Default)
                        {
                            return true;
                        }
                        else
                        {
                            if (dataState != commStat.Stat_Error)
                            {
                                NewAskReq(_idn, _ch, attrReq.Default, false);
                            }
                            return false;
                        }
                    }
                    else if ((_attr & attrReq.DataState) == attrReq.DataState)
                    {
                        if ((tempParam.AttrRdy & attrReq.DataState) == attrReq.DataState)
                        {
                            _value = "";
                            if ((tempParam.DataState & dataStateVal.Set) == dataStateVal.Set)
                            {
                                _value = dataStateVal.Set.ToString();
                            }
                            if ((tempParam.DataState & dataStateVal.Enabled) == dataStateVal.Enabled)
                            {
                                if (_value != "")
                                {
                                    _value = _value + " & ";
                                }
                                _value = _value + dataStateVal.Enabled.ToString();
                            }
                            if ((tempParam.DataState & dataStateVal.Executing) == dataStateVal.Executing)
                            {
                                if (_value != "")
                                {
                                    _value = _value + " & ";
                                }
                                _value = _value + dataStateVal.Executing.ToString();
                            }
                            if ((tempParam.DataState & dataStateVal.Error) == dataStateVal.Error)
                            {
                                if (_value != "")
                                {
                                    _value = _value + " & ";
                                }
                                _value = _value + dataStateVal.Error.ToString();
                            }
                            if ((tempParam.DataState & dataStateVal.Invalid) == dataStateVal.Invalid)
                            {
                                if (_value != "")
                                {
                                    _value = _value + " & ";
                                }
                                _value = _value + dataStateVal.Invalid.ToString();
                            }
                            if (_value == "")
                            {
                                _value = "-";
                            }
                            NewAskReq(_idn, _ch, attrReq.DataState, false);
                            return true;
                        }
                        else
                        {
                            if (dataState != commStat.Stat_Error)
                            {
                                NewAskReq(_idn, _ch, attrReq.DataState, false);
                            }
                            return false;
                        }
                    }
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>This method retunrs the attribute of a requested attribute if it is already available.</summary>
        /// <param name="_idn">IDN</param>
        /// <param name="_attrvalue">Return value as tAttr variable</param>
        /// <returns>True if the data is ready</returns>
        public bool GetAttr(ushort _idn, ref tAttr _attrvalue)
        {
            // Unlike GetData, a missing attribute is requested even when the parameter is in
            // Stat_Error; NewAskReq still sends that read, because it only refuses while a write
            // is pending.
            try
            {
                if (paramList.ContainsKey(_idn))
                {
                    tSoEParam tempParam = paramList[_idn];


                    if ((tempParam.AttrRdy & attrReq.Attribute) == attrReq.Attribute)
                    {
                        _attrvalue = tempParam.Attr;
                        return true;
                    }
                    else
                    {
                        NewAskReq(_idn, attrReq.Attribute, false);
                        return false;
                    }
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>This method retunrs the attribute of a requested attribute if it is already available.</summary>
        /// <param name="_idn">IDN</param>
        /// <param name="_channel">Axis channel</param>
        /// <param name="_attrvalue">Return value as tAttr variable</param>
        /// <returns>True if the data is ready</returns>
        public bool GetAttr(ushort _idn, byte _channel, ref tAttr _attrvalue)
        {
            // Drive-specific variant; an unknown channel or IDN gives false without any request.
            try
            {
                if (_channel < drvList.Count)
                {
                    if (drvList[_channel].ContainsKey(_idn))
                    {
                        tSoEParam tempParam = drvList[_channel][_idn];
                        if ((tempParam.AttrRdy & attrReq.Attribute) == attrReq.Attribute)
                        {
                            _attrvalue = tempParam.Attr;
                            return true;
                        }
                        else
                        {
                            NewAskReq(_idn, _channel, attrReq.Attribute, false);
                            return false;
                        }
                    }
                    return false;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true only if every flag in _chkAttr is ready. Otherwise it requests just the
        /// missing flags in one mail: with _chkAttr Name|Unit and only Name ready, ((Name|Unit) ^
        /// Name) &amp; (Name|Unit) leaves Unit. The request goes out even in Stat_Error, and
        /// unknown IDNs return false without one.
        /// </summary>
        public bool CheckAttr(attrReq _chkAttr, ushort _idn)
        {
            if (paramList.ContainsKey(_idn))
            {
                tSoEParam tempParam = paramList[_idn];
                if ((_chkAttr & tempParam.AttrRdy) == _chkAttr)
                {
                    return true;
                }
                attrReq tempReqAttr = _chkAttr ^ tempParam.AttrRdy;
                tempReqAttr = tempReqAttr & _chkAttr;
                NewAskReq(_idn, tempReqAttr, false);
                return false;
            }
            return false;
        }

        /// <summary>This method return the attribute of a IDN parameter</summary>
        /// <param name="_idn">IDN</param>
        /// <param name="_parAttr">Attribute</param>
        /// <returns>True if the attribute is ready</returns>
        public bool GetParAttr(ushort _idn, ref tAttr _parAttr)
        {
            if (paramList.ContainsKey(_idn))
            {
                tSoEParam tempParam = paramList[_idn];
                if ((tempParam.AttrRdy & attrReq.Attribute) == attrReq.Attribute)
                {
                    _parAttr = tempParam.Attr;
                    return true;
                }
                NewAskReq(_idn, attrReq.Attribute, false);
                return false;
            }
            return false;
        }

        /// <summary>This method provides the list with possible values</summary>
        /// <param name="_idn">IDN</param>
        /// <returns>List with values</returns>
        public List<string> GetValueList(ushort _idn)
        {
            // Returns every formatted element from tSoEParam.GetData, the full list that GetData
            // replaces with a fixed text for long values, or null for an unknown IDN. Nothing is
            // requested, so the result reflects the last stored reply.
            if (paramList.ContainsKey(_idn))
            {
                return paramList[_idn].GetData();
            }
            return null;
        }

        /// <summary>This method gets the tSoEParam of a requested IDN</summary>
        /// <remarks>This method works on the main SoE list (axis list)!</remarks>
        /// <param name="_idn">Requested IDN</param>
        /// <param name="_par">Return value as tSoEParam variable</param>
        /// <returns>True if value is ready</returns>
        public bool GetSoEPar(ushort _idn, ref tSoEParam _par)
        {
            // Hands out the cached object itself, so callers such as the state machines see later
            // callback updates to its state and data through the same reference.
            if (paramList.ContainsKey(_idn))
            {
                _par = paramList[_idn];
                return true;
            }
            return false;
        }

        /// <summary>This method provides the tSoEParam of a requested IDN and axis channel</summary>
        /// <param name="_idn">Requested IDN</param>
        /// <param name="_ch">Requested axis channel</param>
        /// <param name="_par">Return value as tSoEParam variable</param>
        /// <returns>True if value is ready</returns>
        public bool GetSoEPar(ushort _idn, byte _ch, ref tSoEParam _par)
        {
            if (_ch < drvList.Count)
            {
                if (drvList[_ch].ContainsKey(_idn))
                {
                    _par = drvList[_ch][_idn];
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>This method starts a new reading or writing request.</summary>
        /// <param name="_idn">IDN</param>
        /// <param name="_attR">Attributes</param>
        /// <param name="_wr">Choose between read (false) and write (true)</param>
        /// <returns>True if the Asynch call was made without errors</returns>
        public bool NewAskReq(ushort _idn, attrReq _attR, bool _wr)
        {
            // Sends one read or write mail for IDN _idn of the selected drive. S-0-0017 must be in
            // the list first: until it is, any other IDN is refused, and a request for 17 creates
            // its entry. Returns false for a write to an unknown IDN, while a write is pending,
            // for a write of anything but the value, or when AskReq fails. A read while a read is
            // pending returns true without sending, so polling callers never stack duplicate
            // reads.
            try
            {
                if (!paramList.ContainsKey(17))
                {
                    if (_idn != 17)
                    {
                        return false;
                    }
                    paramList.Add(17, new tSoEParam(17));
                }
                if (_wr && !paramList.ContainsKey(_idn))
                {
                    return false;
                }
                // For a read of an IDN that has no entry yet, this lookup throws and the catch
                // returns false; reads therefore only work for IDNs that S-0-0017 or an earlier
                // reply has added.
                if (paramList[_idn].CommunicationState == commStat.Stat_Writing)
                {
                    return false;
                }
                if (!_wr && paramList[_idn].CommunicationState == commStat.Stat_Reading)
                {
                    return true;
                }
                MBDataHeader tHead = new MBDataHeader();
                // Index carries the IDN, and SubIndex the drive number that the callback uses to
                // pick the drive list. OpCode is 0x03 for a write and 0x01 for a read. Flag and
                // ExtraFlag both carry the requested attribute bits, and setData later compares
                // the sent bits (ExtraFlag) with the returned ones (Flag).
                tHead.Index = _idn;
                tHead.SubIndex = driveNo;
                tHead.OpCode = _wr ? (byte)0x03 : (byte)0x01;
                tHead.Flag = (byte)_attR;
                tHead.Service = 0x00;
                tHead.MailType = 0x05;
                tHead.ExtraFlag = (byte)_attR;
                tHead.ListIndex = 0x00;
                byte[] writeData = null;
                uint writeDataSize = 0;
                if (_wr)
                {
                    if (_attR != attrReq.Value)
                    {
                        return false;
                    }
                    // A write sends a copy of the parameter's current value bytes, so the new
                    // value must already be stored in the tSoEParam before calling with _wr true.
                    writeData = new byte[paramList[_idn].GetDataByte(_attR).Length];
                    Array.Copy(paramList[_idn].GetDataByte(_attR), writeData, writeData.Length);
                    writeDataSize = (uint)writeData.Length;
                }
                MBCallBack tCallback = new MBCallBack(MBSoECallBack);
                // Sending and setting Reading or Writing happen under the same lock MBSoECallBack
                // takes. A reply handled on another thread therefore cannot store Stat_OK first
                // and then be overwritten by Reading, which would leave the parameter waiting
                // forever.
                lock (stateChangeLock)
                {
                    if (AskReq(tHead, writeData, writeDataSize, physIdx, (MailTypes)tHead.MailType, MailRequest.MailReq_Normal, tCallback))
                    {
                        // Only a successful send changes the state; a refused AskReq leaves the
                        // previous state, so the request can simply be retried.
                        paramList[_idn].ChangeCommunicationState(_wr ? commStat.Stat_Writing : commStat.Stat_Reading);
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>This method starts a new reading or writing request with given axis-address.</summary>
        /// <param name="_idn">IDN</param>
        /// <param name="_drvNo">Axis-address</param>
        /// <param name="_attR">Attributes</param>
        /// <param name="_wr">Choose between read (false) and write (true)</param>
        /// <returns>True if the Asynch call was made without errors</returns>
        public bool NewAskReq(ushort _idn, byte _drvNo, attrReq _attR, bool _wr)
        {
            // Drive-explicit version with the same checks, applied to drvList[_drvNo], and with
            // the header SubIndex set to _drvNo; a drive number outside drvList returns false.
            // IsListRdy, GetErrTxt_S95 and the PDO walk use it to address specific drives.
            try
            {
                if (_drvNo >= drvList.Count)
                {
                    return false;
                }
                SortedList<ushort, tSoEParam> tempParList = drvList[_drvNo];

                if (!tempParList.ContainsKey(17))
                {
                    if (_idn != 17)
                    {
                        return false;
                    }
                    tempParList.Add(17, new tSoEParam(17));
                }
                if (_wr && !tempParList.ContainsKey(_idn))
                {
                    return false;
                }
                if (tempParList[_idn].CommunicationState == commStat.Stat_Writing)
                {
                    return false;
                }
                if (!_wr && tempParList[_idn].CommunicationState == commStat.Stat_Reading)
                {
                    return true;
                }
                MBDataHeader tHead = new MBDataHeader();
                tHead.Index = _idn;
                tHead.SubIndex = _drvNo;
                tHead.OpCode = _wr ? (byte)0x03 : (byte)0x01;
                tHead.Flag = (byte)_attR;
                tHead.Service = 0x00;
                tHead.MailType = 0x05;
                tHead.ExtraFlag = (byte)_attR;
                tHead.ListIndex = 0x00;
                byte[] writeData = null;
                uint writeDataSize = 0;
                if (_wr)
                {
                    if (_attR != attrReq.Value)
                    {
                        return false;
                    }
                    writeData = new byte[tempParList[_idn].GetDataByte(_attR).Length];
                    Array.Copy(tempParList[_idn].GetDataByte(_attR), writeData, writeData.Length);
                    writeDataSize = (uint)writeData.Length;
                }
                MBCallBack tCallback = new MBCallBack(MBSoECallBack);
                lock (stateChangeLock)
                {
                    if (AskReq(tHead, writeData, writeDataSize, physIdx, (MailTypes)tHead.MailType, MailRequest.MailReq_Normal, tCallback))
                    {
                        tempParList[_idn].ChangeCommunicationState(_wr ? commStat.Stat_Writing : commStat.Stat_Reading);
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>This method returns the IDN list for this object.</summary>
        /// <returns>List with all known IDNs</returns>
        public List<ushort> GetIDNList()
        {
            // Returns the IDN list parsed from the S-0-0017 entry of the selected drive, or null
            // when 17 has no entry. Its content depends on the S-0-0017 value having been read,
            // which IsListRdy checks.
            try
            {
                if (paramList.ContainsKey(17))
                {
                    return paramList[17].GetIDNList();
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>This method returns the IDN list for this object.</summary>
        /// <param name="ch">Device axis number</param>
        /// <returns>List with all known IDNs</returns>
        public List<ushort> GetIDNList(byte ch)
        {
            // Same for drive ch; an unknown channel or a missing 17 entry gives null.
            try
            {
                if (ch < drvList.Count)
                {
                    if (drvList[ch].ContainsKey(17))
                    {
                        return drvList[ch][17].GetIDNList();
                    }
                    return null;
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>Saving the parameterlist</summary>
        /// <param name="_path">Path</param>
        /// <returns>true if file access is successful</returns>
        public bool Save(string _path)
        {
            return false;
        }

        /// <summary>Loading the parameterlist</summary>
        /// <param name="_path">Path</param>
        /// <returns>true if file access is successful</returns>
        public bool Load(string _path)
        {
            return false;
        }

        /// <summary>
        /// Fetches the text of S-0-0095 for the selected drive, one poll per call. While busyFlag
        /// is set it returns false and leaves "-". Without a 95 entry it returns true with the
        /// standard no-IDN message. Otherwise early calls request the attribute and later calls
        /// read the value. Once a value is present it is returned, a fresh read is started for the
        /// next call, and the result is true only when the reply state was Stat_OK.
        /// </summary>
        public bool GetErrTxt_S95(ref string oTextMsg)
        {
            commStat stCommSt = commStat.Stat_Init;
            oTextMsg = "-";

            if (busyFlag)
            {
                return false;
            }

            if (paramList.ContainsKey(95))
            {
                tSoEParam tempPar = null;
                if (GetSoEPar(95, ref tempPar))
                {
                    if (tempPar != null)
                    {
                        if ((tempPar.AttrRdy & attrReq.Attribute) == attrReq.Attribute)
                        {
                            if (GetData(95, attrReq.Value, ref oTextMsg, ref stCommSt) && stCommSt != commStat.Stat_Error) // S-0-0095
                            {
                                // A new read is started right after a successful one, so the next
                                // call returns a current text; if that send is refused the call
                                // reports false even though oTextMsg was already filled.
                                if (NewAskReq(95, driveNo, attrReq.Value, false))      // S-0-0095
                                {
                                    return (stCommSt == commStat.Stat_OK);
                                }
                                return false;
                            }
                            // GetData sends no request while the state is Stat_Error, so the error
                            // is cleared to Stat_Init here to let the next call retry.
                            if (paramList[95].CommunicationState == commStat.Stat_Error)
                            {
                                paramList[95].ChangeCommunicationState(commStat.Stat_Init);
                            }
                            return false;
                        }
                        // The attribute is not ready yet, so it is requested and false is
                        // reported; the value is read on a later call.
                        NewAskReq(95, driveNo, attrReq.Attribute, false);       // S-0-0095
                    }
                    return false;
                }
                return false;
            }
            oTextMsg = ZentaDex_Resource.SOE_ERR_STANDARD_NOIDN;
            return true;
        }

        /// <summary>
        /// Chooses the value ClearError_S99 writes next: true writes 3 and false writes 0.
        /// </summary>
        private bool reqS99Toggle = true;

        /// <summary>
        /// Makes the next ClearError_S99 call begin a new set/reset pair by writing 3.
        /// </summary>
        public void ClearError_S99_Init()
        {
            reqS99Toggle = true;
        }

        /// <summary>This method writes the error clear command S-0-0099, alternately setting and resetting it.</summary>
        /// <returns>True if the command was set</returns>
        public bool ClearError_S99()
        {
            // Writes S-0-0099 of the selected drive as a 2-byte value, alternating between 3 and 0
            // on successive calls. The call that writes 3 returns true, and the following call
            // writes 0 and returns false, so a caller repeats until it gets false to complete one
            // set and reset. Nothing is sent and false is returned when 99 is not in the parameter
            // list.
            MBDataHeader s99Head = new MBDataHeader();
            s99Head.Index = 99;
            s99Head.SubIndex = driveNo;
            s99Head.OpCode = 0x03;
            s99Head.Flag = 0x40;
            s99Head.MailType = 0x05;
            s99Head.ExtraFlag = 0x40;
            if (paramList.ContainsKey(99))
            {
                // The reply goes to MBSoECallBack_S99, not MBSoECallBack, so these writes never
                // change the communication state of the S-0-0099 entry.
                MBCallBack tCallback = new MBCallBack(MBSoECallBack_S99);
                if (reqS99Toggle)
                {
                    // BitConverter.GetBytes((ushort)3) yields two bytes in machine byte order, 03
                    // 00 on little-endian hosts, which matches the data length of 2.
                    AskReq(s99Head, BitConverter.GetBytes((ushort)3), 2, physIdx, (MailTypes)s99Head.MailType, MailRequest.MailReq_Normal, tCallback);
                    reqS99Toggle = false;
                    return true;
                }
                AskReq(s99Head, BitConverter.GetBytes((ushort)0), 2, physIdx, (MailTypes)s99Head.MailType, MailRequest.MailReq_Normal, tCallback);
                reqS99Toggle = true;
                return false;
            }
            return false;
        }

        public void MBSoECallBack_S99(AlnoTo.Direct.EtherCAT.MailBox.MBDataHeader iHeader, byte[] iData, uint iDataSize,
            uint iErrCode, MBDataState iMBState, MailRequest iLastReq, int iSlaveIndex)
        {
        }

        private void thrSave()
        {
            try
            {
                Save(Config.PathECATDrv + "Ax" + physIdx + ".sys");
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Turns an error reply for an attribute the device reports as undefined into a ready flag
        /// without data, so GetData and CheckAttr stop requesting it. Name, min, max and default
        /// are flagged ready, a missing unit becomes an empty unit string, and an unsupported
        /// service flags both min and max. Other codes change nothing; MBSoECallBack sets
        /// Stat_Error afterwards in every case.
        /// </summary>
        private void errHandler(SortedList<ushort, tSoEParam> list, ushort idn, uint errCode)
        {
            switch (errCode)
            {
                case 0x00002001://AMS_R_NAME_UNDEFINED
                    list[idn].AttrRdy |= attrReq.Name;
                    break;
                case 0x00004001://AMS_R_UNIT_UNDEFINED:
                    list[idn].SetUnit("");
                    break;
                case 0x00005001://AMS_R_MIN_UNDEFINED:
                    list[idn].AttrRdy |= attrReq.Min;
                    break;
                case 0x00006001://AMS_R_MAX_UNDEFINED:
                    list[idn].AttrRdy |= attrReq.Max;
                    break;
                case 0x00008001://AMS_R_DEFAULT_UNDEFINED:
                    list[idn].AttrRdy |= attrReq.Default;
                    break;
                case 0x00000009://AMS_R_Service_Not_Supported
                    list[idn].AttrRdy |= attrReq.Min;
                    list[idn].AttrRdy |= attrReq.Max;
                    break;
            }
        }

        private string errMessage(uint errCode)
        {
            switch (errCode)
            {
                case 0x00001001://AMS_R_STD_NO_IDN
                    return ZentaDex_Resource.SOE_ERR_STANDARD_NOIDN;
                case 0x00004001://AMS_R_UNIT_UNDEFINED:
                    return "No Unit";
                case 0x00005001://AMS_R_MIN_UNDEFINED:
                    return "No Minimum";
                case 0x00006001://AMS_R_MAX_UNDEFINED:
                    return "No Maximum";
                case 0x00007002://AMS_R_DATA_TOO_SHORT
                    return ZentaDex_Resource.SOE_ERR_STANDARD_OPDATATOOSHORT;
                case 0x00007003://AMS_R_DATA_TOO_LONG
                    return ZentaDex_Resource.SOE_ERR_STANDARD_OPDATATOOLONG;
                case 0x00007009://AMS_R_PASSWORD
                    return ZentaDex_Resource.SOE_ERR_STANDARD_PASSWORDPROT;
                case 0x00007004://AMS_R_READ_ONLY
                    return ZentaDex_Resource.SOE_ERR_STANDARD_READONLY;
                case 0x00007008://AMS_R_INV_DATA
                    return ZentaDex_Resource.SOE_ERR_STANDARD_INVALIDDATA;
                case 0x00007005://AMS_R_NOT_NOW
                    return ZentaDex_Resource.SOE_ERR_STANDARD_READONLYATTHISTIME;
                case 0x00007006://AMS_R_TOO_BIG
                    return ZentaDex_Resource.SOE_ERR_STANDARD_SMALLERTHANMINIMUM;
                case 0x00007007://AMS_R_TOO_SMALL
                    return ZentaDex_Resource.SOE_ERR_STANDARD_GREATERTHANTHEMAXIMUM;
                case 0x0000700A://AMS_R_CYC_OP
                    return ZentaDex_Resource.SOE_ERR_STANDARD_WRITPROTCONFCYCL;
                case 0x0000700B://AMS_R_OP
                    return ZentaDex_Resource.SOE_ERR_STANDARD_INVADDRESSING;
                case 0x0000700C://AMS_R_STATE
                    return ZentaDex_Resource.SOE_ERR_STANDARD_WRITEPROTDUESETTINGS;
                default:
                    return ZentaDex_Resource.SOE_ERR_UNKNOWNERRORCODE;
            }
        }

        /// <summary>
        /// Advances the PDO walk by one step; it has to be called repeatedly after
        /// uploadPDOInfoStart until pdoInfReady fires.
        /// </summary>
        public void ToDo()
        {
            uploadPDOInfo();
        }

        //This method use the callback function to MailSoE
        public void MBSoECallBack(AlnoTo.Direct.EtherCAT.MailBox.MBDataHeader iHeader, byte[] iData, uint iDataSize,
            uint iErrCode, MBDataState iMBState, MailRequest iLastReq, int iSlaveIndex)
        {
            // Handles the reply to every request NewAskReq sends. Replies for another slave index,
            // or for a drive number outside drvList, are ignored. The header SubIndex picks the
            // drive list and Index the IDN; Flag holds the returned attribute bits and ExtraFlag
            // the bits originally requested. All state changes happen under stateChangeLock,
            // matching the lock NewAskReq holds while it sets Reading or Writing.
            if (iSlaveIndex != physIdx)
            {
                return;
            }
            if (iHeader.SubIndex >= drvList.Count)
            {
                return;
            }
            SortedList<ushort, tSoEParam> tempSoeParamList = drvList[iHeader.SubIndex];

            switch (iMBState)
            {
                case MBDataState.MBDataSt_Rdy:
                    lock (stateChangeLock)
                    {
                        // A ready reply carrying data is stored through setData, whose result
                        // decides between Stat_OK and Stat_Error. Any exception while storing
                        // turns an existing entry into Stat_Error, so the parameter does not stay
                        // in Reading.
                        if (iData != null)
                        {
                            try
                            {
                                if (setData(iHeader.SubIndex, iHeader.Index, iData, iHeader.Flag, iHeader.ExtraFlag, iDataSize))
                                {
                                    tempSoeParamList[iHeader.Index].ChangeCommunicationState(commStat.Stat_OK);
                                }
                                else
                                {
                                    tempSoeParamList[iHeader.Index].ChangeCommunicationState(commStat.Stat_Error);
                                }
                            }
                            catch
                            {
                                if (tempSoeParamList.ContainsKey(iHeader.Index))
                                {
                                    tempSoeParamList[iHeader.Index].ChangeCommunicationState(commStat.Stat_Error);
                                }
                            }
                        }
                        else
                        {
                            // A ready reply without data is treated as success and only changes
                            // the state.
                            tempSoeParamList[iHeader.Index].ChangeCommunicationState(commStat.Stat_OK);
                        }
                    }
                    break;
                case MBDataState.MBDataSt_ReadTimeout:
                    lock (stateChangeLock)
                    {
                        if (tempSoeParamList.ContainsKey(iHeader.Index))
                        {
                            tempSoeParamList[iHeader.Index].ChangeCommunicationState(commStat.Stat_Error);
                        }
                    }
                    break;
                case MBDataState.MBDataSt_DataErr:
                    lock (stateChangeLock)
                    {
                        if (tempSoeParamList.ContainsKey(iHeader.Index))
                        {
                            tempSoeParamList[iHeader.Index].ChangeCommunicationState(commStat.Stat_Error);
                        }
                    }
                    break;
                // Any state not listed explicitly first goes through errHandler, so undefined
                // attributes are marked ready, and then the IDN is set to Stat_Error; the empty
                // catch covers an IDN without an entry. The position of default inside the switch
                // does not matter, so the three waiting states below still match their own empty
                // cases.
                default:
                    lock (stateChangeLock)
                    {
                        try
                        {
                            errHandler(tempSoeParamList, iHeader.Index, iErrCode);
                            tempSoeParamList[iHeader.Index].ChangeCommunicationState(commStat.Stat_Error);
                        }
                        catch
                        {
                        }
                    }
                    break;
                case MBDataState.MBDataSt_WaitForWrite: break;
                case MBDataState.MBDataSt_WaitForRead: break;
                case MBDataState.MBDataSt_Work: break;
            }
            return;
        }

        public void clearAllParamList()
        {
            // Empties the cache of every drive, S-0-0017 included, while keeping the drive count.
            // Afterwards NewAskReq refuses everything except IDN 17, and IsListRdy has to rebuild
            // the IDN lists.
            foreach (SortedList<ushort, tSoEParam> tempParams in drvList)
            {
                if (tempParams != null)
                {
                    tempParams.Clear();
                }
            }
        }

        public void AddToErrorList(string s)
        {
            // Forwards the message to the owning Slave's error list.
            parentSl.AddToErrorList(s);
        }

        #region PDO
        //Upload PDO information

        private byte pdoInfoChannel;

        public bool uploadPDOInfoStart()
        {
            if (IsListRdy())
            {
                stGetPDO = getPDOInfState.S187_Attr_Req;  // First at all: request PDO attributes
                pdoInfoChannel = 0;
                return true;
            }

            foreach (SortedList<ushort, tSoEParam> tList in drvList)
            {
                if (tList.ContainsKey(17))
                {
                    //S-0-0017
                    if (tList[17].CommunicationState == commStat.Stat_Error)
                    {
                        tList[17].ChangeCommunicationState(commStat.Stat_Init);
                    }
                }
            }
            pdoInfoChannel = 0;
            stGetPDO = getPDOInfState.State_List_Request;       // SoE Service elements available ?
            return false;
        }

        //This Methode is called by UI-Timer to update the PDO informatins
        private void uploadPDOInfo()
        {
            // Runs one step of the PDO walk per call. For each channel it reads S-0-0187
            // (attribute, then value), asks for the name of every IDN listed in that value and
            // then their attributes, and repeats the same for S-0-0188. State_CallBack moves on to
            // the next channel and fires pdoInfReady after the last one. Response states return
            // without changing state while an awaited reply is still pending.
            try
            {
                getPDOInfState t = stGetPDO;
                switch (t)
                {
                    default: break;

                    // Waits until IsListRdy reports all S-0-0017 values read; IsListRdy sends the
                    // missing requests itself. If the list entry of the current channel has
                    // failed, the walk stops, notifies the listener and shows an error box; a
                    // channel without a 17 entry throws here and ends the walk through the catch.
                    case getPDOInfState.State_List_Request:                                           // check wether SoE Service elements of axis are available
                        if (IsListRdy())
                        {
                            stGetPDO = getPDOInfState.S187_Attr_Req;
                        }
                        else
                        {
                            if (drvList[pdoInfoChannel][17].CommunicationState == commStat.Stat_Error)
                            {
                                stGetPDO = getPDOInfState.State_Idle;
                                if (pdoInfReady != null) { pdoInfReady(); }
                                VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_TXT_NOIDNS17 + " Ch:" + pdoInfoChannel + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0BF", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                            }
                        }
                        break;

                    // A channel without an S-0-0187 entry goes straight to S-0-0188. If the value
                    // is already cached, the attribute request and value read are skipped and the
                    // machine moves on to the name-reply check. Otherwise a failed earlier read is
                    // reset and the attribute is requested first.
                    case getPDOInfState.S187_Attr_Req:                                                // request attribute of S-0-0187
                        {
                            if (GetSoEPar(187, pdoInfoChannel, ref tempPDOPar))
                            {
                                if ((tempPDOPar.AttrRdy & attrReq.Value) != attrReq.Value)
                                {
                                    if (tempPDOPar.CommunicationState == commStat.Stat_Error)
                                    {
                                        tempPDOPar.ChangeCommunicationState(commStat.Stat_Init);
                                    }
                                    NewAskReq(187, pdoInfoChannel, attrReq.Attribute, false);
                                    stGetPDO = getPDOInfState.S187_Attr_Resp;
                                }
                                else
                                {
                                    stGetPDO = getPDOInfState.S187_IDN_Name_Resp;
                                }
                                break;
                            }
                            stGetPDO = getPDOInfState.S188_Attr_Req;
                        }
                        break;

                    // Waits for the S-0-0187 attribute reply; on success the value is requested
                    // next, and on error the channel continues with S-0-0188.
                    case getPDOInfState.S187_Attr_Resp:
                        if (tempPDOPar.CommunicationState == commStat.Stat_Error || tempPDOPar.CommunicationState == commStat.Stat_OK)
                        {
                            if (tempPDOPar.CommunicationState == commStat.Stat_OK)
                            {
                                if (tempPDOPar.CommunicationState == commStat.Stat_Error)
                                {
                                    tempPDOPar.ChangeCommunicationState(commStat.Stat_Init);
                                }
                                NewAskReq(187, pdoInfoChannel, attrReq.Value, false);
                                stGetPDO = getPDOInfState.S187_Value_Resp;
                            }
                            else
                            {
                                stGetPDO = getPDOInfState.S188_Attr_Req;
                            }
                        }
                        break;

                    // Once the S-0-0187 value has arrived, its IDN list becomes tempPDOIdnList and
                    // a name is requested for every listed IDN that has an entry; unknown IDNs are
                    // skipped. An empty or missing list, or a failed read, moves on to S-0-0188.
                    case getPDOInfState.S187_Value_Resp:
                        if (tempPDOPar.CommunicationState == commStat.Stat_Error || tempPDOPar.CommunicationState == commStat.Stat_OK)
                        {                               // request name from S-0-00187.sss.x
                            if (tempPDOPar.CommunicationState == commStat.Stat_OK)
                            {
                                List<ushort> tempTxPDOList = tempPDOPar.GetIDNList();
                                tempPDOIdnList = tempTxPDOList;
                                if ((tempTxPDOList != null) && (tempPDOIdnList.Count > 0))
                                {
                                    // request name of TxPDO
                                    foreach (ushort iDN in tempPDOIdnList)
                                    {
                                        if (GetSoEPar(iDN, pdoInfoChannel, ref tempPDOPar))
                                        {
                                            if (tempPDOPar.CommunicationState == commStat.Stat_Error)
                                            {
                                                tempPDOPar.ChangeCommunicationState(commStat.Stat_Init);
                                            }
                                            NewAskReq(iDN, pdoInfoChannel, attrReq.Name, false);
                                        }
                                    }
                                    stGetPDO = getPDOInfState.S187_IDN_Name_Resp;
                                }
                                else
                                {
                                    stGetPDO = getPDOInfState.S188_Attr_Req;
                                }
                            }
                            else
                            {
                                stGetPDO = getPDOInfState.S188_Attr_Req;
                            }
                        }
                        break;

                    // Stays in this state until every listed IDN with an entry is either OK or in
                    // error, so a failed name does not stop the walk. Attributes are then
                    // requested for all of them, with error states reset to Stat_Init first.
                    case getPDOInfState.S187_IDN_Name_Resp:
                        //save IDN and request attributes from TxPDOS
                        foreach (ushort iDN in tempPDOIdnList)
                        {
                            if (GetSoEPar(iDN, pdoInfoChannel, ref tempPDOPar))
                            {
                                if (tempPDOPar.CommunicationState != commStat.Stat_Error && tempPDOPar.CommunicationState != commStat.Stat_OK)
                                {
                                    return;
                                }
                                continue;
                            }
                        }
                        foreach (ushort iDN2 in tempPDOIdnList)
                        {
                            if (GetSoEPar(iDN2, pdoInfoChannel, ref tempPDOPar))
                            {
                                if (tempPDOPar.CommunicationState == commStat.Stat_Error)
                                {
                                    tempPDOPar.ChangeCommunicationState(commStat.Stat_Init);
                                }
                                NewAskReq(iDN2, pdoInfoChannel, attrReq.Attribute, false);
                            }
                        }
                        stGetPDO = getPDOInfState.S187_IDN_Attr_Resp;
                        break;

                    // Unlike names, attributes are required. The first listed IDN whose reply
                    // failed, or whose attribute is still not flagged ready, ends the walk in
                    // State_Error with a message naming that IDN. Only when all attributes are
                    // present does the channel go on to S-0-0188.
                    case getPDOInfState.S187_IDN_Attr_Resp:
                        //read attributes of TxPDOS
                        foreach (ushort iDN3 in tempPDOIdnList)
                        {
                            if (GetSoEPar(iDN3, pdoInfoChannel, ref tempPDOPar))
                            {
                                if (tempPDOPar.CommunicationState != commStat.Stat_Error && tempPDOPar.CommunicationState != commStat.Stat_OK)
                                {
                                    return;
                                }
                                if (tempPDOPar.CommunicationState != commStat.Stat_OK)
                                {
                                    errPdoString = "No attribute: " + tempPDOPar.IDN + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC185";
                                    stGetPDO = getPDOInfState.State_Error;
                                    return;
                                }
                                if ((tempPDOPar.AttrRdy & attrReq.Attribute) != attrReq.Attribute)
                                {
                                    errPdoString = "No attribute: " + tempPDOPar.IDN + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC185";
                                    stGetPDO = getPDOInfState.State_Error;
                                    return;
                                }
                                else
                                {
                                    continue;
                                }
                            }
                        }
                        stGetPDO = getPDOInfState.S188_Attr_Req;
                        break;

                    // Same sequence as for S-0-0187. A channel without S-0-0188 goes straight to
                    // State_CallBack, which finishes the channel.
                    case getPDOInfState.S188_Attr_Req:                                                // request attribute of S-0-0188.sss.x
                        {
                            if (GetSoEPar(188, pdoInfoChannel, ref tempPDOPar))
                            {
                                if ((tempPDOPar.AttrRdy & attrReq.Value) != attrReq.Value)
                                {
                                    if (tempPDOPar.CommunicationState == commStat.Stat_Error)
                                    {
                                        tempPDOPar.ChangeCommunicationState(commStat.Stat_Init);
                                    }
                                    NewAskReq(188, pdoInfoChannel, attrReq.Attribute, false);
                                    stGetPDO = getPDOInfState.S188_Attr_Resp;
                                }
                                else
                                {
                                    stGetPDO = getPDOInfState.S188_IDN_Name_Resp;
                                }
                                break;
                            }
                            stGetPDO = getPDOInfState.State_CallBack;
                        }
                        break;

                    // Mirrors S187_Attr_Resp, except that a failed attribute read finishes the
                    // channel through State_CallBack.
                    case getPDOInfState.S188_Attr_Resp:
                        if (tempPDOPar.CommunicationState == commStat.Stat_Error || tempPDOPar.CommunicationState == commStat.Stat_OK)
                        {
                            if (tempPDOPar.CommunicationState == commStat.Stat_OK)
                            {
                                if (tempPDOPar.CommunicationState == commStat.Stat_Error)
                                {
                                    tempPDOPar.ChangeCommunicationState(commStat.Stat_Init);
                                }
                                NewAskReq(188, pdoInfoChannel, attrReq.Value, false);
                                stGetPDO = getPDOInfState.S188_Value_Resp;
                            }
                            else
                            {
                                stGetPDO = getPDOInfState.State_CallBack;
                            }
                        }
                        break;

                    // Mirrors S187_Value_Resp for the S-0-0188 list; an empty list or a failed
                    // read finishes the channel.
                    case getPDOInfState.S188_Value_Resp:
                        if (tempPDOPar.CommunicationState == commStat.Stat_Error || tempPDOPar.CommunicationState == commStat.Stat_OK)
                        {   // request name from S-0-00188.sss.x
                            if (tempPDOPar.CommunicationState == commStat.Stat_OK)
                            {
                                List<ushort> tempTxPDOList = tempPDOPar.GetIDNList();
                                tempPDOIdnList = tempTxPDOList;
                                if ((tempTxPDOList != null) && (tempPDOIdnList.Count > 0))
                                {
                                    // request name of RxPDO
                                    foreach (ushort iDN in tempPDOIdnList)
                                    {
                                        if (GetSoEPar(iDN, pdoInfoChannel, ref tempPDOPar))
                                        {
                                            if (tempPDOPar.CommunicationState == commStat.Stat_Error)
                                            {
                                                tempPDOPar.ChangeCommunicationState(commStat.Stat_Init);
                                            }
                                            NewAskReq(iDN, pdoInfoChannel, attrReq.Name, false);
                                        }
                                    }
                                    stGetPDO = getPDOInfState.S188_IDN_Name_Resp;
                                }
                                else
                                {
                                    stGetPDO = getPDOInfState.State_CallBack;
                                }
                            }
                            else
                            {
                                stGetPDO = getPDOInfState.State_CallBack;
                            }
                        }
                        break;

                    // Same waiting rule as S187_IDN_Name_Resp: it proceeds only when every listed
                    // IDN is OK or in error, then requests their attributes.
                    case getPDOInfState.S188_IDN_Name_Resp:                                           //save IDN and request attributes from RxPDOS
                        foreach (ushort iDN in tempPDOIdnList)
                        {
                            if (GetSoEPar(iDN, pdoInfoChannel, ref tempPDOPar))
                            {
                                if (tempPDOPar.CommunicationState != commStat.Stat_Error && tempPDOPar.CommunicationState != commStat.Stat_OK)
                                {
                                    return;
                                }
                                continue;
                            }
                        }
                        foreach (ushort iDN2 in tempPDOIdnList)
                        {
                            if (GetSoEPar(iDN2, pdoInfoChannel, ref tempPDOPar))
                            {
                                if (tempPDOPar.CommunicationState == commStat.Stat_Error)
                                {
                                    tempPDOPar.ChangeCommunicationState(commStat.Stat_Init);
                                }
                                NewAskReq(iDN2, pdoInfoChannel, attrReq.Attribute, false);
                            }
                        }
                        stGetPDO = getPDOInfState.S188_IDN_Attr_Resp;
                        break;

                    // Same checks as S187_IDN_Attr_Resp: a missing or failed attribute ends the
                    // walk, and complete attributes finish the channel.
                    case getPDOInfState.S188_IDN_Attr_Resp:
                        //read attributes of RxPDOS
                        foreach (ushort iDN3 in tempPDOIdnList)
                        {
                            if (GetSoEPar(iDN3, pdoInfoChannel, ref tempPDOPar))
                            {
                                if (tempPDOPar.CommunicationState != commStat.Stat_Error && tempPDOPar.CommunicationState != commStat.Stat_OK)
                                {
                                    return;
                                }
                                if (tempPDOPar.CommunicationState != commStat.Stat_OK)
                                {
                                    errPdoString = "No attribute: " + tempPDOPar.IDN + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC185";
                                    stGetPDO = getPDOInfState.State_Error;
                                    return;
                                }
                                if ((tempPDOPar.AttrRdy & attrReq.Attribute) != attrReq.Attribute)
                                {
                                    errPdoString = "No attribute: " + tempPDOPar.IDN + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC185";
                                    stGetPDO = getPDOInfState.State_Error;
                                    return;
                                }
                                else
                                {
                                    continue;
                                }
                            }
                        }
                        stGetPDO = getPDOInfState.State_CallBack;
                        break;

                    // Ends the walk: it goes idle, shows errPdoString if one is set, and notifies
                    // the listener. Channels after the failing one are not visited.
                    case getPDOInfState.State_Error:
                        stGetPDO = getPDOInfState.State_Idle;
                        if (errPdoString != "")
                        {
                            VELRETORMessageBox.Show(null, errPdoString, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                        }
                        if (pdoInfReady != null)
                        {
                            pdoInfReady();
                        }
                        break;

                    // Moves to the next drive and restarts at the list check; with 3 drives,
                    // channels 0, 1 and 2 are walked. After the last channel pdoInfReady fires and
                    // the machine stays idle.
                    case getPDOInfState.State_CallBack:
                        stGetPDO = getPDOInfState.State_Idle;
                        if (pdoInfoChannel < drvList.Count - 1)
                        {
                            pdoInfoChannel++;
                            stGetPDO = getPDOInfState.State_List_Request;
                        }
                        else
                        {
                            if (pdoInfReady != null)
                            {
                                pdoInfReady();
                            }
                        }
                        break;

                    case getPDOInfState.State_Idle:
                        break;
                }
            }
            catch
            {
                // Any exception ends the walk the same way as completion, so a listener waiting on
                // pdoInfReady is still notified.
                stGetPDO = getPDOInfState.State_Idle;
                if (pdoInfReady != null)
                {
                    pdoInfReady();
                }
            }
        }


        #endregion

        #region TextFileSave

        public static bool TextFileSave_Legacy(string fileName, List<string> fileInfo, List<tSoEParam> parList,
            List<ushort> startUpPreOp, List<ushort> startUpSafeOp, SortedList<ushort, ECAT.configParamInfo> _auxInfo,
            List<ushort> listCP2, List<ushort> listCP3)
        {
            // Writes a version 1.1 text file made of tag-delimited blocks: version, drive info
            // lines, an empty file comment and one block per non-null parameter. The file is
            // created or overwritten. Returns false for a null or empty name or for any exception
            // while writing, and true otherwise.
            if (fileName == null || fileName == "")
            {
                return false;
            }
            float fileVersion = 1.1f;
            try
            {
                using (System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(System.IO.File.Open(fileName, System.IO.FileMode.Create)))
                {
                    streamWriter.WriteLine("<DriveParamFileVersion>");
                    // A newly constructed NumberFormatInfo is culture-invariant, so the version is
                    // always written with a dot, "1.1", whatever the system culture.
                    streamWriter.WriteLine("\tVersion: " + fileVersion.ToString("F1", new System.Globalization.NumberFormatInfo()));
                    streamWriter.WriteLine("</DriveParamFileVersion>");
                    streamWriter.WriteLine("<DriveInfo>");
                    if (fileInfo.Count != 0)
                    {
                        foreach (string tempString in fileInfo)
                        {
                            streamWriter.WriteLine("\t" + tempString);
                        }
                    }
                    streamWriter.WriteLine("</DriveInfo>");
                    streamWriter.WriteLine("<FileComment>");
                    streamWriter.WriteLine("</FileComment>");
                    streamWriter.WriteLine("<DriveParams>");
                    foreach (tSoEParam tempParam in parList)
                    {
                        if (tempParam != null)
                        {
                            // The flags word gets bit 0x02 when the IDN is in listCP2 and bit 0x04
                            // when it is in listCP3; an IDN in both lists gives "Flags: 0x0006".
                            // Null lists add nothing.
                            ushort functionField = 0;
                            bool CP2 = false;
                            if (listCP2 != null && listCP2.Contains(tempParam.GetIDNNum()))
                            {
                                CP2 = true;
                                functionField |= 0x02;
                            }
                            bool CP3 = false;
                            if (listCP3 != null && listCP3.Contains(tempParam.GetIDNNum()))
                            {
                                CP3 = true;
                                functionField |= 0x04;
                            }

                            streamWriter.WriteLine("\t<" + tempParam.IDN + ">");
                            streamWriter.WriteLine("\t\tName: " + tempParam.Name);
                            streamWriter.WriteLine("\t\tFunction: " + (tempParam.Attr.Command ? "Command " : "Parameter ") + (CP2 ? "(Mandatory in PreOp)" : "") + (CP3 ? "(Mandatory in SafeOp)" : ""));
                            streamWriter.WriteLine("\t\tData Length: " + tempParam.Attr.DataLen.ToString());
                            streamWriter.WriteLine("\t\tData Type: " + tempParam.Attr.DataType.ToString());
                            // Lists each phase whose write-protection flag is clear, for example
                            // "PreOp SafeOp " when only Op is protected; with all three flags set
                            // the line reads "Write protected".
                            streamWriter.WriteLine("\t\tWrite Access: " + (tempParam.Attr.WrPrPOp ? "" : "PreOp ") + (tempParam.Attr.WrPrSOp ? "" : "SafeOp ") + (tempParam.Attr.WrPrOp ? "" : "Op ") + ((tempParam.Attr.WrPrPOp && tempParam.Attr.WrPrSOp && tempParam.Attr.WrPrOp) ? "Write protected" : ""));

                            // The startup position is the IDN's zero-based index in the PreOp
                            // list, padded to four digits, so index 3 gives "PreOp #0003". The
                            // SafeOp list is only searched when the IDN is not in PreOp, and both
                            // lists must be non-null.
                            int tempIdx = startUpPreOp.IndexOf(tempParam.GetIDNNum());
                            if (tempIdx > -1)
                            {
                                streamWriter.WriteLine("\t\tStartup list: PreOp #" + tempIdx.ToString("D4"));
                            }
                            else
                            {
                                tempIdx = startUpSafeOp.IndexOf(tempParam.GetIDNNum());
                                if (tempIdx > -1)
                                {
                                    streamWriter.WriteLine("\t\tStartup list: SafeOp #" + tempIdx.ToString("D4"));
                                }
                                else
                                {
                                    streamWriter.WriteLine("\t\tStartup list: -");
                                }
                            }

                            // Min and max are printed only when their ready flag is set; otherwise
                            // "-" is written.
                            streamWriter.WriteLine("\t\tMinimum: " + (((tempParam.AttrRdy & attrReq.Min) == attrReq.Min) ? tempParam.Min : "-"));
                            streamWriter.WriteLine("\t\tMaximum: " + (((tempParam.AttrRdy & attrReq.Max) == attrReq.Max) ? tempParam.Max : "-"));
                            // Prints the four bytes from GetsaveData from index 3 down to 0, so
                            // byte 3 leads the hex text; the array must hold at least four bytes.
                            streamWriter.WriteLine("\t\tAttribute: 0x" + tempParam.Attr.GetsaveData()[3].ToString("X2") + tempParam.Attr.GetsaveData()[2].ToString("X2") +
                                tempParam.Attr.GetsaveData()[1].ToString("X2") + tempParam.Attr.GetsaveData()[0].ToString("X2"));
                            streamWriter.WriteLine("\t\tUnit: " + ((tempParam.Unit == "") ? "-" : tempParam.Unit));
                            streamWriter.WriteLine("\t\tFlags: 0x" + functionField.ToString("X4"));

                            streamWriter.WriteLine("\t\t<SetValue>");
                            // A value that was never stored prints the literal line "null";
                            // otherwise each formatted element gets its own line.
                            if (tempParam.Value != null)
                            {
                                List<string> valueList = tempParam.GetData();
                                foreach (string tempValue in valueList)
                                {
                                    streamWriter.WriteLine("\t\t\t" + tempValue);
                                }
                            }
                            else
                            {
                                streamWriter.WriteLine("\t\t\tnull");
                            }
                            streamWriter.WriteLine("\t\t</SetValue>");

                            streamWriter.WriteLine("\t</" + tempParam.IDN + ">");
                        }
                    }
                    streamWriter.WriteLine("</DriveParams>");
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>Save device parameters to a file</summary>
        /// <param name="fileName">file name</param>
        /// <param name="fileInfo">additional info about device</param>
        /// <param name="fileComment">additional comment</param>
        /// <param name="parList">parameter list</param>
        /// <param name="exportStartup">True to export the startup commands</param>
        /// <param name="ch">Axis channel of the startup commands (0..7), otherwise all channels</param>
        /// <param name="iInitCmdHeaderList">Headers of the startup commands</param>
        /// <param name="iInitCmdDataList">Data of the startup commands</param>
        /// <returns>empty string if no error</returns>
        public static string TextFileSave(string fileName, List<string> fileInfo, List<string> fileComment, List<tSoEParam> parList, bool exportStartup, int ch,
                    List<AlnoTo.Direct.EtherCAT.MailBox.MBDataHeader> iInitCmdHeaderList, List<byte[]> iInitCmdDataList)
        {
            // Writes a version 2.0 device file: version, device info, the given file comment, one
            // block per parameter (its Flags field is always 0x0000 here), and then the startup
            // commands through ConfigurationViewCoE.InitCmd_WriteFile. Returns "" on success, a
            // short message for a bad name or an exception, or the writer's own error text.
            if (fileName == null || fileName == "")
            {
                return "File name error!";
            }
            string temp = "";
            float fileVersion = 2.0f;
            List<MBDataHeader> iInitCmdHeaderList2 = new List<MBDataHeader>();
            List<byte[]> iInitCmdDataList2 = new List<byte[]>();

            try
            {
                using (System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(System.IO.File.Open(fileName, System.IO.FileMode.Create)))
                {
                    streamWriter.WriteLine("<DeviceParamFileVersion>");
                    streamWriter.WriteLine("\tVersion: " + fileVersion.ToString("F1", new System.Globalization.NumberFormatInfo()));
                    streamWriter.WriteLine("</DeviceParamFileVersion>");
                    streamWriter.WriteLine("<DeviceInfo>");
                    if (fileInfo.Count != 0)
                    {
                        foreach (string tempString in fileInfo)
                        {
                            streamWriter.WriteLine("\t" + tempString);
                        }
                    }
                    streamWriter.WriteLine("</DeviceInfo>");
                    streamWriter.WriteLine("<FileComment>");
                    if (fileComment != null)
                    {
                        foreach (string tempString in fileComment)
                        {
                            streamWriter.WriteLine("\t" + tempString);
                        }
                    }
                    streamWriter.WriteLine("</FileComment>");
                    streamWriter.WriteLine("<DeviceParams>");
                    foreach (tSoEParam tempParam in parList)
                    {
                        if (tempParam != null)
                        {
                            ushort functionField = 0;

                            streamWriter.WriteLine("\t<" + tempParam.IDN + ">");
                            streamWriter.WriteLine("\t\tName: " + tempParam.Name);
                            streamWriter.WriteLine("\t\tData Length: " + tempParam.Attr.DataLen.ToString());
                            streamWriter.WriteLine("\t\tData Type: " + tempParam.Attr.DataType.ToString() + (tempParam.Attr.Command ? " (command)" : ""));
                            streamWriter.WriteLine("\t\tWrite Access: " + (tempParam.Attr.WrPrPOp ? "" : "PreOp ") + (tempParam.Attr.WrPrSOp ? "" : "SafeOp ") + (tempParam.Attr.WrPrOp ? "" : "Op ") + ((tempParam.Attr.WrPrPOp && tempParam.Attr.WrPrSOp && tempParam.Attr.WrPrOp) ? "Write protected" : ""));

                            streamWriter.WriteLine("\t\tMinimum: " + (((tempParam.AttrRdy & attrReq.Min) == attrReq.Min) ? tempParam.Min : "-"));
                            streamWriter.WriteLine("\t\tMaximum: " + (((tempParam.AttrRdy & attrReq.Max) == attrReq.Max) ? tempParam.Max : "-"));
                            streamWriter.WriteLine("\t\tAttribute: 0x" + tempParam.Attr.GetsaveData()[3].ToString("X2") + tempParam.Attr.GetsaveData()[2].ToString("X2") +
                                tempParam.Attr.GetsaveData()[1].ToString("X2") + tempParam.Attr.GetsaveData()[0].ToString("X2"));
                            streamWriter.WriteLine("\t\tUnit: " + ((tempParam.Unit == "") ? "-" : tempParam.Unit));
                            streamWriter.WriteLine("\t\tFlags: 0x" + functionField.ToString("X4"));

                            streamWriter.WriteLine("\t\t<Value>");
                            if (tempParam.Value != null)
                            {
                                List<string> valueList = tempParam.GetData();
                                foreach (string tempValue in valueList)
                                {
                                    streamWriter.WriteLine("\t\t\t" + tempValue);
                                }
                            }
                            else
                            {
                                streamWriter.WriteLine("\t\t\tnull");
                            }
                            streamWriter.WriteLine("\t\t</Value>");
                            streamWriter.WriteLine("\t</" + tempParam.IDN + ">");
                        }
                    }
                    streamWriter.WriteLine("</DeviceParams>");

                    // InitCmd_WriteFile receives the parameters keyed by IDN number; two
                    // parameters with the same IDN make Add throw, and the method then returns
                    // "General error!".
                    SortedList<ushort, tSoEParam> tempSoEList = new SortedList<ushort, tSoEParam>();
                    foreach (tSoEParam param in parList)
                    {
                        tempSoEList.Add(param.GetIDNNum(), param);
                    }

                    // Save startupCmd
                    if (exportStartup)
                    {
                        // For a channel 0..7 it keeps every command whose mail type is not 0x05,
                        // plus those of type 0x05 whose SubIndex equals the channel. Header and
                        // data lists are filtered by the same index, so they stay paired. Other
                        // channel values keep all commands. With exportStartup false both lists
                        // stay empty and no startup commands are written.
                        if (0 <= ch && ch <= 7)
                        {
                            for (int i = 0; i < iInitCmdHeaderList.Count; i++)
                            {
                                if (iInitCmdHeaderList[i].MailType != 0x05 || iInitCmdHeaderList[i].SubIndex == ch)
                                {
                                    iInitCmdHeaderList2.Add(iInitCmdHeaderList[i]);
                                    iInitCmdDataList2.Add(iInitCmdDataList[i]);
                                }
                            }
                        }
                        else
                        {
                            iInitCmdHeaderList2 = iInitCmdHeaderList;
                            iInitCmdDataList2 = iInitCmdDataList;
                        }

                    }
                    if ((temp = ECAT.ConfigurationViewCoE.InitCmd_WriteFile(streamWriter, iInitCmdDataList2, iInitCmdHeaderList2, tempSoEList, MailProt.SOE)) != "")
                    {
                        // Returning inside the using block still closes the writer, so whatever
                        // was written up to this point stays in the file.
                        return temp;
                    }
                }
            }
            catch
            {
                return "General error!";
            }
            return "";
        }
        #endregion

        #region Helper
        public bool SoETabSelectedOnceAlready
        {
            set { soeTabSelectedOnceAlready = value; }
        }

        /// <summary>Physical number</summary>
        public int PhysNum
        {
            // Changing the slave index redirects new requests, and from then on the callbacks only
            // accept replies carrying the new index.
            set { physIdx = value; }
        }

        public MailSoE.uploadStates GetUploadState
        {
            get { return stUpload; }
        }

        public string GetUploadErrString
        {
            get { return stUploadErrString; }
        }

        public List<MBDataHeader> GetUploadInitCmdHeadList
        {
            // Null until an upload has reached stInitCmdGet once; the header list and the data
            // list share indices.
            get { return uploadInitCmdHeaderList; }
        }

        public List<byte[]> GetUploadInitCmdDataList
        {
            get { return uploadInitCmdDataList; }
        }

        public static Entry SoEIDN_2_XMLEntry(tSoEParam tSoE, byte tChannel)
        {
            // Maps a parameter's data length and type to a bit size and a type name: 32 bits
            // Decimal gives 32 and "DINT", 16 bits HexaDec gives 16 and "UINT", and 64 bits Float
            // gives "LREAL". Lists and other combinations leave size 0 and an empty type. The
            // entry index is the IDN number and the subindex is the channel. A parameter whose
            // attribute cannot be read returns null.
            uint dpSize = 0;
            string dType = "";
            Entry t = new Entry("NoName", 0, 0, 0, SlType.UNKNOWN);

            try
            {
                switch (tSoE.Attr.DataLen)
                {
                    default: break;

                    case attrDataLen.Bit16:
                        dpSize = 16;
                        switch (tSoE.Attr.DataType)
                        {
                            default: break;

                            case attrDataType.Binary:
                            case attrDataType.HexaDec:
                            case attrDataType.UnsigDec: dType = "UINT"; break;
                            case attrDataType.Decimal: dType = "INT"; break;
                        }
                        break;

                    case attrDataLen.Bit32:
                        dpSize = 32;
                        switch (tSoE.Attr.DataType)
                        {
                            default: break;

                            case attrDataType.Binary:
                            case attrDataType.HexaDec:
                            case attrDataType.UnsigDec: dType = "UDINT"; break;
                            case attrDataType.Decimal: dType = "DINT"; break;
                            case attrDataType.Float: dType = "REAL"; break;
                        }
                        break;

                    case attrDataLen.Bit64:
                        dpSize = 64;
                        switch (tSoE.Attr.DataType)
                        {
                            default: break;

                            case attrDataType.Binary:
                            case attrDataType.HexaDec:
                            case attrDataType.UnsigDec: dType = "ULINT"; break;
                            case attrDataType.Decimal: dType = "LINT"; break;
                            case attrDataType.Float: dType = "LREAL"; break;
                        }
                        break;

                    case attrDataLen.Bit16List: break; // later
                    case attrDataLen.Bit8List: break; // later
                }
            }
            catch
            {
                return null;
            }
            t.bitlen = dpSize;
            t.index = tSoE.GetIDNNum();
            t.subindex = tChannel;
            t.name = tSoE.Name;
            t.dataType = dType;
            return t;
        }

        public static string AxisToLetter(int soeAxis)
        {
            char axis;
            try
            {
                if (0 <= soeAxis && soeAxis <= 7)
                {
                    // Channels 0..7 become "A".."H" by offsetting from 'A', so 2 gives "C";
                    // anything else gives "X".
                    axis = (char)(((byte)'A') + soeAxis);
                    return axis.ToString();
                }
                return "X";
            }
            catch
            {
                return "X";
            }
        }

        /// <summary>This method is used to process incoming config startup commands at master startup.</summary>
        /// <param name="physNum">Slave number</param>
        /// <param name="vid">Slav Vendor ID</param>
        /// <param name="pid">Slav Product ID</param>
        /// <param name="rev">Slav Revision</param>
        /// <param name="ser">Slav Serial-Number</param>
        /// <returns>Return empty string if no errors.</returns>
        public static string legacySoEStartup(int physNum, uint vid, uint pid, uint rev, uint ser)
        {
            // Replays a stored binary parameter file for the slave at physNum. After a first mail
            // of type 0, each IDN in the PreOp list and then in the SafeOp list whose stored value
            // is non-null is written as a separate request without a callback. Returns "" on
            // success, "ERR: " plus the reader's message, "ERR: File not found!", or the general
            // error when a send is refused or anything throws.
            List<tSoEParam> oParamList = null;
            List<ushort> preOpIdn = null;
            List<ushort> safeOpIdn = null;
            try
            {
                // The file name is the vendor, product, revision and serial numbers as eight
                // upper-case hex digits each plus ".drv"; a vendor ID of 0x2 makes the name start
                // with "00000002".
                string tempParameterFile = Config.PathECATDrv + vid.ToString("X8") + pid.ToString("X8") + rev.ToString("X8") + ser.ToString("X8") + ".drv";
                if (System.IO.File.Exists(tempParameterFile))
                {
                    string tempString;
                    if ((tempString = ECAT.ConfigurationView.BinaryFileOpen(tempParameterFile, ref oParamList, ref preOpIdn, ref safeOpIdn)) == "")
                    {
                        // to go to S_IP atState and to clear errors
                        MBDataHeader iHeader = new MBDataHeader();
                        iHeader.MailType = 0;
                        AskReq(iHeader, null, 0, physNum, (MailTypes)iHeader.MailType, MailRequest.MailReq_Normal, null);

                        // PreOp
                        foreach (ushort rIDN in preOpIdn)
                        {
                            // An IDN in a startup list that has no parameter in the file makes
                            // Find return null; the Value access below then throws and the method
                            // returns the general error.
                            tSoEParam tSoEPar = oParamList.Find(delegate(tSoEParam param)
                            {
                                return (param.GetIDNNum() == rIDN);
                            });
                            if (tSoEPar.Value != null)
                            {
                                iHeader = new MBDataHeader();
                                iHeader.Index = rIDN;
                                iHeader.SubIndex = 0;
                                // PreOp and SafeOp writes differ only in ExtraFlag, 12 here and 22
                                // in the SafeOp loop; both send the value bytes from GetDataByte2.
                                iHeader.ExtraFlag = 12;
                                iHeader.Service = 0;
                                iHeader.OpCode = 3;
                                iHeader.Flag = 64;
                                iHeader.MailType = 5;
                                iHeader.ListIndex = 0;
                                byte[] oTempBufArray = tSoEPar.GetDataByte2(attrReq.Value);
                                // A refused send stops the replay at once; writes already queued
                                // are left as they are.
                                if (!AskReq(iHeader, oTempBufArray, (uint)oTempBufArray.Length, physNum, (MailTypes)iHeader.MailType, MailRequest.MailReq_Normal, null))
                                {
                                    throw new System.IO.IOException();
                                }
                            }
                        }
                        // SafeOp
                        foreach (ushort rIDN in safeOpIdn)
                        {
                            tSoEParam tSoEPar = oParamList.Find(delegate(tSoEParam param)
                            {
                                return (param.GetIDNNum() == rIDN);
                            });
                            if (tSoEPar.Value != null)
                            {
                                iHeader = new MBDataHeader();
                                iHeader.Index = rIDN;
                                iHeader.SubIndex = 0;
                                iHeader.ExtraFlag = 22;
                                iHeader.Service = 0;
                                iHeader.OpCode = 3;
                                iHeader.Flag = 64;
                                iHeader.MailType = 5;
                                iHeader.ListIndex = 0;
                                byte[] oTempBufArray = tSoEPar.GetDataByte2(attrReq.Value);
                                if (!AskReq(iHeader, oTempBufArray, (uint)oTempBufArray.Length, physNum, (MailTypes)iHeader.MailType, MailRequest.MailReq_Normal, null))
                                {
                                    throw new System.IO.IOException();
                                }
                            }
                        }
                    }
                    else
                    {
                        return ("ERR: " + tempString);
                    }
                }
                else
                {
                    return ("ERR: File not found!");
                }
            }
            catch
            {
                return ("ERR: General error!");
            }

            return "";
        }

        /// <summary>This method tests wether all attributes (wich are supported) are available for each axis.</summary>
        /// <returns>if the service elements are ready to work with</returns>
        public bool IsListRdy()
        {
            // Returns true only when every drive has the value of S-0-0017 ready. It stops at the
            // first drive that lacks it; axisCounter then equals that drive's index and serves as
            // its drive number. For that drive it requests the name, then the attribute, then the
            // value, one step per call and only when no read is pending. A drive without a 17
            // entry gets a name request, which also creates the entry. Callers poll it.
            byte axisCounter = 0;
            foreach (SortedList<ushort, tSoEParam> tempParamList in drvList)
            {
                if (tempParamList.ContainsKey(17))
                {
                    if ((tempParamList[17].AttrRdy & attrReq.Value) == attrReq.Value)
                    {
                        axisCounter++;
                        continue;
                    }
                    if (tempParamList[17].CommunicationState != commStat.Stat_Reading)
                    {
                        if ((tempParamList[17].AttrRdy & attrReq.Name) != attrReq.Name)
                        {
                            NewAskReq(17, axisCounter, attrReq.Name, false);        // S-0-0017 name  
                        }
                        else if ((tempParamList[17].AttrRdy & attrReq.Attribute) != attrReq.Attribute)
                        {
                            NewAskReq(17, axisCounter, attrReq.Attribute, false);   // S-0-0017x attribute 
                        }
                        else if ((tempParamList[17].AttrRdy & attrReq.Value) != attrReq.Value)
                        {
                            NewAskReq(17, axisCounter, attrReq.Value, false);       // S-0-0017 value
                        }
                    }
                    return false;
                }
                NewAskReq(17, axisCounter, attrReq.Name, false);        // S-0-0017 name 
                return false;
            }
            return true;
        }

        /// <summary>This method resets all value-attributes of all my tSoEParams, PHASE action runs -5</summary>
        public void ClearValues()
        {
            // Clears the value-ready flag of every parameter on the selected drive except
            // S-0-0017, so the next GetData for a value requests a fresh one while the IDN list
            // stays usable. Stored data and other flags are kept.
            try
            {
                foreach (tSoEParam tTemp in paramList.Values)
                {
                    if (tTemp.GetIDNNum() != 17)
                    {
                        tTemp.AttrRdy &= ~attrReq.Value;
                    }
                }
            }
            catch
            {
                return;
            }
        }

        /// <summary>This method is used to get the current state of busyFlag.</summary>
        /// <returns>Current busyFlag state.</returns>
        public bool getBusyFlag()
        {
            lock (busyFlagLock)
            {
                return busyFlag;
            }
        }

        /// <summary>This method is used to engage busyFlag.</summary>
        /// <returns>false if MailSoE is already busy. true if the busyFlag is set.</returns>
        public bool setBusyFlag()
        {
            // Test-and-set under busyFlagLock: only the caller that changes the flag from false to
            // true gets true, so two callers cannot both claim the object.
            lock (busyFlagLock)
            {
                if (!busyFlag)
                {
                    busyFlag = true;
                    return true;
                }
            }
            return false;
        }

        /// <summary>This method is used to clear busyFlag.</summary>
        /// <returns>false if busyFlag is already cleared. true if busyFlag has been cleared.</returns>
        public bool resetBusyFlag()
        {
            // Returns true only for the call that actually clears a set flag.
            lock (busyFlagLock)
            {
                if (busyFlag)
                {
                    busyFlag = false;
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region uploadStateMachine
        /// <summary>
        /// Steps of uploadStateMachine; stParGetComplete and stParGetError are final and make it
        /// return false.
        /// </summary>
        public enum uploadStates
        {
            stIdle = 0,
            stListRdyCheck,
            stInitCmdGet,
            stInitCmdWait,
            stInitCmdCheck,
            stParGetCheck,
            stParGetAttr,
            stParGetAttrCheck,
            stParGetValue,
            stParGetValueCheck,
            stParGetName,
            stParGetNameCheck,
            stParGetUnit,
            stParGetUnitCheck,
            stParGetMinMax,
            stParGetMinMaxCheck,
            stParGetAttrValueMulti,
            stParGetAttrValueCheckMulti,
            stParGetFlagsMulti,
            stParGetFlagsCheckMulti,
            stParGetComplete,
            stParGetErrorClear,
            stParGetError
        }

        private object busyFlagLock = new object();

        bool soeTabSelectedOnceAlready = false;

        /// <summary>
        /// Shared by NewAskReq and MBSoECallBack; it is created in the constructor.
        /// </summary>
        private object stateChangeLock;

        /// <summary>
        /// Current upload step; collectInitCmds also changes it from the mailbox callback.
        /// </summary>
        private uploadStates stUpload = uploadStates.stIdle;
        private List<MBDataHeader> uploadInitCmdHeaderList;
        private List<byte[]> uploadInitCmdDataList;
        /// <summary>
        /// Number of startup commands reported by the slave; collectInitCmds compares its reply
        /// counter against it.
        /// </summary>
        private int elementNumOfInitCmds;
        private MBDataHeader tHead;
        private string stUploadErrString = "";
        private int initCmdCounter;
        /// <summary>
        /// Set once a startup-command reply fails or arrives outside stInitCmdWait; later replies
        /// are then dropped until stInitCmdGet clears the flag.
        /// </summary>
        private bool callBackError = false;
        private List<tSoEParam> exportParamListSoE;

        /// <summary>
        /// Counts stListRdyCheck polls; the list wait gives up after 100.
        /// </summary>
        private int isListRdyCounter = 0;

        private List<string> parGroupNameList;
        private List<List<ushort>> parGroupParList;

        /// <summary>
        /// Progress scale: 4 per IDN plus 4, set when the IDN lists are ready.
        /// </summary>
        private double pBarMaximum;

        /// <summary>This method sets up a state machine to read all startup commans and parameters of this master</summary>
        /// <returns>False if the statemachine is busy with another task. True if uploadStateMachine is ready to start.</returns>
        public bool StartUploadStateMachine()
        {
            // Starts only when busyFlag is already set, so the caller is expected to reserve the
            // object with setBusyFlag first. It then restarts at the list check with the counters
            // cleared. Without the flag it returns false and leaves the state unchanged.
            if (busyFlag)
            {
                stUpload = uploadStates.stListRdyCheck;
                pBarMaximum = 0;
                isListRdyCounter = 0;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>This method is the state machine to read startup commands, parameters and parameter lists from a servo axis.</summary>
        /// <param name="oPBarValue">Current Progress Bar value</param>
        /// <returns>True while the state machine is still running, false when it is complete or stopped with an error</returns>
        public bool uploadStateMachine(ref int oPBarValue)
        {
            // Advances the upload by one step per call and returns true while it should be called
            // again. The path is: wait for the IDN lists, read startup commands, check parameter
            // states, request attribute and value together, wait, request name, unit, min and max
            // together, wait, complete. Failures record stUploadErrString, pass through
            // stParGetErrorClear and end in stParGetError. Both end states return false, so
            // callers read GetUploadErrString to tell them apart. oPBarValue is a percentage.
            int i;
            switch (stUpload)
            {
                case uploadStates.stListRdyCheck: // Check if all parameters are accessible for export. -
                    oPBarValue = 0;
                    // Polls IsListRdy up to 100 times; pBarMaximum becomes 4 per IDN plus 4, so 50
                    // IDNs give 204. After 100 unsuccessful polls a connected slave is an error,
                    // while a disconnected one skips to the startup commands.
                    if (isListRdyCounter++ < 100)
                    {
                        if (IsListRdy())
                        {
                            pBarMaximum = 4 * GetIDNList().Count + 4; // 4 states per param plus 4 steps for other data.
                            stUpload = uploadStates.stInitCmdGet;
                        }
                    }
                    else
                    {
                        if (parentSl.Connected)
                        {
                            stUploadErrString = ZentaDex_Resource.PAR_ERR_TIMEOUTLISTREQ + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0F3";
                            stUpload = uploadStates.stParGetErrorClear;
                            break;
                        }
                        else
                        {
                            stUpload = uploadStates.stInitCmdGet;
                        }
                    }
                    break;

                case uploadStates.stInitCmdGet: // Collect initialisation commands
                    byte[] iBuff = new byte[2];
                    // Reads the startup-command count as two bytes from SlaveInfo.GetSlData, where
                    // a result of 1 means success. Otherwise the count falls back to 0, which
                    // skips straight to stParGetCheck.
                    if (SlaveInfo.GetSlData(ref iBuff, 2, physIdx, 8) == 1)
                    {
                        elementNumOfInitCmds = BitConverter.ToUInt16(iBuff, 0);
                    }
                    else
                    {
                        elementNumOfInitCmds = 0;
                    }
                    // The result lists are recreated here, so lists handed out earlier by
                    // GetUploadInitCmdHeadList are no longer updated.
                    uploadInitCmdHeaderList = new List<MBDataHeader>();
                    uploadInitCmdDataList = new List<byte[]>();
                    exportParamListSoE = new List<tSoEParam>();

                    initCmdCounter = 0;
                    oPBarValue = 0;
                    callBackError = false;
                    // The state is set to stInitCmdWait before any request is sent, because
                    // collectInitCmds treats a reply arriving in any other state as an error.
                    if (elementNumOfInitCmds > 0)
                    {
                        stUpload = uploadStates.stInitCmdWait;
                    }
                    else
                    {
                        stUpload = uploadStates.stParGetCheck;
                    }

                    // Sends one request per ListIndex 0..count-1, each answered through
                    // collectInitCmds; a refused send ends the upload with a startup reading
                    // error.
                    for (i = 0; i < elementNumOfInitCmds; i++)
                    {
                        tHead.ListIndex = (ushort)i;
                        MBCallBack tCallback = new MBCallBack(collectInitCmds);
                        if (!AskReq(tHead, null, 0, physIdx, (MailTypes)tHead.MailType, MailRequest.MailReq_GetInitCmd, tCallback))
                        {
                            stUploadErrString = ZentaDex_Resource.STARTUP_READING_ERROR + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC01D";
                            stUpload = uploadStates.stParGetErrorClear;
                            break;
                        }
                    }
                    break;

                // Reached from collectInitCmds once all replies are in; any reply without data
                // fails the upload. With a disconnected slave the parameter part is skipped and
                // the upload completes with only the startup commands.
                case uploadStates.stInitCmdCheck: // Check if all Initialisation command datas where collected
                    try
                    {
                        for (i = 0; i < uploadInitCmdDataList.Count; i++)
                        {
                            if (uploadInitCmdDataList[i] == null)
                            {
                                stUploadErrString = ZentaDex_Resource.STARTUP_READING_ERROR + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC01D";
                                stUpload = uploadStates.stParGetErrorClear;
                                return true;
                            }
                        }
                    }
                    catch
                    {
                        stUploadErrString = ZentaDex_Resource.STARTUP_READING_ERROR + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC01D";
                        stUpload = uploadStates.stParGetErrorClear;
                        return true;
                    }

                    if (parentSl.Connected)
                    {
                        stUpload = uploadStates.stParGetCheck;
                    }
                    else
                    {
                        stUpload = uploadStates.stParGetComplete;
                    }
                    break;

                // Requires the S-0-0017 list, and a null list fails the upload. Leftover
                // Stat_Error entries are reset to Stat_Init so the later check states do not take
                // an old failure for a new one. An IDN still being written fails the upload, and a
                // zero-valued state is accepted like Stat_OK.
                case uploadStates.stParGetCheck: // Check if the IDN list (Parameter list) is ready
                    List<ushort> idnList = GetIDNList();

                    if (idnList != null)
                    {
                        foreach (ushort idn in idnList)
                        {
                            tSoEParam param = null;
                            if (GetSoEPar(idn, ref param))
                            {
                                if (param != null)
                                {
                                    if (param.CommunicationState == 0 || param.CommunicationState == commStat.Stat_OK)
                                    {
                                        continue;
                                    }
                                    else if (param.CommunicationState == commStat.Stat_Error)
                                    {
                                        param.ChangeCommunicationState(commStat.Stat_Init);
                                    }
                                    else if (param.CommunicationState == commStat.Stat_Writing)
                                    {
                                        stUploadErrString = "IDN is in writing state!";
                                        stUpload = uploadStates.stParGetErrorClear;
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        stUploadErrString = ZentaDex_Resource.SOE_TXT_NOIDNS17;
                        stUpload = uploadStates.stParGetErrorClear;
                        return true;
                    }
                    stUpload = uploadStates.stParGetAttrValueMulti;
                    break;

                case uploadStates.stParGetAttr: // Get attribute of every parameter
                    foreach (ushort idn in GetIDNList())
                    {
                        if (!NewAskReq(idn, attrReq.Attribute, false))
                        {
                            stUploadErrString = "AskRequest (attribute) error!";
                            stUpload = uploadStates.stParGetErrorClear;
                            return true;
                        }
                    }
                    stUpload = uploadStates.stParGetAttrCheck;
                    break;

                case uploadStates.stParGetAttrCheck: // Check wether every Parameter has an attribute
                    foreach (ushort idn in GetIDNList())
                    {
                        tSoEParam param = null;
                        if (GetSoEPar(idn, ref param))
                        {
                            if (param.CommunicationState != commStat.Stat_OK)
                            {
                                if (param.CommunicationState == commStat.Stat_Error)
                                {
                                    stUploadErrString = "Attribute error! " + new tIDN(idn).IDN_txt;
                                    stUpload = uploadStates.stParGetErrorClear;
                                }
                                return true;
                            }
                        }
                    }
                    stUpload = uploadStates.stParGetValue;
                    break;

                case uploadStates.stParGetValue: // Get parameter value and write it into param.value
                    foreach (ushort idn in GetIDNList())
                    {
                        // Get every param value
                        if (!NewAskReq(idn, attrReq.Value, false))
                        {
                            stUploadErrString = "AskRequest (value) error!";
                            stUpload = uploadStates.stParGetErrorClear;
                            return true;
                        }
                    }
                    stUpload = uploadStates.stParGetValueCheck;
                    break;

                case uploadStates.stParGetValueCheck: // Check wether every parameter has a value
                    i = 0;
                    foreach (ushort idn in GetIDNList())
                    {
                        tSoEParam tempParam = null;
                        if (GetSoEPar(idn, ref tempParam))
                        {
                            if (tempParam.CommunicationState != commStat.Stat_OK)
                            {
                                if (tempParam.CommunicationState == commStat.Stat_Error)
                                {
                                    stUploadErrString = "Value error! " + new tIDN(idn).IDN_txt;
                                    stUpload = uploadStates.stParGetErrorClear;
                                }
                                else
                                {
                                    oPBarValue = pBarMaximum > 1 ? (int)Math.Floor(100.0 * (i / pBarMaximum)) : 0;
                                }
                                return true;
                            }
                            else
                            {
                                i++;
                            }
                        }
                    }
                    oPBarValue = 25;
                    stUpload = uploadStates.stParGetName;
                    break;

                case uploadStates.stParGetName: // Get parameter name and write it into param.name 
                    foreach (ushort idn in GetIDNList())
                    {
                        if (!NewAskReq(idn, attrReq.Name, false))
                        {
                            stUploadErrString = "AskRequest (name) error!";
                            stUpload = uploadStates.stParGetErrorClear;
                            return true;
                        }
                    }
                    oPBarValue = 25;
                    stUpload = uploadStates.stParGetNameCheck;
                    break;

                case uploadStates.stParGetNameCheck: // Check wether every parameter has a name
                    i = 0;
                    foreach (ushort idn in GetIDNList())
                    {
                        tSoEParam tempParam = null;
                        if (GetSoEPar(idn, ref tempParam))
                        {
                            if ((int)tempParam.CommunicationState != (int)commStat.Stat_OK
                                && (int)tempParam.CommunicationState != (int)commStat.Stat_Error)
                            {
                                oPBarValue = pBarMaximum > 1 ? (int)(100.0 * (((pBarMaximum / 4) + i) / pBarMaximum)) : 0;
                                return true;
                            }
                        }
                        i++;
                    }

                    // Check if there are any incomplete parameters and reset them
                    foreach (ushort idn in GetIDNList())
                    {
                        tSoEParam tempParam = null;
                        if (GetSoEPar(idn, ref tempParam))
                        {
                            if (tempParam != null)
                            {
                                if ((int)tempParam.CommunicationState == (int)commStat.Stat_Error)
                                {
                                    tempParam.ChangeCommunicationState(commStat.Stat_Init);
                                }
                            }
                        }
                    }
                    oPBarValue = 50;
                    stUpload = uploadStates.stParGetUnit;
                    break;

                case uploadStates.stParGetUnit: // Get parameter unit and write it into param.unit
                    foreach (ushort idn in GetIDNList())
                    {
                        if (!NewAskReq(idn, attrReq.Unit, false))
                        {
                            stUploadErrString = "AskRequest (unit) error!";
                            stUpload = uploadStates.stParGetErrorClear;
                            return true;
                        }
                    }
                    oPBarValue = 50;
                    stUpload = uploadStates.stParGetUnitCheck;
                    break;

                case uploadStates.stParGetUnitCheck: // Check wether every parameter has a unit
                    i = 0;
                    foreach (ushort idn in GetIDNList())
                    {
                        tSoEParam tempParam = null;
                        if (GetSoEPar(idn, ref tempParam))
                        {
                            if ((int)tempParam.CommunicationState != (int)commStat.Stat_OK
                                && (int)tempParam.CommunicationState != (int)commStat.Stat_Error)
                            {
                                oPBarValue = pBarMaximum > 1 ? (int)(100.0 * (((2 * (pBarMaximum / 4)) + i) / pBarMaximum)) : 0;
                                return true;
                            }
                        }
                        i++;
                    }

                    // Check if there are any incomplete parameters and reset them
                    foreach (ushort idn in GetIDNList())
                    {
                        tSoEParam tempParam = null;
                        if (GetSoEPar(idn, ref tempParam))
                        {
                            if (tempParam != null)
                            {
                                if ((int)tempParam.CommunicationState == (int)commStat.Stat_Error)
                                {
                                    tempParam.ChangeCommunicationState(commStat.Stat_Init);
                                }
                            }
                        }
                    }
                    oPBarValue = 75;
                    stUpload = uploadStates.stParGetMinMax;
                    break;

                case uploadStates.stParGetMinMax: // Get parameter min. and max. values an write them into min and max variables
                    foreach (ushort idn in GetIDNList())
                    {
                        if (!NewAskReq(idn, attrReq.Min, false))
                        {
                            stUploadErrString = "AskRequest (minmax) error!";
                            stUpload = uploadStates.stParGetErrorClear;
                            return true;
                        }
                        NewAskReq(idn, attrReq.Max, false);
                    }
                    oPBarValue = 75;
                    stUpload = uploadStates.stParGetMinMaxCheck;
                    break;

                case uploadStates.stParGetMinMaxCheck: // Check wether every parameter has a valid min and max value.
                    i = 0;
                    foreach (ushort idn in GetIDNList())
                    {
                        tSoEParam tempParam = null;
                        if (GetSoEPar(idn, ref tempParam))
                        {
                            if ((int)tempParam.CommunicationState != (int)commStat.Stat_OK
                                && (int)tempParam.CommunicationState != (int)commStat.Stat_Error)
                            {
                                oPBarValue = pBarMaximum > 1 ? (int)(100.0 * (((3 * (pBarMaximum / 4)) + i) / pBarMaximum)) : 0;
                                return true;
                            }
                        }
                        i++;
                    }

                    // Check if there are any incomplete parameters and reset them
                    foreach (ushort idn in GetIDNList())
                    {
                        tSoEParam tempParam = null;
                        if (GetSoEPar(idn, ref tempParam))
                        {
                            if (tempParam != null)
                            {
                                if ((int)tempParam.CommunicationState == (int)commStat.Stat_Error)
                                {
                                    tempParam.ChangeCommunicationState(commStat.Stat_Init);
                                }
                            }
                        }
                    }
                    oPBarValue = 100;
                    stUpload = uploadStates.stParGetComplete;
                    break;

                // Requests attribute and value in one mail per IDN. NewAskReq answers true for a
                // read that is already pending, so an IDN still being read is not asked twice; an
                // IDN without an entry makes it return false and fails the upload.
                case uploadStates.stParGetAttrValueMulti: // Get parameter attribute and value multi 
                    foreach (ushort idn in GetIDNList())
                    {
                        if (!NewAskReq(idn, attrReq.Attribute | attrReq.Value, false))
                        {
                            stUploadErrString = "AskRequest (attribute) error!";
                            stUpload = uploadStates.stParGetErrorClear;
                            return true;
                        }
                    }
                    stUpload = uploadStates.stParGetAttrValueCheckMulti;
                    break;

                // Waits until each IDN is Stat_OK, and any Stat_Error fails the upload. Progress
                // covers 0–50 % from the IDNs found OK before the first pending one; with 20 of 80
                // done the bar shows (int)(50 × 20 / 80) = 12.
                case uploadStates.stParGetAttrValueCheckMulti: // Check wether every Parameter has an attribute
                    i = 0;
                    foreach (ushort idn in GetIDNList())
                    {
                        tSoEParam param = null;
                        if (GetSoEPar(idn, ref param))
                        {
                            if (param.CommunicationState != commStat.Stat_OK)
                            {
                                if (param.CommunicationState == commStat.Stat_Error)
                                {
                                    stUploadErrString = "Attribute or value error! " + new tIDN(idn).IDN_txt;
                                    stUpload = uploadStates.stParGetErrorClear;
                                }
                                else
                                {
                                    oPBarValue = (int)(50.0 * ((double)i / (double)GetIDNList().Count));
                                }
                                return true;
                            }
                            else
                            {
                                i++;
                            }
                        }
                    }
                    stUpload = uploadStates.stParGetFlagsMulti;
                    break;

                // Name, unit, min and max go out in one mail per IDN; a refused send reuses the
                // message text of the value step.
                case uploadStates.stParGetFlagsMulti: // Get parameter name, unit, min and max multi
                    foreach (ushort idn in GetIDNList())
                    {
                        if (!NewAskReq(idn, attrReq.Name | attrReq.Unit | attrReq.Min | attrReq.Max, false))
                        {
                            stUploadErrString = "AskRequest (value) error!";
                            stUpload = uploadStates.stParGetErrorClear;
                            return true;
                        }
                    }
                    stUpload = uploadStates.stParGetFlagsCheckMulti;
                    break;

                // Here Stat_Error is accepted, because errHandler has already marked undefined
                // attributes ready; only pending reads keep the machine waiting. Progress covers
                // 50–100 %, so 40 of 80 done gives 75. Afterwards error states are reset to
                // Stat_Init so these failures do not block later GetData requests.
                case uploadStates.stParGetFlagsCheckMulti: // Check wether every parameter has a valid name, unit, min and max value.
                    i = 0;
                    foreach (ushort idn in GetIDNList())
                    {
                        tSoEParam tempParam = null;
                        if (GetSoEPar(idn, ref tempParam))
                        {
                            if ((int)tempParam.CommunicationState != (int)commStat.Stat_OK
                                && (int)tempParam.CommunicationState != (int)commStat.Stat_Error)
                            {
                                oPBarValue = (int)(50.0 + (50.0 * ((double)i / (double)GetIDNList().Count)));
                                return true;
                            }
                        }
                        i++;
                    }

                    // Check if there are any incomplete parameters and reset them
                    foreach (ushort idn in GetIDNList())
                    {
                        tSoEParam tempParam = null;
                        if (GetSoEPar(idn, ref tempParam))
                        {
                            if (tempParam != null)
                            {
                                if ((int)tempParam.CommunicationState == (int)commStat.Stat_Error)
                                {
                                    tempParam.ChangeCommunicationState(commStat.Stat_Init);
                                }
                            }
                        }
                    }
                    stUpload = uploadStates.stParGetComplete;
                    break;

                // Resets Stat_Error entries so later GetData calls request them again, then ends
                // in stParGetError with the recorded message.
                case uploadStates.stParGetErrorClear: // Clear parameter with error.
                    List<ushort> tempIdnList = GetIDNList();

                    if (tempIdnList != null)
                    {
                        foreach (ushort idn in tempIdnList)
                        {
                            tSoEParam tempParam = null;
                            if (GetSoEPar(idn, ref tempParam))
                            {
                                if (tempParam != null)
                                {
                                    if ((int)tempParam.CommunicationState == (int)commStat.Stat_Error)
                                    {
                                        tempParam.ChangeCommunicationState(commStat.Stat_Init);
                                    }
                                }
                            }
                        }
                    }
                    oPBarValue = 100;
                    stUpload = uploadStates.stParGetError;
                    break;

                case uploadStates.stParGetComplete:
                    oPBarValue = 100;
                    return false; // Complete

                case uploadStates.stParGetError:
                    oPBarValue = 100;
                    return false; // Complete but with error message. Error string is not empty! -> GetUploadErrString

                // stIdle has no statements and falls through to default, so an idle or unknown
                // state returns true and reports the machine as still running.
                case uploadStates.stIdle: // Do nothing.

                default:
                    return true;
            }
            return true;
        }


        /// <summary>This callback method collects the startup commands and saves the returned values.</summary>
        /// <param name="iHeader">Mailbox Header</param>
        /// <param name="iData">Received MBox Data</param>
        /// <param name="iDataSize">Data size</param>
        /// <param name="iErrCode">MBox Error Code</param>
        /// <param name="iMBState">Mailbox State</param>
        /// <param name="iLastReq">Mailbox Request</param> 
        /// <param name="iSlaveIndex">Index of slave</param>
        private void collectInitCmds(MBDataHeader iHeader, byte[] iData, uint iDataSize, uint iErrCode,
            MBDataState iMBState, MailRequest iLastReq, int iSlaveIndex)
        {
            // Collects startup-command replies for the current upload. Headers and data are
            // appended in pairs, in arrival order, before any check, so a failing reply is stored
            // too. Replies for another slave index are ignored, and once callBackError is set
            // further replies are dropped without being stored.
            if (physIdx != iSlaveIndex)
            {
                return;
            }
            if (callBackError)
            {
                return;
            }
            uploadInitCmdHeaderList.Add(iHeader);
            uploadInitCmdDataList.Add(iData);
            if (stUpload == uploadStates.stInitCmdWait)
            {
                // With 3 expected commands, the third error-free reply switches to stInitCmdCheck;
                // a nonzero error code on any reply ends the upload at once in stParGetError.
                if (++initCmdCounter == elementNumOfInitCmds || iErrCode != 0)
                {
                    if (iErrCode == 0)
                    {
                        stUpload = uploadStates.stInitCmdCheck;
                    }
                    else
                    {
                        callBackError = true;
                        stUploadErrString = ZentaDex_Resource.STARTUP_READING_ERROR + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC0F2";
                        stUpload = uploadStates.stParGetError;
                    }
                }
            }
            else
            {
                // A reply outside stInitCmdWait, for example after the upload already failed or
                // moved on to stInitCmdCheck, ends the upload with its own error code and blocks
                // later replies.
                callBackError = true;
                stUploadErrString = ZentaDex_Resource.STARTUP_READING_ERROR + "\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC02F";
                stUpload = uploadStates.stParGetError;
            }
        }

        public List<string> GetParGroupNameList
        {
            get
            {
                return parGroupNameList;
            }
        }
        public List<List<ushort>> GetParGroupParList
        {
            get
            {
                return parGroupParList;
            }
        }
        public List<string> SetParGroupNameList
        {
            set
            {
                parGroupNameList = value;
            }
        }
        public List<List<ushort>> SetParGroupParList
        {
            set
            {
                parGroupParList = value;
            }
        }
        #endregion
    }
}
