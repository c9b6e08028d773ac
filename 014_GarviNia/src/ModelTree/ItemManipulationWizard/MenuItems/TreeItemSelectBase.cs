/*
 * Base for steps that pick one node from a light view of the model tree. ShowNext wraps the
 * current visual tree and marks nodes as not selectable according to the mode, the allowed node
 * types and their position relative to the main selected node. It then expands parents of
 * selectable nodes. Picks arrive through OnOpRequestUI and are kept in SelectedNodeItem, which
 * also backs SelectedBtn, HasSelected and ChildItem. Adding, removing and forgetting items are
 * disabled.
 */
using System.Collections.Generic;
using GarviNia.ModelTree.DataHandling;
using GarviNia.ModelTree.Structures.Tools;
using GarviNia.ModelTree.TreeViewModel;
using GarviNia.ModelTree.TreeViewModel.Nodes;

namespace GarviNia.ModelTree.ItemManipulationWizard.MenuItems
{
    class TreeItemSelectBase : BranchingItemBase
    {
        /// <summary>
        /// Chooses which view of a node is checked (reference or measure) and which subtree rules
        /// apply.
        /// </summary>
        public enum eLightTreeMode
        {
            None,
            ReferenceSelect,
            SubtreeMeasureSelect,
            ToolNodeSelect,
        }

        protected NodeTreeViewItem Source { get; set; } = null;
        protected NodeBaseItem SelectedNodeItem { get; set; } = null;
        protected eLightTreeMode Mode { get; set; } = eLightTreeMode.None;
        protected List<eNodeType> EnabledTypes { get; set; } = new List<eNodeType>();

        /// <summary>
        /// Type of the main selected node when ShowNext last ran, or None. It decides whether a
        /// subtree joint blocks its descendants in reference mode.
        /// </summary>
        private eNodeType MainSelectedType { get; set; } = eNodeType.None;
        protected NodeBase SelectedNode => SelectedNodeItem != null ? SelectedNodeItem.Node : null;


        /// <summary>
        /// Only the getter is overridden, so reads always return the picked tree item.
        /// </summary>
        protected override ISelectable SelectedBtn {
            get { return SelectedNodeItem; }
        }

        public override object ChildItem {
            get { return SelectedNodeItem != null ? SelectedNodeItem.Child : null; }
            set { /*Sets no child*/ }
        }


        public override bool HasSelected {
            get { return SelectedNodeItem != null; }
        }

        public override void Init(List<ISelectable> iSelection) {
            if (iSelection != null)
                LoadSource(iSelection);
        }

        /// <summary>
        /// Items cannot be added or removed here; both methods report false.
        /// </summary>
        public override bool AddItem(ISelectable newItem) {
            return false;
        }

        public override bool RemoveItem(ISelectable newItem) {
            return false;
        }

        public override void ChangeSource(List<ISelectable> newSource) {
            LoadSource(newSource);
        }

        /// <summary>
        /// Keeps the current pick; nothing is cleared.
        /// </summary>
        public override void ForgetSelected() {
        }

        public TreeItemSelectBase(eLightTreeMode iMode) {
            Mode = iMode;
        }


        public override void ShowNext() {
            // Rebuilds the wrapper tree on every call, replacing earlier wrapped items.
            Source = new NodeTreeViewItem(FColl.Ask.pGetVisualTree(false));

            var main = FColl.Ask.pGetVirtualSelected();
            if (main != null) {
                MainSelectedType = main.NType;
                // Selectability must be settled before expansion, because SetItemExpanded reads
                // IsSelectable.
                SetItemEnabled(Source.NodeTree, main.CustomID);
                SetItemExpanded(Source.NodeTree);
            }
            else
                MainSelectedType = eNodeType.None;

            if (UI is TreeViewLight)
                ((TreeViewLight)UI).TreeSource = Source;
        }

        /// <summary>
        /// Going back does not rebuild or reset anything.
        /// </summary>
        public override void ShowPrev() { }

        private void LoadSource(List<ISelectable> iSelection) {
            if (iSelection != null) {
                // Only a NodeTreeViewItem in the first slot is taken. Other entries are ignored,
                // and the current Source stays if nothing matches.
                if (iSelection.Count > 0 && iSelection[0] is NodeTreeViewItem) {
                    Source = (NodeTreeViewItem)iSelection[0];
                }

                // Deselects the node of the current pick in the new source, while SelectedNodeItem
                // itself is kept.
                if (HasSelected) {
                    var item = GetItemByID(SelectedNode.FirstID);
                    if (item != null)
                        item.IsSelected = false;
                }
            }
        }


        private void SetItemEnabled(NodeTreeView treeView, int mainSelectedID) {
            // A mode of 1 or 2 disables a node; 0 leaves it to the type check. Subtree measure
            // selection starts at 2, so only nodes below the main selected node can be picked.
            int subTreeMode = 0;
            if (Mode == eLightTreeMode.SubtreeMeasureSelect)
                subTreeMode = 2;

            for (int i = 0; i < treeView.RootNodes.Count; i++) {
                // Each root is judged with the outer mode; only its descendants see the mode
                // switched by holding the main node.
                bool selIsMainSel = treeView.RootNodes[i].GetNode(mainSelectedID) != null;

                DoSetItemEnabled(treeView.RootNodes[i], selIsMainSel, subTreeMode);

                if (selIsMainSel) SetSubtreeMode(ref subTreeMode);
                SetItemEnabled(treeView.RootNodes[i], mainSelectedID, subTreeMode);
                if (selIsMainSel) ResetSubtreeMode(ref subTreeMode);

                // Everything is collapsed here, and SetItemExpanded later opens what is needed.
                treeView.RootNodes[i].IsExpanded = false;
            }
        }

        private void SetItemEnabled(NodeBase nodeV, int mainSelectedID, int subtreeMode) {
            for (int i = 0; i < nodeV.Children.Count; i++) {
                NodeBase child = nodeV.Children[i];
                if (child != null) {
                    bool selIsMainSel = child.GetNode(mainSelectedID) != null;
                    // Example in subtree measure mode, for root R with child A holding the main
                    // node and A's child B. R is judged with 2 and disabled. A is unselectable as
                    // the main node. B is judged with 0, so it stays selectable if its measure
                    // view is a rigid body link.
                    if (selIsMainSel) SetSubtreeMode(ref subtreeMode);
                    SetItemEnabled(child, mainSelectedID, subtreeMode);
                    // The reset runs before the child is judged, so the child itself is judged
                    // with the surrounding mode, like the roots.
                    if (selIsMainSel) ResetSubtreeMode(ref subtreeMode);
                    DoSetItemEnabled(child, selIsMainSel, subtreeMode);

                    child.IsExpanded = false;
                }
            }
        }

        private void SetSubtreeMode(ref int oStMode) {
            // In reference mode, the descendants of a subtree joint main node are blocked with 1.
            // In subtree measure mode they are opened with 0. Other cases leave the mode
            // unchanged.
            if (Mode == eLightTreeMode.ReferenceSelect && MainSelectedType == eNodeType.SubTreeJoint)
                oStMode = 1;
            else if (Mode == eLightTreeMode.SubtreeMeasureSelect)
                oStMode = 0;
        }

        private void ResetSubtreeMode(ref int oStMode) {
            // Resets to the mode's starting value: 2 in subtree measure mode, 0 otherwise.
            oStMode = Mode == eLightTreeMode.SubtreeMeasureSelect ? 2 : 0;
        }

        private void DoSetItemEnabled(NodeBase iNode, bool iSelIsMainSel, int iSubtreeMode) {
            NodeView nodeV = GetNodeByMode(iNode);
            // Only ever turns IsSelectable off, never on. A node stays pickable only if its view
            // for the mode exists, the mode is 0 or less, its type is in EnabledTypes and it is
            // not the main selected node.
            bool enabled = (nodeV != null && iSubtreeMode <= 0) && EnabledTypes.Contains(nodeV.NType);
            if (!enabled || iSelIsMainSel)
                iNode.IsSelectable = false;
        }


        private void SetItemExpanded(NodeTreeView treeView) {
            for (int i = 0; i < treeView.RootNodes.Count; i++) {
                SetItemExpanded(treeView.RootNodes[i]);
            }
        }

        private void SetItemExpanded(NodeBase nodeV) {
            for (int i = 0; i < nodeV.Children.Count; i++) {
                NodeBase child = nodeV.Children[i];
                if (child != null) {
                    // A node is expanded only when one of its direct children is selectable.
                    if (child.IsSelectable)
                        nodeV.IsExpanded = true;

                    SetItemExpanded(child);
                }
            }
        }

        protected NodeBase GetItemByID(int nodeID) {
            return NodeHandler.GetNodeContByID(Source.NodeTree, nodeID);
        }

        protected bool SelectItemOfID(int nodeID) {
            return SelectItemOfID(Source.NodeTree, nodeID);
        }

        /// <summary>
        /// Depth-first search that selects the first item holding the ID and then stops. It returns
        /// false when no item holds it.
        /// </summary>
        private bool SelectItemOfID(NodeTreeView treeView, int nodeID) {
            for (int i = 0; i < treeView.RootNodes.Count; i++) {
                if (treeView.RootNodes[i].GetNode(nodeID) != null) {
                    treeView.RootNodes[i].IsSelected = true;
                    return true;
                }
                else if (SelectItemOfID(treeView.RootNodes[i], nodeID))
                    return true;
            }

            return false;
        }

        private bool SelectItemOfID(NodeBase nodeV, int nodeID) {
            for (int i = 0; i < nodeV.Children.Count; i++) {
                NodeBase child = nodeV.Children[i];
                if (child != null) {
                    if (child.GetNode(nodeID) != null) {
                        child.IsSelected = true;
                        return true;
                    }
                    else if (SelectItemOfID(child, nodeID))
                        return true;
                }
            }

            return false;
        }

        protected void SetChildByType(Dictionary<eNodeType, object> iChildren) {
            SetChildByType(Source, iChildren);
        }

        /// <summary>
        /// Walks the wrapper items rather than the node tree, so hidden nodes below the roots are
        /// not visited. A null Source does nothing.
        /// </summary>
        private void SetChildByType(NodeTreeViewItem iTreeV, Dictionary<eNodeType, object> iChildren) {
            if (iTreeV != null) {
                for (int i = 0; i < iTreeV.NodeRoots.Count; i++) {
                    DoSetChildByType(iTreeV.NodeRoots[i], iChildren);
                    SetChildByType(iTreeV.NodeRoots[i], iChildren);
                }
            }
        }

        private void SetChildByType(NodeBaseItem iNodeV, Dictionary<eNodeType, object> iChildren) {
            for (int i = 0; i < iNodeV.NodeChildren.Count; i++) {
                DoSetChildByType(iNodeV.NodeChildren[i], iChildren);
                SetChildByType(iNodeV.NodeChildren[i], iChildren);
            }
        }

        /// <summary>
        /// Items whose node has no view for the mode keep their current child. Types missing from
        /// the dictionary get null.
        /// </summary>
        private void DoSetChildByType(NodeBaseItem iNodeV, Dictionary<eNodeType, object> iChildren) {
            if (iNodeV != null) {
                NodeView nodeV = GetNodeByMode(iNodeV.Node);

                if (nodeV != null) {
                    if (iChildren.ContainsKey(nodeV.NType))
                        iNodeV.Child = iChildren[nodeV.NType];
                    else
                        iNodeV.Child = null;
                }
            }
        }


        private NodeView GetNodeByMode(NodeBase iNode) {
            // In None mode this fresh NodeView is returned as it is, so callers get a non-null
            // view.
            NodeView nodeV = new NodeView();
            switch (Mode) {
                case eLightTreeMode.ReferenceSelect:
                case eLightTreeMode.ToolNodeSelect:
                    nodeV = iNode.GetNode(eNodeOp.Reference);
                    break;

                case eLightTreeMode.SubtreeMeasureSelect:
                    nodeV = iNode.GetNode(eNodeOp.Measure);
                    break;

                case eLightTreeMode.None:
                    break;
            }

            return nodeV;
        }

        protected override void OnOpRequestUI(eOperation iRequestedOp, object iData = null) {
            switch (iRequestedOp) {
                case eOperation.ChangeEnabled:
                    OnOperationRequest(UI, new OpEventArgs(ID, SelectedBtn != null, true));
                    break;

                case eOperation.ItemSelected:
                    // Data that is not a NodeBaseItem keeps the previous pick.
                    if (iData is NodeBaseItem)
                        SelectedNodeItem = (NodeBaseItem)iData;

                    // A pick on a non-selectable node is undone in both the UI and
                    // SelectedNodeItem, so listeners receive null.
                    if (SelectedNodeItem != null && !SelectedNode.IsSelectable) {
                        SelectedNodeItem.IsSelected = false;
                        SelectedNodeItem = null;
                    }

                    OnOperationRequest(UI, new OpEventArgs(ID, iRequestedOp, (object)SelectedNode));
                    break;

                // Navigation ops are forwarded without data; other operations are ignored.
                case eOperation.None:
                case eOperation.Next:
                case eOperation.Back:
                    OnOperationRequest(UI, new OpEventArgs(ID, iRequestedOp, (object)null));
                    break;
            }
        }
    }
}
