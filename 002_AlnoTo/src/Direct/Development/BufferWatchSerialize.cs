/*
 * Turns three channel-buffer calls into fixed-layout request structs and sends each through
 * VELRETORInternal.Interface.TransferData, passing the struct by ref so results come back in the
 * same fields. Every public method follows one order: create the struct, call Init to fill the
 * method ID and parameter headers, copy the arguments into the _Data fields, transfer, and copy
 * back only if the transfer reported success. The method IDs live in private static fields that
 * the nested Init methods read.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

// serialize of development EtherCAT to RPC interface

namespace AlnoTo.Direct.Development
{
    class BufferWatchSerialize
    {
        /// <summary>
        /// PufferWatch
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_100101
        {

            /// <summary>
            /// Field order defines the marshalled layout, so reordering or inserting fields changes
            /// what the receiving side reads.
            /// </summary>
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData popIndex_Head;
            public Int32 popIndex_Data;
            public InterfaceConfig.sParData pushIndex_Head;
            public Int32 pushIndex_Data;
            public InterfaceConfig.sParData ChannelNumb_Head;
            public Int32 ChannelNumb_Data;
            public InterfaceConfig.sParData Block_Head;
            /// <summary>
            /// ByValTStr with CharSet.Unicode makes this an inline block of 32000 UTF-16 characters
            /// inside the struct, not a pointer.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32000)]
            public String Block_Data;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;
            /// <summary>
            /// NumOfParams counts every header slot including the return, here four parameters plus
            /// Return gives 5; each Length is the byte size of the matching value, 4 for an Int32.
            /// </summary>
            public void Init()
            {
                MethodID.MethodID = M_PufferWatch;
                MethodID.NumOfParams = 5;
                popIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                popIndex_Head.Length = 4;
                pushIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                pushIndex_Head.Length = 4;
                ChannelNumb_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ChannelNumb_Head.Length = 4;
                Block_Head.Dir = InterfaceConfig.eDataDir.d_in;
                Block_Head.Length = 1024;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// PufferWatchOnTheFly
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_100102
        {

            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData iChecked_Head;
            public byte iChecked_Data;
            public InterfaceConfig.sParData ChannelNumb_Head;
            public Int32 ChannelNumb_Data;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_PufferWatchOnTheFly;
                MethodID.NumOfParams = 3;
                iChecked_Head.Dir = InterfaceConfig.eDataDir.d_in;
                iChecked_Head.Length = 4;
                ChannelNumb_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ChannelNumb_Head.Length = 4;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// GetChannelFields
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_100103
        {

            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData ch_Head;
            public Int32 ch_Data;
            public InterfaceConfig.sParData data_Head;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32000)]
            public String data_Data;
            public InterfaceConfig.sParData iBuffLength_Head;
            public Int32 iBuffLength_Data;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_GetChannelFields;
                MethodID.NumOfParams = 4;
                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;
                data_Head.Dir = InterfaceConfig.eDataDir.d_in;
                data_Head.Length = 1024;
                iBuffLength_Head.Dir = InterfaceConfig.eDataDir.d_in;
                iBuffLength_Head.Length = 4;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        private static uint M_PufferWatch = 100101;

        /// <summary>
        /// On a failed transfer the method returns without touching any ref argument, so callers
        /// cannot tell failure from a call that changed nothing.
        /// </summary>
        public static void Watch(ref Int32 popIndex, ref Int32 pushIndex, ref Int32 ChannelNumb, ref IntPtr Block)
        {
            BufferWatchSerialize.s_100101 sMsg = new BufferWatchSerialize.s_100101();
            sMsg.Init();
            // Only the three indexes go out; Block_Data is not filled here and is read back after
            // the transfer.
            sMsg.popIndex_Data = popIndex;
            sMsg.pushIndex_Data = pushIndex;
            sMsg.ChannelNumb_Data = ChannelNumb;

            if (!VELRETORInternal.Interface.TransferData(ref sMsg))
                return;

            popIndex = sMsg.popIndex_Data;
            pushIndex = sMsg.pushIndex_Data;
            ChannelNumb = sMsg.ChannelNumb_Data;

            // StringToBSTR allocates unmanaged memory on each successful call; the caller owns the
            // returned pointer, and any earlier value in Block is overwritten, not freed.
            Block = Marshal.StringToBSTR(sMsg.Block_Data);
            return;
        }
        private static uint M_PufferWatchOnTheFly = 100102;

        public static byte WatchOnTheFly(byte iChecked, ref Int32 ChannelNumb)
        {
            BufferWatchSerialize.s_100102 sMsg = new BufferWatchSerialize.s_100102();
            sMsg.Init();
            sMsg.iChecked_Data = iChecked;
            sMsg.ChannelNumb_Data = ChannelNumb;

            // A failed transfer yields 0 and leaves ChannelNumb as it was; otherwise the remote
            // Return_Data is passed through, so a remote 0 looks the same as a failure.
            if (!VELRETORInternal.Interface.TransferData(ref sMsg))
                return (0);											//Errorcode
            else {
                ChannelNumb = sMsg.ChannelNumb_Data;
                return (sMsg.Return_Data);								//Successcode / Errorcode
            }
        }
        private static uint M_GetChannelFields = 100103;

        /// <summary>
        /// iBuffLength is both sent to the remote side and used locally as the byte limit when
        /// copying the returned text into the caller's buffer at data.
        /// </summary>
        public static byte GetChannelFields(Int32 ch, ref IntPtr data, Int32 iBuffLength)
        {
            BufferWatchSerialize.s_100103 sMsg = new BufferWatchSerialize.s_100103();
            sMsg.Init();
            sMsg.ch_Data = ch;
            // data_Data starts empty, so nothing from the caller's buffer is sent; only the reply
            // fills it.
            sMsg.data_Data = String.Empty;
            sMsg.iBuffLength_Data = iBuffLength;
            if (!VELRETORInternal.Interface.TransferData(ref sMsg))
                return (0);											//Errorcode
            else {
                // The reply is encoded as UTF-16 with no terminator; a null string becomes an
                // empty array, and then zero bytes are copied.
                byte[] dataBytes = System.Text.Encoding.Unicode.GetBytes(sMsg.data_Data ?? String.Empty);
                // Copies at most iBuffLength bytes: a 5-character reply gives 10 bytes, and with
                // iBuffLength 6 only the first 3 characters reach data; data must point to at
                // least that many writable bytes.
                Marshal.Copy(dataBytes, 0, data, System.Math.Min(dataBytes.Length, iBuffLength));
                return (sMsg.Return_Data);								//Successcode / Errorcode
            }
        }
    }
}
