using System.Collections.Generic;
using GLVisualizerNET;

namespace GarviNia.ModelTree.DataHandling
{
    /// <summary>
    /// used to hold the necessary information for subtree measuring
    /// </summary>
    public class SubtreeMeasure
    {
		#region properties

		/// <summary>
		/// contains information about the node with which to measure the subtree
		/// </summary>
		public TreeViewModel.NodeView	MeasNode		{	get; private set; }

		/// <summary>
		/// the joints in the subtree, sorted by joint ID
		/// </summary>
		public SortedList<int, AXIS_JOINT_NET> JointsInSubtree {	get; private set; } = new SortedList<int, AXIS_JOINT_NET>();

		/// <summary>
		/// the list of linkIDs in the subtree (implicit order in subtree)
		/// </summary>
		public List<int> LinksInSubtree { get; private set; } = new List<int>();

		/// <summary>
		/// the previous joint transformation of the selected node
		/// </summary>
		public matH4					PrevJTrafo		{	get; private set; }

        #endregion

        /// <summary>
        /// Starts with no measure node and empty joint and link lists.
        /// </summary>
        public SubtreeMeasure()
        {
        }

		/// <summary>
		/// takes over the measure node, joints and transformation of the given measure
		/// </summary>
		public void Set(SubtreeMeasure st)
		{
			// The joint and link lists are shared by reference rather than copied.
			MeasNode = st.MeasNode;
			JointsInSubtree = st.JointsInSubtree;
			LinksInSubtree = st.LinksInSubtree;
			PrevJTrafo = st.PrevJTrafo;
		}

        /// <summary>
        /// select another element for data displaying
        /// </summary>
        public bool SelectMeasuredElement(object iNode, matH4 currentTrafo)
        {
            // A non-node (including null) clears the selection and returns true; a node that is
            // not a rigid body link also clears it but returns false.
            if (iNode is TreeViewModel.NodeView)
            {
				if (((TreeViewModel.NodeView)iNode).NType == eNodeType.RigidBodyLink)
				{
					MeasNode = (TreeViewModel.NodeView)iNode;
					PrevJTrafo = currentTrafo;
					return true;
				}
				else
				{
					MeasNode = null;
					PrevJTrafo = null;
					return false;
				}
            }
            else
            {
                MeasNode = null;
                PrevJTrafo = null;
                return true;
            }
        }

        /// <summary>
        /// sets no measure element
        /// </summary>
        public bool ClearMeasuredElement()
        {
            return SelectMeasuredElement(null, null);
        }

        /// <summary>
        /// adds the given joint to the dictionary
        /// </summary>
        public void AddJointID(int jtID, AXIS_JOINT_NET iAxis, int linkID)
        {
            // SortedList.Add throws on a duplicate joint ID; in that case the link is not added
            // either.
            JointsInSubtree.Add(jtID, iAxis);
			// Links are appended in call order, so this list is not sorted like JointsInSubtree.
			LinksInSubtree.Add(linkID);
        }

		/// <summary>
		/// stores the new transformation of the measured node
		/// </summary>
		public void TransformationChanged(matH4 newTrafo)
		{
			PrevJTrafo = newTrafo;
		}
    }
}
