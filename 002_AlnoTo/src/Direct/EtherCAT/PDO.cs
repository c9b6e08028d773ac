using System;

namespace AlnoTo.Direct.EtherCAT
{
    #region Public

    #region Class PDO
    public class PDO
    {
        public static void SetSlaveSmData(int slid, int smid, ref byte[] data, int offset, int len)
        {
            PDOSerialize.SetSlaveSmData(slid, smid, ref data, offset, len);
        }
        public static void GetSlaveSmData(int slid, int smid, ref byte[] data, int offset, int len)
        {
            PDOSerialize.GetSlaveSmData(slid, smid, ref data, offset, len);
        }
    }
    #endregion

    #endregion

    #region Internal

    #region Class PDODLL


    class PDODLL
    {
        [System.Runtime.InteropServices.DllImport("NCTrtlib.dll", EntryPoint = "ECatSlaveSmData", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern void SetSlaveSmData(int slid, int smid, IntPtr data, int offset, int len);
        [System.Runtime.InteropServices.DllImport("NCTrtlib.dll", EntryPoint = "ECatGetSlaveSmData", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern void GetSlaveSmData(int slid, int smid, IntPtr data, int offset, int len);

    }
    #endregion

    #region Class PDOSerialize
    class PDOSerialize
    {
        /// <summary>
        /// SetSmData
        /// Description: Non real-time task to set the actual slaves outputs data Method is not working when task is witten as RT (call from XLL) or 10ms cyclical
        /// All slave SmData are assigned to start at bytenumber 0 in the NC-cycleframe.
        /// The NC-cycleframe 128 bytes in\out frames are used to swap cyclical data for slaves with 128bytes out and in SmData.
        /// Examples: Frame: [86,85,84,...3,2,1] SmData: [86,85,84] is stored at offset 0.
        /// SmData: [127,...3,2,1] is chopped.
        /// </summary>
        public static void SetSlaveSmData(int slid, int smid, ref byte[] data, int offset, int len)
        {
            s_50501 parameters = new s_50501();
            parameters.Init();
            parameters.slid_Data = slid;
            parameters.smid_Data = smid;
            parameters.data_Data = data;
            parameters.offset_Data = offset;
            parameters.len_Data = len;
            parameters.data_Data = new byte[parameters.data_Head.Length];
            Buffer.BlockCopy(data, 0, parameters.data_Data, 0, data.Length);
            VELRETORInternal.Interface.TransferData(ref parameters);
        }

        /// <summary>
        /// GetSmData
        /// Description: Non real-time task to get the actual slaves data Method is not working when task is witten as RT (call from XLL) or 10ms cyclical
        /// All slave SmData are assigned to start at bytenumber 0 in the NC-cycleframe.
        /// The NC-cycleframe 128 bytes in\out frames are used to swap cyclical data for slaves with 128bytes out and in SmData.
        /// Examples: Frame: [86,85,84,...3,2,1] SmData: [86,85,84] is stored at offset 0.
        /// SmData: [127,...3,2,1] is chopped.
        /// </summary>
        public static void GetSlaveSmData(int slid, int smid, ref byte[] data, int offset, int len)
        {
            s_50502 parameters = new s_50502();
            parameters.Init();
            parameters.slid_Data = slid;
            parameters.smid_Data = smid;
            parameters.offset_Data = offset;
            parameters.len_Data = len;
            parameters.data_Data = new byte[parameters.data_Head.Length];
            if(VELRETORInternal.Interface.TransferData(ref parameters))
            {
                if (parameters.data_Head.Length > data.Length)
                {
                    Buffer.BlockCopy(parameters.data_Data, 0, data, 0, data.Length);
                }
                else
                {
                    data = parameters.data_Data;
                }
            }
        }

        #region s_50501
        private static uint M_ECatSlaveSmData = 50501;
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        struct s_50501
        {
            //[InterfaceConfig.eDataDir.d_in, 4; InterfaceConfig.eDataDir.d_in, 4; InterfaceConfig.eDataDir.d_in, 0x3E8; InterfaceConfig.eDataDir.d_in, 4; InterfaceConfig.eDataDir.d_in, 4; InterfaceConfig.eDataDir.d_void, 1]
            //[int, int, array[0x3E8] of BYTE, int, int
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData slid_Head;
            public int slid_Data;
            public InterfaceConfig.sParData smid_Head;
            public int smid_Data;
            public InterfaceConfig.sParData data_Head;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 0x3E8)]
            public byte[] data_Data;
            public InterfaceConfig.sParData offset_Head;
            public int offset_Data;
            public InterfaceConfig.sParData len_Head;
            public int len_Data;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_ECatSlaveSmData;
                MethodID.NumOfParams = 6;
                slid_Head.Dir = InterfaceConfig.eDataDir.d_in;
                slid_Head.Length = 4;
                smid_Head.Dir = InterfaceConfig.eDataDir.d_in;
                smid_Head.Length = 4;
                data_Head.Dir = InterfaceConfig.eDataDir.d_in;
                data_Head.Length = 0x3E8;
                offset_Head.Dir = InterfaceConfig.eDataDir.d_in;
                offset_Head.Length = 4;
                len_Head.Dir = InterfaceConfig.eDataDir.d_in;
                len_Head.Length = 4;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }
        #endregion

        #region s_50502
        private static uint M_ECatGetSlaveSmData = 50502;
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        struct s_50502
        {
            //[InterfaceConfig.eDataDir.d_in, 4; InterfaceConfig.eDataDir.d_in, 4; InterfaceConfig.eDataDir.d_in, 0x3E8; InterfaceConfig.eDataDir.d_in, 4; InterfaceConfig.eDataDir.d_in, 4; InterfaceConfig.eDataDir.d_void, 1]
            //[int, int, array[0x3E8] of BYTE, int, int
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData slid_Head;
            public int slid_Data;
            public InterfaceConfig.sParData smid_Head;
            public int smid_Data;
            public InterfaceConfig.sParData data_Head;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 0x3E8)]
            public byte[] data_Data;
            public InterfaceConfig.sParData offset_Head;
            public int offset_Data;
            public InterfaceConfig.sParData len_Head;
            public int len_Data;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_ECatGetSlaveSmData;
                MethodID.NumOfParams = 6;
                slid_Head.Dir = InterfaceConfig.eDataDir.d_in;
                slid_Head.Length = 4;
                smid_Head.Dir = InterfaceConfig.eDataDir.d_in;
                smid_Head.Length = 4;
                data_Head.Dir = InterfaceConfig.eDataDir.d_out;
                data_Head.Length = 0x3E8;
                offset_Head.Dir = InterfaceConfig.eDataDir.d_in;
                offset_Head.Length = 4;
                len_Head.Dir = InterfaceConfig.eDataDir.d_in;
                len_Head.Length = 4;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }
        #endregion
        
    }
    #endregion

    #endregion
}
