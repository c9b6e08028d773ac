/*
 * Keeps track of the selected tree entry (SelectedNode) and of one view inside it
 * (VirtualSelected), and drives the temporary scene frames attached to node views: measurement
 * frames, reference frames and joint rotation centres. Every selection change first hides the
 * frames of the previous VirtualSelected and clears the scene's link selection, and only then
 * shows the frames of the new view. The tree walks share one shape: a public entry loops over
 * RootNodes using GetFirstNode of each, a private overload recurses through GetChildren, and a
 * Do... method acts on a single view. All scene changes go out as commands through CallAsyncCMD
 * from the AsyncInvoke base. Init must run before any instance method, since the scene handler,
 * loader, temp-node handler and callback set stay null until then.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GLVisualizerNET;
using GarviNia.ModelHandling;
using CalraDor;
using CalraDor.GU;
using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.TreeViewModel;
using GarviNia.ModelTree.TreeViewModel.Nodes;
using TelmeDor;
using GarviNia.TreeElements;

namespace GarviNia.ModelTree.DataHandling
{
    /// <summary>
    /// SelectedNode is a tree entry (NodeBase); VirtualSelected is one NodeView inside it, picked
    /// by GetFirstNode, by an eNodeOp or by a custom ID.
    /// </summary>
    public class NodeHandler : AsyncInvoke
    {
        public NodeBase SelectedNode { get; private set; }
        public NodeView VirtualSelected { get; private set; }
        /// <summary>
        /// The command object goes to the AsyncInvoke base, which CallAsyncCMD uses; the scene
        /// fields below are still null after construction.
        /// </summary>
        public NodeHandler(AsyncCMD iCMD) : base(iCMD)
        {
        }

        /// <summary>
        /// All four fields are assigned only in Init and are used without null checks by the
        /// instance methods.
        /// </summary>
        private SceneHandler vHandler;
        private SceneLoaderNET vLoader;
        private TempNodeHandler vNode;
        private NeutralMethods _methods;

        /// <summary>
        /// Takes the scene handler, scene loader and temporary-node handler from the model data and
        /// keeps the callback set used for tool frames, permissions, joint temp nodes and the
        /// current selection.
        /// </summary>
        public void Init(ModellingData iModelData, NeutralMethods iObM)
        {
            vHandler = iModelData.ScHandler;
            vLoader = iModelData.ScLoader;
            vNode = iModelData.ScNode;
            _methods = iObM;
        }

        public void SelectNode(NodeBase iSelected)
        {
            // The old view's frames must be hidden before VirtualSelected is overwritten,
            // otherwise they would stay visible with no reference left to them.
            DoHideTempNodes(VirtualSelected);
            vHandler.ClearSelectedLinkNodes();

            SelectedNode = iSelected;
            // Passing null clears both properties, and OnVirtualSelectedChanged then shows
            // nothing.
            if (SelectedNode != null)
                VirtualSelected = SelectedNode.GetFirstNode();
            else
                VirtualSelected = null;
            OnVirtualSelectedChanged();
        }

        /// <summary>
        /// Hiding and clearing happen even when SelectedNode is null; in that case VirtualSelected
        /// keeps its old value although its frames are now hidden.
        /// </summary>
        public void SelectVirtual(eNodeOp iOp)
        {
            DoHideTempNodes(VirtualSelected);
            vHandler.ClearSelectedLinkNodes();
            if (SelectedNode != null)
            {
                // GetNode may return null here; OnVirtualSelectedChanged tolerates that and simply
                // shows no frames.
                VirtualSelected = SelectedNode.GetNode(iOp);
                OnVirtualSelectedChanged();
            }
        }

        /// <summary>
        /// When no view with this ID exists, the previous VirtualSelected stays selected, but its
        /// frames have already been hidden and the link selection cleared.
        /// </summary>
        public void SelectVirtual(int iID)
        {
            DoHideTempNodes(VirtualSelected);
            vHandler.ClearSelectedLinkNodes();
            if (SelectedNode != null)
            {
                NodeView node = SelectedNode.GetNode(iID);
                if (node != null)
                {
                    VirtualSelected = node;
                    OnVirtualSelectedChanged();
                }
            }
        }

        /// <summary>
        /// Selects the scene link by the view's CustomID, then switches on up to three frames in
        /// turn: the measurement frame, the reference frame and the joint rotation centre.
        /// </summary>
        private void OnVirtualSelectedChanged()
        {
            if (VirtualSelected != null)
            {
                int id = VirtualSelected.CustomID;
                vHandler.SelectLinkNode(id);
                if (VirtualSelected.ED.MeasData.HasFrame)
                    CallAsyncCMD<bool>(new AsyncCMDActivateFrameNode(VirtualSelected.ED.MeasData.Frame.ID, true));
                // For a tool reference, the reference frame's own ID is swapped for the tool frame
                // ID given by the callback, and that tool frame is made visible before it is
                // activated.
                if (VirtualSelected.ED.RefData.Exists)
                {
                    int refFrameId = VirtualSelected.ED.RefData.Frame.ID;
                    if (VirtualSelected.ED.RefData.IsTool)
                    {
                        //Wenn es ein Tool ist, müssen wir die entsprechend temporäre Node in der Liste finden und dess Frame-ID zuweisen
                        //damit die Nodedarstellung stimmt und die zugehörige Node ausgeblendet wird
                        refFrameId = _methods.pGetToolFrameID.Invoke(VirtualSelected.ED.RefData.Node.CustomID);
                        //Das gefundene Toolframe wird in der Szene visible gesetzt
                        _methods.pSetToolRefVisible.Invoke(refFrameId);
                    }
                    CallAsyncCMD<bool>(new AsyncCMDActivateFrameNode(refFrameId, true));
                }
                // RCenter is only set for joints; it is created by DoCreateJointFrames.
                if (VirtualSelected.JD.RCenter != null)
                    CallAsyncCMD<bool>(new AsyncCMDActivateFrameNode(VirtualSelected.JD.RCenter.ID, true));
            }
        }

        #region Logic for searching the nodes

        /// <summary>
        /// Searching through the treeView-Hierarchy in a recursive way for a node with a specific scene-ID
        /// </summary>
        /// <param name="treeV">Treeview to be searched in</param>
        /// <param name="searchID">id of searched node</param>
        /// <returns>searched node</returns>
        public static NodeView GetNodeByID(NodeTreeView treeV, int searchID)
        {
            // Depth-first, pre-order search. Each root's first view is checked, then all of its
            // descendants, before the next root is tried; the first match wins.
            NodeView searchedNode;
            if (treeV != null)
            {
                for (int i = 0; i < treeV.RootNodes.Count; ++i)
                {
                    searchedNode = treeV.RootNodes[i].GetFirstNode();
                    if (searchedNode.CustomID == searchID)
                        return searchedNode;
                    else
                    {
                        NodeView n = GetNodeByID(searchedNode, searchID);
                        if (n != null)
                            return n;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Recursive search for a node in the child structure
        /// </summary>
        /// <param name="nodeV">Node to begin with</param>
        /// <param name="searchID">id of the searched node</param>
        /// <returns>searched node</returns>
        private static NodeView GetNodeByID(NodeView nodeV, int searchID)
        {
            // Looks only at the children of nodeV and their subtrees, never at nodeV itself, which
            // the caller has already compared.
            NodeView sNode = null;
            NodeView[] childs = nodeV.GetChildren();
            for (int i = 0; i < childs.Length; ++i)
            {
                NodeView n = childs[i];
                if (n != null)
                {
                    if (n.CustomID == searchID) return n;
                    else sNode = GetNodeByID(n, searchID);
                }
                // sNode can only be non-null after a recursive hit, so this returns as soon as any
                // subtree reports a match.
                if (sNode != null)
                    return sNode;
            }
            return sNode;
        }

        /// <summary>
        /// Searching through the treeView-Hierarchy in a recursive way for a node with a specific scene-ID
        /// </summary>
        /// <param name="treeV">Treeview to be searched in</param>
        /// <param name="searchID">id of searched node</param>
        /// <returns>the node containing the node with the searched id</returns>
        public static NodeBase GetNodeContByID(NodeTreeView treeV, int searchID)
        {
            // Returns the NodeBase whose GetNode finds the ID, so the result is the container of
            // the view, not the view. Roots are asked before their children are searched.
            if (treeV != null)
            {
                for (int i = 0; i < treeV.RootNodes.Count; ++i)
                {
                    if (treeV.RootNodes[i].GetNode(searchID) != null)
                        return treeV.RootNodes[i];
                    else
                    {
                        NodeBase n = GetNodeContByID(treeV.RootNodes[i], searchID);
                        if (n != null)
                            return n;
                    }
                }
            }
            return null;
        }

        private static NodeBase GetNodeContByID(NodeBase nodeV, int searchID)
        {
            // Uses NodeBase.Children, the container hierarchy, rather than the view children used
            // by the NodeView search.
            NodeBase sNode = null;
            for (int i = 0; i < nodeV.Children.Count; ++i)
            {
                NodeBase n = nodeV.Children[i];
                if (n != null)
                {
                    //Node is found in the child node and we want to return its parent
                    if (n.GetNode(searchID) != null)
                        return n;
                    else sNode = GetNodeContByID(n, searchID);
                }
                if (sNode != null)
                    return sNode;
            }
            return sNode;
        }

        // Searches recursively in sub-nodes of treeView
        public static ItemsControl GetTreeViewItemByNode(ItemsControl treeView, NodeBase searchNode)
        {
            // Walks the WPF item containers. ContainerFromItem returns null for items whose
            // container has not been generated, and such items are skipped together with
            // everything below them.
            ItemsControl sNode = null;
            foreach (object item in (IEnumerable)treeView.Items)
            {
                ItemsControl tvItem = treeView.ItemContainerGenerator.ContainerFromItem(item) as ItemsControl;
                if (tvItem != null)
                {
                    // Items are compared by reference, so only the same NodeBase instance counts
                    // as a match.
                    if (item == searchNode)
                        return (TreeViewItem)tvItem;
                    else sNode = GetTreeViewItemByNode(tvItem, searchNode);
                }
                if (sNode != null)
                    return sNode;
            }
            return sNode;
        }
        #endregion

        #region Logic for Temporary Construction Nodes

        /// <summary>
        /// Evaluates whether the given node has the same or a higher ID in the tree, so that the measurement has to be adapted
        /// </summary>
        /// <param name="iNode">Node whose measurement will be printed out</param>
        /// <param name="iID">ID of the node whose parent node will be checked for its ID</param>
        /// <param name="iEqAccept">Accept the node if the ID is equal of the node itself</param>
        /// <returns>Informs wether to update the measurement or not</returns>
        public static bool IsIDEqualOrAboveNode(NodeView iNode, int iID, bool iEqAccept = true)
        {
            // Returns true when iID belongs to an ancestor of iNode. A match on iNode itself gives
            // iEqAccept. Example: chain A(1) → B(2) → C(3): (C, 1, false) checks C, then its
            // parent B, then recurses at grandparent A, which matches and returns true; (C, 3,
            // false) returns false.
            if (iNode.CustomID == iID)
                return iEqAccept;
            else
            {
                NodeView parent = iNode.GetParent();
                if (parent != null)
                {
                    if (parent.CustomID == iID)
                        return true;
                    NodeView gParent = parent.GetParent();
                    if (gParent != null)
                        return IsIDEqualOrAboveNode(gParent, iID, true);
                }
            }
            return false;
        }

        private static bool IsIDEqualOrAboveNode(NodeView iNode, int iID)
        {
            if (iNode != null)
            {
                bool foundID = false;
                if (iNode.CustomID == iID)
                    return true;
                else
                {
                    NodeView[] childs = iNode.GetChildren();
                    for (int i = 0; i < childs.Length; i++)
                    {
                        if (childs[i].CustomID == iID)
                            return true;
                    }

                    NodeView parent;
                    parent = iNode.GetParent();
                    if (parent != null)
                        foundID = IsIDEqualOrAboveNode(parent, iID);
                    if (foundID)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Resets the size of every view's frames to TemporaryNodeVisuals.GetNodeSize(), visiting
        /// each root view before its descendants.
        /// </summary>
        public void ResizeTempNodes(NodeTreeView treeV)
        {
            if (treeV != null)
            {
                for (int i = 0; i < treeV.RootNodes.Count; ++i)
                {
                    // DoResizeTempNodes accepts null, but the recursion into children is only
                    // started for a non-null view.
                    NodeView searchedNode = treeV.RootNodes[i].GetFirstNode();
                    DoResizeTempNodes(searchedNode);
                    if (searchedNode != null)
                        ResizeTempNodes(searchedNode);
                }
            }
        }

        private void ResizeTempNodes(NodeView nodeV)
        {
            NodeView[] childs = nodeV.GetChildren();
            for (int i = 0; i < childs.Length; ++i)
            {
                NodeView n = childs[i];
                DoResizeTempNodes(n);
                if (n != null)
                    ResizeTempNodes(n);
            }
        }

        /// <summary>
        /// Frames for which vNode reports a size of 0 are left alone; only the others get the new
        /// size.
        /// </summary>
        private void DoResizeTempNodes(NodeView nodeV)
        {
            if (nodeV != null)
            {
                if (nodeV.ED.MeasData.HasFrame)
                    if (vNode.GetFrameSize(nodeV.ED.MeasData.Frame.ID) != 0)
                        CallAsyncCMD<bool>(new AsyncCMDSetFrameSize(nodeV.ED.MeasData.Frame.ID, TemporaryNodeVisuals.GetNodeSize()));

                if (nodeV.ED.RefData.Exists)
                    if (vNode.GetFrameSize(nodeV.ED.RefData.Frame.ID) != 0)
                        CallAsyncCMD<bool>(new AsyncCMDSetFrameSize(nodeV.ED.RefData.Frame.ID, TemporaryNodeVisuals.GetNodeSize()));

                if (nodeV.JD.RCenter != null)
                    if (vNode.GetFrameSize(nodeV.JD.RCenter.ID) != 0)
                        CallAsyncCMD<bool>(new AsyncCMDSetFrameSize(nodeV.JD.RCenter.ID, TemporaryNodeVisuals.GetNodeSize()));
            }
        }

        /// <summary>
        /// Sends a remove command for the reference, measurement and rotation-centre frames of
        /// every view, each view before its children.
        /// </summary>
        public void RemoveAllFrames(NodeTreeView treeV)
        {
            if (treeV != null)
            {
                for (int i = 0; i < treeV.RootNodes.Count; ++i)
                {
                    DoRemoveFrames(treeV.RootNodes[i].GetFirstNode());
                    RemoveAllFrames(treeV.RootNodes[i].GetFirstNode());
                }
            }
        }

        private void RemoveAllFrames(NodeView nodeV)
        {
            NodeView[] childs = nodeV.GetChildren();
            for (int i = 0; i < childs.Length; ++i)
            {
                NodeView n = childs[i];
                if (n != null)
                {
                    DoRemoveFrames(n);
                    RemoveAllFrames(n);
                }
            }
        }

        /// <summary>
        /// Removes in the order reference, measurement, rotation centre. The ID is read from the
        /// view's frame objects, which are not changed here.
        /// </summary>
        private void DoRemoveFrames(NodeView nodeV)
        {
            if (nodeV != null)
            {
                if (nodeV.ED.RefData.Exists)
                    CallAsyncCMD<bool>(new AsyncCMDRemoveFrame(nodeV.ED.RefData.Frame.ID));
                if (nodeV.ED.MeasData.HasFrame)
                    CallAsyncCMD<bool>(new AsyncCMDRemoveFrame(nodeV.ED.MeasData.Frame.ID));
                if (nodeV.JD.RCenter != null)
                    CallAsyncCMD<bool>(new AsyncCMDRemoveFrame(nodeV.JD.RCenter.ID));
            }
        }

        /// <summary>
        /// Called, wenn ein beliebiger Node in der Hierarchie transformiert wurde, sodass die Zeiger der Kinder-Nodes verschoben werden müssen.
        /// D.h. der mit iChangedID identifizierte Node wurde transformiert, sodass bei allen Nodes, die unter iChangedID hängen
        /// eine Transformation iChange aus dem Measurement gerückt werden muss.
        /// Wenn unter iChangedID liegende Nodes eine Transformationstyp haben werden diese zusätzlich mittransformiert.
        /// </summary>
        /// <param name="iTreeV">TreeView</param>
        /// <param name="iChangedID">ID des Nodes der transformiert wurde</param>
        /// <param name="iChange">Die erfolgte Transformation</param>
        public void UpdateMeasVal(NodeTreeView iTreeV, int iChangedID, matH4 iChange)
        {
            if (iTreeV != null)
            {
                // The private overload returns 1 once the changed node has been found and handled,
                // so the outer loop stops after the first match.
                int recsOut = 0;
                for (int i = 0; i < iTreeV.RootNodes.Count; ++i)
                {
                    NodeView searchedNode = iTreeV.RootNodes[i].GetFirstNode();
                    // A match at a root view updates that root's whole subtree and ends the search
                    // at once.
                    if (searchedNode.CustomID == iChangedID)
                    {
                        DoUpdateMeasVal(searchedNode, iChangedID, iChange);
                        return;
                    }
                    recsOut = UpdateMeasVal(searchedNode, iChangedID, iChange);
                    if (recsOut > 0)
                        return;
                }
                return;
            }
        }

        /// <summary>
        /// Depth-first search under iNodeV for iChangedID; returns 1 after handling the first match
        /// and 0 if the ID is not in this subtree.
        /// </summary>
        private int UpdateMeasVal(NodeView iNodeV, int iChangedID, matH4 iChange)
        {
            int recsOut = 0;
            NodeView[] childs = iNodeV.GetChildren();
            for (int i = 0; i < childs.Length; i++)
            {
                if (childs[i].CustomID == iChangedID)
                {
                    DoUpdateMeasVal(childs[i], iChangedID, iChange);
                    return 1;
                }
                else
                {
                    recsOut = UpdateMeasVal(childs[i], iChangedID, iChange);
                    if (recsOut > 0)
                        return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Applies the change to every descendant of the changed view, not to the view itself, each
        /// one before its own children.
        /// </summary>
        private void DoUpdateMeasVal(NodeView iNodeV, int iChangedID, matH4 iChange)
        {
            NodeView[] childs = iNodeV.GetChildren();
            for (int i = 0; i < childs.Length; i++)
            {
                UpdateMeasTrafo(childs[i], iChangedID, iChange);
                DoUpdateMeasVal(childs[i], iChangedID, iChange);
            }
        }

        /// <summary>
        /// Updates the measurements transformations of a node depending on a changed node
        /// </summary>
        /// <param name="iNode">The updated (or not) node</param>
        /// <param name="iChangedID">The ID of the changed node</param>
        /// <param name="iChange">The change of the measurements transformation</param>
        private void UpdateMeasTrafo(NodeView iNode, int iChangedID, matH4 iChange)
        {
            // aboveMeas: the changed node is a strict ancestor of the measured view (a match on
            // the view itself is rejected). aboveRel: the changed node is the reference node or
            // one of its ancestors. If only the measured side moved, the change is
            // post-multiplied; if only the reference side moved, its inverse is. If both or
            // neither moved, the frame is left unchanged. Example: ref node A(1), measured C(3)
            // under B(2), change at 2: aboveMeas is true and aboveRel is false, so the new frame
            // is T · iChange.
            if (iNode.ED.MeasData.HasFrame)
            {
                // RefData.Node is passed on without a check, so every view with a measurement
                // frame is expected to have a reference node.
                bool aboveRel = IsIDEqualOrAboveNode(iNode.ED.RefData.Node, iChangedID, true);
                bool aboveMeas = IsIDEqualOrAboveNode(iNode, iChangedID, false);
                if (aboveMeas && !aboveRel)
                    iNode.ED.MeasData.Frame.SetTrafo(iNode.ED.MeasData.Frame.Transformation * iChange);
                else if (!aboveMeas & aboveRel)
                    iNode.ED.MeasData.Frame.SetTrafo(iNode.ED.MeasData.Frame.Transformation * iChange.Inverse());
            }
        }

        /// <summary>
        /// Visits every view and applies the change to each subtree joint, whichever branch it lies
        /// in; matching is done per joint in UpdateSTMeasPtTrafo.
        /// </summary>
        public void UpdateSubtreeMeasurePoint(NodeTreeView treeV, int changedNodeID, matH4 change)
        {
            if (treeV != null)
            {
                for (int i = 0; i < treeV.RootNodes.Count; ++i)
                {
                    NodeView searchedNode = treeV.RootNodes[i].GetFirstNode();
                    if (searchedNode.NType == eNodeType.SubTreeJoint)
                        UpdateSTMeasPtTrafo(searchedNode, changedNodeID, change);
                    UpdateSubtreeMeasurePoint(searchedNode, changedNodeID, change);
                }
            }
        }

        private void UpdateSubtreeMeasurePoint(NodeView nodeV, int changedNodeID, matH4 change)
        {
            NodeView[] childs = nodeV.GetChildren();
            for (int i = 0; i < childs.Length; ++i)
            {
                NodeView n = childs[i];
                if (n != null)
                {
                    if (n.NType == eNodeType.SubTreeJoint)
                        UpdateSTMeasPtTrafo(n, changedNodeID, change);
                    UpdateSubtreeMeasurePoint(n, changedNodeID, change);
                }
            }
        }

        /// <summary>
        /// Works only when the joint has both a measure node and a measurement frame. If the
        /// changed node lies on the path from the measure node up to this joint, both the
        /// measurement frame and the subtree's joint transformation (PrevJTrafo · change) are
        /// shifted by the same change.
        /// </summary>
        private void UpdateSTMeasPtTrafo(NodeView node, int changedNodeID, matH4 change)
        {
            if (node.SD.MeasNode != null && node.ED.MeasData.HasFrame)
            {
                if (IsIDEqualOrAboveNodeInTree(node.CustomID, node.SD.MeasNode, changedNodeID))
                {
                    node.ED.MeasData.Frame.SetTrafo(node.ED.MeasData.Frame.Transformation * change);
                    node.SD.TransformationChanged(node.SD.PrevJTrafo * change);
                }
            }
        }

        /// <summary>
        /// Walk through the nodes below the node iterNode and check, wheter the ID of the node corresponds with the changed node, or not.
        /// 
        /// </summary>
        /// <param name="myID">The ID of the parent node</param>
        /// <param name="iterNode">The node agains the nodes re checked while walking through</param>
        /// <param name="changedNodeID">The ID of the node which has to be tested for</param>
        /// <returns>Returns true if at same level or below iterNode we find the node with ID changedNodeID</returns>
        private bool IsIDEqualOrAboveNodeInTree(int myID, NodeView iterNode, int changedNodeID)
        {
            // Climbs from iterNode through GetParent until the parent's ID equals myID, returning
            // true if changedNodeID turns up on the way. The node with myID is never compared
            // itself. Example: joint 10, measure node 13 under 12 under 10, change 11: 13 fails,
            // its parent 12 is not 10 so climb; 12 fails, its parent is 10, so the result is
            // false. GetParent is dereferenced, so iterNode must lie below myID.
            if (iterNode.CustomID == changedNodeID)
                return true;
            else if (iterNode.GetParent().CustomID != myID)
                return IsIDEqualOrAboveNodeInTree(myID, iterNode.GetParent(), changedNodeID);
            return false;
        }

        /// <summary>
        /// Only subtree joints with a measure node take part; the whole tree under node is walked.
        /// </summary>
        public static void UpdateSubtreeElementsTransformation(NodeView node, matH4 change)
        {
            if (node.SD.MeasNode != null)
            {
                UpdateSubtreeElementTrafo(node, node, change);
            }
        }

        /// <summary>
        /// A child's measurement frame is shifted only when the child's ID is in LinksInSubtree and
        /// its reference node's ID is not, that is, when the frame measures from outside the
        /// subtree to inside it. Recursion continues under every child whether or not it matched.
        /// </summary>
        private static void UpdateSubtreeElementTrafo(NodeView myNode, NodeView parentV, matH4 change)
        {
            NodeView[] childs = parentV.GetChildren();
            for (int i = 0; i < childs.Length; ++i)
            {
                NodeView n = childs[i];
                if (myNode.SD.LinksInSubtree.Contains(n.CustomID))
                {
                    // RefData.Node is dereferenced whenever a measurement frame exists, the same
                    // precondition as in UpdateMeasTrafo.
                    if (n.ED.MeasData.HasFrame && !myNode.SD.LinksInSubtree.Contains(n.ED.RefData.Node.CustomID))
                            n.ED.MeasData.Frame.SetTrafo(n.ED.MeasData.Frame.Transformation * change);
                }
                UpdateSubtreeElementTrafo(myNode, n, change);
            }
        }

        public void SetSelectedNode(NodeTreeView treeV, int iNodeID)
        {
            // Clears the link selection first, so a failed lookup below leaves only the current
            // view's link reselected.
            vHandler.ClearSelectedLinkNodes();
            if (iNodeID > -1)
            {
                // Any non-negative ID is resolved to its containing tree entry, which is selected
                // and marked IsSelected so the tree shows it too.
                NodeBase nBase = GetNodeContByID(treeV, iNodeID);
                if (nBase != null)
                {
                    SelectNode(nBase);
                    nBase.IsSelected = true;
                }
                else
                    if (VirtualSelected != null)
                    vHandler.SelectLinkNode(VirtualSelected.SceneID);
                
            }
            else
            {
                // A negative ID means deselect. The node to unmark comes from the callback, and
                // SelectNode(null) runs only when that callback returns a node.
                NodeBase nodeBase = _methods.pGetSelectedNode.Invoke();
                if (nodeBase != null)
                {
                    SelectNode(null);
                    nodeBase.IsSelected = false;
                }
            }
        }

        /// <summary>
        /// Traverses the tree hierarchy und erstellt die Jointframes wenn sie nicht da sind
        /// </summary>
        /// <param name="treeV"></param>
        public void CreateJointFrames(NodeTreeView treeV)
        {
            // Gives every rotational or translational joint view a rotation-centre frame if it has
            // none yet, each root view before its descendants.
            if (treeV != null)
            {
                for (int i = 0; i < treeV.RootNodes.Count; ++i)
                {
                    NodeView searchedNode = treeV.RootNodes[i].GetFirstNode();
                    DoCreateJointFrames(searchedNode);
                    CreateJointFrames(searchedNode);
                }
            }
        }

        /// <summary>
        /// Traversed die Hierarchie nach unten und erstellt die Jointframes wenn sie nicht da sind
        /// </summary>
        /// <param name="nodeV"></param>
        private void CreateJointFrames(NodeView nodeV)
        {
            NodeView[] childs = nodeV.GetChildren();
            for (int i = 0; i < childs.Length; ++i)
            {
                NodeView n = childs[i];
                if (n != null)
                {
                    DoCreateJointFrames(n);
                    CreateJointFrames(n);
                }
            }
        }

        private void DoCreateJointFrames(NodeView nodeV)
        {
            if (nodeV != null)
            {
                if ((nodeV.NType == eNodeType.RotationalJoint || nodeV.NType == eNodeType.TranslationalJoint))
                {
                    // Joints that already have RCenter are skipped, so calling this again creates
                    // no duplicates.
                    if (nodeV.JD.RCenter == null)
                    {
                        int id = _methods.pAddJointTempNode.Invoke(nodeV);
                        // After the callback the code reads nodeV.JD.RCenter.ID, so it expects the
                        // callback to have attached RCenter whenever it returns an ID above -1.
                        // The placement is the joint's local centre turned into a matrix by
                        // TransformCalc.AbcToMatr.
                        if (id > -1)
                        {
                            matH4 mxRCenter = TransformCalc.AbcToMatr(nodeV.JD.GetLocalCenter());
                            CallAsyncCMD<bool>(new AsyncCMDSetFramePlacement(nodeV.JD.RCenter.ID, mxRCenter));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Traversed the hierarchy tree and removes and adds the necesarry temp-frames by call
        /// </summary>
        /// <param name="iTreeV"></param>
        public void RecreateTempNodes(NodeTreeView iTreeV)
        {
            if(iTreeV != null)
            {
                for(int i=0; i< iTreeV.RootNodes.Count;++i)
                {
                    NodeView searchedNode = iTreeV.RootNodes[i].GetFirstNode();
                    DoRecreateTempNodes(searchedNode);
                    if (searchedNode != null)
                        RecreateTempNodes(searchedNode);
                }
            }
        }

        /// <summary>
        /// As in ResizeTempNodes, a null child is passed to DoRecreateTempNodes, which ignores it,
        /// but no recursion happens below it.
        /// </summary>
        private void RecreateTempNodes(NodeView iNodeV)
        {
            NodeView[] childs = iNodeV.GetChildren();
            for (int i = 0; i < childs.Length; ++i)
            {
                NodeView n = childs[i];
                DoRecreateTempNodes(n);
                if (n != null)
                    RecreateTempNodes(n);
            }
        }

        private void DoRecreateTempNodes(NodeView iNodeV)
        {
            if(iNodeV != null)
            {
                // tFrame is reused for all three frames; AsyncCMDAddFrame returning -1 or less
                // skips that frame's attach, placement and hiding.
                int tFrame = -1;
                if (iNodeV.ED.RefData.Exists)
                {
                    // Tool references get no frame here; their frame is looked up through the
                    // callback when shown or hidden.
                    if (!iNodeV.ED.RefData.IsTool)
                    {
                        // The reference frame is created under the reference node's scene ID and
                        // placed with its stored FrameTrafo.
                        tFrame = CallAsyncCMD<int>(new AsyncCMDAddFrame(iNodeV.ED.RefData.Node.SceneID, TemporaryNodeVisuals.GetNodeSize()));
                        if (tFrame > -1)
                        {
                            iNodeV.ED.RefData.Frame.AttachNewTempFrame(tFrame);
                            CallAsyncCMD<bool>(new AsyncCMDSetFramePlacement(tFrame, iNodeV.ED.RefData.Frame.FrameTrafo));
                            if (iNodeV != VirtualSelected)
                                CallAsyncCMD<bool>(new AsyncCMDActivateFrameNode(tFrame, false));
                        }
                    }
                }
                //Frame für die Measure-Node erstellen
                if (iNodeV.ED.MeasData.HasFrame)
                {
                    // Stock tools get no measurement frame. The frame is normally parented to the
                    // view's own scene node; for a subtree joint with a measure node it is
                    // parented to that measure node instead.
                    if (!iNodeV.IsStockTool())
                    {
                        int parentID = iNodeV.SceneID;
                        if (iNodeV.NType == eNodeType.SubTreeJoint && iNodeV.SD.MeasNode != null)
                            parentID = iNodeV.SD.MeasNode.SceneID;
                        tFrame = CallAsyncCMD<int>(new AsyncCMDAddFrame(parentID, TemporaryNodeVisuals.GetNodeSize()));
                        if (tFrame > -1)
                        {
                            iNodeV.ED.MeasData.Frame.AttachNewTempFrame(tFrame);
                            // Stays default-constructed unless the view is STL geometry; then it
                            // is replaced by the STL_Mx of the first geometry in the rigid body
                            // whose STL_Shape_ID equals the view's CustomID.
                            matH4 stlMx = new matH4();
                            if (iNodeV.NType == eNodeType.STLGeometry)
                            {
                                var rb = vLoader.GetRigidBody(iNodeV.SceneID);
                                if (rb != null && rb.RB_STLGeoms.Length > 0)
                                {
                                    var b = rb.RB_STLGeoms.Where(geom => geom.STL_Shape_ID == iNodeV.CustomID).ToArray();
                                    if (b.Length > 0)
                                        stlMx = b[0].STL_Mx;
                                }
                            }
                            
                            // The STL matrix is multiplied before FrameTrafo, so the measurement
                            // frame is placed relative to the geometry's own matrix.
                            CallAsyncCMD<bool>(new AsyncCMDSetFramePlacement(tFrame, stlMx * iNodeV.ED.MeasData.Frame.FrameTrafo));
                            if (iNodeV != VirtualSelected)
                                CallAsyncCMD<bool>(new AsyncCMDActivateFrameNode(tFrame, false));
                        }
                    }
                }
                //Jointframe erstellen
                if (iNodeV.JD.RCenter != null)
                {
                    // The rotation centre is parented to the child link node that the scene
                    // handler reports for this view's scene ID, not to the view's own node.
                    int childNode = vHandler.GetChildLinkNode(iNodeV.SceneID);
                    tFrame = CallAsyncCMD<int>(new AsyncCMDAddFrame(childNode, TemporaryNodeVisuals.GetNodeSize()));
                    if (tFrame > -1)
                    {
                        iNodeV.JD.RCenter.AttachNewTempFrame(tFrame);
                        CallAsyncCMD<bool>(new AsyncCMDSetFramePlacement(tFrame, iNodeV.JD.RCenter.FrameTrafo));
                        //Rotationszentrum ausblenden, wenn der Node nicht gerade angezeigt wird
                        if (iNodeV != VirtualSelected)
                            CallAsyncCMD<bool>(new AsyncCMDActivateFrameNode(tFrame, false));
                    }
                }
            }
        }

        /// <summary>
        /// Recursive traversing of the treeview structure in order to hide all temporary nodes
        /// </summary>
        /// <param name="iTree">TreeView structure</param>
        public void HideAllTempNodes(NodeTreeView iTree)
        {
            if (iTree != null)
            {
                for (int i = 0; i < iTree.RootNodes.Count; ++i)
                {
                    NodeView searchedNode = iTree.RootNodes[i].GetFirstNode();
                    HideAllTempNodes(searchedNode);
                }
            }
        }

        /// <summary>
        /// Public because it can also hide just one branch starting at any view.
        /// </summary>
        public void HideAllTempNodes(NodeView iNode)
        {
            if (iNode != null)
            {
                DoHideTempNodes(iNode);
                NodeView[] childs = iNode.GetChildren();
                for (int i = 0; i < childs.Length; ++i)
                {
                    NodeView n = childs[i];
                    if (n != null)
                    {
                        HideAllTempNodes(n);
                    }
                }
            }
        }

        /// <summary>
        /// Measurement and rotation-centre frames are always deactivated. A non-tool reference
        /// frame is always deactivated too. A tool reference frame is deactivated only when the
        /// permission level is below 4 and VisibleProps.VisibleCoordSys is false; otherwise it
        /// stays active.
        /// </summary>
        private void DoHideTempNodes(NodeView iNode)
        {
            if (iNode != null)
            {
                if (iNode.ED.RefData.Exists)
                {
                    int refFrameId = iNode.ED.RefData.Frame.ID;
                    if (iNode.ED.RefData.IsTool)
                    {
                        // Resolves the tool frame the same way OnVirtualSelectedChanged does and
                        // passes -1 to the tool-visibility callback, whatever happens to the frame
                        // on the next line.
                        refFrameId = _methods.pGetToolFrameID.Invoke(iNode.ED.RefData.Node.CustomID);
                        _methods.pSetToolRefVisible.Invoke(-1);
                    }
                    if (!iNode.ED.RefData.IsTool || ((int)_methods.pGetPermissionLevel.Invoke() < 4 && !VisibleProps.VisibleCoordSys))
                        CallAsyncCMD<bool>(new AsyncCMDActivateFrameNode(refFrameId, false));
                }
                if (iNode.ED.MeasData.HasFrame)
                {
                    CallAsyncCMD<bool>(new AsyncCMDActivateFrameNode(iNode.ED.MeasData.Frame.ID, false));
                }
                if (iNode.JD.RCenter != null)
                {
                    CallAsyncCMD<bool>(new AsyncCMDActivateFrameNode(iNode.JD.RCenter.ID, false));
                }
            }
        }

        #endregion

    }
}
