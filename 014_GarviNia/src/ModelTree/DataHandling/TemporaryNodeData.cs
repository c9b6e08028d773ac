using GLVisualizerNET;

namespace GarviNia.ModelTree.DataHandling
{
    /// <summary>
    /// Facilitating package to store temporary frame and node data
    /// while editing a frame node.
    /// </summary>
    public class TemporaryNodeData
    {
        #region Properties

        /// <summary>
        /// Aimed FrameNode for temporary values
        /// </summary>
        public TempFrameData Frame { get; private set; } = null;

        /// <summary>
        /// Container node providing the temporary node with position and transformation data.
        /// May content null or any type of temporary node like TOOLNode or ToolExtrusion
        /// </summary>
        public object RefContainerNode { get; private set; } = null;

        /// <summary>
        /// Provider of position and transformation data
        /// Null if defined by user
        /// </summary>
        public TempFrameData RefFrame { get; private set; } = null;

        /// <summary>
        /// Transformation changed by last manipulation
        /// (used for undo / redo)
        /// </summary>
        public matH4 PrevRefTrafo { get; private set; } = null;

        /// <summary>
        /// Does node contain reference frame node?
        /// </summary>
        public bool HasRefFrame
        { get { return RefFrame != null; } }

        /// <summary>
        /// Does node contain frame node?
        /// </summary>
        public bool HasFrame
        { get { return Frame != null; } }

        /// <summary>
        /// Returns frame ID or -1 if frame not available.
        /// </summary>
        public int IDFrame
        { get { return HasFrame ? Frame.ID : -1; } }

        /// <summary>
        /// Returns reference frame ID or -1 if reference frame not available.
        /// </summary>
        public int IDRefFrame
        { get { return HasRefFrame ? RefFrame.ID : -1; } }


        /// <summary>
        /// Returns container node ID or -1 if not available.
        /// </summary>
        public int IDRefContainerNode
        { get { return RefContainerNode != null ? (RefContainerNode as GarviNia.ModelTree.TreeViewModel.NodeView).CustomID : -1; } }

        /// <summary>
        /// Determines whether the container is a TOOL node (true)
        /// or extrusion (false). Also false if no container node is given.
        /// </summary>
        public bool RefContainerIsTool
        { get { return RefContainerNode != null ? (RefContainerNode as GarviNia.ModelTree.TreeViewModel.NodeView).NType == eNodeType.Tool : false; } }
        #endregion

        #region Constructors
        /// <summary>
        /// Create empty data set.
        /// </summary>
        public TemporaryNodeData() { }

        /// <summary>
        /// Copy constructur
        /// </summary>
        /// <param name="tnd">data set to be copied</param>
        public TemporaryNodeData(TemporaryNodeData tnd)
        {
            Frame = tnd.Frame;
            RefFrame = tnd.RefFrame;
            RefContainerNode = tnd.RefContainerNode;
            PrevRefTrafo = tnd.PrevRefTrafo;
        }

        #endregion

        #region Operations

        /// <summary>
        /// Create new temporary frame data
        /// </summary>
        /// <param name="tNodeID">FrameNode ID into which this temporary frame</param>
        public void CreateFrame(int tNodeID)
        {
            Frame = new TempFrameData(tNodeID);
        }

        /// <summary>
        /// Create new temporary reference frame data
        /// </summary>
        /// <param name="tNodeID">FrameNode ID into which this temporary reference frame</param>
        public void CreateRefFrame(int tNodeID)
        {
            RefFrame = new TempFrameData(tNodeID);
        }

        /// <summary>
        /// Drop temporary frame data
        /// </summary>
        public void DropFrame()
        {
            Frame = null;
        }

        /// <summary>
        /// Drop temporary reference frame data
        /// </summary>
        public void DropRefFrame()
        {
            RefFrame = null;
            PrevRefTrafo = null;
        }

        /// <summary>
        /// Drop container node
        /// </summary>
        public void DropRefContainerNode()
        {
            RefContainerNode = null;
        }

        /// <summary>
        /// Drop temporary frameand reference frame data
        /// </summary>
        public void Clear()
        {
            DropFrame();
            DropRefFrame();
            DropRefContainerNode();
        }

        /// <summary>
        /// Create new frametransformation from new matrix and hide previous in PrevRefTrafo.
        /// preconditions: RefFrame is checked
        /// </summary>
        /// <param name="newMx">transformation to be new FrameTrafo</param>
        public void NewRefTrafo(matH4 newMx)
        {
            PrevRefTrafo = new matH4(RefFrame.FrameTrafo);
            RefFrame.SetFrameTrafo(newMx);
        }

        /// <summary>
        /// Update container node object
        /// </summary>
        /// <param name="newNodeBase">Container node</param>
        public void SetRefContainer(object newNodeBase)
        {
            if (newNodeBase is GarviNia.ModelTree.TreeViewModel.NodeView)
            {
                RefContainerNode = newNodeBase;
            }
        }

        #endregion
    }
}
