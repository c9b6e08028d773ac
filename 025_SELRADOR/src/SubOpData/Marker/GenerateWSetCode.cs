/*
 * Builds one NC line that assigns a Z value to a work-offset variable for the current channel's Z
 * axis, or returns an empty string.
 */
using System;
using System.Windows.Forms;
using SELRADOR.MainCtrls;
using SELRADOR.MachinePostProc;
using AlnoTo.Parameters;

namespace SELRADOR.SubOpData.Marker
{
    internal class GenerateWSetCode
    {
        public string GetWZGCode(string workNr, string zVal)
        {
            string retStr = "";
            int index = Params.Channel[SELRADOR.MainCtrls.OperationListData.myChannelIndex].AxBaseZ;
            if (index > -1)
            {
                // AxBaseZ counts from zero, but the emitted index counts from one, so AxBaseZ 0 is
                // written as [1].
                ++index;
                string g54Prefix = "G54.1 ";
                if (workNr.Contains(g54Prefix))
                {
                    workNr = workNr.Replace(g54Prefix, "");
                }
                if (zVal != "")
                {
                    retStr = "#_WZ" + workNr + "[" + index + "]=" + zVal;
                }
            }
    
        return retStr;
        }
    }

}
