namespace AlnoTo.Direct.Parameters
{
    /// <summary>
    /// Ids of the kernel parameters that Parameters.Params reads (Direct.Parameters.Params.GetInt64/GetDouble/GetString).
    /// The kernel's numbering of these ids is not known here: they are numbered in order, from 9001, above the numbers
    /// of the panel's parameter groups (N0000..N5000), so that none reads or writes a parameter of the panel.
    /// </summary>
    public enum ePrmId : uint
    {
        AxParFunction = 9001,
        ChParAdditionalAx1Num = 9002,
        ChParAdditionalAx2Num = 9003,
        ChParFinishingCh = 9004,
        ChParFinishingInch = 9005,
        ChParJogAx1 = 9006,
        ChParJogAx2 = 9007,
        ChParJogAx3 = 9008,
        ChParKinematicChain = 9009,
        ChParRobotAxisBaseX = 9010,
        ChParRobotAxisBaseY = 9011,
        ChParRobotAxisBaseZ = 9012,
        ChParRobotAxisRotationA = 9013,
        ChParRobotAxisRotationB = 9014,
        ChParRobotAxisRotationC = 9015,
        ChParRobotType = 9016,
        m_dMacAxisInPositionWidth = 9017,
        m_dMacSpindleInPositionWidth = 9018,
        m_i32MacSpindleSettingTime = 9019,
        m_iMacChannelIncremental = 9020,
        m_iMacSpindleDriveIndex = 9021,
        m_iMacSpindleDriveType = 9022,
        m_iMacSpindleEncoderIndex = 9023,
        m_iMacSpindleName = 9024,
        m_iMacSpindleName2 = 9025,
        m_iMacSpindleNameLetter0 = 9026,
        m_iMacSpindleNameLetter1 = 9027,
        m_iMacSpindleNameLetter2 = 9028,
        m_iMacSpindleType = 9029,
        m_sMacChInfoName = 9030,
        m_uGenLathToolCtrl = 9031,
        m_uMacAxisChannelFilter = 9032,
        m_uMacAxisDrivePositionDrivePositionConverterIndex = 9033,
        m_uMacAxisDrivePositionDrivePositionConverterType = 9034,
        m_uMacAxisFunction = 9035,
        m_uMacAxisPositionEncoderIndex = 9036,
        m_uMacAxisPositionEncoderType = 9037,
        m_uMacChannelFilter = 9038,
        m_uMacChannelInterpolationRatio = 9039,
        PrmMachType = 9040, // the machine type's short name (a string); the kernel's number is not known: the next free id
    }
}
