/*
 * Renames a tree node as an editor command: DoExecute resolves the stored ID, renames the view
 * node and asks the editor-operation handler to store the name, whose result becomes Success.
 */
using GLVisualizerNET;
using NCT;
using GarviNia.ModelTree.TreeViewModel;
using GarviNia.ModelTree.TreeViewModel.Nodes;

namespace GarviNia.ModelTree.Command
{
    /// <summary>
    /// cmd that sets a new Custom Name to the selected node.
    /// </summary>
    public class CMDSetNodeName : EditorCMDBase<bool>
    {
        private int _nodeID;
        private readonly string _name;

        public CMDSetNodeName(int iNodeID, string iName)
        {
            _nodeID = iNodeID;
            _name = iName;
            this.Name = "Change name to \"" + _name + "\"";
        }

        protected override bool DoExecute(EditorHandlers iHnd)
        {
            _nodeID = iHnd.TreeH.GetCurrentID(_nodeID);
            NodeView n = iHnd.TreeH.GetNodeByID(_nodeID);

            if (n != null)
            {
                // Built before the assignment below so it holds both names, e.g. Change "Base"'s
                // name to "Table".
                this.Name = "Change \"" + n.CustomName + "\"'s name to \"" + _name + "\"";
                n.CustomName = _name;
            }

            Success = iHnd.EdOpH.SetNodeName(_nodeID, _name);
            return Success;
        }
    }
}
