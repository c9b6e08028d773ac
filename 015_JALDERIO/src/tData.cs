/*
 * Holds the raw value bytes of one IDN together with their byte length and maximum length, and
 * converts them between bytes and display strings according to a tAttr. The first constructor
 * reads a block with a 4-byte header (length, then maximum length) followed by the payload; the
 * second reads a fixed-size value without a header; the third copies a ready array. GetData(tAttr)
 * and GetIDNList decode the bytes into strings or 16-bit IDNs, SetData encodes strings back
 * through setDataVal, and GetData(bool) writes the bytes out, with the header again for lists. The
 * fields data, length, maxLen and numform are shared by all these methods, and both GetData(tAttr)
 * and setDataVal overwrite the digit count in numform on every call.
 */
using System;
using System.Collections.Generic;
using System.Text;
namespace JALDERIO
{
    /// <summary>
    /// Enthält alle IDN-Daten entsprechend "tAttr", also für den IDN-Wert
    /// </summary>
    internal class tData
    {
        /// <summary>
        /// Set from the header by the first constructor; both SetData overloads may change it, but
        /// the single-string SetData does so only for text.
        /// </summary>
        private ushort length; //Länge des einzelnen Elements/Datenblockes in Byte; bei Listen gemäß der Listenlänge
        private ushort maxLen; //Max. zugelässige Länge in Byte
        /// <summary>
        /// Holds only the payload, never the 4-byte length header.
        /// </summary>
        private byte[] data; //Roh-Daten des Einzelelements / Element 1 der Liste
        /// <summary>
        /// A new NumberFormatInfo is culture-independent, so parsing and printing use '.' as the
        /// decimal separator whatever the machine culture is.
        /// </summary>
        private System.Globalization.NumberFormatInfo numform;//für Zahlenkonversion

        /// <summary>
        /// Einlesen der Daten aus einem Feld. 
        /// </summary>
        /// <param name="_data">Datenfeld der gesamten IDN-Datei</param>
        /// <param name="startidx">Startindex des Datenfeldes</param>
        /// <param name="ulen">Länge des IDN-Datenbloks in Byte</param>
        public tData(byte[] _data, int startidx, ref int ulen)
        {
            // Any failure while reading the length field, such as a negative startidx or only one
            // byte left, leaves the length at 0 instead of aborting the constructor.
            try
            {
                // This check only ensures that one byte exists at startidx. ToUInt16 needs two, so
                // a one-byte remainder throws and the catch sets the length to 0.
                if (_data.Length != 0 && _data.Length > startidx)
                {
                    length = BitConverter.ToUInt16(_data, startidx);
                }
                else
                {
                    length = 0;
                }
            }
            catch
            {
                length = 0;
            }
            try
            {
                // The maximum length is the second 16-bit header field, two bytes after startidx.
                // Like the length, it falls back to 0 when it cannot be read.
                if (_data.Length != 0 && _data.Length > (startidx + 2))
                {
                    maxLen = BitConverter.ToUInt16(_data, startidx + 2);
                }
                else
                {
                    maxLen = 0;
                }
            }
            catch
            {
                maxLen = 0;
            }
            // The 4 header bytes plus the payload must fit in the buffer. The sum is built as long
            // so that a startidx near int.MaxValue cannot wrap around. Example: buffer length 10,
            // startidx 2, length 6 gives 2+4+6=12>10, so it throws. A length of 0 skips the check
            // and copies nothing.
            if (length > 0 && (startidx < 0 || (long)startidx + 4 + length > _data.Length))
            {
                throw new ArgumentOutOfRangeException("_data");
            }
            data = new byte[length];
            for (int i = 0; i < length; i++)
            {
                // Copies the payload starting after the 4 header bytes.
                data[i] = _data[startidx + 4 + i];
            }
            // Reports the whole block size so the caller can move on to the next block. Example:
            // length 6 gives ulen 10.
            ulen = 4 + length;
            numform = new System.Globalization.NumberFormatInfo();
            // This default of 15 digits is overwritten by attr.Decimals as soon as GetData(tAttr)
            // or setDataVal runs.
            numform.NumberDecimalDigits = 15;
        }

        /// <summary>
        /// Nur für einen IDN-Wert
        /// </summary>
        /// <param name="_data">Feld der gesamten Daten</param>
        /// <param name="len">IDN-Wert hier eingeben</param>
        /// <param name="startidx">Startindex des IDN-Wertes innerhalb der Daten</param>
        /// <param name="ulen">gibt die Länge als Ausgabeparameter aus; hier entspricht len = ulen</param>
        public tData(byte[] _data, byte len, int startidx, ref int ulen)
        {
            // With no header, the len bytes are read directly at startidx. Because len is a byte,
            // such a value is at most 255 bytes.
            if (len > 0 && (startidx < 0 || (long)startidx + len > _data.Length))
            {
                throw new ArgumentOutOfRangeException("_data");
            }
            length = len;
            // A fixed-size value has no separate maximum, so the maximum length equals the actual
            // length.
            maxLen = len;
            data = new byte[len];
            for (int i = 0; i < len; i++)
            {
                data[i] = _data[startidx + i];
            }
            ulen = len;
            numform = new System.Globalization.NumberFormatInfo();
            numform.NumberDecimalDigits = 15;
        }


        /// <summary>
        /// Einfaches Generieren der Datenstruktur
        /// </summary>
        /// <param name="_data">Feld der IDN-Daten</param>
        /// <param name="_len">gesamte Länge des Feldes (ohne Längenangabe)</param>
        /// <param name="_maxlen">Maximale Länge (bei Listen ist Max.-Länge der einzelnen Elemente)</param>
        public tData(byte[] _data, ushort _len, ushort _maxlen)
        {
            // There is no bounds check and no header; _data must hold at least _len bytes or the
            // copy throws IndexOutOfRangeException. This constructor does not report a consumed
            // length.
            length = _len;
            maxLen = _maxlen;
            data = new byte[_len];
            for (int i = 0; i < _len; i++)
            {
                data[i] = _data[i];
            }
            numform = new System.Globalization.NumberFormatInfo();
            numform.NumberDecimalDigits = 15;
        }

        /// <summary>
        /// Gibt bei SERCOS die IDN-Adressliste zurück
        /// </summary>
        /// <returns>Liste mit den einzelnen IDNs</returns>
        public List<ushort> GetIDNList(tAttr attr)
        {
            // Only attributes of type IDN yield a list; every other type returns null rather than
            // an empty list.
            if (attr.DataType != attrDataType.IDN)
            {
                return null;
            }
            List<ushort> idnlist = new List<ushort>(1);
            // Reads one 16-bit IDN every 2 bytes. Example: bytes 10 00 20 80 give 16 and 32800 in
            // little-endian order. An odd length makes the last read throw, and then the whole
            // result is null, so entries already read are discarded.
            for (int i = 0; i < length; i += 2)
            {
                ushort cu = 0;
                try
                {
                    cu = BitConverter.ToUInt16(data, i);
                    idnlist.Add(cu);
                }
                catch
                {
                    return null;
                }
            }
            return idnlist;
        }

        /// <summary>
        /// Gibt die Liste der Werte mit entsprechender String-Darstellung zurück
        /// </summary>
        /// <param name="attr">Attributdaten, enthält Codierung</param>
        /// <returns>Liste der Daten als Texte</returns>
        public List<string> GetData(tAttr attr)      //Konversion muss hier erfolgen
        {
            List<string> values = new List<string>(1);
            // The element step in bytes comes from the attribute's length code: 1, 2, 4 or 8, or 0
            // for codes without data objects.
            byte stepSize = attr.DataObjectLen;
            int i = 0;
            if (stepSize == 0)
            {
                // Codes without a data-object size produce an empty list instead of reading any
                // bytes.
                return values;
            }
            // This changes the shared formatter, so the decimals of the last attribute used stay
            // in effect for later calls.
            numform.NumberDecimalDigits = attr.Decimals;

            switch (attr.DataType)
            {
                case attrDataType.Binary:
                    // Each element gets its own string. When an element runs past the end of the
                    // array, BitConverter throws, that element becomes "Error", and the loop
                    // continues with the next one.
                    for (i = 0; i < length; i += stepSize)
                    {
                        string str = "0b";
                        try
                        {
                            // Only 2-, 4- and 8-byte objects are decoded here. Convert.ToString
                            // drops leading zeros and shows negative values in full
                            // two's-complement width.
                            switch (stepSize)
                            {
                                case 2:
                                    Int16 temp1 = BitConverter.ToInt16(data, i);
                                    str += (Convert.ToString(temp1, 2));
                                    break;
                                case 4:
                                    Int32 temp2 = BitConverter.ToInt32(data, i);
                                    str += (Convert.ToString(temp2, 2));
                                    break;
                                case 8:
                                    Int64 temp3 = BitConverter.ToInt64(data, i);
                                    str += (Convert.ToString(temp3, 2));
                                    break;
                            }
                            // Inserts a dash before every group of four digits, counted from the
                            // right, without touching the "0b" prefix. Example: 245 gives
                            // "0b11110101", a dash is inserted at index 6, and the result is
                            // "0b1111-0101"; nine digits give "0b1-0000-0000".
                            for (int j = str.Length - 3 - 1; j >= 3; j -= 4)
                            {
                                str = str.Insert(j, "-");
                            }
                        }
                        catch
                        {
                            str = "Error";
                        }
                        values.Add(str);
                    }
                    break;

                // Signed integers are sign-extended into a long before scaling.
                case attrDataType.Decimal:
                    {
                        string str = "";
                        long temp1 = 0;
                        for (i = 0; i < length; i += stepSize)
                        {
                            try
                            {
                                switch (stepSize)
                                {
                                    case 2:
                                        temp1 = BitConverter.ToInt16(data, i);
                                        break;
                                    case 4:
                                        temp1 = BitConverter.ToInt32(data, i);
                                        break;
                                    case 8:
                                        temp1 = BitConverter.ToInt64(data, i);
                                        break;
                                }
                                if (attr.Decimals > 0)
                                {
                                    // The raw integer is divided by 10^Decimals and printed with
                                    // exactly that many decimals. Example: raw 12345 with Decimals
                                    // 2 gives 123.45, formatted as "F2", which is "123.45".
                                    double _temp = Convert.ToDouble(temp1) / Math.Pow(10.0, attr.Decimals);
                                    str = _temp.ToString("F" + attr.Decimals.ToString(), numform);
                                }
                                else
                                {
                                    str = (Convert.ToString(temp1));
                                }
                            }
                            catch
                            {
                                str = "Error";
                            }
                            values.Add(str);
                        }
                    }
                    break;
                // Same layout as the signed case, but the raw value is read as unsigned.
                case attrDataType.UnsigDec:
                    {
                        string str = "";
                        ulong temp1 = 0;
                        for (i = 0; i < length; i += stepSize)
                        {
                            try
                            {
                                switch (stepSize)
                                {
                                    case 2:
                                        temp1 = BitConverter.ToUInt16(data, i);
                                        break;
                                    case 4:
                                        temp1 = BitConverter.ToUInt32(data, i);
                                        break;
                                    case 8:
                                        temp1 = BitConverter.ToUInt64(data, i);
                                        break;
                                }
                                if (attr.Decimals > 0)
                                {
                                    // Here the general double format is used instead of "F", so
                                    // trailing zeros disappear. Example: raw 12300 with Decimals 2
                                    // prints "123", not "123.00". string.Format with no arguments
                                    // returns the numeric text unchanged.
                                    str = string.Format(Convert.ToString(Convert.ToDouble(temp1) / Math.Pow(10.0, attr.Decimals), numform), new object[0]);
                                }
                                else
                                {
                                    str = (Convert.ToString(temp1));
                                }
                            }
                            catch
                            {
                                str = "Error";
                            }
                            values.Add(str);
                        }
                    }
                    break;
                case attrDataType.HexaDec:
                    for (i = 0; i < length; i += stepSize)
                    {
                        string str = "0x";
                        try
                        {
                            switch (stepSize)
                            {
                                case 2:
                                    Int16 temp = BitConverter.ToInt16(data, i);
                                    // Base-16 output is lowercase and without leading zeros.
                                    // Example: 255 gives "0xff", and a negative 16-bit value gives
                                    // four hex digits.
                                    str += (Convert.ToString(temp, 16));
                                    break;
                                case 4:
                                    Int32 temp2 = BitConverter.ToInt32(data, i);
                                    str += (Convert.ToString(temp2, 16));
                                    break;
                                case 8:
                                    Int64 temp3 = BitConverter.ToInt64(data, i);
                                    str += (Convert.ToString(temp3, 16));
                                    break;
                            }
                        }
                        catch
                        {
                            str = "Error";
                        }
                        values.Add(str);
                    }
                    break;
                case attrDataType.Float:
                    {
                        string strTemp = "";
                        for (i = 0; i < length; i += stepSize)
                        {
                            try
                            {
                                // Only 4-byte (single) and 8-byte (double) objects are decoded.
                                // The text uses the general format of numform with '.' as the
                                // separator, and the raw value is not scaled by Decimals.
                                switch (stepSize)
                                {
                                    case 4:
                                        strTemp = string.Format(Convert.ToString(BitConverter.ToSingle(data, i), numform), new object[0]);
                                        break;
                                    case 8:
                                        strTemp = string.Format(Convert.ToString(BitConverter.ToDouble(data, i), numform), new object[0]);
                                        break;
                                }
                            }
                            catch
                            {
                                strTemp = "Error";
                            }
                            values.Add(strTemp);
                        }
                    }
                    break;
                case attrDataType.IDN:
                    for (i = 0; i < length; i += stepSize)
                    {
                        try
                        {
                            // Each 16-bit element is split by tIDN into the flag, parameter set
                            // and block number. Example: 34002 = 32768+1234 reads as "P-0-1234".
                            tIDN temp1 = new tIDN(BitConverter.ToUInt16(data, i));
                            values.Add(temp1.IDN_txt);
                        }
                        catch
                        {
                            values.Add("Error");
                        }
                    }
                    break;
                case attrDataType.Text:
                    {
                        // Unlike the other types, text produces a single string for the whole
                        // payload, not one entry per element.
                        string strTemp = "";
                        try
                        {
                            for (i = 0; i < length; i += stepSize)
                            {
                                for (int j = 0; j < stepSize; j++)
                                {
                                    // Decodes one byte at a time using code page 437.
                                    strTemp += Encoding.GetEncoding(437).GetString(data, i + j, 1);

                                }
                            }
                            // Strips only the last character, and only when it is a control
                            // character such as a terminating zero byte. Any earlier control
                            // characters remain.
                            if (strTemp.Length > 0 && char.IsControl(strTemp[strTemp.Length - 1]))
                            {
                                strTemp = strTemp.Remove(strTemp.Length - 1, 1);
                            }
                        }
                        catch
                        {
                            strTemp = "Error";
                        }
                        values.Add(strTemp);
                    }
                    break;
            }
            return values;
        }

        /// <summary>
        /// Maximallänge, stellt bei Listen max-Element der Liste
        /// </summary>
        public ushort MaxLen
        {
            // Read from the header or set by the constructor. Neither SetData overload changes it.
            get
            {
                return maxLen;
            }
        }


        /// <summary>
        /// aktuelle Elementlänge (ohne SERCOS-Zusatzdaten)
        /// Bei Listen: Länge der Liste
        /// Ansonsten Länge des Datenblockes
        /// </summary>
        public ushort Len
        {
            get
            {
                return length;
            }
        }

        /// <summary>
        /// Gibt die einzelnen Daten aus (ohne SERCOS-Zusatzdaten)
        /// </summary>
        public byte[] Data
        {
            // Returns the internal array itself, not a copy, so changes the caller makes to it
            // change this object.
            get
            {
                return data;
            }
        }

        /// <summary>
        /// Wandelt einen String in ein Datenfeld um
        /// </summary>
        /// <param name="txt"></param>
        /// <param name="attr"></param>
        /// <returns></returns>
        public bool SetData(string txt, tAttr attr)
        {
            // Since setDataVal runs before the assignment, a failed conversion leaves the old
            // bytes in place and returns false. Any exception, including the ArgumentNullException
            // that setDataVal throws for input that is too long, ends up as false.
            try
            {
                data = setDataVal(txt, attr);
                // Only text changes its byte count. For the other types the stored length stays as
                // it was read, for example 4 for a 32-bit value.
                if (attr.DataType == attrDataType.Text)
                {
                    length = (ushort)data.Length;        //Textlänge = Datenlänge
                }
                return true;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Nur für Listen; nicht ASCII-Zeichen / ASCII-Dezcodes aus dem String holen
        /// </summary>
        /// <param name="ltxt">Liste der String-Texte</param>
        /// <param name="attr">IDN-Attribute, enthält Codierungs-Infos</param>
        /// <returns></returns>
        public bool SetData(List<string> ltxt, tAttr attr)
        {
            try
            {
                // The buffer holds one DataObjectLen slot per string. Example: 3 strings with
                // 4-byte objects give 12 bytes, and length becomes 12.
                byte[] temp = new byte[ltxt.Count * attr.DataObjectLen];
                int startIdx = 0;
                foreach (string s in ltxt)
                {
                    // Each converted value is copied to its own slot. If any element fails, the
                    // whole call returns false and the earlier data and length stay unchanged.
                    setDataVal(s, attr).CopyTo(temp, startIdx);
                    startIdx += attr.DataObjectLen;
                }
                length = (UInt16)(temp.Length);
                data = temp;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Text in das byte-Array, je nach Codier-Länge als entsprechendes Array
        /// </summary>
        /// <param name="txt">String für die IDN-Daten</param>
        /// <param name="attr"> Attributdaten = Codierung</param>
        /// <returns>Datenfeld aus Datenobjekten</returns>
        private byte[] setDataVal(string txt, tAttr attr)
        {
            byte dataLen = attr.DataObjectLen;
            // This changes the shared formatter in the same way as GetData(tAttr), so the
            // attribute's decimals also apply to later calls.
            numform.NumberDecimalDigits = attr.Decimals;
            switch (attr.DataType)
            {
                case attrDataType.Binary:
                    // The input is brought into the form that GetData(tAttr) produces: the "0b"
                    // prefix and the grouping dashes are removed, then surrounding spaces.
                    // Example: "0b1111-0101" becomes "11110101", which is 245, stored as bytes F5
                    // 00.
                    if (txt.StartsWith("0b") || txt.StartsWith("0B"))
                    {
                        txt = txt.Remove(0, 2);
                    }
                    txt = txt.Replace("-", "");		//Falls der Text noch Trennstriche enthält
                    txt = txt.Trim();                   //Text auf binär-Zahlen reduzieren
                    //Länge überprüfen
                    if (txt.Length > (attr.DataObjectLen * 8))
                        throw new ArgumentNullException();
                    // With base 2, Convert accepts a digit string as long as the full width and
                    // reads a set top bit as negative. Sizes without a case here fall through to
                    // the final throw.
                    switch (dataLen)
                    {
                        case 2:
                            return BitConverter.GetBytes(Convert.ToInt16(txt, 2));
                        case 4:
                            return BitConverter.GetBytes(Convert.ToInt32(txt, 2));
                        case 8:
                            return BitConverter.GetBytes(Convert.ToInt64(txt, 2));
                    }
                    break;
                case attrDataType.Decimal:
                case attrDataType.UnsigDec:
                    {
                        // Parsed with '.' as the separator and then scaled up to the raw integer.
                        // Example: "123.45" with Decimals 2 becomes 12345.
                        decimal temp = Convert.ToDecimal(txt, numform);
                        if (attr.DataType != attrDataType.Float)
                        {
                            Decimal conv = Convert.ToDecimal(Math.Pow(10.0, attr.Decimals));
                            temp = Decimal.Multiply(temp, conv);
                        }
                        // Decimal.ToInt16 and the other integer conversions drop the fractional
                        // part toward zero, so "1.234" with Decimals 2 stores 123. Values outside
                        // the target range throw OverflowException, which SetData turns into
                        // false.
                        switch (dataLen)
                        {
                            case 2:
                                if (attr.DataType == attrDataType.Decimal)
                                {
                                    return BitConverter.GetBytes(Decimal.ToInt16(temp));
                                }
                                else
                                {
                                    return BitConverter.GetBytes(Decimal.ToUInt16(temp));
                                }
                            case 4:
                                if (attr.DataType == attrDataType.Float)
                                {
                                    return BitConverter.GetBytes(Decimal.ToSingle(temp));
                                }
                                else if (attr.DataType == attrDataType.Decimal)
                                {
                                    return BitConverter.GetBytes(Decimal.ToInt32(temp));
                                }
                                else
                                {
                                    return BitConverter.GetBytes(Decimal.ToUInt32(temp));
                                }
                            case 8:
                                if (attr.DataType == attrDataType.Float)
                                {
                                    return BitConverter.GetBytes(Decimal.ToDouble(temp));
                                }
                                else if (attr.DataType == attrDataType.Decimal)
                                {
                                    return BitConverter.GetBytes(Decimal.ToInt64(temp));
                                }
                                else
                                {
                                    return BitConverter.GetBytes(Decimal.ToUInt64(temp));
                                }
                        }
                    }
                    break;
                // Floats are stored exactly as parsed, with no scaling by Decimals.
                case attrDataType.Float:
                    switch (dataLen)
                    {
                        case 4:
                            return BitConverter.GetBytes(Convert.ToSingle(txt, numform));
                        case 8:
                            return BitConverter.GetBytes(Convert.ToDouble(txt, numform));
                    }
                    break;
                // The input is brought into the form that GetData(tAttr) produces. At most two hex
                // digits per byte are allowed, so "ffff" fits a 2-byte value and, read through
                // Int16, becomes -1, stored as FF FF.
                case attrDataType.HexaDec:
                    if (txt.StartsWith("0x") || txt.StartsWith("0X"))
                    {
                        txt = txt.Remove(0, 2);
                    }
                    txt = txt.Replace("-", "");		//Falls der Text noch Trennstriche enthält
                    txt = txt.Trim();                   //Unnütze Leerzeichen raus
                    //Länge überprüfen
                    if (txt.Length > (attr.DataObjectLen * 2))
                        throw new ArgumentNullException();
                    switch (dataLen)
                    {
                        case 2:
                            return BitConverter.GetBytes(Convert.ToInt16(txt, 16));
                        case 4:
                            return BitConverter.GetBytes(Convert.ToInt32(txt, 16));
                        case 8:
                            return BitConverter.GetBytes(Convert.ToInt64(txt, 16));
                    }
                    break;
                case attrDataType.IDN:
                    // Converted through tIDN.ConvNum and stored as the two bytes that BitConverter
                    // produces. DataObjectLen is not checked here.
                    return BitConverter.GetBytes(tIDN.ConvNum(txt));
                case attrDataType.Text:        //Konvertierung Text in Dezimalcodes ASCII
                    //Zeilenumbrüche löschen
                    txt = txt.Replace("\n", String.Empty);
                    // Carriage returns and tabs are removed as well, so multi-line editor text
                    // becomes one line before the length check.
                    txt = txt.Replace("\r", String.Empty);
                    txt = txt.Replace("\t", String.Empty);
                    //Länge überprüfen
                    if (txt.Length > maxLen)
                        throw new ArgumentNullException();
                    // The length check counts characters against maxLen. Code page 437 encodes
                    // each character as one byte, so the byte count matches.
                    return Encoding.GetEncoding(437).GetBytes(txt);
            }
            // Reached by type and size combinations that have no conversion above. SetData catches
            // this and returns false.
            throw new ArgumentNullException();
        }

        /// <summary>
        /// Datenfeld der IDN-Daten zurückgeben 
        /// </summary>
        /// <param name="list">True wenn Liste, dann Länge und Max-Länge voranstellen</param>
        /// <returns>Datenfeld</returns>
        public byte[] GetData(bool list)        //Muster siehe SERCOS-Definition für den jeweiligen IDN-Bereich
        {
            byte[] bytes;
            int startIdx = 0;
            if (list)
            {
                // A list block starts with the 4-byte header of length and maximum length, in the
                // same byte order the first constructor reads. Example: length 6, maximum 20 gives
                // 06 00 14 00 followed by the 6 data bytes.
                bytes = new byte[4 + length];
                byte[] temp = BitConverter.GetBytes(length);
                //Datenlänge
                Array.Copy(temp, bytes, temp.Length);
                temp = BitConverter.GetBytes(maxLen);
                //max Datenlänge
                Array.Copy(temp, 0, bytes, 2, temp.Length);
                startIdx = 4;
            }
            else
            {
                bytes = new byte[length];
                //Bei Nichtlisten bleibt die Länge weg
                //(für Nichtlisten gibt Längenangabe != Anzahl der Bytes)
            }
            // Copies all of data.Length, so the array must fit in the buffer sized from length,
            // otherwise Array.Copy throws ArgumentException.
            Array.Copy(data, 0, bytes, startIdx, data.Length);

            return bytes;
        }
    }
}
