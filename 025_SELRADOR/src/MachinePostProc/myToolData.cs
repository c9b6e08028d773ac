/*
 * Mutable holder for one tool's solid type, direction and geometry values. The empty constructor
 * sets nothing, so numbers start at zero and the two enum properties at their zero value until
 * they are assigned.
 */
using SELRADOR.SubOpData;
using SELRADOR.MainCtrls;

namespace SELRADOR.MachinePostProc {
    class myToolData {
        public AlnoTo.Direct.Channel.ToolSolid.eToolSolidType ActType { get; set; }
        public double Diameter { get; set; }
        public double CutLength { get; set; }
        public int ToolSubType { get; set; }
        public double Thickness { get; set; }
        public AlnoTo.Direct.Channel.ToolSolidLathe.eSolidToolDir EToolDir { get; set; }
        public double ExtraC { get; set; }
        public double ExtraD { get; set; }
        public double TAngleBottom { get; set; }
        public double Cutwidth { get; set; }
        public double FormAngle { get; set; }
       
        public myToolData() {
        }
    }
}
