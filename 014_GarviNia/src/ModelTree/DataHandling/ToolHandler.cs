/*
 * Links tool nodes to frame IDs and sends each tool's sizes to the scene handler. LoadTools adopts
 * the caller's node-to-frame list and registers an entry for ID 0 with an end-mill type and zero
 * sizes. It then walks the scene's ToolNodeID array, while AddNewTool adds one more tool later.
 * ToolRefIDVisible keeps the frame ID last passed to SetToolRefVisible.
 */
using GLVisualizerNET;
using System.Collections.Generic;
using System.Windows;
using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.TreeViewModel;
using GarviNia.ModelHandling;
using System.Linq;

namespace GarviNia.ModelTree.DataHandling
{
    public class ToolHandler
    {
        private SceneHandler vHandler;
        private NeutralMethods _methods;
        public int ToolRefIDVisible { get; private set; }

        private SortedList<int, int> ToolNodeXFrameID = new SortedList<int, int>(); // Used only for interface to FileTrees

        public ToolHandler() { }

        public void Init(ModellingData iModelData, NeutralMethods iMethods)
        {
            this.vHandler = iModelData.ScHandler;
            this._methods = iMethods;
        }

        public void LoadTools(SortedList<int, int> iNodeIDXFrameID)
        {
            this.ToolNodeXFrameID.Clear();
            // The caller's list itself becomes the map, so later additions land in it too.
            this.ToolNodeXFrameID = iNodeIDXFrameID;

            this.vHandler.AddToolData(0, ToolTypeNET.ENDMILL, 0, 0, 0, 0, 0);
            for (int i = 0; i < this.vHandler.ToolNodeID.Length; i++) this.AddNewTool(this.vHandler.ToolNodeID[i]);
        }

        public int GetToolFrameID(int toolNodeID)
        {
            if (this.ToolNodeXFrameID.ContainsKey(toolNodeID)) return this.ToolNodeXFrameID[toolNodeID];
            else return -1;
        }

        public int GetNumOfTools()
        {
            // Counts the scene's tool nodes, not the entries in the frame map.
            return this.vHandler.ToolNodeID.Length;
        }

        // Used By FileTrees 
        public void AddNewTool(int nodeID, int frameID)
        {
            // Frame IDs below 0 are not recorded; mapping a node ID twice makes SortedList.Add
            // throw.
            if (frameID > -1)
            {
                this.ToolNodeXFrameID.Add(nodeID, frameID);
            }
            this.AddNewTool(nodeID);
        }

        public void SetToolRefVisible(int iToolFrameID = -1)
        {
            // Calling this with no argument stores -1.
            this.ToolRefIDVisible = iToolFrameID;
        }

        private void AddNewTool(int nodeID)
        {
            // Below permission level 4, no tool is initialised or sent to the scene.
            if ((int)this._methods.pGetPermissionLevel() >= 4)
            {
                // Get Node
                NodeView node = this._methods.pGetNodeByID(nodeID);
                if (node != null)
                {
                    // Is actual Tool derived from Node
                    node.Tool.Init(nodeID, this.GetToolFrameID(nodeID));
                    // The third size is derived from the length, so a tool with L 50 gives 50 *
                    // 0.4 = 20. D is passed twice, and the last value is 0.
                    this.vHandler.AddToolData(nodeID, node.Tool.Type, (float)node.Tool.L, (float)node.Tool.D, (float)(node.Tool.L * 0.4), (float)node.Tool.D, 0);
                }
            }
        }
    }
}
