/*
 * Wraps each model tree edit in an undoable form. Each public delegate property points to a
 * private method. That method reads the current state through the NeutralMethods delegates and
 * builds a do command plus its inverse. It then either hands both to the parent UndoCmdInterface
 * to run and record, or runs the command itself through CallEditorCMD and records the pair
 * afterwards. CMDInvoke supplies CallEditorCMD, which submits one command through delegates taken
 * from EditorCMD via the EditorFunc conversion, polls until the editor reports it finished, and
 * sets MSG and LastCMDSucceeded. The constructor wires the delegates, but Init must run before any
 * command, because it supplies the scene handler, the loader, the model data and the undo parent.
 */
using System;
using System.Linq;

using GLVisualizerNET;

using GarviNia.ModelTree.DataHandling;
using GarviNia.ModelTree.TreeViewModel;
using GarviNia.ModelHandling;
using GarviNia.ModelTree.DataHandling.EditorData;
using GarviNia.ModelTree.DataHandling.JointData;

namespace GarviNia.ModelTree.Command
{
    /// <summary>
    /// Class collecting all editor commands.
    /// Undo/Redo will be registered.
    /// CMDs are registered in one thread and handled in another thread.
    /// </summary>
    public class CMDCollection : CMDInvoke
    {
        /// <summary>
        /// Scene handler taken from the model data in Init and null before it; used for parent
        /// lookups, node transforms and tool node IDs.
        /// </summary>
        private SceneHandler vHandler;
        /// <summary>
        /// Loader taken from the model data in Init; GetSTL uses it to reach the rigid body that
        /// owns an STL geometry.
        /// </summary>
        private SceneLoaderNET vLoader;
        /// <summary>
        /// Passed to every PseudoTree snapshot built for undo or redo.
        /// </summary>
        private AsyncCMD _aCMD;

        /// <summary>
        /// Query delegates for the tree: selected node, node by ID, frames, corners, joint data and
        /// the global collision offset.
        /// </summary>
        private NeutralMethods fMethods = null;
        private ModellingData fModelData = null;
        private EditorHandlers fHnd = null;
        /// <summary>
        /// Receives every do/undo pair; it stays null unless Init gets a parent implementing
        /// UndoCmdInterface, and while null nothing is executed through RegisterAndExecute or
        /// recorded through Register.
        /// </summary>
        private UndoCmdInterface fParent = null;

        /// <summary>
        /// The Undo/Redo functions of EditorCMD should not be accessed directly outside 
        /// of the CommandCollection to ensure consistency. 
        /// </summary>
        public UndoDemandingMethods UndoMethods { get; private set; }

        /// <summary>
        /// Each delegate is assigned once in the constructor, so callers can invoke the private
        /// methods while the setters stay private.
        /// </summary>
        public tAddElement pAddElement { get; private set; } = null;
        public tAddSTLFile pAddSTLFile { get; private set; } = null;
        public tAddMeasurePoint pAddMeasurePoint { get; private set; } = null;
        public tAddComplexElement pAddComplexElement { get; private set; } = null;
        /// <summary>
        /// The insert methods take the same arguments as the add methods, so pInsertElement reuses
        /// tAddElement and pInsertComplexElement reuses tAddComplexElement.
        /// </summary>
        public tAddElement pInsertElement { get; private set; } = null;
        public tAddComplexElement pInsertComplexElement { get; private set; } = null;
        public tDeleteElement pDeleteElement { get; private set; } = null;
        public tDeleteFrame pDeleteFrame { get; private set; } = null;
        public tReplaceSTL pReplaceSTL { get; private set; } = null;
        public tMoveElement pMoveElement { get; private set; } = null;
        public tMoveBody pMoveBody { get; private set; } = null;
        public tMoveBodyMeasured pMoveBodyMeasured { get; private set; } = null;
        public tMoveFrame pMoveFrame { get; private set; } = null;
        public tSelectReference pSelectReference { get; private set; } = null;
        public tSelectToolRef pSelectToolRef { get; private set; } = null;
        public tDeleteReference pDeleteReference { get; private set; } = null;
        public tSelectSubtreeMeasPoint pSelectSubtreeMeasPoint { get; private set; } = null;
        public tDeleteSubtreeMeasPoint pDeleteSubtreeMeasPoint { get; private set; } = null;
        public tSetAxisJoint pSetAxisJoint { get; private set; } = null;
        public tUpdateCollOffset pUpdateCollOffset { get; private set; } = null;
        public tColorSTL pColorSTL { get; private set; } = null;
        public tSetMeasMethod pSetMeasMethod { get; private set; } = null;
        public tSetNodeName pSetNodeName { get; private set; } = null;

        /// <summary>
        /// The explicit cast turns the EditorCMD into an EditorFunc, so the base class receives
        /// only the four editor delegates.
        /// </summary>
        public CMDCollection(AsyncCMD iAsyncCMD, EditorCMD iEditCMD, NeutralMethods iMethods) : base((EditorFunc)iEditCMD)
        {
            _aCMD = iAsyncCMD;
            fMethods = iMethods;
            pAddElement = AddElement;
            pAddSTLFile = AddSTLFile;
            pAddMeasurePoint = AddMeasurePoint;
            pAddComplexElement = AddComplexElement;
            pInsertElement = InsertElement;
            pInsertComplexElement = InsertComplexElement;
            pDeleteElement = DeleteElement;
            pDeleteFrame = DeleteFrame;
            pReplaceSTL = ReplaceSTL;
            pMoveElement = MoveElement;
            pMoveBody = MoveBody;
            pMoveBodyMeasured = MoveBodyMeasured;
            pMoveFrame = MoveFrame;
            pSelectReference = SelectReference;
            pSelectToolRef = SelectToolRef;
            pDeleteReference = DeleteReference;
            pSetMeasMethod = SetMeasMethod;
            pSelectSubtreeMeasPoint = SelectSubtreeMeasPoint;
            pDeleteSubtreeMeasPoint = DeleteSubtreeMeasPoint;
            pSetAxisJoint = SetAxisJoint;
            pUpdateCollOffset = UpdateCollisionOffset;
            pColorSTL = ColorSTL;
            pSetNodeName = SetNodeName;
            // UndoMethods is this same instance, seen through the UndoDemandingMethods type.
            UndoMethods = (UndoDemandingMethods)this;
        }

        /// <summary>
        /// Initialises Command collection as all script are closed.
        /// </summary>
        public void Init(ModellingData iModelData, EditorHandlers iHndl, object iParent)
        {
            // Scene handler and loader are read from the model data here, so GetSTL, MoveElement,
            // MoveBody and MoveBodyMeasured need Init to have run first.
            vHandler = iModelData.ScHandler;
            vLoader = iModelData.ScLoader;
            fModelData = iModelData;
            fHnd = iHndl;
            // A parent of any other type leaves fParent as it was, so on a first call undo
            // registration stays disabled.
            if (iParent is UndoCmdInterface) fParent = iParent as UndoCmdInterface;
        }

        /// <summary>
        /// Interface for Undo/redo-commands to avoid trans-context functions to be accessed.
        /// </summary>
        private T RegisterAndExecute<T, U>(EditorCMDBase<T> iDoCMD, EditorCMDBase<U> iUndoCMD)
        {
            // The parent both executes iDoCMD and records the pair; without a parent nothing runs
            // and the caller gets default(T), e.g. false for bool commands or 0 for int commands.
            if (fParent != null) return fParent.RegisterAndExecute(iDoCMD, iUndoCMD);
            return default(T);
        }

        /// <summary>
        /// Interface for Undo/redo-commands to avoid trans-context functions to be accessed.
        /// </summary>
        private bool Register<T, U>(EditorCMDBase<T> iRedoCMD, EditorCMDBase<U> iUndoCMD)
        {
            // Only records a pair for a command that has already been executed; returns false
            // without a parent.
            if (fParent != null) return fParent.Register(iRedoCMD, iUndoCMD);
            return false;
        }

        private void SendErrorMSG(string iMSG)
        {
            // The alarm is raised only when model data and its feedback object exist; otherwise
            // the message is dropped.
            if (fModelData != null && fModelData.ModelFeedback != null) fModelData.ModelFeedback.SetAlarm(iMSG);
        }

        /// <summary>
        /// Adds a node and returns its ID, or a negative or default value on failure. A parent ID
        /// of -1 means the selected node. Only IDs of 0 and above count as success. The pair is
        /// registered with a snapshot restore as redo and a delete of the new ID as undo. When the
        /// editor ran but returned a negative ID, the command's own MSG is reported; otherwise
        /// CallEditorCMD's MSG is.
        /// </summary>
        public delegate int tAddElement(eAddType iType, int iParentID = -1, bool iReloadTree = true);
        private int AddElement(eAddType iType, int iParentID = -1, bool iReloadTree = true)
        {
            if (iParentID == -1) iParentID = fMethods.pGetVirtualSelected().CustomID;
            var vFunc = new CMDAddElement(iType, iParentID, iReloadTree);
            int vResult = CallEditorCMD(vFunc);
            if (LastCMDSucceeded && vResult > -1)
            {
                var vNode = fMethods.pGetNodeByID(vResult);
                // The snapshot is taken right after creation, so a redo rebuilds exactly the
                // subtree that was just added.
                var vUndoCMD = GetUndoDeleteCMD(vNode, false, vFunc.Name);
                Register(vUndoCMD, new CMDDeleteElement(vResult));
            }
            else SendErrorMSG(LastCMDSucceeded ? vFunc.MSG : MSG);
            return vResult;
        }

        /// <summary>
        /// Same pattern as AddElement for a file path, always attached below the selected node.
        /// </summary>
        public delegate int tAddSTLFile(string iFilePath);
        private int AddSTLFile(string iFilePath)
        {
            int vParentID = fMethods.pGetVirtualSelected().CustomID;
            var vAddStlCMD = new CMDAddSTLFile(iFilePath, vParentID);
            int vResult = CallEditorCMD(vAddStlCMD);
            if (LastCMDSucceeded && vResult > -1)
            {
                var vNode = fMethods.pGetNodeByID(vResult);
                var vUndoCMD = GetUndoDeleteCMD(vNode, false, vAddStlCMD.Name);
                Register(vUndoCMD, new CMDDeleteElement(vResult));
            }
            else SendErrorMSG(LastCMDSucceeded ? vAddStlCMD.MSG : MSG);
            return vResult;
        }

        public delegate int tAddMeasurePoint();
        /// <summary>
        /// The command actually executed is the add; redo restores the frame on the captured parent
        /// and undo deletes it. The parent node is read before execution so both commands refer to
        /// the node that was selected when the point was added. False selects the measuring frame,
        /// not the reference frame, as iIsReference does in DeleteFrame.
        /// </summary>
        private int AddMeasurePoint()
        {
            var vParentNode = fMethods.pGetVirtualSelected();
            var vUndoCMD = new CMDAddMeasurePoint();
            var vResult = CallEditorCMD(vUndoCMD);
            if (LastCMDSucceeded && vResult > -1)
            {
                var vRedoCMD = new CMDUndoDeleteFrame(false, vParentNode, vUndoCMD.Name);
                Register(vRedoCMD, new CMDDeleteFrame(false, vParentNode));
            }
            else SendErrorMSG(LastCMDSucceeded ? vUndoCMD.MSG : MSG);
            return vResult;
        }

        public delegate int tAddComplexElement(ElementAdditionData iData = null);
        /// <summary>
        /// Same pattern as AddElement, below the selected node; iData is forwarded even when null.
        /// </summary>
        private int AddComplexElement(ElementAdditionData iData = null)
        {
            int vParentID = fMethods.pGetVirtualSelected().CustomID;
            var vAddElementCMD = new CMDAddComplexElement(iData, vParentID);
            int vResult = CallEditorCMD(vAddElementCMD);
            if (LastCMDSucceeded && vResult > -1)
            {
                var vNode = fMethods.pGetNodeByID(vResult);
                var vUndoCMD = GetUndoDeleteCMD(vNode, false, vAddElementCMD.Name);
                Register(vUndoCMD, new CMDDeleteElement(vResult));
            }
            else SendErrorMSG(LastCMDSucceeded ? vAddElementCMD.MSG : MSG);
            return vResult;
        }

        /// <summary>
        /// Unlike the add methods, undo is CMDUndoInsertElement on the new ID and the insert
        /// target. Redo replays the insert from a snapshot of the inserted node, so both commands
        /// need the target ID as well as the new ID.
        /// </summary>
        private int InsertElement(eAddType iType, int iInsertToID = -1, bool iReloadTree = true)
        {
            if (iInsertToID == -1) iInsertToID = fMethods.pGetVirtualSelected().CustomID;
            var vFunc = new CMDInsertElement(iType, iInsertToID, iReloadTree);
            int vResult = CallEditorCMD(vFunc);
            if (LastCMDSucceeded && vResult > -1)
            {
                var vInsertNode = fMethods.pGetNodeByID(vResult);
                // This snapshot is built with true as second argument, while GetUndoDeleteCMD
                // builds its snapshots with false.
                var vInsertTree = new PseudoTree(_aCMD, true);
                vInsertTree.Init(fModelData, fMethods);
                vInsertTree.Store(vInsertNode);

                var vRedoCMD = new CMDRedoInsertElement(vInsertTree, iInsertToID, vFunc.Name);
                var vUndoCMD = new CMDUndoInsertElement(vResult, iInsertToID);
                Register(vRedoCMD, vUndoCMD);
            }
            else SendErrorMSG(LastCMDSucceeded ? vFunc.MSG : MSG);
            return vResult;
        }

        /// <summary>
        /// Same as InsertElement, but inserting complex element data at the selected node instead
        /// of an explicit target.
        /// </summary>
        private int InsertComplexElement(ElementAdditionData iData = null)
        {
            int vParentID = fMethods.pGetVirtualSelected().CustomID;
            var vAddElementCMD = new CMDInsertComplexElement(iData, vParentID);
            int vResult = CallEditorCMD(vAddElementCMD);
            if (LastCMDSucceeded && vResult > -1)
            {
                var vInsertNode = fMethods.pGetNodeByID(vResult);
                var vInsertTree = new PseudoTree(_aCMD, true);
                vInsertTree.Init(fModelData, fMethods);
                vInsertTree.Store(vInsertNode);

                var vRedoCMD = new CMDRedoInsertElement(vInsertTree, vParentID, vAddElementCMD.Name);
                var vUndoCMD = new CMDUndoInsertElement(vResult, vParentID);
                Register(vRedoCMD, vUndoCMD);
            }
            else SendErrorMSG(LastCMDSucceeded ? vAddElementCMD.MSG : MSG);
            return vResult;
        }

        public delegate bool tDeleteElement();
        /// <summary>
        /// The snapshot must be taken before the delete runs, because afterwards the node is gone.
        /// True keeps measurement data in the stored visual tree. Returns false when nothing is
        /// selected.
        /// </summary>
        private bool DeleteElement()
        {
            var vDeletedNode = fMethods.pGetVirtualSelected();
            if (vDeletedNode != null)
            {
                var vUndoCMD = GetUndoDeleteCMD(vDeletedNode, true);
                return RegisterAndExecute(new CMDDeleteElement(vDeletedNode.CustomID), vUndoCMD);
            }
            return false;
        }

        public delegate bool tDeleteFrame(bool iIsReference);
        /// <summary>
        /// Undo restores the frame on the same node; its command name is left empty.
        /// </summary>
        private bool DeleteFrame(bool iIsReference)
        {
            var vNode = fMethods.pGetVirtualSelected();
            return RegisterAndExecute(new CMDDeleteFrame(iIsReference, vNode), new CMDUndoDeleteFrame(iIsReference, vNode, ""));
        }

        public delegate bool tReplaceSTL();
        /// <summary>
        /// The new file is expected to be in the node's AdditionData already, while the old path is
        /// read from the geometry currently loaded. Only a differing FName executes a replace; an
        /// equal name returns true and records nothing. Example: AdditionData names b.stl and the
        /// loaded geometry path is a.stl, so the names differ and undo replaces with data built
        /// from a.stl.
        /// </summary>
        private bool ReplaceSTL()
        {
            var vNode = fMethods.pGetVirtualSelected();
            var vOldPath = "";

            var vSTL = GetSTL(vNode.CustomID);
            if (vSTL != null) vOldPath = vSTL.STL_Path;
            var vOldElemAddData = new ElementAdditionData(vOldPath);

            if (vNode.ED.AdditionData.FName != vOldElemAddData.FName)
                return RegisterAndExecute(new CMDReplaceSTL(vNode, vNode.ED.AdditionData), new CMDReplaceSTL(vNode, vOldElemAddData));
            return true;
        }

        public delegate int tMoveElement(int iMovedID, int iTargetID);
        /// <summary>
        /// Returns 0 without recording when the target already is the parent; otherwise it moves
        /// the node and records an undo that moves it back under the old parent.
        /// </summary>
        private int MoveElement(int iMovedID, int iTargetID)
        {
            var vOldParent = vHandler.GetParentLinkNode(iMovedID);
            if (vOldParent != iTargetID)
                return RegisterAndExecute(new CMDMoveElement(iMovedID, iTargetID), new CMDMoveElement(iMovedID, vOldParent));
            return 0;
        }

        public delegate void tMoveBody(TransformCalc iTc);
        /// <summary>
        /// The current pose is read as a roll-pitch-yaw transform of the selected node. Only a
        /// differing pose is executed and recorded, with both commands moving to absolute poses.
        /// </summary>
        private void MoveBody(TransformCalc iTrafo)
        {
            var vOldPos = TransformCalc.MatrToRpy(vHandler.GetNodeTransformation(fMethods.pGetVirtualSelected().CustomID));
            var vVirtualNode = fMethods.pGetVirtualSelected();

            if (iTrafo != vOldPos)
                RegisterAndExecute(new CMDMoveBody(iTrafo, vVirtualNode.CustomID, ""), new CMDMoveBody(vOldPos, vVirtualNode.CustomID, ""));
        }

        public delegate void tMoveBodyMeasured(ChangedValue iChangedVal);
        /// <summary>
        /// The resulting pose is known only after the measured move, so the command runs directly
        /// through CallEditorCMD and is not handed to the parent. The pair registered afterwards is
        /// two absolute CMDMoveBody commands, so undo and redo replay fixed poses instead of
        /// repeating the measurement.
        /// </summary>
        private void MoveBodyMeasured(ChangedValue iTrafo)
        {
            var vNode = fMethods.pGetVirtualSelected();

            var vID = -1;
            // A subtree joint or STL geometry is moved itself, a rigid body through its parent
            // node; any other node type keeps -1.
            if (vNode.NType == eNodeType.SubTreeJoint || vNode.NType == eNodeType.STLGeometry) vID = vNode.CustomID;
            else if (vNode.IsRigidBody()) vID = vHandler.GetParentNodeID(vNode.CustomID);
            var vOldPos = TransformCalc.MatrToRpy(vHandler.GetNodeTransformation(vID));
            // For STL geometry the pose comes from the geometry's own matrix, not the node
            // transform; the same holds for the new pose below.
            if (vNode.NType == eNodeType.STLGeometry)
                vOldPos = TransformCalc.MatrToRpy(GetSTL(vID).STL_Mx);

            var vCmd = new CMDMoveBodyMeasured(iTrafo, vNode);
            CallEditorCMD(vCmd);
            var vNewPos = TransformCalc.MatrToRpy(vHandler.GetNodeTransformation(vID));
            if (vNode.NType == eNodeType.STLGeometry)
                vNewPos = TransformCalc.MatrToRpy(GetSTL(vID).STL_Mx);

            // An unchanged pose records nothing; the result of CallEditorCMD is not checked here.
            if (vOldPos != vNewPos)
            {                
                Register(new CMDMoveBody(vNewPos, vID, vCmd.Name), new CMDMoveBody(vOldPos, vID, ""));
            }
        }

        public delegate void tMoveFrame(bool iIsReference, eCorner iChangedPt = eCorner.None, ChangedValue iChangedVal = null);
        /// <summary>
        /// Builds the inverse values for one axis and registers the move only when they differ from
        /// the requested ones.
        /// </summary>
        private void MoveFrame(bool iIsReference, eCorner iChangedPt = eCorner.None, ChangedValue iChangedVal = null)
        {
            // Invariance calculation
            var vCorner = eCorner.None;
            ChangedValue vChanged = null;
            if (iChangedPt != eCorner.None)
            {
                // Corners are indexed 0 for X, 1 for Y and 2 for Z. Example: a changed reference X
                // corner sets vCorner to pGetRefCorner()[0]. With eCorner.None requested, vCorner
                // stays None.
                var vCorners = iIsReference ? fMethods.pGetRefCorner() : fMethods.pGetMeasCorner();
                if (Corner.IsX(iChangedPt)) vCorner = vCorners[0];
                else if (Corner.IsY(iChangedPt)) vCorner = vCorners[1];
                else if (Corner.IsZ(iChangedPt)) vCorner = vCorners[2];
            }
            if (iChangedVal != null)
            {
                // The undo value keeps the changed axis but carries the current frame as
                // roll-pitch-yaw, so undo returns the frame to where it is now.
                var vMx = iIsReference ? fMethods.pGetRefMatrix() : fMethods.pGetMeasFrame();
                vChanged = new ChangedValue(iChangedVal.Axis, TransformCalc.MatrToRpy(vMx));
            }
            
            if (vCorner != iChangedPt || vChanged != iChangedVal)
            {
                var vMovedNode = fMethods.pGetVirtualSelected();
                RegisterAndExecute(new CMDMoveFrame(iIsReference, iChangedPt, iChangedVal, vMovedNode),
                                   new CMDMoveFrame(iIsReference, vCorner, vChanged, vMovedNode));
            }
        }

        public delegate int tSelectReference(NodeView iNewReference);
        /// <summary>
        /// Returns the existing frame ID without recording when the same reference, matched by
        /// CustomID, is already selected. Otherwise the undo reselects the old reference, which is
        /// null when none existed before.
        /// </summary>
        private int SelectReference(NodeView iNewReference)
        {
            var vMovedNode = fMethods.pGetVirtualSelected();

            NodeView vOldReference = null;
            if (vMovedNode.ED.RefData.Exists) vOldReference = vMovedNode.ED.RefData.Node;
            if (vOldReference != null && iNewReference != null && vOldReference.CustomID == iNewReference.CustomID)
                return vMovedNode.ED.RefData.Frame.ID;
            return RegisterAndExecute(new CMDSelectReference(iNewReference, vMovedNode), 
                                      new CMDSelectReference(vOldReference, vMovedNode));
        }

        public delegate int tSelectToolRef();
        /// <summary>
        /// Works only when exactly one tool node exists; any other count returns -1 without doing
        /// anything.
        /// </summary>
        private int SelectToolRef()
        {
            if (vHandler.ToolNodeID.Length == 1)
            {
                NodeView vToolNode = fMethods.pGetNodeByID(vHandler.ToolNodeID[0]);
                return SelectReference(vToolNode);
            }
            return -1;
        }

        public delegate void tDeleteReference(NodeView iParentNode);
        /// <summary>
        /// Undo is a select of the previous reference, null if there was none; iParentNode itself
        /// must not be null because its editor data is read.
        /// </summary>
        private void DeleteReference(NodeView iParentNode)
        {
            NodeView vOldReference = null;
            if (iParentNode.ED.RefData.Exists) vOldReference = iParentNode.ED.RefData.Node;            
            RegisterAndExecute(new CMDDeleteReference(iParentNode), new CMDSelectReference(vOldReference, iParentNode));
        }

        public delegate int tSelectSubtreeMeasPoint(NodeView iMeasNode);
        /// <summary>
        /// The old measuring node comes from SD, but the frame ID returned for an unchanged
        /// selection comes from ED.MeasData. The same-node check and the null handling match
        /// SelectReference.
        /// </summary>
        private int SelectSubtreeMeasPoint(NodeView iNewMeasNode)
        {
            var vMovedNode = fMethods.pGetVirtualSelected();
            var vOldMeasNode = vMovedNode.SD.MeasNode;
            if (vOldMeasNode != null && iNewMeasNode != null && vOldMeasNode.CustomID == iNewMeasNode.CustomID)
                return vMovedNode.ED.MeasData.Frame.ID;
            return RegisterAndExecute(new CMDSelectSubtreeMeasPoint(iNewMeasNode, vMovedNode),
                                      new CMDSelectSubtreeMeasPoint(vOldMeasNode, vMovedNode));
        }

        public delegate void tDeleteSubtreeMeasPoint(NodeView iParentNode);
        private void DeleteSubtreeMeasPoint(NodeView iParentNode)
        {
            // Read before deletion so the undo can select this node again.
            var vOldMeasNode = iParentNode.SD.MeasNode;

            RegisterAndExecute(new CMDDeleteSubtreeMeasPoint(iParentNode), new CMDSelectSubtreeMeasPoint(vOldMeasNode, iParentNode));
        }

        public delegate void tSetAxisJoint(JointData.JointProps iProps, int iID = -1);
        /// <summary>
        /// Partial update of a joint, on the selected node when iID is -1, else on the node with
        /// that ID. Only fields that iProps marks as set are copied from the current joint data
        /// into vUndoProps. These are flags, non-null arrays, or an AxisDir other than None. Undo
        /// therefore restores just those fields, and vChange collects whether any of them differs.
        /// </summary>
        private void SetAxisJoint(JointData.JointProps iProps, int iID = -1)
        {
            NodeView vMovedNode;
            if (iID == -1) vMovedNode = fMethods.pGetVirtualSelected();
            else vMovedNode = fMethods.pGetNodeByID(iID);

            var vOldProps = fMethods.pGetJointData(vMovedNode);
            var vUndoProps = new JointData.JointProps();
            bool vChange = false;
            if (iProps.LimitSet)
            {
                vUndoProps.Limits = vOldProps.Limits;
                // Arrays are compared element by element with SequenceEqual, not by reference.
                vChange |= !vUndoProps.Limits.SequenceEqual(iProps.Limits);
            }
            if (iProps.Axis != null)
            {
                vUndoProps.Axis = vOldProps.Axis;
                vChange |= !vUndoProps.Axis.SequenceEqual(iProps.Axis);
            }
            if (iProps.AxisDir != JointData.eAxisDir.None)
            {
                // When the joint had no axis direction before, the undo restores the old Axis
                // vector instead, and the change always counts. Example: old None, new direction
                // set gives undo props carrying the old Axis.
                if (vOldProps.AxisDir != JointData.eAxisDir.None)
                {
                    vUndoProps.AxisDir = vOldProps.AxisDir;
                    vChange |= vUndoProps.AxisDir != iProps.AxisDir;
                }
                else
                {
                    vUndoProps.Axis = vOldProps.Axis;
                    vChange = true;
                }
            }
            if (iProps.RotCenter != null)
            {
                vUndoProps.RotCenter = vOldProps.RotCenter;
                vChange |= !vUndoProps.RotCenter.SequenceEqual(iProps.RotCenter);
            }
            if (iProps.RotCenterCorner != null)
            {
                // Undo for a corner-based rotation center restores both the old corner and the old
                // center value.
                vUndoProps.RotCenterCorner = vOldProps.RotCenterCorner;
                vUndoProps.RotCenter = vOldProps.RotCenter;
                vChange |= !vUndoProps.RotCenterCorner.SequenceEqual(iProps.RotCenterCorner);
            }
            if (iProps.LabelSet)
            {
                vUndoProps.Label = vOldProps.Label;
                vChange |= vUndoProps.Label != iProps.Label;
            }
            if (iProps.OrderSet)
            {
                vUndoProps.Order = vOldProps.Order;
                vChange |= vUndoProps.Order != iProps.Order;
            }
            if (iProps.OffsetSet)
            {
                vUndoProps.Offset = vOldProps.Offset;
                vChange |= vUndoProps.Offset != iProps.Offset;
            }
            // When no set field differs, nothing is executed or recorded.
            if (vChange) RegisterAndExecute(new CMDSetAxisJoint(iProps, vMovedNode), new CMDSetAxisJoint(vUndoProps, vMovedNode));
        }

        public delegate void tUpdateCollOffset(double iOffset);
        private void UpdateCollisionOffset(double iOffset)
        {
            // Compared with exact double equality; any difference, however small, executes and
            // records a command.
            var vOldOffset = fMethods.pGetGlobalCollOffset();
            if (vOldOffset != iOffset)
                RegisterAndExecute(new CMDUpdateCollisionOffset(iOffset), new CMDUpdateCollisionOffset(vOldOffset));
        }

        public delegate void tColorSTL(System.Drawing.Color iColor);
        private void ColorSTL(System.Drawing.Color iNewColor)
        {
            var vVirtualNode = fMethods.pGetVirtualSelected();
            int vSTLID = vVirtualNode.CustomID;            

            // The old color defaults to the new one, so when no geometry is found the comparison
            // is equal and nothing happens.
            var vOldColor = iNewColor;
            var vSTL = GetSTL(vSTLID);
            if (vSTL != null) vOldColor = vSTL.STL_Color;
            if(vOldColor != iNewColor)
                RegisterAndExecute(new CMDColorSTL(iNewColor, vSTLID), new CMDColorSTL(vOldColor, vSTLID));
        }

        public delegate void tSetMeasMethod(eMeasMethod iNewMethod);
        private void SetMeasMethod(eMeasMethod iNewMethod)
        {
            // No selection or an unchanged method executes nothing; the method is read from the
            // node's reference data.
            var vNode = fMethods.pGetVirtualSelected();
            if (vNode != null)
            {
                var vOldMethod = vNode.ED.RefData.MeasMethod;
                if(iNewMethod != vOldMethod)
                    RegisterAndExecute(new CMDSetMeasureMethod(vNode.CustomID, iNewMethod), new CMDSetMeasureMethod(vNode.CustomID, vOldMethod));
            }
        }

        public delegate bool tSetNodeName(int iNodeID, string iName);
        /// <summary>
        /// Returns false for an unknown ID or an unchanged name; otherwise it returns the executed
        /// command's result.
        /// </summary>
        private bool SetNodeName(int iNodeID, string iName)
        {
            bool vResult = false;
            var vNode = fMethods.pGetNodeByID(iNodeID);
            if (vNode != null)
            {
                var vOldName = vNode.CustomName;
                if (vOldName != iName)
                    vResult = RegisterAndExecute(new CMDSetNodeName(iNodeID, iName), new CMDSetNodeName(iNodeID, vOldName));
            }
            return vResult;
        }

        #region Helper Functions
        /// <summary>
        /// Finds the rigid body of the STL node's parent link, then the first geometry whose shape
        /// ID equals the node ID. Returns null when there is no body or no match.
        /// </summary>
        private STL_GEOM_NET_2 GetSTL(int iSTLID)
        {
            var vParentID = vHandler.GetParentLinkNode(iSTLID);
            var vBody = vLoader.GetRigidBody(vParentID);
            if (vBody != null)
            {
                var vGeometryList = vBody.RB_STLGeoms.Where(geom => geom.STL_Shape_ID == iSTLID).ToArray();
                if (vGeometryList.Length > 0) return vGeometryList[0];
            }
            return null;
        }

        /// <summary>
        /// Create a deletion CMD that contains the tree structure removed to allow for restoration,
        /// The tree is created based on the transferred node. 
        /// </summary>
        private CMDUndoDeleteElement GetUndoDeleteCMD(NodeView iDeleted, bool iSaveMeasData, string iCMDName = "")
        {
            // The tree snapshot plus the current visual tree view let the undo rebuild the removed
            // nodes and their display.
            var vTree = new PseudoTree(_aCMD, false);
            vTree.Init(fModelData, fMethods);
            vTree.Store(iDeleted);
            // True comes only from DeleteElement; the add paths pass false.
            var vView = fMethods.pGetVisualTree(iSaveMeasData);
            var vUndoCMD = new CMDUndoDeleteElement(vTree, vView, iCMDName);
            return vUndoCMD;
        }
        #endregion
    }

    /// <summary>
    /// Class creating editor CMD invocation, to be used within CMDCollection class
    /// </summary>
    public class CMDInvoke
    {
        /// <summary>
        /// Delegates copied from EditorFunc. If the add, finished or result delegate is null, every
        /// CallEditorCMD fails with the initialization message; the message delegate is not part of
        /// that check.
        /// </summary>
        private EditorCMD.tAddEditorCMD pAddEditorCMD = null;
        private EditorCMD.tGetEditorCMDMessage pGetEditorCMDMessage = null;
        private EditorCMD.tGetEditorCMDResult pGetEditorCMDResult = null;
        private EditorCMD.tIsEditorCMDFinished pIsEditorCMDFinished = null;
        /// <summary>
        /// Reset and set by every CallEditorCMD, so it describes only the most recent command.
        /// </summary>
        public string MSG { get; private set; } = "";
        /// <summary>
        /// True only when the editor returned a non-null result.
        /// </summary>
        protected bool LastCMDSucceeded { get; private set; } = false;

        /// <summary>
        /// Constructor. Defines functions that should be called from within the object.
        /// </summary>
        public CMDInvoke(EditorFunc iFunc)
        {
            pAddEditorCMD = iFunc.pAddEditorCMD;
            pGetEditorCMDMessage = iFunc.pGetEditorCMDMessage;
            pGetEditorCMDResult = iFunc.pGetEditorCMDResult;
            pIsEditorCMDFinished = iFunc.pIsEditorCMDFinished;
        }

        /// <summary>
        /// Helper function for command execution that handles syncronisation behaviour of the editor
        /// and generated the return values.
        /// </summary>
        protected T CallEditorCMD<T>(EditorCMDBase<T> iFunc)
        {
            // Reset first so a failure never reports an earlier command's message or success.
            MSG = "";
            LastCMDSucceeded = false;
            if (pAddEditorCMD != null && pIsEditorCMDFinished != null && pGetEditorCMDResult != null)
            {
                // A command is submitted only when the editor is idle; a busy editor fails at once
                // with no waiting.
                if (pIsEditorCMDFinished())
                {
                    if (iFunc != null)
                    {
                        if (!pAddEditorCMD(iFunc))
                        {
                            MSG = "Command registration failed!";
                            return default(T);
                        }
                    }
                    else { MSG = "Command is not recognized!"; return default(T); }
                }
                else { MSG = "Other command is being processed!"; return default(T); }

                // Polls in 10 ms steps on the calling thread until the editor thread finishes,
                // with no upper limit on the wait.
                while (!pIsEditorCMDFinished()) { System.Threading.Thread.Sleep(10); }
                var vResult = pGetEditorCMDResult();
                var vMSG = pGetEditorCMDMessage();
                // A null result means failure. A non-null result is cast to T, so an int command's
                // boxed result is unboxed here and a different type would make the cast throw.
                if (vResult != null)
                {
                    MSG = vMSG;
                    LastCMDSucceeded = true;
                    return (T)vResult;
                }
                else MSG = "Command execution failed: " + vMSG;
            }
            else MSG = "Command registration failed due to initialization error!";
            return default(T);
        }

        /// <summary>
        /// Submits a command without waiting for it or reading a result. Returns false when the
        /// editor is busy or not initialized, leaving MSG empty in those cases.
        /// </summary>
        private bool RegisterEditorCMD(IEditorCMD iFunc)
        {
            MSG = "";
            if (pAddEditorCMD != null && pIsEditorCMDFinished != null && pGetEditorCMDResult != null)
            {
                if (pIsEditorCMDFinished())
                {
                    if (!pAddEditorCMD(iFunc))
                    {
                        MSG = "Command registration failed!";
                        return false;
                    }
                    else
                    {
                        MSG = "Command registration successful!";
                        return true;
                    }
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Helper class to pass delegates from the editorCMD class to the commandCollection class
    /// </summary>
    public class EditorFunc
    {
        /// <summary>
        /// Copies the four delegates out of the EditorCMD, so CMDInvoke keeps only these functions
        /// and no reference to the EditorCMD itself.
        /// </summary>
        public static explicit operator EditorFunc(EditorCMD iCMD)
        {
            return new EditorFunc
            {
                pAddEditorCMD = iCMD.pAddEditorCMD,
                pGetEditorCMDMessage = iCMD.pGetEditorCMDMessage,
                pGetEditorCMDResult = iCMD.pGetEditorCMDResult,
                pIsEditorCMDFinished = iCMD.pIsEditorCMDFinished
            };
        }

        /// <summary>
        /// The private setters are used only by the object initializer in the conversion above, so
        /// the values cannot change afterwards.
        /// </summary>
        public EditorCMD.tAddEditorCMD pAddEditorCMD { get; private set; } = null;
        public EditorCMD.tGetEditorCMDMessage pGetEditorCMDMessage { get; private set; } = null;
        public EditorCMD.tGetEditorCMDResult pGetEditorCMDResult { get; private set; } = null;
        public EditorCMD.tIsEditorCMDFinished pIsEditorCMDFinished { get; private set; } = null;
    }
}
