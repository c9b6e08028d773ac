/*
 * Turns a one-block description of a rectangular face into G-code text for roughing, bottom
 * finishing, side finishing and chamfering passes. The block holds a side word, start sX/sY, L, W,
 * bottom Z, height B and an optional flat angle. The GetOneSide... entries dispatch on the address
 * of the first word of the first block: P1 and P3 go to one generator, P2 and P4 to another. The
 * rough, bottom-finish and side-finish entries first run CheckForWarnings and return an empty
 * string unless err is still No. Each generator re-reads the block through GetInputs, makes
 * heights absolute from Z and B, orders each pass with SetCoordinates and emits G0/G1 lines using
 * the letters in FirstAxis, SecondAxis and WorkingAxis. Only the P1/P3 generators rotate by the
 * flat angle, double coordinates on diameter axes from AxList and add radial-clearance moves.
 */
using System;
using System.Collections.Generic;
using SELRADOR.MachinePostProc;
using SELRADOR.Operations;

namespace SELRADOR.SubOpData.OpenGeomMillingPanelInputListItem
{
    /// <summary>
    /// Apart from the axis letters and AxList, calls share no state: every output string is built
    /// from scratch on each call.
    /// </summary>
    internal class OneSideMillingCode
    {
        /// <summary>
        /// Shared helper used to parse numbers, to write them with CommaToDot and to build the
        /// radial and depth pass lists.
        /// </summary>
        private NCCodeRader reader = new NCCodeRader();
        public string FirstAxis { get; set; }
        public string SecondAxis { get; set; }
        public string WorkingAxis { get; set; }
        /// <summary>
        /// Maps each axis letter to its Axis. The P1/P3 generators look up FirstAxis and SecondAxis
        /// here and double the coordinates of any axis whose IsDiam is set.
        /// </summary>
        protected SortedList<string, Axis> AxList { get; private set; }
        /// <summary>
        /// Sets only the axis letters and leaves AxList unset, while the P1/P3 generators index
        /// AxList and the P2/P4 generators never read it.
        /// </summary>
        public OneSideMillingCode(string iFirstAxis, string iSecondAxis, string iWorkingAxis)
        {
            this.FirstAxis = iFirstAxis;
            this.SecondAxis = iSecondAxis;
            this.WorkingAxis = iWorkingAxis;
        }
        /// <summary>
        /// Copies the axis letters and takes the same AxList object that AxS holds, not a copy of
        /// it.
        /// </summary>
        public OneSideMillingCode(AxesSpindles AxS)
        {
            this.FirstAxis = AxS.FirstAxis;
            this.SecondAxis = AxS.SecondAxis;
            this.WorkingAxis = AxS.WorkingAxis;
            this.AxList = AxS.AxList;
        }
        /// <summary>
        /// Dispatches on the side address of the first word of the first block; any address other
        /// than P1 to P4 yields an empty string. CheckForWarnings only ever sets err to an error,
        /// so a caller that passes in a value other than No also gets no code.
        /// </summary>
        public string GetOneSideRoughCode(List<List<CNCWord>> geometryLine, double toolDiam, double cutWidth, string depthOfCut, double offset, double bottomAllowance, double clearance, string direction, ref OpenGeomMillingPanelInputBase.EErrors err, double radialClearance)
        {
            CheckForWarnings(geometryLine, offset, bottomAllowance, ref err);

            string output = "";
            if (err == OpenGeomMillingPanelInputBase.EErrors.No)
            {
                switch (geometryLine[0][0].Address)
                {
                    case "P1":
                        output += GetP1P3RoughCode(geometryLine, toolDiam, cutWidth, clearance, depthOfCut, offset, bottomAllowance, direction, radialClearance);
                        break;
                    case "P2":
                        output += GetP2P4RoughCode(geometryLine, toolDiam, cutWidth, clearance, depthOfCut, offset, bottomAllowance, direction);
                        break;
                    case "P3":
                        output += GetP1P3RoughCode(geometryLine, toolDiam, cutWidth, clearance, depthOfCut, offset, bottomAllowance, direction, radialClearance);
                        break;
                    case "P4":
                        output += GetP2P4RoughCode(geometryLine, toolDiam, cutWidth, clearance, depthOfCut, offset, bottomAllowance, direction);
                        break;
                }
            }
            return output;
        }


        /// <summary>
        /// Same as the full overload with radialClearance 0, so no radial-clearance moves are
        /// emitted.
        /// </summary>
        public string GetOneSideRoughCode(List<List<CNCWord>> geometryLine, double toolDiam, double cutWidth, string depthOfCut, double offset, double bottomAllowance, double clearance, string direction, ref OpenGeomMillingPanelInputBase.EErrors err)
        {
            return GetOneSideRoughCode(geometryLine, toolDiam, cutWidth, depthOfCut, offset, bottomAllowance, clearance, direction, ref err, 0);
        }

        /// <summary>
        /// Runs the rough generators with bottom allowance 0, so the deepest level reaches Z
        /// itself. The check also uses allowance 0, which still fails when B is 0 or less.
        /// </summary>
        public string GetOneSideBottomFinishCode(List<List<CNCWord>> geometryLine, double toolDiam, double cutWidth, string depthOfCut, double offset, double clearance, string direction, ref OpenGeomMillingPanelInputBase.EErrors err, double radialClearance)
        {
            CheckForWarnings(geometryLine, offset, 0, ref err);
            string output = "";
            if (err == OpenGeomMillingPanelInputBase.EErrors.No)
            {
                switch (geometryLine[0][0].Address)
                {
                    case "P1":
                        output += GetP1P3RoughCode(geometryLine, toolDiam, cutWidth, clearance, depthOfCut, offset, 0, direction, radialClearance);
                        break;
                    case "P2":
                        output += GetP2P4RoughCode(geometryLine, toolDiam, cutWidth, clearance, depthOfCut, offset, 0, direction);
                        break;
                    case "P3":
                        output += GetP1P3RoughCode(geometryLine, toolDiam, cutWidth, clearance, depthOfCut, offset, 0, direction, radialClearance);
                        break;
                    case "P4":
                        output += GetP2P4RoughCode(geometryLine, toolDiam, cutWidth, clearance, depthOfCut, offset, 0, direction);
                        break;
                }
            }
            return output;
        }

        public string GetOneSideBottomFinishCode(List<List<CNCWord>> geometryLine, double toolDiam, double cutWidth, string depthOfCut, double offset, double clearance, string direction, ref OpenGeomMillingPanelInputBase.EErrors err)
        {
            return GetOneSideBottomFinishCode(geometryLine, toolDiam, cutWidth, depthOfCut, offset, clearance, direction, ref err, 0);
        }

        /// <summary>
        /// Offset is passed to the check as 0, so only the bottom-allowance rule can fail here.
        /// Each depth level then gets one pass along the start edge.
        /// </summary>
        public string GetOneSideFinishCode(List<List<CNCWord>> geometryLine, double toolDiam, string depthOfCut, double bottomAllowance, double clearance, string direction, ref OpenGeomMillingPanelInputBase.EErrors err, double radialClearance)
        {
            CheckForWarnings(geometryLine, 0, bottomAllowance, ref err);
            string output = "";
            if (err != OpenGeomMillingPanelInputBase.EErrors.No)
                return output;
            switch (geometryLine[0][0].Address)
            {
                case "P1":
                    output += GetP1P3SideCode(geometryLine, toolDiam, clearance, depthOfCut, bottomAllowance, direction, radialClearance);
                    break;
                case "P2":
                    output += GetP2P4SideCode(geometryLine, toolDiam, clearance, depthOfCut, bottomAllowance, direction);
                    break;
                case "P3":
                    output += GetP1P3SideCode(geometryLine, toolDiam, clearance, depthOfCut, bottomAllowance, direction, radialClearance);
                    break;
                case "P4":
                    output += GetP2P4SideCode(geometryLine, toolDiam, clearance, depthOfCut, bottomAllowance, direction);
                    break;
            }
            return output;
        }

        public string GetOneSideFinishCode(List<List<CNCWord>> geometryLine, double toolDiam, string depthOfCut, double bottomAllowance, double clearance, string direction, ref OpenGeomMillingPanelInputBase.EErrors err)
        {
            return GetOneSideFinishCode(geometryLine, toolDiam, depthOfCut, bottomAllowance, clearance, direction, ref err, 0);
        }

        /// <summary>
        /// Skips CheckForWarnings and has no err, so it emits code for any P1 to P4 block. The
        /// cutter diameter is halved into a radius before dispatch.
        /// </summary>
        public string GetOneSideChamferCode(List<List<CNCWord>> geometryLine, double cuttingDiam, double chamVal, double angle, double outOfDepth, double smallDiam, double clearance, string direction, double cuttingPlunge, double radialClearance)
        {
            string output = "";

            double cuttingRadius = cuttingDiam / 2;

            switch (geometryLine[0][0].Address)
            {
                case "P1":
                    output += GetP1P3ChamferCode(geometryLine, cuttingRadius, chamVal, angle, outOfDepth, smallDiam, clearance, direction, cuttingPlunge, radialClearance);
                    break;
                case "P2":
                    output += GetP2P4ChamferCode(geometryLine, cuttingRadius, chamVal, angle, outOfDepth, smallDiam, clearance, direction, cuttingPlunge);
                    break;
                case "P3":
                    output += GetP1P3ChamferCode(geometryLine, cuttingRadius, chamVal, angle, outOfDepth, smallDiam, clearance, direction, cuttingPlunge, radialClearance);
                    break;
                case "P4":
                    output += GetP2P4ChamferCode(geometryLine, cuttingRadius, chamVal, angle, outOfDepth, smallDiam, clearance, direction, cuttingPlunge);
                    break;
            }
            return output;
        }

        public string GetOneSideChamferCode(List<List<CNCWord>> geometryLine, double cuttingDiam, double chamVal, double angle, double outOfDepth, double smallDiam, double clearance, string direction, double cuttingPlunge)
        {
            return GetOneSideChamferCode(geometryLine, cuttingDiam, chamVal, angle, outOfDepth, smallDiam, clearance, direction, cuttingPlunge, 0);
        }

        /// <summary>
        /// Emits one G1 pass for every pair of depth level and stepover position, with the outer
        /// loop over depths. Every pass runs parallel to the second axis.
        /// </summary>
        public string GetP1P3RoughCode(List<List<CNCWord>> geometryLine, double toolDiam, double cutWidth, double clearance, string depthOfCut, double offset, double bottomAllowance,  string direction, double radialClearance)
        {

            string output = "";
            string side = "";
            double startFirstAxis = 0;
            double startSecondAxis = 0;
            double length = -1;
            double width = -1;
            double bottompoint = 0;
            double toWorkplane = 0;
            GetInputs(geometryLine, ref side, ref startFirstAxis, ref startSecondAxis, ref length, ref width, ref bottompoint, ref toWorkplane);

            double TopPoint = bottompoint + toWorkplane;
            // doNotBack true means a retract to clearance after every pass. A clearance of exactly
            // 0 turns that off, and the tool then stays at depth between passes.
            bool doNotBack = true;
            if (clearance == 0)
            {
                doNotBack = false;
            }
            
            // Makes clearance an absolute height above the top face: Z 0, B 10 and clearance 5
            // give 15. bottompoint then rises by the allowance, so the last level stays above Z.
            clearance = clearance + (bottompoint + toWorkplane);
            bottompoint = bottompoint + bottomAllowance;

            // The radial extent to cover is W less the offset; CheckForWarnings has already
            // required offset < W whenever offset > 0.
            double newlength = width - offset;

            // Diameter axes are programmed at twice the computed value, so the factor 2 is applied
            // to their coordinates after rotation.
            int firstDiam = 1;
            if (AxList[FirstAxis].IsDiam)
            {
                firstDiam = 2;
            }
            int secondDiam = 1;
            if (AxList[SecondAxis].IsDiam)
            {
                secondDiam = 2;
            }

            // Any side other than P1 mirrors every offset by -1.
            double Direction = side == "P1" ? 1.0 : -1.0;

            // -1 is a sentinel that sets the depth of cut to B, the full height of the face.
            if (depthOfCut == "-1")
            {
                depthOfCut = toWorkplane.ToString();
            }

            // Both lists come back as strings and are parsed again for each pass.
            List<string> radCutWidthList = reader.RadialCutWidthList(toolDiam.ToString(), newlength.ToString(), cutWidth);
            List<string> cutDepthList = reader.CutDepthList(TopPoint.ToString(), bottompoint.ToString(), depthOfCut);

            double xPos1, yPos1, xPos2, yPos2;
            double posB1x = 0, posB1y = 0;
            double posA1x = 0, posA1y = 0;
            double angle = 0, angle1 = 0, angle2 = 0, cutWidthRemoved = 0;

            for (int i = 0; i < cutDepthList.Count; i++)
            {
                for (int j = 0; j < radCutWidthList.Count; j++)
                {
                    // Each radial entry is the distance back from the far edge sX + Direction·W.
                    cutWidthRemoved = reader.ToDoubleFromString(reader.CommaToDot(radCutWidthList[j]));
                    // Example for P1 with sX 0, sY 0, L 100, W 20, tool 10 and entry 5: the pass
                    // sits at first-axis 15 and runs from second-axis -10 to 110, overshooting
                    // both ends by one tool diameter.
                    xPos1 = startFirstAxis + Direction * width - Direction * cutWidthRemoved;
                    yPos1 = startSecondAxis - Direction * toolDiam;

                    xPos2 = xPos1;
                    yPos2 = startSecondAxis + Direction * length + Direction * toolDiam;

                    //First and Second move
                    SetCoordinates(direction, xPos1, yPos1, xPos2, yPos2,
                        ref posA1x, ref posA1y, ref posB1x, ref posB1y);

                    // The angle is re-read from the block on every pass and has the same value
                    // each time.
                    angle = GetRotationAngle(geometryLine);
                    // Rotates A and B about the origin of the axis pair, not about the start
                    // point; an angle of 0 leaves them unchanged.
                    ApplyRotation(angle, ref posA1x, ref posA1y, ref posB1x, ref posB1y, ref angle1, ref angle2);

                    // Scaling comes after rotation, so the rotation works on unscaled values.
                    posA1x *= firstDiam;
                    posA1y *= secondDiam;
                    posB1x *= firstDiam;
                    posB1y *= secondDiam;

                    // Rapid to the pass start in the plane before any working-axis move.
                    output += "G0 " + FirstAxis + reader.CommaToDot(posA1x) + " " + SecondAxis + reader.CommaToDot(posA1y) + "\r\n";

                    //Only lower it 1 time. after that it will be lowered already
                    if (i == 0 && j == 0)
                    {
                        output += "G0 " + WorkingAxis + reader.CommaToDot(clearance) + "\r\n";
                    }
                    // Feeds straight down to this level, so later passes plunge from wherever the
                    // previous pass left the working axis.
                    output += "G1 " + WorkingAxis + reader.CommaToDot(cutDepthList[i]) + "\r\n";
                    output += "G1 " + FirstAxis + reader.CommaToDot(posB1x) + " " + SecondAxis + reader.CommaToDot(posB1y) + "\r\n";

                    if (doNotBack)
                    {
                        output += "G0 " + WorkingAxis + reader.CommaToDot(clearance) + "\r\n";
                    }
                    // Without clearance the tool stays at depth between passes and rises only
                    // once, after the final pass, to the first depth level cutDepthList[0].
                    if (!doNotBack && i == (cutDepthList.Count - 1) && j == (radCutWidthList.Count - 1))
                    {
                        output += "G0 " + WorkingAxis + reader.CommaToDot(cutDepthList[0]) + "\r\n";
                    }

                    // Between passes, but not after the final one, moves sideways by the removed
                    // width plus radialClearance along the rotation angle.
                    if (radialClearance != 0)
                    {
                        if ((i!=(cutDepthList.Count -1)) || (j != (radCutWidthList.Count - 1)))
                        {
                            // Receives the already rotated and scaled A and B, so the shift is
                            // added in programmed units.
                            output += GetRadClearanceCode(cutWidthRemoved, radialClearance, angle, posA1x, posA1y, posB1x, posB1y, firstDiam, secondDiam);
                        }
                    }
                }
            }
            return output;
        }

        /// <summary>
        /// Cuts along the first axis and steps over along the second. It applies no rotation, no
        /// diameter doubling and no radial clearance, and it retracts after every pass whatever the
        /// clearance value.
        /// </summary>
        private string GetP2P4RoughCode(List<List<CNCWord>> geometryLine, double toolDiam, double cutWidth, double clearance, string depthOfCut, double offset, double bottomAllowance, string direction)
        {
            string output = "";
            string side = "";
            double startFirstAxis = 0;
            double startSecondAxis = 0;
            double length = -1;
            double width = -1;
            double bottompoint = 0;
            double toWorkplane = 0;
            GetInputs(geometryLine, ref side, ref startFirstAxis, ref startSecondAxis, ref length, ref width, ref bottompoint, ref toWorkplane);

            double TopPoint = bottompoint + toWorkplane;
            clearance = clearance + (bottompoint + toWorkplane);
            bottompoint = bottompoint + bottomAllowance;
            // After the swap in GetInputs, length holds the original W, so this is W less the
            // offset, matching the rule in CheckForWarnings.
            double newwidth = length - offset;
            double Direction = side == "P2" ? 1.0 : -1.0;

            if (depthOfCut == "-1")
            {
                depthOfCut = toWorkplane.ToString();
            }
            List<string> radCutWidthList = reader.RadialCutWidthList(toolDiam.ToString(), newwidth.ToString(), cutWidth);
            List<string> cutDepthList = reader.CutDepthList(TopPoint.ToString(), bottompoint.ToString(), depthOfCut);

            double xPos1, yPos1, xPos2, yPos2;
            double posA1x = 0, posA1y = 0, posA2x = 0, posA2y = 0;
            for (int i = 0; i < cutDepthList.Count; i++)
            {
                for (int j = 0; j < radCutWidthList.Count; j++)
                {
                    // Example for P2 with sX 0, sY 0, L 100 (now width), W 20 (now length), tool
                    // 10 and entry 5: the pass sits at second-axis -15 and runs from first-axis
                    // -10 to 110.
                    xPos1 = startFirstAxis - Direction * toolDiam;
                    yPos1 = startSecondAxis - Direction * length + Direction * reader.ToDoubleFromString(reader.CommaToDot(radCutWidthList[j]));

                    xPos2 = startFirstAxis + Direction * width + Direction * toolDiam;
                    yPos2 = yPos1;

                    SetCoordinates(direction, xPos1, yPos1, xPos2, yPos2, 
                        ref posA1x, ref posA1y, ref posA2x, ref posA2y);

                    output += "G0 " + FirstAxis + reader.CommaToDot(posA1x) + " " + SecondAxis + reader.CommaToDot(posA1y) + "\r\n";

                    //Only lower it 1 time. after that it will be lowered already
                    if (i == 0 && j == 0)
                    {
                        output += "G0 " + WorkingAxis + reader.CommaToDot(clearance) + "\r\n";
                    }
                    output += "G1 " + WorkingAxis + reader.CommaToDot(cutDepthList[i]) + "\r\n";
                    output += "G1 " + FirstAxis + reader.CommaToDot(posA2x) + " " + SecondAxis + reader.CommaToDot(posA2y) + "\r\n";
                    // Retracts after every pass; with a clearance input of 0, this goes back to
                    // the top-face height.
                    output += "G0 " + WorkingAxis + reader.CommaToDot(clearance) + "\r\n";
                }
            }
            return output;
        }

        /// <summary>
        /// One pass per depth level, with the tool center half a diameter inside the start edge: P1
        /// with sX 0 and tool 10 runs at first-axis 5. The clearance, rotation and diameter rules
        /// match the P1/P3 rough pass.
        /// </summary>
        public string GetP1P3SideCode(List<List<CNCWord>> geometryLine, double toolDiam, double clearance, string depthOfCut, double bottomAllowance, string direction, double radialClearance)
        {
            string output = "";
            string side = "";
            double startFirstAxis = 0;
            double startSecondAxis = 0;
            double length = -1;
            double width = -1;
            double bottompoint = 0;
            double toWorkplane = 0;
            GetInputs(geometryLine, ref side, ref startFirstAxis, ref startSecondAxis, ref length, ref width, ref bottompoint, ref toWorkplane);
            double TopPoint = bottompoint + toWorkplane;
            bool doNotBack = true;
            if (clearance == 0)
            {
                doNotBack = false;
            }
            clearance = clearance + (bottompoint + toWorkplane);
            bottompoint = bottompoint + bottomAllowance;


            int firstDiam = 1;
            if (AxList[FirstAxis].IsDiam)
            {
                firstDiam = 2;
            }
            int secondDiam = 1;
            if (AxList[SecondAxis].IsDiam)
            {
                secondDiam = 2;
            }

            double Direction = side == "P1" ? 1.0 : -1.0;

            if (depthOfCut == "-1")
            {
                depthOfCut = toWorkplane.ToString();
            }
            List<string> cutDepthList = reader.CutDepthList(TopPoint.ToString(), bottompoint.ToString(), depthOfCut);

            double xPos1, yPos1, xPos2, yPos2;
            double posB1x = 0, posB1y = 0;
            double posA1x = 0, posA1y = 0;
            // cutWidthRemoved stays 0 here, so radial-clearance moves shift by radialClearance
            // alone.
            double angle = 0, angle1 = 0, angle2 = 0, cutWidthRemoved = 0;
            for (int i = 0; i < cutDepthList.Count; i++)
            {
                xPos1 = startFirstAxis + Direction * (toolDiam / 2);
                yPos1 = startSecondAxis - Direction * toolDiam;

                xPos2 = xPos1;
                yPos2 = startSecondAxis + Direction * length + Direction * toolDiam;

                //First and Second move
                SetCoordinates(direction, xPos1, yPos1, xPos2, yPos2,
                    ref posA1x, ref posA1y, ref posB1x, ref posB1y);
                angle = GetRotationAngle(geometryLine);
                ApplyRotation(angle, ref posA1x, ref posA1y, ref posB1x, ref posB1y, ref angle1, ref angle2);

                posA1x *= firstDiam;
                posA1y *= secondDiam;
                posB1x *= firstDiam;
                posB1y *= secondDiam;

                output += "G0 " + FirstAxis + reader.CommaToDot(posA1x) + " " + SecondAxis + reader.CommaToDot(posA1y) + "\r\n";

                //Only lower it 1 time. after that it will be lowered already
                if (i == 0)
                {
                    output += "G0 " + WorkingAxis + reader.CommaToDot(clearance) + "\r\n";
                }
                output += "G1 " + WorkingAxis + reader.CommaToDot(cutDepthList[i]) + "\r\n";
                output += "G1 " + FirstAxis + reader.CommaToDot(posB1x) + " " + SecondAxis + reader.CommaToDot(posB1y) + "\r\n";

                if (doNotBack)
                {
                    output += "G0 " + WorkingAxis + reader.CommaToDot(clearance) + "\r\n";
                }
                // With clearance 0, the only rise comes after the last level, to the first depth
                // level.
                if (!doNotBack && i == (cutDepthList.Count - 1))
                {
                    output += "G0 " + WorkingAxis + reader.CommaToDot(cutDepthList[0]) + "\r\n";
                }

                if (radialClearance != 0)
                {
                    // The sideways clearance move is skipped after the last level, so the code
                    // ends at the last pass end or its retract.
                    if(i!=(cutDepthList.Count - 1))
                    {
                        output += GetRadClearanceCode(cutWidthRemoved, radialClearance, angle, posA1x, posA1y, posB1x, posB1y, firstDiam, secondDiam);
                    }
                }
            }
            return output;
        }

        /// <summary>
        /// Same as the P1/P3 side pass but along the first axis at sY - Direction·tool/2, with no
        /// rotation, no diameter doubling and no radial clearance, and with a retract after every
        /// level.
        /// </summary>
        private string GetP2P4SideCode(List<List<CNCWord>> geometryLine, double toolDiam, double clearance, string depthOfCut, double bottomAllowance, string direction)
        {
            string output = "";
            string side = "";
            double startFirstAxis = 0;
            double startSecondAxis = 0;
            double length = -1;
            double width = -1;
            double bottompoint = 0;
            double toWorkplane = 0;
            GetInputs(geometryLine, ref side, ref startFirstAxis, ref startSecondAxis, ref length, ref width, ref bottompoint, ref toWorkplane);
            double TopPoint = bottompoint + toWorkplane;
            clearance = clearance + (bottompoint + toWorkplane);
            bottompoint = bottompoint + bottomAllowance;

            double Direction = side == "P2" ? 1.0 : -1.0;

            if (depthOfCut == "-1")
            {
                depthOfCut = toWorkplane.ToString();
            }
            List<string> cutDepthList = reader.CutDepthList(TopPoint.ToString(), bottompoint.ToString(), depthOfCut);

            double xPos1, yPos1, xPos2, yPos2;
            double posA1x = 0, posA1y = 0, posA2x = 0, posA2y = 0;
            for (int i = 0; i < cutDepthList.Count; i++)
            {
                xPos1 = startFirstAxis - Direction * toolDiam;
                yPos1 = startSecondAxis - Direction * (toolDiam / 2);

                xPos2 = startFirstAxis + Direction * width + Direction * toolDiam;
                yPos2 = yPos1;

                SetCoordinates(direction, xPos1, yPos1, xPos2, yPos2,
                    ref posA1x, ref posA1y, ref posA2x, ref posA2y);

                output += "G0 " + FirstAxis + reader.CommaToDot(posA1x) + " " + SecondAxis + reader.CommaToDot(posA1y) + "\r\n";

                //Only lower it 1 time. after that it will be lowered already
                if (i == 0)
                {
                    output += "G0 " + WorkingAxis + reader.CommaToDot(clearance) + "\r\n";
                }
                output += "G1 " + WorkingAxis + reader.CommaToDot(cutDepthList[i]) + "\r\n";
                output += "G1 " + FirstAxis + reader.CommaToDot(posA2x) + " " + SecondAxis + reader.CommaToDot(posA2y) + "\r\n";
                output += "G0 " + WorkingAxis + reader.CommaToDot(clearance) + "\r\n";
            }
            return output;
        }

        /// <summary>
        /// A single pass at top minus cuttingPlunge, with the cutter center one radius in from the
        /// start edge and an overshoot of the radius plus 5 at each end. Example: P1, sX 0, sY 0, L
        /// 100 and radius 3 give first-axis 3 and second-axis -8 to 108.
        /// </summary>
        private string GetP1P3ChamferCode(List<List<CNCWord>> geometryLine, double cuttingRadius, double chamferAmount, double angle, double outOfDepth, double smallDiam, double clearance, string direction, double cuttingPlunge, double radialClearance)
        {
            string output = "";
            string side = "";
            double startFirstAxis = 0;
            double startSecondAxis = 0;
            double length = -1;
            double width = -1;
            double bottompoint = 0;
            double toWorkplane = 0;
            GetInputs(geometryLine, ref side, ref startFirstAxis, ref startSecondAxis, ref length, ref width, ref bottompoint, ref toWorkplane);
            double top = bottompoint + toWorkplane;

            //Offset clearance to be the top of the part
            clearance = clearance + (bottompoint + toWorkplane);

            // The plunge is measured down from the top face, not from Z: top 10 and plunge 2 give
            // 8.
            double cutDepthToStart = top - cuttingPlunge;

            int firstDiam = 1;
            if (AxList[FirstAxis].IsDiam)
            {
                firstDiam = 2;
            }
            int secondDiam = 1;
            if (AxList[SecondAxis].IsDiam)
            {
                secondDiam = 2;
            }

            double Direction = side == "P1" ? 1.0 : -1.0;

            double xPos1, yPos1, xPos2, yPos2;
            double posB1x = 0, posB1y = 0;
            double posA1x = 0, posA1y = 0;
            double angle1 = 0, angle2 = 0;

            xPos1 = startFirstAxis + Direction * (cuttingRadius);
            yPos1 = startSecondAxis - Direction * (cuttingRadius) - Direction * 5;

            xPos2 = xPos1;
            yPos2 = startSecondAxis + Direction * length + Direction * (cuttingRadius) + Direction * 5;

            //First and Second move
            SetCoordinates(direction, xPos1, yPos1, xPos2, yPos2,
                ref posA1x, ref posA1y, ref posB1x, ref posB1y);
            // The angle parameter is overwritten here by the flat angle read from the block.
            angle = GetRotationAngle(geometryLine);
            ApplyRotation(angle, ref posA1x, ref posA1y, ref posB1x, ref posB1y, ref angle1, ref angle2);

            posA1x *= firstDiam;
            posA1y *= secondDiam;
            posB1x *= firstDiam;
            posB1y *= secondDiam;

            output += "G0 " + FirstAxis + reader.CommaToDot(posA1x) + " " + SecondAxis + reader.CommaToDot(posA1y) + "\r\n";
            output += "G0 " + WorkingAxis + reader.CommaToDot(clearance) + "\r\n";
            output += "G1 " + WorkingAxis + reader.CommaToDot(cutDepthToStart) + "\r\n";
            output += "G1 " + FirstAxis + reader.CommaToDot(posB1x) + " " + SecondAxis + reader.CommaToDot(posB1y) + "\r\n";
            output += "G0 " + WorkingAxis + reader.CommaToDot(clearance) + "\r\n";
            return output;
        }

        /// <summary>
        /// Same single chamfer pass, but along the first axis at sY - Direction·radius, with no
        /// rotation or diameter doubling. B is read into ToChamfer and used as the height above Z,
        /// as in the other generators.
        /// </summary>
        private string GetP2P4ChamferCode(List<List<CNCWord>> geometryLine, double cuttingRadius, double chamferAmount, double angle, double outOfDepth, double smallDiam, double clearance, string direction, double cuttingPlunge)
        {
            string output = "";
            string side = "";
            double startFirstAxis = 0;
            double startSecondAxis = 0;
            double length = -1;
            double width = -1;
            double bottompoint = 0;
            double ToChamfer = 0;
            GetInputs(geometryLine, ref side, ref startFirstAxis, ref startSecondAxis, ref length, ref width, ref bottompoint, ref ToChamfer);
            double TopPoint = bottompoint + ToChamfer;
            clearance += TopPoint;
            // Example: Z 0, B 10 and plunge 2 give a cutting height of 8, while clearance 5
            // becomes 15.
            double cutDepthToStart = TopPoint - cuttingPlunge;

            double Direction = side == "P2" ? 1.0 : -1.0;

            double xPos1, yPos1, xPos2, yPos2;
            double posA1x = 0, posA1y = 0, posA2x = 0, posA2y = 0;

            xPos1 = startFirstAxis - Direction * (cuttingRadius) - Direction * 5;
            yPos1 = startSecondAxis - Direction * (cuttingRadius);

            xPos2 = startFirstAxis + Direction * width + Direction * (cuttingRadius) + Direction * 5;
            yPos2 = yPos1;

            SetCoordinates(direction, xPos1, yPos1, xPos2, yPos2,
                ref posA1x, ref posA1y, ref posA2x, ref posA2y);

            output += "G0 " + FirstAxis + reader.CommaToDot(posA1x) + " " + SecondAxis + reader.CommaToDot(posA1y) + "\r\n";
            output += "G0 " + WorkingAxis + reader.CommaToDot(clearance) + "\r\n";
            output += "G1 " + WorkingAxis + reader.CommaToDot(cutDepthToStart) + "\r\n";
            output += "G1 " + FirstAxis + reader.CommaToDot(posA2x) + " " + SecondAxis + reader.CommaToDot(posA2y) + "\r\n";
            output += "G0 " + WorkingAxis + reader.CommaToDot(clearance) + "\r\n";
            return output;
        }

        /// <summary>
        /// Only the exact string "DOWN" swaps the pass start and end; any other value keeps point 1
        /// as start A.
        /// </summary>
        private void SetCoordinates(string direction, double xPos1, double yPos1, double xPos2, double yPos2, 
            ref double posAx, ref double posAy, ref double posBx,  ref double posBy)
        {
            posAx = xPos1;
            posAy = yPos1;
            posBx = xPos2;
            posBy = yPos2;
            if (direction == "DOWN")
            {
                posAx = xPos2;
                posAy = yPos2;
                posBx = xPos1;
                posBy = yPos1;
            }
        }

        /// <summary>
        /// Scans the first block only. A later word with the same address overwrites an earlier
        /// one, and missing words leave the caller's defaults, so L and W stay -1 when absent. The
        /// side comes from the NCWord of a word whose address starts with P.
        /// </summary>
        private void GetInputs(List<List<CNCWord>> geometryLine, ref string side, ref double startFirstAxis, 
            ref double startSecondAxis, ref double length, ref double width, ref double bottompoint, ref double toWorkplane)
        {
            for (int i = 0; i < geometryLine[0].Count; i++)
            {
                if (geometryLine[0][i].Address.ToString().StartsWith("P"))
                {
                    side = geometryLine[0][i].NCWord;
                }
                else if (geometryLine[0][i].Address.ToString() == "sX")
                {
                    startFirstAxis = (reader.ToDoubleFromString(geometryLine[0][i].Value));
                }
                else if (geometryLine[0][i].Address.ToString() == "sY")
                {
                    startSecondAxis = (reader.ToDoubleFromString(geometryLine[0][i].Value));
                }
                else if (geometryLine[0][i].Address.ToString() == "L")
                {
                    length = (reader.ToDoubleFromString(geometryLine[0][i].Value));
                }
                else if (geometryLine[0][i].Address.ToString() == "W")
                {
                    width = (reader.ToDoubleFromString(geometryLine[0][i].Value));
                }
                else if (geometryLine[0][i].Address.ToString() == "Z")
                {
                    bottompoint = (reader.ToDoubleFromString(geometryLine[0][i].Value));
                }
                else if (geometryLine[0][i].Address.ToString() == "B")
                {
                    toWorkplane = (reader.ToDoubleFromString(geometryLine[0][i].Value));
                }
            }

            // After the swap, the original L is always the pass length and the original W the
            // stepover extent; P1/P3 read them as length/width and P2/P4 as width/length.
            if (side == "P2" || side == "P4")
            {
                double temp = length;
                length = width;
                width = temp;
            }
        }

        /// <summary>
        /// Only ever sets err and never clears it. The bottom check runs last, so BottomOffsetError
        /// replaces OffsetError when both fail.
        /// </summary>
        private void CheckForWarnings(List<List<CNCWord>> geometryLine, double offset, double bottomAllowance, ref OpenGeomMillingPanelInputBase.EErrors err)
        {
            String side = "";
            double startFirstAxis = 0, startSecondAxis = 0, length = -1, width = -1, bottompoint = 0, toWorkplane = 0;
            GetInputs(geometryLine, ref side, ref startFirstAxis, ref startSecondAxis, ref length, ref width, ref bottompoint, ref toWorkplane);

            // An offset of 0 or less skips the side check. Because of the swap, every case
            // compares against the original W: with W 20, an offset of 20 fails and 19.9 passes.
            if (offset > 0)
            {
                switch (side)
                {
                    case "P1":
                        if (offset >= width)
                        {
                            err = OpenGeomMillingPanelInputBase.EErrors.OffsetError;
                        }
                        break;

                    case "P2":
                        if (offset >= length)
                        {
                            err = OpenGeomMillingPanelInputBase.EErrors.OffsetError;
                        }
                        break;

                    case "P3":
                        if (offset >= width)
                        {
                            err = OpenGeomMillingPanelInputBase.EErrors.OffsetError;
                        }
                        break;
                    case "P4":
                        if (offset >= length)
                        {
                            err = OpenGeomMillingPanelInputBase.EErrors.OffsetError;
                        }
                        break;
                }
            }
            // The allowance must leave some height: with B 10, an allowance of 10 fails, and with
            // B absent (0), even an allowance of 0 fails.
            if(bottomAllowance >= toWorkplane)
            {
                err = OpenGeomMillingPanelInputBase.EErrors.BottomOffsetError;
            }
        }

        /// <summary>
        /// Rotates each point about the origin in polar form, and angle1/angle2 receive the new
        /// polar angles. Example: (10, 0) at 90° becomes about (0, 10). With angle 0 the method
        /// returns early and leaves angle1/angle2 untouched.
        /// </summary>
        private void ApplyRotation(double angle, ref double xPos1, ref double yPos1, ref double xPos2, ref double yPos2, ref double angle1, ref double angle2)
        {
            if (angle == 0)
                return;

            angle1 = Math.Atan2(yPos1, xPos1) + angle;
            angle2 = Math.Atan2(yPos2, xPos2) + angle;

            double r1 = Math.Sqrt(xPos1 * xPos1 + yPos1 * yPos1);
            double r2 = Math.Sqrt(xPos2 * xPos2 + yPos2 * yPos2);

            xPos1 = r1 * Math.Cos(angle1);
            yPos1 = r1 * Math.Sin(angle1);

            xPos2 = r2 * Math.Cos(angle2);
            yPos2 = r2 * Math.Sin(angle2);
        }

        /// <summary>
        /// Returns the first SAngleFlat value converted from degrees to radians, so 90 gives π/2;
        /// the result is 0 when the word is absent.
        /// </summary>
        private double GetRotationAngle(List<List<CNCWord>> geometryLine)
        {
            double angle = 0;
            foreach (CNCWord geomBlock in geometryLine[0])
            {
                if (geomBlock.Address == PolygonOperation.eAddresses.SAngleFlat.ToString())
                {
                    angle = reader.ToDoubleFromString(geomBlock.Value) * Math.PI / 180;
                    break;
                }
            }

            return angle;
        }

        /// <summary>
        /// Emits two rapids at the current working height: first the shifted pass end, then the
        /// shifted pass start. The shift is actualWidthRemoved + radialClearance along (cos angle,
        /// sin angle), with each axis scaled by its diameter factor. Example: removed 5, clearance
        /// 2, angle 0 and a diameter first axis give first-axis +14 and second-axis +0.
        /// </summary>
        private string GetRadClearanceCode(double actualWidthRemoved, double radialClearance, double angle, double posAx, double posAy, double posBx, double posBy, int firstAxDiam, int secondAxDiam)
        {
            string code = "";
            double clearanceTot = actualWidthRemoved + radialClearance;
            double posBdwnx = posBx +  clearanceTot*Math.Cos(angle) * firstAxDiam;
            double posBdwny = posBy +  clearanceTot*Math.Sin(angle) * secondAxDiam;
            
            double posAdwnx = posAx +  clearanceTot*Math.Cos(angle) * firstAxDiam;
            double posAdwny = posAy +  clearanceTot*Math.Sin(angle) * secondAxDiam;
            
            // Only these coordinates go through Rounder; every other coordinate in the class is
            // written unrounded.
            code += "G0 " + FirstAxis + reader.CommaToDot(reader.Rounder(posBdwnx)) + " " + SecondAxis + reader.CommaToDot(reader.Rounder(posBdwny)) + "\r\n";
            code += "G0 " + FirstAxis + reader.CommaToDot(reader.Rounder(posAdwnx)) + " " + SecondAxis + reader.CommaToDot(reader.Rounder(posAdwny)) + "\r\n";

            return code;
        }
    }
}
