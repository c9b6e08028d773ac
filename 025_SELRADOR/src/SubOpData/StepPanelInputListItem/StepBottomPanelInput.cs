/*
 * Defines the input panel for the bottom-finishing step and builds its NC call. AddControls adds
 * the tool inputs followed by milling direction, radial depth of cut, approach gap, clearance,
 * side allowance and working-axis feed, all tagged as operation data. GetOperationNCCode prefixes
 * the base-generated words with the step's G name and appends defaults for E and T.
 */
using System.Windows.Forms;
using System.ComponentModel;
using SELRADOR.MainCtrls;
using SELRADOR.InputData;
using SELRADOR.MachinePostProc;

namespace SELRADOR.SubOpData.StepPanelInputListItem
{
    public class StepBottomPanelInput : SubOpDataBase
    {
        #region Constructor
        public StepBottomPanelInput(SubPanelCtor iSpCtor) : base(iSpCtor, false)
        {
            
        }
        #endregion

        #region Properties
        /// <summary>
        /// The bottom-finishing step defaults to an end mill and is classed as a finishing
        /// technology.
        /// </summary>
        public override AlnoTo.Direct.Channel.ToolSolid.eToolSolidType DefaultToolType { get { return AlnoTo.Direct.Channel.ToolSolid.eToolSolidType.EndMill; } }
        public override SubPanelNCCode.TechnologyType TechNologyType { get { return SubPanelNCCode.TechnologyType.Finish; } }
        public override string SubOperationId { get; set; } = "BottomFinishing";
        #endregion

        #region Public Methods
        public override void AddControls(bool iEnabled)
        {
            AddToolInputControls();
            // The selected item's NC word, W1 for down milling or W2 for up milling, goes into the
            // operation code.
            AddInputControl(new InputDataComboBox(
                "Direction",
                lorleToLang.MillingDirection,
                InputDataBase.eLinkType.NCDirectAddress,
                InputDataBase.eTagType.Operation,
                new ComboListItemBase(lorleToLang.DownMilling, "W1", true, "downmilling", lorleToLang.DownMillingHelpText),
                new ComboListItemBase(lorleToLang.UpMilling, "W2", true, "upmilling", lorleToLang.UpMillingHelpText)));            
            AddInputControl(new InputDataTextBox(
                "I",
                lorleToLang.DepthOfCutRadial + " " + MachinePostProc.myG.BracketThis(Unit.mm.ToString()),                
                InputDataBase.eLinkType.NCDirectAddress,
                InputDataBase.eTagType.Operation,
                false, false, true, false, false, "G425_I", lorleToLang.DepthOfCutRadialHelpTextCurrentUnit, 
                InputDataTextBox.eValueType.DoubleGT0));
            // The help texts give the defaults used when K, C and T are left empty: 1 mm, 2 mm and
            // 0 mm.
            AddInputControl(new InputDataTextBox(
                "K",
                lorleToLang.ApproachGap,
                InputDataBase.eLinkType.NCDirectAddress,
                InputDataBase.eTagType.Operation,
                false, false, false, false, false, "G420_K",
                lorleToLang.ApproachGapHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 1 + " " + Unit.mm,
                InputDataTextBox.eValueType.DoubleGT0));
            AddInputControl(new InputDataTextBox(
                "C", 
                lorleToLang.AmountofClearance,
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                false, false, false, false, false, "G425_C",
                lorleToLang.AmountofClearanceHelpText +"\r\n" + lorleToLang.DefaultValue+ " " + 2 + " " + Unit.mm, 
                InputDataTextBox.eValueType.DoubleGT0));
            // DoubleGE0 lets the side allowance be zero, unlike the other numeric fields, which
            // must be greater than zero.
            AddInputControl(new InputDataTextBox("T", lorleToLang.Side_Allowance, 
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, false, false, false, "G425_T", lorleToLang.Side_AllowanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 0 + " " + Unit.mm,
                InputDataTextBox.eValueType.DoubleGE0));
            AddInputControl(new InputDataTextBox("E", WorkingAxis + " " + lorleToLang.Tool_Feed, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, false, false, false, "G425_E", lorleToLang.ZFeedHelpText + "\r\n" + lorleToLang.DefaultValue + " " + lorleToLang.Tool_Feed, 
                InputDataTextBox.eValueType.DoubleGT0));
            // Enable state is applied before the base call, which receives the same iEnabled flag.
            SetControlsEnable(iEnabled);
            base.AddControls(iEnabled);
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// The code is the Step_BottomFinish name, then the base operation words, then
        /// GenerateDefaultValue for E, given the tool feed as its default, and for T, given "0".
        /// </summary>
        public override string GetOperationNCCode()
        {
            return SELRADOR.MachinePostProc.myG.Step_BottomFinish.NewName + " " +
                base.GetOperationNCCode() +
                GenerateDefaultValue("E", GetNCValue(SubOpDataBase.ToolAddresses.Feed.ToString())) +
                GenerateDefaultValue("T", "0");
        }
        #endregion
    }
}
