/*
 * Adapters that expose model tree nodes as ISelectable items for a selection UI. NodeTreeViewItem
 * wraps a whole tree and builds one NodeBaseItem per root. Each NodeBaseItem wraps one node and
 * recursively wraps its visible children. The wrapper tree is built once at construction and is
 * not rebuilt afterwards.
 */
using System.Collections.ObjectModel;
using System.Windows;
using GarviNia.ModelTree.ItemManipulationWizard.MenuItems;
using GarviNia.ModelTree.TreeViewModel;
using GarviNia.ModelTree.TreeViewModel.Nodes;

namespace GarviNia.ModelTree.ItemManipulationWizard.MenuItems
{
    public class NodeBaseItem : ISelectable
    {
        public NodeBase Node { get; private set; } = null;
        public object Child { get; set; } = null;

        /// <summary>
        /// Reads and writes pass straight to the wrapped node, so selecting the item selects the
        /// node. Without a node it reads false and ignores writes.
        /// </summary>
        public bool IsSelected {
            get { return Node != null ? Node.IsSelected : false; }
            set {
                if (Node != null)
                    Node.IsSelected = value;
            }
        }

        public ObservableCollection<NodeBaseItem> NodeChildren { get; private set; } = new ObservableCollection<NodeBaseItem>();

        public Visibility Visible {
            get { return Visibility.Visible; }
            set { }
        }

        /// <summary>
        /// Packs the wrapped node into a new DataObject on each read, using the NodeView type as
        /// the format.
        /// </summary>
        public DataObject Data {
            get { return new DataObject(typeof(NodeView), Node); }
        }


        /// <summary>
        /// Hidden children are skipped together with their whole subtree. The node must not be
        /// null, because its children are read here.
        /// </summary>
        public NodeBaseItem(NodeBase iNode) {
            Node = iNode;
            for (int i = 0; i < Node.Children.Count; i++) {
                if (Node.Children[i].IsVisible)
                    NodeChildren.Add(new NodeBaseItem(Node.Children[i]));
            }
        }
    }

    public class NodeTreeViewItem : ISelectable
    {
        public NodeTreeView NodeTree { get; private set; } = null;
        public object Child { get; set; } = null;

        /// <summary>
        /// The tree as a whole can never be selected; writes are ignored.
        /// </summary>
        public bool IsSelected {
            get { return false; }
            set { }
        }

        public ObservableCollection<NodeBaseItem> NodeRoots { get; private set; } = new ObservableCollection<NodeBaseItem>();

        public Visibility Visible {
            get { return Visibility.Visible; }
            set { }
        }

        public DataObject Data {
            get { return new DataObject(typeof(NodeView), NodeTree); }
        }


        /// <summary>
        /// Roots are wrapped regardless of visibility; hidden nodes are left out only below the
        /// roots.
        /// </summary>
        public NodeTreeViewItem(NodeTreeView iNodeTree) {
            NodeTree = iNodeTree;
            for (int i = 0; i < NodeTree.RootNodes.Count; i++) {
                NodeRoots.Add(new NodeBaseItem(NodeTree.RootNodes[i]));
            }
        }
    }
}
