using static TelmeDor.DxfConverter;
using SELRADOR.InputData;
using SELRADOR.MachinePostProc;
using SELRADOR.SubOpData.ContourPanelInputlistItem;
using SELRADOR.SubOpData.Patterns;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace SELRADOR.SubOpData.DXFPanelInputListItem {
    /// <summary>
    /// Builds CNC motion lines and pattern positions from drawing objects. Points are shifted by
    /// the origin words given to the constructor and, when the marker point is non-zero, also by
    /// that marker. Coordinates are rounded with Reader.Rounder before any subtraction.
    /// </summary>
    internal class CalcGrapObj {
        /// <summary>
        /// First axis of the machine.
        /// </summary>
        private string FirstAxis { get; set; }
        /// <summary>
        /// Second axis of the machine.
        /// </summary>
        private string SecondAxis { get; set; }
        /// <summary>
        /// Index 0 holds the first-axis offset and index 1 the second-axis offset, both parsed as
        /// numbers. Methods with a parameter named OrigoPoint use that parameter, which hides this
        /// field.
        /// </summary>
        private CNCWord[] OrigoPoint;
        private NCCodeRader Reader = new NCCodeRader();

        /// <summary>
        /// Constructor of class.
        /// </summary>
        /// <param name="iFirstAxis">First axis of the machine.</param>
        /// <param name="iSecondAxis">Second axis of the machine.</param>
        public CalcGrapObj(string iFirstAxis, string iSecondAxis, CNCWord[] iOrigo) {
            FirstAxis = iFirstAxis;
            SecondAxis = iSecondAxis;
            // The array is kept by reference and must hold at least two words for the offset
            // methods to succeed.
            OrigoPoint = iOrigo;
        }

        /// <summary>
        /// GetThisDoublePoint
        /// </summary>
        /// <param name="iCenter">Center point.</param>
        /// <param name="iGraphObjPoint">Graph object point</param>
        /// <param name="OrigoPoint">CNC Codeword of the origo point.</param>
        /// <param name="errText">Error text output</param>
        /// <returns>iCenter is center point in the parameters.</returns>
        public void GetThisDoublePoint(ref DoublePoint iCenter, DoublePoint iGraphObjPoint, CNCWord[] OrigoPoint, ref string errText) {
            try {
                double xOffset = 0;
                double yOffset = 0;
                // If either word fails to parse, iCenter is left unchanged and no error text is
                // added.
                if (Reader.ToDoubleFromString(OrigoPoint[0].Value, ref xOffset) && Reader.ToDoubleFromString(OrigoPoint[1].Value, ref yOffset)) {
                    double orgPointX = Reader.Rounder(iGraphObjPoint.X);
                    double orgPointY = Reader.Rounder(iGraphObjPoint.Y);
                    // Example: origin words "10" and "5" with point (50, 30) give (40, 25).
                    iCenter.X = orgPointX - xOffset;
                    iCenter.Y = orgPointY - yOffset;
                }
            } catch (Exception) {
                string sErrorText = "Calculation feature center point error!";
                myMessage.SetMessage("CalcGrapObj", sErrorText, myMessage.TOOLTIPLEVEL.TEST);
                // Messages accumulate, separated by CRLF, so earlier errors are kept.
                if (errText != "") {
                    errText += "\r\n";
                }
                errText += "CalcGrapObj " + sErrorText;
            }
        }

        /// <summary>
        /// Get calculated center point of graph object.
        /// </summary>
        /// <param name="iDoublePoint">Double point center point.</param>
        /// <param name="iGraphObj">Graph object object.</param>
        /// <param name="OrigoPoint">CNC Origo point Codeword.</param>
        /// <param name="errText">Error message out.</param>
        public void GetThisGraphObjCenter(ref DoublePoint iDoublePoint, GraphObject iGraphObj, CNCWord[] OrigoPoint, ref string errText) {
            // This argument order selects the overload that returns a success flag, and the flag
            // is ignored here.
            GetThisDoublePoint(ref iDoublePoint, OrigoPoint, iGraphObj.CenterPoint, ref errText);
        }

        /// <summary>
        /// Get double point from point and offset points of the graph object.
        /// </summary>
        /// <param name="iDoublePoint">Output double point. </param>
        /// <param name="iGraphObjPoint">Point of graph object.</param>
        /// <param name="OrigoPoint">CNC Origo point Codeword.</param>
        /// <param name="errText">Error message out.</param>
        public void GetThisGraphObjPoint(ref DoublePoint iDoublePoint, DoublePoint iGraphObjPoint, CNCWord[] OrigoPoint, ref string errText) {
            GetThisDoublePoint(ref iDoublePoint, OrigoPoint, iGraphObjPoint, ref errText);
        }

        /// <summary>
        /// Get double point from point and offset points of the graph object with marker point offset.
        /// </summary>
        /// <param name="iCenterPoint">(out) Output double point. </param>
        /// <param name="iGraphOrigiCenter">Point of graph object.</param>
        /// <param name="OrigoPoint">CNC Origo point Codeword.</param>
        /// <param name="iMarkerPoint">Marker point.</param>
        /// <param name="errText">Error message out.</param>
        public void GetThisGraphObjPointWithMarker(ref DoublePoint iCenterPoint, DoublePoint iGraphOrigiCenter, CNCWord[] OrigoPoint, DoublePoint iMarkerPoint, ref string errText) {
            // The point and the marker both lose the origin offset, then the marker is subtracted,
            // so the origin cancels out. Example: point (50, 30), origin (10, 5), marker (20, 10)
            // give (40, 25) minus (10, 5), which is (30, 20): the point minus the marker.
            GetThisDoublePoint(ref iCenterPoint, OrigoPoint, iGraphOrigiCenter, ref errText);
            DoublePoint tempPoint = new DoublePoint();
            GetThisDoublePoint(ref tempPoint, OrigoPoint, iMarkerPoint, ref errText);
            // Uses the marker overload, so tempPoint is subtracted from the point already shifted
            // above.
            GetThisDoublePoint(ref iCenterPoint, tempPoint, iCenterPoint, ref errText);
        }

        /// <summary>
        /// Get start point of graph object.
        /// </summary>
        /// <param name="iId">Graph object identifier in the list.</param>
        /// <param name="iDoublePoint">Output double point. </param>
        /// <param name="FullDXFGraphObjList">DXF Graph object list. </param>
        /// <param name="OrigoPoint">CNC Origo point Codeword. </param>
        /// <param name="errText">Error message out.</param>
        public void GetThisGraphObjStart(int iId, ref DoublePoint iDoublePoint, List<GraphObject> FullDXFGraphObjList, CNCWord[] OrigoPoint, ref string errText) {
            // iId indexes the full list directly. An id out of range throws here, before the
            // callee's try block is entered.
            GetThisDoublePoint(ref iDoublePoint, OrigoPoint, FullDXFGraphObjList[iId].StartPoint, ref errText);
        }

        /// <summary>
        /// Get end point of graph object.
        /// </summary>
        /// <param name="iId">Graph object identifier in the list.</param>
        /// <param name="iDoublePoint">Output double point. </param>
        /// <param name="FullDXFGraphObjList">DXF Graph object list. </param>
        /// <param name="OrigoPoint">CNC Origo point Codeword. </param>
        /// <param name="errText">Error message out.</param>
        public void GetThisGraphObjEnd(int iId, ref DoublePoint iDoublePoint, List<GraphObject> FullDXFGraphObjList, CNCWord[] OrigoPoint, ref string errText) {
            GetThisDoublePoint(ref iDoublePoint, OrigoPoint, FullDXFGraphObjList[iId].EndPoint, ref errText);
        }

        /// <summary>
        /// Get radius of the graph object.
        /// </summary>
        /// <param name="iId">Graph object identifier in the list.</param>
        /// <param name="FullDXFGraphObjList">DXF Graph object list. </param>
        /// <returns>Circle or arc radius.</returns>
        public double GetThisGraphObjRadius(int iId, List<GraphObject> FullDXFGraphObjList) {
            return FullDXFGraphObjList[iId].Radius;
        }

        /// <summary>
        /// Get radius list of the graph objects.
        /// </summary>
        /// <param name="iIdList">Graph object identifiers in the list.</param>
        /// <param name="FullDXFGraphObjList">DXF Graph object list. </param>
        /// <returns>Circle or arc radiuses.</returns>
        public List<double> GetThisGraphObjListRadius(List<DXFGraphObjData> iIdList, List<GraphObject> FullDXFGraphObjList) {
            List<double> iList = new List<double>();
            foreach (DXFGraphObjData item in iIdList) {
                // Radii are rounded but not shifted, because a radius does not depend on the
                // origin.
                double value = FullDXFGraphObjList[item.GraObjId].Radius;
                value = Reader.Rounder(value);
                iList.Add(value);
            }
            return iList;
        }

        /// <summary>
        /// Get center point lsit of the circle graph objects.
        /// </summary>
        /// <param name="iIdList">Graph object identifiers in the list.</param>
        /// <param name="FullDXFGraphObjList">DXF Graph object list. </param>
        /// <returns>Circle centers.</returns>
        public List<DoublePoint> GetThisCircleGraphObjListCenters(List<DXFGraphObjData> iIdList, List<GraphObject> FullDXFGraphObjList) {
            List<DoublePoint> iList = new List<DoublePoint>();
            foreach (DXFGraphObjData item in iIdList) {
                // Centres are only rounded here. No origin or marker offset is applied.
                DoublePoint value = FullDXFGraphObjList[item.GraObjId].CenterPoint;
                value.X = Reader.Rounder(value.X);
                value.Y = Reader.Rounder(value.Y);
                iList.Add(value);
            }
            return iList;
        }

        /// <summary>
        /// GetThisDoublePoint
        /// </summary>
        /// <param name="iDoublePoint">Rounded and offseted point.</param>
        /// <param name="OrigoPoint">CNC Codewords of the origo point.</param>
        /// <param name="iOrigiDoublePoint">Original point.</param>
        /// <param name="errText">Error text output</param>
        /// <returns>True or false as Succeed.</returns>
        public bool GetThisDoublePoint(ref DoublePoint iDoublePoint, CNCWord[] OrigoPoint, DoublePoint iOrigiDoublePoint, ref string errText) {
            try {
                double xOffset = 0;
                double yOffset = 0;
                // Returns false without touching iDoublePoint when either origin word fails to
                // parse.
                if (Reader.ToDoubleFromString(OrigoPoint[0].Value, ref xOffset) && Reader.ToDoubleFromString(OrigoPoint[1].Value, ref yOffset)) {
                    double orgPointX = Reader.Rounder(iOrigiDoublePoint.X);
                    double orgPointY = Reader.Rounder(iOrigiDoublePoint.Y);
                    iDoublePoint.X = orgPointX - xOffset;
                    iDoublePoint.Y = orgPointY - yOffset;
                    return true;
                }
                return false;
            } catch (Exception) {
                string sErrorText = "Calculation feature center point error!";
                myMessage.SetMessage("CalcGrapObj", sErrorText, myMessage.TOOLTIPLEVEL.TEST);
                if (errText != "") {
                    errText += "\r\n";
                }
                errText += sErrorText;
                return false;
            }
        }

        /// <summary>
        /// GetThisDoublePoint
        /// </summary>
        /// <param name="iDoublePoint">Rounded and offseted point.</param>
        /// <param name="MArkerPoint">Marker point.</param>
        /// <param name="iOrigiDoublePoint">Original point.</param>
        /// <param name="errText">Error text output</param>
        /// <returns>True or false as Succeed.</returns>
        public bool GetThisDoublePoint(ref DoublePoint iDoublePoint, DoublePoint MArkerPoint, DoublePoint iOrigiDoublePoint, ref string errText) {
            try {
                // Both the marker and the point are rounded before subtraction. This overload
                // returns false only when an exception is caught.
                double xOffset = Reader.Rounder(MArkerPoint.X);
                double yOffset = Reader.Rounder(MArkerPoint.Y);
                {
                    double orgPointX = Reader.Rounder(iOrigiDoublePoint.X);
                    double orgPointY = Reader.Rounder(iOrigiDoublePoint.Y);
                    iDoublePoint.X = orgPointX - xOffset;
                    iDoublePoint.Y = orgPointY - yOffset;
                    return true;
                }
            } catch (Exception) {
                string sErrorText = "Calculation feature center point error!";
                myMessage.SetMessage("CalcGrapObj", sErrorText, myMessage.TOOLTIPLEVEL.TEST);
                if (errText != "") {
                    errText += "\r\n";
                }
                errText += sErrorText;
                return false;
            }
        }

        /// <summary>
        /// Get selected feature of feature combo box.
        /// </summary>
        /// <param name="FeatureCombo">Feature combo box.</param>
        /// <param name="FeatureList">Feature list.</param>
        /// <param name="errText">Error message out.</param>
        /// <returns>Found feature or null.</returns>
        public InputDataFeature GetSelectedFeature(InputDataBase FeatureCombo, FeatureDataList FeatureList, ref string errText) {
            if (FeatureCombo != null) {
                string sAddress = "";
                string sName = "";
                // Only the feature combo entry is handled. Any other input leaves sAddress empty,
                // and the method returns null with no error message.
                if (FeatureCombo.Address == SubOpDataBase.ESubPAddresses.FeatureCombo.ToString()) {
                    // Feature addresses are matched against the combo's NCWord. The selected text
                    // is used only in the error message.
                    sAddress = FeatureCombo.NCWord;
                    if ((FeatureCombo as InputDataComboBox).SelectedIndex > -1) {
                        if ((FeatureCombo as InputDataComboBox).SelectedItem != null) {
                            sName = (FeatureCombo as InputDataComboBox).SelectedItem.Text;
                        }
                    }
                }
                if (sAddress != "") {
                    foreach (InputDataFeature item in FeatureList.List) {
                        if (item.Address == sAddress) {
                            return item;
                        }
                    }
                    string sErrorString = "Feature: '" + sName + "' is not found.";
                    if (errText != "") {
                        errText += "\r\n";
                    }
                    errText += sErrorString;
                }
            }
            return null;
        }

        /// <summary>
        /// Get G-code list of graph object list.
        /// </summary>
        /// <param name="list">Connected graph object list.</param>
        /// <param name="FullDXFGraphObjList">DXF Graph object list.</param>
        /// <param name="iMarkerPoint">Marker point.</param>
        /// <param name="dxfControl">WelvoNia class with methods.</param>
        /// <param name="trueSpline">Is native spline mode.</param>
        /// <param name="errText">Error string.</param>
        /// <param name="isLayerFeed">Is using layer feeds.</param>
        /// <param name="dXFLayerFeeds">Layer list.</param>
        /// <returns>List of G-code.</returns>
        public List<string> GetThisGraphObjListGCode(List<ConnectedGraphItem> list, List<GraphObject> FullDXFGraphObjList, DoublePoint iMarkerPoint, WelvoNia.FDXFcontrol dxfControl, bool trueSpline, ref string errText, bool isLayerFeed, SortedList<string, int> dXFLayerFeeds) {
            // Emits one rapid move to the chain's starting point, then one motion per object in
            // list order. The chain is walked end to end: each object's far end, seen from the
            // current point, becomes the target. Splines add their own lines, and unsupported
            // types add nothing.
            List<string> iList = new List<string>();
            DoublePoint lastPoint = new DoublePoint();
            DoublePoint currPoint = new DoublePoint();
            DoublePoint currOffsetPoint = new DoublePoint();
            // This tolerance decides whether two endpoints count as touching.
            int dxfTolerance = DXFPanelInput.tol;
            TransformGraphObj transOrigo = new TransformGraphObj(OrigoPoint);
            for (int i = 0; i < list.Count; i++) {
                ConnectedGraphItem item = list[i];
                // Points come from the object returned by GetRotGrapObj, so the comparisons below
                // use the same coordinates as currPoint.
                GraphObject grapObj = transOrigo.GetRotGrapObj(FullDXFGraphObjList[item.Id]);
                string sentence = "";
                bool error = false;
                if (i == 0) {
                    // If the first object's end point does not meet the second object, the chain
                    // starts from the first object's end point instead. Example: line A runs
                    // (0,0)-(10,0) and line B runs (0,0)-(0,5). Leaving A at (10,0) would not
                    // reach B, so the rapid goes to (10,0) and A is cut back to (0,0).
                    CheckFirstPointEndpoints(list, FullDXFGraphObjList, dxfTolerance, ref error);
                    if (error == false) {
                        currPoint = transOrigo.GetRotGrapObj(FullDXFGraphObjList[item.Id]).StartPoint;
                    } else {
                        currPoint = transOrigo.GetRotGrapObj(FullDXFGraphObjList[item.Id]).EndPoint;
                    }
                    OffsetGraphObjPoint(ref currOffsetPoint, currPoint, OrigoPoint, iMarkerPoint, ref errText);
                    // This is the rapid positioning to the start; nothing has been cut yet.
                    iList.Add(GenerateRapidSentence(currOffsetPoint));
                }
                // Moves currPoint to the object's other end, which becomes the motion target. If
                // currPoint touches neither end, it stays where it is.
                GetNextPoint(grapObj, ref currPoint, ref lastPoint, dxfTolerance, ref error);
                OffsetGraphObjPoint(ref currOffsetPoint, currPoint, OrigoPoint, iMarkerPoint, ref errText);
                switch (grapObj.Type) {
                    case DxfItemType.Line:
                        // A layer feed is appended only to line, arc, circle and polyline motions.
                        // Spline lines never get an F word.
                        sentence += GenerateLinINTSentence(currOffsetPoint) + GenerateLayerFeedCode(isLayerFeed, grapObj.Layer, dXFLayerFeeds);
                        break;

                    case DxfItemType.Circle:
                        sentence += GenerateCircleSentence(currPoint, currOffsetPoint, grapObj, item.Reverse) + GenerateLayerFeedCode(isLayerFeed, grapObj.Layer, dXFLayerFeeds);
                        break;

                    case DxfItemType.Arc:
                        sentence += GenerateCircleSentence(currPoint, currOffsetPoint, grapObj, item.Reverse) + GenerateLayerFeedCode(isLayerFeed, grapObj.Layer, dXFLayerFeeds);
                        break;

                    case DxfItemType.Lwpline:
                        sentence += GenerateLinINTSentence(currOffsetPoint) + GenerateLayerFeedCode(isLayerFeed, grapObj.Layer, dXFLayerFeeds);
                        break;

                    case DxfItemType.lwpolylinearc:
                        sentence += GenerateCircleSentence(currPoint, currOffsetPoint, grapObj, item.Reverse) + GenerateLayerFeedCode(isLayerFeed, grapObj.Layer, dXFLayerFeeds);
                        break;

                    case DxfItemType.Spline:
                        // Spline code goes straight into iList and leaves sentence empty, so
                        // nothing more is added below.
                        List<string> iSplinelist = GetSplineG1Code(grapObj.SplinePoints, currPoint, currOffsetPoint);
                        iList.AddRange(iSplinelist);
                        break;

                    case DxfItemType.truespline:
                        List<string> iTruespline = GetTrueSplineG1Code(trueSpline, currPoint, grapObj, currOffsetPoint, dxfControl, ref errText);
                        iList.AddRange(iTruespline);
                        break;

                    // The types below produce no motion and are passed over without a message.
                    case DxfItemType.undef:
                        break;

                    case DxfItemType.face3d:
                        break;

                    case DxfItemType.Ellipse:
                        break;

                    case DxfItemType.image:
                        break;

                    case DxfItemType.insert:
                        break;

                    case DxfItemType.Solid:
                        break;

                    case DxfItemType.helix:
                        break;

                    case DxfItemType.Point:
                        break;

                    case DxfItemType.trace:
                        break;

                    case DxfItemType.mesh:
                        break;

                    case DxfItemType.hatch:
                        break;

                    case DxfItemType.unknown:
                        break;
                }

                if (sentence != "") {
                    iList.Add(sentence);
                }
            }

            return iList;
        }

        /// <summary>
        /// Returns " F&lt;feed&gt;" only when layer feeds are on and the layer has an entry.
        /// Otherwise it returns an empty string and the motion line stays as it is. Example: layer
        /// "CUT" mapped to 800 gives " F800".
        /// </summary>
        private string GenerateLayerFeedCode(bool layerFeed, string layer, SortedList<string, int> dXFLayerFeeds) {
            string sentence = "";
            if (layerFeed) {
                if (dXFLayerFeeds.ContainsKey(layer)) {
                    sentence += " F" + dXFLayerFeeds[layer];
                }
            }
            return sentence;
        }

        /// <summary>
        /// Check the first point next graph object has endpoints to the start point of the first graph object.
        /// </summary>
        /// <param name="list">Connected graph object list.</param>
        /// <param name="fullDXFGraphObjList">DXF Graph object list.</param>
        /// <param name="dxfTolerance">Tolerance value.</param>
        /// <param name="err">Error output.</param>
        private void CheckFirstPointEndpoints(List<ConnectedGraphItem> list, List<GraphObject> fullDXFGraphObjList, int dxfTolerance, ref bool err) {
            // With fewer than two objects, err stays false and the chain starts at the first
            // object's start point.
            if (list != null && list.Count > 1) {
                TransformGraphObj transOrigo = new TransformGraphObj(OrigoPoint);
                DoublePoint lastPoint = new DoublePoint();
                DoublePoint currentPoint = transOrigo.GetRotGrapObj(fullDXFGraphObjList[list[0].Id]).StartPoint;
                // Starting from the start point, this step always lands on the first object's end
                // point. Only the second step can set err, and err is never cleared, so callers
                // must pass in false.
                GetNextPoint(transOrigo.GetRotGrapObj(fullDXFGraphObjList[list[0].Id]), ref currentPoint, ref lastPoint, dxfTolerance, ref err);
                GetNextPoint(transOrigo.GetRotGrapObj(fullDXFGraphObjList[list[1].Id]), ref currentPoint, ref lastPoint, dxfTolerance, ref err);
            }
        }

        /// <summary>
        /// Get true spline G1 list.
        /// </summary>
        /// <param name="trueSpline">Is true spline.</param>
        /// <param name="currentPoint">Current point.</param>
        /// <param name="graObj">Graph object.</param>
        /// <param name="currentPointoffsetbyMarker">Offset by marker point.</param>
        /// <param name="dxfControl">Dxf controller.</param>
        /// <param name="errText">Error text (out).</param>
        /// <returns>List of G-code.</returns>
        private List<string> GetTrueSplineG1Code(bool trueSpline, DoublePoint currentPoint, GraphObject graObj, DoublePoint currentPointoffsetbyMarker, WelvoNia.FDXFcontrol dxfControl, ref string errText) {
            List<string> iList = new List<string>();
            if (trueSpline) {
                // Capacity of the buffer handed to the converter. It is passed by ref, so the
                // callee can change it.
                int iPointCount = 1024;
                WelvoNia.DxfSplineConvert.t_xyz[] M = new WelvoNia.DxfSplineConvert.t_xyz[iPointCount];
                // The default applies unless a positive tolerance is configured.
                double SplineTolerance = 0.01;
                if (myParams.SplineTolerance > 0) {
                    SplineTolerance = myParams.SplineTolerance;
                }

                // When the current point equals the first spline point, the point list is reversed
                // in place before conversion.
                if ((Reader.IsTheSameDoubles(currentPoint.X, graObj.SplinePoints[0].PointX) &&
                     Reader.IsTheSameDoubles(currentPoint.Y, graObj.SplinePoints[0].PointY))) {
                    graObj.SplinePoints.Reverse();
                }

                int iN = dxfControl.GetLinesFromSpline(graObj, SplineTolerance, ref iPointCount, ref M);
                // A count of zero or less yields no lines.
                if (iN > 0) {
                    for (int p = 0; p < iN; p++) {
                        DoublePoint orgPoint = new DoublePoint(M[p].x, M[p].y);
                        DoublePoint tempPoint = new DoublePoint();
                        // Converted points are shifted by the same origin and marker offset as
                        // the current point.
                        GetThisDoublePoint(ref tempPoint, new DoublePoint(currentPoint.X - currentPointoffsetbyMarker.X, currentPoint.Y - currentPointoffsetbyMarker.Y), orgPoint, ref errText);
                        // CommaToDot keeps a dot as the decimal separator whatever the culture.
                        string sX = Reader.CommaToDot(Reader.Rounder(tempPoint.X).ToString());
                        string sY = Reader.CommaToDot(Reader.Rounder(tempPoint.Y).ToString());
                        iList.Add("G1 " + FirstAxis + sX + " " + SecondAxis + sY);
                    }
                }
            } else {
                iList = GetSplineG1Code(graObj.SplinePoints, currentPoint, currentPointoffsetbyMarker);
            }
            return iList;
        }

        /// <summary>
        /// Get point of spline, to go.
        /// </summary>
        /// <param name="dxfSplinePoints">Dxf spline points.</param>
        /// <param name="currentPoint">Current polnt.</param>
        /// <param name="currentPointOffset">Current point offset by origin and marker.</param>
        /// <returns>List of G-code.</returns>
        private List<string> GetSplineG1Code(List<SplinePointsItem> dxfSplinePoints, DoublePoint currentPoint, DoublePoint currentPointOffset) {
            // If currentPoint matches neither end, start stays false and the forward order is
            // used. An empty point list throws on the index below.
            bool start = false;
            if (Reader.IsTheSameDoubles(currentPoint.X, dxfSplinePoints[0].PointX) && Reader.IsTheSameDoubles(currentPoint.Y, dxfSplinePoints[0].PointY)) {
                start = true;
            } else if (Reader.IsTheSameDoubles(currentPoint.X, dxfSplinePoints.Last().PointX) && Reader.IsTheSameDoubles(currentPoint.Y, dxfSplinePoints.Last().PointY)) {
                start = false;
            }
            List<string> iList = new List<string>();
            List<PointF> points = new List<PointF>();
            // Points are shifted by the same origin and marker offset as the current point.
            DoublePoint shift = new DoublePoint(Reader.Rounder(currentPoint.X - currentPointOffset.X), Reader.Rounder(currentPoint.Y - currentPointOffset.Y));
            if (start) {
                // Starts at the second-to-last point and walks back to the first. The forward
                // branch skips the first point.
                for (int p = dxfSplinePoints.Count - 2; p >= 0; p--) {
                    float X = Convert.ToSingle(dxfSplinePoints[p].PointX);
                    float Y = Convert.ToSingle(dxfSplinePoints[p].PointY);
                    float Z = Convert.ToSingle(dxfSplinePoints[p].PointZ);
                    float Radius = Convert.ToSingle(dxfSplinePoints[p].Radius);
                    points.Add(new PointF(X, Y));
                    // Points are narrowed to float precision before the shift.
                    iList.Add(GenerateLinINTSentence(new DoublePoint(X - shift.X, Y - shift.Y)));
                }
            } else {
                for (int p = 1; p < dxfSplinePoints.Count; p++) {
                    float X = Convert.ToSingle(dxfSplinePoints[p].PointX);
                    float Y = Convert.ToSingle(dxfSplinePoints[p].PointY);
                    float Z = Convert.ToSingle(dxfSplinePoints[p].PointZ);
                    float Radius = Convert.ToSingle(dxfSplinePoints[p].Radius);
                    points.Add(new PointF(X, Y));
                    iList.Add(GenerateLinINTSentence(new DoublePoint(X - shift.X, Y - shift.Y)));
                }
            }
            if (points.Count > 0) {
                PointF[] aPoints = new PointF[points.Count];
                GraphicsPath Patih = new GraphicsPath();
                Patih.AddCurve(aPoints);
                points = new List<PointF>();
                Patih.Flatten();
                PointF[] pp = Patih.PathPoints;
                Patih.Dispose();
            }
            return iList;
        }

        /// <summary>
        /// Get marker center point.
        /// </summary>
        /// <param name="markerPoint">Marker point (out).</param>
        /// <param name="selectedFea">Selected feature.</param>
        /// <param name="FullDXFGraphObjList">Whole graph object list.</param>
        public void GetMarkerCenterPoint(ref DoublePoint markerPoint, InputDataFeature selectedFea, List<GraphObject> FullDXFGraphObjList) {
            // The marker is used only when it is a circle made of exactly one object. Otherwise
            // markerPoint keeps the caller's value. The centre is the raw drawing centre, with no
            // origin offset.
            if (selectedFea.Marker1Type == InputDataFeature.EGeometryTypes.Circle && selectedFea.Marker1List != null && selectedFea.Marker1List.Count == 1) {
                GraphObject grapObj = FullDXFGraphObjList[selectedFea.Marker1List[0].GraObjId];
                markerPoint = grapObj.CenterPoint;
            }
        }

        /// <summary>
        /// Get next point of the graphObject.
        /// </summary>
        /// <param name="graphObject">Graph object.</param>
        /// <param name="currentPoint">Current point (out).</param>
        /// <param name="latestPoint">Latest point (out).</param>
        /// <param name="dxfTolerance">Tolerance value.</param>
        /// <param name="err">error value.</param>
        private void GetNextPoint(GraphObject graphObject, ref DoublePoint currentPoint, ref DoublePoint latestPoint, int dxfTolerance, ref bool err) {
            // latestPoint receives the point from before the step.
            latestPoint = currentPoint;
            // The start point is tested first, so for an object whose ends coincide the result is
            // its end point.
            if ((Reader.Rounder(currentPoint.X, dxfTolerance) == Reader.Rounder(graphObject.StartPoint.X, dxfTolerance) && Reader.Rounder(currentPoint.Y, dxfTolerance) == Reader.Rounder(graphObject.StartPoint.Y, dxfTolerance))) {
                currentPoint = graphObject.EndPoint;
            } else if ((Reader.Rounder(currentPoint.X, dxfTolerance) == Reader.Rounder(graphObject.EndPoint.X, dxfTolerance) && Reader.Rounder(currentPoint.Y, dxfTolerance) == Reader.Rounder(graphObject.EndPoint.Y, dxfTolerance))) {
                currentPoint = graphObject.StartPoint;
            } else {
                // currentPoint stays unchanged. err is only ever set here, never cleared.
                err = true;
            }
        }

        /// <summary>
        /// Generate rapid gcode sentence.
        /// </summary>
        /// <param name="iPoint">DoubelPoint.</param>
        /// <returns>Sentence string.</returns>
        private string GenerateRapidSentence(DoublePoint iPoint) {
            return GenerateLinearSentenceWihtThisGCode("G0", iPoint);
        }

        /// <summary>
        /// Generate linear interpolation gcode sentence.
        /// </summary>
        /// <param name="iPoint">DoubelPoint.</param>
        /// <returns>Sentence string.</returns>
        private string GenerateLinINTSentence(DoublePoint iPoint) {
            return GenerateLinearSentenceWihtThisGCode("G1", iPoint);
        }

        /// <summary>
        /// Generate linear gcode sentence with the given G-code.
        /// </summary>
        /// <param name="iGcode">G-Code string.</param>
        /// <param name="iPoint">DoubelPoint.</param>
        /// <returns>Sentence string.</returns>
        private string GenerateLinearSentenceWihtThisGCode(string iGcode, DoublePoint iPoint) {
            // Produces the form "<G-code> <FirstAxis><x> <SecondAxis><y>", with dots as decimal
            // separators.
            return iGcode + " " + FirstAxis + Reader.CommaToDot(iPoint.X) + " " + SecondAxis + Reader.CommaToDot(iPoint.Y);
        }

        /// <summary>
        /// Generate Circle interpolation code.
        /// </summary>
        /// <param name="currentPoint">Current point.</param>
        /// <param name="currentPointOffsetbyMarker">Current point offset by marker point.</param>
        /// <param name="graObj">Graph object.</param>
        /// <param name="reverse">Reverse dircetion.</param>
        /// <returns>String of code.</returns>
        private string GenerateCircleSentence(DoublePoint currentPoint, DoublePoint currentPointOffsetbyMarker, GraphObject graObj, bool reverse) {
            DoublePoint start;
            DoublePoint end;
            end = graObj.EndPoint;
            start = graObj.StartPoint;
            CircleData iCirData = new CircleData(FirstAxis, SecondAxis);
            // The direction is computed for travel from the object's start point to its end point.
            bool circDir = iCirData.GetCircDirFromStartEndCenterPoints(start, end, graObj.CenterPoint, graObj.Radius);

            // currentPoint is the motion target. When it equals the start point but not the end
            // point, the object is cut backwards, so the direction is flipped.
            if (!((Reader.Rounder(currentPoint.X) == Reader.Rounder(graObj.EndPoint.X)) && (Reader.Rounder(currentPoint.Y) == Reader.Rounder(graObj.EndPoint.Y)))) {
                if ((Reader.Rounder(currentPoint.X) == Reader.Rounder(graObj.StartPoint.X)) && (Reader.Rounder(currentPoint.Y) == Reader.Rounder(graObj.StartPoint.Y))) {
                    circDir = !circDir;
                }
            }

            // Also true when DeltaAngle is 0. Full circles always emit G2, with I/J taken from the
            // centre minus the start point, or minus the end point when reverse is set. No end
            // point is written and circDir is not used. Example: centre (5, 5) and start (10, 5)
            // give I-5 J0.
            if (graObj.DeltaAngle % 360.0 == 0) {
                double ij_X = (graObj.CenterPoint.X - start.X);
                double ij_Y = (graObj.CenterPoint.Y - start.Y);
                if (reverse) {
                    ij_X = (graObj.CenterPoint.X - end.X);
                    ij_Y = (graObj.CenterPoint.Y - end.Y);
                }
                string ij_X_ = "I";
                string ij_Y_ = "J";
                string sentence = "G2 " + ij_X_ + Reader.CommaToDot(ij_X) + " " + ij_Y_ + Reader.CommaToDot(ij_Y);
                return sentence;
            } else {
                string gCode = "G2";
                if (!circDir) {
                    gCode = "G3";
                }
                string deltaAngleNegitive = "";
                // Arcs of 180 degrees or more get a negative R, and the G2/G3 choice is swapped.
                // Example: DeltaAngle 270 with circDir true gives "G3 R-<radius> ...".
                if (Reader.Rounder(Math.Abs(graObj.DeltaAngle)) >= 180.0) {
                    deltaAngleNegitive = "-";
                    if (gCode == "G3") {
                        gCode = "G2";
                    } else if (gCode == "G2") {
                        gCode = "G3";
                    }
                }
                // Only the end point is shifted by origin and marker. R needs no shift.
                string sentence = gCode + " R" + deltaAngleNegitive + Reader.CommaToDot(graObj.Radius) + " " + FirstAxis + Reader.CommaToDot(currentPointOffsetbyMarker.X) + " " + SecondAxis + Reader.CommaToDot(currentPointOffsetbyMarker.Y);
                return sentence;
            }
        }

        /// <summary>
        /// Get center point from feature object list.
        /// </summary>
        /// <param name="selctedfea">Selected feature.</param>
        /// <param name="fullDXFGraphObjList">Whole graph object list.</param>
        /// <param name="errText">Error message string.</param>
        /// <returns>List of center positions.</returns>
        public List<PatternPositions> GetFeatureCenterPoints(InputDataFeature selctedfea, List<GraphObject> fullDXFGraphObjList, ref string errText) {
            // A (0, 0) marker means no marker in OffsetGraphObjPoint.
            DoublePoint markerPoint = new DoublePoint() {
                X = 0,
                Y = 0
            };
            GetMarkerCenterPoint(ref markerPoint, selctedfea, fullDXFGraphObjList);
            List<PatternPositions> centerList = new List<PatternPositions>();
            // Track features go through the rectangle path. Geometry types not listed here return
            // an empty list.
            if (selctedfea.GeometryType == InputDataFeature.EGeometryTypes.RechTangle || selctedfea.GeometryType == InputDataFeature.EGeometryTypes.RechTangleWithRounder) {
                GetRechTaglesCenterPoint(selctedfea, ref centerList, fullDXFGraphObjList, markerPoint, ref errText);
            } else if (selctedfea.GeometryType == InputDataFeature.EGeometryTypes.Circle || selctedfea.GeometryType == InputDataFeature.EGeometryTypes.Arc) {
                GetCirclesCenterPoint(selctedfea, ref centerList, fullDXFGraphObjList, markerPoint, ref errText);
            } else if (selctedfea.GeometryType == InputDataFeature.EGeometryTypes.Track) {
                GetRechTaglesCenterPoint(selctedfea, ref centerList, fullDXFGraphObjList, markerPoint, ref errText);
            }

            return centerList;
        }

        /// <summary>
        /// Get center point from circle feature object list.
        /// </summary>
        /// <param name="iSelected">Selected feature.</param>
        /// <param name="centerList">Center list.</param>
        /// <param name="fullgraphList">Whole graph object list.</param>
        /// <param name="markerPoint">Marker center point.</param>
        /// <param name="errText">Error message string.</param>
        private void GetCirclesCenterPoint(InputDataFeature iSelected, ref List<PatternPositions> centerList, List<GraphObject> fullgraphList, DoublePoint markerPoint, ref string errText) {
            // Only circle and arc objects give positions, and each such object in a group adds its
            // own entry.
            for (int i = 0; i < iSelected.SeparatedGeometries.Count; i++) {
                List<ConnectedGraphItem> item = iSelected.SeparatedGeometries[i];
                TransformGraphObj transOrigo = new TransformGraphObj(OrigoPoint);
                for (int j = 0; j < item.Count; j++) {
                    int Id = item[j].Id;
                    GraphObject grapObj = transOrigo.GetRotGrapObj(fullgraphList[Id]);
                    if (grapObj.Type == DxfItemType.Circle || grapObj.Type == DxfItemType.Arc) {
                        DoublePoint center = new DoublePoint();
                        OffsetGraphObjPoint(ref center, grapObj.CenterPoint, OrigoPoint, markerPoint, ref errText);
                        // In single-marker mode every position is the raw marker centre, not
                        // shifted by the origin.
                        if (iSelected.SingleMarkerMode == true) {
                            center.X = markerPoint.X;
                            center.Y = markerPoint.Y;
                        }
                        centerList.Add(new PatternPositions(FirstAxis + Reader.CommaToDot(center.X) + " " + SecondAxis + Reader.CommaToDot(center.Y), 0));
                    }
                }
            }
        }

        /// <summary>
        /// Offset point.
        /// </summary>
        /// <param name="center">Point (out).</param>
        /// <param name="iGraphObjPoint">Input point.</param>
        /// <param name="origoPoint">Origo point.</param>
        /// <param name="markerPoint">Marker point.</param>
        /// <param name="errText">Error message string.</param>
        private void OffsetGraphObjPoint(ref DoublePoint center, DoublePoint iGraphObjPoint, CNCWord[] origoPoint, DoublePoint markerPoint, ref string errText) {
            // A marker of exactly (0, 0) counts as no marker, so only the origin is subtracted.
            if (markerPoint.X == 0 && markerPoint.Y == 0) {
                GetThisDoublePoint(ref center, iGraphObjPoint, OrigoPoint, ref errText);
            } else {
                GetThisGraphObjPointWithMarker(ref center, iGraphObjPoint, OrigoPoint, markerPoint, ref errText);
            }
        }

        /// <summary>
        /// Get center point from rechtangle, track feature object list.
        /// </summary>
        /// <param name="iSelected">Selected feature.</param>
        /// <param name="centerList">Center list.</param>
        /// <param name="fullDXFGraphObjList">Whole graph object list.</param>
        /// <param name="markerPoint">Marker center point.</param>
        /// <param name="errText">Error message string.</param>
        private void GetRechTaglesCenterPoint(InputDataFeature iSelected, ref List<PatternPositions> centerList, List<GraphObject> fullDXFGraphObjList, DoublePoint markerPoint, ref string errText) {
            for (int i = 0; i < iSelected.SeparatedGeometries.Count; i++) {
                List<ConnectedGraphItem> item = iSelected.SeparatedGeometries[i];
                // Adds one position per separated group, in group order.
                DoublePoint center = GetOneRechTangleCenterPoint(item, fullDXFGraphObjList, markerPoint, ref errText);
                centerList.Add(new PatternPositions(FirstAxis + Reader.CommaToDot(center.X) + " " + SecondAxis + Reader.CommaToDot(center.Y), 0));
            }
        }

        /// <summary>
        /// Get one rechtangle center point from graph objects ID.
        /// </summary>
        /// <param name="intList">Graph object ID list.</param>
        /// <param name="fullDXFGraphObjList">Full graph objecto list.</param>
        /// <param name="markerPoint">Marker point.</param>
        /// <param name="errText">Error text.</param>
        /// <returns>Offset center point.</returns>
        public DoublePoint GetOneRechTangleCenterPoint(List<ConnectedGraphItem> intList, List<GraphObject> fullDXFGraphObjList,  DoublePoint markerPoint, ref string errText) {
            DoublePoint point1 = new DoublePoint();
            DoublePoint point2 = new DoublePoint();
            DoublePoint point3 = new DoublePoint();
            FeatureGeometries feaGeo = new FeatureGeometries(OrigoPoint);
            feaGeo.GetOneRechTangledata(ref point1, ref point2, ref point3, intList, fullDXFGraphObjList);
            DoublePoint orgCenter = new DoublePoint();
            // The centre is the midpoint of point1 and point2; point3 is not used. Example: (0, 0)
            // and (40, 20) give (20, 10).
            orgCenter.X = point1.X + (point2.X - point1.X) / 2;
            orgCenter.Y = point1.Y + (point2.Y - point1.Y) / 2;
            DoublePoint center = new DoublePoint();
            OffsetGraphObjPoint(ref center, orgCenter, OrigoPoint, markerPoint, ref errText);
            return center;
        }

        /// <summary>
        /// Separate gcode list from DXF.
        /// </summary>
        /// <param name="programList">Total program list.</param>
        /// <returns>Separated list.</returns>
        public List<List<string>> SeparateFromDXFGCode(List<string> programList) {
            // Splits at each line containing G0. Lines that are exactly "G1", or that contain M, T
            // or G43 anywhere, go into sSkipTag and appear in no segment.
            List<List<string>> separateList = new List<List<string>>();
            string sSkipTag = "";
            List<string> headerList = new List<string>();
            for (int i = 0; i < programList.Count; i++) {
                string item = programList[i];
                if (item == "G1" || item.Contains("M") || item.Contains("T") || item.Contains("G43")) {
                    sSkipTag += item + "\r\n";
                } else {
                    // A segment is added when a later split line closes it, and the segment
                    // opened last is added after the loop.
                    if (item.Contains("G0")) {
                        if (headerList.Count > 0) {
                            separateList.Add(headerList);
                            headerList = new List<string>();
                        }
                        headerList.Add(item);
                    } else {
                        headerList.Add(item);
                    }
                }
            }
            if (headerList.Count > 0) {
                separateList.Add(headerList);
            }
            return separateList;
        }
    }
}
