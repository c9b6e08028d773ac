/*
 * Maintains a tree of NodeView objects and the temporary scene frames tied to its nodes:
 * measurement frames, reference frames and joint rotation centers. Each tree walk has a public
 * entry that loops over NodeTreeView.RootNodes, a private overload of the same name that recurses
 * through Children, and usually a per-node Do… worker. Scene changes are never made directly: each
 * one is a command object sent through the inherited CallAsyncCMD. Init must run before the
 * instance methods, because the constructor only hands iCMD to the base class. SelectedNode is the
 * shared state: SelectNode hides the frames of the previous selection before it replaces that
 * selection.
 */
using GLVisualizerNET;
using GarviNia.ModelHandling;
using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.TreeViewModel;
using System.Linq;
using System.Windows.Controls;

namespace GarviNia.ModelTree.DataHandling
{
  public class NodeHandler : AsyncInvoke
  {
    /// <summary>
    /// Scene collaborators copied from ModellingData and NeutralMethods in Init; they stay null
    /// until Init runs.
    /// </summary>
    private SceneHandler vHandler;
    private SceneLoaderNET vLoader;
    private TempNodeHandler vNode;
    private NeutralMethods _methods;

    /// <summary>
    /// Holds the last node passed to SelectNode, or null. HideTempNodes reads it, so it must still
    /// hold the old selection when SelectNode starts.
    /// </summary>
    public NodeView SelectedNode { get; private set; } = null;

    public NodeHandler(AsyncCMD iCMD) : base(iCMD)
    { }

    /// <summary>
    /// iModelData is dereferenced with no null check, and nothing is validated; a later Init call
    /// simply replaces all four references.
    /// </summary>
    public void Init(ModellingData iModelData, NeutralMethods iObM )
    {
      vHandler = iModelData.ScHandler;
      vLoader = iModelData.ScLoader;
      vNode = iModelData.ScNode;
      _methods = iObM;
    }

    public void SelectNode(NodeView iSelected)
    {
      HideTempNodes();  // hide all frames underneath rootnode, even if none is selected

      // The scene's link selection is cleared even when iSelected is null, so deselecting leaves
      // no link node selected.
      vHandler.ClearSelectedLinkNodes();

      // Update the detail window based on the selected tree node.
      SelectedNode = iSelected;
      if (SelectedNode != null)
      {
        int nodeID = SelectedNode.CustomID;  // vTreeHandling.NodeView is identified by CustomID
        vHandler.SelectLinkNode(nodeID);

        // Every frame the new node owns is shown (activate with true): measurement frame, then
        // reference frame, then rotation center.
        if (SelectedNode.ED.MeasData.HasFrame)
          this.CallAsyncCMD<bool>(new AsyncCMDActivateFrameNode(SelectedNode.ED.MeasData.Frame.ID, true));

        if (SelectedNode.ED.RefData.Exists)
        {
          int id = SelectedNode.ED.RefData.Frame.ID;
          // For a tool reference, the frame shown is looked up by the reference node's CustomID
          // instead of RefData.Frame.ID. That ID is also registered with pSetToolRefVisible, which
          // HideTempNodes later resets with -1.
          if (SelectedNode.ED.RefData.IsTool)
          {
            id = _methods.pGetToolFrameID(SelectedNode.ED.RefData.Node.CustomID);
            _methods.pSetToolRefVisible(id);
          }
          this.CallAsyncCMD<bool>(new AsyncCMDActivateFrameNode(id, true));
        }

        if (SelectedNode.JData.RCenter != null)
          this.CallAsyncCMD<bool>(new AsyncCMDActivateFrameNode(SelectedNode.JData.RCenter.ID, true));
      }
    }

    /// <summary>
    /// Depth-first pre-order search that returns the first match: each root is tested before its
    /// descendants, and roots are taken in list order. A null tree or no match gives null. Root
    /// entries are not null-checked, but children are.
    /// </summary>
    public static NodeView GetNodeByID(NodeTreeView treeV, int searchID)
    {
      if (treeV != null)
      {
        for (int i = 0; i < treeV.RootNodes.Count; i++)
        {
          if (treeV.RootNodes[i].CustomID == searchID)
            return (treeV.RootNodes[i]);

          NodeView node = GetNodeByID(treeV.RootNodes[i], searchID);
          if (node != null)
            return node;
        }
      }

      return null;
    }

    private static NodeView GetNodeByID(NodeView nodeV, int searchID)
    {
      NodeView foundNode = null;

      for (int i = 0; i < nodeV.Children.Count; i++)
      {
        NodeView node = nodeV.Children[i];
        if (node != null)
        {
          if (node.CustomID == searchID)
            return (node);

          // A stock tool can also match through its Complex.Joint. For example, if child A has ID
          // 3 and A.Complex.Joint has ID 7, searching for 7 returns that Joint even though it is
          // not an entry in Children. The Joint itself is not searched further.
          if (node.IsStockTool() && node.ComplexExists && node.Complex.Joint.CustomID == searchID)
            return (node.Complex.Joint);

          // foundNode is only reassigned for non-null children. A null child therefore leaves it
          // at its prior value, which is always null because any hit has already returned.
          foundNode = GetNodeByID(node, searchID);
        }
        if (foundNode != null)
          return foundNode;
      }

      return foundNode;
    }

    /// <summary>
    /// True as soon as any root or descendant has NType Tool; false for a null tree or a tree with
    /// no tool.
    /// </summary>
    public static bool HasToolNode(NodeTreeView treeV)
    {
      if (treeV != null)
      {
        for (int i = 0; i < treeV.RootNodes.Count; i++)
        {
          if (treeV.RootNodes[i].NType == eNodeType.Tool)
            return true;
          if (HasToolNode(treeV.RootNodes[i]))
            return true;
        }
      }

      return false;
    }

    private static bool HasToolNode(NodeView nodeV)
    {
      for (int i = 0; i < nodeV.Children.Count; i++)
      {
        NodeView node = nodeV.Children[i];
        if (node != null)
        {
          if (node.NType == eNodeType.Tool)
            return true;
          if (HasToolNode(node))
            return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Walks WPF item containers rather than NodeView children. ContainerFromItem returns null for
    /// items whose container has not been generated, such as collapsed or virtualized branches, and
    /// those branches are skipped. Items are matched by reference. The match is cast with as, so a
    /// matching container that is not a TreeViewItem yields null.
    /// </summary>
    public static ItemsControl GetTreeViewItemByNode(ItemsControl treeView, NodeView searchNode)
    {
      ItemsControl foundNode = null;

      foreach (var item in treeView.Items)
      {
        ItemsControl currentItem = treeView.ItemContainerGenerator.ContainerFromItem(item) as ItemsControl;
        if (currentItem != null)
        {
          if (item == searchNode)
          {
            return (currentItem as TreeViewItem);
          }
          foundNode = GetTreeViewItemByNode(currentItem, searchNode);
        }
        if (foundNode != null)
          return foundNode;
      }

      return foundNode;
    }

    /// <summary>
    /// check if node itself or ancestor node fits to ID
    /// </summary>
    public static bool IsIDEqualOrAboveNode(NodeView iNode, int iID, bool iEqAccept = true)
    {
      // iEqAccept only decides the result when the node itself matches. Parents and higher
      // ancestors always count. Take root(1) → A(2) → B(3): (B,3,false) gives false, while
      // (B,1,false) checks B and then A, recurses on root with iEqAccept true, and returns true.
      if (iNode.CustomID == iID)
        return iEqAccept;

      NodeView parent = iNode.GetParent();
      if (parent != null)
      {
        if (parent.CustomID == iID)
          return true;

        NodeView ancestor = parent.GetParent();
        if (ancestor != null)
          return IsIDEqualOrAboveNode(ancestor, iID, true);
      }

      return false;
    }

    public void ResizeTempNodes(NodeTreeView treeV)
    {
      if (treeV != null)
      {
        for (int i = 0; i < treeV.RootNodes.Count; i++)
        {
          NodeView node = treeV.RootNodes[i];
          // DoResizeTempNodes handles null itself, so it is called before the null check. Only
          // non-null nodes are descended into.
          DoResizeTempNodes(node);
          if (node != null)
            ResizeTempNodes(node);
        }
      }
    }

    private void ResizeTempNodes(NodeView nodeV)
    {
      for (int i = 0; i < nodeV.Children.Count; i++)
      {
        NodeView node = nodeV.Children[i];

        DoResizeTempNodes(node);

        if (node != null)
          ResizeTempNodes(node);
      }
    }

    /// <summary>
    /// Each existing frame whose current size is not 0.0f is reset to
    /// TemporaryNodeVisuals.GetNodeSize(). Frames reporting 0.0f keep that size.
    /// </summary>
    private void DoResizeTempNodes(NodeView nodeV)
    {
      if (nodeV != null)
      {
        if (nodeV.ED.MeasData.HasFrame)
          if (vNode.GetFrameSize(nodeV.ED.MeasData.Frame.ID) != 0.0f)
            this.CallAsyncCMD<bool>(new AsyncCMDSetFrameSize(nodeV.ED.MeasData.Frame.ID,
              TemporaryNodeVisuals.GetNodeSize()));
        if (nodeV.ED.RefData.Exists)
          if (vNode.GetFrameSize(nodeV.ED.RefData.Frame.ID) != 0.0f)
            this.CallAsyncCMD<bool>(new AsyncCMDSetFrameSize(nodeV.ED.RefData.Frame.ID,
              TemporaryNodeVisuals.GetNodeSize()));
        if (nodeV.JData.RCenter != null)
          if (vNode.GetFrameSize(nodeV.JData.RCenter.ID) != 0.0f)
            this.CallAsyncCMD<bool>(new AsyncCMDSetFrameSize(nodeV.JData.RCenter.ID,
              TemporaryNodeVisuals.GetNodeSize()));
      }
    }

    /// <summary>
    /// Queues removal of every reference, measurement and rotation-center frame in the tree, in
    /// pre-order. The frame IDs stored on the nodes are not changed here.
    /// </summary>
    public void RemoveAllFrames(NodeTreeView treeV)
    {
      if (treeV != null)
      {
        for (int i = 0; i < treeV.RootNodes.Count; i++)
        {
          DoRemoveFrames(treeV.RootNodes[i]);
          RemoveAllFrames(treeV.RootNodes[i]);
        }
      }
    }

    private void RemoveAllFrames(NodeView nodeV)
    {
      for (int i = 0; i < nodeV.Children.Count; i++)
      {
        NodeView node = nodeV.Children[i];

        if (node != null)
        {
          DoRemoveFrames(node);
          RemoveAllFrames(node);
        }
      }
    }

    private void DoRemoveFrames(NodeView nodeV)
    {
      if (nodeV != null)
      {
        // Removal order per node is reference frame, measurement frame, rotation center. This
        // differs from the order SelectNode uses for activation.
        if (nodeV.ED.RefData.Exists)
          this.CallAsyncCMD<bool>(new AsyncCMDRemoveFrame(nodeV.ED.RefData.Frame.ID));
        if (nodeV.ED.MeasData.HasFrame)
          this.CallAsyncCMD<bool>(new AsyncCMDRemoveFrame(nodeV.ED.MeasData.Frame.ID));
        if (nodeV.JData.RCenter != null)
          this.CallAsyncCMD<bool>(new AsyncCMDRemoveFrame(nodeV.JData.RCenter.ID));
      }
    }

    /// <summary>
    /// Stops at the first node whose CustomID equals iChangedID. A matching root updates only its
    /// descendants, not itself. The private overload returns just 0 or 1, meaning not found or
    /// found and handled.
    /// </summary>
    public void UpdateMeasVal(NodeTreeView iTreeV, int iChangedID, matH4 iChange)
    {
      if (iTreeV != null)
      {
        int noOfAffectedLinks = 0;

        for (int i = 0; i < iTreeV.RootNodes.Count; i++)
        {
          if (iTreeV.RootNodes[i].CustomID == iChangedID)
          {
            DoUpdateMeasVal(iTreeV.RootNodes[i], iChangedID, iChange);
            return;
          }
          noOfAffectedLinks = UpdateMeasVal(iTreeV.RootNodes[i], iChangedID, iChange);
          if (noOfAffectedLinks > 0)
            return;
        }
      }
    }

    private int UpdateMeasVal(NodeView iNodeV, int iChangedID, matH4 iChange)
    {
      int noOfAffectedLinks = 0;
      for (int i = 0; i < iNodeV.Children.Count; i++)
      {
        // In the JointGeom tree the whole subtree under the parent is updated, including the
        // matched child and its siblings. In other tree types only the matched child's descendants
        // are updated. Example: parent P has children C1 (ID 5) and C2. Changing 5 in JointGeom
        // updates C1, C2 and everything below them; otherwise only what lies below C1.
        if (iNodeV.Children[i].CustomID == iChangedID)
        {
          // all of its children have to be updated / no matter in which case...
          if (_methods.pGetTreeType() == TreeHandler.eTree.JointGeom)
            DoUpdateMeasVal(iNodeV, iChangedID, iChange);
          else
            DoUpdateMeasVal(iNodeV.Children[i], iChangedID, iChange);
          return 1;
        }
        noOfAffectedLinks = UpdateMeasVal(iNodeV.Children[i], iChangedID, iChange);
        if (noOfAffectedLinks > 0)
          return 1;
      }
      return 0;
    }

    /// <summary>
    /// Applies UpdateMeasTrafo to every descendant of iNodeV in pre-order, never to iNodeV itself.
    /// </summary>
    private void DoUpdateMeasVal(NodeView iNodeV, int iChangedID, matH4 iChange)
    {
      for (int i = 0; i < iNodeV.Children.Count; i++)
      {
        iNodeV.Children[i].UpdateMeasTrafo(iChangedID, iChange);
        DoUpdateMeasVal(iNodeV.Children[i], iChangedID, iChange);
      }
    }

    /// <summary>
    /// Unlike UpdateMeasVal, this has no early stop. Every SubTreeJoint node in the tree, root or
    /// nested, receives the change.
    /// </summary>
    public void UpdateSubtreeMeasurePoint(NodeTreeView treeV, int changedNodeID, matH4 change)
    {
      if (treeV != null)
      {
        for (int i = 0; i < treeV.RootNodes.Count; i++)
        {
          if (treeV.RootNodes[i].NType == eNodeType.SubTreeJoint)
            treeV.RootNodes[i].UpdateSTMeasPtTrafo(changedNodeID, change);
          UpdateSubtreeMeasurePoint(treeV.RootNodes[i], changedNodeID, change);
        }
      }
    }

    private void UpdateSubtreeMeasurePoint(NodeView nodeV, int changedNodeID, matH4 change)
    {
      for (int i = 0; i < nodeV.Children.Count; i++)
      {
        NodeView node = nodeV.Children[i];
        if (node != null)
        {
          if (node.NType == eNodeType.SubTreeJoint)
            node.UpdateSTMeasPtTrafo(changedNodeID, change);
          UpdateSubtreeMeasurePoint(node, changedNodeID, change);
        }
      }
    }

    public void SetSelectedNode(NodeTreeView treeV, int iNodeID)
    {
      vHandler.ClearSelectedLinkNodes();

      // Any negative iNodeID means deselect.
      if (iNodeID > -1)
      {
        NodeView node = GetNodeByID(treeV, iNodeID);
        // If the ID is not found, the link node of the current SelectedNode is selected again,
        // since the link selection was cleared just above.
        if (node != null)
        {
          var treeType = _methods.pGetTreeType();
          if (treeType == TreeHandler.eTree.JointGeom && node.IsRBLink())  // dependent of chosen tree-type, node change its position in tree-branches
            node = node.GetParent();
          SelectNode(node);
          node.IsSelected = true;
        }
        else if (SelectedNode != null)
          vHandler.SelectLinkNode(SelectedNode.CustomID);
      }
      else
      {
        // The node to deselect comes from _methods.pGetSelectedNode, not from SelectedNode. If
        // that returns null, nothing happens, and SelectedNode keeps its value.
        NodeView oldSel = _methods.pGetSelectedNode();
        if (oldSel != null)
        {
          SelectNode(null);
          oldSel.IsSelected = false;
        }
      }
    }

    /// <summary>
    /// Visits every node in pre-order and creates a rotation-center frame for each joint that lacks
    /// one.
    /// </summary>
    public void CreateJointFrames(NodeTreeView treeV)
    {
      if (treeV != null)
      {
        for (int i = 0; i < treeV.RootNodes.Count; i++)
        {
          DoCreateJointFrames(treeV.RootNodes[i]);
          CreateJointFrames(treeV.RootNodes[i]);
        }
      }
    }

    private void CreateJointFrames(NodeView nodeV)
    {
      for (int i = 0; i < nodeV.Children.Count; i++)
      {
        NodeView node = nodeV.Children[i];

        if (node != null)
        {
          DoCreateJointFrames(node);
          CreateJointFrames(node);
        }
      }
    }

    private void DoCreateJointFrames(NodeView nodeV)
    {
      if (nodeV != null)
      {
        // Only rotational and translational joints without an RCenter qualify, so a second run
        // skips joints already handled.
        if ((nodeV.NType == eNodeType.RotationalJoint || nodeV.NType == eNodeType.TranslationalJoint)
          && nodeV.JData.RCenter == null)
        {
          int laneID = _methods.pAddJointTempNode(nodeV);
          if (laneID > -1)
          {
            // This reads JData.RCenter right after pAddJointTempNode reports a lane ID above -1,
            // so it relies on that call having set RCenter. The frame is hidden first, then placed
            // at the matrix built from GetLocalCenter.
            this.CallAsyncCMD<bool>(new AsyncCMDActivateFrameNode(nodeV.JData.RCenter.ID, false));
            matH4 trf = TransformCalc.AbcToMatr(nodeV.JData.GetLocalCenter());
            this.CallAsyncCMD<bool>(new AsyncCMDSetFramePlacement(nodeV.JData.RCenter.ID, trf));
          }
        }
      }
    }

    /// <summary>
    /// Builds fresh scene frames for frame data the nodes already hold. Each new ID returned by
    /// AddFrame is attached to the node's frame object, and the frame is placed. It stays visible
    /// only if the node is selected.
    /// </summary>
    public void RecreateTempNodes(NodeTreeView iTreeV)
    {
      if (iTreeV != null)
      {
        for (int i = 0; i < iTreeV.RootNodes.Count; i++)
        {
          NodeView node = iTreeV.RootNodes[i];
          DoRecreateTempNodes(node);
          if (node != null)
            RecreateTempNodes(node);
        }
      }
    }

    private void RecreateTempNodes(NodeView iNodeV)
    {
      for (int i = 0; i < iNodeV.Children.Count; i++)
      {
        NodeView node = iNodeV.Children[i];

        DoRecreateTempNodes(node);

        if (node != null)
          RecreateTempNodes(node);
      }
    }

    private void DoRecreateTempNodes(NodeView iNodeV)
    {
      if (iNodeV != null)
      {
        int ret = -1;

        // Reference frames are recreated only for references that are not tools. They are attached
        // under the scene node of RefData.Node.
        if (iNodeV.ED.RefData.Exists)
          if (!iNodeV.ED.RefData.IsTool)
          {
            // ret is reused by all three sections. Each section checks it right after its own
            // AddFrame, where a value of -1 or below skips that frame.
            ret = this.CallAsyncCMD<int>(new AsyncCMDAddFrame(iNodeV.ED.RefData.Node.SceneID,
              TemporaryNodeVisuals.GetNodeSize()));
            if (ret > -1)
            {
              iNodeV.ED.RefData.Frame.AttachNewTempFrame(ret);
              this.CallAsyncCMD<bool>(new AsyncCMDSetFramePlacement(ret, iNodeV.ED.RefData.Frame.FrameTrafo));
              if (!iNodeV.IsSelected)
                this.CallAsyncCMD<bool>(new AsyncCMDActivateFrameNode(ret, false));
            }
          }
        if (iNodeV.ED.MeasData.HasFrame)
          if (!iNodeV.IsStockTool())
          {
            int id = iNodeV.SceneID;
            // Stock tools get no measurement frame. A SubTreeJoint with a MeasNode attaches the
            // frame under the MeasNode's scene node instead of its own.
            if (iNodeV.NType == eNodeType.SubTreeJoint
              && iNodeV.SD.MeasNode != null)
              id = iNodeV.SD.MeasNode.SceneID;

            ret = this.CallAsyncCMD<int>(new AsyncCMDAddFrame(id, TemporaryNodeVisuals.GetNodeSize()));
            if (ret > -1)
            {
              iNodeV.ED.MeasData.Frame.AttachNewTempFrame(ret);
              matH4 feature_trafo = new matH4();

              // load feature_trafo
              if (iNodeV.NType == eNodeType.STLGeometry)
              {
                RIGID_BODY_NET_2 rigid_body = vLoader.GetRigidBody(iNodeV.SceneID);
                if (rigid_body != null && rigid_body.RB_STLGeoms.Length > 0)
                {
                  // search for according geometry entry
                  STL_GEOM_NET_2[] stl_geoms = rigid_body.RB_STLGeoms.Where(geom => geom.STL_Shape_ID == iNodeV.CustomID).ToArray();
                  if (stl_geoms.Length > 0)
                    feature_trafo = stl_geoms[0].STL_Mx;
                }
              }

              // The placement is feature_trafo multiplied by the stored frame transform, with
              // feature_trafo as the left operand.
              this.CallAsyncCMD<bool>(new AsyncCMDSetFramePlacement(ret, feature_trafo * iNodeV.ED.MeasData.Frame.FrameTrafo));
              if (!iNodeV.IsSelected)
                this.CallAsyncCMD<bool>(new AsyncCMDActivateFrameNode(ret, false));
            }
          }

        if (iNodeV.JData.RCenter != null)
        {
          // The rotation-center frame is attached under the link node that vHandler reports as the
          // child of this node's scene node.
          int linkID = vHandler.GetChildLinkNode(iNodeV.SceneID);
          ret = this.CallAsyncCMD<int>(new AsyncCMDAddFrame(linkID, TemporaryNodeVisuals.GetNodeSize()));
          if (ret > -1)
          {
            iNodeV.JData.RCenter.AttachNewTempFrame(ret);
            this.CallAsyncCMD<bool>(new AsyncCMDSetFramePlacement(ret, iNodeV.JData.RCenter.FrameTrafo));
            if (!iNodeV.IsSelected)
              this.CallAsyncCMD<bool>(new AsyncCMDActivateFrameNode(ret, false));
          }
        }
      }
    }

    /// <summary>
    /// Reverses what SelectNode showed for SelectedNode. It must run before SelectedNode is
    /// replaced.
    /// </summary>
    private void HideTempNodes()
    {
      // make Virtual_Coordsys invisible again
      if (SelectedNode != null)
      {
        if (SelectedNode.ED.RefData.Exists)
        {
          int id = SelectedNode.ED.RefData.Frame.ID;
          if (SelectedNode.ED.RefData.IsTool)
          {
            id = _methods.pGetToolFrameID(SelectedNode.ED.RefData.Node.CustomID);
            // For tool references, the registered tool reference is reset with -1 whether or not
            // the frame is then hidden.
            _methods.pSetToolRefVisible(-1);
          }
          // && binds tighter than ||. Non-tool reference frames are therefore always hidden. A
          // tool reference frame is hidden only when the permission level is below FullAccess and
          // VisibleProps.VisibleCoordSys is false.
          if (!SelectedNode.ED.RefData.IsTool
            || _methods.pGetPermissionLevel() < TreeEditorInterface.ePermission.FullAccess
            && !VisibleProps.VisibleCoordSys)
            this.CallAsyncCMD<bool>(new AsyncCMDActivateFrameNode(id, false));
        }
        if (SelectedNode.ED.MeasData.HasFrame)
        {
          this.CallAsyncCMD<bool>(new AsyncCMDActivateFrameNode(SelectedNode.ED.MeasData.Frame.ID, false));
        }
        if (SelectedNode.JData.RCenter != null)
        {
          this.CallAsyncCMD<bool>(new AsyncCMDActivateFrameNode(SelectedNode.JData.RCenter.ID, false));
        }
      }
    }

    /// <summary>
    /// Searches only direct children, not deeper levels, and returns the first one for which
    /// IsRBLink is true, or null. Unlike the other walks, it does not null-check child entries.
    /// </summary>
    public static NodeView GetChildLinkNode(NodeView nodeV)
    {
      foreach (NodeView node in nodeV.Children)
      {
        if (node.IsRBLink())
          return (node);
      }
      return null;
    }
  }
}
