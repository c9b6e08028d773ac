/*
 * Captures a branch of the kinematic scene (joints, rigid-body links and their STL geometries) as
 * value snapshots, and can later rebuild that branch in the scene through commands, returning a
 * map from the IDs the items had to the IDs they get. Init supplies the scene handler, loader and
 * node lookup and must run before Store or Recreate. Store clears the snapshot and walks the joint
 * graph breadth first from the chosen node, or keeps a single geometry when the node is one.
 * Recreate replays the snapshot in the same breadth-first order, so each link is recreated before
 * the joints hanging from it. Both methods share three SortedLists keyed by original scene ID, and
 * each nested Pseudo item carries its original and latest ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using GLVisualizerNET;

using GarviNia.ModelHandling;
using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.TreeViewModel;


using System.Drawing;


namespace GarviNia.ModelTree.DataHandling
{
    /// <summary>
    /// Inherits CallAsyncCMD from AsyncInvoke; every change Recreate makes to the scene goes
    /// through it, and results such as new node IDs come back as the requested type.
    /// </summary>
    public class PseudoTree : AsyncInvoke
    {
        /// <summary>
        /// Scene access set by Init; these stay null until Init runs, so Store and Recreate depend
        /// on it being called first.
        /// </summary>
        private SceneHandler vHandler;
        private SceneLoaderNET vLoader;
        private NeutralMethods fMethods;

        /// <summary>
        /// Set by Store when the selected node is an STL geometry; it switches Recreate to the
        /// single-geometry path and skips the joint walk.
        /// </summary>
        private bool OnlySTL { get; set; } = false;

        /// <summary>
        /// Parent link of the stored branch, or -1 after Reset and in the geometry-only case;
        /// Recreate starts from the stored joints whose previous link equals this ID.
        /// </summary>
        public int RootID { get; private set; } = -1;
        /// <summary>
        /// First recreated link or geometry ID that is not negative, or -1 if Recreate produced
        /// none.
        /// </summary>
        public int FirstID { get; private set; } = -1;

        /// <summary>
        /// Result of the most recent Recreate; it refers to the same lists this tree keeps using.
        /// </summary>
        public Recovery AllChange { get; private set; }

        /// <summary>
        /// Builds a new list of the values in ascending key order on every read, so each filter
        /// inside Recreate's loop works on a fresh copy of the list.
        /// </summary>
        private List<PseudoJoint> AllJoint
        {
            get
            {
                List<PseudoJoint> lJoints = new List<PseudoJoint>();

                foreach (KeyValuePair<int, PseudoJoint> j in Joints)
                {
                    lJoints.Add(j.Value);
                }

                return lJoints;
            }
        }
        private List<PseudoLink> AllLink
        {
            get
            {
                List<PseudoLink> lLinks = new List<PseudoLink>();

                foreach (KeyValuePair<int, PseudoLink> l in Links)
                {
                    lLinks.Add(l.Value);
                }

                return lLinks;
            }
        }
        private List<PseudoGeometry> AllSTL
        {
            get
            {
                List<PseudoGeometry> lSTLs = new List<PseudoGeometry>();

                foreach (KeyValuePair<int, PseudoGeometry> s in STLs)
                {
                    lSTLs.Add(s.Value);
                }

                return lSTLs;
            }
        }

        /// <summary>
        /// Snapshots keyed by the scene ID each item had when stored; SortedList.Add throws on a
        /// duplicate key, so reaching the same joint, link or geometry twice during Store raises an
        /// ArgumentException.
        /// </summary>
        SortedList<int, PseudoJoint> Joints = new SortedList<int, PseudoJoint>();
        SortedList<int, PseudoLink> Links = new SortedList<int, PseudoLink>();
        SortedList<int, PseudoGeometry> STLs = new SortedList<int, PseudoGeometry>();

        /// <summary>
        /// Maps each item's ID from before the rebuild (original, or the one from a previous
        /// Recreate) to its newly created scene ID; cleared at the start of each Recreate.
        /// </summary>
        SortedList<int, int> IDChange = new SortedList<int, int>();


        /// <summary>
        /// When true, Store keeps only the first joint it reaches, together with that joint's link
        /// and geometries.
        /// </summary>
        bool SaveOneElem { get; set; } = false;


        /// <summary>
        /// iOneElement becomes SaveOneElem; the command target goes to AsyncInvoke, which runs the
        /// commands issued by Recreate.
        /// </summary>
        public PseudoTree
        (
            AsyncCMD iCMD,
            bool iOneElement = false
        )
            :
            base(iCMD)
        {
            SaveOneElem = iOneElement;
        }

        /// <summary>
        /// Stores the scene handler and loader from the modelling data and the node lookup methods;
        /// nothing is read from the scene here.
        /// </summary>
        public void Init(ModellingData iModelData, NeutralMethods iMethods)
        {
            vHandler = iModelData.ScHandler;
            vLoader = iModelData.ScLoader;
            fMethods = iMethods;
        }

        /// <summary>
        /// Clears only the captured state; FirstID and IDChange are reset by Recreate instead.
        /// </summary>
        private void Reset()
        {
            RootID = -1;
            OnlySTL = false;
            Joints.Clear();
            Links.Clear();
            STLs.Clear();
        }

        /// <summary>
        /// Replaces the snapshot with the branch that starts at iNode, reading joints, links and
        /// geometries from the live scene.
        /// </summary>
        public void Store(NodeView iNode)
        {
            int lFirstID;

            Reset();

            // The lookups below use CustomID, while the geometry-only path keys its entry by
            // SceneID.
            int lStartID = iNode.CustomID;

            // A geometry node stores just that geometry, found among its parent link's shapes by
            // GetSTL, and no joint walk happens.
            if (iNode.NType == eNodeType.STLGeometry)
            {
                OnlySTL = true;
                STLs.Add(iNode.SceneID, new PseudoGeometry(GetSTL(lStartID), iNode));
                return;
            }
            else
            {
                // The branch hangs from this parent link; it becomes RootID, the anchor that
                // Recreate attaches the rebuilt joints to.
                lStartID = vHandler.GetParentLinkNode(lStartID);
                RootID = lStartID;

                NodeView lStart = fMethods.pGetNodeByID(lStartID);

                // When the node belongs to a complex, the walk starts at the complex's rigid body
                // instead of the node itself.
                lFirstID = iNode.ComplexExists ? iNode.Complex.RB.CustomID : iNode.CustomID;

                // Seeds the walk with the joints that lead from the root link into the first link;
                // for example, a root of 5 and a first ID of 12 select only joints with
                // PREV_LINK_ID 5 and NEXT_LINK_ID 12.
                List<AXIS_JOINT_NET> lJointPointer = vLoader.GetAllAxisJoint()
                    .Where(x =>   x.PREV_LINK_ID == lStartID
                               && x.NEXT_LINK_ID == lFirstID).ToList();

                // Breadth-first walk: the front joint is taken off the list and the joints leaving
                // its next link are appended, so a whole level is stored before the one below it.
                while (lJointPointer.Count() > 0)
                {
                    AXIS_JOINT_NET lJoint = lJointPointer.First();
                    lJointPointer.Remove(lJoint);

                    int lJointID = lJoint.JOINT_SCENE_ID;

                    // Keeps both the local and the world transformation of the joint node;
                    // Recreate applies the local one for fixed, Nurbs and subtree joints.
                    Joints.Add(lJointID,
                        new PseudoJoint(lJoint, vHandler.GetNodeTransformation(lJointID), vHandler.GetNodeWORLDTransformation(lJointID),  fMethods.pGetNodeByID(lJointID)));

                    // If no rigid body exists for the next link, no link or geometry is stored,
                    // but the walk still continues from that link ID.
                    RIGID_BODY_NET_2 lLink = vLoader.GetRigidBody(lJoint.NEXT_LINK_ID);

                    if (lLink != null)
                    {
                        int lLinkID = lLink.RB_sceneID;

                        Links.Add(lLinkID, new PseudoLink(lLink, fMethods.pGetNodeByID(lLinkID)));

                        if (lLink.RB_STLGeoms != null)
                        {
                            foreach (var lGeometry in lLink.RB_STLGeoms)
                            {
                                int lGeomID = lGeometry.STL_Shape_ID;

                                STLs.Add(lGeomID, new PseudoGeometry(lGeometry, fMethods.pGetNodeByID(lGeomID)));
                            }
                        }
                    }

                    // Queries the live scene again for joints whose previous link is this joint's
                    // next link.
                    List<AXIS_JOINT_NET> lNextJoints = vLoader.GetAllAxisJoint().Where(x => x.PREV_LINK_ID == lJoint.NEXT_LINK_ID).ToList();

                    lJointPointer.AddRange(lNextJoints);
                    
                    // Stops after the first joint, once its link and geometries have been stored.
                    if (SaveOneElem) break;
                }
            }
        }

        /// <summary>
        /// Rebuilds the stored branch through commands and returns the stored items together with
        /// the old-to-new ID map.
        /// </summary>
        public Recovery Recreate()
        {
            FirstID = -1;

            IDChange.Clear();

            if (OnlySTL)
            {
                if (STLs.Count > 0)
                {
                    // The new geometry is attached to the ID that pGetCurrentID returns for the
                    // stored geometry's key; only one entry exists in this case, so index 0 is
                    // that entry.
                    int lParentID = fMethods.pGetCurrentID(STLs.Keys[0]);

                    // Only color, matrix, path and transparency are carried over to the new
                    // geometry; a new shape ID comes from the scene.
                    STL_GEOM_NET_2 lSource = new STL_GEOM_NET_2
                    {
                        STL_Color = STLs.Values[0].Geometry.STL_Color,
                        STL_Mx = STLs.Values[0].Geometry.STL_Mx,
                        STL_Path = STLs.Values[0].Geometry.STL_Path,
                        STL_Transparency = STLs.Values[0].Geometry.STL_Transparency,
                    };

                    bool lSuccessful = CallAsyncCMD<bool>(new AsyncCMDAddSTLGeometry(lParentID, lSource));
                    // The rigid-body graph is rebuilt before the new geometry is looked up on its
                    // parent below.
                    CallAsyncCMD<object>(new AsyncCMDRebuildRigidBodyGraph());

                    if (lSuccessful)
                    {
                        RIGID_BODY_NET_2 lParent = vLoader.GetRigidBody(lParentID);

                        int lNewID = -1;

                        if (lParent != null)
                        {
                            // The new geometry is taken to be the last shape on the parent with
                            // the same path, so an earlier copy of the same file on that link is
                            // not picked.
                            lNewID = lParent.RB_STLGeoms.Where(geom => geom.STL_Path == lSource.STL_Path).Last().STL_Shape_ID;
                        }

                        // After an earlier Recreate the key is the ID from that run, so repeated
                        // rebuilds record one step of the chain each time.
                        int lOldID = STLs.Values[0].NewID > 0 ? STLs.Values[0].NewID : STLs.Values[0].OldID;

                        // If the parent body is not found, the mapping is still recorded, with -1
                        // as the new ID.
                        IDChange.Add(lOldID, lNewID);

                        STLs.Values[0].Update(lNewID);

                        FirstID = lNewID;
                    }
                }

            }
            else
            {
                // Only joints that hang directly from the root start the queue; deeper joints are
                // appended as their parent joint is rebuilt.
                List<PseudoJoint> lJoints = AllJoint.Where(pjt => pjt.Joint.PREV_LINK_ID == RootID).ToList();

                // Root-level joints keep this parent ID, since the root link is not among the
                // stored links that the lookup below searches.
                int lParentID = fMethods.pGetCurrentID(RootID);

                while (lJoints.Count() > 0)
                {
                    PseudoJoint lActJoint = lJoints.First();

                    lJoints.Remove(lActJoint);

                    // A joint below another stored link attaches to that link's recreated ID,
                    // which was set earlier because the walk rebuilds parents first.
                    List<PseudoLink> lPreRbs = AllLink.Where(prerb => prerb.OldID == lActJoint.Joint.PREV_LINK_ID).ToList();

                    if (lPreRbs.Count > 0)
                        lParentID = lPreRbs[0].NewID;

                    // Without a stored link these stay default, so an empty rigid body is created
                    // and the collision calls below get null arrays.
                    RIGID_BODY_NET_2 lRb = new RIGID_BODY_NET_2();

                    RB lNewRB = new RB();

                    PseudoLink lPseudoLink = null;

                    List<PseudoLink> lRbs = AllLink.Where(rb => rb.Link.RB_sceneID == lActJoint.Joint.NEXT_LINK_ID).ToList();

                    if (lRbs.Count > 0)
                    {
                        lPseudoLink = lRbs[0];

                        lNewRB = lPseudoLink.Link;

                        // Copies the identity fields of the stored link into a new body;
                        // transforms, geometries and collision data are applied separately below.
                        lRb = new RIGID_BODY_NET_2
                        {
                            RB_collidePrevQ = lNewRB.RB_collidePrevQ,
                            RB_Name = lNewRB.RB_Name,
                            RB_toolDir = lNewRB.RB_toolDir,
                            RB_Type = lNewRB.RB_Type,
                            RB_xmlID = lNewRB.RB_xmlID
                        };
                    }

                    int lAddedRb = CallAsyncCMD<int>(new AsyncCMDAddRigidBody(lRb));

                    int lNewJointID = -1;
                    int lNewRbID = -1;

                    JT lOldJoint = lActJoint.Joint;

                    // Each joint type has its own add command; after a successful add the new
                    // joint is the parent node of the returned rigid-body ID.
                    switch (lOldJoint.JOINT_TYPE)
                    {
                        case AXIS_JOINT_TYPE_NET.Translational:

                            // The new body's node transformation is set to a new matH4 and the
                            // graph is rebuilt before the joint is read back from the loader.
                            lNewRbID = CallAsyncCMD<int>(new AsyncCMDAddTranslationalJoint(lParentID, lRb, new matH4(), lOldJoint.JOINT_LABEL));

                            CallAsyncCMD<bool>(new AsyncCMDSetNodeTransformation(lNewRbID, new matH4()));
                            CallAsyncCMD<object>(new AsyncCMDRebuildRigidBodyGraph());

                            if (lNewRbID > -1)
                            {
                                lNewJointID = vHandler.GetParentNodeID(lNewRbID);

                                // Read back with an as-cast and given the stored orientation,
                                // center, limits, name, offset, order and value.
                                AXIS_TRANSLATIONAL_NET lNewJoint = vLoader.GetAxisJoint(lNewJointID) as AXIS_TRANSLATIONAL_NET;

                                lNewJoint.JOINT_ORIENTATION = lOldJoint.JOINT_ORIENTATION;
                                lNewJoint.JOINT_CENTER_POINT = lOldJoint.JOINT_CENTER_POINT;
                                lNewJoint.JOINT_LIMITS = lOldJoint.JOINT_LIMITS;
                                lNewJoint.JOINT_NAME = lOldJoint.JOINT_NAME;
                                lNewJoint.JOINT_OFFSET = lOldJoint.JOINT_OFFSET;
                                lNewJoint.JOINT_ORDER = lOldJoint.JOINT_ORDER;
                                lNewJoint.JOINT_VALUE = lOldJoint.JOINT_VALUE;
                            }

                            break;

                        case AXIS_JOINT_TYPE_NET.Rotational:

                            lNewRbID = CallAsyncCMD<int>(new AsyncCMDAddRotationalJoint(lParentID, lRb, new matH4(), lOldJoint.JOINT_LABEL));

                            CallAsyncCMD<bool>(new AsyncCMDSetNodeTransformation(lNewRbID, new matH4()));
                            CallAsyncCMD<object>(new AsyncCMDRebuildRigidBodyGraph());

                            if (lNewRbID > -1)
                            {
                                lNewJointID = vHandler.GetParentNodeID(lNewRbID);

                                AXIS_ROTATIONAL_NET lNewJoint = vLoader.GetAxisJoint(lNewJointID) as AXIS_ROTATIONAL_NET;

                                lNewJoint.JOINT_ORIENTATION = lOldJoint.JOINT_ORIENTATION;
                                lNewJoint.JOINT_CENTER_POINT = lOldJoint.JOINT_CENTER_POINT;
                                lNewJoint.JOINT_LIMITS = lOldJoint.JOINT_LIMITS;
                                lNewJoint.JOINT_NAME = lOldJoint.JOINT_NAME;
                                lNewJoint.JOINT_OFFSET = lOldJoint.JOINT_OFFSET;
                                lNewJoint.JOINT_ORDER = lOldJoint.JOINT_ORDER;
                                lNewJoint.JOINT_VALUE = lOldJoint.JOINT_VALUE;
                            }

                            break;

                        case AXIS_JOINT_TYPE_NET.Fixed:

                            // Fixed joints use the fixed-joint command with false and no vector;
                            // only center, name and orientation are copied back.
                            lNewRbID = CallAsyncCMD<int>(new AsyncCMDAddFixedJoint(lParentID, lRb, new matH4(), false, null));

                            CallAsyncCMD<bool>(new AsyncCMDSetNodeTransformation(lNewRbID, new matH4()));
                            CallAsyncCMD<object>(new AsyncCMDRebuildRigidBodyGraph());

                            if (lNewRbID > -1)
                            {
                                lNewJointID = vHandler.GetParentNodeID(lNewRbID);

                                AXIS_JOINT_NET lNewJoint = vLoader.GetAxisJoint(lNewJointID);

                                lNewJoint.JOINT_CENTER_POINT = lOldJoint.JOINT_CENTER_POINT;
                                lNewJoint.JOINT_NAME = lOldJoint.JOINT_NAME;
                                lNewJoint.JOINT_ORIENTATION = lOldJoint.JOINT_ORIENTATION;

                                // Fixed, Nurbs and subtree joints also get the local
                                // transformation captured by Store; translational and rotational
                                // joints do not.
                                CallAsyncCMD<bool>(new AsyncCMDSetNodeTransformation(lNewJointID, lActJoint.Trafo));
                            }

                            break;

                        case AXIS_JOINT_TYPE_NET.Nurbs:

                            // A Nurbs joint is created with the fixed-joint command, passing true
                            // and a new vecH4.
                            lNewRbID = CallAsyncCMD<int>(new AsyncCMDAddFixedJoint(lParentID, lRb, new matH4(), true, new vecH4()));

                            CallAsyncCMD<bool>(new AsyncCMDSetNodeTransformation(lNewRbID, new matH4()));
                            CallAsyncCMD<object>(new AsyncCMDRebuildRigidBodyGraph());

                            if (lNewRbID > -1)
                            {
                                lNewJointID = vHandler.GetParentNodeID(lNewRbID);

                                AXIS_JOINT_NET lNewJoint = vLoader.GetAxisJoint(lNewJointID);

                                lNewJoint.JOINT_CENTER_POINT = lOldJoint.JOINT_CENTER_POINT;
                                lNewJoint.JOINT_NAME = lOldJoint.JOINT_NAME;
                                lNewJoint.JOINT_ORIENTATION = lOldJoint.JOINT_ORIENTATION;

                                CallAsyncCMD<bool>(new AsyncCMDSetNodeTransformation(lNewJointID, lActJoint.Trafo));
                            }

                            break;

                        case AXIS_JOINT_TYPE_NET.Subtree:

                            // A subtree joint is loaded from its stored path; the returned value
                            // only signals success, so the new joint is searched for below.
                            int lAddedJoint = CallAsyncCMD<int>(new AsyncCMDAddSubtreeJoint(lParentID, new matH4(), lOldJoint.SUBTREE_PATH, false, false));
                            CallAsyncCMD<object>(new AsyncCMDRebuildRigidBodyGraph());

                            AXIS_SUBTREE_NET lNewSub = null;

                            if (lAddedJoint > -1)
                            {
                                // Searches the grandchildren of the parent node for a subtree
                                // joint with the same path and stops at the first match in child
                                // order.
                                int[] lAdded = vHandler.GetChildrenNodeIDs(lParentID);

                                for (int i = 0; i < lAdded.Length; i++)
                                {
                                    int[] lChildren = vHandler.GetChildrenNodeIDs(lAdded[i]);

                                    for (int j = 0; j < lChildren.Length; j++)
                                    {
                                        AXIS_JOINT_NET lChildJoint = vLoader.GetAxisJoint(lChildren[j]);

                                        if (lChildJoint != null && lChildJoint.JOINT_TYPE == AXIS_JOINT_TYPE_NET.Subtree)
                                        {
                                            if (lChildJoint is AXIS_SUBTREE_NET && ((AXIS_SUBTREE_NET)lChildJoint).SUBTREE_PATH == lOldJoint.SUBTREE_PATH)
                                            {
                                                lNewSub = lChildJoint as AXIS_SUBTREE_NET;

                                                lNewJointID = lChildJoint.JOINT_SCENE_ID;

                                                break;
                                            }
                                        }
                                    }

                                    if (lNewSub != null)
                                    {
                                        lNewSub.JOINT_CENTER_POINT = lOldJoint.JOINT_CENTER_POINT;
                                        lNewSub.JOINT_NAME = lOldJoint.JOINT_NAME;
                                        lNewSub.JOINT_ORIENTATION = lOldJoint.JOINT_ORIENTATION;
                                        // Subtree joints also restore their rotation center, which
                                        // the other joint types do not carry.
                                        lNewSub.JOINT_ROTATION_CENTER_POINT = lOldJoint.JOINT_ROTATION_CENTER_POINT;

                                        // The new rigid-body ID is the link that the subtree joint
                                        // leads to, not a value returned by a command.
                                        lNewRbID = lNewSub.NEXT_LINK_ID;

                                        CallAsyncCMD<bool>(new AsyncCMDSetNodeTransformation(lNewRbID, new matH4()));
                                        CallAsyncCMD<bool>(new AsyncCMDSetNodeTransformation(lNewJointID, lActJoint.Trafo));

                                        // The branch that the subtree load placed after its first
                                        // link is deleted, starting from the first following joint
                                        // only; the stored children are then rebuilt by the walk
                                        // under this link's new ID.
                                        List<AXIS_JOINT_NET> lSubJoints = vLoader.GetAllAxisJoint().Where(ax => ax.PREV_LINK_ID == lNewSub.NEXT_LINK_ID).ToList();

                                        if (lSubJoints.Count > 0)
                                            CallAsyncCMD<bool>(new AsyncCMDDeleteBranch(lSubJoints[0].NEXT_LINK_ID));

                                        break;
                                    }
                                }
                            }
                            break;

                        // Undefined joints create nothing, so both new IDs stay -1 and are mapped
                        // as such.
                        case AXIS_JOINT_TYPE_NET.NotDefJoint:
                            break;
                    }

                    // Collision data comes from the stored link; the offset is the three-element
                    // array built by RB.
                    CallAsyncCMD<bool>(new AsyncCMDSetCollidingGeometryOffset(lNewRbID, lNewRB.RB_Collision_Offset));
                    CallAsyncCMD<bool>(new AsyncCMDSetCollidingGeometryScale(lNewRbID, lNewRB.RB_Collision_Scale));

                    // The map key is the item's ID from a previous Recreate when there is one,
                    // otherwise its original ID.
                    int lOldJointID = lActJoint.NewID < 0 ? lActJoint.OldID : lActJoint.NewID;
                    int lOldRBID = lPseudoLink == null ? -1 : (lPseudoLink.NewID < 0 ? lPseudoLink.OldID : lPseudoLink.NewID);

                    // SortedList.Add throws if the key is already mapped in this run.
                    IDChange.Add(lOldJointID, lNewJointID);
                    if (lPseudoLink != null) IDChange.Add(lOldRBID, lNewRbID);

                    // Snapshots stay keyed by original ID; only their NewID changes.
                    Joints[lActJoint.OldID].Update(lNewJointID);
                    if (lPseudoLink != null) Links[lPseudoLink.OldID].Update(lNewRbID);

                    // The stored geometries are added again to the new link one by one, each
                    // followed by a graph rebuild.
                    if (lPseudoLink != null && lNewRB.RB_STLGeoms != null)
                    {
                        lRb = vLoader.GetRigidBody(lNewRbID);

                        for (int i = 0; i < lNewRB.RB_STLGeoms.Length; i++)
                        {
                            var lGeometry = lNewRB.RB_STLGeoms[i];

                            STL_GEOM_NET_2 lSource = new STL_GEOM_NET_2
                            {
                                STL_Color = lGeometry.STL_Color,
                                STL_Mx = lGeometry.STL_Mx,
                                STL_Path = lGeometry.STL_Path,
                                STL_Transparency = lGeometry.STL_Transparency,
                            };

                            bool lSuccessful = CallAsyncCMD<bool>(new AsyncCMDAddSTLGeometry(lRb.RB_sceneID, lSource));
                            CallAsyncCMD<object>(new AsyncCMDRebuildRigidBodyGraph());

                            if (lSuccessful)
                            {
                                // The body is fetched again after each add so the lookup sees the
                                // geometry just added.
                                lRb = vLoader.GetRigidBody(lNewRbID);

                                int lNewSTLID = lRb.RB_STLGeoms.Where(geom => geom.STL_Path == lSource.STL_Path).Last().STL_Shape_ID;

                                // Looks up the snapshot by the original shape ID; this expects
                                // Store to have stored each geometry of the link, and a missing
                                // key throws KeyNotFoundException.
                                int lOldSTLID = STLs[lGeometry.STL_Shape_ID].NewID < 0 ? STLs[lGeometry.STL_Shape_ID].OldID : STLs[lGeometry.STL_Shape_ID].NewID;

                                IDChange.Add(lOldSTLID, lNewSTLID);

                                STLs[lGeometry.STL_Shape_ID].Update(lNewSTLID);
                            }
                        }
                    }


                    if (FirstID < 0) FirstID = lNewRbID;

                    // Traversal follows the stored IDs, not the new scene, so children are found
                    // by the joint's original next link.
                    List<PseudoJoint> lNextJoints = AllJoint.Where(x => x.Joint.PREV_LINK_ID == lActJoint.Joint.NEXT_LINK_ID).ToList();

                    lJoints.AddRange(lNextJoints);
                }
            }

            // After all joints are rebuilt, the mechanism, rigid-body graph and collision scene
            // are updated once more.
            CallAsyncCMD<object>(new AsyncCMDUpdateMechanism());
            CallAsyncCMD<object>(new AsyncCMDRebuildRigidBodyGraph());
            CallAsyncCMD<object>(new AsyncCMDRebuildCollisionScene());

            // Recovery receives the same list instances, so a later Store or Recreate on this tree
            // changes what an earlier result holds.
            AllChange = new Recovery(Joints, Links, STLs, IDChange);

            return AllChange;
        }

        /// <summary>
        /// Finds a geometry by shape ID among the shapes of its parent link, returning null when
        /// the link or the shape is not found.
        /// </summary>
        private STL_GEOM_NET_2 GetSTL(int iSTLID)
        {
            int lParentID = vHandler.GetParentLinkNode(iSTLID);

            RIGID_BODY_NET_2 lRigid = vLoader.GetRigidBody(lParentID);

            if (lRigid != null)
            {
                var lSTLs = lRigid.RB_STLGeoms.Where(geom => geom.STL_Shape_ID == iSTLID).ToArray();

                if (lSTLs.Length > 0)
                    return lSTLs[0];
            }

            return null;
        }

        /// <summary>
        /// Snapshot of one joint plus its original scene ID and the ID it got in the latest
        /// Recreate, or -1 before that.
        /// </summary>
        public class PseudoJoint
        {
            public readonly JT Joint;
            public readonly matH4 Trafo;
            public readonly matH4 WorldTrafo;
            public readonly NodeMeasData Node;
            public readonly int OldID;

            public int NewID
            {
                get;
                private set;
            }

            /// <summary>
            /// The matrices are rebuilt from FlatMatrix into new matH4 instances; the node cast
            /// throws InvalidCastException if a non-null node is not NodeMeasData.
            /// </summary>
            public PseudoJoint(AXIS_JOINT_NET iJoint, matH4 iTrafo, matH4 iWorldTrafo, NodeView iNode = null)
            {
                Joint = new JT(iJoint);
                Trafo = new matH4(iTrafo.FlatMatrix());
                WorldTrafo = new matH4(iWorldTrafo.FlatMatrix());

                Node = (NodeMeasData)iNode;

                OldID = iJoint.JOINT_SCENE_ID;
                NewID = -1;
            }

            public void Update(int iNewID)
            {
                NewID = iNewID;
            }
        }
        /// <summary>
        /// Snapshot of one rigid body; unlike PseudoJoint, NewID here is a public field that can
        /// also be set directly.
        /// </summary>
        public class PseudoLink
        {
            public readonly RB Link;
            public readonly NodeMeasData Node;
            public readonly int OldID;

            public int NewID;

            public PseudoLink(RIGID_BODY_NET_2 iLink, NodeView iNode = null)
            {
                Link = new RB(iLink);
                Node = (NodeMeasData)iNode;
                OldID = iLink.RB_sceneID;

                NewID = -1;
            }

            public void Update(int iNewID)
            {
                NewID = iNewID;
            }
        }

        /// <summary>
        /// Snapshot of one STL geometry with its original shape ID and latest new ID.
        /// </summary>
        public class PseudoGeometry
        {
            public readonly STL Geometry;
            public readonly NodeMeasData Node;
            public readonly int OldID;

            public int NewID;

            public PseudoGeometry(STL_GEOM_NET_2 iGeometry, NodeView iNode = null)
            {
                Geometry = new STL(iGeometry);
                Node = (NodeMeasData)iNode;
                OldID = iGeometry.STL_Shape_ID;

                NewID = -1;
            }

            public void Update(int iNewID)
            {
                NewID = iNewID;
            }
        }

        /// <summary>
        /// Read-only copy of the joint fields that Recreate needs, so the snapshot keeps the
        /// joint's values from the time Store ran.
        /// </summary>
        public struct JT
        {
            public readonly AXIS_JOINT_TYPE_NET JOINT_TYPE;
            public readonly double[] JOINT_CENTER_POINT;
            public readonly string JOINT_LABEL;
            public readonly double[] JOINT_LIMITS;
            public readonly string JOINT_NAME;
            public readonly double JOINT_OFFSET;
            public readonly int JOINT_ORDER;
            public readonly double[] JOINT_ORIENTATION;
            public readonly double JOINT_VALUE;
            public readonly double[] JOINT_ROTATION_CENTER_POINT;

            public readonly string SUBTREE_PATH;

            public readonly int JOINT_SCENE_ID;
            public readonly int PREV_LINK_ID;
            public readonly int NEXT_LINK_ID;

            public JT
                (
                AXIS_JOINT_NET iJoint
                )
            {
                // Every field gets a default first because a struct constructor must assign all
                // fields; types that do not use a field keep these defaults.
                JOINT_TYPE = AXIS_JOINT_TYPE_NET.NotDefJoint;
                JOINT_CENTER_POINT = null;
                JOINT_LABEL = "";
                JOINT_LIMITS = null;
                JOINT_NAME = "";
                JOINT_OFFSET = 0.0;
                JOINT_ORDER = 0;
                JOINT_ORIENTATION = null;
                JOINT_VALUE = 0.0;
                JOINT_ROTATION_CENTER_POINT = null;
                SUBTREE_PATH = "";
                JOINT_SCENE_ID = -1;
                PREV_LINK_ID = -1;
                NEXT_LINK_ID = -1;

                // A null joint leaves every field at its default, with the type NotDefJoint.
                if (iJoint != null)
                {
                    JOINT_TYPE = iJoint.JOINT_TYPE;
                    JOINT_SCENE_ID = iJoint.JOINT_SCENE_ID;
                    PREV_LINK_ID = iJoint.PREV_LINK_ID;
                    NEXT_LINK_ID = iJoint.NEXT_LINK_ID;

                    // Type-specific fields are read through a cast matching JOINT_TYPE; a joint
                    // whose class does not match its type throws InvalidCastException.
                    switch (iJoint.JOINT_TYPE)
                    {
                        case AXIS_JOINT_TYPE_NET.Translational:

                            JOINT_CENTER_POINT = iJoint.JOINT_CENTER_POINT;
                            JOINT_LABEL = ((AXIS_TRANSLATIONAL_NET)iJoint).JOINT_LABEL;
                            JOINT_LIMITS = ((AXIS_TRANSLATIONAL_NET)iJoint).JOINT_LIMITS;
                            JOINT_NAME = iJoint.JOINT_NAME;
                            JOINT_OFFSET = ((AXIS_TRANSLATIONAL_NET)iJoint).JOINT_OFFSET;
                            JOINT_ORDER = ((AXIS_TRANSLATIONAL_NET)iJoint).JOINT_ORDER;
                            JOINT_ORIENTATION = iJoint.JOINT_ORIENTATION;
                            JOINT_VALUE = ((AXIS_TRANSLATIONAL_NET)iJoint).JOINT_VALUE;
                            break;

                        case AXIS_JOINT_TYPE_NET.Rotational:

                            JOINT_CENTER_POINT = iJoint.JOINT_CENTER_POINT;
                            JOINT_LABEL = ((AXIS_ROTATIONAL_NET)iJoint).JOINT_LABEL;
                            JOINT_LIMITS = ((AXIS_ROTATIONAL_NET)iJoint).JOINT_LIMITS;
                            JOINT_NAME = iJoint.JOINT_NAME;
                            JOINT_OFFSET = ((AXIS_ROTATIONAL_NET)iJoint).JOINT_OFFSET;
                            JOINT_ORDER = ((AXIS_ROTATIONAL_NET)iJoint).JOINT_ORDER;
                            JOINT_ORIENTATION = iJoint.JOINT_ORIENTATION;
                            JOINT_VALUE = ((AXIS_ROTATIONAL_NET)iJoint).JOINT_VALUE;
                            break;

                        case AXIS_JOINT_TYPE_NET.Fixed:
                            JOINT_CENTER_POINT = iJoint.JOINT_CENTER_POINT;
                            JOINT_NAME = iJoint.JOINT_NAME;
                            JOINT_ORIENTATION = iJoint.JOINT_ORIENTATION;
                            break;

                        case AXIS_JOINT_TYPE_NET.Nurbs:
                            JOINT_CENTER_POINT = iJoint.JOINT_CENTER_POINT;
                            JOINT_NAME = iJoint.JOINT_NAME;
                            JOINT_ORIENTATION = iJoint.JOINT_ORIENTATION;
                            break;


                        case AXIS_JOINT_TYPE_NET.Subtree:

                            JOINT_CENTER_POINT = iJoint.JOINT_CENTER_POINT;
                            JOINT_NAME = iJoint.JOINT_NAME;
                            JOINT_ORIENTATION = iJoint.JOINT_ORIENTATION;
                            JOINT_ROTATION_CENTER_POINT = ((AXIS_SUBTREE_NET)iJoint).JOINT_ROTATION_CENTER_POINT;

                            SUBTREE_PATH = ((AXIS_SUBTREE_NET)iJoint).SUBTREE_PATH;

                            break;

                        case AXIS_JOINT_TYPE_NET.NotDefJoint:
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Copy of the rigid-body fields used when a link is rebuilt; the geometry array is held as
        /// the body returned it.
        /// </summary>
        public struct RB
        {
            public readonly bool RB_collidePrevQ;
            public readonly double[] RB_Collision_Offset;
            public readonly double[] RB_Collision_Scale;
            public readonly double[] RB_Geometry_Center;
            public readonly string RB_Name;
            public readonly int RB_sceneID;
            public readonly STL_GEOM_NET_2[] RB_STLGeoms;
            public readonly vecH4 RB_toolDir;
            public readonly RIGID_BODY_TYPE RB_Type;
            public readonly string RB_xmlID;

            public RB(RIGID_BODY_NET_2 iLink)
            {
                RB_collidePrevQ = iLink.RB_collidePrevQ;
                // The body has one offset value, spread over three components; for example an
                // offset of 0.5 becomes {0.5, 0.5, 0.5}.
                RB_Collision_Offset = new double[] { iLink.RB_Collision_Offset, iLink.RB_Collision_Offset, iLink.RB_Collision_Offset };
                RB_Collision_Scale = iLink.RB_Collision_Scale;
                RB_Geometry_Center = iLink.RB_Geometry_Center;
                RB_Name = iLink.RB_Name;
                RB_sceneID = iLink.RB_sceneID;
                RB_STLGeoms = iLink.RB_STLGeoms;
                RB_toolDir = iLink.RB_toolDir;
                RB_Type = iLink.RB_Type;
                RB_xmlID = iLink.RB_xmlID;
            }
        }
        /// <summary>
        /// The four geometry properties that Recreate copies into each new geometry.
        /// </summary>
        public struct STL
        {
            public readonly Color STL_Color;
            public readonly matH4 STL_Mx;
            public readonly string STL_Path;
            public readonly double STL_Transparency;

            public STL(STL_GEOM_NET_2 iGeometry)
            {
                STL_Color = iGeometry.STL_Color;
                STL_Mx = iGeometry.STL_Mx;
                STL_Path = iGeometry.STL_Path;
                STL_Transparency = iGeometry.STL_Transparency;
            }
        }

        /// <summary>
        /// Result of Recreate: the stored items with their updated NewIDs and the old-to-new ID map
        /// for this run.
        /// </summary>
        public struct Recovery
        {
            public readonly SortedList<int, PseudoJoint> Joints;
            public readonly SortedList<int, PseudoLink> Links;
            public readonly SortedList<int, PseudoGeometry> STLs;
            public readonly SortedList<int, int> IDChanges;

            public Recovery
                (
                SortedList<int, PseudoJoint> iJoints,
                SortedList<int, PseudoLink> iLinks,
                SortedList<int, PseudoGeometry> iSTLs,
                SortedList<int, int> iIDChanges
                )
            {
                Joints = iJoints;
                Links = iLinks;
                STLs = iSTLs;
                IDChanges = iIDChanges;
            }
        }
    }
}
