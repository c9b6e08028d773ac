/*
 * Holds what a sub panel is built from: its help image and text, its panel name, whether its
 * checkbox is shown and checked, and the owning operation constructor.
 */
using SELRADOR.Operations;

namespace SELRADOR.SubOpData
{
    public class SubPanelCtor
    {
        public OperationsCtor OCtor { get; private set; }
        public string HelpImg { get; set; }
        public string HelpText { get; set; }
        public string PanelName { get; set; }
        public bool ShowCheckBox = true;
        public bool CheckboxValue = true;
        public SubPanelCtor(string iHelpImg, string iHelpText, string iPanelName,
                            bool isOnVision, bool enable, OperationsCtor iOCtor)
        {
            PanelName = "";
            HelpImg = iHelpImg;
            HelpText = iHelpText;
            PanelName = iPanelName;
            // isOnVision decides whether the checkbox appears, and enable gives its initial
            // checked state.
            ShowCheckBox = isOnVision;
            CheckboxValue = enable;
            OCtor = iOCtor;
        }
    }
}
