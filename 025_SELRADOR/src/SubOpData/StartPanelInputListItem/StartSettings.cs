/*
 * Builds the start-of-program settings panel and turns its inputs into NC words for other code to
 * query. AddControls registers only the controls that fit the machine: a single rapid-plane field
 * on a non-turn control, or two coordinate pairs switched by a coordinate-system combo on a turn
 * control. It also adds stop options, an optional Z/W choice, a tester-only rapid-plane switch and
 * two hidden version fields that reset themselves to computed values. Event handlers keep
 * visibility, required flags and the static isWSelected in step with the user's choices. Getters
 * such as GetRapidPositionInputValue, GetStopValue and WorkWithW read WindowInput afterwards, so
 * they rely on AddControls having run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using SELRADOR.InputData;
using SELRADOR.MainCtrls;
using SELRADOR.MachinePostProc;
using SELRADOR;
using AlnoTo.Parameters;
using AlnoTo.Channel;

namespace SELRADOR.SubOpData.StartPanelInputListItem
{
    class StartSettings : SubOpDataBase
    {
        #region Enums
        /// <summary>
        /// Each member's ToString() is used as a WindowInput key. AddControls here registers
        /// controls only for OptimizedRapidPlane, MovingPoint, setToolChangePoint, WorkWParalell,
        /// NcVersion and lorleToVersion.
        /// </summary>
        public enum eAddresses
        {
            LengthCorrection,
            BackPosition,
            ProgEnd,
            MovingPoint,
            lorleToVersion,
            setToolChangePoint,
            usedConfigName,
            WorkWParalell,
            NcVersion,
            OptimizedRapidPlane
        }
        /// <summary>
        /// StopWhen and StopType are the keys of the two stop combos; the other members serve only
        /// as the NC values of their list items.
        /// </summary>
        public enum eStopAddresses
        {
            StopWhen,
            StopType,
            M0,
            M1,
            H3006,
            Tool,
            No,
            OP,
            SubOp,
            OH3006

        }
        #endregion
        public StartSettings(SubPanelCtor iSpCtor)            
            : base(iSpCtor, false)
        {
        }
        /// <summary>
        /// Static, so it is shared by every StartSettings instance and holds whatever the most
        /// recently changed Z/W combo set. It is true only while that combo's NCValue equals "W".
        /// </summary>
        public static bool isWSelected = false;
        public override string SubOperationId { get { return "Parameters"; } }
        public override void AddControls(bool iEnabled)
        {
            // The switch exists only when the tester flag is set; OptimizedRapidPos returns false
            // whenever it is absent.
            if (MachinePostProc.myParams.mySELRADORTester)
            {
                InputDataSwitch eSwitch = new InputDataSwitch(eAddresses.OptimizedRapidPlane.ToString(),
                lorleToLang.RapidPlaneOptimize, InputDataBase.eLinkType.NCNOTDirectAddress,
                InputDataBase.eTagType.Geometry, "lorleTo_LOGO", "lorleTo_LOGO",
                lorleToLang.RapidPlaneOptimizeOn, lorleToLang.RapidPlaneOptimizeOff, false);
                AddInputControl(eSwitch);

            }

            // A turn control gets two coordinate pairs. "#1"/"X" hold the machine-coordinate (G53)
            // rapid position, and "#12"/"X2" hold the workpiece one.
            // MovingPoint_SelectedItemChanged shows and requires only the pair that matches the
            // selected coordinate system.
            if (MachinePostProc.MachineData.GetControlisTurn())
            {
                InputDataTextBox eRapidPositionTurn = new InputDataTextBox("#1", WorkingAxis + " " + lorleToLang.RapidPlane, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Geometry, false, false, false, false, false, "corrpos_turn", lorleToLang.Tool_CorrectionPosHelpText + "\r\n" + lorleToLang.DefaultValue + " " + lorleToLang.Tool_NotMoving, InputDataTextBox.eValueType.DoubleAny);
                AddInputControl(eRapidPositionTurn);
                InputDataTextBox eRapidPosition = new InputDataTextBox("X", FirstAxis + " " + lorleToLang.RapidPlane, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Geometry, false, false, false, false, false, "corrpos_turn", lorleToLang.Tool_CorrectionPosHelpText + "\r\n" + lorleToLang.DefaultValue + " " + lorleToLang.Tool_NotMoving, InputDataTextBox.eValueType.DoubleAny);
                AddInputControl(eRapidPosition);
                InputDataTextBox eRapidPositionTurn2 = new InputDataTextBox("#12", WorkingAxis + " " + lorleToLang.RapidPlane, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Geometry, false, false, false, false, false, "corrpos_turn2", lorleToLang.Tool_CorrectionPosHelpText + "\r\n" + lorleToLang.DefaultValue + " " + lorleToLang.Tool_NotMoving, InputDataTextBox.eValueType.DoubleAny);
                AddInputControl(eRapidPositionTurn2);
                InputDataTextBox eRapidPosition2 = new InputDataTextBox("X2", FirstAxis + " " + lorleToLang.RapidPlane, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Geometry, false, false, false, false, false, "corrpos_turn2", lorleToLang.Tool_CorrectionPosHelpText + "\r\n" + lorleToLang.DefaultValue + " " + lorleToLang.Tool_NotMoving, InputDataTextBox.eValueType.DoubleAny);
                AddInputControl(eRapidPosition2);

                // Item order matters: index 0 is the workpiece system and index 1 emits "G53". The
                // selection handler and GetRapidPositionInputValue test only for "G53", so any
                // other word counts as workpiece.
                InputDataComboBox eMovingPoint = new InputDataComboBox(
                    eAddresses.MovingPoint.ToString(),
                    lorleToLang.CoordinateSystem,
                    InputDataBase.eLinkType.NCDirectAddress,
                    InputDataBase.eTagType.Geometry,
                    new ComboListItemBase(lorleToLang.WorkpieceCoordinateSystem, StartDefaults.eAddresses.WorkPiece.ToString(), true, "corrpos_turn2", ""),
                    new ComboListItemBase(lorleToLang.MachineCoordSystem, "G53", true, "corrpos_turn", ""));
                AddInputControl(eMovingPoint);
                // The handler looks up setToolChangePoint, "#1", "X", "#12" and "X2", so it must
                // not run before the button below has been added.
                eMovingPoint.InputChangeValue += new InputDataComboBox.InputChangeEvent(MovingPoint_SelectedItemChanged);
                InputDataButton eSetToolChangePoint = new InputDataButton(eAddresses.setToolChangePoint.ToString(), lorleToLang.ToolChangePos, lorleToLang.Teach, "lorleTo_LOGO", lorleToLang.ToolChangePosHelpText);
                eSetToolChangePoint.InputBtnClickValue += new InputDataBase.BtnClickEvent(ToolChangeBtn_InputBtnClickValue);
                AddInputControl(eSetToolChangePoint);
                // Going through -1 makes setting index 0 a real change even if 0 was already
                // selected. The handler then applies the workpiece layout: "#12"/"X2" visible and
                // required, the teach button and "#1"/"X" hidden.
                eMovingPoint.SelectedIndex = -1;
                eMovingPoint.SelectedIndex = 0;
            }
            else
            {
                // Without a turn control only the working-axis rapid plane "#1" exists.
                // GetRapidPositionInputValue then reads "#1" without a ContainsKey check, which
                // relies on every branch of this method adding it.
                InputDataTextBox eRapidPosition = new InputDataTextBox("#1", WorkingAxis + " " + lorleToLang.RapidPlane, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Geometry, false, false, false, false, false, "corrpos", lorleToLang.Tool_CorrectionPosHelpText + "\r\n" + lorleToLang.DefaultValue + lorleToLang.Tool_NotMoving, InputDataTextBox.eValueType.DoubleAny);
                AddInputControl(eRapidPosition);
            }
            // Offered only on a non-turn control whose parallel axis name starts with "W". The
            // item values "0" and "1" are what WorkWithW compares against.
            if (WorkingAxisAndParallelAreAvailable())
            {
                InputDataComboBox eWorkZorW = new InputDataComboBox(eAddresses.WorkWParalell.ToString(), lorleToLang.WorkZorW, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Geometry,
                                                                    new ComboListItemBase("Z", "0", true, "lorleTo_LOGO", ""),
                                                                    new ComboListItemBase("W", "1", true, "lorleTo_LOGO", ""));
                AddInputControl(eWorkZorW);
                eWorkZorW.InputChangeValue += new InputDataComboBox.InputChangeEvent(WParallelWork_SelectedItemChanged);
            }

            // The maximum-spindle control is added for turn or mill-turn machines unless assisted
            // manufacturing is on. GetNCLine later appends whatever GetMaxSpindle produces.
            if (MachinePostProc.MachineData.GetControlisTurn() || MachinePostProc.MachineData.GetMillTurnValue())
            {
                if (!MachinePostProc.myParams.AssistedManufacturing)
                    GetMaxSpindleControl("Spindle_Turn_M3");
            }

            // StopWhen supplies the address and StopType the value of the word built by
            // GetStopValue. For example, Tool with M1 gives Address "Tool" and Value "M1", if
            // NCWord returns the item values.
            InputDataComboBox eModalMovingPoint = new InputDataComboBox(
                eStopAddresses.StopWhen.ToString(),
                lorleToLang.StopAt,
                InputDataBase.eLinkType.NCDirectAddress,
                InputDataBase.eTagType.Geometry,
                new ComboListItemBase(lorleToLang.Never, eStopAddresses.No.ToString(), true, "Stop_No", lorleToLang.StopAtNeverHelpText),
                new ComboListItemBase(lorleToLang.Tool, eStopAddresses.Tool.ToString(), true, "Stop", lorleToLang.StopAtToolChangeHelpText),
                new ComboListItemBase(lorleToLang.SubOperation, eStopAddresses.SubOp.ToString(), true, "Stop", lorleToLang.StopAtSubOpHelpText));
            AddInputControl(eModalMovingPoint);

            InputDataComboBox eWithM = new InputDataComboBox(
                eStopAddresses.StopType.ToString(),
                lorleToLang.StopType,
                InputDataBase.eLinkType.NCDirectAddress,
                InputDataBase.eTagType.Geometry,
                new ComboListItemBase(eStopAddresses.M0.ToString(), eStopAddresses.M0.ToString(), true, "Stop", lorleToLang.StopM0Helptext),
                new ComboListItemBase(eStopAddresses.M1.ToString(), eStopAddresses.M1.ToString(), true, "Stop", lorleToLang.StopM1Helptext),
                new ComboListItemBase("#3006", eStopAddresses.H3006.ToString(), true, "Stop", lorleToLang.StopH3006Helptext),
                new ComboListItemBase("/#3006", eStopAddresses.OH3006.ToString(), true, "Stop", lorleToLang.StopOH3006Helptext));
            AddInputControl(eWithM);

            // A hidden, non-direct field that carries the product version string rather than user
            // input.
            InputDataTextBox eNCTVersion = new InputDataTextBox(
                eAddresses.NcVersion.ToString(),
                eAddresses.NcVersion.ToString(),
                InputDataBase.eLinkType.NCNOTDirectAddress,
                InputDataBase.eTagType.Geometry,
                false,
                false,
                true,
                true,
                false,
                "corrpos",
                eAddresses.NcVersion.ToString(),
                InputDataTextBox.eValueType.All);
            eNCTVersion.Visible = false;
                                    
            // The handler is attached before NCValue is assigned. The comparison inside it stops
            // the assignment from writing again once the value already matches GetNCVerNr().
            eNCTVersion.InputTextChangedValue += new InputDataTextBox.InputTextChangedEvent(NCVersion_InputTextChangedValue);
            AddInputControl(eNCTVersion);
            eNCTVersion.NCValue = GetNCVerNr();
            InputDataTextBox eSControllerVersion = new InputDataTextBox(
                eAddresses.lorleToVersion.ToString(),
                eAddresses.lorleToVersion.ToString(),
                InputDataBase.eLinkType.NCNOTDirectAddress,
                InputDataBase.eTagType.Geometry,
                false,
                false,
                true,
                true,
                false,
                "corrpos",
                eAddresses.lorleToVersion.ToString(),
                InputDataTextBox.eValueType.All);
            eSControllerVersion.Visible = false;
            eSControllerVersion.InputTextChangedValue += new InputDataTextBox.InputTextChangedEvent(Version_InputTextChangedValue);
            AddInputControl(eSControllerVersion);
            // Same self-resetting pattern as NcVersion: any edit to this hidden field is
            // overwritten with GetVerNr().
            eSControllerVersion.NCValue = GetVerNr();
            // The base call always passes true here, independent of iEnabled.
            base.AddControls(true);
            // Drawn at once when the panel is already shown. Otherwise
            // StartSettings_VisibleChanged draws it when it becomes visible.
            if(Visible)
                RefreshDrawingInput(WindowInput);
            // Removed again in myDispose; removal works because delegates built from the same
            // instance method compare equal.
            VisibleChangedValue += new VisibleChanged(StartSettings_VisibleChanged);

        }

        private void WParallelWork_SelectedItemChanged(object sender, EventArgs e)
        {
            if (WindowInput[eAddresses.WorkWParalell.ToString()].NCValue == "W")
            {
                isWSelected = true;
                return;
            }
            isWSelected = false;
        }

        private void StartSettings_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
                RefreshDrawingInput(WindowInput);
        }
        /// <summary>
        /// Teaches the G53 rapid position from the live machine position. The request is refused
        /// with a message while the channel's TEST state is 1.
        /// </summary>
        private void ToolChangeBtn_InputBtnClickValue(object sender, System.EventArgs e)
        {
            if (AlnoTo.Channel.State.ChMemState[OperationListData.myChannelIndex].TEST == 1)
            {
                SendErrMsg(lorleToLang.ToolChgPositionTestMsg);
                return;
            }
            // An axis id of -1 means the channel has no such base axis. The matching field is then
            // left untouched, so the 0 fallback is never written.
            int eXAxisId = AlnoTo.Parameters.Params.Channel[OperationListData.myChannelIndex].AxBaseX;
            int eZAxisId = AlnoTo.Parameters.Params.Channel[OperationListData.myChannelIndex].AxBaseZ;

            double eXMachPos = eXAxisId > -1 ? AlnoTo.Channel.Positions.AxPosAllData[eXAxisId].Machine_ActPos : 0;
            double eZMachPos = eZAxisId > -1 ? AlnoTo.Channel.Positions.AxPosAllData[eZAxisId].Machine_ActPos : 0;
            // X goes to "X" and Z goes to "#1", which is the machine-coordinate pair shown only
            // when G53 is selected. For example, a machine X position of 150.5 is written into "X"
            // after Reader.CommaToDot formats it.
            if (eXAxisId > -1)
                WindowInput["X"].NCValue = Reader.CommaToDot(eXMachPos);
            if (eZAxisId > -1)
                WindowInput["#1"].NCValue = Reader.CommaToDot(eZMachPos);
        }
        /// <summary>
        /// Exactly one coordinate pair is visible and required at a time. This keeps hidden fields
        /// from blocking validation and lets GetRapidPositionInputValue read the same pair the user
        /// sees.
        /// </summary>
        private void MovingPoint_SelectedItemChanged(object sender, System.EventArgs e)
        {
            if (WindowInput[eAddresses.MovingPoint.ToString()].NCWord == "G53")
            {
                WindowInput[eAddresses.setToolChangePoint.ToString()].Visible = true;
                WindowInput["#1"].Required = true;
                WindowInput["X"].Required = true;
                WindowInput["#12"].Required = false;
                WindowInput["X2"].Required = false;
                WindowInput["#1"].Visible = true;
                WindowInput["X"].Visible = true;
                WindowInput["#12"].Visible = false;
                WindowInput["X2"].Visible = false;


            }
            else
            {
                WindowInput[eAddresses.setToolChangePoint.ToString()].Visible = false;
                WindowInput["#1"].Required = false;
                WindowInput["X"].Required = false;
                WindowInput["#12"].Required = true;
                WindowInput["X2"].Required = true;
                WindowInput["#1"].Visible = false;
                WindowInput["X"].Visible = false;
                WindowInput["#12"].Visible = true;
                WindowInput["X2"].Visible = true;
            }
            if (Visible)
                RefreshDrawingInput(WindowInput);
        }
        /// <summary>
        /// The ContainsKey guard covers events raised before the control is registered. The
        /// inequality check stops the reassignment from looping through this handler again.
        /// </summary>
        private void Version_InputTextChangedValue(object sender, EventArgs e)
        {
            if (WindowInput.ContainsKey(eAddresses.lorleToVersion.ToString()))
            {
                if (WindowInput[eAddresses.lorleToVersion.ToString()].NCValue != GetVerNr())
                {
                    WindowInput[eAddresses.lorleToVersion.ToString()].NCValue = GetVerNr();
                }
            }
        }
        private void NCVersion_InputTextChangedValue(object sender, EventArgs e)
        {
            if (WindowInput.ContainsKey(eAddresses.NcVersion.ToString()))
            {
                if (WindowInput[eAddresses.NcVersion.ToString()].NCValue != GetNCVerNr())
                {
                    WindowInput[eAddresses.NcVersion.ToString()].NCValue = GetNCVerNr();
                }
            }
        }
        private void usedConfigName_InputTextChangedValue(object sender, EventArgs e)
        {
            if (WindowInput.ContainsKey(eAddresses.usedConfigName.ToString()))
            {
                if (WindowInput[eAddresses.usedConfigName.ToString()].NCValue != GetConfNm())
                {
                    WindowInput[eAddresses.usedConfigName.ToString()].NCValue = GetConfNm();
                }
            }
        }
        /// <summary>
        /// Uses the same condition as the Z/W combo in AddControls.
        /// </summary>
        private bool WorkingAxisAndParallelAreAvailable()
        {
            return !MachinePostProc.MachineData.GetControlisTurn() &&
                AxS.WorkingAxisParallel.StartsWith("W");
        }

        private string GetConfNm()
        {
            return null;
        }
        string GetVerNr() { return "3.3.6"; }
        /// <summary>
        /// The result is the product version number, the localized release-date label and the build
        /// time, each separated by a single space.
        /// </summary>
        private string GetNCVerNr()
        {
            return MachinePostProc.myParams.ProductVersionNr +
                " " +
                lorleToLang.ProductReleaseDateName +
                " " + MachinePostProc.myParams.ProductBuildTime;
        }
        /// <summary>
        /// This panel adds no words of its own to the NC line; it returns only what GetMaxSpindle
        /// produces.
        /// </summary>
        public override string GetNCLine(GenerateNCData genData)
        {
            string eInputDataText = "";
            return eInputDataText + GetMaxSpindle();
        }

        public override List<CNCWord> DecodeGeometryCode(List<CNCWord> nCCode)
        {
            return base.DecodeGeometryCode(nCCode);
        }
        /// <summary>
        /// Words are added in a fixed order: an optional G53, then the working axis, then the first
        /// axis. Empty fields are skipped.
        /// </summary>
        public List<CNCWord> GetRapidPositionInputValue()
        {
            List<CNCWord> eRapids = new List<CNCWord>();
            // Example for a turn control with G53 selected, "#1" = 100 and "X" = 50: the list
            // becomes G53, WorkingAxis 100, FirstAxis 50.
            if (MachinePostProc.MachineData.GetControlisTurn())
            {
                if (WindowInput.ContainsKey(eAddresses.MovingPoint.ToString()))
                    if (GetNCWord(eAddresses.MovingPoint.ToString()) == "G53")
                        eRapids.Add(new CNCWord() { Address = "G", Value = "53" });
                if (WindowInput.ContainsKey(eAddresses.MovingPoint.ToString()))
                {
                    if (GetNCWord(eAddresses.MovingPoint.ToString()) == "G53")
                    {
                        if (GetNCWord("#1") != "")
                            eRapids.Add(new CNCWord() { Address = WorkingAxis, Value = GetNCValue("#1") });
                        if (WindowInput.ContainsKey("X"))
                            if (GetNCWord("X") != "")
                                eRapids.Add(new CNCWord() { Address = FirstAxis, Value = GetNCValue("X") });
                    }
                }

                // With the workpiece system selected, no G word is added and the values come from
                // "#12" and "X2" under the same axis addresses.
                if (WindowInput.ContainsKey(eAddresses.MovingPoint.ToString()))
                {
                    if (GetNCWord(eAddresses.MovingPoint.ToString()) != "G53")
                    {
                        if (GetNCWord("#12") != "")
                            eRapids.Add(new CNCWord() { Address = WorkingAxis, Value = GetNCValue("#12") });
                        if (WindowInput.ContainsKey("X2"))
                            if (GetNCWord("X2") != "")
                                eRapids.Add(new CNCWord() { Address = FirstAxis, Value = GetNCValue("X2") });
                    }
                }
            }
            else
            {
                // A non-turn control contributes only the working-axis rapid plane.
                if (GetNCWord("#1") != "")
                    eRapids.Add(new CNCWord() { Address = WorkingAxis, Value = GetNCValue("#1") });
            }
            return eRapids;
        }

        /// <summary>
        /// Both combos are looked up without ContainsKey, so this must only be called after
        /// AddControls.
        /// </summary>
        public CNCWord GetStopValue()
        {
            return new CNCWord() { Address = WindowInput[eStopAddresses.StopWhen.ToString()].NCWord, Value = WindowInput[eStopAddresses.StopType.ToString()].NCWord };
        }

        public string GetProgramEndCode()
        {
            return "";
        }

        /// <summary>
        /// Returns false when the combo was never added, because the parallel axis is unavailable,
        /// or when Z ("0") is selected.
        /// </summary>
        public bool WorkWithW()
        {
            bool enable = false;
            if (WindowInput.ContainsKey(eAddresses.WorkWParalell.ToString()))
                if ((WindowInput[eAddresses.WorkWParalell.ToString()] as InputDataComboBox) != null)
                    enable = (WindowInput[eAddresses.WorkWParalell.ToString()] as InputDataComboBox).NCWord == "1";
            return enable;
        }

        /// <summary>
        /// Returns false unless the tester-only switch exists and is checked.
        /// </summary>
        public bool OptimizedRapidPos()
        {
            bool enable = false;
            if (WindowInput.ContainsKey(eAddresses.OptimizedRapidPlane.ToString()))
                if ((WindowInput[eAddresses.OptimizedRapidPlane.ToString()] as InputDataSwitch) != null)
                    enable = (WindowInput[eAddresses.OptimizedRapidPlane.ToString()] as InputDataSwitch).Checked;
            return enable;
        }

        /// <summary>
        /// Unsubscribes the handler added in AddControls before base cleanup runs.
        /// </summary>
        public override void myDispose()
        {
            VisibleChangedValue -= new VisibleChanged(StartSettings_VisibleChanged);
            base.myDispose();
        }
    }
}
