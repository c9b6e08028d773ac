/*
 * Wraps one NodeData record and exposes its fields and attributes as properties. Setters of the
 * properties that affect display raise a private change notice that the owning NodeBase container
 * receives. SetParent moves that subscription from the old container to the new one. Parent and
 * child lookups are delegated to the container, so a view without one returns null or -1. Type
 * tests group node types into rigid-body links, tool/stock and joints. Equality is by CustomID and
 * TechnicalName.
 */
using System;
using GarviNia.ModelTree.DataHandling;
using GarviNia.ModelTree.TreeViewModel.Nodes;

namespace GarviNia.ModelTree.TreeViewModel
{
    public class NodeView
    {
        /// <summary>
        /// Created in the constructor and given this view as its owner; never replaced.
        /// </summary>
        private readonly NodeData Node;
        private NodeBase Parent = null;

        #region Properties
        public SubtreeMeasure SD{ get { return Node.SD; } }
        public JointData JD{ get { return Node.JD; } }
        public EditorData ED{ get { return Node.ED; } }
        public ToolData Tool { get { return Node.Tool; } }
        public StockData Stock { get { return Node.Stock; } }

        public int CustomID
        {
            get { return Node.CustomID; }
            set { Node.CustomID = value; }
        }
        public int SceneID { get { return Node.SceneID; } }

        /// <summary>
        /// The setter notifies ImgPath, since the icon is derived from the type; no notice is
        /// raised for NType itself.
        /// </summary>
        public eNodeType NType
        {
            get { return Node.Type; }
            set{
                Node.Type = value;
                PropertyChangedFire("ImgPath");
            }
        }        
        /// <summary>
        /// Plain concatenation with no separator: CustomName "Base" and TechnicalName "Link1" give
        /// "BaseLink1". Both name setters notify FullName for this reason.
        /// </summary>
        public string FullName
        {
            get { return Node.CustomName + Node.TechnicalName; }
        }
        public string CustomName
        {
            get{ return Node.CustomName; }
            set{
                Node.CustomName = value;
                PropertyChangedFire("CustomName");
                PropertyChangedFire("FullName");
            }
        }
        public string TechnicalName
        {
            get{ return Node.TechnicalName; }
            set{
                Node.TechnicalName = value;
                PropertyChangedFire("TechnicalName");
                PropertyChangedFire("FullName");
            }
        }
        public string ImgPath
        {
            // Looks up the icon from the name of the assembly of this object's runtime type and
            // the node type.
            get { return NodeImage.GetPath(GetType().Assembly.GetName().Name, Node.Type); }
        }        
        /// <summary>
        /// A change notifies "BackColor", not "IsColliding"; setting the current value raises
        /// nothing.
        /// </summary>
        public bool IsColliding
        {
            get { return Node.Attributes.InCollision; }
            set
            {
                if (Node.Attributes.InCollision != value)
                {
                    Node.Attributes.InCollision = value;
                    PropertyChangedFire("BackColor");
                }
            }
        }        
        public bool IsSelectable
        {
            get { return Node.Attributes.IsSelectable; }
            set {
                if(Node.Attributes.IsSelectable != value)
                {
                    Node.Attributes.IsSelectable = value;
                    PropertyChangedFire("IsSelectable");
                }
            }
        }
        public bool IsReadOnly
        {
            get { return Node.Attributes.IsReadOnly; }
            set {
                if (Node.Attributes.IsReadOnly != value)
                {
                    Node.Attributes.IsReadOnly = value;
                    PropertyChangedFire("IsReadOnly");
                }
            }
        }        
        /// <summary>
        /// These three setters change the attribute without any notification.
        /// </summary>
        public bool IsCustomSubtreeJt
        {
            get { return Node.Attributes.IsCustomUserSubtreeJt; }
            set { Node.Attributes.IsCustomUserSubtreeJt = value; }
        }
        public bool IsRootLinkNode
        {
            get { return Node.Attributes.IsRootLinkNode; }
            set { Node.Attributes.IsRootLinkNode = value; }
        }
        public bool IsBaseLinkNode
        {
            get { return Node.Attributes.IsBaseLinkNode; }
            set { Node.Attributes.IsBaseLinkNode = value; }
        }
        #endregion Properties

        public NodeView()
        {
            Node = new NodeData();
            Node.SetParent(this);
        }
        /// <summary>
        /// Returns -1 when there is no container or the container reports no parent.
        /// </summary>
        public int GetParentSceneID()
        {
            NodeView par = GetParent();
            if (par != null)
            {
                return par.SceneID;
            }
            else
            {
                return -1;
            }
        }
        /// <summary>
        /// Unsubscribes the old container first, so only the current one receives change notices;
        /// passing null detaches the view.
        /// </summary>
        public void SetParent(NodeBase iParent)
        {
            if (Parent != null) PropertyChanged -= Parent.Node_PropertyChanged;
            Parent = iParent;
            if (Parent != null) PropertyChanged += Parent.Node_PropertyChanged;
        }
        public NodeView GetParent()
        {
            if (Parent != null) return Parent.GetParentView(this);
            else return null;
        }
        public NodeView[] GetChildren()
        {
            if (Parent != null) return Parent.GetChildrenView(this);
            else return null;
        }
        public NodeBase GetContainer()
        {
            return Parent;
        }
        public bool IsRBLink()
        {
            return NType == eNodeType.RigidBodyLink || NType == eNodeType.RigidBodyLinkNoSTL;
        }
        /// <summary>
        /// Rigid bodies are the two rigid-body link types plus tool and stock.
        /// </summary>
        public bool IsRigidBody()
        {
            return IsRBLink() || IsStockTool();
        }
        public bool IsStockTool()
        {
            return NType == eNodeType.Tool || NType == eNodeType.Stock;
        }
        /// <summary>
        /// Counts five joint types, including subtree joints.
        /// </summary>
        public bool IsJointNode()
        {
            return NType == eNodeType.FixedJoint || NType == eNodeType.RelativeFixedJoint ||
                    NType == eNodeType.RotationalJoint || NType == eNodeType.TranslationalJoint ||
                    NType == eNodeType.SubTreeJoint;
        }
     
        /// <summary>
        /// Matches another NodeView or a raw NodeData when both CustomID and TechnicalName agree;
        /// any other object is unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is NodeView)
                return ((NodeView)obj).CustomID == CustomID && ((NodeView)obj).TechnicalName==TechnicalName;
            else if (obj is NodeData)
                return ((NodeData)obj).CustomID == CustomID && ((NodeData)obj).TechnicalName==TechnicalName;
            else
                return false;
        }
        /// <summary>
        /// Combines the same two fields used by Equals; a null TechnicalName contributes 0.
        /// </summary>
        public override int GetHashCode()
        {
            return CustomID.GetHashCode() ^ (TechnicalName?.GetHashCode() ?? 0);
        }
        #region Events
        #region OnPropertyChanged
        public delegate void tPropertyChanged(NodeView sender, string propertyName);
        private tPropertyChanged ePropertyChanged;
        /// <summary>
        /// Private, so only SetParent can subscribe to it, and only the current container receives
        /// it.
        /// </summary>
        private event tPropertyChanged PropertyChanged
        {
            add
            {
                ePropertyChanged += value;
            }
            remove
            {
                ePropertyChanged -= value;
            }
        }
        private void PropertyChangedFire(string name)
        {
            if (ePropertyChanged != null) ePropertyChanged(this, name);
        }
        #endregion OnPropertyChanged
        #endregion Events        
    }
}
