/*
 * A WPF tree control that reports selection and double-click to its owner as wizard operations
 * through OpRequestUI. TreeSource holds the root item and notifies bindings when it is replaced.
 * Each selection change sends ItemSelected with the node, or with null when the selected item is
 * not a NodeBaseItem, and then ChangeEnabled. A double-click anywhere in the tree requests Next,
 * whether or not a node is selected.
 */
using GarviNia.ModelTree.ItemManipulation;
using GarviNia.ModelTree.ItemManipulationWizard.MenuItems;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace GarviNia.ModelTree.ItemManipulationWizard
{
    public partial class TreeViewLight : UserControl, IMenuItemUI, IEditorControl, INotifyPropertyChanged
    {
        /// <summary>
        /// The last selected node, or null when the selected item is not a NodeBaseItem.
        /// </summary>
        NodeBaseItem SelectedNode;

        private NodeTreeViewItem _treeSource = null;

        /// <summary>
        /// The default font size is 12.
        /// </summary>
        public static readonly DependencyProperty FontSizeMProperty = DependencyProperty.Register("FontSizeM", typeof(double), typeof(TreeViewLight), new PropertyMetadata(12.0));
        public TreeViewLight()
        {
            InitializeComponent();
        }
       
        public NodeTreeViewItem TreeSource
        {
            get => _treeSource;
            set
            {
                _treeSource = value;
                OnPropertyChanged("TreeSource");
            }
        }

        public double FontSizeM
        {
            get => (double)GetValue(FontSizeMProperty);
            set => SetValue(FontSizeMProperty, value);
        }

        #region IMenuItemUI
        public event EditorPath.tOpRequestUI OpRequestUI;
        #endregion

        private void LightTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (sender is TreeView)
            {
                TreeView iTree = sender as TreeView;
                if (iTree.SelectedItem is NodeBaseItem)
                {
                    SelectedNode = (NodeBaseItem)iTree.SelectedItem;
                }
                else
                {
                    SelectedNode = null;
                }
                OnOperationRequest(eOperation.ItemSelected, SelectedNode);
                // ChangeEnabled follows ItemSelected, so the owner checks validity after it has
                // stored the new node.
                OnOperationRequest(eOperation.ChangeEnabled, null);
            }
        }

        private void LightTree_PreviewMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // A preview event, so it fires for a double-click anywhere in the tree, even with
            // nothing selected.
            OnOperationRequest(eOperation.Next);
        }

        private void OnOperationRequest(eOperation iReqOp, object iData = null)
        {
            // Raises the event without a null check, so a handler must be attached before any
            // selection or double-click.
            OpRequestUI(iReqOp, iData); ;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
