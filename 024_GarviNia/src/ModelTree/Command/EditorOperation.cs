using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using GarviNia.ModelTree.DataHandling;
using GarviNia.ModelTree.ItemManipulationWizard;
using GarviNia.ModelTree.TreeViewModel;
using GLVisualizerNET;
using GarviNia.ModelHandling;

using static GarviNia.ModelTree.DataHandling.EditorData;
using static GarviNia.ModelTree.DataHandling.ModelCMDHandler;
using static GarviNia.ModelTree.DataHandling.TreeHandler;

namespace GarviNia.ModelTree.Command
{
	public class EditorOperation : AsyncInvoke
	{
		#region - members -
		private SceneHandler vHandler;
		private SceneLoaderNET vLoader;
		private TempNodeHandler vNode;
		private NeutralMethods _methods = null;

		private readonly string NoneSelectedMSG = "No item is selected!";
		private NodeView fSelected = null;

		private string Message = "";
		private STLHighlightHandler stlColoring;

		private tVirtualChanged eVirtualChanged;
		private tRefreshSlidersReq eRefreshSlidersReq;
		#endregion

		#region - properties -
		public NodeView SelectedNode
		{
			get { return fSelected; }
			private set 
			{
				fSelected = value;
				VirtualSelected = fSelected;
			}
		}
		public NodeView VirtualSelected { get; private set; }
		public List<int> EditorAxes { get; private set; } = new List<int>();

		private int SelectedID { get { return VirtualSelected != null ? VirtualSelected.CustomID : -1; } }

		private TreeHandler.eTree TreeMode
		{
			get { return _methods != null ? _methods.pGetTreeType() : default(TreeHandler.eTree); }
		}
		private TreeEditorInterface.ePermission Permission
		{
			get { return _methods != null ? _methods.pGetPermissionLevel() : default(TreeEditorInterface.ePermission); }
		}

		List<ePath> PathProgress { get; set; } = new List<ePath>();
		#endregion

		#region - .ctor-routines -
		public EditorOperation(AsyncCMD iCMD) : base(iCMD)
		{
			stlColoring = new STLHighlightHandler(iCMD);
		}
		public void Init(ModellingData iData, NeutralMethods iObM)
		{
			vHandler = iData.ScHandler;
			vLoader = iData.ScLoader;
			vNode = iData.ScNode;
			stlColoring.Init(vHandler, vLoader, vNode);
			_methods = iObM;
		}
		#endregion

		#region - public functions -
		public void SelectedItemChanged(object node)
		{
			if (node is NodeView)
			{
				SelectedNode = node as NodeView;
				stlColoring.SelectedItemChanged(SelectedNode);
			}
			else
				SelectedNode = null;
		}

		public void Clear()
		{
			stlColoring.RestoreColors();
		}
		public void Dispose()
		{
			Clear();
			// Only administrators own the scene and its window; for other levels these objects are
			// kept.
			if (Permission >= TreeEditorInterface.ePermission.MachEditor)
			{
				vHandler.DeleteBranch(0);
				vHandler.UnloadScene();
				vHandler.CloseOGLContext();
				vHandler.CloseWindow();

				vHandler.Dispose();
				vLoader.Dispose();

				vNode.Dispose();
				vHandler = null;
				vLoader = null;
				vNode = null;
			}
		}

		/// <summary>
		/// Add a measured point frame origin to given node as child node
		/// </summary>
		/// <param name="iNode">node to add the frame to (optional). If none is given, the selected item is used.</param>
		public int AddMeasurePoint(NodeView iNode = null)
		{
			if (iNode == null && !SelectedIsNull())
				iNode = VirtualSelected;
			if (iNode != null)
				return AddFrame(eFrameType.Measured, iNode);
			else
				return -1;
		}
		/// <summary>
		/// Add a measured point frame node as a new child for the selected item (specify node for a different item)
		/// </summary>
		/// <param name="iJtNode">node to add the node (optional). If omitted the selected node is used.</param>
		public int AddJointTempNode(NodeView iJtNode)
		{
			if (iJtNode == null && !SelectedIsNull())
				iJtNode = VirtualSelected;
			if (iJtNode != null)
				return AddFrame(eFrameType.JointNode, iJtNode);
			else
				return -1;
		}
		/// <summary>
		/// Deletes the given frame and adjusts measurement data
		/// </summary>
		/// <param name="iIsReference"> sets whether it is the reference frame or the measured frame</param>
		/// <param name="iNode"> node at which the action is performed (optional). If omitted the select node is used.</param>
		public bool DeleteFrame(bool iIsReference, NodeView iNode)
		{
			var ret = false;
			if (iNode != null)
			{
				ret = DeleteFrame(iNode, iIsReference);
				if (ret && iIsReference)
					stlColoring.RefreshColors();
			}
			return ret;
		}

		/// <summary>
		/// Relocate the given body and its elements.
		/// </summary>
		/// <param name="tc">new relative transformation from orgin of the body.</param>
		/// <param name="iID">ID of the node representing the body (optional). If omitted the selected node is used.</param>
		public void MoveBody(TransformCalc tc, int iID)
		{
			if (iID == -1 && !SelectedIsNull())
				iID = VirtualSelected.CustomID;
			if (iID != -1)
			{
				// tc is turned into a homogeneous matrix. Depending on the node type it is applied
				// to the node, its parent, or the STL.
				matH4 pointOfReference = TransformCalc.AbcToMatr(tc);

				NodeView node = _methods.pGetNodeByID.Invoke(iID);
				var geom = GetSTL(node);
				// The world pose before the change is captured so that the delta pushed to the
				// tree view is before⁻¹·after.
				var stlMxBeforeChng = vHandler.GetNodeWORLDTransformation(iID);
				if (geom != null)
					stlMxBeforeChng = geom.STL_Mx;

				var trType = vHandler.GetTrNodeType(iID);
				bool ok = false;
				switch (trType)
				{
					case TrNodeTypeNet.trJointTrafoTypeF:
						ok = this.CallAsyncCMD<bool>(new AsyncCMDSetNodeTransformation(iID, pointOfReference));
						break;
					// Rotational and translational axis nodes move through their parent, so the
					// joint's own motion value stays as it is.
					case TrNodeTypeNet.trJointTrafoTypeR:
					case TrNodeTypeNet.trJointTrafoTypeT:
						int parentID = vHandler.GetParentNodeID(iID);
						ok = this.CallAsyncCMD<bool>(new AsyncCMDSetNodeTransformation(parentID, pointOfReference));
						break;
					case TrNodeTypeNet.trUnknownTrNode:
						if (geom != null)
						{
                            ok = geom.ChangeMatrix(pointOfReference);
                            if (node.ED.MeasData.HasFrame)
                            {
                                // A measured frame on the STL moves with it, keeping its offset
                                // relative to the new STL matrix.
                                matH4 newTrafo = pointOfReference * node.ED.MeasData.Frame.FrameTrafo;
                                this.CallAsyncCMD<bool>(new AsyncCMDSetFramePlacement(node.ED.MeasData.Frame.ID, newTrafo));
                            }
                        }
						break;
					case TrNodeTypeNet.trLinkTrafoType:
					default: break;
				}
				//UpdateGraph
				this.CallAsyncCMD<object>(new AsyncCMDRebuildRigidBodyGraph());
				this.CallAsyncCMD<object>(new AsyncCMDRebuildCollisionScene());

				var stlMxAftChng = vHandler.GetNodeWORLDTransformation(iID);
				if (geom != null)
					stlMxAftChng = geom.STL_Mx;
				// Sends the relative change, not the absolute pose, so the view can update cached
				// child transformations.
				_methods.pUpdateTransformation(iID, stlMxBeforeChng.Inverse() * stlMxAftChng);
			}
		}

		/// <summary>
		/// Moves the body with the given measured frame
		/// </summary>
		/// <param name="changedVal">ABC explizit relative values</param>
		/// <param name="iNode">node attached to the measured element (optional). If omitted the selected node is used.</param>
		public void MoveBodyMeasured(ChangedValue changedVal, NodeView iNode)
		{
			if (iNode == null && !SelectedIsNull())
				iNode = VirtualSelected;
			
			// iNode must be given or a node must be selected; otherwise this throws on null.
			var stlMxBeforeChng = vHandler.GetNodeWORLDTransformation(iNode.CustomID);
			var geom = GetSTL(iNode);
			if (geom != null)
				stlMxBeforeChng = geom.STL_Mx;
			
			if (stlMxBeforeChng != null)
			{
				if (iNode.NType == eNodeType.SubTreeJoint && iNode.SD.MeasNode != null)
				{
					MoveSubtree(iNode, changedVal);

					var stlMxAftChng = vHandler.GetNodeWORLDTransformation(iNode.CustomID);
					// A subtree move updates all elements under the subtree by the world delta of
					// the subtree node.
					iNode.UpdateSubtreeElementsTransformation(stlMxBeforeChng.Inverse() * stlMxAftChng);
				}
				else
				{
					MoveBodyMeasured(iNode.CustomID, iNode.ED, changedVal);

					var stlMxAftChng = vHandler.GetNodeWORLDTransformation(iNode.CustomID);
					if (geom != null)
						stlMxAftChng = geom.STL_Mx;
					_methods.pUpdateTransformation(iNode.CustomID, stlMxBeforeChng.Inverse() * stlMxAftChng);
				}
			}
		}
		/// <summary>
		/// Moves only the measured frame of a node
		/// </summary>
		/// <param name="isReference">determines whether the refrence frame or the measured frame should be moved</param>
		/// <param name="iNode">node to alter frame (optional s.o.)</param>
		/// <param name="changedPt">coordinates of given point on bounding box (optional)</param>
		/// <param name="changedVal">ABC explizit relative values (optional)</param>
		public void MoveFrame(bool isReference, NodeView iNode, eCorner changedPt = eCorner.None, ChangedValue changedVal = null)
		{
			if (iNode == null && !SelectedIsNull())
				iNode = VirtualSelected;

			if (iNode != null)
			{
				TempFrameData fd = isReference ? iNode.ED.RefData.Frame : iNode.ED.MeasData.Frame;
				int frameID = fd.ID;
				int nodeID = iNode.SceneID;
				int customID = iNode.CustomID;
				
				if (isReference)
				{
					// A reference frame sits on the reference node, so that node's box and IDs are
					// used. A subtree's measured frame sits on its measured element.
					nodeID = iNode.ED.RefData.Node.SceneID;
					customID = iNode.ED.RefData.Node.CustomID;
				}
				else if(iNode.NType == eNodeType.SubTreeJoint && iNode.SD.MeasNode != null)
				{
					nodeID = iNode.SD.MeasNode.SceneID;
					customID = iNode.SD.MeasNode.CustomID;
                }
                
                var stlMx = new matH4();
				double[,] bBox = GetLocalBoundingBox(nodeID, customID, ref stlMx);
	
				matH4 newTrafo = new matH4();
				if (changedPt != eCorner.None)
				{
					newTrafo = new matH4(fd.FrameTrafo.FlatMatrix());
					fd.SetSelectedCorner(changedPt);
					double[] newCorner = fd.GetSelectedPt(bBox);
					if (!double.IsNaN(newCorner[0]) && Corner.IsX(changedPt))
						newTrafo.w.X = newCorner[0];
					if (!double.IsNaN(newCorner[1]) && Corner.IsY(changedPt))
						newTrafo.w.Y = newCorner[1];
					if (!double.IsNaN(newCorner[2]) && Corner.IsZ(changedPt))
						newTrafo.w.Z = newCorner[2];
					//update corresponding frame of measured data
					if (iNode.ED.MeasData.HasFrame)
					{
						// Keeps the measured frame's world pose fixed while its reference or own
						// frame offset changes, by compensating with the inverse of the new
						// offset.
						if (isReference)
							iNode.ED.MeasData.Frame.SetTrafo(newTrafo.Inverse() * iNode.ED.RefData.Frame.FrameTrafo * iNode.ED.MeasData.Frame.Transformation);
						else
							iNode.ED.MeasData.Frame.SetTrafo(iNode.ED.MeasData.Frame.Transformation * iNode.ED.MeasData.Frame.FrameTrafo.Inverse() * newTrafo);
					}

					fd.SetFrameTrafo(newTrafo);
				}
				// ABC values coming from an add-measure step are applied after any corner change,
				// and they win if both are given.
				if (changedVal != null)//from add measure
				{
					newTrafo = TransformCalc.AbcToMatr(changedVal.Value);
					if (isReference)
					{
						//update frame of corresponding measured data
						if (iNode.ED.MeasData.HasFrame)
						{
							iNode.ED.MeasData.Frame.SetTrafo(newTrafo.Inverse() * iNode.ED.RefData.Frame.FrameTrafo * iNode.ED.MeasData.Frame.Transformation);
						}
						fd.SetFrameTrafo(newTrafo);
					}
					else
					{
						//update frame of measured data
						iNode.ED.MeasData.Frame.SetTrafo(iNode.ED.MeasData.Frame.Transformation * iNode.ED.MeasData.Frame.FrameTrafo.Inverse() * newTrafo);
						//update frame of reference
						fd.SetFrameTrafo(newTrafo);
					}

					fd.UpdateSelectedPt(bBox);
				}

				// The frame is placed relative to the STL matrix returned by GetLocalBoundingBox.
				// It is the identity when the node is the body itself.
				matH4 completeTrafo = stlMx * newTrafo;
				this.CallAsyncCMD<bool>(new AsyncCMDSetFramePlacement(fd.ID, completeTrafo));
			}
		}

		/// <summary>
		/// Use only for preview. To confirm selection of reference please use func Select Reference.
		/// <para>Colors the local bounding box of the selected item meeting the requirements of the future reference.</para>
		/// </summary>
		/// <param name="newReference">reference element</param>
		public void PreviewSelectReference(object newReference)
		{
			if (!SelectedIsNull())
			{
				if (newReference is NodeView)
				{
					// In joint-geometry mode a complex node is replaced by its rigid body,
					// matching SelectReference.
					if (TreeMode == TreeHandler.eTree.JointGeom && ((NodeView)newReference).ComplexExists)
						newReference = ((NodeView)newReference).Complex.RB;
					stlColoring.PreviewReference((NodeView)newReference);
				}
				else
				{
					stlColoring.PreviewReference(null);
				}
			}
		}
		/// <summary>
		/// When called with null as refNode, reference of selected node is deleted!
		/// <para>Call PreviewSelectedReference first for visual preview</para>
		/// </summary>
		/// <param name="iRefNode">referenze element (optional). If none is given, the measured frame will be deleted</param>
		/// <param name="iNode">measured element (optional). If none is given, the selected node is used</param>
		/// <returns name="val"> 0, if everything went fine. -1 if something went wrong. 1 if changes were made to the reference frame while maintaing the measured frame.</returns>
		public int SelectReference(NodeView iRefNode, NodeView iNode)
		{
			var ret = -1;
			if (iNode == null && !SelectedIsNull())
				iNode = VirtualSelected;
			if (iRefNode == null)
			{
				if (DeleteFrame(iNode, true))
					ret = 0;
				else
					ret = -1;
			}
			else
			{
				if (TreeMode == TreeHandler.eTree.JointGeom)
					iRefNode = iRefNode.ComplexExists ? iRefNode.Complex.RB : iRefNode;
				// An existing reference is switched in place, which keeps the measured frame; the
				// colours are not refreshed on this path.
				if (iNode.ED.RefData.Exists)
				{
					return ChangeReference(iNode, iRefNode);
				}
				else
				{
					ret = AddFrame(eFrameType.Reference, iNode, iRefNode);
					// Stores the reference node only after the frame was added, even when the add
					// returned -1.
					iNode.ED.RefData.ChangeNode(iRefNode, eMeasMethod.Undefined);
				}
			}
			if (ret > -1)
				stlColoring.RefreshColors();

			return ret;
		}
		/// <summary>
		/// Deletes the reference!
		/// <para>Call PreviewSelectedReference first for visual preview</para>
		/// </summary>
		/// <param name="parentNode">node to delete the reference from. if none is given the selected is used.</param>
		public void DeleteReference(NodeView parentNode)
		{
			if(parentNode != null)
			{
				SelectReference(null, parentNode);
			}
		}

		/// <summary>
		/// When called with null as affirmed node, the selected nodes changes are affirmed.
		/// </summary>
		/// <param name="path">the wizard sequence of the changed data</param>
		/// <param name="iNodeID">the ID of the node the changes are to be affirmed.</param>
		public void AffirmChanges(ePath path, int iNodeID)
		{
			if (iNodeID == -1 && !SelectedIsNull())
				VirtualSelected.ED.ValidateChanges(path);
			else
			{
				NodeView node = _methods.pGetNodeByID(iNodeID);
				if (node != null)
					node.ED.ValidateChanges(path);
			}
		}
		/// <summary>
		/// When called with null as iNodeID, the changes of the selected node are reset.
		/// </summary>
		/// <param name="path">the wizard sequence of the changed data</param>
		/// <param name="iNodeID">the ID of the node the changes are to be reset.</param>
		public void CancelChanges(ePath path, int iNodeID)
		{
			if (iNodeID == -1 && !SelectedIsNull())
				VirtualSelected.ED.CancelChanges(path);
			else
			{
				NodeView node = _methods.pGetNodeByID(iNodeID);
				if (node != null)
					node.ED.CancelChanges(path);
			}
		}

		public void SetAdditionData(object newData)
		{
			if (newData is ElementAdditionData)
				VirtualSelected.ED.AdditionData.Update((ElementAdditionData)newData);
		}

		/// <summary>
		/// Use only for preview. To confirm selection of measurepoint please use func Select Measure Point.
		/// </summary>
		/// <param name="newMeasNode"> node of new measured element </param>
		public void PreviewSelectSubtreeMeasPoint(object newMeasNode)
		{
			if (!SelectedIsNull())
			{
				if (newMeasNode is NodeView)
				{
					if (TreeMode == TreeHandler.eTree.JointGeom && ((NodeView)newMeasNode).ComplexExists)
						newMeasNode = ((NodeView)newMeasNode).Complex.RB;
					stlColoring.PreviewSubtreeMeasurePoint((NodeView)newMeasNode);
				}
				else
				{
					stlColoring.PreviewSubtreeMeasurePoint(null);
				}
			}
		}
		/// <summary>
		/// When the node to select and the selected are the same null must be given to delete the measurepoint.
		/// </summary>
		/// <param name="node">node of measured/selected element to be added</param>
		public int SelectSubtreeMeasPoint(NodeView iMeasNode, NodeView iNode = null)
		{
			var ret = -1;
			if (iNode == null && !SelectedIsNull())
				iNode = VirtualSelected;

			if (iMeasNode != null)
			{
				if (TreeMode == TreeHandler.eTree.JointGeom)
					iMeasNode = iMeasNode.ComplexExists ? iMeasNode.Complex.RB : iMeasNode;
				// Picking a different measured element removes the old frame first, so only one
				// subtree frame exists.
				if (iNode.SD.MeasNode != null && iMeasNode.CustomID != iNode.SD.MeasNode.CustomID)
				{
					DeleteFrame(iNode, false);
					iNode.SD.SelectMeasuredElement(iMeasNode, vHandler.GetNodeTransformation(vHandler.GetParentNodeID(iMeasNode.CustomID)));
					ret = AddFrame(eFrameType.Subtree, iNode);
				}
				else if (iNode.SD.MeasNode == null)
				{
					iNode.SD.SelectMeasuredElement(iMeasNode, vHandler.GetNodeTransformation(vHandler.GetParentNodeID(iMeasNode.CustomID)));
					ret = AddFrame(eFrameType.Subtree, iNode);
				}
			}
			else
			{
				if (DeleteFrame(iNode, false))
				{
					iNode.SD.ClearMeasuredElement();
					ret = 0;
				}
			}
			// The joint chain of the subtree is collected only once, when the list is still empty.
			if (iNode.SD.JointsInSubtree.Count < 1) //sort joints in order
				GetJoints(iNode, iNode.CustomID, vLoader.GetAxisJoint(iNode.CustomID), vHandler.GetChildLinkNode(iNode.CustomID));


			stlColoring.RefreshColors();
			return ret;
		}
		/// <summary>
		/// Deletes the measured element of a subtree!
		/// </summary>
		/// <param name="parentNode">node to delete the measured element from. if none is given the selected is used.</param>
		public void DeleteSubtreeMeasPoint(NodeView parentNode)
		{
			if (parentNode != null)
			{
				SelectSubtreeMeasPoint(null, parentNode);
			}
		}
		
		public string GetFileFilter()
		{
			if (!SelectedIsNull())
				return VirtualSelected.ED.AdditionData.FFilter;
			return "";
		}
		public string GetFileDefName()
		{
			if (!SelectedIsNull())
				return VirtualSelected.ED.AdditionData.DefaultName;
			return "";
		}
		public bool GetReferenceIsTool()
		{
			if (!SelectedIsNull())
				if(VirtualSelected.ED.RefData.Exists)
					return VirtualSelected.ED.RefData.IsTool;
			return false;
		}
		public matH4 GetRefMatrix()
		{
			if (!SelectedIsNull())
				if (VirtualSelected.ED.RefData.Exists)
					return VirtualSelected.ED.RefData.Frame.FrameTrafo;
			return null;
		}
		public eCorner[] GetRefCorner()
		{
			if (!SelectedIsNull())
				if (VirtualSelected.ED.RefData.Exists)
					return VirtualSelected.ED.RefData.Frame.SelectedCorner;
			return null;
		}
		public matH4 GetMeasFrame()
		{
			if (!SelectedIsNull())
				if (VirtualSelected.ED.MeasData.HasFrame)
					return VirtualSelected.ED.MeasData.Frame.FrameTrafo;
			return null;
		}
		public matH4 GetMeasMatrix()
		{
			if (!SelectedIsNull())
				if (VirtualSelected.ED.MeasData.HasFrame)
					return VirtualSelected.ED.MeasData.Frame.Transformation;
			return null;
		}
		public eCorner[] GetMeasCorner()
		{
			if (!SelectedIsNull())
				if (VirtualSelected.ED.MeasData.HasFrame)
					return VirtualSelected.ED.MeasData.Frame.SelectedCorner;
			return null;
		}
		/// <summary>
		/// returns the state of all menu points.
		/// </summary>
		/// <returns></returns>
		public Dictionary<ePath, eSeqState> GetPathStates()
		{
			if (!SelectedIsNull())
			{
				var menus = new Dictionary<ePath, eSeqState>
				{
					{ ePath.AddElement, eSeqState.Hidden},
					{ ePath.Measure, eSeqState.Hidden},
					{ ePath.None, eSeqState.Hidden},
					{ ePath.Reference, eSeqState.Hidden},
					{ ePath.SetFrame, eSeqState.Hidden},
					{ ePath.SwapSTL, eSeqState.Hidden},
					{ePath.ExecuteMeasurement, eSeqState.Hidden },
					{ePath.SubtreeMeasurement, eSeqState.Hidden },
					{ePath.JointSetGen, eSeqState.Hidden },
					{ePath.JointSetRot, eSeqState.Hidden }
				};
				ModelCMDHandler.EnabledCMDs enCMD = _methods.pGetEnabledCMDs();
				if ((enCMD.AddJointEnabled || enCMD.AddSTLEnabled) || enCMD.AddStockToolEnabled)
					menus[ePath.AddElement] = eSeqState.Available;

				if (!SelectedNode.IsReadOnly)
				{
					GetAllMenuStates(SelectedNode, ref menus);
				}
				// For a complex node the partner's menus are merged too. Later writes overwrite
				// earlier ones for the same entry.
				NodeView nCP = SelectedNode.GetComplexPair();
				if (SelectedNode != nCP && !nCP.IsReadOnly)
				{
					GetAllMenuStates(nCP, ref menus);
				}

				return menus;
			}
			else
				return null;
		}
		public NodeView GetRefNode()
		{
			if (VirtualSelected.ED.RefData.Exists)
				return VirtualSelected.ED.RefData.Node;
			else
				return null;
		}

		public NodeView GetSelectedNode()
		{
			return SelectedNode;
		}
		public NodeView GetVirtualSelected()
		{
			return VirtualSelected;
		}

		/// <summary>
		/// Update the behavior of other functions according to the selected menu point
		/// </summary>
		/// <param name="iPath">competing for the path determination line: New steps are put at the front. If an invalid number occurs, the last selected step is not changed.</param>
		public void SetNodeForPath(List<ePath> iPath)
		{
			PathProgress = iPath;
			if (TreeMode == TreeHandler.eTree.JointGeom)
			{
				// iPath must hold at least one entry; the newest step is at index 0.
				ePath firstChoice = iPath[0];
				int validateValue = -1;
				switch (firstChoice)
				{
					case ePath.AddElement:
					case ePath.ExecuteMeasurement:
						validateValue = 1;
						break;
					case ePath.SubtreeMeasurement:
					case ePath.JointSetGen:
					case ePath.JointSetRot:
						validateValue = 2;
						break;
					case ePath.Reference:
					case ePath.SetFrame:
					case ePath.Measure:
						// Reference, frame and measure steps take their target from the following
						// step. With only one entry the virtual selection stays as it is.
						if (iPath.Count > 1)
						{
							ePath secondChoice = iPath[1];
							if (secondChoice == ePath.ExecuteMeasurement)
								validateValue = 1;
							else if (secondChoice == ePath.SubtreeMeasurement)
								validateValue = 2;
						}
						break;
					case ePath.None://end of path
					default:
						validateValue = 0;
						break;
				}

				switch (validateValue)
				{
					case 0:
						ResetVirtual();
						break;
					case 1:
						SetVirtualRB();
						break;
					case 2:
						SetVirtualJoint();
						break;
					default: //no change
						break;
				}
			}
			GetPathData(iPath[0]);
		}
		#region Move Machine via Skin
		/// <summary>
		/// Move machine using the given axes values if permitted by the current admin mode.
		/// </summary>
		/// <param name="iAxesValues">iAxesValues to move by. If null, the current axes values are used.</param>
		public void MoveMachine(List<float> iAxesValues = null)
		{
			if (Permission >= TreeEditorInterface.ePermission.MachEditor)
			{ 
				if (iAxesValues == null)
					iAxesValues = vHandler.AxesValues.ToList<float>();
				vHandler.MoveMachine(iAxesValues, true, false);
			}
		}
		/// <summary>
		/// Activate/Deactivate the transmission-length correction-frame.
		/// </summary>
		/// <param name="activate">Determines whether to correct the transmission-length</param>
		public void ActivateTLengthCorr(bool activate)
		{
			if (Permission >= TreeEditorInterface.ePermission.MachEditor)
			{
				if (activate)
					this.CallAsyncCMD<bool>(new AsyncCMDSetFramePlacement(VirtualSelected.TData.FrameID, VirtualSelected.TData.FramePlace));
				else
					this.CallAsyncCMD<bool>(new AsyncCMDSetFramePlacement(VirtualSelected.TData.FrameID, new matH4(new vecH4(0,1,0,0), Math.PI)));
			}
        }
        #endregion
        /// <summary>
        /// Change the color of the STL-Node of the given rigid body.
        /// </summary>
        /// <param name="iNewColor">New Color</param>
        /// <param name="iSTLID">Node ID of the STL (optional). If omitted the selected item is used.</param>
        public void ColorSTL(Color iNewColor, int iSTLID = -1)
        {
            if (iSTLID == -1 && !SelectedIsNull())
                iSTLID = VirtualSelected.CustomID;
            var parentLinkNodeID = vHandler.GetParentLinkNode(iSTLID);
            RIGID_BODY_NET_2 rb = vLoader.GetRigidBody(parentLinkNodeID);
            if (rb != null)
            {
                var stlns = from geom in rb.RB_STLGeoms
                        where geom.STL_Shape_ID == iSTLID
                        select geom;
                var selectedSTL = new STL_GEOM_NET_2();
                if (stlns.Count() > 0)
                {
                    selectedSTL = stlns.First();
                    this.CallAsyncCMD<object>(new AsyncCMDSTLColor(selectedSTL, iNewColor));
                }
            }
        }

        /// <summary>
        /// Get the axis joint matching the selected item.
        /// </summary>
        /// <returns>AXIS_JOINT_NET instance or null if none was found.</returns>
        public AXIS_JOINT_NET GetSelectedAxis()
		{
			return vLoader.GetAxisJoint(SelectedID);
		}
		/// <summary>
		/// returns information about the joint: axis, axis direction, rotation center, rotation center corner and joint limits
		/// </summary>
		/// <returns></returns>
		public JointData.JointProps GetJointData()
		{
			JointData.JointProps ret = new JointData.JointProps();
			if (VirtualSelected != null)
			{
				AXIS_JOINT_NET jt = vLoader.GetAxisJoint(SelectedID);
				TrNodeTypeNet trType = vHandler.GetTrNodeType(SelectedID);
				if (jt != null)
				{
					// -1 means no dedicated rotation-centre node is set, so the child link node is
					// used.
					int rCenterNodeID = VirtualSelected.JData.RCenterNodeID;
					if (rCenterNodeID == -1)// recalculated
						rCenterNodeID = vHandler.GetChildLinkNode(SelectedID);
					matH4 RotCenterExpParent = vHandler.GetNodeWORLDTransformation(rCenterNodeID).Inverse();
					matH4 RotCenterExpBody = vHandler.GetNodeWORLDTransformation(vHandler.GetChildLinkNode(SelectedID));
					// Expresses the joint centre point in the rotation-centre node's frame; its
					// translation gives the displayed centre.
					matH4 tempM = RotCenterExpParent * RotCenterExpBody * TransformCalc.AbcToMatr((TransformCalc)jt.JOINT_CENTER_POINT);

					var axis = VirtualSelected.JData.GetOri();
					ret.Axis = axis;
					ret.AxisDir = VirtualSelected.JData.AxisDir;

					double[] rotCenter = new double[] { tempM.w.X, tempM.w.Y, tempM.w.Z };
					ret.RotCenter = rotCenter;

					eCorner[] corner = VirtualSelected.JData.HasRotCenterFrame ? VirtualSelected.JData.RCenter.SelectedCorner : new eCorner[3];
					ret.RotCenterCorner = corner;

					if(trType == TrNodeTypeNet.trJointTrafoTypeR)
						ret.Limits = ((AXIS_ROTATIONAL_NET)jt).JOINT_LIMITS;
                    else if (trType == TrNodeTypeNet.trJointTrafoTypeT)
						ret.Limits = ((AXIS_TRANSLATIONAL_NET)jt).JOINT_LIMITS;

				}
			}
			return ret;
		}

		/// <summary>
		/// Updates the joint of the selected item node with the given data.
		/// </summary>
		/// <param name="iProps">properties of the joint. Containing minimum, maximum, axis, rotcenter, rotcentercorner. Read data from this parameter with GetJointData.</param>
		/// <param name="iNode">node of the joint</param>
		public void SetAxisJoint(JointData.JointProps iProps, NodeView iNode = null)
		{
			if (iNode == null && !SelectedIsNull())
				iNode = VirtualSelected;
			AXIS_JOINT_NET jt = vLoader.GetAxisJoint(iNode.CustomID);
			TrNodeTypeNet trType = vHandler.GetTrNodeType(iNode.CustomID);
			bool tempChange = false;
			if (iProps.Limits != null)
			{
				// Limits are written only for translational and rotational axes; the sliders are
				// refreshed even for other types.
				if (trType == TrNodeTypeNet.trJointTrafoTypeT)
				{
					((AXIS_TRANSLATIONAL_NET)jt).JOINT_LIMITS = iProps.Limits;
				}
				if (trType == TrNodeTypeNet.trJointTrafoTypeR)
				{
					((AXIS_ROTATIONAL_NET)jt).JOINT_LIMITS = iProps.Limits;
				}
				EventRefreshSlidersReqFire();
			}
			if (iProps.AxisDir != eCorner.None)
			{
				iNode.JData.SetAxis(iProps.AxisDir);
				tempChange = true;
			}
			if (iProps.Axis != null)
			{
				iNode.JData.SetOri(iProps.Axis);
				tempChange = true;
			}
			if (tempChange)
			{
				//recalculate ori per node-world trafo
				int childNode = vHandler.GetChildLinkNode(iNode.CustomID);
				matH4 mx = vHandler.GetNodeWORLDTransformation(childNode);
				matH4 newOri = TransformCalc.AxisToMatr(iNode.JData.GetOri());

				// tcOriNew is computed but only the pure-rotation orientation is written to the
				// joint.
				TransformCalc tcOriNew = TransformCalc.MatrToRpy(mx * newOri);
				TransformCalc tcOriNewPureRot = TransformCalc.MatrToRpy(newOri);
				jt.JOINT_ORIENTATION = new double[] { tcOriNewPureRot.A, tcOriNewPureRot.B, tcOriNewPureRot.C };
			}
			if (iProps.RotCenter != null || iProps.RotCenterCorner != null)
			{
				matH4 rotCenterTrfo = new matH4();
				int handlerRotCenterID = iNode.JData.RCenterNodeID;
				if (handlerRotCenterID == -1)// recalculated
					handlerRotCenterID = vHandler.GetChildLinkNode(iNode.CustomID);
				RIGID_BODY_NET_2 rb = vLoader.GetRigidBody(handlerRotCenterID);
				bool tempChanged = false;

				if (iProps.RotCenter != null)
				{
					iNode.JData.SetLocalCenter(iProps.RotCenter);
					rotCenterTrfo = TransformCalc.AbcToMatr((TransformCalc)iProps.RotCenter);
					tempChanged = true;
				}
				else
				{
					double[,] bBox = new double[3,2];
					if (rb != null)
					{
						bBox = rb.RB_Geometry_BBox;
						double[] tempChng = iNode.JData.RCenter.FrameTrafo.FlatMatrix();
						// Corner entry i supplies only coordinate i. tempChng[i*4+3] is the
						// translation entry of the flat matrix for that axis.
						for (int i = 0; i < iProps.RotCenterCorner.Length; i++)
						{
							if (iProps.RotCenterCorner[i] != eCorner.None)
							{
								iNode.JData.RCenter.SetSelectedCorner(iProps.RotCenterCorner[i]);
								double[] newCorner = iNode.JData.RCenter.GetSelectedPt(bBox);
								tempChng[i * 4 + 3] = newCorner[i];
								tempChanged = true;
							}
						}
						rotCenterTrfo = new matH4(tempChng);
					}
				}
				if (tempChanged)
				{
					matH4 parentNodePose = vHandler.GetNodeWORLDTransformation(handlerRotCenterID);
					matH4 childNodePose = vHandler.GetNodeWORLDTransformation(vHandler.GetChildLinkNode(iNode.CustomID)).Inverse();
					// Converts the centre from the rotation-centre node's frame into the child
					// link's frame for the joint.
					matH4 completeTrafo = childNodePose * parentNodePose * rotCenterTrfo;

					//update agx
					jt.JOINT_CENTER_POINT = new double[] { completeTrafo.w.X, completeTrafo.w.Y, completeTrafo.w.Z };

					//update data mngr
					this.CallAsyncCMD<bool>(new AsyncCMDSetFramePlacement(iNode.JData.RCenter.ID, rotCenterTrfo));
					iNode.JData.RCenter.SetFrameTrafo(rotCenterTrfo);

					if (rb != null && iProps.RotCenter != null)
						iNode.JData.RCenter.UpdateSelectedPt(rb.RB_Geometry_BBox);
				}
			}
		}
		
		/// <summary>
		/// Virtual Selected is the first Joint node found towards the selected root or it itself.
		/// Prepares values to be set and/or get for a joint.
		/// </summary>
		public void SetVirtualJoint()
		{
			if (SelectedNode.IsJointNode())
				VirtualSelected = SelectedNode;
			else
				VirtualSelected = SelectedNode.GetComplexPair();
			
			stlColoring.SelectedItemChanged(VirtualSelected);
			EventVirtualChangedFire(VirtualSelected);
		}
		/// <summary>
		/// Virtual Selected is the first Rigid Body link node found towards the selected root or it itself.
		/// Prepares values to be set and/or get for a rigid body/measured element.
		/// </summary>
		public void SetVirtualRB()
		{
			if (SelectedNode.IsRigidBody())
				VirtualSelected = SelectedNode;
			else
				VirtualSelected = SelectedNode.GetComplexPair();
			
			stlColoring.SelectedItemChanged(VirtualSelected);
			EventVirtualChangedFire(VirtualSelected);
		}
		/// <summary>
		/// Virtual Selected is the selected item.
		/// </summary>
		public void ResetVirtual()
		{
			VirtualSelected = SelectedNode;
			stlColoring.SelectedItemChanged(VirtualSelected);
			
			EventVirtualChangedFire(VirtualSelected);
		}
		public void SetSelectedSTLColor(bool iReset = true)
		{
			if (stlColoring != null)
				stlColoring.RS_SelectedSTL(iReset);
		}
		/// <summary>
		/// Undo a discarded frame as good and as complete as possible.
		/// </summary>
		/// <param name="iIsReference">true = Reference Frame should be restored, false = Measured Frame should be restored</param>
		/// <param name="iNode">node to restore the frame</param>
		/// <returns></returns>
		public bool UndoDeleteFrame(bool iIsReference, NodeMeasData iNode)
		{
			NodeView node = _methods.pGetNodeByAnyID(iNode.ID);
			return UndoDeleteFrame(iIsReference, iNode, node);
		}

		/// <summary>
		/// Recreate measurement elements from the given node and its children.
		/// </summary>
		/// <param name="iNode">node of which all children to measure are restored (optional!). If none is given the selected is used.</param>
		/// <remarks>restores colors!</remarks>
		public bool RecreateMeasElements(NodeTreeView iPrevTreeState)
		{
			if (iPrevTreeState != null)
			{
				for (int i = 0; i < iPrevTreeState.RootNodes.Count; i++)
				{
					// Each root is restored, then its descendants are restored depth-first.
					NodeView n = iPrevTreeState.RootNodes.ElementAt<NodeView>(i);
					DoRecoverMeas(n);
					RecoverMeas(n);
				}
			}
			return true;
		}

		private void RecoverMeas(NodeView iNode)
		{
			if (iNode != null)
			{
				for (int i = 0; i < iNode.Children.Count; i++)
				{
					NodeView n = iNode.Children[i];
					DoRecoverMeas(n);
					RecoverMeas(n);
				}
			}
		}
		private void DoRecoverMeas(NodeView iNode)
		{
			if (iNode != null)
			{
				if (iNode.ED.RefData.Exists)
				{
					NodeView n = _methods.pGetNodeByAnyID.Invoke(iNode.CustomID);
					// Restores only what is missing on the current node, so calling this twice
					// does not create duplicates.
					if (!n.ED.RefData.Exists)
					{
						UndoDeleteFrame(true, (NodeMeasData)iNode, n);
					}

					if (iNode.SD.MeasNode != null && n.SD.MeasNode == null)
					{
						UndoDeleteFrame(false, (NodeMeasData)iNode, n);
					}
				}
			}
		}

		public ePath GetLatestPath()
		{
			if (PathProgress != null && PathProgress.Count > 0)
				return PathProgress[0];
			else
				return ePath.None;
		}
		#endregion

		#region - private helper functions -
		/// <summary>
		/// Restores the frames of the given node data on the current node.
		/// </summary>
		/// <param name="iIsReference">true = Reference Frame should be restored</param>
		/// <param name="iNode">stored node data holding the discarded frames</param>
		/// <param name="iCurrent">current node to restore the frames on</param>
		private bool UndoDeleteFrame(bool iIsReference, NodeMeasData iNode, NodeView iCurrent)
		{
			var ret = false;
			if (iIsReference)
			{
				NodeView refNode = _methods.pGetNodeByAnyID.Invoke(iNode.ED.RefData.Node.CustomID);
				// Restoring a reference goes through the public select path, so the data and frame
				// are recreated and then moved to the stored offset.
				int refFrame = SelectReference(refNode, iCurrent);
				if (refFrame > -1)
				{
					if (SelectedID != iCurrent.CustomID)
						this.CallAsyncCMD<bool>(new AsyncCMDActivateFrameNode(refFrame, false));
					MoveFrame(true, iCurrent, eCorner.None, new ChangedValue(eAxis.None, TransformCalc.MatrToRpy(iNode.ED.RefData.Frame.FrameTrafo)));
					ret = true;
				}
			}
			if (iNode.ED.MeasData.HasFrame)
			{
				int measFrame = AddMeasurePoint(iCurrent);
				if (measFrame > -1)
				{
					if (SelectedID != iCurrent.CustomID)
						this.CallAsyncCMD<bool>(new AsyncCMDActivateFrameNode(measFrame, false));
					MoveFrame(false, iCurrent, eCorner.None, new ChangedValue(eAxis.None, TransformCalc.MatrToRpy(iNode.ED.MeasData.Frame.FrameTrafo)));
					// The stored world transformation and flags are copied over last, because
					// MoveFrame and AddFrame reset them.
					iCurrent.ED.MeasData.Frame.SetTrafo(iNode.ED.MeasData.Frame.Transformation);
					iCurrent.ED.MeasData.FrameSet = iNode.ED.MeasData.FrameSet;
					iCurrent.ED.MeasData.MeasFinished = iNode.ED.MeasData.MeasFinished;
					ret = true;
				}
			}
			if (iNode.SD.MeasNode != null)
			{
				NodeView measNode = _methods.pGetNodeByAnyID.Invoke(iNode.SD.MeasNode.CustomID);
				int subtreeFrame = SelectSubtreeMeasPoint(measNode, iCurrent);
				if (subtreeFrame > -1)
				{
					if (SelectedID != iCurrent.CustomID)
						this.CallAsyncCMD<bool>(new AsyncCMDActivateFrameNode(subtreeFrame, false));
					MoveFrame(false, iCurrent, eCorner.None, new ChangedValue(eAxis.None, TransformCalc.MatrToRpy(iNode.ED.MeasData.Frame.FrameTrafo)));
					iCurrent.ED.MeasData.Frame.SetTrafo(iNode.ED.MeasData.Frame.Transformation);
					iCurrent.ED.MeasData.FrameSet = iNode.ED.MeasData.FrameSet;
					iCurrent.ED.MeasData.MeasFinished = iNode.ED.MeasData.MeasFinished;
					ret = true;
				}
			}
			return ret;
		}

		/// <summary>
		/// procedure to add a frame
		/// </summary>
		/// <param name="iIsReference"> sets if it is the reference frame or the measured frame</param>
		/// <param name="iNode"> node at which the action is performed</param>
		/// <param name="refNode"> reference node (optional)</param>
		private int AddFrame(eFrameType frameType, NodeView iNode, NodeView refNode = null)
		{
			var ret = -1;
			// A tool as reference, or a stock tool for any frame type above zero, gets no scene
			// frame. int.MaxValue marks success without a real frame ID.
			if (refNode != null && refNode.NType == eNodeType.Tool)
				ret = int.MaxValue;
			else if(iNode != null && iNode.IsStockTool() && frameType > 0)
			{
				ret = int.MaxValue;
			}
			else
			{
				int parentID = -1;
				if (iNode != null)
					parentID = iNode.SceneID;
				// Reference frames hang under the reference node, subtree frames under the
				// measured element, and joint frames under the child link node. All others hang
				// under the node itself.
				if (frameType == eFrameType.Reference && refNode != null)
					parentID = refNode.SceneID;
				else if (frameType == eFrameType.Subtree)
					parentID = iNode.SD.MeasNode.SceneID;
				else if (frameType == eFrameType.JointNode && iNode != null) // Joint-Zusatznode
					parentID = vHandler.GetChildLinkNode(iNode.SceneID);

				ret = this.CallAsyncCMD<int>(new AsyncCMDAddFrame(parentID, TemporaryNodeVisuals.GetNodeSize()));
			}

			if (ret > -1)
			{
				//hide frame visualizer if case the selected element is also the measured element
				if (SelectedID != iNode.CustomID)
					this.CallAsyncCMD<bool>(new AsyncCMDActivateFrameNode(ret, false));

				if (frameType == eFrameType.Reference)
				{
					//especially for refpt for tool!
					if (refNode != null)
					{
						iNode.ED.CreateRefPt(ret, refNode);
						// A stock tool also gets a measured frame as soon as its reference is set.
						if (iNode.IsStockTool())
							AddFrame(eFrameType.Measured, iNode);
					}
					else
						Message = "Reference element must be given!";
				}
				else if (frameType < eFrameType.JointNode)
				{
					iNode.ED.CreateMeasPt(ret);
					matH4 Mx = GetBodyPosition(iNode);
					// The measured frame starts at the body's current pose, so the first
					// measurement reads as no change.
					iNode.ED.MeasData.Frame.SetTrafo(Mx);

					if (frameType == eFrameType.Subtree)
					{
						//calc relative pos of subtree node
						matH4 virtMchn = vHandler.GetNodeWORLDTransformation(vHandler.GetParentNodeID(iNode.SD.MeasNode.CustomID));
						matH4 parentPos = vHandler.GetNodeWORLDTransformation(vHandler.GetParentNodeID(iNode.CustomID));
						matH4 virtSbNode = vHandler.GetNodeTransformation(iNode.SD.MeasNode.CustomID);
						// Stores the measured element's pose relative to the subtree's parent,
						// built from the machine node's world pose and the element's local
						// transformation.
						iNode.SD.TransformationChanged(parentPos.Inverse() * virtMchn * virtSbNode);
					}
				}
				else if (frameType == eFrameType.JointNode)
				{
					// update center to bbox origin
					RIGID_BODY_NET_2 rb = vLoader.GetRigidBody(vHandler.GetChildLinkNode(iNode.CustomID));
					double[,] bBox = new double[3, 2];
					if (rb != null)
						bBox = rb.RB_Geometry_BBox;
					// The rotation centre starts from the child body's bounding box. If there is
					// no body, an all-zero 3x2 box is used.
					iNode.JData.CreateRCenter(ret, bBox);
					// Joint rotation-centre frames are always hidden after creation.
					this.CallAsyncCMD<bool>(new AsyncCMDActivateFrameNode(ret, false));
				}
			}
			return ret;
		}
		/// <summary>
		/// Procedure to delete a frame
		/// </summary>
		/// <param name="iNode"> Node to operate</param>
		/// <param name="isReference"> true if it is a reference frame</param>
		/// <returns></returns>
		private bool DeleteFrame(NodeView iNode, bool isReference)
		{
			var ret = false;
			if (iNode != null)
			{
				if (iNode.NType != eNodeType.Tool)
				{
					// A subtree measurement also stores its frame in MeasData, so both cases
					// remove the same frame ID.
					if (iNode.ED.MeasData.HasFrame || iNode.SD.MeasNode != null)
					{
						ret = this.CallAsyncCMD<bool>(new AsyncCMDRemoveFrame(iNode.ED.MeasData.Frame.ID));
					}

					if (isReference)
					{
						ret = this.CallAsyncCMD<bool>(new AsyncCMDRemoveFrame(iNode.ED.RefData.Frame.ID));
					}
					// When a rotation-centre frame exists, the method returns right after removing
					// it and skips clearing the reference and measurement data below.
					if (iNode.JData.RCenter != null)
					{
						ret = this.CallAsyncCMD<bool>(new AsyncCMDRemoveFrame(iNode.JData.RCenter.ID));
						return ret;
					}
				}
			}
			// Tool nodes own no scene frames, so their data is cleared without any removal call. A
			// null iNode reaches this check and throws.
			if (ret || iNode.NType == eNodeType.Tool)
			{
				ret = true;
				if (isReference)
				{
					iNode.ED.ClearReferenceData();
				}
				// Measurement data is always cleared, even when only the reference was targeted,
				// because the measured pose depends on the reference.
				iNode.ED.ClearMeasureDate();
				iNode.SD.ClearMeasuredElement();
			}
			return ret;
		}
		
		/// <summary>
		/// Changes Reference of a given element. If new reference is Tool or this is reference again, no changes are made.
		/// </summary>
		/// <param name="iMeasured">Measured element</param>
		/// <param name="iNewRef">reference element</param>
		/// <returns></returns>
		private int ChangeReference(NodeView iMeasured, NodeView iNewRef)
		{
			var ret = -1;
			if(iMeasured.ED.RefData.Exists && iNewRef != null)
			{
				matH4 mxT = new matH4();
				EditorData data = iMeasured.ED;
				matH4 nRefPos = vHandler.GetNodeWORLDTransformation(iNewRef.SceneID);
				if (data.RefData.IsTool)
					nRefPos = new matH4(nRefPos.w.X, nRefPos.w.Y, nRefPos.w.Z);
				mxT = nRefPos;
				// Changing to a different node replaces the reference frame. Re-selecting the same
				// node instead folds the existing frame offset into mxT.
				if (iMeasured.ED.RefData.Node.CustomID != iNewRef.CustomID)
				{
					//old to cart pos
					if(!iMeasured.ED.RefData.IsTool)
					{
						// A tool reference has no scene frame, so nothing needs to be removed.
						this.CallAsyncCMD<bool>(new AsyncCMDRemoveFrame(iMeasured.ED.RefData.Frame.ID));
					}

					//no change in mchn bz because of removal of rtb frame link
					if (iNewRef.NType != eNodeType.Tool)
					{
						ret = this.CallAsyncCMD<int>(new AsyncCMDAddFrame(iNewRef.SceneID, TemporaryNodeVisuals.GetNodeSize()));
						//hide frame visualizer if case the selected element is also the measured element
						if (SelectedID != iMeasured.CustomID)
							this.CallAsyncCMD<bool>(new AsyncCMDActivateFrameNode(ret, false));
					}
					else
						ret = int.MaxValue;
				}
				else
					mxT *= data.RefData.Frame.FrameTrafo;

				if (data.MeasData.HasFrame)
				{
					matH4 fPose = data.MeasData.Frame.Transformation;
					matH4 parentFPose = new matH4();
					if (data.RefData.IsTool) // new measur point for missing tool?
						fPose = vHandler.GetNodeWORLDTransformation(iMeasured.SceneID);
					else
						parentFPose = vHandler.GetNodeWORLDTransformation(data.RefData.Node.SceneID) * data.RefData.Frame.FrameTrafo;
					// Re-expresses the unchanged world pose of the measured frame relative to the
					// new reference, so the measured frame stays where it is.
					matH4 newTrafoWithVpm = mxT.Inverse() * parentFPose * fPose;
					data.MeasData.Frame.SetTrafo(newTrafoWithVpm);
				}

				if (iMeasured.ED.RefData.Node.CustomID != iNewRef.CustomID)
					iMeasured.ED.CreateRefPt(ret, iNewRef);
				// The result is always 0 here, even when a new frame was added, so callers cannot
				// see the frame ID.
				ret = 0;
			}
			return ret;
		}
		/// <summary>
		/// Helper function to use when the measurement frame has already been corrected via ABC values.
		/// Updates the rigid body or subtree nodes containing the measured element according to the measurement frame holding said measured element.
		/// </summary>
		/// <param name="moveThisID">node id of the rigid body or the subtreejoint containing the measured element (or the element itself)</param>
		/// <param name="iED">editor data instance holding the measurement data</param>
		/// <param name="changedVal">data set by the user</param>
		private void MoveBodyMeasured(int moveThisID, EditorData iED, ChangedValue changedVal)//set rel ori of measure element
		{
			// The user's ABC values become the measured frame's transformation before the body is
			// moved to match it.
			iED.MeasData.Frame.SetTrafo(TransformCalc.AbcToMatr(changedVal.Value));

			if(iED.RefData.IsTool)
				MoveBodyWithToolRef(moveThisID, iED, changedVal);
			else
			{
				int iParentID = vHandler.GetParentNodeID(moveThisID);

				matH4 filler = new matH4();
				matH4 newTrafo = CalcTrafo(moveThisID, iED, ref filler);
			
				switch (vHandler.GetTrNodeType(iParentID))
				{
					case TrNodeTypeNet.trJointTrafoTypeF:
						// Reads the same parent as iParentID. On the Cartesian branch the parent
						// node receives the transformation.
						int iGrandParentID = vHandler.GetParentNodeID(moveThisID);
						// The moved node is reset to the identity matrix and the full correction
						// goes onto the parent, so the two transformations are not applied twice.
						this.CallAsyncCMD<bool>(new AsyncCMDSetNodeTransformation(moveThisID, new matH4()));//nullmatrix
						this.CallAsyncCMD<bool>(new AsyncCMDSetNodeTransformation(iGrandParentID, newTrafo));
						break;
					case TrNodeTypeNet.trLinkTrafoType://body
						int iRBID = vHandler.GetParentLinkNode(moveThisID);
						RIGID_BODY_NET_2 rb = vLoader.GetRigidBody(iRBID);
						// First() throws if the rigid body has no STL with this shape ID, so
						// moveThisID must name an STL of that body.
						STL_GEOM_NET_2 stl = rb.RB_STLGeoms.Where<STL_GEOM_NET_2>((STL_GEOM_NET_2 geom) => (geom.STL_Shape_ID == moveThisID)).First<STL_GEOM_NET_2>();
						stl.ChangeMatrix(newTrafo);
						// filler was filled by CalcTrafo and is the new frame pose for the
						// measurement frame on the moved STL.
						this.CallAsyncCMD<bool>(new AsyncCMDSetFramePlacement(iED.MeasData.Frame.ID, filler));
						break;
				}
			}

			//UpdateGraph
			this.CallAsyncCMD<object>(new AsyncCMDRebuildRigidBodyGraph());
			this.CallAsyncCMD<object>(new AsyncCMDRebuildCollisionScene());
		}
		/// <summary>
		/// Only to use when the measurement frame has already been corrected via ABC values.
		/// <para>Calculates transformation needed for the given body to move the measured element/frame according to the measured frame which holds the measured frame.</para>
		/// <para>Used when Tool are selected as reference for measurement.</para>
		/// </summary>
		/// <param name="moveThisID">nodeID of the rigid body the element/frame to be moved is located on.</param>
		/// <param name="iED">editor data instance holding the measurement data</param>
		/// <param name="frameTrafo">transformation of selected corner</param>
		/// <returns name="newTrafo">transformation, the rigid body must be moved to</returns>
		private matH4 CalcTrafo(int moveThisID, EditorData iED, ref matH4 frameTrafo)//set rel ori of measure element
		{
			int tempMoveBodyThisID = moveThisID; // testonly
			int parentMoveThisID = vHandler.GetParentNodeID(tempMoveBodyThisID);//node of Stl
			TempFrameData measFrameData = iED.MeasData.Frame;
			matH4 fPose = measFrameData.Transformation; // corrected by user abc
			int iRefNodeCID = iED.RefData.Node.CustomID;
			matH4 relNodePos = new matH4();
			matH4 refPose = new matH4();
			// Reference custom IDs of 0 or below skip the reference frame lookup, and relNodePos
			// and refPose stay identity matrices.
			if (iRefNodeCID > 0)
			{
				relNodePos = vNode.GetFramePlacement(iED.RefData.Frame.ID);
				refPose = vHandler.GetNodeWORLDTransformation(iRefNodeCID);
			}

			switch (vHandler.GetTrNodeType(parentMoveThisID))
			{
				case TrNodeTypeNet.trJointTrafoTypeR:
				case TrNodeTypeNet.trJointTrafoTypeF:
				case TrNodeTypeNet.trJointTrafoTypeT:
					int elemMoveThisID = parentMoveThisID;//rot node
					int parentElemMoveThisID = vHandler.GetParentNodeID(elemMoveThisID);//node of parent of rot node
					matH4 fTrafo = iED.MeasData.Frame.FrameTrafo;

					matH4 stlPose = vHandler.GetNodeWORLDTransformation(parentElemMoveThisID);
					matH4 animPose = vHandler.GetNodeTransformation(tempMoveBodyThisID);
					
					//Final Changings
					matH4 oldInvTrafo = fTrafo.Inverse();
					matH4 invStlPose = stlPose.Inverse();
					matH4 invRefPose = relNodePos.Inverse();
					matH4 invRefNodePose = refPose.Inverse();
					matH4 invAnimPose = animPose.Inverse();
					// Chain: parent-of-rotation-node world inverse, reference world pose,
					// reference frame placement, user-corrected measured pose, and the inverse of
					// the old frame offset and the current animation pose. The result is the new
					// local transformation for that node.
					matH4 newTrafo = invStlPose * refPose * relNodePos * fPose * oldInvTrafo * invAnimPose;
					frameTrafo = newTrafo;
					return newTrafo;
				case TrNodeTypeNet.trLinkTrafoType://body
					int iParentLinkID = vHandler.GetParentLinkNode(moveThisID);
					matH4 fTrafo2 = iED.MeasData.Frame.FrameTrafo;
					matH4 fInvTrafo = fTrafo2.Inverse();
					matH4 pTrafo = vHandler.GetNodeWORLDTransformation(iParentLinkID);
					matH4 pInvTrafo = pTrafo.Inverse();
					matH4 newTrafo2 = pInvTrafo * refPose * relNodePos * fPose * fInvTrafo;
					// For a body, the frame placement passed back is the new STL matrix followed
					// by the measured frame's own offset.
					frameTrafo = newTrafo2 * iED.MeasData.Frame.FrameTrafo;
					return newTrafo2;
				default:
					// An unsupported node type returns the identity and leaves frameTrafo
					// unchanged.
					Message = "Transformation on node of invalid type!";
					return new matH4();
			}
		}

		/// <summary>
		/// Only to use when the measurement frame has already been corrected via ABC values.
		/// Updates the rigid body or subtree nodes containing the measured element according to the measurement frame holding said measured element.
		/// Is called when a tool is chosen as reference for the measurement frame. In this case the the index of the reference frame node is taken into account.
		/// </summary>
		/// <param name="moveThisID">node id of the rigid body or the subtreejoint containing the measured element (or the element itself)</param>
		/// <param name="iED">editor data instance holding the measurement data</param>
		/// <param name="changedVal">data set by the user</param>
		private void MoveBodyWithToolRef(int moveThisID, EditorData iED, ChangedValue changedVal)
		{
			int tempMoveBodyThisID = moveThisID; // testonly
			int iParentLinkID = vHandler.GetParentLinkNode(moveThisID);
			int parentMoveThisID = vHandler.GetParentNodeID(tempMoveBodyThisID);//node of Stl
			matH4 filler = new matH4();
			matH4 newTrafo = CalcTrafoWithToolRef(moveThisID, iED, changedVal, ref filler);

			switch (vHandler.GetTrNodeType(parentMoveThisID))
			{
				case TrNodeTypeNet.trJointTrafoTypeF:
					this.CallAsyncCMD<bool>(new AsyncCMDSetNodeTransformation(parentMoveThisID, newTrafo));
					break;
				case TrNodeTypeNet.trLinkTrafoType://body
					RIGID_BODY_NET_2 rb = vLoader.GetRigidBody(iParentLinkID);
					STL_GEOM_NET_2 stl = rb.RB_STLGeoms.Where<STL_GEOM_NET_2>((STL_GEOM_NET_2 geom) => (geom.STL_Shape_ID == moveThisID)).First<STL_GEOM_NET_2>();
					stl.ChangeMatrix(newTrafo); //move body
					this.CallAsyncCMD<bool>(new AsyncCMDSetFramePlacement(iED.MeasData.Frame.ID, filler));
					break;
			}
		}

		/// <summary>
		/// Only to use when the measurement frame has already been corrected via ABC values.
		/// <para>Calculates transformation needed for the given body to move the measured element/frame according to the measured frame which holds the measured element.</para>
		/// <para>Used when Tool are selected as reference for measurement.</para>
		/// </summary>
		/// <param name="moveThisID">nodeID of the rigid body the element/frame to be moved is located on</param>
		/// <param name="iED">editor data instance holding the measurement data</param>
		/// <param name="changedVal">data set by the user</param>
		/// <param name="frameTrafo">transformation of selected corner</param>
		/// <returns name="newTrafo">transformation, the rigid body must be moved to</returns>
		private matH4 CalcTrafoWithToolRef(int moveThisID, EditorData iED, ChangedValue changedVal, ref matH4 frameTrafo)
		{
			int tempMoveBodyThisID = moveThisID; // testonly
			int iParentLinkID = vHandler.GetParentLinkNode(moveThisID);
			int parentMoveThisID = vHandler.GetParentNodeID(tempMoveBodyThisID);//node of Stl
			matH4 refToolPose = vHandler.GetNodeWORLDTransformation(iED.RefData.Node.CustomID);//STL node of tool
			int toolFrameID = _methods.pGetToolFrameID.Invoke(iED.RefData.Node.CustomID);
			matH4 tcpToTool = vNode.GetFramePlacement(toolFrameID);//frame of tooltip on body
			// equals world projection of 0,0,0 on the tooltip
			tcpToTool.w.X *= tcpToTool.x.X;
			tcpToTool.w.Y *= tcpToTool.y.Y;
			tcpToTool.w.Z *= tcpToTool.z.Z;
			matH4 relToolPose = refToolPose * tcpToTool;//moved STL of tool in last frame of toolpath
			// Keeps only the translation of the tool tip pose and drops its rotation.
			relToolPose = new matH4(relToolPose.w.X, relToolPose.w.Y, relToolPose.w.Z);

			matH4 aNodePose = vHandler.GetNodeTransformation(parentMoveThisID); //ANIM NODE
			matH4 iMeasTrafo = new matH4(iED.MeasData.Frame.Transformation.FlatMatrix());
			// The measured translation is negated so that it enters the chain as a reverse offset.
			iMeasTrafo.w.X *= -1;
			iMeasTrafo.w.Y *= -1;
			iMeasTrafo.w.Z *= -1;

			matH4 twoStepTrafo = new matH4();
			matH4 invTCPToTool = new matH4();
			matH4 tempTrafo = new matH4();
			matH4 relNodePos = new matH4();
			matH4 invANodePos = new matH4();
			switch (vHandler.GetTrNodeType(parentMoveThisID))
			{
				case TrNodeTypeNet.trJointTrafoTypeR:
				case TrNodeTypeNet.trJointTrafoTypeF:
				case TrNodeTypeNet.trJointTrafoTypeT:
					relNodePos = vNode.GetFramePlacement(iED.MeasData.Frame.ID);//MeasFrame relative to anim Node
					invANodePos = vHandler.GetNodeTransformation(moveThisID);
					matH4 invTransFStlPose = vHandler.GetNodeWORLDTransformation(vHandler.GetParentNodeID(parentMoveThisID)).Inverse();
					invTCPToTool = invTransFStlPose;
					break;
				case TrNodeTypeNet.trLinkTrafoType://body
					relNodePos = iED.MeasData.Frame.FrameTrafo;//MeasFrame relative to STL Node
					matH4 invTranslParent = vHandler.GetNodeWORLDTransformation(iParentLinkID).Inverse();
					invTCPToTool = invTranslParent;
					STL_GEOM_NET_2 stl = vLoader.GetRigidBody(iParentLinkID).RB_STLGeoms.Where<STL_GEOM_NET_2>((STL_GEOM_NET_2 geom) => (geom.STL_Shape_ID == moveThisID)).First<STL_GEOM_NET_2>();
					aNodePose = stl.STL_Mx;
					break;
				default:
					break;
			}
			// For a parent type not listed above, invTCPToTool, relNodePos and invANodePos stay
			// identity matrices in this chain.
			twoStepTrafo = invTCPToTool * relToolPose * iMeasTrafo * relNodePos.Inverse() * invANodePos.Inverse();
			tempTrafo = invTCPToTool * relToolPose;
			// tempTrafo keeps only the rotation of invTCPToTool * relToolPose. tt2 and tt3 are
			// both expressed in that rotated frame, so one translation component can be swapped on
			// its own.
			tempTrafo.w.X = 0;
			tempTrafo.w.Y = 0;
			tempTrafo.w.Z = 0;
			matH4 tt2 = tempTrafo.Inverse() * twoStepTrafo;
			matH4 tt3 = tempTrafo.Inverse() * aNodePose;
			matH4 newTrafo = new matH4(aNodePose);
			// A translation edit (X/Y/Z) replaces only that axis of the current pose and keeps the
			// other two. A rotation edit (A/B/C) takes the full orientation but keeps the current
			// position. Any other axis returns aNodePose unchanged.
			switch(changedVal.Axis)
			{
				case eAxis.X:
					tt3.w.X = tt2.w.X;
					newTrafo = tempTrafo * tt3;
					break;
				case eAxis.Y:
					tt3.w.Y = tt2.w.Y;
					newTrafo = tempTrafo * tt3;
					break;
				case eAxis.Z:
					tt3.w.Z = tt2.w.Z;
					newTrafo = tempTrafo * tt3;
					break;
				case eAxis.A:
				case eAxis.B:
				case eAxis.C:
					newTrafo = new matH4(twoStepTrafo);
					newTrafo.w.X = aNodePose.w.X;
					newTrafo.w.Y = aNodePose.w.Y;
					newTrafo.w.Z = aNodePose.w.Z;
					break;
				default:
					break;
			}

			// For a rigid body link the frame placement sits on the STL node, so the frame offset
			// is appended. For other node types the new node transformation is used directly.
			if (vHandler.GetTrNodeType(parentMoveThisID) == TrNodeTypeNet.trLinkTrafoType)//body
				frameTrafo = newTrafo * relNodePos;
			else
				frameTrafo = newTrafo;
			return newTrafo;
		}

		/// <summary>
		/// Relocate all elements located on the subtree to acquire ABC explicite values for the measured element.
		/// </summary>
		/// <param name="node">node containing subtree</param>
		/// <param name="changedVal">new ABC explicit values</param>
		private void MoveSubtree(NodeView node, ChangedValue changedVal)
		{
			if(node != null && node.NType == eNodeType.SubTreeJoint && node.SD.MeasNode != null)
			{
				node.ED.MeasData.Frame.SetTrafo(TransformCalc.AbcToMatr(changedVal.Value));

				matH4 filler = new matH4();
				matH4 newTrafo = new matH4();
				bool tool = node.ED.RefData.Exists && node.ED.RefData.IsTool;
				if (tool)
					newTrafo = CalcTrafoWithToolRef(node.SD.MeasNode.CustomID, node.ED, changedVal, ref filler);
				else
					newTrafo = CalcTrafo(node.SD.MeasNode.CustomID, node.ED, ref filler);

				// Two steps up from the measured element is the machine node whose world pose
				// anchors the subtree move.
				int mchnID = vHandler.GetParentNodeID(vHandler.GetParentNodeID(node.SD.MeasNode.CustomID));
				matH4 stlMcnPos = vHandler.GetNodeWORLDTransformation(mchnID);
				matH4 parentSbPos = vHandler.GetNodeWORLDTransformation(vHandler.GetParentNodeID(node.CustomID));
				matH4 invSbParentPos = parentSbPos.Inverse();
				matH4 currSbPos = vHandler.GetNodeTransformation(node.CustomID);
				matH4 parentMchnPos = vHandler.GetNodeWORLDTransformation(vHandler.GetParentNodeID(node.SD.MeasNode.CustomID));
				matH4 invParentMchnPos = parentMchnPos.Inverse();
				matH4 isbPos = vHandler.GetNodeWORLDTransformation(node.CustomID);
				matH4 mchnPos = new matH4();
				if (tool)
				{
					// relative stl pos of subtree element
					matH4 relSbMchnPos = invSbParentPos * stlMcnPos * newTrafo * invParentMchnPos * isbPos;

					// Mirrors CalcTrafoWithToolRef: the rotation-only part of the inverse parent
					// pose is the frame in which a single translation component is replaced.
					matH4 twoStepTrafo = invSbParentPos;
					twoStepTrafo.w.X = 0;
					twoStepTrafo.w.Y = 0;
					twoStepTrafo.w.Z = 0;
					matH4 tts1 = twoStepTrafo.Inverse() * relSbMchnPos;
					matH4 tts2 = twoStepTrafo.Inverse() * currSbPos;

					mchnPos = new matH4(currSbPos);
					// X/Y/Z copies one translation component of the computed pose into the current
					// subtree pose. A/B/C takes the computed orientation and keeps the current
					// position.
					switch (changedVal.Axis)
					{
						case eAxis.X:
							tts2.w.X = tts1.w.X;
							mchnPos = twoStepTrafo * tts2;
							break;
						case eAxis.Y:
							tts2.w.Y = tts1.w.Y;
							mchnPos = twoStepTrafo * tts2;
							break;
						case eAxis.Z:
							tts2.w.Z = tts1.w.Z;
							mchnPos = twoStepTrafo * tts2;
							break;
						case eAxis.A:
						case eAxis.B:
						case eAxis.C:
							mchnPos = new matH4(relSbMchnPos);
							mchnPos.w.X = currSbPos.w.X;
							mchnPos.w.Y = currSbPos.w.Y;
							mchnPos.w.Z = currSbPos.w.Z;
							break;
						default:
							break;
					}
				}
				else
				{
					// Without a tool reference the whole computed pose is applied, with no
					// per-axis filtering.
					mchnPos = invSbParentPos * stlMcnPos * newTrafo * invParentMchnPos * isbPos;
				}
				// The scene node and the cached subtree data get the same matrix, so later
				// relative calculations start from the moved pose.
				this.CallAsyncCMD<bool>(new AsyncCMDSetNodeTransformation(node.CustomID, mchnPos));
				node.SD.TransformationChanged(mchnPos);

				// The graph and the collision scene are rebuilt after every transformation change
				// so simulation data matches the new pose.
				this.CallAsyncCMD<object>(new AsyncCMDRebuildRigidBodyGraph());
				this.CallAsyncCMD<object>(new AsyncCMDRebuildCollisionScene());
			}
		}
		/// <summary>
		/// Calculate the position of the measured element of the given node in world coordinates.
		/// </summary>
		/// <param name="iNode">node containing the measured element</param>
		/// <returns></returns>
		private matH4 GetBodyPosition(NodeView iNode)
		{
			matH4 ret = new matH4();
			if (!iNode.ED.RefData.Exists)
			{
				if(iNode.NType == eNodeType.STLGeometry)
					ret = vHandler.GetNodeWORLDTransformation(iNode.SceneID) * vLoader.GetRigidBody(iNode.SceneID).RB_STLGeoms.Where<STL_GEOM_NET_2>((STL_GEOM_NET_2 geom) => (geom.STL_Shape_ID == iNode.CustomID)).First<STL_GEOM_NET_2>().STL_Mx;	
				else
					ret = vHandler.GetNodeWORLDTransformation(vHandler.GetParentNodeID(iNode.CustomID));
			}
			else
			{
				int tempID = iNode.CustomID;
				if (iNode.NType == eNodeType.SubTreeJoint && iNode.SD.MeasNode != null)
					tempID = iNode.SD.MeasNode.CustomID;
				int iParentID = vHandler.GetParentNodeID(tempID);
				
				int iRefNodeCID = iNode.ED.RefData.Node.CustomID;
				matH4 relNodePos = new matH4();
				matH4 refPos = new matH4(); //changes for rotcenter idx
				if (iRefNodeCID > 0) // falls das Referenzelement der Flansch ist (dauch nach wechsel des Flansches bleibt dann der Flansch erhalten)
				{
					relNodePos = vNode.GetFramePlacement(iNode.ED.RefData.Frame.ID);
					refPos = vHandler.GetNodeWORLDTransformation(iRefNodeCID);
					if (iNode.ED.RefData.IsTool)
						refPos = new matH4(refPos.w.X, refPos.w.Y, refPos.w.Z);
				}
				matH4 invRelNodePos = relNodePos.Inverse();
				matH4 invRefPos = refPos.Inverse();

				if (iNode.NType == eNodeType.STLGeometry)
				{
					int stlID = iNode.SceneID;

					matH4 stlPos = vLoader.GetRigidBody(stlID).RB_STLGeoms.Where<STL_GEOM_NET_2>((STL_GEOM_NET_2 geom) => (geom.STL_Shape_ID == tempID)).First<STL_GEOM_NET_2>().STL_Mx;
					matH4 measFPose = iNode.ED.MeasData.Frame.FrameTrafo;
					matH4 parentBodyPos = vHandler.GetNodeWORLDTransformation(stlID);
					ret = invRelNodePos * invRefPos * parentBodyPos * stlPos * measFPose;
				}
				else if (iNode.NType == eNodeType.SubTreeJoint)
				{
					matH4 measFramePose = vNode.GetFramePlacement(iNode.ED.MeasData.Frame.ID);
					matH4 bodyPos = vHandler.GetNodeWORLDTransformation(vHandler.GetParentNodeID(iNode.CustomID));
					matH4 virtMchn = vHandler.GetNodeWORLDTransformation(iNode.CustomID).Inverse() * vHandler.GetNodeWORLDTransformation(iParentID);
					matH4 virtSbNode = vHandler.GetNodeTransformation(tempID);
					matH4 bodyPos2 = vHandler.GetNodeTransformation(iNode.CustomID);
					ret = invRelNodePos * invRefPos * bodyPos * bodyPos2 * virtMchn * virtSbNode * measFramePose;
				}
				else
				{
					int virtJT = vHandler.GetParentNodeID(iParentID);
					matH4 fPose = vNode.GetFramePlacement(iNode.ED.MeasData.Frame.ID);
					matH4 pose0 = vHandler.GetNodeWORLDTransformation(virtJT);
					matH4 pose = vHandler.GetNodeTransformation(tempID);
					matH4 pose2 = vHandler.GetNodeTransformation(iParentID);

					ret = invRelNodePos * invRefPos * pose0 * pose2 * pose * fPose;
				}
			}
			return ret;
		}
		/// <summary>
		/// Calculates local bounding box of item regarding the selected node. 
		/// Used for calculation of transformation to selected reference element (internal). and for display in gui.
		/// </summary>
		/// <param name="sceneID"></param>
		/// <param name="customID"></param>
		/// <param name="stlMx"></param>
		/// <returns></returns>
		private double[,] GetLocalBoundingBox(int sceneID, int customID, ref matH4 stlMx)
		{
			this.CallAsyncCMD<object>(new AsyncCMDRebuildRigidBodyGraph());
			RIGID_BODY_NET_2 item = vLoader.GetRigidBody(sceneID);
			if (item != null)
			{
                double[,] bBox = item.RB_Geometry_BBox;
				// When sceneID equals customID the node is the body itself and its box is returned
				// unshifted; stlMx then keeps the value the caller passed in.
				if (sceneID != customID)
				{
					STL_GEOM_NET_2[] stls = item.RB_STLGeoms;
                    STL_GEOM_NET_2 muhStl = null;
                    var sel = from geom in stls
						  where geom.STL_Shape_ID == customID
						  select geom;
					if (sel.Count() > 0)
						muhStl = sel.First();
					if (muhStl != null)
					{
						stlMx = muhStl.STL_Mx;
						double[] trafo = new double[] { stlMx.w.X, stlMx.w.Y, stlMx.w.Z };
						// bBox is a 3x2 array, so Length / 2 gives 3 rows (x, y, z), each holding
						// a min and max. Both bounds are shifted by the STL's translation, e.g. an
						// x range of 10..50 with an STL offset of 10 becomes 0..40.
						for (int i = 0; i < bBox.Length / 2; i++)
						{
							for (int j = 0; j < 2; j++)
							{
								bBox[i, j] -= trafo[i];
							}
						}
					}
				}
				return bBox;
			}
			else
				return null;
		}
		/// <summary>
		/// Calculates the menu states according to the selected node type.
		/// Is called by GetPathStates which adds additional menu options according to the selected node.
		/// </summary>
		/// <param name="iNode"></param>
		/// <param name="oMenus"></param>
		private void GetAllMenuStates(NodeView iNode, ref Dictionary<ePath, eSeqState> oMenus)
		{
			switch (iNode.NType)
			{
				case eNodeType.None:
				case eNodeType.RelativeFixedJoint:
				case eNodeType.FixedJoint:
					break;
				case eNodeType.Tool:
				case eNodeType.Stock:
					if (Permission >= TreeEditorInterface.ePermission.FullAccess)
					{
						oMenus[ePath.ExecuteMeasurement] = GetMeasureMenuState();
						oMenus[ePath.Reference] = iNode.ED.GetRefState();
						iNode.ED.MeasData.FrameSet = oMenus[ePath.Reference] == eSeqState.Completed;
						oMenus[ePath.Measure] = iNode.ED.GetMeasState();
					}
					break;
				case eNodeType.TranslationalJoint:
					oMenus[ePath.JointSetGen] = eSeqState.Available;
					break;
				case eNodeType.RotationalJoint:
					oMenus[ePath.JointSetGen] = eSeqState.Available;
					oMenus[ePath.JointSetRot] = eSeqState.Available;
					break;
				case eNodeType.SubTreeJoint:
					oMenus[ePath.SubtreeMeasurement] = GetMeasureMenuState();
					oMenus[ePath.Reference] = iNode.ED.GetRefState();
					oMenus[ePath.SetFrame] = iNode.ED.GetMeasSetState();
					oMenus[ePath.Measure] = iNode.ED.GetMeasState();
					break;
				case eNodeType.RigidBodyLink:
				case eNodeType.RigidBodyLinkNoSTL:
					if(!iNode.GetParentIsRotOrTranslJoint())
					{
						oMenus[ePath.ExecuteMeasurement] = GetMeasureMenuState();
						oMenus[ePath.Reference] = iNode.ED.GetRefState();
						oMenus[ePath.SetFrame] = iNode.ED.GetMeasSetState();
						oMenus[ePath.Measure] = iNode.ED.GetMeasState();
					}
					break;
				case eNodeType.STLGeometry:
					oMenus[ePath.SwapSTL] = eSeqState.Available;
					oMenus[ePath.ExecuteMeasurement] = GetMeasureMenuState();	
					oMenus[ePath.Reference] = iNode.ED.GetRefState();
					oMenus[ePath.SetFrame] = iNode.ED.GetMeasSetState();
					oMenus[ePath.Measure] = iNode.ED.GetMeasState();
					break;
				default:
					break;
			}
		}
		private eSeqState GetMeasureMenuState()
        {
			var ret = eSeqState.Available;
			// Shows Completed if the virtual selection or its complex rigid body is measured, but
			// Locked wins when another STL of the same body already has a measured frame.
			if (VirtualSelected.ED.GetMeasState() == eSeqState.Completed)
				ret = eSeqState.Completed;
			if (TreeMode == TreeHandler.eTree.JointGeom && SelectedNode.ComplexExists)
				if (SelectedNode.Complex.RB.ED.GetMeasState() == eSeqState.Completed)
					ret = eSeqState.Completed;
			
			bool unMeasured = true;
			int scID = VirtualSelected.CustomID;
			// For a rigid body, any measured STL locks measurement on the body. For an STL, a
			// measured parent link locks it.
			if (VirtualSelected.IsRBLink() || TreeMode == TreeHandler.eTree.JointGeom && VirtualSelected.ComplexExists)
			{
				if (TreeMode == TreeHandler.eTree.JointGeom && VirtualSelected.ComplexExists)
					scID = VirtualSelected.Complex.RB.CustomID;
				RIGID_BODY_NET_2 rb = vLoader.GetRigidBody(scID);
				if (rb != null)
				{
					STL_GEOM_NET_2[] stls = rb.RB_STLGeoms;
					for (int i = 0; i < stls.Length; i++)
					{
						NodeView nodeV = _methods.pGetNodeByID(stls[i].STL_Shape_ID);
						if (nodeV != null && nodeV.ED.MeasData.HasFrame)
						{
							unMeasured = false;
							break;
						}
					}

				}
			}
			else if(VirtualSelected.NType == eNodeType.STLGeometry)
			{
				int parentLink = vHandler.GetParentLinkNode(scID);
				NodeView nodeV = _methods.pGetNodeByID.Invoke(parentLink);
				if (nodeV != null && nodeV.ED.MeasData.HasFrame)
					unMeasured = false;
				else if (TreeMode == TreeHandler.eTree.JointGeom)
				{
                    nodeV = _methods.pGetNodeByID.Invoke(vHandler.GetParentNodeID(parentLink));
					if(nodeV != null && nodeV.ComplexExists && nodeV.Complex.RB.ED.MeasData.HasFrame)
						unMeasured = false;
                }
			}
			if (!unMeasured)
				ret = eSeqState.Locked;
			return ret;
		}
		private void GetJoints(NodeView iOwner, int jointID, AXIS_JOINT_NET iAx, int childLinkID)
		{
			if (iAx != null)
			{
				iOwner.SD.AddJointID(jointID, iAx, childLinkID);
				// A negative child link ID ends the chain after the joint is recorded.
				if (childLinkID < 0) return;
				int[] childIDs = vHandler.GetChildrenNodeIDs(childLinkID);
				for (int i = 0; i < childIDs.Length; i++) //only one child at the time
				{
					if (vHandler.GetTrNodeType(childIDs.ElementAt<int>(i)) == TrNodeTypeNet.trJointTrafoTypeF)
					{
						// Assumes a Joint node has at least one child; First() throws otherwise.
						int idA = vHandler.GetChildrenNodeIDs(childIDs.ElementAt<int>(i)).First<int>();
						AXIS_JOINT_NET jt = vLoader.GetAxisJoint(idA);
						int childRBLinkID = vHandler.GetChildLinkNode(idA);
						GetJoints(iOwner, idA, jt, childRBLinkID);
					}
				}

			}
		}
		public STL_GEOM_NET_2 GetSTL(NodeView iNode)
		{
			RIGID_BODY_NET_2 rb = vLoader.GetRigidBody(iNode.SceneID);
			if (rb != null)
			{
				STL_GEOM_NET_2[] stls = rb.RB_STLGeoms;
				if (stls != null && stls.Length != 0)
				{
					for (int i = 0; i < stls.Length; i++)
					{
						if (stls[i].STL_Shape_ID == iNode.CustomID)
							return stls[i];
					}
				}
			}
			return null;
		}
		private IMenuData GetPathData(ePath path)
		{
			if (!SelectedIsNull())
				return VirtualSelected.ED.GetData(path);
			else
				return null;
		}
		/// <summary>
		/// Also stores the no-selection message as a side effect.
		/// </summary>
		private bool SelectedIsNull()
		{
			if (VirtualSelected != null)
				return false;
			else
			{
				Message = NoneSelectedMSG;
				return true;
			}
		}
		#endregion

		public void RunOne()
		{
			if (Permission >= TreeEditorInterface.ePermission.MachEditor)
				vHandler.RunOne();
		}

		/// <summary>
		/// creates coordinate system markers in world coords.
		/// </summary>
		public SortedList<int, int>[] CreateWorldCoordMarker()
		{
			if (vHandler != null && Permission >= TreeEditorInterface.ePermission.MachEditor)
			{
				SortedList<int, int>[] coordMarker = new SortedList<int, int>[2];
				for (int i = 0; i < coordMarker.Length; i++)
				{
					coordMarker[i] = new SortedList<int, int>();
				}

				int[] wrfNodes;
				matH4 iMch = new matH4();
				wrfNodes = vHandler.FilterNodes(vHandler.AllNodeID, TrNodeTypeNet.trWRFTrafoType);
				for (int i = 0; i < wrfNodes.Length; i++)
				{
					int frameID = this.CallAsyncCMD<int>(new AsyncCMDAddFrame(wrfNodes[i], 100));
					// The list maps node ID to frame ID, and Add throws on a duplicate node ID.
					bool ok = this.CallAsyncCMD<bool>(new AsyncCMDSetFramePlacement(frameID, iMch));
					ok = this.CallAsyncCMD<bool>(new AsyncCMDActivateFrameNode(frameID, true));
					coordMarker[0].Add(wrfNodes[i], frameID);
				}

				int[] linkNodes;
				linkNodes = vHandler.FilterNodes(vHandler.AllNodeID, TrNodeTypeNet.trLinkTrafoType);
				for (int i = 0; i < linkNodes.Length; i++)
				{
					int frameID = this.CallAsyncCMD<int>(new AsyncCMDAddFrame(linkNodes[i], 100));
					bool ok = this.CallAsyncCMD<bool>(new AsyncCMDSetFramePlacement(frameID, iMch));
					ok = this.CallAsyncCMD<bool>(new AsyncCMDActivateFrameNode(frameID, true));
					coordMarker[1].Add(linkNodes[i], frameID);
				}

				return coordMarker;
			}
			else
				return null;
		}
		public int AddWorldCoordMarker(int nodeID)
		{
			if (Permission >= TreeEditorInterface.ePermission.MachEditor)
			{
				return this.CallAsyncCMD<int>(new AsyncCMDAddFrame(nodeID, 100));
			}
			else
				return -1;
		}
		public bool SetAxisOrder(int iNewNodeID)
		{
			int parentNodeID = vHandler.GetParentNodeID(iNewNodeID);
			if (parentNodeID < 0)
				return false;
			int myJointNo = -1 ;
			// Takes the last matching index if an ID occurs more than once.
			for (int i=0; i < vHandler.AxesIDs.Length; i++)
			{
				if (vHandler.AxesIDs[i] == parentNodeID)
					myJointNo = i;
			}
			if (myJointNo < 0)
				return false;
			int[] tempOrder = vHandler.AxesOrders;
			// Moves this joint to the last position in the order; other entries are not shifted,
			// so duplicates can occur. The array is written back through the property setter.
			tempOrder[myJointNo] = vHandler.AxesIDs.Length - 1;
			vHandler.AxesOrders = tempOrder;
			return true;
		}

		public void CaptureAxisIDs()
		{
			EditorAxes.Clear();
			EditorAxes.AddRange(vHandler.AxesIDs);
		}

		public void DeleteRefAndMeasPts(int nodeID)
		{
			if (VirtualSelected != null && nodeID == VirtualSelected.CustomID)
			{
				List<int> toDelete = new List<int>();
				if (VirtualSelected.IsRigidBody())
					toDelete.Add(nodeID);
				// Collects every rigid body in the selected branch so that references and measured
				// elements pointing into it are removed tree-wide.
				GetLinkIDsInBranch(VirtualSelected, ref toDelete);

				NodeView rootNode = GetRootNode();
				if (rootNode != null)
				{
					DeleteRefAndMeasPts(rootNode, toDelete);
				}
			}
		}
		private void DeleteRefAndMeasPts(NodeView nodeV, List<int> linksInBranch)
		{
			for (int i = 0; i < nodeV.Children.Count; i++)
			{
				NodeView child = nodeV.Children[i];
				if (child != null)
				{
					if(child.ED.RefData.Exists && linksInBranch.Contains(child.ED.RefData.Node.CustomID))
						DeleteReference(child);
					if(child.SD.MeasNode != null && linksInBranch.Contains(child.SD.MeasNode.CustomID))
						DeleteSubtreeMeasPoint(child);

					DeleteRefAndMeasPts(child, linksInBranch);
				}
			}
		}
		private NodeView GetRootNode()
		{
			if (SelectedNode != null)
			{
				var temp = SelectedNode;
				while (temp.GetParent() != null)
				{
					temp = temp.GetParent();
				}
				return temp;
			}
			else
				return null;
		}
		private void GetLinkIDsInBranch(NodeView nodeV, ref List<int> resList)
		{
			for (int i = 0; i < nodeV.Children.Count; i++)
			{
				NodeView child = nodeV.Children[i];
				if (child != null)
				{
					if(child.IsRigidBody())
						resList.Add(child.CustomID);
					GetLinkIDsInBranch(child, ref resList);
				}
			}
		}

		public delegate void tVirtualChanged(NodeView iNewVirtualSelected);
		public event tVirtualChanged VirtualChanged
		{
			add { eVirtualChanged += value; }
			remove { eVirtualChanged -= value; }
		}
		private void EventVirtualChangedFire(NodeView iNewVirtual)
		{
			if (eVirtualChanged != null)
				eVirtualChanged(iNewVirtual);
		}

		public delegate void tRefreshSlidersReq();
		public event tRefreshSlidersReq RefreshSlidersReq
		{
			add { eRefreshSlidersReq += value; }
			remove { eRefreshSlidersReq -= value; }
		}
		private void EventRefreshSlidersReqFire()
		{
			if (eRefreshSlidersReq != null)
				eRefreshSlidersReq();
		}
	}
}
