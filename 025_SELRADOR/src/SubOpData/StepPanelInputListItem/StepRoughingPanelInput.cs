/*
 * Builds the input panel for a step roughing sub-operation and produces its NC line. AddControls
 * registers the tool inputs and then direction, radial and axial step, approach, clearance, bottom
 * and side allowance, and axis feed fields. GetOperationNCCode prefixes the step-rough command
 * name to the base class's words and appends feed, bottom-allowance and side-allowance defaults.
 * The technology type is not overridden, so it comes from the base class.
 */
using System.Windows.Forms;
using SELRADOR.InputData;
using SELRADOR.MachinePostProc;
using AlnoTo.Direct.Channel;


namespace SELRADOR.SubOpData.StepPanelInputListItem
{
    // Class: Roughing -------------------------------------------------------------------------------
    public class StepRoughingPanelInput : SubOpDataBase
    {
        /// <summary>
        /// Shares the id text "Roughing" with PocketRoughingPanelInput; only the class
        /// distinguishes them.
        /// </summary>
        public override string SubOperationId { get; set; } = "Roughing";
        public override ToolSolid.eToolSolidType DefaultToolType { get { return ToolSolid.eToolSolidType.EndMill; } }

        public StepRoughingPanelInput(SubPanelCtor iSpCtor) : base(iSpCtor, false)
        {
            
        }

        public override void AddControls(bool iEnabled)
        {
            // Tool inputs are registered before the step fields.
            AddToolInputControls();
            
            // The step panels write "W1" for down milling and "W2" for up milling, the reverse of
            // the pocket panels.
            AddInputControl(new InputDataComboBox("Direction",
                                                    lorleToLang.MillingDirection,
                                                    InputDataBase.eLinkType.NCDirectAddress,
                                                    InputDataBase.eTagType.Operation,
                                                    new ComboListItemBase[] {  new ComboListItemBase (lorleToLang.DownMilling, "W1", true, "downmilling", lorleToLang.DownMillingHelpText),
                                                                               new ComboListItemBase (lorleToLang.UpMilling, "W2", true, "upmilling", lorleToLang.UpMillingHelpText)}));
            AddInputControl(new InputDataTextBox("I",
                                                    lorleToLang.DepthOfCutRadial + " " + myG.BracketThis(Unit.mm.ToString()),
                                                    InputDataBase.eLinkType.NCDirectAddress,
                                                    InputDataBase.eTagType.Operation,
                                                    false, false, true, false, false, 
                                                    "G424_I",
                                                    lorleToLang.DepthOfCutRadialHelpTextCurrentUnit,
                                                    InputDataTextBox.eValueType.DoubleGT0));
            // J, the axial depth, is built with the third flag set, like I. Neither has a default
            // in its help text.
            AddInputControl(new InputDataTextBox("J",
                                                       lorleToLang.DepthOfCut,
                                                       InputDataBase.eLinkType.NCDirectAddress,
                                                       InputDataBase.eTagType.Operation,
                                                       false, false, true, false, false, 
                                                       "G424_J",
                                                       lorleToLang.DepthOfCutHelpText,
                                                       InputDataTextBox.eValueType.DoubleGT0));
            // K uses the step key "G420_K" instead of the pocket key. The help text gives 1 mm as
            // the default.
            AddInputControl(new InputDataTextBox("K",
															lorleToLang.ApproachGap,
                                                            InputDataBase.eLinkType.NCDirectAddress,
                                                            InputDataBase.eTagType.Operation,
                                                            false, false, false, false, false,
                                                            "G420_K",
                                                            lorleToLang.ApproachGapHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 1 + " " + Unit.mm,
                                                            InputDataTextBox.eValueType.DoubleGT0));
            // Here clearance is entered under letter C, not M as in the pocket panels. The help
            // text gives 2 mm as the default.
            AddInputControl(new InputDataTextBox("C",
															lorleToLang.AmountofClearance,
                                                            InputDataBase.eLinkType.NCDirectAddress,
                                                            InputDataBase.eTagType.Operation,
                                                            false, false, false, false, false, 
                                                            "G424_C",
                                                            lorleToLang.AmountofClearanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 2 + " " + Unit.mm,
                                                            InputDataTextBox.eValueType.DoubleGT0));
            // Bottom allowance accepts zero. GetOperationNCCode passes "0" for H to
            // GenerateDefaultValue.
            AddInputControl(new InputDataTextBox("H",
															lorleToLang.BottomAllowance,
                                                            InputDataBase.eLinkType.NCDirectAddress,
                                                            InputDataBase.eTagType.Operation,
                                                            false, false, false, false, false, 
                                                            "G424_H",
                                                            lorleToLang.BottomAllowanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 0 + " " + Unit.mm,
                                                            InputDataTextBox.eValueType.DoubleGE0));
            // Side allowance accepts zero. GetOperationNCCode passes "0" for T.
            AddInputControl(new InputDataTextBox("T",
															lorleToLang.Side_Allowance,
                                                            InputDataBase.eLinkType.NCDirectAddress,
                                                            InputDataBase.eTagType.Operation,
                                                            false, false, false, false, false, 
                                                            "G424_T",
                                                            lorleToLang.Side_AllowanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 0 + " " + Unit.mm,
                                                            InputDataTextBox.eValueType.DoubleGE0));
            // Axis feed, labelled with the current WorkingAxis. The help text names the tool feed
            // as the default.
            AddInputControl(new InputDataTextBox("E",
															WorkingAxis + " " + lorleToLang.Tool_Feed,
                                                            InputDataBase.eLinkType.NCDirectAddress,
                                                            InputDataBase.eTagType.Operation,
                                                            false, false, false, false, false,
                                                            "G424_E",
                                                            lorleToLang.ZFeedHelpText + "\r\n" + lorleToLang.DefaultValue + " " + lorleToLang.Tool_Feed,
                                                            InputDataTextBox.eValueType.DoubleGT0));

            // Applied after every field exists, so all share the given enabled state.
            SetControlsEnable(iEnabled);

            base.AddControls(iEnabled);
        }

        public override string GetOperationNCCode()
        {
            // Unlike the other panels, the tool feed is handed to GenerateDefaultValue for E
            // without first checking that it is non-empty. The order is the command name, a space,
            // the base words, E, then H and T built from "0".
            string ret = myG.Step_Rough.NewName + " " + base.GetOperationNCCode() +
                         GenerateDefaultValue("E", GetNCValue(SubOpDataBase.ToolAddresses.Feed.ToString())) +
                         GenerateDefaultValue("H", "0") + GenerateDefaultValue("T", "0");

            return ret;
        }
    }
}
