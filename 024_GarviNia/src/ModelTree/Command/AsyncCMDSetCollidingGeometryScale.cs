/*
 * Queued command that, once run through DoExecute with the scene objects, sets the collision
 * geometry scale of one link on the scene handler and returns the handler's success flag.
 */
using GLVisualizerNET;
using static TelmeDor.Config;

namespace GarviNia.ModelTree.Command
{
    public class AsyncCMDSetCollidingGeometryScale : AsyncCMDBase<bool>
    {
        private readonly int linkID;
        private readonly double[] scale;

        public AsyncCMDSetCollidingGeometryScale(int iLinkID, double[] iScale)
        {
            this.linkID = iLinkID;
            // Only the array reference is kept, not a copy.
            this.scale = iScale;
        }

        protected override bool DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode)
        {
            return vHandler.SetCollidingGeometryScale(this.linkID, this.scale);
        }
    }
}
