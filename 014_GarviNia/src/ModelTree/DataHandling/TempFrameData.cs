using GLVisualizerNET;

namespace GarviNia.ModelTree.DataHandling
{
    /// <summary>
    /// Corner enum provider
    /// </summary>
    public static class Corner
    {
        /// <summary>
        /// Determine wether eCorner is x coordinate
        /// </summary>
        public static bool IsX(eCorner type)
        {
            return type == eCorner.X0 || type == eCorner.XM || type == eCorner.XP || type == eCorner.XOrig;
        }
        /// <summary>
        /// Determine wether eCorner is y coordinate
        /// </summary>
        public static bool IsY(eCorner type)
        {
            return type == eCorner.Y0 || type == eCorner.YM || type == eCorner.YP || type == eCorner.YOrig;
        }
        /// <summary>
        /// Determine wether eCorner is z coordinate
        /// </summary>
        public static bool IsZ(eCorner type)
        {
            return type == eCorner.Z0 || type == eCorner.ZM || type == eCorner.ZP || type == eCorner.ZOrig;
        }
    }

    /// <summary>
    /// Contains temporary data for a temporary frame node.
    /// Temporary data will be used to display a temporary preview of chosen values.
    /// Data won't be kept future program use.
    /// </summary>
    public class TempFrameData
    {
        #region Properties

        /// <summary>
        /// Reffered FrameNodeID
        /// </summary>
        public int ID { get; private set; }

        /// <summary>
        /// Length of 3, each element refers to an axis
        /// </summary>
        public eCorner[] SelectedCorner { get; private set; }

        /// <summary>
        /// Transformation of selected corner
        /// </summary>
        public matH4 Transformation { get; private set; }

        /// <summary>
        /// Transformation for container node
        /// </summary>
        public matH4 FrameTrafo { get; private set; }
        #endregion

        #region Operations
        /// <summary>
        /// Create temporary data
        /// </summary>
        /// <param name="iFrameID">Frame ID to which temporary data are created</param>
        public TempFrameData(int iFrameID)
        {
            ID = iFrameID;
            SelectedCorner = new eCorner[] { eCorner.XOrig, eCorner.YOrig, eCorner.ZOrig };
            Transformation = new matH4();
            FrameTrafo = new matH4();
        }
        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="iData">Temporary data to be copied</param>
        public TempFrameData(TempFrameData iData)
        {
            ID = iData.ID;
            SelectedCorner = (eCorner[])iData.SelectedCorner.Clone();
            Transformation = new matH4(iData.Transformation);
            FrameTrafo = new matH4(iData.FrameTrafo);
        }

        /// <summary>
        /// Set selected corner while iSel will take autimatically care about wich coordinate is new
        /// </summary>
        /// <param name="iSel">Desired selection</param>
        public void SetSelectedCorner(eCorner iSel)
        {
            switch (iSel)
            {
                case eCorner.XM:
                case eCorner.X0:
                case eCorner.XP:
                case eCorner.XOrig:
                    {
                        SelectedCorner[0] = iSel;
                        break;
                    }
                case eCorner.Y0:
                case eCorner.YM:
                case eCorner.YP:
                case eCorner.YOrig:
                    {
                        SelectedCorner[1] = iSel;
                        break;
                    }
                case eCorner.ZM:
                case eCorner.Z0:
                case eCorner.ZP:
                case eCorner.ZOrig:
                    {
                        SelectedCorner[2] = iSel;
                        break;
                    }
                default: break;
            }
        }
        /// <summary>
        /// Set temporary transformation
        /// </summary>
        /// <param name="mx">Transformation to be set</param>
        public void SetTrafo(matH4 mx)
        {
            Transformation = mx;
        }
        /// <summary>
        /// Set container node transformation
        /// </summary>
        /// <param name="mx">Transformation to be set</param>
        public void SetFrameTrafo(matH4 mx)
        {
            FrameTrafo = mx;
        }

        /// <summary>
        /// Get selected 3D coordinate
        /// </summary>
        /// <param name="iBBox">Bounding box of work object</param>
        /// <returns></returns>
        public double[] GetSelectedPt(double[,] iBBox)
        {
            double[] pt = new double[] { double.NaN, double.NaN, double.NaN };

            switch (SelectedCorner[0])
            {
                case eCorner.XM:
                    {
                        pt[0] = iBBox[0, 0];
                        break;
                    }
                case eCorner.X0:
                    {
                        pt[0] = (iBBox[0, 0] + iBBox[0, 1]) / 2;
                        break;
                    }
                case eCorner.XP:
                    {
                        pt[0] = iBBox[0, 1];
                        break;
                    }
                case eCorner.XOrig:
                    {
                        pt[0] = 0;
                        break;
                    }
            }

            switch (SelectedCorner[1])
            {
                case eCorner.YM:
                    {
                        pt[1] = iBBox[1, 0];
                        break;
                    }
                case eCorner.Y0:
                    {
                        pt[1] = (iBBox[1, 0] + iBBox[1, 1]) / 2;
                        break;
                    }
                case eCorner.YP:
                    {
                        pt[1] = iBBox[1, 1];
                        break;
                    }
                case eCorner.YOrig:
                    {
                        pt[1] = 0;
                        break;
                    }
            }

            switch (SelectedCorner[2])
            {
                case eCorner.ZM:
                    {
                        pt[2] = iBBox[2, 0];
                        break;
                    }
                case eCorner.Z0:
                    {
                        pt[2] = (iBBox[2, 0] + iBBox[2, 1]) / 2;
                        break;
                    }
                case eCorner.ZP:
                    {
                        pt[2] = iBBox[2, 1];
                        break;
                    }
                case eCorner.ZOrig:
                    {
                        pt[2] = 0;
                        break;
                    }
            }

            return pt;
        }

        /// <summary>
        /// Update internal none transformed values
        /// </summary>
        /// <param name="iBBox">Bounding box of work object</param>
        public void UpdateSelectedPt(double[,] iBBox)
        {
            double[] oldPt = GetSelectedPt(iBBox);
            if (FrameTrafo.w.x != oldPt[0])
                SelectedCorner[0] = eCorner.None;
            if (FrameTrafo.w.y != oldPt[1])
                SelectedCorner[1] = eCorner.None;
            if (FrameTrafo.w.z != oldPt[2])
                SelectedCorner[2] = eCorner.None;
        }

        /// <summary>
        /// Should a new frame node be created after new frame default frame is not determined?
        /// </summary>
        /// <param name="iNewID">New ID for this object</param>
        public void AttachNewTempFrame(int iNewID)
        {
            ID = iNewID;
        }
        #endregion
    }
}
