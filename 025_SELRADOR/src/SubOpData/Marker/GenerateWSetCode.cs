using System;
using System.Windows.Forms;
using SELRADOR.MainCtrls;
using SELRADOR.MachinePostProc;
using AlnoTo.Parameters;

namespace SELRADOR.SubOpData.Marker
{
    internal class GenerateWSetCode
    {
        /// <summary>
        /// Returns an empty string when AxBaseZ is negative or zVal is empty.
        /// </summary>
        public string GetWZGCode(string workNr, string zVal)
        {
            string retStr = "";
            int index = Params.Channel[SELRADOR.MainCtrls.OperationListData.myChannelIndex].AxBaseZ;
            if (index > -1)
            {
                // The bracket index is AxBaseZ plus one, so 2 gives 3.
                ++index;
                string str0 = "G54.1 ";
                if (workNr.Contains(str0))
                {
                    workNr = workNr.Replace(str0, "");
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
