/*
 * A WPF tree control that shows model nodes, reacts to selection, and lets the user move, rename
 * and delete them. Selection changes are debounced by a render-priority timer before
 * SelectedTreeItemChanged is raised. Dragging a rigid-body node onto an editable rigid-body link
 * asks the editor to reparent it. Double-clicking a name switches the node into in-place editing,
 * which is committed with Return. Init must run before any drop, rename or timed selection: it
 * stores the scene handler, loader and editor methods, wires the timer tick and adds the Delete
 * key binding. UpdateTree swaps the full and visual node sources.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Input;

using GarviNia.ModelTree.DataHandling;
using GarviNia.ModelTree.TreeViewModel.Nodes;
using GarviNia.ModelTree.ItemManipulation;
using GarviNia.ModelTree.Command;
using GarviNia.ModelHandling;
using GLVisualizerNET;

namespace GarviNia.ModelTree.TreeViewModel
{    
    /// <summary>
    /// Interaction logic for ModelTreeView.xaml
    /// </summary>
    public partial class ModelTreeView : UserControl, IEditorControl
    {
        private SceneHandler vHandler;
        private SceneLoaderNET vLoader;
        private EditorMethods eM;
        #region Dependencies

        /// <summary>
        /// Font size as a dependency property, 12.0 unless set.
        /// </summary>
        public static readonly DependencyProperty FontSizeMProperty =
        DependencyProperty.Register("FontSizeM", typeof(double),
        typeof(ModelTreeView), new PropertyMetadata(12.0));
        
        public double FontSizeM
        {
            get { return (double)GetValue(FontSizeMProperty); }
            set { SetValue(FontSizeMProperty, value); }
        }

        /// <summary>
        /// Registered without metadata, so it starts as null; Clear resets it to null and
        /// UpdateTree assigns the visual tree.
        /// </summary>
        public static readonly DependencyProperty VisualSourceProperty =
            DependencyProperty.Register("VisualSource", typeof(NodeTreeView),
                typeof(ModelTreeView));

        public NodeTreeView VisualSource
        {
            get { return (NodeTreeView)GetValue(VisualSourceProperty); }
            set{ SetValue(VisualSourceProperty, value); }
        }

        #endregion Dependencies
        
        public ModelTreeView()
        {
            InitializeComponent();
        }
        #region Execute Methods
        #region Selection
        private NodeBase SelectedNode { get; set; } = null;
        public ContextMenu CtxMenu { get; set; } = new ContextMenu();
        
        /// <summary>
        /// Debounce window in milliseconds, applied as the timer interval in Init.
        /// </summary>
        private readonly double SelChangeTimeThrsh = 120.0;
        private DispatcherTimer selTimer = new DispatcherTimer(DispatcherPriority.Render);
        /// <summary>
        /// Sender of the most recent SelectedItemChanged, kept so the timer tick can read the
        /// tree's current selection.
        /// </summary>
        private object SelItemChngSender = null;
         
        /// <summary>
        /// Timer tick: stops the timer so each burst of changes is handled once. A null selection
        /// clears SelectedNode and raises the event with null. A non-selectable item makes the
        /// previous SelectedNode selected again, so the selection snaps back and no event is
        /// raised. A selectable item becomes SelectedNode, is scrolled into view and is reported.
        /// </summary>
        private void SelectedItemChangeExecute(object sender, EventArgs e)
        {
            selTimer.Stop();
            if (SelItemChngSender is TreeView)
            {
                TreeView treeView = SelItemChngSender as TreeView;

                if (treeView.SelectedItem == null)
                {
                    SelectedNode = null;
                    EventSelectedTreeItemChangedFire(SelectedNode);
                }
                else
                {
                    // The cast assumes every tree item is a NodeBase.
                    if (!((NodeBase)treeView.SelectedItem).IsSelectable)
                    {
                        if (SelectedNode != null)
                        {
                            SelectedNode.IsSelected = true;
                        }
                    }
                    else
                    {
                        SelectedNode = (NodeBase)treeView.SelectedItem;
                        ItemsControl selectedItem = NodeHandler.GetTreeViewItemByNode(modelTree, SelectedNode);
                        if (selectedItem != null) selectedItem.BringIntoView();
                        EventSelectedTreeItemChangedFire(SelectedNode);
                    }
                }
            }
        }

        /// <summary>
        /// Restarting the timer on every change means only the last selection of a burst is
        /// processed. For example, holding an arrow key across five items within 120 ms each
        /// handles only the fifth item, 120 ms after the last change.
        /// </summary>
        private void ModelTreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            SelItemChngSender = sender;
            if(selTimer.IsEnabled) selTimer.Stop();
            selTimer.Start();
        }
        
        /// <summary>
        /// Selects the node under the pointer before a context menu opens, so the menu acts on that
        /// node. Non-selectable nodes are left unselected.
        /// </summary>
        private void ModelTreeView_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.OriginalSource is FrameworkElement && ((FrameworkElement)e.OriginalSource).DataContext is NodeBase)
            {
                var clickedItem = (NodeBase)((FrameworkElement)e.OriginalSource).DataContext;
                if (clickedItem.IsSelectable) clickedItem.IsSelected = true;
            }
        }

        /// <summary>
        /// Records the press point in window coordinates and arms dragging only when the press
        /// lands on a node; any other target disarms it.
        /// </summary>
        private void ModelTreeView_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (((FrameworkElement)e.OriginalSource).DataContext is NodeBase)
            {
                dragStart = e.GetPosition(null);
                dragStarted = true;
            }
            else
            {
                dragStarted = false;
            }
        }

        /// <summary>
        /// A drag starts once movement exceeds the system minimum on either axis while staying
        /// under five times the minimum on both. If the minimum were 4 px, a move of 6 px right and
        /// 2 px down starts a drag, but a jump of 25 px does not. DoDragDrop blocks until the drop
        /// ends, so IsDragging only guards against re-entry during that call.
        /// </summary>
        private void ModelTreeView_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed && dragStarted && !IsDragging)
            {
                Point position = e.GetPosition(null);                
                double distX = Math.Abs(position.X - dragStart.X);
                double distY = Math.Abs(position.Y - dragStart.Y);
                if ((distX > SystemParameters.MinimumHorizontalDragDistance || distY > SystemParameters.MinimumVerticalDragDistance) && distX < ((5.0) * SystemParameters.MinimumHorizontalDragDistance) && distY < 5.0 * SystemParameters.MinimumVerticalDragDistance)
                {
                    IsDragging = true;
                    StartDrag();
                    IsDragging = false;                  
                }
            }
        }
        #endregion Selection
        #region DataSource
        #region DragDrop
        /// <summary>
        /// Set only around StartDrag; checked by MouseMove.
        /// </summary>
        bool IsDragging = false;
        /// <summary>
        /// Armed by a left press on a node and cleared after every drop.
        /// </summary>
        bool dragStarted = false;
        Point dragStart;
        private void ModelTreeView_DragEnter(object sender, DragEventArgs e)
        {
            
        }
        /// <summary>
        /// Removes the drop highlight from the node the pointer is leaving.
        /// </summary>
        private void ModelTreeView_DragLeave(object sender, DragEventArgs e)
        {
            NodeBase dropTarget = null;
            // find the TreeNode to work with
            if (e.OriginalSource is FrameworkElement && ((FrameworkElement)e.OriginalSource).DataContext is NodeBase)
            {
                dropTarget = (NodeBase)((FrameworkElement)e.OriginalSource).DataContext;
            }

            if (dropTarget != null)
            {
                dropTarget.IsDragDropTarget = false;              
            }
        }

        /// <summary>
        /// Sets the drag effect and highlight for the node under the pointer. Over anything that is
        /// not a node the effect is left unchanged. The event is marked handled in every case.
        /// </summary>
        private void ModelTreeView_DragOver(object sender, DragEventArgs e)
        {
            NodeBase dropTarget = null;
            // find the TreeNode to work with
            if (e.OriginalSource is FrameworkElement && ((FrameworkElement)e.OriginalSource).DataContext is NodeBase)
            {
                dropTarget = (NodeBase)((FrameworkElement)e.OriginalSource).DataContext;
            }

            if (dropTarget != null)
            {
                // gehört zum TreeView?
                // Drag Drop von und nach aussen ist verboten!
                if (IsDropAllowed(e.Data, dropTarget))
                    DropPermitted(e, dropTarget);
                else
                    DropProhibited(e, dropTarget);
            }
            e.Handled = true;
        }

        /// <summary>
        /// Completes a move. DragOver set Effects to Move or None, and StartDrag allows only Move,
        /// so Effects equals AllowedEffects only where the drop was permitted.
        /// </summary>
        private void ModelTreeView_Drop(object sender, DragEventArgs e)
        {                    
            NodeBase dropTarget = null;
            // find the TreeNode to work with
            if (e.OriginalSource is FrameworkElement && ((FrameworkElement)e.OriginalSource).DataContext is NodeBase)
            {
                dropTarget = (NodeBase)((FrameworkElement)e.OriginalSource).DataContext;
            }

            if (dropTarget != null)
            {
                dropTarget.IsDragDropTarget = false;

                // are drag and drop allowed?
                if (e.Effects == e.AllowedEffects)
                {
                    // The target is resolved with the Add operation and the dragged node with
                    // MoveDelInsert; their CustomIDs are what the editor command uses.
                    int newCustomParentID = dropTarget.GetNode(eNodeOp.Add).CustomID;
                    int newLinkChildID = -1;

                    NodeBase dragData = (NodeBase)e.Data.GetData(typeof(NodeBase));
                    int customDragItemId = dragData.GetNode(eNodeOp.MoveDelInsert).CustomID;
                        
                    // When the loader knows an axis joint for the target ID, the scene handler's
                    // parent link node replaces the target as the new parent.
                    if(vLoader.GetAxisJoint(newCustomParentID) != null) //if have sub tree
                    {
                        newLinkChildID = vHandler.GetChildLinkNode(newCustomParentID);
                        newCustomParentID = vHandler.GetParentLinkNode(newCustomParentID);
                    }
                                 
                    // A negative command ID means the move failed; DragLeave is reused to clear
                    // the highlight before the message is shown.
                    int dragCmdId = eM.Do.pMoveElement(customDragItemId, newCustomParentID);
                    if (dragCmdId < 0)
                    {                        
                        ModelTreeView_DragLeave(sender, e);
                        MessageBox.Show("Failed to move the Node:" + customDragItemId + " to Node element:" + newCustomParentID);
                    }                    
                }
            }
            // Drag state is reset whether or not the drop succeeded or had a target.
            dragStarted = false;
            IsDragging = false;
        }
        #region DragDropMethods
        /// <summary>
        /// A selection change still waiting on the timer is processed at once, so SelectedNode
        /// matches the tree's selection. The drag starts only when both refer to the same object.
        /// The node is packed under the NodeBase type key, which IsDropAllowed and Drop read back.
        /// </summary>
        private void StartDrag()
        {
            if (selTimer.IsEnabled) SelectedItemChangeExecute(selTimer, EventArgs.Empty);
            if(modelTree.SelectedItem != null && SelectedNode != null && ReferenceEquals(modelTree.SelectedItem, SelectedNode))
            {
                if (IsDragAllowed())
                {
                    NodeBase treeNode = (NodeBase)modelTree.SelectedItem;
                    DataObject dataObject = new DataObject(typeof(NodeBase), treeNode);
                    DragDropEffects dde = DragDrop.DoDragDrop(modelTree, dataObject, DragDropEffects.Move);
                }
            }
        }
        
        /// <summary>
        /// Only editable rigid bodies (links, tools or stock) that are not the root link can be
        /// dragged. Assumes SelectedNode is not null, which StartDrag checks first.
        /// </summary>
        private bool IsDragAllowed()
        {
            NodeView SelNode = SelectedNode.GetNode(eNodeOp.MoveDelInsert);
            return !SelNode.IsReadOnly && !SelNode.IsRootLinkNode && SelNode.IsRigidBody();
        }
        
        /// <summary>
        /// A drop needs node data in the payload, an editable rigid-body link as target, and a
        /// target other than the dragged node itself.
        /// </summary>
        private bool IsDropAllowed(IDataObject draggedData, NodeBase dragTarget)
        {
            if (draggedData.GetDataPresent(typeof(NodeBase)))
            {
                NodeView TargetView = dragTarget.GetNode(eNodeOp.Add);

                if (TargetView.IsRBLink() && !TargetView.IsReadOnly)
                {
                    NodeBase dragData = (NodeBase)draggedData.GetData(typeof(NodeBase));
                    if (dragData != dragTarget)
                        return true;
                }                
            }
            return false;
        }
        
        /// <summary>
        /// Marks the target as the highlighted drop site; the flag is cleared by DragLeave or Drop.
        /// </summary>
        private void DropPermitted(DragEventArgs e, NodeBase dragTarget)
        {
            e.Effects = DragDropEffects.Move;                        
            dragTarget.IsDragDropTarget = true;
        }
        
        private void DropProhibited(DragEventArgs e, NodeBase dragTarget)
        {
            e.Effects = DragDropEffects.None;            
        }
        #endregion DragDropMethods
        #endregion DataSource
        #region Rename
        /// <summary>
        /// Double-clicking the text of an editable node enables name editing, except for STL
        /// geometry nodes. It then gives keyboard focus to the first TextBox in the same panel. The
        /// event is marked handled in every case.
        /// </summary>
        private void ModelTreeView_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (((TreeView)sender).SelectedItem is NodeBase && e.OriginalSource.GetType() == typeof(System.Windows.Controls.TextBlock))
            {
                NodeBase clickedItem = (NodeBase)(((TreeView)sender).SelectedItem);

                if (!clickedItem.IsReadOnly)
                {
                    if (clickedItem.GetNode(eNodeOp.Rename).NType != eNodeType.STLGeometry)
                    {
                        clickedItem.NameEditing = true;                        
                    }

                    // Assumes the clicked TextBlock sits directly in a StackPanel.
                    StackPanel curPanel = (StackPanel)((TextBlock)e.OriginalSource).Parent;
                    int i = 0;
                    for (; i < curPanel.Children.Count; i++)
                    {
                        if (curPanel.Children[i].GetType() == typeof(System.Windows.Controls.TextBox))
                        {
                            break;
                        }
                    }
                    Keyboard.Focus(curPanel.Children[i]);
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// Return commits the name through the editor and leaves editing only if the rename
        /// succeeds; on failure editing stays open after the message. Escape discards the typed
        /// text through the lost-focus handler.
        /// </summary>
        private void TextBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                TextBox newTextBox = sender as System.Windows.Controls.TextBox;
                NodeBase clickedItem = (NodeBase)newTextBox.DataContext;
                int renameCustomID = clickedItem.GetNode(eNodeOp.Rename).CustomID;

                if (eM.Do.pSetNodeName(renameCustomID, newTextBox.Text)) clickedItem.NameEditing = false;
                else MessageBox.Show("Failed to rename element \"" + clickedItem.CustomName + "\" to \"" + newTextBox.Text + "\"!");
            }
            else if (e.Key == Key.Escape)
            {
                TextBox_LostFocus(sender, e);
            }
        }

        /// <summary>
        /// Ends editing by restoring the TextBox from the node's current name and writing that name
        /// back, so uncommitted text is dropped.
        /// </summary>
        private void TextBox_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            NodeBase clickedItem = (NodeBase)textBox.DataContext;

            if (clickedItem != null)
            {
                textBox.Text = clickedItem.CustomName;
                clickedItem.CustomName = textBox.Text;
                clickedItem.NameEditing = false;
            }
        }

        #endregion Rename


        #endregion DragDrop
        #endregion Execute Methods
        #region Events
        #region SelectedTreeItemChanged
        /// <summary>
        /// Raised with the debounced selection, or null when the selection is cleared.
        /// </summary>
        public delegate void tSelectedTreeItemChanged(NodeBase selectedNode);
        private tSelectedTreeItemChanged eSelectedTreeItemChanged;
        public event tSelectedTreeItemChanged SelectedTreeItemChanged
        {
            add{
                eSelectedTreeItemChanged += value;
            }
            remove{
                eSelectedTreeItemChanged -= value;
            }
        }
        private void EventSelectedTreeItemChangedFire(NodeBase selectedNode)
        {
            if (eSelectedTreeItemChanged != null) eSelectedTreeItemChanged(selectedNode);
        }
        #endregion SelectedTreeItemChanged
        #region OperationReq
        /// <summary>
        /// Raised to ask the host to carry out a command; in the shown code only the Delete key
        /// raises it, with Remove.
        /// </summary>
        public delegate void tOperationReq(ModelCMDHandler.eCmdType iCmdType);
        private tOperationReq eOperationReq;
        public event tOperationReq OperationReq
        {
            add {
                eOperationReq += value;
            }
            remove{
                eOperationReq -= value;
            }
        }
        private void EventFireOperationReq(ModelCMDHandler.eCmdType iCmdType)
        {
            if (eOperationReq != null) eOperationReq(iCmdType);
        }
        #endregion OperationReq
        #endregion Events

        #region Interface
        /// <summary>
        /// Full node tree, kept alongside the visual tree that the control displays.
        /// </summary>
        private NodeTreeView FullSource;
        public bool ModelLoaded = false;
      
        public int WorldFrameMarkerID = -1;

        #region IEditorControl
        /// <summary>
        /// Must be called once before use. Calling it again would attach the tick handler and key
        /// binding a second time.
        /// </summary>
        public void Init(ModellingData iModelData, EditorMethods iEdM)
        {
            vHandler = iModelData.ScHandler;
            vLoader = iModelData.ScLoader;
            eM = iEdM;

            selTimer.Interval = TimeSpan.FromMilliseconds(SelChangeTimeThrsh);
            selTimer.Tick += SelectedItemChangeExecute;

            InitKeyBindings();
        }
        /// <summary>
        /// Dispose only clears the tree sources.
        /// </summary>
        public void Dispose()
        {
            Clear();
        }
        public void Clear()
        {
            FullSource = null;
            VisualSource = null; //Clears the Tree in the Load
        }
        #endregion IEditorControl
        /// <summary>
        /// Clears first, so the old sources are dropped before the new full and visual trees are
        /// assigned.
        /// </summary>
        public void UpdateTree(TreeHandler.NodeTreeSource iSource)
        {
            Clear();
            FullSource = iSource.Full;
            VisualSource = iSource.Visual;
        }
        #endregion Interface

        /// <summary>
        /// Delete with no modifier keys is routed to Delete, which only raises OperationReq.
        /// </summary>
        private void InitKeyBindings()
        {
            List<KeyBinding> l_KeyBindings = new List<KeyBinding>() {
                new KeyBinding( new EditorBindingCMD(Delete), Key.Delete, ModifierKeys.None)
            };

            this.InputBindings.AddRange(l_KeyBindings);
        }

        private void Delete()
        {
            EventFireOperationReq(ModelCMDHandler.eCmdType.Remove);
        }

    }
}
