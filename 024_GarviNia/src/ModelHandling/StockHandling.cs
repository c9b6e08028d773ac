/*
 * Keeps the scene's stock (workpiece) nodes in step with the NC stock definitions of each channel.
 * Init stores the scene, loader and frame handlers in static fields, then builds one tStock
 * wrapper per stock node ID reported by the scene. StockChangeCmd reads the channel's stock and
 * offset data and picks the target node by channel or P number. ChangeStockFromNC then turns the
 * bounds, work offsets and rotations into a cube, cylinder or STL placement. The last stock data
 * per node ID is cached in listLastStockData, and a reset is requested and performed in two
 * separate calls.
 */
using GLVisualizerNET;
using static AlnoTo.Direct.Channel.GraphicsSolid;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System;
using AlnoTo;
using AlnoTo.Direct.Channel;
using AlnoTo.Parameters;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace GarviNia.ModelHandling
{
  class StockHandling
  {
    /// <summary>
    /// Values line up with the BType code cast in ChangeStockFromNC: 0 is a cube, 1 a cylinder and
    /// 3 an STL file.
    /// </summary>
    private enum NcStockType : int { Cube = 0, Cyl = 1, Stl = 3 }
    /// <summary>
    /// Degrees to radians; for example, 90 * Dgr2Rad gives π/2.
    /// </summary>
    private const double Dgr2Rad = Math.PI / 180;
    /// <summary>
    /// Used for status text and message boxes. It is set in Init before LookupStockNodes runs,
    /// because the lookup's catch block reports through it.
    /// </summary>
    Feedback fb;
    //New parameters for stock-----------------
    private static SceneHandler vHandler = null;
    /// <summary>
    /// vHandler, vLoader and vNode are static, so all StockHandling instances and every tStock
    /// share the handlers from the latest Init. A tStock can only be built after Init has assigned
    /// them.
    /// </summary>
    private static SceneLoaderNET vLoader = null;
    private static TempNodeHandler vNode = null;
    /// <summary>
    /// Holds one wrapper per stock node ID, in the order GetStockNodeID returned them.
    /// </summary>
    private List<tStock> StockNodes { get; set; } = new List<tStock>();
    /// <summary>
    /// Set by ResetStockRequest and consumed by ResetStock, so several requests made before a
    /// ResetStock call produce one reset.
    /// </summary>
    private bool ClearStockReq { get; set; } = false;
    /// <summary>
    /// Keyed by scene node ID and holding the last sToolAndWorkStruct applied to that node. The
    /// entry is replaced on each stock change and dropped when the stock is removed.
    /// </summary>
    System.Collections.Generic.SortedList<int, sToolAndWorkStruct> listLastStockData = new System.Collections.Generic.SortedList<int, sToolAndWorkStruct>();
    /// <summary>
    /// Wraps one scene stock node together with its coordinate-frame node, and parses the channel
    /// and P number from the rigid body's name.
    /// </summary>
    class tStock
    {
      public int ID { get; private set; } = -1;
      public int CoordSysID { get; private set; } = -1;
      /// <summary>
      /// Node transformation captured right after construction; each later placement is multiplied
      /// onto it, so new placements are relative to the node's loaded position.
      /// </summary>
      public matH4 OrigPlacement { get; private set; } = null;

      /// <summary>
      /// Zero-based channel taken from a "chN" name part, so "ch2" gives 1; it stays -1 when the
      /// part is absent or has no number.
      /// </summary>
      public int OriginalCh { get; private set; } = -1;
      /// <summary>
      /// Number taken from a "pN" name part, for example "p5" gives 5; 0 means none was found.
      /// </summary>
      public int Stock_P { get; private set; } = 0;
      /// <summary>
      /// Creates a tiny placeholder cube, records the node's placement and adds a visible frame for
      /// it. Only the name parsing sits in the try block, so any failure there leaves OriginalCh
      /// and Stock_P at their defaults.
      /// </summary>
      public tStock(int nodeId)
      {
        ID = nodeId;
        vHandler.AddStock(ID, StockTypeNET.eCubeSt, new List<float>(6) { 0, 0, 0, 0.001f, 0.001f, 0.001f });
        OrigPlacement = vHandler.GetNodeTransformation(ID);
        CoordSysID = vNode.AddFrame(ID, 100);
        bool ok = vNode.SetFramePlacement(CoordSysID, new matH4());
        ok = vNode.ActivateFrameNode(CoordSysID, VisibleProps.VisibleCoordSys);
        try
        {
          RIGID_BODY_NET_2 rgBody = vLoader.GetRigidBody(ID);
          if (rgBody != null)
          {
            string bodyName = rgBody.RB_Name;
            if (bodyName != null)
            {
              // Example: "Part_ch2_p5" gives OriginalCh 1 and Stock_P 5, "Part_p3" gives Stock_P
              // 3, and "Part_ch2" gives only OriginalCh 1. Matching ignores case.
              string[] nameParts = bodyName.Split('_');
              if (nameParts.Length > 1)
              {
                bool IsCh = false;
                if (nameParts[1].ToLower().StartsWith("ch"))
                {
                  IsCh = true;
                  string strCh = nameParts[1].Remove(0, 2);
                  int tryCh = -1;
                  if (int.TryParse(strCh, out tryCh))
                    OriginalCh = tryCh - 1;
                }
                // With three or more parts the third part is checked for P regardless of the
                // second. With exactly two parts the second is read as P only if it was not a
                // channel.
                if (nameParts.Length > 2)
                {
                  if (nameParts[2].ToLower().StartsWith("p"))
                  {
                    string strP = nameParts[2].Remove(0, 1);
                    int tryP = -1;
                    if (int.TryParse(strP, out tryP))
                      Stock_P = tryP;
                  }
                }
                else if (!IsCh)
                {
                  if (nameParts[1].ToLower().StartsWith("p"))
                  {
                    string strP = nameParts[1].Remove(0, 1);
                    int tryP = -1;
                    if (int.TryParse(strP, out tryP))
                      Stock_P = tryP;
                  }
                }
              }
            }

          }

        }
        catch { }
      }

      /// <summary>
      /// Keeps the node and its ID but shrinks it to a near-zero cube, so a later SetStockType can
      /// reuse the same node.
      /// </summary>
      public bool RemoveStock()
      {
        bool ok = false;
        if (ID >= 0)
        {
          vHandler.SetStocktype(ID, StockTypeNET.eCubeSt, new List<float>() { 0.0001f, 0.0001f, 0.0f });
          ok = true;
        }
        return ok;
      }

      /// <summary>
      /// Takes the stock out of the scene. Setting CoordSysID to -1 is the signal AddStock uses to
      /// recreate both the stock and its frame.
      /// </summary>
      public bool DeleteStock()
      {
        bool ok = false;
        if (ID >= 0)
        {
          ok = vHandler.RemoveStock(ID);
          if (ok)
            CoordSysID = -1;
        }
        return ok;
      }
      /// <summary>
      /// After DeleteStock (CoordSysID below 0) this re-adds a zero-size cylinder stock and a new
      /// frame. The frame is reset to identity and made visible in every case. The
      /// non-short-circuit &amp; makes both frame calls run even when placement fails.
      /// </summary>
      public bool AddStock()
      {
        bool ok = false;
        if (CoordSysID < 0)
          vHandler.AddStock(ID, StockTypeNET.eCylst, new List<float>() { 0.0f, 0.0f, 0.0f });
        if (CoordSysID < 0)
          CoordSysID = vNode.AddFrame(ID, 100);
        bool placed = vNode.SetFramePlacement(CoordSysID, new matH4());
        ok = placed & vNode.ActivateFrameNode(CoordSysID, VisibleProps.VisibleCoordSys);
        return ok;
      }

      /// <summary>
      /// Sets the resolution, shape and dimensions, then places the node at OrigPlacement *
      /// iNewPlacement. The frame is positioned at iCoordSysPlacement and turned by iRotBackCoord.
      /// The result is false for a node without an ID, and otherwise combines the transformation
      /// and frame results.
      /// </summary>
      public bool SetStockType(StockTypeNET iType, List<float> iDim, matH4 iNewPlacement, vecH4 iCoordSysPlacement, matH4 iRotBackCoord)
      {
        if (ID >= 0)
        {
          vHandler.SetStockResolution(ID, 128);
          vHandler.SetStocktype(ID, iType, iDim);
          bool ok = vHandler.SetNodeTransformation(ID, OrigPlacement * iNewPlacement);
          if (CoordSysID >= 0)
          {
            matH4 m = new matH4();
            m.w.X = iCoordSysPlacement.X;
            m.w.Y = iCoordSysPlacement.Y;
            m.w.Z = iCoordSysPlacement.Z;
            m = m * iRotBackCoord;
            ok &= vNode.SetFramePlacement(CoordSysID, m);
          }
          return ok;
        }
        else
          return false;
      }
      /// <summary>
      /// Same placement logic as the primitive overload, but the shape comes from an STL file
      /// instead of a type and dimensions.
      /// </summary>
      public bool SetStockType(string iSTLFileName, matH4 iNewPlacement, vecH4 iCoordSysPlacement, matH4 iRotBackCoord)
      {
        if (ID >= 0)
        {
          float[] stockParam = new float[3];
          vHandler.SetStocktype(ID, iSTLFileName);
          bool ok = vHandler.SetNodeTransformation(ID, OrigPlacement * iNewPlacement);
          if (CoordSysID >= 0)
          {
            matH4 m = new matH4();
            m.w.X = iCoordSysPlacement.X;
            m.w.Y = iCoordSysPlacement.Y;
            m.w.Z = iCoordSysPlacement.Z;
            m = m * iRotBackCoord;
            ok &= vNode.SetFramePlacement(CoordSysID, m);
          }
          return ok;
        }
        else
          return false;
      }


      /// <summary>
      /// Returns false when the frame was deleted, because there is nothing to show or hide.
      /// </summary>
      public bool SetCoordSysVisibility(bool iVisible)
      {
        if (CoordSysID >= 0)
        {
          return vNode.ActivateFrameNode(CoordSysID, iVisible);
        }
        else
          return false;
      }

    }

    public StockHandling()
    {
    }
    /// <summary>
    /// Must run before any other member, since it assigns the static handlers that tStock and every
    /// stock call depend on.
    /// </summary>
    public void Init(ModellingData iModelData)
    {
      vHandler = iModelData.ScHandler;
      vLoader = iModelData.ScLoader;
      vNode = iModelData.ScNode;
      fb = iModelData.ModelFeedback;
      LookupStockNodes();
    }
    public void LookupStockNodes()
    {
      try
      {
        // Builds the list only once; later calls return early, so nodes added to the scene after
        // the first lookup are not picked up.
        if (StockNodes.Count > 0)
          return;
        int[] ids = vHandler.GetStockNodeID();
        matH4 m = new matH4();
        for (int i = 0; i < ids.Length; i++)
        {
          StockNodes.Add(new tStock(ids[i]));
        }
      }
      catch (Exception ex)
      {
        String a = ex.Message;
        fb.InvokeMsgBoxShow(a, "MachineModel exception", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
      }
    }

    /// <summary>
    /// Returns the live cache itself, so callers see later updates and removals.
    /// </summary>
    public SortedList<int, sToolAndWorkStruct> GetStockDataList()
    {
      return listLastStockData;
    }

    /// <summary>
    /// Looks a node up by its scene ID. With addDel true it re-adds the stock; otherwise it deletes
    /// it. An unknown ID returns false.
    /// </summary>
    public bool StockAddDelChange(int id, bool addDel)
    {
      bool ok = false;
      int findID = -1;
      for (int i = 0; i < StockNodes.Count; i++)
      {
        if (StockNodes[i].ID >= 0 && StockNodes[i].ID == id)
        {
          findID = i;
          break;
        }
      }

      if (findID > -1)
      {
        if (addDel)
          ok = StockNodes[findID].AddStock();
        else
          ok = StockNodes[findID].DeleteStock();
      }
      return ok;
    }

    public void StockChangeCmd(AlnoTo.Direct.Channel.Collision.sCollBuffCmdMultiChElem iCmd, int iCh)
    {
      fb.InvokeSetMessage("Loading new stock...");
      sToolAndWorkStruct ToolAndWorkStruct = new sToolAndWorkStruct();
      sStockDef ifStockSetingDef = new sStockDef();
      // A result other than 1 counts as an unread structure; in that case an STL-type entry (BType
      // 3) has D cleared, which keeps the export branch below from running.
      int res = GetToolAndWorkStruct(iCh, ref ToolAndWorkStruct);
      if (res != 1)
      {
        if (ToolAndWorkStruct.BType == 3)
          ToolAndWorkStruct.D = 0;
      }

      // If the last stock definition cannot be read, it falls back to no shared work offset and
      // StockID 0, which disables matching by P number.
      res = GetLastStockData(iCh, ref ifStockSetingDef);
      if (res != 1)
      {
        ifStockSetingDef.SaveRequest = 0;
        ifStockSetingDef.WorkOffsetCommonUse = false;
        ifStockSetingDef.StockID = 0;
      }

      // The command payload holds little-endian ints at byte offsets 0, 4 and 8. The second
      // selects the work-offset group and the third its P number.
      int offsI1 = BitConverter.ToInt32(iCmd.Data, 0);
      int offsI2 = BitConverter.ToInt32(iCmd.Data, 4);
      int offsI3 = BitConverter.ToInt32(iCmd.Data, 8);
      int LastStockP = ifStockSetingDef.StockID;

      // Defaults to 0, so the first stock node is used when nothing matches. The scan stops at the
      // first node in list order that matches either the channel or the last P number, so an
      // earlier P match beats a later channel match.
      int StockNodID = 0;
      for (int i = 0; i < StockNodes.Count; i++)
      {
        if (StockNodes[i].OriginalCh >= 0 && StockNodes[i].OriginalCh == iCh)
        {
          // StockNodID becomes the node's position in vHandler.StockNodeID. That position is used
          // below as the StockNodes index and as the export index.
          int[] ids = vHandler.StockNodeID;
          for (int j = 0; j < ids.Length; j++)
          {
            if (StockNodes[i].ID == ids[j])
            {
              StockNodID = j;
              break;
            }
          }
          break;
        }
        else if (LastStockP > 0 && StockNodes[i].Stock_P > 0 && StockNodes[i].Stock_P == LastStockP)
        {
          int[] ids = vHandler.StockNodeID;
          for (int j = 0; j < ids.Length; j++)
          {
            if (StockNodes[i].ID == ids[j])
            {
              StockNodID = j;
              break;
            }
          }
          break;
        }
      }

      String NullPointName = "";
      int offsInd = 0;
      // Example: offsI2 56 gives index 2 and "G56"; offsI2 154 with offsI3 3 gives index 8 and
      // "G54.1 P3"; offsI2 254 with offsI3 1 gives index 105. Any other code uses index 0.
      if (offsI2 >= 54 && offsI2 < 60)
      {
        offsInd = offsI2 - 54;
        NullPointName = "G" + offsI2.ToString();
      }
      else if (offsI2 == 154)
      {
        offsInd = 5 + offsI3;
        NullPointName = "G54.1 P" + offsI3.ToString();
      }
      else if (offsI2 == 254)
      {
        offsInd = (int)104 + offsI3;
        NullPointName = "G54.2 P" + offsI3.ToString();
      }
      else
        offsInd = 0;//0 g54

      // An STL-type entry with D equal to 1 writes the node's current geometry to the named file
      // as binary STL, instead of loading a new stock.
      if (ToolAndWorkStruct.BType == 3 && ToolAndWorkStruct.D == 1)
      {
        Cmd_ExportStock(ToolAndWorkStruct.STLFileName, StockNodID, true);
      }
      else
      {

        // The cache is updated before the geometry, so it holds the new data even if
        // ChangeStockFromNC later fails.
        if (StockNodID >= 0 && StockNodes.Count > StockNodID)
        {
          if (listLastStockData.ContainsKey(StockNodes[StockNodID].ID))
          {
            int index = listLastStockData.IndexOfKey(StockNodes[StockNodID].ID);
            listLastStockData[StockNodes[StockNodID].ID] = ToolAndWorkStruct;
          }
          else
            listLastStockData.Add(StockNodes[StockNodID].ID, ToolAndWorkStruct);
        }

        fb.InvokeSetMessage("Loading new stock...", NullPointName);
        string tmpText = "";
        ChangeStockFromNC(iCh, StockNodID, ifStockSetingDef.WorkOffsetCommonUse, ToolAndWorkStruct, false, offsInd, NullPointName, ref tmpText);
        // Rebuilds the collision geometry after the stock change so that tool and stock checks use
        // the new shape.
        vHandler.UpdateToolStockCollisionGeometry();
      }

    }

    //Requires tool - change of stock
    private void ChangeStockFromNC(int iCh, int iStockIndex, bool WorkOffsetCommonUse, sToolAndWorkStruct ToolAndWorkStruct, bool BaseGraphics, int offsInd, string iNullPointName, ref string strErrText)
    {
      // The bounds, work origin, offsets and rotations are combined into a stock shape and a
      // placement, which are applied to StockNodes[iStockIndex]. Errors are reported through
      // message boxes rather than strErrText, which is only cleared here.
      strErrText = "";
      int res;
      vecH4 cent = new vecH4(ToolAndWorkStruct.WorkOriginX, ToolAndWorkStruct.WorkOriginY, ToolAndWorkStruct.WorkOriginZ, 1);

      float xBmin, yBmin, zBmin, xBmax, yBmax, zBmax;
      xBmin = ToolAndWorkStruct.Xbmin;
      yBmin = ToolAndWorkStruct.Ybmin;
      zBmin = ToolAndWorkStruct.Zbmin;
      xBmax = ToolAndWorkStruct.Xbmax;
      yBmax = ToolAndWorkStruct.Ybmax;
      zBmax = ToolAndWorkStruct.Zbmax;

      // R and h are only used by the cylinder branch. For cylinders and STL, xBmin, yBmin and
      // zBmin act as quarter-turn orientation factors, not bounds.
      float R = ToolAndWorkStruct.Depth / 2;
      float h = ToolAndWorkStruct.Height;
      int ch = iCh;

      int offstRes = 0;
      float offX = 0;
      float offY = 0;
      float offZ = 0;

      double valPos = 0;
      matH4 coordSys = new matH4();

      //При загрузке непраленного СИ, настроечные параметры изначально равны нулю и не имеют значений NaN
      if (ToolAndWorkStruct.WorkOriginX.Equals(float.NaN))
        cent.X = 0;
      // Single.Equals returns true for NaN, unlike ==, which is why these checks use Equals.
      if (ToolAndWorkStruct.WorkOriginY.Equals(float.NaN))
        cent.Y = 0;
      if (ToolAndWorkStruct.WorkOriginZ.Equals(float.NaN))
        cent.Z = 0;

      // Only one bound given on X: the missing bound is rebuilt from the given one and the work
      // origin. Example: xBmax=100, xBmin=NaN, cent.x=0 gives xBmin=50, xBmax=-50.
      if (xBmin.Equals(float.NaN) && !xBmax.Equals(float.NaN))
      {
        xBmin = Math.Abs(xBmax) / 2 - (float)cent.X;
        xBmax = xBmin - xBmax;
      }
      else if (xBmax.Equals(float.NaN) && !xBmin.Equals(float.NaN))
      {
        float cc = Math.Abs(xBmin) / 2 - (float)cent.X;
        xBmax = cc - xBmin;
        xBmin = cc;
      }

      // Same rebuild for Y. Example: yBmax=40, cent.y=0 gives yBmin=20, yBmax=-20; the later
      // min/max sort makes the order irrelevant.
      if (yBmin.Equals(float.NaN) && !yBmax.Equals(float.NaN))
      {
        yBmin = Math.Abs(yBmax) / 2 - (float)cent.Y;
        yBmax = yBmin - yBmax;
      }
      else if (yBmax.Equals(float.NaN) && !yBmin.Equals(float.NaN))
      {
        float cc = Math.Abs(yBmin) / 2 - (float)cent.Y;
        yBmax = cc - yBmin;
        yBmin = cc;
      }

      // In Z the rebuilt range starts at the origin. Example: zBmax=30, cent.Z=0 gives zBmin=0,
      // zBmax=-30; zBmin=30 with zBmax NaN gives zBmax=0, zBmin=-30.
      if (zBmin.Equals(float.NaN) && !zBmax.Equals(float.NaN))
      {
        zBmin = 0 - (float)cent.Z;
        zBmax = zBmin - zBmax;
      }
      else if (zBmax.Equals(float.NaN) && !zBmin.Equals(float.NaN))
      {
        zBmax = 0 - (float)cent.Z;
        zBmin = zBmax - zBmin;
      }
      try
      {
        try
        {
          // BaseGraphics skips the linear offsets and the mill rotation. The non-mill rotation
          // below still applies.
          if (!BaseGraphics)
          {
            if (Params.Channel[ch].AxBaseX > -1)
            {
              // Offset results of 0 mean success. Table index -1 is the common offset, which is
              // added on top when WorkOffsetCommonUse is set. Example: 10 in G55 plus 2 in the
              // common table gives offX = 12.
              res = WorkOffsets.Get_Offset(offsInd, Params.Channel[ch].AxBaseX, ref valPos);
              if (res == 0)
                offX = (float)valPos;
              if (WorkOffsetCommonUse)
              {
                res = WorkOffsets.Get_Offset(-1, Params.Channel[ch].AxBaseX, ref valPos);
                if (res == 0)
                  offX += (float)valPos;
              }
            }
            if (Params.Channel[ch].AxBaseY > -1)
            {
              res = WorkOffsets.Get_Offset(offsInd, Params.Channel[ch].AxBaseY, ref valPos);
              if (res == 0)
                offY = (float)valPos;
              if (WorkOffsetCommonUse)
              {
                res = WorkOffsets.Get_Offset(-1, Params.Channel[ch].AxBaseY, ref valPos);
                if (res == 0)
                  offY += (float)valPos;
              }
            }

            if (Params.Channel[ch].AxBaseZ > -1)
            {
              res = WorkOffsets.Get_Offset(offsInd, Params.Channel[ch].AxBaseZ, ref valPos);
              if (res == 0)
                offZ = (float)valPos;
              if (WorkOffsetCommonUse)
              {
                res = WorkOffsets.Get_Offset(-1, Params.Channel[ch].AxBaseZ, ref valPos);
                if (res == 0)
                  offZ += (float)valPos;
              }
            }
            //add graphic rotation
            if (Params.Channel[ch].Type == Params.FormTypeEnum.Mill)
            {
              // For mill channels the rotary axes' offset values are read as degrees and used in
              // RPY_xyz order rot1, rot2, rot3. Axes that are not configured or fail to read count
              // as 0.
              double rRes1 = 0;
              double rRes2 = 0;
              double rRes3 = 0;

              if (Params.Channel[ch].AxRot1 >= 0)
              {
                res = WorkOffsets.Get_Offset(offsInd, Params.Channel[ch].AxRot1, ref rRes1);
                if (res != 0)
                  rRes1 = 0;
              }

              if (Params.Channel[ch].AxRot2 >= 0)
              {
                res = WorkOffsets.Get_Offset(offsInd, Params.Channel[ch].AxRot2, ref rRes2);
                if (res != 0)
                  rRes2 = 0;
              }

              if (Params.Channel[ch].AxRot3 >= 0)
              {
                res = WorkOffsets.Get_Offset(offsInd, Params.Channel[ch].AxRot3, ref rRes3);
                if (res != 0)
                  rRes3 = 0;
              }
              coordSys = vcalc.RPY_xyz(rRes1 * Dgr2Rad, rRes2 * Dgr2Rad, rRes3 * Dgr2Rad);
            }
          }

          if (Params.Channel[ch].Type != Params.FormTypeEnum.Mill)
          {
            double rRes1 = 0;
            double rRes2 = 0;
            double rRes3 = 0;
            res = WorkOffsets.Get_Rotate(offsInd, 0, ch, ref valPos);
            if (res == 0)
              rRes1 = valPos;
            res = WorkOffsets.Get_Rotate(offsInd, 1, ch, ref valPos);
            if (res == 0)
              rRes2 = valPos;
            res = WorkOffsets.Get_Rotate(offsInd, 2, ch, ref valPos);
            if (res == 0)
              rRes3 = valPos;
            // Non-mill channels read three rotate components and pass them to RPY_xyz in reverse
            // order.
            coordSys = vcalc.RPY_xyz(rRes3 * Dgr2Rad, rRes2 * Dgr2Rad, rRes1 * Dgr2Rad);
          }
        }
        catch (Exception ex)
        {
          // An offset read failure is reported, and then the stock is still built with whatever
          // offsets and rotation were gathered so far.
          String a = ex.Message;
          fb.InvokeMsgBoxShow(a, "MachineModel exception", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
        }

        NcStockType stType = (NcStockType)ToolAndWorkStruct.BType;
        string tmpFilePath = ToolAndWorkStruct.STLFileName;
        if (tmpFilePath != null && tmpFilePath.Length > 0)
        {
        }
        // DoDeleteStock is true when the shape has zero size. ok is only set by RemoveStock, so
        // the cache entry is dropped only after a successful removal.
        bool DoDeleteStock = false;
        bool ok = false;
        if (stType == NcStockType.Cube)
        {
          // A zero extent on any axis removes the cube instead of drawing it.
          if ((xBmax - xBmin == 0) || (yBmax - yBmin == 0) || (zBmax - zBmin == 0))
            DoDeleteStock = true;

          //nullpoint at coord system
          float z1 = 0, z2 = 0, y1 = 0, y2 = 0, x1 = 0, x2 = 0;
          // Each axis is sorted so that x1 ≤ x2, y1 ≤ y2 and z1 ≤ z2, whatever the order of the
          // rebuilt bounds.
          if (zBmin > zBmax)
          {
            z2 = zBmin;
            z1 = zBmax;
          }
          else
          {
            z2 = zBmax;
            z1 = zBmin;
          }

          if (xBmin < xBmax)
          {
            x1 = xBmin;
            x2 = xBmax;
          }
          else
          {
            x1 = xBmax;
            x2 = xBmin;
          }

          if (yBmin < yBmax)
          {
            y1 = yBmin;
            y2 = yBmax;
          }
          else
          {
            y1 = yBmax;
            y2 = yBmin;
          }
          // стандартный вырожденный случай
          if (Math.Abs(x1) == 0 && Math.Abs(y1) == 0 && ((z1 == 0 && z2 > 0) || (z2 == 0 && z1 < 0)))
          {
            // Example: x 0..100, y 0..40, z 0..30 becomes x -50..50, y -20..20, z -15..15. cent is
            // left as is, so the block is centred on the origin.
            x2 /= 2;
            x1 = -x2;
            y2 /= 2;
            y1 = -y2;
            z2 /= 2;
            z1 = -z2;
          }
          // стандартный вырожденный случай
          else
          if (Math.Abs(x2) == 0 && Math.Abs(y2) == 0 && Math.Abs(z2) == 0)
          {
            // Example: x -100..0 becomes -50..50, and Y and Z are treated the same way.
            x1 /= 2;
            x2 = -x1;
            y1 /= 2;
            y2 = -y1;
            z1 /= 2;
            z2 = -z1;
          }
          else
          {
            // Otherwise cent moves to the negated XY midpoint and the negated top face. Example: x
            // -10..90 gives -40, and z -30..0 gives 0.
            float x_center = -(x1 + x2) / 2;
            float y_center = -(y1 + y2) / 2;
            float z_center = -z2;

            if (cent.X != x_center)
              cent.X = x_center;
            if (cent.Y != y_center)
              cent.Y = y_center;
            if (cent.Z != z_center)
              cent.Z = z_center;
          }

          // Dimensions are the absolute extents. Example: x -50..50, y -20..20, z -15..15 gives
          // 100, 40, 30.
          List<float> tmpDim = new List<float>() { Math.Abs(x1 - x2), Math.Abs(y1 - y2), Math.Abs(z1 - z2) };
          fb.InvokeSetMessage("Loading new stock...", "Size:  X" + tmpDim[0] + " Y" + tmpDim[1] + " Z" + tmpDim[2] + " " + iNullPointName);
          if (!DoDeleteStock)
          {
            matH4 coordSys2 = new matH4();
            vecH4 cent2 = cent;
            // The stock moves by the work offset minus the rotated centre, with the rotation
            // applied after it. The frame receives the unrotated centre and an identity rotation.
            cent = coordSys * cent;

            if (0 <= iStockIndex && iStockIndex < StockNodes.Count)
              StockNodes[iStockIndex].SetStockType(StockTypeNET.eCubeSt,
                tmpDim,
                /*Values in the Table are negative*/
                vcalc.MatrixT(offX - cent.X, offY - cent.Y, offZ - cent.Z) * coordSys,
                cent2,
                coordSys2);
          }
          else
          {
            if (0 <= iStockIndex && iStockIndex < StockNodes.Count)
              ok = StockNodes[iStockIndex].RemoveStock();
          }
        }
        else
        if (stType == NcStockType.Cyl)
        {
          float h1 = (float)Math.Sqrt(h * h + R * R);

          if (!BaseGraphics)
          {
          }
          // A zero height or radius removes the stock; tmpDim holds the diameter twice and then
          // the height.
          DoDeleteStock = h == 0 || R == 0;

          if (h != 0 && R != 0)
          {

            List<float> tmpDim = new List<float>() { R * 2, R * 2, Math.Abs(h) };

            // Orientation factors count quarter turns. Example: xBmin=1 gives RPY_xyz(0, π/2, 0).
            // A zBmin of ±1 adds no Z turn, and only its sign matters.
            matH4 rotCyl = new matH4();
            if (xBmin != 0)
            {
              rotCyl = vcalc.RPY_xyz(0, Math.PI * 0.5 * xBmin, 0);
            }
            if (yBmin != 0)
            {
              rotCyl *= vcalc.RPY_xyz(-Math.PI * 0.5 * yBmin, 0, 0);
            }
            if (zBmin != 0 && Math.Abs(zBmin) != 1)
            {
              rotCyl *= vcalc.RPY_xyz(0, 0, Math.PI * 0.5 * Math.Abs(zBmin));
            }
            // смещение согласно параметрам (y[])
            //грануть графику по плоскости чтоб совпадало с программой
            if (zBmin < 0)
              cent.Z -= Math.Abs(h);

            // A negative zBmin first lowers cent.Z by |h|. The orientation then joins the work
            // rotation before cent is rotated.
            coordSys *= rotCyl;
            vecH4 cent2 = cent;
            cent = coordSys * cent;

            // Builds the inverse of the orientation turns, applied in reverse order with negated
            // angles, so that the frame axes cancel the cylinder's turn.
            rotCyl = new matH4();
            if (zBmin != 0 && Math.Abs(zBmin) != 1)
              rotCyl *= vcalc.RPY_xyz(0, 0, -Math.PI * 0.5 * Math.Abs(zBmin));

            if (yBmin != 0)
              rotCyl *= vcalc.RPY_xyz(Math.PI * 0.5 * yBmin, 0, 0);

            if (xBmin != 0)
              rotCyl *= vcalc.RPY_xyz(0, -Math.PI * 0.5 * xBmin, 0);

            if (0 <= iStockIndex && iStockIndex < StockNodes.Count)
              StockNodes[iStockIndex].SetStockType(StockTypeNET.eCylst,
               /*We send negative values*/
               tmpDim,
               vcalc.MatrixT(offX - cent.X, offY - cent.Y, offZ - cent.Z) * coordSys,
               cent2,
               rotCyl);
          }
          else
          {
            if (0 <= iStockIndex && iStockIndex < StockNodes.Count)
              ok = StockNodes[iStockIndex].RemoveStock();
          }
        }
        else//STL File
        if (stType == NcStockType.Stl)
        {
          // Nothing in this branch sets DoDeleteStock, so an STL stock is always placed.
          if (!DoDeleteStock)
          {
            // Here the factors turn through the first, second and third RPY_xyz angles in X, Y, Z
            // order. Example: zBmin=2 turns by π through the third angle.
            matH4 rotCyl = new matH4();
            if (xBmin != 0)
            {
              rotCyl = vcalc.RPY_xyz(xBmin * Math.PI / 2, 0, 0);
            }
            if (yBmin != 0)
            {
              rotCyl *= vcalc.RPY_xyz(0, yBmin * Math.PI / 2, 0);
            }
            if (zBmin != 0)
            {
              rotCyl *= vcalc.RPY_xyz(0, 0, zBmin * Math.PI / 2);
            }
            // смещение согласно параметрам (y[])
            //грануть графику по плоскости чтоб совпадало с программой

            coordSys *= rotCyl;
            vecH4 cent2 = cent;
            cent = coordSys * cent;

            // The inverse turns in Z, Y, X order, with degrees converted through Dgr2Rad, which
            // gives the same quarter turns as above.
            rotCyl = new matH4();
            if (zBmin != 0)
              rotCyl = vcalc.RPY_xyz(0, 0, -(zBmin * 90) * Dgr2Rad);

            if (yBmin != 0)
              rotCyl *= vcalc.RPY_xyz(0, -(yBmin * 90) * Dgr2Rad, 0);

            if (xBmin != 0)
              rotCyl *= vcalc.RPY_xyz(-(xBmin * 90) * Dgr2Rad, 0, 0);

            if (0 <= iStockIndex && iStockIndex < StockNodes.Count)
              StockNodes[iStockIndex].SetStockType(tmpFilePath,
                vcalc.MatrixT(offX - cent.X, offY - cent.Y, offZ - cent.Z) * coordSys,
                cent2,
                rotCyl);
          }
          else
          {
            if (0 <= iStockIndex && iStockIndex < StockNodes.Count)
              ok = StockNodes[iStockIndex].RemoveStock();
          }
        }
        // The node's cached stock data is dropped only when it was actually shrunk away.
        if (ok && DoDeleteStock)
        {
          if (iStockIndex >= 0 && StockNodes.Count > iStockIndex)
          {
            if (listLastStockData.ContainsKey(StockNodes[iStockIndex].ID))
            {
              listLastStockData.Remove(StockNodes[iStockIndex].ID);
            }
          }
        }
      }
      catch (Exception ex)
      {
        // Unlike the inner catch, this one adds the stack trace and ends the stock change.
        fb.InvokeMsgBoxShow(ex.Message + "\r\n" + ex.StackTrace, "MachineModel exception", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
      }
    }

    /// <summary>
    /// Applies the current VisibleProps.VisibleCoordSys setting to every node's frame; nodes whose
    /// frame was deleted are skipped by SetCoordSysVisibility.
    /// </summary>
    public void SetTempNodeVisible()
    {
      // показать\скрыть CoordSys

      for (int i = 0; i < StockNodes.Count; i++)
        StockNodes[i].SetCoordSysVisibility(VisibleProps.VisibleCoordSys);
    }
    //Saves the Geometry of stock in STL file 
    public void Cmd_ExportStock(string iFilePath, int iStockIdx, bool STLBin)
    {
      // iStockIdx is passed straight to the scene handler. STLBin selects SaveStockSTLBin;
      // otherwise SaveStockSTL is used.
      if (STLBin)
        vHandler.SaveStockSTLBin(iFilePath, iStockIdx);
      else
        vHandler.SaveStockSTL(iFilePath, iStockIdx);
    }

    /// <summary>
    /// Only flags the request; the material reset happens on the next ResetStock call.
    /// </summary>
    public void ResetStockRequest()
    {
      ClearStockReq = true;
    }

    /// <summary>
    /// Does nothing unless a request is pending. It shows a status message, switches the scene to
    /// ResetMaterial mode, clears the flag and then clears the message.
    /// </summary>
    public void ResetStock()
    {
      if (ClearStockReq)
      {
        fb.InvokeSetMessage("Reset stock processing...");
        vHandler.SetGLManipMode(ManipModeNET.ResetMaterial);
        ClearStockReq = false;
        fb.InvokeSetMessage("");
      }
    }
  }
}
