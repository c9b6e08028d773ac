/*
 * Builds the input panel for a pocket bottom-finishing sub-operation and turns its entries into
 * one NC line. AddControls registers the tool inputs, then a milling-direction combo and text
 * fields for radial step, approach, helical depth, clearance, side allowance and axis feed. All of
 * these go into the input set held by SubOpDataBase. GetOperationNCCode later reads that set
 * through the base class. It prefixes the pocket-bottom command name and appends feed and
 * side-allowance defaults.
 */
using System.Windows.Forms;
using SELRADOR.InputData;
using SELRADOR.MachinePostProc;
using AlnoTo.Direct.Channel;


namespace SELRADOR.SubOpData.PocketPanelInputListItem
{
    // Class: Pocket Bottom -------------------------------------------------------------------------------
    public class PocketBottomPanelInput : SubOpDataBase
    {
        /// <summary>
        /// A settable property with an initial value, so code elsewhere can replace this id after
        /// construction.
        /// </summary>
        public override string SubOperationId { get; set; } = "BottomFinishing";
        public override ToolSolid.eToolSolidType DefaultToolType { get { return ToolSolid.eToolSolidType.EndMill; } }
        /// <summary>
        /// Marked as finishing; the two roughing panels in this namespace family leave this member
        /// to the base class instead.
        /// </summary>
        public override MainCtrls.SubPanelNCCode.TechnologyType TechNologyType { get { return MainCtrls.SubPanelNCCode.TechnologyType.Finish; } }

        /// <summary>
        /// Passes false as the second base argument, like every panel here; the constructor adds no
        /// state of its own.
        /// </summary>
        public PocketBottomPanelInput(SubPanelCtor iSpCtor) : base(iSpCtor, false)
        {
            
        }

        public override void AddControls(bool iEnabled)
        {
            // Tool inputs are registered before the operation fields, so they come first in the
            // panel's input order.
            AddToolInputControls();
            
            // The pocket panels emit "W2" for down milling and "W1" for up milling, while the step
            // panels map the same two choices the other way round.
            AddInputControl(new InputDataComboBox("Direction",
                                                      lorleToLang.MillingDirection,
                                                      InputDataBase.eLinkType.NCDirectAddress,
                                                      InputDataBase.eTagType.Operation,
                                                      new ComboListItemBase[] {  new ComboListItemBase (lorleToLang.DownMilling, "W2", true, "downmilling", lorleToLang.DownMillingHelpText),
                                                                               new ComboListItemBase (lorleToLang.UpMilling, "W1", true, "upmilling", lorleToLang.UpMillingHelpText)}));
            // Radial step is entered as a percentage; its help text gives 99 % as the maximum, and
            // this is the only field here with the third flag set. It is also the only field with
            // a second, maximum-value check.
            AddInputControl(new InputDataTextBox("C",
                                                    lorleToLang.DepthOfCutRadial + " " + myG.BracketThis("%"),
                                                    InputDataBase.eLinkType.NCDirectAddress,
                                                    InputDataBase.eTagType.Operation,
                                                    false, false, true, false, false, 
                                                    "G436_C",
                                                    lorleToLang.DepthOfCutRadialHelpText + "\r\n" + lorleToLang.MaxValueOfToolDiameter + " " + 99 + " " + percent,
                                                    InputDataTextBox.eValueType.DoubleGT0, InputDataTextBox.eMaxValueType.DoubleLT100));
            // K uses the key "G430_K", which all four pocket panels share. The help text gives 1
            // mm as the default.
            AddInputControl(new InputDataTextBox("K",
														lorleToLang.ApproachGap,
                                                        InputDataBase.eLinkType.NCDirectAddress,
                                                        InputDataBase.eTagType.Operation,
                                                        false, false, false, false, false,
                                                        "G430_K",
                                                        lorleToLang.ApproachGapHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 1 + " " + Unit.mm,
                                                        InputDataTextBox.eValueType.DoubleGT0));
            // Built with the GE0 value type rather than GT0, so zero is a permitted entry; the
            // help text names "function off" as the default.
            AddInputControl(new InputDataTextBox("S",
															lorleToLang.HelicalCuttingDepth,
                                                            InputDataBase.eLinkType.NCDirectAddress,
                                                            InputDataBase.eTagType.Operation,
                                                            false, false, false, false, false, 
                                                            "G436_S",
                                                            lorleToLang.HelicalCuttingDepthHelpText + "\r\n" + lorleToLang.DefaultValue + " " + lorleToLang.FunctionOff,
                                                            InputDataTextBox.eValueType.DoubleGE0));
            AddInputControl(new InputDataTextBox("M",
															lorleToLang.AmountofClearance,
                                                            InputDataBase.eLinkType.NCDirectAddress,
                                                            InputDataBase.eTagType.Operation,
                                                            false, false, false, false, false, 
                                                            "G436_M",
                                                            lorleToLang.AmountofClearanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 2 + " " + Unit.mm,
                                                            InputDataTextBox.eValueType.DoubleGT0));
            // The side allowance also allows zero. GetOperationNCCode always passes "0" for T to
            // GenerateDefaultValue.
            AddInputControl(new InputDataTextBox("T",
															lorleToLang.Side_Allowance,
                                                            InputDataBase.eLinkType.NCDirectAddress,
                                                            InputDataBase.eTagType.Operation,
                                                            false, false, false, false, false, 
                                                            "G436_T",
                                                            lorleToLang.Side_AllowanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 0 + " " + Unit.mm,
                                                            InputDataTextBox.eValueType.DoubleGE0));
            // The label is the current WorkingAxis followed by the feed caption. The help text
            // names the tool feed as the default, which is the value GetOperationNCCode hands to
            // GenerateDefaultValue for E.
            AddInputControl(new InputDataTextBox("E",
															WorkingAxis + " " + lorleToLang.Tool_Feed,
                                                            InputDataBase.eLinkType.NCDirectAddress,
                                                            InputDataBase.eTagType.Operation,
                                                            false, false, false, false, false,
                                                            "G436_E",
                                                            lorleToLang.ZFeedHelpText + "\r\n" + lorleToLang.DefaultValue + " " + lorleToLang.Tool_Feed,
                                                            InputDataTextBox.eValueType.DoubleGT0));

            // Applied after every field above exists, so each of them receives the same enabled
            // state.
            SetControlsEnable(iEnabled);

            base.AddControls(iEnabled);
        }

        public override string GetOperationNCCode()
        {
            string sFeed = "";
            // Reads the feed from the tool inputs. When that value is empty, sFeed stays "" and no
            // E default is requested at all.
            if (GetNCValue(SubOpDataBase.ToolAddresses.Feed.ToString()) != "")
            { sFeed = GenerateDefaultValue("E", GetNCValue(SubOpDataBase.ToolAddresses.Feed.ToString())); }

            // Order of the line: command name, a space, the base class's words, the E default,
            // then a T default built from "0". With an empty tool feed, the middle part is
            // skipped.
            string ret = myG.Pocket_Bottom.NewName + " " + base.GetOperationNCCode() +
                         sFeed + GenerateDefaultValue("T", "0");

            return ret;
        }
    }
}
