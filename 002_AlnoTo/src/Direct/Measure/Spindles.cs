using System;

namespace AlnoTo.Direct.Measure
{
    /// <summary>
    /// Class for spindle information
    /// </summary>
    public class Spindles
    {
        /// <summary>
        /// Get all spindle data without collision axes
        /// </summary>
        /// <param name="p">Spindle data structure</param>
        /// <param name="SpNr">Spindle number</param>
        /// <returns>1 OK; 0 no data</returns>
        public static byte GetSpData(ref tSpData p, int SpNr)
        {
            return SpindlesSerialize.GetSpData(ref p, SpNr);
        }

        /// <summary>
        /// Ask execution of spindle grid cross test for spindle <paramref name="AxNr"/>.
        /// During running of the test only few of HMI commands are allowed (GetAxGridT).
        /// </summary>
        /// <param name="AxNr">Spindle number</param>
        /// <returns>TRUE never (obsolete)</returns>
        public static byte AskSpGridT(int AxNr)
        {
            return SpindlesSerialize.AskSpGridT(AxNr);
        }
        /// <summary>
        /// Get spindle grid test error during grid test.
        /// </summary>
        /// <param name="AxNr">Spindle number</param>
        /// <param name="pos">Position for which cross error was measured</param>
        /// <param name="imp">Cross error in mm</param>
        /// <returns>TestEnd: test finished</returns>
        public static Axes.GridTestStat GetSpGridT(int AxNr, ref double pos, ref double imp)
        {
            return SpindlesSerialize.GetSpGridT(AxNr, ref pos, ref imp);
        }
        /// <summary>
        /// Cancel spindle grid test.<br/>
        /// Cancel measurement, if previously axis cross grid test <see cref="AskSpGridT"/> was executed.<br/>
        /// Unless the test of all axis is cancelled Hmi is locked.
        /// </summary>
        /// <param name="AxNr">Spindle number</param>
        public static byte CancelSpGridT(int AxNr)
        {
            return SpindlesSerialize.CancelSpGridT(AxNr);
        }

        /// <summary>
        /// Spindle data structure
        /// </summary>
        public struct tSpData
        {
            int spNr;                         //Spindle number
            Axes.PhysAxStates status;               //Status
            double comPos;              //Command position
            double actPos;              //Actual position
            double folErr;              //Following error
            double comVel;              //Command feed
            double command;             //Command variable
            double posErr;              //Position error
            double nSet;                //Desired angular velocity
            double nInt;                //Actual angular velocity 
            double nCom;                //Command angular velocity
            double eCikl;               //Rotation angle position
            int range;                  //Spindle range number
            int mCode;                  //M-function for spindle
            int overR;                  //Override
            int curVal;                 //Actual current
            int myChannel;              //Channel in which this spindle resides
            double syncDiff;            //Difference between commanded position and actual
            double phaseShift;          //Phase shift
            byte dispdis;               //Display disable
            double angle;               //Angular dimensions position of spindle
            byte ovrDis;                //Override disable
            byte dispCPos;              //Position will be displayed instead of actual angle
            byte refOk;                 //Spindle is referenced
            int tCode;                  //Position T-Code
            UInt64 rndNum;              //Random number for G95

            public int SpNr
            {
                get
                {
                    return spNr;
                }
                set
                {
                    spNr = value;
                }
            }
            /// <summary>
            /// Spindle full Id consisting of "S" + number and number in global axis settings
            /// </summary>
            public string SpFullID
            {
                get
                {
                    string ret = "S" + SpNr;
                    try
                    {
                        int idx = SpNr - 1;
                        if (idx >= 0 && idx < AlnoTo.Parameters.Params.Spindle.Length)
                        {
                            ret = ret + "-" + AlnoTo.Parameters.Params.Spindle[idx].DispName1;
                        }
                    }
                    catch
                    {
                    }
                    return ret;
                }
            }
            public Axes.PhysAxStates Status
            {
                get
                {
                    return status;
                }
                set
                {
                    status = value;
                }
            }
            public double ComPos
            {
                get
                {
                    return comPos;
                }
                set
                {
                    comPos = value;
                }
            }
            public double ActPos
            {
                get
                {
                    return actPos;
                }
                set
                {
                    actPos = value;
                }
            }
            public double FolErr
            {
                get
                {
                    return folErr;
                }
                set
                {
                    folErr = value;
                }
            }
            public double ComVel
            {
                get
                {
                    return comVel;
                }
                set
                {
                    comVel = value;
                }
            }
            public double Command
            {
                get
                {
                    return command;
                }
                set
                {
                    command = value;
                }
            }
            public double PosErr
            {
                get
                {
                    return posErr;
                }
                set
                {
                    posErr = value;
                }
            }
            public double NSet
            {
                get
                {
                    return nSet;
                }
                set
                {
                    nSet = value;
                }
            }
            public double NAkt
            {
                get
                {
                    return nInt;
                }
                set
                {
                    nInt = value;
                }
            }
            public double NCom
            {
                get
                {
                    return nCom;
                }
                set
                {
                    nCom = value;
                }
            }
            public double ECikl
            {
                get
                {
                    return eCikl;
                }
                set
                {
                    eCikl = value;
                }
            }
            public int Range
            {
                get
                {
                    return range;
                }
                set
                {
                    range = value;
                }
            }
            public int MCode
            {
                get
                {
                    return mCode;
                }
                set
                {
                    mCode = value;
                }
            }
            public int OverR
            {
                get
                {
                    return overR;
                }
                set
                {
                    overR = value;
                }
            }
            public int CurVal
            {
                get
                {
                    return curVal;
                }
                set
                {
                    curVal = value;
                }
            }
            public int MyChannel
            {
                get
                {
                    return myChannel;
                }
                set
                {
                    myChannel = value;
                }
            }
            public double SyncDiff
            {
                get
                {
                    return syncDiff;
                }
                set
                {
                    syncDiff = value;
                }
            }
            public double PhaseShift
            {
                get
                {
                    return phaseShift;
                }
                set
                {
                    phaseShift = value;
                }
            }
            public bool DispDis
            {
                get
                {
                    return Convert.ToBoolean(dispdis);
                }
                set
                {
                    dispdis = Convert.ToByte(value);
                }
            }
            public double Angle
            {
                get
                {
                    return angle;
                }
                set
                {
                    angle = value;
                }
            }
            public bool OvrDis
            {
                get
                {
                    return Convert.ToBoolean(ovrDis);
                }
                set
                {
                    ovrDis = Convert.ToByte(value);
                }
            }
            public bool DispCPos
            {
                get
                {
                    return Convert.ToBoolean(dispCPos);
                }
            }
            public bool RefOk
            {
                get
                {
                    return Convert.ToBoolean(refOk);
                }
            }
            public int TCode
            {
                get
                {
                    return tCode;
                }
            }
            public UInt64 RndNum
            {
                get
                {
                    return rndNum;
                }
            }
            double gridShEcikl;       //Rotation angle position (gridshift)
            public double ECiklGridSh
            {
                get
                {
                    return gridShEcikl;
                }
            }
            double maxePosErr;        //Position error of spindle given by MAX-E
            public double MaxePosErr 
            {
                get
                {
                    return maxePosErr;
                }
                set
                {
                    maxePosErr = value;
                }
            }

            float motDrvRPM;            //Motor revolutions per minute        
            public float MotDrvRPM
            {
                get
                {
                    return motDrvRPM;
                }
            }
            float motDrvAbsCurr;        //Motor drive absolute current       
            public float MotDrvAbsCurr
            {
                get
                {
                    return motDrvAbsCurr;
                }
            }
            float motDrvBusVoltage;     //Motor drive bus voltage        
            public float MotDrvBusVoltage
            {
                get
                {
                    return motDrvBusVoltage;
                }
            }
            float motTemp;              //Executive motor temperature        
            public float MotTemp
            {
                get
                {
                    return motTemp;
                }
            }
            float motPower;             //Executive motor power consumption        
            public float MotPower
            {
                get
                {
                    return motPower;
                }
            }
        }
    }
}
