using System;
using System.Runtime.CompilerServices;
using System.Diagnostics.Contracts;
using System.Windows;

using GLVisualizerNET;

using GarviNia.ModelTree.DataHandling;

using Elements = GarviNia.ModelTree.TreeViewModel.NodeView;

namespace GarviNia.ModelTree.TreeViewModel
{
    /// <summary>
    /// Groups data which can be modified for a single node
    /// </summary>
    class NodeData
    {
        /// <summary>
        /// General node data like Frames, visualization settings  
        /// </summary>
        public EditorData ED { get; set; } = null; 
        /// <summary>
        /// Kinematic subtree data which is inherited from a joint
        /// </summary>
        public SubtreeMeasure SM { get; set; } = new SubtreeMeasure();
        /// <summary>
        /// Technology data if joint is a tool joint and for now a dummy for a tool holder link 
        /// </summary>
        public ToolData Tool { get; set; } = new ToolData();
        /// <summary>
        /// Information about an axis for joint 
        /// </summary>
        public JointData JD { get; set; } = new JointData();
        public eNodeType Type { get; set; } = eNodeType.None; 

        public bool IsRootLinkNode { get; set; } = false;

        public bool InCollision { get; set; } = false; 
        /// <summary>
        /// Is node Readonly? true/false
        /// </summary>
        public bool IsReadOnly { get; set; } = false;

        public bool IsSelectable { get; set; } = true;
        public bool IsFixtureElement { get; set; } = false;

        public int CustomID { get; set; } 
        /// <summary>
        /// STL geometry nodes use their parent's scene ID, so SetParent must have run before this
        /// is read for them.
        /// </summary>
        public int SceneID { get { return (Type == eNodeType.STLGeometry ? Parent.GetParentSceneID() : CustomID); } }
        public string CustomName { get; set; } // unique: created random or newly set name
        public string TechnicalName { get; set; } // a name given on creation

        private NodeView Parent = null;

        #region Constructor
        /// <summary>
        /// Default constructor - Creates all node property classes
        /// </summary>
        public NodeData()
        {
            ED = new EditorData(this);
        }
        #endregion

        /// <summary>
        /// A TreeNode has no Parent to link to in constructor.
        /// iParent is usually the calling TreeNode.
        /// </summary>
        public bool SetParent(Elements iParent)
        {
            // The parent can be set only once; later calls return false and leave the first parent
            // in place.
            if (Parent == null)
            {
                Parent = iParent;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Update transformation of measure point which is fixed in relation to rigid body node which needs to be transformed.
        /// Called by trafo matrix on transformation change.
        /// </summary>
        /// <param name="changedNodeID">ID of node for which transformation will be updated</param>
        /// <param name="change">Transformation</param>
        public void UpdateSubtreeMeasurePointTrafo(int changedNodeID, matH4 change)
        {
            // Works only when the subtree has a measuring node and this node owns a measuring
            // frame.
            if (SM.MeasNode != null && ED.MeasData.HasFrame) // Check if joint has measpoint and if node rigidBody element against which has fixed trafo with measpoint
            {
                if (IsIDEqualOrAboveNodeInTree(SM.MeasNode, changedNodeID)) // Is changed node above SM.RigidBody in tree
                {
                    // Right-multiplying applies the change in the frame's local coordinates; the
                    // previous joint transform gets the same change.
                    ED.MeasData.Frame.SetTrafo(ED.MeasData.Frame.Transformation * change);
                    SM.TransformationChanged(SM.PrevJTrafo * change);
                }
            }
        }

        public void UpdateSubtreeElementsTransformation(matH4 change)
        {
            if (SM.MeasNode != null)
            {
                UpdateSubtreeElementTrafo(Parent, change);
            }
        }

        /// <summary>
        ///  Update fixture elements transformation actually -> All measurement points are depend on them
        /// </summary>
        /// <param name="iChangedID"></param>
        /// <param name="iChange"></param>
        public void UpdateMeasTrafo(int iChangedID, matH4 iChange)
        {
            if(ED.MeasData.HasFrame)
            {
                // Checks whether the changed node is on the reference side or the target side of
                // the measurement.
                bool refToTarget = NodeHandler.IsIDEqualOrAboveNode(ED.RefData.Node, iChangedID, true);
                bool targetToRef = NodeHandler.IsIDEqualOrAboveNode(Parent, iChangedID, false);

                // The frame moves with the change when only the target side moves, and against it
                // when only the reference side moves. If both or neither moved, the relative pose
                // is unchanged.
                if (targetToRef && !refToTarget)
                    ED.MeasData.Frame.SetTrafo(ED.MeasData.Frame.Transformation * iChange);
                else if (!targetToRef & refToTarget)
                    ED.MeasData.Frame.SetTrafo(ED.MeasData.Frame.Transformation * iChange.Inverse());
            }
        }

        public override string ToString()
        {
            return CustomName;
        }

        /// <summary>
        /// Walks up from iterNode, also testing its rigid body link children, and stops once the
        /// next parent would be this node.
        /// </summary>
        private bool IsIDEqualOrAboveNodeInTree(NodeView iterNode, int changedNodeID)
        {
            if (iterNode.CustomID == changedNodeID)
                return true;
            else
            {
                for (int i = 0; i < iterNode.Children.Count; i++)
                {
                    if (iterNode.Children[i].IsRBLink() && iterNode.Children[i].CustomID == changedNodeID)
                        return true;
                }
                // Assumes this node is an ancestor; otherwise GetParent eventually returns the
                // root's parent.
                if (iterNode.GetParent().CustomID != this.CustomID)
                    return IsIDEqualOrAboveNodeInTree(iterNode.GetParent(), changedNodeID);
                else
                    return false;
            }
        }

        private void UpdateSubtreeElementTrafo(Elements parentV, matH4 change)
        {
            for (int i = 0; i < parentV.Children.Count; i++)
            {
                Elements child = parentV.Children[i];
                if (SM.LinksInSubtree.Contains(child.CustomID))
                {
                    // A frame whose reference node is also inside the subtree moves with it
                    // already, so only frames referenced from outside get the change.
                    if (child.ED.MeasData.HasFrame && !SM.LinksInSubtree.Contains(child.ED.RefData.Node.CustomID))
                        child.ED.MeasData.Frame.SetTrafo(child.ED.MeasData.Frame.Transformation * change);
                }
                // Recurses into every child whether or not it is a listed link, so the whole
                // subtree below Parent is visited.
                UpdateSubtreeElementTrafo(child, change);
            }
        }
    }
}
