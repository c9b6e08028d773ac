/*
 * Pairs two NodeView references, Joint and RB, fixed at construction; IsComplete reports true only
 * when both are non-null.
 */
using System;

namespace GarviNia.ModelTree.TreeViewModel
{
    public class JointLink
    {
        public readonly NodeView Joint;
        public readonly NodeView RB;

        public JointLink(NodeView iJoint, NodeView iRB)
        {
            Joint = iJoint;
            RB = iRB;
        }

        public Boolean IsComplete()
        {
            return Joint != null && RB != null;
        }
    }
}
