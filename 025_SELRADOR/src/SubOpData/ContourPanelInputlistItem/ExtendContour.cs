/*
 * Extends a contour by approachOverlap at one element, either by moving an end point of a line or
 * by adding a G1 line next to an arc. The constructor stores the list, the element index
 * idOfVector, the overlap, and whether the start (firstLine true) or the end is extended. Both
 * methods take the element's start from the line before it and find the travel direction in
 * degrees. AbandonMethods.GetShiftPoints then computes the shifted point.
 */
using TelmeDor;
using System;
using System.Collections.Generic;

namespace SELRADOR.SubOpData.ContourPanelInputlistItem
{
    public class ExtendContour
    {
        public string FirstAxis { get; set; }
        public string SecondAxis { get; set; }

        public string g41g42Temp { get; set; }
        public int idOfVector { get; set; }
        public List<ContourLine> convertedPocketNCCodeList { get; set; }
        public double approachOverlap { get; set; }
        public bool firstLine { get; set; }

        public ExtendContour(string ig41g42Temp, int iidOfVector, List<ContourLine> iconvertedPocketNCCodeList, double iapproachOverlap, bool ifirstLine, string iFirstAxis, string iSecondAxis)
        {
            g41g42Temp = ig41g42Temp;
            idOfVector = iidOfVector;
            convertedPocketNCCodeList = iconvertedPocketNCCodeList;
            approachOverlap = iapproachOverlap;
            firstLine = ifirstLine;
            FirstAxis = iFirstAxis;
            SecondAxis = iSecondAxis;
        }

        /// <summary>
        /// The returned list is new but holds the same ContourLine objects, so the coordinate edits
        /// also appear in convertedPocketNCCodeList. idOfVector must be at least 1. The angle runs
        /// from start to end; for example, (0,0) to (10,10) gives 45°.
        /// </summary>
        public List<ContourLine> GetExtendedLine()
        {
            List<ContourLine> temp = new List<ContourLine>(convertedPocketNCCodeList);
            double a0 = temp[idOfVector - 1].CurrentContour[FirstAxis];
            double b0 = temp[idOfVector - 1].CurrentContour[SecondAxis];
            double a1 = temp[idOfVector].CurrentContour[FirstAxis];
            double b1 = temp[idOfVector].CurrentContour[SecondAxis];
            double contourangle = Math.Atan2(b1 - b0, a1 - a0) * 180.0 / Math.PI;

            double newX = 0;
            double newY = 0;
            // For the end case the shift starts from the element's end point, while the direction
            // stays that of the whole segment.
            if (!firstLine)
            {
                a0 = a1;
                b0 = b1;
            }
            AbandonMethods am = new AbandonMethods(FirstAxis, SecondAxis);
            am.GetShiftPoints(a0, b0, contourangle, approachOverlap, firstLine, ref newX, ref newY);
            if (firstLine)
            {
                temp[idOfVector - 1].CurrentContour[FirstAxis] = newX;
                temp[idOfVector - 1].CurrentContour[SecondAxis] = newY;
            }
            else
            {
                temp[idOfVector].CurrentContour[FirstAxis] = newX;
                temp[idOfVector].CurrentContour[SecondAxis] = newY;
            }
            return temp;
        }

        public List<ContourLine> GetExtendedArc()
        {
            List<ContourLine> temp = new List<ContourLine>(convertedPocketNCCodeList);
            double a0 = temp[idOfVector - 1].CurrentContour[FirstAxis];
            double b0 = temp[idOfVector - 1].CurrentContour[SecondAxis];
            double a1 = temp[idOfVector].CurrentContour[FirstAxis];
            double b1 = temp[idOfVector].CurrentContour[SecondAxis];
            double a2 = a0 + temp[idOfVector].CurrentContour["I"];
            double b2 = b0 + temp[idOfVector].CurrentContour["J"];
            double contourangle;
            if (firstLine)
            {
                if (temp[idOfVector].CurrentContour["G"] == 2)
                    contourangle = Math.Atan2(b0 - b2, a0 - a2) * 180.0 / Math.PI - 90.0;
                else
                    contourangle = Math.Atan2(b0 - b2, a0 - a2) * 180.0 / Math.PI + 90.0;
            }
            else
            {
                a0 = a1;
                b0 = b1;
                if (temp[idOfVector].CurrentContour["G"] == 2)
                    contourangle = Math.Atan2(b1 - b2, a1 - a2) * 180.0 / Math.PI - 90.0;
                else
                    contourangle = Math.Atan2(b1 - b2, a1 - a2) * 180.0 / Math.PI + 90.0;
            }

            double newX = 0;
            double newY = 0;
            AbandonMethods am = new AbandonMethods(FirstAxis, SecondAxis);
            am.GetShiftPoints(a0, b0, contourangle, approachOverlap, firstLine, ref newX, ref newY);
            // The arc is kept as it is. A G1 line to the shifted point is inserted before its
            // start point, and the line ending at that start point becomes G1.
            if (firstLine)
            {
                ContourLine temp2 = new ContourLine(new SortedList<string, double>(), ContourLine.LineType.Default);
                temp2.CurrentContour.Add("G", 1.0);
                temp2.CurrentContour.Add(FirstAxis, newX);
                temp2.CurrentContour.Add(SecondAxis, newY);
                // This G change is made on a shared ContourLine object, so it also appears in the
                // original list; the insertion does not.
                temp[idOfVector - 1].CurrentContour["G"] = 1.0;
                temp.Insert(idOfVector - 1, temp2);
            }
            // The G1 line to the shifted end point is added at the end of the list, so it follows
            // the arc directly only when the arc is the last element.
            if (!firstLine)
            {
                ContourLine temp2 = new ContourLine(new SortedList<string, double>(), ContourLine.LineType.Default);
                temp2.CurrentContour.Add("G", 1.0);
                temp2.CurrentContour.Add(FirstAxis, newX);
                temp2.CurrentContour.Add(SecondAxis, newY);
                temp.Add(temp2);
            }
            return temp;
        }

    }
}
