/*
 * Wraps one joint-property change for an axis node as an editor command. The constructor picks the
 * single property the JointProps describes and formats it into a label and a value string.
 * DoExecute looks the node up by the stored ID, builds Name from those strings and passes the
 * props and node to SetAxisJoint.
 */
using GLVisualizerNET;
using NCT;
using GarviNia.ModelTree.DataHandling;
using GarviNia.ModelTree.ItemManipulation;
using GarviNia.ModelTree.ItemManipulation.Panels;
using GarviNia.ModelTree.TreeViewModel;
using GarviNia.ModelTree.TreeViewModel.Nodes;
using GarviNia.ModelTree.ItemManipulationWizard;

namespace GarviNia.ModelTree.Command
{
    /// <summary>
    /// define the joint properties of the selected axis
    /// </summary>
    public class CMDSetAxisJoint : EditorCMDBase<bool>
    {
        private readonly JointData.JointProps _jp;
        private readonly NodeMeasData _node;
        private string _propStr = "";
        private string _propVal = "";

        public CMDSetAxisJoint(JointData.JointProps iJointProps, NodeView iNode)
        {
            _jp = iJointProps;
            // The cast requires a NodeMeasData; any other node type throws InvalidCastException
            // here, while the node's ID is read only in DoExecute.
            _node = (NodeMeasData)iNode;

            Name = "Set axis joint properties";
            // Branches are tested in fixed order and only the first match is named, so props with
            // both LimitSet and LabelSet are labeled "Limits". If none match, both strings stay
            // empty.
            if (_jp.LimitSet)
            {
                _propStr = "Limits";
                _propVal = "[" + _jp.Limits[0].ToString(NumFormat) + ", " + _jp.Limits[1].ToString(NumFormat) + "]";
            }
            else if (_jp.Axis != null)
            {
                _propStr = "Direction";
                _propVal = "axis [" + _jp.Axis[0].ToString(NumFormat) + ", " + _jp.Axis[1].ToString(NumFormat) +
                           ", " + _jp.Axis[2].ToString(NumFormat) + "]";
            }
            else if (_jp.AxisDir != 0)
            {
                _propStr = "Direction";
                CornerCBox ccb = new CornerCBox(_jp.AxisDir);
                _propVal = ccb.ToString();
            }
            else if (_jp.RotCenter != null)
            {
                _propStr = "Rotation center";
                _propVal = "position [" + _jp.RotCenter[0].ToString(NumFormat) + ", " + _jp.RotCenter[1].ToString(NumFormat) +
                           ", " + _jp.RotCenter[2].ToString(NumFormat) + "]";
            }
            else if (_jp.RotCenterCorner != null)
            {
                _propStr = "Rotation center";
                CornerCBox ccb = null;
                // Takes the first nonzero of the three corner entries; with all three zero, ccb
                // stays null and _propVal stays empty.
                if (_jp.RotCenterCorner[0] != 0)
                    ccb = new CornerCBox(_jp.RotCenterCorner[0]);
                else if (_jp.RotCenterCorner[1] != 0)
                    ccb = new CornerCBox(_jp.RotCenterCorner[1]);
                else if (_jp.RotCenterCorner[2] != 0)
                    ccb = new CornerCBox(_jp.RotCenterCorner[2]);
                if (ccb != null) _propVal = ccb.ToString();
            }
            else if (_jp.LabelSet)
            {
                _propStr = "Label";
                _propVal = _jp.Label;
            }
            else if (_jp.OrderSet)
            {
                _propStr = "Order";
                _propVal = _jp.Order.ToString();
            }
            else if (_jp.OffsetSet)
            {
                _propStr = "Offset";
                _propVal = _jp.Offset.ToString();
            }
        }

        protected override bool DoExecute(EditorHandlers iHnd)
        {
            // Looks up the ID saved at construction; if nothing is found the constructor's Name is
            // kept, yet SetAxisJoint still gets the null node and Success is set.
            NodeView n = iHnd.TreeH.GetNodeByAnyID(_node.ID);
            if (n != null) this.Name = "Set \"" + _propStr + "\" property of axis \"" + n.CustomName + "\" to " + _propVal;

            iHnd.EdOpH.SetAxisJoint(_jp, n);

            Success = true;
            return true;
        }
    }
}
