namespace JALDERIO
{
    // Group and number of the messages this part sends through MiriRel.CMessages.SetMsgFromCSharp
    // (group 9 is the group of the C# messages, as in MiriRel; the numbers in it are taken free).

    /// <summary>Message group of the part's messages.</summary>
    public enum KMessInterface { ICMessages = 9 }

    /// <summary>Message group of the EtherCAT window's messages.</summary>
    public enum MainWindowWatNr { ecat = 9 }

    /// <summary>Message number of the device swap check.</summary>
    public static class iFuncKey { public const int DeviceSwapCheck = 150; }
}
