/*
 * Shared base for fixtures. Subclasses set how many fixed and moving joints they have and supply a
 * frame tree through GetFrame. CreateTreeFrame then walks that frame tree depth-first and creates
 * one node per frame under the node made for its parent frame. Init stores the editor methods
 * separately from construction, and RootID keeps the ID produced for the first frame walked.
 */
using System;
using System.Collections.Generic;
using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.DataHandling;
using GarviNia.ModelTree.TreeViewModel;

namespace GarviNia.ModelTree.Fixture
{
    class FixtureBase : AsyncInvoke
    {
        protected int FixedJtCnt { get; set; }
        protected int MovingJtCnt { get; set; }
        /// <summary>
        /// Assigned only while it is still negative, so once a non-negative ID is stored, later
        /// frames and later calls cannot replace it.
        /// </summary>
        public int RootID { get; private set; } = -1;
        protected List<NodeView> FixedJts { get; set; } = new List<NodeView>();
        protected List<NodeView> MovingJts { get; set; } = new List<NodeView>();

        private EditorMethods eM;


        public FixtureBase(AsyncCMD iCMD) : base(iCMD) { }

        public void Init(EditorMethods iEdM) {
            eM = iEdM;
        }

        /// <summary>
        /// Returns false without doing anything when the parent ID is negative or when GetFrame
        /// yields null. The base GetFrame always yields null, so only subclasses that override it
        /// build anything.
        /// </summary>
        public bool CreateTreeFrame(int iParentID) {
            if (iParentID > -1) {
                var rootFr = GetFrame();
                if (rootFr != null) {
                    CreateTreeFrame(rootFr, iParentID);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Creates the node for this frame first and then recurses into each child with the new
        /// node's ID as parent, so a parent is always handled before its children. Null frames are
        /// skipped.
        /// </summary>
        private void CreateTreeFrame(NodeFrame iFrame, int iParentID) {
            if (iFrame != null) {
                int newParentID = DoCreateNode(iFrame, iParentID);
                if (RootID < 0)
                    RootID = newParentID;

                for (int i = 0; i < iFrame.Children.Count; i++) {
                    CreateTreeFrame(iFrame.Children[i], newParentID);
                }
            }
        }

        private int DoCreateNode(NodeFrame iNode, int iParentID) {
            int retVal = -1;

            switch (iNode.Type) {
                case eNodeType.RotationalJoint:
                case eNodeType.TranslationalJoint:
                case eNodeType.RelativeFixedJoint:
                case eNodeType.FixedJoint:
                    break;

                case eNodeType.MachineRoot:
                    break;
                case eNodeType.SubTreeJoint:
                    break;
                case eNodeType.RigidBodyLink:
                    break;
                case eNodeType.STLGeometry:
                    break;
                case eNodeType.Stock:
                    break;
                case eNodeType.Tool:
                    break;
                case eNodeType.RigidBodyLinkNoSTL:
                    break;
                case eNodeType.None:
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Hook for subclasses to supply the frame tree; returning null makes CreateTreeFrame
        /// report false.
        /// </summary>
        protected virtual NodeFrame GetFrame() {
            return null;
        }

        protected virtual void SetElementNames() { }

        private bool ParentIsStoredJt(NodeView iNode) {
            int parID = iNode.GetParentSceneID();
            for (int i = 0; i < MovingJts.Count; i++) {
                if (MovingJts[i].CustomID == parID)
                    return true;
            }
            for (int i = 0; i < FixedJts.Count; i++) {
                if (FixedJts[i].CustomID == parID)
                    return true;
            }
            return false;
        }
    }
}
