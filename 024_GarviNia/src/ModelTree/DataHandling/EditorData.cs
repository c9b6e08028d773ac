/*
 * Holds the editing state of one tree element across wizard steps: adding an element, choosing a
 * reference, and setting a frame and measuring. Callers fetch the live data for a path with
 * GetData, which first stores a copy as OriginalData. ValidateChanges then commits the edit and
 * sets the step flags, while CancelChanges puts the copy back. The state methods chain the steps,
 * so the frame step stays locked until a reference exists and measuring stays locked until the
 * frame is set.
 */
using System;
using GarviNia.ModelTree.ItemManipulationWizard;
using GarviNia.ModelTree.TreeViewModel;
using GLVisualizerNET;
using static GarviNia.ModelTree.DataHandling.ModelCMDHandler;

namespace GarviNia.ModelTree.DataHandling
{
  public class EditorData
  {
    public ElementAdditionData AdditionData { get; private set; }
    public ReferenceData RefData { get; private set; }
    public MeasureData MeasData { get; private set; }
    public ePath ActiveOp { get; set; } = ePath.None;
    public IMenuData OriginalData { get; private set; }
    /// <summary>
    /// Read only in ValidateChanges, where a NodeData parent can mark the frame step as done.
    /// </summary>
    protected Object Parent = null;
    public EditorData(Object iParent)
    {
      Parent = iParent;
      AdditionData = new ElementAdditionData();
      RefData = new ReferenceData();
      MeasData = new MeasureData();
    }
    public EditorData()
    {
      AdditionData = new ElementAdditionData();
      RefData = new ReferenceData();
      MeasData = new MeasureData();
    }
    /// <summary>
    /// Copies ActiveOp and builds new copies of the three data objects through their copy
    /// constructors; Parent and OriginalData are not taken over.
    /// </summary>
    public void Set(EditorData copy)
    {
      ActiveOp = copy.ActiveOp;
      AdditionData = new ElementAdditionData(copy.AdditionData);
      RefData = new ReferenceData(copy.RefData);
      MeasData = new MeasureData(copy.MeasData);
    }
    public IMenuData GetData(ePath actualPath)
    {
      // One snapshot slot serves all paths, so it holds the copy for whichever path was opened
      // first since the last ValidateChanges or CancelChanges. SetFrame and Measure share
      // MeasData, and any other path returns null without taking a snapshot.
      switch (actualPath)
      {
        case ePath.AddElement:
          if (OriginalData == null) OriginalData = new ElementAdditionData(AdditionData);
          return AdditionData;
        case ePath.Reference:
          if (OriginalData == null) OriginalData = new ReferenceData(RefData);
          return RefData;
        case ePath.SetFrame:
        case ePath.Measure:
          if (OriginalData == null) OriginalData = new MeasureData(MeasData);
          return MeasData;
        default: return null;
      }
    }
    public void ValidateChanges(ePath path)
    {
      switch (path)
      {
        case ePath.AddElement:
        case ePath.SwapSTL:
          // A finished addition empties the addition data for the next use.
          AdditionData = new ElementAdditionData();
          break;
        case ePath.Reference:
          // Sets FrameSet only when the parent is a NodeData whose Type is RigidBodyLinkNoSTL, so
          // for such nodes the frame step counts as done once the reference is accepted.
          if (Parent is NodeData && ((NodeData)Parent).Type == eNodeType.RigidBodyLinkNoSTL && (((NodeData)Parent).Type == eNodeType.RigidBodyLinkNoSTL || ((NodeData)Parent).Type == eNodeType.Tool || ((NodeData)Parent).Type == eNodeType.Stock))
            MeasData.FrameSet = true;
          break;
        case ePath.SetFrame:
          MeasData.FrameSet = true;
          break;
        case ePath.Measure:
          MeasData.MeasFinished = true;
          break;
      }
      // The snapshot is dropped on every path, including paths that never took one.
      OriginalData = null;
    }
    public void CancelChanges(ePath path)
    {
      // Puts the snapshot object itself back as the live data; for SwapSTL and any other path the
      // snapshot is simply dropped.
      if (OriginalData != null)
      {
        switch (path)
        {
          case ePath.AddElement:
            AdditionData = (ElementAdditionData)OriginalData;
            break;
          case ePath.Reference:
            RefData = (ReferenceData)OriginalData;
            break;
          case ePath.SetFrame:
          case ePath.Measure:
            MeasData = (MeasureData)OriginalData;
            break;
        }
        OriginalData = null;
      }
    }
    public eSeqState GetRefState()
    {
      if (RefData.Exists) return eSeqState.Completed;
      else return eSeqState.Open;
    }
    /// <summary>
    /// Example: with no reference node, GetRefState returns Open, while this method and
    /// GetMeasState both return Locked.
    /// </summary>
    public eSeqState GetMeasSetState()
    {
      if (GetRefState() == eSeqState.Completed)
      {
        if (MeasData.FrameSet) return eSeqState.Completed;
        else return eSeqState.Open;
      }
      else return eSeqState.Locked;
    }
    public eSeqState GetMeasState()
    {
      if (GetMeasSetState() == eSeqState.Completed)
      {
        if (MeasData.MeasFinished) return eSeqState.Completed;
        else return eSeqState.Open;
      }
      else return eSeqState.Locked;
    }
    public void CreateRefPt(int frameID, NodeView reference)
    {
      // Keeps the previously chosen measuring method when the reference point is replaced.
      eMeasMethod method = RefData.MeasMethod;
      RefData = new ReferenceData(frameID, reference, method);
    }
    public void CreateMeasPt(int frameID)
    {
      MeasData = new MeasureData(frameID);
    }
    public void ClearAdditionData()
    {
      AdditionData = new ElementAdditionData();
    }
    public void ClearReferenceData()
    {
      RefData = new ReferenceData();
    }
    public void ClearMeasureDate()
    {
      MeasData = new MeasureData();
    }
    public void ClearData()
    {
      ClearAdditionData();
      ClearReferenceData();
      ClearMeasureDate();
    }
    public enum eMeasMethod
    {
      Undefined, TouchProbe, UniversalSensor, Tool, MeasTape
    }
    public struct MeasureMethod
    {
      public readonly eMeasMethod Method;
      public MeasureMethod(eMeasMethod iMethod)
      {
        Method = iMethod;
      }
      /// <summary>
      /// Returns a display label; values outside the enum give an empty string.
      /// </summary>
      public override string ToString()
      {
        switch (Method)
        {
          case eMeasMethod.Undefined: return "Undefined";
          case eMeasMethod.TouchProbe: return "Touch probe";
          case eMeasMethod.UniversalSensor: return "Universal sensor";
          case eMeasMethod.Tool: return "Tool";
          case eMeasMethod.MeasTape: return "Manual measurement";
          default: return "";
        }
      }
    }

    public class ElementAdditionData : IFileDialogData, IMenuData
    {
      public eNodeType Type { get; private set; } = eNodeType.None;
      public string FName { get; private set; } = null;
      public string FFilter { get; private set; } = "";
      public PrimitiveSTL Geometry { get; private set; } = null;

      public string DefaultName { get; private set; } = "";

      public ElementAdditionData() { }
      public ElementAdditionData(string fileName)
      {
        FName = fileName;
      }
      public ElementAdditionData(eNodeType iType)
      {
        Type = iType;
      }
      public ElementAdditionData(PrimitiveSTL stlGeom)
      {
        Geometry = stlGeom;
      }
      public ElementAdditionData(ElementAdditionData iData)
      {
        Type = iData.Type;
        FName = iData.FName;
        FFilter = iData.FFilter;
        Geometry = iData.Geometry;
      }
      /// <summary>
      /// Merges only the fields that differ from their defaults. Type goes through SetType so
      /// FFilter follows it, a non-empty FFilter in newData then overrides that filter, and
      /// Geometry goes through SetSTL so DefaultName is rebuilt.
      /// </summary>
      public void Update(ElementAdditionData newData)
      {
        if (newData.Type != eNodeType.None) SetType(newData.Type);
        if (newData.FName != null) FName = newData.FName;
        if (newData.FFilter != "") FFilter = newData.FFilter;
        if (newData.Geometry != null) SetSTL(newData.Geometry);
      }
      private void SetType(eNodeType iType)
      {
        Type = iType;
        // Sets the file dialog filter: none for no type, XML for sub-tree joints, STL for every
        // other type.
        if (Type == eNodeType.None) FFilter = "";
        else if (Type == eNodeType.SubTreeJoint) FFilter = "GarraRen(.xml)|*.xml";
        else FFilter = "STL(.stl)|*.stl";
      }
      public void SetSTLFile(string filePath)
      {
        FName = filePath;
      }
      public void SetSTL(PrimitiveSTL iSTL)
      {
        Geometry = iSTL;
        // DefaultName is built from the dimensions; for example, a box of 10, 20, 30 gives
        // Prism_X10_Y20_Z30. Doubles are formatted with the current culture, and a null geometry
        // leaves DefaultName as it was.
        if (Geometry != null) switch (Geometry.Shape)
          {
            case ePrimTyp.Box: DefaultName = "Prism_X" + Geometry.Dimension[0] + "_Y" + Geometry.Dimension[1] + "_Z" + Geometry.Dimension[2];
              break;
            case ePrimTyp.Cylinder: DefaultName = "Cylinder_D" + Geometry.Dimension[0] + "_H" + Geometry.Dimension[1];
              break;
            case ePrimTyp.Sphere: DefaultName = "Sphere_D" + Geometry.Dimension[0];
              break;
          }
      }

      /// <summary>
      /// The constructor used sets the shape: three values make a box, two make a cylinder
      /// (diameter, height) and one makes a sphere.
      /// </summary>
      public class PrimitiveSTL
      {
        public readonly ePrimTyp Shape;
        public readonly double[] Dimension;
        public PrimitiveSTL(double iX, double iY, double iZ)
        {
          Shape = ePrimTyp.Box;
          Dimension = new double[]{iX, iY, iZ};
        }
        public PrimitiveSTL(double iD, double iH)
        {
          Shape = ePrimTyp.Cylinder;
          Dimension = new double[] { iD, iH };
        }
        public PrimitiveSTL(double iD)
        {
          Shape = ePrimTyp.Sphere;
          Dimension = new double[] { iD };
        }
      }
    }

    public class ReferenceData : IMenuData
    {
      public NodeView Node { get; private set; } = null;
      public TempFrameData Frame { get; private set; } = null;
      /// <summary>
      /// A reference counts as existing once a node is chosen, whether or not a frame is set.
      /// </summary>
      public bool Exists { get { return Node != null; } }
      public bool IsTool { get { return Node != null && Node.NType == eNodeType.Tool; } }

      public eMeasMethod MeasMethod { get; set; } = eMeasMethod.Undefined;

      public ReferenceData() { }
      public ReferenceData(int tnodeID, NodeView refNode, eMeasMethod iMeasMethod)
      {
        Node = refNode;
        Frame = new TempFrameData(tnodeID);
        MeasMethod = iMeasMethod;
      }
      public ReferenceData(ReferenceData iData)
      {
        if (iData.Node != null)
        {
          // The copy gets a new NodeView carrying only CustomID, NType and CustomName, so a
          // restored snapshot holds a different object from the tree node.
          Node = new NodeView() { CustomID = iData.Node.CustomID, NType = iData.Node.NType, CustomName = iData.Node.CustomName };
        }
        else Node = null;
        Frame = iData.Frame == null ? null : new TempFrameData(iData.Frame);
        MeasMethod = iData.MeasMethod;
      }
      public void ChangeNode(NodeView newRef, eMeasMethod iNewMeasMethod = eMeasMethod.Undefined)
      {
        // Requires a non-null newRef and, when the node changes, a non-null Frame, meaning the
        // instance was built with the three-argument constructor or copied from one. A change of
        // node resets the frame transform to a default matH4 and keeps MeasMethod unless a defined
        // method is passed.
        if (!newRef.Equals(Node))
        {
          Node = newRef;
          Frame.SetFrameTrafo(new matH4());
          if (iNewMeasMethod != eMeasMethod.Undefined) MeasMethod = iNewMeasMethod;
        }
      }
    }
    public class MeasureData : IMenuData
    {
      public TempFrameData Frame { get; private set; } = null;
      public bool MeasFinished { get; set; } = false;
      public bool FrameSet { get; set; } = false;
      /// <summary>
      /// A frame counts only when its ID is not negative.
      /// </summary>
      public bool HasFrame { get { return Frame != null && Frame.ID > -1; } }

      public MeasureData() { }
      public MeasureData(int tnodeID)
      {
        Frame = new TempFrameData(tnodeID);
      }
      public MeasureData(MeasureData iData)
      {
        Frame = iData.Frame == null ? null : new TempFrameData(iData.Frame);
        MeasFinished = iData.MeasFinished;
        FrameSet = iData.FrameSet;
      }
    }
  }
}
