using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Common
{
    /// <summary>
    /// Messages, warnings and alarms of the kernel: the list shown on the screen, the messages the HMI
    /// adds to it, and the message log.
    /// </summary>
    public class Messages
    {
        /// <summary>
        /// This define the maximum number of characters for messages
        /// </summary>
        public const int StrSize = 55;

        /// <summary>
        /// Message type, one byte in the message log: 0 warning, 3 alarm, 5 log start, 6 log end
        /// (the values the log readers test). Two names stand for one value where the log readers use both.
        /// </summary>
        public enum tMsgT : byte
        {
            Warning = 0,
            SetWlg = 1,
            Alarm = 3,
            AlarmSet = Alarm,
            MessageStart = 5,
            StartLog = MessageStart,
            MessageReset = 6,
            EndLog = MessageReset,
            MT_INTERNAL = 7
        }

        /// <summary>
        /// Message structure (the newer form of Callback.tMessage, with a priority)
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct tMessage
        {
            public tMsgT T;
            /// <summary>Priority</summary>
            public byte Prior;
            public int Ch;
            public int Gr;
            public int Nr;
            public int Ind;
            public int Year;
            public int Month;
            public int Day;
            public int Hour;
            public int Min;
            public int Sec;
            public int Ms;
            public int P;
            public double Pd;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = StrSize + 1)]
            public string Ps;
            /// <summary>Message number: channel, group, number and index (CMessages' key, 8 digits)</summary>
            public int Code { get { return Ch * 1000000 + Gr * 100000 + Nr * 100 + Ind; } }
        }

        public static int GetNumberOfRtMsg()
        {
            return MessagesSerialize.GetNumberOfRtMsg();
        }

        public static int GetMsgToScreen(int iIndex, ref tMessage oMessage)
        {
            return MessagesSerialize.GetMsgToScreen(iIndex, ref oMessage);
        }

        public static int SetMsgFromCSharp(tMessage iMessage)
        {
            return MessagesSerialize.SetMsgFromCSharp(iMessage);
        }

        public static int SetActMessage(int iIndex, int Ch, int Gr, int Nr, int Ind, byte Cancel)
        {
            return MessagesSerialize.SetActMessage(iIndex, Ch, Gr, Nr, Ind, Cancel);
        }

        public static int GetCurrentLogFile(ref string oName)
        {
            return MessagesSerialize.GetCurrentLogFile(ref oName);
        }

        public static int SetNCMsgboxValue(short Ch, short iIndex, short setval)
        {
            return MessagesSerialize.SetNCMsgboxValue(Ch, iIndex, setval);
        }
    }
}
