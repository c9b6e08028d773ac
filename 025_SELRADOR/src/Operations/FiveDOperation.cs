using AlnoTo;
using SELRADOR.MachinePostProc;
using SELRADOR.SubOpData;
using System;

namespace SELRADOR.Operations
{
	internal class FiveDOperation : OperationBase
	{
		public override string InternalID => "5DOPERATION";

		public override string DefaultUserName => "5D";

		public FiveDOperation(OperationsCtor iOpData)
			: base(iOpData)
		{
			MyIcon = "_5D_inverz";
		}

		public override void SetPanels(OperationsCtor iOpData)
		{
			// Both rotary axes are required. Without them only a message is shown and no panel is
			// added, so GetTrans5AxList would then find no panel at index 0.
			if (OpData.MD.FirstRotaryAxis == "" || OpData.MD.SecondRotaryAxis == "")
			{
				ShowMessageBoxEventFire(this, new EventArgs(), CustomName, "Rotary axis not found");
				return;
			}
			SubOpData.FiveDPanelInputListItem.PlaneDefining planeDefining = new SubOpData.FiveDPanelInputListItem.PlaneDefining(new SubPanelCtor("_5D", lorleToLang.Start_WorkpieceSettingsPanelHelpText, lorleToLang.Start_WorkpieceSettingsPanelName, isOnVision: false, enable: true, iOpData));
			planeDefining.MyIcon = "_5D_inverz";
			AddInputPanel(planeDefining);
		}

		/// <summary>
		/// Panel code is generated, but the returned program text is always empty.
		/// </summary>
		public override string GenerateNCCode(GenerateNCData genData)
		{
			GenerateNCCodePanelByPanel(genData);
			return "";
		}

		/// <summary>
		/// Requires the PlaneDefining panel at index 0, added by SetPanels.
		/// </summary>
		public SubOpData.FiveDPanelInputListItem.FiveDDataList GetTrans5AxList()
		{
			return (InputPanelList[0] as SubOpData.FiveDPanelInputListItem.PlaneDefining).GetTrans5AxList();
		}
	}
}
