using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Common
{
    public class SystemStart
    {
        /// <summary>
        /// reset hardware
        /// </summary>
        public static void HardwareReset()
        {
            SystemStartSerialize.HardwareReset();
        }

        /// <summary>
        /// get config values 
        /// </summary>
        /// <returns>interface status (see function ::CNC_LoadConfig())</returns>
        /// <seealso cref="InterfaceConfig.C_Err_Success"></seealso>
        /// <seealso cref="SystemConfiguration.Interface"></seealso>
        public static int GetRtConfig(ref tRtConfig oConfig)
        {
            return SystemStartSerialize.GetRtConfig(ref oConfig);
        }

        /// <summary>
        /// get value for parameter See also ParamJ.txt
        /// </summary>
        /// <param name="index">paramter index in I/O 031 10.2 Index common parameter</param>
        /// <returns>Param value</returns>
        public static int GetConfigRtParam(int index)
        {
            return SystemStartSerialize.GetConfigRtParam(index);
        }

        /// <summary>
        /// get path of work area server and client
        /// </summary>
        /// <param name="oServerPath">path on server side</param>
        /// <param name="oClientPath">path on client side</param>
        /// <returns>true of no error</returns>
        /// <seealso cref="SetServerDirName"></seealso>
        /// <seealso cref="SystemConfiguration.Interface"></seealso>
        public static bool GetServerDirName(ref string oServerPath, ref string oClientPath)
        {
            return SystemStartSerialize.GetDirName(ref oServerPath, ref oClientPath);
        }

        /// <summary>
        /// shutdown RT plug in and Win server
        /// </summary>
        /// <param name="iCode">shutdown type 0: server off, 1: RT and server off, 2: server and PC off</param>
        public static int Shutdown(int iCode)
        {
            return SystemStartSerialize.SetShutdown(iCode);
        }

        /// <summary>
        /// start loading rt parameters for all channels after CNC_StartLoadRT you can ask for the status.
        /// </summary>
        /// <param name="pModLoadStatusFunc"> delegate to a function for getting load status</param>
        public static int StartLoadRT(DelegatedModLoadStatus pModLoadStatusFunc)
        {
            return -1; // not implemented
        }
        public delegate void DelegatedModLoadStatus(int ActTextNum, int ActStepMain, int ActStepSub, int MaxStepsMain, int MaxStepsSub);
        
        /// <summary>
        /// get status for currently loaded module
        /// </summary>
        /// <param name="ActModuleID">ID for the load module</param>
        /// <param name="ActStepMain">number of steps in main module load progress</param>
        /// <param name="ActStepSub">number of step in sub module load progress</param>
        /// <param name="MaxStepsMain">number of max steps in main module load progress</param>
        /// <param name="MaxStepsSub">number of max steps in sub module load progress</param>
        /// <returns>interface status (see function ::CNC_LoadConfig())</returns>
        public static int GetRtLoader_Status(ref eRTModule ActModuleID, ref int ActStepMain, ref int ActStepSub, ref int MaxStepsMain, ref int MaxStepsSub)
        {
            return SystemStartSerialize.GetRtLoader_Status(ref ActModuleID, ref ActStepMain, ref ActStepSub, ref MaxStepsMain, ref MaxStepsSub);
        }

        /// <summary>
        /// get status of module load
        /// </summary>
        /// <param name="iModuleID">module number</param>
        /// <returns>-1 module not load in; 0 module not loaded; 1 module in progress; 2 module is loaded</returns>
        public static int GetModuleLoadState(eRTModule iModuleID)
        {
            return SystemStartSerialize.GetModuleLoadState(iModuleID);
        }

        /// <summary>
        /// switch on system time control for rt plug in
        /// </summary>
        public static void PingPongOn()
        {
            SystemStartSerialize.PingPongOn();
        }

        /// <summary>
        /// switch off system time control for rt plug in
        /// </summary>
        public static void PingPongOff()
        {
            SystemStartSerialize.PingPongOff();
        }

        /// <summary>
        /// Start rt plug in
        /// </summary>
        public static void StartRt()
        {
            SystemStartSerialize.StartRt();
        }

        /// <summary>
        /// Stop rt plug in
        /// </summary>
        public static void StopRt()
        {
            SystemStartSerialize.StopRt();
        }

        /// <summary>
        /// load configuration file
        /// setup config parameter needed in client
        /// </summary>
        /// <returns>interface status (see function ::CNC_LoadConfig())</returns>
        /// <seealso cref="InterfaceConfig.C_Err_Success"></seealso>
        public static int LoadConfig()
        {
            return SystemStartSerialize.LoadConfig();
        }
        /// <summary>
        /// getServerIsRun() check if server run
        /// </summary>
        /// <returns>ture if no error</returns>
        public static bool GetServerIsRun(ref bool oValue)
        {
            return SystemStartSerialize.GetServerIsRun(ref oValue);
        }

        public static bool SetServerIsRun(bool iNewVal)
        {
            return SystemStartSerialize.SetServerIsRun(iNewVal);
        }

        /// <summary>
        /// set directory parameter for server and client 
        /// </summary>
        /// <param name="iServerPath">directory name on server site</param>
        /// <param name="iClientPath">directory name on client site</param>
        /// <returns>true if no error</returns>
        /// <seealso cref="GetServerDirName"></seealso>
        /// <seealso cref="SystemConfiguration.Interface"></seealso>
        public static bool SetServerDirName(string iServerPath, string iClientPath)
        {
            return SystemStartSerialize.SetDirName(iServerPath, iClientPath);
        }

        public static byte SetSystemMacros(int ch, [MarshalAs(UnmanagedType.LPWStr)] string path)
        {
            return SystemStartSerialize.SetSystemMacros(ch, path);
        }

        public static byte SetDefaultProgPath([MarshalAs(UnmanagedType.LPWStr)] string path)
        {
            return SystemStartSerialize.SetDefaultProgPath(path);
        }

        public static int GetRtVersion(out System.Version oVersion, out System.DateTime oBuildDate)
        {
            return SystemStartSerialize.GetRtVersion(out oVersion, out oBuildDate);
        }

        public static int GetDefaultProgPath(ref string oPath)
        {
            return SystemStartSerialize.GetDefaultProgPath(ref oPath);
        }

        public static int GetConfigPath(ref string oPath)
        {
            return SystemStartSerialize.GetConfigPath(ref oPath);
        }

        public static bool SetConfigFolderPath(string iConfigPath, string iProgramsFolder, string iSystemMacrosFolder)
        {
            return false;
        }

        public static int StartMsgLog()
        {
            return -1;
        }





        public struct tRtConfig
        {
            public SByte NumberOfRtCPUs;
            [MarshalAs(UnmanagedType.U1)]
            public bool NvRam;

            public SByte NumberOfChannels;
            public SByte LimitOfChannels;

            public Int16 NumberOfWaitMCodes;

            public SByte NumberOfIptAxes;

            public Int16 NumberOfAxes;
            public Int16 LimitOfAxes;

            public SByte NumberOfSpindles;
            public SByte LimitOfSpindles;

            public SByte NumberOfRanges;

            public Int32 NumberOfParams;
            public SByte NumberOfPosSwitch;

            public SByte NumberOfMachineGroups;

            public Int16 NumberOfPLCConst;

            public Int32 NumberOfTools;
            public Int32 NumberOfToolOffset;

            public SByte NumberOfWorkOffset;
            public Int16 NumberOfSubWorkOffset;
            public Int16 NumberOfDynWorkOffset;

            public Int16 NumberOfRotatedPlane;
            public Int32 NumberOfPoints3DComp;
            public Int32 NumberOfCompenPoint;
            public Int16 NumberOfCharsInStrPar;

            public double MaxOvr;

            public Int32 TimeSlice;

            public Int32 PlcPeriod;
            public Int32 PlcLimit;
            public Int32 PlcMemSize;
            public Int32 PlcInpSize;
            public Int32 PlcOutSize;
            public Int32 PlcNVRSize;
            public Int32 PlcBitInpSize;
            public Int32 PlcAnInpSize;
            public Int32 PlcBitOutSize;
            public Int32 PlcAnOutSize;
            public SByte PlcKeybNumber;
            public SByte PlcHwNumber;
            public Int32 PlcMsgSize;
            public Int32 PlcTmpSize;
            public Int32 PlcNrOfLevels;
            public Int32 TouchNr;
        };

        public enum eRTModule : int
        {
            NoActiveModule = 0,
            Params = 1,
            WorkOffs = 2,
            MillOffs = 3,
            TurnOffs = 4,
            TurnOffsII = 5,
            PLCThread = 6,
            InitSys = 7,
            RtThread = 8,
            MacroComments = 9,
            Tooldatas = 10,
            PLCReadName = 11,
            PLCLoad = 12,
            InitChannels = 13,

            NVRAM       = 100,
            NVConfig    = 101,
            NVMacro     = 102,
            NVPos       = 103,
            NVTimers    = 104,
            NVCounters  = 105,
            NVPWR       = 106,
            NVLubr      = 107,
            NVSpLife    = 108,
            NVToolLife  = 109,

            Completed   = 999
        };
    }
}
