/*
 * Builds the camera view list for a scene and handles view switching, camera base changes, trace
 * display and part visibility. Init must run before Start, because Start and most other methods
 * use the scene handler, loader and node handler taken from the model data without a null check.
 * Start collects the view points, resets the traces, makes the first view the default and fits the
 * window. SelectView and SelectCameraBase re-express a camera matrix relative to the current
 * camera base node before writing it back to the loader. ViewProps keeps the active view point and
 * default view in static members, so every instance shares them.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Drawing;
using GLVisualizerNET;

namespace GarviNia.ModelHandling
{
  using PopUpCtrl;

  class ViewHandling
  {
    /// <summary>
    /// LookupViewPoints appends to this list and returns the same instance, so the caller of Start
    /// receives a reference to it rather than a copy.
    /// </summary>
    List<PopUpCtrlItemBase> ViewList { get; set; } = new List<PopUpCtrlItemBase>();
    /// <summary>
    /// Becomes true only when the user file is read and splits into at least four parts. SelectView
    /// then stops writing camera 0 back to the loader.
    /// </summary>
    public bool UserViewPoint { get; private set; } = false;
    public ViewProps.CameraBase CameraBaseType { get; private set; } = ViewProps.CameraBase.Machine;

    SceneHandler vHandler = null;
    SceneLoaderNET vLoader = null;
    TempNodeHandler vNode = null;

    VisibleProps vis = null;
    ViewProps _view = null;

    /// <summary>
    /// Node whose world transformation camera matrices are expressed against. 0 is the machine
    /// base, which matches the Machine default above.
    /// </summary>
    int _cameraBaseID = 0;

    public ViewHandling()
    {
      vis = new VisibleProps();
      // The ViewProps constructor resets the static ActiveViewPoint to 0 for all code that reads
      // it.
      _view = new ViewProps();
    }

    public void Init(ModellingData iModelData)
    {
      vHandler = iModelData.ScHandler;
      vLoader = iModelData.ScLoader;
      vNode = iModelData.ScNode;
    }

    public List<PopUpCtrlItemBase> Start()
    {
      List<PopUpCtrlItemBase> modelView = this.LookupViewPoints();
      this.LoadTrace();

      // Only the first collected entry becomes the default view and is written to loader slot 0.
      // If that entry came from the user file, its matrix is loaded into slot 0.
      if (modelView.Count > 0)
      {
        _view.SetDefaultView(modelView[0].AdditionalData as ViewPointNET);
        vLoader.SetViewPoint(0, (modelView[0].AdditionalData as ViewPointNET));
      }

      // Runs even when no view point was found.
      vHandler.FitWindow();

      return modelView;
    }

    List<PopUpCtrlItemBase> LookupViewPoints()
    {
      // Declared outside the switch and reassigned by each mirrored or rotated case.
      System.Drawing.Image flipImage = null;
      System.Drawing.Image flipActiveImage = null;

      //UserView
      int i = 0;
      int nrViewPoints = vHandler.ViewPointSize;
      // The loop stops at the first null view point, so slots after it are never examined, even
      // below ViewPointSize.
      while (i < nrViewPoints && vLoader.GetViewPoint(i) != null)
      {
        // The second '_' token picks the icon. For example, a name such as "VP_ISO1" gives "ISO1".
        // A name without '_' adds no entry.
        string[] viewName = vLoader.GetViewPoint(i).Name.Split('_');
        if (viewName.Length > 1)
        {
          switch (viewName[1])
          {
            case "USER":
              // The relative path resolves against the working directory. The file holds name,
              // camera id, matrix text and speed separated by '_'. If it has fewer than four
              // parts, no entry is added for this slot.
              if (System.IO.File.Exists("ViewPointUser.txt"))
              {
                string[] content = System.IO.File.ReadAllText("ViewPointUser.txt").Split('_');
                if (content.Length > 3)
                {
                  UserViewPoint = true;

                  ViewPointNET userView = new ViewPointNET();
                  userView.Name = content[0];
                  userView.cameraID = Convert.ToInt16(content[1]);
                  // Turns decimal commas into dots while keeping ", " as the element separator.
                  // For example, "1,5, 0,25" becomes "1,5:0,25", then "1.5:0.25", then "1.5,
                  // 0.25".
                  userView.cameraMatrix = new matH4(content[2].Replace(", ", ":").Replace(',', '.').Replace(":", ", "));
                  userView.speed = Convert.ToDouble(content[3]);

                  ViewList.Add(new PopUpCtrlItemBase(iAdditionalData: userView));
                }
              }
              else
                ViewList.Add(new PopUpCtrlItemBase(iAdditionalData: vLoader.GetViewPoint(i)));
              break;

            case "ISO1":
              ViewList.Add(new PopUpCtrlItemBase(Properties.Resources.XYZ_1, Properties.Resources.XYZ_1_active, iAdditionalData: vLoader.GetViewPoint(i)));
              break;

            case "ZPXP":
              ViewList.Add(new PopUpCtrlItemBase(Properties.Resources.XYZ_2, Properties.Resources.XYZ_2_active, iAdditionalData: vLoader.GetViewPoint(i)));
              break;

            // Mirrored and rotated directions reuse a base icon. RotateFlip changes the image
            // object in place, so the flipped images are the ones handed to the item.
            case "ZPXN":
              flipImage = Properties.Resources.XYZ_2;
              flipImage.RotateFlip(RotateFlipType.RotateNoneFlipX);
              flipActiveImage = Properties.Resources.XYZ_2_active;
              flipActiveImage.RotateFlip(RotateFlipType.RotateNoneFlipX);
              ViewList.Add(new PopUpCtrlItemBase(flipImage, flipActiveImage, iAdditionalData: vLoader.GetViewPoint(i)));
              break;

            case "ZNXP":
              flipImage = Properties.Resources.XYZ_2;
              flipImage.RotateFlip(RotateFlipType.Rotate180FlipX);
              flipActiveImage = Properties.Resources.XYZ_2_active;
              flipActiveImage.RotateFlip(RotateFlipType.Rotate180FlipX);
              ViewList.Add(new PopUpCtrlItemBase(flipImage, flipActiveImage, iAdditionalData: vLoader.GetViewPoint(i)));
              break;

            case "ZPYP":
              ViewList.Add(new PopUpCtrlItemBase(Properties.Resources.XYZ_3, Properties.Resources.XYZ_3_active, iAdditionalData: vLoader.GetViewPoint(i)));
              break;

            case "ISO2":
              ViewList.Add(new PopUpCtrlItemBase(Properties.Resources.XYZ_4, Properties.Resources.XYZ_4_active, iAdditionalData: vLoader.GetViewPoint(i)));
              break;

            case "ISO3":
              ViewList.Add(new PopUpCtrlItemBase(Properties.Resources.XYZ_5, Properties.Resources.XYZ_5_active, iAdditionalData: vLoader.GetViewPoint(i)));
              break;

            case "YPXP":
              ViewList.Add(new PopUpCtrlItemBase(Properties.Resources.XYZ_6, Properties.Resources.XYZ_6_active, iAdditionalData: vLoader.GetViewPoint(i)));
              break;

            case "YNXP":
              ViewList.Add(new PopUpCtrlItemBase(Properties.Resources.XYZ_7, Properties.Resources.XYZ_7_active, iAdditionalData: vLoader.GetViewPoint(i)));
              break;

            case "XPZP":
              ViewList.Add(new PopUpCtrlItemBase(Properties.Resources.XYZ_8, Properties.Resources.XYZ_8_active, iAdditionalData: vLoader.GetViewPoint(i)));
              break;

            case "YPZP":
              flipImage = Properties.Resources.XYZ_9;
              flipImage.RotateFlip(RotateFlipType.Rotate90FlipNone);
              flipActiveImage = Properties.Resources.XYZ_9_active;
              flipActiveImage.RotateFlip(RotateFlipType.Rotate90FlipNone);
              ViewList.Add(new PopUpCtrlItemBase(flipImage, flipActiveImage, iAdditionalData: vLoader.GetViewPoint(i)));
              break;

            case "ZPYN":
              ViewList.Add(new PopUpCtrlItemBase(Properties.Resources.XYZ_9, Properties.Resources.XYZ_9_active, iAdditionalData: vLoader.GetViewPoint(i)));
              break;

            case "YPXN":
              flipImage = Properties.Resources.XYZ_6;
              flipImage.RotateFlip(RotateFlipType.RotateNoneFlipX);
              flipActiveImage = Properties.Resources.XYZ_6_active;
              flipActiveImage.RotateFlip(RotateFlipType.RotateNoneFlipX);
              ViewList.Add(new PopUpCtrlItemBase(flipImage, flipActiveImage, iAdditionalData: vLoader.GetViewPoint(i)));
              break;

            case "XNYP":
              flipImage = Properties.Resources.XYZ_6;
              flipImage.RotateFlip(RotateFlipType.Rotate90FlipNone);
              flipActiveImage = Properties.Resources.XYZ_6_active;
              flipActiveImage.RotateFlip(RotateFlipType.Rotate90FlipNone);
              ViewList.Add(new PopUpCtrlItemBase(flipImage, flipActiveImage, iAdditionalData: vLoader.GetViewPoint(i)));
              break;

            case "YNXN":
              flipImage = Properties.Resources.XYZ_7;
              flipImage.RotateFlip(RotateFlipType.RotateNoneFlipX);
              flipActiveImage = Properties.Resources.XYZ_7_active;
              flipActiveImage.RotateFlip(RotateFlipType.RotateNoneFlipX);
              ViewList.Add(new PopUpCtrlItemBase(flipImage, flipActiveImage, iAdditionalData: vLoader.GetViewPoint(i)));
              break;

            case "ZNXN":
              flipImage = Properties.Resources.XYZ_2;
              flipImage.RotateFlip(RotateFlipType.Rotate180FlipNone);
              flipActiveImage = Properties.Resources.XYZ_2_active;
              flipActiveImage.RotateFlip(RotateFlipType.Rotate180FlipNone);
              ViewList.Add(new PopUpCtrlItemBase(flipImage, flipActiveImage, iAdditionalData: vLoader.GetViewPoint(i)));
              break;

            case "ZNYN":
              flipImage = Properties.Resources.XYZ_3;
              flipImage.RotateFlip(RotateFlipType.Rotate180FlipNone);
              flipActiveImage = Properties.Resources.XYZ_3_active;
              flipActiveImage.RotateFlip(RotateFlipType.Rotate180FlipNone);
              ViewList.Add(new PopUpCtrlItemBase(flipImage, flipActiveImage, iAdditionalData: vLoader.GetViewPoint(i)));
              break;

            case "YPZN":
              flipImage = Properties.Resources.XYZ_3;
              flipImage.RotateFlip(RotateFlipType.Rotate270FlipNone);
              flipActiveImage = Properties.Resources.XYZ_3_active;
              flipActiveImage.RotateFlip(RotateFlipType.Rotate270FlipNone);
              ViewList.Add(new PopUpCtrlItemBase(flipImage, flipActiveImage, iAdditionalData: vLoader.GetViewPoint(i)));
              break;

            // Unknown suffixes add nothing, so list positions need not match loader slots.
            // SelectView therefore works from the view point's cameraID, not its list position.
            default:
              // do nothing
              break;
          }
        }
        ++i;
      }

      return ViewList;
    }

    /// <summary>
    /// Each trace is addressed by its position i in the returned array. It is cleared and
    /// deactivated, then trace visibility is switched off. A null array skips only the loop.
    /// </summary>
    void LoadTrace()
    {
      int[] traceIDs = vNode.GetAllTraceLineID();

      if (null != traceIDs)
        for (int i = 0; i < traceIDs.Length; ++i)
        {
          vNode.ClearTrace(i);
          vNode.ActivateTraceNode(i, false);
        }

      vHandler.SetVisibility(VisibilityTypeNET.trace, false);
    }

    public void SelectView(PopUpCtrlItemBase iSelected)
    {
      if (null != iSelected
          && null != iSelected.AdditionalData)
      {
        // `as` yields null for other data types, and such a selection is ignored.
        ViewPointNET selViewPoint = iSelected.AdditionalData as ViewPointNET;
        if (null != selViewPoint)
        {
          // relTrans = inverse(W_base) * W_node maps the view point's node frame into the camera
          // base frame. Because nodeID is then set to the base, selecting the same item again with
          // an unchanged base gives inverse(W) * W, which is the identity.
          matH4 invRpTrans = vHandler.GetNodeWORLDTransformation(_cameraBaseID).Inverse();
          matH4 gotoTrans = vHandler.GetNodeWORLDTransformation(selViewPoint.nodeID);
          matH4 relTrans = invRpTrans * gotoTrans;
          selViewPoint.nodeID = _cameraBaseID;

          // This mutates the ViewPointNET object stored in the popup item, since `as` only returns
          // references.
          selViewPoint.cameraMatrix = relTrans * selViewPoint.cameraMatrix;

          // Writes back in every case except camera 0 while a user view point is loaded.
          if (0 != selViewPoint.cameraID
              || !UserViewPoint)
            vLoader.SetViewPoint(selViewPoint.cameraID, selViewPoint);

          vHandler.SelectViewPoint((uint)selViewPoint.cameraID);
          _view.SetActiveVP(selViewPoint.cameraID);
          vHandler.FitWindow();

          // The manipulation mode follows the view point's projection. Anything other than
          // Orthogonal is treated as Perspective.
          if (ProjectionTypeNET.Orthogonal == selViewPoint.projection)
            vHandler.SetGLManipMode(ManipModeNET.Orthogonal);
          else
            vHandler.SetGLManipMode(ManipModeNET.Perspective);
        }
      }
    }

    /// <summary>
    /// Event to request switching to the next available camera position
    /// </summary>
    public void Cmd_NextView()
    {
      // Before Init this does nothing.
      if (null != vHandler)
        vHandler.SetGLManipMode(ManipModeNET.ChangeToNextVP);
    }

    /// <summary>
    /// Event to request switching to the previous available camera position
    /// </summary>
    public void Cmd_PreviousView()
    {
      if (null != vHandler)
        vHandler.SetGLManipMode(ManipModeNET.ChangeToPrevVP);
    }

    /// <summary>
    /// Tool, machine and housing flip their current static flag. The flag value read back after the
    /// setter is passed to the scene handler, and other flags pass false. Returns false before Init
    /// and true otherwise, even when no mapping exists.
    /// </summary>
    public bool SetVisibility(VisibleProps.VisibilityFlags modelPart)
    {
      bool axisModeChg = false;
      switch (modelPart)
      {
        case VisibleProps.VisibilityFlags.vTool:
          vis.SetToolVis(!VisibleProps.VisibleTool);
          axisModeChg = VisibleProps.VisibleTool;
          break;

        case VisibleProps.VisibilityFlags.vMachine:
          vis.SetMachVis(!VisibleProps.VisibleMachine);
          axisModeChg = VisibleProps.VisibleMachine;
          break;

        case VisibleProps.VisibilityFlags.vHousing:
          vis.SetHousingVis(!VisibleProps.VisibleHousing);
          axisModeChg = VisibleProps.VisibleHousing;
          break;

        default:
          // do nothing...
          break;
      }

      // commit items...
      if (null != vHandler)
      {
        // Only flags with an entry in VisibleConv reach the scene handler, cast to
        // VisibilityTypeNET.
        if (vis.VisibleConv.ContainsKey(modelPart))
          vHandler.SetVisibility((VisibilityTypeNET)vis.VisibleConv[modelPart], axisModeChg);
        return true;
      }
      return false;
    }

    public void ChangeCoordSysVisible()
    {
      vis.SetCoordSysVis(!VisibleProps.VisibleCoordSys);
    }

    public void StockTraceVisibleChanged(PopUpCtrlItemBase iSelected, int[] iActToolIdx)
    {
      if (null != iSelected
          && null != iSelected.AdditionalData)
      {
        // Unboxing throws InvalidCastException if the item holds anything other than
        // VisibilityFlags. Stock and trace bits are tested independently, so vStock | vTrace shows
        // both.
        VisibleProps.VisibilityFlags visibilityType = (VisibleProps.VisibilityFlags)iSelected.AdditionalData;

        //visibility of stock
        if (0 != (visibilityType & VisibleProps.VisibilityFlags.vStock))
        {
          vHandler.SetVisibility(VisibilityTypeNET.vStock, true);
          vis.SetItemVis(VisibleProps.VisibilityFlags.vStock, true);
        }
        else
        {
          vHandler.SetVisibility(VisibilityTypeNET.vStock, false);
          vis.SetItemVis(VisibleProps.VisibilityFlags.vStock, false);
        }

        //visibility of trace
        if (0 != (visibilityType & VisibleProps.VisibilityFlags.vTrace))
        {
          // Traces are activated by array position before trace visibility is switched on.
          int[] traceIDArray = vNode.GetAllTraceLineID();
          if (null != traceIDArray)
            for (int j = 0; j < traceIDArray.Length; ++j)
              vNode.ActivateTraceNode(j, true);

          vHandler.SetVisibility(VisibilityTypeNET.trace, true);
          vis.SetItemVis(VisibleProps.VisibilityFlags.vTrace, true);
        }
        else
        {
          // Hiding happens first, then each trace is cleared and deactivated by position,
          // mirroring LoadTrace.
          vHandler.SetVisibility(VisibilityTypeNET.trace, false);
          vis.SetItemVis(VisibleProps.VisibilityFlags.vTrace, false);

          int[] traceIDArray = vNode.GetAllTraceLineID();
          if (null != traceIDArray)
            for (int j = 0; j < traceIDArray.Length; ++j)
            {
              vNode.ClearTrace(j);
              vNode.ActivateTraceNode(j, false);
            }
        }
      }
    }

    public void RefreshTraceOnToolChange(int[] iActToolIdx)
    {

    }

    /// <summary>
    /// Reset trace
    /// </summary>
    public void ResetTrace()
    {
      // Clears trace content without deactivating or hiding the traces. A null array returns at
      // once.
      int[] traceId = vNode.GetAllTraceLineID();
      if (null == traceId)
        return;
      for(int i = 0;i < traceId.Length;++i)
        vNode.ClearTrace(i);
    }

    public void SetVisibleReqFulfilled()
    {
      vis.ChangeCommitted();
    }

    /// <summary>
    /// Select different Cam Base and change location of cams while doing so
    /// </summary>
    /// <param name="iCameraBase">Camera base</param>
    /// <param name="iStockNodeID">List of Stock Node IDs, will be needed if Camera base Attr is Changed to Stock/auto</param>
    public void SelectCameraBase(ViewProps.CameraBase iCameraBase, List<int> iStockNodeID = null)
    {
      int nrViewPoints = vHandler.ViewPointSize;
      int camBaseIDOld = _cameraBaseID;

      ViewProps.CameraBase newCamBase = iCameraBase;

      // None keeps the current base node, but CameraBaseType still becomes None below.
      switch (iCameraBase)
      {
        case ViewProps.CameraBase.Machine:
          _cameraBaseID = 0;
          break;

        case ViewProps.CameraBase.Stock:
          if (null != iStockNodeID && iStockNodeID.Count > 0)
          {
            // Each Stock call advances to the next stock node and wraps around. IndexOf gives -1
            // for a base not in the list, which falls to the first node. With [5,8,9]: 0→5, 5→8,
            // 8→9, 9→5.
            int stNodeIdx = iStockNodeID.IndexOf(_cameraBaseID) + 1;
            if (stNodeIdx < 1 || stNodeIdx > iStockNodeID.Count - 1)
              _cameraBaseID = iStockNodeID[0];
            else
              _cameraBaseID = iStockNodeID[stNodeIdx];
          }
          else
          {
            // With no stock nodes, the call falls back to the machine base and reports Machine.
            _cameraBaseID = 0;
            newCamBase = ViewProps.CameraBase.Machine;
          }
          break;

        default:
          // nothing to do
          break;
      }

      matH4 relTrans = null;

      // Only a real base change rebases the active view point. relTrans = inverse(W_new) * W_old
      // moves its matrix from the old base frame into the new one.
      if (_cameraBaseID != camBaseIDOld)
      {
        matH4 invRpTrans = vHandler.GetNodeWORLDTransformation(_cameraBaseID).Inverse();
        matH4 gotoTrans = vHandler.GetNodeWORLDTransformation(camBaseIDOld);
        relTrans = invRpTrans * gotoTrans;

        // The slot index is the static ActiveViewPoint, set to cameraID by SelectView and to 0 by
        // the ViewProps constructor.
        ViewPointNET selViewPoint = vLoader.GetViewPoint(ViewProps.ActiveViewPoint);
        selViewPoint.nodeID = _cameraBaseID;

        selViewPoint.cameraMatrix = relTrans * selViewPoint.cameraMatrix;
        vLoader.SetViewPoint(ViewProps.ActiveViewPoint, selViewPoint);
      }
      CameraBaseType = newCamBase;
    }
  }

  /// <summary>
  /// Both properties are static and shared across instances. ActiveViewPoint is -1 only until the
  /// first instance is constructed.
  /// </summary>
  public class ViewProps
  {
    /// <summary>
    /// Camera base types
    /// </summary>
    public enum CameraBase
    {
      None = 0,
      Machine = 1,
      Stock = 2
    }

    /// <summary>
    /// ActiveViewPoint
    /// </summary>
    public static int ActiveViewPoint { get; private set; } = -1;

    /// <summary>
    /// DefaultView
    /// </summary>
    public static ViewPointNET DefaultView { get; private set; } = null;

    public ViewProps()
    {
      ActiveViewPoint = 0;
    }

    public void SetActiveVP(int iVpId)
    {
      ActiveViewPoint = iVpId;
    }

    public void SetDefaultView(ViewPointNET iView)
    {
      DefaultView = iView;
    }

    /// <summary>
    /// Immutable value: all three fields are readonly and set once in the constructor.
    /// </summary>
    public struct CameraBaseAttr
    {
      public readonly bool MachEnabled;
      public readonly bool StockEnabled;
      public readonly CameraBase Selected;

      public CameraBaseAttr(CameraBase iSelected, bool iMachEn, bool iStockEn)
      {
        Selected = iSelected;
        MachEnabled = iMachEn;
        StockEnabled = iStockEn;
      }
    }
  }
}
