/*
 * Adds lead-in (approach) and lead-out (abandon) moves to a contour held as a list of ContourLine
 * entries, each a SortedList mapping an NC address or axis name to a value.
 * GenerateApproachAbandonOnLine starts from a straight segment and GenerateApproachAbandonOnArc
 * from an arc. Both get correction and arc-direction codes from AbandonMethods, compute points
 * with GetApproachAbandonPoints or its tangential variant, fill ContourLines through an
 * AbandonConstructor and splice them into the list. An open contour gets only approach lines or
 * only abandon lines, as approachID selects. A closed contour is rotated to begin with the lead-in
 * and end with the lead-out, and can be repeated in laser mode.
 */
using myParams = SELRADOR.MachinePostProc.myParams;

namespace SELRADOR.SubOpData.ContourPanelInputlistItem
{
    /// <summary>
    /// Its only state is the axis source; every method works on locals and on the list passed to
    /// it.
    /// </summary>
    public class GenerateApproachAbandon
    {
        /// <summary>
        /// Supplies the axis names that serve as keys for every coordinate read from or written to
        /// a CurrentContour.
        /// </summary>
        private SELRADOR.MachinePostProc.AxesSpindles Axs;
        #region "Constructors"
        /// <summary>
        /// Reads of CurrentContour[FirstAxis] elsewhere throw KeyNotFoundException when a line has
        /// no entry under this name, so every line the methods read must carry both axis keys.
        /// </summary>
        public string FirstAxis { get { return Axs.FirstAxis; } }
        public string SecondAxis { get { return Axs.SecondAxis; } }
        /// <summary>
        /// The AxesSpindles reference is stored as given and read each time FirstAxis or SecondAxis
        /// is used.
        /// </summary>
        public GenerateApproachAbandon(SELRADOR.MachinePostProc.AxesSpindles iAxs)
        {
            Axs = iAxs;
        }
        #endregion

        /// <summary>
        /// Generates approach and abandon on line.
        /// </summary>
        /// <param name="convertedPocketNCCodeList">The converted pocket n c code list.</param>
        /// <param name="idOfVector">The id of vector.</param>
        /// <param name="g41g42Temp">The g41g42 temp.</param>
        /// <param name="diamVal">The diam val.</param>
        /// <param name="approachVal">The approach val.</param>
        /// <param name="approachID">The approach id.</param>
        /// <param name="side">The side.</param>
        /// <param name="isOpen">if set to <c>true</c> [is open].</param>
        /// <param name="approachOverlap">The approach overlap.</param>
        /// <param name="nrOfPasses">The nr of passes.</param>
        /// <param name="approachDirection">The approach direction.</param>
        /// <param name="abandonIsG0">if set to <c>true</c> [abandon is g0].</param>
        /// <returns></returns>
        public System.Collections.Generic.List<ContourLine> GenerateApproachAbandonOnLine(System.Collections.Generic.List<ContourLine> convertedPocketNCCodeList, int idOfVector, string g41g42Temp, double diamVal, double approachVal, int approachID, int side, bool isOpen, double approachOverlap, double nrOfPasses, string approachDirection, bool abandonIsG0, int correctionNumber)
        {
            if (isOpen && approachDirection != null && idOfVector == 2 && convertedPocketNCCodeList.Count > 3)
            {
                idOfVector--;
            }

            // ********************************** Hämta värden som ska användas och fyll variabler

            double g2g3 = 2;
            // GetG41G42Val may set this flag by ref; when it does, the correction code is forced
            // to 40 on the next line, whatever value the call returned.
            bool compArcIsG40 = false;
            int g41g42Val = 0;
            AbandonMethods am = new AbandonMethods(FirstAxis, SecondAxis);
            g41g42Val = am.GetG41G42Val(side, g41g42Temp, ref compArcIsG40);
            if (compArcIsG40) { g41g42Val = 40; }
            // g2g3 starts at 2 and is passed by ref, so the arc code for the lead arcs stays 2
            // unless the call changes it.
            am.GetG2G3ForApproachAbandon(g41g42Temp, side, ref g2g3);
            // approachVal is passed by ref, so the call may replace it using diamVal; every point
            // and radius below uses the value as it stands after this call.
            am.GetMinimumApproachVal(diamVal, ref approachVal);

            // The segment runs from the line before idOfVector (event) to the line at idOfVector
            // (vicinity), so idOfVector must be at least 1 and below Count or the indexer throws.
            double eventFirstAxis = convertedPocketNCCodeList[idOfVector - 1].CurrentContour[FirstAxis];
            double eventSecondAxis = convertedPocketNCCodeList[idOfVector - 1].CurrentContour[SecondAxis];
            double vicinityFirstAxis = convertedPocketNCCodeList[idOfVector].CurrentContour[FirstAxis];
            double vicinitySecondAxis = convertedPocketNCCodeList[idOfVector].CurrentContour[SecondAxis];
            // Midpoint of the segment: event (0,0) and vicinity (10,0) give (5,0).
            double midFirstAxis = (vicinityFirstAxis + eventFirstAxis) / 2;
            double midSecondAxis = (vicinitySecondAxis + eventSecondAxis) / 2;
            // Direction of the segment in degrees from event to vicinity, in the range -180 to
            // 180: (0,0) to (10,0) gives 0, (0,0) to (0,10) gives 90, (0,0) to (-10,0) gives 180.
            double alpha = System.Math.Atan2(vicinitySecondAxis - eventSecondAxis, vicinityFirstAxis - eventFirstAxis) * 180 / System.Math.PI;
            double approachFirstAxis = 0;
            double approachSecondAxis = 0;
            double beforeApproachFirstAxis = 0;
            double beforeApproachSecondAxis = 0;
            double abandonFirstAxis = 0;
            double abandonSecondAxis = 0;
            double afterAbandonFirstAxis = 0;
            double afterAbandonSecondAxis = 0;

            //for the tangential lead-in
            string beforeApproachFirstAxisStr = "";
            string beforeApproachSecondAxisStr = "";
            string afterAbandonFirstAxisStr = "";
            string afterAbandonSecondAxisStr = "";

            //Create contour-lines
            ContourLine midPointLine = new ContourLine(new System.Collections.Generic.SortedList<string, double>(), ContourLine.LineType.MidPoint);
            ContourLine approachLine = new ContourLine(new System.Collections.Generic.SortedList<string, double>(), ContourLine.LineType.Approach);
            ContourLine abandonLine = new ContourLine(new System.Collections.Generic.SortedList<string, double>(), ContourLine.LineType.Abandon);
            ContourLine beforeApproachLine = new ContourLine(new System.Collections.Generic.SortedList<string, double>(), ContourLine.LineType.BeforeApproach, "");
            // Receive the text built by GetApproachAbandonTangentLines, which is then copied into
            // additionalText.
            string additionalLineApproach = "";
            string additionalLineAbondon = "";
            ContourLine afterAbandonLine = new ContourLine(new System.Collections.Generic.SortedList<string, double>(), ContourLine.LineType.AfterAbandon);
            ContourLine midPointEndLine = new ContourLine(new System.Collections.Generic.SortedList<string, double>(), ContourLine.LineType.MidPointEnd);

            if (isOpen)
            {
                // A null direction is treated as "Arc"; on an open contour any value other than
                // null, "Arc" or "Tangential" leaves the list unchanged.
                if (approachDirection == null || approachDirection == "Arc")
                {
                    // The event point is the approach centre and the vicinity point the abandon
                    // centre, both with the segment angle and geom -1; for an approach the lead-in
                    // ends on the segment start, for an abandon the lead-out starts from its end.
                    GetApproachAbandonPoints(g41g42Temp, eventFirstAxis, eventSecondAxis, vicinityFirstAxis, vicinitySecondAxis, side, -1, alpha, alpha, approachVal, diamVal, ref approachFirstAxis, ref approachSecondAxis, ref beforeApproachFirstAxis, ref beforeApproachSecondAxis, ref abandonFirstAxis, ref abandonSecondAxis, ref afterAbandonFirstAxis, ref afterAbandonSecondAxis);
                    AbandonConstructor ac = new AbandonConstructor(g2g3, FirstAxis, SecondAxis, eventFirstAxis, eventSecondAxis, approachVal, g41g42Val, approachFirstAxis, approachSecondAxis, abandonFirstAxis, abandonSecondAxis, beforeApproachFirstAxis, beforeApproachSecondAxis, afterAbandonFirstAxis, afterAbandonSecondAxis, abandonIsG0);
                    GetApproachAbandonLines(ac, ref midPointLine, ref approachLine, ref abandonLine, ref beforeApproachLine, ref afterAbandonLine);
                    //Add a last point to the arc with the Arc-Type
                    midPointEndLine.CurrentContour.Add("G", 1);
                    midPointEndLine.CurrentContour.Add(FirstAxis, midPointLine.CurrentContour[FirstAxis]);
                    midPointEndLine.CurrentContour.Add(SecondAxis, midPointLine.CurrentContour[SecondAxis]);

                    // approachID 1 adds only the lead-in lines; any other value adds only the
                    // lead-out lines.
                    if (approachID == 1)
                    {
                        // The lines go in just before the line at idOfVector - 1, so the lead-in
                        // ends at the event point before the segment is cut.
                        InsertApproachLines(idOfVector, midPointLine, approachLine, beforeApproachLine, ref convertedPocketNCCodeList);
                    }
                    else
                    {
                        // InsertAbandonLines does not read the index; it puts the abandon and
                        // after-abandon lines at the end of the list.
                        InsertAbandonLines(idOfVector, abandonLine, afterAbandonLine, ref convertedPocketNCCodeList);
                    }
                }

                else if (approachDirection != null && approachDirection == "Tangential")
                {
                    // The tangential variant places the approach and abandon points on the contour
                    // points themselves and offsets the outer points sideways by diamVal, also
                    // producing NC expression strings for them.
                    GetApproachAbandonTangentialPoints(g41g42Temp, eventFirstAxis, eventSecondAxis, vicinityFirstAxis, vicinitySecondAxis, side, -1, alpha, alpha, approachVal, diamVal, ref approachFirstAxis, ref approachSecondAxis, ref beforeApproachFirstAxis, ref beforeApproachSecondAxis, ref abandonFirstAxis, ref abandonSecondAxis, ref afterAbandonFirstAxis, ref afterAbandonSecondAxis, correctionNumber, ref beforeApproachFirstAxisStr, ref beforeApproachSecondAxisStr, ref afterAbandonFirstAxisStr, ref afterAbandonSecondAxisStr);
                    AbandonConstructor ac = new AbandonConstructor(g2g3, FirstAxis, SecondAxis, eventFirstAxis, eventSecondAxis, approachVal, g41g42Val, approachFirstAxis, approachSecondAxis, abandonFirstAxis, abandonSecondAxis, beforeApproachFirstAxis, beforeApproachSecondAxis, afterAbandonFirstAxis, afterAbandonSecondAxis, abandonIsG0, beforeApproachFirstAxisStr, beforeApproachSecondAxisStr, afterAbandonFirstAxisStr, afterAbandonSecondAxisStr);
                    GetApproachAbandonTangentLines(ac, ref midPointLine, ref approachLine, ref abandonLine, ref beforeApproachLine, ref afterAbandonLine, ref additionalLineApproach, ref additionalLineAbondon);

                    // The expression text is stored alongside the numeric contour, so the emitted
                    // line can carry a parameter-based coordinate instead of a fixed number.
                    beforeApproachLine.additionalText = additionalLineApproach;
                    afterAbandonLine.additionalText = additionalLineAbondon;

                    if (approachID == 1)
                    {
                        // The first entry of the list is removed before inserting; idOfVector is
                        // not adjusted here, so the insert index applies to the shortened list.
                        convertedPocketNCCodeList.RemoveAt(0);

                        InsertApproachLines(idOfVector, midPointLine, approachLine, beforeApproachLine, ref convertedPocketNCCodeList);
                    }
                    else
                    {
                        InsertAbandonLines(idOfVector, abandonLine, afterAbandonLine, ref convertedPocketNCCodeList);
                    }
                }
            }
            else
            {
                // All four points start at the midpoint and are then moved along the segment by
                // approachOverlap.
                double newSecFirstAxis = midFirstAxis;
                double newSecSecondAxis = midSecondAxis;
                double newFirFirstAxis = midFirstAxis;
                double newFirSecondAxis = midSecondAxis;
                double sinAlpha = 0;
                double cosAlpha = 0;

                // Fills sinAlpha and cosAlpha by ref for alpha; these scale approachOverlap into
                // offsets along the segment.
                am.getSinCosAlphaValue(alpha, ref sinAlpha, ref cosAlpha);
                // Both branches give the same points: newSec lies approachOverlap before the
                // midpoint and newFir approachOverlap after it. With midpoint (5,0), cosAlpha 1,
                // sinAlpha 0 and overlap 1, newSec is (4,0) and newFir is (6,0).
                if (side == 1)
                {
                    newSecFirstAxis = midFirstAxis - approachOverlap * cosAlpha;
                    newSecSecondAxis = midSecondAxis - approachOverlap * sinAlpha;
                    newFirFirstAxis = midFirstAxis + approachOverlap * cosAlpha;
                    newFirSecondAxis = midSecondAxis + approachOverlap * sinAlpha;
                }
                else
                {
                    newSecFirstAxis = midFirstAxis - approachOverlap * cosAlpha;
                    newSecSecondAxis = midSecondAxis - approachOverlap * sinAlpha;
                    newFirFirstAxis = midFirstAxis + approachOverlap * cosAlpha;
                    newFirSecondAxis = midSecondAxis + approachOverlap * sinAlpha;
                }

                // The lead-in ends at newSec and the lead-out starts at newFir with geom 1, so the
                // contour is entered and left at points 2 × approachOverlap apart on the same
                // segment.
                GetApproachAbandonPoints(g41g42Temp, newSecFirstAxis, newSecSecondAxis, newFirFirstAxis, newFirSecondAxis, side, 1, alpha, alpha, approachVal, diamVal, ref approachFirstAxis, ref approachSecondAxis, ref beforeApproachFirstAxis, ref beforeApproachSecondAxis, ref abandonFirstAxis, ref abandonSecondAxis, ref afterAbandonFirstAxis, ref afterAbandonSecondAxis);
                AbandonConstructor ac = new AbandonConstructor(g2g3, FirstAxis, SecondAxis, newSecFirstAxis, newSecSecondAxis, approachVal, g41g42Val, approachFirstAxis, approachSecondAxis, abandonFirstAxis, abandonSecondAxis, beforeApproachFirstAxis, beforeApproachSecondAxis, afterAbandonFirstAxis, afterAbandonSecondAxis, abandonIsG0);
                GetApproachAbandonLines(ac, ref midPointLine, ref approachLine, ref abandonLine, ref beforeApproachLine, ref afterAbandonLine);

                //Add a last point to the arc with the Arc-Type
                midPointEndLine.CurrentContour["G"] = 1;
                midPointEndLine.CurrentContour[FirstAxis] = newFirFirstAxis;
                midPointEndLine.CurrentContour[SecondAxis] = newFirSecondAxis;

                // Removing the first entry moves every later line down by one, so idOfVector is
                // decremented to keep pointing at the vicinity line.
                convertedPocketNCCodeList.RemoveAt(0);
                idOfVector--;

                // Repeating before the lines are inserted means the whole contour runs nrOfPasses
                // times between a single lead-in and a single lead-out.
                if (SELRADOR.MachinePostProc.myParams.LaserMode && nrOfPasses > 1)
                {
                    RepeatContour(nrOfPasses, ref convertedPocketNCCodeList);
                }

                // Inserts the six lines around idOfVector and rotates the list so it starts with
                // the before-approach line.
                InsertApproachAbandonLines(idOfVector, midPointLine, midPointEndLine, approachLine, beforeApproachLine, abandonLine, afterAbandonLine, ref convertedPocketNCCodeList);
            }

            return convertedPocketNCCodeList;
        }

        /// <summary>
        /// Generates approach and abandon on arc.
        /// </summary>
        /// <param name="convertedPocketNCCodeList">The converted pocket n c code list.</param>
        /// <param name="idOfMaxArc">The id of max arc.</param>
        /// <param name="g41g42Temp">The g41g42 temp.</param>
        /// <param name="diamVal">The diam val.</param>
        /// <param name="approachVal">The approach val.</param>
        /// <param name="approachID">The approach id.</param>
        /// <param name="side">The side.</param>
        /// <param name="isOpen">if set to <c>true</c> [is open].</param>
        /// <param name="arcAbove180">if set to <c>true</c> [arc above180].</param>
        /// <param name="approachOverlap">The approach overlap.</param>
        /// <param name="maxGamma">The maximum gamma.</param>
        /// <param name="nrOfPasses">The nr of passes.</param>
        /// <param name="approachDirection">The approach direction.</param>
        /// <param name="abandonIsG0">if set to <c>true</c> [abandon is g0].</param>
        /// <returns></returns>
        internal System.Collections.Generic.List<ContourLine> GenerateApproachAbandonOnArc(System.Collections.Generic.List<ContourLine> convertedPocketNCCodeList, int idOfMaxArc, string g41g42Temp, double diamVal, double approachVal, int approachID, int side, bool isOpen, bool arcAbove180, double approachOverlap, double maxGamma, double nrOfPasses, string approachDirection, bool abandonIsG0, int correctionNumber)
        {
            // Start point of the arc, read from the end point of the line before it.
            double previousFirstAxis;
            double previousSecondAxis;

            // When the arc is the first line, the start point comes from the last line, treating
            // the list as a closed loop.
            if (idOfMaxArc != 0)
            {
                previousFirstAxis = convertedPocketNCCodeList[idOfMaxArc - 1].CurrentContour[FirstAxis];
                previousSecondAxis = convertedPocketNCCodeList[idOfMaxArc - 1].CurrentContour[SecondAxis];
            }
            else
            {
                previousFirstAxis = convertedPocketNCCodeList[convertedPocketNCCodeList.Count - 1].CurrentContour[FirstAxis];
                previousSecondAxis = convertedPocketNCCodeList[convertedPocketNCCodeList.Count - 1].CurrentContour[SecondAxis];
            }

            double nextFirstAxis;
            double nextSecondAxis;

            if (idOfMaxArc == 0) { idOfMaxArc++; }

            nextFirstAxis = convertedPocketNCCodeList[idOfMaxArc].CurrentContour[FirstAxis];
            nextSecondAxis = convertedPocketNCCodeList[idOfMaxArc].CurrentContour[SecondAxis];
            // Exact floating-point comparison: a start and end that differ only by rounding are
            // not counted as a full circle.
            bool isFullCircle = (previousFirstAxis == nextFirstAxis && previousSecondAxis == nextSecondAxis);

            double firstCenterFirstAxis = previousFirstAxis + convertedPocketNCCodeList[idOfMaxArc].CurrentContour["I"];
            double firstCenterSecondAxis = previousSecondAxis + convertedPocketNCCodeList[idOfMaxArc].CurrentContour["J"];

            // Midpoint of the chord between start and end, not a point on the arc.
            double midFirstAxis = (previousFirstAxis + nextFirstAxis) / 2;
            double midSecondAxis = (previousSecondAxis + nextSecondAxis) / 2;

            //Calculate distance between Center and MidPoint
            double distCenterMidFirstAxis = System.Math.Abs(midFirstAxis - firstCenterFirstAxis);
            double distCenterMidSecondAxis = System.Math.Abs(midSecondAxis - firstCenterSecondAxis);
            // Distance from centre to chord midpoint; it is 0 for a half circle, whose chord
            // passes through the centre.
            double distCenterMid = System.Math.Sqrt(distCenterMidFirstAxis * distCenterMidFirstAxis + distCenterMidSecondAxis * distCenterMidSecondAxis);

            //Calculate distance between Center and EventPoint
            double distCenterEventFirstAxis = System.Math.Abs(previousFirstAxis - firstCenterFirstAxis);
            double distCenterEventSecondAxis = System.Math.Abs(previousSecondAxis - firstCenterSecondAxis);
            // Distance from centre to start point, which is the arc radius.
            double distCenterEvent = System.Math.Sqrt(distCenterEventFirstAxis * distCenterEventFirstAxis + distCenterEventSecondAxis * distCenterEventSecondAxis);

            // Scaling the centre-to-chord-midpoint vector by radius over its length projects the
            // chord midpoint onto the circle. Start (10,0), end (0,10), centre (0,0): midpoint
            // (5,5), distance 7.07, gamma 1.414, point (7.07,7.07). When the distance is 0, gamma
            // stays 0.
            double gammaVal = 0;
            if (distCenterMid != 0)
            {
                gammaVal = distCenterEvent / distCenterMid;
            }

            double firstSecFirstAxis, firstSecSecondAxis;
            double g2g3= 2;
            bool compArcIsG40 = false;
            int g41g42Val = 0;
            // Same code selection as on the straight segment: correction code, forced to 40 by the
            // flag, arc code and approach value, each possibly changed by ref.
            AbandonMethods am = new AbandonMethods(FirstAxis, SecondAxis);
            g41g42Val = am.GetG41G42Val(side, g41g42Temp, ref compArcIsG40);
            if (compArcIsG40) { g41g42Val = 40; }
            am.GetG2G3ForApproachAbandon(g41g42Temp, side, ref g2g3);
            am.GetMinimumApproachVal(diamVal, ref approachVal);

            double approachFirstAxis = 0;
            double approachSecondAxis = 0;
            double beforeApproachFirstAxis = 0;
            double beforeApproachSecondAxis = 0;
            double abandonFirstAxis = 0;
            double abandonSecondAxis = 0;
            double afterAbandonFirstAxis = 0;
            double afterAbandonSecondAxis = 0;

            string beforeApproachFirstAxisStr = "";
            string beforeApproachSecondAxisStr = "";
            string afterAbandonFirstAxisStr = "";
            string afterAbandonSecondAxisStr = "";

            //Create contour-lines

            ContourLine midPointLine = new ContourLine(new System.Collections.Generic.SortedList<string, double>(), ContourLine.LineType.MidPoint);
            ContourLine approachLine = new ContourLine(new System.Collections.Generic.SortedList<string, double>(), ContourLine.LineType.Approach);
            ContourLine abandonLine = new ContourLine(new System.Collections.Generic.SortedList<string, double>(), ContourLine.LineType.Abandon);
            ContourLine beforeApproachLine = new ContourLine(new System.Collections.Generic.SortedList<string, double>(), ContourLine.LineType.BeforeApproach, "");
            string beforeApproachLineStr = "";
            string afterAbandonLineStr = "";
            ContourLine afterAbandonLine = new ContourLine(new System.Collections.Generic.SortedList<string, double>(), ContourLine.LineType.AfterAbandon);
            // Tangent direction in degrees at the point where the contour is entered or left.
            double alpha = 0;
            if (isOpen)
            {
                // The radius angle at the arc start is turned by 90 degrees: minus for G2, plus
                // otherwise. Start (10,0), centre (0,0): radius angle 0, giving -90 for G2 and 90
                // for G3.
                if (approachID == 1)
                {
                    if (convertedPocketNCCodeList[idOfMaxArc].CurrentContour["G"] == 2)
                    {
                        alpha = System.Math.Atan2(previousSecondAxis - firstCenterSecondAxis, previousFirstAxis - firstCenterFirstAxis) * (180 / System.Math.PI) - 90;
                    }
                    else
                    {
                        alpha = System.Math.Atan2(previousSecondAxis - firstCenterSecondAxis, previousFirstAxis - firstCenterFirstAxis) * (180 / System.Math.PI) + 90;
                    }
                }
                else
                {
                    // For an abandon the arc end is used: it replaces the start point so that the
                    // calls below, which read previousFirstAxis, work at the end point with the
                    // tangent computed there.
                    previousFirstAxis = nextFirstAxis;
                    previousSecondAxis = nextSecondAxis;
                    if (convertedPocketNCCodeList[idOfMaxArc].CurrentContour["G"] == 2)
                    {
                        alpha = System.Math.Atan2(nextSecondAxis - firstCenterSecondAxis, nextFirstAxis - firstCenterFirstAxis) * (180 / System.Math.PI) - 90;
                    }
                    else
                    {
                        alpha = System.Math.Atan2(nextSecondAxis - firstCenterSecondAxis, nextFirstAxis - firstCenterFirstAxis) * (180 / System.Math.PI) + 90;
                    }
                }
                if (approachDirection == null || approachDirection == "Arc")
                {
                    // The same point serves as approach and abandon centre with geom 1, unlike the
                    // straight-segment case, which uses -1.
                    GetApproachAbandonPoints(g41g42Temp, previousFirstAxis, previousSecondAxis, previousFirstAxis, previousSecondAxis, side, 1, alpha, alpha, approachVal, diamVal, ref approachFirstAxis, ref approachSecondAxis, ref beforeApproachFirstAxis, ref beforeApproachSecondAxis, ref abandonFirstAxis, ref abandonSecondAxis, ref afterAbandonFirstAxis, ref afterAbandonSecondAxis);
                    AbandonConstructor ac = new AbandonConstructor(g2g3, FirstAxis, SecondAxis, previousFirstAxis, previousSecondAxis, approachVal, g41g42Val, approachFirstAxis, approachSecondAxis, abandonFirstAxis, abandonSecondAxis, beforeApproachFirstAxis, beforeApproachSecondAxis, afterAbandonFirstAxis, afterAbandonSecondAxis, abandonIsG0);
                    GetApproachAbandonLines(ac, ref midPointLine, ref approachLine, ref abandonLine, ref beforeApproachLine, ref afterAbandonLine);

                    //Add a last point to the arc with the Arc-Type
                    ContourLine midPointEndLine = new ContourLine(new System.Collections.Generic.SortedList<string, double>(), ContourLine.LineType.MidPointEnd);
                    midPointEndLine.CurrentContour.Add("G", 1);
                    midPointEndLine.CurrentContour.Add(FirstAxis, midPointLine.CurrentContour[FirstAxis]);
                    midPointEndLine.CurrentContour.Add(SecondAxis, midPointLine.CurrentContour[SecondAxis]);

                    if (approachID == 1)
                    {
                        // The lead-in lines go just before the line at idOfMaxArc - 1, which after
                        // the bump from 0 is the line holding the arc start.
                        InsertApproachLines(idOfMaxArc, midPointLine, approachLine, beforeApproachLine, ref convertedPocketNCCodeList);
                    }
                    else
                    {
                        // The index passed here is not read by InsertAbandonLines; the lines are
                        // appended at the end of the list.
                        InsertAbandonLines(idOfMaxArc + 1, abandonLine, afterAbandonLine, ref convertedPocketNCCodeList);
                    }
                }
                else if (approachDirection != null && approachDirection == "Tangential")
                {
                    // For an approach the tangential points use the arc start; for an abandon
                    // previous was replaced by the end point above, so both centres are the arc
                    // end.
                    GetApproachAbandonTangentialPoints(g41g42Temp, previousFirstAxis, previousSecondAxis, nextFirstAxis, nextSecondAxis, side, -1, alpha, alpha, approachVal, diamVal, ref approachFirstAxis, ref approachSecondAxis, ref beforeApproachFirstAxis, ref beforeApproachSecondAxis, ref abandonFirstAxis, ref abandonSecondAxis, ref afterAbandonFirstAxis, ref afterAbandonSecondAxis,  correctionNumber, ref beforeApproachFirstAxisStr, ref beforeApproachSecondAxisStr, ref afterAbandonFirstAxisStr, ref afterAbandonSecondAxisStr);
                    AbandonConstructor ac = new AbandonConstructor(g2g3, FirstAxis, SecondAxis, previousFirstAxis, previousSecondAxis, approachVal, g41g42Val, approachFirstAxis, approachSecondAxis, abandonFirstAxis, abandonSecondAxis, beforeApproachFirstAxis, beforeApproachSecondAxis, afterAbandonFirstAxis, afterAbandonSecondAxis, abandonIsG0, beforeApproachFirstAxisStr, beforeApproachSecondAxisStr, afterAbandonFirstAxisStr, afterAbandonSecondAxisStr);
                    GetApproachAbandonTangentLines(ac, ref midPointLine, ref approachLine, ref abandonLine, ref beforeApproachLine, ref afterAbandonLine, ref beforeApproachLineStr, ref afterAbandonLineStr);

                    beforeApproachLine.additionalText = beforeApproachLineStr;
                    afterAbandonLine.additionalText = afterAbandonLineStr;

                    if (approachID == 1)
                    {
                        // As on the straight segment, the first entry is removed before the
                        // lead-in lines are inserted, without shifting idOfMaxArc.
                        convertedPocketNCCodeList.RemoveAt(0);
                            
                        InsertApproachLines(idOfMaxArc, midPointLine, approachLine, beforeApproachLine, ref convertedPocketNCCodeList);
                    }
                    else
                    {
                        InsertAbandonLines(idOfMaxArc, abandonLine, afterAbandonLine, ref convertedPocketNCCodeList);
                    }
                }
            }
            else
            {
                // For an arc over 180 degrees its midpoint lies on the far side of the centre from
                // the chord midpoint, so the scale is negated: the example (7.07,7.07) becomes
                // (-7.07,-7.07).
                if (arcAbove180) { gammaVal = -1 * gammaVal; }
                // With maxGamma 180 the split point is the start rotated 90 degrees about the
                // centre in the arc's direction, clockwise for G2: start (10,0), centre (0,0)
                // gives (0,10) for G3 and (0,-10) for G2.
                if (maxGamma == 180)
                {
                    double rotSign = convertedPocketNCCodeList[idOfMaxArc].CurrentContour["G"] == 2 ? -1 : 1;
                    firstSecFirstAxis = -1 * rotSign * (previousSecondAxis - firstCenterSecondAxis) + firstCenterFirstAxis;
                    firstSecSecondAxis = rotSign * (previousFirstAxis - firstCenterFirstAxis) + firstCenterSecondAxis;
                }
                else
                {
                    // Split point from gamma: centre (0,0), chord midpoint (5,5), gamma 1.414
                    // gives (7.07,7.07) on the arc.
                    firstSecFirstAxis = (midFirstAxis - firstCenterFirstAxis) * gammaVal + firstCenterFirstAxis;
                    firstSecSecondAxis = (midSecondAxis - firstCenterSecondAxis) * gammaVal + firstCenterSecondAxis;
                }
                // The approach-side point (…2) and the abandon-side point (…1) both start at the
                // split point.
                double newFirstAxis2 = firstSecFirstAxis;
                double newSecondAxis2 = firstSecSecondAxis;
                double newFirstAxis1 = firstSecFirstAxis;
                double newSecondAxis1 = firstSecSecondAxis;

                approachOverlap = 0;
                // Converts an arc length along the radius into half its angle in degrees: length
                // 2π on radius 10 gives 18. With approachOverlap set to 0 on the line above,
                // extraGamma is 0.
                double extraGamma = approachOverlap * 180 / (distCenterEvent * System.Math.PI) / 2;

                if (approachOverlap > 0)
                {
                    double sinAlpha = 0;
                    double cosAlpha = 0;
                    am.getSinCosAlphaValue(extraGamma, ref sinAlpha, ref cosAlpha);
                    if (side == 1)
                    {
                        newFirstAxis2 = ((firstSecFirstAxis - firstCenterFirstAxis) * cosAlpha + (firstSecSecondAxis - firstCenterSecondAxis) * sinAlpha) + firstCenterFirstAxis;
                        newSecondAxis2 = -1 * (firstSecFirstAxis - firstCenterFirstAxis) * sinAlpha + (firstSecSecondAxis - firstCenterSecondAxis) * cosAlpha + firstCenterSecondAxis;
                        newFirstAxis1 = ((firstSecFirstAxis - firstCenterFirstAxis) * cosAlpha - (firstSecSecondAxis - firstCenterSecondAxis) * sinAlpha) + firstCenterFirstAxis;
                        newSecondAxis1 = ((firstSecFirstAxis - firstCenterFirstAxis) * sinAlpha + (firstSecSecondAxis - firstCenterSecondAxis) * cosAlpha) + firstCenterSecondAxis;
                    }
                    else
                    {
                        newFirstAxis2 = ((firstSecFirstAxis - firstCenterFirstAxis) * cosAlpha - (firstSecSecondAxis - firstCenterSecondAxis) * sinAlpha);
                        newSecondAxis2 = ((firstSecFirstAxis - firstCenterFirstAxis) * sinAlpha + (firstSecSecondAxis - firstCenterSecondAxis) * cosAlpha);
                        newFirstAxis1 = ((firstSecFirstAxis - firstCenterFirstAxis) * cosAlpha + (firstSecSecondAxis - firstCenterSecondAxis) * sinAlpha);
                        newSecondAxis1 = -1 * (firstSecFirstAxis - firstCenterFirstAxis) * sinAlpha + (firstSecSecondAxis - firstCenterSecondAxis) * cosAlpha;
                    }
                }

                alpha = 0;
                double alpha2 = 0; 

                // Radius angle of the split point, then turned by 90 degrees into the direction of
                // travel (minus for G2, plus otherwise), as in the open case. alpha2 and alpha are
                // then pushed apart by extraGamma for the approach and abandon sides.
                alpha = System.Math.Atan2(firstSecSecondAxis - firstCenterSecondAxis, firstSecFirstAxis - firstCenterFirstAxis) * 180 / System.Math.PI;
                if (convertedPocketNCCodeList[idOfMaxArc].CurrentContour["G"] == 2)
                {
                    alpha = alpha - 90;
                    alpha2 = alpha + extraGamma;
                    alpha = alpha - extraGamma;
                }
                else
                {
                    alpha = alpha + 90;
                    alpha2 = alpha - extraGamma;
                    alpha = alpha + extraGamma;
                }

                // The lead-in ends at the …2 point along angle alpha2 and the lead-out starts at
                // the …1 point along alpha, with geom -1.
                GetApproachAbandonPoints(g41g42Temp, newFirstAxis2, newSecondAxis2, newFirstAxis1, newSecondAxis1, side, -1, alpha2, alpha, approachVal, diamVal, ref approachFirstAxis, ref approachSecondAxis, ref beforeApproachFirstAxis, ref beforeApproachSecondAxis, ref abandonFirstAxis, ref abandonSecondAxis, ref afterAbandonFirstAxis, ref afterAbandonSecondAxis);
                AbandonConstructor ac = new AbandonConstructor(g2g3, FirstAxis, SecondAxis, newFirstAxis2, newSecondAxis2, approachVal, g41g42Val, approachFirstAxis, approachSecondAxis, abandonFirstAxis, abandonSecondAxis, beforeApproachFirstAxis, beforeApproachSecondAxis, afterAbandonFirstAxis, afterAbandonSecondAxis, abandonIsG0);
                GetApproachAbandonLines(ac, ref midPointLine, ref approachLine, ref abandonLine, ref beforeApproachLine, ref afterAbandonLine);

                //Add a last point to the arc with the Arc-Type
                ContourLine midPointEndLine = new ContourLine(new System.Collections.Generic.SortedList<string, double>(), ContourLine.LineType.MidPointEnd);

                // On this freshly made line Remove finds nothing and does nothing; Add then sets
                // the arc code of the split arc.
                midPointEndLine.CurrentContour.Remove("G");
                midPointEndLine.CurrentContour.Add("G", convertedPocketNCCodeList[idOfMaxArc].CurrentContour["G"]);
                midPointEndLine.CurrentContour.Remove("R");
                midPointEndLine.CurrentContour.Add("I", firstCenterFirstAxis - previousFirstAxis);
                midPointEndLine.CurrentContour.Add("J", firstCenterSecondAxis - previousSecondAxis);
                midPointEndLine.CurrentContour.Remove(FirstAxis);
                // The end point is the abandon-side split point, where the lead-out begins.
                midPointEndLine.CurrentContour.Add(FirstAxis, newFirstAxis1);
                midPointEndLine.CurrentContour.Remove(SecondAxis);
                midPointEndLine.CurrentContour.Add(SecondAxis, newSecondAxis1);

                // The original arc now begins at the approach-side split point, so its centre
                // offset is recomputed from there; Remove comes first because Add throws on an
                // existing key.
                convertedPocketNCCodeList[idOfMaxArc].CurrentContour.Remove("I");
                convertedPocketNCCodeList[idOfMaxArc].CurrentContour.Add("I", firstCenterFirstAxis - newFirstAxis2);
                convertedPocketNCCodeList[idOfMaxArc].CurrentContour.Remove("J");
                convertedPocketNCCodeList[idOfMaxArc].CurrentContour.Add("J", firstCenterSecondAxis - newSecondAxis2);
                // Dropping the first entry shifts all indices down, so idOfMaxArc is decremented
                // to stay on the arc line.
                convertedPocketNCCodeList.RemoveAt(0);
                idOfMaxArc--;

                // Repeats the contour before inserting, so one lead-in and one lead-out enclose
                // all passes.
                if (SELRADOR.MachinePostProc.myParams.LaserMode && nrOfPasses > 1)
                {
                    RepeatContour(nrOfPasses, ref convertedPocketNCCodeList);
                }

                // isFullCircle makes the insert step drop the last line of the rotated contour.
                InsertApproachAbandonLines(idOfMaxArc, midPointLine, midPointEndLine, approachLine, beforeApproachLine, abandonLine, afterAbandonLine, ref convertedPocketNCCodeList, isFullCircle);
            }

            return convertedPocketNCCodeList;
        }

        /// <summary>
        /// Get the Approach and Abandon-points.
        /// </summary>
        /// <param name="g41g42Temp">The g41g42 temp.</param>
        /// <param name="approachCenterFirstAxis">The approach center first axis.</param>
        /// <param name="approachCenterSecondAxis">The approach center second axis.</param>
        /// <param name="abandonCenterFirstAxis">The abandon center first axis.</param>
        /// <param name="abandonCenterSecondAxis">The abandon center second axis.</param>
        /// <param name="side">The side.</param>
        /// <param name="geom">The geom.</param>
        /// <param name="approachAngle">The approach angle.</param>
        /// <param name="abandonAngle">The abandon angle.</param>
        /// <param name="approachVal">The approach val.</param>
        /// <param name="diamVal">The diam val.</param>
        /// <param name="approachFirstAxis">The approach first axis.</param>
        /// <param name="approachSecondAxis">The approach second axis.</param>
        /// <param name="beforeApproachFirstAxis">The before approach first axis.</param>
        /// <param name="beforeApproachSecondAxis">The before approach second axis.</param>
        /// <param name="abandonFirstAxis">The abandon first axis.</param>
        /// <param name="abandonSecondAxis">The abandon second axis.</param>
        /// <param name="afterAbandonFirstAxis">The after abandon first axis.</param>
        /// <param name="afterAbandonSecondAxis">The after abandon second axis.</param>
        private void GetApproachAbandonPoints(string g41g42Temp, double approachCenterFirstAxis, double approachCenterSecondAxis, double abandonCenterFirstAxis, double abandonCenterSecondAxis, int side, int geom, double approachAngle, double abandonAngle, double approachVal, double diamVal, ref double approachFirstAxis, ref double approachSecondAxis, ref double beforeApproachFirstAxis, ref double beforeApproachSecondAxis, ref double abandonFirstAxis, ref double abandonSecondAxis, ref double afterAbandonFirstAxis, ref double afterAbandonSecondAxis)
        {
            // Left or inside correction, with or without the OnContour prefix. With unit direction
            // u = (cos a, sin a) and left normal n = (-sin a, cos a), approach = centre -
            // approachVal·u + side·approachVal·n. Centre (0,0), a = 0, approachVal 5, side 1 gives
            // (-5,5), a quarter circle of radius 5 from the contour point. If g41g42Temp matches
            // neither branch, the ref outputs keep the values the caller passed in.
            if (g41g42Temp == ContourFinishingPanelBase.EAddresses.InSide.ToString() || g41g42Temp == ContourFinishingPanelBase.EAddresses.Left.ToString() || g41g42Temp == ContourFinishingPanelBase.EAddresses.OnContour.ToString() + ContourFinishingPanelBase.EAddresses.InSide.ToString() || g41g42Temp == ContourFinishingPanelBase.EAddresses.OnContour.ToString() + ContourFinishingPanelBase.EAddresses.Left.ToString())
            {
                approachFirstAxis = approachCenterFirstAxis - (System.Math.Cos(approachAngle * System.Math.PI / 180) + side * System.Math.Sin(approachAngle * System.Math.PI / 180)) * approachVal;
                approachSecondAxis = approachCenterSecondAxis - (System.Math.Sin(approachAngle * System.Math.PI / 180) - side * System.Math.Cos(approachAngle * System.Math.PI / 180)) * approachVal;
                // before = approach + side·diamVal·n - side·geom·diamVal·u. With diamVal 10 and
                // the example above: geom -1 gives (5,15), geom 1 gives (-15,15).
                beforeApproachFirstAxis = approachFirstAxis - side * System.Math.Sin(approachAngle * System.Math.PI / 180) * diamVal - side * geom * diamVal * System.Math.Cos(approachAngle * System.Math.PI / 180);
                beforeApproachSecondAxis = approachSecondAxis + side * System.Math.Cos(approachAngle * System.Math.PI / 180) * diamVal - side * geom * diamVal * System.Math.Sin(approachAngle * System.Math.PI / 180);

                // Mirror of the approach: abandon = centre + approachVal·u + side·approachVal·n,
                // so centre (10,0), a = 0, approachVal 5, side 1 gives (15,5).
                abandonFirstAxis = abandonCenterFirstAxis + (System.Math.Cos(abandonAngle * System.Math.PI / 180) - side * System.Math.Sin(abandonAngle * System.Math.PI / 180)) * approachVal;
                abandonSecondAxis = abandonCenterSecondAxis + (System.Math.Sin(abandonAngle * System.Math.PI / 180) + side * System.Math.Cos(abandonAngle * System.Math.PI / 180)) * approachVal;
                // The sideways term uses abandonAngle but the along-direction geom term uses
                // approachAngle; the two are equal whenever both angles passed in are the same.
                afterAbandonFirstAxis = abandonFirstAxis - side * System.Math.Sin(abandonAngle * System.Math.PI / 180) * diamVal + side * geom * diamVal * System.Math.Cos(approachAngle * System.Math.PI / 180);
                afterAbandonSecondAxis = abandonSecondAxis + side * System.Math.Cos(abandonAngle * System.Math.PI / 180) * diamVal + side * geom * diamVal * System.Math.Sin(approachAngle * System.Math.PI / 180);
            }
            // Right or outside correction: the same construction with the sideways sign reversed,
            // so each point lies on the other side of the contour. Centre (0,0), a = 0,
            // approachVal 5, side 1 gives approach (-5,-5).
            if (g41g42Temp == ContourFinishingPanelBase.EAddresses.Outside.ToString() || g41g42Temp == ContourFinishingPanelBase.EAddresses.Right.ToString() || g41g42Temp == ContourFinishingPanelBase.EAddresses.OnContour.ToString() + ContourFinishingPanelBase.EAddresses.Outside.ToString() || g41g42Temp == ContourFinishingPanelBase.EAddresses.OnContour.ToString() + ContourFinishingPanelBase.EAddresses.Right.ToString())
            {
                // abandon = centre + approachVal·u - side·approachVal·n; after = abandon -
                // side·diamVal·n + side·geom·diamVal·u, using the approach angle in the last term.
                abandonFirstAxis = abandonCenterFirstAxis + (System.Math.Cos(abandonAngle * System.Math.PI / 180) + side * System.Math.Sin(abandonAngle * System.Math.PI / 180)) * approachVal;
                abandonSecondAxis = abandonCenterSecondAxis + (System.Math.Sin(abandonAngle * System.Math.PI / 180) - side * System.Math.Cos(abandonAngle * System.Math.PI / 180)) * approachVal;
                afterAbandonFirstAxis = abandonFirstAxis + side * System.Math.Sin(abandonAngle * System.Math.PI / 180) * diamVal + side * geom * diamVal * System.Math.Cos(approachAngle * System.Math.PI / 180);
                afterAbandonSecondAxis = abandonSecondAxis - side * System.Math.Cos(abandonAngle * System.Math.PI / 180) * diamVal + side * geom * diamVal * System.Math.Sin(approachAngle * System.Math.PI / 180);
               
                approachFirstAxis = approachCenterFirstAxis - (System.Math.Cos(approachAngle * System.Math.PI / 180) - side * System.Math.Sin(approachAngle * System.Math.PI / 180)) * approachVal;
                approachSecondAxis = approachCenterSecondAxis - (System.Math.Sin(approachAngle * System.Math.PI / 180) + side * System.Math.Cos(approachAngle * System.Math.PI / 180)) * approachVal;
                // before = approach - side·diamVal·n - side·geom·diamVal·u.
                beforeApproachFirstAxis = approachFirstAxis + side * System.Math.Sin(approachAngle * System.Math.PI / 180) * diamVal - side * geom * diamVal * System.Math.Cos(approachAngle * System.Math.PI / 180);
                beforeApproachSecondAxis = approachSecondAxis - side * System.Math.Cos(approachAngle * System.Math.PI / 180) * diamVal - side * geom * diamVal * System.Math.Sin(approachAngle * System.Math.PI / 180);
            }
        }

        /// <summary>
        /// Gets the approach and abandon tangential points.
        /// </summary>
        /// <param name="g41g42Temp">The g41g42 temp.</param>
        /// <param name="approachCenterFirstAxis">The approach center first axis.</param>
        /// <param name="approachCenterSecondAxis">The approach center second axis.</param>
        /// <param name="abandonCenterFirstAxis">The abandon center first axis.</param>
        /// <param name="abandonCenterSecondAxis">The abandon center second axis.</param>
        /// <param name="side">The side.</param>
        /// <param name="geom">The geom.</param>
        /// <param name="approachAngle">The approach angle.</param>
        /// <param name="abandonAngle">The abandon angle.</param>
        /// <param name="approachVal">The approach val.</param>
        /// <param name="diamVal">The diam val.</param>
        /// <param name="approachFirstAxis">The approach first axis.</param>
        /// <param name="approachSecondAxis">The approach second axis.</param>
        /// <param name="beforeApproachFirstAxis">The before approach first axis.</param>
        /// <param name="beforeApproachSecondAxis">The before approach second axis.</param>
        /// <param name="abandonFirstAxis">The abandon first axis.</param>
        /// <param name="abandonSecondAxis">The abandon second axis.</param>
        /// <param name="afterAbandonFirstAxis">The after abandon first axis.</param>
        /// <param name="afterAbandonSecondAxis">The after abandon second axis.</param>
        /// <param name="correctionNumber">The correction number on corrector registers.</param>
        /// <param name="beforeApproachFirstAxisStr">The before approach first axis string.</param>
        /// <param name="beforeApproachSecondAxisStr">The before approach second axis string.</param>
        /// <param name="afterAbandonFirstAxisStr">The after abandon first axis string.</param>
        /// <param name="afterAbandonSecondAxisStr">The after abandon second axis string.</param>
        private void GetApproachAbandonTangentialPoints(string g41g42Temp, double approachCenterFirstAxis, double approachCenterSecondAxis, double abandonCenterFirstAxis, double abandonCenterSecondAxis, int side, int geom, double approachAngle, double abandonAngle, double approachVal, double diamVal, ref double approachFirstAxis, ref double approachSecondAxis, ref double beforeApproachFirstAxis, ref double beforeApproachSecondAxis, ref double abandonFirstAxis, ref double abandonSecondAxis, ref double afterAbandonFirstAxis, ref double afterAbandonSecondAxis, int correctionNumber, ref string beforeApproachFirstAxisStr, ref string beforeApproachSecondAxisStr, ref string afterAbandonFirstAxisStr, ref string afterAbandonSecondAxisStr)
        {
            // Its CommaToDot output is used as the number text inside the NC expressions built
            // below.
            var ncCodeRader = new SELRADOR.MachinePostProc.NCCodeRader();
            // Only Left and OnContourLeft are handled, and Right and OnContourRight below; for
            // inside or outside values no output is written. The approach point is the centre
            // itself and before = approach + side·diamVal·n. Centre (0,0), a = 0, diamVal 10, side
            // 1 gives before (0,10).
            if (g41g42Temp == ContourFinishingPanelBase.EAddresses.Left.ToString() || g41g42Temp == ContourFinishingPanelBase.EAddresses.OnContour.ToString() + ContourFinishingPanelBase.EAddresses.Left.ToString())
            {
                approachFirstAxis = approachCenterFirstAxis;
                approachSecondAxis = approachCenterSecondAxis;
                beforeApproachFirstAxis = approachFirstAxis - side * System.Math.Sin(approachAngle * System.Math.PI / 180) * diamVal;
                beforeApproachSecondAxis = approachSecondAxis - -side * System.Math.Cos(approachAngle * System.Math.PI / 180) * diamVal;

                // Same offset written as an expression, with parameter number 12000 +
                // correctionNumber in place of diamVal, so correctionNumber 5 gives the form
                // "[X-[1*S]*#12005]", where X and S are CommaToDot texts of the coordinate and
                // sine.
                beforeApproachFirstAxisStr = "[" + ncCodeRader.CommaToDot(approachFirstAxis).ToString() + "-[" + side.ToString() + "*" + ncCodeRader.CommaToDot(System.Math.Sin(approachAngle * System.Math.PI / 180)).ToString() + "]*#" + (12000 + correctionNumber).ToString() + "]";
                beforeApproachSecondAxisStr = "[" + ncCodeRader.CommaToDot(approachSecondAxis).ToString() + "-[-" + side.ToString() + "*" + ncCodeRader.CommaToDot(System.Math.Cos(approachAngle * System.Math.PI / 180)).ToString() + "]*#" + (12000 + correctionNumber).ToString() + "]";

                // after = abandon + side·diamVal·n, the same side as the before-approach point.
                abandonFirstAxis = abandonCenterFirstAxis;
                abandonSecondAxis = abandonCenterSecondAxis;
                afterAbandonFirstAxis = abandonFirstAxis + -side * System.Math.Sin(abandonAngle * System.Math.PI / 180) * diamVal;
                afterAbandonSecondAxis = abandonSecondAxis + side * System.Math.Cos(abandonAngle * System.Math.PI / 180) * diamVal;

                afterAbandonFirstAxisStr = "[" + ncCodeRader.CommaToDot(abandonFirstAxis).ToString() + "+[-" + side.ToString() + "*" + ncCodeRader.CommaToDot(System.Math.Sin(abandonAngle * System.Math.PI / 180)).ToString() + "]*#" + (12000 + correctionNumber).ToString() + "]";
                afterAbandonSecondAxisStr = "[" + ncCodeRader.CommaToDot(abandonSecondAxis).ToString() + "+[" + side.ToString() + "*" + ncCodeRader.CommaToDot(System.Math.Cos(abandonAngle * System.Math.PI / 180)).ToString() + "]*#" + (12000 + correctionNumber).ToString() + "]";
            }

            // Right side: every sideways offset is negated, so before = approach - side·diamVal·n
            // and after = abandon - side·diamVal·n; centre (0,0), a = 0, diamVal 10, side 1 gives
            // (0,-10) for both.
            if (g41g42Temp == ContourFinishingPanelBase.EAddresses.Right.ToString() || g41g42Temp == ContourFinishingPanelBase.EAddresses.OnContour.ToString() + ContourFinishingPanelBase.EAddresses.Right.ToString())
            {
                abandonFirstAxis = abandonCenterFirstAxis;
                abandonSecondAxis = abandonCenterSecondAxis;
                afterAbandonFirstAxis = abandonFirstAxis + side * System.Math.Sin(abandonAngle * System.Math.PI / 180) * diamVal;
                afterAbandonSecondAxis = abandonSecondAxis + -side * System.Math.Cos(abandonAngle * System.Math.PI / 180) * diamVal;

                // The expression strings carry the same negated signs inside their brackets as the
                // numeric values above.
                afterAbandonFirstAxisStr = "[" + ncCodeRader.CommaToDot(abandonFirstAxis).ToString() + "+[" + side.ToString() + "*" + ncCodeRader.CommaToDot(System.Math.Sin(abandonAngle * System.Math.PI / 180)).ToString() + "]*#" + (12000 + correctionNumber).ToString() + "]";
                afterAbandonSecondAxisStr = "[" + ncCodeRader.CommaToDot(abandonSecondAxis).ToString() + "+[-" + side.ToString() + "*" + ncCodeRader.CommaToDot(System.Math.Cos(abandonAngle * System.Math.PI / 180)).ToString() + "]*#" + (12000 + correctionNumber).ToString() + "]";

                approachFirstAxis = approachCenterFirstAxis;
                approachSecondAxis = approachCenterSecondAxis;
                beforeApproachFirstAxis = approachFirstAxis - -side * System.Math.Sin(approachAngle * System.Math.PI / 180) * diamVal;
                beforeApproachSecondAxis = approachSecondAxis - side * System.Math.Cos(approachAngle * System.Math.PI / 180) * diamVal;

                beforeApproachFirstAxisStr = "[" + ncCodeRader.CommaToDot(approachFirstAxis).ToString() + "-[-" + side.ToString() + "*" + ncCodeRader.CommaToDot(System.Math.Sin(approachAngle * System.Math.PI / 180)).ToString() + "]*#" + (12000 + correctionNumber).ToString() + "]";
                beforeApproachSecondAxisStr = "[" + ncCodeRader.CommaToDot(approachSecondAxis).ToString() + "-[" + side.ToString() + "*" + ncCodeRader.CommaToDot(System.Math.Cos(approachAngle * System.Math.PI / 180)).ToString() + "]*#" + (12000 + correctionNumber).ToString() + "]";
            }
        }

        /// <summary>
        /// Gets the approach abandon lines.
        /// </summary>
        /// <param name="ac">The ac.</param>
        /// <param name="midPointLine">The mid point line.</param>
        /// <param name="approachLine">The approach line.</param>
        /// <param name="abandonLine">The abandon line.</param>
        /// <param name="beforeApproachLine">The before approach line.</param>
        /// <param name="afterAbandonLine">The after abandon line.</param>
        private void GetApproachAbandonLines(AbandonConstructor ac, ref ContourLine midPointLine, ref ContourLine approachLine, ref ContourLine abandonLine, ref ContourLine beforeApproachLine, ref ContourLine afterAbandonLine)
        {
            // The before-approach move is G0 when AbandonIsG0 is true and G1 otherwise.
            double g0orG1 = 0;
            if (!ac.AbandonIsG0) { g0orG1 = 1; }

            // Lead-in arc with radius approachVal that ends on the contour point passed as centre.
            midPointLine.CurrentContour.Add("G", ac.G2g3);
            midPointLine.CurrentContour.Add(FirstAxis, ac.CenterFirstAxis);
            midPointLine.CurrentContour.Add(SecondAxis, ac.CenterSecondAxis);
            midPointLine.CurrentContour.Add("R", ac.ApproachVal);

            approachLine.CurrentContour.Add("G", 1);
            // The key " G" with a leading space is distinct from "G", so a second G word (the
            // correction code) can sit in the same SortedList next to the motion code.
            approachLine.CurrentContour.Add(" G", ac.G41g42Val);
            approachLine.CurrentContour.Add(FirstAxis, ac.ApproachFirstAxis);
            approachLine.CurrentContour.Add(SecondAxis, ac.ApproachSecondAxis);

            // Lead-out arc with the same code and radius as the lead-in, ending at the abandon
            // point.
            abandonLine.CurrentContour.Add("G", ac.G2g3);
            abandonLine.CurrentContour.Add(FirstAxis, ac.AbandonFirstAxis);
            abandonLine.CurrentContour.Add(SecondAxis, ac.AbandonSecondAxis);
            abandonLine.CurrentContour.Add("R", ac.ApproachVal);

            beforeApproachLine.CurrentContour.Add("G", g0orG1);
            beforeApproachLine.CurrentContour.Add(FirstAxis, ac.BeforeApproachFirstAxis);
            beforeApproachLine.CurrentContour.Add(SecondAxis, ac.BeforeApproachSecondAxis);

            // The final move cancels correction with G40 while moving away.
            afterAbandonLine.CurrentContour.Add("G", 1);
            afterAbandonLine.CurrentContour.Add(" G", 40);
            afterAbandonLine.CurrentContour.Add(FirstAxis, ac.AfterAbandonFirstAxis);
            afterAbandonLine.CurrentContour.Add(SecondAxis, ac.AfterAbandonSecondAxis);
        }

        /// <summary>
        /// Gets the approach abandon tangent lines.
        /// </summary>
        /// <param name="ac">The ac.</param>
        /// <param name="midPointLine">The mid point line.</param>
        /// <param name="approachLine">The approach line.</param>
        /// <param name="abandonLine">The abandon line.</param>
        /// <param name="beforeApproachLine">The before approach line.</param>
        /// <param name="afterAbandonLine">The after abandon line.</param>
        /// <param name="beforeApproachLineStr">The before approach line string.</param>
        /// <param name="afterAbandonLineStr">The after abandon line string.</param>
        private void GetApproachAbandonTangentLines(AbandonConstructor ac, ref ContourLine midPointLine, ref ContourLine approachLine, ref ContourLine abandonLine, ref ContourLine beforeApproachLine, ref ContourLine afterAbandonLine, ref string beforeApproachLineStr, ref string afterAbandonLineStr)
        {
            // Only the approach, before-approach and after-abandon lines are filled; the mid-point
            // and abandon lines stay empty, and the insert methods skip empty lines.
            double g0orG1 = 0;
            if (!ac.AbandonIsG0) { g0orG1 = 1; }

            approachLine.CurrentContour.Add("G", 1);
            approachLine.CurrentContour.Add(" G", ac.G41g42Val);
            approachLine.CurrentContour.Add(FirstAxis, ac.ApproachFirstAxis);
            approachLine.CurrentContour.Add(SecondAxis, ac.ApproachSecondAxis);

            beforeApproachLine.CurrentContour.Add("G", g0orG1);
            beforeApproachLine.CurrentContour.Add(FirstAxis, ac.BeforeApproachFirstAxis);
            beforeApproachLine.CurrentContour.Add(SecondAxis, ac.BeforeApproachSecondAxis);

            // Appends text such as "G1 X[…] Y[…]" to the incoming string, using the axis names and
            // the expression strings; g0orG1 prints as "0" or "1".
            beforeApproachLineStr = beforeApproachLineStr + "G" + g0orG1.ToString() + " " + FirstAxis + ac.BeforeApproachFirstAxisStr + " " + SecondAxis + ac.BeforeApproachSecondAxisStr;

            afterAbandonLine.CurrentContour.Add("G", 1);
            afterAbandonLine.CurrentContour.Add(" G", 40);
            afterAbandonLine.CurrentContour.Add(FirstAxis, ac.AfterAbandonFirstAxis);
            afterAbandonLine.CurrentContour.Add(SecondAxis, ac.AfterAbandonSecondAxis);

            // Always G1 G40 followed by the after-abandon expressions.
            afterAbandonLineStr = afterAbandonLineStr + "G1 G40 " + FirstAxis + ac.AfterAbandonFirstAxisStr + " " + SecondAxis + ac.AfterAbandonSecondAxisStr;

        }

        /// <summary>
        /// Inserts the approach lines.
        /// </summary>
        /// <param name="idOfMaxVector">The id of maximum vector.</param>
        /// <param name="midPointLine">The mid point line.</param>
        /// <param name="approachLine">The approach line.</param>
        /// <param name="beforeApproachLine">The before approach line.</param>
        /// <param name="convertedPocketNCCodeList">The converted pocket n c code list.</param>
        private void InsertApproachLines(int idOfMaxVector, ContourLine midPointLine, ContourLine approachLine, ContourLine beforeApproachLine, ref System.Collections.Generic.List<ContourLine> convertedPocketNCCodeList)
        {
            // All three go in at idOfMaxVector - 1, each pushing the earlier ones down, so the
            // final order is before-approach, approach, mid-point. With list A,B,C and index 2 the
            // result is A, before, approach, mid, B, C. Index 0 would make the position -1 and
            // throw.
            if (midPointLine.CurrentContour.Count > 0)
            {
                convertedPocketNCCodeList.Insert(idOfMaxVector - 1, midPointLine);
            }
            if (approachLine.CurrentContour.Count > 0)
            {
                convertedPocketNCCodeList.Insert(idOfMaxVector - 1, approachLine);
            }
            if (beforeApproachLine.CurrentContour.Count > 0)
            {
                convertedPocketNCCodeList.Insert(idOfMaxVector - 1, beforeApproachLine);
            }
        }

        /// <summary>
        /// Inserts the abandon lines.
        /// </summary>
        /// <param name="idOfMaxVector">The id of maximum vector.</param>
        /// <param name="abandonLine">The abandon line.</param>
        /// <param name="afterAbandonLine">The after abandon line.</param>
        /// <param name="convertedPocketNCCodeList">The converted pocket n c code list.</param>
        private void InsertAbandonLines(int idOfMaxVector, ContourLine abandonLine, ContourLine afterAbandonLine, ref System.Collections.Generic.List<ContourLine> convertedPocketNCCodeList)
        {
            // addedLines counts only the non-empty lines, so an empty abandon line from the
            // tangential path is not moved.
            int addedLines = 0;
            if (afterAbandonLine.CurrentContour.Count > 0)
            {
                convertedPocketNCCodeList.Insert(0, afterAbandonLine);
                ++addedLines;
            }
            if (abandonLine.CurrentContour.Count > 0)
            {
                convertedPocketNCCodeList.Insert(0, abandonLine);
                ++addedLines;
            }

            // The added lines sit at the front after the inserts; the rotation moves them to the
            // end. List A,B plus abandon and after-abandon gives A, B, abandon, after.
            System.Collections.Generic.List<ContourLine> replacedPocketNCCodeList = convertedPocketNCCodeList.GetRange(addedLines, convertedPocketNCCodeList.Count - addedLines);
            replacedPocketNCCodeList.AddRange(convertedPocketNCCodeList.GetRange(0, addedLines));
            convertedPocketNCCodeList.RemoveRange(0, convertedPocketNCCodeList.Count);
            convertedPocketNCCodeList.AddRange(replacedPocketNCCodeList);

        }

        /// <summary>
        /// Inserts the approach abandon lines.
        /// </summary>
        /// <param name="idOfMaxVector">The id of maximum vector.</param>
        /// <param name="midPointLine">The mid point line.</param>
        /// <param name="midPointEndLine">The mid point end line.</param>
        /// <param name="approachLine">The approach line.</param>
        /// <param name="beforeApproachLine">The before approach line.</param>
        /// <param name="abandonLine">The abandon line.</param>
        /// <param name="afterAbandonLine">The after abandon line.</param>
        /// <param name="convertedPocketNCCodeList">The converted pocket n c code list.</param>
        private void InsertApproachAbandonLines(int idOfMaxVector, ContourLine midPointLine, ContourLine midPointEndLine, ContourLine approachLine, ContourLine beforeApproachLine, ContourLine abandonLine, ContourLine afterAbandonLine, ref System.Collections.Generic.List<ContourLine> convertedPocketNCCodeList, bool isFullCircle = false)
        {
            // Insert order builds, from idOfMaxVector k: midPointEnd, abandon, afterAbandon,
            // beforeApproach, approach, midPoint, then the old line k.
            convertedPocketNCCodeList.Insert(idOfMaxVector, midPointLine);
            convertedPocketNCCodeList.Insert(idOfMaxVector, midPointEndLine);
            convertedPocketNCCodeList.Insert(idOfMaxVector + 1, approachLine);
            convertedPocketNCCodeList.Insert(idOfMaxVector + 1, beforeApproachLine);
            convertedPocketNCCodeList.Insert(idOfMaxVector + 1, abandonLine);
            convertedPocketNCCodeList.Insert(idOfMaxVector + 2, afterAbandonLine);

            // The tail from k+3 starts with beforeApproach; taking it first and then the head
            // 0..k+2 gives before, approach, mid, old k…end, old 0…k-1, midPointEnd, abandon,
            // after. List A,B,C with k = 1 gives before, approach, mid, B, C, A, midEnd, abandon,
            // after.
            int new_idOfMaxVector = idOfMaxVector + 3;
            System.Collections.Generic.List<ContourLine> replacedPocketNCCodeList = convertedPocketNCCodeList.GetRange(new_idOfMaxVector, convertedPocketNCCodeList.Count - new_idOfMaxVector);
            // Break first if explicction is a full circle
            if (isFullCircle)
            {
                // Drops the last entry of the tail, which is the last line of the original list.
                replacedPocketNCCodeList.RemoveAt(replacedPocketNCCodeList.Count - 1);
            }
            replacedPocketNCCodeList.AddRange(convertedPocketNCCodeList.GetRange(0, new_idOfMaxVector));
            // The list is cleared and refilled in place, so the caller's list object keeps its
            // identity.
            convertedPocketNCCodeList.RemoveRange(0, convertedPocketNCCodeList.Count);
            convertedPocketNCCodeList.AddRange(replacedPocketNCCodeList);
        }

        /// <summary>
        /// Repeats the contour.
        /// </summary>
        /// <param name="nrOfPasses">The nr of passes.</param>
        /// <param name="convertedPocketNCCodeList">The converted pocket n c code list.</param>
        private void RepeatContour(double nrOfPasses, ref System.Collections.Generic.List<ContourLine> convertedPocketNCCodeList)
        {
            // Starts with one copy of the current entries, then appends the original list once per
            // extra pass.
            System.Collections.Generic.List<ContourLine> temporaryPocketNCCodeList = new System.Collections.Generic.List<ContourLine>(convertedPocketNCCodeList);
            // nrOfPasses is a double, so a fraction rounds up: 2.5 loops while i < 1.5, giving i =
            // 0 and 1, three passes in total.
            for (int i = 0; i < nrOfPasses - 1; i++)
            {
                for (int j = 0; j < convertedPocketNCCodeList.Count; j++)
                {
                    temporaryPocketNCCodeList.Add(convertedPocketNCCodeList[j]);
                }
            }
            // The ref parameter now points to the new list; the caller's variable sees the
            // repeated list, while the original list object is left as it was.
            convertedPocketNCCodeList = temporaryPocketNCCodeList;
        }
    }
}
