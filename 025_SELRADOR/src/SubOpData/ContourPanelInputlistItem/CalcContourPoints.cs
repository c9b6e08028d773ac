using SELRADOR.MachinePostProc;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SELRADOR.SubOpData.ContourPanelInputlistItem
{
    /// <summary>
    /// This data calculation not confguration dependent
    /// </summary>
    public class CalcContourPoints
    {
        /// <summary>
        /// Shared parser for every method here: it builds word lists from NC text, turns them into
        /// a ContourLine or a SortedList keyed by word name, and joins words back into text. It
        /// also supplies the Rounder and CommaToDot helpers applied to output values.
        /// </summary>
        NCCodeRader Reader = new NCCodeRader();
        /// <summary>
        /// Axis word names. Every coordinate key in this class is built from them: the absolute
        /// value sits under the name itself, and the incremental value under the name followed by
        /// "I".
        /// </summary>
        public string FirstAxis { get; set; }
        public string SecondAxis { get; set; }
        /// <summary>
        /// Keys of the circle-centre offsets. GetRadiusAndOBVector adds them to the arc's start
        /// point to get the centre, so they are offsets measured from the point the arc starts at.
        /// </summary>
        public string FirstInc { get; set; }
        public string SecondInc { get; set; }
        /// <summary>
        /// Passed to IntersectionsDecoder and used as the target of the error message raised when a
        /// rounding or chamfer calculation throws.
        /// </summary>
        private string CallerControlName;
        /// <summary>
        /// Set at the start of each ConvertListToDXFAndPocketRoughing call and left set afterwards.
        /// The public UpdateDiameterPosition overloads therefore use whatever the last call stored,
        /// which is false before any call.
        /// </summary>
        bool IsFirstAxisDiameter { get; set; }
        bool IsSecondAxisDiameter { get; set; }
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="iFirsAxis"></param>
        /// <param name="iSecondAxis"></param>
        /// <param name="callerControlName"></param>
        public CalcContourPoints(string iFirsAxis, string iSecondAxis, string callerControlName)
        {
            FirstAxis = iFirsAxis;
            SecondAxis = iSecondAxis;

            CircleData circleData = new CircleData(FirstAxis, SecondAxis);

            // The offset key names come from CircleData for this axis pair and are fixed for the
            // lifetime of the object, so one instance serves one pair of axes.
            FirstInc = circleData.GetIncrementValue(FirstAxis);
            SecondInc = circleData.GetIncrementValue(SecondAxis);
            CallerControlName = callerControlName;
        }

        /// <summary>
        /// Convert the NCCode to signle, clean contour 
        /// step1:- converting commands to the Absolute vale
        /// step2:- No need to convert A command, only thing doing is to check if the intermediate point is existing. if exist take Intersetion point else.. 
        /// step3:- updating intersections
        /// step4:- calculate between points by using Fillet or Chamfer
        /// </summary>
        public List<ContourLine> ConvertListToDXFAndPocketRoughing(List<string> ncCodeList, bool iIsFirstAxisDiameter, bool iIsSecondAxisDiameter, ref string errorText, ref List<bool> contourContdouble, bool diameterPosNeeded = false)
        {
            // Stored in fields so that every helper below halves the same axes when reading and
            // doubles the same axes when writing back.
            IsFirstAxisDiameter = iIsFirstAxisDiameter;
            IsSecondAxisDiameter = iIsSecondAxisDiameter;
            // Receives one entry per accepted line, except that a resolved corner swaps the last
            // two entries for three new ones.
            List<ContourLine> returnedList = new List<ContourLine>();

            // lastUpdatedNcWordList accumulates the modal position up to and including the
            // previous line; actPosList lags one line behind. Example: while handling the third of
            // the lines "G1 X10", "G1 Y5", lastUpdated holds G1 X10 Y5 and actPos holds G1 X10.
            ContourLine lastUpdatedNcWordList = new ContourLine(new SortedList<string, double>(), ContourLine.LineType.Default);
            ContourLine actPosList = new ContourLine(new SortedList<string, double>(), ContourLine.LineType.Default);

            // isChamRadIncluded records whether the previous iteration replaced its corner.
            // ncWordPrevWithLastRounderChamferPos is the start point handed to the next corner
            // calculation.
            bool isChamRadIncluded = false; // first should be false
            ContourLine ncWordPrevWithLastRounderChamferPos = null;
            for (int i = 0; i < ncCodeList.Count; i++)
            {
                contourContdouble.Add(false);
                #region Update the NCCommands and converting increments to absolute
                // errorText accumulates parser messages across all lines instead of stopping the
                // loop.
                ContourLine ncWordList = Reader.GetNCWordsContourLine(Reader.BuildNCWordList(ncCodeList[i], ref errorText));

                // A null parse result skips the line: its flag is kept, but nothing is added to
                // returnedList and the accumulated positions are not advanced.
                if (!UpdateDiameterPosition(ref ncWordList))
                {
                    continue;
                }

                ContourLine ncWordListstart = null;
                if (i > 0)
                {
                    // The previous line is re-parsed from ncCodeList, which an earlier iteration
                    // may already have rewritten with an intersection or a resolved angle, so it
                    // reflects resolved coordinates.
                    ncWordListstart = Reader.GetNCWordsContourLine(Reader.BuildNCWordList(ncCodeList[i - 1], ref errorText));

                    if (!UpdateDiameterPosition(ref ncWordListstart))
                    {
                        continue;
                    }

                    // The order matters: actPos must copy lastUpdated before lastUpdated absorbs
                    // the previous line, otherwise both would end up holding the same point.
                    UpdateInheritedPosition(lastUpdatedNcWordList, ref actPosList);
                    UpdateInheritedPosition(ncWordListstart, ref lastUpdatedNcWordList);

                    // The previous line gets its missing axes from the modal position. The current
                    // line gets missing axes and has its incremental words added to the previous
                    // end point, and the last call fills anything still missing from the previous
                    // line. Example: previous end X10 Y5 and current incremental X3 give X13 Y5.
                    UpdateCoordPoints(ref ncWordListstart, lastUpdatedNcWordList, false);
                    UpdateCoordPoints(ref ncWordList, lastUpdatedNcWordList, true);
                    UpdateCoordPoints(ref ncWordList, ncWordListstart, false);

                }

                #endregion

                // May replace ncWordList, the last entry of returnedList, lastUpdatedNcWordList,
                // ncCodeList[i-1] and ncCodeList[i] when an intersection is resolved.
                CalcInterSections(ref ncWordListstart, actPosList, ref ncCodeList, i, ref returnedList, ref ncWordList, ref lastUpdatedNcWordList, ref errorText);

                #region Calculte the final Contour if line circle or etc.. take Ncword and convert to another

                ContourLine iterPoint = new ContourLine(new SortedList<string, double>(), ContourLine.LineType.Default);
                
                
                // The test is on the raw text of the line. The direction comes from the parsed G
                // value: 3 means counter-clockwise, any other value clockwise.
                if (ncCodeList[i].Contains("G2") || ncCodeList[i].Contains("G3"))
                {
                    CircleData circleData = new CircleData(FirstAxis, SecondAxis);
                    bool isClockwise = true;
                    if (ncWordList.CurrentContour["G"] == 3)
                    {
                        isClockwise = false;
                    }
                    // CircleData builds the circle entry from the current word and the previous
                    // position.
                    iterPoint = circleData.GetCircleConvertedCode(ncWordList, ncWordListstart, isClockwise);

                    // must be updated !!
                    if (iterPoint.CurrentContour.ContainsKey("R") && iterPoint.CurrentContour.ContainsKey(FirstInc) && iterPoint.CurrentContour.ContainsKey(SecondInc))
                    {
                        iterPoint.CurrentContour.Remove("R");
                    }
                }
                else if (ncWordListstart != null &&
                         ncWordList.CurrentContour.ContainsKey(",A") &&
                         ncWordListstart.CurrentContour.ContainsKey(FirstAxis) &&
                         ncWordListstart.CurrentContour.ContainsKey(SecondAxis)
                 )
                {
                    // Angle branch. The raw text is parsed again because ncWordList already folded
                    // its incremental words into absolute ones. The fresh words are halved, made
                    // absolute against the previous end, and then the ,A word is resolved by
                    // AngleDecoder against the previous line.
                    ContourLine newNcWordList = GetCurrentDoubles(ncCodeList[i], ref errorText);
                    UpdateDiameterPosition(ref newNcWordList); // ncWordList has diameter info.. so update poositon as well
                    DecodeIncrementToAbsolute(ref newNcWordList, ncWordListstart, ref errorText);
                    DecodeAngle(ref newNcWordList, ncWordListstart, ref errorText);
                    ncWordList = newNcWordList; // update the corners.. easier..
                    iterPoint = ncWordList;

                    // Lets reverse the Diameter operation to avoid double manipulation
                    string newNcCoomand = Reader.JoinNCWord(newNcWordList);
                    SortedList<string, double> newNcCoommandBack = Reader.GetNCWordsSortedList(Reader.BuildNCWordList(newNcCoomand, ref errorText));
                    DoubleByDiameter(ref newNcCoommandBack); // return the original Diameter value for ncCodelist

                    ncCodeList[i] = Reader.JoinNCWord(newNcCoommandBack);

                }
                else
                {
                    iterPoint = ncWordList;
                }


                // Every processed line adds exactly one entry here, before the corner handling
                // below may rearrange the tail of the list.
                returnedList.Add(iterPoint);


                #endregion

                //Chamfer and Rounder rules ..
                //if they are available.. I will delete the last point because I will add two circle estimated points!!

                #region Calculate Chamfer and Rounder Position from Contour

                if(!isChamRadIncluded)
                {
                    // If no corner was replaced last time, the start point for this corner is the
                    // position before the previous line. Otherwise it keeps the point set by
                    // UpdateEndPointAfterFilletChamfer, where the trimmed previous element now
                    // starts.
                    ncWordPrevWithLastRounderChamferPos = actPosList;
                }

                // Returns null or a list of elements: the trimmed previous element, then the
                // rounding arc or chamfer line, then the trimmed current element.
                List<ContourLine> possibleFilletChamfer = CalcChamferRounderPointsBeetweenLines(ncWordList, ncWordListstart, ncWordPrevWithLastRounderChamferPos, ref errorText); //backup of nccomand and position

                // A null result or fewer than three elements, including the empty list produced
                // when the geometry has no solution, leaves the contour unchanged.
                if (possibleFilletChamfer != null && possibleFilletChamfer.Count >= 3) // if you have OK!
                {
                    // When the previous corner was also replaced, returnedList[Count-2] is that
                    // corner's trimmed element. The first new element replaces it, so its centre
                    // offsets, measured from the trimmed start, are copied over the offsets taken
                    // from the original start of the line.
                    if (isChamRadIncluded && (possibleFilletChamfer.First().CurrentContour["G"] == 2 || possibleFilletChamfer.First().CurrentContour["G"] == 3))//is the intersecting circle!
                    {
                        ContourLine prevLine = returnedList[returnedList.Count - 2]; //last one is already added..
                        ContourLine intersectionCircle = possibleFilletChamfer.First();
                        if (intersectionCircle.CurrentContour.ContainsKey(SecondInc) && prevLine.CurrentContour.ContainsKey(SecondInc))
                            intersectionCircle.CurrentContour[SecondInc] = prevLine.CurrentContour[SecondInc];
                        if (intersectionCircle.CurrentContour.ContainsKey(FirstInc) && prevLine.CurrentContour.ContainsKey(FirstInc))
                            intersectionCircle.CurrentContour[FirstInc] = prevLine.CurrentContour[FirstInc];

                        possibleFilletChamfer[0] = intersectionCircle;
                    }
                    // Removes the previous and the current entry. Adding the three new elements
                    // then leaves the list one entry longer than before this line.
                    returnedList.RemoveRange(returnedList.Count - 2, 2); // remove the point (last) and line before!

                    // Records the end of the rounding or chamfer element, together with the
                    // previous line's G, as the start point for the next corner.
                    UpdateEndPointAfterFilletChamfer(ncWordListstart, possibleFilletChamfer[1], ref ncWordPrevWithLastRounderChamferPos);//delete the intersection point Chamfer and Rouneder will be put..
                    returnedList.AddRange(possibleFilletChamfer);

                    isChamRadIncluded = true;

                    // The current line's flag sits at Count-1, so Count-2 is the flag of the
                    // previous line, the one whose end corner was replaced.
                    contourContdouble[contourContdouble.Count - 2] = true;
                }
                else
                {
                    isChamRadIncluded = false;
                }
                #endregion

            }
            // Doubles every entry in place back to diameter units. This changes the ContourLine
            // objects stored in returnedList directly.
            if (diameterPosNeeded)
            {
                for (int i = 0; i < returnedList.Count; i++)
                {
                    ContourLine curSortedList = returnedList[i];
                    DoubleByDiameter(ref curSortedList);
                    returnedList[i] = curSortedList;
                }
            }
            return returnedList;
        }

        /// <summary>
        /// If there is increment value, then needed to convert all Axis to absolute
        /// </summary>
        private void DecodeIncrementToAbsolute(ref ContourLine currentDoubles, ContourLine ncWordListstart, ref string errorText)
        {
            // Example: previous X10 plus incremental 3 gives X13. SortedList.Add throws if the
            // line also carries the absolute word, and the caller only gets here after checking
            // that the previous line has both axes.
            if (currentDoubles.CurrentContour.ContainsKey(FirstAxis + "I"))
            {
                currentDoubles.CurrentContour.Add(FirstAxis, currentDoubles.CurrentContour[FirstAxis + "I"] + ncWordListstart.CurrentContour[FirstAxis]);
                currentDoubles.CurrentContour.Remove(FirstAxis + "I");
            }
            if (currentDoubles.CurrentContour.ContainsKey(SecondAxis + "I"))
            {
                currentDoubles.CurrentContour.Add(SecondAxis, currentDoubles.CurrentContour[SecondAxis + "I"] + ncWordListstart.CurrentContour[SecondAxis]);
                currentDoubles.CurrentContour.Remove(SecondAxis + "I");
            }
        }

        #region Variable Preparation Tools

        /// <summary>
        /// Converting Ncwords one line of ncwordlist to the doubles
        /// </summary>
        private ContourLine GetCurrentDoubles(string ncCodeListOneLine, ref string errMsg)
        {
            // Parses the untouched text of one line, so its incremental and angle words are still
            // present.
            string currentLine = ncCodeListOneLine;
            return GetThisNCLineToDoubles(currentLine, ref errMsg);
        }

        #endregion

        #region NC Code calculations

        /// <summary>
        /// Calculating the intersections, passing for next iteration and updating the Canvas.. 
        /// </summary>
        private void CalcInterSections(ref ContourLine ncWordListstart, ContourLine ncWordListPrevious, ref List<string> ncCodeList, int i, ref List<ContourLine> convertedList, ref ContourLine ncWordList, ref ContourLine actPosList, ref string errorText)
        {
            // A new decoder is built on every call from the axis names and the caller control
            // name.
            IntersectionsDecoder intersectionsDecoder = new IntersectionsDecoder(FirstAxis, SecondAxis, CallerControlName);

            string intErrCommand = "";
            string intErrCommandPrev = "";

            // The current line is parsed from raw text rather than taken from the merged
            // ncWordList, so the end word holds only what was written, in radius units after
            // halving.
            string currentLine = ncCodeList[i];

            ContourLine ncWordListend = GetThisNCLineToDoubles(currentLine, ref errorText);
            UpdateDiameterPosition(ref ncWordListend);



            // The previous line's absolute axes were already filled from the accumulated position
            // before this call. Its incremental words are removed so the decoder sees absolute
            // values only.
            if (ncWordListstart != null)
            {
                if (ncWordListstart.CurrentContour.ContainsKey(FirstAxis + "I"))
                {
                    ncWordListstart.CurrentContour.Remove(FirstAxis + "I");
                }

                if (ncWordListstart.CurrentContour.ContainsKey(SecondAxis + "I"))
                {
                    ncWordListstart.CurrentContour.Remove(SecondAxis + "I");
                }
            }

            // The code below reads the intersection from ncWordListstart and the new current line
            // from ncWordListend after the decoder returns true.
            if (intersectionsDecoder.DecodeThreeLines(ncWordListend, ncWordListstart, ncWordListPrevious, ref intErrCommand, ref intErrCommandPrev, ref errorText))
            {
                // Copies are taken before the doubling below. The working lists therefore stay in
                // radius units while only the text written back gets diameter units.
                ContourLine intersectionPos = new ContourLine(new SortedList<string, double>(ncWordListstart.CurrentContour), ContourLine.LineType.MidPointEnd);
                ContourLine intersectionPosBack = new ContourLine(new SortedList<string, double>(ncWordListend.CurrentContour), ContourLine.LineType.MidPointEnd);

                // The intersection becomes the caller's accumulated position, which is passed in
                // as actPosList.
                UpdateInheritedPosition(intersectionPos, ref actPosList);

                // Moves the end point of the previous entry to the intersection, keeping its G and
                // any other words.
                convertedList[convertedList.Count - 1] = UpdateIntersectedPoint(convertedList[convertedList.Count - 1], intersectionPos);
                ncWordList = intersectionPosBack;

                // Doubling must come after every radius-unit update above, because it changes
                // these word lists in place.
                DoubleByDiameter(ref ncWordListend);
                DoubleByDiameter(ref intersectionPos);
                // Rewriting both lines makes the next iteration re-parse the previous line with
                // the intersection already applied.
                ncCodeList[i - 1] = Reader.JoinNCWord(intersectionPos);
                ncCodeList[i] = Reader.JoinNCWord(ncWordListend);

            }
        }

        /// <summary>
        /// update the last position with Chamber or Rounder position 
        /// </summary>
        private void UpdateEndPointAfterFilletChamfer(ContourLine ncWordListstart, ContourLine contourLine, ref ContourLine ncWordPrevWithLastRounderChamferPos)
        {
            // Builds a new line holding only G and the two axes, so the inputs are not changed and
            // no ,R or ,C word is carried along.
            double g = ncWordListstart.CurrentContour["G"];
            double xAx = contourLine.CurrentContour[FirstAxis];
            double yAx = contourLine.CurrentContour[SecondAxis];

            SortedList<string, double> returnedList = new SortedList<string, double>();

            returnedList.Add("G", g);
            returnedList.Add(FirstAxis, xAx);
            returnedList.Add(SecondAxis, yAx);

            ncWordPrevWithLastRounderChamferPos = new ContourLine(returnedList, ContourLine.LineType.Default);

        }

        /// <summary>
        /// Making clean sentence
        /// </summary>
        private string MakeCleanSentence(SortedList<string, double> oneLineList)
        {
            // Output order is fixed: G, first axis, second axis, then the two centre offsets.
            // Missing keys contribute nothing.
            string oneLineListResult = GetThisKey(oneLineList, "G") + GetThisKey(oneLineList, FirstAxis) +
                   GetThisKey(oneLineList, SecondAxis) + GetThisKey(oneLineList, FirstInc) +
                   GetThisKey(oneLineList, SecondInc);
            return oneLineListResult;

        }

        /// <summary>
        /// Getting the this data out of OneLineList
        /// </summary>
        private string GetThisKey(SortedList<string, double> oneLineList, string key)
        {
            string returnedSentence = "";
            if (oneLineList.ContainsKey(key))
            {
                // Keys longer than one character are written with "=" between key and value.
                // Single-character keys are written directly before the value, and each part ends
                // with a space.
                if (key.Length > 1)
                {
                    returnedSentence = returnedSentence + key + "=" + Reader.CommaToDot(oneLineList[key]) + " ";
                }
                else
                {
                    returnedSentence = returnedSentence + key + Reader.CommaToDot(oneLineList[key]) + " ";
                }
            }

            return returnedSentence;
        }

        /// <summary>
        /// updating a line Ex. 2 -> 1 -> 2.. 2 Line updated (+Intersection)
        /// </summary>
        private ContourLine UpdateIntersectedPoint(ContourLine ncList, ContourLine ncWordListstart)
        {
            // Changes ncList in place and returns the same object. Only the two axes change; G and
            // offsets keep their values.
            ncList.CurrentContour[FirstAxis] = ncWordListstart.CurrentContour[FirstAxis];
            ncList.CurrentContour[SecondAxis] = ncWordListstart.CurrentContour[SecondAxis];
            return ncList;
        }

        /// <summary>
        /// get the data from ncWord as double clean value.. convert the command -Y45 to  -45 for first and -50 to 50 for second
        /// this is not angle.. its same as IC
        /// </summary>
        private ContourLine GetThisNCLineToDoubles(string currentLine, ref string errMsg)
        {
            // All parsing in this class goes through this one path, so every word list uses the
            // same key scheme.
            return Reader.GetNCWordsContourLine(Reader.BuildNCWordList(currentLine, ref errMsg));
        }

        /// <summary>
        /// Calculate angle
        /// </summary>
        private void DecodeAngle(ref ContourLine ncWordList, ContourLine ncWordListstart, ref string errMsg)
        {
            // The decoder receives the previous line as joined text, and writes its result back
            // into ncWordList through the ref parameter.
            AngleDecoder angleDecoder = new AngleDecoder(FirstAxis, SecondAxis);

            angleDecoder.DecodeThisLine(ref ncWordList, Reader.JoinNCWord(ncWordListstart), ref errMsg);
        }

        #endregion

        #region Diameter Tools

        /// <summary>
        /// Update the Position depeneding PosXIsDiameter PosYIsDiameter
        /// </summary>
        public bool UpdateDiameterPosition(ref SortedList<string, double> ncWordList)
        {
            // Returns false only for null input. Each axis flagged as a diameter is halved, so X80
            // on a diameter axis becomes 40.
            if (ncWordList == null)
            {
                return false;
            }

            if (IsSecondAxisDiameter)
            {
                DivedeByDiameter(ref ncWordList, SecondAxis);
            }

            if (IsFirstAxisDiameter)
            {
                DivedeByDiameter(ref ncWordList, FirstAxis);
            }
            return true;
        }

        /// <summary>
        /// Same rule as the SortedList overload, applied to the ContourLine's word list. The main
        /// loop relies on the false result to skip lines that failed to parse.
        /// </summary>
        public bool UpdateDiameterPosition(ref ContourLine ncWordList)
        {
            if (ncWordList == null)
            {
                return false;
            }

            if (IsSecondAxisDiameter)
            {
                DivedeByDiameter(ref ncWordList, SecondAxis);
            }

            if (IsFirstAxisDiameter)
            {
                DivedeByDiameter(ref ncWordList, FirstAxis);
            }
            return true;
        }

        /// <summary>
        /// Division by dIAMETER
        /// </summary>
        private void DivedeByDiameter(ref SortedList<string, double> ncWordList, string axis)
        {
            // The absolute value is preferred. Only when it is missing is the incremental value
            // halved, so a line never has both halved.
            if (ncWordList.ContainsKey(axis))
            {
                ncWordList[axis] /= 2;
            }
            else if (ncWordList.ContainsKey(axis + "I"))
            {
                ncWordList[axis + "I"] /= 2;
            }
        }

        /// <summary>
        /// ContourLine counterpart of the method above, changing CurrentContour in place.
        /// </summary>
        private void DivedeByDiameter(ref ContourLine ncWordList, string axis)
        {
            if (ncWordList.CurrentContour.ContainsKey(axis))
            {
                ncWordList.CurrentContour[axis] /= 2;
            }
            else if (ncWordList.CurrentContour.ContainsKey(axis + "I"))
            {
                ncWordList.CurrentContour[axis + "I"] /= 2;
            }
        }

        /// <summary>
        /// Dependeing on axis direction update it(Contains Diameter)
        /// </summary>
        private void DoubleByDiameter(ref SortedList<string, double> ncWordList)
        {

            if (IsSecondAxisDiameter)
            {
                DoubleThisAx(ncWordList, SecondAxis);
            }

            if (IsFirstAxisDiameter)
            {
                DoubleThisAx(ncWordList, FirstAxis);
            }
        }

        /// <summary>
        /// Inverse of UpdateDiameterPosition, driven by the same flags, so halving and then
        /// doubling a line restores its written values.
        /// </summary>
        private void DoubleByDiameter(ref ContourLine ncWordList)
        {

            if (IsSecondAxisDiameter)
            {
                DoubleThisAx(ncWordList, SecondAxis);
            }

            if (IsFirstAxisDiameter)
            {
                DoubleThisAx(ncWordList, FirstAxis);
            }
        }

        /// <summary>
        /// Update the Axis by 2 (Inc and not)
        /// </summary>
        private void DoubleThisAx(SortedList<string, double> ncWordList, string axis)
        {
            // Uses the same absolute-before-incremental preference as the halving, so the word
            // that was halved is the one doubled.
            if (ncWordList.ContainsKey(axis))
            {
                ncWordList[axis] *= 2;
            }
            else if (ncWordList.ContainsKey(axis + "I"))
            {
                ncWordList[axis + "I"] *= 2;
            }
        }

        /// <summary>
        /// ContourLine counterpart. The object is changed in place, so every holder of the same
        /// ContourLine sees the doubled value.
        /// </summary>
        private void DoubleThisAx(ContourLine ncWordList, string axis)
        {
            if (ncWordList.CurrentContour.ContainsKey(axis))
            {
                ncWordList.CurrentContour[axis] *= 2;
            }
            else if (ncWordList.CurrentContour.ContainsKey(axis + "I"))
            {
                ncWordList.CurrentContour[axis + "I"] *= 2;
            }
        }

        #endregion

        #region Update

        /// <summary>
        /// Updating possible Missing Points coming from Inherited
        /// </summary>
        public void UpdateCoordPoints(ref ContourLine currentPos, ContourLine inheritedPos, bool iIncUpdate)
        {
            // Only the two absolute axes are copied, and only when missing, so values the line
            // already has are never overwritten.
            foreach (KeyValuePair<string, double> value in inheritedPos.CurrentContour)
            {
                if (value.Key == FirstAxis || value.Key == SecondAxis)
                {
                    // here we check that only X or Y will be created .. created not the value 
                    if (!currentPos.CurrentContour.ContainsKey(value.Key))
                    {
                        currentPos.CurrentContour.Add(value.Key, value.Value);
                    }
                }
            }

            // Adds the incremental value onto the absolute one, which may just have been
            // inherited, and then removes it. Example: inherited X10 and incremental 4 give X14.
            if (iIncUpdate)
            {
                if (currentPos.CurrentContour.ContainsKey(FirstAxis + "I") && currentPos.CurrentContour.ContainsKey(FirstAxis))
                {
                    currentPos.CurrentContour[FirstAxis] = currentPos.CurrentContour[FirstAxis] + currentPos.CurrentContour[FirstAxis + "I"];
                    currentPos.CurrentContour.Remove(FirstAxis + "I");
                }

                if (currentPos.CurrentContour.ContainsKey(SecondAxis + "I") && currentPos.CurrentContour.ContainsKey(SecondAxis))
                {
                    currentPos.CurrentContour[SecondAxis] = currentPos.CurrentContour[SecondAxis] + currentPos.CurrentContour[SecondAxis + "I"];
                    currentPos.CurrentContour.Remove(SecondAxis + "I");
                }
            }
        }

        /// <summary>
        /// Modal merge: G, both axes and both incremental words of currentPos overwrite or extend
        /// inheritedPos. Other words, such as R or the centre offsets, are not carried over.
        /// </summary>
        private void UpdateInheritedPosition(ContourLine currentPos, ref ContourLine inheritedPos)
        {
            foreach (KeyValuePair<string, double> value in currentPos.CurrentContour)
            {
                // update all Dynamic key or Coordinate commands X Y I J G ... Q is for tool number
                if (value.Key == FirstAxis || value.Key == SecondAxis || value.Key == FirstAxis + "I" || value.Key == SecondAxis + "I" || value.Key == "G")
                {
                    if (!inheritedPos.CurrentContour.ContainsKey(value.Key))
                    {
                        inheritedPos.CurrentContour.Add(value.Key, value.Value);
                    }
                    else
                    {
                        inheritedPos.CurrentContour[value.Key] = currentPos.CurrentContour[value.Key];
                    }
                }
            }

            //after inserting I value X and Y should be changed and update
            if (inheritedPos.CurrentContour.ContainsKey(FirstAxis + "I") && inheritedPos.CurrentContour.ContainsKey(FirstAxis))
            {
                // Folds an incremental word into the accumulated absolute value. Example:
                // accumulated X10 and incremental 4 give X14, with the incremental key removed.
                inheritedPos.CurrentContour[FirstAxis] = inheritedPos.CurrentContour[FirstAxis] + inheritedPos.CurrentContour[FirstAxis + "I"];
                inheritedPos.CurrentContour.Remove(FirstAxis + "I");
            }

            //after inserting I value X and Y should be changed and update
            if (inheritedPos.CurrentContour.ContainsKey(SecondAxis + "I") && inheritedPos.CurrentContour.ContainsKey(SecondAxis))
            {
                inheritedPos.CurrentContour[SecondAxis] = inheritedPos.CurrentContour[SecondAxis] + inheritedPos.CurrentContour[SecondAxis + "I"];
                inheritedPos.CurrentContour.Remove(SecondAxis + "I");
            }
        }
        #endregion

        // decoding started
        private List<ContourLine> CalcChamferRounderPointsBeetweenLines(ContourLine ncWordList, ContourLine ncWordListstart, ContourLine ncWordListPrev, ref string errText)
        {
            // ncWordList is the current line, ncWordListstart the previous line whose end is the
            // corner and which carries ,R or ,C, and ncWordListPrev the start point of the
            // previous element.
            if (ncWordList == null || ncWordListstart == null || ncWordListPrev == null)
            {
                return null;
            }

            if (ncWordList.CurrentContour.Count == 0 || ncWordListstart.CurrentContour.Count == 0 || ncWordListPrev.CurrentContour.Count == 0)
            {
                return null;
            }
            // The corner request belongs to the previous line, not the current one.
            if (!ncWordListstart.CurrentContour.ContainsKey(",R") &&
                !ncWordListstart.CurrentContour.ContainsKey(",C"))
            {
                return null;
            }

            if (ncWordListPrev.CurrentContour.ContainsKey(FirstAxis) && ncWordListPrev.CurrentContour.ContainsKey(SecondAxis) &&
                ncWordListstart.CurrentContour.ContainsKey(FirstAxis) && ncWordListstart.CurrentContour.ContainsKey(SecondAxis) &&
                ncWordList.CurrentContour.ContainsKey(FirstAxis) && ncWordList.CurrentContour.ContainsKey(SecondAxis)
                )
            {

                CalcContourPoints.EContourType contourTypeWord = GetContourType(ncWordListstart, ref errText);
                CalcContourPoints.EContourType contourTypeWordNext = GetContourType(ncWordList, ref errText);
                double chamRoundValue = 0.0;
                // When both words are present, ,R wins and the corner is rounded.
                if (ncWordListstart.CurrentContour.ContainsKey(",R"))
                {
                    chamRoundValue = ncWordListstart.CurrentContour[",R"];
                }
                else if (ncWordListstart.CurrentContour.ContainsKey(",C"))
                {
                    chamRoundValue = ncWordListstart.CurrentContour[",C"];
                }
                // A zero or negative value means no corner element is built.
                if (chamRoundValue <= 0.0)
                {
                    return null;
                }

                // this should be returned list
                try
                {
                    // The pair of element types picks the solver. Any other pair cannot occur
                    // here, because GetContourType only returns Line or Circle.
                    if (contourTypeWord == CalcContourPoints.EContourType.Line && contourTypeWordNext == CalcContourPoints.EContourType.Line)
                    {
                        return CalcChamRadPointG1G1G1(ncWordListPrev, ncWordListstart, ncWordList, chamRoundValue);
                    }
                    else if (contourTypeWord == CalcContourPoints.EContourType.Circle && contourTypeWordNext == CalcContourPoints.EContourType.Circle)
                    {
                        return CalcChamRadPointG2G3(ncWordListPrev, ncWordListstart, ncWordList, chamRoundValue, ref errText);
                    }
                    else if (contourTypeWord == CalcContourPoints.EContourType.Line && contourTypeWordNext == CalcContourPoints.EContourType.Circle)
                    {
                        return CalcChamRadPointG1G2(ncWordListPrev, ncWordListstart, ncWordList, chamRoundValue, ref errText);
                    }
                    else if (contourTypeWord == CalcContourPoints.EContourType.Circle && contourTypeWordNext == CalcContourPoints.EContourType.Line)
                    {
                        return CalcChamRadPointG2G1(ncWordListPrev, ncWordListstart, ncWordList, chamRoundValue, ref errText);
                    }
                }
                catch (Exception)
                {
                    // Any exception is reported under the caller control name, and the method then
                    // returns null, so the corner is left as it was.
                    myMessage.SetMessage(CallerControlName, "Calculation of Rounder/Chamfer ERROR", 600);
                }
            }

            return null;
        }

        /// <summary>
        /// Circle followed by a line. The line-circle solver is reused by running the contour
        /// backwards: the line goes from the current end to the corner, followed by the arc
        /// reversed from the corner back to its start. The resulting points are then put back in
        /// forward order.
        /// </summary>
        private List<ContourLine> CalcChamRadPointG2G1(ContourLine ncWordListPrev, ContourLine ncWordListstart, ContourLine ncWordList,
                                                  double chamRoundVal, ref string errText)
        {
            #region Generate Simple Circle E.g. G3 X40. Y15. R23.             -> G3 X40. Y15. I0 J-23
            CircleData circleDatas = new CircleData(FirstAxis, SecondAxis);

            circleDatas.GetCircleConvertedCode(ncWordListstart, ncWordListPrev, ncWordListstart.CurrentContour["G"] == 2);
            #endregion


            #region Generate Simple Line E.g. G1 X23.5 Y45. -> G1 X23.5 Y45.
            // The backward arc takes its radius from R, so an arc given without R gets no corner
            // element.
            if (!ncWordListstart.CurrentContour.ContainsKey("R"))
            {
                return null;
            }

            // first approach
            ContourLine pointLine = GetLineEndFromCircleEnd(ncWordListstart);

            #endregion

            #region Generate the reversed Circle   E.g. G2 X10. Y44. R23. -> G2 X10. Y44 I-13 J0
            // The reversed arc plays the role of the circle in the line-circle solver.
            ContourLine pointCircle = GetReversedCircle(ncWordListPrev, ncWordListstart, ref errText);

            #endregion

            #region Convert Line to pointlist and Rounder Point
            MyVector newRoundCenter = null;
            // The current line's end point plays the role of the line start A, and the corner is
            // the reversed arc's start.
            List<MyVector> listPoint = GetChamOrRoundPointsBetwLineCircle(ncWordList, pointLine, pointCircle, chamRoundVal, ref newRoundCenter, ref errText);

            // Reversing turns the backward order (current end, line tangent point, arc tangent
            // point, arc start) into the forward order expected by GetChamRadNCCode.
            if (listPoint != null)
            {
                // very important to reverse the List!
                listPoint.Reverse();

            }
            #endregion

            #region Update the front Ncommand Circles if relevant

            // Update the Circle end .. if needed
            if (ncWordListstart.CurrentContour.ContainsKey("R") && !(ncWordListstart.CurrentContour.ContainsKey(FirstInc)))
            {
                // An arc given only by R gets its centre offsets added here, because
                // GetChamRadNCCode reads them for the trimmed arc element.
                bool circleIsClockwise = circleDatas.GetCircDirFromGCode(ncWordListstart, ref errText);

                circleDatas.ConvertCircleRToIJ(ncWordListstart, ncWordListPrev, circleIsClockwise);
            }

            #endregion

            return GetChamRadNCCode(listPoint, ncWordListPrev, ncWordListstart, ncWordList, newRoundCenter);



        }//G2G1

        /// <summary>
        /// Returns the arc of the previous line traversed backwards: it starts at the arc's end,
        /// ends at the arc's start point, keeps R and has its direction flipped between 2 and 3.
        /// </summary>
        private ContourLine GetReversedCircle(ContourLine ncWordListPrev, ContourLine ncWordListstart, ref string errText)
        {
            ContourLine pointCircle = new ContourLine(new SortedList<string, double>(ncWordListPrev.CurrentContour), ContourLine.LineType.MidPointEnd);
            pointCircle.CurrentContour["G"] = ncWordListstart.CurrentContour["G"];
            pointCircle.CurrentContour["R"] = ncWordListstart.CurrentContour["R"];

            if (pointCircle.CurrentContour["G"] == 2)
            {
                pointCircle.CurrentContour["G"] = 3;
            }
            else if (pointCircle.CurrentContour["G"] == 3)
            {
                pointCircle.CurrentContour["G"] = 2;
            }
            if (ncWordListstart.CurrentContour.ContainsKey(FirstInc))
            {
                // The centre is the arc start plus the original offsets; the new offsets are
                // measured from the arc's end. Example: start (0,0), offsets (10,0), end (20,0)
                // give centre (10,0) and reversed offsets (-10,0).
                double newXAx = (ncWordListPrev.CurrentContour[FirstAxis] + ncWordListstart.CurrentContour[FirstInc]);
                pointCircle.CurrentContour.Add(FirstInc, newXAx - ncWordListstart.CurrentContour[FirstAxis]);
            }
            if (ncWordListstart.CurrentContour.ContainsKey(SecondInc))
            {
                double newYAx = (ncWordListPrev.CurrentContour[SecondAxis] + ncWordListstart.CurrentContour[SecondInc]);
                pointCircle.CurrentContour.Add(SecondInc, newYAx - ncWordListstart.CurrentContour[SecondAxis]);
            }

            if (pointCircle.CurrentContour.ContainsKey("R"))
            {
                // When offsets are still missing, they are computed from R, with the arc's end
                // point as the reversed start and the original start as the reversed end.
                if (!pointCircle.CurrentContour.ContainsKey(FirstInc) || !pointCircle.CurrentContour.ContainsKey(SecondInc))
                {
                    // if there is existing value IJ ok.. otherwise calculate.
                    // COnvert G2 X40. Y10. R23. -> G2 X40. Y10. I-20.99 J-8.98
                    double newXCenPos = 0.0;
                    double newYCenPos = 0.0;
                    CircleData circleDatas = new CircleData(FirstAxis, SecondAxis);
                    bool circleIsClockwise = circleDatas.GetCircDirFromGCode(pointCircle, ref errText);

                    circleDatas.ConvertCircleCenterPointsFromRType(circleIsClockwise,
                                                                ncWordListstart.CurrentContour[FirstAxis], ncWordListstart.CurrentContour[SecondAxis],
                                                                pointCircle.CurrentContour[FirstAxis], pointCircle.CurrentContour[SecondAxis], pointCircle.CurrentContour["R"],
                                                                ref newXCenPos, ref newYCenPos);

                    if (pointCircle.CurrentContour.ContainsKey(FirstInc))
                    {
                        pointCircle.CurrentContour[FirstInc] = newXCenPos;
                    }
                    else pointCircle.CurrentContour.Add(FirstInc, newXCenPos);


                    if (pointCircle.CurrentContour.ContainsKey(SecondInc))
                    {
                        pointCircle.CurrentContour[SecondInc] = newYCenPos;
                    }
                    else pointCircle.CurrentContour.Add(SecondInc, newYCenPos);
                }
            }



            return pointCircle;
        }

        /// <summary>
        /// Builds a G1 word at the arc's end point, which is the corner, for use as the line end in
        /// the backward solver.
        /// </summary>
        private ContourLine GetLineEndFromCircleEnd(ContourLine ncWordListstart)
        {
            // with the reference of the end of the circle build a 1 line
            ContourLine pointLine = new ContourLine(new SortedList<string, double>(), ContourLine.LineType.Default);
            pointLine.CurrentContour.Add("G", 1);
            pointLine.CurrentContour.Add(FirstAxis, ncWordListstart.CurrentContour[FirstAxis]);
            pointLine.CurrentContour.Add(SecondAxis, ncWordListstart.CurrentContour[SecondAxis]);

            return pointLine;
        }

        /// <summary>
        /// Line followed by a circle: the line runs from ncWordListPrev to the corner at
        /// ncWordListstart, and the arc starts at the corner.
        /// </summary>
        private List<ContourLine> CalcChamRadPointG1G2(ContourLine ncWordListPrev, ContourLine ncWordListstart, ContourLine ncWordList,
                                                                      double chamRoundVal, ref string errText)
        {
            MyVector newRoundCenter = null;
            List<MyVector> listPoint = GetChamOrRoundPointsBetwLineCircle(ncWordListPrev, ncWordListstart, ncWordList, chamRoundVal, ref newRoundCenter, ref errText);


            // conversion is essential 
            return GetChamRadNCCode(listPoint, ncWordListPrev, ncWordListstart, ncWordList, newRoundCenter);
        }

        /// <summary>
        /// Calculate Rounder ChamferPoints between line and Circle G1-G2
        /// </summary>
        private List<MyVector> GetChamOrRoundPointsBetwLineCircle(ContourLine ncWordListPrev, ContourLine ncWordListstart, ContourLine ncWordList,
                                            double chamRoundVal, ref MyVector rounderCenter, ref string errText)
        {


            // The arc must carry R and both centre offsets; otherwise null is returned and no
            // corner element is built.
            if (!ncWordList.CurrentContour.ContainsKey("R") ||
                !ncWordList.CurrentContour.ContainsKey(FirstInc) ||
                !ncWordList.CurrentContour.ContainsKey(SecondInc))
            {
                return null;
            }

            // A is the start of the line; bMyVector is the arc's end point, which stays the last
            // point of the result.
            MyVector aMyVector = new MyVector(ncWordListPrev.CurrentContour[FirstAxis], ncWordListPrev.CurrentContour[SecondAxis]);

            MyVector bMyVector = new MyVector(ncWordList.CurrentContour[FirstAxis], ncWordList.CurrentContour[SecondAxis]);

            #region Vector for Circle

            double radiusCircle = 0.0;
            MyVector bMyVectorStart = new MyVector();
            MyVector OMyVector = new MyVector();
            // B is the corner where the arc starts, and O is the arc centre, computed as B plus
            // the offsets.
            GetRadiusAndOBVector(ref radiusCircle, ref bMyVectorStart, ref OMyVector, ncWordList, ncWordListstart);

            MyVector aBMyVector = bMyVectorStart - aMyVector;
            int isG2MinusOrPlus = 1;
            MyVector OBMyVector = new MyVector();
            MyVector kVectorMyVector = new MyVector();
            // OB runs from centre to corner, and the k vector is OB nudged slightly along the
            // travel direction at B.
            GetVectorsForChamRad(ref OBMyVector, ref kVectorMyVector, ref isG2MinusOrPlus, ncWordList, bMyVectorStart, OMyVector, true, ref errText);
            #endregion

            double absAbLength = aBMyVector.Length;
            MyVector unitAbMyVector = aBMyVector / absAbLength;
            // The sign decides on which side of the line the normal v points, combining the side
            // of k relative to the line with the arc's turning direction.
            double signAbMultpyV = GetSingFromMultiply(aBMyVector, kVectorMyVector, true) * isG2MinusOrPlus;

            MyVector vUnitABMyVectorN = new MyVector(-signAbMultpyV * unitAbMyVector.y, signAbMultpyV * unitAbMyVector.x);
            // OB is split into a component a along the line direction u and a component b along
            // the normal v.
            double discrVPortion = OBMyVector * unitAbMyVector;

            double discrKPortion = OBMyVector * vUnitABMyVectorN;

            int discriminant = 0;
            // d is the sign of a. It decides whether the fillet centre lies |r| - c or |r| + c
            // from O; with |r| = 10 and c = 2, d = 1 gives 8 and d = -1 gives 12.
            if (discrVPortion > 0.0)
            {
                discriminant = 1;
            }
            else if (discrVPortion == 0.0)
            {
                discriminant = 0;
            }
            else
            {
                discriminant = -1;
            }

            MyVector anotherOMyVector = null;
            MyVector bVirtualMyVector = null;

            MyVector cMyVector = null;

            // The fillet centre lies c from the line and |r| - d*c from O. In the (u, v) frame
            // this gives (a - t)^2 + (b + c)^2 = (|r| - d*c)^2, so this value is (a - t)^2, and a
            // negative value means no solution.
            double squarerVirtual = ((Math.Abs(radiusCircle) - discriminant * chamRoundVal) * (Math.Abs(radiusCircle) - discriminant * chamRoundVal)) -
                                   ((chamRoundVal + discrKPortion) * (chamRoundVal + discrKPortion));
            double discrVirt = 0;

            List<MyVector> retList = null;

            // With no solution, retList stays null and GetChamRadNCCode later returns an empty
            // list.
            if (squarerVirtual >= 0)
            {
                retList = new List<MyVector>();

                // t is the distance back from the corner along the line to the tangent point,
                // taking the root that matches d.
                discrVirt = discrVPortion - discriminant * Math.Sqrt(squarerVirtual);

                anotherOMyVector = bMyVectorStart - discrVirt * unitAbMyVector;

                // The fillet centre lies c along the normal from the line's tangent point.
                bVirtualMyVector = anotherOMyVector + chamRoundVal * vUnitABMyVectorN;

                // The point on the arc along the ray from O through the fillet centre at distance
                // |r|, which is the arc's tangent point.
                cMyVector = ((Math.Abs(radiusCircle) * bVirtualMyVector) -
                              discriminant * chamRoundVal * OMyVector) / (Math.Abs(radiusCircle) - discriminant * chamRoundVal);

                // Order: line start, tangent point on the line, tangent point on the arc, arc end.
                retList.Add(aMyVector);
                retList.Add(anotherOMyVector);
                retList.Add(cMyVector);
                retList.Add(bMyVector);

                rounderCenter = bVirtualMyVector;
            }


            return retList;

        }

        /// <summary>
        /// Get the radius acording ncWord
        /// </summary>
        private void GetRadiusAndOBVector(ref double r, ref MyVector B, ref MyVector O, ContourLine ncWordList, ContourLine ncWordListstart)
        {
            // r is the arc's R, B is the arc's start point taken from the preceding word, and O is
            // B plus the arc's centre offsets. Example: B (10,0) with offsets (0,5) gives O
            // (10,5).
            r = ncWordList.CurrentContour["R"];
            B = new MyVector(ncWordListstart.CurrentContour[FirstAxis], ncWordListstart.CurrentContour[SecondAxis]);
            O = new MyVector(B.x + ncWordList.CurrentContour[FirstInc], B.y + ncWordList.CurrentContour[SecondInc]);
        }

        private void GetVectorsForChamRad(ref MyVector OB, ref MyVector kVector, ref int isG2MinusOrPlus, ContourLine ncWordList, MyVector B, MyVector O, bool isKAdd, ref string errText)
        {
            // OB points from the centre to the point B.
            OB = B - O;


            
            CircleData circleDatas = new CircleData(FirstAxis, SecondAxis);
            bool circleIsClockwise = circleDatas.GetCircDirFromGCode(ncWordList, ref errText);

            isG2MinusOrPlus = 1;
            if (circleIsClockwise)
            {
                isG2MinusOrPlus = -1;
            }

            // e is OB rotated by 90 degrees: counter-clockwise when the arc is counter-clockwise
            // and clockwise when it is clockwise, so it points along the direction of travel at B.
            MyVector e = new MyVector(-isG2MinusOrPlus * OB.y, isG2MinusOrPlus * OB.x);

            kVector = GetKVector(OB, isKAdd, e);
        }

        /// <summary>
        /// Moves OB by 1e-10 times e, forward when isKAdd is true and backward otherwise, giving a
        /// vector just off OB towards or against the direction of travel.
        /// </summary>
        private MyVector GetKVector(MyVector OB, bool isKAdd, MyVector e)
        {
            double eps = 1e-10;
            double newKX = 0.0;
            double newkY = 0.0;

            if (isKAdd)
            {
                newKX = OB.x + e.x * eps;
                newkY = OB.y + e.y * eps;

            }
            else
            {
                newKX = OB.x - e.x * eps;
                newkY = OB.y - e.y * eps;

            }
            return new MyVector(newKX, newkY);
        }

        /// <summary>
        /// With add set, returns the sign (-1, 0 or 1) of the dot product; otherwise the sign of
        /// x*x minus y*y.
        /// </summary>
        private int GetSingFromMultiply(MyVector aB, MyVector kVector, bool add)
        {
            double returnValue = 0.0;
            if (add)
            {
                returnValue = aB.x * kVector.x + aB.y * kVector.y;
            }
            else
            {
                returnValue = aB.x * kVector.x - aB.y * kVector.y;
            }
            return Math.Sign(returnValue);
        }

        /// <summary>
        /// Circle followed by circle. The fillet centre is found as an intersection of two circles
        /// around the arc centres, and both tangent points are projected from it.
        /// </summary>
        private List<ContourLine> CalcChamRadPointG2G3(ContourLine ncWordListPrev, ContourLine ncWordListstart, ContourLine ncWordList,
                                                       double chamRoundVal, ref string errText)
        {
            // Calculation for G2-G3 circle-circle to get rounder ChamferPoints 

            // step one, Build Circle to circle  XY,IJ

            CircleData circleDatas = new CircleData(FirstAxis, SecondAxis);
            bool circleStartIsClockwise = circleDatas.GetCircDirFromGCode(ncWordListstart, ref errText);

            if (!ncWordListstart.CurrentContour.ContainsKey("R"))
            {
                // An arc given only by offsets gets its R as the rounded length of the offset
                // vector. Example: offsets (3,4) give R 5.
                double r = Math.Sqrt(Math.Pow(ncWordListstart.CurrentContour[FirstInc], 2) + Math.Pow(ncWordListstart.CurrentContour[SecondInc], 2));
                ncWordListstart.CurrentContour.Add("R", Reader.Rounder(r));
            }

            // from R to IJ
            if (!ncWordListstart.CurrentContour.ContainsKey(FirstInc) && !ncWordListstart.CurrentContour.ContainsKey(SecondInc))
            {
                // An arc given only by R gets centre offsets from CircleData.
                circleDatas.ConvertCircleRToIJ(ncWordListstart, ncWordListPrev, circleStartIsClockwise);
            }

            if (!ncWordList.CurrentContour.ContainsKey("R") || !ncWordList.CurrentContour.ContainsKey(FirstInc) ||
                !ncWordList.CurrentContour.ContainsKey(SecondInc) || !ncWordListstart.CurrentContour.ContainsKey("R") ||
                !ncWordListstart.CurrentContour.ContainsKey(FirstInc) || !ncWordListstart.CurrentContour.ContainsKey(SecondInc))
            {
                // Both arcs must now carry R and both offsets; otherwise no corner element is
                // built.
                return null;
            }
            double rChannel1 = 0.0;
            double rChannel2 = 0.0;
            MyVector s1C = new MyVector();
            MyVector s2C = new MyVector();

            MyVector s12nV = new MyVector();
            int g2MinusOrPlus1 = 1;
            int g2MinusOrPlus2 = 1;
            MyVector OBNumber1MyVector = new MyVector();
            MyVector kVectorNumber1Circle = new MyVector();
            MyVector OBNumber2MyVector = new MyVector();
            MyVector kVectorNumber2Circle = new MyVector();
            MyVector b2MyVector = new MyVector();
            MyVector a1MyVector = new MyVector(ncWordListPrev.CurrentContour[FirstAxis], ncWordListPrev.CurrentContour[SecondAxis]);

            MyVector a2MyVector = new MyVector(ncWordList.CurrentContour[FirstAxis], ncWordList.CurrentContour[SecondAxis]);

            // rChannel2 and s12nV are the radius and centre of the current arc, and s1C is the
            // corner where it starts.
            GetRadiusAndOBVector(ref rChannel2, ref s1C, ref s12nV, ncWordList, ncWordListstart);

            GetVectorsForChamRad(ref OBNumber1MyVector, ref kVectorNumber1Circle, ref g2MinusOrPlus2, ncWordList, s1C, s12nV, false, ref errText);
            // rChannel1 and s2C are the radius and centre of the previous arc, computed from its
            // start point in ncWordListPrev.
            GetRadiusAndOBVector(ref rChannel1, ref b2MyVector, ref s2C, ncWordListstart, ncWordListPrev);

            GetVectorsForChamRad(ref OBNumber2MyVector, ref kVectorNumber2Circle, ref g2MinusOrPlus1, ncWordListstart, s1C, s2C, false, ref errText);

            // Combines the side of the second k vector relative to the first OB with both turning
            // directions to decide whether the fillet radius is subtracted or added per arc.
            double discrimiSign = Math.Sign(MyVector.CrossProduct(kVectorNumber2Circle, OBNumber1MyVector)) * g2MinusOrPlus1 * g2MinusOrPlus2;

            MyVector prMyVector = s12nV - s2C;
            double pQLength = prMyVector.Length;
            double x1V = chamRoundVal * g2MinusOrPlus1 * discrimiSign;
            double x2V = chamRoundVal * g2MinusOrPlus2 * discrimiSign;

            // x1V and x2V shift each radius, so the fillet centre lies rChannel1 - x1V from the
            // first centre and rChannel2 - x2V from the second. tGammaV is its distance along the
            // centre line from the first centre; example: 5, 5 and centre distance 8 give t = 4
            // and h = 3.
            double tGammaV = ((rChannel1 - x1V) * (rChannel1 - x1V) - (rChannel2 - x2V) * (rChannel2 - x2V) + pQLength * pQLength) / (2.0 * pQLength);


            // A negative value means the two shifted circles do not meet, and the method then
            // returns an empty result.
            double discriminant = (rChannel1 - x1V) * (rChannel1 - x1V) - tGammaV * tGammaV;

            double hV = Math.Sqrt(discriminant);
            // unit vector from Q - P
            MyVector unitPQMyVector = prMyVector / pQLength;

            // The component of the k vector perpendicular to the centre line; normalised, it
            // chooses which of the two intersections is the fillet centre.
            MyVector vUnitPQ2MyVectorN = kVectorNumber2Circle - unitPQMyVector * kVectorNumber2Circle * unitPQMyVector;

            MyVector vUnitPQMyVectorN = vUnitPQ2MyVectorN / (vUnitPQ2MyVectorN).Length;

            MyVector m1MyVector = null;
            MyVector m2MyVector = null;

            MyVector mMyVector = null;
            List<MyVector> retList = null;

            if (discriminant >= 0)
            {
                retList = new List<MyVector>();
                // The fillet centre: the first arc centre plus t along the centre line plus h
                // along the chosen normal.
                mMyVector = new MyVector(s2C.x + tGammaV * unitPQMyVector.x + hV * vUnitPQMyVectorN.x,
                                                s2C.y + tGammaV * unitPQMyVector.y + hV * vUnitPQMyVectorN.y);
                // The points on each arc along the ray from its centre through the fillet centre,
                // at that arc's radius, which are the tangent points.
                m1MyVector = new MyVector(((mMyVector.x * rChannel1) - (s2C.x * x1V)) / (rChannel1 - x1V),
                                            ((mMyVector.y * rChannel1) - (s2C.y * x1V)) / (rChannel1 - x1V));

                m2MyVector = new MyVector(((mMyVector.x * rChannel2) - (s12nV.x * x2V)) / (rChannel2 - x2V),
                                          ((mMyVector.y * rChannel2) - (s12nV.y * x2V)) / (rChannel2 - x2V));

                // Order: previous arc start, tangent point on the previous arc, tangent point on
                // the current arc, current arc end.
                retList.Add(a1MyVector);
                retList.Add(m1MyVector);
                retList.Add(m2MyVector);
                retList.Add(a2MyVector);
            }

            return GetChamRadNCCode(retList, ncWordListPrev, ncWordListstart, ncWordList, mMyVector);
        }

        /// <summary>
        /// Line followed by line. The corner value is used as the fillet radius and, for ,C, as the
        /// cut-back length; no fillet centre is passed, so the arc direction later comes from a
        /// cross product.
        /// </summary>
        private List<ContourLine> CalcChamRadPointG1G1G1(ContourLine ncWordListPrev, ContourLine ncWordListstart,
                                                         ContourLine ncWordList, double chamRoundVal)
        {

            MyVector aMyVector = new MyVector(ncWordListPrev.CurrentContour[FirstAxis], ncWordListPrev.CurrentContour[SecondAxis]);
            MyVector bMyVector = new MyVector(ncWordListstart.CurrentContour[FirstAxis], ncWordListstart.CurrentContour[SecondAxis]);
            MyVector dMyVector = new MyVector(ncWordList.CurrentContour[FirstAxis], ncWordList.CurrentContour[SecondAxis]);
            double r = chamRoundVal;
            List<MyVector> returnedList = GetChamOrRoundPointsBetwLines(aMyVector, bMyVector, dMyVector, r);

            return GetChamRadNCCode(returnedList, ncWordListPrev, ncWordListstart, ncWordList, null /* RoundCenter not needed */ );

        }

        /// <summary>
        /// Turns four points into three entries, each ending at pointList[i] for i from 1 to 3.
        /// Fewer than four points, or a null list, gives an empty list, which the main loop treats
        /// as no corner.
        /// </summary>
        private List<ContourLine> GetChamRadNCCode(List<MyVector> pointList,
                                                         ContourLine ncWordListPrev, ContourLine ncWordListstart,
                                                         ContourLine ncWordList,
                                                         MyVector rounderCenter)
        {
            List<ContourLine> returnedList = new List<ContourLine>();
            if (pointList != null && pointList.Count >= 4)
            {
                for (int i = 1; i < pointList.Count; i++)
                {
                    // Element 1 ends the previous element at the first tangent point, element 2 is
                    // the rounding arc or chamfer line, and element 3 finishes the current
                    // element.
                    ContourLine newNcWord = new ContourLine(new SortedList<string, double>(), ContourLine.LineType.Default);

                    // estimate round center needed !!

                    if (i == 2 && ncWordListstart.CurrentContour.ContainsKey(",R"))
                    {
                        // i can handle i=2 but not i=1!! because i alwasy except the previouse line is final!

                        newNcWord = GetRounderNCLine(pointList, ncWordListstart, rounderCenter);
                    }
                    else
                    {
                        // previous line G2 or G3 has to be converted ONLY added with I and J
                        if (i == 3 &&
                            (ncWordList.CurrentContour["G"] == 2 || ncWordList.CurrentContour["G"] == 3))
                        {
                            // Set the next code G2 and G3
                            newNcWord.CurrentContour.Add("G", ncWordList.CurrentContour["G"]);
                            // Convert the [G2] command X Y like ["X123.5"] -> [" X123.5 I-0.75"]
                            newNcWord.CurrentContour.Add(FirstInc,
                                                        Reader.Rounder(-(pointList[i - 1].x - (ncWordListstart.CurrentContour[FirstAxis] + ncWordList.CurrentContour[FirstInc])))
                                                        );
                            // The current arc now starts at pointList[2], so its offsets are its
                            // centre (corner plus original offsets) minus that point. Example:
                            // centre (10,5) and new start (14,2) give offsets (-4,3).
                            newNcWord.CurrentContour.Add(SecondInc,
                                                        Reader.Rounder(-(pointList[i - 1].y - (ncWordListstart.CurrentContour[SecondAxis] + ncWordList.CurrentContour[SecondInc])))
                                                        );
                            // The current arc keeps its end point.
                            newNcWord.CurrentContour.Add(FirstAxis, Reader.Rounder(pointList[i].x));
                            newNcWord.CurrentContour.Add(SecondAxis, Reader.Rounder(pointList[i].y));
                        }
                        // the second line G2 or G3 has to be converted ONLY added with I and J
                        else if (i == 1 && (ncWordListstart.CurrentContour["G"] == 2 || ncWordListstart.CurrentContour["G"] == 3))
                        {
                            // The previous arc keeps its start, so its offsets stay valid and only
                            // its end moves to the first tangent point.
                            newNcWord.CurrentContour.Add("G", ncWordListstart.CurrentContour["G"]);
                            newNcWord.CurrentContour.Add(FirstAxis, Reader.Rounder(pointList[i].x));
                            newNcWord.CurrentContour.Add(SecondAxis, Reader.Rounder(pointList[i].y));
                            newNcWord.CurrentContour.Add(FirstInc, Reader.Rounder(ncWordListstart.CurrentContour[FirstInc]));
                            newNcWord.CurrentContour.Add(SecondInc, Reader.Rounder(ncWordListstart.CurrentContour[SecondInc]));
                        }

                        else
                        {
                            // G1 X=14.99577778832832 Y=8.726557874177135
                            newNcWord.CurrentContour.Add("G", 1); // for line it will be always G1
                            // Covers trimmed lines and, for i equal to 2 without ,R, the chamfer
                            // line between the two cut points.
                            newNcWord.CurrentContour.Add(FirstAxis, Reader.Rounder(pointList[i].x));
                            newNcWord.CurrentContour.Add(SecondAxis, Reader.Rounder(pointList[i].y));
                        }

                    }

                    // An element may be null when GetRounderNCLine finds no ,R or not exactly four
                    // points.
                    returnedList.Add(newNcWord);
                }
            }


            return returnedList;
        }

        /// <summary>
        /// Builds the rounding arc from pointList[1] to pointList[2] with the ,R value as radius,
        /// and returns null unless ,R is present and there are exactly four points.
        /// </summary>
        private ContourLine GetRounderNCLine(List<MyVector> pointList, ContourLine ncWordListstart, MyVector rounderCenter)
        {
            // convert to circle !! G2 X41.5 Y12.29346663205286 I-0.25 J0.0000000A0.。。!!
            if (ncWordListstart.CurrentContour.ContainsKey(",R") &&
                pointList.Count == 4 /* OK! */)
            {
                double gNCValue = 2;
                bool circleIsClockwise = false;
                // Line-line corners pass no centre, so the direction comes from the two legs;
                // otherwise CircleData decides from the end points, the centre and the radius.
                if (rounderCenter == null)
                {
                    circleIsClockwise = GetCircDirFromTwoLines(pointList);
                }
                else
                {
                    CircleData circleDatas = new CircleData(FirstAxis, SecondAxis);
                    circleIsClockwise = circleDatas.GetCircDirFromStartEndCenterPoints(pointList[1], pointList[2],
                                                                                     rounderCenter, ncWordListstart.CurrentContour[",R"]);
                }

                // A clockwise arc is written as G2, a counter-clockwise arc as G3.
                if (!circleIsClockwise)    //used G3
                {
                    gNCValue = 3;
                }

                // store the circle end
                ContourLine circleEnd = new ContourLine(new SortedList<string, double>(), ContourLine.LineType.Default);

                // circleEnd holds the arc's starting position and circleStart the target word.
                // They are passed in the same order as the main loop passes a circle word and its
                // preceding position.
                circleEnd.CurrentContour.Add(FirstAxis, pointList[1].x);
                circleEnd.CurrentContour.Add(SecondAxis, pointList[1].y);

                // store the circle start
                ContourLine circleStart = new ContourLine(new SortedList<string, double>(), ContourLine.LineType.Default);

                circleStart.CurrentContour.Add(FirstAxis, pointList[2].x);
                circleStart.CurrentContour.Add(SecondAxis, pointList[2].y);
                circleStart.CurrentContour.Add("R", ncWordListstart.CurrentContour[",R"]);
                circleStart.CurrentContour.Add("G", gNCValue);

                CircleData circleDatas2 = new CircleData(FirstAxis, SecondAxis);
                return circleDatas2.GetCircleConvertedCode(circleStart, circleEnd, circleIsClockwise);

            }
            return null;

        }


        /// <summary>
        /// G2 and G3 count as circles, and G0 and G1 as lines. Any other or missing G appends a
        /// message and is still treated as a line, so the corner solver runs with line geometry.
        /// </summary>
        private CalcContourPoints.EContourType GetContourType(ContourLine iNcWordList, ref string errText)
        {
            // this function detect the nature of NC Command

            if (iNcWordList.CurrentContour.ContainsKey("G"))
            {
                if (iNcWordList.CurrentContour["G"] == 2 || iNcWordList.CurrentContour["G"] == 3)
                {
                    return CalcContourPoints.EContourType.Circle;
                }
                else if (iNcWordList.CurrentContour["G"] == 0 || iNcWordList.CurrentContour["G"] == 1)
                {
                    return CalcContourPoints.EContourType.Line;
                }
                else
                {
                    // Messages are separated by CRLF so several errors can collect in one text.
                    if (errText != "")
                    {
                        errText = errText + "\r\n";
                    }
                    errText = errText + "ContourPoint Not Line Not Circle!";
                }
            }
            else
            {
                if (errText != "")
                {
                    errText = errText + "\r\n";
                }
                errText = errText + "ContourPoint G code missing!";
            }

            return CalcContourPoints.EContourType.Line;
        }

        /// <summary>
        /// Cuts back both legs from the corner by r / tan(theta / 2), where theta is the angle
        /// between them. Example: A (0,0), B (10,0), D (10,10), r 2 give theta 90 degrees, distance
        /// 2, and the points (8,0) and (10,2).
        /// </summary>
        private List<MyVector> GetChamOrRoundPointsBetwLines(MyVector firstPoint, MyVector secondPoint, MyVector thirdPoint, double r)
        {
            List<MyVector> returnedList = new List<MyVector>();

            // first append 
            returnedList.Add(firstPoint);
            double returnAcos = 0.0;
            double diffrTan = 0.0;

            MyVector firstLineMyVector = firstPoint;
            MyVector secondLineMyVector = secondPoint;
            MyVector thirdLineMyVector = thirdPoint;
            MyVector diff_rMyVector = firstLineMyVector - secondLineMyVector;

            MyVector unit_rMyVector = 1.0 / diff_rMyVector.Length * diff_rMyVector;
            MyVector diff_aMyVector = thirdLineMyVector - secondLineMyVector;
            MyVector unit_aMyVector = 1.0 / diff_aMyVector.Length * diff_aMyVector;

            //calculating angel and tangent ... to get half tangent

            returnAcos = Math.Acos(unit_rMyVector * unit_aMyVector);
            // For nearly collinear legs theta approaches 180 degrees and the cut-back distance
            // approaches zero.
            diffrTan = r / Math.Tan(returnAcos / 2.0);

            MyVector rPointMyVector = secondLineMyVector + diffrTan * unit_rMyVector;
            MyVector aPointMyVector = secondLineMyVector + diffrTan * unit_aMyVector;

            // The result is the first point, the cut point on the incoming leg, the cut point on
            // the outgoing leg, and the third point.
            returnedList.Add(new MyVector(rPointMyVector.x, rPointMyVector.y));   // there in between two points .. interesting
            returnedList.Add(new MyVector(aPointMyVector.x, aPointMyVector.y));
            returnedList.Add(thirdPoint);

            return returnedList;
        }

        /// <summary>
        /// A positive cross product returns false, meaning counter-clockwise, which
        /// GetRounderNCLine writes as G3; zero or negative returns clockwise.
        /// </summary>
        private bool GetCircDirFromTwoLines(List<MyVector> pointList)
        {
            double returnValue = GetCrossProduct(pointList);
            if (returnValue > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Compares the direction of the incoming trimmed leg (pointList[1] minus pointList[0])
        /// with the outgoing one (pointList[3] minus pointList[2]).
        /// </summary>
        private double GetCrossProduct(List<MyVector> pointList)
        {
            MyVector startPoint = pointList[0];
            MyVector endtPoint = pointList[1];
            MyVector firstVector = pointList[2];
            MyVector secondVector = pointList[3];

            MyVector first = endtPoint - startPoint;
            MyVector second = secondVector - firstVector;

            return MyVector.CrossProduct(first, second);

        }

        /// <summary>
        /// Only the two classes that GetContourType returns and that
        /// CalcChamferRounderPointsBeetweenLines uses to pick a solver.
        /// </summary>
        private enum EContourType
        {
            Line,
            Circle
        }
    }//class CalcContourPoints
}//namespace
