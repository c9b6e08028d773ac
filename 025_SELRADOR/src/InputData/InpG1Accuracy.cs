/*
 * Declares the G1Accuracy input box by passing fixed settings to InputDataTextBox: the G1Accuracy
 * address key, direct NC-address link, operation tag, five false flags, help text and value type
 * DoubleGT0.
 */
using SELRADOR.InputData;
using SELRADOR.SubOpData.ContourPanelInputlistItem;

namespace SELRADOR.InputData
{
    class InpG1Accuracy : InputDataTextBox
    {
        public InpG1Accuracy()
            :base(ContourFinishingPanelBase.EAddresses.G1Accuracy.ToString(), lorleToLang.G1Accuracy, 
                  InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, 
                  false, false, false, false, false, 
                  "G1Accuracy", lorleToLang.G1AccuracyHelpText, eValueType.DoubleGT0)
        { 
        }
    }
}
