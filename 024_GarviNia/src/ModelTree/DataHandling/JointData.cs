/*
 * Stores a joint's axis as a three-component direction plus an AxisDir label, along with a local
 * rotation center and an optional temporary frame marking that center. SetAxis writes the unit
 * vector for a label and SetOri derives the label from a vector, so the two stay consistent. A new
 * instance starts on ZP, which is (0, 0, 1).
 */
using System;
using GLVisualizerNET;
using GarviNia.ModelTree.ItemManipulationWizard;
using static GarviNia.ModelTree.DataHandling.ModelCMDHandler;

namespace GarviNia.ModelTree.DataHandling
{
  /// <summary>
  /// represents some data (rotation center, orientation) of joints
  /// </summary>
  public class JointData
  {
    private double[] Orientation = new double[3];
    private double[] LocalRCenter = new double[3];
    public eCorner AxisDir { get; private set; } = eCorner.None;
    public TempFrameData RCenter { get; private set; } = null;
    public int RCenterNodeID { get; private set; } = -1;

    public bool HasRotCenterFrame { get { return RCenter != null; } }

    private readonly double eps = 0.00001;
    public JointData()
    {
      SetAxis(eCorner.ZP);
    }
    /// <summary>
    /// Takes over the arrays and RCenter by reference, so both instances share them, whereas GetOri
    /// and GetLocalCenter hand out clones.
    /// </summary>
    public void Set(JointData iJt)
    {
      Orientation = iJt.Orientation;
      LocalRCenter = iJt.LocalRCenter;
      AxisDir = iJt.AxisDir;
      RCenter = iJt.RCenter;
      RCenterNodeID = iJt.RCenterNodeID;
    }
    public void CreateRCenter(int iTempFrameID, double[,] iBBox)
    {
      // The frame is placed at the current local center before UpdateSelectedPt receives the
      // bounding box.
      RCenter = new TempFrameData(iTempFrameID);
      RCenter.SetFrameTrafo(new matH4(LocalRCenter[0], LocalRCenter[1], LocalRCenter[2]));
      RCenter.UpdateSelectedPt(iBBox);
    }
    public double[] GetOri()
    {
      return (double[])Orientation.Clone();
    }
    public void SetOri(double[] iVal)
    {
      if (iVal == null || iVal.Length != 3) return;
      // The array is kept by reference. AxisDir gets a label only when two components are below
      // eps: (0, 0.000001, -2) gives ZM, while (1, 1, 0) and (0, 0, 0) give None.
      Orientation = iVal;
      AxisDir = eCorner.None;
      if (Math.Abs(Orientation[0]) < eps && Math.Abs(Orientation[1]) < eps)
      {
        if (Orientation[2] > 0) AxisDir = eCorner.ZP;
        else if (Orientation[2] < 0) AxisDir = eCorner.ZM;
      }
      else if (Math.Abs(Orientation[0]) < eps && Math.Abs(Orientation[2]) < eps)
      {
        if (Orientation[1] > 0) AxisDir = eCorner.YP;
        else if (Orientation[1] < 0) AxisDir = eCorner.YM;
      }
      else if (Math.Abs(Orientation[1]) < eps && Math.Abs(Orientation[2]) < eps)
      {
        if (Orientation[0] > 0) AxisDir = eCorner.XP;
        else if (Orientation[0] < 0) AxisDir = eCorner.XM;
      }
    }
    public double[] GetLocalCenter()
    {
      return (double[])LocalRCenter.Clone();
    }
    public void SetLocalCenter(double[] iCenter)
    {
      if (iCenter == null || iCenter.Length != 3) return;
      LocalRCenter = iCenter;
    }
    public void SetAxis(eCorner iAxisDir)
    {
      AxisDir = iAxisDir;
      // None, or any other label, leaves Orientation unchanged.
      switch (AxisDir)
      {
        case eCorner.XM: Orientation = new double[] { -1, 0, 0 };
          break;
        case eCorner.XP: Orientation = new double[] { 1, 0, 0 };
          break;
        case eCorner.YM: Orientation = new double[] { 0, -1, 0 };
          break;
        case eCorner.YP: Orientation = new double[] { 0, 1, 0 };
          break;
        case eCorner.ZM: Orientation = new double[] { 0, 0, -1 };
          break;
        case eCorner.ZP: Orientation = new double[] { 0, 0, 1 };
          break;
      }
    }

    public void SetRCenterBody(int iNodeID)
    {
      RCenterNodeID = iNodeID;
    }

    public struct JointProps
    {
      public double[] Axis { get; set; }
      public eCorner AxisDir { get; set; }
      public double[] RotCenter { get; set; }
      public eCorner[] RotCenterCorner { get; set; }
      public double[] Limits { get; set; }


      public void SetRCCorner(eCorner iSelected)
      {
        // Keeps one corner per axis: an X corner goes to slot 0, Y to slot 1 and Z to slot 2.
        // Because this is a struct, calling the method on a copy leaves the original unchanged.
        if (RotCenterCorner == null) RotCenterCorner = new eCorner[3];
        if (Corner.IsX(iSelected)) RotCenterCorner[0] = iSelected;
        else if (Corner.IsY(iSelected)) RotCenterCorner[1] = iSelected;
        else if (Corner.IsZ(iSelected)) RotCenterCorner[2] = iSelected;
      }
    }
  }
}
