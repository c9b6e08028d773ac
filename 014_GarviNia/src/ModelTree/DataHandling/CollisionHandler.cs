using GLVisualizerNET;
using GarviNia.ModelHandling;
using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.TreeViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarviNia.ModelTree.DataHandling
{
    /// <summary>
    /// Handles the information regarding possible collisions and publishes events accordingly.
    /// </summary>
    public class CollisionHandler : AsyncInvoke
    {
        #region Events

        /// <summary>
        /// Triggers after an collision state change.
        /// Provides information about the changed parts (Node, IsColliding).
        /// </summary>
        /// <param name="changes">The changes.</param>
        public delegate void tCollisionStateChanged(List<object> changes);

        /// <summary>
        /// Triggers after an collision state change.
        /// Provides information about the changed parts (Node, IsColliding).
        /// </summary>
        private tCollisionStateChanged eCollisionStateChanged;

        /// <summary>
        /// Occurs when collision state changed.
        /// </summary>
        public event tCollisionStateChanged CollisionStateChanged
        {
            add { this.eCollisionStateChanged += value; }
            remove { this.eCollisionStateChanged -= value; }
        }

        private void EventCollisionStateChangedFire(List<object> changes)
        {
            eCollisionStateChanged?.Invoke(changes);
        }

        #endregion Events

        /// <summary>
        /// The wrapper parent.
        /// </summary>
        private GLVisualizerNET.SceneHandler vHandler;

        /// <summary>
        /// The SceneLoader.
        /// </summary>
        private GLVisualizerNET.SceneLoaderNET vLoader;

        /// <summary>
        /// Gets a value indicating whether the project contains at least 1 collision.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the project contains at least 1 collision; otherwise, <c>false</c>.
        /// </value>
        bool ActiveCollision { get; set; } = false;

        /// <summary>
        /// The actual collisions.
        /// </summary>
        private List<CPair> ActualCollisions = new List<CPair>();

        /// <summary>
        /// The previous collisions.
        /// </summary>
        private List<CPair> PreviousCollisions = new List<CPair>();

        /// <summary>
        /// The currently removed
        /// </summary>
        private List<NodeView> CurrentlyRemoved = new List<NodeView>();

        /// <summary>
        /// The currently added
        /// </summary>
        private List<NodeView> CurrentlyAdded = new List<NodeView>();

        /// <summary>
        /// The links currently in collision.
        /// </summary>
        private List<int> LinksInCollision = new List<int>();

        /// <summary>
        /// The recently changed pairs.
        /// </summary>
        private List<CPair> RecentlyChangedPairs = new List<CPair>();

        /// <summary>
        /// Gets or sets the global Collider offset which is used during model generation.
        /// </summary>
        /// <value>
        /// The global Collider offset.
        /// </value>
        private double EditorCollDist { get; set; } = 0;

        public CollisionHandler(AsyncCMD iCMD) : base(iCMD)
        {
        }

        public void Init(ModellingData iModelData, GarviNia.ModelTree.Command.NeutralMethods iMethods)
        {
            vHandler = iModelData.ScHandler;
            vLoader = iModelData.ScLoader;

            _methods = iMethods;

            if (_methods.pGetPermissionLevel() >= ePermission.AsyncRest)
                vHandler.CollisionEvent += VHandler_CollisionEvent;
        }

        private GarviNia.ModelTree.Command.NeutralMethods _methods;

        /// <summary>
        /// Handles the CollisionEvent event of the SceneHandler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void VHandler_CollisionEvent(object sender, EventArgs e)
        {
            if (_methods.pGetPermissionLevel() >= ePermission.AsyncRest)
            {
                int[,] actCollPairs = vHandler.GetCollisionPairs();
                if (!ChangeOccurred(actCollPairs))
                    return;
                List<CPair> collidingPairs = new List<CPair>();
                for (int i = 0; i < actCollPairs.GetLength(0); i++)
                {
                    collidingPairs.Add(new CPair(_methods.pGetNodeByID(actCollPairs[i, 0]), _methods.pGetNodeByID(actCollPairs[i, 1])));
                }
                List<CChange> refreshedColl = UpdateCollisions(collidingPairs, actCollPairs);
                for (int i = 0; i < refreshedColl.Count; i++)
                {
                    refreshedColl[i].Node.IsColliding = refreshedColl[i].IsActive;
                }
                ActiveCollision = actCollPairs.Length > 0;
                List<object> info = GetInfoVisual();
                this.EventCollisionStateChangedFire(info);
            }
        }

        /// <summary>
        /// Interfaces the element added.
        /// </summary>
        /// <param name="iID">The i identifier.</param>
        public void Interface_ElementAdded(int iID = -1)
        {
            if (_methods.pGetPermissionLevel() >= ePermission.AsyncRest)
            {
                if (iID > -1)
                {
                    if (!vHandler.ToolNodeID.Contains(iID) && !vHandler.StockNodeID.Contains(iID))
                        this.CallAsyncCMD<bool>(new AsyncCMDSetCollidingGeometryOffset(iID, this.EditorCollDist));
                }
                else
                {
                    RefreshOffsets();
                }
            }
        }

        /// <summary>
        /// Refreshes the collision state.
        /// </summary>
        public void RefreshCollisionState()
        {
            if (_methods.pGetPermissionLevel() >= ePermission.AsyncRest)
                if (ActiveCollision && vHandler.GetCollisionPairs().Length < 1)
                {
                    VHandler_CollisionEvent(null, null);
                }

        }

        /// <summary>
        /// Reloads the collision data and tries to reset to last state.
        /// </summary>
        public void ReloadCollData()
        {
            if (_methods.pGetPermissionLevel() >= ePermission.AsyncRest)
            {
                Reset();
                VHandler_CollisionEvent(null, null);
            }
        }

        /// <summary>
        /// Updates the collision offset.
        /// </summary>
        /// <param name="iOffset">The i offset.</param>
        public void UpdateCollisionOffset(double iOffset)
        {
            EditorCollDist = iOffset;
            if (_methods.pGetPermissionLevel() >= ePermission.AsyncRest)
                RefreshOffsets();
        }

        /// <summary>
        /// Gets the global collider offset which is used during model generation.
        /// </summary>
        /// <returns></returns>
        public double GetGlobalCollOffset()
        {
            return EditorCollDist;
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void Clear()
        {
            Reset();
            if (vHandler != null)
                vHandler.CollisionEvent -= VHandler_CollisionEvent;
        }

        /// <summary>
        /// Resets the recent events
        /// </summary>
        private void Reset()
        {
            ActualCollisions.Clear();
            PreviousCollisions.Clear();
            LinksInCollision.Clear();
            ActiveCollision = false;
        }

        /// <summary>
        /// Refreshes the offsets.
        /// </summary>
        private void RefreshOffsets()
        {
            int refID = vHandler.RootNodeID;
            List<int> affectedLinks = new List<int>();
            affectedLinks.Add(refID);
            List<AXIS_JOINT_NET> actJoints = vLoader.GetAllAxisJoint().Where(x => x.PREV_LINK_ID == vHandler.RootNodeID).ToList();
            foreach (AXIS_JOINT_NET j in actJoints)
            {
                affectedLinks.Add(j.JOINT_SCENE_ID);
            }
            while (actJoints.Count() > 0)
            {
                AXIS_JOINT_NET act_joint = actJoints.First();
                actJoints.Remove(act_joint);
                string act_joint_name = act_joint.JOINT_NAME;
                RIGID_BODY_NET_2 actLink = vLoader.GetRigidBody(act_joint.NEXT_LINK_ID);
                if (actLink != null)
                    switch (actLink.RB_Type)
                    {
                        case RIGID_BODY_TYPE.COLLIDER:
                            this.CallAsyncCMD<bool>(new AsyncCMDSetCollidingGeometryOffset(actLink.RB_sceneID, this.EditorCollDist));
                            break;

                        case RIGID_BODY_TYPE.GENERIC:
                            break;

                        case RIGID_BODY_TYPE.VIRTUAL:
                            break;
                    }

                List<AXIS_JOINT_NET> jointsAtLink = vLoader.GetAllAxisJoint().Where(x => x.PREV_LINK_ID == act_joint.NEXT_LINK_ID).ToList();
                actJoints.AddRange(jointsAtLink);
                foreach (AXIS_JOINT_NET j in jointsAtLink)
                {
                    affectedLinks.Add(j.JOINT_SCENE_ID);
                }
            }
            this.CallAsyncCMD<object>(new AsyncCMDRebuildCollisionScene());
        }

        /// <summary>
        /// Updates the collisions.
        /// </summary>
        /// <param name="collidingPairs">The colliding pairs.</param>
        /// <param name="collPairsRaw">The coll pairs raw.</param>
        /// <returns></returns>
        private List<CChange> UpdateCollisions(List<CPair> collidingPairs, int[,] collPairsRaw)
        {
            PrevForComparison = collPairsRaw;
            PreviousCollisions = new List<CPair>(ActualCollisions);
            ActualCollisions = new List<CPair>(collidingPairs);
            ExamineChanges();
            List<CChange> refreshedColl = RefreshAndDefineChanges();
            return refreshedColl;
        }

        private int[,] PrevForComparison;

        /// <summary>
        /// Changes the occurred.
        /// </summary>
        /// <param name="actPairs">The act pairs.</param>
        /// <returns></returns>
        private bool ChangeOccurred(int[,] actPairs)
        {
            if (PrevForComparison != null && actPairs.Length == PrevForComparison.Length && actPairs.Length / 2 == ActualCollisions.Count)
            {
                for (int i = 0; i < actPairs.GetLength(0); i++)
                {
                    for (int j = 0; j < actPairs.GetLength(1); j++)
                    {
                        if (actPairs[i, j] != PrevForComparison[i, j] || ActualCollisions[i].Node1 == null || ActualCollisions[i].Node2 == null) return true;
                    }
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Gets the information visual.
        /// </summary>
        /// <returns></returns>
        private List<object> GetInfoVisual()
        {
            List<object> visualInfo = new List<object>();
            for (int i = 0; i < ActualCollisions.Count; i++)
            {
                visualInfo.Add(ActualCollisions[i]);
            }
            return visualInfo;
        }

        /// <summary>
        /// Cleans up the recently changed sub lists and defines which entries are no longer part of an collision.
        /// </summary>
        /// <returns></returns>
        private List<CChange> RefreshAndDefineChanges()
        {
            List<CChange> visChange = new List<CChange>();
            for (int i = 0; i < CurrentlyAdded.Count; i++)
            {
                if (CurrentlyAdded[i] == null)
                {
                    continue;
                }
                if (!LinksInCollision.Contains(CurrentlyAdded[i].CustomID))
                    visChange.Add(new CChange(CurrentlyAdded[i], true));
                LinksInCollision.Add(CurrentlyAdded[i].CustomID);
            }
            for (int i = 0; i < CurrentlyRemoved.Count; i++)
            {
                if (CurrentlyRemoved[i] == null)
                {
                    continue;
                }
                LinksInCollision.Remove(CurrentlyRemoved[i].CustomID);
                if (!LinksInCollision.Contains(CurrentlyRemoved[i].CustomID))
                    visChange.Add(new CChange(CurrentlyRemoved[i], false));
            }
            return visChange;
        }

        /// <summary>
        /// Examines the changes.
        /// </summary>
        private void ExamineChanges()
        {
            CurrentlyAdded = new List<NodeView>();
            CurrentlyRemoved = new List<NodeView>();
            RecentlyChangedPairs = new List<CPair>();
            foreach (CPair old in PreviousCollisions)
            {
                if (!ActualCollisions.Contains(old))
                {
                    CurrentlyRemoved.Add(old.Node1);
                    CurrentlyRemoved.Add(old.Node2);
                    RecentlyChangedPairs.Add(old);
                }
            }
            foreach (CPair act in ActualCollisions)
            {
                if (!PreviousCollisions.Contains(act))
                {
                    CurrentlyAdded.Add(act.Node1);
                    CurrentlyAdded.Add(act.Node2);
                    RecentlyChangedPairs.Add(act);
                }
            }
        }

        #region Structs

        /// <summary>
        /// Defines a colliding pair reduces information about the new pair to an minimum
        /// </summary>
        public struct CPair
        {
            /// <summary>
            /// Object 1 (NodeView of Link 1)
            /// </summary>
            /// <value>
            /// Node 1.
            /// </value>
            public NodeView Node1 { get; private set; }

            /// <summary>
            /// Object 2 (NodeView of Link 2)
            /// </summary>
            /// <value>
            /// Node 2.
            /// </value>
            public NodeView Node2 { get; private set; }

            /// <summary>
            /// Initializes a new instance of the <see cref="CPair"/> struct.
            /// </summary>
            /// <param name="iNode1">The i node 1.</param>
            /// <param name="iNode2">The i node 2.</param>
            public CPair(NodeView iNode1, NodeView iNode2)
            {
                this.Node1 = iNode1;
                this.Node2 = iNode2;
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="CPair"/> struct.
            /// </summary>
            /// <param name="iNode">Object 1 = Object 2.</param>
            public CPair(NodeView iNode)
            {
                this.Node1 = iNode;
                this.Node2 = iNode;
            }
        }

        /// <summary>
        /// Defines a change in the list of colliding nodes including the state of the collision.
        /// </summary>
        public struct CChange
        {
            /// <summary>
            /// The node whose collision state changes.
            /// </summary>
            /// <value>
            /// The node.
            /// </value>
            public NodeView Node { get; private set; }

            /// <summary>
            /// The status of the collison
            /// </summary>
            /// <value>
            ///   <c>true</c> if this instance is active; otherwise, <c>false</c>.
            /// </value>
            public bool IsActive { get; private set; }

            /// <summary>
            /// Initializes a new instance of the <see cref="CChange"/> struct.
            /// </summary>
            /// <param name="iNode">The i node.</param>
            /// <param name="iIsActive">if set to <c>true</c> [i is active].</param>
            public CChange(NodeView iNode, bool iIsActive)
            {
                this.Node = iNode;
                this.IsActive = iIsActive;
            }
        }

        #endregion Structs
    }
}
