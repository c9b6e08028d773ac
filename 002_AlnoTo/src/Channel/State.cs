using System;
using VELRETORInternal;
using AlnoTo.Direct.Channel;
using AlnoTo.Direct;
using AlnoTo.Direct.Math;
using System.Threading;
using AlnoTo.Parameters;
using AlnoTo.Measure;
namespace AlnoTo.Channel
{
    public class State
    {
        /// <summary>Index into Common.State.NCAccessProtect; scount = 7 inferred from the AccessPlc07_TRCTR message FCount shows.</summary>
        public enum _access
        {
            scount = 7,
            // the other protected items (their texts: Language.AccessPlc00_DIR, 02_WOFFS, 03_COMPG, 04_COMPW, 05_TLTAB, 11_PLC, 12_SVRC)
            CreateOverwriteFolderFilesProtect = 0, ncdisk = 0, WriteWorkOffsetsTableProtect = 2, WriteToolGeometryProtect = 3, WriteToolWearProtect = 4,
            PLC = 11, plum = 12, AccLGrpLifetimeTable = 5,
        }

        /// <summary>Mode column of Programs.ChProgLevelMdiAut (0 = MDI, 1 = automatic, as FVarCommon and FPos use them).</summary>
        public enum ChannelState { Mdi = 0, Automatic = 1 }

        #region definice struktur 
        private static AlnoTo.Direct.Channel.State.tChState ChState = new AlnoTo.Direct.Channel.State.tChState();

        //Atributy
        public static AlnoTo.Direct.Channel.State.tChState[] ChMemState = null;

        public static bool[] ArrayTest = null;

        public static int EnableSpindleToolNr = 0;

        private static int toolNr = 0;

        private static System.Threading.Thread hIntdDlgMsgThrd = null;
        private static int ActIntdMsgCh = -1;

        private static AlnoTo.Direct.Channel.ActiveToolComp.sChIntdModalData IntdToolCompValue;
        private static AlnoTo.Direct.Channel.ActiveToolComp.sChIntdModalData CurrentToolCompValue;
        #endregion


        //Metody
        #region Metody



        /// <summary>
        /// Initializes static members.
        /// </summary>
        public static void Init()
        {
            if(ChMemState == null)
                ChMemState = new AlnoTo.Direct.Channel.State.tChState[Config.NumberOfChannels];
            if(ArrayTest == null)
                ArrayTest = new bool[Config.NumberOfChannels];
        }



        /// <summary>
        /// Refreshes virtual channels.
        /// </summary>
        public unsafe static void RefreshChanels()
        {
            bool bIntdChanged = false;
            bool bMoveOperationChanged = false;
            bool bMove5DChanged = false;

            AlnoTo.Direct.Channel.State.ChGCode g102;
            g102 = new AlnoTo.Direct.Channel.State.ChGCode();
            AlnoTo.Direct.Channel.State.tMCode defaultMCodes;
            defaultMCodes = new AlnoTo.Direct.Channel.State.tMCode();
            AlnoTo.Direct.Channel.TimersCounters.sTimersCounters defaultCounters;
            defaultCounters = new AlnoTo.Direct.Channel.TimersCounters.sTimersCounters();

            string strActivePlane = "";

            for(int i = 0; i < Config.NumberOfChannels; i++)
            {
                // Only use the channel if we need it
                if(Params.ArrayChannelsUsed[i])
                {
                    g102.Init();
                    int iRetVal = 0;
                    if(Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
                    {                // get local data
                        StateInternal.GetGCodes(i, ref g102);
                        defaultMCodes = *StateInternal.GetPtrMCodes(i);
                        defaultCounters = *StateInternal.GetPtrCounters(i);
                        ChState = *StateInternal.GetPtrChState(i);
                        iRetVal = 1;
                    }
                    else
                    {                // send request for data through communication
                        iRetVal = AlnoTo.Direct.Channel.State.GetChAllState(i, ref ChState, ref g102, ref defaultMCodes, ref defaultCounters);
                    }

                    if(Convert.ToBoolean(iRetVal))
                    {
                        // data retrieved properly
                        #region feed + orovaka
                        ChMemState[i].ActFeed = ChState.ActFeed;
                        ChMemState[i].SecCorrX = ChState.SecCorrX;
                        ChMemState[i].SecCorrY = ChState.SecCorrY;
                        ChMemState[i].SecCorrZ = ChState.SecCorrZ;

                        #endregion

                        #region data set symbolic axis name

                        Positions.BasicRotInfo[i].RotAng = ChState.BasicRotVal;
                        Positions.BasicRotInfo[i].AxLog1 = ChState.BasicRotLogAx1;
                        Positions.BasicRotInfo[i].AxLog2 = ChState.BasicRotLogAx2;
                        Positions.BasicRotInfo[i].Ax1 = Positions.CalGlobalAxisIndex(Positions.BasicRotInfo[i].AxLog1, i);
                        Positions.BasicRotInfo[i].Ax2 = Positions.CalGlobalAxisIndex(Positions.BasicRotInfo[i].AxLog2, i);

                        ChMemState[i].CylindricalSize = ChState.CylindricalSize;
                        ChMemState[i].CylPolState = ChState.CylPolState;

                        Positions.CylindricalInfo[i].CylSize = ChState.CylindricalSize;
                        Positions.CylindricalInfo[i].AxLog1 = ChState.BasisAxis1;
                        Positions.CylindricalInfo[i].AxLog2 = ChState.BasisAxis2;
                        Positions.CylindricalInfo[i].Ax1 = Positions.CalGlobalAxisOriginIndex(Positions.CylindricalInfo[i].AxLog1, i);
                        Positions.CylindricalInfo[i].Ax2 = Positions.CalGlobalAxisOriginIndex(Positions.CylindricalInfo[i].AxLog2, i);
                        strActivePlane = "G" + ModalInfo.Ggroup[i, 2];
                        if(Params.Channel[i].Type != Params.FormTypeEnum.Robot)
                        {
                            if(Positions.CylindricalInfo[i].Ax1 > -1)
                                strActivePlane += " " + Params.Axis[Positions.CylindricalInfo[i].Ax1].DispName1;
                            else
                                strActivePlane += "xx";
                            if(Positions.CylindricalInfo[i].Ax2 > -1)
                                strActivePlane += "-" + Params.Axis[Positions.CylindricalInfo[i].Ax2].DispName1;
                            else
                                strActivePlane += " - xx";
                        }

                        Positions.PlaneInfo[i] = strActivePlane;
                        #endregion

                        #region set Ch mode
                        if((ChState.Jog != ChMemState[i].Jog) || (ChState.Incr != ChMemState[i].Incr) || (ChState.Hndl != ChMemState[i].Hndl) || (ChState.Ref != ChMemState[i].Ref) || (ChState.Edit != ChMemState[i].Edit) || (ChState.Aut != ChMemState[i].Aut) || (ChState.Mdi != ChMemState[i].Mdi) || (ChState.Sbex != ChMemState[i].Sbex))
                        {
                            // change detected
                            if(ChState.Sbex!=ChMemState[i].Sbex && ChMemState[i].Sbex==1)
                            {
                                // SBX exit
                                Programs.ActiveSingleBlock[i]=null;
                            }

                            ChMemState[i].Jog = ChState.Jog;
                            ChMemState[i].Incr = ChState.Incr;
                            ChMemState[i].Hndl = ChState.Hndl;
                            ChMemState[i].Ref = ChState.Ref;
                            ChMemState[i].Edit = ChState.Edit;
                            ChMemState[i].Aut = ChState.Aut;
                            ChMemState[i].Mdi = ChState.Mdi;
                            ChMemState[i].Sbex = ChState.Sbex;

                            //Call event - Operational mode change - automatically with autorefresh
                            EventOperationModesFire(i, GetChMode(i));
                        }
                        #endregion

                        #region test
                        if((ChState.TEST != ChMemState[i].TEST) || (ChState.MLOCK != ChMemState[i].MLOCK) || (ChState.FLOCK != ChMemState[i].FLOCK))
                        {
                            ChMemState[i].TEST = ChState.TEST;
                            ChMemState[i].MLOCK = ChState.MLOCK;
                            ChMemState[i].FLOCK = ChState.FLOCK;

                            //refresh binary array data
                            ArrayTest[i] = Convert.ToBoolean(ChMemState[i].MLOCK) || Convert.ToBoolean(ChMemState[i].TEST);

                            //Call event - Operational mode change - automatically with autorefresh
                            EventOperationTestFire(i);
                        }
                        #endregion

                        #region DryRun
                        if(ChState.DRYRUN != ChMemState[i].DRYRUN)
                        {
                            ChMemState[i].DRYRUN = ChState.DRYRUN;

                            //Call event - Operational mode change - automatically with autorefresh
                            EventOperationDryRunFire(i);
                        }
                        #endregion

                        #region spindle log and phys
                        if((ChState.ActSpindleLog != ChMemState[i].ActSpindleLog) || (ChState.ActSpindlePhys != ChMemState[i].ActSpindlePhys))
                        {
                            ChMemState[i].ActSpindleLog = ChState.ActSpindleLog;
                            ChMemState[i].ActSpindlePhys = ChState.ActSpindlePhys;

                            //Call event - Operational mode change - automatically with autorefresh
                            EventSpindleIndexFire(i);
                        }
                        #endregion

                        #region communication
                        if(ChState.Move != ChMemState[i].Move)
                        {
                            ChMemState[i].Move = ChState.Move;

                            //Call event - Operational move change - automatically with autorefresh
                            EventMoveFire(i);
                        }
                        if(ChState.HOLD != ChMemState[i].HOLD)
                        {
                            ChMemState[i].HOLD = ChState.HOLD;

                            //Call event - Operational hold change - automatically with autorefresh
                            EventHoldFire(i);
                        }
                        if(ChState.Wait != ChMemState[i].Wait)
                        {
                            ChMemState[i].Wait = ChState.Wait;

                            //Call event - Operational Wait change - automatically with autorefresh
                            EventWaitFire(i);
                        }
                        if(ChState.INTD != ChMemState[i].INTD)
                        {
                            bIntdChanged = true;
                            ChMemState[i].INTD = ChState.INTD;

                            //Call event - Operational INTD change - automatically with autorefresh
                            EventINTDFire(i);
                        }
                        else
                            bIntdChanged = false;
                        if(ChState.Fin != ChMemState[i].Fin)
                        {
                            ChMemState[i].Fin = ChState.Fin;

                            //Call event - Operational Fin change - automatically with autorefresh
                            EventFinFire(i);
                        }
                        if(ChState.SyncWait != ChMemState[i].SyncWait)
                        {
                            ChMemState[i].SyncWait = ChState.SyncWait;

                            //Call event - Operational SyncWait change - automatically with autorefresh
                            EventSyncWaitFire(i);
                        }
                        if(ChState.RetractRun != ChMemState[i].RetractRun)
                        {
                            ChMemState[i].RetractRun = ChState.RetractRun;

                            //Call event - Retraction Run - automatically with autorefresh
                            EventRetractRunFire(i);
                        }
                        if(ChState.Pos != ChMemState[i].Pos)
                        {
                            ChMemState[i].Pos = ChState.Pos;

                            //Call event - Position reached - automatically with autorefresh
                            EventPosFire(i);
                        }
                        if((ChState.Start != ChMemState[i].Start) || (ChState.Stop != ChMemState[i].Stop) || bIntdChanged == true)
                        {
                            ChMemState[i].Start = ChState.Start;
                            ChMemState[i].Stop = ChState.Stop;

                            //Call event - Operational state change - automatically with autorefresh
                            EventStartStopFire(i);
                        }
                        #endregion

                        #region overrides
                        if((ChState.FOverride != ChMemState[i].FOverride) || (ChState.ROverride != ChMemState[i].ROverride))
                        {
                            ChMemState[i].FOverride = ChState.FOverride;
                            ChMemState[i].ROverride = ChState.ROverride;

                            // Call event - override change - automatically with autorefresh
                            EventOverrideFire(i);
                        }
                        #endregion

                        #region feed change
                        if(ChState.MmRot != ChMemState[i].MmRot)
                        {
                            ChMemState[i].MmRot = ChState.MmRot;

                            //Call event - Feed change flip - automatically with autorefresh
                            EventFeedChangeMMRotFire(i);
                        }
                        #endregion

                        #region INCR value
                        if(ChState.IncrVal != ChMemState[i].IncrVal)
                        {
                            ChMemState[i].IncrVal = ChState.IncrVal;

                            // Call event - incr value change - automatically with autorefresh
                            EventIncrValFire(i, ChState.IncrVal);
                        }
                        #endregion

                        #region tool/cutter length corrector number

                        if(ChState.iLengthCorrCell != ChMemState[i].iLengthCorrCell)
                        {
                            ChMemState[i].iLengthCorrCell = ChState.iLengthCorrCell;
                            ActiveToolComp.RefreshData(i, ChMemState[i].iLengthCorrCell, ChMemState[i].iRadiusCorrCell);
                            EventLengthCorrCellFire(i, ChState.iLengthCorrCell);
                        }
                        #endregion

                        #region tool/cutter radius corrector number

                        if(ChState.iRadiusCorrCell != ChMemState[i].iRadiusCorrCell 
                            || ChState.ToolRadius != ChMemState[i].ToolRadius
                            || ChState.QValue != ChMemState[i].QValue
                            )
                        {
                            ChMemState[i].iRadiusCorrCell = ChState.iRadiusCorrCell;
                            ChMemState[i].ToolRadius = ChState.ToolRadius;
                            ChMemState[i].QValue = ChState.QValue;
                            ActiveToolComp.RefreshData(i, ChMemState[i].iLengthCorrCell, ChMemState[i].iRadiusCorrCell);
                            EventRadiusCorrCellFire(i, ChState.iRadiusCorrCell);
                        }
                        #endregion

                        #region Set feedrate

                        if(ChState.SetFeed != ChMemState[i].SetFeed)
                        {
                            ChMemState[i].SetFeed = ChState.SetFeed;
                            EventSetFeedFire(i, ChState.SetFeed);
                        }
                        #endregion

                        #region Tool number
                        toolNr = ChState.ToolNumber;
                        if((EnableSpindleToolNr & (1 << i)) != 0)
                        {
                            if(ChState.ActSpindlePhys >= 0 && ChState.ActSpindlePhys < Config.NumberOfSpindles)
                                toolNr = AlnoTo.Measure.Spindles.SpDataMem[ChState.ActSpindlePhys].TCode;
                            else
                                toolNr = 0;
                        }

                        if(toolNr != ChMemState[i].ToolNumber)
                        {
                            ChMemState[i].ToolNumber = toolNr;
                            EventToolNumberFire(i, toolNr);
                        }
                        #endregion

                        #region Disable Override

                        if(ChState.DisOvr != ChMemState[i].DisOvr)
                        {
                            ChMemState[i].DisOvr = ChState.DisOvr;
                            EventDisOvrFire(i);
                        }
                        #endregion

                        #region Table calibration
                        if(
                            (ChState.TLCalibrate != ChMemState[i].TLCalibrate) ||
                            (ChState.WPCalibrate != ChMemState[i].WPCalibrate) ||
                            (ChMemState[i].TLSpSel != ChState.TLSpSel) ||
                            (ChMemState[i].WPSpSel != ChState.WPSpSel) ||
                            (ChMemState[i].OffsetNo != ChState.OffsetNo)
                            )
                        {
                            ChMemState[i].TLCalibrate = ChState.TLCalibrate;
                            ChMemState[i].WPCalibrate = ChState.WPCalibrate;
                            ChMemState[i].TLSpSel = ChState.TLSpSel;
                            ChMemState[i].WPSpSel = ChState.WPSpSel;
                            ChMemState[i].OffsetNo = ChState.OffsetNo;
                            EventTouchTlWpChangeFire(i, false);
                        }
                        #endregion

                        #region Touch Mask
                        if(ChMemState[i].TouchMask != ChState.TouchMask)
                        {
                            ChMemState[i].TouchMask = ChState.TouchMask;
                            // touch enable goes from 0 to something
                            if(ChState.TouchMask != 0)
                                EventTouchTlWpChangeFire(i, true);
                        }
                        #endregion

                        #region Block Search
                        BlockSearch.RefreshBlockSrch(i, ChState.BlockSrchState);
                        #endregion

                        #region G,M codes
                        //get G-codes
                        ModalInfo.RefreshGCoce(i, g102);

                        //get M-cdoes
                        ModalInfo.RefreshMCoce(i, defaultMCodes);
                        #endregion

                        #region Counters + times
                        TimersCounters.RefreshCounters(i, defaultCounters);
                        #endregion

                        #region Graphics - Trajectory Buffer count + VectorID
                        //get count and vector ID
                        ChMemState[i].GraphBuffCount = ChState.GraphBuffCount;
                        ChMemState[i].GraphBuffVectorId = ChState.GraphBuffVectorId;
                        ChMemState[i].GraphBuffClearCounter = ChState.GraphBuffClearCounter;

                        #endregion

                        #region 5D operation move change
                        bMove5DChanged = GetOperation5DMove(ChMemState[i].CN_2, ChState.CN_2,
                                                                    ChMemState[i].CN_3, ChState.CN_3, ref bMoveOperationChanged);
                        ChMemState[i].CN_1 = ChState.CN_1;
                        ChMemState[i].CN_2 = ChState.CN_2;
                        ChMemState[i].CN_3 = ChState.CN_3;
                        ChMemState[i].CP_2 = ChState.CP_2;

                        // call event if there is any change
                        if(bMoveOperationChanged)
                        {
                            EventOperationMoveChangeFire(i);
                        }

                        // call event if there is any change
                        if(bMove5DChanged)
                        {
                            EventOperation5DMoveChangeFire(i);
                        }
                        #endregion

                        #region Robot info
                        if(AlnoTo.Parameters.Params.Channel[i].Type == Params.FormTypeEnum.Robot)
                        {
                            ChMemState[i].Robot_Posture = ChState.Robot_Posture;
                            ChMemState[i].Robot_SingularDistanceX = ChState.Robot_SingularDistanceX;
                            ChMemState[i].Robot_SingularDistanceY = ChState.Robot_SingularDistanceY;
                            ChMemState[i].Robot_SingularDistanceZ = ChState.Robot_SingularDistanceZ;
                        }
                        #endregion

                        #region ToolLife
                        if(ChMemState[i].ActToolLifeSt != ChState.ActToolLifeSt
                            || ChMemState[i].ActToolRemainLife != ChState.ActToolRemainLife
                            || ChMemState[i].NoOfRemainSisterTools != ChState.NoOfRemainSisterTools)
                        {
                            ChMemState[i].ActToolLifeSt = ChState.ActToolLifeSt;
                            ChMemState[i].ActToolRemainLife = ChState.ActToolRemainLife;
                            ChMemState[i].NoOfRemainSisterTools = ChState.NoOfRemainSisterTools;
                        }
                        #endregion





                    }
                }
            }    // for
        }    // RefreshChanels



        /// <summary>
        /// Intds the DLG MSG main.
        /// </summary>
        static void IntdDlgMsgMain()
        {
            hIntdDlgMsgThrd = null;
        }



        /// <summary>
        /// Gets the operation5 d move.
        /// </summary>
        /// <param name="cN_2_old">The c n_2_ old.</param>
        /// <param name="cN_2_new">The c n_2_ new.</param>
        /// <param name="cN_3_old">The c n_3_ old.</param>
        /// <param name="cN_3_new">The c n_3_ new.</param>
        /// <param name="bChangemove">if set to <c>true</c> [b changemove].</param>
        /// <returns>true if the 5D move type changed.</returns>
        static bool GetOperation5DMove(AlnoTo.Direct.Channel.State.tChNc2 cN_2_old, AlnoTo.Direct.Channel.State.tChNc2 cN_2_new,
                           AlnoTo.Direct.Channel.State.tChNc3 cN_3_old, AlnoTo.Direct.Channel.State.tChNc3 cN_3_new, ref bool bChangemove)
        {
            bool b5DChangeType = false;
            Direct.Channel.State.tChNc3 iTempState3 = Direct.Channel.State.tChNc3.TAXF | Direct.Channel.State.tChNc3.TRGAF | Direct.Channel.State.tChNc3.TTCRF | Direct.Channel.State.tChNc3.TBLB;


            // do we change TT/TP, transformation, rotary axes grouping and three point type axes
            Direct.Channel.State.tChNc3 iCN_3_old = (cN_3_old & iTempState3);
            Direct.Channel.State.tChNc3 iCN_3_new = (cN_3_new & iTempState3);
            b5DChangeType = (iCN_3_old != iCN_3_new);

            iTempState3 = Direct.Channel.State.tChNc3.WMCAXF;
            // check operation move change
            iCN_3_old = (cN_3_old & iTempState3);
            iCN_3_new = (cN_3_new & iTempState3);

            Direct.Channel.State.tChNc2 iTempState2 = Direct.Channel.State.tChNc2.NOANGCA;
            // check operation move change
            Direct.Channel.State.tChNc2 iCN_2_old = (cN_2_old & iTempState2);
            Direct.Channel.State.tChNc2 iCN_2_new = (cN_2_new & iTempState2);

            bChangemove = (iCN_3_old != iCN_3_new)
                            || (iCN_2_old != iCN_2_new);

            return b5DChangeType;
        }   // GetOperation5DMove 



        /// <summary>
        /// Gets the CH mode.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        /// <returns>channel modes</returns>
        public static int GetChMode(int chIndex)
        {
            IntBits iBinArray = new Direct.Math.IntBits(0);

            iBinArray.IntNumber = 0;

            try
            {
                iBinArray[0] = (Convert.ToBoolean(ChMemState[chIndex].Jog));
                iBinArray[1] = (Convert.ToBoolean(ChMemState[chIndex].Incr));
                iBinArray[2] = (Convert.ToBoolean(ChMemState[chIndex].Hndl));
                iBinArray[3] = (Convert.ToBoolean(ChMemState[chIndex].Ref));
                iBinArray[4] = (Convert.ToBoolean(ChMemState[chIndex].Edit));
                iBinArray[5] = (Convert.ToBoolean(ChMemState[chIndex].Aut));
                iBinArray[6] = (Convert.ToBoolean(ChMemState[chIndex].Mdi));
                iBinArray[7] = (Convert.ToBoolean(ChMemState[chIndex].Sbex));

            }
            catch { }
            return (iBinArray.IntNumber);
        }
        #endregion

        //Events delegates

        /// <summary>
        /// Delegate for event OperationModes.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        /// <param name="chModes">The channel modes.</param>
        /// <param name="e">The <see cref="T:System.EventArgs" /> instance containing the event data.</param>
        public delegate void EventOperationModesDelegate(int chIndex, int chModes, System.EventArgs e);



        /// <summary>
        /// Occurs when OperationModes changed.
        /// </summary>
        public static event EventOperationModesDelegate EventOperationModes
        {
            add
            {
                _rModes += value;
            }
            remove
            {
                _rModes -= value;
            }
        }



        /// <summary>
        /// Called to all instances which wants event OperationModes.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        /// <param name="chModes">The channel modes.</param>
        private static void EventOperationModesFire(int chIndex, int chModes)
        {
            if(_rModes == null)
                return;    //No invoke required

            if(AutoRefresh.MainControl != null)
                AutoRefresh.MainControl.Invoke(_rModes, chIndex, chModes, new System.EventArgs());
            else
                _rModes(chIndex, chModes, new System.EventArgs());
        }



        /// <summary>
        /// Delegate for event SpindleIndex.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        /// <param name="e">The <see cref="T:System.EventArgs" /> instance containing the event data.</param>
        public delegate void EventSpindleIndexDelegate(int chIndex, System.EventArgs e);



        /// <summary>
        /// Occurs when SpindleIndex changed.
        /// </summary>
        public static event EventSpindleIndexDelegate EventSpindleIndex
        {
            add
            {
                _rSpindleIndex += value;
            }
            remove
            {
                _rSpindleIndex -= value;
            }
        }



        /// <summary>
        /// Called to all instances which wants event SpindleIndex.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        private static void EventSpindleIndexFire(int chIndex)
        {
            if(_rSpindleIndex == null)
                return;    //No invoke required

            if(AutoRefresh.MainControl != null)
                AutoRefresh.MainControl.Invoke(_rSpindleIndex, chIndex, new System.EventArgs());
            else
                _rSpindleIndex(chIndex, new System.EventArgs());
        }



        /// <summary>
        /// Delegate for event OperationTest.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        /// <param name="e">The <see cref="T:System.EventArgs" /> instance containing the event data.</param>
        public delegate void EventOperationTestDelegate(int chIndex, System.EventArgs e);



        /// <summary>
        /// Occurs when OperationTest changed.
        /// </summary>
        public static event EventOperationTestDelegate EventOperationTest
        {
            add
            {
                _rOpTest += value;
            }
            remove
            {
                _rOpTest -= value;
            }
        }



        /// <summary>
        /// Called to all instances which wants event OperationTest.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        private static void EventOperationTestFire(int chIndex)
        {
            if(_rOpTest == null)
                return;    //No invoke required

            if(AutoRefresh.MainControl != null)
                AutoRefresh.MainControl.Invoke(_rOpTest, chIndex, new System.EventArgs());
            else
                _rOpTest(chIndex, new System.EventArgs());
        }



        /// <summary>
        /// Delegate for event OperationDryRun.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        /// <param name="e">The <see cref="T:System.EventArgs" /> instance containing the event data.</param>
        public delegate void EventOperationDryRunDelegate(int chIndex, System.EventArgs e);



        /// <summary>
        /// Occurs when OperationDryRun changed.
        /// </summary>
        public static event EventOperationDryRunDelegate EventOperationDryRun
        {
            add
            {
                _rOpDry += value;
            }
            remove
            {
                _rOpDry -= value;
            }
        }



        /// <summary>
        /// Called to all instances which wants event OperationDryRun.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        private static void EventOperationDryRunFire(int chIndex)
        {
            if(_rOpDry == null)
                return;    //No invoke required

            if(AutoRefresh.MainControl != null)
                AutoRefresh.MainControl.Invoke(_rOpDry, chIndex, new System.EventArgs());
            else
                _rOpDry(chIndex, new System.EventArgs());
        }



        /// <summary>
        /// Delegate for event Move.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        /// <param name="e">The <see cref="T:System.EventArgs" /> instance containing the event data.</param>
        public delegate void EventMoveDelegate(int chIndex, System.EventArgs e);
        /// <summary>
        /// Occurs when Move changed.
        /// </summary>
        public static event EventMoveDelegate EventMove
        {
            add
            {
                _rMove += value;
            }
            remove
            {
                _rMove -= value;
            }
        }



        /// <summary>
        /// Called to all instances which wants event Move.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        private static void EventMoveFire(int chIndex)
        {
            if(_rMove == null)
                return;    //No invoke required

            if(AutoRefresh.MainControl != null)
                AutoRefresh.MainControl.Invoke(_rMove, chIndex, new System.EventArgs());
            else
                _rMove(chIndex, new System.EventArgs());
        }
        #region events delegates

        /// <summary>
        /// Delegate for event Hold.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        /// <param name="e">The <see cref="T:System.EventArgs" /> instance containing the event data.</param>
        public delegate void EventHoldDelegate(int chIndex, System.EventArgs e);



        /// <summary>
        /// Occurs when Hold changed.
        /// </summary>
        public static event EventHoldDelegate EventHold
        {
            add
            {
                _rHold += value;
            }
            remove
            {
                _rHold -= value;
            }
        }



        /// <summary>
        /// Called to all instances which wants event Hold.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        private static void EventHoldFire(int chIndex)
        {
            if(_rHold == null)
                return;    //No invoke required

            if(AutoRefresh.MainControl != null)
                AutoRefresh.MainControl.Invoke(_rHold, chIndex, new System.EventArgs());
            else
                _rHold(chIndex, new System.EventArgs());
        }



        /// <summary>
        /// Delegate for event Wait.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        /// <param name="e">The <see cref="T:System.EventArgs" /> instance containing the event data.</param>
        public delegate void EventWaitDelegate(int chIndex, System.EventArgs e);



        /// <summary>
        /// Occurs when Wait changed.
        /// </summary>
        public static event EventWaitDelegate EventWait
        {
            add
            {
                _rWait += value;
            }
            remove
            {
                _rWait -= value;
            }
        }



        /// <summary>
        /// Called to all instances which wants event Wait.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        private static void EventWaitFire(int chIndex)
        {
            if(_rWait == null)
                return;    //No invoke required

            if(AutoRefresh.MainControl != null)
                AutoRefresh.MainControl.Invoke(_rWait, chIndex, new System.EventArgs());
            else
                _rWait(chIndex, new System.EventArgs());
        }



        /// <summary>
        /// Delegate for event INTD.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        /// <param name="e">The <see cref="T:System.EventArgs" /> instance containing the event data.</param>
        public delegate void EventINTDDelegate(int chIndex, System.EventArgs e);



        /// <summary>
        /// Occurs when INTD changed.
        /// </summary>
        public static event EventINTDDelegate EventINTD
        {
            add
            {
                _rINTD += value;
            }
            remove
            {
                _rINTD -= value;
            }
        }



        /// <summary>
        /// Called to all instances which wants event INTD.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        private static void EventINTDFire(int chIndex)
        {
            if(_rINTD == null)
                return;    //No invoke required

            if(AutoRefresh.MainControl != null)
                AutoRefresh.MainControl.Invoke(_rINTD, chIndex, new System.EventArgs());
            else
                _rINTD(chIndex, new System.EventArgs());
        }



        /// <summary>
        /// Delegate for event Fin.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        /// <param name="e">The <see cref="T:System.EventArgs" /> instance containing the event data.</param>
        public delegate void EventFinDelegate(int chIndex, System.EventArgs e);



        /// <summary>
        /// Occurs when Fin changed.
        /// </summary>
        public static event EventFinDelegate EventFin
        {
            add
            {
                _rFin += value;
            }
            remove
            {
                _rFin -= value;
            }
        }



        /// <summary>
        /// Called to all instances which wants event Fin.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        private static void EventFinFire(int chIndex)
        {
            if(_rFin == null)
                return;    //No invoke required

            if(AutoRefresh.MainControl != null)
                AutoRefresh.MainControl.Invoke(_rFin, chIndex, new System.EventArgs());
            else
                _rFin(chIndex, new System.EventArgs());
        }



        /// <summary>
        /// Delegate for event SyncWait.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        /// <param name="e">The <see cref="T:System.EventArgs" /> instance containing the event data.</param>
        public delegate void EventSyncWaitDelegate(int chIndex, System.EventArgs e);



        /// <summary>
        /// Occurs when SyncWait changed.
        /// </summary>
        public static event EventSyncWaitDelegate EventSyncWait
        {
            add
            {
                _rSyncWait += value;
            }
            remove
            {
                _rSyncWait -= value;
            }
        }



        /// <summary>
        /// Called to all instances which wants event SyncWait.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        private static void EventSyncWaitFire(int chIndex)
        {
            if(_rSyncWait == null)
                return;    //No invoke required

            if(AutoRefresh.MainControl != null)
                AutoRefresh.MainControl.Invoke(_rSyncWait, chIndex, new System.EventArgs());
            else
                _rSyncWait(chIndex, new System.EventArgs());
        }



        /// <summary>
        /// Delegate for event RetractRun.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        /// <param name="e">The <see cref="T:System.EventArgs" /> instance containing the event data.</param>
        public delegate void EventRetractRunDelegate(int chIndex, System.EventArgs e);



        /// <summary>
        /// Occurs when RetractRun changed.
        /// </summary>
        public static event EventRetractRunDelegate EventRetractRun
        {
            add
            {
                _rRetractRun += value;
            }
            remove
            {
                _rRetractRun -= value;
            }
        }



        /// <summary>
        /// Called to all instances which wants event RetractRun.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        private static void EventRetractRunFire(int chIndex)
        {
            if(_rRetractRun == null)
                return;    //No invoke required

            if(AutoRefresh.MainControl != null)
                AutoRefresh.MainControl.Invoke(_rRetractRun, chIndex, new System.EventArgs());
            else
                _rRetractRun(chIndex, new System.EventArgs());
        }



        /// <summary>
        /// Delegate for event Pos.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        /// <param name="e">The <see cref="T:System.EventArgs" /> instance containing the event data.</param>
        public delegate void EventPosDelegate(int chIndex, System.EventArgs e);



        /// <summary>
        /// Occurs when Pos changed.
        /// </summary>
        public static event EventPosDelegate EventPos
        {
            add
            {
                _rPos += value;
            }
            remove
            {
                _rPos -= value;
            }
        }



        /// <summary>
        /// Called to all instances which wants event Pos.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        private static void EventPosFire(int chIndex)
        {
            if(_rPos == null)
                return;    //No invoke required

            if(AutoRefresh.MainControl != null)
                AutoRefresh.MainControl.Invoke(_rPos, chIndex, new System.EventArgs());
            else
                _rPos(chIndex, new System.EventArgs());
        }



        /// <summary>
        /// Delegate for event FeedChangeMMRot.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        /// <param name="e">The <see cref="T:System.EventArgs" /> instance containing the event data.</param>
        public delegate void EventFeedChangeMMRotDelegate(int chIndex, System.EventArgs e);



        /// <summary>
        /// Occurs when FeedChangeMMRot changed.
        /// </summary>
        public static event EventFeedChangeMMRotDelegate EventFeedChangeMMRot
        {
            add
            {
                _rFeedMmRot += value;
            }
            remove
            {
                _rFeedMmRot -= value;
            }
        }



        /// <summary>
        /// Called to all instances which wants event FeedChangeMMRot.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        private static void EventFeedChangeMMRotFire(int chIndex)
        {
            if(_rFeedMmRot == null)
                return;    //No invoke required

            if(AutoRefresh.MainControl != null)
                AutoRefresh.MainControl.Invoke(_rFeedMmRot, chIndex, new System.EventArgs());
            else
                _rFeedMmRot(chIndex, new System.EventArgs());
        }



        /// <summary>
        /// Delegate for event StartStop.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        /// <param name="e">The <see cref="T:System.EventArgs" /> instance containing the event data.</param>
        public delegate void EventStartStopDelegate(int chIndex, System.EventArgs e);



        /// <summary>
        /// Occurs when StartStop changed.
        /// </summary>
        public static event EventStartStopDelegate EventStartStop
        {
            add
            {
                _rStartStop += value;
            }
            remove
            {
                _rStartStop -= value;
            }
        }



        /// <summary>
        /// Called to all instances which wants event StartStop.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        private static void EventStartStopFire(int chIndex)
        {
            if(_rStartStop == null)
                return;    //No invoke required

            if(AutoRefresh.MainControl != null)
                AutoRefresh.MainControl.Invoke(_rStartStop, chIndex, new System.EventArgs());
            else
                _rStartStop(chIndex, new System.EventArgs());
        }



        /// <summary>
        /// Delegate for event Override.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        /// <param name="e">The <see cref="T:System.EventArgs" /> instance containing the event data.</param>
        public delegate void EventOverrideDelegate(int chIndex, System.EventArgs e);



        /// <summary>
        /// Occurs when Override changed.
        /// </summary>
        public static event EventOverrideDelegate EventOverride
        {
            add
            {
                _rOverride += value;
            }
            remove
            {
                _rOverride -= value;
            }
        }



        /// <summary>
        /// Called to all instances which wants event Override.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        public static void EventOverrideFire(int chIndex)
        {
            if(_rOverride == null)
                return;    //No invoke required

            if(AutoRefresh.MainControl != null)
                AutoRefresh.MainControl.Invoke(_rOverride, chIndex, new System.EventArgs());
            else
                _rOverride(chIndex, new System.EventArgs());
        }



        /// <summary>
        /// Delegate for event IncrVal.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        /// <param name="incVal">The inc val.</param>
        public delegate void EventIncrValDelegate(int chIndex, double incVal);



        /// <summary>
        /// Occurs when IncrVal changed.
        /// </summary>
        public static event EventIncrValDelegate EventIncrVal
        {
            add
            {
                _incEvent += value;
            }
            remove
            {
                _incEvent -= value;
            }
        }



        /// <summary>
        /// Called to all instances which wants event IncrVal.
        /// </summary>
        /// <param name="ChIndex">Index of the ch.</param>
        /// <param name="p">The p.</param>
        private static void EventIncrValFire(int ChIndex, double p)
        {
            if(_incEvent == null)
                return;    //No invoke required

            if(AutoRefresh.MainControl != null)
                AutoRefresh.MainControl.Invoke(_incEvent, ChIndex, p);
            else
                _incEvent(ChIndex, p);
        }



        /// <summary>
        /// Delegate for event LengthCorrCell.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        /// <param name="LengthCell">The length cell.</param>
        /// <param name="e">The <see cref="T:System.EventArgs" /> instance containing the event data.</param>
        public delegate void EventLengthCorrCellDelegate(int chIndex, int LengthCell, System.EventArgs e);
        /// <summary>
        /// Occurs when LengthCorrCell changed.
        /// </summary>
        public static event EventLengthCorrCellDelegate EventLengthCorrCell
        {
            add
            {
                _rLengthCorrCell += value;
            }
            remove
            {
                _rLengthCorrCell -= value;
            }
        }



        /// <summary>
        /// Called to all instances which wants event LengthCorrCell.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        /// <param name="LengthCell">The length cell.</param>
        private static void EventLengthCorrCellFire(int chIndex, int LengthCell)
        {
            if(_rLengthCorrCell == null)
                return;    //No invoke required

            if(AutoRefresh.MainControl != null)
                AutoRefresh.MainControl.Invoke(_rLengthCorrCell, chIndex, LengthCell, new System.EventArgs());
            else
                _rLengthCorrCell(chIndex, LengthCell, new System.EventArgs());
        }



        /// <summary>
        /// Delegate for event RadiusCorrCell.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        /// <param name="RadiusCell">The radius cell.</param>
        /// <param name="e">The <see cref="T:System.EventArgs" /> instance containing the event data.</param>
        public delegate void EventRadiusCorrCellDelegate(int chIndex, int RadiusCell, System.EventArgs e);



        /// <summary>
        /// Occurs when RadiusCorrCell changed.
        /// </summary>
        public static event EventRadiusCorrCellDelegate EventRadiusCorrCell
        {
            add
            {
                _rRadiusCorrCell += value;
            }
            remove
            {
                _rRadiusCorrCell -= value;
            }
        }



        /// <summary>
        /// Called to all instances which wants event RadiusCorrCell.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        /// <param name="RadiusCell">The radius cell.</param>
        private static void EventRadiusCorrCellFire(int chIndex, int RadiusCell)
        {
            if(_rRadiusCorrCell == null)
                return;    //No invoke required

            if(AutoRefresh.MainControl != null)
                AutoRefresh.MainControl.Invoke(_rRadiusCorrCell, chIndex, RadiusCell, new System.EventArgs());
            else
                _rRadiusCorrCell(chIndex, RadiusCell, new System.EventArgs());
        }



        /// <summary>
        /// Delegate for event SetFeed.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        /// <param name="SetFeed">The set feed.</param>
        /// <param name="e">The <see cref="T:System.EventArgs" /> instance containing the event data.</param>
        public delegate void EventSetFeedDelegate(int chIndex, double SetFeed, System.EventArgs e);



        /// <summary>
        /// Occurs when SetFeed changed.
        /// </summary>
        public static event EventSetFeedDelegate EventSetFeed
        {
            add
            {
                _rSetFeed += value;
            }
            remove
            {
                _rSetFeed -= value;
            }
        }



        /// <summary>
        /// Called to all instances which wants event SetFeed.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        /// <param name="SetFeed">The set feed.</param>
        private static void EventSetFeedFire(int chIndex, double SetFeed)
        {
            if(_rSetFeed == null)
                return;    //No invoke required

            if(AutoRefresh.MainControl != null)
                AutoRefresh.MainControl.Invoke(_rSetFeed, chIndex, SetFeed, new System.EventArgs());
            else
                _rSetFeed(chIndex, SetFeed, new System.EventArgs());
        }



        /// <summary>
        /// Delegate for event ToolNumber.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        /// <param name="ToolNumber">The tool number.</param>
        /// <param name="e">The <see cref="T:System.EventArgs" /> instance containing the event data.</param>
        public delegate void EventToolNumberDelegate(int chIndex, int ToolNumber, System.EventArgs e);



        /// <summary>
        /// Occurs when ToolNumber changed.
        /// </summary>
        public static event EventToolNumberDelegate EventToolNumber
        {
            add
            {
                _rToolNumber += value;
            }
            remove
            {
                _rToolNumber -= value;
            }
        }



        /// <summary>
        /// Called to all instances which wants event ToolNumber.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        /// <param name="ToolNumber">The tool number.</param>
        private static void EventToolNumberFire(int chIndex, int ToolNumber)
        {
            if(_rToolNumber == null)
                return;    //No invoke required

            if(AutoRefresh.MainControl != null)
                AutoRefresh.MainControl.Invoke(_rToolNumber, chIndex, ToolNumber, new System.EventArgs());
            else
                _rToolNumber(chIndex, ToolNumber, new System.EventArgs());
        }



        /// <summary>
        /// Delegate for event DisOvr.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        /// <param name="e">The <see cref="T:System.EventArgs" /> instance containing the event data.</param>
        public delegate void EventDisOvrDelegate(int chIndex, System.EventArgs e);



        /// <summary>
        /// Occurs when DisOvr changed.
        /// </summary>
        public static event EventDisOvrDelegate EventDisOvr
        {
            add
            {
                _rDisOvr += value;
            }
            remove
            {
                _rDisOvr -= value;
            }
        }



        /// <summary>
        /// Called to all instances which wants event DisOvr.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        private static void EventDisOvrFire(int chIndex)
        {
            if(_rDisOvr == null)
                return;    //No invoke required

            if(AutoRefresh.MainControl != null)
                AutoRefresh.MainControl.Invoke(_rDisOvr, chIndex, new System.EventArgs());
            else
                _rDisOvr(chIndex, new System.EventArgs());
        }



        /// <summary>
        /// Delegate for event TouchTlWpChange.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        /// <param name="touch">if set to <c>true</c> [touch].</param>
        /// <param name="e">The <see cref="T:System.EventArgs" /> instance containing the event data.</param>
        public delegate void EventTouchTlWpChangeDelegate(int chIndex, bool touch, System.EventArgs e);



        /// <summary>
        /// Occurs when TouchTlWpChange changed.
        /// </summary>
        public static event EventTouchTlWpChangeDelegate EventTouchTlWpChange
        {
            add
            {
                _rTouch += value;
            }
            remove
            {
                _rTouch -= value;
            }
        }



        /// <summary>
        /// Called to all instances which wants event TouchTlWpChange.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        /// <param name="touch">if set to <c>true</c> [touch].</param>
        private static void EventTouchTlWpChangeFire(int chIndex, bool touch)
        {
            if(_rTouch == null)
                return;    //No invoke required

            if(AutoRefresh.MainControl != null)
                AutoRefresh.MainControl.Invoke(_rTouch, chIndex, touch, new System.EventArgs());
            else
                _rTouch(chIndex, touch, new System.EventArgs());
        }



        /// <summary>
        /// Delegate for event Operation5DMoveChange.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        /// <param name="e">The <see cref="T:System.EventArgs" /> instance containing the event data.</param>
        public delegate void EventOperation5DMoveChangeDelegate(int chIndex, System.EventArgs e);



        /// <summary>
        /// Occurs when Operation5DMoveChange changed.
        /// </summary>
        public static event EventOperation5DMoveChangeDelegate EventOperation5DMoveChange
        {
            add
            {
                _rOp5D += value;
            }
            remove
            {
                _rOp5D -= value;
            }
        }


        #region private event delegates


        /// <summary>
        /// Called to all instances which wants event Operation5DMoveChange.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        private static void EventOperation5DMoveChangeFire(int chIndex)
        {
            if (_rOp5D == null)
                return;    //No invoke required

            if (AutoRefresh.MainControl != null)
                AutoRefresh.MainControl.Invoke(_rOp5D, chIndex, new System.EventArgs());
            else
                _rOp5D(chIndex, new System.EventArgs());
        }



        /// <summary>
        /// Occurs when OperationMoveChange changed.
        /// </summary>
        public static event EventOperationMoveChangeDelegate EventOperationMoveChange
        {
            add
            {
                _rOpMove += value;
            }
            remove
            {
                _rOpMove -= value;
            }
        }



        /// <summary>
        /// Called to all instances which wants event OperationMoveChange.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        private static void EventOperationMoveChangeFire(int chIndex)
        {
            if (_rOpMove == null)
                return;    //No invoke required

            if (AutoRefresh.MainControl != null)
                AutoRefresh.MainControl.Invoke(_rOpMove, chIndex, new System.EventArgs());
            else
                _rOpMove(chIndex, new System.EventArgs());
        }
        #endregion
        #endregion

        #region events
        #region Events rEvent
        private static EventOperationModesDelegate _rModes;
        #endregion
        #region Events rEvent
        private static EventSpindleIndexDelegate _rSpindleIndex;
        #endregion
        #region Events rEvent
        private static EventOperationTestDelegate _rOpTest;
        #endregion
        #region Events rEvent
        private static EventOperationDryRunDelegate _rOpDry;
        #endregion
        #region Events rEvent
        private static EventMoveDelegate _rMove;
        #endregion
        #region Events rEvent
        private static EventHoldDelegate _rHold;
        #endregion
        #region Events rEvent
        private static EventWaitDelegate _rWait;
        #endregion
        #region Events rEvent
        private static EventINTDDelegate _rINTD;
        #endregion
        #region Events rEvent
        private static EventFinDelegate _rFin;
        #endregion
        #region Events rEvent
        private static EventSyncWaitDelegate _rSyncWait;
        #endregion
        #region Events rEvent
        private static EventRetractRunDelegate _rRetractRun;
        #endregion
        #region Events rEvent
        private static EventPosDelegate _rPos;
        #endregion
        #region Events rEvent
        private static EventFeedChangeMMRotDelegate _rFeedMmRot;
        #endregion
        #region Events rEvent
        private static EventStartStopDelegate _rStartStop;
        #endregion
        #region Events rEvent
        private static EventOverrideDelegate _rOverride;
        #endregion
        #region Events rEvent
        private static EventIncrValDelegate _incEvent;
        #endregion
        #region Events rEvent
        private static EventLengthCorrCellDelegate _rLengthCorrCell;
        #endregion
        #region Events rEvent
        private static EventRadiusCorrCellDelegate _rRadiusCorrCell;
        #endregion
        #region Events rEvent
        private static EventSetFeedDelegate _rSetFeed;
        #endregion
        #region Events rEvent
        private static EventToolNumberDelegate _rToolNumber;
        #endregion
        #region Events rEvent
        private static EventDisOvrDelegate _rDisOvr;
        #endregion
        #region Events rEvent
        private static EventTouchTlWpChangeDelegate _rTouch;
        #endregion
        #region Events rEvent
        private static EventOperation5DMoveChangeDelegate _rOp5D;
        #endregion
        #region Events rEvent
        private static EventOperationMoveChangeDelegate _rOpMove;
        #endregion
        #endregion

        /// <summary>
        /// Delegate for event OperationMoveChange.
        /// </summary>
        /// <param name="chIndex">Index of the ch.</param>
        /// <param name="e">The <see cref="T:System.EventArgs" /> instance containing the event data.</param>
        public delegate void EventOperationMoveChangeDelegate(int chIndex, System.EventArgs e);
    }    // State

}
