/*
 * Sends each tracer operation as a fixed-layout request struct through
 * VELRETORInternal.Interface.TransferData and, for the calls that return data, copies the struct's
 * fields back to the caller. Each public method creates its struct, calls Init to set the method
 * ID and parameter headers, fills the input values, transfers, and reads results only if the
 * transfer succeeded. Start, Stop and CsharpTrace ignore the transfer result entirely. The method
 * IDs sit in private static fields that the nested Init methods read, so each ID and its struct
 * must stay paired.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

// serialize of development EtherCAT to RPC interface

namespace AlnoTo.Direct.Development
{
    class TraceSerialize
    {
        /// <summary>
        /// Start request: no parameters, only a return slot marked d_void.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_100201
        {

            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_TracerStart;
                // NumOfParams counts header slots including the return slot, so every request
                // without arguments uses 1.
                MethodID.NumOfParams = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_100202
        {

            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_TracerStop;
                MethodID.NumOfParams = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Same shape as the Start request, but the return slot is d_ret so the one-byte
        /// Return_Data carries a result back.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_100203
        {

            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_TracerIsRunning;
                MethodID.NumOfParams = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Return_Data is an Int32 here, so Return_Head.Length is 4 instead of 1; s_100205 uses the
        /// same layout for the buffer size.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_100204
        {

            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_TracerGetIndex;
                MethodID.NumOfParams = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_100205
        {

            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_TracerGetBuffSize;
                MethodID.NumOfParams = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_100206
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData i_Head;
            public Int32 i_Data;
            public InterfaceConfig.sParData Time_Head;
            public Int32 Time_Data;
            public InterfaceConfig.sParData Name_Head;
            /// <summary>
            /// Inline block of 512 UTF-16 characters; Name_Head.Length of 1024 matches that size in
            /// bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
            public String Name_Data;
            public InterfaceConfig.sParData P1_Head;
            public Double P1_Data;
            public InterfaceConfig.sParData P2_Head;
            public Double P2_Data;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_TracerGetRec;
                // Five parameter slots plus the return slot give 6; Time is 4 bytes, P1 and P2 are
                // 8-byte doubles.
                MethodID.NumOfParams = 6;
                i_Head.Dir = InterfaceConfig.eDataDir.d_in;
                i_Head.Length = 4;
                Time_Head.Dir = InterfaceConfig.eDataDir.d_out;
                Time_Head.Length = 4;
                Name_Head.Dir = InterfaceConfig.eDataDir.d_out;
                Name_Head.Length = 1024;
                P1_Head.Dir = InterfaceConfig.eDataDir.d_out;
                P1_Head.Length = 8;
                P2_Head.Dir = InterfaceConfig.eDataDir.d_out;
                P2_Head.Length = 8;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_100207
        {

            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData param_Head;
            public Int32 param_Data;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_CsharpTrace;
                MethodID.NumOfParams = 2;
                param_Head.Dir = InterfaceConfig.eDataDir.d_in;
                param_Head.Length = 4;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        private static uint M_TracerStart = 100201;

        public static void Start()
        {
            TraceSerialize.s_100201 sMsg = new TraceSerialize.s_100201();
            sMsg.Init();
            // The transfer result is discarded, so a failed Start is silent to the caller; Stop
            // and CsharpTrace behave the same way.
            VELRETORInternal.Interface.TransferData(ref sMsg);
            return;
        }
        private static uint M_TracerStop = 100202;

        public static void Stop()
        {
            TraceSerialize.s_100202 sMsg = new TraceSerialize.s_100202();
            sMsg.Init();
            VELRETORInternal.Interface.TransferData(ref sMsg);
            return;
        }

        private static uint M_TracerIsRunning = 100203;

        public static Byte IsRunning()
        {
            TraceSerialize.s_100203 sMsg = new TraceSerialize.s_100203();
            sMsg.Init();
            // Returns 0 on a failed transfer, which is indistinguishable from the remote side
            // reporting 0.
            if (!VELRETORInternal.Interface.TransferData(ref sMsg))
                return (0);											//Errorcode
            else {
                return (sMsg.Return_Data);								//Successcode / Errorcode
            }
        }
        private static uint M_TracerGetIndex = 100204;

        public static Int32 GetIndex()
        {
            TraceSerialize.s_100204 sMsg = new TraceSerialize.s_100204();
            sMsg.Init();
            // A failed transfer returns 0 here too, which a caller cannot tell from a real index
            // of 0.
            if (!VELRETORInternal.Interface.TransferData(ref sMsg))
                return (0);											//Errorcode
            else {
                return (sMsg.Return_Data);								//Successcode / Errorcode
            }
        }
        private static uint M_TracerGetBuffSize = 100205;

        public static Int32 GetBuffSize()
        {
            TraceSerialize.s_100205 sMsg = new TraceSerialize.s_100205();
            sMsg.Init();
            // GetBuffSize returns 0 on failure, so callers dividing by or looping up to this size
            // must handle 0.
            if (!VELRETORInternal.Interface.TransferData(ref sMsg))
                return (0);											//Errorcode
            else {
                return (sMsg.Return_Data);								//Successcode / Errorcode
            }
        }
        private static uint M_TracerGetRec = 100206;

        /// <summary>
        /// Only i, Time, P1 and P2 are sent; Name is not sent and is filled from the reply, and all
        /// four ref arguments are left unchanged when the transfer fails.
        /// </summary>
        public static Byte GetRec(Int32 i, ref Int32 Time, ref String Name, ref Double P1, ref Double P2)
        {
            TraceSerialize.s_100206 sMsg = new TraceSerialize.s_100206();
            sMsg.Init();
            sMsg.i_Data = i;
            // The current Time, P1 and P2 values travel in the request as well, and are replaced
            // by the reply's values on success.
            sMsg.Time_Data = Time;
            sMsg.P1_Data = P1;
            sMsg.P2_Data = P2;
            if (!VELRETORInternal.Interface.TransferData(ref sMsg))
                return (0);											//Errorcode
            else {
                Time = sMsg.Time_Data;
                // Name receives whatever string the reply marshalled into the 512-character block,
                // at most that length.
                Name = sMsg.Name_Data;
                P1 = sMsg.P1_Data;
                P2 = sMsg.P2_Data;
                return (sMsg.Return_Data);								//Successcode / Errorcode
            }
        }
        private static uint M_CsharpTrace = 100207;

        public static void CsharpTrace(Int32 param)
        {
            TraceSerialize.s_100207 sMsg = new TraceSerialize.s_100207();
            sMsg.Init();
            // param is sent as a 4-byte Int32 as the only argument; nothing comes back to the
            // caller.
            sMsg.param_Data = param;
            VELRETORInternal.Interface.TransferData(ref sMsg);
            return;
        }
    }
}
