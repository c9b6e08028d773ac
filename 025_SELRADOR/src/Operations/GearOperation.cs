using AlnoTo;
using SELRADOR.MachinePostProc;
using SELRADOR.SubOpData;

namespace SELRADOR.Operations
{
	/// <summary>
	/// Gear operation with a single gear panel.
	/// </summary>
	internal class GearOperation : OperationBase
	{
		public override string InternalID => "GEAROPERATION";

		public override string DefaultUserName => "Gear Box";

		public GearOperation(OperationsCtor iOpData)
			: base(iOpData)
		{
			MyIcon = "gear_inverz";
		}


		public override void SetPanels(OperationsCtor iOpData)
		{
			SubOpData.GearPanelInputListItem.GearPanelInput gearPanelInput = new SubOpData.GearPanelInputListItem.GearPanelInput(new SubPanelCtor("gear", lorleToLang.Start_WorkpieceSettingsPanelHelpText, lorleToLang.Start_WorkpieceSettingsPanelName, isOnVision: true, enable: true, iOpData));
			gearPanelInput.MyIcon = "gear_inverz";
			AddInputPanel(gearPanelInput);
		}

		/// <summary>
		/// Uses the reverse panel-by-panel variant, unlike the thread and turning operations.
		/// </summary>
		public override string GenerateNCCode(GenerateNCData GenData)
		{
			return GenerateNCCodePanelByPanelOpTypeReverse(GenData);
		}
	}
}
