/*
 * Collects the machine's axis and spindle names for channel 0 into a static key/value table and
 * wraps them in the shared AxesSpindles object AxS. GetMachineData fills the table only while it
 * is empty, going through the axis, linear-name, rotary-name and spindle helpers, and then builds
 * AxS from the table; ClearAXSDatalist empties both so the next call rebuilds them. Other members
 * read single control parameters such as N1416, N106, N1338, N650 and N305, and they return the
 * unitTest fields instead when unitTestMode is set. Configuration problems found while collecting
 * names are reported through myMessage.
 */
using System;
using System.Collections.Generic;
using AlnoTo.Channel;
using AlnoTo.Measure;
using AlnoTo.Parameters;
using TelmeDor;
using MiriRel;
using SELRADOR.MainCtrls;


namespace SELRADOR.MachinePostProc
{
    public static class MachineData
    {
        #region Members

        /// <summary>
        /// Key names for dataList: the ToString() of each member is the key, e.g.
        /// "FirstRotaryAxis".
        /// </summary>
        public enum EMillMachineData { X, Y, Z, U, V, W, FirstRotaryAxis, SecondRotaryAxis, Plane, S1, S2, S3 };

        /// <summary>
        /// When true, the parameter readers below return the matching unitTest field and do not
        /// read the control.
        /// </summary>
        public static bool unitTestMode = false;//false on aina defaultti

        public static bool unitTestMillTurnVal = false;
        public static bool unitTestxAxDiamProgrammable = false;
        public static bool unitTestm6Value = false;
        public static int unitTestSMaxValue = 0;
        /// <summary>
        /// Returned by GetThisAxMaxFeedValue for every axis in unit test mode.
        /// </summary>
        public static int unitTestMaxFeedValue = 2000;//Manuaalissa mainittu default value tolle.

        /// <summary>
        /// Built by GetMachineData; null before the first successful build and after
        /// ClearAXSDatalist.
        /// </summary>
        public static AxesSpindles AxS = null;
        /// <summary>
        /// Maps EMillMachineData names and S1, S2, ... to the machine's axis or spindle names; a
        /// non-empty table is what marks the data as already collected.
        /// </summary>
        private static SortedList<string, string> dataList = new SortedList<string, string>();

        /// <summary>
        /// Index of the only channel read here; the spindle check compares it against ChannelNum +
        /// 1.
        /// </summary>
        public static readonly int ChannelNum = 0;
        #endregion Members

     
        #region Public methods
        /// <summary>
        /// Returns AxS itself, not dataList, so it can be null.
        /// </summary>
        public static AxesSpindles DataList
        {
            get { return AxS; }
        }
        
        /// <summary>
        /// Asettaa tiedon 5 akselisen koneen kaantoakseleista
        /// (Pakko ajaa aina ennen T400 lausekkeen lapikaynti)
        /// </summary>
        public static void GetMachineData()
        {
            // Without the realtime connection nothing is collected and AxS keeps its previous
            // value, which is null on first use.
            if (Config.RT_OK)
            {
                // The guard makes the build one-shot: AddDatalistVal uses SortedList.Add, which
                // throws on a key already present, so filling an already filled table again would
                // fail.
                if ((dataList.Count == 0)) //Kunhan kerran asetetaan
                {
                    SortedList<string, Axis> axisNames = new SortedList<string, Axis>();

                    // On the Mill control type the names are the fixed X, Y and Z and axisNames
                    // stays empty; every other type reads the plane, axis names, rotary axes and
                    // spindles from the control.
                    if (OperationListData.GetControlType() == Params.FormTypeEnum.Mill)
                    {
                        AddDatalistVal(EMillMachineData.X.ToString(), "X");
                        AddDatalistVal(EMillMachineData.Y.ToString(), "Y");
                        AddDatalistVal(EMillMachineData.Z.ToString(), "Z");
                    }
                    else
                    {
                        //to get spindle names for U,V,W and S1, S2, S3 when plane is set
                        GetAxisNames(ref axisNames);
                        // Stores G17 or G18 depending on the control type, or the error text from
                        // Plane for other types.
                        AddDatalistVal(EMillMachineData.Plane.ToString(), Plane);
                        GetAxisNameFromParam(axisNames);
                        GetSpindleNameFromParam();

                    }


                    // Each name defaults to empty, and GetMAchineDataValue also returns "" for a
                    // key never stored, so AxS gets "" for axes and spindles the machine does not
                    // have.
                    string tmpXAxisName = "";
                    string tmpYAxisName = "";
                    string tmpZAxisName = "";
                    string tmpUAxisName = "";
                    string tmpVAxisName = "";
                    string tmpWAxisName = "";
                    string tmpFirstRotAx = "";
                    string tmpSecondRotAx = "";
                    string tmpS1Spindle = "";
                    string tmpS2Spindle = "";
                    string tmpS3Spindle = "";


                    // Atm there is only one channel
                    tmpXAxisName = GetMAchineDataValue(EMillMachineData.X.ToString());
                    tmpYAxisName = GetMAchineDataValue(EMillMachineData.Y.ToString());
                    tmpZAxisName = GetMAchineDataValue(EMillMachineData.Z.ToString());
                    tmpUAxisName = GetMAchineDataValue(EMillMachineData.U.ToString());
                    tmpVAxisName = GetMAchineDataValue(EMillMachineData.V.ToString());
                    tmpWAxisName = GetMAchineDataValue(EMillMachineData.W.ToString());
                    tmpFirstRotAx = GetMAchineDataValue(EMillMachineData.FirstRotaryAxis.ToString());
                    tmpSecondRotAx = GetMAchineDataValue(EMillMachineData.SecondRotaryAxis.ToString());
                    tmpS1Spindle = GetMAchineDataValue(EMillMachineData.S1.ToString());
                    tmpS2Spindle = GetMAchineDataValue(EMillMachineData.S2.ToString());
                    tmpS3Spindle = GetMAchineDataValue(EMillMachineData.S3.ToString());



                    AxS = new AxesSpindles(axisNames,
                                           tmpXAxisName,
                                           tmpYAxisName,
                                           tmpZAxisName,
                                           tmpUAxisName,
                                           tmpVAxisName,
                                           tmpWAxisName,
                                           tmpFirstRotAx,
                                           tmpSecondRotAx,
                                           tmpS1Spindle,
                                           tmpS2Spindle,
                                           tmpS3Spindle
                        );
                }
            }
            else
            {
                string moduleName = "MachineData";

                string message = "RealTime is not ready!";   

                myMessage.SetMessage(moduleName, message, 600);

                // The same text is logged as a RealTimeConnectionError as well as shown.
                myMessage.SetMessageLogState(myMessage.MyMessageVals.RealTimeConnectionError, moduleName, message);
            }
        }

        /// <summary>
        /// Throws ArgumentException if the key is already present.
        /// </summary>
        private static void AddDatalistVal(string key, string val)
        {
            dataList.Add(key, val);
        }

        /// <summary>
        /// Lists the used spindles assigned to this channel in parameter order and stores them as
        /// S1, S2, ...: if spindles 0 and 2 qualify, S1 is spindle 0's display name and S2 is
        /// spindle 2's. Names beyond S3 are stored, but GetMachineData reads only S1 to S3. Nothing
        /// is added when SpDataMem is null.
        /// </summary>
        private static void GetSpindleNameFromParam()
        {
            List<string> tmpS = new List<string>();

            if (AlnoTo.Measure.Spindles.SpDataMem != null)
            {

                // MyChannel counts channels from 1, hence the comparison with ChannelNum + 1.
                for (int i = 0; i < Params.Spindle.Length; i++)
                {

                    //Spindle's channel should be assigned to "MyChannel"!
                    if (Params.ArraySpindlesUsed[i] && AlnoTo.Measure.Spindles.SpDataMem[i].MyChannel == (ChannelNum + 1))
                    {

                        tmpS.Add(Params.Spindle[i].DispName1);
                    }
                }

                for (int i = 0; i < tmpS.Count; i++)
                {
                    AddDatalistVal("S" + (i + 1), tmpS[i]);
                }
            }
        }

        /// <summary>
        /// Fills axisNames, keyed by display name, only while it is still empty, from the axes of
        /// channel ChannelNum. An axis is taken if it is visible, or, on a lathe, if it is rotary
        /// even when hidden. Two axes with the same display name make Add throw ArgumentException,
        /// which this method does not catch.
        /// </summary>
        public static void GetAxisNames(ref SortedList<string, Axis> axisNames)
        {

            if (axisNames.Count == 0)
            {
                if (Positions.ChannelAxisList.Count > 0)
                {
                    for (int i = 0; i < Positions.ChannelAxisList[ChannelNum].Count; i++)
                    {

                        // Maps the channel-local index i to the global axis index; a negative
                        // result means there is no axis and the entry is skipped.
                        int tmpAxIdx = Positions.CalGlobalAxisOriginIndex(i, ChannelNum);
                        int tmpMaxFeedValue = GetThisAxMaxFeedValue(tmpAxIdx);

                        if (tmpAxIdx > -1)
                        {
                            if (Axes.AxData[tmpAxIdx].Visible || (GetControlisTurn() && Params.Axis[tmpAxIdx].Rot))
                            {
                                //Turn machine doesn't show rot axis if x axis is prog as G71. But we need it anyhow.

                                axisNames.Add(Params.Axis[tmpAxIdx].DispName1, new Axis(Params.Axis[tmpAxIdx].DispName1, tmpAxIdx, Params.Axis[tmpAxIdx].Rot, Axes.AxData[tmpAxIdx].Diam, tmpMaxFeedValue));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stores the linear axis names first, then the rotary ones. Any exception, such as a
        /// duplicate key from two axes whose names start with U, is shown through myMessage and
        /// ends the lookup, so the rotary names can then be missing.
        /// </summary>
        private static void GetAxisNameFromParam(SortedList<string, Axis> axisNames)
        {
            try
            {


                foreach (string axN in axisNames.Keys)
                {
                    if (!axisNames[axN].IsRotary)
                    {
                        GetThisLinearAxisName(axN);
                    }

                }

                GetRotaryAxesNames(axisNames);

            }
            catch (Exception ex)
            { myMessage.SetMessage("MachineData", ex.Message, 151); }
        }

        private static void GetRotaryAxesNames(SortedList<string, Axis> axisNames)
        {

            // Lathe: each rotary axis is assigned by its N542 value read from realtime, where 1
            // makes it FirstRotaryAxis and 2 makes it SecondRotaryAxis. An axis claiming a slot
            // that is already taken is reported together with the holder and is not stored. Any
            // other positive value is reported. Zero, a negative value or a failed read only warns
            // for axes whose names start with C or B.
            if (GetControlisTurn())
            {
                //Turn machine: Rotary params & rotary spdl automatic select
                foreach (string axN in axisNames.Keys)
                {
                    if (axisNames[axN].IsRotary)
                    {
                        System.TypeCode tyc = System.TypeCode.Empty;
                        Int64 tmpVal = -1;
                        //Check if this rotary axis is already in use
                        int retVal = AlnoTo.Direct.Parameters.Params.GetInt64(542u, (uint)axisNames[axN].Ind, AlnoTo.Direct.Parameters.Params.ePrmSrc.SourceRTOnly, ref tmpVal, ref tyc); // N542

                        // retVal below zero means the read failed, and tmpVal starts at -1, so a
                        // failed read is never taken as a spindle number.
                        if (tmpVal > 0 && retVal >= 0)
                        {

                            if (tmpVal == 1)
                            {
                                // Keys are visited in sorted order, so for axes B and C both set
                                // to 1, B becomes FirstRotaryAxis and C is reported as a double
                                // assignment.
                                if (!dataList.ContainsKey(EMillMachineData.FirstRotaryAxis.ToString()))
                                {
                                    AddFirstRotaryAxis(axN);
                                }
                                else
                                {
                                    SetDoubleRotAxSpindle(axN, dataList[EMillMachineData.FirstRotaryAxis.ToString()], tmpVal);
                                }
                            }
                            else if (tmpVal == 2)
                            {
                                if (!dataList.ContainsKey(EMillMachineData.SecondRotaryAxis.ToString()))
                                {
                                    AddSecondRotaryAxis(axN);
                                }
                                else
                                {
                                    SetDoubleRotAxSpindle(axN, dataList[EMillMachineData.SecondRotaryAxis.ToString()], tmpVal);
                                }
                            }
                            else
                            {
                                string message = "N542 " + axN + " " + lorleToLang.Axis + " S" + tmpVal + " " + lorleToLang.SpindleConnection;

                                myMessage.SetMessage("MachineData", message, 151);
                            }
                        }
                        else
                        {
                            if (axN.StartsWith("C") || axN.StartsWith("B"))
                            {
                                string message = "N542 " + axN + " " + lorleToLang.Axis + " " + lorleToLang.SpindleConnectionMissing;
                                myMessage.SetMessageLogState(myMessage.MyMessageVals.SpindleConnectionMissing, "MachineData", message);
                            }
                        }
                    }
                }
            }
            else
            {
                //Mill machine: Rotary params
                int axNum = -1;

                // Mill: AxRot1 and AxRot2 hold global axis indices that are negative when unused;
                // the stored name here is Axis.Name, not the display name used on the lathe path.
                if (Params.Channel[ChannelNum].AxRot1 >= 0)
                {
                    axNum = Params.Channel[ChannelNum].AxRot1;

                    AddFirstRotaryAxis(Params.Axis[axNum].Name);
                }

                axNum = -1;

                if (Params.Channel[ChannelNum].AxRot2 >= 0)
                {
                    axNum = Params.Channel[ChannelNum].AxRot2;

                    AddSecondRotaryAxis(Params.Axis[axNum].Name);
                }


                if (dataList.ContainsKey(EMillMachineData.FirstRotaryAxis.ToString()))
                {
                    if (dataList.ContainsKey(EMillMachineData.SecondRotaryAxis.ToString()))
                    {
                        if (Mill5Ax.Is5AxMachine())
                        {
                            bool axCnfEnabled = false;
                            bool tt = false;
                            Int64 tmp2Long = 0;
                            TypeCode tyc = System.TypeCode.Empty;

                            // Bit 0x8 of N3212 sets tt and bit 0x4 sets axCnfEnabled; e.g. a value
                            // of 12 sets both, and 8 sets only tt.
                            AlnoTo.Direct.Parameters.Params.GetInt64(3212u, 0, AlnoTo.Direct.Parameters.Params.ePrmSrc.SourceParamOnly, ref tmp2Long, ref tyc);

                            tt = (tmp2Long & 0X8) != 0;
                            axCnfEnabled = (tmp2Long & 0X4) != 0;

                            // Expected bits by type: table-table needs both set, head-head needs
                            // both clear, and head-table needs tt set with axCnfEnabled clear; any
                            // other combination fills tmpMsg.
                            string tmpMsg = "";

                            //Check Rot Axis setting
                            if (Mill5Ax.IsTableTableMachine())
                            {
                                if (!tt || !axCnfEnabled) { tmpMsg = lorleToLang.RD_SelectRd1Rd2; }
                            }
                            else if (Mill5Ax.IsHeadHeadMachine())
                            {
                                if (tt || axCnfEnabled) { tmpMsg = lorleToLang.RD_SelectRd1Rd2; }
                            }
                            else if (Mill5Ax.IsHeadTableMachine())
                            {
                                if (axCnfEnabled || !tt) { tmpMsg = lorleToLang.RD_DeSelectRd1SelectRd2; }
                            }

                            // An empty tmpMsg means the bits match the type, or that the type is
                            // none of the three.
                            if (tmpMsg != "")
                            {
                                tmpMsg = tmpMsg.Insert(0, "N3212 5D Control: ");
                                myMessage.SetMessageLogState(myMessage.MyMessageVals.N3212_5DRotAxDirRD12, "MachineData", tmpMsg);
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reports that axName and alreadyUsedAxName both claim spindle sInd; nothing is stored for
        /// axName.
        /// </summary>
        private static void SetDoubleRotAxSpindle(string axName, string alreadyUsedAxName, Int64 sInd)
        {
            string message = "N542 " + axName + " " + alreadyUsedAxName + " " + lorleToLang.Axes + " " + "S" + sInd + " " + lorleToLang.SpindleConnection;
            myMessage.SetMessage("MachineData", message, 151);
        }

        private static void AddFirstRotaryAxis(string axName)
        {
            AddDatalistVal(EMillMachineData.FirstRotaryAxis.ToString(), axName);

        }

        private static void AddSecondRotaryAxis(string axName)
        {
            AddDatalistVal(EMillMachineData.SecondRotaryAxis.ToString(), axName);

        }

        /// <summary>
        /// Stores X, Y or Z only when the name is exactly the channel's base axis of that letter,
        /// so an axis such as X2 that is not the base axis is dropped. U, V and W are stored by
        /// first letter without that check, so two axes starting with U make Add throw. An empty
        /// name throws IndexOutOfRangeException at name[0].
        /// </summary>
        private static void GetThisLinearAxisName(string name)
        {
            int axNum = -1;

            switch (name[0])
            {
                case 'X':
                    // Channel[0] and Channel[ChannelNum] are the same entry while ChannelNum is 0.
                    if (Params.Channel[0].AxBaseX >= 0)
                    {
                        axNum = Params.Channel[ChannelNum].AxBaseX;

                        if (axNum >= 0 && name == Params.Axis[axNum].Name)
                        {
                            AddDatalistVal(EMillMachineData.X.ToString(), Params.Axis[axNum].Name);
                        }
                    }
                    break;
                case 'Y':
                    if (Params.Channel[0].AxBaseY >= 0)
                    {
                        axNum = Params.Channel[ChannelNum].AxBaseY;

                        if (axNum >= 0 && name == Params.Axis[axNum].Name)
                            AddDatalistVal(EMillMachineData.Y.ToString(), Params.Axis[axNum].Name);
                    }
                    break;
                case 'Z':
                    if (Params.Channel[0].AxBaseZ >= 0)
                    {
                        axNum = Params.Channel[ChannelNum].AxBaseZ;

                        if (axNum >= 0 && name == Params.Axis[axNum].Name)
                            AddDatalistVal(EMillMachineData.Z.ToString(), Params.Axis[axNum].Name);
                    }
                    break;
                case 'U':
                    AddDatalistVal(EMillMachineData.U.ToString(), name);
                    break;
                case 'V':
                    AddDatalistVal(EMillMachineData.V.ToString(), name);
                    break;
                case 'W':
                    AddDatalistVal(EMillMachineData.W.ToString(), name);
                    break;
                default: break;
            }
        }

        /// <summary>
        /// Mill and Mill2 give G17 and Lathe gives G18; any other type gives the error text, which
        /// GetMachineData then stores as the Plane value.
        /// </summary>
        public static string Plane
        {
            get
            {
                if (OperationListData.GetControlType() == Params.FormTypeEnum.Mill2 || OperationListData.GetControlType() == Params.FormTypeEnum.Mill)
                {
                    return "G17";
                }
                else if (OperationListData.GetControlType() == Params.FormTypeEnum.Lathe)
                {
                    return "G18";
                }

                return "Error! Control type is defined!";
            }
        }

        public static string Unit
        {
            get
            {
                return "G21";
            }
        }

        /// <summary>
        /// Returns "" for a key never stored, which GetMachineData passes on as an absent axis or
        /// spindle.
        /// </summary>
        public static string GetMAchineDataValue(string valueName)
        {
            string s = "";
            if ((dataList.ContainsKey(valueName)))
            {

                s = dataList[valueName];
            }
            return s;
        }

        /// <summary>
        /// Any negative AxBaseX comes back as -1; the Y, Z and rotary variants below work the same
        /// way.
        /// </summary>
        public static int GetXaxisNumber()
        {
            int aXNum = -1;

            if (Params.Channel[ChannelNum].AxBaseX >= 0)
            {
                aXNum = Params.Channel[ChannelNum].AxBaseX;
            }

            return aXNum;
        }

        public static int GetYaxisNumber()
        {
            int aYNum = -1;

            if (Params.Channel[ChannelNum].AxBaseY >= 0)
            {
                aYNum = Params.Channel[ChannelNum].AxBaseY;
            }

            return aYNum;
        }

        public static int GetZaxisNumber()
        {
            int aZNum = -1;

            if (Params.Channel[ChannelNum].AxBaseZ >= 0)
            {
                aZNum = Params.Channel[ChannelNum].AxBaseZ;
            }

            return aZNum;
        }

        public static int GetAxRot1axisNumber()
        {
            int aRotNum = -1;

            if (Params.Channel[ChannelNum].AxRot1 >= 0)
            {
                aRotNum = Params.Channel[ChannelNum].AxRot1;
            }

            return aRotNum;
        }

        public static int GetAxRot2axisNumber()
        {
            int aRotNum = -1;

            if (Params.Channel[ChannelNum].AxRot2 >= 0)
            {
                aRotNum = Params.Channel[ChannelNum].AxRot2;
            }

            return aRotNum;
        }

        /// <summary>
        /// Only the Lathe control type counts as turn; Mill2 and all other types do not.
        /// </summary>
        public static bool GetControlisTurn()
        {
            if (GetControlType() == Params.FormTypeEnum.Lathe)
            {
                return true;
            }

            return false;
        }

        public static Params.FormTypeEnum GetControlType()
        {
            return OperationListData.GetControlType();
        }

        /// <summary>
        /// Calls GetMachineData first so AxS exists when realtime is ready; returns true only on a
        /// lathe whose axis list has Y or an axis keyed C.
        /// </summary>
        public static bool GetTurnMachineWithMillingFunction()
        {
            GetMachineData();

            bool retVal = false;

            if (GetControlisTurn() && AxS != null) // "Turn"
            {
                if (GetTurnMachineWithYFunction() || AxS.AxList.ContainsKey("C")) // "Turn" machine with milling functions
                {
                    retVal = true;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Does not call GetMachineData: without AxS built it gives false.
        /// </summary>
        public static bool GetTurnMachineWithYFunction()
        {
            bool retVal = false;

            if (GetControlisTurn() && AxS != null)// "Turn"
            {
                if (AxS.AxList.ContainsKey("Y")) // "Turn" machine with milling functions
                {
                    retVal = true;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Tests bit 0x4 of N1416, so e.g. 5 (binary 101) gives true and 3 gives false. The read's
        /// return code is ignored, so only tmLong decides.
        /// </summary>
        public static bool GetMillTurnValue()
        {
            bool retVal = false;

            if (!unitTestMode)
            {
                //Mill/Turn values
                Int64 tmLong = 0;
                TypeCode tyc = System.TypeCode.Empty;

                AlnoTo.Direct.Parameters.Params.GetInt64(1416u, 0, AlnoTo.Direct.Parameters.Params.ePrmSrc.SourceParamOnly, ref tmLong, ref tyc); // N1416

                retVal = ((tmLong & 4) != 0);
            }
            else
            {
                retVal = unitTestMillTurnVal;
            }

            return retVal;
        }

        public static bool CheckXDiamIsProgrammable()
        {
            bool retVal = false;

            if (!unitTestMode)
            {
                Int64 tmLong = 0;

                TypeCode tyc = System.TypeCode.Empty;
                // Uses OperationListData.myChannelIndex, not ChannelNum. Convert.ToUInt32 throws
                // OverflowException if that channel has no X axis (negative AxBaseX). Bit 0x20 of
                // N106 for that axis decides the result.
                UInt32 tmpChannel = Convert.ToUInt32(OperationListData.myChannelIndex);
                UInt32 tmpXAx = Convert.ToUInt32(AlnoTo.Parameters.Params.Channel[tmpChannel].AxBaseX);

                AlnoTo.Direct.Parameters.Params.GetInt64(106u, tmpXAx, AlnoTo.Direct.Parameters.Params.ePrmSrc.SourceParamOnly, ref tmLong, ref tyc); // N106[X]
                retVal = ((tmLong & 0x20) != 0);
            }
            else
            {
                retVal = unitTestxAxDiamProgrammable;
            }

            return retVal;
        }

        public static bool GetM6Value()
        {
            bool retVal = false;
            if (!unitTestMode)
            {
                Int64 tmLong = 0;
                TypeCode tyc = System.TypeCode.Empty;

                // Bit 0x1 of N1338; GetNCToolNumber uses this result to decide whether M6 is
                // written.
                AlnoTo.Direct.Parameters.Params.GetInt64(1338u, 0, AlnoTo.Direct.Parameters.Params.ePrmSrc.SourceParamOnly, ref tmLong, ref tyc); // N1338

                retVal = ((tmLong & 0x1) != 0);
            }
            else
            {
                retVal = unitTestm6Value;
            }

            return retVal;
        }

        public static int GetMaxSpindleValue()
        {
            int retVal = 0;
            if (!unitTestMode)
            {
                Int64 tmLong = 0;

                TypeCode tyc = System.TypeCode.Empty;

                // Convert.ToInt32 throws OverflowException if N650 is outside the int range.
                AlnoTo.Direct.Parameters.Params.GetInt64(650u, 0, AlnoTo.Direct.Parameters.Params.ePrmSrc.SourceParamOnly, ref tmLong, ref tyc);// N650

                retVal = Convert.ToInt32(tmLong);
            }
            else
            {
                retVal = unitTestSMaxValue;
            }

            return retVal;
        }

        public static int GetThisAxMaxFeedValue(int axisId)
        {
            int retVal = 0;

            if (!unitTestMode)
            {
                double feed = 0;
                // Only a return of 0 from GetDouble counts as success; otherwise 0 is returned.
                // Convert.ToInt32 rounds to nearest with ties to even, so 1500.5 gives 1500 and
                // 1501.5 gives 1502.
                if (AlnoTo.Direct.Parameters.Params.GetDouble(305u, (uint)axisId, AlnoTo.Direct.Parameters.Params.ePrmSrc.SourceRTOnly, ref feed) == 0)//N305[this Ax]
                {
                    retVal = Convert.ToInt32(feed);
                }
            }
            else
            {
                retVal = unitTestMaxFeedValue;
            }

            return retVal;
        }

        /// <summary>
        /// Resets the one-shot state so the next GetMachineData call rebuilds dataList and AxS.
        /// </summary>
        public static void ClearAXSDatalist()
        {
            dataList.Clear();
            MachineData.AxS = null;
        }

        #endregion Public methods
    }
}
