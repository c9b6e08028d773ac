/*
 * Runs on the command queue and passes a per-link scale array to the scene handler's
 * colliding-geometry scaling, returning whether it was applied.
 */
using GLVisualizerNET;

namespace GarviNia.ModelTree.Command
{
    public class AsyncCMDSetCollidingGeometryScale : AsyncCMDBase<bool>
    {
        private readonly int linkID;
        private readonly double[] scale;
        public AsyncCMDSetCollidingGeometryScale(int iLinkID, double[] iScale)
        {
            linkID = iLinkID;
            // The array is kept by reference, so changes the caller makes before the command runs
            // are seen when it runs.
            scale = iScale;
        }
        protected override bool DoExecute(SceneHandler vHandler, SceneLoaderNET vLoader, TempNodeHandler vNode)
        {
            return vHandler.SetCollidingGeometryScale(linkID, scale);
        }
    }
}
