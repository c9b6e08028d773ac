namespace CalvoLio
{
    // The message types that the compensation tables pass to CMessages.SetMsgFromCSharp: the same
    // messages (group 9, numbers 63..68) go out from GroupElements with the plain type 3 (alarm).
    static class MessageProcIndex { public const int Parameter = 3; }

    static class NCMessageType { public const int Err = 3; }
}

namespace CalvoLio
{
    // The parameter screen's messages to the message line (.par import/export done, config file error): type 0,
    // group 9 as the other HMI messages. Their numbers are not known: free numbers of group 9 (after 73).
    enum NCTprog { PAR = 0 }
    enum NCTdisp { MESSAGE_LINE = 9 }
    enum DiMsg { IMPORT_PAR_NC = 74, EXPORT_PAR_NC = 75, OPEN_CFG_ERR = 76 }
}
