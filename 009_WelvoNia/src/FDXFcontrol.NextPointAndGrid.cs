using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using View = System.Collections.ObjectModel.ReadOnlyCollection<System.Windows.Forms.Control>;

using TelmeDor;
using static TelmeDor.DxfConverter;

namespace WelvoNia
{
    public partial class FDXFcontrol : TelmeDor.TouchEventControl
    {
        /// <summary>
        /// Két kor ütközését számolja ki
        /// </summary>
        /// <param name="circle1">első kor</param>
        /// <param name="circle2">másodk kro</param>
        private bool intersects(CircleType circle1, CircleType circle2)
        {
            PointF point1, point2;
            double d = circle1.x - circle2.x;
            double yd = circle1.y - circle2.y;
            double d2 = Math.Sqrt(d * d + yd * yd);
            if (d2 > (circle1.r + circle2.r))
            {
                point1 = new PointF(float.NaN, float.NaN);
                point2 = new PointF(float.NaN, float.NaN);
                return false;
            }
            if (d2 < Math.Abs(circle1.r - circle2.r))
            {
                point1 = new PointF(float.NaN, float.NaN);
                point2 = new PointF(float.NaN, float.NaN);
                return false;
            }
            if ((d2 == 0) && (circle1.r == circle2.r))
            {
                point1 = new PointF(float.NaN, float.NaN);
                point2 = new PointF(float.NaN, float.NaN);
                return false;
            }
            double a = ((circle1.r * circle1.r) - (circle2.r * circle2.r) + (d2 * d2)) / (2.0 * d2);
            double b = Math.Sqrt((circle1.r * circle1.r) -( a * a));
            double x = circle1.x + (a * (circle2.x - circle1.x) / d2);
            double y = circle1.y + (a * (circle2.y - circle1.y) / d2);
            point1 = new PointF((float)(x + (b * (circle2.y - circle1.y) / d2)), (float)(y - (b * (circle2.x - circle1.x) / d2)));
            point2 = new PointF((float)(x - (b * (circle2.y - circle1.y) / d2)), (float)(y + (b * (circle2.x - circle1.x) / d2)));
            return true;
        }
        /// <summary>
        /// Segment rectangle intersect
        /// </summary>
        /// <param name="a_rectangleMinX">Rectangle minimum x</param>
        /// <param name="a_rectangleMinY">Rectangle minimum y</param>
        /// <param name="a_rectangleMaxX">Rectangle maximum x</param>
        /// <param name="a_rectangleMaxY">Rectangle maximum y</param>
        /// <param name="a_p1x">Segment 1 start x</param>
        /// <param name="a_p1y">Segment 1 start y</param>
        /// <param name="a_p2x">Segment 2 end x</param>
        /// <param name="a_p2y">Segment 2 end y</param>
        /// <returns>true if there is an intersection</returns>
        /// <see>http://perldoc.perl.org/Graphics/RasterHelper.html</see>
        /// <see>http://www.cs.helsinki.fi/group/goa/mallinnus/lines/liang.html</see>
        private bool SegmentIntersectRectangle(double a_rectangleMinX, double a_rectangleMinY,double a_rectangleMaxX, double a_rectangleMaxY,double a_p1x, double a_p1y, double a_p2x, double a_p2y)
        {

            double minX = a_p1x;
            double maxX = a_p2x;
            if (a_p1x > a_p2x)
            {
                minX = a_p2x;
                maxX = a_p1x;
            }
            if (maxX > a_rectangleMaxX)
            {
                maxX = a_rectangleMaxX;
            }
            if (minX < a_rectangleMinX)
            {
                minX = a_rectangleMinX;
            }
            if (minX > maxX)
            {
                return false;
            }

            double minY = a_p1y;
            double maxY = a_p2y;
            double dx = a_p2x - a_p1x;
            if (Math.Abs(dx) > 0.0000001)
            {
                double m = (a_p2y - a_p1y) / dx;
                double b = a_p1y - (m * a_p1x);
                minY = (m * minX) + b;
                maxY = (m * maxX) + b;
            }

            if (minY > maxY)
            {
                double tmp = maxY;
                maxY = minY;
                minY = tmp;
            }

            if (maxY > a_rectangleMaxY)
            {
                maxY = a_rectangleMaxY;
            }
            if (minY < a_rectangleMinY)
            {
                minY = a_rectangleMinY;
            }

            if (minY > maxY)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// KOvetkozo illeszkedő pont keresése the fontos pont akkor ha a furolista mukodik
        /// </summary>
        /// <param name="next">keresuank e ele vagy a mellete</param>
        /// <param name="bPolyCont">ha igaz akkor a mellette nem keres</param>
        private bool SetClickNextPoint(bool next, bool bPolyCont)
        {
            try
            {
                if (fDxfTextGraph == null || this.fDxfTextGraph.GraphSelectListIndex.Count == 0)
                {
                    return false;
                }

                int j = this.fDxfTextGraph.GraphSelectListIndex[this.fDxfTextGraph.GraphSelectListIndex.Count - 1];
                bool flag = this.fDxfTextGraph.GraphSelectList[this.fDxfTextGraph.GraphSelectList.Count - 1];
                double x;
                double y;
                if (next)
                {
                    if (flag)
                    {
                        x = this.fDxfTextGraph.GraphObjectList[j].EndPoint.X;
                        y = this.fDxfTextGraph.GraphObjectList[j].EndPoint.Y;
                    }
                    else
                    {
                        x = this.fDxfTextGraph.GraphObjectList[j].StartPoint.X;
                        y = this.fDxfTextGraph.GraphObjectList[j].StartPoint.Y;
                    }
                }
                else
                {
                    if (this.fDxfTextGraph.GraphSelectList.Count < 2)
                    {
                        return false;
                    }
                    int num2 = this.fDxfTextGraph.GraphSelectListIndex[this.fDxfTextGraph.GraphSelectListIndex.Count - 2];
                    flag = this.fDxfTextGraph.GraphSelectList[this.fDxfTextGraph.GraphSelectList.Count - 2];
                    if (flag)
                    {
                        x = this.fDxfTextGraph.GraphObjectList[num2].EndPoint.X;
                        y = this.fDxfTextGraph.GraphObjectList[num2].EndPoint.Y;
                    }
                    else
                    {
                        x = this.fDxfTextGraph.GraphObjectList[num2].StartPoint.X;
                        y = this.fDxfTextGraph.GraphObjectList[num2].StartPoint.Y;
                    }
                    if ((bPolyCont == true) && (this.fDxfTextGraph.GraphObjectList[num2].PolyIndex > -1))
                    {
                        int Prob = this.fDxfTextGraph.GraphObjectList[num2].PolyIndex;
                        int CtrlNum = this.fDxfTextGraph.GraphObjectList[num2].SplineDef.CtrlNum;
                        if (!((Prob == 0) || (Prob == CtrlNum)))
                        {

                            int index2 = num2;
                            bool bb = false;
                            bool aa = (this.fDxfTextGraph.GraphObjectList[j].PolyIndex >= 0) && (this.fDxfTextGraph.GraphObjectList[j].SplineDef.CtrlNum == CtrlNum);
                            bool cc = true;
                            if (aa)
                            {
                                if (this.fDxfTextGraph.GraphObjectList[index2].PolyIndex != Prob)
                                {
                                    bb = true;
                                }
                                if (bb)
                                {
                                    cc = this.fDxfTextGraph.GraphObjectList[index2].PolyIndex < Prob;
                                }
                            }
                            for (int i = this.fDxfTextGraph.GraphSelectListIndex.Count - 2; i >= 0; i--)
                            {
                                index2 = this.fDxfTextGraph.GraphSelectListIndex[i];
                                if (!bb)
                                {
                                    if ((this.fDxfTextGraph.GraphObjectList[index2].PolyIndex >= 0) && (this.fDxfTextGraph.GraphObjectList[index2].SplineDef.CtrlNum == CtrlNum))
                                    {
                                        if (this.fDxfTextGraph.GraphObjectList[index2].PolyIndex != Prob)
                                        {
                                            bb = true;
                                        }
                                        if (bb)
                                        {
                                            cc = this.fDxfTextGraph.GraphObjectList[index2].PolyIndex < Prob;
                                        }
                                    }
                                }
                                if ((cc && (this.fDxfTextGraph.GraphObjectList[index2].PolyIndex == 0)) || ((!cc && (this.fDxfTextGraph.GraphObjectList[index2].PolyIndex == CtrlNum))))
                                {
                                    if (i > 0)
                                    {
                                        index2 = this.fDxfTextGraph.GraphSelectListIndex[--i];
                                    }
                                    flag = this.fDxfTextGraph.GraphSelectList[i];
                                    if (flag)
                                    {
                                        x = this.fDxfTextGraph.GraphObjectList[index2].EndPoint.X;
                                        y = this.fDxfTextGraph.GraphObjectList[index2].EndPoint.Y;
                                    }
                                    else
                                    {
                                        x = this.fDxfTextGraph.GraphObjectList[index2].StartPoint.X;
                                        y = this.fDxfTextGraph.GraphObjectList[index2].StartPoint.Y;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
                bool result = false;
                int index = 0;
                int num4 = 0;
                int num5 = 0;
                double num6 = 0.0;
                int num7 = this.fDxfTextGraph.GraphObjectList.Count * this.fDxfTextGraph.GraphObjectList.Count;
                for (num4 = j + 1; num4 < num7; num4++)
                {
                    num5++;
                    index = num4 % this.fDxfTextGraph.GraphObjectList.Count;
                    if (!this.fDxfTextGraph.GraphSelectListIndex.Contains(index))
                    {
                        if (this.fDxfTextGraph.GraphObjectList[index].Layer != null)
                        {
                            if (LayerList[this.fDxfTextGraph.GraphObjectList[index].Layer].Visible == false)
                            {
                                if (num5 > this.fDxfTextGraph.GraphObjectList.Count)
                                {
                                    break;
                                }
                                continue;
                            }
                        }
                        double right = x - this.fDxfTextGraph.GraphObjectList[index].StartPoint.X;
                        num6 = y - this.fDxfTextGraph.GraphObjectList[index].StartPoint.Y;

                        #region QQQQQ
                        if (Math.Abs(right) < minToleranceValue && Math.Abs(num6) < minToleranceValue)
                        {
                            num5 = 0;
                            if (!next)
                            {
                                int num8 = this.fDxfTextGraph.GraphSelectListIndex[this.fDxfTextGraph.GraphSelectListIndex.Count - 1];
                                this.fDxfTextGraph.GraphSelectListIndex.RemoveAt(this.fDxfTextGraph.GraphSelectListIndex.Count - 1);
                                this.fDxfTextGraph.GraphSelectList.RemoveAt(this.fDxfTextGraph.GraphSelectList.Count - 1);
                                if ((bPolyCont == true) && 
                                    (this.fDxfTextGraph.GraphObjectList[num8].PolyIndex > -1) &&
                                    (this.fDxfTextGraph.GraphSelectListIndex.Count > 0))
                                {
                                    DelPolyLineIndexsFromSelectList(num8);

                                }
                                
                            }
                            this.fDxfTextGraph.GraphSelectListIndex.Add(index);
                            this.fDxfTextGraph.GraphSelectList.Add(true);
                            x = this.fDxfTextGraph.GraphObjectList[index].EndPoint.X;
                            y = this.fDxfTextGraph.GraphObjectList[index].EndPoint.Y;
                            result = true;
                            if ((this.fDxfTextGraph.GraphObjectList[index].PolyIndex > -1) & (bPolyCont == true))
                            {
                                int num9 = this.fDxfTextGraph.GraphObjectList[index].PolyIndex;
                                int num10 = this.fDxfTextGraph.GraphObjectList[index].SplineDef.CtrlNum;
                                if (num9 == 0)
                                {
                                    for (int num11 = index + 1; num11 < this.fDxfTextGraph.GraphObjectList.Count; num11++)
                                    {
                                        if (this.fDxfTextGraph.GraphObjectList[num11].PolyIndex != ((num11 - index) + num9))
                                        {
                                            break;
                                        }
                                        this.fDxfTextGraph.GraphSelectListIndex.Add(num11);
                                        this.fDxfTextGraph.GraphSelectList.Add(true);
                                        x = this.fDxfTextGraph.GraphObjectList[num11].EndPoint.X;
                                        y = this.fDxfTextGraph.GraphObjectList[num11].EndPoint.Y;
                                        if (this.fDxfTextGraph.GraphObjectList[num11].PolyIndex == num10)
                                        {
                                            break;
                                        }
                                    }
                                }
                                else if (num9 == num10)
                                {
                                    for (int num12 = index - 1; num12 >= 0; num12--)
                                    {
                                        if (this.fDxfTextGraph.GraphObjectList[num12].PolyIndex != ((num12 - index) + num9))
                                        {
                                            break;
                                        }
                                        this.fDxfTextGraph.GraphSelectListIndex.Add(num12);
                                        this.fDxfTextGraph.GraphSelectList.Add(true);
                                        x = this.fDxfTextGraph.GraphObjectList[num12].EndPoint.X;
                                        y = this.fDxfTextGraph.GraphObjectList[num12].EndPoint.Y;
                                        if (this.fDxfTextGraph.GraphObjectList[num12].PolyIndex == 0)
                                        {
                                            break;
                                        }
                                    }
                                }
                                else if (flag)
                                {
                                    for (int num13 = index + 1; num13 < this.fDxfTextGraph.GraphObjectList.Count; num13++)
                                    {
                                        if (this.fDxfTextGraph.GraphObjectList[num13].PolyIndex != ((num13 - index) + num9))
                                        {
                                            break;
                                        }
                                        this.fDxfTextGraph.GraphSelectListIndex.Add(num13);
                                        this.fDxfTextGraph.GraphSelectList.Add(true);
                                        x = this.fDxfTextGraph.GraphObjectList[num13].EndPoint.X;
                                        y = this.fDxfTextGraph.GraphObjectList[num13].EndPoint.Y;
                                        if (this.fDxfTextGraph.GraphObjectList[num13].PolyIndex == num10)
                                        {
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    for (int num14 = index - 1; num14 >= 0; num14--)
                                    {
                                        if (this.fDxfTextGraph.GraphObjectList[num14].PolyIndex != ((num14 - index) + num9))
                                        {
                                            break;
                                        }
                                        this.fDxfTextGraph.GraphSelectListIndex.Add(num14);
                                        this.fDxfTextGraph.GraphSelectList.Add(true);
                                        x = this.fDxfTextGraph.GraphObjectList[num14].EndPoint.X;
                                        y = this.fDxfTextGraph.GraphObjectList[num14].EndPoint.Y;
                                        if (this.fDxfTextGraph.GraphObjectList[num14].PolyIndex == 0)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                            break;
                        }
                        #endregion

                        right = x - this.fDxfTextGraph.GraphObjectList[index].EndPoint.X;
                        num6 = y - this.fDxfTextGraph.GraphObjectList[index].EndPoint.Y;
                        #region QQQQQ
                        if (Math.Abs(right) < minToleranceValue && Math.Abs(num6) < minToleranceValue)
                        {
                            num5 = 0;
                            if (!next)
                            {
                                int num15 = this.fDxfTextGraph.GraphSelectListIndex[this.fDxfTextGraph.GraphSelectListIndex.Count - 1];
                                this.fDxfTextGraph.GraphSelectListIndex.RemoveAt(this.fDxfTextGraph.GraphSelectListIndex.Count - 1);
                                this.fDxfTextGraph.GraphSelectList.RemoveAt(this.fDxfTextGraph.GraphSelectList.Count - 1);
                                if ((bPolyCont == true) && 
                                    (this.fDxfTextGraph.GraphObjectList[num15].PolyIndex > -1) &&
                                    (this.fDxfTextGraph.GraphSelectListIndex.Count > 0))
                                {
                                    DelPolyLineIndexsFromSelectList(num15);
                                }
                            }
                            this.fDxfTextGraph.GraphSelectListIndex.Add(index);
                            this.fDxfTextGraph.GraphSelectList.Add(false);
                            x = this.fDxfTextGraph.GraphObjectList[index].StartPoint.X;
                            y = this.fDxfTextGraph.GraphObjectList[index].StartPoint.Y;
                            result = true;
                            if ((this.fDxfTextGraph.GraphObjectList[index].PolyIndex > -1) & (bPolyCont == true))
                            {
                                int num16 = this.fDxfTextGraph.GraphObjectList[index].PolyIndex;
                                int num17 = this.fDxfTextGraph.GraphObjectList[index].SplineDef.CtrlNum;
                                if (num16 == 0)
                                {
                                    for (int num18 = index + 1; num18 < this.fDxfTextGraph.GraphObjectList.Count; num18++)
                                    {
                                        if (this.fDxfTextGraph.GraphObjectList[num18].PolyIndex != ((num18 - index) + num16))
                                        {
                                            break;
                                        }
                                        this.fDxfTextGraph.GraphSelectListIndex.Add(num18);
                                        this.fDxfTextGraph.GraphSelectList.Add(false);
                                        x = this.fDxfTextGraph.GraphObjectList[num18].EndPoint.X;
                                        y = this.fDxfTextGraph.GraphObjectList[num18].EndPoint.Y;
                                        if (this.fDxfTextGraph.GraphObjectList[num18].PolyIndex == num17)
                                        {
                                            break;
                                        }
                                    }
                                }
                                else if (num16 == num17)
                                {
                                    for (int num19 = index - 1; num19 >= 0; num19--)
                                    {
                                        if (this.fDxfTextGraph.GraphObjectList[num19].PolyIndex != ((num19 - index) + num16))
                                        {
                                            break;
                                        }
                                        this.fDxfTextGraph.GraphSelectListIndex.Add(num19);
                                        this.fDxfTextGraph.GraphSelectList.Add(false);
                                        x = this.fDxfTextGraph.GraphObjectList[num19].EndPoint.X;
                                        y = this.fDxfTextGraph.GraphObjectList[num19].EndPoint.Y;
                                        if (this.fDxfTextGraph.GraphObjectList[num19].PolyIndex == 0)
                                        {
                                            break;
                                        }
                                    }
                                }
                                else if (flag)
                                {
                                    for (int num20 = index + 1; num20 < this.fDxfTextGraph.GraphObjectList.Count; num20++)
                                    {
                                        if (this.fDxfTextGraph.GraphObjectList[num20].PolyIndex != ((num20 - index) + num16))
                                        {
                                            break;
                                        }
                                        this.fDxfTextGraph.GraphSelectListIndex.Add(num20);
                                        this.fDxfTextGraph.GraphSelectList.Add(false);
                                        x = this.fDxfTextGraph.GraphObjectList[num20].EndPoint.X;
                                        y = this.fDxfTextGraph.GraphObjectList[num20].EndPoint.Y;
                                        if (this.fDxfTextGraph.GraphObjectList[num20].PolyIndex == num17)
                                        {
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    for (int num21 = index - 1; num21 >= 0; num21--)
                                    {
                                        if (this.fDxfTextGraph.GraphObjectList[num21].PolyIndex != ((num21 - index) + num16))
                                        {
                                            break;
                                        }
                                        this.fDxfTextGraph.GraphSelectListIndex.Add(num21);
                                        this.fDxfTextGraph.GraphSelectList.Add(false);
                                        x = this.fDxfTextGraph.GraphObjectList[num21].EndPoint.X;
                                        y = this.fDxfTextGraph.GraphObjectList[num21].EndPoint.Y;
                                        if (this.fDxfTextGraph.GraphObjectList[num21].PolyIndex == 0)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                            break;
                        }
                        #endregion

                        if (this.fDxfTextGraph.GraphSelectListIndex.Count == this.fDxfTextGraph.GraphObjectList.Count)
                        {
                            break;
                        }
                    }
                    if (num5 > this.fDxfTextGraph.GraphObjectList.Count)
                    {
                        break;
                    }
                }
                if (result)
                {
                    CalcGraphObjectList(true, true, false);
                }
                else if (next)
                {
                    TelmeDor.VELRETORMessageBox.Show(this, FDXFConvert_Language.WindowElementNoMore);
                }
                return result;
            }
            catch (Exception e)
            {
                TelmeDor.VELRETOREventClass.EventSetMsgFromCSharpFire(0, TelmeDor.VELRETOREventClass.LogLevel.Error, 902, "DxfControl SetClickNextPoint: " + e.Message);
            }
            return false;
        }
        /// <summary>
        /// időzítő a zoomacioa szabályzása miatt
        /// </summary>
        /// <param name="sender">küldöő</param>
        /// <param name="e">esemény</param>
        private void timerZoom_Tick(object sender, EventArgs e)
        {
            timerZoom.Enabled = false;
            this.Invalidate();
        }
        /// <summary>
        /// Grid vonalak rajzoltatása
        /// </summary>
        public void DrawGridLines()
        {
            if (GridLinesDrawAfterPaint == true)
            {
                if (gridPen == null)
                {
                    gridPen = new Pen(SystemColors.Control);
                    myGridText = new SolidBrush(SystemColors.WindowText);
                    fontGrid = new Font("Arial",8, FontStyle.Regular);
                }
                this.Invalidate();
                return;
            }
            if (VisibleGridLines)
            {
                if (this.fDxfTextGraph != null)
                {

                    this.fDxfTextGraph.DrawGridlines();
                    this.bitmapBuffer0 = fDxfTextGraph.GetBitmap();
                    this.Invalidate();
                }
            }
            else
            {
                CalcGraphObjectListOnlyGraph();
            }
        }
        /// <summary>
        /// Rajzoláshoz rajzolauk rácsot de csak akkor ha a puhuzássorán nem csak a paint eseményből jutunk el hozzá.
        /// </summary>
        /// <param name="e">Paint esemény PainEventArgs</param>
        private void DrawGridLines(PaintEventArgs e)
        {
            if (GridLinesDrawAfterPaint == false)
            {
                return;
            }
            if ((this.fDxfTextGraph != null) && (this.fDxfTextGraph.GetRatio != 0.0))
            {
                if (gridPen == null)
                {
                    gridPen = new Pen(SystemColors.Control);
                    myGridText = new SolidBrush(SystemColors.WindowText);
                    fontGrid = new Font("Arial", 8, FontStyle.Regular);
                }
                double num = (this.ClientSizeMain.Width - ((this.fDxfTextGraph.maxX - this.fDxfTextGraph.minX) * this.fDxfTextGraph.GetRatio)) / 2.0;
                double num2 = (this.ClientSizeMain.Height - ((this.fDxfTextGraph.maxY - this.fDxfTextGraph.minY) * this.fDxfTextGraph.GetRatio)) / 2.0;
                DoublePoint pt;
                pt.X = (((0.0 - fDxfTextGraph.GetZoomOffsetX) - num) / this.fDxfTextGraph.GetRatio) +
                    this.fDxfTextGraph.minX;
                pt.Y = (((0.0 + fDxfTextGraph.GetZoomOffsetY) - num2) / this.fDxfTextGraph.GetRatio) +
                    this.fDxfTextGraph.minY;
                pt.X -= this.fDxfTextGraph.OrigoPoint.X;
                pt.Y -= this.fDxfTextGraph.OrigoPoint.Y;
                DoublePoint point2;
                point2.X = (((this.ClientSizeMain.Width - fDxfTextGraph.GetZoomOffsetX) - num) /
                    this.fDxfTextGraph.GetRatio) + this.fDxfTextGraph.minX;
                point2.Y = (((this.ClientSizeMain.Height + fDxfTextGraph.GetZoomOffsetY) - num2) /
                    this.fDxfTextGraph.GetRatio) + this.fDxfTextGraph.minY;
                point2.X -= this.fDxfTextGraph.OrigoPoint.X;
                point2.Y -= this.fDxfTextGraph.OrigoPoint.Y;
                double d = point2.X - pt.X;
                double num5 = 0.0;
                double num6 = 1.0;
                float left = 10f;
                float y = 10f;
                float num9 = 20f;
                int resultA = 0;
                int resultB = 0;
                double num12 = 0.0;
                double num13 = 0.0;
                double num14 = 0.0;
                if (this.ClientSizeMain.Width > 0)
                {
                    num5 = d / ((double)this.ClientSizeMain.Width);
                    double num16 = 20.0 * num5;
                    string str = num16.ToString("F10", nfi);
                    int index = str.IndexOf(".");
                    if (index > -1)
                    {
                        double num18 = 1.0;
                        if (num16 >= 1.0)
                        {
                            num18 = Math.Pow(10.0, index - 1);
                        }
                        else
                        {
                            int num19 = 0;
                            foreach (char ch in str)
                            {
                                if ((num19 > index) && (ch != '0'))
                                {
                                    break;
                                }
                                num19++;
                            }
                            num18 = Math.Pow(10.0, (-num19 + 1));
                        }
                        double num20 = num18 * 1.0;
                        double num21 = num18 * 2.0;
                        double num22 = num18 * 4.0;
                        if (((double)(num22 / num5)) < 50.0)
                        {
                            num21 = num18 * 10.0;
                            if (((double)(num22 / num5)) > 10.0)
                            {
                                num6 = num22;
                            }
                            else
                            {
                                num6 = num21;
                            }
                        }
                        else if ((((double)(num21 / num5)) < 50.0) && (((double)(num21 / num5)) > 10.0))
                        {
                            num6 = num21;
                        }
                        else
                        {
                            if (((double)(num20 / num5)) < 10.0)
                            {
                                num20 = num18 * 0.4f;
                            }
                            num6 = num20;
                        }
                        num9 = (float)(num6 / num5);
                        d = pt.X - (((int)(pt.X / num6)) * num6);
                        num12 = pt.X - d;
                        if (num12 < pt.X)
                        {
                            d = pt.X - ((((int)(pt.X / num6)) + 1) * num6);
                            num12 = pt.X - d;
                        }
                        double num26 = num12 - (((int)(num12 / (num6 * 5.0))) * (num6 * 5.0));
                        num14 = num26 / num6;
                        resultA = Convert.ToInt32(num14);
                        num12 -= num26;
                        if (num12 < pt.X)
                        {
                            num12 += num6 * 5.0;
                            if (resultA < 0)
                            {
                                resultA += 5;
                            }
                            else
                            {
                                resultA = 5 - resultA;
                            }
                        }
                        if (d < 0.0)
                        {
                            d *= -1.0;
                        }
                        if (resultA < 0)
                        {
                            resultA *= -1;
                        }
                        resultA = resultA % 5;
                        left = (float)(d / num5);
                        d = point2.Y - (((int)(point2.Y / num6)) * num6);
                        num13 = point2.Y - d;
                        if (num13 > point2.Y)
                        {
                            d = point2.Y - ((((int)(point2.Y / num6)) - 1) * num6);
                            num13 = point2.Y - d;
                        }
                        double num27 = num13 - (((int)(num13 / (num6 * 5.0))) * (num6 * 5.0));
                        num14 = num27 / num6;
                        resultB = Convert.ToInt32(num14);
                        num13 -= num27;
                        if (num13 > point2.Y)
                        {
                            num13 -= num6 * 5.0;
                            if (resultB < 0)
                            {
                                resultB += 5;
                            }
                            else
                            {
                                resultB = 5 - resultB;
                            }
                        }
                        if (d < 0.0)
                        {
                            d *= -1.0;
                        }
                        if (resultB < 0)
                        {
                            resultB *= -1;
                        }
                        resultB = resultB % 5;
                        y = (float)(d / num5);
                    }
                }
                if (Config.GetDebug && (this.fontGrid != null))
                {
                    e.Graphics.DrawString((num9.ToString() + " " + num6 + " " + pt.X + "/" + point2.Y), this.fontGrid, this.myGridText, 10f, 10f);
                }
                this.sf.Alignment = StringAlignment.Far;
                int num28 = -1;
                float num29 = y;
                float x = left;
                float num31 = left;
                SizeF getPiecesTextSize = this.fDxfTextGraph.GetPiecesTextSize;
                float num32 = 0f;
                int num33 = 100;
                if (num9 > 0f)
                {
                    float num34 = ((float)this.ClientSizeMain.Height) / num9;
                    if ((num34 < 1000f) && (num34 > 99f))
                    {
                        num33 = Convert.ToInt32(num34) + 1;
                    }
                }
                for (int i = 0; i < num33; i++)
                {
                    if ((i % 5) == resultB)
                    {
                        num28++;
                        this.gridPen.Color = SystemColors.ControlDark;
                    }
                    else
                    {
                        this.gridPen.Color = SystemColors.Control;
                    }
                    if (y < getPiecesTextSize.Height)
                    {
                        num32 = getPiecesTextSize.Width;
                    }
                    else
                    {
                        num32 = 0f;
                    }
                    e.Graphics.DrawLine(this.gridPen, ((float)0f), (float)(y + this.topFixHeight), (float)( this.ClientSizeMain.Width - num32), (float)(y + this.topFixHeight));
                    y += num9;
                    if (y >= this.ClientSizeMain.Height)
                    {
                        break;
                    }
                }
                num28 = -1;
                this.sf.Alignment = StringAlignment.Center;
                int resultC = 0;
                int num36 = num33;
                num33 = 100;
                if (num9 > 0)
                {
                    float num35 = ((float)this.ClientSizeMain.Width) / num9;
                    if ((num35 < 1000f) && (num35 > 99f))
                    {
                        num33 = Convert.ToInt32(num35) + 1;
                    }
                }
                for (int k = 0; k < num33; k++)
                {
                    bool flag = (k % 5) == resultA;
                    resultC = 0;
                    if (flag)
                    {
                        resultC = 11;
                        num28++;
                        this.gridPen.Color = SystemColors.ControlDark;
                    }
                    else
                    {
                        this.gridPen.Color = SystemColors.Control;
                    }
                    if (left > (this.ClientSizeMain.Width - getPiecesTextSize.Width))
                    {
                        num32 = getPiecesTextSize.Height;
                    }
                    else
                    {
                        num32 = 0f;
                    }
                    e.Graphics.DrawLine(this.gridPen, left, (float)(topFixHeight + num32), left, (float)((this.ClientSizeMain.Height - resultC) + topFixHeight));
                    left += num9;
                    if (left >= this.ClientSizeMain.Width)
                    {
                        break;
                    }
                    num31 = left;
                }
                y = num29;
                left = x;
                num28 = -1;
                this.sf.Alignment = StringAlignment.Far;
                for (int j = 0; j < num36; j++)
                {
                    bool flag2 = (j % 5) == resultB;
                    if (flag2)
                    {
                        num28++;
                    }
                    if (flag2)
                    {
                        num14 = num13 - ((num28 * 5) * num6);
                        if ((num14 < num6) && (num14 > -num6))
                        {
                            num14 = 0.0;
                        }
                        SizeF sized2 = e.Graphics.MeasureString(num14.ToString(nfi), fontGrid);
                        if (num31 > (this.ClientSizeMain.Width - sized2.Width))
                        {
                            int xByf = Convert.ToInt32(y + topFixHeight);
                            int xBym = Convert.ToInt32(y + topFixHeight + sized2.Height);
                            for (int i = 0; i < 6; i++)
                            {
                                if (!(num31 - (i * num9) > (this.ClientSizeMain.Width - sized2.Width)))
                                {
                                    break;
                                }
                                e.Graphics.DrawLine(Pens.White, num31 - (i * num9), (xByf + 1), num31 - (i * num9), (xBym - 2));
                            }
                        }
                        e.Graphics.DrawString(num14.ToString(nfi), fontGrid, myGridText, this.ClientSizeMain.Width, y + topFixHeight, this.sf);
                    }
                    y += num9;
                    if (y >= this.ClientSizeMain.Height)
                    {
                        break;
                    }
                }
                num28 = -1;
                this.sf.Alignment = StringAlignment.Center;
                for (int m = 0; m < num33; m++)
                {
                    bool flag3 = (m % 5) == resultA;
                    resultC = 0;
                    if (flag3)
                    {
                        num28++;
                    }
                    if (flag3)
                    {
                        num14 = num12 + (num28 * 5 * num6);
                        if ((num14 < num6) && (num14 > -num6))
                        {
                            num14 = 0.0;
                        }
                        e.Graphics.DrawString(num14.ToString(nfi), fontGrid, myGridText, left, ((this.ClientSizeMain.Height - 12) + topFixHeight), this.sf);
                    }
                    left += num9;
                    if (left >= this.ClientSizeMain.Width)
                    {
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Rajzolja a zoolmazott területet
        /// </summary>
        private void DrawZoomArea(PaintEventArgs e)
        {
            if (this.mousePoint.Count > 2)
            {
                for (int i = 1; i < this.mousePoint.Count; i++)
                {
                    e.Graphics.DrawLine(this.penCross, (int)this.mousePoint[i - 1].X, (int)this.mousePoint[i - 1].Y, (int)this.mousePoint[i].X, (int)this.mousePoint[i].Y);
                }
            }
        }
        /// <summary>
        /// Kijelölő téglalap rajzolása 
        /// </summary>
        /// <param name="e">Paint esemény PainEventArgs</param>
        private void DrawSelectRect(PaintEventArgs e)
        {
            int xByf = this.ptAct.X - this.ptStart.X;
            int xBym = this.ptAct.Y - this.ptStart.Y;
            if ((xByf != 0) && (xBym != 0))
            {
                this.penCross.Width = 3f;
                this.penCross.DashStyle = DashStyle.Dash;
                if ((xByf < 0) || (xBym < 0))
                {
                    int x = 0;
                    int y = 0;
                    if (xByf < 0)
                    {
                        x = xByf;
                        xByf = -1 * xByf;
                    }
                    if (xBym < 0)
                    {
                        y = xBym;
                        xBym = -1 * xBym;
                    }
                    e.Graphics.DrawRectangle(this.penCross, (this.ptStart.X + x), (this.ptStart.Y + y), xByf, xBym);
                }
                else
                {
                    e.Graphics.DrawRectangle(this.penCross, this.ptStart.X, this.ptStart.Y, xByf, xBym);
                }
                this.penCross.Width = 1f;
                this.penCross.DashStyle = DashStyle.Solid;
            }
        }
        /// <summary>
        /// Ellenőrzi, hogy a szakasz belelóghat-e a látható ablakba
        /// </summary>
        private bool CheckInWindow(int SPX, int SPY, int EPX, int EPY)
        {
            if ((((SPX < 0) || (SPY < this.topFixHeight)) ||
                ((EPX < 0) || (EPY < this.topFixHeight))) ||
                ((((SPX > this.ClientSizeMain.Width) ||
                (SPY > (this.ClientSizeMain.Height + this.topFixHeight))) ||
                (EPX > this.ClientSizeMain.Width)) || 
                (EPY > (this.ClientSizeMain.Height + this.topFixHeight))))
            {
                if (((SPX < 0) && (EPX < 0)) || ((SPY < this.topFixHeight) && (EPY < this.topFixHeight)))
                {
                    return false;
                }
                if (((SPX > this.ClientSizeMain.Width) && (EPX > this.ClientSizeMain.Width)) || ((SPY > (this.ClientSizeMain.Height + this.topFixHeight)) && (EPY > (this.ClientSizeMain.Height + this.topFixHeight))))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
