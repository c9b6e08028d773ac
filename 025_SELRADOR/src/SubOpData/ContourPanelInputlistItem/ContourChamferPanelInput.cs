/*
 * Builds the input panel for a contour chamfer finishing step with a tapered tool and turns its
 * entries into NC program text. AddControls creates the inputs and hooks the contour type combo,
 * so switching between open and closed contours relabels and refills the direction and side
 * choices. GetOperationNCCode reads the plane values and the pocket or island contour lists that
 * PocketPanel_ContourChangedEventValue stores. It derives the offset radius and cut depth from the
 * chamfer amount, tool diameters, angle and contact point. It then orients, offsets and adds
 * approach and leave moves to each pocket contour and then each island contour, and writes rapid,
 * depth and contour blocks into one string.
 */
using System;
using System.Collections.Generic;
using static SELRADOR.MainCtrls.SubPanelNCCode;
using SELRADOR.MachinePostProc;
using SELRADOR.InputData;
using RALNERIO;
using AlnoTo;

namespace SELRADOR.SubOpData.ContourPanelInputlistItem
{
    /// <summary>
    /// Two flags steer code generation. OnlyOutsideEnabled picks how the spindle and milling
    /// direction enter pocket reversal and island sides. isStepRoughing, when true, skips the
    /// pocket contours entirely.
    /// </summary>
    public class ContourChamferPanelInput : ContourFinishingPanelBase
    {
        /// <summary>
        /// When true, pocket reversal uses the selected spindle rotation and milling direction, and
        /// islands take their side value from CalcOrientation. When false, both use fixed true,
        /// true arguments or the contour's own orientation. It is protected, so derived panels can
        /// set it.
        /// </summary>
        protected bool OnlyOutsideEnabled = true;
        /// <summary>
        /// Set by the second constructor and forced to true inside GetOperationNCCode for
        /// PolygonChamferPanelInput. While it is true the pocket contour loop is skipped and only
        /// islands produce code.
        /// </summary>
        private bool isStepRoughing = false;

        public override string SubOperationId
        {
            get;
            set;
        } = "ContourChamfering";

        #region Enums

        /// <summary>
        /// ToolWPoint is the key of the contact point input; GetOperationNCCode reads the value
        /// back through ToolWPoint.ToString().
        /// </summary>
        public enum EChamFErAddresses
        {
            ToolWPoint,
        }

        #endregion Enums

        #region Constructor

        /// <summary>
        /// Fixes the chamfer position, which later decides which direction and side items are
        /// offered and whether the side combo is hidden.
        /// </summary>
        public ContourChamferPanelInput(SubPanelCtor iSpCTor, EChamFPos iChamferPos) : base(iSpCTor, iChamferPos, false)
        {
        }

        /// <summary>
        /// Takes a turning cycle flag and records whether pocket contours are skipped during code
        /// generation.
        /// </summary>
        public ContourChamferPanelInput(SubPanelCtor iSpCtor, bool iTurningCycle, bool iIsStepRoughing) : base(iSpCtor, iTurningCycle)
        {
            isStepRoughing = iIsStepRoughing;
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// The chamfer math in GetOperationNCCode works from a cone given by a large diameter, a
        /// small diameter and an angle, which matches this tool type.
        /// </summary>
        public override AlnoTo.Direct.Channel.ToolSolid.eToolSolidType DefaultToolType
        {
            get
            {
                return AlnoTo.Direct.Channel.ToolSolid.eToolSolidType.TaperMill;
            }
        }

        public override TechnologyType TechNologyType
        {
            get
            {
                return TechnologyType.Finish;
            }
        }

        public bool IsOpened { get; private set; }

        #endregion Properties

        #region Initialization

        /// <summary>
        /// The ContourType entry hooked below comes from the base controls, so base.AddControls
        /// must run first. The Direction entry added here must exist before
        /// SetMillingDirectionLabel runs at the end.
        /// </summary>
        public override void AddControls(bool iEnabled)
        {
            AddToolInputControls();
            base.AddControls(iEnabled);
            // fcChanged ends false only for the three closed positions and profChanged only for
            // the three opened positions. Any other position, including the default, leaves both
            // true.
            var fcChanged = true;
            var profChanged = true;
            if (chamferPos == EChamFPos.ClosedAll ||
                chamferPos == EChamFPos.InSideClosed ||
                chamferPos == EChamFPos.OutSideClosed)
            {
                fcChanged = false;
            }

            if (chamferPos == EChamFPos.OpenedAll ||
                chamferPos == EChamFPos.InSideOpened ||
                chamferPos == EChamFPos.OutSideOpened)
            {
                profChanged = false;
            }

            // The first item pair follows fcChanged: closed positions give down and up milling,
            // and all other positions give same and opposite direction. The second argument
            // receives the pair for the other case.
            AddInputControl(new InputDataComboBox(EAddresses.Direction.ToString(), lorleToLang.ToSelection,
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, GetMillingDirection(fcChanged),
                GetMillingDirection(!fcChanged)));

           
            // The hook makes a later switch between open and closed refresh labels, side items and
            // approach inputs. The nested checks skip it when the entry is missing or is not a
            // combo.
            if (WindowInput != null)
            {
                if (WindowInput.ContainsKey(EAddresses.ContourType.ToString()))
                {
                    if (WindowInput[EAddresses.ContourType.ToString()] is InputDataComboBox)
                    {
                        ((WindowInput[EAddresses.ContourType.ToString()] as InputDataComboBox)).InputChangeValue += contourType_InputChangeValue;
                    }
                }
            }

            // Traced through GetG41G42Values, a closed position gives Inside/Outside for both
            // arguments (false and !true) and an opened one gives Left/Right for both (true and
            // !false). The default gives Left/Right first and Inside/Outside second.
            var g4142Input = new InputDataComboBox(EAddresses.G4142.ToString(), lorleToLang.ContourTracking,
               InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Operation, GetG41G42Values(fcChanged), GetG41G42Values(!profChanged));
            AddInputControl(g4142Input);

            //by menusel and pocketing, must hidden if opend or closed contour

            if (chamferPos != default(EChamFPos) &&
                chamferPos != EChamFPos.ClosedAll &&
                chamferPos != EChamFPos.OpenedAll)
            {
                // For the four one-sided positions the position already fixes the side, so the
                // combo is hidden and SetG41G42NCValue selects the matching item. The default,
                // ClosedAll and OpenedAll keep it visible.
                g4142Input.Visible = false;
                SetG41G42NCValue(g4142Input);
            }

            AddInputControl(new InputDataTextBox("I", lorleToLang.ChamferAmount,
                    InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, true,
                    false, false, "G438_I", lorleToLang.ChamferAmountHelpText, InputDataTextBox.eValueType.DoubleGT0));

            // This is the full cone angle. GetOperationNCCode halves it before taking the tangent,
            // so 90 gives tan 45° = 1.
            AddInputControl(new InputDataTextBox(SubOpDataBase.ToolAddresses.Angle.ToString(), lorleToLang.Tool_Angle,
                    InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, true,
                    false, false, "G438_J", lorleToLang.Tool_AngleHelpText, InputDataTextBox.eValueType.DoubleGT0));
                
            // The contact point is an integer percentage from 0 to 100, and GetOperationNCCode
            // divides it by 100. A value of 0 cuts at the chamfer depth alone, and 100 adds the
            // whole remaining cone length TT to the depth.
            AddInputControl(new InputDataTextBox(EChamFErAddresses.ToolWPoint.ToString(), lorleToLang.Contact_Point,
                    InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, true,
                    false, false, "Tool_ContactPoint", lorleToLang.ChamferContactPointHelpText,
                    InputDataTextBox.eValueType.IntGE0, InputDataTextBox.eMaxValueType.IntLE100));

            // Clearance is optional. Its help text and NCValue both give 2 mm, and
            // GetOperationNCCode falls back to the working plane plus 2 when the value is empty.
            InputDataTextBox clearance = new InputDataTextBox(EAddresses.Clearance.ToString(), lorleToLang.AmountofClearance,
                    InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, false,
                    false, false, "G438_M", lorleToLang.AmountofClearanceHelpText + "\r\n" +
                    lorleToLang.DefaultValue + " " + 2 + " " + SubOpDataBase.Unit.mm,
                    InputDataTextBox.eValueType.DoubleGT0);
            clearance.NCValue = "2";
            AddInputControl(clearance);

            // The small diameter may be zero. With D = 10, d = 0 and angle 90, the cone length in
            // GetOperationNCCode is 5.
            AddInputControl(new InputDataTextBox(SubOpDataBase.ToolAddresses.SmallDiam.ToString(), lorleToLang.Tool_SmallDiameter,
               InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, true,
               false, false, "G438_T", lorleToLang.Tool_SmallDiameterHelpText,
               InputDataTextBox.eValueType.DoubleGE0));

            // Approach overlap is optional and must be zero or more; GetOperationNCCode passes 0
            // when it is empty.
            InputDataTextBox OverlapInput = new InputDataTextBox(EAddresses.ApproachOverlap.ToString(), "Ráállás átfedése",
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, false,
                false, false, "G420_S", lorleToLang.Step_Width + "\r\n", InputDataTextBox.eValueType.DoubleGE0);
            AddInputControl(OverlapInput);

            // fcChanged is used again so the Direction label matches the item pair chosen above.
            // The panel then applies the enabled state and redraws the preview.
            SetMillingDirectionLabel(fcChanged);
            SetControlsEnable(iEnabled);
            RefreshDrawingInput(WindowInput);
        }


        /// <summary>
        /// Redraws the preview each time the panel becomes visible, as long as WindowInput exists.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                if (WindowInput != null)
                {
                    RefreshDrawingInput(WindowInput);
                }
            }
        }

        /// <summary>
        /// Selects the fixed side for each one-sided position. ClosedAll, OpenedAll and the default
        /// match none of the checks and leave the selection unchanged.
        /// </summary>
        private void SetG41G42NCValue(InputDataComboBox comboBox)
        {
            if (chamferPos == EChamFPos.InSideOpened)
            {
                comboBox.SetSelectedItem(EAddresses.Left.ToString());
            }

            if (chamferPos == EChamFPos.OutSideOpened)
            {
                comboBox.SetSelectedItem(EAddresses.Right.ToString());
            }

            if (chamferPos == EChamFPos.InSideClosed)
            {
                comboBox.SetSelectedItem(EAddresses.InSide.ToString());
            }

            if (chamferPos == EChamFPos.OutSideClosed)
            {
                comboBox.SetSelectedItem(EAddresses.Outside.ToString());
            }
        }
        /// <summary>
        /// Opened contours offer Left and Right, and closed ones offer Inside and Outside. The
        /// stored keys are the EAddresses names that GetOperationNCCode compares with the G4142
        /// word.
        /// </summary>
        public override ComboListItemBase[] GetG41G42Values(bool openedContour)
        {
            ComboListItemBase[] lItem2 = new ComboListItemBase[2];
            if (openedContour)
            {
                lItem2[0] = new ComboListItemBase(lorleToLang.Left, EAddresses.Left.ToString(), true, "DXF ", lorleToLang.RightMillingHelpText);
                lItem2[1] = new ComboListItemBase(lorleToLang.Right, EAddresses.Right.ToString(), true, "DXF ", lorleToLang.LeftMillingHelpText);
            }
            else
            {
                lItem2[0] = new ComboListItemBase(lorleToLang.Inside, EAddresses.InSide.ToString(), true, "Inside_milling_2", lorleToLang.InSideHelpText);
                lItem2[1] = new ComboListItemBase(lorleToLang.Outside, EAddresses.Outside.ToString(), true, "Outside_milling_2", lorleToLang.OutsideHelpText);
            }

            return lItem2;
        }

        /// <summary>
        /// The contour counts as open only when the ContourType NCWord equals Open, and every
        /// follow-up setter gets that flag. The preview is redrawn even when nothing is selected.
        /// </summary>
        private void contourType_InputChangeValue(object sender, EventArgs e)
        {
            var theSelected = ((InputDataComboBox)sender).SelectedItem;
            if (theSelected != null)
            {
                if (theSelected is ComboListItemBase)
                {
                    bool openedContour = false;
                    if (WindowInput[EAddresses.ContourType.ToString()].NCWord == EAddresses.Open.ToString())
                    {
                        openedContour = true;
                    }
                    SetMillingDirectionText(openedContour);
                    SetMillingDirectionLabel(openedContour);
                    SetG41G42Values(openedContour);
                    SetVisibleApproachId(openedContour);
                    SetVisibleApproachType(openedContour);
                    SetApproachOverlapText(openedContour);
                }
            }
            RefreshDrawingInput(WindowInput);
        }

        /// <summary>
        /// Open contours label the Direction combo as a selection and closed ones as milling
        /// direction, matching the item pairs from GetMillingDirection.
        /// </summary>
        private void SetMillingDirectionLabel(bool openedContour)
        {
            if (openedContour)
            {
                WindowInput[EAddresses.Direction.ToString()].LabelText = lorleToLang.ToSelection;
            }
            else
            {
                WindowInput[EAddresses.Direction.ToString()].LabelText = lorleToLang.MillingDirection;
            }
        }

        #endregion Initialization

        #region Methods

        /// <summary>
        /// Each contour becomes a rapid approach, one G1 depth block per CutDepthList entry with
        /// the whole contour after it, and a rapid retract. Pocket contours come first and island
        /// contours after them, all concatenated into one string.
        /// </summary>
        public override string GetOperationNCCode()
        {
            string mOpCode = "";
            // A tolerance of 0.1 goes to the offset routine when the Tolerance input is empty.
            double Tol = 0.100;
            if (GetNCValue(EAddresses.Tolerance.ToString()) != "")
            {
                Tol = Reader.ToDoubleFromString(GetNCValue(EAddresses.Tolerance.ToString()));
            }
            double ContactPoint = Reader.ToDoubleFromString(GetNCValue(EChamFErAddresses.ToolWPoint.ToString()));
            double ToolDiam = Reader.ToDoubleFromString(GetNCValue(ToolAddresses.Diameter.ToString()));
            double ToolDiamBtm = Reader.ToDoubleFromString(GetNCValue(ToolAddresses.SmallDiam.ToString()));
            double ToolAngle = Reader.ToDoubleFromString(GetNCValue(ToolAddresses.Angle.ToString()));
            // The cone length comes from the radius difference and the half angle: with D = 10, d
            // = 2 and angle 90 it is (10 - 2) / 2 / tan 45° = 4.
            double ToolForLen = (ToolDiam - ToolDiamBtm) / 2.0 / Math.Tan((ToolAngle / 2.0) / 180.0 * Math.PI);
            double AmountOfDepth = Reader.ToDoubleFromString(GetNCValue("I"));

            string ApprachType = GetNCWord(EAddresses.ApproachType.ToString());
            // Clockwise is true for M3, and DownMilling is true for the DOWN direction word. Both
            // feed the pocket reversal and CalcOrientation.
            bool Clockwise = GetNCWord(ToolAddresses.Rotation.ToString()) == "M3";
            bool DownMilling = GetNCWord(EAddresses.Direction.ToString()) == EAddresses.DOWN.ToString();

            // This side flag goes to the offset routines. Each pocket contour resets it to true,
            // and it is cleared for G42 and flipped by reversal and by the OPPOSITE direction.
            bool tmpNewG42orGForOpen = true;

            // Polygon chamfer panels always skip the pocket loop, whatever the constructor set.
            if (this is PolygonPanelInputListItem.PolygonChamferPanelInput)
            {
                isStepRoughing = true;
            }

            // A negative cone length means the small diameter is larger than the main one, so the
            // two are swapped and the length made positive. D = 2, d = 10 becomes D = 10, d = 2
            // with length 4.
            if (ToolForLen < 0)
            {
                var tmpToolDiam = ToolDiam;
                ToolDiam = ToolDiamBtm;
                ToolDiamBtm = tmpToolDiam;
                ToolForLen = Math.Abs(ToolForLen);
            }

            // UH is the cone length that the chamfer depth uses, rounded by Reader.Rounder. A
            // chamfer of 1 at 90 degrees gives UH = 1 / tan 45° = 1, which leaves TT = 4 - 1 = 3.
            double tanTorad = Math.Tan(((ToolAngle / 2) * Math.PI) / 180);
            double UH = Reader.Rounder(AmountOfDepth / tanTorad);
            double TT = ToolForLen - UH; // TT = chamferrésző végén levágandó 45* méret
            // With a contact point of 50, FinalWorkingDepth = 3 * 0.5 + 1 = 2.5.
            ContactPoint = ContactPoint / 100.0;
            double FinalWorkingDepth = TT * ContactPoint + UH;
            // The value is a radius: half the rounded diameter at the contact point, less the
            // chamfer depth. With D = 10, tan 1, TT = 3, contact 0.5 and chamfer 1, this is 10 - 2
            // * 1.5 = 7, halved to 3.5, minus 1, giving 2.5.
            double CalcToolDiam = Reader.Rounder(ToolDiam - 2 * (tanTorad * TT * (1 - ContactPoint))) / 2.0 - AmountOfDepth;
            // Zerofeed starts as the working plane value from planes. Approach is that plane minus
            // the working depth, so with plane 0 it is -2.5.
            double Zerofeed = planes.CurrentContour[GeometryPanelInput.EWorkingPlaneAddress.workPlane.ToString()];
            double Approach = Zerofeed - FinalWorkingDepth;
            // The default clearance height is two above the working plane. An entered Clearance
            // value replaces the 2, so 5 with plane 0 gives 5.
            double Clearance = Zerofeed + 2.0;
            double diamBias = 0;
            List<string> CutDepthList;
            // diamBias is 0, so Radius and NCRad both equal CalcToolDiam and serve as the offset
            // distance.
            double Radius = CalcToolDiam + diamBias;
            // The approach radius is 1 when its input is empty.
            double ApproachRadius = 1.0;
            if (GetNCValue(EAddresses.ApproachRadius.ToString()) != "")
            {
                ApproachRadius = Reader.ToDoubleFromString(GetNCValue(EAddresses.ApproachRadius.ToString()));
            }
            // tmpZeroFeed keeps the plane level. Zerofeed becomes plane minus Approach, which
            // equals FinalWorkingDepth (0 - (-2.5) = 2.5 in the example).
            double tmpZeroFeed = Zerofeed;
            Zerofeed = Zerofeed - Approach;
            if (GetNCValue(EAddresses.Clearance.ToString()) != "")
            {
                Clearance = tmpZeroFeed + Reader.ToDoubleFromString(GetNCValue(EAddresses.Clearance.ToString()));
            }
            // The depth list is built from the plane level, Approach and the new Zerofeed, passed
            // as text. Each entry becomes one G1 depth move before a pass over the contour.
            CutDepthList = Reader.CutDepthList(tmpZeroFeed.ToString(), Approach.ToString(), Zerofeed.ToString());

            double NCRad;
            if (convertedPocketNCCodeList != null && !isStepRoughing)
            {
                NCRad = Radius + diamBias;
            }
            else
            {
                NCRad = Radius + diamBias;
            }
            // One Abandon instance serves every pocket and island contour for approach and leave
            // moves.
            Abandon abandon = new Abandon(AxS);
            string G4142Orientation = "";
            // When island contours exist, the side starts as InSide whatever the G4142 combo
            // holds. The island loop swaps it on its first contour.
            if (convertedIslandNCCodeList == null)
            {
                G4142Orientation = GetNCWord(EAddresses.G4142.ToString());
            }
            else
            {
                G4142Orientation = EAddresses.InSide.ToString();
            }
            if (convertedPocketNCCodeList != null && !isStepRoughing)
            {
                // Each pocket contour is handled on its own and appends its full block set to
                // mOpCode.
                for (int k = 0; k < convertedPocketNCCodeList.Count; k++)
                {
                    // Each contour starts from the same side; the flips below apply to this
                    // contour only.
                    tmpNewG42orGForOpen = true;

                    // NewContourList is the same list object as convertedPocketNCCodeList[k]. The
                    // removal below therefore edits the stored contour, and the unreversed branch,
                    // which builds from that stored list, sees the cleaned version.
                    List<ContourLine> NewContourList = convertedPocketNCCodeList[k];
                    // Lines with neither a G word nor either plane axis are dropped. i is stepped
                    // back after each removal, so the element that moves into slot i is checked
                    // too.
                    for (int i = 0; i < NewContourList.Count; i++)
                    {
                        //Circles with G from DXF and empty block
                        ContourLine newLine = NewContourList[i];
                        if (!newLine.CurrentContour.ContainsKey("G") &&
                            !newLine.CurrentContour.ContainsKey(FirstAxis) &&
                            !newLine.CurrentContour.ContainsKey(SecondAxis))
                        {
                            NewContourList.RemoveAt(i);
                            i--;
                        }
                    }

                    // OriVal is the orientation that AbandonMethods reports for the cleaned
                    // contour, and any message it fills is forwarded through SendErrMsg.
                    AbandonMethods OriCalc = new AbandonMethods(FirstAxis, SecondAxis);
                    string Message = "";
                    int OriVal = OriCalc.GetOrientationOfPolygon(NewContourList, ref Message); //Hol van a beadás és sorrend visszaadása
                    SendErrMsg(Message);
                    bool isSpecArc = false;
                    // G41G42Val combines that orientation with the requested side. A value of 42
                    // clears the side flag for the offset routines.
                    double G41G42Val = OriCalc.GetG41G42Val(OriVal, G4142Orientation, ref isSpecArc);
                    if (G41G42Val == 42)
                    {
                        tmpNewG42orGForOpen = false;
                    }
                    // Reversal is considered only for the closed contour direction words DOWN and
                    // UP; SAME and OPPOSITE leave the contour as drawn.
                    bool isOppositeOri = false;
                    if ((WindowInput[EAddresses.Direction.ToString()].NCWord == EAddresses.DOWN.ToString()) ||
                        (WindowInput[EAddresses.Direction.ToString()].NCWord == EAddresses.UP.ToString()))
                    {

                        // With OnlyOutsideEnabled, the actual spindle rotation and milling
                        // direction decide. Otherwise the decision is made as for M3 and down
                        // milling.
                        if (OnlyOutsideEnabled)
                        {
                            isOppositeOri = OriCalc.GetReverseNeeded(OriVal, G41G42Val, Clockwise, DownMilling);
                        }
                        else
                        {
                            isOppositeOri = OriCalc.GetReverseNeeded(OriVal, G41G42Val, true, true);
                        }
                    }
                    if (isSpecArc)
                    {
                        G41G42Val = 40;
                    }

                    List<List<NC_input>> tmpContourList = new List<List<NC_input>>();
                    // A reversed contour is converted to NC_input form for OffsetCalc and flips
                    // the side flag, because travelling the other way puts the material on the
                    // other side.
                    if (isOppositeOri)
                    {
                        var reverseContour = new ReverseContour(NewContourList, 40, AxS.FirstAxis, AxS.SecondAxis);
                        NewContourList = reverseContour.ReverseThisContour(NewContourList, 40);
                        List<List<ContourLine>> tmpList = new List<List<ContourLine>>();
                        tmpList.Add(NewContourList);
                        tmpContourList = AddContour(tmpList);
                        tmpNewG42orGForOpen = !tmpNewG42orGForOpen;
                    }
                    List<NC_input> NewInputContourList = new List<NC_input>();
                    List<ContourLine> FinalContourList = new List<ContourLine>();
                    List<ContourLine> PreFinalContourList = new List<ContourLine>();
                    // OPPOSITE flips the side flag once more, so together with a reversal the two
                    // flips cancel.
                    if ((WindowInput[EAddresses.Direction.ToString()].NCWord == EAddresses.OPPOSITE.ToString()))
                    {
                        tmpNewG42orGForOpen = !tmpNewG42orGForOpen;
                    }
                    // An NCTOffset of 1 or less selects OffsetCalc on NC_input lists, and larger
                    // values offset the ContourLine list with SimpleContour. The reversed branch
                    // uses the list built above.
                    if (isOppositeOri)
                    {
                        //kőrök eltolása nem compress
                        if (myParams.NCTOffset <= 1)
                        {
                            OffsetCalc.xGenerateOffset(tmpContourList[0], NCRad, Tol, tmpNewG42orGForOpen, ref NewInputContourList);
                            FinalContourList = ConvertToContourLine(NewInputContourList);
                        }
                        else
                        {
                            SimpleContour anOffCon = new SimpleContour(AxS);
                            PreFinalContourList = NewContourList;
                            FinalContourList = anOffCon.CalculateContour(PreFinalContourList, NCRad, tmpNewG42orGForOpen, false, true);
                        }

                    }
                    else
                    {
                        //kőrök eltolása nem compress
                        ListClone cloner = new ListClone();
                        // All pocket contours are cloned on every pass of the loop, and only entry
                        // k is used on the OffsetCalc path.
                        List<List<NC_input>> tmpContList = cloner.ToObjectList(convertedPocketNCCodeList, AxS);
                        if (myParams.NCTOffset <= 1)
                        {
                            OffsetCalc.xGenerateOffset(tmpContList[k], NCRad, Tol, tmpNewG42orGForOpen, ref NewInputContourList);
                            FinalContourList = ConvertToContourLine(NewInputContourList);
                        }
                        else
                        {
                            SimpleContour anOffCon = new SimpleContour(AxS);
                            PreFinalContourList = NewContourList;
                            FinalContourList = anOffCon.CalculateContour(PreFinalContourList, NCRad, tmpNewG42orGForOpen, false, true);
                            OriCalc.GetOrientationOfPolygon(FinalContourList, ref Message); //Hol van a beadás és sorrend visszaadása
                        }
                    }

                    //X és Y bentmaradt kiirva
                    for (int j = 0; j < FinalContourList.Count; j++)
                    {
                        // The offset routines can return plain X and Y keys. These are renamed to
                        // FirstAxis and SecondAxis so JoinNCWord writes the configured axes. When
                        // FirstAxis is X itself, the key is removed and added back with the same
                        // value.
                        if (FinalContourList[j].CurrentContour.ContainsKey("X"))
                        {
                            double tmpVal = FinalContourList[j].CurrentContour["X"];
                            FinalContourList[j].CurrentContour.Remove("X");
                            FinalContourList[j].CurrentContour.Add(FirstAxis, tmpVal);
                        }

                        if (FinalContourList[j].CurrentContour.ContainsKey("Y"))
                        {
                            double tmpVal = FinalContourList[j].CurrentContour["Y"];
                            FinalContourList[j].CurrentContour.Remove("Y");
                            FinalContourList[j].CurrentContour.Add(SecondAxis, tmpVal);
                        }
                    }
                    // Rotation and direction are read again for AddAbandon; isDownMilling uses the
                    // same test as DownMilling.
                    bool isM3Rot = GetNCRotation() == "M3";
                    bool isDownMilling = GetNCWord(EAddresses.Direction.ToString()) == EAddresses.DOWN.ToString();
                    double apprOverlap = 0;
                    if (GetNCValue(EAddresses.ApproachOverlap.ToString()) != "")
                    {
                        apprOverlap = Reader.ToDoubleFromString(GetNCValue(EAddresses.ApproachOverlap.ToString()));
                    }

                    // The approach element number is entered from 1 and passed on 0-based, so 3
                    // becomes 2. Text that does not parse gives -1.
                    int apprId = -1;
                    if (!Reader.ToIntFromString(GetNCValue(EAddresses.ApproachId.ToString()), ref apprId))
                    {
                        apprId = -1;
                    }
                    else
                    {
                        apprId = apprId - 1;
                    }

                    // A diamBiast of 1 is passed to AddAbandon unchanged for every contour.
                    double diamBiast = 1;
                    bool isInverted = false;
                    // OPPOSITE marks the approach as inverted and swaps a Left or Right side read
                    // from the combo. Any other combo word leaves G4142Orientation as it was.
                    if (WindowInput[EAddresses.Direction.ToString()].NCWord == EAddresses.OPPOSITE.ToString())
                    {
                        isInverted = true;
                        if (GetNCWord(EAddresses.G4142.ToString()) == EAddresses.Left.ToString())
                        {
                            G4142Orientation = EAddresses.Right.ToString();
                        }
                        else if (GetNCWord(EAddresses.G4142.ToString()) == EAddresses.Right.ToString())
                        {
                            G4142Orientation = EAddresses.Left.ToString();
                        }
                    }

                    string Msg = "";
                    // The mode string is OnContour followed by the side name, for example
                    // OnContourLeft. AddAbandon edits FinalContourList through ref and reports any
                    // text in Msg.
                    abandon.AddAbandon(ref FinalContourList, EAddresses.OnContour + G4142Orientation, ApproachRadius, NCRad, isM3Rot,
                        isDownMilling, ApprachType, apprId, apprOverlap, isInverted, diamBiast, null, false, 0, ref Msg);

                    SendErrMsg(Msg);

                    // For a diameter axis, the first-axis values are converted only after offset
                    // and approach are built, so those steps work on the unconverted values.
                    if (AxS.AxList[FirstAxis].IsDiam)
                    {
                        Reader.AxisToDiameter(FirstAxis, FinalContourList);
                    }

                    // The approach moves are built on an empty text and appended after anything
                    // already written.
                    mOpCode = mOpCode + GetApproachAbandonCode("", FinalContourList[0].CurrentContour[FirstAxis], FinalContourList[0].CurrentContour[SecondAxis], Clearance, true);
                    // The loop body runs once, because execCycle is set true at its end.
                    for (var execCycle = false; execCycle != true;)
                    {
                        // Each depth gets a G1 move on WorkingAxis followed by every non-null
                        // contour line, so two depths write the whole contour twice.
                        foreach (var theZ in CutDepthList)
                        {
                            mOpCode = mOpCode + "G1" + " " + WorkingAxis + theZ + "\r\n";
                            for (var i = 0; i < FinalContourList.Count; i++)
                            {
                                if (FinalContourList[i] != null)
                                {
                                    mOpCode = mOpCode + Reader.JoinNCWord(FinalContourList[i].CurrentContour) + "\r\n";
                                }
                            }
                        }
                        // Appends the rapid retract to Clearance on WorkingAxis after the last
                        // depth pass.
                        mOpCode = GetApproachAbandonCode(mOpCode, FinalContourList[0].CurrentContour[FirstAxis], FinalContourList[0].CurrentContour[SecondAxis], Clearance, false);
                        execCycle = true;
                    }
                }

            }

            // Island code is appended after the pocket code. This loop also runs when
            // isStepRoughing has skipped the pockets.
            if (convertedIslandNCCodeList != null)
            {
                for (int k = 0; k < convertedIslandNCCodeList.Count; k++)
                {
                    List<ContourLine> NewContourList = convertedIslandNCCodeList[k];
                    AbandonMethods OriCalc = new AbandonMethods(FirstAxis, SecondAxis);
                    string Message = "";
                    int OriVal = OriCalc.GetOrientationOfPolygon(NewContourList, ref Message); //Hol van a beadás és sorrend visszaadása
                    SendErrMsg(Message);
                    //Ne feledd, hogy ennél a cikluspár esetén fordítva kell azt kezelni, ami kintes esetén igaz a kivágásra
                    if (k == 0 && G4142Orientation == EAddresses.InSide.ToString())
                    {
                        // Only the first island swaps InSide and Outside. Later islands reuse
                        // whatever value G4142Orientation holds, since nothing resets it inside
                        // the loop.
                        G4142Orientation = EAddresses.Outside.ToString();
                    }
                    else if (k == 0 && G4142Orientation == EAddresses.Outside.ToString())
                    {
                        G4142Orientation = EAddresses.InSide.ToString();
                    }
                    double G41G42Val = 0;
                    bool isSpecArc = false;
                    bool isOppositeOri = false;

                    // With OnlyOutsideEnabled, the side value comes from the orientation the
                    // milling direction asks for, not from the drawn contour.
                    if (OnlyOutsideEnabled)
                    {
                        G41G42Val = OriCalc.GetG41G42Val(CalcOrientation(DownMilling, Clockwise), G4142Orientation, ref isSpecArc);
                    }
                    else
                    {
                        G41G42Val = OriCalc.GetG41G42Val(OriVal, G4142Orientation, ref isSpecArc);
                    }

                    // Reversal is first decided as for M3 and down milling, then inverted when the
                    // drawn orientation differs from CalcOrientation. A drawn 1 against a required
                    // -1 flips the result.
                    isOppositeOri = OriCalc.GetReverseNeeded(OriVal, G41G42Val, true, true);

                    if (OnlyOutsideEnabled && (OriVal != CalcOrientation(DownMilling, Clockwise)))
                    {
                        isOppositeOri = !isOppositeOri;
                    }

                    if (isSpecArc)
                    {
                        G41G42Val = 40;
                    }


                    // Unlike the pocket loop, this loop neither resets nor flips the side flag. It
                    // keeps its initial true or the value left by the last pocket contour.
                    List<List<NC_input>> tmpContourList = new List<List<NC_input>>();
                    if (isOppositeOri)
                    {
                        var reverseContour = new ReverseContour(NewContourList, 40, AxS.FirstAxis, AxS.SecondAxis);
                        NewContourList = reverseContour.ReverseThisContour(NewContourList, 40);
                        List<List<ContourLine>> tmpList = new List<List<ContourLine>>();
                        tmpList.Add(NewContourList);
                        tmpContourList = AddContour(tmpList);
                    }
                    bool execCycle = false;
                    List<NC_input> NewInputContourList = new List<NC_input>();
                    List<ContourLine> FinalContourList = new List<ContourLine>();
                    List<ContourLine> PreFinalContourList = new List<ContourLine>();

                    if (isOppositeOri)
                    {
                        //kőrök eltolása nem compress
                        if (myParams.NCTOffset <= 1)
                        {
                            OffsetCalc.xGenerateOffset(tmpContourList[0], NCRad, Tol, tmpNewG42orGForOpen, ref NewInputContourList);
                            FinalContourList = ConvertToContourLine(NewInputContourList);
                        }
                        else
                        {
                            SimpleContour anOffCon = new SimpleContour(AxS);
                            PreFinalContourList = NewContourList;
                            FinalContourList = anOffCon.CalculateContour(PreFinalContourList, NCRad, tmpNewG42orGForOpen, false, true);
                        }

                    }
                    else
                    {
                        //kőrök eltolása nem compress
                        ListClone cloner = new ListClone();
                        // All island contours are cloned on every pass, and only entry k is used
                        // on the OffsetCalc path.
                        List<List<NC_input>> tmpContList = cloner.ToObjectList(convertedIslandNCCodeList, AxS);
                        if (myParams.NCTOffset <= 1)
                        {
                            OffsetCalc.xGenerateOffset(tmpContList[k], NCRad, Tol, tmpNewG42orGForOpen, ref NewInputContourList);
                            FinalContourList = ConvertToContourLine(NewInputContourList);
                        }
                        else
                        {
                            SimpleContour anOffCon = new SimpleContour(AxS);
                            PreFinalContourList = NewContourList;
                            FinalContourList = anOffCon.CalculateContour(PreFinalContourList, NCRad, tmpNewG42orGForOpen, false, true);
                        }

                    }

                    //X és Y bentmaradt kiirva
                    for (int j = 0; j < FinalContourList.Count; j++)
                    {
                        if (FinalContourList[j].CurrentContour.ContainsKey("X"))
                        {
                            double tmpVal = FinalContourList[j].CurrentContour["X"];
                            FinalContourList[j].CurrentContour.Remove("X");
                            FinalContourList[j].CurrentContour.Add(FirstAxis, tmpVal);
                        }

                        if (FinalContourList[j].CurrentContour.ContainsKey("Y"))
                        {
                            double tmpVal = FinalContourList[j].CurrentContour["Y"];
                            FinalContourList[j].CurrentContour.Remove("Y");
                            FinalContourList[j].CurrentContour.Add(SecondAxis, tmpVal);
                        }
                    }
                    // Every island contour is reversed again after offsetting and before the
                    // approach moves are added.
                    var reverseContourAfterOffset = new ReverseContour(FinalContourList, 40, AxS.FirstAxis, AxS.SecondAxis);
                    FinalContourList = reverseContourAfterOffset.ReverseThisContour(FinalContourList, 40);
                    bool isM3Rot = GetNCRotation() == "M3";
                    bool isDownMilling = GetNCWord(EAddresses.Direction.ToString()) == EAddresses.DOWN.ToString();
                    double apprOverlap = 0;
                    if (GetNCValue(EAddresses.ApproachOverlap.ToString()) != "")
                    {
                        apprOverlap = Reader.ToDoubleFromString(GetNCValue(EAddresses.ApproachOverlap.ToString()));
                    }

                    int apprId = -1;
                    if (!Reader.ToIntFromString(GetNCValue(EAddresses.ApproachId.ToString()), ref apprId))
                    {
                        apprId = -1;
                    }
                    else
                    {
                        apprId = apprId - 1;
                    }

                    double diamBiast = 1;
                    bool isInverted = false;
                    if (WindowInput[EAddresses.Direction.ToString()].NCWord == EAddresses.OPPOSITE.ToString())
                    {
                        isInverted = true;
                        if (GetNCWord(EAddresses.G4142.ToString()) == EAddresses.Left.ToString())
                        {
                            G4142Orientation = EAddresses.Right.ToString();
                        }
                        else if (GetNCWord(EAddresses.G4142.ToString()) == EAddresses.Right.ToString())
                        {
                            G4142Orientation = EAddresses.Left.ToString();
                        }
                    }

                    string Msg = "";
                    abandon.AddAbandon(ref FinalContourList, EAddresses.OnContour + G4142Orientation, ApproachRadius, NCRad, isM3Rot,
                        isDownMilling, ApprachType, apprId, apprOverlap, isInverted, diamBiast, null, false, 0, ref Msg);

                    SendErrMsg(Msg);
                    if (AxS.AxList[FirstAxis].IsDiam)
                    {
                        Reader.AxisToDiameter(FirstAxis, FinalContourList);
                    }

                    // This rapid to the first point and the approach on the next line are both
                    // appended after anything already written, so each island is approached just
                    // before its own cuts.
                    mOpCode = mOpCode + "G0" + " " + FirstAxis + Reader.CommaToDot(FinalContourList[0].CurrentContour[FirstAxis]) +
                    " " + SecondAxis + Reader.CommaToDot(FinalContourList[0].CurrentContour[SecondAxis]) + "\r\n";

                    // Called with an empty string, GetApproachAbandonCode returns a rapid to the
                    // first point and a rapid to Clearance, which follow the rapid above.
                    mOpCode = mOpCode + GetApproachAbandonCode("", FinalContourList[0].CurrentContour[FirstAxis], FinalContourList[0].CurrentContour[SecondAxis], Clearance, true);
                    // This is the same single-run loop as for pockets; execCycle was declared
                    // false above.
                    for (; execCycle != true;)
                    {
                        foreach (var theZ in CutDepthList)
                        {
                            mOpCode = mOpCode + "G1" + " " + WorkingAxis + theZ + "\r\n";
                            for (var i = 0; i < FinalContourList.Count; i++)
                            {
                                if (FinalContourList[i] != null)
                                {
                                    mOpCode = mOpCode + Reader.JoinNCWord(FinalContourList[i].CurrentContour) + "\r\n";
                                }
                            }
                        }
                        mOpCode = GetApproachAbandonCode(mOpCode, FinalContourList[0].CurrentContour[FirstAxis], FinalContourList[0].CurrentContour[SecondAxis], Clearance, false);
                        execCycle = true;
                    }
                }
            }
            return mOpCode;

        }

        /// <summary>
        /// For an approach, a rapid to the plane point and a rapid to workingAxCoord go in front of
        /// the given code. Otherwise one rapid on WorkingAxis is appended. Numbers pass through
        /// Reader.CommaToDot first. The method is virtual, so derived panels can replace these
        /// moves.
        /// </summary>
        protected virtual string GetApproachAbandonCode(string code, double firstAxCoord, double secondAxCoord, double workingAxCoord, bool isApproach)
        {
            string tmpCode = "";
            if (isApproach)
            {
                tmpCode = tmpCode + "G0" + " " + FirstAxis + Reader.CommaToDot(firstAxCoord) + " " + SecondAxis + Reader.CommaToDot(secondAxCoord) + "\r\n";
                tmpCode = tmpCode + "G0" + " " + WorkingAxis + Reader.CommaToDot(workingAxCoord) + " " + "\r\n";

                code = code.Insert(0, tmpCode);
            }
            else
            {
                code = code + "G0" + " " + WorkingAxis + Reader.CommaToDot(workingAxCoord) + "\r\n";
            }

            return code;
        }

        /// <summary>
        /// Opened contours get SAME and OPPOSITE, and closed ones get DOWN and UP.
        /// GetOperationNCCode tests these words to decide reversal and side flips.
        /// </summary>
        private ComboListItemBase[] GetMillingDirection(bool openedContour)
        {
            ComboListItemBase[] lItem = new ComboListItemBase[2];

            if (openedContour)
            {
                lItem[0] = new ComboListItemBase(lorleToLang.SameDirection, EAddresses.SAME.ToString(), true, "G435", lorleToLang.SameDirectionHelpText);
                lItem[1] = new ComboListItemBase(lorleToLang.OppositeDirection, EAddresses.OPPOSITE.ToString(), true, "G435", lorleToLang.OppositeDirectionHelpText);
            }
            else
            {
                lItem[0] = new ComboListItemBase(lorleToLang.DownMilling, EAddresses.DOWN.ToString(), true, "downmilling", lorleToLang.DownMillingHelpText);
                lItem[1] = new ComboListItemBase(lorleToLang.UpMilling, EAddresses.UP.ToString(), true, "upmilling", lorleToLang.UpMillingHelpText);
            }

            return lItem;
        }

        /// <summary>
        /// Converts ContourLine contours into the NC_input lists that OffsetCalc takes, using the
        /// current axis set.
        /// </summary>
        private List<List<NC_input>> AddContour(List<List<ContourLine>> contour)
        {
            ListClone cl = new ListClone();
            return cl.ToObjectList(contour, AxS);
        }

        /// <summary>
        /// Takes a new pocket or island contour set. It sets the contour type combo to Open or
        /// Closed, stores the plane values, and stores the list for GetOperationNCCode. Only the
        /// field that matches isPocket is replaced, and the other list keeps its earlier value.
        /// </summary>
        public void PocketPanel_ContourChangedEventValue(object sender, EventArgs e, List<List<ContourLine>> pocketContourListForFinish, ContourLine iPlanes, bool isPocket, bool iOpened)
        {
            if (WindowInput.ContainsKey(EAddresses.ContourType.ToString()))
            {
                if (WindowInput[EAddresses.ContourType.ToString()] is InputDataComboBox)
                {
                    if (iOpened)
                    {
                        (WindowInput[EAddresses.ContourType.ToString()] as InputDataComboBox).SetSelectedItem(EAddresses.Open.ToString());
                    }
                    else
                    {
                        (WindowInput[EAddresses.ContourType.ToString()] as InputDataComboBox).SetSelectedItem(EAddresses.Closed.ToString());
                    }
                }
            }
            planes = iPlanes;
            if (isPocket)
            {
                convertedPocketNCCodeList = pocketContourListForFinish;
            }
            else
            {
                convertedIslandNCCodeList = pocketContourListForFinish;
            }

            if (WindowInput != null)
            {
                if (WindowInput.ContainsKey(EAddresses.ApproachId.ToString()))
                {
                    if (WindowInput[EAddresses.ApproachId.ToString()] is InputDataTextBox)
                    {
                        double tmpValue = 0;
                        // The approach element limit is the line count of the first contour minus
                        // one, so 8 lines give 7. A null or empty list gives 0.
                        if (pocketContourListForFinish != null && pocketContourListForFinish.Count > 0)
                        {
                            tmpValue = pocketContourListForFinish[0].Count - 1;
                        }
                        (WindowInput[EAddresses.ApproachId.ToString()] as InputDataTextBox).UpdateInputDataTextBoxMaxValue(tmpValue);
                    }
                }
            }
        }

        /// <summary>
        /// Returns -1 when down milling and M3 agree (both true or both false) and 1 otherwise; the
        /// island loop compares this with the drawn orientation.
        /// </summary>
        private int CalcOrientation(bool isDownMilling, bool isM3)
        {
            int Val = 1;
            if (isDownMilling == isM3)
            {
                Val = -1;
            }
            return Val;
        }

        #endregion Methods

    }
}
