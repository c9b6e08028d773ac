/*
 * Keeps the scene's stock nodes in step with NC stock-change commands. Init stores the shared
 * scene handler, loader and frame handler in static fields, then wraps each stock node ID the
 * scene reports in a tStock, which reads a channel and a park position from the node's rigid-body
 * name. StockChangeCmd decodes a command buffer and picks the node bound to the channel or park
 * position. It builds a work-offset index and name and passes the geometry description to
 * ChangeStockFromNC. That method reads work offsets and rotations, normalizes the bounds and sets
 * a cube, cylinder or STL stock on the node. The last description per node ID is cached in a
 * sorted list that callers can read. A reset flag is set by one call and consumed by ResetStock.
 */
namespace GarviNia.ModelHandling
{
    using System;
    using System.Collections.Generic;
    using GLVisualizerNET;
    using static AlnoTo.Direct.Channel.GraphicsSolid;
    using AlnoTo.Direct.Channel;
    using AlnoTo.Parameters;

    /// <summary>
    /// Class StockHandling.
    /// </summary>
    internal class StockHandling
    {
        /// <summary>
        /// The fb
        /// </summary>
        Feedback fb;

        // vHandler contains a reference to the central 3D interface.
        /// <summary>
        /// The v handler
        /// </summary>
        private static SceneHandler vHandler = null;

        // vLoader contains a reference to the central 3D-scene loader.
        /// <summary>
        /// The v loader
        /// </summary>
        private static SceneLoaderNET vLoader = null;

        // vNode contains a reference to the central 3D-node handler for feature node's.
        /// <summary>
        /// The v node
        /// </summary>
        private static TempNodeHandler vNode = null;

        /// <summary>
        /// All existing stocks (1 per channel + 1 per multi-parkposition + ...)
        /// </summary>
        List<tStock> StockNodes { get; set; } = new List<tStock>();
        /// <summary>
        /// Bool mirroring the reset stock signal
        /// </summary>
        bool ClearStockReq { get; set; } = false;
        /// <summary>
        /// An SortedList with the last properties of the node
        /// </summary>
        SortedList<int, sToolAndWorkStruct> listLastStockData = new SortedList<int, sToolAndWorkStruct>();

        /// <summary>
        /// Initializes a new instance of the <see cref="StockHandling"/> class.
        /// </summary>
        public StockHandling()
        {
        }

        /// <summary>
        /// Initializes the specified i model data.
        /// </summary>
        /// <param name="iModelData">The i model data.</param>
        public void Init(ModellingData iModelData)
        {
            // The three scene references are static, so every StockHandling instance and every
            // tStock share whatever the latest Init stored. tStock constructors use them, which is
            // why they are assigned before LookupStockNodes runs.
            vHandler = iModelData.ScHandler;
            vLoader = iModelData.ScLoader;
            vNode = iModelData.ScNode;
            // fb receives every progress message and error box raised on the stock change path, so
            // it must be set before StockChangeCmd or ResetStock is called.
            fb = iModelData.ModelFeedback;
            // Builds the node list now that the handlers are set. A second Init keeps the existing
            // list, because LookupStockNodes returns early when the list is not empty.
            LookupStockNodes();

        }
        /// <summary>
        /// Lookups the stock nodes.
        /// </summary>
        public void LookupStockNodes()
        {
            // Any exception, including one from a handler that is still null, is caught and only
            // its message read. StockNodes then keeps whatever nodes were added before the
            // failure.
            try
            {
                // A non-empty list makes every later call a no-op, so the list is built from the
                // IDs returned by the first successful call only.
                if (StockNodes.Count > 0)
                    return;
                int[] StockNodeIDs = vHandler.GetStockNodeID();
                matH4 EmptyMatH4 = new matH4();
                for (int i = 0; i < StockNodeIDs.Length; i++)
                {
                    // Each tStock constructor registers an empty cube stock and a coordinate frame
                    // for the node and parses its channel and park position. The list order
                    // follows the order of the returned IDs.
                    StockNodes.Add(new tStock(StockNodeIDs[i]));
                }
            }
            catch (Exception ex)
            {
                string s = ex.Message;
            }
        }
        /// <summary>
        /// Stock adds del change.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="addDel">if set to <c>true</c> [add del].</param>
        /// <returns>System.Boolean.</returns>
        public bool StockAddDelChange(int id, bool addDel)
        {
            // Returns false when no node has the requested ID; otherwise it passes on whatever
            // AddStock or DeleteStock returns.
            bool hasGeom = false;
            int i = -1;
            // Linear search by node ID. Negative IDs are skipped, so a request for -1 never
            // matches a node whose ID is unset.
            for (int k = 0; k < StockNodes.Count; k++)
            {
                if (StockNodes[k].ID >= 0)
                {
                    if (StockNodes[k].ID == id)
                    {
                        i = k;
                        break;
                    }
                }
            }
            if (i > -1)
            {
                // true re-creates the stock and frame through AddStock. false removes the stock
                // from the scene through DeleteStock, which also drops the node's frame ID on
                // success.
                if (addDel)
                    hasGeom = StockNodes[i].AddStock();
                else
                    hasGeom = StockNodes[i].DeleteStock();
            }
            return hasGeom;
        }
        /// <summary>
        /// Stocks the change cmd.
        /// </summary>
        /// <param name="iCmd">The i command.</param>
        /// <param name="iCh">The i ch.</param>
        public void StockChangeCmd(Collision.sCollBuffCmdMultiChElem iCmd, int iCh)
        {
            // The message is shown first without an offset name and is replaced further down once
            // the name is known.
            fb.SetMessage("Loading new stock...", "", false);
            sToolAndWorkStruct sToolAndWorkStructState = new sToolAndWorkStruct();
            {
                // GetToolAndWorkStruct fills the geometry description for the channel. Only when
                // it returns something other than 1 is an STL-type description (BType 3) given D =
                // 0, which keeps the export branch below from being taken.
                int GetReturn = GetToolAndWorkStruct(iCh, ref sToolAndWorkStructState);
                if (GetReturn != 1)
                {
                    if (sToolAndWorkStructState.BType == 3)
                        //if stl GraphicsType set stock diameter to zero. for create not circular plane
                        sToolAndWorkStructState.D = 0;
                }
            }
            sStockDef sStockDefState = new sStockDef();
            {
                // When GetLastStockData does not return 1 the state is zeroed. StockID 0 then
                // disables the park-position match below, and the common work offset is not added.
                int GetReturn = GetLastStockData(iCh, ref sStockDefState);
                if (GetReturn != 1)
                {
                    sStockDefState.SaveRequest = 0;
                    sStockDefState.WorkOffsetCommonUse = false;
                    sStockDefState.StockID = 0;
                }
            }
            // The payload is read as three consecutive 32-bit integers at bytes 0, 4 and 8, so
            // Data needs at least 12 bytes or BitConverter throws. ToolOffs selects the
            // work-offset family and TManP its P number.
            int BufferCmd = BitConverter.ToInt32(iCmd.Data, 0);
            int ToolOffs = BitConverter.ToInt32(iCmd.Data, 4);
            int TManP = BitConverter.ToInt32(iCmd.Data, 8);
            // A non-zero StockID from the last stock data is used as a park position number and
            // compared against tStock.Stock_P.
            int ParkPos = sStockDefState.StockID;
            // Stays 0 when no node matches, so the first entry is used by default.
            int iStockIndex = 0;
            #region StockNodes
            //look at the index in the lists || stockInd !=0 G153->pos is 0
            for (int i = 0; i < StockNodes.Count; i++)
            {
                // A node bound to this channel is taken. Its position in the handler's StockNodeID
                // array becomes the stock index, and the outer loop stops.
                if (StockNodes[i].OriginalCh >= 0)
                {
                    if (StockNodes[i].OriginalCh == iCh)
                    {
                        // The stored index is a position in vHandler.StockNodeID, not in
                        // StockNodes. Later code indexes StockNodes with it, so both must list the
                        // nodes in the same order.
                        int[] index = vHandler.StockNodeID;

                        for (int x = 0; x < index.Length; x++)
                        {
                            if (StockNodes[i].ID == index[x])
                            {
                                iStockIndex = x;
                                break;
                            }
                        }
                        break;
                    }
                }
                // Reached for the same node when its channel does not match. With a park position
                // set, a node whose Stock_P equals it is taken instead, so whichever check hits
                // first in list order decides.
                if (ParkPos > 0)
                {
                    if (StockNodes[i].Stock_P > 0)
                    {
                        if (StockNodes[i].Stock_P == ParkPos)
                        {
                            int[] index = vHandler.StockNodeID;

                            for (int x = 0; x < index.Length; x++)
                            {
                                if (StockNodes[i].ID == index[x])
                                {
                                    iStockIndex = x;
                                    break;
                                }
                            }
                            break;
                        }
                    }
                }
            }
            #endregion
            string iNullPointName = "";
            int indxOffset = 0;

            // Worked examples: ToolOffs 55 gives offset index 1 and name "G55". ToolOffs 154 with
            // TManP 3 gives index 8 and "G54.1 P3". ToolOffs 254 with TManP 3 gives index 107 and
            // "G54.2 P3".
            if (ToolOffs < 60)
            {
                indxOffset = ToolOffs - 54;
                iNullPointName = "G" + ToolOffs.ToString();
            }
            else
            {
                // Any value of 60 or more other than 154 and 254 leaves index 0 and an empty name.
                if (ToolOffs == 154)
                {
                    indxOffset = 5 + TManP;
                    iNullPointName = "G54.1 P" + TManP.ToString();
                }
                else if (ToolOffs == 254)
                {
                    indxOffset = 104 + TManP;
                    iNullPointName = "G54.2 P" + TManP.ToString();
                }
                else
                    indxOffset = 0;
            }

            // BType 4 means no stock. Only the progress message is cleared; no node method is
            // called, so the node keeps its current geometry.
            if (sToolAndWorkStructState.BType == 4) //None
            {
                fb.ClearMessage();
            }
            else
            {
                // An STL-type description with D equal to 1 is an export request. The selected
                // node's current stock is written through SaveStockSTLBin to the file name in the
                // description, and nothing is loaded.
                if (sToolAndWorkStructState.BType == 3 && sToolAndWorkStructState.D == 1)
                {
                    this.Cmd_ExportStock(sToolAndWorkStructState.STLFileName, iStockIndex, true);
                }
                else
                {
                    // The description is cached per node ID before loading and replaces any
                    // earlier entry. GetStockDataList therefore reflects the last requested stock
                    // even if the load below reports an error.
                    if (iStockIndex >= 0 && StockNodes.Count > iStockIndex)
                    {
                        if (this.listLastStockData.ContainsKey(StockNodes[iStockIndex].ID))
                        {
                            int index = this.listLastStockData.IndexOfKey(StockNodes[iStockIndex].ID);
                            this.listLastStockData[StockNodes[iStockIndex].ID] = sToolAndWorkStructState;
                        }
                        else
                            this.listLastStockData.Add(StockNodes[iStockIndex].ID, sToolAndWorkStructState);
                    }

                    // Same message as at the start, now carrying the work-offset name built above.
                    fb.SetMessage("Loading new stock...", iNullPointName, false);
                    string strErrText = "";

                    //Load Stock graphics with correct graphics and Offset
                    ChangeStockFromNC(iCh, iStockIndex, sStockDefState.WorkOffsetCommonUse, sToolAndWorkStructState, false, indxOffset, iNullPointName, ref strErrText);

                    // Collision geometry is refreshed only after the stock has been changed, so it
                    // is built from the new shape.
                    vHandler.UpdateToolStockCollisionGeometry();
                }
            }

        }
        /// <summary>
        /// Changes the stock from nc.
        /// </summary>
        /// <param name="iCh">The i channel.</param>
        /// <param name="iStockIndex">Index of the i stock.</param>
        /// <param name="WorkOffsetCommonUse">if set to <c>true</c> [work offset common use].</param>
        /// <param name="sToolAndWorkStructState">State of the s tool and work structure.</param>
        /// <param name="BaseGraphics">if set to <c>true</c> [base graphics].</param>
        /// <param name="offsInd">The offs ind.</param>
        /// <param name="iNullPointName">Name of the i null point.</param>
        /// <param name="strErrText">The string error text.</param>
        private void ChangeStockFromNC(int iCh, int iStockIndex, bool WorkOffsetCommonUse, sToolAndWorkStruct sToolAndWorkStructState, bool BaseGraphics, int offsInd, string iNullPointName, ref string strErrText)
        {
            // strErrText is cleared on entry and filled only when reading offsets throws. Later
            // failures are reported through fb alone.
            strErrText = "";
            // Work origin from the description. Components that are NaN are replaced by 0 just
            // below.
            vecH4 WorkOrigin = new vecH4((double)sToolAndWorkStructState.WorkOriginX, (double)sToolAndWorkStructState.WorkOriginY, (double)sToolAndWorkStructState.WorkOriginZ, 1);

            float xb1 = sToolAndWorkStructState.Xbmin;
            float yb1 = sToolAndWorkStructState.Ybmin;
            float zb1 = sToolAndWorkStructState.Zbmin;

            float xb2 = sToolAndWorkStructState.Xbmax;
            float yb2 = sToolAndWorkStructState.Ybmax;
            float zb2 = sToolAndWorkStructState.Zbmax;

            // Depth is halved into a radius and Height becomes the length D. The cylinder size
            // list later is {2*rad, 2*rad, |D|}.
            float rad = sToolAndWorkStructState.Depth / 2;
            float D = sToolAndWorkStructState.Height;

            int ch = iCh;
            int erg = 0;
            // Nullpunktverschiebung
            float offsX = 0;
            float offsY = 0;
            float offsZ = 0;
            double val = 0;

            matH4 rotation = new matH4();

            // float.Equals treats NaN as equal to NaN, unlike ==, so these checks do detect unset
            // components.
            if (sToolAndWorkStructState.WorkOriginX.Equals(float.NaN)) WorkOrigin.x = 0;
            if (sToolAndWorkStructState.WorkOriginY.Equals(float.NaN)) WorkOrigin.y = 0;
            if (sToolAndWorkStructState.WorkOriginZ.Equals(float.NaN)) WorkOrigin.z = 0;

            // When only one bound of an axis is given, it is taken as a length and split around
            // the origin. xb1 NaN, xb2 40 and origin x 0 give xb1 20 and xb2 -20, and xb1 40 with
            // xb2 NaN gives the same. When both are NaN the pair is left untouched.
            if (xb1.Equals(float.NaN) && !xb2.Equals(float.NaN))
            {
                xb1 = Math.Abs(xb2) / 2 - (float)WorkOrigin.x;
                xb2 = xb1 - xb2;
            }
            else if (xb2.Equals(float.NaN) && !xb1.Equals(float.NaN))
            {
                float help = Math.Abs(xb1) / 2 - (float)WorkOrigin.x;
                xb2 = help - xb1;
                xb1 = help;
            }
            if (yb1.Equals(float.NaN) && !yb2.Equals(float.NaN))
            {
                yb1 = Math.Abs(yb2) / 2 - (float)WorkOrigin.y;
                yb2 = yb1 - yb2;
            }
            else if (yb2.Equals(float.NaN) && !yb1.Equals(float.NaN))
            {
                float help = Math.Abs(yb1) / 2 - (float)WorkOrigin.y;
                yb2 = help - yb1;
                yb1 = help;
            }

            // Z is not centred: the given length is laid out from the origin height. zb2 30 with
            // zb1 NaN and origin z 0 gives zb1 0 and zb2 -30. zb1 30 with zb2 NaN gives zb2 0 and
            // zb1 -30.
            if (zb1.Equals(float.NaN) && !zb2.Equals(float.NaN))
            {
                zb1 = 0 - (float)WorkOrigin.z;
                zb2 = zb1 - zb2;
            }
            else if (zb2.Equals(float.NaN) && !zb1.Equals(float.NaN))
            {
                zb2 = 0 - (float)WorkOrigin.z;
                zb1 = zb2 - zb1;
            }

            try
            {
                try
                {
                    // BaseGraphics skips the linear work offsets and the gantry rotation;
                    // StockChangeCmd always passes false.
                    if (!BaseGraphics)
                    {
                        // Each base axis contributes its offset only when it is configured (index
                        // above -1) and Get_Offset returns 0. With WorkOffsetCommonUse, the value
                        // at offset index -1 is added on top, e.g. 100 plus 5 gives 105.
                        if (Params.Channel[ch].AxBaseX > -1)
                        {
                            erg = WorkOffsets.Get_Offset(offsInd, Params.Channel[ch].AxBaseX, ref val);
                            if (erg == 0) offsX = (float)val;
                            if (WorkOffsetCommonUse)
                            {
                                erg = WorkOffsets.Get_Offset(-1, Params.Channel[ch].AxBaseX, ref val);
                                if (erg == 0) offsX += (float)val;
                            }
                        }
                        if (Params.Channel[ch].AxBaseY > -1)
                        {
                            erg = WorkOffsets.Get_Offset(offsInd, Params.Channel[ch].AxBaseY, ref val);
                            if (erg == 0) offsY = (float)val;
                            if (WorkOffsetCommonUse)
                            {
                                erg = WorkOffsets.Get_Offset(-1, Params.Channel[ch].AxBaseY, ref val);
                                if (erg == 0) offsY += (float)val;
                            }
                        }
                        if (Params.Channel[ch].AxBaseZ > -1)
                        {
                            erg = WorkOffsets.Get_Offset(offsInd, Params.Channel[ch].AxBaseZ, ref val);
                            if (erg == 0) offsZ = (float)val;
                            if (WorkOffsetCommonUse)
                            {
                                erg = WorkOffsets.Get_Offset(-1, Params.Channel[ch].AxBaseZ, ref val);
                                if (erg == 0) offsZ += (float)val;
                            }
                        }

                        // Gantry channels take their rotation from the work offsets of up to three
                        // rotary axes. The values are read in degrees, converted to radians and
                        // passed to RPY_xyz in axis order 1, 2, 3, and a failed read counts as 0.
                        if (Params.Channel[ch].Type == Params.FormTypeEnum.GANTRY_TYPE)
                        {
                            double off1Val = 0;
                            double off2Val = 0;
                            double off3Val = 0;

                            if (Params.Channel[ch].AxRot1 >= 0)
                            {
                                erg = WorkOffsets.Get_Offset(offsInd, Params.Channel[ch].AxRot1, ref off1Val);
                                if (erg != 0) off1Val = 0;
                            }

                            if (Params.Channel[ch].AxRot2 >= 0)
                            {
                                erg = WorkOffsets.Get_Offset(offsInd, Params.Channel[ch].AxRot2, ref off2Val);
                                if (erg != 0) off2Val = 0;
                            }

                            if (Params.Channel[ch].AxRot3 >= 0)
                            {
                                erg = WorkOffsets.Get_Offset(offsInd, Params.Channel[ch].AxRot3, ref off3Val);
                                if (erg != 0) off3Val = 0;
                            }

                            rotation = vcalc.RPY_xyz((off1Val * (Math.PI / 180)), (off2Val * (Math.PI / 180)), (off3Val * (Math.PI / 180)));
                        }
                    }

                    // Every other channel type takes its rotation from Get_Rotate components 0, 1
                    // and 2, also in degrees, but passes them to RPY_xyz in reverse order. This
                    // block runs even when BaseGraphics is true.
                    if (Params.Channel[ch].Type != Params.FormTypeEnum.GANTRY_TYPE)
                    {
                        double off1Val = 0;
                        double off2Val = 0;
                        double off3Val = 0;

                        erg = WorkOffsets.Get_Rotate(offsInd, 0, ch, ref val);
                        if (erg == 0) off1Val = val;

                        erg = WorkOffsets.Get_Rotate(offsInd, 1, ch, ref val);
                        if (erg == 0) off2Val = val;

                        erg = WorkOffsets.Get_Rotate(offsInd, 2, ch, ref val);
                        if (erg == 0) off3Val = val;
                        rotation = vcalc.RPY_xyz((off3Val) * (Math.PI / 180), (off2Val) * (Math.PI / 180), (off1Val) * (Math.PI / 180));
                    }
                }
                catch (Exception e)
                {
                    // Offset errors are shown but not rethrown. The geometry below is still set
                    // with whatever offsets and rotation were read before the failure.
                    string Message = e.Message;
                    strErrText = Message;
                    fb.MsgBoxShow(Message, "MachineModel exception", Feedback.eMsgType.Error, Feedback.eFbSourceType.StockChangeError);
                }

                // BType is cast directly, so only 0, 1 and 3 select a shape below. Any other value
                // matches no branch, and no node is changed.
                NcStockType iType = (NcStockType)sToolAndWorkStructState.BType;
                string iSTLFileName = sToolAndWorkStructState.STLFileName;

                // setEmpty marks a zero-size stock, and sucessDelete records whether the node's
                // geometry was cleared.
                bool setEmpty = false;
                bool sucessDelete = false;

                if (iType == NcStockType.Cube)
                {
                    // A zero extent on any axis clears the node instead of building a flat cube.
                    if (xb1 - xb2 == 0.0f || yb1 - yb2 == 0.0f || zb1 - zb2 == 0.0f)//double zeroCube
                        setEmpty = true;

                    //Reorder
                    float zmin = 0;
                    float zmax = 0;
                    float ymin = 0;
                    float ymax = 0;
                    float xmin = 0;
                    float xmax = 0;

                    // Each axis pair is sorted so that min is not greater than max, whatever order
                    // the bounds arrived in.
                    if (zb1 > zb2)
                    {
                        zmax = zb1;
                        zmin = zb2;
                    }
                    else
                    {
                        zmax = zb2;
                        zmin = zb1;
                    }
                    if (xb1 < xb2)
                    {
                        xmin = xb1;
                        xmax = xb2;
                    }
                    else
                    {
                        xmin = xb2;
                        xmax = xb1;
                    }
                    if (yb1 < yb2)
                    {
                        ymin = yb1;
                        ymax = yb2;
                    }
                    else
                    {
                        ymin = yb2;
                        ymax = yb1;
                    }
                    // Bounds that start at 0 are re-centred on 0 with their sizes kept. x 0..40, y
                    // 0..20 and z 0..30 become -20..20, -10..10 and -15..15.
                    if (xmin == 0 && ymin == 0 && ((zmin == 0 && zmax > 0) || (zmax == 0 && zmin < 0)))//if correct size of 0 (required for node moving)
                    {
                        //dirty 4.16 when no Stock
                        xmax /= 2;
                        xmin = -xmax;
                        ymax /= 2;
                        ymin = -ymax;
                        zmax /= 2;
                        zmin = -zmax;
                    }
                    else if (xmax == 0 && ymax == 0 && zmax == 0)//if correct size of 0 (required for node moving)
                    {
                        //dirty 4.16 when no Stock
                        xmin /= 2;
                        // Together with the halving on the line above, bounds that end at 0 on all
                        // axes are mirrored around 0, so x -40..0 becomes -20..20.
                        xmax = -xmin;
                        ymin /= 2;
                        ymax = -ymin;
                        zmin /= 2;
                        zmax = -zmin;
                    }
                    else
                    {
                        // In the remaining case the origin from the description is replaced by the
                        // negated centre in x and y and the negated top in z. x -10..10, y 5..25
                        // and z -30..0 give origin (0, -15, 0).
                        float xKoo = -(xmin + xmax) / 2;//-10 10 -> xKoo = 0 
                        float yKoo = -(ymin + ymax) / 2;
                        float zKoo = -zmax;//-10 10 -> xKoo = -10 


                        if (WorkOrigin.x != xKoo)
                            WorkOrigin.x = xKoo;
                        if (WorkOrigin.y != yKoo)
                            WorkOrigin.y = yKoo;
                        if (WorkOrigin.z != zKoo)
                            WorkOrigin.z = zKoo;
                    }

                    // Sizes are absolute extents, so their sign does not depend on bound order.
                    // They are also shown in the progress message.
                    List<float> cubeSize = new List<float>() { Math.Abs(xmin - xmax), Math.Abs(ymin - ymax), Math.Abs(zmin - zmax) };
                    this.fb.SetMessage("Loading new stock...", $"Size:  X{cubeSize[0]} Y{cubeSize[1]} Z{cubeSize[2]} {iNullPointName}", false);
                    if (!setEmpty)
                    {
                        // A cube passes the identity as back-rotation, so its frame gets only the
                        // translation.
                        matH4 rotBackCoordSys = new matH4();
                        // posTemp keeps the unrotated origin for the frame. The node placement is
                        // the translation to the offsets minus the rotated origin, times the
                        // offset rotation, and SetStockType multiplies this onto the node's
                        // original placement.
                        vecH4 posTemp = WorkOrigin;
                        WorkOrigin = rotation * WorkOrigin;
                        if (0 <= iStockIndex && iStockIndex < StockNodes.Count)
                            StockNodes[iStockIndex].SetStockType(StockTypeNET.StockType_Cube, cubeSize, vcalc.MatrixT(offsX - WorkOrigin.x, offsY - WorkOrigin.y, offsZ - WorkOrigin.z) * rotation, posTemp, rotBackCoordSys);
                    }
                    else
                    {
                        // A zero-size cube resets the node through RemoveStock. Its success
                        // removes the cached data at the end of the method.
                        if (0 <= iStockIndex && iStockIndex < StockNodes.Count)
                            sucessDelete = StockNodes[iStockIndex].RemoveStock();
                    }
                }
                else if (iType == NcStockType.Cyl)
                {
                    float cylDiagonal = (float)Math.Sqrt(D * D + rad * rad); //digaonal for rotate over one axis

                    // A cylinder with zero length or zero radius clears the node instead.
                    setEmpty = D == 0 || rad == 0;

                    if (D != 0 && rad != 0)
                    {
                        List<float> cubeSize = new List<float>() { rad * 2, rad * 2, Math.Abs(D) };

                        matH4 rotateNodeZ = new matH4();

                        // For cylinders the x, y and z bounds are quarter-turn counts, not
                        // lengths. xb1 1 turns by pi/2 about the axis labelled X and yb1 about Y;
                        // zb1 turns about Z only when its magnitude is neither 0 nor 1. The turns
                        // are then chained onto the offset rotation.
                        if (xb1 != 0) rotateNodeZ = vcalc.RPY_xyz(0, Math.PI / 2 * xb1, 0); // X-rotation
                        if (yb1 != 0) rotateNodeZ *= vcalc.RPY_xyz(-Math.PI / 2 * yb1, 0, 0);// Y-rotation
                        if (zb1 != 0 && Math.Abs(zb1) != 1) rotateNodeZ *= vcalc.RPY_xyz(0, 0, Math.PI / 2 * Math.Abs(zb1)); // Z- rotation
                        // A negative zb1 lowers the origin by the cylinder length before rotation,
                        // e.g. origin z 0 and D 50 give -50.
                        if (zb1 < 0) WorkOrigin.z -= Math.Abs(D);
                        rotation *= rotateNodeZ;
                        // The unrotated origin is kept for the frame, as for the cube.
                        vecH4 posTemp = WorkOrigin;
                        WorkOrigin = rotation * WorkOrigin;

                        // The frame's back-rotation applies the same quarter turns negated and in
                        // reverse order, which makes it the inverse of rotateNodeZ.
                        rotateNodeZ = new matH4();
                        if (zb1 != 0 && Math.Abs(zb1) != 1) rotateNodeZ *= vcalc.RPY_xyz(0, 0, -Math.PI / 2 * Math.Abs(zb1)); // Z- rotation
                        if (yb1 != 0) rotateNodeZ *= vcalc.RPY_xyz(Math.PI / 2 * yb1, 0, 0);// Y-rotation
                        if (xb1 != 0) rotateNodeZ *= vcalc.RPY_xyz(0, -Math.PI / 2 * xb1, 0); // X-rotation
                        if (0 <= iStockIndex && iStockIndex < StockNodes.Count)
                            StockNodes[iStockIndex].SetStockType(StockTypeNET.StockType_Cyl, cubeSize, vcalc.MatrixT(offsX - WorkOrigin.x, offsY - WorkOrigin.y, offsZ - WorkOrigin.z) * rotation, posTemp, rotateNodeZ);
                    }
                    else
                    {
                        // A zero-size cylinder resets the node to an empty cube through
                        // RemoveStock.
                        if (0 <= iStockIndex && iStockIndex < StockNodes.Count)
                            sucessDelete = StockNodes[iStockIndex].RemoveStock();
                    }
                }
                else if (iType == NcStockType.Stl)
                {
                    if (!setEmpty)
                    {
                        // For STL stock the bounds again act as quarter-turn counts, applied in X,
                        // Y, Z order and chained onto the offset rotation. Unlike the cylinder, a
                        // zb1 of 1 also turns the model here.
                        matH4 rotBackCoordSys = new matH4();
                        if (xb1 != 0) rotBackCoordSys = vcalc.RPY_xyz(xb1 * Math.PI / 2, 0, 0);
                        if (yb1 != 0) rotBackCoordSys *= vcalc.RPY_xyz(0, yb1 * Math.PI / 2, 0);
                        if (zb1 != 0) rotBackCoordSys *= vcalc.RPY_xyz(0, 0, zb1 * Math.PI / 2);
                        vecH4 posTemp = WorkOrigin;
                        rotation *= rotBackCoordSys;

                        WorkOrigin = rotation * WorkOrigin;
                        // The back-rotation is the inverse: the same turns negated, in Z, Y, X
                        // order. It is written as degrees times pi/180, which equals the same
                        // multiples of pi/2.
                        rotBackCoordSys = new matH4();
                        if (zb1 != 0) rotBackCoordSys = vcalc.RPY_xyz(0, 0, -(zb1 * 90) * (Math.PI / 180));
                        if (yb1 != 0) rotBackCoordSys *= vcalc.RPY_xyz(0, -(yb1 * 90) * (Math.PI / 180), 0);
                        if (xb1 != 0) rotBackCoordSys *= vcalc.RPY_xyz(-(xb1 * 90) * (Math.PI / 180), 0, 0);

                        // The shape comes from the STL file named in the description. The bounds
                        // only supply the turns.
                        if (0 <= iStockIndex && iStockIndex < StockNodes.Count)
                            StockNodes[iStockIndex].SetStockType(iSTLFileName, vcalc.MatrixT(offsX - WorkOrigin.x, offsY - WorkOrigin.y, offsZ - WorkOrigin.z) * rotation, posTemp, rotBackCoordSys);
                    }
                    else
                    {
                        if (0 <= iStockIndex && iStockIndex < StockNodes.Count)
                            sucessDelete = StockNodes[iStockIndex].RemoveStock();
                    }
                }

                // Cached data for a node is dropped only when a zero-size stock was actually
                // cleared, so GetStockDataList stops listing that node.
                if (sucessDelete && setEmpty && iStockIndex >= 0 && StockNodes.Count > iStockIndex)
                {
                    if (this.listLastStockData.ContainsKey(StockNodes[iStockIndex].ID))
                    {
                        this.listLastStockData.Remove(StockNodes[iStockIndex].ID);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any other failure is shown with its stack trace, and the method returns
                // normally.
                fb.MsgBoxShow(ex.Message + "\r\n" + ex.StackTrace, "MachineModel exception", Feedback.eMsgType.Error, Feedback.eFbSourceType.StockChangeError);
            }
        }
        #region Properties
        /// <summary>
        /// Gets the stock data list.
        /// </summary>
        /// <returns>SortedList&lt;System.Int32, sToolAndWorkStruct&gt;.</returns>
        public SortedList<int, sToolAndWorkStruct> GetStockDataList()
        {
            // Returns the live cached list, not a copy, so changes made by a caller affect the
            // cache that StockChangeCmd updates.
            return listLastStockData;
        }
        /// <summary>
        /// Gets the active stock node i ds.
        /// </summary>
        /// <returns>List&lt;System.Int32&gt;.</returns>
        public List<int> GetActiveStockNodeIDs()
        {
            // A node is listed when it still has a frame ID, which DeleteStock resets to -1. It
            // must also have HasGeom set, which SetStockType takes from its success and
            // RemoveStock and DeleteStock clear.
            List<int> ActiveNodes = new List<int>();
            for (int i = 0; i < StockNodes.Count; i++)
            {
                if (StockNodes[i].CoordSysID > -1)
                    if (StockNodes[i].HasGeom)
                        ActiveNodes.Add(StockNodes[i].ID);
            }
            return ActiveNodes;
        }
        #endregion
        /// <summary>
        /// Sets the temporary node visible.
        /// </summary>
        public void SetTempNodeVisible()
        {
            // Applies the current VisibleCoordSys setting to every frame. Nodes without a frame
            // are skipped inside SetCoordSysVisibility.
            for (int i = 0; i < StockNodes.Count; i++)
                StockNodes[i].SetCoordSysVisibility(VisibleProps.VisibleCoordSys);
        }
        #region Reset

        /// <summary>
        /// Resets the stock request.
        /// </summary>
        public void ResetStockRequest()
        {
            // Only records the request; ResetStock carries it out, so the two calls are needed in
            // this order.
            ClearStockReq = true;
        }
        /// <summary>
        /// Resets the stock.
        /// </summary>
        public void ResetStock()
        {
            // Does nothing unless ResetStockRequest was called since the last reset. The flag is
            // cleared here, so each request is handled once.
            if (ClearStockReq)
            {
                fb.SetMessage("Reset stock processing...", "", false);
                vHandler.SetGLManipMode(ManipModeNET.eManipMode_Neutral);
                ClearStockReq = false;
                fb.ClearMessage();
            }
        }
        #endregion

        #region ExportStock
        /// <summary>
        /// Saves Stock.
        /// </summary>
        /// <param name="iFilePath">file path of stock</param>
        /// <param name="iStockIdx">stock index, clarify from StockNodeID property</param>
        /// <param name="STLBin">if set to <c>true</c> definde binary stl</param>
        public void Cmd_ExportStock(string iFilePath, int iStockIdx, bool STLBin)
        {
            // iStockIdx is passed unchanged to the scene handler. StockChangeCmd supplies the
            // position it found in vHandler.StockNodeID.
            if (STLBin)
                vHandler.SaveStockSTLBin(iFilePath, iStockIdx);
            else
                vHandler.SaveStockSTL(iFilePath, iStockIdx);
        }
        #endregion

        /// <summary>
        /// Class tStock.
        /// </summary>
        class tStock
        {
            /// <summary>
            /// Gets the identifier.
            /// </summary>
            /// <value>The identifier.</value>
            public int ID { get; private set; } = -1;
            /// <summary>
            /// Gets the coordinate system identifier.
            /// </summary>
            /// <value>The coordinate system identifier.</value>
            public int CoordSysID { get; private set; } = -1;
            /// <summary>
            /// Gets the original placement.
            /// </summary>
            /// <value>The original placement.</value>
            public matH4 OrigPlacement { get; private set; } = null;
            /// <summary>
            /// Gets the original ch.
            /// </summary>
            /// <value>The original ch.</value>
            public int OriginalCh { get; private set; } = -1;
            /// <summary>
            /// Gets the stock p.
            /// </summary>
            /// <value>The stock p.</value>
            public int Stock_P { get; private set; } = 0;
            /// <summary>
            /// Gets a value indicating whether this instance has geometry.
            /// </summary>
            /// <value><c>true</c> if this instance has geom; otherwise, <c>false</c>.</value>
            public bool HasGeom { get; private set; } = false;
            /// <summary>
            /// Initializes a new instance of the <see cref="tStock"/> class.
            /// </summary>
            /// <param name="nodeId">The node identifier.</param>
            public tStock(int nodeId)
            {
                // Registers an empty cube stock (six zero dimensions), so the node has stock
                // geometry before any NC data arrives. It then records the node's loaded
                // transformation, onto which every later placement is multiplied.
                ID = nodeId;
                vHandler.AddStock(ID, StockTypeNET.StockType_Cube, new List<float>(6) { 0, 0, 0, 0, 0, 0 });
                OrigPlacement = vHandler.GetNodeTransformation(ID);
                // A frame is added for the node, placed at identity and shown as VisibleCoordSys
                // says. A valid frame ID is one of the conditions for the node to count as active.
                CoordSysID = vNode.AddFrame(ID, 100);

                bool res = vNode.SetFramePlacement(CoordSysID, new matH4());
                res = vNode.ActivateFrameNode(CoordSysID, VisibleProps.VisibleCoordSys);
                try
                {
                    // The rigid-body name is split on '_' to bind the node: "X_CH2_P3" gives
                    // OriginalCh 1 and Stock_P 3, "X_P4" gives Stock_P 4, and "X_CH2" gives only
                    // OriginalCh 1. Prefixes are matched case-insensitively. A missing body or a
                    // failed parse leaves the defaults -1 and 0, and any exception is swallowed.
                    RIGID_BODY_NET_2 rigid = vLoader.GetRigidBody(ID);
                    if (rigid != null)
                    {
                        string name = rigid.RB_Name;
                        if (name != null)
                        {
                            string[] result = name.Split('_');
                            if (result.Length > 1)
                            {
                                bool ch = false;
                                if (result[1].ToLower().StartsWith("CH".ToLower()))
                                {
                                    ch = true;
                                    string num = result[1].Remove(0, "CH".Length);
                                    int res1 = -1;
                                    if (Int32.TryParse(num, out res1))
                                        OriginalCh = res1 - 1;
                                }
                                // With three or more parts, the park position is read from the
                                // third part whether or not the second was a channel. With exactly
                                // two parts, the second is read as a park position only when it
                                // was not a channel.
                                if (result.Length > 2)
                                {
                                    if (result[2].ToLower().StartsWith("P".ToLower()))
                                    {
                                        string num = result[2].Remove(0, "P".Length);
                                        int res1 = -1;
                                        if (Int32.TryParse(num, out res1))
                                            Stock_P = res1;
                                    }
                                }
                                else if (!ch)
                                {
                                    if (result[1].ToLower().StartsWith("P".ToLower()))
                                    {
                                        string num = result[1].Remove(0, "P".Length);
                                        int res1 = -1;
                                        if (Int32.TryParse(num, out res1))
                                            Stock_P = res1;
                                    }
                                }
                            }
                        }
                    }
                }
                catch { }
            }
            /// <summary>
            /// Removes the stock.
            /// </summary>
            /// <returns>true if sucessfull</returns>
            public bool RemoveStock()
            {
                // Clears the geometry by setting a zero-size cube but keeps the stock and its
                // frame, so a later SetStockType works without AddStock. Reports true for any
                // non-negative ID.
                bool hasGeom = false;
                if (ID >= 0)
                {
                    vHandler.SetStocktype(ID, StockTypeNET.StockType_Cube, new List<float>() { 0, 0, 0 });
                    HasGeom = false;
                    hasGeom = true;
                }
                return hasGeom;
            }
            /// <summary>
            /// Deletes the stock.
            /// </summary>
            /// <returns>true if sucessfull</returns>
            public bool DeleteStock()
            {
                bool hasGeom = false;
                if (ID >= 0)
                {
                    // Unlike RemoveStock, this removes the stock through the scene handler. On
                    // success the frame ID is dropped, so the node leaves GetActiveStockNodeIDs
                    // and a later AddStock rebuilds both.
                    hasGeom = vHandler.RemoveStock(ID);
                    if (hasGeom)
                    {
                        CoordSysID = -1;
                        HasGeom = false;
                    }
                }
                return hasGeom;
            }
            /// <summary>
            /// Adds the stock.
            /// </summary>
            /// <returns>true if sucessfull</returns>
            public bool AddStock()
            {
                bool hasGeom = false;
                // Only a node whose frame was dropped gets a new zero-size cylinder stock and a
                // new frame. Every node, however, has its frame reset to identity and shown as
                // VisibleCoordSys says.
                if (CoordSysID < 0)
                    vHandler.AddStock(ID, StockTypeNET.StockType_Cyl, new List<float>() { 0, 0, 0 });
                if (CoordSysID < 0)
                    CoordSysID = vNode.AddFrame(ID, 100);
                bool res = vNode.SetFramePlacement(CoordSysID, new matH4());
                res = vNode.ActivateFrameNode(CoordSysID, VisibleProps.VisibleCoordSys);
                return hasGeom;
            }
            /// <summary>
            /// Sets the type of the stock.
            /// </summary>
            /// <param name="iType">Type of the i.</param>
            /// <param name="iDim">The i dim.</param>
            /// <param name="iNewPlacement">The i new placement.</param>
            /// <param name="iCoordSysPlacement">The i coord sys placement.</param>
            /// <param name="iRotBackCoord">The i rot back coord.</param>
            /// <returns>System.Boolean.</returns>
            public bool SetStockType(StockTypeNET iType, List<float> iDim, matH4 iNewPlacement, vecH4 iCoordSysPlacement, matH4 iRotBackCoord)
            {
                if (ID >= 0)
                {
                    // Sets resolution 128 and the new shape. The node is then placed relative to
                    // its original loaded placement, so repeated calls do not accumulate.
                    vHandler.SetStockResolution(ID, 128);
                    vHandler.SetStocktype(ID, iType, iDim);
                    bool res = vHandler.SetNodeTransformation(ID, OrigPlacement * iNewPlacement);
                    if (CoordSysID >= 0)
                    {
                        // The frame placement is a translation to the unrotated origin, written
                        // into the w row, multiplied by the back-rotation. HasGeom becomes true
                        // only if both placement calls succeed.
                        matH4 temp = new matH4();
                        temp.w.x = iCoordSysPlacement.x;
                        temp.w.y = iCoordSysPlacement.y;
                        temp.w.z = iCoordSysPlacement.z;
                        temp *= iRotBackCoord;
                        res &= vNode.SetFramePlacement(CoordSysID, temp);
                    }
                    HasGeom = res;
                    return res;
                }
                return false;
            }
            /// <summary>
            /// Sets the type of the stock.
            /// </summary>
            /// <param name="iSTLFileName">Name of the i STL file.</param>
            /// <param name="iNewPlacement">The i new placement.</param>
            /// <param name="iCoordSysPlacement">The i coord sys placement.</param>
            /// <param name="iRotBackCoord">The i rot back coord.</param>
            /// <returns>System.Boolean.</returns>
            public bool SetStockType(string iSTLFileName, matH4 iNewPlacement, vecH4 iCoordSysPlacement, matH4 iRotBackCoord)
            {
                if (ID >= 0)
                {
                    float[] resultL = new float[3];

                    // Works like the shape overload, but the geometry comes from the STL file and
                    // no resolution is set.
                    vHandler.SetStocktype(ID, iSTLFileName);
                    bool res = vHandler.SetNodeTransformation(ID, OrigPlacement * iNewPlacement);

                    if (CoordSysID >= 0)
                    {
                        matH4 temp = new matH4();
                        temp.w.x = iCoordSysPlacement.x;
                        temp.w.y = iCoordSysPlacement.y;
                        temp.w.z = iCoordSysPlacement.z;
                        temp *= iRotBackCoord;
                        res &= vNode.SetFramePlacement(CoordSysID, temp);
                    }
                    HasGeom = res;
                    return res;
                }
                return false;
            }
            /// <summary>
            /// Sets the coord system visibility.
            /// </summary>
            /// <param name="iVisible">if set to <c>true</c> [i visible].</param>
            /// <returns>true if sucessfull</returns>
            public bool SetCoordSysVisibility(bool iVisible)
            {
                // Nodes without a frame return false without calling the frame handler.
                if (CoordSysID >= 0)
                {
                    return vNode.ActivateFrameNode(CoordSysID, iVisible);
                }
                return false;
            }
        }
        /// <summary>
        /// Enum NcStockType
        /// </summary>
        private enum NcStockType
        {
            /// <summary>
            /// The cube
            /// </summary>
            Cube = 0,
            /// <summary>
            /// The cyl
            /// </summary>
            Cyl = 1,
            /// <summary>
            /// The STL
            /// </summary>
            Stl = 3
        }
    }
}
