namespace AlnoTo
{
    using System;
    using VELRETORInternal;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Callback class.
    /// This class collects all the available callback for the NC Test interface
    /// </summary>
    public class Callback
    {
        /// <summary>
        /// This define the maximum number of characters for messages
        /// </summary>
        public const int StrSize = 55;

        /// <summary>
        /// Old type, message structure
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
        public struct tMessage
        {
            /// <summary>
            /// Type
            /// </summary>
            public tMsgT T;
            /// <summary>
            /// Source
            /// </summary>
            public int N;
            /// <summary>
            /// Channel
            /// </summary>
            public int Ch;
            /// <summary>
            /// Group
            /// </summary>
            public int Gr;
            /// <summary>
            /// Code
            /// </summary>
            public int Nr;
            /// <summary>
            /// Index
            /// </summary>
            public int Ind;
            /// <summary>
            /// Year
            /// </summary>
            public int Year;
            /// <summary>
            /// Month
            /// </summary>
            public int Month;
            /// <summary>
            /// Day
            /// </summary>
            public int Day;
            /// <summary>
            /// Hour
            /// </summary>
           public int Hour;
            /// <summary>
            /// Minutes
            /// </summary>
            public int Min;
            /// <summary>
            /// Seconds
            /// </summary>
            public int Sec;
            /// <summary>
            /// Milliseconds
            /// </summary>
            public int Ms;
            /// <summary>
            /// Integer value
            /// </summary>
            public int P;
            /// <summary>
            /// Floating point value
            /// </summary>
            public double Pd;
            /// <summary>
            /// String
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = StrSize + 1)]
            public string Ps;
        }

        /// <summary>
        /// Define the message type
        /// </summary>
        public enum tMsgT
        {
            /// <summary>
            /// Message
            /// </summary>
            SetL,
            /// <summary>
            /// Alarm
            /// </summary>
            SetM,
            /// <summary>
            /// Reset of alarm
            /// </summary>
            RstM,
            /// <summary>
            /// Alert
            /// </summary>
            SetA,
            /// <summary>
            /// Reset of alert
            /// </summary>
            RstA
        }

        /// <summary>
        /// Message list change prototype
        /// </summary>
        public delegate void tMessageListChange(Int32 iNumbOfMessages);

        /// <summary>
        /// This registers the NumbOfMessage event handler.
        /// </summary>
        public static void regMessageListChange(tMessageListChange iFunction)
        {
            Interface.RegisterCallback(CallbackInternal.MC_MessageListChange, iFunction);
        }
        
        /// <summary>
        /// This unregisters the NumbOfMessage event handler.
        /// </summary>
        public static void unregMessageListChange(tMessageListChange iFunction)
        {
            Interface.UnregisterCallback(CallbackInternal.MC_MessageListChange, iFunction);
        }

        /// <summary>
        /// Message to screen function prototype
        /// </summary>
        public delegate void tMsgToScreenTest(ref tMessage iMsg);

        /// <summary>
        /// This registers the MsgToScreenTest event handler.
        /// </summary>
        public static void regMsgToScreenTest(tMsgToScreenTest iFunction)
        {
            Interface.RegisterCallback(CallbackInternal.MC_MsgToScreenTest, iFunction);
        }

        /// <summary>
        /// This unregisters the MsgToScreenTest event handler.
        /// </summary>
        public static void unregMsgToScreenTest(tMsgToScreenTest iFunction)
        {
            Interface.UnregisterCallback(CallbackInternal.MC_MsgToScreenTest, iFunction);
        }
    }
}
