/*
 * Holds the settings of one tool probe call and renders them as a G1854 NC line.
 */
using AlnoTo.Parameters;

namespace SELRADOR.MachinePostProc
{
    public class ToolProbeNCCode
    {
        #region Members
        private string toolId = "";
        private string h = "";
        private string d = "";
        private bool isToolShift;
        private bool isM4Rot;
        private bool toolProbeAtCall;

      public string H { get { return h; } }
      public string D { get { return d; } }
      /// <summary>
      /// Stored only for callers; GetToolProbeNCCode does not use it.
      /// </summary>
      public bool ToolProbeAtCall { get { return toolProbeAtCall; } }

        #endregion Members

        public ToolProbeNCCode(string iToolId, string iH, string iD, bool iIsToolShift, bool iIsM4Rot, bool iToolProbeAtCall)
        {
            toolId = iToolId;
            h = iH;
            d = iD;
            isToolShift = iIsToolShift;
            isM4Rot = iIsM4Rot;
            toolProbeAtCall = iToolProbeAtCall;

        }

        /// <summary>
        /// Example: toolId "T3", h "1", d "", isToolShift true and isM4Rot false give "G1854 T3H1
        /// B1 C1". H follows toolId with no space, and C is always written: -1 for M4 rotation and
        /// 1 otherwise.
        /// </summary>
        public string GetToolProbeNCCode()
        {
            string ncCode = "";
            ncCode = ncCode + "G1854" + " " + toolId;
            if (h != "")
            {
                ncCode += "H" + h + " ";
            }
            if (d != "")
            {
                ncCode += "D" + d + " ";
            }

            if (isToolShift)
            {
                ncCode += "B" + "1" + " ";
            }
            if (isM4Rot)
            {
                ncCode += "C" + "-1";
            }
            else if (!isM4Rot)
            {
                ncCode += "C" + "1";
            }

            return ncCode;
        }
    }
}
