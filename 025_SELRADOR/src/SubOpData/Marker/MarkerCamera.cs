using System;

using SELRADOR.InputData;
using SELRADOR.MachinePostProc;
using static TelmeDor.DxfConverter;
using System.Collections.Generic;
using SELRADOR.SubOpData.DXFPanelInputListItem;

namespace SELRADOR.SubOpData.Marker
{
    class MarkerCamera
    {
        string firstAxis;
        string secondAxis;
        /// <summary>
        /// Passed to each CalcGrapObj construction and to each center calculation.
        /// </summary>
        CNCWord[] origoPoint;
        NCCodeRader reader = new NCCodeRader();

        public MarkerCamera(string iFirstAxis, string iSecondAxis, CNCWord[] iOrigo)
        {
            firstAxis = iFirstAxis;
            secondAxis = iSecondAxis;
            origoPoint = iOrigo;
        }

        /// <summary>
        /// An empty result means no marker line was produced, for example when the list is null or
        /// empty. errText collects messages from body generation.
        /// </summary>
        public string GetMarkerFileCode(FeatureDataList featureList, List<GraphObject> fullDXFGraphObjList, string markerJVal, ref string errText)
        {
            string bodyCode = GetMarkerCode(featureList, fullDXFGraphObjList, markerJVal, ref errText);
            string markerFileCode = "";

            if (bodyCode != "")
            {
                markerFileCode += GetCreateCuttingPointFileCode(MarkerFileNames.MarkerFileName);
                markerFileCode += bodyCode;
                markerFileCode += GetCreateCuttingPointFileEndCode();
            }

            return markerFileCode;
        }

        public string GetZMeasFileCode(FeatureDataList featureList, List<GraphObject> fullDXFGraphObjList, string markerJVal, ref string errText)
        {
            string bodyCode = GetZHeightCode(featureList, fullDXFGraphObjList, markerJVal, ref errText);
            string zMeasFileCode = "";

            if (bodyCode != "")
            {
                zMeasFileCode += GetCreateCuttingPointFileCode(MarkerFileNames.ZHeightFileName);
                zMeasFileCode += bodyCode;
                zMeasFileCode += GetCreateCuttingPointFileEndCode();
            }

            return zMeasFileCode;
        }

        private string GetCreateCuttingPointFileEndCode()
        {
            return "FCLOS" + CharConstants.CrLf;
        }

        /// <summary>
        /// When myParams.NoCameraMarker is set, M99 replaces GOTO##4 inside the DPRNT of the
        /// header.
        /// </summary>
        private string GetCreateCuttingPointFileCode(string fileName)
        {
            string gotoMNumber = "GOTO##4";
            if (myParams.NoCameraMarker) gotoMNumber = "M99";
            return "FOPEN2 " + fileName + CharConstants.CrLf +
                   "DPRNT[" + gotoMNumber + "] (Goto I(#4))" + CharConstants.CrLf;
        }

        /// <summary>
        /// Only features for which ContainsMarker is true contribute. In normal mode each feature
        /// yields one line. In SingleMarkerMode each circle in its GeometryList yields its own
        /// line. markerIndex is shared across features, so numbering continues from one feature to
        /// the next.
        /// </summary>
        private string GetMarkerCode(FeatureDataList featureList, List<GraphObject> fullDXFGraphObjList, string markerJVal, ref string errText)
        {
            string body = "";

            if (featureList != null && featureList.Count > 0)
            {
                CalcGrapObj calcGeo = new CalcGrapObj(firstAxis, secondAxis, origoPoint);

                int markerIndex = 0;
                foreach (InputDataFeature feat in featureList.List)
                {
                    if (feat.ContainsMarker())
                    {
                        if (!feat.SingleMarkerMode)
                        {
                            string oneMarker = "";

                            oneMarker += "( " + feat.FeatureName + " ) G499 ";

                            DoublePoint marker1Center;

                            marker1Center = new DoublePoint();

                            // M stays 0 unless marker 1 is a circle. If marker 1 is missing or of
                            // another type, marker1Center keeps its freshly constructed value and
                            // the line has no X or Y.
                            int addFiMCode = 0;

                            if (feat.Marker1List != null)
                            {
                                if (feat.Marker1Type == InputDataFeature.EGeometryTypes.Circle)
                                {
                                    // Only the first element of Marker1List is used, and likewise
                                    // only the first of Marker2List below.
                                    calcGeo.GetThisGraphObjCenter(ref marker1Center, fullDXFGraphObjList[feat.Marker1List[0].GraObjId], origoPoint, ref errText);
                                    addFiMCode = 1;
                                    oneMarker += "X" + marker1Center.X + " Y" + marker1Center.Y;
                                }
                                else
                                    errText += "Marker1 Type error!\r\n";
                            }

                            if (feat.Marker2List != null)
                            {
                                if (feat.Marker2Type == InputDataFeature.EGeometryTypes.Circle)
                                {
                                    DoublePoint marker2Center;
                                    marker2Center = new DoublePoint();

                                    // Marker 2 takes the object's CenterPoint through
                                    // GetThisDoublePoint, while marker 1 goes through
                                    // GetThisGraphObjCenter.
                                    calcGeo.GetThisDoublePoint(ref marker2Center, fullDXFGraphObjList[feat.Marker2List[0].GraObjId].CenterPoint, origoPoint, ref errText);

                                    // U and V are the offset of marker 2 from marker 1. Marker 1
                                    // at (100, 50) and marker 2 at (160, 40) give U60 V-10.
                                    double uMStart = marker2Center.X - marker1Center.X;
                                    double vMStart = marker2Center.Y - marker1Center.Y;

                                    oneMarker += " U" + uMStart + " V" + vMStart;
                                }
                                else
                                    errText += "Marker2 Type error!\r\n";
                            }

                            oneMarker += AddMarkerIJMCodes(ref markerIndex, addFiMCode, markerJVal);
                            // Numbers are concatenated with the current culture's decimal
                            // separator, so the whole line is passed through CommaToDot
                            // afterwards.
                            oneMarker = reader.CommaToDot(oneMarker);
                            body += oneMarker + CharConstants.CrLf;
                        }
                        else // SingleMarkerMode == true

                        {
                            DoublePoint marker2Center;
                            marker2Center = new DoublePoint();

                            int addFiMCode = 0;

                            featureList.GetIndex(feat);

                            // A null list or a non-circle geometry type produces no line for this
                            // feature.
                            if (feat.GeometryList != null && feat.GeometryType == InputDataFeature.EGeometryTypes.Circle)
                            {
                                for (int i = 0; i < feat.GeometryList.Count; i++)
                                {
                                    string oneMarker = "";

                                    oneMarker += "( " + feat.FeatureName + " ) G499 ";

                                    calcGeo.GetThisGraphObjCenter(ref marker2Center, fullDXFGraphObjList[feat.GeometryList[i].GraObjId], origoPoint, ref errText);
                                    addFiMCode = 1;
                                    oneMarker += "X" + marker2Center.X + " Y" + marker2Center.Y;

                                    oneMarker += AddMarkerIJMCodes(ref markerIndex, addFiMCode, markerJVal);
                                    oneMarker = reader.CommaToDot(oneMarker);
                                    body += oneMarker + CharConstants.CrLf;
                                }
                            }
                        }
                    }
                }
            }

            return body;
        }

        /// <summary>
        /// Only features with both ZmeasMode and ZmeasurementEnabled set contribute. One G497 line
        /// is written per entry of SeparatedGeometries. Circles take their center from GeometryList
        /// at the same index, so GeometryList needs at least as many entries. Rectangles, plain or
        /// rounded, use the center of the separated group. M is always 1 here.
        /// </summary>
        private string GetZHeightCode(FeatureDataList featureList, List<GraphObject> fullDXFGraphObjList, string markerJVal, ref string errText)
        {
            string body = "";

            if (featureList != null && featureList.Count > 0)
            {
                CalcGrapObj calcGeo = new CalcGrapObj(firstAxis, secondAxis, origoPoint);

                int markerIndex = 0;
                foreach (InputDataFeature feat in featureList.List)
                {
                    if (!feat.ZmeasMode) continue;
                    if (!feat.ZmeasurementEnabled) continue;

                    int addFiMCode = 0;

                    featureList.GetIndex(feat);

                    if (feat.GeometryList != null)
                    {
                        if (feat.SeparatedGeometries != null)
                        {
                            for (int i = 0; i < feat.SeparatedGeometries.Count; i++)
                            {
                                DoublePoint marker2Center;
                                marker2Center = new DoublePoint();

                                string oneMarker = "";

                                oneMarker += "( " + feat.FeatureName + " ) G497 ";

                                if (feat.GeometryType == InputDataFeature.EGeometryTypes.Circle)
                                {
                                    calcGeo.GetThisGraphObjCenter(ref marker2Center, fullDXFGraphObjList[feat.GeometryList[i].GraObjId], origoPoint, ref errText);
                                }
                                else if (feat.GeometryType == InputDataFeature.EGeometryTypes.Arc)
                                {
                                }
                                else if (feat.GeometryType == InputDataFeature.EGeometryTypes.RechTangle || feat.GeometryType == InputDataFeature.EGeometryTypes.RechTangleWithRounder)
                                {
                                    DoublePoint recCenter = new DoublePoint(0, 0);

                                    marker2Center = calcGeo.GetOneRechTangleCenterPoint(feat.SeparatedGeometries[i], fullDXFGraphObjList, recCenter, ref errText);
                                }

                                addFiMCode = 1;
                                oneMarker += "X" + marker2Center.X + " Y" + marker2Center.Y;

                                oneMarker += AddMarkerIJMCodes(ref markerIndex, addFiMCode, markerJVal);
                                oneMarker = reader.CommaToDot(oneMarker);
                                body += oneMarker + CharConstants.CrLf;
                            }
                        }
                    }
                }
            }

            return body;
        }

        /// <summary>
        /// Pre-increments the shared counter, so the first line gets I1. With markerIndex 2, m 1
        /// and J value "5", it returns " I3 J5 M1" and leaves markerIndex at 3.
        /// </summary>
        private string AddMarkerIJMCodes(ref int markerIndex, int m, string markerJVal)
        {
            string oneMarker = "";

            markerIndex++;
            oneMarker += " I" + markerIndex + " J" + markerJVal + " M" + m;
            return oneMarker;
        }
    }
}
