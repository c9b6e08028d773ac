/*
 * Holds the DIN76_E table of row values and turns one selected row into NC contour lines.
 * CalcDIN76_E reads P and nomD from a DataRow, then uses type and length to choose further
 * columns. Only type 3 computes points: an optional corner move, two G1 moves and a closing G2 or
 * G3 arc, all offset from the current Z/X position. The object[] conversion flattens a table row
 * into its thirteen values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SELRADOR.MachinePostProc;

namespace SELRADOR.SubOpData.ContourPanelInputlistItem
{
    internal class DIN76
    {
        /// <summary>
        /// Row values as passed to the constructor; CalcDIN76_E works from DataRow columns and
        /// never reads these fields.
        /// </summary>
        public double nomD;
        public double P;
        public double X1max;
        public double X2max;
        public double A1max;
        public double A2max;
        public double A3max;
        public double Dg; // negative direction
        public double G1minA;
        public double G1minB;
        public double G2maxA;
        public double G2maxB;
        public double Rappr;

        public DIN76(double p, double nomd, double x1max, double x2max, double a1max, double a2max, double a3max, double dg, double g1minA, double g1minB, double g2maxA, double g2maxB, double rappr)
        {
            this.nomD = nomd;
            this.P = p;
            this.X1max = x1max;
            this.X2max = x2max;
            this.A1max = a1max;
            this.A2max = a2max;
            this.A3max = a3max;
            this.Dg = dg;
            this.G1minA = g1minA;
            this.G1minB = g1minB;
            this.G2maxA = g2maxA;
            this.G2maxB = g2maxB;
            this.Rappr = rappr;
        }

        /// <summary>
        /// CalcDIN76_E takes column 0 as nomD and column 1 as P, the reverse of the first two
        /// entries here.
        /// </summary>
        public static implicit operator object[](DIN76 iData)
        {
            return new object[] { iData.P, iData.nomD, iData.X1max, iData.X2max, iData.A1max, iData.A2max, iData.A3max, iData.Dg, iData.G1minA, iData.G1minB, iData.G2maxA, iData.G2maxB, iData.Rappr };
        }

        public static List<string> CalcDIN76_E(DataRow selectedDinItem, double xCurrent, double zCurrent, bool startptiscorner, bool dirisLeft, int type, int length)
        {
            var NCTool = new NCCodeRader();
            var x = xCurrent;
            var z = zCurrent;
            double[] CT1 = new double[2], CTR = new double[2], CTR1 = new double[2], CTG = new double[2];
            // left is -1 when dirisLeft and +1 otherwise; it signs every Z offset, while X offsets
            // are added with no sign factor.
            int left = -1;
            if (!dirisLeft)
                left = 1;
  
            var temp = new List<string>();
            var zc = "Z";
            var xc = "X";
            double nomD = 0, P = 0, X1max = 0, X2max = 0, A1max = 0, A2max = 0, A3max = 0, Dg = 0;
            int[] type_length = new int[2];
            type_length[0] = type;
            type_length[1] = length;
            P = Convert.ToDouble(selectedDinItem.ItemArray[1]);
            nomD = Convert.ToDouble(selectedDinItem.ItemArray[0]);
            // Types 1 and 2 only load one value into a local and add no line, so they return an
            // empty list, as does any other type besides 3.
            switch (type_length[0])
            {
                case 1:
                    switch (type_length[1])
                    {
                        case 1:
                            X1max = Convert.ToDouble(selectedDinItem.ItemArray[2]);
                            break;
                        case 2:
                            X2max = Convert.ToDouble(selectedDinItem.ItemArray[3]);
                            break;
                        default:
                            break;
                    }
                    break;
                case 2:
                    switch (type_length[1])
                    {
                        case 1:
                            A1max = Convert.ToDouble(selectedDinItem.ItemArray[4]);
                            break;
                        case 2:
                            A2max = Convert.ToDouble(selectedDinItem.ItemArray[5]);
                            break;
                        case 3:
                            A3max = Convert.ToDouble(selectedDinItem.ItemArray[6]);
                            break;
                        default:
                            break;
                    }
                    break;
                case 3:
                    Dg = Convert.ToDouble(selectedDinItem.ItemArray[7]);
                    X1max = Convert.ToDouble(selectedDinItem.ItemArray[2]);
                    // Length 1 reads X2max and A2max from columns 3 and 5, length 2 from columns 4
                    // and 6; any other length leaves both at 0, with X1max and Dg still read.
                    switch (type_length[1])
                    {
                        case 1:
                            X2max = Convert.ToDouble(selectedDinItem.ItemArray[3]);
                            A2max = Convert.ToDouble(selectedDinItem.ItemArray[5]);
                            break;
                        case 2:
                            X2max = Convert.ToDouble(selectedDinItem.ItemArray[4]);
                            A2max = Convert.ToDouble(selectedDinItem.ItemArray[6]);
                            break;
                        default:
                            break;
                    }

                    // CTG lands at z + left·A2max, so stepping back by A2max here makes the
                    // contour end at the original zCurrent.
                    if (startptiscorner)
                    {
                        z -= left * A2max;
                        CT1[0] = z;
                        CT1[1] = x;
                        temp.Add("G1 " + zc + NCTool.CommaToDot(CT1[0]) + " " + xc + NCTool.CommaToDot(CT1[1]) + "\r\n");
                    }
                    
                    // Example with X1max 2.5, X2max 1.25, A2max 2.0, Dg -1.6, left 1, z 0, x 10
                    // and no corner start: CTR is Z0.75 X12.5, CTR1 is Z3.6 X12.5 (2.0 − (−1.6)),
                    // and CTG is Z2 X9.3 (12.5 + 2·(−1.6)).
                    CTR[0] = z + left * (A2max - X2max);
                    CTR[1] = x + X1max;
                    CTR1[0] = z + left * (A2max - Dg);
                    CTR1[1] = x + X1max;
                    CTG[0] = z + left * A2max * 1;
                    CTG[1] = x + X1max + 2 * Dg;

                    // Both ,R on the first G1 and the arc radius print Dg as it is, sign included.
                    temp.Add("G1 " + zc + NCTool.CommaToDot(CTR[0]) + " " + xc + NCTool.CommaToDot(CTR[1]) + " ,R" + NCTool.CommaToDot(Dg) + "\r\n");
                    temp.Add("G1 " + zc + NCTool.CommaToDot(CTR1[0]) + " " + xc + NCTool.CommaToDot(CTR1[1]) + "\r\n");
                    // left is only ever -1 or 1, so exactly one arc line is added: G2 for a
                    // leftward direction, G3 otherwise.
                    if (left == -1)
                    {
                        temp.Add("G2 " + zc + NCTool.CommaToDot(CTG[0]) + " " + xc + NCTool.CommaToDot(CTG[1]) + " R" + NCTool.CommaToDot(Dg));
                    }

                    if (left == 1)
                    {
                        temp.Add("G3 " + zc + NCTool.CommaToDot(CTG[0]) + " " + xc + NCTool.CommaToDot(CTG[1]) + " R" + NCTool.CommaToDot(Dg));
                    }

                    break;
                default:
                    break;
            }

            return temp;
        }

        /// <summary>
        /// Rows in constructor order p, nomd, x1max, x2max, a1max, a2max, a3max, dg, g1minA,
        /// g1minB, g2maxA, g2maxB, rappr; several nominal diameters with the same pitch share
        /// identical dimensions.
        /// </summary>
        public static DIN76[] DIN76_E = new[]
        {
            new DIN76(0.20, 0.0, 0.5, 0.25, 0.6, 0.4, 0.6, -0.3, 0.45, 0.25, 0.7, 0.5, 0.10),
            new DIN76(0.25, 1.0, 0.6, 0.3, 0.75, 0.5, 0.75, -0.4, 0.55, 0.25, 0.9, 0.6, 0.12),
            new DIN76(0.25, 1.2, 0.6, 0.3, 0.75, 0.5, 0.75, -0.4, 0.55, 0.25, 0.9, 0.6, 0.12),
            new DIN76(0.30, 1.4, 0.75, 0.4, 0.9, 0.6, 0.9, -0.5, 0.6, 0.3, 1.05, 0.75, 0.16),
            new DIN76(0.35, 1.6, 0.9, 0.45, 1.05, 0.7, 1.05, -0.6, 0.7, 0.4, 1.2, 0.9, 0.16),
            new DIN76(0.35, 1.7, 0.9, 0.45, 1.05, 0.7, 1.05, -0.6, 0.7, 0.4, 1.2, 0.9, 0.16),
            new DIN76(0.35, 1.8, 0.9, 0.45, 1.05, 0.7, 1.05, -0.6, 0.7, 0.4, 1.2, 0.9, 0.16),
            new DIN76(0.40, 2.0, 1.0, 0.5, 1.2, 0.8, 1.2, -0.7, 0.8, 0.5, 1.4, 1.0, 0.20),
            new DIN76(0.40, 2.3, 1.0, 0.5, 1.2, 0.8, 1.2, -0.7, 0.8, 0.5, 1.4, 1.0, 0.20),
            new DIN76(0.45, 2.2, 1.1, 0.6, 1.35, 0.9, 1.35, -0.7, 1.0, 0.5, 1.6, 1.1, 0.20),
            new DIN76(0.45, 2.5, 1.1, 0.6, 1.35, 0.9, 1.35, -0.7, 1.0, 0.5, 1.6, 1.1, 0.20),
            new DIN76(0.45, 2.6, 1.1, 0.6, 1.35, 0.9, 1.35, -0.7, 1.0, 0.5, 1.6, 1.1, 0.20),
            new DIN76(0.50, 3.0, 1.25, 0.7, 1.5, 1.0, 1.5, -0.8, 1.1, 0.5, 1.75, 1.25, 0.20),            
            new DIN76(0.60, 3.5, 1.5, 0.75, 1.8, 1.2, 1.8, -1.0, 1.2, 0.6, 2.1, 1.5, 0.40),
            new DIN76(0.70, 4.0, 1.75, 0.9, 2.1, 1.4, 2.1, -1.1, 1.5, 0.8, 2.45, 1.75, 0.40),
            new DIN76(0.75, 4.5, 1.9, 1.0, 2.25, 1.5, 2.25, -1.2, 1.6, 0.9, 2.6, 2.0, 0.40),
            new DIN76(0.80, 5.0, 2.0, 1.0, 2.4, 1.6, 3.2, -1.3, 1.7, 0.9, 2.8, 2.0, 0.40),
            new DIN76(1.00, 6.0, 2.5, 1.25, 3.0, 2.0, 4.0, -1.6, 2.1, 1.1, 3.5, 2.5, 0.60),
            new DIN76(1.00, 7.0, 2.5, 1.25, 3.0, 2.0, 4.0, -1.6, 2.1, 1.1, 3.5, 2.5, 0.60),
            new DIN76(1.25, 8.0, 3.2, 1.6, 3.75, 2.5, 5.0, -2.0, 2.7, 1.5, 4.4, 3.2, 0.60),
            new DIN76(1.50, 10.0, 3.8, 1.9, 4.5, 3.0, 6.0, -2.3, 3.2, 1.8, 5.2, 3.8, 0.80),
            new DIN76(1.75, 12.0, 4.3, 2.2, 5.25, 3.5, 7.0, -2.6, 3.9, 2.1, 6.1, 4.3, 1.00),
            new DIN76(2.00, 14.0, 5.0, 2.5, 6.0, 4.0, 8.0, -3.0, 4.5, 2.5, 7, 5.0, 1.00),
            new DIN76(2.00, 16.0, 5.0, 2.5, 6.0, 4.0, 8.0, -3.0, 4.5, 2.5, 7, 5.0, 1.00),
            new DIN76(2.50, 18.0, 6.3, 3.2, 7.5, 5.0, 10.0, -3.6, 5.6, 3.2, 8.7, 6.3, 1.20),
            new DIN76(2.50, 20.0, 6.3, 3.2, 7.5, 5.0, 10.0, -3.6, 5.6, 3.2, 8.7, 6.3, 1.20),
            new DIN76(2.50, 22.0, 6.3, 3.2, 7.5, 5.0, 10.0, -3.6, 5.6, 3.2, 8.7, 6.3, 1.20),
            new DIN76(3.00, 24.0, 7.5, 3.8, 9.0, 6.0, 12.0, -4.4, 6.7, 3.7, 10.5, 7.5, 1.60),
            new DIN76(3.00, 27.0, 7.5, 3.8, 9.0, 6.0, 12.0, -4.4, 6.7, 3.7, 10.5, 7.5, 1.60),
            new DIN76(3.50, 30.0, 9.0, 4.5, 10.5, 7.0, 14.0, -5.0, 7.7, 4.7, 12, 9.0, 1.60),
            new DIN76(3.50, 33.0, 9.0, 4.5, 10.5, 7.0, 14.0, -5.0, 7.7, 4.7, 12, 9.0, 1.60),
            new DIN76(4.00, 36.0, 10.0, 5.0, 12.0, 8.0, 16.0, -5.7, 9.0, 5.0, 14, 10.0, 2.00),
            new DIN76(4.00, 39.0, 10.0, 5.0, 12.0, 8.0, 16.0, -5.7, 9.0, 5.0, 14, 10.0, 2.00),
            new DIN76(4.50, 42.0, 11.0, 5.5, 13.5, 9.0, 18.0, -6.4, 10.5, 5.5, 16, 11.0, 2.00),
            new DIN76(4.50, 45.0, 11.0, 5.5, 13.5, 9.0, 18.0, -6.4, 10.5, 5.5, 16, 11.0, 2.00),
            new DIN76(5.00, 48.0, 12.5, 6.3, 15.0, 10.0, 20.0, -7.0, 11.5, 6.5, 17.5, 12.5, 2.50),
            new DIN76(5.00, 52.0, 12.5, 6.3, 15.0, 10.0, 20.0, -7.0, 11.5, 6.5, 17.5, 12.5, 2.50),
            new DIN76(5.50, 56.0, 14, 7.0, 16.5, 11.0, 22.0, -7.7, 12.5, 7.5, 19, 14.0, 3.20),
            new DIN76(5.50, 60.0, 14, 7.0, 16.5, 11.0, 22.0, -7.7, 12.5, 7.5, 19, 14.0, 3.20),
            new DIN76(6.00, 64.0, 15.0, 7.5, 18.0, 12.0, 24.0, -8.3, 14.0, 8.0, 21, 15.0, 3.20),
            new DIN76(6.00, 68.0, 15.0, 7.5, 18.0, 12.0, 24.0, -8.3, 14.0, 8.0, 21, 15.0, 3.20)
        };
    }
}
