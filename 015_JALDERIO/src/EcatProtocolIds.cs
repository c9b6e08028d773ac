namespace JALDERIO
{
    // Numbers of the mailbox protocols and of the probe slaves' objects that Slave names.

    /// <summary>SoE op codes of a mailbox header that an error report shows (Notification: ETG.1000.6; Emergency: taken free).</summary>
    public enum opCode : byte { Notification = 0x05, Emergency = 0x07 }

    /// <summary>CoE SDO information services (ETG.1000.6).</summary>
    public enum coeServices : byte { SDOInformationGetODListReq = 0x01, SDOInformationGetODReq = 0x03, SDOInformationGetEDReq = 0x05 }

    /// <summary>Sub-indexes of the probe's input objects (the numbers of Slave's comments).</summary>
    public enum PRB_IS_SI { TN = 1, POSX = 2, POSY = 3, POSZ = 4, InImpulse = 5, InDelay = 6, StateMask = 7, TNStateMask = 9 }

    /// <summary>Sub-indexes of the probe's trigger objects (the numbers of Slave's comments).</summary>
    public enum PRB_PIT_SI { InImpulse = 13, InDelay = 14, StateMask = 15 }

    /// <summary>Product codes of the part's own slaves (the number is not named by the callers: taken free).</summary>
    public static class JaldeRio
    {
        public enum objectIdentification : uint { PowerMeasure4All = 0x0004 }
    }

    /// <summary>Service and op code of an SoE write request in a mailbox header (ETG.1000.6: op code 3 = write request).</summary>
    public static class MBoxSoE
    {
        public enum ServiceChannel : byte { Parameter_Write_Request = 0 }
        public enum OpCodes : byte { Parameter_Write = 0x03 }
    }

    /// <summary>Index of the EtherCAT bit in AlnoTo.Common.State.NCAccessProtect (12, as the other callers write it).</summary>
    public enum NctOnlineParam { ECAT = 12 }

    /// <summary>DC settings byte of the kernel: DC synchronisation used.</summary>
    public enum DcSyncUsed { SYNC_USED = 1 }

    /// <summary>Result of a start-up copy in the kernel (0 = done).</summary>
    public enum ResultCoE : byte { OK = 0 }

    /// <summary>Result of an import (0 = no error).</summary>
    public enum RESULT { E_NOERROR = 0 }

    /// <summary>ExtraFlag of an SoE write that also goes into the start-up list: the transition it runs in
    /// (ExtraFlag bits 1-4, see ExtraFlags): parameters are written from PreOp to SafeOp.</summary>
    public enum eSoEFrameExtraFlag : byte
    {
        ObjectWrite = ExtraFlags.PS,
        ErrorCodeAndObjectWrite = ExtraFlags.PS,
        ErrorCodeAndObjectReadWrite = ExtraFlags.PS
    }
}
