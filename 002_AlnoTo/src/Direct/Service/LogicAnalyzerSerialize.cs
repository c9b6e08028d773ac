/*
 * Wraps each logic-analyzer service call in a fixed-layout struct that is passed by ref to
 * Interface.TransferServiceData and then read back. Every public method follows the same path. It
 * creates its region's struct and calls Init to set the method ID, the parameter count and each
 * parameter header. It then copies the caller's inputs into the data fields, runs the transfer,
 * and returns or copies out the fields the transfer filled. Calls share no state apart from the
 * static method IDs, and each call builds a fresh struct. When a transfer fails, the getters
 * return 0, false or -1, and the void setters ignore it.
 */
using System;
using System.Runtime.InteropServices;
using VELRETORInternal;
namespace AlnoTo.Direct.Service
{
    class LogicAnalyzerSerialize
    {
        /// <summary>
        /// Each identifier is written into MethodID.MethodID by one struct's Init, and each struct
        /// is used by exactly one public wrapper. The number in each struct's name equals the
        /// identifier its Init writes.
        /// </summary>
        private static uint M_GetAnalData = 90201;
        private static uint M_SetAnalSource = 90202;
        private static uint M_ResetAnalParameters = 90203;
        private static uint M_StartAnal = 90204;
        private static uint M_StopAnal = 90205;
        private static uint M_GetAnalTrig = 90206;
        private static uint M_GetAnalReady = 90207;
        private static uint M_GetAnalTrigTime = 90208;
        private static uint M_GetAnalStopTime = 90209;
        private static uint M_GetSizeOfAnalPuff = 90210;
        private static uint M_GetAnalStart = 90211;
        private static uint M_GetAnalTime = 90212;
        private static uint M_GetAnalCycle = 90213;
        private static uint M_GetAnalUsed = 90214;
        private static uint M_SetAnalTime = 90215;
        private static uint M_GetAnalUsedAll = 90216;
        private static uint M_GetAnalMultiData = 90217;
        private static uint M_GetAnalTimeAndPos = 90218;

        #region GetAnalData

        /// <summary>
        /// Sequential layout makes the field order the transfer order: the MethodID block first,
        /// then an sParData header before each value, with the return pair last. Adding, removing
        /// or reordering fields changes what is sent, so the field list and Init must stay in step.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_90201
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData index_Head;
            public Int32 index_Data;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetAnalData;
                // NumOfParams counts every header/value pair, including the return pair. Here
                // index plus Return gives 2. In this class, ResetAnalParameters has only the
                // return pair (1), and SetAnalSource has six inputs plus the return (7).
                MethodID.NumOfParams = 2;
                index_Head.Dir = InterfaceConfig.eDataDir.d_in;
                // Length is the byte size of the value after the header: 4 for an Int32 and 1 for
                // a single-byte bool or Byte.
                index_Head.Length = 4;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }

        public static Int32 GetAnalData(Int32 index)
        {
            // new zeroes every field, so any member Init does not set goes into the transfer as
            // zero.
            s_90201 S_90201;
            S_90201 = new s_90201();
            S_90201.Init();
            S_90201.index_Data = index;
            // The struct is passed by ref, so Return_Data is read from the same instance after the
            // call. A failed transfer returns 0, the same value as a real 0 result, so callers
            // cannot tell the two apart from the return value alone.
            if (!Interface.TransferServiceData<s_90201>(ref S_90201))
            {
                return 0;
            }
            return S_90201.Return_Data;
        }
        #endregion

        #region SetAnalSource

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_90202
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData index_Head;
            public Int32 index_Data;
            public InterfaceConfig.sParData id_Head;
            public Int32 id_Data;
            public InterfaceConfig.sParData p1_Head;
            public Int32 p1_Data;
            public InterfaceConfig.sParData p2_Head;
            public Int32 p2_Data;
            public InterfaceConfig.sParData trig_Head;
            /// <summary>
            /// U1 marshals the bool as one byte, matching the header Length of 1. The default
            /// interop bool is four bytes and would shift every later field.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool trig_Data;
            public InterfaceConfig.sParData isTrue_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool isTrue_Data;
            public InterfaceConfig.sParData Return_Head;
            public Byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_SetAnalSource;
                MethodID.NumOfParams = 7;
                index_Head.Dir = InterfaceConfig.eDataDir.d_in;
                index_Head.Length = 4;
                id_Head.Dir = InterfaceConfig.eDataDir.d_in;
                id_Head.Length = 4;
                p1_Head.Dir = InterfaceConfig.eDataDir.d_in;
                p1_Head.Length = 4;
                p2_Head.Dir = InterfaceConfig.eDataDir.d_in;
                p2_Head.Length = 4;
                trig_Head.Dir = InterfaceConfig.eDataDir.d_in;
                trig_Head.Length = 1;
                isTrue_Head.Dir = InterfaceConfig.eDataDir.d_in;
                isTrue_Head.Length = 1;
                // The d_void return pair still takes part in the layout and counts toward the 7
                // parameters, even though nothing is read from it.
                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// The six inputs are copied in the same order as their headers: four 4-byte Int32 values,
        /// then two 1-byte bools.
        /// </summary>
        public static void SetAnalSource(Int32 index, Int32 id, Int32 p1, Int32 p2, bool trig, bool isTrue)
        {
            s_90202 S_90202;
            S_90202 = new s_90202();
            S_90202.Init();
            S_90202.index_Data = index;
            S_90202.id_Data = id;
            S_90202.p1_Data = p1;
            S_90202.p2_Data = p2;
            S_90202.trig_Data = trig;
            S_90202.isTrue_Data = isTrue;
            // The transfer result is discarded, so a failed SetAnalSource is silent.
            // ResetAnalParameters, StartAnal, StopAnal and SetAnalTime do the same.
            Interface.TransferServiceData<s_90202>(ref S_90202);
        }
        #endregion

        #region ResetAnalParameters

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_90203
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Return_Head;
            public Byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_ResetAnalParameters;
                MethodID.NumOfParams = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// ResetAnalParameters, StartAnal and StopAnal each send only the method ID block and a
        /// void return pair. They differ only in the identifier their struct writes.
        /// </summary>
        public static void ResetAnalParameters()
        {
            s_90203 S_90203;
            S_90203 = new s_90203();
            S_90203.Init();
            Interface.TransferServiceData<s_90203>(ref S_90203);

        }
        #endregion

        #region StartAnal

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_90204
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Return_Head;
            public Byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_StartAnal;
                MethodID.NumOfParams = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        public static void StartAnal()
        {
            s_90204 S_90204;
            S_90204 = new s_90204();
            S_90204.Init();
            Interface.TransferServiceData<s_90204>(ref S_90204);

        }
        #endregion

        #region StopAnal

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_90205
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Return_Head;
            public Byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_StopAnal;
                MethodID.NumOfParams = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        public static void StopAnal()
        {
            s_90205 S_90205;
            S_90205 = new s_90205();
            S_90205.Init();
            Interface.TransferServiceData<s_90205>(ref S_90205);

        }
        #endregion
        #region GetAnalTrig

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_90206
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Return_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetAnalTrig;
                MethodID.NumOfParams = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                // Return_Data is preset to false, so the field holds a defined value before the
                // transfer writes back.
                Return_Data = false;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool GetAnalTrig()
        {
            s_90206 S_90206;
            S_90206 = new s_90206();
            S_90206.Init();
            if (!Interface.TransferServiceData<s_90206>(ref S_90206))
            {
                return false;
            }
            return S_90206.Return_Data;
        }
        #endregion

        #region GetAnalReady

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_90207
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Return_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetAnalReady;
                MethodID.NumOfParams = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = false;
            }
        }

        /// <summary>
        /// Returns false both when the transfer fails and when the service reports false. The two
        /// cases look the same to the caller.
        /// </summary>
        public static bool GetAnalReady()
        {
            s_90207 S_90207;
            S_90207 = new s_90207();
            S_90207.Init();
            if (!Interface.TransferServiceData<s_90207>(ref S_90207))
            {
                return false;
            }
            return S_90207.Return_Data;
        }
        #endregion

        #region GetAnalTrigTime

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_90208
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetAnalTrigTime;
                MethodID.NumOfParams = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// GetAnalTrigTime, GetAnalStopTime, GetSizeOfAnalPuff, GetAnalTime and GetAnalCycle share
        /// one pattern: no inputs, a 4-byte d_ret slot, and 0 returned on a failed transfer.
        /// </summary>
        public static Int32 GetAnalTrigTime()
        {
            s_90208 S_90208;
            S_90208 = new s_90208();
            S_90208.Init();
            if (!Interface.TransferServiceData<s_90208>(ref S_90208))
            {
                return 0;
            }
            return S_90208.Return_Data;
        }
        #endregion

        #region GetAnalStopTime

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_90209
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetAnalStopTime;
                MethodID.NumOfParams = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }

        public static Int32 GetAnalStopTime()
        {
            s_90209 S_90209;
            S_90209 = new s_90209();
            S_90209.Init();
            if (!Interface.TransferServiceData<s_90209>(ref S_90209))
            {
                return 0;
            }
            return S_90209.Return_Data;
        }
        #endregion

        #region GetSizeOfAnalPuff

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_90210
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetSizeOfAnalPuff;
                MethodID.NumOfParams = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }

        public static Int32 GetSizeOfAnalPuff()
        {
            s_90210 S_90210;
            S_90210 = new s_90210();
            S_90210.Init();
            if (!Interface.TransferServiceData<s_90210>(ref S_90210))
            {
                return 0;
            }
            return S_90210.Return_Data;
        }
        #endregion

        #region GetAnalStart

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_90211
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Return_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetAnalStart;
                MethodID.NumOfParams = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = false;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool GetAnalStart()
        {
            s_90211 S_90211;
            S_90211 = new s_90211();
            S_90211.Init();
            if (!Interface.TransferServiceData<s_90211>(ref S_90211))
            {
                return false;
            }
            return S_90211.Return_Data;
        }
        #endregion

        #region GetAnalTime

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_90212
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetAnalTime;
                MethodID.NumOfParams = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }

        public static Int32 GetAnalTime()
        {
            s_90212 S_90212;
            S_90212 = new s_90212();
            S_90212.Init();
            if (!Interface.TransferServiceData<s_90212>(ref S_90212))
            {
                return 0;
            }
            return S_90212.Return_Data;
        }
        #endregion

        #region GetAnalCycle

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_90213
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetAnalCycle;
                MethodID.NumOfParams = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }

        public static Int32 GetAnalCycle()
        {
            s_90213 S_90213;
            S_90213 = new s_90213();
            S_90213.Init();
            if (!Interface.TransferServiceData<s_90213>(ref S_90213))
            {
                return 0;
            }
            return S_90213.Return_Data;
        }
        #endregion

        #region GetAnalUsed

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_90214
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData index_Head;
            public Int32 index_Data;
            public InterfaceConfig.sParData Return_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetAnalUsed;
                MethodID.NumOfParams = 2;
                index_Head.Dir = InterfaceConfig.eDataDir.d_in;
                index_Head.Length = 4;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = false;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool GetAnalUsed(Int32 index)
        {
            s_90214 S_90214;
            S_90214 = new s_90214();
            S_90214.Init();
            S_90214.index_Data = index;
            if (!Interface.TransferServiceData<s_90214>(ref S_90214))
            {
                return false;
            }
            return S_90214.Return_Data;
        }
        #endregion

        #region SetAnalTime

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_90215
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData plc_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool plc_Data;
            public InterfaceConfig.sParData Return_Head;
            public Byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_SetAnalTime;
                MethodID.NumOfParams = 2;
                plc_Head.Dir = InterfaceConfig.eDataDir.d_in;
                plc_Head.Length = 4;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// The single bool input is sent after its header, and the transfer result is not checked.
        /// </summary>
        public static void SetAnalTime(bool plc)
        {
            s_90215 S_90215;
            S_90215 = new s_90215();
            S_90215.Init();
            S_90215.plc_Data = plc;
            Interface.TransferServiceData<s_90215>(ref S_90215);
        }
        #endregion

        #region GetAnalUsedAll

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_90216
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Used_Head;
            public UInt32 Used;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetAnalUsedAll;
                MethodID.NumOfParams = 2;
                // d_out marks Used as filled by the service rather than supplied by the caller, so
                // nothing is copied into it before the transfer.
                Used_Head.Dir = InterfaceConfig.eDataDir.d_out;
                Used_Head.Length = 4;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 4;
                // Return_Data starts at -1, and the failed-transfer path also returns -1.
                Return_Data = -1;
            }
        }

        public static Int32 GetAnalUsedAll(ref UInt32 oUsed)
        {
            s_90216 S_90216;
            S_90216 = new s_90216();
            S_90216.Init();
            if (!Interface.TransferServiceData<s_90216>(ref S_90216))
            {
                return -1;
            }
            // oUsed is assigned only after a successful transfer; on failure it keeps the value
            // the caller passed in.
            oUsed = S_90216.Used;
            return S_90216.Return_Data;
        }
        #endregion

        #region GetAnalMultiData

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_90217
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData StartIndex_Head;
            public Int32 StartIndex;
            public InterfaceConfig.sParData NumbOfData_Head;
            public Int32 NumbOfData;
            public InterfaceConfig.sParData TrigTime_Head;
            public Int32 TrigTime;
            public InterfaceConfig.sParData Data_Head;
            /// <summary>
            /// ByValArray with SizeConst 250 embeds a fixed block of 250 Int32 values in the
            /// struct. Data_Head.Length of 1000 in Init is 250 × 4 bytes, so the two numbers must
            /// change together.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 250)]
            public Int32[] Data;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetAnalMultiData;
                // Five pairs: StartIndex, NumbOfData, TrigTime, Data and the return.
                MethodID.NumOfParams = 5;
                StartIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                StartIndex_Head.Length = 4;
                // NumbOfData is d_inout: the caller's count is sent, and the count the service
                // writes back is copied into ioNumbOfData.
                NumbOfData_Head.Dir = InterfaceConfig.eDataDir.d_inout;
                NumbOfData_Head.Length = 4;
                TrigTime_Head.Dir = InterfaceConfig.eDataDir.d_out;
                TrigTime_Head.Length = 4;
                Data_Head.Dir = InterfaceConfig.eDataDir.d_out;
                Data_Head.Length = 1000;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 4;
                Return_Data = -1;
            }
        }

        /// <summary>
        /// Only iStartIndex and ioNumbOfData are sent. The trigger time, the data block and the
        /// updated count come back through the refs.
        /// </summary>
        public static Int32 GetAnalMultiData(Int32 iStartIndex, ref Int32 ioNumbOfData, ref Int32[] oData, ref Int32 oTrigTime)
        {
            s_90217 S_90217;
            S_90217 = new s_90217();
            S_90217.Init();
            S_90217.StartIndex = iStartIndex;
            S_90217.NumbOfData = ioNumbOfData;
            if (!Interface.TransferServiceData<s_90217>(ref S_90217))
            {
                return -1;
            }
            // The outputs are written only after a successful transfer. On failure, ioNumbOfData,
            // oTrigTime and oData keep the caller's values and -1 is returned.
            ioNumbOfData = S_90217.NumbOfData;
            oTrigTime = S_90217.TrigTime;
            // Copies as many values as the smaller of oData.Length and Data.Length, regardless of
            // the returned ioNumbOfData. With a 100-element oData, only the first 100 of 250
            // values are copied. With 300 elements, indexes 250 to 299 keep their old contents.
            // oData must not be null, because its Length is read.
            for (int i = 0; i < oData.Length && i < S_90217.Data.Length; i++)
                oData[i] = S_90217.Data[i];
            return S_90217.Return_Data;
        }
        #endregion

        #region GetAnalTimeAndPos

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_90218
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Time_Head;
            public Int32 Time;
            public InterfaceConfig.sParData TrigTime_Head;
            public Int32 TrigTime;
            public InterfaceConfig.sParData TRigd_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool TRigd;
            public InterfaceConfig.sParData Ready_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool Ready;
            public InterfaceConfig.sParData AnalStarted_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool AnalStarted;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetAnalTimeAndPos;
                // Six pairs: five d_out values (two 4-byte Int32 times and three 1-byte flags)
                // plus the 4-byte return.
                MethodID.NumOfParams = 6;
                Time_Head.Dir = InterfaceConfig.eDataDir.d_out;
                Time_Head.Length = 4;
                TrigTime_Head.Dir = InterfaceConfig.eDataDir.d_out;
                TrigTime_Head.Length = 4;
                TRigd_Head.Dir = InterfaceConfig.eDataDir.d_out;
                TRigd_Head.Length = 1;
                Ready_Head.Dir = InterfaceConfig.eDataDir.d_out;
                Ready_Head.Length = 1;
                AnalStarted_Head.Dir = InterfaceConfig.eDataDir.d_out;
                AnalStarted_Head.Length = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 4;
                Return_Data = -1;
            }
        }

        /// <summary>
        /// Sends only the method ID and headers; all five values come back through the struct in
        /// one transfer.
        /// </summary>
        public static Int32 GetAnalTimeAndPos(ref Int32 oTime, ref Int32 oTrigTime, ref bool oTrigd, ref bool oReady, ref bool oAnalStarted)
        {
            s_90218 S_90218;
            S_90218 = new s_90218();
            S_90218.Init();
            if (!Interface.TransferServiceData<s_90218>(ref S_90218))
            {
                return -1;
            }
            // The five refs are assigned only after a successful transfer. On failure they keep
            // their incoming values and -1 is returned.
            oTime = S_90218.Time;
            oTrigTime = S_90218.TrigTime;
            oTrigd = S_90218.TRigd;
            oReady = S_90218.Ready;
            oAnalStarted = S_90218.AnalStarted;
            return S_90218.Return_Data;
        }
        #endregion
    }
}
