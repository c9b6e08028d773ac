using SELRADOR.MachinePostProc;

namespace SELRADOR.SubOpData.YourPanelInputListItem
{
    /// <summary>
    /// One panel of a user-defined operation: YourOperation adds one for each Panel* file in the
    /// operation's folder under YourOperations, passing its index in file order. Nothing in the
    /// code reads those files or shows their content, so the panel holds only its index and the
    /// inputs of the base class (none of its own).
    /// </summary>
    internal class YourPanelInput : SubOpDataBase
    {
        public override string SubOperationId { get; set; } = "YourPanel";

        /// <summary>
        /// Position of this panel's file among the operation's Panel* files.
        /// </summary>
        private readonly int panelIndex;

        public YourPanelInput(string iHelpImg, string iHelpText, string iPanelName, AxesSpindles iAxS, int iPanelIndex)
            : base(iHelpImg, iHelpText, iPanelName, false, false, iAxS, false)
        {
            panelIndex = iPanelIndex;
        }
    }
}
