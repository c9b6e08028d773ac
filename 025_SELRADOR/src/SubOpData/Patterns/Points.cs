/*
 * Builds a list of points entered one by one, either as plain axis values or, in the polar
 * variant, as radius and angle pairs converted to axis values. AddIds creates NumberOfPoints input
 * boxes addressed Pt1, Pt2 and so on. They are single or paired boxes depending on whether a
 * second axis is given, and the help tables are filled afterwards. CalculatePoints copies a
 * missing value from the previous point. CalculateSecondPoints treats the first-axis value as a
 * radius and the second as an angle in degrees.
 */
using System;
using System.Collections.Generic;
using SELRADOR.MachinePostProc;
using System.Windows.Forms;
using System.Globalization;
using SELRADOR.InputData;
using MiriRel;
namespace SELRADOR.SubOpData.Patterns
{
    class Points : PatternBase
    {
        public const string pointAddress = "Pt";

        #region Properties

        public override string TypeId
        {
            get
            {
                return "Points";
            }
        }

        public override string SubTypeId
        {
            get
            {
                return "Polar";
            }
        }

        /// <summary>
        /// Sets how many boxes AddIds creates, so it has to be set before AddIds runs.
        /// </summary>
        public int NumberOfPoints
        {
            get { return numberOfPoints; }
            set { numberOfPoints = value; }
        }
        private int numberOfPoints = 10;

        #endregion

        #region Constructor

        public Points()
        {
        }

        #endregion

        #region Methods

        public override void AddIds(string firstAxis, string secondAxis, string firstRotaryAxis, string secondRotaryAxis)
        {
            InputDataList.Clear();
            var isfirstx = true;
            var isRemovable = true;

            for (int i = 1; i <= NumberOfPoints; i++)
            {
                // Only the first point's box gets true for this flag; every later one gets false.
                if (i == 2)
                    isfirstx = false;

                // Without a second axis each point is one text box; otherwise one box holds both
                // axis values.
                if (secondAxis == "")
                {
                    InputDataList.Add(new InputDataTextBox(pointAddress + i, firstAxis, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Pattern, false, false, isfirstx, isRemovable, false, isRemovable, "points_center", lorleToLang.Pattern_PointsHelpText, InputDataTextBox.eValueType.DoubleAny));
                }
                else
                {
                    InputDataList.Add(new InputDataDoubleTextBox(pointAddress + i, firstAxis, secondAxis, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Pattern, false, false, isfirstx, isRemovable, isRemovable, "points_center", lorleToLang.Pattern_PointsHelpText));
                }
            }

            SetTypeHelpBox(firstAxis, secondAxis);
        }

        public override void SetTypeHelpBox(string firstAxis, string secondAxis)
        {
            // Every point shares the same sub help image, while HelpDataList is filled from the
            // boxes through AddTypeDataList.
            AddTypeDataList();
            for (var i = 1; i <= NumberOfPoints; i++)
            {
                SubHelpDataList.Add(pointAddress + i, "points_polar_center");
            }
        }

        public override List<PatternPositions> CalculatePoints(List<CNCWord> inputwords, string firsAxis, string secondAxis, bool isRotating
            , SortedList<string, Axis> AxList, ref string errMsg)
        {
            var patternPositions = new List<PatternPositions>();
            var Words = new List<CNCWord>();
            // With two axes the words are read in pairs, first axis then second, so the list needs
            // an even count; a pair with both values empty is dropped, while a half-filled pair is
            // kept.
            if (secondAxis != "")
            {
                for (var i = 0; i < inputwords.Count; i += 2)
                {
                    if (inputwords[i].Value != "" || inputwords[i + 1].Value != "")
                    {
                        Words.Add(inputwords[i]);
                        Words.Add(inputwords[i + 1]);
                    }
                }
            }
            else
            {
                for (var i = 0; i < inputwords.Count; i++)
                {
                    if (inputwords[i].Value != "")
                        Words.Add(inputwords[i]);
                }
            }

            var ptpResult = "";
            for (var i = 0; i < Words.Count; i++)
            {
                var newPoint = Words[i];
                if (secondAxis != "")
                {
                    if (newPoint.Address == firsAxis || newPoint.Address == secondAxis)
                    {
                        if (newPoint.Value != "" && newPoint.Value != "")
                        {
                            if (newPoint.Address == firsAxis)
                            {
                                // A first-axis word whose partner is empty takes the second-axis
                                // value from the previous point, so X10 Y5 followed by X20 with an
                                // empty Y gives X20 Y5; the first point has no predecessor, so it
                                // is an error instead.
                                if (Words[i + 1].Value == "")
                                {
                                    if (i == 0)
                                    {
                                        errMsg = "The first point has no " + secondAxis + " value.";
                                        return patternPositions;
                                    }
                                    Words[i + 1].Value = Words[i - 1].Value;
                                }
                                ptpResult += newPoint.NCWord + " ";
                            }
                            else if (newPoint.Address == secondAxis)
                            {
                                // An empty first-axis value is copied from two words back, the
                                // previous point's first axis, and written out before the
                                // second-axis word, because the empty first-axis word added
                                // nothing earlier.
                                if (Words[i - 1].Value == "")
                                {
                                    if (i == 1)
                                    {
                                        errMsg = "The first point has no " + firsAxis + " value.";
                                        return patternPositions;
                                    }
                                    Words[i - 1].Value = Words[i - 3].Value;
                                    ptpResult += Words[i - 1].NCWord + " ";
                                }
                                ptpResult += newPoint.NCWord;
                            }
                        }
                    }
                    // A point is complete after its second-axis word, at each odd index, and is
                    // emitted only if something was written for it.
                    if (i % 2 == 1 && ptpResult != "")
                    {
                        patternPositions.Add(new PatternPositions(ptpResult, 0));
                        ptpResult = "";
                    }
                }
                else if (newPoint.Address.StartsWith(pointAddress) && newPoint.Value != "")
                {

                    if (newPoint.Value != "")
                        ptpResult += firsAxis + newPoint.Value;
                    patternPositions.Add(new PatternPositions(ptpResult, 0));
                    ptpResult = "";
                }
            }
            
            return patternPositions;
        }

        public override List<PatternPositions> CalculateSecondPoints(List<CNCWord> inputwords, string firstAxis, string secondAxis, bool isRotating
            , SortedList<string, Axis> AxList, ref string errMsg)
        {
            var patternPositions = new List<PatternPositions>();

            var ptpResult = "";

            var xKord = "";
            var yKord = "";
            int xDiam, yDiam;
            double xKordD, yKordD, xAddVal, yAddVal;
            xDiam = GetThisAxDiamVal(AxList, firstAxis);
            yDiam = GetThisAxDiamVal(AxList, secondAxis);
            // Words are taken in pairs by index as in CalculatePoints, but empty pairs are not
            // filtered out first; without a second axis no position is made.
            for (var i = 0; i < inputwords.Count; i++)
            {
                
                var newPoint = inputwords[i];
                if (secondAxis != "")
                {
                    if (newPoint.Address == firstAxis || newPoint.Address == secondAxis)
                    {
                        if (newPoint.Value != "")
                        {
                            if (newPoint.Address == firstAxis)
                            {
                                // xKord and yKord keep their values across pairs, so an empty
                                // field reuses the previous point's value, while ptpResult shows
                                // only the words that were filled.
                                xKord = newPoint.Value;
                                ptpResult += newPoint.NCWord + " ";
                            }
                            else if (newPoint.Address == secondAxis)
                            {
                                yKord = newPoint.Value;
                                ptpResult += newPoint.NCWord;
                            }
                        }
                    }
                    if (i % 2 == 1 && ptpResult != "")
                    {
                        xKordD = Reader.ToDoubleFromString(xKord);
                        yKordD = Reader.ToDoubleFromString(yKord);
                        // The first-axis value is the radius and the second is the angle in
                        // degrees, converted about the origin and scaled for diameter axes; for
                        // example, X10 Y90 gives X0 Y10, and X10 Y0 gives X10 Y0, or X20 on a
                        // diameter axis.
                        xAddVal = GetPolarToDescartes(0, yKordD, xKordD, true) * xDiam;
                        yAddVal = GetPolarToDescartes(0, yKordD, xKordD, false) * yDiam;
                        var polpol = firstAxis + xKord + " " + secondAxis + yKord;
                        var polpolText = Reader.CommentThis(lorleToLang.Pattern_PointsPolar + ": " + polpol);
                        // The decimal cast with the invariant culture writes a dot as the
                        // separator, and the polar input is appended after passing through
                        // Reader.CommentThis.
                        ptpResult = firstAxis + ((decimal)xAddVal).ToString(CultureInfo.InvariantCulture) + " " + secondAxis + ((decimal)yAddVal).ToString(CultureInfo.InvariantCulture) + " " + polpolText;
                        patternPositions.Add(new PatternPositions(ptpResult, 0));
                        ptpResult = "";
                    }
                }
            }
            return patternPositions;
        }
        #endregion
    }
}
