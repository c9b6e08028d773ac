/*
 * Supervises collisions between the simulator's 3D machine model and the controller, one batch of
 * collision points at a time. GetCollPointNum fills valsMC from the controller, GetMachMoved
 * decides whether the scene changed enough to clear the axis and channel hit maps,
 * ProcessCollision rebuilds those maps from the scene's colliding pairs, and RefreshColls,
 * SetCollNC and SetCollidingNames build and send the reply in NCSetCollisionMC. Safety offsets and
 * tool scales are pushed to the scene through vHandler and vLoader, which Init must supply first.
 * Probe flags in listMeasCollSafety cut through all of these: a flagged body's pairs are ignored
 * and its geometry is shrunk or offset.
 */
using System;
using System.Collections.Generic;
using static TelmeDor.Config;
using AlnoTo;
using GLVisualizerNET;
using System.Linq;

namespace GarviNia.ModelHandling
{
    class CollisionHandling
    {
        #region enums, structs

        /// <summary>
        /// Reports what GetMachMoved found: whether the hit maps were cleared, and which way this
        /// channel's future-cutting flag switched between the stored and the new status.
        /// </summary>
        public struct MachMoveResult
        {
            public readonly bool HasMoved;
            public readonly bool FutureCutEnabled;
            public readonly bool FutureCutDisabled;
            public MachMoveResult(bool iHasMoved, bool iFutCutEn, bool iFutCutDisabled)
            {
                HasMoved = iHasMoved;
                FutureCutEnabled = iFutCutEn;
                FutureCutDisabled = iFutCutDisabled;
            }
        }

        /// <summary>
        /// Smallest coordinate change that IsMove treats as motion; a difference of 0.0008 counts
        /// as still, 0.002 as moved.
        /// </summary>
        const float IncrSysVal = 0.001f; //incr system value (mm)
        #endregion

        #region members

        /// <summary>
        /// Default for all three safety distances, also the minimum cutter length used when a
        /// milling tool is scaled, and the negative table offset used in the emulator.
        /// </summary>
        private static readonly double fSafetyDistance = 3;
        /// <summary>
        /// Every setter reruns UpdateSafetyDistance, so each assignment walks the whole kinematic
        /// chain and rebuilds the collision scene.
        /// </summary>
        public double GenSafetyDist { 
            get { return fGenSafetyDist; } 
            set { fGenSafetyDist = value; UpdateSafetyDistance(); }
        }
        public double ToolSafetyDist { 
            get { return fToolSafetyDist; } 
            set { fToolSafetyDist = value; UpdateSafetyDistance(); }
        }
        public double WPSafetyDist { 
            get { return fWPSafetyDist; } 
            set { fWPSafetyDist = value; UpdateSafetyDistance(); }
        }

        GLVisualizerNET.SceneHandler vHandler = null;
        GLVisualizerNET.SceneLoaderNET vLoader = null;

        /// <summary>
        /// Tool data keyed by scene ID, read by the RB_ST_TOOL branch of
        /// UpdateSafetyDistanceForOneItem to get the tool type and lengths.
        /// </summary>
        SortedList<int, uToolDataNET> ToolNodeActTool { get; set; } = new SortedList<int, uToolDataNET>();
        /// <summary>
        /// Unit scale for x, y and z; UpdateSafetyDistanceForOneItem copies it before changing z,
        /// so it stays at 1.0.
        /// </summary>
        readonly double[] NormalScale = new double[] { 1.0, 1.0, 1.0 };

        private double fGenSafetyDist = fSafetyDistance;
        private double fToolSafetyDist = fSafetyDistance;
        private double fWPSafetyDist = fSafetyDistance;

        /// <summary>
        /// Rows of two scene IDs as returned by the scene handler; null until ProcessCollision has
        /// found pairs, which makes RefreshColls send -1 IDs.
        /// </summary>
        int[,] CollisionPairs = null;
        /// <summary>
        /// One flag per physical axis, set by ProcessCollision and cleared only by LoadEmpty or a
        /// detected move in GetMachMoved, so hits pile up between resets.
        /// </summary>
        bool[] CollidePhysAxesIdx = new bool[Direct.Config.NumberOfAxes];
        /// <summary>
        /// Per channel, the row of CollisionPairs that last hit an axis of that channel, or -1 for
        /// none.
        /// </summary>
        int[] CollisionChID = new int[Direct.Config.NumberOfChannels];

        /// <summary>
        /// Per channel, the status seen at the last RefreshLastColl, used by GetMachMoved to detect
        /// changes in the cutting-enable flags.
        /// </summary>
        Direct.Channel.Collision.sCollBuffStatus[] LastCollState = new Direct.Channel.Collision.sCollBuffStatus[Direct.Config.NumberOfChannels];

        public bool CollIsWithTool { get; private set; } = false;
        /// <summary>
        /// Snapshot taken by StepTools so RefreshToolColls can see a change of CollIsWithTool since
        /// the previous cycle.
        /// </summary>
        private bool lastCollIsWithTool = false;

        Feedback _fb = null;

        private bool bWasInit = false;
        /// <summary>
        /// Scene IDs of probe bodies mapped to whether their collision reduction is on; filled by
        /// UpdateSafetyDistanceForProbe.
        /// </summary>
        private SortedList<int, bool> listMeasCollSafety = new SortedList<int, bool>();

        private bool bToolMeas = false;
        private bool lastToolMeas = false;
        /// <summary>
        /// Stays true until LoadEmpty sets it from the runtime type; while true, probe flags never
        /// suppress collision pairs.
        /// </summary>
        private bool brealNC = true;

        public bool PrmCAE { get; private set; } = false;
        /// <summary>
        /// Starts unlike PrmCAE, so the first GetMachMoved call always counts as a parameter change
        /// and resets the general safety distance.
        /// </summary>
        private bool lastPrmCAE = true;



        /// <summary>
        /// CollisionPoints
        /// </summary>
        Direct.Channel.Collision.sCollBuffMultiChElem[] valsMC = new Direct.Channel.Collision.sCollBuffMultiChElem[30];
        /// <summary>
        /// CollisionPoints
        /// </summary>
        Direct.Channel.Collision.sSetCollMultiChElem[] NCSetCollisionMC = new Direct.Channel.Collision.sSetCollMultiChElem[30];
        #endregion

        #region constructor

        /// <summary>
        /// constructor
        /// </summary>
        public CollisionHandling()
        {
            // Struct elements start with null array fields, so each of the 30 slots gets arrays
            // sized to the configured axis and channel counts before any controller transfer.
            for (int i = 0; i < this.valsMC.Length; i++)
            {
                this.valsMC[i].Coords = new float[Direct.Config.NumberOfAxes];
                this.valsMC[i].FutureCoords = new float[Direct.Config.NumberOfAxes];
                this.valsMC[i].ChannelIdx = new sbyte[Direct.Config.NumberOfAxes];
                this.valsMC[i].Status = new Direct.Channel.Collision.sCollBuffStatus[Direct.Config.NumberOfChannels];
            }
            // Each reply slot needs one pair entry per channel, because RefreshColls and SetCollNC
            // index CollPairID by channel.
            for (int i = 0; i < this.NCSetCollisionMC.Length; i++)
            {
                this.NCSetCollisionMC[i].CollPairID = new Direct.Channel.Collision.sCollPair[Direct.Config.NumberOfChannels];
            }            
        }        
        #endregion

        #region methods

        /// <summary>
        /// Load collision pairs, model decomposition
        /// </summary>
        /// <param name="iModelData">Common modelling data</param>
        public void Init(ModellingData iModelData)
        {
            // Every scene call in this class goes through these three references, so Init has to
            // run before any other method that uses them.
            vHandler = iModelData.ScHandler;
            vLoader = iModelData.ScLoader;
            this._fb = iModelData.ModelFeedback;
        }

        /// <summary>
        /// Load none channel physaxis point
        /// </summary>
        public void LoadEmpty()
        {
            // Clears all axis hits and channel mappings and drops the stored cutting states, so
            // the next GetMachMoved compares against both flags off.
            for (int i = 0; i < CollidePhysAxesIdx.Length; i++) CollidePhysAxesIdx[i] = false;
            for (int i = 0; i < CollisionChID.Length; i++) CollisionChID[i] = -1;
            for (int i = 0; i < LastCollState.Length; i++)
            {
                LastCollState[i].FutureCuttingEnable = false;
                LastCollState[i].ActCuttingEnable = false;
            }
            // Runtime types up to Emulator count as real here; only above that do probe flags
            // suppress pairs in RefreshColls and ProcessCollision.
            brealNC = (AlnoTo.Common.State.RtInfo.EmType <= AlnoTo.Common.State.EmType.Emulator);
        }

        /// <summary>
        /// Check collision machine move values
        /// </summary>
        /// <param name="iCh">Channel index</param>
        /// <param name="iCPointNr">Colliding points number</param>
        /// <param name="rOldJointVals">Actual machine joint vals</param>
        /// <param name="rJointVals">Last machine joint vals</param>
        /// <param name="rOldCollVals">Actual machine collision geometry vals</param>
        /// <param name="rCollVals">Last machine collision geometry vals</param>
        /// <returns>Bool value has machine moved</returns>
        public MachMoveResult GetMachMoved(int iCh, int iCPointNr, ref float[] rOldJointVals, ref List<float> rJointVals, ref float[] rOldCollVals, ref List<float> rCollVals)
        {
            bool bHasMoved = false;
            // Any joint differing from the previous values by at least IncrSysVal counts as a
            // move; a null old array counts as moved.
            bool bMachHasMoved = IsMove(ref rOldJointVals, ref rJointVals);
            // Collision geometry values are only compared while collision checking is enabled by
            // the parameter.
            bool bCollisionHasMoved = PrmCAE && IsMove(ref rOldCollVals, ref rCollVals);
            bool bActCuttingEnableCh = !(LastCollState[iCh].ActCuttingEnable == valsMC[iCPointNr].Status[iCh].ActCuttingEnable);
            bool bFutCuttingEnableCh = (PrmCAE) && !(LastCollState[iCh].FutureCuttingEnable == valsMC[iCPointNr].Status[iCh].FutureCuttingEnable);
            // True when the previous joint and collision-geometry values agree within IncrSysVal.
            bool bPosDiffFwdInvKin = PrmCAE && !IsMove(ref rOldJointVals, ref rOldCollVals);
            // True when the new collision-geometry and joint values agree; together with the
            // previous line, a reset also happens when the old values disagreed but the new ones
            // match.
            bool bPosDisapItpLineLock = PrmCAE && !IsMove(ref rCollVals, ref rJointVals);
            bool bPrmCAEChanged = false;
            if (lastPrmCAE != PrmCAE)
            {
                lastPrmCAE = PrmCAE;
                bPrmCAEChanged = true;
                // On platform IDs other than 3 and 10, switching checking on restores the 3 mm
                // general distance and switching off sets 0, which reruns UpdateSafetyDistance
                // through the setter.
                if ((Direct.Config.NCplatformID != 3) && (Direct.Config.NCplatformID!=10))
                {
                    if (PrmCAE) GenSafetyDist = fSafetyDistance;
                    else GenSafetyDist = 0;
                }
            }

            // Any change, whether motion, parameter toggle or cutting flag, invalidates earlier
            // results, so tool contact and all axis and channel hits are cleared before
            // ProcessCollision fills them again.
            if (bMachHasMoved || bCollisionHasMoved || bPrmCAEChanged || bActCuttingEnableCh || bFutCuttingEnableCh || (bPosDisapItpLineLock && !bPosDiffFwdInvKin))
            {
                ResetToolColl();

                bHasMoved = true;
                for (int i = 0; i < CollidePhysAxesIdx.Length; i++) CollidePhysAxesIdx[i] = false;
                for (int i = 0; i < CollisionChID.Length; i++) CollisionChID[i] = -1;

            }

            // Stored on and new off; passed as FutureCutDisabled.
            bool bFutCuttingEnableI = (LastCollState[iCh].FutureCuttingEnable && !valsMC[iCPointNr].Status[iCh].FutureCuttingEnable);
            // Stored off and new on; passed as FutureCutEnabled.
            bool bFutCuttingDisabledI = (!LastCollState[iCh].FutureCuttingEnable && valsMC[iCPointNr].Status[iCh].FutureCuttingEnable);
            return new MachMoveResult(bHasMoved, bFutCuttingDisabledI, bFutCuttingEnableI);
        }

        /// <summary>
        /// Refresh CollVals, LastCollState...
        /// </summary>
        /// <param name="iCh">Channel index</param>
        /// <param name="iCPointNr">Collision index</param>
        public void RefreshLastColl(int iCh, int iCPointNr)
        {
            // Makes this point's status the baseline for the next GetMachMoved, so it has to run
            // after that comparison, not before.
            LastCollState[iCh] = valsMC[iCPointNr].Status[iCh];
        }

        public void RefreshColls(int iCPointNr, bool iSendResponse)
        {
            // Each reply starts with no hits and a mask over all channels; the axis loop below
            // sets hit bits and clears mask bits.
            NCSetCollisionMC[iCPointNr].CollResp = 0x00; // etop nincs ütközés
            NCSetCollisionMC[iCPointNr].CollMask = 0xff; //minden csatira ráirjuk
            for (int y = 0; y < Direct.Config.NumberOfChannels; y++)
            {
                // A channel gets pair IDs only when pairs exist and ProcessCollision mapped a pair
                // row to it; otherwise it falls through to -1.
                if ((CollisionPairs != null) && (CollisionPairs.Length > 0) && (!(CollisionChID[y] < 0)))
                {
                    int collpNr = CollisionChID[y];
                    bool bColCachedNew = false;
                    if (!(brealNC))
                        if (PrmCAE)
                        {
                            if (listMeasCollSafety.Count > 0)
                            {
                                // CollisionPairs.Length counts both columns, so Length / 2 is the
                                // row count; with 4 pairs Length is 8 and valid rows are 0 to 3.
                                if (collpNr < (CollisionPairs.Length / 2))
                                {
                                    int CollID1 = CollisionPairs[collpNr, 0];
                                    int CollID2 = CollisionPairs[collpNr, 1];

                                    bool bHit = listMeasCollSafety.ContainsKey(CollID1);
                                    // A pair is dropped when either of its bodies is a probe whose
                                    // reduction flag is true.
                                    if (bHit && listMeasCollSafety[CollID1] && PrmCAE) bColCachedNew = true;

                                    bHit = listMeasCollSafety.ContainsKey(CollID2);
                                    if (bHit && listMeasCollSafety[CollID2] && PrmCAE) bColCachedNew = true;
                                }
                            }
                        }

                    if ((collpNr < (CollisionPairs.Length / 2)) && (!bColCachedNew))
                    {
                        NCSetCollisionMC[iCPointNr].CollPairID[y].CollID1 = CollisionPairs[collpNr, 0];
                        NCSetCollisionMC[iCPointNr].CollPairID[y].CollID2 = CollisionPairs[collpNr, 1];
                        continue;
                    }

                }
                NCSetCollisionMC[iCPointNr].CollPairID[y].CollID1 = -1;
                NCSetCollisionMC[iCPointNr].CollPairID[y].CollID2 = -1;
            }

            // ütközés jelzések mozgástengelyekre
            for (int i = 0; i < this.CollidePhysAxesIdx.Length; i++)
            {
                // Axis channel numbers are 1-based and 0 means no channel; an axis on channel 2
                // gives ch 1 and bit 0x02.
                int ch = AlnoTo.Parameters.Params.Axis[i].Ch - 1;
                if (0 <= ch)
                {
                    if (PrmCAE)
                        if (this.CollidePhysAxesIdx[i]) NCSetCollisionMC[iCPointNr].CollResp |= (byte)(1 << (ch));
                    // Without a response the channel's mask bit is cleared, so the reply leaves
                    // that channel's state unchanged.
                    if (!iSendResponse) NCSetCollisionMC[iCPointNr].CollMask &= (byte)~(1 << (ch));
                }
            }


            // NC válasz bufferben
            NCSetCollisionMC[iCPointNr].RequestID = valsMC[iCPointNr].RequestID;
        }

        /// <summary>
        /// Must run before StepTools in a cycle; afterwards the last values equal the current ones
        /// and nothing is sent.
        /// </summary>
        public void RefreshToolColls(int iProbeWp)
        {
            // Sends on a change of tool contact, and also repeats when the previous cycle had tool
            // contact but no tool measurement.
            if ((CollIsWithTool != lastCollIsWithTool) || (!lastToolMeas && lastCollIsWithTool))
            {
                int indx = iProbeWp;
                int state = 1;
                // State 0 marks contact and 1 marks release; a negative probe index skips the key
                // call.
                if (CollIsWithTool) state = 0;
                if (indx > -1)
                    Direct.Common.SwMachineKeyb.SetTouchBtn(indx, state);
            }
        }
             
        public void StepTools()
        {
            // Snapshots the tool flags so the next RefreshToolColls can compare against this
            // cycle.
            lastCollIsWithTool = CollIsWithTool;
            lastToolMeas = bToolMeas;
        }

        /// <summary>
        /// Set collision objects filled with CollisionPairs points
        /// </summary>
        /// <param name="iCPointNr"></param>
        public void SetCollidingNames(int iCPointNr)
        {
            // Sends the first iCPointNr reply entries first, then reports part names for the
            // channels that got a hit.
            Direct.Channel.Collision.SetVectMultiMC(NCSetCollisionMC, iCPointNr);
            int sentCollision = 0; // melyik csatorna megkapta kollízió objektum nevét
            for (int i = 0; i < iCPointNr; i++)
            {
                byte CollResp = NCSetCollisionMC[i].CollResp;
                for (int y = 0; y < Direct.Config.NumberOfChannels; y++)
                {
                    bool HasCollision = ((CollResp & (1 << y)) != 0);
                    int CollID1 = NCSetCollisionMC[i].CollPairID[y].CollID1;
                    int CollID2 = NCSetCollisionMC[i].CollPairID[y].CollID2;
                    // The bitmask limits names to one per channel: if points 0 and 1 both hit
                    // channel 1, only point 0's names are sent.
                    if (HasCollision && ((sentCollision & (1 << y)) == 0))
                    {
                        string Name1 = "";
                        string Name2 = "";
                        // A -1 ID, as written for dropped or unmapped pairs, leaves its name empty
                        // instead of querying the scene.
                        if (CollID1 >= 0)
                            Name1 = vHandler.GetNodeName(CollID1);

                        if (CollID2 >= 0)
                            Name2 = vHandler.GetNodeName(CollID2);
                        Direct.Channel.Collision.SetNodeName(y, CollID1, CollID2, Name1, Name2);
                        sentCollision |= (1 << y);
                    }
                }
            }
        }

        /// <summary>
        /// Return collision results
        /// </summary>
        /// <returns>Filled sCollBuffMultiChElem struct in array format</returns>
        public Direct.Channel.Collision.sCollBuffMultiChElem[] GetCollVals()
        {
            // Array.Clone is shallow: the element structs are copied, but their Coords, Status and
            // other arrays remain the ones valsMC uses.
            return (Direct.Channel.Collision.sCollBuffMultiChElem[])valsMC.Clone();
        }

        public int GetCollPointNum()
        {
            // Fills valsMC from the controller and returns the number of pending points; the other
            // methods index valsMC by that point number, so this runs first.
            return Direct.Channel.Collision.GetVectMultiMC(ref valsMC);
        }

        public void SetCollNC(int cmdCh, int cpointNr)
        {
            // Clears this channel's hit bit but sets its mask bit, so the controller is told
            // explicitly that there is no hit; with cmdCh 2 that is bit 0x04.
            NCSetCollisionMC[cpointNr].CollResp &= (byte)~(1 << cmdCh);
            this.NCSetCollisionMC[cpointNr].CollMask |= (byte)(1 << cmdCh);
            this.NCSetCollisionMC[cpointNr].RequestID = valsMC[cpointNr].RequestID;
            this.NCSetCollisionMC[cpointNr].CollPairID[cmdCh].CollID1 = -1;
            this.NCSetCollisionMC[cpointNr].CollPairID[cmdCh].CollID2 = -1;
        }

        /// <summary>
        /// Set tool for collision process
        /// </summary>
        /// <param name="iCollided">If collides true</param>
        public void SetToolCollision(bool iCollided)
        {
            CollIsWithTool = iCollided;
        }

           
        /// <summary>
        /// Set Bool value tool has already measured
        /// </summary>
        public void SetToolMeasCollided()
        {
            // RefreshToolColls checks this flag when a previous tool contact has no measurement.
            bToolMeas = true;
        }

        public void ResetToolColl()
        {
            // Called on every reset in GetMachMoved, so tool contact and measurement have to be
            // reported again after each move.
            bToolMeas = false;
            CollIsWithTool = false;
        }


        /// <summary>
        /// If ST_TOOL nodes goemetric data update is necessary than this function update scalefactors of this items
        /// </summary>
        /// <param name="ch">Actual channel index</param>
        /// <param name="setValues">Actual SortedList of uToolDataNET ToolNodes</param>
        public void SetToolNodeActTool(int ch, SortedList<int, uToolDataNET> setValues)
        {
            // The list is replaced even when ch is negative; only the rescaling below depends on
            // ch.
            ToolNodeActTool = setValues;
            if (ch>=0)
            {
                //ez azért kell h a spindle szárnál lévő méréstüskénél mindig beállítódjon
                if(listMeasCollSafety.Count>0)
                {
                    // Reapplies scaling to every probe that is a tool body whatever its flag, so a
                    // cleared flag returns the tool to unit scale.
                    for (int i = 0; i < listMeasCollSafety.Count; i++)
                    {
                        var rb = vLoader.GetRigidBody(listMeasCollSafety.Keys[i]);
                        if (null != rb)
                            if (rb.RB_Type == RIGID_BODY_TYPE.RB_ST_TOOL)
                                UpdateSafetyDistanceForOneItem(listMeasCollSafety.Keys[i]);
                    }
                }
            }
        }

        public void RefreshPrmCollEnabled(int iRunMode)
        {
            this.PrmCAE = this.GetPrmCollisionEnabled(iRunMode);
        }

        private bool GetPrmCollisionEnabled(int iRunMode)
        {
            // Only channel 0's global value is read, so that channel decides the result.
            int iChannelIdx = 0;
            // Run modes below 2 never enable checking.
            if (iRunMode < 2) return false;
            long myValue = 0;
            TypeCode myValueTypeCode = TypeCode.Empty;
            bool oRetValue = false;
            // A nonzero return code leaves the result false.
            int lRet = AlnoTo.Direct.Parameters.Params.GetInt64(1337u, (uint)iChannelIdx, Direct.Parameters.Params.ePrmSrc.Global, ref myValue, ref myValueTypeCode);
            if (lRet == 0)
            {
                // Bit 6 of the value enables checking; 0x41 gives true, 0x01 gives false.
                oRetValue = (((myValue >> 6) & 0x0001) != 0);
            }
            return oRetValue;
        }

        public bool SetPrmCollisionEnable(bool iNewValue, int iRunMode)
        {
            // Same run-mode rule as GetPrmCollisionEnabled: below 2 nothing is written and false
            // is returned.
            if (iRunMode < 2) return false;
            long paramVal = 0;
            TypeCode typeCode = TypeCode.Empty;
            int lRet = -1;
            for (int ch = 0; ch < Direct.Config.NumberOfChannels; ch++)
            {
                if (AlnoTo.Parameters.Params.Channel[ch].Used)
                {
                    lRet = Direct.Parameters.Params.GetInt64(1337u, (uint)ch, Direct.Parameters.Params.ePrmSrc.Global, ref paramVal, ref typeCode);
                    if (lRet == 0)
                    {
                        // 0x40 is bit 6, the same bit GetPrmCollisionEnabled tests; other bits of
                        // the value are kept.
                        if (iNewValue) paramVal |= 0x40;
                        else paramVal &= ~0x40;
                        lRet = Direct.Parameters.Params.SetInt64(1337u, (uint)(ch + 1), typeCode, Direct.Parameters.Params.ePrmCaller.RT_FAST, paramVal);
                        if (lRet == 0)
                        {
                            // Feedback numbers channels from 1.
                            if (iNewValue) _fb.LogMsg(Feedback.eFbSourceType.CollisionOn, "Collision On", ch + 1);
                            else _fb.LogMsg(Feedback.eFbSourceType.CollisionOff, "Collision Off", ch + 1);

                        }
                        else
                        {
                            if (iNewValue) _fb.LogMsg(Feedback.eFbSourceType.CollSetOnError, "Collision enabling error: " + lRet,ch + 1);
                            else _fb.LogMsg(Feedback.eFbSourceType.CollSetOffError, "Collision disabling error:" + lRet, ch + 1);
                        }
                    }
                }
            }
            // PrmCAE is taken back from the stored parameter, not from iNewValue, so it shows what
            // was actually written.
            this.PrmCAE = this.GetPrmCollisionEnabled(iRunMode);
            // Only the last read or write result counts; with no used channel it stays -1 and the
            // method returns false.
            return lRet == 0;
        }

        /// <summary>
        /// Check collision pairs, calc parent axis index
        /// </summary>
        /// <param name="iPhysAxIdxxSceneID">Physical Ordered SceneIds</param>
        /// <returns>Collision pairs</returns>
        public int[,] ProcessCollision(int[] iPhysAxIdxxSceneID)
        {
            // Replaces the stored pairs; a null result also leaves CollisionPairs null, so
            // RefreshColls sends -1 IDs.
            this.CollisionPairs = vHandler.GetCollisionPairs();
            if (null == CollisionPairs) return null;
            for (int i = 0; i < CollisionPairs.Length / 2; i++)
            {
                int index0 = CollisionPairs[i, 0];
                int index1 = CollisionPairs[i, 1];

                bool bColCachedOld = false;
                // Only outside the real-NC types and with checking on can a flagged probe body
                // drop its pair.
                if (!(brealNC))
                    if (PrmCAE)
                    {
                        if (listMeasCollSafety.Count > 0)
                        {
                            bool bHit = listMeasCollSafety.ContainsKey(index0);
                            if (bHit && listMeasCollSafety[index0] && PrmCAE) bColCachedOld = true;

                            bHit = listMeasCollSafety.ContainsKey(index1);
                            if (bHit && listMeasCollSafety[index1] && PrmCAE) bColCachedOld = true;
                        }
                    }
                if (!bColCachedOld)
                {
                    // Each body climbs its parent nodes until one is in the physical axis list; a
                    // body under no axis gives -1 and marks nothing.
                    int physAxIdx0 = GetParentAxisIndex(index0, iPhysAxIdxxSceneID);
                    int physAxIdx1 = GetParentAxisIndex(index1, iPhysAxIdxxSceneID);

                    if ((0 <= physAxIdx0) && (physAxIdx0 < CollidePhysAxesIdx.Length)) CollidePhysAxesIdx[physAxIdx0] = true;
                    if ((0 <= physAxIdx1) && (physAxIdx1 < CollidePhysAxesIdx.Length)) CollidePhysAxesIdx[physAxIdx1] = true;

                    int channelIdx0 = -1, channelIdx1 = -1;
                    if ((0 <= physAxIdx0) && (physAxIdx0 < CollidePhysAxesIdx.Length)) channelIdx0 = AlnoTo.Parameters.Params.Axis[physAxIdx0].Ch - 1;
                    if ((0 <= physAxIdx1) && (physAxIdx1 < CollidePhysAxesIdx.Length)) channelIdx1 = AlnoTo.Parameters.Params.Axis[physAxIdx1].Ch - 1;

                    // If several pairs reach the same channel, the last row processed is kept for
                    // it.
                    if ((channelIdx0 >= 0) && (channelIdx0 < CollisionChID.Length)) CollisionChID[channelIdx0] = i;
                    if ((channelIdx1 >= 0) && (channelIdx1 < CollisionChID.Length)) CollisionChID[channelIdx1] = i;
                }
            }
            return CollisionPairs;
        }

        public bool UpdateSafetyDistanceForOneItem(int id)
        {
            bool bUpd = false;
            var rb = vLoader.GetRigidBody(id);
            if (null != rb)
            {
                switch (rb.RB_Type)
                {
                    // Tables only get an offset when they own STL geometry; a positive offset
                    // widens the table by the safety distance.
                    case RIGID_BODY_TYPE.RB_ST_TABLE:
                        if (rb.RB_STLGeoms.Count() > 0)
                        {
                            bool bHit = false;
                            double dSetVal = GenSafetyDist;
                            if (listMeasCollSafety.Count > 0)
                            {
                                bHit = listMeasCollSafety.ContainsKey(rb.RB_sceneID);
                                // A flagged probe table gets a negative offset instead: -0.001
                                // above the Emulator type, -3 otherwise.
                                if (bHit && listMeasCollSafety[rb.RB_sceneID] && PrmCAE)
                                {
                                    if (AlnoTo.Common.State.RtInfo.EmType>AlnoTo.Common.State.EmType.Emulator)
                                        dSetVal = -0.001;
                                    else
                                        dSetVal = -fSafetyDistance;
                                }
                            }
                            Boolean retVal1 = vHandler.SetCollidingGeometryOffset(rb.RB_sceneID, dSetVal);
                            Debug.Write("Collision UpdateSafetyDistance " + retVal1 + " " + rb.RB_Name + "(" + rb.RB_sceneID + ") set:" + dSetVal);
                            // Only a successful offset call counts as an update.
                            if (!retVal1)
                            { }
                            else bUpd = true;
                        }
                        break;
                    case RIGID_BODY_TYPE.RB_ST_TOOL:
                        // Tools are scaled along z instead of being offset; the current scale is
                        // read first so the scene is changed only when it differs.
                        var ActCollScale = vHandler.GetCollidingGeometryScale(rb.RB_sceneID); // act Collision Node Scale
                        // ToArray gives a fresh copy, so the change to toolScale[2] below does not
                        // alter NormalScale.
                        var toolScale = NormalScale.ToArray(); // egységmértékben
                        eSolidToolTypeNET toolType = eSolidToolTypeNET.UTT_NONE;
                        int sceneId = rb.RB_sceneID;
                        // Without tool data for this scene ID, or for a tool other than milling,
                        // the target stays the unit scale.
                        if ((ToolNodeActTool != null) && ToolNodeActTool.ContainsKey(sceneId) && (ToolNodeActTool[sceneId] != null))
                        {
                            toolType = ToolNodeActTool[sceneId].ToolType;
                            if (eSolidToolTypeNET.UTT_MILLING == toolType)
                            {
                                // milltool recalculate cutter scale according to lastlength vs collisionCylinderEndheight
                                bool bHit = listMeasCollSafety.ContainsKey(rb.RB_sceneID);
                                if (bHit && listMeasCollSafety[rb.RB_sceneID] && PrmCAE)
                                {
                                    // The cut length is made positive and clamped between 3 and
                                    // the geometry plus wear length; with length 20 and 98 + 2 the
                                    // z scale is 1 - 20/100 = 0.8, and a length of 1 becomes 3,
                                    // giving 0.97.
                                    double prevEnd = ToolNodeActTool[sceneId].tdm.oCutLength;
                                    double collEnd = ToolNodeActTool[sceneId].tdm.oLGeom + ToolNodeActTool[sceneId].tdm.oLWear;
                                    if (prevEnd < 0) prevEnd *= -1;
                                    if (prevEnd < 3) prevEnd = 3;
                                    if (prevEnd > collEnd) prevEnd = collEnd;
                                    toolScale[2] = 1.0 - prevEnd / collEnd;
                                }
                            }
                        }
                        // A null current scale or a length mismatch counts as different, so the
                        // scale is written.
                        if (!DoubleArrayAreEqual(ActCollScale, toolScale)) // részletesebb vizsgálat
                        {
                            Debug.Write("Collision UpdateSafetyTool " + rb.RB_Name + "(" + rb.RB_sceneID + ") set:" + (((null != ActCollScale) && (ActCollScale.Length > 2)) ? ActCollScale[2].ToString() : "-") + ">>" + toolScale[0] + "/" + toolScale[1] + "/" + toolScale[2]);
                            vHandler.SetCollidingGeometryScale(rb.RB_sceneID, toolScale);
                            bUpd = true;
                            // Tool and stock collision geometry are updated right after each
                            // changed scale.
                            vHandler.UpdateToolStockCollisionGeometry();
                        }
                        break;
                    // Stock bodies and all other types are left as they are and return false.
                    case RIGID_BODY_TYPE.RB_ST_STOCK:
                        break;
                    default: break;
                }
            }
            return bUpd;
        }

        private bool DoubleArrayAreEqual(double[] current, double[] scale)
        {
            bool bRet = true;
            // Either array null or the lengths differ gives false; two empty arrays give true.
            if ((null == current) || (null == scale)) return false;
            if (current.Length != scale.Length) return false;
            for (int i = 0; i < current.Length; i++)
            {
                // Each component may differ by at most 1e-6; the loop stops at the first mismatch.
                bRet = ToolHandling.DoubleAreEqual(current[i], scale[i], 1e-6);
                if (!bRet) break;
            }
            return bRet;
        }

        /// <summary>
        /// Update spindle tool distance
        /// </summary>
        public void UpdateSafetyDistance()
        {
            // From now on UpdateSafetyDistanceForProbe applies probe flags at once instead of only
            // storing them.
            bWasInit = true;
            int root = vHandler.RootNodeID;
            List<int> CollNodeIDs = new List<int>();
            CollNodeIDs.Add(root);
            // The walk starts with the joints leaving the root; the root body itself is never
            // updated.
            List<AXIS_JOINT_NET> aJointsList = vLoader.GetAllAxisJoint().Where(x => x.PREV_LINK_ID == vHandler.RootNodeID).ToList();

            foreach (var item in aJointsList)
            {
                CollNodeIDs.Add(item.JOINT_SCENE_ID);
            }

            // Breadth-first over the joint tree: each joint's next body is updated, then the
            // joints leaving that body join the queue.
            while (aJointsList.Count() > 0)
            {
                var act_joint = aJointsList.First();
                aJointsList.Remove(act_joint);
                String actName = act_joint.JOINT_NAME;

                UpdateSafetyDistanceForOneItem(act_joint.NEXT_LINK_ID);

                var actList = vLoader.GetAllAxisJoint().Where(x => x.PREV_LINK_ID == act_joint.NEXT_LINK_ID).ToList();
                aJointsList.AddRange(actList);

                foreach (var item in actList)
                {
                    CollNodeIDs.Add(item.JOINT_SCENE_ID);
                }

            }

            // One rebuild after the whole walk, instead of one per body.
            vHandler.RebuildCollisionScene();
        }

        public void UpdateSafetyDistanceForProbe(int probeID, bool setCollReduction)
        {
            // Only positive IDs are stored; a repeated ID overwrites its flag.
            if (probeID > 0)
            {
                if (listMeasCollSafety.ContainsKey(probeID))
                    listMeasCollSafety[probeID] = setCollReduction;
                else
                    listMeasCollSafety.Add(probeID, setCollReduction);
            }
            // Before Init and the first UpdateSafetyDistance the flag is only stored, and the next
            // full walk applies it; afterwards only this body is updated and the scene rebuilt
            // when it changed.
            if ((null != vLoader) && bWasInit)
                if (probeID > 0)
                    if (UpdateSafetyDistanceForOneItem(probeID))
                        vHandler.RebuildCollisionScene();
        }

        /// <summary>
        /// Return axis index connect with scene ID
        /// </summary>
        /// <param name="iNodeID">Search node ID</param>
        /// <param name="iPhysAxIdxxSceneID">Physical Ordered SceneIds</param>
        /// <returns>-1 at false data</returns>
        private int GetAxisIdxFromNode(int iNodeID, int[] iPhysAxIdxxSceneID)
        {
            // Non-transform nodes keep TNT_TEMPORARY and never match; only machine-geometry and
            // axis transform nodes are searched in the axis list.
            NodeTypeNET ntNT = vHandler.GetNodeType(iNodeID);
            TrNodeTypeNet trNT = TrNodeTypeNet.TNT_TEMPORARY;
            if (ntNT == NodeTypeNET.NT_TRANSF) trNT = vHandler.GetTrNodeType(iNodeID);
            if ((trNT == TrNodeTypeNet.TNT_MASCHINE_GEO) || (trNT == TrNodeTypeNet.TNT_AXIS))
            {
                // The position in iPhysAxIdxxSceneID is the physical axis index; with {12, 30,
                // 41}, node 30 gives axis 1.
                for (int i = 0; i < iPhysAxIdxxSceneID.Length; i++)
                    { if (iPhysAxIdxxSceneID[i] == iNodeID)  return i; }
            }
            return -1;
        }

        /// <summary>
        /// Return axis index of parent connect with scene ID
        /// </summary>
        /// <param name="iNodeID">Search node ID</param>
        /// <param name="iPhysAxIdxxSceneID">Physical Ordered SceneIds</param>
        /// <returns>-1 at false data</returns>
        private int GetParentAxisIndex(int iNodeID, int[] iPhysAxIdxxSceneID)
        {
            int lRetVal = GetAxisIdxFromNode(iNodeID, iPhysAxIdxxSceneID);
            if (lRetVal == -1)
            {
                // Climbs one parent per call; a parent ID of 0 or below ends the search with -1.
                int parentID = vHandler.GetParentNodeID(iNodeID);
                if (parentID > 0) return GetParentAxisIndex(parentID, iPhysAxIdxxSceneID);
                else return -1;
            }
            else return lRetVal;
        }

        public bool IsCollisionSwithEnabled()
        {
            // Without channel memory state or channel 0 parameters, switching is refused.
            if (AlnoTo.Channel.State.ChMemState == null) return false;
            if (AlnoTo.Parameters.Params.Channel[0] == null) return false;
            int channelCount = AlnoTo.Channel.State.ChMemState.Length;
            for (int i = 0; i < channelCount; i++)
            {
                if (AlnoTo.Parameters.Params.Channel[i].Used)
                {
                    // Any used channel with a nonzero Start or Stop blocks switching; true only
                    // when all used channels have both at 0.
                    if (Channel.State.ChMemState[i].Start != 0 || Channel.State.ChMemState[i].Stop != 0)
                        return false;
                }
            }
            return true;
        }

        #region IsMove
        /// <summary>
        /// Return is enough move within incr system value
        /// </summary>
        /// <param name="iOldVal">Original machining point</param>
        /// <param name="iNewVal">New machining point</param>
        /// <returns>is one point is enough move</returns>
        private bool IsMove(ref float[] iOldVal, ref float[] iNewVal)
        {
            // Unlike the list overloads, a null argument here means no move; only the shorter
            // length is compared.
            if ((null == iOldVal) || (null == iNewVal)) return false;
            for (int i = 0; i < Math.Min(iOldVal.Length, iNewVal.Length); i++)
            {
                if (IncrSysVal <= Math.Abs(iOldVal[i] - iNewVal[i])) return true;
            }
            return false;
        }

        /// <summary>
        /// Return is enough move within incr system value -Overload
        /// </summary>
        /// <param name="iOldVal">Original machining point/</param>
        /// <param name="iNewVal">New machining points - list</param>
        /// <returns>is one point is enough move</returns>
        private bool IsMove(ref float[] iOldVal, ref List<float> iNewVal)
        {
            // A null old array counts as moved, which forces a reset the first time.
            if (null == iOldVal) return true;
            for (int i = 0; i < Math.Min(iOldVal.Length, iNewVal.Count); i++)
            {
                if (IncrSysVal <= Math.Abs(iOldVal[i] - iNewVal[i])) return true;
            }
            return false;
        }

        /// <summary>
        /// Return is enough move within incr system value -Overloaded
        /// </summary>
        /// <param name="iOldVal">Original machining points - list</param>
        /// <param name="iNewVal">New machining points - list</param>
        /// <returns>is one point is enough move</returns>
        private bool IsMove(ref List<float> iOldVal, ref List<float> iNewVal)
        {
            // Same rule with lists: a null old list counts as moved, and a shorter list limits the
            // comparison.
            if (null == iOldVal) return true;
            for (int i = 0; i < Math.Min(iOldVal.Count, iNewVal.Count); i++)
            {
                if (IncrSysVal <= Math.Abs(iOldVal[i] - iNewVal[i])) return true;
            }
            return false;
        }
        #endregion
        #endregion
    }
}
