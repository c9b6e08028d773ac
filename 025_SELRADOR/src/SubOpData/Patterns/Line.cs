/*
 * Places a given number of positions evenly along a straight segment in the plane of two axes.
 * AddIds replaces the input boxes with five: the start point on each axis, the count, the length
 * and the angle. CalculatePoints reads them back by address and finds the segment end from the
 * length and angle. It then interpolates between start and end, scaling for diameter axes.
 */
using System.Collections.Generic;
using SELRADOR.MachinePostProc;
using SELRADOR.InputData;
namespace SELRADOR.SubOpData.Patterns
{
    public class Line : PatternBase
    {
        /// <summary>
        /// LSP is used with an X or Y suffix for the two start-point boxes, whatever the axis names
        /// are.
        /// </summary>
        private enum Address { LSP, LHoles, LLength, LAng }
        public override string TypeId
        {
            get
            {
                return "Line";
            }
        }

        public Line()
        {
        }


        public override void AddIds(string firstAxis, string secondAxis, string firstRotaryAxis, string secondRotaryAxis)
        {
            // Clearing first means repeated calls leave only one set of boxes.
            InputDataList.Clear();
            InputDataList.Add(new InputDataTextBox(Address.LSP.ToString() + "X", firstAxis + " " + lorleToLang.Geometry_StartPoint, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Pattern, false, false, true, false, false, "G401_XY", lorleToLang.Geometry_StartPointHelpText, InputDataTextBox.eValueType.DoubleAny));
            InputDataList.Add(new InputDataTextBox(Address.LSP.ToString() + "Y", secondAxis + " " + lorleToLang.Geometry_StartPoint, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Pattern, false, false, true, false, false, "G401_XY", lorleToLang.Geometry_StartPointHelpText, InputDataTextBox.eValueType.DoubleAny));
            InputDataList.Add(new InputDataTextBox(Address.LHoles.ToString(), lorleToLang.Geomery_NumberOfGeometries, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Pattern, false, false, true, false, false, "G401_P", lorleToLang.Geomery_NumberOfGeometriesHelpText, InputDataTextBox.eValueType.IntGT0));
            InputDataList.Add(new InputDataTextBox(Address.LLength.ToString(), lorleToLang.Geometry_Length, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Pattern, false, false, true, false, false, "G401_R", lorleToLang.Geometry_LineLengthHelpText, InputDataTextBox.eValueType.DoubleGT0));
            InputDataList.Add(new InputDataTextBox(Address.LAng.ToString(), lorleToLang.Geometry_Angle, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Pattern, false, false, true, false, false, "G401_A", lorleToLang.Geometry_AngleHelpText, InputDataTextBox.eValueType.DoubleGENeg360, InputDataTextBox.eMaxValueType.DoubleLE360));
        }

        public override List<PatternPositions> CalculatePoints(List<CNCWord> inputwords, string firstAxis, string secondAxis, bool isRotating
            , SortedList<string, Axis> AxList, ref string errMsg)
        {
            var patternPositions = new List<PatternPositions>();
            double lsx = fakeNumber, lsy = fakeNumber, angle = fakeNumber, length = fakeNumber, holes = fakeNumber, xInc, yInc;
            foreach (var word in inputwords)
            {
                if (word.Address == Address.LAng.ToString())
                {
                    angle = Reader.ToDoubleFromString(word.Value);
                }
                else if (word.Address == Address.LLength.ToString())
                {
                    length = Reader.ToDoubleFromString(word.Value);
                }
                else if (word.Address == Address.LSP.ToString()+"X")
                {
                    lsx = Reader.ToDoubleFromString(word.Value);
                }
                else if (word.Address == Address.LSP.ToString()+"Y")
                {
                    lsy = Reader.ToDoubleFromString(word.Value);
                }
                else if (word.Address == Address.LHoles.ToString())
                {
                    holes = Reader.ToDoubleFromString(word.Value);
                }
            }
            // Any value left at fakeNumber counts as a missing field and gives an empty list.
            if (lsx == fakeNumber || lsy == fakeNumber || holes == fakeNumber || length == fakeNumber || angle == fakeNumber)
                return patternPositions;

            xInc = fakeNumber;
            yInc = fakeNumber;
            var firstAxisDiameterVal = GetThisAxDiamVal(AxList, firstAxis);

            var secondAxisDiameterVal = GetThisAxDiamVal(AxList, secondAxis);

            // Start points on a diameter axis are halved so that the length is added in radius
            // units; the results are doubled back inside the loop.
            lsx = lsx / firstAxisDiameterVal;
            lsy = lsy / secondAxisDiameterVal;

            // The end point lies length away at angle degrees, using cosine on the first axis and
            // sine on the second, rounded to four places.
            var endX = GetPolarToDescartes(lsx, angle, length, true);
            var endY = GetPolarToDescartes(lsy, angle, length, false);
            for (var j = 0; j < holes; ++j)
            {
                var result = "";
                double denominator = 0;
                // The fraction runs from 0 at the first position to 1 at the last; with one hole
                // it stays 0, so the single position is the start point. For example, start X0 Y0
                // with length 10, angle 0 and 3 holes gives X0, X5 and X10, all at Y0.
                if (holes - 1 > 0)
                    denominator = (j / (holes - 1));
                // On a diameter axis, a start of X20 with length 10 at angle 0 gives 10 to 20 in
                // halved units, so the positions run from X20 to X40.
                xInc = (lsx + denominator * (endX - lsx)) * firstAxisDiameterVal;
                yInc = (lsy + denominator * (endY - lsy)) * secondAxisDiameterVal;
                result = firstAxis + Reader.CommaToDot(xInc) + " " + secondAxis + Reader.CommaToDot(yInc);
                patternPositions.Add(new PatternPositions(result, 0));
            }
            return patternPositions;
        }
    }
}
