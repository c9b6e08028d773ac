/*
 * Converts circular moves (G2/G3) in a contour into straight G1 segments. The constructor fixes
 * the two plane axes and, through CircleData, the keys of the arc-centre offsets. GetContourG1Code
 * clones the list and hands it to GetCirclesToLines, which keeps every non-arc line. Each arc is
 * replaced by the points from GetThisArcToLine. Each segment's angular step comes from the chord
 * tolerance in GetModifyAngleFromAccuracy.
 */
using System.Collections.Generic;
using System;
using TelmeDor;
using System.Windows.Forms;
namespace SELRADOR.SubOpData.ContourPanelInputlistItem
{
    internal class G2G3ToG1
    {
        public string FirstAxis { get; private set; }
        public string SecondAxis { get; private set; }
        public string FirstInc { get; private set; }
        public string SecondInc { get; private set; }
        public G2G3ToG1(string iFirstAxis, string iSecondAxis)
        {
            FirstAxis = iFirstAxis;
            SecondAxis = iSecondAxis;
            CircleData tCircleData = new CircleData(iFirstAxis,iSecondAxis);
            FirstInc = tCircleData.FirstInc;
            SecondInc = tCircleData.SecondInc;
        }

        /// <summary>
        /// When conversion is off, the caller gets back the same list instance, not a copy. When it
        /// is on, only the clone is rebuilt.
        /// </summary>
        public List<ContourLine> GetContourG1Code(List<ContourLine> contourNCCodeList, bool generateG1Code1, double g1Accuracy, ref string errorText)
        {
            List<ContourLine> newList = null;
            if (generateG1Code1)
            {
                MachinePostProc.ListClone tListClone = new MachinePostProc.ListClone();
                newList = tListClone.GetListClone(contourNCCodeList);
                GetCirclesToLines(ref newList, g1Accuracy,ref errorText);
            }
            else newList = contourNCCodeList;
            return newList;
        }

        /// <summary>
        /// Returns, in degrees, the arc angle whose chord deviates from the circle by g1Accuracy.
        /// That angle is 2·acos((r−a)/r). For example, r=10 and a=0.1 give 2·acos(0.99) ≈ 16.22°.
        /// </summary>
        private double GetModifyAngleFromAccuracy(double g1Accuracy, double radius)
        {
            double modifiedAngle = 0;
            double height = radius - g1Accuracy;
            if (Math.Abs(height / radius) < 1)
            {
                modifiedAngle = 2 * (Math.Acos(height / radius));
                ConvertToGrad2(ref modifiedAngle);
            }
            else if (height / radius >= 1)
                modifiedAngle = 0.1;
            else
                modifiedAngle = 360;
            return modifiedAngle;
        }

        /// <summary>
        /// Needs at least one line, since index 0 is read unchecked. The first line is always kept
        /// as it is, because an arc needs a preceding point.
        /// </summary>
        public void GetCirclesToLines(ref List<ContourLine> newList, double g1Accuracy, ref string errorText)
        {
            List<ContourLine> tList = new List<ContourLine>();
            tList.Add(newList[0]);
            for (int i = 1; i < newList.Count; i++)
            {
                ContourLine currentLine = newList[i];
                // The start of each arc is the end point of the preceding line in the input list.
                ContourLine prevLine = newList[i - 1];
                //if we find an arc replace it with a set of lines
                if (currentLine.CurrentContour["G"] == 2 || currentLine.CurrentContour["G"] == 3)
                {
                    tList.AddRange(GetThisArcToLine(currentLine, prevLine,g1Accuracy, ref errorText));
                }
                else
                    tList.Add(currentLine);
            }
            newList = tList;
        }

        private List<ContourLine> GetThisArcToLine(ContourLine currentLine, ContourLine prevLine, double g1Accuracy, ref string errorText)
        {
            //if we have a radius code it will need conversion to IJ
            if (currentLine.CurrentContour.ContainsKey("R"))
            {
                CircleData tCircleData = new CircleData(FirstAxis, SecondAxis);
                bool isCounterClockWise = tCircleData.GetCircDirFromGCode(currentLine, ref errorText);
                tCircleData.ConvertCircleRToIJ(currentLine, prevLine, isCounterClockWise);
            }
            List<ContourLine> tList = new List<ContourLine>();
            //get the points we need
            MyVector startPoint = new MyVector();
            MyVector endPoint = new MyVector();
            MyVector centerPoint = new MyVector();
            startPoint.x = prevLine.CurrentContour[FirstAxis];
            startPoint.y = prevLine.CurrentContour[SecondAxis];
            endPoint.x = currentLine.CurrentContour[FirstAxis];
            endPoint.y = currentLine.CurrentContour[SecondAxis];
            // The centre is taken as the start point plus the offset values.
            centerPoint.x = startPoint.x + currentLine.CurrentContour[FirstInc];
            centerPoint.y = startPoint.y + currentLine.CurrentContour[SecondInc];
            //get the circle radius
            double radius = (centerPoint - startPoint).Length;
            //get the angles
            double startAngleTemp = startPoint.x - centerPoint.x;
            // Atan2 yields radians in (−π, π]. They are turned into degrees so they match the step
            // size.
            double startAngle = Math.Atan2((startPoint.y - centerPoint.y), startAngleTemp);
            ConvertToGrad2(ref startAngle);
            double endAngleTemp = endPoint.x - centerPoint.x;
            double endAngle = Math.Atan2((endPoint.y - centerPoint.y), endAngleTemp);
            ConvertToGrad2(ref endAngle);
            //we need to know the full arc angle of the current line
            AbandonMethods tAM = new AbandonMethods(FirstAxis, SecondAxis);
            double gammaValue = 0;
            tAM.GetGammaValue(currentLine.CurrentContour, startAngle, endAngle, ref gammaValue);
            //get the number of line to be generated
            double modifiedAngle = GetModifyAngleFromAccuracy(g1Accuracy, radius);
            // Example: a 90° sweep with a 16.22° step gives floor(5.55)+1 = 6 segments. The step
            // is then evened out to 90/6 = 15°.
            int numberOfLines = Math.Abs(Convert.ToInt32(Math.Floor(Math.Abs(gammaValue) / modifiedAngle))) + 1;
            modifiedAngle = Math.Abs(gammaValue) / numberOfLines;
            // Only the numberOfLines−1 intermediate points are produced here. The exact end point
            // is added after the loop.
            for (int i = 1; i < numberOfLines; i++)
            {
                // Generated lines carry only G and the two axis words. Any other words of the arc
                // line are not copied.
                ContourLine temp = new ContourLine(new SortedList<string, double>(), ContourLine.LineType.Default);
                temp.CurrentContour.Add("G", 1);
                double lineAngle = 0;
                // G2 walks the angle downwards (clockwise) and G3 upwards.
                if (currentLine.CurrentContour["G"] == 2)
                {
                    lineAngle = startAngle - (i * modifiedAngle);
                }
                else
                {
                    lineAngle = startAngle + (i * modifiedAngle);
                }
                ConvertToGrad(ref lineAngle);
                temp.CurrentContour.Add(FirstAxis, GetPosFromSinCos(lineAngle, radius, true) + centerPoint.x);
                temp.CurrentContour.Add(SecondAxis, GetPosFromSinCos(lineAngle, radius, false) + centerPoint.y);
                tList.Add(temp);
            }
            //add the last line
            ContourLine endLine = new ContourLine(new SortedList<string, double>(), ContourLine.LineType.Default);
            endLine.CurrentContour.Add("G", 1);
            endLine.CurrentContour.Add(FirstAxis, currentLine.CurrentContour[FirstAxis]);
            endLine.CurrentContour.Add(SecondAxis, currentLine.CurrentContour[SecondAxis]);
            tList.Add(endLine);
            return tList;
        }

        /// <summary>
        /// Multiplies by π/180, turning degrees into radians.
        /// </summary>
        public void ConvertToGrad(ref double angle)
        {
            angle = angle * (Math.PI / 180);
        }

        /// <summary>
        /// Multiplies by 180/π, turning radians into degrees.
        /// </summary>
        public void ConvertToGrad2(ref double angle)
        {
            angle = angle * (180 / Math.PI);
        }

        /// <summary>
        /// Returns the offset from the circle centre: cosine for the first axis, sine for the
        /// second. The offset is rounded to three decimals.
        /// </summary>
        public double GetPosFromSinCos(double angle, double radius, bool isFirstAxis)
        {
            if (isFirstAxis)
                return Math.Round(Math.Cos(angle) * radius,3);
            else
                return Math.Round(Math.Sin(angle) * radius,3);
        }
    }
}
