/*
 * Geometry and lookup helpers for placing approach and abandon moves on a contour whose elements
 * are maps keyed by "G" and by the two axis names given to the constructor. Some methods turn the
 * side setting and contour direction into codes: 40/41/42 compensation, 2/3 arc direction, or
 * whether milling must be reversed. Others measure the contour (orientation by signed area,
 * longest line, longest arc with its sweep) or shift a point along a direction. GetLongestArc
 * relies on GetArcAngle, which relies on GetGammaValue, and GetShiftPoints uses
 * getSinCosAlphaValue. The shown methods write no fields, so calls need no particular order.
 */
using System;
using System.Collections.Generic;
using SELRADOR.MachinePostProc;
using System.Collections;
using TelmeDor;

namespace SELRADOR.SubOpData.ContourPanelInputlistItem
{
    public class AbandonMethods
    {
        /// <summary>
        /// Keys used to read the two plane coordinates from each element's CurrentContour.
        /// </summary>
        public string FirstAxis { get; set; }
        public string SecondAxis { get; set; }
        public List<SortedList<string, double>> convertedPocketNCCodeList { get; set; }
        public int modifyAngle = 5;
        public string g41g42Temp { get; set; }
        public int side { get; set; }
        public NCCodeRader Reader = new NCCodeRader();

        public AbandonMethods(string iFirstAxis, string iSecondAxis)
        {
            FirstAxis = iFirstAxis;
            SecondAxis = iSecondAxis;
        }
        /// <summary>
        /// Raises approachVal to 1.1 times diamVal when it is at or below that value; e.g. diamVal
        /// 10 turns approachVal 8 into 11 and leaves 12 unchanged.
        /// </summary>
        public void GetMinimumApproachVal(double diamVal, ref double approachVal)
        {
            if (approachVal <= diamVal * 1.1)
            {
                approachVal = diamVal * 1.1;
            }
        }
        /// <summary>
        /// angle is in degrees and gives the direction of travel. The point moves approachOverlap
        /// against that direction when firstLine is true and along it otherwise; e.g. point (10,
        /// 5), angle 0 and overlap 2 give (8, 5) for firstLine and (12, 5) otherwise.
        /// </summary>
        public void GetShiftPoints(double firstAxis, double secondAxis, double angle, double approachOverlap,
                    bool firstLine, ref double newStartFirstAxis, ref double newStartSecondAxis)
        {
            double sinAlpha = 0, cosAlpha = 0;
            getSinCosAlphaValue(angle, ref sinAlpha, ref cosAlpha);
            if (firstLine)
            {
                newStartFirstAxis = firstAxis - approachOverlap * cosAlpha;
                newStartSecondAxis = secondAxis - approachOverlap * sinAlpha;
            }
            else
            {
                newStartFirstAxis = firstAxis + approachOverlap * cosAlpha;
                newStartSecondAxis = secondAxis + approachOverlap * sinAlpha;
            }
        }
        /// <summary>
        /// The default arc code is 3 for side 1 and 2 for any other side. The Outside, Right,
        /// OnContourRight and OnContourOutside settings swap this, giving 2 for side 1 and 3
        /// otherwise. Settings are matched as enum names, with the OnContour variants being two
        /// names joined.
        /// </summary>
        public void GetG2G3ForApproachAbandon(string g41g42Temp, int side, ref double g2g3)
        {
            g2g3 = 2;
            if (side == 1)
            {
                g2g3 = 3;
            }
            if (g41g42Temp == ContourFinishingPanelBase.EAddresses.Outside.ToString() || g41g42Temp == ContourFinishingPanelBase.EAddresses.Right.ToString()
                || g41g42Temp == (ContourFinishingPanelBase.EAddresses.OnContour.ToString() + ContourFinishingPanelBase.EAddresses.Right.ToString())
                || g41g42Temp == (ContourFinishingPanelBase.EAddresses.OnContour.ToString() + ContourFinishingPanelBase.EAddresses.Outside.ToString()))
            {
                g2g3 = 3;
                if (side == 1)
                {
                    g2g3 = 2;
                }

            }
        }
        /// <summary>
        /// Gives 40 for plain OnContour and 41 or 42 otherwise. Left and Right ignore side and give
        /// 41 and 42. InSide gives 41 for side 1 and 42 for side -1, and Outside the reverse.
        /// OnContour-prefixed names give the same code as their base name and set onContour true,
        /// as plain OnContour does. Any other string, or InSide/Outside with a side other than 1 or
        /// -1, returns 0.
        /// </summary>
        public int GetG41G42Val(int side,string g41g42Temp, ref bool onContour)
        {
            onContour = false;
            int g41g42Val = 0;
            if (g41g42Temp == ContourFinishingPanelBase.EAddresses.OnContour.ToString())
            {
                g41g42Val = 40;
                onContour = true;
            }
            else if (side == 1 && g41g42Temp == ContourFinishingPanelBase.EAddresses.InSide.ToString())
            {
                g41g42Val = 41;
            }
            else if (side == 1 && g41g42Temp == ContourFinishingPanelBase.EAddresses.Outside.ToString())
            {
                g41g42Val = 42;
            }
            else if (side == -1 && g41g42Temp == ContourFinishingPanelBase.EAddresses.InSide.ToString())
            {
                g41g42Val = 42;
            }
            else if (side == -1 && g41g42Temp == ContourFinishingPanelBase.EAddresses.Outside.ToString())
            {
                g41g42Val = 41;
            }
            else if(g41g42Temp == ContourFinishingPanelBase.EAddresses.Left.ToString())
            {
                g41g42Val = 41;
            }
            else if(g41g42Temp == ContourFinishingPanelBase.EAddresses.Right.ToString())
            {
                g41g42Val = 42;
            }
            else if (side == 1 && g41g42Temp == (ContourFinishingPanelBase.EAddresses.OnContour.ToString() + ContourFinishingPanelBase.EAddresses.InSide.ToString()))
            {
                g41g42Val = 41;
                onContour = true;
            }
            else if (side == 1 && g41g42Temp == (ContourFinishingPanelBase.EAddresses.OnContour.ToString() + ContourFinishingPanelBase.EAddresses.Outside.ToString()))
            {
                g41g42Val = 42;
                onContour = true;
            }
            else if (side == -1 && g41g42Temp == (ContourFinishingPanelBase.EAddresses.OnContour.ToString() + ContourFinishingPanelBase.EAddresses.InSide.ToString()))
            {
                g41g42Val = 42;
                onContour = true;
            }
            else if (side == -1 && g41g42Temp == (ContourFinishingPanelBase.EAddresses.OnContour.ToString() + ContourFinishingPanelBase.EAddresses.Outside.ToString()))
            {
                g41g42Val = 41;
                onContour = true;
            }
            else if(g41g42Temp == (ContourFinishingPanelBase.EAddresses.OnContour.ToString() + ContourFinishingPanelBase.EAddresses.Left.ToString()))
            {
                g41g42Val = 41;
                onContour = true;
            }
            else if(g41g42Temp == (ContourFinishingPanelBase.EAddresses.OnContour.ToString() + ContourFinishingPanelBase.EAddresses.Right.ToString()))
            {
                g41g42Val = 42;
                onContour = true;
            }
            return g41g42Val;
        }
        /// <summary>
        /// Returns 1 or -1 for the contour's direction. When element 1 lies on the start point,
        /// i.e. a full circle as the first move, the result is 1 for G3 and -1 otherwise. Other
        /// contours use the sign of a shoelace sum.
        /// </summary>
        public int GetOrientationOfPolygon(List<ContourLine> convertedPocketNCCodeList, ref string errText)
        {
            if (convertedPocketNCCodeList[0].CurrentContour[FirstAxis] == convertedPocketNCCodeList[1].CurrentContour[FirstAxis]
                && convertedPocketNCCodeList[0].CurrentContour[SecondAxis] == convertedPocketNCCodeList[1].CurrentContour[SecondAxis])
            {
                if (convertedPocketNCCodeList[1].CurrentContour["G"] != 3)
                {
                    return -1;
                }
                return 1;
            }
            else
            {// If contour contains circle convert to line segments
                // Arcs are replaced by line segments on the list returned by
                // ListClone.GetListClone, with 1.0 passed to GetCirclesToLines, so the sum follows
                // the arc shape instead of only the arc endpoints.
                var ListClone = new ListClone();
                List<ContourLine> copiedSortedNCCodeWordList = ListClone.GetListClone(convertedPocketNCCodeList);
                G2G3ToG1 G2G3 = new G2G3ToG1(FirstAxis, SecondAxis);
                G2G3.GetCirclesToLines(ref copiedSortedNCCodeWordList, 1.0,ref errText);
                // End Convert to line segments
                double determinanz = 0;
                int returnValue = 0;
                // Each consecutive pair adds x_i*y_{i+1} - y_i*x_{i+1}, and the closing pair from
                // last to first is added after the loop, giving twice the signed area. E.g. the
                // square (0,0),(1,0),(1,1),(0,1) sums 0+1+1+0 = 2, so 1 is returned; a zero sum
                // returns -1.
                for (int i = 0; i <= copiedSortedNCCodeWordList.Count - 2; i++)
                {
                    double a = copiedSortedNCCodeWordList[i].CurrentContour[FirstAxis] * copiedSortedNCCodeWordList[i + 1].CurrentContour[SecondAxis];
                    double b = copiedSortedNCCodeWordList[i].CurrentContour[SecondAxis] * copiedSortedNCCodeWordList[i + 1].CurrentContour[FirstAxis];
                    determinanz += a - b;
                }
                double last = copiedSortedNCCodeWordList[copiedSortedNCCodeWordList.Count - 1].CurrentContour[FirstAxis]
                    * copiedSortedNCCodeWordList[0].CurrentContour[SecondAxis];
                double first = copiedSortedNCCodeWordList[copiedSortedNCCodeWordList.Count - 1].CurrentContour[SecondAxis]
                    * copiedSortedNCCodeWordList[0].CurrentContour[FirstAxis];
                determinanz += last - first;
                if (determinanz > 0)
                {
                    returnValue = 1;
                }
                else
                {
                    returnValue = -1;
                }
                return returnValue;
            }
        }
        /// <summary>
        /// Finds the index of the longest G1 element, measured from the previous element's point to
        /// its own, so element 0 serves only as a start point. Ties keep the earlier index, and -1
        /// means no G1 element has positive length.
        /// </summary>
        public int GetLongestLine(List<ContourLine> convertedPocketNCCodeList)
        {
            int longestNCWordID = -1;
            MyVector vec = new MyVector();
            double lineLength = 0;
            double longestLine = 0;
            for (int i = 1; i < convertedPocketNCCodeList.Count; i++)
            {
                SortedList<string, double> currentLine = convertedPocketNCCodeList[i].CurrentContour;
                SortedList<string, double> previousLine = convertedPocketNCCodeList[i-1].CurrentContour;
                if (currentLine["G"] == 1)
                {
                    vec.x = currentLine[FirstAxis]-previousLine[FirstAxis];
                    vec.y = currentLine[SecondAxis]-previousLine[SecondAxis];
                    lineLength = vec.Length;
                    if (lineLength > longestLine)
                    {
                        longestLine = lineLength;
                        longestNCWordID = i;
                    }
                }
            }
            return longestNCWordID;
        }
        /// <summary>
        /// Arc length is radius * pi * gamma / 180; e.g. radius 10 and gamma 90 give about 15.71.
        /// Only arcs longer than the incoming maxArcLength count, so the caller's starting value
        /// acts as a threshold. arcAbove180 and maxGamma are written only when a new longest arc is
        /// found, and -1 is returned if none is.
        /// </summary>
        public int GetLongestArc(List<ContourLine> convertedPocketNCCodeList, 
            ref double maxArcLength, ref bool arcAbove180, ref double maxGamma)
        {
            int longestNCWordID = -1;
            double alphaDec = 0;
            for (int i = 1; i < convertedPocketNCCodeList.Count; i++)
            {
                SortedList<string, double> currentContourLine = convertedPocketNCCodeList[i].CurrentContour;
                if (currentContourLine["G"] == 2 || currentContourLine["G"] == 3)
                {
                    bool gAbove180 = false;
                    double gamma = 0;
                    double radius = 0;
                    GetArcAngle(convertedPocketNCCodeList, i, ref gAbove180, ref gamma, ref radius);
                    int Num = Convert.ToInt32(gamma / modifyAngle);
                    double sekns = Math.Sqrt((2 * radius * radius) - (2 * radius * radius) * Math.Cos(modifyAngle * Math.PI / 180));
                    alphaDec = radius * Math.PI * gamma / 180;
                    if (alphaDec > maxArcLength)
                    {
                        maxArcLength = alphaDec;
                        longestNCWordID = i;
                        arcAbove180 = gAbove180;
                        maxGamma = gamma;
                    }
                }
            }
            return longestNCWordID;
        }
        /// <summary>
        /// Computes sweep and radius of the arc at id, which must be at least 1. Its start is the
        /// previous element's point (startCenterPoint) and its end is this element's point
        /// (startPoint). The center is the start plus the values stored under circleData.FirstInc
        /// and SecondInc. alpha and endAlpha are the center-to-start and center-to-end angles from
        /// Atan2, passed through ConvertToGrad2 and then handled as degrees by GetGammaValue.
        /// </summary>
        public void GetArcAngle(List<ContourLine> convertedPocketNCCodeList, int id,
            ref bool arc180, ref double gamma, ref double radius)
        {
            SortedList<string, double> parabolicPath = convertedPocketNCCodeList[id].CurrentContour;
            SortedList<string, double> previousPath = convertedPocketNCCodeList[id - 1].CurrentContour;
            MyVector startCenterPoint = new MyVector();
            MyVector startPoint = new MyVector();
            MyVector centerPoint = new MyVector();
            CircleData circleData = new CircleData(FirstAxis, SecondAxis);
            startCenterPoint.x = previousPath[FirstAxis];
            startCenterPoint.y = previousPath[SecondAxis];
            startPoint.x = parabolicPath[FirstAxis];
            startPoint.y = parabolicPath[SecondAxis];
            centerPoint.x = startCenterPoint.x + parabolicPath[circleData.FirstInc];
            centerPoint.y = startCenterPoint.y + parabolicPath[circleData.SecondInc];
            radius = (centerPoint - startCenterPoint).Length;
            double deltaX = startCenterPoint.x - centerPoint.x;
            double alpha = Math.Atan2((startCenterPoint.y - centerPoint.y), deltaX);
            G2G3ToG1 G2G3 = new G2G3ToG1(FirstAxis, SecondAxis);
            G2G3.ConvertToGrad2(ref alpha);
            gamma = 0;
            double deltaAlphaX = startPoint.x - centerPoint.x;
            double endAlpha = Math.Atan2((startPoint.y - centerPoint.y), deltaAlphaX);
            G2G3.ConvertToGrad2(ref endAlpha);
            arc180 = false;
            GetGammaValue(parabolicPath, alpha, endAlpha, ref gamma);
            // Equal start and end points make GetGammaValue leave gamma at 0, so a non-zero center
            // offset marks the element as a full 360-degree circle. arc180 is set only for sweeps
            // strictly between 180 and 360.
            if (startCenterPoint.x == startPoint.x && startCenterPoint.y == startPoint.y)
            {
                if (parabolicPath[circleData.FirstInc] != 0 || parabolicPath[circleData.SecondInc] != 0)
                {
                    gamma = 360;
                }
            }
            if (gamma > 180 && gamma != 360)
            {
                arc180 = true;
            }
        }
        /// <summary>
        /// G3 measures the sweep counterclockwise and every other G clockwise, adding 360 when the
        /// end lies behind the start in that sense. E.g. G3 from 170 to -170 gives 360 + (-170 -
        /// 170) = 20, and G2 from 10 to -10 gives 20. Equal angles match no branch and leave gamma
        /// unchanged.
        /// </summary>
        public void GetGammaValue(SortedList<string, double> currentLine, double aplha, double endAplha, ref double gamma)
        {
            if (currentLine["G"] == 3)
            {
                if (aplha >= 0 && endAplha >= 0 && endAplha > aplha)
                {
                    gamma = endAplha - aplha;
                }
                else if (aplha >= 0 && endAplha >= 0 && endAplha < aplha)
                {
                    gamma = 360 - (aplha - endAplha);
                }
                else if (aplha < 0 && endAplha < 0 && endAplha > aplha)
                {
                    gamma = endAplha - aplha;
                }
                else if (aplha < 0 && endAplha < 0 && endAplha < aplha)
                {
                    gamma = 360 + (endAplha - aplha);
                }
                else if (aplha >= 0 && endAplha < 0)
                {
                    gamma = 360 + (endAplha - aplha);
                }
                else if (aplha < 0 && endAplha >= 0)
                {
                    gamma = endAplha - aplha;
                }
                return;
            }
            else if (aplha >= 0 && endAplha >= 0 && endAplha < aplha)
            {
                gamma = aplha - endAplha;
            }
            else if (aplha >= 0 && endAplha >= 0 && endAplha > aplha)
            {
                gamma = 360 - (endAplha - aplha);
            }
            else if (aplha < 0 && endAplha < 0 && endAplha < aplha)
            {
                gamma = aplha - endAplha;
            }
            else if (aplha < 0 && endAplha < 0 && endAplha > aplha)
            {
                gamma = 360 + (aplha - endAplha);
            }
            else if (aplha >= 0 && endAplha < 0)
            {
                gamma = aplha - endAplha;
            }
            else if (aplha < 0 && endAplha >= 0)
            {
                gamma = 360 - (endAplha - aplha);
            }
        }
        /// <summary>
        /// Takes the angle in degrees. 90, 180 and -90 are set exactly because the radian
        /// conversion leaves tiny residues (cos 90° comes out near 6e-17) that would otherwise
        /// carry into shifted coordinates.
        /// </summary>
        public void getSinCosAlphaValue(double alpha, ref double sinAlpha, ref double cosAlpha)
        {
            sinAlpha = Math.Sin(alpha * Math.PI / 180);
            cosAlpha = Math.Cos(alpha * Math.PI / 180);
            if (alpha == 90)
            {
                sinAlpha = 1;
                cosAlpha = 0;
            }
            else if (alpha == 180)
            {
                sinAlpha = 0;
                cosAlpha = -1;
            }
            else if (alpha == -90)
            {
                sinAlpha = -1;
                cosAlpha = 0;
            }
        }
        /// <summary>
        /// m41necessary is true only for code 41 with side 1 or -1. Reversal is needed when it
        /// differs from downMilling, and the result flips again when m3Rotation is false. E.g. 41
        /// with downMilling false gives true when m3Rotation is true and false when it is not.
        /// </summary>
        public bool GetReverseNeeded(int side, double g41g42Val, bool m3Rotation, bool downMilling)
        {
            bool reverseMilling = false;
            bool m41necessary = false;
            if (side == 1 && g41g42Val == 41)
            {
                m41necessary = true;
            }
            else if (side == 1 && g41g42Val == 42)
            {
                m41necessary = false;
            }
            else if (side == -1 && g41g42Val == 41)
            {
                m41necessary = true;
            }
            else if (side == -1 && g41g42Val == 42)
            {
                m41necessary = false;
            }
            if (m41necessary != downMilling)
            {
                reverseMilling = !reverseMilling;
            }
            if (!m3Rotation)
            {
                reverseMilling = !reverseMilling;
            }
            return reverseMilling;
        }
        public List<SortedList<string, double>> GetOffsetLine(List<SortedList<string, double>> currentContour,
            List<string> widthList, string G4142, bool m3Rotation, bool downMilling)
        {
            int side = 1;
            double sinAlpha = 0;
            double cosAlpha = 0;
            double offSet;
            double startX = currentContour[0][FirstAxis];
            double startY = currentContour[0][SecondAxis];
            double endX = currentContour[1][FirstAxis];
            double endY = currentContour[1][SecondAxis];
            double angleAlpha = Math.Atan2(endY - startY, endX - startX) * 180 / Math.PI;
            foreach (string w in widthList)
            {
                offSet = Reader.ToDoubleFromString(w);
                getSinCosAlphaValue(angleAlpha, ref sinAlpha, ref cosAlpha);
            }
            return null;
        }
    }
}
