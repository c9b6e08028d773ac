/*
 * Tracks, per axis, which point of a bounding box a temporary frame is pinned to, together with
 * the frame's ID and two matrices. Corner sorts eCorner values into their X, Y or Z group, and
 * SelectedCorner keeps one slot per axis in that order. SetSelectedCorner writes a value into its
 * axis slot, and GetSelectedPt turns the three slots into a point for a given box.
 * UpdateSelectedPt clears any slot whose point no longer matches the translation of FrameTrafo.
 */
using System;

using GLVisualizerNET;

namespace GarviNia.ModelTree.DataHandling
{
    /// <summary>
    /// Each test is true only for the four values of its axis; any other value, such as None, fails
    /// all three.
    /// </summary>
    public static class Corner
    {
        public static bool IsX(eCorner type)
        {
            return type == eCorner.X0 || type == eCorner.XM || type == eCorner.XP || type == eCorner.XOrig;
        }

        public static bool IsY(eCorner type)
        {
            return type == eCorner.Y0 || type == eCorner.YM || type == eCorner.YP || type == eCorner.YOrig;
        }

        public static bool IsZ(eCorner type)
        {
            return type == eCorner.Z0 || type == eCorner.ZM || type == eCorner.ZP || type == eCorner.ZOrig;
        }
    }
    public class TempFrameData
    {
        public int ID { get; private set; }
        public eCorner[] SelectedCorner { get; private set; }
        public matH4 Transformation { get; private set; } 
        public matH4 FrameTrafo { get; private set; } 


        public TempFrameData(int iFrameID)
        {
            ID = iFrameID; 
            // Every new frame starts pinned to the origin on all three axes, with slots indexed 0
            // = X, 1 = Y, 2 = Z.
            SelectedCorner = new eCorner[] { eCorner.XOrig, eCorner.YOrig, eCorner.ZOrig };
            Transformation = new matH4();
            FrameTrafo = new matH4();
        }
        public TempFrameData(TempFrameData iData)
        {
            ID = iData.ID;
            // The array is cloned so that later corner changes on either object do not reach the
            // other.
            SelectedCorner = (eCorner[])iData.SelectedCorner.Clone();
            Transformation = new matH4(iData.Transformation);
            FrameTrafo = new matH4(iData.FrameTrafo);
        }

        public void SetSelectedCorner(eCorner iSel)
        {
            // A value outside the twelve axis cases leaves all slots unchanged.
            switch (iSel)
            {
                case eCorner.XM:
                case eCorner.X0:
                case eCorner.XP:
                case eCorner.XOrig:
                    SelectedCorner[0] = iSel;
                    break;
                case eCorner.Y0:
                case eCorner.YM:
                case eCorner.YP:
                case eCorner.YOrig:
                    SelectedCorner[1] = iSel;
                    break;
                case eCorner.ZM:
                case eCorner.Z0:
                case eCorner.ZP:
                case eCorner.ZOrig:
                    SelectedCorner[2] = iSel;
                    break;
            }
        }

        public void SetTrafo(matH4 mx)
        {
            Transformation = mx;
        }

        public void SetFrameTrafo(matH4 mx)
        {
            FrameTrafo = mx;
        }

        /// <summary>
        /// Each axis reads iBBox[axis, 0] for the M choice and iBBox[axis, 1] for the P choice, and
        /// the 0 choice takes their midpoint. For X bounds 2 and 10, XM gives 2, X0 gives 6, XP
        /// gives 10 and XOrig gives 0. A slot holding any other value, such as None, leaves NaN in
        /// that coordinate.
        /// </summary>
        public double[] GetSelectedPt(double[,] iBBox)
        {
            double[] pos = { Double.NaN, Double.NaN, Double.NaN };
            switch (SelectedCorner[0])
            {
                case eCorner.XM:
                    pos[0] = iBBox[0, 0];
                    break;
                case eCorner.X0:
                    pos[0] = (iBBox[0, 0] + iBBox[0, 1]) / 2;
                    break;
                case eCorner.XP:
                    pos[0] = iBBox[0, 1];
                    break;
                case eCorner.XOrig:
                    pos[0] = 0;
                    break;
            }
            switch (SelectedCorner[1])
            {
                case eCorner.YM:
                    pos[1] = iBBox[1, 0];
                    break;
                case eCorner.Y0:
                    pos[1] = (iBBox[1, 0] + iBBox[1, 1]) / 2;
                    break;
                case eCorner.YP:
                    pos[1] = iBBox[1, 1];
                    break;
                case eCorner.YOrig:
                    pos[1] = 0;
                    break;
            }
            switch (SelectedCorner[2])
            {
                case eCorner.ZM:
                    pos[2] = iBBox[2, 0];
                    break;
                case eCorner.Z0:
                    pos[2] = (iBBox[2, 0] + iBBox[2, 1]) / 2;
                    break;
                case eCorner.ZP:
                    pos[2] = iBBox[2, 1];
                    break;
                case eCorner.ZOrig:
                    pos[2] = 0;
                    break;
            }
            return pos;
        }

        /// <summary>
        /// A slot survives only while the translation column of FrameTrafo exactly equals its
        /// selected coordinate; otherwise it becomes None. A slot that is already None yields NaN,
        /// which is unequal to everything, so it stays None.
        /// </summary>
        public void UpdateSelectedPt(double[,] iBBox)
        {
            double[] pos = GetSelectedPt(iBBox);

            if (FrameTrafo.w.X != pos[0])
                SelectedCorner[0] = eCorner.None;
            if (FrameTrafo.w.Y != pos[1])
                SelectedCorner[1] = eCorner.None;
            if (FrameTrafo.w.Z != pos[2])
                SelectedCorner[2] = eCorner.None;
        }
        /// <summary>
        /// Only the ID changes, and the corner selection and both matrices are kept.
        /// </summary>
        public void AttachNewTempFrame(int iNewID)
        {
            ID = iNewID;
        }
    } //end class TempFrameData
}
