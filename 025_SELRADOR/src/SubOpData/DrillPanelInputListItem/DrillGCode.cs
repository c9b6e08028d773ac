using System.Collections.Generic;
using SELRADOR.MachinePostProc;
using SELRADOR.SubOpData.FiveDPanelInputListItem;

namespace SELRADOR.SubOpData.DrillPanelInputListItem
{
    /// <summary>
    /// Writes the NC lines of one drilling panel from the parts that DrillingOperation prepares:
    /// the sub-operation start tag, the rapid move to the positioning plane, the cycle line
    /// (G8x ... G98/G99 L0, which only stores the cycle), one block per hole, then the panel's
    /// end tags (G80 ends the canned cycle).
    /// </summary>
    class DrillGCode
    {
        /// <summary>
        /// Each part is added to nCCodeList as text that ends with a line feed. Thread milling has
        /// no canned cycle: each hole block holds its own cycle call and retract line, so only the
        /// start tag, the plane and the blocks are written.
        /// trans5AxList, md's five-axis data, isHeadHead and rPos are accepted as the caller
        /// passes them; nothing in the callers shows a drilling line that depends on them, so they
        /// are not used here.
        /// </summary>
        public void CreateNCCodeForDrilling(string spStart, string positioningplane, string paralellandSingleMarkerCode,
                                            string fixCode, List<List<string>> oneLine, string spEnd, bool singleMarkerMode,
                                            ref List<string> nCCodeList, FiveDDataList trans5AxList, AxesSpindles md,
                                            bool isHeadHead, double rPos, bool threadMilling)
        {
            if (spStart != "")
                nCCodeList.Add(spStart + "\r\n");

            // G98 returns to the level the cycle starts from, so the tool goes to the plane first.
            if (positioningplane != "")
                nCCodeList.Add("G0 " + md.WorkingAxis + positioningplane + "\r\n");

            // The cycle line: G8x ... G98/G99 L0 stores the cycle (empty in single-marker mode,
            // where every hole block restates it). With optimized drilling (O = 1) it is the full
            // call for the first hole, where the tool already stands; the hole blocks start at
            // the second position.
            if (!threadMilling && paralellandSingleMarkerCode != "")
            {
                // FixCode goes on the cycle line, as in the other operations.
                string cycleLine = paralellandSingleMarkerCode.TrimEnd('\r', '\n');
                nCCodeList.Add(cycleLine + fixCode + "\r\n");
            }

            foreach (List<string> hole in oneLine)
            {
                foreach (string line in hole)
                    nCCodeList.Add(line);
            }

            if (spEnd != "")
                nCCodeList.Add(spEnd + "\r\n");
        }
    }
}
