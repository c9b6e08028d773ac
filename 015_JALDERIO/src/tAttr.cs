using System;
using System.Text;

namespace JALDERIO
{
    /// <summary>
    /// Klasse für die Attribute (4 Byte) eines IDN
    /// </summary>
    public class tAttr
    {
        //Datenschutz-Flag, Operation
        //1 = Dieses Protokoll kann Daten ändern (die IDN-Bereiche 0 und 32768 oder reserviert)
        //0 = dieses Protokoll kann nur lesen
        private bool writeProtOp;

        /// <summary>
        /// Datenschutz S: Vor der Parameterisierungsphase (Phase 2), aber hinter dem Parameterisierungsprotokoll
        /// (PCP bei SERCOS III)
        /// 1 = Änderung durch PCP möglich
        /// 0 = Änderung nur im Parameterisierungsprotokoll 
        /// </summary>
        private bool writeProtSOp;

        //Datenschutz-Flag, Parameter
        //1 hinter der Parameterisierungsphase (Phase 2) 
        //0 nur in Sercos-Phase 0
        private bool writeProtPOp;

        //Dezimal-Position
        private byte decimalPoint;
        //Datentyp (binär, Dezimal, unsig Dezimal, Float, Hex, IDN, Text)
        private attrDataType dType;
        //Flag-Prozedurbefehl
        private bool procCommand;
        //Länge der Datenobjekte (0 = nach Längenbit, dann 1-8 Byte in 2er-Potenzen)
        private attrDataLen dLen;

        //Umrechnungsfaktor der Daten Einheit IDN etc [SNumUnit]
        private ushort convFactor;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public tAttr()
        {
        }

        /// <summary>
        /// Einlesen direkt aus der feldförmigen CM-Datei
        /// </summary>
        /// <param name="data">Feld der Daten <c>byte[]</c></param>
        /// <param name="startidx">Startindex des einzelnen Attribut-Feldes</param>
        /// <param name="ulen">Ausgabe: verwendete Länge des Attributfeldes</param>
        public tAttr(byte[] data, int startidx, ref int ulen)//Startindex = Anfang des einzelnen Attributfeldes, ulen = verwendete Länge
        {
            //Skalierung
            convFactor = BitConverter.ToUInt16(data, startidx);

            //Datenlänge
            int loc = data[startidx + 2] & 7;   //7 = 2^2+2^1+2^0 --> 3 Bits
            dLen = (attrDataLen)loc;

            //Prozedurbefehl
            loc = data[startidx + 2] & 8;    //8 = 2^3 
            if (loc > 0)
            {
                procCommand = true;
            }
            else
            {
                procCommand = false;
            }

            //Datentyp
            loc = data[startidx + 2] & 112;     //112 = 2^6+2^5+2^4 --> 3 Bits
            loc >>= 4;
            dType = (attrDataType)loc;

            //Dezimalstellen
            decimalPoint = (byte)(data[startidx + 3] & 15);     //15 = 2^3+2^2+2^1+2^0 --> 4 Bits
            //P-Schutz-Flag
            loc = data[startidx + 3] & 16;    // 2^4 --> 1Bit
            if (loc > 0)
            {
                writeProtPOp = true;
            }
            else
            {
                writeProtPOp = false;
            }
            loc = data[startidx + 3] & 32;    // 2^5 --> 1Bit
            if (loc > 0)
            {
                writeProtSOp = true;
            }
            else
            {
                writeProtSOp = false;
            }
            loc = data[startidx + 3] & 64;    // 2^6 --> 1Bit
            if (loc > 0)
            {
                writeProtOp = true;
            }
            else
            {
                writeProtOp = false;
            }

            ulen = 4;	//Immer 4
        }

        ///<summary>
        ///Daten zum Rückschreiben in die Datei
        ///Immer insgesamt 4 Byte lang
        ///</summary>
        ///<returns>Speicherdaten <c>byte[]</c></returns>
        public byte[] GetsaveData()        //attrjoin = SIAttr
        {
            //Grundformat 4 Byte
            byte[] attrjoin = new byte[4];
            //Skalierung
            System.Array.Copy(BitConverter.GetBytes(convFactor), attrjoin, 2);
            //Datenlänge
            attrjoin[2] = (byte)dLen;

            //Prozedurbefehle
            if (procCommand)
            {
                attrjoin[2] |= (1 << 3);  // 2^3 --> 1Bit
            }
            //Datentyp
            attrjoin[2] |= (byte)((byte)dType << 4);

            //Dezimalpunkt
            attrjoin[3] = decimalPoint;

            //P-Schutz
            if (writeProtPOp)
            {
                attrjoin[3] |= (1 << 4);
            }
            if (writeProtSOp)
            {
                attrjoin[3] |= (1 << 5);
            }
            if (writeProtOp)
            {
                attrjoin[3] |= (1 << 6);
            }

            return attrjoin;
        }

        /// <summary>
        /// Gibt die 4 Byte-Attributdaten in uint-Form zurück
        /// </summary>
        /// <returns>Dezimalzahl der Attribute (2^32)</returns>
        public uint GetAttrNum()//Stellt die 4-Byte-Attributdaten als uint-Zahl dar
        {
            return BitConverter.ToUInt32(GetsaveData(), 0);
        }


        /// <summary>
        /// Datenschutz-Flag bei Produktionsdaten (S-0, P-x)
        /// true = Operationell änderbar
        /// false = nicht änderbar
        /// </summary>
        public bool WrPrOp
        {
            get
            {
                return writeProtOp;
            }
        }

        /// <summary>
        /// Datenschutz S: Vor der Parameterisierungsphase (Phase 2), aber hinter dem Parameterisierungsprotokoll
        /// (PCP bei SERCOS III) 
        /// true = Änderung durch PCP möglich
        /// false = Änderung nur im Parameterisierungsprotokoll 
        /// </summary>
        public bool WrPrSOp
        {
            get
            {
                return writeProtSOp;
            }
        }

        /// <summary>
        /// Datenschutz S: hinter der Parameterisierungsphase (Phase 2), aber hinter dem Parameterisierungsprotokoll
        /// (PCP bei SERCOS III)
        /// true = Änderung durch PCP möglich
        /// false = Änderung nur im Parameterisierungsprotokoll 
        /// </summary>
        public bool WrPrPOp
        {
            get
            {
                return writeProtPOp;
            }
        }

        /// <summary>
        /// Anzahl der Dezimalen
        /// </summary>
        public int Decimals
        {
            get
            {
                return decimalPoint;
            }
        }

        /// <summary>
        /// Datentyp nach <c>attrDataType</c>
        /// </summary>
        public attrDataType DataType
        {
            get
            {
                return dType;
            }
        }

        /// <summary>
        /// Flag für Prozedurbefehl
        /// true = IDN ist Prozedurbefehl
        /// false = IDN ist normaler Wert
        /// </summary>
        public bool Command
        {
            get
            {
                return procCommand;
            }
        }

        /// <summary>
        /// Länge des IDN-Datenblocks nach <c>attrDataLen</c>
        /// </summary>
        public attrDataLen DataLen
        {
            get
            {
                return dLen;
            }
        }

        /// <summary>
        /// Umrechnungsfaktor der Daten Einheit IDN etc [SNumUnit]
        /// </summary>
        public int ConvFactor
        {
            get
            {
                return convFactor;
            }
        }

        /// <summary>
        /// Länge eines einzelnen Datenobjekts in Bytes 
        /// </summary>
        public byte DataObjectLen
        {
            get
            {
                byte _temp = 0;
                switch (dLen)
                {
                    case attrDataLen.Bit8List:	//String
                        _temp = 1;
                        break;
                    case attrDataLen.Bit16:		//Single Bit16
                    case attrDataLen.Bit16List:		//Liste Bit16
                        _temp = 2;
                        break;
                    case attrDataLen.Bit32:		//Single Bit32
                    case attrDataLen.Bit32List:		//Liste Bit32
                        _temp = 4;
                        break;
                    case attrDataLen.Bit64:		//Single Bit64
                    case attrDataLen.Bit64List:		//Liste Bit64
                        _temp = 8;
                        break;
                    default:                    //Command etc
                        _temp = 0;
                        break;
                }
                return _temp;
            }
        }
    }
}
