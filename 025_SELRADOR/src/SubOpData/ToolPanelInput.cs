/*
 * Tool-calling sub-panel whose default tool solid and turning-cycle mode both depend on whether
 * the machine control is a turning control; AddControls sets that mode before adding the tool
 * inputs and then the base controls.
 */
using AlnoTo;
using AlnoTo.Direct.Channel;
using SELRADOR.MachinePostProc;

namespace SELRADOR.SubOpData
{
    public class ToolPanelInput : SubOpDataBase
    {
        #region Properties
        public override string SubOperationId { get; set; } = "CallingTool";

        public override ToolSolid.eToolSolidType DefaultToolType
        {
            get
            {
                if (MachineData.GetControlisTurn())
                    return ToolSolid.eToolSolidType.Turn;
                else
                    return ToolSolid.eToolSolidType.EndMill;
            }
        }
        #endregion

        #region Methods
        public ToolPanelInput(SubPanelCtor iSpCtor, bool iTurningCycle)
            : base(iSpCtor, iTurningCycle)
        {
        }

        public override void AddControls(bool iEnabled)
        {
            // A turning control forces the turning cycle on; otherwise the constructor's setting
            // stays.
            if (MachineData.GetControlisTurn())
                TurningCycle = true;
            AddToolInputControls();
            base.AddControls(iEnabled);
        }
        #endregion
    }
}
