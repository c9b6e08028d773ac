using GarviNia.ModelTree.TreeViewModel.Nodes;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media;
using System.Collections.Generic;
using GLVisualizerNET;
using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.DataHandling.EditorData;
using GarviNia.ModelTree.UserControlls.AdditionalOps;
using GarviNia.ModelTree.DataHandling;
using GarviNia.ModelTree.DataHandling.ExportData;
using GarviNia.ModelTree.ItemManipulationWizard;
using GarviNia.UserControlls.ModelTreeControl;
using GarviNia.ModelTree.UserControlls.ElementEdit;
using GarviNia.ModelTree.ItemManipulationWizard.OnAdd;
using System.Windows;

namespace GarviNia.ModelTree.TreeViewModel.Nodes
{
    /// <summary>
	/// Base class for element in TreeView
	/// </summary>
	public class NodeBase : INotifyPropertyChanged
    {
        /// <summary>
        /// each node has its parent node -- if null, it is root node of subtree
        /// </summary>
        protected readonly NodeBase Parent;
        /// <summary>
        /// each node has list of its children nodes -- if null, it is leaf node of the whole tree; unlike Parent, uci ObservableCollection is autonotifying system
        /// </summary>
        public ObservableCollection<NodeBase> Children { get; set; } = new ObservableCollection<NodeBase>();
        /// <summary>
        /// the same thing as "Children", but only with those, that should be all visible - in process of rebuilding subtree
        /// </summary>
        public ObservableCollection<NodeBase> VisualChildren
        {
            get
            {
                ObservableCollection<NodeBase> tResult = new ObservableCollection<NodeBase>();
                foreach (NodeBase node in Children)
                {
                    if (node.IsVisible)
                        tResult.Add(node);
                }
                return tResult;
            }
        }
        /// <summary>
        /// indicates, if node's arrow is pointing to right (not default - false) or to bottom (default - true) -- automatically changed by the tree control 
        /// </summary>
        private bool _expanded = true;
        /// <summary>
        /// indicates, if node's arrow is pointing to right (not default - false) or to bottom (default - true) -- automatically changed by the tree control 
        /// </summary>
        public bool IsExpanded
        {
            get { return _expanded; }
            set
            {
                if (_expanded != value)
                {
                    _expanded = value;
                    OnPropertyChanged("IsExpanded");
                    if (_expanded && (Parent != null))
                        Parent.IsExpanded = true;
                }
            }
        }

        /// <summary>
        /// indicates, if node is selected - precisely, on which node user clicked last - automatically changed by the tree control 
        /// </summary>
        private bool _selected = false;
        /// <summary>
        /// indicates, if node is selected - precisely, on which node user clicked last - automatically changed by the tree control 
        /// </summary>
        public bool IsSelected
        {
            get { return _selected; }
            set
            {
                if (_selected != value)
                {
                    _selected = value;
                    OnPropertyChanged("IsSelected");
                }
            }
        }

        
        /// <summary>
        /// indicates the actual state of node - accords the actual cursor position - automatically changed by the tree control 
        /// </summary>
        public bool IsVisible { get; set; } = true;

        /// <summary>
        /// color of node -- to not specify color with pure numbers, use nodeColor class like this: "Nodecolor.red" - there is every pre-defined color this program uses
        /// </summary>
        public SolidColorBrush BackColor
        {
            get
            {
                SolidColorBrush tOutput = NodeColor.NormalColor;
                if (IsColliding)
                    tOutput = NodeColor.CollisionColor;
                if (IsDragDropTarget)
                    tOutput = NodeColor.DropTargetColor;
                return tOutput;
            }
            
        }

        /// <summary>
        /// custom text which is displayed on Control
        /// </summary>
        public virtual string CustomName { get; set; } = "";
        /// <summary>
        /// full name = which is build from custom and technical name
        /// </summary>
        public virtual string FullName { get { return CustomName; } }
        /// <summary>
        /// relative path from build location 
        /// </summary>
        public virtual string ImgPath { get; } = "";

        /// <summary>
        /// indicator when collising models are founded
        /// </summary>
        public virtual bool IsColliding { get; set; } = false;

        /// <summary>
        /// indicator when this element can be selected - disabled when reference is pointing there 
        /// </summary>
        public virtual bool IsSelectable { get; set; } = true;

        /// <summary>
        /// if some element is used by tool / stock, specif CustomName can't be changed
        /// </summary>
        public virtual bool IsReadOnly { get; set; } = false;

        /// <summary>
        /// if node is CustomSubtree - the head of subtree - the start of custom mechanism
        /// </summary>
        public virtual bool IsCustomSubtreeJt { get; set; } = false;

        /// <summary>
        /// returns custom Id of first node changed by GarviNia
        /// </summary>
        /// <returns></returns>
        public virtual int FirstID { get { return -1; } }
        /// <summary>
        /// returns custom Id of last node changed by GarviNia
        /// </summary>
        /// <returns></returns>
        public virtual int LastID { get { return -1; } }

        /// <summary>
        /// which indicator of color is used in Control - automatically changed by the tree control
        /// </summary>
        private bool _dragDropTarget = false;
        /// <summary>
        /// which indicator of color is used in Control - automatically changed by the tree control
        /// </summary>
        public bool IsDragDropTarget
        {
            private get => _dragDropTarget;
            set
            {
                if (_dragDropTarget != value)
                {
                    _dragDropTarget = value;
                    OnPropertyChanged("BackColor");
                }
            }
        }

        /// <summary>
        /// edit mode - editing value of custom name 
        /// </summary>
        private bool _nameEditing = false;
        /// <summary>
        /// edit mode - editing value of custom name 
        /// </summary>
        public bool NameEditing
        {
            get => _nameEditing;
            set
            {
                if (_nameEditing != value)
                {
                    _nameEditing = value;
                    OnPropertyChanged("NameWrite"); OnPropertyChanged("NameRead");
                }
            }
        }
        /// <summary>
        /// edit mode - editing value of custom name 
        /// </summary>
        public Visibility NameWrite
        {
            get => NameEditing? Visibility.Visible : Visibility.Collapsed;
        }
        /// <summary>
        /// edit mode - editing value of custom name 
        /// </summary>
        public Visibility NameRead
        {
            get => NameEditing? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// the avaibility of operation which can be used by acton base of menu - specific for each element
        /// </summary>
        public SortedList<ePath, OperationInfo> OpAvailability { get; protected set; } = new SortedList<ePath, OperationInfo>();

        /// <summary>
        /// NodeControl - your part of node with methods
        /// </summary>
        /// <param name="iParent">Object incapsulating method for structure control</param>
        public NodeBase(NodeBase iParent)
        {
            Parent = iParent;
            if (Parent != null)
                Parent.SetChild(this);
        }

        /// <summary>
        /// set child for this object (its node)
        /// </summary>
		/// <param name="iChild">child node</param>
        private void SetChild(NodeBase iChild)
        {
            Children.Add(iChild);
        }
        /// <summary>
        /// Returns parent of this object
        /// </summary>
        public NodeBase GetParent()
        {
            return Parent;
        }
        /// <summary>
        /// returns each node the object incapsulates
        /// </summary>
        /// <param name="iOp">specification of element in object</param>
        /// <returns>Object</returns>
        public virtual NodeView GetNode(eNodeOp iOp)
        {
            return null;
        }
        /// <summary>
        /// return spec const or from element get node
        /// </summary>
        /// <param name="iID">CustomID of element</param>
        /// <returns></returns>
        public virtual NodeView GetNode(int iID)    
        {
            return null;
        }
        /// <summary>
        /// returns each node the object incapsulates without wrapping them in structure
        /// </summary>
        public virtual NodeView[] GetAllNode()
        {
            return null;
        }

        public virtual NodeView GetParentView(NodeView caller)
        {
            return Parent?.GetNode(Parent.LastID);
        }
        public virtual NodeView[] GetChildrenView(NodeView caller)
        {
            if (Children != null)
            {
                NodeView[] tChildren = new NodeView[Children.Count];
                for (int cChild = 0; cChild < Children.Count; cChild++)
                {
                    tChildren[cChild] = Children[cChild].GetFirstNode();
                }
                return tChildren;
            }
            else return null;
        }

        public virtual void SetOpAvailability(TreeEditorInterface.tGetAllMenuStates pGetAllMenuStates, bool iAddEnabled)
        {
            OpAvailability.Clear();
        }

        public virtual void SetNodeSpecConst() { }

        /// <summary>
        /// return first node from element
        /// </summary>
        /// <returns></returns>
        public NodeView GetFirstNode()
        {
            return GetNode(FirstID);
        }

        /// <summary>
        /// even handler for changes inside the element and notification outside
        /// </summary>
        public void Node_PropertyChanged(NodeView node, string propertyName)
        {
            OnPropertyChanged(propertyName);
        }

        protected void CollectInfo(SortedList<ePath, OperationInfoLight> iInfo, 
                                   ref SortedList<ePath, List<int>> rID, 
                                   ref SortedList<ePath, List<eSeqState>> rState, ref SortedList<ePath, List<string>> rTxt)
        {
            foreach (KeyValuePair<ePath, OperationInfoLight> ePath in iInfo)
            {
                if (!rID.ContainsKey(ePath.Key))
                    rID.Add(ePath.Key, new List<int> { ePath.Value.ElemID });
                else
                    rID[ePath.Key].Add(ePath.Value.ElemID);

                if (!rState.ContainsKey(ePath.Key))
                    rState.Add(ePath.Key, new List<eSeqState> { ePath.Value.State });
                else
                    rState[ePath.Key].Add(ePath.Value.State);

                if (!rTxt.ContainsKey(ePath.Key))
                    rTxt.Add(ePath.Key, new List<string> { ePath.Value.ExtraTxt });
                else
                    rTxt[ePath.Key].Add(ePath.Value.ExtraTxt);
            }
        }

        //event handler for PropertyChange - when something changes, it notifies other coresponding objects
        public event PropertyChangedEventHandler PropertyChanged;
        //specifying which value changed in element
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    public class JointLinkNode : NodeBase 
    {
        private readonly NodeView Joint;
        private readonly NodeView Link;

        public JointLinkNode(NodeBase iParent, NodeView iJoint, NodeView iLink) : base(iParent)
        {
            Joint = iJoint;
            Link = iLink;

            if(Joint != null)
                Joint.SetParent(this);
            if (Link != null)
                Link.SetParent(this);
        }

        public override string CustomName
        {
            get { return Link.CustomName; }
            set { Link.CustomName = value;}
        }
        public override string FullName 
        { 
            get {
                return Link.CustomName+Joint.TechnicalName;
            } 
        }
        public override string ImgPath 
        { 
            get {
                if (Link.NType == eNodeType.Tool || Link.NType == eNodeType.Stock)
                    return NodeImage.GetPath(GetType().Assembly.GetName().Name, Link.NType);
                else
                    return NodeImage.GetPath(GetType().Assembly.GetName().Name, Joint.NType);
            } 
        }
        /// <summary>
        /// indicator when collising models are founded
        /// </summary>
        public override bool IsColliding 
        { 
            get => Link.IsColliding;
            set => Link.IsColliding = value;
        }
        /// <summary>
        /// indicator when this element can be selected - disabled when reference is pointing there 
        /// </summary>
        public override bool IsSelectable
        { 
            get => Joint.IsSelectable;
            set
            {
                Joint.IsSelectable = value;
                Link.IsSelectable = value;
            }
        }
        /// <summary>
        /// if node is CustomSubtree - the head of subtree - the start of custom mechanism
        /// </summary>
        public override bool IsCustomSubtreeJt 
        { 
            get => Joint.IsCustomSubtreeJt;
            set => Joint.IsCustomSubtreeJt = value;
        }
        /// <summary>
        /// if some element is used by tool / stock, specif CustomName can't be changed
        /// </summary>
        public override bool IsReadOnly 
        { 
            get => Joint.IsReadOnly;
            set
            {
                Joint.IsReadOnly = value;
                Link.IsReadOnly = value;
            } 
        }
        /// <summary>
        /// returns custom Id of first node changed by GarviNia
        /// </summary>
        /// <returns></returns>
        public override int FirstID { get { return Joint.CustomID; } }
        /// <summary>
        /// returns custom Id of last node changed by GarviNia
        /// </summary>
        /// <returns></returns>
        public override int LastID { get { return Link.CustomID; } }
        public override NodeView GetNode(eNodeOp iOp)
        {
            switch(iOp)
            {
                case eNodeOp.Add:
                case eNodeOp.MoveDelInsert:
                case eNodeOp.Measure:
                case eNodeOp.Rename:
                case eNodeOp.Reference:
                case eNodeOp.Visible: return Link;
            }
            return null;
        }
        public override NodeView GetNode(int iID)
        {
            if(Joint.CustomID == iID)
                return Joint;
            else if(Link.CustomID == iID)
                return Link;
            return null;
        }
        /// <summary>
        /// returns each node the object incapsulates without wrapping them in structure
        /// </summary>
        public override NodeView[] GetAllNode()
        {
            return new NodeView[] { Joint, Link };
        }

        public override NodeView GetParentView(NodeView caller)
        {
            if (caller == Link) return Joint;
            else return base.GetParentView(caller);
        }

        public override NodeView[] GetChildrenView(NodeView caller)
        {
            if (caller == Joint) return new NodeView[] { Link };
            else return base.GetChildrenView(caller);
        }

        public override void SetOpAvailability(TreeEditorInterface.tGetAllMenuStates pGetAllMenuStates, bool iAddEnabled)
        {
            OpAvailability.Clear();
            if (iAddEnabled)
                OpAvailability.Add(ePath.AddElement, new OperationInfo(Link.CustomID, eSeqState.Available));
            SortedList<ePath, OperationInfoLight> hLink = pGetAllMenuStates.Invoke(Link);
            SortedList<ePath, OperationInfoLight> hJoint = pGetAllMenuStates.Invoke(Joint);

            foreach(KeyValuePair<ePath, OperationInfoLight> ePath in hLink) {
                OpAvailability.Add(ePath.Key, (OperationInfo)ePath.Value);
            }

            foreach (KeyValuePair<ePath, OperationInfoLight> ePath in hJoint)
            {
                if (OpAvailability.ContainsKey(ePath.Key))
                {
                    OperationInfo hOld = OpAvailability[ePath.Key];
                    OpAvailability[ePath.Key] = new OperationInfo(hOld.ElemID.Concat(new int[] { ePath.Value.ElemID }).ToArray(),
                                                                  hOld.State.Concat(new eSeqState[] { ePath.Value.State }).ToArray(),
                                                                  (hOld.ExtraTxt ?? new string[hOld.ElemID.Length]).Concat(new string[] { ePath.Value.ExtraTxt }).ToArray());
                }
                else
                    OpAvailability.Add(ePath.Key, (OperationInfo)ePath.Value);
            }
        }
    }

    public class AxisNode : NodeBase
    {
        private readonly NodeView Transformation;
        private readonly NodeView Link;
        private readonly NodeView AxisJoint;
        private readonly NodeView AxisLink;
        private readonly NodeView[] Models;

        public AxisNode(NodeBase iParent, NodeView iRelFixJt, NodeView iLink, NodeView iAxisJt, NodeView iAxLink, NodeView[] iSTLs) : base(iParent)
        {
            Transformation = iRelFixJt;
            if(Transformation != null)
                Transformation.SetParent(this);
            Link = iLink;
            if (Link != null)
                Link.SetParent(this);
            AxisJoint = iAxisJt;
            if (AxisJoint != null)
                AxisJoint.SetParent(this);
            AxisLink = iAxLink;
            if (AxisLink != null)
                AxisLink.SetParent(this);
            if (iSTLs != null) Models = iSTLs;
            else Models = new NodeView[0];
            for (int cModel = 0; cModel < Models.Length; cModel++)
            {
                if (Models[cModel] != null)
                    Models[cModel].SetParent(this);
            }
        }

        public override string CustomName
        {
            get { return AxisLink.CustomName; }
            set { AxisLink.CustomName = value; }
        }
        public override string FullName
        {
            get
            {
                return CustomName;
            }
        }
        public override string ImgPath
        {
            get
            {
                return AxisJoint.ImgPath;
            }
        }
        /// <summary>
        /// indicator when collising models are founded
        /// </summary>
        public override bool IsColliding
        {
            get => AxisLink.IsColliding;
            set => AxisLink.IsColliding = value;
        }
        /// <summary>
        /// indicator when this element can be selected - disabled when reference is pointing there 
        /// </summary>
        public override bool IsSelectable 
        {
            get => AxisLink.IsSelectable;
            set => AxisLink.IsSelectable = value;
        }
        /// <summary>
        /// if some element is used by tool / stock, specif CustomName can't be changed
        /// </summary>
        public override bool IsReadOnly
        { 
            get => AxisJoint.IsReadOnly;
            set
            {
                Transformation.IsReadOnly = value;
                Link.IsReadOnly = value;
                AxisJoint.IsReadOnly = value;
                AxisLink.IsReadOnly = value;

                for (int cModel = 0; cModel < Models.Length; cModel++)
                    Models[cModel].IsReadOnly = value;
            }
        }

        /// <summary>
        /// returns custom Id of first node changed by GarviNia
        /// </summary>
        /// <returns></returns>
        public override int FirstID { 
            get { return Transformation.CustomID; } 
        }
        /// <summary>
        /// returns custom Id of last node changed by GarviNia
        /// </summary>
        /// <returns></returns>
        public override int LastID { 
            get { return AxisLink.CustomID; } 
        }
        public override NodeView[] GetAllNode()
        {
            List<NodeView> hLis = new List<NodeView>() { Transformation, Link, AxisJoint, AxisLink };
            for (int cM = 0; cM < Models.Length; cM++)
                hLis.Add(Models[cM]);
            return hLis.ToArray();
        }
        public override NodeView GetNode(int iID)
        {
            if (Transformation.CustomID == iID) return Transformation;
            else if (Link.CustomID == iID) return Link;
            else if (AxisJoint.CustomID == iID) return AxisJoint;
            else if (AxisLink.CustomID == iID) return AxisLink;
            else {
                for (int cS = 0; cS < Models.Length; cS++) {
                    if (Models[cS].CustomID == iID)
                        return Models[cS];
                }
            }
            return null;
        }
        public override NodeView GetNode(eNodeOp iOp)
        {
            switch (iOp)
            {
                case eNodeOp.Add:
                case eNodeOp.Rename:
                case eNodeOp.Reference:
                case eNodeOp.Visible:
                    return AxisLink;
                case eNodeOp.MoveDelInsert:
                    return Link;
            }
            return null;
        }

        public override NodeView GetParentView(NodeView caller)
        {
            if (caller == Transformation) return base.GetParentView(caller);
            else if (caller == Link) return Transformation;
            else if (caller == AxisJoint) return Link;
            else if (caller == AxisLink) return AxisJoint;
            else  {
                for (int cM = 0; cM < Models.Length; cM++) {
                    if (caller == Models[cM]) return AxisLink;
                }
            }
            return null;
        }

        public override NodeView[] GetChildrenView(NodeView caller)
        {
            if (caller == Transformation) return new NodeView[] { Link };
            else if (caller == Link) return new NodeView[] { AxisJoint };
            else if (caller == AxisJoint) return new NodeView[] { AxisLink };
            else if (caller == AxisLink) 
            {
                NodeView[] tChild = base.GetChildrenView(caller);
                List<NodeView> hEl = new List<NodeView>();
                for (int cM = 0; cM < Models.Length; cM++)
                    hEl.Add(Models[cM]);
                hEl.AddRange(tChild);
                return hEl.ToArray();
            }
            else return new NodeView[] { };
        }

        public override void SetOpAvailability(TreeEditorInterface.tGetAllMenuStates pGetAllMenuStates, bool iAddEnabled)
        {
            OpAvailability.Clear();
            if (iAddEnabled)
                OpAvailability.Add(ePath.AddElement, new OperationInfo(AxisLink.CustomID, eSeqState.Available));
            SortedList<ePath, List<int>> hID = new SortedList<ePath, List<int>>();
            SortedList<ePath, List<eSeqState>> hState = new SortedList<ePath, List<eSeqState>>();
            SortedList<ePath, List<string>> hTxt = new SortedList<ePath, List<string>>();
            SortedList<ePath, OperationInfoLight> hLink = pGetAllMenuStates.Invoke(AxisLink);
            SortedList<ePath, OperationInfoLight> hJoint = pGetAllMenuStates.Invoke(AxisJoint);
            CollectInfo(hLink, ref hID, ref hState, ref hTxt);
            CollectInfo(hJoint, ref hID, ref hState, ref hTxt);

            for (int cModel = 0; cModel < Models.Length; cModel++)
            {
                SortedList<ePath, OperationInfoLight> hModel = pGetAllMenuStates.Invoke(Models[cModel]);
                if (hModel.ContainsKey(ePath.ExecuteMeasurement))
                    hModel[ePath.ExecuteMeasurement].ExtraTxt = " ("+Models[cModel].CustomName+")";
                if (hModel.ContainsKey(ePath.SwapSTL))
                    hModel[ePath.SwapSTL].ExtraTxt = " ("+Models[cModel].CustomName+")";

                CollectInfo(hModel, ref hID, ref hState, ref hTxt);
            }

            for (int cOp = 0; cOp < hID.Count; cOp++)
            {
                OpAvailability.Add(hID.ElementAt(cOp).Key, new OperationInfo(hID.ElementAt(cOp).Value.ToArray(),
                                                                             hState.ElementAt(cOp).Value.ToArray(),
                                                                             hTxt.ElementAt(cOp).Value.ToArray()));
            }
        }

        public override void SetNodeSpecConst()
        {
            AxisLink.ED.MeasData.SetTrafoHolder(Transformation.CustomID);
        }
    }

    internal class SingleNode : NodeBase
    {
        private NodeView Node;

        public SingleNode(NodeBase iParent, NodeView iNode) : base(iParent)
        {
            Node = iNode;
            if (Node != null)
            {
                Node.SetParent(this);
            }
        }

        public override string FullName
        {
            get { return Node.FullName; }
        }

        public override string CustomName
        {
            get { return Node.CustomName; }
            set { Node.CustomName = value; }
        }

        public override string ImgPath
        {
            get { return Node.ImgPath; }
        }
        /// <summary>
        /// indicator when collising models are founded
        /// </summary>
        public override bool IsColliding
        {
            get => Node.IsColliding;
            set => Node.IsColliding = value;
        }
        /// <summary>
        /// indicator when this element can be selected - disabled when reference is pointing there 
        /// </summary>
        public override bool IsSelectable 
        { 
            get => Node.IsSelectable;
            set => Node.IsSelectable = value;
        }
        /// <summary>
        /// if some element is used by tool / stock, specif CustomName can't be changed
        /// </summary>
        public override bool IsReadOnly 
        { 
            get => Node.IsReadOnly;
            set => Node.IsReadOnly = value;
        }
        /// <summary>
        /// if node is CustomSubtree - the head of subtree - the start of custom mechanism
        /// </summary>
        public override bool IsCustomSubtreeJt 
        { 
            get => Node.IsCustomSubtreeJt;
            set => Node.IsCustomSubtreeJt = value;
        }
        /// <summary>
        /// returns custom Id of first node changed by GarviNia
        /// </summary>
        /// <returns></returns>
        public override int FirstID { 
            get { return Node.CustomID; } 
        }
        /// <summary>
        /// returns custom Id of last node changed by GarviNia
        /// </summary>
        /// <returns></returns>
        public override int LastID { 
            get { return Node.CustomID; } 
        }
        public override NodeView[] GetAllNode()
        {
            return new NodeView[] { Node };
        }
        public override NodeView GetNode(eNodeOp iOp)
        {
            return Node;
        }
        public override NodeView GetNode(int iID)
        {
            if (Node.CustomID == iID) return Node;
            else return null;
        }
        public override void SetOpAvailability(TreeEditorInterface.tGetAllMenuStates pGetAllMenuStates, bool iAddEnabled)
        {
            OpAvailability.Clear();
            if (iAddEnabled)
                OpAvailability.Add(ePath.AddElement, new OperationInfo(Node.CustomID, eSeqState.Available));
            SortedList<ePath, OperationInfoLight> hS = pGetAllMenuStates.Invoke(Node);
            foreach (KeyValuePair<ePath, OperationInfoLight> ePath in hS)
            {
                OpAvailability.Add(ePath.Key, (OperationInfo)ePath.Value);
            }
        }
    }

    public class OperationInfo
    {
        public int[] ElemID { get; private set; } = null;
        public bool NotEmpty
        {
            get => ElemID != null;
        }
        public eSeqState[] State { get; private set; } = null;
        public string[] ExtraTxt { get; private set; } = null;

        public OperationInfo(int iID, eSeqState iState, string iExtraCaption = "")
        {
            ElemID = new int[] { iID };
            State = new eSeqState[] { iState };
            ExtraTxt = new string[] { iExtraCaption };
        }

        public OperationInfo(int[] iID, eSeqState[] iState, string[] iExtraCaption = null)
        {
            ElemID = iID;
            State = iState;
            ExtraTxt = iExtraCaption;
        }
    }

    public class OperationInfoLight
    {
        public int ElemID { get; set; } = -1;
        public bool NotEmpty
        {
            get => ElemID > -1;
        }
        public eSeqState State { get; set; } = eSeqState.Unknown;
        public string ExtraTxt { get; set; } = "";

        public OperationInfoLight(int iID, eSeqState iState, string iExtraCaption = "")
        {
            ElemID = iID;
            State = iState;
            ExtraTxt = iExtraCaption;
        }

        public static explicit operator OperationInfo(OperationInfoLight oil)
        {
            return new OperationInfo(oil.ElemID, oil.State, oil.ExtraTxt);
        }

    }
}
