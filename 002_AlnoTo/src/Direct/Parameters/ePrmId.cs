namespace AlnoTo.Direct.Parameters
{
    /// <summary>
    /// Ids of the kernel parameters that Parameters.Params reads (Direct.Parameters.Params.GetInt64/GetDouble/GetString).
    /// The kernel's numbering of these ids is not known here: they are numbered in order, from 1.
    /// </summary>
    public enum ePrmId : uint
    {
        AxParFunction = 1,
        ChParAdditionalAx1Num = 2,
        ChParAdditionalAx2Num = 3,
        ChParFinishingCh = 4,
        ChParFinishingInch = 5,
        ChParJogAx1 = 6,
        ChParJogAx2 = 7,
        ChParJogAx3 = 8,
        ChParKinematicChain = 9,
        ChParRobotAxisBaseX = 10,
        ChParRobotAxisBaseY = 11,
        ChParRobotAxisBaseZ = 12,
        ChParRobotAxisRotationA = 13,
        ChParRobotAxisRotationB = 14,
        ChParRobotAxisRotationC = 15,
        ChParRobotType = 16,
        m_dMacAxisInPositionWidth = 17,
        m_dMacSpindleInPositionWidth = 18,
        m_i32MacSpindleSettingTime = 19,
        m_iMacChannelIncremental = 20,
        m_iMacSpindleDriveIndex = 21,
        m_iMacSpindleDriveType = 22,
        m_iMacSpindleEncoderIndex = 23,
        m_iMacSpindleName = 24,
        m_iMacSpindleName2 = 25,
        m_iMacSpindleNameLetter0 = 26,
        m_iMacSpindleNameLetter1 = 27,
        m_iMacSpindleNameLetter2 = 28,
        m_iMacSpindleType = 29,
        m_sMacChInfoName = 30,
        m_uGenLathToolCtrl = 31,
        m_uMacAxisChannelFilter = 32,
        m_uMacAxisDrivePositionDrivePositionConverterIndex = 33,
        m_uMacAxisDrivePositionDrivePositionConverterType = 34,
        m_uMacAxisFunction = 35,
        m_uMacAxisPositionEncoderIndex = 36,
        m_uMacAxisPositionEncoderType = 37,
        m_uMacChannelFilter = 38,
        m_uMacChannelInterpolationRatio = 39,
        PrmMachType = 40, // the machine type's short name (a string); the kernel's number is not known: the next free id
    }
}
