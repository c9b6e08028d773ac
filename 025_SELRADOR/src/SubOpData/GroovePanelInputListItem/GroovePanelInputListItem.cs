/*
 * Defines the grooving sub-operations of a turning panel. There is a geometry panel whose contour
 * code has its Y number rescaled, and there are roughing and finishing panels that add their input
 * controls and wrap the base NC code with a cycle name. Both cycle panels emit an optional G0 Y
 * line first, then the cycle name from myG, then the base operation words. Groove_Roughing also
 * exposes its S and H words and a strategy of 1 or -1. GrooveGeometry.GetDataForRoughing takes a
 * strategy integer and uses it as a multiplier on the Y number.
 */
using System.Collections.Generic;

using SELRADOR.InputData;
using SELRADOR.MachinePostProc;
using static TelmeDor.DxfConverter;
using AlnoTo.Direct.Channel;

namespace SELRADOR.SubOpData.GroovePanelInputListItem
{
    /// <summary>
    /// Built with eOperationType.TurnGroove and the panel's checkbox value. The code it rescales
    /// comes from GetGeometryNCCode in the base class.
    /// </summary>
    class GrooveGeometry : GeometryPanelInput
    {
        public override string SubOperationId { get; set; } = "GrooveGeometryPanel";

        public GrooveGeometry(SubPanelCtor iSpCtor, List<List<InputValues>> iInputValues)
            : base(iSpCtor, true, iInputValues, iSpCtor.CheckboxValue, eOperationType.TurnGroove)
        {
        }

        private enum EAddresses
        {
            RapidMovementType = 0,
            Together,
            XFirst,
            ZFirst,
            CUP = 4,
            DUP = 5,
            DofCut = 6,
            RELIEF = 7,
            R = 8,
            AxRad = 9,
            Dir = 10,
            Radial = 11,
            Axial = 12,
            Ext = 13,
            Int = 14,
        }

        /// <summary>
        /// axisOrder scales the Y number first, and strategy then multiplies it. A strategy of -1
        /// flips the sign and 1 leaves it unchanged.
        /// </summary>
        public string GetDataForRoughing(int axisOrder, int strategy)
        {
            string geoCode = GetGeometryNCCode();
            ModifyAttributeCarrier(axisOrder, strategy, ref geoCode);
            return geoCode;
        }

        /// <summary>
        /// Behaves like roughing with a strategy of 1, so only the axis-order factor applies.
        /// </summary>
        public string GetDataForFinishing(int axisOrder)
        {

            string geoCode = GetGeometryNCCode();
            ModifyAttributeCarrier(axisOrder, 1, ref geoCode);
            return geoCode;
        }

        /// <summary>
        /// Requires code to contain a Y with a space somewhere after it; if IndexOf returns -1 for
        /// either, Substring throws. The integer after Y is multiplied by 5 for axisOrder 2, by 7
        /// for 3, and left alone for any other value, then multiplied by strategy. Every occurrence
        /// of the old word is then replaced. For example, "G1 Y4 X10" with axisOrder 3 and strategy
        /// -1 becomes "G1 Y-28 X10".
        /// </summary>
        private void ModifyAttributeCarrier(int axisOrder, int strategy, ref string code)
        {
            string oldCode = "";
            string newCode = "Y";
            int ival = 0;

            oldCode += code;
            int index = oldCode.IndexOf("Y");
            oldCode = oldCode.Substring(index);
            // This is the position of the first space after Y, so the cut word runs from Y up to,
            // but not including, that space.
            int lenght = oldCode.IndexOf(" ");
            oldCode = oldCode.Substring(0, lenght);
            ival = Reader.ToIntFromString(oldCode.Substring(1));
            switch (axisOrder)
            {
                case 2: { ival *= 5; break; }
                case 3: { ival *= 7; break; }
            }
            ival *= strategy;
            newCode += ival;

            code = code.Replace(oldCode, newCode);
        }
        
    }

    /// <summary>
    /// Defaults to the Groove tool type.
    /// </summary>
    class Groove_Finishing : SubOpDataBase
    {
        public override ToolSolid.eToolSolidType DefaultToolType
        {
            get { return ToolSolid.eToolSolidType.Groove; }
        }

        public override string SubOperationId { get; set; } = "Groove_FinishingPanel";

        private enum EAddresses
        {
            RapidMovementType = 0,
            Together,
            XFirst,
            ZFirst,
        }

        public Groove_Finishing(SubPanelCtor iSpCtor)
          : base(iSpCtor,true)
        {
        }

        /// <summary>
        /// Z and X carry the tool cut width and length, and E the safety margin. All three accept
        /// only values greater than zero (DoubleGT0). Turn movement controls are added after them,
        /// and base.AddControls runs last.
        /// </summary>
        public override void AddControls(bool iEnabled)
        {
            AddToolInputControls();
            AddInputControl(new InputDataTextBox("Z", lorleToLang.RadGrooveToolWidth, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, true, true, false, false, "GroovingToolCutWidth", lorleToLang.RadGrooveToolWidth, InputDataTextBox.eValueType.DoubleGT0));
            AddInputControl(new InputDataTextBox("X", lorleToLang.RadGrooveToolLength, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, true, true, false, false, "GroovingToolCutLength", lorleToLang.RadGrooveToolLength, InputDataTextBox.eValueType.DoubleGT0));
            AddInputControl(new InputDataTextBox("E", lorleToLang.RadGrooveSafetyMargin, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, true, false, false, false, "RadGrooveSafetyMargin", lorleToLang.RadGrooveSafetyMarginHelpText + "\r\n" + lorleToLang.DefaultValue + " 2 mm", InputDataTextBox.eValueType.DoubleGT0));
            AddTurnMovementControls();
            base.AddControls(iEnabled);
        }

        /// <summary>
        /// When GetY0IfTurnMachWithY returns text, a separate G0 line containing it comes first.
        /// The cycle line is the TurnGrooveContFinish name, a space, then the base operation words.
        /// </summary>
        public override string GetOperationNCCode()
        {
            string code = "";
            string getY0Com = GetY0IfTurnMachWithY();
            if ( getY0Com != "")
            {
                code += "G0" + getY0Com + "\r\n";
            }
            code += myG.TurnGrooveContFinish.NewName + " " + base.GetOperationNCCode();
            return code;
        }
    }

    class Groove_Roughing : SubOpDataBase
    {
        public override ToolSolid.eToolSolidType DefaultToolType
        {
            get { return ToolSolid.eToolSolidType.Groove; }
        }

        public override string SubOperationId { get; set; } = "Groove_RoughingPanel";

        /// <summary>
        /// The Left2Right and Right2Left names also serve as the combo item values, and
        /// RoughStrategy is the combo's address.
        /// </summary>
        private enum EAddresses
        {
            RoughStrategy = 0,
            Left2Right,
            Right2Left,
        }

        public Groove_Roughing(SubPanelCtor iSpCtor)
          : base(iSpCtor, true)
        {
        }

        /// <summary>
        /// Adds the strategy combo, with Right2Left listed first, plus the Z, X and E fields shared
        /// with finishing and the P, K, Q, S and H words. S and H accept zero (DoubleGE0); the
        /// other text boxes require values above zero.
        /// </summary>
        public override void AddControls(bool iEnabled)
        {
            AddToolInputControls();
            AddInputControl(new InputDataComboBox(EAddresses.RoughStrategy.ToString(), lorleToLang.Strategy, InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Operation, new ComboListItemBase(lorleToLang.Right2Left, EAddresses.Right2Left.ToString(), true, "RadGrooveRight2Left", lorleToLang.Right2LeftHelpText),
                                                                                                                                                                    new ComboListItemBase(lorleToLang.Left2Right, EAddresses.Left2Right.ToString(), true, "RadGrooveLeft2Right", lorleToLang.Left2RightHelpText)));
            AddInputControl(new InputDataTextBox("Z", lorleToLang.RadGrooveToolWidth, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, true, true, false, false, "GroovingToolCutWidth", lorleToLang.RadGrooveToolWidth, InputDataTextBox.eValueType.DoubleGT0));
            AddInputControl(new InputDataTextBox("X", lorleToLang.RadGrooveToolLength, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, true, true, false, false, "GroovingToolCutLength", lorleToLang.RadGrooveToolLength, InputDataTextBox.eValueType.DoubleGT0));
            AddInputControl(new InputDataTextBox("E", lorleToLang.RadGrooveSafetyMargin, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, true, false, false, false, "RadGrooveSafetyMargin", lorleToLang.RadGrooveSafetyMarginHelpText + "\r\n" + lorleToLang.DefaultValue + " 2 mm", InputDataTextBox.eValueType.DoubleGT0));
            AddInputControl(new InputDataTextBox("P", lorleToLang.RadGrooveDoCX, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, true, false, false, false, "RadGrooveDoCX", lorleToLang.RadGrooveDoCXHelpText + "\r\n" + lorleToLang.DefaultValueOneCut, InputDataTextBox.eValueType.DoubleGT0));
            AddInputControl(new InputDataTextBox("K", lorleToLang.Escape, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, true, false, false, false, "RadGrooveRetract", lorleToLang.EscapingHelpText + "\r\n" + lorleToLang.DefaultValue + " " +  lorleToLang.ParamTableValue + " (N1605)" , InputDataTextBox.eValueType.DoubleGT0));
            AddInputControl(new InputDataTextBox("Q", lorleToLang.RadGrooveDoCZ, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, true, false, false, false, "RadGrooveDoCZ", lorleToLang.RadGrooveDoCZHelpText + "\r\n" + lorleToLang.DefaultValue + " " + lorleToLang.RadGrooveDoCZDefault, InputDataTextBox.eValueType.DoubleGT0));
            AddInputControl(new InputDataTextBox("S", lorleToLang.RadGrooveSideFinAllow, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, true, false, false, false, "RadGrooveSideAllow", lorleToLang.RadGrooveSideFinAllowHelpText + "\r\n" + lorleToLang.DefaultValue + " 0 mm", InputDataTextBox.eValueType.DoubleGE0));
            AddInputControl(new InputDataTextBox("H", lorleToLang.RadGrooveBottomFinAllow, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, true, false, false, false, "RadGrooveBottomAllow", lorleToLang.RadGrooveBottomFinAllowHelpText + "\r\n" + lorleToLang.DefaultValue + " 0 mm", InputDataTextBox.eValueType.DoubleGE0));
            AddTurnMovementControls();
            base.AddControls(iEnabled);
        }

        /// <summary>
        /// Same layout as the finishing output, but uses the TurnGrooveContRough cycle name.
        /// </summary>
        public override string GetOperationNCCode()
        {
            string code = "";
            string getY0Com = GetY0IfTurnMachWithY();
            if (getY0Com != "")
            {
                code += "G0" + getY0Com + "\r\n";
            }
            code += myG.TurnGrooveContRough.NewName + " " + base.GetOperationNCCode();
            return code;
        }

        /// <summary>
        /// Joins the S and H words, each built by GetNCWord, with one space between them. A word
        /// whose value is empty is skipped, so the result is empty, S only, H only, or "S… H…".
        /// </summary>
        public string GetSHForFinishing()
        {
            string code = "";
            if (GetNCValue("S") != "")
                code += GetNCWord("S");
            if (GetNCValue("H") != "")
            {
                if (code != "")
                    code += " ";
                code += GetNCWord("H");
            }
            return code;
        }

        /// <summary>
        /// Returns 1 only when the selected value equals lorleToLang.Left2Right. Any other value,
        /// including an empty one, gives -1.
        /// </summary>
        public int GetRoughingStrategy()
        {
            int strategy = -1;
            if (GetNCValue(EAddresses.RoughStrategy.ToString()) == lorleToLang.Left2Right)
                strategy = 1;
            return strategy;
        }
    }
}
