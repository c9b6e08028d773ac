/*
 * Places the entry and exit moves of a closed contour on one chosen element: the longest straight
 * line, the longest arc, or the element named by approachID. Each method asks AbandonMethods for
 * that element and the polygon orientation, and lets GenerateApproachAbandon rewrite the list. It
 * then reverses the rewritten contour with ReverseContour when AbandonMethods reports this is
 * needed from orientation, compensation side, spindle rotation and milling direction. The list is
 * passed by ref and replaced.
 */
using System.Collections.Generic;

namespace SELRADOR.SubOpData.ContourPanelInputlistItem
{
    public class ClosedContourAbandon: ContourAbandon
    {
        public ClosedContourAbandon(SELRADOR.MachinePostProc.AxesSpindles iAxs)
            : base(iAxs)
        {
        }

        /// <summary>
        /// chosenElementExist is only ever set to true, so the caller must start it as false. When
        /// no line is found and approachID is negative, the list stays unchanged.
        /// </summary>
        public void GetLongestLineCode(ref List<ContourLine> convertedPocketNCCodeList, string g41g42Temp, double approachVal, double diamVal, bool m3Rotation, bool downMilling, int approachID, ref bool chosenElementExist, double approachOverlap, bool isOpen, double nrOfPasses, bool abandonIsG0, int correctionNumber, ref string errText)
        {
            AbandonMethods am = new AbandonMethods(FirstAxis, SecondAxis);
            int temp = am.GetLongestLine(convertedPocketNCCodeList);
            // A non-negative approachID takes precedence over the longest line.
            if (approachID > -1)
                temp = approachID;
            if (temp > -1)
            {
                chosenElementExist = true;
                int orientation = am.GetOrientationOfPolygon(convertedPocketNCCodeList, ref errText);

                GenerateApproachAbandon gaa = new GenerateApproachAbandon(Axs);
                convertedPocketNCCodeList = gaa.GenerateApproachAbandonOnLine(
                    convertedPocketNCCodeList, temp, g41g42Temp, diamVal, approachVal, approachID,
                    orientation, false, approachOverlap, nrOfPasses, null, abandonIsG0, correctionNumber);

                bool g41Unfollowed = false;
                // The reverse decision uses this value before it is overridden below.
                // ReverseContour receives 40 when GetG41G42Val reports the compensation as not
                // followed.
                double gNumber = am.GetG41G42Val(orientation, g41g42Temp, ref g41Unfollowed);

                bool isReverseNeeded = am.GetReverseNeeded(orientation, gNumber, m3Rotation, downMilling);
                if (g41Unfollowed)
                    gNumber = 40;

                if (isReverseNeeded)
                {
                    ReverseContour rC = new ReverseContour(convertedPocketNCCodeList, gNumber, FirstAxis, SecondAxis);
                    convertedPocketNCCodeList = rC.ReverseThisContour(convertedPocketNCCodeList, gNumber);
                }
            }
        }

        public void GetLongestArcCode(ref List<ContourLine> convertedPocketNCCodeList, string g41g42Temp, double approachVal, double diamVal, bool m3Rotation, bool downMilling, int approachID, ref bool chosenElementExist, double approachOverlap, bool isOpen, double nrOfPasses, bool abandonIsG0, int correctionNumber, ref string errText)
        {
            AbandonMethods am = new AbandonMethods(FirstAxis, SecondAxis);
            double approachAngle = 0;
            bool incG2 = false;
            double i = 0;
            double j = 0;
            // When approachID overrides the choice, GetArcAngle recomputes incG2 and the offsets
            // for that element. The values from GetLongestArc belong to the longest arc, and incG2
            // and i are passed on to GenerateApproachAbandonOnArc.
            int longestarc = am.GetLongestArc(convertedPocketNCCodeList, ref approachAngle, ref incG2, ref i);
            if (approachID > -1)
            {
                longestarc = approachID;
                am.GetArcAngle(convertedPocketNCCodeList, longestarc, ref incG2, ref i, ref j);
            }
            if (longestarc > -1)
            {
                chosenElementExist = true;
                int orientation = am.GetOrientationOfPolygon(convertedPocketNCCodeList, ref errText);

                GenerateApproachAbandon gaa = new GenerateApproachAbandon(Axs);
                convertedPocketNCCodeList = gaa.GenerateApproachAbandonOnArc(
                    convertedPocketNCCodeList, longestarc, g41g42Temp,
                    diamVal, approachVal, approachID, orientation, false,
                    incG2, approachOverlap, i, nrOfPasses, null, abandonIsG0, correctionNumber);

                bool g41Unfollowed = false;
                double gNumber = am.GetG41G42Val(orientation, g41g42Temp, ref g41Unfollowed);

                bool isReverseNeeded = am.GetReverseNeeded(orientation, gNumber, m3Rotation, downMilling);
                if (g41Unfollowed)
                    gNumber = 40;

                if (isReverseNeeded)
                {
                    ReverseContour rC = new ReverseContour(convertedPocketNCCodeList, gNumber, FirstAxis, SecondAxis);
                    convertedPocketNCCodeList = rC.ReverseThisContour(convertedPocketNCCodeList, gNumber);
                }
            }
        }
    }
}
