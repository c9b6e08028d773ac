/*
 * Generates G-code text for roughing, finishing and chamfering a pocket with three walls and two
 * rounded inner corners, whose open side faces one of four directions keyed T1 to T4. Each path
 * method re-reads the feature from the first word list of geometryLine through GetInputs.
 * GetInputs moves the start from the middle of the opening to its corner and can shrink the
 * feature by a stock offset. Roughing builds U-shaped passes with GetT1T3PathPoints or
 * GetT2T4PathPoints and repeats them at each depth level, then clears corner material with the
 * radius helpers when the corner radius is larger than the tool radius. Finishing and chamfering
 * move over the opening with PositionAboveFeature and trace the walls with GetContour or
 * GetChamferCode. The only state the methods share is the reader and the three axis-letter
 * properties.
 */
using SELRADOR.MachinePostProc;
using SELRADOR.SubOpData.ContourPanelInputlistItem;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SELRADOR.SubOpData.OpenGeomMillingPanelInputListItem
{
    /// <summary>
    /// Holds the axis letters for one machine setup and produces the pocket programs from them. The
    /// generators keep their per-call data in locals, not in fields of this class, so one instance
    /// can build several programs in a row.
    /// </summary>
    internal class ThreeSideMillingCode
    {
        #region Fields
        /// <summary>
        /// Shared helper used to turn word values into doubles, to build the list of depth levels
        /// and to post-process finished text; most methods reach it either directly or through
        /// GetInputs.
        /// </summary>
        SELRADOR.MachinePostProc.NCCodeRader reader = new SELRADOR.MachinePostProc.NCCodeRader();
        #endregion

        /// <summary>
        /// Axis letters put in front of each plane or depth coordinate the generators emit. For
        /// example, FirstAxis "X" and a value of 12.5 give the word X12.5. FirstAxis and SecondAxis
        /// are the plane the pocket lies in, and WorkingAxis is the axis used for plunges and
        /// retracts.
        /// </summary>
        public string FirstAxis { get; set; }
        public string SecondAxis { get; set; }
        public string WorkingAxis { get; set; }

        /// <summary>
        /// Stores the three letters without checking them; a null letter concatenates as an empty
        /// string, so its coordinates would appear with no address.
        /// </summary>
        public ThreeSideMillingCode(string iFirstAxis, string iSecondAxis, string iWorkingAxis)
        {
            FirstAxis = iFirstAxis;
            SecondAxis = iSecondAxis;
            WorkingAxis = iWorkingAxis;
        }

        #region Methods
        /// <summary>
        /// Roughs the pocket in several steps. It reads the feature shrunk by offset, works out how
        /// many radial passes fit, and builds four point lists that describe U-shaped passes. It
        /// then repeats every pass at each level returned by reader.CutDepthList. If the corner
        /// radius is larger than the tool radius, a second block mills the corner material.
        /// clearance is a height above the feature top, and depthOfCut may be "-1" to take the full
        /// depth as the step.
        /// </summary>
        public string GetThreeSideRoughCode(List<List<CNCWord>> geometryLine, double toolDiam, double cutWidth, string depthOfCut, double offset, double bottomAllowance,
                                            double clearance, string direction)
        {
            string code = "";
            // The roughing text starts with an empty line; the finishing and chamfer text does
            // not.
            code += "\r\n";

            string side = "";
            double radius = 0;
            double startFirstAxis = 0;
            double startSecndAxis = 0;
            double length = -1;
            double width = -1;
            double bottompoint = 0;
            double toWorkplane = 0;

            // GetInputs fills these values with the stock offset already applied; length and width
            // stay at -1 only if geometryLine has no L or W word.
            GetInputs(geometryLine, offset, ref side, ref radius, ref startFirstAxis, ref startSecndAxis, ref length, ref width, ref bottompoint, ref toWorkplane);

            // zPoint is the top of the feature: the bottom Z plus the B depth. For example, Z-20
            // and B20 give 0, and a clearance of 5 then becomes the absolute height 5 on the
            // working axis.
            double zPoint = bottompoint + toWorkplane;
            clearance += zPoint;

            // The last roughing level stops bottomAllowance above the floor; for example, a floor
            // of -20 with an allowance of 0.5 gives -19.5.
            double depthAllowance = bottompoint + bottomAllowance;

            // The string "-1" selects a step equal to the full depth toWorkplane.
            if (depthOfCut == "-1")
                depthOfCut = toWorkplane.ToString();

            // Number of radial passes. When the opening is more than twice as long as the pocket
            // is deep, the count is based on the depth. Otherwise it is the half opening less a
            // tool radius, divided by the step and rounded up.
            int nrOfRadialCuts;
            if (side == "T1" || side == "T3")
            {
                // Shallow-and-wide case for T1/T3. For example, width 15, radius 5, tool 10 and
                // step 4 give (15 - 5 + 5) / 4 = 3.75, which rounds down to 3 passes.
                if (length / 2 > width)
                    nrOfRadialCuts = (int)Math.Floor(((width - radius + toolDiam / 2) / cutWidth));
                else
                {
                    // Example: length 40 and tool 10 give noCutWidth 15. 15 / 4 = 3.75 has a
                    // fraction, so 3 + 1 = 4 passes. With length 42, 16 / 4 = 4 exactly, which
                    // also gives 4.
                    double noCutWidth = (length - toolDiam) / 2;
                    if ((noCutWidth / cutWidth) % 1 != 0)
                        nrOfRadialCuts = (int)Math.Floor(noCutWidth / cutWidth) + 1;
                    else
                        nrOfRadialCuts = (int)Math.Floor(noCutWidth / cutWidth);
                }
            }
            else
            {
                // Same rule with the axes exchanged for T2/T4, where the opening runs along width
                // and the pocket extends along length.
                if (width / 2 > length)
                    nrOfRadialCuts = (int)Math.Floor(((length - radius + toolDiam / 2) / cutWidth));
                else
                {
                    double noCutWidth = (width - toolDiam) / 2;

                    if ((noCutWidth / cutWidth) % 1 != 0)
                        nrOfRadialCuts = (int)Math.Floor(noCutWidth / cutWidth) + 1;
                    else
                        nrOfRadialCuts = (int)Math.Floor(noCutWidth / cutWidth);
                }
            }

            // Filled with four lists in pass order: entry outside the opening, first inner point,
            // second inner point, and exit back outside. Index i in every list belongs to the same
            // pass.
            List<List<MyVector>> pointLists = new List<List<MyVector>>();
            if (side == "T1" || side == "T3")
                GetT1T3PathPoints(geometryLine, cutWidth, toolDiam, nrOfRadialCuts, offset, ref pointLists);
            else
                GetT2T4PathPoints(geometryLine, cutWidth, toolDiam, nrOfRadialCuts, offset, ref pointLists);

            // Reversing the outer list swaps entry with exit and first inner point with second, so
            // every pass runs the other way round; the per-pass index i is unaffected.
            if (direction == "DOWN")
                pointLists.Reverse();

            // Each returned string is written as it is as the working-axis value of a plunge, so
            // the full set of radial passes is repeated once per level.
            List<string> depthList = reader.CutDepthList((zPoint).ToString(), (depthAllowance).ToString(), (depthOfCut).ToString());
            // Rapid to the absolute clearance height before the first move in the plane.
            code += "G0 " + WorkingAxis + clearance + "\r\n";
            foreach (string depth in depthList)
            {
                // Rapid to the entry point of the first pass. pointLists[0] needs at least one
                // point, or the indexer throws ArgumentOutOfRangeException. The list is empty when
                // the narrow case yields zero passes and the step is at most half the tool.
                code += "G0 " + FirstAxis + pointLists[0][0].x + " " + SecondAxis + pointLists[0][0].y + "\r\n";
                code += "G0 " + FirstAxis + pointLists[0][0].x + " " + SecondAxis + pointLists[0][0].y + "\r\n";
                // The plunge is a feed move made at the entry point, which lies one tool diameter
                // outside the opening.
                code += "G1 " + WorkingAxis + depth + "\r\n";

                // Each pass rapids to its entry point, then feeds through both inner points and
                // back out. The four lists have the same count because the path helpers apply
                // identical conditions to each of them.
                for (int i = 0; i < pointLists[0].Count; i++)
                {
                    code += "G0 " + FirstAxis + pointLists[0][i].x + " " + SecondAxis + pointLists[0][i].y + "\r\n";
                    code += "G1 " + FirstAxis + pointLists[1][i].x + " " + SecondAxis + pointLists[1][i].y + "\r\n";
                    code += "G1 " + FirstAxis + pointLists[2][i].x + " " + SecondAxis + pointLists[2][i].y + "\r\n";
                    code += "G1 " + FirstAxis + pointLists[3][i].x + " " + SecondAxis + pointLists[3][i].y + "\r\n";
                }

            }

            // Retract, then a parenthesised marker line that separates the roughing passes from
            // the corner block.
            code += "G0 " + WorkingAxis + clearance + "\r\n";
            code += "(------------)\r\n";

            //Cut radius
            if (radius > toolDiam / 2)
            {
                if (side == "T1" || side == "T3")
                    code += GenerateT1T3RadiusMillingCode(geometryLine, cutWidth, toolDiam, depthList, clearance, direction, offset);
                else
                    code += GenerateT2T4RadiusMillingCode(geometryLine, cutWidth, toolDiam, depthList, clearance, direction, offset);
            }

            // Applied to the combined text, including the radius block, which the radius helper
            // has already processed on its own.
            code = reader.CommaToDot(code);
            return code;
        }

        /// <summary>
        /// Finishes the walls with no stock offset. At each level of the depth list, GetContour
        /// makes one compensated pass along all three walls, starting and ending outside the
        /// opening. cutWidth is not read.
        /// </summary>
        public string GetThreeSideFinishCode(List<List<CNCWord>> geometryLine, double toolDiam, double cutWidth, string depthOfCut, double bottomAllowance,
                                             double clearance, string direction)
        {
            string side = "";
            double radius = 0;
            double startFirstAxis = 0;
            double startSecndAxis = 0;
            double length = -1;
            double width = -1;
            double bottompoint = 0;
            double toWorkplane = 0;

            // Offset 0 is used here and in GetContour, so the finishing pass follows the nominal
            // walls.
            GetInputs(geometryLine, 0, ref side, ref radius, ref startFirstAxis, ref startSecndAxis, ref length, ref width, ref bottompoint, ref toWorkplane);

            double zPoint = bottompoint + toWorkplane;
            clearance += zPoint;

            // Same bottom-allowance rule as roughing: the last level sits bottomAllowance above
            // the floor.
            double depthAllowance = bottompoint + bottomAllowance;

            List<string> depthList = reader.CutDepthList((zPoint).ToString(), (depthAllowance).ToString(), (depthOfCut).ToString());

            string code = "";
            // Retract first; PositionAboveFeature then moves over the opening centre and repeats
            // the clearance move.
            code += "G0 " + WorkingAxis + clearance + "\r\n";
            code += PositionAboveFeature(startFirstAxis, startSecndAxis, toolDiam, side, width, length, clearance);
            foreach (string depth in depthList)
            {
                // Each level repeats the complete contour with its own plunge, lead-in and
                // lead-out. No retract is emitted between levels, so the next rapid runs at the
                // previous depth beside the opening.
                code += GetContour(geometryLine, toolDiam, depth, 0, direction);
            }

            // This last line has no line break, so any text the caller appends continues on the
            // same line unless it starts with one.
            code += "G0 " + WorkingAxis + clearance;
            code = reader.CommaToDot(code);
            return code;
        }

        /// <summary>
        /// Chamfers the top edge in a single pass at cuttingPlunge below the feature top.
        /// cuttingDiam sets both the approach point and how far the path stays from the walls.
        /// toolDiam is passed on but not read by GetChamferCode.
        /// </summary>
        public string GetThreeSideChamferCode(List<List<CNCWord>> geometryLine, double toolDiam, double cuttingDiam,
                                              double clearance, string direction, double cuttingPlunge)
        {
            string side = "";
            double radius = 0;
            double startFirstAxis = 0;
            double startSecndAxis = 0;
            double length = -1;
            double width = -1;
            double bottompoint = 0;
            double toWorkplane = 0;

            GetInputs(geometryLine, 0, ref side, ref radius, ref startFirstAxis, ref startSecndAxis, ref length, ref width, ref bottompoint, ref toWorkplane);

            double zPoint = bottompoint + toWorkplane;
            clearance += zPoint;

            // For example, a top of 0 and a cuttingPlunge of 1.5 give a chamfer depth of -1.5. A
            // single depth string is handed on, so no depth list is used.
            double depth = zPoint - cuttingPlunge;

            string code = "";
            // PositionAboveFeature emits its move in the plane before its clearance move, and no
            // working-axis rapid precedes it in this method.
            code += PositionAboveFeature(startFirstAxis, startSecndAxis, cuttingDiam, side, width, length, clearance);
            code += GetChamferCode(geometryLine, toolDiam, cuttingDiam, depth.ToString(), clearance, direction);
            code += "G0 " + WorkingAxis + clearance + "\r\n";

            code = reader.CommaToDot(code);

            return code;
        }

        /// <summary>
        /// Traces the three walls inset by half of cuttingDiam, with corner arcs whose centre
        /// offset is the radius minus half of cuttingDiam. The path starts cuttingDiam + 5 outside
        /// the opening and ends the same distance outside at its far end. UP uses clockwise G2
        /// arcs; other values use G3 and start from the other end.
        /// </summary>
        private string GetChamferCode(List<List<CNCWord>> geometryLine, double toolDiam, double cuttingDiam, string depth, double clearance, string direction)
        {
            string side = "";
            double radius = 0;
            double startFirstAxis = 0;
            double startSecndAxis = 0;
            double length = -1;
            double width = -1;
            double bottompoint = 0;
            double toWorkplane = 0;

            GetInputs(geometryLine, 0, ref side, ref radius, ref startFirstAxis, ref startSecndAxis, ref length, ref width, ref bottompoint, ref toWorkplane);

            // Side sign: 1 for T1 and T4, -1 for T2 and T3, so one set of formulas serves opposite
            // sides. T1/T3 enter along the first axis and T2/T4 along the second.
            int s = 1;
            if (side == "T2" || side == "T3")
                s = -1;

            double halfCuttingDiam = cuttingDiam / 2;

            string code = "";
            if (direction == "UP")
            {
                // For T1/T3, the two end walls run along the first axis and the back wall along
                // the second axis, width away from the opening.
                if (side == "T1" || side == "T3")
                {
                    //Move to XY start position
                    code += "G0 " + FirstAxis + (startFirstAxis + s * cuttingDiam + s * 5) + " " + SecondAxis + (startSecndAxis + s * halfCuttingDiam) + "\r\n";

                    //Move to Z start position
                    code += "G1 " + WorkingAxis + depth + "\r\n";

                    //Move to start of chamfer
                    code += "G1 " + FirstAxis + (startFirstAxis - s * width + s * radius) + "\r\n";

                    //Make first arc
                    code += "G2 " + FirstAxis + (startFirstAxis - s * width + s * halfCuttingDiam) + " " + SecondAxis +
                    (startSecndAxis + s * radius) + " I0 J" + s * (radius - halfCuttingDiam) + "\r\n";

                    //Line to end of first arc
                    code += "G1 " + SecondAxis + (startSecndAxis + s * (length - radius)) + "\r\n";

                    //Make second arc
                    code += "G2 " + FirstAxis + (startFirstAxis + s * (-width + radius)) + " " + SecondAxis +
                    (startSecndAxis + s * length - s * halfCuttingDiam) + " I" + s * (radius - halfCuttingDiam) + " J0\r\n";

                    //Move to end of plate
                    code += "G1 " + FirstAxis + (startFirstAxis + s * cuttingDiam + s * 5) + "\r\n";

                    //Lift off
                    code += "G0 " + WorkingAxis + clearance + "\r\n";
                }

                else
                {
                    //Move to XY start position
                    code += "G0 " + FirstAxis + (startFirstAxis - s * halfCuttingDiam) + " " + SecondAxis + (startSecndAxis + s * cuttingDiam + s * 5) + "\r\n";

                    //Move to Z start position
                    code += "G1 " + WorkingAxis + depth + "\r\n";

                    //Move to start of chamfer
                    code += "G1 " + SecondAxis + (startSecndAxis - s * length + s * radius) + "\r\n";

                    //Make first arc
                    code += "G2 " + FirstAxis + (startFirstAxis - s * radius) + " " + SecondAxis +
                    (startSecndAxis - s * length + s * halfCuttingDiam) + " I" + (-s * (radius - halfCuttingDiam)) + "J0\r\n";

                    //Line to end of first arc
                    code += "G1 " + FirstAxis + (startFirstAxis + s * (-width + radius)) + "\r\n";

                    //Make second arc
                    code += "G2 " + FirstAxis + (startFirstAxis - s * width + s * halfCuttingDiam) + " " + SecondAxis +
                    (startSecndAxis + s * (-length + radius)) + " I0 J" + s * (radius - halfCuttingDiam) + "\r\n";

                    //Move to end of plate
                    code += "G1 " + SecondAxis + (startSecndAxis + s * cuttingDiam + s * 5) + "\r\n";

                    //Lift off
                    code += "G0 " + WorkingAxis + clearance + "\r\n";
                }
            }

            else
            {
                // Non-UP direction: starts at the far end of the opening, at start + s * length,
                // and cuts the walls in reverse order with G3 arcs.
                if (side == "T1" || side == "T3")
                {
                    //Move to XY start position
                    code += "G0 " + FirstAxis + (startFirstAxis + s * cuttingDiam + s * 5) + " " + SecondAxis + (startSecndAxis + s * length - s * halfCuttingDiam) + "\r\n";

                    //Move to Z start position
                    code += "G1 " + WorkingAxis + depth + "\r\n";

                    //Move to start of chamfer
                    code += "G1 " + FirstAxis + (startFirstAxis - s * width + s * radius) + "\r\n";

                    //Make first arc
                    code += "G3 " + FirstAxis + (startFirstAxis - s * width + s * halfCuttingDiam) + " " + SecondAxis +
                    (startSecndAxis + s * (length - radius)) + " I0 J" + -s * (radius - halfCuttingDiam) + "\r\n";

                    //Line to end of first arc
                    code += "G1 " + SecondAxis + (startSecndAxis + s * radius) + "\r\n";

                    //Make second arc
                    code += "G3 " + FirstAxis + (startFirstAxis - s * width + s * radius) + " " + SecondAxis +
                    (startSecndAxis + s * halfCuttingDiam) + " I" + s * (radius - halfCuttingDiam) + " J0\r\n";

                    //Move to end of plate
                    code += "G1 " + FirstAxis + (startFirstAxis + s * cuttingDiam + s * 5) + "\r\n";

                    //Lift off
                    code += "G0 " + WorkingAxis + clearance + "\r\n";
                }

                else
                {
                    //Move to XY start position
                    code += "G0 " + FirstAxis + (startFirstAxis - s * width + s * halfCuttingDiam) + " " + SecondAxis + (startSecndAxis + s * cuttingDiam + s * 5) + "\r\n";

                    //Move to Z start position
                    code += "G1 " + WorkingAxis + depth + "\r\n";

                    //Move to start of chamfer
                    code += "G1 " + SecondAxis + (startSecndAxis - s * length + s * radius) + "\r\n";

                    //Make first arc
                    code += "G3 " + FirstAxis + (startFirstAxis - s * width + s * radius) + " " + SecondAxis +
                    (startSecndAxis - s * length + s * halfCuttingDiam) + " I" + s * (radius - halfCuttingDiam) + "J0\r\n";

                    //Line to end of first arc
                    code += "G1 " + FirstAxis + (startFirstAxis - s * radius) + "\r\n";

                    //Make second arc
                    code += "G3 " + FirstAxis + (startFirstAxis - s * halfCuttingDiam) + " " + SecondAxis +
                    (startSecndAxis - s * length + s * radius) + " I0 J" + s * (radius - halfCuttingDiam) + "\r\n";

                    //Move to end of plate
                    code += "G1 " + SecondAxis + (startSecndAxis + s * cuttingDiam + s * 5) + "\r\n";

                    //Lift off
                    code += "G0 " + WorkingAxis + clearance + "\r\n";
                }
            }
            // Applied here and again by GetThreeSideChamferCode on the combined text.
            code = reader.CommaToDot(code);

            return code;
        }

        /// <summary>
        /// Returns an empty string whatever geometryLine holds; the argument is not read.
        /// </summary>
        public string GetThreeSideBottomFinishCode(List<List<CNCWord>> geometryLine)
        {
            string code = "";
            return code;
        }

        #region Help methods
        /// <summary>
        /// Fills pointLists with the four point lists for T1/T3 roughing. Entry and exit points lie
        /// one tool diameter outside the opening on the first axis, and the two inner points lie
        /// toward the back wall. In the narrow case, passes form nested U-shapes that step outward
        /// toward all three walls. Otherwise the first pass runs straight in at the centre of the
        /// opening, and later passes widen toward the ends and reach deeper.
        /// </summary>
        private void GetT1T3PathPoints(List<List<CNCWord>> geometryLine, double cutWidth, double toolDiam, int nrOfRadialCuts,
                                       double offset, ref List<List<MyVector>> pointLists)
        {
            string side = "";
            double radius = 0;
            double startFirstAxis = 0;
            double startSecndAxis = 0;
            double length = -1;
            double width = -1;
            double bottompoint = 0;
            double toWorkplane = 0;

            GetInputs(geometryLine, offset, ref side, ref radius, ref startFirstAxis, ref startSecndAxis, ref length, ref width, ref bottompoint, ref toWorkplane);

            List<MyVector> leftPoints = new List<MyVector>();
            List<MyVector> topPoints = new List<MyVector>();
            List<MyVector> rightPoint = new List<MyVector>();
            List<MyVector> botPoints = new List<MyVector>();

            // width becomes the back-wall distance less the corner radius plus one tool radius;
            // the last pass centre sits half a tool inside this value. For example, width 30,
            // radius 5 and tool 10 keep 30; with radius 8 it becomes 27, putting the last pass 22
            // from the opening instead of 25.
            width = width - radius + toolDiam / 2;
            // In the narrow case, cutRatio decides whether the extra index nrOfRadialCuts is used
            // (step more than half the tool), or is dropped and the last pass pinned half a tool
            // from the wall.
            double cutRatio = cutWidth / toolDiam;
            // +1 for T1, -1 for any other side. A T1 pocket extends toward lower first-axis values
            // and higher second-axis values from the start corner; T3 is the mirror image.
            int enterX = side == "T1" ? 1 : -1;

            // Entry points: the first-axis value is fixed one tool diameter outside the opening,
            // and the second-axis value gives each pass's distance from the start corner.
            for (int i = 0; i < nrOfRadialCuts + 1; i++)
            {
                MyVector point = new MyVector();
                point.x = startFirstAxis + enterX * toolDiam;

                // Narrow case: pass i sits (nrOfRadialCuts - i) steps from the start corner, and
                // the final pass is pinned half a tool from it. For example, nr 3, step 6 and tool
                // 10 give 18, 12, 6, then 5.
                if (length / 2 > width)
                {
                    if (cutRatio > 0.5)
                    {
                        if (i == nrOfRadialCuts)
                            point.y = startSecndAxis + enterX * toolDiam / 2;
                        else
                            point.y = startSecndAxis + enterX * (nrOfRadialCuts - i) * cutWidth;

                        leftPoints.Add(point);
                    }
                    else if (i < nrOfRadialCuts)
                    {
                        // With a step of at most half the tool, only nrOfRadialCuts points are
                        // made. Any pass nearer than half a tool to the wall is pinned at half a
                        // tool, and the last one always is. For example, nr 4, step 2 and tool 10
                        // give 8, 6, 5, 5.
                        if (i == nrOfRadialCuts - 1 || (nrOfRadialCuts - i) * cutWidth < toolDiam / 2)
                            point.y = startSecndAxis + enterX * toolDiam / 2;
                        else
                            point.y = startSecndAxis + enterX * (nrOfRadialCuts - i) * cutWidth;

                        leftPoints.Add(point);
                    }
                }
                else
                {
                    // Wide case: passes start on the centre of the opening and move one step per
                    // pass toward the start-corner end, with the last one half a tool from it. For
                    // example, length 40, step 4, nr 4 and tool 10 give 20, 16, 12, 8, 5.
                    if (i == nrOfRadialCuts)
                        point.y = startSecndAxis + enterX * toolDiam / 2;
                    else
                        point.y = startSecndAxis + enterX * length / 2 - enterX * i * cutWidth;

                    leftPoints.Add(point);
                }
            }

            // First inner points: the first axis counts back from the back wall. The second axis
            // equals the entry point of the same pass, so the move from entry to here is a
            // straight feed along the first axis.
            for (int i = 0; i < nrOfRadialCuts + 1; i++)
            {
                MyVector point = new MyVector();
                if (length / 2 > width)
                {
                    if (cutRatio > 0.5)
                    {
                        if (i == nrOfRadialCuts)
                        {
                            point.x = startFirstAxis - enterX * width + enterX * toolDiam / 2;
                            point.y = startSecndAxis + enterX * toolDiam / 2;
                        }
                        else
                        {
                            point.x = startFirstAxis - enterX * width + enterX * (nrOfRadialCuts - i) * cutWidth;
                            point.y = startSecndAxis + enterX * (nrOfRadialCuts - i) * cutWidth;
                        }

                        topPoints.Add(point);
                    }
                    else if (i < nrOfRadialCuts)
                    {
                        if (i == nrOfRadialCuts - 1 || (nrOfRadialCuts - i) * cutWidth < toolDiam / 2)
                        {
                            point.x = startFirstAxis - enterX * width + enterX * toolDiam / 2;
                            point.y = startSecndAxis + enterX * toolDiam / 2;
                        }
                        else
                        {
                            point.x = startFirstAxis - enterX * width + enterX * (nrOfRadialCuts - i) * cutWidth;
                            point.y = startSecndAxis + enterX * (nrOfRadialCuts - i) * cutWidth;
                        }

                        topPoints.Add(point);
                    }
                }
                else
                {
                    if (i == nrOfRadialCuts)
                    {
                        point.x = startFirstAxis - enterX * width + enterX * toolDiam / 2;
                        point.y = startSecndAxis + enterX * toolDiam / 2;
                    }
                    else
                    {
                        // Wide case: depth grows one step per pass. For example, adjusted width
                        // 30, tool 10, step 4 and nr 4 give distances from the opening of 30 - 5 -
                        // 16 = 9, then 13, 17, 21, and 25 for the last pass.
                        point.x = startFirstAxis - enterX * width + enterX * toolDiam / 2 + enterX * (nrOfRadialCuts - i) * cutWidth;
                        point.y = startSecndAxis + enterX * length / 2 - enterX * i * cutWidth;
                    }

                    topPoints.Add(point);
                }
            }

            // Second inner points mirror the first ones about the centre of the opening. The first
            // axis is identical, and the second axis is measured back from the far end at length.
            for (int i = 0; i < nrOfRadialCuts + 1; i++)
            {
                MyVector point = new MyVector();
                if (length / 2 > width)
                {
                    if (cutRatio > 0.5)
                    {
                        if (i == nrOfRadialCuts)
                        {
                            point.x = startFirstAxis - enterX * width + enterX * toolDiam / 2;
                            point.y = startSecndAxis + enterX * length - enterX * toolDiam / 2;
                        }
                        else
                        {
                            point.x = startFirstAxis - enterX * width + enterX * (nrOfRadialCuts - i) * cutWidth;
                            point.y = startSecndAxis + enterX * length - enterX * (nrOfRadialCuts - i) * cutWidth;
                        }

                        rightPoint.Add(point);
                    }
                    else if (i < nrOfRadialCuts)
                    {
                        if (i == nrOfRadialCuts - 1 || (nrOfRadialCuts - i) * cutWidth < toolDiam / 2)
                        {
                            point.x = startFirstAxis - enterX * width + enterX * toolDiam / 2;
                            point.y = startSecndAxis + enterX * length - enterX * toolDiam / 2;
                        }
                        else
                        {
                            point.x = startFirstAxis - enterX * width + enterX * (nrOfRadialCuts - i) * cutWidth;
                            point.y = startSecndAxis + enterX * length - enterX * (nrOfRadialCuts - i) * cutWidth;
                        }

                        rightPoint.Add(point);
                    }
                }
                else
                {
                    if (i == nrOfRadialCuts)
                    {
                        point.x = startFirstAxis - enterX * width + enterX * toolDiam / 2;
                        point.y = startSecndAxis + enterX * length - enterX * toolDiam / 2;
                    }
                    else
                    {
                        point.x = startFirstAxis - enterX * width + enterX * (toolDiam / 2) + enterX * (nrOfRadialCuts - i) * cutWidth;
                        point.y = startSecndAxis + enterX * length / 2 + enterX * i * cutWidth;
                    }

                    rightPoint.Add(point);
                }
            }

            // Exit points: back outside at the entry's first-axis value, level with the second
            // inner point on the second axis, which closes the U of each pass.
            for (int i = 0; i < nrOfRadialCuts + 1; i++)
            {
                MyVector point = new MyVector();
                point.x = startFirstAxis + enterX * toolDiam;
                if (length / 2 > width)
                {
                    if (cutRatio > 0.5)
                    {
                        if (i == nrOfRadialCuts)
                            point.y = startSecndAxis + enterX * length - enterX * toolDiam / 2;
                        else
                            point.y = startSecndAxis + enterX * length - enterX * (nrOfRadialCuts - i) * cutWidth;

                        botPoints.Add(point);
                    }
                    else if (i < nrOfRadialCuts)
                    {
                        if (i == nrOfRadialCuts - 1 || (nrOfRadialCuts - i) * cutWidth < toolDiam / 2)
                            point.y = startSecndAxis + enterX * length - enterX * toolDiam / 2;
                        else
                            point.y = startSecndAxis + enterX * length - enterX * (nrOfRadialCuts - i) * cutWidth;

                        botPoints.Add(point);
                    }
                }
                else
                {
                    if (i == nrOfRadialCuts)
                        point.y = startSecndAxis + enterX * length - enterX * toolDiam / 2;
                    else
                        point.y = startSecndAxis + enterX * length / 2 + enterX * i * cutWidth;

                    botPoints.Add(point);
                }
            }

            // The order matters: GetThreeSideRoughCode treats list 0 as entry, 1 and 2 as the
            // inner points and 3 as exit, and reverses this order for DOWN.
            pointLists.Add(leftPoints);
            pointLists.Add(topPoints);
            pointLists.Add(rightPoint);
            pointLists.Add(botPoints);
        }

        /// <summary>
        /// Same construction as GetT1T3PathPoints with the axes exchanged. The opening runs along
        /// the first axis, the pocket extends along the second by length, and entry and exit points
        /// sit one tool diameter outside on the second axis.
        /// </summary>
        private void GetT2T4PathPoints(List<List<CNCWord>> geometryLine, double cutWidth, double toolDiam, int nrOfRadialCuts,
                                       double offset, ref List<List<MyVector>> pointLists)
        {
            string side = "";
            double radius = 0;
            double startFirstAxis = 0;
            double startSecndAxis = 0;
            double length = -1;
            double width = -1;
            double bottompoint = 0;
            double toWorkplane = 0;

            GetInputs(geometryLine, offset, ref side, ref radius, ref startFirstAxis, ref startSecndAxis, ref length, ref width, ref bottompoint, ref toWorkplane);

            List<MyVector> leftPoints = new List<MyVector>();
            List<MyVector> topPoints = new List<MyVector>();
            List<MyVector> rightPoint = new List<MyVector>();
            List<MyVector> botPoints = new List<MyVector>();

            // length is adjusted the same way as width in the T1/T3 helper; for example, 30 - 5 +
            // 5 = 30 for radius 5 and tool 10.
            length = length - radius + toolDiam / 2;
            double cutRatio = cutWidth / toolDiam;
            // +1 for T2, -1 for any other side. T2 pockets extend toward higher second-axis values
            // from the opening and T4 pockets toward lower ones.
            int enterX = side == "T2" ? 1 : -1;

            for (int i = 0; i < nrOfRadialCuts + 1; i++)
            {
                MyVector point = new MyVector();
                point.y = startSecndAxis - enterX * toolDiam;
                // The narrow or wide decision compares half the opening with the adjusted pocket
                // extent, mirroring the T1/T3 helper.
                if (width / 2 > length)
                {
                    if (cutRatio > 0.5)
                    {
                        if (i == nrOfRadialCuts)
                            point.x = startFirstAxis + enterX * toolDiam / 2;
                        else
                            point.x = startFirstAxis + enterX * (nrOfRadialCuts - i) * cutWidth;

                        leftPoints.Add(point);
                    }
                    else if (i < nrOfRadialCuts)
                    {
                        if (i == nrOfRadialCuts - 1 || (nrOfRadialCuts - i) * cutWidth < toolDiam / 2)
                            point.x = startFirstAxis + enterX * toolDiam / 2;
                        else
                            point.x = startFirstAxis + enterX * (nrOfRadialCuts - i) * cutWidth;

                        leftPoints.Add(point);
                    }
                }
                else
                {
                    if (i == nrOfRadialCuts)
                        point.x = startFirstAxis + enterX * toolDiam / 2;
                    else
                        point.x = startFirstAxis + enterX * width / 2 - enterX * i * cutWidth;

                    leftPoints.Add(point);
                }
            }

            for (int i = 0; i < nrOfRadialCuts + 1; i++)
            {
                MyVector point = new MyVector();
                if (width / 2 > length)
                {
                    if (cutRatio > 0.5)
                    {
                        if (i == nrOfRadialCuts)
                        {
                            point.x = startFirstAxis + enterX * toolDiam / 2;
                            point.y = startSecndAxis + enterX * length - enterX * toolDiam / 2;
                        }
                        else
                        {
                            point.x = startFirstAxis + enterX * (nrOfRadialCuts - i) * cutWidth;
                            point.y = startSecndAxis + enterX * length - enterX * (nrOfRadialCuts - i) * cutWidth;
                        }

                        topPoints.Add(point);
                    }
                    else if (i < nrOfRadialCuts)
                    {
                        if (i == nrOfRadialCuts - 1 || (nrOfRadialCuts - i) * cutWidth < toolDiam / 2)
                        {
                            point.x = startFirstAxis + enterX * toolDiam / 2;
                            point.y = startSecndAxis + enterX * length - enterX * toolDiam / 2;
                        }
                        else
                        {
                            point.x = startFirstAxis + enterX * (nrOfRadialCuts - i) * cutWidth;
                            point.y = startSecndAxis + enterX * length - enterX * (nrOfRadialCuts - i) * cutWidth;
                        }

                        topPoints.Add(point);
                    }
                }
                else
                {
                    if (i == nrOfRadialCuts)
                    {
                        point.x = startFirstAxis + enterX * toolDiam / 2;
                        point.y = startSecndAxis + enterX * length - enterX * toolDiam / 2;
                    }
                    else
                    {
                        // Wide case: the first axis leaves the opening centre toward the start
                        // corner by one step per pass, while the second axis reaches deeper. For
                        // example, adjusted length 30, tool 10, step 4 and nr 4 give 9, 13, 17,
                        // 21, then 25 from the opening.
                        point.x = startFirstAxis + enterX * width / 2 - enterX * i * cutWidth;
                        point.y = startSecndAxis + enterX * length - enterX * (toolDiam / 2) - enterX * (nrOfRadialCuts - i) * cutWidth;
                    }

                    topPoints.Add(point);
                }
            }

            for (int i = 0; i < nrOfRadialCuts + 1; i++)
            {
                MyVector point = new MyVector();
                if (width / 2 > length)
                {
                    if (cutRatio > 0.5)
                    {
                        if (i == nrOfRadialCuts)
                        {
                            point.x = startFirstAxis + enterX * width - enterX * toolDiam / 2;
                            point.y = startSecndAxis + enterX * length - enterX * toolDiam / 2;
                        }
                        else
                        {
                            point.x = startFirstAxis + enterX * width - enterX * (nrOfRadialCuts - i) * cutWidth;
                            point.y = startSecndAxis + enterX * length - enterX * (nrOfRadialCuts - i) * cutWidth;
                        }

                        rightPoint.Add(point);
                    }
                    else if (i < nrOfRadialCuts)
                    {
                        if (i == nrOfRadialCuts - 1 || (nrOfRadialCuts - i) * cutWidth < toolDiam / 2)
                        {
                            point.x = startFirstAxis + enterX * width - enterX * toolDiam / 2;
                            point.y = startSecndAxis + enterX * length - enterX * toolDiam / 2;
                        }
                        else
                        {
                            point.x = startFirstAxis + enterX * width - enterX * (nrOfRadialCuts - i) * cutWidth;
                            point.y = startSecndAxis + enterX * length - enterX * (nrOfRadialCuts - i) * cutWidth;
                        }

                        rightPoint.Add(point);
                    }
                }
                else
                {
                    if (i == nrOfRadialCuts)
                    {
                        point.x = startFirstAxis + enterX * width - enterX * toolDiam / 2;
                        point.y = startSecndAxis + enterX * length - enterX * toolDiam / 2;
                    }
                    else
                    {
                        // Mirror of the first inner point about the opening centre: the first axis
                        // moves away from the centre toward the far end by i steps.
                        point.x = startFirstAxis + enterX * width / 2 + enterX * i * cutWidth;
                        point.y = startSecndAxis + enterX * length - enterX * (toolDiam / 2) - enterX * (nrOfRadialCuts - i) * cutWidth;
                    }

                    rightPoint.Add(point);
                }
            }

            // Exit points lie outside the opening at the entry's second-axis value, level on the
            // first axis with the second inner points.
            for (int i = 0; i < nrOfRadialCuts + 1; i++)
            {
                MyVector point = new MyVector();

                point.y = startSecndAxis - enterX * toolDiam;
                if (width / 2 > length)
                {
                    if (cutRatio > 0.5)
                    {
                        if (i == nrOfRadialCuts)
                            point.x = startFirstAxis + enterX * width - enterX * toolDiam / 2;
                        else
                            point.x = startFirstAxis + enterX * width - enterX * (nrOfRadialCuts - i) * cutWidth;

                        botPoints.Add(point);
                    }
                    else if (i < nrOfRadialCuts)
                    {
                        if (i == nrOfRadialCuts - 1 || (nrOfRadialCuts - i) * cutWidth < toolDiam / 2)
                            point.x = startFirstAxis + enterX * width - enterX * toolDiam / 2;
                        else
                            point.x = startFirstAxis + enterX * width - enterX * (nrOfRadialCuts - i) * cutWidth;

                        botPoints.Add(point);
                    }
                }
                else
                {
                    if (i == nrOfRadialCuts)
                        point.x = startFirstAxis + enterX * width - enterX * toolDiam / 2;
                    else
                        point.x = startFirstAxis + enterX * width / 2 + enterX * i * cutWidth;

                    botPoints.Add(point);
                }
            }

            pointLists.Add(leftPoints);
            pointLists.Add(topPoints);
            pointLists.Add(rightPoint);
            pointLists.Add(botPoints);
        }

        /// <summary>
        /// Mills the corner material of a T1/T3 pocket. secaxis receives first-axis positions
        /// stepped by cutWidth, and GetIntersectionPoints turns each one into a pair of second-axis
        /// values on the corner arcs. At each depth, one arc-line-arc move is cut per pair,
        /// followed by a final arc-line-arc pass. Every arc uses R equal to startFirstAxis minus
        /// the tool radius.
        /// </summary>
        private string GenerateT1T3RadiusMillingCode(List<List<CNCWord>> geometryLine, double cutWidth, double toolDiam, List<string> depthList,
                                                     double clearance, string direction, double offset)
        {
            string code = "";

            string side = "";
            double radius = 0;
            double startFirstAxis = 0;
            double startSecndAxis = 0;
            double length = -1;
            double width = -1;
            double bottompoint = 0;
            double toWorkplane = 0;

            GetInputs(geometryLine, offset, ref side, ref radius, ref startFirstAxis, ref startSecndAxis, ref length, ref width, ref bottompoint, ref toWorkplane);

            List<double> secaxis = new List<double>();

            // enterX is +1 for T3 and -1 otherwise, enterY is -1 for UP and 1 otherwise, and UP
            // uses clockwise G2 arcs while other directions use G3.
            int enterX = side == "T3" ? 1 : -1;
            int enterY = direction == "UP" ? -1 : 1;
            string arcdir = direction == "UP" ? "G2" : "G3";

            // For example, a T3 with startSecndAxis -20, width 30 and startFirstAxis 10 gives
            // firstPos 10 and remaining 0.
            double firstPos = startSecndAxis + enterX * width;
            double toolrad = toolDiam / 2;
            // restOfSurface is positive only when startFirstAxis exceeds one tool diameter;
            // otherwise the per-position passes are skipped at every level and only the final pass
            // is cut.
            double restOfSurface = startFirstAxis - toolDiam;
            double sofar = firstPos;
            double remaining = firstPos - enterX * startFirstAxis; ;

            // T1 steps upward from firstPos plus a tool radius while remaining stays more than one
            // step above the last value; a positive cutWidth is needed for this to end. For
            // example, firstPos -10, remaining 10, toolrad 5 and step 4 give -1, 3, 7; then 7 + 4
            // = 11 is not below 10, so the loop stops.
            if (side == "T1")
            {
                int counter = 1;
                while (remaining > sofar + cutWidth)
                {
                    sofar = firstPos + toolrad + counter * cutWidth;
                    secaxis.Add(sofar);
                    counter++;
                }
            }
            else
            {
                // Other sides step downward from firstPos minus a tool radius while remaining
                // stays more than one step below the last value.
                int counter = 1;
                while (remaining < sofar - cutWidth)
                {
                    sofar = firstPos - toolrad - counter * cutWidth;
                    secaxis.Add(sofar);
                    counter++;
                }
            }

            List<double> pointsSecondAxis = new List<double>();
            // Adds two values per secaxis entry, inserted at the front, so pair s of the result
            // belongs to secaxis[Count - 1 - s]; that is why the loops below index secaxis from
            // the end.
            GetIntersectionPoints(geometryLine, secaxis, toolDiam, offset, ref pointsSecondAxis);

            // For DOWN, the two values of each pair are exchanged, so each pass crosses the corner
            // from the other side.
            if ((direction == "DOWN" && side == "T1") || (direction == "DOWN" && side == "T3"))
            {
                SwapIntersectionOrder(pointsSecondAxis);
            }

            double xCent = 0, yCent = 0;
            // Centre of the opening, which for each side equals the sX and sY read by GetInputs,
            // whatever the offset.
            GetCenterPoints(geometryLine, offset, ref xCent, ref yCent);

            // Distance from the opening centre to a point one tool radius inside the end of the
            // opening; for example, length 40 and tool 10 give 15.
            double yDistOutToCent = length / 2 - toolrad;
            foreach (string depth in depthList)
            {
                if (restOfSurface > 0)
                {
                    int s = 0;
                    for (int k = 0; k < pointsSecondAxis.Count; k += 2)
                    {
                        code += "G0 " + WorkingAxis + clearance + "\r\n";
                        // Each pass rapids to one end of the opening at xCent + enterX * (width -
                        // startFirstAxis) and plunges. It then arcs onto the secaxis position,
                        // feeds across to the pair's second value, arcs out to the opposite end
                        // and retracts.
                        code += "G0 " + FirstAxis + (xCent + enterX * (width - startFirstAxis)) + " " + SecondAxis + (yCent - enterY * enterX * yDistOutToCent) + "\r\n";
                        code += "G1 " + WorkingAxis + depth + "\r\n";
                        code += arcdir + " " + FirstAxis + secaxis[secaxis.Count - 1 - s] + " " + SecondAxis + pointsSecondAxis[k] + " R" + (startFirstAxis - toolrad) + "\r\n";
                        code += "G1 " + FirstAxis + secaxis[secaxis.Count - 1 - s] + " " + SecondAxis + pointsSecondAxis[k + 1] + "\r\n";
                        code += arcdir + " " + FirstAxis + (xCent + enterX * (width - startFirstAxis)) + " " + SecondAxis + (yCent + enterY * enterX * yDistOutToCent) + " R" + (startFirstAxis - toolrad) + "\r\n";
                        code += "G0 " + WorkingAxis + clearance + "\r\n";

                        s++;
                    }
                }

                code += "G0 " + FirstAxis + (xCent + enterX * (width - startFirstAxis)) + " " + SecondAxis + (yCent - enterY * enterX * yDistOutToCent) + "\r\n";
                code += "G1 " + WorkingAxis + depth + "\r\n";
                code += arcdir + " " + FirstAxis + "I" + (enterX * (startFirstAxis - toolrad)) + " " +
                    SecondAxis + "I" + (enterY * enterX * (startFirstAxis - toolrad)) + " R" + (startFirstAxis - toolrad) + "\r\n";
                code += "G1 " + SecondAxis + "I" + (enterY * enterX * (length - startFirstAxis * 2)) + "\r\n";
                code += arcdir + " " + FirstAxis + "I" + (-enterX * (startFirstAxis - toolrad)) + " " +
                    SecondAxis + "I" + (enterY * enterX * (startFirstAxis - toolrad)) + " R" + (startFirstAxis - toolrad) + "\r\n";
                // The retract after the final pass is written as a G1 feed move, not a G0 rapid.
                code += "G1 " + WorkingAxis + clearance + "\r\n";
            }
            code = reader.CommaToDot(code);
            return code;
        }

        /// <summary>
        /// Counterpart of GenerateT1T3RadiusMillingCode with the axes exchanged. secaxis holds
        /// second-axis positions, the pairs from GetIntersectionPoints are first-axis values, and
        /// the outside points lie at yCent + enterX * (length - startFirstAxis).
        /// </summary>
        private string GenerateT2T4RadiusMillingCode(List<List<CNCWord>> geometryLine, double cutWidth, double toolDiam, List<string> depthList,
                                                     double clearance, string direction, double offset)
        {
            string code = "";

            string side = "";
            double radius = 0;
            double startFirstAxis = 0;
            double startSecndAxis = 0;
            double length = -1;
            double width = -1;
            double bottompoint = 0;
            double toWorkplane = 0;

            GetInputs(geometryLine, offset, ref side, ref radius, ref startFirstAxis, ref startSecndAxis, ref length, ref width, ref bottompoint, ref toWorkplane);

            List<double> secaxis = new List<double>();

            // enterX is +1 for T2 and -1 otherwise. Here enterY is -1 for DOWN and 1 otherwise,
            // and the pairs are swapped for UP, which is the reverse of the T1/T3 helper.
            int enterX = side == "T2" ? 1 : -1;
            int enterY = direction == "DOWN" ? -1 : 1;
            string arcdir = direction == "UP" ? "G2" : "G3";

            double firstPos = startSecndAxis + enterX * length;
            double toolrad = toolDiam / 2;
            double restOfSurface = startFirstAxis - toolDiam;
            double sofar;
            double remaining;

            // T2 steps downward from firstPos minus a tool radius; for example, firstPos 30,
            // startFirstAxis 20, toolrad 5 and step 4 give remaining 10 and values 21, 17, 13,
            // after which 9 fails the test. Other sides step upward in the mirror way.
            if (enterX == 1)
            {
                int counter = 1;
                sofar = firstPos;
                remaining = firstPos - enterX * startFirstAxis; ;
                while (remaining < sofar - cutWidth)
                {
                    sofar = firstPos - toolrad - counter * cutWidth;
                    secaxis.Add(sofar);
                    counter++;
                }
            }
            else
            {
                int counter = 1;
                sofar = firstPos;
                remaining = firstPos - enterX * startFirstAxis; ;
                while (remaining > sofar + cutWidth)
                {
                    sofar = firstPos + toolrad + counter * cutWidth;
                    secaxis.Add(sofar);
                    counter++;
                }
            }

            List<double> xAxisIntsct = new List<double>();
            GetIntersectionPoints(geometryLine, secaxis, toolDiam, offset, ref xAxisIntsct);

            if ((direction == "UP" && side == "T2") || (direction == "UP" && side == "T4"))
            {
                SwapIntersectionOrder(xAxisIntsct);
            }

            double xCent = 0, yCent = 0;
            GetCenterPoints(geometryLine, offset, ref xCent, ref yCent);


            // Half the opening less a tool radius; for example, width 40 and tool 10 give 15.
            double xDistOutToCent = width / 2 - toolrad;

            foreach (string depth in depthList)
            {
                if (restOfSurface > 0)
                {
                    int s = 0;
                    for (int k = 0; k < xAxisIntsct.Count; k += 2)
                    {
                        code += "G0 " + WorkingAxis + clearance + "\r\n";
                        code += "G0 " + FirstAxis + (xCent - enterY * enterX * xDistOutToCent) + " " + SecondAxis + (yCent + enterX * (length - startFirstAxis)) + "\r\n";
                        code += "G1 " + WorkingAxis + depth + "\r\n";
                        // The arc ends at pair value k on the first axis and at the matching
                        // secaxis entry, counted from the end of the list, on the second axis.
                        code += arcdir + " " + FirstAxis + xAxisIntsct[k] + " " + SecondAxis + secaxis[secaxis.Count - 1 - s] + " R" + (startFirstAxis - toolrad) + "\r\n";
                        code += "G1 " + FirstAxis + xAxisIntsct[k + 1] + " " + SecondAxis + secaxis[secaxis.Count - 1 - s] + "\r\n";
                        code += arcdir + " " + FirstAxis + (xCent + enterY * enterX * xDistOutToCent) + " " + SecondAxis + (yCent + enterX * (length - startFirstAxis)) + " R" + (startFirstAxis - toolrad) + "\r\n";
                        code += "G0 " + WorkingAxis + clearance + "\r\n";

                        s++;
                    }
                }

                // Final pass at this level, cut whether or not restOfSurface is positive, using
                // the same entry point as the per-position passes.
                code += "G0 " + FirstAxis + (xCent - enterY * enterX * xDistOutToCent) + " " + SecondAxis + (yCent + enterX * (length - startFirstAxis)) + "\r\n";
                code += "G1 " + WorkingAxis + depth + "\r\n";
                code += arcdir + " " + FirstAxis + "I" + (enterY * enterX * (startFirstAxis - toolrad)) + " " +
                    SecondAxis + "I" + (enterX * (startFirstAxis - toolrad)) + " R" + (startFirstAxis - toolrad) + "\r\n";
                code += "G1 " + FirstAxis + "I" + (enterY * enterX * (width - startFirstAxis * 2)) + "\r\n";
                code += arcdir + " " + FirstAxis + "I" + (enterY * enterX * (startFirstAxis - toolrad)) + " " +
                    SecondAxis + "I" + (-enterX * (startFirstAxis - toolrad)) + " R" + (startFirstAxis - toolrad) + "\r\n";
                code += "G0 " + WorkingAxis + clearance + "\r\n";
            }
            code = reader.CommaToDot(code);
            return code;
        }

        /// <summary>
        /// Rapids over the middle of the opening, toolDiam outside it on the axis that runs into
        /// the pocket, then to clearance. A side other than T1 to T4 produces only the clearance
        /// move. For example, a T1 start of (0, -20) with length 40 and tool 10 gives a rapid to 10
        /// on the first axis and 0 on the second.
        /// </summary>
        private string PositionAboveFeature(double startFirstAxis, double startSecondAxis, double toolDiam, string side,
                                            double width, double length, double clearance)
        {
            string command = "";

            switch (side)
            {
                case "T1":
                    command += "G0 " + FirstAxis + (startFirstAxis + toolDiam) + " " + SecondAxis +
                        (startSecondAxis + length / 2) + "\r\n";
                    break;
                case "T2":
                    command += "G0 " + FirstAxis + (startFirstAxis + width / 2) + " " + SecondAxis +
                        (startSecondAxis - toolDiam) + "\r\n";
                    break;
                case "T3":
                    command += "G0 " + FirstAxis + (startFirstAxis - toolDiam) + " " + SecondAxis +
                        (startSecondAxis - length / 2) + "\r\n";
                    break;
                case "T4":
                    command += "G0 " + FirstAxis + (startFirstAxis - width / 2) + " " + SecondAxis +
                        (startSecondAxis + toolDiam) + "\r\n";
                    break;
            }

            command += "G0 " + WorkingAxis + clearance + "\r\n";
            command = reader.CommaToDot(command);

            return command;
        }

        /// <summary>
        /// One finishing pass along the three walls at the given depth, using cutter compensation.
        /// UP switches on G42 and cuts clockwise G2 corner arcs; any other direction switches on
        /// G41, cuts G3 arcs and starts from the far end. The tool plunges one diameter outside the
        /// opening, leads in half a diameter while compensation comes on, follows both full-radius
        /// corners, and cancels compensation with G40 as it leaves.
        /// </summary>
        private string GetContour(List<List<CNCWord>> geometryLine, double toolDiam, string depth, double offset, string direction)
        {
            string side = "";
            double radius = 0;
            double startFirstAxis = 0;
            double startSecndAxis = 0;
            double length = -1;
            double width = -1;
            double bottompoint = 0;
            double toWorkplane = 0;

            GetInputs(geometryLine, offset, ref side, ref radius, ref startFirstAxis, ref startSecndAxis, ref length, ref width, ref bottompoint, ref toWorkplane);

            // Same side sign as in GetChamferCode: 1 for T1 and T4, -1 for T2 and T3.
            int s = 1;
            if (side == "T2" || side == "T3")
                s = -1;

            string command = "";

            if (direction == "UP")
            {
                // T1/T3 with UP: enter along the first axis at the start corner, cross the back
                // wall along the second axis, and come out at the far end of the opening.
                if (side == "T1" || side == "T3")
                {
                    //Move to plate start
                    command += "G0 " + FirstAxis + (startFirstAxis + s * toolDiam) + " " + SecondAxis + (startSecndAxis) + "\r\n";

                    //Go down to zhieght
                    command += "G1 " + WorkingAxis + depth + "\r\n";

                    //Lead in to contour
                    command += "G1 G42 " + FirstAxis + (startFirstAxis + s * toolDiam / 2) + " " + SecondAxis + (startSecndAxis) + "\r\n";

                    //Move to contour start
                    command += "G1 " + FirstAxis + (startFirstAxis) + " " + SecondAxis + (startSecndAxis) + "\r\n";

                    //Radius at corner
                    command += "G1 " + FirstAxis + (startFirstAxis + s * (-width + radius)) + " " + SecondAxis + (startSecndAxis) + "\r\n";
                    // The first corner's centre lies radius along the second axis from the arc
                    // start (J = s * radius), so the arc ends on the back wall at startSecndAxis +
                    // s * radius.
                    command += "G2 " + FirstAxis + (startFirstAxis - s * width) + " " + SecondAxis +
                        (startSecndAxis + s * radius) + " I0 J" + s * radius + "\r\n";

                    //Line to yh top
                    command += "G1 " + SecondAxis + (startSecndAxis + s * (length - radius)) + "\r\n";
                    // The second corner's centre lies radius along the first axis from the arc
                    // start (I = s * radius), and the arc ends on the far wall at startSecndAxis +
                    // s * length.
                    command += "G2 " + FirstAxis + (startFirstAxis + s * (-width + radius)) + " " + SecondAxis +
                        (startSecndAxis + s * length) + " I" + s * radius + " J0\r\n";

                    //Move to end of contour
                    command += "G1 " + FirstAxis + (startFirstAxis + s * toolDiam / 2) + " " + SecondAxis + (startSecndAxis + s * length) + "\r\n";

                    //Lift off
                    command += "G1 G40 " + FirstAxis + (startFirstAxis + s * toolDiam) + "\r\n";
                }
                else
                {
                    //Move to plate start
                    command += "G0 " + FirstAxis + (startFirstAxis) + " " + SecondAxis + (startSecndAxis + s * toolDiam) + "\r\n";

                    //Go down to depth
                    command += "G1 " + WorkingAxis + depth + "\r\n";

                    //Lead in to contour
                    command += "G1 G42 " + FirstAxis + (startFirstAxis) + " " + SecondAxis + (startSecndAxis + s * toolDiam / 2) + "\r\n";

                    //Move to contour start
                    command += "G1 " + FirstAxis + (startFirstAxis) + " " + SecondAxis + (startSecndAxis) + "\r\n";

                    //Move along first line to first corner
                    command += "G1 " + FirstAxis + (startFirstAxis) + " " + SecondAxis + (startSecndAxis + s * (-length + radius)) + "\r\n";

                    //Go through two arcs as radius at corner
                    command += "G2 " + FirstAxis + (startFirstAxis - s * radius) + " " + SecondAxis +
                        (startSecndAxis - s * length) + " I" + -s * radius + " J0\r\n";

                    // Back wall of a T2/T4 pocket, run along the first axis between the two corner
                    // arcs at startSecndAxis - s * length.
                    command += "G1 " + FirstAxis + (startFirstAxis + s * (-width + radius)) + "\r\n";
                    // The second arc ends on the far wall at startFirstAxis - s * width, one
                    // radius back from the back wall.
                    command += "G2 " + FirstAxis + (startFirstAxis - s * width) + " " + SecondAxis +
                     (startSecndAxis + s * (-length + radius)) + " I0 J" + s * radius + "\r\n";

                    //Move to end of countour
                    command += "G1 " + FirstAxis + (startFirstAxis - s * width) + " " + SecondAxis +
                     (startSecndAxis + s * toolDiam / 2) + "\r\n";

                    //Lift off
                    command += "G1 G40 " + SecondAxis + (startSecndAxis + s * toolDiam) + "\r\n";
                }
            }

            else
            {
                // Non-UP direction: start at the far end of the opening with G41 and trace the
                // same walls in reverse with G3 arcs.
                if (side == "T1" || side == "T3")
                {
                    //Move to plate start
                    command += "G0 " + FirstAxis + (startFirstAxis + s * toolDiam) + " " + SecondAxis + (startSecndAxis + s * length) + "\r\n";

                    //Go down to zhieght
                    command += "G1 " + WorkingAxis + depth + "\r\n";

                    //Lead in to contour
                    command += "G1 G41 " + FirstAxis + (startFirstAxis + s * toolDiam / 2) + " " + SecondAxis + (startSecndAxis + s * length) + "\r\n";

                    //Move to contour start
                    command += "G1 " + FirstAxis + (startFirstAxis) + " " + SecondAxis + (startSecndAxis + s * length) + "\r\n";

                    //Radius at corner
                    command += "G1 " + FirstAxis + (startFirstAxis + s * (-width + radius)) + " " + SecondAxis + (startSecndAxis + s * length) + "\r\n";
                    // The first arc now starts on the far wall, so its J offset is -s * radius.
                    command += "G3 " + FirstAxis + (startFirstAxis - s * width) + " " + SecondAxis +
                        (startSecndAxis + s * (length - radius)) + " I0 J" + -s * radius + "\r\n";

                    //Line to yh top
                    command += "G1 " + SecondAxis + (startSecndAxis + s * radius) + "\r\n";
                    // Closes onto the start-corner wall; the arc ends exactly at startSecndAxis.
                    command += "G3 " + FirstAxis + (startFirstAxis + s * (-width + radius)) + " " + SecondAxis +
                        (startSecndAxis) + " I" + s * radius + " J0\r\n";

                    //Move to end of contour
                    command += "G1 " + FirstAxis + (startFirstAxis + s * toolDiam / 2) + " " + SecondAxis + (startSecndAxis) + "\r\n";

                    //Lift off
                    command += "G1 G40 " + FirstAxis + (startFirstAxis + s * toolDiam) + "\r\n";
                }
                else
                {
                    //Move to plate start
                    command += "G0 " + FirstAxis + (startFirstAxis - s * width) + " " + SecondAxis + (startSecndAxis + s * toolDiam) + "\r\n";

                    //Go down to depth
                    command += "G1 " + WorkingAxis + depth + "\r\n";

                    //Lead in to contour
                    command += "G1 G41 " + FirstAxis + (startFirstAxis - s * width) + " " + SecondAxis + (startSecndAxis + s * toolDiam / 2) + "\r\n";

                    //Move to contour start
                    command += "G1 " + FirstAxis + (startFirstAxis - s * width) + " " + SecondAxis + (startSecndAxis) + "\r\n";

                    //Move along first line to first corner
                    command += "G1 " + FirstAxis + (startFirstAxis - s * width) + " " + SecondAxis + (startSecndAxis + s * (-length + radius)) + "\r\n";

                    //Go through two arcs as radius at corner
                    command += "G3 " + FirstAxis + (startFirstAxis + s * (-width + radius)) + " " + SecondAxis +
                        (startSecndAxis - s * length) + " I" + s * radius + " J0\r\n";

                    // Back wall of a T2/T4 pocket, run in reverse toward the start corner.
                    command += "G1 " + FirstAxis + (startFirstAxis - s * radius) + "\r\n";

                    // The arc ends on the start-corner wall at startFirstAxis, one radius back
                    // from the back wall.
                    command += "G3 " + FirstAxis + (startFirstAxis) + " " + SecondAxis +
                        (startSecndAxis + s * (-length + radius)) + " I0 J" + s * radius + "\r\n";

                    //Move to end of countour
                    command += "G1 " + FirstAxis + (startFirstAxis) + " " + SecondAxis +
                     (startSecndAxis + s * toolDiam / 2) + "\r\n";

                    //Lift off
                    command += "G1 G40 " + SecondAxis + (startSecndAxis + s * toolDiam) + "\r\n";
                }
            }

            command = reader.CommaToDot(command);

            return command;
        }

        /// <summary>
        /// For each value in pointList, solves the tool-centre circle of a corner for the other
        /// coordinate and adds a pair: the point on that circle and its reflection about the
        /// opening centre line. Pairs are inserted at index 0, so they come out in reverse order of
        /// pointList. A value farther from the arc centre than the circle radius makes Math.Sqrt
        /// return NaN, which is then passed on as a coordinate.
        /// </summary>
        private void GetIntersectionPoints(List<List<CNCWord>> geometryLine, List<double> pointList, double toolDiam, double offset, ref List<double> intersectionList)
        {
            string side = "";
            double radius = 0;
            double startFirstAxis = 0;
            double startSecndAxis = 0;
            double length = -1;
            double width = -1;
            double bottomPoint = 0;
            double toWorkplane = 0;
            GetInputs(geometryLine, offset, ref side, ref radius, ref startFirstAxis, ref startSecndAxis, ref length, ref width, ref bottomPoint, ref toWorkplane);

            double sndAx;
            double firstAx;

            double startFirstAxRadiusPos;
            double beginSecondAxRadiusPos;
            double secOther;
            double other;
            // Used only as a flag: 0 for T2/T4, 1 for any other side.
            double enterX = 1;
            if (side == "T2" || side == "T4")
                enterX = 0;

            // Radius of the path the tool centre follows around a corner; for example, radius 8
            // with tool 10 gives 3.
            double radusCenOffSet = radius - toolDiam / 2;
            double xCenter = 0, yCenter = 0;

            //Get center of the radius
            GetCenterPoints(geometryLine, offset, ref xCenter, ref yCenter);
            {
                // Each position yields exactly two values, so the list length stays even for
                // SwapIntersectionOrder.
                for (int i = 0; i < pointList.Count; i++)
                {
                    if (enterX == 0)
                    {
                        int a = side == "T2" ? 1 : -1;

                        // Corner centre for T2/T4: one width and one length in from the start
                        // corner, each pulled back by the radius. For example, a T2 with start
                        // (-20, 0), width 40, length 30 and radius 8 gives centre (12, 22).
                        startFirstAxRadiusPos = startFirstAxis + a * width - a * radius;
                        beginSecondAxRadiusPos = startSecndAxis + a * length - a * radius;
                        secOther = pointList[i];
                        // The circle equation is solved for the first-axis value at second-axis
                        // position secOther, and firstAx is the same point mirrored about the
                        // centre. For example, offset radius 3, centre (12, 22) and position 22
                        // give sndAx 15 and firstAx 9.
                        sndAx = Math.Sqrt(Math.Pow(radusCenOffSet, 2) - Math.Pow(secOther - beginSecondAxRadiusPos, 2)) + startFirstAxRadiusPos;
                        firstAx = startFirstAxRadiusPos - (sndAx - startFirstAxRadiusPos);

                        if (side == "T2")
                        {
                            // T2 pairs sndAx with sndAx - 2 * |xCenter - sndAx|, which is its
                            // mirror about xCenter when sndAx is not below it; for example,
                            // xCenter 0 and sndAx 15 give 15 and -15.
                            double a0Planeradius = Math.Abs(xCenter - sndAx);

                            // The second value is inserted first and the first value then goes in
                            // front of it, so each pair reads first, second at the start of the
                            // list.
                            intersectionList.Insert(0, sndAx - 2 * a0Planeradius);
                            intersectionList.Insert(0, sndAx);
                        }
                        else
                        {
                            // T4 uses firstAx and firstAx + 2 * |xCenter - firstAx|, which is its
                            // mirror about xCenter when firstAx is not above it.
                            double a0Planeradius = Math.Abs(xCenter - firstAx);

                            intersectionList.Insert(0, firstAx + 2 * a0Planeradius);
                            intersectionList.Insert(0, firstAx);
                        }
                    }
                    else
                    {
                        // a is +1 for T3 and -1 otherwise. For example, a T3 with centre (0, 0),
                        // length 40, width 30 and radius 8 gives other 12 and firstAx 22.
                        int a = side == "T3" ? 1 : -1;

                        other = yCenter + a * length / 2 - a * radius;
                        firstAx = xCenter + a * width - a * radius;
                        // Solved for the second-axis value at first-axis position pointList[i],
                        // with secOther mirrored about other. For example, offset radius 3,
                        // firstAx 22 and position 22 give sndAx 15 and secOther 9.
                        sndAx = Math.Sqrt(Math.Pow(radusCenOffSet, 2) - Math.Pow(pointList[i] - firstAx, 2)) + other;
                        secOther = other - (sndAx - other);

                        if (side == "T1")
                        {
                            // T1 pairs secOther with its mirror about yCenter when secOther is not
                            // above it.
                            double a0Planeradius = Math.Abs(yCenter - secOther);

                            intersectionList.Insert(0, secOther + 2 * a0Planeradius);
                            intersectionList.Insert(0, secOther);
                        }
                        else
                        {
                            // T3 pairs sndAx with its mirror about yCenter when sndAx is not below
                            // it.
                            double a0Planeradius = Math.Abs(yCenter - sndAx);

                            intersectionList.Insert(0, sndAx - 2 * a0Planeradius);
                            intersectionList.Insert(0, sndAx);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the midpoint of the opening. GetInputs moves the start back by half the opening
        /// and in by offset while shrinking the opening by twice offset, so the result comes out as
        /// the raw sX, sY for each of T1 to T4. For example, a T1 with sY 0, opening 40 and offset
        /// 2 gives start -18, length 36 and centre 0. Other sides leave xCent and yCent unchanged.
        /// </summary>
        private void GetCenterPoints(List<List<CNCWord>> geometryLine, double offset, ref double xCent, ref double yCent)
        {
            string side = "";
            double radius = 0;
            double startFirstAxis = 0;
            double startSecndAxis = 0;
            double length = -1;
            double width = -1;
            double bottompoint = 0;
            double toWorkplane = 0;

            GetInputs(geometryLine, offset, ref side, ref radius, ref startFirstAxis, ref startSecndAxis, ref length, ref width, ref bottompoint, ref toWorkplane);

            switch (side)
            {
                case "T1":
                    xCent = startFirstAxis;
                    yCent = startSecndAxis + length / 2;
                    break;

                case "T2":
                    xCent = startFirstAxis + width / 2;
                    yCent = startSecndAxis;
                    break;

                case "T3":
                    xCent = startFirstAxis;
                    yCent = startSecndAxis - length / 2;
                    break;

                case "T4":
                    xCent = startFirstAxis - width / 2;
                    yCent = startSecndAxis;
                    break;
            }
        }


        /// <summary>
        /// Parses the feature from the first word list and converts it into the form the generators
        /// use. Unmatched addresses are ignored, and a later word with the same address overwrites
        /// an earlier one. geometryLine must hold at least one list, or indexing throws.
        /// </summary>
        private void GetInputs(List<List<CNCWord>> geometryLine, double offset, ref string side, ref double radius, ref double startFirstAxis,
                               ref double startSecndAxis, ref double length, ref double width, ref double bottompoint, ref double toWorkplane)
        {
            for (int i = 0; i < geometryLine[0].Count; i++)
            {
                // Because of the else-if chain, an address starting with T is never tested against
                // the others, and side takes the whole NCWord text rather than Value.
                if (geometryLine[0][i].Address.ToString().StartsWith("T"))
                    side = (geometryLine[0][i].NCWord);

                else if (geometryLine[0][i].Address.ToString() == "R")
                    radius = reader.ToDoubleFromString(geometryLine[0][i].Value);

                else if (geometryLine[0][i].Address.ToString() == "sX")
                    startFirstAxis = reader.ToDoubleFromString(geometryLine[0][i].Value);

                else if (geometryLine[0][i].Address.ToString() == "sY")
                    startSecndAxis = reader.ToDoubleFromString(geometryLine[0][i].Value);

                else if (geometryLine[0][i].Address.ToString() == "L")
                    length = reader.ToDoubleFromString(geometryLine[0][i].Value);

                else if (geometryLine[0][i].Address.ToString() == "W")
                    width = reader.ToDoubleFromString(geometryLine[0][i].Value);

                else if (geometryLine[0][i].Address.ToString() == "Z")
                    bottompoint = reader.ToDoubleFromString(geometryLine[0][i].Value);

                else if (geometryLine[0][i].Address.ToString() == "B")
                    toWorkplane = reader.ToDoubleFromString(geometryLine[0][i].Value);
            }

            //Find start positions
            double dishtDin;
            // After this swap, length lies along the second axis and width along the first for
            // every side; on input, L is always the extent into the pocket and W the opening.
            if (side == "T1" || side == "T3")
            {
                dishtDin = length;
                length = width;
                width = dishtDin;
            }

            // Moves the start from the middle of the opening to its corner. For example, sY 0 with
            // an opening of 40 gives startSecndAxis -20 for T1 and +20 for T3.
            switch (side)
            {
                case "T1":
                    startSecndAxis = startSecndAxis - length / 2;
                    break;

                case "T2":
                    startFirstAxis = startFirstAxis - width / 2;
                    break;

                case "T3":
                    startSecndAxis = startSecndAxis + length / 2;
                    break;

                case "T4":
                    startFirstAxis = startFirstAxis + width / 2;
                    break;
            }

            // A positive offset shrinks the pocket on all three walls: the start moves inward
            // along the opening, the opening loses twice offset, and the depth and radius lose
            // offset once. A zero or negative offset changes nothing. For example, a T2 with width
            // 40, length 30, radius 8 and offset 1 gives width 38, length 29 and radius 7.
            if (offset > 0)
            {
                switch (side)
                {
                    case "T1":
                        startSecndAxis = startSecndAxis + offset;
                        radius = radius - offset;
                        length = length - 2 * offset;
                        width = width - offset;
                        break;

                    case "T2":
                        startFirstAxis = startFirstAxis + offset;
                        radius = radius - offset;
                        length = length - offset;
                        width = width - 2 * offset;
                        break;

                    case "T3":
                        startSecndAxis = startSecndAxis - offset;
                        radius = radius - offset;
                        length = length - 2 * offset;
                        width = width - offset;
                        break;

                    case "T4":
                        startFirstAxis = startFirstAxis - offset;
                        radius = radius - offset;
                        length = length - offset;
                        width = width - 2 * offset;
                        break;
                }
            }
        }
        #endregion

        /// <summary>
        /// Exchanges the two values of each consecutive pair in place, which reverses the travel of
        /// every corner pass. The list needs an even count; GetIntersectionPoints provides one by
        /// adding two values per position, otherwise i + 1 would run past the end.
        /// </summary>
        void SwapIntersectionOrder(List<double> intersectionList)
        {
            double temp;
            for (int i = 0; i < intersectionList.Count; i += 2)
            {
                temp = intersectionList[i];
                intersectionList[i] = intersectionList[i + 1];
                intersectionList[i + 1] = temp;
            }
        }

        #endregion
    }
}
