/*
 * Runs on the command queue and asks the scene handler to set the colliding-geometry offset of one
 * link. It logs the link ID, the offset and whether the call worked, then passes that result on.
 */
using GLVisualizerNET;
using static TelmeDor.Config;

namespace GarviNia.ModelTree.Command
{
    public class AsyncCMDSetCollidingGeometryOffset : AsyncCMDBase<bool>
    {
        private readonly int linkID;
        private readonly double offset;
        public AsyncCMDSetCollidingGeometryOffset(int iLinkID, double iOffset)
        {
            linkID = iLinkID;
            offset = iOffset;
        }
        protected override bool DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode)
        {
            bool success = vHandler.SetCollidingGeometryOffset(linkID, offset);
            Debug.Write("Collision AsyncCMD DoExecuteSafetyDist " + success + " (" + linkID + ") set:" + offset);
            return success;
        }
    }
}
