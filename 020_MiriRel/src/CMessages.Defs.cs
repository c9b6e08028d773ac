namespace MiriRel
{
    // The names that the callers of CMessages.SetMsgFromCSharp(T, Gr, Nr, Ind, Ch, P, Pd, Ps) pass for its numbers.
    // T is the message type (AlnoTo tMsgT: 0 warning/info, 3 alarm), Gr the group (9: HMI/system messages),
    // Nr the message number within the group. Values follow the plain numbers that the same callers pass elsewhere.
    // Names passed without a cast are int constants; names always cast by their callers are enums.
    public static partial class CMessages
    {
        /// <summary>Message type of a user status message.</summary>
        public enum MessageTypeDef { UserMessageStatus = 0 }

        /// <summary>Message group of a source.</summary>
        public enum Source { Macro_Check = 6 }

        /// <summary>Message types.</summary>
        public static class msgType
        {
            public const int MessageBoxOk = 0;
            public const int Unrecoverable = 3;
            public const int COMMFAIL = 3;
        }

        /// <summary>Message groups.</summary>
        public enum msgClass { Parameters = 9, System = 9 }

        // EtherCAT (JALDERIO) messages: type 0, group 9, number 166
        public enum enumRefresh { MSGBAR_ALL = 0 }
        public enum enumErrorNumber { MBAPP_ERR = 9 }
        public enum enumMessageCode { ADDITIONAL_MESSAGE = 166 }

        public static class MessageType { public const int MT_JALDERIO = 0; }
        public static class MessageTypesFromCSharp { public const int MT_MSGTYPE_FROM_CSHARP_FUNC2 = 9; }
        public static class MessageTypesFromOzone { public const int MT_MSGTYPE_OK = 166; }

        public static class NCCMD { public const int NCCMD_EVENT = 0; }
        public static class NCTOOL { public const int NCEOL_SWITCH = 9; }

        // Offset messages: type 0, group 9; 123 import, 128 work offset measure, 129 tool offset measure
        public enum COMM_TYPE { NP3DATEN = 0 }
        public enum NP9_COMM_ID { WOFFMPOS = 128, TOFFMPOS = 129 }

        // Tool offset table messages (007), group 9: 0 offset reading error, 123 / 136 copy in the first / second table
        public enum MsgWk { OfsReadingError = 0, Replace = 123, Replace2nd = 136 }

        public static class MessagesIndex { public const int MSG_VRTUAL_INFO = 0; }
        public static class MessagesState { public const int MSG_STATE_OPERATOR = 9; }
        public static class AlarmsIndex { public const int operatorAskExitProgram = 123; }

        /// <summary>
        /// The unsigned form of SetMsgFromCSharp, as some callers write it.
        /// </summary>
        public static int SetMsgFromCSharp(uint MsgT, uint MsgG, uint MsgN, uint MsgI, uint MsgCh, int MsgP, double MsgPd, string MsgPs)
        {
            return SetMsgFromCSharp((int)MsgT, (int)MsgG, (int)MsgN, (int)MsgI, (int)MsgCh, MsgP, MsgPd, MsgPs);
        }
    }

    /// <summary>Message source, as a message group.</summary>
    public enum ESourceType { S_PARAMETER = 9 }

    /// <summary>Message type (AlnoTo tMsgT).</summary>
    public enum EMsgType { Error = 3 }

    /// <summary>Message severity, as a message type (AlnoTo tMsgT).</summary>
    public enum SEVERITY_CODES { ADVICE = 0, ERROR = 3 }

    /// <summary>Message numbers in group 9.</summary>
    public enum EvIndex { ECAT = 166 }
}
