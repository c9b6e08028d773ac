namespace GarviNia.ModelTree.TreeViewModel
{
    /// <summary>
    /// <para>Container for a pair of two related <c>NodeView</c> instances. Each tuple has a lead and a follower.</para>
    /// <para><c>JointLink</c> are used to create a relationship between nodes of type joints and nodes of type rigid body link.</para>
    /// <para>Rigid body link is linked with joint which has the highest rank in kinematic chain. Joint in kinematic chain has to have free child location.</para>
    /// </summary>
    public class JointLink
    {
        /// <summary>Points to <c>NodeView</c> instance of type joint</summary>
        public readonly NodeView Joint;
        /// <summary>Points to <c>NodeView</c> instance of type rigid body link</summary>
        public readonly NodeView RB;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="iJoint">Will be set to <c>Joint</c></param>
        /// <param name="iRB">Will be set to <c>RB</c></param>
        public JointLink(NodeView iJoint, NodeView iRB)
        {
            Joint = iJoint;
            RB = iRB;
        }
        /// <summary>
        /// Identifies whether both, <c>Joint</c> and <c>RB</c> are set.
        /// </summary>
        /// <returns>True when both references are set.</returns>
        public bool IsComplete()
        {
            // A pair missing either node is incomplete; callers should check this before using
            // Joint or RB.
            return (Joint != null && RB != null);
        }
    }
}
