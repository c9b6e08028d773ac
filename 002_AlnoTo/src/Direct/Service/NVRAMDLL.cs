using static AlnoTo.Direct.Common.State;
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Service
{
    internal class NVRAMDLL
    {
        /// <summary>
        /// Vraci popis promenne
        /// </summary>
        /// <param name="iDataType">typ promenne ze zadaneho seznamu</param>
        /// <param name="oDetails">Struktura s informacemi o promenne</param>
        /// <returns>IEC_RESULT error codes- 0 - promenna byla nactena v poradku</returns>
        [DllImport("NCTrtlib.dll", EntryPoint = "NVGetDataDetails_API", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern int GetDataDetails(NVRAM.eNVDataType iDataType, ref NVRAM.sNVHMIDataType oDetails);

        /// <summary>
        /// Pozadavek k nacitani dat z NVRAM5 pameti. Zde se zadaji vsechny potrebne parametry. 
        /// </summary>
        /// <param name="oReqID">navratova hodnota Idx primerne tri desitkových míst 001 až 999</param>
        /// <param name="iDataType">1-PLC_NV1 8 bytes-064565832256256256128 byte-mapped HMI-only enumerated data 
        ///  2-MACRO500 4 bytes-active - 500 karet makro6prominnch
        ///  3-Encoder_Pos_Ax 4 bytes-in DR bunìk/pulzech
        ///  4-Encoder_Pos_Sp 4 bytes-in DR bunìk/pulzech
        ///  5-SlueRound_Ax 4 bytes-1/1024
        ///  6-SlueRound_Sp 4 bytes-1/1024
        ///  7-ToolLife_stat 4bytes * n zivotnost nastroju: bits 0-17cnt(1/runtime),bits28-29=level,starts with 1,ends with cap</param>
        /// <param name="iStartIndex">1-PLC_NV1 index odkud cist v bytech
        ///   3, 4 absolutni pozice na ose - iArrayIndex nese cislo osy
        ///   5,6 kulate pos os - iArrayIndex nese cislo osy
        ///   7 idx v poli zadany v iArrayIndex
        ///   8 nepouzito
        /// </param>
        /// <param name="iArrayIndex">1-PLC_NV1 pouzit prvni cast DataItem
        ///   3, 4 absolutni pozice na ose - nese  zadane cislo
        ///   5,6 nese cisloy osy
        ///  5,6 nese cisloy osy
        /// </param>
        /// <param name="iNumbOfData">1 -
        ///   7 idx v poli zadany v iArrayIndex
        ///   8 nepouzito
        /// </param>
        /// <returns>IEC_RESULT error codes 0 - zadani bylo zadano</returns>
        [DllImport("NCTrtlib.dll", EntryPoint = "NVSetReadRequest_API", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern int SetReadRequest(ref int oReqID, NVRAM.eNVDataType iDataType, int iStartIndex,
                                                int iArrayIndex, int iNumbOfData);

        /// <summary>
        /// Pozadavek k zapisu dat do NVRAM5 pameti. Zde se zadaji vsechny potrebne parametry. 
        /// </summary>
        /// <param name="oReqID">navratova hodnota Idx primerne tri desitkových míst 001 až 999</param>
        /// <param name="iDataType">1-PLC_NV1 8 bytes-064565832256256256128 byte-mapped HMI-only enumerated data 
        ///  2-MACRO500 4 bytes-active - 500 karet makro6prominnch
        ///  3-Encoder_Pos_Ax 4 bytes-in DR bunìk/pulzech
        ///  4-Encoder_Pos_Sp 4 bytes-in DR bunìk/pulzech
        ///  5-SlueRound_Ax 4 bytes-1/1024
        ///  6-SlueRound_Sp 4 bytes-1/1024
        ///  7-ToolLife_stat 4bytes * n zivotnost nastroju: bits 0-17cnt(1/runtime),bits28-29=level,starts with 1,ends with cap</param>
        /// <param name="iStartIndex">1-PLC_NV1 index odkud cist v bytech
        ///   3, 4 absolutni pozice na ose - iArrayIndex nese cislo osy
        ///   5,6 kulate pos os - iArrayIndex nese cislo osy
        ///   7 idx v poli zadany v iArrayIndex
        ///   8 nepouzito
        /// </param>
        /// <param name="iArrayIndex">1-PLC_NV1 pouzit prvni cast DataItem
        ///   3, 4 absolutni pozice na ose - nese  zadane cislo
        ///   5,6 nese cisloy osy
        ///  5,6 nese cisloy osy
        /// </param>
        /// <param name="iNumbOfData">1 -
        ///   7 idx v poli zadany v iArrayIndex
        ///   8 nepouzito
        /// </param>
        /// <param name="iData">datove pole - pocet prvku musi souhlasit s iNumbOfData</param>
        /// <returns>IEC_RESULT error codes 0 - zadani bylo zadano</returns>
        [DllImport("NCTrtlib.dll", EntryPoint = "NVSetWriteRequest_API", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern int SetWriteRequest(ref int oReqID, NVRAM.eNVDataType iDataType, int iStartIndex,
                                                 int iArrayIndex, int iNumbOfData,
            [MarshalAs(UnmanagedType.LPArray)] byte[] iData);

        /// <summary>
        /// Vraci stav zadaneho asynchorniho pozadavku
        /// </summary>
        [DllImport("NCTrtlib.dll", EntryPoint = "NVGetRequestState_API", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern NVRAM.eNVHMISt GetRequestState(Int32 iReqID, ref eResultVal oResult);

        /// <summary>
        /// Vraci data o promenne, zadost se zada pres SetReadRequest
        /// </summary>
        /// <param name="iReqID">ID zadosti</param>
        /// <param name="iStartIndex">Index druhe urovne promenne od korenoveho prvku (iArrayIndex). Cely blok mapajici promennou startujese zacinaje 0</param>
        /// <param name="iNumbOfData">Pocet nacitanych prvku</param>
        /// <param name="iOneDataLen">Uvedena delka prvku odpovide navratoveho datoveho prostoru</param>
        /// <param name="oData">Cteny prvek promenne o delce eDataType nesouci hodnotu o delce oDataLen. U pole vraci jen hodnoty prvku poslani v SetReadRequest arrayindex:arrayindex+numberOfItems</param>
        /// <param name="oCRCOK">Delsi nez oData - kontroluje integritu prvku v oData -1 OK, 1 CRC mismatch proti pameti.</param>
        /// <returns>IEC_RESULT error codes 1 - data jsou v poradku</returns>
        [DllImport("NCTrtlib.dll", EntryPoint = "NVGetDataByte_API", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern Int32 GetData(Int32 iReqID, Int32 iStartIndex, Int32 iNumbOfData, Int32 iOneDataLen,
                                           [MarshalAs(UnmanagedType.LPArray)] byte[] oData,
                                           [MarshalAs(UnmanagedType.LPArray)] byte[] oCRCOK);
    }
}
