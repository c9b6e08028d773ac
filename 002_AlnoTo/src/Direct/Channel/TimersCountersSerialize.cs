/*
 * Sends timer and counter requests as self-describing structs, through Interface.TransferData or,
 * for the channel counters, TransferStatusData. Each struct starts with a method header whose
 * NumOfParams counts the parameters including the return. Every parameter is preceded by an
 * sParData header giving its direction (in, out or return) and its byte length. Init stamps those
 * headers and presets the return; the public method fills the inputs, copies ref outputs in,
 * transfers, and copies outputs back only on success. On a failed transfer, GetChCounters returns
 * 0, SetTodayPartsNrm returns false, and the others return -1.
 */
using System;
using System.Runtime.InteropServices;

using VELRETORInternal;

namespace AlnoTo.Direct.Channel
{
    class TimersCountersSerialize
    {
        # region
        /// <summary>
        /// Request number written into the method header by Init; the struct name repeats it.
        /// </summary>
        private static UInt32 M_GetChCounters = 70701;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_70701
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData ChNr_Head;
            public int ChNr_Data;
            public InterfaceConfig.sParData p_Head;
            public TimersCounters.sTimersCounters p_Data;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetChCounters;
                // Three parameters: the channel number, the counter struct and the return.
                MethodID.NumOfParams = 3;

                ChNr_Head.Dir = InterfaceConfig.eDataDir.d_in;
                // Length 4 is the size of the int channel number.
                ChNr_Head.Length = 4;

                p_Head.Dir = InterfaceConfig.eDataDir.d_out;
                // The counter struct is marked as output, with a declared length of 40 bytes.
                p_Head.Length = 40;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                // One byte, matching the byte return field.
                Return_Head.Length = 1;

                Return_Data = 0;
            }
        };

        public static byte GetChCounters(int ChNr, ref TimersCounters.sTimersCounters p)
        {
            s_70701 oBuf = new s_70701();

            oBuf.Init();

            oBuf.ChNr_Data = ChNr;
            // The caller's struct is copied in first, even though it is marked as output.
            oBuf.p_Data = p;
            // Uses TransferStatusData, unlike the other calls in this class.
            if (!Interface.TransferStatusData<s_70701>(ref oBuf))
            {
                return 0;
            }
            // Copied back only after a successful transfer; on failure p keeps the caller's
            // values.
            p = oBuf.p_Data;

            return oBuf.Return_Data;
        }
        # endregion

        # region

        private static UInt32 M_SetTodayPartsNrm = 70702;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_70702
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData ch_Head;
            public int ch_Data;
            public InterfaceConfig.sParData today_Head;
            public uint today_Data;
            public InterfaceConfig.sParData Return_Head;
            /// <summary>
            /// Marshaled as one byte so it matches the return header's length of 1.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_SetTodayPartsNrm;
                MethodID.NumOfParams = 3;

                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;

                today_Head.Dir = InterfaceConfig.eDataDir.d_in;
                today_Head.Length = 4;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;

                Return_Data = false;
            }
        };

        public static bool SetTodayPartsNrm( int ChNr, uint number)
        {
            s_70702 oBuf = new s_70702();

            oBuf.Init();

            oBuf.ch_Data = ChNr;
            oBuf.today_Data = number;

            // A failed transfer returns false, which cannot be told apart from a false reply.
            if (!Interface.TransferData<s_70702>(ref oBuf))
            {
                return false;
            }

            return oBuf.Return_Data;
        }
        # endregion

        # region
        private static UInt32 M_GetTimersMainSub = 70710;
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_70710
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData ch_Head;
            public int ch;
            public InterfaceConfig.sParData timers_Head;
            public TimersCounters.sTimersMainSub timers;
            public InterfaceConfig.sParData index_Head;
            public int index;
            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            public void Init()
            {
                this.MethodID.MethodID = M_GetTimersMainSub;
                // Four parameters: channel, timers, index and the return.
                this.MethodID.NumOfParams = 4;

                this.ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.ch_Head.Length = 4;

                this.timers_Head.Dir = InterfaceConfig.eDataDir.d_out;
                this.timers_Head.Length = 36;

                // index is marked as output only, yet the caller's value is still copied into the
                // struct before the transfer.
                this.index_Head.Dir = InterfaceConfig.eDataDir.d_out;
                this.index_Head.Length = 4;

                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 4;

                // The -1 preset stays if no return value is written back.
                this.Return_Data = -1;
            }
        }

        public static int GetTimersMainSub(int ch, ref TimersCounters.sTimersMainSub timers, ref int index)
        {
            s_70710 oBuf = new s_70710();

            oBuf.Init();

            oBuf.ch = ch;
            oBuf.timers = timers;
            oBuf.index = index;

            if (!Interface.TransferData<s_70710>(ref oBuf))
            {
                // -1 on a failed transfer; TimersCounters turns any result at or below zero into
                // false.
                return -1;
            }

            timers = oBuf.timers;
            // Both outputs are written back together, and only after success.
            index = oBuf.index;

            return oBuf.Return_Data;
        }
        # endregion
        # region
        private static UInt32 M_ClearTimerPuff = 70711;
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_70711
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData ch_Head;
            public int ch;
            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            public void Init()
            {
                this.MethodID.MethodID = M_ClearTimerPuff;
                // Two parameters: the channel and the return; nothing except the return comes
                // back.
                this.MethodID.NumOfParams = 2;

                this.ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.ch_Head.Length = 4;

                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 4;

                this.Return_Data = -1;
            }
        }

        public static int ClearTimerPuff(int ch)
        {
            s_70711 oBuf = new s_70711();

            oBuf.Init();

            oBuf.ch = ch;
          
            if (!Interface.TransferData<s_70711>(ref oBuf))
            {
                // On failure -1 is returned, which TimersCounters.ClearTimerPuff reports as false.
                return -1;
            }


            return oBuf.Return_Data;
        }
        # endregion
        # region
        private static UInt32 M_GetTimerPuffDistance = 70712;
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_70712
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData ch_Head;
            public int ch;
            public InterfaceConfig.sParData dist_Head;
            public int dist;
            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            public void Init()
            {
                this.MethodID.MethodID = M_GetTimerPuffDistance;
                // Three parameters: channel, the distance output and the return.
                this.MethodID.NumOfParams = 3;

                this.ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.ch_Head.Length = 4;

                this.dist_Head.Dir = InterfaceConfig.eDataDir.d_out;
                this.dist_Head.Length = 4;

                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 4;

                this.Return_Data = -1;
            }
        }

        public static int GetTimerPuffDistance(int ch, ref int dist)
        {
            s_70712 oBuf = new s_70712();

            oBuf.Init();

            oBuf.ch = ch;
            // The caller's distance is sent in and is replaced by the reply only after a
            // successful transfer.
            oBuf.dist = dist;

            if (!Interface.TransferData<s_70712>(ref oBuf))
            {
                return -1;
            }

            dist = oBuf.dist;
            return oBuf.Return_Data;
        }
        # endregion
    }
}
