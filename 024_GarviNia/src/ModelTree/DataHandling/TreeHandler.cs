/*
 * Builds a tree of NodeView objects from the loaded scene, in one of six layouts chosen by
 * TreeMode, and derives from it the visual tree the user works in, which is limited by permission
 * level. Init must run before any load, because every loader reads vHandler, vLoader and _methods,
 * which Init sets. LoadNew picks the visual root and calls ReloadTree. ReloadTree either builds
 * from scratch, or saves each node's state by CustomID, rebuilds, and puts that state back. After
 * each reload, RegisterIDChanges updates AllIDHistory so that a node's older scene IDs can still
 * be resolved to its current one through GetCurrentID.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GLVisualizerNET;
using GarviNia.ModelHandling;
using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.Fixture;
using GarviNia.ModelTree.TreeViewModel;

namespace GarviNia.ModelTree.DataHandling
{
  /// <summary>
  /// Classes converts axises from scene to set companied by rigids as NodeTreeView (tree view for wpf binding)
  /// Every NodeTreeView is paired with different IDs of nodes from scene
  /// NodeTreeView is distingushed by eTree to show/hide specific nodes and edit these nodes
  /// NodeTreeItem implements MVVM model into single NodeView
  /// NodeTreeView is a packege of root node to any subtree
  ///
  /// Maintenance Note - TreeHandler about node handler:
  /// TreeHandler has as aggregation node handler. Node handler contains temporary and some permament nodes data and meshes.
  /// Meshes name table is 256 - 0 - 255. Positive numbers are used as permament mesh.
  /// Negative numbers are used as temporary mesh.
  /// Numbers can reoccur, but MeshName can't.
  ///
  /// Maintanance Note - TreeHandler about exceptional calling:
  /// Each function of TreeHandler that was
  ///   suspicious of calling before init function
  ///   or suspicious of another mistakes are called from async invoke
  ///   because async invoke can separate mistake transparently
  ///   and in this case mistakene functions are called in async invoke.
  /// </summary>
  /// 
  public class TreeHandler : AsyncInvoke
  {
    /// <summary>
    /// LoadTree maps each value other than Undefined to one loader. Undefined falls to its default
    /// branch and returns null, and ChangeTreeMode never sets it.
    /// </summary>
    public enum eTree { Undefined, LinkJoint, Link, Mach, MachShort, LinkGeom, JointGeom}
    /// <summary>
    /// If True, do not use saved data and do not use recovery.
    /// </summary>
    private bool NewModelLoad { get; set; } = true;
    #region Public values
    /// <summary>
    /// Set only by DeclareVisualTreeRoot. It is -1 when the permission level is MachEditor or
    /// higher, or when no subtree joint matched the requested path.
    /// </summary>
    public int VisualRootNodeID { get; private set; } = -1;
    /// <summary>
    /// Read only inside LoadTree, so a change made through ChangeTreeMode takes effect at the next
    /// reload.
    /// </summary>
    public eTree TreeMode { get; private set; } = eTree.LinkJoint;
    /// <summary>
    /// If True, only add and remove nodes. Do not load or save data. REMEMBER to SET this to true BEFORE Loading this.
    /// </summary>
    public bool OpenAfterSaveAs { private get; set; } = false;
    /// <summary>
    /// -2 means no selection is pending. Any larger value is passed to nodeH.SetSelectedNode at the
    /// end of the next successful ReloadTree, and then the field is reset to -2, so each request is
    /// used once.
    /// </summary>
    public int SelectNodeOnReload { get; set; } = -2;
    #endregion
    #region Private values
    /// <summary>
    /// This field and the next two are taken from ModellingData in Init and stay null until then.
    /// </summary>
    private GLVisualizerNET.SceneHandler vHandler;
    private GLVisualizerNET.SceneLoaderNET vLoader;
    private GLVisualizerNET.TempNodeHandler vNode;

    /// <summary>
    /// Holds every node of the current layout. VisualTree is either this same instance or a new
    /// NodeTreeView whose root nodes are NodeView objects taken from this tree, so flag changes
    /// made on the visual side also show here.
    /// </summary>
    private NodeTreeView FullTree;
    private NodeTreeView VisualTree;

    /// <summary>
    /// Supplies pGetPermissionLevel, which decides whether the visual tree is restricted.
    /// </summary>
    private NeutralMethods _methods;
    #endregion
    /// <summary>
    /// Node handler controle temporary nodes and their meshes.
    /// </summary>
    private NodeHandler nodeH;
    /// <summary>
    /// Used by DeclareVisualTreeRoot to show a message when the editable subtree cannot be found.
    /// </summary>
    private Feedback fb;

    /// <summary>
    /// Snapshot of one node's UI flags and edit data. SaveNodeData stores these keyed by CustomID,
    /// and LoadNodeData applies them to a rebuilt node with the same CustomID.
    /// </summary>
    public struct SavedNodeData
    {
      /// <summary>
      /// A null in any of the four data fields means there is nothing to restore, and LoadDataTo
      /// then leaves the target node's own object as it is.
      /// </summary>
      public EditorData TempNode;
      public SubtreeMeasure Subtree;
      public JointData Joint;
      public bool IsExpanded;
      public ToolData Tool;
      public bool IsReadOnly;
      public bool IsSelected;
      public bool IsFixtureElem;
      /// <summary>
      /// Assigns every field because C# requires a struct constructor to assign all of them. Only
      /// the two flags come from the arguments.
      /// </summary>
      public SavedNodeData(bool iExpanded, bool iSelected)
      {
        IsExpanded = iExpanded;
        IsSelected = iSelected;
        TempNode = null;
        Tool = null;
        Subtree = null;
        Joint = null;
        IsReadOnly = false;
        IsFixtureElem = false;
      }
      /// <summary>
      /// Captures the node's expanded, selected, read-only and fixture flags, along with its ED,
      /// SD, TData and JData objects.
      /// </summary>
      public static explicit operator SavedNodeData(GarviNia.ModelTree.TreeViewModel.NodeView nv)
      {
        SavedNodeData sd = new SavedNodeData(nv.IsExpanded, nv.IsSelected) {
          TempNode = nv.ED, Subtree = nv.SD, Tool = nv.TData, Joint = nv.JData, IsReadOnly = nv.IsReadOnly,
          IsFixtureElem = nv.IsFixtureElem};
        return sd;
      }
      /// <summary>
      /// The four flags are always overwritten. Each data object is applied through its own Set
      /// method only when the snapshot holds one.
      /// </summary>
      public void LoadDataTo(NodeView nv)
      {
        nv.IsExpanded = IsExpanded;
        nv.IsSelected = IsSelected;
        if (TempNode != null)
        {
          nv.ED.Set(TempNode);
        }
        if (Subtree != null)
          nv.SD.Set(Subtree);
        if (Tool != null)
          nv.TData.Set(Tool);
        if (Joint != null)
          nv.JData.Set(Joint);
        nv.IsReadOnly = IsReadOnly;
        nv.IsFixtureElem = IsFixtureElem;
      }
    }
    /// <summary>
    /// List packets all IDs assigned as one object along with new assigned ID.
    /// </summary>
    private SortedList<int, IDHistory> AllIDHistory = new SortedList<int, IDHistory>();
    /// <summary>
    /// Key is previous ID. Index is current ID.
    /// </summary>
    private SortedList<int, int> FreshIDChanges = new SortedList<int, int>();
    /// <summary>
    /// Result of ReloadTree: both trees plus two lists collected from the visual tree by GetLists.
    /// </summary>
    public class NodeTreeSource
    {
      public NodeTreeView Full { get; private set; }
      public NodeTreeView Visual { get; private set; }
      /// <summary>
      /// Nodes of type RigidBodyLink or Tool, in depth-first order starting from the visual roots.
      /// </summary>
      public List<NodeView> ReferenceChoice { get; private set; }
      /// <summary>
      /// Nodes that have both IsRootLinkNode and IsFixtureElem set, in the same depth-first order.
      /// </summary>
      public List<NodeView> FixtureRoots { get; private set; }
      public NodeTreeSource(NodeTreeView iFullTree, NodeTreeView iVisualTree, List<NodeView> iReferenceChoice, List<NodeView> iFixtureRoots)
      {
        Full = iFullTree;
        Visual = iVisualTree;
        ReferenceChoice = iReferenceChoice;
        FixtureRoots = iFixtureRoots;
      }
    }
    #region Constructor, destructor, Initiol functions
    /// <summary>
    /// nodeH is created here rather than in Init, so Dispose and LoadNew can reach it even before
    /// Init has run. Everything else is wired in Init.
    /// </summary>
    public TreeHandler(AsyncCMD iCMD) : base(iCMD)
    {
      nodeH = new NodeHandler(iCMD);
    }
    /// <summary>
    /// Must be called before LoadNew or ReloadTree. Each call adds another GeometrySelected
    /// subscription, and Dispose removes only one.
    /// </summary>
    public void Init(ModellingData iModelData, NeutralMethods iObM)
    {
      vHandler = iModelData.ScHandler;
      vLoader = iModelData.ScLoader;
      vNode = iModelData.ScNode;
      fb = iModelData.ModelFeedback;

      _methods = iObM;

      // The node handler gets the same model data and permission source, so both objects operate
      // on the same scene.
      nodeH.Init(iModelData, _methods);
      vHandler.GeometrySelected += VHandler_GeometrySelected;
    }
    /// <summary>
    /// Drops only the tree references. AllIDHistory, FreshIDChanges and the frames held by nodeH
    /// are not touched.
    /// </summary>
    private void Clear()
    {
      FullTree = null;
      VisualTree = null;
    }
    /// <summary>
    /// Frames are removed before Clear because RemoveAllFrames is given FullTree, which Clear sets
    /// to null.
    /// </summary>
    public void Dispose()
    {
      if (nodeH != null)
        nodeH.RemoveAllFrames(FullTree);
      if (vHandler != null)
        vHandler.GeometrySelected -= VHandler_GeometrySelected;

      Clear();
    }
    #endregion
    #region Reload
    #region Loading Trees
    /// <summary>
    /// Loads full tree. Does not set selected node & does not load measure data.
    /// </summary>
    private NodeTreeView LoadTree()
    {
      // Builds a new tree on every call. It sets no selection and restores no saved node data;
      // ReloadTree does that afterwards.
      switch (TreeMode)
      {
        case eTree.LinkJoint: { return LoadLinkJointTree(); }
        case eTree.Link: { return LoadLinkTree(); }
        case eTree.Mach: { return LoadMachineTree(); }
        case eTree.MachShort: { return LoadMachineShortTree(); }
        case eTree.LinkGeom: { return LoadLinkGeomTree(); }
        case eTree.JointGeom: { return LoadJointGeomTree(); }
        default: return null;
      }
    }
    /// <summary>
    /// Builds the tree from the loader's axis joints instead of the scene graph. Each joint becomes
    /// a node under its parent, the joint's next link becomes a node under the joint, and each STL
    /// geometry becomes a node under that link. Joints found below a link are attached to the joint
    /// node, not to the link node.
    /// </summary>
    private NodeTreeView LoadLinkJointTree()
    {
      // Root
      NodeView root = new NodeView()
      {
        CustomID = vHandler.RootNodeID,
        CustomName = "Machine",
        NType = eNodeType.MachineRoot
      };

      // Maps a joint's scene ID to the NodeView it must hang under. The root's own ID is
      // registered too.
      Dictionary<int, NodeView> rootDictionary = new Dictionary<int, NodeView>();
      rootDictionary.Add(root.CustomID, root);

      // Seeds the work list with joints whose previous link is the scene root. Each of them will
      // be attached directly under root.
      List<AXIS_JOINT_NET> joints = vLoader.GetAllAxisJoint().Where(x => x.PREV_LINK_ID == vHandler.RootNodeID).ToList();
      foreach (var joint in joints)
        rootDictionary.Add(joint.JOINT_SCENE_ID, root);

      // Keeps its value between iterations. Every joint put into the work list is also registered
      // in rootDictionary, so the lookup below finds the right parent.
      NodeView parent_joint = root;// load to this parent

      // The work list is first-in first-out: First plus Remove takes from the front, and AddRange
      // appends at the end. The tree is therefore filled breadth-first, level by level.
      while (joints.Count() > 0)
      {
        AXIS_JOINT_NET act_joint = joints.First();
        joints.Remove(act_joint);

        if (rootDictionary.ContainsKey(act_joint.JOINT_SCENE_ID))
        {
          parent_joint = rootDictionary[act_joint.JOINT_SCENE_ID];
        }

        string name = act_joint.JOINT_NAME;

        RIGID_BODY_NET_2 prev_link = vLoader.GetRigidBody(act_joint.PREV_LINK_ID);
        RIGID_BODY_NET_2 next_link = vLoader.GetRigidBody(act_joint.NEXT_LINK_ID);
        // Stays empty when the loader has no rigid body for that ID, which gives a TechnicalName
        // such as "-(ID1: ID2:)".
        string prevXmlID = "";
        string nextXmlID = "";
        if (prev_link != null) prevXmlID = prev_link.RB_xmlID;
        if (next_link != null) nextXmlID = next_link.RB_xmlID;

        NodeView joint_node = new NodeView(parent_joint)
        {
          TechnicalName = $"-(ID1:{prevXmlID} ID2:{nextXmlID})"
        };

        // Zero translation plus the three joint orientation values. RpyToAxis turns these into the
        // axis that is stored in JData.
        TransformCalc tc = new TransformCalc(0, 0, 0, act_joint.JOINT_ORIENTATION[0], act_joint.JOINT_ORIENTATION[1], act_joint.JOINT_ORIENTATION[2]);
        switch (act_joint.JOINT_TYPE)
        {
          case (AXIS_JOINT_TYPE_NET.Translational):
            {
              joint_node.NType = eNodeType.TranslationalJoint;

              joint_node.JData.SetOri(TransformCalc.RpyToAxis(tc));
              break;
            }
          case (AXIS_JOINT_TYPE_NET.Rotational):
            {
              joint_node.NType = eNodeType.RotationalJoint;

              joint_node.JData.SetOri(TransformCalc.RpyToAxis(tc));
              // Only the translation part w of the matrix built from the center point is kept as
              // the joint's local center.
              matH4 lc = TransformCalc.AbcToMatr(act_joint.JOINT_CENTER_POINT);
              joint_node.JData.SetLocalCenter(new double[]{lc.w.X, lc.w.Y, lc.w.Z });
              break;
            }
          case (AXIS_JOINT_TYPE_NET.Fixed):
            {
              joint_node.NType = eNodeType.FixedJoint;
              break;
            }
          case (AXIS_JOINT_TYPE_NET.RelativFixed):
            {
              joint_node.NType = eNodeType.RelativeFixedJoint;
              break;
            }
          // When the joint is not an AXIS_SUBTREE_NET, the cast yields null and the default
          // TechnicalName stays. Otherwise the working directory is cut from the front of the
          // path, so with working directory "D:\w\" the path "D:\w\sub\a.xml" shows as
          // "sub\a.xml".
          case (AXIS_JOINT_TYPE_NET.Subtree):
            {
              joint_node.NType = eNodeType.SubTreeJoint;
              try
              {
                AXIS_SUBTREE_NET subtree = act_joint as AXIS_SUBTREE_NET;
                if (subtree == null)
                  break;
                string newSubtreePath = subtree.SUBTREE_PATH;
                string working_dir = vHandler.WorkingDirectory;
                if (newSubtreePath.StartsWith(working_dir))
                  newSubtreePath = newSubtreePath.Remove(0, working_dir.Length);
                joint_node.TechnicalName = $" \"{newSubtreePath}\" -(ID1:{prevXmlID} ID2:{nextXmlID})";
              }
              catch { }
              break;
            }
        }

        joint_node.CustomID = act_joint.JOINT_SCENE_ID;
        joint_node.CustomName = name;

        // This is the same next link as next_link above. When it is missing, the joint node gets
        // no link or geometry children.
        RIGID_BODY_NET_2 sec_link = vLoader.GetRigidBody(act_joint.NEXT_LINK_ID);

        NodeView main_link_node = null;
        if (sec_link != null)
        {

          main_link_node = new NodeView(joint_node)
          {
            CustomID = sec_link.RB_sceneID,
            CustomName = sec_link.RB_Name,
            TechnicalName = $"-(ID=\"{sec_link.RB_xmlID}\")"
          };

          // Only Link bodies are checked against fixture names. A name recognised by
          // FixtureHandler marks the node as a fixture root whether or not it has geometry. Body
          // types not listed here keep the NodeView's default NType.
          switch (sec_link.RB_Type)
          {
            case (RIGID_BODY_TYPE.Link):
              {
                if (sec_link.RB_STLGeoms != null && sec_link.RB_STLGeoms.Count() > 0)
                {
                  main_link_node.NType = eNodeType.RigidBodyLink;
                  if (FixtureHandler.GetFixtureTypeByName(main_link_node.CustomName) != eFixtureType.Unknown)
                  {
                    main_link_node.IsRootLinkNode = true;
                    main_link_node.IsFixtureElem = true;
                  }
                }
                else
                {
                  main_link_node.NType = eNodeType.RigidBodyLinkNoSTL;
                  if (FixtureHandler.GetFixtureTypeByName(main_link_node.CustomName) != eFixtureType.Unknown)
                  {
                    main_link_node.IsRootLinkNode = true;
                    main_link_node.IsFixtureElem = true;
                  }
                }
                break;
              }
            case (RIGID_BODY_TYPE.ToolBase):
              {
                main_link_node.NType = eNodeType.Tool;
                break;
              }
            case (RIGID_BODY_TYPE.StockBase):
              {
                main_link_node.NType = eNodeType.Stock;
                break;
              }
          }

          // Adds one child per STL entry, named by the file-name part of its path, so
          // "parts/base.stl" becomes "base.stl".
          if (sec_link.RB_STLGeoms != null)
          {
            for (int i = 0; i < sec_link.RB_STLGeoms.Length; i++)
            {
              NodeView geom_node = new NodeView(main_link_node)
              {
                CustomID = sec_link.RB_STLGeoms[i].STL_Shape_ID,
                NType = eNodeType.STLGeometry,
              };
              string path = sec_link.RB_STLGeoms[i].STL_Path;
              System.IO.FileInfo fi = new System.IO.FileInfo(path);
              geom_node.CustomName = fi.Name;
            }
          }
        }

        // Finds the joints that start at this joint's next link. They go to the end of the work
        // list and are mapped to joint_node, so they become children of this joint. Dictionary.Add
        // throws if a joint ID is registered twice, and ReloadTree then returns null.
        List<AXIS_JOINT_NET> lower_joints = vLoader.GetAllAxisJoint().Where(x => x.PREV_LINK_ID == act_joint.NEXT_LINK_ID).ToList();
        joints.AddRange(lower_joints);
        foreach (var joint in lower_joints)
          rootDictionary.Add(joint.JOINT_SCENE_ID, joint_node);
      }

      return new NodeTreeView(new List<NodeView>() { root });
    }
    /// <summary>
    /// Walks the scene graph breadth-first from the root. Only link, tool and stock nodes get a
    /// NodeView. Other node types are skipped, but their children are still queued, so they attach
    /// to the nearest ancestor that has a NodeView.
    /// </summary>
    private NodeTreeView LoadLinkTree()
    {
      Queue<int> rigid_queue = new Queue<int>();
      // Root
      NodeView root = new NodeView()
      {
        CustomID = vHandler.RootNodeID,
        CustomName = "Machine",
        NType = eNodeType.MachineRoot
      };

      // A negative root ID gives no tree, and ReloadTree then gets null.
      if (root.CustomID < 0) return null;

      // tvorba root pro spojenou tridu + pro muj slovnik
      foreach (int id in vHandler.GetChildrenNodeIDs(root.CustomID))
      {
        rigid_queue.Enqueue(id); // zarazeni podriznych IDcek do rigid queue
      }

      Dictionary<int, NodeView> rootDictionary = new Dictionary<int, NodeView>();
      rootDictionary.Add(root.CustomID, root);
      #region While
      while (rigid_queue.Count > 0)
      {
        int act_rigid = rigid_queue.Dequeue();
        int parent_id = vHandler.GetParentNodeID(act_rigid);
        // Climbs scene parents until it reaches one that already has a NodeView. Because of the
        // breadth-first order, ancestors are handled before their descendants.
        while (!rootDictionary.ContainsKey(parent_id))
        {
          parent_id = vHandler.GetParentNodeID(parent_id);
        }
        NodeView parent_node = rootDictionary[parent_id];
        // Shape nodes are dropped, and because continue skips the enqueue at the end, nothing
        // below a shape is visited.
        if (vHandler.GetNodeType(act_rigid) == NodeTypeNET.ntShape)
        {
          continue;
        }
        #region Switch
        switch (vHandler.GetTrNodeType(act_rigid))
        {
          // pokud je to rigid ...
          #region Rigid
          case (TrNodeTypeNet.trLinkTrafoType): // TR_NODE_TYPE.TR_NODE_RIGID
            {
              // pridej node do "stromu"
              NodeView child_node = new NodeView(parent_node)
              {
                CustomID = act_rigid,
                CustomName = vHandler.GetNodeName(act_rigid),
                TechnicalName = $"-(ID=\"{act_rigid}\")"
              };
              // The scene decides whether a link carries geometry, which selects between the two
              // link node types.
              if (vHandler.LinkNodeContainsGeomQ(act_rigid))
                child_node.NType = eNodeType.RigidBodyLink;
              else
                child_node.NType = eNodeType.RigidBodyLinkNoSTL;
              rootDictionary.Add(child_node.CustomID, child_node);
              break;
            }
          #endregion
          case (TrNodeTypeNet.trToolTrafoType): // TR_NODE_TYPE.TR_NODE_TOOL
            {
              NodeView child_node = new NodeView(parent_node)
              {
                CustomID = act_rigid,
                CustomName = vHandler.GetNodeName(act_rigid),
                TechnicalName = $"-(ID=\"{act_rigid}\")",
                NType = eNodeType.Tool,
              };
              rootDictionary.Add(child_node.CustomID, child_node);
              break;
            }
          case (TrNodeTypeNet.trStockType): // TR_NODE_TYPE.TR_NODE_STOCK
            {
              NodeView child_node = new NodeView(parent_node)
              {
                CustomID = act_rigid,
                CustomName = vHandler.GetNodeName(act_rigid),
                TechnicalName = $"-(ID=\"{act_rigid}\")",
                NType = eNodeType.Stock,
              };
              rootDictionary.Add(child_node.CustomID, child_node);
              break;
            }
        }
        #endregion
        // pridam vse deti do QUeue
        foreach (int id in vHandler.GetChildrenNodeIDs(act_rigid))
        {
          rigid_queue.Enqueue(id); // zarazeni podriznych IDcek do rigid queue
        }
      }
      #endregion

      return new NodeTreeView(new List<NodeView>() { root });
    }
    /// <summary>
    /// Same breadth-first walk as LoadLinkTree, but rotational and translational joint transforms
    /// also become nodes. For these, TechnicalName shows the parent and child link node IDs
    /// reported by vHandler.
    /// </summary>
    private NodeTreeView LoadMachineTree()
    {
      Queue<int> rigid_queue = new Queue<int>();
      // Root
      NodeView root = new NodeView()
      {
        CustomID = vHandler.RootNodeID,
        CustomName = "Machine",
        NType = eNodeType.MachineRoot
      };

      if (root.CustomID < 0) return null;

      // tvorba root pro spojenou tridu + pro muj slovnik
      foreach (int id in vHandler.GetChildrenNodeIDs(root.CustomID))
      {
        rigid_queue.Enqueue(id); // zarazeni podriznych IDcek do rigid queue
      }

      Dictionary<int, NodeView> rootDictionary = new Dictionary<int, NodeView>();
      rootDictionary.Add(root.CustomID, root);
      #region While
      while (rigid_queue.Count > 0)
      {
        int act_rigid = rigid_queue.Dequeue();
        int parent_id = vHandler.GetParentNodeID(act_rigid);
        while (!rootDictionary.ContainsKey(parent_id))
        {
          parent_id = vHandler.GetParentNodeID(parent_id);
        }
        NodeView parent_node = rootDictionary[parent_id];
        if (vHandler.GetNodeType(act_rigid) == NodeTypeNET.ntShape)
        {
          continue;
        }
        #region Switch
        switch (vHandler.GetTrNodeType(act_rigid))
        {
          case (TrNodeTypeNet.trLinkTrafoType): // TR_NODE_TYPE.TR_NODE_RIGID
            {
              NodeView child_node = new NodeView(parent_node)
              {
                CustomID = act_rigid,
                CustomName = vHandler.GetNodeName(act_rigid),
                TechnicalName = $"-(ID=\"{act_rigid}\")"
              };
              if (vHandler.LinkNodeContainsGeomQ(act_rigid))
                child_node.NType = eNodeType.RigidBodyLink;
              else
                child_node.NType = eNodeType.RigidBodyLinkNoSTL;
              rootDictionary.Add(child_node.CustomID, child_node);
              break;
            }
          case (TrNodeTypeNet.trJointTrafoTypeR): // TR_NODE_TYPE.TR_NODE_REV
            {
              NodeView child_node = new NodeView(parent_node)
              {
                CustomID = act_rigid,
                CustomName = vHandler.GetNodeName(act_rigid),
                TechnicalName = $"-(ID1:{vHandler.GetParentLinkNode(act_rigid)} ID2:{vHandler.GetChildLinkNode(act_rigid)})",
                NType = eNodeType.RotationalJoint
              };
              rootDictionary.Add(child_node.CustomID, child_node);
              break;
            }
          case (TrNodeTypeNet.trJointTrafoTypeT): // TR_NODE_TYPE.TR_NODE_PRI
            {
              NodeView child_node = new NodeView(parent_node)
              {
                CustomID = act_rigid,
                CustomName = vHandler.GetNodeName(act_rigid),
                TechnicalName = $"-(ID1:{vHandler.GetParentLinkNode(act_rigid)} ID2:{vHandler.GetChildLinkNode(act_rigid)})",
                NType = eNodeType.TranslationalJoint
              };
              rootDictionary.Add(child_node.CustomID, child_node);
              break;
            }
          case (TrNodeTypeNet.trToolTrafoType): // TR_NODE_TYPE.TR_NODE_TOOL
            {
              NodeView child_node = new NodeView(parent_node)
              {
                CustomID = act_rigid,
                CustomName = vHandler.GetNodeName(act_rigid),
                TechnicalName = $"-(ID=\"{act_rigid}\")",
                NType = eNodeType.Tool,
              };
              rootDictionary.Add(child_node.CustomID, child_node);
              break;
            }
          case (TrNodeTypeNet.trStockType): // TR_NODE_TYPE.TR_NODE_STOCK
            {
              NodeView child_node = new NodeView(parent_node)
              {
                CustomID = act_rigid,
                CustomName = vHandler.GetNodeName(act_rigid),
                TechnicalName = $"-(ID=\"{act_rigid}\")",
                NType = eNodeType.Stock,
              };
              rootDictionary.Add(child_node.CustomID, child_node);
              break;
            }
          // Placement transforms get no NodeView, so their children attach to the nearest ancestor
          // that has one.
          case (TrNodeTypeNet.trJointPlacementType): // TR_NODE_TYPE.TR_NODE_TRR
            {
              break;// no machine    
            }
        }
        #endregion
        // pridam vse deti do QUeue
        foreach (int id in vHandler.GetChildrenNodeIDs(act_rigid))
        {
          rigid_queue.Enqueue(id); // zarazeni podriznych IDcek do rigid queue
        }
      }
      #endregion

      return new NodeTreeView(new List<NodeView>() { root });
    }
    /// <summary>
    /// Same as LoadMachineTree except that links without geometry get no node. Their descendants
    /// therefore attach to the nearest shown ancestor, such as a joint.
    /// </summary>
    private NodeTreeView LoadMachineShortTree()
    {
      Queue<int> rigid_queue = new Queue<int>();
      // Root
      NodeView root = new NodeView()
      {
        CustomID = vHandler.RootNodeID,
        CustomName = "Machine",
        NType = eNodeType.MachineRoot
      };

      if (root.CustomID < 0) return null;

      // tvorba root pro spojenou tridu + pro muj slovnik
      foreach (int id in vHandler.GetChildrenNodeIDs(root.CustomID))
      {
        rigid_queue.Enqueue(id); // zarazeni podriznych IDcek do rigid queue
      }

      Dictionary<int, NodeView> rootDictionary = new Dictionary<int, NodeView>();
      rootDictionary.Add(root.CustomID, root);
      #region while
      while (rigid_queue.Count > 0)
      {
        int act_rigid = rigid_queue.Dequeue();
        int parent_id = vHandler.GetParentNodeID(act_rigid);
        while (!rootDictionary.ContainsKey(parent_id))
        {
          parent_id = vHandler.GetParentNodeID(parent_id);
        }

        NodeView parent_node = rootDictionary[parent_id];
        if (vHandler.GetNodeType(act_rigid) == NodeTypeNET.ntShape)
        {
          continue;
        }
        #region Switch
        switch (vHandler.GetTrNodeType(act_rigid))
        {
          case (TrNodeTypeNet.trLinkTrafoType): // TR_NODE_TYPE.TR_NODE_RIGID
            {
              // pokud neobsahuje geometrii, nevykreslovat
              if (vHandler.LinkNodeContainsGeomQ(act_rigid))
              {
                // Only links that pass the geometry check are registered in rootDictionary, which
                // is what lets the parent climb above skip the others.
                NodeView child_node = new NodeView(parent_node)
                {
                  CustomID = act_rigid,
                  CustomName = vHandler.GetNodeName(act_rigid),
                  TechnicalName = $"-(ID=\"{act_rigid}\")",
                  NType = eNodeType.RigidBodyLink
                };
                rootDictionary.Add(child_node.CustomID, child_node);
              }
              break;
            }
          case (TrNodeTypeNet.trJointTrafoTypeR): // TR_NODE_TYPE.TR_NODE_REV
            {
              NodeView child_node = new NodeView(parent_node)
              {
                CustomID = act_rigid,
                CustomName = vHandler.GetNodeName(act_rigid),
                TechnicalName = $"-(ID1:{vHandler.GetParentLinkNode(act_rigid)} ID2:{vHandler.GetChildLinkNode(act_rigid)})",
                NType = eNodeType.RotationalJoint
              };
              rootDictionary.Add(child_node.CustomID, child_node);
              break;
            }
          case (TrNodeTypeNet.trJointTrafoTypeT): // TR_NODE_TYPE.TR_NODE_PRI
            {
              NodeView child_node = new NodeView(parent_node)
              {
                CustomID = act_rigid,
                CustomName = vHandler.GetNodeName(act_rigid),
                TechnicalName = $"-(ID1:{vHandler.GetParentLinkNode(act_rigid)} ID2:{vHandler.GetChildLinkNode(act_rigid)})",
                NType = eNodeType.TranslationalJoint
              };
              rootDictionary.Add(child_node.CustomID, child_node);
              break;
            }
          case (TrNodeTypeNet.trToolTrafoType): // TR_NODE_TYPE.TR_NODE_TOOL
            {
              NodeView child_node = new NodeView(parent_node)
              {
                CustomID = act_rigid,
                CustomName = vHandler.GetNodeName(act_rigid),
                TechnicalName = $"-(ID=\"{act_rigid}\")",
                NType = eNodeType.Tool,
              };
              rootDictionary.Add(child_node.CustomID, child_node);
              break;
            }
          case (TrNodeTypeNet.trStockType): // TR_NODE_TYPE.TR_NODE_STOCK
            {
              NodeView child_node = new NodeView(parent_node)
              {
                CustomID = act_rigid,
                CustomName = vHandler.GetNodeName(act_rigid),
                TechnicalName = $"-(ID=\"{act_rigid}\")",
                NType = eNodeType.Stock,
              };
              rootDictionary.Add(child_node.CustomID, child_node);
              break;
            }
          case (TrNodeTypeNet.trJointPlacementType): // TR_NODE_TYPE.TR_NODE_TRR
            {
              break;// no machine    
            }
        }
        #endregion
        // pridam vse deti do QUeue
        foreach (int id in vHandler.GetChildrenNodeIDs(act_rigid))
        {
          rigid_queue.Enqueue(id); // zarazeni podriznych IDcek do rigid queue
        }
      }
      #endregion
      return new NodeTreeView(new List<NodeView>() { root });
    }
    /// <summary>
    /// Same walk and node types as LoadLinkTree, with STL geometry nodes added under each link,
    /// tool or stock node that reports geometry.
    /// </summary>
    private NodeTreeView LoadLinkGeomTree()
    {
      Queue<int> rigid_queue = new Queue<int>();
      // Root
      NodeView root = new NodeView()
      {
        CustomID = vHandler.RootNodeID,
        CustomName = "Machine",
        NType = eNodeType.MachineRoot
      };

      if (root.CustomID < 0) return null;

      // tvorba root pro spojenou tridu + pro muj slovnik
      foreach (int id in vHandler.GetChildrenNodeIDs(root.CustomID))
      {
        rigid_queue.Enqueue(id); // zarazeni podriznych IDcek do rigid queue
      }
      Dictionary<int, NodeView> rootDictionary = new Dictionary<int, NodeView>();
      rootDictionary.Add(root.CustomID, root);
      #region While
      while (rigid_queue.Count > 0)
      {
        int act_rigid = rigid_queue.Dequeue();
        int parent_id = vHandler.GetParentNodeID(act_rigid);
        while (!rootDictionary.ContainsKey(parent_id))
        {
          parent_id = vHandler.GetParentNodeID(parent_id);
        }
        NodeView parent_node = rootDictionary[parent_id];
        if (vHandler.GetNodeType(act_rigid) == NodeTypeNET.ntShape)
        {
          continue;
        }
        #region Switch
        TrNodeTypeNet tns = vHandler.GetTrNodeType(act_rigid);
        // Stays as a NodeView with no parent when the node type matches none of the cases, so
        // geometry nodes created for it are not reachable from root.
        NodeView child_node = new NodeView();
        switch (tns)
        {
          // pokud je to rigid ...
          #region Rigid
          case (TrNodeTypeNet.trLinkTrafoType):
            {
              child_node = new NodeView(parent_node)
              {
                CustomID = act_rigid,
                CustomName = vHandler.GetNodeName(act_rigid),
                TechnicalName = $"-(ID=\"{act_rigid}\")"
              };
              if (vHandler.LinkNodeContainsGeomQ(act_rigid))
                child_node.NType = eNodeType.RigidBodyLink;
              else
                child_node.NType = eNodeType.RigidBodyLinkNoSTL;
              rootDictionary.Add(child_node.CustomID, child_node);
              break;
            }
          #endregion
          #region Tool
          case (TrNodeTypeNet.trToolTrafoType):
            {
              child_node = new NodeView(parent_node)
              {
                CustomID = act_rigid,
                CustomName = vHandler.GetNodeName(act_rigid),
                TechnicalName = $"-(ID=\"{act_rigid}\")",
                NType = eNodeType.Tool,
              };
              rootDictionary.Add(child_node.CustomID, child_node);
              break;
            }
          #endregion
          #region Stock
          case (TrNodeTypeNet.trStockType):
            {
              child_node = new NodeView(parent_node)
              {
                CustomID = act_rigid,
                CustomName = vHandler.GetNodeName(act_rigid),
                TechnicalName = $"-(ID=\"{act_rigid}\")",
                NType = eNodeType.Stock,
              };
              rootDictionary.Add(child_node.CustomID, child_node);
              break;
            }
            #endregion
        }
        #endregion
        // Geometry is added only when the loader has a rigid body for this scene ID and the scene
        // reports geometry for it.
        RIGID_BODY_NET_2 act_rigid_node = vLoader.GetRigidBody(act_rigid);
        if (act_rigid_node != null)
        {
          if (vHandler.LinkNodeContainsGeomQ(act_rigid))
          {
            for (int i = 0; i < act_rigid_node.RB_STLGeoms.Length; i++)
            {
              NodeView geom_node = new NodeView(child_node)
              {
                CustomID = act_rigid_node.RB_STLGeoms[i].STL_Shape_ID,
                NType = eNodeType.STLGeometry
              };
              string path = act_rigid_node.RB_STLGeoms[i].STL_Path;
              System.IO.FileInfo fi = new System.IO.FileInfo(path);
              geom_node.CustomName = fi.Name;
            }
          }
        }


        // pridam vse deti do QUeue
        foreach (int id in vHandler.GetChildrenNodeIDs(act_rigid))
        {
          rigid_queue.Enqueue(id); // zarazeni podriznych IDcek do rigid queue
        }

      }
      #endregion
      return new NodeTreeView(new List<NodeView>() { root });
    }
    /// <summary>
    /// Builds a tree centred on joints, whose shape depends on the next link's type. For tool and
    /// stock bodies, the link node goes under the parent and the joint node, which has no parent,
    /// is attached to it through SetComplexNode. For any other body, the joint node goes under the
    /// parent, the link node below it is hidden and attached to the joint, and the STL geometry
    /// hangs directly under the joint.
    /// </summary>
    private NodeTreeView LoadJointGeomTree()
    {
      // Root
      NodeView root = new NodeView()
      {
        CustomID = vHandler.RootNodeID,
        CustomName = "Machine",
        NType = eNodeType.MachineRoot
      };

      Dictionary<int, NodeView> rootDictionary = new Dictionary<int, NodeView>();
      rootDictionary.Add(root.CustomID, root);

      List<AXIS_JOINT_NET> joints = vLoader.GetAllAxisJoint().Where(x => x.PREV_LINK_ID == vHandler.RootNodeID).ToList();
      foreach (var joint in joints)
        rootDictionary.Add(joint.JOINT_SCENE_ID, root);

      NodeView parent_joint = root;// load to this parent
      while (joints.Count() > 0)
      {
        AXIS_JOINT_NET act_joint = joints.First();
        joints.Remove(act_joint);
        if (rootDictionary.ContainsKey(act_joint.JOINT_SCENE_ID))
        {
          parent_joint = rootDictionary[act_joint.JOINT_SCENE_ID];
        }

        RIGID_BODY_NET_2 sec_link = vLoader.GetRigidBody(act_joint.NEXT_LINK_ID);
        // True only when the next link is a tool base or stock base, which selects the link-first
        // layout below.
        bool vise_versa = false;
        if (sec_link != null && (sec_link.RB_Type == RIGID_BODY_TYPE.ToolBase || sec_link.RB_Type == RIGID_BODY_TYPE.StockBase))
          vise_versa = true;

        NodeView main_joint_node = new NodeView(), main_link_node = new NodeView();
        if (vise_versa)
        {
          // tool joint link
          main_joint_node = new NodeView()
          {
            TechnicalName = $"-(ID1:{act_joint.PREV_LINK_ID} ID2:{act_joint.NEXT_LINK_ID})"
          };
          SetJointNode(act_joint, main_joint_node);

          if (sec_link != null)
          {
            // The link node is placed directly under parent_joint, so in this case the tree shows
            // the link and not the joint.
            main_link_node = new NodeView(parent_joint)
            {
              CustomID = sec_link.RB_sceneID,
              CustomName = sec_link.RB_Name,
              TechnicalName = $"-(ID=\"{sec_link.RB_xmlID}\")"
            };
            SetRBNode(sec_link, main_link_node);
            main_link_node.SetComplexNode(main_joint_node);
          }
        }
        else
        {
          // link joint link
          main_joint_node = new NodeView(parent_joint)
          {
            TechnicalName = $"-(ID1:{act_joint.PREV_LINK_ID} ID2:{act_joint.NEXT_LINK_ID})"
          };
          SetJointNode(act_joint, main_joint_node);

          if (sec_link != null)
          {
            main_link_node = new NodeView(main_joint_node)
            {
              CustomID = sec_link.RB_sceneID,
              CustomName = sec_link.RB_Name,
              TechnicalName = $"-(ID=\"{sec_link.RB_xmlID}\")"
            };
            SetRBNode(sec_link, main_link_node);
            // The link node stays in the tree but is hidden. It is reached as the joint's complex
            // node, and its geometry is placed under the joint instead.
            main_link_node.IsVisible = false;

            main_joint_node.SetComplexNode(main_link_node);

            if (sec_link.RB_STLGeoms != null)
            {
              for (int i = 0; i < sec_link.RB_STLGeoms.Length; i++)
              {
                NodeView geom_node = new NodeView(main_joint_node)
                {
                  CustomID = sec_link.RB_STLGeoms[i].STL_Shape_ID,
                  NType = eNodeType.STLGeometry
                };
                string path = sec_link.RB_STLGeoms[i].STL_Path;
                System.IO.FileInfo fi = new System.IO.FileInfo(path);
                geom_node.CustomName = fi.Name;
              }
            }
          }
        }

        // Lower joints are mapped to main_joint_node. In the tool or stock case, that node has no
        // parent in the tree.
        List<AXIS_JOINT_NET> lower_joints = vLoader.GetAllAxisJoint().Where(x => x.PREV_LINK_ID == act_joint.NEXT_LINK_ID).ToList();
        joints.AddRange(lower_joints);
        foreach (var joint in lower_joints)
          rootDictionary.Add(joint.JOINT_SCENE_ID, main_joint_node);
      }

      return new NodeTreeView(new List<NodeView>() { root });
    }
    #endregion
    #region Visual Tree
    /// <summary>
    /// Returns the full tree instance itself when the visual root is the scene root or the
    /// permission level is at least MachEditor. Otherwise it builds a restricted tree whose roots
    /// are the tool nodes, then the referencer (the parent link of the visual root) and the
    /// machinist node. It returns null when the ID is unknown or either node is missing.
    /// </summary>
    private NodeTreeView LoadVisualTree(NodeTreeView fullTreeV, int visualTreeRootID)
    {
      if (fullTreeV == null)
        return null;
      // If current permissionlevel allows to change everything
      // in tree or if VTreeRoot is equal TreeRoot, return full tree.
      if (visualTreeRootID == vHandler.RootNodeID || _methods.pGetPermissionLevel() >= TreeEditorInterface.ePermission.MachEditor)
        return fullTreeV;
      

      // Else: Machinist mode
      if (!vHandler.AllNodeID.Contains(visualTreeRootID))
        return null;

      // Both nodes are looked up in the full tree, so the flags set below also change the full
      // tree's nodes.
      NodeView machinist = NodeHandler.GetNodeByID(fullTreeV, visualTreeRootID);
      NodeView referencer = NodeHandler.GetNodeByID(fullTreeV, vHandler.GetParentLinkNode(visualTreeRootID));

      if (machinist != null && referencer != null)
      {
        machinist.IsReadOnly = true;
        referencer.IsReadOnly = true;
        // The first child of the machinist node is marked as a root link node, which GetLists uses
        // when collecting fixture roots.
        if (machinist.Children.Count > 0 && machinist.Children[0] != null)
          machinist.Children[0].IsRootLinkNode = true;
        // The referencer is shown without any children.
        foreach (NodeView nodeV in referencer.Children)
          nodeV.IsVisible = false;

        NodeTreeView visTreeV = new NodeTreeView(new List<NodeView>() { referencer, machinist });
        // Tool nodes are put in front of the two roots unless the restricted tree already contains
        // a tool node.
        AddToolNodeToVisualTree(fullTreeV, visTreeV);
        return visTreeV;
      }
      else
        return null;
    }
    #endregion

    #region Iniciate loading
    /// <summary>
    /// Loads full tree and sets visual tree. Reloads precalculated values if it is possible.
    /// </summary>
    public NodeTreeSource LoadNew(string iVisualTreeRootPath)
    {
      NewModelLoad = !OpenAfterSaveAs;

      if (nodeH != null)
      {
        nodeH.RemoveAllFrames(FullTree);
        if (OpenAfterSaveAs) nodeH.RecreateTempNodes(FullTree);
      }
      OpenAfterSaveAs = false;

      DeclareVisualTreeRoot(iVisualTreeRootPath);
      return ReloadTree();
    }
    /// <summary>
    /// Loads full tree and sets visual tree. Reloads precalculated values if it is possible.
    /// Uses NewModelLoad switch.
    /// </summary>
    public NodeTreeSource ReloadTree()
    {
      try
      {
        if (NewModelLoad)
        {
          Clear();
          AllIDHistory.Clear();
          FullTree = LoadTree();
          RefreshJointData();
          // temporary nodes will never be saved; are always newly generated
        }
        else
        {
          SortedList<int, SavedNodeData> nodeData = new SortedList<int, SavedNodeData>();

          // The snapshot must be taken before Clear sets FullTree to null.
          SaveNodeData(FullTree, ref nodeData);

          Clear();
          FullTree = LoadTree();
          LoadNodeData(FullTree, nodeData);
        }

        VisualTree = LoadVisualTree(FullTree, VisualRootNodeID);
        // Must follow the rebuild, because it reads the scene's current node IDs.
        RegisterIDChanges();

        List<NodeView> referenceChoice = new List<NodeView>();
        List<NodeView> fixtureNodes = new List<NodeView>();
        GetLists(VisualTree, ref referenceChoice, ref fixtureNodes);

        NewModelLoad = false;

        // The selection is applied to the visual tree, so an ID outside the machinist view cannot
        // be selected there.
        if (SelectNodeOnReload > -2 && nodeH != null)
        {
          nodeH.SetSelectedNode(VisualTree, SelectNodeOnReload);
          SelectNodeOnReload = -2;
        }

        return new NodeTreeSource(FullTree, VisualTree, referenceChoice, fixtureNodes);
      }
      catch (Exception ex)
      {
        string msg = ex.Message;
        return null;
      }
    }
    /// <summary>
    /// Public so callers can rebuild joint frames on the current FullTree without a full reload.
    /// </summary>
    public void RefreshJointData()
    {
      if (nodeH != null)
        nodeH.CreateJointFrames(FullTree);
    }
    #endregion
    /// <summary>
    /// Does not save current measure data. Does not set selected node.
    /// </summary>
    public NodeTreeView GetVisualTree(bool iWithMeasData = false)
    {
      NodeTreeView tree = LoadTree();
      if (!vHandler.AllNodeID.Contains(VisualRootNodeID) || VisualRootNodeID == vHandler.RootNodeID || _methods.pGetPermissionLevel() >= TreeEditorInterface.ePermission.MachEditor)
      {
      }
      else
        tree = LoadVisualTree(tree, VisualRootNodeID);
      if (iWithMeasData)
        LoadNodeData(tree, GetAllNodeData());
      return tree;
    }
    /// <summary>
    /// Searches FullTree only, so it returns null before the first successful load.
    /// </summary>
    public NodeView GetNodeByID(int iID)
    {
      return NodeHandler.GetNodeByID(FullTree, iID);
    }
    #endregion
    #region Reload tools
    /// <summary>
    /// Calls ReloadTree first, which replaces FullTree and VisualTree and uses up any pending
    /// SelectNodeOnReload, then takes a snapshot of every node keyed by CustomID.
    /// </summary>
    public SortedList<int, SavedNodeData> GetAllNodeData()
    {
      ReloadTree();

      SortedList<int, SavedNodeData> nodeData = new SortedList<int, SavedNodeData>();
      SaveNodeData(FullTree, ref nodeData);
      return nodeData;
    }

    /// <summary>
    /// IDs of zero or less give -1. A current ID returns itself. An older ID returns the key of the
    /// history that contains it; for example, after 5 was renumbered to 12, the history keyed 12
    /// holds [12, 5], so 5 resolves to 12. An ID found in no history gives -1. The search is linear
    /// over all histories.
    /// </summary>
    public int GetCurrentID(int iPreviousID)
    {
      if (iPreviousID > 0)
      {
        if (AllIDHistory.ContainsKey(iPreviousID))
          return iPreviousID;
        for (int i = 0; i < AllIDHistory.Count; i++)
        {
          if (AllIDHistory.Values[i].Contains(iPreviousID))
            return AllIDHistory.Keys[i];
        }
      }
      return -1;
    }
    /// <summary>
    /// Node lookup that accepts either a current ID or an earlier one. It returns null when the ID
    /// cannot be resolved.
    /// </summary>
    public NodeView GetNodeByAnyID(int iPreviousID)
    {
      int newID = GetCurrentID(iPreviousID);
      if (newID > 0) return GetNodeByID(newID);
      else return null;
    }
    /// <summary>
    /// Pre-order depth-first walk. Root nodes are tested as well, and each matching node is added
    /// once for each time it appears in the tree.
    /// </summary>
    private void GetLists(NodeTreeView treeV, ref List<NodeView> rRefList, ref List<NodeView> rFixtRootList)
    {
      if (treeV == null)
        return;
      for (int index = 0; index < treeV.RootNodes.Count; index++)
      {
        NodeView nodeV = treeV.RootNodes[index];
        if (nodeV != null)
        {
          if (nodeV.NType == eNodeType.RigidBodyLink || nodeV.NType == eNodeType.Tool)
            rRefList.Add(nodeV);
          if (nodeV.IsRootLinkNode && nodeV.IsFixtureElem)
            rFixtRootList.Add(nodeV);
          LoadLists(nodeV, ref rRefList, ref rFixtRootList);
        }
      }
    }
    /// <summary>
    /// Recursive part of GetLists. It adds matching children, then descends into each of them in
    /// order.
    /// </summary>
    private void LoadLists(NodeView nodeV, ref List<NodeView> rRefList, ref List<NodeView> rFixtRootList)
    {
      for (int i = 0; i < nodeV.Children.Count; i++)
      {
        NodeView newSubNode = nodeV.Children[i];
        if (newSubNode != null)
        {
          if (newSubNode.NType == eNodeType.RigidBodyLink || newSubNode.NType == eNodeType.Tool)
            rRefList.Add(newSubNode);
          if (newSubNode.IsRootLinkNode && newSubNode.IsFixtureElem)
            rFixtRootList.Add(newSubNode);
          LoadLists(newSubNode, ref rRefList, ref rFixtRootList);
        }
      }
    }
    /// <summary>
    /// SortedList.Add throws ArgumentException when two nodes share a CustomID, so node IDs must be
    /// unique within the tree being saved.
    /// </summary>
    private void SaveNodeData(NodeTreeView treeV, ref SortedList<int, SavedNodeData> saveToList)
    {
      if (treeV != null)
      {
        for (int index = 0; index < treeV.RootNodes.Count; index++)
        {
          NodeView nodeV = treeV.RootNodes[index];
          if (nodeV != null)
          {
            saveToList.Add(nodeV.CustomID, (SavedNodeData)nodeV);
            SaveNodeData(nodeV, ref saveToList);
          }
        }
      }
    }
    /// <summary>
    /// Recursive part of the save, in the same pre-order as GetLists.
    /// </summary>
    private void SaveNodeData(NodeView nodeV, ref SortedList<int, SavedNodeData> saveToList)
    {
      for (int i = 0; i < nodeV.Children.Count; i++)
      {
        NodeView newSubNode = nodeV.Children[i];
        if (newSubNode != null)
        {
          saveToList.Add(newSubNode.CustomID, (SavedNodeData)newSubNode);
          SaveNodeData(newSubNode, ref saveToList);
        }
      }
    }
    /// <summary>
    /// Nodes with no saved entry, such as nodes that are new in the scene, keep the state they were
    /// built with.
    /// </summary>
    private void LoadNodeData(NodeTreeView treeV, SortedList<int, SavedNodeData> iSavedData)
    {
      if (treeV != null)
      {
        for (int index = 0; index < treeV.RootNodes.Count; index++)
        {
          NodeView nodeV = treeV.RootNodes[index];
          if (nodeV != null)
          {
            if (iSavedData.ContainsKey(nodeV.CustomID))
              iSavedData[nodeV.CustomID].LoadDataTo(nodeV);
            LoadNodeData(nodeV, iSavedData);
          }
        }
      }
    }
    private void LoadNodeData(NodeView nodeV, SortedList<int, SavedNodeData> iSavedData)
    {
      for (int i = 0; i < nodeV.Children.Count; i++)
      {
        NodeView newSubNode = nodeV.Children[i];
        if (newSubNode != null)
        {
          if (iSavedData.ContainsKey(newSubNode.CustomID))
            iSavedData[newSubNode.CustomID].LoadDataTo(newSubNode);
          LoadNodeData(newSubNode, iSavedData);
        }
      }
    }
    #endregion
    /// <summary>
    /// Passes a selection made in the tree UI on to the node handler.
    /// </summary>
    public void SelectedNodeChanged(NodeView iSelected)
    {
      if (nodeH != null)
        nodeH.SelectNode(iSelected);
    }
    /// <summary>
    /// Maps a selection made in the 3D view onto VisualTree. Events that are not SelectEventArgs,
    /// and negative selection indices, are ignored.
    /// </summary>
    private void VHandler_GeometrySelected(object sender, EventArgs e)
    {
      var sea = e as SelectEventArgs;
      if (sea == null)
        return;
      if (sea.SelectionIndex < 0)
        return;

      nodeH.SetSelectedNode(VisualTree, sea.SelectionIndex);
    }
    /// <summary>
    /// A change equal to a default-constructed matH4 is ignored. Subtree joints update their
    /// subtree measure point, and every other ID updates its measured value. Both updates work on
    /// FullTree.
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
    /// Asks the node handler to resize the temporary nodes attached to FullTree.
    /// </summary>
    public void ResizeTemporaryNodes()
    {
      if (nodeH != null)
        nodeH.ResizeTempNodes(FullTree);
    }
    /// <summary>
    /// Does not reload. The caller must call ReloadTree or LoadNew for the new layout to appear.
    /// </summary>
    public void ChangeTreeMode(eTree iMode)
    {
      if (iMode != eTree.Undefined)
        TreeMode = iMode;
    }
    /// <summary>
    /// Key is previous ID. Value is new ID.
    /// </summary>
    public void TreeRecovered(SortedList<int, int> iIDChanges)
    {
      FreshIDChanges = iIDChanges;
      RegisterIDChanges();
    }

    /// <summary>
    /// Walks ToolNodeID backwards and inserts each node at index 0, so the tools end up at the
    /// front in their original order; for IDs [7, 9] the roots become [7, 9, referencer,
    /// machinist]. The tool nodes come from the full tree and are marked read-only there as well.
    /// </summary>
    private void AddToolNodeToVisualTree(NodeTreeView fullTreeV, NodeTreeView visTreeV)
    {
      if (!NodeHandler.HasToolNode(visTreeV))
      {
        int[] toolIDs = vHandler.ToolNodeID;
        for (int i = vHandler.ToolNodeID.Length - 1; i > -1; i--)
        {
          NodeView tn = NodeHandler.GetNodeByID(fullTreeV, toolIDs[i]);
          tn.IsReadOnly = true;
          visTreeV.RootNodes.Insert(0, tn);
        }
      }
    }
    /// <summary>
    /// Returns the scene ID of the first subtree joint whose SUBTREE_PATH exactly equals nodePath,
    /// or -1 when none matches.
    /// </summary>
    private int GetVisualRoot(string nodePath)
    {
      AXIS_JOINT_NET[] joints = vLoader.GetAllAxisJoint();
      foreach (var joint in joints)
      {
        if (joint is AXIS_SUBTREE_NET)
        {
          AXIS_SUBTREE_NET subtreeJoint = joint as AXIS_SUBTREE_NET;
          if (subtreeJoint.SUBTREE_PATH == nodePath)
            return subtreeJoint.JOINT_SCENE_ID;
        }
      }
      return -1;
    }
    /// <summary>
    /// Only users below MachEditor get a restricted visual root. When the path matches no subtree
    /// joint, the ID stays -1 and a message is sent through the feedback object.
    /// </summary>
    private void DeclareVisualTreeRoot(string nodePath)
    {
      if (_methods.pGetPermissionLevel() < TreeEditorInterface.ePermission.MachEditor)
      {
        VisualRootNodeID = GetVisualRoot(nodePath);
        if (VisualRootNodeID < 0)
        {
          VisualRootNodeID = -1;
          fb.InvokeSetMessage("Editable subtree was not found! Please contact Orbitek!");
        }
      }
      else
        VisualRootNodeID = -1;
    }

    /// <summary>
    /// Applies the joint type, axis, center and subtree label the same way LoadLinkJointTree does
    /// inline. CustomID and CustomName are set last and always come from the joint.
    /// </summary>
    private void SetJointNode(AXIS_JOINT_NET iJoint, NodeView iNode)
    {
      RIGID_BODY_NET_2 prev_link = vLoader.GetRigidBody(iJoint.PREV_LINK_ID);
      RIGID_BODY_NET_2 next_link = vLoader.GetRigidBody(iJoint.NEXT_LINK_ID);
      string prevXmlID = "";
      string nextXmlID = "";
      if (prev_link != null) prevXmlID = prev_link.RB_xmlID;
      if (next_link != null) nextXmlID = next_link.RB_xmlID;

      TransformCalc tc = new TransformCalc(0, 0, 0, iJoint.JOINT_ORIENTATION[0], iJoint.JOINT_ORIENTATION[1], iJoint.JOINT_ORIENTATION[2]);
      switch (iJoint.JOINT_TYPE)
      {
        case (AXIS_JOINT_TYPE_NET.Translational):
          {
            iNode.NType = eNodeType.TranslationalJoint;

            iNode.JData.SetOri(TransformCalc.RpyToAxis(tc));
            break;
          }
        case (AXIS_JOINT_TYPE_NET.Rotational):
          {
            iNode.NType = eNodeType.RotationalJoint;

            iNode.JData.SetOri(TransformCalc.RpyToAxis(tc));
            matH4 lc = TransformCalc.AbcToMatr(iJoint.JOINT_CENTER_POINT);
            iNode.JData.SetLocalCenter(new double[] { lc.w.X, lc.w.Y, lc.w.Z });
            break;
          }
        case (AXIS_JOINT_TYPE_NET.Fixed):
          {
            iNode.NType = eNodeType.FixedJoint;
            break;
          }
        case (AXIS_JOINT_TYPE_NET.RelativFixed):
          {
            iNode.NType = eNodeType.RelativeFixedJoint;
            break;
          }
        case (AXIS_JOINT_TYPE_NET.Subtree):
          {
            iNode.NType = eNodeType.SubTreeJoint;
            try
            {
              AXIS_SUBTREE_NET subtree = iJoint as AXIS_SUBTREE_NET;
              if (subtree == null)
                break;
              string newSubtreePath = subtree.SUBTREE_PATH;
              string working_dir = vHandler.WorkingDirectory;
              if (newSubtreePath.StartsWith(working_dir))
                newSubtreePath = newSubtreePath.Remove(0, working_dir.Length);
              iNode.TechnicalName = $" \"{newSubtreePath}\" -(ID1:{prevXmlID} ID2:{nextXmlID})";
            }
            catch { }
            break;
          }
      }

      iNode.CustomID = iJoint.JOINT_SCENE_ID;
      iNode.CustomName = iJoint.JOINT_NAME;
    }
    /// <summary>
    /// Reads iNode.CustomID and iNode.CustomName, so the caller must set both before calling, as
    /// the object initializers in LoadJointGeomTree do.
    /// </summary>
    private void SetRBNode(RIGID_BODY_NET_2 iRB, NodeView iNode)
    {
      switch (iRB.RB_Type)
      {
        case (RIGID_BODY_TYPE.Link):
          {
            if (vHandler.LinkNodeContainsGeomQ(iNode.CustomID))
              iNode.NType = eNodeType.RigidBodyLink;
            else
              iNode.NType = eNodeType.RigidBodyLinkNoSTL;
            if (FixtureHandler.GetFixtureTypeByName(iNode.CustomName) != eFixtureType.Unknown)
            {
              iNode.IsRootLinkNode = true;
              iNode.IsFixtureElem = true;
            }
            break;
          }
        case (RIGID_BODY_TYPE.ToolBase):
          {
            iNode.NType = eNodeType.Tool;
            break;
          }
        case (RIGID_BODY_TYPE.StockBase):
          {
            iNode.NType = eNodeType.Stock;
            break;
          }
      }
    }

    #region IDHistory
    /// <summary>
    /// Newest ID sits at index 0 and the first ID ever seen at the end. The struct holds a List, so
    /// copies of it share that list, which lets an instance read from AllIDHistory be updated and
    /// re-added under a new key.
    /// </summary>
    public struct IDHistory
    {
      private List<int> IDs;
      public bool Exist { get { return IDs != null && IDs.Count > 0; } }
      public IDHistory(int iID)
      {
        IDs = new List<int>() { iID };
      }
      /// <summary>
      /// Inserting new ID value to the first index.
      /// </summary>
      public void Update(int iNewID)
      {
        if (Exist)
          IDs.Insert(0, iNewID);
      }
      /// <summary>
      /// Get value from given index. If index is equal to -1, returns last value.
      /// Returns -1 if bad index.
      /// </summary>
      public int Get(int iIndex = 0)
      {
        if (Exist)
        {
          if (iIndex == -1) return IDs[IDs.Count - 1];
          else if (iIndex > -2 && iIndex < IDs.Count) return IDs[iIndex];
        }
        return -1;
      }
      public bool Contains(int iID)
      {
        return IDs.Contains(iID);
      }
    }
    #endregion IDHistory

    /// <summary>
    /// Collects the scene IDs of link, joint, tool and stock transforms and of group nodes. Each
    /// one that has no history yet either takes over the history of the old ID it replaced, as
    /// listed in FreshIDChanges, or starts a new history. IDs that already have a history are left
    /// alone, and histories of IDs no longer in the scene are kept.
    /// </summary>
    private void RegisterIDChanges()
    {
      int[] allIDs = new int[vHandler.AllNodeID.Length];
      Array.Copy(vHandler.AllNodeID, allIDs, vHandler.AllNodeID.Length);
      List<int> usableIDs = new List<int>();
      for (int i = 0; i < allIDs.Length; i++)
      {
        TrNodeTypeNet iType = vHandler.GetTrNodeType(allIDs[i]);
        if (iType == TrNodeTypeNet.trLinkTrafoType
         || iType == TrNodeTypeNet.trJointTrafoTypeT
         || iType == TrNodeTypeNet.trJointTrafoTypeR
         || iType == TrNodeTypeNet.trJointTrafoTypeF
         || iType == TrNodeTypeNet.trToolTrafoType
         || iType == TrNodeTypeNet.trStockType)
          usableIDs.Add(allIDs[i]);
        else
        {
          NodeTypeNET iLinkType = vHandler.GetNodeType(allIDs[i]);
          if (iLinkType == NodeTypeNET.ntGroup)
            usableIDs.Add(allIDs[i]);
        }
      }

      for (int i = 0; i < usableIDs.Count; i++)
      {
        if (!AllIDHistory.ContainsKey(usableIDs[i]))
        {
          if (FreshIDChanges.ContainsValue(usableIDs[i]))
          {
            // For map {5 → 12} and usable ID 12, this finds that entry. GetCurrentID(5) returns 5,
            // the history [5] becomes [12, 5] and is moved from key 5 to key 12. If the old ID
            // resolves to nothing, the new ID gets no history in this pass.
            int response = FreshIDChanges.IndexOfValue(usableIDs[i]);

            int act = GetCurrentID(FreshIDChanges.Keys[response]);
            if (AllIDHistory.ContainsKey(act))
            {
              IDHistory iDH = AllIDHistory[act];
              iDH.Update(FreshIDChanges.Values[response]);
              AllIDHistory.Remove(act);
              AllIDHistory.Add(FreshIDChanges.Values[response], iDH);
            }
          }
          else
            AllIDHistory.Add(usableIDs[i], new IDHistory(usableIDs[i]));
        }
      }

      // Once the changes are applied, the map is emptied, so the same renumbering is never applied
      // twice.
      FreshIDChanges.Clear();
    }
  }
}
