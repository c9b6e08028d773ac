/*
 * Keeps the model tree's collision marks in step with the scene kernel. When the kernel raises its
 * collision event, the raw ID pairs are compared with the last set, resolved to tree nodes and
 * diffed against the previous pairs. IsColliding is updated only for nodes whose status really
 * flips, and then CollisionStateChanged is raised with the full current pair list. A per-node
 * occurrence list keeps a node marked while it is in any pair. Init must run first, events are
 * processed only with FullAccess permission, and Clear removes the marks and unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarviNia.ModelTree.TreeViewModel;
using GarviNia.ModelTree.Command;
using GarviNia.ModelHandling;
using GLVisualizerNET;

namespace GarviNia.ModelTree.DataHandling
{
  /// <summary>
  /// handles retrieving collision detection informations from kernel SceneHandler, collision object handling,
  /// and visualizing collisions in modeling tree
  /// </summary>
  public class CollisionHandler : AsyncInvoke
  {
    SceneHandler vHandler;
    SceneLoaderNET vLoader;
    NeutralMethods _methods;
    private List<CPair> ActualCollisions = new List<CPair>();
    private List<CPair> PreviousCollisions = new List<CPair>();
    /// <summary>
    /// Raw pair array from the last processed event, used by ChangeOccurred to skip events that
    /// report the same pairs.
    /// </summary>
    int[,] PrevForComparison = null;
    private List<NodeView> CurrentlyRemoved = new List<NodeView>();
    private List<NodeView> CurrentlyAdded = new List<NodeView>();
    /// <summary>
    /// Works as a multiset of CustomIDs: an ID appears once for each side of a current pair it
    /// occurs on, so its count tells how many collisions keep that node marked.
    /// </summary>
    private List<int> LinksInCollision = new List<int>();
    private List<CPair> RecentlyChangedPairs = new List<CPair>();

    private bool ActiveCollision { get; set; } = false;
    /// <summary>
    /// offset from collider
    /// </summary>
    private double[] EditorCollDist { get; set; } = new double[3];

    public CollisionHandler(AsyncCMD iCMD)
      : base(iCMD)
    { }
    public void Init(ModellingData iModelData, NeutralMethods iMethods)
    {
      vHandler = iModelData.ScHandler;
      vLoader = iModelData.ScLoader;
      _methods = iMethods;

      // Without FullAccess the handler never subscribes, so kernel collision events are never
      // processed.
      if (_methods.pGetPermissionLevel() >= TreeEditorInterface.ePermission.FullAccess)
        vHandler.CollisionEvent += VHandler_CollisionEvent;
    }



    private void VHandler_CollisionEvent(object sender, EventArgs e)
    {
      if(_methods.pGetPermissionLevel() >= TreeEditorInterface.ePermission.FullAccess)
      {
        // Each row is one pair, with the two scene IDs in columns 0 and 1.
        int[,] actPairs = vHandler.GetCollisionPairs();
        if (!ChangeOccurred(actPairs))
          return;
        //rebuild of collision pair lists
        List<CPair> ActPairs = new List<CPair>();
        for (int i = 0; i < actPairs.GetLength(0); i++)
        {
          // pGetNodeByID may yield null for an ID with no tree node; such pairs are still stored,
          // their null nodes are skipped when marks are set, and they force reprocessing on the
          // next event.
          ActPairs.Add(new CPair(_methods.pGetNodeByID(actPairs[i, 0]), _methods.pGetNodeByID(actPairs[i, 1])));
        }

        var changes = UpdateCollisions(ActPairs, actPairs);

        //refresh for all nodes
        for(int i = 0; i< changes.Count; i++)
        {
          changes[i].Node.IsColliding = changes[i].IsActive;
        }

        // Length counts all array elements, so any reported pair makes this true.
        ActiveCollision = actPairs.Length > 0;

        var info = GetInfoVisual();
        // The event carries every current pair, not only the ones that changed.
        EventCollisionStateChangedFire(info);
      }      
    }

    public void RefreshCollisionState()
    {
      if(_methods.pGetPermissionLevel() >= TreeEditorInterface.ePermission.FullAccess)
        if(ActiveCollision && vHandler.GetCollisionPairs().Length < 1)
        {
          VHandler_CollisionEvent(null, null);
        }
    }

    public void ReloadCollData()
    {
      if(_methods.pGetPermissionLevel() >= TreeEditorInterface.ePermission.FullAccess)
      {
        // Reset empties ActualCollisions, so ChangeOccurred sees a count mismatch and rebuilds
        // whenever the kernel reports at least one pair.
        Reset();
        VHandler_CollisionEvent(null, null);
      }
    }
    public void UpdateCollisionOffset(double[] iOffset)
    {
      // The offset is stored even without permission, but it is only pushed to the scene with
      // FullAccess.
      EditorCollDist = iOffset;
      if (_methods.pGetPermissionLevel() >= TreeEditorInterface.ePermission.FullAccess)
        RefreshOffsets();
    }
    public double[] GetGlobalCollOffset()
    {
      return EditorCollDist;
    }
    public void Clear()
    {
      Reset();
      // vHandler is still null when Init never ran.
      if(vHandler != null) vHandler.CollisionEvent -= VHandler_CollisionEvent;
    }
    private void Reset()
    {
      // Unmarks the nodes of the current pairs before the lists are emptied; null nodes from
      // unresolved IDs are skipped.
      foreach (CPair pair in ActualCollisions)
      {
        if (pair.Node1 != null) pair.Node1.IsColliding = false;
        if (pair.Node2 != null) pair.Node2.IsColliding = false;
      }
      ActualCollisions.Clear();
      PreviousCollisions.Clear();
      LinksInCollision.Clear();
      ActiveCollision = false;
    }
    private void RefreshOffsets()
    {
      int rootID = vHandler.RootNodeID;
      List<int> referInstIDs = new List<int>();
      referInstIDs.Add(rootID);
      // Breadth-first walk of the joint chain that starts with the joints leaving the root and
      // appends each joint's successors as it is processed. For example, root, J1, link L1, J2,
      // link L2 processes J1, queues J2, then processes J2.
      List<AXIS_JOINT_NET> act_axis = vLoader.GetAllAxisJoint().Where(x => x.PREV_LINK_ID == vHandler.RootNodeID).ToList();
      foreach (var ax in act_axis)
      {
        referInstIDs.Add(ax.JOINT_SCENE_ID);
      }
      while (act_axis.Count() > 0)
      {
        AXIS_JOINT_NET act_joint = act_axis.First();
        act_axis.Remove(act_joint);
        string name = act_joint.JOINT_NAME;

        RIGID_BODY_NET_2 rb = vLoader.GetRigidBody(act_joint.NEXT_LINK_ID);
        if (rb != null)
          switch (rb.RB_Type)
          {
            // Only Link bodies get the editor offset on their colliding geometry; stock and tool
            // bases are left as they are.
            case RIGID_BODY_TYPE.Link:
              CallAsyncCMD<bool>(new AsyncCMDSetCollidingGeometryOffset(rb.RB_sceneID, EditorCollDist));
              break;
            case RIGID_BODY_TYPE.StockBase:
              break;
            case RIGID_BODY_TYPE.ToolBase:
              break;
          }

        List<AXIS_JOINT_NET> newGenAxis = vLoader.GetAllAxisJoint().Where(x => x.PREV_LINK_ID == act_joint.NEXT_LINK_ID).ToList();
        act_axis.AddRange(newGenAxis);
        foreach (var ax in newGenAxis)
        {
          referInstIDs.Add(ax.JOINT_SCENE_ID);
        }
      }
      // The collision scene is rebuilt once, after all offsets have been queued.
      CallAsyncCMD<object>(new AsyncCMDRebuildCollisionScene());
    }

    private List<CChange> UpdateCollisions(List<CPair> collidingPairs, int[,] collPairsRaw)
    {
      // Order matters: PreviousCollisions must take the old ActualCollisions before it is
      // replaced, and ExamineChanges must fill the added and removed lists before
      // RefreshAndDefineChanges reads them.
      PrevForComparison = collPairsRaw;
      PreviousCollisions = new List<CPair>(ActualCollisions); //Collision list reupdate
      ActualCollisions = new List<CPair>(collidingPairs);
      ExamineChanges();
      return RefreshAndDefineChanges();
    }

    private bool ChangeOccurred(int[,] actPairs)
    {
      // Returns false only when the sizes match, every ID equals the stored one at the same
      // position and every stored pair has both nodes resolved; reordered pairs, such as {5,3}
      // after {3,5}, count as a change.
      if (PrevForComparison != null && actPairs.Length == PrevForComparison.Length && actPairs.Length / 2 == ActualCollisions.Count)
      {
        for (int i = 0; i < actPairs.GetLength(0); i++)
        {
          for (int j = 0; j < actPairs.GetLength(1); j++)
          {
            if (actPairs[i, j] != PrevForComparison[i, j] || ActualCollisions[i].Node1 == null || ActualCollisions[i].Node2 == null)
              return true;
          }
        }
        return false;
      }
      else return true;

    }
    /// <summary>
    /// List.Contains uses the default struct equality, comparing Node1 with Node1 and Node2 with
    /// Node2, so (A,B) and (B,A) are different pairs.
    /// </summary>
    public struct CPair
    {
      public NodeView Node1 { get; private set; }
      public NodeView Node2 { get; private set; }

      public CPair(NodeView iNode1, NodeView iNode2)
      {
        Node1 = iNode1;
        Node2 = iNode2;
      }
      /// <summary>
      /// Pairs a node with itself, so ExamineChanges lists that node twice.
      /// </summary>
      public CPair(NodeView iNode)
      {
        Node1 = iNode;
        Node2 = iNode;
      }
    }
    public struct CChange
    {
      public NodeView Node { get; private set; } 
      public bool IsActive { get; private set; }

      public CChange(NodeView iNode, bool iIsActive)
      {
        Node = iNode;
        IsActive = iIsActive;
      }
    }
    private List<object> GetInfoVisual()
    {
      List<object> retL = new List<object>();
      for (int i = 0; i < ActualCollisions.Count; i++)
      {
        retL.Add(ActualCollisions[i]);
      }
      return retL;
    }

    private List<CChange> RefreshAndDefineChanges()
    {
      List<CChange> changes = new List<CChange>();

      // Added nodes are counted before removed ones, and a change is emitted only when a node's
      // count goes from zero to one or from one to zero. Example: A is in (A,B) and (A,C); when
      // (A,B) ends, A's count drops from two to one, so only B gets a false change.
      for (int i = 0; i < CurrentlyAdded.Count; i++)
      {
        if (CurrentlyAdded[i] != null)
        {
          if(!LinksInCollision.Contains(CurrentlyAdded[i].CustomID))
            changes.Add(new CChange(CurrentlyAdded[i], true));
          LinksInCollision.Add(CurrentlyAdded[i].CustomID);
        }
      }
      for (int i = 0; i < CurrentlyRemoved.Count; i++)
      {
        if (CurrentlyRemoved[i] != null)
        {
          LinksInCollision.Remove(CurrentlyRemoved[i].CustomID);
          if(!LinksInCollision.Contains(CurrentlyRemoved[i].CustomID))
            changes.Add(new CChange(CurrentlyRemoved[i], false));
        }
      }
      return changes;
    }

    private void ExamineChanges()
    {
      // A pair found in both lists causes nothing, while a node that leaves one pair and enters
      // another lands in both lists.
      CurrentlyAdded = new List<NodeView>();
      CurrentlyRemoved = new List<NodeView>();
      RecentlyChangedPairs = new List<CPair>();
      foreach (CPair pair in PreviousCollisions)
      {
        if (!ActualCollisions.Contains(pair))
        {
          CurrentlyRemoved.Add(pair.Node1);
          CurrentlyRemoved.Add(pair.Node2);
          RecentlyChangedPairs.Add(pair);
        }
      }
      foreach (CPair pair in ActualCollisions)
      {
        if (!PreviousCollisions.Contains(pair))
        {
          CurrentlyAdded.Add(pair.Node1);
          CurrentlyAdded.Add(pair.Node2);
          RecentlyChangedPairs.Add(pair);
        }
      }
    }


    public delegate void tCollisionStateChanged(List<object> changes);
    event tCollisionStateChanged eCollisionStateChanged;
    /// <summary>
    /// Public wrapper that adds handlers to and removes them from the private
    /// eCollisionStateChanged event.
    /// </summary>
    public event tCollisionStateChanged CollisionStateChanged
    {
      add { eCollisionStateChanged += value; }
      remove { eCollisionStateChanged -= value; }
    }
    private void EventCollisionStateChangedFire(List<object> changes)
    {
      if (eCollisionStateChanged != null) eCollisionStateChanged(changes);
    }



  }
}
