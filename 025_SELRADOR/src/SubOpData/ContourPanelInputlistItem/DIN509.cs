/*
 * Holds the DIN509EF table of row values and turns one selected row plus the current tool position
 * into NC contour lines. CalcDin509 reads the first five DataRow columns, turns the three position
 * flags into sign multipliers and returns G1/G2/G3 lines as strings. The object[] conversion emits
 * values in the column order CalcDin509 reads.
 */
using System;

using SELRADOR.MachinePostProc;

namespace SELRADOR.SubOpData.ContourPanelInputlistItem
{
    using System.Collections.Generic;
    using System.Data;

    internal class DIN509
    {
        private double R;
        private double T1;
        private double T2;
        private double F;
        private double G;

        // unused in calcualtion logic
        private double D;

        public DIN509(double r, double t1, double t2, double f, double g, double d)
        {
            this.R = r;
            this.T1 = t1;
            this.T2 = t2;
            this.F = f;
            this.D = d;
            this.G = g;
        }

        /// <summary>
        /// Emits R, T1, T2, F, G, D in that order, so columns 0 to 4 match the indices CalcDin509
        /// reads.
        /// </summary>
        public static implicit operator object[](DIN509 iData)
        {
            return new object[] { iData.R, iData.T1, iData.T2, iData.F, iData.G, iData.D };
        }

        /// <summary>
        /// Returns the moves in order; every line but the last ends with CR LF.
        /// </summary>
        public static List<string> CalcDin509(DataRow dinItem, double xCurrent, double zCurrent, bool SelecTedTipIsF, bool startPtIsCorner, bool dirisLeft, bool posIsExternal)
        {
            var NCTool = new NCCodeRader();
            var x = xCurrent;
            var z = zCurrent;
            double[] CT1 = new double[2], CTR = new double[2], CTG = new double[2], CTR1 = new double[2];
            // leftM is -1 for a leftward direction and +1 otherwise, and inM is +1 for an external
            // position and -1 for an internal one; Z offsets carry leftM and X offsets carry inM,
            // so one set of formulas serves all four cases.
            var leftM = -1;
            if (!dirisLeft)
                leftM = 1;
            var inM = 1;
            if (!posIsExternal)
                inM = -1;
            var FR = 0;
            if (SelecTedTipIsF)
                FR = 1;
            var temp = new List<string>();
            var zc = "Z";
            var xc = "X";

            double R = 0, T1 = 0, T2 = 0, F = 0, G = 0, D = 0;
            R = Convert.ToDouble(dinItem.ItemArray[0]);
            T1 = Convert.ToDouble(dinItem.ItemArray[1]) + 0.05;
            T2 = Convert.ToDouble(dinItem.ItemArray[2]) + 0.025;
            F = Convert.ToDouble(dinItem.ItemArray[3]) + 0.1;

            G = Convert.ToDouble(dinItem.ItemArray[4]);
            // Both branches end at z + leftM·F, so after this step back by F the contour finishes
            // at the original zCurrent.
            if (startPtIsCorner)
            {
                z -= leftM * F;
                CT1[0] = z;
                CT1[1] = x;

                temp.Add("G1 " + zc + NCTool.CommaToDot(CT1[0]) + " " + xc + NCTool.CommaToDot(CT1[1]) + "\r\n");
            }

            // Example with R 0.6, T1 0.2, F 2 (read as T1 0.25, F 2.1), leftM -1, inM 1, z 0, x
            // 20: CTR is Z-0.933 X19.5 (0.25 / tan 15°), CTR1 is Z-1.5 X19.5, CTG is Z-2.1 X20.7,
            // and the sign product -1 selects G2.
            if (FR == 0)
            {
                CTR[0] = z + leftM * T1 / Math.Tan((15d / 180) * Math.PI);
                CTR[1] = x - inM * 2 * T1;
                CTR1[0] = z + leftM * (F - R);
                CTR1[1] = CTR[1];
                CTG[0] = CTR1[0] + leftM * R;
                CTG[1] = CTR1[1] + inM * 2 * R;

                temp.Add("G1 " + zc + NCTool.CommaToDot(CTR[0]) + " " + xc + NCTool.CommaToDot(CTR[1]) + " ,R" + NCTool.CommaToDot(R) + "\r\n");
                temp.Add("G1 " + zc + NCTool.CommaToDot(CTR1[0]) + " " + xc + NCTool.CommaToDot(CTR1[1]) + "\r\n");
                // G2 when exactly one of leftM and inM is negative, G3 otherwise.
                if (leftM * inM == -1)
                {
                    temp.Add("G2 " + zc + NCTool.CommaToDot(CTG[0]) + " " + xc + NCTool.CommaToDot(CTG[1]) + " R" + NCTool.CommaToDot(R));
                }
                else
                {
                    temp.Add("G3 " + zc + NCTool.CommaToDot(CTG[0]) + " " + xc + NCTool.CommaToDot(CTG[1]) + " R" + NCTool.CommaToDot(R));
                }
            }
            else
            {
                // Every point here goes through Rounder, and the last one rises by 2·(R + T2 / tan
                // 8° − T1) on X from the CTR depth.
                CTR[0] = NCTool.Rounder(z + leftM * T1 / Math.Tan((15d / 180) * Math.PI));
                CTR[1] = NCTool.Rounder(x - inM * 2 * T1);
                CTR1[0] = NCTool.Rounder(z + leftM * (F + T2 + R * Math.Tan((8d / 180) * Math.PI)));
                CTR1[1] = NCTool.Rounder(CTR[1]);
                CTG[0] = NCTool.Rounder(z + leftM * F);
                CTG[1] = NCTool.Rounder(CTR[1] + inM * 2 * (R + T2 / Math.Tan((8d / 180) * Math.PI) - T1));
                temp.Add("G1 " + zc + NCTool.CommaToDot(CTR[0]) + " " + xc + NCTool.CommaToDot(CTR[1]) + " ,R" + NCTool.CommaToDot(R) + "\r\n");
                temp.Add("G1 " + zc + NCTool.CommaToDot(CTR1[0]) + " " + xc + NCTool.CommaToDot(CTR1[1]) + " ,R" + NCTool.CommaToDot(R) + "\r\n");
                temp.Add("G1 " + zc + NCTool.CommaToDot(CTG[0]) + " " + xc + NCTool.CommaToDot(CTG[1]));
            }

            return temp;
        }

        public static DIN509[] DIN509EF = new DIN509[]
        {
            new DIN509(0.2, 0.1, 0.1, 1, 0.9, 1.6),
            new DIN509(0.4, 0.2, 0.1, 2, 1.1, 3),
            new DIN509(0.6, 0.2, 0.1, 2, 1.4, 10),
            new DIN509(0.6, 0.3, 0.2, 2.5, 2.1, 18),
            new DIN509(0.8, 0.3, 0.2, 2.5, 2.3, 18),
            new DIN509(1, 0.2, 0.1, 2.5, 1.8, 18),
            new DIN509(1, 0.4, 0.3, 4, 3.2, 80),
            new DIN509(1.2, 0.2, 0.1, 2.5, 2.0, 18),
            new DIN509(1.2, 0.4, 0.3, 4, 3.4, 80),
            new DIN509(1.6, 0.3, 0.2, 4, 3.1, 50),
            new DIN509(2.5, 0.4, 0.3, 5, 4.8, 80),
            new DIN509(4, 0.5, 0.3, 7, 6.4, 125)
        };
    }
}
