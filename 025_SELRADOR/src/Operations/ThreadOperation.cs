using AlnoTo;
using SELRADOR.MachinePostProc;
using SELRADOR.MainCtrls;
using SELRADOR.SubOpData;
using SELRADOR.SubOpData.ThreadPanelInputListItem;
using System.Windows.Forms;

namespace SELRADOR.Operations
{
	/// <summary>
	/// Thread operation with a single thread panel.
	/// </summary>
	internal class ThreadOperation : OperationBase
	{
		public override string InternalID => "ThreadOperation";

		public override string DefaultUserName => lorleToLang.Thread;

		public ThreadOperation(OperationsCtor iOpData)
			: base(iOpData)
		{
			MyIcon = "G76_inverz";
		}

		public override void SetPanels(OperationsCtor iOpData)
		{
			ThreadPanelInput threadPanelInput = new ThreadPanelInput(new SubPanelCtor("G76Es_old", lorleToLang.Thread, lorleToLang.Thread, isOnVision: false, enable: true, iOpData));
			threadPanelInput.MyIcon = "G76_inverz";
			AddInputPanel(threadPanelInput);
		}

		public override string GenerateNCCode(GenerateNCData GenData)
		{
			// Code is produced panel by panel according to the operation type.
			return GenerateNCCodePanelByPanelOpType(GenData);
		}
	}
}
