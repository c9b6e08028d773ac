/*
 * Builds the tree views shown for a loaded machine scene and keeps them in step with it, taking
 * nodes from the scene handler's node hierarchy or the loader's axis-joint list, depending on the
 * current tree mode. ReloadTree is the main path. For a new model it rebuilds from scratch and
 * clears ID history. Otherwise it snapshots per-node data keyed by CustomID, rebuilds, and
 * reapplies the snapshot. It then derives a visual tree, which is limited to declared subtree
 * roots for permission levels below USER_SAVE, and records node ID changes. ReloadTree returns
 * null until LoadNew has run once. Frames, selection and virtual selection are handed to
 * NodeHandler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using GLVisualizerNET;
using GarviNia.ModelTree.TreeViewModel.Nodes;
using GarviNia.ModelTree.TreeViewModel;
using GarviNia.ModelTree.Structures;
using GarviNia.ModelTree.Command;
using GarviNia.ModelHandling;

namespace GarviNia.ModelTree.DataHandling
{
    /// <summary>
    /// Init must run after construction and before any load, because the scene handler, loader,
    /// feedback and method objects stay null until then. FullTree is the tree every lookup, frame
    /// and measurement call works on. VisualTree is the tree used for selection from the scene.
    /// </summary>
    public class TreeHandler : AsyncInvoke
    {
        /// <summary>
        /// Picks which builder LoadTree runs. Undefined makes LoadTree return null, and
        /// ChangeTreeMode ignores it. The values are explicit, so Developed is 10 rather than 7.
        /// </summary>
        public enum eTree
        {
            Undefined = 0,
            Full = 1,
            Link = 2,
            Mach = 3,
            MachShort = 4,
            LinkGeom = 5,
            JointGeom = 6,
            Developed = 10
        }

        /// <summary>
        /// Per-node state carried across a rebuild, stored by CustomID. It holds the node's data
        /// objects plus the expanded, selected, read-only and custom-subtree flags.
        /// </summary>
        public struct SavedNodeData
        {
            public EditorData TempNode;
            public SubtreeMeasure Subtree;
            public JointData Joint;
            public ToolData Tool;
            public StockData Stock;
            public bool IsExpanded, IsReadOnly, IsSelected, IsCustomSubtreeJt;

            /// <summary>
            /// Leaves every data field null and both extra flags false. LoadDataTo skips null
            /// fields, so a snapshot built only from this constructor changes nothing but the
            /// flags.
            /// </summary>
            public SavedNodeData(bool iExpanded, bool iSelected)
            {
                IsExpanded = iExpanded;
                IsSelected = iSelected;
                TempNode = null;
                Tool = null;
                Stock = null;
                Subtree = null;
                Joint= null;
                IsReadOnly = false;
                IsCustomSubtreeJt = false;
            }

            /// <summary>
            /// Stores the node's ED, SD, Tool, Stock and JD references as they are. Expanded and
            /// selected come from the node's container, so nv must already be placed in a
            /// container.
            /// </summary>
            public static explicit operator SavedNodeData(NodeView nv)
            {
                SavedNodeData retVal = new SavedNodeData(nv.GetContainer().IsExpanded, nv.GetContainer().IsSelected);
                retVal.TempNode = nv.ED;
                retVal.Subtree = nv.SD;
                retVal.Tool = nv.Tool;
                retVal.Stock = nv.Stock;
                retVal.Joint = nv.JD;
                retVal.IsReadOnly = nv.IsReadOnly;
                retVal.IsCustomSubtreeJt = nv.IsCustomSubtreeJt;
                return retVal;
            }

            /// <summary>
            /// Each data object is applied through the target's own Set, and only when the snapshot
            /// holds one. A null field leaves the target's freshly built data in place. The
            /// read-only and custom-subtree flags are written unconditionally, so a default
            /// snapshot resets them to false.
            /// </summary>
            public void LoadDataTo(NodeView nv)
            {
                if(TempNode != null)
                {
                    nv.ED.Set(TempNode);
                }
                if (Subtree != null)
                    nv.SD.Set(Subtree);
                if (Tool != null)
                    nv.Tool.Set(Tool);
                if (Stock != null)
                    nv.Stock.Set(Stock);
                if (Joint != null)
                    nv.JD.Set(Joint);
                nv.IsReadOnly = IsReadOnly;
                nv.IsCustomSubtreeJt = IsCustomSubtreeJt;
            }
        }

        /// <summary>
        /// The result of ReloadTree. Visual can be the very same instance as Full when
        /// LoadVisualTree passes the full tree through. It can also be null when no visual tree
        /// applies.
        /// </summary>
        public class NodeTreeSource
        {
            public NodeTreeView Full { get; private set; }
            public NodeTreeView Visual { get; private set; }

            public NodeTreeSource(NodeTreeView iFullTree, NodeTreeView iVisualTree)
            {
                Full = iFullTree;
                Visual = iVisualTree;
            }
        }

        /// <summary>
        /// The IDs one scene node has carried across recoveries. The current ID is at index 0 and
        /// the first known ID is at the end.
        /// </summary>
        public struct IDHistory
        {
            /// <summary>
            /// This list is null in a default IDHistory. In that case Exist is false, Update does
            /// nothing and Get returns -1.
            /// </summary>
            private List<int> IDs;
            public bool Exist
            {
                get { return IDs != null && IDs.Count > 0; }
            }

            public IDHistory(int iID)
            {
                IDs = new List<int> { iID } ;
            }

            /// <summary>
            /// Prepends the new ID. For example, IDHistory(5) followed by Update(9) holds [9, 5].
            /// </summary>
            public void Update(int iNewID)
            {
                if (Exist)
                    IDs.Insert(0, iNewID);
            }

            /// <summary>
            /// Index 0 gives the current ID and -1 gives the oldest. Any other index outside
            /// 0..Count-1 yields -1. With [9, 5]: Get() is 9, Get(-1) is 5, Get(1) is 5, Get(2) and
            /// Get(-2) are -1.
            /// </summary>
            public int Get(int iIndex = 0)
            {
                if (Exist)
                {
                    if (iIndex == -1)
                        return IDs[IDs.Count - 1];
                    else if (iIndex > -2 && iIndex < IDs.Count)
                        return IDs[iIndex];
                }
                return -1;
            }

            /// <summary>
            /// Checks every ID the node has had, both the current one and earlier ones.
            /// GetCurrentID uses this to map an old ID onto its present key.
            /// </summary>
            public bool Contains(int iID)
            {
                return IDs.Contains(iID);
            }
        }

        /// <summary>
        /// Queried for the node hierarchy, node types, names, root ID, all node IDs and the working
        /// directory. It also raises GeometrySelected.
        /// </summary>
        private SceneHandler vHandler;
        /// <summary>
        /// Supplies axis joints and rigid bodies by ID to the joint-based builders.
        /// </summary>
        private SceneLoaderNET vLoader;
        private TempNodeHandler vNode;
        /// <summary>
        /// The trees from the last successful ReloadTree. Clear nulls both.
        /// </summary>
        private NodeTreeView FullTree, VisualTree;
        private NeutralMethods _methods;
        private NodeHandler nodeH;
        private BaseStruct _structures;
        private Feedback fb;
        /// <summary>
        /// These delegates are created in Init and handed to BaseStruct, so its node building goes
        /// through the same helpers GetJtLinkNode uses.
        /// </summary>
        private tGetJointNode pGetJointNode;
        private tGetRBNode pGetRBNode;
        private tGetSTLNode pGetSTLNode;
        private tVirtualChanged eVirtualChanged;

        /// <summary>
        /// When true, ReloadTree rebuilds without restoring saved node data and clears the ID
        /// history. Every successful reload sets it back to false.
        /// </summary>
        bool NewModelLoad { get; set; } = true;
        /// <summary>
        /// Parallel arrays of the same length, set together by DeclareVisualTreeRoot. Entry i holds
        /// a subtree joint's scene ID, the path that found it, and whether it is shown. All three
        /// are null when no restricted visual tree is declared.
        /// </summary>
        public int[] VisualRootNodeID { get; private set; } = null;
        string[] VisualRootName { get; set; } = null;
        bool[] VisualRootVisible { get; set; } = null;
        public eTree TreeMode { get; private set; } = eTree.Full;
        /// <summary>
        /// When set, the next LoadNew keeps existing frames and node data instead of treating the
        /// model as new, and then resets this flag.
        /// </summary>
        public bool OpenAfterSaveAs { private get; set; } = false;
        /// <summary>
        /// -2 means nothing is pending. Any larger value is selected in the visual tree after the
        /// next successful reload, and then the field goes back to -2.
        /// </summary>
        public int SelectNodeOnReload { get; set; } = -2;
        /// <summary>
        /// Keyed by each tracked node's current ID. RegisterIDChanges moves an entry to a new key
        /// when a recovery renames a node.
        /// </summary>
        SortedList<int, IDHistory> AllIDHistory = new SortedList<int, IDHistory>();
        /// <summary>
        /// Pending old-to-new ID pairs, with the old ID as key and the new ID as value.
        /// RegisterIDChanges consumes and clears them.
        /// </summary>
        SortedList<int, int> FreshIDChanges = new SortedList<int, int>();
        /// <summary>
        /// Stays true until the first LoadNew. While it is true, ReloadTree returns null without
        /// building anything.
        /// </summary>
        private bool LoadedFirst {get;set;} = true;

        /// <summary>
        /// Both helpers are created here but only become usable after Init passes them the
        /// modelling data.
        /// </summary>
        public TreeHandler(AsyncCMD iCMD) : base(iCMD)
        {
            nodeH = new NodeHandler(iCMD);
            _structures = new BaseStruct(iCMD);
        }

        /// <summary>
        /// Wires the scene objects from the modelling data. NodeHandler must be initialised before
        /// BaseStruct, which receives the three builder delegates. The GeometrySelected
        /// subscription made here is removed in Dispose.
        /// </summary>
        public void Init(ModellingData iModelData, NeutralMethods iObM)
        {
            vHandler = iModelData.ScHandler;
            vLoader = iModelData.ScLoader;
            vNode = iModelData.ScNode;
            fb = iModelData.ModelFeedback;
            _methods = iObM;
            nodeH.Init(iModelData, _methods);
            pGetJointNode = new tGetJointNode(GetAxisJointNode);
            pGetRBNode = new tGetRBNode(GetRBNode);
            pGetSTLNode = new tGetSTLNode(GetSTLNode);
            _structures.Init(iModelData, pGetJointNode, pGetRBNode, pGetSTLNode);
            vHandler.GeometrySelected += VHandler_GeometrySelected;
        }

        /// <summary>
        /// Only drops the tree references. Frames attached to FullTree must be removed through
        /// nodeH before this runs, as Dispose does.
        /// </summary>
        private void Clear()
        {
            FullTree = null;
            VisualTree = null;
        }

        /// <summary>
        /// RemoveAllFrames runs before Clear because it needs FullTree. After Clear, nothing refers
        /// to the trees any more.
        /// </summary>
        public void Dispose()
        {
            if (nodeH != null)
                nodeH.RemoveAllFrames(FullTree);
            if (vHandler != null)
                vHandler.GeometrySelected -= VHandler_GeometrySelected;
            Clear();
        }

        #region TreeGenerate
        /// <summary>
        /// Full mode maps to the link-joint builder and Developed maps to the BaseStruct-assisted
        /// builder. Undefined and unknown values return null.
        /// </summary>
        NodeTreeView LoadTree()
        {
            switch (TreeMode)
            {
                case eTree.Undefined:
                    break;
                case eTree.Full: return LoadLinkJointTree();
                case eTree.Link: return LoadLinkTree();
                case eTree.Mach: return LoadMachineTree();
                case eTree.MachShort: return LoadMachineShortTree();
                case eTree.LinkGeom: return LoadLinkGeomTree();
                case eTree.JointGeom: return LoadJointGeomTree();
                case eTree.Developed: return LoadEvoTree();
                default:
                    break;
            }
            return null;
        }

        /// <summary>
        /// Builds from the loader's joint list instead of the scene hierarchy. Joints are walked
        /// breadth-first, starting with those whose previous link is the scene root. Each joint
        /// becomes a node under its recorded parent, with its next link node and that link's STL
        /// nodes beneath it. Parents maps each joint's scene ID to the node it must hang under.
        /// </summary>
        NodeTreeView LoadLinkJointTree()
        {
            NodeView RootNodeV = new NodeView() { CustomID = vHandler.RootNodeID, CustomName = "Machine", NType = eNodeType.MachineRoot };
            SingleNode RootNode = new SingleNode(null, RootNodeV);

            Dictionary<int, NodeBase> Parents = new Dictionary<int, NodeBase>();
            Parents.Add(RootNodeV.CustomID, RootNode);
            // Seed joints are those whose PREV_LINK_ID equals the root node ID, and all of them
            // hang directly under the Machine root.
            List<AXIS_JOINT_NET> FirstJoints = vLoader.GetAllAxisJoint().Where(x => x.PREV_LINK_ID == vHandler.RootNodeID).ToList();
            foreach (AXIS_JOINT_NET ajn in FirstJoints)
            {
                Parents.Add(ajn.JOINT_SCENE_ID, RootNode);
            }
            NodeBase last_parent = RootNode;

            // First plus Remove takes from the front and AddRange appends at the back, so the list
            // acts as a queue. The result is breadth-first order.
            while (FirstJoints.Count() > 0)
            {
                AXIS_JOINT_NET act_joint = FirstJoints.First();

                FirstJoints.Remove(act_joint);

                // Every joint is registered in Parents at the moment it is queued, so this lookup
                // finds the node the joint belongs under.
                if (Parents.ContainsKey(act_joint.JOINT_SCENE_ID))
                {
                    last_parent = Parents[act_joint.JOINT_SCENE_ID];
                }

                string jointname = act_joint.JOINT_NAME;
                RIGID_BODY_NET_2 PLink = vLoader.GetRigidBody(act_joint.PREV_LINK_ID);
                RIGID_BODY_NET_2 NLink = vLoader.GetRigidBody(act_joint.NEXT_LINK_ID);
                // When a link's rigid body is missing, its part stays empty, for example "-(ID1:
                // ID2:B)".
                string pIDstr = "";
                string nIDstr = "";
                if (PLink != null)
                    pIDstr = PLink.RB_xmlID;
                if (NLink != null)
                    nIDstr = NLink.RB_xmlID;

                NodeView JointNodeV = new NodeView() { TechnicalName = String.Format("-(ID1:{0} ID2:{1})", pIDstr, nIDstr) };
                SingleNode JointNode = new SingleNode(last_parent, JointNodeV);

                // Only the orientation is used, with zero translation, and it is turned into an
                // axis for the joint data.
                TransformCalc JointOriData = new TransformCalc(0, 0, 0, act_joint.JOINT_ORIENTATION[0], act_joint.JOINT_ORIENTATION[1], act_joint.JOINT_ORIENTATION[2]);
                switch (act_joint.JOINT_TYPE)
                {
                    case AXIS_JOINT_TYPE_NET.PRISMATIC:
                        JointNodeV.NType = eNodeType.TranslationalJoint;
                        JointNodeV.JD.SetOri(TransformCalc.RpyToAxis(JointOriData));
                        break;
                    case AXIS_JOINT_TYPE_NET.REVOLUTE:
                        JointNodeV.NType = eNodeType.RotationalJoint;
                        JointNodeV.JD.SetOri(TransformCalc.RpyToAxis(JointOriData));
                        // For revolute joints, only the translation part (w) of the centre-point
                        // matrix becomes the local rotation centre.
                        matH4 jointCenter = TransformCalc.AbcToMatr((TransformCalc)act_joint.JOINT_CENTER_POINT);
                        JointNodeV.JD.SetLocalCenter(new double[] { jointCenter.w.x, jointCenter.w.y, jointCenter.w.z });
                        break;
                    case AXIS_JOINT_TYPE_NET.FIXED:
                        JointNodeV.NType = eNodeType.FixedJoint;
                        break;
                    case AXIS_JOINT_TYPE_NET.REL_FIXED:
                        JointNodeV.NType = eNodeType.RelativeFixedJoint;
                        break;
                    // The subtree path is shown relative to the working directory when it begins
                    // with it. For example, working directory "C:\W\" and path "C:\W\sub\a.xml"
                    // give "sub\a.xml". Any exception here leaves the generic TechnicalName from
                    // above.
                    case AXIS_JOINT_TYPE_NET.SUBTREE:
                        JointNodeV.NType = eNodeType.SubTreeJoint;
                        try
                        {
                            AXIS_SUBTREE_NET sj = act_joint as AXIS_SUBTREE_NET;
                            if (sj != null)
                            {
                                String path = sj.SUBTREE_PATH;
                                String wDir = vHandler.WorkingDirectory;
                                if (path.StartsWith(wDir))
                                    path = path.Remove(0, wDir.Length);
                                JointNodeV.TechnicalName = String.Format(" \"{0}\" -(ID1:{1} ID2:{2})", path, pIDstr, nIDstr);
                            }
                        }
                        catch
                        {

                        }
                        break;
                    default:
                        break;
                }
                // ID and name are assigned after the switch, so every joint type gets them.
                JointNodeV.CustomID = act_joint.JOINT_SCENE_ID;
                JointNodeV.CustomName = jointname;

                //BASE LINK
                RIGID_BODY_NET_2 rb = vLoader.GetRigidBody(act_joint.NEXT_LINK_ID);
                if (rb != null)
                {
                    NodeView LinkNodeV = new NodeView() { CustomID = rb.RB_sceneID, CustomName = rb.RB_Name, TechnicalName = String.Format("-(ID=\"{0}\")", rb.RB_xmlID) };
                    SingleNode LinkNode = new SingleNode(JointNode, LinkNodeV);

                    // A BASE body is a RigidBodyLink only when it lists at least one STL geometry.
                    // Tool and stock bodies get their own types. Other types keep the default
                    // NType.
                    switch (rb.RB_Type)
                    {
                        case RIGID_BODY_TYPE.BASE:
                            if (rb.RB_STLGeoms != null && rb.RB_STLGeoms.Count() > 0)
                            {
                                LinkNodeV.NType = eNodeType.RigidBodyLink;
                            }
                            else
                            {
                                LinkNodeV.NType = eNodeType.RigidBodyLinkNoSTL;
                            }
                            break;
                        case RIGID_BODY_TYPE.TOOL:
                            LinkNodeV.NType = eNodeType.Tool;
                            break;
                        case RIGID_BODY_TYPE.STOCK:
                            LinkNodeV.NType = eNodeType.Stock;
                            break;
                        default:
                            break;
                    }

                    // One child per STL geometry, named with just the file name taken from
                    // FileInfo.Name.
                    if (rb.RB_STLGeoms != null)
                    {
                        for (int i = 0; i < rb.RB_STLGeoms.Length; i++)
                        {
                            NodeView STLNodeV = new NodeView() { CustomID = rb.RB_STLGeoms[i].STL_Shape_ID, NType = eNodeType.STLGeometry };
                            SingleNode STLNode = new SingleNode(LinkNode, STLNodeV);

                            String fileloc = rb.RB_STLGeoms[i].STL_Path;
                            FileInfo fn = new FileInfo(fileloc);

                            STLNodeV.CustomName = fn.Name;
                        }
                    }
                }

                // Successors are joints whose previous link is this joint's next link. They hang
                // under this joint node, not under its link node. Dictionary.Add throws if a joint
                // scene ID is registered twice; ReloadTree catches that and returns null.
                List<AXIS_JOINT_NET> NextJoints = vLoader.GetAllAxisJoint().Where(x => x.PREV_LINK_ID == act_joint.NEXT_LINK_ID).ToList();
                FirstJoints.AddRange(NextJoints);
                foreach (AXIS_JOINT_NET ajn in NextJoints)
                {
                    Parents.Add(ajn.JOINT_SCENE_ID, JointNode);
                }
            }
            // The returned tree always has exactly one root, the Machine node.
            NodeTreeView retT = new NodeTreeView(new List<NodeBase> { RootNode });
            return retT;
        }
        /// <summary>
        /// Walks the scene hierarchy breadth-first and keeps only rigid-body, tool and stock nodes.
        /// Joints and any other node kinds are left out, but their children are still visited and
        /// attached to the nearest kept ancestor.
        /// </summary>
        NodeTreeView LoadLinkTree()
        {
            Queue<int> NodeIDs = new Queue<int>();
            NodeView RootNodeV = new NodeView() { CustomID = vHandler.RootNodeID, CustomName = "Machine", NType = eNodeType.MachineRoot };
            SingleNode RootNode = new SingleNode(null, RootNodeV);

            // A negative root ID means there is no scene to show, so no tree is built.
            if (RootNodeV.CustomID < 0)
                return null;

            foreach (int thisID in vHandler.GetChildrenNodeIDs(RootNodeV.CustomID))
            {
                NodeIDs.Enqueue(thisID);
            }

            Dictionary<int, NodeBase> Parents = new Dictionary<int, NodeBase>();
            Parents.Add(RootNodeV.CustomID, RootNode);
            while (NodeIDs.Count > 0)
            {
                int thisID = NodeIDs.Dequeue();

                // Climbs the scene hierarchy until it reaches an ancestor already in Parents. For
                // example, link 7 under joint 5 under link 3 ends up as a child of 3, because
                // joint 5 was never registered. The root is registered, so the climb stops there
                // at the latest.
                int parentID = vHandler.GetParentNodeID(thisID);
                while (!Parents.ContainsKey(parentID))
                {
                    parentID = vHandler.GetParentNodeID(parentID);
                }
                NodeBase ParV = Parents[parentID];

                // A geometry node is skipped before its children are queued, so nothing below it
                // enters the tree.
                if (vHandler.GetNodeType(thisID) == NodeTypeNET.Geometry_Node)
                    continue;

                switch (vHandler.GetTrNodeType(thisID))
                {
                    case TrNodeTypeNet.RBNode:
                        {
                            NodeView LinkNodeV = new NodeView() { CustomID = thisID, CustomName = vHandler.GetNodeName(thisID), TechnicalName = String.Format("-(ID=\"{0}\")", thisID) };
                            SingleNode LinkNode = new SingleNode(ParV, LinkNodeV);
                            if (vHandler.LinkNodeContainsGeomQ(thisID))
                                LinkNodeV.NType = eNodeType.RigidBodyLink;
                            else
                                LinkNodeV.NType = eNodeType.RigidBodyLinkNoSTL;
                            Parents.Add(LinkNodeV.CustomID, LinkNode);
                            break;
                        }
                    //no jointnodes in this view
                    case TrNodeTypeNet.ToolNode:
                        {
                            NodeView ToolNodeV = new NodeView() { CustomID = thisID, CustomName = vHandler.GetNodeName(thisID), TechnicalName = String.Format("-(ID=\"{0}\")", thisID), NType = eNodeType.Tool };
                            SingleNode ToolNode = new SingleNode(ParV, ToolNodeV);
                            Parents.Add(ToolNodeV.CustomID, ToolNode);
                            break;
                        }
                    case TrNodeTypeNet.StockNode:
                        {
                            NodeView StockNodeV = new NodeView() { CustomID = thisID, CustomName = vHandler.GetNodeName(thisID), TechnicalName = String.Format("-(ID=\"{0}\")", thisID), NType = eNodeType.Stock };
                            SingleNode StockNode = new SingleNode(ParV, StockNodeV);
                            Parents.Add(StockNodeV.CustomID, StockNode);
                            break;
                        }
                    default:
                        break;
                }

                // Children are queued for every non-geometry node, including kinds that produced
                // no tree node.
                foreach (int newID in vHandler.GetChildrenNodeIDs(thisID))
                {
                    NodeIDs.Enqueue(newID);
                }
            }
            NodeTreeView retT = new NodeTreeView(new List<NodeBase> { RootNode });
            return retT;
        }
        /// <summary>
        /// Same traversal as LoadLinkTree, but revolute and prismatic joints also become nodes.
        /// Their TechnicalName shows the parent and child link node IDs reported by the scene
        /// handler. Other joint kinds are skipped, and their children attach to the nearest kept
        /// ancestor.
        /// </summary>
        NodeTreeView LoadMachineTree()
        {
            Queue<int> NodeIDs = new Queue<int>();
            NodeView RootNodeV = new NodeView() { CustomID = vHandler.RootNodeID, CustomName = "Machine", NType = eNodeType.MachineRoot };
            SingleNode RootNode = new SingleNode(null, RootNodeV);

            if (RootNodeV.CustomID < 0)
                return null;

            foreach (int thisID in vHandler.GetChildrenNodeIDs(RootNodeV.CustomID))
            {
                NodeIDs.Enqueue(thisID);
            }

            Dictionary<int, NodeBase> Parents = new Dictionary<int, NodeBase>();
            Parents.Add(RootNodeV.CustomID, RootNode);
            while (NodeIDs.Count > 0)
            {
                int thisID = NodeIDs.Dequeue();

                int parentID = vHandler.GetParentNodeID(thisID);
                while (!Parents.ContainsKey(parentID))
                {
                    parentID = vHandler.GetParentNodeID(parentID);
                }
                NodeBase ParV = Parents[parentID];

                if (vHandler.GetNodeType(thisID) == NodeTypeNET.Geometry_Node)
                    continue;

                switch (vHandler.GetTrNodeType(thisID))
                {
                    case TrNodeTypeNet.RBNode:
                        {
                            NodeView LinkNodeV = new NodeView() { CustomID = thisID, CustomName = vHandler.GetNodeName(thisID), TechnicalName = String.Format("-(ID=\"{0}\")", thisID) };
                            SingleNode LinkNode = new SingleNode(ParV, LinkNodeV);
                            if(vHandler.LinkNodeContainsGeomQ(thisID))
                                LinkNodeV.NType = eNodeType.RigidBodyLink;
                            else
                                LinkNodeV.NType = eNodeType.RigidBodyLinkNoSTL;
                            Parents.Add(LinkNodeV.CustomID, LinkNode);
                            break;
                        }
                    case TrNodeTypeNet.JointRevoluteNode:
                        {
                            NodeView JointNodeV = new NodeView() { CustomID = thisID, CustomName = vHandler.GetNodeName(thisID), TechnicalName = String.Format("-(ID1:{0} ID2:{1})", vHandler.GetParentLinkNode(thisID), vHandler.GetChildLinkNode(thisID)), NType = eNodeType.RotationalJoint };
                            SingleNode JointNode = new SingleNode(ParV, JointNodeV);

                            Parents.Add(JointNodeV.CustomID, JointNode);
                            break;
                        }
                    case TrNodeTypeNet.JointPrismNode:
                        {
                            NodeView JointNodeV = new NodeView() { CustomID = thisID, CustomName = vHandler.GetNodeName(thisID), TechnicalName = String.Format("-(ID1:{0} ID2:{1})", vHandler.GetParentLinkNode(thisID), vHandler.GetChildLinkNode(thisID)), NType = eNodeType.TranslationalJoint };
                            SingleNode JointNode = new SingleNode(ParV, JointNodeV);

                            Parents.Add(JointNodeV.CustomID, JointNode);
                            break;
                        }
                    case TrNodeTypeNet.ToolNode:
                        {
                            NodeView ToolNodeV = new NodeView() { CustomID = thisID, CustomName = vHandler.GetNodeName(thisID), TechnicalName = String.Format("-(ID=\"{0}\")", thisID), NType = eNodeType.Tool };
                            SingleNode ToolNode = new SingleNode(ParV, ToolNodeV);
                            Parents.Add(ToolNodeV.CustomID, ToolNode);
                            break;
                        }
                    case TrNodeTypeNet.StockNode:
                        {
                            NodeView StockNodeV = new NodeView() { CustomID = thisID, CustomName = vHandler.GetNodeName(thisID), TechnicalName = String.Format("-(ID=\"{0}\")", thisID), NType = eNodeType.Stock };
                            SingleNode StockNode = new SingleNode(ParV, StockNodeV);
                            Parents.Add(StockNodeV.CustomID, StockNode);
                            break;
                        }
                    default:
                        break;
                }

                foreach (int newID in vHandler.GetChildrenNodeIDs(thisID))
                {
                    NodeIDs.Enqueue(newID);
                }
            }
            NodeTreeView retT = new NodeTreeView(new List<NodeBase> { RootNode });
            return retT;
        }
        /// <summary>
        /// Like LoadMachineTree, except that rigid bodies without geometry are left out. Their
        /// children then hang under the closest kept ancestor found by the parent climb.
        /// </summary>
        NodeTreeView LoadMachineShortTree()
        {
            Queue<int> NodeIDs = new Queue<int>();
            NodeView RootNodeV = new NodeView() { CustomID = vHandler.RootNodeID, CustomName = "Machine", NType = eNodeType.MachineRoot };
            SingleNode RootNode = new SingleNode(null, RootNodeV);

            if (RootNodeV.CustomID < 0)
                return null;

            foreach (int thisID in vHandler.GetChildrenNodeIDs(RootNodeV.CustomID))
            {
                NodeIDs.Enqueue(thisID);
            }

            Dictionary<int, NodeBase> Parents = new Dictionary<int, NodeBase>();
            Parents.Add(RootNodeV.CustomID, RootNode);
            while (NodeIDs.Count > 0)
            {
                int thisID = NodeIDs.Dequeue();

                int parentID = vHandler.GetParentNodeID(thisID);
                while (!Parents.ContainsKey(parentID))
                {
                    parentID = vHandler.GetParentNodeID(parentID);
                }
                NodeBase ParV = Parents[parentID];

                if (vHandler.GetNodeType(thisID) == NodeTypeNET.Geometry_Node)
                    continue;

                switch (vHandler.GetTrNodeType(thisID))
                {
                    case TrNodeTypeNet.RBNode:
                        {
                            // Breaking before registration keeps this node out of Parents, and
                            // that is what makes its children skip past it.
                            if (!vHandler.LinkNodeContainsGeomQ(thisID))
                                break;
                            NodeView LinkNodeV = new NodeView() { CustomID = thisID, CustomName = vHandler.GetNodeName(thisID), TechnicalName = String.Format("-(ID=\"{0}\")", thisID), NType = eNodeType.RigidBodyLink };
                            SingleNode LinkNode = new SingleNode(ParV, LinkNodeV);
                            Parents.Add(LinkNodeV.CustomID, LinkNode);
                            break;
                        }
                    case TrNodeTypeNet.JointRevoluteNode:
                        {
                            NodeView JointNodeV = new NodeView() { CustomID = thisID, CustomName = vHandler.GetNodeName(thisID), TechnicalName = String.Format("-(ID1:{0} ID2:{1})", vHandler.GetParentLinkNode(thisID), vHandler.GetChildLinkNode(thisID)), NType = eNodeType.RotationalJoint };
                            SingleNode JointNode = new SingleNode(ParV, JointNodeV);

                            Parents.Add(JointNodeV.CustomID, JointNode);
                            break;
                        }
                    case TrNodeTypeNet.JointPrismNode:
                        {
                            NodeView JointNodeV = new NodeView() { CustomID = thisID, CustomName = vHandler.GetNodeName(thisID), TechnicalName = String.Format("-(ID1:{0} ID2:{1})", vHandler.GetParentLinkNode(thisID), vHandler.GetChildLinkNode(thisID)), NType = eNodeType.TranslationalJoint };
                            SingleNode JointNode = new SingleNode(ParV, JointNodeV);

                            Parents.Add(JointNodeV.CustomID, JointNode);
                            break;
                        }
                    case TrNodeTypeNet.ToolNode:
                        {
                            NodeView ToolNodeV = new NodeView() { CustomID = thisID, CustomName = vHandler.GetNodeName(thisID), TechnicalName = String.Format("-(ID=\"{0}\")", thisID), NType = eNodeType.Tool };
                            SingleNode ToolNode = new SingleNode(ParV, ToolNodeV);
                            Parents.Add(ToolNodeV.CustomID, ToolNode);
                            break;
                        }
                    case TrNodeTypeNet.StockNode:
                        {
                            NodeView StockNodeV = new NodeView() { CustomID = thisID, CustomName = vHandler.GetNodeName(thisID), TechnicalName = String.Format("-(ID=\"{0}\")", thisID), NType = eNodeType.Stock };
                            SingleNode StockNode = new SingleNode(ParV, StockNodeV);
                            Parents.Add(StockNodeV.CustomID, StockNode);
                            break;
                        }
                    default:
                        break;
                }

                foreach (int newID in vHandler.GetChildrenNodeIDs(thisID))
                {
                    NodeIDs.Enqueue(newID);
                }
            }
            NodeTreeView retT = new NodeTreeView(new List<NodeBase> { RootNode });
            return retT;
        }
        /// <summary>
        /// The link tree extended with STL children. Rigid bodies are looked up in the loader by
        /// the same scene ID as the tree node. Joints are not shown, so their children attach to
        /// the nearest kept ancestor.
        /// </summary>
        NodeTreeView LoadLinkGeomTree()
        {
            Queue<int> NodeIDs = new Queue<int>();
            NodeView RootNodeV = new NodeView() { CustomID = vHandler.RootNodeID, CustomName = "Machine", NType = eNodeType.MachineRoot };
            SingleNode RootNode = new SingleNode(null, RootNodeV);

            if (RootNodeV.CustomID < 0)
                return null;

            foreach (int thisID in vHandler.GetChildrenNodeIDs(RootNodeV.CustomID))
            {
                NodeIDs.Enqueue(thisID);
            }

            Dictionary<int, NodeBase> Parents = new Dictionary<int, NodeBase>();
            Parents.Add(RootNodeV.CustomID, RootNode);
            while (NodeIDs.Count > 0)
            {
                int thisID = NodeIDs.Dequeue();
                int parentID = vHandler.GetParentNodeID(thisID);
                while (!Parents.ContainsKey(parentID))
                {
                    parentID = vHandler.GetParentNodeID(parentID);
                }
                NodeBase ParV = Parents[parentID];

                if (vHandler.GetNodeType(thisID) == NodeTypeNET.Geometry_Node)
                    continue;

                TrNodeTypeNet currType = vHandler.GetTrNodeType(thisID);
                // Each handled case replaces this placeholder with the real node. The STL children
                // below are attached to whatever CurrNode holds at that point.
                SingleNode CurrNode = new SingleNode(null, null);

                switch (currType)
                {
                    case TrNodeTypeNet.RBNode:
                        {
                            NodeView LinkNodeV = new NodeView() { CustomID = thisID, CustomName = vHandler.GetNodeName(thisID), TechnicalName = String.Format("-(ID=\"{0}\")", thisID) };
                            CurrNode = new SingleNode(ParV, LinkNodeV);
                            if (vHandler.LinkNodeContainsGeomQ(thisID))
                                LinkNodeV.NType = eNodeType.RigidBodyLink;
                            else
                                LinkNodeV.NType = eNodeType.RigidBodyLinkNoSTL;
                            Parents.Add(LinkNodeV.CustomID, CurrNode);
                            break;
                        }
                    case TrNodeTypeNet.ToolNode:
                        {
                            NodeView ToolNodeV = new NodeView() { CustomID = thisID, CustomName = vHandler.GetNodeName(thisID), TechnicalName = String.Format("-(ID=\"{0}\")", thisID), NType = eNodeType.Tool };
                            CurrNode = new SingleNode(ParV, ToolNodeV);
                            Parents.Add(ToolNodeV.CustomID, CurrNode);
                            break;
                        }
                    case TrNodeTypeNet.StockNode:
                        {
                            NodeView StockNodeV = new NodeView() { CustomID = thisID, CustomName = vHandler.GetNodeName(thisID), TechnicalName = String.Format("-(ID=\"{0}\")", thisID), NType = eNodeType.Stock };
                            CurrNode = new SingleNode(ParV, StockNodeV);
                            Parents.Add(StockNodeV.CustomID, CurrNode);
                            break;
                        }
                }

                // Geometry nodes are listed only when the loader has a rigid body with this ID and
                // the scene handler reports that the node contains geometry.
                RIGID_BODY_NET_2 rb = vLoader.GetRigidBody(thisID);

                if (rb != null)
                {
                    if (vHandler.LinkNodeContainsGeomQ(thisID))
                    {

                        for (int i = 0; i < rb.RB_STLGeoms.Length; i++)
                        {
                            NodeView STLNodeV = new NodeView() { CustomID = rb.RB_STLGeoms[i].STL_Shape_ID, NType = eNodeType.STLGeometry };
                            SingleNode STLNode = new SingleNode(CurrNode, STLNodeV);

                            String fileloc = rb.RB_STLGeoms[i].STL_Path;
                            FileInfo fn = new FileInfo(fileloc);

                            STLNodeV.CustomName = fn.Name;
                        }
                    }
                }

                foreach (int newID in vHandler.GetChildrenNodeIDs(thisID))
                {
                    NodeIDs.Enqueue(newID);
                }
            }
            NodeTreeView retT = new NodeTreeView(new List<NodeBase> { RootNode });
            return retT;
        }
        /// <summary>
        /// Same breadth-first joint walk as LoadLinkJointTree, but each joint and its next link are
        /// merged into one node by GetJtLinkNode. Successor joints hang under that combined node.
        /// </summary>
        NodeTreeView LoadJointGeomTree()
        {
            NodeView RootNodeV = new NodeView() { CustomID = vHandler.RootNodeID, CustomName = "Machine", NType = eNodeType.MachineRoot };
            SingleNode RootNode = new SingleNode(null, RootNodeV);

            Dictionary<int, NodeBase> Parents = new Dictionary<int, NodeBase>();
            Parents.Add(RootNodeV.CustomID, RootNode);
            List<AXIS_JOINT_NET> FirstJoints = vLoader.GetAllAxisJoint().Where(x => x.PREV_LINK_ID == vHandler.RootNodeID).ToList();
            foreach (AXIS_JOINT_NET ajn in FirstJoints)
            {
                Parents.Add(ajn.JOINT_SCENE_ID, RootNode);
            }
            NodeBase last_parent = RootNode;

            while (FirstJoints.Count() > 0)
            {
                AXIS_JOINT_NET act_joint = FirstJoints.First();
                FirstJoints.Remove(act_joint);

                if (Parents.ContainsKey(act_joint.JOINT_SCENE_ID))
                {
                    last_parent = Parents[act_joint.JOINT_SCENE_ID];
                }

                NodeBase JointView = GetJtLinkNode(act_joint, last_parent);
                List<AXIS_JOINT_NET> NextJoints = vLoader.GetAllAxisJoint().Where(x => x.PREV_LINK_ID == act_joint.NEXT_LINK_ID).ToList();
                FirstJoints.AddRange(NextJoints);
                foreach (AXIS_JOINT_NET ajn in NextJoints)
                {
                    Parents.Add(ajn.JOINT_SCENE_ID, JointView);
                }
            }
            NodeTreeView retT = new NodeTreeView(new List<NodeBase> { RootNode });
            return retT;
        }
        /// <summary>
        /// Joint walk in which BaseStruct gets the first chance to build a structure for each
        /// joint. When it does, the successor search continues from the link it reports through
        /// nextID. When it returns null, the plain joint-link node is used and the walk continues
        /// from the joint's NEXT_LINK_ID.
        /// </summary>
        NodeTreeView LoadEvoTree()
        {
            NodeView RootNodeV = new NodeView() { CustomID = vHandler.RootNodeID, CustomName = "Machine", NType = eNodeType.MachineRoot };
            SingleNode RootNode = new SingleNode(null, RootNodeV);

            Dictionary<int, NodeBase> Parents = new Dictionary<int, NodeBase>();
            Parents.Add(RootNodeV.CustomID, RootNode);
            List<AXIS_JOINT_NET> FirstJoints = vLoader.GetAllAxisJoint().Where(x => x.PREV_LINK_ID == vHandler.RootNodeID).ToList();
            foreach (AXIS_JOINT_NET ajn in FirstJoints)
            {
                Parents.Add(ajn.JOINT_SCENE_ID, RootNode);
            }
            NodeBase last_parent = RootNode;

            while (FirstJoints.Count() > 0)
            {
                AXIS_JOINT_NET act_joint = FirstJoints.First();
                FirstJoints.Remove(act_joint);

                if (Parents.ContainsKey(act_joint.JOINT_SCENE_ID))
                {
                    last_parent = Parents[act_joint.JOINT_SCENE_ID];
                }
                // Starts at -1 before LoadAny runs. Whatever value it holds afterwards is the link
                // ID matched against PREV_LINK_ID to find successor joints.
                int nextID = -1;
                NodeBase JointView = _structures.LoadAny(last_parent, act_joint, ref nextID);

                if (JointView == null)
                {
                    JointView = GetJtLinkNode(act_joint, last_parent);
                    nextID = act_joint.NEXT_LINK_ID;
                }

                List<AXIS_JOINT_NET> NextJoints = vLoader.GetAllAxisJoint().Where(x => x.PREV_LINK_ID == nextID).ToList();
                FirstJoints.AddRange(NextJoints);
                foreach (AXIS_JOINT_NET ajn in NextJoints)
                {
                    Parents.Add(ajn.JOINT_SCENE_ID, JointView);
                }
            }
            NodeTreeView retT = new NodeTreeView(new List<NodeBase> { RootNode });
            return retT;
        }

        /// <summary>
        /// At USER_SAVE permission or above, or when a declared root is the machine root itself,
        /// the full tree instance is returned unchanged. Otherwise a new tree is built from each
        /// visible, still-existing subtree joint paired with the link it hangs from, both marked
        /// read-only. It returns null for a null input, or below USER_SAVE when no roots are
        /// declared.
        /// </summary>
        NodeTreeView LoadVisualTree(NodeTreeView fullTreeV)
        {
            if (fullTreeV != null)
            {
                if (_methods.pGetPermissionLevel() >= eBarType.USER_SAVE)
                {
                    return fullTreeV;
                }
                else if (VisualRootNodeID != null)
                {
                    if (VisualRootNodeID.Contains(vHandler.RootNodeID))
                    {
                        return fullTreeV;
                    }
                    else
                    {
                        NodeBase[] PNodes = new NodeBase[VisualRootNodeID.Length];
                        NodeBase[] GNodes = new NodeBase[VisualRootNodeID.Length];
                        for (int i = 0; i < VisualRootNodeID.Length; i++)
                        {
                            // Declared roots that have left the scene, or were hidden through
                            // ShowHideItemChanged, are skipped, so their array slots stay null.
                            if (!vHandler.AllNodeID.Contains(VisualRootNodeID[i]) || !VisualRootVisible[i])
                                continue;
                            NodeView PNode = NodeHandler.GetNodeByID(fullTreeV, VisualRootNodeID[i]);
                            // GNode is the link the subtree joint hangs from. Both nodes are found
                            // in the given tree, so the new tree reuses its containers.
                            NodeView GNode = NodeHandler.GetNodeByID(fullTreeV, vHandler.GetParentLinkNode(VisualRootNodeID[i]));
                            if (PNode != null && GNode != null)
                            {
                                PNode.IsReadOnly = true;
                                // A subtree counts as custom when its recorded path is non-empty
                                // and does not start with the default subtree name.
                                PNode.IsCustomSubtreeJt = (VisualRootName[i] != "" && !VisualRootName[i].StartsWith(_methods.pGetDefaultSubtreeName())) ? true : false;
                                GNode.GetContainer().IsReadOnly = true;
                                GNode.IsBaseLinkNode = true;
                                // The first child of the subtree joint is flagged as the root link
                                // of the editable part.
                                if (PNode.GetChildren().Length != 0 && PNode.GetChildren()[0] != null)
                                    PNode.GetChildren()[0].IsRootLinkNode = true;
                                // Every child of the parent link is hidden inside that link's
                                // display. The subtree joint's own container is listed as a
                                // separate root below.
                                foreach (NodeView child in GNode.GetChildren())
                                    child.GetContainer().IsVisible = false;
                                PNodes[i] = PNode.GetContainer(); GNodes[i] = GNode.GetContainer();
                            }
                        }
                        // Roots are added in declaration order as pairs: parent link first, then
                        // subtree joint. Indices whose lookups failed are left out.
                        List<NodeBase> newRoots = new List<NodeBase>();
                        for (int i = 0; i < PNodes.Length; i++)
                        {
                            if (PNodes[i] != null)
                            {
                                newRoots.Add(GNodes[i]);
                                newRoots.Add(PNodes[i]);
                            }
                        }
                        NodeTreeView visTree = new NodeTreeView(newRoots);
                        return visTree;
                    }
                }
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Convenience overload that declares a single visual-root path.
        /// </summary>
        public NodeTreeSource LoadNew(String iVisualTreeRootPath)
        {
            return LoadNew(new String[] { iVisualTreeRootPath });
        }

        /// <summary>
        /// Ends the pre-load state, picks a fresh rebuild or a data-preserving rebuild, declares
        /// the visual roots and reloads. After a save-as the old frames are kept and the flag is
        /// consumed, so only one load preserves data.
        /// </summary>
        public NodeTreeSource LoadNew(String[] iVisualTreeRootPath)
        {
            LoadedFirst = false;
            // After a save-as, NewModelLoad is false, so ReloadTree restores node data and keeps
            // the ID history.
            NewModelLoad = !OpenAfterSaveAs;
            if (nodeH != null)
            {
                if (!OpenAfterSaveAs)
                    nodeH.RemoveAllFrames(FullTree);
            }
            OpenAfterSaveAs = false;
            DeclareVisualTreeRoot(iVisualTreeRootPath);
            return ReloadTree();
        }

        /// <summary>
        /// Returns null before the first LoadNew and whenever any step throws. In the second case
        /// FullTree may already have been cleared or replaced. The snapshot must be taken before
        /// Clear, because Clear drops the tree it reads from.
        /// </summary>
        public NodeTreeSource ReloadTree()
        {
            if (LoadedFirst)
                return null;
            try
            {
                if (NewModelLoad)
                {
                    Clear();
                    AllIDHistory.Clear();
                    FullTree = LoadTree();
                    // Joint frames are created here only for a new model load. A data-preserving
                    // reload does not recreate them in this method.
                    RefreshJointData();
                }
                else
                {
                    SortedList<int, SavedNodeData> nodeData = new SortedList<int, SavedNodeData>();
                    SaveNodeData(FullTree, ref nodeData);
                    Clear();
                    FullTree = LoadTree();
                    LoadNodeData(FullTree, nodeData);
                }
                VisualTree = LoadVisualTree(FullTree);
                // Runs after every rebuild, so new scene IDs get a history and pending ID changes
                // are applied.
                RegisterIDChanges();
                NewModelLoad = false;

                // The pending selection applies to the visual tree and is used up once a reload
                // succeeds.
                if (SelectNodeOnReload > -2 && nodeH != null)
                {
                    nodeH.SetSelectedNode(VisualTree, SelectNodeOnReload);
                    SelectNodeOnReload = -2;
                }

                return new NodeTreeSource(FullTree, VisualTree);
            }
            catch (Exception ex)
            {
                String eMessage = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Creates joint frames for the nodes of FullTree through NodeHandler.
        /// </summary>
        public void RefreshJointData()
        {
            if (nodeH != null)
                nodeH.CreateJointFrames(FullTree);
        }

        /// <summary>
        /// Builds a separate tree that does not touch the FullTree or VisualTree fields. The visual
        /// restriction applies only when some declared root still exists and is not the machine
        /// root, and permission is below USER_SAVE. With iWithMeasData, data from a fresh snapshot
        /// of FullTree is copied onto the result by CustomID.
        /// </summary>
        public NodeTreeView GetVisualTree(bool iWithMeasData = false)
        {
            NodeTreeView visTree = LoadTree();

            bool visTreeIsFull = true;
            if (VisualRootNodeID != null)
            {
                for (int i = 0; i < VisualRootNodeID.Length; i++)
                {
                    if (vHandler.AllNodeID.Contains(VisualRootNodeID[i]) && VisualRootNodeID[i] != vHandler.RootNodeID)
                        visTreeIsFull = false;
                }
            }
            if (!visTreeIsFull && _methods.pGetPermissionLevel() < eBarType.USER_SAVE)
                visTree = LoadVisualTree(visTree);

            // GetAllNodeData calls ReloadTree first, so this also rebuilds FullTree and VisualTree
            // as a side effect.
            if (iWithMeasData)
                LoadNodeData(visTree, GetAllNodeData());

            return visTree;
        }

        /// <summary>
        /// Returns NodeHandler's current selection container as it stands.
        /// </summary>
        public NodeBase GetSelectedNode()
        {
            return nodeH.SelectedNode;
        }

        /// <summary>
        /// Returns NodeHandler's current virtual selection, which may be null.
        /// </summary>
        public NodeView GetVirtualSelected()
        {
            return nodeH.VirtualSelected;
        }
        
        /// <summary>
        /// The event carries whatever NodeHandler reports after the selection, which may be null if
        /// nothing matched.
        /// </summary>
        public void SetVirtualSelected(int iNodeID)
        {
            nodeH.SelectVirtual(iNodeID);
            EventVirtualChangedFire(nodeH.VirtualSelected);
        }

        public void SetVirtualSelected(eNodeOp iOp)
        {
            nodeH.SelectVirtual(iOp);
            EventVirtualChangedFire(nodeH.VirtualSelected);
        }

        /// <summary>
        /// Searches FullTree, so nodes hidden from the visual tree can still be found.
        /// </summary>
        public NodeView GetNodeByID(int iID)
        {
            return NodeHandler.GetNodeByID(FullTree, iID);
        }

        /// <summary>
        /// Reloads first, so the snapshot reflects a freshly rebuilt FullTree with its data
        /// restored, and then collects every node's data by CustomID.
        /// </summary>
        public SortedList<int, SavedNodeData> GetAllNodeData()
        {
            ReloadTree();
            SortedList<int, SavedNodeData> NodeData = new SortedList<int, SavedNodeData>();
            SaveNodeData(FullTree, ref NodeData);
            return NodeData;
        }

        /// <summary>
        /// IDs of zero or below give -1. An ID that is already a current key is returned as is.
        /// Otherwise the key of the first history, in ascending key order, that contains it is
        /// returned. For example, with key 12 holding [12, 4], 4 maps to 12, and an unknown 99
        /// gives -1.
        /// </summary>
        public int GetCurrentID(int iPreviousID)
        {
            if (iPreviousID > 0)
            {
                if (AllIDHistory.ContainsKey(iPreviousID))
                    return iPreviousID;
                for (int i = 0; i < AllIDHistory.Count; i++)
                {
                    if(AllIDHistory.Values[i].Contains(iPreviousID))
                        return AllIDHistory.Keys[i];
                }
            }
            return -1;
        }

        /// <summary>
        /// Translates a possibly outdated ID to the current one before the lookup, and returns null
        /// when no current ID exists.
        /// </summary>
        public NodeView GetNodeByAnyID(int iPreviousID)
        {
            int currID = GetCurrentID(iPreviousID);
            if(currID > 0)
                return GetNodeByID(currID);
            return null;
        }

        public NodeBase GetNodeContByID(int iID)
        {
            return NodeHandler.GetNodeContByID(FullTree, iID);
        }

        /// <summary>
        /// With -1, temporary nodes are hidden throughout FullTree. Otherwise they are hidden from
        /// the given node's parent down. The virtual selection is then reapplied by its ID.
        /// </summary>
        public void SetTempNodeVisibility(int iID = -1)
        {
            if (iID == -1)
                nodeH.HideAllTempNodes(FullTree);
            else
                nodeH.HideAllTempNodes(GetNodeByID(iID).GetParent());
            if (GetVirtualSelected() != null)
                nodeH.SelectVirtual(GetVirtualSelected().CustomID);
        }

        #region INFO save-restore

        /// <summary>
        /// Depth-first, pre-order walk over every root and its descendants. Each node's views are
        /// stored by CustomID.
        /// </summary>
        void SaveNodeData(NodeTreeView treeV, ref SortedList<int, SavedNodeData> saveToList)
        {
            if (treeV != null)
            {
                for (int i = 0; i < treeV.RootNodes.Count; i++)
                {
                    NodeBase rootNode = treeV.RootNodes[i];
                    if (rootNode == null)
                        continue;
                    DoSaveNodeData(rootNode, ref saveToList);
                    SaveNodeData(rootNode, ref saveToList);
                }
            }
        }

        void SaveNodeData(NodeBase nodeV, ref SortedList<int, SavedNodeData> saveToList)
        {
            for (int i = 0; i < nodeV.Children.Count; i++)
            {
                NodeBase thisnode = nodeV.Children[i];
                if (thisnode == null)
                    continue;
                DoSaveNodeData(thisnode, ref saveToList);
                SaveNodeData(thisnode, ref saveToList);
            }
        }

        /// <summary>
        /// A container can hold several views, and each one is stored under its own CustomID.
        /// SortedList.Add throws on a duplicate ID; inside ReloadTree that ends in a null result.
        /// </summary>
        void DoSaveNodeData(NodeBase iNode, ref SortedList<int, SavedNodeData> rSaveToList)
        {
            NodeView[] nVs = iNode.GetAllNode();
            if (nVs != null)
            {
                for (int i = 0; i < nVs.Length; i++)
                {
                    rSaveToList.Add(nVs[i].CustomID, (SavedNodeData)nVs[i]);
                }
            }
        }

        /// <summary>
        /// Mirrors SaveNodeData's traversal. Views whose CustomID is not in the snapshot keep their
        /// freshly built state.
        /// </summary>
        void LoadNodeData(NodeTreeView treeV, SortedList<int, SavedNodeData> iSavedData)
        {
            if (treeV != null)
            {
                for (int i = 0; i < treeV.RootNodes.Count; i++)
                {
                    NodeBase rootNode = treeV.RootNodes[i];
                    if (rootNode == null)
                        continue;
                    DoLoadNodeData(rootNode, iSavedData);
                    LoadNodeData(rootNode, iSavedData);
                }
            }
        }

        void LoadNodeData(NodeBase nodeV, SortedList<int, SavedNodeData> iSavedData)
        {
            for (int i = 0; i < nodeV.Children.Count; i++)
            {
                NodeBase thisnode = nodeV.Children[i];
                if (thisnode == null)
                    continue;
                DoLoadNodeData(thisnode, iSavedData);
                LoadNodeData(thisnode, iSavedData);
            }
        }

        /// <summary>
        /// Each view receives its own snapshot. The container's expanded and selected state is
        /// taken from the first view's snapshot only, and SetNodeSpecConst runs only when that
        /// first view was found.
        /// </summary>
        void DoLoadNodeData(NodeBase iNode, SortedList<int, SavedNodeData> iSavedData)
        {
            NodeView[] nVs = iNode.GetAllNode();
            if (nVs != null && nVs.Length != 0)
            {
                for (int i = 0; i < nVs.Length; i++)
                {
                    if (iSavedData.ContainsKey(nVs[i].CustomID))
                    {
                        iSavedData[nVs[i].CustomID].LoadDataTo(nVs[i]);
                    }
                }
                if (iSavedData.ContainsKey(nVs[0].CustomID))
                {
                    iNode.IsExpanded = iSavedData[nVs[0].CustomID].IsExpanded;
                    iNode.IsSelected = iSavedData[nVs[0].CustomID].IsSelected;
                    iNode.SetNodeSpecConst();
                }
            }
        }

        #endregion

        #region Node Frames

        /// <summary>
        /// Forwards a tree selection to NodeHandler so the scene shows the matching frame.
        /// </summary>
        public void SelectedNodeChanged(NodeBase iSelected)
        {
            if(nodeH != null)
                nodeH.SelectNode(iSelected);
        }

        /// <summary>
        /// Reacts to picking geometry in the scene. Negative selection values and other argument
        /// types are ignored, and the value is looked up in the visual tree.
        /// </summary>
        private void VHandler_GeometrySelected(object sender, EventArgs e)
        {
            SelectEventArgs args = e as SelectEventArgs;
            if (args != null)
            {
                if (args.SelectionIndex >= 0)
                {
                    nodeH.SetSelectedNode(VisualTree, args.SelectionIndex);
                }
            }
        }

        /// <summary>
        /// A change equal to a default-constructed matH4 is ignored. Subtree joints update their
        /// measure point, and every other ID updates its measurement value in FullTree.
        /// </summary>
        public void UpdateTransformation(int iID, matH4 iTrafoChange)
        {
            if (iTrafoChange != new matH4())
            {
                if (vLoader.GetAxisJoint(iID) is AXIS_SUBTREE_NET)
                {
                    nodeH.UpdateSubtreeMeasurePoint(FullTree, iID, iTrafoChange);
                }
                else
                    nodeH.UpdateMeasVal(FullTree, iID, iTrafoChange);
            }
        }

        /// <summary>
        /// Resizes the temporary nodes in FullTree through NodeHandler.
        /// </summary>
        public void ResizeTemporaryNodes()
        {
            if (nodeH != null)
                nodeH.ResizeTempNodes(FullTree);
        }

        #endregion

        #region TREE GENERATION METHODS

        /// <summary>
        /// Applies the same joint-type mapping used in LoadLinkJointTree to an existing view. It
        /// overwrites CustomID and CustomName. TechnicalName is replaced only for subtree joints,
        /// and there it uses the rigid bodies' xml IDs.
        /// </summary>
        void SetJointNode(AXIS_JOINT_NET iJoint, NodeView iNode)
        {
            RIGID_BODY_NET_2 pLink = vLoader.GetRigidBody(iJoint.PREV_LINK_ID);
            RIGID_BODY_NET_2 nLink = vLoader.GetRigidBody(iJoint.NEXT_LINK_ID);
            String pID = "";
            String nID = "";
            if (pLink != null)
                pID = pLink.RB_xmlID;
            if (nLink != null)
                nID = nLink.RB_xmlID;

            TransformCalc JointOriData = new TransformCalc(0, 0, 0, iJoint.JOINT_ORIENTATION[0], iJoint.JOINT_ORIENTATION[1], iJoint.JOINT_ORIENTATION[2]);
            switch (iJoint.JOINT_TYPE)
            {
                case AXIS_JOINT_TYPE_NET.PRISMATIC:
                    iNode.NType = eNodeType.TranslationalJoint;
                    iNode.JD.SetOri(TransformCalc.RpyToAxis(JointOriData));
                    break;
                case AXIS_JOINT_TYPE_NET.REVOLUTE:
                    iNode.NType = eNodeType.RotationalJoint;
                    iNode.JD.SetOri(TransformCalc.RpyToAxis(JointOriData));
                    matH4 jointCenter = TransformCalc.AbcToMatr((TransformCalc)iJoint.JOINT_CENTER_POINT);
                    iNode.JD.SetLocalCenter(new double[] { jointCenter.w.x, jointCenter.w.y, jointCenter.w.z });
                    break;
                case AXIS_JOINT_TYPE_NET.FIXED:
                    iNode.NType = eNodeType.FixedJoint;
                    break;
                case AXIS_JOINT_TYPE_NET.REL_FIXED:
                    iNode.NType = eNodeType.RelativeFixedJoint;
                    break;
                case AXIS_JOINT_TYPE_NET.SUBTREE:
                    iNode.NType = eNodeType.SubTreeJoint;
                    try
                    {
                        AXIS_SUBTREE_NET sj = iJoint as AXIS_SUBTREE_NET;
                        if (sj != null)
                        {
                            String path = sj.SUBTREE_PATH;
                            String wDir = vHandler.WorkingDirectory;
                            if (path.StartsWith(wDir))
                                path = path.Remove(0, wDir.Length);
                            iNode.TechnicalName = String.Format(" \"{0}\" -(ID1:{1} ID2:{2})", path, pID, nID);
                        }
                    }
                    catch
                    {

                    }
                    break;
                default:
                    break;
            }
            iNode.CustomID = iJoint.JOINT_SCENE_ID;
            iNode.CustomName = iJoint.JOINT_NAME;
        }

        /// <summary>
        /// For BASE bodies, the geometry check uses iNode.CustomID, so the view's ID must be set
        /// before this call, as GetRBNode does. Unknown types leave NType unchanged.
        /// </summary>
        void SetRBNode(RIGID_BODY_NET_2 iRB, NodeView iNode)
        {
            switch (iRB.RB_Type)
            {
                case RIGID_BODY_TYPE.BASE:
                    if (vHandler.LinkNodeContainsGeomQ(iNode.CustomID))
                        iNode.NType = eNodeType.RigidBodyLink;
                    else
                        iNode.NType = eNodeType.RigidBodyLinkNoSTL;
                    break;
                case RIGID_BODY_TYPE.TOOL:
                    iNode.NType = eNodeType.Tool;
                    break;
                case RIGID_BODY_TYPE.STOCK:
                    iNode.NType = eNodeType.Stock;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The default TechnicalName uses the raw link IDs. Subtree joints have it replaced by
        /// SetJointNode with the path and xml IDs.
        /// </summary>
        NodeView GetAxisJointNode(AXIS_JOINT_NET iAx)
        {
            NodeView JointNodeV = new NodeView() { TechnicalName = String.Format("-(ID1:{0} ID2:{1})", iAx.PREV_LINK_ID, iAx.NEXT_LINK_ID) };
            SetJointNode(iAx, JointNodeV);

            return JointNodeV;
        }
        
        NodeView GetRBNode(RIGID_BODY_NET_2 iRb)
        {
            NodeView LinkNodeV = new NodeView() { CustomID = iRb.RB_sceneID, CustomName = iRb.RB_Name, TechnicalName = String.Format("-(ID=\"{0}\")", iRb.RB_xmlID) };
            SetRBNode(iRb, LinkNodeV);

            return LinkNodeV;
        }
        
        /// <summary>
        /// A null array gives null and an empty array gives an empty array. Each view is named
        /// after its STL file name only.
        /// </summary>
        NodeView[] GetSTLNode(STL_GEOM_NET_2[] iSTLs)
        {
            if (iSTLs != null)
            {
                List<NodeView> RetNodes = new List<NodeView>();
                for (int i = 0; i < iSTLs.Length; i++)
                {
                    NodeView STLNodeV = new NodeView() { CustomID = iSTLs[i].STL_Shape_ID, NType = eNodeType.STLGeometry };
                    String fileloc = iSTLs[i].STL_Path;
                    FileInfo fn = new FileInfo(fileloc);

                    STLNodeV.CustomName = fn.Name;
                    RetNodes.Add(STLNodeV);
                }
                return RetNodes.ToArray();
            }
            else
                return null;
        }

        /// <summary>
        /// Builds one combined node holding the joint view and its next link's view. Tool and stock
        /// links get no STL children, while other links get one child per STL geometry. When the
        /// loader has no rigid body, the joint alone becomes a single node. Every path produces a
        /// node, so the result is never null.
        /// </summary>
        NodeBase GetJtLinkNode(AXIS_JOINT_NET iAx, NodeBase iParent)
        {
            RIGID_BODY_NET_2 rb = vLoader.GetRigidBody(iAx.NEXT_LINK_ID);

            bool nonGeomClose = false;
            if (rb != null && (rb.RB_Type == RIGID_BODY_TYPE.TOOL || rb.RB_Type == RIGID_BODY_TYPE.STOCK))
                nonGeomClose = true;
            NodeView JointNodeV = new NodeView();
            NodeView LinkNodeV = new NodeView();
            NodeBase Retnode = null;
            if (nonGeomClose)
            {
                JointNodeV = GetAxisJointNode(iAx);
                if (rb != null)
                {
                    LinkNodeV = GetRBNode(rb);
                    Retnode = new JointLinkNode(iParent, JointNodeV, LinkNodeV);
                }
            }
            else
            {
                JointNodeV = GetAxisJointNode(iAx);
                if (rb != null)
                {
                    LinkNodeV = GetRBNode(rb);
                    Retnode = new JointLinkNode(iParent, JointNodeV, LinkNodeV);
                    NodeView[] stlNodeV = GetSTLNode(rb.RB_STLGeoms);
                    if (stlNodeV != null)
                    {
                        for (int i = 0; i < stlNodeV.Length; i++)
                        {
                            // Each STL node is attached by construction with Retnode as its
                            // parent.
                            SingleNode STLNode = new SingleNode(Retnode, stlNodeV[i]);
                        }
                    }
                }
                else
                    Retnode = new SingleNode(iParent, JointNodeV);
            }
            return Retnode;
        }

        #endregion

        #region Methods
        
        /// <summary>
        /// Collects every scene ID of a tracked kind, meaning links, joints, subtrees, tools, stock
        /// and assemblies. Any ID without a history starts one, unless it is the new side of a
        /// pending change. For example, if key 4 holds [4] and {4→12} is pending, key 4 becomes key
        /// 12 holding [12, 4]. The pending map is emptied at the end.
        /// </summary>
        void RegisterIDChanges()
        {
            // Works on a copy of the scene's ID array rather than iterating it directly.
            int[] allChecked = new int[vHandler.AllNodeID.Length];
            Array.Copy(vHandler.AllNodeID, allChecked, vHandler.AllNodeID.Length);
            List<int> checkList = new List<int>();
            for (int i = 0; i < allChecked.Length; i++)
            {
                switch (vHandler.GetTrNodeType(allChecked[i]))
                {
                    case TrNodeTypeNet.RBNode:
                    case TrNodeTypeNet.JointRevoluteNode:
                    case TrNodeTypeNet.JointPrismNode:
                    case TrNodeTypeNet.SubtreeNode:
                    case TrNodeTypeNet.StockNode:
                    case TrNodeTypeNet.ToolNode:
                        checkList.Add(allChecked[i]);
                        // Continue skips the assembly check, so a node matching a tracked kind is
                        // added exactly once.
                        continue;
                }
                if(vHandler.GetNodeType(allChecked[i]) == NodeTypeNET.Assembly_Node)
                    checkList.Add(allChecked[i]);
            }
            for (int i = 0; i < checkList.Count; i++)
            {
                if (!AllIDHistory.ContainsKey(checkList[i]))
                {
                    if (FreshIDChanges.ContainsValue(checkList[i]))
                    {
                        int freshIndex = FreshIDChanges.IndexOfValue(checkList[i]);
                        int currID = GetCurrentID(FreshIDChanges.Keys[freshIndex]);
                        // If the old ID has no current history, the new ID gets none in this pass.
                        // The pending map is cleared anyway, so the next call gives it a fresh
                        // history.
                        if (AllIDHistory.ContainsKey(currID))
                        {
                            IDHistory history = AllIDHistory[currID];
                            // The struct copy shares its ID list with the stored entry, and it is
                            // re-added under the new key after the old key is removed.
                            history.Update(FreshIDChanges.Values[freshIndex]);
                            AllIDHistory.Remove(currID);
                            AllIDHistory.Add(FreshIDChanges.Values[freshIndex], history);
                        }
                    }
                    else
                        AllIDHistory.Add(checkList[i], new IDHistory(checkList[i]));
                }
            }
            FreshIDChanges.Clear();
        }

        /// <summary>
        /// Only records the mode. Nothing is rebuilt until the next ReloadTree.
        /// </summary>
        public void ChangeTreeMode(eTree iMode)
        {
            if(iMode != eTree.Undefined)
                TreeMode = iMode;
        }

        /// <summary>
        /// Keeps the caller's list as the pending map. RegisterIDChanges then clears that same list
        /// object.
        /// </summary>
        public void TreeRecovered(SortedList<int, int> iIDChanges)
        {
            FreshIDChanges = iIDChanges;
            RegisterIDChanges();
        }

        /// <summary>
        /// Single-ID form. It discards whether anything changed.
        /// </summary>
        public void ShowHideItemChanged(int iRootID, bool iVisible)
        {
            ShowHideItemChanged(new int[] { iRootID }, new bool[] { iVisible });
        }

        /// <summary>
        /// For each given root, every non-temporary descendant is collected, not counting the root
        /// itself. Any declared visual root among them takes the new visibility. iVisible must be
        /// at least as long as iRootIDs. It returns true if any flag changed, and no tree is
        /// rebuilt here.
        /// </summary>
        public bool ShowHideItemChanged(int[] iRootIDs, bool[] iVisible)
        {
            bool retVal = false;
            if (VisualRootNodeID != null)
            {
                for (int i = 0; i < iRootIDs.Length; i++)
                {
                    List<int> parentID = new List<int>();
                    GetAllChildNodeIDs(iRootIDs[i], ref parentID);
                    for (int b = 0; b < VisualRootVisible.Length; b++)
                    {
                        if (parentID.Contains(VisualRootNodeID[b]) && VisualRootVisible[b] != iVisible[i])
                        {
                            VisualRootVisible[b] = iVisible[i];
                            retVal = true;
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Depth-first collection of descendant IDs. Temporary nodes and everything below them are
        /// skipped.
        /// </summary>
        private void GetAllChildNodeIDs(int iParentID, ref List<int> rChildrenID)
        {
            int[] childIds = vHandler.GetChildrenNodeIDs(iParentID);
            for (int i = 0; i < childIds.Length; i++)
            {
                TrNodeTypeNet node = vHandler.GetTrNodeType(childIds[i]);
                if (node == TrNodeTypeNet.TempParentNode || node == TrNodeTypeNet.TempNode)
                    continue;
                rChildrenID.Add(childIds[i]);
                GetAllChildNodeIDs(childIds[i], ref rChildrenID);
            }
        }

        /// <summary>
        /// Returns every subtree joint whose path begins with nodePath, in the loader's joint
        /// order.
        /// </summary>
        List<int> GetVisualRoot(String nodePath)
        {
            List<int> returnVal = new List<int>();
            AXIS_JOINT_NET[] axes = vLoader.GetAllAxisJoint();
            foreach (AXIS_JOINT_NET ax in axes)
            {
                if (ax is AXIS_SUBTREE_NET)
                {
                    AXIS_SUBTREE_NET subAx = ax as AXIS_SUBTREE_NET;
                    if (subAx.SUBTREE_PATH.StartsWith(nodePath))
                        returnVal.Add(ax.JOINT_SCENE_ID);
                }
            }
            return returnVal;
        }

        /// <summary>
        /// Below USER_SAVE, matching subtree joints are gathered across all paths. Each joint
        /// appears once, paired with the first path that found it, and all start visible. If
        /// nothing matches, the roots are cleared and a message is posted to feedback. A null path
        /// array leaves the previous roots as they were. At USER_SAVE or above the roots are always
        /// cleared.
        /// </summary>
        void DeclareVisualTreeRoot(String[] nodePath)
        {
            if (_methods.pGetPermissionLevel() < eBarType.USER_SAVE)
            {
                List<int> nodeIDs = new List<int>();
                List<String> nodeNames = new List<String>();
                if (nodePath != null)
                {
                    bool newFound = false;
                    for (int i = 0; i < nodePath.Length; i++)
                    {
                        List<int> nIDs = GetVisualRoot(nodePath[i]);
                        if (nIDs.Count > 0)
                        {
                            for (int a = 0; a < nIDs.Count; a++)
                            {
                                if(!nodeIDs.Contains(nIDs[a]))
                                {
                                    nodeIDs.Add(nIDs[a]);
                                    nodeNames.Add(nodePath[i]);
                                    newFound = true;
                                }
                            }
                        }
                    }
                    if (newFound)
                    {
                        VisualRootNodeID = nodeIDs.ToArray();
                        VisualRootName = nodeNames.ToArray();
                        VisualRootVisible = new bool[VisualRootNodeID.Length];
                        for (int i = 0; i < VisualRootVisible.Length; i++)
                        {
                            VisualRootVisible[i] = true;
                        }
                    }
                    else
                    {
                        VisualRootName = null;
                        VisualRootNodeID = null;
                        VisualRootVisible = null;
                        fb.SetMessage("Editable subtree was not found! Please contact VELRETOR!");
                    }
                }
            }
            else
            {
                VisualRootName = null;
                VisualRootNodeID = null;
                VisualRootVisible = null;
            }
        }

        #endregion

        #region Virtual

        /// <summary>
        /// Exposes the backing delegate that EventVirtualChangedFire invokes.
        /// </summary>
        public event tVirtualChanged VirtualChanged
        {
            add
            {
                eVirtualChanged += value;
            }
            remove
            {
                eVirtualChanged -= value;
            }
        }

        /// <summary>
        /// Subscribers run synchronously on the calling thread, and nothing happens if there are
        /// none.
        /// </summary>
        void EventVirtualChangedFire(NodeView iNewVirtual)
        {
            if (eVirtualChanged != null)
                eVirtualChanged(iNewVirtual);
        }

        #endregion

        #region delegates

        /// <summary>
        /// Signatures that BaseStruct uses to have this class build joint, rigid-body and STL
        /// views, plus the virtual-selection event type.
        /// </summary>
        public delegate NodeView tGetJointNode(AXIS_JOINT_NET iAx);
        public delegate NodeView tGetRBNode(RIGID_BODY_NET_2 iRb);
        public delegate NodeView[] tGetSTLNode(STL_GEOM_NET_2[] iStl);
        public delegate void tVirtualChanged(NodeView iNewVirtualSelected);

        #endregion
    }
}
