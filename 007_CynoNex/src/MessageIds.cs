namespace CynoNex
{
    // The message tree, title, group and number ids that COffset passes to MiriRel.CMessages.SetMsgFromCSharp.
    // Their numbers are not known: tree 0 and group/title 9 are the ones that every other call of the part
    // names as numbers; 902 is the number the part gives its offset-index errors elsewhere; the rest are
    // free numbers of that area.
    public enum MessageType { Welcome = 9 }
    public enum mtnEMessageTree { mtnMessTreeActChan = 0 }
    public enum mtnEMessageTitles { Chan = 9 }
    public enum mtnMessTitleChan { miaOffsetError = 902, miaAssistantBox = 903, miaImportResult = 904 }
    public static class EC_PosOffset { public const int PosOffset_01_ErrorGen = 902; }
    public static class ErrorNumPar { public const int PO_InternalError = 0, PO_RegError = 1; }
}

namespace CynoNex
{
    // The old tool tables' names for the same message arguments: a dialog's message group (9, as above),
    // a message's kind (information, warning, error) and the access kind of a protection message.
    public static class NC_Start { public enum AllDialogs { FToffTurnTable = 9 } }
    public static class MessagesNC { public enum TextType { Information = 0, Warning = 1, Error = 2 } }
    public enum NcMessageGroup { Protections = 9 }
    public enum NCAccess { NC_ACCESS_WRITE = 0, NC_ACCESS_NC = 1 }
}
