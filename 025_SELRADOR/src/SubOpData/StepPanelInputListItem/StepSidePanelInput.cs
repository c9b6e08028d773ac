/*
 * Builds the input panel for a step side-finishing sub-operation and turns its entries into one NC
 * line. AddControls registers the tool inputs and then direction, axial depth, approach, clearance
 * and axis feed fields. After the base call, it may overwrite the approach value with a configured
 * default from myParams. GetOperationNCCode joins the step side-finish command name, the base
 * class's words and an optional feed default.
 */
using System.Windows.Forms;
using SELRADOR.InputData;
using SELRADOR.MachinePostProc;
using AlnoTo.Direct.Channel;


namespace SELRADOR.SubOpData.StepPanelInputListItem
{
    // Class: Side finish -------------------------------------------------------------------------------
    public class StepSidePanelInput : SubOpDataBase
    {
        /// <summary>
        /// A settable id with an initial value. It is the same text as PocketSidePanelInput's id.
        /// </summary>
        public override string SubOperationId { get; set; } = "SideFinishing";
        public override ToolSolid.eToolSolidType DefaultToolType { get { return ToolSolid.eToolSolidType.EndMill; } }
        /// <summary>
        /// Reported as finishing, like the other side and bottom panels.
        /// </summary>
        public override MainCtrls.SubPanelNCCode.TechnologyType TechNologyType { get { return MainCtrls.SubPanelNCCode.TechnologyType.Finish; } }


        public StepSidePanelInput(SubPanelCtor iSpCtor) : base(iSpCtor, false)
        {
            
        }

        public override void AddControls(bool iEnabled)
        {
            // Tool inputs are registered first so they lead the input order.
            AddToolInputControls();

            // Step mapping: down milling writes "W1" and up milling "W2", the reverse of the
            // pocket panels.
            AddInputControl(new InputDataComboBox("Direction",
                                                      lorleToLang.MillingDirection,
                                                      InputDataBase.eLinkType.NCDirectAddress,
                                                      InputDataBase.eTagType.Operation,
                                                      new ComboListItemBase[] {  new ComboListItemBase (lorleToLang.DownMilling, "W1", true, "downmilling", lorleToLang.DownMillingHelpText),
                                                                               new ComboListItemBase (lorleToLang.UpMilling, "W2", true, "upmilling", lorleToLang.UpMillingHelpText)}));
            // J, the axial depth, is the only field here with the third flag set.
            AddInputControl(new InputDataTextBox("J",
                                                       lorleToLang.DepthOfCut,
                                                       InputDataBase.eLinkType.NCDirectAddress,
                                                       InputDataBase.eTagType.Operation,
                                                       false, false, true, false, false, 
                                                       "G426_J",
                                                       lorleToLang.DepthOfCutHelpText,
                                                       InputDataTextBox.eValueType.DoubleGT0));
            // Approach radius under the step key "G420_K". Its value may be replaced by
            // myParams.DefaultStepSideK at the end of AddControls.
            AddInputControl(new InputDataTextBox("K",
															lorleToLang.ApproachRadius,
                                                            InputDataBase.eLinkType.NCDirectAddress,
                                                            InputDataBase.eTagType.Operation,
                                                            false, false, false, false, false,
                                                            "G420_K",
                                                            lorleToLang.ApproachRadiusHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 1 + " " + Unit.mm,
                                                            InputDataTextBox.eValueType.DoubleGT0));
            // Clearance is entered under letter C, as in step roughing. The help text gives 2 mm
            // as the default.
            AddInputControl(new InputDataTextBox("C",
															lorleToLang.AmountofClearance,
                                                            InputDataBase.eLinkType.NCDirectAddress,
                                                            InputDataBase.eTagType.Operation,
                                                            false, false, false, false, false, 
                                                            "G426_C",
                                                            lorleToLang.AmountofClearanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 2 + " " + Unit.mm,
                                                            InputDataTextBox.eValueType.DoubleGT0));
            // Axis feed, labelled with the current WorkingAxis. The help text names the tool feed
            // as the default.
            AddInputControl(new InputDataTextBox("E",
															WorkingAxis + " " + lorleToLang.Tool_Feed,
                                                            InputDataBase.eLinkType.NCDirectAddress,
                                                            InputDataBase.eTagType.Operation,
                                                            false, false, false, false, false,
                                                            "G425_E",
                                                            lorleToLang.ZFeedHelpText + "\r\n" + lorleToLang.DefaultValue + " " + lorleToLang.Tool_Feed,
                                                            InputDataTextBox.eValueType.DoubleGT0));

            // Applied after all fields are registered, so each gets the same enabled state.
            SetControlsEnable(iEnabled);

            base.AddControls(iEnabled);

            // Placed after base.AddControls, so a configured default is what K holds when this
            // method returns. An empty setting leaves K as it is.
            if (myParams.DefaultStepSideK != "")
            {
                // Relies on the K field added above being stored in WindowInput under the key "K".
                WindowInput["K"].NCValue = myParams.DefaultStepSideK;
            }
        }

        public override string GetOperationNCCode()
        {
            string sFeed = "";
            // The E default is requested only when the tool feed is non-empty; otherwise sFeed
            // stays "".
            if (GetNCValue(SubOpDataBase.ToolAddresses.Feed.ToString()) != "")
            { sFeed = GenerateDefaultValue("E", GetNCValue(SubOpDataBase.ToolAddresses.Feed.ToString())); }

            // The line is the command name, a space, the base words and the optional feed. No
            // allowance defaults are appended.
            string ret = myG.Step_SideFinish.NewName + " " + base.GetOperationNCCode() + sFeed;

            return ret;
        }
    }
}
