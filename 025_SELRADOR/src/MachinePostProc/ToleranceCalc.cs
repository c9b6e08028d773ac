/*
 * Turns a dimension written with a fit class, such as -30H6 or 30g6, into the midpoint of its
 * allowed range as a string. ApplyTolerance splits the text into a signed width, class letters and
 * grade digits. GetToleranceId finds the table row for that class whose size range holds the
 * width. GetThisTolerence adds that row's deviations to give the limits. Text that cannot be
 * parsed, or that has no matching row, gives an empty string.
 */
using SELRADOR.SubOpData.TouchProbePanelInputListItem;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SELRADOR.MachinePostProc
{
    public class ToleranceCalc
    {
        protected NCCodeRader Reader = new NCCodeRader();

        public bool ToleranceInput(string ncVal)
        {
            if (ncVal.Any(char.IsLetter))//code in the form -30H6 / 30J6 / -30g6
            {
                return true;
            }
            return false;
        }

        public string ApplyTolerance(string ncVal)
        {
            if (ncVal.Any(char.IsLetter))//code in the form -30H6 / 30J6 / -30g6
            {
                // Example -30H6: widthStr is -30; cutting that prefix leaves H6, so tolChar is H
                // and the grade is 6. If the row gives deviations 0 and 13, the limits are 30.000
                // and 30.013 and the result is -30.0065.
                string widthStr = new string(ncVal.TakeWhile(c => !char.IsLetter(c)).ToArray());
                string tolIt = new string(ncVal.Remove(ncVal.IndexOf(widthStr), widthStr.Length).ToArray());
                string tolChar = new string(tolIt.TakeWhile(c => !char.IsNumber(c)).ToArray());
                string tolItNumberStr = new string(tolIt.Remove(tolIt.IndexOf(tolChar), tolChar.Length).ToArray());
                double maxval = 0; double minval = 0;
                // Rejects text that starts with a letter, text with no digit in the width, and
                // text with anything other than digits after the letters, such as H6x.
                if (widthStr != "" && tolChar != "" &&
                    tolItNumberStr != "" &&
                    widthStr.Any(char.IsNumber) &&
                    tolChar.All(char.IsLetter) &&
                    tolItNumberStr.All(char.IsNumber)
                    )
                {
                    // The lookup uses the unsigned width; the sign is put back afterwards from the
                    // leading minus.
                    if (GetThisTolerence(Math.Abs(Reader.ToDoubleFromString(widthStr)), tolChar, tolItNumberStr, ref maxval, ref minval))
                    {
                        double newWidth = ((widthStr.StartsWith("-")) ? (-1.0) : 1.0) * (minval + maxval) / 2.0;
                        return Reader.CommaToDot(newWidth.ToString());
                    }
                }
            }
            return "";
        }

        private bool GetThisTolerence(double widthDouble, string tolChar, string tolIt, ref double maxVal, ref double minval)
        {
            // An all-uppercase letter part reads the hole table, and anything else reads the shaft
            // table. Deviations are in thousandths of the width unit, hence the division by 1000.
            string toleranceClass = tolChar + tolIt;
            int id = GetToleranceId(widthDouble, toleranceClass);
            if (id > -1)
            {
                double lowerTol = 0;
                double upperTol = 0;
                
                if (tolChar.All(char.IsUpper))
                {
                    double lowerBound = Tolerance.ToleranceISOHOLE[id].lowerBound;
                    double upperBound = Tolerance.ToleranceISOHOLE[id].upperBound;
                    lowerTol = Tolerance.ToleranceISOHOLE[id].lowerTolerance;
                    upperTol = Tolerance.ToleranceISOHOLE[id].upperTolerance;
                }
                else
                {
                    double lowerBound = Tolerance.ToleranceISOSHAFT[id].lowerBound;
                    double upperBound = Tolerance.ToleranceISOSHAFT[id].upperBound;
                    lowerTol = Tolerance.ToleranceISOSHAFT[id].lowerTolerance;
                    upperTol = Tolerance.ToleranceISOSHAFT[id].upperTolerance;
                }

                maxVal = widthDouble + (upperTol / 1000.0);
                minval = widthDouble + (lowerTol / 1000.0);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the first row, in table order, that has the exact class string and satisfies
        /// lowerBound &lt; width &lt;= upperBound. A width equal to a lower bound therefore falls
        /// into the row below. Returns -1 when no row fits. Any uppercase letter selects the hole
        /// table.
        /// </summary>
        private int GetToleranceId(double widthDouble, string toleranceClass)
        {

            if (toleranceClass.Any(char.IsUpper))
            {
                for (int i = 0; i < Tolerance.ToleranceISOHOLE.Length; i++)
                {
                    TolData tolData = Tolerance.ToleranceISOHOLE[i];

                    if (tolData.toleranceClass == toleranceClass && widthDouble > tolData.lowerBound && widthDouble <= tolData.upperBound)
                    {
                        return i;                        
                    }
                }
            }
            else
            {
                for (int i = 0; i < Tolerance.ToleranceISOSHAFT.Length; i++)
                {
                    TolData tolData = Tolerance.ToleranceISOSHAFT[i];
                    if (tolData.toleranceClass == toleranceClass && widthDouble > tolData.lowerBound && widthDouble <= tolData.upperBound)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }
    }
}
