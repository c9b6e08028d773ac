namespace CalvoLio
{
    // The message types that the compensation tables pass to CMessages.SetMsgFromCSharp: the same
    // messages (group 9, numbers 63..68) go out from GroupElements with the plain type 3 (alarm).
    static class MessageProcIndex { public const int Parameter = 3; }

    static class NCMessageType { public const int Err = 3; }
}
