/*
 * Reads and builds axis structures: a body named by AxName, fixed to its parent and followed by
 * one translational or rotational joint and that joint's link. Load turns such a chain into one
 * AxisNode, using the owning BaseStruct's loader and view delegates, so BaseStruct.Init must have
 * run first. Add builds the same chain through queued commands.
 */
using GLVisualizerNET;
using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.DataHandling.EditorData;
using GarviNia.ModelTree.TreeViewModel;
using GarviNia.ModelTree.TreeViewModel.Nodes;
using System.Collections.Generic;
using System.Linq;

namespace GarviNia.ModelTree.Structures
{
    internal class Axis : Command.AsyncInvoke
    {
        public const string AxName = "AxisNode";
        private BaseStruct Parent { get; set; } // to accept pointers to control and loader during parent object initialisation (for mutual communication)

        public Axis(Command.AsyncCMD iAsync, BaseStruct iParent) : base(iAsync)
        { Parent = iParent; }

        public AxisNode Load(NodeBase iParent, AXIS_JOINT_NET iAx, ref int rNextLinkID)
        {
            RIGID_BODY_NET_2 h3 = Parent.vLoader.GetRigidBody(iAx.NEXT_LINK_ID);
            if (h3.RB_Name == AxName)
            {
                NodeView ht = Parent.pGetJointNode.Invoke(iAx);
                NodeView hl = Parent.pGetRBNode.Invoke(h3);
                // Looks for the joints that start at the marker body. Only a single follower
                // counts as an axis; any other count returns null and leaves rNextLinkID as it
                // was.
                List<AXIS_JOINT_NET> hAx = Parent.vLoader.GetAllAxisJoint().Where(delegate (AXIS_JOINT_NET ax) { return ax.PREV_LINK_ID == iAx.NEXT_LINK_ID; }).ToList();
                if (hAx != null && hAx.Count == 1) {
                    h3 = Parent.vLoader.GetRigidBody(hAx[0].NEXT_LINK_ID);
                    if (h3 != null)
                    {
                        NodeView hjA = Parent.pGetJointNode.Invoke(hAx[0]);
                        NodeView hlA = Parent.pGetRBNode.Invoke(h3);
                        NodeView[] hSTLs = Parent.pGetSTLNode.Invoke(h3.RB_STLGeoms);
                        AxisNode hResult = new AxisNode(iParent, ht, hl, hjA, hlA, hSTLs);
                        // Tells the caller where the tree walk goes on: after the axis link, not
                        // after the marker body.
                        rNextLinkID = hAx[0].NEXT_LINK_ID;
                        return hResult;
                    }
                }
            } else { rNextLinkID = -1; return null; }
            return null;
        }

        public int Add(int iParent, ElementAdditionData iData)
        {
            RIGID_BODY_NET_2 hs = new RIGID_BODY_NET_2();
            hs.RB_Name = AxName;
            CallAsyncCMD<int>(new AsyncCMDAddRigidBody(hs));
            // The fixed joint hangs the marker body under iParent. Its returned id becomes the
            // parent of the axis joint below, so it must be added before that joint.
            int hfj = CallAsyncCMD<int>(new AsyncCMDAddFixedJoint(iParent, hs, new matH4(), true, null));
            RIGID_BODY_NET_2 hAx = new RIGID_BODY_NET_2();
            CallAsyncCMD<int>(new AsyncCMDAddRigidBody(hAx));
            int hAxisJoint = -1;

            if(iData.Type == DataHandling.eAddType.LinearAxis)
                hAxisJoint = CallAsyncCMD<int>(new AsyncCMDAddTranslationalJoint(hfj, hAx, new matH4(), "A0"));
            if (iData.Type == DataHandling.eAddType.RotaryAxis)
                hAxisJoint = CallAsyncCMD<int>(new AsyncCMDAddRotationalJoint(hfj, hAx, new matH4(), "A0"));

            // Stays -1 when the type is neither LinearAxis nor RotaryAxis, even though both bodies
            // and the fixed joint have already been queued.
            return hAxisJoint;
        }
    }
}
