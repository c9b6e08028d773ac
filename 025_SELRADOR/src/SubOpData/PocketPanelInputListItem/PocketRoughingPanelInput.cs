/*
 * Builds the input panel for a pocket roughing sub-operation and produces its NC line. AddControls
 * registers the tool inputs, then direction, radial and axial step, approach, helical depth,
 * clearance, bottom and side allowance, and axis feed. These go into the input set kept by
 * SubOpDataBase. GetOperationNCCode prefixes the pocket-rough command name to the base class's
 * words and appends defaults for feed, bottom allowance and side allowance. This panel does not
 * override the technology type, so the value comes from the base class.
 */
using System.Windows.Forms;
using SELRADOR.InputData;
using SELRADOR.MachinePostProc;
using AlnoTo.Direct.Channel;


namespace SELRADOR.SubOpData.PocketPanelInputListItem
{
    // Class: Pocket -------------------------------------------------------------------------------
    public class PocketRoughingPanelInput : SubOpDataBase
    {
        /// <summary>
        /// The same id text as StepRoughingPanelInput, so the id alone does not tell pocket
        /// roughing from step roughing.
        /// </summary>
        public override string SubOperationId { get; set; } = "Roughing";
        /// <summary>
        /// End mill is the default tool here, as in the other pocket panels except chamfering.
        /// </summary>
        public override ToolSolid.eToolSolidType DefaultToolType { get { return ToolSolid.eToolSolidType.EndMill; } }

        public PocketRoughingPanelInput(SubPanelCtor iSpCtor) : base(iSpCtor, false)
        {
            
        }

        public override void AddControls(bool iEnabled)
        {
            // Tool inputs are registered first so they precede the roughing fields.
            AddToolInputControls();

            // Down milling writes "W2" and up milling "W1", matching the other pocket panels and
            // the reverse of the step panels.
            AddInputControl(new InputDataComboBox("Direction",
                                                    lorleToLang.MillingDirection,
                                                    InputDataBase.eLinkType.NCDirectAddress,
                                                    InputDataBase.eTagType.Operation,
                                                    new ComboListItemBase[] {   new ComboListItemBase (lorleToLang.DownMilling, "W2", true, "downmilling", lorleToLang.DownMillingHelpText),
                                                                               new ComboListItemBase (lorleToLang.UpMilling, "W1", true, "upmilling", lorleToLang.UpMillingHelpText)}));
            // Radial step is given as a percent of the tool, with 99 % stated as the maximum in
            // the help text. It carries the extra maximum-value check and, like J below, the third
            // flag.
            AddInputControl(new InputDataTextBox("C", 
                                                    lorleToLang.DepthOfCutRadial + " " + myG.BracketThis("%"),
                                                    InputDataBase.eLinkType.NCDirectAddress,
                                                    InputDataBase.eTagType.Operation,
                                                    false, false, true, false, false,
                                                    "G435_C",
                                                    lorleToLang.DepthOfCutRadialHelpText + "\r\n" + lorleToLang.MaxValueOfToolDiameter + " " + 99 + " " + percent,
                                                    InputDataTextBox.eValueType.DoubleGT0, InputDataTextBox.eMaxValueType.DoubleLT100));
            // J is the axial depth of cut. It has the third flag set, and its help text gives no
            // default.
            AddInputControl(new InputDataTextBox("J",
                                                       lorleToLang.DepthOfCut,
                                                       InputDataBase.eLinkType.NCDirectAddress,
                                                       InputDataBase.eTagType.Operation,
                                                       false, false, true, false, false,
                                                       "G435_J",
                                                       lorleToLang.DepthOfCutHelpText,
                                                       InputDataTextBox.eValueType.DoubleGT0));
            // Approach radius shares the "G430_K" key with the other pocket panels. The help text
            // gives 1 mm as the default.
            AddInputControl(new InputDataTextBox("K",
															lorleToLang.ApproachRadius,
                                                            InputDataBase.eLinkType.NCDirectAddress,
                                                            InputDataBase.eTagType.Operation,
                                                            false, false, false, false, false, 
                                                            "G430_K",
                                                            lorleToLang.ApproachRadiusHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 1 + " " + Unit.mm,
                                                            InputDataTextBox.eValueType.DoubleGT0));
            // Helical depth accepts zero through GE0, and the help text gives "function off" as
            // the default.
            AddInputControl(new InputDataTextBox("S",
															lorleToLang.HelicalCuttingDepth,
                                                            InputDataBase.eLinkType.NCDirectAddress,
                                                            InputDataBase.eTagType.Operation,
                                                            false, false, false, false, false, 
                                                            "G435_S",
                                                            lorleToLang.HelicalCuttingDepthHelpText + "\r\n" + lorleToLang.DefaultValue + " " + lorleToLang.FunctionOff,
                                                            InputDataTextBox.eValueType.DoubleGE0));
            // Clearance under key "G435_M". The help text gives 2 mm as the default.
            AddInputControl(new InputDataTextBox("M",
															lorleToLang.AmountofClearance,
                                                            InputDataBase.eLinkType.NCDirectAddress,
                                                            InputDataBase.eTagType.Operation,
                                                            false, false, false, false, false,
                                                            "G435_M",
                                                            lorleToLang.AmountofClearanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 2 + " " + Unit.mm,
                                                            InputDataTextBox.eValueType.DoubleGT0));
            // H is labelled with the bottom-finish caption and carries the bottom-allowance help
            // text. Zero is permitted, and GetOperationNCCode passes "0" for H to
            // GenerateDefaultValue.
            AddInputControl(new InputDataTextBox("H",
                                                    lorleToLang.BottomFinishName,
                                                    InputDataBase.eLinkType.NCDirectAddress,
                                                    InputDataBase.eTagType.Operation,
                                                    false, false, false, false, false,
                                                    "G435_H",
                                                    lorleToLang.BottomAllowanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 0 + " " + Unit.mm,
                                                    InputDataTextBox.eValueType.DoubleGE0));
            // Side allowance also permits zero. GetOperationNCCode passes "0" for T as well.
            AddInputControl(new InputDataTextBox("T",
															lorleToLang.Side_Allowance,
                                                            InputDataBase.eLinkType.NCDirectAddress,
                                                            InputDataBase.eTagType.Operation,
                                                            false, false, false, false, false, 
                                                            "G435_T",
                                                            lorleToLang.Side_AllowanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 0 + " " + Unit.mm,
                                                            InputDataTextBox.eValueType.DoubleGE0));
            // Axis feed, labelled with the current WorkingAxis. The help text names the tool feed
            // as the default.
            AddInputControl(new InputDataTextBox("E",
															WorkingAxis + " " + lorleToLang.Tool_Feed,
                                                            InputDataBase.eLinkType.NCDirectAddress,
                                                            InputDataBase.eTagType.Operation,
                                                            false, false, false, false, false, 
                                                            "G435_E",
                                                            lorleToLang.ZFeedHelpText + "\r\n" + lorleToLang.DefaultValue + " " + lorleToLang.Tool_Feed,
                                                            InputDataTextBox.eValueType.DoubleGT0));

            // Runs after every field exists, so all of them share the given enabled state.
            SetControlsEnable(iEnabled);

            // The base class's AddControls runs last, after this panel's own fields and enabled
            // state are in place.
            base.AddControls(iEnabled);
        }

        public override string GetOperationNCCode()
        {
            string sFeed = "";
            // When the tool feed is empty, sFeed stays "" and no E default is requested.
            if (GetNCValue(SubOpDataBase.ToolAddresses.Feed.ToString()) != "")
            { sFeed = GenerateDefaultValue("E", GetNCValue(SubOpDataBase.ToolAddresses.Feed.ToString())); }

            // Unlike the other pocket panels, no space is put between the command name and the
            // base words. The line then ends with the E default, followed by H and T defaults,
            // each built from "0".
            string ret = myG.Pocket_Rough.NewName + base.GetOperationNCCode() +
                         sFeed + GenerateDefaultValue("H", "0") + GenerateDefaultValue("T", "0");

            return ret;
        }
    }
}
