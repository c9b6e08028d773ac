/*
 * Bundles the scene handler, scene loader, temporary node handler and feedback sink that model
 * components such as CollisionHandling take in their Init. Values are set only by the
 * constructors.
 */
using GLVisualizerNET;
using GarviNia.ModelOperations;
using GarviNia.ModelTree;
using static GarviNia.ModelTree.TreeEditorInterface;

namespace GarviNia.ModelHandling
{
    public class ModellingData
    {
        public SceneHandler ScHandler { get; private set; }
        public SceneLoaderNET ScLoader { get; private set; }
        public TempNodeHandler ScNode { get; private set; }
        public Feedback ModelFeedback { get; private set; }
        public SyncCmd SyncCmd { get; private set; } = null;
        public tGet<matH4> pGetWrld2Mach { get; private set; } = null;

        public ModellingData(SceneHandler iHandler, SceneLoaderNET iLoader, TempNodeHandler iNode, Feedback iFeedback)
        {
            this.ScHandler = iHandler;
            this.ScLoader = iLoader;
            this.ScNode = iNode;
            this.ModelFeedback = iFeedback;
        }

        /// <summary>
        /// Also stores the sync command and the world-to-machine matrix getter, which the shorter
        /// constructor leaves null.
        /// </summary>
        public ModellingData(SceneHandler iHandler, SceneLoaderNET iLoader, TempNodeHandler iNode, Feedback iFeedback, SyncCmd iSyncCmd, tGet<matH4> iGetWrld2Mach)
        {
            this.ScHandler = iHandler;
            this.ScLoader = iLoader;
            this.ScNode = iNode;
            this.ModelFeedback = iFeedback;
            this.SyncCmd = iSyncCmd;
            this.pGetWrld2Mach = iGetWrld2Mach;
        }
    }
}
