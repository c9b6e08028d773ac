/*
 * Queued command that, once run through DoExecute with the scene objects, sets the collision
 * geometry offset of one link on the scene handler, writes a debug line and returns the handler's
 * success flag.
 */
using GLVisualizerNET;
using static TelmeDor.Config;

namespace GarviNia.ModelTree.Command
{
    public class AsyncCMDSetCollidingGeometryOffset : AsyncCMDBase<bool>
    {
        private readonly int linkID;
        private readonly double[] offset;

        public AsyncCMDSetCollidingGeometryOffset(int iLinkID, double[] iOffset)
        {
            this.linkID = iLinkID;
            // Only the array reference is stored, so changes the caller makes to it before
            // execution reach the handler.
            this.offset = iOffset;
        }

        protected override bool DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode)
        {
            bool retVal = vHandler.SetCollidingGeometryOffset(this.linkID, this.offset);
            Debug.Write($"Collision AsyncCMD DoExecuteSafetyDist {retVal} ({this.linkID}) set:{this.offset}");
            return retVal;
        }
    }
}
