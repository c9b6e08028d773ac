/*
 * Packs each NVRAM service call into a fixed-layout parameter block, hands it to
 * VELRETORInternal.Interface.TransferServiceData and, when the transfer reports success, copies
 * the reply into the caller's out parameters. Each block starts with a method header (call number
 * 90701 to 90705 and a parameter count), followed by a direction and byte-length header and then
 * the value for every parameter. Init fills those headers and presets the return slot. Calls with
 * small replies pass one struct by ref, while the write and byte-read calls use separate input and
 * output structs because their large buffers travel in only one direction. The NVRAM class uses
 * these calls as a request cycle: SetReadRequest or SetWriteRequest yields a request ID,
 * GetRequestState is polled with it, and GetData fetches the bytes of a finished read.
 */
using static AlnoTo.Direct.Common.State;
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Service
{
    /// <summary>
    /// Serializace serviskych funkci
    /// </summary>
    internal class NVRAMSerialize
    {

        #region Structurers

        ///<summary>Structure for PLC.N_V_RAM.GetDataDetails method</summary> 
        private struct s_90701
        {
            /// <summary>
            /// Field order and types make up the transferred block, so each value must follow its
            /// own header, and the header lengths must stay equal to the byte size of the value
            /// after them.
            /// </summary>
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData DataType_Head;
            /// <summary>
            /// eNVDataType has int as its underlying type, which matches the 4-byte length given to
            /// DataType_Head.
            /// </summary>
            public NVRAM.eNVDataType DataType;
            public InterfaceConfig.sParData Details_Head;
            public NVRAM.sNVHMIDataType Details;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_NVGetDataDetails;
                // The three parameters are DataType (in), Details (out) and the return value.
                MethodID.NumOfParams = 3;

                DataType_Head.Dir = InterfaceConfig.eDataDir.d_in;
                DataType_Head.Length = 4;
                Details_Head.Dir = InterfaceConfig.eDataDir.d_out;
                // The 17 bytes are TypeCode (an int enum, 4) + MaxLen, OneDataLen and MaxArrLen (3
                // × 4 = 12) + ReadOnly marshalled as U1 (1). This length must change together with
                // sNVHMIDataType.
                Details_Head.Length = 17;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                // Preset to -1 so that a reply which leaves this slot untouched reads as an error,
                // not as 0, which callers treat as success.
                Return_Data = -1;
            }
        }

        ///<summary>Structure for PLC.N_V_RAM.SetReadRequest method</summary> 
        private struct s_90702
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData RequestID_Head;
            public Int32 RequestID;
            public InterfaceConfig.sParData DataType_Head;
            public NVRAM.eNVDataType DataType;
            public InterfaceConfig.sParData StartIndex_Head;
            public Int32 StartIndex;
            public InterfaceConfig.sParData ArrayIndex_Head;
            public Int32 ArrayIndex;
            public InterfaceConfig.sParData NumbOfData_Head;
            public int NumbOfData;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_NVSetReadRequest;
                // The six parameters counted are RequestID, DataType, StartIndex, ArrayIndex,
                // NumbOfData and the return value.
                MethodID.NumOfParams = 6;

                // RequestID is output only, so nothing is set in it before the transfer; the
                // reply's value is copied to oReqID.
                RequestID_Head.Dir = InterfaceConfig.eDataDir.d_out;
                RequestID_Head.Length = 4;
                DataType_Head.Dir = InterfaceConfig.eDataDir.d_in;
                DataType_Head.Length = 4;
                StartIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                StartIndex_Head.Length = 4;
                ArrayIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ArrayIndex_Head.Length = 4;
                NumbOfData_Head.Dir = InterfaceConfig.eDataDir.d_in;
                NumbOfData_Head.Length = 4;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = -1;
            }
        }

        ///<summary>Structure for PLC.N_V_RAM.SetWriteRequest method</summary> 
        private struct s_90703in
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData RequestID_Head;
            public Int32 RequestID;
            public InterfaceConfig.sParData DataType_Head;
            public NVRAM.eNVDataType DataType;
            public InterfaceConfig.sParData StartIndex_Head;
            public Int32 StartIndex;
            public InterfaceConfig.sParData ArrayIndex_Head;
            public Int32 ArrayIndex;
            public InterfaceConfig.sParData NumbOfData_Head;
            public Int32 NumbOfData;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;
            public InterfaceConfig.sParData Data_head;

            /// <summary>
            /// SizeConst must equal Data_head.Length (80 × 64 = 5120) and the size of the array
            /// SetWriteRequest assigns, because a by-value array is marshalled at exactly this
            /// length.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5120)]
            public byte[] WriteData;

            public void Init()
            {
                MethodID.MethodID = M_NVSetWriteRequest;
                MethodID.NumOfParams = 6;

                RequestID_Head.Dir = InterfaceConfig.eDataDir.d_out;
                RequestID_Head.Length = 4;
                DataType_Head.Dir = InterfaceConfig.eDataDir.d_in;
                DataType_Head.Length = 4;
                StartIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                StartIndex_Head.Length = 4;
                ArrayIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ArrayIndex_Head.Length = 4;
                NumbOfData_Head.Dir = InterfaceConfig.eDataDir.d_in;
                NumbOfData_Head.Length = 4;
                Data_head.Dir = InterfaceConfig.eDataDir.d_in;
                Data_head.Length = 80 * 64; //rovna se velikosti pole WriteData

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = -1;
            }
        }

        ///<summary>Structure for PLC.N_V_RAM.SetWriteRequest method</summary> 
        private struct s_90703out
        {
            /// <summary>
            /// This struct matches s_90703in up to Return_Data but has no Data_head or WriteData,
            /// so the write reply brings back only the request ID and the return code, not the
            /// 5120-byte buffer.
            /// </summary>
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData RequestID_Head;
            public Int32 RequestID;
            public InterfaceConfig.sParData DataType_Head;
            public NVRAM.eNVDataType DataType;
            public InterfaceConfig.sParData StartIndex_Head;
            public Int32 StartIndex;
            public InterfaceConfig.sParData ArrayIndex_Head;
            public Int32 ArrayIndex;
            public InterfaceConfig.sParData NumbOfData_Head;
            public Int32 NumbOfData;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                // The call number is the same as in s_90703in, since the pair describes one call;
                // the headers of both Init methods must stay in step.
                MethodID.MethodID = M_NVSetWriteRequest;
                MethodID.NumOfParams = 6;

                RequestID_Head.Dir = InterfaceConfig.eDataDir.d_out;
                RequestID_Head.Length = 4;
                DataType_Head.Dir = InterfaceConfig.eDataDir.d_in;
                DataType_Head.Length = 4;
                StartIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                StartIndex_Head.Length = 4;
                ArrayIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ArrayIndex_Head.Length = 4;
                NumbOfData_Head.Dir = InterfaceConfig.eDataDir.d_in;
                NumbOfData_Head.Length = 4;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = -1;
            }
        }

        ///<summary>Structure for PLC.N_V_RAM.GetRequestState method</summary> 
        private struct s_90704
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData RequestID_Head;
            public Int32 RequestID;
            public InterfaceConfig.sParData Result_Head;
            /// <summary>
            /// Result travels as a 4-byte out value and is copied to oResult only after a
            /// successful transfer.
            /// </summary>
            public eResultVal Result;
            public InterfaceConfig.sParData Return_Head;
            public NVRAM.eNVHMISt Return;

            public void Init()
            {
                MethodID.MethodID = M_NVGetRequestState;
                MethodID.NumOfParams = 3;

                RequestID_Head.Dir = InterfaceConfig.eDataDir.d_in;
                RequestID_Head.Length = 4;
                Result_Head.Dir = InterfaceConfig.eDataDir.d_out;
                Result_Head.Length = 4;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                // The preset is InvalidReqID rather than -1 because Return is typed as eNVHMISt,
                // so an unanswered slot reads as an unknown request.
                Return = NVRAM.eNVHMISt.InvalidReqID;
            }
        }

        ///<summary>Входная структура для PLC.N_V_RAM.GetData method</summary>
        private struct s_90705in
        {
            /// <summary>
            /// The request block carries only the four read parameters and the return slot; the
            /// data and CRC buffers exist only in s_90705out.
            /// </summary>
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData RequestID_Head;
            public Int32 RequestID;

            public InterfaceConfig.sParData StartIndex_Head;
            public Int32 StartIndex;

            public InterfaceConfig.sParData NumbOfData_Head;
            public Int32 NumbOfData;

            public InterfaceConfig.sParData OneDataLen_Head;
            public Int32 OneDataLen;

            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_NVGetDataByte;
                MethodID.NumOfParams = 5;

                RequestID_Head.Dir = InterfaceConfig.eDataDir.d_in;
                RequestID_Head.Length = 4;

                StartIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                StartIndex_Head.Length = 4;

                NumbOfData_Head.Dir = InterfaceConfig.eDataDir.d_in;
                NumbOfData_Head.Length = 4;

                OneDataLen_Head.Dir = InterfaceConfig.eDataDir.d_in;
                OneDataLen_Head.Length = 4;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = -1;
            }
        }

        ///<summary>Выходная структура для PLC.N_V_RAM.GetData method</summary>
        private struct s_90705out
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData RequestID_Head;
            public Int32 RequestID;

            public InterfaceConfig.sParData StartIndex_Head;
            public Int32 StartIndex;

            public InterfaceConfig.sParData NumbOfData_Head;
            public Int32 NumbOfData;

            public InterfaceConfig.sParData OneDataLen_Head;
            public Int32 OneDataLen;

            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public InterfaceConfig.sParData Data_Head;

            /// <summary>
            /// 80 × 64 = 5120 bytes is the most one GetData call can hold, so iNumbOfData ×
            /// iOneDataLen must fit within it; for example, 640 values of 8 bytes fill it exactly.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 80 * 64)]
            public byte[] Data;

            public InterfaceConfig.sParData CRCOK_Head;

            /// <summary>
            /// This is a separate 24 × 64 = 1536-byte buffer for the integrity flags, marshalled at
            /// exactly this length.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24 * 64)]
            public byte[] CRCOK;


            public void Init()
            {
                MethodID.MethodID = M_NVGetDataByte;
                MethodID.NumOfParams = 5;

                RequestID_Head.Dir = InterfaceConfig.eDataDir.d_in;
                RequestID_Head.Length = 4;

                StartIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                StartIndex_Head.Length = 4;

                NumbOfData_Head.Dir = InterfaceConfig.eDataDir.d_in;
                NumbOfData_Head.Length = 4;

                OneDataLen_Head.Dir = InterfaceConfig.eDataDir.d_in;
                OneDataLen_Head.Length = 4;

                // Data and CRCOK are marked as outputs here, while NumOfParams keeps the same
                // count of 5 as the input block.
                Data_Head.Dir = InterfaceConfig.eDataDir.d_out;
                Data_Head.Length = 80 * 64;

                CRCOK_Head.Dir = InterfaceConfig.eDataDir.d_out;
                CRCOK_Head.Length = 24 * 64;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = -1;
            }
        }

        #endregion
        #region Const number

        /// <summary>
        /// Each s_907xx struct puts the constant with its own number into MethodID; for example,
        /// s_90704.Init sets M_NVGetRequestState (90704).
        /// </summary>
        private const UInt32 M_NVGetDataDetails = 90701;
        private const UInt32 M_NVSetReadRequest = 90702;
        private const UInt32 M_NVSetWriteRequest = 90703;
        private const UInt32 M_NVGetRequestState = 90704;
        private const UInt32 M_NVGetDataByte = 90705;

        #endregion

        /// <summary>
        /// Вернуть детали запрошенных данных
        /// </summary>
        /// <param name="iDataType">Тип запрошенных данных</param>
        /// <param name="oDetails">Детали данных</param>
        public static Int32 GetDataDetails(NVRAM.eNVDataType iDataType, ref NVRAM.sNVHMIDataType oDetails)
        {
            // Init must run before the transfer; without it MethodID and every header stay zero
            // and Return_Data starts at 0, not -1.
            s_90701 apar = new s_90701();
            apar.Init();
            apar.DataType = iDataType;
            // If the transfer fails, oDetails stays as passed and -1 is returned. Otherwise the
            // peer's code is returned; NVRAM.ExportAllData skips any type for which it isn't 0.
            if (VELRETORInternal.Interface.TransferServiceData<s_90701>(ref apar))
            {
                oDetails = apar.Details;
                return apar.Return_Data;
            }
            return -1;
        }

        /// <summary>
        /// Требование на чтение данных
        /// </summary>
        /// <param name="oReqID">Требуемый идентификатор данных</param>
        /// <param name="iDataType">Тип запрошенных данных</param>
        /// <param name="iStartIndex">Индекс первого элемента</param>
        /// <param name="iArrayIndex">Индекс прфесса</param>
        /// <param name="iNumbOfData">Число элементов</param>
        public static Int32 SetReadRequest(ref Int32 oReqID, NVRAM.eNVDataType iDataType, Int32 iStartIndex, Int32 iArrayIndex, Int32 iNumbOfData)
        {
            s_90702 apar = new s_90702();
            apar.Init();
            apar.DataType = iDataType;
            apar.StartIndex = iStartIndex;
            apar.ArrayIndex = iArrayIndex;
            apar.NumbOfData = iNumbOfData;
            // oReqID changes only on success, so callers that start with reqID 0 (as
            // NVRAM.ExportAllData does) must check the returned code before polling with the ID.
            if (VELRETORInternal.Interface.TransferServiceData<s_90702>(ref apar))
            {
                oReqID = apar.RequestID;
                return apar.Return_Data;
            }
            return -1;
        }

        /// <summary>
        /// Требование на запись данных
        /// </summary>
        /// <param name="oReqID">Требуемый идентификатор данных</param>
        /// <param name="iDataType">Тип запрошенных данных</param>
        /// <param name="iStartIndex">Индекс первого элемента</param>
        /// <param name="iArrayIndex">Индекс прфесса</param>
        /// <param name="iNumbOfData">Число элементов</param>
        /// <param name="iData">Данные для записи</param>
        public static Int32 SetWriteRequest(ref Int32 oReqID, NVRAM.eNVDataType iDataType, Int32 iStartIndex, Int32 iArrayIndex, Int32 iNumbOfData, byte[] iData)
        {
            // A payload larger than WriteData is rejected with -16 before any block is built. For
            // example, 5121 bytes gives -16 and oReqID is left unchanged.
            if (iData.Length > 80 * 64)
                return -16;


            // apar goes out carrying the payload; opar receives the reply, which has no buffer.
            s_90703in apar = new s_90703in();
            s_90703out opar = new s_90703out();
            opar.Init();
            apar.Init();

            apar.DataType = iDataType;
            apar.StartIndex = iStartIndex;
            apar.ArrayIndex = iArrayIndex;
            apar.NumbOfData = iNumbOfData;
            //выделяем память под массив
            apar.WriteData = new byte[80 * 64];
            //И копируем то что пришло в iData
            Array.Copy(iData, apar.WriteData, iData.Length);

            // WriteData was given the full SizeConst length so that the block marshals; only
            // iData.Length bytes are copied and the rest stays zero. For example, an 8-byte value
            // from NVRAM.ImportSelected is sent followed by 5112 zero bytes.
            if (VELRETORInternal.Interface.TransferServiceData<s_90703in, s_90703out>(apar, ref opar))
            {

                // The request ID and return code come from the output block; on a failed transfer
                // oReqID stays as passed and -1 is returned.
                oReqID = opar.RequestID;
                return opar.Return_Data;
            }
            return -1;
        }

        /// <summary>
        /// Проверка завершения запроса
        /// </summary>
        public static NVRAM.eNVHMISt GetRequestState(Int32 iReqID, ref eResultVal oResult)
        {
            s_90704 apar = new s_90704();
            apar.Init();
            apar.RequestID = iReqID;
            // A failed transfer maps to CommError instead of -1 because the return type is
            // eNVHMISt. NVRAM.WaitForRequest keeps waiting only on ReqRun, ReadRequest or
            // WriteRequest, so CommError ends its polling at once.
            if (VELRETORInternal.Interface.TransferServiceData<s_90704>(ref apar))
            {
                oResult = apar.Result;
                return apar.Return;
            }
            return NVRAM.eNVHMISt.CommError;
        }

        /// <summary>
        /// Чтение данных из контейнера NVRAM5
        /// </summary>
        /// <param name="iReqID">идентификатор запроса</param>
        /// <param name="iStartIndex">Индекс первого элемента в контейнере данных</param>
        /// <param name="iNumbOfData">Число считываемых со строки элементов</param>
        /// <param name="iOneDataLen">Длина одного элемента в контейнере данных</param>
        /// <param name="oData">Считанные данные</param>
        /// <param name="oCRCOK">Строка данных целости данных (0-неверно, 1- соблюдена)</param>
        public static Int32 GetData(Int32 iReqID, Int32 iStartIndex, Int32 iNumbOfData, Int32 iOneDataLen, ref byte[] oData, ref byte[] oCRCOK)
        {
            s_90705in apariIn = new s_90705in();
            s_90705out aparout = new s_90705out();
            aparout.Init();
            apariIn.Init();
            // Both buffers are allocated at their full SizeConst lengths (1536 and 5120 bytes)
            // before the transfer, matching the lengths the block marshals.
            aparout.CRCOK = new byte[24 * 64];
            aparout.Data = new byte[80 * 64];
            apariIn.RequestID = iReqID;
            apariIn.StartIndex = iStartIndex;
            apariIn.NumbOfData = iNumbOfData;
            apariIn.OneDataLen = iOneDataLen;
            if (VELRETORInternal.Interface.TransferServiceData<s_90705in, s_90705out>(apariIn, ref aparout))
            {
                // The caller's arrays are replaced by the output block's buffers, not filled, so
                // the caller gets these buffers whatever sizes it allocated. Element i starts at i
                // × iOneDataLen, which is how NVRAM.GetData<T> and ExportAllData read it. On a
                // failed transfer both arrays stay as passed and -1 is returned.
                oData = aparout.Data;
                oCRCOK = aparout.CRCOK;
                return aparout.Return_Data;
            }
            return -1;
        }
    }
}
