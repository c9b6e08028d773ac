using System.Collections.ObjectModel;

namespace GarviNia.ModelTree.TreeViewModel
{
    /// <summary>
    /// This class is tree for task viewer
    /// Holds the root nodes of the tree
    /// </summary>
    public class NodeTreeView
    {
        /// <summary>
        /// Roots are copied into this collection once; later changes to the source sequence are not
        /// reflected here.
        /// </summary>
        public ObservableCollection<NodeView> RootNodes { get; set; } = new ObservableCollection<NodeView>();
        /// <summary>
        /// Creates a tree from a collection of <c>NodeView</c> root instances
        /// </summary>
        /// <param name="roots">IEnumerable of type <c>NodeView</c></param>
        public NodeTreeView(System.Collections.Generic.IEnumerable<NodeView> roots)
        {
            // A null sequence throws here.
            foreach (NodeView item in roots)
            {
                this.RootNodes.Add(item);
            }
        }
    }
}
