/*
 * Sends graphics-channel commands, each an eGrChCmd code with a 64-bit argument, as one serialized
 * request through Interface.TransferData. A failed transfer yields 0, which is also the preset
 * return value.
 */
using System;
using System.Runtime.InteropServices;
using VELRETORInternal;


namespace AlnoTo.Direct.Channel
{
    public static class ProgramTest
    {
        /// <summary>
        /// Sent as the 4-byte Cmd_Data field, so these explicit codes are part of the exchanged
        /// data.
        /// </summary>
        public enum eGrChCmd
        {
            Init = 1,
            Reset = 10,
            Start = 11,
            Stop = 12,
            SgBlk = 20,
            JogFD = 30,
        }

        public static int SetGraphChCmd(eGrChCmd iCmd, long iVal)
        {
            return ProgramTestSerialize.SetGraphChCmd(iCmd, iVal);
        }
    }

    /// <summary>
    /// Фасад сериализации методов трансляции отладчика
    /// </summary>
    public static class ProgramTestSerialize
    {
        public static int SetGraphChCmd(ProgramTest.eGrChCmd iCmd, long iVal)
        {
            s_72001 s72001 = new s_72001();
            s72001.Init();
            s72001.Cmd_Data = iCmd;
            s72001.Value_Data = iVal;

            // Unlike the collision and graphics wrappers, a failed transfer here returns 0 rather
            // than -1.
            if (!Interface.TransferData<s_72001>(ref s72001))
                return 0;

            return s72001.Return_Data;
        }

        private static uint M_SetGraphChCmd = 72001;
        #region s_72001

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_72001
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData Cmd_Head;
            public ProgramTest.eGrChCmd Cmd_Data;

            public InterfaceConfig.sParData Value_Head;
            public Int64 Value_Data;

            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_SetGraphChCmd;
                MethodID.NumOfParams = 3;

                Cmd_Head.Dir = InterfaceConfig.eDataDir.d_in;
                Cmd_Head.Length = 4;

                Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
                // Eight bytes for the Int64 argument, so a long passes through without narrowing.
                Value_Head.Length = 8;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;

                Return_Data = 0;
            }

        };
        #endregion s_72001

    }
}
