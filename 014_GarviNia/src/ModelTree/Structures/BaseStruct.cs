/*
 * Dispatches the loading and adding of composite tree structures by kind; axes are the only kind
 * so far. It holds the scene loader and the three view-factory delegates that Axis reads through
 * its back-reference, so Init must run after construction and before LoadAny.
 */
using GarviNia.ModelHandling;
using GarviNia.ModelTree.DataHandling;
using GarviNia.ModelTree.DataHandling.EditorData;
using GarviNia.ModelTree.DataHandling.TreeHandler;
using GarviNia.ModelTree.TreeViewModel.Nodes;
namespace GarviNia.ModelTree.Structures
{
    internal class BaseStruct
    {
        public GLVisualizerNET.SceneHandler vHandler;
        public GLVisualizerNET.SceneLoaderNET vLoader;

        private Axis _axis;

        public tGetJointNode pGetJointNode;
        public tGetRBNode pGetRBNode;
        public tGetSTLNode pGetSTLNode;

        public BaseStruct(Command.AsyncCMD iAsync)
        {
            // Axis keeps this instance rather than copies of its fields, so the values Init sets
            // later are visible to it.
            _axis = new Axis(iAsync, this);
        }

        public void Init(ModellingData iModelData, tGetJointNode iGetJtNode, tGetRBNode iGetRBNode, tGetSTLNode iGetSTLNode)
        {
            vHandler = iModelData.ScHandler;
            vLoader = iModelData.ScLoader;
            pGetJointNode = iGetJtNode;
            pGetRBNode = iGetRBNode;
            pGetSTLNode = iGetSTLNode;
        }

        public NodeBase LoadAny(NodeBase iParent, GLVisualizerNET.AXIS_JOINT_NET iAx, ref int rNextLinkID)
        {
            NodeBase hResult = null;
            // Until Init has supplied all three delegates, nothing is loaded and null is returned.
            if (pGetJointNode != null && pGetRBNode != null && pGetSTLNode != null)
            {
                GLVisualizerNET.RIGID_BODY_NET_2 h1 = vLoader.GetRigidBody(iAx.NEXT_LINK_ID);
                if (h1 != null)
                {
                    switch (h1.RB_Name)
                    {
                        // Any other body name falls through: the result is null and rNextLinkID is
                        // left unchanged.
                        case Axis.AxName: hResult = _axis.Load(iParent, iAx, ref rNextLinkID); break;
                    }
                }
            }
            return hResult;
        }

        public int AddAny(int iParent, ElementAdditionData iData)
        {
            int hResult = -1;
            // Missing data or a negative parent id gives -1 without issuing any command.
            if (iData != null && iParent > -1)
            {
                switch (iData.Type)
                {
                    case eAddType.LinearAxis:
                    case eAddType.RotaryAxis: hResult = _axis.Add(iParent, iData); break;
                }
            }
            return hResult;
        }
    }
}
