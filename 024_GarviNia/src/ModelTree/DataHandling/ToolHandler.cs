/*
 * Keeps a table from tool node IDs to frame IDs and registers each tool's dimensions with the
 * scene handler. Init must run first, because loading and adding tools use the scene handler and
 * the permission and node lookups it stores. LoadTools replaces the table, registers a main
 * spindle entry under ID 0, then registers every tool node ID the scene handler already lists;
 * AddNewTool registers one more tool and records its frame.
 */
using GLVisualizerNET;
using GarviNia.ModelHandling;
using System.Collections.Generic;

namespace GarviNia.ModelTree.DataHandling
{
    public class ToolHandler
    {
        #region Fields

        public int ToolRefIDVisible { get; private set; }

        /// <summary>
        /// Maps tool node ID to frame ID; LoadTools swaps in the caller's list, so later additions
        /// write into that list.
        /// </summary>
        private SortedList<int, int> ToolNodeXFrameID = new SortedList<int, int>();
        private SceneHandler vHandler;
        private Command.NeutralMethods _methods;

        #endregion

        #region Constructor

        public ToolHandler()
        {
            ToolRefIDVisible = -1;
        }

        #endregion

        #region Methods

        public void Init(ModellingData iModelData, Command.NeutralMethods iMethods)
        {
            vHandler = iModelData.ScHandler;
            _methods = iMethods;
        }

        public void LoadTools(SortedList<int, int> iNodeIDXFrameID)
        {
            ToolNodeXFrameID.Clear();
            ToolNodeXFrameID = iNodeIDXFrameID;

            //add main spindle
            vHandler.AddToolData(0, ToolTypeNET.None, 0, 0, 0, 0, 0);

            //add previous tools
            for (int i = 0; i < vHandler.ToolNodeID.Length; i++)
                AddNewTool(vHandler.ToolNodeID[i]);
        }

        public int GetToolFrameID(int toolNodeID)
        {
            // Unknown node IDs give -1, the same no-frame value AddNewTool tests for.
            if (ToolNodeXFrameID.ContainsKey(toolNodeID))
                return ToolNodeXFrameID[toolNodeID];
            else
                return -1;
        }

        public int GetNumOfTools()
        {
            return vHandler.ToolNodeID.Length;
        }

        public void AddNewTool(int nodeID, int frameID)
        {
            // Below User permission no tool data is registered, yet a given frame is still
            // recorded further down.
            if (_methods.pGetPermissionLevel() >= TreeEditorInterface.ePermission.User)
            {
                TreeViewModel.NodeView node = _methods.pGetNodeByID(nodeID);
                if (node != null)
                {
                    // A frame ID below 0 falls back to the table entry; the third size passed is
                    // 40% of L, e.g. L = 50 gives 20.
                    node.TData.Init(nodeID, frameID > -1 ? frameID : GetToolFrameID(nodeID));
                    vHandler.AddToolData(nodeID, node.TData.Type, (float)node.TData.L, (float)node.TData.D, (float)(node.TData.L * 0.4), (float)node.TData.D, 0);                                
                }
            }

            if (frameID > -1)
            {
                // SortedList.Add throws if this node ID is already mapped.
                ToolNodeXFrameID.Add(nodeID, frameID);                
            }
        }

        public void SetToolRefVisible(int iToolFrameID = -1)
        {
            ToolRefIDVisible = iToolFrameID;
        }

        private void AddNewTool(int nodeID)
        {
            if (_methods.pGetPermissionLevel() < TreeEditorInterface.ePermission.User)
                return;

            TreeViewModel.NodeView node = _methods.pGetNodeByID(nodeID);
            if (node != null)
            {
                node.TData.Init(nodeID, GetToolFrameID(nodeID));
                vHandler.AddToolData(nodeID, node.TData.Type, (float)node.TData.L, (float)node.TData.D, (float)(node.TData.L * 0.4), (float)node.TData.D, 0);
            }
        }  

        #endregion
    }
}
