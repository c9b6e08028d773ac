using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace TelmeDor
{
    /// <summary>
    /// Klasa odpowiadająca za konwersje plów DXF -> VELRETOR
    /// </summary>
    public partial class DxfConverter
    {
        /// <summary>
        /// Aktualne kodowanie
        /// </summary>
        Encoding actualEncoding = Config.EncodingDefault;

        int lastRealLayerIndex = -1;

        /// <summary>
        /// Typ pliku DXF
        /// </summary>
        DxfConverterVersion verRead = DxfConverterVersion.V16;

        /// <summary>
        /// Zmienna określająca czy plik DXF użyje jednostki mm czy inch
        /// </summary>
        bool bUnit = true;

        /// <summary>
        /// Lista kolorów
        /// </summary>
        public static System.Drawing.Color[] ColorList = new System.Drawing.Color[] { System.Drawing.Color.Red, System.Drawing.Color.Yellow, System.Drawing.Color.Green, System.Drawing.Color.Turquoise, System.Drawing.Color.Blue, System.Drawing.Color.Violet, System.Drawing.Color.Black, System.Drawing.Color.Cyan, System.Drawing.Color.Magenta };

        /// <summary>
        /// Format zmiennych
        /// </summary>
        public static System.Globalization.NumberFormatInfo numberVELRETORFormat = new System.Globalization.NumberFormatInfo();

        /// <summary>
        /// Punkty (X,Y)
        /// </summary>
        public struct DoublePoint
        {
            /// <summary>
            /// X
            /// </summary>
            public double X;

            /// <summary>
            /// Y
            /// </summary>
            public double Y;

            /// <summary>
            /// Konstruktor
            /// </summary>
            /// <param name="dx">X</param>
            /// <param name="dy">Y</param>
            public DoublePoint(double dx, double dy)
            {
                X = dx;
                Y = dy;
            }

            /// <summary>
            /// To String
            /// </summary>
            public override string ToString()
            {
                return " x:" + X.ToString(numberVELRETORFormat) + " y:" + Y.ToString(numberVELRETORFormat);
            }

            /// <summary>
            /// Funkcja odpowiadająca za skalowanie plików
            /// </summary>
            /// <param name="scaleVal">Wspołczynnik skalowania</param>
            internal void Scale(double scaleVal)
            {
                if (scaleVal == 1)
                {
                    return;
                }
                if (scaleVal == 0)
                {
                    this.X = 0;
                    this.Y = 0;
                    return;
                }
                this.X = this.X * scaleVal;
                this.Y = this.Y * scaleVal;
            }

        }

        /// <summary>
        /// Punkt XYZ
        /// </summary>
        public struct DoublePointXYZ
        {
            /// <summary>
            /// X
            /// </summary>
            public double X;

            /// <summary>
            /// Y
            /// </summary>
            public double Y;

            /// <summary>
            /// Z
            /// </summary>
            public double Z;

            public DoublePointXYZ(double x, double y, double z)
            {
                this.X = x;
                this.Y = y;
                this.Z = z;
            }

            /// <summary>
            /// To string
            /// </summary>
            public override string ToString()
            {
                return " x:" + this.X.ToString(numberVELRETORFormat) + " y:" + this.Y.ToString(numberVELRETORFormat) + " z:" + this.Z.ToString(numberVELRETORFormat);
            }

            /// <summary>
            /// Funkcja clone
            /// </summary>
            public object Clone()
            {
                return this.MemberwiseClone();
            }

            /// <summary>
            /// Funkcja odpowiadająca za skalowanie plików
            /// </summary>
            /// <param name="scaleVal">Wspołczynnik skalowania</param>
            internal void Scale(double scaleVal)
            {
                if (scaleVal == 1)
                {
                    return;
                }

                if (scaleVal == 0)
                {
                    this.X = 0;
                    this.Y = 0;
                    this.Z = 0;
                    return;
                }

                this.X = this.X * scaleVal;
                this.Y = this.Y * scaleVal;
                this.Z = this.Z * scaleVal;
            }
        }

        /// <summary>
        /// Klasa całego pliku DXF
        /// </summary>
        public struct GraphObject
        {
            /// <summary>
            /// Nazwa pliku
            /// </summary>
            public string Name;

            /// <summary>
            /// Typ pliku
            /// </summary>
            public DxfItemType Type;

            /// <summary>
            /// Warstwa
            /// </summary>
            public string Layer;

            /// <summary>
            /// Index koloru
            /// </summary>
            public int ColorIndex;

            /// <summary>
            /// punkt startowy
            /// </summary>
            public DoublePoint StartPoint;

            /// <summary>
            /// Punkt końcowy
            /// </summary>
            public DoublePoint EndPoint;

            /// <summary>
            /// Punkt środkowy
            /// </summary>
            public DoublePoint CenterPoint;

            /// <summary>
            /// Promień
            /// </summary>
            public double Radius;

            /// <summary>
            /// Punkt startowy łuku w stopniach
            /// </summary>
            public double StartAngle;

            /// <summary>
            /// Punkt końcowy łuku w stopniach
            /// </summary>
            public double EndAngle;

            /// <summary>
            /// Kąt łuku
            /// </summary>
            public double DeltaAngle;

            /// <summary>
            /// Tekst
            /// </summary>
            public string Text;

            /// <summary>
            /// Wysokość tekstu
            /// </summary>
            public double TextHeight;

            /// <summary>
            /// Obrót tekstu
            /// </summary>
            public double TextRotate;

            /// <summary>
            /// Orientacja tekstu
            /// </summary>
            public tJustification TextAlign;

            /// <summary>
            ///  Czcionka
            /// </summary>
            public string FontName;

            /// <summary>
            /// Szerokość linii
            /// </summary>
            public double LineWidth;

            /// <summary>
            /// Odbicie w osi X
            /// </summary>
            public bool MirX;

            /// <summary>
            /// Id wewnętrzne
            /// </summary>
            public string Handle;

            /// <summary>
            /// zarezerwowane
            /// </summary>
            public double ExDir1;

            /// <summary>
            /// zarezerwowane 2
            /// </summary>
            public double ExDir2;

            /// <summary>
            /// zarezerwowane 3
            /// </summary>
            public double ExDir3;

            /// <summary>
            /// Punkty splajnu
            /// </summary>
            public List<SplinePointsItem> SplinePoints;

            /// <summary>
            /// Właściwości splajnu
            /// </summary>
            public SplineProperty SplineDef;

            /// <summary>
            /// Indeks poli
            /// </summary>
            public int PolyIndex;

            /// <summary>
            /// Konstruktor
            /// </summary>
            /// <param name="strName">Nazwa</param>
            /// <param name="iType">Typ pliku</param>
            public GraphObject(string strName, DxfItemType iType)
            {
                this.Name = strName;
                this.Type = iType;
                this.Layer = "";
                this.ColorIndex = -1;
                this.Radius = 0;
                this.StartAngle = 0;
                this.EndAngle = 0;
                this.DeltaAngle = 0;

                this.Text = "";
                this.TextHeight = 0;
                this.TextRotate = 0;
                this.TextAlign = tJustification.LeftMiddle;
                this.FontName = "";
                this.LineWidth = 0;
                this.StartPoint = new DoublePoint(0, 0);
                this.EndPoint = new DoublePoint(0, 0);
                this.CenterPoint = new DoublePoint(0, 0);

                this.SplinePoints = null;
                this.SplineDef = new SplineProperty(0);

                this.MirX = false;
                this.Handle = "";
                this.ExDir1 = 0;
                this.ExDir2 = 0;
                this.ExDir3 = 0;
                this.PolyIndex = -1;
            }

            /// <summary>
            /// Clone
            /// </summary>
            public object Clone()
            {
                GraphObject copy = (GraphObject)this.MemberwiseClone();
                if (this.SplinePoints != null)
                {
                    copy.SplinePoints = new List<SplinePointsItem>();
                    for (int i = 0; i < this.SplinePoints.Count; i++)
                    {
                        copy.SplinePoints.Add((SplinePointsItem)this.SplinePoints[i].Clone());
                    }
                }
                if (this.SplineDef.FitPoints != null)
                {
                    copy.SplineDef.FitPoints = new List<DoublePointXYZ>();
                    for (int i = 0; i < this.SplineDef.FitPoints.Count; i++)
                    {
                        copy.SplineDef.FitPoints.Add((DoublePointXYZ)this.SplineDef.FitPoints[i].Clone());
                    }
                }
                return copy;
            }

            /// <summary>
            /// To string
            /// </summary>
            public override string ToString()
            {
                if (this.DeltaAngle != 0)
                {
                    return Name + " " + Type + " Start" + StartPoint + " End" + EndPoint + " Center" + CenterPoint +
                        " Radius:" + Radius.ToString(numberVELRETORFormat) + " StartAngle:" + StartAngle.ToString(numberVELRETORFormat) +
                        "° EndAngle:" + EndAngle.ToString(numberVELRETORFormat) + "° DeltaAngle:" + DeltaAngle.ToString(numberVELRETORFormat) + "° ";
                }
                return Name + " " + Type + " Start" + StartPoint + " End" + EndPoint + " Center" + CenterPoint;
            }

            /// <summary>
            /// Equals
            /// </summary>
            public override bool Equals(object obj)
            {
                bool value = false;
                if (obj.GetType() == typeof(GraphObject))
                {
                    GraphObject other = (GraphObject)obj;
                    value = this.Type.Equals(other.Type);
                    if (!value)
                    {
                        return value;
                    }
                    value = this.Name.Equals(other.Name);
                    if (!value)
                    {
                        return value;
                    }
                    value = this.CenterPoint.Equals(other.CenterPoint);
                    if (!value)
                    {
                        return value;
                    }
                    value = this.StartPoint.Equals(other.StartPoint);
                    if (!value)
                    {
                        return value;
                    }
                    value = this.EndPoint.Equals(other.EndPoint);
                    if (!value)
                    {
                        return value;
                    }
                    value = this.ColorIndex.Equals(other.ColorIndex);
                    if (!value)
                    {
                        return value;
                    }
                    value = this.StartAngle.Equals(other.StartAngle);
                    if (!value)
                    {
                        return value;
                    }
                    value = this.EndAngle.Equals(other.EndAngle);
                    if (!value)
                    {
                        return value;
                    }
                    value = this.DeltaAngle.Equals(other.DeltaAngle);
                    if (!value)
                    {
                        return value;
                    }
                    value = this.Radius.Equals(other.Radius);
                    if (!value)
                    {
                        return value;
                    }
                    value = this.PolyIndex.Equals(other.PolyIndex);
                    if (!value)
                    {
                        return value;
                    }
                    value = this.Layer.Equals(other.Layer);
                    if (!value)
                    {
                        return value;
                    }
                    value = this.FontName.Equals(other.FontName);
                    if (!value)
                    {
                        return value;
                    }
                    value = this.Handle.Equals(other.Handle);
                    if (!value)
                    {
                        return value;
                    }
                    value = this.LineWidth.Equals(other.LineWidth);
                    if (!value)
                    {
                        return value;
                    }
                    value = this.Text.Equals(other.Text);
                    if (!value)
                    {
                        return value;
                    }
                    value = this.TextAlign.Equals(other.TextAlign);
                    if (!value)
                    {
                        return value;
                    }
                    value = this.TextHeight.Equals(other.TextHeight);
                    if (!value)
                    {
                        return value;
                    }
                    value = this.TextRotate.Equals(other.TextRotate);
                    if (!value)
                    {
                        return value;
                    }
                    value = this.MirX.Equals(other.MirX);
                    if (!value)
                    {
                        return value;
                    }
                    value = this.ExDir1.Equals(other.ExDir1);
                    if (!value)
                    {
                        return value;
                    }
                    value = this.ExDir2.Equals(other.ExDir2);
                    if (!value)
                    {
                        return value;
                    }
                    value = this.ExDir3.Equals(other.ExDir3);
                    if (!value)
                    {
                        return value;
                    }
                    value = this.SplineDef.Equals(other.SplineDef);
                    if (!value)
                    {
                        return value;
                    }
                    if (this.SplinePoints == null)
                    {
                        value = other.SplinePoints == null;
                    }
                    else
                    {
                        value = other.SplinePoints != null;
                        if (value)
                        {
                            if (this.SplinePoints.Count != other.SplinePoints.Count)
                            {
                                return false;
                            }
                            for (int i = 0; i < this.SplinePoints.Count; i++)
                            {
                                value = this.SplinePoints[i].Equals(other.SplinePoints[i]);
                                if (!value)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                return value;
            }

            /// <summary>
            /// GetHashCode
            /// </summary>
            public override int GetHashCode()
            {
                return base.GetHashCode();
            }

            /// <summary>
            /// Funkcja odpowiadająca za skalowanie pliku
            /// </summary>
            /// <param name="scaleVal">Skalowanie</param>
            /// <returns>czy udalo sie zmienic</returns>
            public bool Scale(double scaleVal)
            {
                bool removeThisEntity = false;
                if (scaleVal == 0 || Double.NaN.Equals(scaleVal))
                {
                    return removeThisEntity;
                }
                else
                {
                    if (scaleVal == 1)
                    {
                        // there is nothing to scale
                    }
                    else
                    {
                        this.CenterPoint.Scale(scaleVal);
                        this.StartPoint.Scale(scaleVal);
                        this.EndPoint.Scale(scaleVal);
                        if (this.Type != DxfItemType.Ellipse)
                            this.Radius *= scaleVal;
                        this.LineWidth *= scaleVal;
                        this.TextHeight *= scaleVal;

                        if (this.SplinePoints != null)
                        {
                            for (int i = 0; i < this.SplinePoints.Count; i++)
                            {
                                SplinePointsItem sp = this.SplinePoints[i];
                                sp.Scale(scaleVal);
                                this.SplinePoints[i] = sp;
                            }
                        }
                        if (this.SplineDef.FitPoints != null)
                        {
                            for (int i = 0; i < this.SplineDef.FitPoints.Count; i++)
                            {
                                DoublePointXYZ fp = this.SplineDef.FitPoints[i];
                                fp.Scale(scaleVal);
                                this.SplineDef.FitPoints[i] = fp;
                            }
                        }

                    }
                }
                removeThisEntity = true;
                return removeThisEntity;
            }
        }

        private void CheckBlockLayer(string sValue, string strReadLayer, SortedList<string, LayerProperties> layerList)
        {
            if (!layerList.ContainsKey(sValue))
            {
                LayerProperties allayers = new LayerProperties(false);
                allayers.Name = sValue;
                if (this.lastRealLayerIndex > 0)
                {
                    allayers.Index = this.lastRealLayerIndex;
                }

                int iindex = layerList.IndexOfKey(strReadLayer);
                if (iindex > -1)
                {
                    allayers.DefaultColorIndex = layerList.Values[iindex].DefaultColorIndex;
                    allayers.Frozen = layerList.Values[iindex].Frozen;
                    allayers.Linetype = layerList.Values[iindex].Linetype;
                }
                layerList.Add(sValue, allayers);
            }
        }

        private GraphObject Transform(GraphObject CurrentObject, TransformStruct TransStruct)
        {
            if (TransStruct.Rotate == 0 && TransStruct.OffsetI == 0 && TransStruct.OffsetII == 0 && TransStruct.MirrorI == false && TransStruct.ScaleI == 1 && TransStruct.ScaleII == 1)
            {
                return CurrentObject;
            }
            GraphObject returnValue = new GraphObject();
            DoublePoint TransPunkt = new DoublePoint();
            TransPunkt = PointTrans(CurrentObject.CenterPoint.X, CurrentObject.CenterPoint.Y, TransStruct);
            returnValue.CenterPoint.X = TransPunkt.X;
            returnValue.CenterPoint.Y = TransPunkt.Y;

            TransPunkt = new DoublePoint();
            TransPunkt = PointTrans(CurrentObject.EndPoint.X, CurrentObject.EndPoint.Y, TransStruct);
            returnValue.EndPoint.X = TransPunkt.X;
            returnValue.EndPoint.Y = TransPunkt.Y;

            TransPunkt = new DoublePoint();
            TransPunkt = PointTrans(CurrentObject.StartPoint.X, CurrentObject.StartPoint.Y, TransStruct);
            returnValue.StartPoint.X = TransPunkt.X;
            returnValue.StartPoint.Y = TransPunkt.Y;

            returnValue.EndAngle = CurrentObject.EndAngle + TransStruct.Rotate;
            returnValue.StartAngle = CurrentObject.StartAngle + TransStruct.Rotate;
            returnValue.DeltaAngle = CurrentObject.DeltaAngle;

            returnValue.ColorIndex = CurrentObject.ColorIndex;
            returnValue.FontName = CurrentObject.FontName;
            returnValue.Layer = CurrentObject.Layer;
            returnValue.LineWidth = CurrentObject.LineWidth * TransStruct.ScaleI;
            returnValue.Name = CurrentObject.Name;
            returnValue.Type = CurrentObject.Type;

            if (CurrentObject.Type == DxfItemType.Ellipse)
            {
                returnValue.Radius = CurrentObject.Radius;
            }
            else
            {
                returnValue.Radius = CurrentObject.Radius * TransStruct.ScaleI;
            }
            returnValue.Text = CurrentObject.Text;
            returnValue.TextHeight = CurrentObject.TextHeight * TransStruct.ScaleII;
            returnValue.TextRotate = CurrentObject.TextRotate + TransStruct.Rotate;
            returnValue.TextAlign = CurrentObject.TextAlign;

            returnValue.Handle = CurrentObject.Handle;
            returnValue.ExDir1 = CurrentObject.ExDir1;
            returnValue.ExDir2 = CurrentObject.ExDir2;
            returnValue.ExDir3 = CurrentObject.ExDir3;

            returnValue.MirX = CurrentObject.MirX;
            returnValue.PolyIndex = CurrentObject.PolyIndex;
            returnValue.SplineDef = CurrentObject.SplineDef;

            if (CurrentObject.SplineDef.FitPoints != null)
            {
                returnValue.SplineDef.FitPoints = new List<DoublePointXYZ>(CurrentObject.SplineDef.FitPoints);
                for (int i = 0, j = 0; j < CurrentObject.SplineDef.FitPoints.Count; i++, j++)
                {
                    TransPunkt = PointTrans(CurrentObject.SplineDef.FitPoints[i].X, CurrentObject.SplineDef.FitPoints[i].Y, TransStruct);
                    if (!returnValue.SplineDef.FitPoints[i].X.Equals(TransPunkt.X) || !returnValue.SplineDef.FitPoints[i].Y.Equals(TransPunkt.Y))
                        returnValue.SplineDef.FitPoints[i] = new DoublePointXYZ(TransPunkt.X, TransPunkt.Y, CurrentObject.SplineDef.FitPoints[i].Z);
                }
            }

            returnValue.SplinePoints = CurrentObject.SplinePoints != null ? new List<SplinePointsItem>(CurrentObject.SplinePoints) : null;
            double deltaAngle = 0;
            if (returnValue.SplinePoints != null)
            {
                for (int i = 0, j = 0; j < CurrentObject.SplinePoints.Count; i++, j++)
                {
                    deltaAngle = 0;
                    if (CurrentObject.Type == DxfItemType.Hatch && TransStruct.Rotate != 0 && CurrentObject.SplineDef.KnotPoints.Count > i && CurrentObject.SplineDef.KnotPoints[i] == 2)
                    {
                        deltaAngle = TransStruct.Rotate;
                    }
                    TransPunkt = PointTrans(CurrentObject.SplinePoints[i].PointX, CurrentObject.SplinePoints[i].PointY, TransStruct);
                    if (!returnValue.SplinePoints[i].PointX.Equals(TransPunkt.X) || !returnValue.SplinePoints[i].PointY.Equals(TransPunkt.Y))
                        returnValue.SplinePoints[i] = new SplinePointsItem(TransPunkt.X, TransPunkt.Y,
                            CurrentObject.SplinePoints[i].PointZ + deltaAngle,
                            CurrentObject.SplinePoints[i].Radius * TransStruct.ScaleI,
                            CurrentObject.SplinePoints[i].Alpha + deltaAngle);

                }
            }
            return returnValue;
        }

        private DoublePoint PointTrans(double CurrentPointX, double CurrentPointY, TransformStruct TransStruct)
        {
            DoublePoint E = new DoublePoint(CurrentPointX, CurrentPointY);
            if (TransStruct.Rotate != 0)
            {
                double rtt = System.Math.PI * TransStruct.Rotate / 180.0;
                E.X = CurrentPointX * Math.Cos(rtt) - CurrentPointY * Math.Sin(rtt);
                E.Y = CurrentPointX * Math.Sin(rtt) + CurrentPointY * Math.Cos(rtt);
            }
            else
            {
                E.X = CurrentPointX;
                E.Y = CurrentPointY;
            }
            if (TransStruct.ScaleI != 1.0 | TransStruct.OffsetI != 0.0 | TransStruct.MirrorI)
            {
                E.X = (TransStruct.ScaleI * E.X + TransStruct.OffsetI) * (1 - 2 * Convert.ToInt32(TransStruct.MirrorI));
            }
            if (TransStruct.ScaleII != 1.0 | TransStruct.OffsetII != 0.0)
            {
                E.Y = TransStruct.ScaleII * E.Y + TransStruct.OffsetII;
            }
            return E;
        }

        private int ReadCode(StreamReader ReadFromFile)
        {
            int value = -1;

            string strVal = ReadFromFile.ReadLine();
            try
            {
                if (strVal.Length > 0)
                {
                    value = Convert.ToInt32(strVal.Replace(" ", ""));
                }
            }
            catch { value = -1; }
            return value;
        }

        /// <summary>
        /// Funkcja odpowiadająca za sprawdzanie kąta
        /// </summary>
        /// <param name="Angle">Kąt</param>
        /// <returns>Sprawdzony kąt</returns>
        private double RePeriod(double Angle)
        {
            while (Angle >= 360 || Angle <= -360)
            {
                Angle = Angle % 360;
            }
            if (Angle < 0)
            {
                Angle = 360 + Angle;
            }
            return Angle;
        }

        /// <summary>
        /// Funkcja odpowiadająca za kalkulacje punktu środkowego na łuku
        /// </summary>
        /// <param name="StartPoint">Punkt Startowy</param>
        /// <param name="EndPoint">Punkt końcowy</param>
        /// <param name="Radius">Promień</param>
        /// <param name="DeltaAngle">Kąt</param>
        /// <returns>analogia Punkt Środkowy</returns>
        private DoublePoint CalccenterPoint(DoublePoint StartPoint, DoublePoint EndPoint, double Radius, double DeltaAngle)
        {
            DoublePoint centerPoint = new DoublePoint(0, 0);
            double Ax = (EndPoint.X - StartPoint.X) * (EndPoint.X - StartPoint.X) +
                        (EndPoint.Y - StartPoint.Y) * (EndPoint.Y - StartPoint.Y);
            double Bx = 4.0 * (Ax) * (Radius * Radius) - Ax * Ax;
            if (Bx < 0)
            {
                centerPoint.X = StartPoint.X + (EndPoint.X - StartPoint.X) * Radius / Math.Sqrt(Ax);
                centerPoint.Y = StartPoint.Y + (EndPoint.Y - StartPoint.Y) * Radius / Math.Sqrt(Ax);
            }
            else
            {
                Bx = Math.Sqrt(Bx);
                if ((DeltaAngle > 0 && Math.Abs(DeltaAngle) > 180) || (DeltaAngle < 0 && Math.Abs(DeltaAngle) <= 180))
                {
                    centerPoint.X = StartPoint.X + ((EndPoint.X - StartPoint.X) * Ax + (EndPoint.Y - StartPoint.Y) * Bx) / (2 * Ax);
                    centerPoint.Y = StartPoint.Y + ((EndPoint.Y - StartPoint.Y) * Ax - (EndPoint.X - StartPoint.X) * Bx) / (2 * Ax);
                }
                else
                {
                    centerPoint.X = StartPoint.X + ((EndPoint.X - StartPoint.X) * Ax - (EndPoint.Y - StartPoint.Y) * Bx) / (2 * Ax);
                    centerPoint.Y = StartPoint.Y + ((EndPoint.Y - StartPoint.Y) * Ax + (EndPoint.X - StartPoint.X) * Bx) / (2 * Ax);

                }
                if (Ax == 0)
                {
                    centerPoint.X = (StartPoint.X + EndPoint.X) / 2;
                    centerPoint.Y = (StartPoint.Y + EndPoint.Y) / 2;
                }
            }
            return centerPoint;
        }

        /// <summary>
        /// Enum opisujący typ pliku DXF
        /// </summary>
        public enum DxfConverterVersion { V15X = 0, V16 = 1, V16Blocks = 2,
            /// <summary>The reading of the DXF screen: the reader's default (V16); CAD20200512 is it too, Before20200512 the older reading (V15X).</summary>
            DxfConverterVersionDr = V16, CAD20200512 = V16, Before20200512 = V15X,
        }

        /// <summary>
        /// The item types of the spline objects (DXFSpline .. DXFSpline_2013): the ones that carry a spline definition.
        /// </summary>
        public static class ObjectType
        {
            public const DxfItemType DXFSpline = DxfItemType.Spline;
            public const DxfItemType DXFSpline_2013 = DxfItemType.SplineArc;
        }

        /// <summary>
        /// AutoCAD color index (ACI) of the colors that the reader names; 7 is white (or black on a white background).
        /// </summary>
        public enum ColorIndex { White = 7 }

        /// <summary>
        /// Enum opisujący typ itemu w pliku DXF
        /// </summary>
        public enum DxfItemType
        {
            /// <summary>
            /// Nic
            /// </summary>
            None = 0,

            /// <summary>
            /// Point
            /// </summary>
            Point = 1,

            /// <summary>
            /// The POINT entity: the reader makes it a Point
            /// </summary>
            PointEntity = Point,

            /// <summary>
            /// Linia
            /// </summary>
            Line = 2,

            /// <summary>
            /// Okrąg
            /// </summary>
            Circle = 3,

            /// <summary>
            /// Łuk
            /// </summary>
            Arc = 4,

            /// <summary>
            /// Polyline
            /// </summary>
            Polyline = 5,

            /// <summary>
            /// LWPOLYLINE: the reader makes it a Polyline
            /// </summary>
            Lwpline = Polyline,

            /// <summary>
            /// Polyarc
            /// </summary>
            Polyarc = 6,

            /// <summary>
            /// Punkt splajnu
            /// </summary>
            SplinePoint = 7,

            /// <summary>
            /// Punkt splajnu 2
            /// </summary>
            SplinePoint2 = 8,

            /// <summary>
            /// Splajn
            /// </summary>
            Spline = 9,

            /// <summary>
            /// Splajn w kształcie łuku
            /// </summary>
            SplineArc = 10,

            /// <summary>
            /// Elipsa
            /// </summary>
            Ellipse = 14,

            /// <summary>
            /// Solid
            /// </summary>
            Solid = 15,

            /// <summary>
            /// Prowadnica
            /// </summary>
            Leader = 16,

            /// <summary>
            /// Tekst
            /// </summary>
            Text = 20,

            /// <summary>
            /// MTEXT: the reader makes it a Text (named "MTEXT")
            /// </summary>
            MText = Text,

            /// <summary>
            /// Hatch
            /// </summary>
            Hatch = 22,

            /// <summary>
            /// Inny
            /// </summary>
            Other = 99,

            /// <summary>
            /// The CAM part's (025) names: a polyline's arc, no kind, a hatch and an unknown entity are the kinds above;
            /// a true (NURBS) spline, 3D face, image, insert, helix, trace and mesh are entities the reader does not make (free numbers)
            /// </summary>
            lwpolylinearc = Polyarc, undef = None, hatch = Hatch, unknown = Other,
            truespline = 11, face3d = 12, image = 13, insert = 17, helix = 18, trace = 19, mesh = 21
        }

        /// <summary>
        /// Właściwości splajnu
        /// </summary>
        public struct SplineProperty
        {
            /// <summary>
            /// Stopień krzywej
            /// </summary>
            public int Degree;

            /// <summary>
            /// Liczba punktów węzłowych
            /// </summary>
            public int KnotNum;

            /// <summary>
            /// Liczba punktów kontrolnych
            /// </summary>
            public int CtrlNum;

            /// <summary>
            /// Liczba punktów dopasowania
            /// </summary>
            public int FitNum;

            /// <summary>
            /// Czy krzywa jest zamknięta
            /// </summary>
            public bool Closed;

            /// <summary>
            /// Punkty dopasowania
            /// </summary>
            public List<DoublePointXYZ> FitPoints;

            /// <summary>
            /// Punkty węzłowe
            /// </summary>
            public List<double> KnotPoints;

            /// <summary>
            /// Konstruktor
            /// </summary>
            /// <param name="numDegree">Deg</param>
            /// <param name="numKnot">Liczba punktów węzłowych</param>
            /// <param name="numCtrl">Liczba punktów kontrolnych</param>
            /// <param name="numFit">Liczba punktów dopasowania</param>
            /// <param name="closed">Czy krzywa jest zamknięta</param>
            /// <param name="fits">Punkty dopasowania</param>
            /// <param name="knots">Punkty węzłowe</param>
            public SplineProperty(int numDegree, int numKnot, int numCtrl, int numFit, bool closed,
                List<DoublePointXYZ> fits, List<double> knots)
            {
                this.Degree = numDegree;
                this.KnotNum = numKnot;
                this.CtrlNum = numCtrl;
                this.FitNum = numFit;
                this.Closed = closed;
                this.FitPoints = fits;
                this.KnotPoints = knots;
            }

            /// <summary>
            /// Konstruktor
            /// </summary>
            /// <param name="numDegree">Numer degree</param>
            public SplineProperty(int numDegree)
            {
                this.Degree = numDegree;
                this.KnotNum = 0;
                this.CtrlNum = 0;
                this.FitNum = 0;
                this.Closed = false;
                this.FitPoints = null;
                this.KnotPoints = null;
            }

            /// <summary>
            /// Clone
            /// </summary>
            public object Clone()
            {
                return this.MemberwiseClone();
            }

            /// <summary>
            /// Equals
            /// </summary>
            public override bool Equals(object obj)
            {
                return base.Equals(obj);
            }

            /// <summary>
            /// GetHashCode
            /// </summary>
            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }

        /// <summary>
        /// Punkt splajnu
        /// </summary>
        public struct SplinePointsItem
        {
            /// <summary>
            /// Współrzędna x
            /// </summary>
            public double PointX;

            /// <summary>
            /// Współrzędna y
            /// </summary>
            public double PointY;

            /// <summary>
            /// Współrzędna z
            /// </summary>
            public double PointZ;

            /// <summary>
            /// Promień
            /// </summary>
            public double Radius;

            /// <summary>
            /// Alfa
            /// </summary>
            public double Alpha;

            /// <summary>
            /// Konstruktor
            /// </summary>
            /// <param name="pointX">Współrzędna x</param>
            /// <param name="pointY">Współrzędna y</param>
            /// <param name="pointZ">Współrzędna z</param>
            /// <param name="radius">Promień już podzielony przez dwa. </param>
            /// <param name="alpha">Kąt odcinka od jednego wierzchołka od drugiego - tutaj wszystkie ma takie same</param>
            public SplinePointsItem(double pointX, double pointY, double pointZ, double radius, double alpha)
            {
                this.PointX = pointX;
                this.PointY = pointY;
                this.PointZ = pointZ;
                this.Radius = radius;
                this.Alpha = alpha;
            }

            /// <summary>
            /// Clone
            /// </summary>
            public object Clone()
            {
                return this.MemberwiseClone();
            }

            /// <summary>
            /// Equals
            /// </summary>
            public override bool Equals(object obj)
            {
                return base.Equals(obj);
            }

            /// <summary>
            /// GetHashCode
            /// </summary>
            public override int GetHashCode()
            {
                return base.GetHashCode();
            }

            /// <summary>
            /// Funkcja odpowiadająca za skalowanie pliku
            /// </summary>
            /// <param name="scaleVal">Skalowanie</param>
            internal void Scale(double scaleVal)
            {
                if (scaleVal == 1)
                {
                    return;
                }
                // Alpha (and a hatch arc's PointZ) are angles in degrees: they stay, as in Transform
                this.PointX *= scaleVal;
                this.PointY *= scaleVal;
                this.Radius *= scaleVal;
            }
        }

        /// <summary>
        /// Struktura opisująca właściwości DXF
        /// </summary>
        public struct DxfVersion
        {
            /// <summary>
            /// Wersja
            /// </summary>
            public string Version;

            public bool UnitMMInch;

            public string Codepage;

            public DxfVersion(bool unit = true)
            {
                this.Version = null;
                this.Codepage = "";
                this.UnitMMInch = unit;
            }

            public DxfVersion(int channelindex)
            {
                this.Version = null;
                this.Codepage = "";
                bool mmInch = true;
                if (AlnoTo.Parameters.Params.Channel != null && channelindex >=0 &&  AlnoTo.Parameters.Params.Channel.Length > channelindex &&
                    AlnoTo.Parameters.Params.Channel[channelindex] != null)
                {
                    mmInch = !AlnoTo.Parameters.Params.Channel[channelindex].Inch;
                }
                this.UnitMMInch = mmInch;
            }
        }

        /// <summary>
        /// Struktura właściwości poszczególnych warstw
        /// </summary>
        public struct LayerProperties
        {
            public int Index;

            /// <summary>
            /// Nazwa
            /// </summary>
            public string Name;

            /// <summary>
            /// Typ linii
            /// </summary>
            public string Linetype;

            public int DefaultColorIndex;

            public bool Frozen;

            public bool Off;

            public bool Visible;

            /// <summary>
            /// Procent posuwu
            /// </summary>
            public int FeedPercent;

            /// <summary>
            /// Konstruktor
            /// </summary>
            /// <param name="vis">Widzialne</param>
            public LayerProperties(bool vis)
            {
                this.Visible = vis;
                this.Off = false;
                this.Frozen = false;
                this.DefaultColorIndex = 7;
                this.Index = 0;
                this.Name = "";
                this.Linetype = "";
                this.FeedPercent = 100;
            }

            /// <summary>
            /// Konstruktor
            /// </summary>
            /// <param name="colInd">Indeks koloru</param>
            /// <param name="strtype">Typ linii</param>
            /// <param name="strname">Nazwa</param>
            public LayerProperties(int colInd, string strtype, string strname)
            {
                this.Visible = true;
                this.Off = false;
                this.Frozen = false;
                this.DefaultColorIndex = colInd;
                this.Index = 0;
                this.Name = strname;
                this.Linetype = strtype;
                this.FeedPercent = 100;
            }

            /// <summary>
            /// Konstruktor
            /// </summary>
            /// <param name="colInd">Kolor</param>
            /// <param name="strtype">Typ</param>
            /// <param name="strname">Nazwa</param>
            /// <param name="bSeparate">opcjonalna separacja</param>
            /// <param name="percent">Wartość posuwu w procentach</param>
            public LayerProperties(int colInd, string strtype, string strname, bool bSeparate, int percent)
            {
                this.Visible = true;
                this.Off = false;
                this.Frozen = false;
                this.DefaultColorIndex = colInd;
                this.Index = 0;
                this.Name = strname;
                this.Linetype = strtype;
                this.FeedPercent = percent;
            }
        }

        /// <summary>
        /// Typ linii dxf
        /// </summary>
        public struct DxfLineType
        {
            /// <summary>
            /// Nazwa
            /// </summary>
            public string Name;

            /// <summary>
            /// Obsługa
            /// </summary>
            public string Handle;

            /// <summary>
            /// Tekst
            /// </summary>
            public string Text;

            /// <summary>
            /// Flaga - wyrównanie dxf
            /// </summary>
            public int Flag;

            /// <summary>
            /// suma wszystkich odstępów liefn
            /// </summary>
            public double Length;

            /// <summary>
            /// Lista odległości
            /// </summary>
            public List<double> DashLength;

            /// <summary>
            /// Konstruktor 
            /// </summary>
            /// <param name="name">Nazwa</param>
            public DxfLineType(string name = "")
            {
                this.Name = name;
                this.Handle = "";
                this.Text = "";
                this.Flag = 0;
                this.Length = 0;
                this.DashLength = new List<double>();
            }
        }

        /// <summary>
        /// Klasa pomocnicza odpowiedzialna za liczenie dystansów
        /// </summary>
        public class XYvector
        {
            /// <summary>
            /// X
            /// </summary>
            public double x;

            /// <summary>
            /// Y
            /// </summary>
            public double y;

            /// <summary>
            /// Zwraca długość wektora
            /// </summary>
            public double Length
            {
                get
                {
                    return Math.Sqrt(x * x + y * y);
                }
            }

            /// <summary>
            /// Konstruktor
            /// </summary>
            /// <param name="iX">X</param>
            /// <param name="iY">Y</param>
            public XYvector(double iX, double iY)
            {
                this.x = iX;
                this.y = iY;
            }

            /// <summary>
            /// Konstruktor
            /// </summary>
            public XYvector()
            {
                this.x = 0;
                this.y = 0;
            }

            /// <summary>
            /// Dodawanie wektorów
            /// </summary>
            /// <param name="a">Wektor 1</param>
            /// <param name="b">Wektor 2</param>
            /// <returns>suma wektorów</returns>
            public static XYvector operator +(XYvector a, XYvector b)
            {
                return new XYvector { x = a.x + b.x, y = a.y + b.y };
            }

            /// <summary>
            /// Odejmowanie wektorów
            /// </summary>
            /// <param name="a">Wektor 1</param>
            /// <param name="b">Wektor 2</param>
            /// <returns>Różnica wektorów</returns>
            public static XYvector operator -(XYvector a, XYvector b)
            {
                return new XYvector { x = a.x - b.x, y = a.y - b.y };
            }

            /// <summary>
            /// Mnożenie liczby i wektora
            /// </summary>
            /// <param name="d">double</param>
            /// <param name="b">Wektor</param>
            /// <returns>iloczyn liczby i wektora</returns>
            public static XYvector operator *(double d, XYvector b)
            {
                return new XYvector { x = d * b.x, y = d * b.y };
            }

            /// <summary>
            /// Mnożenie wektora i liczby
            /// </summary>
            /// <param name="b">Wektor</param>
            /// <param name="d">double</param>
            public static XYvector operator *(XYvector b, double d)
            {
                return new XYvector { x = d * b.x, y = d * b.y };
            }

            /// <summary>
            /// Dzielenie wektora przez liczbę
            /// </summary>
            /// <param name="b">Wektor</param>
            /// <param name="d">Liczba</param>
            /// <returns>iloraz</returns>
            public static XYvector operator /(XYvector b, double d)
            {
                return new XYvector { x = b.x / d, y = b.y / d };
            }

            /// <summary>
            /// Iloczyn wektorów
            /// </summary>
            /// <param name="a">Wektor</param>
            /// <param name="b">Wektor</param>
            /// <returns>Iloczyn wektorów</returns>
            public static double operator *(XYvector a, XYvector b)
            {
                return a.x * b.x + a.y * b.y;
            }

            /// <summary>
            /// Iloczyn wektorowy
            /// </summary>
            /// <param name="a">Wektor</param>
            /// <param name="b">Wektor</param>
            /// <returns>Iloczyn wektorowy wektorów</returns>
            public static double CrossProduct(XYvector a, XYvector b)
            {
                return b.y * a.x - b.x * a.y;
            }
        }

        /// <summary>
        /// Enum odpowiadający za justowanie tekstu
        /// </summary>
        public enum tJustification {
            /// <summary>
            /// Wyrównanie Left
            /// </summary>
            Left = 0,

            /// <summary>
            /// Wyrównanie Left/Bottom
            /// </summary>
            LeftBottom = 1,

            /// <summary>
            /// Wyrównanie Left/Middle
            /// </summary>
            LeftMiddle = 2,

            /// <summary>
            /// Wyrównanie left/top
            /// </summary>
            LeftTop = 3,

            /// <summary>
            /// Wyrównanie Centrum
            /// </summary>
            Center = 4,

            /// <summary>
            /// Wyrównanie Centrum/Bottom
            /// </summary>
            CenterBottom = 5,

            /// <summary>
            /// Wyrównanie Centrum/Middle
            /// </summary>
            CenterMiddle = 6,

            /// <summary>
            /// Wyrównanie Centrum/Top
            /// </summary>
            CenterTop = 7,

            /// <summary>
            /// Wyrównanie Right
            /// </summary>
            Right = 8,

            /// <summary>
            /// Wyrównanie Right/Bottom
            /// </summary>
            RightBottom = 9,

            /// <summary>
            /// Wyrównanie Right/Middle
            /// </summary>
            RightMiddle = 10,

            /// <summary>
            /// Wyrównanie right/top
            /// </summary>
            RightTop = 11,

            /// <summary>
            /// Wyrównanie Aligned
            /// </summary>
            Aligned = 12,

            /// <summary>
            /// Wyrównanie Middle
            /// </summary>
            Middle = 13,

            /// <summary>
            /// Wyrównanie Fit
            /// </summary>
            Fit = 14,

            /// <summary>
            /// Wielokrotne wyrównanie
            /// </summary>
            Varias = 15
        }

        /// <summary>
        /// Struktura opisująca transformacje
        /// </summary>
        public struct TransformStruct
        {
            /// <summary>
            /// Rotacja
            /// </summary>
            public double Rotate;

            /// <summary>
            /// Przesunięcie 1
            /// </summary>
            public double OffsetI;

            /// <summary>
            /// Przesunięcie 2
            /// </summary>
            public double OffsetII;

            /// <summary>
            /// Skalowanie 1
            /// </summary>
            public double ScaleI;

            /// <summary>
            /// Skalowanie 2
            /// </summary>
            public double ScaleII;

            /// <summary>
            /// Czy pokazać lustrzane odbicie
            /// </summary>
            public bool MirrorI;
        }
    }
}
