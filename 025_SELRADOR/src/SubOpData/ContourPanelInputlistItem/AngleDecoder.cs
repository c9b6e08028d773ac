/*
 * Completes a block that carries an angle under the key ",A" and only one axis value, by computing
 * the missing axis from the previous point and that angle. The previous point comes from parsing
 * startPointLine with an NCCodeRader, and the block's map is edited in place through ref.
 */
using System;
using System.Collections.Generic;
using SELRADOR.MachinePostProc;



namespace SELRADOR.SubOpData.ContourPanelInputlistItem
{
    public class AngleDecoder
    {
        string firstAxis = "";
        string secondaxis = "";

        NCCodeRader reader = new NCCodeRader();

        public AngleDecoder(string iFirsAxis, string iSecondAxis)
        {
            firstAxis = iFirsAxis;
            secondaxis = iSecondAxis;
        }

        /// <summary>
        /// Decodes the angle information of a line in to a second axis value
        /// by search for the other values in the previous line using the angle information
        /// </summary>
        /// <param name="sortedNCWords"></param>
        /// <param name="startPointLine"></param>
        public void DecodeThisLine(ref ContourLine sortedNCWords, string startPointLine, ref string errMsg)
        {
            ContourLine sortedNCWordForPreviousLine;

            // startPointLine is parsed on every call, even when the block has no ",A". When
            // decoding happens its map must hold both axis keys, since the SortedList indexer
            // throws KeyNotFoundException otherwise.
            sortedNCWordForPreviousLine = reader.GetNCWordsContourLine(reader.BuildNCWordList(startPointLine, ref errMsg));

            if (sortedNCWords.CurrentContour.ContainsKey(",A"))
            {
                double aVal = sortedNCWords.CurrentContour[",A"];
                // A block holding both axes already has its point, so it is left untouched,
                // including its ",A" entry; the message is produced only when
                // TelmeDor.Config.GetDebug is set.
                if (sortedNCWords.CurrentContour.ContainsKey(firstAxis) && sortedNCWords.CurrentContour.ContainsKey(secondaxis))
                {
                    if(TelmeDor.Config.GetDebug)
                    {
                        string msg = "Angle Decoding Error: Intersection founded in this block: " + reader.JoinNCWord(sortedNCWords);
                        if (errMsg != "")
                            errMsg += "\r\n";
                        errMsg += msg;
                        myMessage.SetMessage("AngleDecoder",msg,600);
                    }
                    return; // No decoding because of intersection information 
                }
                else if (sortedNCWords.CurrentContour.ContainsKey(firstAxis)) // Calc second axis
                {
                    // The missing axis is added and ",A" removed, so the block then reads as if
                    // written with both coordinates; e.g. A 45, previous (0, 0) and first axis 10
                    // give second axis 10. A block with ",A" but neither axis keeps ",A" and gains
                    // nothing.
                    double xVal = sortedNCWords.CurrentContour[firstAxis];
                    double y = CalcAngleWithFirstAxis(aVal, xVal, sortedNCWordForPreviousLine.CurrentContour[firstAxis], sortedNCWordForPreviousLine.CurrentContour[secondaxis]);
                    sortedNCWords.CurrentContour.Add(secondaxis,y);
                    sortedNCWords.CurrentContour.Remove(",A");
                }
                else if (sortedNCWords.CurrentContour.ContainsKey(secondaxis)) // Calc first axis
                {
                    double yVal = sortedNCWords.CurrentContour[secondaxis];
                    double x = CalcAngleWithSecondAxis(aVal, yVal, sortedNCWordForPreviousLine.CurrentContour[firstAxis], sortedNCWordForPreviousLine.CurrentContour[secondaxis]);
                    sortedNCWords.CurrentContour.Add(firstAxis, x);
                    sortedNCWords.CurrentContour.Remove(",A");
                }
            }
        }

        /// <summary>
        /// Computes x = startX + (y - startY) / tan(A); e.g. A 30, previous (0, 0) and y 5 give x ≈
        /// 8.66. An angle of 0 divides by tan 0 and yields an infinite or NaN value.
        /// </summary>
        private double CalcAngleWithSecondAxis(double aVal, double yVal, double startX, double startY)
        {
            ConvertToGrad(ref aVal);
            return startX + ((yVal - startY) / Math.Tan(aVal));
        }

        /// <summary>
        /// Computes y = tan(A) * (x - startX) + startY, the line through the previous point at
        /// angle A to the first axis.
        /// </summary>
        private double CalcAngleWithFirstAxis(double aVal, double xVal, double startX, double startY)
        {
            ConvertToGrad(ref aVal);
            return (Math.Tan(aVal) * (xVal - startX)) + startY;
        }

        /// <summary>
        /// Converts degrees to radians in place.
        /// </summary>
        public void ConvertToGrad(ref double angle)
        {
            angle = angle * (Math.PI / 180);
        }
    }
}
