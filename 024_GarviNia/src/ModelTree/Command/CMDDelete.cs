/*
 * Defines two editor commands that each capture a measurement node when constructed and act on it
 * only when executed. On execution each looks the node up again in the tree handler by its stored
 * ID. If the lookup finds a node, the command rewrites its display Name with the node's custom
 * name. It then hands the node to the editor-operation handler, either to delete its subtree
 * measure element or to apply axis joint properties. Both set Success and return true
 * unconditionally.
 */
using GarviNia.ModelTree.ItemManipulationWizard;
using GarviNia.ModelTree.TreeViewModel;
using GarviNia.ModelTree.DataHandling;
using static GarviNia.ModelTree.DataHandling.JointData;

namespace GarviNia.ModelTree.Command
{
    /// <summary>
    /// Command to delete the measure element subtree of a node
    /// </summary>
    public class CMDDeleteSubtreeMeasPoint : EditorCMDBase<bool>
    {
        private readonly NodeMeasData _parentNode;

        public CMDDeleteSubtreeMeasPoint(NodeView iParentNode)
        {
            // The cast throws InvalidCastException unless the passed NodeView is a NodeMeasData;
            // only the ID of this object is used later.
            _parentNode = (NodeMeasData)iParentNode;
            Name = "Delete subtree measure element";
        }

        protected override bool DoExecute(EditorHandlers iHnd)
        {
            // Looking the node up by ID at execution time means the call works on the node the
            // tree holds for that ID now, not on the instance captured when the command was
            // created.
            var node = iHnd.TreeH.GetNodeByAnyID(_parentNode.ID);
            if (node != null)
            {
                Name = "Delete subtree measure element of \"" + node.CustomName + "\"";
            }
            iHnd.EdOpH.DeleteSubtreeMeasPoint(node);
            Success = true;
            return true;
        }
    }

    /// <summary>
    /// Command class to set an axis joint
    /// </summary>
    public class CMDSetAxisJoint : EditorCMDBase<bool>
    {
        private readonly JointProps _jp;
        private readonly NodeMeasData _node;
        private string _propStr = "";
        private string _propVal = "";

        /// <summary>
        /// Command class to set an axis joint
        /// </summary>
        public CMDSetAxisJoint(JointProps iJointProps, NodeView iNode)
        {
            _jp = iJointProps;
            _node = (NodeMeasData)iNode;
            Name = "Set axis joint properties";

            // Only the first set property, in the order Limits, Axis, AxisDir, RotCenter,
            // RotCenterCorner, is described. For example, with both Limits and Axis set the label
            // reads "Limits" and Axis is ignored. If none is set, both strings stay empty.
            if (_jp.Limits != null)
            {
                _propStr = "Limits";
                // Indices 0 and 1 are read, so Limits needs at least two entries; Axis and
                // RotCenter below need three each.
                _propVal = $"[{_jp.Limits[0].ToString(NumFormat)}, {_jp.Limits[1].ToString(NumFormat)}]";
            }
            else if (_jp.Axis != null)
            {
                _propStr = "Direction";
                _propVal = $"axis [{_jp.Axis[0].ToString(NumFormat)}, {_jp.Axis[1].ToString(NumFormat)}, {_jp.Axis[2].ToString(NumFormat)}]";
            }
            else if (_jp.AxisDir != eCorner.None)
            {
                _propStr = "Direction";
                var c = new CornerCBox(_jp.AxisDir);
                _propVal = c.ToString();
            }
            else if (_jp.RotCenter != null)
            {
                _propStr = "Rotation center";
                _propVal = $"position [{_jp.RotCenter[0].ToString(NumFormat)}, {_jp.RotCenter[1].ToString(NumFormat)}, {_jp.RotCenter[2].ToString(NumFormat)}]";
            }
            else if (_jp.RotCenterCorner != null)
            {
                _propStr = "Rotation center";
                CornerCBox c = null;
                // The first of the three corner entries that is not eCorner.None is shown.
                if (_jp.RotCenterCorner[0] != eCorner.None)
                    c = new CornerCBox(_jp.RotCenterCorner[0]);
                else if (_jp.RotCenterCorner[1] != eCorner.None)
                    c = new CornerCBox(_jp.RotCenterCorner[1]);
                else if (_jp.RotCenterCorner[2] != eCorner.None)
                    c = new CornerCBox(_jp.RotCenterCorner[2]);
                // If all three corner entries are eCorner.None, c stays null and the value stays
                // empty.
                if (c != null) _propVal = c.ToString();
            }
        }


        protected override bool DoExecute(EditorHandlers iHnd)
        {
            var node = iHnd.TreeH.GetNodeByAnyID(_node.ID);
            if (node != null)
            {
                // Builds the name from the strings prepared in the constructor; if the node lookup
                // fails, Name keeps its constructor value.
                Name = "Set \"" + _propStr + "\" property of axis \"" + node.CustomName + "\" to " + _propVal;
            }
            iHnd.EdOpH.SetAxisJoint(_jp, node);
            Success = true;
            return true;
        }
    }
}
