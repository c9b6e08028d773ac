/*
 * Builds the input panel for a pocket side-finishing sub-operation and turns it into one NC line.
 * AddControls registers the tool inputs followed by direction, axial depth, approach, clearance
 * and axis feed fields in the base class's input set. GetOperationNCCode joins the pocket
 * side-finish command name, the base class's words and an optional feed default. No allowance
 * fields are defined here, and no allowance defaults are appended.
 */
using System.Windows.Forms;
using SELRADOR.InputData;
using SELRADOR.MachinePostProc;
using AlnoTo.Direct.Channel;


namespace SELRADOR.SubOpData.PocketPanelInputListItem
{
    // Class: Pocket side finish -------------------------------------------------------------------------------
    public class PocketSidePanelInput : SubOpDataBase
    {
        /// <summary>
        /// A settable id with an initial value; other code may replace it.
        /// </summary>
        public override string SubOperationId { get; set; } = "SideFinishing";
        public override ToolSolid.eToolSolidType DefaultToolType { get { return ToolSolid.eToolSolidType.EndMill; } }
        /// <summary>
        /// Reported as finishing, like the bottom and chamfer panels.
        /// </summary>
        public override MainCtrls.SubPanelNCCode.TechnologyType TechNologyType { get { return MainCtrls.SubPanelNCCode.TechnologyType.Finish; } }

        public PocketSidePanelInput(SubPanelCtor iSpCtor) : base(iSpCtor, false)
        {
            
        }

        public override void AddControls(bool iEnabled)
        {
            // Tool inputs are added first so they lead the input order.
            AddToolInputControls();
            
            // Down milling writes "W2" and up milling "W1", as in the other pocket panels.
            AddInputControl(new InputDataComboBox("Direction",
                                                        lorleToLang.MillingDirection,
                                                        InputDataBase.eLinkType.NCDirectAddress,
                                                        InputDataBase.eTagType.Operation,
                                                        new ComboListItemBase[] {   new ComboListItemBase (lorleToLang.DownMilling, "W2", true, "downmilling", lorleToLang.DownMillingHelpText),
                                                                                   new ComboListItemBase (lorleToLang.UpMilling, "W1", true, "upmilling", lorleToLang.UpMillingHelpText)}));
            // J, the axial depth of cut, is the only field here built with the third flag set. Its
            // help text gives no default.
            AddInputControl(new InputDataTextBox("J",
                                                       lorleToLang.DepthOfCut,
                                                       InputDataBase.eLinkType.NCDirectAddress,
                                                       InputDataBase.eTagType.Operation,
                                                       false, false, true, false, false, 
                                                       "G437_J",
                                                       lorleToLang.DepthOfCutHelpText,
                                                       InputDataTextBox.eValueType.DoubleGT0));
            // Approach gap under the shared pocket key "G430_K". The help text gives 1 mm as the
            // default.
            AddInputControl(new InputDataTextBox("K",
                                                       lorleToLang.ApproachGap,
                                                       InputDataBase.eLinkType.NCDirectAddress,
                                                       InputDataBase.eTagType.Operation,
                                                       false, false, false, false, false, 
                                                       "G430_K",
                                                       lorleToLang.ApproachGapHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 1 + " " + Unit.mm,
                                                       InputDataTextBox.eValueType.DoubleGT0));
            // Clearance under key "G437_M". The help text gives 2 mm as the default.
            AddInputControl(new InputDataTextBox("M",
															lorleToLang.AmountofClearance,
                                                            InputDataBase.eLinkType.NCDirectAddress,
                                                            InputDataBase.eTagType.Operation,
                                                            false, false, false, false, false,
                                                            "G437_M",
                                                            lorleToLang.AmountofClearanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 2 + " " + Unit.mm,
                                                            InputDataTextBox.eValueType.DoubleGT0));
            // Axis feed, labelled with the current WorkingAxis. The help text names the tool feed
            // as the default.
            AddInputControl(new InputDataTextBox("E",
															WorkingAxis + " " + lorleToLang.Tool_Feed,
                                                            InputDataBase.eLinkType.NCDirectAddress,
                                                            InputDataBase.eTagType.Operation,
                                                            false, false, false, false, false, 
                                                            "G436_E",
                                                            lorleToLang.ZFeedHelpText + "\r\n" + lorleToLang.DefaultValue + " " + lorleToLang.Tool_Feed,
                                                            InputDataTextBox.eValueType.DoubleGT0));

            // Applied after all fields are registered, so each gets the same enabled state.
            SetControlsEnable(iEnabled);

            base.AddControls(iEnabled);
        }

        public override string GetOperationNCCode()
        {
            string sFeed = "";
            // The E default is only requested when the tool feed has a value; otherwise sFeed
            // stays "".
            if (GetNCValue(SubOpDataBase.ToolAddresses.Feed.ToString()) != "")
            { sFeed = GenerateDefaultValue("E", GetNCValue(SubOpDataBase.ToolAddresses.Feed.ToString())); }

            // The line is the command name, a space, the base words and the optional feed. Unlike
            // the bottom panel, no T default follows.
            string ret = myG.Pocket_SideFinish.NewName + " " + base.GetOperationNCCode() + sFeed;

            return ret;
        }
    }
}
