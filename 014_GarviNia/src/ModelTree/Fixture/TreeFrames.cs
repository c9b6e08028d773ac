/*
 * Describes the joint layout of each fixture kind as a small tree of node types: a fixed root
 * joint with one direct child per base or jaw. NodeFrame attaches itself to its parent's Children
 * when constructed, so each builder only needs to return the root.
 */
using GarviNia.ModelTree.DataHandling;
using System;
using System.Collections.Generic;

namespace GarviNia.ModelTree.Fixture
{
    internal class NodeFrame
    {
        public eNodeType Type { get; private set; } = eNodeType.None;
        public List<NodeFrame> Children { get; private set; } = new List<NodeFrame>();

        /// <summary>
        /// The parent is not stored, so the tree can only be walked from the root downward.
        /// </summary>
        public NodeFrame(eNodeType iType, NodeFrame iParent = null)
        {
            this.Type = iType;
            if (iParent != null)
                iParent.Children.Add(this);
        }
    }

    internal static class TreeFrames
    {

        /// <summary>
        /// Root plus children gives two fixed joints and one translational joint, which matches
        /// ViseFixJaw's joint counts of 2 and 1.
        /// </summary>
        public static NodeFrame GetViseFixedJawFrame()
        {
            NodeFrame root = new NodeFrame(eNodeType.RelativeFixedJoint, null);
            NodeFrame baseFrame = new NodeFrame(eNodeType.RelativeFixedJoint, root);
            NodeFrame movingJaw1 = new NodeFrame(eNodeType.TranslationalJoint, root);
            return root;
        }

        public static NodeFrame GetViseSelfCenteringFrame()
        {
            NodeFrame root = new NodeFrame(eNodeType.RelativeFixedJoint, null);
            // Here the base is translational as well, giving one fixed and two moving joints, as
            // in ViseSelfCentering.
            NodeFrame baseFrame = new NodeFrame(eNodeType.TranslationalJoint, root);
            NodeFrame movingJaw1 = new NodeFrame(eNodeType.TranslationalJoint, root);
            return root;
        }

        public static NodeFrame GetChuck3JawFrame()
        {
            NodeFrame root = new NodeFrame(eNodeType.RelativeFixedJoint, null);
            NodeFrame baseFrame = new NodeFrame(eNodeType.TranslationalJoint, root);
            NodeFrame movingJaw1 = new NodeFrame(eNodeType.TranslationalJoint, root);
            NodeFrame movingJaw2 = new NodeFrame(eNodeType.TranslationalJoint, root);
            NodeFrame movingJaw3 = new NodeFrame(eNodeType.TranslationalJoint, root);
            return root;
        }

        public static NodeFrame GetChuck4JawFrame()
        {
            // Reuses the three-jaw layout and adds a fourth translational child, so the root ends
            // up with five direct children.
            NodeFrame root = GetChuck3JawFrame();
            NodeFrame movingJaw4 = new NodeFrame(eNodeType.TranslationalJoint, root);
            return root;
        }
    }
}
