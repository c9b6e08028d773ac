/*
 * A tree of model nodes that tracks selection, moves rigid bodies by drag and drop, and renames
 * nodes in place. Init must run first to supply the scene handler, loader and editor methods that
 * selection, drops and renames call. UpdateTree then supplies the node sources. Selection looks up
 * the rigid body by the node's CustomID and raises SelectedTreeItemChanged. A drop maps complex
 * nodes to their RB node and axis joints to their parent link before asking the editor to move the
 * element.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using GLVisualizerNET;
using CalraDor;
using GarviNia.ModelTree.DataHandling;
using GarviNia.ModelHandling;
using GarviNia.ModelTree.Command;

namespace GarviNia.ModelTree.TreeViewModel
{
	public partial class ModelTreeView : UserControl, GarviNia.ModelTree.ItemManipulation.IEditorControl
	{
		#region Data / Properties

		public static readonly DependencyProperty FontSizeMProperty =
			DependencyProperty.Register("FontSizeM", typeof(double), typeof(ModelTreeView), new PropertyMetadata(12.0));

		/// <summary>
		/// The metadata default is one collection shared by every instance. The constructor sets a
		/// fresh collection on each instance, so actions added to one tree do not show up in
		/// another.
		/// </summary>
		public static readonly DependencyProperty CtxActionsProperty =
			DependencyProperty.Register("CtxActions", typeof(ObservableCollection<ContextAction>), typeof(ModelTreeView), new PropertyMetadata(new ObservableCollection<ContextAction>()));

		public static readonly DependencyProperty VisualSourceProperty =
			DependencyProperty.Register("VisualSource", typeof(NodeTreeView), typeof(ModelTreeView));

		#region Classes
		private SceneHandler vHandler;
		private SceneLoaderNET vLoader;
		private EditorMethods eM;
		#endregion
		#region Lists
		private NodeTreeView FullSource;

		private List<NodeView> ReferenceNodes = new List<NodeView>();
		#endregion
		#region Fields
		private NodeView fSelected = null;
		#endregion
		#region Properties
		/// <summary>
		/// Setting SelectedNode also resets VirtualSelected. StartDrag may then point
		/// VirtualSelected at a complex's RB node for drag checks, while SelectedNode keeps the
		/// node that was clicked.
		/// </summary>
		private NodeView SelectedNode
		{
			get { return fSelected; }
			set
			{
				fSelected = value;
				VirtualSelected = fSelected;
			}
		}
		private NodeView VirtualSelected { get; set; }
		public RIGID_BODY_NET_2 SelectedRigidBody { get; private set; }
		#endregion
		#region Others
		/// <summary>
		/// dragStart is the mouse position at the press. dragStarted is true only when the press
		/// landed on a node. IsDragging blocks a second drag while DoDragDrop is running.
		/// </summary>
		private Point dragStart;
		private bool IsDragging = false;
		private bool dragStarted = false;
		public bool ModelLoaded = false;

		public int WorldFrameMarkerID = -1;
		#endregion



		public double FontSizeM
		{
			get { return (double)GetValue(FontSizeMProperty); }
			set { SetValue(FontSizeMProperty, value); }
		}

		public ObservableCollection<ContextAction> CtxActions
		{
			get { return (ObservableCollection<ContextAction>)GetValue(CtxActionsProperty); }
			set { SetValue(CtxActionsProperty, value); }
		}


		public NodeTreeView VisualSource
		{
			get { return (NodeTreeView)GetValue(VisualSourceProperty); }
			set { SetValue(VisualSourceProperty, value); }
		}


		#endregion

		public ModelTreeView()
		{
			SetValue(CtxActionsProperty, new ObservableCollection<ContextAction>());
			InitializeComponent();
		}

		#region Events

		public delegate void tSelectedTreeItemChanged(object selectedNode);
		public event tSelectedTreeItemChanged SelectedTreeItemChanged
		{
			add
			{
				eSelectedTreeItemChanged += value;
			}
			remove
			{
				eSelectedTreeItemChanged -= value;
			}
		}
		tSelectedTreeItemChanged eSelectedTreeItemChanged;
		private void EventSelectedTreeItemChangedFire(NodeView selectedNode)
		{
			if (eSelectedTreeItemChanged != null)
				eSelectedTreeItemChanged(selectedNode);
		}


		private void ModelTreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
		{
			if (!(sender is TreeView)) return;

			TreeView tView = sender as TreeView;

			if (tView.SelectedItem == null)
			{
				SelectedNode = null;
				SelectedRigidBody = null;
				EventSelectedTreeItemChangedFire(SelectedNode);
				return;
			}
			else if (!((NodeView)tView.SelectedItem).IsSelectable)
			{
				if (SelectedNode != null)
					SelectedNode.IsSelected = true;
			}
			else
			{
				SelectedNode = (NodeView)tView.SelectedItem;
				// vLoader is set by Init, so a selection made before Init cannot resolve the rigid
				// body.
				SelectedRigidBody = vLoader.GetRigidBody(SelectedNode.CustomID);

				ItemsControl tSelectedItem = NodeHandler.GetTreeViewItemByNode(modelTree, SelectedNode);

				if (tSelectedItem != null)
				{
					tSelectedItem.BringIntoView();
				}
				EventSelectedTreeItemChangedFire(SelectedNode);
			}
			return;
		}

		private void ModelTreeView_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
		{
			if (e.OriginalSource is FrameworkElement && ((FrameworkElement)e.OriginalSource).DataContext is NodeView)
			{
				NodeView tData = (NodeView)((FrameworkElement)e.OriginalSource).DataContext;
				if (tData.IsSelectable)
					tData.IsSelected = true;
			}
		}

		private void ModelTreeView_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			if (((FrameworkElement)e.OriginalSource).DataContext is NodeView)
			{
				dragStart = e.GetPosition(null);
				dragStarted = true;
			}
			else dragStarted = false;
		}

		private void ModelTreeView_MouseMove(object sender, MouseEventArgs e)
		{

			// Example: with a minimum drag distance of 4 px, a 10 px move starts a drag, but a 3
			// px or a 25 px move does not.
			if (e.LeftButton == MouseButtonState.Pressed && dragStarted && !IsDragging)
			{

				Point position = e.GetPosition(null);

				double dif_x = Math.Abs(position.X - dragStart.X);
				double dif_y = Math.Abs(position.Y - dragStart.Y);

				// Do not start drag, if the drag was too small (most likely a click)
				// Prevent dragging over the whole screen
				if ((dif_x > SystemParameters.MinimumHorizontalDragDistance ||
				(dif_y > SystemParameters.MinimumVerticalDragDistance)) &&
				(dif_x < 5 * SystemParameters.MinimumHorizontalDragDistance) &&
				(dif_y < 5 * SystemParameters.MinimumVerticalDragDistance))
				{
					IsDragging = true;
					// DoDragDrop blocks until the drop ends, so IsDragging stays true for the
					// whole operation.
					StartDrag();
					IsDragging = false;
				}
			}
		}

		private void ModelTreeView_DragEnter(object sender, DragEventArgs e)
		{
		}

		private void ModelTreeView_DragLeave(object sender, DragEventArgs e)
		{
			NodeView tTarget = null;
			if (e.OriginalSource is FrameworkElement && ((FrameworkElement)e.OriginalSource).DataContext is NodeView)
			{
				// The node is fetched again by CustomID from VisualSource so that the highlight
				// flag is cleared on the node the visual tree holds.
				tTarget = NodeHandler.GetNodeByID(VisualSource, ((NodeView)((FrameworkElement)e.OriginalSource).DataContext).CustomID);
			}

			if(tTarget != null)
			{
				tTarget.IsDragDropTarget = false;
			}
		}

		private void ModelTreeView_DragOver(object sender, DragEventArgs e)
		{
			NodeView tTarget = null;
			if (e.OriginalSource is FrameworkElement && ((FrameworkElement)e.OriginalSource).DataContext is NodeView)
			{
				tTarget = NodeHandler.GetNodeByID(VisualSource, ((NodeView)((FrameworkElement)e.OriginalSource).DataContext).CustomID);
			}

			if (tTarget != null)
			{
				if (IsDropAllowed(e.Data, tTarget))
					DropPermitted(e, tTarget);
				else
					DropProhibited(e, tTarget);
			}
			// The event is marked handled in every case so that the Effects chosen here are kept.
			e.Handled = true;
		}

		private void ModelTreeView_Drop(object sender, DragEventArgs e)
		{
			NodeView tTarget = null;
			if (e.OriginalSource is FrameworkElement && ((FrameworkElement)e.OriginalSource).DataContext is NodeView)
			{
				tTarget = NodeHandler.GetNodeByID(VisualSource, ((NodeView)((FrameworkElement)e.OriginalSource).DataContext).CustomID);
			}

			if (tTarget != null)
			{
				tTarget.IsDragDropTarget = false;
				// StartDrag offers only Move, so this check passes only when DragOver allowed the
				// move.
				if (e.Effects == e.AllowedEffects)
				{
					int tTargetID = tTarget.CustomID;
					// For both the target and the dragged node, a complex node is replaced by the
					// ID of its RB node.
					if(tTarget.ComplexExists)
						tTargetID = tTarget.Complex.RB.CustomID;

					int oldParentID = -1;

					NodeView draggedData = (NodeView)e.Data.GetData(typeof(NodeView));
					int tDraggedID = draggedData.CustomID;
					if (draggedData.ComplexExists)
						tDraggedID = draggedData.Complex.RB.CustomID;


					// Dropping onto an axis joint reparents under the joint's parent link node
					// instead.
					if (vLoader.GetAxisJoint(tTargetID) != null)
					{
						oldParentID = vHandler.GetChildLinkNode(tTargetID);
						tTargetID = vHandler.GetParentLinkNode(tTargetID);
					}

					int result = eM.Do.pMoveElement(tDraggedID, tTargetID);

					// A negative result from pMoveElement means the move failed. The highlight is
					// cleared and the failure is reported.
					if (result < 0)
					{
						ModelTreeView_DragLeave(sender, e);
						MessageBox.Show(String.Concat("Failed to move the Node:",tDraggedID," to Node element:",tTargetID));
					}
				}
			}

			dragStarted = false;
			IsDragging = false;

			// Undoes the redirect to the RB node that StartDrag made through SetVirtualNodeToRB.
			VirtualSelected = SelectedNode;
		}



		#endregion

		#region Dragging
		private void StartDrag()
		{

			if (modelTree.SelectedItem != null && SelectedNode != null)
			{
				SetVirtualNodeToRB();
				if (IsDragAllowed())
				{
					//This is a workaround. To perform a drag and drop with a treeview, the selected datacontext is needed (binded)
					NodeView DragData = (NodeView)modelTree.SelectedItem;
					// The payload is the tree's selected NodeView, which DragOver and Drop read
					// back by type.
					DataObject DraggedData = new DataObject(DragData);

					DragDropEffects de = DragDrop.DoDragDrop(modelTree, DraggedData, DragDropEffects.Move);
				}
			}
		}

		private bool IsDragAllowed()
		{
			// Only rigid bodies that are editable and are not the root link can be dragged. The
			// check runs against the RB node when the selection is a complex.
			return !VirtualSelected.IsReadOnly && !VirtualSelected.IsRootLinkNode && VirtualSelected.IsRigidBody();
		}

		private bool IsDropAllowed(IDataObject draggedData, NodeView dragTarget)
		{
			if (draggedData.GetDataPresent(typeof(NodeView)))
			{
				Boolean tIsAxis = (vLoader.GetAxisJoint(dragTarget.CustomID) != null);
				NodeView tDragTarget = dragTarget;
				if (dragTarget.ComplexExists)
					tDragTarget = dragTarget.Complex.RB;

				// The target must be a writable RB link. The self-drop check compares the payload
				// with the node under the pointer, not with its RB node.
				if (tDragTarget.IsRBLink() && !tDragTarget.IsReadOnly)
				{
					NodeView DraggedData = (NodeView)draggedData.GetData(typeof(NodeView));
					if (DraggedData != dragTarget)
						return true;
				}
			}
			return false;
		}

		private void DropPermitted(DragEventArgs e, NodeView dragTarget)
		{
			e.Effects = DragDropEffects.Move;
			// The highlight set here is cleared by DragLeave and Drop. DropProhibited leaves the
			// flag as it is.
			dragTarget.IsDragDropTarget = true;
			
		}
		private void DropProhibited(DragEventArgs e, NodeView dragTarget)
		{
			e.Effects = DragDropEffects.None;
		}
		#endregion

		#region EditorStates

		private void SetVirtualNodeToRB()
		{
			if (SelectedNode.ComplexExists)
				VirtualSelected = SelectedNode.Complex.RB;
			else
				VirtualSelected = SelectedNode;
		}

		#endregion

		#region NameChanged
		private void ModelTreeView_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			// Acts only when the double-click lands on a name TextBlock of a selected node. The
			// event is handled in every case, so the tree's own double-click handling never sees
			// it.
			if (((TreeView)sender).SelectedItem is NodeView && e.OriginalSource.GetType() == typeof(TextBlock))
			{
				NodeView tNodeData = (NodeView)((TreeView)sender).SelectedItem;
				if (!tNodeData.IsReadOnly)
				{
					// STL geometry nodes are not switched into editing mode, although focus still
					// moves to their TextBox.
					if (tNodeData.NType != eNodeType.STLGeometry)
					{
						tNodeData.NameEditing = true;
					}
					// Textblock is contained in stackpanel together with TBox
					StackPanel panel = (StackPanel)((TextBlock)e.OriginalSource).Parent;
					// Saves some lines - i is set to the stackpanel position of the textbox
					int i = 0;
					for (; i < panel.Children.Count; i++)
					{
						if (panel.Children[i].GetType() == typeof(TextBox))
						{
							break;
						}
					}
					// Enter editing mode for the textbox
					Keyboard.Focus(panel.Children[i]);
				}
			}
			e.Handled = true;
		}

		private void TextBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return)
			{
				TextBox tbox = sender as TextBox;
				NodeView tView = (NodeView)tbox.DataContext;
				// The name is changed in the scene first, and the view name changes only if that
				// succeeds.
				if (vHandler.SetNodeName(tView.CustomID, tbox.Text))
				{
					tView.CustomName = tbox.Text;
                    // Below permission level 2 in the JointGeom tree, the complex's RB node is
                    // renamed as well, so both nodes keep the same name.
                    if ((int)eM.Ask.pGetPermissionLevel() < 2)
                    {
                        if (eM.Ask.pGetTreeType() == TreeHandler.eTree.JointGeom)
                        {
                            if (tView.ComplexExists)
                            {
                                tView.Complex.RB.CustomName = tbox.Text;
                                vHandler.SetNodeName(tView.Complex.RB.CustomID, tbox.Text);
                            }
                        }
                    }
					tView.NameEditing = false;
				}
				else
					MessageBox.Show("Failed to rename element \"" + tView.CustomName + "\" to \"" + tbox.Text + "\"!");
			}
			else if (e.Key == Key.Escape)
			{
				// Escape reuses the lost-focus path, which reverts the text and ends editing.
				TextBox_LostFocus(sender, e);
			}
		}

		private void TextBox_LostFocus(object sender, RoutedEventArgs e)
		{
			TextBox tbox = sender as TextBox;
			NodeView tView = (NodeView)tbox.DataContext;
			if (tView != null)
			{
				// Restores the box from the node's stored name, so an unconfirmed edit is dropped.
				tbox.Text = tView.CustomName;
				tView.CustomName = tbox.Text;
				tView.NameEditing = false;
			}
		}
		#endregion


		/// <summary>
		/// Must be called before any selection, drag or rename, because those use vLoader, vHandler
		/// and eM.
		/// </summary>
		public void Init(ModellingData iModelData, EditorMethods iEdM)
		{
			vHandler = iModelData.ScHandler;
			vLoader = iModelData.ScLoader;
			eM = iEdM;
		}

		/// <summary>
		/// Diese Instanz wird jetzt gelöscht.
		/// </summary>
		public void Dispose()
		{
			Clear();
		}

		/// <summary>
		/// Gets executed on close
		/// </summary>
		public void Clear()
		{
			// Releases only the node sources and the reference list. The scene handler, loader and
			// editor methods stay set.
			FullSource = null;
			VisualSource = null;

			ReferenceNodes.Clear();
		}

		public void UpdateTree(TreeHandler.NodeTreeSource iSource)
		{
			Clear();

			FullSource = iSource.Full;
			VisualSource = iSource.Visual;

			// The list from iSource is held by reference, not copied, so later changes to it show
			// up here.
			ReferenceNodes = iSource.ReferenceChoice;
		}
	}
}
