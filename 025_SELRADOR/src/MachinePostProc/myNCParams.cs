/*
 * Holds two string constants: the R parameter address and the retract code.
 */
using AlnoTo.Parameters;

namespace SELRADOR.MachinePostProc
{
    public class myNCParams
    {
        public const string ParamRAddress = "R";
        public const string Retract = "N1804";

        public myNCParams()
        {
        }
    }
}
