/*
 * Defines three step helical sub-operation panels for bottom finishing, roughing and side
 * finishing, built like the pocket helical panels but emitting myG.Step_Helical.NewName as the
 * command name. Each AddControls registers the tool controls, a direction combo and its own text
 * boxes, applies the enabled state, and then calls the base AddControls. GetOperationNCCode joins
 * the command name, the base output and the addresses the panel defaults or fixes. The finishing
 * panels write their own Q word, while roughing takes Q from its strategy combo. None of these
 * panels has a first-cut J input, and side finishing writes J0 directly.
 */
using System.Windows.Forms;
using static AlnoTo.Direct.Channel.ToolSolid;
using SELRADOR.MachinePostProc;
using static SELRADOR.MainCtrls.SubPanelNCCode;
using SELRADOR.InputData;

namespace SELRADOR.SubOpData.HelicalStepPanelInputListItem
{
    /// <summary>
    /// 底部螺旋精加工
    /// </summary>
    public class HelicalStepBottomPanelInput : SubOpDataBase
    {
        /// <summary>
        /// Each class in this file uses a distinct identifier string. The property has a setter, so
        /// the initializer only gives the starting value.
        /// </summary>
        public override string SubOperationId { get; set; } = "HelicalStepBottomFinishing";
        /// <summary>
        /// Like every panel here, it forwards the SubPanelCtor and passes false as the second base
        /// argument.
        /// </summary>
        public HelicalStepBottomPanelInput(SubPanelCtor iSpCtor):
            base(iSpCtor, false) { }

        /// <summary>
        /// All three step panels default to an end mill.
        /// </summary>
        public override eToolSolidType DefaultToolType
        {
            get { return eToolSolidType.EndMill; }
        }

        /// <summary>
        /// Bottom and side finishing both report TechnologyType.Finish; roughing keeps the base
        /// class value.
        /// </summary>
        public override TechnologyType TechNologyType
        {
            get { return TechnologyType.Finish; }
        }

        /// <summary>
        /// Registers the tool controls, direction, C, S, K, M and T. Of these, C and S pass true as
        /// the third boolean flag and the rest pass false.
        /// </summary>
        public override void AddControls(bool iEnabled)
        {
            AddToolInputControls();

            // In this file the down milling item carries W1 and up milling carries W2, and the
            // same pairing appears in all three step panels.
            InputDataComboBox DirectionCombo = new InputDataComboBox("Direction", lorleToLang.MillingDirection,
                    InputDataBase.eLinkType.NCDirectAddress,
                    InputDataBase.eTagType.Operation,
                    new[] {
                         new ComboListItemBase(lorleToLang.DownMilling, "W1", true,
                         "downmilling", lorleToLang.DownMillingHelpText),
                         new ComboListItemBase(lorleToLang.UpMilling, "W2", true,
                         "upmilling", lorleToLang.UpMillingHelpText)
                    });
            AddInputControl(DirectionCombo);

            // C is the radial depth as a percent of tool diameter, with value type DoubleGT0,
            // maximum type DoubleLT100 and a 99 percent cap quoted in its help text. Its key
            // HelicalStep_C is shared with the step roughing panel.
            AddInputControl(new InputDataTextBox("C", lorleToLang.DepthOfCutRadial + " " + myG.BracketThis("%"), 
                InputDataBase.eLinkType.NCDirectAddress,InputDataBase.eTagType.Operation,
                false, false, true, false, false, "HelicalStep_C",
                lorleToLang.DepthOfCutRadialHelpText + "\r\n" + lorleToLang.MaxValueOfToolDiameter + " " + 99 + " " + percent, 
                 InputDataTextBox.eValueType.DoubleGT0, InputDataTextBox.eMaxValueType.DoubleLT100));

            // S, K and M use HelicalStep_ keys shared by all three step panels, while the
            // allowances T and H use G424_ keys.
            AddInputControl(new InputDataTextBox("S", lorleToLang.HelicalCuttingDepth, 
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, 
                false, false, true, false, false, "HelicalStep_S", lorleToLang.HelicalCuttingDepthHelpText,
                InputDataTextBox.eValueType.DoubleGT0));

            // K's help text quotes a 1 mm default, but GetOperationNCCode supplies a fallback only
            // for T.
            AddInputControl(new InputDataTextBox("K", lorleToLang.AbandonRadius,
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                false, false, false, false, false, "HelicalStep_K",
                lorleToLang.AbandonRadiusHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 1 + " " + Unit.mm,
                InputDataTextBox.eValueType.DoubleGT0));

            // M's help text quotes a 2 mm default, and no fallback for M is added in
            // GetOperationNCCode.
            AddInputControl(new InputDataTextBox("M", lorleToLang.AmountofClearance,
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                false, false, false, false, false, "HelicalStep_M",
                lorleToLang.AmountofClearanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 2 + " " + Unit.mm,
                InputDataTextBox.eValueType.DoubleGT0));

            // T is the only allowance on this panel; the bottom allowance H is not offered.
            AddInputControl(new InputDataTextBox("T", lorleToLang.Side_Allowance,
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                false, false, false, false, false, "G424_T",
                lorleToLang.Side_AllowanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 0 + " " + Unit.mm,
                InputDataTextBox.eValueType.DoubleGE0));

            // The enabled state is set on the controls added so far, before the base AddControls
            // call.
            SetControlsEnable(iEnabled);
            base.AddControls(iEnabled);
        }

        /// <summary>
        /// Bottom finishing always writes Q1, so the strategy words Q0 and Q3 from the roughing
        /// combo never appear here.
        /// </summary>
        public override string GetOperationNCCode()
        {
            // Concatenates the Step_Helical name, a space, the base output, T through
            // GenerateDefaultValue with "0" as the fallback, then the fixed " Q1". No space is
            // inserted before the T part.
            return myG.Step_Helical.NewName + " " + base.GetOperationNCCode() + GenerateDefaultValue("T", "0") + " Q1";
        }
    }

    /// <summary>
    /// 底部螺旋粗加工
    /// </summary>
    public class HelicalStepRoughingPanelInput : SubOpDataBase
    {
        /// <summary>
        /// Roughing identifier. TechNologyType is not overridden here, so the base class value
        /// applies.
        /// </summary>
        public override string SubOperationId { get; set; } = "HelicalStepRoughing";
       
        public HelicalStepRoughingPanelInput(SubPanelCtor iSpCTor):
            base(iSpCTor, false){}

        public override eToolSolidType DefaultToolType
        {
            get { return eToolSolidType.EndMill; }
        }

        /// <summary>
        /// Roughing offers strategy, direction, C, S, K, M and both allowances H and T, which is
        /// the largest input set among the step panels.
        /// </summary>
        public override void AddControls(bool iEnabled)
        {
            AddToolInputControls();
            // The strategy combo is keyed Q. The Helical item carries Q0 and the Depth item
            // carries Q3, the same words as the pocket roughing panel but with step-specific item
            // keys.
            InputDataComboBox StrategyCombo = new InputDataComboBox("Q", lorleToLang.Strategy,
                    InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                    new[] {
                         new ComboListItemBase(lorleToLang.Helical, "Q0", true,
                         "HelicalStepStrategy", lorleToLang.MillingHelicalHelptext),
                          new ComboListItemBase(lorleToLang.Depth, "Q3", true,
                         "HelicalFullDepthStepStrategy", lorleToLang.DepthHelpText),
                    });
            AddInputControl(StrategyCombo);

            // Same direction pairing as the other step panels: down milling W1, up milling W2.
            InputDataComboBox DirectionCombo = new InputDataComboBox("Direction", lorleToLang.MillingDirection,
                    InputDataBase.eLinkType.NCDirectAddress,
                    InputDataBase.eTagType.Operation,
                    new[] {
                         new ComboListItemBase(lorleToLang.DownMilling, "W1", true,
                         "downmilling", lorleToLang.DownMillingHelpText),
                         new ComboListItemBase(lorleToLang.UpMilling, "W2", true,
                         "upmilling", lorleToLang.UpMillingHelpText)
                    });
            AddInputControl(DirectionCombo);

            // C is capped by DoubleLT100, with a 99 percent maximum quoted in the help text, and
            // shares HelicalStep_C with bottom finishing.
            AddInputControl(new InputDataTextBox("C", lorleToLang.DepthOfCutRadial + " " + myG.BracketThis("%"), 
                InputDataBase.eLinkType.NCDirectAddress,InputDataBase.eTagType.Operation,
                false, false, true, false, false, "HelicalStep_C",
                lorleToLang.DepthOfCutRadialHelpText + "\r\n" + lorleToLang.MaxValueOfToolDiameter + " " + 99 + " " + percent,
                 InputDataTextBox.eValueType.DoubleGT0, InputDataTextBox.eMaxValueType.DoubleLT100));

            InputDataTextBox HelicalCuttingDepthControl = new InputDataTextBox("S", lorleToLang.HelicalCuttingDepth,
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                false, false, true, false, false, "HelicalStep_S", lorleToLang.HelicalCuttingDepthHelpText,
                InputDataTextBox.eValueType.DoubleGT0);
            AddInputControl(HelicalCuttingDepthControl);

            // K and M carry 1 mm and 2 mm defaults only in their help texts; neither gets a
            // fallback in GetOperationNCCode.
            AddInputControl(new InputDataTextBox("K", lorleToLang.AbandonRadius,
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                false, false, false, false, false, "HelicalStep_K",
                lorleToLang.AbandonRadiusHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 1 + " " + Unit.mm,
                InputDataTextBox.eValueType.DoubleGT0));

            AddInputControl(new InputDataTextBox("M", lorleToLang.AmountofClearance,
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                false, false, false, false, false, "HelicalStep_M",
                lorleToLang.AmountofClearanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 2 + " " + Unit.mm,
                InputDataTextBox.eValueType.DoubleGT0));

            // H and T reuse G424_H and G424_T, the same keys as the allowance inputs on the
            // finishing panels.
            AddInputControl(new InputDataTextBox("H", lorleToLang.BottomFinishName,
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                false, false, false, false, false, "G424_H",
                lorleToLang.BottomAllowanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 0 + " " + Unit.mm,
                InputDataTextBox.eValueType.DoubleGE0));

            AddInputControl(new InputDataTextBox("T", lorleToLang.Side_Allowance,
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                false, false, false, false, false, "G424_T",
                lorleToLang.Side_AllowanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 0 + " " + Unit.mm,
                InputDataTextBox.eValueType.DoubleGE0));
            
            SetControlsEnable(iEnabled);
            base.AddControls(iEnabled);
        }

        /// <summary>
        /// No fixed Q word is appended here; the only Q source on this panel is the strategy combo.
        /// </summary>
        public override string GetOperationNCCode()
        {
            // Concatenates the Step_Helical name, a space, the base output, then H and T, each
            // through GenerateDefaultValue with "0" as the fallback, in that order.
            return myG.Step_Helical.NewName + " " + base.GetOperationNCCode() 
                + GenerateDefaultValue("H", "0") + GenerateDefaultValue("T", "0");
        }
    }

    /// <summary>
    /// 侧面螺旋精加工
    /// </summary>
    public class HelicalStepSidePanelInput : SubOpDataBase
    {
        /// <summary>
        /// Side finishing identifier. This panel offers no C or T input.
        /// </summary>
        public override string SubOperationId { get; set; } = "HelicalStepSideFinishing";
        public HelicalStepSidePanelInput(SubPanelCtor iSpCtor):
        base(iSpCtor, false) { }

        public override eToolSolidType DefaultToolType
        {
            get { return eToolSolidType.EndMill; }
        }

        public override TechnologyType TechNologyType
        {
            get { return TechnologyType.Finish; }
        }

        /// <summary>
        /// Registers the tool controls, direction, S, K, M and H. S is the only input here that
        /// passes true as the third flag.
        /// </summary>
        public override void AddControls(bool iEnabled)
        {
            AddToolInputControls();

            InputDataComboBox DirectionCombo = new InputDataComboBox("Direction", lorleToLang.MillingDirection,
                   InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                   new[] {
                         new ComboListItemBase(lorleToLang.DownMilling, "W1", true,
                         "downmilling", lorleToLang.DownMillingHelpText),
                         new ComboListItemBase(lorleToLang.UpMilling, "W2", true,
                         "upmilling", lorleToLang.UpMillingHelpText)
                   });
            AddInputControl(DirectionCombo);

            // S is the only depth input; the radial depth C is not offered on this panel.
            AddInputControl(new InputDataTextBox("S", lorleToLang.HelicalCuttingDepth,
                 InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                 false, false, true, false, false, "HelicalStep_S", lorleToLang.HelicalCuttingDepthHelpText,
                 InputDataTextBox.eValueType.DoubleGT0));

            // K shares HelicalStep_K with the other step panels, with a 1 mm default quoted only
            // in the help text.
            AddInputControl(new InputDataTextBox("K", lorleToLang.AbandonRadius,
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                false, false, false, false, false, "HelicalStep_K",
                lorleToLang.AbandonRadiusHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 1 + " " + Unit.mm,
                InputDataTextBox.eValueType.DoubleGT0));

            AddInputControl(new InputDataTextBox("M", lorleToLang.AmountofClearance,
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                false, false, false, false, false, "HelicalStep_M",
                lorleToLang.AmountofClearanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 2 + " " + Unit.mm,
                InputDataTextBox.eValueType.DoubleGT0));

            // H, the bottom allowance, is the only allowance here, because T is written as zero in
            // GetOperationNCCode.
            AddInputControl(new InputDataTextBox("H", lorleToLang.BottomFinishName,
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                false, false, false, false, false, "G424_H",
                lorleToLang.BottomAllowanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 0 + " " + Unit.mm,
                InputDataTextBox.eValueType.DoubleGE0));
            
            SetControlsEnable(iEnabled);
            base.AddControls(iEnabled);
        }

        /// <summary>
        /// Side finishing pins Q to Q2 and writes T0 and J0; this panel has no inputs for T or J.
        /// </summary>
        public override string GetOperationNCCode()
        {
            // Output order: Step_Helical name, space, base output, space, H through
            // GenerateDefaultValue with "0" as the fallback, then the literal " Q2 T0 J0".
            return myG.Step_Helical.NewName + " " + base.GetOperationNCCode()+ " " + GenerateDefaultValue("H", "0")
                + " Q2 T0 J0";
        }
    }
}
