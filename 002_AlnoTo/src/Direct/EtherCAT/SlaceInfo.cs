#define LOG_FUNC
using System;
#region Public
namespace AlnoTo.Direct.EtherCAT
{
    /// <summary>
    /// Class SlaveInfo
    /// Description: Methode class to give back informations about the EtherCAT slaves
    /// </summary>
    public class SlaveInfo
    {
        /// <summary>
        /// [Flags]
        /// Description: Configuration Flags
        /// </summary>
        [Flags]
        public enum InfoConfig : ushort
        {
            Configured = 0x0020,
            PDOConfig = 0x0040,
            PDOAssign = 0x0080,
        }

        #region Enumerations
        public enum SlData : ushort
        {
            DLStatus = 0,
            ALStatus = 1,
            CRCError = 2,
            LinkError = 3,
            SmWdError = 4,
            Connected = 5,
            ALStatusCode = 6,
            InitCmdState = 7,
            InitCmdNumbers = 8,
            MBErrorCounter = 9,
            SoEChnCount = 10,
            TimeOuts = 11,
            DcSettings = 12,
            DcDebug = 13,
            ErrorCounters = 14,
            EcatPortDesc = 15,
            // the EtherCAT screens' data (015; the kernel's ids are not known: free ones): the device control byte
            // (bit 0 = slave disabled), the option byte of portion 1, the slave's ESC memory
            DeviceControl = 16, Portion1OptionCfg = 17, EscMemory = 18,
        }
        #endregion

        #region Structures
        public struct sSlaveInfo
        {
            public UInt32 vendorId;		// Vendor Id from ETG.1020 subindex 0x01 (See CoE Object Description Specification)
            public UInt32 prodCode;		// Product Code from ETG.1020 subindex 0x02 (See CoE Object Description Specification) 
            public UInt32 revNum;		// Revision number from ETG.1020 subindex 0x03 (See CoE Object Description Specification)
            public UInt32 serNum;		// Serial number from ETG.1020 subindex 0x04 (See CoE Object Description Specification)
            public UInt16 mailProt;		// Supported mailbox protocol
            public InfoConfig Config;
            public Int32 FileSlPos;	    // Position in EtherCAT-Bus from Xml File
            public UInt16 EcatAddress;	// EtherCAT-Address
            public Int32 SoEChannel;	// SoE Channel
            public Byte FMMUNum;		// FMMU Number
            public Byte SMNum;			// SM Number
        }
        #endregion

        #region Methods
        public static Byte GetSlave(ref sSlaveInfo tslDes, int i)
        {
            return SlaveInfoSerialize.GetSlave(ref tslDes, i);
        }

        public static Byte GetDriveData(int drvidx, int message, ref float data)
        {
            return SlaveInfoSerialize.GetDriveData(drvidx, message, ref data);
        }

        public static Byte[] GetDriveData(int drvidx, int[] message, ref float[] data)
        {
            return SlaveInfoSerialize.GetDriveData(drvidx, message, ref data);
        }

        public static Byte GetSlData(ref Byte[] data, int len, int slidx, int dataType)
        {
            return SlaveInfoSerialize.GetSlData(ref data, len, slidx, dataType);
        }
        #endregion
    }
    #endregion

}
#region Internal
namespace AlnoTo.Direct.EtherCAT
{
    class SlaveInfoSerialize
    {
        /// <summary>
        /// GetSlave
        /// Description: Method to get the actual slave configuration.
        /// </summary>
        /// <returns>
        /// QuickStart_SpsCardLib functions with an os-standard return type behave in the following way:
        /// normal usecase: a return value of QS_SUCCESS indicates, that the function call succeeded.
        /// undesired effects: all other return values indicate from a system point of view an unwished system state (driver, interface card or firmware behaves other than predicted)
        /// </returns>
        public static Byte GetSlave(ref SlaveInfo.sSlaveInfo tslDes, int i)
        {
            s_50201 parameters = new s_50201();
            parameters.Init();
            parameters.tslDes_Data = tslDes;
            parameters.i_Data = i;
            if(VELRETORInternal.Interface.TransferData(ref parameters))
            {
                tslDes = parameters.tslDes_Data;
                return parameters.Return_Data;
            }
            return 0;
        }

        /// <summary>
        /// GetDriveData
        /// Description: Method to read a drive value of a slave.
        /// </summary>
        /// <returns>
        /// QuickStart_SpsCardLib functions with an os-standard return type behave in the following way:
        /// normal usecase: a return value of QS_SUCCESS indicates, that the function call succeeded.
        /// undesired effects: all other return values indicate from a system point of view an unwished system state (driver, interface card or firmware behaves other than predicted)
        /// </returns>
        public static Byte GetDriveData(int drvidx, int message, ref float data)
        {
            s_50202 parameters = new s_50202();
            parameters.Init();
            parameters.drvidx_Data = drvidx;
            parameters.message_Data = message;
            parameters.data_Data = data;
            if (VELRETORInternal.Interface.TransferData(ref parameters))
            {
                data = parameters.data_Data;
                return parameters.Return_Data;
            }
            return 0;
        }

        /// <summary>
        /// GetDriveData
        /// Description: Method to read several drive values of a slave.
        /// </summary>
        /// <returns>
        /// QuickStart_SpsCardLib functions with an os-standard return type behave in the following way:
        /// normal usecase: a return value of QS_SUCCESS indicates, that the function call succeeded.
        /// undesired effects: all other return values indicate from a system point of view an unwished system state (driver, interface card or firmware behaves other than predicted)
        /// </returns>
        public static Byte[] GetDriveData(int drvidx, int[] message, ref float[] data)
        {
            s_50202[] parameters = new s_50202[data.Length];
            for (int i = 0; i < data.Length; i++ )
            {
                parameters[i].Init();
                parameters[i].drvidx_Data = drvidx;
                parameters[i].message_Data = message[i];
                parameters[i].data_Data = data[i];
            }
            if (VELRETORInternal.Interface.TransferStatusData(ref parameters))
            {
                Byte[] returnValue = new Byte[data.Length];
                for (int i = 0; i < data.Length; i++)
                {
                    message[i] = parameters[i].message_Data;
                    data[i] = parameters[i].data_Data;
                    returnValue[i] = parameters[i].Return_Data;
                }
                return returnValue;
            }
            return null;
            
        }

        /// <summary>
        /// ECatGetSlData
        /// Description: Non real-time task to answer confirmation- and supervision-events of the last change state tasks.
        /// </summary>
        /// <returns>
        /// QuickStart_SpsCardLib functions with an os-standard return type behave in the following way:
        /// normal usecase: a return value of QS_SUCCESS indicates, that the function call succeeded.
        /// undesired effects: all other return values indicate from a system point of view an unwished system state (driver, interface card or firmware behaves other than predicted)
        /// </returns>
        public static Byte GetSlData(ref Byte[] data, int len, int slidx, int dataType)
        {
            s_50203 parameters = new s_50203();
            parameters.Init();
            if (parameters.data_Head.Length > data.Length)
            {
                parameters.data_Data = new byte[parameters.data_Head.Length];
                Buffer.BlockCopy(data, 0, parameters.data_Data, 0, data.Length);
            }
            else
            {
                parameters.data_Data = data;
            }
            parameters.len_Data = len;
            parameters.slidx_Data = slidx;
            parameters.dataType_Data = dataType;
            if (VELRETORInternal.Interface.TransferData(ref parameters))
            {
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
            return 0;
        }
        #region s_50201
        private static uint M_GetECatSlave = 50201;
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        struct s_50201
        {
            //[InterfaceConfig.eDataDir.d_in, 30; InterfaceConfig.eDataDir.d_in, 4; InterfaceConfig.eDataDir.d_ret, 1]
            //[struct, int
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData tslDes_Head;
            public SlaveInfo.sSlaveInfo tslDes_Data;
            public InterfaceConfig.sParData i_Head;
            public int i_Data;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_GetECatSlave;
                MethodID.NumOfParams = 3;
                tslDes_Head.Dir = InterfaceConfig.eDataDir.d_in;
                tslDes_Head.Length = 30;
                i_Head.Dir = InterfaceConfig.eDataDir.d_in;
                i_Head.Length = 4;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }
        #endregion

        #region s_50202
        private static uint M_GetECatDriveData = 50202;
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        struct s_50202
        {
            //[InterfaceConfig.eDataDir.d_in, 4; InterfaceConfig.eDataDir.d_in, 4; InterfaceConfig.eDataDir.d_in, 4; InterfaceConfig.eDataDir.d_ret, 1]
            //[int, int, int
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData drvidx_Head;
            public int drvidx_Data;
            public InterfaceConfig.sParData message_Head;
            public int message_Data;
            public InterfaceConfig.sParData data_Head;
            public float data_Data;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_GetECatDriveData;
                MethodID.NumOfParams = 4;
                drvidx_Head.Dir = InterfaceConfig.eDataDir.d_in;
                drvidx_Head.Length = 4;
                message_Head.Dir = InterfaceConfig.eDataDir.d_in;
                message_Head.Length = 4;
                data_Head.Dir = InterfaceConfig.eDataDir.d_in;
                data_Head.Length = 4;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }
        #endregion

        #region s_50203
        private static uint M_ECatGetSlData = 50203;
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        struct s_50203
        {
            //[InterfaceConfig.eDataDir.d_in, 0x32; InterfaceConfig.eDataDir.d_in, 4; InterfaceConfig.eDataDir.d_in, 4; InterfaceConfig.eDataDir.d_in, 4; InterfaceConfig.eDataDir.d_ret 1]
            //[array[0x32] of BYTE, int, int, int
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData data_Head;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 0x32)]
            public byte[] data_Data;
            public InterfaceConfig.sParData len_Head;
            public int len_Data;
            public InterfaceConfig.sParData slidx_Head;
            public int slidx_Data;
            public InterfaceConfig.sParData dataType_Head;
            public int dataType_Data;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_ECatGetSlData;
                MethodID.NumOfParams = 5;
                data_Head.Dir = InterfaceConfig.eDataDir.d_in;
                data_Head.Length = 0x32;
                len_Head.Dir = InterfaceConfig.eDataDir.d_in;
                len_Head.Length = 4;
                slidx_Head.Dir = InterfaceConfig.eDataDir.d_in;
                slidx_Head.Length = 4;
                dataType_Head.Dir = InterfaceConfig.eDataDir.d_in;
                dataType_Head.Length = 4;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }
        #endregion
    }

}
#endregion
