/*
 * Builds the input panel for a gear hobbing and skiving sub-operation and turns the entered values
 * into NC text. AddControls registers the tool inputs, a cut-direction choice, and text and combo
 * fields keyed by EAddresses names or single letters, then hands over to the base class.
 * GetOperationNCCode later reads those fields back through GetNCValue by the same keys. It emits a
 * G10 L52 … G11 block with one N1804 retract line per non-empty axis property, then one machining
 * line of address letters. The axis names come from inherited properties, so the direction choices
 * and the retract lines follow those properties.
 */
using System;
using System.Windows.Forms;
using PelnoZo;
using AlnoTo;
using WelvoNia;
using SELRADOR.InputData;

namespace SELRADOR.SubOpData.GearPanelInputListItem
{
    public class GearPanelInput : SubOpDataBase
    {
        public override string SubOperationId { get; set; } = "GearHobbingAndSkiving";

        /// <summary>
        /// Each member name, through ToString(), is the key for both its control in AddControls and
        /// its GetNCValue lookup, so renaming a member renames the key on both sides.
        /// </summary>
        private enum EAddresses
        {
            DirOfCut,
            RetractVal,
            YStart,
            YEnd,
            ZStart,
            ZEnd,
            DepthOfCut,
            TEMPOVal,
            TEMPGVal
        }

        public GearPanelInput(SubPanelCtor iSpCtor)
            : base(iSpCtor, false)
        {
        }

        public override void AddControls(bool iEnabled)
        {
            AddToolInputControls();
            // There are four choices: each of the first two axes and its minus-prefixed form.
            // GetOneRectractLine matches the value read from this field against exactly those two
            // spellings of an axis. A value matching neither leaves R0 on every retract line.
            AddInputControl(new InputDataComboBox(EAddresses.DirOfCut.ToString(), lorleToLang.DirectionOfCut, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Geometry, new ComboListItemBase(FirstAxis, "FirsAx", true, "gear", lorleToLang.DirectionOfCut),
                new ComboListItemBase(AddMinusBeforeString(FirstAxis), "FirsAx-", true, "gear", lorleToLang.DirectionOfCut), new ComboListItemBase(SecondAxis, "SecondAx", true, "gear", lorleToLang.DirectionOfCut), new ComboListItemBase(AddMinusBeforeString(SecondAxis), "SecondAx-", true, "gear", lorleToLang.DirectionOfCut)));
            
            // IntGT0 keeps the retract value positive, so GetOneRectractLine only has to prefix
            // "-" for a negative direction.
            AddInputControl(new InputDataTextBox(EAddresses.RetractVal.ToString(), lorleToLang.Retract, InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Operation,
                false, false, true, false, false, "gear", lorleToLang.RetractHelpText, InputDataTextBox.eValueType.IntGT0));
            
            AddInputControl(new InputDataTextBox(EAddresses.YStart.ToString(), EAddresses.YStart.ToString(), InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Operation,
                true, false, true, false, false, "gear", lorleToLang.NrOfTeethHelpText, InputDataTextBox.eValueType.DoubleAny));
            AddInputControl(new InputDataTextBox(EAddresses.YEnd.ToString(), EAddresses.YEnd.ToString(), InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Operation,
                true, false, true, false, false, "gear", lorleToLang.NrOfTeethHelpText, InputDataTextBox.eValueType.DoubleAny));

            AddInputControl(new InputDataTextBox(EAddresses.ZStart.ToString(), EAddresses.ZStart.ToString(), InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Operation,
                true, false, true, false, false, "gear", lorleToLang.NrOfTeethHelpText, InputDataTextBox.eValueType.DoubleAny));
            AddInputControl(new InputDataTextBox(EAddresses.ZEnd.ToString(), EAddresses.ZEnd.ToString(), InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Operation,
                true, false, true, false, false, "gear", lorleToLang.NrOfTeethHelpText, InputDataTextBox.eValueType.DoubleAny));
            AddInputControl(new InputDataTextBox(EAddresses.DepthOfCut.ToString(), EAddresses.DepthOfCut.ToString(), InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Operation,
                true, false, true, false, false, "gear", lorleToLang.NrOfTeethHelpText, InputDataTextBox.eValueType.IntGT0));

            AddInputControl(new InputDataTextBox(EAddresses.TEMPOVal.ToString(), EAddresses.TEMPOVal.ToString(), InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Operation,
                true, false, true, false, false, "gear", lorleToLang.NrOfTeethHelpText, InputDataTextBox.eValueType.IntGE0));
            AddInputControl(new InputDataTextBox(EAddresses.TEMPGVal.ToString(), EAddresses.TEMPGVal.ToString(), InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Operation,
                true, false, true, false, false, "gear", lorleToLang.NrOfTeethHelpText, InputDataTextBox.eValueType.IntGE0));
            // These fields use single letters as keys and the direct-address link type, unlike the
            // EAddresses fields, which GetGearMachiningCode maps onto NC letters itself.
            AddInputControl(new InputDataTextBox("T", lorleToLang.NrOfTeeth, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                true, false, true, false, false, "gear", lorleToLang.NrOfTeethHelpText, InputDataTextBox.eValueType.IntGT0));
            AddInputControl(new InputDataTextBox("L", lorleToLang.NrOfStarts, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                true, false, true, false, false, "gear", lorleToLang.NrOfStartsHelpText, InputDataTextBox.eValueType.IntGT0));
            AddInputControl(new InputDataComboBox("R", lorleToLang.LinkingAxis, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Geometry, new ComboListItemBase("1", "1", true, "gear", lorleToLang.LinkingAxisPhaseHelpText), new ComboListItemBase("2", "2", true, "gear", lorleToLang.LinkingAxisPhaseHelpText)));
            AddInputControl(new InputDataTextBox("Q", lorleToLang.Module, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                true, false, true, false, false, "gear", lorleToLang.ModuleHelpText, InputDataTextBox.eValueType.DoubleAny));
            AddInputControl(new InputDataTextBox("P", lorleToLang.HelixAngle, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                true, false, true, false, false, "gear", lorleToLang.HelixAngleHelpText, InputDataTextBox.eValueType.DoubleAny));
            // The base call runs only after every input of this panel has been added.
            base.AddControls(iEnabled);
        }

        public override string GetOperationNCCode()
        {
            // The cancel and retract block is placed before the machining line.
            return "" + GetGearCancelGCode() + GetGearMachiningCode();
        }

        private string GetGearCancelGCode()
        {
            return "G10 L52" + Environment.NewLine + GetRetractCode() + "G11" + Environment.NewLine;
        }

        private string AddMinusBeforeString(string s)
        {
            return "-" + s;
        }

        /// <summary>
        /// The counter nr only advances for non-empty axes, so P numbers run 1, 2, 3… without gaps
        /// in the order First, Second, Working, FirstRotary, SecondRotary. For example, with axes
        /// X, Y, Z, no rotary axes, direction "-Y" and retract 5, the lines are R0 P1, R-5 P2 and
        /// R0 P3.
        /// </summary>
        private string GetRetractCode()
        {
            string retRactCode = "";
            string rectractStr = "0";
            int nr = 0;
            string gearDirectOfCut = GetNCValue(EAddresses.DirOfCut.ToString());
            if (FirstAxis != "")
            {
                retRactCode = retRactCode + GetOneRectractLine(rectractStr, ref nr, FirstAxis, gearDirectOfCut);
            }
            if (SecondAxis != "")
            {
                retRactCode = retRactCode + GetOneRectractLine(rectractStr, ref nr, SecondAxis, gearDirectOfCut);
            }
            if (WorkingAxis != "")
            {
                retRactCode = retRactCode + GetOneRectractLine(rectractStr, ref nr, WorkingAxis, gearDirectOfCut);
            }
            if (FirstRotaryAxis != "")
            {
                retRactCode = retRactCode + GetOneRectractLine(rectractStr, ref nr, FirstRotaryAxis, gearDirectOfCut);
            }
            if (SecondRotaryAxis != "")
            {
                retRactCode = retRactCode + GetOneRectractLine(rectractStr, ref nr, SecondRotaryAxis, gearDirectOfCut);
            }
            return retRactCode;
        }

        /// <summary>
        /// retRactValue is passed by value, so the reassignments below stay local and each call
        /// starts again from the caller's "0". axID is passed by ref so that the numbering carries
        /// across calls.
        /// </summary>
        private string GetOneRectractLine(string retRactValue, ref int axID, string currenctAx, string retractAx)
        {
            if (currenctAx == retractAx)
            {
                retRactValue = GetNCValue(EAddresses.RetractVal.ToString());
            }
            else if (AddMinusBeforeString(currenctAx) == retractAx)
            {
                retRactValue = AddMinusBeforeString(GetNCValue(EAddresses.RetractVal.ToString()));
            }
            axID++;
            // The counter is incremented before use, so the first axis gets P1.
            return "N1804 R" + retRactValue + " P" + axID + Environment.NewLine;
        }

        private string GetGearMachiningCode()
        {
            // The fields map to letters as follows: TEMPGVal to G, YStart to Y, YEnd to V, ZStart
            // to Z, ZEnd to W, TEMPOVal to O and DepthOfCut to Q. The letters are emitted in the
            // order G Y V Z W O Q, not in enum order. For example, values 1, 0, 10, 0, -20, 2 and
            // 3 give "G1 Y0 V10 Z0 W-20 O2 Q3".
            string z = "Z" + GetNCValue(EAddresses.ZStart.ToString());
            string w = "W" + GetNCValue(EAddresses.ZEnd.ToString());
            string y = "Y" + GetNCValue(EAddresses.YStart.ToString());
            string v = "V" + GetNCValue(EAddresses.YEnd.ToString());
            string q = "Q" + GetNCValue(EAddresses.DepthOfCut.ToString());
            string o = "O" + GetNCValue(EAddresses.TEMPOVal.ToString());
            string g = "G" + GetNCValue(EAddresses.TEMPGVal.ToString());
            return g + " " + y + " " + v + " " + z + " " + w + " " + o + " " + q + Environment.NewLine;
        }
    }
}
