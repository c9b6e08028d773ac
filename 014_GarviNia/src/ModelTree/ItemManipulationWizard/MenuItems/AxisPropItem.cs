/*
 * Menu item that edits a joint's axis assignment. Show decodes the joint data label into channel,
 * axis kind and index and puts them into the structure properties UI. Validate reads them back,
 * rebuilds the label and writes it both into the selected node's name and into the axis joint
 * data. Only the two axis kinds A and PLCPOS are accepted.
 */
using GarviNia.ModelHandling;
using GarviNia.ModelTree.DataHandling;
using GarviNia.ModelTree.DataHandling.JointData;
using GarviNia.ModelTree.Structures;
using GarviNia.ModelTree.Structures.Tools;
using GarviNia.ModelTree.TreeViewModel;

namespace GarviNia.ModelTree.ItemManipulationWizard.MenuItems
{
    class AxisPropItem : MenuItemBase
    {
        public AxisPropItem() {
            UI = new StructProps();
        }

        protected override void Show() {
            JointProps props = FColl.Ask.pGetJointData(null);

            // A null or empty label leaves the UI untouched.
            if (props.Label != null && props.Label != "") {
                string mCh = ""; string fIndex = ""; string spec = "";
                int ind = -1;
                // Stays None unless the label decodes and its kind part is exactly "A" or
                // "PLCPOS". The index starts at -1 and is shown as whatever decoding leaves in it.
                eStructure structure = eStructure.None;
                bool result = AxisHandling.DecodeNodeName(props.Label, ref mCh, ref fIndex, ref ind, ref spec);

                if (result) {
                    switch (fIndex) {
                        case "A":
                            structure = eStructure.ServoAxis;
                            break;
                        case "PLCPOS":
                            structure = eStructure.PLCAxis;
                            break;
                    }
                }

                ((StructProps)UI).ShowAxisProps(structure, mCh, ind.ToString());
            }
        }

        /// <summary>
        /// The step can only proceed once the UI has a servo or PLC axis chosen.
        /// </summary>
        public override bool CheckValidity() {
            var str = ((StructProps)UI).Selected;
            return str == eStructure.ServoAxis || str == eStructure.PLCAxis;
        }

        public override bool Validate() {
            if (CheckValidity()) {
                string mCh = ""; string iLE = "";
                eStructure str = eStructure.None;
                ((StructProps)UI).GetAxisProps(ref str, ref mCh, ref iLE);

                string name = "";
                switch (str) {
                    case eStructure.ServoAxis:
                        name = "A";
                        break;
                    case eStructure.PLCAxis:
                        name = "PLCPOS";
                        break;
                }

                char div = '_';
                // Pads a one-character index to two characters, so "3" becomes "03". An empty
                // index becomes "0", and longer ones are kept as they are.
                if (iLE.Length < 2)
                    iLE = "0" + iLE;

                // Example: channel "1", servo axis and index "3" give the label "1_A03".
                string axis = mCh + div + name + iLE;
                string nName = "";

                NodeView node = FColl.Ask.pGetVirtualSelected();
                // With that label a translational joint is named "TJoint_1_A03" and a rotational
                // one "RJoint_1_A03"; any other node type gets only "_1_A03".
                if (node.NType == eNodeType.TranslationalJoint)
                    nName = "TJoint";
                else if (node.NType == eNodeType.RotationalJoint)
                    nName = "RJoint";

                nName += div + axis;
                FColl.Do.pSetNodeName(node.CustomID, nName);

                // A fresh JointProps carrying only the new label is passed on, so its other fields
                // stay at their defaults.
                JointProps jProps = new JointProps();
                jProps.Label = axis;
                FColl.Do.pSetAxisJoint(jProps, -1);
                return true;
            }
            else
                return false;
        }
    }
}
