/*
 * Holds the rigid-body link chosen for a subtree measurement, the transform stored with it, and
 * the joints and links gathered for the subtree. SelectMeasuredElement decides whether a tree item
 * can be used. AddJointID fills the two subtree lists in pairs, and TransformationChanged replaces
 * the stored transform.
 */
using GLVisualizerNET;
using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.TreeViewModel;
using System.Collections.Generic;

namespace GarviNia.ModelTree.DataHandling
{
    public class SubtreeMeasure
    {
        public NodeView MeasNode { get; private set; }
        public matH4 PrevJTrafo { get; private set; }

        // Subtree
        public SortedList<int, AXIS_JOINT_NET> JointsInSubtree { get; private set; } = new SortedList<int, AXIS_JOINT_NET>();
        public List<int> LinksInSubtree { get; private set; } = new List<int>(); // TrueChildren

        public SubtreeMeasure() { }

        /// <summary>
        /// Copies references only, so afterwards both objects share the same joint and link
        /// collections.
        /// </summary>
        public void Set(SubtreeMeasure st)
        {
            this.MeasNode = st.MeasNode;
            this.JointsInSubtree = st.JointsInSubtree;
            this.LinksInSubtree = st.LinksInSubtree;
            this.PrevJTrafo = st.PrevJTrafo;
        }

        public bool SelectMeasuredElement(object iNode, matH4 currentTrafo)
        {
            // A rigid-body link NodeView is stored and returns true. Any other NodeView clears the
            // selection and returns false. Anything that is not a NodeView, including null, clears
            // it and returns true, which is what ClearMeasuredElement returns.
            if (iNode is NodeView)
            {
                if (((NodeView)iNode).NType == eNodeType.RigidBodyLink)
                {
                    this.MeasNode = (NodeView)iNode;
                    this.PrevJTrafo = currentTrafo;
                    return true;
                }
                else
                {
                    this.MeasNode = null;
                    this.PrevJTrafo = null;
                    return false;
                }
            }
            else
            {
                this.MeasNode = null;
                this.PrevJTrafo = null;
                return true;
            }
        }

        public bool ClearMeasuredElement()
        {
            return this.SelectMeasuredElement(null, null);
        }

        public void AddJointID(int jtID, AXIS_JOINT_NET iAxis, int linkID)
        {
            // The joint goes in first, so a duplicate joint ID throws before the link is appended
            // and the two lists stay in step.
            this.JointsInSubtree.Add(jtID, iAxis);
            this.LinksInSubtree.Add(linkID);
        }

        public void TransformationChanged(matH4 newTrafo)
        {
            this.PrevJTrafo = newTrafo;
        }
    }
}
