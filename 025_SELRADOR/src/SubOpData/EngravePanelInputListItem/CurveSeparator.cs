/*
 * Turns one contour's graph points into a list of machine coordinates, each a sorted map from the
 * two axis names to a value, and can also draw every segment as a line on the engraving DXF layer.
 * DrawGraphList walks the points in order and decodes each type code into a base kind plus end and
 * sub-end flags with GetPointType. Straight points are emitted directly, while Bezier control
 * points are buffered until a run ends. A finished run goes to BezierCalcCurve, which samples each
 * four-point cubic through CalcBezierBw3Points. Type and control-count problems are appended as
 * lines to the caller's errText.
 */
using static SELRADOR.SubOpData.SubOpDataTypes;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using WelvoNia;
using MiriRel;
using SELRADOR.SubOpData.ContourPanelInputlistItem;

namespace SELRADOR.SubOpData.EngravePanelInputListItem
{

	internal class CurveSeparator
	{
		/// <summary>
		/// Key for the X value of every emitted coordinate; if it equals SecondAxis, SortedList.Add
		/// throws on the duplicate key.
		/// </summary>
		private string FirstAxis;
		private string SecondAxis;
		/// <summary>
		/// Every DXF line drawn by this class goes to this layer.
		/// </summary>
		private string contLayerName = EDXFLayerTypes.lorleTo_Engrave.ToString();

		public CurveSeparator(string iFirstAxis, string iSecondAxis)
		{
			FirstAxis = iFirstAxis;
			SecondAxis = iSecondAxis;
		}

		/// <summary>
		/// Returns one map per emitted point, in drawing order. isLastContour only marks which DXF
		/// line is the final one, and drawDXF gates every use of dxfControl. iGraphList must be
		/// non-empty because element 0 is read before the loop.
		/// </summary>
		public List<SortedList<string, double>> DrawGraphList(List<GraphPointTypes> iGraphList, bool isLastContour, bool drawDXF, FDXFcontrol dxfControl, ref string errText)
		{
			string varSecondAxis = SecondAxis;
			List<SortedList<string, double>> oneCharContoursList = new List<SortedList<string, double>>();
			PointF last = new PointF();
			// next holds the list's first point for the whole call and is the target of every
			// closing segment, while last tracks the previously emitted point.
			PointF next = iGraphList[0].Point;
			last = next;
			List<GraphPointTypes> bezierPoints = new List<GraphPointTypes>();
			int bezierType = (int)GraphPointTypes.enumPointtype.Bezier;
			int endBezierType = (int)GraphPointTypes.enumPointtype.EndBezierPointOffset + (int)GraphPointTypes.enumPointtype.Bezier;
			int subEndBezierType = (int)GraphPointTypes.enumPointtype.SubEndPointOffset + (int)GraphPointTypes.enumPointtype.Bezier;
			for (int i = 0; i < iGraphList.Count; i++)
			{
				bool startPoint = false;
				bool endPoint = false;
				bool subEndPoint = false;
                PointF next2 = iGraphList[i].Point;
                int ptType = GetPointType(iGraphList[i].Type, ref startPoint, ref endPoint, ref subEndPoint, ref errText);

				// The opening start point is emitted as it is, and it becomes the first control
				// point if a Bezier follows.
				if ((i == 0) & startPoint)
				{
					last = next;
					if (NextIsBezier(iGraphList, i, ref errText)) bezierPoints.Add(iGraphList[i]);
					AddOneContourList(oneCharContoursList, FirstAxis, next.X, varSecondAxis, next.Y);
				}
				else
				{
					// A flagged point whose base kind is neither Line nor Bezier, or an
					// end-flagged Line, matches neither inner branch and falls through to the code
					// below.
					if (subEndPoint | endPoint)
					{
						// The edge to this point and the closing line back to the contour's first
						// point are drawn here, each point emitted once, without the line branch below.
						if (subEndPoint && ptType == (int)GraphPointTypes.enumPointtype.Line)
						{
							bool contLast = (subEndPoint & isLastContour);
							if (drawDXF == true) dxfControl.AddDxfLine(contLast, last.X, last.Y, next2.X, next2.Y, contLayerName);
							if (drawDXF == true) dxfControl.AddDxfLine(contLast, next.X, next.Y, next2.X, next2.Y, contLayerName);
							AddOneContourList(oneCharContoursList, FirstAxis, next2.X, varSecondAxis, next2.Y);
							AddOneContourList(oneCharContoursList, FirstAxis, next.X, varSecondAxis, next.Y);
							if (NextIsBezier(iGraphList, i, ref errText)) bezierPoints.Add(iGraphList[i]);
							last = next2;
							continue;
						}
						else if (ptType == (int)GraphPointTypes.enumPointtype.Bezier)					// Bezier
						{
							// The closing Bezier point completes the buffered run, so the curve is
							// flushed before the closing line back to the first point.
							bool contLast = (endPoint & isLastContour);

							bezierPoints.Add(iGraphList[i]);
							// Passing null makes BezierCalcCurve skip drawing, but it still
							// returns the samples.
							oneCharContoursList.AddRange(BezierCalcCurve(bezierPoints, contLast, varSecondAxis, drawDXF ? dxfControl : null, ref errText));
							bezierPoints.Clear();

							if (drawDXF == true) dxfControl.AddDxfLine(contLast, next2.X, next2.Y, next.X, next.Y, contLayerName);
							AddOneContourList(oneCharContoursList, FirstAxis, next2.X, varSecondAxis, next2.Y);
							AddOneContourList(oneCharContoursList, FirstAxis, next.X, varSecondAxis, next.Y);
							last = next2;
							continue;
						}
					}
					// Points are buffered while Bezier codes keep coming. The run is flushed as
					// soon as the next point's raw type code is none of the three Bezier codes, so
					// a Line after four control points produces one curve.
					if ((ptType == bezierType) | (ptType == endBezierType) | (ptType == subEndBezierType))
					{
						bezierPoints.Add(iGraphList[i]);
                        if (i < iGraphList.Count - 1 && ((iGraphList[i + 1].Type != bezierType) && (iGraphList[i + 1].Type != endBezierType) && (iGraphList[i + 1].Type != subEndBezierType)))
						{
							oneCharContoursList.AddRange(BezierCalcCurve(bezierPoints, false, varSecondAxis, drawDXF ? dxfControl : null, ref errText));
							bezierPoints.Clear();
						}
                        // A run that reaches the end of the list is flushed with endPoint as its
                        // draw-last flag.
                        if (i == iGraphList.Count - 1 && bezierPoints.Count > 0)
                        {
                            oneCharContoursList.AddRange(BezierCalcCurve(bezierPoints, endPoint, varSecondAxis, drawDXF ? dxfControl : null, ref errText));
                            bezierPoints.Clear();                            
                        }
					}
					else
					{
						// For a plain line, draw from the previous point and emit this one. When a
						// Bezier follows, this point also seeds the next curve as its first
						// control point.
						bool contLast = (endPoint & isLastContour);
						if (drawDXF == true) dxfControl.AddDxfLine(contLast, last.X, last.Y, next2.X, next2.Y, contLayerName);
                        AddOneContourList(oneCharContoursList, FirstAxis, next2.X, varSecondAxis, next2.Y);
                        if (NextIsBezier(iGraphList, i, ref errText)) bezierPoints.Add(iGraphList[i]);
					}

                    // The match is by coordinates, not by index, so any point lying where the
                    // list's last point lies triggers the closing segment to the first point.
                    if (next2 == iGraphList.Last<GraphPointTypes>().Point)
                    {
                        bool contLast = (endPoint & isLastContour);
                        if (drawDXF == true) dxfControl.AddDxfLine(contLast, next2.X, next2.Y, next.X, next.Y, contLayerName);
                        AddOneContourList(oneCharContoursList, FirstAxis, next2.X, varSecondAxis, next2.Y);
                        AddOneContourList(oneCharContoursList, FirstAxis, next.X, varSecondAxis, next.Y);
                    }
					last = next2;
				}
			}
            new MachinePostProc.NCCodeRader();
			return oneCharContoursList;
		}

        /// <summary>
        /// The Y key comes from the SecondAxis field rather than the varSecondAxis argument;
        /// DrawGraphList passes a copy of that field, so both agree.
        /// </summary>
        private void AddOneContourList(List<SortedList<string, double>> oneCharContoursList, string firstAxis, float x, string varSecondAxis, float y)
        {
            SortedList<string, double> oneCoordinate = new SortedList<string, double>();
            oneCoordinate.Add(firstAxis, x);
            oneCoordinate.Add(SecondAxis, y);
            oneCharContoursList.Add(oneCoordinate);
        }
		
		/// <summary>
		/// True only when a following element exists and its decoded base kind is Bezier, whatever
		/// end flag it carries. The check against Last keeps i + 1 inside the list.
		/// </summary>
		private bool NextIsBezier(List<GraphPointTypes> iGraphList, int i, ref string errText)
		{
			bool isBezier = false;
			if (iGraphList[i] != iGraphList.Last<GraphPointTypes>())
			{
				bool sPoint1 = false;
				bool ePoint1 = false;
				bool sePoint1 = false;
				int GraphPointTypes1 = (int)GetPointType(iGraphList[i + 1].Type, ref sPoint1, ref ePoint1, ref sePoint1, ref errText);
				if (GraphPointTypes1 == (int)GraphPointTypes.enumPointtype.Bezier) isBezier = true;
			}

			return isBezier;
		}

		/// <summary>
		/// Strips at most one offset, testing EndBezierPointOffset first, and sets the matching
		/// flag. Flags are only ever set to true, so callers start them false.
		/// </summary>
		private int GetPointType(int type, ref bool startPoint, ref bool endPoint, ref bool subEndPoint, ref string errText)
		{
			if (type >= (int)GraphPointTypes.enumPointtype.EndBezierPointOffset)
			{
				type -= (int)GraphPointTypes.enumPointtype.EndBezierPointOffset;
				endPoint = true;
			}
			else if (type >= (int)GraphPointTypes.enumPointtype.SubEndPointOffset)
			{
				type -= (int)GraphPointTypes.enumPointtype.SubEndPointOffset;
				subEndPoint = true;
			}

			if (type == (int)GraphPointTypes.enumPointtype.StartPoint) startPoint = true;
			else if ((type != (int)GraphPointTypes.enumPointtype.Line) && (type != (int)GraphPointTypes.enumPointtype.Bezier))
			{
				// An unknown kind adds an error line, but its value is still returned, and callers
				// then treat it as neither Line nor Bezier.
				if (errText != "") errText += "\r\n";
				errText  += "Unknown PointType";
			}
			return type;
		}

		private List<SortedList<string, double>> BezierCalcCurve(List<GraphPointTypes> bezierPoints, bool drawLast, string iVarSecondAxis, FDXFcontrol dxfControl, ref string errText)
		{
			List<SortedList<string, double>> oneCharContoursList = new List<SortedList<string, double>>();
			// A run must hold 3n+1 points, such as 4, 7 or 10, with consecutive cubics sharing an
			// end control point. Any other count records the error and returns an empty list.
			if (bezierPoints.Count % 3 != 1)
			{
				if (errText != "") errText += "\r\n";
				errText  += "Nr of bezier error: " + bezierPoints.Count;
			}
			else
			{
				List<MyVector> vectorList = new List<MyVector>();
				// With 7 points this builds segments from indices 0-3 and 3-6, each with 11
				// samples, 22 vectors in all. The shared point appears twice, giving one
				// zero-length step.
				for (int i = 3; i < bezierPoints.Count; i += 3)
				{
					vectorList.AddRange(CalcBezierBw3Points(bezierPoints[i - 3], bezierPoints[i - 2], bezierPoints[i - 1], bezierPoints[i]));
				}
				bool drawLast2 = false;
				
				// Starting at 1 skips the first sample, which equals the run's start point already
				// emitted by the caller. Each step draws from the previous sample to this one and
				// emits this one.
				for (int i = 1; i < vectorList.Count; i++)
				{
					MyVector next = vectorList[i - 1];
					MyVector last = vectorList[i];
					// Becomes true once the current element equals the final vector, and only if
					// drawLast is set, so the flag travels with the last DXF line.
					if (vectorList[i] == vectorList.Last<MyVector>() && drawLast == true) drawLast2 = true;

					if (dxfControl != null) dxfControl.AddDxfLine(drawLast2, next.x, next.y, last.x, last.y, contLayerName);
                    SortedList<string, double> oneCoordinate = new SortedList<string, double>();
                    oneCoordinate.Add(FirstAxis, last.x);
                    oneCoordinate.Add(iVarSecondAxis, last.y);
                    oneCharContoursList.Add(oneCoordinate);
				}
			}

			return oneCharContoursList;
		}

		private List<MyVector> CalcBezierBw3Points(GraphPointTypes graphPointTypes1, GraphPointTypes graphPointTypes2, GraphPointTypes graphPointTypes3, GraphPointTypes graphPointTypes4)
		{
			List<MyVector> bezierPointList = new List<MyVector>();
			// We have the 4 Control Points. Now we need a variable wich ranges from 0 to 1. The points at 0 equals P0 and points at 1 -> P3
            double t = 0;
            double P0x = graphPointTypes1.Point.X;
            double P0y = graphPointTypes1.Point.Y;
            double P1x = graphPointTypes2.Point.X;
            double P1y = graphPointTypes2.Point.Y;
            double P2x = graphPointTypes3.Point.X;
            double P2y = graphPointTypes3.Point.Y;
            double P3x = graphPointTypes4.Point.X;
            double P3y = graphPointTypes4.Point.Y;

            // t runs from 0 to 10 and is divided by 10, giving 11 samples at 0, 0.1 … 1.0 that
            // include both endpoints.
            for (; t <= 10; t++)
            {
                double tdelim = t / 10;
                double tinv = 1 - tdelim;

                // Cubic Bernstein weights: at t = 0.5 they are 0.125, 0.375, 0.375 and 0.125, so
                // P0=(0,0), P1=(0,10), P2=(10,10), P3=(10,0) give the point (5, 7.5).
                double B3x = System.Math.Pow(tinv, 3) * P0x;
                double B2x = 3 * System.Math.Pow(tinv, 2) * System.Math.Pow(tdelim, 1) * P1x;
                double B1x = 3 * System.Math.Pow(tinv, 1) * System.Math.Pow(tdelim, 2) * P2x;
                double B0x = System.Math.Pow(tdelim, 3) * P3x;
                double Formulax = B3x + B2x + B1x + B0x;

                double B3y = System.Math.Pow(tinv, 3) * P0y;
                double B2y = 3 * System.Math.Pow(tinv, 2) * System.Math.Pow(tdelim, 1) * P1y;
                double B1y = 3 * System.Math.Pow(tinv, 1) * System.Math.Pow(tdelim, 2) * P2y;
                double B0y = System.Math.Pow(tdelim, 3) * P3y;
                double Formulay = B3y + B2y + B1y + B0y;

                MyVector bezierPoint = new MyVector(Formulax, Formulay);
                bezierPointList.Add(bezierPoint);
            }
			return bezierPointList;
		}
	}
}
