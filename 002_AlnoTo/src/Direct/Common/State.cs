using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Common {
    public static partial class State {
        public enum EmTypes {
            RealRun,
            RealTest,
            EmulTimer,
            EmulCE,
            EmulXP,
            EmulEth,
            eAC840D, // the 3D model's (024) emulation of a foreign control, the last type after which probes keep their full length
        }

        public delegate void NVRAM_Callback_type(IntPtr Data, uint DataLen, eResultVal Result);

        public enum eResultVal : int {
            RES_FileError = -90,
            RES_FileNameEmpty = -91,
            RES_FileInitErr = -92,
            RES_InternalError = -99,
            RES_InitVal = -99999, //initila Value
            RES_NotImplemented = -100, // Not implemented
            RES_Failure = -4,   // if deff occures, RAM data are stores in NVRAM by CRC - if PGMupdate is in progress, then met. must be normally finished
            RES_BBOX_Work = -12,   // BBOX in work; result expected later
            RES_DataError = -11, // data cannot be normally presented in defined format; 
            RES_OutOfRange = -10,  // appelation of requirement
            RES_ECAT_WriteTout = -9,  // ECAT write return parameter timeout;
            RES_ECAT_ReadTout = -8,  // ECAT read return parameter timeout;
            RES_ECAT_DataErr = -7,  // incorrect data; try next block
            RES_EventTimout = -6,  // waiting on event - timeout; 
            RES_MutexTimout = -5,  // waiting for power supply mutex - timeout; data are neither updated nor read; meth must be repeated later
            RES_OutOfFrame = -3,  // acces e.g. to back up data and register could not be completely transfered thru frame  (or other related overruns)
            RES_ParamInvalid = -2,  // invalid parameter
            RES_MutexError = -1,  // POWER_SUPPLY common mutex not used for locking/releasing
            RES_CRCError = 0,  // NVRAM CRC denial
            RES_Success = 1,
        }

        public enum RtStates {
            Timeout2 = -3,  // emergency
            KbdError = -2,  // emergency
            WdError = -1,
            Timeout = 0,
            Running = 1,
            OpenErr = 2,
            ReadErr = 3,
            WriteErr = 4,
            RtMutexErr = 5,
            HMIwdErr = 6,
            HwDrvClosed = 7,
            PlcMutexErr = 8,
            NotStarted = 9,
            EcatError = 10,  // emergency
            SystemHalt = 11, // fatal error - requires switch off of NC
        }

        public enum eBBOXCmdSt : int {
            CmdPushOK = 16,
            CmdNotInBuff = 15,
            CmdFinish = 14,
            CmdRun = 12,
            CmdWait = 11,
            CmdEmpty = 10,
            ClrErr = -50,
            DataLenErr = -51,
            BuffFull = -52,
            InitError = -53,
        }

        public enum eNCTFOpenTyp : sbyte {
            CheckExist = 0,
            OpenFile = 1,
            CloseFile = 2,
        }

        public enum eTimerTyp : byte {
            T_TIM_UTC = 0,
            T_TIMPwrOn = 1,
            T_TIMPayMor = 2,
            T_TIMPayOffs = 3,
        }

        public struct sDateTime {
            public ushort wYear;
            public ushort wMonth;
            public ushort wDayOfWeek;
            public ushort wDay;
            public ushort wHour;
            public ushort wMinute;
            public ushort wSecond;
            public ushort wMilliseconds;
        }

        public struct tRtInfo {
            public EmTypes EmType;
            public RtStates Status;
            public AlnoTo.Direct.PLC.PLCStates.PlcStates StatusPlc;
            public uint CycleCount;
            public int TimeUsed;
            public int TimeUsedMax;
            public int PlcCycle;
            public int PlcCycleMax;
            public double Test1;
            public double Test2;
            public double Test3;
            public double Test4;
            public int HwTimeUsed;    // incl. timing compare HW
            public int HwTimeMax;     // incl. timing compare HW
            public int ChTimeUsed;    // incl. channel algorihms REAL, INTPOL, GSIN, KVORR
            public int ChTimeMax;
            public int PhyTimeUsed;    // incl. channel algorihms REAL, INTPOL, GSIN, KVORR
            public int PhyTimeMax;
            public int PlcTimeUsed;    // incl. PLC interpreter
            public int PlcTimeMax;
            public int PlcTimeMin;
            public int PhyTimeMin;
            public int ChTimeMin;
            public int HwTimeMin;
            public int PlcCycleMin;
            public int TimeUsedMin;
            public int RtCycleTime;
            public int RtCycleTimeMax;
            public int RtCycleTimeMin;
            public sbyte CPU0usage;    // percentage of CPU0 usage
            public sbyte CPU1usage;    // percentage of CPU1 usage
            public sbyte CPU2usage;
            public sbyte CPU3usage;
            public sbyte CPU0usageMax;    // max percentage of CPU0 usage
            public sbyte CPU1usageMax;    // max percentage of CPU1 usage
            public sbyte CPU2usageMax;
            public sbyte CPU3usageMax;
            public int FrameSentTime;
            public int FrameSentTMax;
            public int FrameSentTMin;
        }

        public struct tRtStatus {
            [MarshalAs(UnmanagedType.U1)]
            public bool NCReady;  
            [MarshalAs(UnmanagedType.U1)]
            public bool NCKeybReady;   
            [MarshalAs(UnmanagedType.U1)]
            public bool ECATReady;      
            [MarshalAs(UnmanagedType.U1)]
            public bool MchOK;       
            public Int64 Date;
            [MarshalAs(UnmanagedType.U1)]
            public bool Saving;     
            [MarshalAs(UnmanagedType.U1)]
            public bool ShutDownReq;     
            public int PlcChSelKeyb;
            public uint AccessDis;
            [MarshalAs(UnmanagedType.U1)]
            public bool NCInitOK;
            [MarshalAs(UnmanagedType.U1)]
            public bool ModeDemo;      //Demo
            [MarshalAs(UnmanagedType.U1)]
            public bool ModeScreenOff;     //ScreenOff
            public int NumbOfMsgsOnScreen;
            public int MsgChngId;
            [MarshalAs(UnmanagedType.U1)]
            public bool ParamSaved;
            public Int64 RtStartTime;
            public UInt64 PermHMIData;
            public UInt64 iButtonData_kb0;
            public UInt64 iButtonData_kb1;
            public UInt64 iButtonData_kb2;
            public UInt64 iButtonData_kb3;
            [MarshalAs(UnmanagedType.U1)]
            public bool PLC_ToolTableEditEnable;
            [MarshalAs(UnmanagedType.U1)]
            public bool PLC_SetMode;            //HMI - Montraz edit
            public int HNDL1AxisSelect;
            public int HNDL2AxisSelect;
            public int HNDL3AxisSelect;
            public int HNDL4AxisSelect;
        }       
    }
}
