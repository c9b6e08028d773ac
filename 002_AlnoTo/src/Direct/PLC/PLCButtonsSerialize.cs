// Method ids 30101..30102 are not known from the kernel: they are free ids in the numbering of the
// PLC area (302xx registers, 303xx PLC states).
using System;
using System.Runtime.InteropServices;
using static AlnoTo.InterfaceConfig;

namespace AlnoTo.Direct.PLC {
    /// <summary>
    /// This class execute the call to server for serialize functions of the PLC buttons
    /// </summary>
    internal static class PLCButtonsSerialize {
        const UInt32 M_PlcSetMsg = 30101,
                     M_PlcGetMsg = 30102;

        public static int PlcSetMsg(uint val, uint index) {
            s_30101_30102 b = new s_30101_30102();
            b.Init(M_PlcSetMsg, eDataDir.d_in);
            b.val_Data = val;
            b.index_Data = index;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return -1;
            return b.Return_Data;
        }

        public static int PlcGetMsg(ref uint val, uint index) {
            s_30101_30102 b = new s_30101_30102();
            b.Init(M_PlcGetMsg, eDataDir.d_out);
            b.index_Data = index;
            if (!VELRETORInternal.Interface.TransferData(ref b)) return -1;
            val = b.val_Data;
            return b.Return_Data;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_30101_30102 {
            public sBuffData MethodID;
            public sParData val_Head;
            public UInt32 val_Data;
            public sParData index_Head;
            public UInt32 index_Data;
            public sParData Return_Head;
            public Int32 Return_Data;
            public void Init(UInt32 iMethod, eDataDir iValDir) {
                MethodID.MethodID = iMethod;
                MethodID.NumOfParams = 3;
                val_Head.Dir = iValDir;
                val_Head.Length = sizeof(UInt32);
                index_Head.Dir = eDataDir.d_in;
                index_Head.Length = sizeof(UInt32);
                Return_Head.Dir = eDataDir.d_ret;
                Return_Head.Length = sizeof(Int32);
                Return_Data = -1;
            }
        }
    }
}
