/*
 * Computes an offset copy of a 2D NC contour, as used for cutter radius compensation, from
 * ContourLine blocks keyed by axis names, a G word and center increments. CalculateContour clones
 * the input and may rotate or adjust the ends of a closed contour. It then turns each block into a
 * t_blk (end point plus signed sweep in degrees) and runs CSimpleContour.Calculate, which builds
 * the offset path corner by corner into a preallocated buffer. The buffer is turned back into
 * G1/G2/G3 blocks with R, R is replaced by increments, and loops are cut where the path crosses
 * itself. A full circle takes a separate route through CalculateCircleOffset, and every method
 * reads and writes blocks only through the four key names held by the instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Linq;
using SELRADOR.MachinePostProc;


namespace SELRADOR.SubOpData.ContourPanelInputlistItem
{
    /// <summary>
    /// Apart from Reader, an instance holds only the key names set by its constructor, so it can
    /// serve several CalculateContour calls for the same axis pair.
    /// </summary>
    public class SimpleContour
    {
        /// <summary>
        /// Set only by the axis-aware constructor, which copies its axis names into FirstAxis and
        /// SecondAxis; no other member reads it.
        /// </summary>
        private AxesSpindles AxS { get; set; } //axis identificator e.g. x =true,y=false

        /// <summary>
        /// Used for every Rounder call that fixes the precision of coordinates, radii and
        /// increments written into output blocks.
        /// </summary>
        private NCCodeRader Reader = new NCCodeRader();

        //Angular offset from RAD to Degree
        public static double RAD2DEG = 180d / Math.PI;
        //Tolerance
        public static double EPSILON = 1.0e-9;
        /// <summary>
        /// Axis names of the first and second axis
        /// </summary>
        public string FirstAxis { get; set; }
        /// <summary>
        /// Keys of the two plane coordinates in CurrentContour; most methods index the SortedList
        /// directly, so every block they read must carry both keys or a KeyNotFoundException
        /// follows. Only ConvertContour falls back to the previous value when one is missing.
        /// </summary>
        public string SecondAxis { get; set; }
        /// <summary>
        /// Axis inidicators x and y respectively for increments
        /// </summary>
        
        public string FirstInc { get; set; }
        /// <summary>
        /// Keys of the arc center increments, which every method here adds to the arc's start point
        /// (the previous block's coordinates) to get the center.
        /// </summary>
        public string SecondInc { get; set; }
        /// <summary>
        /// Leaves all four key names null, and SortedList throws on a null key, so blocks cannot be
        /// processed until the properties are assigned.
        /// </summary>
        public SimpleContour() { }
        /// <summary>
        /// Primary Contructor takes axis identification as argument
        /// </summary>
        /// <param name="iAxS"></param>
        public SimpleContour(AxesSpindles iAxS)
        {
            // The increment key names come from CircleData for the chosen axis pair, not from AxS.
            AxS = iAxS;
            FirstAxis = AxS.FirstAxis;
            SecondAxis = AxS.SecondAxis;
            CircleData circleData = new CircleData(FirstAxis, SecondAxis);
            FirstInc = circleData.FirstInc;
            SecondInc = circleData.SecondInc;
        }


        /// <summary>
        /// Calculates offset contour for input contour.
        /// </summary>
        /// <param name="iContour"></param> NC-code as a parsed list
        /// <param name="offset"></param>  offset (G41 + R, G42 -R)
        /// <param name="isG41"></param>  is contour left offseted or right
        /// <returns></returns>
        public List<ContourLine> CalculateContour(List<ContourLine> iContour, double offset, bool isG41, bool roundSharpCorners, bool changeStartPt = true)
        {
            ContourLine actLine = new ContourLine(new SortedList<string, double>(), ContourLine.LineType.Default);
            List<ContourLine> OutputNCList = new List<ContourLine>();

            ListClone lc = new ListClone();
            // All later edits go to inputContour, the list returned by GetListClone, and not to
            // iContour itself.
            List<ContourLine> inputContour = lc.GetListClone(iContour);

            // Buffer capacity for the offset path, two cells per input block plus two; e.g. 5
            // input blocks give (5 + 1) * 2 = 12 cells. CSimpleContour.Push reports failure
            // instead of writing past it.
            var outContourMaxLength = (inputContour.Count + 1) * 2;

            //cut of possible M10-M30 block 
            bool isContourClosed = IsContourClosed(inputContour);
            // Index of the block at which ManipulateEndPoints moved the start. It stays 0 for an
            // open contour or when no move happened. CorrectInterfer uses a non-zero value to
            // rotate the finished offset contour so it begins at its block 1.
            int newStartPoint = 0;
            // Closed means the first and last points coincide within EPSILON; only then is the
            // start moved or the first and last elements lengthened or shortened, because an open
            // contour has no corner between its ends.
            if (isContourClosed == true)
            {
                // ManipulateEndPoints may replace inputContour with a rotated or extended list,
                // which is why the list is passed by reference.
                ManipulateEndPoints(ref inputContour, offset, changeStartPt, ref newStartPoint);
            }

            //convert the input NIST contour to the contour the algorithm needins
            var convertedInputContour = ConvertContour(inputContour, outContourMaxLength);
            // ConvertContour returns null as soon as an arc sweeps exactly ±360 degrees, a full
            // circle, which the corner algorithm cannot represent; such input goes to
            // CalculateCircleOffset, which reads only blocks 0 and 1.
            if (convertedInputContour == null)
            {
                return OutputNCList = CalculateCircleOffset(inputContour, offset, isG41);
            }

            //Since the array from CalculateSimpleContour which is filled to the input list count plus safety cells.
            //We have to fill up the rest, because we want to give the method an array with the desired target size.           
            FillUpArray(ref convertedInputContour, inputContour.Count - 1);

            //This array will be manipulated by CalculateSimpleContour method and return as a reference in future
            t_blk[] outBuf = new t_blk[outContourMaxLength];
            // Every output cell starts as the last input point. Cells past the length Calculate
            // reaches keep that value, and ConvertContour later merges them into one element
            // through its duplicate-point skip.
            for (int i = 0; i < outBuf.Length; i++)//fill in first element into the array
            {
                outBuf[i] = convertedInputContour[inputContour.Count - 1];
            }

            #region CalculateContour
            //set offset direction
            int BufLen = convertedInputContour.Length;
            // Positive for G41, negative for G42. Inside CSimpleContour a positive Rad puts the
            // path on the left of travel, because rot90 turns directions counter-clockwise; e.g.
            // offset 2 with isG41 false becomes -2.
            double Rad = isG41 ? 1 : -1;
            // -1 has every bit set, so Calculate enables all three checks: bit 2 for interference
            // holding in Push, bit 4 for its own loop trimming and bit 1 for VerifyEndPoints.
            int Check = -1;
            offset *= Rad;
            // A struct kept in a local, so the field writes made by Calculate persist through the
            // call. It stores oOut itself as OutBuf, so results land directly in outBuf. BufLen
            // also covers the padded cells, which Calculate passes over because repeated points
            // lie within EPSILON of each other. Its return value, an output length or a negative
            // code, is not checked here, and the whole buffer is converted below.
            CSimpleContour myContour = new CSimpleContour();
            myContour.Calculate(convertedInputContour, BufLen, offset, roundSharpCorners, Check, outBuf, outContourMaxLength);
            #endregion
            //convert the result (x,y,arc betwen next points) of simple calculate method to meet the internal list of contour lines
            List<t_blk> manipulatedContour = outBuf.ToList<t_blk>();
            // The signed offset is passed only so ConvertContour can decide whether to drop its
            // final element.
            OutputNCList = ConvertContour(manipulatedContour, offset);
            // R arcs are turned into increments before CorrectInterfer, because CalcIntersect and
            // the arc tests derive centers from FirstInc and SecondInc.
            ConvertRToIJ(ref OutputNCList);
            // newStartPoint is passed by reference but is only read there.
            CorrectInterfer(ref OutputNCList, ref newStartPoint);
            return OutputNCList;
        }

        //array to perform calculation
        public struct t_xy
        {
            /// <summary>
            /// Plane point or direction vector used throughout CSimpleContour; +, - and scaling
            /// work per component, and * between two t_xy is the dot product.
            /// </summary>
            public double X, Y;

            public t_xy(double iX, double iY) { X = iX; Y = iY; }

            public static t_xy operator +(t_xy p1, t_xy p2) => new t_xy(p1.X + p2.X, p1.Y + p2.Y);
            public static t_xy operator -(t_xy p1, t_xy p2) => new t_xy(p1.X - p2.X, p1.Y - p2.Y);
            public static t_xy operator *(t_xy p, double c) => new t_xy(p.X * c, p.Y * c);
            public static t_xy operator /(t_xy p, double c) => new t_xy(p.X / c, p.Y / c);

            //inner vector product
            public static double operator *(t_xy p1, t_xy p2) => p1.X * p2.X + p1.Y * p2.Y;
            public double len() => Math.Sqrt(X * X + Y * Y);
            /// <summary>
            /// Divides by at least 1e-10, so a zero vector gives (0, 0) instead of NaN.
            /// </summary>
            public t_xy norm() => new t_xy(X / fmax(len(), 1e-10), Y / fmax(len(), 1e-10));
            /// <summary>
            /// Counter-clockwise in a right-handed X/Y frame, e.g. (1, 0) becomes (0, 1);
            /// CSimpleContour uses it to turn a travel direction into its left-hand normal.
            /// </summary>
            public t_xy rot90() => new t_xy(-Y, X); //rotates vector by 90 degrees
            /// <summary>
            /// A positive fi turns counter-clockwise, e.g. (1, 0).rot(90) gives (0, 1) up to
            /// rounding.
            /// </summary>
            public t_xy rot(double fi)  //( angle in degree)        
            {
                fi /= RAD2DEG; //convert to rad
                double c = Math.Cos(fi), s = Math.Sin(fi);
                return new t_xy(X * c - Y * s, X * s + Y * c);
            }
            /// <summary>
            /// Signed angle in degrees from this vector to p, taken from Atan2 of their cross and
            /// dot products, so it lies in [-180, 180] and is positive for a counter-clockwise
            /// turn; e.g. (1, 0).getrot((0, -1)) is -90. Callers shift it by ±360 where a sweep
            /// outside that range is meant.
            /// </summary>
            public double getrot(t_xy p) => Math.Atan2(p.Y * X - p.X * Y, p.X * X + p.Y * Y) * RAD2DEG;

            //outer vector product analog
            public double cross(t_xy p) => X * p.Y - Y * p.X;
        };

        //another array to perform calculation
        public struct t_blk
        {
            /// <summary>
            /// One path element: P is its end point and Arc its signed sweep from the previous
            /// element's end, negative clockwise, positive counter-clockwise and 0 for a straight
            /// line. The start point is never stored, so every geometry helper takes it as a
            /// separate argument.
            /// </summary>
            public t_xy P;
            public double Arc; //angle in degree

            public t_blk(double iX, double iY) { P = new t_xy(iX, iY); Arc = 0; }
            /// <summary>
            /// C# % keeps the sign of the dividend, so 370 becomes 10 and -370 becomes -10, while
            /// exactly ±360 collapses to 0, a straight line.
            /// </summary>
            public t_blk(double iX, double iY, double iArc) { P = new t_xy(iX, iY); Arc = iArc % 360; }
            public t_blk(t_xy xy) { P = xy; Arc = 0; }
            public t_blk(t_xy xy, double iArc) { P = xy; Arc = iArc % 360; }
        }

        //estimate maximum
        public static double fmax(double x, double y) { return (x) < (y) ? (y) : (x); }

        //estimate minimum
        public static double fmin(double x, double y) { return (x) < (y) ? (x) : (y); }
    
        /// <summary>
        /// convert the input NIST contour to the contour the algorithm needins
        ///Decode xyArcBlk from ContourLine: getting X,Y and output of contour lines
        /// </summary>
        /// <param name="iContour"></param>
        /// <param name="outContourMaxLength"></param>
        /// <returns></returns>
        private t_blk[] ConvertContour(List<ContourLine> iContour, int outContourMaxLength)
        {
            // Sized to the output capacity rather than to iContour.Count, so the same padded array
            // can be handed to Calculate; FillUpArray fills the cells past the input count later.
            t_blk[] convertedInputContour = new t_blk[outContourMaxLength];
            double x, y;
            // Starting at 0 means a first block lacking an axis takes 0 for it.
            double lastX = 0;
            double lastY = 0;
            double arc;
            ContourLine actLine = new ContourLine(new SortedList<string, double>(), ContourLine.LineType.Default);
            // Placeholder predecessor for the first block; GetArcCode reads axis keys from it when
            // the first block is an arc.
            ContourLine previousLine = new ContourLine(new SortedList<string, double>(), ContourLine.LineType.Default);
            for (int i = 0; i < iContour.Count; i++)
            {
                actLine = iContour[i];
                if (i != 0)
                {
                    previousLine = iContour[i - 1];
                }
                // Modal coordinates: an axis missing from a block keeps the previous block's
                // value.
                x = actLine.CurrentContour.ContainsKey(FirstAxis) ? actLine.CurrentContour[FirstAxis] : lastX;
                y = actLine.CurrentContour.ContainsKey(SecondAxis) ? actLine.CurrentContour[SecondAxis] : lastY;
                // Sweep from the previous block's end to this one, derived from the center
                // increments; G0 and G1 give 0.
                arc = GetArcCode(actLine, previousLine);
                // GetArcCode returns exactly ±360 only for a G2 or G3 whose start and end angles
                // come out equal, a full circle; null sends the caller to CalculateCircleOffset.
                if (Math.Abs(arc) == 360)//something wrong
                {
                    return null;
                }

                convertedInputContour[i] = new t_blk(x, y, arc);
                lastX = x;
                lastY = y;
            }
            return convertedInputContour;
        }//ConvertContour


        /// <summary>
        /// convert opposite way: convert t_blk[] convertedOutputContour to List<ContourLine>
        /// Encode xyArcBlk into List<ContourLine>
        /// Decode the result (x,y,arc between next points) of simple calculate method to meet the internal list of contour lines
        /// </summary>
        /// <returns></returns>
        private List<ContourLine> ConvertContour(List<t_blk> iContour, double offset)
        {
            // Rebuilds blocks from the end point and sweep of each t_blk, taking the previous
            // t_blk in the list as the start of each element.
            List<ContourLine> outContour = new List<ContourLine>();
            // For index 0 previousLine stays the default (origin, sweep 0). When Calculate has
            // written at least one block, its first one is straight, so no R is derived from that
            // placeholder.
            t_blk actLine, previousLine = new t_blk();
            for (var i = 0; i < iContour.Count; i++)
            {
                ContourLine newElement = new ContourLine(new SortedList<string, double>(), ContourLine.LineType.Default);
                actLine = iContour[i];
                if (i != 0)
                {
                    previousLine = iContour[i - 1];
                    // Elements closer than Tolerance (1e-4) to the preceding t_blk on both axes
                    // are skipped. The comparison is with the raw predecessor, so a run of
                    // coincident cells, such as the padding after the calculated length, shrinks
                    // to its first element.
                    if (Math.Abs(actLine.P.X - previousLine.P.X) < Tolerance && Math.Abs(actLine.P.Y - previousLine.P.Y) < Tolerance)
                    {
                        continue;
                    }
                }
                // G1, G2 or G3 from the sign of the sweep, stored as a double like every other
                // block word.
                newElement.CurrentContour["G"] = GetArcGCode(actLine.Arc);
                newElement.CurrentContour[FirstAxis] = Reader.Rounder(actLine.P.X);
                newElement.CurrentContour[SecondAxis] = Reader.Rounder(actLine.P.Y);
                // Only arcs get an R; its sign marks sweeps over 180 degrees, and ConvertRToIJ
                // later replaces it with increments.
                if (newElement.CurrentContour["G"] != 1)
                {
                    AddArcElement(ref newElement, actLine, previousLine);
                }
                outContour.Add(newElement);
            }
            // Cells past the calculated length still hold the pre-filled last input point and
            // collapse into one final element. With a non-zero offset that point differs from the
            // offset end, so the element is removed. With zero offset the offset end equals the
            // input end, and the skip above has already merged the padding into it.
            if(offset!=0)
            {
                outContour.RemoveAt(outContour.Count - 1);
            }
            return outContour;
        }

        /// <summary>
        /// Returns the signed sweep of block start in degrees. The center is the previous end point
        /// plus the block's increments, a missing one counting as 0. The sweep is the difference of
        /// the Atan2 angles from the center to the previous and to the new end point, forced
        /// negative for G2 and positive for G3. Example: previous (1, 0), I = -1, J = 0, end (0,
        /// 1): center (0, 0), angles 0 and 90, so G3 gives 90 and G2 gives 90 - 360 = -270.
        /// </summary>
        private double GetArcCode(ContourLine start, ContourLine previous)
        {
            double arc = 0;
            int arcType = (int)start.CurrentContour["G"];
            // G0 and G1 count as straight elements. Any other G value is handled as an arc, but
            // only 2 and 3 get a direction correction.
            if (arcType == 1 || arcType == 0)
            {
                return 0;
            }
            double actX, actY;
            actX = start.CurrentContour.ContainsKey(FirstInc) ? start.CurrentContour[FirstInc] + previous.CurrentContour[FirstAxis] : previous.CurrentContour[FirstAxis];
            actY = start.CurrentContour.ContainsKey(SecondInc) ? start.CurrentContour[SecondInc] + previous.CurrentContour[SecondAxis] : previous.CurrentContour[SecondAxis];
            double arcStartAngle = Math.Atan2(previous.CurrentContour[SecondAxis] - actY, previous.CurrentContour[FirstAxis] - actX) * RAD2DEG;
            double arcEndAngle = Math.Atan2(start.CurrentContour[SecondAxis] - actY, start.CurrentContour[FirstAxis] - actX) * RAD2DEG;
            arc = arcEndAngle - arcStartAngle;
            // Equal start and end angles give 0, which becomes -360 here or +360 below, so a raw
            // difference of zero never survives for G2 or G3; ConvertContour treats that as a full
            // circle.
            if (arcType == 2 && arc >= 0) //CW
            {
                arc -= 360;
            }
            if (arcType == 3 && arc <= 0) //CCW
            {
                arc += 360;
            }
            return arc;
        }
        /// <summary>
        /// Maps a sweep back to a G word: negative to 2, positive to 3 and exactly 0 to 1, so any
        /// tiny non-zero sweep still becomes an arc.
        /// </summary>
        private double GetArcGCode(double arc)
        {
            double arcType = 0;
            if (arc != 0) //dxf can only represent tangential arcs
            {
                if (arc < 0)//cw
                {
                    arcType = 2;
                }
                else//ccw
                {
                    arcType = 3;
                }
            }
            else
            {
                arcType = 1;
            }
            return arcType;
        }

        /// <summary>
        /// Writes R from the chord length L between the two end points and the sweep θ held in
        /// arcStartAngle: R = L / sqrt(2 - 2 cos θ) = L / (2 |sin(θ/2)|). Example: from (1, 0) to
        /// (0, 1) with θ = 90 gives L = √2 and R = √2 / √2 = 1.
        /// </summary>
        private void AddArcElement(ref ContourLine actLine, t_blk endPt, t_blk startPt)
        {
            t_xy startPoint = startPt.P;
            t_xy endPoint = endPt.P;
            double arcStartAngle = endPt.Arc;
            double lineLength = Math.Sqrt((endPoint.X - startPoint.X) * (endPoint.X - startPoint.X) + (endPoint.Y - startPoint.Y) * (endPoint.Y - startPoint.Y));
            double radius = Reader.Rounder(lineLength / Math.Sqrt(2 - 2 * Math.Cos(arcStartAngle / RAD2DEG)));
            // Sweeps beyond 180 degrees, with 0.001 of slack, get a negative R, the common NC way
            // to choose the long way round between the same two points; ConvertRToIJ receives that
            // sign.
            if (Math.Abs(arcStartAngle) > 180.001)// big arc
            {
                radius *= -1;
            }
            actLine.CurrentContour["R"] = radius;
        }
        
        /// <summary>
        /// Copies the element at index last into every later cell. With 5 input blocks (last = 4)
        /// and 12 cells, cells 5 to 11 all become element 4, so Calculate sees repeated final
        /// points it steps over instead of default (0, 0) cells.
        /// </summary>
        private void FillUpArray(ref t_blk[] convertedInputContour, int last)
        {
            for (int i = 0; i < convertedInputContour.Length; i++)
            {
                //for example: last point of input contour is x,y =0.0
                //then outputcontour array filled up with values x,y=0.0 too.
                if (i > last)
                {
                    convertedInputContour[i] = convertedInputContour[last];
                }
            }
        }
        /// <summary>
        /// Calculates offset for simple circle NCCode (N10 G01 X.. Y.., N20 G02/3 R../I..J..)
        /// Does not consider further circles, or lines or something else
        /// </summary>
        /// <param name="iContour">
        /// Input list containing NCLines. 
        /// It's possible, that NCList has to be adjusted to fit neccessary
        /// </param> 
        /// <param name="offset"></param>  
        /// <param name="isG41"></param>  
        /// <returns></returns>
        private List<ContourLine> CalculateCircleOffset(List<ContourLine> iContour, double offset, bool isG41)
        {
            // Expects block 0 to be a straight approach ending on the circle and block 1 the
            // full-circle G2 or G3 with its center increments. The start point and the increments
            // are both moved along the radius direction by the offset, so the center stays fixed
            // while the radius changes by the offset.
            List<ContourLine> OutputNCList = new List<ContourLine>();
            SortedList<string, double> newLine = new SortedList<string, double>();
            SortedList<string, double> newCircleLine = new SortedList<string, double>();//start NC code circle line

            double x1 = iContour[0].CurrentContour[FirstAxis];
            double y1 = iContour[0].CurrentContour[SecondAxis];

            // Missing increments count as 0; with both 0, Atan2(0, 0) returns 0 and the shift goes
            // along the first axis.
            double iIncr = iContour[1].CurrentContour.ContainsKey(FirstInc) ? iContour[1].CurrentContour[FirstInc] : 0;
            double jIncr = iContour[1].CurrentContour.ContainsKey(SecondInc) ? iContour[1].CurrentContour[SecondInc] : 0;

            // G41 keeps the sign of the offset and G42 flips it, as in CalculateContour; G3 keeps
            // it and any other code flips it again, so G41 moves a G3 circle inward and a G2 circle
            // outward, and G42 the other way.
            var curveDirection = (iContour[1].CurrentContour["G"] == 3) ? 1 : -1;
            offset *= curveDirection * (isG41 ? 1 : -1);

            //snap line end startPoint
            double angle = Math.Atan2(jIncr, iIncr);
            iIncr = Reader.Rounder(iIncr - offset * Math.Cos(angle));
            jIncr = Reader.Rounder(jIncr - offset * Math.Sin(angle));
            x1 = Reader.Rounder(x1 + offset * Math.Cos(angle));
            y1 = Reader.Rounder(y1 + offset * Math.Sin(angle));

            // The output is always exactly two blocks: a G1 to the shifted start point and the
            // circle from there back to the same point. AddToList also writes zero increments into
            // the G1 block.
            AddToList(ref newLine, 1, x1, y1); //first block, adding tangential line
            AddToList(ref newCircleLine, (int)iContour[1].CurrentContour["G"], x1, y1, iIncr, jIncr);
            OutputNCList.Add(new ContourLine(newLine, ContourLine.LineType.Default));
            OutputNCList.Add(new ContourLine(newCircleLine, ContourLine.LineType.Default));
            return OutputNCList;
        }
        /// <summary>
        /// Uses SortedList.Add, which throws when a key already exists, so it must be given a fresh
        /// list; it writes all five keys, with increments defaulting to 0 for lines.
        /// </summary>
        private void AddToList(ref SortedList<string, double> toStart, int g, double x, double y, double i = 0, double j = 0)
        {
            toStart.Add("G", g);
            toStart.Add(FirstAxis, x);
            toStart.Add(SecondAxis, y);
            toStart.Add(FirstInc, i);
            toStart.Add(SecondInc, j);
        }

        /// <summary>
        /// checks if contour is closed
        /// </summary>
        /// <param name="iContour"></param>
        /// <returns></returns>
        private bool IsContourClosed(List<ContourLine> iContour)
        {
            // Compares the first and last blocks' coordinates within EPSILON (1e-9) on both axes.
            // Both blocks must carry the two axis keys, and an empty list throws at iContour[0].
            bool isClosed = false;
            if (Math.Abs(iContour[0].CurrentContour[FirstAxis] - iContour[iContour.Count - 1].CurrentContour[FirstAxis]) < EPSILON &&
               Math.Abs(iContour[0].CurrentContour[SecondAxis] - iContour[iContour.Count - 1].CurrentContour[SecondAxis]) < EPSILON)
            {
                isClosed = true;
            }
            return isClosed;
        }

        /// <summary>
        /// lengthens or shortens first and last tangential line to ensure different
        /// sharp profile corners
        /// </summary>
        /// <param name="iContour"></param> input numerical contour
        /// <param name="offset"></param>  width of cutting
        private void ManipulateEndPoints(ref List<ContourLine> iContour, double offset, bool moveStartPoint, ref int newStartPoint)
        {
            //find angle part type
            double extension;

            //if input dxf contour is a CC or CC , one has to move the startPoint, otherwise extension vector is undefinable
            if (moveStartPoint)
            {
                // Preferred route when moveStartPoint is set: the start moves to the midpoint of
                // the longest straight block, so the seam lies inside a straight segment, and no
                // end extension is computed at all. Only a contour without any G1 block after
                // index 0 falls through to the extension logic.
                int longestLineIndex = GetLongestLine(iContour);
                if (longestLineIndex != -1)
                {
                    iContour = ChangeContourStartPoint(iContour, longestLineIndex, true);
                    // Remembered so CorrectInterfer can rotate the finished offset contour to
                    // begin at its block 1.
                    newStartPoint = longestLineIndex;
                    return;
                }
            }
            double x0 = iContour[0].CurrentContour[FirstAxis];
            double y0 = iContour[0].CurrentContour[SecondAxis];
            double shortenArcExtension = 0;
            int lineType = 0;
            double endAngle = 0;
            double initialAngle = 0;
            // Turning angle between the direction at block 1 and the direction at the last block.
            // lineType is 10 × G of block 1 plus the G of the last block, e.g. 12 for a line first
            // and a G2 last. endAngle receives the direction at block 1 and initialAngle the one
            // at the last block. Block 0 is only the start point of a closed contour, so block 1
            // is its first real element.
            double tangentAngle = CalcAngle(iContour, 1, iContour.Count - 1, ref lineType, ref endAngle, ref initialAngle);

            //the extension w is calculated using angle between second and second to the last line and offset
            if (tangentAngle > 180) //'small' arc offset
            {
                // extension = offset / tan(θ/2) with θ in degrees; e.g. θ = 270 gives tan(135°) =
                // -1 and extension = -offset.
                extension = offset / Math.Tan(tangentAngle / RAD2DEG / 2);
            }
            else//'big' arc offset
            {
                // Example: θ = 90 gives tan(45°) = 1 and extension = -offset; θ = 60 gives about
                // -1.732 × offset.
                extension = -offset / Math.Tan(tangentAngle / RAD2DEG / 2);
            }
            // A |extension| below EPSILON, i.e. a very large tan(θ/2) with θ near 180, leaves the
            // ends unchanged.
            if (Math.Abs(extension) < EPSILON)
            {
                return;
            }
            #region profile corners depending
            // Exactly one of the four blocks below runs, chosen by whether block 1 (tens digit)
            // and the last block (units digit) are G1 lines. A non-negative extension lengthens
            // end elements through ExtendContour, and a negative one shortens an arc through
            // ShortenArc.
            if (lineType / 10 != 1 && lineType % 10 != 1) //arc - arc
            {
                if (extension >= 0)  //big arc offset => extension
                {
                    ExtendContour extensionStart = new ExtendContour("OnContour", 1, iContour, extension, true, FirstAxis, SecondAxis);
                    iContour = extensionStart.GetExtendedArc();
                    ExtendContour extensionEnd = new ExtendContour("OnContour", iContour.Count - 1, iContour, extension, false, FirstAxis, SecondAxis);
                    iContour = extensionEnd.GetExtendedArc();
                }
                else//small arc offset
                {
                    // lineType contains no 1 here, so ShortenArc takes its second branch, which
                    // works on both end arcs at once. endAngle passed here is the direction at
                    // block 1.
                    shortenArcExtension = ShortenArc(ref iContour, 1, Math.Abs(extension), offset, tangentAngle, endAngle, lineType);
                }
            }
            if (lineType / 10 != 1 && lineType % 10 == 1)  //arc beginning, normal or lead-out line ending
            {
                if (extension >= 0)  //big arc offset => extension
                {
                    ExtendContour extensionStart = new ExtendContour("OnContour", 1, iContour, extension, true, FirstAxis, SecondAxis);
                    iContour = extensionStart.GetExtendedArc();
                }
                else//small arc offset
                {
                    shortenArcExtension = ShortenArc(ref iContour, 1, Math.Abs(extension), offset, tangentAngle, endAngle, lineType);
                }
                // After an arc extension, shortenArcExtension is still 0 and the line gets the
                // full extension; after ShortenArc the extension is reduced by the root it
                // returned.
                extension -= shortenArcExtension;
                ExtendContour lineEnd = new ExtendContour("OnContour", iContour.Count - 1, iContour, extension, false, FirstAxis, SecondAxis);
                iContour = lineEnd.GetExtendedLine();
            }
            if (lineType % 10 != 1 && lineType / 10 == 1) //normal or lead-in line beginning, arc ending
            {
                if (extension >= 0)  //big arc offset => extension
                {
                    ExtendContour extensionEnd = new ExtendContour("OnContour", iContour.Count - 1, iContour, extension, false, FirstAxis, SecondAxis);
                    iContour = extensionEnd.GetExtendedArc();
                }
                else//small arc offset
                {
                    // The shortening works on the last block and passes initialAngle, the
                    // direction CalcAngle gave for the last block.
                    shortenArcExtension = ShortenArc(ref iContour, iContour.Count - 1, Math.Abs(extension), offset, tangentAngle, initialAngle, lineType);
                }
                extension -= shortenArcExtension;
                ExtendContour lineStart = new ExtendContour("OnContour", 1, iContour, extension, true, FirstAxis, SecondAxis);
                iContour = lineStart.GetExtendedLine();
            }
            // Both ends straight: the first and the last line each get GetExtendedLine with the
            // same signed extension.
            if (lineType / 10 == 1 && lineType % 10 == 1) // normal or lead-in line beginning, normal or lead-out line ending
            {
                ExtendContour lineStart = new ExtendContour("OnContour", 1, iContour, extension, true, FirstAxis, SecondAxis);
                iContour = lineStart.GetExtendedLine();
                ExtendContour lineEnd = new ExtendContour("OnContour", iContour.Count - 1, iContour, extension, false, FirstAxis, SecondAxis);
                iContour = lineEnd.GetExtendedLine();
            }
            #endregion
        }
        /// <summary>
        ///   calculates angle between 2 segments in interval [-180, 180]
        /// </summary>
        /// <param name="iContour"></param> input NC-list
        /// <param name="line1"></param>  first segment index
        /// <param name="line2"></param>  second segment index
        /// <param name="lineType"></param>  line type of first and second segment encoded in one number. E.g. 32 = second segment is a second and first segment a third
        /// <param name="angle1"></param>  direction angle at the first segment
        /// <param name="angle2"></param>  direction angle at the second segment
        /// <returns></returns>
        private double CalcAngle(List<ContourLine> iContour, int line1, int line2, ref int lineType, ref double angle1, ref double angle2)        {
            // The G words of both segments become tens and units digits, e.g. G1 then G3 gives 13,
            // with G values truncated to int. angle1 is taken at segment line1 and angle2 at
            // segment line2, both from Atan2 in degrees.
            lineType = (int)(iContour[line1].CurrentContour["G"] * 10 + iContour[line2].CurrentContour["G"]);
            double x = 0;
            double y = 0;
            // A straight first segment takes its direction from the preceding block's point to its
            // own, so line1 must be at least 1.
            if (lineType / 10 == 1)//line beginning
            {
                double x2 = iContour[line1 - 1].CurrentContour[FirstAxis];
                double y2 = iContour[line1 - 1].CurrentContour[SecondAxis];
                double x1 = iContour[line1].CurrentContour[FirstAxis];
                double y1 = iContour[line1].CurrentContour[SecondAxis];
                angle1 = Math.Atan2((y1 - y2), (x1 - x2)) * RAD2DEG;
            }
            else //arc beginning
            {
                if (lineType / 10 == 2)  //CW 
                {
                    // For an arc, (I, J) points from the segment's start to its center. (-J, I)
                    // for G2 and (J, -I) for G3 are that vector turned by 90 degrees, the
                    // clockwise and counter-clockwise tangents at the start. Example: start (1,
                    // 0), I = -1, J = 0 gives -90° for G2 and 90° for G3.
                    angle1 = Math.Atan2(iContour[line1].CurrentContour[FirstInc], -iContour[line1].CurrentContour[SecondInc]) * RAD2DEG;
                }
                else //CCW
                {
                    angle1 = Math.Atan2(-iContour[line1].CurrentContour[FirstInc], iContour[line1].CurrentContour[SecondInc]) * RAD2DEG;
                }
            }
            // The end direction is always built from the point before line2, so line2 must be at
            // least 1 as well.
            x = iContour[line2 - 1].CurrentContour[FirstAxis];
            y = iContour[line2 - 1].CurrentContour[SecondAxis];
            double xEnd = iContour[line2].CurrentContour[FirstAxis];
            double yEnd = iContour[line2].CurrentContour[SecondAxis];
            if (lineType % 10 == 1) //line ending
            {
                angle2 = Math.Atan2((yEnd - y), (xEnd - x)) * RAD2DEG;
            }
            else //arc ending
            {
                // Center of the closing arc: its start point plus its increments.
                double xc = x + iContour[line2].CurrentContour[FirstInc];
                double yc = y + iContour[line2].CurrentContour[SecondInc];
                if (lineType % 10 == 2)  //CW 
                {
                    // Perpendicular to the radius at the end point: the vector (yc - yEnd, -(xc -
                    // xEnd)) for G2 and its opposite for G3.
                    angle2 = Math.Atan2(-(xc - xEnd),  (yc - yEnd)) * RAD2DEG;
                }
                else//CCW
                {
                    angle2 = Math.Atan2((xc - xEnd), -(yc - yEnd)) * RAD2DEG;
                }
            }
            // Not wrapped: with both angles from Atan2 in [-180, 180], the result can lie anywhere
            // in [-360, 360], and ManipulateEndPoints relies on values above 180.
            return angle2 - angle1;
        }
        /// <summary>
        /// activated if arc intersects itself and shorten arc is desired. Only "small" circles in nc-code
        /// with G02 or G03 and I..J.. R.. with tangential transition are supported
        /// </summary>
        /// <param name="iContour"></param> input nc-code list
        /// <param name="lineIndex"></param>  arc segment index
        /// <param name="extension"></param>  extension to intersection point
        /// <param name="offset"></param>  offset to intersection point
        /// <param name="iAngle"></param>   angle of segments
        /// <param name="tangentAngle"></param>  angle between tangent of the segment and chord from segment start to end
        /// <param name="lineType"></param>  line type of the first and last segment
        private double ShortenArc(ref List<ContourLine> iContour, int lineIndex, double extension, double offset, double iAngle, double tangentAngle, int lineType)
        {
            // Two unrelated branches, chosen by lineType. When either end element is a G1, the
            // start of the arc at lineIndex slides along its circle and the solved root is
            // returned. When both ends are arcs, the offset circles of block 1 and the last block
            // are intersected and point 0 and the last point move accordingly, returning 0, or -1
            // when the offset arcs do not meet.
            double newEndingX;
            double newEndingY;
            double x0;
            double y0;
            double extension2;

            //the procedures, that shorten arcs are listed right there, because we don't have any other circle segments to shorten
            #region  arcs
            if (lineType / 10 == 1 || lineType % 10 == 1)//arc beginning or ending 
            {
                // Brings the corner angle into (0, 360]; e.g. -90 becomes 270 and 0 becomes 360.
                double arcIAngle = iAngle > 0 ? iAngle : iAngle + 360;
                double actIIncr = iContour[lineIndex].CurrentContour[FirstInc];
                double actJIncr = iContour[lineIndex].CurrentContour[SecondInc];
                // Arc radius from its increments, which point from the arc's start (block
                // lineIndex - 1) to the center.
                double radius = Math.Sqrt(actIIncr * actIIncr + actJIncr * actJIncr);
                double tangentAngleRad = tangentAngle / RAD2DEG;
                double cosTAR = Math.Cos(tangentAngleRad);
                double sinTAR = Math.Sin(tangentAngleRad);
                double arcIAngleRad = arcIAngle / RAD2DEG;
                double cosAIAR = Math.Cos(arcIAngleRad);
                double sinAIAR = Math.Sin(arcIAngleRad);

                //Tangential transition: find arcAngle, tangential offset is distance between an original arc and shortened arc
                double b = 2 * extension - 2 * radius * Math.Sin(arcIAngle / RAD2DEG);
                // b and c are the coefficients of the monic quadratic x² + b·x + c = 0, solved
                // below for arcAngle from extension, radius, offset and the sine and cosine of the
                // corner angle.
                double c = extension * extension - 2 * radius * extension * sinAIAR + 2 * radius * offset * cosAIAR + 2 * radius * offset;
                double arcAngle1 = (-b + Math.Sqrt(b * b - 4 * c)) / 2;
                //another solution of quadratic equation
                double arcAngle2 = (-b - Math.Sqrt(b * b - 4 * c)) / 2;
                // When both roots are positive the smaller is kept, otherwise the larger; e.g.
                // roots 2 and 5 give 2, roots -3 and 4 give 4.
                double arcAngle = arcAngle1 > 0 && arcAngle2 > 0 ? Math.Min(arcAngle1, arcAngle2) : Math.Max(arcAngle1, arcAngle2);
                // Math.Asin returns radians, so extension2 is an angle in radians and is used
                // directly in the rotation below.
                extension2 = Math.Asin((extension * cosAIAR + arcAngle * cosAIAR + offset * sinAIAR) / (radius - offset));//length of extension part of arc

                // Center of the arc, its start point plus the increments; it stays fixed while the
                // start slides along the circle.
                x0 = iContour[lineIndex - 1].CurrentContour[FirstAxis] + actIIncr;
                y0 = iContour[lineIndex - 1].CurrentContour[SecondAxis] + actJIncr;

                // Rotates the center-to-start vector (-I, -J) by -extension2 radians, clockwise
                // for a positive extension2, with the standard rotation matrix, giving the new
                // start on the same circle.
                newEndingX = x0 + (-actIIncr) * Math.Cos(-extension2) + (-actJIncr) * (-Math.Sin(-extension2));
                newEndingY = y0 + (-actIIncr) * Math.Sin(-extension2) + (-actJIncr) * Math.Cos(-extension2);
                double actNewIIncr = x0 - newEndingX;
                double actNewJIncr = y0 - newEndingY;
                // The new start is written into block lineIndex - 1, so the preceding element now
                // ends there, and the new increments keep the center at (x0, y0).
                iContour[lineIndex - 1].CurrentContour[FirstAxis] = newEndingX;
                iContour[lineIndex - 1].CurrentContour[SecondAxis] = newEndingY;
                iContour[lineIndex].CurrentContour[FirstInc] = actNewIIncr;
                iContour[lineIndex].CurrentContour[SecondInc] = actNewJIncr;
                return arcAngle;
            }
            #endregion

            #region lines
            bool newIntersect = false;
            SortedList<string, double> newLine = new SortedList<string, double>();
            List<ContourLine> newContour = new List<ContourLine>();
            // t0 and t1 are the center-to-start vectors of block 1 and of the last block (negated
            // increments, missing ones 0), so p0 and pend2 below are the two arc centers.
            MyVector t0 = new MyVector(iContour[1].CurrentContour.ContainsKey(FirstInc) ? -iContour[1].CurrentContour[FirstInc] : 0, 
                iContour[1].CurrentContour.ContainsKey(SecondInc) ? -iContour[1].CurrentContour[SecondInc] : 0);
            MyVector t1 = new MyVector(iContour[iContour.Count - 1].CurrentContour.ContainsKey(FirstInc) ? -iContour[iContour.Count - 1].CurrentContour[FirstInc] : 0, 
                iContour[iContour.Count - 1].CurrentContour.ContainsKey(SecondInc) ? -iContour[iContour.Count - 1].CurrentContour[SecondInc] : 0);           
            MyVector p0 = new MyVector(iContour[0].CurrentContour[FirstAxis] - t0.x, iContour[0].CurrentContour[SecondAxis] - t0.y);
            MyVector pend2 = new MyVector(iContour[iContour.Count - 2].CurrentContour[FirstAxis] - t1.x, iContour[iContour.Count - 2].CurrentContour[SecondAxis] - t1.y);
            // p01 and pend21 are the center-to-end vectors of the same two arcs.
            MyVector p01 = new MyVector(iContour[1].CurrentContour[FirstAxis] - p0.x, iContour[1].CurrentContour[SecondAxis] - p0.y);
            MyVector pend21 = new MyVector(iContour[iContour.Count - 1].CurrentContour[FirstAxis] - pend2.x, iContour[iContour.Count - 1].CurrentContour[SecondAxis] - pend2.y);

            //first and last segments of new contour
            t0 = (t0.Length + offset) * t0.Normalize(t0);
            // Each of the four vectors is scaled by its Length plus offset after Normalize, so
            // pend, p1, p2 and p_1 below are the start and end points of both arcs on the resized
            // circles around p0 and pend2.
            t1 = (t1.Length + offset) * t1.Normalize(t1);
            p01 = (p01.Length + offset) * p01.Normalize(p01);
            pend21 = (pend21.Length + offset) * pend21.Normalize(pend21);

            MyVector pend = p0 + t0;
            MyVector p2 = pend2 + t1;
            MyVector p1 = p0 + p01;
            MyVector p_1 = pend2 + pend21;


            // Four-block contour: a G1 to pend, an arc to p1 around p0 (increments -t0), a G1 to
            // p2 and an arc to p_1 around pend2 (increments -t1). This lets CalcIntersect test the
            // two resized arcs against each other.
            List<MyVector> points = new List<MyVector>() { pend, p1, p2, p_1 };
            for (int i = 0; i < points.Count; i++)
            {
                newLine = new SortedList<string, double>();
                if (i % 2 == 0)
                {
                    newLine.Add("G", 1); //tangential line, restricted to only lines for start- and end points of an arc
                }
                else if (i == 1)
                {
                    newLine.Add("G", iContour[1].CurrentContour["G"]); //start 1 - arc
                    newLine.Add(FirstInc, -t0.x);
                    newLine.Add(SecondInc, -t0.y);
                }
                else if (i == 3)
                {
                    newLine.Add("G", iContour[iContour.Count - 1].CurrentContour["G"]); //start 1 - arc
                    newLine.Add(FirstInc, -t1.x);
                    newLine.Add(SecondInc, -t1.y);
                }
                newLine.Add(FirstAxis, points[i].x);
                newLine.Add(SecondAxis, points[i].y);
                newContour.Add(new ContourLine(newLine, ContourLine.LineType.Default));
            }

            //calculate new first and last tangential line, and check if new arc is intersecting with them
            SortedList<string, double> newIntersections = CalcIntersect(newContour[0], newContour[1], newContour[2], newContour[3], ref newIntersect);
            // When the resized arcs do not cross, the contour is left untouched.
            if (newIntersect == false)
            {
                return -1;
            }
            // A polyline from center p0 through the crossing to center pend2, used to find where
            // these two rays meet the original first and last arcs.
            newContour = new List<ContourLine>();
            newLine = new SortedList<string, double>();

            AddToList(ref newLine, 1, p0.x, p0.y); //first block, adding tangential line
            newContour.Add(new ContourLine(newLine, ContourLine.LineType.Default));
            newLine = new SortedList<string, double>();
            AddToList(ref newLine, 1, newIntersections[FirstAxis], newIntersections[SecondAxis]); //first block, adding tangential line
            newContour.Add(new ContourLine(newLine, ContourLine.LineType.Default));
            newLine = new SortedList<string, double>();
            AddToList(ref newLine, 1, pend2.x, pend2.y); //first block, adding tangential line
            newContour.Add(new ContourLine(newLine, ContourLine.LineType.Default));

            // Ray p0 to crossing against the original first arc: point 0 moves to the hit, and
            // block 1's increments are recomputed so its center stays p0.
            newIntersections = CalcIntersect(newContour[0], newContour[1], iContour[0], iContour[1], ref newIntersect);
            if (newIntersect == true) //found new transition point
            {
                iContour[0].CurrentContour[FirstAxis] = Reader.Rounder(newIntersections[FirstAxis]);
                iContour[0].CurrentContour[SecondAxis] = Reader.Rounder(newIntersections[SecondAxis]);
                iContour[1].CurrentContour[FirstInc] = Reader.Rounder(p0.x - newIntersections[FirstAxis]);
                iContour[1].CurrentContour[SecondInc] = Reader.Rounder(p0.y - newIntersections[SecondAxis]);
            }
            // Crossing to pend2 against the original last arc: only the last point moves, and its
            // increments stay because its start point is unchanged.
            newIntersections = CalcIntersect(newContour[1], newContour[2], iContour[iContour.Count - 2], iContour[iContour.Count - 1], ref newIntersect);
            if (newIntersect == true) //found new transition point
            {
                iContour[iContour.Count - 1].CurrentContour[FirstAxis] = Reader.Rounder(newIntersections[FirstAxis]);
                iContour[iContour.Count - 1].CurrentContour[SecondAxis] = Reader.Rounder(newIntersections[SecondAxis]);
            }
            return 0;
            #endregion
        }
        /// <summary>
        /// Scans from index 1 and measures only G1 blocks from the previous point. &gt;= makes the
        /// later of equally long lines win, and -1 means there is no G1 block after index 0.
        /// </summary>
        private int GetLongestLine(List<ContourLine> iContour)
        {
            int longestLineIndex = -1;
            MyVector vector = new MyVector();
            double actLineLength = 0;
            double maxLineLength = 0;
            for (int i = 1; i < iContour.Count; i++)
            {
                SortedList<string, double> actElement = iContour[i].CurrentContour;
                SortedList<string, double> prevElement = iContour[i - 1].CurrentContour;
                if (actElement["G"] == 1)//calculate only lines
                {
                    vector.x = actElement[FirstAxis] - (prevElement[FirstAxis]);
                    vector.y = actElement[SecondAxis] - (prevElement[SecondAxis]);
                    actLineLength = vector.Length;
                    if (actLineLength >= maxLineLength)
                    {
                        maxLineLength = actLineLength;
                        longestLineIndex = i;
                    }
                }
            }
            return longestLineIndex;
        }
        /// <summary>
        /// sometimes the start point coincides with arc line transition. Then the line will not be extended but just shrink to zero
        /// this function adds a point in the line, and changes the start point of the contour.
        /// </summary>
        /// <param name="iContour"></param> input contour
        /// <param name="newStartIndex"></param>  new start index
        /// <param name="onHalfPoint"></param>  new point on halft or transitional
        /// <returns></returns>
        private List<ContourLine> ChangeContourStartPoint(List<ContourLine> iContour, int newStartIndex, bool onHalfPoint)
        {
            // Rotates a closed contour to begin at block newStartIndex. With onHalfPoint the new
            // start is the midpoint of that block's line, which is split there; otherwise the new
            // start is that block's own point. Block 0 is skipped on wrap-around, because in a
            // closed contour it only repeats the last point. Example with blocks 0 to 4,
            // newStartIndex 3 and onHalfPoint: midpoint, 3, 4, 1, 2, midpoint.
            List<ContourLine> newContour = new List<ContourLine>();
            double x = onHalfPoint ? (iContour[newStartIndex].CurrentContour[FirstAxis] + iContour[newStartIndex - 1].CurrentContour[FirstAxis]) / 2 :
                iContour[newStartIndex].CurrentContour[FirstAxis];
            double y = onHalfPoint ? (iContour[newStartIndex].CurrentContour[SecondAxis] + iContour[newStartIndex - 1].CurrentContour[SecondAxis]) / 2 :
                iContour[newStartIndex].CurrentContour[SecondAxis];

            ContourLine newLine = new ContourLine(new SortedList<string, double>(), ContourLine.LineType.Default);
            newLine.CurrentContour.Add("G", 1);
            newLine.CurrentContour.Add(FirstAxis, x);
            newLine.CurrentContour.Add(SecondAxis, y);
            if (onHalfPoint)
            {
                newContour.Add(newLine);
            }
            //contour shifting start
            for (int index = newStartIndex; index != newStartIndex - 1; index++)
            {
                // On wrap-around the index jumps past block 0. When newStartIndex is 1 the loop
                // stops instead, because all blocks from 1 to the end are already taken.
                if (index == iContour.Count)
                {
                    index = 0;
                    if (newStartIndex != 1)
                    {
                        continue;
                    }
                    break;
                }
                newContour.Add(iContour[index]);
            }
            //contour shifting end
            if (onHalfPoint)
            {
                // The block before the split line ends where that line begins, so it follows the
                // wrapped blocks, and the closing G1 to the midpoint restores the other half of
                // the split line.
                newContour.Add(iContour[newStartIndex - 1]);
            }
            // Closing G1 to the new start point; without onHalfPoint and for newStartIndex 1, it
            // repeats block 1's move, now from the old end point.
            newContour.Add(newLine);
            if (!onHalfPoint)//checking if the last line is zero long
            {
                double endAngle = 0, initialAngle = 0;
                int lineType = 0;
                // CalcAngle also reads newContour.Count - 3 for the start direction, so this step
                // needs at least three blocks.
                double contourLineAngle = CalcAngle(newContour, newContour.Count - 2, newContour.Count - 1, ref lineType, ref endAngle, ref initialAngle);

                if (lineType == 11)//last element is normal line
                {
                    if (Math.Abs(contourLineAngle) < 0.001 || Math.Abs(contourLineAngle) - 180 < 0.001)
                    {
                        newContour.RemoveAt(newContour.Count - 2);
                    }
                }
            }
            return newContour;
        }

        /// <summary>
        /// convert R to IJ because the algorithm performs with G01, G02 and G03 and only with I,J, without any additional parameters
        /// Here we are dealing with convert G02/03 with R and startPoint and endPoint into IJ.
        /// </summary>
        /// <param name="iContour"></param> input contour with r arcs and positive R
        private void ConvertRToIJ(ref List<ContourLine> iContour)
        {
            // Walks the list once, keeping the previous block as each arc's start. The first block
            // is never converted because previousLine starts empty. Each arc is handed to
            // CircleData.ConvertCircleRToIJ, and its R key is removed afterwards.
            CircleData circleData = new CircleData(FirstAxis, SecondAxis);
            ContourLine actLine = new ContourLine(new SortedList<string, double>(), ContourLine.LineType.Default);
            ContourLine previousLine = new ContourLine(new SortedList<string, double>(), ContourLine.LineType.Default);
            for (int i = 0; i < iContour.Count; i++)
            {
                actLine = iContour[i];
                bool isArc = false;
                bool hasR = false;
                if (actLine.CurrentContour["G"] == 2)
                {
                    isArc = true;
                    hasR = true;
                }
                if (actLine.CurrentContour["G"] == 3)
                {
                    isArc = true;
                }
                if (isArc && previousLine.CurrentContour.Count != 0)
                {
                    circleData.ConvertCircleRToIJ(actLine, previousLine, hasR);
                    actLine.CurrentContour.Remove("R");
                }
                // previousLine advances for every block, lines included, because any block can be
                // the start of the next arc.
                previousLine = actLine;
            }
        }//R to IJ exchange
        /// <summary>
        /// Interference correction
        /// doing it AFTER conversion from t_blk into ContourLine list, because the intersection estimation algorithm
        /// operates with ContourList, precisely with increments I and J
        /// </summary>
        /// <param name="iContour"></param> Contour to correct
        /// <param name="newStartPoint"></param> Need correction if the contour is closed
        private void CorrectInterfer(ref List<ContourLine> iContour, ref int newStartPoint)
        {
            // Searches the list for the first crossing pair of segments, ordered by the first
            // segment, and cuts out the loop between them. The first segment ends at the crossing,
            // the blocks strictly between are removed, and the second segment then starts at the
            // crossing. After each cut the scan restarts from the beginning, so it ends only when
            // no pair crosses.
            bool intersects = false;
            SortedList<string, double> intersectionPoint = new SortedList<string, double>();
            // When the start was moved to a long line's midpoint, the closed result is rotated to
            // begin at its block 1 before the search.
            if (IsContourClosed(iContour) && newStartPoint != 0)
            {
                iContour = ChangeContourStartPoint(iContour, 1, false);
            }
            for (int compLine1Index = 1; compLine1Index < iContour.Count - 1; compLine1Index++)
            {
                for (int compLine2Index = compLine1Index + 1; compLine2Index < iContour.Count; compLine2Index++)
                {
                    intersects = false;
                    // Segments are passed as (start block, end block) pairs. Neighbouring segments
                    // share block compLine1Index, and CalcIntersect rejects a hit at the first
                    // segment's end, so a shared vertex is not a crossing.
                    intersectionPoint = CalcIntersect(iContour[compLine1Index - 1], iContour[compLine1Index],
                        iContour[compLine2Index - 1], iContour[compLine2Index], ref intersects);
                    if (intersects == true)
                    {
                        if (iContour[compLine2Index].CurrentContour["G"] != 1) //arc
                        {
                            iContour[compLine2Index].CurrentContour[FirstInc] = iContour[compLine2Index].CurrentContour[FirstInc] -
                                (intersectionPoint[FirstAxis] - iContour[compLine2Index - 1].CurrentContour[FirstAxis]);
                            iContour[compLine2Index].CurrentContour[SecondInc] = iContour[compLine2Index].CurrentContour[SecondInc] -
                                (intersectionPoint[SecondAxis] - iContour[compLine2Index - 1].CurrentContour[SecondAxis]);
                        }
                        iContour[compLine1Index].CurrentContour[FirstAxis] = intersectionPoint[FirstAxis];
                        iContour[compLine1Index].CurrentContour[SecondAxis] = intersectionPoint[SecondAxis];
                        // Removes blocks compLine1Index + 1 through compLine2Index - 1; for
                        // neighbouring segments the count is 0 and only coordinates change.
                        iContour.RemoveRange(compLine1Index + 1, compLine2Index - (compLine1Index + 1));
                        // Set to 0 so the loop increment restarts the scan at 1 on the shortened
                        // list.
                        compLine1Index = 0;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// estimates the intersection point and decides if the element intersects with another one
        /// </summary>
        /// <param name="firstStart"></param> coordinates in the first segments start
        /// <param name="firstEnd"></param>   coordinates in the first segments end
        /// <param name="secondStart"></param>  coordinates in the second segments start
        /// <param name="secondEnd"></param>  coordinates in the second segments end
        /// <param name="intersects"></param>  true if the elements intersect with each other
        /// <returns></returns>
        public SortedList<string, double> CalcIntersect(ContourLine firstStart, ContourLine firstEnd,
            ContourLine secondStart, ContourLine secondEnd, ref bool intersects)
        {
            // Dispatches on whether each segment's end block is a G1 to a line–line, line–arc,
            // arc–line or arc–arc test, each giving at most one candidate that lies on both
            // segments. Arcs take their center from the start point plus the end block's
            // increments. The candidate is returned in point even when intersects stays false.
            SortedList<string, double> point = new SortedList<string, double>();
            intersects = false;
            IntersectionsDecoder intersectionFinder = new IntersectionsDecoder(FirstAxis, SecondAxis, "SimpleContour");
            bool isFirstLine = (firstEnd.CurrentContour["G"] == 1);
            bool isSecondLine = (secondEnd.CurrentContour["G"] == 1);
            double x = 0, y = 0;

            if (isFirstLine && isSecondLine)
            {
                List<MyVector> points = new List<MyVector>();
                List<ContourLine> contour = new List<ContourLine>();
                contour.Add(firstStart);
                contour.Add(firstEnd);
                contour.Add(secondStart);
                contour.Add(secondEnd);
                double firstAngle = 0, secondAngle = 0;
                int lineType = 0;
                // Reuses CalcAngle on the four blocks to get the direction from block 0 to 1 and
                // from block 2 to 3; lineType is not used afterwards.
                CalcAngle(contour, 1, 3, ref lineType, ref firstAngle, ref secondAngle);
                points = intersectionFinder.GetLineLineIntersection(secondStart.CurrentContour[FirstAxis], secondStart.CurrentContour[SecondAxis],
                    secondAngle, firstStart.CurrentContour[FirstAxis], firstStart.CurrentContour[SecondAxis], firstAngle);
                // Only points[2] is taken as the candidate, and it must fall inside both segments'
                // bounding boxes.
                if (IntersectIsOnLine(firstStart, firstEnd, points[2].x, points[2].y) && IntersectIsOnLine(secondStart, secondEnd, points[2].x, points[2].y))
                {
                    point.Add(FirstAxis, points[2].x);
                    point.Add(SecondAxis, points[2].y);
                }
            }
            else if (isFirstLine && !isSecondLine)
            {
                double ox = secondStart.CurrentContour[FirstAxis] + secondEnd.CurrentContour[FirstInc];
                double oy = secondStart.CurrentContour[SecondAxis] + secondEnd.CurrentContour[SecondInc];
                double R = Math.Sqrt(secondEnd.CurrentContour[FirstInc] * secondEnd.CurrentContour[FirstInc] +
                    secondEnd.CurrentContour[SecondInc] * secondEnd.CurrentContour[SecondInc]);       
                // Tried with -1 and then with 1 as the direction argument; the second try runs
                // only when the first candidate does not lie on both segments.
                intersectionFinder.CalcIntersections(firstStart.CurrentContour[FirstAxis], firstStart.CurrentContour[SecondAxis], firstEnd.CurrentContour[FirstAxis], firstEnd.CurrentContour[SecondAxis],
                     ox, oy, R, -1, ref x, ref y, 361);
                if (IntersectIsOnLine(firstStart, firstEnd, x, y) && IntersectIsOnArc(secondStart, secondEnd, x, y))
                {
                    point.Add(FirstAxis, x);
                    point.Add(SecondAxis, y);
                }
                else//try another arc direction, because it's sure that segment have either G02 or G03
                {
                    intersectionFinder.CalcIntersections(firstStart.CurrentContour[FirstAxis], firstStart.CurrentContour[SecondAxis], firstEnd.CurrentContour[FirstAxis], firstEnd.CurrentContour[SecondAxis],
                     ox, oy, R, 1, ref x, ref y, 361);
                    if (IntersectIsOnLine(firstStart, firstEnd, x, y) && IntersectIsOnArc(secondStart, secondEnd, x, y))
                    {
                        point.Add(FirstAxis, x);
                        point.Add(SecondAxis, y);
                    }
                }
            }
            else if (!isFirstLine && isSecondLine)  //same approach as above
            {
                // Unlike the line–arc case, both direction arguments are always tried. If both
                // candidates are valid, GetNearerPointOnArc keeps the one met first when
                // travelling the arc from its start.
                double ox = firstStart.CurrentContour[FirstAxis] + firstEnd.CurrentContour[FirstInc];
                double oy = firstStart.CurrentContour[SecondAxis] + firstEnd.CurrentContour[SecondInc];
                double R = Math.Sqrt(firstEnd.CurrentContour[FirstInc] * firstEnd.CurrentContour[FirstInc] +
                    firstEnd.CurrentContour[SecondInc] * firstEnd.CurrentContour[SecondInc]);
                intersectionFinder.CalcIntersections(secondStart.CurrentContour[FirstAxis], secondStart.CurrentContour[SecondAxis], secondEnd.CurrentContour[FirstAxis], secondEnd.CurrentContour[SecondAxis],
                     ox, oy, R, -1, ref x, ref y, 361);
                if (IntersectIsOnLine(secondStart, secondEnd, x, y) && IntersectIsOnArc(firstStart, firstEnd, x, y))
                {
                    point.Add(FirstAxis, x);
                    point.Add(SecondAxis, y);
                }
                intersectionFinder.CalcIntersections(secondStart.CurrentContour[FirstAxis], secondStart.CurrentContour[SecondAxis], secondEnd.CurrentContour[FirstAxis], secondEnd.CurrentContour[SecondAxis],
                     ox, oy, R, 1, ref x, ref y, 361);
                if (IntersectIsOnLine(secondStart, secondEnd, x, y) && IntersectIsOnArc(firstStart, firstEnd, x, y))
                {
                    if (point.ContainsKey(FirstAxis))
                    {
                        if (GetNearerPointOnArc(firstStart, firstEnd, point[FirstAxis], point[SecondAxis], x, y) == false)
                        {
                            point[FirstAxis] = x;
                            point[SecondAxis] = y;
                        }
                    }
                    else
                    {
                        point.Add(FirstAxis, x);
                        point.Add(SecondAxis, y);
                    }
                }
            }
            else //both not lines
            {
                double x0 = firstStart.CurrentContour[FirstAxis] + firstEnd.CurrentContour[FirstInc];
                double y0 = firstStart.CurrentContour[SecondAxis] + firstEnd.CurrentContour[SecondInc];
                double R0 = Math.Sqrt(firstEnd.CurrentContour[FirstInc] * firstEnd.CurrentContour[FirstInc] +
                    firstEnd.CurrentContour[SecondInc] * firstEnd.CurrentContour[SecondInc]);

                double x1 = secondStart.CurrentContour[FirstAxis] + secondEnd.CurrentContour[FirstInc];
                double y1 = secondStart.CurrentContour[SecondAxis] + secondEnd.CurrentContour[SecondInc];
                double R1 = Math.Sqrt(secondEnd.CurrentContour[FirstInc] * secondEnd.CurrentContour[FirstInc] +
                    secondEnd.CurrentContour[SecondInc] * secondEnd.CurrentContour[SecondInc]);

                // Initialized to EPSILON so the candidates hold a defined value before
                // GetCircleCircleIntersections fills them. They are accepted only with
                // intersectionCount above 0 and both arc tests passed.
                double intersectionCount = 0;
                double x30 = EPSILON;
                double y30 = EPSILON;
                double x31 = EPSILON;
                double y31 = EPSILON;
                string intersectWarning = "";
                bool isIntersectionOnFirst = false;
                intersectionFinder.GetCircleCircleIntersections(0, 0, x0, y0, R0,
                    x1, y1, R1, ref intersectionCount, ref x30, ref y30, ref x31, ref y31, ref intersectWarning);
                if (intersectionCount > 0 && IntersectIsOnArc(firstStart, firstEnd, x30, y30) && IntersectIsOnArc(secondStart, secondEnd, x30, y30))
                {
                    isIntersectionOnFirst = true;
                }
                if (intersectionCount > 0 && IntersectIsOnArc(firstStart, firstEnd, x31, y31) && IntersectIsOnArc(secondStart, secondEnd, x31, y31))
                {
                    // If both circle intersections lie on both arcs, the one reached first along
                    // the first arc wins.
                    if (isIntersectionOnFirst)
                    {
                        if (GetNearerPointOnArc(firstStart, firstEnd, x30, y30, x31, y31))
                        {
                            point.Add(FirstAxis, x30);
                            point.Add(SecondAxis, y30);
                        }
                        else
                        {
                            point.Add(FirstAxis, x31);
                            point.Add(SecondAxis, y31);
                        }
                    }
                    else
                    {
                        point.Add(FirstAxis, x31);
                        point.Add(SecondAxis, y31);
                    }
                }
                else if (isIntersectionOnFirst)
                {
                    point.Add(FirstAxis, x30);
                    point.Add(SecondAxis, y30);
                }
            }
            if (point.ContainsKey(FirstAxis))
            {
                // Exact comparison: when the first segment starts where the second ends, as at the
                // seam of a closed contour, no crossing is reported.
                if (firstStart.CurrentContour[FirstAxis] != secondEnd.CurrentContour[FirstAxis] ||
                    firstStart.CurrentContour[SecondAxis] != secondEnd.CurrentContour[SecondAxis]) //at nc-beginning and nc-end
                {
                    // A candidate within 0.0001 of the first segment's end point on both axes is
                    // the shared vertex of neighbouring segments and does not count.
                    if (!(Math.Abs(firstEnd.CurrentContour[FirstAxis] - point[FirstAxis]) < 0.0001 &&
                        Math.Abs(firstEnd.CurrentContour[SecondAxis] - point[SecondAxis]) < 0.0001))
                    {
                        intersects = true;
                    }
                }
            }
            return point;
        }
        /// <summary>
        /// tests, if the segment is cheated, when it intersects in nc-beginning or nc-end
        /// beginning - segments start is the same as segments end
        /// </summary>
        /// <param name="start"></param> segment's startingpoint
        /// <param name="end"></param>  segment's endpoint
        /// <param name="xIntersect"></param> x coordinate of the intersection point
        /// <param name="yIntersect"></param>  y coordinate of the intersection point
        /// <returns></returns>
        private bool IntersectIsOnLine(ContourLine start, ContourLine end, double xIntersect, double yIntersect)
        {
            // Tests only whether the point lies in the axis-aligned box spanned by the two end
            // points, inclusive and without tolerance. It is applied to candidates already
            // computed on the segment's line, so the box stands for the parameter range of the
            // segment.
            bool isOnLine = false;
            if (start.CurrentContour[FirstAxis] <= xIntersect && end.CurrentContour[FirstAxis] >= xIntersect)
            {
                if (start.CurrentContour[SecondAxis] <= yIntersect && end.CurrentContour[SecondAxis] >= yIntersect)
                {
                    isOnLine = true;
                }
                else if (start.CurrentContour[SecondAxis] >= yIntersect && end.CurrentContour[SecondAxis] <= yIntersect) //decreasing on the second axis
                {
                    isOnLine = true;
                }
            }
            else if (start.CurrentContour[FirstAxis] >= xIntersect && end.CurrentContour[FirstAxis] <= xIntersect)
            {
                if (start.CurrentContour[SecondAxis] <= yIntersect && end.CurrentContour[SecondAxis] >= yIntersect)
                {
                    isOnLine = true;
                }
                else if (start.CurrentContour[SecondAxis] >= yIntersect && end.CurrentContour[SecondAxis] <= yIntersect) //decreasing on the second axis
                {
                    isOnLine = true;
                }
            }
            return isOnLine;
        }
        /// <summary>
        /// tests, if the segment is cheated, when it intersects in nc-beginning or nc-end
        /// beginning - segments start is the same as segments end
        /// </summary>
        /// <param name="start"></param> segment's start
        /// <param name="end"></param>  segment's end
        /// <param name="xIntersect"></param> x coordinate of the intersection point
        /// <param name="yIntersect"></param>  y coordinate of the intersection point
        /// <returns></returns>
        private bool IntersectIsOnArc(ContourLine start, ContourLine end, double xIntersect, double yIntersect)
        {
            // All angles around the center are taken relative to the start and wrapped into [0,
            // 2π). A G2 arc covers relative angles above the end's, any other arc those below.
            // Example: counter-clockwise from 0 to 90° gives a1 = π/2, and a point at 45° has ai =
            // π/4, on the arc. Clockwise from 0 to -90° gives a1 = 3π/2, and a point at -45° has
            // ai = 7π/4, on the arc. The comparisons are strict, so the arc's end point itself
            // fails.
            bool isOnArc = false;
            double ox = start.CurrentContour[FirstAxis] + end.CurrentContour[FirstInc];
            double oy = start.CurrentContour[SecondAxis] + end.CurrentContour[SecondInc];
            double a0 = Math.Atan2(start.CurrentContour[SecondAxis] - oy, start.CurrentContour[FirstAxis] - ox);
            double a1 = Math.Atan2(end.CurrentContour[SecondAxis] - oy, end.CurrentContour[FirstAxis] - ox);

            double ai = Math.Atan2(yIntersect - oy, xIntersect - ox);
            bool isArcCW = (end.CurrentContour["G"] == 2);
            //transform the segment such that it starts from angle 0
            ai = ai - a0;
            if (ai < 0)
            {
                ai += 2 * Math.PI;
            }
            a1 = a1 - a0;
            if (a1 < 0)
            {
                a1 += 2 * Math.PI;
            }
            if ((isArcCW && ai > a1) || (!isArcCW && ai < a1)) //see if the intersection is inside the arc segment
            {
                isOnArc = true;
            }
            return isOnArc;
        }
        /// <summary>
        /// to test if intersection is overlapping the arc segment
        /// beginning - segments start is the same as segments end
        /// </summary>
        /// <param name="start"></param> segment start, center is needed to move the coordinates
        /// <param name="end"></param>  segment end
        /// <param name="x1"></param>  x-coordinate of the first solution
        /// <param name="y1"></param>  y-coordinate of the first solution
        /// <param name="x2"></param>  x-coordinate of the second solution
        /// <param name="y2"></param>  y-coordinate of the second solution
        /// <returns></returns>
        private bool GetNearerPointOnArc(ContourLine start, ContourLine end, double x1, double y1, double x2, double y2)
        {
            // Uses the same wrapping as IntersectIsOnArc: along a G2 arc larger relative angles
            // come first, along any other arc smaller ones. Returns true when (x1, y1) is reached
            // first or both are equally far; e.g. counter-clockwise with relative angles 30° and
            // 60°, the first point is nearer.
            bool firstIsNearer = true;
            //shift reference point to the center
            double ox = start.CurrentContour[FirstAxis] + end.CurrentContour[FirstInc];
            double oy = start.CurrentContour[SecondAxis] + end.CurrentContour[SecondInc];
            double a1 = Math.Atan2(y1 - oy, x1 - ox);
            double a2 = Math.Atan2(y2 - oy, x2 - ox);
            double a0 = Math.Atan2(start.CurrentContour[SecondAxis] - oy, start.CurrentContour[FirstAxis] - ox);
            bool CW = end.CurrentContour["G"] == 2;

            //transform the segment such that it starts from angle 0, transform angles to interval [0...2pi]
            a1 = a1 - a0;
            if (a1 < 0)
            {
                a1 += 2 * Math.PI;
            }
            a2 = a2 - a0;
            if (a2 < 0)
            {
                a2 += 2 * Math.PI;
            }
            if (CW && a2 > a1)
            {
                firstIsNearer = false;
            }
            else if (!CW && a2 < a1)
            {
                firstIsNearer = false;
            }
            return firstIsNearer;
        }
        ///additional method to cut duplicates
        /// compare element i with element i+precisionIterator
        /// e.g. if precisionIterator == 1 element 2 is compared with element 3,
        /// if precisionsIterator == 4 element 2 is compared with element 6
        ///if ncCodeList(i)(X) && ncCodeList(i+precisionIterator)(X)==Rounded
        ///and           ncCodeList(i)(Y) && ncCodeList(i+precisionIterator)(Y)==Rounded
        ///then remove element ncCodeList(i+precisionIterator)
        ///until the end of list reached
        private void DropSameCoordinates(ref List<ContourLine> ncCodeList)
        {
            // Compares each block only with the next one, after rounding both axes with
            // Reader.Rounder and precisionIterator as its second argument. On a match the next
            // block is removed and i steps back, so the same block is compared with its new
            // neighbour. Lists with fewer than two blocks stay unchanged.
            if (ncCodeList.Count < 2)
            {
                return;
            }
            int precisionIterator = 4;
            for (int i = 0; i < ncCodeList.Count - 1; i++)
            {
                if (Reader.Rounder(ncCodeList[i].CurrentContour[FirstAxis], precisionIterator) == Reader.Rounder(ncCodeList[i + 1].CurrentContour[FirstAxis], precisionIterator) &&
                Reader.Rounder(ncCodeList[i].CurrentContour[SecondAxis], precisionIterator) == Reader.Rounder(ncCodeList[i + 1].CurrentContour[SecondAxis], precisionIterator))
                {
                    ncCodeList.RemoveAt(i + 1);
                    i--;
                }

            }
        }




        /// <summary>
        /// Tolerance equals mm of contour size to defines double and single closed contour
        /// </summary>
        public static double Tolerance = 1e-4;

        /// <summary>
        /// Builds the offset path of a t_blk sequence corner by corner. For every pair of
        /// consecutive elements it pushes the offset end of the first and, at outer corners, a
        /// connecting arc, sharp point or chamfer to the offset start of the second. The state
        /// lives in fields set by Calculate, which must run first. Push is the only place that
        /// appends to OutBuf, and it also holds back points flagged by the interference test until
        /// RoundIntersect resolves them.
        /// </summary>
        public struct CSimpleContour
        {
            /// <summary>
            /// Signed offset distance; positive places the path on the left of travel, negative on
            /// the right.
            /// </summary>
            private double Rad;
            /// <summary>
            /// When set, outer corners get an arc around the corner point instead of a sharp point
            /// or chamfer.
            /// </summary>
            private bool Round;
            /// <summary>
            /// Holds the caller's own array, so pushes are visible to the caller directly; only the
            /// first OutLen cells are written by this run.
            /// </summary>
            private t_blk[] OutBuf; public t_blk[] outBuf { get => OutBuf; private set => OutBuf = value; }
            private int OutLen;
            /// <summary>
            /// Capacity given by the caller; Push refuses to append once OutLen reaches it.
            /// </summary>
            private int OutMaxLen;
            private bool IFCheck;
            /// <summary>
            /// True while a point rejected by the interference test waits in SkipP; the next Push
            /// resolves it.
            /// </summary>
            private bool IFFound;
            /// <summary>
            /// Start direction of the input element being processed, set in CalcContour and
            /// compared in isInterfer.
            /// </summary>
            private t_xy StartDir;
            private t_xy SkipP;

            public int Calculate(t_blk[] Buf, int BufLen, double iRad, bool iRound, int Check, t_blk[] oOut, int iOutMaxLen)
            {
                // Fewer than two elements gives 0 without writing anything, as does a buffer whose
                // points all lie within EPSILON of the first.
                if (BufLen < 2) return 0;
                Rad = iRad;
                Round = iRound;
                OutBuf = oOut;
                OutMaxLen = iOutMaxLen;
                OutLen = 0;
                IFCheck = ((Check & 2) != 0);
                IFFound = false;

                t_blk b1, b2, b3;
                b1 = Buf[0];
                b2 = Buf[1];
                int k = 1;
                for (; k < BufLen; k++)
                {
                    b2 = Buf[k];
                    // Skips repeats of the first point, so b2 becomes the first point more than
                    // EPSILON away.
                    if (EPSILON < (b1.P - b2.P).len()) break;
                }
                if (BufLen <= k) return 0;

                t_xy p1 = b1.P;
                // First output point: the start point moved by Rad along the left normal of the
                // first element's start direction. Example: start (0, 0), direction (1, 0), Rad 2
                // gives p0 = (0, 2).
                t_xy p0 = p1 + GetStartDir(p1, b2).rot90() * Rad;
                if (!Push(new t_blk(p0), false)) return -1;
                // Each further distinct point closes one corner: the offset around b2, between b1
                // to b2 and b2 to b3, is pushed, then the window slides on. Points within EPSILON
                // of b2 are passed over, which is how the padded tail is ignored. A full buffer
                // ends the run with -1.
                for (k++; k < BufLen; k++)
                {
                    b3 = Buf[k];
                    if (EPSILON < (b2.P - b3.P).len())
                    {
                        if (!CalcContour(ref b1.P, ref b2, ref b3)) return -1;
                        b1 = b2;
                        b2 = b3;
                    }
                }

                // A virtual point one unit beyond the end, along the last element's end direction,
                // turns the last corner into a straight continuation, so CalcContour pushes the
                // plain offset end of the last element.
                p0 = b2.P + GetEndDir(b1.P, b2);
                b3 = new t_blk(p0);
                if (!CalcContour(ref b1.P, ref b2, ref b3)) return -1;

                // Optional passes chosen by the Check bits. The result is the number of blocks in
                // OutBuf, or -1 when a Push found the buffer full, or -2 or -3 from
                // VerifyEndPoints.
                if ((Check & 4) != 0) CorrectInterfer();
                if ((Check & 1) != 0)
                {
                    int Ret = VerifyEndPoints(Buf, BufLen);
                    if (Ret != 0) return Ret;
                }

                return OutLen;
            }

            /// <summary>
            /// Around the first output point it draws a circle through the first input point, as a
            /// 350° counter-clockwise arc from +5° to -5° relative to the direction to that input
            /// point, leaving a 10° gap around the point itself. An input segment crossing that arc
            /// comes within that distance of the offset start, and -2 is returned. The same test at
            /// the last output point returns -3.
            /// </summary>
            private int VerifyEndPoints(t_blk[] Buf, int BufLen)
            {
                t_xy p1 = OutBuf[0].P, p2 = Buf[0].P;
                t_xy p01 = p1 + (p2 - p1).rot(5.0);
                t_xy p00 = p1 + (p2 - p1).rot(-5.0);
                t_blk b0 = new t_blk(p00, 350.0);
                for (int k = 1; k < BufLen; k++)
                {
                    if (isIntersect(p01, b0, Buf[k - 1].P, Buf[k], out p2)) return -2;
                    p00 = b0.P;
                }

                p1 = OutBuf[OutLen - 1].P; p2 = Buf[BufLen - 1].P;
                p01 = p1 + (p2 - p1).rot(5.0);
                p00 = p1 + (p2 - p1).rot(-5.0);
                b0 = new t_blk(p00, 350.0);
                for (int k = 1; k < BufLen; k++)
                {
                    if (isIntersect(p01, b0, Buf[k - 1].P, Buf[k], out p2)) return -3;
                    p00 = b0.P;
                }
                return 0;
            }

            /// <summary>
            /// For each output segment i it scans the later segments from the end backwards, so the
            /// farthest crossing segment is found first and the largest loop is cut. Segment i then
            /// ends at the crossing p3, segment j starts there, and the segments between are
            /// removed. Sweeps of trimmed arcs are recomputed around their centers.
            /// </summary>
            private void CorrectInterfer()
            {
                for (int i = 1; i < OutLen; i++)
                {
                    t_xy p1 = OutBuf[i - 1].P;
                    int ii = i;
                    for (int j = OutLen - 1, jj = j; i < j; j--, jj = j)
                    {
                        t_xy p2 = OutBuf[j - 1].P;
                        int j1 = j;
                        t_xy p3 = new t_xy();
                        if (isIntersect(p1, OutBuf[ii], p2, OutBuf[jj], out p3))
                        {
                            // Neighbouring segments always meet at their shared point; that hit,
                            // with p3 equal to the start of segment j, is not a crossing.
                            if (i + 1 >= j && !(EPSILON < (p2 - p3).len())) continue;

                            int l;
                            if (OutBuf[ii].Arc != 0.0)
                            {
                                // The center is computed from the untrimmed arc, before its end
                                // point is overwritten below.
                                t_xy pc = GetCircCent(p1, OutBuf[ii]);
                                t_xy d0 = p1 - pc;
                                double arc = d0.getrot(p3 - pc);
                                // getrot gives [-180, 180], so the result is shifted by ±360 to
                                // the value nearest the old sweep; e.g. old sweep 300 and getrot
                                // -60 give -60 + 359 = 299 < 300, so the sweep becomes 300.
                                arc += (arc + 359.0 < OutBuf[ii].Arc ? 360 : OutBuf[ii].Arc < arc - 359.0 ? -360 : 0);
                                OutBuf[ii].Arc = arc;
                            }
                            OutBuf[ii].P = p3;

                            if (OutBuf[jj].Arc != 0.0)
                            {
                                t_xy pc = GetCircCent(p2, OutBuf[jj]);
                                t_xy d0 = p3 - pc;
                                double arc = d0.getrot(OutBuf[jj].P - pc);
                                arc += (arc + 359.0 < OutBuf[jj].Arc ? 360 : OutBuf[jj].Arc < arc - 359.0 ? -360 : 0);
                                OutBuf[jj].Arc = arc;
                            }

                            // The l blocks between the two crossing blocks are removed by shifting
                            // the rest of the buffer left, so none of them stays after the new end.
                            // j is moved back so jj keeps pointing at the trimmed second block.
                            l = j - (i + 1);
                            OutLen -= l; //カット
                            j -= l; jj = j;
                            for (int k = i + 1; k + l < OutMaxLen; k++) OutBuf[k] = OutBuf[k + l]; //シフト
                        }
                    }
                }
            }

            /// <summary>
            /// Handles the corner at b1.P between the element from p to b1 and the element from
            /// b1.P to b2, dispatching on which of the two are straight. Each variant pushes the
            /// end of the offset first element and whatever joins it to the offset second element,
            /// but never the second element's own end, which the next corner pushes.
            /// </summary>
            private bool CalcContour(ref t_xy p, ref t_blk b1, ref t_blk b2)
            {
                StartDir = GetStartDir(p, b1);
                bool Ret;
                if (b1.Arc == 0.0)
                {
                    if (b2.Arc == 0.0) Ret = CalcContourLL(ref p, ref b1.P, ref b2.P);
                    else Ret = CalcContourLC(ref p, ref b1.P, ref b2);
                }
                else
                {
                    if (b2.Arc == 0.0) Ret = CalcContourCL(ref p, ref b1, ref b2.P);
                    else Ret = CalcContourCC(ref p, ref b1, ref b2);
                }
                return Ret;
            }

            private bool CalcContourLL(ref t_xy p, ref t_xy p1, ref t_xy p2)
            {
                t_xy dir1 = (p1 - p).norm();
                t_xy dir2 = (p2 - p1).norm();
                // Signed turning angle. After the sign flip for a negative Rad, a positive value
                // means the corner turns toward the offset side (inner corner) and a negative one
                // away from it (outer corner).
                double Arc = dir1.getrot(dir2);
                double Arcbk = Arc;
                if (Rad < 0.0) Arc = -Arc;
                if (System.Math.Abs(Arc) < 0.0001) Arc = 0;
                // A near-reversal counts as a 180° outer corner, so it takes the outer branches
                // below.
                if (179.9999 < System.Math.Abs(Arc)) Arc = -180; // danger
                // Offset end point of the first line.
                t_xy pNew = p1 + dir1.rot90() * Rad;
                bool Ret = true;
                if (Arc == 0.0)
                {
                    Ret = Push(new t_blk(pNew), IFCheck);
                }
                else if (0.0 < Arc)//内側
                {
                    // Pulling back by tan(Arc/2)·|Rad| reaches the crossing of both offset lines.
                    // Example: dir1 (1, 0), a 90° left turn at (0, 0), Rad 1: pNew = (0, 1) - (1,
                    // 0) = (-1, 1), where y = 1 meets x = -1.
                    pNew -= dir1 * (System.Math.Tan(Arc / 2 / RAD2DEG) * System.Math.Abs(Rad));
                    Ret = Push(new t_blk(pNew), IFCheck);
                }
                else if (Round)//外側表示用
                {
                    // After the first line's offset end comes an arc of the unflipped turn angle
                    // around the corner point, ending at the offset start of the second line.
                    t_blk bNew = new t_blk(p1 + dir2.rot90() * Rad, Arcbk);
                    Ret = Push(new t_blk(pNew), IFCheck);
                    Ret &= Push(bNew, false);
                }
                else if (-90.0 <= Arc)//外側
                {
                    // Arc is negative here, so the point moves forward to the sharp crossing of
                    // both offset lines; a 90° outer corner moves it by exactly |Rad|.
                    pNew -= dir1 * (System.Math.Tan(Arc / 2 / RAD2DEG) * System.Math.Abs(Rad));
                    Ret = Push(new t_blk(pNew), IFCheck);
                }
                else//外側
                {
                    // Past 90° the sharp point would run far out, since tan(Arc/2) grows without
                    // bound toward 180°, so the corner is cut by a chamfer between both offset
                    // lines, each extended by |Rad| past the corner.
                    Ret = Push(new t_blk(pNew + dir1 * System.Math.Abs(Rad)), IFCheck);
                    t_xy p12 = p1 + dir2.rot90() * Rad - dir2 * System.Math.Abs(Rad);
                    Ret &= Push(new t_blk(p12), false);

                }
                return Ret;
            }

            /// <summary>
            /// The offset arc keeps the input arc's center pc. Its radius is the arc radius plus
            /// Rad for a clockwise arc or minus Rad for a counter-clockwise one, which puts a
            /// positive Rad on the left in both cases.
            /// </summary>
            private bool CalcContourLC(ref t_xy p, ref t_xy p1, ref t_blk b2)
            {
                t_xy dir1 = (p1 - p).norm();
                t_xy dir2 = GetStartDir(p1, b2);
                double Arc = dir1.getrot(dir2);
                double Arcbk = Arc;
                if (Rad < 0.0) Arc = -Arc;
                if (System.Math.Abs(Arc) < 0.0001) Arc = 0;
                if (179.9999 < System.Math.Abs(Arc)) Arc = -180; // danger
                t_xy pc = GetCircCent(p1, b2);// danger
                double rad = (p1 - pc).len();// danger
                rad += (b2.Arc < 0 ? Rad : -Rad);
                t_xy dirOut = dir1.rot90();
                t_xy pNew = p1 + dirOut * Rad;
                bool Ret = true;
                if (0.0 < Arc)//内側
                {
                    // Distance of the offset line from the center along the line's left normal;
                    // cth is the squared half-chord of that line inside the offset circle.
                    double dirProd = dirOut * (p - pc) + Rad;
                    double cth = rad * rad - dirProd * dirProd;
                    // When the offset line misses the offset circle, the circle's point in the
                    // normal's direction is pushed instead, without an interference check.
                    if (cth < 0)
                    {
                        t_xy pOut = pc + dirOut * (0.0 < rad * b2.Arc ? rad : -rad);
                        return Push(new t_blk(pOut), false);
                    }
                    // Picks the root on the approach side from the signs of sweep and offset, then
                    // steps back along the line from the foot of the perpendicular.
                    double s = (b2.Arc * Rad < 0.0 ? 1 : -1) * System.Math.Sqrt(cth);
                    pNew = pc + dirOut * dirProd - dir1 * s;
                    Ret = Push(new t_blk(pNew), IFCheck);
                }
                else// (Arc<=0.0)//外側
                {
                    // Offset start of the arc, from its start tangent.
                    t_xy p12 = p1 + dir2.rot90() * Rad;
                    if (Round)
                    {
                        t_blk bNew = new t_blk(p12, Arcbk);
                        Ret = Push(new t_blk(pNew), IFCheck);
                        Ret &= Push(bNew, false);
                    }
                    else if (-90.0 <= Arc)//外側
                    {
                        // Sharp point on the extension of the first offset line, then a straight
                        // join to the arc's offset start.
                        pNew -= dir1 * (System.Math.Tan(Arc / 2 / RAD2DEG) * System.Math.Abs(Rad));
                        Ret = Push(new t_blk(pNew), IFCheck);
                        Ret &= Push(new t_blk(p12), false);
                    }
                    else//外側
                    {
                        // A three-point chamfer: the first offset line extended by |Rad|, a point
                        // |Rad| back along the arc's start tangent, then the arc's offset start.
                        Ret = Push(new t_blk(pNew + dir1 * System.Math.Abs(Rad)), IFCheck);
                        Ret &= Push(new t_blk(p12 - dir2 * System.Math.Abs(Rad)), false);
                        Ret &= Push(new t_blk(p12), false);
                    }
                }
                return Ret;
            }

            /// <summary>
            /// The pushed arc starts at the last output point, or the held point, and ends where
            /// the offset circle meets the offset line, or at the arc's offset end; its sweep is
            /// recomputed for that new end.
            /// </summary>
            private bool CalcContourCL(ref t_xy p, ref t_blk b1, ref t_xy p2)
            {
                t_xy dir1 = GetEndDir(p, b1);
                t_xy dir2 = (p2 - b1.P).norm();
                double Arc = dir1.getrot(dir2);
                double Arcbk = Arc;
                if (Rad < 0.0) Arc = -Arc;
                if (System.Math.Abs(Arc) < 0.0001) Arc = 0;
                if (179.9999 < System.Math.Abs(Arc)) Arc = -180; // danger
                t_xy pc = GetCircCent(p, b1);// danger
                double rad = (p - pc).len();// danger
                rad += (b1.Arc < 0 ? Rad : -Rad);
                // Start of the offset arc element; it is SkipP while a point is held back.
                t_xy pOut = GetLastP();
                bool Ret = true;
                if (0.0 < Arc)//内側
                {
                    // Left normal of the second line; dirProd is the distance of its offset line
                    // from the arc center, and cth the squared half-chord.
                    t_xy dirOut = dir2.rot90();
                    double dirProd = dirOut * (p2 - pc) + Rad;//正ならρがヘッド側
                    double cth = rad * rad - dirProd * dirProd;
                    // No crossing: the foot of the perpendicular from the center onto the offset
                    // line is pushed as a straight element.
                    if (cth < 0)
                    {
                        t_xy pOut2 = pc + dirOut * dirProd;
                        return Push(new t_blk(pOut2), false);
                    }
                    double s = (b1.Arc * Rad < 0.0 ? 1 : -1) * System.Math.Sqrt(cth);
                    t_xy pc2 = pc + dirOut * dirProd + dir2 * s;
                    double Arc2 = (pOut - pc).getrot(pc2 - pc);
                    // Keeps the sweep within 359° of the input arc's sweep, as in CorrectInterfer,
                    // so the offset arc turns the same way as the input arc.
                    Arc2 += (Arc2 + 359.0 < b1.Arc ? 360 : b1.Arc < Arc2 - 359.0 ? -360 : 0);
                    Ret = Push(new t_blk(pc2, Arc2), IFCheck);
                }
                else //外側
                {
                    t_xy dirOut = dir1.rot90();
                    // Offset end point of the arc, from its end tangent at b1.P.
                    t_xy p12Start = b1.P + dirOut * Rad;

                    double ArcBeg = (pOut - pc).getrot(p12Start - pc);
                    ArcBeg += (ArcBeg + 359.0 < b1.Arc ? 360 : b1.Arc < ArcBeg - 359.0 ? -360 : 0);

                    if (Arc != 0.0)
                    {
                        t_xy p12End = b1.P + dir2.rot90() * Rad;
                        if (Round)
                        {
                            t_blk bNew = new t_blk(p12End, Arcbk);
                            Ret = Push(new t_blk(p12Start, ArcBeg), IFCheck);
                            Ret &= Push(bNew, false);
                        }
                        else if (-90.0 <= Arc)//外側
                        {
                            Ret = Push(new t_blk(p12Start, ArcBeg), IFCheck);
                            // After the arc comes the point on its end tangent's extension, moved
                            // by tan(Arc/2)·|Rad| as in CalcContourLL.
                            p12Start -= dir1 * (System.Math.Tan(Arc / 2 / RAD2DEG) * System.Math.Abs(Rad));
                            Ret &= Push(new t_blk(p12Start), false);
                        }
                        else//外側
                        {
                            t_blk bNew = new t_blk(p12Start + dir1 * System.Math.Abs(Rad));
                            Ret = Push(new t_blk(p12Start, ArcBeg), IFCheck);
                            Ret &= Push(bNew, false);
                            t_xy p12 = b1.P + dir2.rot90() * Rad - dir2 * System.Math.Abs(Rad);
                            Ret &= Push(new t_blk(p12), false);
                        }
                    }
                    else
                    {
                        // Tangential transition: only the offset arc is pushed, and the line
                        // starts at its end.
                        Ret = Push(new t_blk(p12Start, ArcBeg), IFCheck);
                    }
                }
                return Ret;
            }

            /// <summary>
            /// Both offset circles keep their input arc's center, with radii changed by ±Rad as in
            /// CalcContourLC. An inner corner ends the first offset arc at the intersection of the
            /// two offset circles; an outer one ends it at its offset end and adds a join like the
            /// other variants.
            /// </summary>
            private bool CalcContourCC(ref t_xy p, ref t_blk b1, ref t_blk b2)
            {
                t_xy dir1 = GetEndDir(p, b1);
                t_xy dir2 = GetStartDir(b1.P, b2);
                double Arc = dir1.getrot(dir2);
                double Arcbk = Arc;
                if (Rad < 0.0) Arc = -Arc;
                if (System.Math.Abs(Arc) < 0.0001) Arc = 0;
                if (179.9999 < System.Math.Abs(Arc)) Arc = -180; // danger
                t_xy pc = GetCircCent(p, b1);// danger
                double rad = (p - pc).len();// danger
                rad += (b1.Arc < 0 ? Rad : -Rad);
                t_xy pc2 = GetCircCent(b1.P, b2);
                double rad2 = (b1.P - pc2).len();
                rad2 += (b2.Arc < 0 ? Rad : -Rad);
                t_xy pOut = GetLastP();
                bool Ret = true;
                if (0.0 < Arc) // internal
                {
                    t_xy dirCenter2 = (pc2 - pc).norm();
                    // t0 is the distance from pc along the center line to the chord through both
                    // intersections, and s is the squared half-chord. With r0 = 5, rad = 4 and
                    // rad2 = 3: t0 = (25 + 16 - 9) / 10 = 3.2 and s = 16 - 10.24 = 5.76, a
                    // half-chord of 2.4.
                    double r0 = (pc2 - pc).len(), t0 = (r0 * r0 + rad * rad - rad2 * rad2) / (2 * r0);
                    double s = rad * rad - t0 * t0;
                    // The offset circles do not meet: of the two points of the second circle on
                    // the center line, the one closer to the last output point is pushed as a
                    // straight element.
                    if (s < -EPSILON)
                    {
                        t_xy pOut2 = pc2 + dirCenter2 * rad2, pOut3 = pc2 - dirCenter2 * rad2;
                        double d2 = (pOut2 - pOut).len(), d3 = (pOut3 - pOut).len();
                        return Push(new t_blk(d2 < d3 ? pOut2 : pOut3), false);
                    }
                    t_xy dirCrossCenters2 = dirCenter2.rot90();
                    // Takes the intersection on the same side of the center line as the corner
                    // point b1.P; a slightly negative s is clamped to 0.
                    double dir = (dirCrossCenters2 * (b1.P - pc) < 0.0 ? -1 : 1) * System.Math.Sqrt(System.Math.Max(s, 0.0));
                    t_xy pc3 = pc + dirCenter2 * t0 + dirCrossCenters2 * dir;

                    double Arc2 = (pOut - pc).getrot(pc3 - pc);
                    Arc2 = Arc2 + (Arc2 + 359.0 < b1.Arc ? 360 : b1.Arc < Arc2 - 359.0 ? -360 : 0);

                    Ret = Push(new t_blk(pc3, Arc2), IFCheck);
                }
                else //外側
                {
                    t_xy dirOut = dir1.rot90();
                    t_xy p12Start = b1.P + dirOut * Rad;
                    double ArcBeg = (pOut - pc).getrot(p12Start - pc);
                    ArcBeg += (ArcBeg + 359.0 < b1.Arc ? 360 : b1.Arc < ArcBeg - 359.0 ? -360 : 0);
                    Ret = Push(new t_blk(p12Start, ArcBeg), false);
                    if (Arc != 0.0)
                    {
                        t_xy p12End = b1.P + dir2.rot90() * Rad;
                        if (Round)
                        {
                            Ret = Push(new t_blk(p12Start, ArcBeg), IFCheck);
                            Ret &= Push(new t_blk(p12End, Arcbk), false);
                        }
                        else if (-90.0 <= Arc)//外側
                        {
                            t_xy p12 = p12Start - dir1 * (System.Math.Tan(Arc / 2 / RAD2DEG) * System.Math.Abs(Rad));
                            Ret = Push(new t_blk(p12Start, ArcBeg), IFCheck);
                            Ret &= Push(new t_blk(p12), false);
                            Ret &= Push(new t_blk(p12End), false);
                        }
                        else//外側
                        {
                            // A four-point chamfer for corners sharper than 90°: the offset arc,
                            // both offset ends extended by |Rad| along their tangents, then the
                            // second arc's offset start.
                            Ret = Push(new t_blk(p12Start, ArcBeg), IFCheck);
                            Ret &= Push(new t_blk(p12Start + dir1 * System.Math.Abs(Rad)), false);
                            Ret &= Push(new t_blk(p12End - dir2 * System.Math.Abs(Rad)), false);
                            Ret &= Push(new t_blk(p12End), false);
                        }
                    }
                    else
                    {
                        Ret = Push(new t_blk(p12Start, ArcBeg), IFCheck);
                    }
                }
                return Ret;
            }

            /// <summary>
            /// Intersects element b1, starting at p1, with element b2, starting at p2, and returns
            /// true with one crossing in oPt. Segment ends count with EPSILON of slack, and when
            /// two crossings qualify the choice depends on the case, as noted below.
            /// </summary>
            private bool isIntersect(t_xy p1, t_blk b1, t_xy p2, t_blk b2, out t_xy oPt)
            {
                oPt = new t_xy();
                if (b1.Arc == 0.0)
                {
                    if (b2.Arc == 0.0)
                    {
                        t_xy a = (b1.P - p1);
                        t_xy b = (b2.P - p2);
                        double c = a.cross(b);
                        if (System.Math.Abs(c) < EPSILON) return false;
                        t_xy d = (p1 - p2);
                        // Solves p1 + a·t = p2 + b·s with 2D cross products, and both parameters
                        // must lie in [0, 1] within EPSILON. Example: (0, 0) to (2, 0) and (1, -1)
                        // to (1, 1) give c = 4, t = 0.5 and s = 0.5, so the point is (1, 0).
                        double t = b.cross(d) / c, s = a.cross(d) / c;
                        if (t < 0.0 - EPSILON || 1.0 + EPSILON < t || s < 0.0 - EPSILON || 1.0 + EPSILON < s) return false;
                        oPt = p1 + a * t;
                    }
                    else
                    {
                        t_xy pc2 = GetCircCent(p2, b2);
                        double rho2 = (p2 - pc2).len();
                        double rho1 = (b1.P - p1).len();
                        t_xy dirLine1 = (b1.P - p1).norm();
                        t_xy dirLine1Orth = dirLine1.rot90();
                        // Signed distance of the line from the circle center; a distance beyond
                        // the radius, or a zero-length line, means no crossing. p31 and p30 are
                        // the two crossings, and d31 and d30 their positions along the line from
                        // p1.
                        double dirProd = dirLine1Orth * (p1 - pc2);
                        if (rho1 == 0.0 || rho2 < Math.Abs(dirProd) - EPSILON) return false;
                        double s = Math.Sqrt(System.Math.Max(rho2 * rho2 - dirProd * dirProd, 0.0));
                        bool f1 = false, f2 = false;
                        t_xy p31 = pc2 + dirLine1Orth * dirProd + dirLine1 * s;
                        double d31 = (p31 - p1) * dirLine1;
                        t_xy p30 = pc2 + dirLine1Orth * dirProd - dirLine1 * s;
                        double d30 = (p30 - p1) * dirLine1;
                        if (-EPSILON < d31 && d31 < rho1 + EPSILON)
                        {
                            double Arc0 = (p2 - pc2).getrot(p31 - pc2);
                            // The angle from the arc's start to the candidate is shifted by 360°
                            // into the arc's own turning direction before it is compared with the
                            // sweep; e.g. sweep -90 and getrot +45 give -315, which lies outside.
                            if (Arc0 * b2.Arc < 0.0) Arc0 += (b2.Arc < 0.0 ? -360 : 360);
                            f1 = (Math.Abs(Arc0) < Math.Abs(b2.Arc) + EPSILON);
                        }
                        if (-EPSILON < d30 && d30 < rho1 + EPSILON)
                        {
                            double Arc0 = (p2 - pc2).getrot(p30 - pc2);// danger
                            if (Arc0 * b2.Arc < 0.0) Arc0 += (b2.Arc < 0.0 ? -360 : 360);
                            f2 = (Math.Abs(Arc0) < Math.Abs(b2.Arc) + EPSILON);
                        }
                        if (!f1 && !f2) return false;
                        // If both qualify, the one nearer p1 along the line is returned.
                        oPt = (!f2 || f1 && d31 < d30 ? p31 : p30);
                    }
                }
                else
                {
                    t_xy pc1 = GetCircCent(p1, b1);
                    if (b2.Arc == 0.0)
                    {
                        double rho1 = (p1 - pc1).len();
                        double rho2 = (p2 - b2.P).len();
                        t_xy dirLine2 = (p2 - b2.P).norm();
                        t_xy dirLine2Orth = dirLine2.rot90();
                        double dirProd = dirLine2Orth * (p2 - pc1);
                        if (rho2 == 0.0 || rho1 < Math.Abs(dirProd) - EPSILON) return false;
                        double s = Math.Sqrt(System.Math.Max(rho1 * rho1 - dirProd * dirProd, 0.0));
                        bool f1 = false, f2 = false;
                        t_xy middle31 = pc1 + dirLine2Orth * dirProd + dirLine2 * s;
                        // Positions here are measured from the line's end b2.P backwards, so of
                        // two valid candidates the one nearer that end is returned.
                        double d31 = (middle31 - b2.P) * dirLine2;
                        t_xy middle30 = pc1 + dirLine2Orth * dirProd - dirLine2 * s;
                        double d30 = (middle30 - b2.P) * dirLine2;
                        if (-EPSILON < d31 && d31 < rho2 + EPSILON)
                        {
                            double Arc0 = (p1 - pc1).getrot(middle31 - pc1);// danger
                            if (Arc0 * b1.Arc < 0.0) Arc0 += (b1.Arc < 0.0 ? -360 : 360);
                            f1 = (Math.Abs(Arc0) < Math.Abs(b1.Arc) + EPSILON);
                        }
                        if (-EPSILON < d30 && d30 < rho2 + EPSILON)
                        {
                            double Arc0 = (p1 - pc1).getrot(middle30 - pc1);// danger
                            if (Arc0 * b1.Arc < 0.0) Arc0 += (b1.Arc < 0.0 ? -360 : 360);
                            f2 = (Math.Abs(Arc0) < Math.Abs(b1.Arc) + EPSILON);
                        }
                        if (!f1 && !f2) return false;
                        oPt = (f1 && (!f2 || d31 < d30) ? middle31 : middle30);
                    }
                    else
                    {
                        t_xy pc2 = GetCircCent(p2, b2);
                        double rho1 = (p1 - pc1).len(), rho2 = (p2 - pc2).len();
                        t_xy dirCenter2 = (pc2 - pc1).norm();
                        double rho0 = (pc2 - pc1).len();
                        // Concentric circles, or circles too far apart, give no crossing. middle0
                        // and middle1 are the intersection points on either side of the center
                        // line.
                        if (rho0 == 0.0 || rho1 + rho2 < rho0 - EPSILON) return false;
                        t_xy dirCrossCenters = dirCenter2.rot90();
                        double t = (rho0 * rho0 + rho1 * rho1 - rho2 * rho2) / (2 * rho0);
                        double S = Math.Sqrt(System.Math.Max(rho1 * rho1 - t * t, 0.0));
                        t_xy middle0 = pc1 + dirCenter2 * t + dirCrossCenters * S;
                        t_xy middle1 = pc1 + dirCenter2 * t - dirCrossCenters * S;
                        double Arc00 = (p1 - pc1).getrot(middle0 - pc1);
                        if (Arc00 * b1.Arc < 0.0) Arc00 += (b1.Arc < 0.0 ? -360 : 360);
                        double Arc11 = (p1 - pc1).getrot(middle1 - pc1);
                        if (Arc11 * b1.Arc < 0.0) Arc11 += (b1.Arc < 0.0 ? -360 : 360);

                        bool f0 = false, f1 = false;
                        if (Math.Abs(Arc00) < Math.Abs(b1.Arc) + EPSILON)
                        {
                            double Arc22 = (p2 - pc2).getrot(middle0 - pc2);
                            if (Arc22 * b2.Arc < 0.0) Arc22 += (b2.Arc < 0.0 ? -360 : 360);
                            f0 = (Math.Abs(Arc22) < Math.Abs(b2.Arc) + EPSILON);
                        }
                        if (Math.Abs(Arc11) < Math.Abs(b1.Arc) + EPSILON)
                        {
                            double Arc22 = (p2 - pc2).getrot(middle1 - pc2);
                            if (Arc22 * b2.Arc < 0.0) Arc22 += (b2.Arc < 0.0 ? -360 : 360);
                            f1 = (Math.Abs(Arc22) < Math.Abs(b2.Arc) + EPSILON);
                        }
                        if (!f0 && !f1) return false;
                        // Of two valid crossings, the one reached earlier along the first arc is
                        // returned.
                        oPt = (!f1 || f0 && Math.Abs(Arc00) < Math.Abs(Arc11) ? middle0 : middle1);
                    }
                }
                return true;
            }

            /// <summary>
            /// Resolves a point held back by the interference test. It first lengthens by |Rad|
            /// either the last output element or the pending element b1, which starts at the held
            /// point p1, and then intersects the two. On a crossing, the last output element is
            /// trimmed to it, b1's sweep is recomputed from it, b1 is pushed and true is returned.
            /// Otherwise the last output point is restored and false tells Push to emit the held
            /// point.
            /// </summary>
            private bool RoundIntersect(t_xy p1, t_blk b1)
            {
                if (OutLen < 2) return false;

                int j = OutLen - 1;
                t_xy p00 = OutBuf[OutLen - 2].P, p01 = OutBuf[j].P, p11 = p1 - OutBuf[j].P;
                // Compares how far the held point lies along b1's start direction and along the
                // last element's end direction, both measured from the last output point, to
                // decide which element is lengthened.
                if (p11 * GetStartDir(p1, b1) < p11 * GetEndDir(p00, OutBuf[j]))
                {
                    if (OutBuf[j].Arc != 0.0)
                    {
                        t_xy pc0 = GetCircCent(p00, OutBuf[j]);
                        // |Rad| expressed as an angle on that circle: radius 10 and Rad 1 add 1/10
                        // rad, about 5.73°, with the total sweep capped at ±360.
                        double d = Math.Abs(Rad) / fmax((p00 - pc0).len(), 1e-8) * RAD2DEG;
                        OutBuf[j].Arc = (0.0 <= OutBuf[j].Arc ? fmin(OutBuf[j].Arc + d, 360) : fmax(OutBuf[j].Arc - d, -360));
                        OutBuf[j].P = pc0 + (p00 - pc0).rot(OutBuf[j].Arc);
                    }
                    else
                    {
                        OutBuf[j].P = OutBuf[j].P + (OutBuf[j].P - p00).norm() * Math.Abs(Rad);
                    }
                }
                else if (b1.Arc != 0.0)
                {
                    t_xy pc1 = GetCircCent(p1, b1);
                    double d = Math.Abs(Rad) / fmax((p1 - pc1).len(), 1e-8) * RAD2DEG;
                    b1.Arc = (0.0 <= b1.Arc ? fmin(b1.Arc + d, 360) : fmax(b1.Arc - d, -360));
                    // The start of b1 moves back along its circle: its end point is rotated back
                    // by the lengthened sweep.
                    p1 = pc1 + (b1.P - pc1).rot(-b1.Arc);
                }
                else
                {
                    p1 = p1 + (p1 - b1.P).norm() * Math.Abs(Rad);
                }
                t_xy p2 = new t_xy();
                if (isIntersect(p00, OutBuf[j], p1, b1, out p2))
                {
                    if (OutBuf[j].Arc != 0.0)
                    {
                        t_xy pc0 = GetCircCent(p00, OutBuf[j]);
                        double d0 = (p00 - pc0).getrot(p2 - pc0);
                        d0 += (d0 + 359.0 < OutBuf[j].Arc ? 360 : OutBuf[j].Arc < d0 - 359.0 ? -360 : 0);
                        OutBuf[j].Arc = d0;
                    }
                    OutBuf[j].P = p2;

                    if (b1.Arc != 0.0)
                    {
                        t_xy pc1 = GetCircCent(p1, b1);
                        double a0 = (p2 - pc1).getrot(b1.P - pc1);
                        a0 += (a0 + 359.0 < b1.Arc ? 360 : b1.Arc < a0 - 359.0 ? -360 : 0);
                        b1.Arc = a0;
                    }
                    // Push finds IFFound already cleared by its caller, so b1 is appended
                    // directly.
                    Push(b1);
                    return true;
                }
                OutBuf[j].P = p01;
                return false;
            }

            /// <summary>
            /// True when the new element's start direction points more than 90° away from the
            /// current input element's start direction, a negative dot product of two unit vectors,
            /// i.e. the offset path would run backwards there.
            /// </summary>
            private bool isInterfer(t_xy p, t_blk b)
            {
                return (StartDir * GetStartDir(p, b)) < -EPSILON;
            }

            /// <summary>
            /// The only place that appends to OutBuf. It returns false only when the buffer is
            /// full, and that false travels up through CalcContour to make Calculate return -1.
            /// </summary>
            private bool Push(t_blk b, bool ifchk = false)
            {
                // A backwards element is not stored: its end point is kept in SkipP, and success
                // is reported so the callers carry on.
                if (ifchk && isInterfer(GetLastP(), b))
                {
                    IFFound = true; SkipP = b.P; return true;
                }
                // The next element first tries to meet the held point's path through
                // RoundIntersect. If they do not cross, the held point is emitted as a straight
                // element and b follows normally.
                if (IFFound)
                {
                    IFFound = false;
                    if (RoundIntersect(SkipP, b))
                    {
                        return true;
                    }
                    else
                    {
                        Push(new t_blk(SkipP));
                    }
                }
                if (OutLen != 0)
                {
                    // A point within EPSILON of the last stored one is dropped but still counts as
                    // success.
                    double len = (OutBuf[OutLen - 1].P - b.P).len();
                    if (len < EPSILON)
                    {
                        return true; //前と同一点なら除外
                    }
                }
                if (OutMaxLen <= OutLen) return false; //最大長超過で異常終了
                OutBuf[OutLen++] = b;
                return true;
            }

            /// <summary>
            /// Start of the next element: the held point while one is pending, otherwise the last
            /// stored point. Calculate pushes a first point before any caller needs this, so OutLen
            /// is at least 1 here.
            /// </summary>
            private t_xy GetLastP()
            {
                return IFFound ? SkipP : OutBuf[OutLen - 1].P;
            }

            /// <summary>
            /// For an arc, the chord turned back by half the sweep is the start tangent. Example:
            /// counter-clockwise quarter from (1, 0) to (0, 1): the chord (-1, 1) lies at 135°, and
            /// turning it by -45° gives 90°, i.e. (0, 1).
            /// </summary>
            public static t_xy GetStartDir(t_xy p, t_blk b)
            {
                if (b.Arc == 0.0)
                {
                    t_xy dir1 = b.P - p;
                    return dir1.norm();
                }
                else
                {
                    t_xy dir1 = b.P - p;
                    dir1 = dir1.rot(-b.Arc / 2);
                    return dir1.norm();
                }
            }

            /// <summary>
            /// Turning the chord forward by half the sweep gives the end tangent; for the same
            /// quarter arc, 135° + 45° = 180°, i.e. (-1, 0) at (0, 1).
            /// </summary>
            public static t_xy GetEndDir(t_xy p, t_blk b)
            {
                if (b.Arc == 0.0)
                {
                    t_xy dir1 = b.P - p;
                    return dir1.norm();
                }
                else
                {
                    t_xy dir1 = b.P - p;
                    dir1 = dir1.rot(b.Arc / 2);
                    return dir1.norm();
                }
            }

            /// <summary>
            /// The center lies on the chord's perpendicular bisector, |chord|/2 · cot(sweep/2) from
            /// the midpoint, left of the chord for a positive sweep under 180°. Example: (1, 0) to
            /// (0, 1) with sweep 90: midpoint (0.5, 0.5) plus (-1, -1)·0.5 gives (0, 0). When
            /// sin(sweep/2) is within EPSILON of 0, as for a line, the midpoint itself is returned.
            /// </summary>
            public static t_xy GetCircCent(t_xy p, t_blk b)
            {
                double d = b.Arc / RAD2DEG / 2;
                t_xy p1 = (p + b.P) / 2;
                double sd = System.Math.Sin(d);
                if (EPSILON < System.Math.Abs(sd)) p1 += (b.P - p).rot90() * (System.Math.Cos(d) / sd / 2);
                return p1;
            }
        }
    }//end of public class SimpleContour
}
