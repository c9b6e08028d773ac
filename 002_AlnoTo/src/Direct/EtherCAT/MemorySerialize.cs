using System;

namespace AlnoTo.Direct.EtherCAT
{
    class MemorySerialize
    {
        private static uint M_SetECatMemX = 50401;
        private static uint M_GetECatMemX = 50402;
        private static uint M_RstECatMemX = 50403;

        /// <summary>
        /// SetECatMemX
        /// Description: Method to switch and read/write the EtherCAT slaves EEPROM via SII-Interface. 
        /// Please set a read enable ( ECat.REGISTER.AlAk_Data = 0x01; ) and then write a reset ( ECat.REGISTER.AlAk_Data = 0x01;) before. ECat.REGISTER.AlAk_Data = 0x00;
        /// </summary>
        /// <returns>
        /// QuickStart_SpsCardLib functions with an os-standard return type behave in the following way:
        /// normal usecase: a return value of QS_SUCCESS indicates, that the function call succeeded.
        /// undesired effects: all other return values indicate from a system point of view an unwished system state (driver, interface card or firmware behaves other than predicted)
        /// </returns>
        public static byte SetECatMemX(int sl, int addr, int len, ref byte[] data)
        {
            s_50401 parameters = new s_50401();
            parameters.Init();
            parameters.sl_Data = sl;
            parameters.addr_Data = addr;
            parameters.len_Data = len;
            if (parameters.data_Head.Length > data.Length)
            {
                parameters.data_Data = new byte[parameters.data_Head.Length];
                Buffer.BlockCopy(data, 0, parameters.data_Data, 0, data.Length);
            }
            else
            {
                parameters.data_Data = data;
            }
            if (!VELRETORInternal.Interface.TransferData(ref parameters))
                return 255;
            
            if (parameters.data_Head.Length > data.Length)
            {
                Buffer.BlockCopy(parameters.data_Data, 0, data, 0, data.Length);
            }
            else
            {
                data = parameters.data_Data;
            }
            return parameters.Return_Data;
        }

        /// <summary>
        /// GetECatMemX
        /// Description: Method to switch and read/write the EtherCAT slaves EEPROM via SII-Interface. 
        /// Please set a read enable ( ECat.REGISTER.AlAk_Data = 0x01; ) and then write a reset ( ECat.REGISTER.AlAk_Data = 0x01;) before. ECat.REGISTER.AlAk_Data = 0x00;
        /// </summary>
        /// <returns>
        /// QuickStart_SpsCardLib functions with an os-standard return type behave in the following way:
        /// normal usecase: a return value of QS_SUCCESS indicates, that the function call succeeded.
        /// undesired effects: all other return values indicate from a system point of view an unwished system state (driver, interface card or firmware behaves other than predicted)
        /// </returns>
        public static byte GetECatMemX(int sl, int addr, int len, ref byte[] data)
        {
            s_50402 parameters = new s_50402();
            parameters.Init();
            parameters.sl_Data = sl;
            parameters.addr_Data = addr;
            parameters.len_Data = len;
            if (parameters.data_Head.Length > data.Length)
            {
                parameters.data_Data = new byte[parameters.data_Head.Length];
                Buffer.BlockCopy(data, 0, parameters.data_Data, 0, data.Length);
            }
            else
            {
                parameters.data_Data = data;
            }
            if (!VELRETORInternal.Interface.TransferData(ref parameters))
                return 255;
            if (parameters.data_Head.Length > data.Length)
            {
                Buffer.BlockCopy(parameters.data_Data, 0, data, 0, data.Length);
            }
            else
            {
                data = parameters.data_Data;
            }
            return parameters.Return_Data;
        }

        /// <summary>
        /// RstECatMemX
        /// Description: Method to switch and read/write the EtherCAT slaves EEPROM via SII-Interface. 
        /// Please set a read enable ( ECat.REGISTER.AlAk_Data = 0x01; ) and then write a reset ( ECat.REGISTER.AlAk_Data = 0x01;) before. ECat.REGISTER.AlAk_Data = 0x00;
        /// </summary>
        /// <returns>
        /// QuickStart_SpsCardLib functions with an os-standard return type behave in the following way:
        /// normal usecase: a return value of QS_SUCCESS indicates, that the function call succeeded.
        /// undesired effects: all other return values indicate from a system point of view an unwished system state (driver, interface card or firmware behaves other than predicted)
        /// </returns>
        public static void RstECatMemX()
        {
            s_50403 parameters = new s_50403();
            parameters.Init();
            VELRETORInternal.Interface.TransferData(ref parameters);
        }

        #region s_50401
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private struct s_50401
        {
            //[InterfaceConfig.eDataDir.d_in, 4; InterfaceConfig.eDataDir.d_in, 4; InterfaceConfig.eDataDir.d_in, 4; InterfaceConfig.eDataDir.d_in 50; InterfaceConfig.eDataDir.d_ret, 1]
            //[int, int, int, array[0x32] of BYTE
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData sl_Head;
            public int sl_Data;
            public InterfaceConfig.sParData addr_Head;
            public int addr_Data;
            public InterfaceConfig.sParData len_Head;
            public int len_Data;
            public InterfaceConfig.sParData data_Head;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 0x32)]
            public byte[] data_Data;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_SetECatMemX;
                MethodID.NumOfParams = 5;
                sl_Head.Dir = InterfaceConfig.eDataDir.d_in;
                sl_Head.Length = 4;
                addr_Head.Dir = InterfaceConfig.eDataDir.d_in;
                addr_Head.Length = 4;
                len_Head.Dir = InterfaceConfig.eDataDir.d_in;
                len_Head.Length = 4;
                data_Head.Dir = InterfaceConfig.eDataDir.d_in;
                data_Head.Length = 0x32;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }
        #endregion

        #region s_50402
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private struct s_50402
        {
            //[InterfaceConfig.eDataDir.d_in, 4; InterfaceConfig.eDataDir.d_in, 4; InterfaceConfig.eDataDir.d_in, 4; InterfaceConfig.eDataDir.d_out 50; InterfaceConfig.eDataDir.d_ret, 1]
            //[int, int, int, array[0x32] of BYTE
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData sl_Head;
            public int sl_Data;
            public InterfaceConfig.sParData addr_Head;
            public int addr_Data;
            public InterfaceConfig.sParData len_Head;
            public int len_Data;
            public InterfaceConfig.sParData data_Head;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 0x32)]
            public byte[] data_Data;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_GetECatMemX;
                MethodID.NumOfParams = 5;
                sl_Head.Dir = InterfaceConfig.eDataDir.d_in;
                sl_Head.Length = 4;
                addr_Head.Dir = InterfaceConfig.eDataDir.d_in;
                addr_Head.Length = 4;
                len_Head.Dir = InterfaceConfig.eDataDir.d_in;
                len_Head.Length = 4;
                data_Head.Dir = InterfaceConfig.eDataDir.d_out;
                data_Head.Length = 0x32;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }
        #endregion

        #region s_50403
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private struct s_50403
        {
            //[InterfaceConfig.eDataDir.d_void, 1]
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_RstECatMemX;
                MethodID.NumOfParams = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }
        #endregion
    }
}
