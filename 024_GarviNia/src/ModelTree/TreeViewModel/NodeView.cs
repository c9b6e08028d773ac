using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using GarviNia.ModelTree.DataHandling;

namespace GarviNia.ModelTree.TreeViewModel
{
	/// <summary>
	/// View model for one tree node; holds its NodeData and raises change notifications for the
	/// bound tree item.
	/// </summary>
	public class NodeView : INotifyPropertyChanged
	{
		#region Constructor.
		/// <summary>
		/// A node created without a parent is a root and is not added to any Children collection.
		/// </summary>
		public NodeView() : this(null) { }
		public NodeView(NodeView iParent)
		{
			// NodeData must exist before SetParent is called on it, and Parent must be assigned
			// before SetChild, because the new child is added to the parent's Children at once.
			Node = new NodeData();
			Parent = iParent;
			Node.SetParent(this);
			if (Parent != null)
				Parent.SetChild(this);
		}
		#endregion

		#region Access methods for getting SubtreeMeasure, JointData, EditorData and ToolData from the node data.
		/// <summary>
		/// The measure point container of the subtree, with the node as its root node.
		/// </summary>
		public SubtreeMeasure SD { get { return Node.SM; } }
		/// <summary>
		/// Joint related data for the joint represented by the node.
		/// </summary>
		public JointData JData { get { return Node.JD; } }
		/// <summary>
		/// Data from the NC editor, for all nodes.
		/// </summary>
		public EditorData ED { get { return Node.ED; } }
		/// <summary>
		/// Tool data, used for tools, stocks and stylus tips - non-mandatory.
		/// </summary>
		public ToolData TData { get { return Node.Tool; } }
		#endregion

		#region Data access methods. For UI usage templates.
		private readonly NodeView Parent;
		public ObservableCollection<NodeView> Children { get; set; } = new ObservableCollection<NodeView>();
		/// <summary>
		/// The children that are flagged as visible.
		/// </summary>
		public ObservableCollection<NodeView> VisualChildren
		{
			get
			{
				// A new collection is built on every read, so it is a snapshot; later edits to
				// Children or IsVisible reach the UI only when this property is read again.
				ObservableCollection<NodeView> visible = new ObservableCollection<NodeView>();
				foreach (NodeView child in Children)
				{
					if (child.IsVisible)
						visible.Add(child);
				}
				return visible;
			}
		}
		/// <summary>
		/// Flag for tagging nodes.
		/// </summary>
		public int CustomID
		{
			get { return Node.CustomID; }
			set { Node.CustomID = value; }
		}
		/// <summary>
		/// Data storage for connection between tree and 3D model.
		/// </summary>
		public int SceneID { get { return Node.SceneID; } }
		/// <summary>
		/// The node type.
		/// </summary>
		public eNodeType NType /* 'NodeType' conflicts with class of the same name. */
		{
			get { return Node.Type; }
			set
			{
				Node.Type = value;
				// The icon is derived from the type, so bindings to ImgPath refresh when the type
				// changes.
				OnPropertyChanged("ImgPath");
			}
		}
		/// <summary>
		/// A display name. Merges the 'CustomName' field with the 'TechnicalName' field.
		/// </summary>
		public string FullName { get { return Node.CustomName + Node.TechnicalName; } }
		/// <summary>
		/// A node name, defined by the user.
		/// </summary>
		public string CustomName
		{
			get { return Node.CustomName; }
			set
			{
				Node.CustomName = value;
				OnPropertyChanged("CustomName");
				// FullName joins the two names with no separator, e.g. "Spindle" and "_J1" give
				// "Spindle_J1".
				OnPropertyChanged("FullName");
			}
		}
		/// <summary>
		/// A node name, defined by the system.
		/// </summary>
		public string TechnicalName
		{
			get { return Node.TechnicalName; }
			set
			{
				Node.TechnicalName = value;
				OnPropertyChanged("TechnicalName");
				OnPropertyChanged("FullName");
			}
		}
		/// <summary>
		/// Condition telling if name editing is on or off.
		/// </summary>
		public bool NameEditing
		{
			get
			{
				return fNameEditing;
			}
			set
			{
				if (fNameEditing != value)
				{
					fNameEditing = value;
					// The two visibilities are always opposite, so exactly one of the edit box and
					// the name label is shown.
					OnPropertyChanged("NameTextBox");
					OnPropertyChanged("NameTextBlock");
				}
			}
		}
		/// <summary>
		/// Condition for visibility of the node editing TextBox.
		/// </summary>
		public Visibility NameTextBox { get { return NameEditing ? Visibility.Visible : Visibility.Collapsed; } }
		/// <summary>
		/// Condition for visibility of the node name TextBox.
		/// </summary>
		public Visibility NameTextBlock { get { return NameEditing ? Visibility.Collapsed : Visibility.Visible; } }
		/// <summary>
		/// Path to the icon that is associated with the node.
		/// </summary>
		public string ImgPath
		{
			get
			{
				// For an assembled mechanism whose rigid body is a tool or stock, the icon follows
				// the rigid body's type rather than this node's own.
				if (ComplexExists && Complex.RB.IsStockTool())
					return NodeImage.GetPath(GetType().Assembly.GetName().Name, Complex.RB.NType);
				else
					return NodeImage.GetPath(GetType().Assembly.GetName().Name, NType);
			}
		}
		/// <summary>
		/// Condition telling if the node is in collision.
		/// </summary>
		public bool IsColliding
		{
			get { return Node.InCollision; }
			set
			{
				if (Node.InCollision != value)
				{
					Node.InCollision = value;
					// BackColor depends on InCollision. If the joint's setter echoes back to this
					// node, it stops at the equality check above.
					OnPropertyChanged("BackColor");

					//Update the NodeViewSubType object representing the joint.
					if (ComplexExists && Complex.RB.CustomID == CustomID)
						Complex.Joint.IsColliding = value;
				}
			}
		}
		/// <summary>
		/// Condition telling if the name can be changed for the node or not.
		/// </summary>
		public bool IsReadOnly
		{
			get { return Node.IsReadOnly; }
			set
			{
				if (Node.IsReadOnly != value)
				{
					Node.IsReadOnly = value;
					OnPropertyChanged("IsReadOnly");
				}
			}
		}
		/// <summary>
		/// Condition telling if the node can be selected.
		/// </summary>
		public bool IsSelectable
		{
			get { return Node.IsSelectable; }
			set
			{
				if (Node.IsSelectable != value)
				{
					Node.IsSelectable = value;
					OnPropertyChanged("IsSelectable");
				}
			}
		}
		/// <summary>
		/// The color displayed for the node in the tree.
		/// </summary>
		public SolidColorBrush BackColor
		{
			get
			{
				//In descending order of priority.
				SolidColorBrush retVal = NormalColor;
				// Later assignments override earlier ones, so drop-target colour wins over
				// collision colour.
				if (Node.InCollision)
					retVal = CollisionColor;
				if (IsDragDropTarget)
					retVal = DropTargetColor;
				return retVal;
			}
		}
		/// <summary>
		/// Flag for tagging the node as selected.
		/// </summary>
		public bool IsSelected
		{
			get
			{
				return fIsSelected;
			}
			set
			{
				if (fIsSelected != value)
				{
					fIsSelected = value;
					OnPropertyChanged("IsSelected");
				}
			}
		}
		/// <summary>
		/// Flag for tagging the node as expanded.
		/// </summary>
		public bool IsExpanded
		{
			get
			{
				return fIsExpanded;
			}
			set
			{
				if (fIsExpanded != value)
				{
					fIsExpanded = value;
					// Expanding a node expands every ancestor up to the root. The recursion ends
					// at the root or at the first ancestor that is already expanded, because the
					// setter only acts on a change.
					OnPropertyChanged("IsExpanded");
					//Make sure that the parent is also expanded if the node is expanded.
					if (fIsExpanded && Parent != null)
						Parent.IsExpanded = true;
				}
			}
		}
		/// <summary>
		/// Flag for tagging the node as target for drag & drop.
		/// </summary>
		public bool IsDragDropTarget
		{
			get
			{
				return fIsDragDropTarget;
			}
			set
			{
				if (fIsDragDropTarget != value)
				{
					fIsDragDropTarget = value;
					OnPropertyChanged("BackColor");
				}
			}
		}
		/// <summary>
		/// Flag for tagging the node as the root node of an assembly that has been linked to the main tree.
		/// </summary>
		public bool IsRootLinkNode
		{
			get { return Node.IsRootLinkNode; }
			set { Node.IsRootLinkNode = value; }
		}
		/// <summary>
		/// Flag for tagging the node as a node that hosts the XMCS and data for fixturing.
		/// </summary>
		public bool IsFixtureElem
		{
			get { return Node.IsFixtureElement; }
			set { Node.IsFixtureElement = value; }
		}
		/// <summary>
		/// Access method to see if the node represents an assembled mechanism.
		/// </summary>
		public bool ComplexExists { get { return Complex != null && Complex.IsComplete(); } }
		/// <summary>
		/// Flag used for marking tree nodes as displayable or not.
		/// </summary>
		public bool IsVisible { get; set; } = true;
		/// <summary>
		/// Set only for view nodes that store mechanism assemblies.
		/// </summary>
		public JointLink Complex { get; private set; } = null;
		/// <summary>
		/// Returns the parent NodeView object whatever the node type.
		/// </summary>
		/// <returns></returns>
		public NodeView GetParent() { return Parent; }
		/// <summary>
		/// When the parent holds an assembled mechanism, its rigid body's scene ID is returned
		/// instead of the parent's own.
		/// </summary>
		public int GetParentSceneID() { if (Parent.ComplexExists) return Parent.Complex.RB.SceneID; else return Parent.SceneID; }
		public bool GetParentIsRotOrTranslJoint()
		{
			// A root node has no parent and so reports false.
			return Parent != null ? Parent.NType == eNodeType.RotationalJoint || Parent.NType == eNodeType.TranslationalJoint : false;
		}
		public bool IsRBLink() { return NType == eNodeType.RigidBodyLink || NType == eNodeType.RigidBodyLinkNoSTL; }
		public bool IsRigidBody() { return IsRBLink() || IsStockTool(); }
		public bool IsStockTool() { return NType == eNodeType.Tool || NType == eNodeType.Stock; }
		public bool IsJointNode() { return NType == eNodeType.FixedJoint || NType == eNodeType.RelativeFixedJoint || NType == eNodeType.RotationalJoint || NType == eNodeType.TranslationalJoint || NType == eNodeType.SubTreeJoint; }
		/// <summary>
		/// Make a non-linked reference to a NodeView object that is a child.
		/// </summary>
		/// <param name="child"></param>
		public void SetChild(NodeView child)
		{
			Children.Add(child);
		}
		/// <summary>
		/// Link this node and the argument in a JointLink, on both sides.
		/// </summary>
		/// <param name="iNode"></param>
		/// <returns></returns>
		public bool SetComplexNode(NodeView iNode)
		{
			if (!(iNode.NType == eNodeType.MachineRoot || iNode.NType == 0) && !(iNode.NType == eNodeType.STLGeometry))
			{
				//Assign the new NodeView object as a child.
				if (IsRigidBody())
					Complex = new JointLink(iNode, this);
				else
					Complex = new JointLink(this, iNode);
				//Fix the pointer, if the JointLink has not been created from the perspective of the rigid body.
				if (!iNode.ComplexExists)
					iNode.SetComplexNode(this);
				// The reverse call gives the other node its own JointLink. Recursion stops once
				// this node's link is complete, because ComplexExists is then true on the way
				// back.
				return true;
			}
			return false;
		}
		/// <summary>
		/// Get the node this maintains complex relationships with.
		/// </summary>
		/// <returns></returns>
		public NodeView GetComplexPair()
		{
			if (ComplexExists)
			{
				if (this == Complex.Joint)
					return Complex.RB;
				if (this == Complex.RB)
					return Complex.Joint;
			}
			// A node with no complete link, or one that is on neither side of it, is its own pair.
			return this;
		}
		//The methods to call for updating the measurement points.
		public void UpdateSTMeasPtTrafo(int changedNodeID, GLVisualizerNET.matH4 change) { Node.UpdateSubtreeMeasurePointTrafo(changedNodeID, change); }
		public void UpdateSubtreeElementsTransformation(GLVisualizerNET.matH4 change) { Node.UpdateSubtreeElementsTransformation(change); }
		public void UpdateMeasTrafo(int iChangedID, GLVisualizerNET.matH4 iChange) { Node.UpdateMeasTrafo(iChangedID, iChange); }
		#endregion
		#region Protected members.
		private readonly NodeData Node;
		private bool fIsSelected = false;
		/// <summary>
		/// Nodes start expanded.
		/// </summary>
		private bool fIsExpanded = true;
		private bool fNameEditing = false;
		private bool fIsDragDropTarget = false;

		/// <summary>
		/// These brushes are static, so every node shares the same instances.
		/// </summary>
		private static readonly SolidColorBrush NormalColor = new SolidColorBrush(Colors.Transparent);
		private static readonly SolidColorBrush CollisionColor = new SolidColorBrush(Colors.Pink);
		private static readonly SolidColorBrush DropTargetColor = new SolidColorBrush(Colors.Lime);
		#endregion
		public override bool Equals(object obj)
		{
			if (obj is NodeView)
			{
				// Two views count as equal when both CustomID and TechnicalName match, even if
				// they are different objects.
				return ((NodeView)obj).CustomID == CustomID && ((NodeView)obj).TechnicalName == TechnicalName;
			}
			return false;
		}
		public override int GetHashCode()
		{
			return CustomID.GetHashCode() ^ (TechnicalName?.GetHashCode() ?? 0);
		}
		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string propertyName)
		{
			// PropertyChanged is null while nothing is subscribed.
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
