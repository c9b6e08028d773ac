using AlnoTo;
using SELRADOR.MachinePostProc;
using SELRADOR.SubOpData;
using SELRADOR.SubOpData.TurnPanelInputListItem;

namespace SELRADOR.Operations
{
	/// <summary>
	/// Turning operation with a single turning panel.
	/// </summary>
	internal class TurningOperation : OperationBase
	{
		public override string InternalID => "Turn";

		public override string DefaultUserName => lorleToLang.Turning;

		public TurningOperation(OperationsCtor iOpData)
			: base(iOpData)
		{
			MyIcon = "G79_inverz";
		}

		public override void SetPanels(OperationsCtor iOpData)
		{
			TurningPanelInput turningPanelInput = new TurningPanelInput(new SubPanelCtor("G79Eh", lorleToLang.Turning, lorleToLang.Turning, isOnVision: false, enable: true, iOpData));
			turningPanelInput.MyIcon = "G79_inverz";
			AddInputPanel(turningPanelInput);
		}

		public override string GenerateNCCode(GenerateNCData genData)
		{
			// Code is produced panel by panel according to the operation type.
			return GenerateNCCodePanelByPanelOpType(genData);
		}
	}
}
