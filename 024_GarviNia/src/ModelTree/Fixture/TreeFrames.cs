/*
 * Builds the node templates that fixtures turn into real tree nodes. Each template is a small tree
 * of NodeFrame objects: a RelativeFixedJoint root with translational joints below it, and a second
 * RelativeFixedJoint under the root for the fixed-jaw vise. A child joins its parent through the
 * NodeFrame constructor, so the order of construction is the order in which FixtureBase later
 * creates the nodes.
 */
using GarviNia.ModelTree.DataHandling;
using System.Collections.Generic;

namespace GarviNia.ModelTree.Fixture
{
    static class TreeFrames
    {
        public static NodeFrame GetViseFixedJawFrame()
        {
            var root = new NodeFrame( eNodeType.RelativeFixedJoint);
            // The locals are not read again; passing root to the constructor is what links each
            // frame into the tree.
            var vise = new NodeFrame(eNodeType.RelativeFixedJoint, root);
            var slide = new NodeFrame(eNodeType.TranslationalJoint, root);
            return root;
        }

        public static NodeFrame GetViseSelfCenteringFrame()
        {
            var root = new NodeFrame(eNodeType.RelativeFixedJoint);
            var slideL = new NodeFrame(eNodeType.TranslationalJoint, root);
            var slideR = new NodeFrame(eNodeType.TranslationalJoint, root);
            return root;
        }
        public static NodeFrame GetChuck3JawFrame()
        {
            var root = new NodeFrame(eNodeType.RelativeFixedJoint);
            var Jaw1 = new NodeFrame(eNodeType.TranslationalJoint, root);
            var Jaw2 = new NodeFrame(eNodeType.TranslationalJoint, root);
            var Jaw3 = new NodeFrame(eNodeType.TranslationalJoint, root);
            return root;
        }

        public static NodeFrame GetChuck4JawFrame()
        {
            // Reuses the three-jaw template and appends a fourth jaw, so Jaw4 comes last among the
            // root's children; each call builds a fresh tree, so templates never share nodes.
            var root = GetChuck3JawFrame();
            var Jaw4 = new NodeFrame(eNodeType.TranslationalJoint, root);
            return root;
        }
    }

    class NodeFrame
    {
        public eNodeType Type { get; private set; } = eNodeType.None;
        public List<NodeFrame> Children { get; private set; } = new List<NodeFrame>();

        /// <summary>
        /// With a parent, the new frame appends itself to that parent's Children; without one it is
        /// a root.
        /// </summary>
        public NodeFrame(eNodeType iType, NodeFrame iParent = null)
        {
            Type = iType;
            if(iParent!=null)
                iParent.Children.Add(this);
        }
    }
}
