using System.Collections.Generic;
using System.Windows.Forms;
using SELRADOR.MachinePostProc;
using SELRADOR.MainCtrls;
using MiriRel;
using TelmeDor;

namespace SELRADOR.Operations
{
    /// <summary>
    /// Groove milling operation with a roughing panel followed by a side finishing panel.
    /// </summary>
    public class GrooveMillingOperation : OperationBase
    {
        public override string InternalID
        {
            get
            {
                return "GROOVEMILLING";
            }
        }
        public override string DefaultUserName
        {
            get { return lorleToLang.Geometry_SimpleGroove; }
        }

        public GrooveMillingOperation(OperationsCtor iOpData)
            : base(iOpData)
        {
            MyIcon = "GrooveIconInversed";
        }

        public override void SetPanels(OperationsCtor iOpData)
        {
            SubOpData.GrooveMillingPanelInput Panel3 = new SubOpData.GrooveMillingPanelInput(new SubOpData.SubPanelCtor("G435", lorleToLang.Rough_HelpText, lorleToLang.Rough_Name, true, true, iOpData));
            Panel3.MyIcon = "RoughingG435";
            // The order of the AddInputPanel calls sets the order of the two panels in
            // InputPanelList, so roughing comes before side finishing.
            AddInputPanel(Panel3);

            SubOpData.GrooveMillingSidePanelInput Panel4 = new SubOpData.GrooveMillingSidePanelInput(new SubOpData.SubPanelCtor("G437", lorleToLang.SideFinishHelpText, lorleToLang.SideFinishName, true, true, iOpData)); 
            Panel4.MyIcon = "SideFinishG437";
            AddInputPanel(Panel4);
            
        }

        /// <summary>
        /// Only these two directions are set here. Every other direction keeps the value it already
        /// had.
        /// </summary>
        protected override void SetEnabledDirections(ref SortedList<OperationBase.ECuttingDirection, bool> directionList)
        {
            directionList[OperationBase.ECuttingDirection.Axial12_1] = true;
            directionList[OperationBase.ECuttingDirection.Radial] = true;
        }
        

        public override string GenerateNCCode(GenerateNCData GenData)
        {
              
            return GenerateNCCodePanelByPanelOpType(GenData);
        }
    }
}
