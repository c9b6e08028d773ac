/*
 * Edits a scene tree shown in a 3D viewer: it tracks one selected tree node, adds and removes
 * temporary reference, measure-point and rotation-center frames, and recomputes node, STL and
 * frame transformations from values the user enters. Changes to the scene go out as command
 * objects through CallAsyncCMD, while poses, bounding boxes and joint data are read directly from
 * the scene handler, loader and temporary-node handler that Init takes from the modelling data.
 * Init must run before any method that touches those handlers or the neutral-methods callbacks,
 * which supply tree type, permission level, node lookup and transformation updates. Many public
 * methods fall back to the selected node when given null or -1, and the highlight helper is
 * refreshed after frames change so STL coloring follows the current reference and measured
 * elements.
 */
using GLVisualizerNET;
using GarviNia.ModelTree.DataHandling;
using GarviNia.ModelTree.ItemManipulationWizard;
using GarviNia.ModelTree.TreeViewModel;
using GarviNia.ModelTree.TreeViewModel.Nodes;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace GarviNia.ModelTree.Command
{
    /// <summary>
    /// Scene commands go through the inherited CallAsyncCMD; the same command sink passed to the
    /// constructor is also handed to the STL highlight helper.
    /// </summary>
    public class EditorOperation : AsyncInvoke
    {
        

        #region Events
        /// <summary>
        /// Signature of the handler for slider refresh requests; it takes no arguments, so
        /// listeners must re-read joint data themselves.
        /// </summary>
        public delegate void tRefreshSlidersReq();
        /// <summary>
        /// Raised by SetAxisJoint after joint limits or a joint label change, so that axis sliders
        /// can be rebuilt with the new values.
        /// </summary>
        public event tRefreshSlidersReq RefreshSlidersReq;
        #endregion

        #region Properties
        /// <summary>
        /// Snapshot of the scene handler's axis IDs taken by CaptureAxisIDs; it is not kept in sync
        /// with later axis changes.
        /// </summary>
        public List<int> EditorAxes { get; private set; } = new List<int>();
        /// <summary>
        /// Set by SelectedItemChanged; null when the last selection was not a NodeView, which makes
        /// the selected-node fallbacks in the public methods fail over to their -1, null or empty
        /// results.
        /// </summary>
        public NodeView VirtualSelected { get; private set; }
        /// <summary>
        /// Evaluates to -1 with no selection; AddFrame, ChangeReference and UndoDeleteFrame compare
        /// it with a node's CustomID to decide whether a new frame gets an activate command with
        /// false.
        /// </summary>
        private int SelectedID { get { return VirtualSelected != null ? VirtualSelected.CustomID : -1; } }
        /// <summary>
        /// Yields enum value 0 until Init has supplied _methods, so it can be read before
        /// initialization without a null dereference.
        /// </summary>
        private DataHandling.TreeHandler.eTree TreeMode { get { return (DataHandling.TreeHandler.eTree)(_methods != null ? (int)_methods.pGetTreeType() : 0); } }
        /// <summary>
        /// Yields enum value 0 before Init. Callers compare it with &gt;= against SafeAccess and
        /// DirectAccess, so they rely on the enum's numeric ordering of permission levels.
        /// </summary>
        private TreeEditorInterface.ePermission Permission { get { return (TreeEditorInterface.ePermission)(_methods != null ? (int)_methods.pGetPermissionLevel() : 0); } }
        #endregion

        #region Members
        private SceneHandler vHandler;
        private SceneLoaderNET vLoader;
        private TempNodeHandler vNode;
        private DataHandling.STLHighlightHandler stlColoring;

        /// <summary>
        /// Callback set supplied by Init; used for node lookup by ID, tree type, permission,
        /// enabled commands, tool frame IDs and reporting transformation deltas back to the tree.
        /// </summary>
        private NeutralMethods _methods = null;
        /// <summary>
        /// Target node for GetJoints; it must be assigned just before GetJoints starts, because the
        /// recursion appends every joint it finds to this node's subtree data.
        /// </summary>
        private NodeView jointsOwner = null;

        #region Messaging
        /// <summary>
        /// Latest status text, written by SelectedIsNull, AddFrame and CalcTrafo when they cannot
        /// act.
        /// </summary>
        private string Message = "";
        private readonly string NoneSelectedMSG = "No item is selected!";
        #endregion
        #endregion

        #region Public methods
        /// <summary>
        /// The highlight helper is created here but only receives its scene handlers in Init, so
        /// coloring calls must wait until Init has run.
        /// </summary>
        public EditorOperation(AsyncCMD iCMD) : base(iCMD) 
        {
            stlColoring = new DataHandling.STLHighlightHandler(iCMD);
        }

        /// <summary>
        /// Caches the three scene objects from the modelling data and wires them into the highlight
        /// helper; calling it again replaces the handlers and callbacks wholesale.
        /// </summary>
        public void Init(ModelHandling.ModellingData iData, NeutralMethods iObM)
        {
            vHandler = iData.ScHandler;
            vLoader = iData.ScLoader;
            vNode = iData.ScNode;
            stlColoring.Init(vHandler, vLoader, vNode);
            _methods = iObM;
        }

        #region Selected item
        /// <summary>
        /// Only a NodeView updates the highlight helper; any other object clears VirtualSelected
        /// without notifying the helper, so the previous highlight stays until RestoreColors or a
        /// new node selection.
        /// </summary>
        public void SelectedItemChanged(object node)
        {
            if (node is NodeView)
            {
                VirtualSelected = node as NodeView;
                stlColoring.VirtualSelectedItemChanged(VirtualSelected);
            }

            else
            {
                
                VirtualSelected = null;

            }
        }

        /// <summary>
        /// Restores STL colors changed by preview and highlight calls; it leaves frames and
        /// measurement data untouched.
        /// </summary>
        public void Clear()
        {
            stlColoring.RestoreColors();
        }

        /// <summary>
        /// With DirectAccess or higher the whole scene is torn down in order: branch 0 deleted,
        /// scene unloaded, GL context and window closed, then handler, loader and node handler
        /// disposed and their fields nulled. Below that level only colors are restored and the
        /// handlers stay alive, so later calls keep working.
        /// </summary>
        public void Dispose()
        {
            Clear();
            if (Permission >= TreeEditorInterface.ePermission.DirectAccess)
            {
                vHandler.DeleteBranch(0);
                vHandler.UnloadScene();
                vHandler.CloseOGLContext();
                vHandler.CloseWindow();
                vHandler.Dispose();
                vLoader.Dispose();
                vNode.Dispose();

                // Fields are nulled after disposal, so any later call that uses them throws a
                // NullReferenceException instead of touching disposed objects.
                vHandler = null;
                vLoader = null;
                vNode = null;
            }
        }
        #endregion

        #region Measurement items
        #region Measure point
        /// <summary>
        /// Adds a measure-point frame (AddFrame type 1) on the given node or the selection; returns
        /// the new frame index, int.MaxValue for stock tools, or -1 when there is no node or the
        /// add fails.
        /// </summary>
        public int AddMeasurePoint(NodeView iNode = null)
        {
            if (iNode == null && !SelectedIsNull()) iNode = VirtualSelected;

            if (iNode != null)
                return AddFrame(1, iNode);
            else return -1;
        }

        /// <summary>
        /// Adds a rotation-center frame (AddFrame type 3) for a joint node; the frame is parented
        /// to the joint's first scene child and its data is built from that child link's bounding
        /// box.
        /// </summary>
        public int AddJointTempNode(NodeView iJtNode)
        {
            if (iJtNode == null && !SelectedIsNull()) iJtNode = VirtualSelected;

            if (iJtNode != null)
                return AddFrame(3, iJtNode);
            else return -1;
        }

        /// <summary>
        /// Public wrapper over the private DeleteFrame; colors are refreshed only when a reference
        /// was removed successfully. The non-short-circuit &amp; on two bools gives the same result
        /// as &amp;&amp; here.
        /// </summary>
        public bool DeleteFrame(bool iIsReference, NodeView iNode)
        {
            bool r = false;
            if (iNode != null)
            {
                r = DeleteFrame(iNode, iIsReference);

                if(r & iIsReference)
                    stlColoring.RefreshColors();
            }
            return r;
        }

        /// <summary>
        /// Applies an absolute ABC pose to a node and reports the change. The scene node type picks
        /// the target: transform objects take the matrix themselves, revolute and prismatic joints
        /// move their parent node, fixed joints are left alone, and STL objects change their own
        /// matrix. The rigid-body graph and collision scene are rebuilt in every case, and the
        /// delta cur⁻¹·new is sent to the tree; for example moving a pure translation from x=10 to
        /// x=15 reports a translation of x=5.
        /// </summary>
        public void MoveBody(DataHandling.TransformCalc tc, int iID)
        {
            // An ID of -1 means use the selection; if nothing is selected the method does nothing.
            if (iID == -1 && !SelectedIsNull()) iID = VirtualSelected.CustomID;
            
            if (iID != -1)
            {
                matH4 newMatr = TransformCalc.AbcToMatr(tc);

                NodeView n = _methods.pGetNodeByID(iID);
                STL_GEOM_NET_2 moveIt = GetSTL(n);
                matH4 cur = vHandler.GetNodeWORLDTransformation(iID);
                // For STL geometry the pose is read from the STL matrix rather than the world
                // transformation, so the delta is computed in the same space that ChangeMatrix
                // writes.
                if (moveIt != null) cur = moveIt.STL_Mx;
                TrNodeTypeNet nodeType = vHandler.GetTrNodeType(iID);
                bool didMove = false;
                switch(nodeType)
                {
                    case TrNodeTypeNet.NODE_EX_TRANSFORM_OBJECT:
                        didMove = CallAsyncCMD(new AsyncCMDSetNodeTransformation(iID, newMatr));
                        break;
                    case TrNodeTypeNet.NODE_REVOLUTE_JOINT:
                        didMove = CallAsyncCMD(new AsyncCMDSetNodeTransformation(vHandler.GetParentNodeID(iID), newMatr));
                        break;
                    case TrNodeTypeNet.NODE_PRISM_JOINT:
                        didMove = CallAsyncCMD(new AsyncCMDSetNodeTransformation(vHandler.GetParentNodeID(iID), newMatr));
                        break;
                    case TrNodeTypeNet.NODE_FIXED_JOINT:
                        break;
                    case TrNodeTypeNet.NODE_STL_OBJECT:
                        if (moveIt != null)
                        {
                            didMove = moveIt.ChangeMatrix(newMatr);
                            // A measure frame attached to an STL is moved along with it, placed at
                            // the new STL matrix times the frame's own offset, so it stays at the
                            // same spot on the geometry.
                            if(n.ED.MeasData.HasFrame)
                            {
                                matH4 mFinal = newMatr * (n.ED.MeasData.Frame.FrameTrafo);
                                CallAsyncCMD(new AsyncCMDSetFramePlacement(n.ED.MeasData.Frame.ID, mFinal));
                            }
                        }
                        break;
                }

                // The graph and collision scene are rebuilt before the new pose is read back, so
                // that the world transformation reflects the move just applied.
                CallAsyncCMD(new AsyncCMDRebuildRigidBodyGraph());
                CallAsyncCMD(new AsyncCMDRebuildCollisionScene());
                matH4 newL = vHandler.GetNodeWORLDTransformation(iID);
                if (moveIt != null) newL = moveIt.STL_Mx;
                // The delta is expressed as old⁻¹·new, which the tree uses to update its stored
                // transformation for this node.
                _methods.pUpdateTransformation(iID, cur.Inverse() * newL);
            }
        }

        /// <summary>
        /// Moves a node so its measure frame reaches the entered value. Subtree joints with a
        /// measured element go through MoveSubtree and update all subtree elements by the resulting
        /// delta; other nodes go through the private overload and report the delta to the tree.
        /// After the fallback to the selection, iNode must be non-null.
        /// </summary>
        public void MoveBodyMeasured(ChangedValue changedVal, NodeView iNode)
        {
            if (iNode == null && !SelectedIsNull()) iNode = VirtualSelected;
            matH4 cur = vHandler.GetNodeWORLDTransformation(iNode.CustomID);
            STL_GEOM_NET_2 moveIt = GetSTL(iNode);
            // As in MoveBody, STL geometry uses its own matrix so before and after poses are
            // comparable.
            if (moveIt != null) cur = moveIt.STL_Mx;
            if(cur != null)
            {
                if(iNode.NType == eNodeType.SubTreeJoint && iNode.SD.MeasNode != null)
                {
                    MoveSubtree(iNode, changedVal);
                    matH4 newML = vHandler.GetNodeWORLDTransformation(iNode.CustomID);
                    // The delta here is taken from world transformations only, because the moved
                    // element is the subtree joint node itself rather than an STL.
                    NodeHandler.UpdateSubtreeElementsTransformation(iNode, cur.Inverse() * newML);
                }
                else
                {
                    MoveBodyMeasured(iNode.CustomID, iNode.ED, changedVal);
                    matH4 newM = vHandler.GetNodeWORLDTransformation(iNode.CustomID);
                    if (moveIt != null) newM = moveIt.STL_Mx;
                    _methods.pUpdateTransformation(iNode.CustomID, cur.Inverse() * newM);
                }
                
            }
        }

        /// <summary>
        /// Repositions a reference or measure frame in two independent ways that may both apply in
        /// one call: snapping one or more coordinates to a bounding-box corner, then setting an
        /// exact ABC value. The final placement is the STL matrix from GetLocalBoundingBox times
        /// the new frame matrix, so frames on STL geometry are placed relative to that geometry.
        /// </summary>
        public void MoveFrame(bool isReference, NodeView iNode, eCorner changedPt = eCorner.None, ChangedValue changedVal = null)
        {
            if (iNode == null && !SelectedIsNull()) iNode = VirtualSelected;

            if (iNode != null)
            {
                // Picks the frame being edited; nodeID is read from it but the placement command
                // below uses curFData.ID directly.
                TempFrameData curFData = isReference ? iNode.ED.RefData.Frame : iNode.ED.MeasData.Frame;
                int nodeID = curFData.ID;
                int sceneID = iNode.SceneID;
                int curID = iNode.CustomID;

                // A reference frame is measured against the bounding box of the reference node,
                // and a subtree measure frame against the measured element, not against the node
                // being edited.
                if (isReference) {sceneID = iNode.ED.RefData.Node.SceneID; curID = iNode.ED.RefData.Node.CustomID; }
                else if (iNode.NType == eNodeType.SubTreeJoint && iNode.SD.MeasNode != null) { sceneID = iNode.SD.MeasNode.SceneID; curID = iNode.SD.MeasNode.CustomID; }
                
                matH4 wTrafo = new matH4();
                double[,] bbox = GetLocalBoundingBox(sceneID, curID, ref wTrafo);

                matH4 newFrameMatr = new matH4();//Not used when moving a corner

                if(changedPt != eCorner.None)
                {
                    newFrameMatr = new matH4(curFData.FrameTrafo.FlatMatrix()); //Important: in case an axis pair is moved, the third component must be taken from current trafo
                    // Only the coordinates named by the corner are replaced, and a NaN corner
                    // coordinate leaves that one untouched; for an X-only corner just w.x changes
                    // while w.y and w.z keep the current trafo.
                    curFData.SetSelectedCorner(changedPt);
                    double[] movePt = curFData.GetSelectedPt(bbox);
                    if (!double.IsNaN(movePt[0]) && Corner.IsX(changedPt)) newFrameMatr.w.x = movePt[0];
                    if (!double.IsNaN(movePt[1]) && Corner.IsY(changedPt)) newFrameMatr.w.y = movePt[1];
                    if (!double.IsNaN(movePt[2]) && Corner.IsZ(changedPt)) newFrameMatr.w.z = movePt[2];

                    // When a measure frame exists its stored transformation is re-expressed so the
                    // measured pose stays put: after a reference move it becomes
                    // newFrame⁻¹·oldRefFrame·T, after a measure-frame move T·oldFrame⁻¹·newFrame.
                    if (iNode.ED.MeasData.HasFrame)
                    {
                        if (isReference) iNode.ED.MeasData.Frame.SetTrafo(newFrameMatr.Inverse() * iNode.ED.RefData.Frame.FrameTrafo * iNode.ED.MeasData.Frame.Transformation);
                        else iNode.ED.MeasData.Frame.SetTrafo(iNode.ED.MeasData.Frame.Transformation * iNode.ED.MeasData.Frame.FrameTrafo.Inverse() * newFrameMatr);
                    }

                    curFData.SetFrameTrafo(newFrameMatr);
                }

                // Value entry replaces the whole frame matrix, overriding any corner snap done
                // above in the same call.
                if(changedVal != null)
                {
                    newFrameMatr = TransformCalc.AbcToMatr(changedVal.Value);
                    if(isReference)
                    {
                        if (iNode.ED.MeasData.HasFrame)
                        {
                            iNode.ED.MeasData.Frame.SetTrafo(newFrameMatr.Inverse() * iNode.ED.RefData.Frame.FrameTrafo * iNode.ED.MeasData.Frame.Transformation);
                        }

                        curFData.SetFrameTrafo(newFrameMatr);                        
                    }
                    else 
                    {
                        // This branch reads MeasData.Frame without a HasFrame check, so it needs a
                        // node that already has a measure frame.
                        iNode.ED.MeasData.Frame.SetTrafo(iNode.ED.MeasData.Frame.Transformation * iNode.ED.MeasData.Frame.FrameTrafo.Inverse() * newFrameMatr);
                        curFData.SetFrameTrafo(newFrameMatr);
                    }

                    // After an exact value is set, the selected-corner state is recomputed from
                    // the bounding box so it matches the new position.
                    curFData.UpdateSelectedPt(bbox);
                }

                // wTrafo stays as constructed when the node is the link itself, because
                // GetLocalBoundingBox only fills it for an STL geometry found in the link.
                matH4 endPlacement = wTrafo * newFrameMatr;
                CallAsyncCMD(new AsyncCMDSetFramePlacement(curFData.ID, endPlacement));
            }
            
        }

        /// <summary>
        /// Preview only applies while a node is selected; passing null clears the reference preview
        /// in the highlight helper.
        /// </summary>
        public void PreviewSelectReference(NodeView newReference)
        {
            if (!SelectedIsNull())
            {
                if (newReference != null)
                {
                    stlColoring.PreviewReference(newReference);
                }


                else
                {
                    stlColoring.PreviewReference(null);
                }
            }
        }

        /// <summary>
        /// Sets, replaces or removes a node's reference. Null removes the reference and the
        /// measurement data with it and returns 0 on success; an existing reference is swapped by
        /// ChangeReference, which returns early without refreshing colors; otherwise a new
        /// reference frame is added and the measure method reset to Undefined. The result is a
        /// frame index, int.MaxValue for tool references, 0 or -1.
        /// </summary>
        public int SelectReference(NodeView iRefNode, NodeView iNode)//If iRefNode is null, reference is being removed
        {
            
            int res = -1;
            if (iNode == null && !SelectedIsNull()) iNode = VirtualSelected;
            if(iRefNode == null)
            {
                if (DeleteFrame(iNode, true)) res = 0;
                else res = -1;
            }
            else
            {
                if (iNode.ED.RefData.Exists)
                {
                    return ChangeReference(iNode, iRefNode);
                }
                res = AddFrame(0, iNode, iRefNode);
                // Records the reference node after the frame exists; CreateRefPt inside AddFrame
                // has already linked the frame index to it.
                iNode.ED.RefData.ChangeNode(iRefNode, EditorData.eMeasMethod.Undefined);
            }


            // Colors are refreshed only on success, so a failed add keeps the previous
            // highlighting.
            if (res > -1) stlColoring.RefreshColors();
            return res;
        }

        /// <summary>
        /// Removing a reference also clears the node's measurement data, because it runs the null
        /// path of SelectReference.
        /// </summary>
        public void DeleteReference(NodeView parentNode)
        {
            if (parentNode != null)
            {
                SelectReference(null, parentNode);


            }
        }

        /// <summary>
        /// Only ElementAdditionData updates the selection's addition data; any other object is
        /// ignored. A selection must exist when it matches.
        /// </summary>
        public void SetAdditionData(Object newData)
        {
            if (newData is EditorData.ElementAdditionData)
                VirtualSelected.ED.AdditionData.Update((EditorData.ElementAdditionData)newData);
        }

        /// <summary>
        /// Same pattern as PreviewSelectReference, but for the element measured by a subtree joint.
        /// </summary>
        public void PreviewSelectSubtreeMeasPoint(NodeView newMeasNode)
        {
            if(!SelectedIsNull())
            {
                if(newMeasNode != null)
                {
                    stlColoring.PreviewSubtreeMeasurePoint(newMeasNode);
                }
                else
                {
                    stlColoring.PreviewSubtreeMeasurePoint(null);
                }
            }
        }

        /// <summary>
        /// Chooses the element a subtree joint measures. A different element replaces the old one,
        /// deleting its measure frame first; with none chosen yet the element is simply set;
        /// picking the same element again changes nothing and returns -1. Null removes the measure
        /// frame and clears the element, returning 0. Colors are refreshed in every case.
        /// </summary>
        public int SelectSubtreeMeasPoint(NodeView iMeasNode, NodeView iNode = null)
        {
            int r = -1;
            if (iNode == null && !SelectedIsNull()) iNode = VirtualSelected;
            if(iMeasNode != null)
            {
                if (iNode.SD.MeasNode != null && iMeasNode.CustomID != iNode.SD.MeasNode.CustomID)
                {
                    DeleteFrame(iNode, false);//Delete any measured instance
                    // The measured element is stored with the local transformation of its parent
                    // node, which AddFrame then uses to record the subtree pose.
                    iNode.SD.SelectMeasuredElement(iMeasNode, vHandler.GetNodeTransformation(vHandler.GetParentNodeID(iMeasNode.CustomID)));
                    r = AddFrame(2, iNode);
                }
                else if(iNode.SD.MeasNode == null)
                {
                    iNode.SD.SelectMeasuredElement(iMeasNode, vHandler.GetNodeTransformation(vHandler.GetParentNodeID(iMeasNode.CustomID)));
                    r = AddFrame(2, iNode);
                }
            }
            else
            {
                if(DeleteFrame(iNode, false))
                {
                    iNode.SD.ClearMeasuredElement();
                    r = 0;
                }
            }

            // The joint list under the subtree is built only once, when it is still empty, by
            // walking down from this node's own axis joint and child link.
            if(iNode.SD.JointsInSubtree.Count < 1)
            {
                jointsOwner = iNode;
                GetJoints(iNode.CustomID, vLoader.GetAxisJoint(iNode.CustomID), vHandler.GetChildLinkNode(iNode.CustomID));
            }

            stlColoring.RefreshColors();
            
            return r;
            
        }

        public void DeleteSubtreeMeasPoint(NodeView parentNode)
        {
            if (parentNode != null)
            {
                SelectSubtreeMeasPoint(null, parentNode);

            }
        }

        /// <summary>
        /// Returns an empty string when nothing is selected, so callers can use the result without
        /// a null check.
        /// </summary>
        public string GetFileFilter()
        {
            if (!SelectedIsNull())
                return VirtualSelected.ED.AdditionData.FFilter;
            else return "";
        }

        public string GetFileDefName()
        {
            if (!SelectedIsNull())
                return VirtualSelected.ED.AdditionData.DefaultName;
            else return "";
        }

        /// <summary>
        /// False when nothing is selected or no reference exists, so a missing reference reads as a
        /// non-tool reference.
        /// </summary>
        public bool GetReferenceIsTool()
        {
            if (!SelectedIsNull())
                if (VirtualSelected.ED.RefData.Exists) return VirtualSelected.ED.RefData.IsTool;
            return false;
        }

        /// <summary>
        /// Returns the reference frame offset relative to its reference node, or null when nothing
        /// is selected or no reference exists.
        /// </summary>
        public matH4 GetRefMatrix()
        {
            if (!SelectedIsNull())
                if (VirtualSelected.ED.RefData.Exists) return VirtualSelected.ED.RefData.Frame.FrameTrafo;
            return null;
        }

        public eCorner[] GetRefCorner()
        {
            if (!SelectedIsNull())
                if (VirtualSelected.ED.RefData.Exists) return VirtualSelected.ED.RefData.Frame.SelectedCorner;
            return null;
        }

        /// <summary>
        /// Returns the measure frame's offset on the node (FrameTrafo), whereas GetMeasMatrix
        /// returns the measured transformation entered by the user.
        /// </summary>
        public matH4 GetMeasFrame()
        {
            if (!SelectedIsNull())
                if (VirtualSelected.ED.MeasData.HasFrame) return VirtualSelected.ED.MeasData.Frame.FrameTrafo;
            return null;
        }

        public matH4 GetMeasMatrix()
        {
            if (!SelectedIsNull())
                if (VirtualSelected.ED.MeasData.HasFrame) return VirtualSelected.ED.MeasData.Frame.Transformation;
            return null;
        }

        public eCorner[] GetMeasCorner()
        {
            if (!SelectedIsNull())
                if (VirtualSelected.ED.MeasData.HasFrame) return VirtualSelected.ED.MeasData.Frame.SelectedCorner;
            return null;
        }

        /// <summary>
        /// Builds the visibility of every menu path for the selection. All paths start Hidden;
        /// AddElement becomes Available when adding a joint, an STL or a stock tool is enabled;
        /// node-specific states then overwrite only keys already in the map. Base links and
        /// read-only nodes, except custom subtree joints, keep everything else hidden. Returns null
        /// when nothing is selected.
        /// </summary>
        public Dictionary<ePath, eSeqState> GetPathStates()
        {
            if(!SelectedIsNull())
            {
                Dictionary<ePath, eSeqState> pathPossibilities = new Dictionary<ePath, eSeqState>
                {
                    { ePath.AddElement, eSeqState.Hidden },
                    { ePath.Measure, eSeqState.Hidden },
                    { ePath.None, eSeqState.Hidden },
                    { ePath.Reference, eSeqState.Hidden },
                    { ePath.SetFrame, eSeqState.Hidden },
                    { ePath.SwapSTL, eSeqState.Hidden },
                    { ePath.ExecuteMeasurement, eSeqState.Hidden },
                    { ePath.SubtreeMeasurement, eSeqState.Hidden },
                    { ePath.SetJointProps, eSeqState.Hidden },
                    { ePath.JointSetDir, eSeqState.Hidden },
                    { ePath.JointSetRot, eSeqState.Hidden },
                    { ePath.JointSetLim, eSeqState.Hidden },
                    { ePath.SetAxisName, eSeqState.Hidden }
                };
                ModelCMDHandler.EnabledCMDs cmds = _methods.pGetEnabledCMDs();
                // The double negation reduces to AddJointEnabled or AddSTLEnabled; either one, or
                // stock-tool adding, makes the path available.
                if (!(!cmds.AddJointEnabled && !cmds.AddSTLEnabled) || cmds.AddStockToolEnabled)
                    pathPossibilities[ePath.AddElement] = eSeqState.Available;
                if (!VirtualSelected.IsBaseLinkNode && (!VirtualSelected.IsReadOnly || (VirtualSelected.IsCustomSubtreeJt)))
                    GetAllMenuStates(VirtualSelected, ref pathPossibilities);

                return pathPossibilities;
            }
            return null;
        }

        /// <summary>
        /// Needs a selection; with none it throws rather than returning null.
        /// </summary>
        public NodeView GetRefNode()
        {
            if (VirtualSelected.ED.RefData.Exists)
                return VirtualSelected.ED.RefData.Node;
            else return null;
        }

        public NodeView GetVirtualSelected()
        {
            return VirtualSelected;
        }

        /// <summary>
        /// Lists the operations a node offers and their states, keyed by path. Fixed joints and
        /// untyped nodes get none; tools and stocks need SafeAccess; joints get their property
        /// paths as Available; subtree joints, qualifying rigid-body links and STL geometry get
        /// measurement, reference, frame and measure states. Base links and read-only nodes, except
        /// custom subtree joints, get an empty list.
        /// </summary>
        public SortedList<ePath, OperationInfoLight> GetAllMenuStates(NodeView iNode)
        {
            SortedList<ePath, OperationInfoLight> res = new SortedList<ePath, OperationInfoLight>();
            if(iNode != null && !iNode.IsBaseLinkNode && (!iNode.IsReadOnly || iNode.IsCustomSubtreeJt))
            {
                int currentID = iNode.CustomID;
                switch(iNode.NType)
                {
                    case eNodeType.None:
                    case eNodeType.RelativeFixedJoint:
                    case eNodeType.FixedJoint:
                        break;
                    case eNodeType.Tool:
                    case eNodeType.Stock:

                        if (Permission >= TreeEditorInterface.ePermission.SafeAccess)
                        {
                            res.Add(ePath.ExecuteMeasurement, new OperationInfoLight(currentID, GetMeasureMenuState(iNode)));
                            res.Add(ePath.Reference, new OperationInfoLight(currentID, iNode.ED.GetRefState()));
                            // Reading the menu state also writes data: FrameSet is set from
                            // whether the reference step is Completed, so this call keeps that
                            // flag current.
                            iNode.ED.MeasData.FrameSet = res[ePath.Reference].State == eSeqState.Completed;
                            res.Add(ePath.Measure, new OperationInfoLight(currentID, iNode.ED.GetMeasState()));
                            
                        }
                        break;
                    case eNodeType.TranslationalJoint:
                        res.Add(ePath.SetJointProps, new OperationInfoLight(currentID, eSeqState.Available));
                        res.Add(ePath.JointSetDir, new OperationInfoLight(currentID, eSeqState.Available));
                        res.Add(ePath.JointSetLim, new OperationInfoLight(currentID, eSeqState.Available));
                        res.Add(ePath.SetAxisName, new OperationInfoLight(currentID, eSeqState.Available));
                        break;
                    case eNodeType.RotationalJoint:
                        res.Add(ePath.SetJointProps, new OperationInfoLight(currentID, eSeqState.Available));
                        res.Add(ePath.JointSetDir, new OperationInfoLight(currentID, eSeqState.Available));
                        res.Add(ePath.JointSetRot, new OperationInfoLight(currentID, eSeqState.Available));
                        res.Add(ePath.JointSetLim, new OperationInfoLight(currentID, eSeqState.Available));
                        res.Add(ePath.SetAxisName, new OperationInfoLight(currentID, eSeqState.Available));
                        break;

                    case eNodeType.SubTreeJoint:
                        res.Add(ePath.SubtreeMeasurement, new OperationInfoLight(currentID, GetMeasureMenuState(iNode)));
                        res.Add(ePath.Reference, new OperationInfoLight(currentID, iNode.ED.GetRefState()));
                        res.Add(ePath.SetFrame, new OperationInfoLight(currentID, iNode.ED.GetMeasSetState()));
                        res.Add(ePath.Measure, new OperationInfoLight(currentID, iNode.ED.GetMeasState()));
                        break;

                    case eNodeType.RigidBodyLink:
                    case eNodeType.RigidBodyLinkNoSTL:
                        // Measurement paths are offered for a link whose parent exists and is not
                        // a rotational, translational or subtree joint, or for any link with a
                        // TrafoHolder set, which names the node its transformation is written to.
                        if (!(iNode.GetParent() == null || 
                            iNode.GetParent().NType == eNodeType.RotationalJoint || 
                            iNode.GetParent().NType == eNodeType.TranslationalJoint || 
                            iNode.GetParent().NType == eNodeType.SubTreeJoint) || iNode.ED.MeasData.TrafoHolder > -1)
                        {
                            res.Add(ePath.ExecuteMeasurement, new OperationInfoLight(currentID, GetMeasureMenuState(iNode)));
                            res.Add(ePath.Reference, new OperationInfoLight(currentID, iNode.ED.GetRefState()));
                            res.Add(ePath.SetFrame, new OperationInfoLight(currentID, iNode.ED.GetMeasSetState()));
                            res.Add(ePath.Measure, new OperationInfoLight(currentID, iNode.ED.GetMeasState()));
                        }                        
                        break;

                    case eNodeType.STLGeometry:
                        res.Add(ePath.SwapSTL, new OperationInfoLight(currentID, eSeqState.Available));
                        res.Add(ePath.ExecuteMeasurement, new OperationInfoLight(currentID, GetMeasureMenuState(iNode)));
                        res.Add(ePath.Reference, new OperationInfoLight(currentID, iNode.ED.GetRefState()));
                        res.Add(ePath.SetFrame, new OperationInfoLight(currentID, iNode.ED.GetMeasSetState()));
                        res.Add(ePath.Measure, new OperationInfoLight(currentID, iNode.ED.GetMeasState()));
                        break;

                }
            }
            return res;
        }
        #endregion

        /// <summary>
        /// Needs DirectAccess; with no values given, the current axis values are resent, which
        /// redraws the scene at the same pose.
        /// </summary>
        public void MoveMachine(List<float> iAxesValues = null)
        {

            if (Permission >= TreeEditorInterface.ePermission.DirectAccess)
            {
                if (iAxesValues == null)
                    iAxesValues = vHandler.AxesValues.ToList();

                vHandler.MoveMachine(iAxesValues, redrawScene: true, burstMove: false);
            }
            
        }

        /// <summary>
        /// Needs DirectAccess and a selected node with tool data. Activating places the tool frame
        /// at its stored placement; deactivating places it at a fixed matrix built from the vector
        /// (0,1,0,0) and Math.PI.
        /// </summary>
        public void ActivateTLengthCorr(bool activate)
        {
            if (Permission >= TreeEditorInterface.ePermission.DirectAccess)
            {
                if (activate)
                    CallAsyncCMD(new AsyncCMDSetFramePlacement(VirtualSelected.Tool.FrameID, VirtualSelected.Tool.FramePlace));
                else
                    CallAsyncCMD(new AsyncCMDSetFramePlacement(VirtualSelected.Tool.FrameID, new matH4(new vecH4(0, 1, 0, 0), Math.PI)));
            }
        }

        /// <summary>
        /// Finds the STL geometry with the given shape ID inside its parent link and queues a color
        /// change; nothing happens when the link or the shape ID is not found.
        /// </summary>
        public void ColorSTL(Color iNewColor, int iSTLID = -1)
        {
            if (iSTLID == -1 && !SelectedIsNull()) iSTLID = VirtualSelected.CustomID;
            int iLinkID = vHandler.GetParentLinkNode(iSTLID);
            RIGID_BODY_NET_2 link = vLoader.GetRigidBody(iLinkID);
            if (link != null)
            {
                IEnumerable<STL_GEOM_NET_2> chosenGm = link.RB_STLGeoms.Where(geom => geom.STL_Shape_ID == iSTLID);
                STL_GEOM_NET_2 chosenGeom = new STL_GEOM_NET_2();
                if (chosenGm.Count() > 0)
                {
                    chosenGeom = chosenGm.First();
                    CallAsyncCMD(new AsyncCMDSTLColor(chosenGeom, iNewColor));
                }
            }

        }

        /// <summary>
        /// With no selection SelectedID is -1, and that value is passed to the loader as is.
        /// </summary>
        public AXIS_JOINT_NET GetSelectedAxis()
        {
            return vLoader.GetAxisJoint(SelectedID);
        }

        /// <summary>
        /// Collects a joint's properties into a new props object. The stored center point is
        /// relative to the joint's first child link and is converted into the frame of the
        /// rotation-center link; when no such link is set the fallback is that first child, the two
        /// world matrices cancel, and RotCenter equals the stored point. Limits, label, order and
        /// offset are filled only for revolute and prismatic joints.
        /// </summary>
        public JointData.JointProps GetJointData(NodeView iNode = null)
        {
            JointData.JointProps res = new JointData.JointProps();
            if (iNode == null && VirtualSelected != null) iNode = VirtualSelected;
            if (iNode != null)
            {
                AXIS_JOINT_NET temp = vLoader.GetAxisJoint(iNode.CustomID);
                TrNodeTypeNet nodeT = vHandler.GetTrNodeType(iNode.CustomID);
                if (temp != null)
                {
                    int rCenterLinkID = iNode.JD.RCenterNodeID;
                    // First requires the joint to have at least one child node; Enumerable.First
                    // throws on an empty array.
                    int fixID = vHandler.GetChildrenNodeIDs(iNode.CustomID).First();
                    if (rCenterLinkID < 0) rCenterLinkID = fixID;
                    matH4 revWrl = vHandler.GetNodeWORLDTransformation(rCenterLinkID).Inverse();
                    matH4 fixWrl = vHandler.GetNodeWORLDTransformation(fixID);
                    matH4 noLoc = revWrl * fixWrl * TransformCalc.AbcToMatr(temp.JOINT_CENTER_POINT);
                    res.Axis = iNode.JD.GetOri();
                    res.AxisDir = iNode.JD.AxisDir;
                    res.RotCenter = new double[] { noLoc.w.x, noLoc.w.y, noLoc.w.z };
                    // Without a rotation-center frame all three corner slots are reported as None.
                    res.RotCenterCorner = iNode.JD.HasRotCenterFrame ? iNode.JD.RCenter.SelectedCorner : new eCorner[] {eCorner.None,eCorner.None, eCorner.None };
                    if(nodeT == TrNodeTypeNet.NODE_REVOLUTE_JOINT)
                    {
                        res.Limits = ((AXIS_ROTATIONAL_NET)temp).JOINT_LIMITS;
                        res.Label = ((AXIS_ROTATIONAL_NET)temp).JOINT_LABEL;
                        res.Order = ((AXIS_ROTATIONAL_NET)temp).JOINT_ORDER;
                        res.Offset = ((AXIS_ROTATIONAL_NET)temp).JOINT_OFFSET;
                    }
                    else if(nodeT == TrNodeTypeNet.NODE_PRISM_JOINT)
                    {
                        res.Limits = ((AXIS_TRANSLATIONAL_NET)temp).JOINT_LIMITS;
                        res.Label = ((AXIS_TRANSLATIONAL_NET)temp).JOINT_LABEL;
                        res.Order = ((AXIS_TRANSLATIONAL_NET)temp).JOINT_ORDER;
                        res.Offset = ((AXIS_TRANSLATIONAL_NET)temp).JOINT_OFFSET;
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Applies only the parts of the props whose flags or values are set, each independently.
        /// Limit and label changes raise the slider refresh event, and rotation-center changes also
        /// move the center frame in the scene. After the fallback the node must be non-null and
        /// have an axis joint.
        /// </summary>
        public void SetAxisJoint(JointData.JointProps iProps, NodeView iNode = null)
        {
            if (iNode == null && !SelectedIsNull()) iNode = VirtualSelected;
            AXIS_JOINT_NET temp = vLoader.GetAxisJoint(iNode.CustomID);
            TrNodeTypeNet nodeT = vHandler.GetTrNodeType(iNode.CustomID);
            
            if (iProps.LimitSet)
            {
                if (nodeT == TrNodeTypeNet.NODE_PRISM_JOINT)
                {
                    ((AXIS_TRANSLATIONAL_NET)temp).JOINT_LIMITS = iProps.Limits;
                }
                if (nodeT == TrNodeTypeNet.NODE_REVOLUTE_JOINT)
                {
                    ((AXIS_ROTATIONAL_NET)temp).JOINT_LIMITS = iProps.Limits;
                }
                EventRefreshSlidersReqFire();
            }
                

            if (iProps.AxisDir != eAxisDir.None)
            {
                iNode.JD.SetAxis(iProps.AxisDir);
            }

            if (iProps.Axis != null)
            {
                iNode.JD.SetOri(iProps.Axis);
            }


            // The stored joint orientation is the RPY of the axis matrix on its own, so it stays
            // relative to the joint rather than to the world.
            if (iProps.AxisSet)
            {
                int fixLinkID = vHandler.GetChildrenNodeIDs(iNode.CustomID).First();
                matH4 fixEndWRL = vHandler.GetNodeWORLDTransformation(fixLinkID);
                matH4 end = TransformCalc.AxisToMatr(iNode.JD.GetOri());
                TransformCalc noLoc = TransformCalc.MatrToRpy(fixEndWRL * end);
                TransformCalc oriEnd = TransformCalc.MatrToRpy(end);
                temp.JOINT_ORIENTATION = new double[] { oriEnd.A, oriEnd.B, oriEnd.C };
            }
               
            // An explicit center point takes precedence; corners are used only when no point is
            // given, and then need the rotation-center link's bounding box.
            if(iProps.RotCenter != null || iProps.RotCenterCorner != null)
            {
                matH4 newCenter = new matH4();
                int rotPointLinkID = iNode.JD.RCenterNodeID;//Absolute ID
                int fixLinkID = vHandler.GetChildrenNodeIDs(iNode.CustomID).First();
                if (rotPointLinkID < 0) rotPointLinkID = fixLinkID;
                RIGID_BODY_NET_2 rotPointLink = vLoader.GetRigidBody(rotPointLinkID);
                bool changed = false;
                
                if (iProps.RotCenter != null)
                {
                    iNode.JD.SetLocalCenter(iProps.RotCenter);
                    newCenter = TransformCalc.AbcToMatr(iProps.RotCenter);
                    changed = true;
                }
                else
                {
                    double[,] bbox = new double[3,2];
                    if (rotPointLink != null)
                    {
                        bbox = rotPointLink.RB_Geometry_BBox;

                        double[] newFrameTrafo = iNode.JD.RCenter.FrameTrafo.FlatMatrix();

                        // Each non-None corner slot i writes coordinate i of the corner point into
                        // flat index i*4+3 of the current center trafo: slot 0 to index 3, slot 1
                        // to 7, slot 2 to 11. None slots keep their value.
                        for (int i = 0; i < iProps.RotCenterCorner.Length; i++)
                        {

                            if (iProps.RotCenterCorner[i] != eCorner.None)
                            {
                                iNode.JD.RCenter.SetSelectedCorner(iProps.RotCenterCorner[i]);
                                double[] movePt = iNode.JD.RCenter.GetSelectedPt(bbox);

                                newFrameTrafo[i * 4 + 3] = movePt[i];

                                changed = true;
                            }
                        }
                        newCenter = new matH4(newFrameTrafo);


                    }

                }

                // The inverse of the conversion in GetJointData: fix⁻¹·rot·center expresses the
                // center in the first child link's frame before storing it on the joint.
                if (changed)
                {
                    matH4 revMatr = vHandler.GetNodeWORLDTransformation(rotPointLinkID);
                    matH4 fixMatr = vHandler.GetNodeWORLDTransformation(fixLinkID).Inverse();
                    matH4 noLoc = fixMatr * revMatr * newCenter;
                    temp.JOINT_CENTER_POINT = new double[] { noLoc.w.x, noLoc.w.y, noLoc.w.z };

                    CallAsyncCMD(new AsyncCMDSetFramePlacement(iNode.JD.RCenter.ID, newCenter));
                    iNode.JD.RCenter.SetFrameTrafo(newCenter);

                    // The corner state is recomputed only when an explicit point was given, since
                    // a corner choice already set it.
                    if (rotPointLink != null && iProps.RotCenter != null)
                        iNode.JD.RCenter.UpdateSelectedPt(rotPointLink.RB_Geometry_BBox);
                }
            }

            if (iProps.LabelSet)
            {
                if (nodeT == TrNodeTypeNet.NODE_PRISM_JOINT)
                    ((AXIS_TRANSLATIONAL_NET)temp).JOINT_LABEL = iProps.Label;
                if (nodeT == TrNodeTypeNet.NODE_REVOLUTE_JOINT)
                    ((AXIS_ROTATIONAL_NET)temp).JOINT_LABEL = iProps.Label;
                
                EventRefreshSlidersReqFire();
            }

            if (iProps.OrderSet)
            {
                if (nodeT == TrNodeTypeNet.NODE_PRISM_JOINT)
                    ((AXIS_TRANSLATIONAL_NET)temp).JOINT_ORDER = iProps.Order;
                if (nodeT == TrNodeTypeNet.NODE_REVOLUTE_JOINT)
                    ((AXIS_ROTATIONAL_NET)temp).JOINT_ORDER = iProps.Order;
            }

            if (iProps.OffsetSet)
            {
                if (nodeT == TrNodeTypeNet.NODE_PRISM_JOINT)
                    ((AXIS_TRANSLATIONAL_NET)temp).JOINT_OFFSET = iProps.Offset;
                if (nodeT == TrNodeTypeNet.NODE_REVOLUTE_JOINT)
                    ((AXIS_ROTATIONAL_NET)temp).JOINT_OFFSET = iProps.Offset;
            }



        }

        /// <summary>
        /// Does nothing until the highlight helper exists; iReset is passed straight through to it.
        /// </summary>
        public void SetSelectedSTLColor(bool iReset = true)
        {
            if (stlColoring != null) stlColoring.RS_SelectedSTL(iReset);

        }


        /// <summary>
        /// Restores frames from a saved node snapshot onto the node currently in the tree with the
        /// same ID.
        /// </summary>
        public bool UndoDeleteFrame(bool iIsReference, NodeMeasData iNode)
        {
            NodeView current = _methods.pGetNodeByAnyID(iNode.ID);
            return UndoDeleteFrame(iIsReference, iNode, current);
        }

        #region Reverse measured data when undoing
        /// <summary>
        /// Restores frames in a fixed order: reference, then measure point, then subtree measure
        /// point. The reference comes first because AddMeasurePoint computes the initial measured
        /// pose from the reference. Each restored frame is moved back to its saved offset, and the
        /// saved measurement values are copied over. Returns true if any part was restored.
        /// </summary>
        private bool UndoDeleteFrame(bool iIsReference, NodeMeasData iNode, NodeView iCurrent)
        {
            bool r = false;
            if (iIsReference)
            {
                NodeView refN = _methods.pGetNodeByAnyID(iNode.ED.RefData.Node.CustomID);
                int refrIndex = SelectReference(refN, iCurrent);
                if(refrIndex > -1)
                {
                    // Frames for nodes other than the selected one receive an activate command
                    // with false.
                    if(SelectedID != iCurrent.CustomID)
                    CallAsyncCMD(new AsyncCMDActivateFrameNode(refrIndex, false));
                    // The saved offset is converted back to ABC so that MoveFrame's value path can
                    // reapply it.
                    MoveFrame(true, iCurrent, eCorner.None, new ChangedValue(eAxis.None, TransformCalc.MatrToRpy(iNode.ED.RefData.Frame.FrameTrafo)));
                    r = true;
                }   
            }

            if(iNode.ED.MeasData.HasFrame)
            {
                int measIndex = AddMeasurePoint(iCurrent);
                if(measIndex > -1)
                {
                    if(SelectedID != iCurrent.CustomID)
                    CallAsyncCMD(new AsyncCMDActivateFrameNode(measIndex, false));
                    MoveFrame(false, iCurrent, eCorner.None, new ChangedValue(eAxis.None, TransformCalc.MatrToRpy(iNode.ED.MeasData.Frame.FrameTrafo)));

                    // Copied after MoveFrame because MoveFrame rewrites the measured
                    // transformation when it moves the frame.
                    iCurrent.ED.MeasData.Frame.SetTrafo(iNode.ED.MeasData.Frame.Transformation);
                    iCurrent.ED.MeasData.FrameSet = iNode.ED.MeasData.FrameSet;
                    iCurrent.ED.MeasData.MeasFinished = iNode.ED.MeasData.MeasFinished;
                    r = true;
                }
            }

            if(iNode.SD.MeasNode != null)
            {
                NodeView measN = _methods.pGetNodeByAnyID(iNode.SD.MeasNode.CustomID);
                int index = SelectSubtreeMeasPoint(measN, iCurrent);
                if(index > -1)
                {
                    if (SelectedID != iCurrent.CustomID)
                    CallAsyncCMD(new AsyncCMDActivateFrameNode(index, false));
                    MoveFrame(false, iCurrent, eCorner.None, new ChangedValue(eAxis.None, TransformCalc.MatrToRpy(iNode.ED.MeasData.Frame.FrameTrafo)));

                    iCurrent.ED.MeasData.Frame.SetTrafo(iNode.ED.MeasData.Frame.Transformation);
                    iCurrent.ED.MeasData.FrameSet = iNode.ED.MeasData.FrameSet;
                    iCurrent.ED.MeasData.MeasFinished = iNode.ED.MeasData.MeasFinished;
                    r = true;
                }
            }
            return r;
        }

        /// <summary>
        /// Walks every root of the saved tree depth first and restores references and subtree
        /// measure points that the current tree lacks. It always returns true.
        /// </summary>
        public bool RecreateMeasElements(NodeTreeView iPrevTreeState)
        {
            if(iPrevTreeState != null)
            {
                for (int i = 0; i < iPrevTreeState.RootNodes.Count; i++)
                {
                    NodeView root = iPrevTreeState.RootNodes[i].GetFirstNode();
                    DoRecoverMeas(root);
                    RecoverMeas(root);
                }
                    
            }

            return true;
        }

        /// <summary>
        /// Recursive pre-order walk; each child is restored before its own children.
        /// </summary>
        private void RecoverMeas(NodeView iNode)
        {
            if (iNode != null)
            {
                NodeView[] nodes = iNode.GetChildren();

                for (int i = 0; i < nodes.Length; i++)
                {
                    NodeView child = nodes[i];
                    DoRecoverMeas(child);
                    RecoverMeas(child);
                }
            }
        }

        /// <summary>
        /// Only nodes that had a reference in the snapshot are handled. The reference path of
        /// UndoDeleteFrame also restores the measure point and subtree measure point; the second
        /// call covers a subtree measure point missing while the reference exists. The cast to
        /// NodeMeasData throws if the node is of another type.
        /// </summary>
        private void DoRecoverMeas(NodeView iNode)
        {
            if (iNode != null)
            {
                if (iNode.ED.RefData.Exists)
                {
                    NodeView cur = _methods.pGetNodeByAnyID(iNode.CustomID);
                    if (!cur.ED.RefData.Exists)
                    {
                        UndoDeleteFrame(true, (NodeMeasData)iNode, cur);
                    }
                    if (iNode.SD.MeasNode != null && cur.SD.MeasNode == null)
                    {
                        UndoDeleteFrame(false, (NodeMeasData)iNode, cur);
                    }
                }
            }
        }
        #endregion

        #region Naming
        /// <summary>
        /// The rigid-body graph is rebuilt only when the rename command reports success.
        /// </summary>
        public bool SetNodeName(int iNodeID, string iName)
        {
            bool set = CallAsyncCMD(new AsyncCMDSetNodeName(iNodeID, iName));
            if(set)
                CallAsyncCMD(new AsyncCMDRebuildRigidBodyGraph());
            return set;
            
        }
        #endregion
        #endregion
        #endregion

        #region Internal methods
        /// <summary>
        /// Fires synchronously on the calling thread; nothing happens without subscribers.
        /// </summary>
        private void EventRefreshSlidersReqFire()
        {
            if (RefreshSlidersReq != null) RefreshSlidersReq();
        }

        /// <summary>
        /// Creates a temporary frame and the matching editor data. Callers use frame type 0 for a
        /// reference, 1 for a measure point, 2 for a subtree measure point and 3 for a rotation
        /// center. A tool used as reference, and a stock tool for any other type, gets int.MaxValue
        /// instead of a new scene frame. Returns the frame index or -1 on failure.
        /// </summary>
        private int AddFrame(int frameType, NodeView iNode, NodeView refNode = null)
        {
            int res = -1;


            // Tools and stock tools already carry their own frame, so int.MaxValue marks the
            // result as valid without adding one.
            if (refNode != null && refNode.NType == eNodeType.Tool) res = int.MaxValue;
            else if (iNode != null && iNode.IsStockTool() && frameType > 0)
            {
                res = int.MaxValue;

            }
            else
            {
                int parentID = -1;
                if (iNode != null)
                    parentID = iNode.SceneID; //for a new element, reference or measure point, create child of current link
                if (frameType == 0 && refNode != null) parentID = refNode.SceneID; //attach new reference to node the reference is taken from
                else if (frameType == 2) parentID = iNode.SD.MeasNode.SceneID; //attach new measure point to measured node - including his measure point, which should be deleted before
                else if (frameType == 3 && iNode != null) parentID = vHandler.GetChildrenNodeIDs(iNode.SceneID).First();

                res = CallAsyncCMD(new AsyncCMDAddFrame(parentID, TemporaryNodeVisuals.GetNodeSize()));

            }

            // The int.MaxValue tool result also reaches this block, so the editor data is created
            // for tools as well.
            if (res > -1)
            {
                if(SelectedID != iNode.CustomID)
                CallAsyncCMD(new AsyncCMDActivateFrameNode(res, false));
                if (frameType == 0)
                {
                    if (refNode != null)
                    {
                        iNode.ED.CreateRefPt(res, refNode);
                        // A stock tool with a reference also gets a measure point; that recursive
                        // call hits the stock-tool branch and yields int.MaxValue.
                        if (iNode.IsStockTool()) AddFrame(1, iNode);
                    }
                    else Message = "Reference element must be given!";
                }

                else if (frameType < 3)
                {
                    iNode.ED.CreateMeasPt(res);
                    // The measured transformation starts at the body's current pose relative to
                    // its reference, so the first entered value begins from where the body is.
                    matH4 evaluatedTrafo = GetBodyPosition(iNode);
                    iNode.ED.MeasData.Frame.SetTrafo(evaluatedTrafo);
                    if (frameType == 2)
                    {
                        // Records the measured element's pose relative to the subtree joint's
                        // parent: subW⁻¹·curW·curT.
                        matH4 curW = vHandler.GetNodeWORLDTransformation(vHandler.GetParentNodeID(iNode.SD.MeasNode.CustomID));
                        matH4 subW = vHandler.GetNodeWORLDTransformation(vHandler.GetParentNodeID(iNode.CustomID));
                        matH4 curT = vHandler.GetNodeTransformation(iNode.SD.MeasNode.CustomID);
                        iNode.SD.TransformationChanged(subW.Inverse() * curW * curT);
                    }
                }
                else if(frameType == 3)
                {
                    RIGID_BODY_NET_2 rb = vLoader.GetRigidBody(vHandler.GetChildrenNodeIDs(iNode.CustomID).First());
                    // Without a rigid body under the joint, the center is built from an all-zero
                    // 3×2 box.
                    double[,] bbox = new double[3, 2];
                    if (rb != null) bbox = rb.RB_Geometry_BBox;
                    iNode.JD.CreateRCenter(res, bbox);
                }

            }

            return res;


        }

        /// <summary>
        /// Removes scene frames and then clears editor data. The measure frame goes when present or
        /// when a subtree element is measured, the reference frame only when asked, and the
        /// rotation center whenever one exists, in which case the method returns at once without
        /// clearing data. r reflects only the last removal command sent.
        /// </summary>
        private bool DeleteFrame(NodeView iNode, bool isReference)
        {
            bool r = false;
            if (iNode != null)
            {
                // Tool frames are never removed, but a Tool node still has its data cleared below.
                if(iNode.NType != eNodeType.Tool) //tool frames are part of stl element and should not be deleted
                {
                    if (iNode.ED.MeasData.HasFrame || iNode.SD.MeasNode != null)
                    {
                        r = CallAsyncCMD(new AsyncCMDRemoveFrame(iNode.ED.MeasData.Frame.ID));
                    }

                    if (isReference) {
                        r = CallAsyncCMD(new AsyncCMDRemoveFrame(iNode.ED.RefData.Frame.ID));
                    }

                    if (iNode.JD.RCenter != null)
                    {
                        r = CallAsyncCMD(new AsyncCMDRemoveFrame(iNode.JD.RCenter.ID));
                        return r;
                    }
                    
                }

            }
            // Data is cleared when a removal succeeded or the node is a Tool; the reference itself
            // is cleared only when isReference is set.
            if (r || iNode.NType == eNodeType.Tool)
            {
                r = true;
                if (isReference)
                {

                    iNode.ED.ClearReferenceData();
                }
                iNode.ED.ClearMeasureDate();
                iNode.SD.ClearMeasuredElement();
            }
            return r;
        }

        /// <summary>
        /// Moves a node's reference to another node while keeping the measured pose. The old
        /// reference frame is removed and a new one added when the node changes. The measured
        /// transformation becomes before⁻¹·oldRefWorld·oldFrame·T, so the same world pose is
        /// expressed against the new reference. Returns 0 on success, including for tools, or -1
        /// when no reference exists or none is given.
        /// </summary>
        private int ChangeReference(NodeView iMeasured, NodeView iNewRef)
        {
            int res = -1;
            if (iMeasured.ED.RefData.Exists && iNewRef != null)
            {
                matH4 before = new matH4();
                EditorData ED = iMeasured.ED;
                matH4 thisM = vHandler.GetNodeWORLDTransformation(iNewRef.SceneID);
                // For tool references the world matrix is rebuilt from its w components alone,
                // dropping the orientation.
                if (ED.RefData.IsTool) thisM = new matH4(thisM.w.x, thisM.w.y, thisM.w.z);
                before = thisM;

                if (iMeasured.ED.RefData.Node.CustomID != iNewRef.CustomID)
                {
                    if(!iMeasured.ED.RefData.IsTool)
                        CallAsyncCMD(new AsyncCMDRemoveFrame(iMeasured.ED.RefData.Frame.ID));


                    if (iNewRef.NType != eNodeType.Tool)
                    {

                        res = CallAsyncCMD(new AsyncCMDAddFrame(iNewRef.SceneID, TemporaryNodeVisuals.GetNodeSize()));
                        if (SelectedID != iMeasured.CustomID)
                        CallAsyncCMD(new AsyncCMDActivateFrameNode(res, false));
                    }
                    else res = int.MaxValue;
                }
                else before *= ED.RefData.Frame.FrameTrafo;
                if (ED.MeasData.HasFrame)
                {
                    matH4 measTr = ED.MeasData.Frame.Transformation;
                    matH4 newW = new matH4();
                    // RefData still points to the old reference here, because CreateRefPt runs
                    // only afterwards; that is what lets newW describe the old frame.
                    if (ED.RefData.IsTool) measTr = vHandler.GetNodeWORLDTransformation(iMeasured.SceneID);
                    else newW = vHandler.GetNodeWORLDTransformation(ED.RefData.Node.SceneID) * ED.RefData.Frame.FrameTrafo;
                    matH4 changed = before.Inverse() * newW * measTr;
                    ED.MeasData.Frame.SetTrafo(changed);
                }

                // The reference record is replaced only for a different node, using the new frame
                // index or int.MaxValue for tools.
                if (iMeasured.ED.RefData.Node.CustomID != iNewRef.CustomID)
                    iMeasured.ED.CreateRefPt(res, iNewRef);




                res = 0;

            }
            return res;
        }

        /// <summary>
        /// Stores the entered value as the measured transformation, then moves the body so its
        /// measure frame matches it. Tool references use per-axis logic; otherwise the target is
        /// the parent node, or TrafoHolder when set. Transform objects get a new node
        /// transformation, link objects change the STL matrix and move the measure frame, and any
        /// other type only triggers the rebuild.
        /// </summary>
        private void MoveBodyMeasured(int moveThisID, EditorData iED, ChangedValue changedVal)
        {
            iED.MeasData.Frame.SetTrafo(TransformCalc.AbcToMatr(changedVal.Value));
            
            if (iED.RefData.IsTool)
                MoveBodyWithToolRef(moveThisID, iED, changedVal);
            else
            { 
                int moveNode = vHandler.GetParentNodeID(moveThisID);
                if (iED.MeasData.TrafoHolder > -1) moveNode = iED.MeasData.TrafoHolder;
                matH4 frameTrafo = new matH4();
                matH4 newM = CalcTrafo(moveThisID, iED, ref frameTrafo);
                TrNodeTypeNet nodeType = vHandler.GetTrNodeType(moveNode);
                if (nodeType == TrNodeTypeNet.NODE_EX_TRANSFORM_OBJECT)
                {
                    int subTreeElement = moveNode;//Do not use link element if measured property is given to subtree element directly
                    CallAsyncCMD(new AsyncCMDSetNodeTransformation(subTreeElement, newM));
                }
                else if (nodeType == TrNodeTypeNet.NODE_LINK_OBJECT)
                {

                    int linkEl = vHandler.GetParentLinkNode(moveThisID);
                    RIGID_BODY_NET_2 rB = vLoader.GetRigidBody(linkEl);
                    // First throws if the link has no STL with this shape ID.
                    STL_GEOM_NET_2 moveIt = rB.RB_STLGeoms.Where(geom => geom.STL_Shape_ID == moveThisID).First();
                    moveIt.ChangeMatrix(newM);
                    CallAsyncCMD(new AsyncCMDSetFramePlacement(iED.MeasData.Frame.ID, frameTrafo));
                }
            }
            
            CallAsyncCMD(new AsyncCMDRebuildRigidBodyGraph());
            CallAsyncCMD(new AsyncCMDRebuildCollisionScene());
        }

        /// <summary>
        /// Solves for the local matrix that puts the measure frame at the measured pose. The goal
        /// world pose is refWorld·refFramePlacement·frAxis; it is pulled into the parent of the
        /// node being written and the measure-frame offset and child offset are removed. With no
        /// reference node (ID of 0 or less), the reference matrices stay as constructed. Other
        /// parent types set the message and return a fresh matrix.
        /// </summary>
        private matH4 CalcTrafo(int moveThisID, EditorData iED, ref matH4 frameTrafo)
        {
            int nodeID = moveThisID;
            int parentAbs = vHandler.GetParentNodeID(nodeID);
            TempFrameData frame = iED.MeasData.Frame;
            matH4 frAxis = frame.Transformation;
            int refNodeID = iED.RefData.Node.CustomID;
            matH4 refFrPl = new matH4();

            matH4 refNodeW = new matH4();
            if (refNodeID > 0)
            {
                refFrPl = vNode.GetFramePlacement(iED.RefData.Frame.ID);
                refNodeW = vHandler.GetNodeWORLDTransformation(refNodeID);
            }

            switch (vHandler.GetTrNodeType(parentAbs))
            {
                case TrNodeTypeNet.NODE_REVOLUTE_JOINT:
                case TrNodeTypeNet.NODE_PRISM_JOINT:
                case TrNodeTypeNet.NODE_EX_TRANSFORM_OBJECT:
                    nodeID = parentAbs;
                    if (iED.MeasData.TrafoHolder > -1) nodeID = iED.MeasData.TrafoHolder;


                    int fixLinkRel = vHandler.GetParentNodeID(nodeID);
                    matH4 nodeTrafo = iED.MeasData.Frame.FrameTrafo;
                    matH4 fixLinkW = vHandler.GetNodeWORLDTransformation(fixLinkRel);
                    // The moved node's pose relative to the node being written, so that a node
                    // sitting between them keeps its own offset.
                    matH4 revLinkW = vHandler.GetNodeWORLDTransformation(nodeID).Inverse() * vHandler.GetNodeWORLDTransformation(moveThisID);
                    matH4 nTI = (nodeTrafo).Inverse();
                    matH4 fixI = fixLinkW.Inverse();
                    matH4 refN = refFrPl.Inverse();
                    matH4 refNW = refNodeW.Inverse();
                    matH4 revI = revLinkW.Inverse();
                    // fix⁻¹·refWorld·refFrame·measured·frameOffset⁻¹·childOffset⁻¹ gives the new
                    // local matrix of the joint or transform node.
                    matH4 goalM = fixI * refNodeW * refFrPl * frAxis * nTI * revI;
                    frameTrafo = goalM;
                    return goalM;

                case TrNodeTypeNet.NODE_LINK_OBJECT:
                    nodeID = moveThisID;
                    int rigidBodyAbs = vHandler.GetParentLinkNode(moveThisID);
                    matH4 stlFT = iED.MeasData.Frame.FrameTrafo;
                    matH4 STLRelative = stlFT.Inverse();
                    matH4 rigidBodyW = vHandler.GetNodeWORLDTransformation(rigidBodyAbs);
                    matH4 rigidBodyWI = rigidBodyW.Inverse();
                    matH4 stlGoalM = rigidBodyWI * refNodeW * refFrPl * frAxis * STLRelative;
                    // For STLs, the frame placement is the new STL matrix times the frame's offset
                    // on the STL, matching MoveBody.
                    frameTrafo = stlGoalM * iED.MeasData.Frame.FrameTrafo;

                    return stlGoalM;

                default:
                    Message = "Transformation on node of invalid type!";
                    return new matH4();
            }
        }

        /// <summary>
        /// Tool-reference counterpart of the non-tool branch in MoveBodyMeasured, with the same
        /// choice of target node and the same handling per node type.
        /// </summary>
        private void MoveBodyWithToolRef(int moveThisID, EditorData iED, ChangedValue changedVal)
        {
            int nodeID = moveThisID;
            int stlLinkID = vHandler.GetParentLinkNode(moveThisID);
            int parentAbs = vHandler.GetParentNodeID(nodeID);//Parent element
            if (iED.MeasData.TrafoHolder > -1) parentAbs = iED.MeasData.TrafoHolder;

            matH4 frameTrafo = new matH4();
            matH4 evaluatedTrafo = CalcTrafoWithToolRef(moveThisID, iED, changedVal, ref frameTrafo);
            TrNodeTypeNet nodeType = vHandler.GetTrNodeType(parentAbs);
            if (nodeType == TrNodeTypeNet.NODE_EX_TRANSFORM_OBJECT)
                CallAsyncCMD(new AsyncCMDSetNodeTransformation(parentAbs, evaluatedTrafo));
            else if (nodeType == TrNodeTypeNet.NODE_LINK_OBJECT)
            {
                // First throws when the link holds no STL with this shape ID.
                STL_GEOM_NET_2 moveIt = vLoader.GetRigidBody(stlLinkID).RB_STLGeoms.Where(geom => geom.STL_Shape_ID == nodeID).First();
                moveIt.ChangeMatrix(evaluatedTrafo);
                CallAsyncCMD(new AsyncCMDSetFramePlacement(iED.MeasData.Frame.ID, frameTrafo));
            }
            
        }

        /// <summary>
        /// Moves a subtree joint so that the element it measures reaches the entered value. The
        /// goal is solved for the measured element, then carried over to the subtree node as
        /// myParent⁻¹·parentW·evaluated·myW⁻¹·myT. With a tool reference only the edited axis
        /// changes: X, Y or Z replace one coordinate, and A, B or C replace the orientation while
        /// keeping the position.
        /// </summary>
        private void MoveSubtree(NodeView node, ChangedValue changedVal)
        {

            if(node != null && node.NType == eNodeType.SubTreeJoint && node.SD.MeasNode != null)
            {
                node.ED.MeasData.Frame.SetTrafo(TransformCalc.AbcToMatr(changedVal.Value));

                matH4 evaluated = new matH4();
                matH4 frameTrafo = new matH4();
                bool iWithTool = node.ED.RefData.Exists && node.ED.RefData.IsTool;

                if (iWithTool)
                    evaluated = CalcTrafoWithToolRef(node.SD.MeasNode.CustomID, node.ED, changedVal, ref frameTrafo);
                else
                    evaluated = CalcTrafo(node.SD.MeasNode.CustomID, node.ED, ref frameTrafo);

                // The goal from CalcTrafo is local to the measured element's grandparent, so that
                // node's world matrix is used to bring it into world space.
                int parentAbs = vHandler.GetParentNodeID(vHandler.GetParentNodeID(node.SD.MeasNode.CustomID));
                matH4 parentW = vHandler.GetNodeWORLDTransformation(parentAbs);
                matH4 myParent = vHandler.GetNodeWORLDTransformation(vHandler.GetParentNodeID(node.CustomID));
                matH4 oldW = vHandler.GetNodeTransformation(node.CustomID);
                matH4 myW = vHandler.GetNodeWORLDTransformation(vHandler.GetParentNodeID(node.SD.MeasNode.CustomID));
                matH4 myT = vHandler.GetNodeWORLDTransformation(node.CustomID);

                matH4 changedW = new matH4();
                if (iWithTool)
                {
                    matH4 l = (myParent.Inverse()) * parentW * evaluated * (myW.Inverse()) * myT;
                    matH4 WDWL = myParent.Inverse();
                    // Zeroing the position of the inverted parent leaves its rotation alone, so X,
                    // Y and Z entries are measured along the parent's axes without its offset.
                    WDWL.w.x = 0;
                    WDWL.w.y = 0;
                    WDWL.w.z = 0;
                    matH4 WDWLI = WDWL.Inverse();
                    matH4 soll = WDWLI * l;
                    matH4 newW = WDWLI * oldW;
                    changedW = new matH4(oldW);
                    switch (changedVal.Axis)
                    {
                        case eAxis.X:
                            newW.w.x = soll.w.x;
                            changedW = WDWL * newW;
                            break;
                        case eAxis.Y:
                            newW.w.y = soll.w.y;
                            changedW = WDWL * newW;
                            break;
                        case eAxis.Z:
                            newW.w.z = soll.w.z;
                            changedW = WDWL * newW;
                            break;
                        case eAxis.A:
                        case eAxis.B:
                        case eAxis.C:
                            changedW = new matH4(l);
                            changedW.w.x = oldW.w.x;
                            changedW.w.y = oldW.w.y;
                            changedW.w.z = oldW.w.z;
                            break;
                    }
                }
                else
                {
                    changedW = myParent.Inverse() * parentW * evaluated * (myW.Inverse()) * myT;
                }
                //Move subtree element
                CallAsyncCMD(new AsyncCMDSetNodeTransformation(node.CustomID, changedW));
                // The subtree data is told the new transformation so its stored pose matches the
                // scene.
                node.SD.TransformationChanged(changedW);
                

                CallAsyncCMD(new AsyncCMDRebuildRigidBodyGraph());
                CallAsyncCMD(new AsyncCMDRebuildCollisionScene());
            }
        }

        /// <summary>
        /// Computes a target matrix for a body measured against a tool, changing only the edited
        /// axis. The tool frame position, with w scaled by the diagonal entries (an x.x of -1 flips
        /// w.x), gives a translation-only tool matrix. The measured translation is negated, so
        /// (10,0,0) becomes (-10,0,0). X, Y or Z replace one coordinate in the tool's rotated
        /// frame; A, B or C take the full orientation but keep the old position.
        /// </summary>
        private matH4 CalcTrafoWithToolRef(int moveThisID, EditorData iED, ChangedValue changedVal, ref matH4 frameTrafo)
        {
            int nodeID = moveThisID;
            int stlLinkID = vHandler.GetParentLinkNode(moveThisID);
            int parentAbs = vHandler.GetParentNodeID(nodeID);//Parent element
            if (iED.MeasData.TrafoHolder > -1) parentAbs = iED.MeasData.TrafoHolder;

            matH4 toolW = vHandler.GetNodeWORLDTransformation(iED.RefData.Node.CustomID);
            int toolFrameID = _methods.pGetToolFrameID(iED.RefData.Node.CustomID);
            matH4 toolFrplacement = vNode.GetFramePlacement(toolFrameID);

            toolFrplacement.w.x *= toolFrplacement.x.x;
            toolFrplacement.w.y *= toolFrplacement.y.y;
            toolFrplacement.w.z *= toolFrplacement.z.z;

            matH4 toolFrMatr = toolW * toolFrplacement;
            toolFrMatr = new matH4(toolFrMatr.w.x, toolFrMatr.w.y, toolFrMatr.w.z);

            matH4 oldW = vHandler.GetNodeTransformation(parentAbs);

            matH4 frAxis = new matH4(iED.MeasData.Frame.Transformation.FlatMatrix());
            frAxis.w.x *= -1;
            frAxis.w.y *= -1;
            frAxis.w.z *= -1;
            matH4 WAx = new matH4();
            matH4 AxI = new matH4();
            matH4 AxW = new matH4();
            matH4 WW = new matH4();
            // Parent types other than joints, transform objects and links leave WAx, AxW and WW as
            // constructed.
            switch (vHandler.GetTrNodeType(parentAbs))
            {
                case TrNodeTypeNet.NODE_REVOLUTE_JOINT:
                case TrNodeTypeNet.NODE_PRISM_JOINT:
                case TrNodeTypeNet.NODE_EX_TRANSFORM_OBJECT:
                    AxW = vNode.GetFramePlacement(iED.MeasData.Frame.ID);
                    WW = vHandler.GetNodeWORLDTransformation(parentAbs).Inverse() * vHandler.GetNodeWORLDTransformation(moveThisID);
                    matH4 parentNodeWORLDTransformationInverse = vHandler.GetNodeWORLDTransformation(vHandler.GetParentNodeID(parentAbs)).Inverse();
                    WAx = parentNodeWORLDTransformationInverse;
                    break;
                case TrNodeTypeNet.NODE_LINK_OBJECT:
                    AxW = iED.MeasData.Frame.FrameTrafo;
                    WAx = vHandler.GetNodeWORLDTransformation(stlLinkID).Inverse();
                    oldW = vLoader.GetRigidBody(stlLinkID).RB_STLGeoms.Where(geom => geom.STL_Shape_ID == nodeID).First().STL_Mx;
                    break;
            }

            AxI = AxW.Inverse();
            matH4 WDW = WAx * toolFrMatr * frAxis * AxI * WW.Inverse();

            // Only the rotation of the tool frame in the parent's space is kept, so soll and curSt
            // compare positions along the tool's axes.
            matH4 del = WAx * toolFrMatr;
            del.w.x = 0;
            del.w.y = 0;
            del.w.z = 0;

            matH4 delI = del.Inverse();
            matH4 soll = delI * WDW;
            matH4 curSt = delI * oldW;

            matH4 newW = new matH4(oldW);

            switch (changedVal.Axis)
            {
                case eAxis.X:
                    curSt.w.x = soll.w.x;
                    newW = del * curSt;
                    break;
                case eAxis.Y:
                    curSt.w.y = soll.w.y;
                    newW = del * curSt;
                    break;
                case eAxis.Z:
                    curSt.w.z = soll.w.z;
                    newW = del * curSt;
                    break;
                case eAxis.A:
                case eAxis.B:
                case eAxis.C:
                    newW = new matH4(WDW);
                    newW.w.x = oldW.w.x;
                    newW.w.y = oldW.w.y;
                    newW.w.z = oldW.w.z;
                    break;
            }
            // Link targets are STL matrices, so the frame placement adds the frame's offset on the
            // STL; other targets use the node matrix directly.
            if (vHandler.GetTrNodeType(parentAbs) == TrNodeTypeNet.NODE_LINK_OBJECT) frameTrafo = newW * iED.MeasData.Frame.FrameTrafo;
            else frameTrafo = newW;
            return newW;
        }

        /// <summary>
        /// Returns the current pose of the body's measure frame. Without a reference it is a world
        /// pose: link world times STL matrix for STL geometry, or the parent node's world matrix
        /// otherwise. With a reference it is refFrame⁻¹·refElement⁻¹ times the frame's world pose,
        /// meaning the pose as seen from the reference frame; tool references drop orientation as
        /// in ChangeReference.
        /// </summary>
        private matH4 GetBodyPosition(NodeView iNode)
        {
            matH4 ret = new matH4();
            if(!iNode.ED.RefData.Exists)
            {
                if (iNode.NType == eNodeType.STLGeometry)
                    ret = vHandler.GetNodeWORLDTransformation(iNode.SceneID) * vLoader.GetRigidBody(iNode.SceneID).RB_STLGeoms.Where(geom => geom.STL_Shape_ID == iNode.CustomID).First().STL_Mx;
                else ret = vHandler.GetNodeWORLDTransformation(vHandler.GetParentNodeID(iNode.CustomID));
            }
            else
            {
                int nodeID = iNode.CustomID;
                // For a subtree joint the measured element stands in for the node when building
                // the chain.
                if (iNode.NType == eNodeType.SubTreeJoint && iNode.SD.MeasNode != null) nodeID = iNode.SD.MeasNode.CustomID;
                int parentAbs = vHandler.GetParentNodeID(nodeID);//Parent element
                int refID = iNode.ED.RefData.Node.CustomID;
                matH4 refFrame = new matH4();
                matH4 refElementMx = new matH4();
                if (refID > 0)
                {
                    refFrame = vNode.GetFramePlacement(iNode.ED.RefData.Frame.ID);
                    refElementMx = vHandler.GetNodeWORLDTransformation(refID);
                    if (iNode.ED.RefData.IsTool) refElementMx = new matH4(refElementMx.w.x, refElementMx.w.y, refElementMx.w.z);
                }
                matH4 refFrameInv = refFrame.Inverse();
                matH4 refElementMxInv = refElementMx.Inverse();

                if (iNode.NType == eNodeType.STLGeometry)
                {
                    int linkID = iNode.SceneID;
                    matH4 stlMx = vLoader.GetRigidBody(linkID).RB_STLGeoms.Where(geom => geom.STL_Shape_ID == nodeID).First().STL_Mx;
                    matH4 measTr = iNode.ED.MeasData.Frame.FrameTrafo;

                    matH4 linkMx = vHandler.GetNodeWORLDTransformation(linkID);
                    ret = refFrameInv * refElementMxInv * linkMx * stlMx * measTr;
                }
                else if (iNode.NType == eNodeType.SubTreeJoint)
                {
                    matH4 measFR = vNode.GetFramePlacement(iNode.ED.MeasData.Frame.ID);
                    matH4 myParent = vHandler.GetNodeWORLDTransformation(vHandler.GetParentNodeID(iNode.CustomID));
                    matH4 myW = vHandler.GetNodeWORLDTransformation(iNode.CustomID).Inverse() * vHandler.GetNodeWORLDTransformation(parentAbs);
                    matH4 measMT = vHandler.GetNodeTransformation(nodeID);
                    matH4 curMT = vHandler.GetNodeTransformation(iNode.CustomID);
                    // The world pose is built from the subtree node's parent and local matrices,
                    // then the measured element's path relative to the subtree node, its local
                    // matrix and the frame placement.
                    ret = refFrameInv * refElementMxInv * myParent * curMT * myW * measMT * measFR;
                }
                else
                {
                    int fixID = vHandler.GetParentNodeID(parentAbs);
                    matH4 measFR = vNode.GetFramePlacement(iNode.ED.MeasData.Frame.ID);
                    matH4 fixW = vHandler.GetNodeWORLDTransformation(fixID);
                    matH4 measMT = vHandler.GetNodeTransformation(nodeID);
                    matH4 fixMT = vHandler.GetNodeTransformation(parentAbs);
                    // For joints and other nodes the chain runs from the fixed parent above the
                    // parent node down through the local matrices to the measure frame.
                    ret = refFrameInv * refElementMxInv * fixW * fixMT * measMT * measFR;
                }

                    
                
            }
            
            return ret;
        }

        /// <summary>
        /// Returns the link's bounding box after a graph rebuild, so the box reflects recent moves.
        /// For an STL found in the link, the box is shifted by the STL position and the STL matrix
        /// is returned through stlMx; for example an x range of 100 to 150 with the STL at x=100
        /// becomes 0 to 50. Returns null when no rigid body exists for sceneID.
        /// </summary>
        private double[,] GetLocalBoundingBox(int sceneID, int customID, ref matH4 stlMx)
        {
            CallAsyncCMD(new AsyncCMDRebuildRigidBodyGraph());
            RIGID_BODY_NET_2 rB = vLoader.GetRigidBody(sceneID);
            if(rB != null)
            {
                double[,] bbox = rB.RB_Geometry_BBox;
                if(sceneID != customID)
                {
                    STL_GEOM_NET_2[] geoms = rB.RB_STLGeoms;
                    STL_GEOM_NET_2 chosen_gm = null;
                    IEnumerable<STL_GEOM_NET_2> chosenGm = geoms.Where(geom => geom.STL_Shape_ID == customID);
                    if (chosenGm.Count() > 0) chosen_gm = chosenGm.First();
                    if (chosen_gm != null)
                    {
                        stlMx = chosen_gm.STL_Mx;

                        double[] stlMxArray = new double[] { stlMx.w.x, stlMx.w.y, stlMx.w.z };
                        // bbox.Length/2 is the number of rows in the 3×2 box, one per axis, each
                        // holding a minimum and a maximum.
                        for (int i = 0; i < bbox.Length / 2; i++)
                        {
                            for (int j = 0; j < 2; j++)
                            {
                                bbox[i, j] -= stlMxArray[i]; //STL geometry must be moved to origin for the corner definition
                            }
                        }


                    }
                }

                return bbox;
            }
            else return null;
        }

        /// <summary>
        /// Copies states only for keys already present in the dictionary, so paths it does not list
        /// keep their current value.
        /// </summary>
        private void GetAllMenuStates(NodeView iNode, ref Dictionary<ePath, eSeqState> rDict)
        {
            SortedList<ePath, OperationInfoLight> info = GetAllMenuStates(iNode);
            foreach(KeyValuePair<ePath, OperationInfoLight> kvp in info)
            {
                if(rDict.ContainsKey(kvp.Key)) rDict[kvp.Key] = kvp.Value.State;
            }
        }

        /// <summary>
        /// Available by default, Completed once measuring is done, and Locked overriding both when
        /// related geometry already has a measure frame. A link is locked when any of its STLs has
        /// one; an STL is locked when its parent link has one. A finished STL whose link also has a
        /// frame thus shows Locked.
        /// </summary>
        private eSeqState GetMeasureMenuState(NodeView iNode)
        {
            eSeqState res = eSeqState.Available;
            if (iNode.ED.GetMeasState() == eSeqState.Completed) res = eSeqState.Completed;
            
            bool isAvailable = true;
            #region Lock measurement if any child is marked for measurement
            int nodeID = iNode.CustomID;
            if (iNode.IsRBLink())
            {
                RIGID_BODY_NET_2 rB = vLoader.GetRigidBody(nodeID);
                if(rB!=null)
                {
                    STL_GEOM_NET_2[] geoms = rB.RB_STLGeoms;
                    foreach (STL_GEOM_NET_2 gm in geoms)
                    {
                        NodeView curSTL = _methods.pGetNodeByID(gm.STL_Shape_ID);

                        if (curSTL != null && curSTL.ED.MeasData.HasFrame)
                        {
                            isAvailable = false;
                            break;
                        }
                    }
                } 
            } 
            else if (iNode.NType == eNodeType.STLGeometry)
            {
                int parLink = vHandler.GetParentLinkNode(nodeID);
                NodeView curRB = _methods.pGetNodeByID(parLink);
                if(curRB != null && curRB.ED.MeasData.HasFrame) isAvailable = false;
            }
            if (!isAvailable) res = eSeqState.Locked;
            #endregion


            return res;
        }

        /// <summary>
        /// Records a joint on jointsOwner, then follows the chain: every child of the child link
        /// that is a general-motion node leads to its first child as the next joint. The recursion
        /// stops at a null axis or a child link ID below 0.
        /// </summary>
        private void GetJoints(int jointID, AXIS_JOINT_NET iAx, int childLinkID)
        {
            if(iAx != null)
            {
                jointsOwner.SD.AddJointID(jointID, iAx, childLinkID);
                if (childLinkID < 0) return;
                int[] childInfo = vHandler.GetChildrenNodeIDs(childLinkID);
                for (int i = 0; i < childInfo.Length; i++)
                {
                    if (vHandler.GetTrNodeType(childInfo[i]) == TrNodeTypeNet.NODE_GENERAL_MOTION)
                    {
                        int nextJointID = vHandler.GetChildrenNodeIDs(childInfo[i]).First();
                        AXIS_JOINT_NET nextAxis = vLoader.GetAxisJoint(nextJointID);
                        int nextChild = vHandler.GetChildLinkNode(nextJointID);
                        GetJoints(nextJointID, nextAxis, nextChild);                        
                    }
                }
            }
        }

        /// <summary>
        /// Returns null with no match, like GetSTL, but needs a selection.
        /// </summary>
        private STL_GEOM_NET_2 GetSelectedSTL()
        {
            return GetSTL(VirtualSelected);
        }

        /// <summary>
        /// Linear search of the node's link for the STL whose shape ID equals the node's ID; null
        /// when the link or the match is missing. iNode must be non-null.
        /// </summary>
        public STL_GEOM_NET_2 GetSTL(NodeView iNode)
        {
            RIGID_BODY_NET_2 rB = vLoader.GetRigidBody(iNode.SceneID);
            if(rB != null)
            {
                STL_GEOM_NET_2[] geoms = rB.RB_STLGeoms;

                if (geoms != null && geoms.Length > 0)
                {

                    for (int i = 0; i < geoms.Length; i++)
                    {
                        STL_GEOM_NET_2 cur = geoms[i];
                        if (cur.STL_Shape_ID == iNode.CustomID)
                        {
                            return cur;
                        }
                    }
                }
            }            
            
            return null;
        }

        /// <summary>
        /// Also stores the no-selection message, so calling it has a side effect even when used
        /// only as a check.
        /// </summary>
        private bool SelectedIsNull()
        {
           

            if (VirtualSelected != null) return false;
            else
            {
                Message = NoneSelectedMSG;
                return true;
            }
        }
        #endregion

        #region Deprecated
        public void RunOne()
        {
            vHandler.RunOne();
        }

        /// <summary>
        /// Needs a scene handler and DirectAccess. Adds, places at a new matrix and activates a
        /// size-100 frame on each transform object and each geometry object. The results map node
        /// ID to frame index: index 0 holds transform objects and index 1 geometry objects. Returns
        /// null otherwise.
        /// </summary>
        public SortedList<int, int>[] CreateWorldCoordMarker()
        {
            if (vHandler != null && Permission >= TreeEditorInterface.ePermission.DirectAccess)
            {
                SortedList<int, int>[] ret = new SortedList<int, int>[2];
                for (int i = 0; i < ret.Length; i++)
                {
                    ret[i] = new SortedList<int, int>();
                }
                    

                int[] matrIDs = null;
                matH4 toMv = new matH4();

                matrIDs = vHandler.FilterNodes(vHandler.AllNodeID, TrNodeTypeNet.NODE_TRANSFORM_OBJECT);
                for (int i = 0; i < matrIDs.Length; i++)
                {
                    int aIndex = CallAsyncCMD(new AsyncCMDAddFrame(matrIDs[i], 100));
                    bool iret = CallAsyncCMD(new AsyncCMDSetFramePlacement(aIndex, toMv));
                    iret = CallAsyncCMD(new AsyncCMDActivateFrameNode(aIndex, true));
                    ret[0].Add(matrIDs[i], aIndex);
                    
                }

                matrIDs = null;
                matrIDs = vHandler.FilterNodes(vHandler.AllNodeID, TrNodeTypeNet.NODE_GEOMETRY_OBJECT);

                for (int i = 0; i < matrIDs.Length; i++)
                {
                    int aIndex = CallAsyncCMD(new AsyncCMDAddFrame(matrIDs[i], 100));
                    bool iret = CallAsyncCMD(new AsyncCMDSetFramePlacement(aIndex, toMv));
                    iret = CallAsyncCMD(new AsyncCMDActivateFrameNode(aIndex, true));
                    ret[1].Add(matrIDs[i], aIndex);
                    
                }
                return ret;
            }
            else return null;
                  
        }


        /// <summary>
        /// Needs DirectAccess; returns the new frame index from the add command, or -1 without
        /// permission.
        /// </summary>
        public int AddWorldCoordMarker(int nodeID)
        {
            if (Permission >= TreeEditorInterface.ePermission.DirectAccess)
            {
                int ret = CallAsyncCMD(new AsyncCMDAddFrame(nodeID, 100));
                return ret;
            }
            else return -1;
           
        }
        #endregion

        #region Measurement
        #region EntryTools
        /// <summary>
        /// Moves the axis that owns the new node to the last position in the axis order. The parent
        /// must be one of the axis IDs, and the last match wins; with 4 axes its order becomes 3.
        /// The changed array is then assigned back through the setter. Returns false when the
        /// parent or the axis is not found.
        /// </summary>
        public bool SetAxisOrder(int iNewNodeID)
        {
            int parentID = vHandler.GetParentNodeID(iNewNodeID);
            if (parentID < 0) return false;
            int index = -1;
            for (int i = 0; i < vHandler.AxesIDs.Length; i++)
            {
                if (vHandler.AxesIDs[i] == parentID) index = i;
            }
            if (index < 0) return false;
            int[] ordersNew = vHandler.AxesOrders; ordersNew[index] = (int)vHandler.AxesIDs.Length - 1;
            vHandler.AxesOrders = ordersNew;
            return true;
        }
        #endregion

        #region Select existing measurement points
        /// <summary>
        /// Replaces EditorAxes with the current axis IDs.
        /// </summary>
        public void CaptureAxisIDs()
        {
            EditorAxes.Clear();
            EditorAxes.AddRange(vHandler.AxesIDs);
        }

        #endregion

        #region Move given element
        /// <summary>
        /// Only acts when nodeID is the selected node. Collects the rigid-body IDs in the selected
        /// branch, including the node itself when it is a rigid body, then walks the whole tree
        /// from its root and removes references and subtree measure points that point into those
        /// links.
        /// </summary>
        public void DeleteRefAndMeasPts(int nodeID)
        {
            if(VirtualSelected != null && nodeID == VirtualSelected.CustomID)
            {
                List<int> linksInBranch = new List<int>();
                if (VirtualSelected.IsRigidBody()) linksInBranch.Add(nodeID);
                GetLinkIDsInBranch(VirtualSelected, ref linksInBranch);
                NodeView rootV = GetRootNode();
                if(rootV != null)
                {
                    DeleteRefAndMeasPts(rootV, linksInBranch);
                }
            }
        }

        /// <summary>
        /// Checks the children of nodeV and recurses, so the starting node itself is never
        /// examined.
        /// </summary>
        private void DeleteRefAndMeasPts(NodeView nodeV, List<int> linksInBranch)
        {
            NodeView[] children = nodeV.GetChildren();
            for(int i = 0; i < children.Length; i++)
            {
                NodeView child = children[i];
                if(child != null)
                {
                    if (child.ED.RefData.Exists && linksInBranch.Contains(child.ED.RefData.Node.CustomID)) DeleteReference(child);
                    if (child.SD.MeasNode != null && linksInBranch.Contains(child.SD.MeasNode.CustomID)) DeleteSubtreeMeasPoint(child);
                    DeleteRefAndMeasPts(child, linksInBranch);
                }
            }
        }

        /// <summary>
        /// Follows parent links from the selection to the top; null with no selection.
        /// </summary>
        private NodeView GetRootNode()
        {
            if(VirtualSelected != null)
            {
                NodeView current = VirtualSelected;
                while (current.GetParent() != null) current = current.GetParent();
                return current;
            }
            return null;
        }

        /// <summary>
        /// Depth-first collection of every rigid-body descendant's CustomID; the starting node is
        /// not added.
        /// </summary>
        private void GetLinkIDsInBranch(NodeView nodeV, ref List<int> resList)
        {
            NodeView[] children = nodeV.GetChildren();
            for (int i = 0; i < children.Length; i++)
            {
                NodeView child = children[i];
                if (child != null)
                {
                    if (child.IsRigidBody()) resList.Add(child.CustomID);
                    GetLinkIDsInBranch(child, ref resList);
                }
            }
        }
        #endregion

        #endregion
    }
}
