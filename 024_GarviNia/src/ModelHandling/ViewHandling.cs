using GLVisualizerNET;
using TelmeDor;
using static TelmeDor.PopUpCtrl;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

namespace GarviNia.ModelHandling
{
    /// <summary>
    /// Handles the shown parts in the ModelView3D Class of GarviNia
    /// </summary>
    class ViewHandling
    {
        // properties that refer to other parts of the program
        SceneHandler vHandler = null;
        /// <summary>
        /// These are null until Init is called. Start and the visibility methods depend on them.
        /// </summary>
        SceneLoaderNET vLoader = null;
        TempNodeHandler vNode = null;
        VisibleProps vis = null;

        /// <summary>
        /// List of view points read from the loaded scene definition
        /// </summary>
        private List<PopUpCtrlItemBase> ViewList { get; set; } = new List<PopUpCtrlItemBase>();

        /// <summary>
        /// Tells whether a custom view point has been defined by the user
        /// </summary>
        public bool UserViewPoint { get; private set; } = false;

        /// <summary>
        /// Constructor of the handler, initalizes the visibility object.
        /// Handlers have to be added later via <see cref="Init">Init-Method</see>
        /// </summary>
        public ViewHandling()
        {
            // vis is created here, so ChangeCoordSysVisible and SetVisibleReqFulfilled work even
            // before Init.
            vis = new VisibleProps();
        }

        /// <summary>
        /// Makes the handlers to the openGL objects available for this class
        /// </summary>
        /// <param name="iModelData">Holds the main handler of the 3D view, the scene loader and the (trace) node handler</param>
        public void Init(ModellingData iModelData)
        {
            vHandler = iModelData.ScHandler;
            vLoader = iModelData.ScLoader;
            vNode = iModelData.ScNode;
        }

        /// <summary>
        /// Loads, reads and configures the specified scene in GLV.
        /// </summary>
        public List<PopUpCtrlItemBase> Start()
        {

            // View points are read before the trace is hidden. FitWindow runs last so it fits the
            // final visible scene.
            List<PopUpCtrlItemBase> setList = LookupViewPoints();

            // Makes the loaded information appear in GLV
            LoadTrace();

            // set default camera view (ID 0) and fit scene to window
            if (setList.Count > 0)
                vLoader.SetViewPoint(0, setList[0].AdditionalData as ViewPointNET);
            vHandler.FitWindow();

            return setList;
        }

        /// <summary>
        /// reads the view point information from GLV and converts it to a list of popup items
        /// </summary>
        /// <returns>List of popup items to changing the view point</returns>
        private List<PopUpCtrlItemBase> LookupViewPoints()
        {
            // Set view points
            int idx = 0;
            Image imageLib = null;
            Image activeImageLib = null;
            int numOfViewPoints = vHandler.ViewPointSize;
            ViewList.Clear();
            // The scan stops at the first missing view point, even if ViewPointSize reports more.
            while (idx < numOfViewPoints && vLoader.GetViewPoint(idx) != null)
            {
                // Only the token after the first '_' picks the icon. Names without '_' or with an
                // unknown token add no item, so list positions need not match view point indices.
                string[] idDef = vLoader.GetViewPoint(idx).Name.Split('_');
                if (idDef.Length > 1)
                {
                    switch (idDef[1])
                    {
                        case "USER":
                            if (File.Exists("ViewPointUser.txt"))
                            {
                                // The file holds Name_cameraID_matrix_speed separated by '_'. A
                                // name or matrix containing '_' shifts every later field. The
                                // relative path resolves against the current working directory.
                                string[] viewPointDef = File.ReadAllText("ViewPointUser.txt").Split('_');
                                // Files with fewer than four fields are ignored. Nothing is added
                                // for the USER point then, and UserViewPoint stays false.
                                if (viewPointDef.Length > 3)
                                {
                                    UserViewPoint = true;
                                    ViewPointNET viewPoint = new ViewPointNET();
                                    viewPoint.Name = viewPointDef[0];
                                    viewPoint.cameraID = Convert.ToInt16(viewPointDef[1]);
                                    // The matrix text may use decimal commas. ", " element
                                    // separators are parked as ":" first, the remaining commas
                                    // become dots, and then ":" is turned back into ", ". For
                                    // example, "1,5, 2,0" becomes "1,5:2,0", then "1.5:2.0", then
                                    // "1.5, 2.0".
                                    viewPoint.cameraMatrix = new matH4(viewPointDef[2].Replace(", ", ":").Replace(',', '.').Replace(":", ", "));
                                    viewPoint.speed = Convert.ToDouble(viewPointDef[3]);
                                    ViewList.Add(new PopUpCtrlItemBase(null, null, null, viewPoint));
                                }
                            }
                            else
                                ViewList.Add(new PopUpCtrlItemBase(null, null, null, vLoader.GetViewPoint(idx)));
                            break;

                        case "ISO1":
                            ViewList.Add(new PopUpCtrlItemBase(GarviNia.Properties.Resources.XYZ_1, GarviNia.Properties.Resources.XYZ_1_active, null, vLoader.GetViewPoint(idx)));
                            break;

                        case "ZPXP":
                            ViewList.Add(new PopUpCtrlItemBase(GarviNia.Properties.Resources.XYZ_2, GarviNia.Properties.Resources.XYZ_2_active, null, vLoader.GetViewPoint(idx)));
                            break;

                        case "ZPXN":
                            imageLib = GarviNia.Properties.Resources.XYZ_2;
                            imageLib.RotateFlip(RotateFlipType.RotateNoneFlipX);
                            activeImageLib = GarviNia.Properties.Resources.XYZ_2_active;
                            activeImageLib.RotateFlip(RotateFlipType.RotateNoneFlipX);
                            ViewList.Add(new PopUpCtrlItemBase(imageLib, activeImageLib, null, vLoader.GetViewPoint(idx)));
                            break;

                        case "ZNXP":
                            imageLib = GarviNia.Properties.Resources.XYZ_2;
                            imageLib.RotateFlip(RotateFlipType.Rotate180FlipX);
                            activeImageLib = GarviNia.Properties.Resources.XYZ_2_active;
                            activeImageLib.RotateFlip(RotateFlipType.Rotate180FlipX);
                            ViewList.Add(new PopUpCtrlItemBase(imageLib, activeImageLib, null, vLoader.GetViewPoint(idx)));
                            break;

                        case "ZPYP":
                            ViewList.Add(new PopUpCtrlItemBase(GarviNia.Properties.Resources.XYZ_3, GarviNia.Properties.Resources.XYZ_3_active, null, vLoader.GetViewPoint(idx)));
                            break;

                        case "ISO2":
                            ViewList.Add(new PopUpCtrlItemBase(GarviNia.Properties.Resources.XYZ_4, GarviNia.Properties.Resources.XYZ_4_active, null, vLoader.GetViewPoint(idx)));
                            break;

                        case "ISO3":
                            ViewList.Add(new PopUpCtrlItemBase(GarviNia.Properties.Resources.XYZ_5, GarviNia.Properties.Resources.XYZ_5_active, null, vLoader.GetViewPoint(idx)));
                            break;

                        case "YPXP":
                            ViewList.Add(new PopUpCtrlItemBase(GarviNia.Properties.Resources.XYZ_6, GarviNia.Properties.Resources.XYZ_6_active, null, vLoader.GetViewPoint(idx)));
                            break;

                        case "YNXP":
                            ViewList.Add(new PopUpCtrlItemBase(GarviNia.Properties.Resources.XYZ_7, GarviNia.Properties.Resources.XYZ_7_active, null, vLoader.GetViewPoint(idx)));
                            break;

                        case "XPZP":
                            ViewList.Add(new PopUpCtrlItemBase(GarviNia.Properties.Resources.XYZ_8, GarviNia.Properties.Resources.XYZ_8_active, null, vLoader.GetViewPoint(idx)));
                            break;

                        case "YPZP":
                            imageLib = GarviNia.Properties.Resources.XYZ_9;
                            imageLib.RotateFlip(RotateFlipType.Rotate90FlipNone);
                            activeImageLib = GarviNia.Properties.Resources.XYZ_9_active;
                            activeImageLib.RotateFlip(RotateFlipType.Rotate90FlipNone);
                            ViewList.Add(new PopUpCtrlItemBase(imageLib, activeImageLib, null, vLoader.GetViewPoint(idx)));
                            break;

                        case "ZPYN":
                            ViewList.Add(new PopUpCtrlItemBase(GarviNia.Properties.Resources.XYZ_9, GarviNia.Properties.Resources.XYZ_9_active, null, vLoader.GetViewPoint(idx)));
                            break;

                        case "YPXN":
                            imageLib = GarviNia.Properties.Resources.XYZ_6;
                            imageLib.RotateFlip(RotateFlipType.RotateNoneFlipX);
                            activeImageLib = GarviNia.Properties.Resources.XYZ_6_active;
                            activeImageLib.RotateFlip(RotateFlipType.RotateNoneFlipX);
                            ViewList.Add(new PopUpCtrlItemBase(imageLib, activeImageLib, null, vLoader.GetViewPoint(idx)));
                            break;

                        case "XNYP":
                            imageLib = GarviNia.Properties.Resources.XYZ_6;
                            imageLib.RotateFlip(RotateFlipType.Rotate90FlipNone);
                            activeImageLib = GarviNia.Properties.Resources.XYZ_6_active;
                            activeImageLib.RotateFlip(RotateFlipType.Rotate90FlipNone);
                            ViewList.Add(new PopUpCtrlItemBase(imageLib, activeImageLib, null, vLoader.GetViewPoint(idx)));
                            break;

                        case "YNXN":
                            imageLib = GarviNia.Properties.Resources.XYZ_7;
                            imageLib.RotateFlip(RotateFlipType.RotateNoneFlipX);
                            activeImageLib = GarviNia.Properties.Resources.XYZ_7_active;
                            activeImageLib.RotateFlip(RotateFlipType.RotateNoneFlipX);
                            ViewList.Add(new PopUpCtrlItemBase(imageLib, activeImageLib, null, vLoader.GetViewPoint(idx)));
                            break;

                        case "ZNXN":
                            imageLib = GarviNia.Properties.Resources.XYZ_2;
                            imageLib.RotateFlip(RotateFlipType.Rotate180FlipNone);
                            activeImageLib = GarviNia.Properties.Resources.XYZ_2_active;
                            activeImageLib.RotateFlip(RotateFlipType.Rotate180FlipNone);
                            ViewList.Add(new PopUpCtrlItemBase(imageLib, activeImageLib, null, vLoader.GetViewPoint(idx)));
                            break;

                        case "ZNYN":
                            imageLib = GarviNia.Properties.Resources.XYZ_3;
                            imageLib.RotateFlip(RotateFlipType.Rotate180FlipNone);
                            activeImageLib = GarviNia.Properties.Resources.XYZ_3_active;
                            activeImageLib.RotateFlip(RotateFlipType.Rotate180FlipNone);
                            ViewList.Add(new PopUpCtrlItemBase(imageLib, activeImageLib, null, vLoader.GetViewPoint(idx)));
                            break;

                        case "YPZN":
                            imageLib = GarviNia.Properties.Resources.XYZ_3;
                            imageLib.RotateFlip(RotateFlipType.Rotate270FlipNone);
                            activeImageLib = GarviNia.Properties.Resources.XYZ_3_active;
                            activeImageLib.RotateFlip(RotateFlipType.Rotate270FlipNone);
                            ViewList.Add(new PopUpCtrlItemBase(imageLib, activeImageLib, null, vLoader.GetViewPoint(idx)));
                            break;

                        default:
                            break;
                    }
                }
                idx++;
            }

            // ViewList is a field that is cleared at the start of each call before the view points
            // are added.
            return ViewList;
        }

        /// <summary>
        /// initilizes the toolpath as not visible
        /// </summary>
        private void LoadTrace()
        {
            int[] traceID = vNode.GetAllTraceLineID();
            if (traceID != null)
                for (int idx = 0; idx < traceID.Length; idx = idx + 1)
                {
                    vNode.ClearTrace(traceID[idx]);
                    vNode.ActivateTraceNode(traceID[idx], false);
                }

            // After loading, the toolpath trace is cleared, deactivated and hidden until stock or
            // trace visibility is changed.
            vHandler.SetVisibility(VisibilityTypeNET.vTrace, false);
        }

        /// <summary>
        /// Changes the view in the 3D window based on the giving popup item
        /// </summary>
        /// <param name="iSelected">The popup item, which was selected in the UI</param>
        public void SelectView(PopUpCtrlItemBase iSelected)
        {
            if (iSelected != null && iSelected.AdditionalData != null)
            {
                ViewPointNET viewPoint = iSelected.AdditionalData as ViewPointNET;
                if (viewPoint != null)
                {
                    // A user view point on camera 0 is not pushed back into the loader, so the
                    // stored user camera stays in place. It is only selected and fitted.
                    if (viewPoint.cameraID != 0 || !UserViewPoint)
                        vLoader.SetViewPoint(viewPoint.cameraID, viewPoint);
                    vHandler.SelectViewPoint((uint)viewPoint.cameraID);
                    vHandler.FitWindow();
                }
            }
        }

        /// <summary>
        /// Switches to the next existing view point in GLV. Cycles to the first one if the last one is already reached.
        /// </summary>
        public void Cmd_NextView()
        {
            // This is a no-op before Init, because vHandler is null until then.
            if (vHandler != null)
                vHandler.SetGLManipMode(ManipModeNET.NextView);
        }

        /// <summary>
        /// Switches to the previous existing view point in GLV. Cycles to the last one if the first one is reached.
        /// </summary>
        public void Cmd_PreviousView()
        {
            if (vHandler != null)
                vHandler.SetGLManipMode(ManipModeNET.PrevView);
        }

        /// <summary>
        /// Changes the visibility of a specific part of the 3D model
        /// </summary>
        /// <param name="modelPart">the state of the component visibility. Only one flag/button shall be triggered per method call</param>
        public bool SetVisibility(VisibleProps.VisibilityFlags modelPart)
        {
            bool isVis = false;
            switch (modelPart)
            {
                case VisibleProps.VisibilityFlags.vNone:
                    // Should not be possible
                    break;
                case VisibleProps.VisibilityFlags.vStock:
                    // should not be set here
                    break;
                case VisibleProps.VisibilityFlags.vTool:
                    // This toggles the stored state and then reads it back, so isVis is the state
                    // after the toggle.
                    vis.SetToolVis(!VisibleProps.VisibleTool);
                    isVis = VisibleProps.VisibleTool;
                    break;
                case VisibleProps.VisibilityFlags.vMachine:
                    vis.SetMachVis(!VisibleProps.VisibleMachine);
                    isVis = VisibleProps.VisibleMachine;
                    break;
                case VisibleProps.VisibilityFlags.vTrace:
                    // Should not be set here
                    break;
            }

            // set hierachy in view
            if (vHandler != null)
            {
                // Only tool and machine set isVis. For the other flags the mapped part is set
                // hidden. The return value reports only whether Init has run, not whether anything
                // changed.
                vHandler.SetVisibility(vis.VisibleConv[modelPart], isVis);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Changes visiblility of the coordinate system containing the axis (X,Y,Z), the rotational axis (A,B,C) and the markers represented by prisms
        /// </summary>
        public void ChangeCoordSysVisible()
        {
            vis.SetCoordSysVis(!VisibleProps.VisibleCoordSys);
        }

        /// <summary>
        /// Changes the visibility of the stock and toolpath
        /// </summary>
        /// <param name="iSelected">The popup item, which was selected in the UI</param>
        /// <param name="iActToolIdx">IDs of the tool, whose toolpath shall be shown</param>
        public void StockTraceVisibleChanged(PopUpCtrlItemBase iSelected, int[] iActToolIdx)
        {
            if (iSelected != null && iSelected.AdditionalData != null)
            {
                // AdditionalData must box a VisibilityFlags, or this cast throws
                // InvalidCastException. Stock and trace are each set from the same combined flags,
                // so an item lacking a flag hides that part.
                VisibleProps.VisibilityFlags triggered = (VisibleProps.VisibilityFlags)iSelected.AdditionalData;
                if ((triggered & VisibleProps.VisibilityFlags.vStock) != 0)
                {
                    // vHandler and vNode are used without a null check here, so Init must have run
                    // first.
                    vHandler.SetVisibility(VisibilityTypeNET.vStock, true);
                    vis.SetVisibleItems(VisibleProps.VisibleItems | VisibleProps.VisibilityFlags.vStock);
                }
                else
                {
                    vHandler.SetVisibility(VisibilityTypeNET.vStock, false);
                    vis.SetVisibleItems(VisibleProps.VisibleItems & ~VisibleProps.VisibilityFlags.vStock);
                }


                if ((triggered & VisibleProps.VisibilityFlags.vTrace) != 0)
                {
                    int[] traceID = vNode.GetAllTraceLineID();
                    if (traceID != null)
                        for (int idx = 0; idx < traceID.Length; idx = idx + 1){
                            vNode.ActivateTraceNode(traceID[idx], true);
                        }
                    // The trace nodes are activated before the trace hierarchy is made visible.
                    vHandler.SetVisibility(VisibilityTypeNET.vTrace, true);
                    vis.SetVisibleItems(VisibleProps.VisibleItems | VisibleProps.VisibilityFlags.vTrace);
                }
                else
                {
                    // On hiding, the trace is cleared as well as deactivated, so showing it again
                    // starts from an empty trace.
                    vHandler.SetVisibility(VisibilityTypeNET.vTrace, false);
                    vis.SetVisibleItems(VisibleProps.VisibleItems & ~VisibleProps.VisibilityFlags.vTrace);
                    int[] traceID = vNode.GetAllTraceLineID();
                    if (traceID != null)
                        for (int idx = 0; idx < traceID.Length; idx = idx + 1)
                        {
                            vNode.ClearTrace(traceID[idx]);
                            vNode.ActivateTraceNode(traceID[idx], false);
                        }
                }
            }
        }

        /// <summary>
        /// loads the toolpath depending on the active tools form the toolpath files.
        /// Actually a placeholder method, initalization has to be performed withing the 
        /// constructor before calling <see cref="Start"/>
        /// </summary>
        /// <param name="iActToolIdx">IDs of the tools, whose toolpath has to be visualized</param>
        public void RefreshTraceOnToolChange(int[] iActToolIdx)
        {
        }

        /// <summary>
        /// Resets the toolpath due to a position change in the toolpath which is not included in the cutting steps (such as a manual repositioning of the tool)
        /// </summary>
        public void ResetTrace() 
        {
            // This clears the trace contents but leaves node activation and visibility unchanged.
            int[] traceID = vNode.GetAllTraceLineID();
            if (traceID == null)
                return;
            for (int idx = 0; idx < traceID.Length; idx = idx + 1)
            {
                vNode.ClearTrace(traceID[idx]);
            }
        }

        /// <summary>
        /// tells <see cref="VisibleProps"/> that all triggered changes were applied
        /// </summary>
        public void SetVisibleReqFulfilled()
        {
            // Call this after the requested visibility changes have been applied to the view.
            vis.ChangeCommitted();
        }
    }
}
