/*
 * Drives a WPF editor panel for the node selected in a machine-model tree. SelectedItemChanged
 * reads the node's joint, rigid-body, tool, stock or STL data from the scene loader and handler,
 * fills the child views, and then picks which panels are shown from the node type, its read-only
 * flag and the permission level. Events from the child views flow back through the Do and Ask
 * members of the EditorMethods object, which change the scene. The handler is then queried again
 * so the matrix, rotation, world-position and temporary-frame inputs show the resulting state.
 * Init must run before any selection or event, because the handlers, loader and Func stay null
 * until then.
 */
using GLVisualizerNET;
using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.DataHandling;
using GarviNia.ModelTree.ItemManipulation.Panels;
using GarviNia.ModelTree.TreeViewModel;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GarviNia.ModelTree.ItemManipulation
{
    /// <summary>
    /// Interaction logic for ItemEditor.xaml
    /// </summary>
    public partial class ItemEditor : UserControl, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Pairs the axis whose value changed in a temporary-frame input with whether it was a
        /// measured value, which moves the body, or a frame coordinate, which moves only the frame;
        /// TempNodeView_TextChanged branches on IsMeasVal.
        /// </summary>
        public struct TempFrameChange
        {
            public eAxis Axis { get; private set; }
            public bool IsMeasVal { get; private set; }
            public TempFrameChange(eAxis iAxis, bool iIsMeasVal)
            {
                Axis = iAxis; IsMeasVal = iIsMeasVal;
            }
        }
        /// <summary>
        /// Values handed to the property view for one machine axis. Orientation is built as three
        /// A, B, C angles in PropertyView_AxisPropChanged, but taken from the joint's stored
        /// orientation in SelectedItemChanged. Label, Offset and Order come from the handler's
        /// per-axis arrays at the active axis index.
        /// </summary>
        public struct AxisProps
        {
            public double[] Position { get; set; }
            public double[] Orientation { get; set; }
            public string Label { get; set; }
            public double Offset { get; set; }
            public int Order { get; set; }

            public AxisProps(double[] iPos, double[] iOri, string iLabel, double iOffset, int iOrder)
            {
                Position = iPos; Orientation = iOri; Label = iLabel; Offset = iOffset; Order = iOrder;
            }
        }

        #region Fields and constructor
        /// <summary>
        /// Scene handler that supplies transformations, axis tables and the tool and stock setters;
        /// null until Init.
        /// </summary>
        private SceneHandler vHandler;
        /// <summary>
        /// Loader used to read joint, rigid-body and relative-transform data by node ID.
        /// </summary>
        private SceneLoaderNET vLoader;
        /// <summary>
        /// Temporary-node handler, used here only to get the placement of a measured frame in
        /// SetWorldPosValues.
        /// </summary>
        private TempNodeHandler vNode;
        /// <summary>
        /// Editor operations: Do changes the model and Ask queries it or moves the machine. It is
        /// null until Init assigns it, so any event handler that runs before Init throws.
        /// </summary>
        private EditorMethods Func = null;
        /// <summary>
        /// Custom IDs of nodes that gained a measurement point through this editor. An ID is added
        /// when an add succeeds and removed when a delete succeeds, and the list is read to enable
        /// or disable the frame button.
        /// </summary>
        private List<int> ElemsWithSetFrame = new List<int>();

        public ItemEditor()
        {
            InitializeComponent();
        }
        #endregion
        #region Properties
        /// <summary>
        /// Untyped entry point for the selection. The setter casts with 'as', so any object that is
        /// not a NodeView leaves ActiveNode null, which SelectedItemChanged treats as no selection.
        /// </summary>
        public object ActiveNodeObj
        {
            get { return ActiveNode; }
            set
            {
                try { ActiveNode = value as NodeView; }
                catch (Exception) { throw new FormatException("Failed to convert \"" + value.GetType().ToString() + "\" type to NodeBase"); }
            }
        }
        private NodeView ActiveNode { get; set; }
        /// <summary>
        /// Index of the selected node in vHandler.AxesIDs, or -1 when the node is not an axis. It
        /// indexes AxesLabels, AxesOffsets, AxesOrders and the slider list, so those lookups need a
        /// value other than -1.
        /// </summary>
        private int ActiveAxisID { get; set; }
        private List<TrNodeTypeNet> AllAxes { get; set; }
        /// <summary>
        /// Reads and writes the matrix held by the matrix view, so an assignment updates the
        /// display directly.
        /// </summary>
        private matH4 NodeMatrix
        {
            get { return matrixView.MyMatrix; }
            set { matrixView.MyMatrix = value; }
        }
        /// <summary>
        /// Same pass-through for the rotation view's vector.
        /// </summary>
        private RotationView RotationVector
        {
            get { return rotationView.MyVector; }
            set { rotationView.MyVector = value; }
        }
        #endregion
        #region other stuff
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with the given name when there are subscribers.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Collapsed unless at least one of the properties, STL or subtree panels is visible; it is
        /// recomputed at the end of SetSubControlVisibility and registered with Collapsed as its
        /// default.
        /// </summary>
        public Visibility CombinedPanelVis
        {
            get { return (Visibility)GetValue(CombinedPanelVisProperty); }
            set { SetValue(CombinedPanelVisProperty, value); }
        }
        private static void OnCombinedPanelVisPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            ItemEditor sender = source as ItemEditor;
            sender.CombinedPanelVis = (Visibility)e.NewValue;
        }
        // The custom dependency property itself
        public static readonly DependencyProperty CombinedPanelVisProperty = DependencyProperty.Register("CombinedPanelVis",
            typeof(Visibility), typeof(ItemEditor), new PropertyMetadata(Visibility.Collapsed, OnCombinedPanelVisPropertyChanged));

        /// <summary>
        /// Header text built in SelectedItemChanged from the name, the ID and the node type, for
        /// example "Base, ID12, FixedJoint"; registered with an empty string as default.
        /// </summary>
        public string NodeNameDisplayed
        {
            get { return (string)GetValue(NodeNameDisplayedProperty); }
            set { SetValue(NodeNameDisplayedProperty, value); }
        }

        public static readonly DependencyProperty NodeNameDisplayedProperty = DependencyProperty.Register("NodeNameDisplayed", typeof(string), typeof(ItemEditor), new PropertyMetadata(""));
        #endregion
        #region EventHandling
        /// <summary>
        /// Applies the edited joint properties, then reads the joint back instead of reusing
        /// iProps, so the view shows the values the model holds. TransformCalc.AxisToRpy turns the
        /// joint axis into A, B, C angles, which are combined with the rotation center and the
        /// active axis's label, offset and order. ActiveAxisID must be a valid index here; it is
        /// set only for rotational and translational joints found in AxesIDs.
        /// </summary>
        private void PropertyView_AxisPropChanged(JointData.JointProps iProps)
        {
            Func.Do.pSetAxisJoint(iProps, -1);
            JointData.JointProps props = Func.Ask.pGetJointData(null);
            TransformCalc tran = TransformCalc.AxisToRpy(props.Axis);
            AxisProps axProps = new AxisProps(props.RotCenter, new double[] { tran.A, tran.B, tran.C }, vHandler.AxesLabels[ActiveAxisID], vHandler.AxesOffsets[ActiveAxisID], vHandler.AxesOrders[ActiveAxisID]);
            propertyView.Update(axProps);
            // The sliders are reloaded last because the joint data they are loaded from has just
            // changed.
            RefreshAxisSliders();
        }

        /// <summary>
        /// Commits the tool diameter and length on Return only. The node's tool data is always
        /// updated, while the scene is changed only as decided below.
        /// </summary>
        private void ToolView_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                ActiveNode.Tool.D = toolView.Diameter;
                ActiveNode.Tool.L = toolView.Length;
                // The scene is updated only with at least Standard permission and the tool shown.
                // The call passes the tool type with underlying value 1, the length, the diameter,
                // 0.4 times the length (a length of 50 gives 20), the diameter again and 0. It is
                // addressed to the ToolNodeID entry equal to the tool's NodeID; if that ID is
                // absent, IndexOf returns -1 and the index lookup fails.
                if (Func.Ask.pGetPermissionLevel() >= DatahandlingExtension.eEditorPermission.Standard && toolView.Shown)
                    vHandler.SetToolData((ToolTypeNET)Enum.ToObject(typeof(ToolTypeNET), 1), (float)ActiveNode.Tool.L, (float)ActiveNode.Tool.D, (float)(ActiveNode.Tool.L * 0.4), (float)ActiveNode.Tool.D, 0, vHandler.ToolNodeID[vHandler.ToolNodeID.ToList().IndexOf(ActiveNode.Tool.NodeID)]);
            }
        }
        /// <summary>
        /// Toggles tool visibility. Below Standard permission only the node's Visible flag changes
        /// and the scene is left as it is.
        /// </summary>
        private void ToolView_CheckChanged(bool isChecked)
        {
            ActiveNode.Tool.Visible = isChecked;
            int id = vHandler.ToolNodeID.ToList().IndexOf(ActiveNode.Tool.NodeID);
            if (Func.Ask.pGetPermissionLevel() >= DatahandlingExtension.eEditorPermission.Standard)
            {
                // Checking attaches the tool to the active node with its current sizes, copies the
                // tool direction back from the scene and turns tool length correction on.
                // Unchecking detaches the tool by passing node 0, zeroes every size and turns
                // length correction off.
                if (isChecked)
                {
                    vHandler.ToolChange(ActiveNode.CustomID, vHandler.ToolNodeID[id]);
                    vHandler.SetToolData((ToolTypeNET)Enum.ToObject(typeof(ToolTypeNET), 1), (float)ActiveNode.Tool.L, (float)ActiveNode.Tool.D, (float)(ActiveNode.Tool.L * 0.4), (float)ActiveNode.Tool.D, 0, vHandler.ToolNodeID[id]);
                    ActiveNode.Tool.SetDirection(vHandler.GetToolDir(vHandler.ToolNodeID[id]));
                    Func.Ask.pActivateTLengthCorr(true);
                }
                else
                {
                    vHandler.ToolChange(0, vHandler.ToolNodeID[id]);
                    vHandler.SetToolData((ToolTypeNET)Enum.ToObject(typeof(ToolTypeNET), 1), 0, 0, 0, 0, 0, vHandler.ToolNodeID[id]);
                    Func.Ask.pActivateTLengthCorr(false);
                }
            }
        }

        /// <summary>
        /// Commits the stock diameter and length on Return only; the node data is updated first,
        /// then the scene if permitted.
        /// </summary>
        private void StockView_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                // Dimensions are stored as {diameter, diameter, length} and the z offset as minus
                // the length. A diameter of 30 and a length of 100 give {30, 30, 100} with z
                // offset -100.
                ActiveNode.Stock.Dimension = new double[] { stockView.Diameter, stockView.Diameter, stockView.Length };
                ActiveNode.Stock.Offset[2] = -(stockView.Length);
                // With Standard permission and the stock shown, the three dimensions and three
                // offsets are sent as six floats, then the tool–stock collision geometry is
                // refreshed.
                if (Func.Ask.pGetPermissionLevel() >= DatahandlingExtension.eEditorPermission.Standard && stockView.Shown)
                {
                    vHandler.SetStocktype(ActiveNode.CustomID, (StockTypeNET)Enum.ToObject(typeof(StockTypeNET), 1), new List<float> { (float)ActiveNode.Stock.Dimension[0], (float)ActiveNode.Stock.Dimension[1], (float)ActiveNode.Stock.Dimension[2], (float)ActiveNode.Stock.Offset[0], (float)ActiveNode.Stock.Offset[1], (float)ActiveNode.Stock.Offset[2] });
                    vHandler.UpdateToolStockCollisionGeometry();
                }
            }
        }
        /// <summary>
        /// Toggles stock visibility on the node, and in the scene only with at least Standard
        /// permission.
        /// </summary>
        private void StockView_CheckChanged(bool isChecked)
        {
            ActiveNode.Stock.Visible = isChecked;
            int id = vHandler.StockNodeID.ToList().IndexOf(ActiveNode.CustomID);
            if (Func.Ask.pGetPermissionLevel() >= DatahandlingExtension.eEditorPermission.Standard)
            {
                // Checking resends the stored six values. Unchecking sends three zeros and
                // rebuilds the collision scene. The tool–stock collision geometry is refreshed
                // after either branch.
                if (isChecked) vHandler.SetStocktype(ActiveNode.CustomID, (StockTypeNET)Enum.ToObject(typeof(StockTypeNET), 1), new List<float> { (float)ActiveNode.Stock.Dimension[0], (float)ActiveNode.Stock.Dimension[1], (float)ActiveNode.Stock.Dimension[2], (float)ActiveNode.Stock.Offset[0], (float)ActiveNode.Stock.Offset[1], (float)ActiveNode.Stock.Offset[2] });
                else
                {
                    vHandler.SetStocktype(ActiveNode.CustomID, (StockTypeNET)Enum.ToObject(typeof(StockTypeNET), 1), new List<float> { 0, 0, 0 });
                    vHandler.RebuildCollisionScene();
                }
                vHandler.UpdateToolStockCollisionGeometry();
            }
        }

        /// <summary>
        /// Applies a typed rotation on Return only, and ignores senders that are not a
        /// RotationView. The matrix built from the A, B, C values is shown first, then the body is
        /// moved.
        /// </summary>
        private void Rotation_ValueChanged(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                if (!(sender is RotationView)) return;

                RotationView _sender = sender as RotationView;

                RotationVector = _sender;
                matH4 rotMatrix = TransformCalc.AbcToMatr((TransformCalc)_sender);
                NodeMatrix = rotMatrix;

                Func.Do.pMoveBody((TransformCalc)_sender);

                // After the move, the displayed matrix is replaced by the one read back from the
                // scene. For STL geometry that is the geometry's own matrix, or a new matH4 when
                // the geometry is not found. For other nodes it is the node's handler
                // transformation.
                if (ActiveNode.NType == eNodeType.STLGeometry)
                {
                    STL_GEOM_NET_2 currSTLGeom = GetSelectedSTLGeom();
                    if (currSTLGeom != null) NodeMatrix = currSTLGeom.STL_Mx;
                    else NodeMatrix = new matH4();
                }
                else NodeMatrix = vHandler.GetNodeTransformation(ActiveNode.CustomID);
            }

        }

        /// <summary>
        /// Recolors the selected STL geometry through the editor operations.
        /// </summary>
        private void StlGeometryView_ColorChanged(System.Drawing.Color iNewColor, EventArgs e)
        {
            Func.Do.pColorSTL(iNewColor);
        }
        /// <summary>
        /// The new path is stored on the node's data first, because pReplaceSTL is called without
        /// arguments.
        /// </summary>
        private void StlGeometryView_FileNameChanged(string iNewmFileName, EventArgs e)
        {
            ActiveNode.ED.AdditionData.SetSTLFile(iNewmFileName);
            Func.Do.pReplaceSTL();
        }
        /// <summary>
        /// Changes the transparency directly on the geometry object; nothing happens when the
        /// geometry cannot be found.
        /// </summary>
        private void StlGeometryView_TransparencyChanged(double iNewTransparency, EventArgs e)
        {
            STL_GEOM_NET_2 currSTLGeom = GetSelectedSTLGeom();
            if (currSTLGeom != null)
                currSTLGeom.ChangeTransparency(iNewTransparency);
        }

        /// <summary>
        /// Rewrites the technical name around the new subtree file name, which is read from the
        /// sending SubtreeView. Everything before the last double quote is dropped and replaced by
        /// a space, a quote and the name. For 'Sub "old"' the last quote is at index 8, which
        /// leaves '"', and that becomes ' "new"'. A name without a quote gives index -1, and Remove
        /// throws.
        /// </summary>
        private void SubtreeGeometryView_FileNameChanged(object sender, string iNewFileName, EventArgs e)
        {
            string newName = (sender as SubtreeView).SubtreeFileName;
            int indx = ActiveNode.TechnicalName.LastIndexOf("\"");
            ActiveNode.TechnicalName = ActiveNode.TechnicalName.Remove(0, indx).Insert(0, " \"" + newName);
        }

        /// <summary>
        /// Selects the new reference node (null clears it) and refreshes the frame inputs.
        /// Measurement input stays enabled only while a reference exists.
        /// </summary>
        private void RefNodeView_ReferenceChanged(object node)
        {
            Func.Do.pSelectReference(node as NodeView);
            RefChangedUpdateView(node != null);
        }

        /// <summary>
        /// Adds a measurement point or deletes the active node's measurement frame.
        /// ElemsWithSetFrame changes only when the operation reports success: a positive result
        /// when adding, true when deleting. The measurement inputs are refreshed or reset
        /// afterwards in both cases.
        /// </summary>
        private void TempNodeView_BtnClicked(bool add)
        {
            if (add)
            {
                if (Func.Do.pAddMeasurePoint() > 0) ElemsWithSetFrame.Add(ActiveNode.CustomID);
            }
            else
            {
                if (Func.Do.pDeleteFrame(false))
                {
                    ElemsWithSetFrame.Remove(ActiveNode.CustomID);
                    // Re-enables the add button after a delete; SelectedItemChanged disables it
                    // while a frame is recorded for the node.
                    tNodeView.ButtonEnabled = true;
                }
            }
            InitElementsRelevantToTempNode(true, ActiveNode, add);
        }
        /// <summary>
        /// A measured-value edit moves the body itself, so the machine is re-posed from the current
        /// slider values. A frame edit moves only the measurement frame (first argument false, no
        /// corner), and its inputs are reloaded from the frame data. Both branches end by
        /// recomputing the world position.
        /// </summary>
        void TempNodeView_TextChanged(TransformCalc vals, TempFrameChange changedCoord)
        {
            if (changedCoord.IsMeasVal)
            {
                Func.Do.pMoveBodyMeasured(new ChangedValue(changedCoord.Axis, vals));
                Refresh_MachineModel();
                SetWorldPosValues(ActiveNode);
            }
            else
            {
                Func.Do.pMoveFrame(false, eCorner.None, new ChangedValue(changedCoord.Axis, vals));
                tNodeView.UpdateInputs(ActiveNode.ED.MeasData.Frame, vHandler.GetTrNodeType(ActiveNode.CustomID));
                SetWorldPosValues(ActiveNode);
            }
        }

        /// <summary>
        /// Switching the measurement frame's corner moves the frame with no value change, then
        /// reloads its inputs and the world position.
        /// </summary>
        void TempNodeView_SelectedItemChanged(eCorner selectedCorner, EventArgs e)
        {
            Func.Do.pMoveFrame(false, selectedCorner, null);
            tNodeView.UpdateInputs(ActiveNode.ED.MeasData.Frame, vHandler.GetTrNodeType(ActiveNode.CustomID));
            SetWorldPosValues(ActiveNode);
        }

        /// <summary>
        /// Same as the frame edit above, but for the reference frame (first argument true).
        /// RefChangedUpdateView(true) then reloads both frame views.
        /// </summary>
        void RefTempNodeView_TextChanged(TransformCalc vals, TempFrameChange changedCoord)
        {

            Func.Do.pMoveFrame(true, eCorner.None, new ChangedValue(changedCoord.Axis, vals));
            RefChangedUpdateView(true);
        }

        /// <summary>
        /// Corner change for the reference frame, followed by the same reload of both frame views.
        /// </summary>
        void RefTempNodeView_SelectedItemChanged(eCorner selectedCorner, EventArgs e)
        {

            Func.Do.pMoveFrame(true, selectedCorner, null);
            RefChangedUpdateView(true);
        }

        /// <summary>
        /// Passes the collision offset to the editor operations.
        /// </summary>
        private void CollView_OffsetChanged(double offset)
        {
            Func.Do.pUpdateCollOffset(offset);
        }
        #endregion
        /// <summary>
        /// Wires the editor to the scene and must run before any selection or event. The matrix and
        /// rotation start as fresh defaults. tNodeView is initialised with false and tNodeViewRef
        /// with true, the same flag pMoveFrame gets for each frame.
        /// </summary>
        public void Init(SceneHandler iHandler, SceneLoaderNET iLoader, TempNodeHandler iTempHandler, EditorMethods iEdM)
        {
            vHandler = iHandler;
            vLoader = iLoader;
            vNode = iTempHandler;

            NodeMatrix = new matH4();
            RotationVector = new RotationView();
            tNodeView.Init(false);
            tNodeViewRef.Init(true);
            refNodeView.Init();
            axisSlidersView.Init(iEdM);

            Func = iEdM;
        }
        /// <summary>
        /// Clears only the reference view; the other views keep their content until the next
        /// selection.
        /// </summary>
        public void Reset()
        {
            refNodeView.Clear();
        }
        /// <summary>
        /// Hides the content panels by treating the node as type None and not read-only.
        /// </summary>
        public void DefaultAppearance()
        {
            SetSubControlVisibility(eNodeType.None,false);
        }
        /// <summary>
        /// Reloads the sliders from the handler's axis IDs and the loader's joints. It then poses
        /// the machine from the handler's stored axis values, not from the sliders.
        /// </summary>
        public void RefreshAxisSliders()
        {
            AXIS_JOINT_NET[] axisJoint = vLoader.GetAllAxisJoint();
            axisSlidersView.Load(vHandler.AxesIDs, axisJoint);

            Refresh_MachineModel(vHandler.AxesValues.ToList());
        }
        /// <summary>
        /// Poses the machine from the values currently on the sliders.
        /// </summary>
        public void Refresh_MachineModel()
        {
            Refresh_MachineModel(GetAxisSlidersValues());
        }
        public void Refresh_MachineModel(List<float> AxesValues)
        {
            Func.Ask.pMoveMachine(AxesValues);
        }

        /// <summary>
        /// Central refresh for a new selection. ActiveAxisID is reset first, so a node that is not
        /// an axis never keeps an earlier axis index. The switch fills the type-specific views and
        /// may pick a transformation into temp. After it, the rotation, frame views, button state,
        /// world position and panel visibility are updated in that order.
        /// </summary>
        public void SelectedItemChanged(object newSelected)
        {
            ActiveNodeObj = newSelected;
            ActiveAxisID = -1;

            // No selection: the world position shows a default matrix and the panels are hidden.
            if (ActiveNode == null)
            {
                SetWorldPosValues();
                DefaultAppearance();
            }
            else
            {
                int iNodeID = ActiveNode.CustomID;
                RIGID_BODY_NET_2 localRB = null;
                AXIS_JOINT_NET localAXIS = vLoader.GetAxisJoint(iNodeID);
                matH4 temp = null;
                switch (ActiveNode.NType)
                {
                    case eNodeType.SubTreeJoint:
                        // Only subtree joints carry a path. A path under the working directory is
                        // made relative: working directory "/w/" and path "/w/sub/a.xml" give
                        // "sub/a.xml". The matrix comes from the joint's scene node, not from the
                        // tree node.
                        AXIS_SUBTREE_NET localSubtree = localAXIS as AXIS_SUBTREE_NET;
                        if (localSubtree != null)
                        {
                            string temp1 = localSubtree.SUBTREE_PATH;
                            string temp2 = vHandler.WorkingDirectory;
                            if (temp1.StartsWith(temp2)) temp1 = temp1.Remove(0, temp2.Length);
                            subtreeGeometryView.SubtreeFileName = temp1;
                            temp = vHandler.GetNodeTransformation(localSubtree.JOINT_SCENE_ID);
                        }
                        break;
                    case eNodeType.RotationalJoint:
                    case eNodeType.TranslationalJoint:
                        temp = vHandler.GetNodeTransformation(iNodeID);
                        int[] AxeIDs = vHandler.AxesIDs;
                        ActiveAxisID = -1;
                        // The scan has no break. With no match, ActiveAxisID stays -1 and the
                        // property view keeps its previous content.
                        for (int i = 0; i < AxeIDs.Length; i++)
                            if (AxeIDs[i] == iNodeID) ActiveAxisID = i;
                        if (ActiveAxisID != -1)
                        {
                            AxisProps axProps = new AxisProps(localAXIS.JOINT_CENTER_POINT, localAXIS.JOINT_ORIENTATION, vHandler.AxesLabels[ActiveAxisID], vHandler.AxesOffsets[ActiveAxisID], vHandler.AxesOrders[ActiveAxisID]);
                            propertyView.Update(axProps);
                        }
                        break;
                    case eNodeType.RelativeFixedJoint:
                        // Indices 0 to 5 of the relative transform parameters fill X, Y, Z, A, B,
                        // C here; indices 6 to 8 fill Cx, Cy, Cz after the switch.
                        float[] rfxParam = vLoader.GetRelativTrafoParameters(iNodeID);
                        RotationVector.Xvalue = rfxParam[0];
                        RotationVector.Yvalue = rfxParam[1];
                        RotationVector.Zvalue = rfxParam[2];
                        RotationVector.Avalue = rfxParam[3];
                        RotationVector.Bvalue = rfxParam[4];
                        RotationVector.Cvalue = rfxParam[5];
                        temp = vHandler.GetNodeTransformation(localAXIS.JOINT_SCENE_ID);
                        break;
                    case eNodeType.FixedJoint:
                        temp = vHandler.GetNodeTransformation(iNodeID);
                        break;
                    case eNodeType.RigidBodyLink:
                    case eNodeType.Stock:
                        localRB = vLoader.GetRigidBody(iNodeID);
                        temp = vHandler.GetNodeTransformation(iNodeID);
                        // Index 0 of the stock dimensions holds the diameter and index 2 the
                        // length; a missing array shows zeros.
                        if (ActiveNode.Stock.Exists)
                        {
                            stockView.Diameter = ActiveNode.Stock.Dimension != null ? ActiveNode.Stock.Dimension[0] : 0;
                            stockView.Length = ActiveNode.Stock.Dimension != null ? ActiveNode.Stock.Dimension[2] : 0;
                            stockView.Shown = ActiveNode.Stock.Visible;
                        }
                        break;
                    case eNodeType.Tool:
                        // Tool values are filled only when the node has a tool, otherwise the view
                        // keeps its earlier values. No matrix is picked here, so the fallback
                        // after the switch applies.
                        if (ActiveNode.Tool.Exists)
                        {
                            toolView.Diameter = ActiveNode.Tool.D;
                            toolView.Length = ActiveNode.Tool.L;
                            toolView.Shown = ActiveNode.Tool.Visible;
                        }
                        localRB = vLoader.GetRigidBody(iNodeID);
                        break;
                    case eNodeType.STLGeometry:
                        // STL shapes belong to the parent rigid body found by SceneID; the shape
                        // is matched by the node's CustomID, and the first match wins.
                        localRB = vLoader.GetRigidBody(ActiveNode.SceneID);
                        if (localRB != null)
                        {
                            STL_GEOM_NET_2[] localSTLGeoms = localRB.RB_STLGeoms;
                            if (localSTLGeoms != null && localSTLGeoms.Length != 0)
                            {
                                int j = -1;
                                for (int i = 0; i < localSTLGeoms.Length; i++)
                                {
                                    if (localSTLGeoms[i].STL_Shape_ID == iNodeID)
                                    {
                                        j = i;
                                        break;
                                    }
                                }
                                if (j >= 0)
                                {
                                    stlGeometryView.STLFileName = localSTLGeoms[j].STL_Path;
                                    // Alpha is the opacity as a byte. A transparency of 0.25 gives
                                    // (1 - 0.25) * 255 = 191.25, cast to 191, and a brush value of
                                    // 75.
                                    stlGeometryView.STLColor = System.Drawing.Color.FromArgb((byte)((1 - (float)localSTLGeoms[j].STL_Transparency) * 255), localSTLGeoms[j].STL_Color);
                                    stlGeometryView.STLUIBrushTransparency = ((1 - localSTLGeoms[j].STL_Transparency) * 100);
                                    temp = localSTLGeoms[j].STL_Mx;
                                }
                                else
                                {
                                    // No matching shape: the view gets a blank file name, opaque
                                    // white and a zero brush value, and temp stays null.
                                    stlGeometryView.STLFileName = "";
                                    stlGeometryView.STLColor = System.Drawing.Color.FromArgb(255, 255, 255, 255);
                                    stlGeometryView.color.Text = "";
                                    stlGeometryView.STLUIBrushTransparency = 0;
                                }
                            }
                            else
                            {
                                stlGeometryView.STLFileName = "";
                                stlGeometryView.STLColor = System.Drawing.Color.FromArgb(255, 255, 255, 255);
                                stlGeometryView.color.Text = "";
                                stlGeometryView.STLUIBrushTransparency = 0;
                            }
                        }
                        break;
                    // Other types get the default appearance here, but SetSubControlVisibility
                    // still runs below with the same type.
                    default: DefaultAppearance(); break;
                }
                // When the switch left temp null (tool, unmatched STL, missing subtree), the
                // node's own handler transformation is shown.
                if (temp != null) NodeMatrix = temp;
                else NodeMatrix = vHandler.GetNodeTransformation(iNodeID);

                NodeNameDisplayed = ActiveNode.CustomName + ", ID" + ActiveNode.CustomID + ", " + ActiveNode.NType.ToString();
                // The rotation view takes the angles that TransformCalc.MatrToRpy derives from the
                // final matrix. For relative fixed joints, parameters 6 to 8 fill the center
                // values and that section is shown; otherwise it is Hidden, which keeps its layout
                // space.
                RotationVector = (RotationView)TransformCalc.MatrToRpy(NodeMatrix);
                if (vLoader.isRelativeFixJoint(iNodeID))
                {
                    float[] Temp = vLoader.GetRelativTrafoParameters(iNodeID);
                    RotationVector.Cxvalue = Temp[6];
                    RotationVector.Cyvalue = Temp[7];
                    RotationVector.Czvalue = Temp[8];
                    rotationView.VisibilityRelativeRot = Visibility.Visible;
                }
                else rotationView.VisibilityRelativeRot = Visibility.Hidden;

                // Both frame views start from their default view and are filled only when their
                // frame exists. Measurement input is enabled only when a reference frame exists.
                refNodeView.UpdateView(ActiveNode);
                tNodeView.DefaultView();
                tNodeView.MeasureEnabled = ActiveNode.ED.RefData.Exists;
                if (ActiveNode.ED.MeasData.HasFrame)
                {
                    tNodeView.UpdateInputs(ActiveNode.ED.MeasData.Frame, vHandler.GetTrNodeType(iNodeID));
                }

                tNodeViewRef.DefaultView();
                if (ActiveNode.ED.RefData.Exists)
                {
                    tNodeViewRef.UpdateInputs(ActiveNode.ED.RefData.Frame, vHandler.GetTrNodeType(iNodeID));
                }

                // The add button is disabled while a frame is recorded. For an STL node that means
                // its parent's SceneID is in ElemsWithSetFrame. For other nodes it means an STL
                // shape of the rigid body with this ID is in the list.
                if (ActiveNode.NType == eNodeType.STLGeometry) tNodeView.ButtonEnabled = !ElemsWithSetFrame.Contains(ActiveNode.SceneID);
                else tNodeView.ButtonEnabled = !STLHasTFrame(ActiveNode.CustomID);

                SetWorldPosValues(ActiveNode);
                SetSubControlVisibility(ActiveNode.NType, ActiveNode.IsReadOnly);

            }
        }

        /// <summary>
        /// Called when a temporary node is added or removed elsewhere; isSet picks the measurement
        /// view (true) or the reference view (false). The world position is refreshed only for a
        /// measurement frame on the active node, compared by reference.
        /// </summary>
        public void HandleTemporaryNode(object parentNode, bool added, bool isSet)
        {
            InitElementsRelevantToTempNode(isSet, parentNode, added);
            if (isSet && parentNode == ActiveNode)
                SetWorldPosValues(ActiveNode);
        }
        /// <summary>
        /// Sets the font size on every IEditorControl in this control's logical tree, including
        /// nested ones.
        /// </summary>
        public void SetFontSize(double fontSize)
        {
            IEnumerable<IEditorControl> allControls = FindEditorPanels(this);
            foreach (IEditorControl control in allControls)
                control.FontSizeM = fontSize;
        }
        /// <summary>
        /// Re-runs the full selection refresh for the current node; a null node yields the default
        /// state.
        /// </summary>
        public void UpdateAll()
        {
            SelectedItemChanged(ActiveNode);
        }
        public void Dispose()
        {
        }

        /// <summary>
        /// Returns the active axis's slider. When the selected node is not an axis, ActiveAxisID is
        /// -1 and the index is out of range.
        /// </summary>
        public SliderData GetActiveAxisSlider()
        {
            return axisSlidersView.SliderList[this.ActiveAxisID];
        }

        /// <summary>
        /// Finds the selected node's STL geometry in its parent rigid body (SceneID) by matching
        /// STL_Shape_ID against CustomID. Returns null when the body, its shape list or the match
        /// is missing.
        /// </summary>
        private STL_GEOM_NET_2 GetSelectedSTLGeom()
        {
            int sceneID = ActiveNode.CustomID;
            TrNodeTypeNet trNodeType = vHandler.GetTrNodeType(sceneID);
            NodeTypeNET nodeType = vHandler.GetNodeType(sceneID);
            NodeTypeNET parentNodeType = vHandler.GetNodeType(ActiveNode.SceneID);

            RIGID_BODY_NET_2 parentNode = vLoader.GetRigidBody(ActiveNode.SceneID);

            if (parentNode != null)
            {
                STL_GEOM_NET_2[] localSTLGeoms = parentNode.RB_STLGeoms;
                if (localSTLGeoms != null && localSTLGeoms.Length != 0)
                {
                    for (int i = 0; i < localSTLGeoms.Length; i++)
                    {
                        if (localSTLGeoms[i].STL_Shape_ID == sceneID)
                        {
                            return localSTLGeoms[i];
                        }
                    }
                }
            }
            return null;
        }
        
        #region Methods
        /// <summary>
        /// Fills or resets one of the two frame views. With add, isSetNode true fills the
        /// measurement view and false fills the reference view. Without add, the chosen view is
        /// reset to default. When adding, node must be a NodeView, because its frame data is read.
        /// </summary>
        private void InitElementsRelevantToTempNode(bool isSetNode, object node, bool add = true)
        {
            NodeView nodeView = node as NodeView;
            if (add)
            {
                if (isSetNode)
                {
                    tNodeView.UpdateInputs(nodeView.ED.MeasData.Frame, vHandler.GetTrNodeType(nodeView.CustomID));
                }
                else
                {
                    tNodeViewRef.UpdateInputs(nodeView.ED.RefData.Frame, vHandler.GetTrNodeType(nodeView.CustomID));
                }
            }
            else
            {
                if (isSetNode)
                {
                    tNodeView.DefaultView();
                }
                else
                {
                    tNodeViewRef.DefaultView();
                }
            }
        }

        /// <summary>
        /// hasRef enables measurement input. With a reference, the reference inputs are reloaded,
        /// and the measured inputs too if a measured frame exists, without changing their
        /// visibility. Without one, both views are reset.
        /// </summary>
        private void RefChangedUpdateView(bool hasRef)
        {
            tNodeView.MeasureEnabled = hasRef;
            if (hasRef)
            {
                TrNodeTypeNet TrNodeType = vHandler.GetTrNodeType(ActiveNode.CustomID);
                tNodeViewRef.UpdateInputs(ActiveNode.ED.RefData.Frame, TrNodeType);
                if (ActiveNode.ED.MeasData.HasFrame)
                    tNodeView.UpdateInputsNoVisChange(ActiveNode.ED.MeasData.Frame, TrNodeType);
            }
            else
            {
                tNodeViewRef.DefaultView();
                tNodeView.DefaultView();
            }
        }

        /// <summary>
        /// The world position is the node's world transform multiplied by the measured frame's
        /// placement, world first, then local. Without a measured frame, the local factor is a new
        /// default matH4. STL nodes use their parent's world transform, and a null world transform
        /// is passed on as null.
        /// </summary>
        private void SetWorldPosValues(NodeView node)
        {
            matH4 trafo = vHandler.GetNodeWORLDTransformation(node.CustomID);
            if (node.NType == eNodeType.STLGeometry) trafo = vHandler.GetNodeWORLDTransformation(vHandler.GetParentNodeID(node.CustomID));
            matH4 local = new matH4();
            if (node.ED.MeasData.HasFrame)
                local = vNode.GetFramePlacement(node.ED.MeasData.Frame.ID);

            matH4 relTrafo = trafo != null ? trafo * local : null;
            worldPos.SetWorldPos(relTrafo);
        }
        /// <summary>
        /// No selection: shows a new default matrix.
        /// </summary>
        private void SetWorldPosValues()
        {
            worldPos.SetWorldPos(new matH4());
        }

        /// <summary>
        /// Read-only nodes collapse the content panels; otherwise each node type shows its own
        /// panel set. Cases that don't set the grid_Properties or grid_STLGeometry widths keep the
        /// widths left by the previous type.
        /// </summary>
        private void SetSubControlVisibility(eNodeType iType, bool isReadOnly)
        {
            if (isReadOnly)
            {
                SetReadOnlyAppearance(iType);
            }
            else
            {
                axisSlidersView.Visibility = System.Windows.Visibility.Visible;
                switch (iType)
                {
                    // Hides every content panel; the sliders stay visible subject to the
                    // permission check below.
                    case eNodeType.None:
                        {
                            panel_Matrix.Visibility = System.Windows.Visibility.Collapsed;
                            panel_Rotation.Visibility = System.Windows.Visibility.Collapsed;
                            panel_Properties.Visibility = System.Windows.Visibility.Collapsed;
                            panel_STLgeom.Visibility = System.Windows.Visibility.Collapsed;
                            panel_Subtree.Visibility = System.Windows.Visibility.Collapsed;
                            panel_Tool.Visibility = System.Windows.Visibility.Collapsed;
                            panel_Stock.Visibility = System.Windows.Visibility.Collapsed;
                            panel_Worldpos.Visibility = System.Windows.Visibility.Collapsed;
                            panel_TNode.Visibility = System.Windows.Visibility.Collapsed;
                            panel_TNodeRef.Visibility = System.Windows.Visibility.Collapsed;
                            panel_Coll.Visibility = System.Windows.Visibility.Collapsed;
                            break;
                        }
                    case eNodeType.SubTreeJoint:
                        {
                            panel_Properties.Visibility = System.Windows.Visibility.Collapsed;
                            panel_STLgeom.Visibility = System.Windows.Visibility.Collapsed;
                            panel_Tool.Visibility = System.Windows.Visibility.Collapsed;
                            panel_Stock.Visibility = System.Windows.Visibility.Collapsed;
                            panel_TNode.Visibility = System.Windows.Visibility.Collapsed;
                            panel_TNodeRef.Visibility = System.Windows.Visibility.Collapsed;
                            panel_Coll.Visibility = System.Windows.Visibility.Collapsed;
                            grid_Properties.Width = new GridLength(0);

                            panel_Matrix.Visibility = System.Windows.Visibility.Visible;
                            panel_Subtree.Visibility = System.Windows.Visibility.Visible;
                            panel_Rotation.Visibility = System.Windows.Visibility.Visible;
                            panel_Worldpos.Visibility = System.Windows.Visibility.Visible;
                            break;
                        }
                    case eNodeType.RotationalJoint:
                    case eNodeType.TranslationalJoint:
                        {
                            panel_STLgeom.Visibility = System.Windows.Visibility.Collapsed;
                            panel_Subtree.Visibility = System.Windows.Visibility.Collapsed;
                            panel_Tool.Visibility = System.Windows.Visibility.Collapsed;
                            panel_Stock.Visibility = System.Windows.Visibility.Collapsed;
                            panel_TNode.Visibility = System.Windows.Visibility.Collapsed;
                            panel_TNodeRef.Visibility = System.Windows.Visibility.Collapsed;
                            grid_STLGeometry.Width = new GridLength(0);
                            grid_Properties.Width = new GridLength(1, GridUnitType.Star);

                            panel_Rotation.Visibility = System.Windows.Visibility.Collapsed;
                            panel_Coll.Visibility = System.Windows.Visibility.Collapsed;

                            panel_Matrix.Visibility = System.Windows.Visibility.Visible;
                            panel_Properties.Visibility = System.Windows.Visibility.Visible;
                            panel_Worldpos.Visibility = System.Windows.Visibility.Visible;
                            break;
                        }
                    case eNodeType.RelativeFixedJoint:
                    case eNodeType.FixedJoint:
                        {
                            panel_Properties.Visibility = System.Windows.Visibility.Collapsed;
                            panel_STLgeom.Visibility = System.Windows.Visibility.Collapsed;
                            panel_Subtree.Visibility = System.Windows.Visibility.Collapsed;
                            panel_Tool.Visibility = System.Windows.Visibility.Collapsed;
                            panel_Stock.Visibility = System.Windows.Visibility.Collapsed;
                            panel_TNode.Visibility = System.Windows.Visibility.Collapsed;
                            panel_TNodeRef.Visibility = System.Windows.Visibility.Collapsed;
                            panel_Coll.Visibility = System.Windows.Visibility.Collapsed;

                            panel_Matrix.Visibility = System.Windows.Visibility.Visible;
                            panel_Rotation.Visibility = System.Windows.Visibility.Visible;
                            panel_Worldpos.Visibility = System.Windows.Visibility.Visible;
                            break;
                        }
                    // Like a rigid body link, but without the frame and collision panels.
                    case eNodeType.RigidBodyLinkNoSTL:
                        {
                            panel_Properties.Visibility = System.Windows.Visibility.Collapsed;
                            grid_Properties.Width = new GridLength(0);
                            grid_STLGeometry.Width = new GridLength(1, GridUnitType.Star);

                            panel_STLgeom.Visibility = System.Windows.Visibility.Collapsed;
                            panel_Subtree.Visibility = System.Windows.Visibility.Collapsed;
                            panel_Rotation.Visibility = System.Windows.Visibility.Collapsed;
                            panel_Tool.Visibility = System.Windows.Visibility.Collapsed;
                            panel_Stock.Visibility = System.Windows.Visibility.Collapsed;
                            panel_TNode.Visibility = System.Windows.Visibility.Collapsed;
                            panel_TNodeRef.Visibility = System.Windows.Visibility.Collapsed;
                            panel_Coll.Visibility = System.Windows.Visibility.Collapsed;

                            panel_Matrix.Visibility = System.Windows.Visibility.Visible;
                            panel_Worldpos.Visibility = System.Windows.Visibility.Visible;

                            break;
                        }
                    // The only type that shows the collision panel, and only with at least
                    // Standard permission.
                    case eNodeType.RigidBodyLink:
                        {
                            panel_Properties.Visibility = System.Windows.Visibility.Collapsed;
                            grid_Properties.Width = new GridLength(0);
                            grid_STLGeometry.Width = new GridLength(1, GridUnitType.Star);

                            panel_STLgeom.Visibility = System.Windows.Visibility.Collapsed;
                            panel_Subtree.Visibility = System.Windows.Visibility.Collapsed;
                            panel_Rotation.Visibility = System.Windows.Visibility.Collapsed;
                            panel_Tool.Visibility = System.Windows.Visibility.Collapsed;
                            panel_Stock.Visibility = System.Windows.Visibility.Collapsed;

                            panel_Matrix.Visibility = System.Windows.Visibility.Visible;
                            panel_Worldpos.Visibility = System.Windows.Visibility.Visible;
                            panel_TNode.Visibility = System.Windows.Visibility.Visible;
                            panel_TNodeRef.Visibility = System.Windows.Visibility.Visible;
                            panel_Coll.Visibility = System.Windows.Visibility.Visible;

                            break;
                        }
                    case eNodeType.Tool:
                        {
                            panel_Properties.Visibility = System.Windows.Visibility.Collapsed;
                            grid_Properties.Width = new GridLength(0);
                            grid_STLGeometry.Width = new GridLength(1, GridUnitType.Star);

                            panel_STLgeom.Visibility = System.Windows.Visibility.Collapsed;
                            panel_Subtree.Visibility = System.Windows.Visibility.Collapsed;
                            panel_Rotation.Visibility = System.Windows.Visibility.Collapsed;
                            panel_Stock.Visibility = System.Windows.Visibility.Collapsed;
                            panel_Coll.Visibility = System.Windows.Visibility.Collapsed;

                            panel_Matrix.Visibility = System.Windows.Visibility.Visible;
                            panel_Tool.Visibility = System.Windows.Visibility.Visible;
                            panel_Worldpos.Visibility = System.Windows.Visibility.Visible;
                            panel_TNode.Visibility = System.Windows.Visibility.Visible;
                            panel_TNodeRef.Visibility = System.Windows.Visibility.Visible;

                            break;
                        }
                    case eNodeType.Stock:
                        {
                            panel_Properties.Visibility = System.Windows.Visibility.Collapsed;
                            grid_Properties.Width = new GridLength(0);
                            grid_STLGeometry.Width = new GridLength(1, GridUnitType.Star);

                            panel_STLgeom.Visibility = System.Windows.Visibility.Collapsed;
                            panel_Subtree.Visibility = System.Windows.Visibility.Collapsed;
                            panel_Rotation.Visibility = System.Windows.Visibility.Collapsed;
                            panel_Tool.Visibility = System.Windows.Visibility.Collapsed;
                            panel_Coll.Visibility = System.Windows.Visibility.Collapsed;

                            panel_Matrix.Visibility = System.Windows.Visibility.Visible;
                            panel_Stock.Visibility = System.Windows.Visibility.Visible;
                            panel_Worldpos.Visibility = System.Windows.Visibility.Visible;
                            panel_TNode.Visibility = System.Windows.Visibility.Visible;
                            panel_TNodeRef.Visibility = System.Windows.Visibility.Visible;

                            break;
                        }
                    case eNodeType.STLGeometry:
                        {
                            panel_Properties.Visibility = System.Windows.Visibility.Collapsed;
                            panel_Subtree.Visibility = System.Windows.Visibility.Collapsed;
                            panel_Tool.Visibility = System.Windows.Visibility.Collapsed;
                            panel_Stock.Visibility = System.Windows.Visibility.Collapsed;
                            panel_Coll.Visibility = System.Windows.Visibility.Collapsed;

                            grid_Properties.Width = new GridLength(0);
                            grid_STLGeometry.Width = new GridLength(1, GridUnitType.Star);

                            stlGeometryView.HorizontalAlignment = HorizontalAlignment.Center;
                            stlGeometryView.VerticalAlignment = VerticalAlignment.Center;

                            panel_Rotation.Visibility = System.Windows.Visibility.Visible;
                            panel_STLgeom.Visibility = System.Windows.Visibility.Visible;
                            panel_Matrix.Visibility = System.Windows.Visibility.Visible;
                            panel_Worldpos.Visibility = System.Windows.Visibility.Visible;
                            panel_TNode.Visibility = System.Windows.Visibility.Visible;
                            panel_TNodeRef.Visibility = System.Windows.Visibility.Visible;

                            break;
                        }
                    default: break;
                }

                // Collapsed when none of the properties, STL and subtree panels is visible. A
                // fixed joint gives Collapsed; a rotational joint, whose properties panel is
                // visible, gives Visible.
                CombinedPanelVis = panel_Properties.Visibility != Visibility.Visible &&
                                   panel_STLgeom.Visibility != Visibility.Visible &&
                                   panel_Subtree.Visibility != Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;

                // Runs after the switch, so it overrides it: below Standard permission the sliders
                // and the collision panel are hidden for every type.
                if (Func.Ask.pGetPermissionLevel() < DatahandlingExtension.eEditorPermission.Standard)
                {
                    axisSlidersView.Visibility = Visibility.Collapsed;
                    panel_Coll.Visibility = Visibility.Collapsed;
                }
            }
        }
        /// <summary>
        /// Collapses the listed content panels. The sliders stay visible only with at least
        /// Standard permission.
        /// </summary>
        private void SetReadOnlyAppearance(eNodeType iType)
        {
            panel_Matrix.Visibility = System.Windows.Visibility.Collapsed;
            panel_Rotation.Visibility = System.Windows.Visibility.Collapsed;
            panel_Properties.Visibility = System.Windows.Visibility.Collapsed;
            panel_STLgeom.Visibility = System.Windows.Visibility.Collapsed;
            panel_Subtree.Visibility = System.Windows.Visibility.Collapsed;
            panel_Tool.Visibility = System.Windows.Visibility.Collapsed;
            panel_Worldpos.Visibility = System.Windows.Visibility.Collapsed;
            panel_TNode.Visibility = System.Windows.Visibility.Collapsed;
            panel_TNodeRef.Visibility = System.Windows.Visibility.Collapsed;
            panel_Coll.Visibility = System.Windows.Visibility.Collapsed;
            axisSlidersView.Visibility = (Func.Ask.pGetPermissionLevel() >= DatahandlingExtension.eEditorPermission.Standard) ? Visibility.Visible : Visibility.Collapsed;

        }
        private List<float> GetAxisSlidersValues()
        {
            return axisSlidersView.GetAxesSliderValues();
        }
        /// <summary>
        /// True when any STL shape of the rigid body with this ID is recorded in ElemsWithSetFrame.
        /// False when there is no such body or it has no shapes.
        /// </summary>
        private bool STLHasTFrame(int linkID)
        {
            RIGID_BODY_NET_2 rb = vLoader.GetRigidBody(linkID);
            if (rb != null)
            {
                STL_GEOM_NET_2[] geoms = rb.RB_STLGeoms;
                if (geoms == null) return false;
                foreach (STL_GEOM_NET_2 stl in geoms)
                {
                    if (this.ElemsWithSetFrame.Contains(stl.STL_Shape_ID)) return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Depth-first walk of the logical tree: each IEditorControl is yielded before its own
        /// descendants, and the walk also descends into children that are not editor controls.
        /// Children that are not DependencyObjects, such as plain content, are skipped.
        /// </summary>
        private static IEnumerable<IEditorControl> FindEditorPanels(System.Windows.DependencyObject depObj)
        {
            if (depObj != null)
            {
                foreach (object rawChild in LogicalTreeHelper.GetChildren(depObj))
                {
                    if (rawChild is DependencyObject)
                    {
                        if (rawChild is IEditorControl) yield return (IEditorControl)rawChild;
                        foreach (IEditorControl childOfChild in FindEditorPanels((DependencyObject)rawChild)) yield return childOfChild;
                    }
                }
            }
        }
        #endregion
    }
}
