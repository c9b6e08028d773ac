/*
 * Holds the shared logic for a fixture made of fixed and moving joint nodes in the model tree.
 * CreateTreeFrame walks a derived class's NodeFrame template depth-first and passes each node's ID
 * down as the parent of its children. LoadFixture then walks the real node tree from the fixture
 * root, sorts joints into FixedJts and MovingJts up to the counts the derived class set, flags
 * fixture nodes, and calls SetElementNames. FixedJtCnt and MovingJtCnt must be set in the derived
 * constructor before LoadFixture runs.
 */
using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.DataHandling;
using GarviNia.ModelTree.TreeViewModel;
using System;
using System.Collections.Generic;

namespace GarviNia.ModelTree.Fixture
{
    class FixtureBase : AsyncInvoke
    {
        /// <summary>
        /// Filled in tree order by DoStoreNodes, so index 0 is the first fixed joint met in the
        /// pre-order walk.
        /// </summary>
        protected List<NodeView> FixedJts { get; set; } = new List<NodeView>();

        protected List<NodeView> MovingJts { get; set; } = new List<NodeView>();

        private EditorMethods eM;
        protected int FixedJtCnt { get; set; }

        protected int MovingJtCnt { get; set; }
        /// <summary>
        /// Stays -1 until a node is created or a fixture is loaded; FixtureHandler uses it as the
        /// key of the fixture.
        /// </summary>
        public int RootID { get; private set; } = -1;

        public FixtureBase(AsyncCMD iCMD) : base(iCMD) { }

        public void Init(EditorMethods iEdM)
        {
            eM = iEdM;
        }

        public bool CreateTreeFrame(int iParentID)
        {
            // A negative parent ID or a base class with no template (GetFrame returns null) yields
            // false and creates nothing.
            if (iParentID > -1)
            {
                var nFrame = GetFrame();
                if(nFrame != null)
                {
                    CreateTreeFrame(nFrame, iParentID);
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Recursive pre-order walk: the node is created first so that its ID can be the parent of
        /// every child, and children are created in the order the template lists them.
        /// </summary>
        private void CreateTreeFrame(NodeFrame iFrame, int iParentID)
        {
            if (iFrame != null)
            {
                var nodeID = DoCreateNode(iFrame, iParentID);
                // Only the first node of the walk, the template root, is recorded, because RootID
                // is no longer negative after that.
                if (RootID < 0)
                    RootID = nodeID;
                for (int i = 0; i < iFrame.Children.Count; i++)
                {
                    CreateTreeFrame(iFrame.Children[i], nodeID);
                }
            }
        }

        private int DoCreateNode(NodeFrame iNode, int iParentID)
        {
            int res = -1;
            switch (iNode.Type)
            {
                case eNodeType.TranslationalJoint:
                case eNodeType.RotationalJoint:
                case eNodeType.RelativeFixedJoint:
                case eNodeType.FixedJoint:
                    break;
                case eNodeType.None:
                case eNodeType.MachineRoot:
                case eNodeType.SubTreeJoint:
                case eNodeType.RigidBodyLink:
                case eNodeType.RigidBodyLinkNoSTL:
                case eNodeType.STLGeometry:
                case eNodeType.Tool:
                case eNodeType.Stock:
                    break;
                default:
                    break;
            }
            return res;
        }

        public void LoadFixture(NodeView iRoot)
        {
            // A null root leaves every field unchanged.
            if (iRoot != null)
            {
                iRoot.IsRootLinkNode = true;
                // Replaces whatever CreateTreeFrame recorded with the ID of the node that was
                // actually loaded.
                RootID = iRoot.CustomID;
                // Clearing first lets LoadFixture be called again on the same fixture, as
                // UpdateFixtures does, without joints piling up.
                FixedJts.Clear();
                MovingJts.Clear();
                StoreFixture(iRoot);
                SetElementNames();
            }
        }
        private void StoreFixture(NodeView iNode)
        {
            if (iNode != null)
            {
                // The node is classified before its children are visited, so a parent is already
                // stored when ParentIsStoredJt checks its children.
                DoStoreNodes(iNode);

                for (int i = 0; i < iNode.Children.Count; i++)
                {
                    StoreFixture(iNode.Children[i]);
                }
            }
        }

        private void DoStoreNodes(NodeView iNode)
        {
            // Joints fill their lists only until the caps are reached; for a three-jaw chuck the
            // root RelativeFixedJoint becomes FixedJts[0] and, if IsAxisJoint accepts them, the
            // first three translational joints become MovingJts.
            if (ModelCMDHandler.IsAxisJoint(iNode.NType) && MovingJts.Count < MovingJtCnt)
            {
                MovingJts.Add(iNode);
                iNode.IsFixtureElem = true;
            }
            else if ((iNode.NType == eNodeType.FixedJoint || iNode.NType == eNodeType.RelativeFixedJoint)
                && FixedJts.Count < FixedJtCnt)
            {
                FixedJts.Add(iNode);
                iNode.IsFixtureElem = true;
            }
            // Direct children of a stored joint are flagged too, though they are not added to
            // either list.
            if (ParentIsStoredJt(iNode))
                iNode.IsFixtureElem = true;
        }
        /// <summary>
        /// The base has no template, so it returns null, which makes CreateTreeFrame report false.
        /// </summary>
        protected virtual NodeFrame GetFrame()
        {
            return null;
        }

        protected virtual void SetElementNames()
        {

        }

        /// <summary>
        /// Linear scan of both lists comparing each stored joint's CustomID with the node's parent
        /// ID, so each call costs one pass over at most FixedJtCnt plus MovingJtCnt entries.
        /// </summary>
        private bool ParentIsStoredJt(NodeView iNode)
        {
            var parentID = iNode.GetParentSceneID();
            for (int j = 0; j < MovingJts.Count; j++)
            {
                if (MovingJts[j].CustomID == parentID)
                    return true;
            }
            for (int j = 0; j < FixedJts.Count; j++)
            {
                if (FixedJts[j].CustomID == parentID)
                    return true;
            }
            return false;
        }
    }
}
