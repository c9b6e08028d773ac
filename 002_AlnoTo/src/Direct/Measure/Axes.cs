using System;

namespace AlnoTo.Direct.Measure
{
    #region Interface class

    /// <summary>
    /// Provide information related to axes
    /// </summary>
    public class Axes
    {
        /// <summary>
        /// Get axis data for given axis, without collision axes
        /// </summary>
        /// <param name="p">Buffer for axis data</param>
        /// <param name="AxNr">Axis number</param>
        /// <returns>1 OK; 0 no data</returns>
        public static byte GetAxData(ref tAxData p, int AxNr)
        {
            return AxesSerialize.GetAxData(ref p, AxNr, false);
        }
        /// <summary>
        /// Get axis data for given axis, with collision axes
        /// </summary>
        /// <param name="p">Buffer for axis data</param>
        /// <param name="AxNr">Axis number</param>
        /// <returns>1 OK; 0 no data</returns>
        public static byte GetAxDataForColl(ref tAxData p, int AxNr)
        {
            return AxesSerialize.GetAxData(ref p, AxNr, true);
        }
        /// <summary>
        /// Ask execution of axis grid cross test for axis <paramref name="AxNr"/>.
        /// During running of the test only few of HMI commands are allowed (GetAxGridT).
        /// </summary>
        /// <param name="AxNr">Axis number</param>
        /// <returns>TRUE never (obsolete)</returns>
        public static byte AskAxGridT(int AxNr)
        {
            return AxesSerialize.AskAxGridT(AxNr);
        }
        /// <summary>
        /// Get cross grid test error of axis <paramref name="AxNr"/> during grid test.
        /// </summary>
        /// <param name="AxNr">Axis number</param>
        /// <param name="pos">Position for which cross error was measured</param>
        /// <param name="imp">Cross error in mm</param>
        /// <returns>TestEnd: test finished</returns>
        public static GridTestStat GetAxGridT(int AxNr, ref double pos, ref double imp)
        {
            return AxesSerialize.GetAxGridT(AxNr, ref pos, ref imp);
        }
        /// <summary>
        /// Cancel cross grid test error of axis <paramref name="AxNr"/>.<br/>
        /// Cancel measurement, if previously axis cross grid test <see cref="AskAxGridT"/> was executed.<br/>
        /// Unless the test of all axis is cancelled Hmi is locked.
        /// </summary>
        /// <param name="AxNr">Axis number</param>
        public static byte CancelAxGridT(int AxNr)
        {
            return AxesSerialize.CancelAxGridT(AxNr);
        }

        public static byte GetNDatPos(ref long pos, int idx)
        {
            return AxesSerialize.GetNDatPos(ref pos, idx);
        }
        /// <summary>
        /// Get Axis info data for given axis
        /// </summary>
        /// <param name="p">Buffer for axis info data</param>
        /// <param name="AxNr">Axis number</param>
        /// <returns>1 OK; 0 no data</returns>
        public static byte GetAxInfo(ref tAxInfo p, int AxNr)
        {
            return AxesSerialize.GetAxInfo(ref p, AxNr);
        }
        public static bool EnableAxisSimMode(bool set)
        {
            return AxesSerialize.EnableAxisSimMode(set);
        }
        public static bool SetAxisMachinePosition(int axGlobal, double machPos)
        {
            return AxesSerialize.SetAxisSimMachinePosition(axGlobal, machPos);
        }
        #endregion

        #region Structures

    /// <summary>
    /// Axis data - full struct
    /// </summary>
    public struct tAxData
    {
        int axNr;                                               //Axis number
        PhysAxStates status;                                    //Axis status
        double comPos;                                          //Command position
        double actPos;                                          //Current position
        double folErr;                                          //Following error
        double comVel;                                          //Command feed
        double command;                                         //Command variable
        double posErr;                                          //Position error
        double tach;                                            //Current velocity
        double rotPos;                                          //Rotation marker position
        double perPos;                                          //Axis period position
        double mSDiff;                                          //Difference between cinstructive-mathematical system
        byte refOk;                                             //is axis reference defined
        byte mtnDis;                                            //Motion disabled
        int loadVal;                                            //Load value
        double phaseVal;                                        //Helix phase
        double circVal;                                         //Phase for circularity test
        byte diam;                                              //Dimensioning is 2:1
        byte visible;                                           //Axis is visible
        byte rotary;                                            //Rotary axis flag
        double tachReal;                                        //Real velocity on linear ruler
        byte lck;                                               //Axis is disabled
        int supMaster;                                          //Master - current position
        int mmi;                                                //Actual mode of mashine movement
        int msu;                                                //Code of system of units
        byte posSave;                                           //Machine position must be stored
        byte plcAxis;                                           //Axis is PLC axis
        double dualPosErr;                                      //Position error on second encoder
        double dualPosVal;                                      //Position on second encoder
        double maxePosErr;                                      //Maxe position error
        double calcPos;                                         //Calculated position of axis
        float torqueLimit;                                      //Torque limit value
        double compBacklashVal;                                 //Position error of axis caused by backlash compensation
        double compPitchVal;                                    //Position error of axis caused by bidirectional pitch error compensation
        double compStraightVal;                                 //Position error of axis caused by linear axis straightness compensation
        double compGradVal;                                     //Position error of axis caused by linear axis straightness compensation according to second axis
        double comp5DVal;                                       //Position error of axis caused by first axis positioning compensation

        float motDrvRPM;                                        //Motor revolutions per minute        
        float motDrvAbsCurr;                                    //Motor drive absolute current       
        float motDrvBusVoltage;                                 //Motor drive bus voltage        
        float motTemp;                                          //Executive motor temperature        
        float motPower;                                         //Executive motor power consumption        
        /// <summary>
        /// axis number of this axis
        /// </summary>
        public int AxNr { get { return axNr; } }
        /// <summary>
        /// Axis full Id consisting of "A" + number and number in global axis settings
        /// </summary>
        public string AxFullID
        {
            get
            {
                string ret = "A" + AxNr;
                try
                {
                    int idx = AxNr - 1;
                    if (idx >= 0 && idx < AlnoTo.Parameters.Params.Axis.Length)
                    {
                        ret = ret + "-" + AlnoTo.Parameters.Params.Axis[idx].DispName1;
                    }
                }
                catch
                {
                }
                return ret;
            }
        }
        /// <summary>
        /// Axis status: alarming, disabled, etc.
        /// </summary>
        public PhysAxStates Status { get { return status; } }
        /// <summary>
        /// axis command position
        /// </summary>
        public double ComPos { get { return comPos; } }
        /// <summary>
        /// axis actual position
        /// </summary>
        public double ActPos { get { return actPos; } }
        /// <summary>
        /// axis following error
        /// </summary>
        public double FolErr { get { return folErr; } }
        /// <summary>
        /// axis commanded velocity
        /// </summary>
        public double ComVel { get { return comVel; } }
        /// <summary>
        /// depending on control state - commanded current, velocity or position error
        /// </summary>
        public double Command { get { return command; } }
        /// <summary>
        /// position error (only open loop)
        /// </summary>
        public double PosErr { get { return posErr; } }
        /// <summary>
        /// axis actual velocity
        /// </summary>
        public double Tach { get { return tach; } }
        /// <summary>
        /// rotary axis position withing 360 deg span
        /// </summary>
        public double RotPos { get { return rotPos; } }
        /// <summary>
        /// axis position within period given by sync.distance
        /// </summary>
        public double PerPos { get { return perPos; } }
        /// <summary>
        /// (mathematical model of) axis offset for extensometer 
        /// </summary>
        public double MSDiff { get { return mSDiff; } }
        /// <summary>
        /// have axes been referred
        /// </summary>
        public bool RefOk { get { return Convert.ToBoolean(refOk); } }
        /// <summary>
        /// reason for axis disabling
        /// </summary>
        public byte MtnDis { get { return mtnDis; } }
        /// <summary>
        /// axis actual current
        /// </summary>
        public int CurVal { get { return loadVal; } }

        /// <summary>
        /// motor drive rotation of motor per minute
        /// </summary>
        public float MotDrvRPM { get { return motDrvRPM; } }
        /// <summary>
        /// motor drive current
        /// </summary>
        public float MotDrvAbsCurr { get { return motDrvAbsCurr; } }
        /// <summary>
        /// DC voltage in drive
        /// </summary>
        public float MotDrvBusVoltage { get { return motDrvBusVoltage; } }
        /// <summary>
        /// axis actual motor temperature
        /// </summary>
        public float MotTemp { get { return motTemp; } }
        /// <summary>
        /// axis actual motor power
        /// </summary>
        public float MotPower { get { return motPower; } }
        /// <summary>
        /// axis helix phase
        /// </summary>
        public double PhaseVal { get { return phaseVal; } }
        /// <summary>
        /// phase for circularity test
        /// </summary>
        public double CircVal { get { return circVal; } }
        /// <summary>
        /// X2 diameter dimensioning used
        /// </summary>
        public bool Diam { get { return Convert.ToBoolean(diam); } }
        /// <summary>
        /// is axis graphically visible
        /// </summary>
        public bool Visible { get { return Convert.ToBoolean(visible); } set { visible = Convert.ToByte(value); } }
        /// <summary>
        /// is rotary axis
        /// </summary>
        public bool Rotary { get { return Convert.ToBoolean(rotary); } }
        /// <summary>
        /// actual velocity of linear ruler
        /// </summary>
        public double TachReal { get { return tachReal; } }
        /// <summary>
        /// locked axis
        /// </summary>
        public bool Lock { get { return Convert.ToBoolean(lck); } }
        /// <summary>
        /// Id of axis to which this one is electronically coupled
        /// </summary>
        public int SupMaster { get { return supMaster; } }
        /// <summary>
        /// actual code of machine movement mode
        /// </summary>
        public int MMI { get { return mmi; } } //Code of mashine movement mode
        /// <summary>
        /// code of measurement unit system
        /// </summary>
        public int MSU { get { return msu; } } //Code of measurement unit system
        /// <summary>
        /// current position of axis mus be saved
        /// </summary>
        public bool NeedSave { get { return Convert.ToBoolean(posSave); } } //Axis position must be stored. At TurboPMAC open loop axis.
        /// <summary>
        /// is axis controlled by PLC
        /// </summary>
        public bool PLCAxis { get { return Convert.ToBoolean(plcAxis); } }
        /// <summary>
        /// position error between two encoders (used in dual-loop)
        /// </summary>
        public double DualPosErr { get { return dualPosErr; } }
        /// <summary>
        /// position from second encoder (used in dual-loop)
        /// </summary>
        public double DualPosVal { get { return dualPosVal; } }
        /// <summary>
        /// internal
        /// </summary>
        public double MaxePosErr { get { return maxePosErr; } }
        /// <summary>
        /// internal
        /// </summary>
        public double CalcPos { get { return calcPos; } }
        /// <summary>
        /// specific: torque limit
        /// </summary>
        public float TorqueLimit { get { return torqueLimit; } }
        /// <summary>
        /// specific: backslash compensation position offset
        /// </summary>
        public double CompBacklashVal { get { return compBacklashVal; } }
        /// <summary>
        /// specific: bi-directional pitch error compensation position offset
        /// </summary>
        public double CompPitchVal { get { return compPitchVal; } }
        /// <summary>
        /// specific: straightness compensation position offset
        /// </summary>
        public double CompStraightVal { get{return compStraightVal;} }

        /// <summary>
        /// specific: first axis positioning compensation position offset
        /// </summary>
        public double Comp5DVal { get { return comp5DVal; } }
  
        
        }
        #endregion

        #region Enums

        /// <summary>
        /// Grid test status
        /// </summary>
        public enum GridTestStat
        {
            /// <summary>
            /// Grid test finished
            /// </summary>
            [System.ComponentModel.DataAnnotations.Display(Name = "GridTestStat_TestEnd", ResourceType = typeof(Language))]
            TestEnd = 0,
            /// <summary>
            /// Grid test request
            /// </summary>
            [System.ComponentModel.DataAnnotations.Display(Name = "GridTestStat_Request", ResourceType = typeof(Language))]
            Request = 1,
            /// <summary>
            /// Wait first grid test
            /// </summary>
            [System.ComponentModel.DataAnnotations.Display(Name = "GridTestStat_WaitFirst", ResourceType = typeof(Language))]
            WaitFirst = 2,
            /// <summary>
            /// Grid test data + Request second test
            /// </summary>
            [System.ComponentModel.DataAnnotations.Display(Name = "GridTestStat_Request2", ResourceType = typeof(Language))]
            Request2 = 3,
            /// <summary>
            /// Wait second grid test
            /// </summary>
            [System.ComponentModel.DataAnnotations.Display(Name = "GridTestStat_WaitSecond", ResourceType = typeof(Language))]
            WaitSecond = 4,
            /// <summary>
            /// No grid test was asked
            /// </summary>
            NoTest = -2,
            /// <summary>
            /// Grid test state could not be read
            /// </summary>
            TestError = -1,
        }
        /// <summary>
        /// Physical axis status
        /// </summary>
        public enum PhysAxStates
        {
            /// <summary>virtual mode (simulation)</summary>
            AxVirtual = 0, 
            /// <summary>closed loop</summary>
            AxLoopClosed = 1, 
            /// <summary>alarming</summary>
            AxAlarm = 3, 
            /// <summary>open loop</summary>
            AxLoopOpen = 2, 
            /// <summary>disabled</summary>
            AxDisabled = 4, 
            /// <summary>not present</summary>
            AxNotUsed = 5, 
            /// <summary>feedback failure</summary>
            AxFeedbErr = 6, 
            /// <summary>servo error</summary>
            AxServoErr = 7,
            /// <summary>Measurement system error</summary>
            AxMeasErr = 8,
            /// <summary>Sync error</summary>
            AxSyncErr = 9,
        }

        #endregion

        /// <summary>
        /// Axis info data - for visualization
        /// </summary>
        public struct tAxInfo
        {
          public PhysAxStates Status;							///<summary>physical axis status (see description)</summary>
          public double Destination;							///<summary>target position</summary>
          public double Position;							///<summary>actual position</summary>
          public double Lag;									///<summary>following error</summary>
          public double Test;									///<summary>used for various functions (circularity, helix; see description)</summary>
        }

    }
    #region DLL
    class AxesDLL
    {
        [System.Runtime.InteropServices.DllImport("NCTrtAx.dll", SetLastError = true,
           CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern byte GetNDatPos(ref long pos, int idx);
        [System.Runtime.InteropServices.DllImport("NCTrtAx.dll", SetLastError = true,
                CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern byte GetAxData(ref Axes.tAxData p, int AxNr);
        [System.Runtime.InteropServices.DllImport("NCTrtAx.dll", SetLastError = true,
           CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern byte AskAxGridT(int AxNr);
        [System.Runtime.InteropServices.DllImport("NCTrtAx.dll", SetLastError = true,
            CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern Axes.GridTestStat GetAxGridT(int AxNr, ref double pos, ref double imp);
        [System.Runtime.InteropServices.DllImport("NCTrtAx.dll", SetLastError = true,
            CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern byte CancelAxGridT(int AxNr);
        [System.Runtime.InteropServices.DllImport("NCTrtAx.dll", SetLastError = true,
                CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern void ltestc(ref double valuec, ref double valuel, ref double value3, int id);
        [System.Runtime.InteropServices.DllImport("NCTrt.dll", SetLastError = true,
            CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern byte GetAxInfo(ref Axes.tAxInfo p, int AxNr);
        [System.Runtime.InteropServices.DllImport("NCTrtAx.dll", SetLastError = true,
            CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public static extern bool EnableAxisSimMode(bool set);
        [System.Runtime.InteropServices.DllImport("NCTrtAx.dll", SetLastError = true,
            CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public static extern bool SetAxisSimMachinePosition(int axGlobal, double machPos);
    }
    #endregion

    #region Serializor
    class AxesSerialize
    {

        #region Methods
        static uint M_GetNDatPos = 60101;
        static uint M_GetAxData = 60102;
        static uint M_AskAxGridT = 60103;
        static uint M_GetAxGridT = 60104;
        static uint M_CancelAxGridT = 60105;
        static uint M_ltestc = 60106;
        static uint M_GetAxInfo = 60107;
        static uint M_SetEnableAxisSimMode = 60108;
        static uint M_SetAxisSimMachinePosition = 60109;

        #endregion
        #region Data
        /// <summary>
        /// Datapackage for GetNDatPos
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        struct s_60101
        {
            public InterfaceConfig.sBuffData MethodID;			                // method ID
            public InterfaceConfig.sParData pos_Head;			                    // parameter header pos
            public long pos_Data;			                    // parameter pos
            public InterfaceConfig.sParData idx_Head;			                    // parameter header idx
            public int idx_Data;			                    // parameter idx
            public InterfaceConfig.sParData Return_Head;			                    // return header
            public byte Return_Data;			                    // return value
            // constructor
            public void Init()
            {
                MethodID.MethodID = AxesSerialize.M_GetNDatPos;
                MethodID.NumOfParams = (byte)3;

                pos_Head.Dir = InterfaceConfig.eDataDir.d_in;
                pos_Head.Length = 8;

                idx_Head.Dir = InterfaceConfig.eDataDir.d_in;
                idx_Head.Length = 4;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = (byte)0;			                    // set default return value
            }
        }

        /// <summary>
        /// Datapackage for GetAxData
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        struct s_60102
        {
            public InterfaceConfig.sBuffData MethodID;			                // method ID
            public InterfaceConfig.sParData p_Head;			                    // parameter header p
            public Axes.tAxData p_Data;			                    // parameter p
            public InterfaceConfig.sParData AxNr_Head;			                    // parameter header AxNr
            public int AxNr_Data;			                    // parameter AxNr
            public InterfaceConfig.sParData Return_Head;			                    // return header
            public byte Return_Data;			                    // return value
            // constructor
            public void Init()
            {
                MethodID.MethodID = AxesSerialize.M_GetAxData;
                MethodID.NumOfParams = (byte)3;

                p_Head.Dir = InterfaceConfig.eDataDir.d_in;
                p_Head.Length = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Axes.tAxData));

                AxNr_Head.Dir = InterfaceConfig.eDataDir.d_in;
                AxNr_Head.Length = 4;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = (byte)0;			                    // set default return value
            }
        }

        /// <summary>
        /// Datapackage for AskAxGridT
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        struct s_60103
        {
            public InterfaceConfig.sBuffData MethodID;			                // method ID
            public InterfaceConfig.sParData AxNr_Head;			                    // parameter header AxNr
            public int AxNr_Data;			                    // parameter AxNr
            public InterfaceConfig.sParData Return_Head;			                    // return header
            public byte Return_Data;			                    // return value
            // constructor
            public void Init()
            {
                MethodID.MethodID = AxesSerialize.M_AskAxGridT;
                MethodID.NumOfParams = (byte)2;

                AxNr_Head.Dir = InterfaceConfig.eDataDir.d_in;
                AxNr_Head.Length = 4;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = (byte)0;			                    // set default return value
            }
        }

        /// <summary>
        /// Datapackage for GetAxGridT
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        struct s_60104
        {
            public InterfaceConfig.sBuffData MethodID;			                // method ID
            public InterfaceConfig.sParData AxNr_Head;			                    // parameter header AxNr
            public int AxNr_Data;			                    // parameter AxNr
            public InterfaceConfig.sParData pos_Head;			                    // parameter header pos
            public double pos_Data;			                    // parameter pos
            public InterfaceConfig.sParData imp_Head;			                    // parameter header imp
            public double imp_Data;			                    // parameter imp
            public InterfaceConfig.sParData Return_Head;			                    // return header
            public Axes.GridTestStat Return_Data;			                    // return value
            // constructor
            public void Init()
            {
                MethodID.MethodID = AxesSerialize.M_GetAxGridT;
                MethodID.NumOfParams = (byte)4;

                AxNr_Head.Dir = InterfaceConfig.eDataDir.d_in;
                AxNr_Head.Length = 4;

                pos_Head.Dir = InterfaceConfig.eDataDir.d_out;
                pos_Head.Length = 8;

                imp_Head.Dir = InterfaceConfig.eDataDir.d_out;
                imp_Head.Length = 8;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
            }
        }

        /// <summary>
        /// Datapackage for CancelAxGridT
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        struct s_60105
        {
            public InterfaceConfig.sBuffData MethodID;			                // method ID
            public InterfaceConfig.sParData AxNr_Head;			                    // parameter header AxNr
            public int AxNr_Data;			                    // parameter AxNr
            public InterfaceConfig.sParData Return_Head;			                    // return header
            public byte Return_Data;			                    // return value
            // constructor
            public void Init()
            {
                MethodID.MethodID = AxesSerialize.M_CancelAxGridT;
                MethodID.NumOfParams = (byte)2;

                AxNr_Head.Dir = InterfaceConfig.eDataDir.d_in;
                AxNr_Head.Length = 4;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = (byte)0;			                    // set default return value
            }
        }

        /// <summary>
        /// Datapackage for ltestc
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        struct s_60106
        {
            public InterfaceConfig.sBuffData MethodID;			                // method ID
            public InterfaceConfig.sParData valuec_Head;			                    // parameter header valuec
            public double valuec_Data;			                    // parameter valuec
            public InterfaceConfig.sParData valuel_Head;			                    // parameter header valuel
            public double valuel_Data;			                    // parameter valuel
            public InterfaceConfig.sParData value3_Head;			                    // parameter header value3
            public double value3_Data;			                    // parameter value3
            public InterfaceConfig.sParData id_Head;			                    // parameter header id
            public int id_Data;			                    // parameter id
            public InterfaceConfig.sParData Return_Head;			                    // return header
            public byte Return_Data;			                    // return value
            // constructor
            public void Init()
            {
                MethodID.MethodID = AxesSerialize.M_ltestc;
                MethodID.NumOfParams = (byte)5;

                valuec_Head.Dir = InterfaceConfig.eDataDir.d_out;
                valuec_Head.Length = 8;

                valuel_Head.Dir = InterfaceConfig.eDataDir.d_out;
                valuel_Head.Length = 8;

                value3_Head.Dir = InterfaceConfig.eDataDir.d_out;
                value3_Head.Length = 8;

                id_Head.Dir = InterfaceConfig.eDataDir.d_in;
                id_Head.Length = 4;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;
                Return_Data = (byte)0;			                    // set default return value
            }
        }

        /// <summary>
        /// Datapackage for GetAxInfo
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        struct s_60107
        {
            public InterfaceConfig.sBuffData MethodID;			                // method ID
            public InterfaceConfig.sParData p_Head;			                    // parameter header p
            public Axes.tAxInfo p_Data;			                    // parameter p
            public InterfaceConfig.sParData AxNr_Head;			                    // parameter header AxNr
            public int AxNr_Data;			                    // parameter AxNr
            public InterfaceConfig.sParData Return_Head;			                    // return header
            public byte Return_Data;			                    // return value
            // constructor
            public void Init()
            {
                MethodID.MethodID = AxesSerialize.M_GetAxInfo;
                MethodID.NumOfParams = (byte)3;

                p_Head.Dir = InterfaceConfig.eDataDir.d_in;
                p_Head.Length = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Axes.tAxInfo));

                AxNr_Head.Dir = InterfaceConfig.eDataDir.d_in;
                AxNr_Head.Length = 4;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = (byte)0;			                    // set default return value
            }
        }

        /// <summary>
        /// Datapackage for SetEnableAxisSimMode
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        struct s_60108
        {
            public InterfaceConfig.sBuffData MethodID;			                // method ID
            public InterfaceConfig.sParData set_Head;			                    // parameter header set
            public bool set_Data;			                    // parameter set
            public InterfaceConfig.sParData Return_Head;			                    // return header
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]public bool Return_Data;			                // return value
            // constructor
            public void Init()
            {
                MethodID.MethodID = AxesSerialize.M_SetEnableAxisSimMode;
                MethodID.NumOfParams = (byte)2;

                set_Head.Dir = InterfaceConfig.eDataDir.d_in;
                set_Head.Length = 1;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = false;			                    // set default return value
            }
        }

        /// <summary>
        /// Datapackage for SetAxisSimMachinePosition
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        struct s_60109
        {
            public InterfaceConfig.sBuffData MethodID;			                // method ID
            public InterfaceConfig.sParData AxNr_Head;			                    // parameter header AxNr
            public int AxNr_Data;			                    // parameter AxNr
            public InterfaceConfig.sParData MachPos_Head;			                    // parameter header MachPos
            public double MachPos_Data;			                    // parameter MachPos
            public InterfaceConfig.sParData Return_Head;			                    // return header
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]public bool Return_Data;			                // return value
            // constructor
            public void Init()
            {
                MethodID.MethodID = AxesSerialize.M_SetAxisSimMachinePosition;
                MethodID.NumOfParams = (byte)3;

                AxNr_Head.Dir = InterfaceConfig.eDataDir.d_in;
                AxNr_Head.Length = 4;

                MachPos_Head.Dir = InterfaceConfig.eDataDir.d_in;
                MachPos_Head.Length = 8;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = false;			                    // set default return value
            }
        }
        #endregion
        #region Wraper

        /// <summary>
        /// Wraper to GetNDatPos
        /// <param name="pos">No description</param>
        /// <param name="idx">No description</param>
        /// <returns>No description</returns>
        /// </summary>
        public static byte GetNDatPos(ref long pos, int idx)
        {
            // create buffer for call
            s_60101 p;
            p = new s_60101();	// set zeros
            p.Init();
            p.pos_Data = pos;
            p.idx_Data = idx;
            // serialize
            if (!VELRETORInternal.Interface.TransferData<s_60101>(ref p))
            {
                return (byte)0;
            }
            // deserialize
            pos = p.pos_Data;
            // return value
            return p.Return_Data;
        }

        /// <summary>
        /// Wraper to GetAxData
        /// <param name="p">No description</param>
        /// <param name="AxNr">No description</param>
        /// <returns>No description</returns>
        /// </summary>
        public static byte GetAxData(ref Axes.tAxData p, int AxNr, bool iForCollision)
        {
            // create buffer for call
            s_60102 p_s;
            p_s = new s_60102();	// set zeros
            p_s.Init();
            p_s.p_Data = p;
            p_s.AxNr_Data = AxNr;
            if (iForCollision)
            {
                // serialize
                if (!VELRETORInternal.Interface.TransferCollisionData<s_60102>(ref p_s))
                {
                    
                    return (byte)0;
                }
            }
            else
            {
                // serialize
                if (!VELRETORInternal.Interface.TransferStatusData<s_60102>(ref p_s))
                {
                    return (byte)0;
                }
            }
            // deserialize
            p = p_s.p_Data;
            // return value
            return p_s.Return_Data;
        }
        public static byte[] GetAxData(int[] AxNr, ref Axes.tAxData[] p)
        {
            s_60102[] p_s = new s_60102[p.Length];
            // create buffer for call
            for (int i = 0; i < p.Length; i++)
            {
                p_s[i] = new s_60102();	// set zeros
                p_s[i].Init();
                p_s[i].p_Data = p[i];
                p_s[i].AxNr_Data = AxNr[i];
            }
            // serialize
            if (!VELRETORInternal.Interface.TransferStatusData<s_60102>(ref p_s))
            {
                return null;
            }
            byte[] ret = new byte[p.Length];
            // deserialize
            for (int i = 0; i < p.Length; i++)
            {
                p[i] = p_s[i].p_Data;
                ret[i] = p_s[i].Return_Data;
            }
            // return value
            return ret;
        }

        /// <summary>
        /// Wraper to AskAxGridT
        /// <param name="AxNr">No description</param>
        /// <returns>No description</returns>
        /// </summary>
        public static byte AskAxGridT(int AxNr)
        {
            // create buffer for call
            s_60103 p;
            p = new s_60103();	// set zeros
            p.Init();
            p.AxNr_Data = AxNr;
            // serialize
            if (!VELRETORInternal.Interface.TransferData<s_60103>(ref p))
            {
                return (byte)0;
            }
            // return value
            return p.Return_Data;
        }

        /// <summary>
        /// Wraper to GetAxGridT
        /// <param name="AxNr">No description</param>
        /// <param name="pos">No description</param>
        /// <param name="imp">No description</param>
        /// <returns>No description</returns>
        /// </summary>
        public static Axes.GridTestStat GetAxGridT(int AxNr, ref double pos, ref double imp)
        {
            // create buffer for call
            s_60104 p;
            p = new s_60104();	// set zeros
            p.Init();
            p.AxNr_Data = AxNr;
            p.pos_Data = pos;
            p.imp_Data = imp;
            // serialize
            if (!VELRETORInternal.Interface.TransferData<s_60104>(ref p))
            {
                return Axes.GridTestStat.TestError;
            }
            // deserialize
            pos = p.pos_Data;
            imp = p.imp_Data;
            // return value
            return p.Return_Data;
        }

        /// <summary>
        /// Wraper to CancelAxGridT
        /// <param name="AxNr">No description</param>
        /// <returns>No description</returns>
        /// </summary>
        public static byte CancelAxGridT(int AxNr)
        {
            // create buffer for call
            s_60105 p;
            p = new s_60105();	// set zeros
            p.Init();
            p.AxNr_Data = AxNr;
            // serialize
            if (!VELRETORInternal.Interface.TransferData<s_60105>(ref p))
            {
                return (byte)0;
            }
            // return value
            return p.Return_Data;
        }

        /// <summary>
        /// Wraper to ltestc
        /// <param name="valuec">No description</param>
        /// <param name="valuel">No description</param>
        /// <param name="value3">No description</param>
        /// <param name="id">No description</param>
        /// <returns>No description</returns>
        /// </summary>
        public static void ltestc(ref double valuec, ref double valuel, ref double value3, int id)
        {
            // create buffer for call
            s_60106 p;
            p = new s_60106();	// set zeros
            p.Init();
            p.valuec_Data = valuec;
            p.valuel_Data = valuel;
            p.value3_Data = value3;
            p.id_Data = id;
            // serialize
            if (!VELRETORInternal.Interface.TransferData<s_60106>(ref p))
            {
                return;
            }
            // deserialize
            valuec = p.valuec_Data;
            valuel = p.valuel_Data;
            value3 = p.value3_Data;
        }

        /// <summary>
        /// Wraper to GetAxInfo
        /// <param name="p">No description</param>
        /// <param name="AxNr">No description</param>
        /// <returns>No description</returns>
        /// </summary>
        public static byte GetAxInfo(ref Axes.tAxInfo p, int AxNr)
        {
            // create buffer for call
            s_60107 p_s;
            p_s = new s_60107();	// set zeros
            p_s.Init();
            p_s.p_Data = p;
            p_s.AxNr_Data = AxNr;
            // serialize
            if (!VELRETORInternal.Interface.TransferData<s_60107>(ref p_s))
            {
                return (byte)0;
            }
            // deserialize
            p = p_s.p_Data;
            // return value
            return p_s.Return_Data;
        }
        public static byte[] GetAxInfo(int[] AxNr, ref Axes.tAxInfo[] p)
        {
            s_60107[] p_s = new s_60107[p.Length];
            // create buffer for call
            for (int i = 0; i < p.Length; i++)
            {
                p_s[i] = new s_60107();	// set zeros
                p_s[i].Init();
                p_s[i].p_Data = p[i];
                p_s[i].AxNr_Data = AxNr[i];
            }
            // serialize
            if (!VELRETORInternal.Interface.TransferStatusData<s_60107>(ref p_s))
            {
                return null;
            }
            byte[] ret = new byte[p.Length];
            // deserialize
            for (int i = 0; i < p.Length; i++)
            {
                p[i] = p_s[i].p_Data;
                ret[i] = p_s[i].Return_Data;
            }
            // return value
            return ret;
        }

        /// <summary>
        /// Wraper to SetEnableAxisSimMode
        /// <param name="set">No description</param>
        /// <returns>No description</returns>
        /// </summary>
        public static bool EnableAxisSimMode(bool set)
        {
            // create buffer for call
            s_60108 p;
            p = new s_60108();	// set zeros
            p.Init();
            p.set_Data = set;
            // serialize
            if (!VELRETORInternal.Interface.TransferData<s_60108>(ref p))
            {
                return false;
            }
            // return value
            return p.Return_Data;
        }

        /// <summary>
        /// Wraper to SetAxisSimMachinePosition
        /// <param name="axGlobal">No description</param>
        /// <param name="machPos">No description</param>
        /// <returns>No description</returns>
        /// </summary>
        public static bool SetAxisSimMachinePosition(int axGlobal, double machPos)
        {
            // create buffer for call
            s_60109 p;
            p = new s_60109();	// set zeros
            p.Init();
            p.AxNr_Data = axGlobal;
            p.MachPos_Data = machPos;
            // serialize
            if (!VELRETORInternal.Interface.TransferData<s_60109>(ref p))
            {
                return false;
            }
            // return value
            return p.Return_Data;
        }
        #endregion
    }
    #endregion
}
