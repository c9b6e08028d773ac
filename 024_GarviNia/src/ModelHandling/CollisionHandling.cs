/*
 * Tracks collisions between the 3D machine scene and the NC collision channel for each collision
 * point. GetCollPointNum fills valsMC from the channel, and GetMachMoved decides whether earlier
 * collision results still hold. ProcessCollision maps the scene's colliding node pairs to physical
 * axes and channels. RefreshColls then builds the outgoing NCSetCollisionMC element, and
 * SetCollidingNames sends the elements and reports the node names. The shared state is
 * CollisionPairs, CollidePhysAxesIdx and CollisionChID, which GetMachMoved clears and
 * ProcessCollision fills. Init must run before any method that uses the scene handler or loader,
 * and safety distances are applied to scene bodies as geometry offsets.
 */
using GLVisualizerNET;
using TelmeDor;
using static TelmeDor.Config;
using AlnoTo.Parameters;
using System;
using System.Collections.Generic;
using System.Linq;
using AlnoTo.Common;
using AlnoTo.Direct.Common;
using Config = AlnoTo.Direct.Config;
using Channel = AlnoTo.Direct.Channel;
using SwMachineKeyb = AlnoTo.Direct.Common.SwMachineKeyb;
using Messages = AlnoTo.Common.Messages;

namespace GarviNia.ModelHandling
{
  class CollisionHandling
  {

    #region datamembers
    /// <summary>
    /// A value counts as moved only when it changes by at least 0.001; for example 10.0005 against
    /// 10.0 is no movement.
    /// </summary>
    private const Single IncrSysVal = 0.001f;
    /// <summary>
    /// Default clearance for all three distances and for GenSafetyDist when PrmCAE turns on; probes
    /// under reduction get its negative.
    /// </summary>
    private static readonly Double fSafetyDistance = 3.0;

    /// <summary>
    /// Each of the three setters reapplies the offsets to the whole joint chain and rebuilds the
    /// collision scene, so Init must already have run.
    /// </summary>
    public Double GenSafetyDist
    {
      get { return fGenSafetyDist;}
      set
      {
        fGenSafetyDist = value;
        UpdateSafetyDistance();
      }                                                          // Distance to check when Collision switch
    }
    public Double ToolSafetyDist
    {
      get { return fToolSafetyDist; }
      set
      {
        fToolSafetyDist = value;
        UpdateSafetyDistance();
      }
    }
    public Double WPSafetyDist
    {
      get { return fWPSafetyDist; }
      set
      {
        fWPSafetyDist = value;
        UpdateSafetyDistance();
      }
    }
    private SceneHandler vHandler = null;
    private SceneLoaderNET vLoader = null;
    private Double fGenSafetyDist = fSafetyDistance;
    private Double fToolSafetyDist = fSafetyDistance;
    private Double fWPSafetyDist = fSafetyDistance;

    /// <summary>
    /// Each row holds one colliding pair of scene node IDs in columns 0 and 1, so Length / 2 is the
    /// number of pairs.
    /// </summary>
    private Int32[,] CollisionPairs = null;
    /// <summary>
    /// Indexed by physical axis; set when the axis is the nearest joint parent of a node in a
    /// colliding pair.
    /// </summary>
    private bool[] CollidePhysAxesIdx = new bool[Config.NumberOfAxes];
    /// <summary>
    /// Per channel, the row of CollisionPairs that belongs to it, or -1 when there is none.
    /// </summary>
    private Int32[] CollisionChID = new Int32[Config.NumberOfChannels];
    /// <summary>
    /// The status of the previous cycle per channel, which GetMachMoved compares against the
    /// current status.
    /// </summary>
    private Channel.Collision.sCollBuffStatus[] LastCollState = new Channel.Collision.sCollBuffStatus[Config.NumberOfChannels];

    public bool CollIsWithTool                                   // Tool touched an object or the other way around (some checks needed in CollReduction mode)
    {
      get;
      private set;
    } = false;
    private bool lastCollIsWithTool = false;

    private bool bWasInit = false;
    /// <summary>
    /// Maps a probe scene ID to whether its collision clearance should be reduced; read whenever
    /// offsets are applied.
    /// </summary>
    private System.Collections.Generic.SortedList<Int32, Boolean> listMeasCollSafety = new System.Collections.Generic.SortedList<Int32, Boolean>();

    private bool bToolMeas = false;
    private bool lastToolMeas = false;                           // Tool Collided with measuring probe



    public Boolean PrmCAE
    {
      get;
      private set;                                               // Reduction mode enabled in new CAE parameter scheme
    } = false;
    /// <summary>
    /// Starts true while PrmCAE starts false, so the first GetMachMoved always sees a change and
    /// forces a reset.
    /// </summary>
    private bool lastPrmCAE = true;

    /// <summary>
    /// Fixed at 30 elements, so a collision point index must stay below 30.
    /// </summary>
    private Channel.Collision.sCollBuffMultiChElem[] valsMC = new Channel.Collision.sCollBuffMultiChElem[30];
    private Channel.Collision.sSetCollMultiChElem[] NCSetCollisionMC = new Channel.Collision.sSetCollMultiChElem[30];
    #endregion datamembers

    #region constructor
    /// <summary>
    /// The struct elements start with null arrays, so every inner array is allocated here at the
    /// configured axis and channel counts.
    /// </summary>
    public CollisionHandling()
    {
      for (int ivc = 0; ivc < valsMC.Length; ivc++)
      {
        valsMC[ivc].Coords = new Single[Config.NumberOfAxes];
        valsMC[ivc].FutureCoords = new Single[Config.NumberOfAxes];
        valsMC[ivc].ChannelIdx = new SByte[Config.NumberOfAxes];
        valsMC[ivc].Status = new Channel.Collision.sCollBuffStatus[Config.NumberOfChannels];
      }
      for (int ci = 0; ci < NCSetCollisionMC.Length; ci++)
      {
        NCSetCollisionMC[ci].CollPairID = new Channel.Collision.sCollPair[Config.NumberOfChannels];
      }
    }
    #endregion constructor

    #region public methods
    /// <summary>
    /// Stores the scene handler and loader that every scene-related method needs.
    /// </summary>
    public void Init(ModellingData iModelData)
    {
      vHandler = iModelData.ScHandler;
      vLoader = iModelData.ScLoader;
    }
    /// <summary>
    /// Clears the per-axis flags, the channel-to-pair mapping and the remembered cutting-enable
    /// state.
    /// </summary>
    public void LoadEmpty()
    {
      for (int i = 0; i < CollidePhysAxesIdx.Length; i++) CollidePhysAxesIdx[i] = false;
      for (int i1 = 0; i1 < CollisionChID.Length; i1++) CollisionChID[i1] = -1;
      for (int i1 = 0; i1 < LastCollState.Length; i1++)
      {
        LastCollState[i1].FutureCuttingEnable = false;
        LastCollState[i1].ActCuttingEnable = false;
      }
    }

    /// <summary>
    /// Decides whether the previous collision result is stale by checking joint movement and, when
    /// PrmCAE is on, collision-value movement and future cutting-enable changes. A PrmCAE toggle,
    /// an actual cutting-enable change, or the collision values newly matching the joints also make
    /// it stale.
    /// </summary>
    public MachMoveResult GetMachMoved(Int32 iCh, Int32 iCPointNr, ref Single[] rOldJointVals, ref System.Collections.Generic.List<Single> rJointVals, ref Single[] rOldCollVals, ref System.Collections.Generic.List<Single> rCollVals)
    {
      bool hasMoved = false;
      bool bHasMoved = IsMove(ref rOldJointVals, ref rJointVals);
      bool bMoved = PrmCAE && IsMove(ref rOldCollVals, ref rCollVals);
      bool bChangedCutEnable = LastCollState[iCh].ActCuttingEnable != valsMC[iCPointNr].Status[iCh].ActCuttingEnable;
      bool bChangedCutEnableFut = PrmCAE && LastCollState[iCh].FutureCuttingEnable != valsMC[iCPointNr].Status[iCh].FutureCuttingEnable;
      // True when the old joint and collision values matched. The array overload also gives false
      // for a null array, which makes this true.
      bool bMoveCollided = PrmCAE && !IsMove(ref rOldJointVals, ref rOldCollVals);
      bool bCollidedMove = PrmCAE && !IsMove(ref rCollVals, ref rJointVals);

      bool bReducesLast = false;
      // A PrmCAE toggle forces one reset. Except on platform IDs 3 and 10, it also sets
      // GenSafetyDist to 3.0 or 0, and through the setter this reapplies the offsets and rebuilds
      // the scene.
      if (lastPrmCAE != PrmCAE)
      {
        lastPrmCAE = PrmCAE;
        bReducesLast = true;

        if(Config.NCplatformID != 3 && Config.NCplatformID != 10)
        {
          if (PrmCAE) GenSafetyDist = fSafetyDistance; else GenSafetyDist = 0d;
        }
      }

      // Any change drops the tool flags and the axis and channel mappings, so ProcessCollision has
      // to fill them again.
      if (bHasMoved || bMoved || bReducesLast || bChangedCutEnable || bChangedCutEnableFut || (bCollidedMove && !bMoveCollided))
      {
        ResetToolColl();
        hasMoved = true;
        for (int i = 0; i < CollidePhysAxesIdx.Length; i++) CollidePhysAxesIdx[i] = false;
        for (int i = 0; i < CollisionChID.Length; i++) CollisionChID[i] = -1;
      }

      // Both flags compare the channel's previous and current future cutting enable; for example
      // previous true and current false sets bFutEnableCutting.
      var bFutEnableCutting = LastCollState[iCh].FutureCuttingEnable == true && valsMC[iCPointNr].Status[iCh].FutureCuttingEnable == false;
      var bFutDisableCutting = LastCollState[iCh].FutureCuttingEnable == false && valsMC[iCPointNr].Status[iCh].FutureCuttingEnable == true;

      return new MachMoveResult(hasMoved, bFutDisableCutting, bFutEnableCutting);
    }

    /// <summary>
    /// Call after GetMachMoved for the same point, so the next comparison uses this cycle's status.
    /// </summary>
    public void RefreshLastColl(Int32 iCh, Int32 iCPointNr)
    {
      LastCollState[iCh] = valsMC[iCPointNr].Status[iCh];
    }

    /// <summary>
    /// CollResp starts with no channel bits set and CollMask starts with all eight bits set.
    /// </summary>
    public void RefreshColls(Int32 iCPointNr, Boolean iSendResponse)
    {
      NCSetCollisionMC[iCPointNr].CollResp = 0;
      NCSetCollisionMC[iCPointNr].CollMask = byte.MaxValue;
      int chi;
      for (chi = 0; chi < Config.NumberOfChannels; chi++)
      {
        // A channel gets a pair only when ProcessCollision assigned it a row within range; all
        // others get -1 for both IDs.
        if (CollisionPairs != null && CollisionPairs.Length > 0 && CollisionChID[chi] >= 0)
        {
          var indexer = CollisionChID[chi];
          if (indexer < CollisionPairs.Length / 2)
          {
            NCSetCollisionMC[iCPointNr].CollPairID[chi].CollID1 = CollisionPairs[indexer, 0];
            NCSetCollisionMC[iCPointNr].CollPairID[chi].CollID2 = CollisionPairs[indexer, 1];
            continue;
          }
        }
        NCSetCollisionMC[iCPointNr].CollPairID[chi].CollID1 = -1;
        NCSetCollisionMC[iCPointNr].CollPairID[chi].CollID2 = -1;
      }

      //Daten aus HMI übertragen
      for (int i = 0; i < CollidePhysAxesIdx.Length; i++)
      {
        // Axis channels are 1-based, and 0 means the axis has no channel; for example channel 2
        // maps to bit 1.
        var ch = Params.Axis[i].Ch - 1;
        if (0 > ch) continue;
        // Several flagged axes on one channel set the same bit.
        if (PrmCAE && CollidePhysAxesIdx[i])
          NCSetCollisionMC[iCPointNr].CollResp |= (Byte)(1 << ch);
        // With no response wanted, the mask bit of every channel that owns an axis is cleared.
        if (!iSendResponse)
          NCSetCollisionMC[iCPointNr].CollMask &= (Byte)~(1 << ch);
      }
      // Echoes the request ID of the incoming element for the same point.
      NCSetCollisionMC[iCPointNr].RequestID = valsMC[iCPointNr].RequestID;
    }

    /// <summary>
    /// Sets the probe's touch button to 0 while the tool collides and 1 otherwise, and skips
    /// negative probe codes. It compares against the state StepTools saved, so StepTools must
    /// follow it each cycle.
    /// </summary>
    public void RefreshToolColls(int iProbeWp)
    {
      if ((CollIsWithTool != lastCollIsWithTool) || (!lastToolMeas && lastCollIsWithTool))//tool touch has changed, or tool touch has changed from tool meas to not tool meas otherwise LED would be only activated from meas
      {
        var iTNumcode = iProbeWp;
        var iStatus = 1;//maybe a misleading name (actually its enbled state), but this is what works
        if (CollIsWithTool) iStatus = 0;
        if (iTNumcode > -1) SwMachineKeyb.SetTouchBtn(iTNumcode, iStatus);
      }
    }

    /// <summary>
    /// Saves the current tool flags as the previous ones for the next RefreshToolColls.
    /// </summary>
    public void StepTools()
    {
      lastCollIsWithTool = CollIsWithTool;
      lastToolMeas = bToolMeas;
    }

    /// <summary>
    /// Sends the first iCPointNr elements. Then, for each channel, it reports node names once,
    /// taken from the first point whose CollResp has that channel's bit; the mask blocks repeats,
    /// and a negative ID gives an empty name.
    /// </summary>
    public void SetCollidingNames(Int32 iCPointNr)
    {
      Channel.Collision.SetVectMultiMC(NCSetCollisionMC, iCPointNr);

      Int32 mask = 0;
      for (int i = 0; i < iCPointNr; i++)
      {
        var iResp = NCSetCollisionMC[i].CollResp;
        for (int j = 0; j < Config.NumberOfChannels; j++)
        {
          var isCol = (iResp & (1 << j)) != 0;
          var id1 = NCSetCollisionMC[i].CollPairID[j].CollID1;
          var id2 = NCSetCollisionMC[i].CollPairID[j].CollID2;
          if (isCol && ((mask & (1 << j)) == 0))
          {
            String name1 = "";
            String name2 = "";
            if (id1 >= 0) name1 = vHandler.GetNodeName(id1);
            if (id2 >= 0) name2 = vHandler.GetNodeName(id2);
            Channel.Collision.SetNodeName(j, id1, id2, name1, name2);
            mask |= (1 << j);
          }
        }
      }
    }

    /// <summary>
    /// Array.Clone copies the struct elements, but their inner arrays remain shared with valsMC.
    /// </summary>
    public Channel.Collision.sCollBuffMultiChElem[] GetCollVals()
    {
      return (Channel.Collision.sCollBuffMultiChElem[])valsMC.Clone();
    }

    /// <summary>
    /// Refreshes valsMC from the channel and returns the number of collision points, so the
    /// per-point methods depend on it running first in a cycle.
    /// </summary>
    public Int32 GetCollPointNum()
    {
      return Channel.Collision.GetVectMultiMC(ref valsMC);
    }

    /// <summary>
    /// Withdraws the collision for one channel. For example, cmdCh 1 clears bit 1 (value 2) in
    /// CollResp, sets it in CollMask, and resets the pair to -1.
    /// </summary>
    public void SetCollNC(Int32 cmdCh, Int32 cpointNr)
    {
      NCSetCollisionMC[cpointNr].CollResp &= (Byte)~(1 << cmdCh);
      NCSetCollisionMC[cpointNr].CollMask |= (Byte)(1 << cmdCh);
      NCSetCollisionMC[cpointNr].RequestID = valsMC[cpointNr].RequestID;
      NCSetCollisionMC[cpointNr].CollPairID[cmdCh].CollID1 = -1;
      NCSetCollisionMC[cpointNr].CollPairID[cmdCh].CollID2 = -1;
    }

    /// <summary>
    /// Only sets the flag; RefreshToolColls turns it into the button state.
    /// </summary>
    public void SetToolCollision(Boolean iCollided)
    {
      CollIsWithTool = iCollided;
    }

    public void SetToolMeasCollided()
    {
      bToolMeas = true;
    }

    /// <summary>
    /// Called by GetMachMoved on every detected change.
    /// </summary>
    public void ResetToolColl()
    {
      bToolMeas = false;
      CollIsWithTool = false;
    }

    /// <summary>
    /// Must be called again whenever the run mode or the machine parameter may have changed.
    /// </summary>
    public void RefreshPrmCollEnabled(Int32 iRunMode)
    {
      PrmCAE = GetPrmCollisionEnabled(iRunMode);
    }
    /// <summary>
    /// Run modes below 2 always give false. Otherwise it reads parameter 1337 with channel index 0
    /// and tests bit 6 (value 64); for example 72 has bit 6 set and gives true. A failed read gives
    /// false.
    /// </summary>
    private Boolean GetPrmCollisionEnabled(Int32 iRunMode)
    {
      Int32 chi = 0;
      if (iRunMode < 2) return false;
      Int64 prm1337Value = 0;
      TypeCode tc = TypeCode.Empty;
      bool bCAE = false;
      int ret = AlnoTo.Direct.Parameters.Params.GetInt64(1337, (UInt32)chi, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref prm1337Value, ref tc);
      if (ret == 0)
      {
        bCAE = ((prm1337Value >> 6) & 1) != 0;
      }
      return bCAE;
    }
    /// <summary>
    /// For each used channel it reads the parameter, sets or clears bit 6, writes it back and posts
    /// message 501 or 502. The result reflects only the last channel attempted, and it stays -1
    /// when no channel is used. PrmCAE is then read again.
    /// </summary>
    public Boolean SetPrmCollisionEnable(Boolean iNewValue, Int32 iRunMode)
    {
      if (iRunMode < 2) return false;
      Int64 prm1337Value = 0;
      TypeCode tc = TypeCode.Empty;
      int ret = -1;
      for (int chi = 0; chi < Config.NumberOfChannels; chi++)
      {
        if (Params.Channel[chi].Used)
        {
          ret = AlnoTo.Direct.Parameters.Params.GetInt64(1337, (UInt32)chi, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref prm1337Value, ref tc);
          if (ret == 0)
          {
            if (iNewValue)
              prm1337Value |= 1 << 6;
            else
              prm1337Value &= ~(1 << 6);
            ret = AlnoTo.Direct.Parameters.Params.SetInt64(1337, (UInt32)(chi + 1), tc, AlnoTo.Direct.Parameters.Params.ePrmCaller.HMI, prm1337Value);
            if (ret == 0)
            {
              if (iNewValue)
                Messages.SetWlgFromCSharp(1, 9, 501, chi + 1, "Collision On");
              else
                Messages.SetWlgFromCSharp(1, 9, 502, chi + 1, "Collision Off");
            }
            else
            {
              if (iNewValue)
                Messages.SetWlgFromCSharp(1, 9, 501, chi + 1, "Collision set error:" + ret);
              else
                Messages.SetWlgFromCSharp(1, 9, 502, chi + 1, "Collision set error:" + ret);
            }
          }
        }
      }
      PrmCAE = GetPrmCollisionEnabled(iRunMode);
      return ret == 0;
    }

    /// <summary>
    /// For each pair, climbs from both nodes to their nearest joint axis, flags those axes, and
    /// records the pair row for each axis's channel. A later row overwrites an earlier one for the
    /// same channel. Null pairs return null and leave the flags as they are.
    /// </summary>
    public Int32[,] ProcessCollision(Int32[] iPhysAxIdxxSceneID)
    {
      CollisionPairs = vHandler.GetCollisionPairs();
      if (CollisionPairs == null) return null;
      for (int i = 0; i < CollisionPairs.Length / 2; i++)
      {
        var name1 = CollisionPairs[i, 0];
        var name2 = CollisionPairs[i, 1];
        var axIdx1 = GetParentAxisIndex(name1, iPhysAxIdxxSceneID);
        var axIdx2 = GetParentAxisIndex(name2, iPhysAxIdxxSceneID);
        if (-1 < axIdx1 && axIdx1 < CollidePhysAxesIdx.Length) CollidePhysAxesIdx[axIdx1] = true;
        if (-1 < axIdx2 && axIdx2 < CollidePhysAxesIdx.Length) CollidePhysAxesIdx[axIdx2] = true;

        var chkAx1 = -1;
        var chkAx2 = -1;
        if (-1 < axIdx1 && axIdx1 < CollidePhysAxesIdx.Length) chkAx1 = Params.Axis[axIdx1].Ch - 1;
        if (-1 < axIdx2 && axIdx2 < CollidePhysAxesIdx.Length) chkAx2 = Params.Axis[axIdx2].Ch - 1;
        if (chkAx1 >= 0 && CollisionChID.Length > chkAx1) CollisionChID[chkAx1] = i;
        if (chkAx2 >= 0 && CollisionChID.Length > chkAx2) CollisionChID[chkAx2] = i;
      }
      return CollisionPairs;
    }

    /// <summary>
    /// Only Link bodies with at least one STL geometry get an offset. The default is GenSafetyDist.
    /// A probe marked for reduction gets -0.001 when EmType is above 3 and -3.0 otherwise, but only
    /// while PrmCAE is on. It returns true when the handler accepted the offset and does not
    /// rebuild the scene itself.
    /// </summary>
    public bool UpdateSafetyDistanceForOneItem(Int32 id)
    {
      var toRebuild = false;

      var node = vLoader.GetRigidBody(id);
      if (node == null) return false;

      var bNodeType = node.RB_Type;//normally we are okay for everything, but nominal elements (tcp, irf, ...) often are zero sphere diameter, which would unset the clearance
      if (bNodeType != RIGID_BODY_TYPE.Link) return false;

      var countStl = node.RB_STLGeoms.Count();
      if (countStl <= 0) return false;//TCP_CHAIN_POINT and SPHERE_NOMINAL are often unset, but we don't need to bother

      bool measReduce = false;
      double safetyOffset = GenSafetyDist;

      if (listMeasCollSafety.Count > 0)
      {
        measReduce = listMeasCollSafety.ContainsKey(node.RB_sceneID);
        if(measReduce && listMeasCollSafety[node.RB_sceneID] && PrmCAE)
        {
          if (((int)AlnoTo.Common.State.RtInfo.EmType) > 3) safetyOffset = -0.001;
          else safetyOffset = -fSafetyDistance;
        }
      }

      var ret = vHandler.SetCollidingGeometryOffset(node.RB_sceneID, new double[] { safetyOffset, safetyOffset, safetyOffset });
      Debug.Write("Collision UpdateSafetyDistance " + ret.ToString() + " " + node.RB_Name + "(" + node.RB_sceneID + ") set:" + safetyOffset);
      if (!ret) return false;
      return toRebuild = true;
    }

    /// <summary>
    /// Walks the joint tree breadth-first from the joints whose previous link is the root,
    /// offsetting each joint's next link, then rebuilds once. The root body itself gets no offset
    /// here. It also sets bWasInit, which lets later probe updates apply at once.
    /// </summary>
    public void UpdateSafetyDistance()
    {
      bWasInit = true;

      var rootId = vHandler.RootNodeID;

      var relevant = new List<int>();
      relevant.Add(rootId);

      var joints = vLoader.GetAllAxisJoint().Where(x => x.PREV_LINK_ID == vHandler.RootNodeID).ToList();
      foreach (var joint in joints)
      {
        relevant.Add(joint.JOINT_SCENE_ID);
      }
      // Works as a queue: the first joint is taken out and the joints hanging off its next link
      // are appended.
      while (joints.Count() > 0)
      {
        var act_joint = joints.First();
        joints.Remove(act_joint);

        var desiredname = act_joint.JOINT_NAME;

        UpdateSafetyDistanceForOneItem(act_joint.NEXT_LINK_ID);
        var next_joints = vLoader.GetAllAxisJoint().Where(x => x.PREV_LINK_ID == act_joint.NEXT_LINK_ID).ToList();
        joints.AddRange(next_joints);
        foreach (var joint in next_joints)
        {
          relevant.Add(joint.JOINT_SCENE_ID);
        }
      }

      vHandler.RebuildCollisionScene();
    }

    /// <summary>
    /// Remembers the request even before initialisation, so the first UpdateSafetyDistance applies
    /// it. It is applied at once only after that, and IDs of 0 or below are ignored.
    /// </summary>
    public void UpdateSafetyDistanceForProbe(int probeID, bool setCollReduction)
    {//if needed to reduce, else restore original collision distance
      if (probeID > 0)
      {
        if(listMeasCollSafety.ContainsKey(probeID)) listMeasCollSafety[probeID] = setCollReduction;
        else listMeasCollSafety.Add(probeID, setCollReduction);
      }

      if ((vLoader == null) || !bWasInit || probeID <= 0) return;
      bool toRebuild = UpdateSafetyDistanceForOneItem(probeID);
      if (toRebuild) vHandler.RebuildCollisionScene();
    }

    /// <summary>
    /// Result of GetMachMoved, filled in constructor argument order.
    /// </summary>
    public struct MachMoveResult
    {
      public readonly Boolean HasMoved;
      public readonly Boolean FutureCutEnabled;
      public readonly Boolean FutureCutDisabled;

      public MachMoveResult(Boolean iHasMoved, Boolean iFutCutEn, Boolean iFutCutDisabled)
      {
        HasMoved = iHasMoved;
        FutureCutEnabled = iFutCutEn;
        FutureCutDisabled = iFutCutDisabled;
      }
    }

    #endregion public methods

    #region private methods
    /// <summary>
    /// Matches only transformation nodes of rotary or translational joint type, and returns their
    /// position in iPhysAxIdxxSceneID, or -1.
    /// </summary>
    private int GetAxisIdxFromNode(int iNodeID, int[] iPhysAxIdxxSceneID)
    {
      var NodeType = vHandler.GetNodeType(iNodeID);
      var TrType = TrNodeTypeNet.trUnknownTrNode;
      if (NodeType == NodeTypeNET.ntTransformation)
        TrType = vHandler.GetTrNodeType(iNodeID);
      if ((TrType == TrNodeTypeNet.trJointTrafoTypeR) || (TrType == TrNodeTypeNet.trJointTrafoTypeT))
        for (int i = 0; i < iPhysAxIdxxSceneID.Length; i++)
        {
          if (iPhysAxIdxxSceneID[i] == iNodeID)
            return i;
        }
      return -1;
    }

    /// <summary>
    /// Recurses through parent nodes until an axis matches or the parent ID is 0 or less.
    /// </summary>
    private int GetParentAxisIndex(int iNodeID, int[] iPhysAxIdxxSceneID)
    {
      var axIdx = GetAxisIdxFromNode(iNodeID, iPhysAxIdxxSceneID);
      if (axIdx == -1)
      {
        var nextId = vHandler.GetParentNodeID(iNodeID);
        if (nextId > 0) return GetParentAxisIndex(nextId, iPhysAxIdxxSceneID);
        else return -1;
      }
      else return axIdx;
    }

    /// <summary>
    /// True only when no used channel reports a nonzero Start or Stop; it gives false when channel
    /// state or parameters are missing.
    /// </summary>
    public Boolean IsCollisionSwithEnabled()
    {
      if (AlnoTo.Channel.State.ChMemState == null || Params.Channel[0] == null) return false;

      var nChIt = AlnoTo.Channel.State.ChMemState.Length;
      for (int i = 0; i < nChIt; i++)
      {
        if (Params.Channel[i].Used)
        {
          if (AlnoTo.Channel.State.ChMemState[i].Start != 0 || AlnoTo.Channel.State.ChMemState[i].Stop != 0)
            return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Each overload reports movement when any pair of common-index values differs by at least
    /// IncrSysVal, and ignores surplus elements. On null input the array-array overload returns
    /// false, while the list overloads return true when the old values are null.
    /// </summary>
    private Boolean IsMove(ref Single[] iOldVal, ref Single[] iNewVal)
    {
      if (iOldVal == null || iNewVal == null) return false;
      for (int i = 0; i < Math.Min(iOldVal.Length, iNewVal.Length); i++)
      {
        if (IncrSysVal <= Math.Abs(iOldVal[i] - iNewVal[i]))
          return true;
      }
      return false;
    }
    private Boolean IsMove(ref Single[] iOldVal, ref System.Collections.Generic.List<Single> iNewVal)
    {
      if (iOldVal == null) return true;
      for (int i = 0; i < Math.Min(iOldVal.Length, iNewVal.Count); i++)
      {
        if (IncrSysVal <= Math.Abs(iOldVal[i] - iNewVal[i]))
          return true;
      }
      return false;
    }
    private Boolean IsMove(ref System.Collections.Generic.List<Single> iOldVal, ref System.Collections.Generic.List<Single> iNewVal)
    {
      if (iOldVal == null) return true;
      for (int i = 0; i < Math.Min(iOldVal.Count, iNewVal.Count); i++)
      {
        if (IncrSysVal <= Math.Abs(iOldVal[i] - iNewVal[i]))
          return true;
      }
      return false;
    }
    #endregion private methods
  }
}
