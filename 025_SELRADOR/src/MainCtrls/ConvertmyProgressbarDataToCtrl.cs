/*
 * Creates a lorleToProgressBar on a given parent control and copies the caption, step and current
 * value from a lorleToProgressBarData. It then subscribes the control to the data object's show,
 * current, caption and step change events. DisposeGenerateBtnEvents removes those same four
 * subscriptions.
 */
using System.Windows.Forms;

namespace SELRADOR.MainCtrls
{
	class ConvertmyProgressbarDataToCtrl
    {
		public lorleToProgressBar GetProgBarCtrl(lorleToProgressBarData progBarData, Control c)
		{
			lorleToProgressBar progBarCtrl = new lorleToProgressBar(c);
			progBarCtrl.SetParent(c);
			progBarCtrl.CaptionBarText = progBarData.CaptionBarText;
			progBarCtrl.Step = progBarData.Step;
			// The starting values are copied here because the subscriptions below only carry later
			// changes.
			progBarCtrl.CurrentValue = progBarData.CurrentValue;

			progBarData.ShowProgressBarValue += progBarCtrl.ProgBarData_ShowProgressBarValue;
			progBarData.CurrentChangedValue += progBarCtrl.ProgBarData_CurrentChangedValue;
			progBarData.CaptionBarTextChangedValue += progBarCtrl.ProgBarData_CaptionBarTextChangedValue;
			progBarData.StepChangedValue += progBarCtrl.ProgBarData_StepChangedValue;

			return progBarCtrl;
		}

		public void DisposeGenerateBtnEvents(lorleToProgressBarData progBarData, lorleToProgressBar progBarCtrl)
		{
			progBarData.StepChangedValue -= progBarCtrl.ProgBarData_StepChangedValue;
			progBarData.CaptionBarTextChangedValue -= progBarCtrl.ProgBarData_CaptionBarTextChangedValue;
			progBarData.CurrentChangedValue -= progBarCtrl.ProgBarData_CurrentChangedValue;
			progBarData.ShowProgressBarValue -= progBarCtrl.ProgBarData_ShowProgressBarValue;
		}
	}
}
