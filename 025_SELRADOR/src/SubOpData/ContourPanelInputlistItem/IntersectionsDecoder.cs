namespace SELRADOR.SubOpData.ContourPanelInputlistItem
{
    using System;
    using System.Collections.Generic;
    using SELRADOR;
    using SELRADOR.MachinePostProc;
    using SELRADOR.SubOpData.Patterns;

    /// <summary>
    /// Rewrites two consecutive contour blocks in place. The start block gets the computed meeting
    /// point as its end point, and an arc block gets its centre offsets recomputed relative to that
    /// point. The axis and offset word names are fixed at construction.
    /// </summary>
    public class IntersectionsDecoder
    {
        /// <summary>
        /// Different  types of intersect
        /// </summary>
        private enum EIntersectTypes
        {
            LineLine,

            LineCircle,

            CircleLine,

            CircleCircle,

            None
        }

        /// <summary>
        /// Name of the first-axis centre-offset word, derived from the axis name by CircleData. It
        /// is used as a key into CurrentContour throughout, as is SecondInc.
        /// </summary>
        public string FirstInc { get; set; }

        public string SecondInc { get; set; }

        public bool IsFirstAxisDiameter { get; set; }

        private string firstAxis = "";
        private string secondaxis = "";
        private string callerControlName = "";
        private NCCodeRader reader = new NCCodeRader();

        public IntersectionsDecoder(string iFirsAxis, string iSecondAxis, string iCallerControlName)
        {
            firstAxis = iFirsAxis;
            secondaxis = iSecondAxis;
            callerControlName = iCallerControlName;

            var circleData = new CircleData(firstAxis, secondaxis);
            FirstInc = circleData.GetIncrementValue(firstAxis);
            SecondInc = circleData.GetIncrementValue(secondaxis);
        }

        public IntersectionsDecoder()
        {
            
        }

        /// <summary>
        /// get circle to circle intersect
        /// </summary>
        /// <param name="sortedNCWords">current line </param>
        /// <param name="sortedStartNCWords">start point</param>
        /// <param name="sortedStartOldNCWords">old start point</param>
        /// <param name="startPointLine">start point full line</param>
        /// <param name="errorText">pass up to caller</param>
        /// <returns></returns>
        private string GetCircleCircleIntersection(ContourLine sortedNCWords,ContourLine sortedStartNCWords, ContourLine sortedStartOldNCWords, ref string startPointLine, ref string errorText)
        {
            // Circle 1 is the start arc: its centre is the previous end point plus its offset, and
            // its radius is the offset length. Circle 2 is the current arc, whose offset words are
            // read as an absolute centre, with radius R. Example: previous end (0,0), offset
            // (5,0), current centre (13,0) and R 5 give the meeting points (9,-3) and (9,3).
            double xStartVal = 0;
            double yStartVal = 0;
            double nrOfIntersects = 0;
            double intersect1x = 0;
            double intersect1y = 0;
            double intersect2x = 0;
            double intersect2y = 0;
            var circleData = new CircleData(firstAxis, secondaxis);

            // An R-form arc gets its offset from the previous end point, its end point, R and its
            // direction. Either way xStartVal/yStartVal end up as the offset from the previous end
            // point.
            if (sortedStartNCWords.CurrentContour.ContainsKey("R"))
            {//convert the R type center point to X ,Y  in incremental
                var isCircDirCW = circleData.GetCircDirFromGCode(sortedStartNCWords, ref errorText);

                circleData.ConvertCircleCenterPointsFromRType(
                                            isCircDirCW,
                                            sortedStartOldNCWords.CurrentContour[firstAxis], 
                                            sortedStartOldNCWords.CurrentContour[secondaxis],
                                            sortedStartNCWords.CurrentContour[firstAxis],
                                            sortedStartNCWords.CurrentContour[secondaxis],
                                            sortedStartNCWords.CurrentContour["R"], 
                                            ref xStartVal,
                                            ref yStartVal);
            }
            else //just a regular xy value
            {
                xStartVal = sortedStartNCWords.CurrentContour[FirstInc];
                yStartVal = sortedStartNCWords.CurrentContour[SecondInc];
            }

            // These are the current arc's absolute centre. They are read again below because the
            // words are removed before being rewritten.
            var cx0 = sortedNCWords.CurrentContour[FirstInc];
            var cy0 = sortedNCWords.CurrentContour[SecondInc];
            var errortxt = "";

            Get_Circle_Circle_Intersections(
                                    sortedStartOldNCWords.CurrentContour[firstAxis],
                                    sortedStartOldNCWords.CurrentContour[secondaxis],
                                    sortedStartOldNCWords.CurrentContour[firstAxis] + xStartVal,
                                     sortedStartOldNCWords.CurrentContour[secondaxis] + yStartVal,
                                    Math.Sqrt((xStartVal * xStartVal) + (yStartVal * yStartVal)), //radius
                                    cx0, //second point delta
                                    cy0, //second point delta
                                    sortedNCWords.CurrentContour["R"], //radius
                                    ref nrOfIntersects,
                                    ref intersect1x,
                                    ref intersect1y,
                                    ref intersect2x,
                                    ref intersect2y,
                                    ref errortxt);

            // Errors are appended together with both blocks' text, so the caller can show which
            // pair failed.
            if (errortxt != "")
            {
                errorText += errortxt + "\r\n(" + reader.JoinNCWord(sortedStartNCWords) + " and )\r\n( " + reader.JoinNCWord(sortedNCWords) + ")\r\n";
            }

            var cx1old = sortedNCWords.CurrentContour[FirstInc];
            var cy1old = sortedNCWords.CurrentContour[SecondInc];

            // The start arc's R and old end point are dropped. It is rewritten in centre form,
            // ending at the chosen meeting point.
            sortedNCWords.CurrentContour.Remove(FirstInc);
            sortedNCWords.CurrentContour.Remove(SecondInc);
            sortedStartNCWords.CurrentContour.Remove("R");
            sortedStartNCWords.CurrentContour.Remove(firstAxis);
            sortedStartNCWords.CurrentContour.Remove(secondaxis);

            // Q -1 selects the second intersection and any other Q the first. The current arc's
            // offsets become centre minus meeting point, because that point is now where it
            // starts. In the example, Q -1 gives (9,3) and offsets (4,-3).
            if (sortedNCWords.CurrentContour["Q"] == -1)
            {
                sortedStartNCWords.CurrentContour.Add(firstAxis, intersect2x);
                sortedStartNCWords.CurrentContour.Add(secondaxis, intersect2y);
                sortedNCWords.CurrentContour.Add(FirstInc, cx1old - intersect2x);
                sortedNCWords.CurrentContour.Add(SecondInc, cy1old - intersect2y);
            }
            else
            {
                sortedStartNCWords.CurrentContour.Add(firstAxis, intersect1x);
                sortedStartNCWords.CurrentContour.Add(secondaxis, intersect1y);
                sortedNCWords.CurrentContour.Add(FirstInc, cx1old - intersect1x);
                sortedNCWords.CurrentContour.Add(SecondInc, cy1old - intersect1y);
            }

            // The start arc keeps the offset computed above, so an R-form arc leaves here in
            // centre form with the same centre.
            sortedStartNCWords.CurrentContour.Remove(FirstInc);
            sortedStartNCWords.CurrentContour.Add(FirstInc, xStartVal);
            sortedStartNCWords.CurrentContour.Remove(SecondInc);
            sortedStartNCWords.CurrentContour.Add(SecondInc, yStartVal);

            // startPointLine carries the rewritten start block back. The returned string holds the
            // current block.
            startPointLine = reader.JoinNCWord(sortedStartNCWords);

            // Q and R are only decoding inputs, so the joined block carries only the resolved
            // words.
            sortedNCWords.CurrentContour.Remove("Q");
            sortedNCWords.CurrentContour.Remove("R");

            //  return joinNCWord function to convert the SortedList into a string of the entire code file.
            return reader.JoinNCWord(sortedNCWords);
        }

        /// <summary>
        /// get the circle to line intersect
        /// </summary>
        /// <param name="sortedNCWords">current line </param>
        /// <param name="sortedStartNCWords">start point</param>
        /// <param name="sortedStartOldNCWords">old start point</param>
        /// <param name="startPointLine">start point full line</param>
        /// <param name="errText">pass up to caller</param>
        /// <returns></returns>
        private string GetCircleLineIntersection(ContourLine sortedNCWords, ContourLine sortedStartNCWords, ContourLine sortedStartOldNCWords, ref string startPointLine, ref string errText)
        {
            // Here the start block is the arc and the current block is the line (G1 with ,A). The
            // line is defined by its programmed end point and its ,A angle.
            var fakeNumber = Patterns.PatternBase.fakeNumber;
            var circleData = new CircleData(firstAxis, secondaxis);

            double intersectX = 0;
            double intersectY = 0;
            //Get circle x,y center point in xStartVal, yStartVal
            double xStartVal = 0;
            double yStartVal = 0;
            double r;

            var isCircDirCW = circleData.GetCircDirFromGCode(sortedStartNCWords, ref errText);

            // The offset from ConvertCircleCenterPointsFromRType is relative to the previous end
            // point, so that point is added to make the centre absolute.
            if (sortedStartNCWords.CurrentContour.ContainsKey("R"))
            {//convert the R type center point to X ,Y  in incremental
                circleData.ConvertCircleCenterPointsFromRType(
                                                        isCircDirCW,
                                                        sortedStartOldNCWords.CurrentContour[firstAxis],
                                                        sortedStartOldNCWords.CurrentContour[secondaxis],
                                                        sortedStartNCWords.CurrentContour[firstAxis],
                                                        sortedStartNCWords.CurrentContour[secondaxis],
                                                        sortedStartNCWords.CurrentContour["R"],
                                                        ref xStartVal,
                                                        ref yStartVal);
                r = sortedStartNCWords.CurrentContour["R"];

                xStartVal += sortedStartOldNCWords.CurrentContour[firstAxis];
                yStartVal += sortedStartOldNCWords.CurrentContour[secondaxis];
            }
            else
            {
                // Centre form: centre = previous end point + offset, radius = offset length.
                // Example: previous end (10,0) and offset (-10,0) give centre (0,0) and r 10.
                xStartVal = sortedStartNCWords.CurrentContour[FirstInc] + sortedStartOldNCWords.CurrentContour[firstAxis];
                yStartVal = sortedStartNCWords.CurrentContour[SecondInc] + sortedStartOldNCWords.CurrentContour[secondaxis];

                r = Math.Sqrt((sortedStartNCWords.CurrentContour[FirstInc] * sortedStartNCWords.CurrentContour[FirstInc]) + (sortedStartNCWords.CurrentContour[SecondInc] * sortedStartNCWords.CurrentContour[SecondInc])); //radius 
            }

            //Get the circle center point. 
            double x_k = sortedNCWords.CurrentContour[firstAxis];
            double y_k = sortedNCWords.CurrentContour[secondaxis];

            //Get the line point
            double x_v = sortedStartNCWords.CurrentContour[firstAxis];
            double y_v = sortedStartNCWords.CurrentContour[secondaxis];
            //Get the line abgle.
            double alphaValue = sortedNCWords.CurrentContour[",A"];

            // Q selects which of the two meeting points is used; see CalcIntersections.
            var q = sortedNCWords.CurrentContour["Q"];

            // With ,A given, both the slope and the direction come from the angle alone, so the
            // arc end point passed as the second point does not change the result.
            CalcIntersections(
                x_k,
                y_k,
                x_v,
                y_v,
                xStartVal,
                yStartVal,
                r, //radius
                q, //pos or neg - CW or CCW 
                ref intersectX, //Returns the intersect value.
                ref intersectY, //Returns the intersect value.
                alphaValue);

            //Modify NCWords to match intersection point. 
            sortedStartNCWords.CurrentContour.Remove("R");
            // The arc now ends at the meeting point. Its offsets are rewritten relative to the
            // previous end point, which keeps the centre unchanged, and R is dropped so the arc is
            // left in centre form.
            sortedStartNCWords.CurrentContour.Remove(firstAxis);
            sortedStartNCWords.CurrentContour.Add(firstAxis, intersectX);
            sortedStartNCWords.CurrentContour.Remove(secondaxis);
            sortedStartNCWords.CurrentContour.Add(secondaxis, intersectY);

            //Calculate the different between, the start and end point.
            sortedStartNCWords.CurrentContour.Remove(FirstInc);
            sortedStartNCWords.CurrentContour.Add(FirstInc, xStartVal - sortedStartOldNCWords.CurrentContour[firstAxis]);

            sortedStartNCWords.CurrentContour.Remove(SecondInc);
            sortedStartNCWords.CurrentContour.Add(SecondInc, yStartVal - sortedStartOldNCWords.CurrentContour[secondaxis]);

            startPointLine = reader.JoinNCWord(sortedStartNCWords);

            // The line keeps its programmed end point. Q and ,A were only construction inputs.
            sortedNCWords.CurrentContour.Remove("Q");
            sortedNCWords.CurrentContour.Remove(",A");

            //  return joinNCWord function to convert the SortedList into a string of the entire code file.
            return reader.JoinNCWord(sortedNCWords);
        }

        /// <summary>
        /// Gets the line gradient.
        /// </summary>
        /// <param name="xStart">x start</param>
        /// <param name="yStart">y start</param>
        /// <param name="x">x</param>
        /// <param name="y">y</param>
        /// <param name="aVal">a</param>
        /// <returns></returns>
        public double GetLineGradient(double xStart, double yStart, double x, double y, double aVal = 361)
        {
            // 361 means no angle was given, and the slope is then taken from the two points.
            // Vertical lines, whether from the points or at exactly 90/-270 or 270/-90 degrees,
            // get fakeNumber with a sign set by direction in place of an infinite slope. Example:
            // aVal 45 gives about 1, and points (0,0) and (4,2) give 0.5.
            double lineGradient = 0;
            var fakeNumber = Patterns.PatternBase.fakeNumber;

            //first check to see if aVal is not passed up so there is no ,a value
            if (aVal == 361)
            {
                if (x - xStart == 0)
                {
                    if( y - yStart > 0)
                        lineGradient = fakeNumber * -1;
                    else
                        lineGradient = fakeNumber;
                }
                else
                {
                    lineGradient =  (y - yStart) / (x - xStart);
                }
            }
            else if (aVal == 90 || aVal == -270)
            {
                lineGradient = -1 * fakeNumber;
            }
            else if (aVal == 270 || aVal == -90)
            {
                lineGradient = fakeNumber;
            }
            else
            {
                lineGradient = Math.Tan(aVal * (Math.PI / 180));
            }

            return lineGradient;
        }

        /// <summary>
        /// calculate the intersect line to circle
        /// </summary>
        /// <param name="sortedNCWords">current line </param>
        /// <param name="sortedStartNCWords">start point</param>
        /// <param name="sortedStartOldNCWords">old start point</param>
        /// <param name="startPointLine">start point full line</param>
        /// <returns></returns>
        private string GetLineCircleIntersection(ContourLine sortedNCWords, ContourLine sortedStartNCWords, ContourLine sortedStartOldNCWords, ref string startPointLine)
        {
            // The start block is the line from the previous end point to its programmed end point.
            // The current block is the arc, whose offset words are read as its absolute centre,
            // with radius R. Example: line (0,0)→(20,0) with centre (15,0) and R 5 meets the arc
            // at (20,0) for Q 1 and at (10,0) for Q -1.
            var circleData = new CircleData(firstAxis, secondaxis);

            double opX = 0;//these are the results of the calc
            double opY = 0;
            double xOldAxValue = sortedStartOldNCWords.CurrentContour[firstAxis];
            double yOldAxValue = sortedStartOldNCWords.CurrentContour[secondaxis];
            double xVal = sortedStartNCWords.CurrentContour[firstAxis];
            double yVal = sortedStartNCWords.CurrentContour[secondaxis];
            double x_k = sortedNCWords.CurrentContour[FirstInc];
            double y_k = sortedNCWords.CurrentContour[SecondInc];
            double radius = sortedNCWords.CurrentContour["R"];
            double intercectType = sortedNCWords.CurrentContour["Q"];


            CalcIntersections(xOldAxValue, //line start point
                              yOldAxValue,
                              xVal, //line end point
                              yVal,
                              x_k, //circle point
                              y_k,
                              radius,
                              intercectType,
                              ref opX,
                              ref opY,
                              361);


            sortedStartNCWords.CurrentContour.Remove(firstAxis);
            sortedStartNCWords.CurrentContour.Add(firstAxis, opX); //gets the values of the X and Y via ref
            sortedStartNCWords.CurrentContour.Remove(secondaxis);
            sortedStartNCWords.CurrentContour.Add(secondaxis, opY);

            // Joined right after the line's end point is replaced, because only the start block
            // goes into startPointLine.
            startPointLine = reader.JoinNCWord(sortedStartNCWords);

            // The arc's offsets are now measured from the meeting point, where the arc starts. In
            // the example, Q 1 gives (-5,0).
            sortedNCWords.CurrentContour.Remove(FirstInc);
            sortedNCWords.CurrentContour.Add(FirstInc, x_k - opX);

            sortedNCWords.CurrentContour.Remove(SecondInc);
            sortedNCWords.CurrentContour.Add(SecondInc, y_k - opY);

            sortedNCWords.CurrentContour.Remove("Q");
            sortedNCWords.CurrentContour.Remove("R");

            //  return joinNCWord function to convert the SortedList into a string of the entire code file.
            return reader.JoinNCWord(sortedNCWords);
        }

        /// <summary>
        /// Sees the type of intersect to perform
        /// </summary>
        /// <param name="sortedNCWords">values to change</param>
        /// <param name="sortedStartNCWords">starting values</param>
        /// <returns></returns>
        private EIntersectTypes GetIntersectType(ContourLine sortedNCWords, ContourLine sortedStartNCWords)
        {
            // Both blocks must carry a G word. Any value other than 1 counts as an arc. The arc
            // cases need Q on the current block, and LineLine needs the current block to have ,A
            // and both axes.
            var lineCmd1 = sortedNCWords.CurrentContour["G"] == 1;
            var lineCmd2 = sortedStartNCWords.CurrentContour["G"] == 1;

            var intersectType = EIntersectTypes.None;
            if (sortedNCWords.CurrentContour.ContainsKey("Q") && ((!lineCmd1) || (!lineCmd2)))
            {
                // CircleLine means the current block is a line and the start block an arc.
                // LineCircle is the reverse.
                if ((lineCmd1) && (!lineCmd2))
                    intersectType = EIntersectTypes.CircleLine;
                else
                    if ((!lineCmd1) && (lineCmd2))
                    intersectType = EIntersectTypes.LineCircle;
                else
                  if ((!lineCmd1) && (!lineCmd2))
                    intersectType = EIntersectTypes.CircleCircle;
            }
            else
            {
                if ((sortedNCWords.CurrentContour.ContainsKey(",A") && sortedNCWords.CurrentContour.ContainsKey(firstAxis) && sortedNCWords.CurrentContour.ContainsKey(secondaxis)))
                    intersectType = EIntersectTypes.LineLine;
            }

            return intersectType;
        }

        /// <summary>
        /// another calculator for line to line intersect
        /// </summary>
        /// <param name="sortedNCWords"></param>
        /// <param name="sortedStartNCWords"></param>
        /// <param name="sortedStartOldNCWords"></param>
        /// <param name="startPointLine"></param>
        /// <returns></returns>
        private string GetLineLineIntersection(ContourLine sortedNCWords, ContourLine sortedStartNCWords, ContourLine sortedStartOldNCWords, ref string startPointLine)
        {
            // The start block's line is reduced to one point and an angle. It is then intersected
            // with the current line, which passes through its programmed end point at angle ,A.
            // Only the start block's end point changes.
            double xVal = sortedNCWords.CurrentContour[firstAxis];
            double yVal = sortedNCWords.CurrentContour[secondaxis];
            double Alpha = sortedNCWords.CurrentContour[",A"];
            double xStartVal = 0;
            double yStartVal = 0;
            double alphaI = 0;

            //if, else statements take polar coordinates and add the x and y values so they can be calculated,
            //so the values now have x and y values where otherwise they would not.
            if (sortedStartNCWords.CurrentContour.ContainsKey(",A"))
            {
                // The point one unit along ,A from the previous end point lies on the start line,
                // which is all CalcLineLine needs.
                xStartVal = CalcFirstAxisValueWithAngle(sortedStartOldNCWords.CurrentContour[firstAxis], sortedStartNCWords.CurrentContour[",A"]);
                yStartVal = CalcSecondAxisValueWithAngle(sortedStartOldNCWords.CurrentContour[secondaxis], sortedStartNCWords.CurrentContour[",A"]);
                // Read before the ,A word is removed.
                alphaI = sortedStartNCWords.CurrentContour[",A"];
                sortedStartNCWords.CurrentContour.Remove(",A");
            }
            else if (sortedStartNCWords.CurrentContour.ContainsKey(firstAxis) && sortedStartNCWords.CurrentContour.ContainsKey(secondaxis))
            {
                // The line runs from the previous end point to this one. Its angle comes from the
                // slope, within -90..90, which describes the same line as the opposite direction.
                xStartVal = sortedStartNCWords.CurrentContour[firstAxis];
                yStartVal = sortedStartNCWords.CurrentContour[secondaxis];

                alphaI = CalcAngleWithAxisValues(sortedStartNCWords.CurrentContour[firstAxis], sortedStartNCWords.CurrentContour[secondaxis], sortedStartOldNCWords.CurrentContour[firstAxis], sortedStartOldNCWords.CurrentContour[secondaxis]);
            }
            else if (sortedStartNCWords.CurrentContour.ContainsKey(firstAxis))
            {
                // Only one axis is programmed, so the other coordinate stays at its previous value
                // and the line is parallel to that axis.
                xStartVal = sortedStartNCWords.CurrentContour[firstAxis];
                yStartVal = sortedStartOldNCWords.CurrentContour[secondaxis];
                if (sortedStartNCWords.CurrentContour[firstAxis] > sortedStartOldNCWords.CurrentContour[firstAxis])
                    alphaI = 0;
                else
                    alphaI = 180;
            }
            else if (sortedStartNCWords.CurrentContour.ContainsKey(secondaxis))
            {
                xStartVal = sortedStartOldNCWords.CurrentContour[firstAxis];
                yStartVal = sortedStartNCWords.CurrentContour[secondaxis];
                if (sortedStartNCWords.CurrentContour[secondaxis] > sortedStartOldNCWords.CurrentContour[secondaxis])
                    alphaI = 90;
                else
                    alphaI = 270;
            }

            //counts the direction vectors for the 2 lines (line being the unknown point from 
            //startVAL to the xVal and yVal values)
            List<MyVector> lLine = CalcLineLine(xVal, yVal, Alpha, xStartVal, yStartVal, alphaI);

            //adds the point found from the calculation to the variables
            double xVal2 = lLine[2].x;
            double yVal2 = lLine[2].y;

            // Index 2 holds the meeting point; 0 and 1 are the two input points. It is already
            // rounded to 3 decimals.
            sortedStartNCWords.CurrentContour.Remove(firstAxis);
            sortedStartNCWords.CurrentContour.Add(firstAxis, xVal2);

            sortedStartNCWords.CurrentContour.Remove(secondaxis);
            sortedStartNCWords.CurrentContour.Add(secondaxis, yVal2);

            // The current block's ,A is removed afterwards by DecodeThisThreeLines.
            startPointLine = reader.JoinNCWord(sortedStartNCWords);

            //  return joinNCWord function to convert the SortedList into a string of the entire code file.
            return reader.JoinNCWord(sortedNCWords);
        }

        /// <summary>
        /// Calculates the angle with two axis values. 
        /// </summary>
        /// <param name="xStartVal">X start value.</param>
        /// <param name="yStartVal">Y start value.</param>
        /// <param name="xOldVal">X old value.</param>
        /// <param name="yOldVal">Y old value.</param>
        /// <returns></returns>
        public double CalcAngleWithAxisValues(double xStartVal, double yStartVal, double xOldVal, double yOldVal)
        {
            // Result in degrees, always within -90..90 because Math.Atan is used. Example: (0,0)
            // to (-2,-2) gives 45, the same as (2,2).
            return Math.Atan((yStartVal - yOldVal) / (xStartVal - xOldVal)) * 180 / Math.PI;
        }

        /// <summary>
        /// Calculate the second axis alue with given angle
        /// </summary>
        /// <param name="yOldVal">start point val</param>
        /// <param name="aVal">angle given</param>
        /// <returns>value</returns>
        private double CalcSecondAxisValueWithAngle(double yOldVal, double aVal)
        {
            // Point one unit from yOldVal along aVal in degrees. It pairs with the first-axis
            // value from the same angle.
            ConvertToGrad(ref aVal);
            return yOldVal + Math.Sin(aVal);
        }

        /// <summary>
        /// clcualte the first axis value with angle given
        /// </summary>
        /// <param name="xOldVal">start value </param>
        /// <param name="aVal">angle given</param>
        /// <returns></returns>
        private double CalcFirstAxisValueWithAngle(double xOldVal, double aVal)
        {
            // Example: xOldVal 10 and aVal 60 give 10.5.
            ConvertToGrad(ref aVal);
            return xOldVal + Math.Cos(aVal);
        }

        /// <summary>
        /// convert deg to grad (pi)
        /// </summary>
        /// <param name="angle">angle</param>
        public void ConvertToGrad(ref double angle)
        {
            // Degrees to radians in place: 180 becomes π.
            angle = angle * (Math.PI / 180);
        }



        /// <summary>
        /// Decodes three subOp lines that intertsect ie up to 3 lines used to define the contour
        /// </summary>
        /// <param name="ncWordList">current line working on </param>
        /// <param name="ncWordListstart">the start mid line</param>
        /// <param name="ncWordListPrevious">the start point line</param>
        /// <param name="currentStartLine">the current start line based on any matching make up of previous lines</param>
        /// <param name="decodedLine">the decoded line to output</param>
        /// <param name="errorText">if any error pass back up to caller</param>
        /// <returns>it it is decoded</returns>
        public bool DecodeThreeLines(ContourLine ncWordList, ContourLine ncWordListstart, ContourLine ncWordListPrevious, ref string currentStartLine, ref string decodedLine, ref string errorText)
        {
            // Only the current block decides whether decoding applies, and all three blocks must
            // be non-null and non-empty. Any exception is reported under callerControlName with
            // code 600 and yields false. Blocks already edited in place stay edited.
            bool sortedC = false;

            try
            {//sort parameters first
                if (ncWordList != null && ncWordListstart != null && ncWordListPrevious != null
                                     && ncWordList.CurrentContour.Count > 0
                                     && ncWordListstart.CurrentContour.Count > 0
                                     && ncWordListPrevious.CurrentContour.Count > 0)
                {
                    if (CheckForIntersection(ncWordList))
                    {
                        sortedC = DecodeThisThreeLines(ncWordList, ncWordListstart, ncWordListPrevious, ref currentStartLine, ref errorText);
                    }
                }
            }
            catch (Exception)
            {
                myMessage.SetMessage(callerControlName, "IntersectionsDecoder error", 600);
            }

            return sortedC;
        }

        /// <summary>
        /// This method processes the intersection for two blocks created by the lead in and lead out. Returns the current edited NC code
        /// </summary>
        /// <param name="sortedNCWords"></param>
        /// <param name="sortedStartNCWords"></param>
        /// <param name="sortedStartOldNCWords"></param>
        /// <param name="startPointLine"></param>
        public bool DecodeThisThreeLines(ContourLine sortedNCWords, ContourLine sortedStartNCWords, ContourLine sortedStartOldNCWords, ref string startPointLine, ref string errorText)
        {
            //Making a bool true or false if a intersection is made.
            bool sortedC = true;

            // if there is a intersection cross the intesContLine and a lead in/out cross, replace the value X and Y with a new intersection value.
            EIntersectTypes intersectType = GetIntersectType(sortedNCWords,sortedStartNCWords);

            // The string each helper returns is not used. The start block comes back through
            // startPointLine, and the current block is changed in place.
            switch (intersectType)
            {
                case EIntersectTypes.LineLine:
                    GetLineLineIntersection(sortedNCWords, sortedStartNCWords, sortedStartOldNCWords, ref startPointLine);
                    //Because of using the intersection function for contour in NCTAPI, a possible unwanted had to be added to the CAD block. Clean program for memory source.
                    sortedNCWords.CurrentContour.Remove(",A");
                    break;

                case EIntersectTypes.LineCircle:
                    GetLineCircleIntersection(sortedNCWords, sortedStartNCWords, sortedStartOldNCWords, ref startPointLine);
                    break;

                case EIntersectTypes.CircleLine:
                    GetCircleLineIntersection(sortedNCWords, sortedStartNCWords, sortedStartOldNCWords, ref startPointLine, ref errorText);
                    break;

                case EIntersectTypes.CircleCircle:
                    GetCircleCircleIntersection(sortedNCWords, sortedStartNCWords, sortedStartOldNCWords, ref startPointLine, ref errorText);
                    break;

                default:
                    sortedC = false;
                    break;
            }

            return sortedC;
        }

        /// <summary>
        /// set the fields to pass back
        /// </summary>
        /// <param name="ncLine">current line</param>
        /// <returns></returns>
        private bool CheckForIntersection(ContourLine ncLine)
        {
            // G1 needs both axes and ,A. G2/G3 need both axes, both offset words, Q and R.
            // Anything else, including a block without G, is not decoded.
            bool contour = false;

            if (ncLine.CurrentContour.ContainsKey("G"))
            {//line intersection
                if (ncLine.CurrentContour["G"] == 1 && ncLine.CurrentContour.ContainsKey(firstAxis) && ncLine.CurrentContour.ContainsKey(secondaxis) && ncLine.CurrentContour.ContainsKey(",A"))
                    contour = true;
                //circle circle intersection
                else if (ncLine.CurrentContour["G"] == 2 || ncLine.CurrentContour["G"] == 3)
                {
                    if (ncLine.CurrentContour.ContainsKey(firstAxis) && ncLine.CurrentContour.ContainsKey(secondaxis) && ncLine.CurrentContour.ContainsKey(FirstInc) && ncLine.CurrentContour.ContainsKey(SecondInc) && ncLine.CurrentContour.ContainsKey("Q") && ncLine.CurrentContour.ContainsKey("R"))
                        contour = true;
                }
            }

            return contour;
        }

        /// <summary>
        /// Gets the circle circle intersections.
        /// </summary>
        /// <remarks>For InterSections coded in NCTAPI</remarks>
        /// <param name="x_K">The x_ k.</param>
        /// <param name="y_K">The y_ k.</param>
        /// <param name="cx_0">The cx_0.</param>
        /// <param name="cy_0">The cy_0.</param>
        /// <param name="r_0">The r_0.</param>
        /// <param name="cx_1">The cx_1.</param>
        /// <param name="cy_1">The cy_1.</param>
        /// <param name="r_1">The r_1.</param>
        /// <param name="nrOfIntersects">The nr of intersects.</param>
        /// <param name="intersection1_x">The intersection1_x.</param>
        /// <param name="intersection1_y">The intersection1_y.</param>
        /// <param name="intersection2_x">The intersection2_x.</param>
        /// <param name="intersection2_y">The intersection2_y.</param>
        /// <param name="errorText">The error text.</param>
        public void GetCircleCircleIntersections(double x_K, double y_K, double cx_0, double cy_0, double r_0, double cx_1, double cy_1, double r_1, ref double nrOfIntersects, ref double intersection1_x, ref double intersection1_y, ref double intersection2_x, ref double intersection2_y, ref string errorText)
        {
            Get_Circle_Circle_Intersections(x_K, y_K, cx_0, cy_0, r_0, cx_1, cy_1, r_1, ref nrOfIntersects, ref intersection1_x, ref intersection1_y, ref intersection2_x, ref intersection2_y, ref errorText);
        }

        /// <summary>
        /// Gets the line line intersection.
        /// </summary>
        /// <param name="xVal">The x value.</param>
        /// <param name="yVal">The y value.</param>
        /// <param name="aVal2">The a value2.</param>
        /// <param name="xStartVal">The x start value.</param>
        /// <param name="yStartVal">The y start value.</param>
        /// <param name="aVal">A value.</param>
        /// <returns></returns>
        public List<MyVector> GetLineLineIntersection(double xVal, double yVal, double aVal2, double xStartVal, double yStartVal, double aVal)
        {
            // Result list: [0] start point, [1] end point, [2] meeting point.
            var plInt = CalcLineLine(xVal, yVal, aVal2, xStartVal, yStartVal, aVal);
            return plInt;
        }

        /// <summary>
        /// line to line intersect
        /// </summary>
        /// <param name="xVal">end point</param>
        /// <param name="yVal"></param>
        /// <param name="aVal2"></param>
        /// <param name="xStartVal">start</param>
        /// <param name="yStartVal"></param>
        /// <param name="aVal"></param>
        /// <returns></returns>
        private List<MyVector> CalcLineLine(double xVal, double yVal, double aVal2, double xStartVal, double yStartVal, double aVal)
        {
            // aVal belongs to the start point and aVal2 to the end point, both in degrees.
            double x1 = xStartVal;
            double y1 = yStartVal;
            double x2 = xVal;
            double y2 = yVal;
            double a1 = aVal;
            double a2 = aVal2;

            var firstVec = new MyVector(x1, y1);
            var lastVec = new MyVector(x2, y2);

            return Getpoint(firstVec, lastVec, a1, a2);
        }

        /// <summary>
        /// get nnew point from the calculations
        /// </summary>
        /// <param name="firstPoint">first point</param>
        /// <param name="secondPoint">final point</param>
        /// <param name="alpha">alpha1</param>
        /// <param name="alpha2">alpha2</param>
        /// <returns></returns>
        private static List<MyVector> Getpoint(MyVector firstPoint, MyVector secondPoint, double alpha, double alpha2)
        {
            // Solves y − y1 = k1(x − x1) and y − y2 = k2(x − x2): x = (k1·x1 − y1 − k2·x2 + y2) /
            // (k1 − k2), then y = k1(x − x1) + y1. Example: points (0,0) and (10,5) with slopes 0
            // and 1 give (5,0).
            var output = new List<MyVector>
            {
                firstPoint,
                secondPoint
            };

            double yVal;
            double xVal;

            double k1 = Math.Tan(alpha * (Math.PI / 180));
            double k2 = Math.Tan(alpha2 * (Math.PI / 180));

            k1 = CheckIfOverValue(k1);
            k2 = CheckIfOverValue(k2);

            if ((k1 + (k2 * -1)) != 0)
            {
                xVal = ((firstPoint.x * k1 + (firstPoint.y * -1) + ((secondPoint.x * k2) * -1) + (secondPoint.y * -1 * -1))
                    /
                        (k1 + (k2 * -1)));

                yVal = ((firstPoint.x * k1 + (firstPoint.y * -1) - (xVal * k1)) / -1);

                output.Add(new MyVector(Math.Round(xVal, 3), Math.Round(yVal, 3)));
            }
            else
            {
                xVal = ((firstPoint.x * k1 + (firstPoint.y * -1) - ((secondPoint.x * k2) * -1) - (secondPoint.y * -1 * -1))
                    /
                        (k1 - (k2 * -1)));

                yVal = ((firstPoint.x * k1 + (firstPoint.y * -1) + xVal) / -1);
                output.Add(new MyVector(Math.Round(xVal, 3), Math.Round(yVal, 3)));
            }

            return output;
        }

        /// <summary>
        /// flip to infinity if over
        /// </summary>
        /// <param name="val">value to flip</param>
        /// <returns></returns>
        private static double CheckIfOverValue(double val)
        {
            var fakeNumber = Patterns.PatternBase.fakeNumber;
            if (val >= 0)
            {
                if (val > fakeNumber * -100)
                    val = fakeNumber * -100;
            }
            else
            {
                if (val < fakeNumber * 100)
                    val = fakeNumber * 100;
            }

            return val;
        }

        /// <summary>
        /// Calc the intersections.
        /// </summary>
        /// <param name="x_K">The x_ k.</param>
        /// <param name="y_K">The y_ k.</param>
        /// <param name="x_V">The x_ v.</param>
        /// <param name="y_V">The y_ v.</param>
        /// <param name="x_O">The x_ o.</param>
        /// <param name="y_O">The y_ o.</param>
        /// <param name="r">The r.</param>
        /// <param name="q">The q.</param>
        /// <param name="xIntersect">The x intersect.</param>
        /// <param name="yIntersect">The y intersect.</param>
        /// <param name="aVal">A value.</param>
        /// <returns></returns>
        public double CalcIntersections(double x_K, double y_K, double x_V, double y_V, double x_O, double y_O, double r, double q, ref double xIntersect, ref double yIntersect, double aVal = 361)
        {
            // Substitutes the line y = dy(x − x_K) + y_K into the circle (x − x_O)² + (y − y_O)² =
            // r². t1, t4 and t6 are the coefficients of the resulting quadratic in x. Example: the
            // line through (0,0) with dy 0 and the circle (15,0) r 5 give t1 1, t4 −30 and t6 200.
            double dy = 0;

            // First we create a SortedList to put in data for axis vector, vector to get vector for line. 
            SortedList<string, double> lineVector = GetLineVector(x_K, y_K, x_V, y_V, aVal, ref dy);

            // Now the speration in different parts. dy is the gradient of the line.
            double t1 = 1 + (dy * dy);
            double t4 = (2 * (dy) * y_K) - (2 * (dy) * (dy) * (x_K)) - (2 * x_O) - (2 * y_O * (dy));
            double t6 = (x_O * x_O) + ((dy * dy) * x_K * x_K) - (2 * dy * y_K * x_K) + (y_K * y_K) + (2 * y_O * (dy) * x_K) - (2 * y_O * y_K) + (y_O * y_O) - (r * r);

            // This is the discriminant t4² − 4·t1·t6. In the example it is 900 − 800 = 100, giving
            // x 20 and 10.
            double radius = t4 * t4 - 4 * t1 * t6;

            // The tests below use the rounded value. When it is negative, xIntersect and
            // yIntersect are left unchanged and the negative value is returned.
            radius = reader.Rounder(radius);

            // if the radius if negative, no intersect
            if (radius < 0)
            {
                //No result as no intersect was detected. Return the negative value. 
                return radius;
            }

            // if radius =0 then 1 intersect
            else if (radius == 0)
            {
                // Tangent line: the double root is −t4/(2·t1), and y comes from the line.
                var x_int = ((-t4) / (2 * t1));
                var y_int = ((dy) * (x_int - x_K)) + y_K;
                xIntersect = x_int;
                yIntersect = y_int;
            }
            else
            {
                //get the line results
                var x_int1 = (-t4 + Math.Sqrt(radius)) / (2 * t1);
                var x_int2 = (-t4 - Math.Sqrt(radius)) / (2 * t1);

                var y_int1 = (dy) * (x_int1 - x_K) + y_K;
                var y_int2 = (dy) * (x_int2 - x_K) + y_K;
                // x_int1 ≥ x_int2 since t1 > 0. The test checks whether going from point 1 to
                // point 2 follows the line direction. Either way, Q 1 takes the point further
                // along the line and Q −1 the nearer one, and Q 0 sets nothing.
                if (CompareDirection(lineVector, x_int1, y_int1, x_int2, y_int2) == 1)
                {
                    if (q > 0)
                    {
                        xIntersect = x_int2;
                        yIntersect = y_int2;
                    }
                    else
                        if (q < 0)
                    {
                        xIntersect = x_int1;
                        yIntersect = y_int1;
                    }
                }
                else
                {
                    if (q == 1)
                    {
                        xIntersect = x_int1;
                        yIntersect = y_int1;
                    }
                    else
                        if (q == -1)
                    {
                        xIntersect = x_int2;
                        yIntersect = y_int2;
                    }
                }
            }

            return radius;
        }


        private void GetCircleCircleIntersects()
        {
        }

        /// <summary>
        /// get the intersections circles and passing back up the coordinates of these
        /// </summary>
        /// <param name="x_K"></param>
        /// <param name="y_K"></param>
        /// <param name="cx_0"></param>
        /// <param name="cy_0"></param>
        /// <param name="r_0"></param>
        /// <param name="cx_1"></param>
        /// <param name="cy_1"></param>
        /// <param name="r_1"></param>
        /// <param name="nrOfIntersects"></param>
        /// <param name="intersection1_x"></param>
        /// <param name="intersection1_y"></param>
        /// <param name="intersection2_x"></param>
        /// <param name="intersection2_y"></param>
        /// <param name="errorText"></param>
        /// <returns></returns>
        private double Get_Circle_Circle_Intersections(double x_K, double y_K, double cx_0, double cy_0, double r_0, double cx_1, double cy_1, double r_1, ref double nrOfIntersects, ref double intersection1_x, ref double intersection1_y, ref double intersection2_x, ref double intersection2_y, ref string errorText)
        {
            // All inputs are rounded first so the exact equality tests for touching circles can
            // match. nrOfIntersects is 0 for none, 1 for touching, 2 for crossing and 3 for the
            // same circle.
            x_K = reader.Rounder(x_K);
            y_K = reader.Rounder(y_K);
            cx_0 = reader.Rounder(cx_0);
            cy_0 = reader.Rounder(cy_0);
            r_0 = reader.Rounder(r_0);
            cx_1 = reader.Rounder(cx_1);
            cy_1 = reader.Rounder(cy_1);
            r_1 = reader.Rounder(r_1);

            double distance = Math.Sqrt(((cx_0 - cx_1) * (cx_0 - cx_1)) + ((cy_0 - cy_1) * (cy_0 - cy_1)));

            // The containment and separation tests run before the tangency tests. Equal circles
            // with the same centre fail all of them and reach the same-circle case.
            if (distance < Math.Abs(r_0 - r_1) && r_0 != r_1)
            {
                //A circle is inside another 
                errorText += "(A circle is inside another)\r\n";
                nrOfIntersects = 0;
            }
            else if (distance > r_0 + r_1)
            {
                //not connected circles
                errorText += "(Not connected circles!)\r\n";
                nrOfIntersects = 0;
            }
            else if ((distance == Math.Abs(r_0 - r_1)) && r_0 != r_1)
            {
                //one intersection insdie other
                intersection1_x = cx_0 + ((r_0 * (cx_1 - cx_0)) / distance);
                intersection1_y = cy_0 + ((r_0 * (cy_1 - cy_0)) / distance);

                // The touching point lies on the centre line at distance r_0 from centre 0, and
                // both outputs get it.
                intersection2_x = intersection1_x;
                intersection2_y = intersection1_y;

                nrOfIntersects = 1;
            }
            else if ((distance == r_0 + r_1))
            {
                //one intersection, circles touch from outside
                intersection1_x = cx_0 + (r_0 * (cx_1 - cx_0)) / distance;
                intersection1_y = cy_0 + (r_0 * (cy_1 - cy_0)) / distance;

                intersection2_x = intersection1_x;
                intersection2_y = intersection1_y;

                nrOfIntersects = 1;
            }
            else if (distance == 0 && r_0 == r_1)
            {
                errorText += "(Same circle twice!)\r\n";
                nrOfIntersects = 3;
            }
            else
            {
                // a is the distance from centre 0 to the chord midpoint (x3, y3), and qt is half
                // the chord, so the points sit ±qt perpendicular to the centre line. Example:
                // centres (5,0) and (13,0) with radii 5 give d 8, a 4, qt 3 and points (9,−3) and
                // (9,3).
                double a = (((r_0 * r_0) - (r_1 * r_1)) + (distance * distance)) / (2 * distance);
                double qt = Math.Sqrt(Math.Max(0, (r_0 * r_0) - (a * a)));

                double x3 = cx_0 + (a * (cx_1 - cx_0)) / distance;
                double y3 = cy_0 + (a * (cy_1 - cy_0)) / distance;

                intersection1_x = x3 + (qt * (cy_1 - cy_0)) / distance;
                intersection1_y = y3 - (qt * (cx_1 - cx_0)) / distance;

                intersection2_x = x3 - (qt * (cy_1 - cy_0)) / distance;
                intersection2_y = y3 + (qt * (cx_1 - cx_0)) / distance;

                nrOfIntersects = qt > 0 ? 2 : 1;
            }

            return 0;
        }

        /// <summary>
        /// get the line vector
        /// </summary>
        /// <param name="xStart">start x point</param>
        /// <param name="yStart">start y point</param>
        /// <param name="xEnd">end x point</param>
        /// <param name="yEnd">end y point</param>
        /// <param name="aVal">angle given</param>
        /// <param name="gradient">pass back up the gradient </param>
        /// <returns></returns>
        private SortedList<string, double> GetLineVector(double xStart, double yStart, double xEnd, double yEnd, double aVal, ref double gradient)
        {
            // With an angle, the direction is (cos, sin) of aVal. Without one (361), it is end
            // minus start. The gradient comes from GetLineGradient with the same arguments.
            var retVal = new SortedList<string, double>();

            bool missingAlpha = aVal == 361;

            var vecX = aVal == 361 ? xEnd - xStart : reader.Rounder(Math.Cos(aVal / 180 * (Math.PI)));
            var vecY = missingAlpha ? yEnd - yStart : reader.Rounder(Math.Sin(aVal / 180 * (Math.PI)));

            retVal[firstAxis] = vecX; // This is dx, or direction vector x
            retVal[secondaxis] = vecY; // This is dy, or direction vector y

            gradient = reader.Rounder(GetLineGradient(xStart, yStart, xEnd, yEnd, aVal));
            return retVal;
        }

        /// <summary>
        /// COmpare the current direction
        /// </summary>
        /// <param name="lineVector">current line vector</param>
        /// <param name="x1">start x</param>
        /// <param name="y1">start y</param>
        /// <param name="x2">end x</param>
        /// <param name="y2">end y</param>
        /// <returns></returns>
        private int CompareDirection(SortedList<string, double> lineVector, double x1, double y1, double x2, double y2)
        {
            // Returns 1 only when both axis signs of point 2 − point 1 match the line vector; a
            // zero component matches only zero.
            var result = new SortedList<string, double>
            {
                [firstAxis] = reader.Rounder(x2 - x1),
                [secondaxis] = reader.Rounder(y2 - y1)
            };

            if ((Math.Sign(lineVector[firstAxis]) == Math.Sign(result[firstAxis])) && (Math.Sign(lineVector[secondaxis]) == Math.Sign(result[secondaxis])))
                return 1;
            
                return -1;
        }
    }
}
