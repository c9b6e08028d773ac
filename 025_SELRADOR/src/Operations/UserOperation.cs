/*
 * Defines the USER operation. It puts a single UserPanelInput ahead of the base class's panels and
 * builds its NC code from the work-piece Z height, the panel's stop code and the panel's own code,
 * joined in that order. The wrapped sub-panel code is also added to genData.spNCCode.
 */
using SELRADOR.SubOpData;
using SELRADOR.InputData;
using SELRADOR.SubOpData.UserPanelInputListItem;
using SELRADOR.MachinePostProc;
using System.Windows.Forms;
using TelmeDor;

namespace SELRADOR.Operations
{
    class UserOperation : OperationBase
    {
		public override string InternalID
		{
			get { return "USER"; }
		}

		public override string DefaultUserName
		{
			get { return lorleToLang.User_Default_Name; }
		}

		public UserOperation(OperationsCtor iOpData) : base(iOpData)
        {
            MyIcon = "hand_inverz_g";
        }

        public override void SetPanels(OperationsCtor iOpData)
        {
			UserPanelInput userPanel = new UserPanelInput(new SubPanelCtor("lorleTo_LOGO", "", "", false, false, iOpData));
			userPanel.MyIcon = "solid_inverz";
			AddInputPanel(userPanel);
			// The user panel is added before the base panels so that it is InputPanelList[0],
			// which GenerateNCCode reads.
			base.SetPanels(iOpData);
		}

        public override string GenerateNCCode(GenerateNCData genData)
        {
            string opNCCode = "";
            opNCCode += genData.WorkPieceZHeight;
            opNCCode += InputPanelList[0].GetStopSubOpCode(genData.Stop);
            opNCCode += InputPanelList[0].GetPanelNCCode(0, genData);
            // Stores the wrapped text in genData.spNCCode and returns the unwrapped text.
            genData.spNCCode.Add(InputPanelList[0].GetSubPanelNCCode(opNCCode));
            return opNCCode;
		}
	}
}
