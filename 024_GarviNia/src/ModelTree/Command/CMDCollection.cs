/*
 * Turns editor actions on the model tree into undoable steps. Each public delegate is bound to a
 * private method that reads the current state of the selection or scene. Most of these methods
 * skip the step when nothing would change, then pair a do command with a command restoring the old
 * state. RegisterAndExecute lets the UndoMotor run and record the pair. The add, insert and
 * measured-move paths run their command first via CallEditorCMD and record afterwards with
 * Register, since the undo needs the resulting ID or pose. Init must run before any action, and
 * undo/redo results are re-raised through UndoActionExecuted.
 */
using GLVisualizerNET;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using static TelmeDor.Config;
using GarviNia.ModelHandling;
using GarviNia.ModelTree;
using GarviNia.ModelTree.DataHandling;
using static GarviNia.ModelTree.DataHandling.EditorData;
using static GarviNia.ModelTree.DataHandling.JointData;
using GarviNia.ModelTree.TreeViewModel;
using System.Drawing;
using System.Windows;

namespace GarviNia.ModelTree.Command
{
    public class CMDCollection : CMDInvoke
    {
        AsyncCMD _aCMD;
        EditorCMD _eCMD;

        /// <summary>
        /// Holds the undo and redo history; every recorded entry is an EditorCMDExe that runs its
        /// commands through _eCMD.
        /// </summary>
        UndoMotor _actionMotor;

        /// <summary>
        /// Tree-view accessors for the selection, nodes, frames and joint data; set in the
        /// constructor, so available before Init.
        /// </summary>
        NeutralMethods fMethods = null;

        /// <summary>
        /// Set only by Init; Undo, Redo and both recording helpers use its ModelFeedback, so they
        /// throw NullReferenceException before Init.
        /// </summary>
        ModellingData fModelData = null;
        EditorHandlers fHnd = null;

        /// <summary>
        /// Copied from the model data in Init and used to read parents, transforms and STL geometry
        /// before a change is made.
        /// </summary>
        SceneHandler vHandler;
        SceneLoaderNET vLoader;

        public UndoDemandingMethods UndoMethods { get; private set; }

        public delegate int tAddElement(eNodeType iType, int iParentID = -1, bool iReloadTree = true);
        public delegate int tAddSTLFile(string iFilePath);

        public delegate int tAddMeasurePoint();

        public delegate int tAddComplexElement(ElementAdditionData iData = null);

        /// <summary>
        /// Entry points for callers; each is bound in the constructor to one private method below,
        /// and the private setters keep them fixed afterwards.
        /// </summary>
        public tAddElement pAddElement { get; private set; } = null;
        public tAddSTLFile pAddSTLFile { get; private set; } = null;
        public tAddMeasurePoint pAddMeasurePoint { get; private set; } = null;
        public tAddComplexElement pAddComplexElement { get; private set; } = null;
        public tAddElement pInsertElement { get; private set; } = null;
        public tAddComplexElement pInsertComplexElement { get; private set; } = null;

        public delegate bool tDeleteElement();
        public tDeleteElement pDeleteElement { get; private set; } = null;

        public delegate bool tDeleteFrame(bool iIsReference);
        public tDeleteFrame pDeleteFrame { get; private set; } = null;

        public delegate bool tReplaceSTL();
        public tReplaceSTL pReplaceSTL { get; private set; } = null;

        public delegate int tMoveElement(int iMovedID, int iTargetID);
        public tMoveElement pMoveElement { get; private set; } = null;

        public delegate void tMoveBody(TransformCalc iTc);
        public tMoveBody pMoveBody { get; private set; } = null;
        public delegate void tMoveBodyMeasured(ChangedValue iChangedVal);
        public tMoveBodyMeasured pMoveBodyMeasured { get; private set; } = null;

        public delegate void tMoveFrame(bool iIsReference, eCorner iChangedPt = eCorner.None, ChangedValue iChangedVal = null);
        public tMoveFrame pMoveFrame { get; private set; } = null;

        public delegate int tSelectReference(NodeView iNewReference);
        public tSelectReference pSelectReference { get; private set; } = null;

        public delegate int tSelectToolRef();
        public tSelectToolRef pSelectToolRef { get; private set; } = null;

        public delegate void tDeleteReference(NodeView iParentNode);
        public tDeleteReference pDeleteReference { get; private set; } = null;

        public delegate int tSelectSubtreeMeasPoint(NodeView iMeasNode);
        public tSelectSubtreeMeasPoint pSelectSubtreeMeasPoint { get; private set; } = null;

        public delegate void tDeleteSubtreeMeasPoint(NodeView iParentNode);
        public tDeleteSubtreeMeasPoint pDeleteSubtreeMeasPoint { get; private set; } = null;

        public delegate void tSetAxisJoint(JointProps iProps);
        public tSetAxisJoint pSetAxisJoint { get; private set; } = null;

        public delegate void tUpdateCollOffset(double[] iOffset);
        public tUpdateCollOffset pUpdateCollOffset { get; private set; } = null;

        public delegate void tColorSTL(Color iColor);
        public tColorSTL pColorSTL { get; private set; } = null;

        public delegate void tSetMeasMethod(eMeasMethod iNewMethod);
        public tSetMeasMethod pSetMeasMethod { get; private set; } = null;

        /// <summary>
        /// The EditorCMD is handed to the base as an EditorFunc through an explicit cast, which
        /// throws if the instance is not one.
        /// </summary>
        public CMDCollection(AsyncCMD iAsyncCMD, EditorCMD iEditCMD, NeutralMethods iMethods)
        :base((EditorFunc)iEditCMD)
        {
            _aCMD = iAsyncCMD;
            _eCMD = iEditCMD;

            _actionMotor = new UndoMotor();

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

            // Exposes this same instance through the UndoDemandingMethods type.
            this.UndoMethods = (UndoDemandingMethods)this;

            // Undo and redo runs inside the motor are re-raised as this class's UndoActionExecuted
            // event.
            _actionMotor.ActionExecuted += UndoRedo_ActionExecuted;
        }

        /// <summary>
        /// Must run before any edit: it supplies the scene handler and loader, initialises the
        /// editor command runner with the handlers, and provides the feedback channel used after
        /// every action.
        /// </summary>
        public void Init(ModellingData iModelData, EditorHandlers iHndl)
        {
            this.vHandler = iModelData.ScHandler;
            this.vLoader = iModelData.ScLoader;

            this._eCMD.Init(iHndl);
            fModelData = iModelData;
            fHnd = iHndl;
        }

        /// <summary>
        /// On success, reports the motor's last action name as a message; on failure, raises it as
        /// an alarm together with the motor's message.
        /// </summary>
        public void Undo()
        {
            bool success = _actionMotor.UndoAction();
            if (success)
                fModelData.ModelFeedback.InvokeSetMessage("Undo: " + _actionMotor.LastActionName);
            else
                fModelData.ModelFeedback.InvokeSetAlarm("Undo failed: " + _actionMotor.LastActionName,
                    _actionMotor.MSG);
        }

        /// <summary>
        /// Same reporting as Undo, applied to the redo history.
        /// </summary>
        public void Redo()
        {
            bool success = _actionMotor.RedoAction();
            if (success)
                fModelData.ModelFeedback.InvokeSetMessage("Redo: " + _actionMotor.LastActionName);
            else
                fModelData.ModelFeedback.InvokeSetAlarm("Redo failed: " + _actionMotor.LastActionName,
                    _actionMotor.MSG);
        }

        public void ClearUndo() { _actionMotor.Clear(); }


        public List<string>[] GetUndoRedoList()
        {
            return _actionMotor.GetUndoRedoList();
        }


        /// <summary>
        /// Wraps the pair in an EditorCMDExe so the motor runs the do command and records it, then
        /// reports by the do command's name. The value returned is iDoCMD.Result whether or not the
        /// action succeeded.
        /// </summary>
        private T RegisterAndExecute<T, U>(EditorCMDBase<T> iDoCMD, EditorCMDBase<U> iUndoCMD)
        {
            var action = new EditorCMDExe<T, U>((EditorFunc)this._eCMD, iDoCMD, iUndoCMD);
            bool success = _actionMotor.DoAction(action);
            if (success)
                fModelData.ModelFeedback.InvokeSetMessage(iDoCMD.Name);
            else
                fModelData.ModelFeedback.InvokeSetAlarm(iDoCMD.Name, iDoCMD.MSG);
            return iDoCMD.Result;
        }

        /// <summary>
        /// For steps already carried out: the pair is recorded without running either command. The
        /// argument order is redo first, then undo. UndoActionExecuted is raised here directly as a
        /// Do action, with the motor's current undo/redo emptiness. The last action name is shown
        /// even when recording failed.
        /// </summary>
        private bool Register<T, U>(EditorCMDBase<T> iRedoCMD, EditorCMDBase<U> iUndoCMD)
        {
            var action = new EditorCMDExe<T, U>((EditorFunc)this._eCMD, iRedoCMD, iUndoCMD);
            bool success = _actionMotor.RegisterAction(action);
            //invoke UndoActionExecuted
            FireUndoActionExecuted(new UndoActionArgs(action, true, this._actionMotor.UndoEmpty, _actionMotor.RedoEmpty, UndoActionArgs.eActionType.Do));
            fModelData.ModelFeedback.InvokeSetMessage(_actionMotor.LastActionName);
            return success;
        }

        #region document manip

        /// <summary>
        /// Runs an add or insert command and gives the new ID, or -1 when the command did not
        /// succeed: a call that fails or throws leaves the default 0, which is no new ID.
        /// </summary>
        private int CallAddCMD(EditorCMDBase<int> iAddCMD)
        {
            int addedID = CallEditorCMD<int>(iAddCMD);
            return iAddCMD.Success ? addedID : -1;
        }

        /// <summary>
        /// A parent of -1 means use the selection (or its complex's rigid body). The element is
        /// added at once, then its new subtree is snapshotted. Redo rebuilds that snapshot, and
        /// undo deletes by the new ID. Example: adding under node 12 yields, say, ID 40; undo
        /// deletes 40, and redo restores the stored subtree.
        /// </summary>
        private int AddElement(eNodeType iType, int iParentID = -1, bool iReloadTree = true)
        {
            if (iParentID == -1) iParentID = GetParentIDForElemManip();
            var redoCMD = new CMDAddElement(iType, iParentID, iReloadTree);
            int addedID = CallAddCMD(redoCMD);
            if (addedID > -1)
            {
                NodeView gN = fMethods.pGetNodeByID(addedID);
                // The snapshot is taken after the add, so it holds the node as created.
                // iSaveMeasData is false here, unlike in DeleteElement.
                var undoCMD = GetUndoDeleteCMD(gN, false, redoCMD.Name);
                Register(undoCMD, new CMDDeleteElement(addedID));
            }

            return addedID;
        }

        /// <summary>
        /// Same record pattern as AddElement, with the parent always taken from the current
        /// selection.
        /// </summary>
        private int AddSTLFile(string iFilePath)
        {
            int parentID = GetParentIDForElemManip();
            var redoCMD = new CMDAddSTLFile(iFilePath, parentID);
            int addedID = CallAddCMD(redoCMD);
            if (addedID > -1)
            {
                NodeView gN = fMethods.pGetNodeByID(addedID);
                var undoCMD = GetUndoDeleteCMD(gN, false, redoCMD.Name);
                Register(undoCMD, new CMDDeleteElement(addedID));
            }

            return addedID;
        }

        /// <summary>
        /// Recorded as a frame operation on the node that was selected before the add. Undo deletes
        /// the measurement frame there, and redo restores it with CMDUndoDeleteFrame.
        /// </summary>
        private int AddMeasurePoint()
        {
            NodeView parentNode = fMethods.pGetVirtualSelected();
            var redoCMD = new CMDAddMeasurePoint();
            int addedID = CallAddCMD(redoCMD);
            if (addedID > -1)
            {
                var undoCMD = new CMDUndoDeleteFrame(false, parentNode, redoCMD.Name);
                Register(undoCMD, new CMDDeleteFrame(false, parentNode));
            }

            return addedID;
        }

        /// <summary>
        /// Same record pattern as AddElement, using the complex-element command and the selection
        /// as parent.
        /// </summary>
        private int AddComplexElement(ElementAdditionData iData = null)
        {
            int parentID = GetParentIDForElemManip();
            var redoCMD = new CMDAddComplexElement(iData, parentID);
            int addedID = CallAddCMD(redoCMD);
            if (addedID > -1)
            {
                NodeView gN = fMethods.pGetNodeByID(addedID);
                var undoCMD = GetUndoDeleteCMD(gN, false, redoCMD.Name);
                Register(undoCMD, new CMDDeleteElement(addedID));
            }

            return addedID;
        }

        /// <summary>
        /// Differs from the add paths in its record pair. Redo is CMDRedoInsertElement over a
        /// PseudoTree built with the true flag; the add paths build theirs with false via
        /// GetUndoDeleteCMD. Undo removes the inserted ID from the insert target.
        /// </summary>
        private int InsertElement(eNodeType iType, int iInsertToID = -1, bool iReloadTree = true)
        {
            if (iInsertToID == -1) iInsertToID = GetParentIDForElemManip();
            var redoCMD = new CMDInsertElement(iType, iInsertToID, iReloadTree);
            int addedID = CallAddCMD(redoCMD);
            if (addedID > -1)
            {
                NodeView gN = fMethods.pGetNodeByID(addedID);
                var pseudoTree = new PseudoTree(_aCMD, true);
                pseudoTree.Init(fModelData, fMethods);
                pseudoTree.Store(gN);
                Register(new CMDRedoInsertElement(pseudoTree, iInsertToID, redoCMD.Name),
                    new CMDUndoInsertElement(addedID, iInsertToID));
            }

            return addedID;
        }

        /// <summary>
        /// Same record pair as InsertElement, with the parent always taken from the selection.
        /// </summary>
        private int InsertComplexElement(ElementAdditionData iData = null)
        {
            int parentID = GetParentIDForElemManip();
            var redoCMD = new CMDInsertComplexElement(iData, parentID);
            int addedID = CallAddCMD(redoCMD);
            if (addedID > -1)
            {
                NodeView gN = fMethods.pGetNodeByID(addedID);
                var pseudoTree = new PseudoTree(_aCMD, true);
                pseudoTree.Init(fModelData, fMethods);
                pseudoTree.Store(gN);
                Register(new CMDRedoInsertElement(pseudoTree, parentID, redoCMD.Name),
                    new CMDUndoInsertElement(addedID, parentID));
            }

            return addedID;
        }

        /// <summary>
        /// A node inside a complex is swapped for the complex's rigid body, so the whole complex is
        /// deleted. The snapshot for undo is taken before the delete, with iSaveMeasData true.
        /// Returns false without a selection.
        /// </summary>
        private bool DeleteElement()
        {
            NodeView suN = fMethods.pGetVirtualSelected();
            if (suN != null)
            {
                if (suN.ComplexExists)
                    suN = suN.Complex.RB;

                var undoCMD = GetUndoDeleteCMD(suN, true);

                return RegisterAndExecute(new CMDDeleteElement(suN.CustomID), undoCMD);
            }

            return false;
        }

        /// <summary>
        /// Recorded on every call with no change check; the undo restores the reference or
        /// measurement frame on the same selected node.
        /// </summary>
        private bool DeleteFrame(bool iIsReference)
        {
            NodeView suN = fMethods.pGetVirtualSelected();
            return RegisterAndExecute(new CMDDeleteFrame(iIsReference, suN),
                new CMDUndoDeleteFrame(iIsReference, suN));
        }

        /// <summary>
        /// Compares the file name stored in the node's addition data with the path of the STL
        /// geometry found in the scene; an empty path is used when no geometry is found. A replace
        /// is recorded only when the two differ. The do command applies the node's stored data, and
        /// the undo applies the scene's current path. Equal names return true with nothing
        /// recorded.
        /// </summary>
        private bool ReplaceSTL()
        {
            NodeView suN = fMethods.pGetVirtualSelected();
            string fileName = "";
            var geom = GetSTL(suN.CustomID);
            if (geom != null)
                fileName = geom.STL_Path;
            ElementAdditionData data = new ElementAdditionData(fileName);

            if (suN.ED.AdditionData.FName != data.FName)
                return RegisterAndExecute(new CMDReplaceSTL(suN, suN.ED.AdditionData), new CMDReplaceSTL(suN, data));
            else
                return true;
        }
        #endregion

        #region element manip

        /// <summary>
        /// The undo moves the node back under the parent link the scene handler reports now.
        /// Returns 0 without recording when the target already is that parent.
        /// </summary>
        private int MoveElement(int iMovedID, int iTargetID)
        {
            int oldTargetID = vHandler.GetParentLinkNode(iMovedID);
            if (oldTargetID != iTargetID)
                return RegisterAndExecute(new CMDMoveElement(iMovedID, iTargetID), new CMDMoveElement(iMovedID, oldTargetID));
            return 0;
        }

        /// <summary>
        /// The current transform of the selected node is read from the scene as RPY for the undo;
        /// nothing is recorded when the requested transform compares equal to it.
        /// </summary>
        private void MoveBody(TransformCalc iTrafo)
        {
            TransformCalc oldTrafo = TransformCalc.MatrToRpy(
                vHandler.GetNodeTransformation(fMethods.pGetVirtualSelected().CustomID));

            NodeView suN = fMethods.pGetVirtualSelected();
            if (iTrafo != oldTrafo)
                RegisterAndExecute(new CMDMoveBody(iTrafo, suN.CustomID), new CMDMoveBody(oldTrafo, suN.CustomID));
        }

        /// <summary>
        /// Unlike MoveBody, the measured command runs first via CallEditorCMD. The change is then
        /// recorded as a plain CMDMoveBody between the before and after transforms, so undo and
        /// redo replay the resulting pose, not the measurement. The target is the node itself for
        /// subtree joints and STL geometry, and the parent for rigid bodies.
        /// </summary>
        private void MoveBodyMeasured(ChangedValue iTrafo)
        {
            NodeView suN = fMethods.pGetVirtualSelected();

            // Stays -1 for any other node type.
            int segmentID = -1;
            if (suN.NType == eNodeType.SubTreeJoint || suN.NType == eNodeType.STLGeometry)
                segmentID = suN.CustomID;
            else if (suN.IsRigidBody())
                segmentID = vHandler.GetParentNodeID(suN.CustomID);

            TransformCalc oldTrafo = TransformCalc.MatrToRpy(vHandler.GetNodeTransformation(segmentID));
            // For STL geometry the pose comes from the geometry's own STL_Mx matrix instead of the
            // node transform; the same choice is repeated after the move so both poses are
            // compared alike.
            if (suN.NType == eNodeType.STLGeometry)
                oldTrafo = TransformCalc.MatrToRpy(this.GetSTL(segmentID).STL_Mx);

            CMDMoveBodyMeasured changFunc = new CMDMoveBodyMeasured(iTrafo, suN);
            this.CallEditorCMD(changFunc);

            TransformCalc newTrafo = TransformCalc.MatrToRpy(vHandler.GetNodeTransformation(segmentID));
            if (suN.NType == eNodeType.STLGeometry)
                newTrafo = TransformCalc.MatrToRpy(this.GetSTL(segmentID).STL_Mx);

            if (oldTrafo != newTrafo)
            {
                Register(new CMDMoveBody(newTrafo, segmentID, changFunc.Name), new CMDMoveBody(oldTrafo, segmentID));
            }
        }

        /// <summary>
        /// Builds the undo from the current frame. A corner change takes the old corner on the same
        /// axis: index 0 for X, 1 for Y and 2 for Z of the reference or measurement corners. A
        /// value change takes the current reference matrix or measurement frame as RPY on the
        /// changed axis. Example: changing a Y corner of the reference frame reads
        /// pGetRefCorner()[1] as the old value.
        /// </summary>
        private void MoveFrame(bool iIsReference, eCorner iChangedPt = eCorner.None, ChangedValue iChangedVal = null)
        {
            eCorner oldChgPt = eCorner.None;
            ChangedValue oldChgVal = null;

            if (iChangedPt != eCorner.None)
            {
                eCorner[] oldCorner = iIsReference ? fMethods.pGetRefCorner() : fMethods.pGetMeasCorner();
                if (Corner.IsX(iChangedPt))
                    oldChgPt = oldCorner[0];
                else if (Corner.IsY(iChangedPt))
                    oldChgPt = oldCorner[1];
                else if (Corner.IsZ(iChangedPt))
                    oldChgPt = oldCorner[2];
            }

            if (iChangedVal != null)
            {
                matH4 oldFrame = iIsReference ? fMethods.pGetRefMatrix() : fMethods.pGetMeasFrame();

                oldChgVal = new ChangedValue(iChangedVal.Axis, TransformCalc.MatrToRpy(oldFrame));
            }

            // Recorded when either the corner or the value differs from its old counterpart; both
            // undo parts stay at None/null when not requested.
            if (oldChgPt != iChangedPt || oldChgVal != iChangedVal)
            {
                NodeView relativeTo = fMethods.pGetVirtualSelected();
                RegisterAndExecute(new CMDMoveFrame(iIsReference, iChangedPt, iChangedVal, relativeTo),
                    new CMDMoveFrame(iIsReference, oldChgPt, oldChgVal, relativeTo));
            }
        }

        /// <summary>
        /// Records a reference change unless the new reference, resolved to its complex's rigid
        /// body, has the same ID as the current one. In that case it returns the existing reference
        /// frame ID without recording. Setting a first reference, or clearing with null, always
        /// records.
        /// </summary>
        private int SelectReference(NodeView iNewReference)
        {
            NodeView undoSel = fMethods.pGetVirtualSelected();
            NodeView prevRef = null;
            if (undoSel.ED.RefData.Exists)
                prevRef = undoSel.ED.RefData.Node;

            if ((prevRef != null && iNewReference != null &&
                (iNewReference.ComplexExists ?
                iNewReference.Complex.RB.CustomID :
                iNewReference.CustomID) != prevRef.CustomID)
                || prevRef == null
                || iNewReference == null)
                return RegisterAndExecute(new CMDSelectReference(iNewReference, undoSel), new CMDSelectReference(prevRef, undoSel));
            else
                return undoSel.ED.RefData.Frame.ID;
        }

        /// <summary>
        /// Uses the scene's tool node only when exactly one exists; with none or several it returns
        /// -1 and changes nothing.
        /// </summary>
        private int SelectToolRef()
        {
            if (this.vHandler.ToolNodeID.Length == 1)
            {
                var newRef = fMethods.pGetNodeByID(this.vHandler.ToolNodeID[0]);
                return SelectReference(newRef);
            }
            else
                return -1;
        }

        /// <summary>
        /// Recorded on every call; the undo reselects the previous reference, or passes null when
        /// there was none.
        /// </summary>
        private void DeleteReference(NodeView iParentNode)
        {
            NodeView prevRef = null;
            if (iParentNode.ED.RefData.Exists)
                prevRef = iParentNode.ED.RefData.Node;
            RegisterAndExecute(new CMDDeleteReference(iParentNode), new CMDSelectReference(prevRef, iParentNode));
        }

        /// <summary>
        /// Same decision as SelectReference, but compared against the subtree's measurement node;
        /// when unchanged it returns the measurement frame ID.
        /// </summary>
        private int SelectSubtreeMeasPoint(NodeView iNewMeasNode)
        {
            NodeView undo = fMethods.pGetVirtualSelected();
            NodeView prev = undo.SD.MeasNode;
            if ((prev != null && iNewMeasNode != null &&
                (iNewMeasNode.ComplexExists ?
                iNewMeasNode.Complex.RB.CustomID :
                iNewMeasNode.CustomID) != prev.CustomID) 
                || prev == null
                || iNewMeasNode == null)
                return RegisterAndExecute(new CMDSelectSubtreeMeasPoint(iNewMeasNode, undo), new CMDSelectSubtreeMeasPoint(prev, undo));
            else
                return undo.ED.MeasData.Frame.ID;
        }

        /// <summary>
        /// Recorded on every call; the undo reselects the previous subtree measurement node, which
        /// may be null.
        /// </summary>
        private void DeleteSubtreeMeasPoint(NodeView iParentNode)
        {
            NodeView prev = iParentNode.SD.MeasNode;
            RegisterAndExecute(new CMDDeleteSubtreeMeasPoint(iParentNode),
                new CMDSelectSubtreeMeasPoint(prev, iParentNode));
        }

        /// <summary>
        /// Builds the undo props field by field, copying current values only for fields that iProps
        /// sets, so undo restores just those fields. redoProps holds these old values and goes into
        /// the undo command. Example: iProps with only Limits set gives undo props with the old
        /// Limits and the rest at defaults. The step is recorded only if the old and new limits
        /// differ element by element.
        /// </summary>
        private void SetAxisJoint(JointProps iProps)
        {
            NodeView parent = fMethods.pGetVirtualSelected();
            JointProps undoProps = fMethods.pGetJointData();
            JointProps redoProps = new JointProps();
            bool hadChange = false;
            if (iProps.Limits != null)
            {
                redoProps.Limits = undoProps.Limits;
                hadChange |= !undoProps.Limits.SequenceEqual(iProps.Limits);
            }
            if (iProps.Axis != null)
            {
                redoProps.Axis = undoProps.Axis;
                hadChange |= !undoProps.Axis.SequenceEqual(iProps.Axis);
            }
            if (iProps.AxisDir != eCorner.None)
            {
                // When the joint had no axis direction before, the undo restores the old Axis
                // vector instead and the change always counts.
                if(undoProps.AxisDir != eCorner.None)
                {
                    redoProps.AxisDir = undoProps.AxisDir;
                    hadChange |= (redoProps.AxisDir != iProps.AxisDir);
                }
                else
                {
                    redoProps.Axis = undoProps.Axis;
                    hadChange = true;
                }
            }
            if (iProps.RotCenter != null)
            {
                redoProps.RotCenter = undoProps.RotCenter;
                hadChange |= !undoProps.RotCenter.SequenceEqual(iProps.RotCenter);
            }
            // A rotation-centre corner change also saves the old RotCenter, so undo restores both
            // together.
            if(iProps.RotCenterCorner != null)
            {
                redoProps.RotCenterCorner = undoProps.RotCenterCorner;
                redoProps.RotCenter = undoProps.RotCenter;
                hadChange |= !undoProps.RotCenterCorner.SequenceEqual(iProps.RotCenterCorner);
            }
            if (hadChange)
                RegisterAndExecute(new CMDSetAxisJoint(iProps, parent), new CMDSetAxisJoint(redoProps, parent));
        }

        /// <summary>
        /// The global collision offset is compared element by element; only a change is recorded,
        /// with the previous array as the undo.
        /// </summary>
        private void UpdateCollisionOffset(double[] iOffset)
        {
            var prevOffset = this.fMethods.pGetGlobalCollOffset();
            if (!prevOffset.SequenceEqual(iOffset))
                RegisterAndExecute(new CMDUpdateCollisionOffset(iOffset), new CMDUpdateCollisionOffset(prevOffset));
        }

        private void ColorSTL(Color iNewColor)
        {
            NodeView gV = fMethods.pGetVirtualSelected();
            int stlID = gV.CustomID;

            // Starting from the new colour means that when no geometry is found for the selected
            // ID, the colours match and nothing is recorded.
            Color previousColor = iNewColor;
            var geom = GetSTL(stlID);

            if (geom != null)
                previousColor = geom.STL_Color;

            if (previousColor != iNewColor)
                RegisterAndExecute(new CMDColorSTL(iNewColor, stlID), new CMDColorSTL(previousColor, stlID));
        }

        #endregion

        public TreeEditorInterface.ePermission GetPermissionLevel(){ return _aCMD.PrmLvl; }

        /// <summary>
        /// Records only when the selected node's current reference measurement method differs; does
        /// nothing without a selection.
        /// </summary>
        private void SetMeasMethod(eMeasMethod iNewMethod)
        {
            NodeView suN = fMethods.pGetVirtualSelected();
            if (suN != null)
            {
                eMeasMethod currentMethod = suN.ED.RefData.MeasMethod;

                if (iNewMethod != currentMethod)
                    RegisterAndExecute(new CMDSetMeasureMethod(suN.CustomID, iNewMethod),
                        new CMDSetMeasureMethod(suN.CustomID, currentMethod));
            }
        }
        /// <summary>
        /// Goes from the shape ID to its parent link, loads that rigid body and takes the first STL
        /// with a matching shape ID; returns null when the body or the shape is not found.
        /// </summary>
        private STL_GEOM_NET_2 GetSTL(int iSTLID)
        {
            int segmentID = this.vHandler.GetParentLinkNode(iSTLID);

            var segment = this.vLoader.GetRigidBody(segmentID);

            if (segment != null) {
                var geom = segment.RB_STLGeoms.Where(g => g.STL_Shape_ID == iSTLID).ToArray();

                if (geom.Length > 0)
                    return geom[0];
            }

            return null;
        }

        #region undo helpers
        /// <summary>
        /// Gives the selected node's ID, or its complex's rigid body ID when the node belongs to a
        /// complex. Without a selection it gives -1, which is then passed on unchanged to the add
        /// and insert commands.
        /// </summary>
        private int GetParentIDForElemManip()
        {
            int parentID = -1;
            NodeView suN = fMethods.pGetVirtualSelected();
            if (suN != null)
            {
                if (suN.ComplexExists)
                    parentID = suN.Complex.RB.CustomID;
                else
                    parentID = suN.CustomID;
            }
            return parentID;
        }

        /// <summary>
        /// Snapshots the subtree under iDeleted into a PseudoTree (false flag), together with the
        /// visual tree, so CMDUndoDeleteElement can rebuild it. DeleteElement calls this before
        /// deleting, and the add paths call it after adding.
        /// </summary>
        private CMDUndoDeleteElement GetUndoDeleteCMD(NodeView iDeleted, bool iSaveMeasData, string iCMDName="")
        {
            var predeletePT = new PseudoTree(_aCMD, false);
            predeletePT.Init(fModelData, fMethods);
            predeletePT.Store(iDeleted);
            NodeTreeView nodeTree = fMethods.pGetVisualTree(iSaveMeasData);
            return new CMDUndoDeleteElement(predeletePT, nodeTree, iCMDName);
        }
        #endregion

        #region UndoRedo Events
        
        public event UndoMotor.tActionExecuted UndoActionExecuted;
        private void FireUndoActionExecuted(UndoActionArgs iArgs)
        {
            if(UndoActionExecuted != null)
                UndoActionExecuted(iArgs);
        }

        /// <summary>
        /// Forwards undo and redo results raised inside the motor to this class's subscribers.
        /// </summary>
        private void UndoRedo_ActionExecuted(UndoActionArgs iArgs)
        {
            FireUndoActionExecuted(iArgs);
        }

        #endregion
    }
}
