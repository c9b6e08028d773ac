/*
 * A contour roughing variant that keeps all of ContourRoughingOperation's behaviour and overrides
 * only its internal identifier, its icon, and its default display name, which joins two localized
 * strings with a space.
 */
using SELRADOR.MachinePostProc;
using SELRADOR.SubOpData;

using System.Windows.Forms;

using PelnoZo;




namespace SELRADOR.Operations
{
    class ContourRoughingStepOperation : ContourRoughingOperation
    {

        public override string InternalID { get { return "CONTOURROUGHINGSTEPOPERATION"; } }

        public override string DefaultUserName
        {
            get { return lorleToLang.Step_DefaultName + " " + lorleToLang.Contour ; }
        }

        public ContourRoughingStepOperation(OperationsCtor iOpData)
            : base(iOpData)
        {
            MyIcon = "exclamation_mark";
        }
    }
}
