/*
 * Links stock nodes of the model tree to frame IDs and gives each such node a default box stock in
 * the scene. LoadStocks adopts the caller's node-to-frame list and then walks the scene handler's
 * StockNodeID array, while AddNewStock adds one more pair later. Both feed a private step that, at
 * permission level 4 and above, initialises the node's StockData and registers a box with the
 * scene handler. StockData holds one stock's shape, size, offset and IDs.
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
    public class StockHandler
    {
        private SceneHandler vHandler;
        private NeutralMethods _methods;

        /// <summary>
        /// The key is the stock node ID and the value is its frame ID.
        /// </summary>
        private SortedList<int, int> StockNodeXFrameID = new SortedList<int, int>(); // Used only for interface to FileTrees


        public StockHandler() { }

        public void Init(ModellingData iModelData, NeutralMethods iMethods)
        {
            this.vHandler = iModelData.ScHandler;
            this._methods = iMethods;
        }

        public void LoadStocks(SortedList<int, int> iNodeIDXFrameID)
        {
            // The old list is emptied and then replaced by the caller's list itself, so later
            // additions made here also appear in the caller's list.
            this.StockNodeXFrameID.Clear();
            this.StockNodeXFrameID = iNodeIDXFrameID;
            for (int i = 0; i < this.vHandler.StockNodeID.Length; i++) this.AddNewStock(this.vHandler.StockNodeID[i]);
        }

        public int GetStockFrameID(int stockNodeID)
        {
            // Nodes without a mapped frame get -1.
            if (this.StockNodeXFrameID.ContainsKey(stockNodeID)) return this.StockNodeXFrameID[stockNodeID];
            else return -1;
        }

        // Used By FileTrees 
        public void AddNewStock(int iNodeID, int iFrameID)
        {
            // A frame ID of -1 or less is not recorded; SortedList.Add throws if the node ID is
            // already mapped.
            if (iFrameID > -1)
            {
                this.StockNodeXFrameID.Add(iNodeID, iFrameID);
            }
            this.AddNewStock(iNodeID);
        }

        private void AddNewStock(int nodeID)
        {
            // Below permission level 4, no stock is created or registered.
            if ((int)this._methods.pGetPermissionLevel() >= 4)
            {
                // Get Node
                NodeView node = this._methods.pGetNodeByID(nodeID);
                if (node != null)
                {
                    // Is actual Stock derived from Node
                    node.Stock.Init(nodeID, this.GetStockFrameID(nodeID));

                    this.vHandler.AddStock(nodeID, StockTypeNET.BOX, new List<float> { 0, 0, 0 });
                }
            }
        }
    }

    public class StockData
    {
        public StockTypeNET Type { get; set; }
        /// <summary>
        /// A stock counts as present once Init or Set has given it a node ID of 0 or more; Remove
        /// undoes this.
        /// </summary>
        public bool Exists { get { return this.NodeID > -1; } }
        public bool Visible { get; set; } = false;
        public double[] Dimension { get; set; } = new double[3];
        public double[] Offset { get; set; } = new double[3];
        public int NodeID { get; private set; } = -1;
        public int FrameID { get; private set; } = -1;

        public StockData() { }

        public void Set(StockData copy)
        {
            // Copies the dimension and offset values into new arrays, so the two objects do not
            // share them; Visible is not copied.
            this.Set(copy.Type, copy.Dimension, copy.Offset, copy.NodeID, copy.FrameID);
        }

        // Set for gettings
        public void Init(int toolNodeID, int toolFrameID)
        {
            this.Type = StockTypeNET.BOX;
            // The default box has dimensions 10, 10 and 50, with an offset of -50 on the third
            // axis.
            this.Dimension = new double[] { 10, 10, 50 };
            this.Offset = new double[] { 0, 0, -50 };
            this.NodeID = toolNodeID;
            this.FrameID = toolFrameID;
        }

        private void Set(StockTypeNET iType, double[] iDim, double[] iOffs, int toolNodeID, int frameID)
        {
            this.Type = iType;
            // Each source array needs at least three elements, and only the first three are taken.
            this.Dimension = new double[] { iDim[0], iDim[1], iDim[2] };
            this.Offset = new double[] { iOffs[0], iOffs[1], iOffs[2] };
            this.NodeID = toolNodeID;
            this.FrameID = frameID;
        }

        public void Remove()
        {
            // Type and Visible keep their values.
            this.NodeID = -1;
            this.FrameID = -1;
            this.Dimension = new double[3];
            this.Offset = new double[3];
        }
    }
}
