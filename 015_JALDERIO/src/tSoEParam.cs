/*
 * Models one parameter addressed by an IDN and holds its elements: data state, name, attribute,
 * unit, minimum, maximum, value and default. SetData walks a received byte buffer, picking
 * elements by bits of a request byte and reading them in a fixed order; each setter reports how
 * many bytes it used so the next one starts right after it. Each successful setter ORs its attrReq
 * bit into dataRdy, which GetData, GetIDNList and the save methods read back. The attribute must
 * be parsed before min, max, value or default, because those readers size their data from attr.
 * GetDataByte, GetDataByte2 and GetSaveData turn stored elements back into bytes, and Clone
 * rebuilds a parameter from those bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;

namespace JALDERIO
{
    public class tSoEParam
    {
        #region 변수 및 속성

        private tIDN idn;
        private string name;
        private string unit;
        /// <summary>
        /// Decoded by SetAttr; its DataType, DataLen and DataObjectLen decide how min, max, value
        /// and default are read, written and checked, and it stays null until an attribute is
        /// parsed.
        /// </summary>
        private tAttr attr;
        /// <summary>
        /// min, max, value and defVal start null and are set only by their setters, the Value
        /// property or Clone; Min and Max turn a null into "-".
        /// </summary>
        private tData min;
        private tData max;
        private tData value;
        private tData defVal;
        /// <summary>
        /// Holds the raw 16-bit data state word read by SetDataSt, NotSet until then.
        /// </summary>
        private dataStateVal dataSt;


        /// <summary>
        /// attrReq bit flags, one per element stored: AllEmpty at start, each setter ORs in its
        /// bit, and GetData and GetIDNList return null until the Attribute bit is present.
        /// </summary>
        private attrReq dataRdy;    // 데이터 인식 상황
        /// <summary>
        /// Changed only through ChangeCommunicationState and copied by Clone.
        /// </summary>
        private commStat comState;

        /// <summary>
        /// Both constructors start with no elements recorded, state Stat_Init and data state
        /// NotSet; this one wraps the raw number in a new tIDN, the other keeps the given tIDN
        /// instance.
        /// </summary>
        public tSoEParam(UInt16 _idn)
        {
            this.idn = new tIDN(_idn);
            dataRdy = attrReq.AllEmpty;
            comState = commStat.Stat_Init;
            dataSt = dataStateVal.NotSet;
        }

        public tSoEParam(tIDN _idn)
        {
            this.idn = _idn;
            dataRdy = attrReq.AllEmpty;
            comState = commStat.Stat_Init;
            dataSt = dataStateVal.NotSet;
        }

        /// <summary>
        /// idn texting
        /// </summary>
        public string IDN
        {
            get
            {
                return idn.IDN_txt;
            }
        }


        /// <summary>
        /// IDN Number Get
        /// </summary>
        /// <returns></returns>
        public UInt16 GetIDNNum()
        {
            return idn.IDN;
        }

        #endregion

        /// <summary>
        /// Name, Unit용 문자열 구성
        /// </summary>
        /// <param name="_data"></param>
        /// <param name="startidx"></param>
        /// <param name="ulen"></param>
        /// <returns></returns>
        private string getStr(byte[] _data, int startidx, ref int ulen)
        {
            // Reads a string element laid out as a 16-bit length, a second 16-bit field, then the
            // text; an empty array, or too few bytes for the length, gives length 0.
            Int16 strLen = 0, strdata2 = 0;
            string rtnStr = "";
            
            try
            {
                if (_data.Length == 0) strLen = 0;
                else strLen = BitConverter.ToInt16(_data, startidx);
            }
            catch { strLen = 0; }

            try
            {
                if (_data.Length != 0) strdata2 = BitConverter.ToInt16(_data, startidx + 2);
            }
            catch { }

            if (strLen > 0)
            {
                // Text is decoded with code page 437, one byte per character, and a final control
                // character is dropped; ulen still counts that dropped byte.
                rtnStr = System.Text.Encoding.GetEncoding(437).GetString(_data, startidx + 4, strLen);
                if (char.IsControl(rtnStr[rtnStr.Length - 1]))  //string element의 마지막이 Control 값이면 
                    rtnStr = rtnStr.Remove(rtnStr.Length - 1, 1);
            }

            // ulen covers the 4 header bytes plus the text, e.g. a length of 5 gives 9, so the
            // caller's offset lands on the next element; a zero length still consumes 4 bytes.
            ulen = 4 + strLen;

            return rtnStr;
        }

        /// <summary>
        /// parameter name setting
        /// </summary>
        /// <param name="_data"></param>
        /// <param name="startidx"></param>
        /// <param name="ulen"></param>
        /// <returns></returns>
        public bool SetName(byte[] _data, int startidx, ref int ulen)
        {
            try
            {
                // If decoding throws, for example when the stated length runs past the array,
                // false is returned, name keeps its old value, ulen is not updated and the Name
                // bit stays clear.
                this.name = getStr(_data, startidx, ref ulen);

                dataRdy |= attrReq.Name;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// parameter unit setting
        /// </summary>
        /// <param name="_data"></param>
        /// <param name="startidx"></param>
        /// <param name="ulen"></param>
        /// <returns></returns>
        public bool SetUnit(byte[] _data, int startidx, ref int ulen)
        {
            try
            {
                this.unit = getStr(_data, startidx, ref ulen);

                dataRdy |= attrReq.Unit;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Sets the unit directly without a byte buffer and still marks Unit as present.
        /// </summary>
        public void SetUnit(string _dat)
        {
            this.unit = _dat;

            dataRdy |= attrReq.Unit;
        }

        //parameter attribute setting
        public bool SetAttr(byte[] _data, int startidx, ref int ulen)
        {
            try
            {
                // tAttr reads its own bytes from startidx and reports the count through ulen.
                attr = new tAttr(_data, startidx, ref ulen);

                dataRdy |= attrReq.Attribute;

                // For Binary, Text and IDN types the Min and Max bits are marked present here
                // without any limit data, so dataRdy reports them ready while min and max keep
                // whatever they held.
                switch (attr.DataType)
                {
                    case attrDataType.Binary:
                    case attrDataType.Text:
                    case attrDataType.IDN:
                        dataRdy |= attrReq.Min;
                        dataRdy |= attrReq.Max;

                        break;
                    default:
                        break;
                }
                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// parameter min value setting
        /// </summary>
        /// <param name="_data"></param>
        /// <param name="startidx"></param>
        /// <param name="ulen"></param>
        /// <returns></returns>
        public bool SetMin(byte[] _data, int startidx, ref int ulen)
        {
            try
            {
                // ulen is cleared first so a refused request moves the caller's offset by 0 bytes.
                ulen = 0;
                // Limits are stored only for single values: list lengths (Bit8List and above) and
                // Undef, Text or IDN types are refused.
                if (attr.DataLen >= attrDataLen.Bit8List)
                {
                    return false;
                }

                if (attr.DataType == attrDataType.Undef || attr.DataType == attrDataType.Text || attr.DataType == attrDataType.IDN)
                {
                    return false;
                }

                // Reads one element of attr.DataObjectLen bytes; with no attribute parsed yet the
                // null access lands in the catch and false is returned.
                min = new tData(_data, attr.DataObjectLen, startidx, ref ulen);
                
                dataRdy |= attrReq.Min;

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// parameter max value setting
        /// </summary>
        /// <param name="_data"></param>
        /// <param name="startidx"></param>
        /// <param name="ulen"></param>
        /// <returns></returns>
        public bool SetMax(byte[] _data, int startidx, ref int ulen)
        {
            try
            {
                // Same rules as SetMin: ulen is 0 on refusal, and only single values that are not
                // Undef, Text or IDN are read, as one element of DataObjectLen bytes.
                ulen = 0;
                if (attr.DataLen >= attrDataLen.Bit8List)
                {
                    return false;
                }

                if (attr.DataType == attrDataType.Undef || attr.DataType == attrDataType.Text || attr.DataType == attrDataType.IDN)
                {
                    return false;
                }

                max = new tData(_data, attr.DataObjectLen, startidx, ref ulen);
                dataRdy |= attrReq.Max;

                return true;
            }
            catch
            {
                return false;
            }
        }

        //parameter value setting
        private bool SetValue(byte[] _data, int startidx, ref int ulen)
        {
            try
            {

                // List values use the tData constructor without an element length, single values
                // the one sized by attr.DataObjectLen; ulen is passed through so SetData can
                // advance past the value.
                if (attr.DataLen >= attrDataLen.Bit8List)
	            {
		            value = new tData(_data, startidx, ref ulen);
	            }
	            else
	            {
		            value = new tData(_data, attr.DataObjectLen, startidx, ref ulen);
	            }
                

                dataRdy |= attrReq.Value;

                return true;
            }
            catch
            {
                return false;
            }
        }

        //parameter default value setting
        private bool SetDefValue(byte[] _data, int startidx, ref int ulen)
        {
            try
            {
                // Same refusal rules as SetMin, with ulen cleared so a refused default consumes no
                // bytes.
                ulen = 0;
                if (attr.DataLen >= attrDataLen.Bit8List)
                {
                    return false;
                }

                if (attr.DataType == attrDataType.Undef || attr.DataType == attrDataType.Text || attr.DataType == attrDataType.IDN)
                {
                    return false;
                }

                defVal = new tData(_data, attr.DataObjectLen, startidx, ref ulen);
                dataRdy |= attrReq.Default;

                return true;
            }
            catch
            {
                return false;
            }
        }

        //parameter data state value setting
        private bool SetDataSt(byte[] _data, int startidx, ref int ulen)
        {
            try
            {
                // The 16-bit word is cast straight to dataStateVal, so numbers without a named
                // member are kept as they are; when read it consumes 2 bytes.
                UInt16 res = BitConverter.ToUInt16(_data, startidx);

                dataSt = (dataStateVal)res;

                dataRdy |= attrReq.DataState;

                ulen = 2;

                return true;
            }
            catch
            {
                return false;
            }
        }
        
        /// <summary>
        /// Parses text into the existing value using the attribute's format; false when the
        /// attribute or value was never parsed.
        /// </summary>
        public bool SetValue(string txt)
        {
            if (attr == null || value == null) return false;

            return value.SetData(txt, attr);
        }
        
        /// <summary>
        /// List form of the above, one string per element; value and attr must already be set.
        /// </summary>
        public bool SetValue(List<string> txtList)
        {
            return value.SetData(txtList, attr);
        }

        /// <summary>
        /// Validates user text against the parameter's data type without storing anything; data
        /// types not listed below are refused.
        /// </summary>
        public bool CheckValue(string _val)
        {
            switch (attr.DataType) {
                case attrDataType.Binary:
                    #region Binary type value check
                    // The prefix, any dashes and surrounding spaces are removed before counting
                    // digits; each data byte allows 8 binary digits, e.g. a 2-byte object accepts
                    // up to 16.
                    if (_val.StartsWith("0b") || _val.StartsWith("0B")) {
                        _val = _val.Remove(0, 2);
                    }
                    _val = _val.Replace("-", "");
                    _val = _val.Trim();

                    if (_val.Length > attr.DataObjectLen * 8) return false;

                    try {
                        // Only whether the parse succeeds matters; any character other than 0 or 1
                        // throws and gives false.
                        Convert.ToInt64(_val, 2);

                        return true;
                    }
                    catch {
                        return false;
                    }
                #endregion
                case attrDataType.UnsigDec:
                case attrDataType.Decimal:
                case attrDataType.Float:
                    #region Numeric value check
                    try {
                        double chkVal;
                        // A new NumberFormatInfo is culture-independent, so '.' is the decimal
                        // separator whatever the machine's culture.
                        chkVal = Convert.ToDouble(_val, new System.Globalization.NumberFormatInfo());

                        // Min and Max come back as text; when either is "-" or otherwise not a
                        // number the parse throws, the empty catch skips the range check and the
                        // value is accepted. Example: min 0 and max 100 reject "150" and accept
                        // "50".
                        try {
                            double minVal = Convert.ToDouble(Min, new System.Globalization.NumberFormatInfo());
                            double maxVal = Convert.ToDouble(Max, new System.Globalization.NumberFormatInfo());

                            if ((chkVal < minVal) || (chkVal > maxVal)) return false;
                        }
                        catch { }
                        return true;
                    }
                    catch {
                        return false;
                    }
                #endregion

                case attrDataType.IDN:
                    #region IDN type check
                    try {
                        return tIDN.ChkVal(_val);
                    }
                    catch {
                        return false;
                    }
                #endregion
                case attrDataType.Text:
                    #region Text Type Check
                    try {
                        // Text may hold at most ValueListMaxLen characters, the value's MaxLen
                        // divided by the element size.
                        if (_val.Length > ValueListMaxLen) return false;

                        return true;
                    }
                    catch {
                        return false;
                    }
                #endregion
                case attrDataType.HexaDec:
                    #region HexaDecimal Type Check
                    if (_val.StartsWith("0x") || _val.StartsWith("0X")) {
                        _val = _val.Remove(0, 2);
                    }
                    _val = _val.Replace("-", "");
                    _val = _val.Trim();

                    // Two hex digits per data byte after removing 0x, dashes and spaces, e.g. a
                    // 4-byte object accepts at most 8 digits.
                    if (_val.Length > attr.DataObjectLen * 2) return false;

                    try {
                        // NumberStyles.HexNumber takes no 0x prefix or sign, which is why they are
                        // stripped above.
                        long val = long.Parse(_val, System.Globalization.NumberStyles.HexNumber);

                        return true;
                    }
                    catch {
                        return false;
                    }
                #endregion
                default:
                    return false;
            }
        }

        //Parameter data setting module
        public bool SetData(byte[] _data, byte attr)
        {
            try
            {
                // DataStar is the running offset into _data; each setter reports its length in
                // ulen, and the checks run in a fixed order, so the buffer must hold the selected
                // elements as state, name, attribute, unit, min, max, value, default.
                int ulen = 0;
                int DataStar = 0;
                byte attrChk = attr;
                // rtVal is overwritten by each setter that runs, so the result reflects only the
                // last selected element.
                bool rtVal = true;

                if ((attrChk & (byte)attrReq.DataState) == (byte)attrReq.DataState)
                { 
                    rtVal = SetDataSt(_data, DataStar, ref ulen);
                    DataStar += ulen;
                }

                if ((attrChk & (byte)attrReq.Name) == (byte)attrReq.Name)
                {
                    rtVal = SetName(_data, DataStar, ref ulen);
                    DataStar += ulen;
                }

                // Attribute is read before unit, limits and value, which all depend on attr.
                if ((attrChk & (byte)attrReq.Attribute) == (byte)attrReq.Attribute)
                {
                    rtVal = SetAttr(_data, DataStar, ref ulen);
                    DataStar += ulen;
                }

                if ((attrChk & (byte)attrReq.Unit) == (byte)attrReq.Unit)
                {
                    rtVal = SetUnit(_data, DataStar, ref ulen);
                    DataStar += ulen;
                }

                // A refused min or max leaves ulen at 0, so the offset does not move for it.
                if ((attrChk & (byte)attrReq.Min) == (byte)attrReq.Min)
                {
                    rtVal = SetMin(_data, DataStar, ref ulen);
                    DataStar += ulen;
                }

                if ((attrChk & (byte)attrReq.Max) == (byte)attrReq.Max)
                {
                    rtVal = SetMax(_data, DataStar, ref ulen);
                    DataStar += ulen;
                }

                if ((attrChk & (byte)attrReq.Value) == (byte)attrReq.Value)
                {
                    rtVal = SetValue(_data, DataStar, ref ulen);
                    DataStar += ulen;
                }

                if ((attrChk & (byte)attrReq.Default) == (byte)attrReq.Default)
                {
                    rtVal = SetDefValue(_data, DataStar, ref ulen);
                    DataStar += ulen;
                }
                return rtVal;
            }
            catch
            {
                return false;
            }
        }

        //value string list type 반환
        public List<string> GetData()
        {
            // Formatting depends on the attribute, hence null while the Attribute bit is missing.
            if ((dataRdy & attrReq.Attribute) != attrReq.Attribute) return null;

            return value.GetData(attr);
        }

        /// <summary>
        /// Same guard as GetData; the value is read back as a list of IDN numbers.
        /// </summary>
        public List<UInt16> GetIDNList()
        {
            if ((dataRdy & attrReq.Attribute) != attrReq.Attribute) return null;

            return value.GetIDNList(attr);
        }

        //어떤 property가 설정되었는지 return하는 함수 및 속성
        public attrReq AttrRdy
        {
            // Replaces the whole flag set instead of adding to it.
            set
            {
                this.dataRdy = value;
            }
            get
            {
                return dataRdy;
            }
        }

        //value 값 변경 함수
        public object Value
        {
            // Takes only a tData or null; any other object throws InvalidCastException.
            set
            {
                this.value = (tData)value;  
            }

            get
            {
                return value;
            }
        }

        // Name 값 반환
        public string Name
        {
            get
            {
                return name;
            }
        }

        //Unit 값 반환
        public string Unit
        {
            get
            {
                return unit;
            }
        }

        //Attribute 값 반환
        public tAttr Attr
        {
            get { return attr; }
        }

        /// <summary>
        /// Number of elements the value can hold, e.g. a MaxLen of 8 with 2-byte elements gives 4;
        /// CheckValue uses it as the text length limit.
        /// </summary>
        public int ValueListMaxLen
        {
            get
            {
                return value.MaxLen / attr.DataObjectLen;
            }
        }

        // max 값 반환
        public string Max
        {
            // First formatted element of max, or "-" when max was never read or formatting fails;
            // CheckValue relies on "-" failing to parse as a number.
            get
            {
                try
                {
                    return (this.max == null) ? "-" : this.max.GetData(attr)[0];
                }
                catch
                {
                    return "-";
                }
            }
        }

        // min 값 반환
        public string Min
        {
            get
            {
                try
                {
                    return (this.min == null) ? "-" : this.min.GetData(attr)[0];
                }
                catch
                {
                    return "-";
                }
            }
        }

        /// <summary>
        /// Accesor
        /// Parameter의 DataState를 확인
        /// </summary>
        public dataStateVal DataState
        {
            get
            {
                return dataSt;
            }
        }

        /// <summary>
        /// Queue transfer용 서비스 데이터
        /// </summary>
        public byte[] GetDataByte(attrReq attreq)
        {
            // Builds bytes for the requested flags: the value first (list encoding when DataLen is
            // Bit8List or above), then the 2-byte data state; other flags are ignored.
            List<byte> rtList = new List<byte>();
            int idx = 0;

            if ((attreq & attrReq.Value) == attrReq.Value)
            {
                // rtList is still empty here, so idx stays 0 and the value goes at the start.
                if(rtList.Count > 0) idx = rtList.Count - 1;
                rtList.InsertRange(idx, this.value.GetData((attr.DataLen >= attrDataLen.Bit8List)));
            }

            if ((attreq & attrReq.DataState) == attrReq.DataState)
            {
                rtList.AddRange(BitConverter.GetBytes((ushort)this.dataSt));
            }

            return rtList.ToArray();
        }

        public byte[] GetDataByte2(attrReq attreq)
        {
            // Returns a single element: the first requested of Name, Unit or Attribute returns at
            // once, and Min, Max or Default also return at once, replacing any value bytes
            // gathered before them; null when that element was never set.
            List<byte> rtList = new List<byte>();
            int idx = 0;

            if ((attreq & attrReq.Name) == attrReq.Name)
            {
                if (this.name != null)
                {
                    int namelen = name.Length;
                    byte[] strbyte = System.Text.Encoding.GetEncoding(437).GetBytes(this.name);
                    byte[] rtByte;
                    rtByte = new byte[namelen + 4];

                    // Header matches what getStr reads: the length in bytes 0 and 2 and zeros in 1
                    // and 3, so the length is kept to one byte; code page 437 is one byte per
                    // character, so "Speed" gives 05 00 05 00 then 5 text bytes.
                    rtByte[0] = (byte)namelen;
                    rtByte[1] = 0;
                    rtByte[2] = (byte)namelen;
                    rtByte[3] = 0;

                    Array.Copy(strbyte,0, rtByte,4,namelen);

                    return rtByte;
                }
                else return null;
            }

            if ((attreq & attrReq.Unit) == attrReq.Unit)
            {
                if (this.unit != null)
                {
                    int namelen = unit.Length;
                    byte[] strbyte = System.Text.Encoding.GetEncoding(437).GetBytes(unit);
                    byte[] rtByte;
                    rtByte = new byte[namelen + 4];

                    rtByte[0] = (byte)namelen;
                    rtByte[1] = 0;
                    rtByte[2] = (byte)namelen;
                    rtByte[3] = 0;

                    Array.Copy(strbyte, 0, rtByte, 4, namelen);

                    return rtByte;
                }
                else return null;
            }

            //속성 Set
            if ((attreq & attrReq.Attribute) == attrReq.Attribute)
            {
                if (this.attr != null)
                {
                    return this.attr.GetsaveData();
                }
                else return null;
            }

            if ((attreq & attrReq.Value) == attrReq.Value)
            {
                if (rtList.Count > 0) idx = rtList.Count - 1;
                // Value bytes are returned only if no Min, Max or Default flag is also requested.
                rtList.InsertRange(idx, this.value.GetData((attr.DataLen >= attrDataLen.Bit8List)));
            }

            if ((attreq & attrReq.Min) == attrReq.Min)
            {
                if (this.min != null)
                {
                    // Limits and default are written in their single-value form, GetData(false).
                    return this.min.GetData(false);
                }
                else return null;
            }

            if ((attreq & attrReq.Max) == attrReq.Max)
            {
                if (this.max != null)
                {
                    return this.max.GetData(false);
                }
                else return null;
            }

            if ((attreq & attrReq.Default) == attrReq.Default)
            {
                if (this.defVal != null)
                {
                    return this.defVal.GetData(false);
                }
                else return null;
            }

            return rtList.ToArray();
        }


        /// <summary>
        /// save용 데이터 bye array 전송
        /// </summary>
        /// <returns></returns>
        public byte[] GetSaveData()
        {
            // Save record is the 2-byte IDN number, the attribute's save bytes, then GetDataByte
            // for the flags in dataRdy, which adds value and data state when their bits are set;
            // attr must be non-null.
            byte[] idndata = BitConverter.GetBytes(this.idn.IDN);

            byte[] attrdata = this.attr.GetsaveData();

            byte[] valdata = this.GetDataByte(this.dataRdy);

            byte[] rtByte = new byte[idndata.Length + attrdata.Length + valdata.Length];

            Array.Copy(idndata, rtByte, idndata.Length);
            Array.Copy(attrdata, 0, rtByte, idndata.Length, attrdata.Length);
            Array.Copy(valdata, 0, rtByte, idndata.Length + attrdata.Length, valdata.Length);

            return rtByte;
        }

        public byte[] GetSaveData2(bool datasave)
        {
            byte[] idndata = BitConverter.GetBytes(this.idn.IDN);

            byte[] attrdata = this.attr.GetsaveData();

            byte[] valdata = this.GetDataByte(this.dataRdy);

            // With datasave false only the IDN and attribute are written; valdata is still built
            // but not copied.
            byte[] rtByte;
            if (datasave)
            {
                rtByte = new byte[idndata.Length + attrdata.Length + valdata.Length];
            }
            else
            {
                rtByte = new byte[idndata.Length + attrdata.Length];
            }

            Array.Copy(idndata, rtByte, idndata.Length);
            Array.Copy(attrdata, 0, rtByte, idndata.Length, attrdata.Length);

            if (datasave)
            {
                Array.Copy(valdata, 0, rtByte, idndata.Length + attrdata.Length, valdata.Length);
            }           

            return rtByte;
        }

        /// <summary>
        /// 현재 parameter의 통신 상황을 변경
        /// </summary>
        /// <param name="newState"></param>
        public void ChangeCommunicationState(commStat newState)
        {
            // Only stores the state; it is read back through CommunicationState and copied by
            // Clone.
            this.comState = newState;
        }

        /// <summary>
        /// 현재 상황을 return 합니다.
        /// </summary>
        public commStat CommunicationState
        {
            get
            {
                return this.comState;
            }
        }

        /// <summary>
        /// parameter copy function
        /// </summary>
        /// <returns></returns>
        public tSoEParam Clone()
        {
            try
            {
                // Each element of the copy is rebuilt as a new tAttr or tData from the original's
                // bytes rather than sharing its instances.
                tSoEParam rt = new tSoEParam(this.GetIDNNum());
                tSoEParam org = this;

                int ulen = 0;

                rt.name = org.name;
                rt.unit = org.unit;
                // The attribute is rebuilt first because the private SetValue reads rt.attr to
                // choose list or single encoding.
                rt.attr = new tAttr(org.Attr.GetsaveData(), 0, ref ulen);
                rt.SetValue(org.value.GetData((org.Attr.DataLen >= attrDataLen.Bit8List)), 0, ref ulen);

                // Failures while copying limits and default are swallowed, leaving the ones not
                // yet copied null; the clone is still returned.
                try
                {
                    rt.min = (org.min == null) ? null : new tData(org.min.GetData((org.Attr.DataLen >= attrDataLen.Bit8List)), org.Attr.DataObjectLen, 0, ref ulen);
                    rt.max = (org.max == null) ? null : new tData(org.max.GetData((org.Attr.DataLen >= attrDataLen.Bit8List)), org.Attr.DataObjectLen, 0, ref ulen);
                    rt.defVal = (org.defVal == null) ? null : new tData(org.defVal.GetData(false), org.Attr.DataObjectLen, 0, ref ulen);
                }
                catch
                {
                }
               
                // Flags are copied after the setters so the clone reports exactly the original's
                // ready elements, replacing the bit SetValue added.
                rt.dataRdy = org.dataRdy;
                rt.dataSt = org.dataSt;
                rt.comState = org.comState;

                return rt;
            }
            catch
            {
                // Any other failure, such as a missing attribute or value, gives null instead of a
                // partial copy.
                return null;
            }
        }
    }
}
