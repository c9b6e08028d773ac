/*
 * Builds the NC text for a tool change: GetNCToolNumber writes the tool word, an optional D
 * correction, M6 and the next-tool call, and GetRotandCoolant joins the stored spindle rotation
 * and coolant codes.
 */
using AlnoTo.Parameters;

namespace SELRADOR.MachinePostProc
{
    public class ToolChange
    {
        public string NCRotationCode { get; private set; }
        public string NCCoolantCode { get; private set; }
        public string NCFeed { get; private set; }

        public ToolChange(string iNCRotationCode, string iNCCoolantCode, string iNCFeed)
        {
            NCRotationCode = iNCRotationCode;
            NCCoolantCode = iNCCoolantCode;
            NCFeed = iNCFeed;
        }

        /// <summary>
        /// Leaves all three codes null; GetRotandCoolant then returns an empty string, because
        /// concatenating null adds nothing.
        /// </summary>
        public ToolChange()
        { }

        #region Public methods

        /// <summary>
        /// Palauttaa T-, D- ja M6-sanat NC-koodina
        /// </summary>
        public string GetNCToolNumber(string nextTool, string ncToolNumber, string correctionNumber)
        {
            string strSpDAndTChange = ncToolNumber;//Haetaan NCToolNumber, joka on samaa muotoa kuin on tyokierrossa.

            // Example: ncToolNumber "T5", correctionNumber "2", DAfterToolChange and M6 on, and
            // nextTool "T7" with CallNextTool give "T5 D2\r\nM6\r\nT7\r\n"; with M6 off only "T5
            // D2\r\n" is returned.
            if (myParams.DAfterToolChange && correctionNumber != "")
                strSpDAndTChange += " D" + correctionNumber;

            strSpDAndTChange += "\r\n";

            if (MachineData.GetM6Value())
            {   //Vaihtovalot M06 kaikki koneet eivat tue vaan M6 T-DCALL
                strSpDAndTChange += "M6" + "\r\n";

                //T-DCALL, jos mahdollista.
                if (nextTool != "" && nextTool != ncToolNumber && myParams.CallNextTool)
                {
                    strSpDAndTChange += nextTool + "\r\n";
                }
            }
            return strSpDAndTChange;
        }

        /// <summary>
        ///  Last Rotation is stored to be used when changing tool
        /// </summary>
        /// <returns>Palauttaa Rotation</returns>
        public string GetRotandCoolant()
        {
            string tmpRotStr = "";

            if (NCRotationCode != "")
            {
                if (tmpRotStr != "") { tmpRotStr += " "; }
                tmpRotStr = tmpRotStr + NCRotationCode;
            }
            if (NCCoolantCode != "")
            {
                // With AssistedManufacturing on, an M9 coolant code is left out, so rotation "M3"
                // with coolant "M9" gives just "M3".
                if (!(myParams.AssistedManufacturing && NCCoolantCode == "M9"))
                {
                    if (tmpRotStr != "") { tmpRotStr += " "; }
                    tmpRotStr = tmpRotStr + NCCoolantCode;
                }
            }

            return tmpRotStr;
        }

        public bool IsToolRadial(string toolDir)
        {
            // True only for the exact string "1"; " 1" or "01" give false.
            if (toolDir == 1.ToString())
            {
                return true;
            }
            return false;
        }

        #endregion Public methods
    }
}
