using static AlnoTo.Direct.Common.State;
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Service
{
    /// <summary>
    /// Serviska pro citani a zapis nestalych promennych v rezimu Service
    /// </summary>
    public class NVRAM
    {
        #region Enums

        /// <summary>
        /// Navratove stavy pro vsechny metody.
        /// </summary>
        public enum eNVHMISt
        {
            NoReq = -6,
            /// <summary>
            /// Chyba parametru - neexistujici ReqID.
            /// </summary>
            InvalidReqID = -5,
            /// <summary>
            /// Nacitane se cte.
            /// </summary>
            ReadRequest = -4,
            /// <summary>
            /// Nacitane se zapisuje.
            /// </summary>
            WriteRequest = -3,
            /// <summary>
            /// Chyba toku
            /// </summary>
            CommError = -1,
            /// <summary>
            /// Zadani je v tovarne
            /// </summary>
            ReqRun = 0,
            /// <summary>
            /// Cteni dat proslo OK
            /// </summary>
            ReadFinish = 1,
            /// <summary>
            /// Zapis dat proslo OK
            /// </summary>
            WriteFinish = 2
        }

        #endregion

        #region Structures

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct sRTAPdata
        {
            public float SpindlePrg;
            public float FeedPrg;
            public float RPoint;
            public uint vStatus;
            public UInt32 Reserved2;
            public UInt16 Reserved3;
            public byte AxNum { get { return (byte)(vStatus & 0xFF); } }
            public byte SpNum { get { return (byte)((vStatus >> 8) & 0xFF); } }
            public byte SpRng { get { return (byte)((vStatus >> 16) & 0x0F); } }
            public bool Is5D { get { return ((vStatus >> 20) & 0x01) != 0; } }
            public bool FeedG95 { get { return ((vStatus >> 21) & 0x01) != 0; } }
            public bool ExtrNegDir { get { return ((vStatus >> 22) & 0x01) != 0; } }
            public bool ThreadDirLeft { get { return ((vStatus >> 23) & 0x01) != 0; } }
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct sINTDdata
        {
            public Int32 ExBgPtr;
            public Int32 ExClPtr;
            public Int32 IterNum;
            public Int32 DrillRepNum;
            public sbyte Depth;
            [MarshalAs(UnmanagedType.U1)]
            public eCallState CallSt;
            public byte ProgPathExt;
            sbyte Reserved0;
            Int32 Reserved1;
            Int32 Reserved2;
            short Reserved3;
        }

        /// <summary>
        /// Stuktura popisujici vlastnosti datove promenne.
        /// </summary>
        public struct sNVHMIDataType
        {
            /// <summary>
            /// .NET typ popisovane promenne.
            /// </summary>
            public TypeCode DType;
            /// <summary>
            /// Delka jednoho prvku.
            /// </summary>
            public Int32 OneDataLen;
            /// <summary>
            /// Maximalni delka.
            /// </summary>
            public Int32 MaxLen;
            /// <summary>
            /// Maximalni pocet prvku.
            /// </summary>
            public Int32 MaxArrLen;
            /// <summary>
            /// Priznak jen pro cteni.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool ReadOnly;
        }

        public enum eCallState : byte
        {
            LevelMain,  //hlavni
            LevelSubprog,  //podprogram
            LevelMacro,    //makro
            LevelModalMacro // modalni makro
        }

        /// <summary>
        /// Struktura uchovava hodnotu a bity makroprominne typu LongInt a Real
        /// </summary>
        public struct sMACROVAR
        {
            public double Value;
            public sbyte bits;    // 0-6 udavaji ciselnou soustavu - zatim jen desitkova; jinak je promenna nedefinovana 10d
        };

        public struct sCorrTurn
        {
            public int ToolNumber;
            public Int16 LengthCorrIdx;
        };

        /// <summary>
        /// Datove typy ktere je mozne pouzit ve volani metody SetData,
        /// nebo vracet pomoci GetData.
        /// </summary>
        public enum eNVDataType
        {
            None = 0,

            /// <summary>
            /// V8 bajtovy blok hodnot vybranych promennych PLC o celkovem objemu 512 bajtu. (Integrov
            /// ana verze).
            /// </summary>
            PLCNV = 1,

            /// <summary>
            /// Markotrojice trvale ulozene v tabulce promennych. (Napriklad mereni Renisha, Widia ap.).
            /// </summary>
            Macro500 = 2,

            /// <summary>
            /// Absolutni pozice na ose v buncich DR.
            /// </summary>
            EncoderPosAx = 3,

            /// <summary>
            /// Absolutni pozice vretena v buncich DR.
            /// </summary>
            EncoderPosSp = 4,

            /// <summary>
            /// Prava kulata pozice osy v stupnich.
            /// </summary>
            SlueroundAx = 5,

            /// <summary>
            /// Prava kulata pozice vretena v stupnich.
            /// </summary>
            SlueroundSp = 6,

            /// <summary>
            /// Pole hodnot udavajicich aktivitu nastroju
            /// </summary>
            ToolLifeSt,
            /// <summary>
            /// Pole hodnot udavajicich zivotnost nastroju
            /// </summary>
            ToolLifeCnt,
            /// <summary>
            /// Pole udajù platících závìru magazínù
            /// </summary>
            CartMag,
            /// <summary>
            /// Pole udajù udávajících závìr vøetenových kartuší 0.vøeteno se neuvažuje (protože to bude ta hodnota pro invertní urèení obsazení),1-nmax
            /// </summary>
            CartSpindle,
            /// <summary>
            /// Pole platných volných kartušových závìrù
            /// </summary>
            CartStandby,
            /// <summary>
            /// Aktivni korekce pro jednotlive nastroje do protahu
            /// </summary>
            ChActMillCorr,
            /// <summary>
            /// Aktivni korekce pro jednotlive nastroje do protahu
            /// </summary>
            ChActTurnCorr,
            /// <summary>
            /// Poloha jazyka mazani 200xn vetev 0-104 vykonna (Rx0-x103)
            /// </summary>
            LubPos,
            /// <summary>
            /// pole pocitadel otacek  1 - nmax - 2 interupty od zacatku zapnuti mu, 8mhz/16
            /// </summary>
            SpCounter,
            /// <summary>
            /// Indikace mereni ekonomicke rezimu pracovniho cyklu( zacatek/prubezne/konec).
            /// </summary>
            PwrMeas,
            /// <summary>
            /// Ukazatele spotreby energie pocitane od zacatku prace stroje - kontejner - 7x floatnb(0) celkové spotøebovaná energie na všechny èásti stroje, 1-5 konkrétní èást stoje, 6 - suma zùstatku øídící elektronika/HMI + chlazení + spoteba stroje s vypnutým regenerátorem - stále zapnuté souèásti(SPS, HMI(PC), chlazení ostatní energetické odbìry mimo vstup, 7 energie získaná regenerátorem
            /// </summary>
            PwrSpindle,

            /// <summary>
            /// Citac odvladenych blanku.
            /// </summary>
            CntPartAll,

            /// <summary>
            /// Citac obrobenych kusu.
            /// </summary>
            CntPartFinished,

            /// <summary>
            /// Zbyva dodelat kusu
            /// </summary>
            CntPartRemain,

            /// <summary>
            /// Programatorem definovane cislo projektu
            /// </summary>
            ProjectNumber,

            /// <summary>
            /// INTD dynamicka data programu - typ sINTDdata
            /// </summary>
            INTDProgDat,

            /// <summary>
            /// INTD korekcni data pro aktivni nastroje.
            /// </summary>
            INTDProgToolDat,
            /// <summary>
            /// Data pro RTAP graf
            /// </summary>
            RTAPData,
        }

        #endregion

        /// <summary>
        /// Vraci popis datove promenne
        /// </summary>
        /// <param name="iDataType">Typ pozadovane promenne ze seznamu eNVDataType</param>
        /// <param name="oDetails">Struktura s informacemi o promenne</param>
        /// <returns>IEC_RESULT error codes- 0 - promenna byla nactena v poradku</returns>
        public static int GetDataDetails(eNVDataType iDataType, ref sNVHMIDataType oDetails)
        {
            return NVRAMSerialize.GetDataDetails(iDataType, ref oDetails);
        }

        /// <summary>
        /// Zada o ctecni operaci
        /// </summary>
        /// <param name="oReqID">vraceny bezi index ctecice operace, slouzi pro rozliseni pozadavku v ramci CYCLE_TIME ktere probiha povetsinou asynchronni operaci</param>
        /// <param name="iDataType">Typ promenne ze seznamu eNVDataType</param>
        /// <param name="iStartIndex">Index promenne typu ulong udávající index promenne od korenoveho prvku. 0 - cely blok mapante promenne</param>
        /// <param name="iArrayIndex">Vybraný prvek pole od 0.Vzdy 0 pokud ble eDataType=ST nebo PL.</param>
        /// <param name="iNumbOfData">Pocet na sebe navazujících prvku zacinaich na iStartIndex k nacteni - muze tam byt 0 pokud se jedna o textovou promennou</param>
        /// <returns>IEC_RESULT error codes 0 - ziskat data se povede s delayCount v ramci CYCLE_TIME</returns>
        public static int SetReadRequest(ref int oReqID, eNVDataType iDataType, int iStartIndex, int iArrayIndex, int iNumbOfData)
        {
            // ponecham pro kompatibilitu s integrovanou verzi
            return NVRAMSerialize.SetReadRequest(ref oReqID, iDataType, iStartIndex, iArrayIndex, iNumbOfData);
        }

        /// <summary>
        ///  zada o zapisovaci operaci
        /// </summary>
        /// <param name="oReqID">vraceny bezi index ctecice operace, slouzi pro rozliseni pozadavku v ramci CYCLE_TIME ktere probiha povetsinou asynchronni operaci</param>
        /// <param name="iDataType">Typ promenne ze seznamu eNVDataType</param>
        /// <param name="iStartIndex">Index promenne typu ulong udávající index promenne od korenoveho prvku. 0 - cely blok mapante promenne</param>
        /// <param name="iArrayIndex">Vybraný prvek pole od 0. Vzdy 0 pokud ble eDataType=ST nebo PL.</param>
        /// <param name="iNumbOfData">Pocet na sebe navazujících prvku zacinaich na iStartIndex k přečtení - muze tam byt 0 pokud se jedna o textovou promennou</param>
        /// <param name="iData">Array polozek o velikosti sDataType nesouci hodnoty o delce oDataLen</param>
        /// <returns>IEC_RESULT error codes 0 - ziskat data se povede s delayCount v ramci CYCLE_TIME</returns>
        public static int SetWriteRequest(ref int oReqID, eNVDataType iDataType, int iStartIndex, int iArrayIndex, int iNumbOfData, byte[] iData)
        {
            // ponecham pro kompatibilitu s integrovanou verzi
            return NVRAMSerialize.SetWriteRequest(ref oReqID, iDataType, iStartIndex, iArrayIndex, iNumbOfData, iData);
        }

        public static eNVHMISt GetRequestState(int iReqID, ref eResultVal oResult)
        {
            return NVRAMSerialize.GetRequestState(iReqID, ref oResult);
        }

        /// <summary>
        /// Vraci data o promenne, zadost se zada pres SetReadRequest
        /// </summary>
        /// <typeparam name="T">Datovy typ, musi souhlasit s oDataType v SetReadRequest</typeparam>
        /// <param name="iReqID">ID zadosti</param>
        /// <param name="iStartIndex">Index promenne ulong index promenne od korenoveho prvku. 0 - cely blok mapante promenne</param>
        /// <param name="iNumbOfData">Pocet na sebe navazujících prvku zacinaich na iStartIndex k přečtení - muze tam byt 0 pokud se jedna o textovou promennou</param>
        /// <param name="oData">Cteny prvek promenne o delce eDataType nesouci hodnotu o delce oDataLen. U pole vraci jen hodnoty prvku poslani v SetReadRequest arrayindex:arrayindex+numberOfItems. Type kontejneru musi byt striktne dodrzen !!! Nelze pouzivat reference!</param>
        /// <param name="oCRCOK">Delsi nez oData - kontroluje integritu prvku v oData -1 OK, 1 CRC mismatch proti pameti.</param>
        /// <returns>IEC_RESULT error codes 1 - data jsou v poradku</returns>
        public static int GetData<T>(int iReqID, int iStartIndex, int iNumbOfData, ref T[] oData, ref byte[] oCRCOK)
        {
            int insize = Marshal.SizeOf(typeof(T));
            int outsize = 0;

            try
            {
                Type tType = typeof(T);

                if (tType.FullName == "System.String") return -17;   //nesmi byt String
                else if (!tType.IsPrimitive)
                {
                    FieldInfo[] Fields = tType.GetFields();
                    if (Fields != null)
                    {
                        foreach (FieldInfo fInfo in Fields)
                        {
                            if (!fInfo.IsLiteral)
                            {
                                outsize += Marshal.SizeOf(fInfo.FieldType);
                            }
                        }
                    }
                    else outsize = insize;
                }
                else outsize = insize;//je to primitivni              
            }
            catch { outsize = insize; }

            byte[] data = new byte[iNumbOfData * outsize];

            int res = -1;

            res = NVRAMSerialize.GetData(iReqID, iStartIndex, iNumbOfData, outsize, ref data, ref oCRCOK);

            // kopie dynamickeho pole do vystupu
            if (res == 0)
            {
                IntPtr bclConvert = Marshal.AllocHGlobal(insize);

                for (int i = 0; i < oData.Length && i < iNumbOfData; i++)
                {
                    Marshal.Copy(data, i * outsize, bclConvert, outsize);
                    oData[i] = (T)Marshal.PtrToStructure(bclConvert, typeof(T));
                }

                // uvolneni lokalni promenne
                Marshal.FreeHGlobal(bclConvert);
            }

            return res;
        }

        /// <summary>
        /// Vraci data o promenne typu string, zadost se zada pres SetReadRequest
        /// </summary>
        /// <param name="iReqID">ID zadosti</param>
        /// <param name="iStartIndex">index promenne ulong index promenne od korenoveho prvku. 0 - cely blok mapante promenne</param>
        /// <param name="iNumbOfData">Pocet na sebe navazujících prvku zacinaich na iStartIndex k přečtení - muze tam byt 0 pokud se jedna o textovou promennou</param>
        /// <param name="iOneStrMaxLen">maximalni velikost jednoho stringu v poli</param>
        /// <param name="oData">Cteny prvek promenne o delce eDataType nesouci hodnotu o delce oDataLen. U pole vraci jen hodnoty prvku poslani v SetReadRequest arrayindex:arrayindex+numberOfItems</param>
        /// <param name="oCRCOK">Delsi nez oData - kontroluje integritu prvku v oData -1 OK, 1 CRC mismatch proti pameti.</param>
        /// <returns>IEC_RESULT error codes 1 - data jsou v poradku</returns>
        public static int GetData(int iReqID, int iStartIndex, int iNumbOfData, int iOneStrMaxLen, ref string[] oData, ref byte[] oCRCOK)
        {
            byte[] data = new byte[iNumbOfData * iOneStrMaxLen];

            Int32 res = -1;

            res = NVRAMSerialize.GetData(iReqID, iStartIndex, iNumbOfData, iOneStrMaxLen, ref data, ref oCRCOK);

            // kopie dynamickeho pole do vystupu
            if (res == 0)
            {
                IntPtr bclConvert = Marshal.AllocHGlobal(iOneStrMaxLen);

                for (int i = 0; i < oData.Length && i < iNumbOfData; i++)
                {
                    Marshal.Copy(data, i * iOneStrMaxLen, bclConvert, iOneStrMaxLen);
                    oData[i] = Marshal.PtrToStringUni(bclConvert);
                }

                // uvolneni lokalni promenne
                Marshal.FreeHGlobal(bclConvert);
            }

            return res;
        }

        /// <summary>
        /// Zada a zapise data do pozadovane promenne
        /// </summary>
        /// <typeparam name="T">Datovy typ, musi souhlasit s oDataType v SetReadRequest</typeparam>
        /// <param name="oReqID">ID zadosti</param>
        /// <param name="iDataType">Datovy typ popisujici promennou ze seznamu eNVDataType</param>
        /// <param name="iStartIndex">Index druhe urovne promenne od korenoveho prvku (iArrayIndex). Cely blok mapajici promennou startujese zacinaje 0</param>
        /// <param name="iArrayIndex">Vybraný prvek pole od 0. Vzdy 0 pokud ble eDataType=ST nebo PL.</param>
        /// <param name="iData">Array typu T, musi odpovidat oDataType a ocekavanemu poctu prvku (The array with a capacity of at least sDataType * ocekava se pocet prvku)</param>
        /// <returns>IEC_RESULT error codes. 1- zapis se zdaril</returns>
        public static int SetData<T>(ref int oReqID, eNVDataType iDataType, int iStartIndex, int iArrayIndex, T[] iData)
        {
            int res = -1;

            try
            {
                bool isStr = false;
                Type tType = typeof(T);
                int insize = 0;
                int nosize = 0;

                if (tType.FullName == "System.String")
                {
                    isStr = true;
                    sNVHMIDataType details = new sNVHMIDataType();
                    if (GetDataDetails(iDataType, ref details) == 0)
                    {
                        insize = details.OneDataLen;
                    }
                    else
                        return -18; //String mismatch with target destination
                }
                else if (!tType.IsPrimitive)
                {
                    nosize = Marshal.SizeOf(tType);
                    FieldInfo[] Fields = tType.GetFields();
                    if (Fields != null)
                    {
                        foreach (FieldInfo fInfo in Fields)
                        {
                            if (!fInfo.IsLiteral)
                            {
                                insize += Marshal.SizeOf(fInfo.FieldType);
                            }
                        }
                    }
                    else insize = nosize;
                }
                else
                {
                    nosize = Marshal.SizeOf(tType);
                    insize = nosize;//je to primitivni
                }

                byte[] data = new byte[iData.Length * insize];

                IntPtr bclConvert = Marshal.AllocHGlobal(nosize);

                for (int i = 0; i < iData.Length; i++)
                {
                    if (isStr)
                    {
                        string sVal = (string)Convert.ChangeType(iData[i], typeof(string));
                        IntPtr vByte = Marshal.StringToBSTR(sVal);
                        Marshal.Copy(vByte, data, i * insize, System.Math.Min(insize, (sVal.Length + 1) * 2));
                        Marshal.FreeBSTR(vByte);
                    }
                    else
                    {
                        Marshal.StructureToPtr(iData[i], bclConvert, false);
                        Marshal.Copy(bclConvert, data, i * insize, insize);
                    }
                }
                //uvolneni lokalni promenne
                Marshal.FreeHGlobal(bclConvert);

                res = SetWriteRequest(ref oReqID, iDataType, iStartIndex, iArrayIndex, iData.Length, data);
            }
            catch
            {
            }

            return res;
        }

        /// <summary>
        /// Writes every data type that the kernel describes (GetDataDetails) into one CSV file, each read whole:
        /// one line a value, "type;array index;index;bytes of the value in hex".
        /// </summary>
        /// <returns>0, or the IEC error of the first read that failed</returns>
        public static int ExportAllData(string iFileName)
        {
            int result = 0;
            using (System.IO.StreamWriter sw = new System.IO.StreamWriter(iFileName, false))
            {
                foreach (eNVDataType type in Enum.GetValues(typeof(eNVDataType)))
                {
                    sNVHMIDataType det = new sNVHMIDataType();
                    if (type == eNVDataType.None || GetDataDetails(type, ref det) != 0 || det.MaxLen <= 0 || det.OneDataLen <= 0)
                        continue;
                    for (int arr = 0; arr < System.Math.Max(det.MaxArrLen, 1); arr++)
                    {
                        int reqID = 0;
                        byte[] data = new byte[det.MaxLen * det.OneDataLen];
                        byte[] crc = new byte[det.MaxLen];
                        int res = SetReadRequest(ref reqID, type, 0, arr, det.MaxLen);
                        if (res == 0 && WaitForRequest(reqID) != eNVHMISt.ReadFinish)
                            res = -1;
                        if (res == 0)
                            res = NVRAMSerialize.GetData(reqID, 0, det.MaxLen, det.OneDataLen, ref data, ref crc);
                        if (res != 0)
                        {
                            if (result == 0)
                                result = res;
                            continue;
                        }
                        for (int i = 0; i < det.MaxLen; i++)
                            sw.WriteLine(type + ";" + arr + ";" + i + ";" + BitConverter.ToString(data, i * det.OneDataLen, det.OneDataLen).Replace("-", ""));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Writes the values of one data type back from a file that ExportAllData wrote (the lines of the other types, and a line not of that form, are passed over).
        /// </summary>
        /// <returns>0, or the IEC error of the first write that failed</returns>
        public static int ImportSelected(string iFileName, eNVDataType iDataType)
        {
            int result = 0;
            foreach (string line in System.IO.File.ReadAllLines(iFileName))
            {
                string[] f = line.Split(';');
                int index, arr;
                if (f.Length < 4 || f[0] != iDataType.ToString() || !int.TryParse(f[2], out index) || !int.TryParse(f[1], out arr))
                    continue;
                byte[] data = new byte[f[3].Length / 2];
                bool hex = true;
                for (int i = 0; i < data.Length; i++)
                    hex &= byte.TryParse(f[3].Substring(2 * i, 2), System.Globalization.NumberStyles.AllowHexSpecifier, null, out data[i]);
                if (!hex)
                    continue;
                int reqID = 0;
                int res = SetWriteRequest(ref reqID, iDataType, index, arr, 1, data);
                if (res != 0 && result == 0)
                    result = res;
            }
            return result;
        }

        /// <summary>Waits (at most 2 s) until the kernel has done a request; its state then.</summary>
        private static eNVHMISt WaitForRequest(int iReqID)
        {
            eResultVal r = new eResultVal();
            eNVHMISt st = GetRequestState(iReqID, ref r);
            for (int n = 0; n < 200 && (st == eNVHMISt.ReqRun || st == eNVHMISt.ReadRequest || st == eNVHMISt.WriteRequest); n++)
            {
                System.Threading.Thread.Sleep(10);
                st = GetRequestState(iReqID, ref r);
            }
            return st;
        }
    }
}
