/*
 * Defines a broaching operation whose input is a geometry panel followed by a broaching panel.
 * GeometryInputList supplies the geometry panel with three groups of fields, one per working
 * plane, and SetPanels registers that panel before the broaching panel. When NC code is generated
 * for a panel, GenerateOperationLines hands a copy of the first geometry line to the broaching
 * panel, which turns it into code, and then appends that panel's coolant end line.
 */
using System.Collections.Generic;
using SELRADOR.SubOpData.Patterns;
using System.Linq;
using SELRADOR.MachinePostProc;
using SELRADOR.SubOpData;
using SELRADOR.InputData;

namespace SELRADOR.Operations
{
    /// <summary>
    /// SetPanels adds the geometry panel before the broaching panel, so GenerateOperationLines
    /// writes broaching code only when panelId points at the later of the two.
    /// </summary>
    internal class BroachingOperation : OperationBase
    {
        public override string InternalID { get { return "BROACHINGOPERATION"; } }
        /// <summary>
        /// User-facing name read from the localized string table, so it follows the current
        /// language, unlike the fixed InternalID above.
        /// </summary>
        public override string DefaultUserName { get { return lorleToLang.Broaching; } }

        #region InputList


        /// <summary>
        /// Keys for the geometry inputs: G17, G18 and G19 name the three plane groups, FeedAxis
        /// names the feed-axis choice, and FirstAxis and SecondAxis are the values that choice can
        /// store. Their ToString names become the stored keys, so renaming a member changes the
        /// key.
        /// </summary>
        public enum EAddresses
        {
            WorkPlane,
            G17,
            G18,
            G19,
            FirstAxis,
            SecondAxis,
            FeedAxis,
            X
        }

        /// <summary>
        /// Returns the plane groups in the order XY (G17), ZX (G18), YZ (G19). Each group starts
        /// with its plane selector, then has start and end fields for the two in-plane axes and for
        /// the axis left out of the plane, and ends with the feed-axis combo. Axis labels join the
        /// machine's axis names from OpData.MD with the start or end text, so they show the
        /// machine's own axis names rather than fixed letters.
        /// </summary>
        protected override List<List<InputValues>> GeometryInputList()
        {
            new InputValues(GeometryPanelInput.EWorkingPlaneAddress.workPlane.ToString(), lorleToLang.WorkingPlane, "G1450_R", lorleToLang.WorkingPlaneHelpText, InputDataTextBox.eValueType.DoubleAny);
            new InputValues(GeometryPanelInput.EWorkingPlaneAddress.bottomPoint.ToString(), lorleToLang.BottomPoint, "G1450_Z", lorleToLang.BottomPointHelpText, InputDataTextBox.eValueType.DoubleAny);
            List<InputValues> oItem0 = new List<InputValues>();
            // The first item of each group is the plane selector, keyed by the G-code name of its
            // plane.
            InputValues oInput0 = new InputValues(EAddresses.G17.ToString(), "XY", "square_Geo", lorleToLang.Geometry_SquareHelpText, InputDataTextBox.eValueType.All);
            oItem0.Add(oInput0);
            // X and Y hold the start point in the plane and U and V the end point; T and BP
            // further down hold start and end on the working axis, the one outside the XY plane.
            InputValues oInput1 = new InputValues("X", OpData.MD.FirstAxis + " " + lorleToLang.Geometry_StartPoint, "G410_XY_X", lorleToLang.Geometry_WidthHelpText, InputDataTextBox.eValueType.DoubleAny);
            oItem0.Add(oInput1);
            InputValues oInput2 = new InputValues("Y", OpData.MD.SecondAxis + " " + lorleToLang.Geometry_StartPoint, "G410_XY_Y", lorleToLang.Geometry_WidthHelpText, InputDataTextBox.eValueType.DoubleAny);
            oItem0.Add(oInput2);
            InputValues oInputU0 = new InputValues("U", OpData.MD.FirstAxis + " " + lorleToLang.Geometry_EndPoint, "G410_V", lorleToLang.Geometry_CenterHelpText, InputDataTextBox.eValueType.DoubleAny);
            oItem0.Add(oInputU0);
            InputValues oInputV0 = new InputValues("V", OpData.MD.SecondAxis + " " + lorleToLang.Geometry_EndPoint, "G410_U", lorleToLang.Geometry_CenterHelpText, InputDataTextBox.eValueType.DoubleAny);
            oItem0.Add(oInputV0);
            InputValues oInputT0 = new InputValues("T", OpData.MD.WorkingAxis + " " + lorleToLang.Geometry_StartPoint, "G410_U", lorleToLang.Geometry_CenterHelpText, InputDataTextBox.eValueType.DoubleAny);
            oItem0.Add(oInputT0);
            InputValues oInputB0 = new InputValues("BP", OpData.MD.WorkingAxis + " " + lorleToLang.Geometry_EndPoint, "G410_U", lorleToLang.Geometry_CenterHelpText, InputDataTextBox.eValueType.DoubleAny);
            oItem0.Add(oInputB0);
            // Stores the string FirstAxis or SecondAxis under the FeedAxis key, shown to the user
            // as First or Second; each group carries its own copy of this combo.
            InputValues oInputFeedAxis0 = new InputValues(EAddresses.FeedAxis.ToString(), lorleToLang.FeedAxis, new SELRADOR.InputData.ComboListItemBase[]
                                {
                                    new SELRADOR.InputData.ComboListItemBase(lorleToLang.First, EAddresses.FirstAxis.ToString()),
                                    new SELRADOR.InputData.ComboListItemBase(lorleToLang.Second, EAddresses.SecondAxis.ToString()),
                                }, false);
            oItem0.Add(oInputFeedAxis0);

            // ZX group: Z and X are the start values, W and U their end values, and T and B hold
            // start and end on the second axis, the one outside the ZX plane.
            List<InputValues> oItem1 = new List<InputValues>();
            InputValues oInput3 = new InputValues(EAddresses.G18.ToString(), "ZX", "square_Geo", lorleToLang.Geometry_SquareHelpText, InputDataTextBox.eValueType.All);
            oItem1.Add(oInput3);
            InputValues oInput4 = new InputValues("Z", OpData.MD.WorkingAxis + " " + lorleToLang.Geometry_StartPoint, "G410_U", lorleToLang.Geometry_WidthHelpText, InputDataTextBox.eValueType.DoubleAny);
            oItem1.Add(oInput4);
            InputValues oInput5 = new InputValues("X", OpData.MD.FirstAxis + " " + lorleToLang.Geometry_StartPoint, "G410_XY_X", lorleToLang.Geometry_WidthHelpText, InputDataTextBox.eValueType.DoubleAny);
            oItem1.Add(oInput5);
            InputValues oInputZ11 = new InputValues("W", OpData.MD.WorkingAxis + " " + lorleToLang.Geometry_EndPoint, "G410_XY_X", lorleToLang.Geometry_CenterHelpText, InputDataTextBox.eValueType.DoubleAny);
            oItem1.Add(oInputZ11);
            InputValues oInputU1 = new InputValues("U", OpData.MD.FirstAxis + " " + lorleToLang.Geometry_EndPoint, "G410_XY_Y", lorleToLang.Geometry_CenterHelpText, InputDataTextBox.eValueType.DoubleAny);
            oItem1.Add(oInputU1);
            InputValues oInputT1 = new InputValues("T", OpData.MD.SecondAxis + " " + lorleToLang.Geometry_StartPoint, "G410_U", lorleToLang.Geometry_CenterHelpText, InputDataTextBox.eValueType.DoubleAny);
            oItem1.Add(oInputT1);
            InputValues oInputB1 = new InputValues("B", OpData.MD.SecondAxis + " " + lorleToLang.Geometry_EndPoint, "G410_U", lorleToLang.Geometry_CenterHelpText, InputDataTextBox.eValueType.DoubleAny);
            oItem1.Add(oInputB1);
            InputValues oInputFeedAxis1 = new InputValues(EAddresses.FeedAxis.ToString(), lorleToLang.FeedAxis, new SELRADOR.InputData.ComboListItemBase[]
                                {
                                    new SELRADOR.InputData.ComboListItemBase(lorleToLang.First, EAddresses.FirstAxis.ToString()),
                                    new SELRADOR.InputData.ComboListItemBase(lorleToLang.Second, EAddresses.SecondAxis.ToString()),
                                }, false);
            oItem1.Add(oInputFeedAxis1);

            // YZ group: Y with V and Z with W are start/end pairs for the second and working axes,
            // and T and B hold start and end on the first axis, the one outside the YZ plane.
            List<InputValues> oItem2 = new List<InputValues>();
            InputValues oInput6 = new InputValues(EAddresses.G19.ToString(), "YZ", "square_Geo", lorleToLang.Geometry_SquareHelpText, InputDataTextBox.eValueType.All);
            oItem2.Add(oInput6);
            InputValues oInput7 = new InputValues("Y", OpData.MD.SecondAxis + " " + lorleToLang.Geometry_StartPoint, "G410_XY_Y", lorleToLang.Geometry_WidthHelpText, InputDataTextBox.eValueType.DoubleAny);
            oItem2.Add(oInput7);
            InputValues oInput8 = new InputValues("V", OpData.MD.SecondAxis + " " + lorleToLang.Geometry_EndPoint, "G410_XY_X", lorleToLang.Geometry_CenterHelpText, InputDataTextBox.eValueType.DoubleAny);
            oItem2.Add(oInput8);
            InputValues oInput9 = new InputValues("Z", OpData.MD.WorkingAxis + " " + lorleToLang.Geometry_StartPoint, "G410_V", lorleToLang.Geometry_WidthHelpText, InputDataTextBox.eValueType.DoubleAny);
            oItem2.Add(oInput9);
            InputValues oInputW2 = new InputValues("W", OpData.MD.WorkingAxis + " " + lorleToLang.Geometry_EndPoint, "G410_XY_Y", lorleToLang.Geometry_CenterHelpText, InputDataTextBox.eValueType.DoubleAny);
            oItem2.Add(oInputW2);
            InputValues oInputU2 = new InputValues("T", OpData.MD.FirstAxis + " " + lorleToLang.Geometry_StartPoint, "G410_U", lorleToLang.Geometry_CenterHelpText, InputDataTextBox.eValueType.DoubleAny);
            oItem2.Add(oInputU2);
            InputValues oInputV2 = new InputValues("B", OpData.MD.FirstAxis + " " + lorleToLang.Geometry_EndPoint, "G410_U", lorleToLang.Geometry_CenterHelpText, InputDataTextBox.eValueType.DoubleAny);
            oItem2.Add(oInputV2);
            InputValues oInputFeedAxis2 = new InputValues(EAddresses.FeedAxis.ToString(), lorleToLang.FeedAxis, new SELRADOR.InputData.ComboListItemBase[]
                                {
                                    new SELRADOR.InputData.ComboListItemBase(lorleToLang.First, EAddresses.FirstAxis.ToString()),
                                    new SELRADOR.InputData.ComboListItemBase(lorleToLang.Second, EAddresses.SecondAxis.ToString()),
                                }, false);
            oItem2.Add(oInputFeedAxis2);
            // The geometry panel receives the groups in this order: XY, ZX, YZ.
            return new List<List<InputValues>>() { oItem0, oItem1, oItem2 };
        }
        #endregion InputList
        /// <summary>
        /// Class constructor. All the panels must be declared here.
        /// </summary>
        /// <param name="iOpData">Operation constructor</param>
        public BroachingOperation(OperationsCtor iOpData)
            : base(iOpData)
        {
            MyIcon = "exclamation_mark";
        }

        /// <summary>
        /// Add panels to panel list and set the general panel data (title & help message).
        /// </summary>
        /// <param name="iOpData">Operation constructor</param>
        public override void SetPanels(OperationsCtor iOpData)
        {
            // Built as a Face-type geometry panel fed with the three plane groups; it is added
            // first so the broaching panel follows it in InputPanelList.
            GeometryPanelInput oItem0 = new GeometryPanelInput(new SubPanelCtor("square_Geo", lorleToLang.GeometryHelpText, lorleToLang.Geometry, false, true, iOpData), false,
                        GeometryInputList(), true, GeometryPanelInput.eOperationType.Face);
            oItem0.MyIcon = "geometry";
            AddInputPanel(oItem0);
            BroachingPanelInput oItem1 = new BroachingPanelInput(new SubPanelCtor("cancel", lorleToLang.Broaching, lorleToLang.Broaching, false, true, iOpData));
            oItem1.MyIcon = "exclamation_mark";
            AddInputPanel(oItem1);

        }

        /// <summary>
        /// Создает строки операции.
        /// </summary>
        /// <param name="genData">Генератор строк управляющей программы.</param>
        /// <param name="panelId">Позиция планели инструмента в списке панелей.</param>
        /// <param name="geometryLine">Строки геометрии.</param>
        protected override string GenerateOperationLines(GenerateNCData genData, int panelId, PatternPanelInput patternPanel, List<PatternPositions> patternPositions, List<List<CNCWord>> geometryLine, GeometryPanelInput geometryPanel, bool workWithW, bool WtoRot)
        {
            string opCode = "";
            // Only the first geometry line is used, and an empty geometryLine makes this index
            // throw. The new list holds the same CNCWord items, so adding or removing items inside
            // GetBroachingCode leaves the caller's list unchanged.
            List<CNCWord> geometryLine1 = new List<CNCWord>(geometryLine[0]);
            // For any other panel at panelId, such as the geometry panel, no broaching code is
            // written and only the coolant end line is returned.
            if (InputPanelList[panelId] is BroachingPanelInput)
            {
                // The broaching code is ended with CRLF so the coolant line that follows starts on
                // its own line.
                opCode += (InputPanelList[panelId] as BroachingPanelInput).GetBroachingCode(geometryLine1) + "\r\n";
            }

            // Appended whatever the panel's type, so even a non-broaching panel yields its coolant
            // end line.
            string opCoolLine = GetPanelCoolantEndLineWithLineFeed(InputPanelList[panelId]);
            opCode += opCoolLine;
            return opCode;
        }
    }
}
