/*
 * Creates a GenerateButton from a GenerateButtonData and wires the two together in both
 * directions. The control's hover, click and double-click events call handlers on the data object,
 * and the data object's cut-direction, selection, name, color, message-box and enabled events
 * update the control. DisposeGenerateBtnEvents removes exactly the same nine subscriptions, so it
 * must get the same pair that GetGenerateBtn connected.
 */
namespace SELRADOR.MainCtrls
{
	class ConvertOperationDataToBtn
    {
		public GenerateButton GetGenerateBtn(GenerateButtonData btnData)
		{
            bool isStart = btnData.GetStartOrEnd();
            GenerateButton btnCtrl = new GenerateButton(btnData.CustomName, isStart);
            btnCtrl.OnMouseHoverValue += btnData.BtnCtrl_OnMouseHoverValue;
			btnData.OpCutDirValue += btnCtrl.BtnData_OpCutDirValue;
			btnData.BtnDataSelectedValue += btnCtrl.BtnData_BtnDataSelectedValue;
			btnData.CustomNameChangedValue += btnCtrl.BtnData_CustomNameChangedValue;
			btnData.DataColorChangedValue += btnCtrl.BtnData_DataColorChangedValue;
			btnData.ShowMessageBoxEventValue += btnCtrl.BtnData_ShowMessageBoxEventValue;
			btnCtrl.Click += btnData.BtnCtrl_Click;
			btnCtrl.DoubleClick += btnData.BtnCtrl_DoubleClick;
			btnData.EnabledChangedValue += btnCtrl.BtnData_EnabledChangedValue;

			// Reassigns OpEnabled to its own value only after all handlers are attached, so
			// anything its setter raises already reaches the new control.
			btnData.OpEnabled = btnData.OpEnabled;

			return btnCtrl;
		}

		public void DisposeGenerateBtnEvents(GenerateButtonData btnData, GenerateButton btnCtrl)
		{
			btnData.EnabledChangedValue -= btnCtrl.BtnData_EnabledChangedValue;
			btnCtrl.DoubleClick -= btnData.BtnCtrl_DoubleClick;
			btnCtrl.Click -= btnData.BtnCtrl_Click;
			btnData.ShowMessageBoxEventValue -= btnCtrl.BtnData_ShowMessageBoxEventValue;
			btnData.DataColorChangedValue -= btnCtrl.BtnData_DataColorChangedValue;
			btnData.CustomNameChangedValue -= btnCtrl.BtnData_CustomNameChangedValue;
			btnData.BtnDataSelectedValue -= btnCtrl.BtnData_BtnDataSelectedValue;
			btnData.OpCutDirValue -= btnCtrl.BtnData_OpCutDirValue;
			btnCtrl.OnMouseHoverValue -= btnData.BtnCtrl_OnMouseHoverValue;
		}
	}
}
