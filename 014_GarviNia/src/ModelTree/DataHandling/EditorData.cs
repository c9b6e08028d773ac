/*
 * Holds the editing state behind a model-tree editor. EditorData keeps one live data object for
 * each of three paths: element addition, reference point and measurement. The first GetData call
 * of an edit session snapshots that object into OriginalData, and the session ends with
 * ValidateChanges, which commits, or CancelChanges, which restores the snapshot. The sequence
 * states form a chain: setting the measurement frame stays locked until a reference exists, and
 * measuring stays locked until the frame is set. JointData separately keeps a joint's axis vector
 * in step with its named AxisDir and holds the data used to build a rotation-center frame.
 */
using System;
using System.Linq;

namespace GarviNia.ModelTree.DataHandling
{
    using TreeViewModel;
    using ItemManipulationWizard;
    public class EditorData
    {
        public ElementAdditionData AdditionData { get; private set; }
        public ReferenceData RefData { get; private set; }
        public MeasureData MeasData { get; private set; }
        /// <summary>
        /// Snapshot of the live data, taken before editing. While it is non-null an edit session is
        /// open, and GetData will not take another snapshot. Both ValidateChanges and CancelChanges
        /// set it back to null.
        /// </summary>
        public IMenuData OriginalData { get; private set; }
        public ePath ActiveOp { get; set; } = ePath.None;
        /// <summary>
        /// Assigned only by the one-argument constructor; it stays null otherwise.
        /// </summary>
        protected object Parent = null;

        public enum eMeasMethod { Undefined=0, TouchProbe, UniversalSensor, Tool, MeasTape };

        public EditorData(Object iParent)
        {
            Parent = iParent;
            AdditionData = new ElementAdditionData(); RefData = new ReferenceData(); MeasData = new MeasureData();
        }
        public EditorData()
        {
            AdditionData = new ElementAdditionData(); RefData = new ReferenceData(); MeasData = new MeasureData();
        }
        /// <summary>
        /// Builds new data objects from the source's objects, so replacing a member of copy later
        /// does not affect this instance. OriginalData and Parent are not taken over.
        /// </summary>
        public void Set(EditorData copy)
        {
            ActiveOp = copy.ActiveOp;
            AdditionData = new ElementAdditionData(copy.AdditionData);
            RefData = new ReferenceData(copy.RefData);
            MeasData = new MeasureData(copy.MeasData);
        }
        /// <summary>
        /// Returns the live object for the path, not the snapshot, so callers edit the live data
        /// and the snapshot keeps the state before the edit.
        /// </summary>
        public IMenuData GetData(ePath actualPath)
        {
            switch(actualPath)
            {
                case ePath.AddElement:
                    // Example: the first GetData(AddElement) call copies AdditionData into
                    // OriginalData. Later calls, for this path or any other, keep that first
                    // snapshot until the session ends.
                    if (OriginalData==null) OriginalData = new ElementAdditionData(AdditionData);
                    return AdditionData;
                case ePath.Reference:
                    if (OriginalData == null) OriginalData = new ReferenceData(RefData);
                    return RefData;
                case ePath.SetFrame: //Both Set Frame and Measure point use the same data structure!!
                case ePath.Measure:
                    if (OriginalData == null) OriginalData = new MeasureData(MeasData);
                    return MeasData;
                // Root, SwapSTL, None and any other value take no snapshot and yield null.
                default:
                    return null;
            }
        }
        public void ValidateChanges(ePath path)
        {
            switch(path)
            {
                case ePath.Root:
                    break;
                case ePath.AddElement:
                case ePath.SwapSTL:
                    // After a commit the addition data is reset, so the next addition starts from
                    // an empty object with Type None.
                    AdditionData = new ElementAdditionData(); break;
                case ePath.Reference:
                    break; //RefData remains until next reference is set.
                case ePath.SetFrame: //Set geometric data....
                    // Setting FrameSet is what moves GetMeasState from Locked to Open once a
                    // reference exists.
                    MeasData.FrameSet = true;
                    break;
                case ePath.Measure:
                    MeasData.MeasFinished = true;
                    break;
            }
            // The session is closed after every path, including Root and values not listed above.
            OriginalData = null;
        }
        /// <summary>
        /// Restores only when a snapshot exists. The cast expects the snapshot to match the path,
        /// as GetData produces when it is called for the same path. For Root or unlisted paths the
        /// snapshot is simply discarded.
        /// </summary>
        public void CancelChanges(ePath path)
        {
            if (OriginalData != null)
            {
                switch (path)
                {
                    case ePath.Root:
                        break;
                    case ePath.AddElement:
                        AdditionData = (ElementAdditionData)OriginalData; break;
                    case ePath.Reference:
                        RefData = (ReferenceData)OriginalData; break;
                    case ePath.SetFrame: case ePath.Measure:
                        MeasData = (MeasureData)OriginalData; break;
                }
                OriginalData = null;
            }
        }

        /// <summary>
        /// A reference counts as completed only when RefData holds a node; see
        /// ReferenceData.Exists.
        /// </summary>
        public eSeqState GetRefState()
        {
            if (RefData.Exists) return eSeqState.Completed;
            else return eSeqState.Open;
        }
        /// <summary>
        /// Example: with a node present and FrameSet false this returns Open. With no node it
        /// returns Locked, whatever FrameSet is.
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
        /// <summary>
        /// Applies the same chaining one level further: Locked unless the frame state is Completed,
        /// then it depends on MeasFinished.
        /// </summary>
        public eSeqState GetMeasState()
        {
            if (GetMeasSetState() == eSeqState.Completed)
            {
                if (MeasData.MeasFinished) return eSeqState.Completed;
                else return eSeqState.Open;
            }
            else return eSeqState.Locked;
        }
        /// <summary>
        /// Keeps the measurement method already chosen while replacing the node and creating a
        /// fresh frame for frameID.
        /// </summary>
        public void CreateRefPt(Int32 frameID, NodeView reference)
        {
            eMeasMethod curMethod = RefData.MeasMethod;
            RefData = new ReferenceData(frameID,reference,curMethod);
        }
        /// <summary>
        /// Only TrafoHolder carries over from the old object. MeasFinished and FrameSet start false
        /// again, so the frame and measure states reopen.
        /// </summary>
        public void CreateMeasPt(Int32 frameID)
        {
            //define a teq trafo representing the overall position of the measured by origin p_hat
            MeasData = new MeasureData(frameID,MeasData);
        }
        public void ClearAdditionData() { AdditionData = new ElementAdditionData(); }
        public void ClearReferenceData() { RefData = new ReferenceData(); }
        public void ClearMeasureDate() { MeasData = new MeasureData(); }
        /// <summary>
        /// Resets all three live objects. OriginalData and ActiveOp are left unchanged.
        /// </summary>
        public void ClearData() { ClearAdditionData();  ClearReferenceData();  ClearMeasureDate(); }


        /// <summary>
        /// Wraps the enum value so that ToString gives display text. Values outside the enum give
        /// an empty string.
        /// </summary>
        public struct MeasureMethod //Helper that defines a measurement method based on an Enumeration....
        {
            public readonly eMeasMethod Method;
            public MeasureMethod(eMeasMethod iMethod) { Method = iMethod; }
            public override string ToString()
            {
                switch(Method)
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
            /// <summary>
            /// The constructor overload chooses the shape by the number of arguments: three give
            /// Box, two give Cylinder and one gives Sphere. Dimension holds the arguments in the
            /// order they are passed.
            /// </summary>
            public class PrimitiveSTL
            {
                public readonly ModelCMDHandler.ePrimTyp Shape;
                public readonly double[] Dimension;
                public PrimitiveSTL(double iX, double iY, double iZ)
                {
                    Shape = ModelCMDHandler.ePrimTyp.Box;
                    Dimension = new double[] { iX, iY, iZ };
                }
                public PrimitiveSTL(double iD, double iH)
                {
                    Shape = ModelCMDHandler.ePrimTyp.Cylinder;
                    Dimension = new double[] { iD, iH };
                }
                public PrimitiveSTL(double iD)
                {
                    Shape = ModelCMDHandler.ePrimTyp.Sphere;
                    Dimension = new double[] { iD };
                }
            }
            public eAddType Type { get; private set; } = eAddType.None;
            /// <summary>
            /// A null FName and an empty FFilter both act as "not given" markers in Update.
            /// </summary>
            public string FName { get; private set; } = null;
            public string FFilter { get; private set; } = "";
            public string FPattern { get; private set; } = "";
            public PrimitiveSTL Geometry { get; private set; } = null;
            public string DefaultName { get; private set; } = "";
            public ElementAdditionData() { }
            public ElementAdditionData(String fileName) { FName = fileName; }
            public ElementAdditionData(eAddType iType) { Type = iType; }
            public ElementAdditionData(PrimitiveSTL stlGeom) { Geometry = stlGeom; }
            /// <summary>
            /// Geometry is shared with the source rather than rebuilt. Since PrimitiveSTL's fields
            /// are readonly, sharing it does not allow its shape or array reference to change.
            /// </summary>
            public ElementAdditionData(ElementAdditionData iData)
            {
                Type = iData.Type; FName = iData.FName; FFilter = iData.FFilter; Geometry = iData.Geometry;
                FPattern = iData.FPattern; DefaultName = iData.DefaultName;
            }
            /// <summary>
            /// Merges only the fields newData actually carries. Type None, FName null, FFilter ""
            /// and Geometry null never overwrite existing values. FPattern and DefaultName are
            /// never copied directly; they are derived through SetType and SetSTL.
            /// </summary>
            public void Update(ElementAdditionData newData)
            {
                //Assume: Selection is only allowed moving away from None-Type
                //Compare non-given data with old data, and then update....
                if(newData.Type != eAddType.None) SetType(newData.Type);
                if (newData.FName != null) FName = newData.FName;
                // This step runs after SetType, so a non-empty FFilter in newData overrides the
                // filter that SetType derived from the type.
                if (newData.FFilter != "") FFilter = newData.FFilter;
                if (newData.Geometry != null) SetSTL(newData.Geometry);
            }
            /// <summary>
            /// Derives the file-dialog filter from the type. Example: SubTreeJoint gives "*.xml".
            /// Any other type except None gives "*.stl", and None clears both strings.
            /// </summary>
            private void SetType(eAddType iType)
            {
                Type = iType;
                if (Type == eAddType.None) { FFilter = ""; FPattern = ""; }
                else if (Type == eAddType.SubTreeJoint) { FFilter = "VELRETORScene(.xml)|*.xml"; FPattern = "*.xml"; }
                else { FFilter = "STL(.stl)|*.stl"; FPattern = "*.stl"; }
            }
            public void SetSTLFile(String filePath) { FName = filePath; }
            /// <summary>
            /// Example: a Box built with 10, 20, 30 yields "Prism_X10_Y20_Z30". A null geometry
            /// leaves the previous DefaultName unchanged.
            /// </summary>
            public void SetSTL(PrimitiveSTL iSTL)
            {
                Geometry = iSTL;
                if(Geometry!=null)
                {
                    switch (Geometry.Shape)
                    {
                        case ModelCMDHandler.ePrimTyp.Box:
                            DefaultName = "Prism_X" + Geometry.Dimension[0] + "_Y" + Geometry.Dimension[1] + "_Z" + Geometry.Dimension[2];
                            break;
                        case ModelCMDHandler.ePrimTyp.Cylinder:
                            DefaultName = "Cylinder_D" + Geometry.Dimension[0] + "_H" + Geometry.Dimension[1];
                            break;
                        case ModelCMDHandler.ePrimTyp.Sphere:
                            DefaultName = "Sphere_D" + Geometry.Dimension[0];
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        public class ReferenceData : IMenuData
        {
            /// <summary>
            /// GetRefState reads this, so a ReferenceData without a node keeps the whole
            /// measurement chain locked.
            /// </summary>
            public bool Exists { get { return Node != null; } }
            public bool IsTool { get { return Node != null && Node.NType == eNodeType.Tool; } }
            public NodeView Node { get; private set; } = null;
            public TempFrameData Frame { get; private set; } = null;

            public eMeasMethod MeasMethod { get; set; } = eMeasMethod.Undefined;
            public ReferenceData() { }
            public ReferenceData(Int32 tnodeID, NodeView refNode, eMeasMethod iMeasMethod)
            {
                Node = refNode;
                Frame = new TempFrameData(tnodeID);
                MeasMethod = iMeasMethod;
            }
            /// <summary>
            /// Builds a new NodeView copying only CustomID, NType and CustomName, so the snapshot
            /// does not hold the live node object.
            /// </summary>
            public ReferenceData(ReferenceData iData)
            {
                if (iData.Node != null)
                {
                    Node = new NodeView()
                    {
                        CustomID = iData.Node.CustomID,
                        NType = iData.Node.NType,
                        CustomName = iData.Node.CustomName
                    };
                }
                else Node = null;

                Frame = iData.Frame == null ? null : new TempFrameData(iData.Frame);

                MeasMethod = iData.MeasMethod;
            }
            /// <summary>
            /// Requires newRef to be non-null, because Equals is called on it. It also requires
            /// Frame to be non-null; a default-constructed ReferenceData has no Frame. When the
            /// node changes, the frame transform resets to a default matH4. The method stays as
            /// before if Undefined is passed.
            /// </summary>
            public void ChangeNode(NodeView newRef, eMeasMethod iNewMeasMethod = eMeasMethod.Undefined)
            {
                if (!(newRef.Equals(Node)))
                {
                    Node = newRef;
                    Frame.SetFrameTrafo(new GLVisualizerNET.matH4());
                    if (iNewMeasMethod != eMeasMethod.Undefined) MeasMethod = iNewMeasMethod;
                }
            }
        }

        /// <summary>
        /// Data shared by the SetFrame and Measure paths. FrameSet and MeasFinished record the
        /// progress that EditorData reads.
        /// </summary>
        public class MeasureData : IMenuData
        {
            /// <summary>
            /// True only when a frame exists and its ID is not negative.
            /// </summary>
            public bool HasFrame { get { return Frame != null && Frame.ID > -1; } }
            /// <summary>
            /// Stays -1 until SetTrafoHolder is called, and it survives CreateMeasPt.
            /// </summary>
            public Int32 TrafoHolder { get; private set; } = -1;
            public TempFrameData Frame { get; private set; } = null;
            public bool MeasFinished { get; set; } = false;
            public bool FrameSet { get; set; } = false;
            public MeasureData() { }
            public MeasureData(Int32 tnodeID, MeasureData iPrevious)
            {
                TrafoHolder = iPrevious.TrafoHolder;
                Frame = new TempFrameData(tnodeID);
            }
            public MeasureData(MeasureData iData)
            {
                Frame = iData.Frame == null ? null : new TempFrameData(iData.Frame);
                MeasFinished = iData.MeasFinished;
                FrameSet = iData.FrameSet;
                TrafoHolder = iData.TrafoHolder;
            }
            public void SetTrafoHolder(Int32 iNodeID) { TrafoHolder = iNodeID; }
        }
    }

    public class JointData
    {
        /// <summary>
        /// Each setter also raises a matching *Set flag, so a caller can tell which properties were
        /// assigned even when a value equals its default. Nothing in this struct clears a flag once
        /// it is raised.
        /// </summary>
        public struct JointProps
        {
            //defines all upper limit joints props!!!!
            //Generic axis orientation
            private double[] _axis;
            private eCorner _axisDir;
            public double[] Axis { get { return _axis; } set { _axis = value; AxisSet = true; } }
            public eCorner AxisDir { get { return _axisDir; } set { _axisDir = value; AxisSet = true; } }
            //Rotation center;
            private double[] _rotCenter;
            private eCorner[] _rotCenterCorner;
            public double[] RotCenter { get { return _rotCenter; } set { _rotCenter = value; RotCenterSet = true; } }
            public eCorner[] RotCenterCorner { get { return _rotCenterCorner; } set { _rotCenterCorner = value; RotCenterSet = true; } }
            //range limits
            private double[] _limits;
            public double[] Limits { get { return _limits; } set { _limits = value; LimitSet = true; } }
            private String _label;
            public string Label { get { return _label; } set { _label = value; LabelSet = true; } }
            private Int32 _order;
            public Int32 Order { get { return _order; } set { _order = value; OrderSet = true; } }
            private double _offset;
            public double Offset { get { return _offset; } set { _offset = value; OffsetSet = true; } } 
            public bool AxisSet { get; private set; }
            public bool RotCenterSet { get; private set; }
            public bool LimitSet { get; private set; }
            public bool LabelSet { get; private set; }
            public bool OrderSet { get; private set; }
            public bool OffsetSet { get; private set; }
            /// <summary>
            /// Allocates the three-slot array on first use, which through the setter raises
            /// RotCenterSet. The corner is stored in the slot of its axis: X in 0, Y in 1, Z in 2.
            /// A corner matching no axis is ignored.
            /// </summary>
            public void SetRCCorner(eCorner iSelected)
            {
                if (RotCenterCorner == null) RotCenterCorner = new eCorner[3];
                if (Corner.IsX(iSelected)) RotCenterCorner[0] = iSelected;
                else if (Corner.IsY(iSelected)) RotCenterCorner[1] = iSelected;
                else if (Corner.IsZ(iSelected)) RotCenterCorner[2] = iSelected;
            }
        }
        public bool HasRotCenterFrame { get { return RCenter != null; } }
        /// <summary>
        /// Axis vector, kept in step with AxisDir by SetAxis and SetOri.
        /// </summary>
        private double[] Orientation = new double[3];
        public eCorner AxisDir { get; private set; } = eCorner.None;
        private double[] LocalRCenter = new double[3];
        public TempFrameData RCenter { get; private set; } = null;
        public Int32 RCenterNodeID { get; private set; } = -1;

        /// <summary>
        /// Tolerance that SetOri uses to treat a vector component as zero.
        /// </summary>
        private readonly double eps = 0.00001;
        /// <summary>
        /// The default axis is +Z, with Orientation {0, 0, 1}.
        /// </summary>
        public JointData() { SetAxis(eCorner.ZP); /*Default value....*/ }

        /// <summary>
        /// The arrays and RCenter are assigned by reference, so both instances share them until one
        /// side replaces them.
        /// </summary>
        public void Set(JointData iJt)
        {
            Orientation = iJt.Orientation; LocalRCenter = iJt.LocalRCenter;
            AxisDir = iJt.AxisDir;
            RCenter = iJt.RCenter;
            RCenterNodeID = iJt.RCenterNodeID;
        }
        /// <summary>
        /// Places the new frame at LocalRCenter as a pure translation and then passes the bounding
        /// box to UpdateSelectedPt. A later SetLocalCenter does not move a frame that already
        /// exists.
        /// </summary>
        public void CreateRCenter(Int32 iTempFrameID, double[,] iBBox)
        {
            RCenter = new TempFrameData(iTempFrameID);
            RCenter.SetFrameTrafo(new GLVisualizerNET.matH4(LocalRCenter[0], LocalRCenter[1], LocalRCenter[2]));
            RCenter.UpdateSelectedPt(iBBox);
        }
        /// <summary>
        /// Returns a clone, so callers cannot change the stored vector through the result.
        /// </summary>
        public double[] GetOri() { return (double[]) Orientation.Clone(); }
        /// <summary>
        /// Stores the caller's array itself. AxisDir is named only for a vector along one axis.
        /// Example: {0, 0, -2} gives ZM, {1, 1, 0} gives None, and {0, 0, 0} enters the first
        /// branch but stays None.
        /// </summary>
        public void SetOri(double[] iVal)
        {
            if (iVal == null || iVal.Length != 3) return;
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
        public double[] GetLocalCenter() { return (Double[])LocalRCenter.Clone(); }
        /// <summary>
        /// Input that is null or not of length three is ignored silently. Otherwise the caller's
        /// array is kept by reference.
        /// </summary>
        public void SetLocalCenter(double[] iCenter)             
        {
            if (iCenter == null || iCenter.Length != 3) return;
            LocalRCenter = iCenter;
        }

        /// <summary>
        /// Corners not listed below change AxisDir but leave Orientation at its previous value.
        /// </summary>
        public void SetAxis(eCorner iAxisDir)
        {
            AxisDir = iAxisDir;
            switch(AxisDir)
            {
                case eCorner.XM:
                    Orientation = new double[3] { -1, 0, 0 };
                    break;
                case eCorner.XP:
                    Orientation = new double[3] { 1, 0, 0 };
                    break;
                case eCorner.YM:
                    Orientation = new double[3] { 0, -1, 0 };
                    break;
                case eCorner.YP:
                    Orientation = new double[3] { 0, 1, 0 };
                    break;
                case eCorner.ZM:
                    Orientation = new double[3] { 0, 0, -1 };
                    break;
                case eCorner.ZP:
                    Orientation = new double[3] { 0, 0, 1 };
                    break;
            } //case all others: not a predefined axis!
        }
        /// <summary>
        /// Only records the node ID. Nothing in this class reads it back.
        /// </summary>
        public void SetRCenterBody(Int32 iNodeID) { RCenterNodeID = iNodeID; }
    }
}
