using System;

namespace JALDERIO
{
    /// <summary>
    /// Klasse für SERCOS IDN-Elemente
    /// 
    /// Enthält alle Attribute von IDN in Programmier-freundlicher Form sowie Methoden zum Setzen/Lesen der IDN-Eigenschaften.
    /// </summary>
    public class tIDN
    {
        private byte prodData; //Flag für Produktionsdaten: 0 (Datenelement) oder 1 (Produktionsdatenelement)
        private byte parSet; //Parametersatz 0 bis max 7
        private ushort dataBlNum; //Datenblocknummer 0 bis max 4095

        /// <summary>
        /// Erstellt die 2-Byte Darstellung aus den einzelnen Attributen
        /// </summary>
        /// <returns>2-Byte Zahl</returns>
        private ushort GetNum()
        {
            ushort idn = 0;
            try
            {
                idn = dataBlNum;
                if (parSet > 0)
                {
                    idn = (ushort)(idn + (parSet<<12));
                }
                if (prodData > 0)
                {
                    idn = (ushort)(idn + (prodData<<15));
                }
            }
            catch
            {
                idn = 0;
            }
            return idn;
        }
        /// <summary>
        /// Zerlegt eine 2-Byte Zahl in die einzelnen Attribute
        /// </summary>
        /// <param name="idn">2-Byte Zahl</param>
        private void SetNum(ushort idn)
        {
            dataBlNum = (ushort)(idn & 4095);
            prodData = (byte)(idn >> 15);
            parSet = (byte)((idn & 28672) >> 12);
        }
        /// <summary>
        /// Erstellt einen Text für das Element z.B. für Editoren
        /// </summary>
        /// <returns>Lesbarer Text zum IDN</returns>
        private string GetIdnTxt()
        {
            string txt = "";
            try
            {
                if (prodData > 0)
                {
                    txt = "P-";
                }
                else
                {
                    txt = "S-";
                }
                txt = txt + (parSet.ToString("D1") + "-");
                txt = txt + (dataBlNum.ToString("D4"));
            }
            catch
            {
                
            }
            return txt;
        }


        /// <summary>
        /// Textform:  z.B P-0-1234. Zahlenform normalerweise als UInt16
        /// PPNDDDD, PP=ProdDat(2bitVal), N=ParSet(3bitVal), DDDD=Blocknummer = 4095 max
        /// </summary>
        /// <param name="s"></param>
        public tIDN(string s)
        {
            try
            {
                prodData = 0;
                parSet = Convert.ToByte(s.Substring(2, 1));
                dataBlNum = Convert.ToUInt16(s.Substring(4, 4));
                if (parSet > 7 || dataBlNum > 4095)
                {
                    throw new FormatException();
                }
                if (s.Substring(0, 2) == "P-" || s.Substring(0, 2) == "p-")
                {
                    prodData = 1;
                }
                if (s.Substring(0, 2) == "S-" || s.Substring(0, 2) == "s-")
                {
                    prodData = 0;
                }
            }
            catch
            {
                prodData = 0;
                parSet = 0;
                dataBlNum = 0;
            }
        }

        /// <summary>
        /// Effektives Setzen der einzelnen Attribute 2-Byte Zahl PPNDDDD
        /// </summary>
        /// <param name="_prD">PP (.. 3)</param>
        /// <param name="_pS">N (..7)</param>
        /// <param name="_dBN">DDDD (..4095)</param>
        public tIDN(byte _prD, byte _pS, ushort _dBN)
        {
            prodData = _prD;
            parSet = _pS;
            dataBlNum = _dBN;
        }
        
        
        /// <summary>
        /// Als effektive 2-Byte Zahl
        /// </summary>
        /// <param name="_idn">2-Byte Zahl</param>
        public tIDN(ushort _idn)
        {
            SetNum(_idn);
        }

        //Gibt den Wert als ushort-Variable zurück
        public ushort IDN
        {
            get
            {
                return GetNum();
            }
            set
            {
                SetNum(value);
            }
        }
        //Gibt den Wert als Stringtext zurück
        public string IDN_txt
        {
            get
            {
                return GetIdnTxt();
            }
        }


        /// <summary>
        /// Checkt die Zulässigkeit eines IDN im Textformat 
        /// </summary>
        /// <param name="txt">z.B P-0-1234</param>
        /// <returns>True wenn gültig</returns>
        public static bool ChkVal(string txt)
        {
            if (txt.Length != 8)
            {
                return false;
            }
            if (txt[0] != 'S' && txt[0] != 'P')
            {
                return false;
            }
            if (!Char.IsDigit(txt[2]) || txt[2] > '7')
            {
                return false;
            }
            if (!Char.IsDigit(txt[4]) || !Char.IsDigit(txt[5]) || !Char.IsDigit(txt[6]) || !Char.IsDigit(txt[7]))
            {
                return false;
            }
            if (Convert.ToUInt16(txt.Substring(4, 4)) > 4095)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Umrechnung des Textformates in Zahlenformat
        /// </summary>
        /// <param name="txt">P-0-1234</param>
        /// <returns>Als UInt16</returns>
        public static UInt16 ConvNum(string txt)
        {
            UInt16 idn = 0;
            if (txt[0] == 'P')
            {
                idn = 32768;
            }
            UInt16 part = Convert.ToByte(txt[2]);
            part <<= 12;
            idn |= part;
            part = Convert.ToUInt16(txt.Substring(4, 4));
            idn |= part;
            return idn;
        }

        /// <summary>
        /// Gibt den Parametersatz zurück
        /// </summary>
        public ushort ParSet
        {
            get
            {
                return parSet;
            }
        }

        /// <summary>
        /// Gibt Flag für Standarddatenelement
        /// </summary>
        public bool Standard
        {
            get
            {
                return (prodData == 0);
            }
        }
    }
}
