/*
 * Builds the workpiece and stock input panel. It creates the work coordinate, unit, stock type,
 * size, offset and optional laser piercing controls, shows only the controls that fit the chosen
 * stock type, and redraws a preview of the stock outline as values are typed. A corner or plane
 * preset writes I, J or K. Typing those values by hand switches the preset back to Custom, and two
 * flags keep the preset's own writes from doing that. STL stock is measured from the file's
 * bounding box, DXF stock from a selected drawing feature, and both feed the NC text and word list
 * returned to callers.
 */
using AlnoTo.Parameters;
using TelmeDor;
using static TelmeDor.DxfConverter;
using SELRADOR.InputData;
using SELRADOR.MachinePostProc;
using SELRADOR.MainCtrls;
using SELRADOR.SubOpData.DXFPanelInputListItem;
using SELRADOR.SubOpData.Marker;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PelnoZo;
using Parameters = AlnoTo.Parameters;

namespace SELRADOR.SubOpData.StartPanelInputListItem
{
    internal class StartDefaults : SubOpDataBase
    {
        /// <summary>
        /// True only while SetWindowInputs runs the base import. The IJ and K text handlers check
        /// it, so loading values from NC code neither switches presets to Custom nor redraws the
        /// preview for each value set.
        /// </summary>
        private bool importmode;
        public override string SubOperationId
        {
            get
            {
                return "WorkPiece";
            }
        }
        private bool isTurn = MachinePostProc.MachineData.GetControlisTurn();
        private bool IJTextChangedEnabled = true;
        /// <summary>
        /// Same role as IJTextChangedEnabled, but for the Z plane preset. SetPlaneByComboBox clears
        /// it while writing K, so K_InputTextChangedValue does not reset Start_Plane to Custom.
        /// </summary>
        private bool KTextChangedEnabled = true;

        /// <summary>
        /// Class-level copies of the eight laser piercing values. Every instance shares them.
        /// LaserStockInput_InputChangeValue rewrites all eight together, and only when every laser
        /// field validates, so they always hold the last complete valid set.
        /// </summary>
        public static string PeakPowerInput = "";
        public static string InitialPulseFreqInput = "";
        public static string InitialPulseDutyInput = "";
        public static string PulseFreqIncInput = "";
        public static string PulseDutyIncInput = "";
        public static string StepTimeInput = "";
        public static string NumberOfStepsInput = "";
        public static string PiercingTimeInput = "";

        /// <summary>
        /// Its names serve both as control addresses (WorkPiece, DataInput, Stock, WorkPieceEnd,
        /// SetAsWorkOffsetZ, CylDir, Start_WorkPiece, Start_Plane) and as values of preset combo
        /// items (Center, Custom, the corners, the edge centers, Top, Bottom). The code compares
        /// them through ToString().
        /// </summary>
        public enum eAddresses
        {
            WorkPiece,
            DataInput,
            Stock,
            WorkPieceEnd,
            SetAsWorkOffsetZ,
            CylDir,
            Start_WorkPiece,
            Center,
            Custom,
            FrontLeft,
            RearLeft,
            FrontRight,
            RearRight,
            FrontCenter,
            RearCenter,
            LeftCenter,
            RightCenter,
            Start_Plane,
            Top,
            Bottom,
        }

        /// <summary>
        /// Its names are compared as strings against the stock combo's NC word. G2902 is the square
        /// stock, G2905 the cylinder, STL and DXF the file-based stocks, and STLFile the address of
        /// the STL file name box.
        /// </summary>
        public enum eStockCode
        {
            None,
            G2902,
            G2905,
            G2908,
            STL,
            STLFile,
            DXF,
        }

        /// <summary>
        /// The visibility handler subscribed here is removed again in myDispose.
        /// </summary>
        public StartDefaults(SubPanelCtor iSpCtor) : base(iSpCtor, false)
        {
            VisibleChangedValue += StartDefaults_VisibleChangedValue;
        }

        /// <summary>
        /// When Input panel is shown old drawing are removed and only Stock marking are shown
        /// </summary>
        private void StartDefaults_VisibleChangedValue(object sender, EventArgs e)
        {
            if (Visible)
                ShowOnlyThisDXFLayer(SubOpDataTypes.EDXFLayerTypes.lorleTo_Stock.ToString());
        }

        /// <summary>
        /// Creates every control in a fixed order and then applies the defaults. Later code finds
        /// these controls through WindowInput by address, so the addresses given here (X, Y, Z, D,
        /// H, I, J, K and the enum names) must stay in step with SetStockVisible,
        /// SetAllInputsInvisible and the NC code builders.
        /// </summary>
        public override void AddControls(bool iEnabled)
        {
            // In assisted manufacturing the start and end work coordinate combos and the unit
            // combo are not created at all. Code that reads WorkPiece or WorkPieceEnd therefore
            // checks ContainsKey first.
            if (!MachinePostProc.myParams.AssistedManufacturing)
            {
                // The start list has no leading "---" row, so index 0 is G54.
                var workPiece = new InputDataComboBox(eAddresses.WorkPiece.ToString(), lorleToLang.Start_WorkPiece, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Geometry, GenerateWorkPieces(true));
                AddInputControl(workPiece);

                if (!isTurn)
                {
                    // The end list gets a leading "---" row, so each code sits one index later
                    // than in the start list. GetWorkPiecesInputValue relies on that offset.
                    var workPieceEnd = new InputDataComboBox(eAddresses.WorkPieceEnd.ToString(), lorleToLang.Start_WorkPieceLast, InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Geometry, GenerateWorkPieces(false));
                    workPieceEnd.Visible = !MachinePostProc.myParams.HideMultiWorkCoord;
                    AddInputControl(workPieceEnd);
                }

                // Millimetres (G21) is item 0 and inch (G20) is item 1. SetDefaultMMInchValue
                // selects index 1 when the channel is in inch mode.
                AddInputControl(new InputDataComboBox(eAddresses.DataInput.ToString(), lorleToLang.Start_DataInput, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Geometry,
                        new ComboListItemBase[]{
                            new ComboListItemBase(lorleToLang.Start_mm, "G21", true, "G54_59", lorleToLang.Start_DataInputHelpText),
                            new ComboListItemBase(lorleToLang.Start_inch, "G20", true, "G54_59", lorleToLang.Start_DataInputHelpText)
                }));
            }

            // The handlers are attached before SetTypeComboSelectedIndex runs at the end of this
            // method, so a selection made there can already reach them.
            var typeInput = new InputDataComboBox(eAddresses.Stock.ToString(), lorleToLang.Start_Stock, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Geometry, GetStockComboList());
            typeInput.InputChangeValue += new InputDataComboBox.InputChangeEvent(TypeCombo_InputChangeValue);
            typeInput.InputChangeCommittedValue += new InputDataComboBox.InputChangeEvent(TypeCombo_InputChangeCommittedValue);
            AddInputControl(typeInput);
            if (MachinePostProc.myParams.AssistedManufacturing)
                typeInput.Visible = false;

            // X and Y are the square stock's plan size, so their edits and focus redraw the
            // top-view rectangle through the IJ handler. Z is a height, so it goes to the K
            // handler and the side-view rectangle.
            var inputX = new InputDataTextBox("X", lorleToLang.Geometry_Width, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Geometry, true, false, true, true, false, true, "G2902_X", lorleToLang.Geometry_WidthHelpText, InputDataTextBox.eValueType.DoubleGT0);
            inputX.InputTextChangedValue += IJ_InputTextChangedValue;
            inputX.InputFocusValue += IJ_InputFocusValue;
            AddInputControl(inputX);

            var inputY = new InputDataTextBox("Y", lorleToLang.Geometry_Width, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Geometry, true, false, true, true, false, true, "G2902_Y", lorleToLang.Geometry_WidthHelpText, InputDataTextBox.eValueType.DoubleGT0);
            inputY.InputTextChangedValue += IJ_InputTextChangedValue;
            inputY.InputFocusValue += IJ_InputFocusValue;
            AddInputControl(inputY);

            var inputZ = new InputDataTextBox("Z", lorleToLang.Geometry_Width, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Geometry, true, false, true, true, false, true, "G2902_Z", lorleToLang.Geometry_WidthHelpText, InputDataTextBox.eValueType.DoubleGT0);
            inputZ.InputTextChangedValue += K_InputTextChangedValue;
            inputZ.InputFocusValue += K_InputFocusValue;
            AddInputControl(inputZ);

            // Diameter D belongs to the plan view (circle), height H to the side view. They are
            // wired to the IJ and K handlers the same way X, Y and Z are.
            var inputD = new InputDataTextBox("D", lorleToLang.Stock_Diameter, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Geometry, false, true, true, false, false, "G2905_D", lorleToLang.Stock_DiameterHelpText, InputDataTextBox.eValueType.DoubleGT0);
            inputD.InputTextChangedValue += IJ_InputTextChangedValue;
            inputD.InputFocusValue += IJ_InputFocusValue;
            AddInputControl(inputD);

            var inputH = new InputDataTextBox("H", lorleToLang.Stock_Height, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Geometry, false, true, true, false, false, "G2905_H", lorleToLang.Stock_HeightHelpText, InputDataTextBox.eValueType.DoubleGT0);
            inputH.InputTextChangedValue += K_InputTextChangedValue;
            inputH.InputFocusValue += K_InputFocusValue;
            AddInputControl(inputH);

            if (!isTurn)
            {
                // Each item shows an axis letter and carries C1, A1 or B1 as its value.
                // GetSelectedStockCode appends that value after D and H for the cylinder stock.
                var cylDir = new InputDataComboBox(eAddresses.CylDir.ToString(), lorleToLang.StockDirection, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Geometry,
                    new ComboListItemBase[] {
                    new ComboListItemBase("Z", "C1", true, "G2905_Z", lorleToLang.StockDirection + " Z"),
                    new ComboListItemBase("X", "A1", true, "G2905_X", lorleToLang.StockDirection + " X"),
                    new ComboListItemBase("Y", "B1", true, "G2905_Y", lorleToLang.StockDirection + " Y")});
                AddInputControl(cylDir);

                // The item order matters. SetWorkCoordSysByComboBox switches on SelectedIndex, so
                // index 0 is Custom, 1 Center, 2 FrontLeft, 3 LeftCenter, 4 RearLeft, 5
                // RearCenter, 6 RearRight, 7 RightCenter, 8 FrontRight and 9 FrontCenter.
                var workPiecePosXY = new InputDataComboBox(eAddresses.Start_WorkPiece.ToString(), lorleToLang.Start_WorkPiece + " XY", InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Geometry,
                        new ComboListItemBase[]{
                            new ComboListItemBase(lorleToLang.Custom, eAddresses.Custom.ToString(), true, DXFPanelInput.dxfHelpIMG, ""),
                            new ComboListItemBase(lorleToLang.Geometry_Center, eAddresses.Center.ToString(), true, DXFPanelInput.dxfHelpIMG, lorleToLang.Start_WorkpieceCenter),
                            new ComboListItemBase(lorleToLang.FrontLeft, eAddresses.FrontLeft.ToString(), true, DXFPanelInput.dxfHelpIMG, lorleToLang.Start_WorkpieceCorner),
                            new ComboListItemBase(lorleToLang.Left + " " + lorleToLang.Geometry_Center.ToLower(), eAddresses.LeftCenter.ToString(), true, DXFPanelInput.dxfHelpIMG, ""),
                            new ComboListItemBase(lorleToLang.RearLeft, eAddresses.RearLeft.ToString(), true, DXFPanelInput.dxfHelpIMG, lorleToLang.Start_WorkpieceCorner),
                            new ComboListItemBase(lorleToLang.Back + " " + lorleToLang.Geometry_Center.ToLower(), eAddresses.RearCenter.ToString(), true, DXFPanelInput.dxfHelpIMG, ""),
                            new ComboListItemBase(lorleToLang.RearRight, eAddresses.RearRight.ToString(), true, DXFPanelInput.dxfHelpIMG, lorleToLang.Start_WorkpieceCorner),
                            new ComboListItemBase(lorleToLang.Right + " " + lorleToLang.Geometry_Center.ToLower(), eAddresses.RightCenter.ToString(), true, DXFPanelInput.dxfHelpIMG, ""),
                            new ComboListItemBase(lorleToLang.FrontRight, eAddresses.FrontRight.ToString(), true, DXFPanelInput.dxfHelpIMG, lorleToLang.Start_WorkpieceCorner),
                            new ComboListItemBase(lorleToLang.Front + " " + lorleToLang.Geometry_Center.ToLower(), eAddresses.FrontCenter.ToString(), true, DXFPanelInput.dxfHelpIMG, ""),
                        });
                workPiecePosXY.InputChangeValue += new InputDataComboBox.InputChangeEvent(SetWorkCoordSysByComboBox);
                AddInputControl(workPiecePosXY);

                var stockPosX = new InputDataTextBox("I", lorleToLang.Stock_WorkPieceOffset, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Geometry, false, true, false, false, false, "G2902_I", lorleToLang.Stock_WorkPieceOffsetHelpText, InputDataTextBox.eValueType.DoubleAny);
                stockPosX.InputTextChangedValue += IJ_InputTextChangedValue;
                stockPosX.InputFocusValue += IJ_InputFocusValue;
                AddInputControl(stockPosX);

                var stockPosY = new InputDataTextBox("J", lorleToLang.Stock_WorkPieceOffset, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Geometry, false, true, false, false, false, "G2902_J", lorleToLang.Stock_WorkPieceOffsetHelpText, InputDataTextBox.eValueType.DoubleAny);
                stockPosY.InputTextChangedValue += IJ_InputTextChangedValue;
                stockPosY.InputFocusValue += IJ_InputFocusValue;
                AddInputControl(stockPosY);
            }

            // SetPlaneByComboBox maps these indices: 0 Custom, 1 Top, 2 middle and 3 Bottom.
            var workPiecePosZ = new InputDataComboBox(eAddresses.Start_Plane.ToString(), lorleToLang.Start_WorkPiece + " Z", InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Geometry,
                    new ComboListItemBase[]{
                            new ComboListItemBase(lorleToLang.Custom, eAddresses.Custom.ToString(), true, DXFPanelInput.dxfHelpIMG, ""),
                            new ComboListItemBase(lorleToLang.Start_Plane_OnTop, eAddresses.Top.ToString(), true, DXFPanelInput.dxfHelpIMG, ""),
                            new ComboListItemBase(lorleToLang.Start_Plane_InTheMiddle, eAddresses.Center.ToString(), true, DXFPanelInput.dxfHelpIMG, ""),
                            new ComboListItemBase(lorleToLang.Start_Plane_OnBottom, eAddresses.Bottom.ToString(), true, DXFPanelInput.dxfHelpIMG, ""),
                        });
            workPiecePosZ.InputChangeValue += new InputDataComboBox.InputChangeEvent(SetPlaneByComboBox);
            AddInputControl(workPiecePosZ);

            var stockWorkPosZ = new InputDataTextBox("K", lorleToLang.Stock_WorkPieceOffset, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Geometry, false, true, false, false, false, "G2902_K", lorleToLang.Stock_WorkPieceOffsetHelpText, InputDataTextBox.eValueType.DoubleAny);
            stockWorkPosZ.InputTextChangedValue += K_InputTextChangedValue;
            stockWorkPosZ.InputFocusValue += K_InputFocusValue;
            AddInputControl(stockWorkPosZ);

            // The switch starts checked. It only has an effect through SetAsWorkOffsetZCode for
            // DXF stock, and in laser mode it is disabled below so the user cannot change it.
            var zero = new InputDataSwitch(eAddresses.SetAsWorkOffsetZ.ToString(), lorleToLang.SetAsWorkOffsetZ, InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Geometry, "None", "None", true);
            AddInputControl(zero);
            zero.Checked = true;

            AddInputControl(FeatureInputCtrl(true));

            // The STL file name box. Each text change recomputes the STL help text for I, J and K
            // from the file's bounding box.
            var inputTypedStl = new InputDataTextBox(eStockCode.STLFile.ToString(), lorleToLang.File_Name, InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Geometry, false, false, true, true, false, "StockNone", lorleToLang.Start_STLHelpText, InputDataTextBox.eValueType.All);
            inputTypedStl.InputTextChangedValue += TypeInput10_InputTextChangedValue;
            AddInputControl(inputTypedStl);

            //LaserCutting             
            if (MachinePostProc.myParams.LaserMode)
            {
                // Laser mode adds the eight piercing boxes. Each of them then gets the same
                // handler, which copies their values into the class-level strings.
                AddLaserPiercingInputControls();
                zero.Enabled = false;

                //generate Macro Variable for Piercing Program
                if (((WindowInput[LaserAddresses.PeakPow.ToString()]) as InputDataTextBox) != null)
                    (WindowInput[LaserAddresses.PeakPow.ToString()] as InputDataTextBox).InputTextChangedValue += new InputDataTextBox.InputTextChangedEvent(LaserStockInput_InputChangeValue);
                if (((WindowInput[LaserAddresses.PulseFreq.ToString()]) as InputDataTextBox) != null)
                    (WindowInput[LaserAddresses.PulseFreq.ToString()] as InputDataTextBox).InputTextChangedValue += new InputDataTextBox.InputTextChangedEvent(LaserStockInput_InputChangeValue);
                if (((WindowInput[LaserAddresses.PulseDuty.ToString()]) as InputDataTextBox) != null)
                    (WindowInput[LaserAddresses.PulseDuty.ToString()] as InputDataTextBox).InputTextChangedValue += new InputDataTextBox.InputTextChangedEvent(LaserStockInput_InputChangeValue);
                if (((WindowInput[LaserAddresses.PulseFreqInc.ToString()]) as InputDataTextBox) != null)
                    (WindowInput[LaserAddresses.PulseFreqInc.ToString()] as InputDataTextBox).InputTextChangedValue += new InputDataTextBox.InputTextChangedEvent(LaserStockInput_InputChangeValue);
                if (((WindowInput[LaserAddresses.PulseDutInc.ToString()]) as InputDataTextBox) != null)
                    (WindowInput[LaserAddresses.PulseDutInc.ToString()] as InputDataTextBox).InputTextChangedValue += new InputDataTextBox.InputTextChangedEvent(LaserStockInput_InputChangeValue);
                if (((WindowInput[LaserAddresses.StepTime.ToString()]) as InputDataTextBox) != null)
                    (WindowInput[LaserAddresses.StepTime.ToString()] as InputDataTextBox).InputTextChangedValue += new InputDataTextBox.InputTextChangedEvent(LaserStockInput_InputChangeValue);
                if (((WindowInput[LaserAddresses.NumOfSteps.ToString()]) as InputDataTextBox) != null)
                    (WindowInput[LaserAddresses.NumOfSteps.ToString()] as InputDataTextBox).InputTextChangedValue += new InputDataTextBox.InputTextChangedEvent(LaserStockInput_InputChangeValue);
                if (((WindowInput[LaserAddresses.PiercingTime.ToString()]) as InputDataTextBox) != null)
                    (WindowInput[LaserAddresses.PiercingTime.ToString()] as InputDataTextBox).InputTextChangedValue += new InputDataTextBox.InputTextChangedEvent(LaserStockInput_InputChangeValue);
            }

            // The order matters. The stock type default and the unit default are applied first,
            // then base.AddControls, and only then is the drawing refreshed from all inputs.
            SetTypeComboSelectedIndex(typeInput);
            SetDefaultMMInchValue();
            base.AddControls(iEnabled);
            RefreshDrawingInput(WindowInput);
        }
        /// <summary>
        /// Focusing an offset or plan-size box redraws its preview through the same path as an
        /// edit. The help text, image and panel arguments are not used.
        /// </summary>
        private void IJ_InputFocusValue(object sender, EventArgs e, string iHelpText, string iHelpImg, string iPanelName)
        {
            IJ_InputTextChangedValue(sender, e);
        }

        /// <summary>
        /// Same as IJ_InputFocusValue, for Z, H and K, which redraw the side view.
        /// </summary>
        private void K_InputFocusValue(object sender, EventArgs e, string iHelpText, string iHelpImg, string iPanelName)
        {
            K_InputTextChangedValue(sender, e);
        }

        /// <summary>
        /// Creates the eight piercing parameter boxes, tagged as tool data. All of them use
        /// DoubleGE0, so zero is valid but negative values are not.
        /// </summary>
        protected void AddLaserPiercingInputControls()
        {
            var inputPeakPow = new InputDataTextBox(LaserAddresses.PeakPow.ToString(), lorleToLang.Laser_PeakPower, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Tool, false, false, true, false, false, "lorleTo_LOGO", lorleToLang.Laser_PeakPowerHelpText, InputDataTextBox.eValueType.DoubleGE0);
            AddInputControl(inputPeakPow);

            var inputInitialPulseFreq = new InputDataTextBox(LaserAddresses.PulseFreq.ToString(), lorleToLang.Laser_StockPulseFrequency, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Tool, false, false, true, false, false, "lorleTo_LOGO", lorleToLang.Laser_StockPulseFrequencyHelpText, InputDataTextBox.eValueType.DoubleGE0);
            AddInputControl(inputInitialPulseFreq);

            var inputInitialPulseDuty = new InputDataTextBox(LaserAddresses.PulseDuty.ToString(), lorleToLang.Laser_StockPulseDuty, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Tool, false, false, true, false, false, "lorleTo_LOGO", lorleToLang.Laser_StockPulseDutyHelpText, InputDataTextBox.eValueType.DoubleGE0);
            AddInputControl(inputInitialPulseDuty);

            var inputPulseFreqInc = new InputDataTextBox(LaserAddresses.PulseFreqInc.ToString(), lorleToLang.Laser_PulseFreqInc, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Tool, false, false, true, false, false, "lorleTo_LOGO", lorleToLang.Laser_PulseFreqIncHelpText, InputDataTextBox.eValueType.DoubleGE0);
            AddInputControl(inputPulseFreqInc);

            var inputPulseDutyInc = new InputDataTextBox(LaserAddresses.PulseDutInc.ToString(), lorleToLang.Laser_PulseDutInc, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Tool, false, false, true, false, false, "lorleTo_LOGO", lorleToLang.Laser_PulseDutIncHelpText, InputDataTextBox.eValueType.DoubleGE0);
            AddInputControl(inputPulseDutyInc);

            var inputStepTime = new InputDataTextBox(LaserAddresses.StepTime.ToString(), lorleToLang.Laser_StepTime, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Tool, false, false, true, false, false, "lorleTo_LOGO", lorleToLang.Laser_StepTimeHelpText, InputDataTextBox.eValueType.DoubleGE0);
            AddInputControl(inputStepTime);

            var inputNumOfSteps = new InputDataTextBox(LaserAddresses.NumOfSteps.ToString(), lorleToLang.Laser_NumOfSteps, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Tool, false, false, true, false, false, "lorleTo_LOGO", lorleToLang.Laser_NumOfStepsHelpText, InputDataTextBox.eValueType.DoubleGE0);
            AddInputControl(inputNumOfSteps);

            var inputPiercingTime = new InputDataTextBox(LaserAddresses.PiercingTime.ToString(), lorleToLang.Laser_PiercingTime, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Tool, false, false, true, false, false, "lorleTo_LOGO", lorleToLang.Laser_PiercingTimeHelpText, InputDataTextBox.eValueType.DoubleGE0);
            AddInputControl(inputPiercingTime);
        }

        /// <summary>
        /// Runs whenever any laser box changes. The eight class-level strings are updated only if
        /// all eight addresses validate, so a single invalid field leaves the whole previous set
        /// unchanged rather than a mix of old and new values.
        /// </summary>
        void LaserStockInput_InputChangeValue(object sender, EventArgs e)
        {
            if (WindowInput != null)
            {
                if (ValidateWindowinput(LaserAddresses.PeakPow.ToString()) && ValidateWindowinput(LaserAddresses.PulseFreq.ToString()) && ValidateWindowinput(LaserAddresses.PulseDuty.ToString()) &&
                    ValidateWindowinput(LaserAddresses.PulseFreqInc.ToString()) && ValidateWindowinput(LaserAddresses.PulseDutInc.ToString()) && ValidateWindowinput(LaserAddresses.StepTime.ToString()) &&
                    ValidateWindowinput(LaserAddresses.NumOfSteps.ToString()) && ValidateWindowinput(LaserAddresses.PiercingTime.ToString()))
                {
                    if (WindowInput[LaserAddresses.PeakPow.ToString()] is InputDataTextBox)
                        PeakPowerInput = WindowInput[LaserAddresses.PeakPow.ToString()].NCValue;
                    if (WindowInput[LaserAddresses.PulseFreq.ToString()] is InputDataTextBox)
                        InitialPulseFreqInput = WindowInput[LaserAddresses.PulseFreq.ToString()].NCValue;
                    if (WindowInput[LaserAddresses.PulseDuty.ToString()] is InputDataTextBox)
                        InitialPulseDutyInput = WindowInput[LaserAddresses.PulseDuty.ToString()].NCValue;
                    if (WindowInput[LaserAddresses.PulseFreqInc.ToString()] is InputDataTextBox)
                        PulseFreqIncInput = WindowInput[LaserAddresses.PulseFreqInc.ToString()].NCValue;
                    if (WindowInput[LaserAddresses.PulseDutInc.ToString()] is InputDataTextBox)
                        PulseDutyIncInput = WindowInput[LaserAddresses.PulseDutInc.ToString()].NCValue;
                    if (WindowInput[LaserAddresses.StepTime.ToString()] is InputDataTextBox)
                        StepTimeInput = WindowInput[LaserAddresses.StepTime.ToString()].NCValue;
                    if (WindowInput[LaserAddresses.NumOfSteps.ToString()] is InputDataTextBox)
                        NumberOfStepsInput = WindowInput[LaserAddresses.NumOfSteps.ToString()].NCValue;
                    if (WindowInput[LaserAddresses.PiercingTime.ToString()] is InputDataTextBox)
                        PiercingTimeInput = WindowInput[LaserAddresses.PiercingTime.ToString()].NCValue;
                }
            }
        }

        /// <summary>
        /// Millimetres stay selected unless the parameter channel array exists, the current channel
        /// index is within its bounds, the entry is not null, and its Inch flag is set.
        /// </summary>
        private void SetDefaultMMInchValue()
        {
            bool isMm = true;
            if (Parameters.Params.Channel != null && OperationListData.myChannelIndex >= 0 && Parameters.Params.Channel.Length > OperationListData.myChannelIndex && Parameters.Params.Channel[OperationListData.myChannelIndex] != null)
            {
                isMm = !Parameters.Params.Channel[OperationListData.myChannelIndex].Inch;
            }
            // Index 1 is the G20 inch item added in AddControls.
            if (!isMm)
            {
                if (WindowInput[eAddresses.DataInput.ToString()] is InputDataComboBox)
                    (WindowInput[eAddresses.DataInput.ToString()] as InputDataComboBox).SelectedIndex = 1;
            }
        }
        

        private void IJ_InputTextChangedValue(object sender, EventArgs e)
        {
            if (!importmode)
            {
                //change input mode to custom
                if (IJTextChangedEnabled)
                {
                    if (GetNCWord(eAddresses.Stock.ToString()) == eStockCode.G2902.ToString())
                    {
                        if (GetNCWord(eAddresses.Start_WorkPiece.ToString()) != eAddresses.Custom.ToString() && !isTurn)
                            (WindowInput[eAddresses.Start_WorkPiece.ToString()] as InputDataComboBox).SetSelectedItem(eAddresses.Custom.ToString());
                    }
                }
                //change input mode to custom #

                InputDataBase tmpInput = null;
                // Continues only when the sender resolves to an input, which is placed in
                // tmpInput. The whole DXF preview is removed before any redraw, so a stale outline
                // is never left behind.
                if (IsSelectedItemComoListItemBase(sender, e, ref tmpInput))
                {
                    dxfControl.RemoveDxfAll();

                    // Change input help image
                    tmpInput.HelpImage = DXFPanelInput.dxfHelpIMG;

                    string stockType = GetNCWord(eAddresses.Stock.ToString());
                    // The origin is used only by the rectangle branch below, where the offset is
                    // measured relative to it.
                    double originX = Reader.ToDoubleFromString(OrigoPoint[0].Value);
                    double originY = Reader.ToDoubleFromString(OrigoPoint[1].Value);
                    if (stockType == eStockCode.G2902.ToString())
                    {
                        string address = tmpInput.Address;
                        if (address == "X" || address == "Y" || address == "I" || address == "J")
                        {
                            SetDXFPlaneLathe(false);

                            if (GetNCValue("X") != "")
                            {
                                if (GetNCValue("X").All(l => Char.IsDigit(l) || '.' == l))
                                {
                                    if (GetNCValue("Y") != "")
                                    {
                                        if (GetNCValue("Y").All(l => Char.IsDigit(l) || '.' == l) && WindowInput["X"].Validation && WindowInput["Y"].Validation)
                                        {
                                            // The rectangle is centred on zero, then both corners
                                            // are shifted by the difference between the offset and
                                            // the origin. For X=100, Y=60, I=20 and an origin of
                                            // 0, the corners go from (-50,-30)/(50,30) to
                                            // (-70,-30)/(30,30).
                                            double stockX = Reader.ToDoubleFromString(GetNCValue("X"));
                                            stockX /= 2;
                                            double stockY = Reader.ToDoubleFromString(GetNCValue("Y"));
                                            stockY /= 2;

                                            DoublePoint startPoint = new DoublePoint() { X = -stockX, Y = -stockY };
                                            DoublePoint endPoint = new DoublePoint() { X = stockX, Y = stockY };

                                            if (GetNCValue("I") != "" && WindowInput["I"].Validation)
                                            {
                                                double stockI = Reader.ToDoubleFromString(GetNCValue("I"));
                                                startPoint.X -= (stockI - originX);
                                                endPoint.X -= (stockI - originX);
                                            }

                                            if (GetNCValue("J") != "" && WindowInput["J"].Validation)
                                            {
                                                double stockJ = Reader.ToDoubleFromString(GetNCValue("J"));
                                                startPoint.Y -= (stockJ - originY);
                                                endPoint.Y -= (stockJ - originY);
                                            }
                                            DrawDXFRechtangle(0.0, startPoint, endPoint);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (stockType == eStockCode.G2905.ToString())
                    {
                        string adress = tmpInput.Address;
                        if (adress == "D" || adress == "I" || adress == "J")
                        {
                            SetDXFPlaneLathe(false);
                            if (GetNCValue("D") != "" && WindowInput["D"].Validation)
                            {
                                DoublePoint point = new DoublePoint() { X = 0.0, Y = 0.0 };
                                double Radius = Reader.ToDoubleFromString(GetNCValue("D")) / 2;

                                if (GetNCValue("I") != "" && WindowInput["I"].Validation)
                                {
                                    double stockI = Reader.ToDoubleFromString(GetNCValue("I"));
                                    point.X -= stockI;
                                }

                                if (GetNCValue("J") != "" && WindowInput["J"].Validation)
                                {
                                    double stockJ = Reader.ToDoubleFromString(GetNCValue("J"));
                                    point.Y -= stockJ;
                                }
                                DrawDXFCircle(0.0, point, Radius, 0.0, 360.0);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles edits and focus of Z, H and K. For square stock it switches the Z plane preset
        /// to Custom unless KTextChangedEnabled was cleared by SetPlaneByComboBox. It then redraws
        /// the side-view rectangle: from X and Z for G2902, or from D and H in the lathe plane for
        /// G2905.
        /// </summary>
        private void K_InputTextChangedValue(object sender, EventArgs e)
        {
            if (!importmode)
            {
                //change input mode to custom
                if (KTextChangedEnabled)
                {
                    if (GetNCWord(eAddresses.Stock.ToString()) == eStockCode.G2902.ToString())
                    {
                        if (GetNCWord(eAddresses.Start_Plane.ToString()) != eAddresses.Custom.ToString())
                            (WindowInput[eAddresses.Start_Plane.ToString()] as InputDataComboBox).SetSelectedItem(eAddresses.Custom.ToString());
                    }
                }
                //change input mode to custom #

                InputDataBase tmpInput = null;
                if (IsSelectedItemComoListItemBase(sender, e, ref tmpInput))
                {
                    dxfControl.RemoveDxfAll();

                    // Change input help image
                    tmpInput.HelpImage = DXFPanelInput.dxfHelpIMG;

                    string stockType = GetNCWord(eAddresses.Stock.ToString());
                    if (stockType == eStockCode.G2902.ToString())
                    {
                        string address = tmpInput.Address;
                        if (address == "Z" || address == "K")
                        {
                            GetZKRechtangle("X", "Z");
                        }
                    }
                    else if (stockType == eStockCode.G2905.ToString())
                    {
                        string address = tmpInput.Address;
                        if (address == "H" || address == "K")
                        {
                            SetDXFPlaneLathe(true);
                            GetZKRechtangle("D", "H");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws a side-view rectangle from a width address x and a height address z. Half the
        /// width lies on each side of zero and the height hangs below zero, then K moves the whole
        /// shape. On a lathe control the two axes are swapped. For X=100, Z=30 and K=5 on a mill,
        /// the corners are (-50,-35) and (50,-5).
        /// </summary>
        private void GetZKRechtangle(string x, string z)
        {
            if (GetNCValue(x) != "")
            {
                if (GetNCValue(x).All(l => Char.IsDigit(l) || '.' == l))
                {
                    if (GetNCValue(z) != "")
                    {
                        if (GetNCValue(z).All(l => Char.IsDigit(l) || '.' == l) && WindowInput[x].Validation && WindowInput[z].Validation)
                        {
                            double val = 0;
                            Reader.ToDoubleFromString(GetNCValue(x), ref val);
                            val /= 2;
                            double valH = 0;
                            Reader.ToDoubleFromString(GetNCValue(z), ref valH);

                            DoublePoint startPoint = new DoublePoint() { X = 0, Y = 0 };
                            DoublePoint endPoint = new DoublePoint() { X = 0, Y = 0 };
                            Parameters.Params.FormTypeEnum ctrlType = OperationListData.GetControlType();

                            // Outside a lathe control, the width runs along the horizontal and the
                            // height goes down from zero.
                            if (ctrlType != Parameters.Params.FormTypeEnum.Lathe)
                            {
                                startPoint.X = -val;
                                startPoint.Y = -valH;
                                endPoint.X = val;
                                endPoint.Y = 0;
                            }
                            else
                            {
                                // On a lathe control, the height runs left from zero along X and
                                // the halved width (the radius, when D is passed) is spread along
                                // Y. D=40 and H=60 give the corners (-60,-20) and (0,20).
                                startPoint.X = -valH;
                                startPoint.Y = -val;
                                endPoint.X = 0;
                                endPoint.Y = val;
                            }

                            // K moves the rectangle along the height direction, which is Y outside
                            // a lathe control and X on one.
                            if (GetNCValue("K") != "" && WindowInput["K"].Validation)
                            {
                                double workPieceZ = Reader.ToDoubleFromString(GetNCValue("K"));
                                if (ctrlType != Parameters.Params.FormTypeEnum.Lathe)
                                {
                                    startPoint.Y -= workPieceZ;
                                    endPoint.Y -= workPieceZ;
                                }
                                else
                                {
                                    startPoint.X -= workPieceZ;
                                    endPoint.X -= workPieceZ;
                                }
                            }
                            DrawDXFRechtangle(0.0, startPoint, endPoint);
                        }
                    }
                }
            }
        }

        private void TypeInput10_InputTextChangedValue(object sender, EventArgs e)
        {
            SetSTLFileWidth();
        }

        /// <summary>
        /// Starts from no selection. If the DefaultStockType parameter matches nothing, is missing,
        /// or throws, the fallback selects cylinder (index 2) on turn machines and square (index 1)
        /// otherwise. These indices follow the order of GetStockComboList.
        /// </summary>
        private void SetTypeComboSelectedIndex(InputDataComboBox typeCombo)
        {
            typeCombo.SelectedIndex = -1;
            if (!GetDefStockbyParam(typeCombo))
            {
                if (isTurn)
                    typeCombo.SelectedIndex = 2;
                else
                    typeCombo.SelectedIndex = 1;
            }
        }

        /// <summary>
        /// Compares the DefaultStockType parameter, ignoring case, with each item's value. A value
        /// of "none" matches at the very first item, so it selects index 0, whose value is the
        /// empty string. "G2905" selects index 2. Any exception is reported on the panel and in a
        /// message box, and the method then returns false.
        /// </summary>
        private bool GetDefStockbyParam(InputDataComboBox typeCombo)
        {
            bool defStockbyParam = false;
            try
            {
                if (MachinePostProc.myParams.DefaultStockType != null && typeCombo.DataValue is ComboListItemBase[])
                {
                    ComboListItemBase[] aStockType = typeCombo.DataValue as ComboListItemBase[];
                    for (int i = 0; i < aStockType.Length; i++)
                    {
                        string stockTypeName = aStockType[i].Val.ToString().ToLower();
                        if (MachinePostProc.myParams.DefaultStockType.ToLower() == stockTypeName || MachinePostProc.myParams.DefaultStockType.ToLower() == eStockCode.None.ToString().ToLower())
                        {
                            typeCombo.SelectedIndex = i;
                            defStockbyParam = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
                string errStr = "DefaultStockType parameter error!";
                myMessage.SetMessage(PanelName, errStr, 600);
                ShowMessageBoxEventFire(this, new EventArgs(), PanelName, errStr);
            }
            return defStockbyParam;
        }

        /// <summary>
        /// The item order fixes the indices that SetStockVisible and SetTypeComboSelectedIndex use:
        /// 0 None, 1 square, 2 cylinder, 3 STL, and 4 DXF only when DXF features are enabled. The
        /// None item's value is the empty string, which GetSelectedStockCode treats as "write no
        /// stock".
        /// </summary>
        private object GetStockComboList()
        {
            var list = new List<ComboListItemBase>()
            {
                new ComboListItemBase(lorleToLang.None, "", true, "StockNone", lorleToLang.Stock_NoneHelpText),
                new ComboListItemBase(lorleToLang.Start_Square, eStockCode.G2902.ToString(), true, "G2902", lorleToLang.Start_SquareHelpText),
                new ComboListItemBase(lorleToLang.Start_Cylinder, eStockCode.G2905.ToString(), true, "G2905", lorleToLang.Start_CylinderHelpText),
                new ComboListItemBase("STL", eStockCode.STL.ToString(), true, "stl", lorleToLang.Start_STLHelpText)
            };

            if (MachinePostProc.myParams.DXFFeatures)
                list.Add(new ComboListItemBase("DXF", eStockCode.DXF.ToString(), true, DXFPanelInput.dxfHelpIMG, ""));

            return list.ToArray();
        }

        /// <summary>
        /// Builds the work coordinate list: G54 to G59 (6 entries), G54.1 P1 to P99 (99), then
        /// G54.2 P1 to P8 (8) on head-table or table-table machines. The end list also gets a
        /// leading "---" row. So the arrays hold 105 or 113 items for the start list, and one more
        /// for the end list.
        /// </summary>
        private object GenerateWorkPieces(bool isStartWorkPiece)
        {
            int size = 6 + 99;

            bool hasPallets = Mill5Ax.IsHeadTableMachine() || Mill5Ax.IsTableTableMachine();
            if (hasPallets)
            {
                size += 8;
            }

            if (!isStartWorkPiece)
            {
                size++;//empty row
            }

            ComboListItemBase[] wp = new ComboListItemBase[size];

            int j = 0;
            if (!isStartWorkPiece)
            {
                wp[j++] = new ComboListItemBase("---", "---", true, "G54_59", lorleToLang.Start_WorkPieceLastHelpText);
            }

            for (int i = 54; i <= 59; i++)
            {
                wp[j++] = new ComboListItemBase("G" + i, "G" + i, true, "G54_59", lorleToLang.Start_WorkPieceLastHelpText);
            }

            for (int i = 1; i <= 99; i++)
            {
                wp[j++] = new ComboListItemBase("G54.1 P" + i, "G54.1 P" + i, true, "G54_59", lorleToLang.Start_WorkPieceLastHelpText);
            }

            if (hasPallets)
            {
                for (int i = 1; i <= 8; i++)
                {
                    wp[j++] = new ComboListItemBase("G54.2 P" + i, "G54.2 P" + i, true, "G54_59", lorleToLang.Start_WorkPieceLastHelpText);
                }
            }

            return wp;
        }
        

        /// <summary>
        /// Tells the stock combo which input addresses belong to each stock code: G2902 uses X, Y
        /// and Z; G2905 uses D, H and, except on turn machines, CylDir; G2908 uses D and H; STL
        /// uses the file name box; DXF uses the feature combo and Z. Errors from all registrations
        /// are collected and sent as one message.
        /// </summary>
        protected override void AddValidationInputs()
        {
            string errStr = "";
            typeInput.Address = eAddresses.Stock.ToString();

            List<string> lXYZ = new List<string>();
            lXYZ.Add("X");
            lXYZ.Add("Y");
            lXYZ.Add("Z");
            errStr += typeInput.AddInputStruct(eStockCode.G2902.ToString(), lXYZ);

            List<string> lDH = new List<string>();
            lDH.Add("D");
            lDH.Add("H");
            if (!isTurn)
                lDH.Add(eAddresses.CylDir.ToString());
            errStr += typeInput.AddInputStruct(eStockCode.G2905.ToString(), lDH);

            List<string> lOD = new List<string>();
            lOD.Add("D");
            lOD.Add("H");
            errStr += typeInput.AddInputStruct(eStockCode.G2908.ToString(), lOD);

            List<string> lF = new List<string>();
            lF.Add(eStockCode.STLFile.ToString());
            errStr += typeInput.AddInputStruct(eStockCode.STL.ToString(), lF);

            List<string> lDXF = new List<string>();
            lDXF.Add(ESubPAddresses.FeatureCombo.ToString());
            lDXF.Add("Z");
            errStr += typeInput.AddInputStruct(eStockCode.DXF.ToString(), lDXF);

            SendErrMsg(errStr);
        }

        private void STL_GotFocus(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Returns the stock as a sorted word list built from the same text GetSelectedStockCode
        /// writes. I, J and K default to 0 when missing. For STL, the size and offsets are replaced
        /// by values measured from the file. The list may be null, and then it is returned
        /// unchanged.
        /// </summary>
        public SortedList<string, double> GetStockInputValues()
        {
            string stockCode = GetSelectedStockCode();
            string errStr = "";
            var aNCWords = Reader.BuildNCWordList(stockCode, ref errStr);
            var nCWords = Reader.GetNCWordsSortedList(aNCWords);
            SendErrMsg(errStr);

            if (nCWords != null)
            {
                if (!nCWords.ContainsKey("I"))
                    nCWords.Add("I", 0.0);
                if (!nCWords.ContainsKey("J"))
                    nCWords.Add("J", 0.0);
                if (!nCWords.ContainsKey("K"))
                    nCWords.Add("K", 0.0);
                // STL stock text holds only the G2902 word, the file name and the offsets, so the
                // real X, Y and Z sizes must come from the file.
                if (WindowInput[eAddresses.Stock.ToString()].NCWord == eStockCode.STL.ToString())
                {
                    GetSTLStockData(ref nCWords);
                }
                if (nCWords.ContainsKey("G") && nCWords["G"] != 2902 && nCWords["G"] != 2905) // if DXF then get rid of "G" and start with X (Very important!)
                {
                    nCWords.Remove("G");
                }
            }
            return nCWords;
        }

        private void GetSTLStockData(ref SortedList<string, double> stockList)
        {
            double min_x = 0.0, max_x = 0.0, min_y = 0.0, max_y = 0.0, min_z = 0.0, max_z = 0.0;
            string errStr = "";
            string stlFileName = GetActualmyNCTFileDirectoryName() + "\\" + WindowInput[eStockCode.STLFile.ToString()].NCValue;
            int stockDir = -1;
            if (GetStlStockValuesFromFile(stlFileName, ref stockDir, ref min_x, ref max_x, ref min_y, ref max_y, ref min_z, ref max_z, ref errStr))
            {
                double x = Reader.Rounder(max_x - min_x);
                double y = Reader.Rounder(max_y - min_y);
                double z = Reader.Rounder(max_z - min_z);

                // The old keys are removed first because SortedList.Add throws on a key that
                // already exists.
                RemoveElementFromList(ref stockList, "G");
                RemoveElementFromList(ref stockList, "X");
                RemoveElementFromList(ref stockList, "Y");
                RemoveElementFromList(ref stockList, "Z");

                stockList.Add("G", 2902);
                stockList.Add("X", x);
                stockList.Add("Y", y);
                stockList.Add("Z", z);

                if (stockList.ContainsKey("K"))
                {
                    stockList["K"] = Reader.Rounder(-max_z + stockList["K"]);
                }
                if (stockList.ContainsKey("I"))
                {
                    double centerX = (min_x + max_x) / 2;
                    stockList["I"] = Reader.Rounder(-centerX + stockList["I"]);
                }
                if (stockList.ContainsKey("J"))
                {
                    double centerY = (min_y + max_y) / 2;
                    stockList["J"] = Reader.Rounder(-centerY + stockList["J"]);
                }
            }
        }

        /// <summary>
        /// Removes the key only if it is present, so callers can clear G, X, Y and Z without
        /// knowing which ones the word list held.
        /// </summary>
        private void RemoveElementFromList(ref SortedList<string, double> stockList, string key)
        {
            if (stockList.ContainsKey(key))
            {
                stockList.Remove(key);
            }
        }

        /// <summary>
        /// Returns whether the file could be measured. On false, the callers leave their lists and
        /// help texts untouched and do not use the min and max outputs.
        /// </summary>
        private bool GetStlStockValuesFromFile(string stlFileName, ref int stockDir, ref double minX, ref double maxX, ref double minY, ref double maxY, ref double minZ, ref double maxZ, ref string errText)
        {
            return GraphReadFromRt.StlGetStockMinMaxFromFile(stlFileName, ref stockDir, ref minX, ref maxX, ref minY, ref maxY, ref minZ, ref maxZ, ref errText);
        }

        /// <summary>
        /// Returns the work coordinates the program covers. If the end combo names a later code
        /// than the start combo, every code from start to end inclusive is returned. Otherwise only
        /// the start code is returned. In assisted manufacturing neither combo exists and the list
        /// is empty.
        /// </summary>
        public List<string> GetWorkPiecesInputValue()
        {
            List<string> lWorkPieces = new List<string>();
            int selectedStartWorkPiece = 0;
            if (WindowInput.ContainsKey(eAddresses.WorkPiece.ToString()))
                selectedStartWorkPiece = (WindowInput[eAddresses.WorkPiece.ToString()] as InputDataComboBox).SelectedIndex;

            int selectedEndWorkPiece = 0;
            if (!isTurn && WindowInput.ContainsKey(eAddresses.WorkPieceEnd.ToString()))
                selectedEndWorkPiece = (WindowInput[eAddresses.WorkPieceEnd.ToString()] as InputDataComboBox).SelectedIndex;

            if (MachinePostProc.myParams.HideMultiWorkCoord)
            {
                selectedEndWorkPiece = 0;
                if (WindowInput.ContainsKey(eAddresses.WorkPieceEnd.ToString()))
                    (WindowInput[eAddresses.WorkPieceEnd.ToString()] as InputDataComboBox).SelectedIndex = 0;
            }

            // The end list is shifted by one for its "---" row, so end index e stands for start
            // index e-1. Start G54 (index 0) with end G56 (index 3) passes 3-1>0 and loops i=0..2,
            // giving G54, G55 and G56. Choosing the same code gives start+1-1, which is not
            // greater than start, so only one code is returned.
            if (selectedEndWorkPiece - 1 > selectedStartWorkPiece)
            {
                //first (---) is included
                for (int i = selectedStartWorkPiece; i < selectedEndWorkPiece; i++)
                {
                    var tmpWorkPieceItem = (WindowInput[eAddresses.WorkPiece.ToString()] as InputDataComboBox).GetItemAtIndex(i);
                    if (tmpWorkPieceItem is ComboListItemBase)
                    {
                        string tmpWorkPiece = (tmpWorkPieceItem as ComboListItemBase).Val.ToString();
                        lWorkPieces.Add(tmpWorkPiece);
                    }
                }

            }
            else if (WindowInput.ContainsKey(eAddresses.WorkPiece.ToString()))
            {
                lWorkPieces.Add(WindowInput[eAddresses.WorkPiece.ToString()].NCWord);
            }
            return lWorkPieces;
        }

        protected void SetWorkCoordSysByComboBox(object sender, EventArgs e)
        {
            IJTextChangedEnabled = false;
            switch (((InputDataComboBox)sender).SelectedIndex)
            {
                case 1:
                    WindowInput["I"].NCValue = "0";//CenterX
                    WindowInput["J"].NCValue = "0";//CenterY
                    break;
                case 2:
                    SetCornerThisAxis("X", "I", 1);//FrontLeftX
                    SetCornerThisAxis("Y", "J", 1);//FrontLeftY
                    break;
                case 3:
                    SetCornerThisAxis("X", "I", 1);//LeftCenterX
                    WindowInput["J"].NCValue = "0";//LeftCenterY
                    break;
                case 4:
                    SetCornerThisAxis("X", "I", 1);//RearLeftX
                    SetCornerThisAxis("Y", "J", -1);//RearLeftY
                    break;
                case 5:
                    WindowInput["I"].NCValue = "0";//RearCenterX
                    SetCornerThisAxis("Y", "J", -1);//RearCenterY
                    break;
                case 6:
                    SetCornerThisAxis("X", "I", -1);//RearRightX
                    SetCornerThisAxis("Y", "J", -1);//RearRightY
                    break;
                case 7:
                    SetCornerThisAxis("X", "I", -1);
                    WindowInput["J"].NCValue = "0";
                    break;
                case 8:
                    SetCornerThisAxis("X", "I", -1);//FrontRightX
                    SetCornerThisAxis("Y", "J", 1);//FrontRightY
                    break;
                case 9:
                    WindowInput["I"].NCValue = "0";//FrontCenterX
                    SetCornerThisAxis("Y", "J", 1);//FrontCenterY
                    break;
                case 0:
                    //Custom
                    break;
            }
            if (GetNCWord(eAddresses.Start_WorkPiece.ToString()) == eAddresses.Custom.ToString())
            {
                WindowInput["I"].Visible = true;
                WindowInput["J"].Visible = true;
                WindowInput["K"].Visible = true;
            }
            IJTextChangedEnabled = true;
        }

        /// <summary>
        /// Writes K for the chosen Z plane preset. Top gives 0. The middle uses sign 1, giving
        /// -Z/2. The bottom uses sign 2, which gives 2*(-Z)/2 = -Z. With Z=30, middle is -15 and
        /// bottom is -30.
        /// </summary>
        protected void SetPlaneByComboBox(object sender, EventArgs e)
        {
            KTextChangedEnabled = false;
            switch (((InputDataComboBox)sender).SelectedIndex)
            {
                case 1:
                    {
                        WindowInput["K"].NCValue = "0";//OnTopZ
                        break;
                    }
                case 2:
                    {
                        SetCornerThisAxis("Z", "K", 1);//InTheMiddleZ
                        break;
                    }
                case 3:
                    {
                        SetCornerThisAxis("Z", "K", 2);//OnBottomZ
                        break;
                    }
                case 0:
                    {
                        //Custom
                        break;
                    }
            }
            KTextChangedEnabled = true;
        }

        /// <summary>
        /// Puts the work origin at the front-left corner of a square stock on the top face. X=100
        /// and Y=60 give I=-50, J=-30 and K=0.
        /// </summary>
        protected void SetWorkCoordSysToCorner_Click(object sender, EventArgs e)
        {
            SetCornerThisAxis("X", "I");
            SetCornerThisAxis("Y", "J");
            WindowInput["K"].NCValue = "0";
        }

        /// <summary>
        /// Writes -size/2 into the offset address, but only when the size parses to a positive
        /// number. An empty or unparseable size leaves the offset unchanged, because the exception
        /// is swallowed.
        /// </summary>
        private void SetCornerThisAxis(string axis, string workPos)
        {
            try
            {
                if (WindowInput[axis].NCValue != "")
                {
                    double val = Convert.ToDouble(WindowInput[axis].NCValue, nfi);
                    if (val > 0)
                        WindowInput[workPos].NCValue = Reader.CommaToDot(-val / 2);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same as the two-argument overload, with the result multiplied by sign. The sign picks
        /// the side of the stock, or a factor of 2 for the full size, as SetPlaneByComboBox uses
        /// for the bottom plane.
        /// </summary>
        private void SetCornerThisAxis(string axis, string workPos, int sign)
        {
            try
            {
                if (WindowInput[axis].NCValue != "")
                {
                    double val = Convert.ToDouble(WindowInput[axis].NCValue, nfi);
                    if (val > 0)
                        WindowInput[workPos].NCValue = Reader.CommaToDot(sign * (-val) / 2);
                }
            }
            catch (Exception)
            {
            }
        }

        private void TypeCombo_InputChangeValue(object sender, EventArgs e)
        {
            object selItem = (sender as InputDataComboBox).SelectedItem;
            if (selItem != null)
            {
                int typeInt = (sender as InputDataComboBox).SelectedIndex;
                if (selItem is ComboListItemBase)
                {
                    ComboListItemBase typeComoItem = selItem as ComboListItemBase;
                    if (typeComoItem.Val.ToString() == eStockCode.G2902.ToString())
                    {
                        if (!isTurn)
                        {
                            WindowInput["I"].HelpImage = "G2902_I";
                            WindowInput["J"].HelpImage = "G2902_J";
                        }
                        WindowInput["K"].HelpImage = "G2902_K";
                    }
                    else if (typeComoItem.Val.ToString() == eStockCode.G2905.ToString())
                    {
                        if (!isTurn)
                        {
                            WindowInput["I"].HelpImage = "G2905_I";
                            WindowInput["J"].HelpImage = "G2905_J";
                        }
                        WindowInput["K"].HelpImage = "G2905_K";
                    }
                    SetStockVisible(typeInt);
                }
            }
        }

        /// <summary>
        /// Runs on a committed selection. Choosing STL opens a file dialog in the NC file's
        /// directory and writes the chosen name into the file name box. A cancelled dialog puts
        /// whatever FileName the dialog wrapper holds there.
        /// </summary>
        private void TypeCombo_InputChangeCommittedValue(object sender, EventArgs e)
        {
            //STL file
            object selItem = (sender as InputDataComboBox).SelectedItem;
            if (selItem is ComboListItemBase)
            {
                ComboListItemBase typeComoItem = selItem as ComboListItemBase;
                if (typeComoItem.Val.ToString() == eStockCode.STL.ToString())
                {
                    DialogResult retDlg = DialogResult.None;
                    var tmpDir = GetActualmyNCTFileDirectoryName();
                    string errStr = "";
                    var openFile = new MachinePostProc.lorleToOpenFile(CommonText.TextFilesFilterStl, ref retDlg, tmpDir, ref errStr, true);
                    SendErrMsg(errStr);
                    WindowInput[eStockCode.STLFile.ToString()].Enabled = false; // Prevent a second file dialog opening when switching back to "StockNone"
                    WindowInput[eStockCode.STLFile.ToString()].NCValue = openFile.FileName;
                }
            }
        }

        /// <summary>
        /// Shows the inputs that belong to the stock index, using the order of GetStockComboList.
        /// Every non-zero index starts from all inputs hidden, so an index with no case, such as
        /// -1, ends up with everything hidden. The drawing is refreshed afterwards in every case.
        /// </summary>
        private void SetStockVisible(int selectedIndex)
        {
            if (selectedIndex != 0)
                SetAllInputsInvisible();

            switch (selectedIndex)
            {
                case 0:
                    SetAllInputsInvisible();
                    break;
                case 1:
                    WindowInput["X"].Visible = true;
                    WindowInput["Y"].Visible = true;
                    WindowInput["Z"].Visible = true;
                    WindowInput["D"].Visible = false;
                    WindowInput["H"].Visible = false;
                    if (!isTurn)
                    {
                        WindowInput["I"].Visible = true;
                        WindowInput["J"].Visible = true;
                    }
                    WindowInput["K"].Visible = true;
                    WindowInput[eStockCode.STLFile.ToString()].Visible = false;
                    WindowInput[ESubPAddresses.FeatureCombo.ToString()].Visible = false;
                    WindowInput[eAddresses.SetAsWorkOffsetZ.ToString()].Visible = false;
                    if (!isTurn)
                    {
                        WindowInput[eAddresses.CylDir.ToString()].Visible = false;
                        WindowInput[eAddresses.Start_WorkPiece.ToString()].Visible = true;
                    }
                    WindowInput[eAddresses.Start_Plane.ToString()].Visible = true;
                    break;
                // Cylinder stock: the XY preset combo stays hidden, because the call at the top of
                // this method hid it and this case does not show it again.
                case 2:
                    WindowInput["X"].Visible = false;
                    WindowInput["Y"].Visible = false;
                    WindowInput["Z"].Visible = false;
                    WindowInput["D"].Visible = true;
                    WindowInput["H"].Visible = true;
                    if (!isTurn)
                    {
                        WindowInput["I"].Visible = true;
                        WindowInput["J"].Visible = true;
                    }
                    WindowInput["K"].Visible = true;
                    WindowInput[eStockCode.STLFile.ToString()].Visible = false;
                    WindowInput[ESubPAddresses.FeatureCombo.ToString()].Visible = false;
                    WindowInput[eAddresses.SetAsWorkOffsetZ.ToString()].Visible = false;
                    if (!isTurn)
                    {
                        WindowInput[eAddresses.CylDir.ToString()].Visible = true;
                    }
                    WindowInput[eAddresses.Start_Plane.ToString()].Visible = false;
                    break;
                // STL stock: only the offsets and the file name are shown, and the file name stays
                // read-only so that it only changes through the file dialog.
                case 3:
                    WindowInput["X"].Visible = false;
                    WindowInput["Y"].Visible = false;
                    WindowInput["Z"].Visible = false;
                    WindowInput["D"].Visible = false;
                    WindowInput["H"].Visible = false;
                    if (!isTurn)
                    {
                        WindowInput["I"].Visible = true;
                        WindowInput["J"].Visible = true;
                    }
                    WindowInput["K"].Visible = true;
                    WindowInput[eStockCode.STLFile.ToString()].Visible = true;
                    WindowInput[eStockCode.STLFile.ToString()].Enabled = false; //readonly field
                    WindowInput[ESubPAddresses.FeatureCombo.ToString()].Visible = false;
                    WindowInput[eAddresses.SetAsWorkOffsetZ.ToString()].Visible = false;
                    if (!isTurn)
                    {
                        WindowInput[eAddresses.CylDir.ToString()].Visible = false;
                    }
                    WindowInput[eAddresses.Start_Plane.ToString()].Visible = false;
                    break;
                // DXF stock: the size comes from the selected feature, so only Z (the height) is
                // shown, along with the feature combo. Whether K and the work offset switch appear
                // depends on machine parameters.
                case 4:
                    WindowInput["X"].Visible = false;
                    WindowInput["Y"].Visible = false;
                    WindowInput["Z"].Visible = true;
                    WindowInput["D"].Visible = false;
                    WindowInput["H"].Visible = false;
                    if (!isTurn)
                    {
                        WindowInput["I"].Visible = false;
                        WindowInput["J"].Visible = false;
                    }
                    WindowInput["K"].Visible = !MachinePostProc.myParams.HideKInDXFStock;
                    WindowInput[eStockCode.STLFile.ToString()].Visible = false;
                    WindowInput[ESubPAddresses.FeatureCombo.ToString()].Visible = true;
                    WindowInput[eAddresses.SetAsWorkOffsetZ.ToString()].Visible = MachinePostProc.myParams.ShowSetAsWorkOffsetZ;
                    if (!isTurn)
                    {
                        WindowInput[eAddresses.CylDir.ToString()].Visible = false;
                    }
                    WindowInput[eAddresses.Start_Plane.ToString()].Visible = false;
                    break;
            }
            RefreshDrawingInput(WindowInput);
        }

        private void SetAllInputsInvisible()
        {
            WindowInput["X"].Visible = false;
            WindowInput["Y"].Visible = false;
            WindowInput["Z"].Visible = false;
            WindowInput["D"].Visible = false;
            WindowInput["H"].Visible = false;
            if (!isTurn)
            {
                WindowInput["I"].Visible = false;
                WindowInput["J"].Visible = false;
            }
            WindowInput["K"].Visible = false;
            WindowInput[eStockCode.STLFile.ToString()].Visible = false;
            WindowInput[ESubPAddresses.FeatureCombo.ToString()].Visible = false;
            WindowInput[eAddresses.SetAsWorkOffsetZ.ToString()].Visible = false;
            if (!isTurn)
            {
                WindowInput[eAddresses.CylDir.ToString()].Visible = false;
                WindowInput[eAddresses.Start_WorkPiece.ToString()].Visible = false;
            }
            WindowInput[eAddresses.Start_Plane.ToString()].Visible = false;
        }

        private void SetSTLFileWidth()
        {
            if (WindowInput[eStockCode.STLFile.ToString()].NCWord != "")
            {
                double minX = 0.0, maxX = 0.0, minY = 0.0, maxY = 0.0, minZ = 0.0, maxZ = 0.0;
                string errStr = "";
                string stlFileName = GetActualmyNCTFileDirectoryName() + "\\" + WindowInput[eStockCode.STLFile.ToString()].NCValue;
                int stockDir = -1;
                if (GetStlStockValuesFromFile(stlFileName, ref stockDir, ref minX, ref maxX, ref minY, ref maxY, ref minZ, ref maxZ, ref errStr))
                {
                    WindowInput["I"].HelpTxt = GenerateSTLDataHelpText(FirstAxis, minX, maxX);
                    WindowInput["J"].HelpTxt = GenerateSTLDataHelpText(SecondAxis, minY, maxY);
                    WindowInput["K"].HelpTxt = GenerateSTLDataHelpText(WorkingAxis, minZ, maxZ);
                }
                else
                {
                    string errStrN = WindowInput[eStockCode.STLFile.ToString()].NCValue + ": " + "Reading STL file data error";
                    myMessage.SetMessage(PanelName, errStrN, 600);
                    ShowMessageBoxEventFire(this, new EventArgs(), PanelName, errStrN);
                }
            }
        }

        /// <summary>
        /// Each part goes on its own line after the file name. Width is rounded by Reader.Rounder
        /// before formatting.
        /// </summary>
        private string GenerateSTLDataHelpText(string axis, double minAx, double maxAx)
        {
            string fileStr = WindowInput[eStockCode.STLFile.ToString()].NCValue;
            double width = Reader.Rounder(maxAx - minAx);
            fileStr += "\r\n" + axis + " " + lorleToLang.Geometry_Width + ": " + Reader.CommaToDot(width);
            fileStr += "\r\n" + lorleToLang.MaxValue + ": " + Reader.CommaToDot(maxAx);
            fileStr += "\r\n" + lorleToLang.MinValue + ": " + Reader.CommaToDot(minAx);
            return fileStr;
        }

        /// <summary>
        /// Writes the panel's NC header: the start work coordinate word, the unit word and a G90
        /// line, followed by the stock line from GetSelectedStockCode.
        /// </summary>
        public override string GetPanelNCCode(int panelId, GenerateNCData genData)
        {
            string nc = "";
            nc += GetNCWordWithSpace(eAddresses.WorkPiece.ToString());
            nc += GetNCWordWithSpace(eAddresses.DataInput.ToString());
            nc += "G90\r\n";
            nc = nc + GetSelectedStockCode() + "\r\n";

            return nc;
        }

        /// <summary>
        /// Produces work-offset Z code only when the switch is on, the stock is DXF, the machine
        /// parameter allows it and a work coordinate combo exists (none in assisted manufacturing).
        /// The Z input is used as the shift. A line break is added only when
        /// code was generated.
        /// </summary>
        public string SetAsWorkOffsetZCode()
        {
            string WorkPieceOffset = "";

            // Add WorkpieceZero Code Command if DXF
            if ((WindowInput[eAddresses.SetAsWorkOffsetZ.ToString()] as InputDataSwitch).Checked == true && GetNCWord(eAddresses.Stock.ToString()) == eStockCode.DXF.ToString()
                && MachinePostProc.myParams.ShowSetAsWorkOffsetZ && WindowInput.ContainsKey(eAddresses.WorkPiece.ToString()))
            {
                var gws = new GenerateWSetCode();
                var workPiece = WindowInput[eAddresses.WorkPiece.ToString()].NCWord;
                var zShift = GetNCValue("Z");
                WorkPieceOffset += gws.GetWZGCode(workPiece, zShift);
                if (WorkPieceOffset != "")
                {
                    WorkPieceOffset = WorkPieceOffset + "\r\n";
                }
            }
            return WorkPieceOffset;
        }

        /// <summary>
        /// Builds the stock line from the selected stock type: size words for G2902 and G2905, a
        /// G2902 line with the file name in angle brackets for STL, and feature-based text for DXF.
        /// Offsets I, J and K are appended for every non-empty type except DXF, which adds its own
        /// K. Marker and ZMeas text follows when those features are enabled.
        /// </summary>
        private string GetSelectedStockCode()
        {
            string stockCode = "";
            string stockType = GetNCWord(eAddresses.Stock.ToString());
            switch (stockType)
            {
                case "G2902":
                    stockCode += GetNCWordWithSpace(eAddresses.Stock.ToString());
                    // G2902
                    stockCode += GetNCWordWithSpace("X");
                    // X
                    stockCode += GetNCWordWithSpace("Y");
                    // Y
                    stockCode += GetNCWordWithSpace("Z");
                    // Z
                    break;

                case "G2905":
                    stockCode += GetNCWordWithSpace(eAddresses.Stock.ToString());
                    // G2905
                    stockCode += GetNCWordWithSpace("D");
                    // D
                    stockCode += GetNCWordWithSpace("H");
                    // H
                    stockCode += GetNCWordWithSpace(eAddresses.CylDir.ToString());
                    // C direction
                    break;

                case "STL":
                    // insert stock file
                    if (GetNCWord(eStockCode.STLFile.ToString()) != "")
                        // in case cancel on file search
                        stockCode = stockCode + eStockCode.G2902.ToString() + " <" + GetNCValue(eStockCode.STLFile.ToString()) + "> ";
                    break;

                case "DXF":
                    stockCode += GetDXFStockCode();
                    break;

                case "":
                    // Stock is empty => Do nothing
                    break;
            }
            // K is added without a trailing space, so it ends the offset words.
            if (stockType != "DXF" && stockType != "")
            {
                // insert work coordinate system of stock
                stockCode += GetNCWordWithSpace("I");
                stockCode += GetNCWordWithSpace("J");
                stockCode += GetNCWord("K");
            }

            if (MachinePostProc.myParams.FeatureMarker)
            {
                var mca = new MarkerCamera(FirstAxis, SecondAxis, OrigoPoint);
                // Drops the first character of the start work coordinate value, so "G54" becomes
                // "54".
                string progName = GetNCValue(eAddresses.WorkPiece.ToString()).Substring(1); // work Coord without G
                string errStr = "";
                stockCode += mca.GetMarkerFileCode(FeatureList, FullDXFGraphObjList, progName, ref errStr);
                SendErrMsg(errStr);
                // ZMeas file for zmeas                
                if (MachinePostProc.myParams.FetureZMeas)
                {
                    errStr = "";
                    stockCode += mca.GetZMeasFileCode(FeatureList, FullDXFGraphObjList, progName, ref errStr);
                    SendErrMsg(errStr);
                }
            }
            return stockCode;
        }

        /// <summary>
        /// Writes a stock line only when the selected feature has exactly one separated geometry
        /// and it is a rectangle or a circle; otherwise it returns an empty string. A rectangle
        /// gives, for example, "G2902 X100 Y60 I0 J0 Z30 K0", and a circle gives "G2905 D80 I0 J0
        /// H30 K0", where the value of Z becomes H.
        /// </summary>
        private string GetDXFStockCode()
        {
            string stockCode = "";
            InputDataFeature inputFeature = GetSelectedFeature();
            if (inputFeature != null && inputFeature.SeparatedGeometries != null && inputFeature.SeparatedGeometries.Count == 1)
            {
                if (inputFeature.GeometryType == InputDataFeature.EGeometryTypes.RechTangle)
                {
                    stockCode = stockCode + eStockCode.G2902.ToString() + " ";
                    stockCode += GetXYIJStockCodeFormFeature(inputFeature);
                    stockCode = stockCode + " " + GetNCWord("Z") + " ";
                }
                else if (inputFeature.GeometryType == InputDataFeature.EGeometryTypes.Circle)
                {
                    stockCode = stockCode + eStockCode.G2905.ToString() + " ";
                    stockCode += GetDStockCodeFormFeature(inputFeature);
                    stockCode += GetXYIJStockCodeFormFeature(inputFeature);
                    stockCode = stockCode + " H" + GetNCValue("Z") + " ";
                }

                if (stockCode != "")
                {
                    stockCode = stockCode + GetNCWord("K") + "\r\n";
                }
            }
            return stockCode;
        }

        /// <summary>
        /// Takes the first radius found for the feature's geometry and doubles it: radius 40 gives
        /// "D80". If no radius is found, the result is empty and the G2905 line has no D word.
        /// </summary>
        private string GetDStockCodeFormFeature(InputDataFeature inpFea)
        {
            string diameter = "";
            CalcGrapObj trGrap = new CalcGrapObj(FirstAxis, SecondAxis, OrigoPoint);
            FeatureGeometries fg = new FeatureGeometries(OrigoPoint);
            var list = trGrap.GetThisGraphObjListRadius(inpFea.GeometryList, FullDXFGraphObjList);
            if (list.Count > 0)
            {
                double tmpD = list[0] * 2;

                diameter = "D" + Reader.CommaToDot(tmpD.ToString());
            }
            return diameter;
        }

        private string GetXYIJStockCodeFormFeature(InputDataFeature inpFea)
        {
            string includeStr = "";
            CalcGrapObj trGrap = new CalcGrapObj(FirstAxis, SecondAxis, OrigoPoint);
            FeatureGeometries fg = new FeatureGeometries(OrigoPoint);
            DoublePoint min = new DoublePoint();
            DoublePoint max = new DoublePoint();
            DoublePoint width = new DoublePoint();
            if (inpFea.GeometryType == InputDataFeature.EGeometryTypes.RechTangle)
                fg.GetRechTangledata(ref min, ref max, ref width, inpFea.SeparatedGeometries[0], FullDXFGraphObjList);

            else if (inpFea.GeometryType == InputDataFeature.EGeometryTypes.Circle)
            {
                var radList = trGrap.GetThisGraphObjListRadius(inpFea.GeometryList, FullDXFGraphObjList);
                if (radList.Count > 0)
                {
                    double radius = radList[0];
                    min.X = -radius;
                    min.Y = -radius;
                    max.X = radius;
                    max.Y = radius;
                }
            }
            double origX = Reader.ToDoubleFromString(OrigoPoint[0].Value);
            double origY = Reader.ToDoubleFromString(OrigoPoint[1].Value);

            double I = Reader.Rounder(origX - (max.X + min.X) / 2);
            double J = Reader.Rounder(origY - (max.Y + min.Y) / 2);

            string sI = Reader.CommaToDot(I);
            string sJ = Reader.CommaToDot(J);

            if (inpFea.GeometryType == InputDataFeature.EGeometryTypes.RechTangle)
                includeStr += "X" + width.X + " Y" + width.Y;

            includeStr += " I" + sI + " J" + sJ;
            includeStr = Reader.CommaToDot(includeStr);
            return includeStr;
        }

        /// <summary>
        /// Sets importmode around the base import so the IJ and K handlers neither switch presets
        /// to Custom nor redraw for each value loaded. Afterwards the STL file box is disabled
        /// again so it stays read-only.
        /// </summary>
        public override void SetWindowInputs(List<string> nCCode, int startLineId, int endlineId, string iFileName)
        {
            importmode = true;
            base.SetWindowInputs(nCCode, startLineId, endlineId, iFileName);
            WindowInput[eStockCode.STLFile.ToString()].Enabled = false;
            importmode = false;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // Each time the panel is shown, the input visibility is reapplied from the current
            // stock index, which restores the right set of inputs for that stock.
            if (Visible)
            {
                if (WindowInput != null)
                {
                    if (WindowInput.ContainsKey(eAddresses.Stock.ToString()))
                    {
                        int typeInt = (WindowInput[eAddresses.Stock.ToString()] as InputDataComboBox).SelectedIndex;
                        SetStockVisible(typeInt);
                    }
                }
            }
        }
        

        public void RemoveIJTextChangedEvent(string iAddress)
        {
            if (WindowInput.ContainsKey(iAddress) && WindowInput[iAddress] is InputDataTextBox)
            {
                (WindowInput[iAddress] as InputDataTextBox).InputFocusValue -= IJ_InputFocusValue;
                (WindowInput[iAddress] as InputDataTextBox).InputTextChangedValue -= IJ_InputTextChangedValue;
            }
        }

        public void RemoveKTextChangedEvent(string iAddress)
        {
            if (WindowInput.ContainsKey(iAddress) && WindowInput[iAddress] is InputDataTextBox)
            {
                (WindowInput[iAddress] as InputDataTextBox).InputFocusValue -= K_InputFocusValue;
                (WindowInput[iAddress] as InputDataTextBox).InputTextChangedValue -= K_InputTextChangedValue;
            }
        }

        /// <summary>
        /// Removes the visibility handler and the IJ and K handlers from every box that AddControls
        /// subscribed (X, Y, D, I, J and Z, H, K) before the base disposal runs.
        /// </summary>
        public override void myDispose()
        {
            VisibleChangedValue -= StartDefaults_VisibleChangedValue;
            if (WindowInput != null)
            {
                RemoveIJTextChangedEvent("X");
                RemoveIJTextChangedEvent("Y");
                RemoveIJTextChangedEvent("D");
                RemoveIJTextChangedEvent("I");
                RemoveIJTextChangedEvent("J");
                RemoveKTextChangedEvent("Z");
                RemoveKTextChangedEvent("H");
                RemoveKTextChangedEvent("K");
            }
            base.myDispose();
        }
    }
}
