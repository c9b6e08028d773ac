/*
 * Edits whichever model-tree node is selected by linking a set of WPF sub-panels to a 3D machine
 * scene, which it reaches through SceneHandler, SceneLoaderNET, TempNodeHandler and EditorMethods;
 * Init stores these for all later calls. SelectedItemChanged is the main path: it stores the node
 * as ActiveNode and reads its joint, rigid body, STL or tool data from the scene. It then fills
 * the matrix, rotation and frame panels, computes the world position, and picks the visible panels
 * from node type, read-only flag and permission level. The private handlers work the other way:
 * they pass a panel edit through Func.Do, Func.Ask or straight into scene objects, then read the
 * resulting state back into the panels. ActiveNode, ActiveAxisID and ElemsWithSetFrame are the
 * shared state, so Init must run before a selection, and a selection before any panel event.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Controls;
using System.ComponentModel;
using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.DataHandling;
using GarviNia.ModelTree.ItemManipulation.Panels;
using GarviNia.ModelTree.TreeViewModel;
using GLVisualizerNET;
using System.Windows.Media;
using System.Linq;
using System.Collections;
using System.Security;
using Microsoft.Win32;
using System.Windows.Input;

namespace GarviNia.ModelTree.ItemManipulation
{
    public partial class ItemEditor : UserControl, INotifyPropertyChanged, IDisposable
    {
        // used to access 3D scene
        private SceneHandler vHandler;
        // used to access 3D scene
        private SceneLoaderNET vLoader;
        // used to handle measured frames
        private TempNodeHandler vNode; 

        #region Constructor

        /// <summary>
        /// Constructor that initializes the visual elements of this usercontrol.
        /// </summary>
        public ItemEditor()
        {
            // Builds the sub-panels defined in XAML; the control cannot edit anything until Init
            // supplies the scene objects.
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets/sets the selected node in the treeview as type object
        /// </summary>
        public object ActiveNodeObj
        {
            get { return ActiveNode; }
            // The as cast turns any value that is not a NodeView, null included, into a null
            // ActiveNode, which SelectedItemChanged then treats as having nothing selected.
            set { try { ActiveNode = value as NodeView; } catch (Exception) { throw new FormatException("Failed to convert \"" + value.GetType().ToString() + "\" type to NodeBase"); } }
        }

        /// <summary>
        /// Gets/Sets the selected node in the treeview
        /// </summary>
        NodeView ActiveNode { get; set; }

        /// <summary>
        /// Keeps track of the active "AxisSlider"
        /// </summary>
        int ActiveAxisID { get; set; }

        private List<TrNodeTypeNet> AllAxes { get; set; }

        /// <summary>
        /// Forwards access to matrix-object
        /// </summary>
        matH4 NodeMatrix
        {
            // A pass-through to the matrix panel, so every assignment changes what that panel
            // holds.
            get { return matrixView.MyMatrix; }
            set { matrixView.MyMatrix = value; }
        }

        /// <summary>
        /// Forwards access to RotationVector view
        /// </summary>
        RotationView RotationVector
        {
            // The same pass-through for the rotation panel: assigning replaces the panel's vector
            // object, while setting a value through RotationVector changes the current one.
            get { return rotationView.MyVector; }
            set { rotationView.MyVector = value; }
        }

        /// <summary>
        /// Set by Init. The handlers reach edit operations through Func.Do, and the permission
        /// level and machine motion through Func.Ask, so Init must have run first.
        /// ElemsWithSetFrame below holds the scene IDs recorded when a measure frame is added and
        /// removed when it is deleted, and it decides whether the frame button is enabled.
        /// </summary>
        private EditorMethods Func = null;
        /// <summary>
        /// Contains all subtrees, that have a temporary frame.
        /// </summary>
        private List<int> ElemsWithSetFrame = new List<int>();

        #endregion

        #region Events

        /// <summary>
        /// Event that artifically published when a user makes an input in the tree editor
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Method that artifically publishes all events that are listening to the "PropertyChanged"-event
        /// </summary>
        /// <param name="propertyName"></param>
        protected void OnPropertyChanged(string propertyName)
        {
            // Raising is skipped when no handler is attached, so the call does nothing before
            // anything subscribes to the control.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region Dependency Properties

        /// <summary>
        /// Visibility of certain elements of the combined panel
        /// </summary>
        public Visibility CombinedPanelVis
        {
            get
            {
                return (Visibility)GetValue(CombinedPanelVisProperty);
            }
            set
            {
                SetValue(CombinedPanelVisProperty, value);
            }
        }

        /// <summary>
        /// The default is Collapsed, so the combined panel area takes no layout space until
        /// SetSubControlVisibility finds one of its panels visible.
        /// </summary>
        public static readonly DependencyProperty CombinedPanelVisProperty =
            DependencyProperty.Register("CombinedPanelVis", typeof(Visibility), typeof(ItemEditor), new PropertyMetadata(Visibility.Collapsed, new PropertyChangedCallback(OnCombinedPanelVisPropertyChanged)));

        private static void OnCombinedPanelVisPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            var vThis = source as ItemEditor;
            vThis.CombinedPanelVis = (Visibility)e.NewValue;
        }

        /// <summary>
        /// Text-representation of a selected node
        /// </summary>
        public string NodeNameDisplayed
        {
            get
            {
                return (string)GetValue(NodeNameDisplayedProperty);
            }
            set
            {
                SetValue(NodeNameDisplayedProperty, value);
            }
        }

        /// <summary>
        /// Defaults to an empty string; SelectedItemChanged fills it with the name of the selected
        /// node's type.
        /// </summary>
        public static readonly DependencyProperty NodeNameDisplayedProperty =
            DependencyProperty.Register("NodeNameDisplayed", typeof(string), typeof(ItemEditor), new PropertyMetadata(""));

        /// <summary>
        /// Describes one edit in a frame panel: which axis changed, and whether the value belongs
        /// to the measured body position rather than to the frame itself. TempNodeView_TextChanged
        /// branches on IsMeasVal, and both properties are set only through the constructor.
        /// </summary>
        public struct TempFrameChange
        {
            public eAxis Axis { get; private set; }
            public bool IsMeasVal { get; private set; }
            public TempFrameChange(eAxis iAxis, bool iIsMeasVal)
            {
                Axis = iAxis;
                IsMeasVal = iIsMeasVal;
            }
        }

        #endregion


        #region CustomHandling

        /// <summary>
        /// Writes edited axis properties into the scene joint of the active node, then refreshes
        /// the property panel from what the joint now reports, so the panel shows the stored values
        /// rather than the typed ones. Only rotational and translational joints are written; for
        /// any other joint both vectors stay fresh three-element arrays of zeros. The label, offset
        /// and order shown afterwards come from the SceneHandler arrays, not from the joint.
        /// </summary>
        private void PropertyView_AxisPropChanged(AxisProps newAxProps)
        {
            // Nothing happens until Init has supplied the scene handler.
            if (vHandler != null)
            {
                double[] outPos = new double[3];
                double[] outOri = new double[3];
                var joint = vLoader.GetAxisJoint(ActiveNode.CustomID);
                if (joint is AXIS_ROTATIONAL_NET)
                {
                    ((AXIS_ROTATIONAL_NET)joint).JOINT_CENTER_POINT = newAxProps.Position;
                    ((AXIS_ROTATIONAL_NET)joint).JOINT_ORIENTATION = newAxProps.Orientation;
                    ((AXIS_ROTATIONAL_NET)joint).JOINT_ORDER = newAxProps.Order;
                    ((AXIS_ROTATIONAL_NET)joint).JOINT_OFFSET = newAxProps.Offset;
                    ((AXIS_ROTATIONAL_NET)joint).JOINT_LABEL = newAxProps.Label;

                    // Reading the vectors back after writing them makes the panel show how the
                    // joint stored them.
                    outPos = ((AXIS_ROTATIONAL_NET)joint).JOINT_CENTER_POINT;
                    outOri = ((AXIS_ROTATIONAL_NET)joint).JOINT_ORIENTATION;
                }
                else if (joint is AXIS_TRANSLATIONAL_NET)
                {
                    ((AXIS_TRANSLATIONAL_NET)joint).JOINT_CENTER_POINT = newAxProps.Position;
                    ((AXIS_TRANSLATIONAL_NET)joint).JOINT_ORIENTATION = newAxProps.Orientation;
                    ((AXIS_TRANSLATIONAL_NET)joint).JOINT_ORDER = newAxProps.Order;
                    ((AXIS_TRANSLATIONAL_NET)joint).JOINT_OFFSET = newAxProps.Offset;
                    ((AXIS_TRANSLATIONAL_NET)joint).JOINT_LABEL = newAxProps.Label;

                    outPos = ((AXIS_TRANSLATIONAL_NET)joint).JOINT_CENTER_POINT;
                    outOri = ((AXIS_TRANSLATIONAL_NET)joint).JOINT_ORIENTATION;
                }
                // ActiveAxisID must be a valid index into the SceneHandler axis arrays.
                // SelectedItemChanged sets it only when the joint's scene ID is found in AxesIDs,
                // and leaves it at -1 otherwise.
                AxisProps newProps = new ItemEditor.AxisProps(outPos, outOri, vHandler.AxesLabels[ActiveAxisID], vHandler.AxesOffsets[ActiveAxisID], vHandler.AxesOrders[ActiveAxisID]);
                propertyView.Update(newProps);

                // The sliders are reloaded afterwards, so a changed label, order or offset shows
                // up there, and the machine is moved to the scene's current axis values.
                RefreshAxisSliders();
            }
        }

        /// <summary>
        /// Eventhandler for "KeyDown" event happening due to user input in tool panel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolView_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the Return key commits the typed diameter and length.
            if (e.Key == Key.Return)
            {
                // The node's tool data is updated for every user, but the scene tool is reshaped
                // only at permission level 4 or higher and only while the tool is shown. The third
                // size passed is 40 percent of the length, so L = 100 gives 40. The ID sent is
                // looked up by position in ToolNodeID and so equals TData.NodeID; that ID must be
                // in the list, because an IndexOf result of -1 would fail the array access.
                ActiveNode.TData.D = toolView.Diameter;
                ActiveNode.TData.L = toolView.Length;
                if ((int)Func.Ask.pGetPermissionLevel() >= 4)
                    if (toolView.Shown)
                    vHandler.SetToolData(ToolTypeNET.RectangularToolTube, (float)ActiveNode.TData.L, (float)ActiveNode.TData.D, (float)(ActiveNode.TData.L * 0.4), (float)ActiveNode.TData.D, 0, vHandler.ToolNodeID[vHandler.ToolNodeID.ToList().IndexOf(ActiveNode.TData.NodeID)]);
            }
        }

        /// <summary>
        /// Eventhandler for "CheckChanged" event happening due to user input in tool panel
        /// </summary>
        /// <param name="isChecked">Value determining whether tool is (in)visible.</param>
        private void ToolView_CheckChanged(bool isChecked)
        {
            // Visibility is stored on the node whatever the permission level; the scene is changed
            // only at level 4 or higher. toolID is the position of the node's tool ID in
            // ToolNodeID, and the ID must be found there.
            ActiveNode.TData.Visible = isChecked;
            int toolID = vHandler.ToolNodeID.ToList().IndexOf(ActiveNode.TData.NodeID);
            if ((int)Func.Ask.pGetPermissionLevel() >= 4)
            {
                // Showing the tool attaches it to the active node's scene ID, applies the stored
                // size, copies the scene's tool direction back into the node data and turns tool
                // length correction on. Hiding passes 0 as the node ID, sets every size to zero
                // and turns length correction off.
                if (isChecked)
                {
                    vHandler.ToolChange(ActiveNode.CustomID, vHandler.ToolNodeID[toolID]);
                    vHandler.SetToolData(ToolTypeNET.RectangularToolTube, (float)ActiveNode.TData.L, (float)ActiveNode.TData.D, (float)(ActiveNode.TData.L * 0.4), (float)ActiveNode.TData.D, 0, vHandler.ToolNodeID[toolID]);
                    ActiveNode.TData.SetDirection(vHandler.GetToolDir(vHandler.ToolNodeID[toolID]));
                    Func.Ask.pActivateTLengthCorr(true);
                }
                else
                {
                    vHandler.ToolChange(0, vHandler.ToolNodeID[toolID]);
                    vHandler.SetToolData(ToolTypeNET.RectangularToolTube, 0.0f, 0.0f, 0.0f, 0.0f, 0, vHandler.ToolNodeID[toolID]);
                    Func.Ask.pActivateTLengthCorr(false);
                }
            }
        }

        /// <summary>
        /// Eventhandler for "KeyDown" event happening in rotation panel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Rotation_ValueChanged(object sender, KeyEventArgs e)
        {
            // Runs only on Return and only when the event comes from a RotationView. The typed
            // values become a matrix that is shown at once, the body is moved, and the shown
            // matrix is then replaced by the transformation the scene reports after the move, so
            // the panel ends up showing the actual result.
            if (e.Key == Key.Return)
            {
                if (!(sender is RotationView))
                    return;
                RotationView rot = (RotationView)sender;
                // The sender's vector becomes the panel's vector before the conversion.
                RotationVector = rot;
                matH4 tmp = TransformCalc.AbcToMatr((TransformCalc)rot);
                NodeMatrix = tmp;
                Func.Do.pMoveBody((TransformCalc)rot);

                // An STL node shows its geometry's own matrix, or a new matH4 when no geometry of
                // the parent body matches; every other node shows the scene transformation of its
                // CustomID.
                if (ActiveNode.NType == eNodeType.STLGeometry)
                {
                    STL_GEOM_NET_2 stlGeom = GetSelectedSTLGeom();
                    if (stlGeom != null) NodeMatrix = stlGeom.STL_Mx;
                    else NodeMatrix = new matH4();
                }
                else NodeMatrix = vHandler.GetNodeTransformation(ActiveNode.CustomID);
            }
        }

        /// <summary>
        /// Eventhandler for "ColorChanged" event happening in stl-geometry panel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StlGeometryView_ColorChanged(System.Drawing.Color iNewColor, EventArgs e)
        {
            Func.Do.pColorSTL(iNewColor);
        }

        /// <summary>
        /// Eventhandler for "FileNameChanged" event happening in stl-geometry panel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StlGeometryView_FileNameChanged(string iNewmFileName, System.EventArgs e)
        {
            ActiveNode.ED.AdditionData.SetSTLFile(iNewmFileName);
            Func.Do.pReplaceSTL();
        }

        /// <summary>
        /// Eventhandler for "TransparencyChanged" event happening in stl-geometry panel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StlGeometryView_TransparencyChanged(double iNewTransparency, EventArgs e)
        {
            // The transparency is set directly on the matching geometry; when the parent body has
            // no STL matching the selected node, nothing changes.
            STL_GEOM_NET_2 stl = GetSelectedSTLGeom();
            if (stl != null)
            {
                stl.ChangeTransparency(iNewTransparency);
            }
        }

        /// <summary>
        /// Eventhandler for "FileNameChanged" event happening in subtree view
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SubtreeGeometryView_FileNameChanged(object sender, string iNewFileName, EventArgs e)
        {
            // The name is taken from the sending SubtreeView, not from iNewFileName. Everything
            // before the last double quote in TechnicalName is replaced by a space, a quote and
            // the new name. For Sub "old.xml" and new.xml, the last quote is at index 12, Remove
            // leaves only that quote, and Insert gives  "new.xml". TechnicalName must contain a
            // double quote, because LastIndexOf returns -1 otherwise and Remove rejects a negative
            // count.
            string tmpFName = ((SubtreeView)sender).SubtreeFileName;
            int idxBase = ActiveNode.TechnicalName.LastIndexOf("\"");
            ActiveNode.TechnicalName = ActiveNode.TechnicalName.Remove(0, idxBase).Insert(0, " \"" + tmpFName);
        }

        /// <summary>
        /// Eventhandler for "ReferenceChanged" event happening in reference node panel
        /// </summary>
        /// <param name="node">The newly selected reference node, null if none.</param>
        private void RefNodeView_ReferenceChanged(object node)
        {
            // A value that is not a NodeView reaches pSelectReference as null, but the panels are
            // refreshed according to whether the raw value was null.
            Func.Do.pSelectReference(node as NodeView);
            RefChangedUpdateView(node != null);
        }

        /// <summary>
        /// Eventhandler for "BtnClicked" event of the regular frame adding and deleting button
        /// </summary>
        /// <param name="add"></param>
        private void TempNodeView_BtnClicked(bool add)
        {
            // Adding records ActiveNode.CustomID in ElemsWithSetFrame only when pAddMeasurePoint
            // returns a positive number. Deleting removes the ID and re-enables the button only
            // when pDeleteFrame succeeds. The measure panel is refreshed in either case: filled
            // from the frame after an add, reset to its default view after a delete.
            if (add)
            {
                if (Func.Do.pAddMeasurePoint() > 0)
                    ElemsWithSetFrame.Add(ActiveNode.CustomID);
            }
            else
            {
                if (Func.Do.pDeleteFrame(false))
                {
                    ElemsWithSetFrame.Remove(ActiveNode.CustomID);
                    tNodeView.ButtonEnabled = true;
                }
            }
            InitElementsRelevantToTempNode(true, ActiveNode, add);
        }

        /// <summary>
        /// Eventhandler for "TextChanged" event happening in regular frame panel
        /// </summary>
        /// <param name="vals"></param>
        /// <param name="changedCoord"></param>
        private void TempNodeView_TextChanged(TransformCalc vals, TempFrameChange changedCoord)
        {
            // A measured-value edit moves the body and then reapplies the current slider values to
            // the machine. A frame edit moves the frame and reloads the measure panel inputs from
            // the updated frame. Both end by recomputing the world position, which depends on the
            // frame placement.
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
        /// Eventhandler for "SelectedItemChanged" event happening in regular frame panel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TempNodeView_SelectedItemChanged(eCorner selectedCorner, EventArgs e)
        {
            // Choosing a corner moves the measure frame to that corner with no typed value, then
            // reloads the panel and the world position from the moved frame.
            Func.Do.pMoveFrame(false, selectedCorner, null);
            tNodeView.UpdateInputs(ActiveNode.ED.MeasData.Frame, vHandler.GetTrNodeType(ActiveNode.CustomID));
            SetWorldPosValues(ActiveNode);
        }

        /// <summary>
        /// Eventhandler for "TextChanged" event happening in reference frame panel
        /// </summary>
        /// <param name="vals"></param>
        /// <param name="changedCoord"></param>
        private void RefTempNodeView_TextChanged(TransformCalc vals, ItemEditor.TempFrameChange changedCoord)
        {
            // The true flag targets the reference frame. RefChangedUpdateView(true) then reloads
            // the reference inputs and, when a measure frame exists, the measure inputs without
            // changing their visibility.
            Func.Do.pMoveFrame(true, eCorner.None, new ChangedValue(changedCoord.Axis, vals));
            RefChangedUpdateView(true);
        }

        /// <summary>
        /// Eventhandler for "SelectedItemChanged" event happening in reference frame panel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RefTempNodeView_SelectedItemChanged(eCorner selectedCorner, EventArgs e)
        {
            // The same corner handling as for the measure frame, applied to the reference frame.
            Func.Do.pMoveFrame(true, selectedCorner, null);
            RefChangedUpdateView(true);
        }

        /// <summary>
        /// Eventhandler for "OffsetChanged" event of the collision panel
        /// </summary>
        /// <param name="offset"></param>
        private void CollView_OffsetChanged(double[] offset)
        {
            // The offset array is passed on as it came from the panel.
            Func.Do.pUpdateCollOffset(offset);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Function for initialization of the item editor, including the connection to the graphical 3D scene.
        /// </summary>
        /// <param name="iHandler"></param>
        /// <param name="iLoader"></param>
        /// <param name="iTempHandler"></param>
        /// <param name="iEdM">Item Editor methods. </param>
        public void Init(SceneHandler iHandler, SceneLoaderNET iLoader, TempNodeHandler iTempHandler, EditorMethods iEdM)
        {
            // All four collaborators must be supplied before any selection or panel event.
            // SelectedItemChanged and the handlers use them without null checks, apart from the
            // vHandler check in PropertyView_AxisPropChanged. The measure panel is initialised
            // with false and the reference panel with true, matching the flag each passes to
            // pMoveFrame.
            vHandler = iHandler;
            vLoader = iLoader; 
            vNode = iTempHandler;
            // The matrix and rotation panels start from fresh objects.
            NodeMatrix = new matH4();
            RotationVector = new RotationView();
            tNodeView.Init(false);
            tNodeViewRef.Init(true);
            refNodeView.Init();
            Func = iEdM;
        }

        /// <summary>
        /// Initialization function in addition to "Init".
        /// </summary>
        public void Reset()
        {
            // Empties the reference node list; RefreshModelOnTreeReload fills it again.
            refNodeView.Clear();
        }

        /// <summary>
        /// The visibilities are initialized and kept as a "default value".
        /// </summary>
        public void DefaultAppearance()
        {
            // Uses the None layout, which hides every panel; the axis sliders stay visible unless
            // the permission level is below 4.
            SetSubControlVisibility(eNodeType.None, false);
        }

        /// <summary>
        /// Function to announce to redraw the active axis sliders.
        /// </summary>
        public void RefreshAxisSliders()
        {
            // Rebuilds the sliders from the scene's axis IDs and joints, then moves the machine to
            // the scene's stored axis values so the model and the sliders agree.
            AXIS_JOINT_NET[] tmpAxes = vLoader.GetAllAxisJoint();
            axisSlidersView.Load(vHandler.AxesIDs, tmpAxes);
            Refresh_MachineModel(vHandler.AxesValues.ToList());
        }
        /// <summary>
        /// Initiate refreshing the machine model state to match the user input.
        /// </summary>
        public void Refresh_MachineModel()
        {
            // Takes the axis values from the sliders, so the model follows what the user set
            // there.
            Refresh_MachineModel(GetAxisSlidersValues());
        }

        /// <summary>
        /// Set new axes values and forwards the "new" state to the scene.
        /// </summary>
        /// <param name="AxesValues"></param>
        public void Refresh_MachineModel(List<float> AxesValues)
        {
            // Motion goes through Func.Ask, so Init must have run.
            Func.Ask.pMoveMachine(AxesValues);
        }
        /// <summary>
        /// Used when the tree view is forced to redraw the current state.
        /// </summary>
        public void RefreshModelOnTreeReload(List<NodeView> referenceNodes)
        {
            // Reapplies the scene's stored axis values and reloads the reference list from the
            // given nodes.
            Refresh_MachineModel(vHandler.AxesValues.ToList());
            refNodeView.Reload(referenceNodes);
        }

        /// <summary>
        /// Called as soon as the tree view registers a new selection of an item.
        /// </summary>
        /// <param name="newSelected">Selected item.</param>
        public void SelectedItemChanged(Object newSelected)
        {
            // ActiveAxisID is reset before the switch, so an index left over from a previous joint
            // is never used for a node that is not an axis.
            ActiveNodeObj = newSelected;
            ActiveAxisID = -1;

            // With nothing selected, the world position panel gets a new matH4 and every panel
            // uses the default layout.
            if (ActiveNode == null)
            {
                SetWorldPosValues();
                DefaultAppearance();
            }
            else
            {
                // CustomID is the node's own scene ID. SceneID, used for STL nodes below, is the
                // ID whose rigid body holds the STL list.
                int enumSceneID = ActiveNode.CustomID;
                RIGID_BODY_NET_2 selectedRB = null;
                // Fetched for every node type, but read only by the joint cases.
                AXIS_JOINT_NET joint = vLoader.GetAxisJoint(enumSceneID);
                matH4 mx = null;
                switch (ActiveNode.NType)
                {
                    case eNodeType.SubTreeJoint:
                        // The subtree path is shown relative to the working directory when it
                        // starts with it: with working directory D:\work\ and path
                        // D:\work\sub\a.xml, the panel shows sub\a.xml. The matrix comes from the
                        // subtree joint's own scene ID.
                        AXIS_SUBTREE_NET subtreeJoint = joint as AXIS_SUBTREE_NET;
                        if (subtreeJoint != null)
                        {
                            string subtreeFileName = subtreeJoint.SUBTREE_PATH;
                            string currentworkingdir = vHandler.WorkingDirectory;
                            if (subtreeFileName.StartsWith(currentworkingdir))
                                subtreeFileName = subtreeFileName.Remove(0, currentworkingdir.Length);
                            subtreeGeometryView.SubtreeFileName = subtreeFileName;
                            mx = vHandler.GetNodeTransformation(subtreeJoint.JOINT_SCENE_ID);
                        }
                        break;

                    case eNodeType.TranslationalJoint:
                    case eNodeType.RotationalJoint:
                        // Finds this joint's slider index by scanning AxesIDs. The loop does not
                        // stop early, so with duplicate IDs the last match wins. When nothing
                        // matches, ActiveAxisID stays -1 and the property panel keeps its previous
                        // content.
                        int[] tmpIDs = vHandler.AxesIDs;
                        ActiveAxisID = -1;
                        for (int k = 0; k < tmpIDs.Length; ++k)
                        {
                            if (tmpIDs[k] == enumSceneID)
                                ActiveAxisID = k;
                        }
                        if (ActiveAxisID != -1)
                        {
                            // Position and orientation come from the joint; label, offset and
                            // order come from the SceneHandler arrays at the slider index.
                            AxisProps newProps = new ItemEditor.AxisProps(joint.JOINT_CENTER_POINT, joint.JOINT_ORIENTATION, vHandler.AxesLabels[ActiveAxisID], vHandler.AxesOffsets[ActiveAxisID], vHandler.AxesOrders[ActiveAxisID]);
                            propertyView.Update(newProps);
                        }
                        break;

                    case eNodeType.RelativeFixedJoint:
                        // The relative transformation parameters are read by position. Entries 0
                        // to 5 go to X, Y, Z, A, B and C here, and entries 6 to 8 are read later
                        // for relative fixed joints, so the array must hold at least nine values.
                        float[] mArr = vLoader.GetRelativTrafoParameters(enumSceneID);
                        RotationVector.Xvalue = mArr[0];
                        RotationVector.Yvalue = mArr[1];
                        RotationVector.Zvalue = mArr[2];
                        RotationVector.Avalue = mArr[3];
                        RotationVector.Bvalue = mArr[4];
                        RotationVector.Cvalue = mArr[5];
                        mx = vHandler.GetNodeTransformation(joint.JOINT_SCENE_ID);
                        break;

                    case eNodeType.FixedJoint:
                        mx = vHandler.GetNodeTransformation(enumSceneID);
                        break;

                    case eNodeType.RigidBodyLink:
                    case eNodeType.Stock:
                        selectedRB = vLoader.GetRigidBody(enumSceneID);
                        mx = vHandler.GetNodeTransformation(enumSceneID);
                        break;

                    case eNodeType.Tool:
                        // The tool panel is filled only when tool data exists; otherwise it keeps
                        // the values of the previously selected tool node.
                        if (ActiveNode.TData.Exists)
                        {
                            toolView.Diameter = ActiveNode.TData.D;
                            toolView.Length = ActiveNode.TData.L;
                            toolView.Shown = ActiveNode.TData.Visible;
                        }
                        selectedRB = vLoader.GetRigidBody(enumSceneID);

                        break;

                    case eNodeType.STLGeometry:
                        // The parent's rigid body is looked up through SceneID, and its STL list
                        // is searched for the shape whose ID equals CustomID. When no rigid body
                        // is found, the STL panel keeps its previous values.
                        selectedRB = vLoader.GetRigidBody(ActiveNode.SceneID);
                        if (selectedRB != null)
                        {
                            var stlGeoms = selectedRB.RB_STLGeoms;
                            if (stlGeoms != null && stlGeoms.Length > 0)
                            {
                                int stlIdx = -1;
                                // Stops at the first geometry with the node's ID.
                                for (int k = 0; k < stlGeoms.Length; k++)
                                {
                                    if (stlGeoms[k].STL_Shape_ID == enumSceneID)
                                    {
                                        stlIdx = k;
                                        break;
                                    }
                                }
                                if (stlIdx >= 0)
                                {
                                    stlGeometryView.STLFileName = stlGeoms[stlIdx].STL_Path;
                                    // Alpha comes from transparency: 0.25 gives (1 - 0.25) * 255 =
                                    // 191.25, cast to byte 191, and a brush value of 75. The
                                    // matrix is taken from the geometry rather than from the scene
                                    // node.
                                    stlGeometryView.STLColor = System.Drawing.Color.FromArgb((byte)((1f - (float)stlGeoms[stlIdx].STL_Transparency) * 255), stlGeoms[stlIdx].STL_Color);
                                    stlGeometryView.STLUIBrushTransparency = (1d - stlGeoms[stlIdx].STL_Transparency) * 100;
                                    mx = stlGeoms[stlIdx].STL_Mx;
                                }

                                else // Possible due to STLInheritor. I.e. multiple stls share the same model. Inherited stls on different nodes but same stl (same modl).
                                {
                                    // The panel is reset to an empty name, opaque white and zero
                                    // transparency. mx stays null, so the node's scene
                                    // transformation is shown.
                                    stlGeometryView.STLFileName = "";
                                    stlGeometryView.STLColor = System.Drawing.Color.FromArgb(255, 255, 255, 255);
                                    stlGeometryView.color.Text = "";
                                    stlGeometryView.STLUIBrushTransparency = 0;
                                }
                            }
                            else
                            {
                                // A body without STL geometry gets the same reset.
                                stlGeometryView.STLFileName = "";
                                stlGeometryView.STLColor = System.Drawing.Color.FromArgb(255, 255, 255, 255);
                                stlGeometryView.color.Text = "";
                                stlGeometryView.STLUIBrushTransparency = 0;
                            }
                        }
                        break;

                    default:
                        // Node types not handled above, such as RigidBodyLinkNoSTL, get the
                        // default layout here; the SetSubControlVisibility call at the end of this
                        // method then applies the layout for the node's type.
                        DefaultAppearance();
                        break;
                }

                // Cases that don't assign mx fall back to the node's own transformation.
                if (mx != null)
                    NodeMatrix = mx;
                else
                    NodeMatrix = vHandler.GetNodeTransformation(enumSceneID);

                // Shows the enum name of the node type, not the node's own name.
                NodeNameDisplayed = ActiveNode.NType.ToString();
                // The rotation panel is rebuilt from the matrix now shown, so its values match
                // NodeMatrix for every node type.
                RotationVector = (RotationView)TransformCalc.MatrToRpy(NodeMatrix); // from rotational matrix

                // Relative fixed joints also show parameters 6 to 8 in the extra row. Other nodes
                // set that row to Hidden, which keeps its layout space.
                if (vLoader.isRelativeFixJoint(enumSceneID))
                {
                    float[] abcTmp = vLoader.GetRelativTrafoParameters(enumSceneID);
                    RotationVector.Cxvalue = abcTmp[6];
                    RotationVector.Cyvalue = abcTmp[7];
                    RotationVector.Czvalue = abcTmp[8];
                    rotationView.VisibilityRelativeRot = Visibility.Visible;
                }
                else
                    rotationView.VisibilityRelativeRot = Visibility.Hidden;
                refNodeView.UpdateView(ActiveNode);

                // Both frame panels start from their default view and are filled only when the
                // node holds that frame. Measuring is enabled only when a reference frame exists.
                tNodeView.DefaultView();
                tNodeView.MeasureEnabled = ActiveNode.ED.RefData.Exists;
                if (ActiveNode.ED.MeasData.HasFrame)
                {
                    tNodeView.UpdateInputs(ActiveNode.ED.MeasData.Frame, vHandler.GetTrNodeType(enumSceneID));
                }

                tNodeViewRef.DefaultView();
                if (ActiveNode.ED.RefData.Exists)
                {
                    tNodeViewRef.UpdateInputs(ActiveNode.ED.RefData.Frame, vHandler.GetTrNodeType(enumSceneID));
                }
                // The add button is disabled when a frame is already recorded: for an STL node
                // when its SceneID is in ElemsWithSetFrame, for any other node when one of the STL
                // shapes of the rigid body with its CustomID is in it.
                if (ActiveNode.NType == eNodeType.STLGeometry)
                    tNodeView.ButtonEnabled = !ElemsWithSetFrame.Contains(ActiveNode.SceneID);
                else
                    tNodeView.ButtonEnabled = !STLHasTFrame(ActiveNode.CustomID);

                // The method ends with the world position of the measure frame and the panel
                // layout for the node type and read-only flag.
                SetWorldPosValues(ActiveNode);
                SetSubControlVisibility(ActiveNode.NType, ActiveNode.IsReadOnly);
            }
        }

        /// <summary>
        /// Called when a temporary measured or reference frame has been added/changed.
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="added"></param>
        /// <param name="isSet"></param>
        public void HandleTemporaryNode(object parentNode, bool added, bool isSet)
        {
            // isSet selects the measure panel when true and the reference panel when false. The
            // world position is recomputed only when the changed node is the active one, compared
            // by reference.
            InitElementsRelevantToTempNode(isSet, parentNode, added);
            if (isSet && parentNode == ActiveNode)
                SetWorldPosValues(ActiveNode);
        }

        /// <summary>
        /// Callback for attached properties.
        /// </summary>
        /// <param name="fontSize"></param>
        public void SetFontSize(double fontSize)
        {
            // Sets the font size on every IEditorControl found anywhere below this control in the
            // logical tree.
            IEnumerable<IEditorControl> childPanels = FindEditorPanels(this);
            foreach (IEditorControl child in childPanels)
                child.FontSizeM = fontSize;
        }

        public void UpdateAll()
        {
            // Reruns the selection logic on the current node, reloading every panel from the
            // scene.
            SelectedItemChanged(ActiveNode);
        }

        #endregion

        #region IDispose

        /// <summary>
        /// IDisposable, empty.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion

        #region Getter

        /// <summary>
        /// Searching for the corresponding axis of the selected item in the 3D scene.
        /// </summary>
        /// <returns></returns>
        public Panels.SliderData GetActiveAxisSlider()
        {
            // Valid only while a selected axis node was found in AxesIDs; otherwise ActiveAxisID
            // is -1 and indexing SliderList throws.
            return axisSlidersView.SliderList[ActiveAxisID];
        }

        /// <summary>
        /// Finds the "SelectedItem" of the treeview in the "STLGeomList" of the parent RigidBody.
        /// </summary>
        /// <returns>Returns selected stl_geom. Null if none is selected.</returns>
        private STL_GEOM_NET_2 GetSelectedSTLGeom()
        {
            int enumSceneID = ActiveNode.CustomID;
            TrNodeTypeNet trNode = vHandler.GetTrNodeType(enumSceneID);
            NodeTypeNET nType = vHandler.GetNodeType(enumSceneID);
            NodeTypeNET parentType = vHandler.GetNodeType(ActiveNode.SceneID);
            RIGID_BODY_NET_2 rb = vLoader.GetRigidBody(ActiveNode.SceneID);

            // Returns the first geometry in the rigid body's STL list whose shape ID equals
            // CustomID. Returns null when there is no body, when the list is null or empty, or
            // when nothing matches.
            if (rb != null)
            {
                var stlGeoms = rb.RB_STLGeoms;
                if (stlGeoms != null && stlGeoms.Length > 0)
                {
                    for (int k = 0; k < stlGeoms.Length; k++)
                    {
                        if (stlGeoms[k].STL_Shape_ID == enumSceneID)
                        {
                            return stlGeoms[k];
                        }
                    }
                }
            }
            return null;
        }

        #endregion 

        #region Stuff
        #region Privates                

        // Sets temporary frame visibilities
        private void InitElementsRelevantToTempNode(bool isSetNode, object node, bool add = true)
        {
            // node must be a NodeView, because its frame data or CustomID is read. isSetNode
            // selects the measure panel, otherwise the reference panel. Adding fills that panel's
            // inputs from the matching frame; removing returns the panel to its default view.
            NodeView bna = node as NodeView;
            if (add)
            {
                if (isSetNode)
                {
                    tNodeView.UpdateInputs(bna.ED.MeasData.Frame, vHandler.GetTrNodeType(bna.CustomID));
                }
                else
                {
                    tNodeViewRef.UpdateInputs(bna.ED.RefData.Frame, vHandler.GetTrNodeType(bna.CustomID));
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

        // Refresh visibility whether reference or measure node
        private void RefChangedUpdateView(bool hasRef)
        {
            // Measuring is possible only with a reference. With one, the reference inputs are
            // reloaded and the measure inputs are refreshed without touching their visibility;
            // without one, both panels are reset.
            tNodeView.MeasureEnabled = hasRef;
            if (hasRef)
            {
                var nType = vHandler.GetTrNodeType(ActiveNode.CustomID);
                tNodeViewRef.UpdateInputs(ActiveNode.ED.RefData.Frame, nType);
                if (ActiveNode.ED.MeasData.HasFrame)
                    tNodeView.UpdateInputsNoVisChange(ActiveNode.ED.MeasData.Frame, nType);
            }
            else
            {
                tNodeViewRef.DefaultView();
                tNodeView.DefaultView();
            }
        }

        // Transformation of measurement frame from node coordinates to world coordinates, ONLY relevant to measurment frame
        private void SetWorldPosValues(NodeView node)
        {
            // Starts from the world transformation of the node itself; STL nodes replace it just
            // below.
            matH4 vGlobalJNode = vHandler.GetNodeWORLDTransformation(node.CustomID);
            // as STLs do not have own setable frame, WORLD frame is between parent and STL, to get real world frame multiply both (model and world frame)
            if (node.NType == eNodeType.STLGeometry)
                vGlobalJNode = vHandler.GetNodeWORLDTransformation(vHandler.GetParentNodeID(node.CustomID));

            // The product world * placement applies the frame placement in the node's coordinates.
            // Without a measure frame a new matH4 takes its place, and a null world transformation
            // is passed on as null.
            matH4 vFrame = new matH4();
            if (node.ED.MeasData.HasFrame)
                vFrame = vNode.GetFramePlacement(node.ED.MeasData.Frame.ID);

            matH4 res = vGlobalJNode != null ? vGlobalJNode * vFrame : null;
            worldPos.SetWorldPos(res);
        }

        private void SetWorldPosValues()
        {
            // Used when nothing is selected.
            worldPos.SetWorldPos(new matH4());
        }

        /// <summary>
        /// Sets the visibility of the panels according to node type.
        /// </summary>
        /// <param name="iType">The type of the current selected node from the treeview.</param>
        private void SetSubControlVisibility(eNodeType iType, bool isReadOnly)
        {
            // Read-only nodes get the read-only layout and skip the rest, including the
            // CombinedPanelVis update. Otherwise the sliders are shown, the node type decides each
            // panel, and the permission check at the end can hide the sliders and the collision
            // panel again. Types not listed leave every panel as it was.
            if (isReadOnly)
            {
                SetReadOnlyAppearance(iType);
            }
            else
            {
                axisSlidersView.Visibility = Visibility.Visible;
                switch (iType)
                {
                    case eNodeType.None: // Default appearance
                        {
                            panel_Matrix.Visibility = Visibility.Hidden;
                            panel_Rotation.Visibility = Visibility.Hidden;
                            panel_Properties.Visibility = Visibility.Hidden;
                            panel_STLgeom.Visibility = Visibility.Hidden;
                            panel_Subtree.Visibility = Visibility.Hidden;
                            panel_Tool.Visibility = Visibility.Hidden;
                            panel_Worldpos.Visibility = Visibility.Hidden;
                            panel_TNode.Visibility = Visibility.Hidden;
                            panel_TNodeRef.Visibility = Visibility.Hidden;
                            panel_Coll.Visibility = Visibility.Hidden;
                        }
                        break;
                    case eNodeType.SubTreeJoint:
                        {
                            // Move parameters to the left
                            panel_Properties.Visibility = Visibility.Hidden;
                            panel_STLgeom.Visibility = Visibility.Hidden;
                            panel_Tool.Visibility = Visibility.Hidden;
                            panel_TNode.Visibility = Visibility.Hidden;
                            panel_TNodeRef.Visibility = Visibility.Hidden;
                            panel_Coll.Visibility = Visibility.Hidden;
                            // A zero-pixel width removes the property column, and a star width
                            // gives a column the remaining space. Widths set in one case stay
                            // until another case sets them, since the None and fixed-joint cases
                            // do not touch them.
                            grid_Properties.Width = new GridLength(0, GridUnitType.Pixel);

                            panel_Matrix.Visibility = Visibility.Visible;
                            panel_Subtree.Visibility = Visibility.Visible;
                            panel_Rotation.Visibility = Visibility.Visible;
                            panel_Worldpos.Visibility = Visibility.Visible;
                        }
                        break;
                    case eNodeType.TranslationalJoint:
                    case eNodeType.RotationalJoint:
                        {
                            panel_STLgeom.Visibility = Visibility.Hidden;
                            panel_Subtree.Visibility = Visibility.Hidden;
                            panel_Tool.Visibility = Visibility.Hidden;
                            panel_TNode.Visibility = Visibility.Hidden;
                            panel_TNodeRef.Visibility = Visibility.Hidden;
                            // Joint nodes give the property column the free space and shrink the
                            // STL column to zero.
                            grid_STLGeometry.Width = new GridLength(0, GridUnitType.Pixel);
                            grid_Properties.Width = new GridLength(1, GridUnitType.Star);
                            panel_Rotation.Visibility = Visibility.Hidden;
                            panel_Coll.Visibility = Visibility.Hidden;

                            panel_Matrix.Visibility = Visibility.Visible;
                            panel_Properties.Visibility = Visibility.Visible;
                            panel_Worldpos.Visibility = Visibility.Visible;
                        }
                        break;
                    case eNodeType.RelativeFixedJoint:
                    case eNodeType.FixedJoint:
                        {
                            panel_Properties.Visibility = Visibility.Hidden;
                            panel_STLgeom.Visibility = Visibility.Hidden;
                            panel_Subtree.Visibility = Visibility.Hidden;
                            panel_Tool.Visibility = Visibility.Hidden;
                            panel_TNode.Visibility = Visibility.Hidden;
                            panel_TNodeRef.Visibility = Visibility.Hidden;
                            panel_Coll.Visibility = Visibility.Hidden;

                            panel_Matrix.Visibility = Visibility.Visible;
                            panel_Rotation.Visibility = Visibility.Visible;
                            panel_Worldpos.Visibility = Visibility.Visible;
                        }
                        break;
                    // Differs from RigidBodyLink only in hiding the two frame panels and the
                    // collision panel.
                    case eNodeType.RigidBodyLinkNoSTL: // no stl => move props to left
                        panel_Properties.Visibility = Visibility.Hidden;
                        grid_Properties.Width = new GridLength(0, GridUnitType.Pixel);
                        grid_STLGeometry.Width = new GridLength(1, GridUnitType.Star);
                        panel_STLgeom.Visibility = Visibility.Hidden;
                        panel_Subtree.Visibility = Visibility.Hidden;
                        panel_Rotation.Visibility = Visibility.Hidden;
                        panel_Tool.Visibility = Visibility.Hidden;
                        panel_TNode.Visibility = Visibility.Hidden;
                        panel_TNodeRef.Visibility = Visibility.Hidden;
                        panel_Coll.Visibility = Visibility.Hidden;

                        panel_Matrix.Visibility = Visibility.Visible;
                        panel_Worldpos.Visibility = Visibility.Visible;
                        break;
                    case eNodeType.RigidBodyLink:
                        panel_Properties.Visibility = Visibility.Hidden;
                        grid_Properties.Width = new GridLength(0, GridUnitType.Pixel);
                        grid_STLGeometry.Width = new GridLength(1, GridUnitType.Star);
                        panel_STLgeom.Visibility = Visibility.Hidden;
                        panel_Subtree.Visibility = Visibility.Hidden;
                        panel_Rotation.Visibility = Visibility.Hidden;
                        panel_Tool.Visibility = Visibility.Hidden;

                        panel_Matrix.Visibility = Visibility.Visible;
                        panel_Worldpos.Visibility = Visibility.Visible;
                        panel_TNode.Visibility = Visibility.Visible;
                        panel_TNodeRef.Visibility = Visibility.Visible;
                        panel_Coll.Visibility = Visibility.Visible;
                        break;
                    case eNodeType.Tool:
                        panel_Properties.Visibility = Visibility.Hidden;
                        grid_Properties.Width = new GridLength(0, GridUnitType.Pixel);
                        grid_STLGeometry.Width = new GridLength(1, GridUnitType.Star);
                        panel_STLgeom.Visibility = Visibility.Hidden;
                        panel_Subtree.Visibility = Visibility.Hidden;
                        panel_Rotation.Visibility = Visibility.Hidden;
                        panel_Coll.Visibility = Visibility.Hidden;

                        panel_Matrix.Visibility = Visibility.Visible;
                        panel_Tool.Visibility = Visibility.Visible;
                        panel_Worldpos.Visibility = Visibility.Visible;
                        panel_TNode.Visibility = Visibility.Visible;
                        panel_TNodeRef.Visibility = Visibility.Visible;
                        break;
                    // Matches the Tool case except that the tool panel is hidden.
                    case eNodeType.Stock:
                        panel_Properties.Visibility = Visibility.Hidden;
                        grid_Properties.Width = new GridLength(0, GridUnitType.Pixel);
                        grid_STLGeometry.Width = new GridLength(1, GridUnitType.Star);
                        panel_STLgeom.Visibility = Visibility.Hidden;
                        panel_Subtree.Visibility = Visibility.Hidden;
                        panel_Rotation.Visibility = Visibility.Hidden;
                        panel_Tool.Visibility = Visibility.Hidden;
                        panel_Coll.Visibility = Visibility.Hidden;

                        panel_Matrix.Visibility = Visibility.Visible;
                        panel_Worldpos.Visibility = Visibility.Visible;
                        panel_TNode.Visibility = Visibility.Visible;
                        panel_TNodeRef.Visibility = Visibility.Visible;
                        break;
                    // STL nodes are the only case that also centres the STL panel.
                    case eNodeType.STLGeometry:
                        panel_Properties.Visibility = Visibility.Hidden;
                        panel_Subtree.Visibility = Visibility.Hidden;
                        panel_Tool.Visibility = Visibility.Hidden;
                        panel_Coll.Visibility = Visibility.Hidden;
                        grid_Properties.Width = new GridLength(0, GridUnitType.Pixel);
                        grid_STLGeometry.Width = new GridLength(1, GridUnitType.Star);
                        stlGeometryView.HorizontalAlignment = HorizontalAlignment.Center;
                        stlGeometryView.VerticalAlignment = VerticalAlignment.Center;

                        panel_Rotation.Visibility = Visibility.Visible;
                        panel_STLgeom.Visibility = Visibility.Visible;
                        panel_Matrix.Visibility = Visibility.Visible;
                        panel_Worldpos.Visibility = Visibility.Visible;
                        panel_TNode.Visibility = Visibility.Visible;
                        panel_TNodeRef.Visibility = Visibility.Visible;
                        break;
                }
                // The combined area is shown when any of the property, STL or subtree panels is
                // visible. A rotational joint shows Properties, so it gets Visible; a fixed joint
                // shows none of the three, so it gets Collapsed.
                CombinedPanelVis = (panel_Properties.Visibility == Visibility.Visible || panel_STLgeom.Visibility == Visibility.Visible || panel_Subtree.Visibility == Visibility.Visible) ? Visibility.Visible : Visibility.Collapsed;
                // Below permission level 4, the sliders and the collision panel are hidden
                // whatever the node type chose.
                if ((int)Func.Ask.pGetPermissionLevel() < 4)
                {
                    axisSlidersView.Visibility = Visibility.Hidden;
                    panel_Coll.Visibility = Visibility.Hidden;
                }
            }
        }

        private void SetReadOnlyAppearance(eNodeType iType)
        {
            // Read-only nodes show no panels. Only the sliders can remain, at permission level 4
            // or higher; below that they are collapsed.
            panel_Matrix.Visibility = Visibility.Hidden;
            panel_Rotation.Visibility = Visibility.Hidden;
            panel_Properties.Visibility = Visibility.Hidden;
            panel_STLgeom.Visibility = Visibility.Hidden;
            panel_Subtree.Visibility = Visibility.Hidden;
            panel_Tool.Visibility = Visibility.Hidden;
            panel_Worldpos.Visibility = Visibility.Hidden;
            panel_TNode.Visibility = Visibility.Hidden;
            panel_TNodeRef.Visibility = Visibility.Hidden;
            panel_Coll.Visibility = Visibility.Hidden;
            axisSlidersView.Visibility = (int)Func.Ask.pGetPermissionLevel() >= 4 ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Creates list of values based on the values given in the sliders of the slider panels.
        /// </summary>
        /// <returns>A list of axes (in sceneID order) and the selected value for movement.</returns>
        private List<float> GetAxisSlidersValues()
        {
            return axisSlidersView.GetAxesSliderValues();
        }

        private bool STLHasTFrame(int linkID)
        {
            // True when any STL shape of the rigid body with this ID has a recorded frame; false
            // when there is no such body or it has no STL list.
            RIGID_BODY_NET_2 rb = vLoader.GetRigidBody(linkID);
            if (rb != null)
            {
                var stlGeoms = rb.RB_STLGeoms;
                if (stlGeoms != null)
                {
                    foreach (STL_GEOM_NET_2 stl in stlGeoms)
                    {
                        if (ElemsWithSetFrame.Contains(stl.STL_Shape_ID)) return true;
                    }
                }
            }
            return false;
        }

        private static IEnumerable<IEditorControl> FindEditorPanels(DependencyObject depObj)
        {
            // A depth-first, lazy walk of the logical tree. A matching panel is yielded and its
            // own children are searched too, so nested panels are found. Children that are not
            // DependencyObjects, such as plain text content, are skipped, and a null start yields
            // nothing.
            if (depObj != null)
            {
                foreach (object rawChild in LogicalTreeHelper.GetChildren(depObj))
                {
                    if (rawChild is DependencyObject)
                    {
                        if (rawChild is IEditorControl)
                            yield return (IEditorControl)rawChild;

                        foreach (IEditorControl childOfChild in FindEditorPanels((DependencyObject)rawChild))
                            yield return childOfChild;
                    }
                }
            }
        }
        #endregion
        #endregion Structs

        /// <summary>
        /// Carries one axis's editable properties between the scene and the property panel. The
        /// arrays are held by reference, so writing into them also changes the arrays the struct
        /// was built from.
        /// </summary>
        public struct AxisProps
        {
            /// <summary> Gets joint position vector [0..2] </summary>
            public double[] Position { get; set; }
            /// <summary> Gets joint orientation vector [0..2] </summary>
            public double[] Orientation { get; set; }
            /// <summary> Gets joint label, E.g. X-Axis </summary>
            public string Label { get; set; }
            /// <summary> Gets joint value offset parameter </summary>
            public double Offset { get; set; }
            /// <summary> Gets joint order </summary>
            public int Order { get; set; }

            /// <summary>
            /// Stores the arrays as given, without copying them.
            /// </summary>
            public AxisProps(double[] iPos, double[] iOri, string iLabel, double iOffset, int iOrder)
            {
                Position = iPos;
                Orientation = iOri;
                Label = iLabel;
                Offset = iOffset;
                Order = iOrder;
            }
        }
    }
}
