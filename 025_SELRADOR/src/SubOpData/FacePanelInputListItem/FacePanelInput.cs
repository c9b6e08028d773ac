using SELRADOR.InputData;
using SELRADOR.MachinePostProc;
using AlnoTo.Direct.Channel;


namespace SELRADOR.SubOpData.FacePanelInputListItem
{
    // Class: Face -------------------------------------------------------------------------------
    /// <summary>
    /// Face milling panel, after the face geometry panel. FaceOperation writes the geometry line
    /// first (the face macro with stock or square/circle words, bottom and I), then this panel's
    /// diameter correction, feed and operation words. The only face cycle word the code names
    /// elsewhere is C, the radial step as a percent of the tool diameter (help picture
    /// "G410_C"); nothing shows further face words, so the panel holds the tool inputs and C.
    /// </summary>
    public class FacePanelInput : SubOpDataBase
    {
        public override string SubOperationId { get; set; } = "Face";
        public override ToolSolid.eToolSolidType DefaultToolType { get { return ToolSolid.eToolSolidType.FaceMill; } }

        public FacePanelInput(SubPanelCtor iSpCtor) : base(iSpCtor, false)
        {

        }

        public override void AddControls(bool iEnabled)
        {
            AddToolInputControls();

            // 0 < C < 100, as on the pocket and broaching panels.
            AddInputControl(new InputDataTextBox("C",
                                                    lorleToLang.DepthOfCutRadial + " " + myG.BracketThis("%"),
                                                    InputDataBase.eLinkType.NCDirectAddress,
                                                    InputDataBase.eTagType.Operation,
                                                    false, false, true, false, false,
                                                    "G410_C",
                                                    lorleToLang.DepthOfCutRadialHelpText + "\r\n" + lorleToLang.MaxValueOfToolDiameter + " " + 99 + " " + percent,
                                                    InputDataTextBox.eValueType.DoubleGT0, InputDataTextBox.eMaxValueType.DoubleLT100));

            SetControlsEnable(iEnabled);

            base.AddControls(iEnabled);
        }
    }
}
