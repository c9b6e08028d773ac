namespace WelvoNia
{
    // Numbers under which this part sends its messages (VELRETOREventClass.EventSetMsgFromCSharpFire):
    // the index, group and number that the other parts use for the same lines (12: DXF, group 9,
    // 192/193: file opened/saved, 902: the C# error line).
    internal enum EEventSender { DXF = 12 }
    internal enum EEvent { ERR_INFO = 9 }
    internal enum ECodeErrInfo { Other = 902 }
    internal enum MessageForm { PlcCompilerErrors = 9 }
    internal enum MessageNCT { FileOpened = 192, FileSaved = 193, SpecialMessage = 902 }
}
