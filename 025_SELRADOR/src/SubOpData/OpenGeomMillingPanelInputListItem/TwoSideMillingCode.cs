/*
 * Generates CNC move text for milling a rectangular corner open on two sides, for roughing,
 * finishing and chamfering. Each public generator uses GetInputs to read the side code, corner
 * radius, start point, length, width, bottom Z and material thickness from the first word list. It
 * then gets the opposite corner from GetEndCoordinates and the per-side signs from
 * GetCornerMillingCases. Roughing steps through the depth and width lists from NCCodeRader in
 * nested loops; finishing calls GetOneCornerPass once per depth, and chamfering calls it once at a
 * plunge depth. Axis letters come from the three properties set in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SELRADOR.MachinePostProc;
using SELRADOR.MainCtrls;
using AlnoTo.Parameters;

namespace SELRADOR.SubOpData.OpenGeomMillingPanelInputListItem
{
    /// <summary>
    /// An instance holds one axis mapping: every emitted line names its axes only through
    /// FirstAxis, SecondAxis and WorkingAxis, so the geometry's sX and sY values are written as
    /// coordinates on FirstAxis and SecondAxis.
    /// </summary>
    class TwoSideMillingCode
    {
        private NCCodeRader reader = new NCCodeRader();
        //The machine's own axis for the first dimension in the open coordinate system
        public string FirstAxis { get; set; }
        //The machine's own axis for the second dimension in the open coordinate system
        public string SecondAxis { get; set; }
        //The machine's own axis for the working direction
        public string WorkingAxis { get; set; }
        /// <summary>
        /// The letters are stored as given and written directly in front of each coordinate, so "X"
        /// with 108 yields "X108".
        /// </summary>
        public TwoSideMillingCode(string iFirstAxis, string iSecondAxis, string iWorkingAxis)
        {
            FirstAxis=iFirstAxis;
            SecondAxis=iSecondAxis;
            WorkingAxis=iWorkingAxis;
        }

        #region Two Side Roughing
        /// <summary>
        /// Returns the roughing program as lines ending in \r\n. It writes a rapid to the start
        /// point and a rapid to clearance, then for each depth a plunge and one stroke per radial
        /// width, then a final retract. offset is kept between the last stroke and the far wall and
        /// bottomAllowance is left above the bottom. direction combined with the side picks one of
        /// two stroke orders.
        /// </summary>
        public string GetTwoSideRoughCode(List<List<CNCWord>> geometryLine, double toolDiam, double cutWidth, string depthOfCut, double offset, double bottomAllowance, double clearance, string direction)
        {
            string retCode = "";

            string side = "";
            // length and width stay -1 when the geometry has no L or W word, and GetEndCoordinates
            // then works with -1.
            double radius = 0, startFirstAxis = 0, startSecondAxis = 0, length = -1, width = -1;
            double bottomPoint = 0, workPlaneOffset = 0;
            // Only the first word list of geometryLine is read; the other lists have no effect
            // here.
            GetInputs(geometryLine, ref side, ref radius, ref startFirstAxis, ref startSecondAxis, ref length, ref width, ref bottomPoint, ref workPlaneOffset);

            double endFirstAxis = 0, endSecondAxis = 0;
            // Example: side C1 with start (100, 50), width 30 and length 20 gives the end (70,
            // 30); width moves the first axis and length moves the second.
            GetEndCoordinates(side, startFirstAxis, startSecondAxis, length, width, ref endFirstAxis, ref endSecondAxis);

            // Z is the pocket bottom and B the material thickness, so their sum is the top
            // surface. Example: Z -10 and B 10 give 0, and a clearance of 5 becomes the absolute
            // height 5.
            double workPlaneZero = bottomPoint + workPlaneOffset;
            clearance = clearance + workPlaneZero;
            // The depth passes stop bottomAllowance above the bottom; for example, bottom -10 with
            // allowance 0.2 ends at -9.8.
            double cornerBottomPoint = bottomPoint + bottomAllowance;

            double toolRadius = toolDiam / 2;
            // This is the radius of the tool centre path around the corner. Example: R 8 with tool
            // diameter 10 gives 3, while R 5 or less gives zero or below, and the in-feed then
            // becomes a straight line.
            double cornerRadius = radius - toolRadius;

            int dirX = 1, dirY = 1, radDirX = 1, radDirY = 1;
            GetCornerMillingCases(side, ref dirX, ref dirY, ref radDirX, ref radDirY);

            bool firstAxisInFeed = false;
            double shortLen = 0, longLen = 0;
            // firstAxisInFeed becomes true only when the first-axis span is strictly shorter.
            // shortLen receives the smaller span, and that is the distance the width steps cover.
            GetInFeedDirection(startFirstAxis, startSecondAxis, endFirstAxis, endSecondAxis, ref firstAxisInFeed, ref shortLen, ref longLen);
            // The start point is shifted by the full radius along each axis in the side's dir
            // sign; for example, C1 with start (100, 50) and R 8 gives (108, 58).
            double firstAxisEndPoint = startFirstAxis + dirX * radius;
            double secondAxisEndPoint = startSecondAxis + dirY * radius;

            // The width steps cover the short span minus offset, so the stroke nearest the far
            // wall leaves offset of material; for example, 20 - 0.5 = 19.5.
            shortLen = shortLen - offset;

            // Only the exact text "-1" selects a single pass through the full thickness.
            if (depthOfCut == "-1")
                depthOfCut = workPlaneOffset.ToString(); //sets the cutting depth to the material thickness

            List<string> cutDepthList = reader.CutDepthList(workPlaneZero.ToString(), cornerBottomPoint.ToString(), depthOfCut.ToString()); //the list of cutting depth values. It includes the work plane and the bottom points
            List<string> radialCutWidthList = reader.RadialCutWidthList(toolDiam.ToString(), shortLen.ToString(), cutWidth); //the list of cutting width values

            // firstSide is the axis of the feed strokes and secondSide is the axis that steps by
            // the radial widths. When the step-over runs along the first axis, the two axes and
            // their return coordinates swap, so the strokes still follow the longer span.
            string firstSide=FirstAxis;
            string secondSide=SecondAxis;
            double returnToSecond=secondAxisEndPoint;
            double returnToFirst=firstAxisEndPoint;
            if(firstAxisInFeed)
            {
                firstSide=SecondAxis;
                secondSide=FirstAxis;
                returnToSecond=firstAxisEndPoint;
                returnToFirst=secondAxisEndPoint;
            }
            // The tool is positioned in the plane first and only then moved on the working axis to
            // clearance; depth moves happen only inside the loops.
            retCode += "G0 " + FirstAxis + reader.CommaToDot(firstAxisEndPoint) + " " + SecondAxis + reader.CommaToDot(secondAxisEndPoint) + "\r\n";//start point
            retCode += "G0 " + WorkingAxis + reader.CommaToDot(clearance) + "\r\n";

            // rad enters only the down-milling stroke end as a 0 or 1 factor; whether an arc is
            // written is decided by cornerRadius > 0 directly.
            int rad = cornerRadius > 0 ? 1 : 0; //if the corner radius is greater than zero, the cutting in at each cutting depth at each cutting width is an arc. Otherwise it is a straight line.
            // The down-milling order is used for DOWN on C2 or C4 and for UP on C1 or C3. Every
            // other pairing, including an unrecognized direction string, falls through to the
            // up-milling branch.
            if ((direction == CornerMillingPanelInput.EAddresses.DOWN.ToString() && side == "C2") || (direction == CornerMillingPanelInput.EAddresses.DOWN.ToString() && side == "C4") || (direction == CornerMillingPanelInput.EAddresses.UP.ToString() && side == "C1") || (direction == CornerMillingPanelInput.EAddresses.UP.ToString() && side == "C3"))
            {
                /*
                 * Use Down Milling case
                 * machining sequence: 
                 * G0 point1
                 * G0 Z clearance
                 * for each cut depth:
                 *      G1 Z depth
                 *      for each cut width:
                 *          G0 startV radialCut
                 *          G1 startU+radialCut
                 *          G3 I0 J50 R50
                 *          G1 startV + length
                 *          G0 startU+radialCut*n
                 * G0 Z clearance
                 */
                //machining
                for (int i = 0; i < cutDepthList.Count; i++)
                {
                    // Each depth is reached with a feed move on the working axis, and all widths
                    // are cut at that depth before the next depth starts.
                    retCode += "G1 " + WorkingAxis + reader.CommaToDot(cutDepthList[i]) + "\r\n";
                    for (int j = 0; j < radialCutWidthList.Count; j++)
                    {
                        double firstAxisStartPoint=0;
                        string reversedCutLength = reader.CommaToDot(radialCutWidthList[j]);
                        double cutLength = reader.ToDoubleFromString(reversedCutLength);
                        if (firstAxisInFeed)
                        {
                            // The stroke end on the feed axis starts at the end corner and adds
                            // offset and tool radius, then one cutWidth per remaining width, so j
                            // = 0 ends farthest out. The corner radius is added when rad is 1.
                            // Example: end 70, dir 1, offset 0.5, tool radius 5, three widths of 4
                            // and corner radius 3 give 86.5 for j = 0 and 78.5 for j = 2.
                            firstAxisStartPoint = endSecondAxis + dirY * offset + dirY * toolRadius + dirY * (radialCutWidthList.Count - 1 - j) * cutWidth + dirY * cornerRadius * rad;
                            // The stepping axis is placed cutLength back from the start
                            // coordinate, against the dir sign, before the stroke.
                            retCode += "G0 " + secondSide + reader.CommaToDot((startFirstAxis - dirX*cutLength)) + "\r\n";
                        }
                        else
                        {
                            firstAxisStartPoint = endFirstAxis + dirX * offset + dirX * toolRadius + dirX * (radialCutWidthList.Count - 1 - j) * cutWidth + dirX * cornerRadius * rad;
                            retCode += "G0 " + secondSide + reader.CommaToDot((startSecondAxis - dirY*cutLength)) + "\r\n";
                        }
                        
                        retCode += "G1 " + firstSide + reader.CommaToDot(firstAxisStartPoint) + "\r\n";
                        if (cornerRadius > 0) //for a non-zero radius, the in feed is an arc
                        {
                            if (side == "C1" || side == "C3")
                            {
                                if (firstAxisInFeed)
                                    retCode += "G3 " + FirstAxis + "I" + reader.CommaToDot(radDirX * cornerRadius) + " " + SecondAxis + "I" + reader.CommaToDot(radDirY * cornerRadius) + " R" + reader.CommaToDot(cornerRadius) + "\r\n";
                                else
                                    retCode += "G2 " + FirstAxis+ "I" + reader.CommaToDot(radDirY * cornerRadius) + " " + SecondAxis + "I" + reader.CommaToDot(radDirX * cornerRadius) + " R" + reader.CommaToDot(cornerRadius) + "\r\n";
                            }
                            else if (firstAxisInFeed)
                                retCode += "G2 " + FirstAxis + "I" + reader.CommaToDot(radDirX * -cornerRadius) + " " + SecondAxis + "I" + reader.CommaToDot(radDirY * -cornerRadius) + " R" + reader.CommaToDot(cornerRadius) + "\r\n";
                            else
                                retCode += "G3 " + FirstAxis + "I" + reader.CommaToDot(radDirY * cornerRadius) + " " + SecondAxis + "I" + reader.CommaToDot(radDirX * cornerRadius) + " R" + reader.CommaToDot(cornerRadius) + "\r\n";

                        }
                        retCode += "G1 " + secondSide + reader.CommaToDot(returnToSecond) + "\r\n"; //return point on the feed processing line
                        // The tool rapids back on the feed axis to the shifted start coordinate,
                        // ready for the next width or depth.
                        retCode += "G0 " + firstSide + reader.CommaToDot(returnToFirst) + "\r\n";
                    }
                }
            }
            else //Use Up Milling case
            {
                /*
                 * Use Up Milling case
                 * machining sequence: 
                 * G0 point1
                 * G0 Z clearance
                 * for each cut depth:
                 *      G1 Z depth
                 *      for each cut width:
                 *          G0 startU+radialCut
                 *          G1 startV
                 *          G2 I0 J50 R50
                 *          G1 startU + length
                 *          G0 startV
                 * G0 Z clearance
                 */
                //machining
                for (int i = 0; i < cutDepthList.Count; i++)
                {
                    retCode += "G1 " + WorkingAxis + reader.CommaToDot(cutDepthList[i]) + "\r\n";
                    for (int j = 0; j < radialCutWidthList.Count; j++)
                    {
                        double firstAxisStartPoint = 0;
                        string reversedCutLength = reader.CommaToDot(radialCutWidthList[j]);
                        double cutLength = reader.ToDoubleFromString(reversedCutLength);
                        if (firstAxisInFeed)
                        {
                            // This uses the same stroke-end formula as the down-milling branch but
                            // without the corner-radius term; here the radius goes into the
                            // stepping-axis target on the next line.
                            firstAxisStartPoint = endSecondAxis + dirY * offset + dirY * toolRadius + dirY * (radialCutWidthList.Count - 1 - j) * cutWidth;
                            // cutLength now holds an absolute coordinate: the start minus the
                            // width value plus dir times cornerRadius, with no rad factor.
                            // Example: start 100, dir 1, width value 12 and corner radius 3 give
                            // 91; a negative cornerRadius moves the target the other way.
                            cutLength=startFirstAxis - dirX*cutLength + dirX*cornerRadius;
                            // Up milling rapids onto the feed-axis position first and then feeds
                            // along the stepping axis, the reverse of the down-milling order.
                            retCode += "G0 " + firstSide + reader.CommaToDot(firstAxisStartPoint) + "\r\n";
                            
                        }
                        else
                        {
                            firstAxisStartPoint = endFirstAxis + dirX * offset + dirX * toolRadius + dirX * (radialCutWidthList.Count - 1 - j) * cutWidth;
                            cutLength=startSecondAxis - dirY*cutLength + dirY*cornerRadius;
                            retCode += "G0 " + firstSide + reader.CommaToDot(firstAxisStartPoint) + "\r\n";
                                
                        }
                        retCode += "G1 " + secondSide + reader.CommaToDot(cutLength) + "\r\n";
                        
                        if (cornerRadius > 0)
                        {
                            if (side == "C1" || side == "C3")
                            {
                                if (firstAxisInFeed)
                                    retCode += "G2 " + FirstAxis + "I" + reader.CommaToDot((radDirX * -cornerRadius)) + " " + SecondAxis + "I" + reader.CommaToDot((radDirY * -cornerRadius)) + " R" + reader.CommaToDot(cornerRadius) + "\r\n";
                                else
                                    retCode += "G3 " + FirstAxis + "I" + reader.CommaToDot((radDirY * -cornerRadius)) + " " + SecondAxis + "I" + reader.CommaToDot((radDirX * -cornerRadius)) + " R" + reader.CommaToDot(cornerRadius) + "\r\n";
                            }
                            else if (firstAxisInFeed)
                                retCode += "G3 " + FirstAxis + "I" + reader.CommaToDot((radDirX * cornerRadius)) + " " + SecondAxis + "I" + reader.CommaToDot((radDirY * cornerRadius)) + " R" + reader.CommaToDot(cornerRadius) + "\r\n";
                            else
                                retCode += "G2 " + FirstAxis + "I" + reader.CommaToDot((radDirY * -cornerRadius)) + " " + SecondAxis + "I" + reader.CommaToDot((radDirX * -cornerRadius)) + " R" + reader.CommaToDot(cornerRadius) + "\r\n";
                            
                        }
                        // The tool feeds out along the feed axis to the shifted start coordinate,
                        // then rapids the stepping axis back before the next width.
                        retCode += "G1 " + firstSide + reader.CommaToDot(returnToFirst) + "\r\n";
                        retCode += "G0 " + secondSide + reader.CommaToDot(returnToSecond) + "\r\n";
                    }
                }
            }
            // This is the only retract: the loops themselves never raise the working axis, so
            // every depth and width is cut without lifting.
            retCode += "G0 " + WorkingAxis + reader.CommaToDot(clearance) + "\r\n";
            return retCode;
        }


        
        /// <summary>
        /// Derives the corner opposite the start from the side code. Width moves the first axis and
        /// length moves the second, with signs set per side. Any other side code leaves both
        /// outputs at the values the caller passed in, which is 0 in this class's callers.
        /// </summary>
        private void GetEndCoordinates(string side, double startFirstAxis, double startSecondAxis, double length, double width, ref double endFirstAxis, ref double endSecondAxis)
        {
            if (side == "C1")
            {
                endFirstAxis = startFirstAxis - width;
                endSecondAxis = startSecondAxis - length;
            }
            else if (side == "C2")
            {
                endFirstAxis = startFirstAxis - width;
                endSecondAxis = startSecondAxis + length;
            }
            else if (side == "C3")
            {
                endFirstAxis = startFirstAxis + width;
                endSecondAxis = startSecondAxis + length;
            }
            else if (side == "C4")
            {
                endFirstAxis = startFirstAxis + width;
                endSecondAxis = startSecondAxis - length;
            }
        }
        #endregion

        #region TwoSideFinishing
        /// <summary>
        /// Returns one complete corner contour per depth step, from the top surface down to
        /// bottomAllowance above the bottom. Each contour comes from GetOneCornerPass with the same
        /// start, end and radius; only the depth changes.
        /// </summary>
        public string GetTwoSideFinishCode(List<List<CNCWord>> geometryLine, double toolDiam, double cutWidth, string depthOfCut, double bottomAllowance, double clearance, string direction)
        {
            string retCode = "";
            string side = "";
            double radius = 0, startFirstAxis = 0, startSecondAxis = 0, length = -1, width = -1; 
            double bottomPoint = 0, workPlaneOffset = 0; 
            GetInputs(geometryLine, ref side, ref radius, ref startFirstAxis, ref startSecondAxis, ref length, ref width, ref bottomPoint, ref workPlaneOffset);

            double workPlaneZero = bottomPoint + workPlaneOffset; 
            // Clearance arrives relative to the top surface and is made absolute here, as in
            // roughing.
            clearance = clearance + workPlaneZero;

            int dirX = 1, dirY = 1, radDirX = 1, radDirY = 1; 
            GetCornerMillingCases(side, ref dirX, ref dirY, ref radDirX, ref radDirY);

            double endFirstAxis = 0, endSecondAxis = 0; 
            GetEndCoordinates(side, startFirstAxis, startSecondAxis, length, width, ref endFirstAxis, ref endSecondAxis);
            
            double toolRadius = toolDiam / 2;
            // As in roughing, a tool radius at or above R makes this zero or negative, and the
            // pass then cuts a square corner instead of an arc.
            double cornerRadius = radius - toolRadius; 
            double cornerBottomPoint = bottomPoint + bottomAllowance;

            List<string> cutDepthList = reader.CutDepthList(workPlaneZero.ToString(), cornerBottomPoint.ToString(), depthOfCut.ToString());
            retCode = "";
            // Each pass carries its own approach, clearance move and retract, so the tool lifts to
            // clearance between depths.
            foreach (string cutDepth in cutDepthList)
            {
                retCode += GetOneCornerPass(startFirstAxis, startSecondAxis, endFirstAxis, endSecondAxis, radius, cornerRadius, toolDiam, toolRadius, cutDepth, side, direction,clearance);
            }
            return retCode;
        }
        /// <summary>
        /// Produces one corner contour at cuttingPlunge below the top surface, with no depth list.
        /// Example: a top surface at 0 and cuttingPlunge 1.5 give one pass at -1.5.
        /// </summary>
        public string GetTwoSideChamferCode(List<List<CNCWord>>geometryLine, double toolDiam, double clearance, string direction, double cuttingPlunge)
        {
            string retCode = "";
            string side = "";
            double radius = 0, startFirstAxis = 0, startSecondAxis = 0, length = -1, width = -1; 
            double bottomPoint = 0, workPlaneOffset = 0; 
            GetInputs(geometryLine, ref side, ref radius, ref startFirstAxis, ref startSecondAxis, ref length, ref width, ref bottomPoint, ref workPlaneOffset);

            double workPlaneZero = bottomPoint + workPlaneOffset; 
            clearance = clearance + workPlaneZero;
            double plungeTarget=workPlaneZero-cuttingPlunge;
            int dirX = 1, dirY = 1, radDirX = 1, radDirY = 1; 
            GetCornerMillingCases(side, ref dirX, ref dirY, ref radDirX, ref radDirY);

            double endFirstAxis = 0, endSecondAxis = 0; 
            GetEndCoordinates(side, startFirstAxis, startSecondAxis, length, width, ref endFirstAxis, ref endSecondAxis);

           double  toolRadius = toolDiam / 2;
           double cornerRadius = radius - toolRadius; 
            retCode = "";
            // The plunge depth is passed in as text and written through CommaToDot inside the
            // pass.
            retCode+= GetOneCornerPass(startFirstAxis, startSecondAxis, endFirstAxis, endSecondAxis, radius, cornerRadius, toolDiam, toolRadius, plungeTarget.ToString(), side, direction,clearance);
            return retCode;
        }
        /// <summary>
        /// Returns an empty string, so a caller that appends the result adds no lines.
        /// </summary>
        public string GetTwoSideBottomFinishCode(List<List<CNCWord>>geometryLine)
        {
            string retCode = "";
            //nothing here since there is no bottom
            return retCode;
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Compares the absolute spans between start and end. Example: start (100, 50) and end (70,
        /// 30) give spans of 30 and 20, so firstAxisInFeed is false, longLen is 30 and shortLen is
        /// 20; equal spans also give false.
        /// </summary>
        private void GetInFeedDirection(double startFirstAxis, double startSecondAx, double endFirstAxis, double endSecondAxis, ref bool firstAxisInFeed, ref double shortLen, ref double longLen)
        {
            double firstAxisLen = Math.Abs(endFirstAxis - startFirstAxis);
            double secondAxisLen = Math.Abs(endSecondAxis - startSecondAx);
            if (firstAxisLen >= secondAxisLen)
            {
                firstAxisInFeed = false;
                longLen = firstAxisLen; shortLen = secondAxisLen;
            }
            else
            {
                firstAxisInFeed = true;
                longLen = secondAxisLen; shortLen = firstAxisLen;
            }
        }
        /// <summary>
        /// Scans only the words of the first list and assigns by address. Any address starting with
        /// C sets side to the whole word text, and R, sX, sY, L, W, Z and B are parsed as numbers.
        /// A repeated address overwrites the earlier value, a missing one leaves the caller's
        /// default, and an empty geometryLine makes the list indexer throw.
        /// </summary>
        private void GetInputs(List<List<CNCWord>> geometryLine, ref string side, ref double radius, ref double startFirstAxis, ref double startSecndAxis, ref double length, ref double width, ref double bottompoint, ref double toWorkplane)
        {
            for (int i = 0; i < geometryLine[0].Count; i++)
            {
                if (geometryLine[0][i].Address.ToString().StartsWith("C"))
                    side = geometryLine[0][i].NCWord;
                else if (geometryLine[0][i].Address.ToString() == "R")
                    radius = reader.ToDoubleFromString( geometryLine[0][i].Value);
                else if (geometryLine[0][i].Address.ToString() == "sX")
                    startFirstAxis =reader.ToDoubleFromString( geometryLine[0][i].Value);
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
        }
        public static void GetCornerMillingCases(string side, ref int dirX, ref int dirY, ref int radiusDirX, ref int radiusDirY)
        {
            if (side == "C1")
            {
                dirX = 1; dirY = 1; radiusDirX = 1; radiusDirY = -1;
            }
            else if (side == "C2")
            {
                dirX = 1; dirY = -1; radiusDirX = -1; radiusDirY = -1;
            }
            else if (side == "C3")
            {
                dirX = -1; dirY = -1; radiusDirX = -1; radiusDirY = 1;
            }
            else
            {
                dirX = -1; dirY = 1; radiusDirX = 1; radiusDirY = 1;
            }
        }
        /// <summary>
        /// Writes one contour around the corner at one depth. The tool rapids to an approach point
        /// toolDiam + 5 beyond the start on one axis and one tool radius off the end coordinate,
        /// then to clearance, and feeds to depth. It feeds along the first wall to one radius from
        /// the end corner, cuts an arc or a square corner, feeds out toolDiam + 5 past the start on
        /// the other axis, and retracts. DOWN cuts the walls in one order with G3 arcs; any other
        /// direction reverses the order and uses G2.
        /// </summary>
        private string GetOneCornerPass(double startFirstAxis, double startSecondAxis, double endFirstAxis, double endSecondAxis, double radius, double cornerRadius, double toolDiam, double toolRadius, string depth, string side,string direction, double clearance)
        {
            string retCode = "";
                // direction is compared with the literal "DOWN", and any other text, UP included,
                // selects the second block.
                if (direction == "DOWN")
                {
                    if (side == "C1")
                    {
                        // Example for C1 DOWN with axes X and Y: end (70, 30), start second
                        // coordinate 50 and tool diameter 10 give the approach G0 X75 Y65.
                        retCode += "G0 " + FirstAxis + reader.CommaToDot(endFirstAxis + toolRadius) + " " + SecondAxis + reader.CommaToDot(startSecondAxis + toolDiam + 5) + "\r\n";
                        retCode += "G0 " + WorkingAxis + reader.CommaToDot(clearance) + "\r\n";
                        retCode += "G1 " + WorkingAxis + reader.CommaToDot(depth) + "\r\n";
                        // Feeds along the first wall to one corner radius from the end corner,
                        // where the arc begins.
                        retCode += "G1 " + FirstAxis + reader.CommaToDot(endFirstAxis + toolRadius) + " " + SecondAxis + reader.CommaToDot(endSecondAxis + radius) + "\r\n";
                        // A non-positive path radius replaces the arc with a straight move to the
                        // square corner point, one tool radius from the end on both axes.
                        if (cornerRadius > 0)
                            retCode += "G3 " + FirstAxis + "I" + reader.CommaToDot(cornerRadius) + " " + SecondAxis + "I" + reader.CommaToDot((-1) * cornerRadius) + " R" + reader.CommaToDot(cornerRadius) + "\r\n";
                        else
                            retCode += "G1 " + FirstAxis + reader.CommaToDot((endFirstAxis + toolRadius)) + " " + SecondAxis + reader.CommaToDot((endSecondAxis + toolRadius)) + "\r\n";

                        // The exit feed runs toolDiam + 5 past the start coordinate, which puts
                        // the tool edge toolRadius + 5 beyond the start.
                        retCode += "G1 " + FirstAxis + reader.CommaToDot((startFirstAxis + toolDiam + 5)) + " " + SecondAxis + reader.CommaToDot((endSecondAxis + toolRadius)) + "\r\n";

                    }
                    else if (side == "C2")
                    {
                        // C2 approaches from past the start on the first axis, at the end minus
                        // one tool radius on the second axis.
                        retCode += "G0 " + FirstAxis + reader.CommaToDot((startFirstAxis + toolDiam + 5)) + " " + SecondAxis + reader.CommaToDot((endSecondAxis - toolRadius)) + "\r\n";
                        retCode += "G0 " + WorkingAxis + reader.CommaToDot(clearance) + "\r\n";
                        retCode += "G1 " + WorkingAxis + reader.CommaToDot(depth) + "\r\n";
                        retCode += "G1 " + FirstAxis + reader.CommaToDot(endFirstAxis + radius) + " " + SecondAxis + reader.CommaToDot((endSecondAxis - toolRadius)) + "\r\n";
                        if (cornerRadius > 0)
                            retCode += "G3 " + FirstAxis + "I" + reader.CommaToDot((-1) * cornerRadius) + " " + SecondAxis + "I" + reader.CommaToDot((-1) * cornerRadius) + " R" + reader.CommaToDot(cornerRadius) + "\r\n";
                        else
                            retCode += "G1 " + FirstAxis + reader.CommaToDot((endFirstAxis + toolRadius)) + " " + SecondAxis + reader.CommaToDot((endSecondAxis - toolRadius)) + "\r\n";

                        retCode += "G1 " + FirstAxis + reader.CommaToDot((endFirstAxis + toolRadius)) + " " + SecondAxis + reader.CommaToDot((startSecondAxis - toolDiam - 5)) + "\r\n";
                    }
                    else if (side == "C3")
                    {
                        retCode += "G0 " + FirstAxis + reader.CommaToDot((endFirstAxis - toolRadius)) + " " + SecondAxis + reader.CommaToDot((startSecondAxis - toolDiam - 5)) + "\r\n";
                        retCode += "G0 " + WorkingAxis + reader.CommaToDot(clearance) + "\r\n";
                        retCode += "G1 " + WorkingAxis + reader.CommaToDot(depth) + "\r\n";
                        retCode += "G1 " + FirstAxis + reader.CommaToDot((endFirstAxis - toolRadius)) + " " + SecondAxis + reader.CommaToDot(endSecondAxis - radius) + "\r\n";
                        if (cornerRadius > 0)
                            retCode += "G3 " + FirstAxis + "I" + reader.CommaToDot((-1) * cornerRadius) + " " + SecondAxis + "I" + reader.CommaToDot(cornerRadius) + " R" + reader.CommaToDot(cornerRadius) + "\r\n";
                        else
                            retCode += "G1 " + FirstAxis + reader.CommaToDot((endFirstAxis - toolRadius)) + " " + SecondAxis + reader.CommaToDot((endSecondAxis - toolRadius)) + "\r\n";

                        retCode += "G1 " + FirstAxis + reader.CommaToDot((startFirstAxis - toolDiam - 5)) + " " + SecondAxis + reader.CommaToDot((endSecondAxis - toolRadius)) + "\r\n";
                    }
                    else if (side == "C4")
                    {
                        // C4 mirrors C2 on both axes in the same way.
                        retCode += "G0 " + FirstAxis + reader.CommaToDot((startFirstAxis - toolDiam - 5)) + " " + SecondAxis + reader.CommaToDot((endSecondAxis + toolRadius)) + "\r\n";
                        retCode += "G0 " + WorkingAxis + reader.CommaToDot(clearance) + "\r\n";
                        retCode += "G1 " + WorkingAxis + reader.CommaToDot(depth) + "\r\n";
                        retCode += "G1 " + FirstAxis + reader.CommaToDot(endFirstAxis - radius) + " " + SecondAxis + reader.CommaToDot((endSecondAxis + toolRadius)) + "\r\n";
                        if (cornerRadius > 0)
                            retCode += "G3 " + FirstAxis + "I" + reader.CommaToDot(cornerRadius) + " " + SecondAxis + "I" + reader.CommaToDot(cornerRadius) + " R" + reader.CommaToDot(cornerRadius) + "\r\n";
                        else
                            retCode += "G1 " + FirstAxis + reader.CommaToDot((endFirstAxis - toolRadius)) + " " + SecondAxis + reader.CommaToDot((endSecondAxis + toolRadius)) + "\r\n";

                        retCode += "G1 " + FirstAxis + reader.CommaToDot((endFirstAxis - toolRadius)) + " " + SecondAxis + reader.CommaToDot((startSecondAxis + toolDiam + 5)) + "\r\n";
                    }
                }
                else
                {
                    // For non-DOWN directions the same contour is cut starting from the other
                    // wall; C1 now approaches from past the start on the first axis.
                    if (side == "C1")
                    {
                        retCode += "G0 " + FirstAxis + reader.CommaToDot((startFirstAxis + toolDiam + 5)) + " " + SecondAxis + reader.CommaToDot((endSecondAxis + toolRadius)) + "\r\n";
                        retCode += "G0 " + WorkingAxis + reader.CommaToDot(clearance) + "\r\n";
                        retCode += "G1 " + WorkingAxis + reader.CommaToDot(depth) + "\r\n";
                        retCode += "G1 " + FirstAxis + reader.CommaToDot((endFirstAxis + radius)) + " " + SecondAxis + reader.CommaToDot((endSecondAxis + toolRadius)) + "\r\n";
                        if (cornerRadius > 0)
                            retCode += "G2 " + FirstAxis + "I" + reader.CommaToDot((-1) * cornerRadius) + " " + SecondAxis + "I" + reader.CommaToDot(cornerRadius) + " R" + reader.CommaToDot(cornerRadius) + "\r\n";
                        else
                            retCode += "G1 " + FirstAxis + reader.CommaToDot((endFirstAxis + toolRadius)) + " " + SecondAxis + reader.CommaToDot((endSecondAxis + toolRadius)) + "\r\n";

                        retCode += "G1 " + FirstAxis + reader.CommaToDot((endFirstAxis + toolRadius)) + " " + SecondAxis + reader.CommaToDot((startSecondAxis + toolDiam + 5)) + "\r\n";
                    }
                    else if (side == "C2")
                    {
                        // C2 now approaches from past the start on the second axis, the reverse of
                        // its DOWN order.
                        retCode += "G0 " + FirstAxis + reader.CommaToDot((endFirstAxis + toolRadius)) + " " + SecondAxis + reader.CommaToDot((startSecondAxis - toolDiam - 5)) + "\r\n";
                        retCode += "G0 " + WorkingAxis + reader.CommaToDot(clearance) + "\r\n";
                        retCode += "G1 " + WorkingAxis + reader.CommaToDot(depth) + "\r\n";
                        retCode += "G1 " + FirstAxis + reader.CommaToDot((endFirstAxis + toolRadius)) + " " + SecondAxis + reader.CommaToDot(endSecondAxis - radius) + "\r\n";
                        if (cornerRadius > 0)
                            retCode += "G2 " + FirstAxis + "I" + reader.CommaToDot(cornerRadius) + " " + SecondAxis + "I" + reader.CommaToDot(cornerRadius) + " R" + reader.CommaToDot(cornerRadius) + "\r\n";
                        else
                            retCode += "G1 " + FirstAxis + reader.CommaToDot((endFirstAxis + toolRadius)) + " " + SecondAxis + reader.CommaToDot((endSecondAxis - toolRadius)) + "\r\n";

                        retCode += "G1 " + FirstAxis + reader.CommaToDot((startFirstAxis + toolDiam + 5)) + " " + SecondAxis + reader.CommaToDot((endSecondAxis - toolRadius)) + "\r\n";
                    }
                    else if (side == "C3")
                    {
                        // As in the DOWN block, C3 mirrors C1 on both axes.
                        retCode += "G0 " + FirstAxis + reader.CommaToDot((startFirstAxis - toolDiam - 5)) + " " + SecondAxis + reader.CommaToDot((endSecondAxis - toolRadius)) + "\r\n";
                        retCode += "G0 " + WorkingAxis + reader.CommaToDot(clearance) + "\r\n";
                        retCode += "G1 " + WorkingAxis + reader.CommaToDot(depth) + "\r\n";
                        retCode += "G1 " + FirstAxis + reader.CommaToDot((endFirstAxis - radius)) + " " + SecondAxis + reader.CommaToDot((endSecondAxis - toolRadius)) + "\r\n";
                        if (cornerRadius > 0)
                            retCode += "G2 " + FirstAxis + "I" + reader.CommaToDot(cornerRadius) + " " + SecondAxis + "I" + reader.CommaToDot((-1) * cornerRadius) + " R" + reader.CommaToDot(cornerRadius) + "\r\n";
                        else
                            retCode += "G1 " + FirstAxis + reader.CommaToDot((endFirstAxis - toolRadius)) + " " + SecondAxis + reader.CommaToDot((endSecondAxis - toolRadius)) + "\r\n";

                        retCode += "G1 " + FirstAxis + reader.CommaToDot((endFirstAxis - toolRadius)) + " " + SecondAxis + reader.CommaToDot((startSecondAxis - toolDiam - 5)) + "\r\n";
                    }
                    else if (side == "C4")
                    {
                        // C4 mirrors C2 on both axes.
                        retCode += "G0 " + FirstAxis + reader.CommaToDot((endFirstAxis - toolRadius)) + " " + SecondAxis + reader.CommaToDot((startSecondAxis + toolDiam + 5)) + "\r\n";
                        retCode += "G0 " + WorkingAxis + reader.CommaToDot(clearance) + "\r\n";
                        retCode += "G1 " + WorkingAxis + reader.CommaToDot(depth) + "\r\n";
                        retCode += "G1 " + FirstAxis + reader.CommaToDot((endFirstAxis - toolRadius)) + " " + SecondAxis + reader.CommaToDot((endSecondAxis + radius)) + "\r\n";
                        if (cornerRadius > 0)
                            retCode += "G2 " + FirstAxis + "I" + reader.CommaToDot((-1) * cornerRadius) + " " + SecondAxis + "I" + reader.CommaToDot((-1) * cornerRadius) + " R" + reader.CommaToDot(cornerRadius) + "\r\n";
                        else
                            retCode += "G1 " + FirstAxis + reader.CommaToDot((endFirstAxis - toolRadius)) + " " + SecondAxis + reader.CommaToDot((endSecondAxis + toolRadius)) + "\r\n";

                        retCode += "G1 " + FirstAxis + reader.CommaToDot((startFirstAxis - toolDiam - 5)) + " " + SecondAxis + reader.CommaToDot((endSecondAxis + toolRadius)) + "\r\n";
                    }
                }
                // The retract is written after every pass; for an unknown side code it is the only
                // line returned.
                retCode += "G0 " + WorkingAxis + reader.CommaToDot(clearance) + "\r\n";
            
            return retCode;
        }
        #endregion
    }
}
