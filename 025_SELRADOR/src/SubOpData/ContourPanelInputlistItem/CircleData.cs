/*
 * Converts and checks circular-interpolation NC words for one pair of plane axes. The constructor
 * maps each axis to its centre-offset address, and every method uses those names as keys into a
 * line's SortedList of address values. GetCircleConvertedCode sends a line either to
 * ConvertCircleRToIJ, which turns an R-only arc into centre offsets through
 * ConvertCircleCenterPointsFromRType, or to the offset branch, which adds the radius as R. The
 * same centre solver backs GetCircDirFromStartEndCenterPoints, which chooses G2 or G3 by matching
 * a known centre against both candidate centres.
 */
using TelmeDor;
using SELRADOR.MachinePostProc;
using System;
using System.Collections.Generic;
using SELRADOR;
using System.Windows.Forms;

namespace SELRADOR.SubOpData.ContourPanelInputlistItem
{
    public class CircleData
    {
        public string FirstAxis { get; set; }
        public string SecondAxis { get; set; }
        /// <summary>
        /// Offset address names are derived only in the constructor, so assigning FirstAxis or
        /// SecondAxis later does not update FirstInc or SecondInc.
        /// </summary>
        public string FirstInc { get; set; }
        public string SecondInc { get; set; }
        public bool IsFirstAxisDiameter { get; set; }

        /// <summary>
        /// Helper whose CommaToDot, Rounder and MergeSortedLists are used by the methods below.
        /// </summary>
        private NCCodeRader Reader = new NCCodeRader();
        public CircleData(string iFirsAxis, string iSecondAxis)
        {
            FirstAxis = iFirsAxis;
            SecondAxis = iSecondAxis;
            FirstInc = GetIncrementValue(FirstAxis);
            SecondInc = GetIncrementValue(SecondAxis);
        }

        /// <summary>
        /// Builds the words in the fixed order G, first axis, second axis, first offset, second
        /// offset. For example, G=2, X=10, Y=5, I=3, J=0 gives "G2 X10 Y5 I3 J0". The doubles are
        /// concatenated in the current culture's number format before Reader.CommaToDot. If any of
        /// the five keys is absent, nothing is built and the empty text is passed to CommaToDot.
        /// </summary>
        public string GetCircleLine(SortedList<string, double> circleLine)
        {
            string res = "";
            if (circleLine.ContainsKey("G") && circleLine.ContainsKey(FirstAxis) && circleLine.ContainsKey(SecondAxis) && circleLine.ContainsKey(FirstInc) && circleLine.ContainsKey(SecondInc))
            {
                res += "G" + circleLine["G"] + " ";
                res += FirstAxis + circleLine[FirstAxis] + " ";
                res += SecondAxis + circleLine[SecondAxis] + " ";
                res += FirstInc + circleLine[FirstInc] + " ";
                res += SecondInc + circleLine[SecondInc];
            }
            return Reader.CommaToDot(res);
        }

        /// <summary>
        /// G2継続指令(数値制御工作機械制御装置プログラミングマニュアル第13章(9)参照
        /// 数値制御工作機械制御装置プログラミングマニュアル第12章(6)参照)
        ///  半径で 
        ///  r>0 : G3の時の円弧中心の座標算出(G2だというのは注意)
        ///  r<0 : G2の時の円弧中心の座標算出
        /// 
        /// 座標算出後円弧中心値のみを返し、あとは計算しない。          　
        /// </summary>
        /// <param name="g2">true:時計回り false:反時計回り</param>
        /// <param name="x0">始点x座標 </param>
        /// <param name="y0">始点y座標</param>
        /// <param name="x1">終点x座標</param>
        /// <param name="y1">終点y座標</param>
        /// <param name="r">円弧半径</param>
        /// <param name="iValue">円弧中心座標x-x0</param>
        /// <param name="jValue">円弧中心座標y-y0</param>
        /// <returns>正確に円弧中心座標算出できた場合True　そうでない場合False</returns>
        public bool ConvertCircleCenterPointsFromRType(bool g2, double x0, double y0, double x1, double y1, double r,
            ref double iValue, ref double jValue)
        {

            try
            {
                double a, xCenter1, yCenter1, xCenter2, yCenter2;
                // This is the squared chord length. A zero chord (start equals end) has no unique
                // centre, so the method returns false and leaves iValue and jValue untouched.
                double d2 = (x1 - x0) * (x1 - x0) + (y1 - y0) * (y1 - y0);
                if (d2 <= 0.0)
                {
                    return false;
                }
                // The centre lies sqrt(r² − d²/4) from the chord midpoint. Measured in chord
                // lengths, this gives a² = r²/d² − 1/4. Rounding to 8 places and snapping slightly
                // negative values to 0 keep a half circle, where |r| is exactly half the chord,
                // from failing on floating error.
                double square = Math.Round((double)(r * r) / d2 - 0.25, 8);
                if (square < 0.0 && square > -0.0001)
                {
                    square = 0.0;
                }
                // A radius shorter than half the chord cannot reach both points; this includes r =
                // 0.
                if (square < 0.0)
                {
                    return false;
                }
                a = (double)Math.Sqrt((double)square);

                //円弧中心点を2種類求める
                xCenter1 = (x0 + x1) / 2.0 + a * (y0 - y1);
                // (y0−y1, x1−x0) is the chord rotated by +90° at the chord's own length, so both
                // centres sit a·d off the midpoint: centre 1 on the +90° side, centre 2 on the
                // −90° side. Example: start (0,0), end (10,0), r = 13 gives d² = 100, square =
                // 1.44, a = 1.2, and centres (5,12) and (5,−12).
                yCenter1 = (y0 + y1) / 2.0 + a * (x1 - x0);
                xCenter2 = (x0 + x1) / 2.0 - a * (y0 - y1);
                yCenter2 = (y0 + y1) / 2.0 - a * (x1 - x0);

                // Only the sign of r matters from here, because its size entered through r*r. G3
                // with r > 0 and G2 with r < 0 take centre 1; the other two cases take centre 2.
                // In the example above, G2 with r = 13 yields i = 5, j = −12, and G3 yields i = 5,
                // j = 12.
                if (g2)
                {
                    //G2の時、右回り
                    if (r < 0)
                    {
                        //   G2で半径がマイナスは1
                        iValue = xCenter1 - x0;
                        jValue = yCenter1 - y0;
                    }
                    else
                    {
                        iValue = xCenter2 - x0;
                        jValue = yCenter2 - y0;
                    }
                }
                else
                {
                    //G3の時、左回り
                    if (r > 0)
                    {
                        //  Ｇ２で半径がプラスは2
                        iValue = xCenter1 - x0;
                        jValue = yCenter1 - y0;
                    }
                    else
                    {
                        iValue = xCenter2 - x0;
                        jValue = yCenter2 - y0;
                    }
                }

            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Equal distance from the centre to points 0 and 1, and to points 0 and 2, gives the
        /// equations a·cX + b·cY = c and d·cX + e·cY = f, solved by Cramer's rule. Example: (0,0),
        /// (2,0), (0,2) give a = −2, b = 0, c = −2, d = 0, e = −2, f = −2, determinant 4 and centre
        /// (1,1). The results are absolute coordinates, not offsets.
        /// </summary>
        public bool GetCircleCenterFromThreePoints(double x0, double y0, double x1, double y1, double x2, double y2,
             ref double cX, ref double cY, ref string errText)
        {
            try
            {
                double a = x0 - x1;
                double b = y0 - y1;
                double c = (Math.Pow(x0, 2) - Math.Pow(x1, 2) + Math.Pow(y0, 2) - Math.Pow(y1, 2)) / 2.0;
                double d = x0 - x2;
                double e = y0 - y2;
                double f = (Math.Pow(x0, 2) - Math.Pow(x2, 2) + Math.Pow(y0, 2) - Math.Pow(y2, 2)) / 2.0;
                // A zero determinant means the points are collinear or two of them coincide; only
                // an exactly zero value is rejected. Here errText is replaced rather than
                // appended.
                if (a * e - b * d == 0.0)
                {
                    errText = "CenterFromThreePoints error";
                    myMessage.SetMessage("CircleData", errText, 600);
                    return false;
                }
                cX = (c * e - b * f) / (a * e - b * d);
                // Equals (a·f − c·d)/(a·e − b·d) with numerator and denominator both negated.
                cY = (c * d - a * f) / (b * d - a * e);
            }
            catch (Exception)
            {
                errText = "CenterFromThreePoints error";
                myMessage.SetMessage("CircleData", errText, 600);
                return false;
            }
            return true;
        }

        /// <summary>
        /// An R-only line goes through ConvertCircleRToIJ, which needs ncWordListstart for the
        /// start point. An offset line is completed in place, and the same ncWordList object is
        /// returned with R added. A line matching neither test, such as one with Q or with both R
        /// and an offset, yields the new empty line.
        /// </summary>
        public ContourLine GetCircleConvertedCode(ContourLine ncWordList, ContourLine ncWordListstart, bool g2)
        {
            ContourLine converted = new ContourLine(new SortedList<string, double>(), ContourLine.LineType.Default);

            bool isR = ncWordList.CurrentContour.ContainsKey("R");
            bool isFirstInc = ncWordList.CurrentContour.ContainsKey(FirstInc);
            bool isSecondInc = ncWordList.CurrentContour.ContainsKey(SecondInc);
            bool isK = ncWordList.CurrentContour.ContainsKey("K");
            bool isQ = ncWordList.CurrentContour.ContainsKey("Q");

            if (isCircleWithR(isR, isQ, isFirstInc, isSecondInc))
            {
                converted = ConvertCircleRToIJ(ncWordList, ncWordListstart, g2);
            }
            else if (isCircleWithIJK(isR, isQ, isFirstInc, isSecondInc))
            {
                // A missing offset is filled with 0, chosen by the axis letter, so that the radius
                // below can read both keys. Example: in the X/Y plane with only J = 4, I = 0 is
                // added and the radius becomes 4.
                if (!isFirstInc)
                {
                    if (FirstAxis.StartsWith("X"))
                    {
                        ncWordList.CurrentContour.Add("I", 0.0);
                    }
                    else if (FirstAxis.StartsWith("Z"))
                    {
                        if (!isK) ncWordList.CurrentContour.Add("K", 0.0);
                    }
                    else if (FirstAxis.StartsWith("Y"))
                    {
                        ncWordList.CurrentContour.Add("J", 0.0);
                    }
                }
                if (!isSecondInc)
                {
                    if (SecondAxis.StartsWith("X"))
                    {
                        ncWordList.CurrentContour.Add("I", 0.0);
                    }
                    else if (SecondAxis.StartsWith("Y"))
                    {
                        if (!isSecondInc) ncWordList.CurrentContour.Add("J", 0.0);
                    }
                    else if (SecondAxis.StartsWith("Z"))
                    {
                        ncWordList.CurrentContour.Add("K", 0.0);
                    }
                }

                // Offsets run from start to centre, so their length is the radius. For example, I
                // = 3, J = 4 gives R = 5 after Reader.Rounder. The branch test guarantees that R
                // is absent, so SortedList.Add does not meet a duplicate key.
                double radious = Math.Sqrt(Math.Pow(ncWordList.CurrentContour[FirstInc], 2) + Math.Pow(ncWordList.CurrentContour[SecondInc], 2));
                ncWordList.CurrentContour.Add("R", Reader.Rounder(radious));
                converted = ncWordList;
            }
            return converted;
        }

        /// <summary>
        /// True when neither R nor Q is present and at least one offset is.
        /// </summary>
        public bool isCircleWithIJK(bool isR, bool isQ, bool isFirstInc, bool isSecondInc)
        {
            if (!isR && !isQ && (isFirstInc || isSecondInc))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True only for R without any offset and without Q. This test and isCircleWithIJK never
        /// both hold, and a line with R plus an offset fails both.
        /// </summary>
        public bool isCircleWithR(bool isR, bool isQ, bool isFirstInc, bool isSecondInc)
        {
            if (isR && !(isFirstInc || isSecondInc || isQ))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The previous line supplies the start and the current line the end. On success the
        /// offsets in ncWordList itself are replaced, so the input changes too. The returned line
        /// copies every key except R, with the two offsets gathered separately and joined by
        /// Reader.MergeSortedLists. A missing axis on either line, or an unreachable radius,
        /// returns an empty line.
        /// </summary>
        public ContourLine ConvertCircleRToIJ(ContourLine ncWordList, ContourLine ncWordListstart, bool g2)
        {
            ContourLine converted = new ContourLine(new SortedList<string, double>(), ContourLine.LineType.Default);
            if (ncWordListstart.CurrentContour.ContainsKey(FirstAxis) && ncWordListstart.CurrentContour.ContainsKey(SecondAxis))
            {
                double x0 = ncWordListstart.CurrentContour[FirstAxis];
                double y0 = ncWordListstart.CurrentContour[SecondAxis];
                if (ncWordList.CurrentContour.ContainsKey(FirstAxis) && ncWordList.CurrentContour.ContainsKey(SecondAxis))
                {
                    double x1 = ncWordList.CurrentContour[FirstAxis];
                    double y1 = ncWordList.CurrentContour[SecondAxis];
                    // Reached through isCircleWithR, which guarantees that R is present; the
                    // SortedList indexer would throw otherwise.
                    double r = ncWordList.CurrentContour["R"];
                    double i = 0.0;
                    double j = 0.0;
                    if (ConvertCircleCenterPointsFromRType(g2, x0, y0, x1, y1, r, ref i, ref j))
                    {
                        if (ncWordList.CurrentContour.ContainsKey(FirstInc))
                        {
                            ncWordList.CurrentContour.Remove(FirstInc);
                        }
                        if (ncWordList.CurrentContour.ContainsKey(SecondInc))
                        {
                            ncWordList.CurrentContour.Remove(SecondInc);
                        }
                        ncWordList.CurrentContour.Add(FirstInc, i);
                        ncWordList.CurrentContour.Add(SecondInc, j);

                        ContourLine incs = new ContourLine(new SortedList<string, double>(), ContourLine.LineType.Default);
                        foreach (string key in ncWordList.CurrentContour.Keys)
                        {
                            if (key != "R")
                            {
                                if (key != FirstInc && key != SecondInc)
                                {
                                    converted.CurrentContour.Add(key, ncWordList.CurrentContour[key]);

                                }
                                else
                                {
                                    incs.CurrentContour.Add(key, ncWordList.CurrentContour[key]);
                                }
                            }
                        }
                        Reader.MergeSortedLists(ref converted, incs);
                    }
                }
            }
            return converted;
        }

        /// <summary>
        /// Only the first character counts, so X and X2 both map to I, C shares J with Y, and any
        /// other letter gives an empty name. The axis needs at least one character, or the string
        /// indexer throws.
        /// </summary>
        public string GetIncrementValue(string axis)
        {
            switch (axis[0])
            {
                case 'X': return "I";
                case 'C':
                case 'Y': return "J";
                case 'Z': return "K";
                default: return "";
            }
        }
        /// <summary>
        /// G 2 returns true and G 3 returns false. A missing or different G also returns false but
        /// appends an error to errText, after a line break if text exists. Callers can therefore
        /// only tell G3 from an error by checking errText.
        /// </summary>
        public bool GetCircDirFromGCode(ContourLine ncWordList, ref string errText)
        {
            if (ncWordList.CurrentContour.ContainsKey("G"))
            {
                if (ncWordList.CurrentContour["G"] == 2)
                {//G2
                    return true;
                }
                else if (ncWordList.CurrentContour["G"] == 3)
                {//G3
                    return false;
                }
            }
            if (errText != "")
            {
                errText += "\r\n";
            }
            errText += "ERROR No G2 or G3 in the line";
            return false;
        }

        public bool GetCircDirFromStartEndCenterPoints(MyVector startPoint, MyVector endPoint, MyVector rounderCenter, double rounderRadius)
        {
            bool g2 = true;

            // incVec is the start-to-centre offset, the same form the R solver returns in
            // calcCenterX/Y. The two candidates for one radius sign lie on opposite sides of the
            // chord.
            MyVector incVec = rounderCenter - startPoint;
            //引数に使う、round付きcenterの位置から円の開始位置までのベクトル

            incVec.x = Reader.Rounder(incVec.x);
            incVec.y = Reader.Rounder(incVec.y);
            double calcCenterX = 0.0;
            double calcCenterY = 0.0;
            double calcCenterXMinus = 0.0;
            double calcCenterYMinus = 0.0;

            //G2(G3)のそれぞれの場合の円中心位置算出（カッター径オフセットされていない生のデータでやること）
            bool isCalculated = ConvertCircleCenterPointsFromRType(g2, startPoint.x, startPoint.y, endPoint.x, endPoint.y, rounderRadius,
                ref calcCenterX, ref calcCenterY);
            ConvertCircleCenterPointsFromRType(!g2, startPoint.x, startPoint.y, endPoint.x, endPoint.y, rounderRadius,
                ref calcCenterXMinus, ref calcCenterYMinus);
            // The candidates and incVec pass through the same Reader.Rounder, so the exact
            // comparisons below can match.
            calcCenterX = Reader.Rounder(calcCenterX);
            calcCenterY = Reader.Rounder(calcCenterY);
            calcCenterXMinus = Reader.Rounder(calcCenterXMinus);
            calcCenterYMinus = Reader.Rounder(calcCenterYMinus);

            //一番円中心位置を求めたかった位置の近くに計算した方
            if (isCalculated)
            {
                //円の中心からスタート位置へのベクトルが(incVec)が測地円の中心座標と等しいか確認
                if (incVec.x == calcCenterX && incVec.y == calcCenterY)
                {
                    // Tested first, so equal candidates report G2. For a half circle with start
                    // (0,0), end (10,0) and r = 5, both offsets are (5,0).
                    g2 = true;
                }
                else if (incVec.x == calcCenterXMinus && incVec.y == calcCenterYMinus)
                {
                    g2 = false;
                }
                else
                {
                    // When neither candidate matched, g2 keeps its default true and the mismatch
                    // is only reported. With Config.GetDebug set, it is also shown in a message
                    // box.
                    string msg = "Circle G2/G3 direction calculation error!";
                    if (Config.GetDebug)
                    {
                        myMessage.ShowMessageBox(null, msg);
                    }

                    myMessage.SetMessage("CircleData", msg, 600);
                }
            }
            // Also true when the G2 solve failed, since the comparison is then skipped.
            return g2;
        }

        /// <summary>
        /// Copies X and Y of each DXF point into a MyVector and delegates to the overload above.
        /// </summary>
        public bool GetCircDirFromStartEndCenterPoints(TelmeDor.DxfConverter.DoublePoint startPoint, TelmeDor.DxfConverter.DoublePoint endPoint, TelmeDor.DxfConverter.DoublePoint rounderCenter, double rounderRadius)
        {
            MyVector startP = new MyVector(startPoint.X, startPoint.Y);
            MyVector endP = new MyVector(endPoint.X, endPoint.Y);
            MyVector rounderCenterP = new MyVector(rounderCenter.X, rounderCenter.Y);

            return GetCircDirFromStartEndCenterPoints(startP, endP, rounderCenterP, rounderRadius);
        }
    }
}
