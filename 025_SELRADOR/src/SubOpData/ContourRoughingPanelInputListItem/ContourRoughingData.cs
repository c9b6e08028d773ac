/*
 * Declares a class with no fields whose only member is an empty parameterless constructor.
 */
using SELRADOR.InputData;
using static AlnoTo.Direct.Channel.ToolSolid;
using SELRADOR.MachinePostProc;
using AlnoTo.Direct.Channel;
using CynoNex;
using MiriRel;

namespace SELRADOR.SubOpData.ContourRoughingPanelInputListItem
{
    public class ContourRoughingData
    {
        public ContourRoughingData()
        {
        }
    }
}
