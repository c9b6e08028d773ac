/*
 * Holds the DIN76_I table of row values and turns one selected row into NC contour lines.
 * CalcDIN76_I reads P and nomD, then lets type and length choose the columns. Only type 3 produces
 * output: it first narrows the E2–E3 span to a width derived from E1 and widens it again from Dg
 * if needed. It then emits an optional corner move, two G1 moves and a closing G2 or G3 arc from
 * the current position. The object[] conversion flattens a table row into its eleven values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SELRADOR.MachinePostProc;

namespace SELRADOR.SubOpData.ContourPanelInputlistItem
{
    internal class DIN76I
    {
        /// <summary>
        /// Row values as given to the constructor; CalcDIN76_I reads DataRow columns, not these
        /// fields.
        /// </summary>
        public double nomD;
        public double P;
        public double Dg;
        public double G1minA;
        public double G1minB;
        public double G2maxA;
        public double G2maxB;
        public double Rappr;
        public double E1;
        public double E2;
        public double E3;

        public DIN76I(double p, double nomd, double e1, double e2, double e3, double dg, double g1minA, double g1minB, double g2maxA, double g2maxB, double rappr)
        {
            this.nomD = nomd;
            this.P = p;
            this.E1 = e1;
            this.E2 = e2;
            this.E3 = e3;
            this.Dg = dg;
            this.G1minA = g1minA;
            this.G1minB = g1minB;
            this.G2maxA = g2maxA;
            this.G2maxB = g2maxB;
            this.Rappr = rappr;
        }

        /// <summary>
        /// CalcDIN76_I takes column 0 as nomD and column 1 as P, the reverse of the first two
        /// entries here.
        /// </summary>
        public static implicit operator object[](DIN76I iData)
        {
            return new object[] { iData.P, iData.nomD, iData.E1, iData.E2, iData.E3, iData.Dg, iData.G1minA, iData.G1minB, iData.G2maxA, iData.G2maxB, iData.Rappr };
        }

        public static List<string> CalcDIN76_I(DataRow selectedDinItem, double xCurrent, double zCurrent, bool startptiscorner, bool dirisLeft, int type, int length)
        {
            var temp = new List<string>();
            var zc = "Z";
            var xc = "X";
            var NCTool = new NCCodeRader();
            var x = xCurrent;
            var z = zCurrent;
            double[] CT1 = new double[2], CTR = new double[2], CTR1 = new double[2], CTG = new double[2];
            // left is -1 when dirisLeft and +1 otherwise; it signs Z offsets only, and X offsets
            // are added unsigned.
            int left = -1;
            if (!dirisLeft)
                left = 1;
            double nomD = 0, P = 0, E1 = 0, E2 = 0, E3 = 0, Dg = 0;
            int[] type_length = new int[2];
            type_length[0] =type;
            type_length[1] = length;
            P = Convert.ToDouble(selectedDinItem.ItemArray[1]);
            nomD = Convert.ToDouble(selectedDinItem.ItemArray[0]);
            // Type 1 loads one of E1, E2, E3 by length and type 2 loads nothing; neither adds a
            // line, so both return an empty list, as does any other type besides 3.
            switch (type_length[0])
            {
                case 1:
                    switch (type_length[1])
                    {
                        case 1:
                            E1 = Convert.ToDouble(selectedDinItem.ItemArray[2]);
                            break;
                        case 2:
                            E2 = Convert.ToDouble(selectedDinItem.ItemArray[3]);
                            break;                            
                        case 3:
                            E3 = Convert.ToDouble(selectedDinItem.ItemArray[4]);
                            break;
                        default:
                            break;
                    }
                    break;                    
                case 2:
                    break;
                case 3:
                    // DIN76Form builds the row with shifted fields: 2 dg, 3/4 g1 min A/B, 5/6 g2
                    // max A/B, 7 r. Standard (length 1) takes the A columns, Short the B ones.
                    Dg = Convert.ToDouble(selectedDinItem.ItemArray[7]);
                    E1 = Convert.ToDouble(selectedDinItem.ItemArray[2]);
                    double shift, result_temp;
                    switch (type_length[1])
                    {
                        case 1:
                            E2 = Convert.ToDouble(selectedDinItem.ItemArray[3]);
                            E3 = Convert.ToDouble(selectedDinItem.ItemArray[5]);
                            // Narrows the E2–E3 span to E1·√3/2 (3·E1/2/√3) around its old
                            // midpoint by moving both ends inward by half the excess; with E1 0.5,
                            // E2 4.0, E3 5.2 the target is 0.433, shift 0.3835, giving E2 4.3835
                            // and E3 4.8165.
                            shift = 3 * E1 / 2 / Math.Sqrt(3);
                            shift = (E3 - E2 - shift) / 2;
                            E2 += shift;
                            E3 -= shift;
                            // result_temp is √((Dg·tan 15°)² − E1²/4). If it is at least the
                            // current span, the span is widened symmetrically to exactly
                            // result_temp. When E1/2 exceeds Dg·tan 15°, Math.Sqrt returns NaN,
                            // the comparison is false and the span stays at E1·√3/2.
                            result_temp = Math.Sqrt(Dg * Math.Tan(15d / 180d * Math.PI) * (Dg * Math.Tan(15d / 180d * Math.PI)) - E1 * E1 / 4);
                            if (result_temp >= E3 - E2)
                            {
                                shift = (result_temp - (E3 - E2)) / 2;
                                E2 -= shift;
                                E3 += shift;
                            }                            
                            break;
                        case 2:
                            E2 = Convert.ToDouble(selectedDinItem.ItemArray[4]);
                            E3 = Convert.ToDouble(selectedDinItem.ItemArray[6]);
                            // Same narrowing and widening as length 1, applied to E2 and E3 from
                            // columns 4 and 6.
                            shift = 3 * E1 / 2 / Math.Sqrt(3);
                            shift = (E3 - E2 - shift) / 2;
                            E2 += shift;
                            E3 -= shift;
                            result_temp = Math.Sqrt(Dg * Math.Tan(15d / 180d * Math.PI) * (Dg * Math.Tan(15d / 180d * Math.PI)) - E1 * E1 / 4);
                            if (result_temp >= E3 - E2)
                            {
                                shift = (result_temp - (E3 - E2)) / 2;
                                E2 -= shift;
                                E3 += shift;
                            }                            
                            break;
                        // Any other length leaves E2 and E3 at 0, so the points are built from E1
                        // and Dg alone.
                        default:
                            break;
                    }

                    // CTG lands at z + left·E3, so stepping back by E3 here makes the contour end
                    // at the original zCurrent.
                    if (startptiscorner)
                    {
                        z -= left * E3;
                        CT1[0] = z;
                        CT1[1] = x;
                        temp.Add("G1 " + zc + NCTool.CommaToDot(CT1[0]) + " " + xc + NCTool.CommaToDot(CT1[1]) + "\r\n");
                    }

                    // Example with left 1, z 0, x 10, E1 0.5, adjusted E2 4.3835 and E3 4.8165,
                    // and Dg 0.6: CTR is Z0.433 X10.5, CTR1 is Z4.2165 X10.5, and CTG is Z4.8165
                    // X9.3 (10.5 − 2·0.6).
                    CTR[0] = z + left * (E3 - E2);
                    CTR[1] = x + E1;
                    CTR1[0] = z + left * (E3 - Dg);
                    CTR1[1] = x + E1;
                    CTG[0] = z + left * E3;
                    CTG[1] = x + E1 - 2 * Dg;

                    temp.Add("G1 " + zc + NCTool.CommaToDot(CTR[0]) + " " + xc + NCTool.CommaToDot(CTR[1]) + " ,R" + NCTool.CommaToDot(Dg) + "\r\n");
                    temp.Add("G1 " + zc + NCTool.CommaToDot(CTR1[0]) + " " + xc + NCTool.CommaToDot(CTR1[1]) + "\r\n");
                    // The arc directions are the reverse of CalcDIN76_E: G2 when left is 1, G3
                    // when left is -1.
                    if (left == 1)
                    {
                        temp.Add("G2 " + zc + NCTool.CommaToDot(CTG[0]) + " " + xc + NCTool.CommaToDot(CTG[1]) + " R" + NCTool.CommaToDot(Dg));
                    }

                    if (left == -1)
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
        /// Rows in constructor order p, nomd, e1, e2, e3, dg, g1minA, g1minB, g2maxA, g2maxB,
        /// rappr; several nominal diameters with the same pitch share identical dimensions.
        /// </summary>
        public static DIN76I[] DIN76_I = new[]
        {
            new DIN76I(0.20, 0.0, 1.3, 0.8, 2.0, 0.1, 0.8, 0.5, 1.2, 0.9, 0.1),
            new DIN76I(0.25, 1.0, 1.5, 1.0, 2.4, 0.1, 1.0, 0.6, 1.4, 1.0, 0.12),
            new DIN76I(0.25, 1.2, 1.5, 1.0, 2.4, 0.1, 1.0, 0.6, 1.4, 1.0, 0.12),
            new DIN76I(0.30, 1.4, 1.8, 1.2, 2.9, 0.1, 1.2, 0.75, 1.6, 1.25, 0.16),
            new DIN76I(0.35, 1.6, 2.1, 1.3, 3.3, 0.2, 1.4, 0.9, 1.9, 1.4, 0.16),
            new DIN76I(0.35, 1.7, 2.1, 1.3, 3.3, 0.2, 1.4, 0.9, 1.9, 1.4, 0.16),
            new DIN76I(0.35, 1.8, 2.1, 1.3, 3.3, 0.2, 1.4, 0.9, 1.9, 1.4, 0.16),
            new DIN76I(0.40, 2.0, 2.3, 1.5, 3.7, 0.2, 1.6, 1.0, 2.2, 1.6, 0.20),
            new DIN76I(0.40, 2.3, 2.3, 1.5, 3.7, 0.2, 1.6, 1.0, 2.2, 1.6, 0.20),
            new DIN76I(0.45, 2.2, 2.6, 1.6, 4.1, 0.2, 1.8, 1.1, 2.4, 1.7, 0.20),
            new DIN76I(0.45, 2.5, 2.6, 1.6, 4.1, 0.2, 1.8, 1.1, 2.4, 1.7, 0.20),
            new DIN76I(0.45, 2.6, 2.6, 1.6, 4.1, 0.2, 1.8, 1.1, 2.4, 1.7, 0.20),
            new DIN76I(0.50, 3.0, 2.8, 1.8, 4.5, 0.3, 2, 1.25, 2.7, 2.0, 0.20),
            new DIN76I(0.60, 3.5, 3.4, 2.1, 5.4, 0.3, 2.4, 1.5, 3.3, 2.4, 0.40),
            new DIN76I(0.70, 4.0, 3.8, 2.4, 6.1, 0.3, 2.8, 1.75, 3.8, 2.75, 0.40),
            new DIN76I(0.75, 4.5, 4.0, 2.5, 6.4, 0.3, 3.0, 1.9, 4.0, 2.9, 0.40),
            new DIN76I(0.80, 5.0, 4.2, 2.7, 6.8, 0.3, 3.2, 2.0, 4.2, 3.0, 0.40),
            new DIN76I(1.00, 6.0, 5.1, 3.2, 8.2, 0.5, 4.0, 2.5, 5.2, 3.7, 0.60),
            new DIN76I(1.00, 7.0, 5.1, 3.2, 8.2, 0.5, 4.0, 2.5, 5.2, 3.7, 0.60),
            new DIN76I(1.25, 8.0, 6.2, 3.9, 10.0, 0.5, 5.0, 3.2, 6.7, 4.9, 0.60),
            new DIN76I(1.50, 10.0, 7.3, 4.6, 11.6, 0.5, 6.0, 3.8, 7.8, 5.6, 0.80),
            new DIN76I(1.75, 12.0, 8.3, 5.2, 13.3, 0.5, 7.0, 4.3, 9.1, 6.4, 1.00),
            new DIN76I(2.00, 14.0, 9.3, 5.8, 14.8, 0.5, 8.0, 5.0, 10.3, 7.3, 1.00),
            new DIN76I(2.00, 16.0, 9.3, 5.8, 14.8, 0.5, 8.0, 5.0, 10.3, 7.3, 1.00),
            new DIN76I(2.50, 18.0, 11.2, 7.0, 17.9, 0.5, 10.0, 6.3, 13, 9.3, 1.20),
            new DIN76I(2.50, 20.0, 11.2, 7.0, 17.9, 0.5, 10.0, 6.3, 13, 9.3, 1.20),
            new DIN76I(2.50, 22.0, 11.2, 7.0, 17.9, 0.5, 10.0, 6.3, 13, 9.3, 1.20),
            new DIN76I(3.00, 24.0, 13.1, 8.2, 21.0, 0.5, 12.0, 7.5, 15.2, 10.7, 1.60),
            new DIN76I(3.00, 27.0, 13.1, 8.2, 21.0, 0.5, 12.0, 7.5, 15.2, 10.7, 1.60),
            new DIN76I(3.50, 30.0, 15.2, 9.5, 24.3, 0.5, 14.0, 9.0, 17.7, 12.7, 1.60),
            new DIN76I(3.50, 33.0, 15.2, 9.5, 24.3, 0.5, 14.0, 9.0, 17.7, 12.7, 1.60),
            new DIN76I(4.00, 36.0, 16.8, 10.5, 26.9, 0.5, 16.0, 10.0, 20.0, 14.0, 2.00),
            new DIN76I(4.00, 39.0, 16.8, 10.5, 26.9, 0.5, 16.0, 10.0, 20.0, 14.0, 2.00),
            new DIN76I(4.50, 42.0, 18.4, 11.5, 29.4, 0.5, 18.0, 11.0, 23.0, 16.0, 2.00),
            new DIN76I(4.50, 45.0, 18.4, 11.5, 29.4, 0.5, 18.0, 11.0, 23.0, 16.0, 2.00),
            new DIN76I(5.00, 48.0, 20.8, 13.0, 33.3, 0.5, 20.0, 12.5, 26.0, 18.5, 2.50),
            new DIN76I(5.00, 52.0, 20.8, 13.0, 33.3, 0.5, 20.0, 12.5, 26.0, 18.5, 2.50),
            new DIN76I(5.50, 56.0, 22.4, 14.0, 35.8, 0.5, 22.0, 14.0, 28.0, 20.0, 3.20),
            new DIN76I(5.50, 60.0, 22.4, 14.0, 35.8, 0.5, 22.0, 14.0, 28.0, 20.0, 3.20),
            new DIN76I(6.00, 64.0, 24.0, 15.0, 38.4, 0.5, 24.0, 15.0, 30.0, 21.0, 3.20),
            new DIN76I(6.00, 68.0, 24.0, 15.0, 38.4, 0.5, 24.0, 15.0, 30.0, 21.0, 3.20)
        };
    }
}
