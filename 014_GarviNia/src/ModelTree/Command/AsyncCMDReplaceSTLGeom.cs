/*
 * Runs on the command queue: it looks up the rigid body for the parent ID and asks it to swap the
 * STL geometry with the given shape ID for the supplied one.
 */
using GLVisualizerNET;

namespace GarviNia.ModelTree.Command
{
    public class AsyncCMDReplaceSTLGeom : AsyncCMDBase<bool>
    {
        private readonly int parentID;
        private readonly int STL_Shape_ID;
        private readonly STL_GEOM_NET_2 stlNET;
        public AsyncCMDReplaceSTLGeom(int iParentID, int iSTL_Shape_ID, STL_GEOM_NET_2 iSTLNET)
        {
            parentID = iParentID;
            STL_Shape_ID = iSTL_Shape_ID;
            stlNET = iSTLNET;
        }
        protected override bool DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode)
        {
            RIGID_BODY_NET_2 link = vLoader.GetRigidBody(parentID);
            // A missing rigid body gives false, the same result as a refused replacement.
            if (link != null)
                return link.ReplaceSTLGeom(STL_Shape_ID, stlNET);
            else
                return false;
        }
    }
}
