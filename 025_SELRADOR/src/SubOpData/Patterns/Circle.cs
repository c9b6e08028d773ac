/*
 * Lays out equally spaced positions on a full circle or an arc in the plane of two axes, giving
 * each as an NC string that names both axes. AddIds builds six input boxes and then the help-image
 * tables. GetAddresses leaves out the last box, the end angle, so the full-circle calculation
 * reads five values, while GetSecondAddresses and the arc calculation read all six. Both
 * calculations read the values by address, return an empty list when one is missing, and step the
 * angle from the start angle. Each polar point is converted through the base class helpers and
 * scaled for diameter axes, and the step is stored in angleDifference.
 */
using System.Collections.Generic;
using System;
using SELRADOR.MachinePostProc;
using SELRADOR.InputData;
namespace SELRADOR.SubOpData.Patterns
{
    public class Circle : PatternBase
    {
        /// <summary>
        /// Addresses of the six input values; their ToString names are the keys the calculations
        /// look for in the incoming words.
        /// </summary>
        public enum Address { CCX, CCY, Rad, CHoles, SAng, EAng }

        public override string TypeId
        {
            get
            {
                return "Circle";
            }
        }

        public override string SubTypeId
        {
            get
            {
                return "Arc";
            }
        }

        /// <summary>
        /// Angle step of the latest CalculatePoints or CalculateSecondPoints call, formatted
        /// through Reader.CommaToDot; it stays empty until one of them gets past its missing-value
        /// check.
        /// </summary>
        public string AngleDifference => angleDifference;
        string angleDifference = "";

        public Circle()
        {
        }

        public override void AddIds(string firstAxis, string secondAxis, string firstRotaryAxis, string secondRotaryAxis)
        {
            // The order of these Add calls matters: GetAddresses drops the last entry, so EAng has
            // to stay last for the full circle to skip it.
            InputDataList.Add(new InputDataTextBox(Address.CCX.ToString(), firstAxis + " " + lorleToLang.Geometry_Center, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Pattern, false, false, true, false, false, "G405_XY", lorleToLang.Pattern_CenterHelpText, InputDataTextBox.eValueType.DoubleAny));
            InputDataList.Add(new InputDataTextBox(Address.CCY.ToString(), secondAxis + " " + lorleToLang.Geometry_Center, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Pattern, false, false, true, false, false, "G405_XY", lorleToLang.Pattern_CenterHelpText, InputDataTextBox.eValueType.DoubleAny));
            InputDataList.Add(new InputDataTextBox(Address.Rad.ToString(), lorleToLang.Geometry_Radius, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Pattern, false, false, true, false, false, "G405_R", lorleToLang.Geometry_RadiusHelpText, InputDataTextBox.eValueType.DoubleGE0));
            InputDataList.Add(new InputDataTextBox(Address.CHoles.ToString(), lorleToLang.Geomery_NumberOfGeometries, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Pattern, false, false, true, false, false, "G405_P", lorleToLang.Geomery_NumberOfGeometriesHelpText, InputDataTextBox.eValueType.IntGT0));
            InputDataList.Add(new InputDataTextBox(Address.SAng.ToString(), lorleToLang.Geometry_StartAngle, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Pattern, false, false, true, false, false, "G405_A", lorleToLang.Geometry_StartAngleHelpText, InputDataTextBox.eValueType.DoubleGENeg360, InputDataTextBox.eMaxValueType.DoubleLE360));
            InputDataList.Add(new InputDataTextBox(Address.EAng.ToString(), lorleToLang.Geometry_LastAngle, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Pattern, false, false, true, false, false, "G406_End", lorleToLang.Geometry_LastAngleHelpText, InputDataTextBox.eValueType.DoubleGENeg360, InputDataTextBox.eMaxValueType.DoubleLE360));
            SetTypeHelpBox(firstAxis, secondAxis);
        }

        public override void SetTypeHelpBox(string firstAxis, string secondAxis)
        {
            // AddTypeDataList copies each box's address and help image into HelpDataList, so it
            // has to run after the boxes are added; SortedList.Add throws on a key it already
            // holds.
            AddTypeDataList();
            SubHelpDataList.Add(Address.CCX.ToString(), "G406_XY");
            SubHelpDataList.Add(Address.CCY.ToString(), "G406_XY");
            SubHelpDataList.Add(Address.Rad.ToString(), "G406_R");
            SubHelpDataList.Add(Address.CHoles.ToString(), "G406_P");
            SubHelpDataList.Add(Address.SAng.ToString(), "G406_A");
            SubHelpDataList.Add(Address.EAng.ToString(), "G406_End");
        }

        public override List<string> GetAddresses()
        {
            var addresses = new List<string>();
            // Stops one short of the end, leaving out EAng, which the full circle does not use.
            for (var i = 0; i < InputDataList.Count - 1; i++)
            {
                addresses.Add(InputDataList[i].Address);
            }
            return addresses;
        }

        public override List<string> GetSecondAddresses()
        {
            var addresses = new List<string>();
            for (var i = 0; i < InputDataList.Count; i++)
            {
                addresses.Add(InputDataList[i].Address);
            }
            return addresses;
        }


        public override List<PatternPositions> CalculatePoints(List<CNCWord> inputwords, string firstAxis, string secondAxis, bool isRotating
            , SortedList<string, Axis> AxList, ref string errMsg)
        {
            var patternPositions = new List<PatternPositions>();
            // fakeNumber marks a value not yet read, so a field whose parsed value equals it
            // counts as missing too.
            double ccx = fakeNumber, ccy = fakeNumber, sAng = fakeNumber, rad = fakeNumber, holes = fakeNumber;
            foreach (var word in inputwords)
            {
                if (word.Address == Address.SAng.ToString())
                {
                    // An empty start angle means 0 degrees here; the other fields get no such
                    // default.
                    if (word.Value != "")
                        sAng = Reader.ToDoubleFromString(word.Value);
                    else
                        sAng = 0;
                }
                else if (word.Address == Address.Rad.ToString())
                {
                    rad = Reader.ToDoubleFromString(word.Value);
                }
                else if (word.Address == Address.CCX.ToString())
                {
                    ccx = Reader.ToDoubleFromString(word.Value);
                }
                else if (word.Address == Address.CCY.ToString())
                {
                    ccy = Reader.ToDoubleFromString(word.Value);
                }
                else if (word.Address == Address.CHoles.ToString())
                {
                    holes = Reader.ToDoubleFromString(word.Value);
                }
            }
            // Any missing field ends the calculation with no positions and leaves errMsg
            // unchanged.
            if (ccx == fakeNumber || ccy == fakeNumber || sAng == fakeNumber || rad == fakeNumber || holes == fakeNumber)
                return patternPositions;

            // The step divides a full turn by the unrounded count; for example, 4 holes give 90
            // degrees and positions at 0, 90, 180 and 270 from a start of 0, so the last position
            // stops one step short of the first.
            var incAng = 360 / holes;
            angleDifference = Reader.CommaToDot(incAng);
            // Rounding to three decimals happens after the step is taken; the loop then runs the
            // count rounded up, so 2.5 would give three positions.
            holes = Math.Round(holes, 3);
            if (holes >= 1)
            {
               
                var ccAng = sAng;
                // GetThisAxDiamVal gives 2 for an axis in AxList marked IsDiam and 1 otherwise.
                var firstDiam = GetThisAxDiamVal(AxList, firstAxis);
                var secondDiam = GetThisAxDiamVal(AxList, secondAxis);

                // The center is halved on a diameter axis so that the radius is added in radius
                // units, and the sum is doubled again below; for example, center X20 on a diameter
                // axis with radius 5 at angle 0 gives (10 + 5) * 2 = X30.
                ccx = ccx / firstDiam;
                ccy = ccy / secondDiam;

                for (var j = 0; j < holes; j++)
                {
                    // GetPolarToDescartes adds the cosine share of the radius for the first axis
                    // and the sine share for the second, each rounded to four places.
                    var newAng = GetPolarToDescartes(ccx, ccAng, rad, true);
                    newAng = newAng * firstDiam;
                    var xPart = firstAxis + Reader.CommaToDot(newAng);

                    var newAng2 = GetPolarToDescartes(ccy, ccAng, rad, false);
                    newAng2 = newAng2 * secondDiam;
                    var yPart = secondAxis + Reader.CommaToDot(newAng2);

                    // Each position carries the angle it was placed at.
                    patternPositions.Add(new PatternPositions(xPart + " " + yPart, ccAng));
                    ccAng = ccAng + incAng;
                }
            }
            return patternPositions;
        }

        public override List<PatternPositions> CalculateSecondPoints(List<CNCWord> inputwords, string firstAxis, string secondAxis, bool isRotating
            , SortedList<string, Axis> AxList, ref string errMsg)
        {
            var patternPositions = new List<PatternPositions>();

            double ccx = fakeNumber, ccy = fakeNumber, sAng = fakeNumber, eAng= fakeNumber, rad = fakeNumber, holes = fakeNumber;
            foreach (var word in inputwords)
            {
                if (word.Address == Address.SAng.ToString())
                {
                    // Unlike CalculatePoints, an empty start angle gets no 0 default here.
                    sAng = Reader.ToDoubleFromString(word.Value);
                }
                else if (word.Address == Address.EAng.ToString())
                {
                    eAng = Reader.ToDoubleFromString(word.Value);
                }
                else if (word.Address == Address.Rad.ToString())
                {
                    rad = Reader.ToDoubleFromString(word.Value);
                }
                else if (word.Address == Address.CCX.ToString())
                {
                    ccx = Reader.ToDoubleFromString(word.Value);
                }
                else if (word.Address == Address.CCY.ToString())
                {
                    ccy = Reader.ToDoubleFromString(word.Value);
                }
                else if (word.Address == Address.CHoles.ToString())
                {
                    holes = Reader.ToDoubleFromString(word.Value);
                }
            }
            if (ccx == fakeNumber || ccy == fakeNumber || sAng == fakeNumber || rad == fakeNumber || holes == fakeNumber || eAng == fakeNumber)
                return patternPositions;

            // An arc that crosses zero is unwrapped; for example, start 350 and end 10 become 350
            // and 370, so 3 holes land at 350, 360 and 370.
            if (sAng > eAng)
                eAng += 360;

            // The step puts the first position on the start angle and the last on the end angle;
            // for example, 0 to 90 with 4 holes gives 30 degrees.
            var incAng = GetAngleDifference(sAng, eAng, holes);
            angleDifference = Reader.CommaToDot(incAng);
            holes = Math.Round(holes, 3);
            if (holes >= 1)
            {
                
                var ccAng = sAng;
                var firstDiam = GetThisAxDiamVal(AxList, firstAxis);
                var secondDiam = GetThisAxDiamVal(AxList, secondAxis);

                ccx = ccx / firstDiam;
                ccy = ccy / secondDiam;

                for (var j = 0; j < holes; j++)
                {
                    var newAng = GetPolarToDescartes(ccx, ccAng, rad, true);
                    newAng = newAng * firstDiam;
                    var xPart = firstAxis + Reader.CommaToDot(newAng);

                    var newAng2 = GetPolarToDescartes(ccy, ccAng, rad, false);
                    newAng2 = newAng2 * secondDiam;
                    var yPart = secondAxis + Reader.CommaToDot(newAng2);

                    patternPositions.Add(new PatternPositions(xPart + " " + yPart, ccAng));
                    ccAng = ccAng + incAng;
                }
            }
            return patternPositions;
        }

        /// <summary>
        /// Returns the angle between neighbouring positions when both ends of the arc get a
        /// position; with one hole or fewer it returns 0, so the single position sits at the start
        /// angle.
        /// </summary>
        public double GetAngleDifference(double startAngle, double lastAngle, double numberOfHoles)
        {
            if (numberOfHoles > 1)
            {
                // Convert.ToInt32 rounds the count to the nearest whole number before it is used
                // as a divisor.
                var numberOfGeometries = Convert.ToInt32(numberOfHoles);
                // Both angles shift together by whole turns until neither is negative, which keeps
                // their difference; for example, -90 and 90 become 270 and 450, giving a step of
                // 180 / (n - 1).
                while (startAngle < 0 || lastAngle < 0)
                {
                    startAngle += 360;
                    lastAngle += 360;
                }
                if (startAngle < lastAngle)
                    return (lastAngle - startAngle) / (numberOfGeometries - 1);
                else
                {
                    // When the start is not below the end, the start moves a turn forward and the
                    // step comes out negative; equal angles 0 and 0 with 5 holes give -90, placing
                    // positions at 0, -90, -180, -270 and -360.
                    startAngle += 360;
                    return (lastAngle - startAngle) / (numberOfGeometries - 1);
                }
            }
            return 0;
        }
    }
}
