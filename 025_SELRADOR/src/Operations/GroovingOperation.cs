using System.Windows.Forms;
using TelmeDor;
using MiriRel;
using SELRADOR.MachinePostProc;
using SELRADOR.MainCtrls;

namespace SELRADOR.Operations
{
    /// <summary>
    /// Lathe grooving operation that holds a single grooving panel.
    /// </summary>
    class GroovingOperation : OperationBase
    {
        public override string InternalID
        {
            get
            {
                return "GROOVE";
            }
        }
        public override string DefaultUserName
        {
            get
            {
                return lorleToLang.Grooving;
            }
        }

        public GroovingOperation(OperationsCtor iOpData)
            : base(iOpData)
        {
            MyIcon = "G75_inverz";
        }        

        /// <summary>
        /// The panel uses the same icon as the operation itself.
        /// </summary>
        public override void SetPanels(OperationsCtor iOpData)
        {                                    
            SubOpData.TurnPanelInputListItem.GroovePanelInputList Panel0 = new SubOpData.TurnPanelInputListItem.GroovePanelInputList(new SubOpData.SubPanelCtor("G75E", lorleToLang.Grooving, lorleToLang.Grooving, false, true, iOpData)) { MyIcon = "G75_inverz" };            
            AddInputPanel(Panel0);
        }        

        public override string GenerateNCCode(GenerateNCData GenData)
        {
            return GenerateNCCodePanelByPanelOpType(GenData);
        }
    }
}
