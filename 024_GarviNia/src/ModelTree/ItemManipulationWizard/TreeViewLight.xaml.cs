/*
 * Backs a tree view in the wizard that lets the user pick one node of a NodeTreeView, such as a
 * reference node, a tool node or a measure point in a subtree. SetMode chooses which node types
 * may be picked and which wizard item follows each type. Show then marks nodes as selectable or
 * not, expands the branches that lead to them and preselects the current reference or measure
 * node. Selection changes, double clicks and validity are reported to the host through OpRequest,
 * and Validate hands the chosen node to the editor.
 */
using GarviNia.ModelTree.DataHandling;
using GarviNia.ModelTree.ItemManipulation;
using GarviNia.ModelTree.TreeViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace GarviNia.ModelTree.ItemManipulationWizard
{
    /// <summary>
    /// Interaction logic for TreeViewLight.xaml
    /// </summary>
    public partial class TreeViewLight : UserControl, IBranchingItem, IMenuItem, IEditorControl
    {
        #region Properties

        /// <summary>
        /// Registered with a default of 12.0, so FontSizeM reads 12 until it is set.
        /// </summary>
        public static readonly System.Windows.DependencyProperty FontSizeMProperty
            = System.Windows.DependencyProperty.Register("FontSizeM", typeof(double), typeof(TreeViewLight)
            , new System.Windows.PropertyMetadata(12.0));

        public List<object> AllChildren { get; private set; } = new List<object>();

        public object ProgressStatus { get; set; } = new ProgressData("",eProgressState.Inactive);

        public int ID { get; private set; }
        public string ItemName { get; private set; }
        public object ParentItem { get; set; }

        /// <summary>
        /// Gives the item that should follow the selected node, looked up by its node type; with
        /// nothing selected it is null, and assignments are ignored.
        /// </summary>
        public object ChildItem
        {
            get { return HasSelected ? ChildForNodeTypes[SelectedNode.NType] : null; }
            set { }
        }

        /// <summary>
        /// Holds one entry for each node type so that ChildItem can index by type; SetMode and
        /// ResetChildForTypes only replace values and leave the keys in place.
        /// </summary>
        private Dictionary<eNodeType, object> ChildForNodeTypes = new Dictionary<eNodeType, object>{{eNodeType.None, null},
            {eNodeType.MachineRoot, null},{eNodeType.FixedJoint, null},{eNodeType.RelativeFixedJoint, null},{eNodeType.RigidBodyLink, null},
            {eNodeType.RigidBodyLinkNoSTL, null},{eNodeType.RotationalJoint, null},{eNodeType.STLGeometry, null},{eNodeType.Stock, null},
            {eNodeType.SubTreeJoint, null},{eNodeType.Tool, null},{eNodeType.TranslationalJoint, null}};

        /// <summary>
        /// Types the user may pick; SetMode rebuilds it and SetCustomChild adds to it.
        /// </summary>
        private List<eNodeType> EnabledTypes = new List<eNodeType>();

        private Command.EditorMethods FColl;

        public double FontSizeM
        {
            get { return (double)GetValue(FontSizeMProperty); }
            set { SetValue(FontSizeMProperty, value); }
        }

        public event EventHandler OpRequest;

        public bool HasSelected { get { return SelectedNode != null; } }
        private NodeView SelectedNode;
        private eNodeType MainSelectedType = eNodeType.None;

        public bool Subscribed { get; set; }

        private NodeTreeView Source;
        #endregion
        #region Con/Destructor
        public TreeViewLight()
        {
            InitializeComponent();
        }

        #endregion
        #region Methods

        public void ChangeSource(List<object> newSource)
        {
            LoadSource(newSource);
        }

        public void Init(List<object> iSelection)
        {
            if (iSelection != null)
                LoadSource(iSelection);
        }

        public void Init(int iID, string iName, Command.EditorMethods functions)
        {
            ID = iID;
            ItemName = iName;
            FColl = functions;
        }

        /// <summary>
        /// The tree only offers its source for picking, so adding and removing items always report
        /// false.
        /// </summary>
        public bool AddItem(object newItem)
        {
            return false;
        }

        public bool RemoveItem(object newItem)
        {
            return false;
        }

        public void Show()
        {
            // Runs first so that, in a JointGeom tree, the joint types already map to the right
            // child item before selection begins.
            SetChildByTreeType();
            var aninode = FColl.Ask.pGetSelectedNode.Invoke();
             
            if (aninode != null)
            {
                MainSelectedType = ((NodeView)aninode).NType;
                // Selectability and expansion are only recomputed when the editor has a selected
                // node, whose ID is excluded from picking.
                SetItemEnabled(Source, ((NodeView)aninode).CustomID);
                SetItemExpanded(Source);
            }
            else MainSelectedType = eNodeType.None;
            // In reference and tool modes the current reference node is preselected; in
            // subtree-measure mode the selected node's existing measure node is preselected.
            if (Mode == eLightTreeMode.ReferenceSelect||Mode == eLightTreeMode.ToolNodeSelect)
            {
                var referenceNode = FColl.Ask.pGetRefNode.Invoke();
                if (referenceNode != null)
                    SelectItemOfID(Source, ((NodeView)referenceNode).CustomID);
            }
            else if (aninode is NodeView&&Mode == eLightTreeMode.SubtreeMeasureSelect)
            {
                var anotherNode = ((NodeView)aninode).SD.MeasNode;
                if (anotherNode != null)
                    SelectItemOfID(Source, anotherNode.CustomID);
            }
            // Tells the host whether a node is currently picked, so it can enable or disable
            // moving on.
            OnOperationRequest(new OpEventArgs(ID, SelectedNode != null, true));
        }
        
        public bool CheckValidity()
        {
            return HasSelected;
        }

        /// <summary>
        /// Passes the picked node to the editor method for the current mode and treats a returned
        /// index above -1 as success; with no pick or any other mode it returns false.
        /// </summary>
        public bool Validate()
        {
            if (HasSelected)
            {
                if (Mode == eLightTreeMode.ReferenceSelect || Mode == eLightTreeMode.ToolNodeSelect)
                {
                    var newRefNode = FColl.Do.pSelectReference.Invoke(SelectedNode);
                    return newRefNode > -1;
                }
                else
                if (Mode == eLightTreeMode.SubtreeMeasureSelect)
                {
                    var newSubTreeMeas = FColl.Do.pSelectSubtreeMeasPoint.Invoke(SelectedNode);
                    return newSubTreeMeas > -1;
                }
            }

            return false;
        }
        
        public void ForgetSelected()
        {
        }
        #endregion

        #region EventHandling
        
        #region Tree
        private void LightTree_SelectedItemChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<object> e)
        {
            if(sender is TreeView tv)
            {
                // Anything other than a NodeView clears the pick; a node the user may not pick is
                // deselected again, and ItemSelected is still sent, carrying null.
                if (tv.SelectedItem is NodeView node)
                {
                    SelectedNode = node;
                    if (!SelectedNode.IsSelectable)
                    {
                        SelectedNode.IsSelected = false;
                        SelectedNode = null;
                    }
                    OnOperationRequest(new OpEventArgs(ID, eOperation.ItemSelected,SelectedNode));
                }
                else
                {
                    SelectedNode = null;
                }
                    // Sent on every change, whatever branch ran above.
                    OnOperationRequest(new OpEventArgs(ID, SelectedNode != null,true));
            }
        }
        public enum eLightTreeMode { None, ReferenceSelect, SubtreeMeasureSelect,ToolNodeSelect };
        private eLightTreeMode Mode = eLightTreeMode.None;

        #endregion

        #endregion
        private void LightTree_PreviewMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // A double click anywhere in the tree asks the host for the next step, whether or not
            // a node is picked.
            OnOperationRequest(new OpEventArgs(ID, eOperation.Next, null));
        }

        #region TreeView

        /// <summary>
        /// Maps one type to its next item and makes that type pickable; calling it again for the
        /// same type replaces the item without adding a duplicate.
        /// </summary>
        public void SetCustomChild(eNodeType type, object childItem)
        {
            ChildForNodeTypes[type] = childItem;
            if (!EnabledTypes.Contains(type))
                EnabledTypes.Add(type);
        }

        /// <summary>
        /// Clears both the item mapping and the pickable types before setting the new mode, so
        /// nothing from an earlier mode survives. Reference select makes tools and rigid body links
        /// pickable and sends both to childItem; tool select enables tools but leaves their item
        /// null; subtree-measure select enables rigid body links only.
        /// </summary>
        public void SetMode(eLightTreeMode iMode, object childItem = null)
        {
            ResetChildForTypes();
            Mode = iMode;
            EnabledTypes.Clear();
            switch (iMode)
            {
                case eLightTreeMode.None:
                    break;
                case eLightTreeMode.ReferenceSelect:
                    {
                        EnabledTypes.Add(eNodeType.Tool);
                        ChildForNodeTypes[eNodeType.Tool] = childItem;

                        EnabledTypes.Add(eNodeType.RigidBodyLink);
                        ChildForNodeTypes[eNodeType.RigidBodyLink] = childItem;
                    }
                    break;
                case eLightTreeMode.ToolNodeSelect:
                {
                    EnabledTypes.Add(eNodeType.Tool);
                }
                break;
                case eLightTreeMode.SubtreeMeasureSelect:
                    {
                        EnabledTypes.Add(eNodeType.RigidBodyLink);
                        ChildForNodeTypes[eNodeType.RigidBodyLink] = childItem;
                    }
                    break;
                default:
                    break;
            }
        }

        private void LoadSource(List<object> iSelection)
        {
            if (iSelection != null)
            {
                // The source is replaced only when the first element is a NodeTreeView; any other
                // list keeps the current source.
                if (iSelection.Count > 0 && iSelection[0] is NodeTreeView)
                {
                    Source = iSelection[0] as NodeTreeView;
                    DataContext = Source;
                }
                // Clears the selection flag on the node with the earlier pick's ID in the new
                // source; the SelectedNode field itself is not reset here.
                if (HasSelected)
                {
                    var aninode = GetItemByID(Source, SelectedNode.CustomID);
                    if (aninode != null)
                        aninode.IsSelected = false;
                }
            }
        }

        private void SetChildByTreeType()
        {
            // In a JointGeom tree a joint stands for its rigid body, so the four joint types take
            // the rigid body link's item; the item read into c is not used.
            if (Mode == eLightTreeMode.ReferenceSelect|| Mode == eLightTreeMode.SubtreeMeasureSelect)
            {
                var rigid = ChildForNodeTypes[eNodeType.RigidBodyLink];
                var c = ChildForNodeTypes[eNodeType.Tool];
                if (FColl.Ask.pGetTreeType.Invoke() == TreeHandler.eTree.JointGeom)
                {
                    ChildForNodeTypes[eNodeType.FixedJoint] = rigid;
                    ChildForNodeTypes[eNodeType.RelativeFixedJoint] = rigid;
                    ChildForNodeTypes[eNodeType.TranslationalJoint] = rigid;
                    ChildForNodeTypes[eNodeType.RotationalJoint] = rigid;
                }
            }
        }

        /// <summary>
        /// Walks the roots and calls the recursive overload for each, then collapses them.
        /// subtreeMode 0 means normal rules, 1 disables everything below the selected subtree joint
        /// in reference mode, and 2 disables everything outside the selected node's subtree in
        /// subtree-measure mode, which is why that mode starts at 2.
        /// </summary>
        private void SetItemEnabled(NodeTreeView treeView, int mainSelectedID)
        {
            int subtreeMode = 0;
            if (Mode == eLightTreeMode.SubtreeMeasureSelect)
                subtreeMode = 2;

            for (int i = 0; i < treeView.RootNodes.Count; i++)
            {
                // A root is blocked if its type is not enabled, if it is the editor's selected
                // node, or in subtree-measure mode.
                if ((subtreeMode > 0 || !EnabledTypes.Contains(treeView.RootNodes[i].NType))
                    || treeView.RootNodes[i].CustomID == mainSelectedID
                    )
                    treeView.RootNodes[i].IsSelectable = false;

                // In a JointGeom tree a node whose complex holds a rigid body of an enabled type
                // is opened up again, even if its own type is not enabled.
                if (subtreeMode == 0 && FColl.Ask.pGetTreeType.Invoke() == TreeHandler.eTree.JointGeom
                            && treeView.RootNodes[i].ComplexExists
                            && EnabledTypes.Contains(treeView.RootNodes[i].Complex.RB.NType)
                            )
                        treeView.RootNodes[i].IsSelectable = true;

                SetItemEnabled(treeView.RootNodes[i], mainSelectedID
                    , subtreeMode);
                treeView.RootNodes[i].IsExpanded = false;
            }
        }
        /// <summary>
        /// Decides each child after its own subtree has been handled, so the mode the child is
        /// judged by is the one restored after the recursion.
        /// </summary>
        private void SetItemEnabled(NodeView nodeV, int mainSelectedID, int subtreeMode)
        {
            for (int i = 0; i < nodeV.Children.Count; i++)
            {
                var anode = nodeV.Children[i];
                if (anode != null)
                {
                    // Entering the selected node in subtree-measure mode switches to 0, so only
                    // that node's descendants follow the normal rules; the switch happens only for
                    // a matching child, not for a matching root.
                    if (anode.CustomID == mainSelectedID
                        && Mode == eLightTreeMode.SubtreeMeasureSelect)
                        subtreeMode = 0;
                    // In reference mode a selected subtree joint blocks its whole subtree through
                    // mode 1.
                    if (anode.CustomID == mainSelectedID
                        && Mode == eLightTreeMode.ReferenceSelect
                        && MainSelectedType == eNodeType.SubTreeJoint)
                        subtreeMode = 1;

                    SetItemEnabled(anode, mainSelectedID, subtreeMode);

                    // Restores the starting mode of the current mode once the selected node's
                    // subtree is done, so siblings after it are judged as before; the node itself
                    // is then blocked by the ID check below.
                    if (anode.CustomID == mainSelectedID)
                        subtreeMode = Mode == eLightTreeMode.SubtreeMeasureSelect ? 2 : 0;
                }

                if (anode == null)
                    continue;
                // Only disables nodes; apart from the JointGeom rule below, nothing here sets
                // IsSelectable back to true, so nodes keep a true value from elsewhere.
                if (!EnabledTypes.Contains(anode.NType)
                    || anode.CustomID == mainSelectedID
                    || subtreeMode > 0)
                    anode.IsSelectable = false;
                if (subtreeMode == 0 && FColl.Ask.pGetTreeType.Invoke() == TreeHandler.eTree.JointGeom
                            && anode.ComplexExists
                            && EnabledTypes.Contains(anode.Complex.RB.NType))
                    anode.IsSelectable = true;
                anode.IsExpanded = false;
            }
        }
        
        /// <summary>
        /// Must run after SetItemEnabled, which collapses every node; a node is then expanded when
        /// any of its direct children is selectable.
        /// </summary>
        private void SetItemExpanded(NodeTreeView treeView)
        {
            for (int i = 0; i < treeView.RootNodes.Count; i++)
            {
                SetItemExpanded(treeView.RootNodes[i]);
            }
        }
        private void SetItemExpanded(NodeView nodeV)
        {
            for (int i = 0; i < nodeV.Children.Count; i++)
            {
                var anode = nodeV.Children[i];
                if (anode != null)
                {
                    // Only direct children count; a selectable grandchild opens its own parent
                    // during the recursion, not this node.
                    if (anode.IsSelectable)
                        nodeV.IsExpanded = true;
                    SetItemExpanded(anode);
                }
            }
        }

        /// <summary>
        /// Depth-first search returning the first node with the ID, roots checked before their
        /// subtrees, or null if there is none.
        /// </summary>
        private NodeView GetItemByID(NodeTreeView treeView, int nodeID)
        {
            for (int i = 0; i < treeView.RootNodes.Count; i++)
            {
                if (treeView.RootNodes[i].CustomID == nodeID)
                    return treeView.RootNodes[i];

                var resFromChild = GetItemByID(treeView.RootNodes[i], nodeID);
                if (resFromChild != null)
                    return resFromChild;
            }
            return null;
        }
        private NodeView GetItemByID(NodeView nodeV, int nodeID)
        {
            NodeView res = null;
            for (int i = 0; i < nodeV.Children.Count; i++)
            {
                var anode = nodeV.Children[i];
                if (anode != null)
                {
                    if (anode.CustomID == nodeID)
                        return anode;
                    res = GetItemByID(anode, nodeID);
                }

                if (res != null)
                    return res;
            }

            return res;
        }

        /// <summary>
        /// Depth-first like GetItemByID and stops at the first match; a matching root is always
        /// selected directly.
        /// </summary>
        private bool SelectItemOfID(NodeTreeView treeView, int nodeID)
        {
            for (int i = 0; i < treeView.RootNodes.Count; i++)
            {
                if (treeView.RootNodes[i].CustomID == nodeID)
                {
                    treeView.RootNodes[i].IsSelected = true;
                    return true;
                }

                if (SelectItemOfID(treeView.RootNodes[i], nodeID))
                    return true;
            }
            return false;
        }
        private bool SelectItemOfID(NodeView nodeV, int nodeID)
        {
            for (int i = 0; i < nodeV.Children.Count; i++)
            {
                var anode = nodeV.Children[i];
                if (anode != null)
                {
                    if (anode.CustomID == nodeID)
                    {
                        // In a JointGeom tree, a node whose rigid body is hidden is represented by
                        // its parent, so the parent gets selected instead.
                        if (FColl.Ask.pGetTreeType.Invoke() == TreeHandler.eTree.JointGeom
                                && anode.ComplexExists
                                && !anode.Complex.RB.IsVisible)
                            nodeV.IsSelected = true;
                        else
                            anode.IsSelected = true;
                        return true;
                    }

                    if (SelectItemOfID(anode, nodeID))
                        return true;
                }
            }
            return false;
        }

        #endregion

        #region Helper
        /// <summary>
        /// Sets every value to null and keeps all keys, so ChildItem can still index any listed
        /// type.
        /// </summary>
        private void ResetChildForTypes()
        {
            for (int i = 0; i < ChildForNodeTypes.Count; i++)
                ChildForNodeTypes[ChildForNodeTypes.ElementAt(i).Key] = null;
        }

        private void OnOperationRequest(OpEventArgs e)
        {
            OpRequest?.Invoke(this, e);
        }

        #endregion

        /// <summary>
        /// The item's name is what a host list shows for this control.
        /// </summary>
        public override string ToString()
        {
            return ItemName;
        }
    }
}
