/*
 * Builds a corner milling operation that sets out twelve geometry input panels for one-, two- and
 * three-sided corner shapes. It registers a geometry panel followed by rough, bottom finish, side
 * finish and chamfer panels, and turns the enabled panels into NC code. SetPanels hands the nested
 * list from GetFullGeometryInputList to the geometry panel. GenerateNCCode later reads that
 * panel's values back as CNC words and passes them to each enabled machining panel after it. Each
 * such panel adds, in order, its tool code, its corner code with coolant end code from
 * GenerateOperationLines, a rapid line and a rapid position. The panel order chosen in SetPanels
 * therefore decides which panels are emitted and in what order their code appears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SELRADOR.InputData;
using SELRADOR.MachinePostProc;
using SELRADOR.SubOpData;

namespace SELRADOR.Operations
{
    /// <summary>
    /// Corner milling operation on top of OperationBase: it supplies the geometry input layout, the
    /// panel set, the enabled cutting directions and the way the NC code of the panels is put
    /// together.
    /// </summary>
    public class CornerMillingOperation : OperationBase
    {
        /// <summary>
        /// Address enumeration with a single member; the geometry panel in SetPanels is created
        /// with GeometryPanelInput.eOperationType.SimpleGeomMilling, which is a separate enum value
        /// with the same name.
        /// </summary>
        public enum eAddresses
        {
            SimpleGeomMilling,
        }
        /// <summary>
        /// Fixed identifier string for this operation type; unlike DefaultUserName it is a literal
        /// and is not read from lorleToLang.
        /// </summary>
        public override string InternalID
        {
            get { return "CORNERMILLING"; }
        }

        /// <summary>
        /// Display name read from lorleToLang.Simple_Geometries instead of a literal, so it follows
        /// whatever that property returns.
        /// </summary>
        public override string DefaultUserName
        {
            get { return lorleToLang.Simple_Geometries; }
        }

        /// <summary>
        /// Puts the geometry choices together as three groups in fixed order: index 0 holds the
        /// one-side panels, index 1 the two-side panels and index 2 the three-side panels. Each
        /// group is a list of four panel input lists, which gives twelve panels in all. Any code
        /// that picks a group or a panel by position depends on this order.
        /// </summary>
        protected List<List<List<InputValues>>> GetFullGeometryInputList()
        {
            // Each call creates new InputValues objects and new lists, so two calls return
            // separate structures.
            var fullList = new List<List<List<InputValues>>>
            {
                GetOneSideGeometryInputList(),
                GetTwoSideGeometryInputList(),
                GetThreeSideGeometryInputList(),
            };
            // The returned list always has exactly three groups.
            return fullList;
        }

        /// <summary>
        /// Builds the four one-side panels in the order right, bottom, left, top, each headed by an
        /// entry keyed P1 to P4 whose label is the side name. Every panel then lists the start
        /// point entries sX and sY, the length L and the width W. It ends with the working plane
        /// and bottom point entries created at the top of this method.
        /// </summary>
        private List<List<InputValues>> GetOneSideGeometryInputList()
        {
            // Outer list for the one-side group; the four panel lists are added to it only at the
            // end, in a fixed order.
            var fullList = new List<List<InputValues>>();
            // Created once per call and appended as the last two entries of all four panel lists
            // below. Each one-side panel therefore ends with the same working plane and bottom
            // point definitions, which use the keys G420_B and G420_Z.
            var spWorkingPlane = new InputValues(
                GeometryPanelInput.EWorkingPlaneAddress.workPlane.ToString(),
                lorleToLang.WorkingPlane,
                "G420_B",
                lorleToLang.WorkingPlaneHelpText,
                InputDataTextBox.eValueType.DoubleAny);
            // Paired with the working plane entry; both use DoubleAny, the same value type as the
            // start coordinates, while lengths, widths and fillets use DoubleGT0.
            var bottomPoint = new InputValues(
                GeometryPanelInput.EWorkingPlaneAddress.bottomPoint.ToString(),
                lorleToLang.BottomPoint,
                "G420_Z",
                lorleToLang.BottomPointHelpText,
                InputDataTextBox.eValueType.DoubleAny);

            // Right-side panel list; entries are appended in the order they are created, so the
            // list reads heading, X start, Y start, length, width, working plane, bottom point.
            var panelInputsRight = new List<InputValues>();
            // Heading entry built with the shorter five-argument constructor; like every heading
            // entry in this class its third argument ends in _empty, and its label is the side
            // text lorleToLang.Right.
            var spRightStartline = new InputValues(
                "P1",
                lorleToLang.Right,
                "_1_side_right_empty",
                lorleToLang.Geometry_StartPointHelpText,
                InputDataTextBox.eValueType.DoubleAny);
            panelInputsRight.Add(spRightStartline);
            // The label joins the start point text and OpData.MD.FirstAxis with a space, so the
            // caption follows whatever that property returns instead of a fixed axis letter; sY
            // below does the same with SecondAxis.
            var spRightXStartpoint = new InputValues(
                "sX",
                lorleToLang.Geometry_StartPoint + " " + OpData.MD.FirstAxis,
                true,
                true,
                true,
                "_1_side_right_X",
                lorleToLang.Geometry_StartPointHelpText,
                InputDataTextBox.eValueType.DoubleAny);
            panelInputsRight.Add(spRightXStartpoint);
            var spRightYStartpoint = new InputValues(
                "sY",
                lorleToLang.Geometry_StartPoint + " " + OpData.MD.SecondAxis,
                true,
                true,
                true,
                "_1_side_right_Y",
                lorleToLang.Geometry_StartPointHelpText,
                InputDataTextBox.eValueType.DoubleAny);
            panelInputsRight.Add(spRightYStartpoint);
            // Length and width use DoubleGT0 while the start coordinates use DoubleAny; the
            // third-argument keys follow the pattern _1_side_<side>_<field>, with height for L and
            // width for W.
            var spRightHeight = new InputValues(
                "L",
                lorleToLang.Geometry_Length,
                true,
                true,
                true,
                "_1_side_right_height",
                lorleToLang.Geometry_LengthHelpText,
                InputDataTextBox.eValueType.DoubleGT0);
            panelInputsRight.Add(spRightHeight);
            var spRightWidth = new InputValues(
                "W",
                lorleToLang.Geometry_Width,
                true,
                true,
                true,
                "_1_side_right_width",
                lorleToLang.Step_WidthHelpText,
                InputDataTextBox.eValueType.DoubleGT0);
            panelInputsRight.Add(spRightWidth);
            // The working plane and bottom point always close the panel list, after the size
            // entries.
            panelInputsRight.Add(spWorkingPlane);
            panelInputsRight.Add(bottomPoint);

            // Bottom-side panel keyed P2; same layout as the right panel plus a fillet entry R
            // inserted right after the Y start point.
            var panelInputsBottom = new List<InputValues>();
            var spBottomStartline = new InputValues(
                "P2",
                lorleToLang.Down,
                "_1_side_bottom_empty",
                lorleToLang.Geometry_StartPointHelpText,
                InputDataTextBox.eValueType.DoubleAny);
            panelInputsBottom.Add(spBottomStartline);
            var spBottomXStartpoint = new InputValues(
                "sX",
                lorleToLang.Geometry_StartPoint + " " + OpData.MD.FirstAxis,
                true,
                true,
                true,
                "_1_side_bottom_X",
                lorleToLang.Geometry_StartPointHelpText,
                InputDataTextBox.eValueType.DoubleAny);
            panelInputsBottom.Add(spBottomXStartpoint);
            var spBottomYStartpoint = new InputValues(
                "sY",
                lorleToLang.Geometry_StartPoint + " " + OpData.MD.SecondAxis,
                true,
                true,
                true,
                "_1_side_bottom_Y",
                lorleToLang.Geometry_StartPointHelpText,
                InputDataTextBox.eValueType.DoubleAny);
            panelInputsBottom.Add(spBottomYStartpoint);
            // Fillet entry built with the shorter constructor and DoubleGT0. The bottom, left and
            // top fillet entries of this group all use the key G420_S instead of a side-specific
            // key, just as the working plane and bottom point share their keys across panels.
            var spBottomRadius = new InputValues(
                "R",
                lorleToLang.Fillet,
                "G420_S",
                lorleToLang.Step_WidthHelpText,
                 InputDataTextBox.eValueType.DoubleGT0);
            panelInputsBottom.Add(spBottomRadius);
            var spBottomHeight = new InputValues(
                "L",
                lorleToLang.Geometry_Length,
                true,
                true,
                true,
                "_1_side_bottom_height",
                lorleToLang.Geometry_LengthHelpText,
                InputDataTextBox.eValueType.DoubleGT0);
            panelInputsBottom.Add(spBottomHeight);
            var spBottomWidth = new InputValues(
                "W",
                lorleToLang.Geometry_Width,
                true,
                true,
                true,
                "_1_side_bottom_width",
                lorleToLang.Step_WidthHelpText,
                InputDataTextBox.eValueType.DoubleGT0);
            panelInputsBottom.Add(spBottomWidth);
            panelInputsBottom.Add(spWorkingPlane);
            panelInputsBottom.Add(bottomPoint);

            // Left-side panel keyed P3; the entry order matches the bottom panel, with the fillet
            // after the Y start point.
            var panelInputsLeft = new List<InputValues>();
            var spLeftStartline = new InputValues(
                "P3",
                lorleToLang.Left,
                "_1_side_left_empty",
                lorleToLang.Geometry_StartPointHelpText,
                InputDataTextBox.eValueType.DoubleAny);
            panelInputsLeft.Add(spLeftStartline);
            var spLeftXStartpoint = new InputValues(
                "sX",
                lorleToLang.Geometry_StartPoint + " " + OpData.MD.FirstAxis,
                true,
                true,
                true,
                "_1_side_left_X",
                lorleToLang.Geometry_StartPointHelpText,
                InputDataTextBox.eValueType.DoubleAny);
            panelInputsLeft.Add(spLeftXStartpoint);
            var spLeftYStartpoint = new InputValues(
                "sY",
                lorleToLang.Geometry_StartPoint + " " + OpData.MD.SecondAxis,
                true,
                true,
                true,
                "_1_side_left_Y",
                lorleToLang.Geometry_StartPointHelpText,
                InputDataTextBox.eValueType.DoubleAny);
            panelInputsLeft.Add(spLeftYStartpoint);
            // Same key G420_S as the bottom and top fillet entries of this group.
            var spLeftRadius = new InputValues(
                "R",
                lorleToLang.Fillet,
                "G420_S",
                lorleToLang.Step_WidthHelpText,
                InputDataTextBox.eValueType.DoubleGT0);
            panelInputsLeft.Add(spLeftRadius);
            var spLeftHeight = new InputValues(
                "L",
                lorleToLang.Geometry_Length,
                true,
                true,
                true,
                "_1_side_left_height",
                lorleToLang.Geometry_LengthHelpText,
                InputDataTextBox.eValueType.DoubleGT0);
            panelInputsLeft.Add(spLeftHeight);
            var spLeftWidth = new InputValues(
                "W",
                lorleToLang.Geometry_Width,
                true,
                true,
                true,
                "_1_side_left_width",
                lorleToLang.Step_WidthHelpText,
                InputDataTextBox.eValueType.DoubleGT0);
            panelInputsLeft.Add(spLeftWidth);
            panelInputsLeft.Add(spWorkingPlane);
            panelInputsLeft.Add(bottomPoint);

            // Top-side panel keyed P4, which completes the right, bottom, left, top sequence of
            // the one-side group.
            var panelInputsTop = new List<InputValues>();
            var spTopStartline = new InputValues(
                "P4",
                lorleToLang.Up,
                "_1_side_top_empty",
                lorleToLang.Geometry_StartPointHelpText,
                InputDataTextBox.eValueType.DoubleAny);
            panelInputsTop.Add(spTopStartline);
            var spTopXStartpoint = new InputValues(
                "sX",
                lorleToLang.Geometry_StartPoint + " " + OpData.MD.FirstAxis,
                true,
                true,
                true,
                "_1_side_top_X",
                lorleToLang.Geometry_StartPointHelpText,
                InputDataTextBox.eValueType.DoubleAny);
            panelInputsTop.Add(spTopXStartpoint);
            var spTopYStartpoint = new InputValues(
                "sY",
                lorleToLang.Geometry_StartPoint + " " + OpData.MD.SecondAxis,
                true,
                true,
                true,
                "_1_side_top_Y",
                lorleToLang.Geometry_StartPointHelpText,
                InputDataTextBox.eValueType.DoubleAny);
            panelInputsTop.Add(spTopYStartpoint);
            var spTopRadius = new InputValues(
                "R",
                lorleToLang.Fillet,
                "G420_S",
                lorleToLang.Step_WidthHelpText,
                InputDataTextBox.eValueType.DoubleGT0);
            panelInputsTop.Add(spTopRadius);
            var spTopHeight = new InputValues(
                "L",
                lorleToLang.Geometry_Length,
                true,
                true,
                true,
                "_1_side_top_height",
                lorleToLang.Geometry_LengthHelpText,
                InputDataTextBox.eValueType.DoubleGT0);
            panelInputsTop.Add(spTopHeight);
            var spTopWidth = new InputValues(
                "W",
                lorleToLang.Geometry_Width,
                true,
                true,
                true,
                "_1_side_top_width",
                lorleToLang.Step_WidthHelpText,
                InputDataTextBox.eValueType.DoubleGT0);
            panelInputsTop.Add(spTopWidth);
            panelInputsTop.Add(spWorkingPlane);
            panelInputsTop.Add(bottomPoint);

            // The order of these calls fixes the panel index within the group: 0 right, 1 bottom,
            // 2 left, 3 top.
            fullList.Add(panelInputsRight);
            fullList.Add(panelInputsBottom);
            fullList.Add(panelInputsLeft);
            fullList.Add(panelInputsTop);
            return fullList;
        }
        /// <summary>
        /// Builds the four two-side panels keyed C1 to C4 for the corners top right, bottom right,
        /// bottom left and top left, in that order. Each panel has its own fillet key of the form
        /// _2_side_&lt;corner&gt;_radius, placed right after the heading entry. Then come the start
        /// point, length, width, working plane and bottom point.
        /// </summary>
        private List<List<InputValues>> GetTwoSideGeometryInputList()
        {
            // Outer list for the two-side group; like the one-side group it receives its four
            // panels only after all of them are built.
            var fullList = new List<List<InputValues>>();
            // A working plane and bottom point pair separate from the one-side group's, built
            // again with the keys G420_B and G420_Z.
            var spWorkingPlane = new InputValues(
                GeometryPanelInput.EWorkingPlaneAddress.workPlane.ToString(),
                lorleToLang.WorkingPlane,
                "G420_B",
                lorleToLang.WorkingPlaneHelpText,
                InputDataTextBox.eValueType.DoubleAny);
            var bottomPoint = new InputValues(
                GeometryPanelInput.EWorkingPlaneAddress.bottomPoint.ToString(),
                lorleToLang.BottomPoint,
                "G420_Z",
                lorleToLang.BottomPointHelpText,
                InputDataTextBox.eValueType.DoubleAny);

            // Top-right corner panel. Its order is heading C1, fillet R, sX, sY, L, W, working
            // plane, bottom point, which differs from the one-side panels, where R follows sY.
            var panelInputsTopRight = new List<InputValues>();
            var spTopRightStartline = new InputValues(
                "C1",
                lorleToLang.Top_Right,
                "_2_side_top_right_empty",
                lorleToLang.Geometry_StartPointHelpText,
                InputDataTextBox.eValueType.DoubleAny);
            panelInputsTopRight.Add(spTopRightStartline);
            // Unlike the one-side fillets, this fillet uses a corner-specific key and
            // lorleToLang.Geometry_RadiusHelpText.
            var spTopRightRadius = new InputValues(
                "R",
                lorleToLang.Fillet,
                "_2_side_top_right_radius",
                lorleToLang.Geometry_RadiusHelpText,
                InputDataTextBox.eValueType.DoubleGT0);
            panelInputsTopRight.Add(spTopRightRadius);
            var spTopRightXStartpoint = new InputValues(
                "sX",
                lorleToLang.Geometry_StartPoint + " " + OpData.MD.FirstAxis,
                true,
                true,
                true,
                "_2_side_top_right_X",
                lorleToLang.Geometry_StartPointHelpText,
                InputDataTextBox.eValueType.DoubleAny);
            panelInputsTopRight.Add(spTopRightXStartpoint);
            var spTopRightYStartpoint = new InputValues(
                "sY",
                lorleToLang.Geometry_StartPoint + " " + OpData.MD.SecondAxis,
                true,
                true,
                true,
                "_2_side_top_right_Y",
                lorleToLang.Geometry_StartPointHelpText,
                InputDataTextBox.eValueType.DoubleAny);
            panelInputsTopRight.Add(spTopRightYStartpoint);
            var spTopRightHeight = new InputValues(
                "L",
                lorleToLang.Geometry_Length,
                true,
                true,
                true,
                "_2_side_top_right_height",
                lorleToLang.Geometry_LengthHelpText,
                InputDataTextBox.eValueType.DoubleGT0);
            panelInputsTopRight.Add(spTopRightHeight);
            var spTopRightWidth = new InputValues(
                "W",
                lorleToLang.Geometry_Width,
                true,
                true,
                true,
                "_2_side_top_right_width",
                lorleToLang.Step_WidthHelpText,
                InputDataTextBox.eValueType.DoubleGT0);
            panelInputsTopRight.Add(spTopRightWidth);
            panelInputsTopRight.Add(spWorkingPlane);
            panelInputsTopRight.Add(bottomPoint);

            // Bottom-right corner panel keyed C2, with the same entry order as the top-right
            // panel.
            var panelInputsBottomRight = new List<InputValues>();
            var spBottomRightStartline = new InputValues(
                "C2",
                lorleToLang.Bottom_Right,
                "_2_side_bottom_right_empty",
                lorleToLang.Geometry_StartPointHelpText,
                InputDataTextBox.eValueType.DoubleAny);
            panelInputsBottomRight.Add(spBottomRightStartline);
            var spBottomRightRadius = new InputValues(
                "R",
                lorleToLang.Fillet,
                "_2_side_bottom_right_radius",
                lorleToLang.Geometry_RadiusHelpText,
                InputDataTextBox.eValueType.DoubleGT0);
            panelInputsBottomRight.Add(spBottomRightRadius);
            var spBottomRightXStartpoint = new InputValues(
                "sX",
                lorleToLang.Geometry_StartPoint + " " + OpData.MD.FirstAxis,
                true,
                true,
                true,
                "_2_side_bottom_right_X",
                lorleToLang.Geometry_StartPointHelpText,
                InputDataTextBox.eValueType.DoubleAny);
            panelInputsBottomRight.Add(spBottomRightXStartpoint);
            var spBottomRightYStartpoint = new InputValues(
                "sY",
                lorleToLang.Geometry_StartPoint + " " + OpData.MD.SecondAxis,
                true,
                true,
                true,
                "_2_side_bottom_right_Y",
                lorleToLang.Geometry_StartPointHelpText,
                InputDataTextBox.eValueType.DoubleAny);
            panelInputsBottomRight.Add(spBottomRightYStartpoint);
            var spBottomRightHeight = new InputValues(
                "L",
                lorleToLang.Geometry_Length,
                true,
                true,
                true,
                "_2_side_bottom_right_height",
                lorleToLang.Geometry_LengthHelpText,
                InputDataTextBox.eValueType.DoubleGT0);
            panelInputsBottomRight.Add(spBottomRightHeight);
            var spBottomRightWidth = new InputValues(
                "W",
                lorleToLang.Geometry_Width,
                true,
                true,
                true,
                "_2_side_bottom_right_width",
                lorleToLang.Step_WidthHelpText,
                InputDataTextBox.eValueType.DoubleGT0);
            panelInputsBottomRight.Add(spBottomRightWidth);
            panelInputsBottomRight.Add(spWorkingPlane);
            panelInputsBottomRight.Add(bottomPoint);

            // Bottom-left corner panel keyed C3, with the fillet again second in the list.
            var panelInputsBottomLeft = new List<InputValues>();
            var spBottomLeftStartline = new InputValues(
                "C3",
                lorleToLang.Bottom_Left,
                "_2_side_bottom_left_empty",
                lorleToLang.Geometry_StartPointHelpText,
                InputDataTextBox.eValueType.DoubleAny);
            panelInputsBottomLeft.Add(spBottomLeftStartline);
            var spBottomLeftRadius = new InputValues(
                "R",
                lorleToLang.Fillet,
                "_2_side_bottom_left_radius",
                lorleToLang.Geometry_RadiusHelpText,
                InputDataTextBox.eValueType.DoubleGT0);
            panelInputsBottomLeft.Add(spBottomLeftRadius);
            var spBottomLeftXStartpoint = new InputValues(
                "sX",
                lorleToLang.Geometry_StartPoint + " " + OpData.MD.FirstAxis,
                true,
                true,
                true,
                "_2_side_bottom_left_X",
                lorleToLang.Geometry_StartPointHelpText,
                InputDataTextBox.eValueType.DoubleAny);
            panelInputsBottomLeft.Add(spBottomLeftXStartpoint);
            var spBottomLeftYStartpoint = new InputValues(
                "sY",
                lorleToLang.Geometry_StartPoint + " " + OpData.MD.SecondAxis,
                true,
                true,
                true,
                "_2_side_bottom_left_Y",
                lorleToLang.Geometry_StartPointHelpText,
                InputDataTextBox.eValueType.DoubleAny);
            panelInputsBottomLeft.Add(spBottomLeftYStartpoint);
            var spBottomLeftHeight = new InputValues(
                "L",
                lorleToLang.Geometry_Length,
                true,
                true,
                true,
                "_2_side_bottom_left_height",
                lorleToLang.Geometry_LengthHelpText,
                InputDataTextBox.eValueType.DoubleGT0);
            panelInputsBottomLeft.Add(spBottomLeftHeight);
            var spBottomLeftWidth = new InputValues(
                "W",
                lorleToLang.Geometry_Width,
                true,
                true,
                true,
                "_2_side_bottom_left_width",
                lorleToLang.Step_WidthHelpText,
                InputDataTextBox.eValueType.DoubleGT0);
            panelInputsBottomLeft.Add(spBottomLeftWidth);
            panelInputsBottomLeft.Add(spWorkingPlane);
            panelInputsBottomLeft.Add(bottomPoint);

            // Top-left corner panel keyed C4, the last corner of this group.
            var panelInputsTopLeft = new List<InputValues>();
            var spTopLeftStartline = new InputValues(
                "C4",
                lorleToLang.Top_Left,
                "_2_side_top_left_empty",
                lorleToLang.Geometry_StartPointHelpText,
                InputDataTextBox.eValueType.DoubleAny);
            panelInputsTopLeft.Add(spTopLeftStartline);
            var spTopLeftRadius = new InputValues(
                "R",
                lorleToLang.Fillet,
                "_2_side_top_left_radius",
                lorleToLang.Geometry_RadiusHelpText,
                InputDataTextBox.eValueType.DoubleGT0);
            panelInputsTopLeft.Add(spTopLeftRadius);
            var spTopLeftXStartpoint = new InputValues(
                "sX",
                lorleToLang.Geometry_StartPoint + " " + OpData.MD.FirstAxis,
                true,
                true,
                true,
                "_2_side_top_left_X",
                lorleToLang.Geometry_StartPointHelpText,
                InputDataTextBox.eValueType.DoubleAny);
            panelInputsTopLeft.Add(spTopLeftXStartpoint);
            var spTopLeftYStartpoint = new InputValues(
                "sY",
                lorleToLang.Geometry_StartPoint + " " + OpData.MD.SecondAxis,
                true,
                true,
                true,
                "_2_side_top_left_Y",
                lorleToLang.Geometry_StartPointHelpText,
                InputDataTextBox.eValueType.DoubleAny);
            panelInputsTopLeft.Add(spTopLeftYStartpoint);
            var spTopLeftHeight = new InputValues(
                "L",
                lorleToLang.Geometry_Length,
                true,
                true,
                true,
                "_2_side_top_left_height",
                lorleToLang.Geometry_LengthHelpText,
                InputDataTextBox.eValueType.DoubleGT0);
            panelInputsTopLeft.Add(spTopLeftHeight);
            var spTopLeftWidth = new InputValues(
                "W",
                lorleToLang.Geometry_Width,
                true,
                true,
                true,
                "_2_side_top_left_width",
                lorleToLang.Step_WidthHelpText,
                InputDataTextBox.eValueType.DoubleGT0);
            panelInputsTopLeft.Add(spTopLeftWidth);
            panelInputsTopLeft.Add(spWorkingPlane);
            panelInputsTopLeft.Add(bottomPoint);

            // The order of these calls gives index 0 top right, 1 bottom right, 2 bottom left and
            // 3 top left within the two-side group.
            fullList.Add(panelInputsTopRight);
            fullList.Add(panelInputsBottomRight);
            fullList.Add(panelInputsBottomLeft);
            fullList.Add(panelInputsTopLeft);
            return fullList;
        }
        /// <summary>
        /// Builds the four three-side panels keyed T1 to T4 in the order right, bottom, left, top,
        /// the same side order as the one-side group. As in the two-side group, each fillet entry
        /// has its own key of the form _3_side_&lt;side&gt;_radius and sits right after the
        /// heading.
        /// </summary>
        private List<List<InputValues>> GetThreeSideGeometryInputList()
        {
            var fullList = new List<List<InputValues>>();
            // A third working plane and bottom point pair, independent of the other groups' pairs
            // but built with the same keys G420_B and G420_Z.
            var spWorkingPlane = new InputValues(
                GeometryPanelInput.EWorkingPlaneAddress.workPlane.ToString(),
                lorleToLang.WorkingPlane,
                "G420_B",
                lorleToLang.WorkingPlaneHelpText,
                InputDataTextBox.eValueType.DoubleAny);
            var bottomPoint = new InputValues(
                GeometryPanelInput.EWorkingPlaneAddress.bottomPoint.ToString(),
                lorleToLang.BottomPoint,
                "G420_Z",
                lorleToLang.BottomPointHelpText,
                InputDataTextBox.eValueType.DoubleAny);

            // Right panel of the three-side group: heading T1, fillet, sX, sY, L, W, working
            // plane, bottom point.
            var panelInputsRight = new List<InputValues>();
            var spRightStartpoint = new InputValues(
                "T1",
                lorleToLang.Right,
                "_3_side_right_empty",
                lorleToLang.Geometry_StartPointHelpText,
                InputDataTextBox.eValueType.DoubleAny);
            panelInputsRight.Add(spRightStartpoint);
            // Fillet entry typed DoubleGT0 with the key _3_side_right_radius, so each side of this
            // group stores its fillet under a separate key.
            var spRightRadius = new InputValues(
                "R",
                lorleToLang.Fillet,
                "_3_side_right_radius",
                lorleToLang.Step_WidthHelpText,
                InputDataTextBox.eValueType.DoubleGT0);
            panelInputsRight.Add(spRightRadius);
            var spRightXStartpoint = new InputValues(
                "sX",
                lorleToLang.Geometry_StartPoint + " " + OpData.MD.FirstAxis,
                true,
                true,
                true,
                "_3_side_right_X",
                lorleToLang.Geometry_StartPointHelpText,
                InputDataTextBox.eValueType.DoubleAny);
            panelInputsRight.Add(spRightXStartpoint);
            var spRightYStartpoint = new InputValues(
                "sY",
                lorleToLang.Geometry_StartPoint + " " + OpData.MD.SecondAxis,
                true,
                true,
                true,
                "_3_side_right_Y",
                lorleToLang.Geometry_StartPointHelpText,
                InputDataTextBox.eValueType.DoubleAny);
            panelInputsRight.Add(spRightYStartpoint);
            // Length and width entries use DoubleGT0, and their keys carry the _3_side_<side>_
            // prefix like the other entries of this group.
            var spRightLength = new InputValues(
                "L",
                lorleToLang.Geometry_Length,
                true,
                true,
                true,
                "_3_side_right_width",
                lorleToLang.Geometry_LengthHelpText,
                InputDataTextBox.eValueType.DoubleGT0);
            panelInputsRight.Add(spRightLength);
            var spRightWidth = new InputValues(
                "W",
                lorleToLang.Geometry_Width,
                true,
                true,
                true,
                "_3_side_right_height",
                lorleToLang.Step_WidthHelpText,
                InputDataTextBox.eValueType.DoubleGT0);
            panelInputsRight.Add(spRightWidth);
            panelInputsRight.Add(spWorkingPlane);
            panelInputsRight.Add(bottomPoint);

            // Bottom panel keyed T2, with the same entry order as the right panel of this group.
            var panelInputsBottom = new List<InputValues>();
            var spBottomStartline = new InputValues(
                "T2",
                lorleToLang.Down,
                "_3_side_bottom_empty",
                lorleToLang.Geometry_StartPointHelpText,
                InputDataTextBox.eValueType.DoubleAny);
            panelInputsBottom.Add(spBottomStartline);
            var spBottomRadius = new InputValues(
                "R",
                lorleToLang.Fillet,
                "_3_side_bottom_radius",
                lorleToLang.Step_WidthHelpText,
                InputDataTextBox.eValueType.DoubleGT0);
            panelInputsBottom.Add(spBottomRadius);
            var spBottomXStartpoint = new InputValues(
                "sX",
                lorleToLang.Geometry_StartPoint + " " + OpData.MD.FirstAxis,
                true,
                true,
                true,
                "_3_side_bottom_X",
                lorleToLang.Geometry_StartPointHelpText,
                InputDataTextBox.eValueType.DoubleAny);
            panelInputsBottom.Add(spBottomXStartpoint);
            var spBottomYStartpoint = new InputValues(
                "sY",
                lorleToLang.Geometry_StartPoint + " " + OpData.MD.SecondAxis,
                true,
                true,
                true,
                "_3_side_bottom_Y",
                lorleToLang.Geometry_StartPointHelpText,
                InputDataTextBox.eValueType.DoubleAny);
            panelInputsBottom.Add(spBottomYStartpoint);
            var spBottomLength = new InputValues(
                "L",
                lorleToLang.Geometry_Length,
                true,
                true,
                true,
                "_3_side_bottom_width",
                lorleToLang.Geometry_LengthHelpText,
                InputDataTextBox.eValueType.DoubleGT0);
            panelInputsBottom.Add(spBottomLength);
            var spBottomWidth = new InputValues(
                "W",
                lorleToLang.Geometry_Width,
                true,
                true,
                true,
                "_3_side_bottom_height",
                lorleToLang.Step_WidthHelpText,
                InputDataTextBox.eValueType.DoubleGT0);
            panelInputsBottom.Add(spBottomWidth);
            panelInputsBottom.Add(spWorkingPlane);
            panelInputsBottom.Add(bottomPoint);

            // Left panel keyed T3, with the same entry order as the right panel of this group.
            var panelInputsLeft = new List<InputValues>();
            var spLeftStartpoint = new InputValues(
                "T3",
                lorleToLang.Left,
                "_3_side_left_empty",
                lorleToLang.Geometry_StartPointHelpText,
                InputDataTextBox.eValueType.DoubleAny);
            panelInputsLeft.Add(spLeftStartpoint);
            var spLeftRadius = new InputValues(
                "R",
                lorleToLang.Fillet,
                "_3_side_left_radius",
                lorleToLang.Step_WidthHelpText,
                InputDataTextBox.eValueType.DoubleGT0);
            panelInputsLeft.Add(spLeftRadius);
            var spLeftXStartpoint = new InputValues(
                "sX",
                lorleToLang.Geometry_StartPoint + " " + OpData.MD.FirstAxis,
                true,
                true,
                true,
                "_3_side_left_X",
                lorleToLang.Geometry_StartPointHelpText,
                InputDataTextBox.eValueType.DoubleAny);
            panelInputsLeft.Add(spLeftXStartpoint);
            var spLeftYStartpoint = new InputValues(
                "sY",
                lorleToLang.Geometry_StartPoint + " " + OpData.MD.SecondAxis,
                true,
                true,
                true,
                "_3_side_left_Y",
                lorleToLang.Geometry_StartPointHelpText,
                InputDataTextBox.eValueType.DoubleAny);
            panelInputsLeft.Add(spLeftYStartpoint);
            var spLeftLength = new InputValues(
                "L",
                lorleToLang.Geometry_Length,
                true,
                true,
                true,
                "_3_side_left_width",
                lorleToLang.Geometry_LengthHelpText,
                InputDataTextBox.eValueType.DoubleGT0);
            panelInputsLeft.Add(spLeftLength);
            var spLeftWidth = new InputValues(
                "W",
                lorleToLang.Geometry_Width,
                true,
                true,
                true,
                "_3_side_left_height",
                lorleToLang.Step_WidthHelpText,
                InputDataTextBox.eValueType.DoubleGT0);
            panelInputsLeft.Add(spLeftWidth);
            panelInputsLeft.Add(spWorkingPlane);
            panelInputsLeft.Add(bottomPoint);

            // Top panel keyed T4, the last of the three-side group.
            var panelInputsTop = new List<InputValues>();
            var spTopStartpoint = new InputValues(
                "T4",
                lorleToLang.Up,
                "_3_side_top_empty",
                lorleToLang.Geometry_StartPointHelpText,
                InputDataTextBox.eValueType.DoubleAny);
            panelInputsTop.Add(spTopStartpoint);
            var spTopRadius = new InputValues(
                "R",
                lorleToLang.Fillet,
                "_3_side_top_radius",
                lorleToLang.Step_WidthHelpText,
                InputDataTextBox.eValueType.DoubleGT0);
            panelInputsTop.Add(spTopRadius);
            var spTopXStartpoint = new InputValues(
                "sX",
                lorleToLang.Geometry_StartPoint + " " + OpData.MD.FirstAxis,
                true,
                true,
                true,
                "_3_side_top_X",
                lorleToLang.Geometry_StartPointHelpText,
                InputDataTextBox.eValueType.DoubleAny);
            panelInputsTop.Add(spTopXStartpoint);
            var spTopYStartpoint = new InputValues(
                "sY",
                lorleToLang.Geometry_StartPoint + " " + OpData.MD.SecondAxis,
                true,
                true,
                true,
                "_3_side_top_Y",
                lorleToLang.Geometry_StartPointHelpText,
                InputDataTextBox.eValueType.DoubleAny);
            panelInputsTop.Add(spTopYStartpoint);
            var spTopLength = new InputValues(
                "L",
                lorleToLang.Geometry_Length,
                true,
                true,
                true,
                "_3_side_top_width",
                lorleToLang.Geometry_LengthHelpText,
                InputDataTextBox.eValueType.DoubleGT0);
            panelInputsTop.Add(spTopLength);
            var spTopWidth = new InputValues(
                "W",
                lorleToLang.Geometry_Width,
                true,
                true,
                true,
                "_3_side_top_height",
                lorleToLang.Step_WidthHelpText,
                InputDataTextBox.eValueType.DoubleGT0);
            panelInputsTop.Add(spTopWidth);
            panelInputsTop.Add(spWorkingPlane);
            panelInputsTop.Add(bottomPoint);

            // Indexes 0 to 3 in this group are right, bottom, left, top, matching the one-side
            // group.
            fullList.Add(panelInputsRight);
            fullList.Add(panelInputsBottom);
            fullList.Add(panelInputsLeft);
            fullList.Add(panelInputsTop);
            return fullList;
        }

        /// <summary>
        /// operation constructor
        /// </summary>
        /// <param name="iOpData">operation data</param>
        public CornerMillingOperation(OperationsCtor iOpData)
            : base(iOpData)
        {
            // The icon name is set after the base constructor has run, so it replaces any icon
            // value set before this line.
            MyIcon = "CornerIconReversed";
        }

        /// <summary>
        /// sets panels for the specific operation
        /// inherited
        /// </summary>
        /// <param name="iOpData">operation data</param>
        public override void SetPanels(OperationsCtor iOpData)
        {
            // The geometry panel receives the whole nested input list from
            // GetFullGeometryInputList together with eOperationType.SimpleGeomMilling, and it is
            // added before every machining panel. GenerateNCCode starts its loop one past the
            // index returned by GetGeometryPanelId, so any panel placed at or before that index
            // produces no code.
            var SpGeometry = new SubOpData.OpenGeomMillingPanelInputListItem.OpenGeomMillingGeometry(new SubPanelCtor("", lorleToLang.GeometryHelpText, lorleToLang.Geometry, false, true, iOpData), GetFullGeometryInputList(), true, GeometryPanelInput.eOperationType.SimpleGeomMilling);
            SpGeometry.MyIcon = "geometry";
            AddInputPanel(SpGeometry);

            // Rough panel created with the first argument G435; it is the only machining panel
            // whose two SubPanelCtor flags are both true, while the bottom finish, side finish and
            // chamfer panels pass true, false.
            var spRough = new SubOpData.OpenGeomMillingPanelInputListItem.CornerMillingPanelInput(new SubPanelCtor("G435", lorleToLang.Rough_HelpText, lorleToLang.Rough_Name, true, true, iOpData));
            spRough.MyIcon = "RoughingG435";
            AddInputPanel(spRough);

            // Bottom finish panel with the first argument G436; being added second among the
            // machining panels, its code follows the rough code in the output.
            var spBottomFinish = new SubOpData.OpenGeomMillingPanelInputListItem.CornerMillingBottomPanelInput(new SubPanelCtor("G436", lorleToLang.BottomFinishHelpText, lorleToLang.BottomFinishName, true, false, iOpData));
            spBottomFinish.MyIcon = "BottomFinishG436";
            AddInputPanel(spBottomFinish);

            // Side finish panel with the first argument G437; its name comes from
            // lorleToLang.Finishing instead of a dedicated side finish name.
            var spSideFinish = new SubOpData.OpenGeomMillingPanelInputListItem.CornerMillingSidePanelInput(new SubPanelCtor("G437", lorleToLang.SideFinishHelpText, lorleToLang.Finishing, true, false, iOpData));
            spSideFinish.MyIcon = "SideFinishG437";
            AddInputPanel(spSideFinish);

            // Chamfer panel with the first argument G438, added last, so its code comes last in
            // the string returned by GenerateNCCode.
            var spChamfer = new SubOpData.OpenGeomMillingPanelInputListItem.CornerMillingChamferPanelInput(new SubPanelCtor("G438", lorleToLang.ChamferHelpText, lorleToLang.ChamferName, true, false, iOpData));
            spChamfer.MyIcon = "ChampferG438";
            AddInputPanel(spChamfer);

        }

        #region Cutting Directions
        /// <summary>
        /// Turns off Default in every case. Only when MachinePostProc.myParams.mySELRADORTester is
        /// true does it also turn on AxialY, Axial12_1, RadialY and RadialG7_1. Entries not named
        /// here keep whatever value the list already held. Assigning through the SortedList indexer
        /// adds a missing key or replaces an existing value, so no entry has to exist beforehand.
        /// </summary>
        protected override void SetEnabledDirections(ref SortedList<ECuttingDirection, bool> directionList)
        {
            directionList[ECuttingDirection.Default] = false;
            if (MachinePostProc.myParams.mySELRADORTester)
            {
                // When the flag is false, Default is the only entry this method changes.
                directionList[ECuttingDirection.AxialY] = true;
                directionList[ECuttingDirection.Axial12_1] = true;
                directionList[ECuttingDirection.RadialY] = true;
                directionList[ECuttingDirection.RadialG7_1] = true;
            }
        }
        #endregion

        #region GenerateNCCode

        /// <summary>
        /// postprocessing entry to generate the full NC code of the operation from the list of input data elements
        /// inherited
        /// </summary>
        /// <param name="genData">the data needed to create the NC code</param>
        public override String GenerateNCCode(GenerateNCData genData)
        {
            // The opening string is the work piece Z height from genData; it becomes the header
            // placed in front of the code of the first panel after the geometry panel.
            String sCode = "";
            sCode += genData.WorkPieceZHeight;
            // -1 means there is no geometry panel; geometryInput and geometryPanel then stay null
            // and are passed on as null.
            var geometryPanelNr = GetGeometryPanelId();
            var bceTaxis = false;

            //get Geometry from GeometryPanel (eg geometryInput)
            List<List<CNCWord>> geometryInput = null;
            GeometryPanelInput geometryPanel = null;
            if (geometryPanelNr > -1)
            {
                // isValid starts true and is passed by reference. A false result only lowers
                // OpValidated; this method never sets it back to true.
                geometryPanel = InputPanelList[geometryPanelNr] as GeometryPanelInput;
                var isValid = true;
                geometryInput = geometryPanel.GetGeometryInputValues(ref isValid);
                if (!isValid)
                    OpValidated = false;
            }

            // With no geometry panel, firstPanel stays -1 and the loop starts at index 0;
            // otherwise the loop starts right after the geometry panel. For example, a geometry
            // panel at index 0 followed by four machining panels gives i = 1 to 4.
            var firstPanel = -1;
            if (geometryPanelNr > -1)
            {
                firstPanel = geometryPanelNr;
            }

            // The rotation type is derived from the geometry panel, which is null when none
            // exists, and the same value is passed to every GenerateOperationLines call.
            var WtoRot = GetRotationType(geometryPanel);

            // The incoming value is captured once, so each GetNextTool call receives the original
            // value and not the one written by an earlier iteration, even though
            // genData.nextOpFirstTool is overwritten for each enabled panel.
            var nextOpFirstTool = genData.nextOpFirstTool;
            //loop to generate NC code from all input panels except the geometry panels
            for (var i = firstPanel + 1; i < InputPanelList.Count; i++)
            {
                var lNCCode = "";
                // Only the first loop index gets the header. If that panel is disabled, sCode
                // still holds the header and later panels are appended to it, so the returned
                // string begins with the header either way; in that case, though, no entry in
                // genData.spNCCode contains it.
                if (i == firstPanel + 1)
                {
                   lNCCode += sCode;
                }
                // A panel that is disabled or has no controls added contributes nothing: no tool
                // update, no code and no spNCCode entry.
                if (InputPanelList[i].InputEnable && InputPanelList[i].ControlsAdded)
                {

                    // Written for each enabled panel before its code is generated, so that panel's
                    // code generation sees the value computed for its index.
                    genData.nextOpFirstTool = GetNextTool(i, nextOpFirstTool);

                    //add Code
                    var lineToAdd = GenerateOperationLines(genData, i, null, null, geometryInput, geometryPanel, genData.WorkWithW, WtoRot);
                    //get M line
                    var sSpecialLine = GetToolRotationIsM3(i);
                    //empty line
                    var spDrillToRapidLine = "";

                    //add tool and coolant line
                    lNCCode += InputPanelList[i].GetToolNCCode(genData);              
                    // Order of each panel's code: tool and coolant code from GetToolNCCode, then
                    // the operation lines with their coolant end code, then the rapid line, then
                    // the rapid position.
                    lNCCode += lineToAdd;

                    if (!bceTaxis)
                    {
                        lNCCode += InputPanelList[i].GetRapidLine(spDrillToRapidLine);
                    }

                    // The rapid position from genData.rapidPos always comes last in an enabled
                    // panel's code.
                    lNCCode += InputPanelList[i].GetRapidPos(genData.rapidPos);
                    // For the first loop index, lNCCode already begins with the header, so it
                    // replaces sCode instead of being appended, which keeps the header from
                    // appearing twice. For example, with header H, rough code A and chamfer code
                    // D, both enabled, sCode becomes H+A and then H+A+D.
                    sCode = i == firstPanel + 1 ? lNCCode : sCode + lNCCode;
                    // Each enabled panel's code is also stored separately in genData.spNCCode,
                    // wrapped by GetSubPanelNCCode, in panel order.
                    genData.spNCCode.Add(InputPanelList[i].GetSubPanelNCCode(lNCCode));
                }
            }

            // The returned string joins the code of all enabled panels with the header at the
            // front; if no panel is enabled, or the loop never runs, it is only the header.
            return sCode;
        }

        /// <summary>
        /// creates the NC code of the operation
        /// inherited
        /// </summary>
        /// <param name="genData"></param>
        /// <param name="panelId">one panel in the list of panels which represents the operation (containing several subPanels)</param>
        /// <param name="patternPanel"></param>
        /// <param name="patternPositions"></param>
        /// <param name="geometryLine"></param>
        /// <param name="geometryPanel"></param>
        /// <param name="workWithW">true: uses catcher</param>
        /// <param name="WtoRot">true: uses C axis</param>
        protected override string GenerateOperationLines(GenerateNCData genData, int panelId,
            PatternPanelInput patternPanel, List<SubOpData.Patterns.PatternPositions> patternPositions, 
            List<List<CNCWord>> geometryLine, GeometryPanelInput geometryPanel, bool workWithW, bool WtoRot)
        {
            String sCode = "";

            // Only panels derived from OpenGeomMillingPanelInputBase produce corner code; for any
            // other panel only the coolant end code is returned.
            if (InputPanelList[panelId] is SubOpData.OpenGeomMillingPanelInputListItem.OpenGeomMillingPanelInputBase)
            {
                var spOpenGeom = InputPanelList[panelId] as SubOpData.OpenGeomMillingPanelInputListItem.OpenGeomMillingPanelInputBase;
                // geometryLine is passed on unchanged, so it is null when the operation has no
                // geometry panel.
                sCode += spOpenGeom.GetCornerOperationNCCode(geometryLine);
            }

            GetPanelCoolantEndLineWithLineFeed(InputPanelList[panelId]);

            //add end code
            sCode += GetPanelCoolantEndLineWithLineFeed(InputPanelList[panelId]);

            // Returns only the operation part; GenerateNCCode places the tool code in front of it
            // and the rapid line and rapid position after it.
            return sCode;
        }
        #endregion
    }
}
